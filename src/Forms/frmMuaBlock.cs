using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeDex.Forms
{
	/// <summary>
	/// The buy-hours window: the balance and the price list of the licence account. It hides
	/// instead of closing, so that its single instance can be shown again.
	/// </summary>
	public class frmMuaBlock : Form
	{
		Label lblBalance = new Label();
		ListBox lstGia = new ListBox();

		/// <summary>
		/// Builds the window.
		/// </summary>
		public frmMuaBlock()
		{
			Text = "Mua giờ";
			ClientSize = new Size(320, 200);
			lblBalance.SetBounds(12, 12, 296, 20);
			lstGia.SetBounds(12, 38, 296, 150);
			Controls.Add(lblBalance);
			Controls.Add(lstGia);
		}

		/// <summary>
		/// Fills the window with the balance and the price list.
		/// </summary>
		public void DisplayMyForm()
		{
			lblBalance.Text = "Số dư: " + frmLogin.GAuto.Settings.Account.TotalBalance.ToString("0.0") + " " + frmLogin.GGUnit;
			lstGia.Items.Clear();
			foreach (PriceItem item in frmLogin.GAuto.Settings.Account.BangGia)
			{
				lstGia.Items.Add(item.ItemDisplay + ": " + item.PriceDisplay + " " + frmLogin.GGUnit);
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
