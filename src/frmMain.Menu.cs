/*
 * Main-window handlers that turn clicks into changes on the shared `frmLogin.GAuto` state. Some
 * write to the global `Settings`, others to `CurrentAuto`, the account chosen in the list.
 * Checkbox and combo handlers write back only when their control has focus, so values the code
 * loads into controls are not saved again. Dialogs are kept as single instances on `frmLogin` and
 * can only be reopened after 2000 ms of `GlobalTimer`. Login menu items either open one matching
 * profile at once or flag a number of profiles with `NeedHandle`. Auto-PK is limited by licence
 * balance and by how many other accounts already have it on.
 */
using Newtonsoft.Json;
using GAuto_Auto_None.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Media;
using System.Web;
using System.Windows.Forms;


namespace SydeDex
{
    public partial class frmMain : Form
    {
        #region GLogin
        /// <summary>
        /// Opens the one login profile named by the menu item, for Pro users only. The item text is
        /// read as "username - server" and the two parts are trimmed. Only a profile with neither
        /// `IsHandled` nor `NeedHandle` set can match, and the loop stops at the first match.
        /// </summary>
        private void gLoginMenuItem_Click(object sender, EventArgs e) {
            if (frmLogin.GAuto.Settings.IsPro1)
            {
                var item = sender as ToolStripMenuItem;

                // With no profiles there is nothing to match, so the handler returns before
                // splitting the text.
                if (item == null || frmLogin.GAuto.Settings.ListLoginProfile.Count <= 0) return;

                string[] textCells = item.Text.Split(new[] { " - " }, 2, StringSplitOptions.None);
                textCells[0] = textCells[0].Trim();
                textCells[1] = textCells[1].Trim();

                try
                {
                    for (int i = 0; i < frmLogin.GAuto.Settings.ListLoginProfile.Count; i++)
                    {
                        LoginProfileClass acc = frmLogin.GAuto.Settings.ListLoginProfile[i];
                        if (!acc.IsHandled && !acc.NeedHandle && acc.Username == textCells[0] && acc.Server == textCells[1])
                        {
                            // Profiles whose NPH is "Others" or "Server khác" skip the server-list
                            // check. Any other provider needs all three server lists
                            // (`VNGServers`, `TKServers`, `TKMinorServers`) to be filled; if even
                            // one is empty, the error box is shown instead.
                            bool canOpen = true;
                            if (acc.NPH != "Others" && acc.NPH != "Server khác")
                            {
                                if (frmLogin.VNGServers.Count == 0 || frmLogin.TKServers.Count == 0 || frmLogin.TKMinorServers.Count == 0)
                                {
                                    canOpen = false;
                                }
                            }

                            if (canOpen)
                            {
                                // The matching thread is started only if none exists yet, so
                                // clicking several items in a row shares one thread.
                                if (frmGLogin.MatchingThread == null)
                                {
                                    frmGLogin.StartMatchingThread();
                                }
                                frmGLogin.OpenGame(acc, -1);
                                break;
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(langGLoginEmpty, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(langProOnly);
            }
        }
        #endregion

        /// <summary>
        /// Saves the chosen text to the current account only when the combo has focus and the text
        /// is not empty. Text the code puts into the combo while showing another account is
        /// therefore not written back.
        /// </summary>
        private void cboLocDuoc_SelectedIndexChanged(object sender, EventArgs e) {
            ComboBox cb = sender as ComboBox;

            if (cb.Text != "")
            {
                if (cb.Focused && cb.Text != "" && frmLogin.GAuto.CurrentAuto != null)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.cboLocDuoc = cb.Text;
                    return;
                }
            }
        }

        //Mua đồ tự động
        private void numItemMua_ValueChanged(object sender, EventArgs e) {
        }
        //Item Use
        private void btnItemUse_Click(object sender, EventArgs e) {
            // Adds, updates or removes an entry in the current account's `ListItemToUse`, keyed by
            // the item name picked in `cboItemUse`. For example, a new name with a delay of 5 is
            // added with `DelaySeconds` 5. An existing name with 7 has its delay changed to 7. An
            // existing name with 0 is removed. A new name with 0, or no name picked, is ignored.
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                int delaySeconds = (int)numItemUse.Value;
                string name = cboItemUse.SelectedItem as String;
                bool isNewItem = true;
                bool isExistingItem = false;
                int itemIndex = -1;
                // `cur` starts at -1 and is raised before each comparison, so at a match it holds
                // that entry's zero-based index.
                int cur = -1;

                try
                {
                    foreach (ItemToUse item in frmLogin.GAuto.CurrentAuto.Settings.ListItemToUse)
                    {
                        cur++;
                        if (item.Name == name)
                        {
                            isNewItem = false;
                            isExistingItem = true;
                            itemIndex = cur;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                if (isNewItem && !isExistingItem)
                {
                    if (delaySeconds >= 1 && name != null)
                    {
                        try
                        {
                            ItemToUse newItem = new ItemToUse();
                            newItem.Name = name;
                            newItem.DelaySeconds = (int)numItemUse.Value;
                            frmLogin.GAuto.CurrentAuto.Settings.ListItemToUse.Add(newItem);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                else
                {
                    // Only the update/remove path calls `ListItemToUse_OnAdd`, and it calls it
                    // even after a removal. A newly added item does not trigger it here.
                    if (isExistingItem && itemIndex >= 0)
                    {
                        try
                        {
                            if (delaySeconds > 0)
                            {
                                frmLogin.GAuto.CurrentAuto.Settings.ListItemToUse[itemIndex].DelaySeconds = delaySeconds;
                            }
                            else if (delaySeconds == 0)
                            {
                                frmLogin.GAuto.CurrentAuto.Settings.ListItemToUse.RemoveAt(itemIndex);
                            }
                        }
                        catch (Exception ex)
                        {
                        }

                        frmLogin.GAuto.CurrentAuto.ListItemToUse_OnAdd(frmLogin.GAuto.CurrentAuto.Settings.ListItemToUse, null);
                    }
                }
                // The list view is rebuilt in every case, including when nothing changed.
                RefreshlvItemUse();
            }
        }

        private void cboItemUse_MouseDoubleClick(object sender, MouseEventArgs e) {
        }

        /// <summary>
        /// Double-clicking a row removes the entry with that name from the current account's use
        /// list. The loop walks backwards and stops after the first hit, so if a name occurs twice
        /// only the last copy is removed.
        /// </summary>
        private void lvItemUse_MouseDoubleClick(object sender, MouseEventArgs e) {
            ListView lv = sender as ListView;
            if (lv.SelectedItems.Count > 0)
            {
                ListViewItem item = lv.SelectedItems[0];
                if (frmLogin.GAuto.CurrentAuto != null && !string.IsNullOrEmpty(item.Text))
                {
                    try
                    {
                        for (int i = frmLogin.GAuto.CurrentAuto.Settings.ListItemToUse.Count - 1; i >= 0; i--)
                        {
                            ItemToUse ritem = frmLogin.GAuto.CurrentAuto.Settings.ListItemToUse[i];
                            if (ritem.Name == item.Text)
                            {
                                frmLogin.GAuto.CurrentAuto.Settings.ListItemToUse.RemoveAt(i);
                                frmLogin.GAuto.CurrentAuto.ListItemToUse_OnRemove(frmLogin.GAuto.CurrentAuto.Settings.ListItemToUse, null);
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            RefreshlvItemUse();
        }

        /// <summary>
        /// Rebuilds the item-use choices each time the list opens. It reads inventory slots 0 to
        /// 29, skips empty names and zero counts, and lists each name once, in slot order; the
        /// names are not sorted.
        /// </summary>
        private void cboItemUse_DropDown(object sender, EventArgs e) {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                AutoAccount thisAuto = frmLogin.GAuto.CurrentAuto;
                List<string> allItem = new List<string>();

                // The loop is fixed at 30 slots; `AllItems` must hold at least that many entries.
                for (int i = 0; i < 30; i++)
                {
                    if (thisAuto.MyInventory.AllItems[i].ItemName != "" && thisAuto.MyInventory.AllItems[i].ItemCount > 0)
                    {
                        if (!allItem.Contains(thisAuto.MyInventory.AllItems[i].ItemName))
                        {
                            allItem.Add(thisAuto.MyInventory.AllItems[i].ItemName);
                        }
                    }
                }

                string[] itemNames = allItem.ToArray();
                this.cboItemUse.Items.Clear();
                this.cboItemUse.Items.AddRange(itemNames);
            }
        }

        /// <summary>
        /// Per-account flag, written only when the user changes the checkbox, as with the other
        /// focus-guarded handlers.
        /// </summary>
        private void cboxNMUutienboc_CheckedChanged(object sender, EventArgs e) {
            CheckBox cb = sender as CheckBox;

            if (frmLogin.GAuto.CurrentAuto != null)
            {
                if (cb.Focused)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.cboxNMUutienboc = cb.Checked;

                    return;
                }
            }
        }

        /// <summary>
        /// The three skill combos share `PopulateSkillsToCombo`; the argument picks the list: 0 for
        /// attack skills, 1 for buff, 2 for PK.
        /// </summary>
        private void cboSkills_DropDown(object sender, EventArgs e) {
            PopulateSkillsToCombo(0);
        }

        private void cboSkillBuff_DropDown(object sender, EventArgs e) {
            PopulateSkillsToCombo(1);
        }

        private void cboPKSkills_DropDown(object sender, EventArgs e) {
            PopulateSkillsToCombo(2);
        }

        private void đăngNhập3TàiKhoảnToolStripMenuItem_Click(object sender, EventArgs e) {
            ActivateProfile(3);
        }

        /// <summary>
        /// Flags up to `profileNeed` free profiles (neither handled nor pending) by setting
        /// `NeedHandle`, in list order, and raises `HasActiveProfile`. It opens no game itself. For
        /// example, with profileNeed 3 and profiles [handled, free, free, free, free], the profiles
        /// at 1, 2 and 3 are flagged and the loop stops. If fewer are free, all of them are
        /// flagged.
        /// </summary>
        private static void ActivateProfile(int profileNeed) {
            if (frmLogin.GAuto.Settings.ListLoginProfile.Count > 0)
            {
                int CountRun = 0;
                for (int i = 0; i < frmLogin.GAuto.Settings.ListLoginProfile.Count; i++)
                {
                    LoginProfileClass acc = frmLogin.GAuto.Settings.ListLoginProfile[i];
                    if (!acc.IsHandled && !acc.NeedHandle)
                    {
                        acc.NeedHandle = true;
                        CountRun++;

                        try
                        {
                            if (!frmLogin.GAuto.HasActiveProfile)
                            {
                                frmLogin.GAuto.HasActiveProfile = true;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    // The count is checked after every profile, free or not, so the loop ends
                    // right after the `profileNeed`-th flag.
                    if (CountRun == profileNeed)
                    {
                        break;
                    }
                }
            }
        }

        private void mởThêmGameKhiĐăngNhậpToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        private void đặgNhập6TàiKhoảnToolStripMenuItem_Click(object sender, EventArgs e) {
            ActivateProfile(6);
        }

        private void đăngNhập9TàiKhoảnToolStripMenuItem_Click(object sender, EventArgs e) {
            ActivateProfile(9);
        }

        private void đăngNhậpTấtCảToolStripMenuItem_Click(object sender, EventArgs e) {
            // 99 is used for "log in all"; it is only an upper bound on how many profiles are
            // flagged.
            ActivateProfile(99);
        }

        /// <summary>
        /// Toggles the buy panel between 205 and 19 pixels high. The state lives on the current
        /// character's `groupMuaDoExpanded`, so each character remembers its own panel state. The
        /// child controls are shown or hidden to match, and the button icon switches between
        /// collapse and expand.
        /// </summary>
        private void btnMuaDoExpand_Click(object sender, EventArgs e) {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                if (frmLogin.GAuto.CurrentAuto.Myself != null)
                {
                    if (frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded == false )
                    {
                        groupMuaDo.Height = 205;
                        frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded = ! frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded;
                    }
                    else if (frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded == true)
                    {
                        groupMuaDo.Height = 19;
                        frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded = ! frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded;
                    }

                    cboItemMua.Visible = frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded;
                    numItemMua.Visible = frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded;
                    btnItemMuaThem.Visible = frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded;

                    if (frmLogin.GAuto.CurrentAuto.Myself.groupMuaDoExpanded)
                    {
                        btnMuaDoExpand.Image = Resources.collapse;
                    }
                    else
                    {
                        btnMuaDoExpand.Image = Resources.expand;
                    }
                }
            }
        }

        /// <summary>
        /// Same toggle as the buy panel, for the item-use panel: 205 or 19 pixels, driven by
        /// `groupUseItemExpanded`.
        /// </summary>
        private void btnItemUseExpand_Click(object sender, EventArgs e) {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                if (frmLogin.GAuto.CurrentAuto.Myself != null)
                {
                    if (frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded == false)
                    {
                        groupItemUse.Height = 205;
                        frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded = !frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded;
                    }
                    else if (frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded == true)
                    {
                        groupItemUse.Height = 19;
                        frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded = !frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded;
                    }
                    cboItemUse.Visible = frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded;
                    numItemUse.Visible = frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded;
                    btnItemUse.Visible = frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded;

                    if (frmLogin.GAuto.CurrentAuto.Myself.groupUseItemExpanded)
                    {
                        btnItemUseExpand.Image = Resources.collapse;
                    }
                    else
                    {
                        btnItemUseExpand.Image = Resources.expand;
                    }
                }
            }
        }

        private void dừngGLoginNgayLậpTứcToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// The setting is written as the opposite of the current check mark before the mark is
        /// flipped. Afterwards the setting and the menu check always agree.
        /// </summary>
        private void chốngLagKhiĐánhSkillToolStripMenuItem_Click(object sender, EventArgs e) {
            frmLogin.GAuto.Settings.optNoSkillLag = !chốngLagKhiĐánhSkillToolStripMenuItem.Checked;
            chốngLagKhiĐánhSkillToolStripMenuItem.Checked = !chốngLagKhiĐánhSkillToolStripMenuItem.Checked;
        }

        /// <summary>
        /// A global setting, not a per-account one, and also saved only when the checkbox has
        /// focus.
        /// </summary>
        private void cboxYTOGiaHan_CheckedChanged(object sender, EventArgs e) {
            CheckBox cb = sender as CheckBox;

            if (cb.Focused)
            {
                frmLogin.GAuto.Settings.cboxYTOGiaHan = cb.Checked;
            }
        }

        private void btnYTO1h_Click(object sender, EventArgs e) {
            // The 1-hour and 3-hour buttons differ only in the first argument passed to
            // `ExtendTinhnang`.
            ExtendTinhnang(1, 0, "tnyto", true);
        }

        private void btnYTO3h_Click(object sender, EventArgs e) {
            ExtendTinhnang(3, 0, "tnyto", true);
        }

        /// <summary>
        /// The VN build opens the new licence form; other builds go through `MyMuaGioForm`.
        /// `buyHoursBlockToolStripMenuItem_Click` and `btnBuyHour_Click` branch the same way.
        /// </summary>
        private void lblQ123Timer_Click(object sender, EventArgs e) {
            if (frmLogin.CompilingLanguage == "VN")
            {
                OpenFrmLicenseNew();
            }
            else
            {
                MyMuaGioForm();
            }
        }

        /// <summary>
        /// Same toggle pattern for the YTO panel, with 49 pixels expanded and 19 collapsed, driven
        /// by `YTOGroupExpanded`.
        /// </summary>
        private void btnYTOExtend_Click(object sender, EventArgs e) {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                if (frmLogin.GAuto.CurrentAuto.Myself != null)
                {
                    if (frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded == false)
                    {
                        groupYTO.Height = 49;
                        frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded = !frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded;
                    }
                    else if (frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded == true)
                    {
                        groupYTO.Height = 19;
                        frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded = !frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded;
                    }
                    btnYTO1h.Visible = frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded;
                    btnYTO3h.Visible = frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded;
                    btnDiCanTro.Visible = frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded;

                    if (frmLogin.GAuto.CurrentAuto.Myself.YTOGroupExpanded)
                    {
                        btnYTOExtend.Image = Resources.collapse;
                    }
                    else
                    {
                        btnYTOExtend.Image = Resources.expand;
                    }
                }
            }
        }

        /// <summary>
        /// Opens `log\glog.txt` in Notepad. The path is relative, so the working directory is set
        /// to the application base directory to make it resolve there, whatever the current
        /// directory is.
        /// </summary>
        private void btnOpenLog_Click(object sender, EventArgs e) {
            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = @"c:\Windows\System32\notepad.exe";//Chương trình Notepad
            info.Arguments = @".\log\glog.txt";//File cần mở
            info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Process.Start(info);

        }

        /// <summary>
        /// Same write-then-flip pattern as the skill-lag item: the setting ends equal to the new
        /// check mark.
        /// </summary>
        private void đổiMụcTiêuNhanhToolStripMenuItem_Click(object sender, EventArgs e) {
            frmLogin.GAuto.Settings.optChangeTargetFast = !đổiMụcTiêuNhanhToolStripMenuItem.Checked;
            đổiMụcTiêuNhanhToolStripMenuItem.Checked = !đổiMụcTiêuNhanhToolStripMenuItem.Checked;

        }
        #region Menu: Mở menu, set status ON/OFF
        /// <summary>
        /// Menu check marks are not bound to settings, so they are refreshed from `Settings` every
        /// time this menu opens. The per-account items are refreshed only when an account is
        /// selected; otherwise they keep their last marks.
        /// </summary>
        private void thiếtLậpToolStripMenuItem_DropDownOpened(object sender, EventArgs e) {
            dùngKinhMạchNghịchHànhToolStripMenuItem.Checked = frmLogin.GAuto.Settings.optKinhMachNghichHanh;
            phụBảnKéoĐộiToolStripMenuItem.Checked = frmLogin.GAuto.Settings.optPhuBanKeoDoi;
            chốngLagKhiĐánhSkillToolStripMenuItem.Checked = frmLogin.GAuto.Settings.optNoSkillLag;
            đổiMụcTiêuNhanhToolStripMenuItem.Checked = frmLogin.GAuto.Settings.optChangeTargetFast;
            sửDụngSkillF1ToolStripMenuItem.Checked = frmLogin.GAuto.Settings.optSuDungF1;
            xếpSkillTheoTênToolStripMenuItem.Checked = frmLogin.GAuto.Settings.optArrangeSkillByName;
            làmNhẹAutotăngDelayToolStripMenuItem.Checked = frmLogin.GAuto.Settings.LamNheAuto;
            tựĐồngÝPhùTổĐộiToolStripMenuItem.Checked = frmLogin.GAuto.Settings.DongYPhuDoi;
            tựKếtNốiLạiSau5sToolStripMenuItem.Checked = frmLogin.GAuto.Settings.TuKetNoiLai;
            thoátGameKhiBịDis3pToolStripMenuItem.Checked = frmLogin.GAuto.Settings.TuThoatGameDis;
            tựMuaCànKhônHồToolStripMenuItem.Checked = frmLogin.GAuto.Settings.TuMuaCKH;
            tựBấmĐồngÝChuyểnCảnhToolStripMenuItem.Checked = frmLogin.GAuto.Settings.TuDongYChuyenCanh;

            if (frmLogin.GAuto.CurrentAuto != null)
            {
                báoChatMậtToolStripMenuItem.Checked = frmLogin.GAuto.CurrentAuto.Settings.ChatAlert;
                fixLỗiCưỡngChếVNGToolStripMenuItem.Checked = frmLogin.GAuto.CurrentAuto.Settings.FixLoiCuongChe;
                testGameToolStripMenuItem.Checked = frmLogin.GAuto.CurrentAuto.Settings.menuTestGame;
            }

            // `TimeGiaiDoHoa` is kept in milliseconds and shown in whole minutes, e.g. 300000
            // becomes 5.
            int minutes = frmLogin.GAuto.Settings.TimeGiaiDoHoa / 60000;
            timeẨnGameToolStripMenuItem.Text = langTimeAnGame + minutes.ToString() + @" mins)";
        }

        private void côngCụToolStripMenuItem_DropDownOpened(object sender, EventArgs e) {

            ẩnHiệnDanhHiệuToolStripMenuItem.Checked = frmLogin.GAuto.Settings.DanhHieuOnOff;
        }

        private void itemSystem_DropDownOpened(object sender, EventArgs e) {
            nhậnGameKhóGCafeToolStripMenuItem.Checked = frmLogin.GAuto.Settings.optGCafe;
            bậttắtLogHướngDẫnToolStripMenuItem.Checked = frmLogin.GAuto.Settings.TipHuongDan;

        }
        #endregion

        private void autoPKToolStripMenuItem_Click(object sender, EventArgs e) {
            OpenPKForm();
        }

        /// <summary>
        /// Shows the single shared PK window for the current account. A second call within 2000 ms
        /// of the last accepted one does nothing, and the stamp moves only when a call gets
        /// through. `myAccount` is reassigned even when the window is already open, so an open
        /// window switches to the newly selected account.
        /// </summary>
        private static void OpenPKForm() {
            if (frmLogin.GlobalTimer.ElapsedMilliseconds - frmLogin.PKFormStamp < 2000)
            {

            }
            else
            {
                frmLogin.PKFormStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;


                if (frmLogin.pkForm == null)
                {
                    frmLogin.pkForm = new frmAutoPK();
                }
                frmLogin.pkForm.myAccount = frmLogin.GAuto.CurrentAuto;
                if (!frmLogin.pkForm.Visible)
                {
                    frmLogin.pkForm.Show();
                }
            }
        }

        private void groupChat_Enter(object sender, EventArgs e) {
        }
        #region 2 Scheduler Forms
        /// <summary>
        /// Same single-instance, 2000 ms guard as `OpenPKForm`, using `SchedulerStamp` and the
        /// scheduler window.
        /// </summary>
        private void btnScheduler_Click(object sender, EventArgs e) {
            if (frmLogin.GlobalTimer.ElapsedMilliseconds - frmLogin.SchedulerStamp < 2000)
            {
            }
            else
            {
                frmLogin.SchedulerStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;

                if (frmLogin.schedulerForm == null)
                {
                    frmLogin.schedulerForm = new Forms.frmScheduler();
                }
                frmLogin.schedulerForm.myAccount = frmLogin.GAuto.CurrentAuto;
                if (!frmLogin.schedulerForm.Visible)
                {
                    frmLogin.schedulerForm.Show();
                }
            }
        }

        /// <summary>
        /// Unlike the other checkbox handlers, this one has no focus check. It also writes when the
        /// code sets the checkbox, and it writes to `Myself.IsScheduled`, not to `Settings`.
        /// </summary>
        public void cboxScheduler_CheckedChanged(object sender, EventArgs e) {
            CheckBox cb = sender as CheckBox;

            if (frmLogin.GAuto.CurrentAuto != null)
            {
                frmLogin.GAuto.CurrentAuto.Myself.IsScheduled = cb.Checked;
            }
        }
        #endregion

        private void đăngNhậpToolStripMenuItem_Click(object sender, EventArgs e) {

        }

        private void itemSystem_Click(object sender, EventArgs e) {

        }

        private void lvItemUse_SelectedIndexChanged(object sender, EventArgs e) {

        }

        private void btnAutoPK_Click(object sender, EventArgs e) {
            OpenPKForm();
        }

        private void buyHoursBlockToolStripMenuItem_Click(object sender, EventArgs e) {
            if (frmLogin.CompilingLanguage == "VN")
            {
                OpenFrmLicenseNew();
            }
            else
            {
                MyMuaGioForm();
            }
        }

        /// <summary>
        /// Static so other code can open the buy dialog without a `frmMain` instance. It uses its
        /// own 2000 ms guard on `buyBlockStamp`. `DisplayMyForm` is called only when the form was
        /// hidden, right after `Show`, so clicking while it is open does not refresh it.
        /// </summary>
        public static void MyMuaGioForm() {
            if (frmLogin.GlobalTimer.ElapsedMilliseconds - frmLogin.buyBlockStamp < 2000)
            {

            }
            else
            {

                frmLogin.buyBlockStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;

                // When the VN build reaches this method, it opens the licence form instead of the
                // block-buying form.
                if (frmLogin.CompilingLanguage != "VN")
                {
                    if (frmLogin.buyHourForm == null)
                    {
                        frmLogin.buyHourForm = new Forms.frmMuaBlock();
                    }
                    if (!frmLogin.buyHourForm.Visible)
                    {
                        frmLogin.buyHourForm.Show();
                        frmLogin.buyHourForm.DisplayMyForm();
                    }
                }
                else
                {
                    OpenFrmLicenseNew();
                }
            }
        }

        /// <summary>
        /// Same write-then-flip pattern for the GCafe option.
        /// </summary>
        private void nhậnGameKhóGCafeToolStripMenuItem_Click(object sender, EventArgs e) {
            frmLogin.GAuto.Settings.optGCafe = !nhậnGameKhóGCafeToolStripMenuItem.Checked;
            nhậnGameKhóGCafeToolStripMenuItem.Checked = !nhậnGameKhóGCafeToolStripMenuItem.Checked;
        }

        private void cboxPTYeu_CheckedChanged(object sender, EventArgs e) {
            CheckBox cb = sender as CheckBox;

            if (frmLogin.GAuto.CurrentAuto != null && cb.Focused)
            {
                frmLogin.GAuto.CurrentAuto.Settings.PTYeu = cb.Checked;
            }
        }


        /// <summary>
        /// If `OpenAutoPK` refuses to turn PK on, the box is unchecked again. That raises this
        /// handler once more with `Checked` false, which `OpenAutoPK` then takes as a disable.
        /// </summary>
        public void cboxAutoPK_CheckedChanged(object sender, EventArgs e) {
            CheckBox cb = sender as CheckBox;

            if (!OpenAutoPK(frmLogin.GAuto.CurrentAuto, cb.Checked))
            {
                if (cb.Checked)
                {
                    cb.Checked = false;
                }
            }
        }

        /// <summary>
        /// Turns auto-PK on or off for the current account and returns the resulting state. It acts
        /// only when `cboxAutoPK` has focus or `menu` is true; otherwise the request is returned
        /// unchanged. A disable always goes through. An enable is refused in three cases: when the
        /// target version is 3.4, when the licence balance test fails, or when too many other
        /// accounts already have PK on.
        /// </summary>
        public bool OpenAutoPK(AutoAccount account, bool checkbox, bool menu = false) {
            if (frmLogin.GAuto.CurrentAuto != null && (cboxAutoPK.Focused || menu))
            {
                if (frmLogin.GAuto.CurrentAuto.Target.VersionNum == 3 && frmLogin.GAuto.CurrentAuto.Target.SubVersion == 4)
                {
                    GA.ShowBalloon(langAutoPKDisable, "", frmLogin.GAuto.CurrentAuto);
                    checkbox = false;
                    return false;
                }

                //PHONG THU TINH NANG THEO BALANCE TAI KHOAN
                double BalanceMili = frmLogin.GAuto.Settings.Account.RemainMSeconds / 1000d / 60 / 60;
                int PK = 1538;
                if (BalanceMili + PK < 2496)
                {
                    // Only an enable is blocked here; a disable passes on so that `cboxPKEnable`
                    // can be cleared.
                    if (checkbox == true)
                    {
                        GA.ShowMessage(string.Format(langFeatureLimitBalance, 40), frmLogin.GAuto.CurrentAuto.Myself.Name, 30000);
                        checkbox = false;
                        return checkbox;
                    }
                }
                int Count = 0;
                // `PKen` is the number of other accounts allowed to have PK on at once, derived
                // from `TotalPKLimit`.
                int PKen = (frmLogin.GAuto.Settings.TotalPKLimit ^ 1896) / 541;
                // VIP members skip the count, so `Count` stays 0. An enable then passes whenever
                // `PKen` is above 0.
                if (!GA.isVipMember())
                {
                    try
                    {
                        for (int i = frmLogin.GAuto.AllAutoAccounts.Count - 1; i >= 0; i--)
                        {
                            // The current account is left out by `DatabaseID`, so re-checking it
                            // does not count against itself. Counting stops once `PKen` is
                            // reached, since more hits would not change the result.
                            if (frmLogin.GAuto.AllAutoAccounts[i].Settings.cboxPKEnable && frmLogin.GAuto.AllAutoAccounts[i].Myself.DatabaseID != frmLogin.GAuto.CurrentAuto.Myself.DatabaseID)
                            {
                                Count++;
                                if (Count >= PKen)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }

                // For example, with `PKen` 2: if one other account has PK on, the enable is saved.
                // If two do, it is refused and a balloon is shown. A disable is saved in every
                // case.
                if ((checkbox && Count < PKen) || !checkbox)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.cboxPKEnable = checkbox;
                }

                if (checkbox && Count >= PKen)
                {
                    checkbox = false;
                    this.notifyIcon.ShowBalloonTip(5000, langCharacter + frmLogin.GAuto.CurrentAuto.Myself.Name, langFeatureLimit, ToolTipIcon.Info);
                }
                // Moving focus to the account list takes focus away from the checkbox. A later
                // `cb.Checked = false` set by the code then fails the `Focused` test.
                lvAllAccounts.Focus();
            }
            return checkbox;
        }

        private void numGomMode_ValueChanged(object sender, EventArgs e) {

            NumericUpDown num = sender as NumericUpDown;

            if (frmLogin.GAuto.CurrentAuto != null)
            {
                // A value is saved when the control has focus or when a key was just pressed in
                // it. The flag is cleared after one save, so only the next value change counts as
                // keyed.
                if (num.Focused || numGomModeKeyed)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.numGomMode = (int)num.Value;
                    this.numGomModeKeyed = false;
                }
            }
        }

        /// <summary>
        /// Marks the next value change as user input; it is cleared in `numGomMode_ValueChanged`.
        /// </summary>
        private void numGomMode_KeyPress(object sender, KeyPressEventArgs e) {
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                this.numGomModeKeyed = true;
            }
        }

        /// <summary>
        /// Per-account option, saved only for user changes made with focus.
        /// </summary>
        private void cboxOnlyPet_CheckedChanged(object sender, EventArgs e) {
            CheckBox cb = sender as CheckBox;
            if (frmLogin.GAuto.CurrentAuto != null)
            {
                if (cb.Focused)
                {
                    frmLogin.GAuto.CurrentAuto.Settings.cboxOnlyPet = cb.Checked;
                    return;
                }
            }
        }

        private void btnSkills_Click(object sender, EventArgs e) {
            NVGDanhSkillsOn();
        }

        private void TaskMoRuong() {
        }


        /// <summary>
        /// Sets `cboxSkillOnOff` on every account whose `numGroupID` matches the current account's,
        /// including the current one. The balloon is shown before the loop. If the loop throws, a
        /// log line asks the user to click the button once more.
        /// </summary>
        private void NVGDanhSkillsOn() {
            if (frmLogin.GAuto.AllAutoAccounts.Count > 0 && frmLogin.GAuto.CurrentAuto != null)
            {


                try
                {
                    this.notifyIcon.ShowBalloonTip(5000, langGroupID + frmLogin.GAuto.CurrentAuto.Settings.numGroupID.ToString(), langGroupOnSkills, ToolTipIcon.Info);
                    for (int i = frmLogin.GAuto.AllAutoAccounts.Count - 1; i >= 0; i--)
                    {
                        AutoAccount acc = frmLogin.GAuto.AllAutoAccounts[i];
                        if (acc.Settings.numGroupID == frmLogin.GAuto.CurrentAuto.Settings.numGroupID)
                        {
                            acc.Settings.cboxSkillOnOff = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GA.WriteUserLog(langPleaseClick + btnSkills.Text + lang1MoreTime, frmLogin.GAuto.CurrentAuto);
                }


            }
        }

        /// <summary>
        /// Turns skills off for every account that shares the current account's group. It mirrors
        /// `NVGDanhSkillsOn`, and its error log also names `btnSkills`.
        /// </summary>
        private void NVGDanhSkillsOff() {

            if (frmLogin.GAuto.AllAutoAccounts.Count > 0 && frmLogin.GAuto.CurrentAuto != null)
            {

                try
                {
                    this.notifyIcon.ShowBalloonTip(5000, langGroupID + frmLogin.GAuto.CurrentAuto.Settings.numGroupID.ToString(), langGroupOffSkills, ToolTipIcon.Info);

                    for (int i = frmLogin.GAuto.AllAutoAccounts.Count - 1; i >= 0; i--)
                    {
                        AutoAccount acc = frmLogin.GAuto.AllAutoAccounts[i];
                        if (acc.Settings.numGroupID == frmLogin.GAuto.CurrentAuto.Settings.numGroupID)
                        {
                            acc.Settings.cboxSkillOnOff = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GA.WriteUserLog(langPleaseClick + btnSkills.Text + lang1MoreTime, frmLogin.GAuto.CurrentAuto);
                }
            }

        }

        private void btnSkillsOff_Click(object sender, EventArgs e) {
            NVGDanhSkillsOff();
        }

        /// <summary>
        /// A Pro-only action run once on the current account; without Pro the click does nothing.
        /// </summary>
        private void btnHuyNow_Click(object sender, EventArgs e) {
            if (frmLogin.GAuto.Settings.IsPro1)
            {
                if (frmLogin.GAuto.CurrentAuto != null)
                {
                    frmLogin.GAuto.CurrentAuto.FuncHuyItem(false);
                }
            }
        }


        /// <summary>
        /// Shown with `ShowDialog`, so the main window waits until the gift-code dialog closes.
        /// </summary>
        private void kíchHoạtThẻTặngToolStripMenuItem_Click(object sender, EventArgs e) {
            Forms.frmGiftCode frm = new Forms.frmGiftCode();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void hiệnGameBịMấtToolStripMenuItem_Click(object sender, EventArgs e) {
            // Passes the accounts returned by `GetCurrentAccounts` to `F.HienGameBiMat`.
            F.HienGameBiMat(GetCurrentAccounts());
        }

        /// <summary>
        /// Asks for the hiding time in minutes, prefilled with the current value, and saves it in
        /// milliseconds; e.g. 10 is saved as 600000. Text that is not a number parses to 0 and,
        /// like any value below 1, leaves the setting unchanged. A cancelled box is handled the
        /// same way.
        /// </summary>
        private void timeẨnGameToolStripMenuItem_Click(object sender, EventArgs e) {
            int minutes = frmLogin.GAuto.Settings.TimeGiaiDoHoa / 60000;
            string strMinutes = Microsoft.VisualBasic.Interaction.InputBox(langInputMinutes, langHidingTime, minutes.ToString(), -1, -1);

            int newMinutes = 0;
            int.TryParse(strMinutes, out newMinutes);
            if (newMinutes >= 1)
            {
                frmLogin.GAuto.Settings.TimeGiaiDoHoa = newMinutes * 60000;
            }
        }

        private void btnBuyHour_Click(object sender, EventArgs e) {
            if (frmLogin.CompilingLanguage == "VN")
            {
                OpenFrmLicenseNew();
            }
            else
            {
                MyMuaGioForm();
            }
        }

        #region gLogin

        /// <summary>
        /// Only calls `GetGLoginServers`; no profile is opened here.
        /// </summary>
        private void tựĐăngNhậpToolStripMenuItem_Click(object sender, EventArgs e) {
            GetGLoginServers();
        }
        #endregion
    }
}
