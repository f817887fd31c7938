using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// The login-profile manager: lists the profiles of Settings.ListLoginProfile, adds and removes
	/// them (the login menus open them). Its static part opens games: OpenGame for one profile, and
	/// the matching thread for the profiles flagged NeedHandle. It hides instead of closing, so
	/// that its single instance can be shown again.
	/// </summary>
	public class frmGLogin : Form
	{
		/// <summary>
		/// The thread that opens the flagged profiles; null until started.
		/// </summary>
		public static Thread MatchingThread;

		ListView lvProfiles = new ListView();
		TextBox txtUsername = new TextBox();
		TextBox txtServer = new TextBox();
		ComboBox cboNPH = new ComboBox();
		Button btnThem = new Button();
		Button btnXoa = new Button();

		/// <summary>
		/// Builds the window: the profile list (user, server, publisher), the boxes of a new profile
		/// with "Thêm", and "Xóa" for the selected one.
		/// </summary>
		public frmGLogin()
		{
			Text = "Quản lý profile";
			ClientSize = new Size(440, 330);
			lvProfiles.SetBounds(12, 12, 416, 220);
			lvProfiles.View = View.Details;
			lvProfiles.FullRowSelect = true;
			lvProfiles.MultiSelect = false;
			lvProfiles.Columns.Add("Tài khoản", 130);
			lvProfiles.Columns.Add("Server", 110);
			lvProfiles.Columns.Add("NPH", 80);
			txtUsername.SetBounds(12, 242, 130, 23);
			txtServer.SetBounds(148, 242, 110, 23);
			cboNPH.SetBounds(264, 242, 84, 23);
			cboNPH.Items.AddRange(new object[] { "VNG", "TK", "Others" });
			cboNPH.SelectedIndex = 0;
			btnThem.SetBounds(354, 241, 74, 25);
			btnThem.Text = "Thêm";
			btnXoa.SetBounds(354, 290, 74, 28);
			btnXoa.Text = "Xóa";
			btnThem.Click += btnThem_Click;
			btnXoa.Click += btnXoa_Click;
			Controls.AddRange(new Control[] { lvProfiles, txtUsername, txtServer, cboNPH, btnThem, btnXoa });
		}

		/// <summary>
		/// Opens a game for the profile: a stand-in client is started through the main window and
		/// the profile counts as handled. viTri is the profile's place in the list (-1 when the
		/// caller does not say); the stand-in login does not use it.
		/// </summary>
		public static void OpenGame(LoginProfileClass profile, int viTri)
		{
			profile.NeedHandle = false;
			profile.IsHandled = true;
			frmMain main = frmMain.frmMainInstance;
			MethodInvoker moGame = delegate
			{
				frmLogin.EnumProcessStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
				main.OpenNewGame(1);
			};
			if (main.InvokeRequired)
			{
				main.Invoke(moGame);
			}
			else
			{
				moGame();
			}
		}

		/// <summary>
		/// Starts the background thread that, every 2 seconds while GAuto.HasActiveProfile is set,
		/// opens the profiles flagged NeedHandle, at most Settings.optLoginCungLuc (at least 1) per
		/// pass, and lowers HasActiveProfile when none is left.
		/// </summary>
		public static void StartMatchingThread()
		{
			MatchingThread = new Thread(delegate ()
			{
				while (true)
				{
					if (frmLogin.GAuto.HasActiveProfile)
					{
						MoProfileDangCho();
					}
					Thread.Sleep(2000);
				}
			});
			MatchingThread.IsBackground = true;
			MatchingThread.Start();
		}

		/// <summary>
		/// One pass of the matching thread.
		/// </summary>
		static void MoProfileDangCho()
		{
			int toiDa = Math.Max(1, frmLogin.GAuto.Settings.optLoginCungLuc);
			int daMo = 0;
			bool conCho = false;
			for (int i = 0; i < frmLogin.GAuto.Settings.ListLoginProfile.Count; i++)
			{
				LoginProfileClass profile = frmLogin.GAuto.Settings.ListLoginProfile[i];
				if (!profile.NeedHandle || profile.IsHandled)
				{
					continue;
				}
				if (daMo == toiDa)
				{
					conCho = true;
					break;
				}
				OpenGame(profile, i);
				daMo++;
			}
			if (!conCho)
			{
				frmLogin.GAuto.HasActiveProfile = false;
			}
		}

		/// <summary>
		/// Shows the profiles whenever the window appears.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				HienThi();
			}
		}

		void HienThi()
		{
			lvProfiles.BeginUpdate();
			lvProfiles.Items.Clear();
			foreach (LoginProfileClass profile in frmLogin.GAuto.Settings.ListLoginProfile)
			{
				ListViewItem row = new ListViewItem(profile.Username);
				row.SubItems.Add(profile.Server);
				row.SubItems.Add(profile.NPH);
				row.Tag = profile;
				lvProfiles.Items.Add(row);
			}
			lvProfiles.EndUpdate();
		}

		void btnThem_Click(object sender, EventArgs e)
		{
			string username = txtUsername.Text.Trim();
			string server = txtServer.Text.Trim();
			if (username == "" || server == "")
			{
				return;
			}
			frmLogin.GAuto.Settings.ListLoginProfile.Add(new LoginProfileClass { Username = username, Server = server, NPH = cboNPH.Text });
			txtUsername.Clear();
			txtServer.Clear();
			HienThi();
		}

		void btnXoa_Click(object sender, EventArgs e)
		{
			if (lvProfiles.SelectedItems.Count > 0)
			{
				frmLogin.GAuto.Settings.ListLoginProfile.Remove((LoginProfileClass)lvProfiles.SelectedItems[0].Tag);
				HienThi();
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
