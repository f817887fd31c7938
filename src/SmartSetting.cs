using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The program's global options and its licence state (frmLogin.GAuto.Settings). The licence
	/// parts stay as a refused licence leaves them unless the licence server grants more.
	/// </summary>
	public class SmartSetting
	{
		// Licence
		/// <summary>
		/// True with a Pro licence; a refused licence leaves it false.
		/// </summary>
		public bool IsPro1;
		/// <summary>
		/// The user's account at the licence server.
		/// </summary>
		public AccountInfo Account = new AccountInfo();
		/// <summary>
		/// When the licence expires, as shown.
		/// </summary>
		public string ExpireString = "";
		/// <summary>
		/// The program's mode.
		/// </summary>
		public AllEnums.AutoModes AppMode;
		/// <summary>
		/// 0 keeps Q12 closed to version-4 clients without a VIP licence.
		/// </summary>
		public int EnableQ12;
		/// <summary>
		/// 0 keeps Ác Tặc closed to version-4 clients.
		/// </summary>
		public int EnableAT;
		/// <summary>
		/// 0 keeps Kỳ Cược closed to version-4 clients.
		/// </summary>
		public int EnableKyCuoc;
		/// <summary>
		/// 0 keeps Yến Tử Ổ closed to version-4 clients.
		/// </summary>
		public int EnableYTO;
		/// <summary>
		/// How many times Auto-PK may run, as the licence server encodes it.
		/// </summary>
		public int TotalPKLimit;
		/// <summary>
		/// The Yến Tử Ổ sessions the licence holds, as the licence server encodes them.
		/// </summary>
		public int YTOCounts;
		/// <summary>
		/// The length of a Yến Tử Ổ session, as the licence server encodes it.
		/// </summary>
		public int YTODuration;
		/// <summary>
		/// Hours of Yến Tử Ổ asked for at the next keep-alive.
		/// </summary>
		public int YTOExtend;
		/// <summary>
		/// Sessions of Yến Tử Ổ asked for at the next keep-alive.
		/// </summary>
		public int YTORequest;
		/// <summary>
		/// No Yến Tử Ổ time may be bought again before this time (GlobalTimer ms); 0 for now.
		/// </summary>
		public long YTOStamp;
		/// <summary>
		/// The price of one hour of Q12.
		/// </summary>
		public int Q12_1hPrice;
		/// <summary>
		/// The price of three hours of Q12.
		/// </summary>
		public int Q12_3hPrice;
		/// <summary>
		/// The Q12 sessions the licence holds, as the licence server encodes them.
		/// </summary>
		public int Q12TCCounts;
		/// <summary>
		/// The length of a Q12 session, as the licence server encodes it.
		/// </summary>
		public int Q12TCDuration;
		/// <summary>
		/// Hours of Q12 asked for at the next keep-alive.
		/// </summary>
		public int Q12TCExtend;
		/// <summary>
		/// Sessions of Q12 asked for at the next keep-alive.
		/// </summary>
		public int Q12TCRequest;
		/// <summary>
		/// Buys Q12 time again by itself when it runs out.
		/// </summary>
		public bool cboxQ12AutoExtend;
		/// <summary>
		/// Buys Yến Tử Ổ time again by itself when it runs out.
		/// </summary>
		public bool cboxYTOGiaHan;

		// Options
		/// <summary>
		/// The file of the user's path points.
		/// </summary>
		public string PathPointFile = "";
		/// <summary>
		/// The saved game logins.
		/// </summary>
		public List<LoginProfileClass> ListLoginProfile = new List<LoginProfileClass>();
		/// <summary>
		/// How many games the login menus open at once: 1, 2, 4 or 99 for all.
		/// </summary>
		public int optLoginCungLuc;
		/// <summary>
		/// The rounds of the flower quest (Bách Hoa Duyên); 0 or less stops it after its first talk.
		/// </summary>
		public int soVongQHoa = 1;
		/// <summary>
		/// The basic skills of the menpais, left out of the skill lists.
		/// </summary>
		public List<int> MenpaiBasicSkills = new List<int>();
		/// <summary>
		/// Item names or IDs to pick up in the NHATLIST mode.
		/// </summary>
		public List<string> ListItemNhat = new List<string>();
		/// <summary>
		/// The last special bag (807, 808) that some account went for.
		/// </summary>
		public int preBocID;
		/// <summary>
		/// The first entry of the pet combos: no pet.
		/// </summary>
		public string NoPetName = "(Không dùng)";
		/// <summary>
		/// Nga Mi buffs pick their target.
		/// </summary>
		public bool cboxNMBuffSelectTarget;
		/// <summary>
		/// Hour of the shutdown.
		/// </summary>
		public int numShutdownH;
		/// <summary>
		/// Minute of the shutdown.
		/// </summary>
		public int numShutdownM;
		/// <summary>
		/// How long a game stays hidden, in milliseconds.
		/// </summary>
		public int TimeGiaiDoHoa;
		/// <summary>
		/// Extra delay of the routines.
		/// </summary>
		public int numDelay;
		/// <summary>
		/// Sorts the skill combos by name instead of by key.
		/// </summary>
		public bool optArrangeSkillByName;
		/// <summary>
		/// Changes the target fast.
		/// </summary>
		public bool optChangeTargetFast;
		/// <summary>
		/// Takes games locked by GCafe.
		/// </summary>
		public bool optGCafe;
		/// <summary>
		/// Uses Kinh Mạch Nghịch Hành.
		/// </summary>
		public bool optKinhMachNghichHanh;
		/// <summary>
		/// Avoids lag while casting skills.
		/// </summary>
		public bool optNoSkillLag;
		/// <summary>
		/// Pulls the party along in dungeons.
		/// </summary>
		public bool optPhuBanKeoDoi;
		/// <summary>
		/// Uses the F1 skill.
		/// </summary>
		public bool optSuDungF1;
		/// <summary>
		/// Predicts the training speed.
		/// </summary>
		public bool optTrainSpeed;
		/// <summary>
		/// Never rides a horse.
		/// </summary>
		public bool optKhongDungNgua;
		/// <summary>
		/// Shows or hides titles.
		/// </summary>
		public bool DanhHieuOnOff;
		/// <summary>
		/// Accepts party invitations.
		/// </summary>
		public bool DongYPhuDoi;
		/// <summary>
		/// Makes the program lighter with longer delays.
		/// </summary>
		public bool LamNheAuto;
		/// <summary>
		/// Shows the guide lines in the log.
		/// </summary>
		public bool TipHuongDan;
		/// <summary>
		/// Confirms map changes.
		/// </summary>
		public bool TuDongYChuyenCanh;
		/// <summary>
		/// Reconnects after 5 s.
		/// </summary>
		public bool TuKetNoiLai;
		/// <summary>
		/// Buys Càn Khôn Hồ.
		/// </summary>
		public bool TuMuaCKH;
		/// <summary>
		/// Closes a game disconnected for 3 minutes.
		/// </summary>
		public bool TuThoatGameDis;
		/// <summary>
		/// The saved brief infos of the characters.
		/// </summary>
		public List<string> CharInfoBriefBases = new List<string>();
	}
}
