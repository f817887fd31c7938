/*
 * Checks the quest tab's routine boxes through focused clicks. Each box starts only its own
 * routine and the account's AI in NHIEMVU mode, and unticking it stops both. Without IsPro1 the
 * boxes start nothing, and the mode box shows one message box and stays unticked.
 */
using System;
using System.Linq;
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
			// The tab is shown and the box focused first, because the window writes only focused
			// changes to the account.
			Nen.HienTab(cbox);
			cbox.Focus();
			Application.DoEvents();
			cbox.Checked = value;
			Application.DoEvents();
		}

		[Fact]
		public void EachRoutineBox_SetsOnlyItsOwnRoutineFlagInNhiemVu_UntickingStopsIt()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, "{\"ID\":5,\"Name\":\"An\"}");
			frmLogin.GAuto.Settings.IsPro1 = true;
			// isYTO starts on, so each box can be checked for turning it off.
			acc.Myself.isYTO = true;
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
				// Exactly one flag is on, this box's own, which also shows that unticking the
				// previous box cleared that box's flag.
				Assert.Equal(new[] { cbox }, boxes.Where(b => b.Item2()).Select(b => b.Item1));
				Assert.True(acc.IsAIEnabled && !me.isYTO && acc.Settings.AIMode == AllEnums.AIModes.NHIEMVU);
				Bam(cbox, false);
				Assert.False(flag() || acc.IsAIEnabled);
			}
		}

		[Fact]
		public void WithoutTheLicence_ARoutineBoxStartsNothing_AndTheModeBoxSaysProOnlyOnce()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, "{\"ID\":5,\"Name\":\"An\"}");
			Bam(window.cboxIsDoiThoiVang, true);
			Assert.False(acc.Myself.isDoiThoiVang || acc.IsAIEnabled);
			frmLogin.CheDoStamp = -10000;
			window.btnCheDoSettings.PerformClick();
			CheckBox cheDo = frmLogin.cheDoForm.Controls.OfType<CheckBox>().Single();
			try
			{
				cheDo.Focus();
				Application.DoEvents();
				Assert.Single(Nen.DongHopThoai(() => cheDo.Checked = true));
				Assert.False(cheDo.Checked || acc.Myself.IsCheDo);
			}
			finally
			{
				// cheDoForm is shared static state, so it is hidden even when an assert fails.
				frmLogin.cheDoForm.Hide();
			}
		}
	}
}
