using System.Linq;
using Xunit;

namespace SydeDex.Tests
{
	public class StartTests
	{
		[Fact]
		public void KhoiTao_SetsOneStateUnderBothNamesAndOpensTheMainWindow()
		{
			Program.KhoiTao();
			Assert.Same(frmLogin.GAuto, frmLogin.SymeTia);
			Assert.True(frmLogin.GlobalTimer.IsRunning);
			using (frmMain window = new frmMain())
			{
				Assert.Same(window, frmMain.frmMainInstance);
				Assert.Contains(window.lvAllAccounts, window.Controls.Cast<System.Windows.Forms.Control>());
			}
		}
	}
}
