/*
 * Represents a segment between two Point references and derives its length, axis-aligned bounding
 * box and midpoint from them. Intersection rejects pairs whose bounding boxes do not overlap, then
 * crosses the carrying lines built by HoldingLine and keeps the crossing only if it lies on the
 * segments within a tolerance relative to their lengths. Distance and ClosestPoint project onto
 * the carrying line and fall back to the nearer endpoint when the projection is off the segment.
 */
using System;

namespace BrideLor.Geometry
{
    public class Segment : IGeometricObject
    {
        #region Variables
        /// <summary>
        /// The references are held rather than copied, so moving one of these points elsewhere also
        /// moves the segment.
        /// </summary>
        private Point _point1;
        private Point _point2;
        #endregion Variables

        #region Constructeurs


        public Segment(Point PointA, Point PointB)
        {
            this._point1 = PointA;
            this._point2 = PointB;
        }
        #endregion

        #region Propriétés
        #region Propriétés Générales
        #region GeometricType
        public GeometricObjectType GeometricType
        {
            get
            {
                return GeometricObjectType.Segment;
            }
        }
        #endregion
        #region Point1
        public Point Point1
        {
            get
            {
                return this._point1;
            }
            set
            {
                this._point1 = value;
            }
        }
        #endregion
        #region Point2
        public Point Point2
        {
            get
            {
                return this._point2;
            }
            set
            {
                this._point2 = value;
            }
        }
        #endregion
        #region Longueur
        /// <summary>
        /// La longueur du segment
        /// </summary>
        public double Length
        {
            get
            {
                return Point.Distance(_point1, _point2);
            }
        }
        #endregion
        #region BoundingBox
        public BoundingBox BoundingBox
        {
            get
            {
                // Arguments are given as xMin, xMax, yMin, yMax, the same order Point.BoundingBox
                // uses.
                return new BoundingBox(Math.Min(_point1.X, _point2.X), Math.Max(_point1.X, _point2.X)
                    , Math.Min(_point1.Y, _point2.Y), Math.Max(_point1.Y, _point2.Y));
            }
        }
        #endregion
        #region GravityCenter
        /// <summary>
        /// Le centre de gravité
        /// </summary>
        public Point GravityCenter
        {
            get
            {
                return new Point((this.Point1.X + this.Point2.X) / 2, (this.Point1.Y + this.Point2.Y) / 2);
            }
        }
        #endregion
        #endregion
        #endregion
        #region Méthodes
        #region HoldingLine
        public Line HoldingLine()
        {
            return new Line(this._point1, this._point2);
        }
        #endregion
        #region Intersection
        public Point Intersection(Segment Segment)
        {
            //Cherche l'intersection des deux segment en fonction de leur bounding box
            BoundingBox b2 = new BoundingBox(Segment.BoundingBox);
            // Narrows a copy of the other segment's box to its overlap with this one. Boxes that
            // do not overlap mean no shared point, so no line crossing is computed.
            b2.Intersect(this.BoundingBox);
            if (b2.IsEmpty)
            {
                return null;
            }
            else
            {
                Point pointIntersectionAvecLignePerso = this.HoldingLine().Intersection(Segment.HoldingLine());
                // A null result from Line.Intersection is passed on as no intersection.
                if (pointIntersectionAvecLignePerso == null)
                {
                    return null;
                }
                else
                {
                    // The crossing of the two carrying lines counts only if it lies on both
                    // segments, within a rounding tolerance relative to their lengths.
                    double tolerance = Math.Pow(10, -9) * (this.Length + Segment.Length);
                    if (Segment.Distance(pointIntersectionAvecLignePerso) <= tolerance
                        && this.Distance(pointIntersectionAvecLignePerso) <= tolerance)
                    {
                        return pointIntersectionAvecLignePerso;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }
        public Point Intersection(Line Line)
        {
            Point pointIntersectionAvecLignePerso = this.HoldingLine().Intersection(Line);
            if (pointIntersectionAvecLignePerso == null)
            {
                return null;
            }
            else
            {
                // Here the tolerance scales with this segment's length only.
                if (this.Distance(pointIntersectionAvecLignePerso) <= Math.Pow(10, -9) * this.Length)
                {
                    return pointIntersectionAvecLignePerso;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion Intersection

        #region Distance
        /// <summary>
        /// Distance du point par rapport au segment
        /// </summary>
        public double Distance(Point Point)
        {
            // If the projection onto the carrying line falls inside the segment's box, it lies on
            // the segment and the perpendicular distance is used. On (0,0)-(10,0), the point (3,4)
            // projects to (3,0) and gives 4. The point (13,4) projects to (13,0), which is outside
            // the box, so the result is min(√185, 5) = 5.
            Line Line = new Line(_point1, _point2);
            Point PointProjetee = Line.OrthogonalProjection(Point);

            double xMin = Math.Min(_point1.X, _point2.X);
            double xMax = Math.Max(_point1.X, _point2.X);
            double yMin = Math.Min(_point1.Y, _point2.Y);
            double yMax = Math.Max(_point1.Y, _point2.Y);

            if (PointProjetee.X >= xMin && PointProjetee.X <= xMax
                && PointProjetee.Y >= yMin && PointProjetee.Y <= yMax)
            {
                return PointProjetee.Distance(Point);
            }
            else
            {
                return Math.Min(BrideLor.Geometry.Point.Distance(Point1, Point), BrideLor.Geometry.Point.Distance(Point2, Point));
            }
        }
        #endregion Distance
        #region ClosestPoint
        /// <summary>
        /// Donne le point du segment le plus proche d'un point
        /// </summary>
        public Point ClosestPoint(Point Point)
        {
            Line Line = new Line(_point1, _point2);
            Point PointProjetee = Line.OrthogonalProjection(Point);
            // The projection is accepted if it lies within 0.01 of the segment. Otherwise the
            // nearer endpoint object itself is returned, with Point2 winning ties; for example,
            // (13,4) against (0,0)-(10,0) returns Point2.
            if (this.Distance(PointProjetee) < Math.Pow(10, -2))
            {
                return PointProjetee;
            }
            else
            {
                double d1 = BrideLor.Geometry.Point.Distance(Point1, Point);
                double d2 = BrideLor.Geometry.Point.Distance(Point2, Point);
                if (d1 < d2)
                {
                    return Point1;
                }
                else
                {
                    return Point2;
                }
            }

        }
        #endregion ClosestPoint
        #endregion
    }
}
