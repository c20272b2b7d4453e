/*
 * Backs the settings window: it reads every option control into the main window's shared settings
 * object, and handles the window's buttons, combos and pickers. The constructor copies the
 * parent's settings and topmost state, hooks Load and FormClosing, then calls setLocationHash,
 * loadPackageList and createControls in that order. OK and Apply run saveAndRefrect, which clamps
 * and stores each value, saves, and then has the main window reload, reposition and repaint.
 * Latitude and longitude are kept as whole seconds: picking a city splits them into degree, minute
 * and second fields, and editing those fields rejoins them to find a matching city.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;

namespace SolvaTro
{
	/// <summary>
	/// 設定画面のウィンドウクラスです。
	/// </summary>
	internal partial class OptionWindow: Form
	{
		/// <summary>
		/// Reads each control and writes one settings key per value. Colours come from each picker
		/// button's BackColor, and fonts come from each font button's Font. A field that fails to
		/// parse counts as 0, because int.TryParse sets its out value to 0 on failure. For example,
		/// 43, 3 and 42 give 43*3600 + 3*60 + 42 = 155022 seconds.
		/// </summary>
		private void saveAndRefrect()
		{
			// 入力から各種数字を取ってくる
			int intConvert;
			// intConvert is reused for every field, so each TryParse overwrites the previous
			// value, and an empty or non-numeric box yields 0.
			int.TryParse(numLatDeg.Text, out intConvert);
			int tmpLatitude = intConvert * 3600;
			int.TryParse(numLatMin.Text, out intConvert);
			tmpLatitude += intConvert * 60;
			int.TryParse(numLatSec.Text, out intConvert);
			tmpLatitude += intConvert;
			int.TryParse(numLonDeg.Text, out intConvert);
			int tmpLongitude = intConvert * 3600;
			int.TryParse(numLonMin.Text, out intConvert);
			tmpLongitude += intConvert * 60;
			int.TryParse(numLonSec.Text, out intConvert);
			tmpLongitude += intConvert;

			// Coordinates are stored as total seconds without clamping; changeComboLocation splits
			// them back with the same 3600 and 60 factors.
			settings.setIntData("clock.japanese.latitude", tmpLatitude);
			settings.setIntData("clock.japanese.longitude", tmpLongitude);
			
			// ColorTranslator.ToWin32 packs only R, G and B into an int (R in the low byte, then
			// G, then B), so alpha is dropped here. Alpha is stored under a separate "...Alpha"
			// key from its own numeric field.
			settings.setIntData("window.backgroundColor", ColorTranslator.ToWin32(btnWindowBackColor.BackColor));
			settings.setIntData("window.borderColor", ColorTranslator.ToWin32(btnWindowBorderColor.BackColor));
			settings.setStringData("window.backgroundImage", txtWindowBackImage.Text);
			// Unlike the size and width values further down, the alpha values are stored as
			// parsed, without clamping.
			int.TryParse(numWindowBackImageAlpha.Text, out intConvert);
			settings.setIntData("window.backgroundImageAlpha", intConvert);
			// SelectedIndex is -1 when nothing is selected; the clamp turns that into 0 and caps
			// the value at 7.
			settings.setIntData("window.backgroundLayout", Math.Min(Math.Max(comboWindowBackLayout.SelectedIndex, 0), 7));
			settings.setIntData("clock.backgroundColor", ColorTranslator.ToWin32(btnClockBackColor.BackColor));
			int.TryParse(numClockBackColorAlpha.Text, out intConvert);
			settings.setIntData("clock.backgroundColorAlpha", intConvert);
			settings.setIntData("clock.borderColor", ColorTranslator.ToWin32(btnClockBorderColor.BackColor));
			int.TryParse(numClockBorderColorAlpha.Text, out intConvert);
			settings.setIntData("clock.borderColorAlpha", intConvert);
			settings.setIntData("clock.japanese.textColor", ColorTranslator.ToWin32(btnClockJTextColor.BackColor));
			int.TryParse(numClockJTextColorAlpha.Text, out intConvert);
			settings.setIntData("clock.japanese.textColorAlpha", intConvert);
			settings.setIntData("clock.japanese.pointerColor", ColorTranslator.ToWin32(btnClockJPointerColor.BackColor));
			int.TryParse(numClockJPointerColorAlpha.Text, out intConvert);
			settings.setIntData("clock.japanese.pointerColorAlpha", intConvert);
			settings.setIntData("clock.western.textColor", ColorTranslator.ToWin32(btnClockWTextColor.BackColor));
			int.TryParse(numClockWTextColorAlpha.Text, out intConvert);
			settings.setIntData("clock.western.textColorAlpha", intConvert);
			settings.setIntData("clock.western.hourHandColor", ColorTranslator.ToWin32(btnClockWHrHandColor.BackColor));
			int.TryParse(numClockWHrHandColorAlpha.Text, out intConvert);
			settings.setIntData("clock.western.hourHandColorAlpha", intConvert);
			settings.setIntData("clock.western.minuteHandColor", ColorTranslator.ToWin32(btnClockWMinHandColor.BackColor));
			int.TryParse(numClockWMinHandColorAlpha.Text, out intConvert);
			settings.setIntData("clock.western.minuteHandColorAlpha", intConvert);
			settings.setIntData("clock.western.secondHandColor", ColorTranslator.ToWin32(btnClockWSecHandColor.BackColor));
			int.TryParse(numClockWSecHandColorAlpha.Text, out intConvert);
			settings.setIntData("clock.western.secondHandColorAlpha", intConvert);
			settings.setIntData("calendar.textColor", ColorTranslator.ToWin32(btnCalendarTextColor.BackColor));
			int.TryParse(numCalendarTextColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.textColorAlpha", intConvert);
			settings.setIntData("calendar.sundayColor", ColorTranslator.ToWin32(btnCalendarSundayColor.BackColor));
			int.TryParse(numCalendarSundayColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.sundayColorAlpha", intConvert);
			settings.setIntData("calendar.saturdayColor", ColorTranslator.ToWin32(btnCalendarSaturdayColor.BackColor));
			int.TryParse(numCalendarSaturdayColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.saturdayColorAlpha", intConvert);
			settings.setIntData("calendar.holidayColor", ColorTranslator.ToWin32(btnCalendarHolidayColor.BackColor));
			int.TryParse(numCalendarHolidayColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.holidayColorAlpha", intConvert);
			settings.setIntData("calendar.todayBackColor", ColorTranslator.ToWin32(btnCalendarTodayBackColor.BackColor));
			int.TryParse(numCalendarTodayBackColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.todayBackColorAlpha", intConvert);
			settings.setIntData("calendar.targetBackColor", ColorTranslator.ToWin32(btnCalendarSelectedBackColor.BackColor));
			int.TryParse(numCalendarSelectedBackColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.targetBackColorAlpha", intConvert);
			settings.setIntData("calendar.UCTextColor", ColorTranslator.ToWin32(btnCalendarUCTextColor.BackColor));
			int.TryParse(numCalendarUCTextColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.UCTextColorAlpha", intConvert);
			settings.setIntData("calendar.UCSundayColor", ColorTranslator.ToWin32(btnCalendarUCSundayColor.BackColor));
			int.TryParse(numCalendarUCSundayColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.UCSundayColorAlpha", intConvert);
			settings.setIntData("calendar.UCSaturdayColor", ColorTranslator.ToWin32(btnCalendarUCSaturdayColor.BackColor));
			int.TryParse(numCalendarUCSaturdayColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.UCSaturdayColorAlpha", intConvert);
			settings.setIntData("calendar.UCHolidayColor", ColorTranslator.ToWin32(btnCalendarUCHolidayColor.BackColor));
			int.TryParse(numCalendarUCHolidayColorAlpha.Text, out intConvert);
			settings.setIntData("calendar.UCHolidayColorAlpha", intConvert);
			settings.setIntData("caption.textColor", ColorTranslator.ToWin32(btnCaptionTextColor.BackColor));
			int.TryParse(numCaptionTextColorAlpha.Text, out intConvert);
			settings.setIntData("caption.textColorAlpha", intConvert);
			settings.setIntData("details.textColor", ColorTranslator.ToWin32(btnDetailsTextColor.BackColor));
			int.TryParse(numDetailsTextColorAlpha.Text, out intConvert);
			settings.setIntData("details.textColorAlpha", intConvert);
			settings.setIntData("details.holidayColor", ColorTranslator.ToWin32(btnDetailsHolidayColor.BackColor));
			int.TryParse(numDetailsHolidayColorAlpha.Text, out intConvert);
			settings.setIntData("details.holidayColorAlpha", intConvert);
			settings.setIntData("details.taianColor", ColorTranslator.ToWin32(btnDetailsTaianColor.BackColor));
			int.TryParse(numDetailsTaianColorAlpha.Text, out intConvert);
			settings.setIntData("details.taianColorAlpha", intConvert);
			settings.setIntData("moon.textColor", ColorTranslator.ToWin32(btnMoonTextColor.BackColor));
			int.TryParse(numMoonTextColorAlpha.Text, out intConvert);
			settings.setIntData("moon.textColorAlpha", intConvert);
			settings.setIntData("moon.lightColor", ColorTranslator.ToWin32(btnMoonLightColor.BackColor));
			int.TryParse(numMoonLightColorAlpha.Text, out intConvert);
			settings.setIntData("moon.lightColorAlpha", intConvert);
			// The shadow colour's alpha field is kept equal to the light alpha by
			// changeMoonColorAlpha.
			settings.setIntData("moon.shadowColor", ColorTranslator.ToWin32(btnMoonShadowColor.BackColor));
			
			int.TryParse(numWindowBorderWidth.Text, out intConvert);
			// Border width and radius are clamped to 0 to 16, so a failed parse (0) stays at 0 and
			// 40 becomes 16.
			settings.setIntData("window.borderWidth", Math.Min(Math.Max(intConvert, 0), 16));
			int.TryParse(numWindowBorderRadius.Text, out intConvert);
			settings.setIntData("window.borderRadius", Math.Min(Math.Max(intConvert, 0), 16));
			int.TryParse(numWindowOpacity.Text, out intConvert);
			settings.setIntData("window.opacity", Math.Min(Math.Max(intConvert, 0), 100));
			// The font rendering mode is the combo index, clamped to 0 to 4, with no selection
			// (-1) becoming 0.
			settings.setIntData("window.fontRendering", Math.Min(Math.Max(comboWindowFontRendering.SelectedIndex, 0), 4));
			int.TryParse(numClockBorderWidth.Text, out intConvert);
			settings.setIntData("clock.borderWidth", Math.Min(Math.Max(intConvert, 0), 16));
			settings.setStringData("clock.japanese.fontFamily", btnClockJFont.Font.Name);
			// The size is rounded with Math.Round's default to-even rule, then clamped to 1 to 72.
			// So 10.5pt is stored as 10, 11.5pt as 12, and 96pt as 72.
			settings.setIntData("clock.japanese.fontSize", Math.Min(Math.Max((int)Math.Round(btnClockJFont.Font.SizeInPoints), 1), 72));
			// FontStyle flags are Bold=1, Italic=2, Underline=4 and Strikeout=8, and the clamp
			// keeps 0 to 3. The font dialog hides effects, so only the bold and italic bits
			// normally arrive here.
			settings.setIntData("clock.japanese.fontStyle", Math.Min(Math.Max((int)btnClockJFont.Font.Style, 0), 3));
			int.TryParse(numClockJPointerWidth.Text, out intConvert);
			// Pointer width and height must be at least 1, so a blank field stores 1 rather than
			// 0.
			settings.setIntData("clock.japanese.pointerWidth", Math.Min(Math.Max(intConvert, 1), 32));
			int.TryParse(numClockJPointerHeight.Text, out intConvert);
			settings.setIntData("clock.japanese.pointerHeight", Math.Min(Math.Max(intConvert, 1), 32));
			settings.setStringData("clock.western.fontFamily", btnClockWFont.Font.Name);
			settings.setIntData("clock.western.fontSize", Math.Min(Math.Max((int)Math.Round(btnClockWFont.Font.SizeInPoints), 1), 72));
			settings.setIntData("clock.western.fontStyle", Math.Min(Math.Max((int)btnClockWFont.Font.Style, 0), 3));
			int.TryParse(numClockWHrHandWidth.Text, out intConvert);
			settings.setIntData("clock.western.hourHandWidth", Math.Min(Math.Max(intConvert, 1), 16));
			int.TryParse(numClockWMinHandWidth.Text, out intConvert);
			settings.setIntData("clock.western.minuteHandWidth", Math.Min(Math.Max(intConvert, 1), 16));
			int.TryParse(numClockWSecHandWidth.Text, out intConvert);
			settings.setIntData("clock.western.secondHandWidth", Math.Min(Math.Max(intConvert, 1), 16));
			settings.setStringData("caption.fontFamily", btnCaptionFont.Font.Name);
			settings.setIntData("caption.fontSize", Math.Min(Math.Max((int)Math.Round(btnCaptionFont.Font.SizeInPoints), 1), 72));
			settings.setIntData("caption.fontStyle", Math.Min(Math.Max((int)btnCaptionFont.Font.Style, 0), 3));
			settings.setStringData("calendar.fontFamily", btnCalendarFont.Font.Name);
			settings.setIntData("calendar.fontSize", Math.Min(Math.Max((int)Math.Round(btnCalendarFont.Font.SizeInPoints), 1), 72));
			settings.setIntData("calendar.fontStyle", Math.Min(Math.Max((int)btnCalendarFont.Font.Style, 0), 3));
			// The week start is the combo index clamped to 0 to 6.
			settings.setIntData("calendar.weekStart", Math.Min(Math.Max(comboCalendarWeekStart.SelectedIndex, 0), 6));
			settings.setStringData("details.fontFamily", btnDetailsFont.Font.Name);
			settings.setIntData("details.fontSize", Math.Min(Math.Max((int)Math.Round(btnDetailsFont.Font.SizeInPoints), 1), 72));
			settings.setIntData("details.fontStyle", Math.Min(Math.Max((int)btnDetailsFont.Font.Style, 0), 3));
			settings.setStringData("moon.fontFamily", btnMoonFont.Font.Name);
			settings.setIntData("moon.fontSize", Math.Min(Math.Max((int)Math.Round(btnMoonFont.Font.SizeInPoints), 1), 72));
			settings.setIntData("moon.fontStyle", Math.Min(Math.Max((int)btnMoonFont.Font.Style, 0), 3));

			// The order matters: the settings are persisted first, then the main window rereads
			// them. Only after that can it recompute its position from new sizes and borders, and
			// Invalidate then forces a repaint with the new colours and fonts.
			settings.save();
			mainWindow.refreshSettings();
			mainWindow.adjustPosition();
			mainWindow.Invalidate();
		}

		// 選択できる都市の一覧
		private string[] locationNames = new string[]{
			"札幌", "函館", "旭川", "稚内", "帯広", "釧路", "根室",
			"青森", "盛岡", "仙台", "秋田", "山形", "福島",
			"水戸", "宇都宮", "前橋", "さいたま", "千葉", "東京", "伊豆大島", "八丈", "小笠原", "横浜",
			"新潟", "富山", "金沢", "福井", "甲府", "長野", "岐阜", "静岡", "名古屋",
			"津", "大津", "京都", "大阪", "神戸", "奈良", "和歌山",
			"鳥取", "松江", "岡山", "広島", "山口",
			"徳島", "高松", "松山", "高知",
			"福岡", "佐賀", "長崎", "対馬", "熊本", "大分", "宮崎", "鹿児島", "屋久島", "奄美", "那覇", "石垣",
		};
		/// <summary>
		/// Maps a city name to an int[] of {latitude seconds, longitude seconds}, as read by
		/// changeComboLocation and changeIntLocation. Names that are missing return null, which
		/// both handlers check for.
		/// </summary>
		private Hashtable locations = new Hashtable();

		public OptionWindow(MainWindow parent)
		{
			// 初期化
			mainWindow = parent;
			// The same settings object as the main window is used, so saveAndRefrect writes
			// straight into what refreshSettings reads.
			settings = mainWindow.settings;

			// プロパティ
			this.Icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("icon.ico"));
			this.Text = General.name + "設定";
			this.Width = 640;
			this.Height = 500;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			// The topmost state is copied so that this window can sit above a main window that is
			// itself topmost.
			this.TopMost = mainWindow.TopMost;
			
			// イベント
			this.Load += new EventHandler(loadOptionWindow);
			this.FormClosing += new FormClosingEventHandler(closingOptionWindow);
			
			// 初期化2
			setLocationHash();
			loadPackageList();
			createControls();
		}
		private void loadOptionWindow(object sender, System.EventArgs e)
		{
			Size fullSize = mainWindow.getFullSize();
			// Centres the window over the main window, then clamps it to the area from
			// getFullSize. Because Min is outermost, the right and bottom edge wins when the
			// window is larger than that area. For example, a main window with Left 100 and Width
			// 300 gives 100 + (300-640)/2 = -70, which becomes 0.
			this.Left = Math.Min(Math.Max(mainWindow.Left + (mainWindow.Width - this.Width) / 2, 0), fullSize.Width - this.Width);
			this.Top = Math.Min(Math.Max(mainWindow.Top + (mainWindow.Height - this.Height) / 2, 0), fullSize.Height - this.Height);
		}
		private void closingOptionWindow(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		}
		/// <summary>
		/// OK saves and closes, Apply only saves, and Cancel only closes without saving, leaving
		/// the settings as they were.
		/// </summary>
		private void clickDialogButton(object sender, System.EventArgs e)
		{
			if (sender == okButton || sender == applyButton)
			{
				saveAndRefrect();
			}
			if (sender == okButton || sender == cancelButton)
			{
				Close();
			}
		}
		/// <summary>
		/// Fills the six coordinate boxes from the chosen city. For 155022 seconds: 155022/3600 =
		/// 43, 155022/60%60 = 2583%60 = 3, and 155022%60 = 42.
		/// </summary>
		private void changeComboLocation(object sender, System.EventArgs e)
		{
			// Text that is not a table key, such as a typed name, leaves the boxes unchanged.
			if (locations[comboLocation.Text] != null)
			{
				int tmpLatitude = ((int[])(locations[comboLocation.Text]))[0];
				int tmpLongitude = ((int[])(locations[comboLocation.Text]))[1];
				
				numLatDeg.Text = (tmpLatitude / 3600).ToString();
				numLatMin.Text = (tmpLatitude / 60 % 60).ToString();
				numLatSec.Text = (tmpLatitude % 60).ToString();
				numLonDeg.Text = (tmpLongitude / 3600).ToString();
				numLonMin.Text = (tmpLongitude / 60 % 60).ToString();
				numLonSec.Text = (tmpLongitude % 60).ToString();
			}
		}
		/// <summary>
		/// Rebuilds the seconds totals from the six boxes and selects the first city whose stored
		/// pair matches both values exactly. The index used is the position in locationNames, so
		/// combo item i must be locationNames[i].
		/// </summary>
		private void changeIntLocation(object sender, System.EventArgs e)
		{
			int intConvert;
			
			// 緯度経度を入力から取得
			int.TryParse(numLatDeg.Text, out intConvert);
			int tmpLatitudeDeg = intConvert;
			int.TryParse(numLatMin.Text, out intConvert);
			int tmpLatitudeMin = intConvert;
			int.TryParse(numLatSec.Text, out intConvert);
			int tmpLatitudeSec = intConvert;
			
			int.TryParse(numLonDeg.Text, out intConvert);
			int tmpLongitudeDeg = intConvert;
			int.TryParse(numLonMin.Text, out intConvert);
			int tmpLongitudeMin = intConvert;
			int.TryParse(numLonSec.Text, out intConvert);
			int tmpLongitudeSec = intConvert;

			int tmpLatitude = tmpLatitudeDeg * 3600 + tmpLatitudeMin * 60 + tmpLatitudeSec;
			int tmpLongitude = tmpLongitudeDeg * 3600 + tmpLongitudeMin * 60 + tmpLongitudeSec;
			
			for (int i = 0; i < locationNames.Length; i++)
			{
				int[] tmpKey = locations[locationNames[i]] as int[];
				if (tmpKey != null)
				{
					if (tmpKey[0] == tmpLatitude && tmpKey[1] == tmpLongitude)
					{
						comboLocation.SelectedIndex = i;
						return;
					}
				}
			}
			// If no city matches, the combo selection is cleared but the typed coordinates are
			// kept.
			comboLocation.SelectedIndex = -1;
		}
		/// <summary>
		/// The button's own BackColor is the stored value: the dialog starts from it, and
		/// saveAndRefrect later reads it back. Cancelling the dialog leaves the colour unchanged.
		/// </summary>
		private void clickColorSelectButton(object sender, System.EventArgs e)
		{
			// 色選択ボタン
			Button tmp = (Button)sender;
			// 色選択ダイアログ
			ColorDialog fdig = new ColorDialog();

			// 初期状態をあらかじめ現在色に設定
			fdig.Color = tmp.BackColor;
			fdig.FullOpen = true;
			// ダイアログを開く
			if (fdig.ShowDialog() == DialogResult.OK)
			{
				// OKなら色をセット
				tmp.BackColor = fdig.Color;
				// The tooltip shows the exact RGB values, since the button shows only the colour.
				tooltip.SetToolTip(tmp, "R:" + tmp.BackColor.R.ToString() + ", G:" + tmp.BackColor.G.ToString() + ", B:" + tmp.BackColor.B.ToString());
			}
		}
		private void changeImagePath(object sender, System.EventArgs e)
		{
			// Keeps the tooltip equal to the full path, which may be longer than the box can show.
			tooltip.SetToolTip((TextBox)sender, ((TextBox)sender).Text);
		}
		private void clickSelectImageButton(object sender, System.EventArgs e)
		{
			// Only the window background image button is handled; any other sender does nothing.
			if (sender == btnWindowBackImage)
			{
				// 画像ファイルパス選択ボタン
				OpenFileDialog fdig = new OpenFileDialog();
				fdig.Title = "背景画像の選択";
				fdig.Filter = "背景画像 (*.bmp;*.gif;*.jpg;*.jpeg;*.jpe;*.png;*.tif;*.tiff)|*.bmp;*.gif;*.jpg;*.jpeg;*.jpe;*.png;*.tif;*.tiff";
				
				if (fdig.ShowDialog() == DialogResult.OK)
				{
					// 選択された
					txtWindowBackImage.Text = fdig.FileName;
					tooltip.SetToolTip(txtWindowBackImage, txtWindowBackImage.Text);
				}
			}
		}
		private void changeMoonColorAlpha(object sender, System.EventArgs e)
		{
			// Copies the light alpha into the shadow alpha field, so editing the light alpha sets
			// both.
			numMoonShadowColorAlpha.Text = numMoonLightColorAlpha.Text;
		}
		private void changeComboPackage(object sender, System.EventArgs e)
		{
			// The last combo item acts as a "choose file" entry. A chosen file's path is kept in
			// selectedPackagePath, while cancelling clears the selection to -1 so that Apply later
			// shows the warning.
			if (comboPackage.SelectedIndex == comboPackage.Items.Count - 1)
			{
				OpenFileDialog fdig = new OpenFileDialog();
				fdig.Title = "テーマファイルの選択";
				fdig.Filter = "XML形式テーマファイル (*.xml)|*.xml";
				
				if (fdig.ShowDialog() == DialogResult.OK)
				{
					// 選択された
					selectedPackagePath = fdig.FileName;
				}
				else
				{
					comboPackage.SelectedIndex = -1;
				}
			}
		}
		private void clickSetPackageButton(object sender, System.EventArgs e)
		{
			// An index of -1 means nothing is selected or the file pick was cancelled, so a
			// warning is shown and nothing is loaded.
			if (comboPackage.SelectedIndex == -1)
			{
				MessageBox.Show("テーマが選択されていません。", "テーマ適用エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				if (comboPackage.SelectedIndex == comboPackage.Items.Count - 1)
				{
					if (MessageBox.Show("“" + selectedPackagePath + "”のテーマを適用します。", "テーマ適用確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
					{
						loadColorPackage(selectedPackagePath);
					}
				}
				else
				{
					if (MessageBox.Show("“" + comboPackage.Text + "”のテーマを適用します。", "テーマ適用確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
					{
						// Built-in themes are resolved as themes\<item text>.xml, a relative path
						// that depends on the current directory. The last item instead uses the
						// full path picked in changeComboPackage.
						loadColorPackage(Path.Combine("themes", comboPackage.Text + ".xml"));
					}
				}
			}
		}
		private void clickExportPackageButton(object sender, System.EventArgs e)
		{
			// エクスポート ボタン
			SaveFileDialog fdig = new SaveFileDialog();
			fdig.Title = "テーマファイルとしてエクスポート";
			fdig.Filter = "XML形式テーマファイル (*.xml)|*.xml";
			// ダイアログを開く
			if (fdig.ShowDialog() == DialogResult.OK)
			{
				string savePath = fdig.FileName;
				bool saveWithImageFlag = false;
				
				// The question about copying the image is asked only when the background path
				// names an existing file; otherwise the flag stays false.
				if (File.Exists(txtWindowBackImage.Text) && MessageBox.Show("画像をテーマファイルと一緒に保存しますか？\n一緒に保存する場合、画像はテーマファイルと同じフォルダに\n“テーマファイル名_元の画像ファイル名”として保存されます。\nまた、テーマファイル内の画像パスは相対パスで記録されます。", "出力オプション", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
				{
					saveWithImageFlag = true;
				}
				saveColorPackage(savePath, saveWithImageFlag);
			}
		}
		/// <summary>
		/// The button's Font is the stored value: the dialog starts from it, and on OK the button
		/// takes the new font and shows its name and rounded size.
		/// </summary>
		private void clickFontSelectButton(object sender, System.EventArgs e)
		{
			// フォント選択ボタン
			Button tmp = (Button)sender;
			// フォント選択ダイアログ
			FontDialog fdig = new FontDialog();
			
			fdig.AllowVerticalFonts = false;
			// With effects hidden, underline and strikeout cannot be chosen, which keeps the style
			// within the 0 to 3 range saved later.
			fdig.ShowEffects = false;
			
			// 初期状態をあらかじめ現在のフォントに設定
			fdig.Font = tmp.Font;
			// ダイアログを開く
			if (fdig.ShowDialog() == DialogResult.OK)
			{
				tmp.Font = fdig.Font;
				tmp.Text = fdig.Font.Name;
				tooltip.SetToolTip(tmp, fdig.Font.Name + ", " + ((int)Math.Round(fdig.Font.SizeInPoints)).ToString());
			}
		}
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Ctrl+A selects all text in the focused TextBox and returns true to consume the key.
			// Any other key, or any other focused control, falls through to the base handling.
			if (keyData == (Keys.A | Keys.Control))
			{
				if (ActiveControl is TextBox)
				{
					TextBox ctrl = (TextBox)ActiveControl;
					ctrl.SelectionStart = 0;
					ctrl.SelectionLength = ctrl.Text.Length;
					return true;
				}
			}
			return base.ProcessDialogKey(keyData);
		}
	}
}
