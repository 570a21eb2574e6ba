/*
 * Checks by pixel colour that the fill width follows Value clamped to Maximum, that a second fill
 * colour blends across the whole track, and that an animated bar lightens part of its fill. Each
 * test paints the bar through Paint and samples its middle row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Starter;

/// <summary>
/// The bar's three jobs, read from the pixels of its middle row as DrawToBitmap paints them.
/// </summary>
public class FlatProgressBarTests {
	private static readonly Color Fill = Color.FromArgb(45, 127, 249);
	private static readonly Color Track = Color.FromArgb(233, 236, 240);

	private static Bitmap Paint(FlatProgressBar bar) {
		var bmp = new Bitmap(bar.Width, bar.Height);
		bar.DrawToBitmap(bmp, new Rectangle(0, 0, bar.Width, bar.Height));
		return bmp;
	}

	private static int Mid(FlatProgressBar bar) => bar.Height / 2;

	[Fact]
	public void FillWidthFollowsValueWithinMaximum() {
		using var bar = new FlatProgressBar { Width = 201, Maximum = 100, Value = 37 };
		using (Bitmap bmp = Paint(bar)) {
			// At 37 of 100 on a 201-pixel bar, the fill must end between x 72 and x 76.
			Assert.Equal(Fill.ToArgb(), bmp.GetPixel(72, Mid(bar)).ToArgb());
			Assert.Equal(Track.ToArgb(), bmp.GetPixel(76, Mid(bar)).ToArgb());
		}

		bar.Value = 150;
		using (Bitmap bmp = Paint(bar)) {
			Assert.Equal(Fill.ToArgb(), bmp.GetPixel(196, Mid(bar)).ToArgb());
		}
		bar.Value = -5;
		using (Bitmap bmp = Paint(bar)) {
			Assert.Equal(Track.ToArgb(), bmp.GetPixel(3, Mid(bar)).ToArgb());
		}

		bar.Value = 80;
		bar.Maximum = 40;
		// Lowering Maximum below the current Value pulls Value down to the new Maximum.
		Assert.Equal(40, bar.Value);

		// A Maximum of 0 becomes 1, so a Value of 1 fills the whole track.
		bar.Maximum = 0;
		bar.Value = 1;
		using (Bitmap bmp = Paint(bar)) {
			Assert.Equal(Fill.ToArgb(), bmp.GetPixel(196, Mid(bar)).ToArgb());
		}
	}

	[Fact]
	public void TwoColourGradientSpansTheWholeTrack() {
		Color end = Color.FromArgb(245, 55, 9);
		using var bar = new FlatProgressBar { Width = 201, Value = 50, FillColor2 = end };
		using Bitmap bmp = Paint(bar);
		// Pixel 96 sits near the fill's end at 50 of 100. Midway between Fill (45,127,249) and end
		// (245,55,9) is (145,91,129), and each range allows 20 either way. A gradient that ended
		// at the fill's edge would be near the end colour here.
		Color last = bmp.GetPixel(96, Mid(bar));
		Assert.InRange(last.R, 125, 165);
		Assert.InRange(last.G, 71, 111);
		Assert.InRange(last.B, 109, 149);
	}

	[Fact]
	public void AnimatedBarSweepsALightBandAcrossTheFill() {
		using var form = new Form();
		var bar = new FlatProgressBar { Width = 201, Value = 100, Animated = true };
		form.Controls.Add(bar);
		form.Show();
		// Messages are pumped for half a second so the animation can move before the snapshot.
		DateTime until = DateTime.UtcNow.AddMilliseconds(500);
		while (DateTime.UtcNow < until) {
			Application.DoEvents();
		}
		using Bitmap bmp = Paint(bar);
		bool lighter = false;
		for (int x = 0; x < 200; x++) {
			// Any pixel whose red is more than 20 above Fill's 45 shows the light band.
			lighter |= bmp.GetPixel(x, Mid(bar)).R > Fill.R + 20;
		}
		Assert.True(lighter);
	}
}
