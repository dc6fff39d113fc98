using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using BrideLor.UI.Controls;
using BrideLor.UI.TypeConverters;

namespace BrideLor.UI.Forms
{
    public partial class FormBase : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Create and Update set the window icon and the log action, and Update also requires a
        /// change before OK is enabled. None hides the icon and logs no action.
        /// </summary>
        public enum DialogModes { Create, Update, None };

        /// <summary>
        /// Update is the default, so a form built with the parameterless constructor behaves as an
        /// edit dialog until DialogMode is set.
        /// </summary>
        private DialogModes _dialogMode = DialogModes.Update;

        private bool _forceEnableOk = false;

        /// <summary>
        /// This placeholder log stands until BoundObject is assigned, so CheckIfSomethingChanged
        /// can clear and fill it before any object is bound.
        /// </summary>
        private BoundObjectLog _log = new BoundObjectLog(null, BoundObjectLog.Actions.None);

        // Gestion de l'évènement : fin affectation objet à l'interface
        public event EventHandler BoundObjectChanged;

        /// <summary>
        /// Constructeur par défaut, pour le designer
        /// </summary>
        public FormBase()
        {
            InitializeComponent();
            setIcone();
        }

        /// <summary>
        /// Constructeur avec mode d'ouverture
        /// </summary>
        public FormBase(DialogModes mode)
            : this()
        {
            // The setter already refreshes the OK state and the icon, so the setIcone call below
            // only repeats that work.
            this.DialogMode = mode;
            setIcone();
        }

        /// <summary>
        /// Retourne si le bouton Ok est accessible ou pas
        /// </summary>
        public bool IsOkEnabled
        {
            get
            {
                return btn_Ok.Enabled;
            }
        }

        /// <summary>
        /// Retourne ou affecte le nom de l'assembly contenant les types du projet
        /// </summary>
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

