/*
 * Treats a list of polygons as one geometric object. Distance and ClosestPoint take the minimum
 * over the member polygons, GravityCenter averages the member centres weighted by area, and
 * BoundingBox unions the member boxes.
 */
using System;
using System.Collections.Generic;

namespace BrideLor.Geometry
{
    public  class PolygonCollection : List<Polygon>,IGeometricObject
    {
        #region Méthodes
        #region IGeometricObject Membres

        #region GeometricType
        public GeometricObjectType GeometricType
        {
            get { return GeometricObjectType.PolygonCollection; }
        }
        #endregion GeometricType

        #region Distance
        public double Distance(Point Point)
        {
            // An empty collection returns double.MaxValue.
            double distance = double.MaxValue;
            foreach (Polygon Polygon in this)
            {
                distance = Math.Min(distance, Polygon.Distance(Point));
            }
            return (distance);
        }
        #endregion Distance

        #region ClosestPoint
        public Point ClosestPoint(Point Point)
        {
            double distance = double.MaxValue;
            // Stays null when the collection is empty. With equal distances the earlier polygon is
            // kept, because the comparison is strict.
            Point ClosestPoint = null;
            foreach (Polygon Polygon in this)
            {
                Point point = Polygon.ClosestPoint(Point);
                double dist = point.Distance(Point);
                if (dist < distance)
                {
                    distance = dist;
                    ClosestPoint = point;
                }
            }
            return ClosestPoint;
        }
        #endregion ClosestPoint

        #region GravityCenter
        public Point GravityCenter
        {
            get
            {
                // Area-weighted mean of the member centres. Area 2 at (0,0) and area 6 at (4,0)
                // give x = (0 + 24) / 8 = 3. An empty collection divides 0 by 0 and yields NaN
                // coordinates.
                double xgc = 0;
                double ygc = 0;
                double area = 0;
                foreach (Polygon Polygon in this)
                {
                    Point g = Polygon.GravityCenter;
                    double a = Polygon.Area;
                    area +=a;
                    xgc += a*g.X;
                    ygc += a*g.Y;
                }
                return new Point(xgc / area,ygc / area);
            }
        }
        #endregion GravityCenter
        #endregion IGeometricObject Membres

        #region BoundingBox
        public BoundingBox BoundingBox
        {
            get
            {
                // Starts from a default box and widens it with each polygon's box in turn.
                BoundingBox boundingBox = new BoundingBox();
                foreach (Polygon polygon in this)
                {
                    boundingBox.Union(polygon.BoundingBox);
                }
                return boundingBox;
            }
        }
        #endregion
        #endregion Méthodes
    }
}
