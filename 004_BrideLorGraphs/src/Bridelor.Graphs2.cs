using System;
using System.Collections;
using System.Collections.Generic;

namespace BrideLor.Graphs
{
	/// <summary>
	/// Holds nodes in a Hashtable by key. Each node added records this collection in its
	/// Collections list, and Contains checks that list, not the keys.
	/// </summary>
	public class NodeCollection : ICollection<GenericNode>
	{
		
		protected Hashtable _hashtable;

		private bool _isReadOnly;

		public NodeCollection()
		{
			_hashtable = new Hashtable();
		}

		public NodeCollection(bool IsReadOnly)
		{
			this._isReadOnly = IsReadOnly;
			_hashtable = new Hashtable();
		}

		public int Count 
		{
			get { return _hashtable.Count; }
		}

		public bool IsReadOnly 
		{
			get { return _isReadOnly; }
		}

		public GenericNode this[object hashCode] 
		{
			get { return (GenericNode) _hashtable[hashCode]; }
			set { _hashtable[hashCode] = value; }
		}

		public void Add(GenericNode node) 
		{
			// Keys by node.GetHashCode(). A second node with the same hash code is skipped, and
			// the first one stays.
			if (!_hashtable.ContainsKey(node.GetHashCode()))
			{
				_hashtable.Add(node.GetHashCode(),node);
				node.Collections.Add(this);
			}
		}
		

		public void Add(object hashCode, GenericNode node) 
		{
			if (!_hashtable.ContainsKey(hashCode))
			{
				_hashtable.Add(hashCode,node);
				node.Collections.Add(this);
			}
		}

		/// <summary>
		/// Skips the first index nodes in table order and writes the rest from slot 0 of nodeArray.
		/// With index 2 and 5 nodes, nodes 3 to 5 go into slots 0 to 2.
		/// </summary>
		public void CopyTo(GenericNode[] nodeArray, int index) 
		{
			int i=0;
			foreach (GenericNode node in _hashtable.Values)
			{
				i++;
				if (i>index) 
				{
					nodeArray[i-index-1]=node;
				}
			}
		}

		public void Clear() { _hashtable.Clear(); }


		public bool Contains(GenericNode node) { return node.Collections.Contains(this); }

		public bool ContainsKey(Object obj) { return (_hashtable.ContainsKey(obj)) ; }

		public IEnumerator<GenericNode> GetEnumerator() 
		{
			foreach (GenericNode node in _hashtable.Values)
			{
				yield return node;
			}
		}

		IEnumerator IEnumerable.GetEnumerator() 
		{
			foreach (object obj in _hashtable.Values)
			{
				yield return obj;
			}
		}

		public bool Remove(GenericNode node) 
		{
			_hashtable.Remove(node.GetHashCode());
			return true;
		}
	}
}
