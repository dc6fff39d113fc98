using System;
using System.Collections.Generic;

namespace BrideLor.Geometry
{
    /// <summary>
    /// A polygon is a closed polyline.
    /// </summary>
    public class Polygon : IGeometricObject
    {
        /// <summary>
        /// This is the caller's collection and is not copied, so later edits to it change the
        /// polygon.
        /// </summary>
        PointCollection _pointCollection;
        #region Constructors
        /// <summary>
        /// Create a new empty polygon.
        /// </summary>
        public Polygon()
        {
            _pointCollection = new PointCollection();
        }

        /// <summary>
        /// Create a new polygon and set the points using the specified point collection.
        /// </summary>
        /// <param name="Points">The point collection to set as default points.</param>
        public Polygon(PointCollection Points)
        {
            _pointCollection = Points;
        }

        #endregion

        /// <summary>
        /// Get the area of the polygon
        /// </summary>
        public double Area
        {
            get
            {
                if (_pointCollection == null)
                {
                    return double.NaN;
                }
                double A = 0;
                // The sum runs over consecutive pairs only and never wraps from the last point to
                // the first, so the ring must repeat its first point at the end. The result is the
                // signed shoelace area: for the square (0,0),(1,0),(1,1),(0,1),(0,0) it gives +1,
                // counter-clockwise positive.
                for (int i = 0; i < _pointCollection.Count - 1; i++)
                {
                    double xi = _pointCollection.Item(i).X; //xi
                    double yi = _pointCollection.Item(i).Y; //yi
                    double xip1 = _pointCollection.Item(i + 1).X; //xi+1
                    double yip1 = _pointCollection.Item(i + 1).Y; //yi+1

                    A += xi * yip1 - xip1 * yi;
                }
                return (A / 2);
            }
        }

        /// <summary>
        /// Get the gravity center of the polygon.
        /// </summary>
        public Point GravityCenter
        {
            get
            {
                if (_pointCollection == null)
                {
                    return null;
                }
                double G_x = 0;
                double G_y = 0;
                double Aire = Area;

                for (int i = 0; i < _pointCollection.Count - 1; i++)
                {
                    double xi = _pointCollection.Item(i).X; //xi
                    double yi = _pointCollection.Item(i).Y; //yi
                    double xip1 = _pointCollection.Item(i + 1).X; //xi+1
                    double yip1 = _pointCollection.Item(i + 1).Y; //yi+1

                    G_x += (xi * yip1 - xip1 * yi) * (xi + xip1);
                    G_y += (xi * yip1 - xip1 * yi) * (yi + yip1);
                }
                // A zero area, such as a collinear or open ring, divides by zero and gives
                // infinite or NaN coordinates.
                return new Point(G_x / (6 * Aire), G_y / (6 * Aire));
            }
        }

        /// <summary>
        /// Get the geometric type of the IGeometricObject.
        /// </summary>
        public GeometricObjectType GeometricType
        {
            get { return GeometricObjectType.Polygon; }
        }

        public BoundingBox BoundingBox
        {
            get
            {
                return _pointCollection.BoundingBox;
            }
        }

        /// <summary>
        /// Calculate the rotation sens of the polygon.
        /// </summary>
        /// <returns>True if the polygon is oriented to the right, else false (left).</returns>
        public bool IsOrientedPositive()
        {
            double TotalAngle = 0;

            // Angles are summed around vertex 0 from i = 1 up to Count - 3, with j = i + 1, which
            // suits a ring that repeats its first point. A total at or below zero counts as
            // positive, so a clockwise ring returns true.
            for (int i = 1; i < _pointCollection.Count - 2; i++)
            {
                int j = (i + 1) % _pointCollection.Count;
                TotalAngle += getAngleDegree(_pointCollection.Item(i), _pointCollection.Item(0), _pointCollection.Item(j));
            }

            return TotalAngle <= 0;
        }

        /// <summary>
        /// Calculate the Z component of the vectorial product of the vectors p1p2 and p2p3.
        /// </summary>
        /// <returns>The Z component, or 0 if two consecutive points are identical.</returns>
        private double getVectorialProd(Point p1, Point p2, Point p3)
        {
            double d12 = Point.Distance(p1, p2);
            double d23 = Point.Distance(p2, p3);
            if (d12 == 0 || d23 == 0)
            {
                return 0;
            }
            return (p2.X - p1.X) * (p3.Y - p2.Y) - (p2.Y - p1.Y) * (p3.X - p2.X);
        }

        private static double getAngleDegree(Point Point1, Point Point2, Point Point3)
        {
            // An invalid point adds nothing to the sum instead of spoiling it with NaN.
            if (!Point1.IsValid || !Point2.IsValid || !Point3.IsValid) return 0;
            Point Vector12 = new Point(Point1.X - Point2.X, Point1.Y - Point2.Y);
            Point Vector23 = new Point(Point3.X - Point2.X, Point3.Y - Point2.Y);

            //Angle for the Vector12
            double Tan12 = Vector12.Y / Vector12.X;
            double Angle12 = 180 * System.Math.Atan(Tan12) / System.Math.PI;
            if (System.Math.Sign(Vector12.X) < 0) Angle12 += 180;
            //Angle for the Vector23
            double Tan23 = Vector23.Y / Vector23.X;
            double Angle23 = 180 * System.Math.Atan(Tan23) / System.Math.PI;
            if (System.Math.Sign(Vector23.X) < 0) Angle23 += 180;

            //Angle for the triangle Point1,Point2,Point3
            double Angle = Angle23 - Angle12;
            // The difference is wrapped into -180..180 so that the angles summed around a point
            // add up to about +/-360 inside the ring and about 0 outside.
            if (Angle < -180)
            {
                Angle += 360;
            }
            else if (Angle > 180)
            {
                Angle -= 360;
            }
            return Angle;
        }

        public bool Contains(Point Point)
        {
            double Angle = 0;
            for (int i = 0; i < _pointCollection.Count; i++)
            {
                int j = (i + 1) % _pointCollection.Count;
                Angle += getAngleDegree(_pointCollection.Item(i), Point, _pointCollection.Item(j));
            }

            // The winding sum is compared to a tolerance of 0.001 degree because floating-point
            // error keeps an outside total from being exactly zero.
            if (System.Math.Abs(Angle) < 0.001)
                return false;

            return true;
        }

        /// <summary>
        /// Return the shortest distance between this instance and the specified point.
        /// </summary>
        /// <param name="Point">The point to calculate the distance.</param>
        /// <returns>The shortest distance to the specified point.</returns>
        public double Distance(Point Point)
        {
            // Points inside count as distance zero; otherwise the distance to the boundary
            // polyline is used.
            if (Contains(Point))
            {
                return 0;
            }
            Polyline oPolyline = new Polyline(_pointCollection);
            return oPolyline.Distance(Point);
        }

        /// <summary>
        /// Return the closest point on this instance according to the specified point.
        /// </summary>
        /// <param name="Point">The point to test on this instance.</param>
        /// <returns>The closest point on this geometry regarding to the specified point.</returns>
        public Point ClosestPoint(Point Point)
        {
            if (Contains(Point))
            {
                return Point;
            }
            Polyline oPolyline = new Polyline(_pointCollection);
            return oPolyline.ClosestPoint(Point);
        }

        /// <summary>
        /// Get a list of points of the polygon.
        /// </summary>
        /// <returns>A list of points of the polygon.</returns>
        public Point[] GetPointCollection()
        {
            List<Point> Result = new List<Point>();
            foreach (Point oPoint in _pointCollection)
            {
                Result.Add(oPoint);
            }
            return Result.ToArray();
        }
    }
}
