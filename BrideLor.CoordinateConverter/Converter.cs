/*
 * Converts coordinates between French geodetic systems, their Lambert conic projections, a UTM
 * zone and a unit-sphere Mercator, and computes distances between points. The public Convert
 * overloads turn ESystemesCoordonnees values into SystemeCoordonnees instances and hand the work
 * to OnGraphConverter, either with a start and end system or with a precomputed path from
 * GetConvertPath. The internal ConvertHomogene performs one direct step between two systems: it
 * turns geographic degrees into radians, picks a routine by the pair of system types or names,
 * then turns geographic results back into degrees. The Lambert and ellipsoid routines check that
 * both systems share a geodetic reference, then pass cone and ellipsoid parameters to IGNAlgo. The
 * static _epsilon is shared by every call and is the tolerance for Lambert-to-geographic
 * conversions.
 */
using System;

using BrideLor.Geometry;
using BrideLor.Graphs;
using System.Collections.Generic;


namespace BrideLor.CoordinateConverter
{
    ///<Summary>
    /// Les conversions possibles entre les différents systèmes géographiques et projection planes sont :
    ///Méthode                           Système de coordonnées      Système de coordonnées
    ///CoordonneesGeographiques        =>    Projection Plane    =>  Projectin Plane
    ///                                                      FromCoordonneesGeographiques
    ///CoordonneesGeographiques        =>    Projection Plane
    ///                                                                      ToCoordonneesGeographiques
    ///CoordonneesGeographiques        =>                          NTF                       =>RGF93
    ///                                                      Changement d'Ellipsoide.
    ///CoordonneesGeographiques        =>                          RGF93                     => WGS84
    ///                                                      Changement d'Ellipsoide.
    /// </Summary>
    public class Converter
    {
        #region variables
        /// <summary>
        /// Math.Pow(10, -11) gives 1e-11. The field is static, so a value set through Epsilon
        /// applies to every later Lambert-to-geographic conversion in the process.
        /// </summary>
        static double _epsilon = Math.Pow(10, -11); // en radians, comme les tests de l'IGN (ALG0004) : le millimètre une fois projeté
        #endregion

        // ------------------------------------------------------------------------------------------

        public static List<SystemeCoordonnees> GetConvertPath(ESystemesCoordonnees eDepart, ESystemesCoordonnees eArrivee)
        {
            // The returned list of systems can be given to Convert(Point, path), so one path
            // serves many points.
            return OnGraphConverter.GetConvertPath(eDepart, eArrivee);
        }

        // ------------------------------------------------------------------------------------------

        public static Point Convert(Point Point, List<SystemeCoordonnees> path)
        {
            return OnGraphConverter.Convert(Point, path);
        }

        // ------------------------------------------------------------------------------------------

        public static Point Convert(Point Point, ESystemesCoordonnees SystemeCoordonneesDepart, ESystemesCoordonnees SystemeCoordonneesArrivee)
        {
            // Each enum value is turned into its SystemeCoordonnees instance before conversion.
            SystemeCoordonnees SysDepart = SystemeCoordonnees.GetSysteme(SystemeCoordonneesDepart);
            SystemeCoordonnees SysArrivee = SystemeCoordonnees.GetSysteme(SystemeCoordonneesArrivee);
            // A new Point is built from X and Y, so the converter is never given the caller's own
            // instance.
            Point pointConv = OnGraphConverter.Convert(new Point(Point.X, Point.Y), SysDepart, SysArrivee);
            return pointConv;
        }

        // ------------------------------------------------------------------------------------------

        public static Point Convert(double x, double y, ESystemesCoordonnees SystemeCoordonneesDepart, ESystemesCoordonnees SystemeCoordonneesArrivee)
        {
            // The x, y overload wraps the pair in a Point and takes the same route as the Point
            // overload above.
            return Convert(new Point(x, y), SystemeCoordonneesDepart, SystemeCoordonneesArrivee);
        }

        #region interfaces Reperes experts


        /// <summary>
        /// Returns a two-element array holding X at index 0 and Y at index 1 of the converted
        /// point.
        /// </summary>
        public static double[] ConvertToCoordinateArray(double x, double y, 
            ESystemesCoordonnees SystemeCoordonneesDepart, ESystemesCoordonnees SystemeCoordonneesArrivee)
        {
            Point Point = Convert(new Point(x, y), SystemeCoordonneesDepart, SystemeCoordonneesArrivee);
            double[] tab = new double[2];
            tab[0] = Point.X;
            tab[1] = Point.Y;
            return tab;
        }

        // ------------------------------------------------------------------------------------------

