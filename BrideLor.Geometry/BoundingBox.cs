using System;

namespace BrideLor.Geometry
{
    /// <summary>
    /// This class defines a rectangle with four values. (XMax, XMin, YMax and YMin)
    /// It includes specific methods, for example to make a union with another rectangle...
    /// </summary>
    public class BoundingBox
    {
        #region Fields
        private double _xMin;
        private double _xMax;
        private double _yMin;
        private double _yMax;
        private double _zMin;
        private double _zMax;
        private double _mMin;
        private double _mMax;

        /// <summary>
        /// The empty flag is separate from the coordinates; a box at (0,0,0,0) built by the
        /// four-value constructor is not empty, while an intersected-away box keeps stale
        /// coordinates and is empty.
        /// </summary>
        private bool _isEmpty = true;
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new empty rectangle.
        /// </summary>
        public BoundingBox()
        {
            _isEmpty = true;
        }

        /// <summary>
        /// Create a new rectangle with specified values. 
        /// </summary>
        /// <param name="XMin">The left limit of the new rectangle.</param>
        /// <param name="XMax">The right limit of the new rectangle.</param>
        /// <param name="YMin">The lower limit of the new rectangle.</param>
        /// <param name="YMax">The upper limit of the new rectangle.</param>
        public BoundingBox(double XMin, double XMax, double YMin, double YMax)
        {
            _xMin = XMin;
            _xMax = XMax;
            _yMin = YMin;
            _yMax = YMax;
            // Normalize runs before the flag is set, so a caller may pass the limits in either
            // order; (5, 1, 3, 2) becomes X 1..5 and Y 2..3.
            Normalize();

            _isEmpty = false;
        }

        /// <summary>
        /// Create a new copity of the specified rectangle.
        /// </summary>
        /// <param name="BoundingBox">The source rectangle.</param>
        public BoundingBox(BoundingBox BoundingBox)
        {
            // A null source gives an empty box instead of throwing, which lets the static Union
            // and Intersect accept a null first argument.
            if (BoundingBox == null)
            {
                _isEmpty = true;
                return;
            }
            _xMin = BoundingBox.XMin;
            _xMax = BoundingBox.XMax;
            _yMin = BoundingBox.YMin;
            _yMax = BoundingBox.YMax;
            _zMin = BoundingBox.ZMin;
            _zMax = BoundingBox.ZMax;
            _mMin = BoundingBox.MMin;
            _mMax = BoundingBox.MMax;

            _isEmpty = BoundingBox.IsEmpty;
        }

        /// <summary>
        /// Create a new rectangle that contains the specified PointCollection. It uses the X and Y value of points.
        /// </summary>
        /// <param name="PointCollection">The PointCollection containing the points to use to make the rectangle.</param>
        public BoundingBox(PointCollection PointCollection)
        {
            // Only X and Y take part; Z and M stay at zero. An empty collection leaves the box
            // empty with all limits at zero.
            bool FirstPoint = true;
            _isEmpty = true;
            foreach (Point p in PointCollection)
            {
                _isEmpty = false;
                if (FirstPoint == true)
                {
                    _xMax = p.X;
                    _yMax = p.Y;
                    _xMin = p.X;
                    _yMin = p.Y;
                    FirstPoint = false;
                }
                else
                {
                    if (p.X > _xMax) _xMax = p.X;
                    if (p.Y > _yMax) _yMax = p.Y;
                    if (p.X < _xMin) _xMin = p.X;
                    if (p.Y < _yMin) _yMin = p.Y;

                }
            }
        }

        #endregion

        #region Public properties
        public double ZMin
        {
            get
            {
                return _zMin;
            }
            set
            {
                _zMin = value;
            }
        }

        public double ZMax
        {
            get
            {
                return _zMax;
            }
            set
            {
                _zMax = value;
            }
        }

        public double MMin
        {
            get
            {
                return _mMin;
            }
            set
            {
                _mMin = value;
            }
        }

        public double MMax
        {
            get
            {
                return _mMax;
            }
            set
            {
                _mMax = value;
            }
        }
        /// <summary>
        /// Get the left limit of the rectangle.
        /// </summary>
        public double XMin
        {
            // The protected setters clear the empty flag, so any subclass or Translate that
            // assigns a limit turns an empty box into a non-empty one.
            get { return _xMin; }
            protected set
            {
                _xMin = value;
                _isEmpty = false;
            }
        }

        /// <summary>
        /// Get the right limit of the rectangle.
        /// </summary>
        public double XMax
        {
            get { return _xMax; }
            protected set
            {
                _xMax = value;
                _isEmpty = false;
            }
        }

        /// <summary>
        /// Get the low limit of the rectangle
        /// </summary>
        public double YMin
        {
            get { return _yMin; }
            protected set
            {
                _yMin = value;
                _isEmpty = false;
            }
        }

