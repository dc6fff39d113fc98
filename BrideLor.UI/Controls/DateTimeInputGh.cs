/*
 * Date or date-time editor built on the DevComponents DateTimeInput, adding mandatory and custom
 * validation shown through its own ErrorProvider. Validation runs in checkValid, which is called
 * when the control is created, when IsValid is read and whenever ValueObjectChanged fires; that
 * handler then raises this class's ValueChanged. Once both BoundProperty and BoundType are set, a
 * DateTimePropertyAttributesManager configures the control. Picking a calendar day while the time
 * is at hour 0 moves the value to DefaultHour on that day.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using DevComponents.Editors.DateTimeAdv;

using BrideLor.UI.ComponentModel;
using System.Globalization;

namespace BrideLor.UI.Controls
{
    public class DateTimeInputGh : DevComponents.Editors.DateTimeAdv.DateTimeInput, IDataBindingControl
    {

        #region Designer made code



        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// The ErrorProvider is created with the control rather than through components, so it is
        /// disposed here separately.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing) _errorProvider.Dispose();
            base.Dispose(disposing);
        }



        /// <summary>
        /// Sets the picker's range, calendar and button texts from resources, and wires the
        /// calendar's DateChanged and the control's ValueObjectChanged to the handlers at the end
        /// of the class.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DateTimeInputGh));
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // $this
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoAdvance = true;
            this.BackgroundImage = null;
            this.BackgroundStyle.Class = "DateTimeInputBackground";
            // 
            // 
            // 
            this.ButtonClear.DisplayPosition = ((int)(resources.GetObject("DateTimeInputGh.ButtonClear.DisplayPosition")));
            this.ButtonClear.Image = null;
            this.ButtonClear.Text = resources.GetString("DateTimeInputGh.ButtonClear.Text");
            // 
            // 
            // 
            this.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("DateTimeInputGh.ButtonCustom.DisplayPosition")));
            this.ButtonCustom.Image = null;
            this.ButtonCustom.Text = resources.GetString("DateTimeInputGh.ButtonCustom.Text");
            // 
            // 
            // 
            this.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("DateTimeInputGh.ButtonCustom2.DisplayPosition")));
            this.ButtonCustom2.Image = null;
            this.ButtonCustom2.Text = resources.GetString("DateTimeInputGh.ButtonCustom2.Text");
            // 
            // 
            // 
            this.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("DateTimeInputGh.ButtonDropDown.DisplayPosition")));
            this.ButtonDropDown.Image = null;
            this.ButtonDropDown.Text = resources.GetString("DateTimeInputGh.ButtonDropDown.Text");
            // 
            // 
            // 
            this.ButtonFreeText.DisplayPosition = ((int)(resources.GetObject("DateTimeInputGh.ButtonFreeText.DisplayPosition")));
            this.ButtonFreeText.Image = null;
            this.ButtonFreeText.Text = resources.GetString("DateTimeInputGh.ButtonFreeText.Text");
            this.CommandParameter = null;
            this.Font = null;
            this.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
            this.MaxDate = new DateTime(2100, 12, 31, 0, 0, 0, 0);
            this.MinDate = new DateTime(1950, 1, 1, 0, 0, 0, 0);
            this.MonthCalendar.AnnuallyMarkedDates = ((DateTime[])(resources.GetObject("DateTimeInputGh.MonthCalendar.AnnuallyMarkedDates")));
            // 
            // 
            // 
            this.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.MonthCalendar.Category = resources.GetString("DateTimeInputGh.MonthCalendar.Category");
            this.MonthCalendar.CommandParameter = null;
            this.MonthCalendar.DayNames = null;
            this.MonthCalendar.Description = resources.GetString("DateTimeInputGh.MonthCalendar.Description");
            this.MonthCalendar.DisplayMonth = new DateTime(2009, 6, 1, 0, 0, 0, 0);
            this.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.MonthCalendar.MarkedDates = ((DateTime[])(resources.GetObject("DateTimeInputGh.MonthCalendar.MarkedDates")));
            this.MonthCalendar.MonthlyMarkedDates = ((DateTime[])(resources.GetObject("DateTimeInputGh.MonthCalendar.MonthlyMarkedDates")));
            this.MonthCalendar.Tag = resources.GetString("DateTimeInputGh.MonthCalendar.Tag");
            this.MonthCalendar.Text = resources.GetString("DateTimeInputGh.MonthCalendar.Text");
            this.MonthCalendar.Tooltip = resources.GetString("DateTimeInputGh.MonthCalendar.Tooltip");
            this.MonthCalendar.WeeklyMarkedDays = ((DayOfWeek[])(resources.GetObject("DateTimeInputGh.MonthCalendar.WeeklyMarkedDays")));
            this.MonthCalendar.DateChanged += new EventHandler(DateTimeInputGh_MonthCalendar_DateChanged);
            // 
            this.ValueObjectChanged += new System.EventHandler(this.DateTimeInputGh_ValueObjectChanged);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }


        private int _defaultHour = 0;
        /// <summary>
        /// Hours added to a day picked in the calendar; any value of 24 or more is stored as 0.
        /// </summary>
        public int DefaultHour
        {
            get { return _defaultHour; }
            set
            {
                if (value >= 24)
                    value = 0;
                _defaultHour = value;
            }
        }

        #endregion Designer made code

        #region Instance variables

        /// <summary>
        /// The initializer does not run the DateTimeStyle setter, so CustomFormat only changes once
        /// DateTimeStyle is assigned.
        /// </summary>
        private BrideLor.UI.ComponentModel.DateTimeControlAttribute.DateTimeStyles _dateTimeStyle = BrideLor.UI.ComponentModel.DateTimeControlAttribute.DateTimeStyles.Date;
        private string _errorString = string.Empty;
        private string _boundProperty = string.Empty;
        private Type _boundType;
        private System.Windows.Forms.ErrorProvider _errorProvider = new System.Windows.Forms.ErrorProvider();



        #region Event Handling Fields

        #region ValueChanged
        private System.EventHandler ValueChangedEvent;
        #endregion ValueChanged


        #endregion Event Handling Fields

        #endregion Instance variables


        #region Constructors

        public DateTimeInputGh()
        {
            InitializeComponent();
            // On force le bouton clear à s'afficher pour permettre de supprimet les valeurs
            // de l'objet associé
            ButtonClear.Visible = true;
        }

        public DateTimeInputGh(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            // On force le bouton clear à s'afficher pour permettre de supprimet les valeurs
            // de l'objet associé
            ButtonClear.Visible = true;
        }

        #endregion Constructors


        #region Overrides
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Validates once on creation so an empty mandatory field shows its error icon before
            // any edit.
            checkValid();
        }

        #endregion Overrides

        #region Properties

        public BrideLor.UI.ComponentModel.DateTimeControlAttribute.DateTimeStyles DateTimeStyle
        {
            get { return _dateTimeStyle; }
            set
            {
                _dateTimeStyle = value;
                // Only Date and DateTime choose a pattern; any other style leaves CustomFormat as
                // it was.
                switch (_dateTimeStyle)
                {
                    case BrideLor.UI.ComponentModel.DateTimeControlAttribute.DateTimeStyles.Date:
                        CustomFormat = "dd/MM/yyyy";
                        break;
                    case BrideLor.UI.ComponentModel.DateTimeControlAttribute.DateTimeStyles.DateTime:
                        CustomFormat = "dd/MM/yyyy HH:mm";
                        break;
                }
            }
        }

        /// <summary>
        /// Reading this reruns checkValid, so it also refreshes the error icon.
        /// </summary>
        public virtual bool IsValid { get { return checkValid(); } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The mandatory check fails only when Mandatory is set and ValueObject is null; the
        /// AdditionnalChecks delegate, if set, is called even then and adds its own verdict. When
        /// both fail, the text is the mandatory message, a line break, then the delegate's message;
        /// with no delegate its part counts as passing.
        /// </summary>
        private bool checkValid()
        {
            bool isValidMandatory = !this.Mandatory || this.ValueObject != null;
            updateErrorString(isValidMandatory);

            bool? isValidAdditionalChecks = null;

            if (AdditionnalChecks != null)
            {
                string errMessage;
                isValidAdditionalChecks = AdditionnalChecks(out errMessage);
                if (!string.IsNullOrEmpty(_errorString)) _errorString += Environment.NewLine;
                _errorString += errMessage;
            }

            _errorProvider.SetError(this, _errorString);
            return isValidMandatory && (!isValidAdditionalChecks.HasValue || isValidAdditionalChecks.Value);
        }

        /// <summary>
        /// Clears _errorString first, so each validation starts from an empty message instead of
        /// adding to the last one.
        /// </summary>
        private void updateErrorString(bool isValidMandatory)
        {
            string mandatoryText = "Champ obligatoire non renseigné.";
            _errorString = string.Empty;

            if (!isValidMandatory) _errorString = mandatoryText;

            _errorProvider.SetError(this, _errorString);
        }

        public string BoundProperty { get { return _boundProperty; } set { _boundProperty = value; resetProperties(); } }

        /// <summary>
        /// Does nothing until both BoundProperty and BoundType are set, so they may be assigned in
        /// either order; each later change to either reapplies the settings.
        /// </summary>
        public void resetProperties()
        {
            if (string.IsNullOrEmpty(BoundProperty) || BoundType == null) return;

            DateTimePropertyAttributesManager dtAttrManager = new DateTimePropertyAttributesManager(this);
            dtAttrManager.SetProperties();
        }

        public Type BoundType { get { return _boundType; } set { _boundType = value; resetProperties(); } }
        #endregion Methods

        #region Events


        #region Event ValueChanged

        /// <summary>
        /// Evénement lancé lorsque la valeur de la propriété Value est changée
        /// </summary>
        public event System.EventHandler ValueChanged
        {
            add { ValueChangedEvent += value; }
            remove { ValueChangedEvent -= value; }
        }

        #endregion Event ValueChanged

        #endregion Events


        #region IDataBindingControl Membres

        #region Délégués

        public delegate bool additionalCheckDelegate(out string message);

        #endregion Délégués

        #region Propriétés

        #region Value
        /// <summary>
        /// Anything that is not a DateTime, including null, is stored as DateTime.MinValue.
        /// </summary>
        public object Value { get { return base.Value; }
            set
            {
                base.Value = (value is System.DateTime) ?
                    (System.DateTime)value : DateTime.MinValue;
            }
        }

        #endregion Value

        #region DisplayName

        private string _displayName;

        public string DisplayName { get { return _displayName; } set { _displayName = value; } }

        #endregion DisplayName

        #region Description

        private string _description;

        public string Description { get { return _description; } set { _description = value; } }

        #endregion Description

        #region Mandatory

        private bool _mandatory = false;

        /// <summary>
        /// A mandatory field hides the clear button so it cannot be emptied; this overrides the
        /// constructors, which show it.
        /// </summary>
        public bool Mandatory { get { return _mandatory; } set { _mandatory = value; ButtonClear.Visible = !_mandatory; } }
        #endregion Mandatory

        #region ReadOnly

        [Browsable(false),
       ReadOnly(true)]
        public bool ReadOnly { get { return !Enabled; } set { Enabled = !value; } }
        #endregion ReadOnly

        #region PropertyLabel

        private BrideLor.UI.Controls.PropertyLabel _propertyLabel;

        public PropertyLabel PropertyLabel { get { return _propertyLabel; } set { _propertyLabel = value; } }

        #endregion PropertyLabel
        public ErrorProvider ErrorProvider { get { return _errorProvider; } }

        #region AdditionnalChecks

        /// <summary>
        /// Returns false to fail and gives a message that checkValid appends to the error text.
        /// </summary>
        public additionalCheckDelegate AdditionnalChecks;

        #endregion AdditionnalChecks


        #endregion Propriétés

        #endregion IDataBindingControl Membres

        #region Events Handling
        #region ValueObjectChanged events

        /// <summary>
        /// Validation runs before subscribers are told, so ValueChanged handlers see the updated
        /// error state; the sender passed on is this control.
        /// </summary>
        private void DateTimeInputGh_ValueObjectChanged(object sender, System.EventArgs e)
        {
            checkValid();
            if (ValueChangedEvent != null) ValueChangedEvent(this, e);
        }

        #endregion ValueObjectChanged events
        private void DateTimeInputGh_MonthCalendar_DateChanged(object sender, EventArgs e)
        {
            DateTime currDate = MonthCalendar.SelectedDate;
            // Only a value whose hour is 0 is moved, minutes unchecked; with DefaultHour 10,
            // picking a day gives that day at 10:00.
            if (Value != null && ((DateTime)Value).Hour == 0)
            {
                Value = currDate.AddHours(_defaultHour);
            }
        }
        #endregion Events Handling
    }
}