        public static Point Convert(Point Point, SystemeCoordonnees SystemeCoordonneesDepart, SystemeCoordonnees SystemeCoordonneesArrivee)
        {
            // As in the enum overload, a new Point is passed instead of the caller's instance.
            return OnGraphConverter.Convert(new Point(Point.X, Point.Y), SystemeCoordonneesDepart, SystemeCoordonneesArrivee);
        }

        // ------------------------------------------------------------------------------------------

        internal static double Epsilon
        {
            // Read by LambertToGeographiqueMemeSystemeGeodesique as the tolerance it passes to
            // ALG0004.
            get
            {
                return _epsilon;
            }
            set
            {
                // Changing the value here changes every later Lambert-to-geographic result,
                // because the field is static.
                _epsilon = value;
            }
        }

        // ------------------------------------------------------------------------------------------

        private static Point IGNGeographiqueToLambert(double e, double n, double c, double lambdaC, double Xs, double Ys, double lambda, double phi)
        {
            // Arguments reach ALG0003 unchanged. Units and meridian offsets are prepared by
            // GeographiqueToLambertMemeSystemeGeodesique.
            return IGNAlgo.ALG0003_GeographiqueToLambert(e, n, c, lambdaC, Xs, Ys, lambda, phi);
        }
        
        // ------------------------------------------------------------------------------------------

        private static Point3D IGNGeographiqueToXYZ(double Lambda, double Phi, double he, double a, double e)
        {
            return IGNAlgo.ALG0009_GeographiqueToXYZ(Lambda, Phi, he, a, e);
        }
        
        // ------------------------------------------------------------------------------------------

        private static Point3D IGNXYZToGeographique(double a, double e, double X, double Y, double Z, double Epsilon)
        {
            return IGNAlgo.ALG0012_XYZToGeographique(a, e, X, Y, Z, Epsilon);
        }

        // ------------------------------------------------------------------------------------------

        private static Point IGNLambertToGeographique(double X, double Y, double n, double c, double e, double lambdaC
            , double Xs, double Ys, double epsilon)
        {
            return IGNAlgo.ALG0004_LambertToGeographique(
                X
                , Y
                , n
                , c
                , e
                , lambdaC
                , Xs
                , Ys
                , epsilon
                );
        }

        // ------------------------------------------------------------------------------------------

        private static Point IGNGeographiqueNTFToGeographiqueRGF93(Point Point)
        {
            // After the IGN datum shift, a longitude that moved by more than π/2 is shifted by π
            // toward the input. For example, input X = 0.1 and converted X = -3.0 give a
            // difference of 3.1, which exceeds π/2, so X becomes -3.0 + π ≈ 0.1416. Latitude is
            // never adjusted.
            Point pointConverti = IGNAlgo.ALG_NTG88_1_GeographiqueNTFToGeographiqueRGF93(Point);
            if ((Point.X - pointConverti.X) > Math.PI / 2)
            {
                // correction du passage à travers les pole
                pointConverti.X = pointConverti.X + Math.PI;
            }
            else
                if ((Point.X - pointConverti.X) < -Math.PI / 2)
                {
                    // correction du passage à travers les pole
                    pointConverti.X = pointConverti.X - Math.PI;
                }
            return pointConverti;
        }

        // ------------------------------------------------------------------------------------------

        private static Point IGNGeographiqueRGF93ToGeographiqueNTF(Point Point)
        {
            // Same π correction as in the NTF-to-RGF93 wrapper, applied after the reverse datum
            // shift.
            Point pointConverti = IGNAlgo.ALG_NTG88_2_GeographiqueRGF93ToGeographiqueNTF(Point);
            if ((Point.X - pointConverti.X) > Math.PI / 2)
            {
                // correction du passage à travers les pole
                pointConverti.X = pointConverti.X + Math.PI;
            }
            else
                if ((Point.X - pointConverti.X) < -Math.PI / 2)
                {
                    // correction du passage à travers les pole
                    pointConverti.X = pointConverti.X - Math.PI;
                }
            return pointConverti;
        }

        // ------------------------------------------------------------------------------------------

        private static Point IGNLambertToLambertMemeSysteme(double Xi, double Yi, double ni, double Ci,
            double Xsi, double Ysi, double nf, double Cf, double Xsf, double Ysf)
        {
            // Only cone parameters and false origins go to the IGN routine. No check is made here
            // that both projections share one geodetic system.
            return IGNAlgo.ALG_TSG_1_LambertToLambert(Xi, Yi, ni, Ci, Xsi, Ysi, nf, Cf, Xsf, Ysf);
        }

        // ------------------------------------------------------------------------------------------
        #region Gestion_Changement_Systeme_Geodesique

