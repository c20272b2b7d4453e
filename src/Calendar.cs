/*
 * Works out Japanese calendar data: the era name for `date`, the solar-term and holiday labels for
 * each day of a month, and lunar months built from new moons and solar longitudes. The era, term
 * and holiday tables are read from CSV files on first use and then kept. Day rules from the CSV
 * rows are turned into Julian days on Japan time, filtered and shifted, then mapped back to day
 * numbers. Only `getGengoh` and the parameterless `getJulianDay` read `date`; the other methods
 * take the year and month as arguments. A Julian day ending in .125 is midnight Japan time, and
 * one ending in .625 is noon.
 */
using System;
using System.Collections;

namespace SolvaTro
{
	/*西暦1990年実績として、日本標準時子午線（東経135°）から見た地方平均太陽時と均時差を加えた時刻、
	 * および東京（北緯35°41′22″、東経139°41′30″）から見た視太陽時と均時差を加た時刻（日本標準時）の
	 * 差は常に56秒以内であり、一年の大半は数秒以下となっている。*/

	/// <summary>
	/// 暦に必要な計算式などを格納
	/// </summary>
	internal class Calendar
	{
		/// <summary>
		/// 指定された年月

		/// 月を変更するには refresh メソドを使用する
		/// </summary>
		public DateTime date;

		/// <summary>
		/// 十干
		/// </summary>
		public readonly string[] jikkan = {"甲","乙","丙","丁","戊","己","庚","辛","壬","癸"};
		/// <summary>
		/// 十二支
		/// </summary>
		public readonly string[] junishi = {"子","丑","寅","卯","辰","巳","午","未","申","酉","戌","亥"};
		/// <summary>
		/// 六曜
		/// </summary>
		public readonly string[] rokuyo = {"大安","赤口","先勝","友引","先負","仏滅"};

		/// <summary>
		/// Each list holds one string[] per CSV row, is loaded on its first use and reused after
		/// that; a missing file leaves an empty list, so nothing matches.
		/// </summary>
		private ArrayList gengohList;
		private ArrayList holidayList;
		private ArrayList sekkiList;

		/// <summary>
		/// date に指定された日の元号を返す
		/// </summary>
		/// <returns>元号</returns>
		public string getGengoh ()
		{
			string[] gengoh;
			int m;
			int i;

			/* 未初期化の場合 */
			if (this.gengohList == null)
			{
				/* CSV 取り込み */
				CSV csv = new CSV ("元号.csv");
				this.gengohList = csv.read ();
			}

			// The date as a yyyyMMdd integer, e.g. 2019-05-01 gives 20190501, so plain integer
			// comparison orders dates.
			m = Convert.ToInt32 (this.date.ToString ("yyyyMMdd"));
			for (i = 0; i < this.gengohList.Count; i++)
			{
				gengoh = (string[]) this.gengohList[i];

				/* 形式が不正なら除外 */
				int _i;
				// A row must be start date, end date (may be empty) and name; any other shape, or
				// a start or end that does not parse, is skipped.
				if (gengoh.Length != 3 || !int.TryParse (gengoh[0], out _i) || gengoh[1] != "" && !int.TryParse (gengoh[1], out _i))
					continue;

				int s = Convert.ToInt32 (gengoh[0]);
				// An empty end becomes 100000000, which is larger than any 8-digit date, so that
				// era has no end.
				int e = gengoh[1] == "" ? 100000000 : Convert.ToInt32 (gengoh[1]);
				/* 範囲内ならに含まれているなら */
				if (s <= m && m < e)
				{
					/* 何年目か計算 */
					int y = this.date.Year - s / 10000 + 1;

					/* 返り値 */
					return (gengoh[2] + (y == 1 ? "元" : y.ToString ()));
				}
			}
			// Returned when no row covers the date, including when the CSV was missing or empty.
			return "";
		}

