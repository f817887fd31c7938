/*
 * Works the main window's controls as a user would: the item-use list, the login-profile menu, the
 * 3- and 6-account logins, the Auto PK box, dialog buttons and the hide-time box. Raise calls a
 * control's protected On... method by reflection. Nen.DongHopThoai runs a click and returns one
 * entry for each modal box it closed, so Single and Empty count boxes. Tests that start a loop
 * stop it in finally.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SydeDex.Tests
{
	public class MainWindowMenuTests
	{
		/// <summary>
		/// The bag holds an empty slot (ItemID 0), Bánh in two slots, Trà at index 2, and Rỗng with
		/// count 0.
		/// </summary>
		const string TuiDo = "{\"ID\":7,\"Name\":\"An\",\"VersionNum\":3,\"SubVersion\":1,\"AllItems\":[{\"ItemID\":0},{\"ItemID\":5,\"ItemCount\":2,\"ItemName\":\"Bánh\"},{\"ItemID\":6,\"ItemCount\":1,\"ItemName\":\"Trà\"},{\"ItemID\":5,\"ItemCount\":1,\"ItemName\":\"Bánh\"},{\"ItemID\":8,\"ItemCount\":0,\"ItemName\":\"Rỗng\"}]}";

		/// <summary>
		/// Raises a control's event the way the control itself does (OnDropDown, OnMouseDoubleClick...).
		/// </summary>
		static void Raise(Control control, string on, EventArgs e)
		{
			// The parameter type comes from e, so OnDropDown is found with EventArgs and
			// OnMouseDoubleClick with MouseEventArgs; NonPublic is needed because these methods
			// are protected.
			control.GetType().GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		static void ThemItem(frmMain window, string name, int delay)
		{
			Nen.HienTab(window.btnItemUse);
			window.cboItemUse.SelectedItem = name;
			window.numItemUse.Value = delay;
			window.btnItemUse.PerformClick();
		}

		[Fact]
		public void ItemUse_ListsBagItemsUsesAnAddedItemAfterItsDelayAndDoubleClickRemovesIt()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, TuiDo, chayVongLap: true);
			try
			{
				Raise(window.cboItemUse, "OnDropDown", EventArgs.Empty);
				// Opening the drop-down lists each usable name once: the empty slot and the
				// zero-count item are left out, and Bánh appears once.
				Assert.Equal(new object[] { "Bánh", "Trà" }, window.cboItemUse.Items.Cast<object>().ToArray());
				Stopwatch sw = Stopwatch.StartNew();
				ThemItem(window, "Trà", 1);
				Assert.Equal("Trà 1", string.Join(" ", window.lvItemUse.Items[0].Text, window.lvItemUse.Items[0].SubItems[1].Text));
				// A use of Trà is counted as a CallUseItem line ending in (2, 7, ...), 2 being
				// Trà's index in AllItems.
				Func<int> dung = () => Nen.NhatKy(a).Count(l => l.Contains("CallUseItem") && l.EndsWith("(2, 7, 0, 0, 0, 0)"));
				Assert.True(SpinWait.SpinUntil(() => dung() > 0, 4000));
				// With a delay of 1, the first use must come within 4 s but not before about 900
				// ms.
				Assert.True(sw.ElapsedMilliseconds >= 900);
				window.lvItemUse.Items[0].Selected = true;
				Raise(window.lvItemUse, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
				Assert.Empty(window.lvItemUse.Items);
				Assert.Empty(a.Settings.ListItemToUse);
				int daDung = dung();
				Thread.Sleep(1500);
				// After the double-click removed the row and the setting, no further use is logged
				// during 1.5 s.
				Assert.Equal(daDung, dung());
			}
			finally
			{
				a.StopLoop();
			}
		}

		[Fact]
		public void ItemUseButton_UpdatesAKnownItemRemovesItAtZeroAndIgnoresANewOneAtZero()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, TuiDo);
			Raise(window.cboItemUse, "OnDropDown", EventArgs.Empty);
			ThemItem(window, "Bánh", 5);
			ThemItem(window, "Trà", 3);
			ThemItem(window, "Bánh", 7);
			// Adding Bánh again replaces its delay (5 becomes 7) instead of adding a second entry,
			// and order is kept.
			Assert.Equal("Bánh 7, Trà 3", string.Join(", ", a.Settings.ListItemToUse.Select(i => i.Name + " " + i.DelaySeconds)));
			ThemItem(window, "Bánh", 0);
			Assert.Equal(new[] { "Trà" }, window.lvItemUse.Items.Cast<ListViewItem>().Select(r => r.Text));
			// Delay 0 removed the known Bánh; adding it again at 0 is ignored rather than listed.
			ThemItem(window, "Bánh", 0);
			Assert.Equal(new[] { "Trà" }, a.Settings.ListItemToUse.Select(i => i.Name));
		}

		static LoginProfileClass Profile(string user, string nph = "VNG", bool handled = false, bool pending = false)
		{
			return new LoginProfileClass { Username = user, Server = GameLoginServer.MayChuGiaLap, NPH = nph, IsHandled = handled, NeedHandle = pending };
		}

		[Fact]
		public void ProfileItem_OpensTheFreeMatchingProfileBehindTheProGateAndSaysProOnlyWithout()
		{
			frmMain window = Nen.MoCuaSo();
			var profiles = frmLogin.GAuto.Settings.ListLoginProfile;
			// There are two "an" profiles, the first already handled, and one free "binh".
			profiles.AddRange(new[] { Profile("an", handled: true), Profile("binh"), Profile("an") });
			window.tựĐăngNhậpToolStripMenuItem.PerformClick();
			window.tựĐăngNhậpToolStripMenuItem.ShowDropDown();
			window.tựĐăngNhậpToolStripMenuItem.HideDropDown();
			// Opening and closing the drop-down builds its items; exactly one item reads "an - "
			// followed by the server name.
			ToolStripItem item = window.tựĐăngNhậpToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "an - " + GameLoginServer.MayChuGiaLap);
			int games = GameClient.Running.Count();
			// Without IsPro1, the click shows one box and starts no game; with it, there is no
			// box, one more game runs, and the free "an" profile (index 2) becomes handled while
			// binh stays untouched.
			Assert.Single(Nen.DongHopThoai(item.PerformClick));
			Assert.Equal(games, GameClient.Running.Count());
			frmLogin.GAuto.Settings.IsPro1 = true;
			Assert.Empty(Nen.DongHopThoai(item.PerformClick));
			Assert.Equal(games + 1, GameClient.Running.Count());
			Assert.True(profiles[2].IsHandled);
			Assert.False(profiles[1].IsHandled || profiles[1].NeedHandle);
		}

		[Fact]
		public void ThreeAndSixAccounts_FlagTheFreeProfilesSkippingTakenOnes_AndTheLoginThreadOpensThem()
		{
			frmMain window = Nen.MoCuaSo();
			var profiles = frmLogin.GAuto.Settings.ListLoginProfile;
			// Six profiles: a is already handled, c is pending, and b, d, e and f are free.
			profiles.AddRange(new[] { Profile("a", "Others", handled: true), Profile("b", "Others"), Profile("c", "Others", pending: true), Profile("d", "Others"), Profile("e", "Others"), Profile("f", "Others") });
			window.đăngNhập3TàiKhoảnToolStripMenuItem.PerformClick();
			// The 3-account click flags b, d and e, the first three free ones, skipping a and c.
			Assert.Equal("a b c d e", string.Join(" ", profiles.Where(p => p.IsHandled || p.NeedHandle).Select(p => p.Username)));
			Assert.True(frmLogin.GAuto.HasActiveProfile);
			window.đặgNhập6TàiKhoảnToolStripMenuItem.PerformClick();
			Assert.All(profiles, p => Assert.True(p.IsHandled || p.NeedHandle));
			// The login thread opens every flagged profile; messages are pumped while waiting up
			// to 20 s for it to finish.
			Assert.True(SpinWait.SpinUntil(() => { Application.DoEvents(); return !frmLogin.GAuto.HasActiveProfile; }, 20000));
			Assert.All(profiles, p => Assert.True(p.IsHandled));
			frmLogin.EnumProcessStamp = frmLogin.GlobalTimer.ElapsedMilliseconds - 3000;
			frmLogin.GAuto.EnumProcess();
			// Five rows appear, for the games b to f; a was marked handled from the start and
			// never opened.
			Assert.Equal(5, window.lvAllAccounts.Items.Count);
		}

		[Fact]
		public void AutoPK_IsRefusedWithoutTheLicenceBalance()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, TuiDo);
			Nen.HienTab(window.cboxAutoPK);
			window.cboxAutoPK.Focus();
			Application.DoEvents();
			// Setting the focused box shows one refusal box, the tick is taken back, and the
			// account's PK setting stays off.
			Assert.Single(Nen.DongHopThoai(() => window.cboxAutoPK.Checked = true));
			Assert.False(window.cboxAutoPK.Checked);
			Assert.False(a.Settings.cboxPKEnable);
		}

		[Fact]
		public void Dialogs_AutoPKSchedulerBuyHoursAndGiftCodeEachOpenOnce()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(window, TuiDo);
			// The stamps are set far back so that no click is held back; CompilingLanguage is put
			// back to "VN" in finally.
			frmLogin.PKFormStamp = frmLogin.SchedulerStamp = frmLogin.buyBlockStamp = -10000;
			frmLogin.CompilingLanguage = "EN";
			try
			{
				window.autoPKToolStripMenuItem.PerformClick();
				Nen.HienTab(window.btnAutoPK);
				window.btnAutoPK.PerformClick();
				Nen.HienTab(window.btnScheduler);
				window.btnScheduler.PerformClick();
				window.btnScheduler.PerformClick();
				window.buyHoursBlockToolStripMenuItem.PerformClick();
				window.btnBuyHour.PerformClick();
				// Each dialog is visible once, even after two scheduler clicks, and the PK and
				// scheduler dialogs hold account a.
				Assert.Same(a, Assert.Single(Application.OpenForms.OfType<frmAutoPK>(), f => f.Visible).myAccount);
				Assert.Same(a, Assert.Single(Application.OpenForms.OfType<Forms.frmScheduler>(), f => f.Visible).myAccount);
				Assert.Single(Application.OpenForms.OfType<Forms.frmMuaBlock>(), f => f.Visible);
				Assert.Single(Nen.DongHopThoai(window.kíchHoạtThẻTặngToolStripMenuItem.PerformClick));
			}
			finally
			{
				frmLogin.CompilingLanguage = "VN";
				// The dialogs are hidden so that later tests start with none visible.
				frmLogin.pkForm?.Hide();
				frmLogin.schedulerForm?.Hide();
				frmLogin.buyHourForm?.Hide();
			}
		}

		[Fact]
		public void HidingTime_TakesMinutesAndRefusesText()
		{
			frmMain window = Nen.MoCuaSo();
			// "10" minutes are stored as 600000 ms (10 × 60 × 1000); "mười" gives one box and
			// leaves the value as it was.
			Assert.Single(Nen.DongHopThoai(window.timeẨnGameToolStripMenuItem.PerformClick, "10"));
			Assert.Equal(600000, frmLogin.GAuto.Settings.TimeGiaiDoHoa);
			Assert.Single(Nen.DongHopThoai(window.timeẨnGameToolStripMenuItem.PerformClick, "mười"));
			Assert.Equal(600000, frmLogin.GAuto.Settings.TimeGiaiDoHoa);
		}
	}
}
