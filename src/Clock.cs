/*
 * Keeps the current time as seconds into the minute, hour, half day and day, plus today's sunrise,
 * sunset and day length in minutes after midnight for a set longitude and latitude. The
 * constructor stores the location; each refresh call reads the clock and fills every public field
 * from that location.
 */
using System;

namespace SolvaTro
{
	/// <summary>
	/// 現在時刻と日の出・日の入りを計算する
	/// </summary>
	internal class Clock
	{
		/// <summary>
		/// 時刻を表す十二支
		/// </summary>
		public readonly string[] jTimeName = {"子","丑","寅","卯","辰","巳","午","未","申","酉","戌","亥"};
		/// <summary>
		/// 時刻を表すローマ数字
		/// </summary>
		public readonly string[] wTimeName = {"I","II","III","IIII","V","VI","VII","VIII","IX","X","XI","XII"};

		/// <summary>
		/// 現在時刻における分内の経過秒数
		/// </summary>
		public int perMinute;
		/// <summary>
		/// 現在時刻における時内の経過秒数
		/// </summary>
		public int perHour;
		/// <summary>
		/// 現在時刻における半日内の経過秒数
		/// </summary>
		public int perHalfDay;
		/// <summary>
		/// 現在時刻における一日内の経過秒数
		/// </summary>
		public int perDay;

		/// <summary>
		/// 日の出の時刻（0 時からの分数）
		/// </summary>
		public int sunrise;
		/// <summary>
		/// 日の入りの時刻（0 時からの分数）
		/// </summary>
		public int sunset;
		/// <summary>
		/// 昼の長さ（分）
		/// </summary>
		public int daytime;
		/// <summary>
		/// Degrees used by getSunRSTime; longitude is measured against 135.
		/// </summary>
		private double longitude;
		private double latitude;

		public Clock(double lon, double lat)
		{
			setLocation (lon, lat);
		}

		/// <summary>
		/// 指定した日の日の出または日の入りの時刻を返す
		/// </summary>
		/// <returns>0 時からの分数</returns>
		private int getSunRSTime (int year, int month, int day, int rs)
		{

			int  y = System.DateTime.IsLeapYear (year) ? 366 : 365;

			double doy = new DateTime (year, month, day).DayOfYear + 1.5;
			double theta = doy * 2 * Math.PI / y;

			double e = 0.0072 * Math.Cos (theta) - 0.0528 * Math.Cos (2 * theta) - 0.0012 * Math.Cos (3 * theta) -
			    0.1229 * Math.Sin (theta) - 0.1565 * Math.Sin (2 * theta) - 0.0041 * Math.Sin (3 * theta);

			// C is used in degrees and e in hours, both from the day-of-year angle theta.
			double C = 0.33281 - 22.984 * Math.Cos (theta) - 0.3499 * Math.Cos (2 * theta) -
			    0.1398 * Math.Cos (3 * theta) + 3.7872 * Math.Sin (theta) + 0.0325 * Math.Sin (2 * theta) +
			    0.07187 * Math.Sin (3 * theta);

			/* 日の出・日の入り時の太陽高度 */
			double deg = -0.902 * Math.PI / 180.0;

			double radSin = Math.Sin (deg) - Math.Sin (C * Math.PI / 180) * Math.Sin (this.latitude * Math.PI / 180);
			      radSin /= Math.Cos (C * Math.PI / 180) * Math.Cos (this.latitude * Math.PI / 180);

			// Acos gives the hour angle in radians; π maps to 720 minutes, so sR is the minutes
			// between noon and sunrise or sunset.
			double sR  = Math.Acos (radSin) / Math.PI * 720;

			double EquationOfTimeForDay = e * 60.0; // 分

			// Local solar noon in minutes: 4 minutes per degree from 135, e.g. longitude 139.69
			// gives 720 − 18.76 = 701.24, less the equation of time.
			double targetTime = 720 + (135 - this.longitude) * 4 - EquationOfTimeForDay;

			// Negative rs gives sunrise, any other value sunset.
			return (int) Math.Round (rs < 0 ? targetTime - sR : targetTime + sR);
		}

		/// <summary>
		/// 現在時刻と日の出・日の入りを更新する
		/// </summary>
		public void refresh ()
		{
			/* リアルタイムを引数に */
			DateTime cDate = DateTime.Now;

			/* 現在時刻の秒数を求める */
			this.perMinute = cDate.Second;
			this.perHour = cDate.Minute * 60 + this.perMinute;
			this.perHalfDay = (cDate.Hour % 12) * 3600 + this.perHour;
			// At 14:05:30 this gives perHour 330, perHalfDay 7530 and perDay 50730.
			this.perDay = cDate.Hour * 3600 + this.perHour;

			/* 日の出 */
			this.sunrise = this.getSunRSTime (cDate.Year, cDate.Month, cDate.Day, -1);

			/* 日の入り */
			this.sunset = this.getSunRSTime (cDate.Year, cDate.Month, cDate.Day, 1);

			/* 昼の長さ */
			this.daytime = this.sunset - this.sunrise;
		}

		/// <summary>
		/// 現在位置を指定する
		/// </summary>
		/// <param name="lon">経度</param>
		/// <param name="lat">緯度</param>
		public void setLocation (double lon, double lat)
		{
			this.longitude = lon;
			this.latitude = lat;
		}
	}
}
