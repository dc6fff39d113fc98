/*
 * Builds a plottable series from any list of objects by reading two named properties through
 * reflection, and draws it. The constructor wraps each list item in a SeriesPoint, sorts the
 * points by X value and records the X and Y bounds, which callers read through XMinValue to
 * YMaxValue; the two PropertyInfo objects are exposed internally. DrawSeries maps each point to
 * pixels with SeriesPoint.RealToLogic, using the ChartParameters margins and the chart-wide X
 * range, joins the points with a curve, then lets each point draw itself. ChartParameters holds
 * the colours and the four margins as percentages of the drawing surface.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using BrideLor.UI.GroupGrid.ComponentModel;
using System.Drawing.Drawing2D;

namespace BrideLor.UI.Charts
{
    /// <summary>
    /// Only the Visible flag and the X and Y bounds are serialized; every other field is marked
    /// NonSerialized and comes back empty after deserialization.
    /// </summary>
    [Serializable]
    public class Series
    {
        [NonSerialized]
        private string _seriesName;
        [NonSerialized]
        private IList _list;
        [NonSerialized]
        private PropertyInfo _xPropertyInfo;
        [NonSerialized]
        private Type _dataType;
        [NonSerialized]
        private PropertyInfo _yPropertyInfo;
        [NonSerialized]
        private List<SeriesPoint> _points;
        [NonSerialized]
        private Color _color;

        private bool _visible = true;
        [DisplayName("Voir")]
        [DataGridViewColumn(DataGridViewColumnAttribute.ColumnTypes.Normal, 25, true, DataGridViewColumnAttribute.GroupStyles.Default, true, 0)]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        [DisplayName("Nom")]
        [DataGridViewColumn(DataGridViewColumnAttribute.ColumnTypes.Normal, 150, false, DataGridViewColumnAttribute.GroupStyles.Default, true, 1)]
        public String SeriesName
        {
            get { return _seriesName; }
            set { _seriesName = value; }
        }

        [Browsable(false)]
        public List<SeriesPoint> Points
        {
            get { return _points; }
        }

        [Browsable(false)]
        public Color SeriesColor
        {
            get { return _color; }
            set { _color = value; }
        }

        internal PropertyInfo XPropertyInfo
        {
            get { return _xPropertyInfo; }
        }

        internal PropertyInfo YPropertyInfo
        {
            get { return _yPropertyInfo; }
        }

        private double _xMinValue;
        private double _xMaxValue;
        private double _yMinValue;
        private double _yMaxValue;

        /// <summary>
        /// Returns at once when hidden. The curve needs at least two mapped points and is drawn
        /// only when the first point's Y value is a bool, Int16, Int32, Int64, float or double; any
        /// other type, such as a decimal or a string, gets no curve. Tension 0.5 gives a cardinal
        /// spline through every point, and the spline runs in X order because the constructor
        /// sorted _points. Each point's own drawing runs after the curve, so it paints over it.
        /// </summary>
        public void DrawSeries(Graphics g, ChartParameters p, int order, double chartXMin, double chartXMax)
        {
            if (!Visible)
            {
                return;
            }
            List<Point> points = new List<Point>();
            for (int i = 0; i < _points.Count; i++)
            {
                // g.ClipBounds is passed as the target area, so the mapping follows the current
                // clip region rather than the control's full size.
                Point point = _points[i].RealToLogic(g.ClipBounds, p, chartXMin, chartXMax);
                points.Add(point);
            }
            if (points.Count > 1)
            {
                if ((_points[0].YValue is bool) ||
                    (_points[0].YValue is Int16) ||
                    (_points[0].YValue is Int32) ||
                    (_points[0].YValue is Int64) ||
                    (_points[0].YValue is float) ||
                    (_points[0].YValue is double) )
                {
                    using (Pen pen = new Pen(SeriesColor))
                        g.DrawCurve(pen, points.ToArray(), 0.5f);
                }
            }

            foreach (SeriesPoint point in _points)
            {
                point.DrawPoint(g, p, order, chartXMin, chartXMax);
            }
        }

        [NonSerialized]
        private static Random r = new System.Random();

        /// <summary>
        /// GetProperty returns null when the type has no public property of that name, and that
        /// null is kept in the PropertyInfo fields. Every item of list becomes one point, so an
        /// empty list gives no points.
        /// </summary>
        public Series(string seriesName, Type dataType, IList list, string xProperty, string yProperty, Color color)
        {
            _seriesName = seriesName;

            _color = color;

            _dataType = dataType;
            _list = list;
            _xPropertyInfo = dataType.GetProperty(xProperty);
            _yPropertyInfo = dataType.GetProperty(yProperty);
            _points = new List<SeriesPoint>();
            foreach (object o in list)
            {
                _points.Add(new SeriesPoint(this, o));
            }

            // The minimums start at double.MaxValue and the maximums at double.MinValue so that
            // the first point replaces both; with no points they stay there, with min above max.
            // Example: X values 3, 1, 2 are sorted to 1, 2, 3 and give XMinValue 1 and XMaxValue
            // 3.
            _xMinValue = double.MaxValue;
            _xMaxValue = double.MinValue;
            _yMinValue = double.MaxValue;
            _yMaxValue = double.MinValue;

            _points.Sort(compare);

            foreach (SeriesPoint p in _points)
            {
                _xMinValue = Math.Min(_xMinValue, p.XDoubleValue);
                _xMaxValue = Math.Max(_xMaxValue, p.XDoubleValue);
                _yMinValue = Math.Min(_yMinValue, p.YDoubleValue);
                _yMaxValue = Math.Max(_yMaxValue, p.YDoubleValue);
            }
        }

        /// <summary>
        /// Orders points by ascending X for List.Sort; points with equal X keep no guaranteed
        /// order, because List.Sort is not stable.
        /// </summary>
        private int compare(SeriesPoint p1, SeriesPoint p2)
        {
            return p1.XDoubleValue.CompareTo(p2.XDoubleValue);
        }

        [Browsable(false)]
        public double XMinValue
        {
            get { return _xMinValue; }
        }

        [Browsable(false)]
        public double XMaxValue
        {
            get { return _xMaxValue; }
        }

        [Browsable(false)]
        public double YMinValue
        {
            get { return _yMinValue; }
        }

        [Browsable(false)]
        public double YMaxValue
        {
            get { return _yMaxValue; }
        }
    }

    public class ChartParameters
    {
        /// <summary>
        /// Three arguments give an opaque colour; the axis colour below takes four, and the first
        /// of them is alpha 200, so axes are partly transparent.
        /// </summary>
        private Color _backColor = Color.FromArgb(200, 255, 255);
        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        private Color _axisColor = Color.FromArgb(200, 0, 50, 50);
        public Color AxisColor
        {
            get { return _axisColor; }
            set { _axisColor = value; }
        }

        public double DrawingWidthPct
        {
            // With the default margins the plot spans 100 - 15 - 5 = 80 percent of the width and
            // 100 - 5 - 5 = 90 percent of the height; margins that sum past 100 make these values
            // negative.
            get { return 100.0 - _marginLeftPct - _marginRightPct; }
        }

        public double DrawingHeightPct
        {
            get { return 100.0 - _marginBottomPct - _marginTopPct; }
        }

        private double _marginLeftPct = 15.0;
        public double MarginLeftPct
        {
            get { return _marginLeftPct; }
            set { _marginLeftPct = value; }
        }

        private double _marginRightPct = 5.0;
        public double MarginRightPct
        {
            get { return _marginRightPct; }
            set { _marginRightPct = value; }
        }

        private double _marginTopPct = 5.0;
        public double MarginTopPct
        {
            get { return _marginTopPct; }
            set { _marginTopPct = value; }
        }
        
        private double _marginBottomPct = 5.0;
        public double MarginBottomPct
        {
            get { return _marginBottomPct; }
            set { _marginBottomPct = value; }
        }
    }
}
