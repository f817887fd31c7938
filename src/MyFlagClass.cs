using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The routines' own flags, counters and stamps for one account (AutoAccount.MyFlag). Stamps
	/// are times in milliseconds on frmLogin.GlobalTimer; 0 means not set.
	/// </summary>
	public class MyFlagClass
	{
		/// <summary>The fight mode saved while a fight step changes it; null when none is saved.</summary>
		public AllEnums.FightingModes? SaveFightMode;
		/// <summary>True when the scheduler asks for a task toggle.</summary>
		public bool DatLichFlag;
		/// <summary>True while the AI waits for a message box.</summary>
		public bool waitMsgBox;
		/// <summary>True when a chat message was recorded.</summary>
		public bool ChatRecorded;
		/// <summary>The names of the party members.</summary>
		public List<string> NamePartyArray = new List<string>();

		/// <summary>Bách Hoa Duyên round counter.</summary>
		public int BHDcounter;
		/// <summary>Bách Hoa Duyên quest checks.</summary>
		public int BHDCheckQuestCounter;

		/// <summary>True once the Diệt Gon quest was taken.</summary>
		public bool xonglinhQ1;
		/// <summary>True when Diệt Gon missed monsters.</summary>
		public bool sotquaiQ1;
		/// <summary>Diệt Gon goes first.</summary>
		public bool Q1UuTien;
		/// <summary>Trừ Hại goes first.</summary>
		public bool Q2UuTien;
		/// <summary>Trừ Hại boss search counter.</summary>
		public int truhaiFoundBoss;
		/// <summary>Trừ Hại route counter.</summary>
		public int Q2_ppCounter;
		/// <summary>Failed quests in a row.</summary>
		public int hongQcounter;
		/// <summary>Full-quest replies in a row.</summary>
		public int fullQCounter;
		/// <summary>The distance to the nearest monster that SearchQuai last counted.</summary>
		public int nearestQuaiDistance;

		/// <summary>Dungeon step flag.</summary>
		public int phubanFlag;
		/// <summary>Dungeon action counter.</summary>
		public int phubanActionCounter;
		/// <summary>Party action counter.</summary>
		public int dosomethingCounter;
		/// <summary>Party action flag (0 or 1).</summary>
		public int dosomethingFlag;
		/// <summary>Revive action flag.</summary>
		public int dosomethingHoisinhFlag;
		/// <summary>Yến Tử Ổ rounds done.</summary>
		public int YTOCounter;
		/// <summary>Minh Phong Phong rounds done.</summary>
		public int PMPCounter;
		/// <summary>The Minh Phong Phong menu: 402276 is "sơ chiến", the mode the code handles.</summary>
		public int menuPMP = 402276;

		/// <summary>When the quest was taken.</summary>
		public long nhanQstamp;
		/// <summary>When the quest was done.</summary>
		public long xongQstamp;
		/// <summary>When the full-quest reply came.</summary>
		public long fullQStamp;
		/// <summary>Last NPC talk.</summary>
		public long talkNPCStamp;
		/// <summary>Last action without delay.</summary>
		public long nodelayAction;
		/// <summary>Last party action.</summary>
		public long dosomethingStamp;
		/// <summary>When the Yến Tử Ổ boss fight started.</summary>
		public long MDPPlayDCTD;
		/// <summary>Last item use in the Yến Tử Ổ fight.</summary>
		public long useItemTriggerStamp;
		/// <summary>Yến Tử Ổ waits until this time.</summary>
		public long YTOxongStamp;
		/// <summary>When Tang Thổ Công was seen.</summary>
		public long seenTangThoCongStamp;
		/// <summary>A stamp kept by the current routine.</summary>
		public long tempStamp;
		/// <summary>Start of the 5 s wait between item counts in NhiemVuBachHoaDuyen.</summary>
		public long itemCheckStamp;
		/// <summary>Last flower harvest.</summary>
		public long thuhoachHoaStamp;
	}
}
