/*
 * Builds every control of the options dialog in one pass: a grid holding a tab control and the OK
 * / apply / cancel buttons, then three tab pages for region (latitude and longitude as degree,
 * minute and second spinners), colors (swatch buttons with alpha spinners, plus a theme picker)
 * and other style (widths, radius, opacity, fonts, list choices). Each starting value is read from
 * `settings` through getIntData or getStringData with a default, then clamped to the range its
 * control accepts before it is written. Most controls are placed at absolute coordinates computed
 * from the sizes of controls created just before them, so creation order is also layout order.
 * Click, TextChanged and SelectedIndexChanged events are wired to handlers of this partial class;
 * some are attached before the starting value is written and so also run while the dialog is being
 * built.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System;

namespace SolvaTro {
    partial class OptionWindow : Form {
        /// <summary>
        /// Must run after `settings`, `locationNames` and `packages` are set, because it reads all
        /// three while building. It assigns the class fields (tooltip, tabControl, the dialog
        /// buttons, every spinner, swatch, combo box and font button). Labels, panels and group
        /// boxes stay local. Coordinates are computed once, from widths as they are at this moment;
        /// nothing here recomputes them on resize.
        /// </summary>
        private void createControls() {
            // ツールチップ作成
            tooltip = new ToolTip();
            // The single ToolTip is shared by every color swatch and font button below. ShowAlways
            // makes tips appear even when this form is not the active window.
            tooltip.ShowAlways = true;

            // 基盤レイアウト
            TableLayoutPanel basePanel = new TableLayoutPanel();
            // The outer grid fills the form; the tab area sits above a row of dialog buttons.
            basePanel.Dock = DockStyle.Fill;
            // Row 0 is 100% so the tabs take all spare height; row 1 uses the default RowStyle,
            // which is AutoSize, so it is exactly as tall as the buttons.
            basePanel.RowCount = 2;
            basePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            basePanel.RowStyles.Add(new RowStyle());
            // Column 0 is a 100% spacer that soaks up spare width, and columns 1 to 3 are
            // AutoSize, so the three dialog buttons end up packed against the right edge in that
            // order.
            basePanel.ColumnCount = 4;
            basePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            basePanel.ColumnStyles.Add(new ColumnStyle());
            basePanel.ColumnStyles.Add(new ColumnStyle());
            basePanel.ColumnStyles.Add(new ColumnStyle());

            // ダイアログボタン以外（タブ）
            tabControl = new TabControl();
            // The tab control occupies cell (0,0) and is spanned across all four columns below, so
            // it is as wide as the whole dialog rather than only the spacer column.
            basePanel.Controls.Add(tabControl, 0, 0);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Margin = new Padding(5);
            tabControl.AutoSize = true;
            basePanel.SetColumnSpan(tabControl, 4);

            // ダイアログボタン
            okButton = new Button();
            // OK goes in column 1, apply in column 2 and cancel in column 3; AutoSize lets each
            // button grow to fit its caption.
            basePanel.Controls.Add(okButton, 1, 1);
            okButton.AutoSize = true;
            // All three dialog buttons share clickDialogButton, which receives the clicked button
            // as its sender and must tell them apart that way.
            okButton.Click += clickDialogButton;
            okButton.Text = "OK";
            applyButton = new Button();
            basePanel.Controls.Add(applyButton, 2, 1);
            applyButton.AutoSize = true;
            applyButton.Click += clickDialogButton;
            applyButton.Text = "適用";
            cancelButton = new Button();
            basePanel.Controls.Add(cancelButton, 3, 1);
            cancelButton.AutoSize = true;
            cancelButton.Click += clickDialogButton;
            cancelButton.Text = "キャンセル";

            // The grid joins the form before any tab page exists; the pages below copy
            // tabControl.ClientSize as their starting size.
            Controls.Add(basePanel);

            #region 地域設定

            // The three pages are added in the order region, colors, other style, which is the
            // order their tabs appear in.
            pageLocation = new TabPage();
            // Each page starts at the tab control's current client size; the panels docked into
            // them later follow the page's own size.
            pageLocation.Size = tabControl.ClientSize;
            pageLocation.Text = "地域設定";
            tabControl.Controls.Add(pageLocation);

            pageColorStyle = new TabPage();
            pageColorStyle.Size = tabControl.ClientSize;
            pageColorStyle.Text = "配色設定";
            tabControl.Controls.Add(pageColorStyle);

            pageOtherStyle = new TabPage();
            pageOtherStyle.Size = tabControl.ClientSize;
            pageOtherStyle.Text = "その他スタイル設定";
            tabControl.Controls.Add(pageOtherStyle);

            // 和時計地域設定
            GroupBox secLocation = new GroupBox();
            // Docked to the top with AutoSize, the region group spans the page width and grows
            // downward to fit the rows placed in it.
            secLocation.AutoSize = true;
            secLocation.Dock = DockStyle.Top;
            secLocation.Text = "和時計地域設定";
            pageLocation.Controls.Add(secLocation);
            // 地名
            Label secLocationNameLabel = new Label();
            // Rows in this group start at (10, 20), below the group box caption.
            secLocationNameLabel.AutoSize = true;
            secLocationNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            secLocationNameLabel.Location = new System.Drawing.Point(10, 20);
            secLocationNameLabel.Text = "地名";
            secLocation.Controls.Add(secLocationNameLabel);
            comboLocation = new ComboBox();
            // The combo box starts 10 px to the right of the label's right edge: the label sits at
            // x=10, so x = 20 + label width.
            comboLocation.Location = new System.Drawing.Point(20 + secLocationNameLabel.Width, 20);
            // DropDownList forbids typed text, so only names from `locationNames` can be chosen.
            comboLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            comboLocation.Items.Clear();
            // `locationNames` must not be null here; AddRange on a null array throws.
            comboLocation.Items.AddRange(locationNames);
            // No SelectedIndex is set in this method, so changeComboLocation does not run during
            // construction from here; the list starts with nothing selected.
            comboLocation.SelectedIndexChanged += changeComboLocation;
            secLocation.Controls.Add(comboLocation);
            // 緯度
            Label latitudeLabel = new Label();
            latitudeLabel.AutoSize = true;
            latitudeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The latitude row sits 5 px below the taller of the name label and the combo box. For
            // example, with a combo 21 px high the row starts at y = 25 + 21 = 46.
            latitudeLabel.Location = new Point(10, 25 + Math.Max(secLocationNameLabel.Height, comboLocation.Height));
            latitudeLabel.Text = "緯度";
            secLocation.Controls.Add(latitudeLabel);
            numLatDeg = new NumericUpDown();
            // The degree spinner allows 20 to 50, matching the clamp applied to the stored
            // latitude further down.
            numLatDeg.Minimum = 20;
            numLatDeg.Maximum = 50;
            numLatDeg.TextAlign = HorizontalAlignment.Right;
            numLatDeg.AutoSize = true;
            // The degree spinner starts 10 px after the label's right edge and shares the label's
            // top, so the row lines up on one baseline.
            numLatDeg.Location = new Point(10 + latitudeLabel.Left + latitudeLabel.Width, latitudeLabel.Top);
            numLatDeg.Width = 50;
            secLocation.Controls.Add(numLatDeg);
            Label latitudeUnitDegLabel = new Label();
            latitudeUnitDegLabel.AutoSize = true;
            latitudeUnitDegLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            latitudeUnitDegLabel.Location = new Point(numLatDeg.Left + numLatDeg.Width, latitudeLabel.Top);
            latitudeUnitDegLabel.Text = "度";
            secLocation.Controls.Add(latitudeUnitDegLabel);
            numLatMin = new NumericUpDown();
            numLatMin.Minimum = 0;
            numLatMin.Maximum = 59;
            numLatMin.TextAlign = HorizontalAlignment.Right;
            numLatMin.AutoSize = true;
            // Each unit label is placed right against its spinner's right edge, and the next
            // spinner starts 5 px after that label. With the degree spinner at x=60 and width 50,
            // its label sits at x=110; if that label is 14 px wide, the minute spinner goes at 5 +
            // 110 + 14 = 129.
            numLatMin.Location = new Point(5 + latitudeUnitDegLabel.Left + latitudeUnitDegLabel.Width, latitudeLabel.Top);
            numLatMin.Width = 40;
            secLocation.Controls.Add(numLatMin);
            Label latitudeUnitMinLabel = new Label();
            latitudeUnitMinLabel.AutoSize = true;
            latitudeUnitMinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            latitudeUnitMinLabel.Location = new Point(numLatMin.Left + numLatMin.Width, latitudeLabel.Top);
            latitudeUnitMinLabel.Text = "分";
            secLocation.Controls.Add(latitudeUnitMinLabel);
            numLatSec = new NumericUpDown();
            numLatSec.Minimum = 0;
            numLatSec.Maximum = 59;
            numLatSec.TextAlign = HorizontalAlignment.Right;
            numLatSec.AutoSize = true;
            numLatSec.Location = new Point(5 + latitudeUnitMinLabel.Left + latitudeUnitMinLabel.Width, latitudeLabel.Top);
            numLatSec.Width = 40;
            secLocation.Controls.Add(numLatSec);
            Label latitudeUnitSecLabel = new Label();
            latitudeUnitSecLabel.AutoSize = true;
            latitudeUnitSecLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            latitudeUnitSecLabel.Location = new Point(numLatSec.Left + numLatSec.Width, latitudeLabel.Top);
            latitudeUnitSecLabel.Text = "秒";
            secLocation.Controls.Add(latitudeUnitSecLabel);
            // 経度
            Label longitudeLabel = new Label();
            longitudeLabel.AutoSize = true;
            longitudeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The longitude row starts 5 px below the taller of the latitude label and the degree
            // spinner, so its top depends on the latitude row having been laid out first.
            longitudeLabel.Location = new Point(10, 5 + latitudeLabel.Top + Math.Max(latitudeLabel.Height, numLatDeg.Height));
            longitudeLabel.Text = "経度";
            secLocation.Controls.Add(longitudeLabel);
            numLonDeg = new NumericUpDown();
            // Longitude degrees are limited to 122 to 156, the same bounds used by the clamp on
            // the stored longitude.
            numLonDeg.Minimum = 122;
            numLonDeg.Maximum = 156;
            numLonDeg.TextAlign = HorizontalAlignment.Right;
            numLonDeg.AutoSize = true;
            numLonDeg.Location = new Point(10 + longitudeLabel.Left + longitudeLabel.Width, longitudeLabel.Top);
            numLonDeg.Width = 50;
            secLocation.Controls.Add(numLonDeg);
            Label longitudeUnitDegLabel = new Label();
            longitudeUnitDegLabel.AutoSize = true;
            longitudeUnitDegLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            longitudeUnitDegLabel.Location = new Point(numLonDeg.Left + numLonDeg.Width, longitudeLabel.Top);
            longitudeUnitDegLabel.Text = "度";
            secLocation.Controls.Add(longitudeUnitDegLabel);
            numLonMin = new NumericUpDown();
            numLonMin.Minimum = 0;
            numLonMin.Maximum = 59;
            numLonMin.TextAlign = HorizontalAlignment.Right;
            numLonMin.AutoSize = true;
            numLonMin.Location = new Point(5 + longitudeUnitDegLabel.Left + longitudeUnitDegLabel.Width, longitudeLabel.Top);
            numLonMin.Width = 40;
            secLocation.Controls.Add(numLonMin);
            Label longitudeUnitMinLabel = new Label();
            longitudeUnitMinLabel.AutoSize = true;
            longitudeUnitMinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            longitudeUnitMinLabel.Location = new Point(numLonMin.Left + numLonMin.Width, longitudeLabel.Top);
            longitudeUnitMinLabel.Text = "分";
            secLocation.Controls.Add(longitudeUnitMinLabel);
            numLonSec = new NumericUpDown();
            numLonSec.Minimum = 0;
            numLonSec.Maximum = 59;
            numLonSec.TextAlign = HorizontalAlignment.Right;
            numLonSec.AutoSize = true;
            numLonSec.Location = new Point(5 + longitudeUnitMinLabel.Left + longitudeUnitMinLabel.Width, longitudeLabel.Top);
            numLonSec.Width = 40;
            secLocation.Controls.Add(numLonSec);
            Label longitudeUnitSecLabel = new Label();
            longitudeUnitSecLabel.AutoSize = true;
            longitudeUnitSecLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            longitudeUnitSecLabel.Location = new Point(numLonSec.Left + numLonSec.Width, longitudeLabel.Top);
            longitudeUnitSecLabel.Text = "秒";
            secLocation.Controls.Add(longitudeUnitSecLabel);
            // 緯度・経度イベント登録
            foreach (NumericUpDown control in new NumericUpDown[] { numLonDeg, numLonMin, numLonSec, numLatDeg, numLatMin, numLatSec }) {
                control.TextChanged += changeIntLocation;
            }
            // 地域選択
            int latitude = Math.Min(Math.Max(settings.getIntData("clock.japanese.latitude", 128483), (20 * 3600 + 0 * 60 + 0)), (50 * 3600 + 59 * 60 + 59)); // (20度0分0秒～50度59分59秒）
            // Longitude uses the same seconds encoding, clamped to 439200..565199 (122°0'0" to
            // 156°59'59"), so the degree part always fits the 122..156 spinner.
            int longitude = Math.Min(Math.Max(settings.getIntData("clock.japanese.longitude", 502890), (122 * 3600 + 0 * 60 + 0)), (156 * 3600 + 59 * 60 + 59)); // （122度0分0秒　～　156度59分59秒）
            // The seconds value is split by integer division: degrees = v/3600, minutes =
            // (v/60)%60, seconds = v%60. For v = 130000 this gives 36, 2166 % 60 = 6 and 40, so
            // 36°6'40".
            numLatDeg.Text = (latitude / 3600).ToString();
            numLatMin.Text = ((latitude / 60) % 60).ToString();
            numLatSec.Text = (latitude % 60).ToString();
            // The same split applied to longitude: v = 500000 gives 500000/3600 = 138, (8333)%60 =
            // 53 and 500000%60 = 20, so 138°53'20".
            numLonDeg.Text = (longitude / 3600).ToString();
            numLonMin.Text = ((longitude / 60) % 60).ToString();
            numLonSec.Text = (longitude % 60).ToString();
            #endregion

            #region 配色設定

            // ページ
            TableLayoutPanel pageTablePanel = new TableLayoutPanel();
            // The color page is a grid of three columns and two rows: swatch groups sit in the
            // columns and the theme group sits under the center and right columns.
            pageColorStyle.Controls.Add(pageTablePanel);
            pageTablePanel.Dock = DockStyle.Fill;
            pageTablePanel.RowCount = 2;
            pageTablePanel.ColumnCount = 3;
            // Percent column widths are shared out in proportion to one another, so three equal
            // values give each column one third of the width whatever the absolute number.
            pageTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.33333334f));
            pageTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.33333334f));
            pageTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.33333334f));

            // 左側
            Panel pageTableLeftPanel = new Panel();
            pageTablePanel.Controls.Add(pageTableLeftPanel, 0, 0);
            // The left panel spans both rows, which leaves row 1 of columns 1 and 2 free for the
            // theme group added later.
            pageTablePanel.SetRowSpan(pageTableLeftPanel, 2);
            pageTableLeftPanel.Dock = DockStyle.Fill;
            // 中央
            Panel pageTableCenterPanel = new Panel();
            // The center and right panels occupy only row 0.
            pageTablePanel.Controls.Add(pageTableCenterPanel, 1, 0);
            pageTableCenterPanel.AutoSize = true;
            pageTableCenterPanel.Dock = DockStyle.Fill;
            // 右側
            Panel pageTableRightPanel = new Panel();
            pageTablePanel.Controls.Add(pageTableRightPanel, 2, 0);
            pageTableRightPanel.AutoSize = true;
            pageTableRightPanel.Dock = DockStyle.Fill;

            #region 配色 - 左側

            #region 配色 - ウィンドウ
            // ウィンドウ
            GroupBox secWindow = new GroupBox();
            // The window group is added to the left panel before its width is read from that
            // panel.
            pageTableLeftPanel.Controls.Add(secWindow);
            secWindow.AutoSize = true;
            secWindow.Location = new System.Drawing.Point(0, 0);
            // A GroupBox's AutoSize only grows by default, so starting at height 1 lets it grow to
            // just the height its rows need. The clock group below is placed from this resulting
            // height.
            secWindow.Height = 1;
            secWindow.Width = pageTableLeftPanel.Width;
            secWindow.Text = "ウィンドウ";

            // ---- 背景色
            Label windowBackLabel = new Label();
            windowBackLabel.AutoSize = true;
            windowBackLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Every group starts its first row at (10, 20), the same as the region group.
            windowBackLabel.Location = new System.Drawing.Point(10, 20);
            windowBackLabel.Text = "背景";
            secWindow.Controls.Add(windowBackLabel);
            numWindowBackColorAlpha = new NumericUpDown();
            numWindowBackColorAlpha.Minimum = 0;
            numWindowBackColorAlpha.Maximum = 255;
            numWindowBackColorAlpha.TextAlign = HorizontalAlignment.Right;
            numWindowBackColorAlpha.AutoSize = true;
            // Each alpha spinner sits 60 px from the group's right edge and is 50 px wide, leaving
            // a 10 px right margin.
            numWindowBackColorAlpha.Location = new System.Drawing.Point(secWindow.Width - 60, 20);
            numWindowBackColorAlpha.Width = 50;
            // The window background alpha is fixed at 255 and disabled, so it shows full opacity
            // and cannot be edited; no stored alpha is read for it.
            numWindowBackColorAlpha.Text = "255";
            numWindowBackColorAlpha.Enabled = false;
            secWindow.Controls.Add(numWindowBackColorAlpha);
            btnWindowBackColor = new Button();
            // The swatch sits 42 px left of the alpha spinner and is 40 px wide, leaving a 2 px
            // gap. Its height is copied from the spinner so both align in the row.
            btnWindowBackColor.Location = new System.Drawing.Point(numWindowBackColorAlpha.Left - 42, 20);
            btnWindowBackColor.Width = 40;
            btnWindowBackColor.Height = numWindowBackColorAlpha.Height;
            // The stored color is a Win32 COLORREF (0x00BBGGRR) clamped to 0..0xffffff, so any
            // upper byte is cut off and negative values become black. For example, 0x6666ff
            // decodes to R 255, G 102, B 102.
            btnWindowBackColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("window.backgroundColor", 0x000000), 0x000000), 0xffffff));
            // The tooltip text is built from the swatch color as it is at this point, for example
            // "R:255, G:102, B:102".
            tooltip.SetToolTip(btnWindowBackColor, "R:" + btnWindowBackColor.BackColor.R.ToString() + ", G:" + btnWindowBackColor.BackColor.G.ToString() + ", B:" + btnWindowBackColor.BackColor.B.ToString());
            secWindow.Controls.Add(btnWindowBackColor);
            // ---- 枠線色
            Label windowBorderLabel = new Label();
            windowBorderLabel.AutoSize = true;
            windowBorderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The second row is placed at 22 + the taller of the first row's label and swatch,
            // which equals 2 px below the first row, since that row starts at 20.
            windowBorderLabel.Location = new System.Drawing.Point(10, 22 + Math.Max(windowBackLabel.Height, btnWindowBackColor.Height));
            windowBorderLabel.Text = "枠線";
            secWindow.Controls.Add(windowBorderLabel);
            numWindowBorderColorAlpha = new NumericUpDown();
            numWindowBorderColorAlpha.Minimum = 0;
            numWindowBorderColorAlpha.Maximum = 255;
            numWindowBorderColorAlpha.TextAlign = HorizontalAlignment.Right;
            numWindowBorderColorAlpha.AutoSize = true;
            numWindowBorderColorAlpha.Location = new System.Drawing.Point(secWindow.Width - 60, windowBorderLabel.Top);
            numWindowBorderColorAlpha.Width = 50;
            numWindowBorderColorAlpha.Text = "255";
            numWindowBorderColorAlpha.Enabled = false;
            secWindow.Controls.Add(numWindowBorderColorAlpha);
            btnWindowBorderColor = new Button();
            btnWindowBorderColor.Location = new System.Drawing.Point(numWindowBorderColorAlpha.Left - 42, windowBorderLabel.Top);
            btnWindowBorderColor.Width = 40;
            btnWindowBorderColor.Height = numWindowBorderColorAlpha.Height;
            // Same clamp and decoding as the background swatch; the border default is a light gray
            // when the key is absent.
            btnWindowBorderColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("window.borderColor", 0xcccccc), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnWindowBorderColor, "R:" + btnWindowBorderColor.BackColor.R.ToString() + ", G:" + btnWindowBorderColor.BackColor.G.ToString() + ", B:" + btnWindowBorderColor.BackColor.B.ToString());
            secWindow.Controls.Add(btnWindowBorderColor);
            // ---- 背景画像
            Label windowBackImageLabel = new Label();
            windowBackImageLabel.AutoSize = true;
            windowBackImageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Later rows use the general form 2 + previous row top + taller of that row's label
            // and control.
            windowBackImageLabel.Location = new System.Drawing.Point(10, 2 + windowBorderLabel.Top + Math.Max(windowBorderLabel.Height, btnWindowBorderColor.Height));
            windowBackImageLabel.Text = "背景画像";
            secWindow.Controls.Add(windowBackImageLabel);
            btnWindowBackImage = new Button();
            btnWindowBackImage.AutoSize = false;
            // The "..." button is 22 px wide at width - 32, so it also keeps a 10 px right margin;
            // clicking it runs clickSelectImageButton.
            btnWindowBackImage.Location = new Point(secWindow.Width - 32, windowBackImageLabel.Top);
            btnWindowBackImage.Text = "...";
            btnWindowBackImage.Width = 22;
            btnWindowBackImage.Click += clickSelectImageButton;
            secWindow.Controls.Add(btnWindowBackImage);
            txtWindowBackImage = new TextBox();
            // The path box starts 15 px from the group's left edge plus the label width.
            txtWindowBackImage.Location = new Point(windowBackImageLabel.Width + 15, windowBackImageLabel.Top);
            // The box fills the gap exactly up to the "..." button. With a group 300 px wide and a
            // label 60 px wide: x = 75, width = 300 - 25 - 60 - 22 = 193, so it ends at 268, where
            // the button starts (300 - 32).
            txtWindowBackImage.Width = secWindow.Width - 25 - windowBackImageLabel.Width - btnWindowBackImage.Width;
            // The handler is attached before the stored path is written, so a non-empty stored
            // path runs changeImagePath during construction. An empty path leaves the empty box's
            // text unchanged and raises no event.
            txtWindowBackImage.TextChanged += changeImagePath;
            txtWindowBackImage.Text = settings.getStringData("window.backgroundImage", "");
            secWindow.Controls.Add(txtWindowBackImage);
            // The button's height can only be matched to the text box after the box exists, which
            // is why this comes after the box is created.
            btnWindowBackImage.Height = txtWindowBackImage.Height;
            numWindowBackImageAlpha = new NumericUpDown();
            numWindowBackImageAlpha.Minimum = 0;
            numWindowBackImageAlpha.Maximum = 255;
            numWindowBackImageAlpha.TextAlign = HorizontalAlignment.Right;
            numWindowBackImageAlpha.AutoSize = true;
            // The image alpha spinner sits on its own row below the path, aligned with the other
            // alpha spinners 60 px from the right edge.
            numWindowBackImageAlpha.Location = new Point(secWindow.Width - 60, 2 + windowBackImageLabel.Top + Math.Max(windowBackImageLabel.Height, btnWindowBackImage.Height));
            numWindowBackImageAlpha.Width = 50;
            // Unlike the two disabled window alphas, this one is editable and loaded from
            // settings, clamped to 0..255.
            numWindowBackImageAlpha.Text = Math.Min(Math.Max(settings.getIntData("window.backgroundImageAlpha", 255), 0), 255).ToString();
            secWindow.Controls.Add(numWindowBackImageAlpha);
            // ---- 背景画像配置
            Label windowBackLayoutLabel = new Label();
            windowBackLayoutLabel.AutoSize = true;
            windowBackLayoutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The layout row is placed 2 px under the image alpha spinner itself, because that row
            // has no label of its own.
            windowBackLayoutLabel.Location = new System.Drawing.Point(10, 2 + numWindowBackImageAlpha.Top + numWindowBackImageAlpha.Height);
            windowBackLayoutLabel.Text = "背景画像配置";
            secWindow.Controls.Add(windowBackLayoutLabel);
            comboWindowBackLayout = new ComboBox();
            // The combo box fills from 15 px past the label to 10 px before the group's right
            // edge: width = group width - 25 - label width.
            comboWindowBackLayout.Width = secWindow.Width - 25 - windowBackLayoutLabel.Width;
            comboWindowBackLayout.Location = new System.Drawing.Point(windowBackLayoutLabel.Width + 15, windowBackLayoutLabel.Top);
            comboWindowBackLayout.AutoSize = false;
            comboWindowBackLayout.DropDownStyle = ComboBoxStyle.DropDownList;
            comboWindowBackLayout.Items.Clear();
            // Eight layout choices, so valid indexes are 0 to 7.
            comboWindowBackLayout.Items.AddRange(new string[] { "なし", "左上", "左下", "右上", "右下", "中央", "並べる", "拡大" });
            // The stored index is clamped to 0..7 because setting SelectedIndex outside the item
            // range throws.
            comboWindowBackLayout.SelectedIndex = Math.Min(Math.Max(settings.getIntData("window.backgroundLayout", 0), 0), 7);
            secWindow.Controls.Add(comboWindowBackLayout);

            #endregion

            #region 配色 - 時計
            // 時計
            GroupBox secClock = new GroupBox();
            pageTableLeftPanel.Controls.Add(secClock);
            secClock.AutoSize = true;
            // The clock group starts 5 px below the window group. secWindow sits at y=0, so its
            // height alone gives its bottom edge; it must be fully built before this line.
            secClock.Location = new System.Drawing.Point(0, 5 + secWindow.Height);
            secClock.Height = 1;
            secClock.Width = pageTableLeftPanel.Width;
            secClock.Text = "時計";

            // ---- 背景色
            Label clockBackLabel = new Label();
            clockBackLabel.AutoSize = true;
            clockBackLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            clockBackLabel.Location = new System.Drawing.Point(10, 20);
            clockBackLabel.Text = "背景";
            secClock.Controls.Add(clockBackLabel);
            numClockBackColorAlpha = new NumericUpDown();
            numClockBackColorAlpha.Minimum = 0;
            numClockBackColorAlpha.Maximum = 255;
            numClockBackColorAlpha.TextAlign = HorizontalAlignment.Right;
            numClockBackColorAlpha.AutoSize = true;
            numClockBackColorAlpha.Location = new System.Drawing.Point(secClock.Width - 60, 20);
            numClockBackColorAlpha.Width = 50;
            // Clock alphas are editable and loaded from keys named like the color key with an
            // "Alpha" suffix, defaulting to 255 (opaque).
            numClockBackColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.backgroundColorAlpha", 255), 0), 255).ToString();
            secClock.Controls.Add(numClockBackColorAlpha);
            btnClockBackColor = new Button();
            btnClockBackColor.Location = new System.Drawing.Point(numClockBackColorAlpha.Left - 42, 20);
            btnClockBackColor.Width = 40;
            btnClockBackColor.Height = numClockBackColorAlpha.Height;
            // The clock background defaults to black (0x000000) when the key is absent.
            btnClockBackColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.backgroundColor", 0x000000), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnClockBackColor, "R:" + btnClockBackColor.BackColor.R.ToString() + ", G:" + btnClockBackColor.BackColor.G.ToString() + ", B:" + btnClockBackColor.BackColor.B.ToString());
            secClock.Controls.Add(btnClockBackColor);
            // ---- 枠線色
            Label clockBorderLabel = new Label();
            clockBorderLabel.AutoSize = true;
            clockBorderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The same 22 + taller-of-first-row rule as in the window group puts the border row 2
            // px below the background row.
            clockBorderLabel.Location = new System.Drawing.Point(10, 22 + Math.Max(clockBackLabel.Height, btnClockBackColor.Height));
            clockBorderLabel.Text = "枠線";
            secClock.Controls.Add(clockBorderLabel);
            numClockBorderColorAlpha = new NumericUpDown();
            numClockBorderColorAlpha.Minimum = 0;
            numClockBorderColorAlpha.Maximum = 255;
            numClockBorderColorAlpha.TextAlign = HorizontalAlignment.Right;
            numClockBorderColorAlpha.AutoSize = true;
            numClockBorderColorAlpha.Location = new System.Drawing.Point(secClock.Width - 60, clockBorderLabel.Top);
            numClockBorderColorAlpha.Width = 50;
            numClockBorderColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.borderColorAlpha", 255), 0), 255).ToString();
            secClock.Controls.Add(numClockBorderColorAlpha);
            btnClockBorderColor = new Button();
            btnClockBorderColor.Location = new System.Drawing.Point(numClockBorderColorAlpha.Left - 42, clockBorderLabel.Top);
            btnClockBorderColor.Width = 40;
            btnClockBorderColor.Height = numClockBorderColorAlpha.Height;
            btnClockBorderColor.Height = numClockBorderColorAlpha.Height;
            // The clock border defaults to 0xffffff, which is white under COLORREF decoding as
            // well.
            btnClockBorderColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.borderColor", 0xffffff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnClockBorderColor, "R:" + btnClockBorderColor.BackColor.R.ToString() + ", G:" + btnClockBorderColor.BackColor.G.ToString() + ", B:" + btnClockBorderColor.BackColor.B.ToString());
            secClock.Controls.Add(btnClockBorderColor);
            // ---- 和時計・文字色
            Label clockJTextColorLabel = new Label();
            clockJTextColorLabel.AutoSize = true;
            clockJTextColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Each clock row is chained to the top of the row above it, so inserting a new row
            // means updating the following row's formula to point at the new one.
            clockJTextColorLabel.Location = new System.Drawing.Point(10, 2 + clockBorderLabel.Top + Math.Max(clockBorderLabel.Height, btnClockBorderColor.Height));
            clockJTextColorLabel.Text = "和時計文字";
            secClock.Controls.Add(clockJTextColorLabel);
            numClockJTextColorAlpha = new NumericUpDown();
            numClockJTextColorAlpha.Minimum = 0;
            numClockJTextColorAlpha.Maximum = 255;
            numClockJTextColorAlpha.TextAlign = HorizontalAlignment.Right;
            numClockJTextColorAlpha.AutoSize = true;
            numClockJTextColorAlpha.Location = new System.Drawing.Point(secClock.Width - 60, clockJTextColorLabel.Top);
            numClockJTextColorAlpha.Width = 50;
            // Japanese clock text alpha uses the key clock.japanese.textColorAlpha, alongside
            // clock.japanese.textColor for the RGB part.
            numClockJTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.japanese.textColorAlpha", 255), 0), 255).ToString();
            secClock.Controls.Add(numClockJTextColorAlpha);
            btnClockJTextColor = new Button();
            btnClockJTextColor.Location = new System.Drawing.Point(numClockJTextColorAlpha.Left - 42, clockJTextColorLabel.Top);
            btnClockJTextColor.Width = 40;
            btnClockJTextColor.Height = numClockJTextColorAlpha.Height;
            btnClockJTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.japanese.textColor", 0xffffff), 0x000000), 0xffffff));
            // Tooltips are built per swatch from its decoded R, G and B bytes, in decimal.
            tooltip.SetToolTip(btnClockJTextColor, "R:" + btnClockJTextColor.BackColor.R.ToString() + ", G:" + btnClockJTextColor.BackColor.G.ToString() + ", B:" + btnClockJTextColor.BackColor.B.ToString());
            secClock.Controls.Add(btnClockJTextColor);
            // ---- 和時計・針色
            Label clockJPointerColorLabel = new Label();
            clockJPointerColorLabel.AutoSize = true;
            clockJPointerColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            clockJPointerColorLabel.Location = new System.Drawing.Point(10, 2 + clockJTextColorLabel.Top + Math.Max(clockJTextColorLabel.Height, btnClockJTextColor.Height));
            clockJPointerColorLabel.Text = "和時計針";
            secClock.Controls.Add(clockJPointerColorLabel);
            numClockJPointerColorAlpha = new NumericUpDown();
            numClockJPointerColorAlpha.Minimum = 0;
            numClockJPointerColorAlpha.Maximum = 255;
            numClockJPointerColorAlpha.TextAlign = HorizontalAlignment.Right;
            numClockJPointerColorAlpha.AutoSize = true;
            numClockJPointerColorAlpha.Location = new System.Drawing.Point(secClock.Width - 60, clockJPointerColorLabel.Top);
            numClockJPointerColorAlpha.Width = 50;
            // The pointer alpha, like every editable alpha here, is clamped to the spinner's
            // 0..255 range before it is written.
            numClockJPointerColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerColorAlpha", 255), 0), 255).ToString();
            secClock.Controls.Add(numClockJPointerColorAlpha);
            btnClockJPointerColor = new Button();
            btnClockJPointerColor.Location = new System.Drawing.Point(numClockJPointerColorAlpha.Left - 42, clockJPointerColorLabel.Top);
            btnClockJPointerColor.Width = 40;
            btnClockJPointerColor.Height = numClockJPointerColorAlpha.Height;
            // The default 0xcccccc is a gray with all three bytes equal, so byte order does not
            // change it.
            btnClockJPointerColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerColor", 0xcccccc), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnClockJPointerColor, "R:" + btnClockJPointerColor.BackColor.R.ToString() + ", G:" + btnClockJPointerColor.BackColor.G.ToString() + ", B:" + btnClockJPointerColor.BackColor.B.ToString());
            secClock.Controls.Add(btnClockJPointerColor);
            // ---- 洋時計・文字色
            Label clockWTextColorLabel = new Label();
            clockWTextColorLabel.AutoSize = true;
            clockWTextColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The Western clock rows follow on from the Japanese pointer row using the same 2 px
            // spacing.
            clockWTextColorLabel.Location = new System.Drawing.Point(10, 2 + clockJPointerColorLabel.Top + Math.Max(clockJPointerColorLabel.Height, btnClockJPointerColor.Height));
            clockWTextColorLabel.Text = "洋時計文字";
            secClock.Controls.Add(clockWTextColorLabel);
            numClockWTextColorAlpha = new NumericUpDown();
            numClockWTextColorAlpha.Minimum = 0;
            numClockWTextColorAlpha.Maximum = 255;
            numClockWTextColorAlpha.TextAlign = HorizontalAlignment.Right;
            numClockWTextColorAlpha.AutoSize = true;
            numClockWTextColorAlpha.Location = new System.Drawing.Point(secClock.Width - 60, clockWTextColorLabel.Top);
            numClockWTextColorAlpha.Width = 50;
            // Keys for the Western clock live under clock.western.*, separate from the
            // clock.japanese.* keys above.
            numClockWTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.western.textColorAlpha", 255), 0), 255).ToString();
            secClock.Controls.Add(numClockWTextColorAlpha);
            btnClockWTextColor = new Button();
            btnClockWTextColor.Location = new System.Drawing.Point(numClockWTextColorAlpha.Left - 42, clockWTextColorLabel.Top);
            btnClockWTextColor.Width = 40;
            btnClockWTextColor.Height = numClockWTextColorAlpha.Height;
            btnClockWTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.western.textColor", 0xffffff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnClockWTextColor, "R:" + btnClockWTextColor.BackColor.R.ToString() + ", G:" + btnClockWTextColor.BackColor.G.ToString() + ", B:" + btnClockWTextColor.BackColor.B.ToString());
            secClock.Controls.Add(btnClockWTextColor);
            // ---- 洋時計・時針色
            Label clockWHrHandColorLabel = new Label();
            clockWHrHandColorLabel.AutoSize = true;
            clockWHrHandColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            clockWHrHandColorLabel.Location = new System.Drawing.Point(10, 2 + clockWTextColorLabel.Top + Math.Max(clockWTextColorLabel.Height, btnClockWTextColor.Height));
            clockWHrHandColorLabel.Text = "洋時計時針";
            secClock.Controls.Add(clockWHrHandColorLabel);
            numClockWHrHandColorAlpha = new NumericUpDown();
            numClockWHrHandColorAlpha.Minimum = 0;
            numClockWHrHandColorAlpha.Maximum = 255;
            numClockWHrHandColorAlpha.TextAlign = HorizontalAlignment.Right;
            numClockWHrHandColorAlpha.AutoSize = true;
            numClockWHrHandColorAlpha.Location = new System.Drawing.Point(secClock.Width - 60, clockWHrHandColorLabel.Top);
            numClockWHrHandColorAlpha.Width = 50;
            numClockWHrHandColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.western.hourHandColorAlpha", 255), 0), 255).ToString();
            secClock.Controls.Add(numClockWHrHandColorAlpha);
            btnClockWHrHandColor = new Button();
            btnClockWHrHandColor.Location = new System.Drawing.Point(numClockWHrHandColorAlpha.Left - 42, clockWHrHandColorLabel.Top);
            btnClockWHrHandColor.Width = 40;
            btnClockWHrHandColor.Height = numClockWHrHandColorAlpha.Height;
            // The hour hand defaults to 0xaaaaaa, a middle gray: R, G and B are all 170.
            btnClockWHrHandColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.western.hourHandColor", 0xaaaaaa), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnClockWHrHandColor, "R:" + btnClockWHrHandColor.BackColor.R.ToString() + ", G:" + btnClockWHrHandColor.BackColor.G.ToString() + ", B:" + btnClockWHrHandColor.BackColor.B.ToString());
            secClock.Controls.Add(btnClockWHrHandColor);
            // ---- 洋時計・分針色
            Label clockWMinHandColorLabel = new Label();
            clockWMinHandColorLabel.AutoSize = true;
            clockWMinHandColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The minute hand row is placed from the hour hand row's top and the taller of its
            // label and swatch.
            clockWMinHandColorLabel.Location = new System.Drawing.Point(10, 2 + clockWHrHandColorLabel.Top + Math.Max(clockWHrHandColorLabel.Height, btnClockWHrHandColor.Height));
            clockWMinHandColorLabel.Text = "洋時計分針";
            secClock.Controls.Add(clockWMinHandColorLabel);
            numClockWMinHandColorAlpha = new NumericUpDown();
            numClockWMinHandColorAlpha.Minimum = 0;
            numClockWMinHandColorAlpha.Maximum = 255;
            numClockWMinHandColorAlpha.TextAlign = HorizontalAlignment.Right;
            numClockWMinHandColorAlpha.AutoSize = true;
            numClockWMinHandColorAlpha.Location = new System.Drawing.Point(secClock.Width - 60, clockWMinHandColorLabel.Top);
            numClockWMinHandColorAlpha.Width = 50;
            numClockWMinHandColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.western.minuteHandColorAlpha", 255), 0), 255).ToString();
            secClock.Controls.Add(numClockWMinHandColorAlpha);
            btnClockWMinHandColor = new Button();
            btnClockWMinHandColor.Location = new System.Drawing.Point(numClockWMinHandColorAlpha.Left - 42, clockWMinHandColorLabel.Top);
            btnClockWMinHandColor.Width = 40;
            btnClockWMinHandColor.Height = numClockWMinHandColorAlpha.Height;
            // The minute hand defaults to 0xcccccc: R, G and B are all 204.
            btnClockWMinHandColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.western.minuteHandColor", 0xcccccc), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnClockWMinHandColor, "R:" + btnClockWMinHandColor.BackColor.R.ToString() + ", G:" + btnClockWMinHandColor.BackColor.G.ToString() + ", B:" + btnClockWMinHandColor.BackColor.B.ToString());
            secClock.Controls.Add(btnClockWMinHandColor);
            // ---- 洋時計・秒針色
            Label clockWSecHandColorLabel = new Label();
            clockWSecHandColorLabel.AutoSize = true;
            clockWSecHandColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The second hand row is the last row of the clock group; the group's AutoSize height
            // ends below it.
            clockWSecHandColorLabel.Location = new System.Drawing.Point(10, 2 + clockWMinHandColorLabel.Top + Math.Max(clockWMinHandColorLabel.Height, btnClockWMinHandColor.Height));
            clockWSecHandColorLabel.Text = "洋時計秒針";
            secClock.Controls.Add(clockWSecHandColorLabel);
            numClockWSecHandColorAlpha = new NumericUpDown();
            numClockWSecHandColorAlpha.Minimum = 0;
            numClockWSecHandColorAlpha.Maximum = 255;
            numClockWSecHandColorAlpha.TextAlign = HorizontalAlignment.Right;
            numClockWSecHandColorAlpha.AutoSize = true;
            numClockWSecHandColorAlpha.Location = new System.Drawing.Point(secClock.Width - 60, clockWSecHandColorLabel.Top);
            numClockWSecHandColorAlpha.Width = 50;
            numClockWSecHandColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.western.secondHandColorAlpha", 255), 0), 255).ToString();
            secClock.Controls.Add(numClockWSecHandColorAlpha);
            btnClockWSecHandColor = new Button();
            btnClockWSecHandColor.Location = new System.Drawing.Point(numClockWSecHandColorAlpha.Left - 42, clockWSecHandColorLabel.Top);
            btnClockWSecHandColor.Width = 40;
            btnClockWSecHandColor.Height = numClockWSecHandColorAlpha.Height;
            // The second hand defaults to 0xeeeeee: R, G and B are all 238.
            btnClockWSecHandColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.western.secondHandColor", 0xeeeeee), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnClockWSecHandColor, "R:" + btnClockWSecHandColor.BackColor.R.ToString() + ", G:" + btnClockWSecHandColor.BackColor.G.ToString() + ", B:" + btnClockWSecHandColor.BackColor.B.ToString());
            secClock.Controls.Add(btnClockWSecHandColor);

            #endregion

            #endregion

            #region 配色 - 中央
            // 中央
            // カレンダー
            GroupBox secCalendar = new GroupBox();
            pageTableCenterPanel.Controls.Add(secCalendar);
            secCalendar.AutoSize = true;
            secCalendar.Location = new System.Drawing.Point(0, 0);
            secCalendar.Height = 1;
            // The calendar group fills the center column. It is the only group there, so it starts
            // at y=0 and nothing is stacked below it.
            secCalendar.Width = pageTableCenterPanel.Width;
            secCalendar.Text = "カレンダー";
            // ---- 文字色
            Label calendarTextColorLabel = new Label();
            calendarTextColorLabel.AutoSize = true;
            calendarTextColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            calendarTextColorLabel.Location = new System.Drawing.Point(10, 20);
            calendarTextColorLabel.Text = "文字";
            secCalendar.Controls.Add(calendarTextColorLabel);
            numCalendarTextColorAlpha = new NumericUpDown();
            numCalendarTextColorAlpha.Minimum = 0;
            numCalendarTextColorAlpha.Maximum = 255;
            numCalendarTextColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarTextColorAlpha.AutoSize = true;
            numCalendarTextColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, 20);
            numCalendarTextColorAlpha.Width = 50;
            // Calendar alphas come from calendar.*ColorAlpha keys, each clamped to 0..255.
            numCalendarTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.textColorAlpha", 255), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarTextColorAlpha);
            btnCalendarTextColor = new Button();
            btnCalendarTextColor.Location = new System.Drawing.Point(numCalendarTextColorAlpha.Left - 42, 20);
            btnCalendarTextColor.Width = 40;
            btnCalendarTextColor.Height = numCalendarTextColorAlpha.Height;
            btnCalendarTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.textColor", 0xffffff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarTextColor, "R:" + btnCalendarTextColor.BackColor.R.ToString() + ", G:" + btnCalendarTextColor.BackColor.G.ToString() + ", B:" + btnCalendarTextColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarTextColor);
            // ---- 日曜色
            Label calendarSundayColorLabel = new Label();
            calendarSundayColorLabel.AutoSize = true;
            calendarSundayColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The Sunday row is 2 px under the text row, by the same 22 + max rule used for every
            // second row.
            calendarSundayColorLabel.Location = new System.Drawing.Point(10, 22 + Math.Max(calendarTextColorLabel.Height, btnCalendarTextColor.Height));
            calendarSundayColorLabel.Text = "日曜";
            secCalendar.Controls.Add(calendarSundayColorLabel);
            numCalendarSundayColorAlpha = new NumericUpDown();
            numCalendarSundayColorAlpha.Minimum = 0;
            numCalendarSundayColorAlpha.Maximum = 255;
            numCalendarSundayColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarSundayColorAlpha.AutoSize = true;
            numCalendarSundayColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, calendarSundayColorLabel.Top);
            numCalendarSundayColorAlpha.Width = 50;
            numCalendarSundayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.sundayColorAlpha", 255), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarSundayColorAlpha);
            btnCalendarSundayColor = new Button();
            btnCalendarSundayColor.Location = new System.Drawing.Point(numCalendarSundayColorAlpha.Left - 42, calendarSundayColorLabel.Top);
            btnCalendarSundayColor.Width = 40;
            btnCalendarSundayColor.Height = numCalendarSundayColorAlpha.Height;
            // Sunday defaults to COLORREF 0x6666ff: R 255, G 102, B 102, so its tooltip reads
            // "R:255, G:102, B:102".
            btnCalendarSundayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.sundayColor", 0x6666ff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarSundayColor, "R:" + btnCalendarSundayColor.BackColor.R.ToString() + ", G:" + btnCalendarSundayColor.BackColor.G.ToString() + ", B:" + btnCalendarSundayColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarSundayColor);
            // ---- 土曜色
            Label calendarSaturdayColorLabel = new Label();
            calendarSaturdayColorLabel.AutoSize = true;
            calendarSaturdayColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // From here on, each calendar row is chained to the previous row's top.
            calendarSaturdayColorLabel.Location = new System.Drawing.Point(10, 2 + calendarSundayColorLabel.Top + Math.Max(calendarSundayColorLabel.Height, btnCalendarSundayColor.Height));
            calendarSaturdayColorLabel.Text = "土曜";
            secCalendar.Controls.Add(calendarSaturdayColorLabel);
            numCalendarSaturdayColorAlpha = new NumericUpDown();
            numCalendarSaturdayColorAlpha.Minimum = 0;
            numCalendarSaturdayColorAlpha.Maximum = 255;
            numCalendarSaturdayColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarSaturdayColorAlpha.AutoSize = true;
            numCalendarSaturdayColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, calendarSaturdayColorLabel.Top);
            numCalendarSaturdayColorAlpha.Width = 50;
            numCalendarSaturdayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.saturdayColorAlpha", 255), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarSaturdayColorAlpha);
            btnCalendarSaturdayColor = new Button();
            btnCalendarSaturdayColor.Location = new System.Drawing.Point(numCalendarSaturdayColorAlpha.Left - 42, calendarSaturdayColorLabel.Top);
            btnCalendarSaturdayColor.Width = 40;
            btnCalendarSaturdayColor.Height = numCalendarSaturdayColorAlpha.Height;
            // Saturday defaults to 0xff9966, which decodes to R 102, G 153, B 255 because the low
            // byte is red.
            btnCalendarSaturdayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.saturdayColor", 0xff9966), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarSaturdayColor, "R:" + btnCalendarSaturdayColor.BackColor.R.ToString() + ", G:" + btnCalendarSaturdayColor.BackColor.G.ToString() + ", B:" + btnCalendarSaturdayColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarSaturdayColor);
            // ---- 祝日色
            Label calendarHolidayColorLabel = new Label();
            calendarHolidayColorLabel.AutoSize = true;
            calendarHolidayColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The holiday row comes after Saturday.
            calendarHolidayColorLabel.Location = new System.Drawing.Point(10, 2 + calendarSaturdayColorLabel.Top + Math.Max(calendarSaturdayColorLabel.Height, btnCalendarSaturdayColor.Height));
            calendarHolidayColorLabel.Text = "祝日";
            secCalendar.Controls.Add(calendarHolidayColorLabel);
            numCalendarHolidayColorAlpha = new NumericUpDown();
            numCalendarHolidayColorAlpha.Minimum = 0;
            numCalendarHolidayColorAlpha.Maximum = 255;
            numCalendarHolidayColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarHolidayColorAlpha.AutoSize = true;
            numCalendarHolidayColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, calendarHolidayColorLabel.Top);
            numCalendarHolidayColorAlpha.Width = 50;
            numCalendarHolidayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.holidayColorAlpha", 255), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarHolidayColorAlpha);
            btnCalendarHolidayColor = new Button();
            btnCalendarHolidayColor.Location = new System.Drawing.Point(numCalendarHolidayColorAlpha.Left - 42, calendarHolidayColorLabel.Top);
            btnCalendarHolidayColor.Width = 40;
            btnCalendarHolidayColor.Height = numCalendarHolidayColorAlpha.Height;
            // The holiday default is the same value as the Sunday default.
            btnCalendarHolidayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.holidayColor", 0x6666ff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarHolidayColor, "R:" + btnCalendarHolidayColor.BackColor.R.ToString() + ", G:" + btnCalendarHolidayColor.BackColor.G.ToString() + ", B:" + btnCalendarHolidayColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarHolidayColor);
            // ---- 今日背景
            Label calendarTodayBackColorLabel = new Label();
            calendarTodayBackColorLabel.AutoSize = true;
            calendarTodayBackColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            calendarTodayBackColorLabel.Location = new System.Drawing.Point(10, 2 + calendarHolidayColorLabel.Top + Math.Max(calendarHolidayColorLabel.Height, btnCalendarHolidayColor.Height));
            calendarTodayBackColorLabel.Text = "今日";
            secCalendar.Controls.Add(calendarTodayBackColorLabel);
            numCalendarTodayBackColorAlpha = new NumericUpDown();
            numCalendarTodayBackColorAlpha.Minimum = 0;
            numCalendarTodayBackColorAlpha.Maximum = 255;
            numCalendarTodayBackColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarTodayBackColorAlpha.AutoSize = true;
            numCalendarTodayBackColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, calendarTodayBackColorLabel.Top);
            numCalendarTodayBackColorAlpha.Width = 50;
            // The today background alpha defaults to 0x33 (51 of 255), so without a stored value
            // the highlight is mostly transparent.
            numCalendarTodayBackColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.todayBackColorAlpha", 0x33), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarTodayBackColorAlpha);
            btnCalendarTodayBackColor = new Button();
            btnCalendarTodayBackColor.Location = new System.Drawing.Point(numCalendarTodayBackColorAlpha.Left - 42, calendarTodayBackColorLabel.Top);
            btnCalendarTodayBackColor.Width = 40;
            btnCalendarTodayBackColor.Height = numCalendarTodayBackColorAlpha.Height;
            // The today background RGB defaults to white; with the alpha of 51 above it draws as a
            // faint tint.
            btnCalendarTodayBackColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.todayBackColor", 0xffffff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarTodayBackColor, "R:" + btnCalendarTodayBackColor.BackColor.R.ToString() + ", G:" + btnCalendarTodayBackColor.BackColor.G.ToString() + ", B:" + btnCalendarTodayBackColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarTodayBackColor);
            // ---- 選択中背景
            Label calendarSelectedBackColorLabel = new Label();
            calendarSelectedBackColorLabel.AutoSize = true;
            calendarSelectedBackColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            calendarSelectedBackColorLabel.Location = new System.Drawing.Point(10, 2 + calendarTodayBackColorLabel.Top + Math.Max(calendarTodayBackColorLabel.Height, btnCalendarTodayBackColor.Height));
            calendarSelectedBackColorLabel.Text = "選択中";
            secCalendar.Controls.Add(calendarSelectedBackColorLabel);
            numCalendarSelectedBackColorAlpha = new NumericUpDown();
            numCalendarSelectedBackColorAlpha.Minimum = 0;
            numCalendarSelectedBackColorAlpha.Maximum = 255;
            numCalendarSelectedBackColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarSelectedBackColorAlpha.AutoSize = true;
            numCalendarSelectedBackColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, calendarSelectedBackColorLabel.Top);
            numCalendarSelectedBackColorAlpha.Width = 50;
            // The selected-day controls read keys named calendar.targetBackColor*, not "selected";
            // anything else that reads or writes these values must use the same key names.
            numCalendarSelectedBackColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.targetBackColorAlpha", 0x4c), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarSelectedBackColorAlpha);
            btnCalendarSelectedBackColor = new Button();
            btnCalendarSelectedBackColor.Location = new System.Drawing.Point(numCalendarSelectedBackColorAlpha.Left - 42, calendarSelectedBackColorLabel.Top);
            btnCalendarSelectedBackColor.Width = 40;
            btnCalendarSelectedBackColor.Height = numCalendarSelectedBackColorAlpha.Height;
            // The selected-day RGB defaults to 0xff9999: R 153, G 153, B 255.
            btnCalendarSelectedBackColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.targetBackColor", 0xff9999), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarSelectedBackColor, "R:" + btnCalendarSelectedBackColor.BackColor.R.ToString() + ", G:" + btnCalendarSelectedBackColor.BackColor.G.ToString() + ", B:" + btnCalendarSelectedBackColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarSelectedBackColor);
            // ---- 前後月文字
            Label calendarUCTextColorLabel = new Label();
            calendarUCTextColorLabel.AutoSize = true;
            calendarUCTextColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            calendarUCTextColorLabel.Location = new System.Drawing.Point(10, 2 + calendarSelectedBackColorLabel.Top + Math.Max(calendarSelectedBackColorLabel.Height, btnCalendarSelectedBackColor.Height));
            calendarUCTextColorLabel.Text = "前後月文字";
            secCalendar.Controls.Add(calendarUCTextColorLabel);
            numCalendarUCTextColorAlpha = new NumericUpDown();
            numCalendarUCTextColorAlpha.Minimum = 0;
            numCalendarUCTextColorAlpha.Maximum = 255;
            numCalendarUCTextColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarUCTextColorAlpha.AutoSize = true;
            numCalendarUCTextColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, calendarUCTextColorLabel.Top);
            numCalendarUCTextColorAlpha.Width = 50;
            // The adjacent-month (UC) text alpha defaults to 0x80 (128), half opacity, unlike the
            // 255 default of the current-month text.
            numCalendarUCTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.UCTextColorAlpha", 0x80), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarUCTextColorAlpha);
            btnCalendarUCTextColor = new Button();
            btnCalendarUCTextColor.Location = new System.Drawing.Point(numCalendarUCTextColorAlpha.Left - 42, calendarUCTextColorLabel.Top);
            btnCalendarUCTextColor.Width = 40;
            btnCalendarUCTextColor.Height = numCalendarUCTextColorAlpha.Height;
            // The UC text RGB defaults to white, the same as the current-month text; only the
            // alpha default differs.
            btnCalendarUCTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.UCTextColor", 0xffffff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarUCTextColor, "R:" + btnCalendarUCTextColor.BackColor.R.ToString() + ", G:" + btnCalendarUCTextColor.BackColor.G.ToString() + ", B:" + btnCalendarUCTextColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarUCTextColor);
            // ---- 前後月日曜
            Label calendarUCSundayColorLabel = new Label();
            calendarUCSundayColorLabel.AutoSize = true;
            calendarUCSundayColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The UC Sunday row chains off the UC text row.
            calendarUCSundayColorLabel.Location = new System.Drawing.Point(10, 2 + calendarUCTextColorLabel.Top + Math.Max(calendarUCTextColorLabel.Height, btnCalendarUCTextColor.Height));
            calendarUCSundayColorLabel.Text = "前後月日曜";
            secCalendar.Controls.Add(calendarUCSundayColorLabel);
            numCalendarUCSundayColorAlpha = new NumericUpDown();
            numCalendarUCSundayColorAlpha.Minimum = 0;
            numCalendarUCSundayColorAlpha.Maximum = 255;
            numCalendarUCSundayColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarUCSundayColorAlpha.AutoSize = true;
            numCalendarUCSundayColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, calendarUCSundayColorLabel.Top);
            numCalendarUCSundayColorAlpha.Width = 50;
            // Every UC alpha defaults to 0x80.
            numCalendarUCSundayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.UCSundayColorAlpha", 0x80), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarUCSundayColorAlpha);
            btnCalendarUCSundayColor = new Button();
            btnCalendarUCSundayColor.Location = new System.Drawing.Point(numCalendarUCSundayColorAlpha.Left - 42, calendarUCSundayColorLabel.Top);
            btnCalendarUCSundayColor.Width = 40;
            btnCalendarUCSundayColor.Height = numCalendarUCSundayColorAlpha.Height;
            // The UC Sunday RGB default matches the current-month Sunday default.
            btnCalendarUCSundayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.UCSundayColor", 0x6666ff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarUCSundayColor, "R:" + btnCalendarUCSundayColor.BackColor.R.ToString() + ", G:" + btnCalendarUCSundayColor.BackColor.G.ToString() + ", B:" + btnCalendarUCSundayColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarUCSundayColor);
            // ---- 前後月土曜
            Label calendarUCSaturdayColorLabel = new Label();
            calendarUCSaturdayColorLabel.AutoSize = true;
            calendarUCSaturdayColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            calendarUCSaturdayColorLabel.Location = new System.Drawing.Point(10, 2 + calendarUCSundayColorLabel.Top + Math.Max(calendarUCSundayColorLabel.Height, btnCalendarUCSundayColor.Height));
            calendarUCSaturdayColorLabel.Text = "前後月土曜";
            secCalendar.Controls.Add(calendarUCSaturdayColorLabel);
            numCalendarUCSaturdayColorAlpha = new NumericUpDown();
            numCalendarUCSaturdayColorAlpha.Minimum = 0;
            numCalendarUCSaturdayColorAlpha.Maximum = 255;
            numCalendarUCSaturdayColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarUCSaturdayColorAlpha.AutoSize = true;
            numCalendarUCSaturdayColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, calendarUCSaturdayColorLabel.Top);
            numCalendarUCSaturdayColorAlpha.Width = 50;
            // The UC Saturday alpha uses its own key, so it can be set apart from the
            // current-month Saturday alpha.
            numCalendarUCSaturdayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.UCSaturdayColorAlpha", 0x80), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarUCSaturdayColorAlpha);
            btnCalendarUCSaturdayColor = new Button();
            btnCalendarUCSaturdayColor.Location = new System.Drawing.Point(numCalendarUCSaturdayColorAlpha.Left - 42, calendarUCSaturdayColorLabel.Top);
            btnCalendarUCSaturdayColor.Width = 40;
            btnCalendarUCSaturdayColor.Height = numCalendarUCSaturdayColorAlpha.Height;
            // The UC Saturday RGB default matches the current-month Saturday default.
            btnCalendarUCSaturdayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.UCSaturdayColor", 0xff9966), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarUCSaturdayColor, "R:" + btnCalendarUCSaturdayColor.BackColor.R.ToString() + ", G:" + btnCalendarUCSaturdayColor.BackColor.G.ToString() + ", B:" + btnCalendarUCSaturdayColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarUCSaturdayColor);
            // ---- 前後月祝日
            Label calendarUCHolidayColorLabel = new Label();
            calendarUCHolidayColorLabel.AutoSize = true;
            calendarUCHolidayColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The UC holiday row is the last calendar row; the group's AutoSize height ends below
            // it.
            calendarUCHolidayColorLabel.Location = new System.Drawing.Point(10, 2 + calendarUCSaturdayColorLabel.Top + Math.Max(calendarUCSaturdayColorLabel.Height, btnCalendarUCSaturdayColor.Height));
            calendarUCHolidayColorLabel.Text = "前後月祝日";
            secCalendar.Controls.Add(calendarUCHolidayColorLabel);
            numCalendarUCHolidayColorAlpha = new NumericUpDown();
            numCalendarUCHolidayColorAlpha.Minimum = 0;
            numCalendarUCHolidayColorAlpha.Maximum = 255;
            numCalendarUCHolidayColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCalendarUCHolidayColorAlpha.AutoSize = true;
            numCalendarUCHolidayColorAlpha.Location = new System.Drawing.Point(secCalendar.Width - 60, calendarUCHolidayColorLabel.Top);
            numCalendarUCHolidayColorAlpha.Width = 50;
            // Same 0x80 default as the other UC alphas.
            numCalendarUCHolidayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.UCHolidayColorAlpha", 0x80), 0), 255).ToString();
            secCalendar.Controls.Add(numCalendarUCHolidayColorAlpha);
            btnCalendarUCHolidayColor = new Button();
            btnCalendarUCHolidayColor.Location = new System.Drawing.Point(numCalendarUCHolidayColorAlpha.Left - 42, calendarUCHolidayColorLabel.Top);
            btnCalendarUCHolidayColor.Width = 40;
            btnCalendarUCHolidayColor.Height = numCalendarUCHolidayColorAlpha.Height;
            // The UC holiday RGB default matches the current-month holiday default.
            btnCalendarUCHolidayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.UCHolidayColor", 0x6666ff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCalendarUCHolidayColor, "R:" + btnCalendarUCHolidayColor.BackColor.R.ToString() + ", G:" + btnCalendarUCHolidayColor.BackColor.G.ToString() + ", B:" + btnCalendarUCHolidayColor.BackColor.B.ToString());
            secCalendar.Controls.Add(btnCalendarUCHolidayColor);
            #endregion

            #region 配色 - 右側
            // 右側
            // キャプション
            GroupBox secCaption = new GroupBox();
            // The caption group is first in the right column, at y=0, with a single text-color
            // row.
            pageTableRightPanel.Controls.Add(secCaption);
            secCaption.AutoSize = true;
            secCaption.Location = new System.Drawing.Point(0, 0);
            secCaption.Height = 1;
            secCaption.Width = pageTableRightPanel.Width;
            secCaption.Text = "キャプション";
            // ---- 文字色
            Label captionTextColorLabel = new Label();
            captionTextColorLabel.AutoSize = true;
            captionTextColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            captionTextColorLabel.Location = new System.Drawing.Point(10, 20);
            captionTextColorLabel.Text = "文字";
            secCaption.Controls.Add(captionTextColorLabel);
            numCaptionTextColorAlpha = new NumericUpDown();
            numCaptionTextColorAlpha.Minimum = 0;
            numCaptionTextColorAlpha.Maximum = 255;
            numCaptionTextColorAlpha.TextAlign = HorizontalAlignment.Right;
            numCaptionTextColorAlpha.AutoSize = true;
            numCaptionTextColorAlpha.Location = new System.Drawing.Point(secCaption.Width - 60, 20);
            numCaptionTextColorAlpha.Width = 50;
            // Caption text alpha defaults to 255.
            numCaptionTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("caption.textColorAlpha", 255), 0), 255).ToString();
            secCaption.Controls.Add(numCaptionTextColorAlpha);
            btnCaptionTextColor = new Button();
            btnCaptionTextColor.Location = new System.Drawing.Point(numCaptionTextColorAlpha.Left - 42, 20);
            btnCaptionTextColor.Width = 40;
            btnCaptionTextColor.Height = numCaptionTextColorAlpha.Height;
            // Caption text defaults to white.
            btnCaptionTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("caption.textColor", 0xffffff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnCaptionTextColor, "R:" + btnCaptionTextColor.BackColor.R.ToString() + ", G:" + btnCaptionTextColor.BackColor.G.ToString() + ", B:" + btnCaptionTextColor.BackColor.B.ToString());
            secCaption.Controls.Add(btnCaptionTextColor);

            // 日付詳細
            GroupBox secDetails = new GroupBox();
            pageTableRightPanel.Controls.Add(secDetails);
            secDetails.AutoSize = true;
            // The details group starts 5 px below the caption group, using that group's top plus
            // its height after AutoSize.
            secDetails.Location = new System.Drawing.Point(0, 5 + secCaption.Top + secCaption.Height);
            secDetails.Height = 1;
            secDetails.Width = pageTableRightPanel.Width;
            secDetails.Text = "日付詳細";
            // ---- 文字色
            Label detailsTextColorLabel = new Label();
            detailsTextColorLabel.AutoSize = true;
            detailsTextColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            detailsTextColorLabel.Location = new System.Drawing.Point(10, 20);
            detailsTextColorLabel.Text = "文字";
            secDetails.Controls.Add(detailsTextColorLabel);
            numDetailsTextColorAlpha = new NumericUpDown();
            numDetailsTextColorAlpha.Minimum = 0;
            numDetailsTextColorAlpha.Maximum = 255;
            numDetailsTextColorAlpha.TextAlign = HorizontalAlignment.Right;
            numDetailsTextColorAlpha.AutoSize = true;
            numDetailsTextColorAlpha.Location = new System.Drawing.Point(secDetails.Width - 60, 20);
            numDetailsTextColorAlpha.Width = 50;
            numDetailsTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("details.textColorAlpha", 255), 0), 255).ToString();
            secDetails.Controls.Add(numDetailsTextColorAlpha);
            btnDetailsTextColor = new Button();
            btnDetailsTextColor.Location = new System.Drawing.Point(numDetailsTextColorAlpha.Left - 42, 20);
            btnDetailsTextColor.Width = 40;
            btnDetailsTextColor.Height = numDetailsTextColorAlpha.Height;
            btnDetailsTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("details.textColor", 0xffffff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnDetailsTextColor, "R:" + btnDetailsTextColor.BackColor.R.ToString() + ", G:" + btnDetailsTextColor.BackColor.G.ToString() + ", B:" + btnDetailsTextColor.BackColor.B.ToString());
            secDetails.Controls.Add(btnDetailsTextColor);
            // ---- 祝日色
            Label detailsHolidayColorLabel = new Label();
            detailsHolidayColorLabel.AutoSize = true;
            detailsHolidayColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The holiday row uses the usual 22 + max rule, 2 px under the text row.
            detailsHolidayColorLabel.Location = new System.Drawing.Point(10, 22 + Math.Max(detailsTextColorLabel.Height, btnDetailsTextColor.Height));
            detailsHolidayColorLabel.Text = "祝日";
            secDetails.Controls.Add(detailsHolidayColorLabel);
            numDetailsHolidayColorAlpha = new NumericUpDown();
            numDetailsHolidayColorAlpha.Minimum = 0;
            numDetailsHolidayColorAlpha.Maximum = 255;
            numDetailsHolidayColorAlpha.TextAlign = HorizontalAlignment.Right;
            numDetailsHolidayColorAlpha.AutoSize = true;
            numDetailsHolidayColorAlpha.Location = new System.Drawing.Point(secDetails.Width - 60, detailsHolidayColorLabel.Top);
            numDetailsHolidayColorAlpha.Width = 50;
            numDetailsHolidayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("details.holidayColorAlpha", 255), 0), 255).ToString();
            secDetails.Controls.Add(numDetailsHolidayColorAlpha);
            btnDetailsHolidayColor = new Button();
            btnDetailsHolidayColor.Location = new System.Drawing.Point(numDetailsHolidayColorAlpha.Left - 42, detailsHolidayColorLabel.Top);
            btnDetailsHolidayColor.Width = 40;
            btnDetailsHolidayColor.Height = numDetailsHolidayColorAlpha.Height;
            // The details holiday color shares the calendar holiday's default.
            btnDetailsHolidayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("details.holidayColor", 0x6666ff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnDetailsHolidayColor, "R:" + btnDetailsHolidayColor.BackColor.R.ToString() + ", G:" + btnDetailsHolidayColor.BackColor.G.ToString() + ", B:" + btnDetailsHolidayColor.BackColor.B.ToString());
            secDetails.Controls.Add(btnDetailsHolidayColor);
            // ---- 大安色
            Label detailsTaianColorLabel = new Label();
            detailsTaianColorLabel.AutoSize = true;
            detailsTaianColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The third details row chains off the holiday row's top.
            detailsTaianColorLabel.Location = new System.Drawing.Point(10, 2 + detailsHolidayColorLabel.Top + Math.Max(detailsHolidayColorLabel.Height, btnDetailsHolidayColor.Height));
            detailsTaianColorLabel.Text = "大安";
            secDetails.Controls.Add(detailsTaianColorLabel);
            numDetailsTaianColorAlpha = new NumericUpDown();
            numDetailsTaianColorAlpha.Minimum = 0;
            numDetailsTaianColorAlpha.Maximum = 255;
            numDetailsTaianColorAlpha.TextAlign = HorizontalAlignment.Right;
            numDetailsTaianColorAlpha.AutoSize = true;
            numDetailsTaianColorAlpha.Location = new System.Drawing.Point(secDetails.Width - 60, detailsTaianColorLabel.Top);
            numDetailsTaianColorAlpha.Width = 50;
            numDetailsTaianColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("details.taianColorAlpha", 255), 0), 255).ToString();
            secDetails.Controls.Add(numDetailsTaianColorAlpha);
            btnDetailsTaianColor = new Button();
            btnDetailsTaianColor.Location = new System.Drawing.Point(numDetailsTaianColorAlpha.Left - 42, detailsTaianColorLabel.Top);
            btnDetailsTaianColor.Width = 40;
            btnDetailsTaianColor.Height = numDetailsTaianColorAlpha.Height;
            // Uses the keys details.taianColor and details.taianColorAlpha.
            btnDetailsTaianColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("details.taianColor", 0x6666ff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnDetailsTaianColor, "R:" + btnDetailsTaianColor.BackColor.R.ToString() + ", G:" + btnDetailsTaianColor.BackColor.G.ToString() + ", B:" + btnDetailsTaianColor.BackColor.B.ToString());
            secDetails.Controls.Add(btnDetailsTaianColor);

            // 月相
            GroupBox secMoon = new GroupBox();
            pageTableRightPanel.Controls.Add(secMoon);
            secMoon.AutoSize = true;
            // The moon group stacks 5 px below the details group in the same way.
            secMoon.Location = new System.Drawing.Point(0, 5 + secDetails.Top + secDetails.Height);
            secMoon.Height = 1;
            secMoon.Width = pageTableRightPanel.Width;
            secMoon.Text = "月相";
            // ---- 文字色
            Label moonTextColorLabel = new Label();
            moonTextColorLabel.AutoSize = true;
            moonTextColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            moonTextColorLabel.Location = new System.Drawing.Point(10, 20);
            moonTextColorLabel.Text = "文字";
            secMoon.Controls.Add(moonTextColorLabel);
            numMoonTextColorAlpha = new NumericUpDown();
            numMoonTextColorAlpha.Minimum = 0;
            numMoonTextColorAlpha.Maximum = 255;
            numMoonTextColorAlpha.TextAlign = HorizontalAlignment.Right;
            numMoonTextColorAlpha.AutoSize = true;
            numMoonTextColorAlpha.Location = new System.Drawing.Point(secMoon.Width - 60, 20);
            numMoonTextColorAlpha.Width = 50;
            // Moon text alpha defaults to 255.
            numMoonTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("moon.textColorAlpha", 255), 0), 255).ToString();
            secMoon.Controls.Add(numMoonTextColorAlpha);
            btnMoonTextColor = new Button();
            btnMoonTextColor.Location = new System.Drawing.Point(numMoonTextColorAlpha.Left - 42, 20);
            btnMoonTextColor.Width = 40;
            btnMoonTextColor.Height = numMoonTextColorAlpha.Height;
            btnMoonTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("moon.textColor", 0xffffff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnMoonTextColor, "R:" + btnMoonTextColor.BackColor.R.ToString() + ", G:" + btnMoonTextColor.BackColor.G.ToString() + ", B:" + btnMoonTextColor.BackColor.B.ToString());
            secMoon.Controls.Add(btnMoonTextColor);
            // ---- 明部色
            Label moonLightColorLabel = new Label();
            moonLightColorLabel.AutoSize = true;
            moonLightColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The light-part row sits 2 px below the moon text row.
            moonLightColorLabel.Location = new System.Drawing.Point(10, 22 + Math.Max(moonTextColorLabel.Height, btnMoonTextColor.Height));
            moonLightColorLabel.Text = "明部";
            secMoon.Controls.Add(moonLightColorLabel);
            numMoonLightColorAlpha = new NumericUpDown();
            numMoonLightColorAlpha.Minimum = 0;
            numMoonLightColorAlpha.Maximum = 255;
            numMoonLightColorAlpha.TextAlign = HorizontalAlignment.Right;
            numMoonLightColorAlpha.AutoSize = true;
            numMoonLightColorAlpha.Location = new System.Drawing.Point(secMoon.Width - 60, moonLightColorLabel.Top);
            numMoonLightColorAlpha.Width = 50;
            // The stored light alpha is written before the handler below is attached, so this
            // first value does not trigger changeMoonColorAlpha.
            numMoonLightColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("moon.lightColorAlpha", 255), 0), 255).ToString();
            // From now on, edits to the light-part alpha run changeMoonColorAlpha.
            numMoonLightColorAlpha.TextChanged += changeMoonColorAlpha;
            secMoon.Controls.Add(numMoonLightColorAlpha);
            btnMoonLightColor = new Button();
            btnMoonLightColor.Location = new System.Drawing.Point(numMoonLightColorAlpha.Left - 42, moonLightColorLabel.Top);
            btnMoonLightColor.Width = 40;
            btnMoonLightColor.Height = numMoonLightColorAlpha.Height;
            // The light part defaults to COLORREF 0x00ccff: R 255, G 204, B 0.
            btnMoonLightColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("moon.lightColor", 0x00ccff), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnMoonLightColor, "R:" + btnMoonLightColor.BackColor.R.ToString() + ", G:" + btnMoonLightColor.BackColor.G.ToString() + ", B:" + btnMoonLightColor.BackColor.B.ToString());
            secMoon.Controls.Add(btnMoonLightColor);
            // ---- 暗部色
            Label moonShadowColorLabel = new Label();
            moonShadowColorLabel.AutoSize = true;
            moonShadowColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            moonShadowColorLabel.Location = new System.Drawing.Point(10, 2 + moonLightColorLabel.Top + Math.Max(moonLightColorLabel.Height, btnMoonLightColor.Height));
            moonShadowColorLabel.Text = "暗部";
            secMoon.Controls.Add(moonShadowColorLabel);
            numMoonShadowColorAlpha = new NumericUpDown();
            numMoonShadowColorAlpha.Minimum = 0;
            numMoonShadowColorAlpha.Maximum = 255;
            numMoonShadowColorAlpha.TextAlign = HorizontalAlignment.Right;
            numMoonShadowColorAlpha.AutoSize = true;
            numMoonShadowColorAlpha.Location = new System.Drawing.Point(secMoon.Width - 60, moonShadowColorLabel.Top);
            numMoonShadowColorAlpha.Width = 50;
            // This spinner starts from the same stored key as the light-part alpha,
            // moon.lightColorAlpha, so both show the same number when the dialog opens.
            numMoonShadowColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("moon.lightColorAlpha", 255), 0), 255).ToString();
            // Disabled, so the shadow alpha cannot be edited directly.
            numMoonShadowColorAlpha.Enabled = false;
            secMoon.Controls.Add(numMoonShadowColorAlpha);
            btnMoonShadowColor = new Button();
            btnMoonShadowColor.Location = new System.Drawing.Point(numMoonShadowColorAlpha.Left - 42, moonShadowColorLabel.Top);
            btnMoonShadowColor.Width = 40;
            btnMoonShadowColor.Height = numMoonShadowColorAlpha.Height;
            // The shadow defaults to 0x333333, a dark gray with R, G and B all 51.
            btnMoonShadowColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("moon.shadowColor", 0x333333), 0x000000), 0xffffff));
            tooltip.SetToolTip(btnMoonShadowColor, "R:" + btnMoonShadowColor.BackColor.R.ToString() + ", G:" + btnMoonShadowColor.BackColor.G.ToString() + ", B:" + btnMoonShadowColor.BackColor.B.ToString());
            secMoon.Controls.Add(btnMoonShadowColor);

            #endregion

            // 色選択ボタンのイベント作成
            foreach (Button control in new Button[] {
                btnWindowBackColor, btnWindowBorderColor, btnCaptionTextColor,
                btnCalendarTextColor, btnCalendarSundayColor, btnCalendarSaturdayColor, btnCalendarHolidayColor, btnCalendarTodayBackColor, btnCalendarSelectedBackColor,
                btnCalendarUCTextColor, btnCalendarUCSundayColor, btnCalendarUCSaturdayColor, btnCalendarUCHolidayColor,
                btnClockBackColor, btnClockBorderColor, btnClockJTextColor, btnClockJPointerColor, btnClockWTextColor, btnClockWHrHandColor, btnClockWMinHandColor, btnClockWSecHandColor,
                btnDetailsTextColor, btnDetailsHolidayColor, btnDetailsTaianColor, 
                btnMoonTextColor, btnMoonLightColor, btnMoonShadowColor
            }) {
                // The array lists all 27 color swatches created above (window 2, caption 1,
                // calendar 10, clock 8, details 3, moon 3), and each gets clickColorSelectButton.
                // A new swatch must be added to this list to respond to clicks.
                control.Click += clickColorSelectButton;
            }

            // 一括設定
            GroupBox groupPackage = new GroupBox();
            // The theme group goes in row 1, column 1, and spans columns 1 and 2, under the center
            // and right panels; the left panel already covers row 1 of column 0.
            pageTablePanel.Controls.Add(groupPackage, 1, 1);
            pageTablePanel.SetColumnSpan(groupPackage, 2);
            groupPackage.AutoSize = true;
            // A height of 1 with AutoSize again lets the group grow only as much as its one row
            // needs.
            groupPackage.Height = 1;
            // Anchored left, right and top, the group stretches across both spanned columns
            // instead of keeping a fixed width.
            groupPackage.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            groupPackage.Text = "一括設定";
            // -- テーマ
            Label labelPackage = new Label();
            labelPackage.AutoSize = true;
            labelPackage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labelPackage.Location = new Point(10, 20);
            labelPackage.Text = "テーマ";
            groupPackage.Controls.Add(labelPackage);
            comboPackage = new ComboBox();
            // The combo's x offset is computed from secLocationNameLabel, the name label on the
            // region page, rather than from this group's own label.
            comboPackage.Location = new System.Drawing.Point(20 + secLocationNameLabel.Width, 20);
            comboPackage.AutoSize = false;
            comboPackage.Width = 160;
            comboPackage.DropDownStyle = ComboBoxStyle.DropDownList;
            comboPackage.Items.Clear();
            // `packages` must not be null; AddRange on a null array throws.
            comboPackage.Items.AddRange(packages);
            // One extra entry is appended after the packages, so index packages.Length always
            // selects it rather than a package.
            comboPackage.Items.Add("その他...");
            // No SelectedIndex is set here, so changeComboPackage does not run during construction
            // from this method.
            comboPackage.SelectedIndexChanged += changeComboPackage;
            groupPackage.Controls.Add(comboPackage);
            Button buttonPackageSet = new Button();
            buttonPackageSet.AutoSize = true;
            buttonPackageSet.Location = new Point(comboPackage.Left + comboPackage.Width, 20);
            // With AutoSize on, the GrowOnly default widens the button from width 1 to just fit
            // its caption; it sits right after the combo box.
            buttonPackageSet.Width = 1;
            buttonPackageSet.Text = "決定";
            buttonPackageSet.Click += clickSetPackageButton;
            groupPackage.Controls.Add(buttonPackageSet);
            // The export button opens clickExportPackageButton.
            Button buttonPackageExport = new Button();
            buttonPackageExport.AutoSize = true;
            buttonPackageExport.Width = 1;
            buttonPackageExport.Text = "保存...";
            buttonPackageExport.Click += clickExportPackageButton;
            groupPackage.Controls.Add(buttonPackageExport);
            // The position is set after the button is added and auto-sized, because it needs the
            // final Width: it is right-aligned 5 px from the group's right edge at the group's
            // current width.
            buttonPackageExport.Location = new Point(groupPackage.Width - buttonPackageExport.Width - 5, 20);

            #endregion

            #region その他スタイル設定

            // ページ
            TableLayoutPanel pageTable2Panel = new TableLayoutPanel();
            // The other-style page is a single row split into two 50% columns.
            pageOtherStyle.Controls.Add(pageTable2Panel);
            pageTable2Panel.RowCount = 1;
            pageTable2Panel.ColumnCount = 2;
            pageTable2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            pageTable2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            pageTable2Panel.Dock = DockStyle.Fill;

            // 左側
            Panel pageTable2LeftPanel = new Panel();
            // The left column holds the window and clock groups, stacked.
            pageTable2Panel.Controls.Add(pageTable2LeftPanel, 0, 0);
            pageTable2LeftPanel.AutoSize = true;
            pageTable2LeftPanel.Dock = DockStyle.Fill;
            // 右側
            Panel pageTable2RightPanel = new Panel();
            pageTable2Panel.Controls.Add(pageTable2RightPanel, 1, 0);
            pageTable2RightPanel.AutoSize = true;
            pageTable2RightPanel.Dock = DockStyle.Fill;

            #region その他 - 左側

            #region その他 - ウィンドウ
            // ウィンドウ
            GroupBox secWindow2 = new GroupBox();
            secWindow2.AutoSize = true;
            secWindow2.Location = new System.Drawing.Point(0, 0);
            secWindow2.Height = 1;
            secWindow2.Width = pageTable2LeftPanel.Width;
            secWindow2.Text = "ウィンドウ";
            // Unlike the color page, the group gets its width from the left panel before it is
            // added; the panel is already docked into the page grid at this point.
            pageTable2LeftPanel.Controls.Add(secWindow2);
            // ---- 枠線の幅
            Label windowBorderWidthLabel = new Label();
            windowBorderWidthLabel.AutoSize = true;
            windowBorderWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            windowBorderWidthLabel.Location = new System.Drawing.Point(10, 20);
            windowBorderWidthLabel.Text = "枠線の幅";
            secWindow2.Controls.Add(windowBorderWidthLabel);
            numWindowBorderWidth = new NumericUpDown();
            numWindowBorderWidth.Minimum = 0;
            numWindowBorderWidth.Maximum = 16;
            numWindowBorderWidth.TextAlign = HorizontalAlignment.Right;
            numWindowBorderWidth.AutoSize = true;
            // The border width spinner is 40 px wide at width - 50, which keeps the same 10 px
            // right margin as the 50 px spinners placed at width - 60.
            numWindowBorderWidth.Location = new System.Drawing.Point(secWindow2.Width - 50, windowBorderWidthLabel.Top);
            numWindowBorderWidth.Width = 40;
            // Border width is clamped to 0..16, so 0 is allowed here; it defaults to 1.
            numWindowBorderWidth.Text = Math.Min(Math.Max(settings.getIntData("window.borderWidth", 1), 0), 16).ToString();
            secWindow2.Controls.Add(numWindowBorderWidth);
            // ---- 角丸の半径
            Label windowBorderRadiusLabel = new Label();
            windowBorderRadiusLabel.AutoSize = true;
            windowBorderRadiusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            windowBorderRadiusLabel.Location = new System.Drawing.Point(10, 22 + Math.Max(windowBorderWidthLabel.Height, numWindowBorderWidth.Height));
            windowBorderRadiusLabel.Text = "角丸の半径";
            secWindow2.Controls.Add(windowBorderRadiusLabel);
            numWindowBorderRadius = new NumericUpDown();
            numWindowBorderRadius.Minimum = 0;
            numWindowBorderRadius.Maximum = 16;
            numWindowBorderRadius.TextAlign = HorizontalAlignment.Right;
            numWindowBorderRadius.AutoSize = true;
            numWindowBorderRadius.Location = new System.Drawing.Point(secWindow2.Width - 50, windowBorderRadiusLabel.Top);
            numWindowBorderRadius.Width = 40;
            // The corner radius uses the same 0..16 range and defaults to 4.
            numWindowBorderRadius.Text = Math.Min(Math.Max(settings.getIntData("window.borderRadius", 4), 0), 16).ToString();
            secWindow2.Controls.Add(numWindowBorderRadius);
            // ---- 不透明度
            Label windowOpacityLabel = new Label();
            windowOpacityLabel.AutoSize = true;
            windowOpacityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            windowOpacityLabel.Location = new System.Drawing.Point(10, 2 + windowBorderRadiusLabel.Top + Math.Max(windowBorderRadiusLabel.Height, numWindowBorderRadius.Height));
            windowOpacityLabel.Text = "不透明度";
            secWindow2.Controls.Add(windowOpacityLabel);
            numWindowOpacity = new NumericUpDown();
            numWindowOpacity.Minimum = 0;
            numWindowOpacity.Maximum = 100;
            numWindowOpacity.TextAlign = HorizontalAlignment.Right;
            numWindowOpacity.AutoSize = true;
            numWindowOpacity.Location = new System.Drawing.Point(secWindow2.Width - 60, windowOpacityLabel.Top);
            numWindowOpacity.Width = 50;
            // Opacity is a 0 to 100 value that defaults to 100. A stored 150 shows as 100 and a
            // stored -5 shows as 0.
            numWindowOpacity.Text = Math.Min(Math.Max(settings.getIntData("window.opacity", 100), 0), 100).ToString();
            secWindow2.Controls.Add(numWindowOpacity);
            // ---- フォント描画
            Label windowFontRenderingLabel = new Label();
            windowFontRenderingLabel.AutoSize = true;
            windowFontRenderingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The font-rendering row is placed 2 px under the opacity spinner.
            windowFontRenderingLabel.Location = new System.Drawing.Point(10, 2 + numWindowOpacity.Top + numWindowOpacity.Height);
            windowFontRenderingLabel.Text = "フォント描画";
            secWindow2.Controls.Add(windowFontRenderingLabel);
            comboWindowFontRendering = new ComboBox();
            comboWindowFontRendering.Width = secWindow2.Width - 45 - windowFontRenderingLabel.Width;
            // The combo box starts 35 px past the label's width and ends 10 px before the group's
            // edge. With a 250 px group and a 70 px label: x = 105, width = 250 - 45 - 70 = 135,
            // so it ends at 240.
            comboWindowFontRendering.Location = new System.Drawing.Point(windowFontRenderingLabel.Width + 35, windowFontRenderingLabel.Top);
            comboWindowFontRendering.AutoSize = false;
            comboWindowFontRendering.DropDownStyle = ComboBoxStyle.DropDownList;
            comboWindowFontRendering.Items.Clear();
            // Five rendering modes, so valid indexes are 0 to 4.
            comboWindowFontRendering.Items.AddRange(new string[] { "2階調", "2階調（ヒンティング）", "アンチエイリアス", "アンチエイリアス（ヒンティング）", "ClearType" });
            // The clamp to 0..4 keeps SelectedIndex inside the item range; a missing key gives
            // index 2, the third entry.
            comboWindowFontRendering.SelectedIndex = Math.Min(Math.Max(settings.getIntData("window.fontRendering", 2), 0), 4);
            secWindow2.Controls.Add(comboWindowFontRendering);
            #endregion

            #region その他 - 時計
            // 時計
            GroupBox secClock2 = new GroupBox();
            secClock2.AutoSize = true;
            // The clock group sits 5 px below the window group; secWindow2 is at y=0, so its
            // height marks its bottom.
            secClock2.Location = new System.Drawing.Point(0, 5 + secWindow2.Height);
            secClock2.Height = 1;
            secClock2.Width = pageTable2LeftPanel.Width;
            secClock2.Text = "時計";
            pageTable2LeftPanel.Controls.Add(secClock2);
            // ---- 枠線の幅
            Label clockBorderWidthLabel = new Label();
            clockBorderWidthLabel.AutoSize = true;
            clockBorderWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            clockBorderWidthLabel.Location = new System.Drawing.Point(10, 20);
            clockBorderWidthLabel.Text = "枠線の幅";
            secClock2.Controls.Add(clockBorderWidthLabel);
            numClockBorderWidth = new NumericUpDown();
            numClockBorderWidth.Minimum = 0;
            numClockBorderWidth.Maximum = 16;
            numClockBorderWidth.TextAlign = HorizontalAlignment.Right;
            numClockBorderWidth.AutoSize = true;
            numClockBorderWidth.Location = new System.Drawing.Point(secClock2.Width - 60, clockBorderWidthLabel.Top);
            numClockBorderWidth.Width = 50;
            // The clock border width has the same 0..16 range and default of 1 as the window
            // border.
            numClockBorderWidth.Text = Math.Min(Math.Max(settings.getIntData("clock.borderWidth", 1), 0), 16).ToString();
            secClock2.Controls.Add(numClockBorderWidth);
            // ---- 和時計フォント
            Label clockJFontLabel = new Label();
            clockJFontLabel.AutoSize = true;
            clockJFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            clockJFontLabel.Location = new System.Drawing.Point(10, 22 + Math.Max(clockBorderWidthLabel.Height, numClockBorderWidth.Height));
            clockJFontLabel.Text = "和時計フォント";
            secClock2.Controls.Add(clockJFontLabel);
            // The size is clamped to 1..72 points and the style to 0..3, which covers only
            // Regular, Bold, Italic and Bold|Italic and excludes Underline and Strikeout. Style 1
            // is Bold.
            Font clockJFont = new Font(settings.getStringData("clock.japanese.fontFamily", "MS PMincho"), Math.Min(Math.Max(settings.getIntData("clock.japanese.fontSize", 14), 1), 72), (FontStyle)Math.Min(Math.Max(settings.getIntData("clock.japanese.fontStyle", 1), 0), 3));
            btnClockJFont = new Button();
            btnClockJFont.AutoSize = false;
            // Font buttons are 130 px wide at width - 140, keeping a 10 px right margin; AutoSize
            // is off, so they do not grow to fit large fonts.
            btnClockJFont.Location = new System.Drawing.Point(secClock2.Width - 140, clockJFontLabel.Top);
            btnClockJFont.Width = 130;
            btnClockJFont.Font = clockJFont;
            // The button draws its own caption in the chosen font. Font.Name gives the family the
            // Font actually resolved to, which can differ from the stored name if that family is
            // not available.
            btnClockJFont.Text = clockJFont.Name;
            secClock2.Controls.Add(btnClockJFont);
            // ---- 和時計針の幅
            Label clockJPointerWidthLabel = new Label();
            clockJPointerWidthLabel.AutoSize = true;
            clockJPointerWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The next row is spaced from the font button's height, since that button can be
            // taller than the label.
            clockJPointerWidthLabel.Location = new System.Drawing.Point(10, 2 + clockJFontLabel.Top + Math.Max(clockJFontLabel.Height, btnClockJFont.Height));
            clockJPointerWidthLabel.Text = "和時計針の幅";
            secClock2.Controls.Add(clockJPointerWidthLabel);
            numClockJPointerWidth = new NumericUpDown();
            // Japanese pointer width and height have a minimum of 1 and are clamped to 1..32, so a
            // stored 0 shows as 1.
            numClockJPointerWidth.Minimum = 1;
            numClockJPointerWidth.Maximum = 32;
            numClockJPointerWidth.TextAlign = HorizontalAlignment.Right;
            numClockJPointerWidth.AutoSize = true;
            numClockJPointerWidth.Location = new System.Drawing.Point(secClock2.Width - 60, clockJPointerWidthLabel.Top);
            numClockJPointerWidth.Width = 50;
            // The pointer width defaults to 10.
            numClockJPointerWidth.Text = Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerWidth", 10), 1), 32).ToString();
            secClock2.Controls.Add(numClockJPointerWidth);
            // ---- 和時計針の高さ
            Label clockJPointerHeightLabel = new Label();
            clockJPointerHeightLabel.AutoSize = true;
            clockJPointerHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            clockJPointerHeightLabel.Location = new System.Drawing.Point(10, 2 + clockJPointerWidthLabel.Top + Math.Max(clockJPointerWidthLabel.Height, numClockJPointerWidth.Height));
            clockJPointerHeightLabel.Text = "和時計針の高さ";
            secClock2.Controls.Add(clockJPointerHeightLabel);
            numClockJPointerHeight = new NumericUpDown();
            numClockJPointerHeight.Minimum = 1;
            numClockJPointerHeight.Maximum = 32;
            numClockJPointerHeight.TextAlign = HorizontalAlignment.Right;
            numClockJPointerHeight.AutoSize = true;
            numClockJPointerHeight.Location = new System.Drawing.Point(secClock2.Width - 60, clockJPointerHeightLabel.Top);
            numClockJPointerHeight.Width = 50;
            // The pointer height defaults to 6, within the same 1..32 range.
            numClockJPointerHeight.Text = Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerHeight", 6), 1), 32).ToString();
            secClock2.Controls.Add(numClockJPointerHeight);
            // ---- 洋時計フォント
            Label clockWFontLabel = new Label();
            clockWFontLabel.AutoSize = true;
            clockWFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            clockWFontLabel.Location = new System.Drawing.Point(10, 2 + clockJPointerHeightLabel.Top + Math.Max(clockJPointerHeightLabel.Height, numClockJPointerHeight.Height));
            clockWFontLabel.Text = "洋時計フォント";
            secClock2.Controls.Add(clockWFontLabel);
            // The Western clock font is built the same way as the Japanese clock font: size 1..72,
            // style 0..3, default style Bold.
            Font clockWFont = new Font(settings.getStringData("clock.western.fontFamily", "Times New Roman"), Math.Min(Math.Max(settings.getIntData("clock.western.fontSize", 14), 1), 72), (FontStyle)Math.Min(Math.Max(settings.getIntData("clock.western.fontStyle", 1), 0), 3));
            btnClockWFont = new Button();
            btnClockWFont.AutoSize = false;
            btnClockWFont.Location = new System.Drawing.Point(secClock2.Width - 140, clockWFontLabel.Top);
            btnClockWFont.Width = 130;
            btnClockWFont.Font = clockWFont;
            btnClockWFont.Text = clockWFont.Name;
            secClock2.Controls.Add(btnClockWFont);
            
            // ---- 洋時計時針の幅
            Label clockWHrHandWidthLabel = new Label();
            clockWHrHandWidthLabel.AutoSize = true;
            clockWHrHandWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The hour hand width row sits under the Western font button.
            clockWHrHandWidthLabel.Location = new System.Drawing.Point(10, 2 + clockWFontLabel.Top + Math.Max(clockWFontLabel.Height, btnClockWFont.Height));
            clockWHrHandWidthLabel.Text = "洋時計時針の幅";
            secClock2.Controls.Add(clockWHrHandWidthLabel);
            numClockWHrHandWidth = new NumericUpDown();
            // Hand widths allow 1..16, half the Japanese pointer's upper limit; the hour hand
            // defaults to 2.
            numClockWHrHandWidth.Minimum = 1;
            numClockWHrHandWidth.Maximum = 16;
            numClockWHrHandWidth.TextAlign = HorizontalAlignment.Right;
            numClockWHrHandWidth.AutoSize = true;
            numClockWHrHandWidth.Location = new System.Drawing.Point(secClock2.Width - 60, clockWHrHandWidthLabel.Top);
            numClockWHrHandWidth.Width = 50;
            numClockWHrHandWidth.Text = Math.Min(Math.Max(settings.getIntData("clock.western.hourHandWidth", 2), 1), 16).ToString();
            secClock2.Controls.Add(numClockWHrHandWidth);
            // ---- 洋時計分針の幅
            Label clockWMinHandWidthLabel = new Label();
            clockWMinHandWidthLabel.AutoSize = true;
            clockWMinHandWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            clockWMinHandWidthLabel.Location = new System.Drawing.Point(10, 2 + clockWHrHandWidthLabel.Top + Math.Max(clockWHrHandWidthLabel.Height, numClockWHrHandWidth.Height));
            clockWMinHandWidthLabel.Text = "洋時計分針の幅";
            secClock2.Controls.Add(clockWMinHandWidthLabel);
            numClockWMinHandWidth = new NumericUpDown();
            numClockWMinHandWidth.Minimum = 1;
            numClockWMinHandWidth.Maximum = 16;
            numClockWMinHandWidth.TextAlign = HorizontalAlignment.Right;
            numClockWMinHandWidth.AutoSize = true;
            numClockWMinHandWidth.Location = new System.Drawing.Point(secClock2.Width - 60, clockWMinHandWidthLabel.Top);
            numClockWMinHandWidth.Width = 50;
            // The minute hand defaults to width 1, the lowest allowed.
            numClockWMinHandWidth.Text = Math.Min(Math.Max(settings.getIntData("clock.western.minuteHandWidth", 1), 1), 16).ToString();
            secClock2.Controls.Add(numClockWMinHandWidth);
            // ---- 洋時計秒針の幅
            Label clockWSecHandWidthLabel = new Label();
            clockWSecHandWidthLabel.AutoSize = true;
            clockWSecHandWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            clockWSecHandWidthLabel.Location = new System.Drawing.Point(10, 2 + clockWMinHandWidthLabel.Top + Math.Max(clockWMinHandWidthLabel.Height, numClockWMinHandWidth.Height));
            clockWSecHandWidthLabel.Text = "洋時計秒針の幅";
            secClock2.Controls.Add(clockWSecHandWidthLabel);
            numClockWSecHandWidth = new NumericUpDown();
            numClockWSecHandWidth.Minimum = 1;
            numClockWSecHandWidth.Maximum = 16;
            numClockWSecHandWidth.TextAlign = HorizontalAlignment.Right;
            numClockWSecHandWidth.AutoSize = true;
            numClockWSecHandWidth.Location = new System.Drawing.Point(secClock2.Width - 60, clockWSecHandWidthLabel.Top);
            numClockWSecHandWidth.Width = 50;
            // The second hand also defaults to 1. This is the last row of the left column.
            numClockWSecHandWidth.Text = Math.Min(Math.Max(settings.getIntData("clock.western.secondHandWidth", 1), 1), 16).ToString();
            secClock2.Controls.Add(numClockWSecHandWidth);
            #endregion

            #endregion

            #region その他 - 右側
            
            // キャプション
            GroupBox secCaption2 = new GroupBox();
            secCaption2.AutoSize = true;
            secCaption2.Location = new System.Drawing.Point(0, 0);
            secCaption2.Height = 1;
            secCaption2.Width = pageTable2RightPanel.Width;
            secCaption2.Text = "キャプション";
            // The right column stacks four groups: caption, calendar, details and moon.
            pageTable2RightPanel.Controls.Add(secCaption2);
            // ---- フォント
            Label captionTextFontLabel = new Label();
            captionTextFontLabel.AutoSize = true;
            captionTextFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            captionTextFontLabel.Location = new System.Drawing.Point(10, 20);
            captionTextFontLabel.Text = "フォント";
            secCaption2.Controls.Add(captionTextFontLabel);
            // The caption font defaults to 12 pt Bold (style 1), unlike the calendar, details and
            // moon fonts, which default to style 0 (Regular).
            Font captionTextFont = new Font(settings.getStringData("caption.fontFamily", "MS PGothic"), Math.Min(Math.Max(settings.getIntData("caption.fontSize", 12), 1), 72), (FontStyle)Math.Min(Math.Max(settings.getIntData("caption.fontStyle", 1), 0), 3));
            btnCaptionFont = new Button();
            btnCaptionFont.AutoSize = false;
            btnCaptionFont.Location = new System.Drawing.Point(secCaption2.Width - 140, captionTextFontLabel.Top);
            btnCaptionFont.Width = 130;
            btnCaptionFont.Font = captionTextFont;
            btnCaptionFont.Text = captionTextFont.Name;
            secCaption2.Controls.Add(btnCaptionFont);

            // カレンダー
            GroupBox secCalendar2 = new GroupBox();
            secCalendar2.AutoSize = true;
            // Calendar2 starts 5 px under the caption group; secCaption2 is at y=0, so its height
            // alone gives its bottom.
            secCalendar2.Location = new System.Drawing.Point(0, 5 + secCaption2.Height);
            secCalendar2.Height = 1;
            secCalendar2.Width = pageTable2RightPanel.Width;
            secCalendar2.Text = "カレンダー";
            pageTable2RightPanel.Controls.Add(secCalendar2);
            // ---- フォント
            Label calendarTextFontLabel = new Label();
            calendarTextFontLabel.AutoSize = true;
            calendarTextFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            calendarTextFontLabel.Location = new System.Drawing.Point(10, 20);
            calendarTextFontLabel.Text = "フォント";
            secCalendar2.Controls.Add(calendarTextFontLabel);
            // The calendar font defaults to 12 pt Regular.
            Font calendarTextFont = new Font(settings.getStringData("calendar.fontFamily", "MS PGothic"), Math.Min(Math.Max(settings.getIntData("calendar.fontSize", 12), 1), 72), (FontStyle)Math.Min(Math.Max(settings.getIntData("calendar.fontStyle", 0), 0), 3));
            btnCalendarFont = new Button();
            btnCalendarFont.AutoSize = false;
            btnCalendarFont.Location = new System.Drawing.Point(secCalendar2.Width - 140, calendarTextFontLabel.Top);
            btnCalendarFont.Width = 130;
            btnCalendarFont.Font = calendarTextFont;
            btnCalendarFont.Text = calendarTextFont.Name;
            secCalendar2.Controls.Add(btnCalendarFont);
            // ---- 週の始まり
            Label calendarWeekStartLabel = new Label();
            calendarWeekStartLabel.AutoSize = true;
            calendarWeekStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The week-start row sits 2 px under the font row.
            calendarWeekStartLabel.Location = new System.Drawing.Point(10, 22 + Math.Max(calendarTextFontLabel.Height, btnCalendarFont.Height));
            calendarWeekStartLabel.Text = "週の始まり";
            secCalendar2.Controls.Add(calendarWeekStartLabel);
            comboCalendarWeekStart = new ComboBox();
            comboCalendarWeekStart.Width = 100;
            // Width is fixed at 100 before the items are added; the position below depends on it.
            comboCalendarWeekStart.AutoSize = true;
            comboCalendarWeekStart.DropDownStyle = ComboBoxStyle.DropDownList;
            comboCalendarWeekStart.Items.Clear();
            comboCalendarWeekStart.Items.AddRange(new string[] { "日曜日", "月曜日", "火曜日", "水曜日", "木曜日", "金曜日", "土曜日" });
            // Seven weekday choices starting from Sunday, so the stored value is clamped to 0..6;
            // 0 is Sunday.
            comboCalendarWeekStart.SelectedIndex = Math.Min(Math.Max(settings.getIntData("calendar.weekStart", 0), 0), 6);
            secCalendar2.Controls.Add(comboCalendarWeekStart);
            // The combo box is placed last, right-aligned 10 px from the group's edge using its
            // final width. With a 240 px group it sits at 240 - 100 - 10 = 130.
            comboCalendarWeekStart.Location = new System.Drawing.Point(secCalendar2.Width - comboCalendarWeekStart.Width - 10, calendarWeekStartLabel.Top);

            // 日付詳細
            GroupBox secDetails2 = new GroupBox();
            secDetails2.AutoSize = true;
            // The details group uses top + height of calendar2, since calendar2 does not start at
            // 0.
            secDetails2.Location = new System.Drawing.Point(0, 5 + secCalendar2.Top + secCalendar2.Height);
            secDetails2.Height = 1;
            secDetails2.Width = pageTable2RightPanel.Width;
            secDetails2.Text = "日付詳細";
            pageTable2RightPanel.Controls.Add(secDetails2);
            // ---- フォント
            Label detailsFontLabel = new Label();
            detailsFontLabel.AutoSize = true;
            detailsFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            detailsFontLabel.Location = new System.Drawing.Point(10, 20);
            detailsFontLabel.Text = "フォント";
            secDetails2.Controls.Add(detailsFontLabel);
            // The details font defaults to 12 pt Regular.
            Font detailsFont = new Font(settings.getStringData("details.fontFamily", "MS PGothic"), Math.Min(Math.Max(settings.getIntData("details.fontSize", 12), 1), 72), (FontStyle)Math.Min(Math.Max(settings.getIntData("details.fontStyle", 0), 0), 3));
            btnDetailsFont = new Button();
            btnDetailsFont.AutoSize = false;
            btnDetailsFont.Location = new System.Drawing.Point(secDetails2.Width - 140, detailsFontLabel.Top);
            btnDetailsFont.Width = 130;
            btnDetailsFont.Font = detailsFont;
            btnDetailsFont.Text = detailsFont.Name;
            secDetails2.Controls.Add(btnDetailsFont);


            // 月相
            GroupBox secMoon2 = new GroupBox();
            secMoon2.AutoSize = true;
            // The moon group is the last one, stacked 5 px under the details group.
            secMoon2.Location = new System.Drawing.Point(0, 5 + secDetails2.Top + secDetails2.Height);
            secMoon2.Height = 1;
            secMoon2.Width = pageTable2RightPanel.Width;
            secMoon2.Text = "月相";
            pageTable2RightPanel.Controls.Add(secMoon2);
            // ---- フォント
            Label moonFontLabel = new Label();
            moonFontLabel.AutoSize = true;
            moonFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            moonFontLabel.Location = new System.Drawing.Point(10, 20);
            moonFontLabel.Text = "フォント";
            secMoon2.Controls.Add(moonFontLabel);
            // The moon font defaults to 12 pt Regular, like the details font.
            Font moonFont = new Font(settings.getStringData("moon.fontFamily", "MS PGothic"), Math.Min(Math.Max(settings.getIntData("moon.fontSize", 12), 1), 72), (FontStyle)Math.Min(Math.Max(settings.getIntData("moon.fontStyle", 0), 0), 3));
            btnMoonFont = new Button();
            btnMoonFont.AutoSize = false;
            btnMoonFont.Location = new System.Drawing.Point(secMoon2.Width - 140, moonFontLabel.Top);
            btnMoonFont.Width = 130;
            btnMoonFont.Font = moonFont;
            btnMoonFont.Text = moonFont.Name;
            secMoon2.Controls.Add(btnMoonFont);


            #endregion

            // フォント選択ボタンのイベント作成
            foreach (Button control in new Button[] {
                btnClockJFont, btnClockWFont, btnCaptionFont, btnCalendarFont, btnDetailsFont, btnMoonFont
            }) {
                // All six font buttons created above share clickFontSelectButton, which receives
                // the clicked button as its sender.
                control.Click += clickFontSelectButton;
                // The tooltip shows the resolved family and the point size truncated to an int; a
                // Font built from a float size defaults to points, so a stored size of 14 shows as
                // "<family>, 14".
                tooltip.SetToolTip(control, control.Font.Name + ", " + ((int)control.Font.SizeInPoints).ToString());
            }

            #endregion
        }
    }
}
