/*
 * Maps property names to column types, accepting only DataGridViewColumn, a subclass of it, or
 * null.
 */
using System;

namespace BrideLor.UI.GroupGridOld
{
    public class ColumnTypeOverride
    {
        #region private member variables

        /// <summary>
        /// Property name to column type; values are stored only after the indexer's check.
        /// </summary>
        private System.Collections.Hashtable _hashTable = new System.Collections.Hashtable();

        #endregion

        #region constructor
        public ColumnTypeOverride()
        {
        }
        #endregion

        #region Indexer
        /// <summary>
        /// An unknown name reads as null. Storing null is allowed; any other type outside the
        /// DataGridViewColumn hierarchy throws ArgumentException and leaves the old value in place.
        /// </summary>
        public System.Type this[string propertyName]
        {
            get
            {
                return (System.Type)_hashTable[propertyName];
            }
            set
            {
                if (value != null)
                {
                    //verifica che il Type sia effettivamente un Type di propriet√° DataGridViewColumn
                    if (value != typeof(System.Windows.Forms.DataGridViewColumn) && !value.IsSubclassOf(typeof(System.Windows.Forms.DataGridViewColumn)))
                    {
                        throw new System.ArgumentException();
                    }
                }
                _hashTable[propertyName] = value;
            }
        }
        #endregion
    }
}
