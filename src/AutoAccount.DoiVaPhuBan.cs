/*
 * Runs item-exchange and dungeon routines built to be called again and again, where each call does
 * one step and returns. Progress is kept in shared state on Myself and MyFlag: QuestStep,
 * talkCounter, PacketMsg, InPathPointIndex, phubanFlag and the timestamps. The three exchange
 * routines share one pattern: stop unless Target.VersionNum is 3, walk with GoToMyPos, open the
 * NPC with CallTalkNPC(0, 0, id), pick menu entries, then wait for "TDTC". A "TDTB" message ends
 * the routine. The dungeon routines branch on GA.IsInPhuBan, with setup and talking outside and
 * per-point handling on a loaded route inside. PhuBanYTO is called only while phubanFlag is zero
 * or below.
 */
using SydeDex;
using System.Threading;


namespace SydeDex
{
    public partial class AutoAccount : AllEnums
    {
        #region NXV NHIEM VU DỒI
        /// <summary>
        /// Makes one exchange attempt per call, at most once every 100 ms through
        /// Myself.DiPhuBanStamp. Other routines in this class read and write the same stamp, so
        /// running them together shortens or stretches each other's spacing.
        /// </summary>
        public void NhiemVuDoiThoiVang()
        {
            // Any version other than 3 turns off IsAIEnabled and the routine's own flag
            // isDoiThoiVang, then returns before any movement or talking.
            if (Target.VersionNum != 3)
            {
                GA.ShowBalloon("Tính năng này không có ở phiên bản này\nLiên hệ Admin để biết thêm chi tiết", "", frmLogin.GAuto.CurrentAuto , 5000);
                IsAIEnabled = false;
                Myself.isDoiThoiVang = false;
                return;
            }
            // A character counts as in play only when both HPPercent and ID are above zero, so a
            // dead character (HP 0) or one with no ID yet skips the whole call.
            bool isGamePlayScene = false;
            if (Myself.HPPercent > 0 && Myself.ID > 0)
                isGamePlayScene = true;

            // Throttle: with DiPhuBanStamp at 5000, a call at timer 5080 does nothing and a call
            // at 5100 proceeds.
            if (isGamePlayScene && ((frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.DiPhuBanStamp) >= 100)) // check xem có hồi sinh ko
            {
                // The stamp is taken at the start of the attempt, not after it, so the time spent
                // walking and sleeping below counts toward the next 100 ms gap.
                Myself.DiPhuBanStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                int npcPosX = 140;
                int npcPosY = 196;
                int npcMapID = 2;
                int npcID = 157;
                //NPC
                int npcMenuID2 = 202;
                int npcMenuIndex2 = 200;
                // Only a true result lets the dialogue start. A false result ends this call and
                // the walk goes on in later calls.
                bool isNearQuestPoint = GoToMyPos(npcPosX, npcPosY, npcMapID);
                if (isNearQuestPoint)
                {
                    // Success sets QuestStep back to 0, the value it already has here, so later
                    // calls keep repeating the exchange until the "TDTB" message arrives.
                    if (Myself.QuestStep == 0)
                    {
                        // The first call with menu and index 0 opens the NPC. The second call
                        // picks entry 200 of menu 202 after a 500 ms pause.
                        CallTalkNPC(0, 0, npcID);
                        System.Threading.Thread.Sleep(500);
                        CallTalkNPC(npcMenuID2, npcMenuIndex2, npcID);
                        //---------------NPC chat
                        string diemthanhcongpacket = "TDTC";
                        // On success the packet message is reset so the next attempt waits for a
                        // new "TDTC" and not the one already seen.
                        bool isSuccess = WaitPacketMsg(diemthanhcongpacket);
                        if (isSuccess)
                        {
                            Myself.QuestStep = 0;
                            ResetPacketMsg();
                        }
                        else
                        {
                            // Only "TDTB" stops the routine. A timeout or any other message leaves
                            // both flags set, so the next call simply tries again.
                            if (Myself.PacketMsg == "TDTB")
                            {
                                GA.ShowBalloon(SydeDex.frmMain.langComplete + SydeDex.frmMain.langDoiThoiVang, "", frmLogin.GAuto.CurrentAuto , 5000);
                                IsAIEnabled = false;
                                Myself.isDoiThoiVang = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like NhiemVuDoiThoiVang but uses a different NPC and a two-level menu. mode picks
        /// the last entry: 12 + mode gives 12 for mode 0 and 13 for mode 1.
        /// </summary>
        public void NhiemVuDoiLinhHonToaiPhien(int mode = 0) //mode 0 = đổi linh hồn phế phẩm đỏ, 1 = đồi linh hồn phế phẩm tím
        {
            // The version gate clears isDoiLinhHonToaiPhien together with IsAIEnabled and returns
            // before anything else runs.
            if (Target.VersionNum != 3)
            {
                GA.ShowBalloon("Tính năng này không có ở phiên bản này\nLiên hệ Admin để biết thêm chi tiết", "", frmLogin.GAuto.CurrentAuto , 5000);
                IsAIEnabled = false;
                Myself.isDoiLinhHonToaiPhien = false;
                return;
            }

            bool isGamePlayScene = false;
            if (Myself.HPPercent > 0 && Myself.ID > 0)
                isGamePlayScene = true;

            // The same 100 ms spacing on the shared DiPhuBanStamp as the other exchange routines.
            if (isGamePlayScene && ((frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.DiPhuBanStamp) >= 100)) // check xem có hồi sinh ko
            {
                Myself.DiPhuBanStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                int npcPosX = 137;
                int npcPosY = 196;
                int npcMapID = 2;
                int npcID = 90;
                //NPC
                int npcMenuID2 = 169;
                int npcMenuIndex2 = 30;
                int npcMenuIndex3 = 12 + mode;
                bool isNearQuestPoint = GoToMyPos(npcPosX, npcPosY, npcMapID);
                if (isNearQuestPoint)
                {
                    if (Myself.QuestStep == 0)
                    {
                        CallTalkNPC(0, 0, npcID);
                        // Polls isQuestFrameShow every 200 ms. The loop breaks on the first check
                        // after 2000 ms, so the wait can last about 2.2 s.
                        long frameWaitStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                        while (Myself.isQuestFrameShow == 0)
                        {
                            System.Threading.Thread.Sleep(200);
                            if (frmLogin.GlobalTimer.ElapsedMilliseconds - frameWaitStamp > 2000) break;
                        }
                        // The menu entries are sent only if the frame reported 1. If it did not,
                        // no entry is picked, but the code still sleeps and goes on to
                        // WaitPacketMsg.
                        if (Myself.isQuestFrameShow == 1)
                        {
                            // Picks entry 30 of menu 169 first, then after 500 ms the
                            // mode-dependent entry (12 or 13) of the same menu.
                            CallTalkNPC(npcMenuID2, npcMenuIndex2, npcID);
                            System.Threading.Thread.Sleep(500);
                            CallTalkNPC(npcMenuID2, npcMenuIndex3, npcID);
                        }
                        System.Threading.Thread.Sleep(500);
                        //---------------NPC chat
                        string diemthanhcongpacket = "TDTC";
                        // Success resets the packet message for the next round. Only "TDTB" ends
                        // the routine, and any other outcome is retried on the next call.
                        bool isSuccess = WaitPacketMsg(diemthanhcongpacket);
                        if (isSuccess)
                        {
                            Myself.QuestStep = 0;
                            ResetPacketMsg();
                        }
                        else
                        {
                            if (Myself.PacketMsg == "TDTB")
                            {
                                GA.ShowBalloon(SydeDex.frmMain.langComplete + SydeDex.frmMain.langDoiLinhHonToaiPhien, "", frmLogin.GAuto.CurrentAuto , 5000);
                                IsAIEnabled = false;
                                Myself.isDoiLinhHonToaiPhien = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other two exchange routines, this one has no HP/ID check and no throttle. It
        /// still writes DiPhuBanStamp, which pushes back the spacing check of any routine that
        /// reads it. Mode table as coded: 0 picks 2002 then 2003, 1 picks 2002 then 2004, 2 picks
        /// only 1001, and 3 picks only 1004.
        /// </summary>
        public void NhiemVuDoiPhieuTienVang(int mode = 0)  //mode 0 = đổi cái shop riêng, mode 1 = đổi cái shop chung
        {            
            if (Target.VersionNum != 3)
            {
                GA.ShowBalloon("Tính năng này không có ở phiên bản này\nLiên hệ Admin để biết thêm chi tiết", "", frmLogin.GAuto.CurrentAuto , 5000);
                IsAIEnabled = false;
                Myself.isDoiPhieuTienVang = false;
                return;
            }
            // The stamp is written on every call, even though this method never reads it.
            Myself.DiPhuBanStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
            int npcPosX = 157;
            int npcPosY = 169;
            int npcMapID = 2;
            int npcID = 143;
            //NPC
            int npcMenuID2 = 2084;
            int npcMenuIndex2 = 2002;
            // Modes 2 and 3 replace the first entry. Every other mode value keeps 2002.
            if (mode == 2) npcMenuIndex2 = 1001;
            else if (mode == 3) npcMenuIndex2 = 1004;
            // 2003 + mode is sent only when mode is 1 or below, giving 2003 for mode 0 and 2004
            // for mode 1.
            int npcMenuIndex3 = 2003 + mode;
            bool isNearQuestPoint = GoToMyPos(npcPosX, npcPosY, npcMapID);
            if (isNearQuestPoint)
            {
                CallTalkNPC(0, 0, npcID);
                long frameWaitStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                // The same frame poll as in NhiemVuDoiLinhHonToaiPhien, checked every 200 ms and
                // giving up after a little over 2 s.
                while (Myself.isQuestFrameShow == 0)
                {
                    System.Threading.Thread.Sleep(200);
                    if (frmLogin.GlobalTimer.ElapsedMilliseconds - frameWaitStamp > 2000) break;
                }
                if (Myself.isQuestFrameShow == 1)
                {
                    // Mode 2 waits an extra second after the frame appears before picking its
                    // single entry.
                    if (mode == 2)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                    CallTalkNPC(npcMenuID2, npcMenuIndex2, npcID);
                    // Only modes 0 and 1 need a second selection. Modes 2 and 3 finish with the
                    // one entry above.
                    if (mode <= 1)
                    {
                        System.Threading.Thread.Sleep(500);                    
                        CallTalkNPC(npcMenuID2, npcMenuIndex3, npcID);
                    }
                }
                // Mode 3 waits 250 ms before listening for the result, and every other mode waits
                // 500 ms.
                if (mode == 3)
                {
                    System.Threading.Thread.Sleep(250);
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                }
                //---------------NPC chat
                string diemthanhcongpacket = "TDTC";
                // Waits for "TDTC". On success QuestStep is set to 0 and the message is reset, and
                // mode 2 then pauses one more second.
                bool isSuccess = WaitPacketMsg(diemthanhcongpacket);
                if (isSuccess)
                {
                    Myself.QuestStep = 0;
                    ResetPacketMsg();
                    if (mode == 2)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                else
                {
                    if (Myself.PacketMsg == "TDTB")
                    {
                        // The completion balloon is shown only for modes 0 and 1. Modes 2 and 3
                        // stop silently, but every mode still turns off IsAIEnabled and
                        // isDoiPhieuTienVang.
                        if (mode <= 1)
                        {
                            GA.ShowBalloon(SydeDex.frmMain.langComplete + SydeDex.frmMain.langDoiPhieuTienVang, "", frmLogin.GAuto.CurrentAuto , 5000);
                        }
                        IsAIEnabled = false;
                        Myself.isDoiPhieuTienVang = false;
                    }
                }
            }
        }
        #endregion
        #region NXV PhuBan Minh Phong Phong
        /// <summary>
        /// Runs at most once every 500 ms. The inside and outside halves each check GA.IsInPhuBan
        /// on their own, so a call that gets inside during the outside half can run the inside half
        /// straight after.
        /// </summary>
        public void NhiemVuPMP()      //nhiem vu minh phong phong
        {
            if (frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.DiPhuBanStamp >= 500)
            {
                Myself.DiPhuBanStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                // NPCNhiemVu is filled only while it is empty, and its six entries (indexes 0–5)
                // are what killNPCQuest reads. menuIDs are offsets from MyFlag.menuPMP taken at
                // fill time, so a later change to menuPMP does not reach the stored entries.
                if (NPCNhiemVu.Count == 0)  //Khởi tạo nhiệm vụ (chưa có thì NV null)
                {
                    NPCNhiemVu.Add(new NPCNhiemVuClass { menuID = MyFlag.menuPMP + 7, menuIndex = 1, posX = 124, posY = 86, name = "Cáp Đại Bá" });
                    NPCNhiemVu.Add(new NPCNhiemVuClass { menuID = MyFlag.menuPMP + 8, menuIndex = 1, posX = 41, posY = 105, name = "Tang Thổ Công" });
                    NPCNhiemVu.Add(new NPCNhiemVuClass { menuID = MyFlag.menuPMP + 9, menuIndex = 1, posX = 117, posY = 49, name = "Ô Lão Đại" });
                    NPCNhiemVu.Add(new NPCNhiemVuClass { menuID = MyFlag.menuPMP + 10, menuIndex = 1, posX = 159, posY = 54, name = "Phù Mẫn Nghi" });
                    // Entries 4 and 5 share the NPC and position and differ only in menuIndex (1
                    // and 3). Index 4 is used at point 12 and index 5 at point 14.
                    NPCNhiemVu.Add(new NPCNhiemVuClass { menuID = MyFlag.menuPMP + 12, menuIndex = 1, posX = 96, posY = 40, name = "Ô Lão Đại" }); // goto end page
                    NPCNhiemVu.Add(new NPCNhiemVuClass { menuID = MyFlag.menuPMP + 12, menuIndex = 3, posX = 96, posY = 40, name = "Ô Lão Đại" }); // goto end page
                }
                if (!GA.IsInPhuBan(Myself.MapID, this))         //Check xem có ở trong phụ bản không ?
                {
                    int questPosX = 193;
                    int questPosY = 224;
                    int questMapID = 186;
                    int npcID = 56;
                    int menuID2 = MyFlag.menuPMP;
                    int menuIndex2 = 1;

                    // Outside the dungeon every per-run counter and flag goes back to zero, so the
                    // next entry starts with clean point handling and the helper-attack step can
                    // run again.
                    Myself.indexPPcalc = false;
                    Myself.actionFlag = 0;
                    Myself.actionCounter = 0;
                    MyFlag.dosomethingCounter = 0;
                    MyFlag.dosomethingFlag = 0;
                    MyFlag.phubanFlag = 0;
                    // The route, its index and the packet message are cleared together, and only
                    // when a route is loaded. Leaving a stale index would point into the next
                    // run's route.
                    if (Myself.InMapPathPoints.Count > 0)    //xóa đường đi phụ bản
                    {
                        Myself.InMapPathPoints.Clear();
                        Myself.InPathPointIndex = 0;
                        ResetPacketMsg();
                    }

                    // Returns true once the party is near the quest giver. A false result ends the
                    // outside work for this call.
                    bool isNearQuestPoint = TrieuTapToQuestPoint(questPosX , questPosY , questMapID);
                    if (isNearQuestPoint)
                    {
                        // A talkCounter of 0 talks every call. A nonzero value skips talking and
                        // counts up, and reaching 3 returns it to 0, so starting from 1 the
                        // sequence is 1 → 2 → 3 → 0 and the talk comes two calls later.
                        if (Myself.talkCounter == 0)
                        {
                            CallTalkNPC(0, 0, npcID);             //first click
                            System.Threading.Thread.Sleep(500);
                            CallTalkNPC(menuID2, menuIndex2, npcID);  // truong menu, hang, npc
                            System.Threading.Thread.Sleep(500);
                        }
                        else
                        {
                            Myself.talkCounter++;
                        }
                        if (Myself.talkCounter >= 3)
                        {
                            Myself.talkCounter = 0;
                        }
                        //---------------Hết lượt chat
                        if (Myself.PacketMsg == "HLSC")
                        {
                            Myself.isPMP = false;
                            IsAIEnabled = false;
                            ResetPacketMsg();
                            if (MyFlag.menuPMP == 402276) GA.WriteUserLog("Hết lượt sơ chiến PMP",this);
                            else GA.WriteUserLog("Hết lượt khiêu chiến PMP",this);
                        }
                    }                
                }
                if (GA.IsInPhuBan(Myself.MapID, this))    //Check xem có ở trong phụ bản không ?
                {
                    int mapID = 1150;
                    // Loadphubanpp and CalcNearPoint must run before the route is indexed below.
                    // The indexing assumes the route holds an entry at InPathPointIndex, at least
                    // up to index 13 once point 13 is used.
                    Loadphubanpp(mapID);

                    CalcNearPoint();

                    // The helper-attack setup runs on the first two calls (actionFlag 0 and 1)
                    // while still within the first eight points. The name text is a substring of
                    // the NPC name searched at point 5.
                    if (Myself.InPathPointIndex <= 7 && Myself.actionFlag <= 1)        //Kiểm tra có đánh quái phụ trợ thành công ko
                    {
                        //--------Đánh NPC phụ trợ
                        string npcnames = "ch lân cương t";
                        AddNPCNameToArray(npcnames, 1);    //One time and for all
                        GA.PartyNoAttack(this, 1, npcnames);
                        Myself.actionFlag++;
                    }
                    //------------------Cờ báo đánh thành công từng điểm-----------
                    bool isArrived = false;
                    bool isCleared = false;
                    if (Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived)
                    {
                        isArrived = true;
                        if (Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared) isCleared = true;
                    }
                    // Point 2 raises phubanFlag to 1, which keeps PhuBanYTO from running, while
                    // NPC entry 0 is handled. On success the party call runs with a 60000 argument
                    // and the flag drops to 0, which lets the route go on.
                    if (Myself.InPathPointIndex == 2)
                    {
                        if (isArrived) //đến điểm 2
                        {
                           MyFlag.phubanFlag = 1;
                           int npcIndex = 0;
                            if (killNPCQuest(npcIndex))
                            {
                                GA.PartyDoSomething(this, true, 2, -1, -1, 60000);    //nv party phụ bản
                                MyFlag.phubanFlag = 0;
                            }
                        }
                    }

                    // Point 5 keeps phubanFlag above 0 until its checks pass. Each failed
                    // killNPCQuest stamps seenTangThoCongStamp, but only the first time.
                    if (Myself.InPathPointIndex == 5)
                    {
                        if (isArrived) //đến điểm 5, phase 1 là nv con, 2 là nv cha
                        {
                            if (MyFlag.phubanFlag == 0) MyFlag.phubanFlag = 1;
                            //------Nhiệm vụ phase 1
                            int npcIndex = 1;
                            if (killNPCQuest(npcIndex) == false)
                            {
                                if (MyFlag.seenTangThoCongStamp == 0)
                                {
                                    MyFlag.seenTangThoCongStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                }
                            }
                            else
                            {
                                // A stamp of 0, meaning no earlier failure, makes this difference
                                // the whole timer value, so the +4 jump normally happens right
                                // away. Once it happens the stamp is cleared.
                                if (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.seenTangThoCongStamp > 30000)
                                {
                                    MyFlag.phubanFlag += 4;     //Đi đánh ảo ảnh
                                    MyFlag.seenTangThoCongStamp = 0;
                                }
                                string npcname = "Bích lân cương thi";
                                QuaiIndividual namedNPC = SearchNPCByName(npcname);
                                if (namedNPC != null)
                                {
                                    // Each call that still finds the named NPC adds 1. Example:
                                    // flag 1 jumps to 5 and, with the NPC gone, drops to 0 and
                                    // frees the route. With the NPC present it becomes 6 and keeps
                                    // holding.
                                    MyFlag.phubanFlag++;
                                }
                                // Release needs both the NPC gone and a flag of 4 or more. Below
                                // 30 s with no jump, the flag stays low and the point stays held.
                                if (namedNPC == null && MyFlag.phubanFlag >= 4)
                                {
                                    MyFlag.phubanFlag = 0;
                                    MyFlag.seenTangThoCongStamp = 0;
                                }
                            }
                        }
                    }

                    // Point 9 holds the route with NPC entry 2 and releases it only when
                    // killNPCQuest returns true.
                    if (Myself.InPathPointIndex == 9)
                    {
                        if (isArrived) //đến điểm 9
                        {
                            //------Nhiệm vụ phase 1
                            MyFlag.phubanFlag = 1;
                            int npcIndex = 2;
                            if (killNPCQuest(npcIndex))
                            {
                                MyFlag.phubanFlag = 0;
                            }
                        }
                    }

                    // Point 10 waits for Cleared, not just Arrived, and only talks to entry 3
                    // because attack is false. Release depends on the "CDBD" message, not on the
                    // return value.
                    if (Myself.InPathPointIndex == 10)
                    {
                        if (isCleared) //đến điểm 10
                        {
                            //------Nhiệm vụ phase 1
                            MyFlag.phubanFlag = 1;
                            int npcIndex = 3;
                            killNPCQuest(npcIndex , false);
                            if (Myself.PacketMsg == "CDBD")
                            {
                                ResetPacketMsg();
                                MyFlag.phubanFlag = 0;
                            }
                        }
                    }

                    // Point 11 fights without killNPCQuest. phubanFlag grows by 1 on each call
                    // that finds the NPC. Clearing needs its HP at 0, or the NPC gone once the
                    // flag has reached 3, for example 1 → 2 → 3 over two sightings and then gone.
                    // If the NPC is never seen the flag stays at 1 and the point is never cleared
                    // here.
                    if (Myself.InPathPointIndex == 11)
                    {
                        if (isArrived) //đến điểm 11
                        {
                            //------Nhiệm vụ phase 1
                            if (MyFlag.phubanFlag == 0) MyFlag.phubanFlag = 1;
                            if (Myself.IsPartyFollowed == 1)
                            {
                                CallRemovePartyFollow();
                            }
                            if (Settings.cboxDanhQuai)
                            {
                                CallXuongNgua();
                                AttackQuai(3000);
                            }
                            string npcname = "Nhậm Bình Sinh";
                            QuaiIndividual namedNPC = SearchNPCByName(npcname);
                            bool clearflag = false;

                            if (namedNPC != null)
                            {
                                MyFlag.phubanFlag++;
                                if (namedNPC.HPPercent == 0)
                                {
                                    clearflag = true;
                                }
                            }
                            if (namedNPC == null && MyFlag.phubanFlag >= 3)   //đủ thời gian đánh
                            {
                                clearflag = true;
                            }                            
                            if (clearflag) // Clear!
                            {
                                // -1 both frees PhuBanYTO (it is not above 0) and stands apart
                                // from the 0 used elsewhere. Point 13 raises it back to 1 because
                                // it checks for 0 or below.
                                MyFlag.phubanFlag = -1;
                                Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared = true;
                            }
                        }
                    }

                    if (Myself.InPathPointIndex == 12)
                    {
                        if (isCleared) //đến điểm 12
                        {
                            //------Nhiệm vụ phase 1
                            MyFlag.phubanFlag = 1;
                            int npcIndex = 4;
                            killNPCQuest(npcIndex);
                            if (Myself.PacketMsg == "CDBD")
                            {
                                ResetPacketMsg();
                                MyFlag.phubanFlag = 0;
                            }
                        }
                    }

                    // "DLTT" jumps straight to point 13 from any point and resets that point's
                    // flags, so its arrival handling starts fresh. This needs the route to hold at
                    // least 14 points.
                    if (Myself.PacketMsg == "DLTT")     //con quái lạ xuất hiện
                    {
                        Myself.InPathPointIndex = 13;
                        Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived = false;
                        Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared = false;
                        isArrived = false;
                        ResetPacketMsg();
                    }
                    if (Myself.InPathPointIndex == 13)
                    {
                        // actionCounter returns to 0 while point 13 is not yet reached, so the
                        // one-time completion sequence below can run again on each new arrival.
                        if (!Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived)
                        {
                            Myself.actionCounter = 0;
                        }
                        if (isArrived) //đến điểm 13
                        {
                            //------Nhiệm vụ phase 1
                            if (MyFlag.phubanFlag <= 0) MyFlag.phubanFlag = 1;
                            if (Myself.IsPartyFollowed == 1)
                            {
                                CallRemovePartyFollow();
                            }
                            if (Settings.cboxDanhQuai)
                            {
                                CallXuongNgua();
                                AttackQuai(3000);
                            }
                            string npcname = "Lý Thu Thủy";
                            // Version 3 spells the name with the accent mark placed on a different
                            // letter, so both spellings must match the game's text exactly.
                            if (Target.VersionNum == 3) npcname = "Lý Thu Thuỷ";
                            QuaiIndividual namedNPC = SearchNPCByName(npcname);
                            bool clearflag = false;

                            if (namedNPC != null)
                            {
                                MyFlag.phubanFlag++;
                                if (namedNPC.HPPercent == 0)
                                {
                                    clearflag = true;
                                }
                            }
                            // With the NPC absent the party is gathered every call. Clearing then
                            // also needs phubanFlag of 3 or more, a true CheckMemberDistance(6,
                            // false), and a second search that still finds nothing.
                            if (namedNPC == null)    //Quá thời gian đánh || die
                            {
                                GA.TrieuTapCaNhom(this, true, true);
                                if (MyFlag.phubanFlag >= 3)
                                {
                                    if (CheckMemberDistance(6 , false))
                                    {
                                        if (SearchNPCByName(npcname) == null)
                                        {
                                            clearflag = true;
                                        }
                                    }
                                }
                            }
                            // "DXPB" forces clearing, but the phubanFlag of 2 or more needed below
                            // still applies.
                            if (Myself.PacketMsg == "DXPB")
                            {
                                ResetPacketMsg();
                                clearflag = true;
                            }
                            // Being within 40 of (124, 164) undoes the progress. Points 12 and 13
                            // both lose their flags, the index goes back to 12, and clearing is
                            // cancelled for this call.
                            double d = GA.CalculateDistance(Myself.PosX, Myself.PosY, 124, 164);
                            if (d < 40)
                            {
                                Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived = false;
                                Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared = false;
                                Myself.InPathPointIndex = 12;
                                Myself.InMapPathPoints[Myself.InPathPointIndex].Arrived = false;
                                Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared = false;
                                clearflag = false;
                                MyFlag.phubanFlag = 0;
                            }
                            // A phubanFlag of at least 2 means the NPC was found on at least one
                            // call after the flag was raised to 1. A "DXPB" message with the flag
                            // still at 1 therefore does not clear.
                            if (clearflag && MyFlag.phubanFlag >= 2)
                            {
                                // Clear!-------------------------------
                                NhatBoc(5000);
                                // The party sequence, counter and log run only while actionCounter
                                // is 0. The increment at the end stops them from repeating on the
                                // following calls at this point.
                                if (Myself.actionCounter == 0)
                                {
                                    GA.PartyDoSomething(this, true, 13, 1, -1, 0);
                                    // The flag is cleared before the first code-22 call. Up to
                                    // three more tries follow, each after 1 s, while it stays 0,
                                    // with loot pickups between them, and the last try passes 2
                                    // instead of -1.
                                    MyFlag.dosomethingHoisinhFlag = 0;
                                    GA.PartyDoSomething(this, true, 22, -1, -1, 0);
                                    if (MyFlag.dosomethingHoisinhFlag == 0)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        GA.PartyDoSomething(this, true, 22, -1, -1, 0);
                                    }
                                    NhatBoc(5000);
                                    if (MyFlag.dosomethingHoisinhFlag == 0)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        GA.PartyDoSomething(this, true, 22, -1, -1, 0);
                                    }
                                    NhatBoc(5000);
                                    if (MyFlag.dosomethingHoisinhFlag == 0)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        GA.PartyDoSomething(this, true, 22, 2, -1, 0);
                                    }
                                    NhatBoc(5000);
                                    GA.PartyDoSomething(this, true, 2, -1, -1, 0);
                                    Myself.actionFlag += 2;

                                    // PMPCounter counts finished runs and is passed to the log
                                    // call with the completion text.
                                    MyFlag.PMPCounter++;
                                    GA.WriteUserLog(SydeDex.frmMain.langCompletedPMP, this ,MyFlag.PMPCounter);
                                    Myself.actionCounter++;
                                }
                                // Six more pickups spaced by 1 s add at least 5 s of sleep to
                                // every call that reaches this point. Unlike the block above, they
                                // are not limited by actionCounter.
                                NhatBoc(5000);
                                System.Threading.Thread.Sleep(1000);
                                NhatBoc(5000);
                                System.Threading.Thread.Sleep(1000);
                                NhatBoc(5000);
                                System.Threading.Thread.Sleep(1000);
                                NhatBoc(5000);
                                System.Threading.Thread.Sleep(1000);
                                NhatBoc(5000);
                                System.Threading.Thread.Sleep(1000);
                                NhatBoc(5000);
                                //nếu là bản ysl thì di chuyển tiếp NV. Nếu là bản manh bảo thì mở li rồi out phụ bản
                                if (Target.VersionNum == 3)
                                {
                                    // In version 3 the point is never marked Cleared and
                                    // phubanFlag stays at 2 or more, so PhuBanYTO does not run.
                                    // dosomethingFlag 0 waits 5 s and then makes the call with
                                    // false, and 1 makes it with true and then waits 7 s.
                                    if (MyFlag.dosomethingFlag == 0)
                                    {
                                        System.Threading.Thread.Sleep(5000);
                                        GA.PartyDoSomething(this, false, 8, 186, -1, 0);
                                    }
                                    if (MyFlag.dosomethingFlag == 1)
                                    {
                                        GA.PartyDoSomething(this, true, 8, 186, -1, 0);
                                        System.Threading.Thread.Sleep(7000);
                                    }
                                }
                                else
                                {
                                    // Every other version marks point 13 Cleared and sets
                                    // phubanFlag to 0, which lets PhuBanYTO go on in this same
                                    // call.
                                    Myself.InMapPathPoints[Myself.InPathPointIndex].Cleared = true;
                                    MyFlag.phubanFlag = 0;
                                }
                            }
                        }
                    }
                    // Point 14 calls CallPartyFollowMe, holds the route with phubanFlag 1, and
                    // only talks to entry 5. It passes that entry's own menuID and index 4 as the
                    // extra menu step. Nothing in this block lowers the flag, so PhuBanYTO does
                    // not run from here in this call.
                    if (Myself.InPathPointIndex == 14)
                    {
                        if (isArrived) //đến điểm 14
                        {
                            //------Nhiệm vụ phase 1
                            CallPartyFollowMe(30000);
                            MyFlag.phubanFlag = 1;
                            int npcIndex = 5;
                            killNPCQuest(npcIndex, false, NPCNhiemVu[npcIndex].menuID , 4);
                        }
                    }

                    // Route movement is handed to PhuBanYTO only when no point handler above has
                    // left phubanFlag above 0.
                    if (MyFlag.phubanFlag <= 0)
                    {
                        PhuBanYTO(mapID);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the named NPC is found with HP at 0, or when it is absent, the
        /// character is within 10 of the stored position, and a second search also misses it. When
        /// it is absent and farther away, it walks to the stored position and returns false. With
        /// attack false there is no un-follow and no attacking, only talking and the checks.
        /// </summary>
        private bool killNPCQuest(int npcIndex , bool attack = true , int menuID2 = -1 , int menuIndex2 = -1)
        {
            const int delay1 = 700;
            bool clearflag = false;
            if (attack)
            {
                // Party follow is removed only before fighting, so talk-only calls keep the party
                // following.
                if (Myself.IsPartyFollowed == 1)
                {
                    CallRemovePartyFollowSafe();
                }
            }
            string npcname = NPCNhiemVu[npcIndex].name;
            QuaiIndividual questNPC = SearchNPCByName(npcname);
            if (questNPC != null)
            {
                // Talking happens only when HP is exactly 100, so once the NPC has taken damage
                // the menus are not sent again.
                if (questNPC.HPPercent == 100)     // ckeck luon HP =100
                {
                    int npcID = questNPC.ID;
                    CallTalkNPC(0, 0, npcID , false , true);     //first click
                    System.Threading.Thread.Sleep(delay1);
                    CallTalkNPC(NPCNhiemVu[npcIndex].menuID, NPCNhiemVu[npcIndex].menuIndex, npcID, false, true);  // truong menu, hang, npcid, ignore
                    // Waits 1400 ms, double delay1, after the menu pick before any extra step.
                    System.Threading.Thread.Sleep(delay1 + delay1);
                    if (menuIndex2 > -1)
                    {
                        int nvMenuID = NPCNhiemVu[npcIndex].menuID;
                        // With menuPMP 402276, entry 5 gets menuID 402276 + 12 = 402288. This
                        // extra selection under menu 402276 is therefore sent before the extra
                        // step at point 14.
                        if (nvMenuID == 402288)
                        {
                            nvMenuID = 402276;
                            CallTalkNPC(nvMenuID, NPCNhiemVu[npcIndex].menuIndex, npcID, false, true);  // truong menu, hang, npcid, ignore
                            System.Threading.Thread.Sleep(delay1 + delay1);
                        }
                        CallTalkNPC(menuID2, menuIndex2, npcID, false, false);
                        System.Threading.Thread.Sleep(delay1);
                    }
                }
            }
            if (attack)
            {
                AttackQuai(3000);
            }
            // Clearing is judged from the object found before the attack, and only its HPPercent
            // of 0 counts here.
            if (questNPC != null)
            {
                if (questNPC.HPPercent == 0)
                {
                    clearflag = true;
                }
            }
            if (questNPC == null)
            {
                double dis = GA.CalculateDistance(Myself.PosX, Myself.PosY, NPCNhiemVu[npcIndex].posX, NPCNhiemVu[npcIndex].posY);
                // Near the stored position with attack on, it attacks six more times 300 ms apart,
                // so about 1.8 s of sleep plus attack time, before the final search decides.
                if (dis < 10)
                {
                    if (attack)
                    {
                        System.Threading.Thread.Sleep(300);
                        AttackQuai(3000);
                        System.Threading.Thread.Sleep(300);
                        AttackQuai(3000);
                        System.Threading.Thread.Sleep(300);
                        AttackQuai(3000);
                        System.Threading.Thread.Sleep(300);
                        AttackQuai(3000);
                        System.Threading.Thread.Sleep(300);
                        AttackQuai(3000);
                        System.Threading.Thread.Sleep(300);
                        AttackQuai(3000);
                    }
                    if (SearchNPCByName(npcname) == null)
                    {
                        clearflag = true;
                    }
                }
                else
                {
                    // Map -1 is passed, so the walk goes toward the stored coordinates without
                    // naming a map. The result stays false for this call.
                    GoToMyPos(NPCNhiemVu[npcIndex].posX, NPCNhiemVu[npcIndex].posY, -1);
                }
            }
            return clearflag;
        }
        /// <summary>
        /// Has no throttle of its own. Every call made outside the dungeon resets tempStamp,
        /// dosomethingFlag, the packet message and phubanActionCounter, so the inside state starts
        /// from zero on each entry.
        /// </summary>
        public void NhiemVuLLTamBao()
        {
            if (!GA.IsInPhuBan(Myself.MapID, this))         //Check xem có ở phụ bản chưa ?
            {

                int questPosX = 162;
                int questPosY = 75;
                int questMapID = 186;
                int npcID = 70;
                int menuID2 = 808039;
                int menuIndex = 1;
                MyFlag.tempStamp = 0;
                MyFlag.dosomethingFlag = 0;
                ResetPacketMsg();
                MyFlag.phubanActionCounter = 0;
                bool isNearQuestPoint = TrieuTapToQuestPoint(questPosX, questPosY, questMapID);
                if (isNearQuestPoint)
                {
                    //NPC thai hu thanh
                    if (Myself.talkCounter == 0)    //Chat mua
                    {
                        CallTalkNPC(0, 0, npcID);            //first click
                        // Waits for the quest frame before sending menu entries.
                        waitQuestFrameShow();
                        // When GA.CheckGameVersion returns 356 the dialogue has two levels: index
                        // 1, then 11, or 12 when cboxLLTBNhanh is set, with longer pauses (1.5 s
                        // and 3 s). Every other result sends one entry and waits 500 ms.
                        if (GA.CheckGameVersion(Target.VersionNum) == 356)
                        {
                            CallTalkNPC(menuID2, menuIndex, npcID);  // truong menu, hang, npc
                            System.Threading.Thread.Sleep(1500);
                            menuIndex = 11;
                            if (Settings.cboxLLTBNhanh) menuIndex = 12;
                            CallTalkNPC(menuID2, menuIndex, npcID);  // truong menu, hang, npc
                            System.Threading.Thread.Sleep(3000);
                        }
                        else
                        {
                            CallTalkNPC(menuID2, menuIndex, npcID);  // truong menu, hang, npc
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                    else
                    {
                        // The same talkCounter cycle as in NhiemVuPMP: a nonzero value skips
                        // talking and counts up, and reaching 3 returns it to 0.
                        Myself.talkCounter++;
                    }
                    if (Myself.talkCounter >= 3)
                    {
                        Myself.talkCounter = 0;
                    }
                }                
            }
            if (GA.IsInPhuBan(Myself.MapID, this))    //Check xem có ở phụ bản chưa ?
            {
                // "TBXQ" is handled after a delay. The first call sets tempStamp to now + 5000 as
                // a deadline. Later calls act once it has passed: sighted at 20000, a call at
                // 24000 waits and a call at 25100 gathers the party at (61, 78) and clears the
                // message.
                if (Myself.PacketMsg == "TBXQ")
                {
                    if (MyFlag.tempStamp == 0)
                    {
                        MyFlag.tempStamp = frmLogin.GlobalTimer.ElapsedMilliseconds + 5000;
                    }
                    else
                    {
                        if (MyFlag.tempStamp < frmLogin.GlobalTimer.ElapsedMilliseconds)
                        {
                            MyFlag.tempStamp = 0;
                            GA.TrieuTapToMyPos(this, 61, 78, Myself.MapID, true);
                            ResetPacketMsg();
                        }
                    }
                    
                }
                else
                {
                    // "TBKT" triggers the party call only on version 3, but the message is cleared
                    // on every version.
                    if (Myself.PacketMsg == "TBKT")
                    {
                        if (Target.VersionNum == 3)
                        {
                            GA.PartyDoSomething(this, true, 2, -1, -1, 0);
                        }
                        ResetPacketMsg();
                    }
                    else
                    {
                        QuaiIndividual target = TimQuaiXungQuanh();
                        if (target != null)
                        {
                            // The un-follow, dismount and party call run only while
                            // phubanActionCounter is 1 or below. Adding 5 (0 → 5) stops them until
                            // the counter is reset outside the dungeon.
                            if (MyFlag.phubanActionCounter <= 1)
                            {
                                CallRemovePartyFollow();
                                CallXuongNgua();
                                GA.PartyDoSomething(this, true, 2, -1, -1, 0);
                                MyFlag.phubanActionCounter += 5;
                            }

                            double dis = GA.CalculateDistance(Myself.PosX, Myself.PosY, target.PosX, target.PosY);
                            // With cboxDanhQuai set, it moves when farther than 4 and attacks when
                            // closer. Without it, it only ever moves to the target.
                            if (Settings.cboxDanhQuai)
                            {
                                if (dis > 4)
                                {
                                    CallMoveFlashPos((int)target.PosX, (int)target.PosY);
                                }
                                else
                                {
                                    AttackQuai(3000);
                                }
                            }
                            else
                            {
                                CallMoveFlashPos((int)target.PosX, (int)target.PosY);
                            }
                            // hetquaiStamp is set to 1 whenever a target was found on this call,
                            // whether it moved or attacked.
                            Myself.hetquaiStamp = 1;
                        }
                    }              
                }
            }
        }
        /// <summary>
        /// Uses QuestStep as a four-stage sequence (0–3) outside the dungeon. Inside, it runs route
        /// 1160 until the end condition and sends the party out.
        /// </summary>
        public void NhiemVuThuyLao()     //nhiem vu thuy lao phaong
        {
            int packetID = 232000;
            int optionIndex = -1;     // -1: chọn nhiệm vụ chính
            if (!GA.IsInPhuBan(Myself.MapID, this))       //Chưa ở trong phụ bản
            {
                // The route and index are cleared outside, so entering again reloads route 1160
                // from point 0.
                if (Myself.InMapPathPoints.Count > 0)
                {
                    Myself.InMapPathPoints.Clear();
                    Myself.InPathPointIndex = 0;
                }

                if (Myself.QuestStep == 0)
                {
                    int questPosX = 342;
                    int questPosY = 311;
                    int questMapID = 1;
                    int npcID = 121;       // đ click 121 thằng ông già
                    // Version 3 uses its own position and NPC id for the first quest giver.
                    if (Target.VersionNum == 3)    //YSL
                    {
                        questPosX = 339;
                        questPosY = 310;
                        npcID = 93;
                    }
                    // Sent on every step-0 call, before the walk toward the quest giver.
                    GA.PartyDoSomething(this, true, 8, 1, -1, 0);   // idol follow
                    ResetPacketMsg();
                    bool isNearQuestPoint = TrieuTapToQuestPoint(questPosX, questPosY, questMapID);
                    if (isNearQuestPoint)
                    {
                        CallRemovePartyFollow();
                        // Talks only when IsPartyFollowed reads 0 after the removal call.
                        // Otherwise the call ends and the talk is tried on a later call.
                        if (Myself.IsPartyFollowed == 0)
                        {
                            if (Myself.talkCounter == 0)
                            {
                                CallTalkNPC(0, 0, npcID);             //first click
                                System.Threading.Thread.Sleep(700);
                                CallTalkNPC(packetID, optionIndex, npcID);
                                System.Threading.Thread.Sleep(700);
                                // Both messages are checked one after the other. "CNNV" calls
                                // CallNhanNhiemVu, and "DNTL" passes the same dialogue to the
                                // party and moves QuestStep to 1.
                                if (Myself.PacketMsg == "CNNV")
                                {
                                    CallNhanNhiemVu();
                                    System.Threading.Thread.Sleep(700);
                                }
                                if (Myself.PacketMsg == "DNTL")
                                {
                                    GA.PartyTalkNPC(this, npcID, packetID, optionIndex, true, 1);
                                    ResetPacketMsg();
                                    Myself.QuestStep++;
                                }
                            }
                            else
                            {
                                Myself.talkCounter++;
                            }
                            if (Myself.talkCounter >= 3)
                            {
                                Myself.talkCounter = 0;
                            }
                        }
                    }
                }
                // These stage checks are sequential ifs, so a call that reaches step 1 also runs
                // step 2's check in the same call.
                if (Myself.QuestStep == 1)
                {
                    GA.PartyDoSomething(this, true, 32, -1, -1, 0);   // nhân idol FJ
                    Myself.QuestStep++;
                }
                if (Myself.QuestStep == 2)
                {
                    // Step 2 waits until isBanDoChoNPC is false and GA.checkFlagParty(this, 1)
                    // returns true before moving on to step 3.
                    if (!Myself.isBanDoChoNPC)
                    {
                        if (GA.checkFlagParty(this, 1))
                        {
                            Myself.QuestStep++;
                        }
                    }
                }
                // Step 3 talks at a second NPC with packetID 232002 and calls CallNhanNhiemVu on
                // every talk. It never raises QuestStep, and only entering the dungeon sets the
                // step back to 0.
                if (Myself.QuestStep == 3)  //NPC quest
                {
                    int questPosX = 66;
                    int questPosY = 77;
                    int questMapID = 4;       
                    int npcID = 13;        // click đ
                    packetID = 232002;
                    GA.PartyDoSomething(this, true, 8, -1, 0 , 0);  // idol follow
                    bool isNearQuestPoint = TrieuTapToQuestPoint(questPosX, questPosY, questMapID);
                    if (isNearQuestPoint)
                    {
                        if (Myself.talkCounter == 0)
                        {
                            CallTalkNPC(0, 0, npcID);             //first click
                            System.Threading.Thread.Sleep(700);
                            CallTalkNPC(packetID, optionIndex, npcID);
                            System.Threading.Thread.Sleep(700);
                            CallNhanNhiemVu();
                            System.Threading.Thread.Sleep(700);
                        }
                        else
                        {
                            Myself.talkCounter++;
                        }
                        if (Myself.talkCounter >= 3)
                        {
                            Myself.talkCounter = 0;
                        }
                    }
                }
            }
            if (GA.IsInPhuBan(Myself.MapID, this))    //Đã gọi thành công
            {
                // QuestStep returns to 0 inside the dungeon, so leaving it starts again from the
                // first quest giver.
                Myself.QuestStep = 0;

                int mapID = 1160;
                Loadphubanpp(mapID);

                CalcNearPoint();

                // The run ends once the index passes the last of the 36 points or "KTTL" arrives.
                // Then it waits 5 s, sends the party call with 232002, resets the index and
                // message, and waits 3 s.
                if (Myself.InPathPointIndex >= 36 || Myself.PacketMsg == "KTTL")       //Có 36 điểm từ 0 --> 35
                {
                    packetID = 232002;
                    System.Threading.Thread.Sleep(5000);  //nho them delay cua idol
                    GA.PartyDoSomething(this, true, 31, packetID, -1, 0);     //goi thành viên out phụ bản
                    Myself.InPathPointIndex = 0;
                    ResetPacketMsg();
                    System.Threading.Thread.Sleep(3000);
                }
                // Still runs on the ending call, by then with the index back at 0.
                PhuBanYTO(mapID);
            }
        }
        #endregion
    }
}
