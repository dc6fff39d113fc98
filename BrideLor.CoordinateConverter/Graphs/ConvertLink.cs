/*
 * Directed link between two conversion nodes; the constructor registers the link as outgoing on
 * the first node and incoming on the second.
 */
using BrideLor.Graphs;

namespace BrideLor.CoordinateConverter.Graphs
{
    internal class ConvertLink : CapsuleLink<ConvertNode>
    {
        public ConvertLink( ConvertNode n1, ConvertNode n2 )
        {
            FromNode = n1;
            ToNode = n2;
            n1.ToLinks.Add( this );
            n2.FromLinks.Add( this );
        }

        public override string ToString()
        {
            return ( FromNode as ConvertNode ).SystemeCoordonnee.ToString();
        }
    }
}
