/*
 * Shows an exception in an error dialog: the constructor builds the designed layout, then sets the
 * message, the system error icon, the title prefix and the exception handed to the viewer control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrideLor.UI.Exceptions
{
    internal partial class ExceptionViewerDialog :DevComponents.DotNetBar.Office2007Form
    {
        public ExceptionViewerDialog(Exception exception)
            : this(exception, null)
        {
        }

        public ExceptionViewerDialog(Exception exception, string message)
        {
            InitializeComponent();
            // A null or empty message keeps the designer's default text.
            if (!string.IsNullOrEmpty(message))
                lblMessage.Text = message;

            Image img = SystemIcons.Error.ToBitmap();
            picError.Width = img.Width;
            picError.Height = img.Height;
            picError.Image = img;
            lblMessage.Height = picError.Height;

            this.Text = string.IsNullOrEmpty(Utils.ApplicationName) ? this.Text : Utils.ApplicationName + " - " + this.Text;
            exceptionViewer.Exception = exception; 
        }
    }
}
