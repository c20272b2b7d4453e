using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace SolvaTro
{
	partial class OptionWindow : Form
	{
		/// <summary>
		/// Writes the current theme to file. With withImage the background image is copied next to
		/// the file as "&lt;package name&gt;_&lt;image file name&gt;" and only that name is stored.
		/// Without it, the image path is stored as typed.
		/// </summary>
		private void saveColorPackage(string file, bool withImage)
		{
			bool imageError = false;

			// The old package is removed first. If it cannot be deleted, nothing is written and
			// the method returns after the message.
			if (File.Exists(file))
			{
				try
				{
					File.Delete(file);
				}
				catch (SystemException)
				{
					MessageBox.Show("テーマを保存できません。", "エクスポートのエラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			XMLSettings s = new XMLSettings(file);
			// ToWin32 keeps only red, green and blue (pure red gives 0x0000FF = 255), so every
			// alpha goes under its own key.
			s.setIntData("window.backgroundColor", System.Drawing.ColorTranslator.ToWin32(this.btnWindowBackColor.BackColor));
			s.setIntData("window.borderColor", System.Drawing.ColorTranslator.ToWin32(this.btnWindowBorderColor.BackColor));

			if (withImage)
			{
				// A missing or empty image path writes no background-image key and is not reported
				// as an image error.
				if (File.Exists(this.txtWindowBackImage.Text))
				{
					try
					{
						// Example: file "themes\dark.xml" and image "pics\sky.png" give
						// "dark_sky.png".
						string bkimg = Path.GetFileNameWithoutExtension(file) + "_" + Path.GetFileName(this.txtWindowBackImage.Text);
						bool exportImage = false;

						if (File.Exists(Path.Combine(Path.GetDirectoryName(file), bkimg)))
						{
							// Declining sets imageError and writes no background-image key.
							if (MessageBox.Show("エクスポート先に同名の画像が存在します。上書きしますか？", "画像の上書き", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
							{
								imageError = true;
							}
							else
							{
								exportImage = true;
							}
						}
						else
						{
							exportImage = true;
						}

						if (exportImage)
						{
							// Overwriting is allowed here because either no file had the name or
							// the user agreed to replace it.
							File.Copy(this.txtWindowBackImage.Text, Path.Combine(Path.GetDirectoryName(file), bkimg), true);
							s.setStringData("window.backgroundImage", bkimg);
						}
					}
					catch (SystemException)
					{
						// A failed copy stores an empty name, so the package never points at an
						// image that was not written.
						s.setStringData("window.backgroundImage", "");
						imageError = true;
					}
				}
			}
			else
			{
				s.setStringData("window.backgroundImage", this.txtWindowBackImage.Text);
			}

			int alpha;
			// TryParse sets alpha to 0 on text it cannot read. Each later TryParse overwrites the
			// shared variable, so no earlier alpha carries over.
			int.TryParse(this.numWindowBackImageAlpha.Text, out alpha);
			s.setIntData("window.backgroundImageAlpha", alpha);

			// SelectedIndex is -1 with nothing selected, so the value is clamped to the range 0 to
			// 7.
			s.setIntData("window.backgroundLayout", Math.Min(Math.Max(comboWindowBackLayout.SelectedIndex, 0), 7));

			s.setIntData("clock.backgroundColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockBackColor.BackColor));
			int.TryParse(this.numClockBackColorAlpha.Text, out alpha);
			s.setIntData("clock.backgroundColorAlpha", alpha);
			s.setIntData("clock.borderColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockBorderColor.BackColor));
			int.TryParse(this.numClockBorderColorAlpha.Text, out alpha);
			s.setIntData("clock.borderColorAlpha", alpha);
			s.setIntData("clock.japanese.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockJTextColor.BackColor));
			int.TryParse(this.numClockJTextColorAlpha.Text, out alpha);
			s.setIntData("clock.japanese.textColorAlpha", alpha);
			s.setIntData("clock.japanese.pointerColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockJPointerColor.BackColor));
			int.TryParse(this.numClockJPointerColorAlpha.Text, out alpha);
			s.setIntData("clock.japanese.pointerColorAlpha", alpha);
			s.setIntData("clock.western.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockWTextColor.BackColor));
			int.TryParse(this.numClockWTextColorAlpha.Text, out alpha);
			s.setIntData("clock.western.textColorAlpha", alpha);
			s.setIntData("clock.western.hourHandColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockWHrHandColor.BackColor));
			int.TryParse(this.numClockWHrHandColorAlpha.Text, out alpha);
			s.setIntData("clock.western.hourHandColorAlpha", alpha);
			s.setIntData("clock.western.minuteHandColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockWMinHandColor.BackColor));
			int.TryParse(this.numClockWMinHandColorAlpha.Text, out alpha);
			s.setIntData("clock.western.minuteHandColorAlpha", alpha);
			s.setIntData("clock.western.secondHandColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockWSecHandColor.BackColor));
			int.TryParse(this.numClockWSecHandColorAlpha.Text, out alpha);
			s.setIntData("clock.western.secondHandColorAlpha", alpha);

			s.setIntData("calendar.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarTextColor.BackColor));
			int.TryParse(this.numCalendarTextColorAlpha.Text, out alpha);
			s.setIntData("calendar.textColorAlpha", alpha);
			s.setIntData("calendar.sundayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarSundayColor.BackColor));
			int.TryParse(this.numCalendarSundayColorAlpha.Text, out alpha);
			s.setIntData("calendar.sundayColorAlpha", alpha);
			s.setIntData("calendar.saturdayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarSaturdayColor.BackColor));
			int.TryParse(this.numCalendarSaturdayColorAlpha.Text, out alpha);
			s.setIntData("calendar.saturdayColorAlpha", alpha);
			s.setIntData("calendar.holidayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarHolidayColor.BackColor));
			int.TryParse(this.numCalendarHolidayColorAlpha.Text, out alpha);
			s.setIntData("calendar.holidayColorAlpha", alpha);
			s.setIntData("calendar.todayBackColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarTodayBackColor.BackColor));
			int.TryParse(this.numCalendarTodayBackColorAlpha.Text, out alpha);
			s.setIntData("calendar.todayBackColorAlpha", alpha);
			s.setIntData("calendar.targetBackColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarSelectedBackColor.BackColor));
			int.TryParse(this.numCalendarSelectedBackColorAlpha.Text, out alpha);
			s.setIntData("calendar.targetBackColorAlpha", alpha);
			s.setIntData("calendar.UCTextColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarUCTextColor.BackColor));
			int.TryParse(this.numCalendarUCTextColorAlpha.Text, out alpha);
			s.setIntData("calendar.UCTextColorAlpha", alpha);
			s.setIntData("calendar.UCSundayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarUCSundayColor.BackColor));
			int.TryParse(this.numCalendarUCSundayColorAlpha.Text, out alpha);
			s.setIntData("calendar.UCSundayColorAlpha", alpha);
			s.setIntData("calendar.UCSaturdayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarUCSaturdayColor.BackColor));
			int.TryParse(this.numCalendarUCSaturdayColorAlpha.Text, out alpha);
			s.setIntData("calendar.UCSaturdayColorAlpha", alpha);
			s.setIntData("calendar.UCHolidayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarUCHolidayColor.BackColor));
			int.TryParse(this.numCalendarUCHolidayColorAlpha.Text, out alpha);
			s.setIntData("calendar.UCHolidayColorAlpha", alpha);

			s.setIntData("caption.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnCaptionTextColor.BackColor));
			int.TryParse(this.numCaptionTextColorAlpha.Text, out alpha);
			s.setIntData("caption.textColorAlpha", alpha);

			s.setIntData("details.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnDetailsTextColor.BackColor));
			int.TryParse(this.numDetailsTextColorAlpha.Text, out alpha);
			s.setIntData("details.textColorAlpha", alpha);
			s.setIntData("details.holidayColor", System.Drawing.ColorTranslator.ToWin32(this.btnDetailsHolidayColor.BackColor));
			int.TryParse(this.numDetailsHolidayColorAlpha.Text, out alpha);
			s.setIntData("details.holidayColorAlpha", alpha);
			s.setIntData("details.taianColor", System.Drawing.ColorTranslator.ToWin32(this.btnDetailsTaianColor.BackColor));
			int.TryParse(this.numDetailsTaianColorAlpha.Text, out alpha);
			s.setIntData("details.taianColorAlpha", alpha);

			s.setIntData("moon.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnMoonTextColor.BackColor));
			int.TryParse(this.numMoonTextColorAlpha.Text, out alpha);
			s.setIntData("moon.textColorAlpha", alpha);
			s.setIntData("moon.lightColor", System.Drawing.ColorTranslator.ToWin32(this.btnMoonLightColor.BackColor));
			int.TryParse(this.numMoonLightColorAlpha.Text, out alpha);
			s.setIntData("moon.lightColorAlpha", alpha);
			s.setIntData("moon.shadowColor", System.Drawing.ColorTranslator.ToWin32(this.btnMoonShadowColor.BackColor));
			// Everything is written in this single save, before the user sees any message.
			s.save();

			// The theme counts as saved even when the image was not, so only the wording of the
			// message changes.
			if (imageError)
			{
				MessageBox.Show("テーマを保存しましたが、画像は保存できませんでした。", "テーマのエクスポート", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				MessageBox.Show("テーマを保存しました。", "テーマのエクスポート", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
	}
}
