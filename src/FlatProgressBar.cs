/*
 * Draws a progress bar as a rounded track, with a fill sized by the ratio of Value to Maximum, in
 * a solid color or a horizontal gradient, and an optional moving highlight band. The Value and
 * Maximum setters clamp and repaint, and OnPaint reads the same fields. When Animated is set
 * before the handle exists, a timer advances _shimmerPhase and repaints, and DrawShimmer places
 * the band from that phase.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Starter;

/// <summary>
/// Flat modern progress bar: thin rounded track, accent-colored rounded fill, optional
/// indeterminate shimmer for in-progress states.
/// </summary>
public sealed class FlatProgressBar : Control {
	private int _value;
	private System.Windows.Forms.Timer? _shimmerTimer;
	private float _shimmerPhase;

	[DefaultValue(false)]
	public bool Animated { get; set; }

	[DefaultValue(30)]
	public int ShimmerInterval { get; set; } = 30;

	[DefaultValue(typeof(Color), "233, 236, 240")]
	public Color TrackColor { get; set; } = Color.FromArgb(233, 236, 240);
	[DefaultValue(typeof(Color), "45, 127, 249")]
	public Color FillColor { get; set; } = Color.FromArgb(45, 127, 249);
	[DefaultValue(typeof(Color), "Empty")]
	public Color FillColor2 { get; set; } = Color.Empty;

	public FlatProgressBar() {
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw,true);

		BackColor = Color.White;
		Height = 10; // ~10dp visible bar; width still up to caller
	}

	protected override void OnHandleCreated(EventArgs e) {
		base.OnHandleCreated(e);
		// Animated and ShimmerInterval are read only here, so changing them after the handle is
		// created starts or retimes nothing.
		if (Animated && _shimmerTimer is null) {
			int ms = Math.Max(15, ShimmerInterval);
			// The step scales with the interval so that a full sweep always takes about 1.67 s: 60
			// ms gives a step of 0.036 per tick.
			float step = 0.018f * ms / 30f;
			_shimmerTimer = new System.Windows.Forms.Timer { Interval = ms };
			_shimmerTimer.Tick += (_, _) => {
				_shimmerPhase += step;
				if (_shimmerPhase > 1f) {
					_shimmerPhase -= 1f;
				}
				// The band is drawn only inside the fill, so an empty bar needs no repaint.
				if (_value > 0) {
					Invalidate();
				}
			};
			_shimmerTimer.Start();
		}
	}

	protected override void Dispose(bool disposing) {
		if (disposing) {
			_shimmerTimer?.Dispose();
		}
		base.Dispose(disposing);
	}

	private int _maximum = 100;
	[DefaultValue(100)]
	public int Maximum {
		get => _maximum;
		set {
			// A floor of 1 keeps the division in OnPaint from dividing by zero, and the current
			// value is clamped again to the new range.
			_maximum = Math.Max(1, value);
			_value = Math.Clamp(_value, 0, _maximum);
			Invalidate();
		}
	}

	[DefaultValue(0)]
	public int Value {
		get => _value;
		set {
			int v = Math.Clamp(value, 0, _maximum);
			if (v == _value) {
				return;
			}
			_value = v;
			Invalidate();
		}
	}

	protected override void OnPaint(PaintEventArgs e) {
		Graphics g = e.Graphics;
		g.SmoothingMode = SmoothingMode.AntiAlias;

		var track = new Rectangle(0, 0, Width - 1, Height - 1);
		// RoundedRect caps this at the bar height, which makes the ends semicircular.
		int radius = Height; // fully rounded ends
		using (GraphicsPath trackPath = RoundedRect(track, radius)) {
			using var trackBrush = new SolidBrush(TrackColor);
			g.FillPath(trackBrush, trackPath);
		}

		if (_value > 0) {
			// Value 25, Maximum 100 and Width 201 give 0.25 * 200 = 50 px.
			int fillW = Math.Min((int)Math.Round(_value / (double)_maximum * (Width - 1)), Width - 1);
			if (fillW > 0) {
				using GraphicsPath fillPath = RoundedRect(new Rectangle(0, 0, fillW, Height - 1), radius);
				if (FillColor2.IsEmpty) {
					using var fillBrush = new SolidBrush(FillColor);
					g.FillPath(fillBrush, fillPath);
				} else {
					// The gradient spans the whole track, so a partial fill shows only the
					// gradient's left part.
					using var gradientBrush = new LinearGradientBrush(new Rectangle(0, 0, Math.Max(1, Width - 1), Height), FillColor, FillColor2, LinearGradientMode.Horizontal);
					g.FillPath(gradientBrush, fillPath);
				}
				if (Animated) {
					DrawShimmer(g, fillW, radius);
				}
			}
		}
	}

	private void DrawShimmer(Graphics g, int w, int radius) {
		// The band is at least half an inch in device pixels, or a quarter of the fill if that is
		// wider.
		int bandWidth = Math.Max((int)g.DpiX / 2, w / 4);
		float travel = w + bandWidth;
		// Phase 0 puts the band just left of the fill, and phase 1 puts it just past the fill's
		// right end.
		float x = (_shimmerPhase * travel) - bandWidth;
		using GraphicsPath clip = RoundedRect(new Rectangle(0, 0, w, Height - 1), radius);
		// Saving the state keeps the clip from affecting later drawing on this Graphics.
		GraphicsState state = g.Save();
		g.SetClip(clip);
		using var shimmerBrush = new LinearGradientBrush(new RectangleF(x, 0, bandWidth, Height), Color.Transparent, Color.Transparent, LinearGradientMode.Horizontal) {
			InterpolationColors = new ColorBlend(3) {
				Colors = new[] { Color.FromArgb(0, 255, 255, 255), Color.FromArgb(70, 255, 255, 255), Color.FromArgb(0, 255, 255, 255) },
				Positions = new[] { 0f, 0.5f, 1f }
			}
		};
		g.FillRectangle(shimmerBrush, x, 0, bandWidth, Height);
		g.Restore(state);
	}

	private static GraphicsPath RoundedRect(Rectangle r, int radius) {
		var p = new GraphicsPath();
		// rr is the arc diameter and can't exceed either side; a zero size falls back to a plain
		// rectangle.
		int rr = Math.Min(radius, Math.Min(r.Width, r.Height));
		if (rr <= 0) {
			p.AddRectangle(r);
			return p;
		}
		p.AddArc(r.Left, r.Top, rr, rr, 180f, 90f);
		p.AddArc(r.Right - rr, r.Top, rr, rr, 270f, 90f);
		p.AddArc(r.Right - rr, r.Bottom - rr, rr, rr, 0f, 90f);
		p.AddArc(r.Left, r.Bottom - rr, rr, rr, 90f, 90f);
		p.CloseFigure();
		return p;
	}
}
