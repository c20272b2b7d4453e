/*
 * Checks Calendar's eras, holidays, solar terms and lunar dates against known days of chosen
 * years. Days flattens a per-month day table into one "month/day name" string per year, so each
 * test can compare against or search a single line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xunit;

namespace SolvaTro.Tests {
	public class CalendarTests {
		/// <summary>
		/// Each list call returns an array indexed by day of month. Index 0 is skipped and null
		/// days get no entry, so 2026 gives "1/1 元日, 1/12 成人の日, ...".
		/// </summary>
		static string Days(Func<Calendar, int, int, string[]> list, int year) {
			Calendar calendar = new Calendar(new DateTime(year, 1, 1));
			List<string> days = new List<string>();
			for (int month = 1; month <= 12; month++) {
				string[] names = list(calendar, year, month);
				for (int day = 1; day < names.Length; day++) {
					if (names[day] != null) days.Add(month + "/" + day + " " + names[day]);
				}
			}
			return string.Join(", ", days);
		}

		[Fact]
		public void ErasChangeOnTheirFirstDay() {
			// The era changes on the 8th: the 7th is still 昭和64, and the first year of an era is
			// written 元 rather than 1.
			Assert.Equal("昭和64", new Calendar(new DateTime(1989, 1, 7)).getGengoh());
			Assert.Equal("平成元", new Calendar(new DateTime(1989, 1, 8)).getGengoh());
			Assert.Equal("平成31", new Calendar(new DateTime(2019, 4, 30)).getGengoh());
			Assert.Equal("令和元", new Calendar(new DateTime(2019, 5, 1)).getGengoh());
			Assert.Equal("令和8", new Calendar(new DateTime(2026, 12, 13)).getGengoh());
		}

		[Fact]
		public void HolidaysFollowTheLawOfTheirYear() {
			// 2026 shows both filler kinds: 5/3 falls on a Sunday, so 5/6 becomes 振替休日, and 9/22
			// sits between two holidays, so it becomes 国民の休日.
			Assert.Equal("1/1 元日, 1/12 成人の日, 2/11 建国記念の日, 2/23 天皇誕生日, 3/20 春分の日, 4/29 昭和の日, "
				+ "5/3 憲法記念日, 5/4 みどりの日, 5/5 こどもの日, 5/6 振替休日, 7/20 海の日, 8/11 山の日, 9/21 敬老の日, "
				+ "9/22 国民の休日, 9/23 秋分の日, 10/12 スポーツの日, 11/3 文化の日, 11/23 勤労感謝の日",
				Days((c, y, m) => c.getHoliday(y, m), 2026));
			Assert.Contains("4/29 昭和の日, 4/30 国民の休日, 5/1 天皇の即位の日, 5/2 国民の休日", Days((c, y, m) => c.getHoliday(y, m), 2019));
			Assert.Contains("10/22 即位礼正殿の儀", Days((c, y, m) => c.getHoliday(y, m), 2019));
			Assert.Contains("7/23 海の日, 7/24 スポーツの日, 8/10 山の日", Days((c, y, m) => c.getHoliday(y, m), 2020));
			Assert.Contains("8/8 山の日, 8/9 振替休日", Days((c, y, m) => c.getHoliday(y, m), 2021));
			// 成人の日 is the fixed 15th in 1999 and the second Monday, the 10th, in 2000.
			Assert.Contains("1/15 成人の日", Days((c, y, m) => c.getHoliday(y, m), 1999));
			Assert.Contains("1/10 成人の日", Days((c, y, m) => c.getHoliday(y, m), 2000));
		}

		[Fact]
		public void SolarTermsAndZassetsuFallOnTheirDays() {
			string days = Days((c, y, m) => c.getSekki(y, m), 2026);
			foreach (string day in new[] { "2/3 節分", "2/4 立春", "3/20 春分", "5/2 八十八夜", "6/21 夏至", "9/1 二百十日", "12/22 冬至" }) {
				// The appended comma makes each entry match whole, the last one included.
				Assert.Contains(day + ",", days + ",");
			}
		}

		[Fact]
		public void TheDetailsFindTheLunarDateAndRokuyoOfADay() {
			Calendar calendar = new Calendar(new DateTime(2026, 12, 13));
			double jd = calendar.getJulianDay(2026, 12, 13);
			// As MainWindow.paintDetails reads the lunar months.
			foreach (double[] month in calendar.getNewMoonDate(2026)) {
				// Each month row is read here as month number, first Julian day and length, with a
				// leap flag at index 5.
				if (month[1] <= jd && jd < month[1] + month[2]) {
					Assert.Equal("旧暦11月5日", "旧暦" + (month[5] == 1 ? "閏" : "") + month[0] + "月" + (jd - month[1] + 1) + "日");
					// Rokuyo follows lunar month plus day: 11 + 5 = 16, and 16 % 6 = 4.
					Assert.Equal("先負", calendar.rokuyo[(int) (month[0] + jd - month[1] + 1) % 6]);
					return;
				}
			}
			Assert.Fail("no lunar month holds the day");
		}
	}
}
