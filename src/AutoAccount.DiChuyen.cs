/*
 * Travel, route, NPC, quest and item helpers of the routines. Travel crosses maps through the
 * gates of frmLogin.GAuto.AutoPathDB; routes come from frmLogin.GAuto.PhuBanPathDB (by route id) or
 * from the user's path-point file (frmLogin.UserPathPoints, by section name) into
 * Myself.InMapPathPoints. Each helper does one step per call where the routines call it on every
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace SydeDex
{
	public partial class AutoAccount : AllEnums
	{
		/// <summary>
		/// The city maps: the three cities the code returns to (0, 1 and 2).
		/// </summary>
		static readonly int[] CityMapIDs = { 0, 1, 2 };
		/// <summary>
		/// The map of Địa Phủ. The code does not name it, so the list is empty until it is known.
		/// </summary>
		static readonly int[] DiaPhuMapIDs = { };
		/// <summary>
		/// Within this distance a point counts as reached (the code's own flash-move threshold).
		/// </summary>
		const double KhoangCachToi = 3;

		/// <summary>
		/// The route now in Myself.InMapPathPoints ("id:1140" or "section:name").
		/// </summary>
		string loadedPathKey = "";
		/// <summary>
		/// Names registered with AddNPCNameToArray(name, 2): characters to talk to.
		/// </summary>
		readonly List<string> talkNPCNames = new List<string>();
		/// <summary>
		/// The position IsMoveStuck last saw.
		/// </summary>
		int stuckPosX = -1, stuckPosY = -1;

		#region Di chuyển
		/// <summary>
		/// One step toward (x, y) on mapId (-1 = the current map): on the same map it walks there;
		/// on another map it walks to the first gate of the best path and talks to its NPC. Returns
		/// true once the character is within 3 of the point on that map.
		/// </summary>
		public bool GoToMyPos(int x, int y, int mapId)
		{
			if (Myself.isSceneTrans == 1)
				return false;
			if (mapId == -1 || mapId == Myself.MapID)
			{
				if (GA.CalculateDistance(Myself.PosX, Myself.PosY, x, y) <= KhoangCachToi)
					return true;
				Myself.Status = CharStatuses.GOGOGO;
				CallMoveTo(x, y);
				return false;
			}
			List<AdvancedPath> path = CalculateBestPath(Myself.MapID, mapId);
			if (path != null && path.Count > 0)
				DiQuaCong(path[0]);
			return false;
		}

		/// <summary>
		/// The gates to pass, in order, to go from fromMapId to toMapId with the fewest crossings
		/// (empty on the same map), or null when AutoPathDB has no way there.
		/// </summary>
		public List<AdvancedPath> CalculateBestPath(int fromMapId, int toMapId)
		{
			Dictionary<int, AdvancedPath> cameBy = new Dictionary<int, AdvancedPath>();
			Queue<int> queue = new Queue<int>();
			cameBy[fromMapId] = null;
			queue.Enqueue(fromMapId);
			while (queue.Count > 0 && !cameBy.ContainsKey(toMapId))
			{
				int map = queue.Dequeue();
				foreach (AdvancedPath gate in frmLogin.GAuto.AutoPathDB)
				{
					if (gate.MapID == map && !cameBy.ContainsKey(gate.ToMapID))
					{
						cameBy[gate.ToMapID] = gate;
						queue.Enqueue(gate.ToMapID);
					}
				}
			}
			if (!cameBy.ContainsKey(toMapId))
				return null;
			List<AdvancedPath> path = new List<AdvancedPath>();
			for (AdvancedPath gate = cameBy[toMapId]; gate != null; gate = cameBy[gate.MapID])
				path.Insert(0, gate);
			return path;
		}

		/// <summary>
		/// One step of crossing a gate: walks to it, then talks to its NPC and picks the menu entry
		/// (a gate without NPC is crossed by standing on it).
		/// </summary>
		void DiQuaCong(AdvancedPath gate)
		{
			if (GA.CalculateDistance(Myself.PosX, Myself.PosY, gate.GatePosX, gate.GatePosY) > KhoangCachToi)
			{
				Myself.Status = CharStatuses.GOGOGO;
				CallMoveTo(gate.GatePosX, gate.GatePosY);
				return;
			}
			Myself.Status = CharStatuses.IDLE;
			if (gate.NPC_ID == -1)
				return;
			CallTalkNPC(0, 0, gate.NPC_ID, false, false);
			Thread.Sleep(300);
			CallTalkNPC(gate.NPCMenuTypeID_1, gate.NPCMenuIndex_1, gate.NPC_ID, false, false);
			Thread.Sleep(1500);
			if (Myself.isMessageBox_Self == 1)
			{
				CallStartAutoMoveClick();
			}
		}

		/// <summary>
		/// Takes the coachman of the current map to mapId: one step per call. True when the
		/// character is on mapId, or when no coachman here goes there (the walk takes over).
		/// </summary>
		public bool DiXaPhu(int mapId)
		{
			if (Myself.MapID == mapId)
				return true;
			foreach (AdvancedPath gate in frmLogin.GAuto.AutoPathDB)
			{
				if (gate.MapID == Myself.MapID && gate.ToMapID == mapId && gate.NPC_ID != -1)
				{
					if (Myself.isSceneTrans != 1)
						DiQuaCong(gate);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True on a city map.
		/// </summary>
		public bool IsInCity()
		{
			return Array.IndexOf(CityMapIDs, Myself.MapID) >= 0;
		}

		/// <summary>
		/// True in Địa Phủ.
		/// </summary>
		public bool isInDiaPhu()
		{
			return Array.IndexOf(DiaPhuMapIDs, Myself.MapID) >= 0;
		}

		/// <summary>
		/// True on the outer map of a sect listed in PhuBanPathDB.
		/// </summary>
		public bool IsInPhaiMap()
		{
			foreach (PhuBanPath path in frmLogin.GAuto.PhuBanPathDB)
			{
				if (path.MapIDTrong > 0 && path.MapIDNgoai == Myself.MapID)
					return true;
			}
			return false;
		}

		/// <summary>
		/// True inside the instance map of a sect listed in PhuBanPathDB.
		/// </summary>
		public bool IsInPhaiPhuBan()
		{
			foreach (PhuBanPath path in frmLogin.GAuto.PhuBanPathDB)
			{
				if (path.MapIDTrong > 0 && path.MapIDTrong == Myself.MapID)
					return true;
			}
			return false;
		}

		/// <summary>
		/// True when the character has not moved for 5 s (Myself.LastPostStamp counts the time
		/// since it last moved); the stopwatch then starts again, so the next call may move.
		/// </summary>
		public bool IsMoveStuck()
		{
			if ((int)Myself.PosX != stuckPosX || (int)Myself.PosY != stuckPosY)
			{
				stuckPosX = (int)Myself.PosX;
				stuckPosY = (int)Myself.PosY;
				Myself.LastPostStamp.Reset();
				Myself.LastPostStamp.Start();
				return false;
			}
			if (Myself.LastPostStamp.ElapsedMilliseconds > 5000)
			{
				Myself.LastPostStamp.Reset();
				Myself.LastPostStamp.Start();
				return true;
			}
			return false;
		}

		/// <summary>
		/// The id of the character's khinh công skill: MySkills.KhinhCongID, or else the first
		/// skill whose name holds "khinh công" (then kept in KhinhCongID); 0 if there is none.
		/// </summary>
		public int GetKhinhCongID()
		{
			if (MySkills.KhinhCongID > 0)
				return MySkills.KhinhCongID;
			foreach (SingleSkill skill in MySkills.AllSkills)
			{
				if (skill.Name != null && skill.Name.ToLower().Contains("khinh công"))
				{
					MySkills.KhinhCongID = skill.ID;
					return skill.ID;
				}
			}
			return 0;
		}
		#endregion

		#region Lộ trình
		/// <summary>
		/// Loads a route into Myself.InMapPathPoints: the user's section named section, or, with no
		/// section, route pathId of PhuBanPathDB. It loads only when the list is empty or holds
		/// another route, and keeps InPathPointIndex.
		/// </summary>
		public void LoadPathPoint(int pathId, string section = "")
		{
			string key = string.IsNullOrEmpty(section) ? "id:" + pathId : "section:" + section;
			if (Myself.InMapPathPoints.Count > 0 && key == loadedPathKey)
				return;
			List<InMapPoint> points = null;
			if (string.IsNullOrEmpty(section))
			{
				foreach (PhuBanPath path in frmLogin.GAuto.PhuBanPathDB)
				{
					if (path.ID == pathId)
					{
						points = path.PathPoints;
						break;
					}
				}
			}
			else
			{
				foreach (UserPathPoint up in frmLogin.UserPathPoints)
				{
					if (up.SectionName == section)
					{
						points = up.PathPoints;
						break;
					}
				}
			}
			if (points == null)
				return;
			Myself.InMapPathPoints.Clear();
			foreach (InMapPoint p in points)
			{
				Myself.InMapPathPoints.Add(new InMapPoint { PosX = p.PosX, PosY = p.PosY, Horse = p.Horse, PartyFollow = p.PartyFollow, STT = p.STT });
			}
			loadedPathKey = key;
		}

		/// <summary>
		/// Loads the route of dungeon mapIndex from PhuBanPathDB (see LoadPathPoint).
		/// </summary>
		public void Loadphubanpp(int mapIndex)
		{
			LoadPathPoint(mapIndex);
		}

		/// <summary>
		/// While Myself.indexPPcalc is set (a routine was just started), puts InPathPointIndex on
		/// the route point nearest the character and clears the flag; otherwise the index stays.
		/// </summary>
		public void CalcNearPoint()
		{
			if (!Myself.indexPPcalc || Myself.InMapPathPoints.Count == 0)
				return;
			double best = double.MaxValue;
			for (int i = 0; i < Myself.InMapPathPoints.Count; i++)
			{
				double d = GA.CalculateDistance(Myself.PosX, Myself.PosY, Myself.InMapPathPoints[i].PosX, Myself.InMapPathPoints[i].PosY);
				if (d < best)
				{
					best = d;
					Myself.InPathPointIndex = i;
				}
			}
			Myself.indexPPcalc = false;
		}

		/// <summary>
		/// The ordinary routing along the route of mapIndex, at the current point.
		/// </summary>
		public void PhuBanYTO(int mapIndex)
		{
			PhuBanDacBiet(mapIndex, Myself.InPathPointIndex);
		}

		/// <summary>
		/// One step of the route at pointIndex (mapIndex -1 = the route already loaded): walks to
		/// the point (mounting and calling the party when the point says so) and marks it Arrived;
		/// then fights until no monster that may be attacked is left and marks it Cleared; then
		/// moves InPathPointIndex to the next point (Count after the last one).
		/// </summary>
		public void PhuBanDacBiet(int mapIndex, int pointIndex)
		{
			if (mapIndex != -1)
				Loadphubanpp(mapIndex);
			if (pointIndex < 0 || pointIndex >= Myself.InMapPathPoints.Count)
				return;
			InMapPoint point = Myself.InMapPathPoints[pointIndex];
			if (!point.Arrived)
			{
				if (GA.CalculateDistance(Myself.PosX, Myself.PosY, point.PosX, point.PosY) > KhoangCachToi)
				{
					if (point.Horse == 1 && Myself.HorseType == -1)
						CallLenNgua();
					if (point.PartyFollow == 1 && Myself.IsPartyFollowed == 0)
						CallPartyFollowMe(5000);
					Myself.Status = CharStatuses.GOGOGO;
					CallMoveFlashPos(point.PosX, point.PosY);
				}
				else
				{
					Myself.Status = CharStatuses.IDLE;
					point.Arrived = true;
				}
				return;
			}
			if (!point.Cleared)
			{
				bool conQuai = false;
				foreach (QuaiIndividual quai in MyQuai.AllQuai)
				{
					if (quai.HPPercent > 0 && CanAttack(quai))
					{
						conQuai = true;
						break;
					}
				}
				if (!conQuai)
					point.Cleared = true;
				else if (Settings.cboxDanhQuai)
					AttackQuai(3000);
				return;
			}
			Myself.InPathPointIndex = pointIndex + 1;
		}
		#endregion

		#region NPC và nhiệm vụ
		/// <summary>
		/// The first NPC or monster in sight whose name contains name (any case), or null.
		/// </summary>
		public QuaiIndividual SearchNPCByName(string name)
		{
			foreach (QuaiIndividual quai in MyQuai.AllQuai)
			{
				if (quai.Name != null && quai.Name.ToLower().Contains(name.ToLower()))
					return quai;
			}
			return null;
		}

		/// <summary>
		/// Registers a name fragment once: mode 1 in MyQuai.noAttackArray (not to be attacked),
		/// mode 2 among the characters to talk to (IsNPC).
		/// </summary>
		public void AddNPCNameToArray(string name, int mode = 1)
		{
			List<string> names = mode == 2 ? talkNPCNames : MyQuai.noAttackArray;
			if (!names.Contains(name))
				names.Add(name);
		}

		/// <summary>
		/// True when the entity is an NPC: the client marks it so, or its name holds a name
		/// registered with AddNPCNameToArray(name, 2).
		/// </summary>
		public bool IsNPC(QuaiIndividual quai)
		{
			if (quai.IsNPC)
				return true;
			foreach (string name in talkNPCNames)
			{
				if (quai.Name != null && quai.Name.ToLower().Contains(name.ToLower()))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Cancels the current quest with the quest's dialogue key.
		/// </summary>
		public void HuyNhiemVu(int key)
		{
			CallHuyNhiemVu(key);
			Thread.Sleep(500);
		}

		/// <summary>
		/// Waits up to timeout ms for the server reply code; true when it came. Other codes are left
		/// in Myself.PacketMsg for the caller.
		/// </summary>
		public bool WaitPacketMsg(string code, int timeout = 5000)
		{
			long stamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
			while (Myself.PacketMsg != code)
			{
				if (frmLogin.GlobalTimer.ElapsedMilliseconds - stamp > timeout)
					return false;
				Thread.Sleep(100);
			}
			return true;
		}

		/// <summary>
		/// Waits up to timeout ms for the quest frame to show; true when it did.
		/// </summary>
		public bool waitQuestFrameShow(int timeout = 2000)
		{
			long stamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
			while (Myself.isQuestFrameShow == 0)
			{
				if (frmLogin.GlobalTimer.ElapsedMilliseconds - stamp > timeout)
					return false;
				Thread.Sleep(200);
			}
			return true;
		}
		#endregion

		#region Vật phẩm
		/// <summary>
		/// Adds to count the number of items itemId, or whose name contains namePart, in the
		/// inventory.
		/// </summary>
		public void SearchItemIventory(ref int count, int itemId, string namePart)
		{
			foreach (InventoryItem item in MyInventory.AllItems)
			{
				if (item.ItemID == 0)
					continue;
				if (item.ItemID == itemId || (namePart != "" && item.ItemName.ToLower().Contains(namePart.ToLower())))
					count += item.ItemCount;
			}
		}

		/// <summary>
		/// The inventory slot of a định vị phù that takes the character to mapId; -1 when there is
		/// none.
		/// </summary>
		public int SearchDVP(int mapId)
		{
			for (int i = 0; i < MyInventory.AllItems.Count; i++)
			{
				InventoryItem item = MyInventory.AllItems[i];
				if (item.ItemID != 0 && item.BTDMapID == mapId && item.ItemName.ToLower().Contains("định vị phù"))
					return i;
			}
			return -1;
		}

		/// <summary>
		/// One step of searching mapId (or the sect instance) for bags of type bocType: walks to
		/// the nearest one not yet opened and opens it, or walks toward the quest target when none
		/// is in sight. The game ends the search with the event "HHXR". The last two arguments are
		/// passed by the callers as false and "" and change nothing.
		/// </summary>
		public void DiTimBauVat(int bocType, int mapId, bool nhatHet, string tenBoc)
		{
			if (Myself.MapID != mapId && !IsInPhaiPhuBan())
			{
				GoToMyPos(Myself.NhiemVuPosX, Myself.NhiemVuPosY, mapId);
				return;
			}
			NewBoc nearest = null;
			double minDist = double.MaxValue;
			foreach (NewBoc boc in MyBoc.AllBocs)
			{
				if (boc.BocID == 0 || boc.BocType != bocType)
					continue;
				bool picked = false;
				foreach (NewBoc done in MyBoc.PickedBocList)
				{
					if (done.BocID == boc.BocID)
						picked = true;
				}
				double d = GA.CalculateDistance(Myself.PosX, Myself.PosY, boc.PosX, boc.PosY);
				if (!picked && d < minDist)
				{
					minDist = d;
					nearest = boc;
				}
			}
			if (nearest == null)
			{
				if (Myself.NhiemVuPosX > 0 && GA.CalculateDistance(Myself.PosX, Myself.PosY, Myself.NhiemVuPosX, Myself.NhiemVuPosY) > KhoangCachToi)
				{
					Myself.Status = CharStatuses.GOGOGO;
					CallMoveFlashPos(Myself.NhiemVuPosX, Myself.NhiemVuPosY);
				}
				return;
			}
			if (minDist > KhoangCachToi)
			{
				Myself.Status = CharStatuses.GOGOGO;
				CallMoveFlashPos((int)nearest.PosX, (int)nearest.PosY);
				return;
			}
			Myself.Status = CharStatuses.IDLE;
			CallThocBocFunc(nearest.BocID);
			MyBoc.PickedBocList[MyBoc.CurrentPickedIndex].BocID = nearest.BocID;
			MyBoc.PickedBocList[MyBoc.CurrentPickedIndex].PosX = nearest.PosX;
			MyBoc.PickedBocList[MyBoc.CurrentPickedIndex].PosY = nearest.PosY;
			MyBoc.CurrentPickedIndex++;
			if (MyBoc.CurrentPickedIndex >= MyBoc.PickedBocList.Count)
				MyBoc.CurrentPickedIndex = 0;
			Thread.Sleep(1000);
		}

		/// <summary>
		/// True once HP is full; the callers pass false and the argument changes nothing.
		/// </summary>
		public bool ForceHoiMau(bool dungThuoc)
		{
			return Myself.HPPercent >= 100;
		}

		/// <summary>
		/// Forgets the opened bags: empties every entry of the MyBoc.PickedBocList ring and starts
		/// it again at 0.
		/// </summary>
		public void ClearPickedBocList()
		{
			foreach (NewBoc boc in MyBoc.PickedBocList)
			{
				boc.BocID = 0;
				boc.PosX = 0;
				boc.PosY = 0;
			}
			MyBoc.CurrentPickedIndex = 0;
		}

		/// <summary>
		/// Before hour o'clock, sleeps until then (at most maxMs, and only while the AI is on) and
		/// returns true; from that hour on returns false at once.
		/// </summary>
		public bool CustomSleep(int hour, int maxMs)
		{
			DateTime until = DateTime.Today.AddHours(hour);
			if (DateTime.Now >= until)
				return false;
			long stamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
			while (IsAIEnabled && DateTime.Now < until && frmLogin.GlobalTimer.ElapsedMilliseconds - stamp < maxMs)
			{
				Thread.Sleep(1000);
			}
			return true;
		}
		#endregion
	}
}
