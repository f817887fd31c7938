/*
 * Event handlers of the main window that turn control input into per-account state for the account
 * in frmLogin.GAuto.CurrentAuto. Most handlers copy a control's value into that account's Settings
 * only while the control has focus. Start buttons do three things: build a GScript by passing
 * command strings to GScriptEngine.ScriptMe, hand it to the account's ScriptEngine, and set an AI
 * mode. They also flip a per-task flag, so the same button both starts and stops the routine.
 * NVAcTac calls DisableNhiemVu and ResetPhoBan to clear other task flags and quest progress before
 * it starts. The MouseDown and MouseUp handlers of lvAllAccounts share _itemDnD to reorder
 * accounts by dragging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
namespace SydeDex
{
	public partial class frmMain : Form
	{
 #region Hai Dua
        /// <summary>
        /// Builds the whole route script on every click, then toggles IsHaiDua at the end; that
        /// toggle alone decides whether this click starts or stops the routine.
        /// </summary>
        private void btnDuaHauStart_Click(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				// The character is set idle, and its cross-map and long-move triggers are cleared,
				// before any new script is attached.
				currentAuto.Myself.Status = SydeDex.AllEnums.CharStatuses.IDLE;
				currentAuto.Myself.MoveAcrossMap = false;
				currentAuto.Myself.MoveLongTrigger = false;
				// Commands go to ScriptMe one per call, in the order the route needs them: reach
				// the guild, dismount, read the guild id, talk to NPC 808150 twice, then take the
				// quest with argument 0.
				GScript gscript = new GScript();
				GScriptEngine.ScriptMe("gotobang", gscript);
				GScriptEngine.ScriptMe("unmount", gscript);
				GScriptEngine.ScriptMe("getthanhbangid", gscript);
				GScriptEngine.ScriptMe("movetalknpc,129,98,808150,-1,-1,true", gscript);
				GScriptEngine.ScriptMe("movetalknpc,129,98,808150,1,-1,false", gscript);
				GScriptEngine.ScriptMe("nhanquestduahau,0", gscript);
				// City travel is used only when cboDHFromCity is set and cboxDuaHauCity is 0, 1 or
				// 2. The index picks the fourth field of the second talk: 0 gives 11, 1 gives 28,
				// 2 gives 27. For example, index 1 yields "movetalknpc,99,54,805009,28,-1,false".
				if (currentAuto.Settings.cboDHFromCity && currentAuto.Settings.cboxDuaHauCity >= 0 && currentAuto.Settings.cboxDuaHauCity <= 2)
				{
					int menuIndex = 11;
					if (currentAuto.Settings.cboxDuaHauCity == 0)
					{
						menuIndex = 11;
					}
					else if (currentAuto.Settings.cboxDuaHauCity == 1)
					{
						menuIndex = 28;
					}
					else if (currentAuto.Settings.cboxDuaHauCity == 2)
					{
						menuIndex = 27;
					}
					GScriptEngine.ScriptMe("movetalknpc,99,54,805009,29,-1,true", gscript);
					GScriptEngine.ScriptMe("movetalknpc,99,54,805009," + menuIndex.ToString() + ",-1,false", gscript);
					GScriptEngine.ScriptMe("delay,5000", gscript);
				}
				else if (!currentAuto.Settings.cboDHFromCity)
				{
					GScriptEngine.ScriptMe("moveto,100,99", gscript);
					GScriptEngine.ScriptMe("moveto,99,157", gscript);
					GScriptEngine.ScriptMe("delay,2000", gscript);
					GScriptEngine.ScriptMe("portalconfirm", gscript);
					GScriptEngine.ScriptMe("delay,5000", gscript);
				}
				// posX, posY, mapID and npcID keep 0 or -1 when nothing is found.
				int posX = 0;
				int posY = 0;
				int mapID = -1;
				int npcID = -1;
				// A map setting of -1 means none is chosen. The script then ends after the
				// outbound steps, and "repeat" is not added.
				if (currentAuto.Settings.cboxDuaHauMaps != -1)
				{
					mapID = currentAuto.Settings.cboxDuaHauMaps;
					// The first DuaHauDB entry whose MapID matches supplies the position and NPC;
					// any later matches are ignored.
					foreach (DuaHauDBElement duaHauDBElement in frmLogin.GAuto.DuaHauDB)
					{
						if (duaHauDBElement.MapID == currentAuto.Settings.cboxDuaHauMaps)
						{
							posX = duaHauDBElement.PosX;
							posY = duaHauDBElement.PosY;
							npcID = duaHauDBElement.NPC_ID;
							break;
						}
					}
					// A zero coordinate counts as missing. If DuaHauDB holds 0 for PosX or PosY,
					// every remaining step, the return included, is left out.
					if (posX != 0 && posY != 0 && mapID != -1 && npcID != -1)
					{
						GScriptEngine.ScriptMe(string.Format("moveto,{0},{1},{2}", posX.ToString(), posY.ToString(), mapID.ToString()), gscript);
						GScriptEngine.ScriptMe(string.Format("movetalknpc,{0},{1},808150,-1,-1,true", posX.ToString(), posY.ToString()), gscript);
						GScriptEngine.ScriptMe("delay,2000", gscript);
						// The return leg mirrors the outbound choice. Each city index picks a
						// fixed moveto and talk pair whose moveto third field is 0, 1 or 2.
						if (currentAuto.Settings.cboDHFromCity && currentAuto.Settings.cboxDuaHauCity >= 0 && currentAuto.Settings.cboxDuaHauCity <= 2)
						{
							if (currentAuto.Settings.cboxDuaHauCity == 0)
							{
								GScriptEngine.ScriptMe("moveto,237,235,0", gscript);
								GScriptEngine.ScriptMe("movetalknpc,237,237,30,6,177,true", gscript);
							}
							else if (currentAuto.Settings.cboxDuaHauCity == 1)
							{
								GScriptEngine.ScriptMe("moveto,321,264,1", gscript);
								GScriptEngine.ScriptMe("movetalknpc,321,264,1084,6,156,true", gscript);
							}
							else if (currentAuto.Settings.cboxDuaHauCity == 2)
							{
								GScriptEngine.ScriptMe("moveto,179,121,2", gscript);
								GScriptEngine.ScriptMe("movetalknpc,179,121,2093,6,163,true", gscript);
							}
							GScriptEngine.ScriptMe("delay,5000", gscript);
						}
						else if (currentAuto.Settings.txtDHBangID != -1)
						{
							mapID = -1;
							foreach (AdvancedPath advancedPath in frmLogin.GAuto.AutoPathDB)
							{
								if (advancedPath.ToMapID == currentAuto.Settings.txtDHBangID)
								{
									posX = advancedPath.GatePosX;
									posY = advancedPath.GatePosY;
									int npcMenuTypeID = advancedPath.NPCMenuTypeID_1;
									int npcMenuIndex = advancedPath.NPCMenuIndex_1;
									npcID = advancedPath.NPC_ID;
									mapID = advancedPath.MapID;
									// Incomplete gate data ends the search without adding
									// commands; no other path with the same ToMapID is tried.
									if (posX == 0 || posY == 0 || npcMenuTypeID == 0 || npcID == -1)
									{
										break;
									}
									GScriptEngine.ScriptMe(string.Format("moveto,{0},{1},{2}", posX.ToString(), posY.ToString(), mapID.ToString()), gscript);
									// Fields in order: gate x, gate y, menu type, menu index, NPC
									// id.
									GScriptEngine.ScriptMe(string.Format("movetalknpc,{0},{1},{2},{3},{4},true", new object[]
									{
										posX.ToString(),
										posY.ToString(),
										npcMenuTypeID.ToString(),
										npcMenuIndex.ToString(),
										npcID.ToString()
									}), gscript);
									GScriptEngine.ScriptMe("delay,5000", gscript);
									break;
								}
							}
						}
						// Both return branches end by walking to 45,74, the spot where the later
						// talk to NPC 808150 takes place.
						GScriptEngine.ScriptMe("moveto,100,99", gscript);
						GScriptEngine.ScriptMe("moveto,45,74", gscript);
						if (currentAuto.Settings.cboDHAlertTuu)
						{
							GScriptEngine.ScriptMe("playsound", gscript);
						}
						// With cboDHAutoNV on, the quest is handed in with argument 1 (the first
						// take used 0), and cboDHAutoPick adds a pick-up step. With it off, the
						// option "repeat" is set to 0 instead.
						if (currentAuto.Settings.cboDHAutoNV)
						{
							GScriptEngine.ScriptMe("movetalknpc,45,74,808150,-1,-1,true", gscript);
							GScriptEngine.ScriptMe("delay,1000", gscript);
							GScriptEngine.ScriptMe("nhanquestduahau,1", gscript);
							if (currentAuto.Settings.cboDHAutoPick)
							{
								GScriptEngine.ScriptMe("pickallboc,808", gscript);
							}
						}
						else
						{
							gscript.ScriptOptions.Add("repeat", 0);
						}
					}
				}
				// The script and AIMode are replaced even when this click is stopping the routine.
				currentAuto.ScriptEngine.Script = gscript;
				currentAuto.Settings.AIMode = SydeDex.AllEnums.AIModes.NHIEMVU;
				// On start, RunTimes and Index are reset to 0 so the engine begins at the first
				// command with a fresh run count.
				currentAuto.Myself.IsHaiDua = !currentAuto.Myself.IsHaiDua;
				if (currentAuto.Myself.IsHaiDua)
				{
					currentAuto.IsAIEnabled = true;
					currentAuto.ScriptEngine.RunTimes = 0;
					currentAuto.ScriptEngine.Index = 0;
					currentAuto.ScriptEngine.IsOn = true;
					return;
				}
				// Stopping turns off the AI and the engine, moves the character to its own current
				// position, and marks it idle.
				currentAuto.IsAIEnabled = false;
				currentAuto.ScriptEngine.IsOn = false;
				currentAuto.CallMoveFlashPos((int)currentAuto.Myself.PosX, (int)currentAuto.Myself.PosY);
				currentAuto.Myself.Status = SydeDex.AllEnums.CharStatuses.IDLE;
			}
		}

		private void DisplayHaiDua()
		{
  
		}
		
        #endregion

        #region MapMonsters
      
		/// <summary>
		/// Calls CallBringWindowUp on the game client's main window handle with argument 3.
		/// </summary>
		private void btnSearchNPC_Click(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				currentAuto.CallBringWindowUp(currentAuto.Target.MainWindowHandle, 3);
			}
		}
        #endregion
 
        #region AC   
        /// <summary>
        /// CheckedChanged also fires when Checked is set from code. The Focused test lets only a
        /// change the user makes reach Settings, and every checkbox handler below follows this
        /// pattern.
        /// </summary>
        private void cboxNMPKBuff_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxNMPKBuff = checkBox.Checked;
			}
		}

		private void richLog_TextChanged(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// GetMapIDMini turns the shown map name into an id; a negative result leaves the setting
		/// unchanged.
		/// </summary>
		private void cboATMaps_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox.Text != "" && comboBox.Focused)
			{
				int mapIDMini = GA.GetMapIDMini(comboBox.Text);
				if (mapIDMini >= 0 && frmLogin.GAuto.CurrentAuto != null)
				{
					frmLogin.GAuto.CurrentAuto.Settings.cboATMaps = mapIDMini;
				}
			}
		}
		private void btnATStart_Click(object sender, EventArgs e)
		{
			NVAcTac(frmLogin.GAuto.CurrentAuto);
		}
		/// <summary>
		/// Toggles the AcTac routine, and only when IsPro1 is set. It proceeds when the call comes
		/// from the focused cboxIsAcTac, the hotkey flag, or a pending DatLichFlag.
		/// </summary>
		public void NVAcTac(AutoAccount account)
		{
			if (account != null && frmLogin.GAuto.Settings.IsPro1)
			{
				if (cboxIsAcTac.Focused || account.Myself.hotkeyIsAcTac || account.MyFlag.DatLichFlag)
				{
					// DatLichFlag is cleared before anything else, so one scheduled trigger causes
					// at most one toggle.
					account.MyFlag.DatLichFlag = false;
					// A party of more than two needs the party key. For example, 3 members and no
					// key is refused, while 2 members without the key goes ahead.
					if (!account.IsPartyKey() && account.MyParty.PartyNumbers > 2)
					{
						GA.ShowBalloon(langMustBePTKey, langNotPTKey, account, 10000, new object[0]);
						account.Myself.IsAcTac = false;
						return;
					}
					// The hotkey flag is cleared right after the toggle, so one key press toggles
					// once.
					account.Myself.IsAcTac = !account.Myself.IsAcTac;
					account.Myself.hotkeyIsAcTac = false;
					// Moving focus to the account list takes it off cboxIsAcTac, so that box's
					// Focused state no longer satisfies the first condition.
					lvAllAccounts.Focus();
					if (account.Myself.IsAcTac)
					{
						// A client whose SubVersion is 4 cannot start while EnableAT is 0; the
						// flag is put back to false.
						if (account.Target.SubVersion == 4 && frmLogin.GAuto.Settings.EnableAT == 0)
						{
							account.Myself.IsAcTac = false;
							notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langDisableTinhNang, ToolTipIcon.Info);
							return;
						}
						// DisableNhiemVu clears every task flag, IsAcTac included, and then
						// returns true. Assigning that result turns IsAcTac back on, so the call
						// has to come after the toggle.
						account.Myself.IsAcTac = DisableNhiemVu(account);
						account.IsAIEnabled = true;
						account.Myself.Status = SydeDex.AllEnums.CharStatuses.IDLE;
						account.Settings.AIMode = SydeDex.AllEnums.AIModes.NHIEMVU;
						account.Myself.MoveAcrossMap = false;
						account.Myself.MoveLongTrigger = false;
						account.Myself.IsLongMove = false;
						account.MyFlag.phubanActionCounter = 0;
						// A NUKER character is switched to the DANHGOMQUAI fighting mode for this
						// routine.
						if (account.Myself.CharType == SydeDex.AllEnums.CharTypes.NUKER)
						{
							account.Settings.FightMode = SydeDex.AllEnums.FightingModes.DANHGOMQUAI;
						}
						// Dungeon and quest progress is cleared so the routine starts from step 0.
						ResetPhoBan(account);
						notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langATStart, ToolTipIcon.Info);
						return;
					}
					// Stop path: the character is moved to its own position, set idle, and the AI
					// is turned off.
					account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);
					account.Myself.Status = SydeDex.AllEnums.CharStatuses.IDLE;
					account.IsAIEnabled = false;
					notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langATStop, ToolTipIcon.Info);
				}
			}
		}

		/// <summary>
		/// Resets dungeon flags, path point lists and indexes, timestamps (to 0), previousMapID (to
		/// -1) and the quest step counters, then calls the account's own reset helpers. Any
		/// exception is caught, and the fields after the failing one keep their old values.
		/// </summary>
		public static void ResetPhoBan(AutoAccount account)
		{
			try
			{
				account.Myself.PhuBanAB = false;
				account.Myself.PhuBanLinhThu = false;
				account.Myself.PhoBanSavedMapID = -1;
				account.Myself.PhoBanTheoSau = false;
				account.Myself.PhoBanVaoMap = false;
				account.Myself.OutPathPointIndex = 0;
				account.Myself.OutMapPathPoints.Clear();
				account.Myself.InMapPathPoints.Clear();
				account.Myself.InPathPointIndex = 0;
				account.Myself.MyLastStamp = 0L;
				account.Myself.NoTargetStamp = 0L;
				account.Myself.QuaiDiedStamp = 0L;
				account.Myself.hetquaiStamp = 0L;
				account.Myself.EventStamp = 0L;
				account.Myself.previousMapID = -1;
				account.Myself.PBEnding = false;
				account.Myself.PBxong1vong = false;
				account.Myself.hasQuai = false;
				account.ResetPacketMsg();
				account.ResetEventString();
				account.CallResetNhiemVuData();
				account.Myself.QuestStep = 0;
				account.Myself.actionFlag = 0;
				account.Myself.actionCounter = 0;
				account.MyFlag.phubanActionCounter = 0;
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Clears every per-task flag on Myself so that a task set after it is the only one
		/// flagged. A null account changes nothing, and the result is always true.
		/// </summary>
		public static bool DisableNhiemVu(AutoAccount account)
		{
			bool result = true;
			try
			{
				if (account != null)
				{
					account.Myself.IsKhaiKhoang = false;
					account.Myself.IsTrongTrot = false;
					account.Myself.IsAcTac = false;
					account.Myself.IsAcBa = false;
					account.Myself.IsLinhThu = false;
					account.Myself.IsTrungAc = false;
					account.Myself.isBachHoaDuyen = false;
					account.Myself.IsLuyenKim = false;
					account.Myself.IsXayDung = false;
					account.Myself.IsTBB = false;
					account.Myself.IsTuDuongCon = false;
					account.Myself.IsTKC = false;
					account.Myself.isDaoBTD = false;
					account.Myself.IsKyCuoc = false;
					account.Myself.IsPHLM = false;
					account.Myself.isQSM = false;
					account.Myself.isCauPhuc = false;
					account.Myself.isCauNguyen = false;
					account.Myself.isDoatBaoRuong = false;
					account.Myself.IsCheDo = false;
					account.Myself.IsPhuBanTuyChinh = false;
					account.Myself.IsQ1 = false;
					account.Myself.IsQ2 = false;
					account.Myself.isTrongHoa = false;
					account.Myself.isBonHoa = false;
					account.Myself.isThuHoach = false;
					account.Myself.isNhatTuyet = false;
					account.Myself.isYTO = false;
					account.Myself.isTanThu = false;
					account.Myself.isDoiKimTamTi = false;
					account.Myself.isDoiChiTonCH = false;
					account.Myself.isThuTaiVanMay = false;
					account.Myself.isThienLongTueHong = false;
					account.Myself.isNguHanhPhapThiep = false;
					account.Myself.isLoLyHoa = false;
					account.Myself.isDoiKimTinhThach = false;
					account.Myself.isBuonDuaHau = false;
					account.Myself.isHuyItemNhiemVu = false;
					account.Myself.isDoiThoiVang = false;
					account.Myself.isDoiLinhHonToaiPhien = false;
					account.Myself.isDoiPhieuTienVang = false;
					account.Myself.isPMP = false;
					account.Myself.isLLTB = false;
					account.Myself.isThuyLao = false;
					account.Myself.isDoiThanBinhPhu = false;
					account.Myself.isNhanX2EXP = false;
					account.Myself.isThuBiChienMinh = false;
					account.Myself.isNhanLeBao = false;
					account.Myself.isNhanBongCauPhuc = false;
				}
			}
			catch (Exception)
			{
			}
			return result;
		}
        #endregion
        #region TN     
        /// <summary>
        /// The two buying-mode radios are kept exclusive by hand. AutoMua checked stores 0 and
        /// TheoChiDinh checked stores 1. Setting the other radio from code re-enters its handler,
        /// which returns at once because that radio lacks focus.
        /// </summary>
        private void rdioTNAutoMua_CheckedChanged(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null && rdioTNAutoMua.Focused)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				if (rdioTNAutoMua.Checked)
				{
					rdioTNTheoChiDinh.Checked = false;
					currentAuto.Settings.TNBuyingMode = AllEnums.TNBuyingModes.THEOSO;
					return;
				}
				rdioTNAutoMua.Checked = false;
				rdioTNTheoChiDinh.Checked = true;
				currentAuto.Settings.TNBuyingMode = AllEnums.TNBuyingModes.THEOCHIDINH;
			}
		}

		private void rdioTNTheoChiDinh_CheckedChanged(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null && rdioTNTheoChiDinh.Focused)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				if (rdioTNTheoChiDinh.Checked)
				{
					rdioTNAutoMua.Checked = false;
					currentAuto.Settings.TNBuyingMode = AllEnums.TNBuyingModes.THEOCHIDINH;
					return;
				}
				rdioTNAutoMua.Checked = true;
				currentAuto.Settings.TNBuyingMode = AllEnums.TNBuyingModes.THEOSO;
			}
		}

		private void cboxTNMinhGiaHigher_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxTNMinhGiaHigher = checkBox.Checked;
			}
		}

		private void cboxTNFriendGiaHigher_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxTNFriendGiaHigher = checkBox.Checked;
			}
		}

		/// <summary>
		/// TryParse leaves num at 0 on bad input, and only positive values are stored. For example,
		/// "150" stores 150, while "abc" or "0" keeps the previous value.
		/// </summary>
		private void txtTNMinhGiaHigher_TextChanged(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				TextBox textBox = sender as TextBox;
				if (textBox.Text != "" && textBox.Focused)
				{
					int num = 0;
					int.TryParse(textBox.Text, out num);
					if (num > 0)
					{
						frmLogin.GAuto.CurrentAuto.Settings.txtTNMinhGiaHigher = num;
					}
				}
			}
		}

		private void txtTNFriendGia_TextChanged(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				TextBox textBox = sender as TextBox;
				if (textBox.Text != "" && textBox.Focused)
				{
					int num = 0;
					int.TryParse(textBox.Text, out num);
					if (num > 0)
					{
						frmLogin.GAuto.CurrentAuto.Settings.txtTNFriendGia = num;
					}
				}
			}
		}

		/// <summary>
		/// GetItemIDFromName maps the shown item name to an id; a negative result is ignored.
		/// </summary>
		private void cboTNMinhItem_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox.Text != "" && comboBox.Focused)
			{
				int itemIDFromName = GA.GetItemIDFromName(comboBox.Text);
				if (itemIDFromName >= 0)
				{
					frmLogin.GAuto.CurrentAuto.Settings.cboTNMinhItem = itemIDFromName;
				}
			}
		}
		private void cboTNFriendItem_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox.Text != "" && comboBox.Focused)
			{
				int itemIDFromName = GA.GetItemIDFromName(comboBox.Text);
				if (itemIDFromName >= 0)
				{
					frmLogin.GAuto.CurrentAuto.Settings.cboTNFriendItem = itemIDFromName;
				}
			}
		}
		#endregion
		private void lblTNMinhItem_Click(object sender, EventArgs e)
		{
		}
		private void lblTNFriendItem_Click(object sender, EventArgs e)
		{
		}

		#region Micro

        #region ACMap GomQuai BuffQuanDoan
        private void cboxCanX4_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxCanX4 = checkBox.Checked;
			}
		}

		private void cboxGomQuaiKS_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxGomQuaiKS = checkBox.Checked;
			}
		}

		private void cboxNMBuffQuanDoan_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxNMBuffQuanDoan = checkBox.Checked;
			}
		}

		private void cboxBuffQuanDoan_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxBuffQuanDoan = checkBox.Checked;
			}
		}

		private void cboxBuffDongDoi_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void cboxBuffBanThan_CheckedChanged(object sender, EventArgs e)
		{
		}
        #endregion
		private void pictureBox2_Click(object sender, EventArgs e)
		{
		}

		private void cboxNMBuffList_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxNMBuffList = checkBox.Checked;
			}
		}

		/// <summary>
		/// Opens frmItemList without blocking, in DialogMode 0, for the current account.
		/// </summary>
		private void btnListNMBuff_Click(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				new frmItemList
				{
					DialogMode = 0,
					account = frmLogin.GAuto.CurrentAuto
				}.Show();
			}
		}

		private void cboxBuffHoTroOnOff_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxBuffHoTroOnOff = checkBox.Checked;
			}
		}

		private void cboxTNRunOnly_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxTNRunOnly = checkBox.Checked;
			}
		}
		private void cboxSkillOnOff_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxSkillOnOff = checkBox.Checked;
			}
		}
		/// <summary>
		/// PTTheoSauMode 0 is set with rdioTheoSauPT and 1 with rdioTheoSauAiDo; the pair is kept
		/// exclusive by hand.
		/// </summary>
		private void rdioTheoSauPT_CheckedChanged(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null && rdioTheoSauPT.Focused)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				if (rdioTheoSauPT.Checked)
				{
					rdioTheoSauAiDo.Checked = false;
					currentAuto.Settings.PTTheoSauMode = 0;
					return;
				}
				rdioTheoSauPT.Checked = false;
				rdioTheoSauAiDo.Checked = true;
				currentAuto.Settings.PTTheoSauMode = 1;
			}
		}

		private void rdioTheoSauAiDo_CheckedChanged(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null && rdioTheoSauAiDo.Focused)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				if (rdioTheoSauAiDo.Checked)
				{
					rdioTheoSauPT.Checked = false;
					currentAuto.Settings.PTTheoSauMode = 1;
					return;
				}
				rdioTheoSauPT.Checked = true;
				rdioTheoSauAiDo.Checked = false;
				currentAuto.Settings.PTTheoSauMode = 0;
			}
		}

		/// <summary>
		/// Empty text is never stored, so clearing the box keeps the last name.
		/// </summary>
		private void txtTheoSauName_TextChanged(object sender, EventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox.Text != "" && textBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.txtTheoSauName = textBox.Text;
			}
		}
		#endregion
		/// <summary>
		/// Records the current experience and time as a new baseline for measuring training speed.
		/// </summary>
		private void btnTrainExpReset_Click(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				currentAuto.Myself.trainExpSource = currentAuto.Myself.CurentExp;
				currentAuto.Myself.trainExpStamp = DateTime.Now;
			}
		}
		/// <summary>
		/// Compares the displayed text with the localized labels: langTimeby5Mins stores 1,
		/// langTimeby1Min stores 2, and any other text stores 0.
		/// </summary>
		private void cboTrainExpMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox.Text != "" && comboBox.Focused && frmLogin.GAuto.CurrentAuto != null)
			{
				if (comboBox.Text == langTimeby5Mins)
				{
					frmLogin.GAuto.CurrentAuto.Settings.cboTrainExpMode = 1;
					return;
				}
				if (comboBox.Text == langTimeby1Min)
				{
					frmLogin.GAuto.CurrentAuto.Settings.cboTrainExpMode = 2;
					return;
				}
				frmLogin.GAuto.CurrentAuto.Settings.cboTrainExpMode = 0;
			}
		}

		/// <summary>
		/// The new value is computed from the old Checked state before the item is flipped, so the
		/// setting and the menu check always end up equal.
		/// </summary>
		private void dựĐoánTốcĐộTrainToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmLogin.GAuto.Settings.optTrainSpeed = !dựĐoánTốcĐộTrainToolStripMenuItem.Checked;
			dựĐoánTốcĐộTrainToolStripMenuItem.Checked = !dựĐoánTốcĐộTrainToolStripMenuItem.Checked;
		}
		private void triệuTậpĐồngĐộiToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void tốcĐộTrainToolStripMenuItem_Click(object sender, EventArgs e)
		{
			tabDieuKhien.SelectedTab = tabTienIch;
		}

		private void cboxGomXongVeTam_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxGomXongVeTam = checkBox.Checked;
			}
		}

		#region Other Skills
        /// <summary>
        /// Needs both tboxIDBang and tBoxIDFriend to be set, neither being -1. It switches the
        /// account to THUONGNHAN with full auto, 20 rounds and self-receive. If
        /// ChayTNHuongNao(false) returns 2, SetTNChayVe runs; any other value runs SetTNChayDi.
        /// </summary>
        private void chạyThươngNhânToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				if (currentAuto.Settings.tboxIDBang != -1 && currentAuto.Settings.tBoxIDFriend != -1)
				{
					currentAuto.Settings.AIMode = SydeDex.AllEnums.AIModes.THUONGNHAN;
					currentAuto.Settings.cboxTNFullAuto = true;
					currentAuto.Settings.numTNRounds = 20;
					currentAuto.Settings.cboTNTuNhanPhieu = true;
					if (ChayTNHuongNao(false) == 2)
					{
						SetTNChayVe();
						return;
					}
					SetTNChayDi();
					return;
				}
				else
				{
					MessageBox.Show(langNeedBangInfo, langNotEnoughInfo, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		private void hồiSứcLênBãiToolStripMenuItem_Click(object sender, EventArgs e)
		{
			HoiSucLenBai(frmLogin.GAuto.CurrentAuto);
		}

		private void hồiSứcMuaBánToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void cboxPhuVeThanh_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxPhuVeThanh = checkBox.Checked;
			}
		}
        #endregion

		#region Moi Cho
        /// <summary>
        /// Records the item under the cursor (null on empty space) and raises inhibitAutoCheck for
        /// as long as the button is held.
        /// </summary>
        private void lvAllAccounts_MouseDown(object sender, MouseEventArgs e)
		{
			inhibitAutoCheck = true;
			_itemDnD = lvAllAccounts.GetItemAt(e.X, e.Y);
		}

		private void lvAllAccounts_MouseUp(object sender, MouseEventArgs e)
		{
			// A press that started on empty space does nothing on release.
			inhibitAutoCheck = false;
			if (_itemDnD == null)
			{
				return;
			}
			try
			{
				// The drop height is clamped to one pixel above the bottom of the last item. For
				// example, with the last item ending at 200, a release at 350 uses y 199. Using x
				// 0 makes the horizontal position irrelevant.
				int y = Math.Min(e.Y, lvAllAccounts.Items[lvAllAccounts.Items.Count - 1].GetBounds(ItemBoundsPortion.Entire).Bottom - 1);
				ListViewItem itemAt = lvAllAccounts.GetItemAt(0, y);
				if (itemAt != null)
				{
					Rectangle bounds = itemAt.GetBounds(ItemBoundsPortion.Entire);
					// The unclamped e.Y decides the side: upper half inserts before, lower half
					// after. For example, with top 40 and height 20, y 45 goes before and y 55
					// after, and a drop below the list goes after the last item.
					bool insertBefore = e.Y < bounds.Top + bounds.Height / 2;
					if (_itemDnD != itemAt)
					{
						if (insertBefore)
						{
							// The dragged item is removed before itemAt.Index is read, so the
							// index already reflects the shift. For example, dragging item 1 onto
							// the upper half of item 3 reads index 2 and lands directly above that
							// item.
							lvAllAccounts.Items.Remove(_itemDnD);
							lvAllAccounts.Items.Insert(itemAt.Index, _itemDnD);
						}
						else
						{
							lvAllAccounts.Items.Remove(_itemDnD);
							lvAllAccounts.Items.Insert(itemAt.Index + 1, _itemDnD);
						}
					}
					// The drop marker values are reset to -1 and the list is repainted.
					lvAllAccounts.LineAfter = (lvAllAccounts.LineBefore = -1);
					lvAllAccounts.Invalidate();
				}
			}
			finally
			{
				// Runs even if the move throws: the drag item is cleared and the cursor restored,
				// so the next release starts clean.
				_itemDnD = null;
				Cursor = Cursors.Default;
			}
		}
		private void cboxNoTheoSau_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxNoTheoSau = checkBox.Checked;
			}
		}

		private void mờiĐộiTấtCảToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MoiDoiCaNhom(frmLogin.GAuto.CurrentAuto);
		}

		private void lênBãiToolStripMenuItem_Click(object sender, EventArgs e)
		{
			LenBai(frmLogin.GAuto.CurrentAuto);
		}

		/// <summary>
		/// When the box is checked, rdioDanhTheoKey is selected. When unchecked, the radio stays
		/// selected only if cboxDanhHoTro is set. These changes from code don't run SetDanhTheoKey,
		/// because that radio's handler needs focus.
		/// </summary>
		private void cboxOnlyTheoKey_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			if (frmLogin.GAuto.CurrentAuto != null && checkBox.Focused)
			{
				frmLogin.GAuto.CurrentAuto.Settings.cboxDanhTheoKey = checkBox.Checked;
				if (checkBox.Checked)
				{
					rdioDanhTheoKey.Checked = true;
					return;
				}
				if (!checkBox.Checked)
				{
					if (frmLogin.GAuto.CurrentAuto.Settings.cboxDanhHoTro)
					{
						rdioDanhTheoKey.Checked = true;
						return;
					}
					rdioDanhTheoKey.Checked = false;
				}
			}
		}
		/// <summary>
		/// Acts only when the user selects this radio on tabCoBan. It clears the other three
		/// fighting-mode radios and applies DANHTUNGCON through SetDanhTheoKey.
		/// </summary>
		private void rdioDanhTheoKey_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;
			if (frmLogin.GAuto.CurrentAuto != null && radioButton.Checked && tabDieuKhien.SelectedTab == tabCoBan && radioButton.Focused)
			{
				rdioGomQuai.Checked = false;
				modeTUNGCON.Checked = false;
				rdioDanhTheoAi.Checked = false;
				SetDanhTheoKey(frmLogin.GAuto.CurrentAuto);
			}
		}
		/// <summary>
		/// FightMode is always set. TempFightMode and the two follow flags are set only when Myself
		/// exists.
		/// </summary>
		public static void SetDanhTheoKey(AutoAccount account)
		{
			account.Settings.FightMode = SydeDex.AllEnums.FightingModes.DANHTUNGCON;
			if (account.Myself != null)
			{
				account.Myself.TempFightMode = SydeDex.AllEnums.FightingModes.DANHTUNGCON;
				account.Settings.cboxDanhTheoKey = true;
				account.Settings.cboxDanhTheoAi = false;
			}
		}

		/// <summary>
		/// Calls TrieuTapCaNhom for the current account with both flags true.
		/// </summary>
		private void triệuTậpCảNhómToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GA.TrieuTapCaNhom(frmLogin.GAuto.CurrentAuto, true, true);
		}

		/// <summary>
		/// Does nothing when no account is selected.
		/// </summary>
		private void buộcĐiTheoKeyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				BuocDiTheoKey(frmLogin.GAuto.CurrentAuto);
			}
		}
        #endregion
    }
}
