namespace BrideLor.Graphs
{
    /// <summary>
    /// This class is a graph parameterized by a node data type, NodeDataType, and a link data type, LinkDataType.
    /// </summary>
    public class CapsuleGraph <NodeDataType, LinkDataType> : GenericGraph
    {
    }
    
}
