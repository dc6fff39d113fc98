/*
 * Orders DataSourceRow items by passing their Tag objects to a non-generic IComparer, so that
 * comparer can be used for generic sorting of rows.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrideLor.UI.GroupGridOld
{
    class DataSourceRowComparer : IComparer<DataSourceRow>
    {
        public DataSourceRowComparer(IComparer baseComparer)
        {
            _baseComparer = baseComparer;
        }
        
        public int Compare(DataSourceRow x, DataSourceRow y)
        {
            return _baseComparer.Compare(x.Tag, y.Tag);
        }

        private IComparer _baseComparer;
    }
}
