using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The user's account at the licence server: licence, balance and price list. A refused
	/// licence leaves all of them empty.
	/// </summary>
	public class AccountInfo
	{
		/// <summary>
		/// The licence the server granted.
		/// </summary>
		public LicenseInfo MyLicense = new LicenseInfo();
		/// <summary>
		/// The price list of the feature packages.
		/// </summary>
		public List<PriceItem> BangGia = new List<PriceItem>();
		/// <summary>
		/// The money left on the account.
		/// </summary>
		public double TotalBalance;
		/// <summary>
		/// The price of one hour of a quest feature.
		/// </summary>
		public int Price1HQuest;
		/// <summary>
		/// The licence time left, in milliseconds.
		/// </summary>
		public double RemainMSeconds;
	}
}
