/*
 * Loads one touch or matrix file into a settings and message editor, and raises SomethingChanged
 * whenever the user edits a value. The constructor wires the control events to their handlers, and
 * on Mono it applies layout corrections. initVals must run after the control sits on a frmMain
 * whose currentFile holds a touchFileType. It fills the controls while bLoading is set, then
 * merges the function definitions with the file's remote-control entries. It also fills the
 * message grid from rtfList, appending any missing entries to settingsList, and finally starts the
 * preview simulation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenveLix
{
	public partial class ucTouchMatrix : UserControl
	{
      /// <summary>
      /// Raised from the ValueChanged or TextChanged of the setting controls wired in the
      /// constructor, with the changed control as sender. These handlers do not check bLoading, so
      /// the value assignments made by initVals and BtTouchDefaults_Click raise it as well.
      /// </summary>
      public event EventHandler SomethingChanged;
      /// <summary>
      /// True for the length of initVals, so that handlers which check it, such as
      /// RBsomethingChanged, ignore the values the code sets itself.
      /// </summary>
      private bool bLoading = false;
      /// <summary>
      /// The file being edited, taken from parentForm.currentFile in initVals. It stays null until
      /// then, so BtTouchDefaults_Click, which writes to it, needs initVals to have run first.
      /// </summary>
      Serialise.touchFileType currentTouch;
      /// <summary>
      /// Set by an as-cast in initVals. It is null when the hosting form is not a frmMain, and
      /// initVals then fails on its first use.
      /// </summary>
      frmMain parentForm;
      /// <summary>
      /// The values that BtTouchDefaults_Click restores. It is supplied on each initVals call.
      /// </summary>
      private Serialise.touchFileType defaultTouchSettings;
      private List<Serialise.touchFileType.styleFormat> currentCharacterStyle;

		private System.ComponentModel.IContainer components = null;

		private Telerik.WinControls.UI.RadSplitContainer containerTouch;
		private Telerik.WinControls.UI.SplitPanel spLeft;
		private FlowLayoutPanel flpTouchMatrixOptions;
		internal Label label1;
		internal NumericUpDown nudMessageSyncChannel;
		internal RadioButton rbMatrixModeNormal;
		internal RadioButton rbMatrixModeSlave;
		internal RadioButton rbMatrixModeMatrix;
		internal Label lblJBTargetDisplay;
		internal NumericUpDown nudTargetDisplay;
		private FlowLayoutPanel flpDisplayOrientation;
		internal Label lblTouchDisplayOrient;
		/// <summary>
		/// initVals picks the orientation button by the name "rbOrientation" plus the file's
		/// display_orientation, so these names must stay in step with the values 0 to 2.
		/// </summary>
		internal RadioButton rbOrientation1;
		internal RadioButton rbOrientation2;
		internal RadioButton rbOrientation0;
		private Telerik.WinControls.UI.SplitPanel spRight;
		internal Button btTouchDefaults;
		internal FlowLayoutPanel flpTouchAdvancedOptions;
		internal Label Label40;
		internal Label Label39;
		internal Label Label36;
		internal NumericUpDown nudStatusMsgHoldoffTouch;
		internal Label Label38;
		internal Label Label35;
		internal NumericUpDown nudDataLossTimeoutTouch;
		internal NumericUpDown nudStatusMsgPeriodTouch;
		internal Label Label37;
		internal Label lblTouchMessageID;
		internal TextBox tbVersion;
		internal Label lblTouchSecurity;
		internal NumericUpDown nudCode;
		internal Label lblTouchBeepInterval;
		internal NumericUpDown nudBeep;
		internal Label lblTouchBeepInterval2;
		internal Label lblTouchControllerBright;
		internal NumericUpDown nudBright;
		internal Label lblDayBright;
		internal NumericUpDown nudDayBright;
		internal Label lblNightBright;
		internal NumericUpDown nudNightBright;
		internal Label lblBootUnits;
		internal Button btLoadPic;
		/// <summary>
		/// Shows bootscreen_hold_time divided by 10, so a stored 25 appears as 2.5.
		/// </summary>
		internal NumericUpDown nudBootHold;
		internal Label lblBootHold;
		internal Label lblVoltageAddr;
		internal NumericUpDown nudTouchVoltageSourceAddr;
		internal NumericUpDown nudTouchVoltageBitOffset;
		internal Label lblVoltageBit;
		internal GroupBox gbRemoteControls;
		internal BrightIdeasSoftware.ObjectListView olvTouchAdvanced;
		internal BrightIdeasSoftware.OLVColumn cTFunction;
		internal BrightIdeasSoftware.OLVColumn cTAddress;
		internal BrightIdeasSoftware.OLVColumn cTInputs;
		internal Panel panEditMessages;
		internal Label lblTouchEditWarning;
		internal RichTextBox rtbEdit;
		internal CheckBox chkSimulate;
		internal Button btNewFrame;
		internal GroupBox gbPreview;
		internal PictureBox picShow;
		internal GroupBox gbTouchCharacterSet;
		internal ListView lvCharacters;
		internal GroupBox gbTouchMessageList;
		internal Button btEditChars;
		internal Button btClearAll;
		internal DataGridView dgvMessages;
		/// <summary>
		/// initVals writes the plain text into cell index 1 and the raw RTF into cell index 2, so
		/// these three columns must keep their order.
		/// </summary>
		internal DataGridViewButtonColumn cNumber;
		internal DataGridViewTextBoxColumn cMessage;
		internal DataGridViewTextBoxColumn cRTF;
		internal Button btDeleteMessage;
		internal Button btMoveDown;
		internal Button btInsertMessage;
		internal Button btMoveUp;
		internal GroupBox gbFrameOptions;
		internal Label lblFrameNumber;
		internal NumericUpDown numSpeed;
		internal CheckBox chkFlip;
		internal Label Label27;
		internal Panel panAlign;
		internal RadioButton rbAlign2;
		internal RadioButton rbAlign1;
		internal RadioButton rbAlign0;
		internal Label Label28;
		internal Label Label29;
		internal Label lblScrollSpeed;
		internal NumericUpDown numScrollSpeed;
		internal Panel panFrame;
		internal RadioButton rbFrame4;
		internal RadioButton rbFrame3;
		internal RadioButton rbFrame1;
		internal RadioButton rbFrame0;
		internal RadioButton rbFrame2;
		private Timer tmrSimulate;
		private Timer tmrTooManyFrames;
		internal GroupBox gbAdvanced;
		internal Label lblBootImage;
		private GroupBox gbTouchEditMessage;
		private FlowLayoutPanel flpLeft;
		private FlowLayoutPanel flpNotes;
		private Label lbNotes;
		internal Telerik.WinControls.UI.RadTextBoxControl tbNotes;
		private FlowLayoutPanel flpAdvSettings;
		private Label lbAdvSettings;
		private FlowLayoutPanel flpSettings;
		private Label label2;

      /// <summary>
      /// Builds the designer controls, applies the Mono layout corrections and wires every handler
      /// once. Loading a file is left to initVals.
      /// </summary>
      public ucTouchMatrix()
         : base()
      {

			//This call is required by the Windows Form Designer.
			InitializeComponent();

			//Add any initialization after the InitializeComponent() call
			// Mono's flow panels give only their first child the width to wrap in, and its group box
			// measures a filling child by its bounds, so that box grows at each layout. It also moves
			// a child anchored to neither top nor bottom up by half the box's caption at each layout,
			// so the move buttons keep their distance from the box's middle here themselves.
			if (Type.GetType("Mono.Runtime") != null)
			{
				// A zero height in MaximumSize leaves the height free while fixing the width, so
				// the children wrap within the panel's designed width.
				flpTouchMatrixOptions.MaximumSize = new System.Drawing.Size(flpTouchMatrixOptions.Width, 0);
				flpTouchAdvancedOptions.Dock = DockStyle.Top;
				// Each offset is a move button's distance from the middle of the box. For example,
				// with a box 200 high and a button top of 80, up is -20, and after a resize to 300
				// the handler below puts that button at 130.
				int up = btMoveUp.Top - gbTouchMessageList.Height / 2, down = btMoveDown.Top - gbTouchMessageList.Height / 2;
				// Anchoring to the top keeps Mono from shifting the buttons. The Resize handler
				// then recentres them instead.
				btMoveUp.Anchor = btMoveDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				gbTouchMessageList.Resize += (s, e) => { btMoveUp.Top = gbTouchMessageList.Height / 2 + up; btMoveDown.Top = gbTouchMessageList.Height / 2 + down; };
			}
			btLoadPic.Click += BtLoadPic_Click;

			// CheckedChanged fires both on the button being unchecked and on the one being
			// checked, so MatrixMode_Changed sees both sides of each switch.
			rbMatrixModeMatrix.CheckedChanged += MatrixMode_Changed;
			rbMatrixModeNormal.CheckedChanged += MatrixMode_Changed;
			rbMatrixModeSlave.CheckedChanged += MatrixMode_Changed;

			nudTargetDisplay.Validating += NudTargetDisplay_Validating;
			nudTargetDisplay.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			btTouchDefaults.Click += BtTouchDefaults_Click;
			nudTouchVoltageSourceAddr.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudTouchVoltageBitOffset.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);

			tbVersion.TextChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudBeep.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudBright.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudDayBright.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudNightBright.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudBootHold.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudTouchVoltageBitOffset.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudTouchVoltageSourceAddr.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);

			nudCode.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);

			nudDataLossTimeoutTouch.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudStatusMsgPeriodTouch.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);
			nudStatusMsgHoldoffTouch.ValueChanged += (s, e) => SomethingChanged?.Invoke(s, e);

			// These frame style controls go through HandleTouchStyleChange rather than raising
			// SomethingChanged directly.
			numSpeed.ValueChanged += HandleTouchStyleChange;
			chkFlip.CheckedChanged += HandleTouchStyleChange;
			numScrollSpeed.ValueChanged += HandleTouchStyleChange;

			dgvMessages.SelectionChanged += DgvMessages_SelectionChanged;
			dgvMessages.RowsAdded += DgvMessages_RowsAdded;
			dgvMessages.RowsRemoved += DgvMessages_RowsRemoved;

			lvCharacters.DoubleClick += lvCharacters_DoubleClick;

			btNewFrame.Click += BtNewFrame_Click;
			btInsertMessage.Click += BtInsertMessage_Click;
			btDeleteMessage.Click += BtDeleteMessage_Click;
			btClearAll.Click += BtClearAll_Click;
			btMoveUp.Click += BtMoveUp_Click;
			btMoveDown.Click += BtMoveDown_Click;
			btEditChars.Click += btEditChars_Click;

			// Click comes only from user clicks and PerformClick, while the CheckedChanged wiring
			// below also fires when code sets Checked. The frame type buttons therefore get one
			// handler for each kind of change.
			rbFrame0.Click += RbFrameType_Clicked;
			rbFrame1.Click += RbFrameType_Clicked;
			rbFrame2.Click += RbFrameType_Clicked;
			rbFrame3.Click += RbFrameType_Clicked;
			rbFrame4.Click += RbFrameType_Clicked;

			rbFrame0.CheckedChanged += RbFrameType_CheckedChanged;
			rbFrame1.CheckedChanged += RbFrameType_CheckedChanged;
			rbFrame2.CheckedChanged += RbFrameType_CheckedChanged;
			rbFrame3.CheckedChanged += RbFrameType_CheckedChanged;
			rbFrame4.CheckedChanged += RbFrameType_CheckedChanged;

			rbAlign0.Click += RbAlign_Click;
			rbAlign1.Click += RbAlign_Click;
			rbAlign2.Click += RbAlign_Click;

			rbAlign0.CheckedChanged += RbAlign_CheckedChanged;
			rbAlign1.CheckedChanged += RbAlign_CheckedChanged;
			rbAlign2.CheckedChanged += RbAlign_CheckedChanged;

			// All three orientation buttons share RBsomethingChanged, which refreshes the caption
			// for the newly checked button only.
			rbOrientation0.CheckedChanged += RBsomethingChanged;
			rbOrientation1.CheckedChanged += RBsomethingChanged;
			rbOrientation2.CheckedChanged += RBsomethingChanged;

			rtbEdit.TextChanged += RtbEdit_TextChanged;
			rtbEdit.KeyDown += RtbEdit_KeyDown;
			rtbEdit.SelectionChanged += RtbEdit_SelectionChanged;
			chkSimulate.LostFocus += ChkSimulate_LostFocus;
			chkSimulate.CheckedChanged += ChkSimulate_CheckedChanged;
			tmrSimulate.Tick += TmrSimulate_Tick;


			Dock = DockStyle.Fill;
			// Double buffering the message grid cuts flicker while its rows are repainted.
			SetDoubleBuffered(dgvMessages);
         resetBottomTab();
      }

      internal void resetBottomTab()
      {
		}

      /// <summary>
      /// Acts only for the button that became checked, so one orientation change calls SetCaption
      /// once rather than twice. It is skipped while initVals sets the orientation at load.
      /// </summary>
      private void RBsomethingChanged(object sender, EventArgs e)
      {
         if (!bLoading)
         {
            RadioButton radio = (RadioButton)sender;
            if (radio.Checked == true)
            {
               SetCaption();
            }
         }
      }

      /// <summary>
      /// Puts every default back into the controls. Each assignment raises ValueChanged, and with
      /// it SomethingChanged. A default outside a NumericUpDown's Minimum to Maximum range throws
      /// ArgumentOutOfRangeException.
      /// </summary>
      private void BtTouchDefaults_Click(System.Object sender, System.EventArgs e)
      {
         nudDataLossTimeoutTouch.Value = defaultTouchSettings.DataLossTimeout;
         nudStatusMsgPeriodTouch.Value = defaultTouchSettings.StatusMsgPeriod;
         nudStatusMsgHoldoffTouch.Value = defaultTouchSettings.StatusMsgHoldoff;
         nudBeep.Value = defaultTouchSettings.beep_interval;
         nudBright.Value = defaultTouchSettings.controller_brightness;
         nudDayBright.Value = defaultTouchSettings.display_brightness_day;
         nudNightBright.Value = defaultTouchSettings.display_brightness_night;
         nudBootHold.Value = Convert.ToDecimal((double)defaultTouchSettings.bootscreen_hold_time / 10);
         // The boot image has no value control behind it, so it is written to the button and to
         // currentTouch by hand.
         btLoadPic.Image = defaultTouchSettings.bootscreen_bitmap;
         currentTouch.bootscreen_bitmap = defaultTouchSettings.bootscreen_bitmap;
         nudTouchVoltageBitOffset.Value = defaultTouchSettings.VoltageBitOffset;
         nudTouchVoltageSourceAddr.Value = defaultTouchSettings.VoltageSourceAddress;
         // Cloning each entry keeps edits made in the list from altering the stored defaults.
         olvTouchAdvanced.SetObjects(defaultTouchSettings.RemoteControls.ConvertAll(p => p.Clone()));
      }

		/// <summary>
		/// DoubleBuffered is a protected property of Control, so it is set through reflection with
		/// a NonPublic SetProperty binding. This works for any control.
		/// </summary>
		public static void SetDoubleBuffered(System.Windows.Forms.Control control)
		{
			// it turns out nifty thing about properties is that they are actually methods
			typeof(System.Windows.Forms.Control).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, control, new object[] { true });
		}

		internal void StopSimulation()
		{
			// Stopping goes through the checkbox, so ChkSimulate_CheckedChanged performs the stop
			// as if the user had cleared it.
			chkSimulate.Checked = false;
		}

		/// <summary>
		/// Must be called after the control is placed on a frmMain and that form's currentFile is
		/// set. It may be called again for each file that is opened.
		/// </summary>
		internal void initVals(Serialise.touchFileType defaultTouchSettings)
		{
         bLoading = true;

         parentForm = ParentForm as frmMain;

         currentTouch = (Serialise.touchFileType)parentForm.currentFile;
         this.defaultTouchSettings = defaultTouchSettings;
			// Removing each handler before adding it leaves exactly one subscription on repeated
			// calls, because removing a handler that was never added does nothing.
			olvTouchAdvanced.CellRightClick -= parentForm.olvPortStartRightClick;
			olvTouchAdvanced.CellRightClick += parentForm.olvPortStartRightClick;
			olvTouchAdvanced.CellEditStarting -= parentForm.olvPortInfo_CellEditStarting;
			olvTouchAdvanced.CellEditStarting += parentForm.olvPortInfo_CellEditStarting;
			olvTouchAdvanced.FormatCell -= parentForm.olvPortInfo_CellFormat;
			olvTouchAdvanced.FormatCell += parentForm.olvPortInfo_CellFormat;
			olvTouchAdvanced.CellEditFinishing -= parentForm.olvPortInfo_CellEditFinishing;
			olvTouchAdvanced.CellEditFinishing += parentForm.olvPortInfo_CellEditFinishing;
			olvTouchAdvanced.ContextMenuStrip = parentForm.cmsOlvRightClick;

			// Paired with ResumeLayout near the end, so the many visibility changes cause a single
			// layout.
			spLeft.SuspendLayout();

         nudTargetDisplay.Visible = true;
         lblJBTargetDisplay.Visible = true;
         panEditMessages.Enabled = true;

         // Touch files show the touch-only fields and always use matrix mode.
         if (currentTouch.bTouch)
         {
            rbMatrixModeMatrix.PerformClick();
            lblTouchSecurity.Visible = true;
            nudCode.Visible = true;
            lblTouchBeepInterval.Visible = true;
            nudBeep.Visible = true;
            lblTouchBeepInterval2.Visible = true;
            lblTouchControllerBright.Visible = true;
            nudBright.Visible = true;
            lblBootHold.Visible = nudBootHold.Visible = lblBootUnits.Visible = lblBootImage.Visible = btLoadPic.Visible = true;
            lblVoltageAddr.Visible = lblVoltageBit.Visible = nudTouchVoltageSourceAddr.Visible = nudTouchVoltageBitOffset.Visible = true;
            // Setting false and then true makes CheckedChanged fire even when the button was
            // already checked.
            rbMatrixModeMatrix.Checked = false; // ensure events trigger
            rbMatrixModeMatrix.Checked = true;
            flpDisplayOrientation.Visible = true;
         }
         else
         {
            flpDisplayOrientation.Visible = true;
            lblTouchSecurity.Visible = false;
            nudCode.Visible = false;
            lblTouchBeepInterval.Visible = false;
            nudBeep.Visible = false;
            lblTouchBeepInterval2.Visible = false;
            lblTouchControllerBright.Visible = false;
            nudBright.Visible = false;
            lblBootHold.Visible = nudBootHold.Visible = lblBootUnits.Visible = lblBootImage.Visible = btLoadPic.Visible = false;
            lblVoltageAddr.Visible = lblVoltageBit.Visible = nudTouchVoltageSourceAddr.Visible = nudTouchVoltageBitOffset.Visible = false;
            // All three buttons are cleared first so the chosen one changes from false to true and
            // raises CheckedChanged. MatrixMode 0 selects normal, 1 selects matrix, and any other
            // value selects slave.
            rbMatrixModeNormal.Checked = false;
            rbMatrixModeMatrix.Checked = false;
            rbMatrixModeSlave.Checked = false;
            if (currentTouch.MatrixMode == 0)
               rbMatrixModeNormal.Checked = true;
            else if (currentTouch.MatrixMode == 1)
               rbMatrixModeMatrix.Checked = true;
            else
               rbMatrixModeSlave.Checked = true;
         }

			var functions = parentForm.patterns.getTouchMatrixFunctionDefinitions(currentTouch.bTouch ? "TOUCH" : "MATRIX");

			List<Serialise.Ports> functionsTouch = new List<Serialise.Ports>();
			bool bfound = false;
			// When the file has no entries, one entry per definition is added straight to
			// currentTouch.RemoteControls. functionsTouch then is that same list, so the renaming
			// of its last row below also reaches the file's list.
			if (currentTouch.RemoteControls.Count == 0)
			{
				foreach (var X in functions)
				{
					currentTouch.RemoteControls.Add(new Serialise.Ports(X.friendlyName, 16928, 0, 0, 0, 0, 0, 0, (ushort)X.numericalValue));
				}
				functionsTouch = currentTouch.RemoteControls;
			}
			else
			{
				// For each definition, every saved entry with a matching functionVal gives a new
				// row built from it, and a definition without a match gets a fresh row. For
				// example, definitions 1, 2 and 3 with saved entry 2 give rows 1 (new), 2 (from
				// the saved entry) and 3 (new).
				foreach (var X in functions)
				{
					bfound = false;
					foreach (var Y in currentTouch.RemoteControls)
					{
						if (X.numericalValue == Y.functionVal)
						{
							bfound = true;
							functionsTouch.Add(new Serialise.Ports(X.friendlyName, (ushort)X.numericalValue, Y));
						}
					}
					if (!bfound)
						functionsTouch.Add(new Serialise.Ports(X.friendlyName, 16928, 0, 0, 0, 0, 0, 0, (ushort)X.numericalValue));

				}
				// Rebuilt on every load from saved entries that functionsTouch does not contain.
				// Contains uses Ports' Equals, so which entries count as already shown depends on
				// that comparison.
				currentTouch.AdditionalControls = new List<Serialise.Ports>();
				foreach (Serialise.Ports X in currentTouch.RemoteControls)
				{
					if (!functionsTouch.Contains(X))
						currentTouch.AdditionalControls.Add(X.Clone());
				}
			}


			// Renaming the last row requires functionsTouch to hold at least one row.
			if (currentTouch.bTouch)
         {
            // Set the label for the target display controls
            lblJBTargetDisplay.Text = "Target Display:";
            gbRemoteControls.Text = "Remote Controls";
				functionsTouch[functionsTouch.Count - 1].Name = "Deactivate";
         }
         else
         {
            lblJBTargetDisplay.Text = "Slave from Address:";
            gbRemoteControls.Text = "Functions";
				functionsTouch[functionsTouch.Count - 1].Name = "Message 15";
			}

         olvTouchAdvanced.SetObjects(functionsTouch);


         // Math.Max raises a stored value below the control's Minimum to that Minimum, for example
         // 0 to 1 when Minimum is 1. A value above Maximum is not clamped.
         nudTargetDisplay.Value = Math.Max(currentTouch.TargetDisplay, nudTargetDisplay.Minimum);
         tbNotes.Text = currentTouch.Notes;

         nudDataLossTimeoutTouch.Value = currentTouch.DataLossTimeout;
         nudStatusMsgPeriodTouch.Value = currentTouch.StatusMsgPeriod;
         nudStatusMsgHoldoffTouch.Value = currentTouch.StatusMsgHoldoff;

         nudMessageSyncChannel.Value = Math.Max(currentTouch.MessageSyncChannel, nudMessageSyncChannel.Minimum);

         // Clear the Edit tab datagridview before loading a new file
         dgvMessages.Rows.Clear();
         // One RichTextBox per message turns the stored RTF into plain text, giving both the grid
         // text and the character count used for the style check.
         System.Windows.Forms.RichTextBox rtbPreview = null;
         Serialise.touchFileType.styleFormat t = new Serialise.touchFileType.styleFormat();
         currentTouch.controlColour = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);

         tbVersion.Text = currentTouch.Version;
         nudBeep.Value = currentTouch.beep_interval;
         nudBright.Value = currentTouch.controller_brightness;
         nudDayBright.Value = currentTouch.display_brightness_day;
         nudNightBright.Value = currentTouch.display_brightness_night;
         nudBootHold.Value = Convert.ToDecimal((double)currentTouch.bootscreen_hold_time / 10);
         // The security code is raised to nudCode's Minimum if it is lower, in the same way as the
         // target display.
         nudCode.Value = Convert.ToDecimal(Math.Max(currentTouch.securityCode, nudCode.Minimum));
         ((RadioButton)flpDisplayOrientation.Controls["rbOrientation" + (int)currentTouch.display_orientation]).Checked = true;
         btLoadPic.Image = currentTouch.bootscreen_bitmap;
         nudTouchVoltageSourceAddr.Value = currentTouch.VoltageSourceAddress;
         nudTouchVoltageBitOffset.Value = currentTouch.VoltageBitOffset;

         // Limits the style error message to one box per load, however many characters lack a
         // style.
         bool bFixRTF = false;
         for (int i = 0; i < currentTouch.rtfList.Count; i++)
         {
            // Matrix files show at most 15 messages, indices 0 to 14, and any further rtfList
            // entries are skipped.
            if (!currentTouch.bTouch && i >= 15)
               break;
            // The grid was cleared above, so row i is always the row just added here.
            dgvMessages.Rows.Add();
            dgvMessages.Rows[i].Cells[2].Value = currentTouch.rtfList[i];
            rtbPreview = new System.Windows.Forms.RichTextBox() { Rtf = currentTouch.rtfList[i] };
            // Mono's RichTextBox reads each \par back as a line end, which is no character of the message.
            if (Type.GetType("Mono.Runtime") != null) rtbPreview.Text = rtbPreview.Text.TrimEnd('\n');
            dgvMessages.Rows[i].Cells[1].Value = rtbPreview.Text;
            // Every plain-text character needs a styleFormat entry. Missing ones are appended
            // using the current speed and scroll speed, so the text "ABC" with two entries gains
            // one entry for 'C'.
            for (int j = 0; j < rtbPreview.Text.Length; j++)
            {
               if (j >= currentTouch.settingsList[i].Count) // This means there's a red character in the text with no corresponding entry in settings list
               {
                  currentTouch.settingsList[i].Add(new Serialise.touchFileType.styleFormat(rtbPreview.Text[j], 0, numSpeed.Value, numScrollSpeed.Value, 0, false));
                  if (!bFixRTF)
                     System.Windows.Forms.MessageBox.Show($"An error was found in the file. Please check the styles of lines {i + 1} and below.",
                        "Style Problem Found", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                  bFixRTF = true; // We found atleast one character that needs a style
               }
               // The entry is copied, corrected and then written back at index j, so the change
               // holds even if styleFormat is a value type.
               t = currentTouch.settingsList[i][j];

               // Do a character and font check to keep the character list updated
               if (t.CharAscii == 0 && rtbPreview.Text[j] != 183 /*middot*/ && rtbPreview.Text[j] != 167 /*section*/)
                  t.CharAscii = rtbPreview.Text[j];
               currentTouch.settingsList[i][j] = t;
            }
         }

         if (dgvMessages.Rows.Count > 0) 
            dgvMessages.Rows[0].Selected = true;
         // Keeps the edit selection visible after rtbEdit loses focus.
         rtbEdit.HideSelection = false;
         populateListbox(ref this.lvCharacters);
         bLoading = false;
			spLeft.ResumeLayout();


			// The two handlers are called directly, so the editor and preview match the selected
			// row whether or not the grid raised SelectionChanged during loading. The throwaway
			// sender means these handlers must not depend on sender.
			DgvMessages_SelectionChanged(new object(), EventArgs.Empty);
			RtbEdit_SelectionChanged(new object(), EventArgs.Empty);
			// Simulation is switched on at the end of every load, so the preview starts running as
			// soon as a file opens.
			tmrSimulate.Enabled = true;
			chkSimulate.Checked = true;

		}
	}

}
