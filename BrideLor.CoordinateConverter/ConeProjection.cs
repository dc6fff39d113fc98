/*
 * Holds the parameters of the Lambert conformal conic zones and exposes one shared instance per
 * zone. Each instance keeps five numeric constants, n, c, Xs and Ys, plus two latitude bounds in
 * radians, all fixed by the constructor and read through getters. The zone constants come from
 * private static getters and fields, and the six public static instances are built from them at
 * type initialisation. ValidGeographique then uses the stored bounds to decide whether a latitude
 * lies strictly inside a zone.
 */
using System;

namespace BrideLor.CoordinateConverter
{
    public class ConeProjection
    {

        /// <summary>
        /// The zone constants are getters that return literals on each read, so they need no
        /// initialisation order. They reach the static instances below in the constructor's n, c,
        /// Xs, Ys argument order.
        /// </summary>
        private static double LAMBERT_I_n
        {
            get { return 0.76040596560; }
        }
        private static double LAMBERT_I_C
        {
            get { return 11603796.98; }
        }
        private static double LAMBERT_I_Xs
        {
            get { return 600000.0; }
        }
        private static double LAMBERT_I_Ys
        {
            get { return 5657616.674; }
        }
        /// <summary>
        /// Bounds are given in grades and converted once at type initialisation: 53.5 grades gives
        /// π·53.5/200 ≈ 0.8404 rad and 57.0 gives ≈ 0.8954 rad.
        /// </summary>
        private static double LAMBERT_I_Phi1 = UnitConverter.Grade2Radian(53.5);
        private static double LAMBERT_I_Phi2 = UnitConverter.Grade2Radian(57.0);

        private static double LAMBERT_II_n
        {
            get { return 0.7289686274 ; }
        }
        private static double LAMBERT_II_C
        {
            get { return 11745793.39; }
        }
        private static double LAMBERT_II_Xs
        {
            get { return 600000.0; }
        }
        private static double LAMBERT_II_Ys
        {
            get { return 6199695.768; }
        }
        private static double LAMBERT_II_Phi1 = UnitConverter.Grade2Radian(50.5);
        private static double LAMBERT_II_Phi2 = UnitConverter.Grade2Radian(53.5);

        // paramètres spécifiques du Lambert 2 étendu
        private static double LAMBERT_II_Etendu_Ys
        {
            // This is the Lambert II origin Ys plus 2,000,000. The static instance for this zone
            // reuses Lambert II's n, c and Xs, so only Ys and the latitude bounds differ.
            get { return 8199695.768; }
        }
        private static readonly double LAMBERT_IIEtendu_Phi1 = UnitConverter.Grade2Radian(45.9);
        private static readonly double LAMBERT_IIEtendu_Phi2 = UnitConverter.Grade2Radian(56.5);

        private static double LAMBERT_III_n
        {
            get { return 0.6959127966 ; }
        }
        private static double LAMBERT_III_C
        {
            get { return 11947992.52; }
        }
        private static double LAMBERT_III_Xs
        {
            get { return 600000.0; }
        }
        private static double LAMBERT_III_Ys
        {
            get { return 6791905.085; }
        }
        private static double LAMBERT_III_Phi1 = UnitConverter.Grade2Radian(47.0);
        private static double LAMBERT_III_Phi2 = UnitConverter.Grade2Radian(50.5);

        private static double LAMBERT_IV_n
        {
            get { return 0.6712679322 ; }
        }
        private static double LAMBERT_IV_C
        {
            get { return 12136281.99; }
        }
        private static double LAMBERT_IV_Xs
        {
            get { return 234.358; }
        }
        private static double LAMBERT_IV_Ys
        {
            get { return 7239161.542; }
        }
        private static double LAMBERT_IV_Phi1 = UnitConverter.Grade2Radian(45.9);
        private static double LAMBERT_IV_Phi2 = UnitConverter.Grade2Radian(47.8);

        private static double LAMBERT_93_n
        {
            get { return 0.7256077650 ; }
        }
        private static double LAMBERT_93_C
        {
            get { return 11754255.426; }
        }
        private static double LAMBERT_93_Xs
        {
            get { return 700000.0; }
        }
        private static double LAMBERT_93_Ys
        {
            get { return 12655612.05; }
        }
        /// <summary>
        /// Unlike the other zones, these bounds are given in degrees rather than grades: 41° gives
        /// ≈ 0.7156 rad and 51° gives ≈ 0.8901 rad.
        /// </summary>
        private static readonly double LAMBERT_93_Phi1 = UnitConverter.Degre2Radian(41.0);
        private static readonly double LAMBERT_93_Phi2 = UnitConverter.Degre2Radian(51.0);

