/*
 * Maps property names to column types, accepting only null, DataGridViewColumn or a subclass of it
 * and throwing ArgumentException for anything else. An unknown name reads as null, and IsEmpty is
 * true only while no key is stored, so a name set to null still counts.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BrideLor.UI.GroupGrid
{
	/// <summary>
	/// Handle column type override properties
	/// </summary>
	public class ColumnTypeOverride 
	{	
		private Hashtable _hashTable = new Hashtable();
		
		public System.Type this[string propertyName] 
		{
		  get 
		  {
			return ((System.Type) _hashTable[propertyName]);
		  }
		  set 
		  {
			if ( (value != null) &&
				(value != typeof(DataGridViewColumn)) &&
				!value.IsSubclassOf(typeof(DataGridViewColumn)) )
			{
			  throw new ArgumentException();
			}
			_hashTable[propertyName] = value;
		  }   
		}

		public bool IsEmpty 
		{
		get 
		{
		  return (_hashTable == null) || (_hashTable.Count == 0);
		}
		}
	}												  
}
