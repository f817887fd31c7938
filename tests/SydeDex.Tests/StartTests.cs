/*
 * Checks that opening the main window shares one state under both static names, starts the global
 * timer and lists no accounts.
 */
using System.Linq;
using Xunit;

namespace SydeDex.Tests
{
	public class StartTests
	{
		[Fact]
		public void KhoiTao_SetsOneStateUnderBothNamesAndOpensTheMainWindow()
		{
			using (frmMain window = Nen.MoCuaSo())
			{
				Assert.Same(frmLogin.GAuto, frmLogin.SymeTia);
				Assert.True(frmLogin.GlobalTimer.IsRunning);
				Assert.Same(window, frmMain.frmMainInstance);
				Assert.Empty(window.lvAllAccounts.Items);
			}
		}
	}
}