		/// <summary>
		/// 指定日における節気雑節データからイベント日表記データを求める
		/// </summary>
		/// <param name="list">節気雑節CSVセット</param>
		/// <param name="year">求める年</param>
		/// <param name="month">求める月</param>
		/// <returns>イベント日表記データ ※ null は平日</returns>
		private string[] parseEventDayData (ArrayList list, int year, int month)
		{
			/* 曜日文字列 */
			string[] dowName = {"Sun","Mon","Tue","Wed","Thu","Fri","Sat"};

			/* 新月報データ */
			ArrayList moonList = this.getNewMoonDate (year);

			/* 返り値 */
			string[] dayList = new string[DateTime.DaysInMonth (year, month) + 1];

			/* 節気雑節データを格納 */
			for (int n = 0; n < list.Count; n++)
			{
				// Row columns are first year, last year, period, day rule, adjustment and label;
				// columns 2 to 4 may hold several '&'-joined values.
				string[] eData = (string[]) list[n];

				/* カラム数が不正なら */
				if (eData.Length != 6)
					continue;

				/* 条件 */
				double[] cond = {-1, -1};
				// cond is a half-open [start, end) range of Julian days with -1 for an open side;
				// the end bound is 1 January of the year after the last year (tmp + i), e.g. last
				// year 2000 gives JD of 2001-01-01.
				for (int i = 0; i < 2; i++)
				{
					int tmp;
					/* 数値のみなら */
					if (int.TryParse (eData[i], out tmp))
					{
						/* 対象年以外なら次データへ */
						if (year < tmp && i == 0 || tmp < year && i == 1)
							goto DAYLIST_NEXTDATA;

						/* 指定年1月1日の年初からの日数 */
						cond[i] = this.getJulianDay (tmp + i, 1, 1);
					}
					else
					{
						/* 空白以外なら次データへ */
						if (eData[i] != "")
							goto DAYLIST_NEXTDATA;
					}
				}

				/* 条件日リスト */
				ArrayList eDays = new ArrayList();
				// Columns run in a fixed order: the period narrows cond, the day rule fills eDays
				// within cond, then the adjustment shifts eDays; any other order would read an
				// unset range or empty list.
				for (int i = 2; i < 5; i++)
				{
					/* 複数登録がある場合は展開 */
					string[] strList = eData[i].Split ('&');
					// In the period column every value narrows cond further; in the day-rule
					// column the first value fills eDays and each later value keeps only the days
					// it also yields.
					for (int k = 0; k < strList.Length; k++)
					{
						string str = strList[k];

						/* カラムの種類ごとの処理分け */
						int tmp;
						switch (i)
						{
							/* 期間指定 */
							case 2:
								/* 数値のみなら */
								if (int.TryParse (str, out tmp) && 1 <= tmp && tmp <= 12)
								{
									/* 対象月以外なら次データへ */
									if (tmp != month)
										goto DAYLIST_NEXTDATA;

									/* 初日と終日の年初からの日数 */
									cond[0] = cond[0] != -1 ? Math.Max (cond[0], this.getJulianDay (year, month, 1)) : this.getJulianDay (year, month, 1);
									// month + 1 may be 13; getJulianDay rolls it into 1 January of
									// the next year, and the end stays exclusive.
									cond[1] = cond[1] != -1 ? Math.Min (cond[1], this.getJulianDay (year, month + 1, 1)) : this.getJulianDay (year, month + 1, 1);
								}
								/* 旧暦の期間指定 */
								else if (str.StartsWith ("旧"))
								{
									/* 旧暦を抽出する */
									str = str.Substring (1);

									/* 閏月のデフォルトを定義 */
									int leap = 0;
									/* 閏月が付けられていれば */
									if (str.StartsWith ("閏"))
									{
										leap = 1;
										str = str.Substring (1);
									}

									/* 数値でないなら次データへ */
									if (!int.TryParse (str, out tmp) || tmp < 1 || 12 < tmp)
										goto DAYLIST_NEXTDATA;

									/* 該当の旧暦月を設定する */
									for (int j = 0; j < moonList.Count; j++)
									{
										// rData[0] is the lunar month number and rData[5] its leap
										// flag; the range runs from the first day rData[1] for
										// rData[2] days.
										double[] rData = (double[]) moonList[j];

										if (rData[0] == tmp && rData[5] == leap)
										{
											cond[0] = cond[0] != -1 ? Math.Max (cond[0], rData[1]) : rData[1];
											cond[1] = cond[1] != -1 ? Math.Min (cond[1], rData[1] + rData[2]) : rData[1] + rData[2];
										}
									}
								}
								/* 黄経の期間指定の場合 */
								else if (str.StartsWith ("EL"))
								{
									/* EL を抽出する */
									str = str.Substring (2);

									/*指定期間を抽出 */
									string[] parts = str.Split ('-');

									/* 期間指定の値が 2 個でないなら次データへ */
									if (parts.Length != 2)
										goto DAYLIST_NEXTDATA;

									/* 期間の初日と終日 */
									double[] termRange = new double[2];

									/* 黄経周期の期間を指定する */
									for (int j = 0; j < 2; j++)
									{
										/* 範囲外なら次データへ */
										if (!int.TryParse (parts[j], out tmp) || tmp < 0 || 359 < tmp)
											goto DAYLIST_NEXTDATA;

										/* 期間を求める */
										termRange[j] = this.getJulianDay (year, Math.Floor (this.getDateBySunEL (year, tmp)));

										/* 終日指定の場合、期間指定と終日が同じなら */
										if (j == 1 && termRange[0] >= termRange[1])
										{
											/* 翌年の期間を取る */
											termRange[j] = this.getJulianDay (year + 1, Math.Floor (this.getDateBySunEL (year + 1, tmp)));
										}
									}

									/* 期間指定を更新する */
									cond[0] = cond[0] != -1 ? Math.Max (cond[0], termRange[0]) : termRange[0];
									// If the end longitude is reached on or before the start, the
									// end is taken from the next year, so a range that wraps past
									// year end still works.
									cond[1] = cond[1] != -1 ? Math.Min (cond[1], termRange[1]) : termRange[1];
								}
								/* 空白以外なら次データへ */
								else if (str != "")
									goto DAYLIST_NEXTDATA;

								/* 期間不正検査 */
								if (cond[0] != -1 && cond[1] != -1 && cond[0] >= cond[1])
									goto DAYLIST_NEXTDATA;
								// A range with start on or after end matches nothing, so the row
								// is dropped.
								break;
							/* 日付指定 */
							case 3:
								/* 該当日検査結果一覧を初期化 */
								ArrayList condD = new ArrayList();

								/* 数値の場合 */
								if (int.TryParse (str, out tmp) && 1 <= tmp && tmp <= 31)
								{
									/* 年初からの日数を設定 */
									for (int m = -1; m < 16; m++)
									{
										/* 対象月の最大日を超えていたら除外 */
										if (tmp > DateTime.DaysInMonth (m < 1 ? year - 1 : (m > 12 ? year + 1 : year), (m < 1 ? m + 12 : (m > 12 ? m - 12 : m))))
											continue;

										/* 検査する日を設定 */
										double date = this.getJulianDay (year, m, tmp);

										/* 期間内に存在するなら */
										if ((cond[0] == -1 || cond[0] <= date) && (cond[1] == -1 || date < cond[1]))
										{
											/* 該当日検査結果一覧に格納 */
											condD.Add (date);
										}
									}
								}
								/* 旧暦日付指定の場合 */
								else if (str.StartsWith ("旧"))
								{
									/* 旧暦を抽出する */
									str = str.Substring (1);

									/* 数値でないなら次データへ */
									if (!int.TryParse (str, out tmp) || tmp < 1 || 30 < tmp)
										goto DAYLIST_NEXTDATA;

									/* 旧暦日付から新暦日付に変換する */
									for (int m = 0; m < moonList.Count; m++)
									{
										// mData[1] is the first day of a lunar month and mData[2]
										// its length, so lunar day 30 only exists in 30-day
										// months.
										double[] mData = (double[]) moonList[m];

										/* 旧暦日付から新暦日付を求める */
										double date = mData[1] + tmp - 1;

										/* 対象月に日付が存在し、期間内に存在するなら */
										if (tmp <= mData[2] && (cond[0] == -1 || cond[0] <= date) && (cond[1] == -1 || date < cond[1]))
										{
											/* 該当日検査結果一覧に格納 */
											condD.Add (date);
										}
									}
								}
								/* 曜日の日付指定の場合 */
								else if (str.Length >= 3 && Array.IndexOf (dowName, str.Substring (0, 3)) > -1)
								{
									/* 日付を抽出する */
									if (!int.TryParse (str.Substring (3), out tmp) && str.Substring (3) != "" || str.Substring (3) != "" && tmp < 1 || 5 < tmp)
										goto DAYLIST_NEXTDATA;

									/* 開始、終了日の指定 */
									double dS = Math.Max (cond[0], this.getJulianDay (year, -1, 1));
									// The search window runs from month -1 (November of the year
									// before) to month 15 (March of the next year); Math.Max
									// ignores an open start of -1, but the end needs the explicit
									// -1 check since Math.Min would pick it.
									double dE = cond[1] != -1 ? Math.Min (cond[1], this.getJulianDay (year, 15, 1)) : this.getJulianDay (year, 15, 1);

									/* 最初の該当曜日を判定する */
									int dow = Array.IndexOf (dowName, str.Substring (0, 3)) - (int) this.getDateByJulianDay (dS).DayOfWeek;
									// Steps forward to the first wanted weekday: a Thursday start
									// wanting Monday gives 1 - 4 = -3, so 4 days are added.
									dS += (dow < 0 ? dow + 7 : dow);

									/* 指定曜日内であること且つ、指定曜日までならループ */
									for (double d = dS; d < dE; d += 7)
									{
										// (Day + 6) / 7 gives the week of the month; day 8 gives
										// 2. An empty number leaves tmp at zero, which takes every
										// such weekday in the period.
										if (tmp == 0 || (this.getDateByJulianDay (d).Day + 6) / 7 == tmp)
										{
											condD.Add (d);
										}
									}
								}
								/* 十干の日付指定の場合 */
								else if (Array.IndexOf (jikkan, str) > -1)
								{
									/* 開始、終了日の指定 */
									double dS = Math.Max (cond[0], this.getJulianDay (year, -1, 1));
									double dE = cond[1] != -1 ? Math.Min (cond[1], this.getJulianDay (year, 15, 1)) : this.getJulianDay (year, 15, 1);

									/* 最初の該当十干を判定する */
									int dow = Array.IndexOf (jikkan, str) - (int) Math.Floor (dS) % 10;
									// The stem of a day is taken as floor(JD) mod 10; a negative
									// difference wraps by 10, so the first hit is never before dS.
									dS += (dow < 0 ? dow + 10 : dow);

									/* 期間内の指定十干をループ */
									for (double d = dS; d < dE; d += 10)
									{
										// Each day keeps the .125 fraction of dS, so it stays at
										// midnight Japan time.
										condD.Add (d);
									}
								}
								/* 十二支の日付指定の場合 */
								else if (Array.IndexOf (junishi, str) > -1)
								{
									/* 開始、終了日の指定 */
									double dS = Math.Max (cond[0], this.getJulianDay (year, -1, 1));
									double dE = cond[1] != -1 ? Math.Min (cond[1], this.getJulianDay (year, 15, 1)) : this.getJulianDay (year, 15, 1);

									/* 最初の該当十二支を判定する */
									int dow = Array.IndexOf (junishi, str) - ((int) Math.Floor (dS) + 2) % 12;
									// The branch of a day is taken as (floor(JD) + 2) mod 12, with
									// the same wrap rule as the stems.
									dS += (dow < 0 ? dow + 12 : dow);

									/* 期間内の指定十二支をループ */
									for (double d = dS; d < dE; d += 12)
									{
										condD.Add (d);
									}
								}
								/* 黄経周期の日付指定の場合 */
								else if (str.StartsWith ("EL"))
								{
									/* EL を抽出する */
									str = str.Substring (2);

									/* 範囲外なら次データへ */
									if (!int.TryParse (str, out tmp) || tmp < 0 || 360 <= tmp)
										goto DAYLIST_NEXTDATA;

									/* 黄経周期が期間内なら 1 月1 日からの日数を求める（15 時以降が翌日と判定） */
									double date = this.getJulianDay (year, this.getDateBySunEL (year, tmp));
									// Subtracting 0.125 makes Japan midnight the whole-day
									// boundary; past noon the day is marked .625, otherwise .125.
									// A time of 16:48 on day X gives X + 0.625.
									date = Math.Floor (date - 0.125) + ((date - 0.125) % 1 > 0.5 ? 0.625 : 0.125);

									/* 期間内に存在するなら */
									if ((cond[0] == -1 || cond[0] <= date) && (cond[1] == -1 || date < cond[1]))
									{
										/* 該当日検査結果一覧に格納 */
										condD.Add (date);
									}
								}
								/* 月齢の日付指定の場合 */
								else if (str.StartsWith ("MP"))
								{
									/* MP を抽出する */
									str = str.Substring (2);

									/* 範囲外なら次データへ */
									if (!int.TryParse (str, out tmp) || tmp < 0 || 28 <= tmp)
										goto DAYLIST_NEXTDATA;

									/* 開始、終了日の指定 */
									double dS = Math.Max (cond[0], this.getJulianDay (year, -1, 1));
									// Each day in the same November-to-March window is tested
									// against the moon-phase number.
									double dE = cond[1] != -1 ? Math.Min (cond[1], this.getJulianDay (year, 15, 1)) : this.getJulianDay (year, 15, 1);

									/* 月齢が期間内なら 1 月1 日からの日数を求める（15 時以降が翌日と判定） */
									for (double d = dS; d < dE; d += 1)
									{
										/* 月齢 */
										DateTime date = this.getDateByJulianDay (d);
										double age = this.getMoonPhase (date.Year, date.Month, date.Day);
										double age2 = this.getMoonPhase (date.Year, date.Month, date.Day + 1);
										// age and age2 are the phase at this and the next midnight
										// on a 0-28 scale; tmp 0 also matches when the phase wraps
										// past 28. age3 is the phase at noon rounded up, deciding
										// the midnight or noon marker.
										int age3 = (int) Math.Ceiling (this.getMoonPhase (date.Year, date.Month, date.Day + 0.5)) % 28;

										/* 月齢の指定範囲内なら */
										if (age <= tmp && tmp < age2 || tmp == 0 && age2 < age)
										{
											condD.Add (d + (age3 == tmp ? 0 : 0.5));
										}
									}
								}
								/* それ以外なら次データへ */
								else
									goto DAYLIST_NEXTDATA;

								/* 結果格納 */
								if (k == 0)
								{
									/* 期間指定の結果を格納 */
									eDays = condD;
								}
								else
								{
									/* 期間指定の結果と照合を行う */
									for (int l = 0; l < eDays.Count; l++)
									{
										/* 除外になる場合、削除と以下の検査を引き継ぐ */
										double date = (double) eDays[l];
										// Keeps a day only if the later value produced the same
										// calendar day at either the midnight or noon marker;
										// IndexOf compares the boxed doubles by exact value.
										if (condD.IndexOf (Math.Floor (date) + 0.125) < 0 && condD.IndexOf (Math.Floor (date) + 0.625) < 0)
										{
											eDays.RemoveAt (l);
											// Stepping back keeps the index on the element that
											// moved into the removed slot.
											l--;
										}
									}
								}
								break;
							/* 日付補正 */
							case 4:
								/* 加減算を抽出する */
								int direction = 0;
								// direction 0 means nearest ("+-" or empty), 1 later, 2 earlier;
								// an unsigned non-empty value drops the row, and a plain number
								// with "+-" is dropped below.
								if (str.StartsWith ("+-"))
								{
									str = str.Substring (2);
									direction = 0;
								}
								else if (str.StartsWith ("+"))
								{
									str = str.Substring (1);
									direction = 1;
								}
								else if (str.StartsWith ("-"))
								{
									// A leading '-' shifts every day earlier, e.g. "-1" moves each
									// entry back one day.
									str = str.Substring (1);
									direction = 2;
								}
								else if (str != "")
									goto DAYLIST_NEXTDATA;

								/* 数値の場合 */
								if (int.TryParse (str, out tmp))
								{
									/* 加減算指定がない場合 */
									if (direction == 0)
										goto DAYLIST_NEXTDATA;

									/* 年初からの日数を設定 */
									for (int l = 0; l < eDays.Count; l++)
									{
										/* 加算 or 減算を実行 */
										eDays[l] = (double) eDays[l] + (direction == 1 ? tmp : -tmp);
									}
								}
								/* 曜日の日付の場合 */
								else if (Array.IndexOf (dowName, str) > -1)
								{
									/* 年初からの日数を設定 */
									for (int l = 0; l < eDays.Count; l++)
									{
										/* 曜日の補正日数と補正後を算出 */
										double date = (double) eDays[l];
										DateTime dateRes = this.getDateByJulianDay (date);
										int dow = Array.IndexOf (dowName, str) - (int) dateRes.DayOfWeek;

										/* 最も近い曜日に補正 */
										if (direction == 0)
											dow = dow > 3 ? dow - 7 : (dow < -3 ? dow + 7 : dow);
										/* 後の曜日に補正 */
										else if (direction == 1)
											dow = dow < 0 ? dow + 7 : dow;
										else
											dow = dow > 0 ? dow - 7 : dow;

										/* 加算 or 減算を実行 */
										eDays[l] = date + dow;
									}
								}
								/* 十干の補正をする場合 */
								else if (Array.IndexOf (jikkan, str) > -1)
								{
									/* 年初からの日数を設定 */
									for (int l = 0; l < eDays.Count; l++)
									{
										/* 十干の補正日数を算出 */
										double date = (double) eDays[l];
										DateTime dateRes = this.getDateByJulianDay (date);
										int dow = Array.IndexOf (jikkan, str) - (int) Math.Floor (date) % 10;

										/* 最も近い十干に補正 */
										if (direction == 0)
											dow = dow > 5 ? dow - 10 : (dow < -5 ? dow + 10 : (Math.Abs (dow) == 5 ? (dateRes.Hour < 12 ? -5 : 5) : dow));
										/* 後の十干に補正 */
										else if (direction == 1)
											dow = dow < 0 ? dow + 10 : dow;
										else
											dow = dow > 0 ? dow - 10 : dow;

										/* 加算 or 減算を実行 */
										eDays[l] = date + dow;
									}
								}
								/* 十二支の補正をする場合 */
								else if (Array.IndexOf (junishi, str) > -1)
								{
									/* 年初からの日数を設定 */
									for (int l = 0; l < eDays.Count; l++)
									{
										/* 十二支の補正日数を算出 */
										double date = (double) eDays[l];
										DateTime dateRes = this.getDateByJulianDay (date);
										int dow = Array.IndexOf (junishi, str) - ((int) Math.Floor (date) + 2) % 12;

										/* 最も近い十二支に補正 */
										if (direction == 0)
											dow = dow > 6 ? dow - 12 : (dow < -6 ? dow + 12 : (Math.Abs (dow) == 6 ? (dateRes.Hour < 12 ? -6 : 6) : dow));
										/* 後の十二支に補正 */
										else if (direction == 1)
											dow = dow < 0 ? dow + 12 : dow;
										else
											dow = dow > 0 ? dow - 12 : dow;

										/* 加算 or 減算を実行 */
										eDays[l] = date + dow;
									}
								}
								/* 月齢の場合 */
								else if (str.StartsWith ("MP"))
								{
									/* MP を抽出する */
									str = str.Substring (2);

									/* 範囲外なら次データへ */
									if (!int.TryParse (str, out tmp) || tmp < 0 || 28 <= tmp)
										goto DAYLIST_NEXTDATA;

									/* 加減算日数を指定する */
									int diffP = -1;
									// Days back and forward to the nearest matching moon phase
									// within 31 days; -1 means not found or that side was not
									// searched.
									int diffL = -1;

									/* 年初からの日数を設定 */
									for (int l = 0; l < eDays.Count; l++)
									{
										/* 指定日 */
										double date = (double) eDays[l];

										/* 前方向の検査日数 */
										if (direction != 1)
										{
											// Skipped for direction 1; day j back from the entry
											// is tested the same way as the MP day rule.
											for (int j = 0; j < 31; j++)
											{
												/* 指定日を遡る */
												DateTime dateIns = this.getDateByJulianDay (date - j);

												/* 月齢 */
												double age = this.getMoonPhase (dateIns.Year, dateIns.Month, dateIns.Day);
												double age2 = this.getMoonPhase (dateIns.Year, dateIns.Month, dateIns.Day + 1);

												/* 月齢の指定範囲内なら */
												if ((age <= tmp && tmp < age2) || (tmp == 0 && age2 < age))
												{
													diffP = j;
													break;
												}
											}
										}

										/* 後方向の検査日数 */
										if (direction != 2)
										{
											// Skipped for direction 2; searches forward from the
											// entry itself.
											for (int j = 0; j < 31; j++)
											{
												/* 指定日から進む */
												DateTime dateIns = this.getDateByJulianDay (date + j);

												/* 月齢 */
												double age = this.getMoonPhase (dateIns.Year, dateIns.Month, dateIns.Day);
												double age2 = this.getMoonPhase (dateIns.Year, dateIns.Month, dateIns.Day + 1);

												/* 月齢の指定範囲内なら */
												if ((age <= tmp && tmp < age2) || (tmp == 0 && age2 < age))
												{
													diffL = j;
													break;
												}
											}
										}

										/* 加減算日数を算出 */
										int diff = diffP == -1 ? diffL : (diffL == -1 ? -diffP :
										(diffP > diffL ? diffL : (diffP < diffL ? -diffP : (this.getDateByJulianDay (date).Hour < 12 ? -diffP : diffL))));
										// With one side found, that side is used; with both, the
										// nearer wins, and a tie goes back before noon and forward
										// otherwise, e.g. 3 back and 5 forward gives -3.
										eDays[l] = date + diff;
									}
								}
								/* 空白以外なら次データへ */
								else if (str != "")
									goto DAYLIST_NEXTDATA;
								break;
						}
					}
				}

				/* 当該年月に存在する日付を格納 */
				for (int i = 0; i < eDays.Count; i++)
				{
					/* 存在する日付なら格納 */
					DateTime eD = this.getDateByJulianDay ((double) eDays[i]);
					// Only days falling in the requested year and month are kept; labels for the
					// same day are joined with "・", and index 0 of dayList is unused.
					if (eD.Year == year && eD.Month == month)
						dayList[eD.Day] = dayList[eD.Day] != null ? dayList[eD.Day] + "・" + eData[5] : eData[5];
				}
				// Any malformed field jumps here, dropping the whole row even if some of its
				// columns were already applied.
				DAYLIST_NEXTDATA:;
			}

			/* 返り値 */
			return dayList;
		}

