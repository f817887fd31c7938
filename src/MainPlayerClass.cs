using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// The account's character (AutoAccount.Myself): the live values that the reading step copies
	/// from the game, and the progress fields and flags that the routines keep between calls.
	/// Stamps are times in milliseconds on frmLogin.GlobalTimer; 0 means not set.
	/// </summary>
	public class MainPlayerClass
	{
		#region Live values read from the game
		/// <summary>The character's id in the current scene; 0 until the game is read.</summary>
		public int ID;
		/// <summary>The character's lasting id, the same on every login.</summary>
		public int DatabaseID;
		/// <summary>The character's name.</summary>
		public string Name;
		/// <summary>The character's sect.</summary>
		public AllEnums.Menpais Menpai;
		/// <summary>The character's fighting role.</summary>
		public AllEnums.CharTypes CharType;
		/// <summary>The map the character is on.</summary>
		public int MapID;
		/// <summary>The character's position on the map.</summary>
		public float PosX;
		/// <summary>The character's position on the map.</summary>
		public float PosY;
		/// <summary>The character's HP in percent.</summary>
		public int HPPercent;
		/// <summary>The horse the character rides; -1 when not mounted.</summary>
		public int HorseType = -1;
		/// <summary>The action the game reports (see AllEnums.CharActionStatuses); 0 is none.</summary>
		public int ActionStatus;
		/// <summary>The character's experience.</summary>
		public long CurentExp;
		/// <summary>True while the character has a target selected.</summary>
		public bool HasTarget;
		/// <summary>The selected target, or null.</summary>
		public QuaiIndividual CurrentTarget;
		/// <summary>1 while the quest dialog is open.</summary>
		public int isQuestFrameShow;
		/// <summary>1 while a message box is shown to the character.</summary>
		public int isMessageBox_Self;
		/// <summary>1 while the game loads a scene or changes map.</summary>
		public int isSceneTrans;
		/// <summary>1 while the party follows its leader.</summary>
		public int IsPartyFollowed;
		/// <summary>1 while a bag window is open.</summary>
		public int BocShow;
		/// <summary>The id of the bag whose window is open; 0 for none.</summary>
		public int BocShowID;
		/// <summary>True when the bags are full.</summary>
		public bool FlagFullBoc;
		/// <summary>True while the game window is minimized.</summary>
		public bool IsMinimized;
		/// <summary>The kind of the current quest; 0 or less for none.</summary>
		public int NhiemVuType;
		/// <summary>The last reply code from the server; the routines clear it with ResetPacketMsg.</summary>
		public string PacketMsg;
		/// <summary>The last event code; the routines clear it with ResetEventString.</summary>
		public string EventString;
		#endregion

		#region Task toggles
		/// <summary>Mining (Khai Khoáng) is on.</summary>
		public bool IsKhaiKhoang;
		/// <summary>Farming (Trồng Trọt) is on.</summary>
		public bool IsTrongTrot;
		/// <summary>Ác Tặc is on.</summary>
		public bool IsAcTac;
		/// <summary>Ác Bá is on.</summary>
		public bool IsAcBa;
		/// <summary>Linh Thú is on.</summary>
		public bool IsLinhThu;
		/// <summary>Trừng Ác is on.</summary>
		public bool IsTrungAc;
		/// <summary>Bách Hoa Duyên is on.</summary>
		public bool isBachHoaDuyen;
		/// <summary>Luyện Kim is on.</summary>
		public bool IsLuyenKim;
		/// <summary>Xây Dựng is on.</summary>
		public bool IsXayDung;
		/// <summary>TBB is on.</summary>
		public bool IsTBB;
		/// <summary>Tụ Dương Công is on.</summary>
		public bool IsTuDuongCon;
		/// <summary>TKC is on.</summary>
		public bool IsTKC;
		/// <summary>Đào Bảo Tàng Đồ is on.</summary>
		public bool isDaoBTD;
		/// <summary>Kỳ Cuộc is on.</summary>
		public bool IsKyCuoc;
		/// <summary>PHLM is on.</summary>
		public bool IsPHLM;
		/// <summary>Qua Sơn Mê is on.</summary>
		public bool isQSM;
		/// <summary>Cầu Phúc is on.</summary>
		public bool isCauPhuc;
		/// <summary>Cầu Nguyện is on.</summary>
		public bool isCauNguyen;
		/// <summary>Đoạt Bảo Rương is on.</summary>
		public bool isDoatBaoRuong;
		/// <summary>Chế độ is on.</summary>
		public bool IsCheDo;
		/// <summary>The user's own dungeon route is on.</summary>
		public bool IsPhuBanTuyChinh;
		/// <summary>Diệt Gon (Q1) is on.</summary>
		public bool IsQ1;
		/// <summary>Trừ Hại (Q2) is on.</summary>
		public bool IsQ2;
		/// <summary>Trồng Hoa is on.</summary>
		public bool isTrongHoa;
		/// <summary>Bón Hoa is on.</summary>
		public bool isBonHoa;
		/// <summary>Thu Hoạch is on.</summary>
		public bool isThuHoach;
		/// <summary>Nhặt Tuyết is on.</summary>
		public bool isNhatTuyet;
		/// <summary>Yến Tử Ổ is on.</summary>
		public bool isYTO;
		/// <summary>Tân Thủ is on.</summary>
		public bool isTanThu;
		/// <summary>Đổi Kim Tằm Ti is on.</summary>
		public bool isDoiKimTamTi;
		/// <summary>Đổi Chí Tôn CH is on.</summary>
		public bool isDoiChiTonCH;
		/// <summary>Thử Tài Vận May is on.</summary>
		public bool isThuTaiVanMay;
		/// <summary>Thiên Long Tuệ Hồng is on.</summary>
		public bool isThienLongTueHong;
		/// <summary>Ngũ Hành Pháp Thiếp is on.</summary>
		public bool isNguHanhPhapThiep;
		/// <summary>Lô Ly Hoa is on.</summary>
		public bool isLoLyHoa;
		/// <summary>Đổi Kim Tinh Thạch is on.</summary>
		public bool isDoiKimTinhThach;
		/// <summary>Buôn Dưa Hấu is on.</summary>
		public bool isBuonDuaHau;
		/// <summary>Hủy Item Nhiệm Vụ is on.</summary>
		public bool isHuyItemNhiemVu;
		/// <summary>Đổi Thỏi Vàng is on.</summary>
		public bool isDoiThoiVang;
		/// <summary>Đổi Linh Hồn Toái Phiến is on.</summary>
		public bool isDoiLinhHonToaiPhien;
		/// <summary>Đổi Phiếu Tiền Vàng is on.</summary>
		public bool isDoiPhieuTienVang;
		/// <summary>Minh Phong Phong (PMP) is on.</summary>
		public bool isPMP;
		/// <summary>LLTB is on.</summary>
		public bool isLLTB;
		/// <summary>Thủy Lao is on.</summary>
		public bool isThuyLao;
		/// <summary>Đổi Thần Binh Phù is on.</summary>
		public bool isDoiThanBinhPhu;
		/// <summary>Nhận X2 EXP is on.</summary>
		public bool isNhanX2EXP;
		/// <summary>Thú Bí Chiến Minh is on.</summary>
		public bool isThuBiChienMinh;
		/// <summary>Nhận Lễ Bao is on.</summary>
		public bool isNhanLeBao;
		/// <summary>Nhận Bông Cầu Phúc is on.</summary>
		public bool isNhanBongCauPhuc;
		/// <summary>Hái Dưa is on.</summary>
		public bool IsHaiDua;
		/// <summary>True when the scheduler runs this character.</summary>
		public bool IsScheduled;
		/// <summary>True when Thủy Lao sells items to the NPC.</summary>
		public bool isBanDoChoNPC;
		/// <summary>True when the Ác Tặc toggle came from a hot key.</summary>
		public bool hotkeyIsAcTac;
		/// <summary>True when the PHLM toggle came from a hot key.</summary>
		public bool hotkeyIsPHLM;
		#endregion

		#region Routine progress
		/// <summary>What the character is doing for the bot.</summary>
		public AllEnums.CharStatuses Status;
		/// <summary>A second status, kept beside Status.</summary>
		public AllEnums.CharStatuses MinorStatus;
		/// <summary>A status saved to return to.</summary>
		public AllEnums.CharStatuses SavedStatus;
		/// <summary>A fight mode kept for the current task.</summary>
		public AllEnums.FightingModes TempFightMode;
		/// <summary>The step of the current quest routine.</summary>
		public int QuestStep;
		/// <summary>A sub-step of the current routine.</summary>
		public int actionFlag;
		/// <summary>A counter inside the current step.</summary>
		public int actionCounter;
		/// <summary>Times the leader called the party together.</summary>
		public int trieutapCounter;
		/// <summary>Times the character talked to the quest NPC.</summary>
		public int talkCounter;
		/// <summary>A counter of the current routine.</summary>
		public int NhiemVuCounter;
		/// <summary>A number kept by the current routine.</summary>
		public int NhiemVuInt_1;
		/// <summary>True when the current quest is done.</summary>
		public bool NhiemVuFinish;
		/// <summary>The inventory slot of the quest item; -1 for none.</summary>
		public int NhiemVuItemIndex = -1;
		/// <summary>The quest target's position.</summary>
		public int NhiemVuPosX;
		/// <summary>The quest target's position.</summary>
		public int NhiemVuPosY;
		/// <summary>The quest target's map.</summary>
		public int NhiemVuMapID;
		/// <summary>A saved copy of NhiemVuPosX.</summary>
		public int NhiemVuPosX_Save;
		/// <summary>A saved copy of NhiemVuPosY.</summary>
		public int NhiemVuPosY_Save;
		/// <summary>A saved copy of NhiemVuMapID.</summary>
		public int NhiemVuMapID_Save;
		/// <summary>The id of the quest monster or NPC; -1 for none.</summary>
		public int NhiemVuQuaiID = -1;
		/// <summary>The NPC found for the current script talk.</summary>
		public int DuaNPCID;
		/// <summary>The map the character came from; 0 or less when not known.</summary>
		public int previousMapID;
		/// <summary>Where the bot last sent the character.</summary>
		public int TargetX;
		/// <summary>Where the bot last sent the character.</summary>
		public int TargetY;
		/// <summary>True while a move across maps runs.</summary>
		public bool MoveAcrossMap;
		/// <summary>True when a long move is asked for.</summary>
		public bool MoveLongTrigger;
		/// <summary>True while a long move runs.</summary>
		public bool IsLongMove;
		/// <summary>True when moves use the game's own path finding.</summary>
		public bool UseAutoMove;
		/// <summary>The points of the route inside the dungeon map.</summary>
		public List<InMapPoint> InMapPathPoints = new List<InMapPoint>();
		/// <summary>The index of the current point in InMapPathPoints.</summary>
		public int InPathPointIndex;
		/// <summary>True when the route index must be worked out again (CalcNearPoint clears it).</summary>
		public bool indexPPcalc;
		/// <summary>The points of the route outside the dungeon.</summary>
		public List<InMapPoint> OutMapPathPoints = new List<InMapPoint>();
		/// <summary>The index of the current point in OutMapPathPoints.</summary>
		public int OutPathPointIndex;
		/// <summary>Diệt Gon step flag (0 or 1).</summary>
		public int DietGonFlag;
		/// <summary>Trừ Hại step flag (0 or 1).</summary>
		public int TruHaiFlag;
		/// <summary>True when the dungeon is ending.</summary>
		public bool PBEnding;
		/// <summary>True when one dungeon round is done.</summary>
		public bool PBxong1vong;
		/// <summary>Dungeon option A/B.</summary>
		public bool PhuBanAB;
		/// <summary>Dungeon with Linh Thú.</summary>
		public bool PhuBanLinhThu;
		/// <summary>Dungeon: follow the leader.</summary>
		public bool PhoBanTheoSau;
		/// <summary>Dungeon: entering the map.</summary>
		public bool PhoBanVaoMap;
		/// <summary>The map saved before entering the dungeon.</summary>
		public int PhoBanSavedMapID;
		/// <summary>True while monsters are near.</summary>
		public bool hasQuai;
		/// <summary>First slot used by the treasure-map routine; 0 when not worked out.</summary>
		public int SlotDC;
		/// <summary>Second slot used by the treasure-map routine; 0 when not worked out.</summary>
		public int SlotNL;
		/// <summary>Treasure maps done.</summary>
		public int btdCounter;
		/// <summary>Flower quest rounds done.</summary>
		public int haihoaCounter;
		/// <summary>Tries while picking up a bag.</summary>
		public int nhatbocCounter;
		/// <summary>Tries while opening a bag.</summary>
		public int thocbocCounter;
		/// <summary>The bag this account opened last.</summary>
		public int MyPreBocID;
		/// <summary>True when the bags and the storage are full.</summary>
		public bool FullThungRoi;
		/// <summary>True when Luyện Kim found a bag.</summary>
		public bool LuyenKimFoundBoc;
		/// <summary>True when Trừng Ác found a bag.</summary>
		public bool TrungAcFoundBoc;
		/// <summary>The flower harvest routine's data.</summary>
		public List<int> HoaThuHoachData = new List<int>();
		/// <summary>The recorded chat message.</summary>
		public string ChatRecordedMessage;
		/// <summary>Experience when experience counting started.</summary>
		public long trainExpSource;
		/// <summary>When experience counting started.</summary>
		public DateTime trainExpStamp;
		/// <summary>Time since the character last moved or reached a node (IsMoveStuck reads it).</summary>
		public Stopwatch LastPostStamp = new Stopwatch();
		#endregion

		#region Stamps
		/// <summary>Last run of the Luyện Kim or treasure-map pass.</summary>
		public long LuyenKimStamp;
		/// <summary>Last run of a dungeon pass.</summary>
		public long DiPhuBanStamp;
		/// <summary>Last quest event.</summary>
		public long EventStamp;
		/// <summary>Bag pickup waits until this time.</summary>
		public long IDLEStamp;
		/// <summary>Last bag pickup try.</summary>
		public long NhatBocStatusStamp;
		/// <summary>Start of fighting while near a bag.</summary>
		public long ThocBocDanhQuaiStamp;
		/// <summary>Last box pickup of Đoạt Bảo Rương.</summary>
		public long NhatHopBaoRuongStamp;
		/// <summary>Last action.</summary>
		public long MyLastStamp;
		/// <summary>Since when no target was found.</summary>
		public long NoTargetStamp;
		/// <summary>When the last monster died.</summary>
		public long QuaiDiedStamp;
		/// <summary>Since when no monster is left.</summary>
		public long hetquaiStamp;
		#endregion

		#region Main window state
		/// <summary>The labels shown for this character.</summary>
		public List<Label> AllLabels = new List<Label>();
		/// <summary>Show or hide game option.</summary>
		public bool cboxAnHienGame;
		/// <summary>The Bảo Rương group is open.</summary>
		public bool groupBaoRuongExpanded;
		/// <summary>The Qua Sơn Mê group is open.</summary>
		public bool groupQSMExpanded;
		/// <summary>The Mua Đồ group is open.</summary>
		public bool groupMuaDoExpanded;
		/// <summary>The Dùng Item group is open.</summary>
		public bool groupUseItemExpanded;
		/// <summary>The Yến Tử Ổ group is open.</summary>
		public bool YTOGroupExpanded;
		#endregion
	}
}
