/*
 * Drives two script commands for the character and tests map points against blocked rectangles.
 * MoveTalkNPCScript parses a target point and talk parameters, then moves toward the point. Once
 * close enough, it picks an NPC near the point, talks to it and marks the command finished.
 * MoveHaiDuocScript picks the nearest eligible node that was not recently gathered and is not in a
 * blocked area. It then either moves to that node or, within range, gathers it, records it in a
 * ring of picked nodes and picks up the loot; with no node it moves to a fallback point. Both
 * script methods share state in Myself, MyQuai and MyBoc, and CheckIgnoredArea supplies the
 * blocked-area test used during node selection.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace SydeDex
{
    public partial class AutoAccount : AllEnums
    {
        /// <summary>
        /// Handles the movetalknpc command, which needs at least six parameters in this order:
        /// target X, target Y, talk event (menu id), menu index, search NPC ID and a flag. cmd.Status
        /// becomes FINISHED only after a talk, when no NPC is found near the point, or on an
        /// exception; every other path leaves it unchanged.
        /// </summary>
        public void MoveTalkNPCScript(GScriptCommand cmd)
        {
            try
            {
                if (cmd != null)
                {
                    string temp = cmd.Command.ToLower();
                    int posX = 0;
                    int posY = 0;
                    int TalkNPCID = 0;
                    int TalkNPCEvent = 0;
                    int SearchNPCID = -1;
                    bool talkFirst = false;
                    if (temp == "movetalknpc" && cmd.Count >= 6)
                    {
                        // int.TryParse stores 0 when a value fails to parse, so a bad fifth
                        // parameter makes SearchNPCID 0 rather than -1, and a bad flag leaves
                        // talkFirst false.
                        int.TryParse(cmd.Params[0].ToString(), out posX);
                        int.TryParse(cmd.Params[1].ToString(), out posY);
                        int.TryParse(cmd.Params[2].ToString(), out TalkNPCEvent);
                        int.TryParse(cmd.Params[3].ToString(), out TalkNPCID);
                        int.TryParse(cmd.Params[4].ToString(), out SearchNPCID);
                        bool.TryParse(cmd.Params[5].ToString(), out talkFirst);
                        // A zero coordinate on either axis makes the whole call do nothing.
                        if (posX != 0 && posY != 0)
                        {
                            double distance = GA.CalculateDistance(Myself.PosX, Myself.PosY, posX, posY);
                            // The two ranges overlap: at a distance of 7, for example, a move is
                            // still issued and the NPC search below also runs in the same call.
                            if (distance > 4)
                            {
                                Myself.TargetX = (posX);
                                Myself.TargetY = (posY);
                                this.CallMoveFlashPos(posX, posY);
                                Myself.Status = CharStatuses.GOGOGO;
                            }
                            if (distance <= 10)
                            {
                                double QuaiDis = 9999;
                                // -1 means no NPC ID was supplied, so one is looked up among the
                                // entities in MyQuai that lie within 10 of the target point.
                                if (SearchNPCID == -1)
                                {
                                    QuaiIndividual NPCQuai = null;
                                    for (int index = MyQuai.AllQuai.Count - 1; index >= 0; index--)
                                    {
                                        QuaiIndividual ele = MyQuai.AllQuai[index];
                                        distance = GA.CalculateDistance(posX, posY, ele.PosX, ele.PosY);
                                        // QuaiDis follows the nearest entity that passes IsNPC,
                                        // so a nearer monster or player does not hide the NPC.
                                        if (distance <= 10 && distance < QuaiDis)
                                        {
                                            if (this.IsNPC(ele))
                                            {
                                                QuaiDis = distance;
                                                NPCQuai = ele;
                                            }
                                        }
                                    }
                                    if (NPCQuai != null)
                                        SearchNPCID = NPCQuai.ID;
                                }
                                else
                                    QuaiDis = distance;
                                // The talk happens only when an ID is known and the nearest
                                // NPC (or, for a given ID, the character) is within 4 of the
                                // target point.
                                if (SearchNPCID != -1 && QuaiDis <= 4)
                                {
                                    // With the flag set, a first CallTalkNPC with event and ID 0
                                    // is sent, followed by a 500 ms pause before the real request.
                                    if (talkFirst)
                                    {
                                        this.CallTalkNPC(0, 0, SearchNPCID, false, false);
                                        System.Threading.Thread.Sleep(500);
                                    }
                                    this.CallTalkNPC(TalkNPCEvent, TalkNPCID, SearchNPCID, false, false);
                                    // Only for this event value is the NPC's ID also stored in
                                    // Myself.DuaNPCID.
                                    if (TalkNPCEvent == 808150) {
                                        Myself.DuaNPCID = SearchNPCID;
                                    }
                                    System.Threading.Thread.Sleep(1000);
                                    cmd.Status = ScriptStatuses.FINISHED;
                                }
                                else if (SearchNPCID == -1)
                                {
                                    // No NPC was found near the point, so the command ends without
                                    // talking.
                                    cmd.Status = ScriptStatuses.FINISHED;
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception)
            {
                // MessageBox.Show blocks until the box is closed; only after that is the command
                // marked finished.
                MessageBox.Show("Lỗi function MoveTalkNPCScript", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (cmd != null)
                    cmd.Status = ScriptStatuses.FINISHED;
            }
        }

        /// <summary>
        /// Handles the haiduoc and khaikhoang commands, whose two parameters give a fallback point
        /// used only when no eligible node is found. Each call performs one step: a move, a
        /// gathering attempt, or the fallback move.
        /// </summary>
        public void MoveHaiDuocScript(GScriptCommand cmd)
        {
            int Timeout = 0;
            if (cmd != null)
            {
                string temp = cmd.Command.ToLower();
                int X = 0, Y = 0;
                if ((temp == "haiduoc" || temp == "khaikhoang") && cmd.Count >= 2)
                {
                    int.TryParse(cmd.Params[0].ToString(), out X);
                    int.TryParse(cmd.Params[1].ToString(), out Y);
                    long StartTimeStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
                    NewBoc NearestBoc = null;
                    double MinDist = 9999;
                    // Scans nodes from the end of AllBocs; because the distance test is a strict
                    // less-than, a tie keeps the node with the higher index.
                    for (int index1 = MyBoc.AllBocs.Count - 1; index1 >= 0; index1--)
                    {
                        bool Skip = false;
                        NewBoc ele = MyBoc.AllBocs[index1];
                        for (int i = 0; i < MyBoc.PickedBocList.Count; i++)
                        {
                            NewBoc box = MyBoc.PickedBocList[i];
                            // A node counts as already picked only if an entry in PickedBocList
                            // has the same nonzero BocID and lies within 0.5 on both axes. A node
                            // that reuses an ID at another spot is therefore still eligible.
                            if (box.BocID != 0 && box.BocID == ele.BocID && Math.Abs(box.PosX - ele.PosX) <= 0.5 && Math.Abs(box.PosY - ele.PosY) <= 0.5)
                            {
                                Skip = true;
                                break;
                            }
                        }
                        if (!Skip)
                        {
                            // Nodes with a zero ID or a zero coordinate are never chosen.
                            if (ele.BocID == 0 || ele.PosX == 0 || ele.PosY == 0)
                            {
                                Skip = true;
                            }
                            else
                            {
                                bool typeEnabled = false;
                                // typeEnabled tells if the node's type falls in a range whose setting
                                // is on: types 1 to 10 need cboxKhaiKhoang, and types 101 to 126
                                // need cboxHaiDuoc. Any other type is never chosen.
                                if (ele.BocType >= 1 && ele.BocType <= 10)
                                {
                                    if (Settings.cboxKhaiKhoang)
                                    {
                                        typeEnabled = true;
                                    }
                                }
                                else if (ele.BocType >= 101 && ele.BocType <= 126)
                                {
                                    if (Settings.cboxHaiDuoc)
                                    {
                                        typeEnabled = true;
                                    }
                                }
                                if (typeEnabled)
                                {
                                    double dis = GA.CalculateDistance(Myself.PosX, Myself.PosY, ele.PosX, ele.PosY);
                                    bool InIgnoreArea = this.CheckIgnoredArea(ele.PosX, ele.PosY);
                                    // When either of these settings is on, every node is treated
                                    // as blocked, so none is chosen and the fallback move runs
                                    // instead.
                                    if (Settings.cboxKhoangDuoc || Settings.cboxATAB)
                                    {
                                        InIgnoreArea = true;
                                    }
                                    if (dis < MinDist && !InIgnoreArea)
                                    {
                                        MinDist = dis;
                                        NearestBoc = ele;
                                    }
                                }
                            }
                        }
                    }
                    if (NearestBoc != null)
                    {
                        double distance = GA.CalculateDistance(Myself.PosX, Myself.PosY, NearestBoc.PosX, NearestBoc.PosY);
                        // Beyond 7, the character is sent toward the node's truncated coordinates
                        // and the method returns. If IsMoveStuck reports true, nothing is issued
                        // on this call.
                        if (distance > 7)
                        {
                            if (!IsMoveStuck())
                            {
                                CallMoveFlashPos((int)NearestBoc.PosX, (int)NearestBoc.PosY);
                                return;
                            }
                        }
                        else
                        {
                            // Reset followed by Start restarts the LastPostStamp stopwatch from
                            // zero.
                            Myself.LastPostStamp.Reset();
                            Myself.LastPostStamp.Start();
                            if (Myself.HorseType != -1 && !Settings.cboxKhoangDuoc)
                            {
                                CallMounting();
                            }
                            // The collect call is sent only when the character is not already
                            // collecting, and is followed by a one-second wait.
                            if (Myself.ActionStatus != CharActionStatuses.PLAY_COLLECT)
                            {
                                this.CallThocBocFunc(NearestBoc.BocID);
                                Thread.Sleep(1000);
                            }
                            // When EventString is "KDCD", the node is written into PickedBocList
                            // at CurrentPickedIndex, which then advances and wraps. With 5 slots
                            // and the index at 4, slot 4 is overwritten and the index returns to
                            // 0, so the oldest entry is replaced next.
                            if (Myself.EventString == "KDCD")
                            {
                                if (NearestBoc.BocID > 0)
                                {
                                    this.MyBoc.PickedBocList[this.MyBoc.CurrentPickedIndex].BocID = NearestBoc.BocID;
                                    this.MyBoc.PickedBocList[this.MyBoc.CurrentPickedIndex].PosX = NearestBoc.PosX;
                                    this.MyBoc.PickedBocList[this.MyBoc.CurrentPickedIndex].PosY = NearestBoc.PosY;
                                    this.MyBoc.CurrentPickedIndex++;
                                    if (this.MyBoc.CurrentPickedIndex >= this.MyBoc.PickedBocList.Count)
                                    {
                                        this.MyBoc.CurrentPickedIndex = 0;
                                    }
                                }
                                this.ResetBocPre(NearestBoc.BocID);
                                Myself.Status = CharStatuses.IDLE;
                                ResetEventString();
                            }
                            // While the action status stays GOLD_MINE, this polls every 300 ms and
                            // picks up all items once BocShow equals 1.
                            while (Myself.ActionStatus == CharActionStatuses.GOLD_MINE)
                            {
                                Thread.Sleep(300);
                                if (Myself.BocShow == 1)
                                {
                                    this.CallPickAllItems();
                                    Thread.Sleep(300);
                                    break;
                                }
                            }
                            if (Timeout > 0 && frmLogin.GlobalTimer.ElapsedMilliseconds - StartTimeStamp > Timeout)
                            {
                                return;
                            }
                            // Setting GOGOGO here overrides the IDLE status set in the "KDCD"
                            // branch above.
                            Myself.Status = CharStatuses.GOGOGO;
                            return;
                        }
                    }
                    else if (NearestBoc == null)
                    {
                        // With no eligible node, the character is sent to the fallback point,
                        // which is also stored as its target.
                        Myself.TargetX = (X);
                        Myself.TargetY = (Y);
                        this.CallInMapMove(X, Y, true);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true when the point lies strictly inside any ignored rectangle listed for the
        /// current map. A point on an edge, such as X equal to X1, is not inside, and a rectangle
        /// with X1 greater than X2 never matches.
        /// </summary>
        public bool CheckIgnoredArea(float X, float Y)
        {
            foreach (IgnoredAreaDBElement ele in frmLogin.GAuto.IgnoredAreaDB)
            {
                if (ele.MapID == Myself.MapID && (X > ele.X1 && X < ele.X2 && Y > ele.Y1 && Y < ele.Y2))
                    return true;
            }
            return false;
        }
    }
}
