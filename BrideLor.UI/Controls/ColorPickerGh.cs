/*
 * Adapts the DotNetBar colour picker button to the IDataBindingControl contract used by the object
 * viewers. The selected colour is exposed as Value, and the picker's own SelectedColorChanged is
 * re-raised as ValueChanged. A static constructor hooks DotNetBar's process-wide localization
 * event, which supplies French labels for the colour picker and its dialog, and fixed uppercase
 * labels for the MDI system menu. Setting BoundType or BoundProperty calls resetProperties, which
 * hands the control to a PropertyAttributesManager once both are set. The remaining metadata
 * properties are plain stored fields, and the ErrorProvider is created with each instance and
 * disposed with it.
 */
using System;
using DevComponents.DotNetBar;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.Editors;
using System.Drawing;
using System.Drawing.Design;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Keyboard;
using DevComponents.DotNetBar.Rendering;
using DevComponents.DotNetBar.TreeGX;
using DevComponents.Editors.ColorPicker;
using DevComponents.Editors.ComboTree;

namespace BrideLor.UI.Controls
{
    /// <summary>
    /// Colour button usable as a bound control. It always reports valid, and its Value is a Color.
    /// </summary>
    public class ColorPickerGh : ColorPickerButton, IDataBindingControl
    {
        #region delegates and events
        /// <summary>
        /// Raised with this control as sender each time the base picker raises
        /// SelectedColorChanged. It stays null until a subscriber attaches, which the forwarding
        /// method checks before invoking.
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion
        /// <summary>
        /// Registered once per AppDomain, on first use of the type. From then on it answers these
        /// keys for every DotNetBar control in the process, not only this picker.
        /// </summary>
        static ColorPickerGh()
        {
            // The handler is static, so the subscription holds no reference to any picker instance
            // and is never removed.
            DevComponents.DotNetBar.LocalizationKeys.LocalizeString += new DotNetBarManager.LocalizeStringEventHandler(LocalizationKeys_LocalizeString);
        }
        private static void LocalizationKeys_LocalizeString(object sender, LocalizeEventArgs e)
        {
            // A string switch matches keys exactly and case-sensitively. Any key not listed falls
            // through with Handled left unset, so DotNetBar supplies its own text for it.
            switch (e.Key)
            {
                case "colorpicker_themecolorslabel":
                    // Handled must be set, or DotNetBar falls back to its default text.
                    e.Handled = true;
                    e.LocalizedValue = "Couleurs du thème";
                    break;
                case "colorpicker_standardcolorslabel":
                    e.Handled = true;
                    e.LocalizedValue = "Couleurs standard";
                    break;
                case "colorpicker_morecolors":
                    e.Handled = true;
                    e.LocalizedValue = "Plus de couleurs...";
                    break;
                // The MDI system menu entries get fixed uppercase English words rather than French
                // text.
                case "mdisysmenu_restore":
                    e.Handled = true;
                    e.LocalizedValue = "RESTORE";
                    break;
                case "mdisysmenu_move":
                    e.Handled = true;
                    e.LocalizedValue = "MOVE";
                    break;
                case "mdisysmenu_size":
                    e.Handled = true;
                    e.LocalizedValue = "SIZE";
                    break;
                case "mdisysmenu_minimize":
                    e.Handled = true;
                    e.LocalizedValue = "MINIMIZE";
                    break;
                case "mdisysmenu_maximize":
                    e.Handled = true;
                    e.LocalizedValue = "MAXIMIZE";
                    break;
                case "mdisysmenu_close":
                    e.Handled = true;
                    e.LocalizedValue = "CLOSE";
                    break;
                case "mdisysmenu_next":
                    e.Handled = true;
                    e.LocalizedValue = "NEXT";
                    break;
                case "mdisysmenu_okbutton":
                    e.Handled = true;
                    e.LocalizedValue = "OK";
                    break;
                case "colorpickerdialog_newcolorlabel":
                    e.Handled = true;
                    e.LocalizedValue = "Sél.";
                    break;
                case "colorpickerdialog_currentcolorlabel":
                    e.Handled = true;
                    e.LocalizedValue = "Actuel";
                    break;
                // Same text as the drop-down's colorpicker_standardcolorslabel, so the picker and
                // its dialog read alike.
                case "colorpickerdialog_standardcolorslabel":
                    e.Handled = true;
                    e.LocalizedValue = "Couleurs standard";
                    break;
                case "colorpickerdialog_customcolorslabel":
                    e.Handled = true;
                    e.LocalizedValue = "Couleurs personnalisées";
                    break;
                case "colorpickerdialog_greenlabel":
                    e.Handled = true;
                    e.LocalizedValue = "Vert";
                    break;
                case "colorpickerdialog_bluelabel":
                    e.Handled = true;
                    e.LocalizedValue = "Bleu";
                    break;
                case "colorpickerdialog_redlabel":
                    e.Handled = true;
                    e.LocalizedValue = "Rouge";
                    break;
                case "colorpickerdialog_tabstandard":
                    e.Handled = true;
                    e.LocalizedValue = "Standard";
                    break;
                case "colorpickerdialog_tabcustom":
                    e.Handled = true;
                    e.LocalizedValue = "Personnalisé";
                    break;
                case "colorpickerdialog_caption":
                    e.Handled = true;
                    e.LocalizedValue = "Choisir une couleur";
                    break;
                case "colorpickerdialog_colormodellabel":
                    e.Handled = true;
                    e.LocalizedValue = "Type";
                    break;
                case "colorpickerdialog_rgblabel":
                    e.Handled = true;
                    e.LocalizedValue = "Couleur RVB";
                    break;
                case "colorpickerdialog_okbutton":
                    e.Handled = true;
                    e.LocalizedValue = "OK";
                    break;
                case "colorpickerdialog_cancelbutton":
                    e.Handled = true;
                    e.LocalizedValue = "Annuler";
                    break;
            }
        }
        #region Constructors

