/*
 * Pins the coordinate library on reference points: conversions between systems in both directions,
 * the conversion path, distances, unit helpers and several low-level routines. Proche compares a
 * point with expected X and Y within an absolute tolerance in the point's own unit. Sys finds a
 * system object by its enum value. Tolerance lets array assertions compare doubles within a
 * margin. The "Défauts" region covers static initialisation order in a fresh application domain,
 * UTM, Lambert zone choice, the NTF to RGF93 shift and grid interpolation.
 */
using System;
using System.Collections.Generic;
using BrideLor.CoordinateConverter;
using Xunit;
using Pt = BrideLor.Geometry.Point;
using E = BrideLor.CoordinateConverter.ESystemesCoordonnees;

namespace RepriseDonneesQUAVOVIK.Tests
{
    /// <summary>
    /// Points de référence : origines des projections Lambert (définition), valeurs de test de l'IGN
    /// (IGNAlgo : NTG_88, TSG_1), point 3°E 45°N en UTM zone 31.
    /// </summary>
    public class CoordinateConverterTests
    {
        static void Proche(double x, double y, Pt p, double tolerance)
        {
            Assert.Equal(x, p.X, tolerance);
            Assert.Equal(y, p.Y, tolerance);
        }

        static SystemeCoordonnees Sys(E e)
        {
            // List.Find returns null when no item carries that enum value.
            return SystemeCoordonnees.Items.Find(s => s.ESystemeCoordonnee == e);
        }

        #region Travaux

        /// <summary>
        /// Each row converts forward with the enum overload and back with the point-and-system
        /// overload, so both entry points are covered. tolArrivee applies to the target unit and
        /// tolDepart to the start unit; in the first row that is 0.01 m forward and 1e-7 degrees
        /// back. In the Mercator row, 3° is 0.0523598776 rad, and ln tan(π/4 + 45°/2) =
        /// 0.8813735870.
        /// </summary>
        [Theory]
        [InlineData(E.WGS84_Greenwich, 3, 46.5, E.LAMBERT_93, 700000, 6600000, 1e-7, 0.01)]
        [InlineData(E.NTF_Paris, 0, 46.8, E.LAMBERT_II_Etendu, 600000, 2200000, 1e-7, 0.01)]
        [InlineData(E.NTF_Greenwich, 2.42567186, 48.84451225, E.WGS84_Greenwich, 2.42495203, 48.84444352, 1e-7, 1e-7)]
        [InlineData(E.LAMBERT_I, 750000, 300000, E.LAMBERT_II_Etendu, 750283.12, 2600360.77, 0.01, 0.01)]
        [InlineData(E.LAMBERT_II_Etendu, 600000, 2430000, E.LAMBERT_93, 651328.44, 6863348.14, 0.01, 0.01)]
        [InlineData(E.WGS84_Greenwich, 3, 45, E.Mercator, 0.0523598776, 0.8813735870, 1e-7, 1e-9)]
        public void Convert_dans_les_deux_sens(E depart, double x, double y, E arrivee, double xa, double ya, double tolDepart, double tolArrivee)
        {
            Proche(xa, ya, Converter.Convert(x, y, depart, arrivee), tolArrivee);
            Proche(x, y, Converter.Convert(new Pt(xa, ya), Sys(arrivee), Sys(depart)), tolDepart);
        }

        [Fact]
        public void ConvertToCoordinateArray_donne_X_puis_Y()
        {
            // This is the inverse of the second theory row: (600000, 2200000) in Lambert II étendu
            // gives 0 then 46.8 in NTF Paris.
            double[] xy = Converter.ConvertToCoordinateArray(600000, 2200000, E.LAMBERT_II_Etendu, E.NTF_Paris);
            Assert.Equal(new[] { 0, 46.8 }, xy, new Tolerance());
        }

        [Fact]
        public void GetConvertPath_puis_Convert_le_long_du_chemin()
        {
            // The path from WGS84 to Lambert 93 passes through RGF93 Greenwich. Converting along
            // the returned list reproduces the first theory row.
            List<SystemeCoordonnees> chemin = Converter.GetConvertPath(E.WGS84_Greenwich, E.LAMBERT_93);
            Assert.Equal("WGS84_Greenwich RGF93_Greenwich LAMBERT_93", string.Join(" ", chemin.ConvertAll(s => s.ESystemeCoordonnee)));
            Proche(700000, 6600000, Converter.Convert(new Pt(3, 46.5), chemin), 0.01);
        }

