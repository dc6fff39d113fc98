/*
 * Edits double values in a DotNetBar text box. Each typed key is checked and placed by OnKeyPress:
 * the decimal key is mapped to the separator chosen by DecimalSeparator, and the candidate text is
 * tested with double.TryParse. If it parses, formatString rewrites it with spaces grouping the
 * integer digits by three, and the caret is moved to follow the growth of the text. Value and
 * ValueObject convert between the text and a double, with NaN and null standing for empty or
 * unparsable text. Every text change recolours the text and raises ValueObjectChanged, and both
 * custom buttons clear the box.
 */
using System.Windows.Forms;
using System;
using System.Globalization;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using DevComponents.DotNetBar;
using System.ComponentModel;

namespace BrideLor.UI.Controls
{
    public class DoubleInputBaseGh : DevComponents.DotNetBar.Controls.TextBoxX, System.ComponentModel.ISupportInitialize
    {

        /// <summary>
        /// Virgule forces ',' and Point forces '.' as the decimal separator, both when typing and
        /// when formatting; Systeme takes the current culture's separator.
        /// </summary>
        public enum SeparateurDecimal { Virgule = 0, Point, Systeme };
        private System.ComponentModel.IContainer components = null;
        private SeparateurDecimal _decimalseparator = SeparateurDecimal.Virgule;
        private InputButtonSettings _buttonFreeText = new InputButtonSettings();
        private ElementStyle _backGroundStyle = new ElementStyle();
        private int _prevStart = 0;
        private string _previousText = "";



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Border
            // 
            this.Border.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Border.BorderBottomWidth = 1;
            this.Border.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Border.BorderLeftWidth = 1;
            this.Border.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Border.BorderRightWidth = 1;
            this.Border.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Border.BorderTopWidth = 1;
            this.Border.Class = "TextBoxBorder";
            this.ButtonCustom.Image = global::BrideLor.UI.Properties.Resources.smallDelete;
            this.ButtonCustom.Visible = true;
            this.MaximumSize = new System.Drawing.Size(1200, 40);
            this.Size = new System.Drawing.Size(0, 20);
            this.TextAlign = HorizontalAlignment.Right;
            this.ButtonCustom2Click += new System.EventHandler(this.DoubleInputBaseGh_ButtonCustom2Click);
            this.ButtonCustomClick += new System.EventHandler(this.DoubleInputBaseGh_ButtonCustomClick);
            this.ResumeLayout(false);

        }

        public SeparateurDecimal DecimalSeparator
        {
            get { return _decimalseparator; }
            set { _decimalseparator = value; }
        }

        /// <summary>
        /// needed for designer support
        /// </summary>
        public DoubleInputBaseGh()
        {
            InitializeComponent();
            this.TextChanged += new EventHandler(DoubleInputBaseGh_TextChanged);
        }

        
        public event EventHandler ValueObjectChanged;
        /// <summary>
        /// Raised for every text change, including each reformat done by OnKeyPress, because
        /// assigning Text raises TextChanged.
        /// </summary>
        private void DoubleInputBaseGh_TextChanged(object sender, EventArgs e)
        {
            if (ValueObjectChanged != null) { ValueObjectChanged(this, null); }
        }

        

        /// <summary>
        /// Return the displayed value and sets the double input box to the specified one.
        /// </summary>
        /// <value></value>
        /// <returns>Current value of the control.</returns>
        public double Value
        {
            get
            {
                double currentVal;
                // double.TryParse uses the current culture; any text it rejects, empty text
                // included, reads as NaN.
                if (double.TryParse(Text, out currentVal)) return currentVal;
                return double.NaN;
            }
            set
            {
                // NaN clears the box; any other value is written with Convert.ToString under the
                // current culture.
                if (double.IsNaN(value))
                    Text = string.Empty;
                else
                    Text = Convert.ToString(value);
            }
        }

        public object ValueObject
        {
            get
            {
                double v = Value;               
                // NaN maps to null, so empty text and unparsable text both give null.
                if (double.IsNaN(v))
                    return null;
                return v;
            }
            set
            {
                // Only boxed double or int values are written; anything else, null included,
                // clears the text.
                if (value is double || value is int)
                    this.Value = Convert.ToDouble(value);
                else this.Text = null;
            }
        }

