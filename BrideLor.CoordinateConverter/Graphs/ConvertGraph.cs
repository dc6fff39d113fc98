/*
 * Graph of conversion nodes that files each added node under its Id; AddNode returns true whenever
 * the Add call completes without throwing.
 */
using BrideLor.Graphs;

namespace BrideLor.CoordinateConverter.Graphs
{
    #region Graph des nodes
    internal class ConvertGraph : CapsuleGraph<ConvertNode, ConvertLink>
    {
        #region Method
        public bool AddNode( ConvertNode ConvertNode )
        {
            Nodes.Add( ConvertNode.Id, ConvertNode );
            return true;
        }
        #endregion Method
    }
    #endregion Graph des nodes
}
