using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Data;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;

namespace BrideLor.UI.Controls
{
    /// <summary>
    /// Drop-down list with a clear button drawn inside its right edge; the button is hidden while
    /// the field is mandatory, so a required field can never be cleared from the UI.
    /// </summary>
    public class ComboBoxGh : DevComponents.DotNetBar.Controls.ComboBoxEx, IDataBindingControl
    {
        private DevComponents.DotNetBar.ButtonX btnDel = null;
        private Control _parentResize = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Extra validation hook: return false to fail, and put the reason in message; the message
        /// is appended to the error text whatever the result.
        /// </summary>
        public delegate bool additionalCheckDelegate(out string message);

        #region IDataBindingComponent members
        /// <summary>
        /// Typed BoundType : remplacer Bound Component lorsqu'on veut spécifier le type des objets affichés dans la liste.
        /// Utile lorsque l'on a pas besoin d'associer la source de donnée à un objet, en live
        /// </summary>
        private System.Type _boundType = null;
        public Type BoundType
        {
            get { return _boundType; }
            set
            {
                _boundType = value;
                // Changing the bound type reloads labels and bindings; resetProperties does
                // nothing until both BoundType and BoundProperty are set.
                resetProperties();
            }
        }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public ComboBoxGh()
        {
            InitializeComponent();
            this.InitializeButtonDelete();
        }

        /// <summary>
        /// needed for designer support
        /// <param name="container"></param>
        /// </summary>
        public ComboBoxGh(IContainer container)
        {

            // Registering with the container lets the designer dispose the control together with
            // its form.
            container.Add(this);
            InitializeComponent();
            this.InitializeButtonDelete();
        }

        /// <summary>
        /// Dessin du bouton pour effacer un item
        /// </summary>
        private void InitializeButtonDelete()
        {
            this.btnDel = new DevComponents.DotNetBar.ButtonX();
            this.Resize += new EventHandler(ComboBoxGh_Resize);
            this.btnDel.Click += new EventHandler(btnDel_Click);
            // 
            // btnDel
            // 
            
            this.btnDel.Shape = new RectangleButtonShapeDescriptor();
            this.btnDel.FocusCuesEnabled = false;
            this.btnDel.Image = global::BrideLor.UI.Properties.Resources.smallDelete;
            // btnDel is created here before Mandatory can be set from outside, so it starts
            // visible unless _mandatory was already true.
            this.btnDel.Visible = !_mandatory;
            this.btnDel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;

            this.Controls.Add(btnDel);
            // Sizing relies on the current Height; with Height 20 the button is 16x16 placed at x
            // = Width - 34, left of the drop-down arrow.
            this.repositionBtnDelete();
        }
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The handler follows the control: it leaves the old parent and joins the new one.
            if (_parentResize != null)
                _parentResize.Resize -= new EventHandler(this.Parent_Resize);
            _parentResize = this.Parent;
            if (this.Parent != null)
            {
                this.Parent.Resize += new EventHandler(this.Parent_Resize);
            }
            this.repositionBtnDelete();
        }
        
        /// <summary>
        /// Handler sur le changement de taille du parent => repositionnement du bouton de suppresion
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Parent_Resize(object sender, EventArgs e)
        {
            repositionBtnDelete();
        }

        /// <summary>
        /// Dessin spécial des items
        /// </summary>
        /// <param name="e"></param>
        protected override void DrawComboItem(DrawItemEventArgs e)
        {
            base.DrawComboItem(e);
        }

