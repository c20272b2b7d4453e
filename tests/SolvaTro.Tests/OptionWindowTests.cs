/*
 * Exercises the settings dialog opened from the main window's context menu. Choosing a city fills
 * in coordinates that OK saves and Cancel discards. A color theme exported with its background
 * image can then be picked from the theme list and applied again.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SolvaTro.Tests {
	public class OptionWindowTests {
		/// <summary>The settings dialog as 設定(O)... opens it.</summary>
		static OptionWindow Open(MainWindow window) {
			window.ContextMenu.MenuItems[4].PerformClick();
			// Pumping lets the menu handler create and show the dialog before its field is read.
			Ui.Pump();
			return Ui.Get<OptionWindow>(window, "optionWindow");
		}

		[Fact]
		public void ACityFillsTheCoordinatesThatOkSavesAndCancelDrops() {
			MainWindow window = Ui.Start();
			OptionWindow dialog = Open(window);
			// The dialog's first control fills its whole client area.
			Assert.Equal(dialog.ClientSize, dialog.Controls[0].Size);
			Ui.Get<ComboBox>(dialog, "comboLocation").SelectedItem = "札幌";
			Assert.Equal("43", Ui.Get<NumericUpDown>(dialog, "numLatDeg").Text);
			Ui.Click(Ui.Get<Button>(dialog, "okButton"));
			Assert.True(dialog.IsDisposed);
			XMLSettings saved = new XMLSettings("settings.xml");
			// Coordinates are stored in seconds of arc: 155023 / 3600 ≈ 43.06 degrees, the 43 the
			// degree box shows.
			Assert.Equal(155023, saved.getIntData("clock.japanese.latitude", 0));
			Assert.Equal(508876, saved.getIntData("clock.japanese.longitude", 0));
			Assert.Equal(155023 / 3600.0, Ui.Get<double>(window, "clockJLatitude"));

			dialog = Open(window);
			Ui.Get<ComboBox>(dialog, "comboLocation").SelectedItem = "那覇";
			Ui.Click(Ui.Get<Button>(dialog, "cancelButton"));
			// Cancel leaves the file as OK last wrote it, not with 那覇's value.
			Assert.Equal(155023, new XMLSettings("settings.xml").getIntData("clock.japanese.latitude", 0));
			window.Close();
		}

		[Fact]
		public void AThemeExportedWithItsImageAppliesAgainFromTheList() {
			string themes = Path.Combine(Application.StartupPath, "themes");
			// Deleting the earlier copy makes the export produce mine_back.png again.
			File.Delete(Path.Combine(themes, "mine_back.png"));
			string image = Path.Combine(Application.StartupPath, "back.png");
			using (Bitmap bitmap = new Bitmap(8, 8)) bitmap.Save(image);
			MainWindow window = Ui.Start();
			OptionWindow dialog = Open(window);
			Ui.Get<TextBox>(dialog, "txtWindowBackImage").Text = image;
			Ui.Get<Button>(dialog, "btnWindowBackColor").BackColor = Color.FromArgb(0x12, 0x34, 0x56);
			// Answering OK closes any box the export raises.
			Ui.Answering(DialogResult.OK, () => Ui.Call(dialog, "saveColorPackage", Path.Combine(themes, "mine.xml"), true));
			Ui.Click(Ui.Get<Button>(dialog, "cancelButton"));

			dialog = Open(window);
			ComboBox list = Ui.Get<ComboBox>(dialog, "comboPackage");
			Assert.Contains("標準", list.Items.Cast<string>());
			// The list names a theme by its file name without the extension.
			list.SelectedItem = "mine";
			// Applying a theme opens exactly two boxes.
			Assert.Equal(2, Ui.Answering(DialogResult.OK, () => Ui.Call(dialog, "clickSetPackageButton", dialog, System.EventArgs.Empty)).Count);
			// The colors are compared as ARGB, since Color equality also weighs how a color was
			// made.
			Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56).ToArgb(), Ui.Get<Button>(dialog, "btnWindowBackColor").BackColor.ToArgb());
			// The image path now points at the copy stored beside the theme.
			Assert.Equal(Path.Combine(themes, "mine_back.png"), Ui.Get<TextBox>(dialog, "txtWindowBackImage").Text);

			Ui.Click(Ui.Get<Button>(dialog, "okButton"));
			Assert.NotNull(Ui.Get<Image>(window, "windowBackImage"));
			// Only the window background, which has an image, gets an alpha key.
			Assert.True(window.settings.hasData("window.backgroundImageAlpha"));
			Assert.False(window.settings.hasData("calendar.backgroundImageAlpha"));
			window.Close();
		}
	}
}
