/*
 * Stand-in for ScottPlot 4 (Plot, the plottables and the WinForms FormsPlot), which no registry here
 * serves, written from the calls of SignalForm and VarioViewForm. The plottables keep their data
 * here; each render builds a ScottPlot 5 plot from the visible ones (the served package, under the
 * extern alias SP5), and FormsPlot shows that image.
 */
extern alias SP5;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScottPlot.Plottable;
using P5 = SP5::ScottPlot;

namespace ScottPlot
{
    public enum LineStyle { None, Solid, Dash, DashDot, DashDotDot, Dot }

    public enum Alignment { UpperLeft, UpperRight, UpperCenter, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerRight, LowerCenter }

    public enum MarkerShape { none, filledCircle, filledSquare, openCircle, openSquare, filledDiamond, openDiamond, asterisk, hashTag, cross, eks, verticalBar, triUp, triDown }

    public struct AxisLimits
    {
        public AxisLimits(double xMin, double xMax, double yMin, double yMax)
        {
            XMin = xMin; XMax = xMax; YMin = yMin; YMax = yMax;
        }
        public double XMin, XMax, YMin, YMax;
        public double XSpan => XMax - XMin;
        public double YSpan => YMax - YMin;
    }

    public class AxisDims
    {
        public double PxPerUnit { get; internal set; } = 1;
    }

    public class Axis
    {
        public AxisDims Dims { get; } = new AxisDims();
        internal bool DateTime;
        public void DateTimeFormat(bool enable) => DateTime = enable;
    }

    public class Plot
    {
        private readonly List<IPlottable> plottables = new List<IPlottable>();
        private string title = "";
        private bool legend;
        private Alignment legendAlignment = Alignment.LowerRight;
        private double? xMin, xMax, yMin, yMax;
        internal P5.Plot Last;

        public Axis XAxis { get; } = new Axis();
        public Axis YAxis { get; } = new Axis();

        public IPlottable[] GetPlottables() => plottables.ToArray();

        private T Add<T>(T plottable) where T : IPlottable
        {
            plottables.Add(plottable);
            return plottable;
        }

        public Crosshair AddCrosshair(double x, double y) => Add(new Crosshair { X = x, Y = y });
        public DataLogger AddDataLogger() => Add(new DataLogger());
        public ScatterPlot AddScatter(double[] xs, double[] ys) => Add(new ScatterPlot(xs, ys));
        public MarkerPlot AddPoint(double x, double y) => Add(new MarkerPlot { X = x, Y = y });

        public void Clear() => plottables.Clear();
        public void Clear(Type plottableType) => plottables.RemoveAll(p => plottableType.IsInstanceOfType(p));

        /// <summary>
        /// bold is ignored in this stub; ScottPlot 4 applies it to the title.
        /// </summary>
        public void Title(string label, bool? bold = null) => title = label;

        public void Legend(bool enable = true, Alignment? location = null)
        {
            legend = enable;
            legendAlignment = location ?? legendAlignment;
        }

        public void SetAxisLimitsX(double xMin, double xMax) { this.xMin = xMin; this.xMax = xMax; }
        public void SetAxisLimitsY(double yMin, double yMax) { this.yMin = yMin; this.yMax = yMax; }
        public void AxisAuto() { xMin = xMax = yMin = yMax = null; }

        /// <summary>
        /// The limits set, else those of the data (-10 to 10 where there is none).
        /// </summary>
        public AxisLimits GetAxisLimits()
        {
            // These limits come from the data itself, with no margin added. ScottPlot 4's
            // auto-scaled limits pad the data with a margin, so the numbers here can be tighter.
            var points = plottables.Where(p => p.IsVisible).SelectMany(p => p.Points()).Where(p => !double.IsNaN(p.X) && !double.IsNaN(p.Y)).ToList();
            double Or(double? set, Func<IEnumerable<double>, double> pick, IEnumerable<double> data, double empty) => set ?? (data.Any() ? pick(data) : empty);
            return new AxisLimits(
                Or(xMin, Enumerable.Min, points.Select(p => p.X), -10), Or(xMax, Enumerable.Max, points.Select(p => p.X), 10),
                Or(yMin, Enumerable.Min, points.Select(p => p.Y), -10), Or(yMax, Enumerable.Max, points.Select(p => p.Y), 10));
        }

