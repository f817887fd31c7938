/*
 * Combat and party helpers of the routines: choosing and attacking monsters (AttackQuai, LureQuai,
 * SearchQuai, TimQuai*, CanAttack), playing the account's skills by their delays (PlayMySkill,
 * FuncNgaMySupport), and the party side (who is the key, where the members are, and carrying out
 * the party action codes that GA.PartyDoSomething sends). The party is the set of attached
 * accounts whose game party has the same leader (MyParty.LeaderID).
 */
using System;
using System.Collections.Generic;

namespace SydeDex
{
	public partial class AutoAccount
	{
		/// <summary>
		/// When each item of the skill lists was last played (GlobalTimer ms).
		/// </summary>
		Dictionary<SkillPlayItem, long> skillPlayStamps = new Dictionary<SkillPlayItem, long>();
		/// <summary>
		/// The monster AttackQuai is on, and since when.
		/// </summary>
		int attackQuaiID = -1;
		long attackQuaiStamp;

		/// <summary>
		/// Attacks one monster: keeps the current target while it lives and may be attacked, otherwise
		/// takes the nearest attackable one; selects it, attacks with the first skill and plays the
		/// first due skill of SkillPlayList. With giuMucTieu above 0, a target kept longer than that
		/// many ms is given up for another one when there is one.
		/// </summary>
		public void AttackQuai(int giuMucTieu = 0)
		{
			long now = frmLogin.GlobalTimer.ElapsedMilliseconds;
			QuaiIndividual target = null;
			if (MyQuai.TargetID >= 0)
			{
				QuaiIndividual current = TimQuaiTheoID(MyQuai.TargetID);
				if (current != null && CanAttack(current))
				{
					target = current;
				}
			}
			if (target != null && giuMucTieu > 0 && target.ID == attackQuaiID && now - attackQuaiStamp > giuMucTieu)
			{
				QuaiIndividual other = TimQuaiGanNhat(target.ID);
				if (other != null)
				{
					target = other;
				}
			}
			if (target == null)
			{
				target = TimQuaiGanNhat(-1);
			}
			if (target == null)
			{
				return;
			}
			if (target.ID != attackQuaiID)
			{
				attackQuaiID = target.ID;
				attackQuaiStamp = now;
			}
			if (Myself.HorseType != -1)
			{
				CallXuongNgua();
			}
			if (MyQuai.TargetID != target.ID)
			{
				CallSelectTarget(target.ID);
			}
			if (Settings.cboxOnlyPet && HasActivePet())
			{
				CallAttackTarget(target.ID, -1, 0, 0, false, false);
			}
			else
			{
				CallAttackTarget(target.ID, MySkills.AllSkills[0].ID, 0, 0, false, false);
			}
			for (int i = 0; i < Settings.SkillPlayList.Count; i++)
			{
				SkillPlayItem skill = Settings.SkillPlayList[i];
				if (skill.IsEnabled && PlayMySkill(skill, target.ID, false))
				{
					break;
				}
			}
		}

		/// <summary>
		/// Walks the loaded path (InMapPathPoints from InPathPointIndex) without fighting, so the
		/// monsters on the way come along; true once the last point is reached.
		/// </summary>
		public bool LureQuai()
		{
			if (Myself.InMapPathPoints.Count == 0)
			{
				return false;
			}
			if (Myself.InPathPointIndex >= Myself.InMapPathPoints.Count)
			{
				Myself.InPathPointIndex = Myself.InMapPathPoints.Count - 1;
			}
			var point = Myself.InMapPathPoints[Myself.InPathPointIndex];
			if (GA.CalculateDistance(Myself.PosX, Myself.PosY, point.PosX, point.PosY) > 3)
			{
				Myself.Status = CharStatuses.GOGOGO;
				CallMoveTo(point.PosX, point.PosY);
				return false;
			}
			point.Arrived = true;
			if (Myself.InPathPointIndex >= Myself.InMapPathPoints.Count - 1)
			{
				Myself.Status = CharStatuses.IDLE;
				return true;
			}
			Myself.InPathPointIndex += 1;
			return false;
		}

		/// <summary>
		/// Counts into soQuai the living monsters in sight whose name contains ten (0 when none) and
		/// puts the distance to the nearest of them into MyFlag.nearestQuaiDistance.
		/// </summary>
		public void SearchQuai(ref int soQuai, string ten)
		{
			soQuai = 0;
			double nearest = 9999;
			for (int i = MyQuai.AllQuai.Count - 1; i >= 0; i--)
			{
				QuaiIndividual quai = MyQuai.AllQuai[i];
				if (quai.HPPercent > 0 && quai.Name.Contains(ten))
				{
					soQuai += 1;
					double d = GA.CalculateDistance(Myself.PosX, Myself.PosY, quai.PosX, quai.PosY);
					if (d < nearest)
					{
						nearest = d;
					}
				}
			}
			if (soQuai > 0)
			{
				MyFlag.nearestQuaiDistance = (int)nearest;
			}
		}