        internal static Point GeographiqueToLambertMemeSystemeGeodesique(Point Point
            , SystemeGeographique SystemeGeodesiqueDepart, SystemeProjectionConiqueConformeLambert SystemeGeodesiqueArrivee)
        {
            // The Lambert system's reference must be the very system the point comes from
            // (compared by enum value). Any other pair throws
            // ConvertionImpossibleSystemesDifferents.
            if (SystemeGeodesiqueArrivee.SystemeGeographiqueReference.ESystemeCoordonnee == SystemeGeodesiqueDepart.ESystemeCoordonnee)
            {
                // The central meridian is given relative to the departure system's prime meridian:
                // MeridienOrigine minus Lambda0. When both are counted from the same meridian,
                // that offset is 0. Point.X is the longitude and Point.Y the latitude, both in
                // radians.
                return IGNGeographiqueToLambert(SystemeGeodesiqueDepart.Ellipsoide.e
                    , SystemeGeodesiqueArrivee.ConeProjection.n, SystemeGeodesiqueArrivee.ConeProjection.c
                    , SystemeGeodesiqueArrivee.MeridienOrigine - SystemeGeodesiqueDepart.Lambda0
                    , SystemeGeodesiqueArrivee.ConeProjection.Xs, SystemeGeodesiqueArrivee.ConeProjection.Ys
                    , Point.X, Point.Y);
            }
            else
            {
                throw new Exception(Reason.ConvertionImpossibleSystemesDifferents);
            }
        }

        // -------------------------------------------------------------------------------------------

        internal static Point LambertToGeographiqueMemeSystemeGeodesique(Point Point
            , SystemeProjectionConiqueConformeLambert SystemeProjectionPlaneDepart, SystemeGeographique SystemeGeodesiqueArrivee)
        {
            // Unlike the geographic-to-Lambert direction, a mismatch is allowed here for one pair
            // only: WGS84 Greenwich and RGF93 Greenwich, in either order. These two are treated as
            // interchangeable; any other mismatch throws.
            if (SystemeProjectionPlaneDepart.SystemeGeographiqueReference.ESystemeCoordonnee != SystemeGeodesiqueArrivee.ESystemeCoordonnee)
            {
                if (!((SystemeProjectionPlaneDepart.SystemeGeographiqueReference.ESystemeCoordonnee == ESystemesCoordonnees.WGS84_Greenwich
                    && SystemeGeodesiqueArrivee.ESystemeCoordonnee == ESystemesCoordonnees.RGF93_Greenwich)
                    || (SystemeProjectionPlaneDepart.SystemeGeographiqueReference.ESystemeCoordonnee == ESystemesCoordonnees.RGF93_Greenwich
                    && SystemeGeodesiqueArrivee.ESystemeCoordonnee == ESystemesCoordonnees.WGS84_Greenwich)))
                {
                    throw new Exception(Reason.ConvertionSimpleImpossible);
                }
            }

            // The eccentricity comes from the arrival system's ellipsoid, and the meridian offset
            // is relative to the arrival's Lambda0. The result is in radians, with X as longitude
            // and Y as latitude.
            return IGNLambertToGeographique(Point.X, Point.Y
                , SystemeProjectionPlaneDepart.ConeProjection.n, SystemeProjectionPlaneDepart.ConeProjection.c
                ,SystemeGeodesiqueArrivee.Ellipsoide.e, SystemeProjectionPlaneDepart.MeridienOrigine - SystemeGeodesiqueArrivee.Lambda0
                ,SystemeProjectionPlaneDepart.ConeProjection.Xs, SystemeProjectionPlaneDepart.ConeProjection.Ys
                ,Epsilon);


        }

        // -------------------------------------------------------------------------------------------
        internal static Point LambertToLambertMemeSystemeGeodesique(Point Point
            , SystemeProjectionConiqueConformeLambert SystemeProjectionPlaneDepart, SystemeProjectionConiqueConformeLambert SystemeProjectionPlaneArrivee)
        {
            // Both cones' n, c, Xs and Ys are passed. The caller must make sure both projections
            // rest on the same geodetic system, because nothing here checks it.
            return IGNLambertToLambertMemeSysteme(Point.X, Point.Y
                , SystemeProjectionPlaneDepart.ConeProjection.n, SystemeProjectionPlaneDepart.ConeProjection.c
                , SystemeProjectionPlaneDepart.ConeProjection.Xs, SystemeProjectionPlaneDepart.ConeProjection.Ys
                , SystemeProjectionPlaneArrivee.ConeProjection.n, SystemeProjectionPlaneArrivee.ConeProjection.c
                , SystemeProjectionPlaneArrivee.ConeProjection.Xs, SystemeProjectionPlaneArrivee.ConeProjection.Ys
                );
        }

        #endregion

