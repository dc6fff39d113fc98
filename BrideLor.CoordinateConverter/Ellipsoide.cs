/*
 * Describes a reference ellipsoid by its semi-major axis a and eccentricity e. It provides three
 * shared instances whose values are hard-coded rather than computed. GetEccentricity derives e
 * from a and the inverse flattening for callers that need it.
 */
using System;

namespace BrideLor.CoordinateConverter
{
    public class Ellipsoide
    {
        private double _e;
        private double _a;

        /// <summary>
        /// f_inverse is the inverse flattening, so f is the flattening, b the semi-minor axis, and
        /// e = sqrt(1 - b²/a²). For a = 6378137 and f_inverse = 298.257223563 this gives about
        /// 0.0818192. A zero f_inverse yields NaN.
        /// </summary>
        public static double GetEccentricity(double a, double f_inverse)
        {
            double f = 1 / f_inverse;
            double b = a * (1 - f);
            double result = Math.Sqrt(1 - Math.Pow(b, 2)/ Math.Pow(a, 2));
            return result;
        }
        
        /// <summary>
        /// These constants must be declared above the static instances. Static initialisers run in
        /// textual order, and instances built earlier would capture zeros.
        /// </summary>
        private static double _WGS84_a = 6378137;
        private static double _RGF93_a = 6378137.00;
        private static double _NTF_a = 6378249.20;

        private static double _WGS84_e = .08181919112;
        private static double _RGF93_e = .08181919112;
        private static double _NTF_e = .08248325676;

        public static Ellipsoide Clarke1880 = new Ellipsoide(_NTF_a, _NTF_e);
        public static Ellipsoide WGS84 = new Ellipsoide(_WGS84_a, _WGS84_e);
        public static Ellipsoide RGF93 = new Ellipsoide(_RGF93_a, _RGF93_e);

        public static double NTF_e { get { return _NTF_e; } }
        public static double RGF93_e { get { return _RGF93_e; } }
        public static double WGS84_e { get { return _WGS84_e; } }
        public static double NTF_a { get { return _NTF_a; } }
        public static double RGF93_a { get { return _RGF93_a; } }
        public static double WGS84_a { get { return _WGS84_a; } }

        public Ellipsoide(double a, double e)
        {
            _e = e;
            _a = a;
        }

        public double e { get { return _e; } }

        public double a { get { return _a; } }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The comparison uses exact double equality on a and e. WGS84 and RGF93 carry identical
        /// literals, so they compare equal, while Clarke1880 differs from both.
        /// </summary>
        public bool SameEllipsoid(Ellipsoide Ellipsoide)
        {
            return _a == Ellipsoide.a && _e == Ellipsoide._e;
        }
    }
}