		/// <summary>
		/// The nearest monster in sight that may be attacked, or null.
		/// </summary>
		public QuaiIndividual TimQuaiXungQuanh()
		{
			return TimQuaiGanNhat(-1);
		}

		/// <summary>
		/// The nearest attackable monster other than boQuaID, or null.
		/// </summary>
		QuaiIndividual TimQuaiGanNhat(int boQuaID)
		{
			QuaiIndividual best = null;
			double bestDistance = double.MaxValue;
			for (int i = MyQuai.AllQuai.Count - 1; i >= 0; i--)
			{
				QuaiIndividual quai = MyQuai.AllQuai[i];
				if (quai.ID != boQuaID && CanAttack(quai))
				{
					double d = GA.CalculateDistance(Myself.PosX, Myself.PosY, quai.PosX, quai.PosY);
					if (d < bestDistance)
					{
						best = quai;
						bestDistance = d;
					}
				}
			}
			return best;
		}

		/// <summary>
		/// The monster in sight with this ID, or null.
		/// </summary>
		public QuaiIndividual TimQuaiTheoID(int id)
		{
			for (int i = MyQuai.AllQuai.Count - 1; i >= 0; i--)
			{
				if (MyQuai.AllQuai[i].ID == id)
				{
					return MyQuai.AllQuai[i];
				}
			}
			return null;
		}

