/*
 * Script command handlers of the account. RunScriptCommand sends each command of a GScript to its
 * handler; GScriptRunner calls it once per step with the current command, and moves on once the
 * handler has set the command's Status to FINISHED.
 */
using System;
using System.Threading;

namespace SydeDex
{
	public partial class AutoAccount : AllEnums
	{
		/// <summary>
		/// Runs one step of the command through its handler.
		/// </summary>
		public void RunScriptCommand(GScriptCommand cmd)
		{
			switch (cmd.Command.ToLower())
			{
				case "movetalknpc":
					MoveTalkNPCScript(cmd);
					break;
				case "haiduoc":
				case "khaikhoang":
					MoveHaiDuocScript(cmd);
					break;
				case "moveto":
					MoveToScript(cmd);
					break;
				case "delay":
					DelayScript(cmd);
					break;
				case "unmount":
					UnmountScript(cmd);
					break;
				case "gotobang":
					GoToBangScript(cmd);
					break;
				case "getthanhbangid":
					GetThanhBangIDScript(cmd);
					break;
				case "nhanquestduahau":
					NhanQuestDuaHauScript(cmd);
					break;
				case "portalconfirm":
					PortalConfirmScript(cmd);
					break;
				case "playsound":
					PlaySoundScript(cmd);
					break;
				case "pickallboc":
					PickAllBocScript(cmd);
					break;
			}
		}

		/// <summary>
		/// moveto,x,y[,map]: travels to (x,y) on the map (the current map when none is given);
		/// finished on arrival.
		/// </summary>
		private void MoveToScript(GScriptCommand cmd)
		{
			int x = int.Parse(cmd.Params[0]);
			int y = int.Parse(cmd.Params[1]);
			int mapID = Myself.MapID;
			if (cmd.Count >= 3)
			{
				mapID = int.Parse(cmd.Params[2]);
			}
			if (GoToMyPos(x, y, mapID))
			{
				cmd.Status = ScriptStatuses.FINISHED;
			}
		}

		/// <summary>
		/// delay,ms: waits that many milliseconds.
		/// </summary>
		private void DelayScript(GScriptCommand cmd)
		{
			Thread.Sleep(int.Parse(cmd.Params[0]));
			cmd.Status = ScriptStatuses.FINISHED;
		}

		/// <summary>
		/// unmount: gets off the horse when mounted.
		/// </summary>
		private void UnmountScript(GScriptCommand cmd)
		{
			if (Myself.HorseType != -1)
			{
				CallXuongNgua();
				Thread.Sleep(500);
			}
			cmd.Status = ScriptStatuses.FINISHED;
		}

		/// <summary>
		/// gotobang: travels to the guild city (map Settings.txtDHBangID), to the spot of its quest
		/// NPC; finished on arrival. With the guild city not known yet (-1) the character is taken
		/// to be in the guild already.
		/// </summary>
		private void GoToBangScript(GScriptCommand cmd)
		{
			if (Settings.txtDHBangID == -1 || GoToMyPos(129, 98, Settings.txtDHBangID))
			{
				cmd.Status = ScriptStatuses.FINISHED;
			}
		}

		/// <summary>
		/// getthanhbangid: keeps the map the character stands on, the guild city, as the account's
		/// guild city id (Settings.txtDHBangID).
		/// </summary>
		private void GetThanhBangIDScript(GScriptCommand cmd)
		{
			Settings.txtDHBangID = Myself.MapID;
			cmd.Status = ScriptStatuses.FINISHED;
		}

		/// <summary>
		/// nhanquestduahau,0 takes the watermelon quest, nhanquestduahau,1 hands it in, at the NPC
		/// Myself.DuaNPCID.
		/// </summary>
		private void NhanQuestDuaHauScript(GScriptCommand cmd)
		{
			CallTalkNPC(0, 0, Myself.DuaNPCID);
			Thread.Sleep(700);
			if (cmd.Params[0] == "0")
			{
				CallNhanNhiemVu();
			}
			else
			{
				CallTraNhiemVu();
			}
			Thread.Sleep(700);
			cmd.Status = ScriptStatuses.FINISHED;
		}

		/// <summary>
		/// portalconfirm: confirms the portal's travel box when the game shows it, as the code does
		/// after talking to a teleporter.
		/// </summary>
		private void PortalConfirmScript(GScriptCommand cmd)
		{
			if (Myself.isMessageBox_Self == 1)
			{
				CallStartAutoMoveClick();
			}
			cmd.Status = ScriptStatuses.FINISHED;
		}

		/// <summary>
		/// playsound: plays event.wav from the working directory.
		/// </summary>
		private void PlaySoundScript(GScriptCommand cmd)
		{
			try
			{
				new System.Media.SoundPlayer("event.wav").Play();
			}
			catch (Exception) { }
			cmd.Status = ScriptStatuses.FINISHED;
		}

		/// <summary>
		/// pickallboc,type: one looting pass over the bags of that type (NhatBoc).
		/// </summary>
		private void PickAllBocScript(GScriptCommand cmd)
		{
			NhatBoc(int.Parse(cmd.Params[0]));
			cmd.Status = ScriptStatuses.FINISHED;
		}
	}
}
