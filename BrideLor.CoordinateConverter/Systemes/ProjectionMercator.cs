/*
 * Mercator projection system with one shared instance, reporting its type as Mercator and its unit
 * as radians.
 */
namespace BrideLor.CoordinateConverter.Systemes
{
    public class ProjectionMercator : SystemeProjection
    {
        public override ETypesSystemes TypeSysteme { get { return ETypesSystemes.Mercator; } }

        public static ProjectionMercator SysProj_Mercator = new ProjectionMercator(ESystemesCoordonnees.Mercator);

        public ProjectionMercator(ESystemesCoordonnees e) : base(e)
        {
            Unite = UnitConverter.EUnites.Radian;
        }
    }
}
