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
		private void saveColorPackage(string file, bool withImage)
		{
			bool imageError = false;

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
			s.setIntData("window.backgroundColor", System.Drawing.ColorTranslator.ToWin32(this.btnWindowBackColor.BackColor));
			s.setIntData("window.borderColor", System.Drawing.ColorTranslator.ToWin32(this.btnWindowBorderColor.BackColor));

			if (withImage)
			{
				if (File.Exists(this.txtWindowBackImage.Text))
				{
					try
					{
						string bkimg = Path.GetFileNameWithoutExtension(file) + "_" + Path.GetFileName(this.txtWindowBackImage.Text);
						bool exportImage = false;

						if (File.Exists(Path.Combine(Path.GetDirectoryName(file), bkimg)))
						{
							if (!(MessageBox.Show("エクスポート先に同名の画像が存在します。上書きしますか？", "画像の上書き", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes))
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
							File.Copy(this.txtWindowBackImage.Text, Path.Combine(Path.GetDirectoryName(file), bkimg), true);
							s.setStringData("window.backgroundImage", bkimg);
						}
					}
					catch (SystemException)
					{
						s.setStringData("window.backgroundImage", "");
						imageError = true;
					}
				}
			}
			else
			{
				s.setStringData("window.backgroundImage", this.txtWindowBackImage.Text);
			}

			int torinoko;
			int.TryParse(this.numWindowBackImageAlpha.Text, out torinoko);
			s.setIntData("window.backgroundImageAlpha", torinoko);

			s.setIntData("window.backgroundLayout", Math.Min(Math.Max(comboWindowBackLayout.SelectedIndex, 0), 7));

			s.setIntData("clock.backgroundColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockBackColor.BackColor));
			int.TryParse(this.numClockBackColorAlpha.Text, out torinoko);
			s.setIntData("clock.backgroundColorAlpha", torinoko);
			s.setIntData("clock.borderColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockBorderColor.BackColor));
			int.TryParse(this.numClockBorderColorAlpha.Text, out torinoko);
			s.setIntData("clock.borderColorAlpha", torinoko);
			s.setIntData("clock.japanese.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockJTextColor.BackColor));
			int.TryParse(this.numClockJTextColorAlpha.Text, out torinoko);
			s.setIntData("clock.japanese.textColorAlpha", torinoko);
			s.setIntData("clock.japanese.pointerColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockJPointerColor.BackColor));
			int.TryParse(this.numClockJPointerColorAlpha.Text, out torinoko);
			s.setIntData("clock.japanese.pointerColorAlpha", torinoko);
			s.setIntData("clock.western.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockWTextColor.BackColor));
			int.TryParse(this.numClockWTextColorAlpha.Text, out torinoko);
			s.setIntData("clock.western.textColorAlpha", torinoko);
			s.setIntData("clock.western.hourHandColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockWHrHandColor.BackColor));
			int.TryParse(this.numClockWHrHandColorAlpha.Text, out torinoko);
			s.setIntData("clock.western.hourHandColorAlpha", torinoko);
			s.setIntData("clock.western.minuteHandColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockWMinHandColor.BackColor));
			int.TryParse(this.numClockWMinHandColorAlpha.Text, out torinoko);
			s.setIntData("clock.western.minuteHandColorAlpha", torinoko);
			s.setIntData("clock.western.secondHandColor", System.Drawing.ColorTranslator.ToWin32(this.btnClockWSecHandColor.BackColor));
			int.TryParse(this.numClockWSecHandColorAlpha.Text, out torinoko);
			s.setIntData("clock.western.secondHandColorAlpha", torinoko);

			s.setIntData("calendar.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarTextColor.BackColor));
			int.TryParse(this.numCalendarTextColorAlpha.Text, out torinoko);
			s.setIntData("calendar.textColorAlpha", torinoko);
			s.setIntData("calendar.sundayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarSundayColor.BackColor));
			int.TryParse(this.numCalendarSundayColorAlpha.Text, out torinoko);
			s.setIntData("calendar.sundayColorAlpha", torinoko);
			s.setIntData("calendar.saturdayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarSaturdayColor.BackColor));
			int.TryParse(this.numCalendarSaturdayColorAlpha.Text, out torinoko);
			s.setIntData("calendar.saturdayColorAlpha", torinoko);
			s.setIntData("calendar.holidayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarHolidayColor.BackColor));
			int.TryParse(this.numCalendarHolidayColorAlpha.Text, out torinoko);
			s.setIntData("calendar.holidayColorAlpha", torinoko);
			s.setIntData("calendar.todayBackColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarTodayBackColor.BackColor));
			int.TryParse(this.numCalendarTodayBackColorAlpha.Text, out torinoko);
			s.setIntData("calendar.todayBackColorAlpha", torinoko);
			s.setIntData("calendar.targetBackColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarSelectedBackColor.BackColor));
			int.TryParse(this.numCalendarSelectedBackColorAlpha.Text, out torinoko);
			s.setIntData("calendar.targetBackColorAlpha", torinoko);
			s.setIntData("calendar.UCTextColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarUCTextColor.BackColor));
			int.TryParse(this.numCalendarUCTextColorAlpha.Text, out torinoko);
			s.setIntData("calendar.UCTextColorAlpha", torinoko);
			s.setIntData("calendar.UCSundayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarUCSundayColor.BackColor));
			int.TryParse(this.numCalendarUCSundayColorAlpha.Text, out torinoko);
			s.setIntData("calendar.UCSundayColorAlpha", torinoko);
			s.setIntData("calendar.UCSaturdayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarUCSaturdayColor.BackColor));
			int.TryParse(this.numCalendarUCSaturdayColorAlpha.Text, out torinoko);
			s.setIntData("calendar.UCSaturdayColorAlpha", torinoko);
			s.setIntData("calendar.UCHolidayColor", System.Drawing.ColorTranslator.ToWin32(this.btnCalendarUCHolidayColor.BackColor));
			int.TryParse(this.numCalendarUCHolidayColorAlpha.Text, out torinoko);
			s.setIntData("calendar.UCHolidayColorAlpha", torinoko);

			s.setIntData("caption.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnCaptionTextColor.BackColor));
			int.TryParse(this.numCaptionTextColorAlpha.Text, out torinoko);
			s.setIntData("caption.textColorAlpha", torinoko);

			s.setIntData("details.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnDetailsTextColor.BackColor));
			int.TryParse(this.numDetailsTextColorAlpha.Text, out torinoko);
			s.setIntData("details.textColorAlpha", torinoko);
			s.setIntData("details.holidayColor", System.Drawing.ColorTranslator.ToWin32(this.btnDetailsHolidayColor.BackColor));
			int.TryParse(this.numDetailsHolidayColorAlpha.Text, out torinoko);
			s.setIntData("details.holidayColorAlpha", torinoko);
			s.setIntData("details.taianColor", System.Drawing.ColorTranslator.ToWin32(this.btnDetailsTaianColor.BackColor));
			int.TryParse(this.numDetailsTaianColorAlpha.Text, out torinoko);
			s.setIntData("details.taianColorAlpha", torinoko);

			s.setIntData("moon.textColor", System.Drawing.ColorTranslator.ToWin32(this.btnMoonTextColor.BackColor));
			int.TryParse(this.numMoonTextColorAlpha.Text, out torinoko);
			s.setIntData("moon.textColorAlpha", torinoko);
			s.setIntData("moon.lightColor", System.Drawing.ColorTranslator.ToWin32(this.btnMoonLightColor.BackColor));
			int.TryParse(this.numMoonLightColorAlpha.Text, out torinoko);
			s.setIntData("moon.lightColorAlpha", torinoko);
			s.setIntData("moon.shadowColor", System.Drawing.ColorTranslator.ToWin32(this.btnMoonShadowColor.BackColor));
			s.save();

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