        /// <summary>
        /// Recomputed by Math.Pow on every read, giving 1e-20.
        /// </summary>
        private static double Epsilon
        {
            get { return Math.Pow(10, -20); }
        }


        /// <summary>
        /// Per-instance copies of the zone constants, assigned only in the constructor and exposed
        /// read-only.
        /// </summary>
        private double _n;
        private double _c;
        private double _Xs;
        private double _Ys;
        private double _bornePhi1;
        private double _bornePhi2;

        //constructeur initilisant les variables propres de chaque projection 
        public ConeProjection(SystemeProjectionConiqueConformeLambert systeme, double n, double c, double Xs, double Ys, double phi1, double phi2)
        {
            // The systeme argument is not stored, and every static instance below passes null for
            // it. Only the six numbers define the projection.
            _bornePhi1 = phi1;
            _bornePhi2 = phi2;
            _n = n;
            _c = c;
            _Xs = Xs;
            _Ys = Ys;
        }

        public double n
        {
            get { return _n; }
        }

        public double c
        {
            get { return _c; }
        }

        public double Xs
        {
            get { return _Xs; }
        }

        public double Ys
        {
            get { return _Ys; }
        }

        public double bornePhi1
        {
            get { return _bornePhi1; }
        }

        public double bornePhi2
        {
            get { return _bornePhi2; }
        }


        /// <summary>
        /// Uses object's hash, so two instances with identical parameters still hash by reference.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        //Retourne true si la coordonée n'appartient pas à la bordure du cône
        public bool ValidGeographique(double Lambda, double Phi)
        {
            // Lambda is not read. Phi must be in radians, like the bounds, and the test is strict,
            // so a latitude exactly on either bound gives false. For LambertII the bounds are
            // about 0.7933 and 0.8404 rad, so Phi = 0.80 gives true.
            return (Phi > _bornePhi1 && Phi < _bornePhi2);
        }

        private string SystemeToString(SystemeProjectionConiqueConformeLambert arg)
        {
            // Maps each Lambert member of the projection enum to a display label, and any other
            // value to "Inconnu".
            if (arg == SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_I)
            {
                return "Lambert I";
            }
            else if (arg == SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_II)
            {
                return "Lambert II";
            }
            else if (arg == SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_II_Etendu)
            {
                return "Lambert II étendu";
            }
            else if (arg == SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_III)
            {
                return "Lambert III";
            }
            else if (arg == SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_IV)
            {
                return "Lambert IV";
            }
            else if (arg == SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_93)
            {
                return "Lambert 93";
            }
            else return "Inconnu";
        }

        public override string ToString()
        {
            // Returns object's default text, the type's full name, not the label from
            // SystemeToString.
            return base.ToString();
        }


        // paramètres génériques des projections Lambert
        //-----------------------------------------------------

        public static  ConeProjection LambertI = new ConeProjection(null, LAMBERT_I_n, LAMBERT_I_C, LAMBERT_I_Xs, LAMBERT_I_Ys, LAMBERT_I_Phi1, LAMBERT_I_Phi2);
        /// <summary>
        /// The static instances must stay below the Phi fields. Static initialisers run in textual
        /// order, so moving these lines above them would build the zones with bounds of 0.
        /// </summary>
        public static ConeProjection LambertII = new ConeProjection(null, LAMBERT_II_n, LAMBERT_II_C, LAMBERT_II_Xs, LAMBERT_II_Ys, LAMBERT_II_Phi1, LAMBERT_II_Phi2);
        public static ConeProjection LambertIIEtendu = new ConeProjection(null, LAMBERT_II_n, LAMBERT_II_C, LAMBERT_II_Xs, LAMBERT_II_Etendu_Ys, LAMBERT_IIEtendu_Phi1, LAMBERT_IIEtendu_Phi2);
        public static ConeProjection LambertIII = new ConeProjection(null, LAMBERT_III_n, LAMBERT_III_C, LAMBERT_III_Xs, LAMBERT_III_Ys, LAMBERT_III_Phi1, LAMBERT_III_Phi2);
        public static ConeProjection LambertIV = new ConeProjection(null, LAMBERT_IV_n, LAMBERT_IV_C, LAMBERT_IV_Xs, LAMBERT_IV_Ys, LAMBERT_IV_Phi1, LAMBERT_IV_Phi2);
        public static ConeProjection Lambert93 = new ConeProjection(null, LAMBERT_93_n, LAMBERT_93_C, LAMBERT_93_Xs, LAMBERT_93_Ys, LAMBERT_93_Phi1, LAMBERT_93_Phi2);
    }
}