        // -------------------------------------------------------------------------------------------

        private static Point3D IGNCartesienChangeSystemeGeodesique(double tx, double ty, double tz, double d, double rx, double ry, double rz
            , double ux, double uy, double uz)
        {
            return IGNAlgo.ALG0013_CartesienChangeSystemeGeodesique(tx, ty, tz, d, rx, ry, rz, ux, uy, uz);
        }

        // -------------------------------------------------------------------------------------------

        internal static Point GeographiqueToGeographique(Point Point
            , SystemeGeographique SystemeGeodesiqueDepart, SystemeGeographique SystemeGeodesiqueArrivee)
        {
            
            // The == operator compares the ESystemesCoordonnees values, so two instances of the
            // same system take the shortcut too.
            if (SystemeGeodesiqueDepart == SystemeGeodesiqueArrivee)
                return Point;

            // When both systems use the same ellipsoid, only the prime meridian differs. The
            // result is then just a longitude shift, and latitude is unchanged.
            Ellipsoide ellipsoideDepart = SystemeGeodesiqueDepart.Ellipsoide;
            Ellipsoide ellipsoideArrivee = SystemeGeodesiqueArrivee.Ellipsoide;
            if (ellipsoideArrivee.SameEllipsoid(ellipsoideDepart))
            {
                // The shift subtracts the difference of prime meridians. For a departure with
                // Lambda0 = 0 and an arrival with Lambda0 = L, longitude x becomes x − L.
                return new Point(Point.X - (SystemeGeodesiqueArrivee.Lambda0 - SystemeGeodesiqueDepart.Lambda0), Point.Y);
            }
            else
            {
                // For a Paris-based RGF93 or WGS84 system going to NTF Paris, LAMBDA0_PARIS is
                // added before the datum shift and subtracted after it, so the result is again
                // counted from Paris.
                if (SystemeGeodesiqueDepart == SystemeGeographique.SysGeo_WGS84_Paris
                    || SystemeGeodesiqueDepart == SystemeGeographique.SysGeo_RGF93_Paris)
                {
                    if (SystemeGeodesiqueArrivee == SystemeGeographique.SysGeo_NTF_Paris)
                    {
                        // Les algorithmes IGN comptent les longitudes depuis Greenwich.
                        Point p = IGNGeographiqueRGF93ToGeographiqueNTF(new Point(Point.X + MeridiensDeReference.LAMBDA0_PARIS, Point.Y));
                        return new Point(p.X - MeridiensDeReference.LAMBDA0_PARIS, p.Y);
                    }
                }

                // Mirror of the case above: NTF Paris going to a Paris-based RGF93 or WGS84
                // system, with the same add-then-subtract of LAMBDA0_PARIS.
                if (SystemeGeodesiqueArrivee == SystemeGeographique.SysGeo_WGS84_Paris
                    || SystemeGeodesiqueArrivee == SystemeGeographique.SysGeo_RGF93_Paris)
                {
                    if (SystemeGeodesiqueDepart == SystemeGeographique.SysGeo_NTF_Paris)
                    {
                        Point p = IGNGeographiqueNTFToGeographiqueRGF93(new Point(Point.X + MeridiensDeReference.LAMBDA0_PARIS, Point.Y));
                        return new Point(p.X - MeridiensDeReference.LAMBDA0_PARIS, p.Y);
                    }
                }


                // In the Greenwich-based cases no meridian shift is needed, and the IGN wrapper is
                // called directly.
                if (SystemeGeodesiqueDepart == SystemeGeographique.SysGeo_WGS84_Greenwich
                    || SystemeGeodesiqueDepart == SystemeGeographique.SysGeo_RGF93_Greenwich)
                {
                    if (SystemeGeodesiqueArrivee == SystemeGeographique.SysGeo_NTF_Greenwich)
                    {
                        return IGNGeographiqueRGF93ToGeographiqueNTF(Point);
                    }
                }

                if (SystemeGeodesiqueArrivee == SystemeGeographique.SysGeo_WGS84_Greenwich
                    || SystemeGeodesiqueArrivee == SystemeGeographique.SysGeo_RGF93_Greenwich)
                {
                    if (SystemeGeodesiqueDepart == SystemeGeographique.SysGeo_NTF_Greenwich)
                    {
                        return IGNGeographiqueNTFToGeographiqueRGF93(Point);
                    }
                }

                // Any other pair with different ellipsoids ends here. For example, NTF Paris to
                // WGS84 Greenwich matches none of the four tests above, because NTF is only paired
                // with a system on the same meridian.
                throw new Exception(Reason.ConvertionImpossibleOuNonImplementee);
            }
        }

        #region Gestion_Conversions_HeterogenesSystemesCoordonnees

