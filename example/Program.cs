using System;
using System.Drawing;
using System.Windows.Forms;

namespace Starter;

/// <summary>
/// Shows a solid, a two-colour and an animated bar: <c>Example.exe [value] [maximum]</c>, 37 of
/// 100 when not given.
/// </summary>
internal static class Program {
	[STAThread]
	private static void Main(string[] args) {
		int value = args.Length > 0 ? int.Parse(args[0]) : 37;
		int maximum = args.Length > 1 ? int.Parse(args[1]) : 100;
		var form = new Form { Text = "FlatProgressBar", ClientSize = new Size(320, 110) };
		FlatProgressBar[] bars = [
			new FlatProgressBar(),
			new FlatProgressBar { FillColor2 = Color.FromArgb(160, 90, 240) },
			new FlatProgressBar { Animated = true },
		];
		for (int i = 0; i < bars.Length; i++) {
			bars[i].SetBounds(20, 20 + i * 30, 280, 10);
			// Maximum first, since Value is clamped against the current Maximum.
			bars[i].Maximum = maximum;
			bars[i].Value = value;
			form.Controls.Add(bars[i]);
		}
		Application.Run(form);
	}
}
