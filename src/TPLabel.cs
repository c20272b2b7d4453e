using System;
using System.Windows.Forms;

namespace SolvaTro {
	/// <summary>
	/// Hit-testing passes through this label to the form below it, so the main window's WndProc
	/// decides where the caption and the resize edges are.
	/// </summary>
	internal class TPLabel : Label {
		private const int WM_NCHITTEST = 0x84;
		private const int WM_NCLBUTTONDBLCLK = 0xA3;
		private const int WM_LBUTTONDBLCLK = 0x203;
		private const int HTTRANSPARENT = -1;

		protected override void WndProc(ref Message m) {
			if (m.Msg == WM_NCHITTEST) {
				m.Result = (IntPtr) HTTRANSPARENT;
			} else if (m.Msg == WM_LBUTTONDBLCLK && Parent != null) {
				// Mono gives the double click to this label without asking for the hit test, so it
				// is handed on to the form as the non-client double click that Windows would send.
				Message nc = Message.Create(Parent.Handle, WM_NCLBUTTONDBLCLK, IntPtr.Zero, IntPtr.Zero);
				Parent.WindowTarget.OnMessage(ref nc);
			} else {
				base.WndProc(ref m);
			}
		}
	}
}