        public bool IsEmpty
        {
            get
            {
                // True for empty text and for any text that does not parse as a double.
                return this.ValueObject==null ;
            }
        }
       
        private string Text { get => base.Text; set => base.Text = value; }
        [Browsable(false)]
        public new ElementStyle Border {
            get => base.Border;
        }

        private bool _allowEmptyState = false;
        public bool AllowEmptyState { get => _allowEmptyState; set => _allowEmptyState = value; }

        private string _displayFormat;
        /// <summary>
        /// Obtient ou définit le format d'affichage d'un double
        /// </summary>
        public string DisplayFormat { get => _displayFormat; set => _displayFormat = value; }

        private bool _autoOverwrite =false;
        public bool AutoOverwrite { get => _autoOverwrite; set => _autoOverwrite = value; }

        [Browsable(false)]
        public new bool Multiline {
            get => base.Multiline;
        }
        [Browsable(false)]
        public new bool WordWrap { get => base.WordWrap; }

        [Browsable(false)]
        public new HorizontalAlignment TextAlign {
            get => base.TextAlign;
            // Assignments are discarded, so the getter reports the base control's alignment.
            set { }
        }

        public InputButtonSettings ButtonFreeText {
            get => _buttonFreeText;
        }

        public ElementStyle BackgroundStyle
        {
            get { return _backGroundStyle; }
            set { _backGroundStyle = value; }
        }



        private double _minValue;
        public double MinValue { get => _minValue; set => _minValue = value; }

        private double _maxValue;
        public double MaxValue { get => _maxValue; set => _maxValue = value; }

        private double _increment;
        [Browsable(false)]
        public double Increment { get => _increment; set => _increment = value; }

        private bool _showUpDown;
        [Browsable(false)]
        public bool ShowUpDown { get => _showUpDown; set => _showUpDown = value; }

        /// <summary>
        /// Rebuilds the typed text with spaces removed, the integer digits regrouped by three and
        /// the configured decimal separator kept in place; text holding an exponent only loses its
        /// spaces.
        /// </summary>
        private string formatString(string str)
        {
            string sortie = str;
            sortie = sortie.Trim();
            //-- on retire les blancs
            string temp = "";
            for (int i = 0; i < sortie.Length; i++)
            {
                if (!(sortie[i] == ' '))
                {
                    temp += sortie[i];
                }
            }
            sortie = temp;

            string str2 = null;
            // Exponent notation is not grouped, e.g. "1 e5" becomes "1e5".
            if (sortie.Contains("e") || sortie.Contains("E"))
            {
                str2 = sortie;
            }
            else
            {

                str2 = "";
                //-- Format des nombres selon le separateur decimal
                int indx = sortie.IndexOf(",");
                // The separator searched for follows the mode; under Virgule a '.' is not a
                // separator, so the whole text counts as integer part.
                if (this._decimalseparator == SeparateurDecimal.Point)
                {
                    indx = sortie.IndexOf(".");
                }
                else if (this._decimalseparator == SeparateurDecimal.Systeme)
                {
                    indx = sortie.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator); 
                }

                // Without a separator the grouping loop covers the whole text, and the fraction
                // loop below does nothing because it starts past the end.
                if (indx < 0)
                {
                    //-- pas de separateur decimal
                    indx = sortie.Length;
                }
                else
                {
                    //-- avec separateur decimal
                    //-- on le met en forme en mode francais ou anglais
                    str2 = ",";
                    if (this._decimalseparator == SeparateurDecimal.Point)
                    {
                        str2 = ".";
                    }
                    else if (this._decimalseparator == SeparateurDecimal.Systeme)
                    {
                        str2 = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    }
                }
                int nb = 0;
                //-- les milliers en partant de la gauche
                for (int i = indx - 1; i >= 0; i--)
                {
                    str2 = sortie[i] + str2;
                    nb++;
                    // A space goes before every third digit counted from the separator when a digit
                    // comes before it, e.g. "1234567,5" gives "1 234 567,5" and "-123" stays "-123".
                    if ((nb % 3) == 0 && i > 0 && Char.IsDigit(sortie[i - 1]))
                    {
                        str2 = String.Format(" {0}", str2);
                    }
                }
                //-- les apres virgules en partant de la droite
                for (int i = indx + 1; i < sortie.Length; i++)
                {
                    // Digits after the separator are copied without grouping, e.g. "0,12345" stays
                    // "0,12345".
                    str2 = str2 + sortie[i];
                }
                // pour retirer l'espace après le séparateur des milliers devenu inutile
                str2 = str2.Trim();
            }
            return str2;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Control keys go to the base box unchanged. Digits, letters, ',', '.' and '-' are
        /// inserted here only if the resulting text still parses, and the text is then reformatted.
        /// Any other key is dropped.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            _prevStart = this.SelectionStart;
            _previousText = this.Text;
            char c = e.KeyChar;
            if (Char.GetUnicodeCategory(c) == UnicodeCategory.Control)
            {
                System.Console.WriteLine(e.KeyChar + " CONTROL"); 
                base.OnKeyPress(e);
            }
            else if (Char.IsDigit(c) || Char.IsLetter(c) || c == ',' || c == '.' || c=='-')
            {
                // Both separator keys are mapped to the mode's separator, so typing '.' under
                // Virgule inserts ','; only c is changed, not e.KeyChar.
                if (this._decimalseparator == SeparateurDecimal.Virgule)
                {
                    if (c == '.')
                    { c = ','; }
                }
                else if (this._decimalseparator == SeparateurDecimal.Point)
                {
                    if (c == ',')
                    { c = '.'; }
                }
                else if (this._decimalseparator == SeparateurDecimal.Systeme)
                {
                    if ((c == '.') || (c == ','))
                    { c = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]; }
                }
                System.Console.WriteLine(e.KeyChar + " LETTER_OR_DIGIT");

