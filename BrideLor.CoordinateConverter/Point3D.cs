/*
 * Extends the geometry library's two-dimensional Point with a Z value that is set in the
 * constructor and can be changed later.
 */
using BrideLor.Geometry;

namespace BrideLor.CoordinateConverter
{
    public class Point3D : Point
    {
        private double _z;

        public Point3D(double x, double y, double z) : base(x, y)
        {
            Z = z;
        }

        public double Z
        {
            get { return _z; }
            set { _z = value; }
        }
    }
}
