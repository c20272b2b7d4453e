/*
 * Holds part of the settings dialog class: the controls for its location, color and other style
 * pages, a table of named places each mapped to a pair of integers, and the list of theme package
 * names read from XML files in a themes folder beside the executable. setLocationHash rebuilds the
 * place table from scratch on each call, and loadPackageList rebuilds the packages array on each
 * call. Both write into fields rather than returning values, so code that reads locations or
 * packages relies on the matching method having run first.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.XPath;
using System.Collections;
using Microsoft.VisualBasic;

namespace SolvaTro
{
	/// <summary>
	/// 設定画面です。
	/// </summary>
	partial class OptionWindow : Form
	{
		/// <summary>テーマパッケージの一覧</summary>
		string[] packages;
		/// <summary>本体のウィンドウ</summary>
		MainWindow mainWindow;
		/// <summary>タブコントロール</summary>
		private TabControl tabControl;
		/// <summary>OKボタン</summary>
		private Button okButton;
		/// <summary>キャンセルボタン</summary>
		private Button cancelButton;
		/// <summary>適用ボタン</summary>
		private Button applyButton;
		/// <summary>地域ページ</summary>
		private TabPage pageLocation;
		/// <summary>テーマパッケージの配色ページ</summary>
		private TabPage pageColorStyle;
		/// <summary>テーマパッケージのその他ページ</summary>
		private TabPage pageOtherStyle;
		/// <summary>地域コンボ</summary>
		private ComboBox comboLocation;
		/// <summary>経線・度</summary>
		private NumericUpDown numLonDeg;
		/// <summary>経線・分</summary>
		private NumericUpDown numLonMin;
		/// <summary>経線・秒</summary>
		private NumericUpDown numLonSec;
		/// <summary>緯線・度</summary>
		private NumericUpDown numLatDeg;
		/// <summary>緯線・分</summary>
		private NumericUpDown numLatMin;
		/// <summary>緯線・秒</summary>
		private NumericUpDown numLatSec;
		/// <summary>
		/// From here most theme colors are declared as a pair: a NumericUpDown whose name ends in
		/// Alpha and a Button with the same stem, for example numWindowBackColorAlpha with
		/// btnWindowBackColor. The window back image also adds a TextBox and a layout ComboBox.
		/// </summary>
		private NumericUpDown numWindowBackColorAlpha;
		private Button btnWindowBackColor;
		private NumericUpDown numWindowBorderColorAlpha;
		private Button btnWindowBorderColor;
		private TextBox txtWindowBackImage;
		private NumericUpDown numWindowBackImageAlpha;
		private Button btnWindowBackImage;
		private ComboBox comboWindowBackLayout;
		private NumericUpDown numCaptionTextColorAlpha;
		private Button btnCaptionTextColor;
		private NumericUpDown numCalendarTextColorAlpha;
		private Button btnCalendarTextColor;
		private NumericUpDown numCalendarSundayColorAlpha;
		private Button btnCalendarSundayColor;
		private NumericUpDown numCalendarSaturdayColorAlpha;
		private Button btnCalendarSaturdayColor;
		private NumericUpDown numCalendarHolidayColorAlpha;
		private Button btnCalendarHolidayColor;
		private NumericUpDown numCalendarTodayBackColorAlpha;
		private Button btnCalendarTodayBackColor;
		private NumericUpDown numCalendarSelectedBackColorAlpha;
		private Button btnCalendarSelectedBackColor;
		private NumericUpDown numCalendarUCTextColorAlpha;
		private Button btnCalendarUCTextColor;
		private NumericUpDown numCalendarUCSundayColorAlpha;
		private Button btnCalendarUCSundayColor;
		private NumericUpDown numCalendarUCSaturdayColorAlpha;
		private Button btnCalendarUCSaturdayColor;
		private NumericUpDown numCalendarUCHolidayColorAlpha;
		private Button btnCalendarUCHolidayColor;
		private NumericUpDown numClockBackColorAlpha;
		private Button btnClockBackColor;
		private NumericUpDown numClockBorderColorAlpha;
		private Button btnClockBorderColor;
		private NumericUpDown numClockJTextColorAlpha;
		private Button btnClockJTextColor;
		private NumericUpDown numClockJPointerColorAlpha;
		private Button btnClockJPointerColor;
		private NumericUpDown numClockWTextColorAlpha;
		private Button btnClockWTextColor;
		private NumericUpDown numClockWHrHandColorAlpha;
		private Button btnClockWHrHandColor;
		private NumericUpDown numClockWMinHandColorAlpha;
		private Button btnClockWMinHandColor;
		private NumericUpDown numClockWSecHandColorAlpha;
		private Button btnClockWSecHandColor;
		private NumericUpDown numDetailsTextColorAlpha;
		private Button btnDetailsTextColor;
		private NumericUpDown numDetailsHolidayColorAlpha;
		private Button btnDetailsHolidayColor;
		private NumericUpDown numDetailsTaianColorAlpha;
		private Button btnDetailsTaianColor;
		private NumericUpDown numMoonTextColorAlpha;
		private Button btnMoonTextColor;
		private NumericUpDown numMoonLightColorAlpha;
		private Button btnMoonLightColor;
		private NumericUpDown numMoonShadowColorAlpha;
		private Button btnMoonShadowColor;
		/// <summary>
		/// The controls from here on hold the package choice and the non-color style values named
		/// after them, such as border widths, opacity, hand widths, fonts, font rendering and the
		/// calendar's first weekday.
		/// </summary>
		private ComboBox comboPackage;
		private NumericUpDown numWindowBorderWidth;
		private NumericUpDown numWindowBorderRadius;
		private NumericUpDown numWindowOpacity;
		private NumericUpDown numClockBorderWidth;
		private ComboBox comboWindowFontRendering;
		private Button btnClockJFont;
		private NumericUpDown numClockJPointerWidth;
		private NumericUpDown numClockJPointerHeight;
		private Button btnClockWFont;
		private NumericUpDown numClockWHrHandWidth;
		private NumericUpDown numClockWMinHandWidth;
		private NumericUpDown numClockWSecHandWidth;
		private Button btnCaptionFont;
		private Button btnCalendarFont;
		private ComboBox comboCalendarWeekStart;
		private Button btnDetailsFont;
		private Button btnMoonFont;
		private ToolTip tooltip;

		XMLSettings settings;
		string selectedPackagePath;

		/// <summary>
		/// locationsハッシュに地域一次細分区域の座標を格納する
		/// </summary>
		private void setLocationHash()
		{
			// Clearing first means a repeated call ends with exactly the 64 entries set below
			// rather than adding them on top of an earlier set.
			locations.Clear();
			// Each key is a place name and each value is a newly created two-element int array, so
			// every call builds fresh arrays and a caller that edits one array does not change
			// what the next rebuild produces.
			locations["札幌"] = new int[] { 155023, 508876 };
			locations["函館"] = new int[] { 150367, 506624 };
			locations["旭川"] = new int[] { 157575, 512514 };
			locations["稚内"] = new int[] { 163496, 510023 };
			locations["帯広"] = new int[] { 154526, 515506 };
			locations["釧路"] = new int[] { 154746, 519774 };
			locations["根室"] = new int[] { 155988, 524098 };
			locations["青森"] = new int[] { 146960, 506690 };
			locations["盛岡"] = new int[] { 142927, 508156 };
			locations["仙台"] = new int[] { 137765, 507130 };
			locations["秋田"] = new int[] { 142992, 504368 };
			locations["山形"] = new int[] { 137720, 505222 };
			locations["福島"] = new int[] { 135939, 505705 };
			locations["水戸"] = new int[] { 130917, 505696 };
			locations["日立"] = new int[] { 131757, 506345 };
			locations["土浦"] = new int[] { 129859, 504706 };
			locations["つくば"] = new int[] { 129728, 504266 };
			locations["取手"] = new int[] { 129281, 504181 };
			locations["宇都宮"] = new int[] { 131598, 503578 };
			locations["前橋"] = new int[] { 131002, 500628 };
			locations["さいたま"] = new int[] { 129102, 502724 };
			locations["千葉"] = new int[] { 128186, 504383 };
			locations["東京"] = new int[] { 128483, 502890 };
			locations["伊豆大島"] = new int[] { 125100, 501680 };
			locations["八丈"] = new int[] { 119194, 503247 };
			locations["小笠原"] = new int[] { 97540, 511891 };
			locations["横浜"] = new int[] { 127597, 502697 };
			locations["新潟"] = new int[] { 136498, 500531 };
			locations["富山"] = new int[] { 132105, 493969 };
			locations["金沢"] = new int[] { 131620, 491963 };
			locations["福井"] = new int[] { 129831, 490390 };
			locations["甲府"] = new int[] { 128385, 498846 };
			locations["長野"] = new int[] { 131935, 497499 };
			locations["岐阜"] = new int[] { 127524, 492338 };
			locations["静岡"] = new int[] { 125912, 498177 };
			locations["名古屋"] = new int[] { 126653, 492864 };
			locations["津"] = new int[] { 124987, 491420 };
			locations["大津"] = new int[] { 126064, 489077 };
			locations["京都"] = new int[] { 126042, 488765 };
			locations["大阪"] = new int[] { 124898, 487808 };
			locations["神戸"] = new int[] { 124883, 486704 };
			locations["奈良"] = new int[] { 124866, 488897 };
			locations["和歌山"] = new int[] { 123230, 486615 };
			locations["鳥取"] = new int[] { 127804, 483246 };
			locations["松江"] = new int[] { 127685, 478975 };
			locations["岡山"] = new int[] { 124759, 482111 };
			locations["広島"] = new int[] { 123787, 476839 };
			locations["山口"] = new int[] { 123042, 473306 };
			locations["徳島"] = new int[] { 122653, 484398 };
			locations["高松"] = new int[] { 123634, 482567 };
			locations["松山"] = new int[] { 121821, 477956 };
			locations["高知"] = new int[] { 120812, 480712 };
			locations["福岡"] = new int[] { 120925, 469446 };
			locations["佐賀"] = new int[] { 119749, 469083 };
			locations["長崎"] = new int[] { 117901, 467560 };
			locations["対馬"] = new int[] { 123130, 465435 };
			locations["熊本"] = new int[] { 118092, 470549 };
			locations["大分"] = new int[] { 119662, 473794 };
			locations["宮崎"] = new int[] { 114868, 473113 };
			locations["鹿児島"] = new int[] { 113748, 470006 };
			locations["屋久島"] = new int[] { 109337, 470399 };
			locations["奄美"] = new int[] { 102158, 466177 };
			locations["那覇"] = new int[] { 94364, 459645 };
			locations["石垣"] = new int[] { 87626, 446960 };
		}

		/// <summary>
		/// テーマパッケージの一覧を読み込む
		/// </summary>
		private void loadPackageList()
		{
			// Setting the process-wide current directory to the executable's folder makes the
			// relative name themes below resolve there instead of wherever the program was
			// launched from. The change stays in effect for the rest of the process and also
			// affects any other relative path used afterwards.
			Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
			// Existence is checked first so that a missing folder leads to the empty array below
			// instead of an exception from GetFiles.
			if (Directory.Exists("themes"))
			{
				DirectoryInfo dir = new DirectoryInfo("themes");
				// Only the top level of themes is searched, so XML files in subfolders are not
				// listed.
				FileInfo[] files = dir.GetFiles("*.xml");
				// The array is sized to the file count, one slot per file, and every slot is
				// filled in the loop below.
				packages = new string[files.Length];
				for (int i = 0; i < files.Length; i++)
				{
					// Only the base name is kept, so a file Blue.xml becomes Blue; the folder and
					// extension must be added back to open the file.
					packages[i] = Path.GetFileNameWithoutExtension(files[i].Name);
				}
				// Sorting puts the names in the default string comparison order rather than the
				// order GetFiles returned them in.
				Array.Sort(packages);
			}
			else
			{
				// With no themes folder packages becomes an empty array rather than null, so
				// callers can loop over it or read its Length without a null check.
				packages = new string[0];
			}
		}
	}
}
