namespace BrideLor.Geometry
{
    /// <summary>
    /// Represent the elementary geometry types Point, Segment, Line and Polygon.
    /// </summary>
    public enum GeometricObjectType
    {
        /// <summary>
        /// These numeric values are fixed explicitly, so any stored or compared number stays stable
        /// if members are reordered.
        /// </summary>
        Point=0,
        Line=1,
        Segment=2,
        Polyline=3,
        Polygon=4,
        PolylineCollection=5,
        PolygonCollection=6,
    }

    /// <summary>
    /// Represent an exeption detail
    /// </summary>
    public enum Reason
    {
        EmptyCollection =0,
        Unknown=1,
        NoGravityCenter=2,
    }
    /// <summary>
    /// This interface represent any geometry regardless its dimension.
    /// </summary>
    public interface IGeometricObject
    {
        /// <summary>
        /// Return the geometric type of this instance.
        /// </summary>
        GeometricObjectType GeometricType { get; }

        /// <summary>
        /// Calculate the shortest distance between this instance and the specified point.
        /// </summary>
        /// <param name="Point">The point to calculate the distance with.</param>
        /// <returns>The shortest distance between this instance and the specified point.</returns>
        double Distance(Point Point);

        /// <summary>
        /// Return the closest point on this instance according to the specified point.
        /// </summary>
        /// <param name="Point">The point to test on this instance.</param>
        /// <returns>The closest point on this geometry regarding to the specified point.</returns>
        Point ClosestPoint(Point Point);

        /// <summary>
        /// Get the center of this instance. Null is return if none gravity center is found.
        /// </summary>
        Point GravityCenter{get;}

        /// <summary>
        /// Implementations may return a shared or unbounded box; a Line returns the full double
        /// range.
        /// </summary>
        BoundingBox BoundingBox { get; }
    }

}
