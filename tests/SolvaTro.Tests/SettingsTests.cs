/*
 * Checks XMLSettings' key rules, type locking and culture-independent dates. It also checks that
 * an invalid file stays untouched until DestroyAndInitialize rebuilds it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SolvaTro.Tests {
	public class SettingsTests {
		static string Fresh(string name) {
			string file = Path.Combine(Application.StartupPath, name);
			// Deleting first makes every test start without the file.
			File.Delete(file);
			return file;
		}

		[Fact]
		public void KeysAreTypedAndNeverChangeType() {
			string file = Fresh("rules.xml");
			XMLSettings s = new XMLSettings(file);
			// A missing file is created and counts as valid.
			Assert.True(s.isValid && File.Exists(file));
			Assert.True(s.setIntData("a.b", 5));
			// An int key rejects a string value.
			Assert.False(s.setStringData("a.b", "x"));
			Assert.Equal(5, s.getIntData("a.b", 0));
			Assert.Equal("d", s.getStringData("a.b", "d"));
			// A bool read of an int key gives false, not the default.
			Assert.False(s.getBoolData("a.b", true));
			// A key containing a space is refused.
			Assert.False(s.setIntData("a b", 1));
			s.save();
			Assert.Equal(5, new XMLSettings(file).getIntData("a.b", 0));
			Assert.True(s.clearData("a.b"));
			// Clearing the only child also removes its parent a.
			Assert.False(s.hasData("a"));

			// A date reads back whatever the culture that wrote it.
			DateTime date = new DateTime(2026, 12, 13, 8, 30, 0);
			CultureInfo culture = (CultureInfo) CultureInfo.InvariantCulture.Clone();
			// A dot time separator would break parsing if the date were written in the current
			// culture.
			culture.DateTimeFormat.TimeSeparator = ".";
			CultureInfo old = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = culture;
			try {
				Assert.True(s.setDateTimeData("d", date));
			} finally {
				// The culture is restored even when the set throws, so later tests keep the
				// original culture.
				Thread.CurrentThread.CurrentCulture = old;
			}
			Assert.Equal(date, s.getDateTimeData("d", DateTime.MinValue));
		}

		[Fact]
		public void AnInvalidFileIsNeverSavedOverUntilRebuilt() {
			string file = Fresh("invalid.xml");
			File.WriteAllText(file, "<settings/>");
			XMLSettings s = new XMLSettings(file);
			Assert.False(s.isValid);
			Assert.False(s.setIntData("a", 1));
			Assert.Equal(7, s.getIntData("a", 7));
			s.save();
			// The invalid file is left unchanged byte for byte.
			Assert.Equal("<settings/>", File.ReadAllText(file));

			Assert.True(s.DestroyAndInitialize());
			Assert.True(s.setIntData("a", 1));
			s.save();
			Assert.Equal(1, new XMLSettings(file).getIntData("a", 0));
		}
	}
}
