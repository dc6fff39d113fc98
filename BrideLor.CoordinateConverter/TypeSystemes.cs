/*
 * Enumerations shared by the converter: reasons a conversion fails, families of projection types,
 * and the concrete coordinate systems handled.
 */
namespace BrideLor.CoordinateConverter
{
    public enum Reason
    {
        ConvertionSimpleImpossible,
        ConvertionImpossibleOuNonImplementee,
        ErreurDeConversion,
        ErreurAlgoIGN,
        ConvertionImpossibleSystemesDifferents
    }

    //du plus haut niveau vers le plus bas (A--> Z  !M <-->B)
    public enum ETypesSystemes
    {
        SYSTEME_GEOGRAPHIQUE = 1,
        Lambert_Conformal_Conic = 2,
        SYSTEME_PROJECTION_TRANSVERSE = 3,
        Albers_Equal_Area_Conic = 4,
        Azimuthal_Equidistant = 5,
        Bonne = 6,
        Cassini = 7,
        Cylindrical_Equal_Area = 8,
        Eckert4 = 9,
        Eckert6 = 10,
        Equidistant_Cylindrical = 11,
        Geodetic = 12,
        Gnomonic = 13,
        Local_Cartesian = 14,
        Mercator = 15,
        Miller_Cylindrical = 16,
        Mollweide = 17,
        Neys = 18,
        Oblique_Mercator = 19,
        Orthographic = 20,
        Polar_Stereo = 21,
        Polyconic = 22,
        Sinusoidal = 23,
        Stereographic = 24,
        Transverse_Cylindrical_Equal_Area = 25,
        Transverse_Mercator = 26,
        Van_der_Grinten = 27
    }

    /// <summary>
    /// Values are grouped by hundreds: 1–7 are the Lambert zones plus INCONNU, 100–105 are
    /// geographic datum and meridian pairs, and 200–201 are other projections. Because the numbers
    /// are explicit, reordering members does not change them.
    /// </summary>
    public enum ESystemesCoordonnees
    {
        LAMBERT_I = 1,
        LAMBERT_II = 2,
        LAMBERT_II_Etendu = 3,
        LAMBERT_III = 4,
        LAMBERT_IV = 5,
        LAMBERT_93 = 6,
        INCONNU = 7,
        WGS84_Greenwich = 100,
        WGS84_Paris = 101,
        NTF_Paris = 102,
        NTF_Greenwich = 103,
        RGF93_Paris = 104,
        RGF93_Greenwich = 105,
        UTM = 200,
        Mercator = 201
    }
} //namespace