        /// <summary>
        /// Tab order is computed on load rather than in the constructor, so controls that derived
        /// forms add after InitializeComponent are included.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Ordonnance les tab des controles
            computeTabIndices();
        }

        /// <summary>
        /// Mode d'ouverture de la fenetre en contextes Création, Modification ou Lecture seule
        /// </summary>
        public DialogModes DialogMode
        {
            get { return _dialogMode; }
            set
            {
                _dialogMode = value;

                // Activation du bouton Ok suivant le mode d'ouverture du formulaire
                UpdateValidity();
                setIcone();
            }
        }

        /// <summary>
        /// Utilisé dans le cas où on veut RETOURNER vers son contexte d'appel sans prendre en compte si les données ont changé
        /// <para>S'utilise généralement dans le cas où le code applicatif souhaite le faire en prenant en compte les différences upper/lowwer case ou des formattages</para>
        /// </summary>
        public bool ForceEnableOk
        {
            get
            {
                return _forceEnableOk;
            }
            set
            {
                _forceEnableOk = value;
                // The OK state is recomputed immediately, so setting the flag after load takes
                // effect without waiting for a value change.
                UpdateValidity();
            }
        }

        /// <summary>
        /// Contient les logs des changements sur l'objet lié au formulaire
        /// </summary>
        public BoundObjectLog Log
        {
            get
            {
                return _log;
            }
        }

        #region Icone

        /// <summary>
        /// Positionne les icones de la fenetre suivant son mode (Création ou Lecture)
        /// </summary>
        private void setIcone()
        {
            switch (_dialogMode)
            {
                case DialogModes.Create:
                    this.Icon = BrideLor.UI.Properties.Resources.NewIco;
                    this.ShowIcon = true;
                    break;

                case DialogModes.Update:
                    this.Icon = BrideLor.UI.Properties.Resources.MajIco;
                    this.ShowIcon = true;
                    break;

                default:
                    this.Icon = null;
                    this.ShowIcon = false;
                    break;
            }
        }

        #endregion

        #region controles

        /// <summary>
        /// Méthode à appeler lorsqu'un contrôle métier a été modifié par l'utilisateur
        /// </summary>
        public virtual void pridevelCtrl_ValueChanged(object sender, EventArgs e)
        {
            // This method is public and virtual so that derived forms can add their own checks. An
            // override should still call UpdateValidity, or the OK button stops following the
            // entries.
            UpdateValidity();
        }

        /// <summary>
        /// Détermine la validité des données saisies via les contrôles axionnés du formulaire pour activer le bouton OK
        /// </summary>
        public void UpdateValidity()
        {
            // Every control is visited even after one fails. A single invalid control keeps valid
            // false.
            bool valid = true;

            // Contrôle des données saisies pour activer ou non le bouton Ok
            foreach (IDataBindingControl pridevelCtrl in DataBindingControls)
            {
                valid = !pridevelCtrl.IsValid ? false : valid;
            }

            //// Activation du bouton Ok suivant le mode d'ouverture et si les contrôles renvoient des données valides
            if (DialogMode == DialogModes.Update)
            {
                // In Update mode OK needs the entries to be both valid and different from the
                // object, unless ForceEnableOk is set. CheckIfSomethingChanged also rebuilds the
                // property log as a side effect.
                btn_Ok.Enabled = (ForceEnableOk || (valid && CheckIfSomethingChanged()));
            }
            else
            {
                // In Create and None modes, valid entries are enough and no comparison with the
                // object is made.
                btn_Ok.Enabled = ForceEnableOk || valid;
            }
        }

        /// <summary>
        /// Retourne la liste des IDataBindingControls mis sur la fenetre
        /// </summary>
        public List<IDataBindingControl> DataBindingControls
        {
            // The list is rebuilt on every read by walking the whole control tree, so callers that
            // loop over it repeatedly pay for a full traversal each time.
            get
            {
                List<IDataBindingControl> controls = new List<IDataBindingControl>();

                foreach (Control control in this.Controls)
                {
                    if (control is IDataBindingControl)
                    {
                        controls.Add(control as IDataBindingControl);
                    }
                    // Children are searched even when the control itself is an
                    // IDataBindingControl, so nested binding controls are also collected.
                    controls.AddRange(getPridevelControls(control));
                }

                return controls;
            }
        }

        /// <summary>
        /// Permet de rechercher l'ensemble des contrôles axionnés sur la fenetre
        /// </summary>
        private IEnumerable<IDataBindingControl> getPridevelControls(Control control)
        {
            List<IDataBindingControl> list = new List<IDataBindingControl>();

            foreach (Control child in control.Controls)
            {
                if (child is IDataBindingControl)
                {
                    list.Add(child as IDataBindingControl);
                }
                list.AddRange(getPridevelControls(child));
            }

            return list;
        }

        #endregion

        #region gestion de l'objet de liaison

        /// <summary>
        /// Met à jour le type métier transmis aux controles axionnés du formulaire
        /// </summary>
        private void updateBoundType()
        {
            foreach (IDataBindingControl ctrl in DataBindingControls) {
                // Controls with no type yet are skipped. A control whose type changes keeps its
                // property name only if the new type also has a property of that name.
                if (ctrl.BoundType != this.BoundObjectType && ctrl.BoundType != null) {
                    string prop = ctrl.BoundProperty;
                    // BoundProperty is cleared before BoundType changes, so the old name is never
                    // matched against the new type.
                    ctrl.BoundProperty = string.Empty;
                    ctrl.BoundType = this.BoundObjectType;
                    // BoundObjectType must not be null here, otherwise GetProperty throws for any
                    // control that already has a type.
                    if (this.BoundObjectType.GetProperty(prop) != null) {
                        ctrl.BoundProperty = prop;
                    }
                }
            }
        }

        /// <summary>
        /// Le type associé au formulaire (lié à l'objet lié)
        /// </summary>
        [TypeConverterAttribute(typeof(TypeToString))]
        public Type BoundObjectType
        {
            get { return _boundObjectType; }
            set
            {
                _boundObjectType = value;
                updateBoundType();
            }
        }

        #endregion

        #region événements sur les boutons d'action

        /// <summary>
        /// Fermeture silencieuse de la fenetre sans transfert des données
        /// </summary>
        private void btn_Annuler_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fermeture de la fenetre et transfert des données sur l'objet lié
        /// </summary>
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // The form closes before the values are written back, so the bound object is updated
            // only after the dialog has closed.
            this.Close();
            applyFormValuesToBoundObject();
        }

        #endregion

        #region evenements sur le controle

        /// <summary>
        /// Détecte l'ajout dynamique d'un contrôle axionné
        /// <para>Actualise son type métier</para>
        /// </summary>
        private void FormBase_ControlAdded(object sender, ControlEventArgs e)
        {
            // Si l'ajout d'un controle dynamisé sur la fenetre :
            // On lui associe du type métier du controle
            if (e.Control is IDataBindingControl)
            {
                IDataBindingControl ctrl = e.Control as IDataBindingControl;
                // Containers are not retyped. Instead, they receive this handler too, so binding
                // controls added to them at any depth get the form's type.
                ctrl.BoundType = this.BoundObjectType;
            }
            else
            {
                // Sinon on ajoute l'hotspot events de l'ajout d'un controle en fils de second niveau
                e.Control.ControlAdded += new ControlEventHandler(FormBase_ControlAdded);
            }
        }

        /// <summary>
        /// A l'affichage de la fenetre
        /// <para>Actualise la validité du bouton Ok</para>
        /// </summary>
        private void FormBase_Load(object sender, EventArgs e)
        {
            foreach (IDataBindingControl ctrl in DataBindingControls)
            {
                // LabelGh controls are display-only, so they get no change handler and are left
                // out of the change comparison and the write-back.
                if (!(ctrl is LabelGh))
                {
                    ctrl.ValueChanged += new EventHandler(pridevelCtrl_ValueChanged);
                    //// Afin de ne pas afficher les croix sur les champs au chargement du formulaire, on met l'ErrorProvider en "ClignoteJamais" au lieu de "ClignoteQuandErreur"
                    ctrl.ErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
                }
            }
            UpdateValidity();
        }

        #endregion

        #region Passage de l'objet métier au formulaire et du formulaire à l'objet métier

        /// <summary>
        /// Contient l'objet lié que l'on veut contrôler avec le formulaire
        /// </summary>
        public virtual object BoundObject
        {
            get { return _object; }
            set
            {
                _object = value;

                //// Initialisation du BOL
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
                    default:
                        break;
                }
                _log = new BoundObjectLog(_object, action);

                // Control values are filled in before BoundObjectChanged fires, so handlers see a
                // populated form.
                applyBoundObjectValuesToForm();
                
                //// Appel de l'événement de fin d'affectation de l'objet métier au formulaire
                if (this.BoundObjectChanged != null) { 
                    this.BoundObjectChanged(this, new EventArgs()); 
                }
            }
        }

        private object _object;

        /// <summary>
        /// Contient la valeur du codeMilieu associé à l'objet métier pour ce formulaire
        /// </summary>
        public string TypeMilieu
        {
            get { return _typeMilieu; }
            set { _typeMilieu = value; }
        }

        private string _typeMilieu;

        /// <summary>
        /// Affecte les valeurs contenues dans l'objet métier dans le formulaire via les propriétés axionnés des contrôles
        /// </summary>
        protected virtual void applyBoundObjectValuesToForm()
        {
            // A null object leaves the controls untouched, with no error.
            if (_object == null) { return; }

            foreach (IDataBindingControl pridevelCtrl in DataBindingControls)
            {
                string prop = pridevelCtrl.BoundProperty;
                if (!string.IsNullOrEmpty(prop))
                {
                    // BoundObjectType must be set whenever a control has a BoundProperty, or
                    // GetProperty throws.
                    PropertyInfo p = BoundObjectType.GetProperty(prop);
                    if (p != null)
                    {
                        // La valeur est lue sur l'objet métier
                        object value = p.GetValue(_object, null);

                        // La valeur est affichée dans le contrôle
                        pridevelCtrl.Value = value;
                    }

                }
            }
        }

        /// <summary>
        /// Détermine si des valeurs ont changées entre l'état d'entrée du formulaire et celui du moment
        /// </summary>
        public bool CheckIfSomethingChanged()
        {
            // The log is cleared on every call, so it always holds only the differences found by
            // the most recent check.
            _log.ClearPropertiesLogs();

            bool modified = false;

            // Si pas de type à tester ou si on force le Ok 
            if (this.BoundObjectType == null || ForceEnableOk)
            {
                // With no bound type, or when OK is forced, the form counts as changed and no log
                // entries are recorded.
                return true;
            }

            if (_object == null) { return false; }

            foreach (IDataBindingControl pridevelCtrl in DataBindingControls)
            {
                if (pridevelCtrl is LabelGh)
                {
                    continue;
                }

                string prop = pridevelCtrl.BoundProperty;
                if (!string.IsNullOrEmpty(prop))
                {
                    PropertyInfo p = BoundObjectType.GetProperty(prop);
                    if (p != null)
                    {
                        // La valeur de la propriété du type métier rolé est lue
                        object objectValue = p.GetValue(_object, null);

                        // La valeur saisie est lue
                        object pridevelValue = valeurPourPropriete(pridevelCtrl, p);

                        // Si valeur saisie différente de valeur dans le type métier rolé
                        if (Convert.ToString(pridevelValue) != Convert.ToString(objectValue))
                        {
                            modified = true;
                            _log.AddPropertyLog(p.Name, pridevelCtrl.DisplayName, Convert.ToString(objectValue), Convert.ToString(pridevelValue));
                        }
                    }
                }
            }

            return modified;
        }

        /// <summary>
        /// Affecte les valeurs contenues dans le formulaire via les contrôles axionnés à l'objet métier
        /// </summary>
        private void applyFormValuesToBoundObject()
        {
            if (BoundObjectType == null) { return; }

            foreach (IDataBindingControl pridevelCtrl in DataBindingControls)
            {
                string prop = pridevelCtrl.BoundProperty;
                if (!string.IsNullOrEmpty(prop))
                {
                    // Le controle peut être associé à la propriété du type métier et n'être pas un controle label generic
                    PropertyInfo property = BoundObjectType.GetProperty(prop);
                    if (property != null && !(pridevelCtrl is LabelGh))
                    {
                        object value = valeurPourPropriete(pridevelCtrl, property);

                        // Teste si l'accès en écriture de la propriété sur l'objet métier est autorisé
                        if (property.CanWrite)
                        {
                            // Write-back happens regardless of validity or change state. Any type
                            // mismatch between the control value and the property surfaces here as
                            // a reflection exception.
                            property.SetValue(_object, value, null);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Valeur du contrôle pour la propriété : un contrôle vide (int.MinValue, DateTime.MinValue,
        /// NaN) vaut null pour une propriété nullable (int?, DateTime?, double?).
        /// </summary>
        internal static object valeurPourPropriete(IDataBindingControl ctrl, PropertyInfo property)
        {
            object value = ctrl.Value;
            bool vide = (value is int && (int)value == int.MinValue)
                || (value is DateTime && (DateTime)value == DateTime.MinValue)
                || (value is double && double.IsNaN((double)value));
            return (vide && Nullable.GetUnderlyingType(property.PropertyType) != null) ? null : value;
        }

        #endregion

        #region private methods

        //     Return            Type
        //  ------------------------------
        //   Less than zero     X less than Y
        //   Zero               X equals Y
        //   Greater than zero  X greater than Y 
        private int compare(Control a, Control b)
        {
            if (a.Location.Y < b.Location.Y)
            {
                return -1;
            }
            else if (a.Location.Y > b.Location.Y)
            {
                return 1;
            }
            else
            {
                return a.Location.X.CompareTo(b.Location.X);
            }
        }

        private void computeTabIndices()
        {
            int index = 1;
            computeTabIndices(this, ref index);
        }

        /// <summary>
        /// The tab counter is passed by reference and shared across the whole tree, so indices are
        /// unique form-wide. Each parent takes its number just before its children.
        /// </summary>
        private void computeTabIndices(Control c, ref int i)
        {
            List<Control> subControls = new List<Control>();
            foreach (Control a in c.Controls)
            {
                subControls.Add(a);
            }

            // List.Sort is not stable, so controls at exactly the same location may come out in
            // any order.
            subControls.Sort(compare);

            foreach (Control a in subControls)
            {
                a.TabIndex = i++;
                computeTabIndices(a, ref i);
            }
        }

        private List<Control> getAllControls()
        {
            List<Control> allControls = new List<Control>();
            foreach (Control c in this.Controls)
            {
                allControls.AddRange(getAllControls(c));
            }
            return allControls;
        }

        private List<Control> getAllControls(Control parent)
        {
            List<Control> allControls = new List<Control>();
            allControls.Add(parent);
            foreach (Control c in parent.Controls)
            {
                allControls.AddRange(getAllControls(c));
            }
            return allControls;
        }

        private void FormBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        #endregion

        #region Type de l'objet lié
        
        private Type _boundObjectType = null;

        #endregion
    }
}