		/// <summary>
		/// 指定された年月の全ての二十四節季、雑節を返す
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <returns>二十四節季、雑節の一次元配列</returns>
		public string[] getSekki (int year, int month)
		{
			/* 未初期化の場合 */
			if (this.sekkiList == null)
			{
				/* CSV 取り込み */
				CSV csv = new CSV ("節気雑節.csv");
				this.sekkiList = csv.read ();
			}
			// Gives one slot per day with the joined term labels, null where none apply.
			return this.parseEventDayData (this.sekkiList, year, month);
		}

		/// <summary>
		/// 指定された年月の全ての祝祭日を返す
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <returns>祝祭日の一次元配列</returns>
		public string[] getHoliday (int year, int month)
		{
			/* 未初期化の場合 */
			if (this.holidayList == null)
			{
				/* CSV 取り込み */
				CSV csv = new CSV ("祝祭日.csv");
				this.holidayList = csv.read ();
			}
			// Labels from the CSV rules come first; the two passes below then add substitute
			// holidays and sandwiched rest days to the same array.
			string[] list = this.parseEventDayData (this.holidayList, year, month);

			/* 国民の祝日で制定限定の休日部分の検査 */
			/* 振替休日検査 */
			for (int i = 1; i < list.Length - 1; i++)
			{
				/* 制度施行前なら */
				if (year <= 1973 && !(year == 1973 && (month > 4 || month == 4 && i >= 12)))
					continue;

				/* 休日でないなら */
				if (list[i] == null)
					continue;

				/* 日曜でないか、2006 年以前で翌日が休日なら */
				if (new DateTime (year, month, i).DayOfWeek != DayOfWeek.Sunday || year <= 2006 && list[i + 1] != null)
					continue;

				/* 振替休日を状態を探し振替休日に変更する */
				for (int j = i + 1; j <= DateTime.DaysInMonth (year, month); j++)
				{
					/* 平日以外なら次へ */
					if (list[j] != null)
						continue;

					// A Sunday holiday moves to the first unlabelled later day in the same month;
					// from 1973-04-12 on, and through 2006 only when the next day is not a
					// holiday.
					list[j] = "振替休日";
					break;
				}
			}

			/* 国民の休日検査 */
			for (int i = 1; i < list.Length - 2; i++)
			{
				/* 制度施行前なら */
				if (year <= 1985 && !(year == 1985 && month == 12 && i >= 27))
					continue;

				/* 休日以外か振替休日なら */
				if (list[i] == null || list[i] == "振替休日")
					continue;

				/* 祝日に挟まれた平日でないなら */
				if (list[i + 1] != null || list[i + 2] == null)
					continue;

				/* 国民の休日に定義されるなら */
				if (2006 < year || new DateTime (year, month, i + 1).DayOfWeek > DayOfWeek.Monday)
				{
					// From 1985-12-27, one unlabelled day between two holidays gets this label,
					// through 2006 only if it is Tuesday or later; i += 1 also steps past it.
					list[i += 1] = "国民の休日";
				}
			}

			/* 返り値 */
			return list;
		}