        /// <summary>
        /// Get the upper limit of the rectangle.
        /// </summary>
        public double YMax
        {
            get { return _yMax; }
            protected set
            {
                _yMax = value;
                _isEmpty = false;
            }
        }

        /// <summary>
        /// Get the width of the rectangle.
        /// </summary>
        public double Width
        {
            // Abs keeps the size positive even if a subclass sets the limits reversed without
            // calling Normalize.
            get { return System.Math.Abs(XMax - XMin); }
        }

        /// <summary>
        /// Get the height of the rectangle.
        /// </summary>
        public double Height
        {
            get { return System.Math.Abs(YMax - YMin); }
        }

        /// <summary>
        /// Indicates if the rectangle is empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return _isEmpty; }
        }
        #endregion

        /// <summary>
        /// If X or Y boundaries are reversed, this method will make the rectangle positive.
        /// </summary>
        public void Normalize()
        {
            double NewXMin;
            NewXMin = System.Math.Min(_xMin, _xMax);
            double NewXMax;
            NewXMax = System.Math.Max(_xMin, _xMax);
            double NewYMin;
            NewYMin = System.Math.Min(_yMin, _yMax);
            double NewYMax;
            NewYMax = System.Math.Max(_yMin, _yMax);
            _xMin = NewXMin;
            _xMax = NewXMax;
            _yMin = NewYMin;
            _yMax = NewYMax;
        }

        /// <summary>
        /// Union this instance with another BoundingBox and its own values with values of the specified rectangle, 
        /// to make this instance the maximum of the two rectangle space.
        /// </summary>
        /// <param name="BoundingBox">The rectangle to union.</param>
        public void Union(BoundingBox BoundingBox)
        {
            // Adopting the other box wholesale also adopts its empty flag, so empty united with
            // empty stays empty. Z and M limits are never merged here.
            if (this.IsEmpty)
            {
                this._xMin = BoundingBox._xMin;
                this._xMax = BoundingBox._xMax;
                this._yMin = BoundingBox._yMin;
                this._yMax = BoundingBox._yMax;
                this._isEmpty = BoundingBox._isEmpty;
            }
            else
            {
                // Coordinates of an empty box are meaningless, so they must not widen this box;
                // without this return an empty box at zero would stretch the extent to the origin.
                if (BoundingBox.IsEmpty)
                {
                    return;
                }
                this._xMin = System.Math.Min(this._xMin, BoundingBox._xMin);
                this._xMax = System.Math.Max(this._xMax, BoundingBox._xMax);
                this._yMin = System.Math.Min(this._yMin, BoundingBox._yMin);
                this._yMax = System.Math.Max(this._yMax, BoundingBox._yMax);
                this._isEmpty = false;
            }
        }

        /// <summary>
        ///  Union two rectangles togethers.
        /// </summary>
        /// <param name="BoundingBox1">The first rectangles.</param>
        /// <param name="BoundingBox2">The second rectangles.</param>
        /// <returns></returns>
        public static BoundingBox Union(BoundingBox BoundingBox1, BoundingBox BoundingBox2)
        {
            BoundingBox Result = new BoundingBox(BoundingBox1);
            Result.Union(BoundingBox2);
            return Result;
        }

        /// <summary>
        ///  Intersect two rectangles togethers. It returns to the first instant the common area of the two rectangles.
        /// </summary>
        /// <param name="BoundingBox">The second rectangles.</param>
        public void Intersect(BoundingBox BoundingBox)
        {
            // The BoundingBox argument must not be null; an empty operand gives an empty result
            // with the limits reset to zero.
            if (IsEmpty || BoundingBox.IsEmpty)
            {
                _xMin = 0;
                _xMax = 0;
                _yMin = 0;
                _yMax = 0;
                _isEmpty = true;
                return;
            }
            double NewXMin = System.Math.Max(XMin, BoundingBox.XMin);
            double NewXMax = System.Math.Min(XMax, BoundingBox.XMax);
            double NewYMin = System.Math.Max(YMin, BoundingBox.YMin);
            double NewYMax = System.Math.Min(YMax, BoundingBox.YMax);

            //Si _xMin>_xMax ou _yMin>_yMax alors il n'y a pas d'intersection.
            if ((NewXMax < (NewXMin)) || (NewYMax < (NewYMin)))
            {
                // The old limits are left in place here, so only IsEmpty, not the coordinates,
                // tells that there is no overlap.
                _isEmpty = true;
                return;
            }
            else
            {
                _xMin = NewXMin;
                _xMax = NewXMax;
                _yMin = NewYMin;
                _yMax = NewYMax;
                _isEmpty = false;
            }
        }
        /// <summary>
        ///  Intersect two rectangles togethers. It returns the common area of the two rectangles.
        /// </summary>
        /// <param name="BoundingBox1">The first rectangles.</param>
        /// <param name="BoundingBox2">The second rectangles.</param>
        /// <returns></returns>
        public static BoundingBox Intersect(BoundingBox BoundingBox1, BoundingBox BoundingBox2)
        {
            BoundingBox Result = new BoundingBox(BoundingBox1);
            Result.Intersect(BoundingBox2);
            return Result;
        }

