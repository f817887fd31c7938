using System;
using System.Threading;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// The buy-licence dialog (frmLogin.frmBuyLicense): the code only buys feature packages
	/// through it and never shows it.
	/// </summary>
	public class frmBuyLicense : Form
	{
		/// <summary>
		/// Buys one package of the feature key at this price, on a new thread when useThread is
		/// set, and tells whether it was paid.
		/// </summary>
		public void BuyTinhNang(string key, PriceItem price, string extra, bool useThread)
		{
			if (useThread)
			{
				new Thread(() => MuaTinhNang(key, price)) { IsBackground = true }.Start();
			}
			else
			{
				MuaTinhNang(key, price);
			}
		}

		/// <summary>
		/// Asks the purchase server and shows its answer; a paid package adds its units (at least
		/// one) of the key to the licence, which the toggles count before starting.
		/// </summary>
		void MuaTinhNang(string key, PriceItem price)
		{
			if (PurchaseServer.Buy(key))
			{
				LicenseInfo licence = frmLogin.GAuto.Settings.Account.MyLicense;
				licence.Units[key] = licence.CountUnit(key) + Math.Max(1, price.SlotCount);
				GA.ShowMessage("Đã mua gói '" + price.ItemDisplay + "'.", "Mua gói", 15 * 1000);
			}
			else
			{
				GA.ShowMessage("Gói '" + price.ItemDisplay + "' chưa được thanh toán.", "Chưa thanh toán", 15 * 1000);
			}
		}
	}
}