		/// <summary>
		/// 指定年前後の新月を基準とした旧暦月の一覧を返す
		/// </summary>
		/// <param name="year">年</param>
		/// <returns>旧暦月データ（旧暦月、朔日の通日、日数、中気区分、閏月調整、閏月判定）の一次元配列</returns>
		public ArrayList getNewMoonDate (int year)
		{
			// Principal-term longitudes; (i + 11) % 12 makes entry 0 start at 270.
			int[] chukiEL = {300,330,0,30,60,90,120,150,180,210,240,270};
			ArrayList lunarMonths = new ArrayList();

			/* 指定年の旧年末と新年始を対象にして中気の日時を求める */
			double[] chukiDays = new double[16];
			for (int i = 0, j = -1; i < 16; i++)
			{
				// j is -1 for entry 0, 0 for entries 1 to 12 and 1 for 13 to 15, so the 16 term
				// times run from the previous year's 270 term to the next year's 0 term.
				chukiDays[i] = this.getJulianDay (year + j, this.getDateBySunEL (year + j, chukiEL[(i + 11) % 12]));

				/* 十一月中気から二月中気まで */
				if (i % 12 == 0)
					j = j + 1;
			}

			/* 中気、節気の処理 */
			double newMoon = chukiDays[0] - this.getMoonAge (chukiDays[0]);
			for (int i = 0; i < 16;)
			{

				/* 日付定義 */
				double[] moonData = new double[6];

				/* 新月日＝年初からの通算日数 */
				moonData[1] = Math.Floor (newMoon - 0.125) + 0.125;

				/* 新月となる前後の正中時刻が 15 時を跨ぐ場合は考慮する */
				moonData[2] = Math.Floor (newMoon + 40 - this.getMoonAge (newMoon + 40) - 0.125) + 0.125 - moonData[1];

				/* 閏月は初期値を設定する */
				moonData[3] = 0;

				/* 閏月期間は初期値を設定する */
				moonData[4] = 0;

				/* 閏月判定の初期値を設定する */
				moonData[5] = 0;

				/* 当月内の中気を処理する */
				for (; i < 16 && moonData[1] <= chukiDays[i] && chukiDays[i] < moonData[1] + moonData[2]; i++)
				{
					/* 対象旧年の場合、一桁月 */
					if (moonData[3] < 2)
						moonData[3] = (i % 12) == 0 ? 2 : ((i % 12) == 3 ? 3 : ((i % 12) == 6 ? 4 : ((i % 12) == 9 ? 5 : 1)));

					/* 四番目以降の中気 */
					if (i > 0 && (i % 3) == 0)
					{
						/* 閏月期間は初期値を設定する */
						moonData[4] = 0;

						// On every third term after the first, earlier months back to the last
						// month whose class is 2 or more get [4] set to the count of months ahead
						// to the current one; class 2 to 5 marks terms 0, 3, 6 and 9 of each
						// twelve, 1 any other term, 0 none.
						int j = lunarMonths.Count - 1;
						int k = 1;
						for (; j >= 0; j--, k++)
						{
							double[] moonDataIns = (double[]) lunarMonths[j];

							/* 対象の旧月に存在するなら */
							if (moonDataIns[3] >= 2)
								break;

							/* 閏月期間を調整する */
							moonDataIns[4] = k;
						}
					}
				}

				/* 日付一覧に格納 */
				lunarMonths.Add (moonData);

				/* 次月に進む */
				newMoon += 40 - this.getMoonAge (newMoon + 40);
			}

			/* 閏月と旧暦月を設定するため回転 */
			for (int i = 0, j = 9; i < lunarMonths.Count; i++)
			{

				/* 当月データ */
				double[] moonData = (double[]) lunarMonths[i];

				/* 旧暦月指定と紐づき中気 */
				int anchorMonth = 0;
				// Reads the class of the month [4] steps ahead and maps it to the value j must
				// match; the first month holds class 2, so j 9 advances to 10 and it becomes month
				// 11.
				switch ((int) ((double[]) lunarMonths[i + (int) moonData[4]])[3])
				{
					case 2:
						anchorMonth = 9;
						break;
					case 3:
						anchorMonth = 0;
						break;
					case 4:
						anchorMonth = 3;
						break;
					case 5:
						anchorMonth = 6;
						break;
				}

				/* 旧暦月が紐づきと一致しているか、旧暦月が中限界区間(該当月に定義なく 30 日まで延長すれば定義できる区間)で対象旧月なら */
				if ((j + moonData[4]) % 12 == anchorMonth || (((j + moonData[4] + 6 - anchorMonth) % 12 > 5) && moonData[3] != 0 || ((j + moonData[4] + 6 - anchorMonth) % 12 <= 5
				&& ((j < 9 && (i - j) == 3) || (j >= 9 && j - i == 9)))))
				{
					// The month keeps regular numbering; otherwise it is either flagged leap and
					// repeats the previous number, or numbering jumps ahead.
					j = (j + 1) % 12;
				}
				else if ((j + moonData[4] + 6 - anchorMonth) % 12 > 5)
				{
					/* 閏月判定を格納 */
					moonData[5] = 1;
				}
				else
				{
					/* 年始から紐づき中気までの通算月数 */
					int add = anchorMonth - j - (int) moonData[4];
					// The months to skip wrap within 0 to 11.
					if (add < 0) add += 12;

					/* 閏月判定を格納して実月を決定 */
					j = (j + add + 1) % 12;

					/* 当月データを回転する */
					for (int k = i - 1; k >= 0; k--)
					{
						double[] moonRoll = (double[]) lunarMonths[k];
						// Renumbers earlier months keeping 1 to 12, e.g. 11 with add 2 gives (10 +
						// 2) % 12 + 1 = 1; each leap flag cleared uses up one skipped month.
						moonRoll[0] = (moonRoll[0] - 1 + add) % 12 + 1;

						/* 閏月なら */
						if (moonRoll[5] == 1)
						{
							/* 閏月判定を禁止する */
							moonRoll[5] = 0;

							/* 求めた月数をマイナス、またはそれ以下なら終了 */
							add -= 1;
							if (add <= 0)
								break;
						}
					}
				}

				/* 旧暦月判定を格納 */
				moonData[0] = j + 1;
			}
			// Covers the lunar months from about the previous year's end into the start of the
			// next year.
			return lunarMonths;
		}

