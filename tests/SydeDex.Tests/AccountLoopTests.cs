using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SydeDex.Tests
{
	public class AccountLoopTests
	{
		[Fact]
		public void Call_ReachesOnlyItsOwnClient()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, "{\"ID\":7,\"Name\":\"An\"}");
			AutoAccount b = Nen.GanGame(window, "{\"ID\":8,\"Name\":\"Binh\"}");
			a.CallMoveTo(12, 24);
			// There is exactly one line in a's log, with the two coordinates padded by four zeros,
			// and b's log is empty, so the call reached a's client only.
			Assert.EndsWith("CallMoveTo 2019 (12, 24, 0, 0, 0, 0)", Nen.NhatKy(a).Single());
			Assert.Empty(Nen.NhatKy(b));
		}

		[Fact]
		public void Read_DeliversATypedReplyOnceAndResetClearsIt()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, "{\"ID\":7,\"Name\":\"An\"}");
			a.Target.Client.MergeJson("{\"PacketMsg\":\"NVBHD\"}");
			a.DocGame();
			Assert.Equal("NVBHD", a.Myself.PacketMsg);
			// The first DocGame read the merged reply. After ResetPacketMsg, another DocGame gives
			// "" even though the client was not changed, so a reply is delivered once until it is
			// merged again.
			a.ResetPacketMsg();
			a.DocGame();
			Assert.Equal("", a.Myself.PacketMsg);
			a.Target.Client.MergeJson("{\"PacketMsg\":\"NVBHD\"}");
			a.DocGame();
			Assert.Equal("NVBHD", a.Myself.PacketMsg);
		}

		[Fact]
		public void ResetNhiemVuData_ClearsTheQuestTargetButKeepsFinish()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, "{\"ID\":7,\"NhiemVuPosX\":5,\"NhiemVuPosY\":6,\"NhiemVuMapID\":2,\"NhiemVuType\":3,\"NhiemVuFinish\":true}");
			a.CallResetNhiemVuData();
			// Position, map and type drop to 0 and the item index to -1, while NhiemVuFinish stays
			// true.
			Assert.Equal(new[] { 0, 0, 0, 0, -1 }, new[] { a.Myself.NhiemVuPosX, a.Myself.NhiemVuPosY, a.Myself.NhiemVuMapID, a.Myself.NhiemVuType, a.Myself.NhiemVuItemIndex });
			Assert.True(a.Myself.NhiemVuFinish);
			Assert.EndsWith("CallResetNhiemVuData 2030 (0, 0, 0, 0, 0, 0)", Nen.NhatKy(a).Single());
		}

		[Fact]
		public void Loop_RunsTheRoutineOfTheSetFlag()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, "{\"VersionNum\":3,\"ID\":7,\"HPPercent\":100,\"MapID\":2,\"PosX\":50,\"PosY\":50}", chayVongLap: true);
			try
			{
				a.Settings.AIMode = AllEnums.AIModes.NHIEMVU;
				a.Myself.isDoiThoiVang = true;
				a.IsAIEnabled = true;
				// With the mode, isDoiThoiVang and IsAIEnabled set, the running loop is expected
				// to log a move to 140, 196 within Doi's five seconds.
				Assert.True(Doi(() => Nen.NhatKy(a).Any(l => l.EndsWith("CallMoveTo 2019 (140, 196, 0, 0, 0, 0)"))));
			}
			finally
			{
				// Stopping in finally means a failed wait leaves no loop running into later tests.
				a.StopLoop();
			}
			Assert.True(Doi(() => !a.LoopRunning));
		}

		[Fact]
		public void RemoveAutoAccount_StopsItsLoopAndRemovesItAndItsRow()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, "{\"ID\":7,\"Name\":\"An\"}", chayVongLap: true);
			AutoAccount b = Nen.GanGame(window, "{\"ID\":8,\"Name\":\"Binh\"}");
			window.lvAllAccounts.SelectedItems.Clear();
			// a's row is selected and messages are pumped before index 0, a's place, is removed;
			// afterwards CurrentAuto is expected to be null.
			window.lvAllAccounts.Items[0].Selected = true;
			Application.DoEvents();
			Assert.True(a.LoopRunning);
			SmartClass.RemoveAutoAccount(0, true, false);
			Assert.Equal(new[] { b }, frmLogin.GAuto.AllAutoAccounts);
			Assert.Equal(new[] { "Binh" }, window.lvAllAccounts.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Null(frmLogin.GAuto.CurrentAuto);
			Assert.True(Doi(() => !a.LoopRunning));
		}

		/// <summary>
		/// Polls for up to 5 seconds.
		/// </summary>
		static bool Doi(System.Func<bool> dieuKien)
		{
			// 50 rounds of 100 ms give about five seconds. DoEvents lets window handlers run on
			// the test thread, and the condition is read once more after the last sleep.
			for (int i = 0; i < 50 && !dieuKien(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
			return dieuKien();
		}
	}
}