        // -------------------------------------------------------------------------------------------

        internal static Point ConvertHomogene(Point PointDepart, SystemeCoordonnees SystemeCoordonneesDepart
            , SystemeCoordonnees SystemeCoordonneesArrivee)
        {
            // PointConverti stays null when no branch below matches the pair of systems. That case
            // is turned into an exception after the dispatch.
            Point PointConverti = null;
            // A copy is taken so that the degree-to-radian step never modifies the caller's point.
            Point NormalizedPointDepart = new Point(PointDepart.X, PointDepart.Y);
            // on converti si on manipule des coordonnées géographiques
            if (SystemeCoordonneesDepart.TypeSysteme == ETypesSystemes.SYSTEME_GEOGRAPHIQUE)
                NormalizedPointDepart = new Point(UnitConverter.Degre2Radian(NormalizedPointDepart.X), UnitConverter.Degre2Radian(NormalizedPointDepart.Y));

            // The branches are tested in order and the first match wins. The type pairs come
            // first; the UTM and Mercator pairs are matched by system name and are only reached
            // when no type pair matched.
            if (SystemeCoordonneesDepart.TypeSysteme == ETypesSystemes.Lambert_Conformal_Conic
                && SystemeCoordonneesArrivee.TypeSysteme == ETypesSystemes.Lambert_Conformal_Conic)
            {
                PointConverti = LambertToLambertMemeSystemeGeodesique(NormalizedPointDepart
                    , (SystemeProjectionConiqueConformeLambert)SystemeCoordonneesDepart
                    , (SystemeProjectionConiqueConformeLambert)SystemeCoordonneesArrivee);
            }
            else
                if (SystemeCoordonneesDepart.TypeSysteme == ETypesSystemes.Lambert_Conformal_Conic
                    && SystemeCoordonneesArrivee.TypeSysteme == ETypesSystemes.SYSTEME_GEOGRAPHIQUE)
                {
                    PointConverti = LambertToGeographiqueMemeSystemeGeodesique(NormalizedPointDepart
                        , (SystemeProjectionConiqueConformeLambert)SystemeCoordonneesDepart
                        , (SystemeGeographique)SystemeCoordonneesArrivee);
                }
                else
                    if (SystemeCoordonneesDepart.TypeSysteme == ETypesSystemes.SYSTEME_GEOGRAPHIQUE
                        && SystemeCoordonneesArrivee.TypeSysteme == ETypesSystemes.Lambert_Conformal_Conic)
                    {
                        PointConverti = GeographiqueToLambertMemeSystemeGeodesique(NormalizedPointDepart, (SystemeGeographique)SystemeCoordonneesDepart
                            , (SystemeProjectionConiqueConformeLambert)SystemeCoordonneesArrivee);
                    }
                    else
                        if (SystemeCoordonneesDepart.TypeSysteme == ETypesSystemes.SYSTEME_GEOGRAPHIQUE
                            && SystemeCoordonneesArrivee.TypeSysteme == ETypesSystemes.SYSTEME_GEOGRAPHIQUE)
                        {
                            PointConverti = GeographiqueToGeographique(NormalizedPointDepart, (SystemeGeographique)SystemeCoordonneesDepart
                                , (SystemeGeographique)SystemeCoordonneesArrivee);
                        }
                        else
                            if (SystemeCoordonneesDepart.ESystemeCoordonnee == ESystemesCoordonnees.UTM
                                && SystemeCoordonneesArrivee.ESystemeCoordonnee == ESystemesCoordonnees.WGS84_Greenwich)
                            {
                                // UTM and Mercator are only converted to or from WGS84 Greenwich.
                                // Their routines work in radians, like the other branches.
                                PointConverti = UTMToWGS84(NormalizedPointDepart);
                            }
                            else
                                if (SystemeCoordonneesDepart.ESystemeCoordonnee == ESystemesCoordonnees.WGS84_Greenwich
                                    && SystemeCoordonneesArrivee.ESystemeCoordonnee == ESystemesCoordonnees.UTM)
                                {
                                    PointConverti = WGS84ToUTM(NormalizedPointDepart);
                                }
                                else
                                    if (SystemeCoordonneesDepart.ESystemeCoordonnee == ESystemesCoordonnees.Mercator
                                        && SystemeCoordonneesArrivee.ESystemeCoordonnee == ESystemesCoordonnees.WGS84_Greenwich)
                                    {

                                        PointConverti = MercatorToWGS84(NormalizedPointDepart);
                                    }
                                    else
                                        if (SystemeCoordonneesDepart.ESystemeCoordonnee == ESystemesCoordonnees.WGS84_Greenwich
                                            && SystemeCoordonneesArrivee.ESystemeCoordonnee == ESystemesCoordonnees.Mercator)
                                        {
                                            PointConverti = WGS84ToMercator(NormalizedPointDepart);
                                        }

            // Reached when no branch matched. Exceptions thrown inside a branch propagate
            // unchanged.
            if (PointConverti == null)
                throw new Exception(Reason.ErreurDeConversion);

            // on converti si on manipule des coordonnées géographiques
            if (SystemeCoordonneesArrivee.TypeSysteme == ETypesSystemes.SYSTEME_GEOGRAPHIQUE)
                PointConverti = new Point(UnitConverter.Radian2Degre(PointConverti.X), UnitConverter.Radian2Degre(PointConverti.Y));



            return PointConverti;
        }

