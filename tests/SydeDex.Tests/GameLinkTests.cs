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
			frmLogin.EnumProcessStamp = frmLogin.GlobalTimer.nowStamp() - 3000;
			frmLogin.GAuto.EnumProcess();
			Assert.Equal(2, frmLogin.GAuto.AllAutoAccounts.Count);
			Assert.Equal(new[] { "An", "Binh" }, window.lvAllAccounts.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text));
			Assert.Equal(b.Target.ProcessID, (int)window.lvAllAccounts.Items[1].Tag);
			Assert.Same(b, frmLogin.GAuto.CurrentAuto);
		}
	}
}
