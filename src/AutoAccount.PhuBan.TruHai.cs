/*
 * Runs one step of a repeating party quest for a single account; NhiemVuTruHai is meant to be
 * called again and again, and keeps its progress between calls in fields of Myself and MyFlag
 * rather than in locals. Outside the instance map it clears that progress, walks to a fixed
 * gathering point, waits for enough party members and talks to NPCs to hand in or take the quest,
 * reacting to short reply codes left in Myself.PacketMsg. Inside the instance, when the party key
 * is 2, it loads a path-point route, lures and attacks along it, watches event codes that switch
 * on the boss phase, and scans MyQuai.AllQuai to choose between fighting, rerouting or moving on.
 * Settings.PTYeu selects a three-pass route sequence for the first pass instead of the single
 * route. Many steps block the calling thread with Thread.Sleep, and the one main-form change goes
 * through Invoke.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;





namespace SydeDex
{
    /// <summary>
    /// Holds one account's state objects and the quest routine that works on them; names such as
    /// CharStatuses come through the AllEnums base.
    /// </summary>
    public partial class AutoAccount:AllEnums
    {

        /// <summary>
        /// Each account owns its own state objects, created with the instance; the routine reads
        /// and writes them on every call, so they carry progress from one call to the next.
        /// </summary>
        public TargetProcess Target = new TargetProcess();
        public MyFlagClass MyFlag = new MyFlagClass();
        public AutoSettings Settings = new AutoSettings();
		/// <summary>
		/// Myself carries the character's live values (HP, ID, map, position, horse) together with
		/// the routine's progress flags such as TruHaiFlag, actionFlag, PBxong1vong, NhiemVuFinish,
		/// PBEnding and InPathPointIndex.
		/// </summary>
		public MainPlayerClass Myself = new MainPlayerClass();
		public PetClass MyPet = new PetClass();
		/// <summary>
		/// MyParty is read here only for PartyNumbers, which lets a character whose party key is
		/// not 2 move straight into the fight phase.
		/// </summary>
		public PartyClass MyParty = new PartyClass();
        /// <summary>
        /// MyQuai supplies AllQuai for the monster scans, TargetHPPercent for the action-3 trigger
        /// and noAttackArray, which is cleared once the boss phase starts.
        /// </summary>
        public QuaiClass MyQuai = new QuaiClass();
        /// <summary>The bags and gathering nodes in sight.</summary>
        public BocClass MyBoc = new BocClass();
        /// <summary>The character's skills.</summary>
        public SkillClass MySkills = new SkillClass();
        /// <summary>The NPCs of the Minh Phong Phong quest, filled on its first call.</summary>
        public System.Collections.Generic.List<NPCNhiemVuClass> NPCNhiemVu = new System.Collections.Generic.List<NPCNhiemVuClass>();
        /// <summary>The account's script runner.</summary>
        public GScriptRunner ScriptEngine = new GScriptRunner();
        private int thocbocFlag;
        private int tempBocShowID;

        /// <summary>
        /// Returns early at many points; the next call resumes from whatever flags and stamps were
        /// left behind, so every early return must leave state that a later call can continue from.
        /// </summary>
        public void NhiemVuTruHai()
        {

            bool isGamePlayScene = false;


            // Nothing runs while the character is dead or has no ID yet: HP 0 or ID 0 leaves
            // isGamePlayScene false and the call does nothing.
            if (Myself.HPPercent > 0 && Myself.ID > 0)
            {
                isGamePlayScene = true;
            }

            if (isGamePlayScene == true)
            {


                // Throttles the routine to one accepted call per 500 ms; for example, stamp 10,000
                // and timer 10,300 gives 300 < 500, so the call returns at once and the stamp
                // stays at 10,000. The stamp only moves when a call gets through.
                if (frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.DiPhuBanStamp < 500)
                {
                    return;
                }
                else
                {
                    Myself.DiPhuBanStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;

                }



                // Name fragments matched with Contains against monster names: strGiaHung selects
                // the ordinary mobs counted as foundMob, strUngVuong the monster counted as
                // foundBoss, which stays in the no-attack list until the boss phase begins.
                string strGiaHung = "ã Hùn";
                string strUngVuong = "ng Vươ";
                // Builds with SubVersion 12 or VersionNum 4 use the alternate pair of fragments;
                // every other build keeps the first pair.
                if (Target.SubVersion == 12 || Target.VersionNum == 4)
                {
                    strGiaHung = "ild Bear";
                    strUngVuong = "ed Bear Kin";
                }

                // Outside the instance map: gather the party, then take or hand in the quest.
                if (GA.IsInPhuBan(Myself.MapID, this) == false)
                {




                    // Gathering point and map, the quest giver's NPC id, and the task and option
                    // ids: taskQ2/taskQ2Option are used for taking or returning the quest and
                    // taskQ2Reset/taskQ2ResetOption for the follow-up talk.
                    int posQ2X = 353;
                    int posQ2Y = 203;
                    int mapQ2ID = 1;
                    int npcQ2ID = 33;
                    int taskQ2 = 50101;
                    int taskQ2Option = 1;
                    int taskQ2Reset = 50101;
                    int taskQ2ResetOption = 2;

                    // Version-specific values: VersionNum 3 with any SubVersion other than 2
                    // shifts the point to (351,204), and VersionNum 3 SubVersion 10 also switches
                    // to NPC 28, so that build gets both changes.
                    if (Target.VersionNum == 3 && Target.SubVersion != 2)
                    {
                        posQ2X = 351;
                        posQ2Y = 204;
                    }

                    if (Target.VersionNum == 3 && Target.SubVersion == 10)
                    {
                        npcQ2ID = 28;
                    }



                    // Being outside the instance means any earlier run is over, so every per-run
                    // flag and counter is cleared here; the next entry into the instance then
                    // starts from TruHaiFlag 0 and actionFlag 0 with no boss phase.
                    Myself.indexPPcalc = false;

                    Myself.TruHaiFlag = 0;
                    ResetEventString();
                    ResetPacketMsg();

                    Myself.TruHaiFlag = 0;
                    Myself.actionFlag = 0;
                    Myself.NhiemVuFinish = false;
                    Myself.PBEnding = false;
                    Myself.PBxong1vong = false;
                    Myself.NhiemVuCounter = 0;


                    MyFlag.truhaiFoundBoss = 0;
                    MyFlag.dosomethingCounter = 0;
                    MyFlag.Q2_ppCounter = 0;


                    {
                        // Drops the previous run's route so the route handling inside the instance
                        // starts from an empty point list and index 0.
                        if (Myself.InMapPathPoints.Count > 0)
                        {
                            Myself.InMapPathPoints.Clear();
                            Myself.InPathPointIndex = 0;
                        }
                    }

                    // trieutapCounter cycles 1, 2, 3→0, so the summon to the gathering point is
                    // sent once every three calls that reach here: 0→1 summons, 1→2 does nothing,
                    // 2→3 is reset to 0, and the next call summons again.
                    Myself.trieutapCounter++;
                    if (Myself.trieutapCounter == 1)
                    {
                        GA.TrieuTapToMyPos(this, posQ2X, posQ2Y, mapQ2ID, true);

                    }
                    else if (Myself.trieutapCounter >= 3)
                    {
                        Myself.trieutapCounter = 0;

                    }

                    // The rest runs only once GoToMyPos reports the character at the gathering
                    // point; until then each call just keeps walking.
                    if (GoToMyPos(posQ2X, posQ2Y, mapQ2ID) == true)
                    {
                        // membernum leaves out the character itself: numQ12ChoPT 6 means waiting
                        // for 5 other members who are at least level numPTLevel.
                        int membernum = Settings.numQ12ChoPT - 1;
                        int level = Settings.numPTLevel;

                        if (WaitPartyFull(membernum, level) == true)
                        {
                            // With party key 2 and self-cancel off, nhanQstamp marks the first
                            // call that found a full party. After 240,000 ms without a reset (a
                            // full-quest or out-of-token reply, or entering the instance, sets it
                            // back to 0), the global auto-extend option is switched off and the
                            // call ends; if auto-extend is already off, only the stamp restarts.
                            if (IsPartyKeyInt() == 2 && Settings.cboxTuHuyNV == false)
                            {
                                if (MyFlag.nhanQstamp == 0)
                                {
                                    MyFlag.nhanQstamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                }
                                if (MyFlag.nhanQstamp > 0)
                                {
                                    if (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.nhanQstamp >= 240000)//id tu tang sang di qua lau
                                    {
                                        MyFlag.nhanQstamp = 0;//sang se xu ly
                                        if (frmLogin.GAuto.Settings.cboxQ12AutoExtend == true)
                                        {
                                            GA.WriteUserLog(frmMain.langQ2Over4min, this);
                                            frmLogin.GAuto.Settings.cboxQ12AutoExtend = false;

                                            return;
                                        }
                                    }

                                }
                            }

                            // NamePartyArray is emptied and the character steps onto the exact
                            // point before the whole party is summoned, so the member position
                            // check below sees the regrouped party.
                            MyFlag.NamePartyArray.Clear();
                            CallMoveTo(posQ2X, posQ2Y);


                            GA.TrieuTapCaNhom(this, true, true);


                            // NPC talk goes ahead when CheckMemberGPS(7, ...) succeeds, when the
                            // party key is 1, or within 150,000 ms of xongQstamp; otherwise only
                            // the stuck-map balloon is shown and the next call tries again.
                            if (CheckMemberGPS(7, posQ2X, posQ2Y, mapQ2ID, -1) == true || IsPartyKeyInt() == 1 || (MyFlag.xongQstamp > 0 && (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.xongQstamp <= 150000)))
                            {
                                int delayTaoDo = 700;

                                // talkCounter is set back to 0 at the end of this block whenever
                                // it reaches 1, so each pass normally arrives here with it at 0.
                                if (Myself.talkCounter<=2)
                                {




                                    // Follow is removed so the character stays at the NPC. The
                                    // first talk with ids 0,0 opens the dialog, then
                                    // isQuestFrameShow is polled every 200 ms for up to about
                                    // 2,000 ms; on timeout the routine carries on anyway.
                                    CallRemovePartyFollow();
                                    CallTalkNPC(0, 0, npcQ2ID, false, false);

                                    long stampQuestFrameShow =frmLogin.GlobalTimer.ElapsedMilliseconds;
                                    while (Myself.isQuestFrameShow==0)
                                    {
                                        System.Threading.Thread.Sleep(200);
                                        if ((frmLogin.GlobalTimer.ElapsedMilliseconds - stampQuestFrameShow)>2000)
                                        {
                                            break;
                                        }
                                    }


                                    // Second talk picks taskQ2/taskQ2Option. After delayTaoDo the
                                    // reply code in PacketMsg decides the path: DGXQ leads to the
                                    // hand-in, anything else to taking the quest.
                                    CallTalkNPC(taskQ2, taskQ2Option, npcQ2ID, false, false);


                                    System.Threading.Thread.Sleep(delayTaoDo);

                                    // On DGXQ the hand-in call is sent twice, 700 ms apart, then
                                    // the reply is cleared so it is not read again, and the
                                    // failure counter hongQcounter starts over.
                                    if (Myself.PacketMsg == "DGXQ")
                                    {
                                        CallTraNhiemVu();

                                        System.Threading.Thread.Sleep(delayTaoDo);
                                        CallTraNhiemVu();
                                        ResetPacketMsg();

                                        MyFlag.hongQcounter = 0;
                                       
                                    }
                                    else
                                    {

                                        // Takes the quest; the reply read 700 ms later tells
                                        // whether the daily limit or the tokens have run out.
                                        CallNhanNhiemVu();


                                        System.Threading.Thread.Sleep(delayTaoDo);
                                        // NVFQ and CDDLB both count toward fullQCounter, and the
                                        // 4-minute party wait restarts. The first five such
                                        // replies only clear the message; the sixth ends this
                                        // quest mode.
                                        if (Myself.PacketMsg == "NVFQ" || Myself.PacketMsg == "CDDLB")
                                        {

                                            MyFlag.nhanQstamp = 0;






                                            MyFlag.fullQCounter++;

                                            // On the sixth reply the counter, IsQ2 and Q2UuTien
                                            // are all cleared, so the routine stops treating this
                                            // quest as active whichever way it ends below.
                                            if (MyFlag.fullQCounter >= 6)//max 6
                                            {
                                                MyFlag.fullQCounter = 0;

                                                Myself.IsQ2 = false;

                                                MyFlag.Q2UuTien = false;//19.3.12.4

                                                System.Threading.Thread.Sleep(1500);//cho cap nhat T

                                                // The stop actions apply only while fullQStamp is
                                                // set and at most 300,000 ms old; for example, a
                                                // stamp 200,000 ms old gives the stop path, 400,000
                                                // ms old gives the switch to the other quest mode
                                                // instead.
                                                if ((frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.fullQStamp) <= 300000 && MyFlag.fullQStamp > 0)
                                                {
                                                    // The log line names the cause: NVFQ is the daily
                                                    // limit, the other accepted reply (CDDLB) is running
                                                    // out of tokens.
                                                    if (Myself.PacketMsg == "NVFQ")
                                                    {
                                                        GA.WriteUserLog(frmMain.langFullQ12StopAuto, this);

                                                    }
                                                    else
                                                    {
                                                        GA.WriteUserLog(frmMain.langOutOfTokenQ12, this);


                                                    }


                                                    // Each option of cboQ12Xong is recognised by either
                                                    // of two text fragments and checked in the order
                                                    // idle, alert, exit game, shutdown; the first match
                                                    // wins. If none matches, no action is taken, but the
                                                    // call still returns after this block.
                                                    if (Settings.cboQ12Xong.Contains("ồi ch") || Settings.cboQ12Xong.Contains("idle"))//19.3.12.4
                                                    {
                                                        GA.WriteUserLog(frmMain.langFullQ12SitIdle, this);
                                                        return;//dừng

                                                    }
                                                    else if (Settings.cboQ12Xong.Contains("áo độ") || Settings.cboQ12Xong.Contains("Alert"))//edit for 3.X man hinh nho //19.3.12.4
                                                    {
                                                        GA.WriteUserLog(frmMain.langfullq12Alert, this);
                                                        GA.ShowBalloon(frmMain.langFullQ12Content, frmMain.langXongQ1Alert2, this, 10000);
                                                        // event.wav is looked up relative to the working
                                                        // directory; SoundPlayer.Play plays it without
                                                        // waiting, and any failure such as a missing or
                                                        // unreadable file is swallowed so the alert path
                                                        // still returns.
                                                        try
                                                        {
                                                            System.Media.SoundPlayer player;
                                                            player = new System.Media.SoundPlayer(@"event.wav");
                                                            player.Play();
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        



                                                        return;//dừng

                                                    }
                                                    else if (Settings.cboQ12Xong.Contains("át ga")||Settings.cboQ12Xong.Contains("game"))//19.3.12.4
                                                    {
                                                        GA.WriteUserLog(frmMain.langFulQ12ThoatGame, this);
                                                        // Party code 9 is sent to the party before the
                                                        // routine stops.
                                                        GA.PartyDoSomething(this, true, 9);
                                                        return;//dừng

                                                    }
                                                    else if (Settings.cboQ12Xong.Contains("ắt m") || Settings.cboQ12Xong.Contains("tdown"))//19.3.12.4
                                                    {
                                                        GA.WriteUserLog(frmMain.langFullQ12Shutdown, this);

                                                        // /s shuts down, /f forces running applications to
                                                        // close and /t sets the delay in seconds, here
                                                        // 30 seconds.
                                                        System.Diagnostics.Process.Start("shutdown", "/s /t 30 /f");

                                                        return;//dừng
                                                    }
                                                }
                                                else
                                                {

                                                    // The main-form call goes through Invoke on the
                                                    // cboxIsQ1 control so it runs on that control's UI
                                                    // thread; Invoke waits until the delegate finishes,
                                                    // and DatLichFlag is set inside it right before
                                                    // NVQ1ToChau.
                                                    frmMain.frmMainInstance.cboxIsQ1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        MyFlag.DatLichFlag = true;
                                                        frmMain.frmMainInstance.NVQ1ToChau(this);

                                                    }));

                                                    if (Myself.PacketMsg == "NVFQ")
                                                    {
                                                        GA.WriteUserLog(frmMain.langFullQ2ChuyenQ1, this);
                                                    }
                                                    else
                                                    {
                                                        GA.WriteUserLog(frmMain.langFullTokenToQ1, this);

                                                    }


                                                }

                                                // Stop or switch, the call ends here with
                                                // fullQCounter back at 0, so the next quest cycle
                                                // counts six replies from scratch.
                                                return;
                                            }
                                            else
                                            {
                                                // Below six, the reply is cleared so the next pass
                                                // reads a fresh one; for example, the fifth NVFQ
                                                // leaves the counter at 5 and PacketMsg empty.
                                                ResetPacketMsg();
                                            }

                                        }


                                        // The follow-up talk with taskQ2Reset happens only when
                                        // xongQstamp is exactly 0 and the party key is 2; any
                                        // recorded hand-in time skips it.
                                        if (MyFlag.xongQstamp <= 0 || (MyFlag.xongQstamp > 0 && (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.xongQstamp > 150000)))//max 2p 30s
                                        {
                                            if (IsPartyKeyInt() != 1 && IsPartyKeyInt() == 2 && MyFlag.xongQstamp == 0)
                                            {
                                                CallTalkNPC(taskQ2Reset, taskQ2ResetOption, npcQ2ID, false, false);
                                            }
                                        }



                                    }


                                    // NVTB replies are tolerated four times: hongQcounter climbs
                                    // 0→4 on the first four, and the fifth (counter already 4)
                                    // triggers the optional cancel through HuyNhiemVu(taskQ2) and
                                    // the optional party leave, then resets the counter.
                                    if (Myself.PacketMsg == "NVTB")
                                    {
                                        if (MyFlag.hongQcounter >= 4)//max 4
                                        {
                                            if (Settings.cboxTuHuyNV == true)
                                            {
                                                HuyNhiemVu(taskQ2);
                                            }


                                            if (Settings.cboxHongQPT == true)
                                            {
                                                CallLeavePT();
                                            }

                                            MyFlag.hongQcounter = 0;
                                        }
                                        else
                                        {
                                            MyFlag.hongQcounter++;
                                        }

                                        ResetPacketMsg();

                                    }



                                    // With fullQCounter 0 the members are told to pick both
                                    // taskQ2 and taskQ2Reset, mode 1 then mode 0; after one to five
                                    // full-quest replies only taskQ2 is used, with mode 2.
                                    if (MyFlag.fullQCounter == 0)
                                    {
                                        GA.PartyTalkNPC(this, npcQ2ID, taskQ2, taskQ2Option, true, 1);
                                        Myself.talkCounter++;
                                        GA.PartyTalkNPC(this, npcQ2ID, taskQ2Reset, taskQ2ResetOption, false, 0);
                                    }
                                    else if (MyFlag.fullQCounter > 0)
                                    {
                                        GA.PartyTalkNPC(this, npcQ2ID, taskQ2, taskQ2Option, true, 2);
                                    }

                                }
                                else
                                {
                                    Myself.talkCounter++;
                                }

                                if (Myself.talkCounter >= 1)
                                {
                                    Myself.talkCounter = 0;
                                }

                            }
                            else
                            {
                                // The party is not gathered: only a warning balloon is shown, with
                                // no other state change.
                                GA.ShowBalloon(frmMain.langQ1KetMap, frmMain.langQ2Warning, this, 10000);

                            }



                        }






                    }


                }
                // Checked again rather than with else, so if Myself.MapID changes during the steps
                // above, the same call goes straight on into instance handling.
                if (GA.IsInPhuBan(Myself.MapID, this) == true)
                {





                    // Route A runs when PTYeu is off, when the party key is 1, or once PBxong1vong
                    // is set; with PTYeu on and party key 2, the first pass uses the second
                    // branch, which hands over to this one by setting PBxong1vong.
                    if (Settings.PTYeu == false || IsPartyKeyInt() == 1 || Myself.PBxong1vong == true)//nếu không đá yếu thì admin cứ out

                    {


                        // Clears the party-wait stamp so the 4-minute check starts over after the
                        // run.
                        MyFlag.nhanQstamp = 0;//reset nhan quest,PB thay admin khong du quai auto duoi host


                        // Party key 2 reloads route 1130 and picks the nearest point on every
                        // call, keeping InPathPointIndex matched to the current position.
                        if (IsPartyKeyInt() == 2)
                        {
                            int roadmap = 1130;

                            LoadPathPoint(roadmap);
                            CalcNearPoint();
                        }


                        // TruHaiFlag 0 is the walking and luring phase; 1 is the fighting phase
                        // handled further below.
                        if (Myself.TruHaiFlag == 0)
                        {

                            // First call in the instance only: after a 4,000 ms pause, the boss
                            // fragment is added to the no-attack list and the party is told to
                            // avoid it; actionFlag then stays 1 until the run is reset outside.
                            if (Myself.actionFlag == 0)
                            {
                                System.Threading.Thread.Sleep(4000);
                                AddNPCNameToArray(strUngVuong);
                                GA.PartyNoAttack(this, 1, strUngVuong);
                                Myself.actionFlag += 1;



                            }




                            // Party follow is requested unless the character is already followed,
                            // is within the last two route points or has ActionStatus 7. For a
                            // 30-point route, index 28 or later skips it; the delay is 30,000 ms
                            // on the first pass and 5,000 ms after it.
                            if (Myself.IsPartyFollowed == 0 && Myself.InPathPointIndex < Myself.InMapPathPoints.Count - 2 && Myself.ActionStatus != 7)
                            {
                                int delayPF = 30000;

                                if (Myself.PBxong1vong)
                                {
                                    delayPF = 5000;
                                }
                                CallPartyFollowMe(delayPF);

                            }



                            // Only party key 2 drives the route; any other key just switches to
                            // the fight phase once the party has at least two members.
                            if (IsPartyKeyInt() == 2)
                            {

                                // Second pass: any strGiaHung mob in range stops the follow,
                                // dismounts when HorseType is not -1 and attacks, with pauses so
                                // the dismount and the attack can settle.
                                if (Myself.PBxong1vong == true)
                                {
                                    int foundMob = 0;
                                    SearchQuai(ref foundMob, strGiaHung);


                                    if (foundMob > 0)
                                    {
                                        CallRemovePartyFollow();

                                        Myself.Status = CharStatuses.IDLE;

                                        if (Myself.HorseType != -1)
                                        {
                                            CallXuongNgua();

                                        }

                                        System.Threading.Thread.Sleep(500);
                                        AttackQuai();
                                        System.Threading.Thread.Sleep(1000);
                                    }





                                    // In the boss phase, if the boss is found the character walks
                                    // to NhiemVuPosX/Y, switches to the fight phase and counts
                                    // truhaiFoundBoss, which later stops the mounted reroute to
                                    // (89,89).
                                    if (Myself.NhiemVuFinish == true)
                                    {
                                        int foundBoss = 0;
                                        SearchQuai(ref foundBoss, strUngVuong);


                                        if (foundBoss > 0)
                                        {
                                            CallMoveTo(Myself.NhiemVuPosX, Myself.NhiemVuPosY);
                                            System.Threading.Thread.Sleep(1500);

                                            Myself.TruHaiFlag = 1;//don boss
                                            MyFlag.truhaiFoundBoss += 1;
                                            return;
                                        }




                                    }



                                }

                                bool resultPP = true;

                                // Turns itself off only for SubVersion 4 on the first pass near
                                // the route start (index below 4), with EnableQ12 at 0, both
                                // membership checks false and Q2UuTien off: IsQ2 is cleared, a
                                // balloon is shown and luring is skipped for this call.
                                if (Myself.PBxong1vong == false && Target.SubVersion == 4 && (frmLogin.GAuto.Settings.EnableQ12 ==0) && Myself.InPathPointIndex<4 && GA.isVipMember()==false && GA.IsCTVMember()==false && MyFlag.Q2UuTien==false)//auto nghi pp o 26.107 neu khong la qc3 19.3.16.10 tang them dieu kien Q2UuTien 4 19.3.16.11
                                {

                                    Myself.IsQ2 = false;

                                    GA.ShowBalloon("Tính năng tự động tắt\nĐến tọa độ (26,107) để mở lại", frmMain.langCharacter, this, 10000);
                                    resultPP = false;

                                }

                                if (resultPP == true)
                                {

                                    // A successful lure keeps the boss off-limits, enters the
                                    // fight phase and marks the first pass done, so later calls
                                    // use the second-pass searches and the 5,000 ms follow delay.
                                    if (LureQuai() == true)
                                    {
                                        AddNPCNameToArray(strUngVuong);
                                        GA.PartyNoAttack(this, 1, strUngVuong);
                                        Myself.TruHaiFlag = 1;



                                        Myself.PBxong1vong = true;
                                    }
                                }

                            }
                            else if (MyParty.PartyNumbers >= 2)
                            {

                                // A character whose party key is not 2 fights as soon as there are
                                // two or more members and does not walk the route itself.
                                Myself.TruHaiFlag = 1;
                            }






                        }


                        // Fight phase: attack, react to boss-phase events, then scan the monsters
                        // to decide the next move.
                        if (Myself.TruHaiFlag == 1)
                        {
                            // Attacks only at route index 20 or beyond, or at 0 (route not started
                            // or reset); between 1 and 19 no attack is issued here. A followed
                            // character first drops the follow and tells the party to attack.
                            if (Myself.InPathPointIndex >= 20 || Myself.InPathPointIndex == 0)
                            {
                                if (Myself.IsPartyFollowed == 1)
                                {
                                    CallRemovePartyFollow();

                                    GA.PartyDoSomething(this, true, 2);
                                }




                                Myself.Status = CharStatuses.IDLE;



                                AttackQuai();




                                // In the boss phase nodelayAction is stamped, and once the target
                                // is alive at 65% HP or less, party action 3 is sent whenever
                                // dosomethingStamp is 0; the stamp is cleared here once it is
                                // 2,000 ms old.
                                if (Myself.NhiemVuFinish)
                                {


                                    MyFlag.nodelayAction = frmLogin.GlobalTimer.ElapsedMilliseconds;

                                    if (MyQuai.TargetHPPercent <= 65 && Myself.HasTarget == true && MyQuai.TargetHPPercent > 0)
                                    {



                                        if (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.dosomethingStamp >= 2000)
                                        {
                                            MyFlag.dosomethingStamp = 0;
                                        }
                                        if (MyFlag.dosomethingStamp == 0)
                                        {
                                            GA.PartyDoSomething(this, true, 3);
                                            MyFlag.dosomethingCounter += 1;
                                        }

                                    }
                                }

                            }
                            // DDDH, seen as an event or as a packet, starts the boss phase: the
                            // no-attack list is emptied here and for the party, NhiemVuFinish is
                            // set and the party is told to attack; both codes are cleared so they
                            // fire once.
                            if (Myself.EventString == "DDDH" || Myself.PacketMsg == "DDDH")
                            {
                                MyQuai.noAttackArray.Clear();
                                GA.PartyNoAttack(this);

                                Myself.NhiemVuFinish = true;

                                GA.PartyDoSomething(this, true, 2);//attack
                                ResetEventString();
                                ResetPacketMsg();
                            }

                            // DDHV runs once per run thanks to PBEnding: attack, clear
                            // nodelayAction, then 500 ms later switch the party to follow.
                            // PBEnding then blocks every continueQ1 move.
                            if (Myself.EventString == "DDHV" || Myself.PacketMsg == "DDHV")
                            {


                                if (Myself.PBEnding == false)
                                {
                                    GA.PartyDoSomething(this, true, 2);//attack

                                    MyFlag.nodelayAction = 0;

                                    System.Threading.Thread.Sleep(500);
                                    GA.PartyDoSomething(this, true, 1);//follow

                                    Myself.PBEnding = true;
                                    ResetEventString();
                                    ResetPacketMsg();


                                }



                            }


                            // Only party key 2 scans and reroutes; other keys rely on the leader's
                            // moves.
                            if (IsPartyKeyInt() == 2)
                            {




                                bool continueQ1 = false;

                                if (MyQuai.AllQuai.Count > 0)
                                {

                                    int foundMob = 0;
                                    int foundBoss = 0;

                                    // The list is walked from the end. Any exception inside the
                                    // scan is logged and the counts gathered up to that point are
                                    // kept.
                                    try
                                    {
                                        for (int k = MyQuai.AllQuai.Count - 1; k >= 0; k += -1)
                                        {

                                            QuaiIndividual thisQuai = MyQuai.AllQuai[k];

                                            // An entry is treated as the pet only when a pet is
                                            // active and its ID matches. Pets, the character
                                            // itself, negative IDs and entries at 0% HP are never
                                            // counted.
                                            bool isPet = true;
                                            if (HasActivePet())
                                            {
                                                if (thisQuai.ID != MyPet.AllPets[MyPet.ActivePetIndex].ID)
                                                {
                                                    isPet = false;
                                                }

                                            }
                                            else
                                            {
                                                isPet = false;
                                            }



                                            if (thisQuai.ID >= 0 &&  thisQuai.HPPercent>0 && thisQuai.ID != Myself.ID && isPet == false && thisQuai.Name.Contains(strGiaHung))
                                            {
                                                foundMob++;
                                            }
                                            if (thisQuai.ID >= 0 && thisQuai.HPPercent > 0 && thisQuai.ID != Myself.ID && isPet == false && thisQuai.Name.Contains(strUngVuong))
                                            {
                                                // In the boss phase the character closes to within 3
                                                // units, sleeping 150 ms per whole unit (distance
                                                // 10.7 → 10 → 1,500 ms), then drops follow,
                                                // dismounts and attacks.
                                                if (Myself.NhiemVuFinish == true)
                                                {
                                                    double distance = GA.CalculateDistance(Myself.PosX, Myself.PosY, thisQuai.PosX, thisQuai.PosY);
                                                    if (distance > 3)
                                                    {
                                                        CallMoveTo((int)thisQuai.PosX, (int)thisQuai.PosY);
                                                        System.Threading.Thread.Sleep(((int)distance) * 150);
                                                    }


                                                    CallRemovePartyFollow();

                                                    CallXuongNgua();

                                                    Myself.Status = CharStatuses.IDLE;
                                                    AttackQuai();


                                                    if (MyQuai.TargetHPPercent <= 65 && Myself.HasTarget == true && MyQuai.TargetHPPercent > 0)
                                                    {
                                                        if (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.dosomethingStamp >=2000)
                                                        {
                                                            MyFlag.dosomethingStamp = 0;
                                                        }
                                                        if (MyFlag.dosomethingStamp == 0)
                                                        {
                                                            GA.PartyDoSomething(this, true, 3);
                                                            MyFlag.dosomethingCounter += 1;
                                                        }

                                                    }


                                                }

                                                // The boss is counted whether or not the boss phase
                                                // has started, so foundBoss 0 means no living boss
                                                // is in the list.
                                                foundBoss++;
                                            }

                                        }
                                    }
                                    catch (Exception)
                                    {
                                        GA.WriteUserLog(frmMain.langErrorFoundMobQ2, this);
                                    }


                                    // Remaining mobs refresh nodelayAction, leaving the route as
                                    // it is.
                                    if (foundMob >= 1)
                                    {


                                        MyFlag.nodelayAction = frmLogin.GlobalTimer.ElapsedMilliseconds;



                                    }

                                    // No mobs left. Before the boss phase the party follows again,
                                    // the route jumps to index 2 and the character walks to
                                    // (69,112) on the current map; on arrival luring resumes with
                                    // every point marked unarrived so the route is walked again.
                                    if (foundMob <= 0)
                                    {
                                        int posX = 69;
                                        int posY = 112;

                                        //Hồng kỳ đá pp ko xong, lại kick ra.

                                        if (Myself.NhiemVuFinish == false)
                                        {

                                            CallPartyFollowMe(5000);

                                            Myself.InPathPointIndex = 2;
                                            Myself.Status = CharStatuses.GOGOGO;
                                            if (GoToMyPos(posX, posY, Myself.MapID) == true)
                                            {
                                                Myself.TruHaiFlag = 0;
                                                Myself.Status = CharStatuses.IDLE;
                                                if (Myself.InMapPathPoints.Count > 0)
                                                {
                                                    for (int k = 0; k < Myself.InMapPathPoints.Count; k++)
                                                    {
                                                        Myself.InMapPathPoints[k].Arrived = false;


                                                    }


                                                }


                                            }


                                        }
                                        else if (Myself.PBEnding == false && foundBoss <= 0)
                                        {
                                            // Boss phase with no boss left and the run not ending:
                                            // continue to the mounted reroute below.
                                            continueQ1 = true;

                                        }








                                    }
                                    else if (Myself.PBxong1vong == true && Myself.InPathPointIndex < 20 && Myself.InPathPointIndex > 0)
                                    {
                                        //quay lại lượn tiếp

                                        Myself.TruHaiFlag = 0;
                                    }



                                }
                                else
                                {
                                    // An empty monster list before the run ends also leads to the
                                    // reroute.
                                    if (Myself.PBEnding == false)
                                    {
                                        continueQ1 = true;
                                    }




                                }



                                // Reroute in the boss phase: mount first; the (89,89) walk happens
                                // only if no boss has been found this run and a horse is in use.
                                if (continueQ1 == true && Myself.PBEnding == false)
                                {
                                    int posX = 89;
                                    int posY = 89;

                                    if (Myself.NhiemVuFinish == true)//hông kỳ đã đá xong boss
                                    {
                                        CallLenNgua();
                                        if (MyFlag.truhaiFoundBoss == 0 && Myself.HorseType != -1)
                                        {

                                            CallPartyFollowMe(5000);

                                            // The route index jumps to 11; on arrival all points
                                            // are reset and point 11 is marked arrived, so the
                                            // route continues after it instead of returning to it.
                                            Myself.InPathPointIndex = 11;
                                            Myself.Status = CharStatuses.GOGOGO;
                                            if (GoToMyPos(posX, posY, Myself.MapID) == true)
                                            {
                                                Myself.TruHaiFlag = 0;


                                                Myself.Status = CharStatuses.IDLE;
                                                if (Myself.InMapPathPoints.Count > 0)
                                                {
                                                    for (int k = 0; k < Myself.InMapPathPoints.Count; k++)
                                                    {
                                                        Myself.InMapPathPoints[k].Arrived = false;
                                                    }
                                                    Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived = true;

                                                }

                                            }
                                            // If the boss appears, the character moves to
                                            // NhiemVuPosX/Y, sleeping 100 ms per whole unit of
                                            // distance (20.4 → 2,000 ms), counts truhaiFoundBoss
                                            // and ends the call.
                                            int foundBoss = 0;
                                            SearchQuai(ref foundBoss, strUngVuong);


                                            if (foundBoss > 0)
                                            {
                                                double distance = GA.CalculateDistance(Myself.PosX, Myself.PosY, Myself.NhiemVuPosX, Myself.NhiemVuPosY);



                                                CallMoveTo(Myself.NhiemVuPosX, Myself.NhiemVuPosY);
                                                System.Threading.Thread.Sleep(((int)distance) * 100);

                                                MyFlag.truhaiFoundBoss += 1;
                                                return;
                                            }

                                        }

                                        
                                        else if (Myself.HorseType != -1)
                                        {
                                            // After a boss has already been found, a mounted
                                            // character only asks for follow with a 3,000 ms delay
                                            // and goes back to luring.
                                            CallPartyFollowMe(3000);
                                            Myself.TruHaiFlag = 0;
                                        }


                                    }






                                }






                            }





                        }


                    }
                    // First pass with PTYeu on and party key 2: three routes are lured in turn
                    // before control goes to route A.
                    if (Settings.PTYeu == true && IsPartyKeyInt() == 2 && Myself.PBxong1vong == false)
                    {//đá mạnh thì đuổi vào ưng vương ở 431,349
                        int roadmap = 1131;


                        // Q2_ppCounter picks the route: 0 → 1131, 1 → 1132, 2 → 1133. At 3
                        // PBxong1vong is set, so this branch no longer runs.
                        if (MyFlag.Q2_ppCounter == 1)
                        {

                            roadmap = 1132;
                        }
                        if (MyFlag.Q2_ppCounter == 2)
                        {

                            roadmap = 1133;
                        }

                        LoadPathPoint(roadmap);
                        CalcNearPoint();






                        if (Myself.TruHaiFlag == 0)
                        {

                            // Same one-time 4,000 ms pause and boss no-attack setup as route A,
                            // guarded by the same actionFlag.
                            if (Myself.actionFlag == 0)
                            {
                                System.Threading.Thread.Sleep(4000);
                                AddNPCNameToArray(strUngVuong);
                                GA.PartyNoAttack(this, 1, strUngVuong);
                                Myself.actionFlag += 1;



                            }




                            // Unlike route A there is no ActionStatus check here, and the follow
                            // delay is always 30,000 ms.
                            if (Myself.IsPartyFollowed == 0 && Myself.InPathPointIndex < Myself.InMapPathPoints.Count - 2 )
                            {
                                int delayPF = 30000;

                                CallPartyFollowMe(delayPF);

                            }



                            if (IsPartyKeyInt() == 2)
                            {

                                // Second-pass searches as in route A, but a found mob is attacked
                                // without dismounting or the pauses around the attack.
                                if (Myself.PBxong1vong == true)
                                {
                                    int foundMob = 0;
                                    SearchQuai(ref foundMob, strGiaHung);


                                    if (foundMob > 0)
                                    {
                                        CallRemovePartyFollow();

                                        Myself.Status = CharStatuses.IDLE;
                                        AttackQuai();

                                    }





                                    if (Myself.NhiemVuFinish == true)
                                    {
                                        int foundBoss = 0;
                                        SearchQuai(ref foundBoss, strUngVuong);


                                        if (foundBoss > 0)
                                        {
                                            CallMoveTo(Myself.NhiemVuPosX, Myself.NhiemVuPosY);
                                            System.Threading.Thread.Sleep(1500);

                                            Myself.TruHaiFlag = 1;//don boss
                                            MyFlag.truhaiFoundBoss += 1;
                                            return;
                                        }




                                    }



                                }

                                bool resultPP = true;

                                // Same conditional switch-off as route A, with a shorter 3,000 ms
                                // balloon.
                                if (Myself.PBxong1vong == false && Target.SubVersion == 4 && (frmLogin.GAuto.Settings.EnableQ12==0) && Myself.InPathPointIndex < 4 && GA.isVipMember() == false && GA.IsCTVMember() == false && MyFlag.Q2UuTien == false)//auto nghi pp o 26.107 neu khong la qc3 19.3.16.10 tang them dieu kien Q2UuTien 4 19.3.16.11
                                {

                                    Myself.IsQ2 = false;

                                    GA.ShowBalloon("Tính năng tự động tắt\nĐến tọa độ (26,107) để mở lại", frmMain.langCharacter, this, 3000);
                                    resultPP = false;

                                }

                                if (resultPP == true)
                                {

                                    // Each successful lure counts one pass: the first sets
                                    // Q2_ppCounter to 1 (the next call loads 1132), the second to
                                    // 2 (1133), and the third to 3, which jumps the index to 28
                                    // and sets PBxong1vong so later calls run route A.
                                    if (LureQuai() == true)
                                    {
                                        AddNPCNameToArray(strUngVuong);
                                        GA.PartyNoAttack(this, 1, strUngVuong);
                                        Myself.TruHaiFlag = 1;

                                        MyFlag.Q2_ppCounter++;

                                        if (MyFlag.Q2_ppCounter >= 3)
                                        {
                                            Myself.InPathPointIndex = 28;

                                            Myself.PBxong1vong = true;
                                        }

                                    }
                                }

                            }
                            else if (MyParty.PartyNumbers >= 2)
                            {

                                // A character whose party key is not 2 fights once the party has
                                // two or more members.
                                Myself.TruHaiFlag = 1;
                            }






                        }


                        if (Myself.TruHaiFlag == 1)
                        {
                            // Attacks from route index 7 onward or at 0; a followed character
                            // first drops the follow and tells the party to attack.
                            if (Myself.InPathPointIndex >= 7 || Myself.InPathPointIndex == 0)//idx7 19.4.14.2
                            {
                                if (Myself.IsPartyFollowed == 1)
                                {
                                    CallRemovePartyFollow();

                                    GA.PartyDoSomething(this, true, 2);
                                }




                                Myself.Status = CharStatuses.IDLE;



                                AttackQuai();

                            }







                            // Same monster scan and boss handling as route A; only the follow-up
                            // when no mobs remain is different.
                            if (IsPartyKeyInt() == 2)
                            {



                                if (MyQuai.AllQuai.Count > 0)
                                {

                                    int foundMob = 0;
                                    int foundBoss = 0;

                                    try
                                    {
                                        for (int k = MyQuai.AllQuai.Count - 1; k >= 0; k += -1)
                                        {

                                            QuaiIndividual thisQuai = MyQuai.AllQuai[k];

                                            bool isPet = true;
                                            if (HasActivePet())
                                            {
                                                if (thisQuai.ID != MyPet.AllPets[MyPet.ActivePetIndex].ID)
                                                {
                                                    isPet = false;
                                                }

                                            }
                                            else
                                            {
                                                isPet = false;
                                            }



                                            if (thisQuai.ID >= 0 && thisQuai.HPPercent > 0 && thisQuai.ID != Myself.ID && isPet == false && thisQuai.Name.Contains(strGiaHung))
                                            {
                                                foundMob++;
                                            }
                                            if (thisQuai.ID >= 0 && thisQuai.HPPercent > 0 && thisQuai.ID != Myself.ID && isPet == false && thisQuai.Name.Contains(strUngVuong))
                                            {
                                                if (Myself.NhiemVuFinish == true)
                                                {
                                                    double distance = GA.CalculateDistance(Myself.PosX, Myself.PosY, thisQuai.PosX, thisQuai.PosY);
                                                    if (distance > 3)
                                                    {
                                                        CallMoveTo((int)thisQuai.PosX, (int)thisQuai.PosY);
                                                        System.Threading.Thread.Sleep(((int)distance) * 150);
                                                    }


                                                    CallRemovePartyFollow();

                                                    CallXuongNgua();

                                                    Myself.Status = CharStatuses.IDLE;
                                                    AttackQuai();


                                                    if (MyQuai.TargetHPPercent <= 65 && Myself.HasTarget == true && MyQuai.TargetHPPercent > 0)
                                                    {
                                                        if (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.dosomethingStamp >= 2000)
                                                        {
                                                            MyFlag.dosomethingStamp = 0;
                                                        }
                                                        if (MyFlag.dosomethingStamp == 0)
                                                        {
                                                            GA.PartyDoSomething(this, true, 3);
                                                            MyFlag.dosomethingCounter += 1;
                                                        }

                                                    }


                                                }

                                                foundBoss++;
                                            }

                                        }
                                    }
                                    catch (Exception)
                                    {
                                        GA.WriteUserLog(frmMain.langErrorFoundMobQ2, this);
                                    }


                                    if (foundMob >= 1)
                                    {


                                        MyFlag.nodelayAction = frmLogin.GlobalTimer.ElapsedMilliseconds;



                                    }

                                    // No mobs left: back to luring with the point list emptied and
                                    // the index at 0, so the next call's LoadPathPoint starts the
                                    // route chosen by Q2_ppCounter from an empty list.
                                    if (foundMob <= 0)
                                    {

                                        Myself.TruHaiFlag = 0;
                                        Myself.InMapPathPoints.Clear();
                                        Myself.InPathPointIndex = 0;

                                    }

                                }
                                else
                                {

                                    // An empty monster list resets the route the same way.
                                    Myself.TruHaiFlag = 0;
                                    Myself.InMapPathPoints.Clear();
                                    Myself.InPathPointIndex = 0;

                                }

                            }




                        }
                    }

                }



            }



        }

    }
}