        internal P5.Plot Build()
        {
            var plot = new P5.Plot();
            plot.Title(title);
            // ScottPlot 4 draws an empty plottable as nothing; ScottPlot 5 cannot scale to one.
            foreach (var p in plottables.Where(p => p.IsVisible && (p.Points().Any() || p is Crosshair || p is MarkerPlot)))
            {
                p.AddTo(plot);
            }
            // Only the X axis's DateTimeFormat has an effect in this stub. ScottPlot 4 also
            // formats a Y axis with date ticks when YAxis.DateTimeFormat(true) is set.
            if (XAxis.DateTime)
                plot.Axes.DateTimeTicksBottom();
            if (legend)
                plot.ShowLegend((P5.Alignment)Enum.Parse(typeof(P5.Alignment), legendAlignment.ToString()));
            plot.Axes.AutoScale();
            if (xMin.HasValue) plot.Axes.SetLimitsX(xMin.Value, xMax.Value);
            if (yMin.HasValue) plot.Axes.SetLimitsY(yMin.Value, yMax.Value);
            return plot;
        }

        internal Bitmap Render(int width, int height)
        {
            Last = Build();
            byte[] png = Last.GetImageBytes(Math.Max(width, 1), Math.Max(height, 1), P5.ImageFormat.Png);
            var limits = Last.Axes.GetLimits();
            XAxis.Dims.PxPerUnit = width / Math.Max(limits.Right - limits.Left, double.Epsilon);
            YAxis.Dims.PxPerUnit = height / Math.Max(limits.Top - limits.Bottom, double.Epsilon);
            using (var stream = new MemoryStream(png))
                return new Bitmap(stream);
        }

        /// <summary>
        /// Saves the chart as png, jpg or bmp, by the file's extension.
        /// </summary>
        public void SaveFig(string path, int width = 800, int height = 600)
        {
            // The stub's default size is a fixed 800 by 600, where ScottPlot 4 saves at the plot's
            // current size when no width or height is given.
            var plot = Build();
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    plot.SaveJpeg(path, width, height);
                    break;
                case ".bmp":
                    plot.SaveBmp(path, width, height);
                    break;
                default:
                    plot.SavePng(path, width, height);
                    break;
            }
        }
    }

    public class FormsPlot : UserControl
    {
        private Bitmap image;

        public Plot Plot { get; } = new Plot();

        public FormsPlot()
        {
            DoubleBuffered = true;
            Resize += (s, e) => Refresh();
        }

        public (double x, double y) GetMouseCoordinates()
        {
            Point pixel = PointToClient(Cursor.Position);
            if (Plot.Last == null)
                return (0, 0);
            var coordinates = Plot.Last.GetCoordinates(new P5.Pixel(pixel.X, pixel.Y));
            return (coordinates.X, coordinates.Y);
        }

        /// <summary>
        /// Both arguments are ignored here, so each call renders at full quality. ScottPlot 4
        /// renders without anti-aliasing when lowQuality is true.
        /// </summary>
        public void Refresh(bool lowQuality = false, bool skipIfCurrentlyRendering = false)
        {
            image?.Dispose();
            image = Plot.Render(Width, Height);
            Invalidate();
        }

        public override void Refresh() => Refresh(false, false);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image != null)
                e.Graphics.DrawImage(image, 0, 0);
        }
    }
}

namespace ScottPlot.Plottable
{
    public interface IPlottable
    {
        bool IsVisible { get; set; }
        IEnumerable<(double X, double Y)> Points();
        void AddTo(P5.Plot plot);
    }

    static class ColorExtensions
    {
        public static P5.Color ToP5(this Color c) => new P5.Color(c.R, c.G, c.B, c.A);
    }

    public class VerticalLine
    {
        public Func<double, string> PositionFormatter { get; set; } = x => x.ToString();
    }

    public class Crosshair : IPlottable
    {
        public double X { get; set; }
        public double Y { get; set; }
        public bool IsVisible { get; set; } = true;
        public LineStyle LineStyle { get; set; } = LineStyle.Dash;
        public Color LineColor { get; set; } = Color.Red;
        public VerticalLine VerticalLine { get; } = new VerticalLine();

