using Telerik.WinControls.Data;

namespace RenveLix
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmEditPatternData : System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.TableLayoutPanel TableLayoutPanel1;
        internal System.Windows.Forms.Button OK_Button;
        internal System.Windows.Forms.Button Cancel_Button;
        private Telerik.WinControls.UI.RadListView rlvPatternData;
        internal System.Windows.Forms.Label Label1;
        private Telerik.WinControls.UI.RadTextBox rtbPatternTitle;
        internal System.Windows.Forms.ContextMenuStrip cmsEditPattern;
        internal System.Windows.Forms.ToolStripMenuItem AddToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator ToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem MoveUpToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem MoveDownToolStripMenuItem;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel1;
        private Telerik.WinControls.UI.RadTextBox tbDay;
        internal System.Windows.Forms.Label Label3;
        private Telerik.WinControls.UI.RadTextBox tbNight;
        internal System.Windows.Forms.Label label4;
        private Telerik.WinControls.UI.RadDropDownList rddlSync;
        internal System.Windows.Forms.TableLayoutPanel TableLayoutPanel2;
        internal System.Windows.Forms.Button btLoad;
        internal System.Windows.Forms.Button btSave;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.


        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.OK_Button = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.rlvPatternData = new Telerik.WinControls.UI.RadListView();
            this.Label1 = new System.Windows.Forms.Label();
            this.rtbPatternTitle = new Telerik.WinControls.UI.RadTextBox();
            this.cmsEditPattern = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.MoveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MoveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reverseOrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Label2 = new System.Windows.Forms.Label();
            this.FlowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tbDay = new Telerik.WinControls.UI.RadTextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.tbNight = new Telerik.WinControls.UI.RadTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rddlSync = new Telerik.WinControls.UI.RadDropDownList();
            this.lblDuty = new System.Windows.Forms.Label();
            this.TableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btLoad = new System.Windows.Forms.Button();
            this.cbPreview = new System.Windows.Forms.CheckBox();
            this.btSave = new System.Windows.Forms.Button();
            this.TableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.rlvPatternData).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.rtbPatternTitle).BeginInit();
            this.cmsEditPattern.SuspendLayout();
            this.FlowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.tbDay).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.tbNight).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.rddlSync).BeginInit();
            this.TableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // TableLayoutPanel1
            // 
            this.TableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.TableLayoutPanel1.ColumnCount = 2;
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0F));
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0F));
            this.TableLayoutPanel1.Controls.Add(this.OK_Button, 0, 0);
            this.TableLayoutPanel1.Controls.Add(this.Cancel_Button, 1, 0);
            this.TableLayoutPanel1.Location = new System.Drawing.Point(509, 434);
            this.TableLayoutPanel1.Name = "TableLayoutPanel1";
            this.TableLayoutPanel1.RowCount = 1;
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.0F));
            this.TableLayoutPanel1.Size = new System.Drawing.Size(146, 29);
            this.TableLayoutPanel1.TabIndex = 0;
            // 
            // OK_Button
            // 
            this.OK_Button.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.OK_Button.Location = new System.Drawing.Point(3, 3);
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.Size = new System.Drawing.Size(67, 23);
            this.OK_Button.TabIndex = 0;
            this.OK_Button.Text = "OK";
            this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Location = new System.Drawing.Point(76, 3);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(67, 23);
            this.Cancel_Button.TabIndex = 1;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
            // 
            // rlvPatternData
            // 
            this.rlvPatternData.AllowColumnReorder = false;
            this.rlvPatternData.AllowRemove = false;
            this.rlvPatternData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rlvPatternData.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rlvPatternData.Font = new System.Drawing.Font("Consolas", 9F);
            this.rlvPatternData.HeaderHeight = 20F;
            this.rlvPatternData.ItemSpacing = -1;
            this.rlvPatternData.Location = new System.Drawing.Point(12, 60);
            this.rlvPatternData.MultiSelect = true;
            this.rlvPatternData.Name = "rlvPatternData";
            // 
            // rlvPatternData.RootElement
            // 
            this.rlvPatternData.RootElement.ControlBounds = new System.Drawing.Rectangle(12, 60, 120, 95);
            this.rlvPatternData.ShowGridLines = true;
            this.rlvPatternData.Size = new System.Drawing.Size(640, 353);
            this.rlvPatternData.TabIndex = 1;
            this.rlvPatternData.ThemeName = "Office2013Light";
            this.rlvPatternData.ViewType = Telerik.WinControls.UI.ListViewType.DetailsView;
            this.rlvPatternData.SelectedItemChanged += new System.EventHandler(this.rlvPatternData_SelectedItemChanged);
            this.rlvPatternData.CellFormatting += new Telerik.WinControls.UI.ListViewCellFormattingEventHandler(this.rlvPatternData_CellFormatting);
            this.rlvPatternData.ItemEditing += new Telerik.WinControls.UI.ListViewItemEditingEventHandler(this.rlvPatternData_ItemEditing);
            this.rlvPatternData.ItemEdited += new Telerik.WinControls.UI.ListViewItemEditedEventHandler(this.rlvPatternData_ItemEdited);
            this.rlvPatternData.ItemValueChanging += new Telerik.WinControls.UI.ListViewItemValueChangingEventHandler(this.rlvPatternData_ItemValueChanging);
            this.rlvPatternData.ColumnCreating += new Telerik.WinControls.UI.ListViewColumnCreatingEventHandler(this.rlvPatternData_ColumnCreating);
            this.rlvPatternData.DoubleClick += new System.EventHandler(this.rlvPatternData_DoubleClick);
            this.rlvPatternData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rlvPatternData_KeyDown);
            this.rlvPatternData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rlvPatternData_MouseDown);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(3, 3);
            this.Label1.Name = "Label1";
            this.Label1.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.Label1.Size = new System.Drawing.Size(67, 19);
            this.Label1.TabIndex = 2;
            this.Label1.Text = "Pattern Title:";
            // 
            // rtbPatternTitle
            // 
            this.rtbPatternTitle.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rtbPatternTitle.Location = new System.Drawing.Point(76, 6);
            this.rtbPatternTitle.Name = "rtbPatternTitle";
            this.rtbPatternTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // rtbPatternTitle.RootElement
            // 
            this.rtbPatternTitle.RootElement.ControlBounds = new System.Drawing.Rectangle(76, 6, 100, 20);
            this.rtbPatternTitle.RootElement.StretchVertically = true;
            this.rtbPatternTitle.Size = new System.Drawing.Size(179, 21);
            this.rtbPatternTitle.TabIndex = 5;
            this.rtbPatternTitle.TextChanged += new System.EventHandler(this.rtbPatternTitle_TextChanged);
            // 
            // cmsEditPattern
            // 
            this.cmsEditPattern.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.AddToolStripMenuItem, this.DeleteToolStripMenuItem, this.ToolStripMenuItem1, this.MoveUpToolStripMenuItem, this.MoveDownToolStripMenuItem, this.reverseOrderToolStripMenuItem, this.toolStripMenuItem2, this.copyToolStripMenuItem, this.pasteToolStripMenuItem });
            this.cmsEditPattern.Name = "cmsEditPattern";
            this.cmsEditPattern.Size = new System.Drawing.Size(204, 170);
            // 
            // AddToolStripMenuItem
            // 
            this.AddToolStripMenuItem.Name = "AddToolStripMenuItem";
            this.AddToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.AddToolStripMenuItem.Text = "&Insert";
            this.AddToolStripMenuItem.Click += new System.EventHandler(this.ManipulateRow);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.DeleteToolStripMenuItem.Text = "&Delete";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.ManipulateRow);
            // 
            // ToolStripMenuItem1
            // 
            this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            this.ToolStripMenuItem1.Size = new System.Drawing.Size(200, 6);
            // 
            // MoveUpToolStripMenuItem
            // 
            this.MoveUpToolStripMenuItem.Name = "MoveUpToolStripMenuItem";
            this.MoveUpToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up)));
            this.MoveUpToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.MoveUpToolStripMenuItem.Text = "Move &Up";
            this.MoveUpToolStripMenuItem.Click += new System.EventHandler(this.ManipulateRow);
            // 
            // MoveDownToolStripMenuItem
            // 
            this.MoveDownToolStripMenuItem.Name = "MoveDownToolStripMenuItem";
            this.MoveDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down)));
            this.MoveDownToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.MoveDownToolStripMenuItem.Text = "Move D&own";
            this.MoveDownToolStripMenuItem.Click += new System.EventHandler(this.ManipulateRow);
            // 
            // reverseOrderToolStripMenuItem
            // 
            this.reverseOrderToolStripMenuItem.Name = "reverseOrderToolStripMenuItem";
            this.reverseOrderToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.reverseOrderToolStripMenuItem.Text = "&Reverse Order";
            this.reverseOrderToolStripMenuItem.Click += new System.EventHandler(this.ManipulateRow);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(200, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.ManipulateRow);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.ManipulateRow);
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(261, 3);
            this.Label2.Name = "Label2";
            this.Label2.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.Label2.Size = new System.Drawing.Size(71, 19);
            this.Label2.TabIndex = 7;
            this.Label2.Text = "Day Intensity:";
            // 
            // FlowLayoutPanel1
            // 
            this.FlowLayoutPanel1.Controls.Add(this.Label1);
            this.FlowLayoutPanel1.Controls.Add(this.rtbPatternTitle);
            this.FlowLayoutPanel1.Controls.Add(this.Label2);
            this.FlowLayoutPanel1.Controls.Add(this.tbDay);
            this.FlowLayoutPanel1.Controls.Add(this.Label3);
            this.FlowLayoutPanel1.Controls.Add(this.tbNight);
            this.FlowLayoutPanel1.Controls.Add(this.label4);
            this.FlowLayoutPanel1.Controls.Add(this.rddlSync);
            this.FlowLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.FlowLayoutPanel1.Name = "FlowLayoutPanel1";
            this.FlowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.FlowLayoutPanel1.Size = new System.Drawing.Size(652, 33);
            this.FlowLayoutPanel1.TabIndex = 8;
            // 
            // tbDay
            // 
            this.tbDay.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbDay.Location = new System.Drawing.Point(338, 6);
            this.tbDay.MaxLength = 4;
            this.tbDay.Name = "tbDay";
            this.tbDay.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // tbDay.RootElement
            // 
            this.tbDay.RootElement.ControlBounds = new System.Drawing.Rectangle(338, 6, 100, 20);
            this.tbDay.RootElement.StretchVertically = true;
            this.tbDay.Size = new System.Drawing.Size(51, 21);
            this.tbDay.TabIndex = 8;
            this.tbDay.LostFocus += new System.EventHandler(this.Intensity_lostFocus);
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(395, 3);
            this.Label3.Name = "Label3";
            this.Label3.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.Label3.Size = new System.Drawing.Size(77, 19);
            this.Label3.TabIndex = 9;
            this.Label3.Text = "Night Intensity:";
            // 
            // tbNight
            // 
            this.tbNight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbNight.Location = new System.Drawing.Point(478, 6);
            this.tbNight.MaxLength = 4;
            this.tbNight.Name = "tbNight";
            this.tbNight.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // tbNight.RootElement
            // 
            this.tbNight.RootElement.ControlBounds = new System.Drawing.Rectangle(478, 6, 100, 20);
            this.tbNight.RootElement.StretchVertically = true;
            this.tbNight.Size = new System.Drawing.Size(51, 21);
            this.tbNight.TabIndex = 10;
            this.tbNight.LostFocus += new System.EventHandler(this.Intensity_lostFocus);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(535, 3);
            this.label4.Name = "label4";
            this.label4.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.label4.Size = new System.Drawing.Size(34, 19);
            this.label4.TabIndex = 11;
            this.label4.Text = "Sync:";
            // 
            // rddlSync
            // 
            this.rddlSync.DropDownHeight = 160;
            this.rddlSync.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.rddlSync.Location = new System.Drawing.Point(575, 6);
            this.rddlSync.Name = "rddlSync";
            this.rddlSync.Size = new System.Drawing.Size(65, 20);
            this.rddlSync.TabIndex = 12;
            this.rddlSync.Text = "test";
            this.rddlSync.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.RddlSync_SelectedIndexChanged);
            // 
            // lblDuty
            // 
            this.lblDuty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDuty.Location = new System.Drawing.Point(247, 434);
            this.lblDuty.Name = "lblDuty";
            this.lblDuty.Size = new System.Drawing.Size(256, 29);
            this.lblDuty.TabIndex = 11;
            this.lblDuty.Text = "Duty:";
            this.lblDuty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TableLayoutPanel2
            // 
            this.TableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TableLayoutPanel2.ColumnCount = 3;
            this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.TableLayoutPanel2.Controls.Add(this.btLoad, 0, 0);
            this.TableLayoutPanel2.Controls.Add(this.cbPreview, 2, 0);
            this.TableLayoutPanel2.Controls.Add(this.btSave, 1, 0);
            this.TableLayoutPanel2.Location = new System.Drawing.Point(12, 434);
            this.TableLayoutPanel2.Name = "TableLayoutPanel2";
            this.TableLayoutPanel2.RowCount = 1;
            this.TableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100.0F));
            this.TableLayoutPanel2.Size = new System.Drawing.Size(229, 29);
            this.TableLayoutPanel2.TabIndex = 9;
            // 
            // btLoad
            // 
            this.btLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btLoad.Location = new System.Drawing.Point(3, 3);
            this.btLoad.Name = "btLoad";
            this.btLoad.Size = new System.Drawing.Size(69, 23);
            this.btLoad.TabIndex = 0;
            this.btLoad.Text = "Load...";
            this.btLoad.Click += new System.EventHandler(this.btLoad_Click);
            // 
            // cbPreview
            // 
            this.cbPreview.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPreview.Location = new System.Drawing.Point(155, 3);
            this.cbPreview.Name = "cbPreview";
            this.cbPreview.Size = new System.Drawing.Size(71, 23);
            this.cbPreview.TabIndex = 12;
            this.cbPreview.Text = "&Preview";
            this.cbPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbPreview.UseVisualStyleBackColor = true;
            this.cbPreview.CheckedChanged += new System.EventHandler(this.cbPreview_CheckedChanged);
            // 
            // btSave
            // 
            this.btSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btSave.Location = new System.Drawing.Point(78, 3);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(71, 23);
            this.btSave.TabIndex = 1;
            this.btSave.Text = "Save...";
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // frmEditPatternData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(667, 475);
            this.Controls.Add(this.lblDuty);
            this.Controls.Add(this.TableLayoutPanel2);
            this.Controls.Add(this.FlowLayoutPanel1);
            this.Controls.Add(this.rlvPatternData);
            this.Controls.Add(this.TableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 250);
            this.Name = "frmEditPatternData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Pattern Data";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmEditPatternData_FormClosing);
            this.Load += new System.EventHandler(this.frmEditPatternData_Load);
            this.Shown += new System.EventHandler(this.frmEditPatternData_Shown);
            this.Resize += new System.EventHandler(this.frmEditPatternData_Resize);
            this.TableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.rlvPatternData).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.rtbPatternTitle).EndInit();
            this.cmsEditPattern.ResumeLayout(false);
            this.FlowLayoutPanel1.ResumeLayout(false);
            this.FlowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.tbDay).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.tbNight).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.rddlSync).EndInit();
            this.TableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.Label lblDuty;
        private System.Windows.Forms.CheckBox cbPreview;
        private System.Windows.Forms.ToolStripMenuItem reverseOrderToolStripMenuItem;
    }
}
