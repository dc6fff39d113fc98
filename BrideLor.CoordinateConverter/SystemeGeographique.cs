/*
 * Geographic coordinate system that pairs an ellipsoid with a reference meridian longitude and
 * works in degrees. Six shared instances cover WGS84, NTF and RGF93, each relative to Greenwich
 * and to Paris. Five of them are created together by initMe on the first read of any of their
 * getters. RGF93 Greenwich is created separately, on its own first read. Conversions between two
 * geographic systems are delegated to Converter.GeographiqueToGeographique, with this instance as
 * either the departure or the arrival.
 */
using BrideLor.Geometry;

namespace BrideLor.CoordinateConverter
{
    public class SystemeGeographique : SystemeCoordonnees
    {
        private static SystemeGeographique _sysGeo_rgf93_greenwich;
        private static SystemeGeographique _sysGeo_rgf93_paris;
        /// <summary>
        /// Set only at the end of initMe, and checkInit tests it before every lazy getter except
        /// RGF93 Greenwich.
        /// </summary>
        private static bool _init;

        private Ellipsoide _param;
        private double _lambda0;

        static SystemeGeographique()
        {
        }

        private static void initMe()
        {
            // Resetting this field means an RGF93 Greenwich instance obtained before the first
            // init is replaced by a new one on its next read. Equals still treats the two as equal
            // because it compares enum values.
            _sysGeo_rgf93_greenwich = null;
            _sysGeo_rgf93_paris =
             new SystemeGeographique(ESystemesCoordonnees.RGF93_Paris, Ellipsoide.RGF93, MeridiensDeReference.LAMBDA0_PARIS);

            _sysGeo_wgs84_greenwich =
             new SystemeGeographique(ESystemesCoordonnees.WGS84_Greenwich, Ellipsoide.WGS84, MeridiensDeReference.LAMBDA0_GREENWICH);
            _sysGeo_wgs84_paris =
             new SystemeGeographique(ESystemesCoordonnees.WGS84_Paris, Ellipsoide.WGS84, MeridiensDeReference.LAMBDA0_PARIS);

            _sysGeo_ntf_greenwich =
             new SystemeGeographique(ESystemesCoordonnees.NTF_Greenwich, Ellipsoide.Clarke1880, MeridiensDeReference.LAMBDA0_GREENWICH);
            _sysGeo_ntf_paris =
             new SystemeGeographique(ESystemesCoordonnees.NTF_Paris, Ellipsoide.Clarke1880, MeridiensDeReference.LAMBDA0_PARIS);
            _init = true;
        }

        public static SystemeGeographique SysGeo_WGS84_Greenwich
        {
            get
            {
                checkInit();
                return _sysGeo_wgs84_greenwich;
            }
        }

        private static void checkInit()
        {
            if (!_init)
                initMe();
        }

        private static SystemeGeographique _sysGeo_wgs84_greenwich;
        private static SystemeGeographique _sysGeo_wgs84_paris;
        private static SystemeGeographique _sysGeo_ntf_greenwich;
        private static SystemeGeographique _sysGeo_ntf_paris;

        public static SystemeGeographique SysGeo_WGS84_Paris
        {
            get
            {
                checkInit();
                return _sysGeo_wgs84_paris;
            }
        }

        public static SystemeGeographique SysGeo_NTF_Paris
        {
            get
            {
                checkInit();
                return _sysGeo_ntf_paris;
            }
        }

        public static SystemeGeographique SysGeo_NTF_Greenwich
        {
            get
            {
                checkInit();
                return _sysGeo_ntf_greenwich;
            }
        }

        public static SystemeGeographique SysGeo_RGF93_Paris
        {
            get
            {
                checkInit();
                return _sysGeo_rgf93_paris;
            }
        }

        public static SystemeGeographique SysGeo_RGF93_Greenwich
        {
            get
            {
                // Created on demand, independently of initMe and _init.
                if (_sysGeo_rgf93_greenwich == null)
                {
                    _sysGeo_rgf93_greenwich =
                        new SystemeGeographique(ESystemesCoordonnees.RGF93_Greenwich, Ellipsoide.RGF93,
                                                MeridiensDeReference.LAMBDA0_GREENWICH);
                }
                return _sysGeo_rgf93_greenwich;
            }
        }

        public SystemeGeographique(ESystemesCoordonnees systeme, Ellipsoide param, double lambda0) : base(systeme)
        {
            _param = param;
            _lambda0 = lambda0;

            // Sets the inherited unit to degrees, so every geographic system reports degrees
            // whatever ellipsoid it uses.
            Unite = UnitConverter.EUnites.Degre;
        }

        public Ellipsoide Ellipsoide
        {
            get { return _param; }
        }

        public double Lambda0
        {
            get { return _lambda0; }
        }

        public override ETypesSystemes TypeSysteme
        {
            get { return ETypesSystemes.SYSTEME_GEOGRAPHIQUE; }
        }

        public override bool Equals(object obj)
        {
            // Any coordinate system with the same enum value counts as equal, whatever its
            // ellipsoid or meridian. A null obj throws NullReferenceException, and an object that
            // is not a SystemeCoordonnees throws InvalidCastException.
            return ((SystemeCoordonnees) obj).ESystemeCoordonnee == ESystemeCoordonnee;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Converts a point expressed in this system into systemeArrivee.
        /// </summary>
        public Point ToCoordonneesGeographiques(Point pointDepart, SystemeGeographique systemeArrivee)
        {
            Point retour = Converter.GeographiqueToGeographique(pointDepart, this, systemeArrivee);
            return retour;
        }

        /// <summary>
        /// Converts a point expressed in systemeDepart into this system.
        /// </summary>
        public Point FromCoordonneesGeographiques(Point pointDepart, SystemeGeographique systemeDepart)
        {
            Point retour = Converter.GeographiqueToGeographique(pointDepart, systemeDepart, this);
            return retour;
        }
    }
}
