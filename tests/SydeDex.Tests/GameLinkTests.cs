using System.Linq;
using Xunit;

namespace SydeDex.Tests
{
	public class GameLinkTests
	{
		[Fact]
		public void AttachStep_ListsEachClientOnceAndSelectingMakesItCurrent()
		{
			frmMain window = Nen.MoCuaSo();
			Nen.GanGame(window, "{\"ID\":7,\"Name\":\"An\"}");
			AutoAccount b = Nen.GanGame(window, "{\"ID\":8,\"Name\":\"Binh\"}");
			frmLogin.EnumProcessStamp = frmLogin.GlobalTimer.ElapsedMilliseconds - 3000;
			frmLogin.GAuto.EnumProcess();
			// Both games were already attached, so the step adds neither twice; each row's Tag
			// holds the game's ProcessID, and b, attached last and selected, is CurrentAuto.
			Assert.Equal(2, frmLogin.GAuto.AllAutoAccounts.Count);
			Assert.Equal(new[] { "An", "Binh" }, window.lvAllAccounts.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text));
			Assert.Equal(b.Target.ProcessID, (int)window.lvAllAccounts.Items[1].Tag);
			Assert.Same(b, frmLogin.GAuto.CurrentAuto);
		}

		[Fact]
		public void AttachStep_DropsTheAccountOfAClosedGameAndKeepsTheOtherRunning()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, "{\"ID\":7,\"Name\":\"An\"}", chayVongLap: true);
			AutoAccount b = Nen.GanGame(window, "{\"ID\":8,\"Name\":\"Binh\"}", chayVongLap: true);
			try
			{
				// a's game is closed and messages are pumped before the step runs.
				a.Target.Client.Close();
				System.Windows.Forms.Application.DoEvents();
				frmLogin.EnumProcessStamp = frmLogin.GlobalTimer.ElapsedMilliseconds - 3000;
				frmLogin.GAuto.EnumProcess();
				Assert.Same(b, Assert.Single(frmLogin.GAuto.AllAutoAccounts));
				Assert.Equal("Binh", Assert.Single(window.lvAllAccounts.Items.Cast<System.Windows.Forms.ListViewItem>()).Text);
				// a's loop must end within 2 s while b's keeps running; finally stops both either
				// way.
				Assert.True(System.Threading.SpinWait.SpinUntil(() => !a.LoopRunning, 2000));
				Assert.True(b.LoopRunning);
			}
			finally
			{
				a.StopLoop();
				b.StopLoop();
			}
		}
	}
}
