using System.Windows.Forms;

namespace SydeDex
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// The running main window.
		/// </summary>
		public static frmMain frmMainInstance;
		public MenuStrip menuStrip;
		/// <summary>
		/// The attached game clients, one row each (Tag = ProcessID).
		/// </summary>
		public ListView lvAllAccounts;

		public frmMain()
		{
			InitializeComponent();
			frmMainInstance = this;
		}

		void InitializeComponent()
		{
			menuStrip = new MenuStrip();
			lvAllAccounts = new ListView();
			SuspendLayout();
			lvAllAccounts.Dock = DockStyle.Left;
			lvAllAccounts.View = View.Details;
			lvAllAccounts.FullRowSelect = true;
			lvAllAccounts.Width = 220;
			lvAllAccounts.Columns.Add("Nhân vật", 200);
			Controls.Add(lvAllAccounts);
			Controls.Add(menuStrip);
			MainMenuStrip = menuStrip;
			ClientSize = new System.Drawing.Size(900, 600);
			Text = "SydeDex";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
