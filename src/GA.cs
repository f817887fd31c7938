using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace SydeDex
{
	/// <summary>
	/// Helpers shared by the accounts and the windows: distances, the user log, balloons and
	/// messages, name lookups, dungeon maps and the licence rank.
	/// </summary>
	public static partial class GA
	{
		static Dictionary<string, int> mapIDs;
		static Dictionary<int, string[]> itemNames;

		/// <summary>
		/// The straight distance between two points.
		/// </summary>
		public static double CalculateDistance(double x1, double y1, double x2, double y2)
		{
			return Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
		}

		/// <summary>
		/// Adds a line to the main window's log: the time, the character's name when an account is
		/// given, and the text filled with args. Does nothing while there is no main window.
		/// </summary>
		public static void WriteUserLog(string text, AutoAccount account = null, params object[] args)
		{
			frmMain form = frmMain.frmMainInstance;
			if (form == null || form.IsDisposed)
			{
				return;
			}
			if (args != null && args.Length > 0)
			{
				text = string.Format(text, args);
			}
			string line = DateTime.Now.ToString("HH:mm:ss") + " ";
			if (account != null)
			{
				line += "[" + account.Myself.Name + "] ";
			}
			line += text + Environment.NewLine;
			if (form.richLog.InvokeRequired)
			{
				form.richLog.BeginInvoke((MethodInvoker)delegate { form.richLog.AppendText(line); });
			}
			else
			{
				form.richLog.AppendText(line);
			}
		}

		/// <summary>
		/// Shows a balloon from the main window's tray icon for timeout milliseconds, the text filled
		/// with args. An empty title becomes the character's name. Does nothing without a main window.
		/// </summary>
		public static void ShowBalloon(string text, string title, AutoAccount account, int timeout = 5000, params object[] args)
		{
			frmMain form = frmMain.frmMainInstance;
			if (form == null || form.IsDisposed)
			{
				return;
			}
			if (args != null && args.Length > 0)
			{
				text = string.Format(text, args);
			}
			if (string.IsNullOrEmpty(title) && account != null)
			{
				title = frmMain.langCharacter + account.Myself.Name;
			}
			if (form.InvokeRequired)
			{
				form.BeginInvoke((MethodInvoker)delegate { form.notifyIcon.ShowBalloonTip(timeout, title, text, ToolTipIcon.Info); });
			}
			else
			{
				form.notifyIcon.ShowBalloonTip(timeout, title, text, ToolTipIcon.Info);
			}
		}

		/// <summary>
		/// Shows a message box that closes itself after timeout milliseconds.
		/// </summary>
		public static void ShowMessage(string text, string caption, int timeout)
		{
			using (Form box = new Form())
			using (Timer timer = new Timer())
			{
				box.Text = caption;
				box.FormBorderStyle = FormBorderStyle.FixedDialog;
				box.StartPosition = FormStartPosition.CenterScreen;
				box.MinimizeBox = false;
				box.MaximizeBox = false;
				box.ShowInTaskbar = false;
				Label label = new Label();
				label.MaximumSize = new Size(400, 0);
				label.AutoSize = true;
				label.Text = text;
				label.Location = new Point(12, 12);
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.Location = new Point(12, label.Bottom + 12);
				box.Controls.Add(label);
				box.Controls.Add(ok);
				box.AcceptButton = ok;
				box.ClientSize = new Size(Math.Max(label.Right, ok.Right) + 12, ok.Bottom + 12);
				timer.Interval = Math.Max(1, timeout);
				timer.Tick += delegate { box.Close(); };
				timer.Start();
				box.ShowDialog();
			}
		}

		/// <summary>
		/// The text between the first start mark at or after the 1-based position from and the next
		/// end mark; "" when either is missing. compare 1 ignores case, as the text compare does.
		/// </summary>
		public static string GetMidString(string text, string start, string end, int from, int compare)
		{
			StringComparison how = compare == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			int i = text.IndexOf(start, from - 1, how);
			if (i < 0)
			{
				return "";
			}
			i += start.Length;
			int j = text.IndexOf(end, i, how);
			if (j < 0)
			{
				return "";
			}
			return text.Substring(i, j - i);
		}

		/// <summary>
		/// The version code of a game client's version number (356 for version 356).
		/// </summary>
		public static int CheckGameVersion(int versionNum)
		{
			return versionNum;
		}

		/// <summary>
		/// The ID of a map by its name, from Data/MapIDs.json; -1 for a name it does not hold.
		/// </summary>
		public static int GetMapIDMini(string mapName)
		{
			if (mapIDs == null)
			{
				mapIDs = DocBang<Dictionary<string, int>>("MapIDs");
			}
			foreach (KeyValuePair<string, int> map in mapIDs)
			{
				if (string.Equals(map.Key, mapName.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					return map.Value;
				}
			}
			return -1;
		}

		/// <summary>
		/// The ID of an item by its name, from Data/ItemNames.json; -1 for a name it does not hold.
		/// </summary>
		public static int GetItemIDFromName(string itemName)
		{
			foreach (KeyValuePair<int, string[]> item in ItemNames())
			{
				if (string.Equals(item.Value[0], itemName.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					return item.Key;
				}
			}
			return -1;
		}

		/// <summary>
		/// The name and the kind of an item by its ID, both in lower case, from Data/ItemNames.json;
		/// false and two empty texts for an ID it does not hold.
		/// </summary>
		public static bool GetItemNameTypeFromID(int itemID, out string name, out string typeName)
		{
			string[] item;
			if (ItemNames().TryGetValue(itemID, out item))
			{
				name = item[0].ToLower();
				typeName = item[1].ToLower();
				return true;
			}
			name = "";
			typeName = "";
			return false;
		}

		/// <summary>
		/// A Quỷ Cốc skill's name without the note in brackets after it, e.g. "Tên (1)" gives "Tên".
		/// </summary>
		public static string GetValidSkillName(string skillName)
		{
			int i = skillName.IndexOf('(');
			if (i > 0)
			{
				skillName = skillName.Substring(0, i);
			}
			return skillName.Trim();
		}

		/// <summary>
		/// True when the map is a dungeon's: the inner map of a sect entry of GAuto.PhuBanPathDB, or
		/// the map of a dungeon route there (a route's ID is its map, e.g. 1140).
		/// </summary>
		public static bool IsInPhuBan(int mapID, AutoAccount account)
		{
			return mapID > 0 && frmLogin.GAuto.PhuBanPathDB.Exists(p => p.MapIDTrong == mapID || p.ID == mapID);
		}

		/// <summary>
		/// True when the licence gives the VIP rank.
		/// </summary>
		public static bool isVipMember()
		{
			return frmLogin.GAuto.Settings.Account.MyLicense.MemberRank == "VIP";
		}

		/// <summary>
		/// True when the licence gives the collaborator (CTV) rank.
		/// </summary>
		public static bool IsCTVMember()
		{
			return frmLogin.GAuto.Settings.Account.MyLicense.MemberRank == "CTV";
		}

		/// <summary>
		/// True when the licence marks the user as a bad member, whose looting is slowed down.
		/// </summary>
		public static bool isShitMember()
		{
			return frmLogin.GAuto.Settings.Account.MyLicense.MemberRank == "SHIT";
		}

		/// <summary>
		/// Asks the licence server to renew the session; reason holds its refusal.
		/// </summary>
		public static bool SendKeepAlivePHP(out string gres, out string reason, bool withRequest)
		{
			bool ok = LicenseServer.KeepAlive();
			gres = "";
			reason = ok ? "" : LicenseServer.TuChoi;
			return ok;
		}

		static Dictionary<int, string[]> ItemNames()
		{
			if (itemNames == null)
			{
				itemNames = DocBang<Dictionary<int, string[]>>("ItemNames");
			}
			return itemNames;
		}

		/// <summary>
		/// Reads a lookup table from Data/name.json beside the program.
		/// </summary>
		static T DocBang<T>(string name)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name + ".json");
			return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
		}
	}
}
