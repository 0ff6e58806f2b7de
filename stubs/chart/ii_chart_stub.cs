// A stand-in for System.Windows.Forms.DataVisualization.Charting, which is unimplemented under Mono (BeginInit,
// ChartAreas/Legends/Titles/Series.Add, the custom-property indexer and Printing.PrintPaint throw NotImplementedException).
// It holds the types and members that ICHART/src/ichart_l.cs and ii_chart_l.cs name, and only those; it keeps what they
// set, and its Chart paints it plainly: the titles, each series' points as a line, columns or points after its ChartType,
// the axis extents and titles, and the legend texts. Printing.PrintPaint paints the same onto a page.
// It builds as ii_chart_stub.dll, so Mono's copy of System.Windows.Forms.DataVisualization is never loaded.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public class Chart : Control, ISupportInitialize
	{
		public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
		public LegendCollection Legends { get; } = new LegendCollection();
		public TitleCollection Titles { get; } = new TitleCollection();
		public SeriesCollection Series { get; } = new SeriesCollection();
		public PrintingManager Printing { get; }
		public AntiAliasingStyles AntiAliasing { get; set; } = AntiAliasingStyles.All;
		public GradientStyle BackGradientStyle { get; set; }
		public ChartHatchStyle BackHatchStyle { get; set; }
		public string BackImage { get; set; } = "";
		public ChartImageAlignmentStyle BackImageAlignment { get; set; }
		public Color BackImageTransparentColor { get; set; } = Color.Empty;
		public ChartImageWrapMode BackImageWrapMode { get; set; } = ChartImageWrapMode.Tile;
		public Color BackSecondaryColor { get; set; } = Color.Empty;
		public Color BorderColor { get; set; } = Color.White;
		public ChartDashStyle BorderDashStyle { get; set; }
		public int BorderWidth { get; set; } = 1;
		public Color BorderlineColor { get; set; } = Color.White;
		public ChartDashStyle BorderlineDashStyle { get; set; }
		public int BorderlineWidth { get; set; } = 1;
		public BorderSkin BorderSkin { get; set; } = new BorderSkin();
		public bool IsSoftShadows { get; set; } = true;
		public ChartColorPalette Palette { get; set; } = ChartColorPalette.BrightPastel;
		public double RenderingDpiX { get; set; } = 96;
		public double RenderingDpiY { get; set; } = 96;
		public bool SuppressExceptions { get; set; }
		public TextAntiAliasingQuality TextAntiAliasingQuality { get; set; } = TextAntiAliasingQuality.High;

		public Chart()
		{
			Printing = new PrintingManager(this);
			BackColor = Color.White;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}
		public void BeginInit() { }
		public void EndInit() { Invalidate(); }
		protected override void OnPaint(PaintEventArgs e)
		{
			DrawChart(e.Graphics, ClientRectangle);
		}

		static readonly Color[] bright_pastel = {
			Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146),
			Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221),
			Color.FromArgb(202, 107, 75), Color.FromArgb(0, 92, 219), Color.FromArgb(243, 210, 136), Color.FromArgb(80, 99, 129)
		};
		internal static readonly Font default_font = new Font("Microsoft Sans Serif", 8f);

		// The colour a series is painted in: its Color, else the palette's colour for its place (BrightPastel's list for every palette).
		Color series_color(int i)
		{
			Color c = Series[i].Color;
			return c.IsEmpty ? bright_pastel[i % bright_pastel.Length] : c;
		}
		static bool is_column(SeriesChartType t)
		{
			switch (t)
			{
				case SeriesChartType.Column: case SeriesChartType.StackedColumn: case SeriesChartType.StackedColumn100:
				case SeriesChartType.RangeColumn: case SeriesChartType.Bar: case SeriesChartType.StackedBar:
				case SeriesChartType.StackedBar100: case SeriesChartType.RangeBar:
					return true;
			}
			return false;
		}
		static bool is_point(SeriesChartType t)
		{
			return t == SeriesChartType.Point || t == SeriesChartType.FastPoint || t == SeriesChartType.Bubble;
		}
		static Pen pen(Color c, int w, ChartDashStyle d)
		{
			Pen p = new Pen(c, Math.Max(1, w));
			if (d == ChartDashStyle.Dash) p.DashStyle = DashStyle.Dash;
			else if (d == ChartDashStyle.DashDot) p.DashStyle = DashStyle.DashDot;
			else if (d == ChartDashStyle.DashDotDot) p.DashStyle = DashStyle.DashDotDot;
			else if (d == ChartDashStyle.Dot) p.DashStyle = DashStyle.Dot;
			return p;
		}

		// One axis' extent and step: the held Minimum/Maximum/Interval where set, else rounded from the values.
		class Extent
		{
			public double min, max, step;
			public Extent(double lo, double hi, Axis a, bool margin, bool from_zero)
			{
				if (double.IsInfinity(lo) || double.IsNaN(lo) || double.IsInfinity(hi) || lo > hi) { lo = 0; hi = 1; }
				if (from_zero && a.IsStartedFromZero) { lo = Math.Min(lo, 0); hi = Math.Max(hi, 0); }
				if (!double.IsNaN(a.Minimum)) lo = a.Minimum;
				if (!double.IsNaN(a.Maximum)) hi = a.Maximum;
				if (hi <= lo) hi = lo + 1;
				step = a.Interval > 0 && (hi - lo) / a.Interval <= 100 ? a.Interval : nice((hi - lo) / 5);
				// values keep a step of room at the ends (X: margin), or headroom above (below) the highest (lowest) value
				if (double.IsNaN(a.Minimum)) min = margin ? Math.Floor(lo / step) * step - step : lo < 0 ? Math.Ceiling(lo / step) * step - step : Math.Floor(lo / step) * step;
				else min = lo;
				if (double.IsNaN(a.Maximum)) max = margin ? Math.Ceiling(hi / step) * step + step : hi > 0 ? Math.Floor(hi / step) * step + step : Math.Ceiling(hi / step) * step;
				else max = hi;
				if (max <= min) max = min + step;
			}
			static double nice(double raw)
			{
				double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
				double n = raw / mag;
				return (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * mag;
			}
			public float at(double v, float from, float to) { return (float)(from + (v - min) / (max - min) * (to - from)); }
			public List<double> ticks()
			{
				List<double> t = new List<double>();
				for (double v = Math.Ceiling(min / step - 1e-9) * step; v <= max + step * 1e-9 && t.Count <= 200; v += step) t.Add(Math.Round(v, 10));
				return t;
			}
		}

		static string format(double v, string f)
		{
			try { return v.ToString(string.IsNullOrEmpty(f) ? "G" : f, CultureInfo.CurrentCulture); }
			catch (FormatException) { return v.ToString(CultureInfo.CurrentCulture); }
		}
		static void text(Graphics g, string s, Font f, Color c, float x, float y, StringAlignment h, StringAlignment v)
		{
			using (StringFormat sf = new StringFormat { Alignment = h, LineAlignment = v })
			using (SolidBrush b = new SolidBrush(c))
				g.DrawString(s, f, b, x, y, sf);
		}

		// Paints what the chart holds into r: the control's paint and Printing.PrintPaint both come here.
		internal void DrawChart(Graphics g, Rectangle r)
		{
			g.SmoothingMode = (AntiAliasing & AntiAliasingStyles.Graphics) != 0 ? SmoothingMode.AntiAlias : SmoothingMode.None;
			using (SolidBrush b = new SolidBrush(BackColor)) g.FillRectangle(b, r);
			if (BorderlineDashStyle != ChartDashStyle.NotSet && BorderlineWidth > 0)
				using (Pen p = pen(BorderlineColor, BorderlineWidth, BorderlineDashStyle)) g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
			RectangleF rest = new RectangleF(r.X + 4, r.Y + 4, r.Width - 8, r.Height - 8);

			// titles, stacked at the top (or the bottom when docked there)
			foreach (Title t in Titles)
			{
				if (!t.Visible || string.IsNullOrEmpty(t.Text)) continue;
				SizeF sz = g.MeasureString(t.Text, t.Font, (int)rest.Width);
				bool bottom = t.Docking == Docking.Bottom;
				float y = bottom ? rest.Bottom - sz.Height : rest.Y;
				RectangleF tr = new RectangleF(rest.X, y, rest.Width, sz.Height);
				if (!t.BackColor.IsEmpty) using (SolidBrush b = new SolidBrush(t.BackColor)) g.FillRectangle(b, tr);
				int a = (int)t.Alignment;
				StringAlignment h = (a & 0x111) != 0 ? StringAlignment.Near : (a & 0x444) != 0 ? StringAlignment.Far : StringAlignment.Center;
				using (StringFormat sf = new StringFormat { Alignment = h })
				using (SolidBrush b = new SolidBrush(t.ForeColor))
					g.DrawString(t.Text, t.Font, b, tr, sf);
				if (!bottom) rest.Y += sz.Height + 2;
				rest.Height -= sz.Height + 2;
			}

			// legend: one swatch and text for each enabled series shown in the legend
			List<int> items = new List<int>();
			for (int i = 0; i < Series.Count; i++) if (Series[i].Enabled && Series[i].IsVisibleInLegend) items.Add(i);
			Legend lg = Legends.Count > 0 ? Legends[0] : null;
			if (lg != null && lg.Enabled && items.Count > 0)
			{
				Font f = lg.Font;
				bool row = lg.Docking == Docking.Top || lg.Docking == Docking.Bottom;
				float lh = f.GetHeight(g) + 4, w = 0, tw = string.IsNullOrEmpty(lg.Title) ? 0 : g.MeasureString(lg.Title, lg.TitleFont).Width;
				foreach (int i in items)
				{
					float iw = g.MeasureString(Series[i].LegendText, f).Width + 24;
					w = row ? w + iw + 8 : Math.Max(w, iw);
				}
				w = Math.Max(w, tw) + 8;
				float h = (row ? lh : lh * items.Count) + (tw > 0 ? lh : 0) + 6;
				float lx = lg.Docking == Docking.Left ? rest.X : lg.Docking == Docking.Right ? rest.Right - w : rest.X + (rest.Width - w) / 2;
				float ly = lg.Docking == Docking.Top ? rest.Y : lg.Docking == Docking.Bottom ? rest.Bottom - h : rest.Y + 8;
				RectangleF lr = new RectangleF(lx, ly, w, h);
				if (!lg.BackColor.IsEmpty) using (SolidBrush b = new SolidBrush(lg.BackColor)) g.FillRectangle(b, lr);
				if (lg.BorderDashStyle != ChartDashStyle.NotSet && !lg.BorderColor.IsEmpty)
					using (Pen p = pen(lg.BorderColor, lg.BorderWidth, lg.BorderDashStyle)) g.DrawRectangle(p, lr.X, lr.Y, lr.Width, lr.Height);
				float x = lx + 4, y = ly + 3;
				if (tw > 0) { text(g, lg.Title, lg.TitleFont, lg.TitleForeColor, lx + w / 2, y, StringAlignment.Center, StringAlignment.Near); y += lh; }
				for (int k = 0; k < items.Count; k++)
				{
					using (SolidBrush b = new SolidBrush(series_color(items[k]))) g.FillRectangle(b, x, y + lh / 2 - 4, 16, 8);
					string st = Series[items[k]].LegendText;
					text(g, st, f, lg.ForeColor, x + 20, y + lh / 2, StringAlignment.Near, StringAlignment.Center);
					if (row) x += g.MeasureString(st, f).Width + 32; else y += lh;
				}
				if (lg.Docking == Docking.Left) { rest.X += w + 4; rest.Width -= w + 4; }
				else if (lg.Docking == Docking.Right) rest.Width -= w + 4;
				else if (lg.Docking == Docking.Top) { rest.Y += h + 4; rest.Height -= h + 4; }
				else rest.Height -= h + 4;
			}
			if (ChartAreas.Count == 0 || !ChartAreas[0].Visible) return;
			ChartArea ca = ChartAreas[0];
			if (!ca.Position.Auto) rest = ca.Position.of(r);
			draw_area(g, ca, rest);
		}

		void draw_area(Graphics g, ChartArea ca, RectangleF rest)
		{
			// the extents of the values: X by index when no point has an X value (or the series says so)
			bool indexed = true, y2_used = false, x2_used = false;
			int count = 0;
			foreach (Series s in Series)
			{
				if (!s.Enabled) continue;
				count = Math.Max(count, s.Points.Count);
				y2_used |= s.YAxisType == AxisType.Secondary;
				x2_used |= s.XAxisType == AxisType.Secondary;
				if (!s.IsXValueIndexed) foreach (DataPoint p in s.Points) if (p.XValue != 0) indexed = false;
			}
			double x_lo = double.MaxValue, x_hi = double.MinValue;
			double[] y_lo = { double.MaxValue, double.MaxValue }, y_hi = { double.MinValue, double.MinValue };
			SortedSet<double> xs = new SortedSet<double>();
			foreach (Series s in Series)
			{
				if (!s.Enabled) continue;
				int k = s.YAxisType == AxisType.Secondary ? 1 : 0;
				for (int i = 0; i < s.Points.Count; i++)
				{
					double x = indexed ? i + 1 : s.Points[i].XValue;
					xs.Add(x);
					x_lo = Math.Min(x_lo, x); x_hi = Math.Max(x_hi, x);
					foreach (double y in s.Points[i].YValues)
						if (!double.IsNaN(y)) { y_lo[k] = Math.Min(y_lo[k], y); y_hi[k] = Math.Max(y_hi[k], y); }
				}
			}
			if (count == 0) { x_lo = 0; x_hi = 1; }
			Extent sx = new Extent(x_lo, x_hi, ca.AxisX, ca.AxisX.IsMarginVisible, false);
			Extent sy = new Extent(y_lo[0], y_hi[0], ca.AxisY, false, true);
			Extent sy2 = new Extent(y_lo[1], y_hi[1], ca.AxisY2, false, true);
			bool show_x = ca.AxisX.Enabled != AxisEnabled.False, show_y = ca.AxisY.Enabled != AxisEnabled.False;
			bool show_x2 = ca.AxisX2.Enabled == AxisEnabled.True || (ca.AxisX2.Enabled == AxisEnabled.Auto && x2_used);
			bool show_y2 = ca.AxisY2.Enabled == AxisEnabled.True || (ca.AxisY2.Enabled == AxisEnabled.Auto && y2_used);

			// the plot: what is left once the axis labels and titles have their room
			List<double> yt = sy.ticks(), y2t = sy2.ticks(), xt = sx.ticks();
			float yw = 0, y2w = 0;
			foreach (double v in yt) yw = Math.Max(yw, g.MeasureString(format(v, ca.AxisY.LabelStyle.Format), ca.AxisY.LabelStyle.Font).Width);
			foreach (double v in y2t) y2w = Math.Max(y2w, g.MeasureString(format(v, ca.AxisY2.LabelStyle.Format), ca.AxisY2.LabelStyle.Font).Width);
			float lab_h = ca.AxisX.LabelStyle.Font.GetHeight(g);
			float left = show_y ? yw + 6 + (string.IsNullOrEmpty(ca.AxisY.Title) ? 0 : ca.AxisY.TitleFont.GetHeight(g) + 4) : 4;
			float right = show_y2 ? y2w + 6 + (string.IsNullOrEmpty(ca.AxisY2.Title) ? 0 : ca.AxisY2.TitleFont.GetHeight(g) + 4) : 8;
			float bottom = show_x ? lab_h + 6 + (string.IsNullOrEmpty(ca.AxisX.Title) ? 0 : ca.AxisX.TitleFont.GetHeight(g) + 4) : 4;
			float top = show_x2 && !string.IsNullOrEmpty(ca.AxisX2.Title) ? ca.AxisX2.TitleFont.GetHeight(g) + 6 : 8;
			RectangleF pr = new RectangleF(rest.X + left, rest.Y + top, rest.Width - left - right, rest.Height - top - bottom);
			if (!ca.InnerPlotPosition.Auto) pr = ca.InnerPlotPosition.of(rest);
			if (pr.Width < 10 || pr.Height < 10) return;
			if (!ca.BackColor.IsEmpty) using (SolidBrush b = new SolidBrush(ca.BackColor)) g.FillRectangle(b, pr);

			// grid lines, axis labels and axis titles
			if (ca.AxisY.MajorGrid.Enabled)
				using (Pen p = pen(ca.AxisY.MajorGrid.LineColor, ca.AxisY.MajorGrid.LineWidth, ca.AxisY.MajorGrid.LineDashStyle))
					foreach (double v in yt) { float y = sy.at(v, pr.Bottom, pr.Top); g.DrawLine(p, pr.Left, y, pr.Right, y); }
			if (ca.AxisX.MajorGrid.Enabled)
				using (Pen p = pen(ca.AxisX.MajorGrid.LineColor, ca.AxisX.MajorGrid.LineWidth, ca.AxisX.MajorGrid.LineDashStyle))
					foreach (double v in xt) if (v > sx.min && v < sx.max) { float x = sx.at(v, pr.Left, pr.Right); g.DrawLine(p, x, pr.Top, x, pr.Bottom); }
			if (show_y)
			{
				foreach (double v in yt)
					text(g, format(v, ca.AxisY.LabelStyle.Format), ca.AxisY.LabelStyle.Font, ca.AxisY.LabelStyle.ForeColor, pr.Left - 4, sy.at(v, pr.Bottom, pr.Top), StringAlignment.Far, StringAlignment.Center);
				axis_title(g, ca.AxisY, rest.X + 2, pr.Top + pr.Height / 2, -90);
			}
			if (show_y2)
			{
				foreach (double v in y2t)
					text(g, format(v, ca.AxisY2.LabelStyle.Format), ca.AxisY2.LabelStyle.Font, ca.AxisY2.LabelStyle.ForeColor, pr.Right + 4, sy2.at(v, pr.Bottom, pr.Top), StringAlignment.Near, StringAlignment.Center);
				axis_title(g, ca.AxisY2, rest.Right - 2, pr.Top + pr.Height / 2, 90);
			}
			if (show_x)
			{
				foreach (double v in xt)
				{
					if (!xs.Contains(v) && (v <= sx.min || v >= sx.max) && count > 0) continue;
					string lab = null;
					foreach (Series s in Series)
						for (int i = 0; lab == null && i < s.Points.Count; i++)
							if ((indexed ? i + 1 : s.Points[i].XValue) == v && !string.IsNullOrEmpty(s.Points[i].AxisLabel)) lab = s.Points[i].AxisLabel;
					text(g, lab ?? format(v, ca.AxisX.LabelStyle.Format), ca.AxisX.LabelStyle.Font, ca.AxisX.LabelStyle.ForeColor, sx.at(v, pr.Left, pr.Right), pr.Bottom + 3, StringAlignment.Center, StringAlignment.Near);
				}
				axis_title(g, ca.AxisX, pr.Left + pr.Width / 2, rest.Bottom - ca.AxisX.TitleFont.GetHeight(g), 0);
			}
			if (show_x2) axis_title(g, ca.AxisX2, pr.Left + pr.Width / 2, rest.Y + 2, 0);
			using (Pen p = pen(ca.AxisX.LineColor, ca.AxisX.LineWidth, ca.AxisX.LineDashStyle)) g.DrawLine(p, pr.Left, pr.Bottom, pr.Right, pr.Bottom);
			using (Pen p = pen(ca.AxisY.LineColor, ca.AxisY.LineWidth, ca.AxisY.LineDashStyle)) g.DrawLine(p, pr.Left, pr.Top, pr.Left, pr.Bottom);
			if (show_y2) using (Pen p = pen(ca.AxisY2.LineColor, ca.AxisY2.LineWidth, ca.AxisY2.LineDashStyle)) g.DrawLine(p, pr.Right, pr.Top, pr.Right, pr.Bottom);

			// the series: columns share the slot of one X value, lines and points go through the values
			double gap = sx.step;
			double last = double.NaN;
			foreach (double x in xs) { if (!double.IsNaN(last) && x - last < gap) gap = x - last; last = x; }
			int ncol = 0, kcol = 0;
			foreach (Series s in Series) if (s.Enabled && is_column(s.ChartType)) ncol++;
			GraphicsState state = g.Save();
			g.SetClip(new RectangleF(pr.X - 1, pr.Y - 20, pr.Width + 2, pr.Height + 21));
			for (int n = 0; n < Series.Count; n++)
			{
				Series s = Series[n];
				if (!s.Enabled) continue;
				Extent ys = s.YAxisType == AxisType.Secondary ? sy2 : sy;
				Color c = series_color(n);
				float base_y = ys.at(Math.Max(ys.min, Math.Min(ys.max, 0)), pr.Bottom, pr.Top);
				List<PointF> pts = new List<PointF>();
				for (int i = 0; i < s.Points.Count; i++)
				{
					DataPoint p = s.Points[i];
					double y = p.YValues.Length > 0 ? p.YValues[0] : double.NaN;
					if (double.IsNaN(y)) continue;
					pts.Add(new PointF(sx.at(indexed ? i + 1 : p.XValue, pr.Left, pr.Right), ys.at(y, pr.Bottom, pr.Top)));
				}
				if (is_column(s.ChartType))
				{
					float slot = (float)(gap / (sx.max - sx.min) * pr.Width) * (float)s.custom_d("PointWidth", 0.8);
					float cw = slot / ncol;
					if (s.custom_d("PixelPointWidth", 0) > 0) cw = (float)s.custom_d("PixelPointWidth", 0);
					if (s.custom_d("MaxPixelPointWidth", 0) > 0) cw = Math.Min(cw, (float)s.custom_d("MaxPixelPointWidth", 0));
					cw = Math.Max(cw, (float)s.custom_d("MinPixelPointWidth", 1));
					using (SolidBrush b = new SolidBrush(c))
					using (Pen bp = pen(s.BorderColor.IsEmpty ? c : s.BorderColor, s.BorderWidth, s.BorderDashStyle))
						foreach (PointF q in pts)
						{
							float x = q.X - slot / 2 + kcol * slot / ncol + (slot / ncol - cw) / 2;
							RectangleF cr = new RectangleF(x, Math.Min(q.Y, base_y), cw, Math.Abs(base_y - q.Y));
							g.FillRectangle(b, cr);
							if (s.BorderDashStyle != ChartDashStyle.NotSet && !s.BorderColor.IsEmpty) g.DrawRectangle(bp, cr.X, cr.Y, cr.Width, cr.Height);
						}
					for (int i = 0; i < pts.Count; i++) pts[i] = new PointF(pts[i].X - slot / 2 + (kcol + 0.5f) * slot / ncol, pts[i].Y);
					kcol++;
				}
				else if (!is_point(s.ChartType) && pts.Count > 1)
					using (Pen p = pen(c, s.BorderWidth, s.BorderDashStyle == ChartDashStyle.NotSet ? ChartDashStyle.Solid : s.BorderDashStyle))
						g.DrawLines(p, pts.ToArray());
				if (is_point(s.ChartType) || (s.MarkerStyle != MarkerStyle.None && !is_column(s.ChartType)))
				{
					float m = Math.Max(2, s.MarkerSize);
					using (SolidBrush b = new SolidBrush(s.MarkerColor.IsEmpty ? c : s.MarkerColor))
						foreach (PointF q in pts)
							if (s.MarkerStyle == MarkerStyle.Square) g.FillRectangle(b, q.X - m / 2, q.Y - m / 2, m, m);
							else g.FillEllipse(b, q.X - m / 2, q.Y - m / 2, m, m);
				}
				if (s.IsValueShownAsLabel || !string.IsNullOrEmpty(s.Label))
				{
					int j = 0;
					for (int i = 0; i < s.Points.Count; i++)
					{
						DataPoint p = s.Points[i];
						if (p.YValues.Length == 0 || double.IsNaN(p.YValues[0])) continue;
						string lab = !string.IsNullOrEmpty(s.Label) ? s.Label : format(p.YValues[0], s.LabelFormat);
						text(g, lab, s.Font, s.LabelForeColor, pts[j].X, pts[j].Y - 2, StringAlignment.Center, StringAlignment.Far);
						j++;
					}
				}
			}
			g.Restore(state);
		}
		static void axis_title(Graphics g, Axis a, float x, float y, int angle)
		{
			if (string.IsNullOrEmpty(a.Title)) return;
			GraphicsState st = g.Save();
			g.TranslateTransform(x, y);
			g.RotateTransform(angle);
			float h = a.TitleFont.GetHeight(g);
			text(g, a.Title, a.TitleFont, a.TitleForeColor, 0, h / 2, StringAlignment.Center, StringAlignment.Center);
			g.Restore(st);
		}
	}

	public class PrintingManager
	{
		readonly Chart chart;
		internal PrintingManager(Chart c) { chart = c; }
		public void PrintPaint(Graphics graphics, Rectangle position) { chart.DrawChart(graphics, position); }
	}

	public abstract class ChartNamedElement
	{
		public string Name { get; set; } = "";
	}

	// The background and border group that chart areas, titles, legends, series and data points share, held once
	// (ChartArea sets its own border defaults; Chart, a Control, and BorderSkin keep theirs).
	public abstract class ii_chart_back_l : ChartNamedElement
	{
		public GradientStyle BackGradientStyle { get; set; }
		public ChartHatchStyle BackHatchStyle { get; set; }
		public string BackImage { get; set; } = "";
		public ChartImageAlignmentStyle BackImageAlignment { get; set; }
		public Color BackImageTransparentColor { get; set; } = Color.Empty;
		public ChartImageWrapMode BackImageWrapMode { get; set; } = ChartImageWrapMode.Tile;
		public Color BackSecondaryColor { get; set; } = Color.Empty;
		public Color BorderColor { get; set; } = Color.Empty;
		public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
		public int BorderWidth { get; set; } = 1;
	}

	// What chart areas, titles and legends add: a back colour, a position and a shadow.
	public abstract class ii_chart_box_l : ii_chart_back_l
	{
		public Color BackColor { get; set; } = Color.Empty;
		public ElementPosition Position { get; set; } = new ElementPosition();
		public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);
		public int ShadowOffset { get; set; }
	}

	public class ChartAreaCollection : Collection<ChartArea> { }
	public class LegendCollection : Collection<Legend> { }
	public class TitleCollection : Collection<Title> { }
	public class SeriesCollection : Collection<Series> { }
	public class DataPointCollection : Collection<DataPoint> { }

	public class BorderSkin
	{
		public Color BackColor { get; set; } = Color.Gray;
		public GradientStyle BackGradientStyle { get; set; }
		public ChartHatchStyle BackHatchStyle { get; set; }
		public string BackImage { get; set; } = "";
		public ChartImageAlignmentStyle BackImageAlignment { get; set; }
		public Color BackImageTransparentColor { get; set; } = Color.Empty;
		public ChartImageWrapMode BackImageWrapMode { get; set; } = ChartImageWrapMode.Tile;
		public Color BackSecondaryColor { get; set; } = Color.Empty;
		public Color BorderColor { get; set; } = Color.Black;
		public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
		public int BorderWidth { get; set; } = 1;
		public Color PageColor { get; set; } = Color.White;
		public BorderSkinStyle SkinStyle { get; set; }
	}

	public class ChartArea : ii_chart_box_l
	{
		public ChartArea(string name) { Name = name; BorderColor = Color.Black; BorderDashStyle = ChartDashStyle.NotSet; }
		public AreaAlignmentOrientations AlignmentOrientation { get; set; } = AreaAlignmentOrientations.Vertical;
		public AreaAlignmentStyles AlignmentStyle { get; set; } = AreaAlignmentStyles.All;
		public string AlignWithChartArea { get; set; } = "NotSet";
		public ChartArea3DStyle Area3DStyle { get; set; } = new ChartArea3DStyle();
		public Axis AxisX { get; set; } = new Axis();
		public Axis AxisX2 { get; set; } = new Axis();
		public Axis AxisY { get; set; } = new Axis();
		public Axis AxisY2 { get; set; } = new Axis();
		public Cursor CursorX { get; set; } = new Cursor();
		public Cursor CursorY { get; set; } = new Cursor();
		public ElementPosition InnerPlotPosition { get; set; } = new ElementPosition();
		public bool IsSameFontSizeForAllAxes { get; set; }
		public bool Visible { get; set; } = true;
	}

	public class ChartArea3DStyle
	{
		public bool Enable3D { get; set; }
		public int Inclination { get; set; } = 30;
		public bool IsClustered { get; set; }
		public bool IsRightAngleAxes { get; set; } = true;
		public LightStyle LightStyle { get; set; } = LightStyle.Simplistic;
		public int Perspective { get; set; }
		public int PointDepth { get; set; } = 100;
		public int PointGapDepth { get; set; } = 100;
		public int Rotation { get; set; } = 30;
		public int WallWidth { get; set; } = 7;
	}

	public class Cursor
	{
		public bool AutoScroll { get; set; } = true;
		public AxisType AxisType { get; set; }
		public double Interval { get; set; } = 1;
		public double IntervalOffset { get; set; }
		public DateTimeIntervalType IntervalOffsetType { get; set; }
		public DateTimeIntervalType IntervalType { get; set; }
		public bool IsUserEnabled { get; set; }
		public bool IsUserSelectionEnabled { get; set; }
		public Color LineColor { get; set; } = Color.Red;
		public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
		public int LineWidth { get; set; } = 1;
		public double Position { get; set; } = double.NaN;
		public Color SelectionColor { get; set; } = Color.LightGray;
		public double SelectionEnd { get; set; } = double.NaN;
		public double SelectionStart { get; set; } = double.NaN;
	}

	// Percentages of the rectangle it sits in; setting X, Y, Width or Height turns Auto off, as in the real one.
	public class ElementPosition
	{
		float x, y, width, height;
		public bool Auto { get; set; } = true;
		public float X { get { return x; } set { x = value; Auto = false; } }
		public float Y { get { return y; } set { y = value; Auto = false; } }
		public float Width { get { return width; } set { width = value; Auto = false; } }
		public float Height { get { return height; } set { height = value; Auto = false; } }
		internal RectangleF of(RectangleF r)
		{
			return new RectangleF(r.X + r.Width * x / 100, r.Y + r.Height * y / 100, r.Width * width / 100, r.Height * height / 100);
		}
	}

	public class Title : ii_chart_box_l
	{
		public Title(string text) { Text = text; }
		public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
		public string DockedToChartArea { get; set; } = "NotSet";
		public Docking Docking { get; set; } = Docking.Top;
		public int DockingOffset { get; set; }
		public Font Font { get; set; } = Chart.default_font;
		public Color ForeColor { get; set; } = Color.Black;
		public bool IsDockedInsideChartArea { get; set; } = true;
		public string Text { get; set; } = "";
		public TextOrientation TextOrientation { get; set; }
		public TextStyle TextStyle { get; set; }
		public string ToolTip { get; set; } = "";
		public bool Visible { get; set; } = true;
	}

	public class Legend : ii_chart_box_l
	{
		public Legend(string name) { Name = name; }
		public StringAlignment Alignment { get; set; }
		public int AutoFitMinFontSize { get; set; } = 7;
		public string DockedToChartArea { get; set; } = "NotSet";
		public Docking Docking { get; set; } = Docking.Right;
		public bool Enabled { get; set; } = true;
		public Font Font { get; set; } = Chart.default_font;
		public Color ForeColor { get; set; } = Color.Black;
		public LegendSeparatorStyle HeaderSeparator { get; set; }
		public Color HeaderSeparatorColor { get; set; } = Color.Black;
		public string InsideChartArea { get; set; } = "NotSet";
		public bool InterlacedRows { get; set; }
		public Color InterlacedRowsColor { get; set; } = Color.Empty;
		public bool IsDockedInsideChartArea { get; set; } = true;
		public bool IsEquallySpacedItems { get; set; }
		public bool IsTextAutoFit { get; set; } = true;
		public LegendSeparatorStyle ItemColumnSeparator { get; set; }
		public Color ItemColumnSeparatorColor { get; set; } = Color.Black;
		public int ItemColumnSpacing { get; set; } = 50;
		public LegendItemOrder LegendItemOrder { get; set; }
		public LegendStyle LegendStyle { get; set; } = LegendStyle.Table;
		public float MaximumAutoSize { get; set; } = 50;
		public LegendTableStyle TableStyle { get; set; }
		public int TextWrapThreshold { get; set; } = 25;
		public string Title { get; set; } = "";
		public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;
		public Color TitleBackColor { get; set; } = Color.Empty;
		public Font TitleFont { get; set; } = Chart.default_font;
		public Color TitleForeColor { get; set; } = Color.Black;
		public LegendSeparatorStyle TitleSeparator { get; set; }
		public Color TitleSeparatorColor { get; set; } = Color.Black;
	}

	public class Axis : ChartNamedElement
	{
		public AxisArrowStyle ArrowStyle { get; set; }
		public double Crossing { get; set; } = double.NaN;
		public AxisEnabled Enabled { get; set; }
		public Color InterlacedColor { get; set; } = Color.Empty;
		public double Interval { get; set; }
		public IntervalAutoMode IntervalAutoMode { get; set; }
		public double IntervalOffset { get; set; }
		public DateTimeIntervalType IntervalOffsetType { get; set; }
		public DateTimeIntervalType IntervalType { get; set; }
		public bool IsInterlaced { get; set; }
		public bool IsLabelAutoFit { get; set; } = true;
		public bool IsLogarithmic { get; set; }
		public bool IsMarginVisible { get; set; } = true;
		public bool IsMarksNextToAxis { get; set; } = true;
		public bool IsReversed { get; set; }
		public bool IsStartedFromZero { get; set; } = true;
		public int LabelAutoFitMaxFontSize { get; set; } = 10;
		public int LabelAutoFitMinFontSize { get; set; } = 6;
		public LabelAutoFitStyles LabelAutoFitStyle { get; set; } = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.StaggeredLabels
			| LabelAutoFitStyles.LabelsAngleStep30 | LabelAutoFitStyles.WordWrap;
		public LabelStyle LabelStyle { get; set; } = new LabelStyle();
		public Color LineColor { get; set; } = Color.Black;
		public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
		public int LineWidth { get; set; } = 1;
		public double LogarithmBase { get; set; } = 10;
		public Grid MajorGrid { get; set; } = new Grid { Enabled = true };
		public TickMark MajorTickMark { get; set; } = new TickMark { Enabled = true };
		public double Maximum { get; set; } = double.NaN;
		public float MaximumAutoSize { get; set; } = 75;
		public double Minimum { get; set; } = double.NaN;
		public Grid MinorGrid { get; set; } = new Grid();
		public TickMark MinorTickMark { get; set; } = new TickMark();
		public AxisScaleBreakStyle ScaleBreakStyle { get; set; } = new AxisScaleBreakStyle();
		public AxisScaleView ScaleView { get; set; } = new AxisScaleView();
		public AxisScrollBar ScrollBar { get; set; } = new AxisScrollBar();
		public TextOrientation TextOrientation { get; set; }
		public string Title { get; set; } = "";
		public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;
		public Font TitleFont { get; set; } = Chart.default_font;
		public Color TitleForeColor { get; set; } = Color.Black;
		public string ToolTip { get; set; } = "";
	}

	public class Grid
	{
		public bool Enabled { get; set; }
		public double Interval { get; set; }
		public double IntervalOffset { get; set; }
		public DateTimeIntervalType IntervalOffsetType { get; set; }
		public DateTimeIntervalType IntervalType { get; set; }
		public Color LineColor { get; set; } = Color.Black;
		public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
		public int LineWidth { get; set; } = 1;
	}

	public class TickMark : Grid
	{
		public float Size { get; set; } = 1;
		public TickMarkStyle TickMarkStyle { get; set; } = TickMarkStyle.OutsideArea;
	}

	public class LabelStyle
	{
		public int Angle { get; set; }
		public bool Enabled { get; set; } = true;
		public Font Font { get; set; } = Chart.default_font;
		public Color ForeColor { get; set; } = Color.Black;
		public string Format { get; set; } = "";
		public double Interval { get; set; }
		public double IntervalOffset { get; set; }
		public DateTimeIntervalType IntervalOffsetType { get; set; }
		public DateTimeIntervalType IntervalType { get; set; }
		public bool IsEndLabelVisible { get; set; } = true;
		public bool IsStaggered { get; set; }
		public bool TruncatedLabels { get; set; }
	}

	public class AxisScrollBar
	{
		public Color BackColor { get; set; } = Color.White;
		public Color ButtonColor { get; set; } = Color.LightGray;
		public ScrollBarButtonStyles ButtonStyle { get; set; } = ScrollBarButtonStyles.All;
		public bool Enabled { get; set; } = true;
		public bool IsPositionedInside { get; set; } = true;
		public Color LineColor { get; set; } = Color.Black;
		public double Size { get; set; } = 14;
	}

	public class AxisScaleBreakStyle
	{
		public BreakLineStyle BreakLineStyle { get; set; } = BreakLineStyle.Ragged;
		public int CollapsibleSpaceThreshold { get; set; } = 25;
		public bool Enabled { get; set; }
		public Color LineColor { get; set; } = Color.Black;
		public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
		public int LineWidth { get; set; } = 1;
		public int MaxNumberOfBreaks { get; set; } = 2;
		public double Spacing { get; set; } = 1.5;
		public StartFromZero StartFromZero { get; set; }
	}

	public class AxisScaleView
	{
		public double MinSize { get; set; } = double.NaN;
		public DateTimeIntervalType MinSizeType { get; set; }
		public double Position { get; set; } = double.NaN;
		public double Size { get; set; } = double.NaN;
		public DateTimeIntervalType SizeType { get; set; }
		public double SmallScrollMinSize { get; set; } = 1;
		public DateTimeIntervalType SmallScrollMinSizeType { get; set; }
		public double SmallScrollSize { get; set; } = double.NaN;
		public DateTimeIntervalType SmallScrollSizeType { get; set; }
		public bool Zoomable { get; set; } = true;
	}

	// What a series, its empty-point style and a data point have in common; the indexer and CustomProperties
	// ("Name1=Value1, Name2=Value2") read and write one set of custom properties.
	public class DataPointCustomProperties : ii_chart_back_l
	{
		readonly Dictionary<string, string> custom = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public string this[string name]
		{
			get { string v; return custom.TryGetValue(name, out v) ? v : null; }
			set { if (value == null) custom.Remove(name); else custom[name] = value; }
		}
		public string CustomProperties
		{
			get
			{
				List<string> a = new List<string>();
				foreach (KeyValuePair<string, string> kv in custom) a.Add(kv.Key + "=" + kv.Value);
				return string.Join(", ", a);
			}
			set
			{
				custom.Clear();
				foreach (string part in (value ?? "").Split(','))
				{
					int eq = part.IndexOf('=');
					if (eq > 0) custom[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
				}
			}
		}
		internal double custom_d(string name, double dflt)
		{
			double d;
			return double.TryParse(this[name], NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : dflt;
		}
		public string AxisLabel { get; set; } = "";
		public Color Color { get; set; } = Color.Empty;
		public Font Font { get; set; } = Chart.default_font;
		public bool IsValueShownAsLabel { get; set; }
		public bool IsVisibleInLegend { get; set; } = true;
		public string Label { get; set; } = "";
		public int LabelAngle { get; set; }
		public Color LabelBackColor { get; set; } = Color.Empty;
		public Color LabelBorderColor { get; set; } = Color.Empty;
		public ChartDashStyle LabelBorderDashStyle { get; set; } = ChartDashStyle.Solid;
		public int LabelBorderWidth { get; set; } = 1;
		public Color LabelForeColor { get; set; } = Color.Black;
		public string LabelFormat { get; set; } = "";
		public string LabelToolTip { get; set; } = "";
		public string LegendText { get; set; } = "";
		public string LegendToolTip { get; set; } = "";
		public Color MarkerBorderColor { get; set; } = Color.Empty;
		public int MarkerBorderWidth { get; set; } = 1;
		public Color MarkerColor { get; set; } = Color.Empty;
		public string MarkerImage { get; set; } = "";
		public Color MarkerImageTransparentColor { get; set; } = Color.Empty;
		public int MarkerSize { get; set; } = 5;
		public MarkerStyle MarkerStyle { get; set; }
		public string ToolTip { get; set; } = "";
	}

	public class DataPoint : DataPointCustomProperties
	{
		public double XValue { get; set; }
		public double[] YValues { get; set; } = { 0 };
		public void SetValueY(params object[] yValue)
		{
			double[] y = new double[yValue.Length];
			for (int i = 0; i < y.Length; i++) y[i] = Convert.ToDouble(yValue[i], CultureInfo.InvariantCulture);
			YValues = y;
		}
		// As the real one: a string X value becomes the point's AxisLabel and leaves XValue at 0.
		public void SetValueXY(object xValue, params object[] yValue)
		{
			SetValueY(yValue);
			if (xValue is string) AxisLabel = (string)xValue;
			else XValue = Convert.ToDouble(xValue, CultureInfo.InvariantCulture);
		}
	}

	public class Series : DataPointCustomProperties
	{
		public DataPointCollection Points { get; } = new DataPointCollection();
		public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
		public string ChartTypeName
		{
			get { return ChartType.ToString(); }
			set { ChartType = (SeriesChartType)Enum.Parse(typeof(SeriesChartType), value, true); }
		}
		public string ChartArea { get; set; } = "";
		public DataPointCustomProperties EmptyPointStyle { get; set; } = new DataPointCustomProperties();
		public bool Enabled { get; set; } = true;
		public bool IsXValueIndexed { get; set; }
		public string Legend { get; set; } = "";
		public int MarkerStep { get; set; } = 1;
		public ChartColorPalette Palette { get; set; }
		public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);
		public int ShadowOffset { get; set; }
		public SmartLabelStyle SmartLabelStyle { get; set; } = new SmartLabelStyle();
		public AxisType XAxisType { get; set; }
		public string XValueMember { get; set; } = "";
		public ChartValueType XValueType { get; set; }
		public AxisType YAxisType { get; set; }
		public string YValueMembers { get; set; } = "";
		public int YValuesPerPoint { get; set; } = 1;
		public ChartValueType YValueType { get; set; }
	}

	public class SmartLabelStyle
	{
		public LabelOutsidePlotAreaStyle AllowOutsidePlotArea { get; set; } = LabelOutsidePlotAreaStyle.Partial;
		public Color CalloutBackColor { get; set; } = Color.Transparent;
		public LineAnchorCapStyle CalloutLineAnchorCapStyle { get; set; } = LineAnchorCapStyle.Arrow;
		public Color CalloutLineColor { get; set; } = Color.Black;
		public ChartDashStyle CalloutLineDashStyle { get; set; } = ChartDashStyle.Solid;
		public int CalloutLineWidth { get; set; } = 1;
		public LabelCalloutStyle CalloutStyle { get; set; } = LabelCalloutStyle.Underlined;
		public bool Enabled { get; set; } = true;
		public bool IsMarkerOverlappingAllowed { get; set; }
		public bool IsOverlappedHidden { get; set; } = true;
		public double MaxMovingDistance { get; set; } = 30;
		public double MinMovingDistance { get; set; }
		public LabelAlignmentStyles MovingDirection { get; set; } = LabelAlignmentStyles.Top | LabelAlignmentStyles.Bottom
			| LabelAlignmentStyles.Right | LabelAlignmentStyles.Left | LabelAlignmentStyles.TopLeft | LabelAlignmentStyles.TopRight
			| LabelAlignmentStyles.BottomLeft | LabelAlignmentStyles.BottomRight;
	}
}
