/*
 * Party commands between the attached accounts. The party of an account is the set of the other
 * attached accounts whose game party has the same leader; the commands act on their AutoAccount
 * objects, which send the calls to their own game clients.
 */
using System.Collections.Generic;

namespace SydeDex
{
	public static partial class GA
	{
		/// <summary>
		/// The other attached accounts in the same game party as acc (empty without a party).
		/// </summary>
		internal static List<AutoAccount> LayThanhVienParty(AutoAccount acc)
		{
			List<AutoAccount> members = new List<AutoAccount>();
			if (acc.MyParty.LeaderID == 0)
			{
				return members;
			}
			foreach (AutoAccount other in frmLogin.GAuto.AllAutoAccounts.ToArray())
			{
				if (other != acc && other.MyParty.LeaderID == acc.MyParty.LeaderID)
				{
					members.Add(other);
				}
			}
			return members;
		}

		/// <summary>
		/// Sends a party action code to the other members of acc's party (caNhom) or to acc itself
		/// (not caNhom); each carries it out (AutoAccount.NhanLenhParty). Stamps acc's
		/// MyFlag.dosomethingStamp.
		/// </summary>
		public static void PartyDoSomething(AutoAccount acc, bool caNhom, int code, int p1 = -1, int p2 = -1, int p3 = 0)
		{
			acc.MyFlag.dosomethingStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
			if (!caNhom)
			{
				acc.NhanLenhParty(acc, code, p1, p2, p3);
				return;
			}
			foreach (AutoAccount member in LayThanhVienParty(acc))
			{
				member.NhanLenhParty(acc, code, p1, p2, p3);
			}
		}

		/// <summary>
		/// Mode 1: the other members leave monsters whose name holds ten alone; mode 0: they may
		/// attack everything again.
		/// </summary>
		public static void PartyNoAttack(AutoAccount acc, int mode = 0, string ten = "")
		{
			foreach (AutoAccount member in LayThanhVienParty(acc))
			{
				if (mode == 1)
				{
					member.AddNPCNameToArray(ten, 1);
				}
				else
				{
					member.MyQuai.noAttackArray.Clear();
				}
			}
		}

		/// <summary>
		/// Summons the other members to (x, y) on mapId: each takes a step of its travel there. With
		/// khacMap false, members on another map are left where they are.
		/// </summary>
		public static void TrieuTapToMyPos(AutoAccount acc, int x, int y, int mapId, bool khacMap)
		{
			foreach (AutoAccount member in LayThanhVienParty(acc))
			{
				if (khacMap || member.Myself.MapID == mapId)
				{
					member.GoToMyPos(x, y, mapId);
				}
			}
		}

		/// <summary>
		/// Summons the whole party to acc's position (see TrieuTapToMyPos); with ghiTen the members'
		/// names are added to acc's MyFlag.NamePartyArray. Does nothing without an account.
		/// </summary>
		public static void TrieuTapCaNhom(AutoAccount acc, bool khacMap, bool ghiTen)
		{
			if (acc == null)
			{
				return;
			}
			TrieuTapToMyPos(acc, (int)acc.Myself.PosX, (int)acc.Myself.PosY, acc.Myself.MapID, khacMap);
			if (ghiTen)
			{
				foreach (AutoAccount member in LayThanhVienParty(acc))
				{
					if (!acc.MyFlag.NamePartyArray.Contains(member.Myself.Name))
					{
						acc.MyFlag.NamePartyArray.Add(member.Myself.Name);
					}
				}
			}
		}

		/// <summary>
		/// The other members talk to the NPC npcId and choose (menuId, menuIndex); moDau opens the
		/// dialogue first. After it, sau 1 takes the quest and sau 2 hands it in.
		/// </summary>
		public static void PartyTalkNPC(AutoAccount acc, int npcId, int menuId, int menuIndex, bool moDau, int sau = 0)
		{
			foreach (AutoAccount member in LayThanhVienParty(acc))
			{
				if (moDau)
				{
					member.CallTalkNPC(0, 0, npcId);
					System.Threading.Thread.Sleep(500);
				}
				member.CallTalkNPC(menuId, menuIndex, npcId);
				if (sau == 1)
				{
					member.CallNhanNhiemVu();
				}
				else if (sau == 2)
				{
					member.CallTraNhiemVu();
				}
			}
		}

		/// <summary>
		/// True when every other member has MyFlag.dosomethingFlag equal to n (n = 1: the last
		/// party action was carried out).
		/// </summary>
		public static bool checkFlagParty(AutoAccount acc, int n)
		{
			foreach (AutoAccount member in LayThanhVienParty(acc))
			{
				if (member.MyFlag.dosomethingFlag != n)
				{
					return false;
				}
			}
			return true;
		}
	}
}
