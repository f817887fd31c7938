/*
 * The main window's own texts, fields and helpers that are not controls: the lang* texts read by
 * every part, the running window, the Keyed flags, the skill and item list views and their
 * handlers, the account row drag, the tab controls' handlers, the trading-run start, the routine
 * toggles, the group commands and the licence/server questions (both stand-ins refuse or answer
 * from stubs/).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SydeDex
{
	public partial class frmMain
	{
		#region Texts
		/// <summary>Balloon title prefix, followed by the character name.</summary>
		public static string langCharacter = "Nhân vật: ";
		/// <summary>The feature is switched off for this client.</summary>
		public static string langDisableTinhNang = "Tính năng này đang bị tắt";
		public static string langMustBePTKey = "Chỉ key (đội trưởng) mới bật được Ác Tặc khi đội có hơn 2 người";
		public static string langNotPTKey = "Không phải key";
		public static string langATStart = "Bắt đầu Ác Tặc";
		public static string langATStop = "Dừng Ác Tặc";
		/// <summary>Items of cboTrainExpMode (stored as 1 and 2).</summary>
		public static string langTimeby5Mins = "Tính theo 5 phút";
		public static string langTimeby1Min = "Tính theo 1 phút";
		public static string langNeedBangInfo = "Cần nhập ID bang và ID bang bạn trước khi chạy thương nhân";
		public static string langNotEnoughInfo = "Thiếu thông tin";
		/// <summary>Format: {0} = skill name.</summary>
		public static string langChangeDelay = "Thời gian chờ mới (giây) cho skill {0}:";
		public static string langChangeDelay2 = "Đổi thời gian chờ";
		/// <summary>Item 0 of cboPhuBanPP, and the "no section" value.</summary>
		public static string langNotYet = "Chưa chọn";
		/// <summary>Log prefix, followed by the error message.</summary>
		public static string langErrorPathPoint = "Lỗi đọc file pathpoint: ";
		public static string langPHLMStart = "Bắt đầu Phục Hắc Lâm Mỹ";
		public static string langPHLMStop = "Dừng Phục Hắc Lâm Mỹ";
		public static string langTLKCStart = "Bắt đầu Kỳ Cược";
		public static string langTLKCStop = "Dừng Kỳ Cược";
		public static string langCauPhucStart = "Bắt đầu Cầu Phúc";
		public static string langCauPhucStop = "Dừng Cầu Phúc";
		public static string langCauNguyenStart = "Bắt đầu Cầu Nguyện";
		public static string langCauNguyenStop = "Dừng Cầu Nguyện";
		public static string langDBRStart = "Bắt đầu Đoạt Bảo Rương";
		public static string langDBRStop = "Dừng Đoạt Bảo Rương";
		public static string langThuHoachHoaStart = "Bắt đầu Thu Hoạch Hoa";
		public static string langThuHoachHoaStop = "Dừng Thu Hoạch Hoa";
		public static string langNhatTuyetStart = "Bắt đầu Nhặt Tuyết";
		public static string langNhatTuyetStop = "Dừng Nhặt Tuyết";
		public static string langYTOStart = "Bắt đầu Yến Tử Ổ";
		public static string langYTOStop = "Dừng Yến Tử Ổ";
		public static string langYTONoGG = "Không đủ lượt Yến Tử Ổ cho thêm nhân vật này";
		public static string langQ1Start = "Bắt đầu Q1";
		public static string langQ1Stop = "Dừng Q1";
		public static string langQ2Start = "Bắt đầu Q2";
		public static string langQ2Stop = "Dừng Q2";
		public static string langQ12NoGG = "Không đủ lượt Q1/Q2 cho thêm nhân vật này";
		public static string langTNChayDi = "Bắt đầu chạy thương nhân (lượt đi)";
		public static string langTNChayVe = "Bắt đầu chạy thương nhân (lượt về)";
		public static string langMuaDoChuaCo = "Bản này chưa có lộ trình mua đồ đi train";
		public static string langLicenseTitle = "Bản quyền";
		public static string langLicenseOK = "Bản quyền còn hiệu lực";
		public static string langMoreGame = "Số game muốn mở thêm:";
		public static string langMoreGame2 = "Mở thêm game";
		public static string langHashFileDel = "Đã xóa bảng hash";
		public static string langHashFileError = "Lỗi khi xóa bảng hash";
		/// <summary>Format: {0} hours, {1} price, {2} new end time, {3} current expiry.</summary>
		public static string langYTOBuyHour = "Mua thêm {0} giờ Yến Tử Ổ với giá {1}.\nHết hạn mới: {2}\nHạn hiện tại: {3}\n\nBạn có đồng ý không?";
		/// <summary>Format: {0} hours, {1} price, {2} new end time, {3} current expiry.</summary>
		public static string langQ12Question1 = "Mua thêm {0} giờ Q1/Q2 với giá {1}.\nHết hạn mới: {2}\nHạn hiện tại: {3}\n\nBạn có đồng ý không?";
		/// <summary>Format: {0} price, {1} count or hours, {2} new end time.</summary>
		public static string langYTOQuestion1 = "Bạn sẽ trả {0} cho {1} (lượt/giờ).\nHết hạn mới: {2}\n\nBạn có đồng ý không?";
		/// <summary>Caption format: {0} hours.</summary>
		public static string langQ12BuyHour = "Mua {0} giờ";
		/// <summary>Caption format: {0} hours.</summary>
		public static string langYTOBuyHour2 = "Mua {0} giờ Yến Tử Ổ";
		public static string langGLoginEmpty = "Danh sách server đăng nhập đang trống";
		public static string langProOnly = "Tính năng chỉ dành cho bản Pro";
		/// <summary>Menu text prefix; the code appends the minutes and " mins)".</summary>
		public static string langTimeAnGame = "Thời gian ẩn game (";
		public static string langAutoPKDisable = "Auto PK không dùng được trên bản game này";
		/// <summary>Format: {0} = days of licence time needed.</summary>
		public static string langFeatureLimitBalance = "Tính năng này cần tài khoản còn ít nhất {0} ngày sử dụng";
		public static string langFeatureLimit = "Đã đạt giới hạn số nhân vật dùng tính năng này";
		/// <summary>Balloon title prefix, followed by the group number.</summary>
		public static string langGroupID = "Nhóm ";
		public static string langGroupOnSkills = "Đã bật skill cho cả nhóm";
		public static string langGroupOffSkills = "Đã tắt skill cho cả nhóm";
		/// <summary>Log prefix; followed by a button text and lang1MoreTime.</summary>
		public static string langPleaseClick = "Có lỗi, hãy bấm \"";
		public static string lang1MoreTime = "\" thêm một lần nữa";
		public static string langInputMinutes = "Nhập số phút:";
		public static string langHidingTime = "Thời gian ẩn game";
		public static string langBachHoaDuyenALTQ = "Bách Hoa Duyên: hết thời gian chờ, chuyển bước";
		public static string langIgnoreQ4min = "Nhận Q quá 4 phút, tắt tự gia hạn";
		public static string langQ2Over4min = "Q2 chờ quá 4 phút, tắt tự gia hạn";
		public static string langFullQ12 = "Đã đủ lượt Q1/Q2";
		public static string langXongQ1 = "Xong Q1/Q2, ngồi chờ";
		public static string langXongQ1Alert1 = "Xong Q1/Q2, báo động";
		public static string langXongQ1Alert2 = "Xong Q1/Q2";
		public static string langFullQ12Content = "Đã đủ lượt Q1/Q2 hôm nay";
		public static string langFulQ12ThoatGame = "Đủ lượt Q1/Q2, thoát game";
		public static string langFullQ12Shutdown = "Đủ lượt Q1/Q2, tắt máy";
		public static string langFullQ1ChangeQ2 = "Đủ lượt Q1, chuyển sang Q2";
		public static string langFullQ12StopAuto = "Đủ lượt Q2 hôm nay, dừng auto";
		public static string langOutOfTokenQ12 = "Hết lệnh bài Q2, dừng auto";
		public static string langFullQ12SitIdle = "Đủ lượt Q2, ngồi chờ";
		public static string langfullq12Alert = "Đủ lượt Q2, báo động";
		public static string langFullQ2ChuyenQ1 = "Đủ lượt Q2, chuyển sang Q1";
		public static string langFullTokenToQ1 = "Hết lệnh bài Q2, chuyển sang Q1";
		/// <summary>Text contained in the Q1 option that takes the bridge (Settings.cboQ1Cau).</summary>
		public static string langQ1Bridge = "Cầu";
		public static string langQ1KetMap = "Thành viên chưa đến đủ, có thể bị kẹt map";
		public static string langQ1Warning = "Cảnh báo Q1";
		public static string langQ2Warning = "Cảnh báo Q2";
		public static string langPhuBanTitleWarning = "Cảnh báo phó bản";
		public static string langNguyTongQuanDoThong = "Ngụy Tông Quân Đô Thống";
		public static string langNguyTongQuanPhoDoThong = "Ngụy Tông Quân Phó Đô Thống";
		public static string langErrorFoundMobQ2 = "Lỗi khi tìm quái Q2";
		public static string langLootMissing = "Không tìm thấy bọc để nhặt";
		public static string langErrorLookingBag = "Lỗi khi tìm bọc";
		public static string langErrorSotBoc = "Nhặt bọc quá lâu, bỏ qua bọc này";
		/// <summary>Log prefix, followed by the bag kind.</summary>
		public static string langLootingError = "Lỗi nhặt bọc, loại bọc: ";
		public static string langYTONgaMi = "Nga Mi đi Yến Tử Ổ cần bật đánh quái";
		public static string langHoDienBao = "Hồ Điện Báo";
		public static string langTienHoanhVu = "Tiền Hoành Vũ";
		public static string langHoaHachCan = "Hoa Hách Can";
		/// <summary>Format: {0} = rounds done.</summary>
		public static string langCompletedYTO = "Đã xong Yến Tử Ổ, tổng {0} lượt";
		public static string langOutofTreasureMap = "Hết bảo tàng đồ, dừng đào";
		public static string langNotFoundChiaNho = "Không chia nhỏ được vật phẩm";
		public static string langNotFoundChiaNho2 = "Không tìm thấy vật phẩm để chia nhỏ";
		public static string langNotFoundChiaNho3 = "Không chia nhỏ được vật phẩm nhiệm vụ";
		public static string langNotFoundChiaNho4 = "Không tìm thấy vật phẩm nhiệm vụ để chia nhỏ";
		public static string langInventoryFull2 = "Túi đồ đã đầy";
		public static string langInventoryNotEnoughSpace = "Túi đồ không đủ chỗ";
		public static string langInventoryFull3 = "Túi đồ đầy, không nhận thêm được";
		public static string langErrorTreasureMapQuai = "Lỗi khi đánh quái bảo tàng đồ";
		/// <summary>Log prefix, followed by the error message.</summary>
		public static string langCannotSkill = "Không dùng được skill: ";
		public static string langErrorFindingTreasurePath = "Lỗi khi tìm đường bảo tàng đồ";
		/// <summary>Format: {0} = maps dug.</summary>
		public static string langCompleteXBTD = "Đã đào xong bảo tàng đồ, tổng {0} lần";
		public static string langHaveEnoughKey = "Đã đủ chìa khóa";
		public static string langHave6Keys = "Đủ 6 chìa khóa";
		/// <summary>Balloon prefix, followed by the exchange's name.</summary>
		public static string langComplete = "Hoàn thành ";
		public static string langDoiThoiVang = "đổi Thỏi Vàng";
		public static string langDoiLinhHonToaiPhien = "đổi Linh Hồn Toái Phiến";
		public static string langDoiPhieuTienVang = "đổi Phiếu Tiền Vàng";
		/// <summary>Format: {0} = rounds done.</summary>
		public static string langCompletedPMP = "Đã xong Minh Phong Phong, tổng {0} lượt";
		/// <summary>Balloon prefixes of the shared routine toggle, followed by the box's text.</summary>
		public static string langNhiemVuStart = "Bắt đầu ";
		public static string langNhiemVuStop = "Dừng ";
		#endregion

		/// <summary>Raised while a mouse button is held on lvAllAccounts (a drag may start).</summary>
		private bool inhibitAutoCheck;
		/// <summary>The lvAllAccounts row being dragged.</summary>
		private ListViewItem _itemDnD;
		/// <summary>A key press lets the next change of the box through without focus.</summary>
		private bool numQ12ChoPTKeyed;
		private bool numQ12LevelKeyed;
		private bool numGomModeKeyed;
		/// <summary>Earliest GlobalTimer time for the next ExtendTinhnang attempt.</summary>
		private long stampExtendTinhnang;

		/// <summary>
		/// True with the Pro licence (Settings.IsPro1), false while the licence is refused.
		/// </summary>
		public bool HasProLicense()
		{
			return frmLogin.GAuto.Settings.IsPro1;
		}

		/// <summary>
		/// While a row is dragged, shows the drop line before or after the row under the mouse,
		/// by the same rule as lvAllAccounts_MouseUp.
		/// </summary>
		void lvAllAccounts_MouseMove(object sender, MouseEventArgs e)
		{
			if (_itemDnD == null)
			{
				return;
			}
			Cursor = Cursors.Hand;
			int y = Math.Min(e.Y, lvAllAccounts.Items[lvAllAccounts.Items.Count - 1].GetBounds(ItemBoundsPortion.Entire).Bottom - 1);
			ListViewItem itemAt = lvAllAccounts.GetItemAt(0, y);
			if (itemAt == null)
			{
				lvAllAccounts.LineBefore = -1;
				lvAllAccounts.LineAfter = -1;
				return;
			}
			Rectangle bounds = itemAt.GetBounds(ItemBoundsPortion.Entire);
			if (e.Y < bounds.Top + bounds.Height / 2)
			{
				lvAllAccounts.LineAfter = -1;
				lvAllAccounts.LineBefore = itemAt.Index;
			}
			else
			{
				lvAllAccounts.LineBefore = -1;
				lvAllAccounts.LineAfter = itemAt.Index;
			}
		}

		#region Lists
		/// <summary>
		/// The buy group has no list of its own in this code: the inputs are cleared for the shown
		/// account.
		/// </summary>
		void RefreshlvItemMua()
		{
			cboItemMua.SelectedIndex = -1;
			numItemMua.Value = numItemMua.Minimum;
		}

		/// <summary>
		/// Rebuilds lvItemUse from the current account's ListItemToUse: the name, then the delay in
		/// seconds. With no account the list is empty.
		/// </summary>
		void RefreshlvItemUse()
		{
			lvItemUse.BeginUpdate();
			lvItemUse.Items.Clear();
			AutoAccount account = frmLogin.GAuto.CurrentAuto;
			if (account != null)
			{
				foreach (ItemToUse item in account.Settings.ListItemToUse)
				{
					ListViewItem row = new ListViewItem(item.Name);
					row.SubItems.Add(item.DelaySeconds.ToString());
					lvItemUse.Items.Add(row);
				}
			}
			lvItemUse.EndUpdate();
		}

		/// <summary>
		/// Fills a skill list view: "KeyDesc - Name" (read back by StripSkillName), the delay in
		/// seconds, the check mark from IsEnabled. Mode 0 (attack lists) shows the rows in key
		/// order like the skill combos; mode 1 (buff list) keeps the list's own order.
		/// </summary>
		void DisplaySkillList(ListView lv, GAutoList<SkillPlayItem> skillList, int mode)
		{
			List<SkillPlayItem> rows = new List<SkillPlayItem>();
			for (int i = 0; i < skillList.Count; i++)
			{
				rows.Add(skillList[i]);
			}
			if (mode == 0)
			{
				rows.Sort(SkillButtonComparer2);
			}
			lv.BeginUpdate();
			lv.Items.Clear();
			foreach (SkillPlayItem item in rows)
			{
				ListViewItem row = new ListViewItem(item.SkillItem.KeyDesc + " - " + item.SkillItem.Name);
				row.SubItems.Add(item.SkillDelayInSecond.ToString());
				row.Checked = item.IsEnabled;
				lv.Items.Add(row);
			}
			lv.EndUpdate();
		}

		/// <summary>
		/// Adds the skill named in a combo entry ("KeyDesc - Name") to the list with the delay in
		/// seconds, enabled. A skill already in the list gets the new delay instead, and the
		/// account is told by mode (0 play, 1 buff, 2 PK). A name the character does not have is
		/// ignored.
		/// </summary>
		void AddSkillToList(GAutoList<SkillPlayItem> skillList, string comboText, int delaySeconds, int mode)
		{
			AutoAccount account = frmLogin.GAuto.CurrentAuto;
			string nameOnly = StripSkillName(comboText);
			SingleSkill skill = null;
			for (int i = 1; i < account.MySkills.AllSkills.Count; i++)
			{
				if (account.MySkills.AllSkills[i].Name == nameOnly)
				{
					skill = account.MySkills.AllSkills[i];
					break;
				}
			}
			if (skill == null)
			{
				return;
			}
			for (int i = 0; i < skillList.Count; i++)
			{
				if (skillList[i].SkillItem.Name == nameOnly)
				{
					skillList[i].SkillDelayInSecond = delaySeconds;
					if (mode == 0)
					{
						account.SkillPlayList_OnAdd(skillList, null);
					}
					else if (mode == 1)
					{
						account.SkillBuffList_OnAdd(skillList, null);
					}
					else if (mode == 2)
					{
						account.SkillPKList_OnAdd(skillList, null);
					}
					return;
				}
			}
			skillList.Add(new SkillPlayItem { SkillItem = skill, SkillDelayInSecond = delaySeconds, IsEnabled = true });
		}

		/// <summary>
		/// The settings list a skill list view shows, with the mode EditSkillList takes for it
		/// (0 play, 1 buff, 2 PK).
		/// </summary>
		GAutoList<SkillPlayItem> SkillListOf(ListView lv, out int mode)
		{
			AutoSettings settings = frmLogin.GAuto.CurrentAuto.Settings;
			if (lv == lvSkillBuff)
			{
				mode = 1;
				return settings.SkillBuffList;
			}
			if (lv == lvPKSkills)
			{
				mode = 2;
				return settings.SkillPKList;
			}
			mode = 0;
			return settings.SkillPlayList;
		}

		/// <summary>
		/// Delete removes the selected skill from its list and shows the list again.
		/// </summary>
		void lvSkillList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && frmLogin.GAuto.CurrentAuto != null)
			{
				ListView lv = (ListView)sender;
				int mode;
				GAutoList<SkillPlayItem> list = SkillListOf(lv, out mode);
				RemoveListSkill(lv, list);
				DisplaySkillList(lv, list, mode == 1 ? 1 : 0);
			}
		}

		/// <summary>
		/// A double click asks for the selected skill's new delay.
		/// </summary>
		void lvSkillList_DoubleClick(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				ListView lv = (ListView)sender;
				int mode;
				GAutoList<SkillPlayItem> list = SkillListOf(lv, out mode);
				EditSkillList(list, lv, mode);
			}
		}
		#endregion

		#region Tab handlers
		private void cboxDanhQuai_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxDanhQuai = checkBox.Checked;
			}
		}

		private void cboxBanKinh_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxBanKinh = checkBox.Checked;
			}
		}

		private void cboxNMBuff_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxNMBuff = checkBox.Checked;
			}
		}

		private void cboxTNAlert_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxTNAlert = checkBox.Checked;
			}
		}

		private void cboxTuNhatVatPham_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxTuNhatVatPham = checkBox.Checked;
			}
		}

		private void numBanKinhNhat_ValueChanged(object sender, EventArgs e)
		{
			NumericUpDown num = sender as NumericUpDown;
			if (frmLogin.GAuto.CurrentAuto != null && num.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.numBanKinhNhat = (int)num.Value;
			}
		}

		/// <summary>
		/// True when a positive number is typed into the focused box for the current account, read
		/// as txtTNMinhGiaHigher_TextChanged reads its box; anything else is not stored.
		/// </summary>
		bool DocSoDuong(TextBox textBox, out int num)
		{
			num = 0;
			return frmLogin.GAuto.CurrentAuto != null && textBox.Text != "" && textBox.Focused && int.TryParse(textBox.Text, out num) && num > 0;
		}

		private void txtToaDoX_TextChanged(object sender, EventArgs e)
		{
			int num;
			if (DocSoDuong(sender as TextBox, out num))
			{
				frmLogin.GAuto.CurrentAuto.Settings.CenterX = num;
			}
		}

		private void txtToaDoY_TextChanged(object sender, EventArgs e)
		{
			int num;
			if (DocSoDuong(sender as TextBox, out num))
			{
				frmLogin.GAuto.CurrentAuto.Settings.CenterY = num;
			}
		}

		private void tboxIDBang_TextChanged(object sender, EventArgs e)
		{
			int num;
			if (DocSoDuong(sender as TextBox, out num))
			{
				frmLogin.GAuto.CurrentAuto.Settings.tboxIDBang = num;
			}
		}

		private void tboxIDFriend_TextChanged(object sender, EventArgs e)
		{
			int num;
			if (DocSoDuong(sender as TextBox, out num))
			{
				frmLogin.GAuto.CurrentAuto.Settings.tBoxIDFriend = num;
			}
		}

		/// <summary>
		/// Acts only when the user selects Từng con, Gom quái or Đánh theo AI on tabCoBan, like
		/// rdioDanhTheoKey_CheckedChanged: the other fighting-mode radios are cleared, the key flag
		/// goes off, and the radio's mode is applied (FightMode TUNGCON or DANHGOMQUAI, or
		/// cboxDanhTheoAi), so that PopulateTabCoBan shows the choice back.
		/// </summary>
		private void rdioCheDoDanh_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;
			if (frmLogin.GAuto.CurrentAuto != null && radioButton.Checked && tabDieuKhien.SelectedTab == tabCoBan && radioButton.Focused)
			{
				foreach (RadioButton other in new RadioButton[] { modeTUNGCON, rdioGomQuai, rdioDanhTheoKey, rdioDanhTheoAi })
				{
					other.Checked = other == radioButton;
				}
				AutoSettings settings = frmLogin.GAuto.CurrentAuto.Settings;
				settings.cboxDanhTheoKey = false;
				settings.cboxDanhTheoAi = radioButton == rdioDanhTheoAi;
				if (radioButton == modeTUNGCON)
				{
					settings.FightMode = AllEnums.FightingModes.TUNGCON;
				}
				else if (radioButton == rdioGomQuai)
				{
					settings.FightMode = AllEnums.FightingModes.DANHGOMQUAI;
				}
			}
		}

		/// <summary>
		/// The pick-up radio the user selects sets the account's NhatItemMode (NHATHET, NHATLIST,
		/// NHATLOAITRU), which PopulateTabVatPham shows back.
		/// </summary>
		private void rdioNhat_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;
			if (frmLogin.GAuto.CurrentAuto != null && radioButton.Checked && radioButton.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.NhatItemMode = radioButton == rdioNhatHet ? AllEnums.NhatItemModes.NHATHET
					: radioButton == rdioNhatList ? AllEnums.NhatItemModes.NHATLIST : AllEnums.NhatItemModes.NHATLOAITRU;
			}
		}
		#endregion

		#region Thương nhân
		/// <summary>
		/// The direction of the current account's trading run: 2 (the way back) while it stands on
		/// the friend's guild map (tBoxIDFriend), otherwise 1 (the way out). The code's one call
		/// passes false for ghiLog, and nothing is logged.
		/// </summary>
		int ChayTNHuongNao(bool ghiLog)
		{
			AutoAccount account = frmLogin.GAuto.CurrentAuto;
			return account.Myself.MapID == account.Settings.tBoxIDFriend ? 2 : 1;
		}

		/// <summary>Starts the current account's trading run on the way back.</summary>
		void SetTNChayVe()
		{
			BatDauChayTN(langTNChayVe);
		}

		/// <summary>Starts the current account's trading run on the way out.</summary>
		void SetTNChayDi()
		{
			BatDauChayTN(langTNChayDi);
		}

		/// <summary>
		/// Clears the other routines and turns the AI on (the caller has set AIMode THUONGNHAN).
		/// </summary>
		void BatDauChayTN(string thongBao)
		{
			AutoAccount account = frmLogin.GAuto.CurrentAuto;
			DisableNhiemVu(account);
			account.Myself.Status = AllEnums.CharStatuses.IDLE;
			account.Myself.MoveAcrossMap = false;
			account.Myself.MoveLongTrigger = false;
			account.Myself.IsLongMove = false;
			account.IsAIEnabled = true;
			notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, thongBao, ToolTipIcon.Info);
		}
		#endregion

		#region Q1 / Q2
		/// <summary>
		/// Toggles Q1 (IsQ1) for the account, like NVYenTuO: the focused cboxIsQ1 or a pending
		/// DatLichFlag (the switch from Q2) acts, with the Pro licence and a free "tnq12" unit.
		/// </summary>
		public void NVQ1ToChau(AutoAccount account)
		{
			NVQ12ToChau(account, true);
		}

		/// <summary>
		/// Toggles Q2 (IsQ2) for the account, like NVQ1ToChau through cboxIsQ2.
		/// </summary>
		public void NVQ2ToChau(AutoAccount account)
		{
			NVQ12ToChau(account, false);
		}

		/// <summary>
		/// The shared body of the two toggles. Switching on is refused on SubVersion 4 with
		/// EnableQ12 at 0, and when the "tnq12" units are all used by other characters and buying
		/// one more does not help. On success every other routine is cleared, the quest state
		/// reset and the AI turned on in mode NHIEMVU; switching off stops the character.
		/// </summary>
		void NVQ12ToChau(AutoAccount account, bool isQ1)
		{
			if (account == null || !frmLogin.SymeTia.Settings.IsPro1)
			{
				return;
			}
			CheckBox cbox = isQ1 ? cboxIsQ1 : cboxIsQ2;
			bool datLich = account.MyFlag.DatLichFlag;
			if (!cbox.Focused && !datLich)
			{
				return;
			}
			account.MyFlag.DatLichFlag = false;
			bool batLen = !(isQ1 ? account.Myself.IsQ1 : account.Myself.IsQ2);
			lvAllAccounts.Focus();
			string title = langCharacter + account.Myself.Name;
			if (!batLen)
			{
				SetQ12(account, isQ1, false);
				account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);
				account.Myself.Status = AllEnums.CharStatuses.IDLE;
				account.IsAIEnabled = false;
				notifyIcon.ShowBalloonTip(5000, title, isQ1 ? langQ1Stop : langQ2Stop, ToolTipIcon.Info);
				return;
			}
			if (account.Target.SubVersion == 4 && frmLogin.SymeTia.Settings.EnableQ12 == 0)
			{
				notifyIcon.ShowBalloonTip(5000, title, langDisableTinhNang, ToolTipIcon.Info);
				return;
			}
			string tnkey = "tnq12";
			int myTNCount = GetCurrentIsTN(account, tnkey);
			bool flagGood = myTNCount < frmLogin.SymeTia.Settings.Account.MyLicense.CountUnit(tnkey);
			if (!flagGood)
			{
				account.MyFlag.waitMsgBox = true;
				this.ExtendTinhnang(1, 0, tnkey, false, datLich);
				flagGood = frmLogin.SymeTia.Settings.Account.MyLicense.CountUnit(tnkey) > myTNCount;
				account.MyFlag.waitMsgBox = false;
			}
			if (!flagGood)
			{
				notifyIcon.ShowBalloonTip(5000, title, langQ12NoGG, ToolTipIcon.Info);
				return;
			}
			SetQ12(account, isQ1, DisableNhiemVu(account));
			account.IsAIEnabled = true;
			account.Myself.InMapPathPoints.Clear();
			account.Myself.InPathPointIndex = 0;
			account.Myself.indexPPcalc = true;
			account.Myself.actionFlag = 0;
			account.Myself.QuestStep = 0;
			account.MyQuai.FirstAttackArray.Clear();
			account.MyFlag.phubanFlag = 0;
			account.Myself.NhiemVuQuaiID = -1;
			account.Myself.Status = AllEnums.CharStatuses.IDLE;
			account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
			account.Myself.MoveAcrossMap = false;
			account.Myself.MoveLongTrigger = false;
			account.Myself.IsLongMove = false;
			notifyIcon.ShowBalloonTip(5000, title, isQ1 ? langQ1Start : langQ2Start, ToolTipIcon.Info);
		}

		static void SetQ12(AutoAccount account, bool isQ1, bool value)
		{
			if (isQ1)
			{
				account.Myself.IsQ1 = value;
			}
			else
			{
				account.Myself.IsQ2 = value;
			}
		}
		#endregion

		#region Nhiệm vụ khác
		void cboxIsPHLM_CheckedChanged(object sender, EventArgs e)
		{
			NVPHLM(frmLogin.GAuto.CurrentAuto);
		}

		void cboxKyCuoc_CheckedChanged(object sender, EventArgs e)
		{
			NVKyCuoc(frmLogin.GAuto.CurrentAuto);
		}

		void cboxThuHoach_CheckedChanged(object sender, EventArgs e)
		{
			NVThuHoach(frmLogin.GAuto.CurrentAuto);
		}

		void cboxIsYTO_CheckedChanged(object sender, EventArgs e)
		{
			NVYenTuO(frmLogin.GAuto.CurrentAuto);
		}

		void cboxIsQ1_CheckedChanged(object sender, EventArgs e)
		{
			NVQ1ToChau(frmLogin.GAuto.CurrentAuto);
		}

		void cboxIsQ2_CheckedChanged(object sender, EventArgs e)
		{
			NVQ2ToChau(frmLogin.GAuto.CurrentAuto);
		}

		/// <summary>
		/// The shared toggle of the routines that only the account loop runs, in NVCauPhuc's
		/// shape: with the Pro licence, the focused box flips its routine's flag; on, the flag takes
		/// what DisableNhiemVu returns, the quest state is reset and the AI runs in mode NHIEMVU;
		/// off, the character stops and idles.
		/// </summary>
		void cboxNhiemVu_CheckedChanged(object sender, EventArgs e)
		{
			AutoAccount account = frmLogin.GAuto.CurrentAuto;
			CheckBox cbox = (CheckBox)sender;
			if (account != null && frmLogin.GAuto.Settings.IsPro1 && cbox.Focused)
			{
				ref bool flag = ref CoNhiemVu(account.Myself, cbox);
				flag = !flag;
				lvAllAccounts.Focus();
				if (flag)
				{
					flag = DisableNhiemVu(account);
					account.IsAIEnabled = true;
					account.Myself.Status = AllEnums.CharStatuses.IDLE;
					account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
					account.Myself.MoveAcrossMap = false;
					account.Myself.MoveLongTrigger = false;
					account.Myself.IsLongMove = false;
					account.ResetEventString();
					account.ResetPacketMsg();
					account.Myself.QuestStep = 0;
					account.Myself.NhiemVuQuaiID = -1;
					account.Myself.NhiemVuFinish = false;
					notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langNhiemVuStart + cbox.Text, ToolTipIcon.Info);
					return;
				}
				account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);
				account.Myself.Status = AllEnums.CharStatuses.IDLE;
				account.IsAIEnabled = false;
				notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langNhiemVuStop + cbox.Text, ToolTipIcon.Info);
			}
		}

		/// <summary>The flag of Myself that the box toggles.</summary>
		ref bool CoNhiemVu(MainPlayerClass me, CheckBox cbox)
		{
			if (cbox == cboxIsDaoBTD) return ref me.isDaoBTD;
			if (cbox == cboxIsBachHoaDuyen) return ref me.isBachHoaDuyen;
			if (cbox == cboxIsDoiThoiVang) return ref me.isDoiThoiVang;
			if (cbox == cboxIsDoiLinhHonToaiPhien) return ref me.isDoiLinhHonToaiPhien;
			if (cbox == cboxIsDoiPhieuTienVang) return ref me.isDoiPhieuTienVang;
			if (cbox == cboxIsPMP) return ref me.isPMP;
			if (cbox == cboxIsLLTB) return ref me.isLLTB;
			return ref me.isThuyLao;
		}
		#endregion

		#region Nhóm
		/// <summary>
		/// The account walks to its training centre (LenBai) and fights there again (AI on,
		/// DANHTUDO); the code has no recovery step of its own for it. No account, nothing.
		/// </summary>
		void HoiSucLenBai(AutoAccount account)
		{
			if (account == null)
			{
				return;
			}
			LenBai(account);
			account.Settings.AIMode = AllEnums.AIModes.DANHTUDO;
			account.IsAIEnabled = true;
		}

		/// <summary>
		/// The account invites every other attached character that is not yet in its party. No
		/// account, nothing.
		/// </summary>
		void MoiDoiCaNhom(AutoAccount account)
		{
			if (account == null)
			{
				return;
			}
			List<AutoAccount> thanhVien = GA.LayThanhVienParty(account);
			foreach (AutoAccount other in frmLogin.GAuto.AllAutoAccounts.ToArray())
			{
				if (other != account && !thanhVien.Contains(other))
				{
					account.CallInviteParty(other.Myself.ID);
				}
			}
		}

		/// <summary>The account walks to its training centre (CenterX, CenterY). No account, nothing.</summary>
		void LenBai(AutoAccount account)
		{
			if (account == null)
			{
				return;
			}
			account.Myself.Status = AllEnums.CharStatuses.IDLE;
			account.CallMoveTo((int)account.Settings.CenterX, (int)account.Settings.CenterY);
		}

		/// <summary>Sends the party action "follow" (1), so the members follow the key.</summary>
		void BuocDiTheoKey(AutoAccount account)
		{
			GA.PartyDoSomething(account, true, 1);
		}
		#endregion

		/// <summary>
		/// The buy-and-go-train run has no route in this code: the account's log says so.
		/// </summary>
		void MuaDoDiTrain(AutoAccount account)
		{
			GA.WriteUserLog(langMuaDoChuaCo, account);
		}

		#region Bản quyền
		/// <summary>
		/// The licence window: asks the licence server (the stand-in refuses) and shows its answer
		/// in a box that closes by itself. The code passes false for modal or nothing.
		/// </summary>
		public static void OpenFrmLicenseNew(bool modal = false)
		{
			GA.ShowMessage(LicenseServer.KeepAlive() ? langLicenseOK : LicenseServer.TuChoi, langLicenseTitle, 15 * 1000);
		}

		/// <summary>
		/// The seconds from now to the end of key's session once addSeconds are bought, asked from
		/// the licence server. flagQuestion tells that a session is running (it is extended). With
		/// the licence refused there is no session: the bought time starts now.
		/// </summary>
		public int GetSessionExpire(int seconds, out bool flagQuestion, string key, int addSeconds, bool laQuest)
		{
			int conLai;
			if (LicenseServer.GetSessionExpire(key, out conLai) && conLai > 0)
			{
				flagQuestion = true;
				return conLai + addSeconds;
			}
			flagQuestion = false;
			return addSeconds;
		}

		/// <summary>
		/// The server's price and duration for a quest key; with the licence refused both stay as
		/// given.
		/// </summary>
		public void CalcQuestPrice(ref int price, ref TimeSpan ts, string key)
		{
			LicenseServer.CalcQuestPrice(key, ref price, ref ts);
		}

		/// <summary>
		/// Fills frmLogin's three server lists from the game-login server.
		/// </summary>
		public void GetGLoginServers()
		{
			frmLogin.VNGServers = GameLoginServer.GetVNGServers();
			frmLogin.TKServers = GameLoginServer.GetTKServers();
			frmLogin.TKMinorServers = GameLoginServer.GetTKMinorServers();
		}
		#endregion
	}
}
