/*
 * Shows an exception and its inner-exception chain as a tree, and copies the selected row's
 * second-column text into the text box below. Setting Exception rebuilds the tree through
 * addException and then selects the outermost Message row, which fires the selection handler.
 */
using System;
using System.Windows.Forms;
using DevComponents.AdvTree;
namespace BrideLor.UI.Exceptions
{
	public partial class ExceptionViewerCtrl : System.Windows.Forms.UserControl
    {
		private System.Exception _exception;
		#region "Constructor / Destructor"
        public ExceptionViewerCtrl() : base()
		{
			// Cet appel est requis par le Concepteur Windows Form.
            InitializeComponent();
			
		}
		
		//Remplace Dispose pour nettoyer la liste des composants.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion "Constructor / Destructor"
		
		
		#region "Properties"
		public System.Exception Exception
		{
			get
			{
				return _exception;
			}
			set
			{
				this._exception  = value;
				// The tree is cleared even when the new value is null, so assigning null empties
				// the viewer.
				advTree1.Nodes.Clear();
				if ((_exception != null))
				{
					this.addException(_exception, null);
				}
				if ((this.advTree1.Nodes.Count > 0))
				{
					this.advTree1.Nodes[0].ExpandAll();
					// Nodes[0].Nodes[0] is the Message row of the outermost exception. It always
					// exists because addException gives every exception node two children before
					// adding it.
					this.advTree1.SelectedNode = this.advTree1.Nodes[0].Nodes[0];
					
				}
			}
		}
		#endregion
		
		#region "Method"
		/// <summary>
		/// Adds one node per exception, titled with its runtime type name, with Message and
		/// StackTrace child rows. It then recurses so that each inner exception nests under the
		/// exception that wrapped it.
		/// </summary>
		private void addException(Exception ex, Node parentNode)
		{
			Node node = new Node();
			node.Cells.Add(new DevComponents.AdvTree.Cell());
			node.Cells[0].Text = ex.GetType().Name;
			
			Node subNodeMessage = new Node();
			subNodeMessage.Cells.Add(new DevComponents.AdvTree.Cell());
			subNodeMessage.Cells[0].Text = "Message";
			subNodeMessage.Cells[1].Text = ex.Message;
			
			Node subNodeStackTrace = new Node();
			subNodeStackTrace.Cells.Add(new DevComponents.AdvTree.Cell());
			subNodeStackTrace.Cells[0].Text = "StackTrace";
			// StackTrace is null for an exception that was never thrown, so an empty string is
			// shown instead.
			subNodeStackTrace.Cells[1].Text = ex.StackTrace ?? string.Empty;

			//Add subnode message and stacktrace to node
			node.Nodes.Add(subNodeMessage);
			node.Nodes.Add(subNodeStackTrace);
			
			if ((parentNode == null))
			{
				this.advTree1.Nodes.Add(node);
			}
			else
			{
				parentNode.Nodes.Add(node);
			}
			
			if ((ex.InnerException != null))
			{
				//Add inner Exception to node
				this.addException(ex.InnerException, node);
			}
		}
		#endregion
		
		#region "Events"
        private void advTree1_SelectedIndexChanged(object sender, EventArgs e)
        {
			//By default set empty text
            txtContent.Text = string.Empty;
			
			//Set value of selected nodes
			if ((this.advTree1.SelectedNode != null))
			{
				this.txtContent.Text =this.advTree1.SelectedNode.Cells[1].Text;
			}
		}
		#endregion
	}
}
