/*
 * Drives the main form's per-account routine toggles, option controls, path-point loading and
 * account menus, all acting on frmLogin.GAuto and its CurrentAuto. Each routine toggle follows one
 * pattern: it flips the routine flag and moves focus to lvAllAccounts. On start it keeps the
 * result of DisableNhiemVu as the flag, enables AI, resets counters and long-move flags, and sets
 * AIMode to NHIEMVU. On stop it calls CallMoveFlashPos at the character's own position, sets IDLE
 * and disables AI. Option handlers write to the current account's Settings only while their
 * control is focused, so values pushed into the controls from code are never written back.
 * Path-point files are parsed into frmLogin.UserPathPoints, and the section names are then pushed
 * into cboPhuBanPP through Invoke.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SydeDex.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Media;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using static SydeDex.AllEnums;

namespace SydeDex
{
    public partial class frmMain : Form
    {
        #region Phục Hắc Lâm Mỹ
        /// <summary>
        /// Acts only when an account is given, IsPro1 is set, and the request comes from the
        /// focused checkbox, the hotkey flag or DatLichFlag. Both request flags are cleared before
        /// toggling, so one request produces exactly one flip of IsPHLM.
        /// </summary>
        public void NVPHLM(AutoAccount account)
        {
            if (account != null && frmLogin.GAuto.Settings.IsPro1)
            {
                // The Focused test filters out CheckedChanged events raised when the checkbox is
                // set from code, for example when another account is selected and its state is
                // loaded into the controls.
                if (cboxIsPHLM.Focused || account.Myself.hotkeyIsPHLM || account.MyFlag.DatLichFlag)
                {
                    account.MyFlag.DatLichFlag = false;
                    account.Myself.IsPHLM = !account.Myself.IsPHLM;
                    account.Myself.hotkeyIsPHLM = false;
                    // Taking focus off the checkbox means a later change made from code fails the
                    // Focused test and does not toggle the routine a second time.
                    lvAllAccounts.Focus();
                    if (account.Myself.IsPHLM)
                    {
                        // The flag takes DisableNhiemVu's return value, so that call decides
                        // whether IsPHLM stays on; the setup steps below run either way.
                        account.Myself.IsPHLM = DisableNhiemVu(account);
                        account.IsAIEnabled = true;
                        // Counters and the three long-move flags are zeroed so the routine starts
                        // from a clean state rather than continuing a previous run's progress.
                        account.Myself.trieutapCounter = 0;
                        account.Myself.talkCounter = 0;
                        account.Myself.actionCounter = 0;
                        account.Myself.Status = CharStatuses.IDLE;
                        account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
                        account.Myself.MoveAcrossMap = false;
                        account.Myself.MoveLongTrigger = false;
                        account.Myself.IsLongMove = false;
                        ResetPhoBan(account);
                        notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langPHLMStart, ToolTipIcon.Info);
                        return;
                    }

                    // Stop path: CallMoveFlashPos gets the character's current PosX and PosY
                    // truncated to int, and only after that is the status set to IDLE and AI
                    // switched off.
                    account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);
                    account.Myself.Status = CharStatuses.IDLE;
                    account.IsAIEnabled = false;
                    notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langPHLMStop, ToolTipIcon.Info);
                }
            }
        }

        /// <summary>
        /// Flips IsPhuBanTuyChinh instead of copying Checked, so the flag stays in step only
        /// because each focused click is one state change; nothing happens without IsPro1 or a
        /// current account.
        /// </summary>
        private void cboxPhuBanTuyChinh_CheckedChanged(object sender, EventArgs e)
        {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                AutoAccount account = frmLogin.GAuto.CurrentAuto;
                if (frmLogin.GAuto.Settings.IsPro1 && cboxPhuBanTuyChinh.Focused)
                {
                    account.Myself.IsPhuBanTuyChinh = !account.Myself.IsPhuBanTuyChinh;
                    lvAllAccounts.Focus();
                }
            }
        }

        /// <summary>
        /// The filter limits the dialog to .txt files. On Cancel the path stays empty and neither
        /// the setting nor the list changes; on OK the path is stored globally and the list is
        /// reloaded on the calling thread.
        /// </summary>
        private void btnPhuBanOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog op = new OpenFileDialog())
            {
                op.Filter = "GAuto Pathpoints Files | *.txt";
                string path = "";
                if (op.ShowDialog() == DialogResult.OK)
                    path = op.FileName;
                if (!string.IsNullOrEmpty(path))
                {
                    frmLogin.GAuto.Settings.PathPointFile = path;
                    RefreshPathPoints();
                }
            }
        }
        /// <summary>
        /// Parses the file in Settings.PathPointFile into sections. Example: "[A]" followed by
        /// "100,200,1,0" gives section A with one point: PosX 100, PosY 200, Horse 1, PartyFollow
        /// 0, STT 1. A missing file does nothing, leaving the current list and combo box untouched.
        /// </summary>
        private void RefreshPathPoints()
        {
            if (File.Exists(frmLogin.GAuto.Settings.PathPointFile))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(frmLogin.GAuto.Settings.PathPointFile))
                    {
                        if (sr != null)
                        {
                            int pathCounter = 1;
                            // The shared list is cleared before parsing, so an exception partway
                            // through leaves only the sections and points read up to that line.
                            frmLogin.UserPathPoints.Clear();
                            while(!sr.EndOfStream)
                            {
                                string line = sr.ReadLine();
                                // Lines starting with # are comments, and empty lines are skipped;
                                // ReadLine before EndOfStream returns a string, so StartsWith runs
                                // on a non-null value.
                                if(!line.StartsWith("#") && !string.IsNullOrEmpty(line))
                                {
                                    if(line.StartsWith("["))
                                    {
                                        line = GA.GetMidString(line, "[", "]", 1, 1);
                                        UserPathPoint userpath = new UserPathPoint();
                                        userpath.SectionName = line;
                                        // Numbering restarts for each section, so STT counts
                                        // points within their own section starting at 1.
                                        pathCounter = 1;
                                        frmLogin.UserPathPoints.Add(userpath);
                                    } else if (frmLogin.UserPathPoints.Count > 0)
                                    {
                                        string[] sArray = line.Split(',');
                                        // Lines with fewer than four comma-separated fields are
                                        // skipped and fields after the fourth are ignored. A field
                                        // that fails int.TryParse leaves that value at 0 without
                                        // rejecting the line, so "x,5,1,0" stores PosX 0.
                                        if(sArray.Length >= 4)
                                        {
                                            InMapPoint point = new InMapPoint();
                                            int.TryParse(sArray[0], out point.PosX);
                                            int.TryParse(sArray[1], out point.PosY);
                                            int.TryParse(sArray[2], out point.Horse);
                                            int.TryParse(sArray[3], out point.PartyFollow);
                                            point.STT = pathCounter;
                                            pathCounter++;
                                            frmLogin.UserPathPoints[frmLogin.UserPathPoints.Count - 1].PathPoints.Add(point);
                                        }
                                    }
                                }
                            }
                            sr.Close();
                            try
                            {
                                // The reload can run on a worker thread (LamMoiPathPoint), so the
                                // combo box is filled through Invoke. Item 0 is always langNotYet,
                                // followed by the section names in file order, so a section's
                                // combo index is its list index plus one.
                                frmMainInstance.cboPhuBanPP.Invoke((MethodInvoker)delegate {
                                    cboPhuBanPP.BeginUpdate();
                                    cboPhuBanPP.Items.Clear();
                                    cboPhuBanPP.Items.Add(langNotYet);
                                    for (int i = 0; i < frmLogin.UserPathPoints.Count; i++)
                                        cboPhuBanPP.Items.Add(frmLogin.UserPathPoints[i].SectionName);
                                    cboPhuBanPP.EndUpdate();
                                });
                            }
                            catch (Exception) { }
                        }
                    }
                } catch(Exception ex)
                {
                    // File read and parse errors are logged with the langErrorPathPoint prefix and
                    // the exception message; they are not shown to the user.
                    GA.WriteUserLog(langErrorPathPoint + ex.Message, null);
                }
            }
        }

        private void btnPhuBanRefresh_Click(object sender, EventArgs e)
        {
            LamMoiPathPoint();
        }
        /// <summary>
        /// Runs RefreshPathPoints on a new thread so reading the file does not block the UI thread
        /// while the form stays responsive.
        /// </summary>
        private void LamMoiPathPoint()
        {
            new Thread(delegate ()
            {
                RefreshPathPoints();
            }).Start();
        }
        /// <summary>
        /// Stores the chosen section name on the current account only for a user selection (focused
        /// combo). Empty text falls back to langNotYet, the same value as item 0, so both mean no
        /// section is chosen.
        /// </summary>
        private void cboPhuBanPP_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                ComboBox comboBox = sender as ComboBox;
                if (comboBox.Focused)
                {
                    string sectionName = comboBox.SelectedItem.ToString();
                    if(sectionName != "")
                    {
                        frmLogin.GAuto.CurrentAuto.Settings.PathPointSection = sectionName;
                    } else
                    {
                        frmLogin.GAuto.CurrentAuto.Settings.PathPointSection = langNotYet;
                    }
                }
            }
        }
        #endregion
        #region Kỳ Cược
        /// <summary>
        /// Same toggle pattern as NVPHLM, but without the hotkey request; it reacts only to the
        /// focused checkbox or DatLichFlag.
        /// </summary>
        public void NVKyCuoc(AutoAccount account)
        {
            if (account != null && frmLogin.GAuto.Settings.IsPro1)
            {
                if (cboxKyCuoc.Focused || account.MyFlag.DatLichFlag)
                {
                    account.MyFlag.DatLichFlag = false;
                    account.Myself.IsKyCuoc = !account.Myself.IsKyCuoc;
                    lvAllAccounts.Focus();
                    if (account.Myself.IsKyCuoc)
                    {
                        // Accounts whose Target.SubVersion is 4 need EnableKyCuoc to be non-zero.
                        // Otherwise the flag is put back to false, a disabled-feature tip is
                        // shown, and AI, mode and counters are left unchanged.
                        if(account.Target.SubVersion == 4 && frmLogin.GAuto.Settings.EnableKyCuoc == 0)
                        {
                            account.Myself.IsKyCuoc = false;
                            notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langDisableTinhNang, ToolTipIcon.Info);
                            return;
                        }
                        account.Myself.IsKyCuoc = DisableNhiemVu(account);
                        account.IsAIEnabled = true;
                        account.Myself.trieutapCounter = 0;
                        account.Myself.talkCounter = 0;
                        // Beyond the counters NVPHLM resets, this also zeroes tempStamp,
                        // phubanFlag and phubanActionCounter, so the timing and step state start
                        // fresh.
                        account.MyFlag.tempStamp = 0;
                        account.MyFlag.phubanFlag = 0;
                        account.MyFlag.phubanActionCounter = 0;
                        account.Myself.Status = CharStatuses.IDLE;
                        account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
                        account.Myself.MoveAcrossMap = false;
                        account.Myself.MoveLongTrigger = false;
                        account.Myself.IsLongMove = false;
                        ResetPhoBan(account);
                        notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langTLKCStart, ToolTipIcon.Info);
                        return;
                    }
                    account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);
                    account.Myself.Status = CharStatuses.IDLE;
                    account.IsAIEnabled = false;
                    notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langTLKCStop, ToolTipIcon.Info);
                }
            }
        }
        #endregion
        #region Qua Sơn Mê
        private void lblPathPoint_Click(object sender, EventArgs e)
        {
            AutoAccount account = frmLogin.GAuto.CurrentAuto;
            if (account != null && account.Settings.PathPointSection != langNotYet && frmLogin.UserPathPoints.Count > 0)
            {
                foreach(UserPathPoint up in frmLogin.UserPathPoints)
                {
                    if(up.SectionName == account.Settings.PathPointSection)
                    {
                        break;
                    }
                }
            }
        }
        private void cboxCauPhuc_CheckedChanged(object sender, EventArgs e)
        {
            NVCauPhuc(frmLogin.GAuto.CurrentAuto);
        }
        /// <summary>
        /// Same toggle pattern, triggered by the focused cboxCauPhuc or DatLichFlag. On start it
        /// also clears the event string and packet messages, sets QuestStep to 0 and NhiemVuQuaiID
        /// to -1, and clears NhiemVuFinish, so the quest steps begin from zero.
        /// </summary>
        public void NVCauPhuc(AutoAccount account)
        {
            if (account != null && frmLogin.GAuto.Settings.IsPro1)
            {
                if (cboxCauPhuc.Focused || account.MyFlag.DatLichFlag)
                {
                    account.MyFlag.DatLichFlag = false;
                    account.Myself.isCauPhuc = !account.Myself.isCauPhuc;
                    lvAllAccounts.Focus();
                    if (account.Myself.isCauPhuc)
                    {
                        account.Myself.isCauPhuc = DisableNhiemVu(account);
                        account.IsAIEnabled = true;
                        account.Myself.Status = CharStatuses.IDLE;
                        account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
                        account.Myself.MoveAcrossMap = false;
                        account.Myself.MoveLongTrigger = false;
                        account.Myself.IsLongMove = false;
                        account.ResetEventString();
                        account.ResetPacketMsg();
                        account.Myself.QuestStep = 0;
                        account.Myself.NhiemVuQuaiID = -1;
                        account.Myself.NhiemVuFinish = false;
                        notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langCauPhucStart, ToolTipIcon.Info);
                        return;
                    }
                    account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);
                    account.Myself.Status = CharStatuses.IDLE;
                    account.IsAIEnabled = false;
                    notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langCauPhucStop, ToolTipIcon.Info);
                }
            }
        }
        #endregion
        #region Cầu Nguyện
        private void cboxCauNguyen_CheckedChanged(object sender, EventArgs e)
        {
            NVCauNguyen(frmLogin.GAuto.CurrentAuto);
        }
        /// <summary>
        /// Same toggle pattern as NVCauPhuc, except that on start actionCounter is zeroed and
        /// NhiemVuQuaiID is left as it is.
        /// </summary>
        private void NVCauNguyen(AutoAccount account)
        {
            if (account != null && frmLogin.GAuto.Settings.IsPro1)
            {
                if (cboxCauNguyen.Focused || account.MyFlag.DatLichFlag)
                {
                    account.MyFlag.DatLichFlag = false;
                    account.Myself.isCauNguyen = !account.Myself.isCauNguyen;
                    lvAllAccounts.Focus();
                    if (account.Myself.isCauNguyen)
                    {
                        account.Myself.isCauNguyen = DisableNhiemVu(account);
                        account.IsAIEnabled = true;
                        account.Myself.Status = CharStatuses.IDLE;
                        account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
                        account.Myself.MoveAcrossMap = false;
                        account.Myself.MoveLongTrigger = false;
                        account.Myself.IsLongMove = false;
                        account.ResetEventString();
                        account.ResetPacketMsg();
                        account.Myself.actionCounter = 0;
                        account.Myself.QuestStep = 0;
                        account.Myself.NhiemVuFinish = false;
                        notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langCauNguyenStart, ToolTipIcon.Info);
                        return;
                    }
                    account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);
                    account.Myself.Status = CharStatuses.IDLE;
                    account.IsAIEnabled = false;
                    notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langCauNguyenStop, ToolTipIcon.Info);
                }
            }
        }
        #endregion
        #region Mua Độ Di Giang Đông
        /// <summary>
        /// Passes the current account to MuaDoDiTrain; a click with no account selected does
        /// nothing.
        /// </summary>
        private void btnMuaNgay_Click(object sender, EventArgs e)
        {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                MuaDoDiTrain(frmLogin.GAuto.CurrentAuto);
            }
        }
        #endregion
        #region Skill: Vạn Liễu Kim Chung Tráo
        /// <summary>
        /// Only a positive number is written to TKCLeftX. Zero, negatives and non-numeric text
        /// (TryParse leaves 0) are ignored, so the previous setting stays, and typing "-5" keeps
        /// the old value.
        /// </summary>
        private void leftX_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.Text != "" && textBox.Focused)
            {
                int tmpX = 0;
                int.TryParse(textBox.Text, out tmpX);
                if(tmpX > 0 && frmLogin.GAuto.CurrentAuto != null)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.TKCLeftX = tmpX;
                }
            }
        }
        /// <summary>
        /// Repeats the TKCLeftY write from leftY_TextChanged when the box gains focus, so the text
        /// currently shown is stored again on entry if it is positive.
        /// </summary>
        private void leftY_Enter(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.Text != "" && textBox.Focused)
            {
                int tmpY = 0;
                int.TryParse(textBox.Text, out tmpY);
                if (tmpY > 0 && frmLogin.GAuto.CurrentAuto != null)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.TKCLeftY = tmpY;
                }
            }
        }
        /// <summary>
        /// Same rule as leftX_TextChanged, writing TKCRightX; values of 0 or below are ignored.
        /// </summary>
        private void RightX_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.Text != "" && textBox.Focused)
            {
                int tmpX = 0;
                int.TryParse(textBox.Text, out tmpX);
                if(tmpX > 0 && frmLogin.GAuto.CurrentAuto != null)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.TKCRightX = tmpX;
                }    
            }
        }
       
        /// <summary>
        /// Same positive-only rule, writing TKCRightY.
        /// </summary>
        private void RightY_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.Text != "" && textBox.Focused)
            {
                int tmpY = 0;
                int.TryParse(textBox.Text, out tmpY);
                if(tmpY > 0 && frmLogin.GAuto.CurrentAuto != null)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.TKCRightY = tmpY;
                }
            }
        }
        private void leftY_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.Text != "" && textBox.Focused)
            {
                int tmpY = 0;
                int.TryParse(textBox.Text, out tmpY);
                if(tmpY > 0 && frmLogin.GAuto.CurrentAuto != null)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.TKCLeftY = tmpY;
                }
            }
        }
        #endregion
        #region Auto Nhặt Pet
        /// <summary>
        /// Copies Checked into the current account's settings; the Focused test keeps account
        /// switches, which set the checkbox from code, from overwriting the stored value.
        /// </summary>
        private void cboxPetList_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if(frmLogin.GAuto.CurrentAuto != null && cb.Focused)
            {
                frmLogin.GAuto.CurrentAuto.Settings.cboxPetList = cb.Checked;
            }
        }
        /// <summary>
        /// Opens a non-modal frmItemList in PET_LIST_DIALOG mode bound to the current account; each
        /// click opens another window.
        /// </summary>
        private void btnPetList_Click(object sender, EventArgs e)
        {
            if(frmLogin.GAuto.CurrentAuto != null)
            {
                new frmItemList { DialogMode = (int)ListTypes.PET_LIST_DIALOG, account = frmLogin.GAuto.CurrentAuto }.Show();
            }
        }
        #endregion
        #region Decor
        /// <summary>
        /// Toggles the box group between 62 (expanded) and 19 (collapsed) pixels. The expanded
        /// state is kept per character in Myself, so each account has its own layout. The else-if
        /// tests the flag before it is flipped, so only one branch runs per click.
        /// </summary>
        private void btnBaoRuongExpand_Click(object sender, EventArgs e)
        {
            if(frmLogin.GAuto.CurrentAuto != null)
            {
                if (frmLogin.GAuto.CurrentAuto.Myself != null)
                {
                    if (frmLogin.GAuto.CurrentAuto.Myself.groupBaoRuongExpanded == false)
                    {
                        groupBaoRuong.Height = 62;
                        frmLogin.GAuto.CurrentAuto.Myself.groupBaoRuongExpanded = !frmLogin.GAuto.CurrentAuto.Myself.groupBaoRuongExpanded;
                    }
                    else if (frmLogin.GAuto.CurrentAuto.Myself.groupBaoRuongExpanded == true)
                    {
                        groupBaoRuong.Height = 19;
                        frmLogin.GAuto.CurrentAuto.Myself.groupBaoRuongExpanded = !frmLogin.GAuto.CurrentAuto.Myself.groupBaoRuongExpanded;
                    }
                    // The map selector and its label are shown only while the group is expanded,
                    // and the button image switches to collapse or expand to match.
                    cboBaoRuongMap.Visible = frmLogin.GAuto.CurrentAuto.Myself.groupBaoRuongExpanded;
                    lblBaoRuongMap.Visible = frmLogin.GAuto.CurrentAuto.Myself.groupBaoRuongExpanded;
                    if (frmLogin.GAuto.CurrentAuto.Myself.groupBaoRuongExpanded)
                    {
                        btnBaoRuongExpand.Image = GAuto_Auto_None.Properties.Resources.collapse;
                    }
                    else
                    {
                        btnBaoRuongExpand.Image = GAuto_Auto_None.Properties.Resources.expand;
                    }
                }
            }    
        }
        /// <summary>
        /// Same toggle as btnBaoRuongExpand for groupQSM, using 60 and 19 pixels; only the button
        /// image changes, and no inner controls are hidden.
        /// </summary>
        private void btnPHLMExpand_Click(object sender, EventArgs e)
        {
            if(frmLogin.GAuto.CurrentAuto != null)
            {
                if (frmLogin.GAuto.CurrentAuto.Myself != null)
                {
                    if (frmLogin.GAuto.CurrentAuto.Myself.groupQSMExpanded == false)
                    {
                        groupQSM.Height = 60;
                        frmLogin.GAuto.CurrentAuto.Myself.groupQSMExpanded = !frmLogin.GAuto.CurrentAuto.Myself.groupQSMExpanded;
                    }
                    else if (frmLogin.GAuto.CurrentAuto.Myself.groupQSMExpanded == true)
                    {
                        groupQSM.Height = 19;
                        frmLogin.GAuto.CurrentAuto.Myself.groupQSMExpanded = !frmLogin.GAuto.CurrentAuto.Myself.groupQSMExpanded;
                    }
                    if (frmLogin.GAuto.CurrentAuto.Myself.groupQSMExpanded)
                    {
                        btnPHLMExpand.Image = GAuto_Auto_None.Properties.Resources.collapse;
                    }
                    else
                    {
                        btnPHLMExpand.Image = GAuto_Auto_None.Properties.Resources.expand;
                    }
                }
            }    
        }
        #endregion
        #region Nhặt Hộp, Nhận Hộp, Đặt Báo Rương
        private void cboxNhatHop_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if(frmLogin.GAuto.CurrentAuto != null && cb.Focused)
            {
                // When GA.isVipMember() returns false, a disabled-feature tip is shown and the
                // stored setting and stamp are left unchanged.
                if(!GA.isVipMember())
                {
                    notifyIcon.ShowBalloonTip(5000, langCharacter + frmLogin.GAuto.CurrentAuto.Myself.Name, langDisableTinhNang, ToolTipIcon.Info);
                    return;
                }
                frmLogin.GAuto.CurrentAuto.Settings.cboxNhatHop = cb.Checked;
                // The stamp is taken from GlobalTimer at every change of the option, so any later
                // interval measured from NhatHopBaoRuongStamp starts at this click.
                frmLogin.GAuto.CurrentAuto.Myself.NhatHopBaoRuongStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
            }
        }
        private void cboxNhanHop_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if(frmLogin.GAuto.CurrentAuto != null && cb.Focused)
            {
                frmLogin.GAuto.CurrentAuto.Settings.cboxNhanHop = cb.Checked;
            }
        }
        /// <summary>
        /// Same toggle pattern as the quest routines, triggered only by the focused checkbox. On
        /// start it resets QuestStep to 0 but leaves the other counters as they are.
        /// </summary>
        private void cboxIsDoatBaoRuong_CheckedChanged(object sender, EventArgs e)
        {
            if(frmLogin.GAuto.CurrentAuto != null)
            {
                AutoAccount account = frmLogin.GAuto.CurrentAuto;
                if (frmLogin.GAuto.Settings.IsPro1 && cboxIsDoatBaoRuong.Focused)
                {
                    account.Myself.isDoatBaoRuong = !account.Myself.isDoatBaoRuong;
                    lvAllAccounts.Focus();
                    if (account.Myself.isDoatBaoRuong)
                    {
                        account.Myself.isDoatBaoRuong = DisableNhiemVu(account);
                        account.IsAIEnabled = true;
                        account.Myself.Status = CharStatuses.IDLE;
                        account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
                        account.Myself.MoveAcrossMap = false;
                        account.Myself.MoveLongTrigger = false;
                        account.Myself.IsLongMove = false;
                        account.Myself.QuestStep = 0;
                        notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langDBRStart, ToolTipIcon.Info);
                        return;
                    }
                    account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);
                    account.Myself.Status = CharStatuses.IDLE;
                    account.IsAIEnabled = false;
                    notifyIcon.ShowBalloonTip(5000, langCharacter + account.Myself.Name, langDBRStop, ToolTipIcon.Info);
                }   
            }
        }
        /// <summary>
        /// Stores the map ID that GA.GetMapIDMini returns for the selected text. A negative result
        /// is ignored, so an unmatched name keeps the previously stored map.
        /// </summary>
        private void cboBaoRuongMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cbb = sender as ComboBox;
            if(cbb.Text != "" && cbb.Focused)
            {
                int mapID = GA.GetMapIDMini(cbb.Text);
                if(mapID >= 0)
                {
                    if(frmLogin.GAuto.CurrentAuto != null)
                    {
                        frmLogin.GAuto.CurrentAuto.Settings.cboBaoRuongMap = mapID;
                    }
                }
            }
        }
        #endregion
        #region Báo Rương Speed
        private void cboxBRXaPhu_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if(frmLogin.GAuto.CurrentAuto != null && cb.Focused)
            {
                frmLogin.GAuto.CurrentAuto.Settings.cboxBRXaPhu = cb.Checked;
            }
        }
        private void cboxBRTLC_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if(frmLogin.GAuto.CurrentAuto != null && cb.Focused)
            {
                frmLogin.GAuto.CurrentAuto.Settings.cboxBRTLC = cb.Checked;
            }
        }
        #endregion
        #region Enable Multi Skills
        /// <summary>
        /// ItemCheck fires for the skill list; the shared helper below receives the current
        /// account's SkillPlayList.
        /// </summary>
        private void lvSkills_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                ListView listview = sender as ListView;
                EnableSkillLVItem(e, listview, frmLogin.GAuto.CurrentAuto.Settings.SkillPlayList);
            }
        }
        /// <summary>
        /// Finds the first skill whose name equals the row text after StripSkillName and sets its
        /// IsEnabled from e.NewValue. ItemCheck fires before the row's Checked changes, so
        /// NewValue, not Checked, holds the new state. If no name matches, nothing changes.
        /// </summary>
        private static void EnableSkillLVItem(ItemCheckEventArgs e, ListView listview, GAutoList<SkillPlayItem> skillist)
        {
            if (listview.Focused)
            {
                int Index = e.Index;
                AutoAccount account = frmLogin.GAuto.CurrentAuto;
                for (int i = 0; i < skillist.Count; i++)
                {
                    if (skillist[i].SkillItem.Name == StripSkillName(listview.Items[Index].Text))
                    {
                        if (e.NewValue == CheckState.Checked)
                        {
                            skillist[i].IsEnabled = true;
                        }
                        else
                        {
                            skillist[i].IsEnabled = false;
                        }
                        // The list is compared by reference with each of the account's three lists
                        // to pick the matching OnAdd handler. A list that is none of them still
                        // gets IsEnabled updated, but no handler is called.
                        if(skillist == account.Settings.SkillPlayList)
                        {
                            account.SkillPlayList_OnAdd(skillist, null);
                            break;
                        } else if(skillist == account.Settings.SkillPKList)
                        {
                            account.SkillPKList_OnAdd(skillist, null);
                            break;
                        } else if(skillist == account.Settings.SkillBuffList)
                        {
                            account.SkillBuffList_OnAdd(skillist, null);
                            break;
                        }
                        break;
                    }
                }
            }
        }
        private void lvPKSkills_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                ListView listview = sender as ListView;
                EnableSkillLVItem(e, listview, frmLogin.GAuto.CurrentAuto.Settings.SkillPKList);
            }
        }
        private void lvSkillBuff_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                ListView listview = sender as ListView;
                EnableSkillLVItem(e, listview, frmLogin.GAuto.CurrentAuto.Settings.SkillBuffList);
            }
        }
        #endregion
        #region Menustrip
        private void resetAutoNhânVậtĐangĐượcChọnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetSelectAccounts();
        }
        /// <summary>
        /// Collects the index of every account whose Target.ProcessID equals a selected row's Tag.
        /// The indexes are sorted and then removed on a worker thread from highest to lowest, so
        /// each removal does not shift the indexes still waiting. Example: selected accounts at 3
        /// and 1 become [1,3]; index 3 is removed first, then 1.
        /// </summary>
        private void ResetSelectAccounts()
        {
            if (lvAllAccounts.SelectedItems.Count > 0)
            {
                try
                {
                    List<int> indexRemove = new List<int>();
                    foreach (ListViewItem item in lvAllAccounts.SelectedItems)
                    {
                        for (int j = frmLogin.GAuto.AllAutoAccounts.Count - 1; j >= 0; j--)
                        {
                            AutoAccount account = frmLogin.GAuto.AllAutoAccounts[j];
                            if (account.Target.ProcessID == (int)item.Tag)
                            {
                                indexRemove.Add(j);
                            }
                        }
                    }
                    if (indexRemove.Count > 0)
                    {
                        indexRemove.Sort();
                        new Thread(delegate ()
                        {
                            for (int k = indexRemove.Count - 1; k >= 0; k--)
                            {
                                SmartClass.RemoveAutoAccount(indexRemove[k], false, true);
                            }
                        }).Start();
                    }    
                }
                catch (Exception) { }
            }
        }

        private void resetAutoTrênNhânVậtĐangChọnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetSelectAccounts();
        }
        #endregion

        /// <summary>
        /// Asks for a count with "2" prefilled. Cancel, empty text, non-numeric text or a value of
        /// 0 or below does nothing; otherwise EnumProcessStamp is set to the current GlobalTimer
        /// time before OpenNewGame is called with the count.
        /// </summary>
        private void mởThêmNhiềuGameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string s = Microsoft.VisualBasic.Interaction.InputBox(langMoreGame, langMoreGame2, "2");
            if(!string.IsNullOrEmpty(s))
            {
                int gameCount = 0;
                int.TryParse(s, out gameCount);
                if(gameCount > 0)
                {
                    frmLogin.EnumProcessStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                    OpenNewGame(gameCount);
                }
            }    
        }

        #region Thu Yêu Quỷ Khiếu
        /// <summary>
        /// With IsPro1 set, sets the current account's QuestStep to 5, then calls CallMoveFlashPos
        /// at the character's own position and sets IDLE.
        /// </summary>
        private void btnQSMDiVe_Click(object sender, EventArgs e)
        {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                AutoAccount account = frmLogin.GAuto.CurrentAuto;
                if(frmLogin.GAuto.Settings.IsPro1)
                {
                    account.Myself.QuestStep = 5;
                    account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);
                    account.Myself.Status = CharStatuses.IDLE;
                }    
            }
        }
        #endregion
        #region Nút Reset Auto
        /// <summary>
        /// Removes every account from the last index down to 0, so indexes stay valid, while
        /// UIAvailable is false. The form is then hidden for 2 seconds; Thread.Sleep runs on the UI
        /// thread, so the application does not respond during that pause.
        /// </summary>
        private void resetAutokhiGặpLỗiLạToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLogin.GAuto.UIAvailable = false;
            for (int j = frmLogin.GAuto.AllAutoAccounts.Count - 1; j >= 0; j--)
            {
                SmartClass.RemoveAutoAccount(j, false, false);
            }
            this.Hide();
            Thread.Sleep(2000);
            frmLogin.GAuto.UIAvailable = true;
            this.Show();
        }
        #endregion
        #region Combat
        /// <summary>
        /// Copies Checked into the current account's cboxDongMon setting, only for a focused
        /// checkbox.
        /// </summary>
        private void cboxDongMon_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (frmLogin.GAuto.CurrentAuto != null && cb.Focused)
            {
                frmLogin.GAuto.CurrentAuto.Settings.cboxDongMon = cb.Checked;
            }
        }
        /// <summary>
        /// The setting gets the negation of Checked before the item itself flips, so both end
        /// equal. Example: unchecked, then clicked, sets the setting to true and Checked to true.
        /// </summary>
        private void dùngKinhMạchNghịchHànhToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLogin.GAuto.Settings.optKinhMachNghichHanh = !dùngKinhMạchNghịchHànhToolStripMenuItem.Checked;
            dùngKinhMạchNghịchHànhToolStripMenuItem.Checked = !dùngKinhMạchNghịchHànhToolStripMenuItem.Checked;
        }
        #endregion

        /// <summary>
        /// Clicks within 2000 ms of the last accepted click are ignored. One frmCheDo is created
        /// and kept in frmLogin.cheDoForm; it is rebound to the current account on every accepted
        /// click and shown only when hidden.
        /// </summary>
        private void btnCheDoSettings_Click(object sender, EventArgs e)
        {
            if(frmLogin.GlobalTimer.ElapsedMilliseconds - frmLogin.CheDoStamp >= 2000)
            {
                frmLogin.CheDoStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                if(frmLogin.cheDoForm == null)
                {
                    frmLogin.cheDoForm = new frmCheDo();
                }    
                frmLogin.cheDoForm.myAccount = frmLogin.GAuto.CurrentAuto;
                if(!frmLogin.cheDoForm.Visible)
                {
                    frmLogin.cheDoForm.Show();
                }    
            }    
        }
    }
}
