/*
 * NhatBoc runs one looting pass per call. It picks a target bag from MyBoc.AllBocs, then tries to
 * open it in one of two ways: the default bag type 5000 walks and retries the open under timeouts,
 * while types 807 and 808 keep re-sending open calls. It loots items once Myself.BocShow reports
 * an open bag. The loops poll shared state written elsewhere, mainly Myself.ActionStatus,
 * Myself.BocShow and Myself.BocShowID, between Thread.Sleep pauses, so the caller stays blocked
 * for seconds at a time. Opened bags go into the ring buffer MyBoc.PickedBocList so later passes
 * skip them, ResetBocPre and ResetBoc end an attempt through WriteFuncParams, and the two nested
 * classes only hold data.
 */
using System;
using System.Windows.Forms;

namespace SydeDex
{
    public partial class AutoAccount : AllEnums
    {
        #region QUAI
        /// <summary>
        /// Mở bộc
        /// </summary>
        /// <param name="LoaiBoc"></param>
        private void NhatBoc(int LoaiBoc = 5000)
        {
            // The pass runs when automatic item pickup is enabled in Settings, or whenever a
            // caller passes a LoaiBoc other than the default 5000, so 807 and 808 bags are handled
            // even with the setting off.
            if (Settings.cboxTuNhatVatPham || LoaiBoc != 5000)
            {
                long vStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                // IDLEStamp is a time on the shared GlobalTimer, and while it still lies ahead of
                // now the pass does nothing. For example, IDLEStamp 12000 with now at 11500 gives
                // 500 > 0, so the method returns.
                if (Myself.IDLEStamp - vStamp > 0)
                    return;


                // reachedBocID, BocPosX and BocPosY stay at zero unless a bag is reached in this
                // pass. The later recording into PickedBocList and the full-bag branch both test
                // reachedBocID > 0, so a pass that reaches nothing records nothing.
                int reachedBocID = 0;
                float BocPosX = 0, BocPosY = 0;

                // isOpen notes whether some bag window was already showing before this pass. The
                // arrival checks then also require BocShowID to match the chosen bag, so a window
                // left over from another bag is not taken as success.
                bool isOpen = false;
                bool isMoved = false;
                isOpen = (Myself.BocShow != 0);

                // With no bag container here, or an empty bag list below, a NHATBOC status drops
                // back to IDLE and both counters reset, so other routines stop waiting on looting.
                if (MyBoc == null)
                {
                    if (Myself.Status == CharStatuses.NHATBOC)
                        Myself.Status = CharStatuses.IDLE;
                    Myself.nhatbocCounter = 0;
                    Myself.thocbocCounter = 0;
                    return;
                }

                if (MyBoc.AllBocs.Count <= 0)
                {
                    if (Myself.Status == CharStatuses.NHATBOC)
                        Myself.Status = CharStatuses.IDLE;
                    Myself.nhatbocCounter = 0;
                    Myself.thocbocCounter = 0;
                    return;
                }

                // While ActionStatus is 5, the search and movement are skipped. isMoved then stays
                // false and reachedBocID stays 0, so the looting and full-bag blocks further down do
                // nothing in that pass.
                if (Myself.ActionStatus != 5)
                {
                    // Tìm bọc gần nhất
                    NewBoc NearestBoc = null;
                    NewBoc OlderBoc = null;
                    // NearestDistance starts at 50, so a bag only becomes NearestBoc if its
                    // Distance is below 50, in addition to passing the numBanKinhNhat radius
                    // check.
                    double NearestDistance = 50;
                    double Distance = 90;
                    long maxLastTimeSeen = 0;


                    bool _BocDaNhat = false;

                    try
                    {
                        // The list is walked from the end. To qualify, a bag must have non-zero
                        // coordinates, lie within numBanKinhNhat, be absent from PickedBocList, be
                        // neither Picked nor recently flagged IsQuaXa, and have BocType equal to
                        // LoaiBoc.
                        for (int i = MyBoc.AllBocs.Count - 1; i >= 0; i--)
                        {
                            var vBoc = MyBoc.AllBocs[i];

                            if (vBoc.PosX == 0 || vBoc.PosY == 0)
                                continue;

                            // Distance holds the value GA.CalculateDistance returns for the bag
                            // and character positions; bags beyond numBanKinhNhat are dropped
                            // before any other check.
                            Distance = GA.CalculateDistance(vBoc.PosX, vBoc.PosY, Myself.PosX, Myself.PosY);

                            if (Distance >Settings.numBanKinhNhat)
                                continue;
                            // For 807 and 808 bags, once three or more are listed, the bag stored
                            // as preBocID in the global settings is skipped unless this account's
                            // own MyPreBocID holds the same ID.
                            if ((LoaiBoc == 808 || LoaiBoc == 807) && MyBoc.AllBocs.Count >= 3 && frmLogin.GAuto.Settings.preBocID == vBoc.BocID && Myself.MyPreBocID != vBoc.BocID)
                            {
                                continue;
                            }
                            // A bag counts as already picked when a PickedBocList entry has the
                            // same non-zero BocID and both coordinates within 0.5. The same ID at
                            // another spot is therefore still eligible.
                            for (var j = 0; j < MyBoc.PickedBocList.Count; j++)
                            {
                                var b = MyBoc.PickedBocList[j];
                                if (b.BocID != 0 && b.BocID == vBoc.BocID && Math.Abs(b.PosX - vBoc.PosX) <= 0.5 &&
                                    Math.Abs(b.PosY - vBoc.PosY) <= 0.5)
                                {
                                    _BocDaNhat = true;
                                    break;
                                }
                            }
                            if (_BocDaNhat)
                            {
                                // The flag is cleared before continue because it is declared
                                // outside the loop; left set, it would skip every later bag.
                                _BocDaNhat = false;
                                continue;
                            }
                            // A bag flagged IsQuaXa is skipped only for 5000 ms after its
                            // QuaXaStamp and becomes eligible again afterwards.
                            if (vBoc.Picked || (vBoc.IsQuaXa && (!vBoc.IsQuaXa || frmLogin.GlobalTimer.ElapsedMilliseconds - vBoc.QuaXaStamp < 5000)) || vBoc.BocType != LoaiBoc)
                                continue;

                            // For the default type, a bag last seen more than 30000 ms ago becomes
                            // OlderBoc, and the one unseen longest wins. For example, with ages
                            // 31000 and 45000, the 45000 ms bag is kept.
                            long vLastTimeSeen = frmLogin.GlobalTimer.ElapsedMilliseconds - vBoc.LastTimeSeen;

                            if ((LoaiBoc == 5000) &&
                                vLastTimeSeen > maxLastTimeSeen && vLastTimeSeen > 30000)
                            {
                                maxLastTimeSeen = vLastTimeSeen;
                                OlderBoc = vBoc;
                            }

                            if (vBoc.PosX != 0 && vBoc.PosY != 0)
                                Distance = GA.CalculateDistance(vBoc.PosX, vBoc.PosY, Myself.PosX, Myself.PosY);


                            // A smaller Distance replaces the current choice. When the two
                            // distances are within 1.5, the bag with the smaller LastTimeSeen
                            // stamp wins instead. Example: the nearest bag is at 4.0 and was seen
                            // at 9000; another is at 5.2 and was seen at 7000. Since 1.2 <= 1.5
                            // and 7000 < 9000, the second bag is chosen and NearestDistance
                            // becomes 5.2.
                            if (Distance < NearestDistance)
                            {
                                NearestBoc = vBoc;
                                NearestDistance = Distance;
                            }
                            else if (Math.Abs(Distance - NearestDistance) <= 1.5 && NearestBoc != null && vBoc.LastTimeSeen < NearestBoc.LastTimeSeen)
                            {
                                NearestBoc = vBoc;
                                NearestDistance = Distance;

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (GA.isVipMember())
                            GA.WriteUserLog(frmMain.langErrorLookingBag, this, new object[0]);
                    }
                    // When the nearest bag is farther than 2 and a stale OlderBoc exists, the
                    // stale bag is taken instead of the nearest one.
                    if (NearestDistance > 2 && OlderBoc != null)
                    {
                        NearestBoc = OlderBoc;
                    }

                    // NearestBoc stays null when no bag passed the filters, which leads to the
                    // reset branch at the end of this block.
                    if (NearestBoc != null)
                    {
                        // The skip rule in the search reads both of these fields on the next pass,
                        // so the chosen 807 or 808 bag is written into the shared field and the
                        // per-account field.
                        if (LoaiBoc == 808 || LoaiBoc == 807)
                        {
                            frmLogin.GAuto.Settings.preBocID = NearestBoc.BocID;
                            Myself.MyPreBocID = NearestBoc.BocID;
                        }
                        // vBanKinh is the radius within which the open-and-wait loop runs,
                        // WaitTime is added to every timeout, and MoveTimes caps open retries in
                        // the recovery loop. A minimized client uses 3, 2500 ms and 70 instead of
                        // 10, 0 and 25.
                        double vBanKinh = 10;
                        int WaitTime = 0;
                        int MoveTimes = 25;
                        if (Myself.IsMinimized)
                        {
                            vBanKinh = 3;
                            WaitTime = 2500;
                            MoveTimes = 70;
                        }
                        // Setting NHATBOC marks the character as busy looting; several later
                        // branches put it back to IDLE when they give up or finish.
                        Myself.Status = CharStatuses.NHATBOC;

                        var moveStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                        bool AreWeArrive = false;
                        // bocDistance holds the current value from GA.CalculateDistance between bag and
                        // character and is refreshed inside the loops below.
                        var bocDistance = GA.CalculateDistance(NearestBoc.PosX, NearestBoc.PosY, Myself.PosX, Myself.PosY);
                        // timeoutMs is the timeout in milliseconds, measured from moveStamp.
                        var timeoutMs = 2500;
                        if (LoaiBoc == 5000)
                        {
                            // When the bag is far, the approach loop gets 700 ms per whole unit of
                            // bocDistance plus WaitTime. For example, bocDistance 12.7 on a minimized client
                            // gives 700*12 + 2500 = 10900 ms.
                            if (bocDistance > vBanKinh)
                            {
                                timeoutMs = 700 * (int)bocDistance + WaitTime;
                                // Each 200 ms step sends a move and, unless ActionStatus is 2, an
                                // open call. The loop leaves once within 3, when beyond
                                // numBanKinhNhat, or when the budget runs out. moveStamp is pushed
                                // forward while ActionStatus is 7 or 5, so time in those states
                                // does not count toward the budget.
                                while (bocDistance > 3)
                                {
                                    if (Myself.ActionStatus == 7 || Myself.ActionStatus == 5)
                                    {
                                        moveStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                    }
                                    bocDistance = GA.CalculateDistance(NearestBoc.PosX, NearestBoc.PosY, Myself.PosX, Myself.PosY);
                                    if (GA.isVipMember() && Settings.cboxTNRunOnly)
                                        GA.WriteUserLog("Move To: {0} - x:{1} - y:{2} - d:{3}", this, new object[] { NearestBoc.BocID, (int)NearestBoc.PosX, (int)NearestBoc.PosY, (int)bocDistance });
                                    if (bocDistance > Settings.numBanKinhNhat)
                                        break;
                                    CallMoveFlashPos((int)NearestBoc.PosX, (int)NearestBoc.PosY);
                                    if (Myself.ActionStatus != 2)
                                        CallThocBocFunc(NearestBoc.BocID);
                                    System.Threading.Thread.Sleep(200);
                                    if (((frmLogin.GlobalTimer.ElapsedMilliseconds - moveStamp) >= timeoutMs))
                                    {
                                        break;
                                    }
                                }
                                // After the approach, the budget drops back to 2500 ms plus
                                // WaitTime and the clock restarts for the opening phase.
                                timeoutMs = 2500 + WaitTime;
                                moveStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                            }
                            else
                            {
                                // When the bag is already inside vBanKinh, the budget grows with
                                // distance: up to 3 gives 2500, up to 6 gives 5000, and beyond
                                // that 700 per whole unit. For example, 8.4 with WaitTime 0 gives
                                // 5600 ms.
                                if (bocDistance <= 3)
                                {
                                    timeoutMs = 2500 + WaitTime;
                                }
                                else if (bocDistance <= 6)
                                {
                                    timeoutMs = 5000 + WaitTime;
                                }
                                else
                                {
                                    timeoutMs = 700 * (int)bocDistance + WaitTime;
                                }
                            }

                            // Each iteration needs bocDistance within vBanKinh, or the loop ends
                            // without arriving. Within range it sends open requests, may attack
                            // nearby monsters, and checks whether the bag window shows.
                            while (!AreWeArrive)
                            {
                                if (bocDistance <= vBanKinh)
                                {
                                    // NhatBocStatusStamp is refreshed on every iteration while the
                                    // character waits at the bag.
                                    Myself.NhatBocStatusStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;

                                    bocDistance = GA.CalculateDistance(NearestBoc.PosX, NearestBoc.PosY, Myself.PosX, Myself.PosY);
                                    if (bocDistance > Settings.numBanKinhNhat)
                                        break;

                                    // Open requests go out only while thocbocCounter is at most 1.
                                    // Once ActionStatus 2 raises the counter to 2, no more opens
                                    // are sent until the character is back within 2.5.
                                    if (Myself.ActionStatus != 5 && Myself.thocbocCounter <= 1)
                                    {
                                        // With no bag window yet and the bag within 2, the open
                                        // alternates between the immediate packet and
                                        // CallThocBocFunc, toggled by thocbocFlag. Farther away,
                                        // only CallThocBocFunc is used.
                                        if (Myself.BocShow == 0)
                                        {
                                            if (bocDistance <= 2)
                                            {
                                                if (thocbocFlag == 0)
                                                {
                                                    CallThocBocPacketNow(NearestBoc.BocID);
                                                    thocbocFlag = 1;
                                                    if(GA.isVipMember() && Settings.cboxTNRunOnly)
                                                        GA.WriteUserLog("Bọc 2 packet: {0} - x:{1} - y:{2}", this, new object[] { NearestBoc.BocID, (int)NearestBoc.PosX, (int)NearestBoc.PosY });
                                                }
                                                else
                                                {
                                                    CallThocBocFunc(NearestBoc.BocID);
                                                    thocbocFlag = 0;
                                                    if (GA.isVipMember() && Settings.cboxTNRunOnly)
                                                        GA.WriteUserLog("Bọc 3 packet: {0} - x:{1} - y:{2}", this, new object[] { NearestBoc.BocID, (int)NearestBoc.PosX, (int)NearestBoc.PosY });
                                                }
                                                    
                                            }
                                            else
                                            {
                                                if(Myself.ActionStatus == 7 || Myself.ActionStatus == 5)
                                                {
                                                    moveStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                                }
                                                if (GA.isVipMember() && Settings.cboxTNRunOnly)
                                                    GA.WriteUserLog("Bọc 0 func: {0} - x:{1} - y:{2} - d:{3}", this, new object[] { NearestBoc.BocID, (int)NearestBoc.PosX, (int)NearestBoc.PosY, (int)bocDistance });
                                                CallThocBocFunc(NearestBoc.BocID);
                                            }
                                            // thocbocCounter set to 1 marks that an open was just
                                            // sent, and nhatbocCounter is cleared for the new
                                            // attempt.
                                            Myself.thocbocCounter = 1;
                                            Myself.nhatbocCounter = 0;
                                            isOpen = false;
                                        }
                                        else
                                        {
                                            // A window is showing, but for another bag: the same
                                            // alternating open is sent for the chosen bag. isOpen
                                            // is set so that arrival waits for BocShowID to match.
                                            if (Myself.BocShowID != NearestBoc.BocID)
                                            {
                                                if (bocDistance <= 2)
                                                {
                                                    if (thocbocFlag == 0)
                                                    {
                                                        CallThocBocPacketNow(NearestBoc.BocID);
                                                        thocbocFlag = 1;
                                                    }
                                                    else
                                                    {
                                                        CallThocBocFunc(NearestBoc.BocID);
                                                        thocbocFlag = 0;
                                                    }
                                                    if (GA.isVipMember() && Settings.cboxTNRunOnly)
                                                        GA.WriteUserLog("Bọc 1 packet: {0} - x:{1} - y:{2}", this, new object[] { NearestBoc.BocID, (int)NearestBoc.PosX, (int)NearestBoc.PosY });
                                                }
                                                else
                                                {
                                                    if (Myself.ActionStatus == 7 || Myself.ActionStatus == 5)
                                                    {
                                                        moveStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                                    }
                                                    if (GA.isVipMember() && Settings.cboxTNRunOnly)
                                                        GA.WriteUserLog("Bọc 1 func: {0} - x:{1} - y:{2}", this, new object[] { NearestBoc.BocID, (int)NearestBoc.PosX, (int)NearestBoc.PosY });
                                                    CallThocBocFunc(NearestBoc.BocID);
                                                }
                                                Myself.thocbocCounter = 1;
                                                Myself.nhatbocCounter = 0;
                                            }
                                            isOpen = true;
                                        }
                                    }
                                    if (Myself.ActionStatus == 2 && GA.isVipMember() && Settings.cboxTNRunOnly)
                                        GA.WriteUserLog("Going To: {0} - x:{1} - y:{2} - d:{3}", this, new object[] { NearestBoc.BocID, (int)NearestBoc.PosX, (int)NearestBoc.PosY, (int)bocDistance });
                                    // thocbocCounter moves from 1 to 2 once ActionStatus reports 2
                                    // after an open call, which pauses further opens. Back within
                                    // 2.5, it drops to 1 and opens resume.
                                    if (Myself.ActionStatus == 2 && Myself.thocbocCounter == 1)
                                    {
                                        Myself.thocbocCounter = 2;
                                    }
                                    if (Myself.thocbocCounter >= 2 && bocDistance < 2.5)
                                        Myself.thocbocCounter = 1;
                                    // A bag marked IsQuaXa with a stamp is abandoned here, and the
                                    // search skips it for the next 5000 ms.
                                    if (NearestBoc.IsQuaXa && NearestBoc.QuaXaStamp != 0)
                                        break;

                                    System.Threading.Thread.Sleep(200);
                                    // With AIMode 0 and the range option on, monsters are not
                                    // attacked while the character is more than MoveRange + 3 from
                                    // CenterX, CenterY. For example, MoveRange 10 allows up to 13.
                                    var checkRange = true;
                                    if ((int)this.Settings.AIMode == 0 && Settings.cboxBanKinh)
                                    {
                                        var banKinh = GA.CalculateDistance(Myself.PosX, Myself.PosY, Settings.CenterX, Settings.CenterY);
                                        if (banKinh > Settings.MoveRange + 3)
                                            checkRange = false;
                                    }

                                    // Attacking while waiting needs the bag within 2.5 on maps
                                    // where GA.IsInPhuBan returns true, or within 3 elsewhere.
                                    // None of IsXayDung, IsTrungAc or IsLuyenKim may be set.
                                    double lootingRange;
                                    if (GA.IsInPhuBan(Myself.MapID, this))
                                    {
                                        lootingRange = 2.5;
                                    }
                                    else
                                    {
                                        lootingRange = 3;
                                    }
                                    if (bocDistance <= lootingRange && !Myself.IsXayDung && !Myself.IsTrungAc && !Myself.IsLuyenKim)
                                    {
                                        if (checkRange)
                                        {
                                            //Random time to target
                                            if(GA.isShitMember())
                                            {
                                                // Random.Next(1000, 2000) excludes its upper bound,
                                                // so the delay is 1000 to 1999 ms.
                                                Random random = new Random();
                                                int delayMs = random.Next(1000, 2000);
                                                System.Threading.Thread.Sleep(delayMs);
                                            }
                                            
                                            // The stamp is set on the first attack-eligible
                                            // iteration and cleared on arrival, so attacks are
                                            // sent only during the first 7000 ms spent near each
                                            // bag.
                                            if (Myself.ThocBocDanhQuaiStamp == 0)
                                                Myself.ThocBocDanhQuaiStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                            var thocBocDanhQuaiTime = frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.ThocBocDanhQuaiStamp;
                                            if (IsAIEnabled && Settings.cboxDanhQuai)
                                            {
                                                if (thocBocDanhQuaiTime <= 7000)
                                                {
                                                    // Attacks are sent only in AIMode 0, DANHTUDO or
                                                    // NHIEMVU.
                                                    if ((int)this.Settings.AIMode == 0 || this.Settings.AIMode == AIModes.DANHTUDO || this.Settings.AIMode == AIModes.NHIEMVU)
                                                    {
                                                        QuaiIndividual target = null;
                                                        // The current target is kept if it still has HP and
                                                        // is within 12 for a NUKER or within 2 for a TANKER.
                                                        // Any other CharType never gets a target here.
                                                        if (MyQuai.TargetID != -1 && MyQuai.TargetHPPercent > 0)
                                                        {
                                                            var tmp = TimQuaiTheoID(MyQuai.TargetID);
                                                            if (tmp != null && tmp.HPPercent > 0)
                                                            {
                                                                double d = GA.CalculateDistance(tmp.PosX, tmp.PosY, this.Myself.PosX, this.Myself.PosY);
                                                                if ((d < 12.0 && this.Myself.CharType == CharTypes.NUKER)
                                                                    || (d < 2.0 && this.Myself.CharType == CharTypes.TANKER))
                                                                {
                                                                    target = tmp;
                                                                }
                                                            }
                                                        }
                                                        if (MyQuai.AllQuai.Count > 0 && target == null)
                                                        {
                                                            double preDistance = 99;
                                                            try
                                                            {
                                                                // Otherwise, AllQuai is scanned from the end for the
                                                                // closest attackable monster with HP inside the same
                                                                // per-type ranges, starting from 99. A TANKER takes
                                                                // the first match.
                                                                for (var i = MyQuai.AllQuai.Count - 1; i >= 0; i--)
                                                                {
                                                                    var temp = MyQuai.AllQuai[i];
                                                                    var tmp_d = GA.CalculateDistance(temp.PosX, temp.PosY, this.Myself.PosX, this.Myself.PosY);
                                                                    if ((tmp_d < 12.0 && this.Myself.CharType == CharTypes.NUKER)
                                                                        || (tmp_d < 2.0 && this.Myself.CharType == CharTypes.TANKER))
                                                                    {
                                                                        if (tmp_d < preDistance && temp.HPPercent > 0 && CanAttack(temp))
                                                                        {
                                                                            target = temp;
                                                                            preDistance = tmp_d;
                                                                            if (this.Myself.CharType == CharTypes.TANKER)
                                                                                break;
                                                                        }
                                                                    }
                                                                }

                                                            }
                                                            catch (Exception ex)
                                                            {
                                                            }
                                                        }
                                                        // A target with a negative ID is never attacked.
                                                        if (target != null && target.ID >= 0)
                                                        {
                                                            bool couldAttack = false;
                                                            // An attack is allowed when the key option is off,
                                                            // the party is empty, or IsPartyKey() returns true.
                                                            // It is also sent only while cboxDanhTheoAi is off.
                                                            if (!Settings.cboxDanhTheoKey || MyParty.PartyNumbers == 0 || IsPartyKey())
                                                            {
                                                                couldAttack = true;
                                                            }


                                                            if (couldAttack && !Settings.cboxDanhTheoAi)
                                                            {
                                                                // With the pet-only option on and an active pet, the
                                                                // attack packet passes -1 as the skill. Otherwise
                                                                // the first entry of AllSkills is used, so that list
                                                                // needs at least one entry.
                                                                if (Settings.cboxOnlyPet && HasActivePet())
                                                                {
                                                                    CallAttackTargetPacket(Myself.ID, -1, target.ID, 0, 0, false);
                                                                }
                                                                else
                                                                {
                                                                    CallAttackTargetPacket(Myself.ID, MySkills.AllSkills[0].ID, target.ID, 0, 0, false);
                                                                }

                                                                // The selection call is sent only when the target
                                                                // changes, not on every 200 ms iteration.
                                                                if (MyQuai.TargetID != target.ID)
                                                                    CallSelectTarget(target.ID);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }


                                    // Arrival means a bag window is showing, either BocShow is 1
                                    // or BocShowID matches the chosen bag. If a window was already
                                    // open before this pass, only a matching BocShowID counts.
                                    if (Myself.BocShow == 1 || Myself.BocShowID == NearestBoc.BocID)
                                    {
                                        if (!isOpen || Myself.BocShowID == NearestBoc.BocID)
                                            AreWeArrive = true;
                                    }
                                }
                                else
                                    break;
                                // When the opening phase exceeds its budget, a recovery loop takes
                                // over with three times WaitTime added to the budget. For example,
                                // minimized with bocDistance 2 gives 2500 + 7500 = 10000 ms.
                                if ((frmLogin.GlobalTimer.ElapsedMilliseconds - moveStamp) >= timeoutMs && moveStamp != 0)
                                {
                                    long stamp = frmLogin.GlobalTimer.ElapsedMilliseconds;

                                    if (bocDistance <= 3)
                                    {
                                        timeoutMs = 2500 + (WaitTime * 3);
                                    }
                                    else if (bocDistance <= 6)
                                    {
                                        timeoutMs = 5000 + (WaitTime * 3);
                                    }
                                    else
                                    {
                                        timeoutMs = 700 * (int)bocDistance + (WaitTime * 3);
                                    }

                                    int count = 0;
                                    // Every 200 ms, the loop moves toward the bag while beyond 2;
                                    // within 2 it sends an open packet, checks for arrival, then
                                    // moves and opens again. It ends when the window shows, after
                                    // MoveTimes close attempts, or when the budget measured from
                                    // stamp runs out. ActionStatus 7 or 5 restarts that
                                    // measurement.
                                    while (true)
                                    {

                                        if (Myself.ActionStatus == 7 || Myself.ActionStatus == 5)
                                        {
                                            moveStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                            stamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                        }

                                        // thocbocCounter is zeroed on each iteration because this
                                        // loop sends its own opens.
                                        Myself.thocbocCounter = 0;

                                        bocDistance = GA.CalculateDistance(NearestBoc.PosX, NearestBoc.PosY, Myself.PosX, Myself.PosY);
                                        if (bocDistance > 2)
                                        {
                                            CallMoveFlashPos((int)NearestBoc.PosX, (int)NearestBoc.PosY);
                                        }
                                        else
                                        {
                                            CallThocBocPacketNow(NearestBoc.BocID);
                                            count++;
                                            if ((Myself.BocShow == 1 || Myself.BocShowID == NearestBoc.BocID) && (!isOpen || Myself.BocShowID == NearestBoc.BocID))
                                            {
                                                AreWeArrive = true;
                                                break;
                                            }
                                            if (GA.isVipMember() && Settings.cboxTNRunOnly)
                                                GA.WriteUserLog("Count: {0}-{1}", this, new object[] { NearestBoc.BocID, count });
                                            CallMoveFlashPos((int)NearestBoc.PosX, (int)NearestBoc.PosY);
                                            CallThocBocFunc(NearestBoc.BocID);

                                            // After MoveTimes close attempts (25 on a normal
                                            // client), the bag is reset through ResetBocPre and
                                            // the loop ends as if arrived. isMoved still becomes
                                            // true below, but looting runs only if BocShow is 1.
                                            if (count >= MoveTimes)
                                            {
                                                if (GA.isVipMember())
                                                    GA.WriteUserLog("Xóa bọc khó timeout: {0}-{1}", this, new object[] { NearestBoc.BocID, timeoutMs });
                                                ResetBocPre(NearestBoc.BocID);
                                                if (Myself.Status == CharStatuses.NHATBOC)
                                                    Myself.Status = CharStatuses.IDLE;
                                                AreWeArrive = true;
                                                break;
                                            }
                                        }
                                        // When time runs out, ResetBoc is called directly; unlike
                                        // ResetBocPre, it leaves Status unchanged.
                                        if ((nowStamp() - stamp) >= timeoutMs)
                                        {
                                            if (GA.isVipMember())
                                                GA.WriteUserLog("Miss bọc khó timeout: {0}-{1}", this, new object[] { NearestBoc.BocID, timeoutMs });
                                            this.ResetBoc(NearestBoc.BocID);
                                            AreWeArrive = true;
                                            break;
                                        }
                                        System.Threading.Thread.Sleep(200);
                                    }
                                }

                                // On arrival, the bag ID and position are kept for recording after
                                // looting, the attack stamp and thocbocFlag are reset, and the
                                // wait loop ends.
                                if (AreWeArrive)
                                {
                                    tempBocShowID = Myself.BocShowID;
                                    reachedBocID = NearestBoc.BocID;
                                    BocPosX = NearestBoc.PosX; BocPosY = NearestBoc.PosY;
                                    isMoved = true;
                                    Myself.ThocBocDanhQuaiStamp = 0;
                                    thocbocFlag = 0;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // 807 and 808 bags get no walking budget: one fixed 12000 ms timeout,
                            // one initial open call, then polling every 400 ms. collectStamp limits
                            // open requests to one per 2000 ms after ActionStatus 8 was last seen.
                            var collectStamp = 0L;
                            timeoutMs = 12000;
                            CallThocBocFunc(NearestBoc.BocID);
                            bocDistance = GA.CalculateDistance(NearestBoc.PosX, NearestBoc.PosY, Myself.PosX, Myself.PosY);
                            while (!AreWeArrive)
                            {
                                System.Threading.Thread.Sleep(400);
                                // A bag whose whole X is 50 or 51 gets an extra move to one unit
                                // less in X on every iteration.
                                if ((int)NearestBoc.PosX == 50 || (int)NearestBoc.PosX == 51)
                                {
                                    CallMoveTo((int)NearestBoc.PosX - 1, (int)NearestBoc.PosY);
                                }
                                // The timeout ends the loop with AreWeArrive set, so the bag is
                                // still recorded below even if no window opened.
                                if (((frmLogin.GlobalTimer.ElapsedMilliseconds - moveStamp) >= timeoutMs) && moveStamp > 0)
                                {
                                    AreWeArrive = true;
                                    break;
                                }
                                // Open requests are sent only while ActionStatus is 0, using the
                                // same alternation between packet and CallThocBocFunc. The
                                // alternation needs bocDistance within 1 when no window shows, and
                                // within 2 when another bag's window is showing.
                                if (Myself.ActionStatus == 0)
                                {
                                    if (collectStamp == 0 || (frmLogin.GlobalTimer.ElapsedMilliseconds - collectStamp) >= 2000)
                                    {
                                        if (Myself.BocShow == 0)
                                        {
                                            if (bocDistance <= 1)
                                            {
                                                if (thocbocFlag == 0)
                                                {
                                                    CallThocBocPacketNow(NearestBoc.BocID);
                                                    thocbocFlag = 1;
                                                }
                                                else
                                                {
                                                    CallThocBocFunc(NearestBoc.BocID);
                                                    thocbocFlag = 0;
                                                }
                                            }
                                            else
                                            {
                                                CallThocBocFunc(NearestBoc.BocID);
                                            }
                                            Myself.thocbocCounter = 1;
                                            Myself.nhatbocCounter = 0;
                                            isOpen = false;
                                        }
                                        else
                                        {
                                            if (Myself.BocShowID != NearestBoc.BocID)
                                            {
                                                if (bocDistance <= 2)
                                                {
                                                    if (thocbocFlag == 0)
                                                    {
                                                        CallThocBocPacketNow(NearestBoc.BocID);
                                                        thocbocFlag = 1;
                                                    }
                                                    else
                                                    {
                                                        CallThocBocFunc(NearestBoc.BocID);
                                                        thocbocFlag = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    CallThocBocFunc(NearestBoc.BocID);
                                                }
                                                Myself.thocbocCounter = 1;
                                                Myself.nhatbocCounter = 0;
                                            }
                                            isOpen = true;
                                        }
                                    }
                                }
                                if (Myself.BocShow == 1 || Myself.BocShowID == NearestBoc.BocID)
                                {
                                    if (!isOpen || Myself.BocShowID == NearestBoc.BocID)
                                    {
                                        AreWeArrive = true;
                                        break;
                                    }
                                }
                                // In ActionStatus 8 or 0, the chosen bag is looked up in AllBocs.
                                // If it is gone, the character moves by an offset of -1 or 0 per
                                // axis from Random.Next(-1, 1) and the loop ends. An empty AllBocs
                                // also ends the loop.
                                if (Myself.ActionStatus == CharActionStatuses.PLAY_COLLECT || Myself.ActionStatus == 0)
                                {
                                    if (MyBoc.AllBocs.Count > 0)
                                    {
                                        //New Bag do not move to
                                        try
                                        {
                                            bool stillListed = false;
                                            for (var i = MyBoc.AllBocs.Count - 1; i >= 0; i--)
                                            {
                                                var vBoc1 = MyBoc.AllBocs[i];
                                                if (NearestBoc.BocID == vBoc1.BocID)
                                                {
                                                    stillListed = true;
                                                    break;
                                                }
                                            }
                                            if (!stillListed)
                                            {
                                                var random = new Random();
                                                var posX = (int)Myself.PosX + random.Next(-1, 1);
                                                var posY = (int)Myself.PosY + random.Next(-1, 1);
                                                CallMoveTo(posX, posY);
                                                AreWeArrive = true;
                                                break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            GA.WriteUserLog("Lỗi tìm hộp quà, vui lòng báo Admin", this, new object[0]);
                                        }
                                    }
                                    else
                                    {
                                        AreWeArrive = true;
                                        break;
                                    }

                                }
                                // Recording the time of ActionStatus 8 restarts the 2000 ms wait
                                // before the next open request.
                                if (Myself.ActionStatus == CharActionStatuses.PLAY_COLLECT)
                                {
                                    collectStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                }
                            }

                            // Every exit from the loop above sets AreWeArrive, so the bag is
                            // always kept for recording here.
                            if (AreWeArrive)
                            {
                                if (GA.isVipMember())
                                    GA.WriteUserLog("Bọc: " + NearestBoc.BocID, this, new object[0]);
                                tempBocShowID = Myself.BocShowID;
                                reachedBocID = NearestBoc.BocID;
                                BocPosX = NearestBoc.PosX; BocPosY = NearestBoc.PosY;
                                isMoved = true;
                                thocbocFlag = 0;
                            }
                        }
                    }
                    else
                    {
                        // With no eligible bag, the counters reset and NHATBOC is dropped, so the
                        // next pass starts fresh.
                        if (Myself.Status == CharStatuses.NHATBOC)
                            Myself.Status = CharStatuses.IDLE;
                        Myself.nhatbocCounter = 0;
                        Myself.thocbocCounter = 0;
                    }
                }
                // Looting needs both a showing bag window and a bag reached in this same pass.
                if (Myself.BocShow == 1)
                {   //Bắt đầu nhặt
                    if (isMoved)
                    {
                        // Both found flags are set before any item is requested.
                        Myself.TrungAcFoundBoc = true;
                        Myself.LuyenKimFoundBoc = true;
                        //Random time to loot
                        if(GA.isShitMember())
                        {
                            Random random = new Random();
                            int delayMs = random.Next(1000, 2000);
                            System.Threading.Thread.Sleep(delayMs);
                        }
                        // In ALL mode, up to 21 tries 220 ms apart call CallPickAllItemsList on
                        // the shown bag, and from the seventh try CallPickAllItems is called as
                        // well. The loop stops early when the window closes or FlagFullBoc is set,
                        // and logs an error when it reaches the last try.
                        if (Settings.NhatItemMode == NhatItemModes.ALL)
                        {
                            Myself.thocbocCounter = 0;
                            for (var j = 0; j <= 20; j++)
                            {
                                // NhatBocStatusStamp is refreshed on every pickup try.
                                Myself.NhatBocStatusStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                this.CallPickAllItemsList(Myself.BocShowID);
                                System.Threading.Thread.Sleep(220);
                                if (Myself.FlagFullBoc || Myself.BocShow == 0)
                                    break;
                                if(j >= 6)
                                    this.CallPickAllItems();
                                if (j == 20 && GA.isVipMember())
                                {
                                    GA.WriteUserLog(frmMain.langErrorSotBoc, this, new object[0]);
                                }
                            }

                            // Unlike the list modes, this path writes nothing to PickedBocList;
                            // only the full-bag branch below records the bag.
                            tempBocShowID = 0;
                            if (Myself.Status == CharStatuses.NHATBOC)
                                Myself.Status = CharStatuses.IDLE;
                        }
                        else
                        {
                            // The list modes walk AllItems from the end and decide for each item
                            // separately; nothing happens when AllItems is empty.
                            if (MyBoc.AllItems.Count > 0)
                            {
                                try
                                {
                                    for (var i = MyBoc.AllItems.Count - 1; i >= 0; i--)
                                    {
                                        var vAccItem = MyBoc.AllItems[i];
                                        string vName = "";
                                        string vtName = "";
                                        // GA.GetItemNameTypeFromID fills vName and vtName, which
                                        // are then matched with Contains against each list entry
                                        // after the entry is lowered.
                                        GA.GetItemNameTypeFromID(vAccItem.ItemID, out vName, out vtName);
                                        var shouldLoot = false;

                                        // NHATLIST picks an item when a list entry is contained in
                                        // its name or type, or when the entry parses to a positive
                                        // ID equal to ItemID; an empty list picks nothing. Name
                                        // matching needs a non-empty vName. With one, any ItemID
                                        // from 60000000 to 60308010 is picked whatever the entry
                                        // says.
                                        if (Settings.NhatItemMode == NhatItemModes.NHATLIST)
                                        {
                                            if (frmLogin.GAuto.Settings.ListItemNhat.Count > 0)
                                            {
                                                try
                                                {
                                                    for (var j = frmLogin.GAuto.Settings.ListItemNhat.Count - 1; j >= 0; j--)
                                                    {
                                                        var item = frmLogin.GAuto.Settings.ListItemNhat[j];

                                                        if (!string.IsNullOrEmpty(vName))
                                                            if (vName.Contains(item.ToLower()) ||

                                                                vtName.Contains(item.ToLower()) || (vAccItem.ItemID >= 60000000 && vAccItem.ItemID <= 60308010))
                                                            {
                                                                shouldLoot = true;
                                                                break;
                                                            }
                                                        int ID = 0;
                                                        // A non-numeric entry leaves ID at 0 through
                                                        // TryParse, so only name matching applies to it.
                                                        int.TryParse(item, out ID);
                                                        if (ID > 0)
                                                            if (ID == vAccItem.ItemID)
                                                            {
                                                                shouldLoot = true;
                                                                break;
                                                            }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    if (GA.isVipMember())
                                                        GA.WriteUserLog("Lỗi đọc item trong list nhặt, báo ngay cho PelbeNix", this, new object[0]);
                                                }
                                            }
                                        }
                                        else if (Settings.NhatItemMode == NhatItemModes.NHATLOAITRU)
                                        {
                                            // NHATLOAITRU picks every item unless an ignore entry
                                            // is contained in its name or type, or equals its
                                            // ItemID. Both checks are skipped when vName is empty,
                                            // so unnamed items are always picked.
                                            shouldLoot = true;
                                            try
                                            {
                                                for (var j = Settings.ListItemNhatIgnore.Count - 1; j >= 0; j--)
                                                {
                                                    var item = Settings.ListItemNhatIgnore[j];
                                                    if (!string.IsNullOrEmpty(vName))
                                                    {
                                                        if (vName.Contains(item.ToLower()) ||
                                                            vtName.Contains(item.ToLower()))
                                                        {
                                                            shouldLoot = false;
                                                            break;
                                                        }

                                                        int ID = 0;
                                                        int.TryParse(item, out ID);
                                                        if (ID > 0)
                                                            if (ID == vAccItem.ItemID)
                                                            {
                                                                shouldLoot = false;
                                                                break;
                                                            }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                if (GA.isVipMember())
                                                    GA.WriteUserLog("Lỗi đọc item trong list ko nhặt, báo ngay cho PelbeNix", this, new object[0]);
                                            }
                                        }

                                        if (shouldLoot)
                                        {
                                            // Each accepted item is requested from the shown bag
                                            // by its two GUID parts. If BocShowID reads 0 right
                                            // after, the error is logged and CallPickAllItems is
                                            // called.
                                            CallPickItemPacket(Myself.BocShowID, vAccItem.itemGUID1, vAccItem.itemGUID2);
                                            //Neu mo bag hoac Boc rong
                                            if (Myself.BocShowID == 0)
                                            {
                                                if (GA.isVipMember())
                                                    GA.WriteUserLog(frmMain.langLootingError + reachedBocID, this, new object[0]);
                                                CallPickAllItems();
                                            }
                                        }
                                    }
                                    // After the item loop, the reached bag is written into
                                    // PickedBocList at CurrentPickedIndex, which wraps to 0 at the
                                    // end, so the oldest entry is overwritten. For example, with
                                    // 10 slots, index 9 goes back to 0.
                                    Myself.NhatBocStatusStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                    if (reachedBocID > 0)
                                    {
                                        MyBoc.PickedBocList[MyBoc.CurrentPickedIndex].BocID = reachedBocID;
                                        MyBoc.PickedBocList[MyBoc.CurrentPickedIndex].PosX = BocPosX;
                                        MyBoc.PickedBocList[MyBoc.CurrentPickedIndex].PosY = BocPosY;
                                        MyBoc.CurrentPickedIndex++;
                                        if (MyBoc.CurrentPickedIndex >= MyBoc.PickedBocList.Count)
                                            MyBoc.CurrentPickedIndex = 0;
                                    }
                                    // ResetBocPre on the shown bag also returns Status to IDLE.
                                    ResetBocPre(Myself.BocShowID);
                                    if (Myself.Status == CharStatuses.NHATBOC)
                                        Myself.Status = CharStatuses.IDLE;

                                }
                                catch (Exception ex)
                                {
                                     GA.WriteUserLog(frmMain.langLootMissing, this, new object[0]);
                                }
                            }
                        }

                    }
                }

                // When the inventory is full and a bag was reached, the bag is recorded in the
                // ring buffer the same way. The kept window is then reset through ResetBocPre,
                // FullThungRoi is set, and the method returns.
                if (Myself.FlagFullBoc)
                {
                    if (reachedBocID > 0)
                    {
                        MyBoc.PickedBocList[MyBoc.CurrentPickedIndex].BocID = reachedBocID;
                        MyBoc.PickedBocList[MyBoc.CurrentPickedIndex].PosX = BocPosX;
                        MyBoc.PickedBocList[MyBoc.CurrentPickedIndex].PosY = BocPosY;
                        MyBoc.CurrentPickedIndex++;
                        if (MyBoc.CurrentPickedIndex >= MyBoc.PickedBocList.Count)
                            MyBoc.CurrentPickedIndex = 0;
                        Myself.nhatbocCounter = 0;
                        if (tempBocShowID != 0)
                        {
                            Myself.Status = CharStatuses.IDLE;
                            ResetBocPre(tempBocShowID);
                            tempBocShowID = 0;
                        }
                        Myself.FullThungRoi = true;
                        return;
                    }
                }

            }
            else
            {
                // Reached only when pickup is off and LoaiBoc is 5000; it only clears a leftover
                // NHATBOC status.
                if (!Settings.cboxTuNhatVatPham && Myself.Status == CharStatuses.NHATBOC)
                {
                    Myself.Status = CharStatuses.IDLE;
                }
            }

        }

        /// <summary>
        /// Sets Status to IDLE, writes a log line when VIP logging and cboxTNRunOnly are both on,
        /// then hands the ID to ResetBoc.
        /// </summary>
        private void ResetBocPre(int mytempID)
        {
            this.Myself.Status = CharStatuses.IDLE;
            if (GA.isVipMember() && Settings.cboxTNRunOnly)
                GA.WriteUserLog("ResetBoc: " + mytempID, this, new object[0]);
            this.ResetBoc(mytempID);
        }

        /// <summary>
        /// Sends message 2009 with the bag ID in int1 through WriteFuncParams; unlike ResetBocPre,
        /// it leaves Status unchanged.
        /// </summary>
        private void ResetBoc(int mytempID)
        {
            WriteFuncParams(new MessageFunc()
            {
                Message = 2009,
                int1 = mytempID
            });
        }
        /// <summary>
        /// NPC Nhiem Vu Data
        /// </summary>
        public class NPCNhiemVuClass
        {
            /// <summary>
            /// Each field starts as an empty string or zero until assigned.
            /// </summary>
            public string name = "";
            public int menuID = 0;
            public int menuIndex = 0;
            public int posX = 0;
            public int posY = 0;
        }

        

        /// <summary>
        /// Display object for lblLog
        /// </summary>
        public class DisPlayClass
        {
            /// <summary>
            /// log starts as null until assigned.
            /// </summary>
            public string log;
        }

        #endregion QUAI
    }
}
