/*
 * Draws a borderless, resizable desktop window that combines a clock face, a month calendar grid,
 * a moon-phase picture and a per-day details panel, each painted into its own transparent label by
 * a Paint handler. The constructor calls refreshSettings first, which reads, clamps and writes
 * back every appearance value. It then builds the tray icon, the shared context menu and the
 * labels, and adjustPosition lays the labels out by aspect ratio. refreshCalendar fills month
 * fields that the paint handlers read, and targetDay, set by mouse movement over the grid, points
 * the details and moon panels at a hovered day instead of today. A 200 ms timer drives clock
 * repaints and date rollover, and closing saves the window geometry.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Timers;

namespace SolvaTro {
	internal class MainWindow : Form {
		/// <summary>
		/// Win32 message and hit-test codes. WM_NCHITTEST asks which part of the window lies under
		/// the cursor, and the HT_ values are the possible answers. WM_NCLBUTTONDBLCLK reports a
		/// left double click in a non-client zone such as the caption.
		/// </summary>
		private const int WM_NCHITTEST = 0x84;
		private const int WM_NCLBUTTONDBLCLK = 0xA3;
		private const int HT_CAPTION = 2;
		private const int HT_LEFT = 10;
		private const int HT_RIGHT = 11;
		private const int HT_TOP = 12;
		private const int HT_TOPLEFT = 13;
		private const int HT_TOPRIGHT = 14;
		private const int HT_BOTTOM = 15;
		private const int HT_BOTTOMLEFT = 16;
		private const int HT_BOTTOMRIGHT = 17;

		/// <summary>
		/// Appearance values are filled only by refreshSettings, which clamps each one first. Paint
		/// code therefore relies on these ranges: font sizes 1 to 72, alphas 0 to 255, and style
		/// integers 0 to 3 cast straight to FontStyle.
		/// </summary>
		private Color windowBackColor;
		private Image windowBackImage;
		/// <summary>
		/// Range 0 to 255. paintMainWindow divides it by 255 to get the alpha factor of a
		/// ColorMatrix, so 128 draws the background image at about half strength.
		/// </summary>
		private int windowBackImageAlpha;
		/// <summary>
		/// Range 0 to 7. It selects the image placement in the switch in paintMainWindow; 0 matches
		/// no case, so no image is drawn.
		/// </summary>
		private int windowBackLayout;
		private Color windowBorderColor;
		/// <summary>
		/// Range 0 to 16. Besides rounding the corners, it widens the corner resize zones in
		/// WndProc and shrinks the layout area in adjustPosition.
		/// </summary>
		private int windowBorderRadius;
		private int windowBorderWidth;
		private int windowOpacity;
		private TextRenderingHint windowFontRendering;
		private Color captionTextColor;
		private string captionFontFamily;
		private int captionFontSize;
		private int captionFontStyle;
		/// <summary>
		/// Range 0 to 6, using DayOfWeek numbering (0 = Sunday). It is the weekday placed in the
		/// first calendar column, and both paintCalendar and mousemoveMainWindow use it to shift
		/// the grid.
		/// </summary>
		private int calendarWeekStart;
		private Color calendarTextColor;
		private Color calendarSundayColor;
		private Color calendarSaturdayColor;
		private Color calendarHolidayColor;
		/// <summary>
		/// The UC colours paint the previous-month and next-month days that fill the grid around
		/// the shown month. Their alphas default to 128, so those days appear faded.
		/// </summary>
		private Color calendarUCTextColor;
		private Color calendarUCSundayColor;
		private Color calendarUCSaturdayColor;
		private Color calendarUCHolidayColor;
		private Color calendarTodayBackColor;
		private Color calendarTargetBackColor;
		private string calendarFontFamily;
		private int calendarFontSize;
		private int calendarFontStyle;
		private Color detailsTextColor;
		private Color detailsHolidayColor;
		private Color detailsTaianColor;
		private string detailsFontFamily;
		private int detailsFontSize;
		private int detailsFontStyle;
		private Color moonLightColor;
		private Color moonShadowColor;
		private Color moonTextColor;
		/// <summary>
		/// This alpha is kept apart from moonLightColor because paintMoon applies it to the whole
		/// moon bitmap through a ColorMatrix, so the shadow disk fades together with the lit part.
		/// </summary>
		private int moonLightColorAlpha;
		private string moonFontFamily;
		private int moonFontSize;
		private int moonFontStyle;
		private Color clockBackColor;
		private Color clockBorderColor;
		private int clockBorderWidth;
		/// <summary>
		/// These are degrees, derived in refreshSettings from arc-second settings divided by 3600,
		/// and passed to Clock.
		/// </summary>
		private double clockJLongitude;
		private double clockJLatitude;
		private Color clockJPointerColor;
		/// <summary>
		/// Width and height in pixels of the diamond marker drawn at the top of the clock face;
		/// paintClock caps them further relative to the face size.
		/// </summary>
		private int clockJPointerWidth;
		private int clockJPointerHeight;
		private Color clockJTextColor;
		private string clockJFontFamily;
		private int clockJFontSize;
		private int clockJFontStyle;
		private Color clockWHrHandColor;
		private Color clockWMinHandColor;
		private Color clockWSecHandColor;
		private Color clockWTextColor;
		private int clockWHrHandWidth;
		private int clockWMinHandWidth;
		private int clockWSecHandWidth;
		private string clockWFontFamily;
		private int clockWFontSize;
		private int clockWFontStyle;

		/// <summary>
		/// Shared month state written by both refreshCalendar overloads and read by every paint
		/// handler and by mousemoveMainWindow. calendarDay is the day of calendar.date. The three
		/// holiday arrays and calendarSekkiList are indexed directly by day number, and a non-null
		/// entry is the text that gets drawn. calendarLunar holds double[] entries, which
		/// paintDetails searches by Julian day.
		/// </summary>
		private Calendar calendar;
		private string calendarJYear;
		private int calendarYear;
		private int calendarMonth;
		private int calendarDay;
		private bool calendarThisMonth;
		private int calendarPrevLastDay;
		private int calendarLastDay;
		private ArrayList calendarLunar;
		private string[] calendarPrevHolidayList;
		private string[] calendarHolidayList;
		private string[] calendarNextHolidayList;
		private string[] calendarSekkiList;
		/// <summary>
		/// The day of the shown month under the mouse pointer, or 0 when none; a non-zero value
		/// overrides today in the details and moon panels.
		/// </summary>
		private int targetDay = 0;
		private Label prevMonthButton;
		private Label nextMonthButton;
		/// <summary>
		/// 0 when neither month button is hovered, 1 when the previous-month button is hovered, and
		/// 2 when the next-month button is hovered. paintChangeMonthButton draws an arrow only for
		/// the matching button.
		/// </summary>
		private int changeMonthButtonState = 0;
		private Label clockArea;
		private Label calendarArea;
		private Label detailsArea;
		private Label moonArea;
		private Label captionArea;

		public XMLSettings settings;
		private Clock clock;
		private NotifyIcon tasktrayIcon;
		private ContextMenu contextMenu;
		private System.Timers.Timer timer;
		/// <summary>
		/// The largest working-area width and height over all screens, taken at load time and used
		/// to clamp the restored size.
		/// </summary>
		private Size maxSize;
		/// <summary>
		/// Cached picture of the window background, image and border. adjustPosition disposes it
		/// and sets it to null, so the next paintMainWindow rebuilds it at the current size.
		/// </summary>
		private Image paintedImage;
		private OptionWindow optionWindow;

		protected override void WndProc(ref Message m) {
			// The cursor position is read from Cursor.Position rather than from the message
			// parameters, and is converted to client coordinates once for both messages handled
			// below.
			int cursorX = PointToClient(Cursor.Position).X;
			int cursorY = PointToClient(Cursor.Position).Y;
			// The default handler runs first and its result is then replaced, giving a borderless
			// window resize edges 5 pixels wide.
			if (m.Msg == WM_NCHITTEST) {
				base.WndProc(ref m);
				// Corner zones extend 5 + radius pixels along both edges but are cut off by a
				// diagonal. For example, with Width 250 and radius 4, the point (245, 3) passes
				// 245 > 241 and 3 < 9, and (250 − 245) + 3 = 8 < 14, so it gives HT_TOPRIGHT. At
				// (242, 8) the sum is 16, so the tests fall through to the straight edges.
				if (cursorX > Width - 5 - windowBorderRadius && cursorY < 5 + windowBorderRadius && Width - cursorX + cursorY < windowBorderRadius + 10) {
					m.Result = (IntPtr) HT_TOPRIGHT;
				} else if (cursorX > Width - 5 - windowBorderRadius && cursorY > Height - 5 - windowBorderRadius && Width + Height - cursorX - cursorY < windowBorderRadius + 10) {
					m.Result = (IntPtr)HT_BOTTOMRIGHT;
				} else if (cursorX < 5 + windowBorderRadius && cursorY > Height - 5 - windowBorderRadius && Height + cursorX - cursorY < windowBorderRadius + 10) {
					m.Result = (IntPtr) HT_BOTTOMLEFT;
				} else if (cursorX < 5 + windowBorderRadius && cursorY < 5 + windowBorderRadius && cursorX + cursorY < windowBorderRadius + 10) {
					m.Result = (IntPtr)HT_TOPLEFT;
				} else if (cursorY < 5) {
					m.Result = (IntPtr) HT_TOP;
				} else if (cursorX > Width - 5) {
					m.Result = (IntPtr) HT_RIGHT;
				} else if (cursorY > Height - 5) {
					m.Result = (IntPtr) HT_BOTTOM;
				} else if (cursorX < 5) {
					m.Result = (IntPtr) HT_LEFT;
				} else {
					// Away from the edges, any row down to the bottom of the caption label reports
					// HT_CAPTION so dragging there moves the window; everything else keeps the
					// result the base handler produced.
					if (cursorY <= captionArea.Bounds.Bottom) {
						m.Result = (IntPtr) HT_CAPTION;
					}
				}
			} else if (m.Msg == WM_NCLBUTTONDBLCLK) {
				if (cursorX > windowBorderRadius + 4 && cursorX < Width - windowBorderRadius - 4
					&& cursorY > 4 && cursorY <= captionArea.Bounds.Bottom) {
						dblclickCaption();
				}
			} else {
				base.WndProc(ref m);
			}
		}

		/// <summary>
		/// Width and height are maximised separately, so the result can pair the width of one
		/// screen with the height of another. For example, working areas of 1920x1040 and 1280x1400
		/// give 1920x1400. It is used for MaximumSize and for clamping the restored size.
		/// </summary>
		public Size getFullSize() {
			int w = 0;
			int h = 0;
			for (int i = 0; i < Screen.AllScreens.Length; i++) {
				w = Math.Max(w, Screen.AllScreens[i].WorkingArea.Width);
				h = Math.Max(h, Screen.AllScreens[i].WorkingArea.Height);
			}
			return new Size(w, h);
		}

		public void adjustPosition() {
			// w and h are the usable inner size: the client size minus the border on both sides,
			// the corner radius and a 5-pixel margin on each side. x is the left and top inset.
			// For example, a client size of 250x400 with border 1 and radius 4 gives w = 234, h =
			// 384 and x = 1 + 2 + 5 = 8.
			int w = ClientSize.Width - windowBorderWidth * 2 - windowBorderRadius - 10;
			int h = ClientSize.Height - windowBorderWidth * 2 - windowBorderRadius - 10;
			int x = windowBorderWidth + windowBorderRadius /2 + 5;
			// The width-to-height ratio picks one of the four layouts below. For the 234x384
			// example, 0.61 falls in the second branch.
			double ar = (double) w / h;
			// The caption row height is the smaller of a ninth of the width and 5/3 of the caption
			// font size; with w = 234 and size 12 this is min(26, 20) = 20. The two month buttons
			// are squares of that height at either end, and the caption label fills the gap
			// between them.
			int captionHeight = Math.Min(w / 9, captionFontSize * 5 / 3);
			captionArea.Size = new Size(w - captionHeight * 2, captionHeight);
			captionArea.Location = new Point(x + captionHeight, x);
			prevMonthButton.Size = new Size(captionHeight, captionHeight);
			nextMonthButton.Size = prevMonthButton.Size;
			prevMonthButton.Location = new Point(x, x);
			nextMonthButton.Location = new Point(x + w - captionHeight, x);

			// In a tall window the clock spans the full width over 2/5 of the height below the
			// caption. The moon and details panels sit side by side in the next fifth, and the
			// calendar takes the remainder at the bottom.
			if (ar < 0.5) {
				clockArea.Size = new Size(w, (h - captionHeight) * 2 / 5);
				clockArea.Location = new Point(x, captionHeight + x);
				moonArea.Size = new Size(w / 2, (h - captionHeight) / 5);
				moonArea.Location = new Point(x, captionHeight + clockArea.Size.Height + x);
				detailsArea.Size = new Size(w / 2, (h - captionHeight) / 5);
				detailsArea.Location = new Point(x + w / 2, captionHeight + clockArea.Size.Height + x);
				calendarArea.Size = new Size(w, h - captionHeight - clockArea.Size.Height - moonArea.Size.Height);
				calendarArea.Location = new Point(x, h - calendarArea.Size.Height + x);
			} else if (ar < 1.5) {
				clockArea.Size = new Size(w * 3 / 5, (h - captionHeight) * 2 / 5);
				clockArea.Location = new Point(x, captionHeight + x);
				moonArea.Size = new Size(w * 2 / 5, clockArea.Height * 2 / 5);
				moonArea.Location = new Point(w * 3 / 5 + x, captionHeight + x);
				detailsArea.Size = new Size(w * 2 / 5, clockArea.Height * 3 / 5);
				detailsArea.Location = new Point(w * 3 / 5 + x, captionHeight + moonArea.Height + x);
				calendarArea.Size = new Size(w, h - captionHeight - clockArea.Height);
				calendarArea.Location = new Point(x, h - calendarArea.Height + x);
			} else if (ar < 2.0) {
				clockArea.Size = new Size(w * 2 / 5, (h - captionHeight) * 3 / 5);
				clockArea.Location = new Point(x, captionHeight + x);
				moonArea.Size = new Size(clockArea.Width * 2 / 5, (h - captionHeight)  * 2 / 5);
				moonArea.Location = new Point(x, captionHeight + clockArea.Height + x);
				detailsArea.Size = new Size(clockArea.Width * 3 / 5, (h - captionHeight)  * 2 / 5);
				detailsArea.Location = new Point(moonArea.Width + x, captionHeight + clockArea.Height + x);
				calendarArea.Size = new Size(w * 3 / 5, h - captionHeight);
				calendarArea.Location = new Point(w * 2 / 5 + x, captionHeight + x);
			} else {
				clockArea.Size = new Size(w * 3 /10, h - captionHeight);
				clockArea.Location = new Point(x, captionHeight + x);
				moonArea.Size = new Size(w / 5, (h - captionHeight)  * 2 / 5);
				moonArea.Location = new Point(w * 3 / 10 + x, captionHeight + x);
				detailsArea.Size = new Size(w / 5, (h - captionHeight)  * 3 / 5);
				detailsArea.Location = new Point(w * 3 / 10 + x, h - detailsArea.Height + x);
				calendarArea.Size = new Size(w / 2, h - captionHeight);
				calendarArea.Location = new Point(w / 2 + x, captionHeight + x);
			}

			// Every layout change drops the cached background so it is redrawn at the new client
			// size, and the window Region is rebuilt with it.
			if (paintedImage != null) {
				paintedImage.Dispose();
				paintedImage = null;
			}
		}

		/// <summary>
		/// For each key it reads a value with a default, clamps it, writes the clamped value back,
		/// and converts it into a field. The settings store therefore ends up holding every key
		/// this method reads, each in range. Colours are COLORREF-style integers read by
		/// ColorTranslator.FromWin32, with red in the low byte, so 0x0000ff is pure red. Separate
		/// Alpha keys are merged in with Color.FromArgb.
		/// </summary>
		public void refreshSettings() {
			// Makes a relative background-image path resolve against the program folder instead of
			// whatever the current directory happens to be.
			Directory.SetCurrentDirectory(Application.StartupPath);
			//window background
			int colIntVal = Math.Min(Math.Max(settings.getIntData("window.backgroundColor", 0x000000), 0x000000), 0xffffff);
			settings.setIntData("window.backgroundColor", colIntVal);
			windowBackColor = ColorTranslator.FromWin32(colIntVal);
			string stringVal = settings.getStringData("window.backgroundImage", "");
			settings.setStringData("window.backgroundImage", stringVal);
			// The old image is disposed before its replacement is loaded. If loading throws any
			// SystemException, for example for a missing or unreadable file, the field becomes
			// null and paintMainWindow skips the image.
			if (windowBackImage != null) {
				windowBackImage.Dispose();
			}
			try {
				windowBackImage = Image.FromFile(stringVal);
			} catch (SystemException) {
				windowBackImage = null;
			}
			windowBackImageAlpha = Math.Min(Math.Max(settings.getIntData("window.backgroundImageAlpha", 255), 0), 255);
			settings.setIntData("window.backgroundImageAlpha", windowBackImageAlpha);
			windowBackLayout = Math.Min(Math.Max(settings.getIntData("window.backgroundLayout", 0), 0), 7);
			settings.setIntData("window.backgroundLayout", windowBackLayout);
			//border
			colIntVal = settings.getIntData("window.borderColor", 0xccccCC);
			settings.setIntData("window.borderColor", colIntVal);
			windowBorderColor = ColorTranslator.FromWin32(colIntVal);
			windowBorderRadius = Math.Min(Math.Max(settings.getIntData("window.borderRadius", 4), 0), 16);
			settings.setIntData("window.borderRadius", windowBorderRadius);
			windowBorderWidth = Math.Min(Math.Max(settings.getIntData("window.borderWidth", 1), 0), 16);
			settings.setIntData("window.borderWidth", windowBorderWidth);
			//window opacity
			windowOpacity = Math.Min(Math.Max(settings.getIntData("window.opacity", 100), 0), 100);
			settings.setIntData("window.opacity", windowOpacity);
			Opacity = windowOpacity / 100.0;
			//antialias
			int intVal = Math.Min(Math.Max(settings.getIntData("window.fontRendering", 2), 0), 4);
			settings.setIntData("window.fontRendering", intVal);
			switch (intVal) {
			case 0: windowFontRendering = TextRenderingHint.SingleBitPerPixel; break;
			case 1: windowFontRendering = TextRenderingHint.SingleBitPerPixelGridFit; break;
			case 2: windowFontRendering = TextRenderingHint.AntiAlias; break;
			case 3: windowFontRendering = TextRenderingHint.AntiAliasGridFit; break;
			case 4: windowFontRendering = TextRenderingHint.ClearTypeGridFit; break;
			}
			
			//caption
			colIntVal = Math.Min(Math.Max(settings.getIntData("caption.textColor", 0xffffff), 0x000000), 0xffffff);
			// Each text colour has a companion Alpha key; Color.FromArgb combines the two, so an
			// alpha of 128 with 0xffffff gives half-transparent white.
			int colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("caption.textColorAlpha", 255), 0), 255);
			captionTextColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("caption.textColor", colIntVal);
			settings.setIntData("caption.textColorAlpha", colIntAlphaVal);
			captionFontFamily = settings.getStringData("caption.fontFamily", "MS PGothic");
			settings.setStringData("caption.fontFamily", captionFontFamily);
			captionFontSize = Math.Min(Math.Max(settings.getIntData("caption.fontSize", 12), 1), 72);
			settings.setIntData("caption.fontSize", captionFontSize);
			// Style 0 to 3 covers the FontStyle bit combinations of Bold (1) and Italic (2), so 3
			// means bold italic.
			captionFontStyle = Math.Min(Math.Max(settings.getIntData("caption.fontStyle", 1), 0), 3);
			settings.setIntData("caption.fontStyle", captionFontStyle);

			//calendar
			calendarWeekStart = Math.Min(Math.Max(settings.getIntData("calendar.weekStart", 0), 0), 6);
			settings.setIntData("calendar.weekStart", calendarWeekStart);
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.textColor", 0xffffff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.textColorAlpha", 255), 0), 255);
			calendarTextColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.textColor", colIntVal);
			settings.setIntData("calendar.textColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.sundayColor", 0x6699ff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.sundayColorAlpha", 255), 0), 255);
			calendarSundayColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.sundayColor", colIntVal);
			settings.setIntData("calendar.sundayColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.saturdayColor", 0xff9966), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.saturdayColorAlpha", 255), 0), 255);
			calendarSaturdayColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.saturdayColor", colIntVal);
			settings.setIntData("calendar.saturdayColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.holidayColor", 0x6699ff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.holidayColorAlpha", 255), 0), 255);
			calendarHolidayColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.holidayColor", colIntVal);
			settings.setIntData("calendar.holidayColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.UCTextColor", 0xffffff), 0x000000), 0xffffff);
			// The adjacent-month colours default to alpha 128, half-transparent, to set them apart
			// from the shown month.
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.UCTextColorAlpha", 128), 0), 255);
			calendarUCTextColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.UCTextColor", colIntVal);
			settings.setIntData("calendar.UCTextColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.UCSundayColor", 0x6699ff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.UCSundayColorAlpha", 128), 0), 255);
			calendarUCSundayColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.UCSundayColor", colIntVal);
			settings.setIntData("calendar.UCSundayColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.UCSaturdayColor", 0xff9966), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.UCSaturdayColorAlpha", 128), 0), 255);
			calendarUCSaturdayColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.UCSaturdayColor", colIntVal);
			settings.setIntData("calendar.UCSaturdayColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.UCHolidayColor", 0x6699ff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.UCHolidayColorAlpha", 128), 0), 255);
			calendarUCHolidayColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.UCHolidayColor", colIntVal);
			settings.setIntData("calendar.UCHolidayColorAlpha", colIntAlphaVal);
			// The hover highlight defaults to alpha 76 and today's highlight to alpha 51, roughly
			// 30% and 20% coverage over the calendar cell.
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.targetBackColor", 0xff9999), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.targetBackColorAlpha", 76), 0), 255);
			calendarTargetBackColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.targetBackColor", colIntVal);
			settings.setIntData("calendar.targetBackColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("calendar.todayBackColor", 0xffffff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("calendar.todayBackColorAlpha", 51), 0), 255);
			calendarTodayBackColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("calendar.todayBackColor", colIntVal);
			settings.setIntData("calendar.todayBackColorAlpha", colIntAlphaVal);
			calendarFontFamily = settings.getStringData("calendar.fontFamily", "MS PGothic");
			settings.setStringData("calendar.fontFamily", calendarFontFamily);
			calendarFontSize = Math.Min(Math.Max(settings.getIntData("calendar.fontSize", 12), 1), 72);
			settings.setIntData("calendar.fontSize", calendarFontSize);
			calendarFontStyle = Math.Min(Math.Max(settings.getIntData("calendar.fontStyle", 0), 0), 3);
			settings.setIntData("calendar.fontStyle", calendarFontStyle);

			//details
			colIntVal = Math.Min(Math.Max(settings.getIntData("details.textColor", 0xffffff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("details.textColorAlpha", 255), 0), 255);
			detailsTextColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("details.textColor", colIntVal);
			settings.setIntData("details.textColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("details.holidayColor", 0x6699ff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("details.holidayColorAlpha", 255), 0), 255);
			detailsHolidayColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("details.holidayColor", colIntVal);
			settings.setIntData("details.holidayColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("details.taianColor", 0x6699ff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("details.taianColorAlpha", 255), 0), 255);
			detailsTaianColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("details.taianColor", colIntVal);
			settings.setIntData("details.taianColorAlpha", colIntAlphaVal);
			detailsFontFamily = settings.getStringData("details.fontFamily", "MS PGothic");
			settings.setStringData("details.fontFamily", detailsFontFamily);
			detailsFontSize = Math.Min(Math.Max(settings.getIntData("details.fontSize", 12), 1), 72);
			settings.setIntData("details.fontSize", detailsFontSize);
			detailsFontStyle = Math.Min(Math.Max(settings.getIntData("details.fontStyle", 0), 0), 3);
			settings.setIntData("details.fontStyle", detailsFontStyle);
			
			//moon
			colIntVal = Math.Min(Math.Max(settings.getIntData("moon.lightColor", 0x00CCff), 0x000000), 0xffffff);
			moonLightColor = ColorTranslator.FromWin32(colIntVal);
			settings.setIntData("moon.lightColor", colIntVal);
			moonLightColorAlpha = Math.Min(Math.Max(settings.getIntData("moon.lightColorAlpha", 255), 0), 255);
			settings.setIntData("moon.lightColorAlpha", moonLightColorAlpha);
			colIntVal = Math.Min(Math.Max(settings.getIntData("moon.shadowColor", 0x333333), 0x000000), 0xffffff);
			moonShadowColor = ColorTranslator.FromWin32(colIntVal);
			settings.setIntData("moon.shadowColor", colIntVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("moon.textColor", 0xffffff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("moon.textColorAlpha", 255), 0), 255);
			moonTextColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("moon.textColor", colIntVal);
			settings.setIntData("moon.textColorAlpha", colIntAlphaVal);
			moonFontFamily = settings.getStringData("moon.fontFamily", "MS PGothic");
			settings.setStringData("moon.fontFamily", moonFontFamily);
			moonFontSize = Math.Min(Math.Max(settings.getIntData("moon.fontSize", 12), 1), 72);
			settings.setIntData("moon.fontSize", moonFontSize);
			moonFontStyle = Math.Min(Math.Max(settings.getIntData("moon.fontStyle", 0), 0), 3);
			settings.setIntData("moon.fontStyle", moonFontStyle);

			//clock
			colIntVal = Math.Min(Math.Max(settings.getIntData("clock.backgroundColor", 0x000000), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("clock.backgroundColorAlpha", 255), 0), 255);
			clockBackColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("clock.backgroundColor", colIntVal);
			settings.setIntData("clock.backgroundColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("clock.borderColor", 0xccccCC), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("clock.borderColorAlpha", 255), 0), 255);
			clockBorderColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("clock.borderColor", colIntVal);
			settings.setIntData("clock.borderColorAlpha", colIntAlphaVal);
			clockBorderWidth = Math.Min(Math.Max(settings.getIntData("clock.borderWidth", 1), 0), 16);
			settings.setIntData("clock.borderWidth", clockBorderWidth);

			//clock.japanese
			int arcSeconds = Math.Min(Math.Max(settings.getIntData("clock.japanese.longitude", 502890), 439200), 565199);
			settings.setIntData("clock.japanese.longitude", arcSeconds);
			clockJLongitude = (double) arcSeconds / 3600;
			arcSeconds = Math.Min(Math.Max(settings.getIntData("clock.japanese.latitude", 128483), 72000), 183599);
			settings.setIntData("clock.japanese.latitude", arcSeconds);
			clockJLatitude = (double) arcSeconds / 3600;
			// The constructor calls this method before creating the Clock, so on that first call
			// the field is null. Later calls push the new location into the existing clock.
			if (clock != null) {
				clock.setLocation(clockJLongitude, clockJLatitude);
			}
			colIntVal = Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerColor", 0xccccCC), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerColorAlpha", 255), 0), 255);
			clockJPointerColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("clock.japanese.pointerColor", colIntVal);
			settings.setIntData("clock.japanese.pointerColorAlpha", colIntAlphaVal);
			// Pointer size is limited to 1 to 32 pixels here; paintClock then caps it to a
			// fraction of the face size.
			clockJPointerWidth = Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerWidth", 10), 1), 32);
			settings.setIntData("clock.japanese.pointerWidth", clockJPointerWidth);
			clockJPointerHeight = Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerHeight", 6), 1), 32);
			settings.setIntData("clock.japanese.pointerHeight", clockJPointerHeight);
			colIntVal = Math.Min(Math.Max(settings.getIntData("clock.japanese.textColor", 0xffffff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("clock.japanese.textColorAlpha", 255), 0), 255);
			clockJTextColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("clock.japanese.textColor", colIntVal);
			settings.setIntData("clock.japanese.textColorAlpha", colIntAlphaVal);
			clockJFontFamily = settings.getStringData("clock.japanese.fontFamily", "MS PMincho");
			settings.setStringData("clock.japanese.fontFamily", clockJFontFamily);
			clockJFontSize = Math.Min(Math.Max(settings.getIntData("clock.japanese.fontSize", 14), 1), 72);
			settings.setIntData("clock.japanese.fontSize", clockJFontSize);
			clockJFontStyle = Math.Min(Math.Max(settings.getIntData("clock.japanese.fontStyle", 1), 0), 3);
			settings.setIntData("clock.japanese.fontStyle", clockJFontStyle);

			//clock.western
			colIntVal = Math.Min(Math.Max(settings.getIntData("clock.western.hourHandColor", 0xAAAAaa), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("clock.western.hourHandColorAlpha", 255), 0), 255);
			clockWHrHandColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("clock.western.hourHandColor", colIntVal);
			settings.setIntData("clock.western.hourHandColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("clock.western.minuteHandColor", 0xccccCC), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("clock.western.minuteHandColorAlpha", 255), 0), 255);
			clockWMinHandColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("clock.western.minuteHandColor", colIntVal);
			settings.setIntData("clock.western.minuteHandColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("clock.western.secondHandColor", 0xeeEEee), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("clock.western.secondHandColorAlpha", 255), 0), 255);
			clockWSecHandColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("clock.western.secondHandColor", colIntVal);
			settings.setIntData("clock.western.secondHandColorAlpha", colIntAlphaVal);
			colIntVal = Math.Min(Math.Max(settings.getIntData("clock.western.textColor", 0xffffff), 0x000000), 0xffffff);
			colIntAlphaVal = Math.Min(Math.Max(settings.getIntData("clock.western.textColorAlpha", 255), 0), 255);
			clockWTextColor = Color.FromArgb(colIntAlphaVal, ColorTranslator.FromWin32(colIntVal));
			settings.setIntData("clock.western.textColor", colIntVal);
			settings.setIntData("clock.western.textColorAlpha", colIntAlphaVal);
			// Hand widths are 1 to 16 pixels here; paintClock then caps each to a fortieth of the
			// face size.
			clockWHrHandWidth = Math.Min(Math.Max(settings.getIntData("clock.western.hourHandWidth", 2), 1), 16);
			settings.setIntData("clock.western.hourHandWidth", clockWHrHandWidth);
			clockWMinHandWidth = Math.Min(Math.Max(settings.getIntData("clock.western.minuteHandWidth", 1), 1), 16);
			settings.setIntData("clock.western.minuteHandWidth", clockWMinHandWidth);
			clockWSecHandWidth = Math.Min(Math.Max(settings.getIntData("clock.western.secondHandWidth", 1), 1), 16);
			settings.setIntData("clock.western.secondHandWidth", clockWSecHandWidth);
			clockWFontFamily = settings.getStringData("clock.western.fontFamily", "Times New Roman");
			settings.setStringData("clock.western.fontFamily", clockWFontFamily);
			clockWFontSize = Math.Min(Math.Max(settings.getIntData("clock.western.fontSize", 14), 1), 72);
			settings.setIntData("clock.western.fontSize", clockWFontSize);
			clockWFontStyle = Math.Min(Math.Max(settings.getIntData("clock.western.fontStyle", 1), 0), 3);
			settings.setIntData("clock.western.fontStyle", clockWFontStyle);
		}

		/// <summary>
		/// Resets the view to today, creating the Calendar on first use, and recomputes all shared
		/// month fields. It runs at construction, on date rollover from the timer, and on a caption
		/// double click. Its body after the first step is repeated in the overload below, so any
		/// field added here must be set there as well.
		/// </summary>
		private void refreshCalendar() {
			DateTime now = DateTime.Now;
			if (calendar == null) {
				calendar = new Calendar(now);
			} else {
				calendar.refresh(now);
			}
			calendarYear = calendar.date.Year;
			calendarMonth = calendar.date.Month;
			calendarDay = calendar.date.Day;
			// Decides whether today's cell is highlighted and whether the details and moon panels
			// draw anything when no day is hovered.
			calendarThisMonth = calendarYear == now.Year && calendarMonth == now.Month;
			calendarJYear = calendar.getGengoh();
			calendarLunar = calendar.getNewMoonDate(calendarYear);

			// AddMonths handles year wrap, so January 2024 yields December 2023 and February 2024.
			// calendarPrevLastDay gives the number the grid's leading days count up to.
			DateTime prev = calendar.date.AddMonths(-1);
			DateTime next = calendar.date.AddMonths(+1);
			calendarPrevLastDay = DateTime.DaysInMonth(prev.Year, prev.Month);
			calendarLastDay = DateTime.DaysInMonth(calendarYear, calendarMonth);
			// Holidays are fetched for three months because the grid shows trailing and leading
			// days of the neighbouring months. The paint code indexes every array by day number,
			// starting from 1.
			calendarHolidayList = calendar.getHoliday(calendarYear, calendarMonth);
			calendarPrevHolidayList = calendar.getHoliday(prev.Year, prev.Month);
			calendarNextHolidayList = calendar.getHoliday(next.Year, next.Month);
			calendarSekkiList = calendar.getSekki(calendarYear, calendarMonth);

		}

		/// <summary>
		/// Moves the shown month by the given offset through calendar.refresh (−1 from the previous
		/// button, +1 from the next) and then recomputes the same fields as the parameterless
		/// overload. targetDay is left unchanged.
		/// </summary>
		private void refreshCalendar(int month) {
			DateTime now = DateTime.Now;
			if (calendar == null) {
				calendar = new Calendar(now);
			}
			calendar.refresh(month);
			calendarYear = calendar.date.Year;
			calendarMonth = calendar.date.Month;
			calendarDay = calendar.date.Day;
			calendarThisMonth = calendarYear == now.Year && calendarMonth == now.Month;

			calendarJYear = calendar.getGengoh();
			calendarLunar = calendar.getNewMoonDate(calendarYear);

			DateTime prev = calendar.date.AddMonths(-1);
			DateTime next = calendar.date.AddMonths(+1);
			calendarPrevLastDay = DateTime.DaysInMonth(prev.Year, prev.Month);
			calendarLastDay = DateTime.DaysInMonth(calendarYear, calendarMonth);
			calendarHolidayList = calendar.getHoliday(calendarYear, calendarMonth);
			calendarPrevHolidayList = calendar.getHoliday(prev.Year, prev.Month);
			calendarNextHolidayList = calendar.getHoliday(next.Year, next.Month);
			calendarSekkiList = calendar.getSekki(calendarYear, calendarMonth);
		}

		private void paintCaption(object sender, PaintEventArgs e) {
			int captionWidth = captionArea.Width;
			int captionHeight = captionArea.Height;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = windowFontRendering;
			// The font size is the smallest of the configured size, a fifteenth of the label width
			// and 3/5 of its height; for a 194x20 caption that is min(12, 12, 12) = 12.
			using (Font font = new Font(captionFontFamily, Math.Min(captionFontSize, Math.Min(captionWidth / 15, captionHeight * 3 / 5)), (FontStyle) captionFontStyle)) {
			using (StringFormat format = new StringFormat()) {
			using (Brush brush = new SolidBrush(captionTextColor)) {
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags = StringFormatFlags.NoWrap;
				Rectangle paintRect =
					new Rectangle(0, 0, captionWidth, captionHeight);
				// Western year, then calendarJYear followed by 年, then the month followed by 月.
				String s = calendarYear.ToString() + " / " + calendarJYear + "年 " + calendarMonth + "月";
				e.Graphics.DrawString(s, font, brush, paintRect, format);
				// As a side effect of painting, the form title and the tray-icon tooltip are set
				// to the same text, so both follow the shown month.
				this.Text = s;
				tasktrayIcon.Text = s;
			}}}
		}

		private void paintCalendar(object sender, PaintEventArgs e) {
			// The area is a 7x7 grid: row 0 holds weekday labels and rows 1 to 6 hold 42 day
			// cells. Cell sizes stay fractional and each rectangle is floored separately, so
			// rounding does not build up across columns.
			double cellWidth = calendarArea.Width / 7.0;
			double cellHeight = calendarArea.Height / 7.0;

			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = windowFontRendering;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

			//パレット
			using (Font font = new Font(calendarFontFamily, (float) Math.Floor(Math.Min(calendarFontSize, Math.Min(cellWidth / 2.0, cellHeight * 3.0 / 5.0))), (FontStyle) calendarFontStyle)) {
			using (StringFormat format = new StringFormat()) {
			using (Brush txtBrush = new SolidBrush(calendarTextColor)) {
			using (Brush sundayBrush = new SolidBrush(calendarSundayColor)) {
			using (Brush saturdayBrush = new SolidBrush(calendarSaturdayColor)) {
			using (Brush holidayBrush = new SolidBrush(calendarHolidayColor)) {
			using (Brush UCTxtBrush = new SolidBrush(calendarUCTextColor)) {
			using (Brush UCSundayBrush = new SolidBrush(calendarUCSundayColor)) {
			using (Brush UCSaturdayBrush = new SolidBrush(calendarUCSaturdayColor)) {
			using (Brush UCHolidayBrush = new SolidBrush(calendarUCHolidayColor)) {
			using (Brush targetDayBrush = new SolidBrush(calendarTargetBackColor)) {
			using (Brush todayBrush = new SolidBrush(calendarTodayBackColor)) {

				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags = StringFormatFlags.NoWrap;
				//曜日ラベルの描画
				String[] weekday = {"日", "月", "火", "水", "木", "金", "土"};
				for (int index = 0; index < 7; index++) {
					// The column is (index + 7 − weekStart) % 7. For example, with weekStart 1
					// Sunday (index 0) lands in column 6 and Monday in column 0.
					Rectangle paintRect =
						new Rectangle((int) Math.Floor(((index + 7 - calendarWeekStart) % 7) * cellWidth), 0, (int) Math.Floor(cellWidth), (int) Math.Floor(cellHeight));
					// Sunday and Saturday labels are coloured by their weekday index, so the
					// colour follows the day wherever its column lands.
					e.Graphics.DrawString(weekday[index], font, (index == 0) ? sundayBrush : (index == 6) ? saturdayBrush : txtBrush, paintRect, format);
				}
				//日付の描画
				int d = calendarPrevLastDay - ((int) new DateTime(calendarYear, calendarMonth, 1).DayOfWeek + (7 - calendarWeekStart)) % 7 + 1;
				// Phase of the walk through the grid: 0 for previous-month days, 1 for the shown
				// month, 2 for next-month days.
				int appendix = 0;
				for (int index = 0; index < 42; index++) {
					Rectangle paintRect =
						new Rectangle((int) Math.Floor((index % 7) * cellWidth), (int) Math.Floor((index + 7) / 7 * cellHeight), (int) Math.Floor(cellWidth), (int) Math.Floor(cellHeight));
					// The phase-1 test comes before the phase-0 test, so a single cell can advance
					// at most one phase and d restarts at 1 each time a month boundary is passed.
					if (appendix == 1 && d > calendarLastDay) {
						appendix++;
						d = 1;
					} else if (appendix == 0 && d > calendarPrevLastDay) {
						appendix++;
						d = 1;
					}
					switch(appendix) {
						case 0:
							// (index + weekStart) % 7 recovers the DayOfWeek number of the cell, 0
							// for Sunday and 6 for Saturday; a holiday entry takes precedence over
							// the weekend colours.
							e.Graphics.DrawString(d.ToString(), font, (calendarPrevHolidayList[d] != null) ? UCHolidayBrush : (index + calendarWeekStart) % 7 == 0 ? UCSundayBrush : (index + calendarWeekStart) % 7 == 6 ? UCSaturdayBrush : UCTxtBrush, paintRect, format);
							break;
						case 1:
							// The hover highlight takes precedence over today's highlight, which
							// is drawn only when the shown month is the current month.
							if (targetDay == d) {
								e.Graphics.FillRectangle(targetDayBrush, paintRect);
							} else if (calendarDay == d && calendarThisMonth) {
								e.Graphics.FillRectangle(todayBrush, paintRect);
							}
							e.Graphics.DrawString(d.ToString(), font, (calendarHolidayList[d] != null) ? holidayBrush : (index + calendarWeekStart) % 7 == 0 ? sundayBrush : (index + calendarWeekStart) % 7 == 6 ? saturdayBrush : txtBrush, paintRect, format);
							break;
						case 2:
							e.Graphics.DrawString(d.ToString(), font, (calendarNextHolidayList[d] != null) ? UCHolidayBrush : (index + calendarWeekStart) % 7 == 0 ? UCSundayBrush : (index + calendarWeekStart) % 7 == 6 ? UCSaturdayBrush : UCTxtBrush, paintRect, format);
							break;
					}
					d++;
				}
			}}}}}}}}}}}}
		}

		private void paintClock(object sender, PaintEventArgs e) {
			int areaWidth = clockArea.Width;
			int areaHeight = clockArea.Height;

			// The face is 95% of the smaller side of the area. Widths are capped relative to it so
			// a small clock keeps its proportions: border and hand widths at a fortieth, pointer
			// width at a tenth and pointer height at a fifteenth. For a 133-pixel face the caps
			// are 3.3, 13.3 and 8.9.
			int clockSize = Math.Min(areaWidth, areaHeight) * 19 / 20; //パーツの大きさ
			float centerX = areaWidth / 2f; //クロックのx座標
			float centerY = areaHeight / 2f; //クロックのy座標
			float borderWidth = Math.Min(clockBorderWidth, (float) clockSize / 40);
			float hourHandWidth = Math.Min(clockWHrHandWidth, (float) clockSize / 40);
			float minuteHandWidth = Math.Min(clockWMinHandWidth, (float) clockSize / 40);
			float secondHandWidth = Math.Min(clockWSecHandWidth, (float) clockSize / 40);
			float pointerWidth = Math.Min(clockJPointerWidth, (float) clockSize / 10);
			float pointerHeight = Math.Min(clockJPointerHeight, (float) clockSize / 15);

			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = windowFontRendering;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

			//パレット
			using (Font jFont = new Font(clockJFontFamily, Math.Min(clockJFontSize, clockSize / 10), (FontStyle) clockJFontStyle)) {
			using (Font wFont = new Font(clockWFontFamily, Math.Min(clockWFontSize, clockSize / 10), (FontStyle) clockWFontStyle)) {
			using (StringFormat format = new StringFormat()) {
			using (Brush bBrush = new SolidBrush(clockBackColor)) {
			using (Pen  bPen = new Pen(clockBorderColor, borderWidth)) {
			using (Brush jBrush = new SolidBrush(clockJTextColor)) {
			using (Brush pBrush = new SolidBrush(clockJPointerColor)) {
			using (Brush wTxtBrush = new SolidBrush(clockWTextColor)) {
			using (Pen hPen = new Pen(clockWHrHandColor, hourHandWidth)) {
			using (Pen mPen = new Pen(clockWMinHandColor, minuteHandWidth)) {
			using (Pen sPen = new Pen(clockWSecHandColor, secondHandWidth)) {
			using (Brush sBrush = new SolidBrush(clockWSecHandColor)) {
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags = StringFormatFlags.NoWrap;
				//時計盤の描画
				Rectangle brect = new Rectangle((areaWidth - clockSize) / 2, (areaHeight - clockSize) / 2, clockSize, clockSize);
				e.Graphics.FillEllipse(bBrush, brect);
				// Rings are drawn only when the border width is above 0. Faces over 90 pixels get
				// the outer ring, a second ring 2 borders inside, and a pair of rings 1.25 jFont
				// heights in that enclose the band for the outer labels. Smaller faces get the
				// outer ring and a single inner ring placed by the western font height.
				if (clockBorderWidth > 0) {
					e.Graphics.DrawEllipse(bPen, brect);
					if (clockSize > 90) {
						e.Graphics.DrawEllipse(bPen, brect.Left + borderWidth * 2, brect.Top + borderWidth * 2, brect.Width - borderWidth * 4, brect.Height - borderWidth * 4);
						e.Graphics.DrawEllipse(bPen, brect.Left + jFont.GetHeight() * 1.25f + borderWidth, brect.Top + jFont.GetHeight() * 1.25f + borderWidth, brect.Width - jFont.GetHeight() * 2.5f - borderWidth * 2, brect.Height - jFont.GetHeight() * 2.5f - borderWidth * 2);
						e.Graphics.DrawEllipse(bPen, brect.Left + jFont.GetHeight() * 1.25f + borderWidth * 3, brect.Top + jFont.GetHeight() * 1.25f + borderWidth * 3, brect.Width - borderWidth * 6 - jFont.GetHeight() * 2.5f, brect.Height - borderWidth * 6 - jFont.GetHeight() * 2.5f);
					} else {
						e.Graphics.DrawEllipse(bPen, brect.Left + wFont.GetHeight() * 10f / 9f + borderWidth, brect.Top + wFont.GetHeight() * 10f / 9f + borderWidth, brect.Width - wFont.GetHeight() * 20f / 9f - borderWidth * 2, brect.Height - wFont.GetHeight() * 20f / 9f - borderWidth * 2);
					}
				}
				//和時刻のラベルを描画
				for (int index = 0; index < 12; index++) {
					// This loop and the one below read twelve entries each from clock.jTimeName
					// and clock.wTimeName; the constructor creates clock before the labels exist,
					// so it is set by the first paint.
					SizeF measured = e.Graphics.MeasureString(clock.jTimeName[index], jFont);
					float rotation;
					if (index > 2 && index < 9) {
						rotation = (float) (clock.daytime / 24.0 * ((index + 3) % 6) + clock.sunrise / 4.0 - clock.perDay / 60 / 4.0);
					} else {
						rotation = (float) ((1440 - clock.daytime) / 24.0 * ((index + 3) % 6) + clock.sunset / 4.0 - clock.perDay / 60 / 4.0);
					}
					// The transform is reset on each pass so rotations do not accumulate. The
					// origin is moved to the centre, and the label rectangle is laid out above the
					// origin, so rotating carries it around the rim.
					e.Graphics.ResetTransform();
					e.Graphics.TranslateTransform(centerX, centerY);
					e.Graphics.RotateTransform(rotation);
					RectangleF rect;
					// Without rings, or on a small face, labels sit a tenth of a font height below
					// the rim; with rings they sit a fifth of a font height in.
					if (clockBorderWidth == 0 || clockSize <= 90) {
						rect = new RectangleF(-measured.Width / 2, (float) (-clockSize / 2f + jFont.GetHeight() / 10 + borderWidth * (clockSize > 90 ? 1.5 : 1)), measured.Width, measured.Height);
					} else {
						rect = new RectangleF(-measured.Width / 2, (float) (-clockSize / 2f + jFont.GetHeight() / 5 + borderWidth * (clockSize > 90 ? 1.5 : 1)), measured.Width, measured.Height);
					}
					
					e.Graphics.DrawString(clock.jTimeName[index], jFont, jBrush, rect, format);
				}
				//洋時刻のラベルを描画
				for (int index = 0; index < 12; index++) {
					SizeF measured = e.Graphics.MeasureString(clock.wTimeName[index], wFont);
					float offsetX = wFont.GetHeight() / 2;
					e.Graphics.ResetTransform();
					e.Graphics.TranslateTransform(centerX, centerY);
					// Western label i is placed at 30 × (i + 1) degrees, so the last of the twelve
					// sits at 360°, straight up.
					e.Graphics.RotateTransform(30 * (index + 1));
					// This squeezes the label horizontally only when it is wider than half a font
					// height. For example, a 20-pixel-wide label with a 16-pixel font height is
					// scaled by 8 / 20 = 0.4; narrower labels are scaled by exactly 1.
					e.Graphics.ScaleTransform(offsetX / Math.Max(measured.Width, offsetX), 1);
					RectangleF rect;
					if (clockBorderWidth == 0 || clockSize <= 90) {
						// The western labels sit just inside the outer label band, so the two
						// rings of labels do not overlap.
						rect = new RectangleF(-measured.Width / 2, (float) (-clockSize / 2f + jFont.GetHeight() * 10 / 9 + borderWidth * (clockSize > 90 ? 2.5 : 1.5)), measured.Width, measured.Height);
					} else {
						rect = new RectangleF(-measured.Width / 2, (float) (-clockSize / 2f + jFont.GetHeight() * 1.25f + borderWidth * (clockSize > 90 ? 2.5 : 1.5)), measured.Width, measured.Height);
					}
							
					e.Graphics.DrawString(clock.wTimeName[index], wFont, wTxtBrush, rect, format);
				}
				//針の描画
				e.Graphics.ResetTransform();
				// The second and minute hands reach the inner label band, the hour hand is half as
				// long, and centerBase is a tail one tenth of the length drawn behind the centre.
				float secondHandLength = clockSize / 2f - jFont.GetHeight() * 1.5f - borderWidth * (clockSize > 90 ? 2.5f : 0.5f);
				float minuteHandLength = secondHandLength;
				float hourHandLength = secondHandLength / 2;
				float centerBase = secondHandLength / 10;
				// Angles are in radians, with −0.5π pointing up because screen y grows downward.
				// The hour hand completes a turn when perHalfDay / 60 reaches 720; a value of 180
				// gives angle 0, pointing right.
				float cosine = (float) Math.Cos((clock.perHalfDay / 60 / 360.0 - 0.5) * Math.PI);
				float sine = (float) Math.Sin((clock.perHalfDay / 60 / 360.0 - 0.5) * Math.PI);
				e.Graphics.DrawLine(hPen, centerX - centerBase * cosine, centerY - centerBase * sine, centerX + hourHandLength * cosine, centerY + hourHandLength * sine);
				// The minute hand completes a turn when perHour / 15 reaches 240; for example,
				// perHour 900 gives 60 / 120 − 0.5 = 0, pointing right.
				cosine = (float) Math.Cos((clock.perHour / 15 / 120.0 - 0.5) * Math.PI);
				sine = (float) Math.Sin((clock.perHour / 15 / 120.0 - 0.5) * Math.PI);
				e.Graphics.DrawLine(mPen, centerX - centerBase * cosine, centerY - centerBase * sine, centerX + minuteHandLength * cosine, centerY + minuteHandLength * sine);
				// The second hand completes a turn when perMinute reaches 60; for example,
				// perMinute 15 points right.
				cosine = (float) Math.Cos((clock.perMinute / 30.0 - 0.5) * Math.PI);
				sine = (float) Math.Sin((clock.perMinute / 30.0 - 0.5) * Math.PI);
				e.Graphics.DrawLine(sPen, centerX - centerBase * cosine, centerY - centerBase * sine, centerX + secondHandLength * cosine, centerY + secondHandLength * sine);
				// The centre dot radius is the widest hand width, capped at half that width plus 3
				// and at a thirteenth of the second-hand length, so for widths up to 6 the width
				// itself is used.
				float dotR = Math.Min(Math.Min(Math.Max(hourHandWidth, Math.Max(minuteHandWidth, secondHandWidth)), Math.Max(hourHandWidth, Math.Max(minuteHandWidth, secondHandWidth)) / 2 + 3), secondHandLength / 13);
				e.Graphics.FillEllipse(sBrush, centerX - dotR, centerY - dotR, dotR * 2, dotR * 2);
				//指針の描画
				PointF[] points = new PointF[4];
				points[0] = new PointF(centerX, brect.Top + jFont.GetHeight() * 1.25f + borderWidth * (clockSize > 90 ? 2.75f : 0.75f) - pointerHeight / 2);
				points[1] = new PointF(centerX + pointerWidth / 2, brect.Top + jFont.GetHeight() * 1.25f + borderWidth * (clockSize > 90 ? 2.75f : 0.75f));
				points[2] = new PointF(centerX, brect.Top + jFont.GetHeight() * 1.25f + borderWidth * (clockSize > 90 ? 2.75f : 0.75f) + pointerHeight / 2);
				points[3] = new PointF(centerX - pointerWidth / 2, brect.Top + jFont.GetHeight() * 1.25f + borderWidth * (clockSize > 90 ? 2.75f : 0.75f));
				e.Graphics.FillPolygon(pBrush, points);
			}}}}}}}}}}}}
		}

		private void paintDetails(object sender, PaintEventArgs e) {
			// Nothing is drawn for a month other than the current one unless a day is hovered. The
			// panel is cut into four equal rows: holiday name, sekki, a shared row for rokuyo and
			// kansi, and the lunar date.
			if (targetDay == 0 && !calendarThisMonth) return;
			int displayDay = (targetDay == 0) ? calendarDay : targetDay;
			bool holiday = calendarHolidayList[displayDay] != null;
			bool sekki = calendarSekkiList[displayDay] != null;
			int prtWidth = detailsArea.Width;
			int prtHeight = detailsArea.Height / 4;
				
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = windowFontRendering;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

			//パレット
			using (Font font = new Font(detailsFontFamily, Math.Min(detailsFontSize, Math.Min(prtWidth / 12, prtHeight * 3 / 5)), (FontStyle) detailsFontStyle)) {
			using (StringFormat format = new StringFormat()) {
			using (Brush txtBrush = new SolidBrush(detailsTextColor)) {
			using (Brush holidayBrush = new SolidBrush(detailsHolidayColor)) {
			using (Brush taianBrush = new SolidBrush(detailsTaianColor)) {
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags = StringFormatFlags.NoWrap;
				//祝日の描画
				if (holiday) {
					Rectangle paintRect = new Rectangle(0, 0, prtWidth, prtHeight);
					e.Graphics.DrawString(calendarHolidayList[displayDay], font, holidayBrush, paintRect, format);
				}
				//二十四節気の描画
				if (sekki) {
					Rectangle paintRect = new Rectangle(0, prtHeight, prtWidth, prtHeight);
					e.Graphics.DrawString(calendarSekkiList[displayDay], font, txtBrush, paintRect, format);
				}
				// Searches calendarLunar for the entry whose span, from start [1] for length [2],
				// contains the Julian day. Entry [0] is the month number and [5] == 1 adds the 閏
				// prefix. If no entry matches, both strings stay empty and empty text is drawn.
				double jd = calendar.getJulianDay(calendarYear, calendarMonth, displayDay);
				string strRokuyo = "";
				string strMonthAge = "";
				for (int index = 0; index < calendarLunar.Count; index++) {
					double[] lunarMonth = (double[]) calendarLunar[index];
					if (lunarMonth[1] <= jd && jd < lunarMonth[1] + lunarMonth[2]) {
						// The cast covers the whole sum before % 6. With month 3 and jd two days
						// past the entry start, the day in month is 3, so the index is (3 + 3) % 6
						// = 0. Index 0 is also the value the taian brush is chosen for below.
						strRokuyo = (calendar.rokuyo[(int) (lunarMonth[0] + jd - lunarMonth[1] + 1) % 6]);
						strMonthAge = "旧暦" + (lunarMonth[5] == 1 ? "閏" : "") + lunarMonth[0].ToString() + "月" + (jd - lunarMonth[1] + 1).ToString() + "日";
						break;
					}
				}
				//六曜
				Rectangle paintRectRokuyo = new Rectangle(0, prtHeight * 2, prtWidth / 2, prtHeight);
				e.Graphics.DrawString(strRokuyo, font, (strRokuyo == calendar.rokuyo[0]) ? taianBrush : txtBrush, paintRectRokuyo, format);
				//干支
				Rectangle paintRectKansi = new Rectangle(prtWidth / 2, prtHeight * 2, prtWidth / 2, prtHeight);
				// Both indexes come from the integer part of the Julian day. For example, 2460000
				// gives jikkan index 0 and junishi index 2460002 % 12 = 2.
				string strKansi = (calendar.jikkan[(int) jd % 10]) + (calendar.junishi[((int) jd + 2) % 12]);
				e.Graphics.DrawString(strKansi, font, txtBrush, paintRectKansi, format);
				//旧暦
				Rectangle paintRectMonthAge = new Rectangle(0, prtHeight * 3, prtWidth, prtHeight);
				e.Graphics.DrawString(strMonthAge, font, txtBrush, paintRectMonthAge, format);
			}}}}}
		}

		private void paintMoon(object sender, PaintEventArgs e) {
			// The early return mirrors paintDetails. A wide panel puts the text column to the
			// right of the disk, written vertically; a tall panel puts it below. The disk is 4/5
			// of prtSize.
			if (targetDay == 0 && !calendarThisMonth) return;
			int prtWidth = moonArea.Width;
			int prtHeight = moonArea.Height;
			Rectangle prtRect, txtRect;
			int txtHeight, prtSize;
			if (prtWidth > prtHeight) {
				// Example for a wide 93x58 panel: txtHeight = min(18, 20) = 18 and prtSize =
				// min(75, 58) = 58. The disk is then 46x46 at (8, 6), and the text column starts
				// at x = 66 with a width of 18.
				txtHeight = Math.Min(prtWidth / 5, moonFontSize * 5 / 3);
				prtSize = Math.Min(prtWidth - txtHeight, prtHeight);
				prtRect = new Rectangle((prtWidth - prtSize - txtHeight) / 2, (prtHeight - prtSize * 4 / 5) / 2, prtSize * 4 / 5, prtSize * 4 / 5);
				txtRect = new Rectangle(prtRect.Left + prtSize, 0, txtHeight, prtHeight);
			} else {
				txtHeight = Math.Min(prtHeight / 5, moonFontSize * 5 / 3);
				prtSize = Math.Min(prtWidth, prtHeight - txtHeight);
				prtRect = new Rectangle((prtWidth - prtSize * 4 / 5) / 2, (prtHeight - txtHeight - prtSize) / 2, prtSize * 4 / 5, prtSize * 4 / 5);
				txtRect = new Rectangle(0, (prtHeight + prtSize - txtHeight) / 2, prtWidth, txtHeight);
			}
			int dispDay = (targetDay == 0) ? calendarDay : targetDay;

			// The noon phase (dispDay + 0.5) drives the picture. The start-of-day and next-day
			// phases drive the label, which appears only on the day a phase boundary is crossed.
			double phase = calendar.getMoonPhase(calendarYear, calendarMonth, dispDay);
			double tmPhase = calendar.getMoonPhase(calendarYear, calendarMonth, dispDay + 1);
			double phase2 = calendar.getMoonPhase(calendarYear, calendarMonth, dispDay + 0.5);
			
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = windowFontRendering;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			// An identity matrix whose alpha factor is moonLightColorAlpha / 255, so the finished
			// bitmap is drawn with that opacity.
			ColorMatrix colMatrix = new ColorMatrix();
			colMatrix.Matrix00 = 1.0f;
			colMatrix.Matrix11 = 1.0f;
			colMatrix.Matrix22 = 1.0f;
			colMatrix.Matrix33 = (float) moonLightColorAlpha/255;
			colMatrix.Matrix44 = 1.0f;
			using (Font font = new Font(moonFontFamily, Math.Min(moonFontSize, prtWidth > prtHeight ? Math.Min(txtRect.Width * 3 / 5, txtRect.Height / 4) : Math.Min(txtRect.Height * 3 / 5, txtRect.Width / 4)), (FontStyle) moonFontStyle)) {
			using (Bitmap bmp = new Bitmap(prtRect.Width, prtRect.Height)) {
			using (Graphics gra = Graphics.FromImage(bmp)) {
			using (ImageAttributes imgAttr = new ImageAttributes()) {
			using (StringFormat format = new StringFormat()) {
			using (Brush txtBrush = new SolidBrush(moonTextColor)) {
			using (Brush shadowBrush = new SolidBrush(moonShadowColor)) {
			using (Brush lightBrush = new SolidBrush(moonLightColor)) {
			using (GraphicsPath path = new GraphicsPath()) {
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags = prtWidth > prtHeight ? StringFormatFlags.NoWrap | StringFormatFlags.DirectionVertical : StringFormatFlags.NoWrap;
				gra.SmoothingMode = SmoothingMode.AntiAlias;
				gra.TextRenderingHint = windowFontRendering;
				gra.PixelOffsetMode = PixelOffsetMode.HighQuality;
				// The whole disk is painted in the shadow colour first, and the lit shape is
				// filled on top; a phase of 0 leaves only shadow.
				gra.FillEllipse(shadowBrush, 0, 0, bmp.Width, bmp.Height);
				if (phase2 > 0) {
					// offset is the half-width of the terminator ellipse, |cos((phase mod 14) × π
					// / 14)| × width / 2. For a 46-pixel disk, phase 7 gives 0, a straight line
					// with half the disk lit, and phase 3.5 gives about 16.
					int offset = (int) Math.Round(Math.Abs(Math.Cos(phase2 % 14.0 * Math.PI / 14.0)) * bmp.Width / 2);
					// Above 14 the lit side is the left half-circle, from 90° sweeping 180°; below
					// it is the right half. The sweep direction of the terminator arc decides
					// whether the lit shape narrows into a crescent (phase under 7 or over 21) or
					// widens past half.
					if (phase2 > 14) {
						path.AddArc(0, 0, bmp.Width, bmp.Height, 90, 180);
						if (offset == 0) {
							path.AddLine(bmp.Width / 2, bmp.Height, bmp.Width / 2, 0);
						} else if (phase2 > 21) {
							path.AddArc(bmp.Width / 2 - offset, 0, offset * 2, bmp.Height, -90, -180);
						} else {
							path.AddArc(bmp.Width / 2 - offset, 0, offset * 2, bmp.Height, -90, 180);
						}
					} else {
						path.AddArc(0, 0, bmp.Width, bmp.Height, -90, 180);
						if (offset == 0) {
							path.AddLine(bmp.Width / 2, 0, bmp.Width / 2, bmp.Height);
						} else if (phase2 > 7) {
							path.AddArc(bmp.Width / 2 - offset, 0, offset * 2, bmp.Height, 90, 180);
						} else {
							path.AddArc(bmp.Width / 2 - offset, 0, offset * 2, bmp.Height, 90, -180);
						}
					}
					gra.FillPath(lightBrush, path);
				}
				imgAttr.SetColorMatrix(colMatrix);
				e.Graphics.DrawImage(bmp, prtRect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, imgAttr);
				String txt = "";
				// A label is chosen when a boundary at 7, 14 or 21 lies between today's phase and
				// tomorrow's, or for the new-moon label when the phase is exactly 0 or wraps
				// around so that tomorrow's value is smaller.
				if (phase <= 7 && tmPhase > 7) {
					txt = "上弦";
				} else if (phase <= 14 && tmPhase > 14) {
					txt = "満月";
				} else if (phase <= 21 && tmPhase > 21) {
					txt = "下弦";
				} else if (phase == 0 || tmPhase < phase) {
					txt = "新月";
				}
				e.Graphics.DrawString(txt, font, txtBrush, txtRect, format);
			}}}}}}}}}
		}

		/// <summary>
		/// Runs every 200 ms on the window's thread; the clock repaints only when the minute changes.
		/// </summary>
		private void elapsedTimer(Object source, ElapsedEventArgs e) {
			// Only the clock area is invalidated, and only when clock.perMinute differs after the
			// refresh, so ticks between changes cause no drawing.
			int oldMinute = clock.perMinute;
			clock.refresh();
			if (oldMinute != clock.perMinute) {
				clockArea.Invalidate();
			}
			DateTime now = DateTime.Now;
			// && binds tighter than ||. The view refreshes when it shows the current month and the
			// date has moved on, or when the shown month has just become the current month. A
			// browsed month is otherwise left alone.
			if ((now.Day != calendarDay || now.Month != calendarMonth || now.Year != calendarYear) && calendarThisMonth || (!calendarThisMonth && now.Month == calendarMonth && now.Year == calendarYear)) {
				refreshCalendar();
				captionArea.Invalidate();
				calendarArea.Invalidate();
				moonArea.Invalidate();
				detailsArea.Invalidate();
			}
		}

		private void createControls() {
			// Both month buttons share their handlers, which tell them apart by comparing sender
			// with the two fields.
			prevMonthButton = new Label();
			nextMonthButton = new Label();
			Label[] monthButtons = {prevMonthButton, nextMonthButton};
			for (int index = 0; index < monthButtons.Length; index++) {
				monthButtons[index].BackColor = Color.Transparent;
				monthButtons[index].FlatStyle = FlatStyle.Flat;
				monthButtons[index].Click += new System.EventHandler(clickChangeMonthButton);
				// Child labels receive mouse moves themselves, so each forwards them to
				// mousemoveMainWindow; the sender tells it whether the pointer is over the
				// calendar.
				monthButtons[index].MouseMove += new System.Windows.Forms.MouseEventHandler(mousemoveMainWindow);
				monthButtons[index].Paint += new PaintEventHandler(paintChangeMonthButton);
				monthButtons[index].MouseHover += new System.EventHandler(mousehoverChangeMonthButton);
				monthButtons[index].MouseLeave += new System.EventHandler(mouseleaveChangeMonthButton);
				Controls.Add(monthButtons[index]);
			}

			// The calendar is a plain Label while the other areas are TPLabel instances; all get a
			// transparent back colour so the cached window background shows through.
			clockArea = new TPLabel();
			calendarArea = new Label();
			captionArea = new TPLabel();
			detailsArea = new TPLabel();
			moonArea = new TPLabel();
			Label[] areas = {calendarArea, clockArea, captionArea, detailsArea, moonArea};
			for (int index = 0; index < areas.Length; index++) {
				areas[index].BackColor = Color.Transparent;
				areas[index].MouseMove += new System.Windows.Forms.MouseEventHandler(mousemoveMainWindow);
				Controls.Add(areas[index]);
			}

			// Each area has its own Paint handler, so invalidating one area repaints only that
			// part.
			captionArea.Paint += new PaintEventHandler(paintCaption);
			calendarArea.Paint += new PaintEventHandler(paintCalendar);
			clockArea.Paint += new PaintEventHandler(paintClock);
			detailsArea.Paint += new PaintEventHandler(paintDetails);
			moonArea.Paint += new PaintEventHandler(paintMoon);
			
			// Laid out here because adjustPosition needs every label created and sized before the
			// first paint.
			adjustPosition();
		}

		/// <summary>
		/// The order of steps matters. Settings are read before any field is used, and
		/// refreshCalendar runs before the labels whose paint handlers read its fields. The clock
		/// and tray icon exist before createControls, because paintClock uses the clock and
		/// paintCaption writes the tray tooltip. The timer starts last.
		/// </summary>
		public MainWindow() {
			settings = new XMLSettings("settings.xml");
			// For an unreadable settings file the user may rebuild it, and success or failure is
			// reported; answering No keeps going with the invalid store.
			if (!settings.isValid) {
				DialogResult res = MessageBox.Show("この設定ファイルは無効です。ファイルを破棄して新たに作り直しますか？\n作り直した場合、全ての設定はリセットされます。\n作り直さない場合、以降の全ての設定変更は反映されません。", "設定ファイル読み込みエラー", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (res == DialogResult.Yes) {
					bool resl = settings.DestroyAndInitialize();
					if (resl) {
						MessageBox.Show("設定ファイルを作り直しました。", "設定ファイル初期化", MessageBoxButtons.OK, MessageBoxIcon.Information);
					} else {
						MessageBox.Show("設定ファイルの作り直しに失敗しました。", "設定ファイル初期化エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			refreshSettings();
			//window
			FormBorderStyle = FormBorderStyle.None;
			Icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("icon.ico"));
			MinimizeBox = true;
			MaximizeBox = false;
			MinimumSize = new Size(200, 200);
			// The maximum size comes from the largest working-area dimensions, and the minimum is
			// 200x200.
			MaximumSize = getFullSize();
			Load += new System.EventHandler(loadMainWindow);
			Resize += new System.EventHandler(resizeMainWindow);
			Paint += new PaintEventHandler(paintMainWindow);
			MouseMove += new System.Windows.Forms.MouseEventHandler(mousemoveMainWindow);
			MouseLeave += new System.EventHandler(mouseleaveMainWindow);
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(closingMainWindow);
			ControlBox = false;
			// Each boolean is read with a default and written straight back, so the key exists in
			// the store.
			ShowInTaskbar = settings.getBoolData("window.showInTaskbar", true);
			settings.setBoolData("window.showInTaskbar", ShowInTaskbar);
			TopMost = settings.getBoolData("window.topMost", false);
			settings.setBoolData("window.topMost", TopMost);

			//other
			refreshCalendar();

			clock = new Clock(clockJLongitude, clockJLatitude);
			clock.refresh();

			tasktrayIcon = new NotifyIcon();
			tasktrayIcon.Icon = new System.Drawing.Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("trayicon.ico"));
			tasktrayIcon.Visible = settings.getBoolData("window.showInTasktray", false);
			settings.setBoolData("window.showInTasktray", tasktrayIcon.Visible);


			// Items 3, 5 and 7 are separators. Handlers and checkmarks are attached by index here
			// and in the click handlers, so reordering the items means updating every index.
			contextMenu = new ContextMenu(new MenuItem[] {
				new MenuItem("最前面表示(&F)"),
				new MenuItem("タスクバーに表示(&B)"),
				new MenuItem("タスクトレイに表示(&T)"),
				new MenuItem("-"),
				new MenuItem("設定(&O)..."),
				new MenuItem("-"),
				new MenuItem("バージョン情報(&V)..."),
				new MenuItem("-"),
				new MenuItem("終了(&X)")
			});
			contextMenu.MenuItems[0].Checked = TopMost;
			contextMenu.MenuItems[0].Click += new System.EventHandler(clickTopMostMenu);
			contextMenu.MenuItems[1].Checked = ShowInTaskbar;
			contextMenu.MenuItems[1].Click += new System.EventHandler(clickShowInTaskbarMenu);
			contextMenu.MenuItems[2].Checked = tasktrayIcon.Visible;
			contextMenu.MenuItems[2].Click += new System.EventHandler(clickShowInTasktrayMenu);
			contextMenu.MenuItems[4].Click += new System.EventHandler(clickOpenOptionWindowMenu);
			contextMenu.MenuItems[6].Click += new System.EventHandler(clickVersionInfoMenu);
			contextMenu.MenuItems[8].Click += new System.EventHandler(clickCloseWindowMenu);
			ContextMenu = contextMenu;
			// The form and the tray icon share one menu object, so a checkmark changed from either
			// place shows in both.
			tasktrayIcon.ContextMenu = contextMenu;
			tasktrayIcon.DoubleClick += new System.EventHandler(dblclickTasktrayIcon);

			createControls();

			timer = new System.Timers.Timer(200);
			timer.Elapsed += new ElapsedEventHandler(elapsedTimer);
			timer.AutoReset = true;
			// SynchronizingObject makes Elapsed run on the window's thread, which lets
			// elapsedTimer invalidate controls directly.
			timer.SynchronizingObject = this;
			timer.Enabled = true;
		}
		
		private void loadMainWindow(object sender, System.EventArgs e) {
			maxSize = getFullSize();
			// The restored size is clamped between 200 and the largest screen dimensions. The
			// saved position is used as stored, and with no saved value the window is centred; a
			// 250-pixel width on a 1920-pixel area gives Left = 835.
			Width = Math.Min(Math.Max(settings.getIntData("window.width", 250), 200), maxSize.Width);
			Height = Math.Min(Math.Max(settings.getIntData("window.height", 400), 200), maxSize.Height);
			Left = settings.getIntData("window.left", Math.Max((maxSize.Width - Width) / 2, 0));
			Top = settings.getIntData("window.top", Math.Max((maxSize.Height - Height) / 2, 0));
			// Turns on double buffering and all-user painting for the form, so its background is
			// drawn only through paintMainWindow.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
		
		private void resizeMainWindow(object sender, System.EventArgs e) {
			// adjustPosition drops the cached background; Refresh then repaints the form and all
			// labels at once instead of waiting for queued invalidations.
			adjustPosition();
			Refresh();
		}
		
		private void paintMainWindow(object sender, PaintEventArgs e) {
			// The background, image and border are rendered once into paintedImage and then
			// blitted on every paint until adjustPosition clears the cache. The window Region is
			// also rebuilt during that rendering.
			if (paintedImage == null) {
				SolidBrush backColorBrush = new SolidBrush(windowBackColor);
				SolidBrush borderBrush = new SolidBrush(windowBorderColor);
				int w = ClientSize.Width;
				int h = ClientSize.Height;
				paintedImage = new Bitmap(w, h);
				Graphics gra = Graphics.FromImage(paintedImage);

				gra.SmoothingMode = SmoothingMode.AntiAlias;
				gra.TextRenderingHint = windowFontRendering;
				gra.PixelOffsetMode = PixelOffsetMode.HighQuality;
				gra.InterpolationMode = InterpolationMode.HighQualityBicubic;

					//Line Art
				if (windowBorderRadius >= 1) {
					using (GraphicsPath path = new GraphicsPath()) {
						path.AddArc(-1, -1, windowBorderRadius * 2 + windowBorderWidth, windowBorderRadius * 2 + windowBorderWidth, 180, 90);
						path.AddArc(Width - windowBorderRadius * 2 - windowBorderWidth, -1, windowBorderRadius * 2 + windowBorderWidth, windowBorderRadius * 2 + windowBorderWidth, -90, 90);
						path.AddArc(Width - windowBorderRadius * 2 - windowBorderWidth, Height - windowBorderRadius * 2 - windowBorderWidth, windowBorderRadius * 2 + windowBorderWidth, windowBorderRadius * 2 + windowBorderWidth, 0, 90);
						path.AddArc(-1, Height - windowBorderRadius * 2 - windowBorderWidth, windowBorderRadius * 2 + windowBorderWidth, windowBorderRadius * 2 + windowBorderWidth, 90, 90);
						Region = new Region(path);
					}
				} else {
					Region = new Region();
				}

				gra.FillRectangle(backColorBrush, 0, 0, w, h);

				// The image is composed into a full-size intermediate bitmap first, so the alpha
				// matrix is applied once to the whole result, tiles included.
				if (windowBackImage != null) {
					using (Bitmap bmp = new Bitmap(w, h)) {
					using (Graphics gra2 = Graphics.FromImage(bmp)) {
					using (ImageAttributes imgAttr = new ImageAttributes()) {
						ColorMatrix colMatrix = new ColorMatrix();
						colMatrix.Matrix00 = 1.0f;
						colMatrix.Matrix11 = 1.0f;
						colMatrix.Matrix22 = 1.0f;
						colMatrix.Matrix33 = (float) windowBackImageAlpha / 255;
						colMatrix.Matrix44 = 1.0f;
						imgAttr.SetColorMatrix(colMatrix);

						gra2.SmoothingMode = SmoothingMode.AntiAlias;
						gra2.TextRenderingHint = windowFontRendering;
						gra2.PixelOffsetMode = PixelOffsetMode.HighQuality;
						gra2.InterpolationMode = InterpolationMode.HighQualityBicubic;
						// Cases 1 to 4 pin the image inside the border to the top-left,
						// bottom-left, top-right or bottom-right corner. Case 5 centres it and
						// case 6 tiles it from the border inward. Case 7 scales it to cover the
						// inner area, keeping its aspect ratio and centring the overflow.
						switch (windowBackLayout) {
							case 1:
								gra2.DrawImage(windowBackImage, windowBorderWidth, windowBorderWidth, windowBackImage.Width, windowBackImage.Height);
								break;
							case 2:
								gra2.DrawImage(windowBackImage, windowBorderWidth, h - windowBackImage.Height - windowBorderWidth, windowBackImage.Width, windowBackImage.Height);
								break;
							case 3:
								gra2.DrawImage(windowBackImage, w - windowBackImage.Width - windowBorderWidth, windowBorderWidth, windowBackImage.Width, windowBackImage.Height);
								break;
							case 4:
								gra2.DrawImage(windowBackImage, w - windowBackImage.Width - windowBorderWidth, h - windowBackImage.Height - windowBorderWidth, windowBackImage.Width, windowBackImage.Height);
								break;
							case 5:
								gra2.DrawImage(windowBackImage, (w - windowBackImage.Width) / 2, (h - windowBackImage.Height) / 2, windowBackImage.Width, windowBackImage.Height);
								break;
							case 6:
								for (int x = windowBorderWidth; x < w - windowBorderWidth; x += windowBackImage.Width) {
								for (int y = windowBorderWidth; y < h - windowBorderWidth; y += windowBackImage.Height) {
									gra2.DrawImage(windowBackImage, x, y, windowBackImage.Width, windowBackImage.Height);
								}}
								break;
							case 7:
								// The larger of the two scale factors is used so the image covers
								// the inner area. For example, a 248x398 inner area with a 100x100
								// image gives mx 2.48 and my 3.98, so the image becomes 398x398 at
								// x = (250 − 398) / 2 = −74.
								float mx = (float) (w - windowBorderWidth * 2) / windowBackImage.Width;
								float my = (float) (h - windowBorderWidth * 2) / windowBackImage.Height;
								if (mx > my) {
									gra2.DrawImage(windowBackImage, windowBorderWidth, (h - windowBackImage.Height * mx) / 2, w - windowBorderWidth * 2, windowBackImage.Height * mx);
								} else {
									gra2.DrawImage(windowBackImage, (w - windowBackImage.Width * my) / 2, windowBorderWidth, windowBackImage.Width * my, h - windowBorderWidth * 2);
								}
								break;
						}
						gra.DrawImage(bmp, new Rectangle(0, 0, w, h), 0, 0, w, h, GraphicsUnit.Pixel, imgAttr);
					}}}
				}
				if (windowBorderWidth >= 1) {
					// The path holds the outer rectangle and the inner rounded outline. FillPath
					// uses the path's default alternate fill mode, so only the ring between the
					// two is painted.
					using (GraphicsPath path = new GraphicsPath()) {
						path.AddRectangle(new Rectangle(0, 0, w, h));
						if (windowBorderRadius >= 1) {
							path.AddArc(windowBorderWidth, windowBorderWidth, windowBorderRadius * 2, windowBorderRadius * 2, 180, 90);
							path.AddArc(w - windowBorderRadius * 2 - windowBorderWidth, windowBorderWidth, windowBorderRadius * 2, windowBorderRadius * 2, -90, 90);
							path.AddArc(w - windowBorderRadius * 2 - windowBorderWidth, h - windowBorderRadius * 2 - windowBorderWidth, windowBorderRadius * 2, windowBorderRadius * 2, 0, 90);
							path.AddArc(windowBorderWidth, h - windowBorderRadius * 2 - windowBorderWidth, windowBorderRadius * 2, windowBorderRadius * 2, 90, 90);
							// This closing segment runs up the left inner side, joining the last
							// arc to the first.
							path.AddLine(windowBorderWidth, h - windowBorderRadius - windowBorderWidth, windowBorderWidth, windowBorderRadius + windowBorderWidth);
						} else {
							path.AddRectangle(new Rectangle(windowBorderWidth, windowBorderWidth, w - windowBorderWidth * 2, h - windowBorderWidth * 2));
						}
						gra.FillPath(borderBrush, path);
					}
				}
				// Only the temporary brushes and Graphics are released; paintedImage stays cached
				// for later paints.
				backColorBrush.Dispose();
				borderBrush.Dispose();
				gra.Dispose();
			}
			e.Graphics.DrawImage(paintedImage, 0, 0);
		}
		
		private void mousemoveMainWindow(object sender, System.Windows.Forms.MouseEventArgs e) {
			int oldTargetDay = targetDay;
			if (sender == calendarArea) {
				// Finds the cell under the pointer. The day is x + 7y − lead − 6, because row 0
				// holds labels and the first day cell sits after lead leading days. For example,
				// with lead 3, column 3 of row 1 gives 3 + 7 − 3 − 6 = 1. Label cells and
				// adjacent-month cells give 0.
				int x = (int) Math.Floor(e.X / (calendarArea.Width / 7.0));
				int y = (int) Math.Floor(e.Y / (calendarArea.Height / 7.0));
				int day = x + y * 7 - ((int) new DateTime(calendarYear, calendarMonth, 1).DayOfWeek + (7 - calendarWeekStart)) % 7 - 6;
				if (0 <= x && x < 7 && 0 <= y && y < 7 && 1 <= day && day <= calendarLastDay) {
					targetDay = day;
				} else {
					targetDay = 0;
				}
			} else {
				targetDay = 0;
			}
			// Repaints happen only when the hovered day changes, so moving within one cell redraws
			// nothing.
			if (oldTargetDay != targetDay) {
				calendarArea.Invalidate();
				detailsArea.Invalidate();
				moonArea.Invalidate();
			}
		}

		/// <summary>
		/// Clears the hovered day and repaints the details and moon panels, which then fall back to
		/// today or draw nothing.
		/// </summary>
		private void mouseleaveMainWindow(object sender, System.EventArgs e) {
			targetDay = 0;
			detailsArea.Invalidate();
			moonArea.Invalidate();
		}

		/// <summary>
		/// Returns the view to the current month and repaints every area whose content depends on
		/// the shown month.
		/// </summary>
		private void dblclickCaption() {
			refreshCalendar();
			captionArea.Invalidate();
			moonArea.Invalidate();
			detailsArea.Invalidate();
			calendarArea.Invalidate();
		}

		private void clickChangeMonthButton(object sender, System.EventArgs e) {
			// The previous button steps back one month; any other sender steps forward one.
			refreshCalendar(sender == prevMonthButton ? -1 : 1);
			captionArea.Invalidate();
			moonArea.Invalidate();
			detailsArea.Invalidate();
			calendarArea.Invalidate();
		}

		private void paintChangeMonthButton(object sender, PaintEventArgs e) {
			// Each button shows a filled triangle, pointing outward, only while
			// changeMonthButtonState marks it as hovered.
			int w = (sender as Label).Width;
			int h = (sender as Label).Height;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Brush brush = new SolidBrush(captionTextColor)) {
				if (sender == prevMonthButton) {
					if (changeMonthButtonState == 1) {
						Point[] pointArray = {new Point(0, h / 2), new Point(w, 0), new Point(w, h)};
						e.Graphics.FillPolygon(brush, pointArray);
					}
				} else {
					if (changeMonthButtonState == 2) {
						Point[] pointArray = {new Point(w, h / 2), new Point(0, 0), new Point(0, h)};
						e.Graphics.FillPolygon(brush, pointArray);
					}
				}
			}
		}

		/// <summary>
		/// MouseHover fires once the pointer rests on a button; the state records which button it
		/// is, and only that button is repainted.
		/// </summary>
		private void mousehoverChangeMonthButton(object sender, System.EventArgs e) {
			if (sender == prevMonthButton) {
				changeMonthButtonState = 1;
				prevMonthButton.Invalidate();
			} else {
				changeMonthButtonState = 2;
				nextMonthButton.Invalidate();
			}
		}

		/// <summary>
		/// Leaving either button clears the state, so neither arrow is drawn on the next paint.
		/// </summary>
		private void mouseleaveChangeMonthButton(object sender, System.EventArgs e) {
			changeMonthButtonState = 0;
			if (sender == prevMonthButton) {
				prevMonthButton.Invalidate();
			} else {
				nextMonthButton.Invalidate();
			}
		}

		/// <summary>
		/// Each toggle updates the window or tray icon, stores the new value, and updates the
		/// checkmark at its menu index.
		/// </summary>
		private void clickTopMostMenu(object sender, System.EventArgs e) {
			TopMost = !TopMost;
			settings.setBoolData("window.topMost", TopMost);
			contextMenu.MenuItems[0].Checked = TopMost;
		}

		private void clickShowInTaskbarMenu(object sender, System.EventArgs e) {
			ShowInTaskbar = !ShowInTaskbar;
			settings.setBoolData("window.showInTaskbar", ShowInTaskbar);
			contextMenu.MenuItems[1].Checked = ShowInTaskbar;
		}

		private void clickShowInTasktrayMenu(object sender, System.EventArgs e) {
			tasktrayIcon.Visible = !tasktrayIcon.Visible;
			settings.setBoolData("window.showInTasktray", tasktrayIcon.Visible);
			contextMenu.MenuItems[2].Checked = tasktrayIcon.Visible;
		}

		private void clickOpenOptionWindowMenu(object sender, System.EventArgs e) {
			// Only one options window exists at a time. It is recreated after it has been
			// disposed; otherwise the existing one is restored from a minimised state and brought
			// forward.
			if (optionWindow == null || optionWindow.IsDisposed) {
				optionWindow = new OptionWindow(this);
				AddOwnedForm(optionWindow);
				optionWindow.Show();
			} else {
				optionWindow.WindowState = FormWindowState.Normal;
				optionWindow.Activate();
			}
		}

		private void clickVersionInfoMenu(object sender, System.EventArgs e) {
			MessageBox.Show(General.name + " Ver." + General.version, "バージョン情報");
		}

		private void clickCloseWindowMenu(object sender, System.EventArgs e) {
				Close();
		}
		/// <summary>
		/// Brings the main window to the front from the tray icon.
		/// </summary>
		private void dblclickTasktrayIcon(object sender, System.EventArgs e) {
			Activate();
		}

		/// <summary>
		/// The geometry is written and then settings.save runs, which in this class is called only
		/// here, so setting changes are written to disk at closing. The tray icon is hidden so it
		/// does not stay in the tray after exit.
		/// </summary>
		private void closingMainWindow(object sender, FormClosingEventArgs e) {
			settings.setIntData("window.left", Left);
			settings.setIntData("window.top", Top);
			settings.setIntData("window.width", Width);
			settings.setIntData("window.height", Height);
			settings.save();
			tasktrayIcon.Visible = false;
		}
		
	}
}
