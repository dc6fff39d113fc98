using System;
using System.Collections;
using System.Collections.Generic;

namespace BrideLor.Graphs
{
    public class LinkCollection : ICollection<GenericLink>
    {
        private Hashtable _hashtable;
        
        /// <summary>
        /// To implement the property IsReadOnly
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
                link.Collections.Add(this);
            }
        }
        public void Add(Object key, GenericLink link)
        {
            if(!_hashtable.ContainsKey(key))
            {
                _hashtable.Add(key, link);
                // Recorded only when the link was stored, as in Add(link).
                link.Collections.Add(this);
            }
        }
        
        public void CopyTo(GenericLink[] linkArray, int index)
        {
            int indexCounter = 0;
            foreach (GenericLink link in _hashtable.Values)
            {
                ++indexCounter;
                // Every link is written, from position index of linkArray on.
                linkArray[index + indexCounter - 1] = link;
            }
            
        }
        
        public void Clear()
        {
            foreach (GenericLink link in _hashtable.Values)
                link.Collections.Remove(this);
            _hashtable.Clear();
        }
 
        
        public bool Contains(GenericLink link)
        {
            // Checks the link's own membership list, which Add, Remove and Clear keep in step with
            // the table.
            return link.Collections.Contains(this);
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
            // False when the link is not stored. It is looked for under its own code, else by value,
            // so one stored under an explicit key is removed too.
            object key = link.GetHashCode();
            if (_hashtable[key] != link)
            {
                key = null;
                foreach (DictionaryEntry entry in _hashtable)
                    if (entry.Value == link) { key = entry.Key; break; }
                if (key == null)
                    return false;
            }
            _hashtable.Remove(key);
            link.Collections.Remove(this);
            return true;
        }
    }
    
    
}
