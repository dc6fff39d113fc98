namespace BrideLor.CoordinateConverter
{
    // <summary>
    // Cette classe donne la valeur du méridien de referente de chaque système de projection utilisé
    // </summary>
    public class MeridiensDeReference
      
    {
        /// <summary>
        /// Paris meridian longitude from Greenwich, 2.3372291667 degrees, in radians; longitudes
        /// referred to Paris add it.
        /// </summary>
        public static double LAMBDA0_PARIS =UnitConverter.Degre2Radian( 2.337229166666667 );
        public static double LAMBDA0_GREENWICH =  0d;
    }
}
