using System;
using System.Collections;
using System.Collections.Generic;

namespace BrideLor.Graphs
{
    /// <summary>
    /// GenericNode class represents a node in a graph. There were no need to make a reference to the links in FromNode and ToNode : the informations are enough with 
    /// the reference to the FromNode and ToNode in GenricLink.
    /// </summary>
    
    public class GenericNode 
    { 
     
        /// <summary>
        /// Identity for hashing and display; it can be changed after the node is placed in a hashed
        /// collection, which moves its hash code.
        /// </summary>
        private long _id;
        private List<GenericLink> _toLinks;
        private List<GenericLink> _fromLinks;
        
        private ArrayList _collections;
            
        /// <summary>
        /// Shared by all nodes; the parameterless constructor counts it down, so generated ids are
        /// negative (-1, -2, ...) and do not clash with positive ids given explicitly.
        /// </summary>
        private  static long idCounter;
        
        #region Constructors
        
        public GenericNode(long id)
        {
            _id = id;
            _toLinks = new List<GenericLink>(); 
            _fromLinks = new List<GenericLink>();  
            _collections = new ArrayList();
       }
        public GenericNode()
        {
            // Pre-decrement: the first generated node gets -1, not 0.
            _id = --idCounter;
            _toLinks = new List<GenericLink>(); 
            _fromLinks = new List<GenericLink>();  
            
             _collections = new ArrayList(); 
        }
        #endregion
        
        /// <summary>
        /// Free-form attributes; ToString lists every key and value in it.
        /// </summary>
        private Hashtable _hashtable = new Hashtable();
        public Hashtable Hashtable
        {get{return _hashtable;}}
            
        public List<GenericLink> ToLinks
        {
            get
            {
                return _toLinks;
            }
        }
        public List<GenericLink> FromLinks
        {
            get
            {
                return _fromLinks;
            }
        }
        
        /// <summary>
        /// Lazy: each enumeration reads ToLinks again, so links added meanwhile show up. Yields one
        /// entry per link, so a node linked twice appears twice.
        /// </summary>
        public  IEnumerable ToNodes
        { 
            get
            {
                for (int i = 0; i < ToLinks.Count; i++)
                {
                    yield return ToLinks[i].ToNode;
                }
            }
        }
        
        
        public  IEnumerable FromNodes
        { 
            get
            {
                for (int i = 0; i < FromLinks.Count; i++)
                {
                    yield return FromLinks[i].FromNode;
                }
            }
        }
        
        public long Id
        {
            set{_id = value;}
            get{return _id;}
        }
        
        /// <summary>
        /// A node with only incoming links counts as a leaf.
        /// </summary>
        public bool IsLeaf
        {get { return (this.ToLinks.Count == 0);}}
        
        /// <summary>
        /// A node with only outgoing links counts as a root; an isolated node is both leaf and
        /// root.
        /// </summary>
        public bool IsRoot
        {get { return (this.FromLinks.Count == 0);}}
        
        public ArrayList Collections 
        {get {return _collections;}}
        
        public override int GetHashCode()
        {
            // Convert.ToInt32 throws OverflowException when Id is outside the int range.
            return Convert.ToInt32(this.Id);
        }
        
        /// <summary>
        /// Returns a boolean that indicates if the Node is in the toNodes
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool HasInToNodes(GenericNode node)
        {
            foreach (GenericLink link in this.ToLinks)
            {
                // Compares references, not Ids, so a different object with the same Id is not
                // found.
                if (link.ToNode == node)
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a boolean that indicates if the Node is in the fromNodes
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool HasInFromNodes (GenericNode node)
        {
            foreach (GenericLink link in this.FromLinks)
            {
                if (link.FromNode == node)
                    return true;
            }
            return false;
        }
        
        
        public override string ToString()
        {
                // Output example: "(-1) " then one "\n[key:value]" line per attribute.
                string ret = "(" + Id + ") ";
                
                foreach (object s in this.Hashtable.Keys)
                {
                    ret += "\n[" + s + ":" + this.Hashtable[s] + "]"; 
                }
                return ret;
        }
    }
    
    
    /// <summary>
    /// Node that also holds one Data value of type DataType
    /// </summary>
    public class CapsuleNode<DataType> : GenericNode
    { 
    
        DataType _data;
    
        public DataType Data
            {get { return  _data;} 
                 set { _data  = value;}  }
    }
}
