using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// One account's options (AutoAccount.Settings): the main window writes them, the routines read them.
	/// </summary>
	public class AutoSettings
	{
		#region Fighting and moving
		/// <summary>The AI mode; 0 is the default mode.</summary>
		public AllEnums.AIModes AIMode;
		/// <summary>How the account fights.</summary>
		public AllEnums.FightingModes FightMode;
		/// <summary>Fight monsters.</summary>
		public bool cboxDanhQuai;
		/// <summary>Fight only with the party key.</summary>
		public bool cboxDanhTheoKey;
		/// <summary>Fight the leader's target.</summary>
		public bool cboxDanhTheoAi;
		/// <summary>Help party members fight.</summary>
		public bool cboxDanhHoTro;
		/// <summary>Only the pet fights.</summary>
		public bool cboxOnlyPet;
		/// <summary>Follow the leader.</summary>
		public bool cboxTheoSau;
		/// <summary>Do not follow the leader.</summary>
		public bool cboxNoTheoSau;
		/// <summary>Whom to follow: 0 the party leader, 1 the named player.</summary>
		public int PTTheoSauMode;
		/// <summary>The player to follow.</summary>
		public string txtTheoSauName;
		/// <summary>Stay inside the training area.</summary>
		public bool cboxBanKinh;
		/// <summary>Centre of the training area.</summary>
		public double CenterX;
		/// <summary>Centre of the training area.</summary>
		public double CenterY;
		/// <summary>Radius of the training area.</summary>
		public int MoveRange;
		/// <summary>The training map.</summary>
		public string MapName;
		/// <summary>Gather monsters.</summary>
		public bool cboxGomQuaiKS;
		/// <summary>Return to the centre after gathering.</summary>
		public bool cboxGomXongVeTam;
		/// <summary>Gathering mode.</summary>
		public int numGomMode;
		/// <summary>PK is on.</summary>
		public bool cboxPKEnable;
		/// <summary>Use area skills.</summary>
		public bool cboxAOE;
		/// <summary>Use Cộng Sinh.</summary>
		public bool cboxCongSinh;
		/// <summary>Use Huyết Tế.</summary>
		public bool cboxHuyetTe;
		/// <summary>MP percent for a potion.</summary>
		public int numMPPercent;
		/// <summary>HP percent for a potion.</summary>
		public int numHPPercent;
		/// <summary>Pet HP percent for healing.</summary>
		public int numPetHPPercent;
		#endregion

		#region Skills and buffs
		/// <summary>Skills are on.</summary>
		public bool cboxSkillOnOff;
		/// <summary>Buff skills are on.</summary>
		public bool cboxBuffHoTroOnOff;
		/// <summary>Skills for fighting.</summary>
		public GAutoList<SkillPlayItem> SkillPlayList = new GAutoList<SkillPlayItem>();
		/// <summary>Skills for PK.</summary>
		public GAutoList<SkillPlayItem> SkillPKList = new GAutoList<SkillPlayItem>();
		/// <summary>Buff skills.</summary>
		public GAutoList<SkillPlayItem> SkillBuffList = new GAutoList<SkillPlayItem>();
		/// <summary>The skill group this account belongs to.</summary>
		public int numGroupID;
		/// <summary>Nga My buffs the party.</summary>
		public bool cboxNMBuff;
		/// <summary>Nga My buffs the listed players.</summary>
		public bool cboxNMBuffList;
		/// <summary>The players Nga My buffs (frmItemList edits it).</summary>
		public List<string> NMBuffList = new List<string>();
		/// <summary>Nga My buffs the army.</summary>
		public bool cboxNMBuffQuanDoan;
		/// <summary>Nga My buffs in PK.</summary>
		public bool cboxNMPKBuff;
		/// <summary>Nga My heals herself first.</summary>
		public bool cboxNMUutienself;
		/// <summary>Nga My picks bags first.</summary>
		public bool cboxNMUutienboc;
		/// <summary>Nga My buff setting.</summary>
		public int numNgaMyBuff;
		/// <summary>Use Phật Quang Phổ Chiếu.</summary>
		public bool usePhatQuangPhoChieu;
		/// <summary>Delay of Phật Quang Phổ Chiếu.</summary>
		public int numPhatQuangDelay;
		/// <summary>Buff the pet.</summary>
		public bool cboxBuffPet;
		/// <summary>Pet buff setting.</summary>
		public int numBuffPet;
		/// <summary>Party heal percent.</summary>
		public int numBuffPartyXH;
		/// <summary>Buff range.</summary>
		public int numBuffPhamVi;
		/// <summary>Buff the army.</summary>
		public bool cboxBuffQuanDoan;
		/// <summary>Use the pet list.</summary>
		public bool cboxPetList;
		/// <summary>The listed pets (frmItemList edits it).</summary>
		public List<string> PetList = new List<string>();
		/// <summary>The pet used for area attacks.</summary>
		public int PetAOEDBID;
		/// <summary>Name of the pet used for area attacks; empty when none.</summary>
		public string AOEPetName = "";
		#endregion

		#region Items and pickup
		/// <summary>Pick up items.</summary>
		public bool cboxTuNhatVatPham;
		/// <summary>Which items are picked.</summary>
		public AllEnums.NhatItemModes NhatItemMode;
		/// <summary>Items not picked (names or ids).</summary>
		public List<string> ListItemNhatIgnore = new List<string>();
		/// <summary>Pickup range.</summary>
		public int numBanKinhNhat;
		/// <summary>Drop items when the bags are full.</summary>
		public bool cboxVutDoKhiFull;
		/// <summary>Buy and sell by itself.</summary>
		public bool cboxTuMuaBan;
		/// <summary>Destroy the listed items.</summary>
		public bool cboItemTuHuy;
		/// <summary>Keep weapons.</summary>
		public bool cboxGiuVuKhi;
		/// <summary>Keep items from this many lines.</summary>
		public int numGiuDoDong;
		/// <summary>Keep items from this many stars.</summary>
		public int numGiuDoSao;
		/// <summary>Stop picking up when full.</summary>
		public bool cboxFullStopNhat;
		/// <summary>Go to the storage when full.</summary>
		public bool cboxFullThungVE;
		/// <summary>Storage fill limit.</summary>
		public int numFullThung;
		/// <summary>Use a return talisman.</summary>
		public bool cboxPhuVeThanh;
		/// <summary>Items used on a timer.</summary>
		public GAutoList<ItemToUse> ListItemToUse = new GAutoList<ItemToUse>();
		/// <summary>The herb filter.</summary>
		public string cboLocDuoc;
		#endregion

		#region Gathering
		/// <summary>Gather herbs.</summary>
		public bool cboxHaiDuoc;
		/// <summary>Mine.</summary>
		public bool cboxKhaiKhoang;
		/// <summary>Mine and gather herbs.</summary>
		public bool cboxKhoangDuoc;
		/// <summary>Ác Tặc A/B.</summary>
		public bool cboxATAB;
		/// <summary>Ác Tặc map.</summary>
		public int cboATMaps;
		#endregion

		#region Other options
		/// <summary>Raise the level by itself.</summary>
		public bool cboxTuUpLevel;
		/// <summary>Level to reach.</summary>
		public int numUpLevel;
		/// <summary>Enter the second password.</summary>
		public bool cboxPassCap2;
		/// <summary>The second password.</summary>
		public string txtPassCap2;
		/// <summary>Answer yes by itself.</summary>
		public bool cboxTuClickYes2;
		/// <summary>Use double experience.</summary>
		public bool cboxCanX2;
		/// <summary>Use fourfold experience.</summary>
		public bool cboxCanX4;
		/// <summary>Reset on captcha.</summary>
		public bool cboxCaptchaReset;
		/// <summary>Do not reset the hours.</summary>
		public bool cboxKhongResetGio;
		/// <summary>Sound an alert.</summary>
		public bool cboxTNAlert;
		/// <summary>Sound an alert on PK.</summary>
		public bool cboxTNAlertPK;
		/// <summary>Experience count: 0 off, 1 every 5 minutes, 2 every minute.</summary>
		public int cboTrainExpMode;
		/// <summary>Alert on private chat.</summary>
		public bool ChatAlert;
		/// <summary>Fix the forced-close error.</summary>
		public bool FixLoiCuongChe;
		/// <summary>Test game option.</summary>
		public bool menuTestGame;
		#endregion

		#region Chat
		/// <summary>Chat help.</summary>
		public bool cboxHelpChat;
		/// <summary>Chat by itself.</summary>
		public bool cboxAutoChat;
		/// <summary>Chat interval.</summary>
		public int numAutoChat;
		/// <summary>Chat text.</summary>
		public string AutoChatContent;
		/// <summary>Chat the recorded message.</summary>
		public bool cboxChatSavedMsg;
		#endregion

		#region Thương Nhân
		/// <summary>Thương Nhân runs fully by itself.</summary>
		public bool cboxTNFullAuto;
		/// <summary>Thương Nhân rounds.</summary>
		public int numTNRounds;
		/// <summary>Guild id; -1 when not set.</summary>
		public int tboxIDBang = -1;
		/// <summary>Friend id; -1 when not set.</summary>
		public int tBoxIDFriend = -1;
		/// <summary>Thương Nhân runs fast.</summary>
		public bool cboxTNChayNhanh;
		/// <summary>Fix Kết Thành.</summary>
		public bool cboxFixKetThanh;
		/// <summary>Take the trade note by itself.</summary>
		public bool cboTNTuNhanPhieu;
		/// <summary>Thương Nhân only runs.</summary>
		public bool cboxTNRunOnly;
		/// <summary>How to buy (AllEnums.TNBuyingModes).</summary>
		public int TNBuyingMode;
		/// <summary>Own price above a limit.</summary>
		public bool cboxTNMinhGiaHigher;
		/// <summary>Own price limit, in copper.</summary>
		public int txtTNMinhGiaHigher;
		/// <summary>Own item to buy.</summary>
		public int cboTNMinhItem;
		/// <summary>Friend's price above a limit.</summary>
		public bool cboxTNFriendGiaHigher;
		/// <summary>Friend's price limit, in copper.</summary>
		public int txtTNFriendGia;
		/// <summary>Friend's item to buy.</summary>
		public int cboTNFriendItem;
		#endregion

		#region Quests and dungeons
		/// <summary>What to do when Q1/Q2 are done (the combo text).</summary>
		public string cboQ12Xong = "";
		/// <summary>Diệt Gon bridge choice (the combo text).</summary>
		public string cboQ1Cau = "";
		/// <summary>Party size to wait for.</summary>
		public int numQ12ChoPT;
		/// <summary>Check party level.</summary>
		public bool cboxPTLevel;
		/// <summary>Party level or size setting.</summary>
		public int numPTLevel;
		/// <summary>Cancel the quest by itself.</summary>
		public bool cboxTuHuyNV;
		/// <summary>Party quest fails together.</summary>
		public bool cboxHongQPT;
		/// <summary>The party is weak.</summary>
		public bool PTYeu;
		/// <summary>Wait for the party.</summary>
		public bool cboxChoParty;
		/// <summary>Walk along the path points.</summary>
		public bool cboxDiTheoPP;
		/// <summary>The chosen section of the path-point file; frmMain.langNotYet when none.</summary>
		public string PathPointSection = frmMain.langNotYet;
		/// <summary>Treasure map uses the coachman.</summary>
		public bool cboxBTDXaPhu;
		/// <summary>Exit the game when Bách Hoa Duyên is done.</summary>
		public bool cboxBHDThoatKhiXong;
		/// <summary>Cancel item-gathering quests.</summary>
		public bool cboxHuyNVNhatDo;
		/// <summary>Cancel monster quests.</summary>
		public bool cboxHuyNVDanhQuai;
		/// <summary>LLTB fast menu.</summary>
		public bool cboxLLTBNhanh;
		/// <summary>Đồng Môn option.</summary>
		public bool cboxDongMon;
		/// <summary>Đoạt Bảo Rương map.</summary>
		public int cboBaoRuongMap;
		/// <summary>Đoạt Bảo Rương uses the coachman.</summary>
		public bool cboxBRXaPhu;
		/// <summary>Đoạt Bảo Rương TLC option.</summary>
		public bool cboxBRTLC;
		/// <summary>Pick up boxes.</summary>
		public bool cboxNhatHop;
		/// <summary>Take boxes.</summary>
		public bool cboxNhanHop;
		/// <summary>TKC left point.</summary>
		public int TKCLeftX;
		/// <summary>TKC left point.</summary>
		public int TKCLeftY;
		/// <summary>TKC right point.</summary>
		public int TKCRightX;
		/// <summary>TKC right point.</summary>
		public int TKCRightY;
		#endregion

		#region Dưa Hấu
		/// <summary>Dưa Hấu starts from a city.</summary>
		public bool cboDHFromCity;
		/// <summary>Dưa Hấu city: 0, 1 or 2.</summary>
		public int cboxDuaHauCity;
		/// <summary>Dưa Hấu map; -1 when none.</summary>
		public int cboxDuaHauMaps = -1;
		/// <summary>Guild city map; -1 when not set.</summary>
		public int txtDHBangID = -1;
		/// <summary>Dưa Hấu alert.</summary>
		public bool cboDHAlertTuu;
		/// <summary>Dưa Hấu takes the quest by itself.</summary>
		public bool cboDHAutoNV;
		/// <summary>Dưa Hấu picks by itself.</summary>
		public bool cboDHAutoPick;
		#endregion
	}
}
