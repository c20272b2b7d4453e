using System;
using System.Windows.Forms;

namespace SolvaTro {
	/// <summary>
	/// Hit-testing passes through this label to the form below it, so the main window's WndProc
	/// decides where the caption and the resize edges are.
	/// </summary>
	internal class TPLabel : Label {
		private const int WM_NCHITTEST = 0x84;
		private const int HTTRANSPARENT = -1;

		protected override void WndProc(ref Message m) {
			if (m.Msg == WM_NCHITTEST) {
				m.Result = (IntPtr) HTTRANSPARENT;
			} else {
				base.WndProc(ref m);
			}
		}
	}
}