		/// <summary>
		/// date (refresh で変更可能)のユリウス通日を返す
		/// </summary>
		/// <returns>日本標準時 0 時時点のユリウス通日</returns>
		public double getJulianDay ()
		{
			/* この日の開始時刻 */
			DateTime d = new DateTime (this.date.Year, this.date.Month, this.date.Day, 0, 0, 0, DateTimeKind.Utc).AddHours (-9);

			/* 通算日数(日本標準時) */
			return 2440587.5 + (d - unix).TotalDays;
		}

		/// <summary>
		/// 指定年の経過日数からユリウス通日を返す

		/// 日本標準時で計算する
		/// </summary>
		/// <param name="year">指定の年</param>
		/// <param name="days">指定の年の経過日数(小数可)</param>
		/// <returns>ユリウス通日</returns>
		public double getJulianDay (int year, double days)
		{
			/* 指定年の 1 月 1 日 */
			DateTime d = new DateTime (year, 1, 1, 0, 0, 0, DateTimeKind.Utc);

			/* 経過日数を加算 */
			d = d.AddDays (days - 1);

			/* 日本標準時に合わせる */
			d = d.AddHours (-9);

			/* 通算日数(日本標準時) */
			return 2440587.5 + (d - unix).TotalDays;
		}

		/// <summary>
		/// 指定された年月日のユリウス通日を返す

