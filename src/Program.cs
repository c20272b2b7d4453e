/*
 * Runs the main window's message loop on a single-threaded apartment.
 */
using System;
using System.Windows.Forms;

namespace SolvaTro {
	internal static class Program {
		[STAThread]
		private static void Main() {
			Application.Run(new MainWindow());
		}
	}
}