        /// <summary>
        /// Get a new rectangle from this one according to a zoom value and a center.
        /// </summary>
        /// <param name="ZoomCenter">The center that we will use. Default is this instance center (you can use the Center property to get it).</param>
        /// <param name="ZoomFactor">The zoom factor. Ex : ZoomFactor = 2 will make a rectangle two times biger.</param>
        /// <returns></returns>
        public BoundingBox GetZoomBox(Point ZoomCenter, double ZoomFactor)
        {
            // MiddleX equals Center.X, so the shift term only moves the box when ZoomCenter
            // differs from the center. A ZoomFactor greater than 1 shrinks the box: width 10 at
            // factor 2 gives width 5. A factor of zero divides by zero and yields infinite limits.
            double MiddleX = XMin + (Width / 2);
            double MiddleY = YMin + (Height / 2);

            // With center 5, ZoomCenter 9 and factor 2, the box moves by (9 - 5) / 2 = 2 toward
            // the zoom center.
            double MaximumX = MiddleX + ((Width / 2) / ZoomFactor) + ((ZoomCenter.X - Center.X) / ZoomFactor);
            double MinimumX = MiddleX - ((Width / 2) / ZoomFactor) + ((ZoomCenter.X - Center.X) / ZoomFactor);
            double MaximumY = MiddleY + ((Height / 2) / ZoomFactor) + ((ZoomCenter.Y - Center.Y) / ZoomFactor);
            double MinimumY = MiddleY - ((Height / 2) / ZoomFactor) + ((ZoomCenter.Y - Center.Y) / ZoomFactor);

            return new BoundingBox(MinimumX, MaximumX, MinimumY, MaximumY);
        }

        /// <summary>
        /// Make this rectangle isotrope regarding to the specified width and height scale.
        /// </summary>
        /// <param name="Width">The width of the rectangle that will contain this instance after.</param>
        /// <param name="Height">The height of the rectangle that will contain this instance after.</param>
        public void MakeIsotrope(double Width, double Height)
        {
            if (IsEmpty)
            {
                return;
            }
            // A degenerate box or target has no ratio to match, so the box is left unchanged.
            if (this.Width == 0 && this.Height == 0)
            {
                return;
            }
            if (Width == 0 && Height == 0)
            {
                return;
            }
            double W = this.Width;
            double H = this.Height;
            double my = Center.Y;
            double mx = Center.X;

            // A zero target width collapses the X range onto the center while Y is kept.
            if (Width == 0)
            {
                _xMin = mx;
                _xMax = mx;
                return;
            }
            if (Height == 0)
            {
                _yMin = my;
                _yMax = my;
                return;
            }

            // When the box is relatively wider than the target, Y grows to match. For example, W
            // 10, H 2 with a 4 by 4 target makes Y span 10; otherwise X grows. The W != 0 test
            // keeps a zero-width box out of the division.
            if (W != 0 && (H / W) < (Height / Width))
            {
                _yMin = my - (W / 2) * (Height / Width);
                _yMax = my + (W / 2) * (Height / Width);
            }
            else
            {
                _xMin = mx - (H / 2) * (Width / Height);
                _xMax = mx + (H / 2) * (Width / Height);
            }

        }
        /// <summary>
        /// Translate this rectangle from a specified vector.
        /// </summary>
        /// <param name="Vector">The translation vector.</param>
        /// <returns>A new translated rectangle.</returns>
        public BoundingBox Translate(Point Vector)
        {
            // This overload returns a new box and leaves this instance unchanged, unlike the delta
            // overload below.
            return new BoundingBox(XMin + Vector.X, XMax + Vector.X, YMin + Vector.Y, YMax + Vector.Y);
        }

        /// <summary>
        /// Translate this rectangle from deltas values specified.
        /// </summary>
        /// <param name="DeltaX">The delta value for the X axis.</param>
        /// <param name="DeltaY">The delta value for the Y axis.</param>
        public void Translate(double DeltaX, double DeltaY)
        {
            double _newXMin = XMin;
            double _newXMax = XMax;
            double _newYMin = YMin;
            double _newYMax = YMax;

            try
            {
                _newXMin = _xMin + DeltaX;
                _newXMax = _xMax + DeltaX;
                _newYMin = _yMin + DeltaY;
                _newYMax = _yMax + DeltaY;
            }
            catch
            {
                return;
            }

            // These assignments go through the setters, which mark the box as not empty even if it
            // was empty before.
            XMin = _newXMin;
            XMax = _newXMax;
            YMin = _newYMin;
            YMax = _newYMax;
        }