        // -------------------------------------------------------------------------------------------

        internal static bool ValidePourSystemeCoordonnees(Point Point, SystemeCoordonnees SystemeCoordonnees)
        {
            // For Lambert systems the point is checked against the cone's geographic validity
            // area. GetZoneLambert passes radians to this check.
            if (SystemeCoordonnees.TypeSysteme == ETypesSystemes.Lambert_Conformal_Conic)
            {
                ConeProjection param = ((SystemeProjectionConiqueConformeLambert)SystemeCoordonnees).ConeProjection;
                return param.ValidGeographique(Point.X, Point.Y);
            }
            // Any other system type accepts every point.
            return true; // On accepte tout pour les autres systemes de coordonnees.
        }

        #endregion

        // -------------------------------------------------------------------------------------------

        internal static SystemeCoordonnees GetZoneLambert(Point Point)
        {
            // Order matters: the first zone whose area holds the point wins. A point inside none
            // of them falls back to Lambert 93. The point is in degrees, the zone bounds in radians.
            Point = new Point(UnitConverter.Degre2Radian(Point.X), UnitConverter.Degre2Radian(Point.Y));
            if (ValidePourSystemeCoordonnees(Point, SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_I))
                return SystemeCoordonnees.LAMBERT_I;
            if (ValidePourSystemeCoordonnees(Point, SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_II))
                return SystemeCoordonnees.LAMBERT_II;
            if (ValidePourSystemeCoordonnees(Point, SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_III))
                return SystemeCoordonnees.LAMBERT_III;
            if (ValidePourSystemeCoordonnees(Point, SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_IV))
                return SystemeCoordonnees.LAMBERT_IV;

            // Lambert II étendu is not among the zones tested above.
            return SystemeCoordonnees.LAMBERT_93;
        }

        // -------------------------------------------------------------------------------------------

        #region Implementation Mercator/UTM

        // -------------------------------------------------------------------------------------------

        private static Point WGS84ToMercator(Point Point)
        {
            // Mercator is computed on a unit sphere with lambda0 = 0, so X is the longitude in
            // radians and Y is a dimensionless value, not metres.
            double lambda0 = 0;

            double lambda = Point.X;
            double phi = Point.Y;
            double X = lambda - lambda0;
            // Y = ln(tan(π/4 + φ/2)). For example, φ = 0 gives ln(tan(π/4)) = ln 1 = 0, and Y
            // grows without bound as φ nears ±π/2.
            double Y = Math.Log(Math.Tan(Math.PI / 4 + phi / 2));

            return new Point(X, Y);
        }

        // -------------------------------------------------------------------------------------------

        private static Point MercatorToWGS84(Point Point)
        {
            double lambda0 = 0;

            double y = Point.Y;
            double x = Point.X;
            // This is the exact inverse of WGS84ToMercator. For example, y = 0 gives 2·atan(1) −
            // π/2 = π/2 − π/2 = 0.
            double phi = 2 * Math.Atan(Math.Exp(y)) - Math.PI / 2;
            double lambda = x + lambda0;

            return new Point(lambda, phi);
        }

        // -------------------------------------------------------------------------------------------

