namespace RenveLix
{
    partial class uc_PatternTable
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            this.rlvPatternData = new TextSizableRadListView();
            this.cmsConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiPatCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPatPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPatInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPatDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPatMoveSep = new System.Windows.Forms.ToolStripSeparator();
            this.cmiPatMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPatMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPatSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiPatEditPat = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPatEditFunc = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiEditFunctionParameters = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPatFuncRename = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPatChangeChannelPrefix = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.rlvPatternData)).BeginInit();
            this.cmsConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // rlvPatternData
            // 
            this.rlvPatternData.AllowArbitraryItemWidth = true;
            this.rlvPatternData.AllowColumnReorder = false;
            this.rlvPatternData.AllowDragDrop = true;
            this.rlvPatternData.AllowRemove = false;
            this.rlvPatternData.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rlvPatternData.CheckedMember = "Animate";
            this.rlvPatternData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rlvPatternData.EnableAnalytics = false;
            this.rlvPatternData.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // 
            // 
            // 
            this.rlvPatternData.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 120, 95);
            this.rlvPatternData.HeaderHeight = 24F;
            this.rlvPatternData.HotTracking = false;
            this.rlvPatternData.ItemSpacing = -1;
            this.rlvPatternData.Location = new System.Drawing.Point(0, 0);
            this.rlvPatternData.MultiSelect = true;
            this.rlvPatternData.Name = "rlvPatternData";
            this.rlvPatternData.ShowCheckBoxes = true;
            this.rlvPatternData.ShowGridLines = true;
            this.rlvPatternData.Size = new System.Drawing.Size(668, 389);
            this.rlvPatternData.TabIndex = 2;
            this.rlvPatternData.ThemeName = "Office2013Light";
            this.rlvPatternData.ViewType = Telerik.WinControls.UI.ListViewType.DetailsView;
            this.rlvPatternData.SelectedItemChanged += new System.EventHandler(this.RlvPatternData_SelectionChanged);
            this.rlvPatternData.ItemMouseDoubleClick += new Telerik.WinControls.UI.ListViewItemEventHandler(this.rlvPatternData_ItemMouseDoubleClick);
            this.rlvPatternData.ItemCheckedChanged += new Telerik.WinControls.UI.ListViewItemEventHandler(this.RlvPatternData_ItemCheckedChanged);
            this.rlvPatternData.VisualItemFormatting += new Telerik.WinControls.UI.ListViewVisualItemEventHandler(this.RlvPatternData_VisualItemFormatting);
            this.rlvPatternData.CellFormatting += new Telerik.WinControls.UI.ListViewCellFormattingEventHandler(this.RlvPatternData_CellFormatting);
            this.rlvPatternData.EditorRequired += new Telerik.WinControls.UI.ListViewItemEditorRequiredEventHandler(this.RlvPatternData_EditorRequired);
            this.rlvPatternData.ItemEditing += new Telerik.WinControls.UI.ListViewItemEditingEventHandler(this.RlvPatternData_ItemEditing);
            this.rlvPatternData.EditorInitialized += new Telerik.WinControls.UI.ListViewItemEditorInitializedEventHandler(this.RlvPatternData_EditorInitialized);
            this.rlvPatternData.ItemEdited += new Telerik.WinControls.UI.ListViewItemEditedEventHandler(this.RlvPatternData_ItemEdited);
            this.rlvPatternData.ItemValueChanging += new Telerik.WinControls.UI.ListViewItemValueChangingEventHandler(this.RlvPatternData_ItemValueChanging);
            this.rlvPatternData.ColumnCreating += new Telerik.WinControls.UI.ListViewColumnCreatingEventHandler(this.RlvPatternData_ColumnCreating);
            this.rlvPatternData.DoubleClick += new System.EventHandler(this.RlvPatternData_DoubleClick);
            this.rlvPatternData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RlvPatternData_KeyDown);
            this.rlvPatternData.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RlvPatternData_MouseClick);
            this.rlvPatternData.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rlvPatternData_MouseDoubleClick);
            // 
            // cmsConfig
            // 
            this.cmsConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiPatCopy,
            this.cmiPatPaste,
            this.cmiPatInsert,
            this.cmiPatDelete,
            this.cmiPatMoveSep,
            this.cmiPatMoveUp,
            this.cmiPatMoveDown,
            this.cmiPatSep2,
            this.cmiPatEditPat,
            this.cmiPatEditFunc,
            this.cmiEditFunctionParameters,
            this.cmiPatFuncRename,
            this.cmiPatChangeChannelPrefix});
            this.cmsConfig.Name = "cmsConfig";
            this.cmsConfig.Size = new System.Drawing.Size(216, 258);
            // 
            // cmiPatCopy
            // 
            this.cmiPatCopy.Name = "cmiPatCopy";
            this.cmiPatCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.cmiPatCopy.Size = new System.Drawing.Size(215, 22);
            this.cmiPatCopy.Text = "Copy";
            // 
            // cmiPatPaste
            // 
            this.cmiPatPaste.Name = "cmiPatPaste";
            this.cmiPatPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.cmiPatPaste.Size = new System.Drawing.Size(215, 22);
            this.cmiPatPaste.Text = "Paste";
            // 
            // cmiPatInsert
            // 
            this.cmiPatInsert.Name = "cmiPatInsert";
            this.cmiPatInsert.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.cmiPatInsert.Size = new System.Drawing.Size(215, 22);
            this.cmiPatInsert.Text = "Insert";
            // 
            // cmiPatDelete
            // 
            this.cmiPatDelete.Name = "cmiPatDelete";
            this.cmiPatDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.cmiPatDelete.Size = new System.Drawing.Size(215, 22);
            this.cmiPatDelete.Text = "Delete";
            // 
            // cmiPatMoveSep
            // 
            this.cmiPatMoveSep.Name = "cmiPatMoveSep";
            this.cmiPatMoveSep.Size = new System.Drawing.Size(212, 6);
            // 
            // cmiPatMoveUp
            // 
            this.cmiPatMoveUp.Name = "cmiPatMoveUp";
            this.cmiPatMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up)));
            this.cmiPatMoveUp.Size = new System.Drawing.Size(215, 22);
            this.cmiPatMoveUp.Text = "Move up";
            // 
            // cmiPatMoveDown
            // 
            this.cmiPatMoveDown.Name = "cmiPatMoveDown";
            this.cmiPatMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down)));
            this.cmiPatMoveDown.Size = new System.Drawing.Size(215, 22);
            this.cmiPatMoveDown.Text = "Move down";
            // 
            // cmiPatSep2
            // 
            this.cmiPatSep2.Name = "cmiPatSep2";
            this.cmiPatSep2.Size = new System.Drawing.Size(212, 6);
            // 
            // cmiPatEditPat
            // 
            this.cmiPatEditPat.Name = "cmiPatEditPat";
            this.cmiPatEditPat.Size = new System.Drawing.Size(215, 22);
            this.cmiPatEditPat.Text = "&Edit Pattern...";
            // 
            // cmiPatEditFunc
            // 
            this.cmiPatEditFunc.Name = "cmiPatEditFunc";
            this.cmiPatEditFunc.Size = new System.Drawing.Size(215, 22);
            this.cmiPatEditFunc.Text = "Edit Function";
            // 
            // cmiEditFunctionParameters
            // 
            this.cmiEditFunctionParameters.Name = "cmiEditFunctionParameters";
            this.cmiEditFunctionParameters.Size = new System.Drawing.Size(215, 22);
            this.cmiEditFunctionParameters.Text = "Edit Function &Parameters...";
            // 
            // cmiPatFuncRename
            // 
            this.cmiPatFuncRename.Name = "cmiPatFuncRename";
            this.cmiPatFuncRename.Size = new System.Drawing.Size(215, 22);
            this.cmiPatFuncRename.Text = "Rename Function";
            // 
            // cmiPatChangeChannelPrefix
            // 
            this.cmiPatChangeChannelPrefix.Name = "cmiPatChangeChannelPrefix";
            this.cmiPatChangeChannelPrefix.Size = new System.Drawing.Size(215, 22);
            this.cmiPatChangeChannelPrefix.Text = "Change Channel Prefix...";
            // 
            // uc_PatternTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rlvPatternData);
            this.Name = "uc_PatternTable";
            this.Size = new System.Drawing.Size(668, 389);
            ((System.ComponentModel.ISupportInitialize)(this.rlvPatternData)).EndInit();
            this.cmsConfig.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        // Context menu items.
        internal System.Windows.Forms.ContextMenuStrip cmsConfig;
        internal System.Windows.Forms.ToolStripMenuItem cmiPatCopy;
        internal System.Windows.Forms.ToolStripMenuItem cmiPatPaste;
        internal System.Windows.Forms.ToolStripMenuItem cmiPatInsert;
        internal System.Windows.Forms.ToolStripMenuItem cmiPatDelete;
        internal System.Windows.Forms.ToolStripSeparator cmiPatMoveSep;
        internal System.Windows.Forms.ToolStripMenuItem cmiPatMoveUp;
        internal System.Windows.Forms.ToolStripMenuItem cmiPatMoveDown;
        internal System.Windows.Forms.ToolStripSeparator cmiPatSep2;
        internal System.Windows.Forms.ToolStripMenuItem cmiPatEditPat;
        private System.Windows.Forms.ToolStripMenuItem cmiPatFuncRename;
        internal System.Windows.Forms.ToolStripMenuItem cmiPatChangeChannelPrefix;
        internal TextSizableRadListView rlvPatternData;
        internal System.Windows.Forms.ToolStripMenuItem cmiPatEditFunc;
        private System.Windows.Forms.ToolStripMenuItem cmiEditFunctionParameters;
    }
    }
