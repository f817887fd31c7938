using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace SydeDex
{
	/// <summary>
	/// The program's one state object (frmLogin.GAuto): the attached accounts, the global settings
	/// and the data lists loaded at start from the Data folder beside the program.
	/// </summary>
	public class SmartClass
	{
		public List<AutoAccount> AllAutoAccounts = new List<AutoAccount>();
		/// <summary>
		/// The account selected in the main window's account list.
		/// </summary>
		public AutoAccount CurrentAuto;
		public SmartSetting Settings = new SmartSetting();
		public List<PhuBanPath> PhuBanPathDB = DocData<PhuBanPath>("PhuBanPathDB");
		public List<AdvancedPath> AutoPathDB = DocData<AdvancedPath>("AutoPathDB");
		public List<DuaHauDBElement> DuaHauDB = DocData<DuaHauDBElement>("DuaHauDB");
		public List<IgnoredAreaDBElement> IgnoredAreaDB = DocData<IgnoredAreaDBElement>("IgnoredAreaDB");
		public List<SingleSkill> SkillDBs = DocData<SingleSkill>("SkillDBs");
		/// <summary>
		/// False while the main window is hidden for a moment.
		/// </summary>
		public bool UIAvailable = true;
		public bool HasActiveProfile;
		/// <summary>
		/// The answer of the last confirm box.
		/// </summary>
		public DialogResult ConfirmBoxResult;

		/// <summary>
		/// Reads one list from Data/name.json beside the program.
		/// </summary>
		static List<T> DocData<T>(string name)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name + ".json");
			return JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(path));
		}

		/// <summary>
		/// Stops the loop of the account at this position of AllAutoAccounts and removes it and its
		/// row in the account list. The callers pass two flags whose meaning nothing in the code
		/// shows; they change nothing. A running client is attached again by the next attach step.
		/// </summary>
		public static void RemoveAutoAccount(int index, bool bool2, bool bool3)
		{
			ListView lv = frmMain.frmMainInstance.lvAllAccounts;
			if (lv.InvokeRequired)
			{
				lv.Invoke((MethodInvoker)delegate { RemoveAutoAccount(index, bool2, bool3); });
				return;
			}
			AutoAccount account = frmLogin.GAuto.AllAutoAccounts[index];
			account.StopLoop();
			frmLogin.GAuto.AllAutoAccounts.RemoveAt(index);
			foreach (ListViewItem item in lv.Items)
			{
				if ((int)item.Tag == account.Target.ProcessID)
				{
					lv.Items.Remove(item);
					break;
				}
			}
			if (frmLogin.GAuto.CurrentAuto == account)
			{
				frmLogin.GAuto.CurrentAuto = null;
			}
		}

		/// <summary>
		/// The attach step, on the UI thread: each row's text follows its character's name; then, at
		/// most once every 3 seconds after frmLogin.EnumProcessStamp, each account whose client no
		/// longer runs is removed (AccountRemover), and each running game client not yet attached
		/// gets an AutoAccount in AllAutoAccounts, a row in the account list (Tag = ProcessID, text =
		/// character name) and its loop started.
		/// </summary>
		public void EnumProcess()
		{
			foreach (ListViewItem row in frmMain.frmMainInstance.lvAllAccounts.Items)
			{
				AutoAccount attached = AllAutoAccounts.Find(a => a.Target.ProcessID == (int)row.Tag);
				if (attached != null && row.Text != attached.Myself.Name)
				{
					row.Text = attached.Myself.Name;
				}
			}
			long now = frmLogin.GlobalTimer.ElapsedMilliseconds;
			if (now - frmLogin.EnumProcessStamp < 3000)
			{
				return;
			}
			frmLogin.EnumProcessStamp = now;
			List<GameClient> running = GameClient.Running;
			for (int i = AllAutoAccounts.Count - 1; i >= 0; i--)
			{
				if (!running.Contains(AllAutoAccounts[i].Target.Client))
				{
					new frmMain.AccountRemover { index = i }.Remove();
				}
			}
			foreach (GameClient client in running)
			{
				if (AllAutoAccounts.Exists(a => a.Target.ProcessID == client.ProcessID))
				{
					continue;
				}
				AutoAccount account = new AutoAccount();
				account.Target.Client = client;
				account.Target.ProcessID = client.ProcessID;
				account.Target.MainWindowHandle = client.MainWindowHandle;
				account.DocGame();
				AllAutoAccounts.Add(account);
				ListViewItem row = new ListViewItem(account.Myself.Name);
				row.Tag = client.ProcessID;
				frmMain.frmMainInstance.lvAllAccounts.Items.Add(row);
				account.StartLoop();
			}
		}
	}
}