        [Fact]
        public void Distance_en_metres()
        {
            // 0,01° de longitude à 48,85°N : N·cos φ·Δλ ≈ 734,2 m.
            Assert.Equal(734.2, Converter.Distance(new Pt(2.35, 48.85), new Pt(2.36, 48.85), SystemeCoordonnees.WGS84_Greenwich), 0.5);
        }

        [Fact]
        public void DistanceEmpirique_compte_les_degres_en_radians()
        {
            // 0,01° × π/180 × 6 371 030 m ≈ 1112 m (et non 63,7 km).
            Assert.Equal(1112, Converter.DistanceEmpirique(new Pt(3, 45), new Pt(3, 45.01), SystemeCoordonnees.WGS84_Greenwich), 1.0);
        }

        [Fact]
        public void UnitConverter_et_GetUnite()
        {
            // 200 grades make π, so 50 grades are π/4, and 1 radian in metres is 6,371,000. For
            // DegreToDegreMinuteSec(48.8566), 0.8566 × 60 = 51.396 min and 0.396 × 60 = 23.76 s.
            // Geographic systems report degrees and projected ones report metres.
            Assert.Equal(Math.PI / 4, UnitConverter.ToRadian(50, UnitConverter.EUnites.Grade), 12);
            Assert.Equal(45, UnitConverter.FromRadian(Math.PI / 4, UnitConverter.EUnites.Degre), 12);
            Assert.Equal(6371000, UnitConverter.FromRadian(1, UnitConverter.EUnites.Metres));
            Assert.Equal(new[] { 48, 51, 23.76 }, UnitConverter.DegreToDegreMinuteSec(48.8566), new Tolerance());
            Assert.Equal(UnitConverter.EUnites.Degre, SystemeCoordonnees.GetUnite(E.NTF_Paris));
            Assert.Equal(UnitConverter.EUnites.Metres, SystemeCoordonnees.GetUnite(E.LAMBERT_II_Etendu));
        }

        #endregion

        #region Défauts

        /// <summary>
        /// L'ordre d'initialisation statique ne se rejoue que dans un domaine neuf : xunit partage le sien.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Ordre_d_initialisation_statique_indifferent(bool coneDabord)
        {
            // A new domain built from the current setup runs every static initialiser again. The
            // delegates are static, so no test instance crosses the boundary, and the result comes
            // back through SetData and GetData. Unloading in finally removes the domain even when
            // an assertion fails inside it.
            AppDomain domaine = AppDomain.CreateDomain("ordre", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domaine.DoCallBack(coneDabord ? new CrossAppDomainDelegate(ConeDabord) : IGNDabord);
                double[] xy = (double[])domaine.GetData("xy");
                // Both orders must give the second theory row's 600000, 2200000.
                Proche(600000, 2200000, new Pt(xy[0], xy[1]), 0.01);
            }
            finally
            {
                AppDomain.Unload(domaine);
            }
        }

        static void ConeDabord()
        {
            // Reading the field triggers ConeProjection's static initialisation before anything
            // else in the domain.
            GC.KeepAlive(ConeProjection.LambertI);
            ConvertirDansLeDomaine();
        }

        static void IGNDabord()
        {
            // TestAllAlgo touche SysProj_LAMBERT_I avant SystemeCoordonnees.
            Assert.True(IGNAlgo.TestAllAlgo());
            ConvertirDansLeDomaine();
        }

        static void ConvertirDansLeDomaine()
        {
            AppDomain.CurrentDomain.SetData("xy", Converter.ConvertToCoordinateArray(0, 46.8, E.NTF_Paris, E.LAMBERT_II_Etendu));
        }

        [Fact]
        public void UTM_zone_31_dans_les_deux_sens()
        {
            // 3°E is the central meridian of zone 31, so X is the 500000 m false easting. The
            // tolerance is 0.5 m forward and 1e-6 degrees back.
            Proche(500000, 4982950.4, Converter.Convert(3, 45, E.WGS84_Greenwich, E.UTM), 0.5);
            Proche(3, 45, Converter.Convert(500000, 4982950.4, E.UTM, E.WGS84_Greenwich), 1e-6);
        }

