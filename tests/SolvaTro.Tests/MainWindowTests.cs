/*
 * Drives a real MainWindow through the Ui helper to check its title, month browsing, holiday grid,
 * hover target, clock, menu flags, saved bounds, settings recovery and hit-testing. Private fields
 * and handlers are reached by name through reflection. Ui.Pump lets queued messages run between a
 * step and its assertion.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace SolvaTro.Tests {
	public class MainWindowTests {
		static readonly DateTime now = DateTime.Now;

		static string Month(DateTime d) {
			// The expected title gives the 令和 year as the Western year minus 2018, so 2026 yields
			// "2026 / 令和8年 12月".
			return d.Year + " / 令和" + (d.Year - 2018) + "年 " + d.Month + "月";
		}

		static int HitTest(Control control, Point screen) {
			// The cursor is placed at the point first, because the message carries zero
			// parameters; 0x84 is WM_NCHITTEST.
			Cursor.Position = screen;
			// The Message sits in an array so that the reflected call writes the by-ref result
			// back into args[0].
			object[] args = { Message.Create(control.Handle, 0x84, IntPtr.Zero, IntPtr.Zero) };
			Ui.Call(control, "WndProc", args);
			return ((Message) args[0]).Result.ToInt32();
		}

		[Fact]
		public void StartShowsTheCurrentMonthUnderItsEra() {
			MainWindow window = Ui.Start();
			Assert.Equal(Month(now), window.Text);
			window.Close();
		}

		[Fact]
		public void ArrowsBrowseMonthsAndACaptionDoubleClickReturnsToToday() {
			MainWindow window = Ui.Start();
			Ui.Click(Ui.Get<Label>(window, "nextMonthButton"));
			Assert.Equal(Month(now.AddMonths(1)), window.Text);
			Ui.Click(Ui.Get<Label>(window, "prevMonthButton"));
			// Two backward clicks from the next month land one month before the current one.
			Ui.Click(Ui.Get<Label>(window, "prevMonthButton"));
			Assert.Equal(Month(now.AddMonths(-1)), window.Text);

			Label caption = Ui.Get<Label>(window, "captionArea");
			Cursor.Position = caption.PointToScreen(new Point(caption.Width / 2, caption.Height / 2));
			// 0x203 is a left double click sent straight to the caption label, which TPLabel
			// forwards to the form as a non-client double click.
			Ui.Call(caption, "WndProc", Message.Create(caption.Handle, 0x203, IntPtr.Zero, IntPtr.Zero));
			Ui.Pump();
			Assert.Equal(Month(now), window.Text);
			window.Close();
		}

		[Fact]
		public void TheGridMarksTheHolidaysOfTheShownMonth() {
			MainWindow window = Ui.Start();
			// Steps forward until January is shown, which can mean moving into the next year.
			while (Ui.Get<int>(window, "calendarMonth") != 1) {
				Ui.Click(Ui.Get<Label>(window, "nextMonthButton"));
			}
			string[] holidays = Ui.Get<string[]>(window, "calendarHolidayList");
			Assert.Equal("元日", holidays[1]);
			// The second Monday is the first Monday on or after the 8th.
			DateTime secondMonday = new DateTime(Ui.Get<int>(window, "calendarYear"), 1, 8);
			while (secondMonday.DayOfWeek != DayOfWeek.Monday) secondMonday = secondMonday.AddDays(1);
			Assert.Equal("成人の日", holidays[secondMonday.Day]);
			window.Close();
		}

		[Fact]
		public void HoveringADayMakesItTheTargetOfTheDetails() {
			MainWindow window = Ui.Start();
			Label grid = Ui.Get<Label>(window, "calendarArea");
			int offset = (int) new DateTime(now.Year, now.Month, 1).DayOfWeek;
			// This is the cell index of day 20 in a seven-column grid whose first cell row starts
			// at the weekday of the 1st.
			int cell = 20 - 1 + offset;
			int x = (int) ((cell % 7 + 0.5) * grid.Width / 7.0);
			// The extra row skips the top row. With the 1st on a Tuesday, cell 21 gives column 0
			// and a y at 4.5/7 of the height.
			int y = (int) ((cell / 7 + 1.5) * grid.Height / 7.0);
			typeof(Control).GetMethod("OnMouseMove", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.None, 0, x, y, 0) });
			Assert.Equal(20, Ui.Get<int>(window, "targetDay"));
			// Leaving the window clears the target back to 0.
			Ui.Call(window, "mouseleaveMainWindow", window, EventArgs.Empty);
			Assert.Equal(0, Ui.Get<int>(window, "targetDay"));
			window.Close();
		}

		[Fact]
		public void TheClockHasSunriseBeforeNoonAndSunsetAfterAtTheDefaultPlace() {
			MainWindow window = Ui.Start();
			Clock clock = Ui.Get<Clock>(window, "clock");
			// Times are minutes from midnight, so sunrise must lie between 4:00 and 11:59 and
			// sunset between 12:01 and 20:00.
			Assert.InRange(clock.sunrise, 4 * 60, 12 * 60 - 1);
			Assert.InRange(clock.sunset, 12 * 60 + 1, 20 * 60);
			Assert.Equal(clock.sunset - clock.sunrise, clock.daytime);

			// The clock ticks on the window's thread, never beside a paint.
			int ticked = 0;
			Ui.Get<System.Timers.Timer>(window, "timer").Elapsed += (s, e) => ticked = System.Threading.Thread.CurrentThread.ManagedThreadId;
			// Up to 20 pumps of about 100 ms each give the timer roughly two seconds to fire.
			for (int i = 0; i < 20 && ticked == 0; i++) Ui.Pump();
			Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, ticked);
			window.Close();
		}

		[Fact]
		public void TheContextMenuTogglesAndStoresTheWindowFlags() {
			MainWindow window = Ui.Start();
			Menu.MenuItemCollection items = window.ContextMenu.MenuItems;
			// Items 0 to 2 flip topmost, taskbar and tasktray from their startup state.
			items[0].PerformClick();
			items[1].PerformClick();
			items[2].PerformClick();
			Assert.True(window.TopMost && items[0].Checked);
			Assert.False(window.ShowInTaskbar || items[1].Checked);
			Assert.True(items[2].Checked);
			// Each default is the opposite of the expected value, so a missing key also fails.
			Assert.True(window.settings.getBoolData("window.topMost", false));
			Assert.False(window.settings.getBoolData("window.showInTaskbar", true));
			Assert.True(window.settings.getBoolData("window.showInTasktray", false));
			items[0].PerformClick();
			Assert.False(window.TopMost || window.settings.getBoolData("window.topMost", true));
			window.Close();
		}

		[Fact]
		public void ClosingSavesThePlaceAndSize() {
			MainWindow window = Ui.Start();
			window.SetBounds(30, 40, 300, 420);
			Ui.Pump();
			// Bounds are read back after pumping, since the window may adjust the requested size.
			Rectangle bounds = window.Bounds;
			window.Close();
			XMLSettings saved = new XMLSettings("settings.xml");
			Assert.Equal(bounds, new Rectangle(saved.getIntData("window.left", -1), saved.getIntData("window.top", -1),
				saved.getIntData("window.width", -1), saved.getIntData("window.height", -1)));
		}

		[Fact]
		public void AnInvalidSettingsFileIsRebuiltWhenTheUserAgrees() {
			string file = Path.Combine(Application.StartupPath, "settings.xml");
			// A well-formed file whose root is not settings counts as invalid.
			File.WriteAllText(file, "<other/>");
			MainWindow window = null;
			// Yes answers the read-error box and then the rebuild prompt, in that order.
			Assert.Equal(new[] { "設定ファイル読み込みエラー", "設定ファイル初期化" },
				Ui.Answering(DialogResult.Yes, () => window = new MainWindow()));
			Assert.True(window.settings.isValid);
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			Assert.Equal("settings", doc.DocumentElement.LocalName);
			window.Dispose();
		}

		[Fact]
		public void TheCaptionDragsTheEdgesResizeAndTheLayoutFollowsTheShape() {
			MainWindow window = Ui.Start();
			Label caption = Ui.Get<Label>(window, "captionArea");
			Point inCaption = caption.PointToScreen(new Point(caption.Width / 2, caption.Height / 2));
			// -1 is HTTRANSPARENT, 2 is HTCAPTION and 15 is HTBOTTOM. The label passes the test
			// on, and the form answers caption over the label and bottom edge two pixels above its
			// bottom.
			Assert.Equal(-1, HitTest(caption, inCaption));
			Assert.Equal(2, HitTest(window, inCaption));
			Assert.Equal(15, HitTest(window, window.PointToScreen(new Point(window.Width / 2, window.Height - 2))));

			Label clock = Ui.Get<Label>(window, "clockArea");
			Label grid = Ui.Get<Label>(window, "calendarArea");
			Assert.True(grid.Top >= clock.Bottom);
			// A wide, short window moves the grid beside the clock instead of under it.
			window.Size = new Size(700, 250);
			Ui.Pump();
			Assert.True(grid.Left >= clock.Right && grid.Top < clock.Bottom);
			window.Close();
		}
	}
}
