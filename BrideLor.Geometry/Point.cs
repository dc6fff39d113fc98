using System;

namespace BrideLor.Geometry
{
    /// <summary>
    /// Un point est un objet défini par des coordonnées - Il est par defaut de valeur (0,0)
    /// </summary>
    public class Point : IGeometricObject
    {
        #region Variables

        /// <summary>
        /// La coordonnée X 
        /// </summary>
        private double _x;
        /// <summary>
        /// La coordonnée Y
        /// </summary>
        private double _y;
      #endregion

        #region Constructeurs

        /// <summary>
        /// Constructeur par défaut. Le point est de coordonnées X=0,Y=0
        /// </summary>
        public Point()
        {
            this._x = 0;
            this._y = 0;
        }

        /// <summary>
        /// Constructeur avec coordonnées X et Y en paramètres
        /// </summary>
        /// <param name="X">Coordonnée X</param>
        /// <param name="Y">Coordonnée Y</param>
        public Point(double X, double Y)
        {
            this._x = X;
            this._y = Y;
        }
        #endregion 

        #region Propriétés

        /// <summary>
        /// Coordonnée X du point
        /// <para> Exemple</para>
        /// <para> Point pt = new Point();</para>
        /// <para> pt.X = 123.65;</para>
        /// </summary>
        public double X
        {
            get
            {
                return (this._x);
            }
            set
            {
                this._x = value;
            }
        }

        /// <summary>
        /// Coordonnée Y du point
        /// <para>Exemple</para>
        /// <para> Point pt = new Point();</para>
        /// <para> pt.Y = 123.65;</para>
        /// </summary>
        public double Y
        {
            get
            {
                return (this._y);
            }
            set
            {
                this._y = value;
            }
        }

        /// <summary>
        /// Only NaN makes a point invalid; infinite coordinates pass.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return (!(double.IsNaN(this.X) || double.IsNaN(this.Y)));
            }
        }
        #endregion Propriétés

        #region Méthodes

        public static double Distance(Point p1, Point p2)
        {
            // Euclidean distance: (0,0) to (3,4) gives 5.
            return (Math.Sqrt(Math.Pow((p2.X - p1.X), 2) + Math.Pow(p2.Y - p1.Y, 2)));
        }

        /// <summary>
        /// Reads X as longitude and Y as latitude in degrees, and returns the great-circle angle
        /// between the points in degrees, by the spherical law of cosines. (0,0) to (90,0) gives
        /// 90.
        /// </summary>
        public static double DistanceAngulaire(Point p1, Point p2)
        {
            double lat1, lon1, lat2, lon2, dist;
            lat1 = Math.PI * p1.Y / 180;
            lat2 = (Math.PI * p2.Y) / 180;
            lon1 = (Math.PI * p1.X) / 180;
            lon2 = (Math.PI * p2.X) / 180;
            double acosArg = Math.Sin(lat1) * Math.Sin(lat2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(lon2 - lon1);
            // Rounding can push the cosine of a zero angle just above 1, where Acos gives NaN.
            dist = Math.Acos(Math.Min(1, acosArg));
            dist = 180d * dist / Math.PI;
            return dist;
        }

        /// <summary>
        /// Distance d'un point à un autre
        /// </summary>
        public double Distance(Point Point)
        {
            return (Distance(this, Point));
        }

        /// <summary>
        /// Distance d'un point à un autre en coordonnées angulaire
        /// </summary>
        public double DistanceAngulaire(Point point)
        {
            return (DistanceAngulaire(this, point));
        }

        /// <summary>
        /// Angle du segment reliant les deux points
        /// </summary>
        /// <param name="p1">Point1</param>
        /// <param name="p2">Point2</param>
        public static double Slope(Point p1, Point p2)
        {
            // Angle measured from the Y axis as atan(dX / dY), within (−π/2, π/2); (0,0) to (1,1)
            // gives π/4. Equal Y, including coincident points, gives π/2.
            if (p1.Y != p2.Y)
            {
                return (Math.Atan((p2.X - p1.X)
                    / (p2.Y - p1.Y)));
            }
            else
            {
                return (Math.PI / 2);
            }
        }
        public override string ToString()
        {
            // Numbers follow the current culture, so a decimal comma can appear; the spaced " , "
            // still separates the two values.
            return ("(" + this._x + " , " + this._y + ")");
        }

        public GeometricObjectType GeometricType
        {
            get
            {
                return GeometricObjectType.Point;
            }
        }

        public Point GravityCenter
        {
            get
            {
                // Returns a new Point each time, so changing the result leaves this point
                // unchanged.
                return new Point(this.X, this.Y);
            }
        }

        public Point ClosestPoint(Point Point)
        {
            // The argument is ignored; a point's closest point is a copy of itself.
            return new BrideLor.Geometry.Point(this.X, this.Y);
        }

        public BoundingBox BoundingBox
        {
            get
            {
                // Zero-size box located on the point.
                return new BoundingBox(this.X,this.X,this.Y,this.Y);
            }
        }
        #endregion Méthodes

    }
}
