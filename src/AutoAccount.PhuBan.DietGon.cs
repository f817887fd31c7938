/*
 * Runs one account through a repeatable group quest, one throttled pass per call of
 * NhiemVuDietGon. Outside the instance map it gathers the party at a spot that depends on the game
 * version and waits for a full party. It then talks to the quest NPC and hands in, accepts or
 * resets the quest based on the reply code left in Myself.PacketMsg, counting full-quest and
 * failed-accept replies to decide when to switch task or stop. Inside the map, role 2 from
 * IsPartyKeyInt walks a loaded list of path points, while role 1 attacks and buffs, and both react
 * to event codes in Myself.EventString or PacketMsg. Nothing is kept locally between passes:
 * counters such as actionFlag, talkCounter and fullQCounter in Myself and MyFlag act as step
 * markers that each pass reads and advances.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

using System.Management;
using System.Security.Cryptography;

using System.Net.NetworkInformation;

using System.Web;

namespace SydeDex
{
    /// <summary>
    /// Deriving from AllEnums lets the code name nested types such as CharStatuses and
    /// FightingModes without the AllEnums prefix, as the DDPL handler does.
    /// </summary>
    public partial class AutoAccount : AllEnums
    {



        /// <summary>
        /// Meant to be called repeatedly. Each call does at most one step of either the outside-map
        /// flow or the in-map flow, and it blocks the calling thread with Thread.Sleep for up to
        /// several seconds in places.
        /// </summary>
        public void NhiemVuDietGon()
        {
            bool isGamePlayScene = false;
            // The pass is skipped when HP is 0 or the player ID is not set yet, so nothing runs
            // while dead or before login data is loaded.
            if (Myself.HPPercent > 0 && Myself.ID > 0) isGamePlayScene = true;
            // Throttles to one pass per 500 ms of GlobalTimer. For example, calls at 0, 300 and
            // 600 ms run only at 0 and 600.
            if (isGamePlayScene && frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.DiPhuBanStamp >= 500)
            {
                // The stamp is taken before the work, so time spent sleeping inside this pass
                // counts toward the next 500 ms gap.
                Myself.DiPhuBanStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                // Outside-map branch: gathering and quest handling. The in-map check below is a
                // separate if, so both can run in one pass if MapID changes during this one.
                if (!GA.IsInPhuBan(Myself.MapID, this))
                {

                    // Defaults for the gathering spot, NPC id and task/option ids. The version
                    // checks below override them in order, so later matches win.
                    int TQDT_PosX = 133;
                    int TQDT_PosY = 260;
                    int TQDT_MapID = 1;
                    int NPC_TCDTK = 138;
                    int task_tqdt = 50100;
                    int task_tqdt_option = 1;
                    int task_tqdt_reset = 50100;
                    int task_tqdt_reset_option = 2;

                    // Example: VersionNum 3 with SubVersion 10 first gets NPC 110 here, then 39
                    // from the next check. SubVersion 12 gets 102 whatever VersionNum is.
                    if ((Target.VersionNum == 3 && Target.SubVersion != 2))
                    {
                        TQDT_PosX = 130;
                        TQDT_PosY = 260;
                        TQDT_MapID = 1;
                        NPC_TCDTK = 110;
                    }
                    if ((Target.VersionNum == 3 && Target.SubVersion == 10))
                    {
                        NPC_TCDTK = 39;
                    }
                    if ((Target.SubVersion == 12))
                    {
                        NPC_TCDTK = 102;
                    }
                    // Only the task ids change for version 356; the option numbers 1 and 2 stay as
                    // they are.
                    if ((GA.CheckGameVersion(Target.VersionNum) == 356))
                    {
                        task_tqdt = 891074;
                        task_tqdt_reset = 891074;
                    }
                    // Clears the run state from any previous dungeon run. This repeats every
                    // outside-map pass, so these flags are always fresh when the party enters.
                    Myself.indexPPcalc = false;
                    ResetEventString();
                    ResetPacketMsg();
                    Myself.actionFlag = 0;
                    Myself.DietGonFlag = 0;
                    Settings.cboxTheoSau = true;
                    Myself.NhiemVuFinish = false;
                    MyFlag.xonglinhQ1 = false;
                    Myself.PBxong1vong = false;
                    MyFlag.sotquaiQ1 = false;

                    // Empties the path list so the in-map branch reloads it and restarts from
                    // index 0.
                    if (Myself.InMapPathPoints.Count > 0)
                    {
                        Myself.InMapPathPoints.Clear();
                        Myself.InPathPointIndex = 0;
                    }

                    // The counter goes 0→1 (gather call) then 1→2 (reset to 0), so TrieuTapToMyPos
                    // fires on every other outside-map pass.
                    Myself.trieutapCounter += 1;
                    if (Myself.trieutapCounter == 1)
                    {
                        GA.TrieuTapToMyPos(this, TQDT_PosX, TQDT_PosY, TQDT_MapID, true);
                    }
                    else if (Myself.trieutapCounter >= 2)
                    {
                        Myself.trieutapCounter = 0;
                    }

                    // Everything below waits until GoToMyPos reports that the character is at the
                    // gathering spot; otherwise the pass ends here.
                    if (GoToMyPos(TQDT_PosX, TQDT_PosY, TQDT_MapID))
                    {
                        // Example: a setting of 6 waits for 5 other members.
                        int num_players = Settings.numQ12ChoPT - 1; //so nguoi trong doi - 1 de cho waitpartyfull
                        int lvl_waitpt = Settings.numPTLevel;

                        if (WaitPartyFull(num_players, lvl_waitpt))
                        {
                            // For role 2, unless auto-cancel is on, starts a 240000 ms (4 minute)
                            // timer the first time it gets here. nhanQstamp is cleared again on a
                            // full-quest reply and on entering the map.
                            if (IsPartyKeyInt() == 2 && !Settings.cboxTuHuyNV)
                            {
                                if (MyFlag.nhanQstamp == 0)
                                {
                                    MyFlag.nhanQstamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                }
                                // After 4 minutes the timer restarts. If cboxQ12AutoExtend is on,
                                // that option is switched off, the event is logged and the pass
                                // ends. If it is off, the pass simply continues.
                                if (MyFlag.nhanQstamp > 0 && frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.nhanQstamp >= 240000)
                                {
                                    MyFlag.nhanQstamp = 0;
                                    if (frmLogin.GAuto.Settings.cboxQ12AutoExtend)
                                    {
                                        GA.WriteUserLog(frmMain.langIgnoreQ4min, this);
                                        frmLogin.GAuto.Settings.cboxQ12AutoExtend = false;
                                        return;
                                    }
                                }
                            }

                            // Rebuilt from empty on every pass before the group gather.
                            MyFlag.NamePartyArray.Clear();

                            CallMoveTo(TQDT_PosX, TQDT_PosY);
                            GA.TrieuTapCaNhom(this, true, true);
                            // Talks to the NPC only if CheckMemberGPS passes, if this is role 1,
                            // or if a quest was finished less than 150000 ms (2.5 minutes) ago.
                            // Otherwise the warning branch at the end runs.
                            if (CheckMemberGPS(7, TQDT_PosX, TQDT_PosY, TQDT_MapID) || IsPartyKeyInt() == 1 || (MyFlag.xongQstamp > 0 && frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.xongQstamp <= 150000))
                            {
                                // talkCounter is set back to 0 at the end of this block whenever
                                // it is 1 or more, so the else branch only increments it before
                                // that reset.
                                if (Myself.talkCounter <= 2)
                                {
                                    int delay = 700;
                                    // Follow must be dropped before talking. If it is still
                                    // reported as on, the code waits 1 s, gathers again and waits
                                    // 3 s, blocking this thread for 4 s.
                                    CallRemovePartyFollow();
                                    if (Myself.IsPartyFollowed == 1)
                                    {
                                        Thread.Sleep(1000);
                                        GA.TrieuTapToMyPos(this, TQDT_PosX, TQDT_PosY, TQDT_MapID, true);
                                        Thread.Sleep(3000);
                                    }

                                    // The first talk opens the NPC dialog. The loop then polls
                                    // every 200 ms and gives up after about 2000 ms if
                                    // isQuestFrameShow stays 0.
                                    CallTalkNPC(0, 0, NPC_TCDTK, false, false);
                                    long stamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                    while (Myself.isQuestFrameShow == 0)
                                    {
                                        Thread.Sleep(200);
                                        if (frmLogin.GlobalTimer.ElapsedMilliseconds - stamp > 2000) break;
                                    }

                                    // Picks the task option. The NPC's reply is read from
                                    // Myself.PacketMsg after the 700 ms delay, so that value
                                    // depends on code that fills it in the meantime.
                                    CallTalkNPC(task_tqdt, task_tqdt_option, NPC_TCDTK, false, false);
                                    Thread.Sleep(delay);

                                    // On this reply the hand-in call is sent twice, 700 ms apart.
                                    // The code is then cleared so the NVTB check below cannot
                                    // match it, and the failed-accept count starts over.
                                    if (Myself.PacketMsg == "DGXQ")//da xong nv
                                    {
                                        CallTraNhiemVu();
                                        Thread.Sleep(delay);
                                        CallTraNhiemVu();
                                        ResetPacketMsg();
                                        MyFlag.hongQcounter = 0;
                                    }

                                    else
                                    {
                                        // Any other reply leads to an accept attempt, and its
                                        // result is checked as PacketMsg after another 700 ms.
                                        CallNhanNhiemVu();
                                        Thread.Sleep(delay);

                                        // The NVFQ reply is counted. The branch below acts only on
                                        // the sixth such reply, e.g. replies 1 to 5 just raise
                                        // fullQCounter and clear PacketMsg.
                                        if (Myself.PacketMsg == "NVFQ")
                                        {
                                            MyFlag.nhanQstamp = 0;
                                            MyFlag.fullQCounter++;
                                            if (MyFlag.fullQCounter >= 6)
                                            {
                                                MyFlag.fullQCounter = 0;
                                                Myself.IsQ1 = false;
                                                MyFlag.Q1UuTien = false;
                                                Thread.Sleep(1500);

                                                // The first time the count reaches 6, fullQStamp is
                                                // still 0, so the else branch switches task and
                                                // records the stamp. A second trip to 6 within
                                                // 300000 ms of that stamp runs the end-of-quest
                                                // action.
                                                if (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.fullQStamp <= 300000 && MyFlag.fullQStamp > 0) //neu nhan Q vv 5 phut
                                                {
                                                    GA.WriteUserLog(frmMain.langFullQ12, this);
                                                    // The combo text is matched either by a fragment or
                                                    // by an English word. Tests run in order and the
                                                    // first match wins; an option matching none only
                                                    // logs the full-quest message.
                                                    if (Settings.cboQ12Xong.Contains("ồi ch") || Settings.cboQ12Xong.Contains("Sit idle"))
                                                    {
                                                        GA.WriteUserLog(frmMain.langXongQ1, this);
                                                    }
                                                    else if (Settings.cboQ12Xong.Contains("áo độ") || Settings.cboQ12Xong.Contains("Alert"))
                                                    {
                                                        GA.WriteUserLog(frmMain.langXongQ1Alert1, this);
                                                        GA.ShowBalloon(frmMain.langFullQ12Content, frmMain.langXongQ1Alert2, this, 10000);
                                                        try
                                                        {
                                                            // Plays event.wav from the working directory.
                                                            // SoundPlayer.Play runs without waiting, and any
                                                            // exception from loading or playing, such as a
                                                            // missing file, is ignored.
                                                            System.Media.SoundPlayer player = new System.Media.SoundPlayer("event.wav");
                                                            player.Play();
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    else if (Settings.cboQ12Xong.Contains("át ga") || Settings.cboQ12Xong.Contains("Exit"))
                                                    {
                                                        GA.WriteUserLog(frmMain.langFulQ12ThoatGame, this);
                                                        // Sends party action code 9 with true and -1
                                                        // arguments. The code number is not interpreted
                                                        // here.
                                                        GA.PartyDoSomething(this, true, 9, -1, -1);
                                                    }
                                                    else if (Settings.cboQ12Xong.Contains("ắt m") || Settings.cboQ12Xong.Contains("Shutd"))
                                                    {
                                                        GA.WriteUserLog(frmMain.langFullQ12Shutdown, this);
                                                        // Calls Windows' shutdown command with /s (shut
                                                        // down), /f (force) and the /t delay given, in
                                                        // seconds.
                                                        Process.Start("shutdown", "/s /t 30 /f");
                                                    }
                                                    return;
                                                }
                                                else
                                                {
                                                    // Control.Invoke runs the task switch on the UI
                                                    // thread and waits for it, because NVQ2ToChau works
                                                    // with form state. DatLichFlag is set inside the
                                                    // same delegate, just before the switch.
                                                    frmMain.frmMainInstance.cboxIsQ2.Invoke((MethodInvoker)delegate
                                                    {
                                                        MyFlag.DatLichFlag = true;
                                                        frmMain.frmMainInstance.NVQ2ToChau(this);
                                                    });

                                                    MyFlag.fullQStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                                    GA.WriteUserLog(frmMain.langFullQ1ChangeQ2, this);
                                                }

                                                return;
                                            }
                                            // Below six replies the code is cleared so the same
                                            // reply is not counted twice on the next pass.
                                            ResetPacketMsg();
                                        }

                                        // A reset is only tried when no quest was finished in the
                                        // last 150000 ms. Inside, it runs only for role 2 and only
                                        // when xongQstamp is exactly 0.
                                        if (MyFlag.xongQstamp <= 0 || frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.xongQstamp > 150000) //neu xong Q khong > 2.5p
                                        {
                                            if (IsPartyKeyInt() != 1)
                                            {
                                                if (IsPartyKeyInt() == 2)
                                                {
                                                    if (MyFlag.xongQstamp == 0)
                                                    {
                                                        // Version 356 needs the dialog opened again, with a
                                                        // 500 ms pause, before the reset option is chosen.
                                                        if (GA.CheckGameVersion(Target.VersionNum) == 356)
                                                        {
                                                            CallTalkNPC(0, 0, NPC_TCDTK, false, false);
                                                            Thread.Sleep(500);
                                                        }
                                                        CallTalkNPC(task_tqdt_reset, task_tqdt_reset_option, NPC_TCDTK, false, false);
                                                    }
                                                }
                                            }
                                        }
                                        // Role 1 registers a name fragment with flag 1. SubVersion
                                        // 12 or VersionNum 4 uses a different fragment.
                                        if (IsPartyKeyInt() == 1)
                                        {
                                            string quandothong = "ân Đô Th";
                                            if (Target.SubVersion == 12 || Target.VersionNum == 4)
                                            {
                                                quandothong = "oly Spear Kni";
                                            }
                                            AddNPCNameToArray(quandothong, 1);
                                        }

                                    }

                                    // A failed-accept reply is counted. Counts 0 to 3 are raised
                                    // by one, so the fifth failure in a row (count 4) runs the
                                    // cancel and leave options and starts the count again.
                                    if (Myself.PacketMsg == "NVTB") //neu nhan nhiem vu bi loi 
                                    {
                                        if (MyFlag.hongQcounter >= 4)
                                        {
                                            if (Settings.cboxTuHuyNV)
                                            {
                                                // Cancels with the reset task id, which equals the
                                                // main task id in every version branch above.
                                                HuyNhiemVu(task_tqdt_reset);
                                            }

                                            if (Settings.cboxHongQPT)
                                            {
                                                CallLeavePT();
                                            }
                                            MyFlag.hongQcounter = 0;
                                        }

                                        else
                                        {
                                            MyFlag.hongQcounter += 1;
                                        }

                                        ResetPacketMsg();
                                    }

                                    // With no full-quest count pending, two party talk calls are
                                    // sent (main option with last argument 1, then reset option
                                    // with false and 0). Otherwise a single call with last
                                    // argument 2 is sent.
                                    if (MyFlag.fullQCounter == 0)
                                    {
                                        GA.PartyTalkNPC(this, NPC_TCDTK, task_tqdt, task_tqdt_option, true, 1);
                                        Myself.talkCounter += 1;
                                        GA.PartyTalkNPC(this, NPC_TCDTK, task_tqdt_reset, task_tqdt_reset_option, false, 0);
                                    }
                                    else
                                    {
                                        GA.PartyTalkNPC(this, NPC_TCDTK, task_tqdt, task_tqdt_option, true, 2);
                                    }
                                }

                                else
                                {
                                    Myself.talkCounter += 1;
                                }

                                if (Myself.talkCounter >= 1)
                                {
                                    Myself.talkCounter = 0;
                                }
                            }

                            //den pos q1 ma khong ai ket map
                            else
                            {
                                // Members were not all at the spot: follow is dropped, party
                                // action 4 is sent and a warning balloon is shown for 10 s.
                                CallRemovePartyFollow();
                                GA.PartyDoSomething(this, false, 4, -1, -1);
                                GA.ShowBalloon(frmMain.langQ1KetMap, frmMain.langQ1Warning, this, 10000);
                            }
                        }
                    }
                }

                // In-map branch. Clearing nhanQstamp and hongQcounter here means the 4-minute
                // timer and the failure count start fresh after each run.
                if (GA.IsInPhuBan(Myself.MapID, this))
                {
                    MyFlag.nhanQstamp = 0;
                    MyFlag.hongQcounter = 0;

                    if (IsPartyKeyInt() == 2)
                    {
                        // LoadPathPoint and CalcNearPoint are called on every pass for role 2.
                        // InPathPointIndex and the Arrived and Cleared flags of each point drive
                        // every step below.
                        LoadPathPoint(1120, "");
                        CalcNearPoint();

                    }
                    else if (IsPartyKeyInt() == 1)
                    {
                        // Role 1 does not follow the path. It only attacks (when enabled) with the
                        // 3000 argument and buffs with FuncNgaMySupport.
                        if (Settings.cboxDanhQuai)
                        {
                            AttackQuai(3000);
                        }
                        if (Settings.cboxNMBuff)
                        {
                            FuncNgaMySupport();
                        }
                    }

                    if (IsPartyKeyInt() == 2)
                    {
                        //quay choi linh nhay
                        if (Myself.InPathPointIndex >= 1)
                        {

                            // Past the first point, if within 20 of (60,13) according to
                            // GA.CalculateDistance, the character is sent back to path point 0 and
                            // the rest of the pass is skipped.
                            int targetX_ql = 60;
                            int targetY_ql = 13;
                            double distanceQL = GA.CalculateDistance(Myself.PosX, Myself.PosY, targetX_ql, targetY_ql);
                            if (distanceQL < 20)
                            {
                                CallMoveTo(Myself.InMapPathPoints[0].PosX, Myself.InMapPathPoints[0].PosY);
                                return;
                            }
                        }

                        #region Di BIEN GIA
                        // Any step below that is still busy sets di_bg. If none does, actionFlag
                        // and DietGonFlag are reset to 0 at the end of this region, so step
                        // counters only persist while a step stays active.
                        bool di_bg = false;

                        // This only applies while at least two points remain after the current
                        // one. With fewer than three points the test is false, so the index-0
                        // lookups below are never reached.
                        if (Myself.InPathPointIndex <= Myself.InMapPathPoints.Count - 3)
                        {

                            // Registers the name and sends PartyNoAttack with 1. Because di_bg
                            // stays false on these points, actionFlag is reset to 0 at the end of
                            // the region, so this repeats on every such pass.
                            if (Myself.actionFlag <= 1)
                            {
                                string quandothong = frmMain.langNguyTongQuanDoThong;

                                AddNPCNameToArray(quandothong, 1);
                                GA.PartyNoAttack(this, 1, quandothong);

                                Myself.actionFlag += 1;
                            }

                            if (Myself.InPathPointIndex == 0)
                            {
                                MyFlag.talkNPCStamp = 0;
                                // Not there yet: asks the party to follow with 30000. Version 3
                                // builds, except SubVersion 10, also send party action 13.
                                if (!Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived)//chua toi cho linh q1
                                {
                                    CallPartyFollowMe(30000);//cho leader

                                    if (Target.VersionNum == 3 && Target.SubVersion != 10)
                                    {
                                        GA.PartyDoSomething(this, true, 13, -1, -1);
                                    }
                                }
                                // Arrived but nobody following yet: party action 2 is sent with a
                                // 60000 argument.
                                if (Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived && Myself.IsPartyFollowed == 0)////toi roi nhung leader chua toi
                                {
                                    GA.PartyDoSomething(this, true, 2, -1, -1, 60000);
                                }
                            }
                        }

                        // Points 1, 2, 5, 6 and 7 share one pattern. Once the point is both
                        // Arrived and Cleared, the character moves to a fixed spot until
                        // GA.CalculateDistance gives 3 or less, then waits 1 s and clears
                        // DietGonFlag. DietGonFlag stays 1 while moving.
                        if (Myself.InPathPointIndex == 1)//didden nhapho
                        {
                            if (Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived && Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared)//toi nha roi
                            {
                                di_bg = true;
                                Myself.DietGonFlag = 1;
                                int x = 38; int y = 54;
                                double dist_bg = GA.CalculateDistance(Myself.PosX, Myself.PosY, x, y);
                                if (dist_bg > 3)
                                {
                                    CallMoveFlashPos(x, y);
                                }
                                else if (dist_bg <= 3)
                                {
                                    Thread.Sleep(1000);
                                    Myself.DietGonFlag = 0;
                                }
                            }
                        }

                        else if (Myself.InPathPointIndex == 2)//dien dam dien tan
                        {
                            if (Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived && Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared)//toi BT roi
                            {
                                di_bg = true;
                                Myself.DietGonFlag = 1;
                                int x = 22; int y = 86;
                                double dist_bg = GA.CalculateDistance(Myself.PosX, Myself.PosY, x, y);
                                if (dist_bg > 3)
                                {
                                    CallMoveFlashPos(x, y);
                                }
                                else if (dist_bg <= 3)
                                {
                                    Thread.Sleep(1000);
                                    Myself.DietGonFlag = 0;
                                }
                            }
                        }

                        else if (Myself.InPathPointIndex == 5)//weapon case
                        {
                            if (Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived && Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared)//toi nha roi
                            {
                                di_bg = true;
                                Myself.DietGonFlag = 1;
                                int x = 94; int y = 76;
                                double dist_bg = GA.CalculateDistance(Myself.PosX, Myself.PosY, x, y);
                                if (dist_bg > 3)
                                {
                                    CallMoveFlashPos(x, y);
                                }
                                else if (dist_bg <= 3)
                                {
                                    Thread.Sleep(1000);
                                    Myself.DietGonFlag = 0;
                                }
                            }
                        }

                        else if (Myself.InPathPointIndex == 6)//bung binh - DT
                        {
                            if (Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived && Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared)//toi nha roi
                            {
                                di_bg = true;
                                Myself.DietGonFlag = 1;
                                int x = 109; int y = 48;
                                double dist_bg = GA.CalculateDistance(Myself.PosX, Myself.PosY, x, y);
                                if (dist_bg > 3)
                                {
                                    CallMoveFlashPos(x, y);
                                }
                                else if (dist_bg <= 3)
                                {
                                    Thread.Sleep(1000);
                                    Myself.DietGonFlag = 0;
                                }
                            }
                        }

                        else if (Myself.InPathPointIndex == 7)//don thuong khanh
                        {
                            if (Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived && Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared)//toi nha roi
                            {
                                di_bg = true;
                                Myself.DietGonFlag = 1;
                                int x = 72; int y = 64;
                                double dist_bg = GA.CalculateDistance(Myself.PosX, Myself.PosY, x, y);
                                if (dist_bg > 3)
                                {
                                    CallMoveFlashPos(x, y);
                                }
                                else if (dist_bg <= 3)
                                {
                                    Thread.Sleep(1000);
                                    Myself.DietGonFlag = 0;
                                }
                            }
                        }

                        else if (Myself.InPathPointIndex == 8)//duong lac su
                        {
                            if (Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived && Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared)//toi nha roi
                            {
                                // If the flag set by the DXNTB event has not come, the run
                                // restarts. Index goes back to 0, every point loses Arrived and
                                // Cleared, and sotquaiQ1 blocks the PDBNN360 cutoff at the end of
                                // this method.
                                if (!MyFlag.xonglinhQ1)
                                {
                                    Myself.InPathPointIndex = 0;
                                    Myself.indexPPcalc = false;
                                    if (Myself.InMapPathPoints.Count > 0)
                                    {
                                        for (int ind = 0; ind < Myself.InMapPathPoints.Count; ind++)
                                        {
                                            Myself.InMapPathPoints[ind].Arrived = false;
                                            Myself.InMapPathPoints[ind].Cleared = false;
                                        }
                                    }
                                    MyFlag.sotquaiQ1 = true;
                                    if (GA.isVipMember())
                                    {
                                        GA.WriteUserLog("Sót quái Q1, quay lại tìm", this);
                                    }
                                    return;
                                }
                                else
                                {
                                    // Once DXNTB has been seen, this point uses the same
                                    // move-then-wait pattern, with a 1.5 s wait at (71,82).
                                    di_bg = true;
                                    Myself.DietGonFlag = 1;
                                    int x = 71; int y = 82;
                                    double dist_bg = GA.CalculateDistance(Myself.PosX, Myself.PosY, x, y);
                                    if (dist_bg > 3)
                                    {
                                        CallMoveFlashPos(x, y);
                                    }
                                    else if (dist_bg <= 3)
                                    {
                                        Thread.Sleep(1500);
                                        Myself.DietGonFlag = 0;
                                    }
                                }
                            }
                        }

                        //gan cuoi map
                        if (Myself.InPathPointIndex == Myself.InMapPathPoints.Count - 2 && Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived)
                        {
                            int teleX = 80; int teleY = 88;

                            di_bg = true;
                            Myself.DietGonFlag = 1;
                            // Party action 14 is sent on every pass while this point is active.
                            GA.PartyDoSomething(this, true, 14, -1, -1);

                            if (Myself.actionFlag <= 1)
                            {
                                //bot danh
                                if (Myself.IsPartyFollowed == 1)
                                {
                                    CallRemovePartyFollow();
                                }

                                MyQuai.noAttackArray.Clear();
                                GA.PartyNoAttack(this, 0, "");

                                //bot talk
                                Myself.actionFlag += 1;
                            }

                            if (Myself.actionFlag == 2 || Myself.actionFlag == 3)
                            {
                                string quandothong = frmMain.langNguyTongQuanPhoDoThong;
                                AddNPCNameToArray(quandothong, 1);
                                GA.PartyNoAttack(this, 1, quandothong);

                                Myself.actionFlag += 1;
                            }

                            // While not finished, SearchQuai is asked for the named target. When
                            // it finds one and MyFlag.nearestQuaiDistance is at most move_sot (20,
                            // or 0 on VersionNum 3 SubVersion 2), the party is gathered at (43,91)
                            // and this character heads for (80,88).
                            if (!Myself.NhiemVuFinish)
                            {
                                string quandothong = frmMain.langNguyTongQuanDoThong;
                                // Đếm quái Đô Thống
                                int soDoThong = 0;
                                SearchQuai(ref soDoThong, quandothong);
                                int move_sot = 20;
                                if (Target.VersionNum == 3 && Target.SubVersion == 2)
                                {
                                    move_sot = 0;
                                }
                                if (soDoThong > 0 && MyFlag.nearestQuaiDistance <= move_sot)
                                {
                                    GA.TrieuTapToMyPos(this, 43, 91, Myself.MapID, false);
                                    double distanceIN = GA.CalculateDistance(Myself.PosX, Myself.PosY, teleX, teleY);
                                    if (distanceIN > 3)
                                    {
                                        // In action status 7, attack calls with skill 34 and then
                                        // the id from GetKhinhCongID are sent before moving. This
                                        // pair appears at every dash in this method.
                                        if (Myself.ActionStatus == 7 && !Myself.NhiemVuFinish)
                                        {
                                            CallAttackTarget(-1, 34);
                                            CallAttackTarget(-1, GetKhinhCongID());
                                            Thread.Sleep(200);
                                        }
                                        CallMoveFlashPos(teleX, teleY);
                                    }
                                }
                            }

                            // On DDQDT the character closes to within 2 of (80,88), with GOGOGO
                            // status while moving, then goes IDLE and allows attacks again. Event
                            // strings are not cleared here, so the DDQDT handler further below
                            // also runs in this pass.
                            if (Myself.EventString == "DDQDT" || Myself.PacketMsg == "DDQDT") //quai dao thong bien mat
                            {
                                Myself.NhiemVuFinish = true;
                                GA.TrieuTapToMyPos(this, 43, 91, Myself.MapID, false);
                                double DDQDT_kc = GA.CalculateDistance(Myself.PosX, Myself.PosY, teleX, teleY);
                                if (DDQDT_kc > 2)
                                {
                                    if (Myself.ActionStatus == 7)
                                    {
                                        CallAttackTarget(-1, 34);
                                        CallAttackTarget(-1, GetKhinhCongID());
                                        Thread.Sleep(200);
                                    }
                                    Myself.Status = AllEnums.CharStatuses.GOGOGO;
                                    CallMoveFlashPos(teleX, teleY);
                                }
                                else
                                {
                                    Myself.Status = AllEnums.CharStatuses.IDLE;
                                    MyQuai.noAttackArray.Clear();
                                    GA.PartyNoAttack(this, 0, "");


                                }
                                //danh pet + hao sat hiep================================
                                if (MyFlag.SaveFightMode == null)
                                {
                                    GA.PartyDoSomething(this, true, 20, 14, -1);
                                }
                            }

                            //dvt- tele - danh quai
                            if (Settings.cboxDanhQuai)
                            {
                                AttackQuai(3000);
                            }

                            //tang ngam
                            if (Settings.cboxNMBuff)
                            {
                                FuncNgaMySupport();
                            }

                            // Here the event and packet codes are cleared, which stops the general
                            // DDPL handler below from running again in this pass. The current
                            // point is marked Cleared, and the second name is searched and
                            // attacked if found.
                            if (Myself.EventString == "DDPL" || Myself.PacketMsg == "DDPL") // quai dao thong phai len
                            {
                                Myself.DietGonFlag = 0;
                                MyQuai.noAttackArray.Clear();
                                GA.PartyNoAttack(this, 0, "");
                                GA.TrieuTapToMyPos(this, 67, 81, Myself.MapID, true);
                                ResetEventString();
                                ResetPacketMsg();
                                Myself.actionFlag = 0;
                                Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared = true;
                                string quandothong = frmMain.langNguyTongQuanPhoDoThong;
                                int soPhoDoThong = 0;
                                SearchQuai(ref soPhoDoThong, quandothong);
                                if (soPhoDoThong > 0 && Settings.cboxDanhQuai)
                                {
                                    if (Myself.Status == CharStatuses.GOGOGO)
                                    {
                                        Myself.Status = CharStatuses.IDLE;
                                    }
                                    if (Myself.IsPartyFollowed == 1)
                                    {
                                        CallRemovePartyFollow();
                                    }
                                    AttackQuai(3000);
                                }

                                // mo boss - pet + hao sat hiep cho thu linh
                                GA.PartyDoSomething(this, true, 2, -1, -1);
                                //danh pet + hao sat hiep================================
                                if (MyFlag.SaveFightMode != null)
                                {
                                    GA.PartyDoSomething(this, true, 21, 30, -1);
                                }
                            }
                        }

                        // Last point. Before arrival, the character only attacks the second name
                        // if SearchQuai finds it. After arrival, actionFlag up to 3 is raised to 4
                        // while attacks are allowed again.
                        if (Myself.InPathPointIndex == Myself.InMapPathPoints.Count - 1) //gan cuoi map
                        {
                            if (!Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived)
                            {
                                string quandothong = frmMain.langNguyTongQuanPhoDoThong;
                                int soPhoDoThong = 0;
                                SearchQuai(ref soPhoDoThong, quandothong);
                                if (soPhoDoThong > 0)
                                {
                                    di_bg = true;
                                    Myself.DietGonFlag = 1;

                                    if (Settings.cboxDanhQuai)
                                    {
                                        if (Myself.Status == AllEnums.CharStatuses.GOGOGO)
                                        {
                                            Myself.Status = AllEnums.CharStatuses.IDLE;
                                        }
                                        if (Myself.IsPartyFollowed == 1)
                                        {
                                            CallRemovePartyFollow();
                                        }
                                        AttackQuai(3000);
                                    }


                                }


                            }
                            if (Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived)
                            {
                                di_bg = true;
                                Myself.DietGonFlag = 1;

                                //bot danh
                                if (Myself.actionFlag <= 3)
                                {
                                    if (Myself.IsPartyFollowed == 1)
                                    {
                                        // This branch uses CallRemovePartyFollowSafe, not
                                        // CallRemovePartyFollow.
                                        CallRemovePartyFollowSafe();
                                    }

                                    MyQuai.noAttackArray.Clear();
                                    GA.PartyNoAttack(this, 0, "");

                                    //bot talk
                                    Myself.actionFlag += 1;
                                }

                                //dvt- danh quai
                                if (Settings.cboxDanhQuai)
                                {
                                    AttackQuai(3000);
                                }

                                //tang ngam
                                if (Settings.cboxNMBuff)
                                {
                                    FuncNgaMySupport();
                                }

                                //xong bien gia
                                if (Myself.EventString == "TDDD" || Myself.PacketMsg == "TDDD")
                                {
                                    if (Myself.actionFlag == 4)
                                    {
                                        //bot tang ngam
                                        GA.PartyDoSomething(this, true, 2, -1, -1);

                                        Thread.Sleep(5000);

                                        GA.PartyDoSomething(this, true, 1, -1, -1);

                                        if (Myself.IsPartyFollowed == 0)
                                        {
                                            CallPartyFollowMe(5000);
                                        }

                                        Myself.TargetX = 0;
                                        Myself.TargetY = 0;

                                        Myself.actionFlag += 1;

                                        Settings.cboxTheoSau = true;
                                    }

                                    if (Myself.actionFlag <= 5)
                                    {
                                        int tele_x = 38;
                                        int tele_y = 70;
                                        double distRA = GA.CalculateDistance(Myself.PosX, Myself.PosY, tele_x, tele_y);
                                        if (distRA > 3)
                                        {
                                            CallMoveFlashPos(tele_x, tele_y);
                                        }
                                        else if (distRA <= 3)
                                        {
                                            Myself.actionFlag += 1;
                                        }
                                    }

                                    if (Myself.actionFlag == 6)
                                    {
                                        int tele_x = 29;
                                        int tele_y = 35;
                                        double distRA = GA.CalculateDistance(Myself.PosX, Myself.PosY, tele_x, tele_y);
                                        if (distRA > 3)
                                        {
                                            CallMoveFlashPos(tele_x, tele_y);
                                        }
                                        else if (distRA <= 3)
                                        {
                                            Myself.actionFlag += 1;
                                        }
                                    }

                                    if (Myself.actionFlag >= 7)
                                    {
                                        CallMoveFlashPos(30, 12);
                                    }
                                }
                            }
                        }

                        // No step claimed this pass, so step state starts from zero next time.
                        if (!di_bg)
                        {
                            Myself.actionFlag = 0;
                            Myself.DietGonFlag = 0;
                        }
                        #endregion
                    }

                    // DXNTB sets the flag that point 8 checks. For role 2, an index below Count-4
                    // jumps to Count-4, and that point is marked Cleared. For example, with 12
                    // points index 3 becomes 8.
                    if (Myself.EventString == "DXNTB" || Myself.PacketMsg == "DXNTB") //lac su xuat hien
                    {
                        MyFlag.xonglinhQ1 = true;

                        if (IsPartyKeyInt() == 2 && Myself.InPathPointIndex < Myself.InMapPathPoints.Count - 4)
                        {
                            Myself.InPathPointIndex = Myself.InMapPathPoints.Count - 4;
                            Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared = true;
                        }

                        if (IsPartyKeyInt() == 1)
                        {
                            MyQuai.noAttackArray.Clear();
                        }

                        ResetEventString();
                        ResetPacketMsg();
                    }

                    //bot danh
                    bool gandich = false;
                    // Role 1 treats the fight as done when it has a target at 15% HP or less
                    // within 10 of (62,84), attacks are not blocked, and the quest is not yet
                    // finished.
                    if (IsPartyKeyInt() == 1 && MyQuai.noAttackArray.Count == 0 && !Myself.NhiemVuFinish)
                    {
                        double distanceLV = GA.CalculateDistance(Myself.PosX, Myself.PosY, 62, 84);
                        if (distanceLV < 10)
                        {
                            if ((MyQuai.TargetHPPercent <= 15 && Myself.HasTarget) || (MyQuai.TargetHPPercent == 0 && Myself.HasTarget))
                            {
                                gandich = true;
                            }
                        }
                    }

                    // Entering this handler saves the current fight mode into SaveFightMode and
                    // switches to DANHGOMQUAI, but only if nothing is saved yet (SaveFightMode
                    // is null). The DDPL handler below restores it and clears SaveFightMode.
                    if (Myself.EventString == "DDQDT" || Myself.PacketMsg == "DDQDT" || gandich)
                    {
                        Myself.NhiemVuFinish = true;
                        MyFlag.nodelayAction = frmLogin.GlobalTimer.ElapsedMilliseconds;

                        if (MyFlag.SaveFightMode == null)
                        {
                            MyFlag.SaveFightMode = Settings.FightMode;
                            Settings.FightMode = FightingModes.DANHGOMQUAI;
                        }
                        int teleX = 80; int teleY = 88;
                        // Role 1 goes to (43,91) instead of (80,88) when the bridge option is
                        // chosen, and cboxTheoSau is turned off for it.
                        if (IsPartyKeyInt() == 1 && Settings.cboQ1Cau.Contains(frmMain.langQ1Bridge))
                        {
                            teleX = 43; teleY = 91;
                            Settings.cboxTheoSau = false;
                        }

                        // On arrival the event codes are cleared, so this handler stops firing.
                        // Until then each pass dashes again and keeps GOGOGO status.
                        if (GoToMyPos(teleX, teleY, Myself.MapID))
                        {
                            Myself.Status = AllEnums.CharStatuses.IDLE;
                            ResetEventString();
                            ResetPacketMsg();
                        }
                        else
                        {
                            if (Myself.ActionStatus == 7)
                            {
                                CallAttackTarget(-1, 34);
                                CallAttackTarget(-1, GetKhinhCongID());
                                Thread.Sleep(200);
                            }
                            Myself.Status = AllEnums.CharStatuses.GOGOGO;
                        }

                        GA.TrieuTapToMyPos(this, 43, 91, Myself.MapID, false); // tapchung khi dao thong mat tich
                        Myself.DietGonFlag = 1;

                        if (IsPartyKeyInt() == 2)
                        {
                            CallMoveFlashPos(80, 88);
                        }
                    }

                    // General cleanup when DDPL is still set. Attacks are allowed again, the group
                    // is gathered and step state is reset. The current point is marked Cleared
                    // only when the index is above 0, and a saved fight mode is restored.
                    if (Myself.EventString == "DDPL" || Myself.PacketMsg == "DDPL")
                    {
                        Myself.DietGonFlag = 0;
                        MyQuai.noAttackArray.Clear();
                        GA.PartyNoAttack(this, 0, "");
                        GA.TrieuTapCaNhom(this, true, true);
                        ResetEventString();
                        ResetPacketMsg();
                        Myself.actionFlag = 0;
                        if (Myself.InPathPointIndex > 0)
                        {
                            Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared = true;
                        }

                        Settings.cboxTheoSau = true;

                        GA.PartyDoSomething(this, true, 2, -1, -1);
                        if (MyFlag.SaveFightMode != null)
                        {
                            Settings.FightMode = MyFlag.SaveFightMode.Value;
                            MyFlag.SaveFightMode = null;
                        }
                    }

                    // Runs only while actionFlag is 4 or less. For role 2 at the last point, the
                    // TDDD branch above has already raised it to at least 5, so this block is
                    // skipped there. The 5 s wait applies only to role 2.
                    if (Myself.EventString == "TDDD" || Myself.PacketMsg == "TDDD")
                    {
                        if (Myself.actionFlag <= 4)
                        {
                            GA.PartyDoSomething(this, true, 2, -1, -1);

                            if (IsPartyKeyInt() == 2)
                            {
                                Thread.Sleep(5000);
                            }

                            GA.PartyDoSomething(this, true, 1, -1, -1);

                            if (Myself.IsPartyFollowed == 0)
                            {
                                CallPartyFollowMe(5000);
                            }

                            Myself.TargetX = 0;
                            Myself.TargetY = 0;

                            CallMoveFlashPos(30, 12);

                            Settings.cboxTheoSau = true;
                        }
                    }

                    if (IsPartyKeyInt() == 2)
                    {
                        #region pdb nghenhi 360
                        // For SubVersion 4 with EnableQ12 at 0, no point past index 0, no DXNTB
                        // restart, a Cleared current point and none of the member or priority
                        // flags, IsQ1 is turned off and a balloon is shown instead of running
                        // PhuBanDacBiet.
                        bool PDBNN360 = true;
                        if ((Target.SubVersion == 4) && (frmLogin.GAuto.Settings.EnableQ12 == 0) && (Myself.InPathPointIndex < 1) && !MyFlag.sotquaiQ1 && Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared && !GA.isVipMember() && !GA.IsCTVMember() && !MyFlag.Q1UuTien)
                        {
                            Myself.IsQ1 = false;
                            GA.ShowBalloon("Tính năng tự động tắt\nĐến tọa độ (29,53) để mở lại", frmMain.langCharacter, this, 3000);
                            PDBNN360 = false;
                        }
                        // PhuBanDacBiet runs with -1 and the current index only when no move step
                        // has set DietGonFlag this pass.
                        if (PDBNN360 && Myself.DietGonFlag == 0)
                        {
                            PhuBanDacBiet(-1, Myself.InPathPointIndex);
                        }
                        #endregion
                    }

                }

            }
        }
    }
}
