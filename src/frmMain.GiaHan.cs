/*
 * Handles main-window events that turn per-character automation modes on and off, copy control
 * values into the selected character's settings, buy or extend feature time, and rebuild the
 * login-profile menu. Most setting handlers act only when the sending control has focus, or when a
 * Keyed flag was set by a key press. As a result, values set by code while the form loads another
 * character are not written back. Mode toggles flip a flag on the account's Myself object, reset
 * status and long-move state, set AIMode to NHIEMVU, and report through the tray balloon. Feature
 * purchases go through ExtendTinhnang, which allows one attempt per 5 seconds on the shared
 * GlobalTimer, picks a PriceItem from BangGia, checks the balance and hands off to frmBuyLicense.
 * NVYenTuO counts other characters already using a feature through GetCurrentIsTN and may buy a
 * unit before enabling the mode.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using SydeDex.Forms;

namespace SydeDex
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Toggles isThuHoach for the given account. It acts only when the account is non-null and
        /// Settings.IsPro1 is set, and only when either the checkbox has focus or DatLichFlag was
        /// raised for the account.
        /// </summary>
        private void NVThuHoach(AutoAccount account)
        {
            if (account != null && frmLogin.SymeTia.Settings.IsPro1)
            {
                if (this.cboxThuHoach.Focused || account.MyFlag.DatLichFlag)
                {
                    // DatLichFlag is cleared before the toggle, so one raised flag produces
                    // exactly one toggle; a later call without focus does nothing.
                    account.MyFlag.DatLichFlag = false;
                    account.Myself.isThuHoach = !account.Myself.isThuHoach;
                    // Focus moves to the account list, so the checkbox no longer passes the
                    // Focused test on later CheckedChanged events raised by code.
                    lvAllAccounts.Focus();
                    if (account.Myself.isThuHoach)
                    {
                        {
                            bool a = true;
                            if (a)
                            {
                                // isTrongHoa and isBonHoa are saved before DisableNhiemVu and
                                // restored after it, so these two flags keep their values whatever
                                // the call does. The call's return value decides whether
                                // isThuHoach stays on.
                                bool oldtrong = account.Myself.isTrongHoa;
                                bool oldbon = account.Myself.isBonHoa;
                                account.Myself.isThuHoach = DisableNhiemVu(account);
                                account.Myself.isTrongHoa = oldtrong;
                                account.Myself.isBonHoa = oldbon;
                                // Starts the AI with fresh state: NhiemVuInt_1 goes back to 0,
                                // HoaThuHoachData is emptied, and thuhoachHoaStamp takes the
                                // current GlobalTimer reading in milliseconds. The three long-move
                                // flags are then cleared.
                                account.IsAIEnabled = true;
                                account.Myself.NhiemVuInt_1 = 0;
                                account.Myself.HoaThuHoachData.Clear();
                                account.MyFlag.thuhoachHoaStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                account.Myself.Status = AllEnums.CharStatuses.IDLE;
                                account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
                                account.Myself.MoveAcrossMap = false;
                                account.Myself.MoveLongTrigger = false;
                                account.Myself.IsLongMove = false;
                            }
                        }
                        notifyIcon.ShowBalloonTip(5000, frmMain.langCharacter + account.Myself.Name, frmMain.langThuHoachHoaStart, ToolTipIcon.Info);
                    }
                    else
                    {
                        // When turning off, CallMoveFlashPos receives the current position
                        // truncated to int (PosX 120.7 becomes 120). Status then goes to IDLE and
                        // the AI is disabled.
                        account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);

                        account.Myself.Status = AllEnums.CharStatuses.IDLE;
                        account.IsAIEnabled = false;
                        notifyIcon.ShowBalloonTip(5000, frmMain.langCharacter + account.Myself.Name, frmMain.langThuHoachHoaStop, ToolTipIcon.Info);
                    }
                }
            }
        }

        private void làmMớiPathpointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LamMoiPathPoint();
        }

        /// <summary>
        /// Writes the checkbox state into the selected character's settings only when the user is
        /// on the control; changes raised by code fail the Focused test and are ignored.
        /// </summary>
        private void cboxHongQPT_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            if (frmLogin.SymeTia.CurrentAuto != null && ck.Focused)
            {
                frmLogin.SymeTia.CurrentAuto.Settings.cboxHongQPT = ck.Checked;
            }
        }

        /// <summary>
        /// Accepts the value when the control is focused, or right after a key press has set
        /// numQ12ChoPTKeyed. The flag is reset after one write, so it lets through only the next
        /// change. The decimal Value is cast to int, which drops any fraction.
        /// </summary>
        private void numQ12ChoPT_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown numericUpDown = sender as NumericUpDown;
            if (frmLogin.SymeTia.CurrentAuto != null)
            {
                if (numericUpDown.Focused || numQ12ChoPTKeyed)
                {
                    frmLogin.SymeTia.CurrentAuto.Settings.numQ12ChoPT = (int)numericUpDown.Value;
                    numQ12ChoPTKeyed = false;
                }

            }
        }

        /// <summary>
        /// Only marks the next ValueChanged as user input when a character is selected; with none
        /// selected the flag stays unchanged.
        /// </summary>
        private void numQ12ChoPT_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (frmLogin.SymeTia.CurrentAuto != null)
            {
                this.numQ12ChoPTKeyed = true;
            }
        }

        private void cboxTuHuyNV_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            if (frmLogin.SymeTia.CurrentAuto != null && ck.Focused)
            {
                frmLogin.SymeTia.CurrentAuto.Settings.cboxTuHuyNV = ck.Checked;
            }
        }

        /// <summary>
        /// The setting takes the inverse of the current check state before that state is itself
        /// inverted, so both end up equal. For example, Checked false gives optArrangeSkillByName
        /// true, and then Checked becomes true.
        /// </summary>
        private void xếpSkillTheoTênToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLogin.SymeTia.Settings.optArrangeSkillByName = !xếpSkillTheoTênToolStripMenuItem.Checked;
            xếpSkillTheoTênToolStripMenuItem.Checked = !xếpSkillTheoTênToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Stored in the per-character field cboxPTLevel, under the same focus rule as the other
        /// checkboxes.
        /// </summary>
        private void cboxQ12Level_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            if (frmLogin.SymeTia.CurrentAuto != null && ck.Focused)
            {
                frmLogin.SymeTia.CurrentAuto.Settings.cboxPTLevel = ck.Checked;
            }
        }

        /// <summary>
        /// Uses the same focus-or-key rule as numQ12ChoPT, storing the int value in numPTLevel and
        /// resetting numQ12LevelKeyed after the write.
        /// </summary>
        private void numQ12Level_ValueChanged(object sender, EventArgs e)
        {
            if (frmLogin.SymeTia.CurrentAuto != null)
            {
                if (numQ12Level.Focused || numQ12LevelKeyed)
                {
                    frmLogin.SymeTia.CurrentAuto.Settings.numPTLevel = (int)numQ12Level.Value;
                    numQ12LevelKeyed = false;
                }
               
            }
        }

        /// <summary>
        /// Arms numQ12LevelKeyed only when a character is selected.
        /// </summary>
        private void numQ12Level_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (frmLogin.SymeTia.CurrentAuto != null)
            {
                numQ12LevelKeyed = true;
            }
        }

        private void btnXepTen1_Click(object sender, EventArgs e)
        {
        }

        private void cboxDiTheoPP_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            if (frmLogin.SymeTia.CurrentAuto != null && ck.Focused)
            {
                frmLogin.SymeTia.CurrentAuto.Settings.cboxDiTheoPP = ck.Checked;
            }
        }

        private void lblPhuBanPP_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Toggles isNhatTuyet for CurrentAuto. The gating matches NVThuHoach except that
        /// DatLichFlag plays no part, so only a user click on the focused box counts.
        /// </summary>
        private void cboxNhatTuyet_CheckedChanged(object sender, EventArgs e)
        {
            if (frmLogin.SymeTia.CurrentAuto != null)
            {
                AutoAccount account = frmLogin.SymeTia.CurrentAuto;
                if (frmLogin.SymeTia.Settings.IsPro1 && this.cboxNhatTuyet.Focused)
                {
                    account.Myself.isNhatTuyet = !account.Myself.isNhatTuyet;
                    lvAllAccounts.Focus();
                    if (account.Myself.isNhatTuyet)
                    {
                        account.Myself.isNhatTuyet = DisableNhiemVu(account);
                        account.IsAIEnabled = true;
                        account.Myself.Status = AllEnums.CharStatuses.IDLE;
                        account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
                        account.Myself.MoveAcrossMap = false;
                        account.Myself.MoveLongTrigger = false;
                        account.Myself.IsLongMove = false;
                        // Starting this mode also sets numDelay to 0 on the shared
                        // SymeTia.Settings. That value is not per-character, so it affects every
                        // account.
                        frmLogin.SymeTia.Settings.numDelay = 0;
                        notifyIcon.ShowBalloonTip(5000, frmMain.langCharacter + account.Myself.Name, frmMain.langNhatTuyetStart, ToolTipIcon.Info);
                    }
                    else
                    {
                        account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);

                        account.Myself.Status = AllEnums.CharStatuses.IDLE;
                        account.IsAIEnabled = false;
                        notifyIcon.ShowBalloonTip(5000, frmMain.langCharacter + account.Myself.Name, frmMain.langNhatTuyetStop, ToolTipIcon.Info);
                    }
                }
            }


        }

        /// <summary>
        /// This is a global setting with no CurrentAuto check: cboxQ12AutoExtend is written to
        /// SymeTia.Settings whenever the box is focused.
        /// </summary>
        private void cboxQ12AutoExtend_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            if (ck.Focused)
            {
                frmLogin.SymeTia.Settings.cboxQ12AutoExtend = ck.Checked;
            }
        }

        /// <summary>
        /// Requests slot time 1 for key "tnq12" with any slot count (0), on a thread, with the
        /// confirmation prompt shown (defaultYes false).
        /// </summary>
        private void btnQ12Mua1H_Click(object sender, EventArgs e)
        {
            ExtendTinhnang(1, 0, "tnq12", true, false);
        }

        /// <summary>
        /// Buys time for buyKey. buySlotTime must equal a PriceItem's Slot; buySlotCount 0 matches
        /// any SlotCount, otherwise it must match exactly. useThread is passed on to BuyTinhNang.
        /// defaultYes skips the confirmation and sends the low-balance text to GA.WriteUserLog
        /// instead of GA.ShowMessage.
        /// </summary>
        private void ExtendTinhnang(int buySlotTime, int buySlotCount, string buyKey, bool useThread, bool defaultYes = false)
        {
            bool flagTime = false;
            // stampExtendTinhnang holds the earliest GlobalTimer time allowed for the next
            // attempt. A call at 10,000 ms sets it to 15,000, so a second call at 12,000 ms ends
            // in the "too fast" message and the stamp is not moved.
            if (frmLogin.GlobalTimer.ElapsedMilliseconds >= this.stampExtendTinhnang)
            {
                stampExtendTinhnang = frmLogin.GlobalTimer.ElapsedMilliseconds + 5000L;
                flagTime = true;
            }

            if (flagTime)
            {
                // Buying is attempted only when the license holds zero or fewer units of buyKey;
                // otherwise the license form opens instead. An empty BangGia leads to no action
                // and no message.
                int currentSlot = frmLogin.SymeTia.Settings.Account.MyLicense.CountUnit(buyKey);
                if (currentSlot <= 0)
                {
                    if (frmLogin.SymeTia.Settings.Account.BangGia.Count > 0)
                    {
                        PriceItem buyPrice = null;
                        // A linear scan picks the first entry whose Key and Slot match and whose
                        // count test passes. For example, key "tnq12" with slot 3 and count 0
                        // picks the first tnq12 entry with Slot 3, whatever its SlotCount.
                        for (int i = 0; i < frmLogin.SymeTia.Settings.Account.BangGia.Count; i++)
                        {
                            bool flagCount = false;
                            if (buySlotCount == 0)
                            {
                                flagCount = true;
                            }
                            else if (frmLogin.SymeTia.Settings.Account.BangGia[i].SlotCount == buySlotCount)
                            {
                                flagCount = true;
                            }
                            if (frmLogin.SymeTia.Settings.Account.BangGia[i].Key == buyKey &&
                                frmLogin.SymeTia.Settings.Account.BangGia[i].Slot == buySlotTime)
                            {
                                if (flagCount)
                                {
                                    buyPrice = frmLogin.SymeTia.Settings.Account.BangGia[i];
                                    break;
                                }
                            }
                        }
                        if (buyPrice == null)
                        {
                            GA.ShowMessage("Không tìm thấy gói giá hợp phù hợp. Liên hệ admin", "Không thấy giá", 15 * 1000);
                        }
                        else
                        {
                            // A price equal to the balance is enough. A price of 0 or below passes
                            // whenever the balance is not negative, and the prompt then gets the
                            // extra " (miễn phí)" text.
                            if (buyPrice.Price <= frmLogin.SymeTia.Settings.Account.TotalBalance)
                            {
                                DialogResult choice;
                                if (!defaultYes)
                                {
                                    string extraUnitStr = "";
                                    if (buyPrice.Price <= 0)
                                    {
                                        extraUnitStr = " (miễn phí)";
                                    }
                                    choice = MessageBox.Show(string.Format("Bạn sẽ tốn {0}{1} để mua thêm gói '{2}'.\n\nBạn có đồng ý không?", buyPrice.PriceDisplay + frmLogin.GGUnit, extraUnitStr, buyPrice.ItemDisplay), "Xác nhận", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }
                                else
                                {
                                    // With defaultYes the purchase goes ahead without any prompt.
                                    choice = DialogResult.Yes;
                                }
                                if (choice == DialogResult.Yes)
                                {
                                    // The chosen PriceItem is passed on whole, with an empty
                                    // string as the third argument.
                                    frmLogin.frmBuyLicense.BuyTinhNang(buyKey, buyPrice, "", useThread);
                                }
                            }
                            else
                            {
                                // The balance is shown with one decimal, so 3.456 appears as
                                // "3.5". The same text goes either to GA.ShowMessage or, in
                                // defaultYes mode, to GA.WriteUserLog.
                                string str1 = string.Format("Tài khoản của bạn còn {0} {1}, không đủ để mua thêm '{2}'.\n\nNạp thêm {1} vào tài khoản rồi thử lại", frmLogin.SymeTia.Settings.Account.TotalBalance.ToString("0.0"), frmLogin.GGUnit, buyPrice.ItemDisplay);
                                if (!defaultYes)
                                {
                                    GA.ShowMessage(str1, "Không đủ " + frmLogin.GGUnit, 15 * 1000);
                                }
                                else
                                {
                                    GA.WriteUserLog(str1);
                                }
                            }
                        }

                    }
                }
                else
                {
                    // When units remain, the form opened depends on CompilingLanguage: "VN" calls
                    // OpenFrmLicenseNew(false), and any other value calls MyMuaGioForm.
                    if (frmLogin.CompilingLanguage == "VN")
                    {
                        OpenFrmLicenseNew(false);
                    }
                    else
                    {
                        MyMuaGioForm();
                    }

                }
            }
            else
            {
                GA.ShowMessage("Bạn mua giờ nhanh quá, thử lại sau 5s", "Not OK", 10 * 1000);
            }
        }

        /// <summary>
        /// Gated by Settings.YTOStamp. A value of 0 always passes; otherwise the call passes only
        /// once GlobalTimer is past the stamp. Each accepted call pushes the stamp 120,000 ms ahead
        /// before asking, so declining the prompt still starts the two-minute wait.
        /// </summary>
        private void ExtendYTO(int price, int hour, bool ask = true)
        {
            bool flagTime = false;
            if (frmLogin.SymeTia.Settings.YTOStamp == 0)
            {
                flagTime = true;
            }
            if (frmLogin.SymeTia.Settings.YTOStamp > 0 &&
                frmLogin.GlobalTimer.ElapsedMilliseconds > frmLogin.SymeTia.Settings.YTOStamp)
            {
                flagTime = true;
            }
            if (flagTime)
            {
                frmLogin.SymeTia.Settings.YTOStamp = frmLogin.GlobalTimer.ElapsedMilliseconds + 2 * 60 * 1000L;
                // In VN builds the price argument is replaced for 1 and 3 hours; any other hour
                // value keeps the caller's price.
                if (frmLogin.CompilingLanguage == "VN")
                {
                    if (hour == 1)
                    {
                        price = 2;
                    }
                    else if (hour == 3)
                    {
                        price = 5;
                    }
                }
                // The stored count and duration are turned into ints by XOR with 2716 and then
                // integer division by 147. NVYenTuO reads YTODuration the same way.
                int sesscounts = (((int)frmLogin.SymeTia.Settings.YTOCounts) ^ 2716) / 147;
                int sessseconds = (((int)frmLogin.SymeTia.Settings.YTODuration) ^ 2716) / 147;

                bool flagQuestion = false;
                // GetSessionExpire returns the seconds used for the displayed end time and sets
                // flagQuestion, which chooses between the frmGGConfirm dialog and the MessageBox
                // prompt.
                sessseconds = this.GetSessionExpire(sessseconds, out flagQuestion, "yto", hour * 3600, false);
                TimeSpan ts = TimeSpan.FromSeconds(sessseconds);
                // The end time shown to the user is the local clock plus those seconds.
                DateTime current = DateTime.Now.Add(ts);

                bool flagBuy = false;
                if (ask)
                {
                    DialogResult confirm;
                    if (!flagQuestion)
                    {
                        // frmGGConfirm reports through SymeTia.ConfirmBoxResult. The value is
                        // preset to No before ShowDialog, so if the dialog never sets it the
                        // answer stays No.
                        frmGGConfirm frmloc = new frmGGConfirm();
                        frmLogin.SymeTia.ConfirmBoxResult = DialogResult.No;
                        frmloc.textQuestion = string.Format(frmMain.langYTOBuyHour, hour.ToString(), price, current.ToString(), frmLogin.SymeTia.Settings.ExpireString);
                        frmloc.ShowDialog();
                        confirm = frmLogin.SymeTia.ConfirmBoxResult;
                    }
                    else
                    {
                        if (frmLogin.CompilingLanguage == "VN")
                        {
                            // The price is scaled by integer division: sesscounts 5 multiplies it
                            // by 2, while sesscounts 1 leaves it unchanged. A count of 0 is
                            // displayed as 2.
                            if (sesscounts >= 2)
                            {
                                price = price * (sesscounts / 2);
                            }
                            int sessedCounter = sesscounts == 0 ? 2 : sesscounts;
                            confirm = MessageBox.Show(string.Format(frmMain.langYTOQuestion1, price, sessedCounter, current.ToString()), string.Format(frmMain.langQ12BuyHour, hour.ToString()), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        else
                        {
                            confirm = MessageBox.Show(string.Format(frmMain.langYTOQuestion1, price, hour, current.ToString()), string.Format(frmMain.langYTOBuyHour2, hour.ToString()), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                    }
                    if (confirm == DialogResult.Yes)
                    {
                        flagBuy = true;
                    }
                }
                else
                {
                    flagBuy = true;
                }
                if (flagBuy)
                {
                    // No purchase call is made here. The hour and count are stored in Settings as
                    // YTOExtend and YTORequest, with a count of 0 sent as 1, and then
                    // GA.SendKeepAlivePHP is called with its third argument true.
                    frmLogin.SymeTia.Settings.YTOExtend = hour;
                    if (sesscounts == 0)
                    {
                        sesscounts = 1;
                    }
                    frmLogin.SymeTia.Settings.YTORequest = sesscounts;
                    string gres = "", reason = "";
                    GA.SendKeepAlivePHP(out gres, out reason, true);
                }
            }
            else
            {
                // A refused attempt only reaches GA.WriteUserLog and leaves YTOStamp unchanged.
                GA.WriteUserLog("Mua thời gian YTO quá nhanh, bạn cần chờ 2 phút");
            }
        }

        /// <summary>
        /// Follows the same flow as ExtendYTO but has no time gate. In VN builds the 1-hour and
        /// 3-hour prices come from Settings.Q12_1hPrice and Q12_3hPrice.
        /// </summary>
        private void ExtendQ12(int price, int hour, bool ask = true)
        {
            if (frmLogin.CompilingLanguage == "VN")
            {
                if (hour == 1)
                {
                    price = frmLogin.SymeTia.Settings.Q12_1hPrice;
                }
                else if (hour == 3)
                {
                    price = frmLogin.SymeTia.Settings.Q12_3hPrice;
                }
            }
            // Decoded the same way as the YTO values, but with the constants 1786 and 849.
            int sesscounts = (((int)frmLogin.SymeTia.Settings.Q12TCCounts) ^ 1786) / 849;
            int sessseconds = (((int)frmLogin.SymeTia.Settings.Q12TCDuration) ^ 1786) / 849;

            bool flagQuestion = false;
            sessseconds = this.GetSessionExpire(sessseconds, out flagQuestion, "q1tc", hour * 3600, false);
            TimeSpan ts = TimeSpan.FromSeconds(sessseconds);
            DateTime current = DateTime.Now.Add(ts);

            bool flagBuy = false;
            if (ask)
            {
                // confirm starts at No, so paths that never prompt leave it No; free prices set
                // flagBuy directly instead.
                DialogResult confirm = DialogResult.No;
                if (!flagQuestion)
                {
                    // A price of 0 or below skips the dialog and buys at once, both here and on
                    // the VN question path. The non-VN question path always asks.
                    if (price > 0)
                    {
                        frmGGConfirm frmloc = new frmGGConfirm();
                        frmLogin.SymeTia.ConfirmBoxResult = DialogResult.No;
                        frmloc.textQuestion = string.Format(frmMain.langQ12Question1, hour.ToString(), price, current.ToString(), frmLogin.SymeTia.Settings.ExpireString);
                        frmloc.ShowDialog();
                        confirm = frmLogin.SymeTia.ConfirmBoxResult;
                    }
                    else
                    {
                        flagBuy = true;
                    }
                }
                else
                {
                    if (frmLogin.CompilingLanguage == "VN")
                    {
                        if (price > 0)
                        {
                            if (sesscounts >= 2)
                            {
                                price = price * (sesscounts / 2);
                            }
                            // A count of 0 is displayed as 2 in the prompt, as in ExtendYTO.
                            int sessedCounter = sesscounts == 0 ? 2 : sesscounts;
                            confirm = MessageBox.Show(string.Format(frmMain.langYTOQuestion1, price, sessedCounter, current.ToString()), string.Format(frmMain.langQ12BuyHour, hour.ToString()), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        else
                        {
                            flagBuy = true;
                        }
                    }
                    else
                    {
                        confirm = MessageBox.Show(string.Format(frmMain.langYTOQuestion1, price, hour, current.ToString()), string.Format(frmMain.langQ12BuyHour, hour.ToString()), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                }
                if (confirm == DialogResult.Yes)
                {
                    flagBuy = true;
                }
            }
            else
            {
                flagBuy = true;
            }
            if (flagBuy)
            {
                // The request is passed the same way as in ExtendYTO, through Q12TCExtend and
                // Q12TCRequest followed by SendKeepAlivePHP; a zero count becomes 1.
                frmLogin.SymeTia.Settings.Q12TCExtend = hour;
                if (sesscounts == 0)
                {
                    sesscounts = 1;
                }
                frmLogin.SymeTia.Settings.Q12TCRequest = sesscounts;
                string gres = "", reason = "";
                GA.SendKeepAlivePHP(out gres, out reason, true);

            }
        }

        /// <summary>
        /// Same purchase as btnQ12Mua1H but with slot time 3.
        /// </summary>
        private void btnQ12Mua3H_Click(object sender, EventArgs e)
        {
            ExtendTinhnang(3, 0, "tnq12", true, false);
        }

        private void khôngDùngNgựaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same inversion pattern as the skill-sort item, so optKhongDungNgua ends
            // equal to the new check state.
            frmLogin.SymeTia.Settings.optKhongDungNgua = !khôngDùngNgựaToolStripMenuItem.Checked;
            khôngDùngNgựaToolStripMenuItem.Checked = !khôngDùngNgựaToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Empties HashDB, MyHashList, BlackListHash and the saved CharInfoBriefBases, then logs
        /// success. An exception logs the error string instead; collections cleared before the
        /// failure stay cleared.
        /// </summary>
        private void xóaBảngHashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (frmLogin.HashDB.Count > 0)
                {
                    frmLogin.HashDB.Clear();
                }
                if (frmLogin.MyHashList.Count > 0)
                {
                    frmLogin.MyHashList.Clear();
                }
                if (frmLogin.BlackListHash.Count > 0)
                {
                    frmLogin.BlackListHash.Clear();
                }
                if(frmLogin.SymeTia.Settings.CharInfoBriefBases.Count>0)
                {
                    frmLogin.SymeTia.Settings.CharInfoBriefBases.Clear();
                }
                GA.WriteUserLog(frmMain.langHashFileDel);
            }
            catch (Exception)
            {
                GA.WriteUserLog(frmMain.langHashFileError);
            }
        }

        /// <summary>
        /// Clears the selected character's recorded chat by resetting ChatRecorded and emptying
        /// ChatRecordedMessage. Any exception is ignored.
        /// </summary>
        private void btnChatDelete_Click(object sender, EventArgs e)
        {
            AutoAccount account = frmLogin.SymeTia.CurrentAuto;
            if (account != null)
            {
                try
                {
                    account.MyFlag.ChatRecorded = false;
                    account.Myself.ChatRecordedMessage = "";
                }
                catch (Exception) { }
            }
        }

        private void btnChatRecord_Click(object sender, EventArgs e)
        {
            AutoAccount account = frmLogin.SymeTia.CurrentAuto;
            if (account != null)
            {
                account.CallSetChatRecordFlag();
            }
        }

        /// <summary>
        /// Stored per character under the usual focus rule; there is no write when no character is
        /// selected.
        /// </summary>
        private void cboxChatSavedMsg_CheckedChanged(object sender, EventArgs e)
        {
            if (frmLogin.SymeTia.CurrentAuto != null)
            {

                CheckBox ck = sender as CheckBox;
                if (ck.Focused)
                {
                    frmLogin.SymeTia.CurrentAuto.Settings.cboxChatSavedMsg = ck.Checked;
                }
            }
        }

        /// <summary>
        /// Toggles isYTO. Unlike NVThuHoach, DatLichFlag is not cleared up front; it is cleared
        /// only on the EN single-unit refusal and on success. It is also passed as defaultYes to
        /// ExtendTinhnang, so a flagged request buys without asking.
        /// </summary>
        public void NVYenTuO(AutoAccount account)
        {
            if (account != null && frmLogin.SymeTia.Settings.IsPro1)
            {
                if (this.cboxIsYTO.Focused || account.MyFlag.DatLichFlag)
                {
                    account.Myself.isYTO = !account.Myself.isYTO;
                    lvAllAccounts.Focus();
                    if (account.Myself.isYTO)
                    {
                        // SubVersion 4 combined with EnableYTO 0 blocks switching on: the flag is
                        // reverted and langDisableTinhNang is shown.
                        if (account.Target.SubVersion == 4 && frmLogin.SymeTia.Settings.EnableYTO == 0)
                        {
                            account.Myself.isYTO = false;
                            notifyIcon.ShowBalloonTip(5000, frmMain.langCharacter + account.Myself.Name, frmMain.langDisableTinhNang, ToolTipIcon.Info);
                        }
                        else
                        {
                            string tnkey = "tnyto";
                            bool flagGood = true;
                            int tnCounter = 0;
                            int myTNCount = 0;
                            // tnCounter is the number of "tnyto" units owned, and myTNCount is the
                            // number of other characters already running isYTO. With 2 units and 2
                            // others running, flagGood turns false.
                            tnCounter = frmLogin.SymeTia.Settings.Account.MyLicense.CountUnit(tnkey);
                            myTNCount = GetCurrentIsTN(account, tnkey);
                            if (myTNCount >= tnCounter)
                            {
                                flagGood = false;
                            }
                            int isTNint = 0;
                            int isTNmax = tnCounter;


                            // For non-VIP members a second count walks the list from the end,
                            // counting other isYTO characters and failing once that count reaches
                            // tnCounter. With tnCounter 0, the first other user gives isTNint 1 ≥
                            // 0, so the check fails. An exception leaves flagGood as it was.
                            if (!GA.isVipMember())
                            {


                                try
                                {
                                    for (int i = frmLogin.SymeTia.AllAutoAccounts.Count - 1; i >= 0; i--)
                                    {
                                        if (frmLogin.SymeTia.AllAutoAccounts[i].Myself.isYTO)
                                        {
                                            if (frmLogin.SymeTia.AllAutoAccounts[i].Myself.DatabaseID != account.Myself.DatabaseID)
                                            {
                                                isTNint++;


                                                if (isTNint >= isTNmax)
                                                {
                                                    flagGood = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception) { }
                            }





                            if (!flagGood)
                            {
                                // In EN builds with exactly one unit, the request is refused
                                // outright: isYTO and DatLichFlag are reset and the method returns
                                // without buying.
                                if (frmLogin.CompilingLanguage == "EN")
                                {
                                    if (tnCounter == 1)
                                    {
                                        account.Myself.isYTO = false;
                                        account.MyFlag.DatLichFlag = false;
                                        notifyIcon.ShowBalloonTip(5000, frmMain.langCharacter + account.Myself.Name, "You can only auto Swallow Deck from 2 character", ToolTipIcon.Info);
                                        return;
                                    }
                                }
                                // waitMsgBox stays true for the whole purchase attempt and is set
                                // back to false afterward.
                                account.MyFlag.waitMsgBox = true;
                                bool flagQuestion = false;
                                int price = 2;
                                if (frmLogin.CompilingLanguage != "VN")
                                {
                                    price = frmLogin.SymeTia.Settings.Account.Price1HQuest;
                                }
                                int sessionSeconds = (((int)frmLogin.SymeTia.Settings.YTODuration) ^ 2716) / 147;
                                sessionSeconds = this.GetSessionExpire(sessionSeconds, out flagQuestion, "yto", 3600, true);
                                TimeSpan ts = TimeSpan.FromSeconds(sessionSeconds);
                                CalcQuestPrice(ref price, ref ts, "YTO");

                                // Tries to buy one "tnyto" unit, then rereads CountUnit. If the
                                // count now exceeds myTNCount, the character may start; for
                                // example, myTNCount 1 and a count of 2 after the buy allows it.
                                this.ExtendTinhnang(1, 0, tnkey, false, account.MyFlag.DatLichFlag);
                                int tnCounter2 = frmLogin.SymeTia.Settings.Account.MyLicense.CountUnit(tnkey);
                                if (tnCounter2 > myTNCount)
                                {
                                    flagGood = true;
                                }
                                account.MyFlag.waitMsgBox = false;
                            }

                            // Failure reverts isYTO and shows langYTONoGG.
                            if (!flagGood)
                            {
                                account.Myself.isYTO = false;
                                notifyIcon.ShowBalloonTip(5000, frmMain.langCharacter + account.Myself.Name, frmMain.langYTONoGG, ToolTipIcon.Info);
                            }
                            else
                            {
                                // On success, DatLichFlag is cleared and isYTO takes
                                // DisableNhiemVu's result. Per-run quest state is then reset: path
                                // points, index, QuestStep, first-attack list, counters,
                                // NhiemVuQuaiID set to -1, and the long-move flags.
                                account.MyFlag.DatLichFlag = false;
                                if (flagGood)
                                {
                                    account.Myself.isYTO = DisableNhiemVu(account);
                                    account.IsAIEnabled = true;
                                    account.Myself.InMapPathPoints.Clear();
                                    account.Myself.InPathPointIndex = 0;
                                    account.Myself.indexPPcalc = true;
                                    account.Myself.actionFlag = 0;
                                    account.Myself.QuestStep = 0;
                                    account.MyQuai.FirstAttackArray.Clear();
                                    account.MyFlag.phubanFlag = 0;
                                    account.Myself.NhiemVuQuaiID = -1;
                                    account.MyFlag.dosomethingCounter = 0;
                                    account.MyFlag.dosomethingFlag = 0;
                                    account.MyFlag.YTOCounter = 0;
                                    account.Myself.Status = AllEnums.CharStatuses.IDLE;
                                    account.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
                                    account.Myself.MoveAcrossMap = false;
                                    account.Myself.MoveLongTrigger = false;
                                    account.Myself.IsLongMove = false;
                                    GA.PartyDoSomething(account, true, 29, -1, -1);



                                    notifyIcon.ShowBalloonTip(5000, frmMain.langCharacter + account.Myself.Name, frmMain.langYTOStart, ToolTipIcon.Info);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Stopping uses the same path as the other modes: a truncated-position
                        // CallMoveFlashPos, status IDLE, then AI off.
                        account.CallMoveFlashPos((int)account.Myself.PosX, (int)account.Myself.PosY);

                        account.Myself.Status = AllEnums.CharStatuses.IDLE;
                        account.IsAIEnabled = false;
                        notifyIcon.ShowBalloonTip(5000, frmMain.langCharacter + account.Myself.Name, frmMain.langYTOStop, ToolTipIcon.Info);
                    }
                }
            }
        }

        /// <summary>
        /// Counts characters other than the given one whose flag for tnkey is on: "tnyto" checks
        /// isYTO, "tnq12" checks IsQ1 or IsQ2, "tnchedo" checks IsCheDo, and "tntrader" checks
        /// AIMode THUONGNHAN. Any other key yields 0. An exception ends the loop and returns the
        /// count reached so far.
        /// </summary>
        public static int GetCurrentIsTN(AutoAccount account, string tnkey)
        {
            int count = 0;
            try
            {
                for (int i = 0; i < frmLogin.SymeTia.AllAutoAccounts.Count; i++)
                {
                    bool flag = false;



                    if (tnkey == "tnyto")
                    {
                        if (frmLogin.SymeTia.AllAutoAccounts[i].Myself.isYTO)
                        {
                            flag = true;
                        }
                    }
                    if (tnkey == "tnq12")
                    {
                        if (frmLogin.SymeTia.AllAutoAccounts[i].Myself.IsQ1 || frmLogin.SymeTia.AllAutoAccounts[i].Myself.IsQ2)
                        {
                            flag = true;
                        }
                    }
                    if (tnkey == "tnchedo")
                    {
                        if (frmLogin.SymeTia.AllAutoAccounts[i].Myself.IsCheDo)
                        {
                            flag = true;
                        }
                    }
                    if (tnkey == "tntrader")
                    {
                        if (frmLogin.SymeTia.AllAutoAccounts[i].Settings.AIMode == AllEnums.AIModes.THUONGNHAN)
                        {
                            flag = true;
                        }
                    }


                    // Only entries with a non-null Myself, a set flag and a different DatabaseID
                    // add to the count, so the given character never counts itself.
                    if (frmLogin.SymeTia.AllAutoAccounts[i] != null &&
                        frmLogin.SymeTia.AllAutoAccounts[i].Myself != null)
                    {
                        if (flag &&
                            frmLogin.SymeTia.AllAutoAccounts[i].Myself.DatabaseID != account.Myself.DatabaseID)
                        {
                            count++;
                        }
                    }

                }
            }
            catch (Exception) { }
            return count;
        }

        private void phímTắtToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmMain.OpenHotKeyForm();
        }

        /// <summary>
        /// Runs at most once per 3 seconds on HotKeyClickStamp. The form is shown modally on a new
        /// thread, so the caller returns at once. The shared hotkeyForm is created on first use,
        /// reused later, and not shown again while visible.
        /// </summary>
        public static void OpenHotKeyForm()
        {
            {
                if (frmLogin.GlobalTimer.ElapsedMilliseconds - frmLogin.HotKeyClickStamp >= 3 * 1000L)
                {
                    frmLogin.HotKeyClickStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                    new Thread(delegate ()
                    {
                        if (frmLogin.hotkeyForm == null)
                        {
                            frmLogin.hotkeyForm = new frmHotKeys();
                        }
                        if (!frmLogin.hotkeyForm.Visible)
                        {
                            frmLogin.hotkeyForm.ShowDialog();
                        }
                    }).Start();
                }
            }
        }

        /// <summary>
        /// Creates frmGLogin once, keeps it in frmLogin.formProfile and shows it modelessly on
        /// every click.
        /// </summary>
        private void quảnLýProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (frmLogin.formProfile == null)
            {
                frmLogin.formProfile = new frmGLogin();
            }
            frmLogin.formProfile.Show();
        }

        /// <summary>
        /// Stores the selected item's text for the current character; an empty string is not
        /// stored.
        /// </summary>
        private void cboQ12Xong_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb.Focused)
            {
                string storequestConfig = cb.SelectedItem.ToString();
                if (storequestConfig != "")
                {
                    if (frmLogin.SymeTia.CurrentAuto != null)
                    {
                        frmLogin.SymeTia.CurrentAuto.Settings.cboQ12Xong = storequestConfig;
                    }
                }
            }
        }

        /// <summary>
        /// Available only with IsPro1. Sets QuestStep to 1 and clears path-point progress and
        /// phubanFlag, so the quest logic starts over from that step.
        /// </summary>
        private void btnChayLaiTuDau_Click(object sender, EventArgs e)
        {
            if (frmLogin.SymeTia.CurrentAuto != null)
            {
                AutoAccount account = frmLogin.SymeTia.CurrentAuto;
                if (frmLogin.SymeTia.Settings.IsPro1)
                {
                    account.Myself.QuestStep = 1;
                    account.Myself.InMapPathPoints.Clear();
                    account.Myself.InPathPointIndex = 0;
                    account.Myself.indexPPcalc = true;
                    account.MyFlag.phubanFlag = 0;
                }
            }
        }

        /// <summary>
        /// Opens a modeless frmItemList in DialogMode 7 bound to the current character.
        /// </summary>
        private void btnQuaiKoDanh_Click(object sender, EventArgs e)
        {
            if (frmLogin.SymeTia.CurrentAuto != null)
            {

                frmItemList frmiList = new frmItemList();
                frmiList.DialogMode = 7;
                frmiList.account = frmLogin.SymeTia.CurrentAuto;
                frmiList.Show();
            }
        }

        /// <summary>
        /// Four menu items set optLoginCungLuc to 1, 2, 4 or 99; none of them updates a check mark.
        /// </summary>
        private void nhânVậtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLogin.SymeTia.Settings.optLoginCungLuc = 1;
        }

        private void nhânVậtToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmLogin.SymeTia.Settings.optLoginCungLuc = 2;
        }

        private void nhânVậtToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            frmLogin.SymeTia.Settings.optLoginCungLuc = 4;
        }

        private void tấtCảmáyCựcMạnhToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLogin.SymeTia.Settings.optLoginCungLuc = 99;
        }

        /// <summary>
        /// Stored per character under the usual focus rule.
        /// </summary>
        private void cboxChoParty_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            if (frmLogin.SymeTia.CurrentAuto != null && ck.Focused)
            {
                frmLogin.SymeTia.CurrentAuto.Settings.cboxChoParty = ck.Checked;
            }
        }

        private void cboItemMua_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the profile submenu. The first two dropdown items are fixed (offSetMenuIndex
        /// 2), and the rest mirror at most 20 entries of ListLoginProfile. Each item's Text and Tag
        /// are "Username - Server" and its Name is "Username_Server".
        /// </summary>
        private void tựĐăngNhậpToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            ToolStripMenuItem loginMenu = tựĐăngNhậpToolStripMenuItem;
            int offSetMenuIndex = 2;
            int currentMenuCount = loginMenu.DropDownItems.Count - offSetMenuIndex;
            int maxMenuCount = Math.Min(20, frmLogin.SymeTia.Settings.ListLoginProfile.Count);
            // When there are fewer items than profiles, each of the first maxMenuCount profiles is
            // appended unless an item with the same text exists. For example, 5 profiles and 3
            // profile items append the 2 missing ones at the end.
            if (currentMenuCount < maxMenuCount)
            {
                for (int i = 0; i < maxMenuCount; i++)
                {
                    LoginProfileClass profile = frmLogin.SymeTia.Settings.ListLoginProfile[i];
                    try
                    {
                        bool needAdd = true;
                        if (loginMenu.DropDownItems.Count > offSetMenuIndex)
                        {
                            for (int j = offSetMenuIndex; j < loginMenu.DropDownItems.Count; j++)
                            {
                                ToolStripItem menuItem = loginMenu.DropDownItems[j];
                                if (menuItem.Text == profile.Username + " - " + profile.Server)
                                {
                                    needAdd = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            needAdd = true;
                        }

                        if (needAdd)
                        {
                            ToolStripMenuItem newItem = new ToolStripMenuItem();
                            newItem.Text = profile.Username;
                            newItem.Text = profile.Username + " - " + profile.Server;
                            newItem.Tag = newItem.Text;
                            newItem.Name = profile.Username + "_" + profile.Server;
                            // Every added item's Click goes to gLoginMenuItem_Click, and its Tag
                            // holds the same text as its label.
                            newItem.Click += new EventHandler(gLoginMenuItem_Click);
                            loginMenu.DropDownItems.Add(newItem);
                        }
                    }
                    catch (Exception) { }
                }
            }
            // When there are more items than profiles, the walk goes backward so RemoveAt does not
            // shift the items still to visit. Items whose text matches no profile in the full list
            // are removed.
            if (currentMenuCount > maxMenuCount)
            {
                try
                {
                    for (int i = loginMenu.DropDownItems.Count - 1; i >= offSetMenuIndex; i--)
                    {
                        bool needRemove = true;
                        ToolStripItem menuItem = loginMenu.DropDownItems[i];
                        foreach (LoginProfileClass profile in frmLogin.SymeTia.Settings.ListLoginProfile)
                        {
                            if (menuItem.Text == profile.Username + " - " + profile.Server)
                            {
                                needRemove = false;
                                break;
                            }
                        }

                        if (needRemove)
                        {
                            loginMenu.DropDownItems.RemoveAt(i);
                        }
                    }
                }
                catch (Exception) { }
            }
            // When the counts are equal, text, tag and name are rewritten in list order at index i
            // + 2, so renamed or reordered profiles show correctly.
            if (currentMenuCount == maxMenuCount)
            {
                if (frmLogin.SymeTia.Settings.ListLoginProfile.Count > 0)
                {
                    for (int i = 0; i < maxMenuCount; i++)
                    {
                        int index = i + offSetMenuIndex;
                        LoginProfileClass profile = frmLogin.SymeTia.Settings.ListLoginProfile[i];
                        loginMenu.DropDownItems[index].Text = profile.Username + " - " + profile.Server;
                        loginMenu.DropDownItems[index].Tag = loginMenu.DropDownItems[index].Text;
                        loginMenu.DropDownItems[index].Name = profile.Username + "_" + profile.Server;
                    }
                }
            }
        }
    }
}
