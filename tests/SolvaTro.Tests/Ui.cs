using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolvaTro.Tests {
	/// <summary>Drives the program's windows under an X server, as a user would.</summary>
	internal static class Ui {
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>A main window started as Program.Main starts it, from a fresh settings.xml.</summary>
		public static MainWindow Start() {
			Directory.SetCurrentDirectory(Application.StartupPath);
			File.Delete("settings.xml");
			MainWindow window = new MainWindow();
			window.Show();
			Pump();
			return window;
		}

		public static void Pump() {
			for (int i = 0; i < 5; i++) {
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		public static T Get<T>(object target, string field) {
			return (T) target.GetType().GetField(field, Any).GetValue(target);
		}

		public static object Call(object target, string method, params object[] args) {
			return target.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
		}

		/// <summary>A click on a control, as its Click handlers see it.</summary>
		public static void Click(Control control) {
			typeof(Control).GetMethod("OnClick", Any).Invoke(control, new object[] { EventArgs.Empty });
			Pump();
		}

		/// <summary>Runs the action and answers each modal box it opens; returns their titles.</summary>
		public static List<string> Answering(DialogResult answer, Action action) {
			List<string> titles = new List<string>();
			using (Timer timer = new Timer()) {
				timer.Interval = 100;
				timer.Tick += (s, e) => {
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) {
						titles.Add(f.Text);
						f.DialogResult = answer;
					}
				};
				timer.Start();
				action();
			}
			return titles;
		}
	}
}