        public IEnumerable<(double X, double Y)> Points() => Enumerable.Empty<(double, double)>();

        /// <summary>
        /// LineStyle is not passed on in this stub. ScottPlot 4 draws both crosshair lines in the
        /// set style, which is dashed by default.
        /// </summary>
        public void AddTo(P5.Plot plot)
        {
            var vertical = plot.Add.VerticalLine(X);
            vertical.Color = LineColor.ToP5();
            vertical.LabelText = VerticalLine.PositionFormatter(X);
            var horizontal = plot.Add.HorizontalLine(Y);
            horizontal.Color = LineColor.ToP5();
            horizontal.LabelText = Y.ToString("G4");
        }
    }

    public class ScatterPlot : IPlottable
    {
        public enum NanBehavior { Throw, Ignore, Gap }

        public ScatterPlot(double[] xs, double[] ys)
        {
            Xs = xs;
            Ys = ys;
        }

        public double[] Xs { get; }
        public double[] Ys { get; }
        public NanBehavior OnNaN { get; set; } = NanBehavior.Throw;
        public bool IsVisible { get; set; } = true;
        public string Label { get; set; }

        public IEnumerable<(double X, double Y)> Points() => Xs.Zip(Ys, (x, y) => (x, y));

        /// <summary>
        /// The point nearest to (x, y), where a unit of y weighs xyRatio units of x.
        /// </summary>
        public (double x, double y, int index) GetPointNearest(double x, double y, double xyRatio = 1)
        {
            int best = 0;
            double bestDistance = double.MaxValue;
            for (int i = 0; i < Xs.Length; i++)
            {
                double dx = Xs[i] - x, dy = (Ys[i] - y) / xyRatio;
                double distance = dx * dx + dy * dy;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = i;
                }
            }
            return (Xs[best], Ys[best], best);
        }

        public void AddTo(P5.Plot plot)
        {
            if (OnNaN == NanBehavior.Throw && Ys.Any(double.IsNaN))
                throw new InvalidOperationException("Daten enthalten NaN");
            // Gap behaves like Ignore in this stub: NaN points are dropped and the line runs
            // straight across them. ScottPlot 4 breaks the line at each NaN when OnNaN is Gap.
            var points = Points().Where(p => !double.IsNaN(p.Y)).ToArray();
            var scatter = plot.Add.Scatter(points.Select(p => p.X).ToArray(), points.Select(p => p.Y).ToArray());
            scatter.LegendText = Label ?? "";
        }
    }

    public class DataLogger : IPlottable
    {
        private readonly List<(double X, double Y)> points = new List<(double, double)>();

        public string Label { get; set; }
        /// <summary>
        /// This property is never read in the stub. In ScottPlot 4, the DataLogger moves the axis
        /// limits to follow new data while it is true.
        /// </summary>
        public bool ManageAxisLimits { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public int Count => points.Count;

        public void Add(double x, double y) => points.Add((x, y));
        public void Clear() => points.Clear();

        public IEnumerable<(double X, double Y)> Points() => points;

        public void AddTo(P5.Plot plot)
        {
            var line = plot.Add.ScatterLine(points.Select(p => p.X).ToArray(), points.Select(p => p.Y).ToArray());
            line.LegendText = Label ?? "";
        }
    }

    public class MarkerPlot : IPlottable
    {
        public double X { get; set; }
        public double Y { get; set; }
        public bool IsVisible { get; set; } = true;
        public Color Color { get; set; } = Color.Black;
        public float MarkerSize { get; set; } = 5;
        public MarkerShape MarkerShape { get; set; } = MarkerShape.filledCircle;

        public IEnumerable<(double X, double Y)> Points() => Enumerable.Empty<(double, double)>();

        public void AddTo(P5.Plot plot)
        {
            var marker = plot.Add.Marker(X, Y);
            marker.Color = Color.ToP5();
            marker.Size = MarkerSize;
            // Every shape other than openCircle is drawn as a filled circle in this stub, where
            // ScottPlot 4 draws the chosen shape.
            marker.Shape = MarkerShape == MarkerShape.openCircle ? P5.MarkerShape.OpenCircle : P5.MarkerShape.FilledCircle;
        }
    }
}
