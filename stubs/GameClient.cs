/*
 * STAND-IN. This class is not the game: it stands in for one running game client, inside the
 * program's own process, because the game's host program cannot run on these machines.
 * It holds the live state the program reads (the character, what is in sight, the bags and nodes
 * on the ground, the inventory, party, pets, skills, and the last server reply and event codes).
 * It applies a received call only as a client does by itself (a move puts the character at the
 * target, mounting and dismounting change the horse, closing the game closes it) and appends
 * every call to a log shown in its own small window. It makes up no replies: whoever plays the
 * game's part types a JSON object into the window (e.g. {"PacketMsg":"NVBHD"} or
 * {"MapID":2,"PosX":185,"PosY":65}), which is merged into the state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SydeDex
{
	/// <summary>
	/// Stand-in for one running game client (see the note at the top of this file).
	/// </summary>
	public class GameClient
	{
		static readonly List<GameClient> running = new List<GameClient>();
		static int lastProcessID = 4000;

		/// <summary>
		/// The clients running now, in start order (a copy).
		/// </summary>
		public static List<GameClient> Running
		{
			get
			{
				lock (running)
				{
					return new List<GameClient>(running);
				}
			}
		}

		/// <summary>
		/// Creates a client and shows its window, as starting the game's executable would. Call
		/// it on the UI thread.
		/// </summary>
		public static GameClient Start()
		{
			GameClient client = new GameClient();
			lock (running)
			{
				lastProcessID++;
				client.ProcessID = lastProcessID;
				running.Add(client);
			}
			client.TaoCuaSo();
			return client;
		}

		/// <summary>
		/// A unique number, like a process ID.
		/// </summary>
		[JsonIgnore]
		public int ProcessID { get; private set; }
		/// <summary>
		/// The handle of the client's window.
		/// </summary>
		[JsonIgnore]
		public IntPtr MainWindowHandle { get; private set; }
		/// <summary>
		/// Every call received, one line each, oldest first. Read it under lock (client).
		/// </summary>
		[JsonIgnore]
		public readonly List<string> Log = new List<string>();
		/// <summary>
		/// The names of the state members changed since the account last read them (by a merge or
		/// by a call the client applied). The reading step empties it.
		/// </summary>
		[JsonIgnore]
		public readonly HashSet<string> Changed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// True while the client's window is minimized.
		/// </summary>
		[JsonIgnore]
		public bool IsMinimized { get; private set; }

		Form window;
		TextBox txtLog;
		/// <summary>
		/// True once the game is closed (by CallOutGame or by closing its window).
		/// </summary>
		bool hasExited;

		/// <summary>
		/// The game's version and sub-version.
		/// </summary>
		public int VersionNum;
		public int SubVersion;

		/// <summary>
		/// The character.
		/// </summary>
		public int ID;
		public int DatabaseID;
		public string Name = "";
		public AllEnums.Menpais Menpai;
		public int MapID;
		public float PosX;
		public float PosY;
		public int HPPercent;
		/// <summary>
		/// -1 when not mounted.
		/// </summary>
		public int HorseType = -1;
		public int ActionStatus;
		public long CurentExp;
		public int IsPartyFollowed;
		public int isQuestFrameShow;
		public int isMessageBox_Self;
		public int isSceneTrans;
		/// <summary>
		/// The open bag window: BocShow 1 while one is open, BocShowID its bag.
		/// </summary>
		public int BocShow;
		public int BocShowID;
		/// <summary>
		/// True when the bags are full.
		/// </summary>
		public bool FlagFullBoc;
		/// <summary>
		/// The game's quest tracker.
		/// </summary>
		public int NhiemVuPosX;
		public int NhiemVuPosY;
		public int NhiemVuMapID;
		public int NhiemVuType;
		public bool NhiemVuFinish;
		/// <summary>
		/// The last server reply code and event code.
		/// </summary>
		public string PacketMsg = "";
		public string EventString = "";

		/// <summary>
		/// The selected target (-1: none), its HP and the game's attack flag for it.
		/// </summary>
		public int TargetID = -1;
		public int TargetHPPercent;
		public int CanAttackInt;
		/// <summary>
		/// Monsters, NPCs and players in sight.
		/// </summary>
		public List<QuaiIndividual> AllQuai = new List<QuaiIndividual>();
		/// <summary>
		/// Bags and gathering nodes on the ground, and the items of the open bag.
		/// </summary>
		public List<NewBoc> AllBocs = new List<NewBoc>();
		public List<BocItem> BocItems = new List<BocItem>();
		/// <summary>
		/// The inventory slots, in order (the program keeps 80).
		/// </summary>
		public List<InventoryItem> AllItems = new List<InventoryItem>();
		/// <summary>
		/// The party: member count, leader's ID (0: no party) and members.
		/// </summary>
		public int PartyNumbers;
		public int LeaderID;
		public List<PartyMember> AllMembers = new List<PartyMember>();
		/// <summary>
		/// The pet slots, in order (the program keeps 10).
		/// </summary>
		public List<SinglePetClass> AllPets = new List<SinglePetClass>();
		public int ActivePetIndex = -1;
		public List<SingleSkill> AllSkills = new List<SingleSkill>();
		public int KhinhCongID;

		/// <summary>
		/// Takes one call: logs it and applies what a client does by itself for it.
		/// </summary>
		public void Receive(MessageFunc func)
		{
			string line = DateTime.Now.ToString("HH:mm:ss") + " " + func;
			bool dong = false;
			lock (this)
			{
				Log.Add(line);
				switch (func.Message)
				{
					case AutoAccount.MaMoveTo:
					case AutoAccount.MaMoveFlashPos:
					case AutoAccount.MaInMapMove:
						PosX = func.int1;
						PosY = func.int2;
						Changed.Add("PosX");
						Changed.Add("PosY");
						break;
					case AutoAccount.MaLenNgua:
						HorseType = 1;
						Changed.Add("HorseType");
						break;
					case AutoAccount.MaXuongNgua:
						HorseType = -1;
						Changed.Add("HorseType");
						break;
					case AutoAccount.MaMounting:
						HorseType = HorseType == -1 ? 1 : -1;
						Changed.Add("HorseType");
						break;
					case AutoAccount.MaOutGame:
						dong = true;
						break;
				}
			}
			HienDong(line);
			if (dong)
			{
				Close();
			}
		}

		/// <summary>
		/// Merges a JSON object into the state; lists given in it replace the old ones.
		/// </summary>
		public void MergeJson(string json)
		{
			JObject obj = JObject.Parse(json);
			lock (this)
			{
				JsonConvert.PopulateObject(json, this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
				foreach (JProperty p in obj.Properties())
				{
					Changed.Add(p.Name);
				}
			}
		}

		/// <summary>
		/// Closes the game: its window closes and it leaves the running list.
		/// </summary>
		public void Close()
		{
			if (hasExited)
			{
				return;
			}
			if (window.InvokeRequired)
			{
				window.BeginInvoke((MethodInvoker)Close);
				return;
			}
			window.Close();
		}

		/// <summary>
		/// The window: the call log, and a box with a button to merge a JSON object.
		/// </summary>
		void TaoCuaSo()
		{
			window = new Form();
			window.Text = "Game giả lập #" + ProcessID;
			window.Size = new Size(480, 320);
			txtLog = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
			TextBox txtJson = new TextBox { Dock = DockStyle.Fill };
			Button btnGop = new Button { Text = "Nạp JSON", Dock = DockStyle.Right, Width = 90 };
			Panel panel = new Panel { Dock = DockStyle.Bottom, Height = 26 };
			panel.Controls.Add(txtJson);
			panel.Controls.Add(btnGop);
			window.Controls.Add(txtLog);
			window.Controls.Add(panel);
			btnGop.Click += delegate
			{
				try
				{
					MergeJson(txtJson.Text);
					HienDong("JSON: " + txtJson.Text);
					txtJson.Clear();
				}
				catch (JsonException ex)
				{
					HienDong("JSON lỗi: " + ex.Message);
				}
			};
			window.Resize += delegate
			{
				lock (this)
				{
					IsMinimized = window.WindowState == FormWindowState.Minimized;
					Changed.Add("IsMinimized");
				}
			};
			window.FormClosed += delegate
			{
				hasExited = true;
				lock (running)
				{
					running.Remove(this);
				}
			};
			window.Show();
			MainWindowHandle = window.Handle;
		}

		/// <summary>
		/// Adds one line to the window's log box, on the window's thread.
		/// </summary>
		void HienDong(string line)
		{
			if (txtLog.InvokeRequired)
			{
				txtLog.BeginInvoke((MethodInvoker)delegate { HienDong(line); });
				return;
			}
			if (!txtLog.IsDisposed)
			{
				txtLog.AppendText(line + Environment.NewLine);
			}
		}
	}
}
