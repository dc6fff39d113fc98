namespace BrideLor.UI.GroupGrid
{
    partial class ColumnsSelector2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewEx = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.CHColumnName = new System.Windows.Forms.ColumnHeader();
            this.CHColumnDescription = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listViewEx
            // 
            this.listViewEx.AllowDrop = true;
            this.listViewEx.Border.Class = "ListViewBorder";
            this.listViewEx.CheckBoxes = true;
            this.listViewEx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CHColumnName,
            this.CHColumnDescription});
            this.listViewEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEx.FullRowSelect = true;
            this.listViewEx.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewEx.Location = new System.Drawing.Point(0, 0);
            this.listViewEx.MultiSelect = false;
            this.listViewEx.Name = "listViewEx";
            this.listViewEx.Size = new System.Drawing.Size(415, 446);
            this.listViewEx.TabIndex = 0;
            this.listViewEx.UseCompatibleStateImageBehavior = false;
            this.listViewEx.View = System.Windows.Forms.View.Details;
            this.listViewEx.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewEx_DrawItem);
            this.listViewEx.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewEx_DragDrop);
            this.listViewEx.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewEx_DragEnter);
            this.listViewEx.DragLeave += new System.EventHandler(this.listViewEx_DragLeave);
            this.listViewEx.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewEx_ItemDrag);
            this.listViewEx.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewEx_DragOver);
            this.listViewEx.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listViewEx_DrawSubItem);
            // 
            // CHColumnName
            // 
            this.CHColumnName.Text = "Colonne";
            this.CHColumnName.Width = 200;
            // 
            // CHColumnDescription
            // 
            this.CHColumnDescription.Text = "Description";
            this.CHColumnDescription.Width = 500;
            // 
            // ColumnsSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewEx);
            this.Name = "ColumnsSelector";
            this.Size = new System.Drawing.Size(415, 446);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.ListViewEx listViewEx;
        private System.Windows.Forms.ColumnHeader CHColumnName;
        private System.Windows.Forms.ColumnHeader CHColumnDescription;
    }
}