                //position actuelle dans le curseur
                int prevStart = SelectionStart;
                int prevLength = this.SelectionLength;

                //formatage de la partie 'non introduite'
                string strBefore = this.Text;
                int textlenght = this.Text.Length;
                // A selection is removed first, so the key replaces it; textlenght is then the
                // length of the text without the selection.
                if(prevLength>0)
                {
                    strBefore = Text.Substring(0, prevStart) + Text.Substring(prevStart + prevLength);
                    textlenght = strBefore.Length;
                }

                // The test copy gets a trailing '0', so partial input such as "-" or "12," is
                // judged as "-0" or "12,0"; the shown text gets only the key.
                string temp = strBefore.Insert(prevStart, c.ToString() + "0");
                strBefore = strBefore.Insert(prevStart, c.ToString());

                double valNum;
                if (Double.TryParse(temp, out valNum))
                {
                    e.Handled = true;
                    string strAfter = formatString(strBefore);
                    if (this.Text != strAfter)
                    {
                        int prevPosition = this.SelectionStart;
                        Text = strAfter;
                        // The caret moves by the growth of the text, which counts the typed key
                        // and any added spaces: with "123" and the caret at 3, typing '4' gives "1
                        // 234" and 3 + 5 - 3 = 5, the end.
                        SelectionStart = prevPosition + strAfter.Length - textlenght;
                    }
                }
                else
                {
                    // The key is marked handled before the base class sees it, so a key that would
                    // make the text unparsable is not inserted.
                    e.Handled = true;
                    base.OnKeyPress(e);
                }
            }
            else
            {
                System.Console.WriteLine(e.KeyChar + " OTHER");
                e.Handled = true;
                // don't send signal to base class
            }
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            //position actuelle dans le curseur
            _prevStart = SelectionStart;
            _previousText = this.Text;
            base.OnKeyDown(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            double text;
            // Red text marks content that does not parse as a double under the current culture,
            // empty text included.
            this.ForeColor = (Double.TryParse(Text, out text)) ? System.Drawing.Color.Black : System.Drawing.Color.Red;
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Both custom buttons clear the text, which makes Value NaN and ValueObject null.
        /// </summary>
        private void DoubleInputBaseGh_ButtonCustom2Click(object sender, EventArgs e)
        {
            this.Text = string.Empty;
        }

        private void DoubleInputBaseGh_ButtonCustomClick(object sender, EventArgs e)
        {
            this.Text = string.Empty;
        }

        #region Methodes d'implémentation de ISupportInitialize
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
        #endregion
    }
}
