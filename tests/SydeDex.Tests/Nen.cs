using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SydeDex.Tests
{
	/// <summary>
	/// What the tests share: the program's own start, and stand-in game clients attached through
	/// the program's own attach step.
	/// </summary>
	static class Nen
	{
		/// <summary>
		/// A fresh start: the state Program sets up and a new main window, with no game open.
		/// </summary>
		public static frmMain MoCuaSo()
		{
			foreach (GameClient client in GameClient.Running)
			{
				client.Close();
			}
			if (frmMain.frmMainInstance != null)
			{
				foreach (AutoAccount account in frmLogin.GAuto.AllAutoAccounts)
				{
					account.StopLoop();
				}
				frmMain.frmMainInstance.Dispose();
			}
			Program.KhoiTao();
			frmMain window = new frmMain();
			window.Show();
			Application.DoEvents();
			return window;
		}

		/// <summary>
		/// Opens one stand-in client with this state, attaches it through the attach step and
		/// selects its row; its loop is stopped unless asked to run, so a test drives the steps.
		/// </summary>
		public static AutoAccount GanGame(frmMain window, string json, bool chayVongLap = false)
		{
			window.OpenNewGame(1);
			GameClient client = GameClient.Running.Last();
			client.MergeJson(json);
			frmLogin.EnumProcessStamp = frmLogin.GlobalTimer.ElapsedMilliseconds - 3000;
			frmLogin.GAuto.EnumProcess();
			AutoAccount account = frmLogin.GAuto.AllAutoAccounts.Last();
			if (!chayVongLap)
			{
				account.StopLoop();
			}
			window.lvAllAccounts.SelectedItems.Clear();
			window.lvAllAccounts.Items[window.lvAllAccounts.Items.Count - 1].Selected = true;
			Application.DoEvents();
			return account;
		}

		/// <summary>
		/// Brings the control's tab to the front, as a user does before clicking on it.
		/// </summary>
		public static void HienTab(Control control)
		{
			Control page = control;
			while (!(page is TabPage))
			{
				page = page.Parent;
			}
			((TabControl)page.Parent).SelectedTab = (TabPage)page;
			Application.DoEvents();
		}

		/// <summary>
		/// Runs the action and closes each modal box it shows, or answers a box with a text field
		/// with this text and OK; gives what each box said (its title and texts).
		/// </summary>
		public static List<string> DongHopThoai(Action action, string traLoi = null)
		{
			List<string> hop = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
					{
						hop.Add(box.Text + ": " + string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)));
						TextBox o = box.Controls.OfType<TextBox>().FirstOrDefault();
						if (traLoi != null && o != null && box.AcceptButton != null)
						{
							o.Text = traLoi;
							box.AcceptButton.PerformClick();
						}
						else
						{
							box.Close();
						}
					}
				};
				timer.Start();
				action();
				Application.DoEvents();
			}
			return hop;
		}

		/// <summary>
		/// The calls this account's client has logged, one line each.
		/// </summary>
		public static string[] NhatKy(AutoAccount account)
		{
			lock (account.Target.Client)
			{
				return account.Target.Client.Log.ToArray();
			}
		}
	}
}
