using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SydeDex.Tests
{
	/// <summary>
	/// The quest tab's shared toggle of the routines that only the account loop runs.
	/// </summary>
	public class RoutineStartTests
	{
		static void Bam(CheckBox cbox, bool value)
		{
			Control page = cbox;
			while (!(page is TabPage))
			{
				page = page.Parent;
			}
			((TabControl)page.Parent).SelectedTab = (TabPage)page;
			Application.DoEvents();
			cbox.Focus();
			Application.DoEvents();
			cbox.Checked = value;
			Application.DoEvents();
		}

		[Fact]
		public void TickingARoutineBox_RunsItInTheLoop_UntickingStopsIt()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, "{\"VersionNum\":3,\"ID\":5,\"Name\":\"An\",\"HPPercent\":100,\"MapID\":2,\"PosX\":100,\"PosY\":100}", chayVongLap: true);
			acc.Myself.isYTO = true;
			Bam(window.cboxIsDoiThoiVang, true);
			Assert.True(acc.Myself.isDoiThoiVang && acc.IsAIEnabled);
			Assert.False(acc.Myself.isYTO);
			Assert.Equal(AllEnums.AIModes.NHIEMVU, acc.Settings.AIMode);
			for (int i = 0; i < 50 && !Nen.NhatKy(acc).Any(l => l.Contains(" 2019 (140, 196,")); i++)
			{
				Thread.Sleep(100);
			}
			Assert.Contains(Nen.NhatKy(acc), l => l.Contains(" 2019 (140, 196,"));
			Bam(window.cboxIsDoiThoiVang, false);
			Assert.False(acc.Myself.isDoiThoiVang || acc.IsAIEnabled);
			acc.StopLoop();
		}

		[Fact]
		public void EachRoutineBox_SetsOnlyItsOwnRoutineFlag()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, "{\"ID\":5,\"Name\":\"An\"}");
			MainPlayerClass me = acc.Myself;
			var boxes = new (CheckBox, Func<bool>)[]
			{
				(window.cboxIsDaoBTD, () => me.isDaoBTD), (window.cboxIsBachHoaDuyen, () => me.isBachHoaDuyen),
				(window.cboxIsDoiThoiVang, () => me.isDoiThoiVang), (window.cboxIsDoiLinhHonToaiPhien, () => me.isDoiLinhHonToaiPhien),
				(window.cboxIsDoiPhieuTienVang, () => me.isDoiPhieuTienVang), (window.cboxIsPMP, () => me.isPMP),
				(window.cboxIsLLTB, () => me.isLLTB), (window.cboxIsThuyLao, () => me.isThuyLao),
			};
			foreach (var (cbox, flag) in boxes)
			{
				Bam(cbox, true);
				Assert.Equal(new[] { cbox }, boxes.Where(b => b.Item2()).Select(b => b.Item1));
				Bam(cbox, false);
			}
		}
	}
}
