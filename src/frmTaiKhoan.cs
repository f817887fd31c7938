using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// A window of one account (the Auto-PK and scheduler windows). It hides instead of closing,
	/// so that its single instance can be shown again.
	/// </summary>
	public class frmTaiKhoan : Form
	{
		Label lblAccount = new Label();

		/// <summary>
		/// The account the window is for.
		/// </summary>
		public AutoAccount myAccount;

		/// <summary>
		/// Builds the window with this title.
		/// </summary>
		public frmTaiKhoan(string title)
		{
			Text = title;
			ClientSize = new Size(300, 60);
			lblAccount.SetBounds(12, 12, 276, 36);
			Controls.Add(lblAccount);
		}

		/// <summary>
		/// Shows the account's character when the window appears.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible && myAccount != null)
			{
				lblAccount.Text = frmMain.langCharacter + myAccount.Myself.Name;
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
