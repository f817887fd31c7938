/*
 * Runs a repeating quest chain as a state machine kept in Myself.QuestStep. Step 0 walks to a
 * fixed spot on map 2. Step 1 talks to NPCs and accepts a quest, or stops the chain when the
 * rounds run out. Step 2 handles each quest type and waits for a target position, and step 3
 * travels to that target. Step 4 does the talk, purchase, gathering or hunting task, and step 5
 * returns to map 2 by item and marks the quest finished. State lives in Myself and MyFlag between
 * calls, and every wait uses Thread.Sleep on the calling thread.
 */
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Management;
using Newtonsoft.Json;

namespace SydeDex
{
	public partial class AutoAccount : AllEnums
	{
		public InventoryClass MyInventory = new InventoryClass();
		/// <summary>
		/// Cleared when the rounds run out, and read as the loop condition of the step 5 return
		/// wait.
		/// </summary>
		public bool IsAIEnabled { get; set; }
		
		/// <summary>
		/// Each call runs at most one pass through the steps. The step checks are separate ifs, not
		/// else-ifs, so a step that advances QuestStep falls through into the next step in the same
		/// call. For example, once step 2 sees positive NhiemVuPosX/Y it sets step 3, and the
		/// travel starts at once.
		/// </summary>
		public void NhiemVuBachHoaDuyen()
		{
			int pos_x = 185;
			int pos_y = 65;
			// Home map ID, used in step 0, in step 3 for type 3 and as the step 5 destination.
			int Hoa_Tieu_Ngan_map = 2;
			// Both yes/no keys hold the same value, and no_codes2 equals no_codes.
			int yes_no_key = 808200;
			int yes_codes = 220;
			int no_codes = 410;
			int yes_no_key2 = 808200;
			int no_codes2 = 410;
			bool canRun = false;
			
			// Nothing below runs unless the character is alive (HPPercent above 0) and has a
			// positive ID.
			if ((Myself.HPPercent > 0.0 && Myself.ID > 0)){
				canRun = true;
			}
			
			// Throttles the body to one pass per 300 ms, using LuyenKimStamp as the last-run time.
			if (canRun && (frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.LuyenKimStamp) >= 300L) {
				Myself.LuyenKimStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
				if(isInDiaPhu()){
					// Inside isInDiaPhu the call only moves to (12, 24) and returns, so no quest
					// step advances until the character leaves.
					CallMoveTo(12, 24);
					return;
				}
				
				// With no quest target, no step and no finished flag, calls CallToggleMission(1)
				// twice at most once every 10 s. Step 0 then checks whether a target position has
				// arrived.
				if (Myself.NhiemVuPosX == 0 && Myself.NhiemVuPosY == 0 && Myself.QuestStep == 0 && Myself.NhiemVuFinish == false && (frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.EventStamp) >= 10000L){
					Myself.EventStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
					CallToggleMission(1);
					Thread.Sleep(500);
					CallToggleMission(1);
					Thread.Sleep(300);
				}
				
				if (Myself.QuestStep == 0)
				{
					// A target that is already known and unfinished skips the walk to the quest
					// giver and goes straight to step 2.
					if (Myself.NhiemVuPosX > 0 && Myself.NhiemVuPosY > 0 && Myself.NhiemVuFinish == false){
						Myself.QuestStep = 2;
					}
					else{
						// Step 0 advances only when GoToMyPos reports arrival at (185, 65) on map
						// 2, so failed walks are retried on later calls.
						if(GoToMyPos(pos_x, pos_y, Hoa_Tieu_Ngan_map)){
							Thread.Sleep(500);
							Myself.QuestStep++;
						}
					}
				}
				
				if(Myself.QuestStep == 1){
					// The two-NPC talk sequence runs while BHDcounter is 1 or less. Each wait for
					// the quest frame gives up after 2 s, and then the menu choice is sent anyway.
					if(MyFlag.BHDcounter <= 1){
						CallTalkNPC(0, 0, 174, false, false);
						long BHD_stamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
						while(Myself.isQuestFrameShow == 0){
							Thread.Sleep(200);
							if(frmLogin.GlobalTimer.ElapsedMilliseconds - BHD_stamp > 2000L){
								break;
							}
						}
						CallTalkNPC(210252, 1, 174, false, false);
						Thread.Sleep(1000);
						CallMoveTo(183,66);
						Thread.Sleep(1000);
						CallTalkNPC(0, 0, 175, false, false);
						Thread.Sleep(1000);
						BHD_stamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
						while(Myself.isQuestFrameShow == 0){
							Thread.Sleep(200);
							if(frmLogin.GlobalTimer.ElapsedMilliseconds - BHD_stamp > 2000L){
								break;
							}
						}
						CallTalkNPC(210253, 1, 175, false, false);
						Thread.Sleep(1000);
						MyFlag.BHDcounter ++;
					}
					ResetEventString();
					ResetPacketMsg();
					CallResetNhiemVuData();
					// Trace of the stop path: an "HVQH" event sets BHDcounter to -4. On the next
					// call the counter is still 1 or less, so the talk sequence runs again and
					// raises it to -3. Since -3 is -2 or less, the chain then ends here. This path
					// also ends when soVongQHoa is 0 or less.
					if(frmLogin.GAuto.Settings.soVongQHoa <= 0 || MyFlag.BHDcounter <= -2){
						Myself.isBachHoaDuyen = false;
						this.IsAIEnabled = false;
						MyFlag.BHDcounter = 0;
						if(Settings.cboxBHDThoatKhiXong){
							GA.WriteUserLog("Đã hết {0} vòng nv Hoa. Thoát game theo cài đặt", this, new object[] { Myself.haihoaCounter });
							CallOutGame();
						}else{
							GA.WriteUserLog("Đã hết {0} vòng nv Hoa, dừng nhiệm vụ.", this, new object[] { Myself.haihoaCounter });
						}
						return;
					}
					Myself.actionFlag = 0;
					bool timedOut = false;
					long startStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
					long retryStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
					// Accept loop: it resends the talk and yes-choice whenever actionFlag is 0.
					// When the quest frame shows, it answers with no_codes and sets actionFlag to
					// 1. Every 3 s actionFlag is reset so the request is retried.
					while (Myself.isBachHoaDuyen)
					{
						if (Myself.actionFlag == 0)
						{
							CallTalkNPC(0, 0, 174, false, false);
							long frameStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
							while (Myself.isQuestFrameShow == 0)
							{
								Thread.Sleep(200);
								if ((frmLogin.GlobalTimer.ElapsedMilliseconds - frameStamp) > 2000L)
								{
									break;
								}
							}
							CallTalkNPC(yes_no_key, yes_codes, 174, false, false);
						}
						Thread.Sleep(500);
						if (Myself.isQuestFrameShow == 1)
						{
							ResetPacketMsg();
							CallTalkNPC(yes_no_key, no_codes, 174, false, false);
							Myself.actionFlag = 1;
							Thread.Sleep(500);
							if(Myself.NhiemVuFinish){
								CallTraNhiemVu();
							}
						}
						if ((frmLogin.GlobalTimer.ElapsedMilliseconds - retryStamp) >= 3000L)
						{
							Myself.actionFlag = 0;
							retryStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
						}
						// After 10 s timedOut forces an exit. If the quest is unfinished, the loop
						// moves on to step 2; if it is finished, it restarts from step 1.
						if ((frmLogin.GlobalTimer.ElapsedMilliseconds - startStamp) >= 10000L)
						{
							// CustomSleep is called with these numbers only after the 10 s mark,
							// and a true result only writes a log line.
							if(CustomSleep(6, 21600000)){
								GA.WriteUserLog(frmMain.langBachHoaDuyenALTQ, this, new object[0]);
							}
							timedOut = true;
						}
						if (Myself.NhiemVuFinish == false)
						{
							// Keeps waiting while no quest type has arrived and the 10 s limit has
							// not passed.
							if (Myself.NhiemVuType <= 0 && timedOut == false)
							{
								continue;
							}
							Myself.QuestStep++;
							Myself.actionFlag = 0;
							break;
						}
						if(Myself.EventString == "HVQH"){
							MyFlag.BHDcounter = -4;
							break;
						}
						if (Myself.EventString == "NVHF" || timedOut == true)
						{
							// A finished quest with "NVHF", or a timeout, clears the target and
							// path and stays at step 1, so the next call accepts again.
							Myself.QuestStep = 1;
							Myself.NhiemVuFinish = false;
							Myself.actionFlag = 0;
							if (Myself.OutMapPathPoints.Count > 0)
							{
								Myself.OutMapPathPoints.Clear();
							}
							CallResetNhiemVuData();
							Myself.actionFlag = 0;
							break;
						}
					}
				}
				
				if (Myself.QuestStep == 2)
				{
					// Types 2 and 3 register their target NPC and maps through
					// CallSetUpNhiemVuData. Types 3, 4 and 5 may instead be cancelled by the
					// settings, which returns to step 0 with the data reset.
					switch (Myself.NhiemVuType) {
						case 2:
							int duoi_tau_npc = 105;
							int duoi_tau_map = 123;
							int duoi_tau_map_ban_dau = 2;
							CallSetUpNhiemVuData(duoi_tau_npc, duoi_tau_map, duoi_tau_map_ban_dau, -1);
							break;
						case 3:
							if (this.Settings.cboxHuyNVNhatDo) {
								HuyNhiemVu(yes_no_key);
								Myself.QuestStep = 0;
								CallResetNhiemVuData();
								GA.WriteUserLog("Hủy nhiệm vụ hái hoa Thái Hồ theo cài đặt. 5 phút sau tự nhận lại", this, new object[0]);
								return;
							}
							
							int hai_hoa_npc = 279;
							int hai_hoa_map = 226;
							int hai_hoa_map_ban_dau = 4;
							CallSetUpNhiemVuData(hai_hoa_npc, hai_hoa_map, hai_hoa_map_ban_dau, -1);
							ClearPickedBocList();
							break;
						case 4:
							if (this.Settings.cboxHuyNVDanhQuai) {
								HuyNhiemVu(yes_no_key);
								Myself.QuestStep = 0;
								CallResetNhiemVuData();
								GA.WriteUserLog("Hủy nhiệm vụ đánh quái theo cài đặt. 5 phút sau tự nhận lại", this, new object[0]);
								return;
							}
							ClearPickedBocList();
							break;
						case 5:
							if (this.Settings.cboxHuyNVNhatDo) {
								HuyNhiemVu(yes_no_key);
								Myself.QuestStep = 0;
								CallResetNhiemVuData();
								GA.WriteUserLog("Hủy nhiệm vụ tìm đồ ở môn phái theo cài đặt. 5 phút sau tự nhận lại", this, new object[0]);
								return;
							}
							ClearPickedBocList();
							break;
					}
					// Each refresh of the target position counts one try, spaced at least 3 s
					// apart. After 3 tries without a position the chain drops back to step 0.
					if (Myself.NhiemVuPosX == 0 && Myself.NhiemVuPosY == 0 && (frmLogin.GlobalTimer.ElapsedMilliseconds - Myself.EventStamp) >= 3000L){
						Myself.EventStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
						CallToggleMission(1);
						Thread.Sleep(500);
						CallToggleMission(1);
						Thread.Sleep(500);
						MyFlag.BHDCheckQuestCounter++;
					}
					
					if (Myself.NhiemVuPosX > 0 && Myself.NhiemVuPosY > 0)
					{
						Myself.QuestStep++;
						MyFlag.BHDCheckQuestCounter = 0;
					}else if(MyFlag.BHDCheckQuestCounter >= 3){
						Myself.QuestStep = 0;
						MyFlag.BHDCheckQuestCounter = 0;
					}
				}

				if (Myself.QuestStep == 3)
				{
					// The hunt-cancel setting is checked again here, so a type 4 quest is still
					// dropped when it enters step 3 another way.
					if (Myself.NhiemVuType == 4 && this.Settings.cboxHuyNVDanhQuai) {
						HuyNhiemVu(yes_no_key);
						Myself.QuestStep = 0;
						CallResetNhiemVuData();
						GA.WriteUserLog("Hủy nhiệm vụ đánh quái theo cài đặt. 5 phút sau tự nhận lại", this, new object[0]);
						return;
					}
					bool hasQuestItem = false;
					if(Myself.NhiemVuType == 2){
						// For type 2, finding this item ID in slots 0 to 29 skips travel and the
						// task and jumps to step 5.
						for (int i = 0; i < 30; i++) {
							InventoryItem item = MyInventory.AllItems[i];
							if (item.ItemID == 30101039) {
								hasQuestItem = true;
								Myself.QuestStep = 5;
							}
						}
					}
					if(!hasQuestItem){
						if(Myself.MapID == Hoa_Tieu_Ngan_map && Myself.NhiemVuType == 3){
							// A type 3 quest taken on map 2 first walks to (98, 167) on map 11.
							// The step is not advanced here, so later calls go on from the new
							// map.
							GoToMyPos(98, 167, 11);
						}else if(IsInPhaiPhuBan() && Myself.NhiemVuType == 5){
							Myself.QuestStep++;
						}else{
							// On arrival the target is copied to the _Save fields. Step 4 restores
							// them when it has to step back to step 3.
							if (GoToMyPos(Myself.NhiemVuPosX, Myself.NhiemVuPosY, Myself.NhiemVuMapID))
							{
								Myself.NhiemVuPosX_Save = Myself.NhiemVuPosX;
								Myself.NhiemVuPosY_Save = Myself.NhiemVuPosY;
								Myself.NhiemVuMapID_Save = Myself.NhiemVuMapID;
								Myself.QuestStep++;
							}
						}
					}
				}

				if (Myself.QuestStep == 4)
				{
					switch(Myself.NhiemVuType){
						case 1:
							ResetEventString();
							ResetPacketMsg();
							Thread.Sleep(1500);
							Myself.actionFlag = 0;
							bool talkTimedOut = false;
							long talkStartStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
							long talkRetryStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
							// Talk task: the position-based talk is resent every 2 s until
							// PacketMsg is "NVBHD" or 10 s pass. Either way the step advances.
							while (Myself.isBachHoaDuyen){
								if (Myself.actionFlag == 0){
									CallTalkNPCByPos(yes_no_key2, no_codes2, Myself.NhiemVuPosX, Myself.NhiemVuPosY, true);
									Myself.actionFlag = 1;
								}
								Thread.Sleep(500);
								if ((frmLogin.GlobalTimer.ElapsedMilliseconds - talkRetryStamp) >= 2000L){
									Myself.actionFlag = 0;
									talkRetryStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
								}
								if ((frmLogin.GlobalTimer.ElapsedMilliseconds - talkStartStamp) >= 10000L){
									talkTimedOut = true;
								}
								if (talkTimedOut || Myself.PacketMsg == "NVBHD"){
									Myself.QuestStep++;
									Myself.actionFlag = 0;
									break;
								}
							}
							break;
						case 2:
							CallTalkNPC(0, 0, 12, false, false);
							Thread.Sleep(300);
							CallTalkNPC(2027, 0, 12, false, false);
							Thread.Sleep(1000);
							// The purchase is sent once and the step advances without checking the
							// result.
							CallBuyItemPacket(17, 12, Myself.MapID, 20);
							Thread.Sleep(500);
							Myself.QuestStep++;
							break;
						case 3:
							DiTimBauVat(801, 4, false, "");
							// After the "HHXR" event, a flash move to the current position and
							// setting IDLE stop any movement before the step advances.
							if (Myself.EventString == "HHXR"){
								CallMoveFlashPos((int)Myself.PosX, (int)Myself.PosY);
								Myself.Status = CharStatuses.IDLE;
								Myself.QuestStep++;
							}
							break;
						case 4:
							if (this.Settings.cboxHuyNVDanhQuai) {
								HuyNhiemVu(yes_no_key);
								Myself.QuestStep = 0;
								CallResetNhiemVuData();
								GA.WriteUserLog("Hủy nhiệm vụ đánh quái theo cài đặt. 5 phút sau tự nhận lại", this, new object[0]);
								return;
							}
							if(IsInPhaiMap()){
								int nguoi_nguoi_x = 0, nguoi_nguoi_y = 0;
								int nguoi_id = 0, nguoi_menu_type = 0, nguoi_index = 0;
								// The first PhuBanPath whose MapIDNgoai matches the current map
								// gives the NPC to talk to. With no match the coordinates stay 0
								// and nothing happens on this call.
								foreach(PhuBanPath path in frmLogin.GAuto.PhuBanPathDB){
									if(path.MapIDNgoai == Myself.MapID){
										nguoi_nguoi_x = path.NPCPosX;
										nguoi_nguoi_y = path.NPCPosY;
										nguoi_id = path.NPCID;
										nguoi_menu_type = path.NPCMenuTypeID1;
										nguoi_index = path.NPCMenuIndex1;
										break;
									}
								}
								
								if(nguoi_nguoi_x > 0 && nguoi_nguoi_y > 0){
									double distance_to_nguoi = GA.CalculateDistance(Myself.PosX, Myself.PosY, nguoi_nguoi_x, nguoi_nguoi_y);
									// Worked case: the flash move is used while the distance to
									// the NPC is above 3. Within 3, the movement flags are cleared
									// and previousMapID is recorded, and then the entry menu is
									// chosen.
									if(distance_to_nguoi > 3){
										CallMoveFlashPos(nguoi_nguoi_x, nguoi_nguoi_y);
									}else{
										Myself.Status = CharStatuses.IDLE;
										Myself.MinorStatus = CharStatuses.IDLE;
										Myself.MoveLongTrigger = false;
										Myself.SavedStatus = CharStatuses.IDLE;
										Myself.UseAutoMove = false;
										Myself.previousMapID = Myself.MapID;
										CallTalkNPC(0, 0, nguoi_id, false, false);
										Thread.Sleep(300);
										CallTalkNPC(nguoi_menu_type, nguoi_index, nguoi_id, false, false);
										Thread.Sleep(1500);
										if(Myself.isMessageBox_Self == 1){
											CallStartAutoMoveClick();
										}
									}
								}
							}else if(IsInPhaiPhuBan()){
								// A mismatch between the target map and the current map triggers a
								// target refresh instead of movement.
								if(Myself.NhiemVuMapID != Myself.MapID){
									CallToggleMission(1);
									Thread.Sleep(500);
									CallToggleMission(1);
									Thread.Sleep(500);
								}else{
									// On map 146, being within 5 of (91, 144) triggers a flash
									// move to (96, 126) and a 5 s pause before the normal distance
									// check.
									if(Myself.MapID == 146){
										double distance_to_loc = GA.CalculateDistance(Myself.PosX, Myself.PosY, 91, 144);
										if(distance_to_loc < 5){
											Thread.Sleep(1000);
											CallMoveFlashPos(96, 126);
											Thread.Sleep(5000);
										}
									}

									double distance = GA.CalculateDistance(Myself.PosX, Myself.PosY, Myself.NhiemVuPosX, Myself.NhiemVuPosY);
									// Examples: at distance 40, CallLenNgua runs and then the
									// in-map move; at 30, only the move runs; at 15, the code
									// attacks and picks up.
									if(distance > 20){
										if(distance > 35){
											CallLenNgua();
										}
										CallInMapMove(Myself.NhiemVuPosX, Myself.NhiemVuPosY, false);
									}else{
										bool enoughItems = false;
										if(MyFlag.itemCheckStamp == 0){
											MyFlag.itemCheckStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
										}
										
										// The item count is checked once each time 5 s pass since
										// itemCheckStamp was set. The step advances when slots 60 to
										// 79 hold this item ID with a count of 10 or more.
										if(frmLogin.GlobalTimer.ElapsedMilliseconds - MyFlag.itemCheckStamp > 5000L){
											MyFlag.itemCheckStamp = 0;
											for(int i = 60; i < 80; i++){
												InventoryItem item = MyInventory.AllItems[i];
												if(item.ItemID == 40004498){
													if(item.ItemCount >= 10){
														enoughItems = true;
														break;
													}
												}
											}
										}
										
										if(enoughItems){
											Myself.QuestStep++;
											Myself.actionFlag = 0;
											return;
										}
										
										AttackQuai(3000);
										NhatBoc(5000);
									}
								}
								// A "NDDR" packet message also completes the hunt, even while
								// still moving.
								if(Myself.PacketMsg == "NDDR"){
									Myself.QuestStep++;
									Myself.actionFlag = 0;
								}
							}else{
								// Outside both kinds of map, the saved target is restored and the
								// chain steps back to 3 to travel there again.
								Myself.NhiemVuPosX = Myself.NhiemVuPosX_Save;
								Myself.NhiemVuPosY = Myself.NhiemVuPosY_Save;
								Myself.NhiemVuMapID = Myself.NhiemVuMapID_Save;
								Myself.QuestStep--;
							}
							break;
						case 5:
							if(IsInPhaiMap()){
								int door_x = 0, door_y = 0;
								int ground_id = 0, menu_type = 0, menu_index = 0;
								foreach(PhuBanPath path in frmLogin.GAuto.PhuBanPathDB){
									if(path.MapIDNgoai == Myself.MapID){
										door_x = path.NPCPosX;
										door_y = path.NPCPosY;
										ground_id = path.NPCID;
										menu_type = path.NPCMenuTypeID1;
										menu_index = path.NPCMenuIndex1;
										break;
									}
								}
								
								if(door_x > 0 && door_y > 0){
									double door_distance = GA.CalculateDistance(Myself.PosX, Myself.PosY, door_x, door_y);
									if(door_distance > 4){
										CallMoveFlashPos(door_x, door_y);
									}else{
										Myself.Status = CharStatuses.IDLE;
										Myself.MinorStatus = CharStatuses.IDLE;
										Myself.MoveLongTrigger = false;
										Myself.SavedStatus = CharStatuses.IDLE;
										Myself.UseAutoMove = false;
										Myself.previousMapID = Myself.MapID;
										CallTalkNPC(0, 0, ground_id, false, false);
										Thread.Sleep(300);
										CallTalkNPC(menu_type, menu_index, ground_id, false, false);
										Thread.Sleep(1500);
										if(Myself.isMessageBox_Self == 1){
											CallStartAutoMoveClick();
										}
									}
								}
							}else if(IsInPhaiPhuBan()){
								// With no recorded previousMapID, it is taken from PhuBanPathDB
								// entries whose MapIDTrong matches the current map, and the last
								// match wins. The search itself starts on the next call.
								if(Myself.previousMapID <= 0){
									if(frmLogin.GAuto.PhuBanPathDB.Count > 0){
										foreach(PhuBanPath path in frmLogin.GAuto.PhuBanPathDB){
											if(path.MapIDTrong == Myself.MapID){
												Myself.previousMapID = path.MapIDNgoai;
											}
										}
									}
								}else{
									if(Myself.MapID == 146){
										double distance_to_loc = GA.CalculateDistance(Myself.PosX, Myself.PosY, 91, 144);
										if(distance_to_loc < 5){
											Thread.Sleep(1000);
											CallMoveFlashPos(96, 126);
											Thread.Sleep(5000);
										}
									}
									DiTimBauVat(800, Myself.previousMapID, false, "");
								}
								if (Myself.EventString == "HHXR"){
									CallMoveFlashPos((int)Myself.PosX, (int)Myself.PosY);
									Myself.Status = CharStatuses.IDLE;
									Myself.QuestStep++;
								}
							}else{
								Myself.NhiemVuPosX = Myself.NhiemVuPosX_Save;
								Myself.NhiemVuPosY = Myself.NhiemVuPosY_Save;
								Myself.NhiemVuMapID = Myself.NhiemVuMapID_Save;
								Myself.QuestStep--;
							}
							break;
					}
				}
				
				if (Myself.QuestStep == 5){
					bool daDen = false;
					bool canFinish = false;
					// Away from map 2, SearchDVP picks the inventory slot of the item to use. With
					// no such slot, the quest is marked finished in place.
					if (Myself.MapID != Hoa_Tieu_Ngan_map)
					{
						int itemIndex = -1;
						if (itemIndex == -1)
						{
							itemIndex = SearchDVP(Hoa_Tieu_Ngan_map);
						}
						if (itemIndex >= 0)
						{
							CallXuongNgua();
							if(IsInPhaiPhuBan()){
								CallTangHinh();
								Thread.Sleep(700);
							}
							CallUseItem(itemIndex, Myself.ID, 0, 0, 0, 0);
							long useStartStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
							long useStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
							// Waits for arrival on map 2 or a scene transition. While ActionStatus
							// is not 5, the item is reused every 9 s, and the wait is abandoned
							// after 60 s.
							while (IsAIEnabled)
							{
								if (Myself.MapID == Hoa_Tieu_Ngan_map)
								{
									daDen = true;
									break;
								}
								if (Myself.isSceneTrans == 1)
								{
									Thread.Sleep(2000);
									daDen = true;
									break;
								}
								if ((frmLogin.GlobalTimer.ElapsedMilliseconds - useStamp) >= 9000L && Myself.ActionStatus != 5)
								{
									if(IsInPhaiPhuBan()){
										CallTangHinh();
										Thread.Sleep(700);
									}
									CallUseItem(itemIndex, Myself.ID, 0, 0, 0, 0);
									useStamp = frmLogin.GlobalTimer.ElapsedMilliseconds;
								}
								if (((frmLogin.GlobalTimer.ElapsedMilliseconds - useStartStamp) >= 60000L) && Myself.ActionStatus != 5)
								{
									break;
								}
								Thread.Sleep(500);
							}
							canFinish = true;
						}
						else
						{
							canFinish = true;
						}
					}else{
						canFinish = true;
					}
					if (canFinish)
					{
						// Still inside the instance map without a transition, the code moves to
						// the exit of the matching PhuBanPath and returns, keeping step 5 for the
						// next call.
						if(IsInPhaiPhuBan() && daDen == false){
							int door_x = 0, door_y = 0;
							if(frmLogin.GAuto.PhuBanPathDB.Count > 0){
								foreach(PhuBanPath path in frmLogin.GAuto.PhuBanPathDB){
									if(path.MapIDTrong == Myself.MapID){
										door_x = path.ExitX;
										door_y = path.ExitY;
									}
								}
							}
							CallLenNgua();
							CallInMapMove(door_x, door_y, true);
							return;
						}
						// Marking the quest finished and resetting to step 0 lets the next call go
						// back to the quest giver to hand it in.
						Myself.NhiemVuFinish = true;
						Myself.QuestStep = 0;
						CallResetNhiemVuData();
					}
				}
			}
		}
	}
}
