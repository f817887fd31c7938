using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// The licence window (frmLogin.frmBuyLicense): shows the licence server's answer and buys
	/// feature packages. It hides instead of closing, so that its single instance can be shown
	/// again.
	/// </summary>
	public class frmBuyLicense : Form
	{
		Label lblLicense = new Label();

		/// <summary>
		/// Builds the window.
		/// </summary>
		public frmBuyLicense()
		{
			Text = "Bản quyền";
			ClientSize = new Size(320, 60);
			lblLicense.SetBounds(12, 12, 296, 36);
			Controls.Add(lblLicense);
		}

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

		/// <summary>
		/// Asks the licence server when the window appears and shows its answer.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				lblLicense.Text = LicenseServer.KeepAlive() ? "Bản quyền còn hiệu lực." : LicenseServer.TuChoi;
			}
		}

		/// <summary>
		/// Hides the window instead of closing it.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
			base.OnFormClosing(e);
		}
	}
}
