/*
 * Builds a two-character party from JSON, with the key (ID 7) as leader and a member (ID 8), then
 * calls menu items, the GA party helpers and AutoAccount combat methods on one character and
 * checks the other's log. Log fragments are matched by call code and leading arguments: 2019 for
 * moves, 2031 for selecting a target and 2010 for a skill on a target, whose second argument is
 * the skill ID. DocGame must be called after each MergeJson before the account sees the new client
 * state.
 */
using System.Linq;
using Xunit;

namespace SydeDex.Tests
{
	/// <summary>
	/// Combat and party helpers with two stand-in clients in one party: the key (ID 7) and a member (ID 8).
	/// </summary>
	public class CombatPartyTests
	{
		/// <summary>
		/// Skill 100 is the one the attack calls use (2010 (300, 100, ...)); 101 is picked
		/// explicitly for buffs and PlayMySkill.
		/// </summary>
		const string Skills = "\"AllSkills\":[{\"ID\":100,\"Name\":\"Đánh\"},{\"ID\":101,\"Name\":\"Chưởng\"}]";

		/// <summary>
		/// mapId defaults to the key's map 1; map 2 is used to test calling a member through a
		/// gate.
		/// </summary>
		static AutoAccount GanThanhVien(frmMain window, int mapId = 1)
		{
			// The member stands at 10,10, far from the key at 50,60, with LeaderID 7 and two party
			// members.
			return Nen.GanGame(window, "{\"ID\":8,\"Name\":\"Binh\",\"MapID\":" + mapId + ",\"PosX\":10,\"PosY\":10,\"HPPercent\":100,\"LeaderID\":7,\"PartyNumbers\":2,"
				+ "\"AllMembers\":[{\"ID\":7,\"Level\":60},{\"ID\":8,\"Level\":50}]," + Skills + "}");
		}

		static AutoAccount GanKey(frmMain window)
		{
			return Nen.GanGame(window, "{\"ID\":7,\"Name\":\"An\",\"MapID\":1,\"PosX\":50,\"PosY\":60,\"HPPercent\":100,\"LeaderID\":7,\"PartyNumbers\":2,"
				+ "\"AllMembers\":[{\"ID\":7,\"Level\":60},{\"ID\":8,\"Level\":50}]," + Skills + "}");
		}

		/// <summary>
		/// A fragment such as "2019 (" matches a call of that code with any arguments.
		/// </summary>
		static bool CoDong(AutoAccount acc, string phan)
		{
			return Nen.NhatKy(acc).Any(l => l.Contains(phan));
		}

		[Fact]
		public void SummonMenu_OnTheKey_WalksTheMemberToTheKeyAndNotesItsName()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount member = GanThanhVien(window);
			AutoAccount key = GanKey(window);
			// The member is still at 10,10, so the key's check for it at 50,60 on map 1 fails.
			Assert.False(key.CheckMemberGPS(7, 50, 60, 1));
			window.triệuTậpCảNhómToolStripMenuItem.PerformClick();
			// The summon walks the member to the key's own position, and the key itself does not
			// move.
			Assert.True(CoDong(member, "2019 (50, 60, "));
			Assert.False(CoDong(key, "2019 ("));
			Assert.Contains("Binh", key.MyFlag.NamePartyArray);
			// Only after the member reads its client again does the key see it at 50,60 and within
			// 5.
			member.DocGame();
			Assert.True(key.CheckMemberGPS(7, 50, 60, 1));
			Assert.True(key.CheckMemberDistance(5, false));
		}