        #region ColorPickerGh()
        public ColorPickerGh()
        {
            // Wires the change and resize handlers. Without this call, ValueChanged would never be
            // raised.
            InitializeComponent();
        }
        #endregion

        #region ColorPickerGh(IContainer)
        public ColorPickerGh(IContainer container)
        {
            // The container is dereferenced before anything else, so passing null throws here.
            // Once added, the container disposes this control when the container itself is
            // disposed.
            container.Add(this);
            InitializeComponent();

        }
        #endregion
        private IContainer components = null;
        #region InitializeComponent()
        /// <summary>
        /// Called once per constructor, so each handler is attached exactly once per instance.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.SelectedColorChanged += new EventHandler(ColorPickerGh_SelectedColorChanged);
            this.Resize += new EventHandler(ColorPickerGh_Resize);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The ErrorProvider is released only on the disposing path. On the finalizer path,
            // managed objects are left to their own finalization.
            if (disposing) _errorProvider.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #region IDataBindingControl Members
        private Type _boundType;
        public Type BoundType
        {
            get
            {
                return _boundType;
            }
            set
            {
                _boundType = value;
                // Re-runs even when the same type is assigned again, so attribute-driven settings
                // are reapplied on every assignment.
                resetProperties();
            }
        }
        private string _boundProperty;
        public string BoundProperty
        {
            get
            {
                return _boundProperty;
            }
            set
            {
                _boundProperty = value;
                resetProperties();
            }
        }
        /// <summary>
        /// Being constant, this never keeps the viewer's OK button disabled on this control's
        /// account. Mandatory is stored but not consulted here.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }
        public object Value
        {
            get
            {
                // Returns a boxed Color, never null. An empty selection reads back as Color.Empty.
                return this.SelectedColor;
            }
            set
            {
                // Anything that is not a Color, including null, clears the selection to
                // Color.Empty.
                this.SelectedColor = value is Color ? (Color)value : Color.Empty;
            }
        }
        private string _displayName;
        public string DisplayName
        {
            get => this._displayName;
            set => this._displayName = value;
        }

        private string _description;
        public string Description
        {
            get => this._description;
            set => this._description = value;
        }

        private bool _mandatory;
        public bool Mandatory
        {
            get => this._mandatory;
            set => this._mandatory = value;
        }

        private bool _readOnly;
        public bool ReadOnly
        {
            get => this._readOnly;
            set => this._readOnly = value;
        }

        private PropertyLabel _label;
        public PropertyLabel PropertyLabel
        {
            get => this._label;
            set => this._label = value;
        }
        /// <summary>
        /// Built by the field initializer before any constructor body runs, so every instance has
        /// one. It is exposed read-only, so callers can configure it but not replace it.
        /// </summary>
        private ErrorProvider _errorProvider = new ErrorProvider();
        public ErrorProvider ErrorProvider
        {
            get
            {
                return _errorProvider;
            }
        }
        #region resetProperties
        /// <summary>
        /// Attribute-driven settings are applied only once both the type and the property name are
        /// known. This runs again on each change of either.
        /// </summary>
        public void resetProperties()
        {
            // The early return makes the order of assignment irrelevant. For example, setting
            // BoundType first returns here because BoundProperty is still empty. Setting a
            // property name afterwards passes the check and applies the settings. Clearing either
            // value later simply stops further application.
            if (string.IsNullOrEmpty(BoundProperty) || BoundType == null)
                return;
            // A new manager is built on each call, and nothing is cached between calls.
            PropertyAttributesManager mgr = new PropertyAttributesManager(this);
            mgr.SetProperties();
        }
        #endregion
        #endregion

     
        #region events transfert
        /// <summary>
        /// Forwards the base picker's change event as the IDataBindingControl ValueChanged that the
        /// viewer listens to.
        /// </summary>
        void ColorPickerGh_SelectedColorChanged(object sender, EventArgs e)
        {
            // Without subscribers, forwarding does nothing. The sender is replaced by this
            // control, and the original event args are passed through unchanged.
            if (ValueChanged != null)
                ValueChanged(this, e);
        }
        protected override void OnSelectedColorChanged(EventArgs e)
        {
            base.OnSelectedColorChanged(e);
            
        }
     
        private void ColorPickerGh_Resize(object sender, EventArgs e)
        {
        }
        #endregion


    }
}
