/*
 * Edits one object through reflection: each data-binding control names a property, setting
 * BoundObject loads those property values into the controls, and ApplyFormValuesToBoundObject
 * writes the converted control values back. Every control edit re-runs UpdateValidity and raises
 * FormChanged. UpdateValidity enables the OK button only when every control is valid and, in
 * Update mode, only when CheckIfSomethingChanged finds a difference, which it also records in the
 * BoundObjectLog. The OK and Cancel buttons are supplied from outside, and their handlers apply or
 * discard the edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using BrideLor.UI.Forms;
using DevComponents.DotNetBar;
using BrideLor.UI.TypeConverters;

namespace BrideLor.UI.Controls
{
    public class ObjectViewerBase : UserControl
    {
        /// <summary>
        /// Receives the object that ApplyFormValuesToBoundObject has just written to.
        /// </summary>
        public delegate void BoundObjectModifiedEventHandler(object obj);
        private IContainer components = null;

        /// <summary>
        /// Property lookups in CheckIfSomethingChanged and ApplyFormValuesToBoundObject use this
        /// type, while ApplyBoundObjectValuesToForm uses the bound object's runtime type.
        /// </summary>
        private Type _boundObjectType = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The ControlAdded handler wired here gives each directly added binding control the
        /// current BoundObjectType.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ObjectViewerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(0, 10);
            this.BackColor = System.Drawing.Color.White;
            this.Name = "ObjectViewerBase";
            this.Size = new System.Drawing.Size(256, 208);
            this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.ObjectViewerBase_ControlAdded);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Create makes the log action Insert and enables OK on validity alone; Update makes it
        /// Update and also requires a detected change; None makes it None and enables OK like
        /// Create.
        /// </summary>
        public enum DialogModes { 
            Create, 
            Update,
            None
        }
        /// <summary>
        /// Raised after the form values have been written, both from the OK click and when the user
        /// accepts the apply prompt while BoundObject is being replaced.
        /// </summary>
        public event EventHandler BtnOkClicked;
        public event EventHandler BtnCancelClicked;
        /// <summary>
        /// Raised after each control value change, once UpdateValidity has run.
        /// </summary>
        public event EventHandler FormChanged;
        /// <summary>
        /// Raised when BoundObject is set, after the new log exists but before the controls are
        /// refilled.
        /// </summary>
        public event EventHandler BoundObjectChanged;

        public event BoundObjectModifiedEventHandler BoundObjectModified;

        #region Fields

        /// <summary>
        /// When true, CheckIfSomethingChanged reports a change without comparing anything, so
        /// Update mode enables OK on validity alone and the log stays empty.
        /// </summary>
        private bool _forceEnableOk = false;

        /// <summary>
        /// Replaced each time BoundObject is set; this first log has no object and no action.
        /// </summary>
        private BoundObjectLog _log = new BoundObjectLog(null, BoundObjectLog.Actions.None);
        private DialogModes _dialogMode = DialogModes.Update;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;

        #endregion

        public ObjectViewerBase()
        {
            InitializeComponent();
        }

        #region Public Properties

        public DialogModes DialogMode
        {
            get { return _dialogMode; }
            set
            {
                _dialogMode = value;
                UpdateValidity();
            }
        }

        /// <summary>
        /// Reports true when no OK button has been assigned.
        /// </summary>
        public bool IsOkEnabled
        {
            get
            {
                return (btn_Ok != null) ? btn_Ok.Enabled : true;
            }
        }

        public BoundObjectLog Log
        {
            get
            {
                return _log;
            }
        }

        public bool ForceEnableOk
        {
            get
            {
                return _forceEnableOk;
            }
            set
            {
                _forceEnableOk = value;
                UpdateValidity();
            }
        }

        /// <summary>
        /// The old button's handler is removed before the new one is added, so assigning the same
        /// button twice still leaves one subscription.
        /// </summary>
        public ButtonX ButtonOk
        {
            get
            {
                return btn_Ok;
            }
            set
            {
                if (btn_Ok != null)
                    btn_Ok.Click -= btn_Ok_Click;
                btn_Ok = value;
                if (btn_Ok != null)
                    btn_Ok.Click += btn_Ok_Click;
            }
        }

        void btn_Ok_Click(object sender, EventArgs e)
        {
            // Values are written to the object, then BtnOkClicked subscribers read the log of the
            // changes. UpdateValidity then compares against the new object state, which clears the
            // log, so in Update mode OK is disabled again until a further edit.
            ApplyFormValuesToBoundObject();
            if (BtnOkClicked != null)
                BtnOkClicked(this, new EventArgs());
            UpdateValidity();
        }

        public ButtonX ButtonCancel
        {
            get
            {
                return btn_Cancel;
            }
            set
            {
                if (btn_Cancel != null)
                    btn_Cancel.Click -= btn_Cancel_Click;
                btn_Cancel = value;
                if (btn_Cancel != null)
                    btn_Cancel.Click += btn_Cancel_Click;
            }
        }

        /// <summary>
        /// Reloads the object's current values into the controls; the object itself is not touched.
        /// </summary>
        void btn_Cancel_Click(object sender, EventArgs e)
        {
            ApplyBoundObjectValuesToForm();
            if (BtnCancelClicked != null)
            {
                BtnCancelClicked(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reads and writes the static TypeToString.AssemblyName, so setting it on one viewer
        /// changes it for every other user of that type.
        /// </summary>
        [Browsable(true)]
        public string AssemblyName
        {
            get
            {
                return TypeToString.AssemblyName;
            }
            set
            {
                TypeToString.AssemblyName = value;
            }
        }
        #endregion

        /// <summary>
        /// Tab order is computed from control positions before validity is first evaluated; labels
        /// are skipped when the error providers are set to never blink.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            computeTabIndices();
            foreach (IDataBindingControl ctrl in DataBindingControls)
            {
                if (!(ctrl is LabelGh) && ctrl.ErrorProvider != null)
                {
                    ctrl.ErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                }
            }
            UpdateValidity();
        }

        #region Public methods and properties
        /// <summary>
        /// A top-level LabelGh is excluded, but a label nested in a container still comes back from
        /// getPridevelControls, which is why callers check for LabelGh again. Unlike
        /// PridevelControls, a top-level binding control is also searched for binding children.
        /// </summary>
        public List<IDataBindingControl> DataBindingControls
        {
            get
            {
                List<IDataBindingControl> axControls = new List<IDataBindingControl>();
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is IDataBindingControl && !(ctrl is LabelGh))
                    {
                        axControls.Add(ctrl as IDataBindingControl);
                    }
                    axControls.AddRange(getPridevelControls(ctrl));
                }

                return axControls;
            }
        }
        public List<IDataBindingControl> PridevelControls
        {
            get
            {
                List<IDataBindingControl> axControls = new List<IDataBindingControl>();
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is IDataBindingControl)
                    {
                        axControls.Add(ctrl as IDataBindingControl);
                    }
                    else
                    {
                        axControls.AddRange(getPridevelControls(ctrl));
                    }
                }
                return axControls;
            }
        }
        /// <summary>
        /// Each branch is searched only down to the first binding control on it; that control's own
        /// children are not visited.
        /// </summary>
        private IEnumerable<IDataBindingControl> getPridevelControls(Control control)
        {
            List<IDataBindingControl> axControls = new List<IDataBindingControl>();
            foreach (Control ctrl in control.Controls)
            {
                if (ctrl is IDataBindingControl)
                {
                    axControls.Add(ctrl as IDataBindingControl);
                }
                else
                {
                    axControls.AddRange(getPridevelControls(ctrl));
                }
            }
            return axControls;
        }
        public virtual void pridevelCtrl_ValueChanged(object sender, EventArgs e)
        {
            UpdateValidity();
            if (FormChanged != null)
                FormChanged(this, new EventArgs());

        }
        /// <summary>
        /// With no bound object, OK is always disabled. In Update mode, CheckIfSomethingChanged
        /// also rebuilds the change log as a side effect.
        /// </summary>
        public void UpdateValidity()
        {
            if (_object == null)
            {
                if (btn_Ok != null)
                    btn_Ok.Enabled = false;
            }
            else
            {
                bool valid = true;
                foreach (IDataBindingControl ctrl in DataBindingControls)
                {
                    // IsValid is read before the running result, so it is evaluated for every
                    // control even after one has failed.
                    valid = ctrl.IsValid && valid;
                }
                if (btn_Ok != null)
                {
                    if (DialogMode == DialogModes.Update)
                        btn_Ok.Enabled = valid && CheckIfSomethingChanged();
                    else
                        btn_Ok.Enabled = valid;
                }
            }
        }


        /// <summary>
        /// Compares string forms through Convert.ToString, so an int 5 on the object and a
        /// converted control value of 5 count as equal. A null and an empty string also match,
        /// because Convert.ToString returns an empty string for a null object.
        /// </summary>
        public bool CheckIfSomethingChanged()
        {
            bool somethingChanged = false;
            // The log is cleared before either early return, so with ForceEnableOk or with no
            // object the log ends up empty.
            _log.ClearPropertiesLogs();
            if (ForceEnableOk == true)
            {
                return true;
            }
            if (BoundObjectType == null || _object == null)
                return false;


            foreach (IDataBindingControl ctrl in DataBindingControls)
            {
                if (ctrl is LabelGh)
                    continue;
                string ctrlProperty = ctrl.BoundProperty;
                // The lookup uses BoundObjectType rather than the object's runtime type, so a
                // property that exists only on a subclass is never compared; unknown names are
                // skipped.
                PropertyInfo obj_property = BoundObjectType.GetProperty(ctrlProperty);
                if (obj_property != null)
                {
                    object obj_val = obj_property.GetValue(_object, null);
                    object ctrl_val = FormBase.valeurPourPropriete(ctrl, obj_property);
                    if (Convert.ToString(ctrl_val) != Convert.ToString(obj_val))
                    {
                        somethingChanged = true;
                        // Each entry holds the property name, the control's display name, the old
                        // value and the new value, all as strings.
                        _log.AddPropertyLog(obj_property.Name, ctrl.DisplayName, Convert.ToString(obj_val), Convert.ToString(ctrl_val));
                    }
                }
            }
            return somethingChanged;
        }
        #endregion

        /// <summary>
        /// Orders every nested control by Y and then by X and numbers them from zero. For example,
        /// controls at (10,5), (0,20) and (30,5) get 0, 2 and 1. Location is relative to each
        /// control's parent, so nested controls are ranked by their own coordinates.
        /// </summary>
        private void computeTabIndices()
        {
            List<Control> list = getAllControls();
            list.Sort(compare);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].TabIndex = i;
            }
        }

        private List<Control> getAllControls()
        {
            List<Control> lis = new List<Control>();
            foreach(Control c in this.Controls)
            {
            lis.AddRange(getAllControls(c));
            }
            return lis;
        }
        /// <summary>
        /// Adds the parent before its descendants, giving a depth-first list.
        /// </summary>
        private List<Control> getAllControls(Control parent)
        {
            List<Control> lis = new List<Control>();
            lis.Add(parent);
            foreach (Control c in parent.Controls)
            {
                lis.AddRange(getAllControls(c));
            }
            return lis;
        }
        private int compare(Control a, Control b)
        {
            if (a.Location.Y < b.Location.Y)
                return -1;
            else if (a.Location.Y > b.Location.Y)
                return 1;
            else return a.Location.X.CompareTo(b.Location.X);
        }

        /// <summary>
        /// Only controls whose BoundType differs are touched. Their BoundProperty is kept when
        /// either type is null or when the old type derives from the new one. For example, going
        /// from Derived to Base keeps the property, while going from Base to Derived clears it.
        /// Labels are included because PridevelControls keeps them.
        /// </summary>
        private void updateBoundType()
        {
            foreach (IDataBindingControl ctrl in PridevelControls)
            {
                if(ctrl.BoundType != BoundObjectType)
                {
                    if (BoundObjectType != null && ctrl.BoundType!=null && !ctrl.BoundType.IsSubclassOf(BoundObjectType))
                        ctrl.BoundProperty = string.Empty;
                    ctrl.BoundType = BoundObjectType;
                }
                
            }
        }

        [TypeConverter(typeof(TypeToString))]
        public Type BoundObjectType
        {
            get
            {
                return _boundObjectType;
            }
            // Setting the type, including from the designer, re-targets the binding controls that
            // are already present.
            set
            {
                _boundObjectType = value;
                updateBoundType();
            }
        }



        /// <summary>
        /// Only fires for this control's own Controls collection; binding controls added inside a
        /// nested container are updated by updateBoundType instead.
        /// </summary>
        private void ObjectViewerBase_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is IDataBindingControl)
            {
                IDataBindingControl ctrl = e.Control as IDataBindingControl;
                ctrl.BoundType = BoundObjectType;
                
            }
        }
        private object _object;

        public virtual object BoundObject
        {
            get
            {
                return _object;
            }
            set
            {
                // Re-assigning the same object skips the prompt. For a different object with
                // pending changes, OK applies them to the old object and raises BtnOkClicked,
                // while Cancel drops them. With ForceEnableOk set, the prompt always appears.
                if (_object != null && _object!=value)
                {
                    if (CheckIfSomethingChanged())
                    {
                        if (MessageBoxGh.Show("Voulez-vous appliquer les modifications ?", MessageBoxGh.DialogTypes.Question, MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        {
                            ApplyFormValuesToBoundObject();
                            if (BtnOkClicked != null)
                                BtnOkClicked(this, new EventArgs());
                        }
                    }
                }
                _object = value;
                // The action comes from DialogMode at the moment of binding, so DialogMode must be
                // set before BoundObject for the log to carry the right action.
                BoundObjectLog.Actions action = BoundObjectLog.Actions.None;
                switch (DialogMode)
                {
                    case DialogModes.Create:
                        action = BoundObjectLog.Actions.Insert;
                        break;
                    case DialogModes.Update:
                        action = BoundObjectLog.Actions.Update;
                        break;
                    case DialogModes.None:
                        action = BoundObjectLog.Actions.None;
                        break;
                }

                _log = new BoundObjectLog(_object, action);
                if (BoundObjectChanged != null)
                    BoundObjectChanged(this, new EventArgs());
                // Handlers are detached while values are loaded, so refilling the controls does
                // not raise FormChanged or re-check validity once per control.
                foreach (IDataBindingControl ctrl in DataBindingControls)
                {
                    if (!(ctrl is LabelGh))
                    {
                        ctrl.ValueChanged -= pridevelCtrl_ValueChanged;
                    }
                }
                ApplyBoundObjectValuesToForm();

                // Because the handler was removed first, and removing an absent handler does
                // nothing, each control ends up with exactly one subscription however often
                // BoundObject is set.
                foreach (IDataBindingControl ctrl in DataBindingControls)
                {
                    if (!(ctrl is LabelGh))
                    {
                        ctrl.ValueChanged += pridevelCtrl_ValueChanged;
                    }
                }
                UpdateValidity();
            }
        }

        /// <summary>
        /// Labels are included so they display values too. A control gets null when it has no
        /// property name, when the name does not exist on the object's runtime type, or when no
        /// object is bound.
        /// </summary>
        public void ApplyBoundObjectValuesToForm()
        {
            foreach (IDataBindingControl ctrl in PridevelControls)
            {
                string ctrlProperty = ctrl.BoundProperty;
                if (string.IsNullOrEmpty(ctrlProperty))
                {
                    ctrl.Value = null;
                    continue;
                }
                if (_object != null)
                {
                    PropertyInfo obj_property = _object.GetType().GetProperty(ctrlProperty);
                    if (obj_property != null)
                    {
                        object obj_val = obj_property.GetValue(_object, null);
                        ctrl.Value = obj_val;
                    }
                    else
                    {
                        ctrl.Value = null;
                    }
                }
                else
                {
                    ctrl.Value = null;
                }
            }
        }

        /// <summary>
        /// Does nothing without an object. Each non-label control's value is converted by
        /// FormBase.valeurPourPropriete and set in PridevelControls order, and BoundObjectModified
        /// fires once after all properties have been set.
        /// </summary>
        public void ApplyFormValuesToBoundObject()
        {
            if (_object == null)
                return;
            foreach (IDataBindingControl ctrl in PridevelControls)
            {
                if (ctrl is LabelGh)
                    continue;
                string ctrlProperty = ctrl.BoundProperty;

                PropertyInfo obj_property = BoundObjectType.GetProperty(ctrlProperty);
                if (obj_property != null)
                {
                    obj_property.SetValue(_object, FormBase.valeurPourPropriete(ctrl, obj_property), null);
                }
            }
            if(BoundObjectModified!=null)
                BoundObjectModified(_object);
        }
    }
}
