/*
 * Copies the selected account's saved options from frmLogin.GAuto.CurrentAuto into the form's
 * controls, with one Populate method per tab, and each method does nothing when no account is
 * selected. PopulateSkillsToCombo turns the account's learned skills into sorted, de-duplicated
 * "key - name" strings for one of three skill combo boxes. StripSkillName later recovers the name
 * part, so removal, delay editing and delay lookup can match a list row back to a SkillPlayItem by
 * name. ConvertToVBD turns a money amount into a three-part currency label. Many writes are
 * guarded, so a control is assigned only when it differs from the saved value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SydeDex
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Fills the basic combat tab in three steps: the NGAMI-only buff and pet options, then the
		/// options every menpai has (map, centre coordinates, fight flags), and last the fight-mode
		/// radio buttons.
		/// </summary>
		void PopulateTabCoBan()
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				if (frmLogin.GAuto.CurrentAuto.Myself != null
					&& frmLogin.GAuto.CurrentAuto.Myself.Menpai == AllEnums.Menpais.NGAMI)
				{
					// The (decimal) casts match NumericUpDown.Value, which throws
					// ArgumentOutOfRangeException when a saved value falls outside the control's
					// Minimum and Maximum.
					if (numNgaMyBuff.Value != (decimal)frmLogin.GAuto.CurrentAuto.Settings.numNgaMyBuff)
					{
						numNgaMyBuff.Value = (decimal)frmLogin.GAuto.CurrentAuto.Settings.numNgaMyBuff;
					}
					if (cboxPhatQuangPhoChieu.Checked != frmLogin.GAuto.CurrentAuto.Settings.usePhatQuangPhoChieu)
					{
						cboxPhatQuangPhoChieu.Checked = frmLogin.GAuto.CurrentAuto.Settings.usePhatQuangPhoChieu;
					}
					if (numPhatQuangDelay.Value != (decimal)frmLogin.GAuto.CurrentAuto.Settings.numPhatQuangDelay)
					{
						numPhatQuangDelay.Value = (decimal)frmLogin.GAuto.CurrentAuto.Settings.numPhatQuangDelay;
					}

					if (cboxBuffPet.Checked != frmLogin.GAuto.CurrentAuto.Settings.cboxBuffPet)
					{
						cboxBuffPet.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxBuffPet;
					}

					if (numBuffPet.Value != (decimal)frmLogin.GAuto.CurrentAuto.Settings.numBuffPet)
					{
						numBuffPet.Value = (decimal)frmLogin.GAuto.CurrentAuto.Settings.numBuffPet;
					}

					if (cboxNMUutienself.Checked != frmLogin.GAuto.CurrentAuto.Settings.cboxNMUutienself)
					{
						cboxNMUutienself.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxNMUutienself;
					}
					if (cboxNMBuffList.Checked != frmLogin.GAuto.CurrentAuto.Settings.cboxNMBuffList)
					{
						cboxNMBuffList.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxNMBuffList;
					}
					if (cboxNMBuffQuanDoan.Checked != frmLogin.GAuto.CurrentAuto.Settings.cboxNMBuffQuanDoan)
					{
						cboxNMBuffQuanDoan.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxNMBuffQuanDoan;
					}
					if (numBuffPartyPercent.Value != (decimal)frmLogin.GAuto.CurrentAuto.Settings.numBuffPartyXH)
					{
						numBuffPartyPercent.Value = (decimal)frmLogin.GAuto.CurrentAuto.Settings.numBuffPartyXH;
					}
					if (numBuffPhamVi.Value != (decimal)frmLogin.GAuto.CurrentAuto.Settings.numBuffPhamVi)
					{
						numBuffPhamVi.Value = (decimal)frmLogin.GAuto.CurrentAuto.Settings.numBuffPhamVi;
					}
                    // Unlike the guarded writes above, these two checkboxes are assigned every
                    // time.
                    cboxPetList.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxPetList;
                    cboxNMUutienboc.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxNMUutienboc;
                }
				string formattedx;
				// The "0" format rounds the saved double to a whole number for the text box, e.g.
				// CenterX 123.6 is shown as "124".
				formattedx = frmLogin.GAuto.CurrentAuto.Settings.CenterX.ToString("0");
				string formattedy = frmLogin.GAuto.CurrentAuto.Settings.CenterY.ToString("0");

				if (cboxDanhQuai.Checked != frmLogin.GAuto.CurrentAuto.Settings.cboxDanhQuai)
				{
					cboxDanhQuai.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxDanhQuai;
				}
				if (cboxBanKinh.Checked != frmLogin.GAuto.CurrentAuto.Settings.cboxBanKinh)
				{
					cboxBanKinh.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxBanKinh;
				}
				if (cboxNMBuff.Checked != currentAuto.Settings.cboxNMBuff)
				{
					cboxNMBuff.Checked = currentAuto.Settings.cboxNMBuff;
				}
				// This flag comes from the shared frmLogin.GAuto.Settings, not from the account's
				// own settings, so it is the same for every account.
				if (cboxNMBuffSelectTarget.Checked != frmLogin.GAuto.Settings.cboxNMBuffSelectTarget)
				{
					cboxNMBuffSelectTarget.Checked = frmLogin.GAuto.Settings.cboxNMBuffSelectTarget;
				}
				if (cboTrainMaps.Text != currentAuto.Settings.MapName)
				{
					cboTrainMaps.Text = currentAuto.Settings.MapName;
				}
				if (txtToaDoX.Text != formattedx)
				{
					txtToaDoX.Text = formattedx;
				}
				if (txtToaDoY.Text != formattedy)
				{
					txtToaDoY.Text = formattedy;
				}
				// Update Radio Buttons based on saved values
				if (frmLogin.GAuto.CurrentAuto.Settings.FightMode == AllEnums.FightingModes.TUNGCON && !currentAuto.Settings.cboxDanhTheoKey && tabDieuKhien.SelectedTab == tabCoBan)
				{
					// TUNGCON is chosen only when key-based fighting is off; when cboxDanhTheoKey
					// is set, the key block below picks the radio instead.
					modeTUNGCON.Checked = true;
					rdioGomQuai.Checked = false;
					rdioDanhTheoKey.Checked = false;
					rdioDanhTheoAi.Checked = false;
				}
				else if (frmLogin.GAuto.CurrentAuto.Settings.FightMode == AllEnums.FightingModes.DANHGOMQUAI && tabDieuKhien.SelectedTab == tabCoBan)
				{
					modeTUNGCON.Checked = false;
					rdioGomQuai.Checked = true;
					rdioDanhTheoKey.Checked = false;
					rdioDanhTheoAi.Checked = false;
				}

				// The key and AI checks run after the FightMode branch, and each clears the other
				// radios, so cboxDanhTheoAi beats cboxDanhTheoKey, which beats FightMode. E.g.
				// DANHGOMQUAI with both flags set ends with only rdioDanhTheoAi checked. All radio
				// changes apply only while tabCoBan is the selected tab.
				if (currentAuto.Settings.cboxDanhTheoKey && tabDieuKhien.SelectedTab == tabCoBan)
				{
					rdioDanhTheoKey.Checked = true;
					modeTUNGCON.Checked = false;
					rdioGomQuai.Checked = false;
					rdioDanhTheoAi.Checked = false;
				}

				if (currentAuto.Settings.cboxDanhTheoAi && tabDieuKhien.SelectedTab == tabCoBan)
				{
					rdioDanhTheoKey.Checked = false;
					modeTUNGCON.Checked = false;
					rdioGomQuai.Checked = false;
					rdioDanhTheoAi.Checked = true;
				}
			}
		}
		/// <summary>
		/// Fills the trading-run tab; most controls here are assigned directly rather than compared
		/// first.
		/// </summary>
		void PopulateTabThuongNhan()
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;

				cboxTNFullAuto.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxTNFullAuto;
				// numTNRounds is written without a check, so a saved round count outside the
				// control's range throws here.
				numTNRounds.Value = frmLogin.GAuto.CurrentAuto.Settings.numTNRounds;
				tboxIDBang.Text = frmLogin.GAuto.CurrentAuto.Settings.tboxIDBang.ToString();
				tboxIDFriend.Text = frmLogin.GAuto.CurrentAuto.Settings.tBoxIDFriend.ToString();
				cboxChayNhanh.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxTNChayNhanh;
				cboxTNTuNhanPhieu.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboTNTuNhanPhieu;
				cboxFixKetThanh.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxFixKetThanh;

				cboxTNMinhGiaHigher.Checked = currentAuto.Settings.cboxTNMinhGiaHigher;
				cboxTNFriendGiaHigher.Checked = currentAuto.Settings.cboxTNFriendGiaHigher;

				// If TNBuyingMode is neither THEOSO nor THEOCHIDINH, both radios keep their
				// current state.
				if (currentAuto.Settings.TNBuyingMode == AllEnums.TNBuyingModes.THEOSO)
				{
					rdioTNAutoMua.Checked = true;
					rdioTNTheoChiDinh.Checked = false;
				}
				else if (currentAuto.Settings.TNBuyingMode == AllEnums.TNBuyingModes.THEOCHIDINH)
				{
					rdioTNAutoMua.Checked = false;
					rdioTNTheoChiDinh.Checked = true;
				}
			
				string formattedMinh;
				string formattedFriend;

				// Skipped while the user is typing in the box, so a refresh does not overwrite the
				// value being entered; the matching currency label is also left as it is until
				// focus leaves.
				if (!txtTNMinhGiaHigher.Focused)
				{
					formattedMinh = frmLogin.GAuto.CurrentAuto.Settings.txtTNMinhGiaHigher.ToString("0");
					if (txtTNMinhGiaHigher.Text != formattedMinh)
					{
						txtTNMinhGiaHigher.Text = formattedMinh;
					}

					// The label shows the same amount split by ConvertToVBD, e.g. 123456 becomes
					// "(12v 34b 56d)".
					formattedMinh = ConvertToVBD(currentAuto.Settings.txtTNMinhGiaHigher);
					if (formattedMinh != lblTNMinhGia.Text)
					{
						lblTNMinhGia.Text = formattedMinh;
					}
				}

				if (!txtTNFriendGia.Focused)
				{
					formattedFriend = currentAuto.Settings.txtTNFriendGia.ToString("0");
					if (txtTNFriendGia.Text != formattedFriend)
					{
						txtTNFriendGia.Text = formattedFriend;
					}

					formattedFriend = ConvertToVBD(currentAuto.Settings.txtTNFriendGia);
					if (formattedFriend != lblTNFriendGia.Text)
					{
						lblTNFriendGia.Text = formattedFriend;
					}
				}

				// Every refresh of this tab ends by disposing the account's dynamic labels and
				// starting a new, empty list.
				RemoveTNLabels();
			}
		}
		/// <summary>
		/// Pads the amount to at least six digits; the last four are two two-digit pairs and the
		/// rest is the gold. 5070 becomes "005070", which gives 0, 50 and 70; 1234567 gives 123,
		/// 45 and 67.
		/// </summary>
		static string ConvertToVBD(int totalValue)
		{
			int vang = 0;
			int bac = 0;
			int dong = 0;

			string totalNumber = totalValue.ToString("000000");
			string subStr = totalNumber.Substring(0, totalNumber.Length - 4);
			Int32.TryParse(subStr, out vang);
			subStr = totalNumber.Substring(totalNumber.Length - 4, 2);
			Int32.TryParse(subStr, out bac);
			subStr = totalNumber.Substring(totalNumber.Length - 2, 2);
			Int32.TryParse(subStr, out dong);

			string formattedString = string.Format("({0}v {1}b {2}d)", vang, bac, dong);
			// Only the unit letters change with the language; the numbers are the same.
			if (frmLogin.CompilingLanguage == "EN")
			{
				formattedString = string.Format("({0}g {1}s {2}c)", vang, bac, dong);
			}
			return formattedString;
		}
		/// <summary>
		/// Disposes every label in Myself.AllLabels, then swaps in a new empty list so no disposed
		/// label stays reachable. Nothing happens when there is no account, no Myself, or no
		/// labels.
		/// </summary>
		static void RemoveTNLabels()
		{
			if (frmLogin.GAuto.CurrentAuto != null
				&& frmLogin.GAuto.CurrentAuto.Myself != null
				&& frmLogin.GAuto.CurrentAuto.Myself.AllLabels.Count > 0)
			{
				for (int i = 0; i < frmLogin.GAuto.CurrentAuto.Myself.AllLabels.Count; i++)
				{
					frmLogin.GAuto.CurrentAuto.Myself.AllLabels[i].Dispose();
				}
				frmLogin.GAuto.CurrentAuto.Myself.AllLabels = new List<Label>();
			}
		}
		/// <summary>
		/// Fills the chat group straight from the account settings; numAutoChat throws if the saved
		/// value is outside its range.
		/// </summary>
		void PopulateGroupChat()
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				cboxHelpChat.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxHelpChat;
				cboxAutoChat.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxAutoChat;
				cboxChatSavedMsg.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxChatSavedMsg;
				numAutoChat.Value = frmLogin.GAuto.CurrentAuto.Settings.numAutoChat;
				richChat.Text = frmLogin.GAuto.CurrentAuto.Settings.AutoChatContent;
			}
		}
		/// <summary>
		/// Refreshes the buy and use item lists first, then copies the item checkboxes and
		/// counters.
		/// </summary>
		void PopulateTabVatPham()
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				RefreshlvItemMua();
				RefreshlvItemUse();

				cboxTuNhatVatPham.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxTuNhatVatPham;
				cboxVutDoKhiFull.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxVutDoKhiFull;
				numGiuDoDong.Value = frmLogin.GAuto.CurrentAuto.Settings.numGiuDoDong;
				numGiuDoSao.Value = frmLogin.GAuto.CurrentAuto.Settings.numGiuDoSao;
				cboxTuMuaBan.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxTuMuaBan;
				cboItemTuHuy.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboItemTuHuy;
				cboxGiuVuKhi.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxGiuVuKhi;
				cboxFullStopNhat.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxFullStopNhat;
				cboxFullThungVT.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxFullThungVE;
				numFullThung.Value = frmLogin.GAuto.CurrentAuto.Settings.numFullThung;
				numBanKinhNhat.Value = frmLogin.GAuto.CurrentAuto.Settings.numBanKinhNhat;
				// A radio that has focus is not set, so a refresh does not fight a click the user
				// has just made. Only one of the three branches can run, matching NhatItemMode.
				if (frmLogin.GAuto.CurrentAuto.Settings.NhatItemMode == AllEnums.NhatItemModes.NHATHET && rdioNhatHet.Focused == false)
				{
					rdioNhatHet.Checked = true;
				}
				else if (frmLogin.GAuto.CurrentAuto.Settings.NhatItemMode == AllEnums.NhatItemModes.NHATLIST && rdioNhatList.Focused == false)
				{
					rdioNhatList.Checked = true;
				}
				else if (frmLogin.GAuto.CurrentAuto.Settings.NhatItemMode == AllEnums.NhatItemModes.NHATLOAITRU && rdioNhatListIgnore.Focused == false)
				{
					rdioNhatListIgnore.Checked = true;
				}
			}
		}
		/// <summary>
		/// Requires Myself as well as the account, because cboxAnHienGame is read from Myself
		/// rather than from Settings.
		/// </summary>
		void PopulateTabTienIch()
		{
			if (frmLogin.GAuto.CurrentAuto != null
				&& frmLogin.GAuto.CurrentAuto.Myself != null)
			{
				cboxTuUpLevel.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxTuUpLevel;
				numUpLevel.Value = frmLogin.GAuto.CurrentAuto.Settings.numUpLevel;
				// The shutdown hour and minute come from the shared settings, not the account's
				// own.
				numShutdownH.Value = frmLogin.GAuto.Settings.numShutdownH;
				numShutdownM.Value = frmLogin.GAuto.Settings.numShutdownM;
				cboxPassCap2.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxPassCap2;
				txtPassCap2.Text = frmLogin.GAuto.CurrentAuto.Settings.txtPassCap2;
				cboxTuClickYes.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxTuClickYes2;
				// cboxChayNhanh is also set by PopulateTabThuongNhan from the same setting, so
				// both tabs agree.
				cboxChayNhanh.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxTNChayNhanh;

				cboxCanX2.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxCanX2;
				cboxCanX4.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxCanX4;
				cboxCaptchaReset.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxCaptchaReset;
				cboxTNAlert.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxTNAlert;
				cboxTNAlertPK.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxTNAlertPK;
				cboxAnHienGame.Checked = frmLogin.GAuto.CurrentAuto.Myself.cboxAnHienGame;
				cboxKhongResetGio.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxKhongResetGio;
			}
		}
		/// <summary>
		/// Fills the recovery thresholds, then rebuilds the three pet combo boxes and selects the
		/// saved pet for each role.
		/// </summary>
		void PopulateTabPhucHoiPet()
		{
			if (frmLogin.GAuto.CurrentAuto != null)
			{
				AutoAccount currentAuto = frmLogin.GAuto.CurrentAuto;
				// Phuc hoi settings
				if (numMPPercent.Value != currentAuto.Settings.numMPPercent)
				{
					numMPPercent.Value = currentAuto.Settings.numMPPercent;
				}
				if (numHPPercent.Value != currentAuto.Settings.numHPPercent)
				{
					numHPPercent.Value = currentAuto.Settings.numHPPercent;
				}
				if (numPetHPPercent.Value != currentAuto.Settings.numPetHPPercent)
				{
					numPetHPPercent.Value = currentAuto.Settings.numPetHPPercent;
				}
				if (cboxCongSinh.Checked != currentAuto.Settings.cboxCongSinh)
				{
					cboxCongSinh.Checked = currentAuto.Settings.cboxCongSinh;
				}
				if (cboxHuyetTe.Checked != currentAuto.Settings.cboxHuyetTe)
				{
					cboxHuyetTe.Checked = currentAuto.Settings.cboxHuyetTe;
				}
				if (cboxAOE.Checked != currentAuto.Settings.cboxAOE)
				{
					cboxAOE.Checked = currentAuto.Settings.cboxAOE;
				}
				// BeginUpdate pauses repainting while the lists are rebuilt. Each list starts with
				// NoPetName at index 0, so SelectedIndex 0 means no pet.
				cboPetCongSinh.BeginUpdate();
				cboPetHuyetTe.BeginUpdate();
				cboPetChien.BeginUpdate();
				cboPetChien.Items.Clear();
				cboPetChien.Items.Add(frmLogin.GAuto.Settings.NoPetName);
				cboPetCongSinh.Items.Clear();
				cboPetCongSinh.Items.Add(frmLogin.GAuto.Settings.NoPetName);
				cboPetHuyetTe.Items.Clear();
				cboPetHuyetTe.Items.Add(frmLogin.GAuto.Settings.NoPetName);
				// Without MyPet, each combo holds only the NoPetName entry and no selection is
				// set.
				if (frmLogin.GAuto.CurrentAuto.MyPet != null)
				{
					// Scans the ten pet slots; a DatabaseID of 0 marks an empty slot, which is
					// skipped.
					for (int i = 0; i < 10; i++)
					{
						SinglePetClass pet = frmLogin.GAuto.CurrentAuto.MyPet.AllPets[i];
						if (pet.DatabaseID != 0)
						{
							cboPetChien.Items.Add(pet.PetName);
							cboPetCongSinh.Items.Add(pet.PetName);
							cboPetHuyetTe.Items.Add(pet.PetName);
						}
					}
					// An empty or NoPetName saved name falls back to index 0; any other name is
					// selected by matching text.
					if (frmLogin.GAuto.CurrentAuto.MyPet.AlwaysActivePetName != string.Empty
						&& frmLogin.GAuto.CurrentAuto.MyPet.AlwaysActivePetName != frmLogin.GAuto.Settings.NoPetName)
					{
						cboPetChien.SelectedItem = frmLogin.GAuto.CurrentAuto.MyPet.AlwaysActivePetName;
					}
					else
					{
						cboPetChien.SelectedIndex = 0;
					}
					if (frmLogin.GAuto.CurrentAuto.MyPet.HuyetTePetName != string.Empty
						&& frmLogin.GAuto.CurrentAuto.MyPet.HuyetTePetName != frmLogin.GAuto.Settings.NoPetName)
					{
						cboPetHuyetTe.SelectedItem = frmLogin.GAuto.CurrentAuto.MyPet.HuyetTePetName;
					}
					else
					{
						cboPetHuyetTe.SelectedIndex = 0;
					}
					if (frmLogin.GAuto.CurrentAuto.MyPet.CongSinhPetName != string.Empty
						&& frmLogin.GAuto.CurrentAuto.MyPet.CongSinhPetName != frmLogin.GAuto.Settings.NoPetName)
					{
						cboPetCongSinh.SelectedItem = frmLogin.GAuto.CurrentAuto.MyPet.CongSinhPetName;
					}
					else
					{
						cboPetCongSinh.SelectedIndex = 0;
					}
				}
				// Each BeginUpdate above is paired here, so repainting resumes for all three
				// combos.
				cboPetCongSinh.EndUpdate();
				cboPetHuyetTe.EndUpdate();
				cboPetChien.EndUpdate();
			}
		}
		/// <summary>
		/// Fills the skill tab only with a pro license; without one, the skill controls are left as
		/// they are.
		/// </summary>
		void PopulateTabKyNang()
		{
			if (!this.HasProLicense())
			{
				AllEnums.AutoModes appMode = frmLogin.GAuto.Settings.AppMode;
			}
			else if (frmLogin.GAuto.CurrentAuto != null)
			{
				cboxBuffHoTroOnOff.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxBuffHoTroOnOff;
				cboxSkillOnOff.Checked = frmLogin.GAuto.CurrentAuto.Settings.cboxSkillOnOff;
				// The last argument to DisplaySkillList is 0 for the PK and play lists and 1 for
				// the buff list.
				DisplaySkillList(lvPKSkills, frmLogin.GAuto.CurrentAuto.Settings.SkillPKList, 0);
				DisplaySkillList(lvSkills, frmLogin.GAuto.CurrentAuto.Settings.SkillPlayList, 0);
				DisplaySkillList(lvSkillBuff, frmLogin.GAuto.CurrentAuto.Settings.SkillBuffList, 1);
				SinglePetClass loyaltyPet = null;
				if (frmLogin.GAuto.CurrentAuto.MyPet != null)
				{

					// Looks for the pet whose DatabaseID equals PetAOEDBID. Empty slots (ID 0)
					// never match, and if several match, the last one wins.
					for (int i = 0; i < 10; i++)
					{
						SinglePetClass pet = frmLogin.GAuto.CurrentAuto.MyPet.AllPets[i];
						if (pet.DatabaseID != 0 && pet.DatabaseID == frmLogin.GAuto.CurrentAuto.Settings.PetAOEDBID)
						{
							loyaltyPet = pet;
						}
					}
				}

				// Fills AOEPetName in the settings object, not in a control, and only when it is
				// empty, so a saved name is never replaced.
				if (frmLogin.GAuto.CurrentAuto.Settings.AOEPetName == string.Empty
					&& loyaltyPet != null)
				{
					frmLogin.GAuto.CurrentAuto.Settings.AOEPetName = loyaltyPet.PetName;
				}
			}
		}
		/// <summary>
		/// listID picks the target: 0 fills cboSkills, 1 fills cboSkillBuff, 2 fills cboPKSkills.
		/// Any other value builds the list but fills no combo.
		/// </summary>
		void PopulateSkillsToCombo(int listID)
		{
            try
            {
                if (frmLogin.GAuto.CurrentAuto.MySkills != null)
                {
                    List<string> nonDupesSkill = new List<string>();
                    // Starts at index 1, so AllSkills[0] is never offered.
                    for (int i = 1; i < frmLogin.GAuto.CurrentAuto.MySkills.AllSkills.Count; i++)
                    {
                        SingleSkill skill = frmLogin.GAuto.CurrentAuto.MySkills.AllSkills[i];
                        // Skips slots with ID -1 and the menpai's basic skills.
                        if (skill.ID != -1
                            && !frmLogin.GAuto.Settings.MenpaiBasicSkills.Contains(skill.ID))
                        {
                            // lay ten Skill CSDL
                            if (skill.ID >= 0)
                            {
                                // Linear search of SkillDBs by ID. It overwrites skill.Name on the
                                // shared SingleSkill, so the database name stays in AllSkills for
                                // later name matching; for QUYCOC the name first passes through
                                // GA.GetValidSkillName.
                                for (int j = 0; j < frmLogin.GAuto.SkillDBs.Count; j++)
                                {
                                    if (frmLogin.GAuto.SkillDBs[j].ID == skill.ID)
                                    {
                                        skill.Name = frmLogin.GAuto.SkillDBs[j].Name;
                                        if (frmLogin.GAuto.CurrentAuto.Myself.Menpai == AllEnums.Menpais.QUYCOC)
                                        {
                                            skill.Name = GA.GetValidSkillName(frmLogin.GAuto.SkillDBs[j].Name);
                                        }
                                        break;
                                    }
                                }
                            }
                            // A skill still without a name after the lookup is not listed.
                            if (skill.Name != string.Empty)
                            {
                                bool isExistSkill = false;
                                try
                                {
                                    // De-duplication compares only the name part, so when one
                                    // skill name sits on two keys, the first one met keeps its
                                    // entry.
                                    foreach (var item in nonDupesSkill)
                                    {
                                        string nameOnly = StripSkillName(item);
                                        if (nameOnly == skill.Name)
                                        {
                                            isExistSkill = true;
                                            break;
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                // Lists 0 and 2 drop skills flagged buff-only (IsAttackPhat 0,
                                // IsBuffPhat 1), and list 1 drops attack-only ones. Skills with
                                // both flags or neither pass.
                                bool isAllowed = true;

                                if (listID == 0 || listID == 2)
                                {
                                    if (skill.IsAttackPhat == 0 && skill.IsBuffPhat == 1)
                                    {
                                        isAllowed = false;
                                    }
                                }
                                else if (listID == 1)
                                {
                                    if (skill.IsAttackPhat == 1 && skill.IsBuffPhat == 0)
                                    {
                                        isAllowed = false;
                                    }
                                }

                                // For QUYCOC, skill ID 1850 is excluded from every list.
                                if (frmLogin.GAuto.CurrentAuto.Myself.Menpai == AllEnums.Menpais.QUYCOC && skill.ID == 1850)
                                {
                                    isAllowed = false;
                                }

                                // Two fixed skill names are excluded from every list, and the
                                // third name only from the buff list.
                                if (skill.Name == "Về Đại Lý Thành" || skill.Name == "Triệu hồi" || (listID == 1 && skill.Name == "Ném Ám Khí"))
                                {
                                    isAllowed = false;
                                }
                                if (!isExistSkill && isAllowed)
                                {
                                    // The "KeyDesc - Name" shape is what StripSkillName and
                                    // SkilButtonComparer parse back.
                                    nonDupesSkill.Add(string.Format("{0} - {1}", skill.KeyDesc, skill.Name));
                                }
                            }
                        }
                    }
                    // optArrangeSkillByName chooses between sorting by key (prefix and number) and
                    // sorting by name alone.
                    if (!frmLogin.GAuto.Settings.optArrangeSkillByName)
                    {
                        nonDupesSkill.Sort(new Comparison<string>(SkilButtonComparer));
                    }
                    else
                    {
                        nonDupesSkill.Sort(new Comparison<string>(SkillButtonComparerName));
                    }
                    string[] allSkillStrings;
                    try
                    {
                        // When no skill passes the filters, the combo keeps its previous items.
                        if (nonDupesSkill.Count > 0)
                        {
                            allSkillStrings = nonDupesSkill.ToArray();
                            if (listID == 0)
                            {
                                cboSkills.BeginUpdate();
                                cboSkills.Items.Clear();
                                cboSkills.Items.AddRange(allSkillStrings);
                                if (cboSkills.Items.Count > 0)
                                {
                                    // Shows the first sorted entry as the combo text, so the add
                                    // button has a default skill.
                                    cboSkills.Text = (string)cboSkills.Items[0];
                                }
                                cboSkills.EndUpdate();
                            }
                            if (listID == 1)
                            {
                                cboSkillBuff.BeginUpdate();
                                cboSkillBuff.Items.Clear();
                                cboSkillBuff.Items.AddRange(allSkillStrings);
                                if (cboSkillBuff.Items.Count > 0)
                                {
                                    cboSkillBuff.Text = (string)cboSkillBuff.Items[0];
                                }
                                cboSkillBuff.EndUpdate();
                            }
                            if (listID == 2)
                            {
                                cboPKSkills.BeginUpdate();
                                cboPKSkills.Items.Clear();
                                cboPKSkills.Items.AddRange(allSkillStrings);
                                if (cboPKSkills.Items.Count > 0)
                                {
                                    cboPKSkills.Text = (string)cboPKSkills.Items[0];
                                }
                                cboPKSkills.EndUpdate();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                // Only exceptions from the outer block are logged; failures in the inner try
                // blocks are silently ignored.
                GA.WriteUserLog("Lỗi hiển thị skill", frmLogin.GAuto.CurrentAuto, new object[0]);
            }
        }
		/// <summary>
		/// Rebuilds the "KeyDesc - Name" strings so SkillPlayItem lists sort in the same order as
		/// the combo entries.
		/// </summary>
		public int SkillButtonComparer2(SkillPlayItem skillA, SkillPlayItem skillB)
		{
			return SkilButtonComparer(skillA.SkillItem.KeyDesc + " - " + skillA.SkillItem.Name, skillB.SkillItem.KeyDesc + " - " + skillB.SkillItem.Name);
		}
		/// <summary>
		/// Compares only the names after the key prefix, using culture-sensitive string.Compare.
		/// </summary>
		public int SkillButtonComparerName(string buttonA, string buttonB)
		{
			string nameA = StripSkillName(buttonA);
			string nameB = StripSkillName(buttonB);
			return string.Compare(nameA, nameB);
		}
		/// <summary>
		/// Entries starting with 'F' sort before all others. Non-F entries with different first
		/// characters sort by character code. Equal first characters fall through to the number
		/// before the dash. E.g. "F2 - X" and "F10 - Y" read "2" and "10", so F2 comes first.
		/// </summary>
		public int SkilButtonComparer(string buttonA, string buttonB)
		{
			char prefixA = buttonA[0];
			char prefixB = buttonB[0];
			if (prefixA == 'F' && prefixB != 'F')
			{
				return -1;
			}
			if (prefixA != 'F' && prefixB == 'F')
			{
				return 1;
			}
			// Reached only when both entries start with 'F' or neither does, since the mixed cases
			// already returned; differing non-F prefixes return here, and equal prefixes continue
			// to the number check.
			if (prefixA != 'F' || prefixB != 'F')
			{
				if (prefixA != 'F' && prefixA != prefixB)
				{
					if (prefixA < prefixB)
					{
						return -1;
					}
					if (prefixA > prefixB)
					{
						return 1;
					}
					return 0;
				}
			}
			// Substring(1, pos - 2) takes the text between the first character and the space
			// before the dash: in "F10 - Y" the dash is at 4, giving "10".
			int pos1 = buttonA.IndexOf('-');
			string numTextA = "";
			if (pos1 >= 0)
			{
				numTextA = buttonA.Substring(1, pos1 - 2);
			}
			string numTextB = "";
			int pos2 = buttonB.IndexOf('-');
			if (pos2 >= 0)
			{
				numTextB = buttonB.Substring(1, pos2 - 2);
			}
			int numA = 0;
			int numB = 0;
			// A missing or non-numeric part counts as 0, and equal numbers return 0 no matter what
			// the names are.
			int.TryParse(numTextA, out numA);
			int.TryParse(numTextB, out numB);
			if (numA < numB)
			{
				return -1;
			}
			if (numA > numB)
			{
				return 1;
			}
			return 0;
		}
		/// <summary>
		/// Maps the chosen "key - name" entry back to its skill and shows that skill's DefaultDelay
		/// divided by 1000 as the default delay.
		/// </summary>
		private void cboSkills_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox combo = sender as ComboBox;
			string selectedSkillName = combo.SelectedItem as string;
			if (selectedSkillName != null)
			{
				selectedSkillName = StripSkillName(selectedSkillName);
			}
			// Scans from index 1 without stopping at a match, so the last skill with that name
			// sets the value. With no match, the delay is left unchanged.
			for (int i = 1; i < frmLogin.GAuto.CurrentAuto.MySkills.AllSkills.Count; i++)
			{
				SingleSkill skill = frmLogin.GAuto.CurrentAuto.MySkills.AllSkills[i];
				if (skill.Name == selectedSkillName)
				{
					this.numSkillDelay.Value = skill.DefaultDelay / 1000;
				}
			}
		}
		/// <summary>
		/// Adds the skill in the combo text beside the button with the chosen delay to that combo's
		/// list (cboSkills mode 0, cboSkillBuff mode 1, cboPKSkills mode 2), then redraws its list
		/// view so the new entry shows.
		/// </summary>
		private void btnThemSkill_Click(object sender, EventArgs e)
		{
			ListView lv = sender == btnThemSkillBuff ? lvSkillBuff : sender == btnThemSkillPK ? lvPKSkills : lvSkills;
			ComboBox cbo = sender == btnThemSkillBuff ? cboSkillBuff : sender == btnThemSkillPK ? cboPKSkills : cboSkills;
			int mode;
			GAutoList<SkillPlayItem> skillList = SkillListOf(lv, out mode);
			AddSkillToList(skillList, cbo.Text, (int)numSkillDelay.Value, mode);
			DisplaySkillList(lv, skillList, mode == 1 ? 1 : 0);
		}
		/// <summary>
		/// Removes one entry from skillsList that matches the selected row by name. The list view
		/// itself is not redrawn here.
		/// </summary>
		void RemoveListSkill(ListView myLvSkills, GAutoList<SkillPlayItem> skillsList)
		{
			if (myLvSkills.SelectedItems.Count > 0 && myLvSkills.SelectedItems[0].Text != "")
			{
				if (skillsList.Count > 0)
				{
					string nameOnly = StripSkillName(myLvSkills.SelectedItems[0].Text);
					try
					{
						// Walks backwards and stops at the first match, so when a name appears
						// twice, the later entry is removed.
						for (int i = skillsList.Count - 1; i >= 0; i--)
						{
							SkillPlayItem item = skillsList[i];
							bool isFound = false;
							if (item.SkillItem.Name == nameOnly)
							{
								isFound = true;
							}
							// For QUYCOC, a stored name also matches when GA.GetValidSkillName
							// turns it into the row's name, mirroring how PopulateSkillsToCombo
							// names those skills.
							if (!isFound && frmLogin.GAuto.CurrentAuto != null && frmLogin.GAuto.CurrentAuto.Myself.Menpai == AllEnums.Menpais.QUYCOC && GA.GetValidSkillName(item.SkillItem.Name) == nameOnly)
							{
								isFound = true;
							}
							if (isFound)
							{
								skillsList.Remove(item);
								break;
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
		}
		/// <summary>
		/// Returns the text after the first dash, skipping the dash and the space after it: "F1 -
		/// Skill" has its dash at 3 and yields "Skill". Text without a dash, or starting with one,
		/// comes back unchanged, and "F1 - A-B" yields "A-B".
		/// </summary>
		static string StripSkillName(string inputName)
		{
			string nameOnly = inputName;
			if (inputName.Contains("-"))
			{
				int pos = inputName.IndexOf('-');

				if (pos > 0)
				{
					nameOnly = inputName.Substring(pos + 2, inputName.Length - pos - 2);
				}
			}
			return nameOnly;
		}
		/// <summary>
		/// Finds the first entry matching the selected row and asks the user for its new delay in
		/// seconds; mode 0 and mode 2 then pass the list to the account's matching add handler.
		/// </summary>
		void EditSkillList(GAutoList<SkillPlayItem> skillList, ListView myLvSkills, int mode)
		{
			if (myLvSkills.SelectedItems.Count > 0
				&& myLvSkills.SelectedItems[0].Text != "")
			{
				if (skillList.Count > 0)
				{
					string nameOnly = StripSkillName(myLvSkills.SelectedItems[0].Text);
					try
					{
						for (int i = 0; i < skillList.Count; i++)
						{
							SkillPlayItem item = skillList[i];
							bool isFound = false;
							if (item.SkillItem.Name == nameOnly)
							{
								isFound = true;
							}
							if (!isFound && frmLogin.GAuto.CurrentAuto != null && frmLogin.GAuto.CurrentAuto.Myself.Menpai == AllEnums.Menpais.QUYCOC && GA.GetValidSkillName(item.SkillItem.Name) == nameOnly)
							{
								isFound = true;
							}
							if (isFound)
							{
								// langChangeDelay is used as a format string with the skill name
								// as {0}, and the box starts with the current delay.
								string content = Interaction.InputBox(string.Format(langChangeDelay, item.SkillItem.Name), langChangeDelay2, item.SkillDelayInSecond.ToString(), -1, -1);
								int delay = 0;
								// InputBox returns an empty string on Cancel, which parses to 0.
								// That, any text that is not a number, and any value of zero or
								// less leave the delay unchanged.
								Int32.TryParse(content, out delay);
								if (delay <= 0)
								{
									break;
								}
								item.SkillDelayInSecond = delay;
								// Updates the delay column of the selected row in place instead of
								// redrawing the whole list.
								myLvSkills.SelectedItems[0].SubItems[1].Text = item.SkillDelayInSecond.ToString();
								if (mode == 0)
								{
									frmLogin.GAuto.CurrentAuto.SkillPlayList_OnAdd(skillList, null);
								}
								else if (mode == 2)
								{
									frmLogin.GAuto.CurrentAuto.SkillPKList_OnAdd(skillList, null);
								}
								break;
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
		}
	}
}
