using System;
using BrideLor.Geometry;

namespace BrideLor.CoordinateConverter
{
    public class SystemeProjectionConiqueConformeLambert : SystemeProjection
    {
        #region Private Members

        /// <summary>
        /// Null only for the INCONNU system; the constructor rejects a null reference for any other
        /// name.
        /// </summary>
        private SystemeGeographique _systGeodRef;
        private ConeProjection _param;
        private double _meridienOrigine;

        // -----------------------------------------------------------------------------------------

        public static SystemeProjectionConiqueConformeLambert SysProj_LAMBERT_93
        {
            // Each access builds a new instance, unlike the static fields below; == still matches
            // it, as it compares the ESystemesCoordonnees values.
            get
            {
                // The origin meridian of 3° is stored in radians, like the Paris meridian used by
                // the other zones.
                return new SystemeProjectionConiqueConformeLambert(
                        ESystemesCoordonnees.LAMBERT_93,
                        ConeProjection.Lambert93,
                        UnitConverter.Degre2Radian(3),
                        SystemeGeographique.SysGeo_RGF93_Greenwich);
            }
        }
        #endregion

        #region Constructeur
        /// <summary>
        /// The parameters are stored before the null check. The check only applies to the reference
        /// system, so a null ConeProjection is accepted for any name.
        /// </summary>
        public SystemeProjectionConiqueConformeLambert(
            ESystemesCoordonnees Nom,
            ConeProjection Param,
            double MeridienOrigine,
            SystemeGeographique systemeGeodesiqueReference)
            : base(Nom)
        {


            _systGeodRef = systemeGeodesiqueReference;

            _param = Param;
            _meridienOrigine = MeridienOrigine;

            // Only INCONNU may have no reference system. Any other name with a null reference
            // throws ArgumentNullException.
            if (_systGeodRef == null && Nom != ESystemesCoordonnees.INCONNU)
                throw new ArgumentNullException("Le système géographique de référence ne peut être null");

        }
        #endregion

        // -----------------------------------------------------------------------------------------

        #region Properties

        public SystemeGeographique SystemeGeographiqueReference
        {
            get
            {
                return _systGeodRef;
            }
        }
        public ConeProjection ConeProjection
        {
            get
            {
                return _param;
            }
        }
        public double MeridienOrigine
        {
            get
            {
                return _meridienOrigine;
            }
        }

        // -----------------------------------------------------------------------------------------

        public override ETypesSystemes TypeSysteme
        {
            // ConvertHomogene relies on this value to cast a system to this class and to choose
            // the Lambert branches.
            get { return ETypesSystemes.Lambert_Conformal_Conic; }
        }

        #endregion

        // -----------------------------------------------------------------------------------------

        #region Conversion entre systemes de coordonnées

        /// <summary>
        /// Convertit des coordonnées géographiques en coordonnées de projections planes
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Point FromCoordonneesGeographiques(Point point)
        {
            // The point must be in radians, with X as longitude and Y as latitude, because
            // Converter passes it straight to the IGN routine.
            return Converter.GeographiqueToLambertMemeSystemeGeodesique(point, this.SystemeGeographiqueReference,this);
        }

        /// <summary>
        /// Convertit des coordonnées de projection planes en coordonnées géographiques
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Point ToCoordonneesGeographiques(Point point)
        {
            // The result is in radians, with X as longitude and Y as latitude. The projection's
            // own reference system is always the target.
            return Converter.LambertToGeographiqueMemeSystemeGeodesique(point,this, this.SystemeGeographiqueReference);
        }

        #endregion

        // -----------------------------------------------------------------------------------------

        #region Parametres de Lambert

        public static SystemeProjectionConiqueConformeLambert SysProj_LAMBERT_I = new SystemeProjectionConiqueConformeLambert(
            ESystemesCoordonnees.LAMBERT_I,
            ConeProjection.LambertI,
            MeridiensDeReference.LAMBDA0_PARIS,
            SystemeGeographique.SysGeo_NTF_Paris);

        /// <summary>
        /// Like every static zone here, it needs SystemeGeographique.SysGeo_NTF_Paris to be set
        /// when the field is initialised; otherwise the constructor throws.
        /// </summary>
        public static SystemeProjectionConiqueConformeLambert SysProj_LAMBERT_II = new SystemeProjectionConiqueConformeLambert(
            ESystemesCoordonnees.LAMBERT_II,
            ConeProjection.LambertII,
            MeridiensDeReference.LAMBDA0_PARIS,
            SystemeGeographique.SysGeo_NTF_Paris);

        public static SystemeProjectionConiqueConformeLambert SysProj_LAMBERT_II_Etendu = new SystemeProjectionConiqueConformeLambert(
            ESystemesCoordonnees.LAMBERT_II_Etendu,
            ConeProjection.LambertIIEtendu,
            MeridiensDeReference.LAMBDA0_PARIS,
            SystemeGeographique.SysGeo_NTF_Paris);

        public static SystemeProjectionConiqueConformeLambert SysProj_LAMBERT_III = new SystemeProjectionConiqueConformeLambert(
            ESystemesCoordonnees.LAMBERT_III,
            ConeProjection.LambertIII,
            MeridiensDeReference.LAMBDA0_PARIS,
            SystemeGeographique.SysGeo_NTF_Paris);

        public static SystemeProjectionConiqueConformeLambert SysProj_LAMBERT_IV = new SystemeProjectionConiqueConformeLambert(
            ESystemesCoordonnees.LAMBERT_IV,
            ConeProjection.LambertIV,
            MeridiensDeReference.LAMBDA0_PARIS,
            SystemeGeographique.SysGeo_NTF_Paris);

        /// <summary>
        /// Its ConeProjection is null, so it must not be given to conversions or to
        /// ValidePourSystemeCoordonnees, which read the cone's parameters.
        /// </summary>
        public static SystemeProjectionConiqueConformeLambert SysProj_INCONNU = new SystemeProjectionConiqueConformeLambert(
            ESystemesCoordonnees.INCONNU ,
            null,
            0,
            null);
        #endregion
    }
}
