/*
 * UTM system with one shared instance, reporting its type as a transverse projection and its unit
 * as NA, which UnitConverter's ToRadian and FromRadian reject.
 */
namespace BrideLor.CoordinateConverter.Systemes
{
    public class ProjectionUTM : SystemeProjection
    {
        public static ProjectionUTM SysProj_UTM = new ProjectionUTM(ESystemesCoordonnees.UTM);

        public ProjectionUTM(ESystemesCoordonnees e) : base(e)
        {
            Unite = UnitConverter.EUnites.NA;
        }

        public override ETypesSystemes TypeSysteme { get { return ETypesSystemes.SYSTEME_PROJECTION_TRANSVERSE; } }
    }
}