		/// 日本標準時で計算する
		/// </summary>
		/// <param name="year">指定の年</param>
		/// <param name="month">指定の月</param>
		/// <param name="date">指定の日(小数可)</param>
		/// <returns>ユリウス通日</returns>
		public double getJulianDay (int year, int month, double date)
		{
			/* 指定年の 1 月 1 日 */
			DateTime d = new DateTime (year, 1, 1, 0, 0, 0, DateTimeKind.Utc);

			/* 経過月数、日数を加算 */
			d = d.AddMonths (month - 1);
			// Month and day may be out of range or fractional; AddMonths and AddDays roll over,
			// e.g. (2024, 13, 1) gives 2025-01-01 and (2024, -1, 1) gives 2023-11-01.
			d = d.AddDays (date - 1);
			// Midnight Japan time is 15:00 UTC the day before, so 2024-01-01 gives 2460310.5 -
			// 0.375 = 2460310.125.
			d = d.AddHours (-9);

			/* 通算日数(日本標準時) */
			return 2440587.5 + (d - unix).TotalDays;
		}

		/// <summary>
		/// ユリウス通日から日付を返す
		/// </summary>
		/// <param name="jday">通算日数</param>
		/// <returns>日付</returns>
		public DateTime getDateByJulianDay (double jday)
		{
			/* 日付変換 */
			jday -= 1721425.125;
			// 1721425.125 is the Julian day of 0001-01-01 midnight Japan time, so the DateTime
			// shows Japan time; the (long) cast drops any part of a tick.
			return new DateTime ((long) (jday * 3600 * 24 * 1e7));
		}

