// Stand-in for the DevComponents toolkit (commercial, not served by any registry): DevComponents.Editors.DateTimeAdv
// date input, written from the callers in this repository. The date is edited by a docked WinForms DateTimePicker;
// a small button clears the value (shown while ButtonClear.Visible).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors.DateTimeAdv
{
    /// <summary>Réglages du calendrier déroulant ; DateChanged est levé quand une date y est choisie.</summary>
    public class DateTimeInputCalendar
    {
        public DateTimeInputCalendar()
        {
            BackgroundStyle = new ElementStyle();
        }

        public DateTime[] AnnuallyMarkedDates { get; set; }
        public ElementStyle BackgroundStyle { get; private set; }
        public string Category { get; set; }
        public object CommandParameter { get; set; }
        public string[] DayNames { get; set; }
        public string Description { get; set; }
        public DateTime DisplayMonth { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; }
        public DateTime[] MarkedDates { get; set; }
        public DateTime[] MonthlyMarkedDates { get; set; }
        public DateTime SelectedDate { get; private set; }
        public object Tag { get; set; }
        public string Text { get; set; }
        public string Tooltip { get; set; }
        public DayOfWeek[] WeeklyMarkedDays { get; set; }

        public event EventHandler DateChanged;

        internal void Choisir(DateTime date)
        {
            SelectedDate = date;
            if (DateChanged != null) DateChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Saisie de date. Value vaut DateTime.MinValue quand la saisie est vide (ValueObject est alors null).
    /// CustomFormat, quand il est donné, fixe l'affichage ; sinon la date courte de la culture.
    /// </summary>
    public class DateTimeInput : Control, ISupportInitialize
    {
        private readonly DateTimePicker _dtp = new DateTimePicker();
        private readonly Button _effacer = new Button();
        private DateTime? _valeur;
        private string _customFormat;
        private bool _interne;
        private bool _calendrier;

        public DateTimeInput()
        {
            BackgroundStyle = new ElementStyle();
            MonthCalendar = new DateTimeInputCalendar();
            ButtonClear = Bouton(false);
            ButtonCustom = new InputButtonSettings();
            ButtonCustom2 = new InputButtonSettings();
            ButtonDropDown = Bouton(true);
            ButtonFreeText = new InputButtonSettings();

            _dtp.Dock = DockStyle.Fill;
            _dtp.Format = DateTimePickerFormat.Custom;
            _dtp.ValueChanged += ChangementSaisi;
            _dtp.DropDown += delegate { _calendrier = true; };
            // Le calendrier peut donner sa date après CloseUp : l'indicateur tombe un peu plus tard.
            _dtp.CloseUp += delegate { BeginInvoke((MethodInvoker)delegate { _calendrier = false; }); };
            // Croix dessinée : le texte d'un bouton aussi petit n'est pas affiché sous Mono.
            _effacer.Paint += delegate(object s, PaintEventArgs e)
            {
                Point c = new Point(_effacer.Width / 2, _effacer.Height / 2);
                e.Graphics.DrawLine(SystemPens.ControlText, c.X - 3, c.Y - 3, c.X + 3, c.Y + 3);
                e.Graphics.DrawLine(SystemPens.ControlText, c.X - 3, c.Y + 3, c.X + 3, c.Y - 3);
            };
            _effacer.Dock = DockStyle.Right;
            _effacer.Width = 22;
            _effacer.TabStop = false;
            _effacer.Click += delegate { Value = DateTime.MinValue; };
            Controls.Add(_dtp);
            Controls.Add(_effacer);
            Size = new Size(120, _dtp.PreferredHeight);
            Afficher();
        }

        #region Propriétés

        public bool AutoAdvance { get; set; }
        public ElementStyle BackgroundStyle { get; private set; }
        public InputButtonSettings ButtonClear { get; private set; }
        public InputButtonSettings ButtonCustom { get; private set; }
        public InputButtonSettings ButtonCustom2 { get; private set; }
        public InputButtonSettings ButtonDropDown { get; private set; }
        public InputButtonSettings ButtonFreeText { get; private set; }
        public object CommandParameter { get; set; }
        public eDateTimePickerFormat Format { get; set; }
        public DateTimeInputCalendar MonthCalendar { get; private set; }

        public string CustomFormat
        {
            get { return _customFormat; }
            set { _customFormat = value; Afficher(); }
        }

        public DateTime MinDate
        {
            get { return _dtp.MinDate; }
            set { Borner(delegate { _dtp.MinDate = value < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : value; }); }
        }

        public DateTime MaxDate
        {
            get { return _dtp.MaxDate; }
            set { Borner(delegate { _dtp.MaxDate = value > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : value; }); }
        }

        /// <summary>DateTime.MinValue vide la saisie ; tout changement lève ValueObjectChanged.</summary>
        public DateTime Value
        {
            get { return _valeur ?? DateTime.MinValue; }
            set
            {
                DateTime? valeur = value == DateTime.MinValue ? (DateTime?)null : value;
                if (valeur == _valeur) return;
                _valeur = valeur;
                Afficher();
                if (ValueObjectChanged != null) ValueObjectChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>La date, ou null quand la saisie est vide.</summary>
        public object ValueObject
        {
            get { return _valeur; }
        }

        public event EventHandler ValueObjectChanged;

        #endregion

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        #region Vue

        private InputButtonSettings Bouton(bool visible)
        {
            InputButtonSettings bouton = new InputButtonSettings();
            bouton.Visible = visible;
            bouton.VisibleChanged += delegate { Afficher(); };
            return bouton;
        }

        private void Borner(MethodInvoker changement)
        {
            _interne = true;
            changement();
            _interne = false;
            Afficher();
        }

        /// <summary>Montre la valeur (vide : format blanc) et les boutons.</summary>
        private void Afficher()
        {
            if (ButtonDropDown == null) return;
            _interne = true;
            _effacer.Visible = ButtonClear.Visible;
            _dtp.ShowUpDown = !ButtonDropDown.Visible;
            if (_valeur.HasValue)
            {
                _dtp.CustomFormat = string.IsNullOrEmpty(_customFormat) ? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern : _customFormat;
                DateTime v = _valeur.Value;
                _dtp.Value = v < _dtp.MinDate ? _dtp.MinDate : (v > _dtp.MaxDate ? _dtp.MaxDate : v);
            }
            else
            {
                _dtp.CustomFormat = " ";
            }
            _dtp.Invalidate();
            _interne = false;
        }

        /// <summary>
        /// Date saisie au clavier : elle devient la valeur. Date choisie dans le calendrier : DateChanged est levé,
        /// puis la date choisie (à minuit) devient la valeur si aucun abonné n'a déjà changé la valeur.
        /// </summary>
        private void ChangementSaisi(object sender, EventArgs e)
        {
            if (_interne) return;
            if (!_calendrier)
            {
                Value = _dtp.Value;
                return;
            }
            DateTime? avant = _valeur;
            MonthCalendar.Choisir(_dtp.Value.Date);
            if (_valeur == avant) Value = _dtp.Value.Date;
        }

        #endregion
    }
}
