using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The licence the licence server granted. A refused licence grants nothing.
	/// </summary>
	public class LicenseInfo
	{
		/// <summary>
		/// The units held of each feature key, e.g. "tnq12"; empty when the licence is refused.
		/// </summary>
		public Dictionary<string, int> Units = new Dictionary<string, int>();
		/// <summary>
		/// The member rank the licence gives: "VIP", "CTV" or "SHIT"; empty when it is refused.
		/// </summary>
		public string MemberRank = "";

		/// <summary>
		/// How many units of the feature key the licence holds; 0 for a key it does not hold.
		/// </summary>
		public int CountUnit(string key)
		{
			int count;
			Units.TryGetValue(key, out count);
			return count;
		}
	}
}
