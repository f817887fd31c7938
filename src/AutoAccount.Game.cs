/*
 * The account's link to its game client: every Call* method builds one MessageFunc and hands it
 * to the client through WriteFuncParams; DocGame copies the client's state into Myself, MyQuai,
 * MyBoc, MyInventory, MyParty, MyPet and MySkills; the account loop (one background thread per
 * account) reads the client and runs the routine whose flag is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace SydeDex
{
	public partial class AutoAccount : AllEnums
	{
		#region Message codes
		/// <summary>
		/// The code of each call (2009, the bag reset of ResetBoc, is written where it is sent).
		/// </summary>
		public const int MaAttackTarget = 2010;
		public const int MaAttackTargetPacket = 2011;
		public const int MaBuyItemPacket = 2012;
		public const int MaInMapMove = 2013;
		public const int MaJoinItemPacket = 2014;
		public const int MaLeavePT = 2015;
		public const int MaLenNgua = 2016;
		public const int MaMounting = 2017;
		public const int MaMoveFlashPos = 2018;
		public const int MaMoveTo = 2019;
		public const int MaNhanNhiemVu = 2020;
		public const int MaOutGame = 2021;
		public const int MaPartyFollowMe = 2022;
		public const int MaPhuOrGoHome = 2023;
		public const int MaPickAllItems = 2024;
		public const int MaPickAllItemsList = 2025;
		public const int MaPickItemPacket = 2026;
		public const int MaRemovePartyFollow = 2027;
		public const int MaRemovePartyFollowSafe = 2028;
		public const int MaRequestPartyFollow = 2029;
		public const int MaResetNhiemVuData = 2030;
		public const int MaSelectTarget = 2031;
		public const int MaSetChatRecordFlag = 2032;
		public const int MaSetUpNhiemVuData = 2033;
		public const int MaSplitItemPacket = 2034;
		public const int MaStartAutoMoveClick = 2035;
		public const int MaTalkNPC = 2036;
		public const int MaTalkNPCByPos = 2037;
		public const int MaTangHinh = 2038;
		public const int MaThocBocFunc = 2039;
		public const int MaThocBocPacketNow = 2040;
		public const int MaToggleMission = 2041;
		public const int MaTraNhiemVu = 2042;
		public const int MaUseItem = 2043;
		public const int MaXuongNgua = 2044;
		public const int MaHuyNhiemVu = 2045;
		public const int MaHuyItem = 2046;
		public const int MaInviteParty = 2047;
		#endregion

		/// <summary>
		/// The account's lists raise their handlers when an entry is added or removed.
		/// </summary>
		public AutoAccount()
		{
			Settings.SkillPlayList.OnAdd += SkillPlayList_OnAdd;
			Settings.SkillPKList.OnAdd += SkillPKList_OnAdd;
			Settings.SkillBuffList.OnAdd += SkillBuffList_OnAdd;
			Settings.ListItemToUse.OnAdd += ListItemToUse_OnAdd;
			Settings.ListItemToUse.OnRemove += ListItemToUse_OnRemove;
		}

		/// <summary>
		/// The milliseconds since the program started.
		/// </summary>
		long nowStamp()
		{
			return frmLogin.GlobalTimer.ElapsedMilliseconds;
		}

		Thread loopThread;
		volatile bool loopStopping;
		bool daDocGame;

		/// <summary>
		/// Hands one call to the account's game client; text gets the sending method's name.
		/// </summary>
		public void WriteFuncParams(MessageFunc func, [CallerMemberName] string caller = "")
		{
			func.text = caller;
			Target.Client.Receive(func);
		}

		/// <summary>
		/// 1 for true, 0 for false (bool arguments travel as ints).
		/// </summary>
		static int So(bool b)
		{
			return b ? 1 : 0;
		}

		#region Calls
		/// <summary>
		/// Attacks the target with a skill (-1: no target).
		/// </summary>
		public void CallAttackTarget(int targetID, int skillID, int int3 = 0, int int4 = 0, bool bool5 = false, bool bool6 = false)
		{
			WriteFuncParams(new MessageFunc() { Message = MaAttackTarget, int1 = targetID, int2 = skillID, int3 = int3, int4 = int4, int5 = So(bool5), int6 = So(bool6) });
		}

		/// <summary>
		/// Sends the attack packet: attacker, skill (-1: plain attack), target.
		/// </summary>
		public void CallAttackTargetPacket(int myID, int skillID, int targetID, int int4, int int5, bool bool6)
		{
			WriteFuncParams(new MessageFunc() { Message = MaAttackTargetPacket, int1 = myID, int2 = skillID, int3 = targetID, int4 = int4, int5 = int5, int6 = So(bool6) });
		}

		/// <summary>
		/// Buys from the shop of the NPC just talked to.
		/// </summary>
		public void CallBuyItemPacket(int item, int npcID, int mapID, int count)
		{
			WriteFuncParams(new MessageFunc() { Message = MaBuyItemPacket, int1 = item, int2 = npcID, int3 = mapID, int4 = count });
		}

		/// <summary>
		/// Moves to (x, y) on the current map.
		/// </summary>
		public void CallInMapMove(int x, int y, bool bool3)
		{
			WriteFuncParams(new MessageFunc() { Message = MaInMapMove, int1 = x, int2 = y, int3 = So(bool3) });
		}

		/// <summary>
		/// Joins the stack in one inventory slot into another.
		/// </summary>
		public void CallJoinItemPacket(int fromSlot, int toSlot)
		{
			WriteFuncParams(new MessageFunc() { Message = MaJoinItemPacket, int1 = fromSlot, int2 = toSlot });
		}

		/// <summary>
		/// Leaves the party.
		/// </summary>
		public void CallLeavePT()
		{
			WriteFuncParams(new MessageFunc() { Message = MaLeavePT });
		}

		/// <summary>
		/// Mounts the horse.
		/// </summary>
		public void CallLenNgua()
		{
			WriteFuncParams(new MessageFunc() { Message = MaLenNgua });
		}

		/// <summary>
		/// Presses the mount key (mounts or dismounts).
		/// </summary>
		public void CallMounting()
		{
			WriteFuncParams(new MessageFunc() { Message = MaMounting });
		}

		/// <summary>
		/// Flash move to (x, y); the character's own position stops a move.
		/// </summary>
		public void CallMoveFlashPos(int x, int y)
		{
			WriteFuncParams(new MessageFunc() { Message = MaMoveFlashPos, int1 = x, int2 = y });
		}

		/// <summary>
		/// Walks to (x, y) on the current map.
		/// </summary>
		public void CallMoveTo(int x, int y)
		{
			WriteFuncParams(new MessageFunc() { Message = MaMoveTo, int1 = x, int2 = y });
		}

		/// <summary>
		/// Accepts the quest.
		/// </summary>
		public void CallNhanNhiemVu()
		{
			WriteFuncParams(new MessageFunc() { Message = MaNhanNhiemVu });
		}

		/// <summary>
		/// Quits the game.
		/// </summary>
		public void CallOutGame()
		{
			WriteFuncParams(new MessageFunc() { Message = MaOutGame });
		}

		/// <summary>
		/// Asks the party to follow this character for the given milliseconds.
		/// </summary>
		public void CallPartyFollowMe(int time)
		{
			WriteFuncParams(new MessageFunc() { Message = MaPartyFollowMe, int1 = time });
		}

		/// <summary>
		/// Goes back to town.
		/// </summary>
		public void CallPhuOrGoHome(int int1, int int2, int int3)
		{
			WriteFuncParams(new MessageFunc() { Message = MaPhuOrGoHome, int1 = int1, int2 = int2, int3 = int3 });
		}

		/// <summary>
		/// Takes every item of the open bag.
		/// </summary>
		public void CallPickAllItems()
		{
			WriteFuncParams(new MessageFunc() { Message = MaPickAllItems });
		}

		/// <summary>
		/// Takes every item of the bag with this window ID.
		/// </summary>
		public void CallPickAllItemsList(int bocShowID)
		{
			WriteFuncParams(new MessageFunc() { Message = MaPickAllItemsList, int1 = bocShowID });
		}

		/// <summary>
		/// Takes one item, named by its two GUID parts, from the shown bag.
		/// </summary>
		public void CallPickItemPacket(int bocShowID, int itemGUID1, int itemGUID2)
		{
			WriteFuncParams(new MessageFunc() { Message = MaPickItemPacket, int1 = bocShowID, int2 = itemGUID1, int3 = itemGUID2 });
		}

		/// <summary>
		/// Stops following (or being followed by) the party.
		/// </summary>
		public void CallRemovePartyFollow()
		{
			WriteFuncParams(new MessageFunc() { Message = MaRemovePartyFollow });
		}

		/// <summary>
		/// The safe form of CallRemovePartyFollow.
		/// </summary>
		public void CallRemovePartyFollowSafe()
		{
			WriteFuncParams(new MessageFunc() { Message = MaRemovePartyFollowSafe });
		}

		/// <summary>
		/// Asks to follow the party leader.
		/// </summary>
		public void CallRequestPartyFollow()
		{
			WriteFuncParams(new MessageFunc() { Message = MaRequestPartyFollow });
		}

		/// <summary>
		/// Clears the quest data in the game, and here the quest target and type; NhiemVuItemIndex
		/// becomes -1 and NhiemVuFinish is kept.
		/// </summary>
		public void CallResetNhiemVuData()
		{
			WriteFuncParams(new MessageFunc() { Message = MaResetNhiemVuData });
			Myself.NhiemVuPosX = 0;
			Myself.NhiemVuPosY = 0;
			Myself.NhiemVuMapID = 0;
			Myself.NhiemVuType = 0;
			Myself.NhiemVuItemIndex = -1;
		}

		/// <summary>
		/// Selects the target.
		/// </summary>
		public void CallSelectTarget(int targetID)
		{
			WriteFuncParams(new MessageFunc() { Message = MaSelectTarget, int1 = targetID });
		}

		/// <summary>
		/// Turns on the game's chat recording.
		/// </summary>
		public void CallSetChatRecordFlag()
		{
			WriteFuncParams(new MessageFunc() { Message = MaSetChatRecordFlag });
		}

		/// <summary>
		/// Sets the quest target (x, y, map) in the game and here.
		/// </summary>
		public void CallSetUpNhiemVuData(int x, int y, int mapID, int int4 = -1)
		{
			WriteFuncParams(new MessageFunc() { Message = MaSetUpNhiemVuData, int1 = x, int2 = y, int3 = mapID, int4 = int4 });
			Myself.NhiemVuPosX = x;
			Myself.NhiemVuPosY = y;
			Myself.NhiemVuMapID = mapID;
		}

		/// <summary>
		/// Splits count units off the stack in slot.
		/// </summary>
		public void CallSplitItemPacket(int slot, int count)
		{
			WriteFuncParams(new MessageFunc() { Message = MaSplitItemPacket, int1 = slot, int2 = count });
		}

		/// <summary>
		/// Confirms the auto-move message box.
		/// </summary>
		public void CallStartAutoMoveClick()
		{
			WriteFuncParams(new MessageFunc() { Message = MaStartAutoMoveClick });
		}

		/// <summary>
		/// Talks to an NPC: (0, 0, npc) opens the dialogue, (menu, index, npc) picks an option.
		/// </summary>
		public void CallTalkNPC(int menuID, int menuIndex, int npcID, bool bool4 = false, bool bool5 = false)
		{
			WriteFuncParams(new MessageFunc() { Message = MaTalkNPC, int1 = menuID, int2 = menuIndex, int3 = npcID, int4 = So(bool4), int5 = So(bool5) });
		}

		/// <summary>
		/// Talks to the NPC standing at (x, y) and picks the option.
		/// </summary>
		public void CallTalkNPCByPos(int menuID, int menuIndex, int x, int y, bool bool5)
		{
			WriteFuncParams(new MessageFunc() { Message = MaTalkNPCByPos, int1 = menuID, int2 = menuIndex, int3 = x, int4 = y, int5 = So(bool5) });
		}

		/// <summary>
		/// Becomes invisible.
		/// </summary>
		public void CallTangHinh()
		{
			WriteFuncParams(new MessageFunc() { Message = MaTangHinh });
		}

		/// <summary>
		/// Opens (collects) the bag or node.
		/// </summary>
		public void CallThocBocFunc(int bocID)
		{
			WriteFuncParams(new MessageFunc() { Message = MaThocBocFunc, int1 = bocID });
		}

		/// <summary>
		/// Sends the open-bag packet at once.
		/// </summary>
		public void CallThocBocPacketNow(int bocID)
		{
			WriteFuncParams(new MessageFunc() { Message = MaThocBocPacketNow, int1 = bocID });
		}

		/// <summary>
		/// Opens or closes the quest panel.
		/// </summary>
		public void CallToggleMission(int int1)
		{
			WriteFuncParams(new MessageFunc() { Message = MaToggleMission, int1 = int1 });
		}

		/// <summary>
		/// Hands in the finished quest.
		/// </summary>
		public void CallTraNhiemVu()
		{
			WriteFuncParams(new MessageFunc() { Message = MaTraNhiemVu });
		}

		/// <summary>
		/// Uses the item in slot on the target.
		/// </summary>
		public void CallUseItem(int slot, int targetID, int int3, int int4, int int5, int int6)
		{
			WriteFuncParams(new MessageFunc() { Message = MaUseItem, int1 = slot, int2 = targetID, int3 = int3, int4 = int4, int5 = int5, int6 = int6 });
		}

		/// <summary>
		/// Dismounts.
		/// </summary>
		public void CallXuongNgua()
		{
			WriteFuncParams(new MessageFunc() { Message = MaXuongNgua });
		}

		/// <summary>
		/// Shows the game's window in front: 3 maximized, anything else restored.
		/// </summary>
		public void CallBringWindowUp(IntPtr hWnd, int nCmdShow = 9)
		{
			Form window = (Form)Control.FromHandle(hWnd);
			window.BeginInvoke((MethodInvoker)delegate
			{
				window.Show();
				window.WindowState = nCmdShow == 3 ? FormWindowState.Maximized : FormWindowState.Normal;
				window.BringToFront();
				window.Activate();
			});
		}

		/// <summary>
		/// Cancels the current quest with the quest dialogue's key.
		/// </summary>
		public void CallHuyNhiemVu(int key)
		{
			WriteFuncParams(new MessageFunc() { Message = MaHuyNhiemVu, int1 = key });
		}

		/// <summary>
		/// Destroys the item in one inventory slot.
		/// </summary>
		public void CallHuyItem(int slot)
		{
			WriteFuncParams(new MessageFunc() { Message = MaHuyItem, int1 = slot });
		}

		/// <summary>
		/// Invites the character with this ID into the party.
		/// </summary>
		public void CallInviteParty(int id)
		{
			WriteFuncParams(new MessageFunc() { Message = MaInviteParty, int1 = id });
		}

		/// <summary>
		/// Forgets the last server reply code.
		/// </summary>
		public void ResetPacketMsg()
		{
			Myself.PacketMsg = "";
		}

		/// <summary>
		/// Forgets the last event code.
		/// </summary>
		public void ResetEventString()
		{
			Myself.EventString = "";
		}
		#endregion

		#region Reading
		/// <summary>
		/// Copies the client's state into Myself, MyQuai, MyBoc, MyInventory, MyParty, MyPet and
		/// MySkills: everything on the first read, then what changed in the client since the last
		/// read (so a reply or event code is copied once, when it is new).
		/// </summary>
		public void DocGame()
		{
			GameClient c = Target.Client;
			lock (c)
			{
				bool tatCa = !daDocGame;
				daDocGame = true;
				Func<string, bool> moi = ten => tatCa || c.Changed.Contains(ten);
				if (moi("VersionNum")) Target.VersionNum = c.VersionNum;
				if (moi("SubVersion")) Target.SubVersion = c.SubVersion;
				if (moi("ID")) Myself.ID = c.ID;
				if (moi("DatabaseID")) Myself.DatabaseID = c.DatabaseID;
				if (moi("Name")) Myself.Name = c.Name;
				if (moi("Menpai")) Myself.Menpai = c.Menpai;
				if (moi("MapID")) Myself.MapID = c.MapID;
				if (moi("PosX")) Myself.PosX = c.PosX;
				if (moi("PosY")) Myself.PosY = c.PosY;
				if (moi("HPPercent")) Myself.HPPercent = c.HPPercent;
				if (moi("HorseType")) Myself.HorseType = c.HorseType;
				if (moi("ActionStatus")) Myself.ActionStatus = c.ActionStatus;
				if (moi("CurentExp")) Myself.CurentExp = c.CurentExp;
				if (moi("IsPartyFollowed")) Myself.IsPartyFollowed = c.IsPartyFollowed;
				if (moi("isQuestFrameShow")) Myself.isQuestFrameShow = c.isQuestFrameShow;
				if (moi("isMessageBox_Self")) Myself.isMessageBox_Self = c.isMessageBox_Self;
				if (moi("isSceneTrans")) Myself.isSceneTrans = c.isSceneTrans;
				if (moi("IsMinimized")) Myself.IsMinimized = c.IsMinimized;
				if (moi("BocShow")) Myself.BocShow = c.BocShow;
				if (moi("BocShowID")) Myself.BocShowID = c.BocShowID;
				if (moi("FlagFullBoc")) Myself.FlagFullBoc = c.FlagFullBoc;
				if (moi("NhiemVuPosX")) Myself.NhiemVuPosX = c.NhiemVuPosX;
				if (moi("NhiemVuPosY")) Myself.NhiemVuPosY = c.NhiemVuPosY;
				if (moi("NhiemVuMapID")) Myself.NhiemVuMapID = c.NhiemVuMapID;
				if (moi("NhiemVuType")) Myself.NhiemVuType = c.NhiemVuType;
				if (moi("NhiemVuFinish")) Myself.NhiemVuFinish = c.NhiemVuFinish;
				if (moi("PacketMsg")) Myself.PacketMsg = c.PacketMsg;
				if (moi("EventString")) Myself.EventString = c.EventString;
				if (moi("AllQuai")) MyQuai.AllQuai = new List<QuaiIndividual>(c.AllQuai);
				if (moi("TargetHPPercent")) MyQuai.TargetHPPercent = c.TargetHPPercent;
				if (moi("CanAttackInt")) MyQuai.CanAttackInt = c.CanAttackInt;
				if (moi("TargetID") || moi("AllQuai"))
				{
					MyQuai.TargetID = c.TargetID;
					Myself.HasTarget = c.TargetID != -1;
					Myself.CurrentTarget = c.AllQuai.Find(q => q.ID == c.TargetID);
				}
				if (moi("AllBocs")) MyBoc.AllBocs = new List<NewBoc>(c.AllBocs);
				if (moi("BocItems")) MyBoc.AllItems = new List<BocItem>(c.BocItems);
				if (moi("AllItems")) ChepO(MyInventory.AllItems, c.AllItems);
				if (moi("PartyNumbers")) MyParty.PartyNumbers = c.PartyNumbers;
				if (moi("LeaderID")) MyParty.LeaderID = c.LeaderID;
				if (moi("AllMembers")) MyParty.AllMembers = new List<PartyMember>(c.AllMembers);
				if (moi("AllPets")) ChepO(MyPet.AllPets, c.AllPets);
				if (moi("ActivePetIndex")) MyPet.ActivePetIndex = c.ActivePetIndex;
				if (moi("AllSkills")) MySkills.AllSkills = new List<SingleSkill>(c.AllSkills);
				if (moi("KhinhCongID")) MySkills.KhinhCongID = c.KhinhCongID;
				c.Changed.Clear();
			}
		}

		/// <summary>
		/// Fills the program's fixed slots in order from the client's list; slots past its end
		/// become empty.
		/// </summary>
		static void ChepO<T>(List<T> slots, List<T> tuClient) where T : new()
		{
			for (int i = 0; i < slots.Count; i++)
			{
				slots[i] = i < tuClient.Count ? tuClient[i] : new T();
			}
		}
		#endregion

		#region Loop
		/// <summary>
		/// Starts the account's loop on a background thread, and beside it the reading of the
		/// client.
		/// </summary>
		public void StartLoop()
		{
			loopStopping = false;
			loopThread = new Thread(VongLap);
			loopThread.IsBackground = true;
			loopThread.Start();
			Thread docThread = new Thread(DocLienTuc);
			docThread.IsBackground = true;
			docThread.Start();
		}

		/// <summary>
		/// Reads the client every 100 ms while the loop runs, so that a routine that waits inside
		/// its step (it sleeps and looks again) sees a reply or a window that comes meanwhile.
		/// </summary>
		void DocLienTuc()
		{
			while (!loopStopping)
			{
				DocGame();
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// Stops the account's loop: its thread is woken from any sleep and ends, at the latest
		/// after the step it is running. It does not wait for that (a routine may Invoke onto the
		/// UI thread that calls this).
		/// </summary>
		public void StopLoop()
		{
			loopStopping = true;
			if (loopThread != null && loopThread != Thread.CurrentThread)
			{
				loopThread.Interrupt();
			}
		}

		/// <summary>
		/// True while the loop's thread runs.
		/// </summary>
		public bool LoopRunning
		{
			get { return loopThread != null && loopThread.IsAlive; }
		}

		/// <summary>
		/// One turn after another until stopped: one step on the state that DocLienTuc keeps read.
		/// </summary>
		void VongLap()
		{
			try
			{
				while (!loopStopping)
				{
					try
					{
						DungItemTheoGio();
						if (IsAIEnabled)
						{
							ChayMotBuoc();
						}
					}
					catch (Exception ex) when (!(ex is ThreadInterruptedException))
					{
						GA.WriteUserLog(ex.Message, this, new object[0]);
					}
					Thread.Sleep(100);
				}
			}
			catch (ThreadInterruptedException)
			{
			}
		}

		/// <summary>
		/// In mode NHIEMVU: one script step when the script engine is on, otherwise the routine
		/// whose flag is set.
		/// </summary>
		void ChayMotBuoc()
		{
			if (Settings.AIMode != AIModes.NHIEMVU)
			{
				return;
			}
			if (ScriptEngine.IsOn)
			{
				ScriptEngine.RunStep(this);
			}
			else if (Myself.isYTO)
			{
				NhiemVuYTO();
			}
			else if (Myself.IsQ1)
			{
				NhiemVuDietGon();
			}
			else if (Myself.IsQ2)
			{
				NhiemVuTruHai();
			}
			else if (Myself.isDaoBTD)
			{
				NhiemVuDaoBTD();
			}
			else if (Myself.isBachHoaDuyen)
			{
				NhiemVuBachHoaDuyen();
			}
			else if (Myself.isDoiThoiVang)
			{
				NhiemVuDoiThoiVang();
			}
			else if (Myself.isDoiLinhHonToaiPhien)
			{
				NhiemVuDoiLinhHonToaiPhien();
			}
			else if (Myself.isDoiPhieuTienVang)
			{
				NhiemVuDoiPhieuTienVang();
			}
			else if (Myself.isPMP)
			{
				NhiemVuPMP();
			}
			else if (Myself.isLLTB)
			{
				NhiemVuLLTamBao();
			}
			else if (Myself.isThuyLao)
			{
				NhiemVuThuyLao();
			}
		}
		#endregion

		#region Items
		/// <summary>
		/// When each entry of Settings.ListItemToUse was last used, by name.
		/// </summary>
		Dictionary<string, long> itemUseStamps = new Dictionary<string, long>();

		/// <summary>
		/// The use list changed: each of its items counts its delay from now.
		/// </summary>
		public void ListItemToUse_OnAdd(object sender, EventArgs e)
		{
			lock (itemUseStamps)
			{
				itemUseStamps.Clear();
				foreach (ItemToUse item in Settings.ListItemToUse)
				{
					itemUseStamps[item.Name ?? ""] = nowStamp();
				}
			}
		}

		/// <summary>
		/// An item left the use list: the others keep counting from now.
		/// </summary>
		public void ListItemToUse_OnRemove(object sender, EventArgs e)
		{
			ListItemToUse_OnAdd(sender, e);
		}

		/// <summary>
		/// Uses each item of the use list whose delay has passed, from the first inventory slot
		/// that holds it.
		/// </summary>
		void DungItemTheoGio()
		{
			lock (itemUseStamps)
			{
				foreach (ItemToUse item in Settings.ListItemToUse.ToArray())
				{
					long stamp;
					if (!itemUseStamps.TryGetValue(item.Name ?? "", out stamp) || nowStamp() - stamp < item.DelaySeconds * 1000L)
					{
						continue;
					}
					int slot = MyInventory.AllItems.FindIndex(i => i.ItemID != 0 && i.ItemName == item.Name);
					if (slot >= 0)
					{
						CallUseItem(slot, Myself.ID, 0, 0, 0, 0);
					}
					itemUseStamps[item.Name ?? ""] = nowStamp();
				}
			}
		}

		/// <summary>
		/// Destroys every inventory item whose name is on the account's ignore list
		/// (Settings.ListItemNhatIgnore).
		/// </summary>
		public void FuncHuyItem(bool tuDong)
		{
			for (int i = 0; i < MyInventory.AllItems.Count; i++)
			{
				InventoryItem item = MyInventory.AllItems[i];
				if (item.ItemID != 0 && Settings.ListItemNhatIgnore.Contains(item.ItemName))
				{
					CallHuyItem(i);
				}
			}
		}
		#endregion
	}
}