		/// <summary>
		/// 2000 年 1 月 1 日 12 時を基準に太陽の平均黄経を返す
		/// </summary>
		/// <param name="T">当該日と 2000 年 1 月 1 日 12 時との通算日数</param>
		/// <returns>太陽の平均黄経</returns>
		private double getSunMEL (double T)
		{
			/* 周期摂動項 */
			double[] tpA = { 36000.7695, 280.4659, 1.9147, 0.02, -0.0048, 0.002, 0.0018, 0.0018, 0.0015, 0.0013, 0.0007, 0.0007, 0.0007, 0.0006, 0.0005, 0.0005, 0.0004, 0.0004 };
			double[] tpD = { 0.0, 0.0, 35999.05, 71998.1, 35999.0, 32964.0, 19.0, 445267.0, 45038.0, 22519.0, 65929.0, 3035.0, 9038.0, 33718.0, 155.0, 2281.0, 29930.0, 31557.0 };
			double[] tpA2 = { 0.0, 0.0, 267.52, 265.1, 268.0, 158.0, 159.0, 208.0, 254.0, 352.0, 45.0, 110.0, 64.0, 316.0, 118.0, 221.0, 48.0, 161.0 };

			/* ユリウス世紀数に変換 */
			T = T / 36525;

			/* 黄経を取る */
			double res = 0;
			// Terms 0 and 1 have zero angle, so term 0 adds a rate times T and term 1 a constant;
			// terms 0 and 4 scale with T, the rest are periodic.
			for (int i = 17; i >= 0; i--)
			{
				double d = (tpD[i] * T + tpA2[i]) * Math.PI / 180;
				if (i == 0 || i == 4)
				{
					res += tpA[i] * T * Math.Cos(d);
				}
				else
				{
					res += tpA[i] * Math.Cos(d);
				}
			}
			res %= 360;
			// The C# % operator keeps the sign, so negative results are lifted into 0 to 360.
			return res < 0 ? res + 360 : res;
		}

		/// <summary>
		/// 2000 年 1 月 1 日 12 時を基準に太陽の視黄経を返す
		/// </summary>
		/// <param name="T">当該日と 2000 年 1 月 1 日 12 時との通算日数</param>
		/// <returns>太陽の黄経</returns>
		private double getSunEL (double T)
		{
			/* 太陽の平均黄経を補正する */
			double res = (this.getSunMEL (T) - 0.0057 + 0.0048 * Math.Cos ((1934 * T / 36525 + 145) * Math.PI / 180)) % 360;
			// The same sign rule applies after the correction term is added.
			return res < 0 ? res + 360 : res;
		}

		/// <summary>
		/// 指定した時刻の月齢を返す
		/// </summary>
		/// <param name="T">ユリウス通日</param>
		/// <returns>月齢</returns>
		public double getMoonAge (double T)
		{
			double res = T;
			int count = 0;
			bool loop;
			do
			{
				count++;
				// getSunMEL takes days since JD 2451545 while getMoonEL takes a Julian day, hence
				// the subtraction.
				double D = this.getMoonEL (res) - this.getSunMEL (res - 2451545);
				if (D < 0)
					D += 360;
				// Steps back in proportion to the moon-sun angle, e.g. D 180 moves res 10 days
				// earlier.
				res -= 20 * D / 360;
				// The loop runs at least 10 times and until the angle is at most 0.001; T - res is
				// then the days since the new moon.
				loop = D > 0.001 || count < 10;
			} while (loop);
			return T - res;
		}

		/// <summary>
		/// 指定した時刻の月相を返す
		/// </summary>
		/// <param name="year">年</param>
		/// <param name="month">月</param>
		/// <param name="date">日</param>
		/// <returns>月相</returns>
		public double getMoonPhase (int year, int month, double date)
		{
			double T = this.getJulianDay (year, month, date);
			double D = this.getMoonEL (T) - this.getSunMEL (T - 2451545);
			D %= 360;
			// Maps the moon-sun angle onto 0 to 28, e.g. 180 degrees gives 14.
			return (D < 0 ? D + 360 : D) * 28 / 360;
		}

