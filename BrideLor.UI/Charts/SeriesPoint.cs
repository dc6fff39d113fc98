/*
 * Wraps one object of a chart series as a plotted point. The constructor reads the object's X and
 * Y values through the series' property infos, and the two double properties turn those values
 * into numbers. RealToLogic maps the numbers into pixel coordinates inside the chart's margins.
 * DrawPoint uses that mapping to paint a marker or a text label, plus a tick and caption on the X
 * axis. The Y scale always runs from 0 to the series' YMaxValue, while the X range is passed in by
 * the caller on each call.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrideLor.UI.Charts
{
    public  class SeriesPoint
    {
        
        /// <summary>
        /// The series and the source object are marked to be skipped by serialization; the two read
        /// values are not.
        /// </summary>
        [NonSerialized]
        private Series _series;
        [NonSerialized]
        private  object _tag;
        private object _xValue;
        private object _yValue;

        public double XDoubleValue
        {
            get 
            {
                if (XValue is DateTime)
                {
                    return ((DateTime)XValue).Ticks;
                }
                return Convert.ToDouble(XValue);
            }
        }

        public double YDoubleValue
        {
            get
            {
                if (YValue is DateTime)
                {
                    return ((DateTime)YValue).Ticks;
                }
                if (YValue is Int16 || YValue is int || YValue is Int64 ||
                    YValue is float || YValue is double || YValue is bool)
                {
                    return Convert.ToDouble(YValue);
                }
                // Any other value is plotted as the character code of the first character of its
                // text. A space is appended so an empty or null value gives 32, and "abc" gives
                // 97.
                return (Convert.ToString(YValue) + " ")[0];
            }
        }

        public object XValue { get { return this._xValue; } }
       
        public object YValue { get { return this._yValue; } }
        public SeriesPoint(Series series, object tag)
        {
            this._series = series;
            this._tag = tag;
            // The values are read once here, so assigning a new value to the tag's property later
            // does not move the point.
            this._xValue = series.XPropertyInfo.GetValue(tag, null);
            this._yValue = series.YPropertyInfo.GetValue(tag, null);
        }

        public Point RealToLogic(RectangleF rectangle, ChartParameters p,
         double chartXMin, double chartXMax)
        {
            double chartXAxisWidth = chartXMax - chartXMin;
            // The Y axis always starts at 0 and ends at the series' YMaxValue. The relative Y is
            // flipped because screen Y grows downward.
            double chartYAxisWidth = this._series.YMaxValue - 0;
            double xRelativePosition = (XDoubleValue - chartXMin) / chartXAxisWidth;
            double yRelativePosition = 1.0 - (YDoubleValue - 0) / chartYAxisWidth;
            // Example: a width of 400, MarginLeftPct 10, DrawingWidthPct 80 and a relative X of
            // 0.5 give 40 + 160 = 200 pixels.
            xRelativePosition =  p.MarginLeftPct * rectangle.Width / 100 + 
                p.DrawingWidthPct * xRelativePosition * rectangle.Width / 100;
            yRelativePosition = p.MarginTopPct * rectangle.Height / 100 +
               p.DrawingHeightPct * yRelativePosition * rectangle.Height / 100;
            return new Point((int)xRelativePosition, (int)yRelativePosition);
            
        }

        
        internal void DrawPoint(Graphics g,ChartParameters p, int seriesIndex,
           double chartXMin, double chartXMax)
        {
            Font f = new Font("Arial", 8);
            Point point = RealToLogic(g.ClipBounds,p, chartXMin, chartXMax);
            // A point whose X came out as int.MinValue is not drawn at all, not even its axis
            // tick.
            if (point.X != int.MinValue)
            {
                // Numeric and bool values get a 6 by 6 square centred on the point, with the value
                // written centred 5 pixels below it.
                if (_yValue is bool || _yValue is Int16 || _yValue is int || _yValue is Int64 ||
                   _yValue is float || _yValue is double)
                { 
                       using (Brush brush = new SolidBrush(this._series.SeriesColor))
                           g.FillRectangle(brush, point.X - 3, point.Y - 3, 6, 6);
                       SizeF valStringSize = g.MeasureString(_yValue.ToString(), f);
                       g.DrawString(_yValue.ToString(), f, Brushes.Black, new PointF(point.X - valStringSize.Width / 2, point.Y + 5));
                }
                else
                {
                    SizeF valStringSize = g.MeasureString(Convert.ToString(_yValue), f);
                    // Text values get no marker. They are written 50 pixels above the bottom of
                    // the drawing area, 15 pixels higher for each series index, so labels of
                    // different series stack instead of overlapping.
                    float y = (float)((p.MarginTopPct + p.DrawingHeightPct) * g.ClipBounds.Height / 100 - 50 - seriesIndex * 15);
                    using (Brush brush = new SolidBrush(Color.FromArgb(200,this._series.SeriesColor)))
                        g.DrawString(Convert.ToString(_yValue), f, brush, 
                            new PointF(point.X - valStringSize.Width / 2, y));
                      
                }
                string xValueString = "";
                if (_xValue is DateTime)
                {
                    DateTime dt = (DateTime)_xValue;
                    xValueString = dt.ToShortDateString();
                }
                else
                {
                    xValueString = Convert.ToString(_xValue);
                }

                SizeF stringSize = g.MeasureString(xValueString, f);
                // The bottom of the drawing area is the top margin plus the drawing height, in
                // percent of the clip height. A 4 pixel tick is drawn there with the X label
                // centred under it.
                float bottomY = (float)((p.MarginTopPct + p.DrawingHeightPct) * g.ClipBounds.Height / 100);
                g.DrawLine(Pens.Black, point.X, bottomY - 2, point.X, bottomY + 2);
                g.DrawString(xValueString, f, Brushes.Black, new PointF(point.X - stringSize.Width / 2, bottomY));
                     

            }
            // The font is created on each call and released here once drawing is done.
            f.Dispose();
        }
    }
}
