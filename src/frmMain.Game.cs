/*
 * The main window's side of the game link: opening stand-in game clients, the timer that drives
 * the attach step, the accounts of the selected rows, and selecting an account.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SydeDex
{
	public partial class frmMain : Form
	{
		System.Windows.Forms.Timer attachTimer;

		/// <summary>
		/// Starts n game clients.
		/// </summary>
		public void OpenNewGame(int n)
		{
			for (int i = 0; i < n; i++)
			{
				GameClient.Start();
			}
		}

		/// <summary>
		/// Starts the timer that runs the attach step every second (the step throttles itself).
		/// </summary>
		public void StartAttachTimer()
		{
			attachTimer = new System.Windows.Forms.Timer();
			attachTimer.Interval = 1000;
			attachTimer.Tick += delegate { frmLogin.GAuto.EnumProcess(); };
			attachTimer.Start();
		}

		/// <summary>
		/// The accounts of the selected rows of lvAllAccounts.
		/// </summary>
		public List<AutoAccount> GetCurrentAccounts()
		{
			List<AutoAccount> list = new List<AutoAccount>();
			foreach (ListViewItem item in lvAllAccounts.SelectedItems)
			{
				list.Add(frmLogin.GAuto.AllAutoAccounts.Find(a => a.Target.ProcessID == (int)item.Tag));
			}
			return list;
		}

		/// <summary>
		/// Makes the selected row's account the current one and fills the tabs with its options.
		/// </summary>
		private void lvAllAccounts_SelectedIndexChanged(object sender, EventArgs e)
		{
			List<AutoAccount> accounts = GetCurrentAccounts();
			if (accounts.Count == 0)
			{
				return;
			}
			frmLogin.GAuto.CurrentAuto = accounts[0];
			PopulateTabCoBan();
			PopulateTabThuongNhan();
			PopulateGroupChat();
			PopulateTabVatPham();
			PopulateTabTienIch();
			PopulateTabPhucHoiPet();
			PopulateTabKyNang();
		}
	}
}