        internal static Point UTMToWGS84(Point Point)
        {
            // Central meridian of UTM zone 31 (3°E), where most of metropolitan France lies.
            double lambda0 = UnitConverter.Degre2Radian(3); // meridien central de la zone UTM attention a bien vérifier la zone UTM en
            // métropole sinon cela ne servirai à rien. Coordonnée en radian.
            double k0 = 0.9996; // coeff d'échelle
            // The semi-major axis comes from Ellipsoide, while b and e below are fixed in this
            // method.
            double a = Ellipsoide.WGS84_a; // grand axe
            double b = 6356752.3142; // petit axe
            double latitude; //latitude en UTM
            // The easting is counted from the false easting of 500000 m.
            double northing = Point.Y;
            // The northing is used as given, measured from the equator with no false northing
            // removed.
            double easting = Point.X - 500000;
            double e = 0.0818192; //la première excentricité
            double e2 = Math.Pow(e, 2);
            double e4 = Math.Pow(e, 4);
            double e6 = Math.Pow(e, 6);
            // calcul
            double A1 = northing / k0;
            // m is the rectifying latitude: the meridian arc northing/k0 divided by a times the
            // series 1 − e²/4 − 3e⁴/64 − 5e⁶/256.
            double m = A1 / (a * (1 - (e2) / 4 - (3 * e4) / 64 - (5 * e6) / 256));
            // n here is (1 − √(1 − e²)) / (1 + √(1 − e²)). It feeds the coefficients c1 to c4 of
            // the series that gives the footpoint latitude.
            double n = (1 - Math.Pow((1 - e2), 0.5)) / (1 + Math.Pow((1 - e2), 0.5));
            double c1 = 3 * n / 2 - 27 * n * n * n / 32;
            double c2 = 21 * n * n / 16 - 55 * n * n * n * n / 32;
            double c3 = 151 * n * n * n / 96;
            double c4 = 1097 * n * n * n * n / 512;
            // p2 is the footpoint latitude in radians: the latitude on the central meridian whose
            // arc length equals the scaled northing.
            double p2 = m + c1 * Math.Sin(2 * m) + c2 * Math.Sin(4 * m) + c3 * Math.Sin(6 * m) + c4 * Math.Sin(8 * m);
            // ePrime2 is the second eccentricity squared, e'² = (e·a/b)².
            double ePrime2 = Math.Pow((e * a / b), 2);
            double C1 = ePrime2 * Math.Cos(p2) * Math.Cos(p2);
            double T1 = Math.Tan(p2) * Math.Tan(p2);
            // RN1 is the meridian radius of curvature at p2, and r1 the prime-vertical radius.
            // Their ratio scales the latitude correction below.
            double RN1 = a * (1 - e2) / Math.Pow(1 - e2 * Math.Sin(p2) * Math.Sin(p2), 1.5);
            double r1 = a / Math.Pow(1 - e2 * Math.Sin(p2) * Math.Sin(p2), 0.5);
            // D is the easting, scaled by the prime-vertical radius and k0. Every correction term
            // below is a power series in D.
            double D = easting / (r1 * k0);
            double A2 = r1 * Math.Tan(p2) / RN1;
            double q1 = D * D / 2;
            double q2 = (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * ePrime2) * D * D * D * D / 24;
            double q3 = (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 3 * C1 * C1 - 252 * ePrime2) * D * D * D * D * D * D / 720;
            double q4 = D;
            double q5 = (1 + 2 * T1 + C1) * D * D * D / 6;
            double q6 = (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * ePrime2 + 24 * T1 * T1) * D * D * D * D * D / 120;
            // The latitude is the footpoint latitude minus a correction that is even in D, so
            // points equally east and west of the central meridian get the same latitude.
            latitude = p2 - A2 * (q1 - q2 + q3);
            // The longitude offset is odd in D and is divided by cos p2. It is added to the zone's
            // central meridian, giving radians.
            double longitude = lambda0 + (q4 - q5 + q6) / Math.Cos(p2);
            return new Point(longitude, latitude); // retourne Lambda et Phi.

        }

        // -------------------------------------------------------------------------------------------

        internal static Point WGS84ToUTM(Point Point)
        {
            double lambda0 = UnitConverter.Degre2Radian(3); // meridien central de la zone UTM attention a bien vérifier la zone UTM en
            // métropole sinon cela ne servirai à rien. Coordonnée en radian.
            double e = 0.0818192; //la première excentricité
            double a = Ellipsoide.WGS84_a; // grand axe
            double k0 = 0.9996; // coeff d'échelle
            // Longitude and latitude arrive in radians, from ConvertHomogene's degree conversion.
            double longitude = Point.X; // en radians (ConvertHomogene)
            double latitude = Point.Y;
            // This N is dimensionless: 1/√(1 − e² sin²φ). It is multiplied by a in the easting and
            // northing to give the prime-vertical radius.
            double N = 1 / Math.Sqrt(1 - e * e * Math.Sin(latitude) * Math.Sin(latitude)); // rayon de courbure
            // A is the longitude offset from the zone's central meridian times cos φ. It is 0 on
            // the central meridian.
            double A = (longitude - lambda0) * Math.Cos(latitude); // longitude diff * cos( lattitude )
            double e2 = Math.Pow(e, 2);
            double e4 = Math.Pow(e, 4);
            double e6 = Math.Pow(e, 6);
            // M is the meridian arc divided by a, so it has no unit until it is multiplied by k0·a
            // in the northing.
            double M = (1 - e2 / 4 - (3 * e4 / 64) - (5 * e6 / 256)) * latitude - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024)
                * Math.Sin(2 * latitude) + (15 * e4 / 256 + 45 * e6 / 1024) * Math.Sin(4 * latitude) - ((35 * e6 / 3072)
                * Math.Sin(6 * latitude)); // en métres  M
            double T = Math.Tan(latitude) * Math.Tan(latitude);
            double C = (e2 / (1 - e2)) * (Math.Cos(latitude)) * (Math.Cos(latitude));
            // The false easting of 500000 is added to the scaled series in A. For example, a point
            // on the central meridian has A = 0 and gets easting 500000.
            double easting = 500000 + (k0 * a * N * (A + ((1 - T + C) * Math.Pow(A, 3)) / 6 + (5 - 18 * T + T * T)
                * Math.Pow(A, 5) / 120)); // East
            // The northing has no false offset. For example, on the equator both M and tan φ are
            // 0, so the northing is 0.
            double northing = 0 + (k0 * a * (M + (N * Math.Tan(latitude) * (A * A / 2 + (5 - T + 9 * C + 4 * C * C)
                * Math.Pow(A, 4) / 24 + (61 - 58 * T + T * T) * Math.Pow(A, 6) / 720))));
            return new Point(easting, northing);
        }

