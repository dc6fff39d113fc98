/*
 * A DefaultGroup that also carries a double total through Sum. Nothing here computes the total, so
 * callers must set it.
 */
using System.Windows.Forms;

namespace BrideLor.UI.GroupGrid.Sorting
{
    class SumGroup : DefaultGroup
    {
        private double _sum;
        public SumGroup() : base()
        {
        }

        public SumGroup(DataGridViewColumn column)
            : base(column)
        {
        }

        public double Sum
        {
            get
            {
                return _sum;
            }
            set
            {
                _sum = value;
            }
        }
    }
}
