/*
 * Calls each account routine directly, one step at a time, and checks the lines its client logged
 * during that step along with the account's flags. Mo attaches a fresh account, reads the client
 * and turns the AI on. Buoc merges new client state, reads it, counts the log lines already
 * present and runs the step, returning only the lines that step added. Log lines are matched by
 * their numeric code and leading arguments. Routines that need a dungeon add an entry to
 * PhuBanPathDB, and the path tests add entries to AutoPathDB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace SydeDex.Tests
{
	/// <summary>
	/// Each routine driven a step or two on the test thread, and the travel and route rules they rest on.
	/// </summary>
	public class RoutineTests
	{
		/// <summary>
		/// Prefix merged into every client: ID 5 and full HP.
		/// </summary>
		const string Song = "\"ID\":5,\"HPPercent\":100,";

		static AutoAccount Mo(string json)
		{
			AutoAccount acc = Nen.GanGame(Nen.MoCuaSo(), "{" + Song + json + "}");
			acc.DocGame();
			acc.IsAIEnabled = true;
			return acc;
		}

		/// <summary>
		/// Merges json into the client, reads it and runs one step past the routines' spacing;
		/// returns the calls that step logged.
		/// </summary>
		static string Buoc(AutoAccount acc, string json, Action buoc)
		{
			// Every step waits first so that back-to-back steps are spaced apart; some tests also
			// sleep longer before a step.
			Thread.Sleep(120);
			if (json != "")
			{
				acc.Target.Client.MergeJson(json);
			}
			acc.DocGame();
			// Lines logged before the step are skipped, so the caller sees only this step's calls.
			int n = Nen.NhatKy(acc).Length;
			buoc();
			return string.Join("\n", Nen.NhatKy(acc).Skip(n));
		}

		[Fact]
		public void DoiThoiVang_WalksToNpc157_TalksAgainOnTDTC_StopsOnTDTB()
		{
			AutoAccount acc = Mo("\"VersionNum\":3,\"MapID\":2,\"PosX\":100,\"PosY\":100");
			acc.Myself.isDoiThoiVang = true;
			// At (100,100) the step logs a 2019 line toward (140,196) and no 2036 line.
			string s = Buoc(acc, "", acc.NhiemVuDoiThoiVang);
			Assert.Contains(" 2019 (140, 196,", s);
			Assert.DoesNotContain(" 2036 (", s);
			// With TDTC the step logs two 2036 lines for 157, keeps the routine on and clears
			// PacketMsg.
			s = Buoc(acc, "{\"PacketMsg\":\"TDTC\"}", acc.NhiemVuDoiThoiVang);
			Assert.Contains(" 2036 (0, 0, 157,", s);
			Assert.Contains(" 2036 (202, 200, 157,", s);
			Assert.True(acc.Myself.isDoiThoiVang && acc.IsAIEnabled);
			Assert.Equal("", acc.Myself.PacketMsg);
			// TDTB logs one more 2036 line, then turns the routine and the AI off.
			s = Buoc(acc, "{\"PacketMsg\":\"TDTB\"}", acc.NhiemVuDoiThoiVang);
			Assert.Contains(" 2036 (202, 200, 157,", s);
			Assert.False(acc.Myself.isDoiThoiVang || acc.IsAIEnabled);
		}

		[Fact]
		public void DoiLinhHonAndPhieuTienVang_PickTheirMenusAtTheirNpcsAndGoOnAfterTDTC()
		{
			AutoAccount acc = Mo("\"VersionNum\":3,\"MapID\":2,\"PosX\":137,\"PosY\":196,\"isQuestFrameShow\":1");
			acc.Myself.isDoiLinhHonToaiPhien = true;
			string s = Buoc(acc, "{\"PacketMsg\":\"TDTC\"}", () => acc.NhiemVuDoiLinhHonToaiPhien(1));
			Assert.Contains(" 2036 (0, 0, 90,", s);
			Assert.Contains(" 2036 (169, 30, 90,", s);
			Assert.Contains(" 2036 (169, 13, 90,", s);
			Assert.True(acc.Myself.isDoiLinhHonToaiPhien && acc.IsAIEnabled);
			// The first routine's flag is cleared before the second routine's flag is set.
			acc.Myself.isDoiLinhHonToaiPhien = false;
			acc.Myself.isDoiPhieuTienVang = true;
			s = Buoc(acc, "{\"PosX\":157,\"PosY\":169,\"PacketMsg\":\"TDTC\"}", () => acc.NhiemVuDoiPhieuTienVang(0));
			Assert.Contains(" 2036 (0, 0, 143,", s);
			Assert.Contains(" 2036 (2084, 2002, 143,", s);
			Assert.Contains(" 2036 (2084, 2003, 143,", s);
			Assert.True(acc.Myself.isDoiPhieuTienVang && acc.IsAIEnabled);
			Assert.Equal("", acc.Myself.PacketMsg);
		}

		[Fact]
		public void Exchanges_OnAnotherVersion_StopWithoutMovingOrTalking()
		{
			AutoAccount acc = Mo("\"VersionNum\":2,\"MapID\":2,\"PosX\":100,\"PosY\":100");
			acc.Myself.isDoiThoiVang = acc.Myself.isDoiLinhHonToaiPhien = acc.Myself.isDoiPhieuTienVang = true;
			string s = Buoc(acc, "", () => { acc.NhiemVuDoiThoiVang(); acc.NhiemVuDoiLinhHonToaiPhien(); acc.NhiemVuDoiPhieuTienVang(); });
			// On VersionNum 2 all three routines log nothing and turn off their flags and the AI.
			Assert.Equal("", s);
			Assert.False(acc.IsAIEnabled || acc.Myself.isDoiThoiVang || acc.Myself.isDoiLinhHonToaiPhien || acc.Myself.isDoiPhieuTienVang);
		}

		[Fact]
		public void PMP_TalksToItsNpcAtTheQuestPointAndStopsWhenOutOfTurns()
		{
			AutoAccount acc = Mo("\"MapID\":186,\"PosX\":193,\"PosY\":224");
			acc.Myself.isPMP = true;
			// With HLSC the step logs two 2036 lines for 56, then turns the flag and the AI off.
			string s = Buoc(acc, "{\"PacketMsg\":\"HLSC\"}", acc.NhiemVuPMP);
			Assert.Contains(" 2036 (0, 0, 56,", s);
			Assert.Contains(" 2036 (402276, 1, 56,", s);
			Assert.False(acc.Myself.isPMP || acc.IsAIEnabled);
		}

		[Fact]
		public void LLTamBao_TalksToNpc70OnceInThreeTurns()
		{
			AutoAccount acc = Mo("\"VersionNum\":3,\"MapID\":186,\"PosX\":162,\"PosY\":75,\"isQuestFrameShow\":1");
			acc.Myself.isLLTB = true;
			string s = Buoc(acc, "", acc.NhiemVuLLTamBao);
			Assert.Contains(" 2036 (0, 0, 70,", s);
			Assert.Contains(" 2036 (808039, 1, 70,", s);
			// With talkCounter at 1 the step logs no 2036 line, and the counter becomes 2.
			acc.Myself.talkCounter = 1;
			s = Buoc(acc, "", acc.NhiemVuLLTamBao);
			Assert.DoesNotContain(" 2036 (", s);
			Assert.Equal(2, acc.Myself.talkCounter);
		}

		[Fact]
		public void ThuyLao_OnVersion3_TalksToNpc93AtItsQuestGiver()
		{
			AutoAccount acc = Mo("\"VersionNum\":3,\"MapID\":1,\"PosX\":339,\"PosY\":310");
			acc.Myself.isThuyLao = true;
			string s = Buoc(acc, "", acc.NhiemVuThuyLao);
			Assert.Contains(" 2036 (0, 0, 93,", s);
			Assert.Contains(" 2036 (232000, -1, 93,", s);
			// QuestStep is still 0 after this first step.
			Assert.Equal(0, acc.Myself.QuestStep);
		}

		[Fact]
		public void DungeonQuests_OutsideTheDungeon_WalkToTheirGatheringPoints()
		{
			AutoAccount acc = Mo("\"VersionNum\":3,\"SubVersion\":1,\"MapID\":4,\"PosX\":10,\"PosY\":10");
			string s = Buoc(acc, "", acc.NhiemVuYTO);
			Assert.Contains(" 2019 (70, 119,", s);
			Thread.Sleep(400);
			// After the move to map 1, DietGon heads for (130,260); TruHai then heads for
			// (351,204) and leaves Status at GOGOGO.
			s = Buoc(acc, "{\"MapID\":1,\"PosX\":10,\"PosY\":10}", acc.NhiemVuDietGon);
			Assert.Contains(" 2019 (130, 260,", s);
			Thread.Sleep(400);
			s = Buoc(acc, "{\"PosX\":10,\"PosY\":10}", acc.NhiemVuTruHai);
			Assert.Contains(" 2019 (351, 204,", s);
			Assert.Equal(AllEnums.CharStatuses.GOGOGO, acc.Myself.Status);
		}

		[Fact]
		public void DietGon_FightsAsAGroupFromDDQDT_AndDDPLGivesBackThePetOnlyMode()
		{
			AutoAccount acc = Mo("\"MapID\":900,\"PosX\":80,\"PosY\":88");
			// The entry's MapIDTrong is 900, the client's current map.
			frmLogin.GAuto.PhuBanPathDB.Add(new PhuBanPath { ID = 900, MapIDTrong = 900 });
			acc.Settings.FightMode = AllEnums.FightingModes.DANHPETONLY;
			Thread.Sleep(500);
			Buoc(acc, "{\"EventString\":\"DDQDT\"}", acc.NhiemVuDietGon);
			// DDQDT switches the fight mode from DANHPETONLY to DANHGOMQUAI; DDPL below switches
			// it back.
			Assert.Equal(AllEnums.FightingModes.DANHGOMQUAI, acc.Settings.FightMode);
			Thread.Sleep(500);
			Buoc(acc, "{\"EventString\":\"DDPL\"}", acc.NhiemVuDietGon);
			Assert.Equal(AllEnums.FightingModes.DANHPETONLY, acc.Settings.FightMode);
		}

		[Fact]
		public void BachHoaDuyen_WalksToTheEscortNpcOnMap2()
		{
			AutoAccount acc = Mo("\"MapID\":2,\"PosX\":100,\"PosY\":100");
			acc.Myself.isBachHoaDuyen = true;
			string s = Buoc(acc, "", acc.NhiemVuBachHoaDuyen);
			Assert.Contains(" 2019 (185, 65,", s);
			Assert.Equal(0, acc.Myself.QuestStep);
		}

		[Fact]
		public void DaoBTD_SetsUpTheTreasureMapOfThisMapAndWalksToIt()
		{
			AutoAccount acc = Mo("\"MapID\":5,\"PosX\":10,\"PosY\":10,\"AllItems\":[{\"ItemID\":30000000,\"ItemCount\":1,\"ItemName\":\"Bản đồ\",\"BTDMapID\":5,\"BTDposX\":50,\"BTDposY\":60}]");
			acc.Myself.isDaoBTD = true;
			string s = Buoc(acc, "", acc.NhiemVuDaoBTD);
			Assert.Contains(" 2033 (50, 60, 5,", s);
			Assert.Contains(" 2019 (50, 60,", s);
			// The only item has BTDMapID 5, the current map, so after the 2033 and 2019 lines
			// QuestStep is 2 and NhiemVuItemIndex points at that item, index 0.
			Assert.Equal(2, acc.Myself.QuestStep);
			Assert.Equal(0, acc.Myself.NhiemVuItemIndex);
		}
	
		[Fact]
		public void DaoBTD_WithoutTreasureMaps_GoesHomeThenStopsInTown()
		{
			AutoAccount acc = Mo("\"MapID\":5,\"PosX\":10,\"PosY\":10");
			acc.Myself.isDaoBTD = true;
			// With no such item, the first step logs 2023 (321,263,1) and keeps the routine on.
			Assert.Contains(" 2023 (321, 263, 1,", Buoc(acc, "", acc.NhiemVuDaoBTD));
			Assert.True(acc.Myself.isDaoBTD);
			Thread.Sleep(1000);
			// Once the client is on map 1, the step logs nothing and ends the routine and the AI.
			Assert.Equal("", Buoc(acc, "{\"MapID\":1}", acc.NhiemVuDaoBTD));
			Assert.False(acc.Myself.isDaoBTD || acc.IsAIEnabled);
		}

		[Fact]
		public void TruHai_BossPhase_CallsThePartyToAttackAgainAfterTwoSeconds()
		{
			AutoAccount acc = Mo("\"VersionNum\":3,\"SubVersion\":1,\"MapID\":900,\"PosX\":50,\"PosY\":50,\"LeaderID\":5,\"PartyNumbers\":2,\"NhiemVuFinish\":true,\"AllSkills\":[{\"ID\":1}],"
				+ "\"TargetID\":60,\"TargetHPPercent\":50,\"AllQuai\":[{\"ID\":60,\"Name\":\"Ứng Vương\",\"PosX\":51,\"PosY\":50,\"HPPercent\":50}]");
			frmLogin.GAuto.PhuBanPathDB.Add(new PhuBanPath { ID = 900, MapIDTrong = 900 });
			acc.Myself.IsQ2 = true;
			acc.Myself.TruHaiFlag = 1;
			acc.Myself.InPathPointIndex = 5;
			Thread.Sleep(500);
			Buoc(acc, "", acc.NhiemVuTruHai);
			Assert.Equal(1, acc.MyFlag.dosomethingCounter);
			// The second step comes 2.1 s after the first and raises dosomethingCounter from 1 to
			// 2.
			Thread.Sleep(2100);
			Buoc(acc, "", acc.NhiemVuTruHai);
			Assert.Equal(2, acc.MyFlag.dosomethingCounter);
		}

		[Fact]
		public void NhatBoc_OpensTheBagPicksItAndRecordsItWhenTheBagsAreFull()
		{
			AutoAccount acc = Mo("\"MapID\":5,\"PosX\":60,\"PosY\":60,\"BocShow\":1,\"BocShowID\":33,\"FlagFullBoc\":true,"
				+ "\"AllBocs\":[{\"BocID\":33,\"BocType\":807,\"PosX\":61,\"PosY\":60}]");
			acc.Settings.numBanKinhNhat = 10;
			acc.Settings.NhatItemMode = AllEnums.NhatItemModes.ALL;
			// NhatBoc is private, so it is reached through reflection and called with 807, the
			// BocType of bag 33.
			MethodInfo nhatBoc = typeof(AutoAccount).GetMethod("NhatBoc", BindingFlags.NonPublic | BindingFlags.Instance);
			string s = Buoc(acc, "", () => nhatBoc.Invoke(acc, new object[] { 807 }));
			Assert.Contains(" 2039 (33,", s);
			Assert.Contains(" 2025 (33,", s);
			Assert.Contains(acc.MyBoc.PickedBocList, b => b.BocID == 33);
			// With FlagFullBoc set on the client, bag 33 is recorded as picked and FullThungRoi is
			// set.
			Assert.True(acc.Myself.FullThungRoi);
		}

		[Fact]
		public void GoToMyPos_WalksOnItsMap_CrossesToAnotherThroughTheGateNpc()
		{
			AutoAccount acc = Mo("\"MapID\":2,\"PosX\":100,\"PosY\":100");
			frmLogin.GAuto.AutoPathDB.Add(new AdvancedPath { MapID = 2, ToMapID = 3, GatePosX = 20, GatePosY = 30, NPC_ID = 77, NPCMenuTypeID_1 = 500, NPCMenuIndex_1 = 2 });
			// No AutoPathDB entry leads to map 9, so GoToMyPos returns false and logs nothing.
			Assert.Equal("", Buoc(acc, "", () => Assert.False(acc.GoToMyPos(50, 50, 9))));
			string s = Buoc(acc, "", () => Assert.False(acc.GoToMyPos(50, 50, 3)));
			// Map 3 is reached through the one gate entry, and the first step heads for its gate
			// at (20,30).
			Assert.Contains(" 2019 (20, 30,", s);
			s = Buoc(acc, "", () => Assert.False(acc.GoToMyPos(50, 50, 3)));
			// The next step logs two 2036 lines for 77: one with (0,0), then one with the entry's
			// menu type 500 and index 2.
			Assert.Contains(" 2036 (0, 0, 77,", s);
			Assert.Contains(" 2036 (500, 2, 77,", s);
			// On map 3 the step heads for (50,50); the step after that returns true and logs no
			// call.
			Assert.Contains(" 2019 (50, 50,", Buoc(acc, "{\"MapID\":3,\"PosX\":5,\"PosY\":5}", () => Assert.False(acc.GoToMyPos(50, 50, 3))));
			Assert.Equal("", Buoc(acc, "", () => Assert.True(acc.GoToMyPos(50, 50, 3))));
		}

		[Fact]
		public void BestPathTakesTheFewestGates_CoachmanOnlyWhereOneGoesThere()
		{
			AutoAccount acc = Mo("\"MapID\":1");
			List<AdvancedPath> db = frmLogin.GAuto.AutoPathDB;
			db.Add(new AdvancedPath { MapID = 1, ToMapID = 2 });
			db.Add(new AdvancedPath { MapID = 2, ToMapID = 3 });
			db.Add(new AdvancedPath { MapID = 3, ToMapID = 4 });
			db.Add(new AdvancedPath { MapID = 1, ToMapID = 5 });
			db.Add(new AdvancedPath { MapID = 5, ToMapID = 4 });
			// 1→5→4 crosses two gates and 1→2→3→4 crosses three, so the shorter route is chosen.
			Assert.Equal(new[] { 5, 4 }, acc.CalculateBestPath(1, 4).Select(g => g.ToMapID));
			// The same map gives an empty list; a map with no way out gives null.
			Assert.Empty(acc.CalculateBestPath(1, 1));
			Assert.Null(acc.CalculateBestPath(4, 1));
			db.Add(new AdvancedPath { MapID = 1, ToMapID = 6, GatePosX = 40, GatePosY = 40, NPC_ID = 9 });
			// DiXaPhu(2) returns true and logs nothing; DiXaPhu(6) heads for the gate of the entry
			// with NPC_ID 9 and returns false.
			Assert.Equal("", Buoc(acc, "", () => Assert.True(acc.DiXaPhu(2))));
			Assert.Contains(" 2019 (40, 40,", Buoc(acc, "", () => Assert.False(acc.DiXaPhu(6))));
		}

		[Fact]
		public void DungeonRoute_StartsAtTheNearestPointThenWalksClearsAndMovesOn()
		{
			AutoAccount acc = Mo("\"MapID\":900,\"PosX\":19,\"PosY\":19");
			PhuBanPath route = new PhuBanPath { ID = 1150, MapIDTrong = 900 };
			foreach (int p in new[] { 10, 20, 30 })
			{
				route.PathPoints.Add(new InMapPoint { PosX = p, PosY = p });
			}
			frmLogin.GAuto.PhuBanPathDB.Add(route);
			// indexPPcalc is set before the route is loaded and the nearest point is found.
			acc.Myself.indexPPcalc = true;
			acc.Loadphubanpp(1150);
			acc.CalcNearPoint();
			// (19,19) lies nearest to (20,20), which is index 1 of the three points.
			Assert.Equal(1, acc.Myself.InPathPointIndex);
			// Three calls at that point log nothing, mark point 1 Cleared and move the index to 2;
			// the next call logs 2018 toward (30,30).
			Assert.Equal("", Buoc(acc, "", () => { acc.PhuBanYTO(1150); acc.PhuBanYTO(1150); acc.PhuBanYTO(1150); }));
			Assert.True(acc.Myself.InMapPathPoints[1].Cleared);
			Assert.Equal(2, acc.Myself.InPathPointIndex);
			Assert.Contains(" 2018 (30, 30,", Buoc(acc, "", () => acc.PhuBanYTO(1150)));
			// The route kept in PhuBanPathDB is not marked by the account's walk.
			Assert.False(route.PathPoints[1].Arrived);
		}
	}
}
