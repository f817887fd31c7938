using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// The "Chế độ" window of an account: switches the account's Chế độ flag (Myself.IsCheDo) with
	/// the Pro licence. It hides instead of closing, so that its single instance can be shown again.
	/// </summary>
	public class frmCheDo : Form
	{
		Label lblAccount = new Label();
		CheckBox cboxCheDo = new CheckBox();

		AutoAccount account;

		/// <summary>
		/// The account the window is for (set before each Show); the window shows it at once.
		/// </summary>
		public AutoAccount myAccount
		{
			get { return account; }
			set
			{
				account = value;
				HienThi();
			}
		}

		/// <summary>
		/// Builds the window.
		/// </summary>
		public frmCheDo()
		{
			Text = "Chế độ";
			ClientSize = new Size(300, 80);
			lblAccount.SetBounds(12, 12, 276, 20);
			cboxCheDo.SetBounds(12, 44, 276, 24);
			cboxCheDo.Text = "Bật chế độ";
			cboxCheDo.CheckedChanged += cboxCheDo_CheckedChanged;
			Controls.Add(lblAccount);
			Controls.Add(cboxCheDo);
		}

		void HienThi()
		{
			cboxCheDo.Enabled = account != null;
			if (account != null)
			{
				lblAccount.Text = frmMain.langCharacter + account.Myself.Name;
				cboxCheDo.Checked = account.Myself.IsCheDo;
			}
		}

		/// <summary>
		/// A user's change (the box has focus) sets the flag; switching on clears the account's
		/// other routines first. Without the Pro licence the box goes back.
		/// </summary>
		void cboxCheDo_CheckedChanged(object sender, EventArgs e)
		{
			if (!cboxCheDo.Focused || cboxCheDo.Checked == myAccount.Myself.IsCheDo)
			{
				return;
			}
			if (!frmLogin.GAuto.Settings.IsPro1)
			{
				cboxCheDo.Checked = myAccount.Myself.IsCheDo;
				MessageBox.Show(frmMain.langProOnly);
				return;
			}
			if (cboxCheDo.Checked)
			{
				frmMain.DisableNhiemVu(myAccount);
			}
			myAccount.Myself.IsCheDo = cboxCheDo.Checked;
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
