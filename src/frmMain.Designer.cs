/*
 * The main window's controls: the menus, the account list and the log on the left, the option
 * tabs (tabDieuKhien) on the right, and the tray icon that shows the routines' balloons. Each tab
 * is a column of rows; the collapsible groups start collapsed (19 pixels high), as the
 * per-account "expanded" flags start false. Every handler of the frmMain files is wired at the end
 * of InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeDex
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// The running main window.
		/// </summary>
		public static frmMain frmMainInstance;

		/// <summary>
		/// The attached game clients, one row each (Tag = ProcessID).
		/// </summary>
		public AccountListView lvAllAccounts;
		/// <summary>
		/// The log that GA.WriteUserLog writes to.
		/// </summary>
		public RichTextBox richLog;
		/// <summary>
		/// The tray icon whose balloons report routine starts and stops.
		/// </summary>
		public NotifyIcon notifyIcon;
		/// <summary>
		/// The option tabs; tabCoBan and tabTienIch are named by the code.
		/// </summary>
		public TabControl tabDieuKhien;
		public TabPage tabCoBan, tabTienIch;

		/// <summary>
		/// Tab "Cơ bản": fight mode and area, following, the Nga Mi buffs and the pet lists.
		/// </summary>
		public RadioButton modeTUNGCON, rdioGomQuai, rdioDanhTheoKey, rdioDanhTheoAi, rdioTheoSauPT, rdioTheoSauAiDo;
		public CheckBox cboxDanhQuai, cboxBanKinh, cboxOnlyTheoKey, cboxGomQuaiKS, cboxGomXongVeTam, cboxPhuVeThanh,
			cboxDongMon, cboxOnlyPet, cboxNoTheoSau, cboxPhatQuangPhoChieu, cboxBuffPet, cboxNMBuff,
			cboxNMBuffSelectTarget, cboxNMUutienself, cboxNMUutienboc, cboxNMBuffList, cboxPetList,
			cboxNMBuffQuanDoan, cboxNMPKBuff, cboxBuffQuanDoan, cboxBuffDongDoi, cboxBuffBanThan;
		public NumericUpDown numGomMode, numNgaMyBuff, numPhatQuangDelay, numBuffPet, numBuffPartyPercent, numBuffPhamVi;
		public ComboBox cboTrainMaps;
		public TextBox txtToaDoX, txtToaDoY, txtTheoSauName;
		public Button btnQuaiKoDanh, btnListNMBuff, btnPetList;

		/// <summary>
		/// Tab "Thương nhân": the trading run.
		/// </summary>
		public CheckBox cboxTNFullAuto, cboxTNRunOnly, cboxChayNhanh, cboxTNTuNhanPhieu, cboxFixKetThanh,
			cboxTNMinhGiaHigher, cboxTNFriendGiaHigher;
		public NumericUpDown numTNRounds;
		public TextBox tboxIDBang, tboxIDFriend, txtTNMinhGiaHigher, txtTNFriendGia;
		public RadioButton rdioTNAutoMua, rdioTNTheoChiDinh;
		public Label lblTNMinhGia, lblTNFriendGia, lblTNMinhItem, lblTNFriendItem;
		public ComboBox cboTNMinhItem, cboTNFriendItem;

		/// <summary>
		/// Tab "Vật phẩm": picking up, keeping and destroying items, buying, and timed item use.
		/// </summary>
		public CheckBox cboxTuNhatVatPham, cboxFullStopNhat, cboxVutDoKhiFull, cboxGiuVuKhi, cboxTuMuaBan,
			cboxFullThungVT, cboItemTuHuy;
		public NumericUpDown numBanKinhNhat, numGiuDoDong, numGiuDoSao, numFullThung, numItemMua, numItemUse;
		public RadioButton rdioNhatHet, rdioNhatList, rdioNhatListIgnore;
		public ComboBox cboLocDuoc, cboItemMua, cboItemUse;
		public Button btnHuyNow, btnMuaNgay, btnMuaDoExpand, btnItemMuaThem, btnItemUseExpand, btnItemUse;
		public GroupBox groupMuaDo, groupItemUse;
		public ListView lvItemUse;

		/// <summary>
		/// Tab "Phục hồi - Pet": recovery thresholds and the pets for each role.
		/// </summary>
		public NumericUpDown numMPPercent, numHPPercent, numPetHPPercent;
		public CheckBox cboxCongSinh, cboxHuyetTe, cboxAOE;
		public ComboBox cboPetChien, cboPetCongSinh, cboPetHuyetTe;

		/// <summary>
		/// Tab "Kỹ năng": the play, buff and PK skill lists, Auto-PK and the group skill switch.
		/// </summary>
		public CheckBox cboxSkillOnOff, cboxBuffHoTroOnOff, cboxAutoPK;
		public ComboBox cboSkills, cboSkillBuff, cboPKSkills;
		public NumericUpDown numSkillDelay;
		public Button btnThemSkill, btnThemSkillBuff, btnThemSkillPK, btnAutoPK, btnSkills, btnSkillsOff;
		public ListView lvSkills, lvSkillBuff, lvPKSkills;

		/// <summary>
		/// Tab "Tiện ích": levelling, shutdown, level-2 password, alerts, train speed, chat and the
		/// scheduler.
		/// </summary>
		public CheckBox cboxTuUpLevel, cboxPassCap2, cboxTuClickYes, cboxCanX2, cboxCanX4, cboxCaptchaReset,
			cboxTNAlert, cboxTNAlertPK, cboxAnHienGame, cboxKhongResetGio, cboxHelpChat, cboxAutoChat,
			cboxChatSavedMsg, cboxScheduler;
		public NumericUpDown numUpLevel, numShutdownH, numShutdownM, numAutoChat;
		public TextBox txtPassCap2;
		public ComboBox cboTrainExpMode;
		public Button btnTrainExpReset, btnChatRecord, btnChatDelete, btnScheduler, btnSearchNPC, btnOpenLog, btnBuyHour;
		public GroupBox groupChat;
		public RichTextBox richChat;
		public PictureBox pictureBox2;

		/// <summary>
		/// Tab "Nhiệm vụ": the routine toggles and their options. cboxIsQ1 and cboxIsQ2 are also
		/// used by the account loop to switch between Q1 and Q2.
		/// </summary>
		public CheckBox cboxIsAcTac, cboxIsPHLM, cboxKyCuoc, cboxCauPhuc, cboxCauNguyen, cboxThuHoach, cboxNhatTuyet,
			cboxIsDoatBaoRuong, cboxNhatHop, cboxNhanHop, cboxBRXaPhu, cboxBRTLC, cboxIsYTO, cboxYTOGiaHan,
			cboxIsQ1, cboxIsQ2, cboxQ12Level, cboxPTYeu, cboxHongQPT, cboxTuHuyNV, cboxChoParty, cboxQ12AutoExtend,
			cboxPhuBanTuyChinh, cboxDiTheoPP;
		/// <summary>
		/// Tab "Nhiệm vụ": one toggle for each routine that only the account loop runs, all on
		/// cboxNhiemVu_CheckedChanged.
		/// </summary>
		public CheckBox cboxIsDaoBTD, cboxIsBachHoaDuyen, cboxIsDoiThoiVang, cboxIsDoiLinhHonToaiPhien,
			cboxIsDoiPhieuTienVang, cboxIsPMP, cboxIsLLTB, cboxIsThuyLao;
		public ComboBox cboATMaps, cboBaoRuongMap, cboQ12Xong, cboPhuBanPP;
		public Button btnDuaHauStart, btnPHLMExpand, btnQSMDiVe, btnChayLaiTuDau, btnBaoRuongExpand, btnYTOExtend, btnYTO1h,
			btnYTO3h, btnDiCanTro, btnQ12Mua1H, btnQ12Mua3H, btnCheDoSettings, btnPhuBanOpen, btnPhuBanRefresh,
			btnXepTen1;
		public GroupBox groupQSM, groupBaoRuong, groupYTO;
		public Label lblPathPoint, lblBaoRuongMap, lblPhuBanPP, lblQ123Timer;
		public NumericUpDown numQ12ChoPT, numQ12Level;
		public TextBox leftX, leftY, RightX, RightY;

		/// <summary>
		/// The menus: "Hệ thống", "Thiết lập", "Công cụ", "Đăng nhập", "Tự đăng nhập", and the
		/// account list's right-click menu.
		/// </summary>
		public ToolStripMenuItem itemSystem, nhậnGameKhóGCafeToolStripMenuItem, bậttắtLogHướngDẫnToolStripMenuItem,
			resetAutoNhânVậtĐangĐượcChọnToolStripMenuItem, resetAutokhiGặpLỗiLạToolStripMenuItem,
			mởThêmNhiềuGameToolStripMenuItem, hiệnGameBịMấtToolStripMenuItem, xóaBảngHashToolStripMenuItem,
			buyHoursBlockToolStripMenuItem, kíchHoạtThẻTặngToolStripMenuItem;
		public ToolStripMenuItem thiếtLậpToolStripMenuItem, dùngKinhMạchNghịchHànhToolStripMenuItem,
			phụBảnKéoĐộiToolStripMenuItem, chốngLagKhiĐánhSkillToolStripMenuItem, đổiMụcTiêuNhanhToolStripMenuItem,
			sửDụngSkillF1ToolStripMenuItem, xếpSkillTheoTênToolStripMenuItem, làmNhẹAutotăngDelayToolStripMenuItem,
			tựĐồngÝPhùTổĐộiToolStripMenuItem, tựKếtNốiLạiSau5sToolStripMenuItem, thoátGameKhiBịDis3pToolStripMenuItem,
			tựMuaCànKhônHồToolStripMenuItem, tựBấmĐồngÝChuyểnCảnhToolStripMenuItem, báoChatMậtToolStripMenuItem,
			fixLỗiCưỡngChếVNGToolStripMenuItem, testGameToolStripMenuItem, timeẨnGameToolStripMenuItem,
			dựĐoánTốcĐộTrainToolStripMenuItem, khôngDùngNgựaToolStripMenuItem;
		public ToolStripMenuItem côngCụToolStripMenuItem, ẩnHiệnDanhHiệuToolStripMenuItem, autoPKToolStripMenuItem,
			làmMớiPathpointsToolStripMenuItem, phímTắtToolStripMenuItem1, tốcĐộTrainToolStripMenuItem;
		public ToolStripMenuItem đăngNhậpToolStripMenuItem, quảnLýProfileToolStripMenuItem,
			đăngNhập3TàiKhoảnToolStripMenuItem, đặgNhập6TàiKhoảnToolStripMenuItem, đăngNhập9TàiKhoảnToolStripMenuItem,
			đăngNhậpTấtCảToolStripMenuItem, nhânVậtToolStripMenuItem, nhânVậtToolStripMenuItem1,
			nhânVậtToolStripMenuItem2, tấtCảmáyCựcMạnhToolStripMenuItem;
		public ToolStripMenuItem tựĐăngNhậpToolStripMenuItem, mởThêmGameKhiĐăngNhậpToolStripMenuItem,
			dừngGLoginNgayLậpTứcToolStripMenuItem;
		public ToolStripMenuItem resetAutoTrênNhânVậtĐangChọnToolStripMenuItem, mờiĐộiTấtCảToolStripMenuItem,
			triệuTậpĐồngĐộiToolStripMenuItem, triệuTậpCảNhómToolStripMenuItem, lênBãiToolStripMenuItem,
			hồiSứcLênBãiToolStripMenuItem, hồiSứcMuaBánToolStripMenuItem, chạyThươngNhânToolStripMenuItem,
			buộcĐiTheoKeyToolStripMenuItem;

		public frmMain()
		{
			InitializeComponent();
			frmMainInstance = this;
			StartAttachTimer();
		}

		/// <summary>
		/// Also disposes the tray icon, so it leaves the tray with the window (Mono does not put it
		/// in a container, and its finalizer fails once the display is closed).
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				notifyIcon.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			SuspendLayout();

			// Menus. The items whose handlers flip Checked themselves keep CheckOnClick off.
			MenuStrip menuStrip = new MenuStrip();
			itemSystem = NewMenu(menuStrip.Items, "itemSystem", "Hệ thống");
			nhậnGameKhóGCafeToolStripMenuItem = NewMenu(itemSystem.DropDownItems, "nhậnGameKhóGCafeToolStripMenuItem", "Nhận game khóa (GCafe)");
			bậttắtLogHướngDẫnToolStripMenuItem = NewMenu(itemSystem.DropDownItems, "bậttắtLogHướngDẫnToolStripMenuItem", "Bật/tắt log hướng dẫn");
			resetAutoNhânVậtĐangĐượcChọnToolStripMenuItem = NewMenu(itemSystem.DropDownItems, "resetAutoNhânVậtĐangĐượcChọnToolStripMenuItem", "Reset auto nhân vật đang được chọn");
			resetAutokhiGặpLỗiLạToolStripMenuItem = NewMenu(itemSystem.DropDownItems, "resetAutokhiGặpLỗiLạToolStripMenuItem", "Reset auto (khi gặp lỗi lạ)");
			mởThêmNhiềuGameToolStripMenuItem = NewMenu(itemSystem.DropDownItems, "mởThêmNhiềuGameToolStripMenuItem", "Mở thêm nhiều game...");
			hiệnGameBịMấtToolStripMenuItem = NewMenu(itemSystem.DropDownItems, "hiệnGameBịMấtToolStripMenuItem", "Hiện game bị mất");
			xóaBảngHashToolStripMenuItem = NewMenu(itemSystem.DropDownItems, "xóaBảngHashToolStripMenuItem", "Xóa bảng hash");
			buyHoursBlockToolStripMenuItem = NewMenu(itemSystem.DropDownItems, "buyHoursBlockToolStripMenuItem", "Mua giờ...");
			kíchHoạtThẻTặngToolStripMenuItem = NewMenu(itemSystem.DropDownItems, "kíchHoạtThẻTặngToolStripMenuItem", "Kích hoạt thẻ tặng...");

			thiếtLậpToolStripMenuItem = NewMenu(menuStrip.Items, "thiếtLậpToolStripMenuItem", "Thiết lập");
			dùngKinhMạchNghịchHànhToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "dùngKinhMạchNghịchHànhToolStripMenuItem", "Dùng Kinh Mạch Nghịch Hành");
			phụBảnKéoĐộiToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "phụBảnKéoĐộiToolStripMenuItem", "Phụ bản kéo đội");
			chốngLagKhiĐánhSkillToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "chốngLagKhiĐánhSkillToolStripMenuItem", "Chống lag khi đánh skill");
			đổiMụcTiêuNhanhToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "đổiMụcTiêuNhanhToolStripMenuItem", "Đổi mục tiêu nhanh");
			sửDụngSkillF1ToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "sửDụngSkillF1ToolStripMenuItem", "Sử dụng skill F1");
			xếpSkillTheoTênToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "xếpSkillTheoTênToolStripMenuItem", "Xếp skill theo tên");
			làmNhẹAutotăngDelayToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "làmNhẹAutotăngDelayToolStripMenuItem", "Làm nhẹ auto (tăng delay)");
			tựĐồngÝPhùTổĐộiToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "tựĐồngÝPhùTổĐộiToolStripMenuItem", "Tự đồng ý phù tổ đội");
			tựKếtNốiLạiSau5sToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "tựKếtNốiLạiSau5sToolStripMenuItem", "Tự kết nối lại sau 5s");
			thoátGameKhiBịDis3pToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "thoátGameKhiBịDis3pToolStripMenuItem", "Thoát game khi bị mất kết nối 3 phút");
			tựMuaCànKhônHồToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "tựMuaCànKhônHồToolStripMenuItem", "Tự mua Càn Khôn Hồ");
			tựBấmĐồngÝChuyểnCảnhToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "tựBấmĐồngÝChuyểnCảnhToolStripMenuItem", "Tự bấm đồng ý chuyển cảnh");
			báoChatMậtToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "báoChatMậtToolStripMenuItem", "Báo chat mật");
			fixLỗiCưỡngChếVNGToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "fixLỗiCưỡngChếVNGToolStripMenuItem", "Sửa lỗi cưỡng chế VNG");
			testGameToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "testGameToolStripMenuItem", "Thử game");
			timeẨnGameToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "timeẨnGameToolStripMenuItem", "Thời gian ẩn game");
			dựĐoánTốcĐộTrainToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "dựĐoánTốcĐộTrainToolStripMenuItem", "Dự đoán tốc độ train");
			khôngDùngNgựaToolStripMenuItem = NewMenu(thiếtLậpToolStripMenuItem.DropDownItems, "khôngDùngNgựaToolStripMenuItem", "Không dùng ngựa");

			côngCụToolStripMenuItem = NewMenu(menuStrip.Items, "côngCụToolStripMenuItem", "Công cụ");
			ẩnHiệnDanhHiệuToolStripMenuItem = NewMenu(côngCụToolStripMenuItem.DropDownItems, "ẩnHiệnDanhHiệuToolStripMenuItem", "Ẩn/hiện danh hiệu");
			autoPKToolStripMenuItem = NewMenu(côngCụToolStripMenuItem.DropDownItems, "autoPKToolStripMenuItem", "Auto PK...");
			làmMớiPathpointsToolStripMenuItem = NewMenu(côngCụToolStripMenuItem.DropDownItems, "làmMớiPathpointsToolStripMenuItem", "Làm mới pathpoints");
			phímTắtToolStripMenuItem1 = NewMenu(côngCụToolStripMenuItem.DropDownItems, "phímTắtToolStripMenuItem1", "Phím tắt...");
			tốcĐộTrainToolStripMenuItem = NewMenu(côngCụToolStripMenuItem.DropDownItems, "tốcĐộTrainToolStripMenuItem", "Tốc độ train");

			đăngNhậpToolStripMenuItem = NewMenu(menuStrip.Items, "đăngNhậpToolStripMenuItem", "Đăng nhập");
			quảnLýProfileToolStripMenuItem = NewMenu(đăngNhậpToolStripMenuItem.DropDownItems, "quảnLýProfileToolStripMenuItem", "Quản lý profile...");
			đăngNhập3TàiKhoảnToolStripMenuItem = NewMenu(đăngNhậpToolStripMenuItem.DropDownItems, "đăngNhập3TàiKhoảnToolStripMenuItem", "Đăng nhập 3 tài khoản");
			đặgNhập6TàiKhoảnToolStripMenuItem = NewMenu(đăngNhậpToolStripMenuItem.DropDownItems, "đặgNhập6TàiKhoảnToolStripMenuItem", "Đăng nhập 6 tài khoản");
			đăngNhập9TàiKhoảnToolStripMenuItem = NewMenu(đăngNhậpToolStripMenuItem.DropDownItems, "đăngNhập9TàiKhoảnToolStripMenuItem", "Đăng nhập 9 tài khoản");
			đăngNhậpTấtCảToolStripMenuItem = NewMenu(đăngNhậpToolStripMenuItem.DropDownItems, "đăngNhậpTấtCảToolStripMenuItem", "Đăng nhập tất cả");
			ToolStripMenuItem cungLuc = NewMenu(đăngNhậpToolStripMenuItem.DropDownItems, "đăngNhậpCùngLúcToolStripMenuItem", "Số nhân vật đăng nhập cùng lúc");
			nhânVậtToolStripMenuItem = NewMenu(cungLuc.DropDownItems, "nhânVậtToolStripMenuItem", "1 nhân vật");
			nhânVậtToolStripMenuItem1 = NewMenu(cungLuc.DropDownItems, "nhânVậtToolStripMenuItem1", "2 nhân vật");
			nhânVậtToolStripMenuItem2 = NewMenu(cungLuc.DropDownItems, "nhânVậtToolStripMenuItem2", "4 nhân vật");
			tấtCảmáyCựcMạnhToolStripMenuItem = NewMenu(cungLuc.DropDownItems, "tấtCảmáyCựcMạnhToolStripMenuItem", "Tất cả (máy cực mạnh)");

			// Exactly two fixed items: the profile items are added after them on opening.
			tựĐăngNhậpToolStripMenuItem = NewMenu(menuStrip.Items, "tựĐăngNhậpToolStripMenuItem", "Tự đăng nhập");
			mởThêmGameKhiĐăngNhậpToolStripMenuItem = NewMenu(tựĐăngNhậpToolStripMenuItem.DropDownItems, "mởThêmGameKhiĐăngNhậpToolStripMenuItem", "Mở thêm game khi đăng nhập");
			dừngGLoginNgayLậpTứcToolStripMenuItem = NewMenu(tựĐăngNhậpToolStripMenuItem.DropDownItems, "dừngGLoginNgayLậpTứcToolStripMenuItem", "Dừng đăng nhập ngay lập tức");

			ContextMenuStrip accountMenu = new ContextMenuStrip();
			resetAutoTrênNhânVậtĐangChọnToolStripMenuItem = NewMenu(accountMenu.Items, "resetAutoTrênNhânVậtĐangChọnToolStripMenuItem", "Reset auto trên nhân vật đang chọn");
			mờiĐộiTấtCảToolStripMenuItem = NewMenu(accountMenu.Items, "mờiĐộiTấtCảToolStripMenuItem", "Mời đội tất cả");
			triệuTậpĐồngĐộiToolStripMenuItem = NewMenu(accountMenu.Items, "triệuTậpĐồngĐộiToolStripMenuItem", "Triệu tập đồng đội");
			triệuTậpCảNhómToolStripMenuItem = NewMenu(accountMenu.Items, "triệuTậpCảNhómToolStripMenuItem", "Triệu tập cả nhóm");
			lênBãiToolStripMenuItem = NewMenu(accountMenu.Items, "lênBãiToolStripMenuItem", "Lên bãi");
			hồiSứcLênBãiToolStripMenuItem = NewMenu(accountMenu.Items, "hồiSứcLênBãiToolStripMenuItem", "Hồi sức rồi lên bãi");
			hồiSứcMuaBánToolStripMenuItem = NewMenu(accountMenu.Items, "hồiSứcMuaBánToolStripMenuItem", "Hồi sức, mua bán");
			chạyThươngNhânToolStripMenuItem = NewMenu(accountMenu.Items, "chạyThươngNhânToolStripMenuItem", "Chạy thương nhân");
			buộcĐiTheoKeyToolStripMenuItem = NewMenu(accountMenu.Items, "buộcĐiTheoKeyToolStripMenuItem", "Buộc đi theo key");

			// The account list and the log on the left.
			lvAllAccounts = new AccountListView();
			lvAllAccounts.Name = "lvAllAccounts";
			lvAllAccounts.Dock = DockStyle.Left;
			lvAllAccounts.Width = 240;
			lvAllAccounts.View = View.Details;
			lvAllAccounts.FullRowSelect = true;
			lvAllAccounts.HideSelection = false;
			lvAllAccounts.Columns.Add("Nhân vật", 220);
			lvAllAccounts.ContextMenuStrip = accountMenu;

			richLog = new RichTextBox();
			richLog.Name = "richLog";
			richLog.Dock = DockStyle.Bottom;
			richLog.Height = 130;
			richLog.ReadOnly = true;

			notifyIcon = new NotifyIcon();
			notifyIcon.Icon = SystemIcons.Application;
			notifyIcon.Text = "SydeDex";
			notifyIcon.Visible = true;

			tabDieuKhien = new TabControl();
			tabDieuKhien.Name = "tabDieuKhien";
			tabDieuKhien.Dock = DockStyle.Fill;

			// Tab "Cơ bản".
			tabCoBan = new TabPage();
			FlowLayoutPanel page = AddPage(tabCoBan, "tabCoBan", "Cơ bản");
			modeTUNGCON = NewRadio("modeTUNGCON", "Từng con");
			rdioGomQuai = NewRadio("rdioGomQuai", "Gom quái");
			rdioDanhTheoKey = NewRadio("rdioDanhTheoKey", "Đánh theo key");
			rdioDanhTheoAi = NewRadio("rdioDanhTheoAi", "Đánh theo AI");
			AddRow(page, NewLabel(null, "Chế độ đánh:"), modeTUNGCON, rdioGomQuai, rdioDanhTheoKey, rdioDanhTheoAi);
			cboxDanhQuai = NewCheckBox("cboxDanhQuai", "Đánh quái");
			cboxBanKinh = NewCheckBox("cboxBanKinh", "Trong bán kính");
			cboxOnlyTheoKey = NewCheckBox("cboxOnlyTheoKey", "Chỉ đánh theo key");
			cboxGomQuaiKS = NewCheckBox("cboxGomQuaiKS", "Gom quái (KS)");
			cboxGomXongVeTam = NewCheckBox("cboxGomXongVeTam", "Gom xong về tâm");
			numGomMode = NewNumber("numGomMode", 0, 1000000);
			AddRow(page, cboxDanhQuai, cboxBanKinh, cboxOnlyTheoKey, cboxGomQuaiKS, cboxGomXongVeTam, NewLabel(null, "Gom:"), numGomMode);
			cboTrainMaps = NewCombo("cboTrainMaps", 160, false);
			txtToaDoX = NewText("txtToaDoX", 60);
			txtToaDoY = NewText("txtToaDoY", 60);
			btnQuaiKoDanh = NewButton("btnQuaiKoDanh", "Quái không đánh...");
			AddRow(page, NewLabel(null, "Bản đồ:"), cboTrainMaps, NewLabel(null, "Tâm X:"), txtToaDoX, NewLabel(null, "Y:"), txtToaDoY, btnQuaiKoDanh);
			cboxPhuVeThanh = NewCheckBox("cboxPhuVeThanh", "Dùng phù về thành");
			cboxDongMon = NewCheckBox("cboxDongMon", "Đồng môn");
			cboxOnlyPet = NewCheckBox("cboxOnlyPet", "Chỉ pet đánh");
			AddRow(page, cboxPhuVeThanh, cboxDongMon, cboxOnlyPet);
			cboxNoTheoSau = NewCheckBox("cboxNoTheoSau", "Không theo sau");
			rdioTheoSauPT = NewRadio("rdioTheoSauPT", "Theo sau đội");
			rdioTheoSauAiDo = NewRadio("rdioTheoSauAiDo", "Theo sau người:");
			txtTheoSauName = NewText("txtTheoSauName", 140);
			AddRow(page, cboxNoTheoSau, rdioTheoSauPT, rdioTheoSauAiDo, txtTheoSauName);
			numNgaMyBuff = NewNumber("numNgaMyBuff", 0, 1000000);
			cboxPhatQuangPhoChieu = NewCheckBox("cboxPhatQuangPhoChieu", "Phật Quang Phổ Chiếu, mỗi");
			numPhatQuangDelay = NewNumber("numPhatQuangDelay", 0, 1000000);
			cboxBuffPet = NewCheckBox("cboxBuffPet", "Buff pet");
			numBuffPet = NewNumber("numBuffPet", 0, 1000000);
			AddRow(page, NewLabel(null, "Nga Mi buff:"), numNgaMyBuff, cboxPhatQuangPhoChieu, numPhatQuangDelay, cboxBuffPet, numBuffPet);
			cboxNMBuff = NewCheckBox("cboxNMBuff", "Buff");
			cboxNMBuffSelectTarget = NewCheckBox("cboxNMBuffSelectTarget", "Chọn mục tiêu khi buff");
			cboxNMUutienself = NewCheckBox("cboxNMUutienself", "Ưu tiên bản thân");
			cboxNMUutienboc = NewCheckBox("cboxNMUutienboc", "Ưu tiên bọc");
			AddRow(page, cboxNMBuff, cboxNMBuffSelectTarget, cboxNMUutienself, cboxNMUutienboc);
			cboxNMBuffList = NewCheckBox("cboxNMBuffList", "Buff theo danh sách");
			btnListNMBuff = NewButton("btnListNMBuff", "Danh sách buff...");
			cboxPetList = NewCheckBox("cboxPetList", "Theo danh sách pet");
			btnPetList = NewButton("btnPetList", "Danh sách pet...");
			AddRow(page, cboxNMBuffList, btnListNMBuff, cboxPetList, btnPetList);
			cboxNMBuffQuanDoan = NewCheckBox("cboxNMBuffQuanDoan", "Nga Mi buff quân đoàn");
			numBuffPartyPercent = NewNumber("numBuffPartyPercent", 0, 1000000);
			numBuffPhamVi = NewNumber("numBuffPhamVi", 0, 1000000);
			AddRow(page, cboxNMBuffQuanDoan, NewLabel(null, "Máu đội:"), numBuffPartyPercent, NewLabel(null, "Phạm vi:"), numBuffPhamVi);
			cboxNMPKBuff = NewCheckBox("cboxNMPKBuff", "Buff khi PK");
			cboxBuffQuanDoan = NewCheckBox("cboxBuffQuanDoan", "Buff quân đoàn");
			cboxBuffDongDoi = NewCheckBox("cboxBuffDongDoi", "Buff đồng đội");
			cboxBuffBanThan = NewCheckBox("cboxBuffBanThan", "Buff bản thân");
			AddRow(page, cboxNMPKBuff, cboxBuffQuanDoan, cboxBuffDongDoi, cboxBuffBanThan);

			// Tab "Thương nhân".
			page = AddPage(new TabPage(), "tabThuongNhan", "Thương nhân");
			cboxTNFullAuto = NewCheckBox("cboxTNFullAuto", "Tự động cả vòng");
			numTNRounds = NewNumber("numTNRounds", 0, 1000000);
			cboxTNRunOnly = NewCheckBox("cboxTNRunOnly", "Chỉ chạy");
			cboxChayNhanh = NewCheckBox("cboxChayNhanh", "Chạy nhanh");
			cboxTNTuNhanPhieu = NewCheckBox("cboxTNTuNhanPhieu", "Tự nhận phiếu");
			cboxFixKetThanh = NewCheckBox("cboxFixKetThanh", "Sửa kẹt thành");
			AddRow(page, cboxTNFullAuto, NewLabel(null, "Số vòng:"), numTNRounds, cboxTNRunOnly, cboxChayNhanh, cboxTNTuNhanPhieu, cboxFixKetThanh);
			tboxIDBang = NewText("tboxIDBang", 80);
			tboxIDFriend = NewText("tboxIDFriend", 80);
			AddRow(page, NewLabel(null, "ID bang:"), tboxIDBang, NewLabel(null, "ID bang bạn:"), tboxIDFriend);
			rdioTNAutoMua = NewRadio("rdioTNAutoMua", "Tự mua theo giá");
			rdioTNTheoChiDinh = NewRadio("rdioTNTheoChiDinh", "Mua theo chỉ định");
			AddRow(page, rdioTNAutoMua, rdioTNTheoChiDinh);
			cboxTNMinhGiaHigher = NewCheckBox("cboxTNMinhGiaHigher", "Giá mình cao hơn:");
			txtTNMinhGiaHigher = NewText("txtTNMinhGiaHigher", 80);
			lblTNMinhGia = NewLabel("lblTNMinhGia", "");
			lblTNMinhItem = NewLabel("lblTNMinhItem", "Hàng:");
			cboTNMinhItem = NewCombo("cboTNMinhItem", 160, false);
			AddRow(page, cboxTNMinhGiaHigher, txtTNMinhGiaHigher, lblTNMinhGia, lblTNMinhItem, cboTNMinhItem);
			cboxTNFriendGiaHigher = NewCheckBox("cboxTNFriendGiaHigher", "Giá bạn cao hơn:");
			txtTNFriendGia = NewText("txtTNFriendGia", 80);
			lblTNFriendGia = NewLabel("lblTNFriendGia", "");
			lblTNFriendItem = NewLabel("lblTNFriendItem", "Hàng:");
			cboTNFriendItem = NewCombo("cboTNFriendItem", 160, false);
			AddRow(page, cboxTNFriendGiaHigher, txtTNFriendGia, lblTNFriendGia, lblTNFriendItem, cboTNFriendItem);

			// Tab "Vật phẩm".
			page = AddPage(new TabPage(), "tabVatPham", "Vật phẩm");
			cboxTuNhatVatPham = NewCheckBox("cboxTuNhatVatPham", "Tự nhặt vật phẩm");
			numBanKinhNhat = NewNumber("numBanKinhNhat", 0, 1000000);
			cboxFullStopNhat = NewCheckBox("cboxFullStopNhat", "Đầy túi thì ngừng nhặt");
			AddRow(page, cboxTuNhatVatPham, NewLabel(null, "Bán kính nhặt:"), numBanKinhNhat, cboxFullStopNhat);
			rdioNhatHet = NewRadio("rdioNhatHet", "Nhặt hết");
			rdioNhatList = NewRadio("rdioNhatList", "Nhặt theo danh sách");
			rdioNhatListIgnore = NewRadio("rdioNhatListIgnore", "Nhặt trừ danh sách");
			AddRow(page, rdioNhatHet, rdioNhatList, rdioNhatListIgnore);
			cboxVutDoKhiFull = NewCheckBox("cboxVutDoKhiFull", "Vứt đồ khi đầy túi");
			numGiuDoDong = NewNumber("numGiuDoDong", 0, 1000000);
			numGiuDoSao = NewNumber("numGiuDoSao", 0, 1000000);
			cboxGiuVuKhi = NewCheckBox("cboxGiuVuKhi", "Giữ vũ khí");
			AddRow(page, cboxVutDoKhiFull, NewLabel(null, "Giữ đồ từ dòng:"), numGiuDoDong, NewLabel(null, "sao:"), numGiuDoSao, cboxGiuVuKhi);
			cboxTuMuaBan = NewCheckBox("cboxTuMuaBan", "Tự mua bán");
			cboxFullThungVT = NewCheckBox("cboxFullThungVT", "Về thành khi số ô trống còn");
			numFullThung = NewNumber("numFullThung", 0, 1000000);
			AddRow(page, cboxTuMuaBan, cboxFullThungVT, numFullThung);
			cboItemTuHuy = NewCheckBox("cboItemTuHuy", "Tự hủy vật phẩm");
			btnHuyNow = NewButton("btnHuyNow", "Hủy ngay");
			cboLocDuoc = NewCombo("cboLocDuoc", 160, false);
			btnMuaNgay = NewButton("btnMuaNgay", "Mua ngay");
			AddRow(page, cboItemTuHuy, btnHuyNow, NewLabel(null, "Lọc dược:"), cboLocDuoc, btnMuaNgay);
			btnMuaDoExpand = NewExpandButton("btnMuaDoExpand");
			cboItemMua = NewCombo("cboItemMua", 200, false);
			numItemMua = NewNumber("numItemMua", 0, 1000000);
			btnItemMuaThem = NewButton("btnItemMuaThem", "Thêm");
			groupMuaDo = NewGroup("groupMuaDo", "Mua đồ", btnMuaDoExpand, cboItemMua, numItemMua, btnItemMuaThem);
			page.Controls.Add(groupMuaDo);
			btnItemUseExpand = NewExpandButton("btnItemUseExpand");
			cboItemUse = NewCombo("cboItemUse", 200, true);
			numItemUse = NewNumber("numItemUse", 0, 1000000);
			btnItemUse = NewButton("btnItemUse", "Thêm / sửa (0 giây = xóa)");
			lvItemUse = NewListView("lvItemUse", false, "Vật phẩm", "Giây");
			groupItemUse = NewGroup("groupItemUse", "Dùng vật phẩm", btnItemUseExpand, cboItemUse, numItemUse, btnItemUse, lvItemUse);
			page.Controls.Add(groupItemUse);

			// Tab "Phục hồi - Pet".
			page = AddPage(new TabPage(), "tabPhucHoiPet", "Phục hồi - Pet");
			numMPPercent = NewNumber("numMPPercent", 0, 100);
			numHPPercent = NewNumber("numHPPercent", 0, 100);
			numPetHPPercent = NewNumber("numPetHPPercent", 0, 100);
			AddRow(page, NewLabel(null, "MP (%):"), numMPPercent, NewLabel(null, "HP (%):"), numHPPercent, NewLabel(null, "HP pet (%):"), numPetHPPercent);
			cboPetChien = NewCombo("cboPetChien", 200, true);
			AddRow(page, NewLabel(null, "Pet chiến:"), cboPetChien);
			cboxCongSinh = NewCheckBox("cboxCongSinh", "Cộng sinh:");
			cboPetCongSinh = NewCombo("cboPetCongSinh", 200, true);
			AddRow(page, cboxCongSinh, cboPetCongSinh);
			cboxHuyetTe = NewCheckBox("cboxHuyetTe", "Huyết tế:");
			cboPetHuyetTe = NewCombo("cboPetHuyetTe", 200, true);
			AddRow(page, cboxHuyetTe, cboPetHuyetTe);
			cboxAOE = NewCheckBox("cboxAOE", "Pet đánh lan");
			AddRow(page, cboxAOE);

			// Tab "Kỹ năng". Delete removes the selected skill row, a double click edits its delay.
			page = AddPage(new TabPage(), "tabKyNang", "Kỹ năng");
			cboxSkillOnOff = NewCheckBox("cboxSkillOnOff", "Dùng skill");
			cboSkills = NewCombo("cboSkills", 220, false);
			numSkillDelay = NewNumber("numSkillDelay", 0, 1000000);
			btnThemSkill = NewButton("btnThemSkill", "Thêm");
			AddRow(page, cboxSkillOnOff, cboSkills, NewLabel(null, "Delay (giây):"), numSkillDelay, btnThemSkill);
			lvSkills = NewListView("lvSkills", true, "Skill", "Delay (giây)");
			page.Controls.Add(lvSkills);
			cboxBuffHoTroOnOff = NewCheckBox("cboxBuffHoTroOnOff", "Buff hỗ trợ");
			cboSkillBuff = NewCombo("cboSkillBuff", 220, false);
			btnThemSkillBuff = NewButton("btnThemSkillBuff", "Thêm");
			AddRow(page, cboxBuffHoTroOnOff, cboSkillBuff, btnThemSkillBuff);
			lvSkillBuff = NewListView("lvSkillBuff", true, "Skill", "Delay (giây)");
			page.Controls.Add(lvSkillBuff);
			cboPKSkills = NewCombo("cboPKSkills", 220, false);
			cboxAutoPK = NewCheckBox("cboxAutoPK", "Auto PK");
			btnAutoPK = NewButton("btnAutoPK", "Auto PK...");
			btnThemSkillPK = NewButton("btnThemSkillPK", "Thêm");
			AddRow(page, NewLabel(null, "Skill PK:"), cboPKSkills, btnThemSkillPK, cboxAutoPK, btnAutoPK);
			lvPKSkills = NewListView("lvPKSkills", true, "Skill", "Delay (giây)");
			page.Controls.Add(lvPKSkills);
			btnSkills = NewButton("btnSkills", "Bật skill cả nhóm");
			btnSkillsOff = NewButton("btnSkillsOff", "Tắt skill cả nhóm");
			AddRow(page, btnSkills, btnSkillsOff);

			// Tab "Tiện ích".
			tabTienIch = new TabPage();
			page = AddPage(tabTienIch, "tabTienIch", "Tiện ích");
			cboxTuUpLevel = NewCheckBox("cboxTuUpLevel", "Tự lên cấp đến:");
			numUpLevel = NewNumber("numUpLevel", 0, 1000000);
			numShutdownH = NewNumber("numShutdownH", 0, 23);
			numShutdownM = NewNumber("numShutdownM", 0, 59);
			AddRow(page, cboxTuUpLevel, numUpLevel, NewLabel(null, "Tắt máy lúc:"), numShutdownH, NewLabel(null, "giờ"), numShutdownM, NewLabel(null, "phút"));
			cboxPassCap2 = NewCheckBox("cboxPassCap2", "Mật khẩu cấp 2:");
			txtPassCap2 = NewText("txtPassCap2", 120);
			txtPassCap2.PasswordChar = '*';
			AddRow(page, cboxPassCap2, txtPassCap2);
			cboxTuClickYes = NewCheckBox("cboxTuClickYes", "Tự bấm đồng ý");
			cboxCanX2 = NewCheckBox("cboxCanX2", "Cần x2");
			cboxCanX4 = NewCheckBox("cboxCanX4", "Cần x4");
			cboxCaptchaReset = NewCheckBox("cboxCaptchaReset", "Reset khi có captcha");
			AddRow(page, cboxTuClickYes, cboxCanX2, cboxCanX4, cboxCaptchaReset);
			cboxTNAlert = NewCheckBox("cboxTNAlert", "Báo động");
			cboxTNAlertPK = NewCheckBox("cboxTNAlertPK", "Báo động khi bị PK");
			cboxAnHienGame = NewCheckBox("cboxAnHienGame", "Ẩn game");
			cboxKhongResetGio = NewCheckBox("cboxKhongResetGio", "Không reset giờ");
			AddRow(page, cboxTNAlert, cboxTNAlertPK, cboxAnHienGame, cboxKhongResetGio);
			cboTrainExpMode = NewCombo("cboTrainExpMode", 160, true);
			cboTrainExpMode.Items.AddRange(new object[] { "Không tính", langTimeby5Mins, langTimeby1Min });
			btnTrainExpReset = NewButton("btnTrainExpReset", "Tính lại");
			AddRow(page, NewLabel(null, "Tốc độ train:"), cboTrainExpMode, btnTrainExpReset);
			cboxHelpChat = NewCheckBox("cboxHelpChat", "Chat giúp");
			cboxAutoChat = NewCheckBox("cboxAutoChat", "Tự chat, mỗi (giây):");
			numAutoChat = NewNumber("numAutoChat", 0, 1000000);
			cboxChatSavedMsg = NewCheckBox("cboxChatSavedMsg", "Chat tin đã ghi");
			btnChatRecord = NewButton("btnChatRecord", "Ghi tin");
			btnChatDelete = NewButton("btnChatDelete", "Xóa tin đã ghi");
			richChat = new RichTextBox();
			richChat.Name = "richChat";
			richChat.Size = new Size(560, 60);
			groupChat = new GroupBox();
			groupChat.Name = "groupChat";
			groupChat.Text = "Chat";
			groupChat.Size = new Size(600, 130);
			FlowLayoutPanel chat = new FlowLayoutPanel();
			chat.Dock = DockStyle.Fill;
			chat.Controls.AddRange(new Control[] { cboxHelpChat, cboxAutoChat, numAutoChat, cboxChatSavedMsg, btnChatRecord, btnChatDelete, richChat });
			groupChat.Controls.Add(chat);
			page.Controls.Add(groupChat);
			btnScheduler = NewButton("btnScheduler", "Hẹn giờ...");
			cboxScheduler = NewCheckBox("cboxScheduler", "Bật hẹn giờ");
			btnSearchNPC = NewButton("btnSearchNPC", "Hiện cửa sổ game");
			btnOpenLog = NewButton("btnOpenLog", "Mở log");
			btnBuyHour = NewButton("btnBuyHour", "Mua giờ...");
			pictureBox2 = new PictureBox();
			pictureBox2.Name = "pictureBox2";
			pictureBox2.Size = new Size(16, 16);
			AddRow(page, btnScheduler, cboxScheduler, btnSearchNPC, btnOpenLog, btnBuyHour, pictureBox2);

			// Tab "Nhiệm vụ".
			page = AddPage(new TabPage(), "tabNhiemVu", "Nhiệm vụ");
			cboxIsAcTac = NewCheckBox("cboxIsAcTac", "Ác Tặc, bản đồ:");
			cboATMaps = NewCombo("cboATMaps", 160, false);
			btnDuaHauStart = NewButton("btnDuaHauStart", "Hái Dưa (bật/tắt)");
			AddRow(page, cboxIsAcTac, cboATMaps, btnDuaHauStart);
			cboxIsPHLM = NewCheckBox("cboxIsPHLM", "Phục Hắc Lâm Mỹ");
			AddRow(page, cboxIsPHLM);
			btnPHLMExpand = NewExpandButton("btnPHLMExpand");
			btnQSMDiVe = NewButton("btnQSMDiVe", "Đi về");
			btnChayLaiTuDau = NewButton("btnChayLaiTuDau", "Chạy lại từ đầu");
			lblPathPoint = NewLabel("lblPathPoint", "Pathpoint");
			groupQSM = NewGroup("groupQSM", "Phục Hắc Lâm Mỹ", btnPHLMExpand, btnQSMDiVe, btnChayLaiTuDau, lblPathPoint);
			page.Controls.Add(groupQSM);
			cboxKyCuoc = NewCheckBox("cboxKyCuoc", "Kỳ Cược");
			cboxCauPhuc = NewCheckBox("cboxCauPhuc", "Cầu Phúc");
			cboxCauNguyen = NewCheckBox("cboxCauNguyen", "Cầu Nguyện");
			cboxThuHoach = NewCheckBox("cboxThuHoach", "Thu Hoạch");
			cboxNhatTuyet = NewCheckBox("cboxNhatTuyet", "Nhặt Tuyết");
			AddRow(page, cboxKyCuoc, cboxCauPhuc, cboxCauNguyen, cboxThuHoach, cboxNhatTuyet);
			cboxIsDoatBaoRuong = NewCheckBox("cboxIsDoatBaoRuong", "Đoạt Bảo Rương");
			cboxNhatHop = NewCheckBox("cboxNhatHop", "Nhặt hộp");
			cboxNhanHop = NewCheckBox("cboxNhanHop", "Nhận hộp");
			cboxBRXaPhu = NewCheckBox("cboxBRXaPhu", "Đi xa phu");
			cboxBRTLC = NewCheckBox("cboxBRTLC", "Dùng TLC");
			AddRow(page, cboxIsDoatBaoRuong, cboxNhatHop, cboxNhanHop, cboxBRXaPhu, cboxBRTLC);
			btnBaoRuongExpand = NewExpandButton("btnBaoRuongExpand");
			lblBaoRuongMap = NewLabel("lblBaoRuongMap", "Bản đồ:");
			cboBaoRuongMap = NewCombo("cboBaoRuongMap", 160, false);
			groupBaoRuong = NewGroup("groupBaoRuong", "Đoạt Bảo Rương", btnBaoRuongExpand, lblBaoRuongMap, cboBaoRuongMap);
			page.Controls.Add(groupBaoRuong);
			cboxIsYTO = NewCheckBox("cboxIsYTO", "Yến Tử Ổ");
			cboxYTOGiaHan = NewCheckBox("cboxYTOGiaHan", "Tự gia hạn Yến Tử Ổ");
			AddRow(page, cboxIsYTO, cboxYTOGiaHan);
			btnYTOExtend = NewExpandButton("btnYTOExtend");
			btnYTO1h = NewButton("btnYTO1h", "Mua 1 giờ");
			btnYTO3h = NewButton("btnYTO3h", "Mua 3 giờ");
			btnDiCanTro = NewButton("btnDiCanTro", "Đi cần trợ");
			groupYTO = NewGroup("groupYTO", "Yến Tử Ổ", btnYTOExtend, btnYTO1h, btnYTO3h, btnDiCanTro);
			page.Controls.Add(groupYTO);
			cboxIsDaoBTD = NewCheckBox("cboxIsDaoBTD", "Đào Bảo Tàng Đồ");
			cboxIsBachHoaDuyen = NewCheckBox("cboxIsBachHoaDuyen", "Bách Hoa Duyên");
			cboxIsPMP = NewCheckBox("cboxIsPMP", "Minh Phong Phong");
			cboxIsLLTB = NewCheckBox("cboxIsLLTB", "LL Tầm Bảo");
			cboxIsThuyLao = NewCheckBox("cboxIsThuyLao", "Thủy Lao");
			AddRow(page, cboxIsDaoBTD, cboxIsBachHoaDuyen, cboxIsPMP, cboxIsLLTB, cboxIsThuyLao);
			cboxIsDoiThoiVang = NewCheckBox("cboxIsDoiThoiVang", "Đổi Thỏi Vàng");
			cboxIsDoiLinhHonToaiPhien = NewCheckBox("cboxIsDoiLinhHonToaiPhien", "Đổi Linh Hồn Toái Phiến");
			cboxIsDoiPhieuTienVang = NewCheckBox("cboxIsDoiPhieuTienVang", "Đổi Phiếu Tiền Vàng");
			AddRow(page, cboxIsDoiThoiVang, cboxIsDoiLinhHonToaiPhien, cboxIsDoiPhieuTienVang);
			cboxIsQ1 = NewCheckBox("cboxIsQ1", "Q1");
			cboxIsQ2 = NewCheckBox("cboxIsQ2", "Q2");
			numQ12ChoPT = NewNumber("numQ12ChoPT", 0, 1000000);
			cboxQ12Level = NewCheckBox("cboxQ12Level", "Cấp tối thiểu:");
			numQ12Level = NewNumber("numQ12Level", 0, 1000000);
			cboxPTYeu = NewCheckBox("cboxPTYeu", "Nhận đội yếu");
			AddRow(page, cboxIsQ1, cboxIsQ2, NewLabel(null, "Chờ đội đủ:"), numQ12ChoPT, cboxQ12Level, numQ12Level, cboxPTYeu);
			cboxHongQPT = NewCheckBox("cboxHongQPT", "Bỏ qua đội hỏng");
			cboxTuHuyNV = NewCheckBox("cboxTuHuyNV", "Tự hủy nhiệm vụ");
			cboxChoParty = NewCheckBox("cboxChoParty", "Chờ đội");
			cboQ12Xong = NewCombo("cboQ12Xong", 120, true);
			cboQ12Xong.Items.AddRange(new object[] { "Ngồi chờ", "Báo động", "Thoát game", "Tắt máy" });
			AddRow(page, cboxHongQPT, cboxTuHuyNV, cboxChoParty, NewLabel(null, "Xong thì:"), cboQ12Xong);
			cboxQ12AutoExtend = NewCheckBox("cboxQ12AutoExtend", "Tự gia hạn Q1/Q2");
			btnQ12Mua1H = NewButton("btnQ12Mua1H", "Mua 1 giờ");
			btnQ12Mua3H = NewButton("btnQ12Mua3H", "Mua 3 giờ");
			lblQ123Timer = NewLabel("lblQ123Timer", "Thời hạn...");
			AddRow(page, cboxQ12AutoExtend, btnQ12Mua1H, btnQ12Mua3H, lblQ123Timer);
			cboxPhuBanTuyChinh = NewCheckBox("cboxPhuBanTuyChinh", "Phụ bản tùy chỉnh");
			btnCheDoSettings = NewButton("btnCheDoSettings", "Chế độ...");
			AddRow(page, cboxPhuBanTuyChinh, btnCheDoSettings);
			lblPhuBanPP = NewLabel("lblPhuBanPP", "Pathpoint:");
			cboPhuBanPP = NewCombo("cboPhuBanPP", 160, true);
			btnPhuBanOpen = NewButton("btnPhuBanOpen", "Mở file...");
			btnPhuBanRefresh = NewButton("btnPhuBanRefresh", "Làm mới");
			cboxDiTheoPP = NewCheckBox("cboxDiTheoPP", "Đi theo pathpoint");
			btnXepTen1 = NewButton("btnXepTen1", "Xếp tên");
			AddRow(page, lblPhuBanPP, cboPhuBanPP, btnPhuBanOpen, btnPhuBanRefresh, cboxDiTheoPP, btnXepTen1);
			leftX = NewText("leftX", 50);
			leftY = NewText("leftY", 50);
			RightX = NewText("RightX", 50);
			RightY = NewText("RightY", 50);
			AddRow(page, NewLabel(null, "Kim Chung Tráo, trái X:"), leftX, NewLabel(null, "Y:"), leftY, NewLabel(null, "phải X:"), RightX, NewLabel(null, "Y:"), RightY);

			// Docking takes the last added first: the menu across the top, then the account list
			// on the left, then the log under the tabs.
			Controls.Add(tabDieuKhien);
			Controls.Add(richLog);
			Controls.Add(lvAllAccounts);
			Controls.Add(menuStrip);
			MainMenuStrip = menuStrip;
			ClientSize = new Size(1100, 700);
			Name = "frmMain";
			Text = "SydeDex";

			// Events: each handler of the frmMain files on its control.
			lvAllAccounts.SelectedIndexChanged += lvAllAccounts_SelectedIndexChanged;
			lvAllAccounts.MouseDown += lvAllAccounts_MouseDown;
			lvAllAccounts.MouseMove += lvAllAccounts_MouseMove;
			lvAllAccounts.MouseUp += lvAllAccounts_MouseUp;
			richLog.TextChanged += richLog_TextChanged;
			// frmMain.cs
			cboSkills.SelectedIndexChanged += cboSkills_SelectedIndexChanged;
			btnThemSkill.Click += btnThemSkill_Click;
			btnThemSkillBuff.Click += btnThemSkill_Click;
			btnThemSkillPK.Click += btnThemSkill_Click;
			// frmMain.DuaHauAcTac.cs
			btnDuaHauStart.Click += btnDuaHauStart_Click;
			btnSearchNPC.Click += btnSearchNPC_Click;
			cboxNMPKBuff.CheckedChanged += cboxNMPKBuff_CheckedChanged;
			cboATMaps.SelectedIndexChanged += cboATMaps_SelectedIndexChanged;
			cboxIsAcTac.CheckedChanged += btnATStart_Click;
			rdioTNAutoMua.CheckedChanged += rdioTNAutoMua_CheckedChanged;
			rdioTNTheoChiDinh.CheckedChanged += rdioTNTheoChiDinh_CheckedChanged;
			cboxTNMinhGiaHigher.CheckedChanged += cboxTNMinhGiaHigher_CheckedChanged;
			cboxTNFriendGiaHigher.CheckedChanged += cboxTNFriendGiaHigher_CheckedChanged;
			txtTNMinhGiaHigher.TextChanged += txtTNMinhGiaHigher_TextChanged;
			txtTNFriendGia.TextChanged += txtTNFriendGia_TextChanged;
			cboTNMinhItem.SelectedIndexChanged += cboTNMinhItem_SelectedIndexChanged;
			cboTNFriendItem.SelectedIndexChanged += cboTNFriendItem_SelectedIndexChanged;
			lblTNMinhItem.Click += lblTNMinhItem_Click;
			lblTNFriendItem.Click += lblTNFriendItem_Click;
			cboxCanX4.CheckedChanged += cboxCanX4_CheckedChanged;
			cboxGomQuaiKS.CheckedChanged += cboxGomQuaiKS_CheckedChanged;
			cboxNMBuffQuanDoan.CheckedChanged += cboxNMBuffQuanDoan_CheckedChanged;
			cboxBuffQuanDoan.CheckedChanged += cboxBuffQuanDoan_CheckedChanged;
			cboxBuffDongDoi.CheckedChanged += cboxBuffDongDoi_CheckedChanged;
			cboxBuffBanThan.CheckedChanged += cboxBuffBanThan_CheckedChanged;
			pictureBox2.Click += pictureBox2_Click;
			cboxNMBuffList.CheckedChanged += cboxNMBuffList_CheckedChanged;
			btnListNMBuff.Click += btnListNMBuff_Click;
			cboxBuffHoTroOnOff.CheckedChanged += cboxBuffHoTroOnOff_CheckedChanged;
			cboxTNRunOnly.CheckedChanged += cboxTNRunOnly_CheckedChanged;
			cboxSkillOnOff.CheckedChanged += cboxSkillOnOff_CheckedChanged;
			rdioTheoSauPT.CheckedChanged += rdioTheoSauPT_CheckedChanged;
			rdioTheoSauAiDo.CheckedChanged += rdioTheoSauAiDo_CheckedChanged;
			txtTheoSauName.TextChanged += txtTheoSauName_TextChanged;
			btnTrainExpReset.Click += btnTrainExpReset_Click;
			cboTrainExpMode.SelectedIndexChanged += cboTrainExpMode_SelectedIndexChanged;
			dựĐoánTốcĐộTrainToolStripMenuItem.Click += dựĐoánTốcĐộTrainToolStripMenuItem_Click;
			triệuTậpĐồngĐộiToolStripMenuItem.Click += triệuTậpĐồngĐộiToolStripMenuItem_Click;
			tốcĐộTrainToolStripMenuItem.Click += tốcĐộTrainToolStripMenuItem_Click;
			cboxGomXongVeTam.CheckedChanged += cboxGomXongVeTam_CheckedChanged;
			chạyThươngNhânToolStripMenuItem.Click += chạyThươngNhânToolStripMenuItem_Click;
			hồiSứcLênBãiToolStripMenuItem.Click += hồiSứcLênBãiToolStripMenuItem_Click;
			hồiSứcMuaBánToolStripMenuItem.Click += hồiSứcMuaBánToolStripMenuItem_Click;
			cboxPhuVeThanh.CheckedChanged += cboxPhuVeThanh_CheckedChanged;
			cboxNoTheoSau.CheckedChanged += cboxNoTheoSau_CheckedChanged;
			mờiĐộiTấtCảToolStripMenuItem.Click += mờiĐộiTấtCảToolStripMenuItem_Click;
			lênBãiToolStripMenuItem.Click += lênBãiToolStripMenuItem_Click;
			cboxOnlyTheoKey.CheckedChanged += cboxOnlyTheoKey_CheckedChanged;
			rdioDanhTheoKey.CheckedChanged += rdioDanhTheoKey_CheckedChanged;
			triệuTậpCảNhómToolStripMenuItem.Click += triệuTậpCảNhómToolStripMenuItem_Click;
			buộcĐiTheoKeyToolStripMenuItem.Click += buộcĐiTheoKeyToolStripMenuItem_Click;
			// frmMain.PhuBan.cs
			cboxIsPHLM.CheckedChanged += cboxIsPHLM_CheckedChanged;
			cboxPhuBanTuyChinh.CheckedChanged += cboxPhuBanTuyChinh_CheckedChanged;
			btnPhuBanOpen.Click += btnPhuBanOpen_Click;
			btnPhuBanRefresh.Click += btnPhuBanRefresh_Click;
			cboPhuBanPP.SelectedIndexChanged += cboPhuBanPP_SelectedIndexChanged;
			cboxKyCuoc.CheckedChanged += cboxKyCuoc_CheckedChanged;
			lblPathPoint.Click += lblPathPoint_Click;
			cboxCauPhuc.CheckedChanged += cboxCauPhuc_CheckedChanged;
			cboxCauNguyen.CheckedChanged += cboxCauNguyen_CheckedChanged;
			btnMuaNgay.Click += btnMuaNgay_Click;
			leftX.TextChanged += leftX_TextChanged;
			leftY.Enter += leftY_Enter;
			leftY.TextChanged += leftY_TextChanged;
			RightX.TextChanged += RightX_TextChanged;
			RightY.TextChanged += RightY_TextChanged;
			cboxPetList.CheckedChanged += cboxPetList_CheckedChanged;
			btnPetList.Click += btnPetList_Click;
			btnBaoRuongExpand.Click += btnBaoRuongExpand_Click;
			btnPHLMExpand.Click += btnPHLMExpand_Click;
			cboxNhatHop.CheckedChanged += cboxNhatHop_CheckedChanged;
			cboxNhanHop.CheckedChanged += cboxNhanHop_CheckedChanged;
			cboxIsDoatBaoRuong.CheckedChanged += cboxIsDoatBaoRuong_CheckedChanged;
			cboBaoRuongMap.SelectedIndexChanged += cboBaoRuongMap_SelectedIndexChanged;
			cboxBRXaPhu.CheckedChanged += cboxBRXaPhu_CheckedChanged;
			cboxBRTLC.CheckedChanged += cboxBRTLC_CheckedChanged;
			lvSkills.ItemCheck += lvSkills_ItemCheck;
			lvPKSkills.ItemCheck += lvPKSkills_ItemCheck;
			lvSkillBuff.ItemCheck += lvSkillBuff_ItemCheck;
			resetAutoNhânVậtĐangĐượcChọnToolStripMenuItem.Click += resetAutoNhânVậtĐangĐượcChọnToolStripMenuItem_Click;
			resetAutoTrênNhânVậtĐangChọnToolStripMenuItem.Click += resetAutoTrênNhânVậtĐangChọnToolStripMenuItem_Click;
			mởThêmNhiềuGameToolStripMenuItem.Click += mởThêmNhiềuGameToolStripMenuItem_Click;
			btnQSMDiVe.Click += btnQSMDiVe_Click;
			resetAutokhiGặpLỗiLạToolStripMenuItem.Click += resetAutokhiGặpLỗiLạToolStripMenuItem_Click;
			cboxDongMon.CheckedChanged += cboxDongMon_CheckedChanged;
			dùngKinhMạchNghịchHànhToolStripMenuItem.Click += dùngKinhMạchNghịchHànhToolStripMenuItem_Click;
			btnCheDoSettings.Click += btnCheDoSettings_Click;
			// frmMain.GiaHan.cs
			cboxThuHoach.CheckedChanged += cboxThuHoach_CheckedChanged;
			làmMớiPathpointsToolStripMenuItem.Click += làmMớiPathpointsToolStripMenuItem_Click;
			cboxHongQPT.CheckedChanged += cboxHongQPT_CheckedChanged;
			numQ12ChoPT.ValueChanged += numQ12ChoPT_ValueChanged;
			numQ12ChoPT.KeyPress += numQ12ChoPT_KeyPress;
			cboxTuHuyNV.CheckedChanged += cboxTuHuyNV_CheckedChanged;
			xếpSkillTheoTênToolStripMenuItem.Click += xếpSkillTheoTênToolStripMenuItem_Click;
			cboxQ12Level.CheckedChanged += cboxQ12Level_CheckedChanged;
			numQ12Level.ValueChanged += numQ12Level_ValueChanged;
			numQ12Level.KeyPress += numQ12Level_KeyPress;
			btnXepTen1.Click += btnXepTen1_Click;
			cboxDiTheoPP.CheckedChanged += cboxDiTheoPP_CheckedChanged;
			lblPhuBanPP.Click += lblPhuBanPP_Click;
			cboxNhatTuyet.CheckedChanged += cboxNhatTuyet_CheckedChanged;
			cboxQ12AutoExtend.CheckedChanged += cboxQ12AutoExtend_CheckedChanged;
			btnQ12Mua1H.Click += btnQ12Mua1H_Click;
			btnQ12Mua3H.Click += btnQ12Mua3H_Click;
			khôngDùngNgựaToolStripMenuItem.Click += khôngDùngNgựaToolStripMenuItem_Click;
			xóaBảngHashToolStripMenuItem.Click += xóaBảngHashToolStripMenuItem_Click;
			btnChatDelete.Click += btnChatDelete_Click;
			btnChatRecord.Click += btnChatRecord_Click;
			cboxChatSavedMsg.CheckedChanged += cboxChatSavedMsg_CheckedChanged;
			cboxIsYTO.CheckedChanged += cboxIsYTO_CheckedChanged;
			phímTắtToolStripMenuItem1.Click += phímTắtToolStripMenuItem1_Click;
			quảnLýProfileToolStripMenuItem.Click += quảnLýProfileToolStripMenuItem_Click;
			cboQ12Xong.SelectedIndexChanged += cboQ12Xong_SelectedIndexChanged;
			btnChayLaiTuDau.Click += btnChayLaiTuDau_Click;
			btnQuaiKoDanh.Click += btnQuaiKoDanh_Click;
			nhânVậtToolStripMenuItem.Click += nhânVậtToolStripMenuItem_Click;
			nhânVậtToolStripMenuItem1.Click += nhânVậtToolStripMenuItem1_Click;
			nhânVậtToolStripMenuItem2.Click += nhânVậtToolStripMenuItem2_Click;
			tấtCảmáyCựcMạnhToolStripMenuItem.Click += tấtCảmáyCựcMạnhToolStripMenuItem_Click;
			cboxChoParty.CheckedChanged += cboxChoParty_CheckedChanged;
			cboItemMua.SelectedIndexChanged += cboItemMua_SelectedIndexChanged;
			tựĐăngNhậpToolStripMenuItem.DropDownOpened += tựĐăngNhậpToolStripMenuItem_DropDownOpened;
			// frmMain.Menu.cs (gLoginMenuItem_Click goes on the profile items frmMain.GiaHan.cs adds)
			cboLocDuoc.SelectedIndexChanged += cboLocDuoc_SelectedIndexChanged;
			numItemMua.ValueChanged += numItemMua_ValueChanged;
			btnItemUse.Click += btnItemUse_Click;
			cboItemUse.MouseDoubleClick += cboItemUse_MouseDoubleClick;
			cboItemUse.DropDown += cboItemUse_DropDown;
			lvItemUse.MouseDoubleClick += lvItemUse_MouseDoubleClick;
			lvItemUse.SelectedIndexChanged += lvItemUse_SelectedIndexChanged;
			cboxNMUutienboc.CheckedChanged += cboxNMUutienboc_CheckedChanged;
			cboSkills.DropDown += cboSkills_DropDown;
			cboSkillBuff.DropDown += cboSkillBuff_DropDown;
			cboPKSkills.DropDown += cboPKSkills_DropDown;
			đăngNhập3TàiKhoảnToolStripMenuItem.Click += đăngNhập3TàiKhoảnToolStripMenuItem_Click;
			mởThêmGameKhiĐăngNhậpToolStripMenuItem.Click += mởThêmGameKhiĐăngNhậpToolStripMenuItem_Click;
			đặgNhập6TàiKhoảnToolStripMenuItem.Click += đặgNhập6TàiKhoảnToolStripMenuItem_Click;
			đăngNhập9TàiKhoảnToolStripMenuItem.Click += đăngNhập9TàiKhoảnToolStripMenuItem_Click;
			đăngNhậpTấtCảToolStripMenuItem.Click += đăngNhậpTấtCảToolStripMenuItem_Click;
			btnMuaDoExpand.Click += btnMuaDoExpand_Click;
			btnItemUseExpand.Click += btnItemUseExpand_Click;
			dừngGLoginNgayLậpTứcToolStripMenuItem.Click += dừngGLoginNgayLậpTứcToolStripMenuItem_Click;
			chốngLagKhiĐánhSkillToolStripMenuItem.Click += chốngLagKhiĐánhSkillToolStripMenuItem_Click;
			cboxYTOGiaHan.CheckedChanged += cboxYTOGiaHan_CheckedChanged;
			btnYTO1h.Click += btnYTO1h_Click;
			btnYTO3h.Click += btnYTO3h_Click;
			lblQ123Timer.Click += lblQ123Timer_Click;
			btnYTOExtend.Click += btnYTOExtend_Click;
			btnOpenLog.Click += btnOpenLog_Click;
			đổiMụcTiêuNhanhToolStripMenuItem.Click += đổiMụcTiêuNhanhToolStripMenuItem_Click;
			thiếtLậpToolStripMenuItem.DropDownOpened += thiếtLậpToolStripMenuItem_DropDownOpened;
			côngCụToolStripMenuItem.DropDownOpened += côngCụToolStripMenuItem_DropDownOpened;
			itemSystem.DropDownOpened += itemSystem_DropDownOpened;
			itemSystem.Click += itemSystem_Click;
			autoPKToolStripMenuItem.Click += autoPKToolStripMenuItem_Click;
			groupChat.Enter += groupChat_Enter;
			btnScheduler.Click += btnScheduler_Click;
			cboxScheduler.CheckedChanged += cboxScheduler_CheckedChanged;
			đăngNhậpToolStripMenuItem.Click += đăngNhậpToolStripMenuItem_Click;
			btnAutoPK.Click += btnAutoPK_Click;
			buyHoursBlockToolStripMenuItem.Click += buyHoursBlockToolStripMenuItem_Click;
			nhậnGameKhóGCafeToolStripMenuItem.Click += nhậnGameKhóGCafeToolStripMenuItem_Click;
			cboxPTYeu.CheckedChanged += cboxPTYeu_CheckedChanged;
			cboxAutoPK.CheckedChanged += cboxAutoPK_CheckedChanged;
			numGomMode.ValueChanged += numGomMode_ValueChanged;
			numGomMode.KeyPress += numGomMode_KeyPress;
			cboxOnlyPet.CheckedChanged += cboxOnlyPet_CheckedChanged;
			btnSkills.Click += btnSkills_Click;
			btnSkillsOff.Click += btnSkillsOff_Click;
			btnHuyNow.Click += btnHuyNow_Click;
			kíchHoạtThẻTặngToolStripMenuItem.Click += kíchHoạtThẻTặngToolStripMenuItem_Click;
			hiệnGameBịMấtToolStripMenuItem.Click += hiệnGameBịMấtToolStripMenuItem_Click;
			timeẨnGameToolStripMenuItem.Click += timeẨnGameToolStripMenuItem_Click;
			btnBuyHour.Click += btnBuyHour_Click;
			tựĐăngNhậpToolStripMenuItem.Click += tựĐăngNhậpToolStripMenuItem_Click;
			// Q1 / Q2 toggles (frmMain.NhiemVu.cs) and the skill lists' keys.
			cboxIsQ1.CheckedChanged += cboxIsQ1_CheckedChanged;
			cboxIsQ2.CheckedChanged += cboxIsQ2_CheckedChanged;
			// The routines without a toggle of their own (frmMain.NhiemVu.cs).
			foreach (CheckBox cb in new CheckBox[] { cboxIsDaoBTD, cboxIsBachHoaDuyen, cboxIsDoiThoiVang, cboxIsDoiLinhHonToaiPhien, cboxIsDoiPhieuTienVang, cboxIsPMP, cboxIsLLTB, cboxIsThuyLao })
			{
				cb.CheckedChanged += cboxNhiemVu_CheckedChanged;
			}
			foreach (ListView lv in new ListView[] { lvSkills, lvSkillBuff, lvPKSkills })
			{
				lv.KeyDown += lvSkillList_KeyDown;
				lv.DoubleClick += lvSkillList_DoubleClick;
			}
			cboxDanhQuai.CheckedChanged += cboxDanhQuai_CheckedChanged;
			cboxBanKinh.CheckedChanged += cboxBanKinh_CheckedChanged;
			cboxNMBuff.CheckedChanged += cboxNMBuff_CheckedChanged;
			cboxTNAlert.CheckedChanged += cboxTNAlert_CheckedChanged;
			cboxTuNhatVatPham.CheckedChanged += cboxTuNhatVatPham_CheckedChanged;
			numBanKinhNhat.ValueChanged += numBanKinhNhat_ValueChanged;
			txtToaDoX.TextChanged += txtToaDoX_TextChanged;
			txtToaDoY.TextChanged += txtToaDoY_TextChanged;
			tboxIDBang.TextChanged += tboxIDBang_TextChanged;
			tboxIDFriend.TextChanged += tboxIDFriend_TextChanged;
			foreach (RadioButton rdio in new RadioButton[] { modeTUNGCON, rdioGomQuai, rdioDanhTheoAi })
			{
				rdio.CheckedChanged += rdioCheDoDanh_CheckedChanged;
			}
			foreach (RadioButton rdio in new RadioButton[] { rdioNhatHet, rdioNhatList, rdioNhatListIgnore })
			{
				rdio.CheckedChanged += rdioNhat_CheckedChanged;
			}

			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Adds the page to tabDieuKhien and returns the column its rows go into.
		/// </summary>
		FlowLayoutPanel AddPage(TabPage page, string name, string text)
		{
			page.Name = name;
			page.Text = text;
			FlowLayoutPanel column = new FlowLayoutPanel();
			column.Dock = DockStyle.Fill;
			column.AutoScroll = true;
			column.FlowDirection = FlowDirection.TopDown;
			column.WrapContents = false;
			page.Controls.Add(column);
			tabDieuKhien.TabPages.Add(page);
			return column;
		}

		/// <summary>
		/// Adds one row of controls, left to right.
		/// </summary>
		static void AddRow(Control parent, params Control[] controls)
		{
			FlowLayoutPanel row = new FlowLayoutPanel();
			row.AutoSize = true;
			row.WrapContents = false;
			row.Margin = new Padding(0);
			row.Controls.AddRange(controls);
			parent.Controls.Add(row);
		}

		/// <summary>
		/// A collapsible group: its expand button sits in the title line, the controls below it.
		/// It starts collapsed.
		/// </summary>
		static GroupBox NewGroup(string name, string text, Button expand, params Control[] controls)
		{
			GroupBox group = new GroupBox();
			group.Name = name;
			group.Text = text;
			group.Size = new Size(600, 19);
			// Mono draws no text on a button lower than about 22 pixels: the button pokes out above
			// and below the collapsed group, which shows its middle.
			expand.Location = new Point(560, -2);
			FlowLayoutPanel inside = new FlowLayoutPanel();
			inside.Location = new Point(3, 20);
			inside.Size = new Size(594, 182);
			inside.Controls.AddRange(controls);
			group.Controls.Add(expand);
			group.Controls.Add(inside);
			return group;
		}

		static ToolStripMenuItem NewMenu(ToolStripItemCollection items, string name, string text)
		{
			ToolStripMenuItem item = new ToolStripMenuItem();
			item.Name = name;
			item.Text = text;
			items.Add(item);
			return item;
		}

		static Button NewExpandButton(string name)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = "±";
			button.FlatStyle = FlatStyle.Flat;
			button.Size = new Size(30, 22);
			return button;
		}

		static Button NewButton(string name, string text)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = text;
			button.AutoSize = true;
			return button;
		}

		static CheckBox NewCheckBox(string name, string text)
		{
			CheckBox box = new CheckBox();
			box.Name = name;
			box.Text = text;
			box.AutoSize = true;
			box.Margin = new Padding(3, 5, 3, 0);
			return box;
		}

		static RadioButton NewRadio(string name, string text)
		{
			RadioButton radio = new RadioButton();
			radio.Name = name;
			radio.Text = text;
			radio.AutoSize = true;
			radio.Margin = new Padding(3, 5, 3, 0);
			return radio;
		}

		static Label NewLabel(string name, string text)
		{
			Label label = new Label();
			label.Name = name;
			label.Text = text;
			label.AutoSize = true;
			label.Margin = new Padding(3, 7, 3, 0);
			return label;
		}

		static NumericUpDown NewNumber(string name, decimal minimum, decimal maximum)
		{
			NumericUpDown number = new NumericUpDown();
			number.Name = name;
			number.Minimum = minimum;
			number.Maximum = maximum;
			number.Width = 70;
			return number;
		}

		static TextBox NewText(string name, int width)
		{
			TextBox box = new TextBox();
			box.Name = name;
			box.Width = width;
			return box;
		}

		/// <summary>
		/// A combo box; a list one takes only its items.
		/// </summary>
		static ComboBox NewCombo(string name, int width, bool list)
		{
			ComboBox combo = new ComboBox();
			combo.Name = name;
			combo.Width = width;
			if (list)
			{
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
			}
			return combo;
		}

		/// <summary>
		/// A two-column list (name, then seconds); the skill lists have check boxes.
		/// </summary>
		static ListView NewListView(string name, bool checkBoxes, string column1, string column2)
		{
			ListView lv = new ListView();
			lv.Name = name;
			lv.View = View.Details;
			lv.CheckBoxes = checkBoxes;
			lv.FullRowSelect = true;
			lv.HideSelection = false;
			lv.MultiSelect = false;
			lv.Size = new Size(440, 120);
			lv.Columns.Add(column1, 320);
			lv.Columns.Add(column2, 90);
			return lv;
		}
	}
}