        #endregion

        // -------------------------------------------------------------------------------------------

        /// <summary>
        /// Calcul la distance entre deux points grace au Théorême de Pytagore
        /// </summary>
        /// <param name="Point1"></param>
        /// <param name="Point2"></param>
        /// <param name="SystemeCoordonnee"></param>
        /// <returns></returns>
        public static double Distance(Point Point1, Point Point2, SystemeCoordonnees SystemeCoordonnee)
        {
            // Both points are first brought to WGS84 Greenwich. GetZoneLambert expects these
            // coordinates in degrees.
            Point p1 = Convert(Point1, SystemeCoordonnee, SystemeCoordonnees.WGS84_Greenwich);
            Point p2 = Convert(Point2, SystemeCoordonnee, SystemeCoordonnees.WGS84_Greenwich);
            // on détermine la zone Lambert pour les deux points
            SystemeCoordonnees LambertP1 = GetZoneLambert(p1);
            SystemeCoordonnees LambertP2 = GetZoneLambert(p2);
            // When the two points fall in different zones, both are projected in Lambert 93 so
            // that their planar coordinates share one frame.
            if (LambertP1 != LambertP2)
            {
                LambertP1 = SystemeProjectionConiqueConformeLambert.SysProj_LAMBERT_93;
            }
            // Both points are projected into the same Lambert system, so the Euclidean distance
            // below is taken in that projection's plane units.
            Point Lp1 = Convert(p1, SystemeGeographique.SysGeo_WGS84_Greenwich, LambertP1);
            Point Lp2 = Convert(p2, SystemeGeographique.SysGeo_WGS84_Greenwich, LambertP1);
            double val = Math.Sqrt(Math.Pow((Lp1.X - Lp2.X), 2) + Math.Pow((Lp1.Y - Lp2.Y), 2));
            return val;

        }

        // -------------------------------------------------------------------------------------------

        /// <summary>
        ///  Calcul la distance entre deux points connaissant les coordonnées géographiques des deux points.
        /// </summary>
        /// <param name="Point1"></param>
        /// <param name="Point2"></param>
        /// <param name="SystemeCoordonnees">Correspond au systemes de coordonnées cocnernant les deux points</param>
        /// <returns></returns>
        public static double DistanceEmpirique(Point Point1, Point Point2, SystemeCoordonnees SystemeCoordonnees)
        {
            // The angular difference is multiplied by a mean Earth radius, treating longitude and
            // latitude as equal flat axes. Example: 0.001° apart gives about 111 m.
            double rt = 6.37103E6; // C'est un peu empirique , mais ça marche!!
            // Both points are converted to WGS84 Greenwich degrees before their angular separation
            // is taken.
            Point p1 = Convert(Point1, SystemeCoordonnees, BrideLor.CoordinateConverter.SystemeCoordonnees.WGS84_Greenwich);
            Point p2 = Convert(Point2, SystemeCoordonnees,BrideLor.CoordinateConverter.SystemeCoordonnees.WGS84_Greenwich );
            // The longitude difference is not scaled by cos(latitude), so an east-west gap counts
            // the same as an equal north-south gap.
            double dd = Math.Sqrt(Math.Pow((p1.X - p2.X), 2) + Math.Pow((p1.Y - p2.Y), 2));
            double dist = UnitConverter.Degre2Radian(dd) * rt;
            return dist;
        }

        #endregion
    }
}
