using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class DesignBrowser : System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.ImageList ImagesList;
        internal System.Windows.Forms.Panel panOptions;
        internal ColouredListView lvFiles;
        internal System.Windows.Forms.GroupBox GroupBox4;
        internal System.Windows.Forms.RadioButton rbSor;
        internal System.Windows.Forms.RadioButton rbSand;
        internal System.Windows.Forms.FlowLayoutPanel flpSHLboxes;
        internal System.Windows.Forms.GroupBox GroupBox3;
        internal System.Windows.Forms.RadioButton rbLor;
        internal System.Windows.Forms.RadioButton rbLand;
        internal System.Windows.Forms.FlowLayoutPanel flpLEDboxes;
        internal System.Windows.Forms.GroupBox gbLength;
        internal System.Windows.Forms.ComboBox cbLengthMax;
        internal System.Windows.Forms.ComboBox cbLengthMin;
        internal System.Windows.Forms.ProgressBar pbProcess;
        internal System.Windows.Forms.Button btUpdateDesigns;
        internal System.Windows.Forms.Label lblStatus;
        internal System.Windows.Forms.CheckBox cbRealtime;
        internal System.Windows.Forms.Button btSearch;
        internal System.Windows.Forms.Button btClear;
        internal System.Windows.Forms.TextBox tbSearch;
        internal System.Windows.Forms.ContextMenuStrip cmsTemplate;
        internal System.Windows.Forms.ToolStripMenuItem OpenToolStripMenuItem;
        internal System.Windows.Forms.Timer delayTimer;
        internal System.Windows.Forms.DateTimePicker dateTo;
        internal System.Windows.Forms.DateTimePicker dateFrom;
        internal System.Windows.Forms.Label Label8;
        internal crossCheckBox cbS1;
        internal crossCheckBox cbS8;
        internal crossCheckBox cbS2;
        internal crossCheckBox cbS4;
        internal crossCheckBox cbS16;
        internal crossCheckBox cbL1;
        internal crossCheckBox cbL16;
        internal crossCheckBox cbL2;
        internal crossCheckBox cbL4;
        internal crossCheckBox cbL32;
        internal System.Windows.Forms.Button OK_Button;
        internal System.Windows.Forms.Button Cancel_Button;
        internal System.Windows.Forms.TableLayoutPanel TableLayoutPanel1;
        internal System.Windows.Forms.GroupBox gbOptions;
        internal crossCheckBox ccbWorklights;
        internal crossCheckBox ccbTakedown;
        internal crossCheckBox ccbAlley;
        internal crossCheckBox ccbSign;
        internal crossCheckBox ccbSolar;
        internal crossCheckBox ccbDirector;
        internal System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel2;
        internal System.Windows.Forms.FlowLayoutPanel flpOptions;
        internal System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel1;
        internal System.Windows.Forms.GroupBox gbFileTypes;
        private System.Windows.Forms.TableLayoutPanel tlpFiletypes;
        internal System.Windows.Forms.CheckBox cbSselectAll;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer1;
        private Telerik.WinControls.UI.SplitPanel splitPanel1;
        private Telerik.WinControls.UI.SplitPanel splitPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTooltip;
        private System.Windows.Forms.Timer tooltipTimer;
        internal System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox gbText;
        private System.Windows.Forms.GroupBox groupBox2;
        internal crossCheckBox cbL8;
        private System.Windows.Forms.ToolTip checkboxTooltip;
        private Telerik.WinControls.UI.RadContextMenu cmProjectMenu;
        internal crossCheckBox ccbGsync;
        internal crossCheckBox ccbMatrixF;
        internal crossCheckBox ccbMatrixR;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ImagesList = new System.Windows.Forms.ImageList(this.components);
            this.panOptions = new System.Windows.Forms.Panel();
            this.FlowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.gbFileTypes = new System.Windows.Forms.GroupBox();
            this.tlpFiletypes = new System.Windows.Forms.TableLayoutPanel();
            this.cbSselectAll = new System.Windows.Forms.CheckBox();
            this.gbText = new System.Windows.Forms.GroupBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.gbLength = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbLengthMax = new System.Windows.Forms.ComboBox();
            this.cbLengthMin = new System.Windows.Forms.ComboBox();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.flpOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.ccbAlley = new crossCheckBox();
            this.ccbMatrixF = new crossCheckBox();
            this.ccbSign = new crossCheckBox();
            this.ccbTakedown = new crossCheckBox();
            this.ccbMatrixR = new crossCheckBox();
            this.ccbSolar = new crossCheckBox();
            this.ccbWorklights = new crossCheckBox();
            this.ccbDirector = new crossCheckBox();
            this.ccbGsync = new crossCheckBox();
            this.GroupBox4 = new System.Windows.Forms.GroupBox();
            this.flpSHLboxes = new System.Windows.Forms.FlowLayoutPanel();
            this.cbS1 = new crossCheckBox();
            this.cbS2 = new crossCheckBox();
            this.cbS4 = new crossCheckBox();
            this.cbS8 = new crossCheckBox();
            this.cbS16 = new crossCheckBox();
            this.rbSand = new System.Windows.Forms.RadioButton();
            this.rbSor = new System.Windows.Forms.RadioButton();
            this.GroupBox3 = new System.Windows.Forms.GroupBox();
            this.flpLEDboxes = new System.Windows.Forms.FlowLayoutPanel();
            this.cbL1 = new crossCheckBox();
            this.cbL2 = new crossCheckBox();
            this.cbL4 = new crossCheckBox();
            this.cbL16 = new crossCheckBox();
            this.cbL8 = new crossCheckBox();
            this.cbL32 = new crossCheckBox();
            this.rbLand = new System.Windows.Forms.RadioButton();
            this.rbLor = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.FlowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.dateFrom = new System.Windows.Forms.DateTimePicker();
            this.Label8 = new System.Windows.Forms.Label();
            this.dateTo = new System.Windows.Forms.DateTimePicker();
            this.btSearch = new System.Windows.Forms.Button();
            this.cbRealtime = new System.Windows.Forms.CheckBox();
            this.btClear = new System.Windows.Forms.Button();
            this.lvFiles = new ColouredListView();
            this.cmsTemplate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pbProcess = new System.Windows.Forms.ProgressBar();
            this.btUpdateDesigns = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.delayTimer = new System.Windows.Forms.Timer(this.components);
            this.OK_Button = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radSplitContainer1 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel1 = new Telerik.WinControls.UI.SplitPanel();
            this.splitPanel2 = new Telerik.WinControls.UI.SplitPanel();
            this.lblTooltip = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tooltipTimer = new System.Windows.Forms.Timer(this.components);
            this.checkboxTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.cmProjectMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.panOptions.SuspendLayout();
            this.FlowLayoutPanel1.SuspendLayout();
            this.gbFileTypes.SuspendLayout();
            this.tlpFiletypes.SuspendLayout();
            this.gbText.SuspendLayout();
            this.gbLength.SuspendLayout();
            this.gbOptions.SuspendLayout();
            this.flpOptions.SuspendLayout();
            this.GroupBox4.SuspendLayout();
            this.flpSHLboxes.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            this.flpLEDboxes.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.FlowLayoutPanel2.SuspendLayout();
            this.cmsTemplate.SuspendLayout();
            this.TableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).BeginInit();
            this.radSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).BeginInit();
            this.splitPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).BeginInit();
            this.splitPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ImagesList
            // 
            this.ImagesList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ImagesList.ImageSize = new System.Drawing.Size(16, 16);
            this.ImagesList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panOptions
            // 
            this.panOptions.Controls.Add(this.FlowLayoutPanel1);
            this.panOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panOptions.Location = new System.Drawing.Point(0, 0);
            this.panOptions.Name = "panOptions";
            this.panOptions.Size = new System.Drawing.Size(255, 709);
            this.panOptions.TabIndex = 0;
            // 
            // FlowLayoutPanel1
            // 
            this.FlowLayoutPanel1.AutoScroll = true;
            this.FlowLayoutPanel1.AutoScrollMargin = new System.Drawing.Size(100, 0);
            this.FlowLayoutPanel1.Controls.Add(this.gbFileTypes);
            this.FlowLayoutPanel1.Controls.Add(this.gbText);
            this.FlowLayoutPanel1.Controls.Add(this.gbLength);
            this.FlowLayoutPanel1.Controls.Add(this.gbOptions);
            this.FlowLayoutPanel1.Controls.Add(this.GroupBox4);
            this.FlowLayoutPanel1.Controls.Add(this.GroupBox3);
            this.FlowLayoutPanel1.Controls.Add(this.groupBox2);
            this.FlowLayoutPanel1.Controls.Add(this.btSearch);
            this.FlowLayoutPanel1.Controls.Add(this.cbRealtime);
            this.FlowLayoutPanel1.Controls.Add(this.btClear);
            this.FlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.FlowLayoutPanel1.Name = "FlowLayoutPanel1";
            this.FlowLayoutPanel1.Size = new System.Drawing.Size(255, 709);
            this.FlowLayoutPanel1.TabIndex = 0;
            // 
            // gbFileTypes
            // 
            this.gbFileTypes.Controls.Add(this.tlpFiletypes);
            this.gbFileTypes.Location = new System.Drawing.Point(3, 3);
            this.gbFileTypes.Name = "gbFileTypes";
            this.gbFileTypes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.gbFileTypes.Size = new System.Drawing.Size(245, 43);
            this.gbFileTypes.TabIndex = 0;
            this.gbFileTypes.TabStop = false;
            this.gbFileTypes.Text = "Search for Existing Designs";
            // 
            // tlpFiletypes
            // 
            this.tlpFiletypes.AutoSize = true;
            this.tlpFiletypes.ColumnCount = 3;
            this.tlpFiletypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlpFiletypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlpFiletypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlpFiletypes.Controls.Add(this.cbSselectAll, 0, 0);
            this.tlpFiletypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpFiletypes.Location = new System.Drawing.Point(3, 15);
            this.tlpFiletypes.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.tlpFiletypes.Name = "tlpFiletypes";
            this.tlpFiletypes.RowCount = 1;
            this.tlpFiletypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFiletypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFiletypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFiletypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFiletypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFiletypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFiletypes.Size = new System.Drawing.Size(239, 20);
            this.tlpFiletypes.TabIndex = 1;
            // 
            // cbSselectAll
            // 
            this.cbSselectAll.AutoSize = true;
            this.cbSselectAll.Checked = true;
            this.cbSselectAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tlpFiletypes.SetColumnSpan(this.cbSselectAll, 3);
            this.cbSselectAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSselectAll.Location = new System.Drawing.Point(0, 0);
            this.cbSselectAll.Margin = new System.Windows.Forms.Padding(0);
            this.cbSselectAll.Name = "cbSselectAll";
            this.cbSselectAll.Size = new System.Drawing.Size(270, 20);
            this.cbSselectAll.TabIndex = 10;
            this.cbSselectAll.Text = "Select All";
            this.cbSselectAll.UseVisualStyleBackColor = true;
            // 
            // gbText
            // 
            this.gbText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gbText.Controls.Add(this.tbSearch);
            this.gbText.Location = new System.Drawing.Point(3, 52);
            this.gbText.Name = "gbText";
            this.gbText.Size = new System.Drawing.Size(245, 53);
            this.gbText.TabIndex = 29;
            this.gbText.TabStop = false;
            this.gbText.Text = "Text Search / Project Name";
            // 
            // tbSearch
            // 
            this.tbSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbSearch.Location = new System.Drawing.Point(9, 21);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(228, 20);
            this.tbSearch.TabIndex = 24;
            this.tbSearch.TextChanged += new System.EventHandler(this.TbSearch_TextChanged);
            // 
            // gbLength
            // 
            this.gbLength.Controls.Add(this.label4);
            this.gbLength.Controls.Add(this.cbLengthMax);
            this.gbLength.Controls.Add(this.cbLengthMin);
            this.gbLength.Location = new System.Drawing.Point(3, 111);
            this.gbLength.Name = "gbLength";
            this.gbLength.Size = new System.Drawing.Size(243, 53);
            this.gbLength.TabIndex = 0;
            this.gbLength.TabStop = false;
            this.gbLength.Text = "Length";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(111, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(18, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "to";
            // 
            // cbLengthMax
            // 
            this.cbLengthMax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLengthMax.FormattingEnabled = true;
            this.cbLengthMax.Location = new System.Drawing.Point(135, 20);
            this.cbLengthMax.Name = "cbLengthMax";
            this.cbLengthMax.Size = new System.Drawing.Size(92, 21);
            this.cbLengthMax.TabIndex = 2;
            this.cbLengthMax.SelectedIndexChanged += new System.EventHandler(this.ValueChanged);
            // 
            // cbLengthMin
            // 
            this.cbLengthMin.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbLengthMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLengthMin.FormattingEnabled = true;
            this.cbLengthMin.Location = new System.Drawing.Point(11, 20);
            this.cbLengthMin.Name = "cbLengthMin";
            this.cbLengthMin.Size = new System.Drawing.Size(94, 21);
            this.cbLengthMin.TabIndex = 1;
            this.cbLengthMin.SelectedIndexChanged += new System.EventHandler(this.ValueChanged);
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.flpOptions);
            this.gbOptions.Location = new System.Drawing.Point(3, 170);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(245, 98);
            this.gbOptions.TabIndex = 28;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Options";
            // 
            // flpOptions
            // 
            this.flpOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpOptions.Controls.Add(this.ccbAlley);
            this.flpOptions.Controls.Add(this.ccbMatrixF);
            this.flpOptions.Controls.Add(this.ccbSign);
            this.flpOptions.Controls.Add(this.ccbTakedown);
            this.flpOptions.Controls.Add(this.ccbMatrixR);
            this.flpOptions.Controls.Add(this.ccbSolar);
            this.flpOptions.Controls.Add(this.ccbWorklights);
            this.flpOptions.Controls.Add(this.ccbDirector);
            this.flpOptions.Controls.Add(this.ccbGsync);
            this.flpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpOptions.Location = new System.Drawing.Point(3, 18);
            this.flpOptions.Name = "flpOptions";
            this.flpOptions.Size = new System.Drawing.Size(239, 77);
            this.flpOptions.TabIndex = 3;
            // 
            // ccbAlley
            // 
            this.ccbAlley.Location = new System.Drawing.Point(3, 3);
            this.ccbAlley.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ccbAlley.Name = "ccbAlley";
            this.ccbAlley.Size = new System.Drawing.Size(83, 20);
            this.ccbAlley.TabIndex = 19;
            this.ccbAlley.Text = "Alley";
            this.ccbAlley.ThreeState = true;
            this.ccbAlley.UseVisualStyleBackColor = true;
            // 
            // ccbMatrixF
            // 
            this.ccbMatrixF.Location = new System.Drawing.Point(92, 3);
            this.ccbMatrixF.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ccbMatrixF.Name = "ccbMatrixF";
            this.ccbMatrixF.Size = new System.Drawing.Size(75, 20);
            this.ccbMatrixF.TabIndex = 23;
            this.ccbMatrixF.Text = "Matrix-F";
            this.ccbMatrixF.ThreeState = true;
            this.ccbMatrixF.UseVisualStyleBackColor = true;
            // 
            // ccbSign
            // 
            this.ccbSign.Location = new System.Drawing.Point(173, 3);
            this.ccbSign.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ccbSign.Name = "ccbSign";
            this.ccbSign.Size = new System.Drawing.Size(50, 20);
            this.ccbSign.TabIndex = 17;
            this.ccbSign.Text = "Sign";
            this.ccbSign.ThreeState = true;
            this.ccbSign.UseVisualStyleBackColor = true;
            // 
            // ccbTakedown
            // 
            this.ccbTakedown.Location = new System.Drawing.Point(3, 26);
            this.ccbTakedown.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ccbTakedown.Name = "ccbTakedown";
            this.ccbTakedown.Size = new System.Drawing.Size(83, 20);
            this.ccbTakedown.TabIndex = 20;
            this.ccbTakedown.Text = "Takedown";
            this.ccbTakedown.ThreeState = true;
            this.ccbTakedown.UseVisualStyleBackColor = true;
            // 
            // ccbMatrixR
            // 
            this.ccbMatrixR.Location = new System.Drawing.Point(92, 26);
            this.ccbMatrixR.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ccbMatrixR.Name = "ccbMatrixR";
            this.ccbMatrixR.Size = new System.Drawing.Size(75, 20);
            this.ccbMatrixR.TabIndex = 24;
            this.ccbMatrixR.Text = "Matrix-R";
            this.ccbMatrixR.ThreeState = true;
            this.ccbMatrixR.UseVisualStyleBackColor = true;
            // 
            // ccbSolar
            // 
            this.ccbSolar.Location = new System.Drawing.Point(173, 26);
            this.ccbSolar.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ccbSolar.Name = "ccbSolar";
            this.ccbSolar.Size = new System.Drawing.Size(60, 20);
            this.ccbSolar.TabIndex = 18;
            this.ccbSolar.Text = "Solar";
            this.ccbSolar.ThreeState = true;
            this.ccbSolar.UseVisualStyleBackColor = true;
            // 
            // ccbWorklights
            // 
            this.ccbWorklights.BackColor = System.Drawing.SystemColors.Control;
            this.ccbWorklights.Location = new System.Drawing.Point(3, 49);
            this.ccbWorklights.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ccbWorklights.Name = "ccbWorklights";
            this.ccbWorklights.Size = new System.Drawing.Size(83, 20);
            this.ccbWorklights.TabIndex = 21;
            this.ccbWorklights.Text = "Worklights";
            this.ccbWorklights.ThreeState = true;
            this.ccbWorklights.UseVisualStyleBackColor = false;
            // 
            // ccbDirector
            // 
            this.ccbDirector.Location = new System.Drawing.Point(92, 49);
            this.ccbDirector.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ccbDirector.Name = "ccbDirector";
            this.ccbDirector.Size = new System.Drawing.Size(75, 20);
            this.ccbDirector.TabIndex = 16;
            this.ccbDirector.Text = "Arrow";
            this.ccbDirector.ThreeState = true;
            this.ccbDirector.UseVisualStyleBackColor = true;
            // 
            // ccbGsync
            // 
            this.ccbGsync.Location = new System.Drawing.Point(173, 49);
            this.ccbGsync.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.ccbGsync.Name = "ccbGsync";
            this.ccbGsync.Size = new System.Drawing.Size(60, 20);
            this.ccbGsync.TabIndex = 22;
            this.ccbGsync.Text = "GSync";
            this.ccbGsync.ThreeState = true;
            this.ccbGsync.UseVisualStyleBackColor = true;
            // 
            // GroupBox4
            // 
            this.GroupBox4.Controls.Add(this.flpSHLboxes);
            this.GroupBox4.Location = new System.Drawing.Point(3, 274);
            this.GroupBox4.Name = "GroupBox4";
            this.GroupBox4.Size = new System.Drawing.Size(245, 70);
            this.GroupBox4.TabIndex = 14;
            this.GroupBox4.TabStop = false;
            this.GroupBox4.Text = "Shell Colours";
            // 
            // flpSHLboxes
            // 
            this.flpSHLboxes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpSHLboxes.Controls.Add(this.cbS1);
            this.flpSHLboxes.Controls.Add(this.cbS2);
            this.flpSHLboxes.Controls.Add(this.cbS4);
            this.flpSHLboxes.Controls.Add(this.cbS8);
            this.flpSHLboxes.Controls.Add(this.cbS16);
            this.flpSHLboxes.Controls.Add(this.rbSand);
            this.flpSHLboxes.Controls.Add(this.rbSor);
            this.flpSHLboxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpSHLboxes.Location = new System.Drawing.Point(3, 18);
            this.flpSHLboxes.Name = "flpSHLboxes";
            this.flpSHLboxes.Size = new System.Drawing.Size(239, 49);
            this.flpSHLboxes.TabIndex = 6;
            // 
            // cbS1
            // 
            this.cbS1.AutoSize = true;
            this.cbS1.Location = new System.Drawing.Point(3, 3);
            this.cbS1.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbS1.Name = "cbS1";
            this.cbS1.Size = new System.Drawing.Size(33, 17);
            this.cbS1.TabIndex = 7;
            this.cbS1.Text = "R";
            this.cbS1.ThreeState = true;
            this.cbS1.UseVisualStyleBackColor = true;
            // 
            // cbS2
            // 
            this.cbS2.AutoSize = true;
            this.cbS2.Location = new System.Drawing.Point(41, 3);
            this.cbS2.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbS2.Name = "cbS2";
            this.cbS2.Size = new System.Drawing.Size(32, 17);
            this.cbS2.TabIndex = 8;
            this.cbS2.Text = "B";
            this.cbS2.ThreeState = true;
            this.cbS2.UseVisualStyleBackColor = true;
            // 
            // cbS4
            // 
            this.cbS4.AutoSize = true;
            this.cbS4.Location = new System.Drawing.Point(78, 3);
            this.cbS4.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbS4.Name = "cbS4";
            this.cbS4.Size = new System.Drawing.Size(33, 17);
            this.cbS4.TabIndex = 9;
            this.cbS4.Text = "A";
            this.cbS4.ThreeState = true;
            this.cbS4.UseVisualStyleBackColor = true;
            // 
            // cbS8
            // 
            this.cbS8.AutoSize = true;
            this.cbS8.Location = new System.Drawing.Point(116, 3);
            this.cbS8.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbS8.Name = "cbS8";
            this.cbS8.Size = new System.Drawing.Size(37, 17);
            this.cbS8.TabIndex = 11;
            this.cbS8.Text = "W";
            this.cbS8.ThreeState = true;
            this.cbS8.UseVisualStyleBackColor = true;
            this.cbS8.Visible = false;
            // 
            // cbS16
            // 
            this.cbS16.AutoSize = true;
            this.flpSHLboxes.SetFlowBreak(this.cbS16, true);
            this.cbS16.Location = new System.Drawing.Point(158, 3);
            this.cbS16.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbS16.Name = "cbS16";
            this.cbS16.Size = new System.Drawing.Size(52, 17);
            this.cbS16.TabIndex = 10;
            this.cbS16.Text = "Clear";
            this.cbS16.ThreeState = true;
            this.cbS16.UseVisualStyleBackColor = true;
            // 
            // rbSand
            // 
            this.rbSand.AutoSize = true;
            this.rbSand.Checked = true;
            this.rbSand.Location = new System.Drawing.Point(3, 26);
            this.rbSand.Name = "rbSand";
            this.rbSand.Size = new System.Drawing.Size(48, 17);
            this.rbSand.TabIndex = 12;
            this.rbSand.TabStop = true;
            this.rbSand.Text = "AND";
            this.rbSand.UseVisualStyleBackColor = true;
            this.rbSand.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // rbSor
            // 
            this.rbSor.AutoSize = true;
            this.rbSor.Location = new System.Drawing.Point(57, 26);
            this.rbSor.Name = "rbSor";
            this.rbSor.Size = new System.Drawing.Size(41, 17);
            this.rbSor.TabIndex = 13;
            this.rbSor.TabStop = true;
            this.rbSor.Text = "OR";
            this.rbSor.UseVisualStyleBackColor = true;
            // 
            // GroupBox3
            // 
            this.GroupBox3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.GroupBox3.Controls.Add(this.flpLEDboxes);
            this.GroupBox3.Location = new System.Drawing.Point(3, 350);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.Size = new System.Drawing.Size(245, 70);
            this.GroupBox3.TabIndex = 6;
            this.GroupBox3.TabStop = false;
            this.GroupBox3.Text = "LED Colours";
            // 
            // flpLEDboxes
            // 
            this.flpLEDboxes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpLEDboxes.Controls.Add(this.cbL1);
            this.flpLEDboxes.Controls.Add(this.cbL2);
            this.flpLEDboxes.Controls.Add(this.cbL4);
            this.flpLEDboxes.Controls.Add(this.cbL16);
            this.flpLEDboxes.Controls.Add(this.cbL8);
            this.flpLEDboxes.Controls.Add(this.cbL32);
            this.flpLEDboxes.Controls.Add(this.rbLand);
            this.flpLEDboxes.Controls.Add(this.rbLor);
            this.flpLEDboxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpLEDboxes.Location = new System.Drawing.Point(3, 18);
            this.flpLEDboxes.Name = "flpLEDboxes";
            this.flpLEDboxes.Size = new System.Drawing.Size(239, 49);
            this.flpLEDboxes.TabIndex = 5;
            // 
            // cbL1
            // 
            this.cbL1.AutoSize = true;
            this.cbL1.Location = new System.Drawing.Point(3, 3);
            this.cbL1.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbL1.Name = "cbL1";
            this.cbL1.Size = new System.Drawing.Size(33, 17);
            this.cbL1.TabIndex = 14;
            this.cbL1.Text = "R";
            this.cbL1.ThreeState = true;
            this.cbL1.UseVisualStyleBackColor = true;
            // 
            // cbL2
            // 
            this.cbL2.AutoSize = true;
            this.cbL2.Location = new System.Drawing.Point(41, 3);
            this.cbL2.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbL2.Name = "cbL2";
            this.cbL2.Size = new System.Drawing.Size(32, 17);
            this.cbL2.TabIndex = 15;
            this.cbL2.Text = "B";
            this.cbL2.ThreeState = true;
            this.cbL2.UseVisualStyleBackColor = true;
            // 
            // cbL4
            // 
            this.cbL4.AutoSize = true;
            this.cbL4.Location = new System.Drawing.Point(78, 3);
            this.cbL4.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbL4.Name = "cbL4";
            this.cbL4.Size = new System.Drawing.Size(33, 17);
            this.cbL4.TabIndex = 16;
            this.cbL4.Text = "A";
            this.cbL4.ThreeState = true;
            this.cbL4.UseVisualStyleBackColor = true;
            // 
            // cbL16
            // 
            this.cbL16.AutoSize = true;
            this.cbL16.Location = new System.Drawing.Point(116, 3);
            this.cbL16.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbL16.Name = "cbL16";
            this.cbL16.Size = new System.Drawing.Size(37, 17);
            this.cbL16.TabIndex = 18;
            this.cbL16.Text = "W";
            this.cbL16.ThreeState = true;
            this.cbL16.UseVisualStyleBackColor = true;
            // 
            // cbL8
            // 
            this.cbL8.AutoSize = true;
            this.cbL8.Location = new System.Drawing.Point(158, 3);
            this.cbL8.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbL8.Name = "cbL8";
            this.cbL8.Size = new System.Drawing.Size(34, 17);
            this.cbL8.TabIndex = 21;
            this.cbL8.Text = "G";
            this.cbL8.ThreeState = true;
            this.cbL8.UseVisualStyleBackColor = true;
            // 
            // cbL32
            // 
            this.cbL32.AutoSize = true;
            this.flpLEDboxes.SetFlowBreak(this.cbL32, true);
            this.cbL32.Location = new System.Drawing.Point(197, 3);
            this.cbL32.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.cbL32.Name = "cbL32";
            this.cbL32.Size = new System.Drawing.Size(36, 17);
            this.cbL32.TabIndex = 17;
            this.cbL32.Text = "M";
            this.cbL32.ThreeState = true;
            this.cbL32.UseVisualStyleBackColor = true;
            // 
            // rbLand
            // 
            this.rbLand.AutoSize = true;
            this.rbLand.Checked = true;
            this.rbLand.Location = new System.Drawing.Point(3, 26);
            this.rbLand.Name = "rbLand";
            this.rbLand.Size = new System.Drawing.Size(48, 17);
            this.rbLand.TabIndex = 19;
            this.rbLand.TabStop = true;
            this.rbLand.Text = "AND";
            this.rbLand.UseVisualStyleBackColor = true;
            this.rbLand.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // rbLor
            // 
            this.rbLor.AutoSize = true;
            this.rbLor.Location = new System.Drawing.Point(57, 26);
            this.rbLor.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.rbLor.Name = "rbLor";
            this.rbLor.Size = new System.Drawing.Size(41, 17);
            this.rbLor.TabIndex = 20;
            this.rbLor.TabStop = true;
            this.rbLor.Text = "OR";
            this.rbLor.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.FlowLayoutPanel2);
            this.groupBox2.Location = new System.Drawing.Point(3, 426);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(245, 50);
            this.groupBox2.TabIndex = 30;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Modified Date";
            // 
            // FlowLayoutPanel2
            // 
            this.FlowLayoutPanel2.AutoSize = true;
            this.FlowLayoutPanel2.Controls.Add(this.dateFrom);
            this.FlowLayoutPanel2.Controls.Add(this.Label8);
            this.FlowLayoutPanel2.Controls.Add(this.dateTo);
            this.FlowLayoutPanel2.Location = new System.Drawing.Point(3, 18);
            this.FlowLayoutPanel2.Name = "FlowLayoutPanel2";
            this.FlowLayoutPanel2.Size = new System.Drawing.Size(239, 30);
            this.FlowLayoutPanel2.TabIndex = 3;
            // 
            // dateFrom
            // 
            this.dateFrom.CustomFormat = "yyyy-MM-dd";
            this.dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateFrom.Location = new System.Drawing.Point(3, 3);
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.Size = new System.Drawing.Size(94, 20);
            this.dateFrom.TabIndex = 22;
            this.dateFrom.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(103, 0);
            this.Label8.Name = "Label8";
            this.Label8.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.Label8.Size = new System.Drawing.Size(18, 19);
            this.Label8.TabIndex = 23;
            this.Label8.Text = "to";
            // 
            // dateTo
            // 
            this.dateTo.CustomFormat = "yyyy-MM-dd";
            this.FlowLayoutPanel2.SetFlowBreak(this.dateTo, true);
            this.dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTo.Location = new System.Drawing.Point(127, 3);
            this.dateTo.Name = "dateTo";
            this.dateTo.Size = new System.Drawing.Size(94, 20);
            this.dateTo.TabIndex = 23;
            this.dateTo.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // btSearch
            // 
            this.btSearch.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btSearch.Location = new System.Drawing.Point(3, 482);
            this.btSearch.Name = "btSearch";
            this.btSearch.Size = new System.Drawing.Size(87, 23);
            this.btSearch.TabIndex = 26;
            this.btSearch.Text = "&Search";
            this.btSearch.UseVisualStyleBackColor = true;
            this.btSearch.Click += new System.EventHandler(this.BtSearch_Click);
            // 
            // cbRealtime
            // 
            this.cbRealtime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbRealtime.AutoSize = true;
            this.cbRealtime.Checked = true;
            this.cbRealtime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRealtime.Location = new System.Drawing.Point(96, 485);
            this.cbRealtime.Name = "cbRealtime";
            this.cbRealtime.Size = new System.Drawing.Size(54, 17);
            this.cbRealtime.TabIndex = 25;
            this.cbRealtime.Text = "Live   ";
            this.cbRealtime.UseVisualStyleBackColor = true;
            this.cbRealtime.CheckedChanged += new System.EventHandler(this.CbRealtime_CheckedChanged);
            // 
            // btClear
            // 
            this.btClear.Location = new System.Drawing.Point(156, 482);
            this.btClear.Name = "btClear";
            this.btClear.Size = new System.Drawing.Size(87, 23);
            this.btClear.TabIndex = 27;
            this.btClear.Text = "Clear All";
            this.btClear.UseVisualStyleBackColor = true;
            this.btClear.Click += new System.EventHandler(this.BtClear_Click);
            // 
            // lvFiles
            // 
            this.lvFiles.BackColor = System.Drawing.SystemColors.Window;
            this.lvFiles.ContextMenuStrip = this.cmsTemplate;
            this.lvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new System.Drawing.Point(0, 0);
            this.lvFiles.MultiSelect = false;
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.OwnerDraw = true;
            this.lvFiles.Size = new System.Drawing.Size(325, 709);
            this.lvFiles.TabIndex = 2;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.SelectedIndexChanged += new System.EventHandler(this.LvFiles_SelectedIndexChanged);
            this.lvFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OK_Button_Click);
            this.lvFiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LvFiles_MouseMove);
            // 
            // cmsTemplate
            // 
            this.cmsTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenToolStripMenuItem});
            this.cmsTemplate.Name = "cmsTemplate";
            this.cmsTemplate.Size = new System.Drawing.Size(104, 26);
            this.cmsTemplate.Opening += new System.ComponentModel.CancelEventHandler(this.CmsTemplate_Opening);
            // 
            // OpenToolStripMenuItem
            // 
            this.OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
            this.OpenToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.OpenToolStripMenuItem.Text = "Open";
            this.OpenToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItem_Click);
            // 
            // pbProcess
            // 
            this.pbProcess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pbProcess.Location = new System.Drawing.Point(217, 28);
            this.pbProcess.Name = "pbProcess";
            this.pbProcess.Size = new System.Drawing.Size(179, 10);
            this.pbProcess.TabIndex = 5;
            this.pbProcess.Visible = false;
            // 
            // btUpdateDesigns
            // 
            this.btUpdateDesigns.Location = new System.Drawing.Point(9, 15);
            this.btUpdateDesigns.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btUpdateDesigns.Name = "btUpdateDesigns";
            this.btUpdateDesigns.Size = new System.Drawing.Size(132, 23);
            this.btUpdateDesigns.TabIndex = 28;
            this.btUpdateDesigns.Text = "&Check for new designs";
            this.btUpdateDesigns.UseVisualStyleBackColor = true;
            this.btUpdateDesigns.Click += new System.EventHandler(this.BtUpdateTemplates_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblStatus.Location = new System.Drawing.Point(217, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(179, 26);
            this.lblStatus.TabIndex = 9;
            this.lblStatus.Text = "Loading...";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // delayTimer
            // 
            this.delayTimer.Interval = 500;
            this.delayTimer.Tick += new System.EventHandler(this.DelayTimer_Tick);
            // 
            // OK_Button
            // 
            this.OK_Button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OK_Button.Location = new System.Drawing.Point(3, 3);
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.Size = new System.Drawing.Size(80, 23);
            this.OK_Button.TabIndex = 31;
            this.OK_Button.Text = "OK";
            this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Cancel_Button.Location = new System.Drawing.Point(89, 3);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(81, 23);
            this.Cancel_Button.TabIndex = 32;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
            // 
            // TableLayoutPanel1
            // 
            this.TableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.TableLayoutPanel1.ColumnCount = 2;
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));

            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25));
            this.TableLayoutPanel1.Controls.Add(this.Cancel_Button, 1, 0);
            this.TableLayoutPanel1.Controls.Add(this.OK_Button, 0, 0);
            this.TableLayoutPanel1.Location = new System.Drawing.Point(402, 12);
            this.TableLayoutPanel1.Name = "TableLayoutPanel1";
            this.TableLayoutPanel1.RowCount = 1;
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel1.Size = new System.Drawing.Size(173, 29);
            this.TableLayoutPanel1.TabIndex = 0;
            // 
            // radSplitContainer1
            // 
            this.radSplitContainer1.Controls.Add(this.splitPanel1);
            this.radSplitContainer1.Controls.Add(this.splitPanel2);
            this.radSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.radSplitContainer1.Name = "radSplitContainer1";
            // 
            // 
            // 
            this.radSplitContainer1.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.radSplitContainer1.Size = new System.Drawing.Size(584, 709);
            this.radSplitContainer1.TabIndex = 29;
            this.radSplitContainer1.TabStop = false;
            // 
            // splitPanel1
            // 
            this.splitPanel1.Controls.Add(this.panOptions);
            this.splitPanel1.Location = new System.Drawing.Point(0, 0);
            this.splitPanel1.Name = "splitPanel1";
            // 
            // 
            // 
            this.splitPanel1.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.splitPanel1.Size = new System.Drawing.Size(255, 709);
            this.splitPanel1.SizeInfo.AbsoluteSize = new System.Drawing.Size(255, 200);
            this.splitPanel1.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.1925926F, 0F);
            this.splitPanel1.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel1.SizeInfo.SplitterCorrection = new System.Drawing.Size(-101, 0);
            this.splitPanel1.TabIndex = 0;
            this.splitPanel1.TabStop = false;
            this.splitPanel1.Text = "splitPanel1";
            // 
            // splitPanel2
            // 
            this.splitPanel2.Controls.Add(this.lblTooltip);
            this.splitPanel2.Controls.Add(this.lvFiles);
            this.splitPanel2.Location = new System.Drawing.Point(259, 0);
            this.splitPanel2.Name = "splitPanel2";
            // 
            // 
            // 
            this.splitPanel2.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.splitPanel2.Size = new System.Drawing.Size(325, 709);
            this.splitPanel2.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.02108431F, 0F);
            this.splitPanel2.SizeInfo.SplitterCorrection = new System.Drawing.Size(101, 0);
            this.splitPanel2.TabIndex = 1;
            this.splitPanel2.TabStop = false;
            this.splitPanel2.Text = "splitPanel2";
            // 
            // lblTooltip
            // 
            this.lblTooltip.AutoSize = true;
            this.lblTooltip.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.lblTooltip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTooltip.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTooltip.Location = new System.Drawing.Point(257, 386);
            this.lblTooltip.Name = "lblTooltip";
            this.lblTooltip.Padding = new System.Windows.Forms.Padding(6);
            this.lblTooltip.Size = new System.Drawing.Size(133, 30);
            this.lblTooltip.TabIndex = 3;
            this.lblTooltip.Text = "Tooltip Container";
            this.lblTooltip.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btUpdateDesigns);
            this.panel1.Controls.Add(this.pbProcess);
            this.panel1.Controls.Add(this.TableLayoutPanel1);
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 709);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 52);
            this.panel1.TabIndex = 3;
            // 
            // tooltipTimer
            // 
            this.tooltipTimer.Interval = 500;
            this.tooltipTimer.Tick += new System.EventHandler(this.TooltipTimer_Tick);
            // 
            // cmProjectMenu
            // 
            this.cmProjectMenu.AnimationFrames = 5;
            this.cmProjectMenu.EnableAnalytics = false;
            // 
            // DesignBrowser
            // 
            this.AcceptButton = this.OK_Button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.Cancel_Button;
            this.ClientSize = new System.Drawing.Size(584, 761);
            this.Controls.Add(this.radSplitContainer1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 500);
            this.Name = "DesignBrowser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select a Device";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TemplateBrowser_FormClosing);
            this.Load += new System.EventHandler(this.TemplateBrowser_Load);
            this.Shown += new System.EventHandler(this.TemplateBrowser_Shown);
            this.panOptions.ResumeLayout(false);
            this.FlowLayoutPanel1.ResumeLayout(false);
            this.FlowLayoutPanel1.PerformLayout();
            this.gbFileTypes.ResumeLayout(false);
            this.gbFileTypes.PerformLayout();
            this.tlpFiletypes.ResumeLayout(false);
            this.tlpFiletypes.PerformLayout();
            this.gbText.ResumeLayout(false);
            this.gbText.PerformLayout();
            this.gbLength.ResumeLayout(false);
            this.gbLength.PerformLayout();
            this.gbOptions.ResumeLayout(false);
            this.flpOptions.ResumeLayout(false);
            this.GroupBox4.ResumeLayout(false);
            this.flpSHLboxes.ResumeLayout(false);
            this.flpSHLboxes.PerformLayout();
            this.GroupBox3.ResumeLayout(false);
            this.flpLEDboxes.ResumeLayout(false);
            this.flpLEDboxes.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.FlowLayoutPanel2.ResumeLayout(false);
            this.FlowLayoutPanel2.PerformLayout();
            this.cmsTemplate.ResumeLayout(false);
            this.TableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).EndInit();
            this.radSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).EndInit();
            this.splitPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).EndInit();
            this.splitPanel2.ResumeLayout(false);
            this.splitPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        internal string RemoteServer;
        internal patternParse patterns;
        internal Utilities.UnpackedZipFile fileUnpacked;
        private RenveLix.XMLFunc.XmlFunctions.FileDetails selectedTemplate;
        internal string selectedFileName;
        internal string tabName;

        private readonly List<KeypadThumbnail> KeypadImages = new List<KeypadThumbnail>();

        private readonly ImageList tabImageList = new ImageList();
        private Size THUMBSIZE = new Size(200, 100);
        private bool bLoaded = false;
        private readonly List<CheckBox> typeCheckboxes = new List<CheckBox>();
        private readonly List<XMLFunc.XmlFunctions.FileDetails> systemTabDetails = new List<XMLFunc.XmlFunctions.FileDetails>();

        private readonly Color prereleaseColour = Color.Red;
        /// <summary>
        /// One thumbnail per keypad style. A template whose Metadata parses as an integer uses the
        /// entry with its FileType and that style index.
        /// </summary>
        private readonly struct KeypadThumbnail
        {
            public KeypadThumbnail(string KeypadType, int Index, Bitmap Image)
            { this.KeypadType = KeypadType; this.Index = Index; this.Image = Image; }

            public string KeypadType { get; }
            public int Index { get; }
            public Bitmap Image { get; }
        }
        private static string indexFolder;
        private bool bSearch = false;
        private readonly System.Drawing.StringFormat ttFormat = new System.Drawing.StringFormat();

        private XMLFunc.XmlFunctions.xmlIndex fileData = null;
        private readonly System.ComponentModel.BackgroundWorker TemplateParseWorker = new System.ComponentModel.BackgroundWorker();
        private bool IsDownloadingNewIndex = false;
        private string indexPath;
        private System.Net.WebClient ws;

        private List<XMLFunc.XmlFunctions.FileDetails> templateInfo;
        public const string INDEX = "designs";
        public const string ZIPEXT = ".index";
        public const string INDEXEXT = ".haz";

        public DesignBrowser()
        {
            InitializeComponent();
            // Mono's wider check boxes wrap M onto the second row, so the break after it pushed AND/OR out of sight.
            if (Type.GetType("Mono.Runtime") != null) flpLEDboxes.SetFlowBreak(cbL32, false);
        }

        private void OK_Button_Click(object sender, EventArgs e)
        {
            // A library user's entry can stand for several project files with the same title. Each
            // file then gets its own menu item, and the choice comes back through
            // NewMenuItem_Click.
            if (selectedTemplate.HasMultipleProjectNames())
            {
                cmProjectMenu.Items.Clear();
                string[] names = selectedTemplate.GetTrimmedProjectNames();
                // The display text at names[ctr] is paired with the full file name at
                // DuplicateProjectNames[ctr], so both lists must keep the same order.
                for (int ctr = 0; ctr < selectedTemplate.DuplicateProjectNames.Count; ctr++)
                {
                    var item = new Telerik.WinControls.UI.RadMenuItem()
                    {
                        Tag = selectedTemplate.DuplicateProjectNames[ctr],
                        Text = names[ctr]
                    };
                    item.Click += NewMenuItem_Click;
                    cmProjectMenu.Items.Add(item);
                }
                var me = e as MouseEventArgs;
                // A double-click on the list gives a mouse position. A button click or Enter does
                // not, so the current cursor position is used instead.
                Point menuLocation = me?.Location ?? ((Control)sender).PointToClient(Cursor.Position);
                cmProjectMenu.Show((Control)sender, menuLocation);
            }
            else
            {
                LoadProject(selectedTemplate.ProjectName);
            }
        }

        // Return here from project name selection context menu
        private void NewMenuItem_Click(object sender, EventArgs e)
        {
            LoadProject((string)((Telerik.WinControls.UI.RadMenuItem)sender).Tag);
        }

        private void LoadProject(string SelectedFileName)
        {
            selectedFileName = SelectedFileName;
            string tmpFile = indexFolder + selectedFileName + ".tmp";
            // The file name comes from the index. A name that resolves outside indexFolder is
            // refused before anything is written.
            if (!IsInIndexFolder(tmpFile))
            {
                MessageBox.Show("The file could not be downloaded.", "Error downloading file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Shows the download dialog, allows 5000 ms to connect, and overwrites a leftover
                // .tmp of the same name.
                My.Computer.Network.DownloadFile(RemoteServer + selectedFileName, tmpFile,
                        null, null, true, 5000, true, Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);

                if (!System.IO.File.Exists(tmpFile) || new System.IO.FileInfo(tmpFile).Length == 0)
                {
                    System.IO.File.Delete(indexFolder + selectedFileName);
                    MessageBox.Show("The file could not be downloaded.", "Zero Length File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Exists is set and the file unpacked only while a row is still selected. The Tag
                // is the row's index into templateInfo.
                if (lvFiles.SelectedItems.Count > 0)
                {
                    templateInfo[(int)lvFiles.SelectedItems[0].Tag].Exists = true;
                    fileUnpacked = Utilities.GetFilesFromZip(System.IO.File.ReadAllBytes(tmpFile), patterns, "");
                    System.IO.File.Delete(tmpFile);
                }
                else
                    return;
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception e)
            {
                if (System.IO.File.Exists(tmpFile))
                {
                    System.IO.File.Delete(tmpFile);
                }
                MessageBox.Show("An error occurred downloading " + selectedFileName + ". Please try again later.\r\n\r\n" + e.Message, "Error downloading file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A selection is present here, because the branch without one returned above.
            tabName = templateInfo[(int)(lvFiles.SelectedItems[0].Tag)].Title;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ReloadTemplates(object sender, EventArgs e)
        {
            // Changes made while loading, while ClearAll runs from BtClear_Click, or while the
            // form is disabled must not start a search.
            if (!bLoaded || !Enabled)
                return;
            // Select All copies its state to every type box. Each box then raises its own change
            // event, which restarts the timer.
            if (sender != null && sender.Equals(cbSselectAll))
            {
                foreach (var cb in typeCheckboxes)
                {
                    cb.Checked = cbSselectAll.Checked;
                }
            }
            else
            {
                // The From date is clamped to the To date so the range is never inverted.
                if (this.dateFrom.Value > dateTo.Value)
                {
                    this.dateFrom.Value = this.dateTo.Value;
                }
                // Restarting the timer debounces input. Only the last change within the interval
                // triggers a search.
                delayTimer.Stop();
                delayTimer.Start();
            }
        }

        private bool SearchTextMatch(XMLFunc.XmlFunctions.FileDetails f)
        {
            string UpperCaseTag = tbSearch.Tag.ToString();  //NB: Create this  ONLY ONCE for speed gains
            bool IsPrereleaseDevice =
                f.ProjectName.StartsWith(Utilities.FolderPrerelease, StringComparison.CurrentCultureIgnoreCase);
            // Users without UA_LIB see a non-public design only when the search text names its
            // file. An empty search therefore hides every non-public design from them.
            if ((frmMain.UserAuth & frmMain.UA_LIB) == 0 && !f.IsPublic())
            {
                List<string> FileNames;
                if (!f.HasMultipleProjectNames())
                {
                    FileNames = new List<string>();
                    FileNames.Add(f.ProjectName);
                }
                else
                    FileNames = f.DuplicateProjectNames;
                foreach (string i in FileNames)
                {
                    // Example: a project name of the prerelease folder, a backslash, then
                    // "dna-1abc.c3dna" gives "DNA-1ABC" here.
                    string DesignFileName = i.ToUpper().Replace((Utilities.FolderPrerelease + @"\").ToUpper(), "").Replace(".C3DNA", "");
                    if (DesignFileName == UpperCaseTag)    // exact match so return true
                        return true;

                    // remaining checks only prepared for v2 and v3 design filenames
                    if (IsPrereleaseDevice)
                        return false;

                    // check the filename even though we will be showing the main Title
                    if (DesignFileName.StartsWith("DNA-0") && DesignFileName.Length > 15)
                    {
                        // beginning of v2 Design filename (v2.70 and earlier)
                        if (DesignFileName.Remove(15) == UpperCaseTag)
                            return true;
                    }
                    else if (DesignFileName.StartsWith("DNA-1") && DesignFileName.Length > 18)
                    {
                        // beginning of v3 Design filename (v2.90 and later)
                        if (DesignFileName.Remove(18) == UpperCaseTag)
                            return true;
                    }
                }
                return false;
            }
            else
                return f.HasTextMatch(UpperCaseTag);
        }
        private bool FileTypeMatch(XMLFunc.XmlFunctions.FileDetails f)
        {
            // Tags hold device names. A type box that is hidden and unchecked for restricted
            // devices never matches, so those designs are never listed.
            return typeCheckboxes.Any(cb => cb.Checked && (string)(cb.Tag) == f.FileType);
        }

        private void DelayTimer_Tick(object sender, EventArgs e)
        {
            // A scan started during an index download would read templateInfo while it is being
            // replaced.
            if (IsDisposed || IsDownloadingNewIndex) return;
            delayTimer.Stop();
            bool bAll = typeCheckboxes.All(cb => cb.Checked);  //NB: Create this  ONLY ONCE for speed gains
            // Disabling the form makes ReloadTemplates ignore this change, so setting Select All
            // here does not push its state back to every type box.
            Enabled = false;
            cbSselectAll.Checked = bAll;
            Enabled = true;
            // With Live off, a scan runs only after the Search button has set bSearch.
            if (!cbRealtime.Checked)
            {
                if (!bSearch)
                    return;
                bSearch = false;
            }
            Application.UseWaitCursor = true;
            UpdateOKenabled();
            Application.DoEvents();
            // The array has one slot per template. Unused slots stay null, and the null checks
            // when filling the list skip them.
            ListViewItem[] listViewItemsArray = new ListViewItem[templateInfo.Count];
            int iCounter = 0;
            pbProcess.Minimum = 0;
            pbProcess.Maximum = templateInfo.Count;
            pbProcess.Value = 0;
            pbProcess.Visible = true;

            System.ComponentModel.BackgroundWorker bgwanalysis = new System.ComponentModel.BackgroundWorker
            {
                WorkerReportsProgress = true
            };

            bgwanalysis.DoWork += (object dwsender, System.ComponentModel.DoWorkEventArgs dwea) =>
            {
                // The whole scan is invoked onto the UI thread because the match tests read the
                // filter controls.
                this.Invoke(new Action(() =>
                    {
                        Color GreyBackground = Color.FromKnownColor(KnownColor.Window);
                        for (int i = 0, loopTo = templateInfo.Count - 1; i <= loopTo; i++)
                        {
                            if (IsDownloadingNewIndex) return;
                            XMLFunc.XmlFunctions.FileDetails f = templateInfo[i];
                            if (SearchTextMatch(f) && FileTypeMatch(f))
                            {
                                // && binds tighter than ||. Designs whose type is not a lightbar
                                // type pass without the thumbnail, date and metadata tests.
                                if (!LightbarFileTypes.Contains(f.FileType) || f.ThumbnailBitmap != null
                                    && f.CreatedDate >= dateFrom.Value && f.CreatedDate <= dateTo.Value
                                    && MatchesCriteria(f.Metadata))
                                {
                                    string description = f.GetProjectNameString();
                                    // The name is added after " | " unless it is a single project
                                    // whose first 10 characters equal the title's, ignoring case.
                                    // PadRight(12) keeps Remove(10) from throwing on short text,
                                    // so "AB" compares as "AB" plus eight spaces.
                                    ListViewItem item = new ListViewItem(f.Title + (!f.HasMultipleProjectNames() && string.Equals(System.IO.Path.GetFileNameWithoutExtension(f.ProjectName).PadRight(12).Remove(10), f.Title.PadRight(12).Remove(10), StringComparison.OrdinalIgnoreCase) ? " " : " | " + (f.HasMultipleProjectNames() ? "MULTIPLE" : description)), i);
                                    item.ToolTipText = f.Title + "\r\n" + description + "\r\n" + (f.Notes ?? "").Trim();
                                    // The Tag and the image index are both i, which ties the row
                                    // to templateInfo[i] and to image i in ImagesList.
                                    item.Tag = i;
                                    if (f.IsPrerelease())
                                    {
                                        item.BackColor = prereleaseColour;
                                        // A non-empty Name marks a prerelease row for
                                        // ColouredListView and for the sort below.
                                        item.Name = "P";
                                    }
                                    else
                                    {
                                        item.BackColor = GreyBackground;
                                        item.Name = "";
                                    }
                                    listViewItemsArray[iCounter] = item;
                                    iCounter++;
                                }
                            }
                            // Progress is reported every fifth design.
                            if (i % 5 == 0)
                                bgwanalysis.ReportProgress(i * 100 / templateInfo.Count, i);
                        }
                    }));
            };

            // when this has finished creating the found list then populate it
            bgwanalysis.RunWorkerCompleted += (rwcSender, rwcea) =>
                {
                    this.Invoke(new Action(() =>
                    {
                        UpdateStatus(pbProcess.Maximum, "Reticulating results...", true);
                        lvFiles.BeginUpdate();
                        lvFiles.Items.Clear();
                        // Add all found prerelease designs to the top of the search list
                        lvFiles.Items.AddRange(listViewItemsArray.Where(item => item?.Name.Length > 0).OrderBy(item => item.Text).ToArray());
                        // Add normal released designs to the bottom of the search list        
                        lvFiles.Items.AddRange(listViewItemsArray.Where(item => item?.Name.Length == 0).OrderBy(item => item.Text).ToArray());
                        lvFiles.ShowItemToolTips = false;
                        lvFiles.EndUpdate();
                        Application.UseWaitCursor = false;
                        Cursor.Position = Cursor.Position;
                        UpdateStatus(pbProcess.Maximum, iCounter + string.Format(" design{0} found.", iCounter == 1 ? "" : "s"), true);
                    }));
                };
            bgwanalysis.ProgressChanged += (pcSender, pcea) =>
            {
                UpdateStatus((int)pcea.UserState, string.Format("Examining design {0} of {1}", pcea.UserState, templateInfo.Count), true);
            };
            bgwanalysis.RunWorkerAsync();
        }


        private void UpdateStatus(int progressBar, string status, bool ForceShow)
        {
            // Unless forced, only every fifth step updates the display.
            if (!ForceShow && progressBar % 5 != 0)
                return;
            lblStatus.Text = status;
            // The +1 is written only when it fits under Maximum, and the bar is then set back to
            // the real value.
            if (progressBar + 1 <= pbProcess.Maximum)
            {
                pbProcess.Value = progressBar + 1;
            }
            pbProcess.Value = progressBar;
            lblStatus.Refresh();
            pbProcess.Refresh();
        }

        private void UpdateOKenabled()
        {
            if (lvFiles.SelectedItems.Count <= 0)
            {
                OK_Button.Enabled = false;
                OpenToolStripMenuItem.Enabled = false;
            }
            else
            {
                selectedTemplate = templateInfo[(int)lvFiles.SelectedItems[0].Tag];
                OK_Button.Enabled = true;
                OpenToolStripMenuItem.Enabled = true;
                OpenToolStripMenuItem.Text = OK_Button.Enabled ? "&Open" : "Download and &Open";
            }
        }

        /// <summary>
        /// Only these device types are tested against thumbnail, date and metadata filters when the
        /// list is built.
        /// </summary>
        private readonly string[] LightbarFileTypes =
            new string[] {  Utilities.RetrieveMatchingDeviceName("v2pursuit"),
                            Utilities.RetrieveMatchingDeviceName("v2vantage"),
                            Utilities.RetrieveMatchingDeviceName("v2s21") };

        public class ColouredListView : ListView
        {
            public ColouredListView()
            {
                Pfont = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold);
                base.OwnerDraw = true;
                base.DrawItem += ColouredListView_DrawItem;
            }
            readonly SolidBrush Pbrush = new SolidBrush(Color.Red);
            readonly Font Pfont;
            const string Ptext = "PRE-RELEASE";
            private void ColouredListView_DrawItem(object sender, DrawListViewItemEventArgs e)
            {
                // Prerelease rows are drawn by hand at fixed offsets sized for the 200x100
                // thumbnails. The item needs an ImageList and a valid ImageIndex.
                if (e.Item.Name?.Length > 0)
                {
                    var rect = e.Bounds;
                    rect.Height += 2;
                    e.Graphics.DrawImage((Bitmap)e.Item.ImageList.Images[e.Item.ImageIndex], new Rectangle(new Point(rect.X + (rect.Width - e.Item.ImageList.ImageSize.Width) / 2, rect.Y + 2), e.Item.ImageList.ImageSize));
                    e.Graphics.FillRectangle(new SolidBrush(Color.Black), rect.X + 35, rect.Y + 50, 172, 26);
                    e.Graphics.DrawString(Ptext, Pfont, Pbrush, rect.X + 38, rect.Y + 50);
                    e.DrawText(TextFormatFlags.WordBreak);
                    e.DrawFocusRectangle();
                }
                else
                {
                    e.DrawDefault = true;
                }
            }
        }

        private void LvFiles_MouseMove(object sender, MouseEventArgs e)
        {

            if (lvFiles.GetItemAt(e.X, e.Y) != null)
            {
                // On a new row the old label is hidden and its text replaced. The label is shown
                // again only after tooltipTimer fires.
                if (!(lastToolTip?.Equals(lvFiles.GetItemAt(e.X, e.Y)) == true))
                {
                    if (lastToolTip?.Equals(lvFiles.GetItemAt(e.X, e.Y)) == false)
                        lblTooltip.Visible = false;
                    lastToolTip = lvFiles.GetItemAt(e.X, e.Y);
                    lblTooltip.Text = lastToolTip.ToolTipText.Trim();
                }
                tooltipTimer.Enabled = false;
                if (lblTooltip.Visible == false)
                {
                    lblTooltip.MaximumSize = new Size(lvFiles.Width - 20, lvFiles.Height - 20);
                    var tmpLocn = e.Location;
                    tmpLocn.X += 10;
                    tmpLocn.Y += 10;
                    // The label sits 10 px below and right of the pointer and is pulled back
                    // inside the list. Example: with a list 325 wide, a label 133 wide and X at
                    // 250, 260 + 133 > 325, so X becomes 192.
                    if (tmpLocn.X + lblTooltip.Size.Width > lvFiles.Width)
                        tmpLocn.X = lvFiles.Width - lblTooltip.Size.Width;
                    if (tmpLocn.Y + lblTooltip.Size.Height > lvFiles.Height)
                        tmpLocn.Y = lvFiles.Height - lblTooltip.Size.Height;
                    lblTooltip.Location = tmpLocn;
                    tooltipTimer.Enabled = true;
                }
            }
            else
            {
                tooltipTimer.Enabled = false;
                lblTooltip.Visible = false;
            }
        }

        private ListViewItem lastToolTip = null;

        // Display Tooltip
        private void TooltipTimer_Tick(object sender, EventArgs e)
        {
            if (lblTooltip.Text != "")
                lblTooltip.Visible = true;
            tooltipTimer.Enabled = false;
        }

        private const short delayTime = 500;

        private void LvFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOKenabled();
        }

        private void TemplateBrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            TemplateParseWorker?.Dispose();
            // Minimized geometry is not saved. When maximized, the restore bounds are saved so the
            // next start has a usable normal size.
            if (WindowState != FormWindowState.Minimized)
            {
                Properties.Settings.Default.templateBrowserSize = WindowState == FormWindowState.Maximized ? RestoreBounds.Size : Size;
                Properties.Settings.Default.templateBrowserLoc = WindowState == FormWindowState.Maximized ? RestoreBounds.Location : Location;
                Properties.Settings.Default.templateBrowserState = (int)WindowState;
            }
        }

        internal static void DeleteLocalIndex()
        {
            if (System.IO.File.Exists(GetLocalIndexPath()))
                System.IO.File.Delete(GetLocalIndexPath());
        }
        /// <summary>
        /// This is static so the index can be located or deleted without opening the form. It fills
        /// indexFolder on first use.
        /// </summary>
        internal static string GetLocalIndexPath()
        {
            if(string.IsNullOrEmpty(indexFolder))
                    indexFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\RALROVO\" + Application.ProductName + @"\";
            return indexFolder + INDEX + ZIPEXT;
        }

        private void TemplateBrowser_Load(object sender, EventArgs e)
        {
            TemplateParseWorker.WorkerReportsProgress = true;
            TemplateParseWorker.DoWork += TemplateParse_DoWork;
            TemplateParseWorker.ProgressChanged += TemplateParse_ProgressChanged;
            TemplateParseWorker.RunWorkerCompleted += TemplateParse_RunWorkerCompleted;
            indexFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\RALROVO\" + Application.ProductName + @"\";
            indexPath = GetLocalIndexPath();

            ttFormat.LineAlignment = StringAlignment.Center;
            ttFormat.Alignment = StringAlignment.Near;

            radSplitContainer1.Splitters[0].Fixed = true;

            // Horizontal scrolling is switched off while AutoScroll is off. Turning AutoScroll
            // back on then brings back only the vertical bar.
            FlowLayoutPanel1.AutoScroll = false;
            FlowLayoutPanel1.HorizontalScroll.Enabled = false;
            FlowLayoutPanel1.AutoScroll = true;    //Reset scroll bar

            // SearchTextMatch calls Tag.ToString(), so Tag must never be null.
            tbSearch.Tag = "";

            foreach (var dev in frmMain.Keypads)
                for (int i = 0; i < dev.Styles.Length; i++)
                    KeypadImages.Add(new KeypadThumbnail(dev.Name, i, Utilities.createNewThumbImage(dev.Styles[i].GetImage(), THUMBSIZE)));

            var fm = Owner as frmMain;
            // The form must be shown with a frmMain owner. Otherwise fm is null here.
            fm.populateMinMaxLength(cbLengthMin, cbLengthMax);

            // Get the start location and size from the settings, and the window state.
            Utilities.setStartupPosition(this, Properties.Settings.Default.templateBrowserLoc, Properties.Settings.Default.templateBrowserSize, (FormWindowState)Properties.Settings.Default.templateBrowserState);

            // ClearAll runs while bLoaded is still false, so its resets start no search.
            ClearAll();

            bLoaded = true;

            // Wire Up Type Checkboxes
            foreach (Control c in flpOptions.Controls)
            {
                if (c is crossCheckBox crossCheckBox)
                    crossCheckBox.CheckStateChanged += ReloadTemplates;
            }
            foreach (var c in flpSHLboxes.Controls)
            {
                if (c is crossCheckBox crossCheckBox)
                    crossCheckBox.CheckStateChanged += ReloadTemplates;
            }
            foreach (var c in flpLEDboxes.Controls)
            {
                if (c is crossCheckBox crossCheckBox)
                    crossCheckBox.CheckStateChanged += ReloadTemplates;
            }

            // Load File Type Checkboxes
            for (int c = 0; c < frmMain.AllDevices.Length; c++)
            {
                var device = frmMain.AllDevices[c];
                // A row is added for every third device, at devices 0, 3, 6 and so on. The group
                // box grows to fit.
                if (c % 3 == 0)
                {
                    tlpFiletypes.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
                    gbFileTypes.Height = tlpFiletypes.Height + 40;
                }
                // check box
                var cb = new CheckBox()
                {
                    Checked = true,
                    Dock = DockStyle.Fill,
                    Margin = new Padding(0),
                    AutoSize = true,
                    UseVisualStyleBackColor = true,
                    Text = string.IsNullOrEmpty(device.ShortName) ? device.Name : device.ShortName,
                    Tag = device.Name
                };
                // Restricted device types are hidden and unchecked for users without UA_ENG. This
                // also keeps Select All from ever turning on for them.
                if (device.Restricted && ((frmMain.UserAuth & frmMain.UA_ENG) == 0))
                    cb.Visible = cb.Checked = false;
                cb.CheckStateChanged += ReloadTemplates;
                checkboxTooltip.SetToolTip(cb, device.DisplayName);

                tlpFiletypes.Controls.Add(cb);
                typeCheckboxes.Add(cb);
            }
            cbSselectAll.CheckStateChanged += ReloadTemplates;
            tabImageList.ImageSize = THUMBSIZE;
            tabImageList.Images.Clear();
            // Keys are resolved device names. TemplateParse_DoWork looks images up by FileType
            // after the same renaming.
            tabImageList.Images.Add(Utilities.RetrieveMatchingDeviceName("v2matrix"), Utilities.createNewThumbImage(Properties.Resources.p_matrixRear, THUMBSIZE));
            tabImageList.Images.Add(Utilities.RetrieveMatchingDeviceName("v2touch"), Utilities.createNewThumbImage(Properties.Resources.devTouch, THUMBSIZE));
            tabImageList.Images.Add(Utilities.RetrieveMatchingDeviceName("v2jbox"), Utilities.createNewThumbImage(Properties.Resources.devJbox, THUMBSIZE));
            tabImageList.Images.Add(Utilities.RetrieveMatchingDeviceName("v2jbox2"), Utilities.createNewThumbImage(Properties.Resources.devJbox, THUMBSIZE));
            tabImageList.Images.Add(Utilities.RetrieveMatchingDeviceName("v2switch"), Utilities.createNewThumbImage(Properties.Resources.devSwitch, THUMBSIZE));
            tabImageList.Images.Add(Utilities.RetrieveMatchingDeviceName("v2siren"), Utilities.createNewThumbImage(Properties.Resources.devSiren, THUMBSIZE));
            foreach (var dev in frmMain.Keypads)
            {
                tabImageList.Images.Add(dev.Name, Utilities.createNewThumbImage(dev.GetDefaultImage(), THUMBSIZE));
            }
        }

        private void ClearAll()
        {
            cbLengthMin.SelectedIndex = 0;
            cbLengthMax.SelectedIndex = cbLengthMax.Items.Count - 1;

            ccbSign.Checked = false;
            ccbDirector.Checked = false;
            dateFrom.Value = dateFrom.MinDate;
            dateTo.Value = dateTo.MaxDate;

            foreach (var ctl in flpSHLboxes.Controls)
            {
                if (ctl is crossCheckBox crossCheckBox)
                    crossCheckBox.Checked = false;
            }
            foreach (var ctl in flpLEDboxes.Controls)
            {
                if (ctl is crossCheckBox crossCheckBox)
                    crossCheckBox.Checked = false;
            }
            tbSearch.Text = "";
        }

        private void BtUpdateTemplates_Click(object sender, EventArgs e)
        {
            // If the downloading the index file
            if (btUpdateDesigns.Text == "Cancel Download")
            {
                // If a download is actually in progress, kill it.
                if (ws?.IsBusy == true)
                {
                    ws.CancelAsync();
                }
                return;
            }
            UpdateTemplates();
        }

        private void DownloadProgress(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            try
            {
                lblStatus.Text = string.Format("{0}    Downloaded {1} of {2} KB. {3}% complete...", e.UserState, Math.Round(e.BytesReceived / 1024.0), Math.Round(e.TotalBytesToReceive / 1024.0), e.ProgressPercentage);
                // The bar runs 0 to 100 during a download. The percentage is capped at that
                // maximum.
                pbProcess.Value = Math.Min(e.ProgressPercentage, pbProcess.Maximum);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                System.Diagnostics.Debugger.Break();
            }
        }

        private void DownloadComplete(object sender, System.ComponentModel.AsyncCompletedEventArgs ev)
        {
            btUpdateDesigns.Text = "&Check for New Designs";
            IsDownloadingNewIndex = false;
            ws.CancelAsync();
            ws.Dispose();
            panOptions.Enabled = true;
            lvFiles.Enabled = true;
            Cancel_Button.Enabled = true;
            // On success DoStartupTasks reads the new file from the start: extract, reparse, then
            // version check.
            if (ev.Cancelled)
            {
                lblStatus.Text = "Download Cancelled";
                pbProcess.Value = pbProcess.Maximum;
            }
            else if (ev.Error != null && !string.IsNullOrEmpty(ev.Error.Message))
            {
                lblStatus.Text = ev.Error.Message;
                pbProcess.Value = pbProcess.Maximum;
            }
            else DoStartupTasks(); // Finished downloading the file, continue on.
        }

        private void UpdateTemplates()
        {
            try
            {
                ws = new System.Net.WebClient();
                ws.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0)");
                ws.Headers.Add(System.Net.HttpRequestHeader.Cookie, "");
                panOptions.Enabled = false;
                lvFiles.Enabled = false;
                Cancel_Button.Enabled = false;
                // Running scans in DelayTimer_Tick and TemplateParse_DoWork check this flag and
                // stop.
                IsDownloadingNewIndex = true;
                pbProcess.Maximum = 100;
                pbProcess.Minimum = 0;
                pbProcess.Value = 0;
                btUpdateDesigns.Text = "Cancel Download";
                lblStatus.Text = "Waiting for server to respond...";
                ws.DownloadProgressChanged += DownloadProgress;
                ws.DownloadFileCompleted += DownloadComplete;
                try
                {
                    // The download overwrites the local index at indexPath.
                    ws.DownloadFileAsync(new System.Uri(RemoteServer + INDEX + ZIPEXT), indexPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception e)
            {
                string innerString = "";
                if (e.InnerException != null) {
                    innerString = "\r\n" + e.InnerException.Message;
                }
                MessageBox.Show("An error occurred downloading or extracting the index file. Please try again later.\r\n\r\n" + e.Message + innerString,
                                "Error downloading file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Hide();
            }
            Application.DoEvents();
        }

        private void CbLengthMin_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbLengthMax.SelectedIndex < cbLengthMin.SelectedIndex)
            {
                cbLengthMax.SelectedIndex = cbLengthMin.SelectedIndex;
            }
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            ReloadTemplates(sender, e);
        }

        private bool MatchesCriteria(string metadata)
        {
            // Apart from null or a single character, metadata must be at least 13 characters long,
            // because fixed positions up to 12 are read below.
            if (metadata == null || metadata.Length == 1) return false;
            // The first two digits are a length step compared against the combo length divided by
            // 150, using integer division. Example: with a minimum of 1200 and a maximum of 1800,
            // steps 08 to 12 pass.
            if (((int.Parse(metadata.Substring(0, 2))) < ((int.Parse(cbLengthMin.Text)) / 150)))
                return false;
            if (((int.Parse(metadata.Substring(0, 2))) > ((int.Parse(cbLengthMax.Text) / 150))))
                return false;
            // Option bits: 1 Matrix-R, 2 Matrix-F, 8 GSync. Checked requires the bit, and the
            // third (Indeterminate) state excludes it.
            int options = int.Parse(metadata.Substring(2, 1));
            if (ccbMatrixR.CheckState == CheckState.Checked && ((options & 1) != 1))
                return false;
            if (ccbMatrixR.CheckState == CheckState.Indeterminate && ((options & 1) == 1))
                return false;
            if (ccbMatrixF.CheckState == CheckState.Checked && ((options & 2) != 2))
                return false;
            if (ccbMatrixF.CheckState == CheckState.Indeterminate && ((options & 2) == 2))
                return false;
            if (ccbGsync.CheckState == CheckState.Checked && ((options & 8) != 8))
                return false;
            if (ccbGsync.CheckState == CheckState.Indeterminate && ((options & 8) == 8))
                return false;
            options = int.Parse(metadata.Substring(3, 1));
            if (ccbDirector.CheckState == CheckState.Checked && options == 0)
                return false;
            if (ccbDirector.CheckState == CheckState.Indeterminate && options == 1)
                return false;
            options = int.Parse(metadata.Substring(4, 1));
            if (ccbSign.CheckState == CheckState.Checked && options == 0)
                return false;
            if (ccbSign.CheckState == CheckState.Indeterminate && options == 1)
                return false;
            // LED colour bits come from each box's name after "cbL". For example, cbL16 tests bit
            // 16.
            options = int.Parse(metadata.Substring(9, 2));
            bool bMatch;
            // With OR, one satisfied box is enough. A design passes anyway when every LED box is
            // unchecked.
            if (rbLor.Checked)
            {
                bMatch = false;
                foreach (Control ledBox in flpLEDboxes.Controls)
                {
                    if (ledBox is crossCheckBox crossCheckBox1)
                    {
                        byte b = Convert.ToByte(crossCheckBox1.Name.Substring(3)); // numerical part of name
                                                                                       // require match and match found
                        if (crossCheckBox1.CheckState == CheckState.Checked && (options & b) == b)
                        {
                            bMatch = true;
                        }
                        // require no match and no match found
                        if (crossCheckBox1.CheckState == CheckState.Indeterminate && (options & b) != b)
                        {
                            bMatch = true;
                        }
                    }
                }
                if (!bMatch && flpLEDboxes.Controls.OfType<crossCheckBox>().Any(c => c.CheckState != CheckState.Unchecked))
                {
                    return false;
                }
            }
            else
            {
                foreach (Control ledBox in flpLEDboxes.Controls)
                {
                    if (ledBox is crossCheckBox crossCheckBox1)
                    {
                        byte b = Convert.ToByte(crossCheckBox1.Name.Substring(3)); // numerical part of name
                                                                                       // require match and no match found
                        if (crossCheckBox1.CheckState == CheckState.Checked && (options & b) != b)
                        {
                            return false;
                        }
                        // require no match and match found
                        if (crossCheckBox1.CheckState == CheckState.Indeterminate && (options & b) == b)
                        {
                            return false;
                        }
                    }
                }
            }

            options = int.Parse(metadata.Substring(11, 2));
            // The shell boxes follow the same OR/AND rules with bits taken from the names after
            // "cbS".
            if (rbSor.Checked)
            {
                bMatch = false;
                if (cbS1.CheckState != CheckState.Unchecked || cbS2.CheckState != CheckState.Unchecked ||
                cbS4.CheckState != CheckState.Unchecked || cbS8.CheckState != CheckState.Unchecked || cbS16.CheckState != CheckState.Unchecked)
                {
                    foreach (Control ShellBox in flpSHLboxes.Controls)
                    {
                        if (ShellBox is crossCheckBox crossCheckBox1)
                        {
                            byte b = Convert.ToByte(crossCheckBox1.Name.Substring(3)); // numerical part of name
                                                                                           // require match and match found
                            if (crossCheckBox1.CheckState == CheckState.Checked && (options & b) == b)
                            {
                                bMatch = true;
                            }
                            // require and no match and no match found
                            if (crossCheckBox1.CheckState == CheckState.Indeterminate && (options & b) != b)
                            {
                                bMatch = true;
                            }
                        }
                    }
                    if (!bMatch)
                    {
                        return false;
                    }
                }
            }
            else
            {
                foreach (Control shellBox in flpSHLboxes.Controls)
                {
                    if (shellBox is crossCheckBox crossCheckBox1)
                    {
                        byte b = Convert.ToByte(crossCheckBox1.Name.Substring(3)); // numerical part of name
                                                                                       // require match and no match found
                        if (crossCheckBox1.CheckState == CheckState.Checked && (options & b) != b)
                        {
                            return false;
                        }
                        // require no match and match found
                        if (crossCheckBox1.CheckState == CheckState.Indeterminate && (options & b) == b)
                        {
                            return false;
                        }
                    }
                }
            }
            // Solar and the last option group are tested only when the metadata is long enough to
            // hold them.
            if (metadata.Length > 13)
            {
                options = int.Parse(metadata.Substring(13, 1));
                if (ccbSolar.CheckState == CheckState.Indeterminate && options == 1)
                {
                    return false;
                }
                if (ccbSolar.CheckState == CheckState.Checked && options == 0)
                {
                    return false;
                }
            }
            if (metadata.Length > 14)
            {
                // Option bits: 1 Alley, 2 Takedown, 4 Worklights.
                options = int.Parse(metadata.Substring(14, 2));
                if (ccbAlley.CheckState == CheckState.Checked && ((options & 1) != 1))
                    return false;
                if (ccbAlley.CheckState == CheckState.Indeterminate && ((options & 1) == 1))
                    return false;
                if (ccbTakedown.CheckState == CheckState.Checked && ((options & 2) != 2))
                    return false;
                if (ccbTakedown.CheckState == CheckState.Indeterminate && ((options & 2) == 2))
                    return false;
                if (ccbWorklights.CheckState == CheckState.Checked && ((options & 4) != 4))
                    return false;
                if (ccbWorklights.CheckState == CheckState.Indeterminate && ((options & 4) == 4))
                    return false;
            }
            return true;
        }

        private void DoStartupTasks()
        {
            try
            {
                // Only download the file if the index file does not exist
                if (!System.IO.File.Exists(GetLocalIndexPath()))
                {
                    if (MessageBox.Show("The index file does not exist. Would you like to download the index of available designs from the web?", "Download Updates?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        UpdateTemplates();
                    else
                        Hide();
                    return;
                }
                if (!ExtractIndex())
                {
                    if (MessageBox.Show("An error occurred with the index file. Would you like to re-download the index file?", "Download Index?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        UpdateTemplates();
                    }
                    else
                    {
                        Hide();
                    }
                    return;
                }
                if (!ReparseTemplates())
                {
                    if (MessageBox.Show("Would you like to re-download the index file?", "Download Index?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        UpdateTemplates();
                    else
                        Hide();
                    return;
                }

                // Check to see if the index file is out of date
                var worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += VersionCheckWorker_DoWork;
                worker.RunWorkerCompleted += VersionCheckWorker_RunWorkerCompleted;
                worker.RunWorkerAsync();
                return;
            }
            catch (System.Net.WebException)
            {
                MessageBox.Show("An error occurred when trying to download the index file.\r\nPlease check your Internet connection.",
                                "Error Downloading Index", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Hide();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred when trying to download the index file.\r\n" + ex.ToString(),
                                "Error Downloading Index", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Hide();
            }
        }


        private void TemplateBrowser_Shown(object sender, EventArgs e)
        {
            try
            {
                if (System.IO.File.Exists(indexFolder + INDEX + INDEXEXT))
                    System.IO.File.Delete(indexFolder + INDEX + INDEXEXT);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
            DoStartupTasks();
            tbSearch.Focus();   //Required for textbox search to work...
        }

        private void VersionCheckWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The result may arrive after the form has closed or been hidden.
            if (!IsDisposed && Visible)
            {
                // if the value is true, the version online is newer than what we have now
                if ((bool)e.Result)
                {
                    if (ws?.IsBusy == true)
                        ws.CancelAsync();
                    // The download goes through the button handler, so a newer index replaces the
                    // local one the same way a user request would.
                    BtUpdateTemplates_Click(null, EventArgs.Empty);
                }
            }
        }

        private void VersionCheckWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                var http = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(new Uri(RemoteServer + INDEX + ZIPEXT));
                string versionOnline = null;
                using (var resp = http.GetResponse())
                {
                    versionOnline = resp.Headers["last-modified"];
                }

                // Any failure, including a missing Last-Modified header, yields false, so no
                // download is started.
                e.Result = DateTime.Compare(Convert.ToDateTime(versionOnline), System.IO.File.GetLastWriteTime(GetLocalIndexPath())) > 0;
            }
            catch (Exception)
            {
                e.Result = false;
            }
        }

        private bool ExtractIndex()
        {
            try
            {
                fileData?.Dispose();
                fileData = null;
                // Each entry is deserialised in turn, and fileData keeps the last one. Entries are
                // not written to disk.
                using (var zipStream = System.IO.File.Open(indexPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                using (var archive = new Telerik.WinControls.Zip.ZipArchive(zipStream, Telerik.WinControls.Zip.ZipArchiveMode.Read, false, null, null, Utilities.encryptionSettings))
                {
                    foreach (var entry in archive.Entries)
                    {
                        string entryPath = indexFolder + entry.Name;
                        if (IsInIndexFolder(entryPath) && System.IO.File.Exists(entryPath))
                        {
                            System.IO.File.Delete(entryPath);
                        }
                        using (Stream fileStream = entry.Open())
                        {
                            var ser = new System.Xml.Serialization.XmlSerializer(typeof(XMLFunc.XmlFunctions.xmlIndex),
                                        new Type[] { typeof(List<XMLFunc.XmlFunctions.FileDetails>) });
                            fileData = (XMLFunc.XmlFunctions.xmlIndex)ser.Deserialize(fileStream);
                        }
                    }
                }
                return (fileData != null);
            }
            catch (Exception)
            {
                // Any read or format error is reported as false, and the caller then offers a
                // re-download.
                return false;
            }
        }

        private static bool IsInIndexFolder(string path)
        {
            string root = System.IO.Path.GetFullPath(indexFolder);
            string full = System.IO.Path.GetFullPath(path);
            // indexFolder ends with a backslash, so a sibling folder whose name starts the same
            // way does not match. The folder itself is rejected by the length test.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }

        private void TemplateParse_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DateTime dateMin = default, dateMax = default;
            var rejectIndices = new List<int>();
            for (int i = 0; i < templateInfo.Count; i++)
            {
                if (IsDownloadingNewIndex) return;
                try
                {
                    // Older indexes use the "HazCAN" prefix. It is renamed before the image and
                    // type lookups.
                    if (templateInfo[i].FileType.StartsWith("HazCAN"))
                        templateInfo[i].FileType = templateInfo[i].FileType.Replace("HazCAN", "v2");

                    // If no image then generate one
                    if (templateInfo[i].ThumbnailBitmap == null)
                    {
                        if (!string.IsNullOrEmpty(templateInfo[i].Metadata) && int.TryParse(templateInfo[i].Metadata, out int keyPrintIndex))
                            ImagesList.Images.Add(KeypadImages.Find(ki => ki.KeypadType == templateInfo[i].FileType && ki.Index == keyPrintIndex).Image);
                        else
                        {
                            if (tabImageList.Images[templateInfo[i].FileType] == null)
                                ImagesList.Images.Add(Properties.Resources.LED32_rear);
                            else
                                ImagesList.Images.Add(tabImageList.Images[templateInfo[i].FileType]);
                        }
                    }
                    else
                        ImagesList.Images.Add(templateInfo[i].ThumbnailBitmap);

                    templateInfo[i].Exists = System.IO.File.Exists(indexFolder + templateInfo[i].File);
                    if (i == 0)
                        dateMin = templateInfo[i].CreatedDate;      //To initialize dateMin
                    if (i == 0)
                        dateMax = templateInfo[i].CreatedDate;      //To initialize dateMax
                    if (templateInfo[i].CreatedDate < dateMin)
                        dateMin = templateInfo[i].CreatedDate;
                    if (templateInfo[i].CreatedDate > dateMax)
                        dateMax = templateInfo[i].CreatedDate;
                }
                catch (Exception rbe)
                {
                    string fileName = templateInfo[i].File ?? string.Format("File {0}", i);
                    MessageBox.Show("An error occurred parsing the template '" + fileName + "'\r\n\r\n" + rbe.Message, "Re-parsing Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    rejectIndices.Add(i);
                }
                if (i % 5 == 0)
                    TemplateParseWorker.ReportProgress(i * 100 / templateInfo.Count);
            }

            //Look for any Projectname changes in the Systemtabs and apply them to the templatebrowser tabs
            foreach (var tab in templateInfo)
            {
                tab.SearchText += systemTabDetails.Find(t => t.ProjectName == tab.ProjectName)?.Notes;
            }
            // The range is widened by a day on each side so the first and last designs pass the
            // inclusive date test.
            dateMax = dateMax.AddDays(1D);
            dateMin = dateMin.AddDays(-1D);

            dateFrom.Invoke(new MethodInvoker(() =>
            {
                // MaxDate is set to now before MinDate is raised, so MinDate never exceeds MaxDate
                // while both are changed.
                dateFrom.MaxDate = DateTime.Now;
                dateFrom.MinDate = dateMin;
                if (dateMax >= dateFrom.MinDate)
                    dateFrom.MaxDate = dateMax;
                if (dateMin >= dateFrom.MinDate)
                    dateFrom.Value = dateMin;

                dateTo.MaxDate = DateTime.Now;
                dateTo.MinDate = dateMin;
                if (dateMax >= dateTo.MinDate)
                    dateTo.MaxDate = dateMax;
                if (dateMin >= dateTo.MinDate)
                    dateTo.Value = dateMax;
            }));
        }

        private void TemplateParse_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The form was disabled in ReparseTemplates. The first scan runs at once rather than
            // waiting on the debounce timer.
            Enabled = true;
            DelayTimer_Tick(sender, EventArgs.Empty);
        }

        private void TemplateParse_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            UpdateStatus(e.ProgressPercentage, string.Format("Processing pictures {0}%", e.ProgressPercentage), true);
        }


        private bool ReparseTemplates()
        {
            try
            {
                // The form stays disabled until TemplateParse_RunWorkerCompleted, so no search
                // runs on a half-built list.
                Enabled = false;
                ImagesList.Images.Clear();
                lvFiles.Items.Clear();
                lvFiles.LargeImageList = ImagesList;
                ImagesList.ImageSize = THUMBSIZE;
                if (templateInfo != null)
                    Utilities.DisposeItems(templateInfo);

                templateInfo = new List<XMLFunc.XmlFunctions.FileDetails>();
                foreach (var deviceItem in fileData.filelist)
                {
                    // Collate SystemTab details for later use
                    if (deviceItem.FileType == "SYSTEM")
                    {
                        systemTabDetails.Add(deviceItem);
                    }
                    else
                    {
                        // Only library users get entries merged by title and prerelease state.
                        // Everyone else sees each file as its own entry.
                        if ((frmMain.UserAuth & frmMain.UA_LIB) == 0)
                        {
                            templateInfo.Add(deviceItem);
                            continue;
                        }
                        int? idx = templateInfo?.FindIndex(d => d.Title == deviceItem.Title && d.IsPrerelease() == deviceItem.IsPrerelease());
                        if (idx.HasValue && idx >= 0)
                        {
                            templateInfo[idx.Value].AppendDuplicateProjectName(deviceItem.ProjectName);
                        }
                        else
                        {
                            templateInfo.Add(deviceItem);
                        }
                    }
                }
                Dictionary<string, bool> foundDeviceTypes = new Dictionary<string, bool>();
                foreach (var tabItem in templateInfo)
                {
                    string realName = Utilities.RetrieveMatchingDeviceName(tabItem.FileType);
                    if (realName != null)
                        tabItem.FileType = realName;
                    foundDeviceTypes[tabItem.FileType] = true;
                }
                // A type box is enabled only when the index holds at least one design of that
                // type.
                typeCheckboxes.ForEach(cb => cb.Enabled = foundDeviceTypes.ContainsKey(cb.Tag.ToString()));
                pbProcess.Minimum = 0;
                pbProcess.Maximum = 100;
                pbProcess.Value = 0;
                pbProcess.Visible = true;
                Refresh();
                TemplateParseWorker.RunWorkerAsync();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred re-parsing the templates.\r\n\r\n" + ex.Message, "Re-parsing Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Enabled = true;
                return false;
            }
        }

        private void CbRealtime_CheckedChanged(object sender, EventArgs e)
        {
            btSearch.Enabled = !cbRealtime.Checked;
            // In manual mode the short interval makes a Search click run almost at once.
            delayTimer.Interval = cbRealtime.Checked ? delayTime : 10;
            if (cbRealtime.Checked)
            {
                ReloadTemplates(sender, e);
            }
        }

        private void BtSearch_Click(object sender, EventArgs e)
        {
            bSearch = true;
            ReloadTemplates(sender, e);
        }


        private void BtClear_Click(object sender, EventArgs e)
        {
            // bLoaded is cleared so each reset inside ClearAll starts no search. One search
            // follows at the end.
            bLoaded = false;
            ClearAll();
            bLoaded = true;
            ReloadTemplates(sender, e);
        }

        private void TbSearch_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbSearch.Text))
                tbSearch.Tag = "";
            else
            {
                tbSearch.Tag = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9 -_]").Replace(tbSearch.Text, "").ToUpper();
            }
            ReloadTemplates(sender, e);
        }

        private void CmsTemplate_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (lvFiles.SelectedItems.Count <= 0)
            {
                OpenToolStripMenuItem.Enabled = false;
            }
        }

        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OK_Button.PerformClick();
        }
    }
}
