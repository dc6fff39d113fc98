using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using System.Drawing;

namespace BrideLor.UI.Controls
{
    /// <summary>
    /// Text box for whole numbers. Value reports int.MinValue, and ValueObject null, whenever the
    /// text is empty or does not parse, so an entered int.MinValue cannot be told apart from an
    /// empty box.
    /// </summary>
    public class Int32InputBaseGh : TextBoxX, ISupportInitialize
    {
        #region Constructeur / Destructeur
        public Int32InputBaseGh()
            : base()
        {
            this.InitializeComponent();
            // Subscribed after InitializeComponent, so ValueObjectChanged is raised for text
            // changes made from then on.
            this.TextChanged += new EventHandler(Int32InputBaseGh_TextChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Attributs
        // Composants internes
        private System.ComponentModel.IContainer components = null;

        // valeurs min et max du controle
        private int? _minValue = null;
        private int? _maxValue = null;

        private InputButtonSettings _buttonFreeText = new InputButtonSettings();
        private ElementStyle _backGroundStyle = new ElementStyle();

        private int _prevStart = 0;
        private string _previousText = "";
        #endregion

        #region Evenements
        public event EventHandler ValueObjectChanged;

        void Int32InputBaseGh_TextChanged(object sender, EventArgs e)
        {
            // Raised on every text change, whether the text is valid or not, with null event
            // arguments.
            if (ValueObjectChanged != null) this.ValueObjectChanged(this, null);
        }
        #endregion 

        #region proprietes de masquage

        /// <summary>
        /// Fonction non disponible pour ce controle
        /// </summary>
        [Browsable(false)]
        new public ElementStyle Border { get { return base.Border; } }

        private bool _allowEmptyState = false;

        /// <summary>
        /// Fonction non disponible pour ce controle
        /// </summary>
        public bool AllowEmptyState
        {
            get { return _allowEmptyState; }
            set { _allowEmptyState = value; }
        }
 
        private string _displayFormat = null;
   
        /// <summary>
        /// Fonction non disponible pour ce controle
        /// </summary>
        public string DisplayFormat
        {
            get { return _displayFormat; }
            set { _displayFormat = value; }
        }

        private bool _autoOverwrite = false;

        /// <summary>
        /// Fonction non disponible pour ce controle
        /// </summary>
        public bool AutoOverwrite
        {
            get { return _autoOverwrite; }
            set { _autoOverwrite = value; }
        }

        /// <summary>
        /// Fonction non disponible pour ce controle
        /// </summary>
        [Browsable(false)]
        new public bool Multiline
        {
            get { return base.Multiline;  }
        }

        /// <summary>
        /// Fonction non disponible pour ce controle
        /// </summary>
        [Browsable(false)]
        new public bool WordWrap
        {
            get { return base.WordWrap; }
        }

        /// <summary>
        /// Fonction non disponible pour ce controle
        /// </summary>
        [Browsable(false)]
        new public HorizontalAlignment TextAlign
        {
            // Assignments are ignored; the alignment stays whatever the base control holds.
            get { return base.TextAlign; }
            set { }
        }
        #endregion

        /// <summary>
        /// Bouton d'effacement du texte
        /// </summary>
        public InputButtonSettings ButtonFreeText
        {
            get { return _buttonFreeText; }            
        }

        /// <summary>
        /// style d'apparence du controle
        /// </summary>
        public ElementStyle BackgroundStyle
        {
            get { return _backGroundStyle; }
            set { _backGroundStyle = value; }
        }

        /// <summary>
        /// Valeur minimum
        /// </summary>
        public int? MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        /// <summary>
        /// Valeur maximum
        /// </summary>
        public int? MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        private int _increment;

        /// <summary>
        /// Fonction non disponible pour ce controle
        /// </summary>
        [Browsable(false)]  
        public int Increment
        {
            get { return _increment; }
            set { _increment = value; }
        }

        private bool _showUpDown;

        /// <summary>
        /// Fonction non disponible pour ce controle
        /// </summary>
        [Browsable(false)]  
        public bool ShowUpDown
        {
            get { return _showUpDown; }
            set { _showUpDown = value; }
        }

        private bool _separateursMilliers = true;

        /// <summary>
        /// Indique si des separateurs de milliers sont ajoutés dans le texte
        /// </summary>
        public bool SeparateurMilliers
        {
            get { return _separateursMilliers; }
            set { _separateursMilliers = value; }
        }

        /// <summary>
        /// valeur du controle stockée sous forme d'entier ou int32.MinValue si le controle est vide ou invalide
        /// </summary>
        public int Value
        {
            get
            {
                int val;

                // Space is the only group separator, so "1 234 567" reads as 1234567. The new
                // NumberFormatInfo is culture-independent, so regional settings play no part.
                NumberFormatInfo sep = new NumberFormatInfo();
                sep.NumberGroupSeparator = " ";

                bool parseOK = Int32.TryParse(Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite, sep, out val);


                if (parseOK) return val;
                else return int.MinValue;
            }
            set
            {
                // int.MinValue clears the box. Other values are written without separators,
                // because grouping is only applied while the user types.
                if (int.MinValue == value) Text = string.Empty;
                else Text = Convert.ToString(value);
            }
        }

        /// <summary>
        /// Valeur du controle affecté à une propriété de type nullable int (int?)
        /// retourne null si le controle est vide ou invalide
        /// </summary>
        public object ValueObject
        {
            get
            {
                int val = this.Value;
                if (val == int.MinValue) return null;
                return val;
            }
            set
            {
                // Anything that is not a boxed int, including null, clears the text.
                if (value is int) this.Value = (int)value;
                else this.Text = null;
            }
        }

        public bool IsEmpty { get { return ValueObject == null;} }

        /// <summary>
        /// Inside this class Text reads and writes the TextBoxX text; code outside the class still
        /// reaches the inherited public Text.
        /// </summary>
        private string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        #region overrided methods

        /// <summary>
        /// Evénement de désactivation du composant
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Evénement interceptant la frappe clavier utilisateur
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Keys fall into three groups. Control keys go to the base box unchanged. Digits,
            // letters, ',', '.' and '-' are checked. Everything else is swallowed.
            this._prevStart = this.SelectionStart;
            this._previousText = this.Text;

            char keychar = e.KeyChar;
            if (char.GetUnicodeCategory(keychar) == UnicodeCategory.Control)
            {
                Console.WriteLine("{0} CONTROL", e.KeyChar);
                base.OnKeyPress(e);
            }
            else if (char.IsDigit(keychar) || char.IsLetter(keychar) || keychar == ',' || keychar == '.' || keychar == '-')
            {

                //Les . sont convertis en ,
                if (keychar == '.') keychar = ',';
                Console.WriteLine("{0} LETTER_OR_DIGIT", e.KeyChar);

                // position du curseur, longueur de selection
                int start = this.SelectionStart;
                int len = this.SelectionLength;

                int oldTextlength = this.Text.Length;
                string text = this.Text;

                // si du texte est sélectionné on l'enlève avant de l'ajouter le caractère tapé par l'utilisateur
                if (len > 0)
                {
                    text = this.Text.Substring(0, start) + this.Text.Substring(start + len);
                    oldTextlength = text.Length;
                }

                // caractères à ajouter à l'endroit du curseur
                string inserttext = keychar == '-' ? "-0" : keychar.ToString();
                // The check runs on the text with the key inserted; a "-" is checked as "-0", so a
                // lone leading "-" is accepted, while letters, ',' and '.' make the parse fail. A
                // digit is checked alone, so every value up to int.MaxValue can be typed.
                string newText = text.Insert(start, inserttext);

                // This text, without the extra "0", is what gets formatted and shown.
                text = text.Insert(start, keychar.ToString());

                // validation de la chaine
                int parsed;
                // Parse method does not work with thousands
                NumberFormatInfo sep = new NumberFormatInfo();
                sep.NumberGroupSeparator = " ";
                bool parseOK = Int32.TryParse(newText, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite, sep, out parsed);

                if (parseOK)
                {
                    // Accepted keys are applied by setting Text here, so the base box must not
                    // insert the character a second time.
                    e.Handled = true;

                    string txt = formatString(text);

                    // si il y a eu des changements dans le texte
                    if (this.Text != txt)
                    {
                        // The caret moves by the growth in length. With "1234" and the caret at 4,
                        // typing "5" gives "12 345" (6 chars) against 4 before, so the caret goes
                        // to 4 + 6 - 4 = 6. When a selection was replaced, the old length is
                        // measured after it was removed.
                        int prevstart = this.SelectionStart;

                        // on met à jour le texte de la zone de saisie avec la nouvelle valeur
                        this.Text = txt;

                        // et on modifie la position du curseur si le texte a changé de taille
                        this.SelectionStart = prevstart + txt.Length - oldTextlength;
                    }
                }
                else
                {
                    // Handled is set before calling the base, so the rejected character is not
                    // inserted and the text stays as it was.
                    e.Handled = true;
                    base.OnKeyPress(e);
                }
            }
            else
            {
                Console.WriteLine("{0} OTHER", e.KeyChar);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Evénement interceptant l'appui d'une touche clavier
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            _prevStart = this.SelectionStart;
            _previousText = this.Text;
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Evénement levé lorsque le texte du controle a changé
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Empty or unparseable text turns red and a parseable number turns black. The colour
            // is set before the base raises TextChanged, so handlers already see it.
            NumberFormatInfo sep = new NumberFormatInfo();
            sep.NumberGroupSeparator = " ";

            int val;
            this.ForeColor = Int32.TryParse(this.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite, sep, out val) ? Color.Black : Color.Red;
                
            base.OnTextChanged(e);
        }
        #endregion

        #region implementation d'interfaces
        public void BeginInit()
        {

        }

        public void EndInit()
        {

        }
        #endregion

        #region methodes privees

        /// <summary>
        /// Methode utilitaire permettant le retrait puis l'ajout des séparateurs de milliers
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string formatString(string str)
        {
            // Rebuilds the thousands groups of the text produced by a key press. When
            // SeparateurMilliers is off, the text is returned exactly as typed.
            if (!_separateursMilliers) return str;
            string inputText = str;
            inputText = inputText.Trim();

            // suppression des espaces
            string outputText = "";
            // All spaces are removed first so that old groups do not shift the new ones.
            for (int i = 0; i < inputText.Length; i++)
            {
                if (inputText[i] != ' ')
                    outputText += inputText[i];
            }

            inputText = outputText;

            // ajout de séparateurs
            string output = null;

            // Text containing 'e' or 'E' is returned without regrouping and is only stripped of
            // spaces.
            if (inputText.Contains("e") || inputText.Contains("E"))
            {
                output = inputText;
            }
            else
            {
                output = "";

                // Only the characters before the first ',' are grouped; with no ',' the whole text
                // counts.
                int sepPos = inputText.IndexOf(",");

                if (sepPos < 0) sepPos = inputText.Length;
                int ind = 0;

                // Groups are built from the right: "123456" gives "123 456". A space goes in only
                // when a digit comes before the group, so "-123" keeps its sign against the digits.
                for (int i = sepPos - 1; i >= 0; i--)
                {
                    output = inputText[i] + output;
                    ind++;
                    if (ind % 3 == 0 && i > 0 && char.IsDigit(inputText[i - 1]))
                        output = string.Format(" {0}", output);
                }


                for (int i = sepPos + 1; i < inputText.Length; i++)
                {
                    output = output + inputText[i];
                }

                output = output.Trim();
            }


            return output;
        }

        /// <summary>
        /// bouton d'effacement du texte
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Int32InputBaseGh_ButtonCustom2Click(object sender, EventArgs e)
        {
            // Clearing the text makes Value int.MinValue and ValueObject null, and turns the text
            // red.
            Text = string.Empty;
        }

        /// <summary>
        /// bouton d'effacement du texte
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Int32InputBaseGh_ButtonCustomClick(object sender, EventArgs e)
        {
            Text = string.Empty;
        }

        #endregion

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
            // 
            // ButtonCustom
            // 
            this.ButtonCustom.Image = global::BrideLor.UI.Properties.Resources.smallDelete;
            this.ButtonCustom.Visible = true;
            this.MaximumSize = new System.Drawing.Size(1200, 40);
            this.Size = new System.Drawing.Size(0, 20);
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ButtonCustom2Click += new System.EventHandler(this.Int32InputBaseGh_ButtonCustom2Click);
            this.ButtonCustomClick += new System.EventHandler(this.Int32InputBaseGh_ButtonCustomClick);
            this.ResumeLayout(false);
        }
    }
}
