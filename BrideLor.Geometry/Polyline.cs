/*
 * Treats the stored points as a chain of segments, each one joining a point to the next. Lengths
 * and the length-weighted centre are summed segment by segment. GetPointOnLinear and Split share
 * one walk: they accumulate segment lengths until the target distance is within 0.5 of a vertex,
 * or has been passed, and then interpolate along the segment that was passed. Distance,
 * ClosestPoint and ClosestCurvilinearAbscissa build a Segment for each pair of consecutive points
 * and keep the nearest one.
 */
using System;

namespace BrideLor.Geometry
{
    /// <summary>
    /// Une polyligne est une ligne brisée définie par un ensemble de points
    /// </summary>
    public class Polyline : PointCollection, IGeometricObject
    {
        #region Constructeurs

        public Polyline()
        {
        }

        /// <summary>
        /// Adds the same Point references as the source, so the points are shared with it rather
        /// than copied. Each one goes through Add and its type check.
        /// </summary>
        public Polyline(PointCollection PointCollection)
        {
            foreach (Point pt in PointCollection)
            {
                this.Add(pt);
            }
        }

        #endregion

        #region Propriétés

        /// <summary>
        /// Retourne la longueur totale de la polyligne
        /// </summary>
        public double PolylineLength
        {
            get
            {
                double longueur = 0;
                // Sums Count-1 Euclidean segment lengths. For example, (0,0),(3,4),(3,10) gives 5
                // + 6 = 11. No points or a single point gives 0.
                for (int i = 0; i < this.Count - 1; i++)
                {
                    longueur += Point.Distance(this.Item(i), this.Item(i + 1));
                }
                return longueur;
            }
        }

        public GeometricObjectType GeometricType
        {
            get
            {
                return GeometricObjectType.Polyline;
            }
        }
        #region GravityCenter
        /// <summary>
        /// Calcule le centre de gravité d'une polyligne
        /// </summary>
        public override Point GravityCenter
        {
            get
            {
                if (this.Count == 0)
                {
                    // Resolves to BrideLor.Geometry.Exception, because the enclosing namespace is
                    // searched before the using directives.
                    throw new Exception(Reason.EmptyCollection);
                }
                double _xGravityCenter = 0;
                double _yGravityCenter = 0;
                double _length = 0;
                for (int i = 0; i < this.Count - 1; i++)
                {
                    Point point1;
                    Point point2;
                    point1 = this.Item(i);
                    point2 = this.Item(i + 1);
                    // Each segment contributes its midpoint weighted by its length. For example,
                    // (0,0),(2,0),(2,2) has midpoints (1,0) and (2,1), each of length 2, which
                    // gives ((2 + 4) / 4, (0 + 2) / 4) = (1.5, 0.5).
                    double EdgeXGravityCenter = (point1.X + point2.X) / 2;
                    double EdgeYGravityCenter = (point1.Y + point2.Y) / 2;
                    double EdgeLength = Point.Distance(point1, point2);
                    _xGravityCenter += EdgeXGravityCenter * EdgeLength;
                    _yGravityCenter += EdgeYGravityCenter * EdgeLength;
                    _length += EdgeLength;
                }
                // With one point, or only coincident points, the total length is 0, and that
                // point is the center.
                if (_length > 0)
                {
                    _xGravityCenter /= _length;
                    _yGravityCenter /= _length;
                }
                else
                {
                    _xGravityCenter = this.Item(0).X;
                    _yGravityCenter = this.Item(0).Y;
                }
                return new Point(_xGravityCenter, _yGravityCenter);
            }
        }
        #endregion GravityCenter
        #endregion
        #region Méthodes