		/// <summary>
		/// True if this monster (null: the current target) may be attacked: it lives, has an ID, is
		/// not the character, its pet or an NPC, stands outside the ignored areas and its name holds
		/// no entry of MyQuai.noAttackArray.
		/// </summary>
		public bool CanAttack(QuaiIndividual quai)
		{
			if (quai == null)
			{
				quai = Myself.CurrentTarget;
			}
			if (quai == null || quai.ID < 0 || quai.HPPercent <= 0 || quai.ID == Myself.ID)
			{
				return false;
			}
			if (HasActivePet() && quai.ID == MyPet.AllPets[MyPet.ActivePetIndex].ID)
			{
				return false;
			}
			if (IsNPC(quai) || CheckIgnoredArea(quai.PosX, quai.PosY))
			{
				return false;
			}
			foreach (string ten in MyQuai.noAttackArray)
			{
				if (ten != "" && quai.Name.Contains(ten))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Plays one item of a skill list on the target when the skills are on (cboxSkillOnOff) and
		/// its delay (SkillDelayInSecond) has passed since it was last played, or boQuaDelay is set;
		/// true when it was played.
		/// </summary>
		public bool PlayMySkill(SkillPlayItem skill, int targetId, bool boQuaDelay)
		{
			if (!Settings.cboxSkillOnOff)
			{
				return false;
			}
			return DanhSkill(skill, targetId, boQuaDelay);
		}

		/// <summary>
		/// Casts the item's skill on the target if its delay has passed (or boQuaDelay), and stamps it.
		/// </summary>
		bool DanhSkill(SkillPlayItem skill, int targetId, bool boQuaDelay)
		{
			long now = frmLogin.GlobalTimer.ElapsedMilliseconds;
			lock (skillPlayStamps)
			{
				long stamp;
				if (!boQuaDelay && skillPlayStamps.TryGetValue(skill, out stamp) && now - stamp < skill.SkillDelayInSecond * 1000L)
				{
					return false;
				}
				skillPlayStamps[skill] = now;
			}
			CallAttackTarget(targetId, skill.SkillItem.ID, 0, 0, false, false);
			return true;
		}

		/// <summary>
		/// SkillPlayList changed (an entry added, enabled or its delay edited): its entries are
		/// played afresh, each delay counting from their next play.
		/// </summary>
		public void SkillPlayList_OnAdd(object sender, EventArgs e)
		{
			QuenSkillStamps(Settings.SkillPlayList);
		}

		/// <summary>
		/// SkillPKList changed: its entries are played afresh.
		/// </summary>
		public void SkillPKList_OnAdd(object sender, EventArgs e)
		{
			QuenSkillStamps(Settings.SkillPKList);
		}

		/// <summary>
		/// SkillBuffList changed: its entries are played afresh.
		/// </summary>
		public void SkillBuffList_OnAdd(object sender, EventArgs e)
		{
			QuenSkillStamps(Settings.SkillBuffList);
		}

		/// <summary>
		/// Forgets when the entries of this list were last played.
		/// </summary>
		void QuenSkillStamps(GAutoList<SkillPlayItem> list)
		{
			lock (skillPlayStamps)
			{
				for (int i = 0; i < list.Count; i++)
				{
					skillPlayStamps.Remove(list[i]);
				}
			}
		}

		/// <summary>
		/// True when a pet is out (MyPet.ActivePetIndex points into MyPet.AllPets).
		/// </summary>
		public bool HasActivePet()
		{
			return MyPet.ActivePetIndex >= 0 && MyPet.ActivePetIndex < MyPet.AllPets.Count;
		}

		/// <summary>
		/// Support play: with the support buffs on (cboxBuffHoTroOnOff), each enabled, due item of
		/// SkillBuffList is cast on the character and then on the living party members on its map;
		/// with cboxNMBuffList, only on the members named in NMBuffList.
		/// </summary>
		public void FuncNgaMySupport()
		{
			if (!Settings.cboxBuffHoTroOnOff)
			{
				return;
			}
			for (int i = 0; i < Settings.SkillBuffList.Count; i++)
			{
				SkillPlayItem buff = Settings.SkillBuffList[i];
				if (buff.IsEnabled && DanhSkill(buff, Myself.ID, false))
				{
					foreach (AutoAccount member in GA.LayThanhVienParty(this))
					{
						if (member.Myself.MapID == Myself.MapID && member.Myself.HPPercent > 0
							&& (!Settings.cboxNMBuffList || Settings.NMBuffList.Contains(member.Myself.Name)))
						{
							DanhSkill(buff, member.Myself.ID, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// True if this character leads its game party (the party key).
		/// </summary>
		public bool IsPartyKey()
		{
			return MyParty.LeaderID != 0 && MyParty.LeaderID == Myself.ID;
		}

		/// <summary>
		/// The character's role in its party: 2 = the key (leader), 1 = a member, 0 = no party.
		/// </summary>
		public int IsPartyKeyInt()
		{
			if (MyParty.LeaderID == 0)
			{
				return 0;
			}
			return IsPartyKey() ? 2 : 1;
		}

		/// <summary>
		/// True when the attached party members stand on mapId within banKinh of (x, y): all of them,
		/// or at least soThanhVien of them when it is 0 or more.
		/// </summary>
		public bool CheckMemberGPS(int banKinh, int x, int y, int mapId, int soThanhVien = -1)
		{
			int tai = 0;
			List<AutoAccount> members = GA.LayThanhVienParty(this);
			foreach (AutoAccount member in members)
			{
				if (member.Myself.MapID == mapId && GA.CalculateDistance(member.Myself.PosX, member.Myself.PosY, x, y) <= banKinh)
				{
					tai += 1;
				}
			}
			return soThanhVien < 0 ? tai == members.Count : tai >= soThanhVien;
		}

		/// <summary>
		/// True when every attached party member is within khoangCach of this character; a member on
		/// another map counts as far unless boQuaKhacMap.
		/// </summary>
		public bool CheckMemberDistance(int khoangCach, bool boQuaKhacMap)
		{
			foreach (AutoAccount member in GA.LayThanhVienParty(this))
			{
				if (member.Myself.MapID != Myself.MapID)
				{
					if (!boQuaKhacMap)
					{
						return false;
					}
				}
				else if (GA.CalculateDistance(member.Myself.PosX, member.Myself.PosY, Myself.PosX, Myself.PosY) > khoangCach)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True when the game party holds at least soNguoi other members of level capDo or more.
		/// </summary>
		public bool WaitPartyFull(int soNguoi, int capDo)
		{
			int du = 0;
			foreach (PartyMember member in MyParty.AllMembers)
			{
				if (member.ID != Myself.ID && member.Level >= capDo)
				{
					du += 1;
				}
			}
			return du >= soNguoi;
		}

		/// <summary>
		/// One step toward the quest giver at (x, y) on mapID, summoning the party there; true once
		/// the character is there.
		/// </summary>
		public bool TrieuTapToQuestPoint(int x, int y, int mapID)
		{
			bool toiNoi = GoToMyPos(x, y, mapID);
			GA.TrieuTapToMyPos(this, x, y, mapID, true);
			return toiNoi;
		}

		/// <summary>
		/// Carries out a party action code sent by the key through GA.PartyDoSomething, then sets
		/// MyFlag.dosomethingFlag to 1 (done). 1 and 8: follow the key (the game is asked to follow
		/// the party leader unless it already does); 2: stop following and attack; 3: attack the
		/// key's target; 9: leave the game; 22: answer the revive call while alive.
		/// The other codes have no action known to this program.
		/// </summary>
		public void NhanLenhParty(AutoAccount key, int code, int p1, int p2, int p3)
		{
			switch (code)
			{
				case 1:
					Settings.cboxTheoSau = true;
					goto case 8;
				case 8:
					if (Myself.IsPartyFollowed == 0)
					{
						CallRequestPartyFollow();
					}
					break;
				case 2:
					Settings.cboxTheoSau = false;
					if (Myself.IsPartyFollowed == 1)
					{
						CallRemovePartyFollow();
					}
					Myself.Status = CharStatuses.IDLE;
					AttackQuai();
					break;
				case 3:
					if (key.MyQuai.TargetID >= 0)
					{
						CallSelectTarget(key.MyQuai.TargetID);
						CallAttackTarget(key.MyQuai.TargetID, MySkills.AllSkills[0].ID, 0, 0, false, false);
					}
					break;
				case 9:
					CallOutGame();
					break;
				case 22:
					if (Myself.HPPercent > 0)
					{
						key.MyFlag.dosomethingHoisinhFlag = 1;
					}
					break;
			}
			MyFlag.dosomethingFlag = 1;
		}
	}
}
