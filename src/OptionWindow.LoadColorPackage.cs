/*
 * Applies a theme file to the option window's controls. It parses the file through XMLSettings and
 * stops with a warning if the result is not valid; otherwise it walks a fixed list of keys. Each
 * key found is clamped and copied into its control: a color button with its tooltip, an alpha box,
 * the layout combo, or the background image path box. A key absent from the file leaves its
 * control as it was, so a theme may carry only some settings. The method only changes what the
 * form shows and ends with a confirmation message once every key has been checked.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Compression;
using Microsoft.VisualBasic;

namespace SolvaTro
{
    partial class OptionWindow : System.Windows.Forms.Form
    {
        /// <summary>指定のテーマファイルを適用</summary>
        private void loadColorPackage(string file)
        {
            // The whole theme is read once here, and every block below queries this one settings
            // object by dotted key name.
            XMLSettings settings = new XMLSettings(file);
            // An invalid file is rejected before any control is touched, so a bad theme never
            // leaves the form half updated.
            if (settings.isValid==false)
            {
                // The warning box reports an invalid theme format; after the user closes it the
                // method returns without applying anything.
                MessageBox.Show("テーマの形式が不正です。", "テーマ適用エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Every setting is guarded by hasData, so a missing key keeps the control's current
            // value instead of being overwritten with the fallback passed to getIntData.
            if (settings.hasData("window.backgroundColor"))
            {
                // FromWin32 reads the integer as a Win32 COLORREF, laid out as 0x00BBGGRR, so the
                // low byte is red. The clamp to 0..0xFFFFFF keeps only those three bytes: a
                // negative value becomes 0 (black) and 0x1000000 becomes 0xFFFFFF (white). Note
                // that the clamp keeps the value in range but does not mask bytes.
                btnWindowBackColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("window.backgroundColor", 0x000000), 0x000000), 0xFFFFFF));
                // The tooltip shows the converted color's components in decimal. For example, a
                // stored value of 0x0080FF gives "R:255, G:128, B:0", because red comes from the
                // low byte.
                tooltip.SetToolTip(btnWindowBackColor, "R:" + btnWindowBackColor.BackColor.R + ", G:" + btnWindowBackColor.BackColor.G + ", B:" + btnWindowBackColor.BackColor.B);
            }

            // The border color follows the same clamp-and-convert pattern; only its getIntData
            // fallback differs.
            if (settings.hasData("window.borderColor"))
            {
                btnWindowBorderColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("window.borderColor", 0xCCCCCC), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnWindowBorderColor, "R:" + btnWindowBorderColor.BackColor.R + ", G:" + btnWindowBorderColor.BackColor.G + ", B:" + btnWindowBorderColor.BackColor.B);
            }

            // The background image path is stored relative to the theme file. It is resolved here
            // so that the text box always receives an absolute local path.
            if (settings.hasData("window.backgroundImage")) {
                try {
                    // GetFullPath turns a possibly relative theme path into an absolute one,
                    // because the Uri constructor used here needs an absolute base. It also throws
                    // for malformed paths, which the catch below absorbs.
                    Uri baseUri = new Uri(System.IO.Path.GetFullPath(file));
                    // Combining a base file URI with a relative reference replaces the file name
                    // segment. For example, a theme at C:\themes\dark.xml with "img\bg.png"
                    // resolves to C:\themes\img\bg.png, while an absolute path in the setting
                    // replaces the base entirely.
                    Uri useUri = new Uri(baseUri, settings.getStringData("window.backgroundImage", ""));
                    // LocalPath converts the file URI back into an ordinary Windows path and
                    // unescapes characters such as %20, so the box shows a normal file name.
                    txtWindowBackImage.Text = useUri.LocalPath;
                } catch (SystemException) {
                    // Any path or URI error, such as a UriFormatException or an ArgumentException,
                    // clears the image box rather than keeping the previous image. This means a
                    // broken path in a theme removes the background image.
                    txtWindowBackImage.Text = "";
                }
            }

            if (settings.hasData("window.backgroundImageAlpha"))
            {
                // Alpha values are clamped to the byte range 0..255 and written as text into the
                // numeric box. For example, -5 becomes "0" and 300 becomes "255".
                numWindowBackImageAlpha.Text = Math.Min(Math.Max(settings.getIntData("window.backgroundImageAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("window.backgroundLayout"))
            {
                // The layout index is clamped to 0..7 before it is assigned to SelectedIndex. For
                // example, a stored 9 selects index 7 and -1 selects index 0, so the combo is
                // never cleared by a negative value.
                comboWindowBackLayout.SelectedIndex = Math.Min(Math.Max(settings.getIntData("window.backgroundLayout", 0), 0), 7);
            }

            // The clock background color and its alpha are separate keys, so a theme can change
            // one without the other.
            if (settings.hasData("clock.backgroundColor"))
            {
                btnClockBackColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.backgroundColor", 0x000000), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnClockBackColor, "R:" + btnClockBackColor.BackColor.R + ", G:" + btnClockBackColor.BackColor.G + ", B:" + btnClockBackColor.BackColor.B);
            }

            // Alpha keys use the key of the color they belong to plus the suffix "Alpha", and they
            // are clamped exactly like the window image alpha.
            if (settings.hasData("clock.backgroundColorAlpha"))
            {
                numClockBackColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.backgroundColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("clock.borderColor"))
            {
                btnClockBorderColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.borderColor", 0xFFFFFF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnClockBorderColor, "R:" + btnClockBorderColor.BackColor.R + ", G:" + btnClockBorderColor.BackColor.G + ", B:" + btnClockBorderColor.BackColor.B);
            }

            if (settings.hasData("clock.borderColorAlpha"))
            {
                numClockBorderColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.borderColorAlpha", 255), 0), 255).ToString();
            }

            // The japanese clock settings, text and pointer, each come as a color plus alpha pair
            // handled by the same two patterns.
            if (settings.hasData("clock.japanese.textColor"))
            {
                btnClockJTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.japanese.textColor", 0xFFFFFF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnClockJTextColor, "R:" + btnClockJTextColor.BackColor.R + ", G:" + btnClockJTextColor.BackColor.G + ", B:" + btnClockJTextColor.BackColor.B);
            }

            if (settings.hasData("clock.japanese.textColorAlpha"))
            {
                numClockJTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.japanese.textColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("clock.japanese.pointerColor"))
            {
                btnClockJPointerColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerColor", 0xCCCCCC), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnClockJPointerColor, "R:" + btnClockJPointerColor.BackColor.R + ", G:" + btnClockJPointerColor.BackColor.G + ", B:" + btnClockJPointerColor.BackColor.B);
            }

            if (settings.hasData("clock.japanese.pointerColorAlpha"))
            {
                numClockJPointerColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.japanese.pointerColorAlpha", 255), 0), 255).ToString();
            }

            // The western clock has its own text color and one color/alpha pair per hand: hour,
            // minute and second.
            if (settings.hasData("clock.western.textColor"))
            {
                btnClockWTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.western.textColor", 0xFFFFFF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnClockWTextColor, "R:" + btnClockWTextColor.BackColor.R + ", G:" + btnClockWTextColor.BackColor.G + ", B:" + btnClockWTextColor.BackColor.B);
            }

            if (settings.hasData("clock.western.textColorAlpha"))
            {
                numClockWTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.western.textColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("clock.western.hourHandColor"))
            {
                btnClockWHrHandColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.western.hourHandColor", 0xAAAAAA), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnClockWHrHandColor, "R:" + btnClockWHrHandColor.BackColor.R + ", G:" + btnClockWHrHandColor.BackColor.G + ", B:" + btnClockWHrHandColor.BackColor.B);
            }

            if (settings.hasData("clock.western.hourHandColorAlpha"))
            {
                numClockWHrHandColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.western.hourHandColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("clock.western.minuteHandColor"))
            {
                btnClockWMinHandColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.western.minuteHandColor", 0xCCCCCC), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnClockWMinHandColor, "R:" + btnClockWMinHandColor.BackColor.R + ", G:" + btnClockWMinHandColor.BackColor.G + ", B:" + btnClockWMinHandColor.BackColor.B);
            }

            if (settings.hasData("clock.western.minuteHandColorAlpha"))
            {
                numClockWMinHandColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.western.minuteHandColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("clock.western.secondHandColor"))
            {
                btnClockWSecHandColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("clock.western.secondHandColor", 0xEEEEEE), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnClockWSecHandColor, "R:" + btnClockWSecHandColor.BackColor.R + ", G:" + btnClockWSecHandColor.BackColor.G + ", B:" + btnClockWSecHandColor.BackColor.B);
            }

            if (settings.hasData("clock.western.secondHandColorAlpha"))
            {
                numClockWSecHandColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("clock.western.secondHandColorAlpha", 255), 0), 255).ToString();
            }

            // The calendar colors start here: text, Sunday, Saturday, holiday, today's background
            // and the selected day's background, each with an alpha key.
            if (settings.hasData("calendar.textColor"))
            {
                btnCalendarTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.textColor", 0xFFFFFF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarTextColor, "R:" + btnCalendarTextColor.BackColor.R + ", G:" + btnCalendarTextColor.BackColor.G + ", B:" + btnCalendarTextColor.BackColor.B);
            }

            if (settings.hasData("calendar.textColorAlpha"))
            {
                numCalendarTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.textColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("calendar.sundayColor"))
            {
                // The fallback 0x6666FF is in COLORREF order. Traced through FromWin32 it gives
                // R:255, G:102, B:102, a reddish color, even though the hex digits read like blue
                // in web notation.
                btnCalendarSundayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.sundayColor", 0x6666FF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarSundayColor, "R:" + btnCalendarSundayColor.BackColor.R + ", G:" + btnCalendarSundayColor.BackColor.G + ", B:" + btnCalendarSundayColor.BackColor.B);
            }

            if (settings.hasData("calendar.sundayColorAlpha"))
            {
                numCalendarSundayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.sundayColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("calendar.saturdayColor"))
            {
                // The Saturday fallback 0xFF6666 converts the other way, to R:102, G:102, B:255,
                // which is bluish.
                btnCalendarSaturdayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.saturdayColor", 0xFF6666), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarSaturdayColor, "R:" + btnCalendarSaturdayColor.BackColor.R + ", G:" + btnCalendarSaturdayColor.BackColor.G + ", B:" + btnCalendarSaturdayColor.BackColor.B);
            }

            if (settings.hasData("calendar.saturdayColorAlpha"))
            {
                numCalendarSaturdayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.saturdayColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("calendar.holidayColor"))
            {
                btnCalendarHolidayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.holidayColor", 0x6666FF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarHolidayColor, "R:" + btnCalendarHolidayColor.BackColor.R + ", G:" + btnCalendarHolidayColor.BackColor.G + ", B:" + btnCalendarHolidayColor.BackColor.B);
            }

            if (settings.hasData("calendar.holidayColorAlpha"))
            {
                numCalendarHolidayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.holidayColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("calendar.todayBackColor"))
            {
                btnCalendarTodayBackColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.todayBackColor", 0x333333), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarTodayBackColor, "R:" + btnCalendarTodayBackColor.BackColor.R + ", G:" + btnCalendarTodayBackColor.BackColor.G + ", B:" + btnCalendarTodayBackColor.BackColor.B);
            }

            if (settings.hasData("calendar.todayBackColorAlpha"))
            {
                numCalendarTodayBackColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.todayBackColorAlpha", 255), 0), 255).ToString();
            }

            // The key uses "target" while the controls use "Selected". A maintainer renaming
            // either side must keep this pairing in mind.
            if (settings.hasData("calendar.targetBackColor"))
            {
                btnCalendarSelectedBackColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.targetBackColor", 0x663333), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarSelectedBackColor, "R:" + btnCalendarSelectedBackColor.BackColor.R + ", G:" + btnCalendarSelectedBackColor.BackColor.G + ", B:" + btnCalendarSelectedBackColor.BackColor.B);
            }

            if (settings.hasData("calendar.targetBackColorAlpha"))
            {
                numCalendarSelectedBackColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.targetBackColorAlpha", 255), 0), 255).ToString();
            }

            // The UC-prefixed calendar keys fill their own set of controls. They mirror the text,
            // Sunday, Saturday and holiday colors of the main calendar, but with separate
            // fallbacks.
            if (settings.hasData("calendar.UCTextColor"))
            {
                btnCalendarUCTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.UCTextColor", 0x666666), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarUCTextColor, "R:" + btnCalendarUCTextColor.BackColor.R + ", G:" + btnCalendarUCTextColor.BackColor.G + ", B:" + btnCalendarUCTextColor.BackColor.B);
            }

            if (settings.hasData("calendar.UCTextColorAlpha"))
            {
                numCalendarUCTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.UCTextColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("calendar.UCSundayColor"))
            {
                btnCalendarUCSundayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.UCSundayColor", 0x000066), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarUCSundayColor, "R:" + btnCalendarUCSundayColor.BackColor.R + ", G:" + btnCalendarUCSundayColor.BackColor.G + ", B:" + btnCalendarUCSundayColor.BackColor.B);
            }

            if (settings.hasData("calendar.UCSundayColorAlpha"))
            {
                numCalendarUCSundayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.UCSundayColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("calendar.UCSaturdayColor"))
            {
                btnCalendarUCSaturdayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.UCSaturdayColor", 0x660000), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarUCSaturdayColor, "R:" + btnCalendarUCSaturdayColor.BackColor.R + ", G:" + btnCalendarUCSaturdayColor.BackColor.G + ", B:" + btnCalendarUCSaturdayColor.BackColor.B);
            }

            if (settings.hasData("calendar.UCSaturdayColorAlpha"))
            {
                numCalendarUCSaturdayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.UCSaturdayColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("calendar.UCHolidayColor"))
            {
                btnCalendarUCHolidayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("calendar.UCHolidayColor", 0x000066), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCalendarUCHolidayColor, "R:" + btnCalendarUCHolidayColor.BackColor.R + ", G:" + btnCalendarUCHolidayColor.BackColor.G + ", B:" + btnCalendarUCHolidayColor.BackColor.B);
            }

            if (settings.hasData("calendar.UCHolidayColorAlpha"))
            {
                numCalendarUCHolidayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("calendar.UCHolidayColorAlpha", 255), 0), 255).ToString();
            }

            // Caption text has a single color/alpha pair.
            if (settings.hasData("caption.textColor"))
            {
                btnCaptionTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("caption.textColor", 0xFFFFFF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnCaptionTextColor, "R:" + btnCaptionTextColor.BackColor.R + ", G:" + btnCaptionTextColor.BackColor.G + ", B:" + btnCaptionTextColor.BackColor.B);
            }

            if (settings.hasData("caption.textColorAlpha"))
            {
                numCaptionTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("caption.textColorAlpha", 255), 0), 255).ToString();
            }

            // The details section has three color/alpha pairs: text, holiday and taian, each
            // converted and clamped the same way.
            if (settings.hasData("details.textColor"))
            {
                btnDetailsTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("details.textColor", 0xFFFFFF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnDetailsTextColor, "R:" + btnDetailsTextColor.BackColor.R + ", G:" + btnDetailsTextColor.BackColor.G + ", B:" + btnDetailsTextColor.BackColor.B);
            }

            if (settings.hasData("details.textColorAlpha"))
            {
                numDetailsTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("details.textColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("details.holidayColor"))
            {
                btnDetailsHolidayColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("details.holidayColor", 0x6666FF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnDetailsHolidayColor, "R:" + btnDetailsHolidayColor.BackColor.R + ", G:" + btnDetailsHolidayColor.BackColor.G + ", B:" + btnDetailsHolidayColor.BackColor.B);
            }

            if (settings.hasData("details.holidayColorAlpha"))
            {
                numDetailsHolidayColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("details.holidayColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("details.taianColor"))
            {
                btnDetailsTaianColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("details.taianColor", 0x6666FF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnDetailsTaianColor, "R:" + btnDetailsTaianColor.BackColor.R + ", G:" + btnDetailsTaianColor.BackColor.G + ", B:" + btnDetailsTaianColor.BackColor.B);
            }

            if (settings.hasData("details.taianColorAlpha"))
            {
                numDetailsTaianColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("details.taianColorAlpha", 255), 0), 255).ToString();
            }

            // The moon section reads text, light and shadow colors. For the shadow color, only the
            // color key is read here; no shadowColorAlpha key is processed.
            if (settings.hasData("moon.textColor"))
            {
                btnMoonTextColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("moon.textColor", 0xFFFFFF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnMoonTextColor, "R:" + btnMoonTextColor.BackColor.R + ", G:" + btnMoonTextColor.BackColor.G + ", B:" + btnMoonTextColor.BackColor.B);
            }

            if (settings.hasData("moon.textColorAlpha"))
            {
                numMoonTextColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("moon.textColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("moon.lightColor"))
            {
                // The light color fallback 0x00CCFF converts to R:255, G:204, B:0.
                btnMoonLightColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("moon.lightColor", 0x00CCFF), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnMoonLightColor, "R:" + btnMoonLightColor.BackColor.R + ", G:" + btnMoonLightColor.BackColor.G + ", B:" + btnMoonLightColor.BackColor.B);
            }

            if (settings.hasData("moon.lightColorAlpha"))
            {
                numMoonLightColorAlpha.Text = Math.Min(Math.Max(settings.getIntData("moon.lightColorAlpha", 255), 0), 255).ToString();
            }

            if (settings.hasData("moon.shadowColor"))
            {
                // The shadow color fallback 0x666666 is the same in either byte order and gives
                // R:102, G:102, B:102.
                btnMoonShadowColor.BackColor = ColorTranslator.FromWin32(Math.Min(Math.Max(settings.getIntData("moon.shadowColor", 0x666666), 0x000000), 0xFFFFFF));
                tooltip.SetToolTip(btnMoonShadowColor, "R:" + btnMoonShadowColor.BackColor.R + ", G:" + btnMoonShadowColor.BackColor.G + ", B:" + btnMoonShadowColor.BackColor.B);
            }

            // The confirmation appears whenever the file was valid, even if it held none of the
            // keys above and no control changed.
            MessageBox.Show("テーマを適用しました。", "テーマ適用", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