        #region GetPointOnLinear
        public Point GetPointOnLinear(double DistanceFromBeginning)
        {
            double distance = 0;
            // Targets between -1 and 0 snap to the first point, which is returned as the stored
            // object. Targets of -1 or below give null.
            if (DistanceFromBeginning < 0)
            {
                if (DistanceFromBeginning > -1)
                {
                    return this.Item(0);
                }
                else
                {
                    return null;
                }
            }
            bool distanceTrouvee = false;
            double oldLongueurAvantJX = 0;
            int j = 0;
            for (j = 0; j < this.Count - 1; j++)
            {
                distance += Point.Distance(this.Item(j), this.Item(j + 1));
                // Within 0.5 of a vertex's cumulative distance, a copy of that vertex is returned.
                // With vertices (0,0),(10,0), a target of 9.7 returns (10,0).
                if (Math.Abs(distance - DistanceFromBeginning) < 0.5)
                {
                    return new Point(this.Item(j + 1).X, this.Item(j + 1).Y);
                }
                else
                {
                    // Once the target has been passed, j is the segment that contains it and
                    // oldLongueurAvantJX is the length up to vertex j.
                    if (distance > DistanceFromBeginning)
                    {
                        distanceTrouvee = true;
                        break;
                    }
                    else
                    {
                        oldLongueurAvantJX = distance;
                    }
                }
            }
            // The end was reached without passing the target. Within 1 of the total length, the
            // last stored point is returned; otherwise the result is null.
            if (distanceTrouvee == false)
            {
                if (Math.Abs(distance - DistanceFromBeginning) < 1)
                {
                    return this.Item(this.Count - 1);
                }
                else
                {
                    return null;
                }
            }
            // Moves longCumlJJ1 along segment j in the segment's direction. For example, on
            // (0,0)-(10,0) starting at cumulative 0, a target of 4 gives 0 + 10*4/10 = 4, so the
            // result is (4,0).
            double longCumlJJ1 = DistanceFromBeginning - oldLongueurAvantJX;
            double dX = this.Item(j + 1).X - this.Item(j).X;
            double dY = this.Item(j + 1).Y - this.Item(j).Y;
            double dist = Math.Sqrt(dX * dX + dY * dY);
            double X_ProjK = this.Item(j).X + dX * longCumlJJ1 / dist;
            double Y_ProjK = this.Item(j).Y + dY * longCumlJJ1 / dist;
            return new Point(X_ProjK, Y_ProjK);
        }
        #endregion GetPointOnLinear

        #region Split
        public Polyline[] Split(double DistanceFromBeginning)
        {
            double distance = 0;
            // Targets at or below zero, or at or beyond the length, return this same instance in
            // one slot and null in the other, with no copy made.
            if (DistanceFromBeginning <= 0)
            {
                return new Polyline[2] { null, this };
            }
            else
            {
                if (DistanceFromBeginning >= this.PolylineLength)
                {
                    return new Polyline[2] { this, null };
                }
            }
            bool distanceTrouvee = false;
            double oldLongueurAvantJX = 0;
            int j = 0;
            Polyline FirstPolyline;
            Polyline SecondPolyline;
            Point SplitPoint = null;
            j = 0;
            FirstPolyline = new Polyline();
            SecondPolyline = new Polyline();

            for (j = 0; j < this.Count - 1; j++)
            {
                distance += Point.Distance(this.Item(j), this.Item(j + 1));
                // On a vertex snap, the first part takes points 0..j plus vertex j+1, and the
                // second part starts at that same vertex object and continues from j+2.
                if (Math.Abs(distance - DistanceFromBeginning) < 0.5)
                {
                    SplitPoint = this.Item(j + 1);
                    for (int i = 0; i < j + 1; i++)
                    {
                        FirstPolyline.Add(this.Item(i));
                    }
                    FirstPolyline.Add(SplitPoint);
                    SecondPolyline.Add(SplitPoint);
                    for (int i = j + 2; i < this.Count; i++)
                    {
                        SecondPolyline.Add(this.Item(i));
                    }
                    return new Polyline[2] { FirstPolyline, SecondPolyline };
                }
                else
                {
                    if (distance > DistanceFromBeginning)
                    {
                        distanceTrouvee = true;
                        break;
                    }
                    else
                    {
                        oldLongueurAvantJX = distance;
                    }
                }
            }
            if (distanceTrouvee == false)
            {
                return new Polyline[2] { this, null };
            }
            // Same interpolation as in GetPointOnLinear.
            double longCumlJJ1 = DistanceFromBeginning - oldLongueurAvantJX;
            double dX = this.Item(j + 1).X - this.Item(j).X;
            double dY = this.Item(j + 1).Y - this.Item(j).Y;
            double dist = Math.Sqrt(dX * dX + dY * dY);
            double X_ProjK = this.Item(j).X + dX * longCumlJJ1 / dist;
            double Y_ProjK = this.Item(j).Y + dY * longCumlJJ1 / dist;
            SplitPoint = new Point(X_ProjK, Y_ProjK);
            // For example, splitting (0,0),(10,0),(10,10) at 4 stops at j=0 and gives (0,0),(4,0)
            // and (4,0),(10,0),(10,10). Both parts hold the same split Point instance, and the
            // stored points are shared with this polyline.
            for (int i = 0; i < j + 1; i++)
            {
                FirstPolyline.Add(this.Item(i));
            }
            FirstPolyline.Add(SplitPoint);
            SecondPolyline.Add(SplitPoint);
            for (int i = j + 1; i < this.Count; i++)
            {
                SecondPolyline.Add(this.Item(i));
            }
            return new Polyline[2] { FirstPolyline, SecondPolyline };
        }
        #endregion Split

