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

		public GenericNode this[object key] 
		{
			get { return (GenericNode) _hashtable[key]; }
			set { _hashtable[key] = value; }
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
		

		public void Add(object key, GenericNode node) 
		{
			if (!_hashtable.ContainsKey(key))
			{
				_hashtable.Add(key,node);
				node.Collections.Add(this);
			}
		}

		/// <summary>
		/// Writes every node, in table order, from slot index of nodeArray on.
		/// </summary>
		public void CopyTo(GenericNode[] nodeArray, int index) 
		{
			int i=0;
			foreach (GenericNode node in _hashtable.Values)
			{
				i++;
				nodeArray[index+i-1]=node;
			}
		}

		public void Clear()
		{
			foreach (GenericNode node in _hashtable.Values) node.Collections.Remove(this);
			_hashtable.Clear();
		}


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

		/// <summary>
		/// False when the node is not held. It is looked for under its own hash code, else by
		/// value, so one added under an explicit key is removed too.
		/// </summary>
		public bool Remove(GenericNode node) 
		{
			object key = node.GetHashCode();
			if (_hashtable[key] != node)
			{
				key = null;
				foreach (DictionaryEntry entry in _hashtable)
					if (entry.Value == node) { key = entry.Key; break; }
				if (key == null)
					return false;
			}
			_hashtable.Remove(key);
			node.Collections.Remove(this);
			return true;
		}
	}
}
