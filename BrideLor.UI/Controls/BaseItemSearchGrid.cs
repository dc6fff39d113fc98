/*
 * A search box sits above a read-only grid. Each search clears the grid and asks Picker to refill
 * it from the typed text, so without a Picker the grid stays empty. The arrow keys move focus
 * between the box and the grid. Enter or a double-click raises ItemSelected with the selected
 * row's Tag, so whatever Picker stores in a row's Tag is what listeners receive.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace BrideLor.UI.Controls {
    public partial class BaseItemSearchGrid : UserControl {

        Panel panel1;
        DevComponents.DotNetBar.Controls.TextBoxX textBoxX1;
        BaseItemSearchDataGridView dataGridViewX1;
        DataGridViewTextBoxColumn cln_Code;
        DataGridViewTextBoxColumn cln_Nom;

        public BaseItemSearchGrid() {
            InitializeComponent();
        }

        public string SearchString {
            get { return textBoxX1.Text; }
            set {
                // The handler is detached so that assigning Text does not search twice. search()
                // then runs once explicitly before the handler is reattached. The designer never
                // wires TextChanged, so typing only triggers searches after this setter has run
                // once.
                textBoxX1.TextChanged -= textBoxX1_TextChanged;
                textBoxX1.Text = value;
                textBoxX1.Focus();
                textBoxX1.SelectionStart = textBoxX1.Text.Length;
                search();
                textBoxX1.TextChanged += textBoxX1_TextChanged;
            }
        }


        BaseItemPicker _Picker;
        public BaseItemPicker Picker { get { return _Picker; } set { _Picker = value; } }


        void search() {
            if (this.DesignMode) return;
            // Clearing first keeps the results of earlier searches from piling up when Picker adds
            // rows.
            dataGridViewX1.Rows.Clear();

            if (Picker != null) {
                Picker.FillSearchGrid(dataGridViewX1, textBoxX1.Text);
            }
        }

        public void Reset() {
            dataGridViewX1.Rows.Clear();
            // If SearchString has been set before, TextChanged is wired, so this also runs a
            // search with an empty string.
            textBoxX1.Text = string.Empty;
        }

        private void textBoxX1_TextChanged(object sender, EventArgs e) {
            search();
        }

        public event ItemSelectedEventHandler ItemSelected;
        public delegate void ItemSelectedEventHandler(object sender, object selectedItem);

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // Down in the box hands focus to the grid instead of moving the caret.
            if (keyData == Keys.Down && textBoxX1.Focused) {
                dataGridViewX1.Focus();
                return true;
            }
            else if (keyData == Keys.Up && dataGridViewX1.Focused && dataGridViewX1.SelectedRows.Count > 0 && dataGridViewX1.SelectedRows[0] == dataGridViewX1.Rows[0]) {
                textBoxX1.Focus();
                return true;
            }
            else if (keyData == Keys.Return && dataGridViewX1.SelectedRows.Count > 0) {
                object selectedItem = dataGridViewX1.SelectedRows[0].Tag;
                ItemSelected(this, selectedItem);
                return true;

            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void BaseItemSearchGrid_VisibleChanged(object sender, EventArgs e) {
            // This runs on both show and hide, putting the caret in the search box.
            textBoxX1.Focus();
        }

        private void dataGridViewX1_DoubleClick(object sender, EventArgs e) {
            if (dataGridViewX1.SelectedRows.Count > 0) {
                object selectedItem = dataGridViewX1.SelectedRows[0].Tag;
                ItemSelected(this, selectedItem);
            }
        }

        private void dataGridViewX1_CellMouseLeave(object sender, DataGridViewCellEventArgs e) {

        }

    }
}
