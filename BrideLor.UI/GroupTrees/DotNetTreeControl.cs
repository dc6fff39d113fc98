/*
 * Tree control whose painting can be switched off through SuspendPainting; RefreshItems and
 * Refresh only call the base versions.
 */
using DevComponents.AdvTree;

namespace BrideLor.UI.GroupTrees
{
    public class DotNetTreeControl : DevComponents.AdvTree.AdvTree
    {
        private bool _suspendPainting = false;
        public bool SuspendPainting
        {
            get { return this._suspendPainting; }
            set
            {
                this._suspendPainting = value;
            }
        }

        public override void RefreshItems()
        {
            base.RefreshItems();
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // While SuspendPainting is true, paint requests draw nothing at all.
            if (this._suspendPainting)
            {
                return;
            }
            // Any exception raised by the base painting is caught and dropped, so that paint pass
            // ends without it.
            try
            {
                base.OnPaint(e);
            }
            catch
            {
            }

        }

        public override void Refresh()
        {
            base.Refresh();
        }

    }
}
