/*
 * Drives the main window's controls as a user would, then checks that each change reaches only the
 * selected account's Settings. Chon brings a control's tab forward, focuses it and pumps messages
 * before the value is set. ChonLai switches the selected row so the controls redisplay that
 * account. Game is appended after an account's ID and Name to give it a position, skills and one
 * nearby monster.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SydeDex.Tests
{
	/// <summary>
	/// The tab controls whose settings the routines read, through the shown window.
	/// </summary>
	public class TabSettingsTests
	{
		/// <summary>
		/// The player stands at (50, 60), and monster 304 stands at (52, 60). Skills 901 and 902
		/// carry keys F3 and F4, which the buff and PK test picks.
		/// </summary>
		const string Game = "\"MapID\":1,\"PosX\":50,\"PosY\":60,\"HPPercent\":100,\"AllSkills\":[{\"ID\":100,\"Name\":\"Đánh\"},"
			+ "{\"ID\":901,\"Name\":\"Hộ Thể\",\"KeyDesc\":\"F3\"},{\"ID\":902,\"Name\":\"Phá Giáp\",\"KeyDesc\":\"F4\"}],"
			+ "\"AllQuai\":[{\"ID\":304,\"Name\":\"Sói\",\"PosX\":52,\"PosY\":60,\"HPPercent\":100}]";

		/// <summary>
		/// Brings the control's tab to the front and gives it the focus, as a user's click would.
		/// </summary>
		static void Chon(Control c)
		{
			Nen.HienTab(c);
			c.Focus();
			// Pumps the message queue so focus and tab events are handled before the caller
			// changes the value.
			Application.DoEvents();
		}

		static void ChonLai(frmMain w, int row)
		{
			// Clearing first leaves exactly one row selected, and DoEvents lets the selection
			// change reload that row's account into the controls.
			w.lvAllAccounts.SelectedItems.Clear();
			w.lvAllAccounts.Items[row].Selected = true;
			Application.DoEvents();
		}

		[Fact]
		public void FocusedChanges_LandInTheSelectedAccountOnly_AndATickedDanhQuaiAttacksAMonsterInSight()
		{
			frmMain w = Nen.MoCuaSo();
			foreach (TextBox o in new[] { w.leftX, w.leftY, w.RightX, w.RightY })
			{
				Chon(o);
				o.Text = "5";
			}
			AutoAccount a = Nen.GanGame(w, "{\"ID\":7,\"Name\":\"An\"," + Game + "}");
			AutoAccount b = Nen.GanGame(w, "{\"ID\":8,\"Name\":\"Binh\"," + Game + "}");
			CheckBox[] boxes = { w.cboxDanhQuai, w.cboxBanKinh, w.cboxNMBuff, w.cboxTNAlert, w.cboxTuNhatVatPham };
			Func<AutoAccount, bool[]> flags = acc => new[] { acc.Settings.cboxDanhQuai, acc.Settings.cboxBanKinh, acc.Settings.cboxNMBuff, acc.Settings.cboxTNAlert, acc.Settings.cboxTuNhatVatPham };
			// With the account list holding the focus, the edits below are expected to leave b's
			// settings untouched, as the next two asserts check.
			w.lvAllAccounts.Focus();
			Array.ForEach(boxes, c => c.Checked = true);
			w.txtToaDoX.Text = "9";
			Assert.Equal(new bool[5], flags(b));
			Assert.Equal(0, b.Settings.CenterX);
			foreach (CheckBox c in boxes)
			{
				// Each box is unticked first, so ticking it again after Chon is a real change made
				// while it has the focus.
				c.Checked = false;
				Chon(c);
				c.Checked = true;
			}
			Chon(w.numBanKinhNhat);
			w.numBanKinhNhat.Value = 25;
			Chon(w.txtToaDoX);
			w.txtToaDoX.Text = "185";
			Chon(w.txtToaDoY);
			w.txtToaDoY.Text = "65";
			Chon(w.tboxIDBang);
			w.tboxIDBang.Text = "12";
			Chon(w.tboxIDFriend);
			w.tboxIDFriend.Text = "34";
			// b gets every focused edit. a keeps false flags, a zero radius and centre, and -1 for
			// both IDs.
			Assert.All(flags(b), Assert.True);
			Assert.Equal(new[] { 25, 185, 65, 12, 34 }, new[] { b.Settings.numBanKinhNhat, (int)b.Settings.CenterX, (int)b.Settings.CenterY, b.Settings.tboxIDBang, b.Settings.tBoxIDFriend });
			Assert.Equal(new bool[5], flags(a));
			Assert.Equal(new[] { 0, 0, 0, -1, -1 }, new[] { a.Settings.numBanKinhNhat, (int)a.Settings.CenterX, (int)a.Settings.CenterY, a.Settings.tboxIDBang, a.Settings.tBoxIDFriend });
			foreach (AutoAccount acc in new[] { a, b })
			{
				// Both accounts get an arrived path point at their own position (50, 60) before
				// the same routine runs for each.
				acc.Myself.InMapPathPoints.Add(new InMapPoint { PosX = 50, PosY = 60, Arrived = true });
				acc.PhuBanDacBiet(-1, 0);
			}
			// Only b, whose fight box is ticked, logs a 2010 line naming monster 304 at 100
			// percent.
			Assert.DoesNotContain(Nen.NhatKy(a), l => l.Contains(" 2010 ("));
			Assert.Contains(Nen.NhatKy(b), l => l.Contains(" 2010 (304, 100, "));
		}

		[Fact]
		public void FightModeAndPickUpRadios_SetTheAccountsModes_AndShowThemBackOnReselect()
		{
			frmMain w = Nen.MoCuaSo();
			Nen.GanGame(w, "{\"ID\":7,\"Name\":\"An\"}");
			AutoAccount b = Nen.GanGame(w, "{\"ID\":8,\"Name\":\"Binh\"}");
			// The flag is set directly, so the gather radio is what must clear it.
			b.Settings.cboxDanhTheoKey = true;
			Chon(w.rdioGomQuai);
			w.rdioGomQuai.Checked = true;
			Assert.Equal(AllEnums.FightingModes.DANHGOMQUAI, b.Settings.FightMode);
			Assert.False(b.Settings.cboxDanhTheoKey || b.Settings.cboxDanhTheoAi);
			Chon(w.rdioDanhTheoAi);
			w.rdioDanhTheoAi.Checked = true;
			Assert.True(b.Settings.cboxDanhTheoAi);
			// Choosing TUNGCON switches the mode and clears the by-AI flag that the previous radio
			// set.
			Chon(w.modeTUNGCON);
			w.modeTUNGCON.Checked = true;
			Assert.Equal(AllEnums.FightingModes.TUNGCON, b.Settings.FightMode);
			Assert.False(b.Settings.cboxDanhTheoAi);
			Chon(w.rdioGomQuai);
			w.rdioGomQuai.Checked = true;
			Chon(w.rdioNhatListIgnore);
			w.rdioNhatListIgnore.Checked = true;
			Assert.Equal(AllEnums.NhatItemModes.NHATLOAITRU, b.Settings.NhatItemMode);
			// Brings the tab forward without focusing anything. Switching rows must then show each
			// account's stored radios: row 0 shows TUNGCON, and row 1 shows gather and the ignore
			// list.
			Nen.HienTab(w.rdioGomQuai);
			ChonLai(w, 0);
			Assert.True(w.modeTUNGCON.Checked);
			ChonLai(w, 1);
			Assert.True(w.rdioGomQuai.Checked && !w.modeTUNGCON.Checked);
			Assert.True(w.rdioNhatListIgnore.Checked);
		}

		[Fact]
		public void BuffAndPKAddButtons_AddTheirCombosSkillToTheirOwnList()
		{
			frmMain w = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(w, "{\"ID\":7,\"Name\":\"An\"," + Game + "}");
			Nen.HienTab(w.btnThemSkillBuff);
			foreach (string dropDown in new[] { "cboSkillBuff_DropDown", "cboPKSkills_DropDown" })
			{
				// The drop-down handlers are private, so reflection calls them with a null sender
				// to fill both combos before the items below are chosen.
				typeof(frmMain).GetMethod(dropDown, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w, new object[] { null, EventArgs.Empty });
			}
			// Items read as the skill's KeyDesc, a dash, then its Name.
			w.cboSkillBuff.SelectedItem = "F3 - Hộ Thể";
			w.btnThemSkillBuff.PerformClick();
			w.cboPKSkills.SelectedItem = "F4 - Phá Giáp";
			w.btnThemSkillPK.PerformClick();
			Assert.Equal("F3 - Hộ Thể", Assert.Single(w.lvSkillBuff.Items.Cast<ListViewItem>()).Text);
			Assert.Equal(901, Assert.Single(acc.Settings.SkillBuffList).SkillItem.ID);
			Assert.Equal("F4 - Phá Giáp", Assert.Single(w.lvPKSkills.Items.Cast<ListViewItem>()).Text);
			Assert.Equal(902, Assert.Single(acc.Settings.SkillPKList).SkillItem.ID);
			// The play list stays empty, so each button writes only to its own list.
			Assert.Empty(acc.Settings.SkillPlayList);
		}
	}
}
