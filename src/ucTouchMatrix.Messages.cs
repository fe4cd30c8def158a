/*
 * Moves settings between this control's editors and a touch or matrix file object, and drives the
 * per-message editor. writeValues copies the form's controls and each grid row's RTF into a file
 * object, and the import handler appends another file's messages and per-character styles. The
 * message grid keeps plain text in column 1 and RTF in column 2. currentTouch.settingsList holds
 * one style list per row, indexed by character position, and currentCharacterStyle is the selected
 * row's list. Selecting one row loads it into rtbEdit and runs DoShading, which marks frames,
 * checks widths, writes the RTF back and calls RedrawText to render the preview through
 * paintFrame. While currentTouch.bDoingShading is set, DoShading and RedrawText return at once, so
 * text and control changes made in code do not trigger them.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using RenveLix.Properties;
using System.Text;
using Telerik.WinControls;
using static RenveLix.Serialise.touchFileType;
using System.Drawing.Text;
using static RenveLix.Serialise.Ports;
using System.Drawing.Drawing2D;

namespace RenveLix
{
    public partial class ucTouchMatrix : UserControl
    {
        /// <summary>
        /// Fills the given file object from the editor controls, reading parentForm.currentFile
        /// only for functionString. bTouch is derived from the target's FileType, so FileType must
        /// already be set on the object passed in.
        /// </summary>
        internal void writeValues(Serialise.touchFileType touchFileToWriteTo)
        {

            touchFileToWriteTo.functionString = parentForm.currentFile.functionString;

            // The list is rebuilt on each call from column 2 (the RTF) of every grid row, in row
            // order, so the saved order matches the grid.
            touchFileToWriteTo.rtfList = new List<string>();
            touchFileToWriteTo.bTouch = touchFileToWriteTo.FileType == "v2touch";

            for (int i = 0; i < dgvMessages.Rows.Count; i++)
                touchFileToWriteTo.rtfList.Add(Convert.ToString(dgvMessages.Rows[i].Cells[2].Value));

            touchFileToWriteTo.TargetDisplay = Convert.ToUInt32(nudTargetDisplay.Value);
            touchFileToWriteTo.Notes = tbNotes.Text;
            touchFileToWriteTo.DataLossTimeout = Convert.ToUInt32(nudDataLossTimeoutTouch.Value);
            touchFileToWriteTo.StatusMsgPeriod = Convert.ToUInt32(nudStatusMsgPeriodTouch.Value);
            touchFileToWriteTo.StatusMsgHoldoff = Convert.ToUInt32(nudStatusMsgHoldoffTouch.Value);
            touchFileToWriteTo.MessageSyncChannel = Convert.ToByte(nudMessageSyncChannel.Value);
            // ToList builds a new list, so appending AdditionalControls below does not add them to
            // olvTouchAdvanced's objects.
            touchFileToWriteTo.RemoteControls = olvTouchAdvanced.Objects.Cast<Serialise.Ports>().ToList();

            // Normal maps to 0 and Matrix to 1; any other state, including the slave button or no
            // button checked, maps to 2.
            if (rbMatrixModeNormal.Checked)
                touchFileToWriteTo.MatrixMode = 0;
            else if (rbMatrixModeMatrix.Checked)
                touchFileToWriteTo.MatrixMode = 1;
            else
                touchFileToWriteTo.MatrixMode = 2;

            // One orientation radio button must be checked: with none, rb is null and reading its
            // Name throws.
            var rb = flpDisplayOrientation.Controls.OfType<RadioButton>().FirstOrDefault(n => n.Checked);

            // The enum value comes from the last character of the checked button's name, passed
            // through NumericHelper.Val, so each button's name must end with the character that
            // maps to its orientation.
            touchFileToWriteTo.display_orientation = (Serialise.touchFileType.displayOrient)NumericHelper.Val(rb.Name.Last());

            if (touchFileToWriteTo.AdditionalControls != null) touchFileToWriteTo.RemoteControls.AddRange(touchFileToWriteTo.AdditionalControls);

            touchFileToWriteTo.VoltageSourceAddress = Convert.ToUInt16(nudTouchVoltageSourceAddr.Value);
            touchFileToWriteTo.VoltageBitOffset = Convert.ToByte(nudTouchVoltageBitOffset.Value);

            touchFileToWriteTo.Version = tbVersion.Text;
            touchFileToWriteTo.beep_interval = Convert.ToByte(nudBeep.Value);
            touchFileToWriteTo.controller_brightness = Convert.ToByte(nudBright.Value);
            touchFileToWriteTo.display_brightness_day = Convert.ToByte(nudDayBright.Value);
            touchFileToWriteTo.display_brightness_night = Convert.ToByte(nudNightBright.Value);
            // The hold time is stored in tenths, so 1.5 in nudBootHold is written as 15.
            // Convert.ToByte rounds, and throws OverflowException when the product passes 255,
            // which happens above 25.5.
            touchFileToWriteTo.bootscreen_hold_time = Convert.ToByte(nudBootHold.Value * 10);
            touchFileToWriteTo.VoltageBitOffset = Convert.ToByte(nudTouchVoltageBitOffset.Value);
            touchFileToWriteTo.VoltageSourceAddress = Convert.ToUInt16(nudTouchVoltageSourceAddr.Value);

            // An empty code box writes 0 without reading nudCode.Value.
            if (string.IsNullOrEmpty(nudCode.Text))
                touchFileToWriteTo.securityCode = 0;
            else
                touchFileToWriteTo.securityCode = Convert.ToUInt32(nudCode.Value);

            return;
        }

        /// <summary>
        /// Passes the sender and args unchanged to SomethingChanged.
        /// </summary>
        public void ValueChanged(object sender, System.EventArgs e)
        {
            SomethingChanged(sender, e);
        }

        /// <summary>
        /// Raises SomethingChanged with a throwaway sender and empty args, for changes made in code
        /// rather than through a control event.
        /// </summary>
        void SetCaption()
        {
            SomethingChanged(new object(), System.EventArgs.Empty);
        }

        /// <summary>
        /// Radio-button handler for the matrix mode. sender is cast to RadioButton, so it must only
        /// be wired to radio buttons. A null currentTouch compares unequal to false, so it takes
        /// the touch branch, which shows every panel.
        /// </summary>
        void MatrixMode_Changed(object sender, System.EventArgs e)
        {
            // Controls that belong only to touch files; the matrix branch hides them.
            var touchVisibles = new Control[]
            {
                lblBootHold,
                nudBootHold,
                lblBootUnits,
                btLoadPic,
                lblTouchControllerBright,
                nudBright,
                lblTouchBeepInterval,
                nudBeep,
                lblTouchSecurity,
                nudCode
            };

            // Controls shown for touch files, and for matrix files only in Matrix mode.
            var matrixVisibles = new Control[]
            {
                lblNightBright,
                nudNightBright,
                lblDayBright,
                nudDayBright,
                gbRemoteControls
            };

            if (currentTouch?.bTouch == false)
            {
                var rb = (RadioButton)sender;
                // CheckedChanged fires for the button losing the check as well as for the one
                // gaining it; only the newly checked button changes the layout.
                if (rb.Checked)
                {
                    foreach (var c in touchVisibles)
                        c.Visible = false;

                    foreach (var c in matrixVisibles)
                        c.Visible = false;

                    bool isMatrix = rb.Equals(rbMatrixModeMatrix);

                    gbPreview.Visible = isMatrix;
                    gbFrameOptions.Visible = isMatrix;
                    gbTouchEditMessage.Visible = isMatrix;
                    gbTouchCharacterSet.Visible = isMatrix;
                    gbTouchMessageList.Visible = isMatrix;
                    lblTouchEditWarning.Visible = !isMatrix;
                    // Orientation shows in Matrix and Slave modes but not in Normal; the target
                    // display box shows only in Slave mode.
                    flpDisplayOrientation.Visible = !rb.Equals(rbMatrixModeNormal);

                    lblJBTargetDisplay.Visible = rb.Equals(rbMatrixModeSlave);
                    nudTargetDisplay.Visible = lblJBTargetDisplay.Visible;

                    // Repeats the check that keeps the target display different from hcid, because
                    // Slave mode may have just revealed the box.
                    NudTargetDisplay_Validating(nudTargetDisplay, System.EventArgs.Empty);

                    rbMatrixModeMatrix.Visible = true;
                    rbMatrixModeNormal.Visible = true;
                    rbMatrixModeSlave.Visible = true;

                    if (isMatrix)
                    {
                        foreach (var c in matrixVisibles)
                            c.Visible = true;
                    }
                }
            }
            else
            {
                gbPreview.Visible = true;
                gbFrameOptions.Visible = true;
                gbTouchEditMessage.Visible = true;
                gbTouchCharacterSet.Visible = true;
                gbTouchMessageList.Visible = true;
                lblTouchEditWarning.Visible = false;
                rbMatrixModeMatrix.Visible = false;
                rbMatrixModeNormal.Visible = false;
                rbMatrixModeSlave.Visible = false;

                foreach (var c in touchVisibles)
                    c.Visible = true;

                foreach (var c in matrixVisibles)
                    c.Visible = true;
            }

            // Simulation is switched on whenever the edit warning is hidden, which is when the
            // message editor is usable.
            if (!lblTouchEditWarning.Visible) chkSimulate.Checked = true;
        }

        /// <summary>
        /// Keeps the target display from equalling this file's hcid by moving it up one, or down
        /// one when up would reach Maximum. For example, hcid 5 with value 5 and Maximum 10 gives
        /// 6, and hcid 10 with value 10 gives 9. It returns early before a file is loaded and
        /// leaves touch files alone.
        /// </summary>
        private void NudTargetDisplay_Validating(object sender, EventArgs e)
        {
            if (currentTouch == default) return;

            var nud = (NumericUpDown)sender;

            ushort value = Convert.ToUInt16(nud.Value);

            if (!currentTouch.bTouch)
            {
                if (value == currentTouch.hcid)
                {
                    if ((value + 1) < nud.Maximum)
                        value++;
                    else
                    {
                        if ((value - 1) > nud.Minimum)
                            value--;
                        else
                            value++;
                    }
                }

                nudTargetDisplay.Value = value;
            }

            return;
        }
        /// <summary>
        /// Loads a boot screen image, which must be exactly 128 x 64 and use white plus at most one
        /// other colour. A pure black-and-white copy is stored in currentTouch.bootscreen_bitmap.
        /// </summary>
        private void BtLoadPic_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CustomPlaces.Add(Utilities.DEFAULTSAVEFOLDER);
            ofd.Filter = "Supported image files (*.png,*.bmp,*.gif,*.tif)|*.png;*.bmp;*.gif;*.tif";
            ofd.Title = "Select an image file to load:";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                var loadedBitmapPath = ofd.FileName;
                var loadedBitmapObj = new Bitmap(loadedBitmapPath);

                if (loadedBitmapObj.Width != 128 || loadedBitmapObj.Height != 64)
                {
                    MessageBox.Show("The image must be 128 x 64 - yours is " + loadedBitmapObj.Width + " x " + loadedBitmapObj.Height + ".", "Image incorrect size", MessageBoxButtons.OK, MessageBoxIcon.Warning); ;
                    loadedBitmapObj.Dispose();
                }
                else
                {
                    // Pixels are scanned column by column. The first non-white colour found
                    // becomes the only other colour allowed, compared by ARGB, and those pixels
                    // turn black in the copy.
                    var targetBitmapObj = new Bitmap(128, 64);
                    var altColour = System.Drawing.Color.White;
                    for (short x = 0; x < loadedBitmapObj.Width; x++)
                    {
                        for (short y = 0; y < loadedBitmapObj.Height; y++)
                        {
                            var pixelColour = loadedBitmapObj.GetPixel(x, y);
                            // Only exact opaque white counts as white; near-white or partly
                            // transparent pixels count as the second colour.
                            if (pixelColour.ToArgb() == System.Drawing.Color.White.ToArgb())
                                targetBitmapObj.SetPixel(x, y, System.Drawing.Color.White);
                            else
                            {
                                if (altColour == System.Drawing.Color.White)
                                    altColour = pixelColour;

                                if (altColour.ToArgb() != pixelColour.ToArgb())
                                {
                                    MessageBox.Show("The image must have only two colours, one of which must be white.", "Error - More than 2 colours", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    loadedBitmapObj.Dispose();
                                    return;
                                }

                                targetBitmapObj.SetPixel(x, y, System.Drawing.Color.Black);
                            }
                        }
                    }

                    // The copy is stored on the file and also shown on the button, and SetCaption
                    // then signals the change.
                    currentTouch.bootscreen_bitmap = targetBitmapObj;
                    btLoadPic.Image = currentTouch.bootscreen_bitmap;
                    loadedBitmapObj.Dispose();
                    SetCaption();
                }
            }
            return;
        }
        /// <summary>
        /// Appends the messages from a chosen touch or matrix file to the grid, with RTF in column
        /// 2 and plain text in column 1. It copies their per-character styles into
        /// currentTouch.settingsList and can optionally take the file's character set.
        /// </summary>
        internal void ImportMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("This will import all of the messages in a Touch or a Matrix file, adding them below any current messages. You will also be asked if you would like to overwrite the character set in this file.", "Import Messages", MessageBoxButtons.OK, MessageBoxIcon.Information);

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CustomPlaces.Add(Utilities.DEFAULTSAVEFOLDER);
            ofd.Filter = "Supported files|*.HazCANtouch;*.HazCANmatrix;";
            ofd.Title = "Select a file to import messages from:";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                using (var fs = new System.IO.FileStream(ofd.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {

                    Serialise.touchFileType loadedFile = new Serialise.touchFileType();
                    RichTextBox box = null;
                    styleFormat tempFontStyle = new styleFormat();

                    XmlSerializer serFile = new XmlSerializer(typeof(Serialise.touchFileType));
                    // XmlSerializer reads the whole stream into a touchFileType; malformed XML
                    // throws InvalidOperationException out of this handler.
                    loadedFile = (Serialise.touchFileType)serFile.Deserialize(fs);
                    fs.Close();

                    for (int x = 0; x < loadedFile.rtfList.Count; x++)
                    {
                        dgvMessages.Rows.Add();
                        dgvMessages.Rows[dgvMessages.Rows.Count - 1].Cells[2].Value = loadedFile.rtfList[x];
                        // A hidden RichTextBox turns the RTF into plain text, so the text column
                        // and the style list share character positions.
                        box = new RichTextBox() { Rtf = loadedFile.rtfList[x] };
                        if (Type.GetType("Mono.Runtime") != null) box.Text = box.Text.TrimEnd('\n'); // Mono reads each \par back as a line end
                        dgvMessages.Rows[dgvMessages.Rows.Count - 1].Cells[1].Value = box.Text;

                        // A style list is added when settingsList has fewer entries than grid
                        // rows.
                        if (currentTouch.settingsList.Count < dgvMessages.Rows.Count)
                            currentTouch.settingsList.Add(new List<styleFormat>());

                        // The loaded file's style list for this message needs an entry for each
                        // plain-text character, or the indexing throws
                        // ArgumentOutOfRangeException.
                        for (int c = 0; c < box.Text.Length; c++)
                        {
                            tempFontStyle = loadedFile.settingsList[x][c];
                            // A style with no code takes the character's own code. The '·'
                            // separator (183) and the '§' placeholder (167) keep the code as
                            // stored.
                            if (tempFontStyle.CharAscii == 0 && box.Text[c] != 183 && box.Text[c] != 167)
                            {
                                tempFontStyle.CharAscii = box.Text[c];
                            }

                            currentTouch.settingsList[currentTouch.settingsList.Count - 1].Add(tempFontStyle);
                        }
                    }

                    // The character set is replaced only on Yes, and populateListbox then
                    // refreshes lvCharacters from it.
                    if (MessageBox.Show("All messages imported. Would you like to overwrite your current character set with the one from the imported file?", "Overwrite Character Set?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        currentTouch.charSet = loadedFile.charSet;
                        populateListbox(ref this.lvCharacters);
                    }

                    // Reloads the editor for the current selection so that it reflects the new
                    // rows.
                    DgvMessages_SelectionChanged(sender, e);

                    MessageBox.Show("Message import complete.", "Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            return;
        }

        /// <summary>
        /// Enables the move and delete buttons while any row is selected. With exactly one row
        /// selected and no load in progress, it loads that row's RTF and style list into the editor
        /// and runs DoShading. With several rows selected it disables editing and simulation.
        /// </summary>
        private void DgvMessages_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvMessages.SelectedRows.Count == 0)
            {
                btMoveDown.Enabled = false;
                btMoveUp.Enabled = false;
                btDeleteMessage.Enabled = false;
            }
            else
            {
                btMoveDown.Enabled = true;
                btMoveUp.Enabled = true;
                btDeleteMessage.Enabled = true;

                if (!bLoading)
                {
                    if (dgvMessages.SelectedRows.Count == 1)
                    {
                        gbTouchEditMessage.Enabled = true;

                        // Adds a style list when the selected index is at or past the last entry.
                        // For example, with 3 entries, selecting row 2 makes 4, so the list can
                        // run one past the rows.
                        if (dgvMessages.SelectedRows[0].Index >= (currentTouch.settingsList.Count - 1))
                            currentTouch.settingsList.Add(new List<styleFormat>());

                        // currentCharacterStyle refers to the same List object as the settingsList
                        // entry, so edits made through it change the stored styles.
                        currentCharacterStyle = currentTouch.settingsList[dgvMessages.SelectedRows[0].Index];

                        // Any DoShading or RedrawText call made while the RTF is being set returns
                        // at once because this flag is set.
                        currentTouch.bDoingShading = true;
                        currentTouch.lastSel.selStart = 0;
                        currentTouch.lastSel.selLength = 0;
                        currentTouch.lastSel.text = "";
                        // A new row has no RTF yet: Windows reads null as empty, Mono throws.
                        rtbEdit.Rtf = (string)dgvMessages.SelectedRows[0].Cells[2].Value ?? "";
                        currentTouch.bDoingShading = false;

                        if (currentCharacterStyle.Count > 0)
                        {
                            // The last character's style sets the frame controls. SetNumMinMax
                            // runs first so that SetFontStyle clamps the speeds to the new
                            // minimums.
                            styleFormat tempStyle = currentCharacterStyle[currentCharacterStyle.Count - 1];
                            currentTouch.bMonitorSelection = true;
                            currentTouch.bDoingShading = true;
                            rtbEdit.SelectionStart = 0;
                            SetNumMinMax((FRAMETYPE)tempStyle.FrameType);
                            SetFontStyle(tempStyle);
                            currentTouch.bMonitorSelection = false;
                            currentTouch.bDoingShading = false;
                        }
                        else
                            SetDefaultValues();

                        // Runs after the flag is cleared, so it shades the freshly loaded text and
                        // ends by redrawing the preview.
                        DoShading();

                        RtbEdit_SelectionChanged(sender, e);

                        // lastSel2 takes the selection state left by RtbEdit_SelectionChanged.
                        currentTouch.lastSel2 = currentTouch.lastSel;
                        dgvMessages.Focus();

                        chkSimulate.Checked = true;
                    }
                    else
                    {
                        chkSimulate.Checked = false;
                        gbFrameOptions.Enabled = false;
                        gbTouchEditMessage.Enabled = false;
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Scroll speed is enabled for any frame type other than 0, and alignment for any type
        /// except the two scrolling ones. A NumericUpDown raises its Value when Minimum is set
        /// above it. A static frame's speed therefore becomes at least 0.1, and other types' scroll
        /// speed becomes at least 0.01.
        /// </summary>
        private void SetNumMinMax(FRAMETYPE iFrameType)
        {
            lblScrollSpeed.Enabled = (uint)iFrameType != 0;
            numScrollSpeed.Enabled = lblScrollSpeed.Enabled;
            panAlign.Enabled = (iFrameType != FRAMETYPE.SCROLL_LEFT) && (iFrameType != FRAMETYPE.SCROLL_RIGHT);

            switch (iFrameType)
            {
                case FRAMETYPE.STATIC:
                    numSpeed.Minimum = new decimal(0.1);
                    numScrollSpeed.Minimum = decimal.Zero;
                    break;
                default:
                    numScrollSpeed.Minimum = new decimal(0.01);
                    numSpeed.Minimum = decimal.Zero;
                    break;
            }
        }

        /// <summary>
        /// Copies one style into the frame controls with bDoingShading held true, so handlers
        /// reacting to these changes skip shading, then restores the earlier flag value. Speeds
        /// below the current minimum are raised to it; a stored static speed of 0 shows as 0.1. A
        /// value above a control's Maximum throws, and the error is shown in a message box.
        /// </summary>
        private void SetFontStyle(styleFormat fsStyle)
        {
            try
            {
                bool b = currentTouch.bDoingShading;
                currentTouch.bDoingShading = true;

                numSpeed.Value = Math.Max(fsStyle.speed, numSpeed.Minimum);
                numScrollSpeed.Value = Math.Max(fsStyle.scrollSpeed, numScrollSpeed.Minimum);

                SetRB(panFrame, "rbFrame", fsStyle.FrameType);
                SetRB(panAlign, "rbAlign", fsStyle.FrameAlign);

                chkFlip.Checked = fsStyle.FrameMirror;

                currentTouch.bDoingShading = b;
            }
            catch (Exception err)
            {
                MessageBox.Show("An unexpected error occurred setting the font style. " + System.Environment.NewLine + System.Environment.NewLine + err.ToString(), "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Checks the button named by the prefix plus the index; FrameType 2 checks rbFrame2.
        /// </summary>
        private void SetRB(Panel parentControl, string textPrefix, byte index)
        {
            RadioButton rb = (RadioButton)GetControlFromName(parentControl.Controls, textPrefix + index);
            if (rb != null) rb.Checked = true;
        }

        /// <summary>
        /// Compares names without regard to case or surrounding spaces and returns the first match.
        /// With no match it returns the last control enumerated, or a new Control when the
        /// collection is empty, so the result is not null. Exceptions raised while enumerating are
        /// swallowed.
        /// </summary>
        public Control GetControlFromName(System.Windows.Forms.Control.ControlCollection containerObj, string name)
        {
            Control fc = new Control();
            try
            {
                foreach (Control ctrl in containerObj)
                {
                    fc = ctrl;
                    if (ctrl.Name.ToUpper().Trim() == name.ToUpper().Trim())
                        return ctrl;
                }
            }
            catch (Exception)
            {
            }

            return fc;
        }

        /// <summary>
        /// Rewrites the editor text for display and marks its frames. Tabs become '·' separators,
        /// and frame starts go into frameStartArray. Codes are refreshed in currentCharacterStyle,
        /// and characters that are not visible are shown as '§'. Frames are painted by type, and
        /// static frames wider than 36 columns are flagged. The RTF is saved to the selected row
        /// before the preview is redrawn.
        /// </summary>
        private void DoShading()
        {
            if (currentTouch.bDoingShading) return;

            // Any running simulation is stopped before the text is changed.
            StopSimulation();

            currentTouch.bDoingShading = true;
            int tempSelStart = rtbEdit.SelectionStart;
            int tempSelLength = rtbEdit.SelectionLength;

            // The box stays hidden while its RTF and text are rewritten and recoloured, and is
            // shown again at the end.
            rtbEdit.Visible = false;

            // RTF ends the \tab control word with a delimiting space. Replacing the spaced form
            // first removes that space, and the second pass then catches a \tab followed directly
            // by another control word.
            rtbEdit.Rtf = rtbEdit.Rtf.Replace(@"\tab ", "·");
            rtbEdit.Rtf = rtbEdit.Rtf.Replace(@"\tab", "·");
            // Mono's RichTextBox writes a tab as itself, not \tab, and reads each \par back as a line end.
            if (Type.GetType("Mono.Runtime") != null) rtbEdit.Text = rtbEdit.Text.TrimEnd('\n').Replace('\t', '·');

            // Frame starts are rebuilt on each pass: 0, then the position after each '·'.
            currentTouch.frameStartArray = new List<int> { 0 };
            int lastFrameStart = 0;
            int i = 0;
            string tempString = rtbEdit.Text;

            // Walks the stored styles by position, so rtbEdit.Text needs a character at each style
            // index or Substring throws.
            for (int x = 0; x < currentCharacterStyle.Count; x++)
            {
                styleFormat tempFontStyle = new styleFormat(currentCharacterStyle[x]);

                char currentChar = Convert.ToChar(rtbEdit.Text.Substring(x, 1));
                // Encoding.ASCII turns any character above 127 into '?', so a code taken from this
                // value lies between 0 and 127.
                byte currentCharAscii = Encoding.ASCII.GetBytes(currentChar.ToString())[0];

                // The '·' separator (183) gets code 0, so it adds no width and draws no glyph.
                if (currentChar == 183)
                    tempFontStyle.CharAscii = 0;
                else
                {
                    // Otherwise the stored code follows the character unless the character is '·'
                    // or '§'. A non-breaking space (160) always takes the encoded value, which is
                    // '?'.
                    if (((tempFontStyle.CharAscii == 0 || tempFontStyle.CharAscii != currentCharAscii) && currentChar != 183 && currentChar != 167) || currentChar == 160)
                        tempFontStyle.CharAscii = currentCharAscii;

                    // A character that IsVisibleChar rejects keeps its code in the style and is
                    // selected in lvCharacters at its code minus 10. It is then shown as '§' in
                    // the text, which is why '§' keeps its stored code above.
                    if (!IsVisibleChar(currentChar) && currentChar != 183 && currentChar != 167)
                    {
                        tempFontStyle.CharAscii = currentCharAscii;
                        lvCharacters.Items[tempFontStyle.CharAscii - 10].Selected = true;
                        lvCharacters.Items[tempFontStyle.CharAscii - 10].EnsureVisible();
                        tempString = tempString.Substring(0, x) + "§" + tempString.Substring(x + 1);
                    }
                }

                currentCharacterStyle[x] = tempFontStyle;
            }

            // Putting back the plain text puts the '§' placeholders in place; the background
            // colours below are applied to this text.
            rtbEdit.Text = tempString;

            i = rtbEdit.Text.IndexOf('·');

            //draw all message in white
            PaintBackground(0, rtbEdit.Text.Length - 1, System.Drawing.Color.White);

            //mark frame separators
            while (i != -1)
            {
                // Each separator is painted dark goldenrod, and the position after it is recorded
                // as a frame start; 'AB·CD' gives starts 0 and 3.
                PaintBackground(i, 1, System.Drawing.Color.DarkGoldenrod);
                lastFrameStart = i + 1;
                currentTouch.frameStartArray.Add(i + 1);
                i = rtbEdit.Text.IndexOf('·', i + 1);
            }

            PaintBackground(lastFrameStart, rtbEdit.Text.Length - lastFrameStart, System.Drawing.Color.White);

            // A row is added if the grid is empty, and the selected row's RTF column then takes
            // the shaded RTF.
            if (dgvMessages.RowCount == 0)
                dgvMessages.Rows.Add();

            dgvMessages.Rows[dgvMessages.SelectedRows[0].Index].Cells[2].Value = rtbEdit.Rtf;

            // For 'AB·CD', frame 1 covers 0 to 2 (the separator's index) and frame 2 covers 3 to
            // 4, the text's last index.
            if (rtbEdit.TextLength > 0)
            {
                //check each static frame fits the display width
                for (int x = 1; x <= currentTouch.frameStartArray.Count; x++)
                {
                    int width = 0;
                    int frameCharCount;
                    if (x < currentTouch.frameStartArray.Count)
                        frameCharCount = currentTouch.frameStartArray[x] - 1;
                    else
                        frameCharCount = rtbEdit.Text.Length - 1;

                    if (x < currentTouch.frameStartArray.Count)
                    {
                        // A non-static frame, judged by the style of the character before its
                        // separator, is painted light green without the separator. The last frame
                        // uses its final character's style and includes that character, so 'AB·CD'
                        // paints from 0 for 2 and from 3 for 2.
                        if (frameCharCount > 0 && currentCharacterStyle[frameCharCount - 1].FrameType > 0)
                            PaintBackground(currentTouch.frameStartArray[x - 1], frameCharCount - currentTouch.frameStartArray[x - 1], Color.LightGreen);
                    }
                    else
                    {
                        if (currentCharacterStyle[frameCharCount].FrameType > 0)
                            PaintBackground(currentTouch.frameStartArray[x - 1], frameCharCount - currentTouch.frameStartArray[x - 1] + (x == currentTouch.frameStartArray.Count ? 1 : 0), Color.LightGreen);
                    }


                    // Adds glyph widths from currentTouch.charSet; characters with code 0, such as
                    // separators, add nothing.
                    for (int y = currentTouch.frameStartArray[x - 1]; y <= frameCharCount; y++)
                    {

                        if (currentCharacterStyle[y].CharAscii != 0)
                            width = width + currentTouch.charSet[currentCharacterStyle[y].CharAscii].Width;

                        // A static character that takes the total past 36 columns overflows the
                        // frame. Seven glyphs 6 wide reach 42 at the seventh, which is painted
                        // dark red to the frame end, and the scan stops.
                        if (width > 36 && currentCharacterStyle[y].FrameType == 0)
                        {
                            // At exactly 37, an unmirrored glyph wider than its trimRightIfEmpty
                            // result still counts as fitting, so the width is treated as 36.
                            if ((width == 37) && !currentCharacterStyle[y].FrameMirror)
                            {
                                if (currentTouch.charSet[currentCharacterStyle[y].CharAscii].Width > currentTouch.trimRightIfEmpty(currentTouch.charSet[currentCharacterStyle[y].CharAscii]).Width)
                                    width = 36;
                            }

                            if (width > 36)
                            {
                                PaintBackground(y, frameCharCount - y + (x == currentTouch.frameStartArray.Count ? 1 : 0), System.Drawing.Color.DarkRed);
                                break;
                            }
                        }
                    }
                }
            }

            // Shows the box again, restores the saved selection and clears the flag before
            // redrawing.
            rtbEdit.Visible = true;
            rtbEdit.Focus();
            rtbEdit.SelectionStart = tempSelStart;
            rtbEdit.SelectionLength = tempSelLength;

            currentTouch.bDoingShading = false;

            RedrawText();
        }

        /// <summary>
        /// Renders the frame at the cursor into picShow and updates the frame label. It then copies
        /// the editor's text and RTF back into the selected row where they differ. It does nothing
        /// during shading or before DoShading has built frameStartArray, and it needs a selected
        /// row.
        /// </summary>
        private void RedrawText()
        {
            if (currentTouch.bDoingShading) return;

            if (currentTouch.frameStartArray == null)
                return;

            var index = SetFrameStart();

            // Frames are rendered from the selected row's stored RTF and its style list.
            var frameBitmapObjList = currentTouch.getBitmapList(Convert.ToString(dgvMessages.Rows[dgvMessages.SelectedRows[0].Index].Cells[2].Value), currentTouch.settingsList[dgvMessages.SelectedRows[0].Index]);

            if (rtbEdit.Text.Length > 0)
            {
                // A leading '·' moves the index back by one unless it is already 0.
                if (rtbEdit.Text[0] == 183)
                {
                    if (index > 0)
                    {
                        index--;
                    }
                }
            }

            // Each '·' inside the selection widens the label; index 1 with two separators selected
            // shows 'Frames 2-4'.
            var frames = CountCharacters(rtbEdit.Text.Substring(rtbEdit.SelectionStart, rtbEdit.SelectionLength), '·');


            if (frames > 0)
                lblFrameNumber.Text = "Frames " + (index + 1) + "-" + (index + frames + 1);
            else
                lblFrameNumber.Text = "Frame " + (index + 1);

            if (frameBitmapObjList != null)
            {
                // An index past the rendered frames shows a blank 50 x 50 bitmap instead.
                if (index <= (frameBitmapObjList.Count - 1))
                    paintFrame(frameBitmapObjList[index].bm, 0, 0, picShow, currentTouch.controlColour);
                else
                    paintFrame(new Bitmap(50, 50), 0, 0, picShow, currentTouch.controlColour);
            }

            if (Convert.ToString(dgvMessages.SelectedRows[0].Cells[1].Value) != rtbEdit.Text)
                dgvMessages.SelectedRows[0].Cells[1].Value = rtbEdit.Text;

            if (Convert.ToString(dgvMessages.SelectedRows[0].Cells[2].Value) != rtbEdit.Rtf)
                dgvMessages.SelectedRows[0].Cells[2].Value = rtbEdit.Rtf;
        }

        /// <summary>
        /// Draws a bitmap as a grid of round LED dots eight rows high into the picture box, with
        /// bitmap pixel (x - iXoffset, y - iYoffset) shown at dot (x, y).
        /// </summary>
        internal void paintFrame(Bitmap bm, int iXoffset, int iYoffset, PictureBox targetPictureBox, Color bgColour)
        {
            bool isPicShow = false;
            // altColour is the brush for unlit dots; on the list background colour,
            // listBlankColour is used instead.
            var altColour = currentTouch.blankColour;

            // The main preview is recognised by its name. It records the bitmap as
            // lastDrawnBitmap, gets the display background image and shows only the first 36
            // columns.
            if (targetPictureBox.Name == "picShow")
            {
                currentTouch.lastDrawnBitmap = bm;
                isPicShow = true;
            }
            Bitmap bmp = new Bitmap(targetPictureBox.Width, targetPictureBox.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {

                g.Clear(bgColour);
                Color pixelColour;

                if (bgColour == currentTouch.listBackgroundColour)
                    altColour = currentTouch.listBlankColour;

                if (isPicShow) g.DrawImage(Resources.displayBG, 0, 0, targetPictureBox.Width, targetPictureBox.Height);

                g.SmoothingMode = SmoothingMode.AntiAlias;

                // Dot pitch is one eighth of the box height by integer division. A 100-pixel box
                // gives a pitch of 12, a 9-pixel dot (75%, at least 3) and a 1.5 offset that
                // centres it.
                decimal dPixSize = targetPictureBox.Height / 8;
                decimal dLEDSize = dPixSize * 0.75m;
                if (dLEDSize < 3) dLEDSize = 3;
                decimal dXYPos = (dPixSize - dLEDSize) / 2;

                // picShow adds a 6.5 margin and fits eight rows into the rest, scaled by DPI. At
                // 96 DPI and 100 pixels this gives an offset of 8, a pitch of (100 - 16) / 8 =
                // 10.5 and dots of 8.4.
                if (isPicShow)
                {
                    dXYPos = dXYPos + 6.5m;
                    dPixSize = (decimal)(targetPictureBox.Height - (float)dXYPos * 2 * (g.DpiX / 96)) / 8;
                    dLEDSize = dPixSize * 0.8m;
                }

                // At least 36 columns are drawn, and wider bitmaps are drawn in full except on
                // picShow.
                var calculatedWidth = Math.Max(36, bm.Width);

                for (int x = 0; x < calculatedWidth; x++)
                {

                    if ((isPicShow && x < 36) || !isPicShow)
                    {
                        for (int y = 0; y < 8; y++)
                        {
                            if (((x - iXoffset) < bm.Width) && ((x - iXoffset) >= 0) && ((y - iYoffset) < bm.Height) && ((y - iYoffset) >= 0))
                            {
                                pixelColour = bm.GetPixel(x - iXoffset, y - iYoffset);

                                // Any pixel with red above 200 counts as lit and is drawn with
                                // textColour; the others get the unlit brush.
                                if (pixelColour.R > 200)
                                    pixelColour = System.Drawing.Color.White;

                                g.FillEllipse(pixelColour.ToArgb() == System.Drawing.Color.White.ToArgb()

                                    ? currentTouch.textColour
                                    : altColour

                                    , (float)(x * dPixSize + dXYPos), (float)(y * dPixSize + dXYPos), (float)dLEDSize, (float)dLEDSize);
                            }
                            else
                            {
                                // Outside the bitmap, unlit dots are drawn only on a black or
                                // controlColour background; other backgrounds stay plain.
                                if (bgColour == System.Drawing.Color.Black || bgColour == currentTouch.controlColour)
                                {
                                    g.FillEllipse(altColour, (float)(x * dPixSize + dXYPos), (float)(y * dPixSize + dXYPos), (float)dLEDSize, (float)dLEDSize);
                                }
                            }
                        }
                    }
                }

                targetPictureBox.Image = bmp;
            }

            return;
        }

        /// <summary>
        /// Counts the needle by the length lost when it is removed; 'a·b·' gives 4 - 2 = 2.
        /// </summary>
        private int CountCharacters(String haystack, char needle)
        {
            return haystack.Length - haystack.Replace(needle.ToString(), "").Length;
        }
    }
}