        [Fact]
        public void GetZoneLambert_compare_en_radians()
        {
            Assert.Equal(SystemeCoordonnees.LAMBERT_I, Converter.GetZoneLambert(new Pt(2.35, 48.85)));
            Assert.Equal(SystemeCoordonnees.LAMBERT_III, Converter.GetZoneLambert(new Pt(5.37, 43.30)));
        }

        [Fact]
        public void NTF_RGF93_sur_le_meridien_de_Paris()
        {
            // Point NTG_88 de l'IGN, longitudes comptées depuis Paris, en radians.
            double paris = 2.337229166666667;
            // paris is the Paris meridian's longitude in degrees east of Greenwich, so subtracting
            // it gives Paris-based longitudes. A tolerance of 2e-9 rad is about 1.3 cm on the
            // ground.
            Pt ntf = new Pt(UnitConverter.Degre2Radian(2.42567186 - paris), UnitConverter.Degre2Radian(48.84451225));
            Pt rgf = new Pt(UnitConverter.Degre2Radian(2.42495203 - paris), UnitConverter.Degre2Radian(48.84444352));
            Proche(rgf.X, rgf.Y, SystemeGeographique.SysGeo_RGF93_Paris.FromCoordonneesGeographiques(ntf, SystemeGeographique.SysGeo_NTF_Paris), 2e-9);
            Proche(ntf.X, ntf.Y, SystemeGeographique.SysGeo_RGF93_Paris.ToCoordonneesGeographiques(rgf, SystemeGeographique.SysGeo_NTF_Paris), 2e-9);
        }

        [Fact]
        public void Parametres_du_cone_tangent_de_Lambert_I()
        {
            // Lambert I (NTF) : φ0 = 55 gr, k0 = 0,99987734, X0 = 600 000 m, Y0 = 200 000 m donnent
            // les constantes n, c, Xs, Ys de ConeProjection.LambertI.
            double[] p = IGNAlgo.ALG0019_ParametresPLCCTangent(Ellipsoide.NTF_a, Ellipsoide.NTF_e, 0, UnitConverter.Grade2Radian(55), 0.99987734, 600000, 200000);
            // The six outputs are compared in order within 0.01. The first is 0 and the second is
            // the eccentricity passed in.
            Assert.Equal(new[] { 0, Ellipsoide.NTF_e, 0.7604059656, 11603796.98, 600000, 5657616.674 }, p, new Tolerance(0.01));
        }

        [Fact]
        public void Maillage_hors_de_la_grille_a_l_ouest()
        {
            // Deux colonnes (longitudes 0 et 1) de trois nœuds (latitudes 0, 1, 2) ; le point 3D reprend (λ, φ).
            for (int i = 0; i < 6; i++)
                new Conversion2D3DNode(new Pt(i / 3, i % 3), new Point3D(i / 3, i % 3, 0), i);
            // i/3 gives column 0 or 1 and i%3 gives row 0 to 2, so the six nodes sit on integer
            // corners. They are reachable only through the grid that GetXYZFromGrid reads. (0.5,
            // 0.5) lies between four nodes and interpolates to itself, while longitude −1 lies
            // west of column 0 and gives null.
            Point3D milieu = Conversion2D3DNode.GetXYZFromGrid(0.5, 0.5);
            Proche(0.5, 0.5, milieu, 1e-9);
            Assert.Null(Conversion2D3DNode.GetXYZFromGrid(-1, 0.5));
        }

        #endregion

        /// <summary>
        /// GetHashCode returns 0 for every value, so hashing never separates two doubles that
        /// Equals accepts. Equals uses a strict less-than against the margin, which defaults to
        /// 1e-6.
        /// </summary>
        class Tolerance : IEqualityComparer<double>
        {
            readonly double ecart;
            public Tolerance(double ecart = 1e-6) { this.ecart = ecart; }
            public bool Equals(double a, double b) { return Math.Abs(a - b) < ecart; }
            public int GetHashCode(double d) { return 0; }
        }
    }
}
