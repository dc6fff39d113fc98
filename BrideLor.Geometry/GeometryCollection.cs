/*
 * Declares a public class that has no members.
 */
namespace BrideLor.Geometry
{
    public class GeometryCollection 
    {
    }
}