		[Fact]
		public void TrieuTapToMyPos_CallsAMemberOnAnotherMapOnlyWhenAsked()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount member = GanThanhVien(window, 2);
			AutoAccount key = GanKey(window);
			// This path gives the gate on map 2 that leads to map 1, at 30,40.
			frmLogin.GAuto.AutoPathDB.Add(new AdvancedPath { MapID = 2, ToMapID = 1, GatePosX = 30, GatePosY = 40 });
			GA.TrieuTapToMyPos(key, 50, 60, 1, false);
			Assert.False(CoDong(member, "2019 ("));
			// With the last argument true, the member on another map walks to the gate at 30,40
			// rather than to the key's 50,60.
			GA.TrieuTapToMyPos(key, 50, 60, 1, true);
			Assert.True(CoDong(member, "2019 (30, 40, "));
		}

		[Fact]
		public void PartyActionAttack_FromTheKey_MakesTheMemberAttackTheKeysTarget()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount member = GanThanhVien(window);
			AutoAccount key = GanKey(window);
			key.Target.Client.MergeJson("{\"TargetID\":300,\"AllQuai\":[{\"ID\":300,\"Name\":\"Sói\",\"PosX\":52,\"PosY\":60,\"HPPercent\":90}]}");
			key.DocGame();
			// Action 3 makes the member select the key's target 300 and attack it with skill 100,
			// while the key itself does not attack; party flag 1 is set afterwards.
			GA.PartyDoSomething(key, true, 3);
			Assert.True(CoDong(member, "2031 (300, "));
			Assert.True(CoDong(member, "2010 (300, 100, "));
			Assert.False(CoDong(key, "2010 ("));
			Assert.True(GA.checkFlagParty(key, 1));
		}

		[Fact]
		public void ReviveCall_IsAnsweredOnlyByALivingMember()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount member = GanThanhVien(window);
			AutoAccount key = GanKey(window);
			member.Target.Client.MergeJson("{\"HPPercent\":0}");
			member.DocGame();
			// Action 22 leaves dosomethingHoisinhFlag at 0 while the member has 0 HP, and sets it
			// to 1 once the member shows 40.
			GA.PartyDoSomething(key, true, 22);
			Assert.Equal(0, key.MyFlag.dosomethingHoisinhFlag);
			member.Target.Client.MergeJson("{\"HPPercent\":40}");
			member.DocGame();
			GA.PartyDoSomething(key, true, 22);
			Assert.Equal(1, key.MyFlag.dosomethingHoisinhFlag);
		}

		[Fact]
		public void FollowMenu_OnTheKey_MakesTheMemberAskToFollowUnlessItAlreadyDoes()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount member = GanThanhVien(window);
			AutoAccount key = GanKey(window);
			window.buộcĐiTheoKeyToolStripMenuItem.PerformClick();
			Assert.True(member.Settings.cboxTheoSau);
			Assert.False(key.Settings.cboxTheoSau);
			// Only the member gets cboxTheoSau and sends the follow request (2029); the key sends
			// none.
			Assert.True(CoDong(member, "CallRequestPartyFollow 2029 ("));
			Assert.False(CoDong(key, " 2029 ("));
			member.Target.Client.MergeJson("{\"IsPartyFollowed\":1}");
			member.DocGame();
			GA.PartyDoSomething(key, true, 8);
			// After the member shows IsPartyFollowed 1, action 8 sends no second request, so
			// exactly one 2029 line remains.
			Assert.Single(Nen.NhatKy(member), l => l.Contains(" 2029 ("));
		}

		/// <summary>
		/// A third character: in the key's party, or in none.
		/// </summary>
		static AutoAccount GanNguoiThuBa(frmMain window, bool trongParty)
		{
			// LeaderID 7 puts the third character in the key's party; 0 leaves it in none.
			return Nen.GanGame(window, "{\"ID\":9,\"Name\":\"Chi\",\"MapID\":1,\"HPPercent\":100,\"LeaderID\":" + (trongParty ? 7 : 0) + "}");
		}

		[Fact]
		public void InviteAllMenu_InvitesOnlyTheCharactersOutsideTheParty()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount member = GanThanhVien(window);
			AutoAccount outsider = GanNguoiThuBa(window, false);
			AutoAccount key = GanKey(window);
			window.mờiĐộiTấtCảToolStripMenuItem.PerformClick();
			// The key sends the single invite (2047) to ID 9, the one character outside its party;
			// the other two logs stay empty.
			Assert.EndsWith("CallInviteParty 2047 (9, 0, 0, 0, 0, 0)", Assert.Single(Nen.NhatKy(key)));
			Assert.Empty(Nen.NhatKy(member));
			Assert.Empty(Nen.NhatKy(outsider));
		}

		[Fact]
		public void SupportBuffs_WithTheBuffListTicked_ReachOnlyTheNamedMembers()
		{
			frmMain window = Nen.MoCuaSo();
			GanThanhVien(window);
			GanNguoiThuBa(window, true);
			AutoAccount key = GanKey(window);
			key.Settings.cboxBuffHoTroOnOff = true;
			// Skill 101 is the buff, and the NM list names only Binh while Chi (ID 9) is also in
			// the party.
			key.Settings.SkillBuffList.Add(new SkillPlayItem { SkillItem = key.MySkills.AllSkills[1], SkillDelayInSecond = 60, IsEnabled = true });
			key.Settings.cboxNMBuffList = true;
			key.Settings.NMBuffList.Add("Binh");
			key.FuncNgaMySupport();
			// Substring keeps "(target, skill, " from each line: the key buffs itself (7) and then
			// Binh (8), and never Chi.
			Assert.Equal(new[] { "(7, 101, ", "(8, 101, " }, Nen.NhatKy(key).Select(l => l.Substring(l.IndexOf('('), 9)));
		}

		[Fact]
		public void AttackQuai_SelectsAndAttacksTheNearestAttackableMonster()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = GanKey(window);
			// The key stands at 50,60. 301 is 1 away but an NPC, 302 is 1 away but dead, 303 is
			// far, and 304 is 4 away and attackable. With HorseType 1, a 2044 call is also
			// expected.
			acc.Target.Client.MergeJson("{\"HorseType\":1,\"AllQuai\":["
				+ "{\"ID\":301,\"Name\":\"Thủ vệ\",\"PosX\":50,\"PosY\":61,\"HPPercent\":100,\"IsNPC\":true},"
				+ "{\"ID\":302,\"Name\":\"Sói chết\",\"PosX\":51,\"PosY\":60,\"HPPercent\":0},"
				+ "{\"ID\":303,\"Name\":\"Sói xa\",\"PosX\":80,\"PosY\":90,\"HPPercent\":100},"
				+ "{\"ID\":304,\"Name\":\"Sói gần\",\"PosX\":54,\"PosY\":60,\"HPPercent\":100}]}");
			acc.DocGame();
			acc.AttackQuai();
			string[] log = Nen.NhatKy(acc);
			Assert.Contains(log, l => l.Contains(" 2044 ("));
			Assert.Contains(log, l => l.Contains(" 2031 (304, "));
			Assert.Contains(log, l => l.Contains(" 2010 (304, 100, "));
			// Only 304 is selected and attacked; the other three appear in no call.
			Assert.DoesNotContain(log, l => l.Contains("(301, ") || l.Contains("(302, ") || l.Contains("(303, "));
		}

		[Fact]
		public void AttackQuai_KeepsALivingCurrentTargetUntilItMayNoLongerBeAttacked()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = GanKey(window);
			acc.Target.Client.MergeJson("{\"TargetID\":303,\"AllQuai\":[{\"ID\":303,\"Name\":\"Sói xa\",\"PosX\":80,\"PosY\":90,\"HPPercent\":100},"
				+ "{\"ID\":304,\"Name\":\"Sói gần\",\"PosX\":54,\"PosY\":60,\"HPPercent\":100}]}");
			acc.DocGame();
			// The current target 303 is alive, so it is attacked without a new selection even
			// though 304 is nearer.
			acc.AttackQuai();
			Assert.True(CoDong(acc, " 2010 (303, 100, "));
			Assert.False(CoDong(acc, " 2031 ("));
			// "Sói xa" contains "xa", and after this the next AttackQuai selects and attacks 304
			// instead.
			acc.AddNPCNameToArray("xa");
			acc.AttackQuai();
			Assert.True(CoDong(acc, " 2031 (304, "));
			Assert.True(CoDong(acc, " 2010 (304, 100, "));
		}

		[Fact]
		public void PlayMySkill_PlaysOnlyWhenSkillsAreOnAndItsDelayHasPassed()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = GanKey(window);
			// The delay is 1 second. Skills are off by default, so the first play is refused.
			SkillPlayItem skill = new SkillPlayItem { SkillItem = acc.MySkills.AllSkills[1], SkillDelayInSecond = 1 };
			Assert.False(acc.PlayMySkill(skill, 304, false));
			acc.Settings.cboxSkillOnOff = true;
			Assert.True(acc.PlayMySkill(skill, 304, false));
			Assert.False(acc.PlayMySkill(skill, 304, false));
			// A second play right away is refused by the delay, while the third argument true
			// plays it anyway. After 1.1 s it plays again, giving three 2010 lines in all.
			Assert.True(acc.PlayMySkill(skill, 304, true));
			System.Threading.Thread.Sleep(1100);
			Assert.True(acc.PlayMySkill(skill, 304, false));
			Assert.Equal(3, Nen.NhatKy(acc).Count(l => l.Contains(" 2010 (304, 101, ")));
		}

		[Fact]
		public void PartyKey_IsTheLeaderAndNoPartyMeansNoRole()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount member = GanThanhVien(window);
			AutoAccount key = GanKey(window);
			Assert.True(key.IsPartyKey());
			// The key's value is 2, a member's is 1, and 0 comes once the member has left the
			// party (LeaderID 0, no members).
			Assert.Equal(2, key.IsPartyKeyInt());
			Assert.False(member.IsPartyKey());
			Assert.Equal(1, member.IsPartyKeyInt());
			member.Target.Client.MergeJson("{\"LeaderID\":0,\"PartyNumbers\":0,\"AllMembers\":[]}");
			member.DocGame();
			Assert.False(member.IsPartyKey());
			Assert.Equal(0, member.IsPartyKeyInt());
			// A member out of the party is not summoned.
			GA.TrieuTapCaNhom(key, true, false);
			Assert.False(CoDong(member, "2019 ("));
		}

		[Fact]
		public void CanAttack_RefusesNoAttackNamesNpcsTheDeadSelfItsPetAndIgnoredAreas()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount member = GanThanhVien(window);
			AutoAccount key = GanKey(window);
			QuaiIndividual boss = new QuaiIndividual { ID = 400, Name = "Đại Boss", PosX = 12, PosY = 12, HPPercent = 100 };
			Assert.True(member.CanAttack(boss));
			// The no-attack name "Boss" from the key stops the member but not the key; mode 0
			// lifts it.
			GA.PartyNoAttack(key, 1, "Boss");
			Assert.False(member.CanAttack(boss));
			Assert.True(key.CanAttack(boss));
			GA.PartyNoAttack(key, 0);
			Assert.True(member.CanAttack(boss));
			// A lower-case name entry still blocks "Đại Boss".
			member.AddNPCNameToArray("đại boss", 2);
			Assert.False(member.CanAttack(boss));
			// These are refused: an NPC, a target at 0 HP, the key's own ID 7, and null.
			Assert.False(key.CanAttack(new QuaiIndividual { ID = 401, Name = "Thủ vệ", HPPercent = 100, IsNPC = true }));
			Assert.False(key.CanAttack(new QuaiIndividual { ID = 402, Name = "Sói", HPPercent = 0 }));
			Assert.False(key.CanAttack(new QuaiIndividual { ID = 7, Name = "An", HPPercent = 100 }));
			Assert.False(key.CanAttack(null));
			key.Target.Client.MergeJson("{\"AllPets\":[{\"ID\":500}],\"ActivePetIndex\":0}");
			key.DocGame();
			// ID 500 is the active pet (index 0 of AllPets), so it is refused.
			Assert.False(key.CanAttack(new QuaiIndividual { ID = 500, Name = "Hổ", HPPercent = 100 }));
			frmLogin.GAuto.IgnoredAreaDB.Add(new IgnoredAreaDBElement { MapID = 1, X1 = 40, Y1 = 50, X2 = 60, Y2 = 70 });
			// 55,55 on map 1 lies inside the ignored box 40..60 by 50..70.
			Assert.False(key.CanAttack(new QuaiIndividual { ID = 403, Name = "Sói", PosX = 55, PosY = 55, HPPercent = 100 }));
		}
	}
}
