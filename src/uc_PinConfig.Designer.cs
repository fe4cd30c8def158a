using static RenveLix.Serialise;

namespace RenveLix {
    partial class uc_PinConfig {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripMenuItem editFunctionToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip cmsEditFunction;
		private System.Windows.Forms.ToolStripMenuItem editFunctionParametersToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem renameFunctionToolStripMenuItem;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);

        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.rlvPinConfig = new RenveLix.TextSizableRadListView();
			this.cmsEditFunction = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.editFunctionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editFunctionParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renameFunctionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.rlvPinConfig)).BeginInit();
			this.cmsEditFunction.SuspendLayout();
			this.SuspendLayout();
			// 
			// rlvPinConfig
			// 
			this.rlvPinConfig.AllowArbitraryItemWidth = true;
			this.rlvPinConfig.AllowColumnReorder = false;
			this.rlvPinConfig.AllowRemove = false;
			this.rlvPinConfig.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.rlvPinConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rlvPinConfig.EnableAnalytics = false;
			this.rlvPinConfig.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rlvPinConfig.HeaderHeight = 24F;
			this.rlvPinConfig.HotTracking = false;
			this.rlvPinConfig.ItemSpacing = -1;
			this.rlvPinConfig.Location = new System.Drawing.Point(0, 0);
			this.rlvPinConfig.MultiSelect = true;
			this.rlvPinConfig.Name = "rlvPinConfig";
			this.rlvPinConfig.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 120, 95);
			this.rlvPinConfig.ShowGridLines = true;
			this.rlvPinConfig.Size = new System.Drawing.Size(877, 457);
			this.rlvPinConfig.TabIndex = 4;
			this.rlvPinConfig.ThemeName = "Office2013Light";
			this.rlvPinConfig.ViewType = Telerik.WinControls.UI.ListViewType.DetailsView;
			this.rlvPinConfig.ItemMouseDoubleClick += new Telerik.WinControls.UI.ListViewItemEventHandler(this.rlvPinConfig_ItemMouseDoubleClick);
			this.rlvPinConfig.CellFormatting += new Telerik.WinControls.UI.ListViewCellFormattingEventHandler(this.RlvPinConfig_CellFormatting);
			this.rlvPinConfig.EditorRequired += new Telerik.WinControls.UI.ListViewItemEditorRequiredEventHandler(this.RlvPinConfig_EditorRequired);
			this.rlvPinConfig.ItemEditing += new Telerik.WinControls.UI.ListViewItemEditingEventHandler(this.RlvPinConfig_ItemEditing);
			this.rlvPinConfig.EditorInitialized += new Telerik.WinControls.UI.ListViewItemEditorInitializedEventHandler(this.RlvPinConfig_EditorInitialized);
			this.rlvPinConfig.ItemValueChanged += new Telerik.WinControls.UI.ListViewItemValueChangedEventHandler(this.RlvPinConfig_ItemValueChanged);
			this.rlvPinConfig.ItemValueChanging += new Telerik.WinControls.UI.ListViewItemValueChangingEventHandler(this.RlvPinConfig_ItemValueChanging);
			this.rlvPinConfig.ColumnCreating += new Telerik.WinControls.UI.ListViewColumnCreatingEventHandler(this.RlvPinConfig_ColumnCreating);
			this.rlvPinConfig.DoubleClick += new System.EventHandler(this.RlvPinConfig_DoubleClick);
			this.rlvPinConfig.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RlvPinConfig_MouseClick);
			this.rlvPinConfig.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rlvPinConfig_MouseDoubleClick);
			this.rlvPinConfig.Resize += new System.EventHandler(this.RlvPinConfig_Resize);
			// 
			// cmsEditFunction
			// 
			this.cmsEditFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editFunctionToolStripMenuItem,
            this.editFunctionParametersToolStripMenuItem,
            this.renameFunctionToolStripMenuItem});
			this.cmsEditFunction.Name = "cmsEditFunction";
			this.cmsEditFunction.Size = new System.Drawing.Size(216, 70);
			// 
			// editFunctionToolStripMenuItem
			// 
			this.editFunctionToolStripMenuItem.Name = "editFunctionToolStripMenuItem";
			this.editFunctionToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
			this.editFunctionToolStripMenuItem.Text = "Edit &Function";
			this.editFunctionToolStripMenuItem.Click += new System.EventHandler(this.TsiEditFunctionItem_Click);
			// 
			// editFunctionParametersToolStripMenuItem
			// 
			this.editFunctionParametersToolStripMenuItem.Name = "editFunctionParametersToolStripMenuItem";
			this.editFunctionParametersToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
			this.editFunctionParametersToolStripMenuItem.Text = "Edit Function &Parameters...";
			this.editFunctionParametersToolStripMenuItem.Click += new System.EventHandler(this.EditFunctionParametersToolStripMenuItem_Click);
			// 
			// renameFunctionToolStripMenuItem
			// 
			this.renameFunctionToolStripMenuItem.Name = "renameFunctionToolStripMenuItem";
			this.renameFunctionToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
			this.renameFunctionToolStripMenuItem.Text = "&Rename Function";
			this.renameFunctionToolStripMenuItem.Click += new System.EventHandler(this.RenameFunctionToolStripMenuItem_Click);
			// 
			// uc_PinConfig
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.rlvPinConfig);
			this.Name = "uc_PinConfig";
			this.Size = new System.Drawing.Size(877, 457);
			((System.ComponentModel.ISupportInitialize)(this.rlvPinConfig)).EndInit();
			this.cmsEditFunction.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		internal TextSizableRadListView rlvPinConfig;
	}
}