        /// <summary>
        /// Inflates or Deflates this rectangle regarding to the specified center.
        /// </summary>
        /// <param name="ZoomFactor">The inflating factor value. ex : ZoomFactor = 2 will make the rectangle four times biger.</param>
        public void Inflate(double ZoomFactor)
        {
            // The same factor on both axes scales the area by its square: factor 2 gives four
            // times the area.
            Inflate(ZoomFactor, ZoomFactor);
        }

        /// <summary>
        /// Inflates or Deflates this rectangle regarding to the specified center.
        /// </summary>
        /// <param name="xZoomFactor">The inflating factor value for X. ex : ZoomFactor = 2 will make the rectangle two times biger.</param>
        /// <param name="yZoomFactor">The inflating factor value for Y. ex : ZoomFactor = 2 will make the rectangle two times biger.</param>
        public void Inflate(double xZoomFactor, double yZoomFactor)
        {
            double _newXMin = XMin;
            double _newXMax = XMax;
            double _newYMin = YMin;
            double _newYMax = YMax;

            try
            {
                // Each axis grows by the factor about its own center: width 10 at factor 3 moves
                // each side out by 10.
                if (_newXMax > _newXMin)
                {
                    _newXMin = _newXMin - (Width * (xZoomFactor - 1) / 2);
                    _newXMax = _newXMax + (Width * (xZoomFactor - 1) / 2);
                }
                else
                {
                    _newXMin = _newXMin + (Width * (xZoomFactor - 1) / 2);
                    _newXMax = _newXMax - (Width * (xZoomFactor - 1) / 2);
                }
                if (_newYMax > _newYMin)
                {
                    _newYMin = _newYMin - (Height * (yZoomFactor - 1) / 2);
                    _newYMax = _newYMax + (Height * (yZoomFactor - 1) / 2);
                }
                else
                {
                    _newYMin = _newYMin + (Height * (yZoomFactor - 1) / 2);
                    _newYMax = _newYMax - (Height * (yZoomFactor - 1) / 2);
                }
            }
            catch
            {
                return;
            }


            // If a factor at or below zero would reverse or collapse an axis, that axis is left
            // unchanged; the other axis is still applied.
            if (_newXMin < _newXMax)
            {
                XMin = _newXMin;
                XMax = _newXMax;
            }
            if (_newYMin < _newYMax)
            {
                YMin = _newYMin;
                YMax = _newYMax;
            }
        }

        /// <summary>
        /// Get the center point of this rectangle.
        /// </summary>
        public Point Center
        {
            // On an empty box this returns the midpoint of whatever limits remain, which is the
            // origin for a freshly built empty box.
            get { return new Point((_xMin + _xMax) / 2, (_yMin + _yMax) / 2); }
        }

        /// <summary>
        /// Convert this rectangle to a string.
        /// </summary>
        /// <returns>A string representing this instance.</returns>
        public override string ToString()
        {

            // Only the decimal separator is forced to a dot, so the output does not depend on the
            // culture for that symbol; commas separate the values.
            System.Globalization.CultureInfo MyCulture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
            System.Globalization.NumberFormatInfo MyNumberFormatInfo = MyCulture.NumberFormat;
            MyNumberFormatInfo.NumberDecimalSeparator = ".";

            return "[" + _xMin.ToString(MyNumberFormatInfo) + "," + _yMin.ToString(MyNumberFormatInfo) + "]x[" + _xMax.ToString(MyNumberFormatInfo) + "," + _yMax.ToString(MyNumberFormatInfo) + "]";
        }

        /// <summary>
        /// Determinate if this instance contains the specified point.
        /// </summary>
        /// <param name="Point">The point to test.</param>
        /// <returns>True if the point is inside the rectangle, else false.</returns>
        public bool Contains(Point Point)
        {
            // The edges are inclusive. An empty box contains no point, whatever limits it keeps.
            return (!_isEmpty && _xMin <= Point.X && _xMax >= Point.X && _yMin <= Point.Y && _yMax >= Point.Y);
        }

        /// <summary>
        /// Determinate if this instance intersects the specified bounding box.
        /// </summary>
        /// <param name="boundingBox">The bounding box to test.</param>
        /// <returns>True if this instance instersect the bouding box, else false.</returns>
        public bool Intersects(BoundingBox boundingBox)
        {
            // The work is done on a copy so that this instance is not changed by the test.
            BoundingBox BoundingBoxToIntersect = new BoundingBox(this);
            BoundingBoxToIntersect.Intersect(boundingBox);
            return !BoundingBoxToIntersect.IsEmpty;
        }
    }
}
