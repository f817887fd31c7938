/*
 * Toggles the main window's routines through their checkboxes behind the IsPro1 gate, loads
 * path-point files by calling the private RefreshPathPoints by reflection, and buys feature time
 * against the account's price table, with PurchaseServer deciding whether a purchase is paid.
 * Results are read from tray balloons (Bong), modal box texts (Hop), each account's call log, and
 * its Myself, MyFlag and Settings. Tests that change shared static state, such as IsPro1 and the
 * paid answer, set it back in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SydeDex.Tests
{
	/// <summary>
	/// The main window's routine toggles, path-point file, feature purchase and dialogs (frmMain.PhuBan.cs, frmMain.GiaHan.cs).
	/// </summary>
	public class MainWindowRoutineTests
	{
		/// <summary>
		/// 12,24 is the position the Cầu Phúc stop is expected to flash-move to.
		/// </summary>
		const string Game = "{\"ID\":1,\"DatabaseID\":1,\"Name\":\"An\",\"MapID\":5,\"PosX\":12,\"PosY\":24,\"HPPercent\":100}";

		/// <summary>
		/// Brings the control's tab to the front and gives it the focus, as a user's click would.
		/// </summary>
		static void Chon(Control c)
		{
			Nen.HienTab(c);
			c.Focus();
			Application.DoEvents();
		}

		static void Bam(CheckBox cb)
		{
			Chon(cb);
			// Toggling after focus and pumping messages lets the checkbox handler run and show its
			// balloon before the test reads the state.
			cb.Checked = !cb.Checked;
			Application.DoEvents();
		}

		/// <summary>
		/// Whether the tray icon shows a balloon with this text (Mono shows it as a form).
		/// </summary>
		static bool Bong(string text)
		{
			Application.DoEvents();
			return Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "BalloonWindow" && f.Text == text);
		}

		/// <summary>
		/// Loads the file the way btnPhuBanOpen_Click does once its dialog has given the path.
		/// </summary>
		static void NapPathPoint(frmMain window, string text)
		{
			// The path is the temp name plus ".txt", a second file that is written here.
			string path = Path.GetTempFileName() + ".txt";
			File.WriteAllText(path, text);
			frmLogin.GAuto.Settings.PathPointFile = path;
			// RefreshPathPoints reads the file named in Settings.PathPointFile into
			// frmLogin.UserPathPoints.
			typeof(frmMain).GetMethod("RefreshPathPoints", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
		}

		/// <summary>
		/// Runs the click and returns the caption and texts of the modal box it shows, closing it.
		/// </summary>
		static string Hop(Action click)
		{
			// LastOrDefault gives the last box shown, or null when none appeared.
			return Nen.DongHopThoai(click).LastOrDefault();
		}

		[Fact]
		public void PathPointFile_FillsTheSectionsAfterNotYet_AndTheChoiceGoesToTheAccount()
		{
			frmMain window = Nen.MoCuaSo();
			// The label's click is raised before any account is attached; the test needs only that
			// it does not throw.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.lblPathPoint, new object[] { EventArgs.Empty });
			AutoAccount acc = Nen.GanGame(window, Game);
			NapPathPoint(window, "[Cổng]\n10,20,1,0\n[Hang]\n30,40,0,1\n");
			// The combo lists langNotYet first, then the sections in file order, so index 2 is
			// "Hang", which is stored on the account.
			Assert.Equal(new object[] { frmMain.langNotYet, "Cổng", "Hang" }, window.cboPhuBanPP.Items.Cast<object>().ToArray());
			Chon(window.cboPhuBanPP);
			window.cboPhuBanPP.SelectedIndex = 2;
			Assert.Equal("Hang", acc.Settings.PathPointSection);
		}

		[Fact]
		public void CauPhucCheckbox_BehindTheProGate_StartsInNhiemVuAndStopsWhereItStands()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, Game);
			acc.DocGame();
			frmLogin.GAuto.Settings.IsPro1 = true;
			// QuestStep 3 is set so the start can be seen to reset it to 0.
			acc.Myself.QuestStep = 3;
			Bam(window.cboxCauPhuc);
			Assert.True(acc.Myself.isCauPhuc && acc.IsAIEnabled);
			Assert.Equal(AllEnums.AIModes.NHIEMVU, acc.Settings.AIMode);
			Assert.Equal(0, acc.Myself.QuestStep);
			Assert.True(Bong(frmMain.langCauPhucStart));
			Bam(window.cboxCauPhuc);
			Assert.False(acc.Myself.isCauPhuc || acc.IsAIEnabled);
			Assert.True(Bong(frmMain.langCauPhucStop));
			// Stopping sends a flash move to the account's own 12,24, so the character stops where
			// it stands.
			Assert.Contains("CallMoveFlashPos", Nen.NhatKy(acc).Last());
			Assert.Contains("(12, 24,", Nen.NhatKy(acc).Last());
		}

		[Fact]
		public void Buy1h_PicksTheFirstPriceOfItsKeyAndSlot_SaysTheBalanceIsTooLow_ThenTooFast()
		{
			frmMain window = Nen.MoCuaSo();
			Chon(window.btnQ12Mua1H);
			List<PriceItem> gia = frmLogin.GAuto.Settings.Account.BangGia;
			gia.Add(new PriceItem { Key = "tnyto", Slot = 1, Price = 1, ItemDisplay = "YTO 1h" });
			gia.Add(new PriceItem { Key = "tnq12", Slot = 3, Price = 1, ItemDisplay = "Q12 3h" });
			// "Q12 1h" is the first tnq12 entry with slot 1, ahead of "Q12 1h b", even though it
			// has a SlotCount of 2; the "tnyto" entry and the slot-3 entry do not match a 1-hour
			// buy.
			gia.Add(new PriceItem { Key = "tnq12", Slot = 1, SlotCount = 2, Price = 1, ItemDisplay = "Q12 1h" });
			gia.Add(new PriceItem { Key = "tnq12", Slot = 1, Price = 1, ItemDisplay = "Q12 1h b" });
			string s = Hop(window.btnQ12Mua1H.PerformClick);
			Assert.Contains("còn 0.0 GG, không đủ để mua thêm 'Q12 1h'", s);
			// The 3-hour click straight after the 1-hour one is refused as too fast.
			Assert.Contains("nhanh quá", Hop(window.btnQ12Mua3H.PerformClick));
			window = Nen.MoCuaSo();
			Chon(window.btnQ12Mua3H);
			frmLogin.GAuto.Settings.Account.BangGia.Add(new PriceItem { Key = "tnq12", Slot = 1, Price = 1 });
			// In the new window only a slot-1 entry is added, so the 3-hour click finds no
			// package.
			Assert.Contains("Không tìm thấy gói giá", Hop(window.btnQ12Mua3H.PerformClick));
		}

		[Fact]
		public void Q1ByTheScheduler_WithNoUnitFree_StaysOffUnpaid_AndStartsOnceTheBoughtUnitIsPaid()
		{
			try
			{
				foreach (bool paid in new[] { false, true })
				{
					// The loop runs once unpaid and once paid. DatLichFlag marks the run as
					// started by the scheduler, and NVQ1ToChau then buys the one Q12 1h package.
					PurchaseServer.SetPaid(paid);
					frmMain window = Nen.MoCuaSo();
					AutoAccount acc = Nen.GanGame(window, Game);
					acc.DocGame();
					frmLogin.GAuto.Settings.IsPro1 = true;
					frmLogin.GAuto.Settings.Account.BangGia.Add(new PriceItem { Key = "tnq12", Slot = 1, ItemDisplay = "Q12 1h" });
					acc.MyFlag.DatLichFlag = true;
					Assert.Contains(paid ? "Đã mua gói 'Q12 1h'" : "'Q12 1h' chưa được thanh toán", Hop(() => window.NVQ1ToChau(acc)));
					Assert.Equal(paid, acc.Myself.IsQ1 && acc.IsAIEnabled && acc.Settings.AIMode == AllEnums.AIModes.NHIEMVU);
					// The out-of-balance balloon appears only when the purchase is not paid.
					Assert.Equal(!paid, Bong(frmMain.langQ12NoGG));
				}
			}
			finally
			{
				// The paid answer is static, so it is reset for every later test.
				PurchaseServer.SetPaid(false);
			}
		}

		[Fact]
		public void HotkeyProfileAndModeDialogs_OpenOnceEach_AndOpenAgainAfterClosing()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, Game);
			Func<Type, int> mo = t => Application.OpenForms.Cast<Form>().Count(f => f.GetType() == t && f.Visible);
			bool xong = false;
			try
			{
				for (int lan = 0; lan < 2; lan++)
				{
					// Both stamps are pushed back so that neither click is held back on this
					// round.
					frmLogin.HotKeyClickStamp = frmLogin.CheDoStamp = -10000;
					Chon(window.btnCheDoSettings);
					window.btnCheDoSettings.PerformClick();
					window.quảnLýProfileToolStripMenuItem.PerformClick();
					// A second profile click still leaves one frmGLogin visible.
					window.quảnLýProfileToolStripMenuItem.PerformClick();
					frmLogin.CheDoStamp = -10000;
					Chon(window.btnCheDoSettings);
					window.btnCheDoSettings.PerformClick();
					window.phímTắtToolStripMenuItem1.PerformClick();
					// The hot-key box opens on its own thread, so the test waits for it; the
					// second click, made with its stamp cleared, must not open another.
					DoiHotKeys(true);
					frmLogin.HotKeyClickStamp = -10000;
					window.phímTắtToolStripMenuItem1.PerformClick();
					Thread.Sleep(200);
					Application.DoEvents();
					// One of each dialog is visible, and the mode dialog belongs to acc.
					Assert.Equal(new[] { 1, 1, 1 }, new[] { mo(typeof(frmHotKeys)), mo(typeof(frmGLogin)), mo(typeof(frmCheDo)) });
					Assert.Same(acc, frmLogin.cheDoForm.myAccount);
					DongHotKeys();
					frmLogin.formProfile.Close();
					frmLogin.cheDoForm.Close();
					Thread.Sleep(200);
					Application.DoEvents();
					// All three are gone after closing; the second round checks that they open
					// again.
					Assert.Equal(new[] { 0, 0, 0 }, new[] { mo(typeof(frmHotKeys)), mo(typeof(frmGLogin)), mo(typeof(frmCheDo)) });
				}
				xong = true;
			}
			finally
			{
				// On success the round has already closed the hot-key box, so only a failure needs
				// to close it here.
				if (!xong)
				{
					DongHotKeys();
				}
			}
		}

		/// <summary>
		/// Waits up to 2 seconds for the hot-key box (shown modally on its own thread) to be shown or gone.
		/// </summary>
		static void DoiHotKeys(bool hien)
		{
			// 40 tries of 50 ms make 2 s. The box counts as shown when it exists, has a handle and
			// is visible, and the wait ends once that matches hien.
			for (int i = 0; i < 40 && (frmLogin.hotkeyForm != null && frmLogin.hotkeyForm.IsHandleCreated && frmLogin.hotkeyForm.Visible) != hien; i++)
			{
				Thread.Sleep(50);
			}
		}

		/// <summary>
		/// Closes the hot-key box on its thread, waiting for a box still on its way, so that no modal box outlives the test.
		/// </summary>
		static void DongHotKeys()
		{
			DoiHotKeys(true);
			frmHotKeys box = frmLogin.hotkeyForm;
			if (box != null && box.IsHandleCreated && box.Visible)
			{
				// Close is run through Invoke on the box's own thread, where it is shown modally.
				box.Invoke((MethodInvoker)box.Close);
				DoiHotKeys(false);
			}
		}

		[Fact]
		public void PathPointParsing_SkipsCommentsShortLinesAndOrphanPoints_NumbersEachSectionFromOne()
		{
			frmMain window = Nen.MoCuaSo();
			// "5,5,0,0" comes before any section and is dropped. The comment and blank lines are
			// skipped, and "3,4" is too short. "1,2,1,0,99" keeps its first four fields, "x,6,0,1"
			// reads x as 0, and the numbers run 1, 2 in A and start again at 1 in B.
			NapPathPoint(window, "5,5,0,0\n# note\n\n[A]\n1,2,1,0,99\n3,4\nx,6,0,1\n[B]\n7,8,0,0\n");
			Assert.Equal(new[] { "A", "B" }, frmLogin.UserPathPoints.Select(u => u.SectionName));
			InMapPoint[] a = frmLogin.UserPathPoints[0].PathPoints.ToArray();
			Assert.Equal(new[] { "1,2,1,0,1", "0,6,0,1,2" }, a.Select(p => p.PosX + "," + p.PosY + "," + p.Horse + "," + p.PartyFollow + "," + p.STT));
			Assert.Equal(1, frmLogin.UserPathPoints[1].PathPoints[0].STT);
		}

		[Fact]
		public void PathPointFile_ThatCannotBeRead_LogsItsErrorAndKeepsTheList()
		{
			frmMain window = Nen.MoCuaSo();
			NapPathPoint(window, "[A]\n1,2,0,0\n");
			// An exclusive lock makes the second read fail while the stream is open.
			using (new FileStream(frmLogin.GAuto.Settings.PathPointFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
				typeof(frmMain).GetMethod("RefreshPathPoints", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
			}
			Application.DoEvents();
			Assert.Contains(frmMain.langErrorPathPoint, window.richLog.Text);
			// The error is logged once messages are pumped, and the section A list from the first
			// load stays.
			Assert.Equal("A", frmLogin.UserPathPoints.Single().SectionName);
		}

		[Fact]
		public void KyCuocStart_BehindTheGate_ResetsTheRoutinesPhuBanFlag()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount acc = Nen.GanGame(window, Game);
			acc.DocGame();
			frmLogin.GAuto.Settings.IsPro1 = true;
			try
			{
				// phubanFlag 4 is set so the start can be seen to clear it to 0.
				acc.MyFlag.phubanFlag = 4;
				Bam(window.cboxKyCuoc);
				Assert.True(acc.Myself.IsKyCuoc && acc.IsAIEnabled && Bong(frmMain.langTLKCStart));
				Assert.Equal(0, acc.MyFlag.phubanFlag);
			}
			finally
			{
				frmLogin.GAuto.Settings.IsPro1 = false;
			}
		}

		[Fact]
		public void GetCurrentIsTN_CountsOtherCharactersWithTheKeysFlag()
		{
			frmMain window = Nen.MoCuaSo();
			AutoAccount an = Nen.GanGame(window, Game);
			AutoAccount binh = Nen.GanGame(window, "{\"ID\":2,\"DatabaseID\":2,\"Name\":\"Binh\"}");
			an.DocGame();
			binh.DocGame();
			an.Myself.IsQ1 = true;
			binh.Myself.IsQ2 = true;
			binh.Settings.AIMode = AllEnums.AIModes.THUONGNHAN;
			// Each count is of other characters: an counts binh's Q2 and binh counts an's Q1 under
			// tnq12.
			Assert.Equal(1, frmMain.GetCurrentIsTN(an, "tnq12"));
			Assert.Equal(1, frmMain.GetCurrentIsTN(binh, "tnq12"));
			// Under tntrader, an counts binh's THUONGNHAN mode, while binh finds no other trader;
			// tnyto and an unknown key give 0.
			Assert.Equal(1, frmMain.GetCurrentIsTN(an, "tntrader"));
			Assert.Equal(0, frmMain.GetCurrentIsTN(binh, "tntrader"));
			Assert.Equal(0, frmMain.GetCurrentIsTN(an, "tnyto"));
			Assert.Equal(0, frmMain.GetCurrentIsTN(an, "other"));
		}
	}
}
