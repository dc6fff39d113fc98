/*
 * Represents a directed link between two GenericNode objects. Its identifier comes from a shared,
 * decreasing counter and also serves as its hash code. The two-node constructor records the link
 * in the source node's ToLinks and the target node's FromLinks. LinkCollection registers itself in
 * Collections. CapsuleLink adds one typed Data value.
 */
using System;
using System.Collections;

namespace BrideLor.Graphs
{
    /// <summary>
    /// Or maybe should I call it an edge, or a vertex ??
    /// </summary>
    public class GenericLink
    {         
        private GenericNode _fromNode, _toNode;
        
        long _hashCode;
        object _linkId;

        /// <summary>
        /// Shared by all links and decremented after each read, so automatic ids run 0, -1, -2 and
        /// so on.
        /// </summary>
        private  static long idCounter;
        
        private ArrayList _collections=new ArrayList();
    private Hashtable _hashtable=new Hashtable();
        #region Constructors
     public GenericLink()
        {
            _hashCode = idCounter--; 
        }
        public GenericLink(GenericNode nodeFrom, GenericNode nodeTo)
        {
            _hashCode = idCounter--;                     
            _fromNode  = nodeFrom;
            _toNode = nodeTo;
            // Puts the link into both nodes, so their ToNodes and FromNodes enumerations include
            // it. A null node throws here after the fields are set.
            nodeFrom.ToLinks.Add(this);
            nodeTo.FromLinks.Add(this);
        }
        #endregion
        
        public Hashtable HashTable
        {get {return _hashtable;}}

        public virtual GenericNode FromNode
        {
            get
            {
                return _fromNode;
            }
            set
            {
                // Only the field changes; the nodes' link lists stay as they were.
                _fromNode = value;
            }
        }
        public virtual GenericNode ToNode
        {
            get
            {
                return _toNode;
            }
            set
            {
                _toNode = value;
            }
        }
        
        public ArrayList Collections
        {get{return _collections; }}
        
        public long LinkId
        {
            set
            {
                // Only a zero or negative id, as every automatic one is, can be replaced. Once a
                // positive id is set, later sets are refused with a console message.
                if (_hashCode <= 0)
                    
                    _hashCode = value;
                else
                    Console.WriteLine("BrideLor.Graphs.GenericLink.LinkID : impossible d'affecter une nouvelle valeur à l'identifiant si une valeur lui avait été affectée précédemment");
            }
            get
            {
                return _hashCode;
            }
        }
        
        public override int GetHashCode()
        {
            // Throws OverflowException if a set id lies outside the int range.
            return Convert.ToInt32(this._hashCode);
        }
        public override string ToString()
        {
            return "[" + this.FromNode + " ; " + this.ToNode + "]";
        }
    }
    
    /// <summary>
    /// Link that also holds one Data value of type DataType
    /// </summary>
    public class CapsuleLink<DataType> : GenericLink
    { 
        private DataType _data;
        
        public DataType Data
            {get { return  _data;} 
                 set { _data  = value;}}
        
    }
}