        /// <summary>
        /// Dessin spécial des items si besoin de bouton
        /// </summary>
        /// <param name="e"></param>
        protected override void DrawObjectItem(DrawItemEventArgs e)
        {
            // Only the edit area is narrowed, and only while the button shows, so the selected
            // text is not painted under it; list items keep full width.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit && btnDel != null && btnDel.Visible)
            {
                // Width minus Height minus 1 reserves a square the size of the row height, e.g.
                // bounds 200x18 give a 181-pixel text area.
                Rectangle rect = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - e.Bounds.Height - 1, e.Bounds.Height);
                DrawItemEventArgs eNew = new DrawItemEventArgs(e.Graphics, e.Font, rect, e.Index, e.State);
                base.DrawObjectItem(eNew);
                return;
            }
            base.DrawObjectItem(e);
        }
        /// <summary>
        /// Evenement de clic sur le bouton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, EventArgs e)
        {
            // Clearing the selection raises SelectedIndexChanged, which fires ValueChanged.
            this.SelectedItem = null;
        }

        private void repositionBtnDelete()
        {
            btnDel.Size = new Size(this.Height - 4, this.Height - 4);
            // Left edge is one height for the arrow and one for the button, plus 6 pixels back for
            // the borders, placed 2 pixels from the top.
            btnDel.Location = new Point(this.Width - 2 * this.Height + 6, 2);
        }

        private void ComboBoxGh_Resize(object sender, EventArgs e)
        {
            repositionBtnDelete();
        }

        #region Validation et Gestion des erreurs
        /// <summary>
        /// returns true if the control is in a valid state    
        /// peut être redéfini en propriété virtuelle/
        /// </summary>
        public virtual bool IsValid { get { return checkValid(); } }

        /// <summary>
        /// Méthode de validation à appeler dans les classe dérivées si des conditions supplémentaires doivent être
        /// remplies
        /// custom validation procedure; if clients must add a custom condition (eg to check format, check uniqueness...),
        /// this procedure will be called by isValid
        /// </summary>
        /// <returns></returns>
        private bool checkValid()
        {
            // Without a data source, typed text counts as a value; with one, an item must be
            // selected. A non-mandatory field always passes this part.
            bool isValidMandatory = ((!this.Mandatory) || ((this.DataSource == null && this.Text.Length > 0) || (this.DataSource != null && this.SelectedItem != null)));
            updateErrorString(isValidMandatory);

            bool valid = true;
            //est ce que l'on ajoute aussi des checks
            if (this.AdditionnalChecks != null)
            {
                string additionnalMessage;
                valid = AdditionnalChecks(out additionnalMessage);

                // A newline is added only when the mandatory message is already there, so the
                // extra message never starts with a blank line.
                if (!String.IsNullOrEmpty(_errorString)) { _errorString += System.Environment.NewLine; }
                _errorString += additionnalMessage;
            }
            _errorProvider.SetError(this, _errorString);

            // Both checks must pass; the mandatory failure wins even when the additional check
            // succeeds.
            return isValidMandatory && valid;

        }


        /// <summary>
        /// Update _errorString for validation concerns
        /// </summary>
        /// <param name="isValidMandatory"></param>
        private void updateErrorString(bool isValidMandatory)
        {
            // Clears any previous error so a field that becomes valid loses its error icon.
            string mandatoryMessage = "Champ obligatoire non renseigné.";
            _errorString = string.Empty;
            if (!isValidMandatory) { _errorString = mandatoryMessage; }
            _errorProvider.SetError(this, _errorString);
        }

        /// <summary>
        /// perme différentes validation supplémentaires
        /// notamment pour des comboBox issus de la base de données
        /// </summary>
        public ComboBoxGh.additionalCheckDelegate AdditionnalChecks;


        #endregion

        #region property get/set
        private bool _mandatory = false;
        private string _errorString = string.Empty;

        private string _boundProperty = string.Empty;
        public virtual string BoundProperty
        {
            get { return _boundProperty; }
            set
            {
                _boundProperty = value;
                resetProperties();

            }
        }


        /// <summary>
        /// Set or get control properties and data-bindings
        /// cette méthode doit au moins faire appel à :
        /// PropertyAttributesManager manager = new PropertyAttributesManager(this);
        /// manager.SetProperties();
        /// </summary>
        public virtual void resetProperties()
        {
            // Without both a property name and a type there is nothing to read attributes from.
            if (string.IsNullOrEmpty(BoundProperty) || BoundType == null) return;

            //set libellé, texte infobulle, niveau d'erreur
            PropertyAttributesManager manager = new PropertyAttributesManager(this);
            manager.SetProperties();
        }
        #endregion

        #region Value
        public event EventHandler ValueChanged;
        private string _displayName;
        private string _description;
        private PropertyLabel _propertyLabel;
        private ErrorProvider _errorProvider = new ErrorProvider();
        //Value getter/setter
        public virtual object Value
        {
            get { return this.SelectedItem; }
            set
            {
                // Setting a selection at design time is skipped so the designer does not store
                // runtime values.
                if (!DesignMode)
                {
                    try
                    {
                        // A value not in the list or of the wrong type is ignored and the
                        // selection is left as it was.
                        this.SelectedItem = value;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// used for forms autogeneration
        /// </summary>
        public string DisplayName { get => _displayName; set => _displayName = value; }
        public string Description { get => _description; set => _description = value; }
        public bool Mandatory
        {
            get { return _mandatory; }
            set
            {
                _mandatory = value;
                // Mandatory fields hide the clear button so the user cannot empty them.
                this.btnDel.Visible = !_mandatory;
            }
        }
        public PropertyLabel PropertyLabel { get => _propertyLabel; set => _propertyLabel = value; }
        public ErrorProvider ErrorProvider { get { return _errorProvider; } }
        public bool ReadOnly { get {return !this.Enabled; } set { this.Enabled = !value; } }
        #endregion 

        private void ComboBoxGh_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxGh c = sender as ComboBoxGh;
            // Ignores events sent by any other combo box.
            if (this != c) { return; }
            if (ValueChanged != null) { ValueChanged(this, null); }
        }

        /// <summary>
        /// Événement pour adapter la largeur du DropDown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDropDown(EventArgs e)
        {
            //pour éviter le décalage du bouton dropdown
            //voir http://social.msdn.microsoft.com/Forums/en-US/winformsdesigner/thread/3aabaae5-32a3-482b-b5ea-3658f439f458/
            int maxWidth = base.DropDownWidth;
            Graphics g = this.CreateGraphics();
            // Widens the list to fit the longest displayed text; it never shrinks below the
            // current DropDownWidth.
            for (int i = 0; i < Items.Count; i++)
            {
                string displayItem;
                // Rows from a DataTable expose DisplayMember as a column, not as a property, so
                // they are read through the row.
                if(Items[i].GetType()== typeof(DataRowView))
                {
                    displayItem = ((DataRowView)Items[i]).Row[this.DisplayMember].ToString();
                }
                else
                {
                    PropertyInfo info = Items[i].GetType().GetProperty(this.DisplayMember);
                    if (info != null)
                    {
                        // A null display value measures as an empty text.
                        displayItem = Convert.ToString(info.GetValue(Items[i], null));
                    }
                    else
                    {
                        displayItem = Items[i].ToString();
                    }
                }
                SizeF f = g.MeasureString(displayItem, this.Font);
                if (f.Width > maxWidth) { maxWidth = (int)f.Width; }
            }
            g.Dispose();
            this.DropDownWidth = maxWidth;

            base.OnDropDown(e);
        }


        #region Composants internes
        private class RectangleButtonShapeDescriptor : DevComponents.DotNetBar.ShapeDescriptor
        {
            public override System.Drawing.Drawing2D.GraphicsPath GetShape(Rectangle bounds)
            {
                System.Drawing.Drawing2D.GraphicsPath plist = new System.Drawing.Drawing2D.GraphicsPath();
                plist.AddLines(new Point[] { 
				    new Point(bounds.Left, bounds.Top),
				    new Point(bounds.Right, bounds.Top),
				    new Point(bounds.Right, bounds.Bottom),
				    new Point(bounds.Left, bounds.Bottom),
				    new Point(bounds.Left, bounds.Top)
			    });

                return plist;
            }
            public override System.Drawing.Drawing2D.GraphicsPath GetInnerShape(Rectangle bounds, int borderSize)
            {
                System.Drawing.Drawing2D.GraphicsPath plist = new System.Drawing.Drawing2D.GraphicsPath();
                plist.AddLines(new Point[] { 
				    new Point(bounds.Left, bounds.Top),
				    new Point(bounds.Right , bounds.Top),
				    new Point(bounds.Right, bounds.Bottom),
				    new Point(bounds.Left, bounds.Bottom),
				    new Point(bounds.Left, bounds.Top)
			    });

                return plist;
            }
            public override bool CanDrawShape(Rectangle bounds)
            {
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing) _errorProvider.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectedIndexChanged += new EventHandler(ComboBoxGh_SelectedIndexChanged);
            
            this.ResumeLayout(false);
        }
    }
}
