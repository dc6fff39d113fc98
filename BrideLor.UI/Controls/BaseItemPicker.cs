/*
 * Provides an abstract text box with a drop-down search grid for picking one item; subclasses
 * supply exact-match lookup, grid filling and property setup. Enter, Tab and Leave try an exact
 * match on the typed text. When Enter finds none, or Down is pressed, the drop-down opens with a
 * search string, and a grid selection sets Value. Setting Value locks the text while an item is
 * held and raises ValueChanged. When hosted as a GroupGridView editing control, the row index
 * loads Value from the row object, and each later change is written back through the column's
 * ColumnInfo. IsValid checks Mandatory and the optional extra check and reports the result through
 * an ErrorProvider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using System.Reflection;
using BrideLor.UI.GroupGrid;


namespace BrideLor.UI.Controls {
    [ToolboxBitmap(typeof(BaseItemPicker), "search.ico")]
    public abstract class BaseItemPicker : TextBoxDropDown, IDataBindingControl, IDataGridViewEditingControl {
        protected BaseItemSearchGrid referentielItemSearchGrid1;
        private System.ComponentModel.IContainer components = null;

        public delegate bool additionalCheckDelegate(out string message);
        /// <summary>
        /// Returns false to fail validation; its message is appended to the error text whatever the
        /// result.
        /// </summary>
        public additionalCheckDelegate AdditionnalChecks;

        private string _errorString = string.Empty;

        private Type _boundType;
		private string _boundProperty = string.Empty;
        private ErrorProvider _errorProvider = new ErrorProvider();
		private object _currentValue = null;
		/// <summary>
		/// Backing delegate for the public ValueChanged event, raised from the Value setter.
		/// </summary>
		private EventHandler ValueChangedEvent;
		
		/// <summary>
		/// Boundtype doit etre renseigné pour l'initialisation automatique ainsi qu'une implémentation par classe de resetProperties
		/// </summary>
		public Type BoundType {
			get { return _boundType; }
			set { 
				_boundType = value;
				// resetProperties runs on every assignment, so each subclass reconfigures itself
				// whenever the type or property changes.
				resetProperties();
			}
		}
		
		#region IDataBindingControl Members
		
		public string BoundProperty {
			get { return _boundProperty; }
			set { _boundProperty = value; resetProperties();}
		}
		
		#region IDataGridViewEditingControl Members
		private DataGridView _dgv;

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle) {
			
		}

		DataGridView IDataGridViewEditingControl.EditingControlDataGridView {
			get {
				return _dgv;
			}
			set {
				_dgv = value;
                // From here on every Value change writes back to the grid's row object.
                this.ValueChanged += new EventHandler(BaseItemPicker_ValueChanged);
			}
		}

        void BaseItemPicker_ValueChanged(object sender, EventArgs e) {
            // The grid must be a GroupGridView whose current column's Tag is a ColumnInfo; the
            // value is written into that property of the row object, and the row is then redrawn.
            object s= (_dgv as GroupGridView).GetObjectAt(_rowIndex);
            PropertyInfo p= ((_dgv as GroupGridView).Columns[(_dgv as GroupGridView).CurrentCell.ColumnIndex].Tag as ColumnInfo).PropertyInfo;
            p.SetValue(s, Value, null);
            (_dgv as GroupGridView).RefreshRow(_rowIndex);
        }

        object IDataGridViewEditingControl.EditingControlFormattedValue {
			get {
				return Value;
			}
			set {
				// Only the text changes; Value is not set here.
				Text = Convert.ToString(value);
			}
		}

        private int _rowIndex;

		/// <summary>
		/// The grid must be assigned before the row index, because the setter reads the row object
		/// through it to load Value.
		/// </summary>
		int IDataGridViewEditingControl.EditingControlRowIndex {
			get {
				return _rowIndex;
			}
			set {
				_rowIndex = value;
                object s = (_dgv as GroupGridView).GetObjectAt(_rowIndex);
                PropertyInfo p = ((_dgv as GroupGridView).Columns[(_dgv as GroupGridView).CurrentCell.ColumnIndex].Tag as ColumnInfo).PropertyInfo;
                // Loading Value raises ValueChanged, which writes the same value back and
                // refreshes the row.
                Value = p.GetValue(s, null);
 			}
		}

		bool IDataGridViewEditingControl.EditingControlValueChanged {
			get {
				// Always true, so the grid always treats the cell as changed when committing an
				// edit.
				return true;
			}
			set {
				
			}
		}

		bool IDataGridViewEditingControl.EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey) {
			return dataGridViewWantsInputKey;
		}

		Cursor IDataGridViewEditingControl.EditingPanelCursor {
			get { return null; }
		}

        object IDataGridViewEditingControl.GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) {
            return Convert.ToString(Value);
		}

		void IDataGridViewEditingControl.PrepareEditingControlForEdit(bool selectAll) {
			
		}

		bool IDataGridViewEditingControl.RepositionEditingControlOnValueChange {
			get {
				return true;
			}
		}
		#endregion

        bool IDataBindingControl.ReadOnly {
            get {
                return this.ReadOnly;
            }
            set {
                this.ReadOnly = value;
            }
        }
		#endregion

		public void ResetSearchControl() {
            referentielItemSearchGrid1.Reset();
        }

		public event EventHandler ValueChanged {
			add { this.ValueChangedEvent += value; }
			remove { this.ValueChangedEvent -= value; }
		}
			
		public object Value{
			get {
				return _currentValue;
			}
			set {
				_currentValue = value;
				// A held item makes the text read-only; setting null makes it editable again for a
				// new search.
				if (!DesignMode)
					this.ReadOnly = (_currentValue != null);

				// Setting Text fires TextChanged; a non-empty text would open the drop-down
				// through BaseItemPicker_TextChanged if that handler is wired.
				this.Text=Convert.ToString(_currentValue);
				// Puts the caret at the start, so the beginning of the text stays visible.
				this.SelectionStart = 0;
				if (ValueChangedEvent != null) {
					ValueChangedEvent(this, new EventArgs());
				}
			}
		}
		
		public string DisplayName {
			get { return displayName; }
			set { displayName = value; }
		}
		
		public string Description {
			get { return description; }
			set { description = value; }
		}

		public bool Mandatory {
			get { return mandatory; }
			set { mandatory = value; }
		}
		
		public PropertyLabel PropertyLabel {
			get { return propertyLabel; }
			set { propertyLabel = value; }
		}

		public virtual Boolean IsValid {
			get { 
				// Each read also refreshes the ErrorProvider message, so reading IsValid has a
				// visible side effect.
				return checkValid(); 
			}
		}

        public BaseItemPicker() {
            InitializeComponent();
            // The search grid is created in InitializeComponent, so it can be linked back to this
            // picker only afterwards.
            referentielItemSearchGrid1.Picker = this;
        }

        public BaseItemPicker(IContainer container) {
            container.Add(this);
            InitializeComponent();
            referentielItemSearchGrid1.Picker = this;
        }

        public ErrorProvider ErrorProvider {
            get { return _errorProvider; }
        }

        #region codageComportement

        private void BaseItemPicker_TextChanged(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(this.Text)) return;
            string search = this.Text;
            // Clearing the text re-enters this handler, which then returns at the empty check.
            this.Text = string.Empty;
            this.ShowDropDown();
            referentielItemSearchGrid1.SearchString = search;
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// For example, with no Value and "AB12" typed, Enter looks up "AB12": a match becomes the
        /// Value, otherwise the drop-down opens searching "AB12".
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == Keys.Return && Value == null) {
                object o = findExactMatch(this.Text);
                if (o != null) {
                    Value = o;
                } else {
                    this.ShowDropDown();
                    referentielItemSearchGrid1.SearchString = this.Text;
                    Value = null;
                }
                // Returning true consumes Enter so the form's accept button does not also react.
                return true;
            } else if (keyData == Keys.Tab) {
                object o = findExactMatch(this.Text);
                if (o != null) {
                    Value = o;
                }
                // Tab still goes to the base so focus moves on after any match.
                return base.ProcessCmdKey(ref msg, keyData);
                
            } else if (((keyData == Keys.Delete) || (keyData == Keys.Back)) && Value != null) {
                // Clearing Value also clears the text and lifts read-only; the key then reaches
                // the base.
                Value = null;
                
            } else if (keyData == Keys.Down) {
                if (Value == null) {
                    referentielItemSearchGrid1.SearchString = this.Text;
                } else {
                    // With an item already held, the drop-down opens with an empty search string
                    // rather than the item's text.
                    referentielItemSearchGrid1.SearchString = string.Empty;
                }
                this.ShowDropDown();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Recupere le cas échéant le code exact de l'élément saisi manuellement avec la valeur du code et 
        /// la valeur de la description ou null si pas de correspondance
        /// </summary>
        /// <param name="searchString"></param>
        /// <returns></returns>
        protected abstract object findExactMatch(string searchString);

        private void referentielItemSearchGrid1_ItemSelected(object sender, object selectedItem) {
            Value = selectedItem;
            // Value is set before closing, so ValueChanged fires while the drop-down is still
            // open.
            CloseDropDown();
        }

        public abstract void FillSearchGrid(DataGridView dataGridView, string p);
        
        private void BaseItemPicker_PopupOpen(object sender, EventArgs e) {
            // Any exception while opening is ignored, so a failure here leaves the drop-down open.
            try {
                this.BackColor = Color.LightGray;
                referentielItemSearchGrid1.SearchString = this.Text;               
            } catch { }
        }

        private void BaseItemPicker_PopupClose(object sender, EventArgs e) {
            try {
                this.BackColor = SystemColors.Window;
            } catch { }
        }
        #endregion
        
        #region MethodesPrivees
        private bool checkValid() {
            // For example, Mandatory true, no Value and an extra check returning false with "X"
            // give the mandatory message, a new line, then "X", and the result is false.
            bool isValidMandatory = Mandatory == false || Value != null;
            updateErrorString(isValidMandatory);
            bool isValidCheckAddition = true;
            if (AdditionnalChecks != null) {
                string message;
                isValidCheckAddition = AdditionnalChecks(out message);
                if (!string.IsNullOrEmpty(_errorString))
                    _errorString += Environment.NewLine;
                _errorString += message;

            }
            _errorProvider.SetError(this, _errorString);
            return isValidMandatory && isValidCheckAddition;

        }

        private void updateErrorString(bool isValidMandatory) {
            string isValidMandatoryMessage = "Champ obligatoire non renseigné.";
            // Resets the shared error text on every validation; checkValid then appends to it.
            _errorString = string.Empty;
            if (!isValidMandatory)
                _errorString = isValidMandatoryMessage;
            _errorProvider.SetError(this, _errorString);
        }

        public override string ToString() {
            return DisplayName + " : " + base.ToString();
        }

        #endregion

        private void BaseItemPicker_Leave(object sender, EventArgs e) {
            // A text with no exact match leaves Value and the text as they were.
            object o = findExactMatch(this.Text);
            if (o != null) {
                Value = o;
            }
        }

        private string displayName;
		private string description;
		private bool mandatory;
		private PropertyLabel propertyLabel;
		
		
		public abstract void resetProperties();

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The ErrorProvider is created by a field initializer rather than through components,
            // so it is disposed here.
            if (disposing) _errorProvider.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseItemPicker));
            this.referentielItemSearchGrid1 = new BaseItemSearchGrid();
            this.SuspendLayout();
            // 
            // referentielItemSearchGrid1
            // 
            this.referentielItemSearchGrid1.BackColor = System.Drawing.Color.White;
            this.referentielItemSearchGrid1.Location = new System.Drawing.Point(0, 0);
            this.referentielItemSearchGrid1.Name = "referentielItemSearchGrid1";
            this.referentielItemSearchGrid1.Picker = null;
            this.referentielItemSearchGrid1.SearchString = "";
            this.referentielItemSearchGrid1.Size = new System.Drawing.Size(497, 318);
            this.referentielItemSearchGrid1.TabIndex = 0;
            this.referentielItemSearchGrid1.ItemSelected += new BaseItemSearchGrid.ItemSelectedEventHandler(this.referentielItemSearchGrid1_ItemSelected);
            // 
            // BaseItemPicker
            // 
            this.ButtonDropDown.Image = ((System.Drawing.Image)(resources.GetObject("ReferentielItemPicker.ButtonDropDown.Image")));
            this.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.CtrlF;
            this.DropDownControl = this.referentielItemSearchGrid1;
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.WatermarkText = "Saisissez le code";
            this.PopupOpen += new System.EventHandler(this.BaseItemPicker_PopupOpen);
            this.PopupClose += new System.EventHandler(this.BaseItemPicker_PopupClose);
            this.Leave += new System.EventHandler(this.BaseItemPicker_Leave);
            this.ResumeLayout(false);
        }
    }
}
