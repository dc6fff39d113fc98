using System;

namespace BrideLor.Geometry
{
    /// <summary>
    /// This class define a mathematical line, with the specified equation :  Y=A*X + B or X=C.
    /// </summary>
    public class Line : IGeometricObject
    {
        #region Private variables
        private Point _point1;
        private Point _point2;
        private double _a;
        private double _b;
        private double _x;
        private bool _vertical;
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new Line object with specified equation A and B.
        /// </summary>
        /// <param name="A">The A factor in Y = A*X + B;</param>
        /// <param name="B">The B factor in Y = A*X + B;</param>
        public Line(double A, double B)
        {
            _a = A;
            _b = B;
            _vertical = false;
        }

        /// <summary>
        /// Create a new Line object with specified vertical equation.
        /// </summary>
        /// <param name="X">The C value in X = C.</param>
        public Line(double X)
        {
            _x = X;
            _vertical = true;
        }

        /// <summary>
        /// Calculate a new line from two points.
        /// </summary>
        /// <param name="Point1">First point</param>
        /// <param name="Point2">Second point</param>
        public Line(Point Point1, Point Point2)
        {
            _point1 = Point1;
            _point2 = Point2;
            //Calcul de l'équation de la droite.
            if (Point1.X == Point2.X)
            {
                _x = Point1.X;
                _vertical = true;
                return;
            }
            _a = (Point2.Y - Point1.Y) / (Point2.X - Point1.X);
            // Slopes steeper than 1000 are treated as vertical at the mean X of the two points.
            // For example, (0,0) and (0.001,5) give slope 5000, so the line becomes X = 0.0005.
            if (System.Math.Abs(_a) > System.Math.Pow(10, 3))
            {
                _x = Point1.X / 2 + Point2.X / 2;
                _vertical = true;
                return;
            }
            _b = Point1.Y - _a * Point1.X;
            _vertical = false;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Get the line gravity center. (There is no gravity center for a 2D line, it returns null)
        /// </summary>
        public Point GravityCenter
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Get the geometric type of the IGeometricObject.
        /// </summary>
        public GeometricObjectType GeometricType
        {
            get { return GeometricObjectType.Line; }
        }

        /// <summary>
        /// Determinate if the line is vertical.
        /// </summary>
        public bool Vertical
        {
            get { return _vertical; }
        }

        /// <summary>
        /// Get the X parameter. The equation is X=C. ||||
        /// Setting this value will make the line a vertical one.
        /// </summary>
        public double X
        {
            get { return _x; }
            set
            {
                _x = value;
                _vertical = true;
            }
        }

        /// <summary>
        /// Get the A parameter. The equation is Y = A*X + B.
        /// </summary>
        public double A
        {
            get { return _a; }
            set
            {
                // Setting A makes the line non-vertical, but B keeps its old value; set B as well.
                _vertical = false;
                _a = value;
            }
        }

        /// <summary>
        /// Get the B parameter. The equation is Y = A*X + B.
        /// </summary>
        public double B
        {
            get { return _b; }
            set { _b = value; }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Calculate the point of intersection between this line and the specified one.
        /// </summary>
        /// <param name="Line">The line to calculate the intersection with.</param>
        /// <returns>The point of intersection between this instance and the specified line.</returns>
        public Point Intersection(Line Line)
        {
            //Traitement droite verticale;
            if (_vertical && Line.Vertical)
            {
                return null; //Les deux droites sont parallèles, pas d'intersection;
            }
            if (_vertical)
            {
                return new Point(_x, Line.A * _x + Line.B);
            }
            if (Line.Vertical)
            {
                return new Point(Line.X, A * Line.X + B);
            }

            //Autres droites (non verticales)
            if (Line.A == A && Line.B != B)
            {
                return null; //Droites parallèles
            }
            // Identical lines also return null, so callers cannot tell parallel lines from
            // coincident ones.
            if (Line.A == A)
            {
                return null; //Droites confondues
            }

            double x = (B - Line.B) / (Line.A - A);
            double y = A * x + B;

            return new Point(x, y);

        }

        /// <summary>
        /// Return a string representing this instance.
        /// </summary>
        /// <returns>The equation of this instance.</returns>
        public override string ToString()
        {
            if (_vertical)
            {
                return "X = " + _x;
            }
            return "Y = " + A + " * X + " + B;
        }

        /// <summary>
        /// Calculate the orthogonal projection of the specified point on this line.
        /// </summary>
        /// <param name="Point">The point to calculate the projection.</param>
        /// <returns>The point of the orthogonal projection.</returns>
        public Point OrthogonalProjection(Point Point)
        {
            double x, y;
            if (_vertical)
            {
                return new Point(_x, Point.Y);
            }

            if (A == 0)
            {
                return new Point(Point.X, _b);
            }

            // The perpendicular through the point has slope -1/A. The case A = 0 was handled above
            // to avoid a division by zero. For Y = X with point (0,2), this gives (1,1).
            double a2 = -1 / A;
            double b2 = Point.Y - a2 * Point.X;
            x = (b2 - B) / (A - a2);
            y = A * x + B;

            return new Point(x, y);
        }

        /// <summary>
        /// Calculate the shortest distance between this instance and the specified point.
        /// </summary>
        /// <param name="Point">The point to use to calculate the distance.</param>
        /// <returns>The shortest distance between this instancen and the point.</returns>
        public double Distance(Point Point)
        {
            return Point.Distance(OrthogonalProjection(Point), Point);
        }
        /// <summary>
        /// Return the closest point on this instance according to the specified point.
        /// </summary>
        /// <param name="Point">The point to test on this instance.</param>
        /// <returns>The closest point on this geometry regarding to the specified point.</returns>
        public Point ClosestPoint(Point Point)
        {
            return OrthogonalProjection(Point);
        }

        public BoundingBox BoundingBox
        {
            get
            {
                // An infinite line is represented by the largest extent a double can hold.
                return new BoundingBox(double.MinValue, double.MaxValue, double.MinValue, double.MaxValue);
            }
        }
        #endregion
    }
}
