
namespace BrideLor.CoordinateConverter
{
    /// <summary>
    /// Classe abstraite représentant les systèmes de coordonnées de type projection.
    /// </summary>
    public abstract class SystemeProjection : SystemeCoordonnees
    {
        public SystemeProjection(ESystemesCoordonnees e)
            : base(e)
        {
            // Every projection system starts out in metres; callers may still reassign Unite.
            Unite = UnitConverter.EUnites.Metres;
            }
    }
}
