using System;
using System.Collections;
using System.Collections.Generic;

namespace BrideLor.Graphs
{
    public class LinkCollection : ICollection<GenericLink>
    {
        private Hashtable _hashtable;
        
        /// <summary>
        /// To implement the method IsReadOnly
        /// </summary>
        bool _isReadOnly;
        
        public LinkCollection()
        {
            _hashtable = new Hashtable();
            
        }
        
        public LinkCollection(bool IsReadOnly)
        {
            _hashtable = new Hashtable();
            _isReadOnly = IsReadOnly;
        }
        
        public GenericLink this[object obj]
        {get {return (GenericLink)_hashtable[obj];}}
        
        public int Count
        {get{return _hashtable.Count;}}
        
        public void Add(GenericLink link)
        {
            // Keyed by the link's hash code, so two links with the same LinkId count as one and
            // the second is ignored.
            int hs = link.GetHashCode();
            if (!_hashtable.ContainsKey(hs))
            {
                _hashtable.Add(link.GetHashCode(), link);
                // Records the membership that Contains relies on; only added when the link was
                // actually inserted.
                link.Graphs.Add(this);
            }
        }
        public void Add(Object key, GenericLink link)
        {
            if(!_hashtable.ContainsKey(key))
            {
                _hashtable.Add(key, link);
            }
            // Runs even when the key already existed, so a link can be recorded as a member
            // without being stored, and repeated calls add duplicate entries to Graphs.
            link.Graphs.Add(this);
        }
        
        public void CopyTo(GenericLink[] linkArray, int index)
        {
            int indexCounter = 0;
            foreach (GenericLink link in _hashtable.Values)
            {
                ++indexCounter;
                // Skips the first index values and writes from position 0 of linkArray, so index
                // counts items skipped in the source, not the target position.
                if(indexCounter > index)
                {
                    linkArray[indexCounter - index-1] = link;
                }
            }
            
        }
        
        public void Clear()
        {
            _hashtable.Clear();
        }
 
        
        public bool Contains(GenericLink link)
        {
            // Checks the link's own membership list rather than the table, so it can disagree with
            // the stored contents after Clear or Remove.
            return link.Graphs.Contains(this);
        }
        
        
        public IEnumerator<GenericLink> GetEnumerator()
        {
            foreach (GenericLink link in _hashtable.Values)
            {
                yield return link;
            }
        }
        
        
        
        // Method to suppurt IEnumerable
        // This method should be declared explicitly so that the interface would be hidden from 
        //unknowing users
        IEnumerator IEnumerable.GetEnumerator()
        {
            IDictionaryEnumerator iDicEnum = _hashtable.GetEnumerator();
            while(iDicEnum.MoveNext())
            {
                yield return iDicEnum.Value;
            }
            
        }
        
        public bool IsReadOnly
        {
            get {return _isReadOnly;}
        }

        public bool Remove(GenericLink link)
        {
            // Always reports success, whether or not the link was stored, and leaves this
            // collection in link.Graphs.
            _hashtable.Remove(link.GetHashCode());
        
            return true;
        }
    }
    
    
}
