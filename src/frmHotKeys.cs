using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// The hotkey window: each button does what its hotkey does for the selected account, it
	/// raises the account's hotkey flag and runs the toggle on the main window.
	/// </summary>
	public class frmHotKeys : Form
	{
		Button btnAcTac = new Button();
		Button btnPHLM = new Button();

		/// <summary>
		/// Builds the window.
		/// </summary>
		public frmHotKeys()
		{
			Text = "Phím tắt";
			ClientSize = new Size(260, 92);
			btnAcTac.SetBounds(12, 12, 236, 30);
			btnAcTac.Text = "Bật/tắt Ác Tặc";
			btnPHLM.SetBounds(12, 50, 236, 30);
			btnPHLM.Text = "Bật/tắt Phục Hắc Lâm Mỹ";
			btnAcTac.Click += btnAcTac_Click;
			btnPHLM.Click += btnPHLM_Click;
			Controls.Add(btnAcTac);
			Controls.Add(btnPHLM);
		}

		void btnAcTac_Click(object sender, EventArgs e)
		{
			AutoAccount account = frmLogin.GAuto.CurrentAuto;
			if (account != null)
			{
				frmMain.frmMainInstance.Invoke((MethodInvoker)delegate
				{
					account.Myself.hotkeyIsAcTac = true;
					frmMain.frmMainInstance.NVAcTac(account);
				});
			}
		}

		void btnPHLM_Click(object sender, EventArgs e)
		{
			AutoAccount account = frmLogin.GAuto.CurrentAuto;
			if (account != null)
			{
				frmMain.frmMainInstance.Invoke((MethodInvoker)delegate
				{
					account.Myself.hotkeyIsPHLM = true;
					frmMain.frmMainInstance.NVPHLM(account);
				});
			}
		}
	}
}
