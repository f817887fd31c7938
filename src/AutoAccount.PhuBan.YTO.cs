/*
 * Runs one pass of the timed group dungeon quest per call, and skips any call that comes within
 * 100 ms of the previous pass. Outside the dungeon it clears the per-run state, gathers the party
 * at (70,119) on map 4, waits for a full party and talks to the quest giver. Inside, it loads the
 * path points for map 1140, picks the nearest point and branches on InPathPointIndex (15, 27, 28,
 * 31, 33, 34). Each stage advances the index or clears its flags when a matching PacketMsg or
 * EventString code arrives. phubanFlag is the shared hand-off: a stage sets it to 1 to own the
 * pass, and while it is 0 PhuBanYTO(mapIndex) does the ordinary routing at the end.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using Newtonsoft.Json;
using Microsoft.VisualBasic;
using System.Threading;

namespace SydeDex
{
    public partial class AutoAccount : AllEnums
    {
        /// <summary>
        /// One throttled step of the quest state machine. All progress lives in Myself and MyFlag
        /// fields, so repeated calls continue where the last one stopped. Thread.Sleep calls below
        /// block the calling thread, for up to 7 seconds at a time.
        /// </summary>
        public void NhiemVuYTO()
        {
            // Throttle: if less than 100 ms has passed since DiPhuBanStamp, the whole call does
            // nothing. The stamp is refreshed just below, before any work, so a pass that returns
            // early still counts.
            if (frmLogin.GlobalTimer.ElapsedMilliseconds - this.Myself.DiPhuBanStamp >= 100L)  //Tiết giảm tài nguyên
            {
                // While this holds, the warning balloon is raised again on every throttled pass,
                // not just once.
                if (this.Myself.Menpai == Menpais.NGAMI && !Settings.cboxDanhQuai)
                {
                    GA.ShowBalloon(frmMain.langYTONgaMi, this.Myself.Name, this);
                }
                this.Myself.DiPhuBanStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                // Start-point branch. It runs on every pass made outside the dungeon map.
                if (!GA.IsInPhuBan(Myself.MapID, this))
                {
                    // Gathering point (70,119) on map 4. The same values feed the gather call, the
                    // move, the member position check and CallMoveTo below.
                    int pointX = 70;
                    int pointY = 119;
                    int mapNPC = 4;
                    int npcID = 0;
                    int callTalkNPCID = 401040;
                    int callTalkNPCExtra = -1;                          
                    // Clears every per-run flag and the loaded path, so the first pass inside the
                    // dungeon starts from a fresh state with actionFlag 0.
                    Myself.indexPPcalc = false;             //Reset các biến sẽ dùng trong các man sau
                    ResetEventString();
                    ResetPacketMsg();
                    Myself.actionFlag = 0;
                    MyFlag.dosomethingCounter = 0;
                    MyFlag.dosomethingFlag = 0;
                    Myself.QuestStep = 0;
                    MyFlag.phubanFlag = 0;
                    // Clearing the path and zeroing InPathPointIndex makes
                    // Loadphubanpp/CalcNearPoint rebuild the route on entry instead of reusing the
                    // last run's index.
                    if (this.Myself.InMapPathPoints.Count > 0)
                    {
                        this.Myself.InMapPathPoints.Clear();
                        this.Myself.InPathPointIndex = 0;
                    }
                    // Counter cycle 1→2→3→0: on pass 1 the party is summoned to the point; on pass
                    // 3 the counter drops to 0, so the next pass is 1 again. The summon therefore
                    // repeats once every three outside passes.
                    Myself.trieutapCounter++;
                    if (Myself.trieutapCounter == 1)
                    {
                        GA.TrieuTapToMyPos(this, pointX, pointY, mapNPC, true);
                    }
                    else if (Myself.trieutapCounter >= 3)
                    {
                        Myself.trieutapCounter = 0;
                    }
                    // GoToMyPos returns true only once the character has reached the gathering
                    // point. Until then the rest of the start logic waits.
                    if (GoToMyPos(pointX, pointY, mapNPC))                                       //Test xem đã đến đích hay chưa nếu đến đích thì interact
                    {
                        // WaitPartyFull(2, numPTLevel) must pass before anything is accepted, so
                        // the quest needs at least two other members of level numPTLevel or more.
                        if (WaitPartyFull(2, Settings.numPTLevel))
                        {
                            // Four-minute guard for party key 2. nhanQstamp is set on the first
                            // full-party pass. Once 240000 ms have passed it is cleared, and if
                            // cboxQ12AutoExtend is on, that option is switched off and the pass
                            // ends. If it is off, the pass just continues.
                            if (IsPartyKeyInt() == 2 && !Settings.cboxTuHuyNV)
                            {
                                if (MyFlag.nhanQstamp == 0)
                                {
                                    MyFlag.nhanQstamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                }
                                if (MyFlag.nhanQstamp > 0 && (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.nhanQstamp) >= 240000) //Nhận quest yto sau 4 phút nếu Q2 được chọn
                                {
                                    MyFlag.nhanQstamp = 0;
                                    if (frmLogin.GAuto.Settings.cboxQ12AutoExtend)
                                    {
                                        GA.WriteUserLog(frmMain.langQ2Over4min, this);
                                        frmLogin.GAuto.Settings.cboxQ12AutoExtend = false;
                                        return;
                                    }
                                }
                            }
                            // The name list is cleared before the party is pulled in, so the
                            // member check below works on fresh data.
                            MyFlag.NamePartyArray.Clear();
                            CallMoveTo(pointX, pointY);
                            GA.TrieuTapCaNhom(this, true, true);
                            // The talk goes ahead when CheckMemberGPS(7, ...) passes for the
                            // point, or the party key is 1, or the last finished quest
                            // (xongQstamp) was at most 150000 ms ago. Otherwise a 10-second
                            // warning balloon is shown and nothing else happens this pass.
                            if (CheckMemberGPS(7, pointX, pointY, mapNPC, -1) || IsPartyKeyInt() == 1 || (MyFlag.xongQstamp > 0 && (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.xongQstamp) <= 150000))
                            {
                                // With talkCounter at 0–2 the talk is attempted. The reset below
                                // always returns any value of 1 or more to 0, so in practice the
                                // counter stays at 0.
                                if (Myself.talkCounter <= 2)
                                {
                                    int talkDelay = 500;
                                    // Both follow-removal calls run first. The talk only happens
                                    // when IsPartyFollowed has dropped to 0, because talking while
                                    // followed is skipped.
                                    CallRemovePartyFollow();
                                    CallRemovePartyFollowSafe();
                                    if (Myself.IsPartyFollowed == 0)
                                    {
                                        // Two-step talk used everywhere in this method: first
                                        // CallTalkNPC(0, 0, npcID), then the quest id and extra
                                        // value, each followed by a fixed delay.
                                        CallTalkNPC(0, 0, npcID, false);
                                        System.Threading.Thread.Sleep(talkDelay);
                                        CallTalkNPC(callTalkNPCID, callTalkNPCExtra, npcID, false);
                                        System.Threading.Thread.Sleep(talkDelay);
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
                            else
                            {
                                GA.ShowBalloon(frmMain.langQ1KetMap, frmMain.langPhuBanTitleWarning, this, 10000);
                            }
                        }
                    }
                }
                // Dungeon branch. It is tested again instead of using else, so the same pass that
                // entered the map can already run it.
                if (GA.IsInPhuBan(this.Myself.MapID, this))
                {
                    int mapIndex = 1140;
                    // Loadphubanpp and CalcNearPoint must run before InMapPathPoints is indexed
                    // below. They are expected to leave InPathPointIndex inside the list,
                    // otherwise the Arrived lookup throws.
                    Loadphubanpp(mapIndex);
                    CalcNearPoint();
                    // Runs on at most two passes before point 15, while actionFlag is 0 and then
                    // 1. Each run adds "ytonpc" to the NPC name list and raises actionFlag by 1,
                    // so the flag reaches 2 and the block stops until a stage resets it.
                    if (this.Myself.InPathPointIndex < 15 && this.Myself.actionFlag <= 1) //nếu chưa đến điểm 15 thì auto đánh quái được chọn, đánh quái lên biến actionFlag lên 2 (else hủy DanhQuaiEffectConfig)
                    {
                        if (Settings.cboxDanhQuai)
                        {
                            GA.PartyDoSomething(this, false, 6, -1, -1); //use hunt skill config
                        }
                        string talkNPCNameTrans = "ytonpc";
                        AddNPCNameToArray(talkNPCNameTrans, 2);   //Đồng thời add tên nhân vật cần nói vào biến, cứ mỗi khi đến đích 1 lần nhập đúng tên nhân vật cần nói vào biến (điều này cũng để đảm bảo tính toán)
                        Myself.actionFlag += 1;
                    }
                    // Arrived and Cleared of the current path point. Cleared is only read when
                    // Arrived is set, so a point can never count as cleared without being arrived
                    // at.
                    bool isTargetArrived = false;
                    bool isTargetCleared = false;
                    if (this.Myself.InMapPathPoints[this.Myself.InPathPointIndex].Arrived)
                    {
                        isTargetArrived = true;
                        if (this.Myself.InMapPathPoints[this.Myself.InPathPointIndex].Cleared)
                        {

                            isTargetCleared = true;
                        }
                    }

                    // For game version 356 the route skips ahead. Any index below 15 becomes 15,
                    // and 16–26 becomes 27. For example, index 20 becomes 27, so the P27 stage
                    // runs in this same pass.
                    if (GA.CheckGameVersion(Target.VersionNum) == 356)
                    {
                        if (Myself.InPathPointIndex < 15)
                        {
                            Myself.InPathPointIndex = 15;
                        }
                        else if (16 <= Myself.InPathPointIndex && Myself.InPathPointIndex <= 26)
                        {
                            Myself.InPathPointIndex = 27;
                        }
                    }
                    #region YTO1 : Bên trong quá trình đánh quái : P15
                    // Stage P15: reach the NPC at (79,202), talk to it, then fight until one of
                    // two packet codes ends the stage.
                    if (this.Myself.InPathPointIndex == 15)
                    {
                        // If the point is not yet cleared, actionFlag is zeroed (else branch). The
                        // talk therefore restarts from a count of 0 whenever the point is left
                        // uncleared.
                        if (isTargetCleared)
                        {
                            // phubanFlag 1 keeps PhuBanYTO from running at the end of this pass
                            // while the stage owns movement.
                            MyFlag.phubanFlag = 1;
                            if (Myself.actionFlag <= 5)
                            {
                                int delaytime = 1000;
                                int pointX = 79;
                                int pointY = 202;
                                int callTalkNPCID = 402241;
                                int callTalkNPCExtra = 1;
                                double moveDis = GA.CalculateDistance(Myself.PosX, Myself.PosY, pointX, pointY);
                                // Beyond 2.5 units the character only moves this pass. The talk
                                // happens on a later pass once the distance is 2.5 or less,
                                // because moveDis is measured before the move.
                                if (moveDis > 2.5)
                                {
                                    CallMoveFlashPos(pointX, pointY);
                                }
                                if (moveDis <= 2.5)
                                {
                                    string NPCName = frmMain.langHoDienBao;
                                    // The NPC is searched by the language-table name first, then
                                    // by two shorter name fragments. Each later search only runs
                                    // while the earlier ones returned null.
                                    QuaiIndividual hodien = SearchNPCByName(NPCName);
                                    if (hodien != null)
                                    {
                                        int npcID = hodien.ID;
                                        System.Threading.Thread.Sleep(delaytime);
                                        CallTalkNPC(0, 0, npcID, false);
                                        System.Threading.Thread.Sleep(delaytime);
                                        CallTalkNPC(callTalkNPCID, callTalkNPCExtra, npcID, false);
                                        System.Threading.Thread.Sleep(delaytime);
                                    }
                                    if (hodien == null)
                                    {
                                        NPCName = "n báo";
                                        hodien = SearchNPCByName(NPCName);
                                        if (hodien != null)
                                        {
                                            int npcID = hodien.ID;
                                            System.Threading.Thread.Sleep(delaytime);
                                            CallTalkNPC(0, 0, npcID, false);
                                            System.Threading.Thread.Sleep(delaytime);
                                            CallTalkNPC(callTalkNPCID, callTalkNPCExtra, npcID, false);
                                            System.Threading.Thread.Sleep(delaytime);
                                        }
                                    }

                                    if (hodien == null)
                                    {
                                        NPCName = "n b";
                                        hodien = SearchNPCByName(NPCName);
                                        if (hodien != null)
                                        {
                                            int npcID = hodien.ID;
                                            System.Threading.Thread.Sleep(delaytime);
                                            CallTalkNPC(0, 0, npcID, false);
                                            System.Threading.Thread.Sleep(delaytime);
                                            CallTalkNPC(callTalkNPCID, callTalkNPCExtra, npcID, false);
                                            System.Threading.Thread.Sleep(delaytime);
                                        }
                                    }
                                    // When all three searches fail, the character stops on the
                                    // point and the monster list is written to the user log for
                                    // diagnosis.
                                    if (hodien == null)
                                    {
                                        CallMoveTo(pointX, pointY);
                                        GA.WriteUserLog("Không tìm thấy Hô Diên Báo, vui lòng báo cho Admin biết", this);
                                        string tempName = "";
                                        try
                                        {
                                            // Walks AllQuai from the end and logs a name only when
                                            // it differs from the one just logged. Only
                                            // back-to-back repeats are folded, so the same name
                                            // can still appear more than once.
                                            for (int i = this.MyQuai.AllQuai.Count - 1; i >= 0; i--)
                                            {
                                                QuaiIndividual quai = this.MyQuai.AllQuai[i];
                                                if (quai.Name != tempName)
                                                {
                                                    tempName = quai.Name;
                                                    GA.WriteUserLog("Quái {0}: {1}", this, i, tempName);
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            GA.WriteUserLog("Lỗi khi tìm NPC theo tên trong YTO. Nếu xảy ra lỗi auto vì điều này vui lòng báo cho Admin biết", this);
                                        }
                                    }
                                }
                            }
                            // Each pass that finds "npcyto" raises actionFlag by 1. Once it goes
                            // past 5, the move-and-talk block above is skipped and only fighting
                            // remains.
                            if (Myself.actionFlag <= 5)
                            {
                                QuaiIndividual NPCYTO = SearchNPCByName("npcyto");
                                if (NPCYTO != null && Myself.actionFlag <= 5)
                                {
                                    Myself.actionFlag += 1;
                                }
                            }
                            // Any positive actionFlag means fighting. Party follow is dropped
                            // first, then AttackQuai(3000) runs.
                            if (Myself.actionFlag > 0)
                            {
                                if (Myself.IsPartyFollowed == 1)
                                {
                                    CallRemovePartyFollow();
                                }
                                AttackQuai(3000);
                            }
                            // Either code ends the stage. The party runs action code 2, then waits
                            // 7 s only for "TDDDK", then runs code 12 with 4. Flags, the
                            // first-attack list and PacketMsg are reset, and phubanFlag 0 hands
                            // this pass to PhuBanYTO.
                            if ((Myself.PacketMsg == "TDDDK" || Myself.PacketMsg == "XQTTR"))
                            {
                                GA.PartyDoSomething(this, true, 2);
                                if (Myself.PacketMsg == "TDDDK")
                                {
                                    System.Threading.Thread.Sleep(7000);
                                }
                                GA.PartyDoSomething(this, true, 12, 4);
                                MyQuai.FirstAttackArray.Clear();
                                MyFlag.phubanFlag = 0;
                                Myself.actionFlag = 0;
                                ResetPacketMsg();
                            }
                        }
                        else
                        {
                            Myself.actionFlag = 0;
                        }
                    }
                    #endregion
                    #region YTO2 : Từ 15 đến 26, xài Sao PP, bỏ qua : P27
                    // Stage P27: talk to the NPC at this path point. The talk id is 402241 when
                    // Target.VersionNum is 3 and 402246 otherwise.
                    if (this.Myself.InPathPointIndex == 27)
                    {
                        if (isTargetCleared)
                        {
                            MyFlag.phubanFlag = 1;
                            int delayTime = 500;
                            int pointX = Myself.InMapPathPoints[Myself.InPathPointIndex].PosX;
                            int pointY = Myself.InMapPathPoints[Myself.InPathPointIndex].PosY;
                            int callTalkNPCID = 402241;
                            if (Target.VersionNum != 3)
                                callTalkNPCID = 402246;
                            int callTalkNPCExtra = 1;
                            double moveDis = GA.CalculateDistance(Myself.PosX, Myself.PosY, pointX, pointY);
                            if (moveDis > 2.5)
                            {
                                CallMoveFlashPos(pointX, pointY);
                            }
                            // The talk needs actionFlag 0, and nothing in this stage raises it.
                            // The talk is therefore repeated on every pass in range until a packet
                            // code arrives.
                            if (moveDis <= 2.5 && Myself.actionFlag == 0)
                            {
                                GA.TrieuTapCaNhom(this, true, true);
                                string NPCName = frmMain.langTienHoanhVu;
                                QuaiIndividual NPCPP = SearchNPCByName(NPCName);
                                if (NPCPP != null)
                                {
                                    int npcID = NPCPP.ID;
                                    System.Threading.Thread.Sleep(delayTime);
                                    CallTalkNPC(0, 0, npcID, false);
                                    System.Threading.Thread.Sleep(delayTime);
                                    CallTalkNPC(callTalkNPCID, callTalkNPCExtra, npcID, false);
                                    System.Threading.Thread.Sleep(delayTime);
                                }
                                else
                                {
                                    // When the NPC is not found, moving to the character's own
                                    // position stops it in place for the next pass.
                                    CallMoveTo((int)Myself.PosX, (int)Myself.PosY);
                                }
                            }
                            // "DCTXR" moves the route ahead by 3, from 27 to 30. No stage here
                            // handles 30, so phubanFlag 0 lets PhuBanYTO carry the party on.
                            if (Myself.PacketMsg == "DCTXR")
                            {
                                MyQuai.FirstAttackArray.Clear();
                                MyFlag.phubanFlag = 0;
                                Myself.actionFlag = 0;
                                Myself.InPathPointIndex = Myself.InPathPointIndex + 3;
                                ResetPacketMsg();
                            }
                            // "NCTHVR" clears the stage flags but keeps the index at 27.
                            // phubanFlag 0 hands this pass to PhuBanYTO, and the next pass repeats
                            // P27 from scratch.
                            if (Myself.PacketMsg == "NCTHVR")
                            {
                                MyQuai.FirstAttackArray.Clear();
                                MyFlag.phubanFlag = 0;
                                Myself.actionFlag = 0;
                                ResetPacketMsg();
                            }
                        }
                        else
                        {
                            Myself.actionFlag = 0;
                        }
                    }
                    #endregion
                    #region YTO3 : Đánh quái trên đường đến bở sông : P28
                    // Stage P28: fight near this path point until "TDCMT" arrives.
                    if (this.Myself.InPathPointIndex == 28)
                    {
                        if (isTargetCleared)
                        {
                            MyFlag.phubanFlag = 1;
                            // Runs once per stage entry. It needs HorseType -1, and raising
                            // actionFlag to 1 stops it from repeating.
                            if (Myself.actionFlag == 0 && Myself.HorseType == -1)
                            {
                                GA.PartyDoSomething(this, true, 2);
                                Myself.actionFlag += 1;
                            }
                            int pointX = Myself.InMapPathPoints[Myself.InPathPointIndex].PosX;
                            int pointY = Myself.InMapPathPoints[Myself.InPathPointIndex].PosY;
                            double moveDis = GA.CalculateDistance(Myself.PosX, Myself.PosY, pointX, pointY);
                            // A 10-unit radius is used here instead of 2.5, so fighting starts
                            // while still near the point.
                            if (moveDis > 10)
                            {
                                CallMoveFlashPos(pointX, pointY);
                            }
                            if (moveDis <= 10)
                            {
                                // When the party is still following, follow is dropped, there is a
                                // 1 s wait, and the party is gathered again before attacking.
                                if (Myself.IsPartyFollowed == 1)
                                {
                                    CallRemovePartyFollow();
                                    System.Threading.Thread.Sleep(1000);
                                    GA.TrieuTapCaNhom(this, true, true);
                                }
                                AttackQuai(3000);
                            }
                            // After a 3 s wait the stage ends and the index moves to 29.
                            // phubanFlag 0 gives the rest of this pass to PhuBanYTO.
                            if (Myself.PacketMsg == "TDCMT")
                            {
                                System.Threading.Thread.Sleep(3000);
                                MyFlag.phubanFlag = 0;
                                Myself.InPathPointIndex += 1;
                                ResetPacketMsg();
                            }
                        }
                    }
                    #endregion
                    #region YTO5 : Hái thuốc và đánh quái : P31
                    // Stage P31: moves between the path point and the fixed spot (154,96). Near
                    // that spot it calls CallLenNgua and party follow, then talks to the NPC found
                    // by the language-table name.
                    if (this.Myself.InPathPointIndex == 31)
                    {
                        if (isTargetCleared)
                        {
                            MyFlag.phubanFlag = 1;
                            int delayTime = 500;
                            int pointX = Myself.InMapPathPoints[Myself.InPathPointIndex].PosX;
                            int pointY = Myself.InMapPathPoints[Myself.InPathPointIndex].PosY;
                            int callTalkNPCID = 402249;
                            int callTalkNPCExtra = 1;
                            int hoainguyenthuocX = 154;
                            int hoainguyenthuocY = 96;
                            double moveDis = GA.CalculateDistance(Myself.PosX, Myself.PosY, hoainguyenthuocX, hoainguyenthuocY);
                            // Within 5 units of (154,96), CallLenNgua and a follow request are
                            // sent. Once every member is within 5 units, phubanFlag goes back to
                            // 0, so this stage skips the block below and PhuBanYTO routes the
                            // pass.
                            if (moveDis < 5) //Kiểm tra xem đã lái ngựa chưa khi gần tới NPCPP để hái thuốc
                            {
                                CallLenNgua();
                                CallRequestPartyFollow();
                                if (CheckMemberDistance(5, false))
                                {
                                    MyFlag.phubanFlag = 0;
                                }
                            }
                            // Still in the stage. The character moves to the path point only while
                            // it is far from both places. Being close to either one is enough to
                            // try the talk.
                            if (MyFlag.phubanFlag == 1)
                            {
                                double pointDis = GA.CalculateDistance(Myself.PosX, Myself.PosY, pointX, pointY);
                                if (pointDis > 2.5 && moveDis > 5)
                                {
                                    CallMoveFlashPos(pointX, pointY);
                                }
                                if (pointDis <= 2.5 || moveDis <= 5)
                                {
                                    // Follow is dropped only away from (154,96). Near it the
                                    // follow requested above is kept, and then the talk block
                                    // below does not run.
                                    if (moveDis > 5 && Myself.IsPartyFollowed == 1)
                                    {
                                        CallRemovePartyFollowSafe();
                                    }
                                    if (Myself.IsPartyFollowed == 0)
                                    {
                                        // Gathers the party at the path point on the current map,
                                        // then waits 2 s so members can arrive before the NPC is
                                        // searched.
                                        GA.TrieuTapToMyPos(this, pointX, pointY, this.Myself.MapID, true);
                                        System.Threading.Thread.Sleep(2000);
                                        string NPCName = frmMain.langHoaHachCan;
                                        QuaiIndividual NPCPP = SearchNPCByName(NPCName);
                                        // A found NPC's id is stored in NhiemVuQuaiID. When the
                                        // search fails that field is left as it was, so the talk
                                        // below depends on whatever value it already holds being 0
                                        // or more.
                                        if (NPCPP != null)
                                        {
                                            Myself.NhiemVuQuaiID = NPCPP.ID;
                                        }
                                        else
                                        {
                                            CallMoveTo((int)Myself.PosX, (int)Myself.PosY);
                                        }
                                        if (Myself.NhiemVuQuaiID >= 0)
                                        {
                                            int npcID = Myself.NhiemVuQuaiID;
                                            CallTalkNPC(0, 0, npcID, false);
                                            System.Threading.Thread.Sleep(delayTime);
                                            CallTalkNPC(callTalkNPCID, callTalkNPCExtra, npcID, false);
                                            System.Threading.Thread.Sleep(delayTime);
                                            // After the account's own two-step talk,
                                            // GA.PartyTalkNPC is called with the same npc ID,
                                            // id 402249 and extra value 1.
                                            GA.PartyTalkNPC(this, npcID, callTalkNPCID, callTalkNPCExtra, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region YTO end : P33, TDMDP
                    // Stage P33: a timed routine measured from MDPPlayDCTD, then the final fight,
                    // which ends on "TDMDP".
                    if (this.Myself.InPathPointIndex == 33)
                    {
                        if (isTargetCleared)
                        {
                            MyFlag.phubanFlag = 1;
                            bool checkDebuff = false;
                            // Runs when MDPPlayDCTD is 0 or 300000 ms (5 min) old. With the target
                            // at 1–96 % HP, CanAttackInt 28 and CanAttack(null) passing,
                            // checkDebuff is set. If the HP and CanAttackInt test fails, party
                            // codes 18 and 19 run instead.
                            if (MyFlag.MDPPlayDCTD == 0 || (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.MDPPlayDCTD) >= 300000)
                            {
                                if (MyQuai.TargetHPPercent <= 96 && MyQuai.TargetHPPercent > 0 && MyQuai.CanAttackInt == 28)
                                {
                                    if (CanAttack(null))
                                    {
                                        checkDebuff = true;
                                    }
                                }
                                else
                                {
                                    GA.PartyDoSomething(this, true, 18);
                                    GA.PartyDoSomething(this, true, 19);
                                }
                            }
                            // The windows below are ms since MDPPlayDCTD: up to 2000 runs code 16,
                            // 3000–4000 runs code 17, and 8000–17000 allows a finishing attack.
                            // When MDPPlayDCTD is 0 the difference is the full timer value, so
                            // these windows only fire early in a session.
                            if (MyFlag.MDPPlayDCTD > 0 || checkDebuff)
                            {
                                if ((frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.MDPPlayDCTD) <= 2000)
                                {
                                    GA.PartyDoSomething(this, true, 16);
                                }
                                if ((frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.MDPPlayDCTD) >= 3000 && (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.MDPPlayDCTD) <= 4000)
                                {
                                    GA.PartyDoSomething(this, true, 17);
                                }
                                if ((frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.MDPPlayDCTD) >= 8000 && (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.MDPPlayDCTD) <= 17000)
                                {
                                    // The finishing attack needs a current target at 1–15 % HP
                                    // that CanAttack accepts. nodelayAction is stamped on every
                                    // qualifying pass.
                                    if (Myself.CurrentTarget != null && Myself.CurrentTarget.HPPercent <= 15 && Myself.CurrentTarget.HPPercent > 0 && CanAttack(null))
                                    {
                                        MyFlag.nodelayAction = frmLogin.GlobalTimer.ElapsedMilliseconds;
                                        // dosomethingStamp is zeroed only when it is at least 2000
                                        // ms old, so action code 3 fires at most about once per 2
                                        // s from here. Each firing raises dosomethingCounter by 1.
                                        if ((frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.dosomethingStamp) >= 2000) //Không cho phép xử lý stamp = 0 từ nhiều bên, làm hỏng tính năng chờ
                                        {
                                            MyFlag.dosomethingStamp = 0; //Giảm delay nếu tấn công lần hai được kích hoạt tuy nhiên nodelayaction được kích hoạt đến dù chỉ 0.1ms
                                        }
                                        if (MyFlag.dosomethingStamp == 0)
                                        {
                                            GA.PartyDoSomething(this, true, 3);
                                            MyFlag.dosomethingCounter += 1;
                                        }
                                    }
                                }
                                // Because && binds tighter than ||, this is entered either in the
                                // 17000–30000 ms window (with useItemTriggerStamp unset or 180000
                                // ms old) or whenever checkDebuff is true.
                                if ((frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.MDPPlayDCTD) <= 30000 && (frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.MDPPlayDCTD) >= 17000
                                    && ((frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.useItemTriggerStamp) >= 180000 || MyFlag.useItemTriggerStamp == 0) || checkDebuff)
                                {
                                    // With ActionStatus 7, KhinhCongID is used when set. Otherwise
                                    // id 34 is sent and then the id from GetKhinhCongID.
                                    if (Myself.ActionStatus == 7)
                                    {
                                        if (MySkills.KhinhCongID > 0)
                                        {
                                            CallAttackTarget(-1, MySkills.KhinhCongID);
                                        }
                                        else
                                        {
                                            CallAttackTarget(-1, 34);
                                            CallAttackTarget(-1, GetKhinhCongID());
                                        }
                                    }
                                    GA.PartyDoSomething(this, false, 11, 1);
                                    GA.PartyDoSomething(this, true, 16);
                                    if (Target.VersionNum == 3)
                                    {
                                        GA.PartyDoSomething(this, true, 22, 1);
                                    }
                                    // Ends the pass here, so movement, event handling and
                                    // PhuBanYTO are skipped while this block fires.
                                    return;
                                }
                            }
                            int pointX = Myself.InMapPathPoints[Myself.InPathPointIndex].PosX;
                            int pointY = Myself.InMapPathPoints[Myself.InPathPointIndex].PosY;
                            double moveDis = GA.CalculateDistance(Myself.PosX, Myself.PosY, pointX, pointY);
                            // Move to within 6 units of the point. Once there, a party that is
                            // still following is released, gathered and sent codes 18 and 7 before
                            // fighting.
                            if (moveDis > 6)
                            {
                                CallMoveFlashPos(pointX, pointY);
                            }
                            if (moveDis <= 6)
                            {
                                if (Myself.IsPartyFollowed == 1)
                                {
                                    CallRemovePartyFollowSafe();
                                    GA.TrieuTapCaNhom(this, true, true);
                                    GA.PartyDoSomething(this, true, 18);
                                    GA.PartyDoSomething(this, true, 7);
                                }
                                AttackQuai(3000);
                                // With no monsters left, moving to the character's own position
                                // stops it.
                                if (this.MyQuai.AllQuai.Count == 0)
                                {
                                    CallMoveTo((int)Myself.PosX, (int)Myself.PosY);
                                }
                            }
                            // "TTBQC" in EventString triggers party code 7 with 1 once; the reset
                            // stops a repeat on later passes.
                            if (Myself.EventString == "TTBQC")
                            {
                                GA.PartyDoSomething(this, true, 7, 1);
                                ResetEventString();
                            }
                            // Completion, read from either EventString or PacketMsg. The
                            // actionFlag check makes the reward steps run once, because adding 2
                            // puts the flag above 1.
                            if (Myself.EventString == "TDMDP" || Myself.PacketMsg == "TDMDP")
                            {
                                if (Myself.actionFlag <= 1)
                                {
                                    GA.PartyDoSomething(this, true, 12, 1);
                                    GA.PartyDoSomething(this, true, 13, 1);
                                    // dosomethingHoisinhFlag is cleared, then code 22 is sent. Up
                                    // to three retries follow, 1 s apart, and each one runs only
                                    // while the flag is still 0; the last retry passes 2. At most
                                    // 3 s is spent waiting.
                                    MyFlag.dosomethingHoisinhFlag = 0;
                                    GA.PartyDoSomething(this, true, 22);
                                    if (MyFlag.dosomethingHoisinhFlag == 0)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        GA.PartyDoSomething(this, true, 22);
                                    }
                                    if (MyFlag.dosomethingHoisinhFlag == 0)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        GA.PartyDoSomething(this, true, 22);
                                    }
                                    if (MyFlag.dosomethingHoisinhFlag == 0)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        GA.PartyDoSomething(this, true, 22, 2);
                                    }
                                    GA.PartyDoSomething(this, true, 2);
                                    GA.PartyDoSomething(this, true, 17);
                                    Myself.actionFlag += 2;
                                    // YTOCounter counts completed runs for this account and is
                                    // written to the user log.
                                    MyFlag.YTOCounter += 1;
                                    GA.WriteUserLog(frmMain.langCompletedYTO, this, MyFlag.YTOCounter);
                                }
                                // Moves to P34 and records in YTOxongStamp a point 30000 ms from
                                // now. isTargetCleared is set to false, so the P34 block keeps
                                // phubanFlag unset and does not act on this pass's clear.
                                MyFlag.phubanFlag = 0;
                                MyFlag.MDPPlayDCTD = 0;
                                Myself.InPathPointIndex += 1;
                                isTargetCleared = false;
                                CallPartyFollowMe(6000);
                                MyFlag.YTOxongStamp = frmLogin.GlobalTimer.ElapsedMilliseconds + 30000;
                            }
                        }
                    }
                    // Stage P34: for the first 30 s, code 8 is sent (false) on every pass while
                    // the point is arrived at. After that, follow is dropped and code 8 runs
                    // according to dosomethingFlag.
                    if (this.Myself.InPathPointIndex == 34)
                    {
                        if (isTargetCleared)
                        {
                            MyFlag.phubanFlag = 1;
                        }
                        // After the deadline: with dosomethingFlag 0 there is a 5 s wait and then
                        // code 8 for this account only. With 1, code 8 goes to the party,
                        // MDPPlayDCTD is cleared and there is a 7 s wait.
                        if (MyFlag.YTOxongStamp < frmLogin.GlobalTimer.ElapsedMilliseconds)
                        {
                            CallRemovePartyFollow();
                            if (MyFlag.dosomethingFlag == 0)
                            {
                                System.Threading.Thread.Sleep(5000);
                                GA.PartyDoSomething(this, false, 8);
                            }
                            if (MyFlag.dosomethingFlag == 1)
                            {
                                GA.PartyDoSomething(this, true, 8);
                                MyFlag.MDPPlayDCTD = 0;
                                System.Threading.Thread.Sleep(7000);
                            }
                        }
                        else
                        {
                            if (isTargetArrived)
                            {
                                GA.PartyDoSomething(this, false, 8);
                            }
                        }
                    }
                    #endregion
                    // Default routing. Any stage that left phubanFlag at 0, including indexes with
                    // no stage block such as 29 or 30, is moved along the route by PhuBanYTO for
                    // map 1140.
                    if (MyFlag.phubanFlag == 0)
                    {
                        PhuBanYTO(mapIndex);
                    }
                }
            }
        }
    }
}
