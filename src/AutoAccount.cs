/*
 * Runs a treasure-map routine as a state machine that NhiemVuDaoBTD advances by one tick per call,
 * keeping its progress in Myself.QuestStep and the sub-state fields actionFlag, actionCounter,
 * SlotDC, SlotNL and the NhiemVu* target data. The routine picks a map item, heals in town,
 * travels, splits stacks to fill inventory slots, then uses the map or frees slots, fights and
 * loots, and finally walks to the chest. The steps are tested in order within one call, so a step
 * that raises QuestStep lets the following step run in the same tick. JoinMyItem is the helper
 * step 4 uses to find empty slots or merge single items inside a slot range bounded by SlotNL and
 * SlotDC.
 */
using System;
using System.Linq;
using System.Media;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Newtonsoft.Json;
#pragma warning disable CS0168, CS0219

namespace SydeDex
{
	public partial class AutoAccount : AllEnums
	{
		#region Logic bản đồ đi bộ 
		#region Auto Nhiệm vụ
        /// <summary>
        /// Acts only while the character has HP above zero and a positive ID; each step either
        /// advances QuestStep or leaves it unchanged so the same step is retried on the next call.
        /// </summary>
        public void NhiemVuDaoBTD()
        {
            #region
            bool b_canrun = false;
            if (Myself.HPPercent > 0 && Myself.ID > 0)
                b_canrun = true;
            if (b_canrun)
            {
                // Throttles the routine to at most one pass per 1000 ms of the shared global
                // timer, using Myself.LuyenKimStamp as the last-run time.
                if (frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.LuyenKimStamp < 1000) return;
                Myself.LuyenKimStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                // While isInDiaPhu is true, every tick only walks to (12, 24) and no quest step
                // runs.
                if (isInDiaPhu())
                {
                    CallMoveTo(12, 24);
                    return;
                }
                // Step 0 scans slots 0–29 for item 30000000. A copy with BTDMapID 0 is used and
                // sets hoiitem, which blocks both decisions below, so the scan repeats next tick.
                // hasMap records that at least one copy has a target map.
                if (Myself.QuestStep == 0)
                {
                     bool hasMap = false;
                    bool hoiitem = false;
                    int bestsrcpos = -1;
                    int bestx = 0;
                    int besty = 0;
                    // bestPathLen begins at 20, so only targets reached by a path of fewer than 20
                    // entries are taken; a map on the current map forces it to 1, which later
                    // passes the <= 3 test.
                    int bestPathLen = 20;
                    int bestMapID = 0;
                    for (int i = 0; i < 30; i++)
                    {
                        var item = MyInventory.AllItems[i];
                        if (item.ItemID == 30000000)
                        {
                            if (item.BTDMapID == 0)
                            {
                                CallUseItem(i, Myself.ID, 0, 0, 0, 0);
                                hoiitem = true;
                            }
                            else
                            {
                                hasMap = true;
                                // A target on the current map is set up at once and overrides the
                                // index; if several match, the last slot scanned wins.
                                if (item.BTDMapID == Myself.MapID)
                                {
                                    CallSetUpNhiemVuData(item.BTDposX, item.BTDposY, item.BTDMapID);
                                    bestPathLen = 1;
                                    Myself.NhiemVuItemIndex = i;

                                }
                                else
                                {
                                    // Among remote targets the shortest path wins; ties keep the
                                    // earlier slot because the comparison is strict. Example:
                                    // paths of 5 then 2 entries leave bestPathLen 2 and the second
                                    // slot chosen.
                                    var path = CalculateBestPath(Myself.MapID, item.BTDMapID);
                                    if (path != null && path.Count < bestPathLen)
                                    {
                                        bestPathLen = path.Count;
                                        bestsrcpos = i;
                                        bestx = item.BTDposX;
                                        besty = item.BTDposY;
                                        bestMapID = item.BTDMapID;
                                    }
                                }
                            }
                        }
                    }
                    if (hasMap && !hoiitem)
                    {
                        // The best remote target is applied only when no index has been chosen
                        // yet, so a choice made on an earlier tick is kept.
                        if (Myself.NhiemVuItemIndex < 0 && bestsrcpos >= 0)
                        {
                            CallSetUpNhiemVuData(bestx, besty, bestMapID);
                            Myself.NhiemVuItemIndex = bestsrcpos;
                        }
                        // Continues only if the target is within 3 path entries or the character
                        // is in a city; otherwise CallPhuOrGoHome is issued again on every tick.
                        if ((bestPathLen <= 3 || IsInCity()) && Myself.NhiemVuItemIndex >= 0)
                        {
                            Myself.QuestStep = 1;
                        }
                        else
                        {
                            CallPhuOrGoHome(321, 263, 1);
                        }
                    }
                    // With no usable map, the character is sent home first and the routine and AI
                    // are switched off only once IsInCity is true.
                    if (!hasMap && !hoiitem)
                    {
                        if (!IsInCity())
                        {
                            CallPhuOrGoHome(321, 263, 1);
                        }
                        else
                        {
                            Myself.isDaoBTD = false;
                            IsAIEnabled = false;
                            GA.WriteUserLog(frmMain.langOutofTreasureMap, this);
                        }
                    }
                }
                // Step 1 waits in town until ForceHoiMau(false) reports success; outside a city it
                // is skipped.
                if (Myself.QuestStep == 1)
                {
                    if (IsInCity())
                    {
                        if (ForceHoiMau(false)) Myself.QuestStep += 1;
                    }
                    else Myself.QuestStep += 1;
                }
                if (Myself.QuestStep == 2)
                {
                    // With cboxBTDXaPhu set, DiXaPhu must return true before walking starts;
                    // GoToMyPos is called every tick until it returns true.
                    if (!Settings.cboxBTDXaPhu || DiXaPhu(Myself.NhiemVuMapID))
                    {
                        if (GoToMyPos(Myself.NhiemVuPosX, Myself.NhiemVuPosY, Myself.NhiemVuMapID)) Myself.QuestStep += 1;
                    }
                }
                // Step 3 uses actionFlag as a sub-state: 0 splits a stack in slots 0–29, 1 splits
                // a stack in slots 30–59, 2 finds the last occupied slot in each half, 3 checks
                // whether the halves are filled far enough.
                if (Myself.QuestStep == 3)
                {
                    int bestCount = 1, bestSlot = -1;
                    if (Myself.actionFlag == 0)
                    {
                        for (int i = 0; i < 30; i++)
                        {
                            var item = MyInventory.AllItems[i];
                            // Keeps the largest stack of 2 to 250 items and stops at the first
                            // stack reaching 20; the name test adds nothing, since bestCount >= 20
                            // already covers it. Example: stacks of 5, 30, 50 stop at 30, and the
                            // 50 is never seen.
                            if (item.ItemCount > 1 && item.ItemCount > bestCount && item.ItemCount <= 250)
                            {
                                bestCount = item.ItemCount;
                                bestSlot = i;
                                if ((item.ItemName.ToLower().Contains("đạo cụ trân thú") || item.ItemName.ToLower().Contains("dược phẩm") || item.ItemName.ToLower().Contains("thực phẩm")) && item.ItemCount >= 20 ||
                                    bestCount >= 20)
                                    break;
                            }
                        }
                        if (bestSlot < 0)
                        {
                            GA.WriteUserLog(frmMain.langNotFoundChiaNho2, this);
                            Myself.isDaoBTD = false;
                            IsAIEnabled = false;
                            return;
                        }
                        // Splits one unit per pass, up to the stack size, sleeping 100 ms each
                        // time, so 20 splits block the calling thread for about 2 s.
                        // Myself.EventString is polled: "PCTB" disables the routine, "KTPC"
                        // advances actionFlag and clears the string. If neither appears,
                        // actionFlag stays 0 and the search repeats next tick.
                        for (int i = 0; i < bestCount; i++)
                        {
                            CallSplitItemPacket(bestSlot, 1);
                            System.Threading.Thread.Sleep(100);
                            if (Myself.EventString == "PCTB")
                            {
                                GA.WriteUserLog(frmMain.langNotFoundChiaNho, this);
                                Myself.isDaoBTD = false;
                                IsAIEnabled = false;
                                break;
                            }
                            if (Myself.EventString == "KTPC")
                            {
                                Myself.actionFlag = 1;
                                ResetEventString();
                                break;
                            }
                        }
                    }
                    if (Myself.actionFlag == 1)
                    {
                        bestCount = 1; bestSlot = -1;
                        // Same split search over slots 30–59, but with no 250 upper limit; the
                        // test for item 20502009 is again covered by bestCount >= 20.
                        for (int i = 30; i < 60; i++)
                        {
                            var item = MyInventory.AllItems[i];
                            if (item.ItemCount > 1 && item.ItemCount > bestCount)
                            {
                                bestCount = item.ItemCount;
                                bestSlot = i;
                                if (item.ItemID == 20502009 && item.ItemCount >= 20 || bestCount >= 20)
                                    break;
                            }
                        }
                        if (bestSlot < 0)
                        {
                            GA.WriteUserLog(frmMain.langNotFoundChiaNho4, this);
                            Myself.isDaoBTD = false;
                            IsAIEnabled = false;
                            return;
                        }
                        for (int i = 0; i < bestCount; i++)
                        {
                            CallSplitItemPacket(bestSlot, 1);
                            System.Threading.Thread.Sleep(100);
                            if (Myself.EventString == "PCTB")
                            {
                                GA.WriteUserLog(frmMain.langNotFoundChiaNho3, this);
                                Myself.isDaoBTD = false;
                                IsAIEnabled = false;
                                break;
                            }
                            if (Myself.EventString == "KTPC")
                            {
                                Myself.actionFlag = 2;
                                ResetEventString();
                                break;
                            }
                        }
                    }
                    if (Myself.actionFlag == 2)
                    {
                        // Scans slots from 59 downward. The first occupied slot in 30–59 sets
                        // SlotNL, and i = 30 makes the scan continue at slot 29. The first
                        // occupied slot in 0–29 sets SlotDC and moves on to sub-state 3. If slots
                        // 0–29 are all empty, actionFlag stays 2.
                        if (Myself.SlotDC == 0 || Myself.SlotNL == 0)
                        {
                            for (int i = 59; i >= 0; i--)
                            {
                                var item = MyInventory.AllItems[i];
                                if (item.ItemID > 0)
                                {
                                    if (i < 30)
                                    {
                                        Myself.SlotDC = i;
                                        Myself.actionFlag = 3;
                                        break;
                                    }
                                    else
                                    {
                                        Myself.SlotNL = i;
                                        i = 30;
                                    }
                                }
                            }
                        }
                        else Myself.actionFlag = 3;
                    }
                    if (Myself.actionFlag == 3)
                    {
                        // Step 3 finishes only when the highest occupied slot is at least 49 in
                        // the upper half and at least 19 in the lower half. Example: SlotNL 52 and
                        // SlotDC 15 fails, so both are cleared and splitting restarts next tick.
                        if (Myself.SlotNL >= 49 && Myself.SlotDC >= 19)
                        {
                            Myself.actionFlag = 0;
                            Myself.QuestStep += 1;
                        }
                        else
                        {
                            Myself.SlotDC = 0;
                            Myself.SlotNL = 0;
                            Myself.actionFlag = 0;
                        }
                    }
                }
                // Step 4 branches on NhiemVuType: 1 or less uses the chosen map item each tick
                // without changing QuestStep; 7 or more must free slots through JoinMyItem; types
                // 2–6 jump to step 6, which then runs in this same tick.
                if (Myself.QuestStep == 4)
                {
                    if (Myself.NhiemVuType <= 1)
                    {
                        CallUseItem(Myself.NhiemVuItemIndex, Myself.ID, 0, 0, 0, 0);
                    }
                    else if (Myself.NhiemVuType >= 7)
                    {
                        bool ok1 = JoinMyItem(0, 9);
                        bool ok2 = JoinMyItem(1, 5);
                        // The slot demand falls as actionCounter grows: counter 0 asks for 9 and 5
                        // slots, counter 4 for 5 and 1, and these results replace the first pair.
                        // After that a warning is shown, the counter resets and actionFlag rises.
                        // Once actionFlag is 2 or more, JoinMyItem always returns false, so the
                        // step exits through actionFlag >= 3.
                        if (Myself.actionCounter <= 4)
                        {
                            ok1 = JoinMyItem(0, 9 - Myself.actionCounter);
                            ok2 = JoinMyItem(1, 5 - Myself.actionCounter);
                        }
                        else
                        {
                            GA.ShowBalloon(frmMain.langInventoryFull2, frmMain.langInventoryNotEnoughSpace, this);
                            GA.WriteUserLog(frmMain.langInventoryFull3, this);
                            Myself.actionCounter = 0;
                            Myself.actionFlag++;
                        }
                        Myself.actionCounter++;
                        if (ok1 && ok2 != false || Myself.actionFlag >= 3)
                        {
                            Myself.actionCounter = 0;
                            Myself.actionFlag = 0;
                            Myself.QuestStep += 1;
                        }
                    }
                    else
                        Myself.QuestStep = 6;
                }
                // Step 5 applies only to type 7. Monsters are scanned from the end of the list,
                // skipping invalid, dead or non-attackable ones, the character itself and the
                // active pet. The first one whose IsBossValue lies in one of the listed ranges, or
                // whose name contains the given text, is taken as the boss, and actionFlag is set
                // to 1.
                if (Myself.QuestStep == 5 && Myself.NhiemVuType == 7)
                {
                    if (MyQuai.AllQuai.Count > 0)
                    {
                        QuaiIndividual bestquai = null;
                        try
                        {
                            double bestdist = 50;
                            for (int i = MyQuai.AllQuai.Count - 1; i >= 0; i--)
                            {
                                QuaiIndividual quai = MyQuai.AllQuai[i];
                                bool ismypet = true;
                                // The active pet is excluded only when one is out; with no pet,
                                // ismypet stays false for every monster.
                                if (HasActivePet())
                                {
                                    if (quai.ID != MyPet.AllPets[MyPet.ActivePetIndex].ID)
                                        ismypet = false;
                                }
                                else
                                    ismypet = false;
                                if (quai.ID >= 0 && quai.HPPercent > 0 && quai.ID != Myself.ID && !ismypet && CanAttack(quai))
                                {
                                    double d = GA.CalculateDistance(Myself.PosX, Myself.PosY, quai.PosX, quai.PosY);
                                    if (d < bestdist) bestdist = d;
                                    if (quai.IsBossValue >= 3520 && quai.IsBossValue <= 3529 || quai.IsBossValue >= 31870 && quai.IsBossValue <= 31879 ||
                                        quai.IsBossValue >= 1870 && quai.IsBossValue <= 1879 || quai.IsBossValue >= 33520 && quai.IsBossValue <= 33529 ||
                                        quai.Name.Contains("hủ Kho "))
                                    {
                                        if (Myself.actionFlag < 1) Myself.NhiemVuQuaiID = quai.ID;
                                        Myself.actionFlag = 1;
                                        bestquai = quai;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception) { GA.WriteUserLog(frmMain.langErrorTreasureMapQuai, this); }
                        if (bestquai != null)
                        {
                            if (bestquai.ID >= 0)
                            {
                                CallXuongNgua();
                                CallSelectTarget(bestquai.ID);
                                // Attacks with the first skill, then tries the enabled skills in
                                // SkillPlayList order and stops after the first one PlayMySkill
                                // accepts; any exception is logged with its message.
                                CallAttackTarget(bestquai.ID, MySkills.AllSkills[0].ID, 0, 0, false, false);
                                if (Settings.SkillPlayList.Count > 0)
                                {
                                    try
                                    {
                                        for (int i = 0; i < Settings.SkillPlayList.Count; i++)
                                        {
                                            SkillPlayItem skill = Settings.SkillPlayList[i];
                                            if (skill.IsEnabled && Myself.CurrentTarget != null)
                                                if (PlayMySkill(skill, Myself.CurrentTarget.ID, false)) break;
                                        }
                                    }
                                    catch (Exception ex) { GA.WriteUserLog(frmMain.langCannotSkill + ex.Message, this); }
                                }
                                // A boss seen at 0 HP, or a boss that is no longer found after
                                // actionFlag was set to 1, counts as killed; the routine moves to
                                // looting after a 2-second pause.
                                if (bestquai.ID == Myself.NhiemVuQuaiID && bestquai.HPPercent <= 0)
                                {
                                    Myself.actionFlag = 2;
                                    System.Threading.Thread.Sleep(2000);
                                }
                            }
                        }
                        else
                            if (Myself.actionFlag == 1) { Myself.actionFlag = 2; System.Threading.Thread.Sleep(2000); }
                    }
                    else
                        if (Myself.actionFlag == 1) { Myself.actionFlag = 2; System.Threading.Thread.Sleep(2000); }
                    // Picks up drops of type 5000 with a nonzero BocID through NhatBoc on every
                    // tick; when none remain, it moves to step 7.
                    if (Myself.actionFlag == 2)
                    {
                        NewBoc bestboc = null;
                        if (MyBoc.AllBocs.Count > 0)
                        {
                            try
                            {
                                for (int i = MyBoc.AllBocs.Count - 1; i >= 0; i--)
                                {
                                    NewBoc boc = MyBoc.AllBocs[i];
                                    if (boc.BocType == 5000 && boc.BocID != 0)
                                    {
                                        bestboc = boc;
                                        break;
                                    }
                                }
                            }
                            catch (Exception) { GA.WriteUserLog(frmMain.langErrorFindingTreasurePath, this); }
                        }
                        if (bestboc != null)
                        {
                            NhatBoc(5000);
                        }
                        else
                        {
                            //hết boss, vòng về chỗ mở rương
                            Myself.actionFlag = 0;
                            Myself.QuestStep = 7;
                        }
                    }
                }
                // Step 6 closes one map: it returns to step 0, clears the target data and
                // sub-state, and logs the running btdCounter total.
                if (Myself.QuestStep == 6)
                {
                    Myself.QuestStep = 0;
                    CallResetNhiemVuData();
                    Myself.actionFlag = 0;
                    Myself.btdCounter += 1;
                    GA.WriteUserLog(frmMain.langCompleteXBTD, this, Myself.btdCounter);
                }
                if (Myself.QuestStep == 7)//đi mở rương
                {
                    // Inside the instance the character turns invisible and remounts when
                    // HorseType is -1, then walks to (48, 30) and counts item 20309009 with
                    // SearchItemIventory.
                    if (GA.IsInPhuBan(Myself.MapID, this))
                    {
                        if (Myself.HorseType == -1) { CallTangHinh(); Thread.Sleep(500); CallLenNgua(); }
                        if (GoToMyPos(48, 30, Myself.MapID))
                        {
                            int keyCount = 0;
                            SearchItemIventory(ref keyCount, 20309009, "chìa khóa");
                            // With 6 or more keys a balloon is shown on every tick. When
                            // cboxTNAlert is set, EventStamp holds the first alert time, the game
                            // window is raised and event.wav is played, with playback errors
                            // ignored. The routine waits 60000 ms before actionFlag becomes 1;
                            // without the alert it proceeds at once.
                            if (keyCount >= 6)
                            {
                                if (Settings.cboxTNAlert)
                                {
                                    if (Myself.EventStamp == 0) Myself.EventStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                    CallBringWindowUp(Target.MainWindowHandle);
                                    try
                                    {
                                        System.Media.SoundPlayer player = new System.Media.SoundPlayer("event.wav");
                                        player.Play();
                                    }
                                    catch (Exception) { }
                                }
                                GA.ShowBalloon(frmMain.langHaveEnoughKey, frmMain.langHave6Keys, this, 10000);
                                if (!Settings.cboxTNAlert || frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.EventStamp > 60000)
                                {
                                    Myself.EventStamp = 0;
                                    Myself.actionFlag = 1;
                                }
                            }
                            else Myself.actionFlag = 1;
                        }
                        // Once released, CallMoveFlashPos(53, 48) is sent on every tick while
                        // still inside the instance; leaving the instance with actionFlag 1 ends
                        // the map at step 6.
                        if (Myself.actionFlag == 1 && GA.IsInPhuBan(Myself.MapID, this))
                            CallMoveFlashPos(53, 48);
                    }
                    if (!GA.IsInPhuBan(Myself.MapID, this) && Myself.actionFlag == 1) Myself.QuestStep = 6;
                }
            }
            #endregion
        }
        /// <summary>
        /// Returns true as soon as needslot empty slots are found while walking from fromslot down
        /// to toslot, toslot itself excluded. Otherwise it merges single items of a repeated ID and
        /// returns false so the caller retries. A mode other than 0 or 1 leaves fromslot at -1, and
        /// it returns false without scanning. It does nothing while actionFlag is above 1.
        /// </summary>
        public bool JoinMyItem(int mode = 0, int needslot = 1)
        {
            #region
            int prevItem = -1, sameItem = -1, sameCount = 0, emptyCount = 0;
            int index = -1;
            int itemCount = 0;
            bool neednewindex = false;
            int fromslot = -1, toslot = -1;
            if (mode == 0) { fromslot = Myself.SlotNL; toslot = Myself.SlotDC; }
            else if (mode == 1) { fromslot = Myself.SlotDC; toslot = 0; }
            if (Myself.actionFlag <= 1)
            {
                for (int i = fromslot; i > toslot; i--)
                {
                    var item = MyInventory.AllItems[i];
                    if (item.ItemCount == 1)
                    {
                        // sameCount counts single items matching the previous single item, plus
                        // the first one; it is never reset, so matches need not be adjacent, and
                        // map and key IDs are excluded. Example: singles A, A, B, A, A give counts
                        // 1, 2 (B skipped), 3 at the last A, so sameItem becomes A.
                        if (item.ItemID == prevItem && item.ItemID != 30000000 && item.ItemID != 20309009 || prevItem == -1)
                        {
                            sameCount++;
                            if (sameCount == 3 && sameItem == -1)
                                sameItem = item.ItemID;
                        }
                        prevItem = item.ItemID;
                    }
                    // index is the merge destination: it follows each slot of sameItem seen after
                    // sameItem is set, and it freezes on the first such slot holding a stack
                    // larger than 1.
                    if (item.ItemID == sameItem)
                    {
                        if (!neednewindex) index = i;
                        if (item.ItemCount > 1) neednewindex = true;
                    }
                    if (item.ItemID == 0)
                    {
                        emptyCount++;
                        if (emptyCount >= needslot) return true;
                    }
                }
                // The second pass sends each single item of sameItem outside index to index, with
                // at most 5 joins per call.
                if (sameItem >= 0 && index >= 0)
                {
                    for (int i = fromslot; i > toslot; i--)
                    {
                        var item = MyInventory.AllItems[i];
                        if (item.ItemCount == 1 && item.ItemID == sameItem && i != index)
                        {
                            CallJoinItemPacket(i, index);
                            itemCount++;
                            if (itemCount >= 5) break;
                        }
                    }
                }
            }
            #endregion
            return false;
        }
        #endregion
		#endregion
	}
}
