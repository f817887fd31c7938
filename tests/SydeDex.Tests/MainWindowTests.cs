/*
 * Drives the main window as a user would and checks what ends up in each selected account's
 * settings and client log. Most tests start from Nen.MoCuaSo and attach accounts with Nen.GanGame,
 * which selects the row just added, so the last account attached is the selected one. Goi reaches
 * non-public handlers and static helpers through reflection. Chon, MoTab and Bam change the
 * selection, the tab or the focus, then call Application.DoEvents so pending window messages are
 * handled before anything is asserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SydeDex.Tests
{
	/// <summary>
	/// The main window's jobs from frmMain.cs and frmMain.DuaHauAcTac.cs, through the shown window.
	/// </summary>
	public class MainWindowTests
	{
		/// <summary>
		/// Static is included so Goi can also call static helpers with a null target, as the
		/// StripSkillName and ConvertToVBD tests do.
		/// </summary>
		const BindingFlags Rieng = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>
		/// The method is looked up on the type passed in, not on the target's own type, because
		/// protected handlers such as OnDoubleClick are found through typeof(Control) while the
		/// target is the ListView. A name that is not found makes GetMethod return null, and the
		/// call then throws.
		/// </summary>
		static object Goi(object target, Type type, string name, params object[] args)
		{
			return type.GetMethod(name, Rieng).Invoke(target, args);
		}

		static void Chon(frmMain w, int row)
		{
			// Clearing first leaves exactly one row selected, so the window loads that row's
			// account only.
			w.lvAllAccounts.SelectedItems.Clear();
			w.lvAllAccounts.Items[row].Selected = true;
			Application.DoEvents();
		}

		static void MoTab(frmMain w, string name)
		{
			w.tabDieuKhien.SelectedTab = w.tabDieuKhien.TabPages[name];
			Application.DoEvents();
		}

		static void Bam(Control c)
		{
			// Focus is all this helper gives; the next test shows that changes made while a
			// control lacks focus are not written to the account.
			c.Focus();
			Application.DoEvents();
		}

		[Fact]
		public void SelectingAnAccount_FillsTheTradingTabFromItsSettings()
		{
			frmMain w = Nen.MoCuaSo();
			// The second account is attached last and so ends up selected; Chon then has to switch
			// back to row 0 to load the first account's values.
			AutoAccount a = Nen.GanGame(w, "{\"ID\":7,\"Name\":\"An\"}");
			Nen.GanGame(w, "{\"ID\":8,\"Name\":\"Binh\"}");
			a.Settings.cboxTNMinhGiaHigher = true;
			a.Settings.txtTNMinhGiaHigher = 123456;
			Chon(w, 0);
			Assert.True(w.cboxTNMinhGiaHigher.Checked);
			Assert.Equal("123456", w.txtTNMinhGiaHigher.Text);
			// 123456 is shown split into two-digit groups from the right: 12, 34 and 56.
			Assert.Equal("(12v 34b 56d)", w.lblTNMinhGia.Text);
			Chon(w, 1);
			Assert.False(w.cboxTNMinhGiaHigher.Checked);
			Assert.Equal("0", w.txtTNMinhGiaHigher.Text);
		}

		[Fact]
		public void FocusedChange_LandsInTheSelectedAccount_ChangeByCodeDoesNot()
		{
			frmMain w = Nen.MoCuaSo();
			AutoAccount a = Nen.GanGame(w, "{\"ID\":7,\"Name\":\"An\"}");
			AutoAccount b = Nen.GanGame(w, "{\"ID\":8,\"Name\":\"Binh\"}");
			MoTab(w, "tabThuongNhan");
			// These are set while the controls lack focus, and the asserts below expect the
			// selected account b to stay untouched.
			w.cboxTNMinhGiaHigher.Checked = true;
			w.txtTNMinhGiaHigher.Text = "500";
			Assert.False(b.Settings.cboxTNMinhGiaHigher);
			Assert.Equal(0, b.Settings.txtTNMinhGiaHigher);
			Bam(w.cboxTNMinhGiaHigher);
			// Setting Checked to the value it already has raises no change event, so the box is
			// turned off and on again to get a change while it has focus.
			w.cboxTNMinhGiaHigher.Checked = false;
			w.cboxTNMinhGiaHigher.Checked = true;
			Bam(w.txtTNMinhGiaHigher);
			w.txtTNMinhGiaHigher.Text = "700";
			Assert.True(b.Settings.cboxTNMinhGiaHigher);
			Assert.Equal(700, b.Settings.txtTNMinhGiaHigher);
			// The unselected account a keeps its defaults, so focused edits reach the selected
			// account only.
			Assert.False(a.Settings.cboxTNMinhGiaHigher);
			Assert.Equal(0, a.Settings.txtTNMinhGiaHigher);
		}

		[Fact]
		public void SkillChosenInCombo_AddsToLvSkillsAsKeyDashName_DoubleClickEditsItsDelay_DeleteKeyRemovesIt()
		{
			frmMain w = Nen.MoCuaSo();
			// The skill that has only an ID has no name or key and is expected not to appear in
			// the combo.
			AutoAccount acc = Nen.GanGame(w, "{\"ID\":7,\"Name\":\"An\",\"AllSkills\":[{\"ID\":1},"
				+ "{\"ID\":901,\"Name\":\"Kiem B\",\"KeyDesc\":\"F10\",\"IsAttackPhat\":1,\"DefaultDelay\":5000},"
				+ "{\"ID\":902,\"Name\":\"Kiem A\",\"KeyDesc\":\"F2\",\"IsAttackPhat\":1,\"DefaultDelay\":3000}]}");
			acc.DocGame();
			MoTab(w, "tabKyNang");
			// The combo's list is filled in its drop-down handler, so that handler is called
			// before the items are read.
			Goi(w, typeof(frmMain), "cboSkills_DropDown", w.cboSkills, EventArgs.Empty);
			// F2 comes before F10, so the order follows the key number, not plain text.
			Assert.Equal(new[] { "F2 - Kiem A", "F10 - Kiem B" }, w.cboSkills.Items.Cast<string>());
			w.cboSkills.SelectedIndex = 1;
			// DefaultDelay 5000 shows as 5 in the delay box, so the value is read in thousandths
			// and shown in seconds.
			Assert.Equal(5m, w.numSkillDelay.Value);
			w.btnThemSkill.PerformClick();
			Assert.Equal("F10 - Kiem B", w.lvSkills.Items[0].Text);
			Assert.Equal("5", w.lvSkills.Items[0].SubItems[1].Text);
			Assert.Equal(901, acc.Settings.SkillPlayList[0].SkillItem.ID);
			w.lvSkills.Items[0].Selected = true;
			// The double-click opens a modal input box; DongHopThoai types 9 into it and presses
			// its accept button.
			Nen.DongHopThoai(() => Goi(w.lvSkills, typeof(Control), "OnDoubleClick", EventArgs.Empty), "9");
			Assert.Equal("9", w.lvSkills.Items[0].SubItems[1].Text);
			Assert.Equal(9, acc.Settings.SkillPlayList[0].SkillDelayInSecond);
			// Delete removes both the row and the matching SkillPlayList entry.
			Goi(w.lvSkills, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Delete));
			Assert.Empty(w.lvSkills.Items);
			Assert.Empty(acc.Settings.SkillPlayList);
		}

		[Fact]
		public void DraggingARow_ReordersTheAccountList()
		{
			frmMain w = Nen.MoCuaSo();
			foreach (string ten in new[] { "An", "Binh", "Chi" })
			{
				Nen.GanGame(w, "{\"Name\":\"" + ten + "\"}");
			}
			System.Drawing.Rectangle r0 = w.lvAllAccounts.Items[0].GetBounds(ItemBoundsPortion.Entire);
			System.Drawing.Rectangle r2 = w.lvAllAccounts.Items[2].GetBounds(ItemBoundsPortion.Entire);
			// Pressing inside row 0 and releasing near the bottom edge of row 2 moves row 0 to the
			// end.
			Goi(w.lvAllAccounts, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, r0.Top + 2, 0));
			Goi(w.lvAllAccounts, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, r2.Bottom - 2, 0));
			Assert.Equal(new[] { "Binh", "Chi", "An" }, w.lvAllAccounts.Items.Cast<ListViewItem>().Select(i => i.Text));
			Goi(w.lvAllAccounts, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, r2.Top + 2, 0));
			Goi(w.lvAllAccounts, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, r0.Top + 2, 0));
			Assert.Equal(new[] { "An", "Binh", "Chi" }, w.lvAllAccounts.Items.Cast<ListViewItem>().Select(i => i.Text));
			// After a drop, the list view's LineBefore and LineAfter are both back at -1.
			Assert.Equal(-1, w.lvAllAccounts.LineBefore);
			Assert.Equal(-1, w.lvAllAccounts.LineAfter);
		}

		[Fact]
		public void AcTacToggle_StopsAtTheProGate_BehindItStartsAndStopsWithBalloons()
		{
			frmMain w = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(w, "{\"ID\":7,\"Name\":\"An\",\"LeaderID\":7,\"PartyNumbers\":3,\"PosX\":10,\"PosY\":20}");
			acc.DocGame();
			List<string> balloons = new List<string>();
			w.notifyIcon.BalloonTipShown += (s, e) => balloons.Add(BalloonText());
			MoTab(w, "tabNhiemVu");
			// Without IsPro1 the toggle must start nothing and, as the last assert shows, add no
			// balloon.
			Bam(w.cboxIsAcTac);
			// Flipping the current value works whatever state the box starts in.
			w.cboxIsAcTac.Checked = !w.cboxIsAcTac.Checked;
			Assert.False(acc.Myself.IsAcTac || acc.IsAIEnabled);
			frmLogin.GAuto.Settings.IsPro1 = true;
			Bam(w.cboxIsAcTac);
			w.cboxIsAcTac.Checked = !w.cboxIsAcTac.Checked;
			Assert.True(acc.Myself.IsAcTac && acc.IsAIEnabled);
			Assert.Equal(AllEnums.AIModes.NHIEMVU, acc.Settings.AIMode);
			Assert.Contains(Nen.NhatKy(acc), l => l.Contains("CallResetNhiemVuData"));
			Bam(w.cboxIsAcTac);
			w.cboxIsAcTac.Checked = !w.cboxIsAcTac.Checked;
			Assert.False(acc.Myself.IsAcTac || acc.IsAIEnabled);
			// Exactly two balloons appear, in this order, because the first toggle, blocked by the
			// licence check, added none.
			Assert.Equal(new[] { frmMain.langATStart, frmMain.langATStop }, balloons);
		}

		static string BalloonText()
		{
			// Takes the newest open form whose type name is BalloonWindow; when none is open it
			// gives "?", which makes the balloon comparison fail.
			Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.GetType().Name == "BalloonWindow");
			return f == null ? "?" : f.Text;
		}

		[Fact]
		public void StripSkillName_TakesTheTextAfterTheFirstDash()
		{
			Func<string, object> strip = s => Goi(null, typeof(frmMain), "StripSkillName", s);
			Assert.Equal("Skill", strip("F1 - Skill"));
			// Only the first dash splits the text, so a dash inside the name stays.
			Assert.Equal("A-B", strip("F1 - A-B"));
			// Text with no dash, and text that starts with a dash, come back unchanged.
			Assert.Equal("NoDash", strip("NoDash"));
			Assert.Equal("-x", strip("-x"));
		}

		[Fact]
		public void ConvertToVBD_ReadsSixDigitsAsGoldSilverCopper_InTheChosenLanguage()
		{
			Func<int, object> vbd = n => Goi(null, typeof(frmMain), "ConvertToVBD", n);
			// 5070 has fewer than six digits and reads as 0, 50 and 70.
			Assert.Equal("(0v 50b 70d)", vbd(5070));
			Assert.Equal("(12v 34b 56d)", vbd(123456));
			string lang = frmLogin.CompilingLanguage;
			// CompilingLanguage is shared static state, so the finally block restores it for the
			// tests that follow.
			frmLogin.CompilingLanguage = "EN";
			try
			{
				Assert.Equal("(12g 34s 56c)", vbd(123456));
			}
			finally
			{
				frmLogin.CompilingLanguage = lang;
			}
		}

		[Fact]
		public void SkillSortOrder_FKeysFirstByNumber_ThenByPrefixThenNumber()
		{
			frmMain w = Nen.MoCuaSo();
			List<string> keys = new List<string> { "A3 - d", "F10 - a", "2 - x", "A1 - b", "F2 - c" };
			keys.Sort(w.SkilButtonComparer);
			// F-keys come first, F2 before F10 by number. Then come the rest: 2 has no letter
			// prefix and sorts before A1 and A3.
			Assert.Equal(new[] { "F2 - c", "F10 - a", "2 - x", "A1 - b", "A3 - d" }, keys);
		}

		[Fact]
		public void DisableNhiemVu_ClearsEveryTaskFlag_AndAnswersTrueEvenWithoutAccount()
		{
			AutoAccount acc = Nen.GanGame(Nen.MoCuaSo(), "{\"ID\":7}");
			acc.Myself.IsAcTac = acc.Myself.IsQ1 = acc.Myself.isYTO = acc.Myself.isThuyLao = true;
			// The call returns true and clears all four task flags set above.
			Assert.True(frmMain.DisableNhiemVu(acc));
			Assert.False(acc.Myself.IsAcTac || acc.Myself.IsQ1 || acc.Myself.isYTO || acc.Myself.isThuyLao);
			Assert.True(frmMain.DisableNhiemVu(null));
		}

		[Fact]
		public void ResetPhoBan_ClearsDungeonProgressAndTellsTheClient_NoAccountIsHarmless()
		{
			AutoAccount acc = Nen.GanGame(Nen.MoCuaSo(), "{\"ID\":7}");
			acc.Myself.PhuBanAB = true;
			acc.Myself.QuestStep = 4;
			acc.Myself.previousMapID = 9;
			acc.MyFlag.phubanActionCounter = 3;
			// Expected to clear the dungeon flag, quest step and action counter, set the previous
			// map to -1, and log CallResetNhiemVuData.
			frmMain.ResetPhoBan(acc);
			Assert.False(acc.Myself.PhuBanAB);
			Assert.Equal(0, acc.Myself.QuestStep);
			Assert.Equal(-1, acc.Myself.previousMapID);
			Assert.Equal(0, acc.MyFlag.phubanActionCounter);
			Assert.Contains(Nen.NhatKy(acc), l => l.Contains("CallResetNhiemVuData"));
			// With null there is nothing to reset; the test only requires that nothing is thrown.
			frmMain.ResetPhoBan(null);
		}
	}
}