		/// <summary>
		/// 月の黄経を返す
		/// </summary>
		/// <param name="T">ユリウス通日</param>
		/// <returns>月の黄経</returns>
		private double getMoonEL (double T)
		{
			/* 周期摂動項 */
			double[] tpA = { 0.0, 6.2888, 1.274, 0.6583, 0.2136, 0.1851, 0.1144, 0.0588,
			    0.0571, 0.0533, 0.0458, 0.0409, 0.0347, 0.0304, 0.0154, 0.0125, 0.0110, 0.0107,
			    0.0100, 0.0085, 0.0079, 0.0068, 0.0052, 0.0050, 0.0040, 0.0040, 0.0040, 0.0038,
			    0.0037, 0.0028, 0.0027, 0.0026, 0.0024, 0.0023, 0.0022, 0.0021, 0.0021, 0.0021,
			    0.0018, 0.0016, 0.0012, 0.0011, 0.0009, 0.0008, 0.0007, 0.0007, 0.0007, 0.0007,
			    0.0006, 0.0006, 0.0005, 0.0005, 0.0005, 0.0004, 0.0004, 0.0003, 0.0003, 0.0003,
			    0.0003, 0.0003, 0.0003, 0.0003 };
			double[] tpD = { 481267.8809, 477198.868, 413335.35, 890534.22, 954397.74, 35999.05, 966404.0,
			    63863.5, 377336.3, 1367733.1, 854535.2, 441199.8, 445267.1, 513197.9, 75870.0, 1443603.0,
			    489205.0, 1303870.0, 1431597.0, 826671.0, 449334.0, 926533.0, 31932.0, 481266.0, 1331734.0,
			    1844932.0, 133.0, 1781068.0, 541062.0, 1934.0, 918399.0, 1379739.0, 99863.0, 922466.0,
			    818536.0, 990397.0, 71998.0, 341337.0, 401329.0, 1856938.0, 1267871.0, 1920802.0, 858602.0,
			    1403732.0, 790672.0, 405201.0, 485333.0, 27864.0, 111869.0, 2258267.0, 1908795.0,
			    1745069.0, 509131.0, 39871.0, 12006.0, 958465.0, 381404.0, 349472.0, 1808933.0, 549197.0,
			    4067.0, 2322131.0 };
			double[] tpA2 = { 218.3162, 44.963, 10.74, 145.7, 179.93, 87.53, 276.5, 124.2, 13.2, 280.7,
			    148.2, 47.4, 27.9, 222.5, 41, 52, 142, 246, 315, 111, 188, 323, 107, 205, 283, 56, 29,
			    21, 259, 145, 182, 17, 122, 163, 151, 357, 85, 16, 274, 152, 249, 186, 129, 98, 114, 50,
			    186, 127, 38, 156, 90, 24, 242, 223, 187, 340, 354, 337, 58, 220, 70, 191 };

			/* 月の黄経を返す */
			T = (T - 2451545) / 36525; // 西暦 2000 年 1 月 1 日 12 時からのユリウス世紀数

			/* 黄経を取る */
			double D = tpD[0] * T + tpA2[0];
			// Term 0 is the linear base; every later term adds a periodic correction.
			for (int i = 1; i < tpA.Length; i++)
			{
				D += tpA[i] * Math.Cos((tpD[i] * T + tpA2[i]) * Math.PI / 180);
			}
			D %= 360;
			if (D < 0)
				D += 360;
			return D;
		}

		/// <summary>
		/// 指定年において太陽黄経が指定の角度に至る日時を求める
		/// </summary>
		/// <param name="year">対象とする年</param>
		/// <param name="angle">黄経値(0 が春分点)</param>
		/// <returns>年初からの通算日数</returns>
		private double getDateBySunEL (int year, double angle)
		{
			/* 年初の 2000 年 1 月 1 日 12 時からの日数 */
			double jday = this.getJulianDay (year, 0) - this.getJulianDay (2000, 1.5);
			// jday counts days from getJulianDay(2000, 1.5) to getJulianDay(year, 0), midnight
			// Japan time on 31 December of the year before, and tEL is the sun's longitude then.
			double tEL = this.getSunEL (jday);

			/* 年末後、年始値に至る可能性がある場合は補正値とすする */
			double amend;
			// A target below the starting longitude is only reached after passing 360 back to 0,
			// so it is searched with -360 applied.
			if (angle < tEL)
				amend = -360;
			else
				amend = 0;

			/* 初期値は「(求める黄経 - 指定値の黄経)/ 360 で 1 年間の増減を補正した値」として探索を始める*/
			double searchDays = Math.Floor ((angle - tEL - amend) * 0.9);

			do
			{
				/* 求める黄経を求まり次第ループ脱却 */
				double currentEL = this.getSunEL (searchDays + jday);
				if (currentEL < tEL)
					tEL += amend;
				// Stops on the first day whose longitude reaches the target while the previous
				// day's was below it.
				if (currentEL >= angle && tEL < angle)
				{
					/* 求める黄経が見つかったら、前日との間を補間する */
					searchDays += (angle - currentEL) / (currentEL - tEL);
					// A second step refines the first linear estimate.
					searchDays += (angle - this.getSunEL (searchDays + jday)) / (currentEL - tEL);
					break;
				}
				else
				{
					/* まだ探索中なら翌日に進む */
					tEL = currentEL;
					// Moves on one day; the result adds 0.375 day and subtracts (58 + 0.44 × (year
					// − 1990)) seconds.
					searchDays += 1;
				}
			} while (true);

			/* 時間を返す（15:00 以降を前日で返す） */
			return searchDays + 0.375 - (58 + 0.44 * (year - 1990)) / 86400.0;
		}

		/// <summary>
		/// date を指定した日付に変更する
		/// </summary>
		/// <param name="date">日</param>
		public void refresh (DateTime date)
		{
			this.date = date;
		}

		/// <summary>
		/// date を指定した月数だけ移動する
		/// </summary>
		/// <param name="month">差分</param>
		public void refresh (int month)
		{
			// AddMonths keeps the day where it can and clamps it to the month end, e.g. 31 January
			// + 1 gives the last day of February.
			this.date = this.date.AddMonths (month);
		}

		/// <summary>
		/// 指定した日付で初期化する
		/// </summary>
		/// <param name="date">日付</param>
		public Calendar (DateTime date)
		{
			this.date = date;
		}

		/// <summary>
		/// Julian Date の算出に使用する、1970 年 01 月 01 日時点の DateTime
		/// </summary>
		static DateTime unix = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	}
}
