/*
 * Checks the script engine through the account. Scripts are built with GScriptEngine.ScriptMe,
 * placed in a GScriptRunner and advanced one RunStep at a time, and the tests read the client's
 * log for the calls each command made. Covered here are the watermelon button, the repeat option,
 * herb gathering, talking to an NPC after moving, and a sound command followed by another command.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SydeDex.Tests
{
	public class ScriptTests
	{
		/// <summary>
		/// NPC 55 at (129,99), used by the watermelon test and the NPC search test.
		/// </summary>
		static readonly string Npc55 = "\"AllQuai\":[{\"ID\":55,\"Name\":\"Sứ giả\",\"PosX\":129,\"PosY\":99,\"IsNPC\":true}]";

		static int Dong(AutoAccount acc, string call)
		{
			// Gives the index of the first log line with the call name between spaces, or -1 when
			// there is none.
			return Array.FindIndex(Nen.NhatKy(acc), l => l.Contains(" " + call + " "));
		}

		static void Bam(frmMain window)
		{
			Nen.HienTab(window.btnDuaHauStart);
			window.btnDuaHauStart.PerformClick();
		}

		[Fact]
		public void WatermelonButton_RunsItsScriptMoveThenTalkAndSecondClickStops()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, "{\"ID\":1,\"Name\":\"An\",\"MapID\":5,\"PosX\":10,\"PosY\":10," + Npc55 + "}");
			frmLogin.GAuto.DuaHauDB.Add(new DuaHauDBElement { MapID = 7, PosX = 50, PosY = 60, NPC_ID = 900 });
			acc.Settings.cboxDuaHauMaps = 7;
			Bam(window);
			Assert.True(acc.ScriptEngine.IsOn);
			// Runs up to six steps, stopping as soon as a CallTalkNPC line appears.
			for (int i = 0; i < 6 && Dong(acc, "CallTalkNPC") < 0; i++)
			{
				acc.ScriptEngine.RunStep(acc);
				acc.DocGame();
			}
			int move = Dong(acc, "CallMoveFlashPos");
			// The move must come before the talk, and it goes to (129,98), one step off NPC 55's
			// position.
			Assert.InRange(move, 0, Dong(acc, "CallTalkNPC") - 1);
			Assert.Contains("(129, 98,", Nen.NhatKy(acc)[move]);
			Assert.Contains("(808150, -1, 55,", Nen.NhatKy(acc).Last());
			Bam(window);
			Assert.False(acc.ScriptEngine.IsOn);
		}

		[Fact]
		public void ScriptEngine_EndsAfterTheRepeatRoundsOrStartsAgainWithout()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, "{\"ID\":1,\"Name\":\"An\",\"MapID\":5}");
			foreach (bool limited in new[] { true, false })
			{
				GScript script = new GScript();
				GScriptEngine.ScriptMe("getthanhbangid", script);
				if (limited)
				{
					// With repeat set to 0, the engine turns off after one run, so the second step
					// does nothing.
					script.ScriptOptions["repeat"] = 0;
				}
				acc.ScriptEngine = new GScriptRunner { Script = script, IsOn = true };
				acc.ScriptEngine.RunStep(acc);
				// Resetting this to -1 shows whether the second step ran the command again.
				acc.Settings.txtDHBangID = -1;
				acc.ScriptEngine.RunStep(acc);
				Assert.Equal(!limited, acc.ScriptEngine.IsOn);
				Assert.Equal(limited ? -1 : 5, acc.Settings.txtDHBangID);
			}
		}

		[Fact]
		public void HaiDuoc_MovesToAndGathersTheNearestEligibleNodeThenSkipsItOnceGathered()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, "{\"ID\":1,\"Name\":\"An\",\"MapID\":5,\"PosX\":100,\"PosY\":100,\"AllBocs\":["
				+ "{\"BocID\":1,\"BocType\":5,\"PosX\":101,\"PosY\":100},{\"BocID\":2,\"BocType\":101,\"PosX\":102,\"PosY\":100},"
				+ "{\"BocID\":5,\"BocType\":101,\"PosX\":104,\"PosY\":100},{\"BocID\":3,\"BocType\":101,\"PosX\":130,\"PosY\":100},"
				+ "{\"BocID\":4,\"BocType\":126,\"PosX\":110,\"PosY\":100}]}");
			acc.Settings.cboxHaiDuoc = true;
			// Bag 2 is marked as picked, and bag 5 lies inside the ignored area from 103 to 105
			// and 99 to 101.
			acc.MyBoc.PickedBocList[5] = new NewBoc { BocID = 2, PosX = 102, PosY = 100 };
			frmLogin.GAuto.IgnoredAreaDB.Add(new IgnoredAreaDBElement { MapID = 5, X1 = 103, Y1 = 99, X2 = 105, Y2 = 101 });
			GScript script = new GScript();
			GScriptEngine.ScriptMe("haiduoc,100,120", script);
			acc.ScriptEngine = new GScriptRunner { Script = script, IsOn = true };
			// Bag 1 has BocType 5, bag 2 is picked and bag 5 is ignored, so the first move passes
			// over these nearer bags and goes to bag 4 at (110,100).
			acc.ScriptEngine.RunStep(acc);
			Assert.Contains("CallMoveFlashPos", Nen.NhatKy(acc).Last());
			Assert.Contains("(110, 100,", Nen.NhatKy(acc).Last());
			// After KDCD the next step gathers bag 4, and the step after that moves on to bag 3 at
			// (130,100).
			acc.Target.Client.MergeJson("{\"EventString\":\"KDCD\"}");
			acc.DocGame();
			acc.ScriptEngine.RunStep(acc);
			Assert.Contains(Nen.NhatKy(acc), l => l.Contains("CallThocBocFunc") && l.Contains("(4, 0,"));
			acc.ScriptEngine.RunStep(acc);
			Assert.Contains("CallMoveFlashPos", Nen.NhatKy(acc).Last());
			Assert.Contains("(130, 100,", Nen.NhatKy(acc).Last());
		}

		[Fact]
		public void MoveTalkNpc_WithANamedNpcTalksToItAndFinishesAtThePoint()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, "{\"ID\":1,\"Name\":\"An\",\"MapID\":0,\"PosX\":237,\"PosY\":237}");
			GScript script = new GScript();
			GScriptEngine.ScriptMe("movetalknpc,237,237,30,6,177,true", script);
			// The player already stands at the point, so one call logs (30,6,177) and finishes the
			// command.
			acc.MoveTalkNPCScript(script.Commands[0]);
			Assert.Contains("(30, 6, 177,", Nen.NhatKy(acc).Last());
			Assert.Equal(AllEnums.ScriptStatuses.FINISHED, script.Commands[0].Status);
		}

		[Fact]
		public void MoveTalkNpc_FindsTheNpcPastANearerMonster_SendsMenuIdBeforeIndexAndKeepsTheWatermelonNpc()
		{
			frmMain window = Nen.MoCuaSo();
			// Monster 77 stands on the player's own spot, nearer than NPC 55.
			AutoAccount acc = Nen.GanGame(window, "{\"ID\":1,\"Name\":\"An\",\"MapID\":5,\"PosX\":129,\"PosY\":98," + Npc55.TrimEnd(']')
				+ ",{\"ID\":77,\"Name\":\"Sói\",\"PosX\":129,\"PosY\":98}]}");
			GScript script = new GScript();
			GScriptEngine.ScriptMe("movetalknpc,129,98,808150,1,-1,false", script);
			// With -1 as the NPC, the call finds NPC 55, logs menu 808150 followed by index 1, and
			// stores 55 in DuaNPCID.
			acc.MoveTalkNPCScript(script.Commands[0]);
			Assert.Contains("CallTalkNPC", Nen.NhatKy(acc).Last());
			Assert.Contains("(808150, 1, 55,", Nen.NhatKy(acc).Last());
			Assert.Equal(55, acc.Myself.DuaNPCID);
		}

		/// <summary>
		/// The test host lets a thread die on an exception that no code catches, where the program
		/// ends: so the alert the step plays on its own thread is loaded here as it is there.
		/// </summary>
		[Fact]
		public void PlaySound_PlaysTheAlertAndTheScriptGoesOnToItsNextCommand()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, "{\"ID\":1,\"Name\":\"An\",\"MapID\":5}");
			GScript script = new GScript();
			GScriptEngine.ScriptMe("playsound", script);
			GScriptEngine.ScriptMe("getthanhbangid", script);
			acc.ScriptEngine = new GScriptRunner { Script = script, IsOn = true };
			acc.ScriptEngine.RunStep(acc);
			acc.ScriptEngine.RunStep(acc);
			Assert.Equal(5, acc.Settings.txtDHBangID);
			// Loads event.wav on the test thread, so a missing file fails the test here.
			new System.Media.SoundPlayer("event.wav").Load();
		}
	}
}