        #region Distance
        /// <summary>
        /// Calcule la distance d'un point à une polyligne
        /// </summary>
        public double Distance(Point Point)
        {
            // -1 means no segment has been measured yet. With fewer than two points, -1 is
            // returned.
            double distance = -1;
            for (int i = 0; i < this.Count - 1; i++)
            {
                Point point1 = this.Item(i);
                Point point2 = this.Item(i + 1);
                Segment Edge = new Segment(point1, point2);
                double distEdge = Edge.Distance(Point);
                if (distance < 0)
                {
                    distance = distEdge;
                }
                else
                {
                    if (distEdge < distance)
                    {
                        distance = distEdge;
                    }
                }
            }
            return distance;
        }
        #endregion Distance

        #region ClosestPoint
        /// <summary>
        /// Coordonnée du point de la polyligne le plus proche d'un point 
        /// </summary>
        public Point ClosestPoint(Point Point)
        {
            // With fewer than two points closestEdge stays null, and the call below throws
            // NullReferenceException.
            double distance = -1;
            Segment closestEdge = null;
            for (int i = 0; i < this.Count - 1; i++)
            {
                Point point1 = this.Item(i);
                Point point2 = this.Item(i + 1);
                Segment Edge = new Segment(point1, point2);
                double distEdge = Edge.Distance(Point);
                if (distance < 0)
                {
                    distance = distEdge;
                    closestEdge = Edge;
                }
                else
                {
                    if (distEdge < distance)
                    {
                        distance = distEdge;
                        closestEdge = Edge;
                    }
                }
            }
            return closestEdge.ClosestPoint(Point);
        }
        #endregion ClosestPoint

        #region ClosestCurvilinearAbscissa
        /// <summary>
        /// Abcisse curviligne du point de la polyligne le plus proche d'un point 
        /// </summary>
        public double ClosestCurvilinearAbscissa(Point Point)
        {
            // Keeps the first nearest segment, because the comparison is strict, and adds the
            // offset along it to the length of all earlier segments.
            double distance = -1;
            double curvilinearAbscissaTotal = 0;
            double curvilinearAbscissaClosestPoint = 0;
            for (int i = 0; i < this.Count - 1; i++)
            {
                Point point1 = this.Item(i);
                Point point2 = this.Item(i + 1);
                Segment Edge = new Segment(point1, point2);
                double dist_point_to_edge = Edge.Distance(Point);
                if (distance < 0 || dist_point_to_edge < distance)
                {
                    //Chercher la distance du point 1 par rapport au point
                    double distance_point1_to_point = BrideLor.Geometry.Point.Distance(point1, Point);
                    double distance_point1_to_point_closest;
                    if (distance_point1_to_point == 0)
                    {
                        distance_point1_to_point_closest = 0;
                    }
                    else
                    {
                        // The offset along the segment follows Pythagoras. On (0,0)-(10,0), the
                        // point (3,4) is 5 from point1 and 4 from the edge, so the offset is 3 and
                        // the abscissa is 3.
                        distance_point1_to_point_closest = Math.Sqrt(Math.Pow(distance_point1_to_point, 2) - Math.Pow(dist_point_to_edge, 2));
                    }
                    if (distance_point1_to_point_closest < 0)
                    {
                        distance_point1_to_point_closest = 0;
                    }

                    // Caps the offset at the segment's length. For a point past the end, such as
                    // (13,4), Segment.Distance gives 5 to (10,0), the raw offset is sqrt(185 - 25)
                    // ≈ 12.65, and the cap brings it back to 10.
                    if (distance_point1_to_point_closest > Edge.Length)
                    {
                        distance_point1_to_point_closest = Edge.Length;
                    }
                    curvilinearAbscissaClosestPoint = curvilinearAbscissaTotal + distance_point1_to_point_closest;
                    distance = dist_point_to_edge;
                }
                // Runs for every segment, nearest or not, so later abscissas start from the
                // correct cumulative length.
                curvilinearAbscissaTotal += Edge.Length;
            }
            return curvilinearAbscissaClosestPoint;
        }
        #endregion ClosestCurvilinearAbscissa

        #endregion
    }
}
