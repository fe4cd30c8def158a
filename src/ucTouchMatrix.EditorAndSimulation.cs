/*
 * Holds the editing and preview logic of a matrix-text editor control: a rich text box holds each
 * message, split into frames by the '·' separator, and the list currentCharacterStyle keeps one
 * styleFormat per character of that text. The selection handler saves the selection before and
 * after each change (lastSel2 and lastSel), and the text-changed, key-down and paste code use
 * those two snapshots to add, remove or restore styles so the list stays aligned with the text.
 * The bDoingShading and bMonitorSelection flags are set around code that changes the text,
 * selection or option controls, so the handlers that check them skip their work during those
 * updates. The simulation turns the selected message into a list of 36-pixel-wide bitmaps and
 * steps through them on a timer, either showing each one whole or scrolling it one pixel per tick.
 * The character list, the message grid numbering and the row-insert button sit alongside this.
 */
using Microsoft.VisualBasic;
using static RenveLix.Serialise;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class ucTouchMatrix : UserControl
    {
        #region "Variables, initialisation and some support routines"
        /// <summary>
        /// Finds the frame that holds lastSel.selStart by scanning frameStartArray from the last
        /// start back to the first. It stores that frame's start and length in currentTouch and
        /// returns its index. It returns 0 when the array is null or when no start is at or before
        /// the caret.
        /// </summary>
        private int SetFrameStart()
        {
            // Set globals for the selected frame and returns the selected frame number
            int a = 0;

            if (currentTouch.frameStartArray == null) return 0;

            for (int i = currentTouch.frameStartArray.Count - 1, loopTo = 0; i >= loopTo; i -= 1)
            {
                // Because the scan runs backwards, the first start at or before the caret is the
                // nearest one. For example, with starts [0, 5, 12], a text length of 20 and the
                // caret at 7, this matches at i = 1, giving start 5 and length 12 - 5 = 7.
                if (currentTouch.lastSel.selStart >= currentTouch.frameStartArray[i])
                {
                    a = i;
                    currentTouch.iSelectedFrameStart = currentTouch.frameStartArray[i];
                    if (i >= (int)(currentTouch.frameStartArray.Count - 1))
                    {
                        // The last frame runs to the end of the text. With the same starts and the
                        // caret at 15, i = 2 gives a length of 20 - 12 = 8.
                        currentTouch.iSelectedFrameLength = rtbEdit.TextLength - currentTouch.iSelectedFrameStart;
                    }
                    else
                    {
                        currentTouch.iSelectedFrameLength = currentTouch.frameStartArray[(i + 1)] - currentTouch.iSelectedFrameStart;
                    }
                    break;
                }
            }

            return a;
        }

        /// <summary>
        /// Colours a character range by selecting it and setting its back colour, so the editor's
        /// selection is left on that range afterwards. RtbEdit_SelectionChanged ignores this
        /// selection change only while bDoingShading is set.
        /// </summary>
        private void PaintBackground(int iStart, int iLength, Color iColour)
        {
            if (iLength <= 0)
                return;

            rtbEdit.SelectionStart = iStart;
            rtbEdit.SelectionLength = iLength;
            rtbEdit.SelectionBackColor = iColour;
        }

        /// <summary>
        /// For a char argument the test uses its character code. Any other value goes through
        /// Convert.ToInt32 before the range test.
        /// </summary>
        private bool IsVisibleChar(object o)
        {
            // Returns true if the character is a printable ASCII character (space to tilde)
            int iAscii;
            if (o is string | o is char)
                iAscii = (char)o;
            else
                iAscii = Convert.ToInt32(o);

            // Only codes 32 to 126 inclusive count as visible, so a tab (9) or the '·' separator
            // (183) returns false.
            return 32 <= iAscii & iAscii <= 126;
        }
        #endregion

        #region "Control events"
        /// <summary>
        /// Brings currentCharacterStyle back into line with the text after an edit, using the two
        /// selection snapshots saved by RtbEdit_SelectionChanged. lastSel2 is the earlier selection
        /// and lastSel the later one.
        /// </summary>
        private void RtbEdit_TextChanged(object sender, EventArgs e)
        {
            // Programmatic text changes made during shading, undo or paste set this flag so that
            // their own style edits are not changed again here.
            if (currentTouch.bDoingShading)
                return;

            SetCaption();

            // A Tab press sets this flag in RtbEdit_KeyDown, so the first text change after a new
            // frame resets the option controls to their defaults.
            if (currentTouch.bNewFrameAdded)
            {
                currentTouch.bNewFrameAdded = false;
                SetDefaultValues();
            }

            // Remove the styles of characters that have been removed
            int iEnd = currentTouch.lastSel2.selStart + currentTouch.lastSel2.selLength;
            // Removes one style at the old selection start for each character that was selected,
            // so text that was replaced loses its styles. The bounds check stops RemoveAt from
            // running past the end of the list.
            for (int i = currentTouch.lastSel2.selStart, loopTo = iEnd - 1; i <= loopTo; i++)
            {
                if (currentTouch.lastSel2.selStart < currentCharacterStyle.Count())
                    currentCharacterStyle.RemoveAt(currentTouch.lastSel2.selStart);
            }

            // When the new selection is not empty, the whole style list saved with the earlier
            // snapshot is put back.
            if (currentTouch.lastSel.selLength > 0)
            {
                currentCharacterStyle = currentTouch.lastSel2.style;
            }
            else
            {
                // A count mismatch means characters were added. The loop walks back from the new
                // caret to the old one and inserts each style at the old start, which keeps the
                // order. For example, with the old caret at 3 and the new one at 5, the style for
                // position 4 goes in first at index 3, then the style for position 3 pushes it to
                // index 4.
                if (currentCharacterStyle.Count() != rtbEdit.TextLength)
                {
                    // Add in the styles of characters that have been added
                    for (int i = currentTouch.lastSel.selStart - 1, loopTo1 = currentTouch.lastSel2.selStart; i >= loopTo1; i--)
                    {
                        // Each visible character gets the current control settings and its own
                        // code. The matching character-list item, at index code minus 10, is
                        // selected and scrolled into view.
                        if (IsVisibleChar(rtbEdit.Text[i]))
                        {
                            currentCharacterStyle.Insert(currentTouch.lastSel2.selStart, GetFontStyle(rtbEdit.Text[i]));
                            lvCharacters.Items[rtbEdit.Text[i] - 10].Selected = true;
                            lvCharacters.Items[rtbEdit.Text[i] - 10].EnsureVisible();
                        }
                        else
                        {
                            // A tab gets a style with character code 0. Any other non-visible
                            // character takes the code shown in the text of the selected list
                            // item.
                            if (rtbEdit.Text[i] == '\t')
                                currentCharacterStyle.Insert(currentTouch.lastSel2.selStart, GetFontStyle(0));
                            else
                                currentCharacterStyle.Insert(currentTouch.lastSel2.selStart, GetFontStyle(Convert.ToInt32(lvCharacters.SelectedItems[0].Text)));
                        }
                    }
                    // Make sure the current charstyle is valid
                    currentTouch.lastSel.selStart = rtbEdit.SelectionStart;
                    currentTouch.lastSel.selLength = rtbEdit.SelectionLength;
                    currentTouch.lastSel.text = rtbEdit.Text;
                    currentTouch.lastSel.style = currentCharacterStyle;
                }

                // Update the character style in the message being edited, ready for simulation
                currentTouch.settingsList[dgvMessages.SelectedRows[0].Index] = currentCharacterStyle;

                // Before shading, the edited style list has been written into settingsList at the
                // index of the selected grid row, so the simulation uses the new styles.
                DoShading();
            }
        }

        /// <summary>
        /// Works before the key reaches the text box. It enforces the 40-frame limit, removes
        /// styles for single-character deletes, and handles Enter, Ctrl+Z, Ctrl+C, Ctrl+V and Tab.
        /// </summary>
        private void RtbEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Limit the number of frames
            int iFrameCount = CountCharacters(rtbEdit.Text, '·');

            // Allow the Delete and Backspace keys, and don't allow a tab to add a frame past the limit
            if (iFrameCount >= 40 & e.KeyCode != Keys.Delete & e.KeyCode != Keys.Back | (iFrameCount == 39 & e.KeyCode == Keys.Tab))
            {
                // Because & binds tighter than |, this blocks any key except Delete and Backspace
                // once there are 40 separators, and also blocks a Tab at 39 separators, since that
                // Tab would add the 40th. The timer is started as the signal to the user.
                e.SuppressKeyPress = true;
                e.Handled = true;
                tmrTooManyFrames.Start();
            }
            else
            {
                switch (e.KeyCode)
                {
                    // Deletes with a selection are left to RtbEdit_TextChanged, which removes the
                    // styles of the selected range. Only a caret with no selection is handled
                    // here.
                    case Keys.Back:
                    case Keys.Delete:
                        {
                            // Need to manually remove the character style
                            if (rtbEdit.SelectionLength == 0)
                            {
                                if (e.KeyCode == Keys.Back & rtbEdit.SelectionStart > 0)
                                {
                                    // Backspace removes the style before the caret. It is skipped
                                    // at position 0, where nothing is deleted.
                                    currentCharacterStyle.RemoveAt(rtbEdit.SelectionStart - 1);
                                }
                                else if (e.KeyCode == Keys.Delete & rtbEdit.SelectionStart < rtbEdit.TextLength)
                                {
                                    // Delete removes the style at the caret. It is skipped at the
                                    // end of the text, where nothing is deleted.
                                    currentCharacterStyle.RemoveAt(rtbEdit.SelectionStart);
                                }
                            }

                            break;
                        }

                    // use to simulate
                    case Keys.Enter:
                        {
                            // Enter is swallowed so no line break is added. Checking the simulate
                            // box starts the preview through ChkSimulate_CheckedChanged.
                            e.SuppressKeyPress = true;
                            chkSimulate.Focus();
                            chkSimulate.Checked = true;
                            break;
                        }

                    case Keys.Z:
                        {
                            // Undo
                            if (e.Modifiers == Keys.Control)
                            {
                                // A single-level undo that restores the text, styles and selection
                                // from the lastSel2 snapshot. bDoingShading is held so the text
                                // and selection handlers do not act on the restore. Shading and
                                // redraw run once it is lifted.
                                currentTouch.bDoingShading = true;
                                e.SuppressKeyPress = true;
                                rtbEdit.Text = currentTouch.lastSel2.text;
                                currentCharacterStyle = currentTouch.lastSel2.style;
                                currentTouch.settingsList[dgvMessages.SelectedRows[0].Index] = currentCharacterStyle;
                                rtbEdit.SelectionStart = currentTouch.lastSel2.selStart;
                                rtbEdit.SelectionLength = currentTouch.lastSel2.selLength;
                                currentTouch.lastSel = currentTouch.lastSel2;
                                currentTouch.bDoingShading = false;
                                DoShading();
                                RedrawText();
                            }

                            break;
                        }

                    case Keys.C:
                        {
                            // Copy
                            if (e.Modifiers == Keys.Control)
                            {
                                // Copies only when the caret is inside the text. The selection and
                                // its styles go onto the clipboard together.
                                if (rtbEdit.SelectionStart < rtbEdit.TextLength)
                                {
                                    e.SuppressKeyPress = true;
                                    CopySelection(rtbEdit.SelectionStart, rtbEdit.SelectionLength);
                                }
                            }

                            break;
                        }

                    case Keys.V:
                        {
                            // Paste
                            if (e.Modifiers == Keys.Control)
                            {
                                // Image content is blocked from being pasted into the editor.
                                if (Clipboard.ContainsImage())
                                {
                                    e.SuppressKeyPress = true;
                                }
                                else if (Clipboard.ContainsText())
                                {
                                    // Line breaks are removed first, so pasted text stays on one
                                    // line.
                                    string sstr = Clipboard.GetText(TextDataFormat.Text).Replace(Environment.NewLine, "");
                                    // Text with this ending marker is read as a list of messages.
                                    // Each message becomes one frame, and its per-message settings
                                    // become per-character styles.
                                    if (sstr.EndsWith("M4 Programmer"))
                                    {
                                        // It was copied from M4 Programmer
                                        List<touchFileType.styleFormat> messageStyle = new List<touchFileType.styleFormat>();

                                        // Each message uses three fields separated by '€': the
                                        // text, an option byte and a speed. The loop moves three
                                        // fields at a time and stops when it reaches the marker
                                        // field.
                                        string[] msgs = sstr.Split('€');
                                        string sText = "";

                                        for (int i = 0, loopTo = msgs.Length - 1; i <= loopTo; i += 3)
                                        {
                                            if (msgs[i] == "M4 Programmer")
                                                break;
                                            var newStyle = new List<touchFileType.styleFormat>();
                                            string iText = "";
                                            foreach (char c in msgs[i])
                                            {
                                                // Characters below 32 are stored as '§' in the text,
                                                // and their style gets character code 10.
                                                var newC = c < 32 ? '§' : c;
                                                iText += newC.ToString();
                                                var o = Convert.ToByte(msgs[i + 1]);
                                                var iSpeed = Convert.ToDecimal(msgs[i + 2]) / 100;
                                                // Option 2 gives frame type 3, with the speed
                                                // divided by 100 used as the scroll speed. Other
                                                // options give frame type 0 with it used as the hold
                                                // speed. Option 1 also sets alignment 1. For
                                                // example, option 2 with speed field 50 gives frame
                                                // type 3, speed 0 and scroll speed 0.5 for every
                                                // character of that message.
                                                newStyle.Add(new touchFileType.styleFormat(newC == '§' ? 10 : newC, o == 2 ? (byte)3 : (byte)0, o == 2 ? 0 : iSpeed, o == 2 ? iSpeed : 0, o == 1 ? (byte)1 : (byte)0, false));
                                            }
                                            // Add an extra style for the frame separator at the end of the line
                                            newStyle.Add(newStyle[newStyle.Count - 1]);
                                            // Each message ends in a separator, and its style is a
                                            // copy of the message's last character style, so text
                                            // and styles grow by the same length.
                                            sText += iText + "·";
                                            messageStyle.AddRange(newStyle);
                                        }
                                        // The separator after the final message is dropped from
                                        // both the style list and the text, which keeps their
                                        // lengths equal.
                                        messageStyle.RemoveAt(messageStyle.Count - 1);
                                        var selData = new touchFileType.selectionData() { text = sText.TrimEnd('·'), style = messageStyle };
                                        InsertStyledText(selData, iFrameCount, e);
                                        e.SuppressKeyPress = true;
                                    }
                                    else
                                    {
                                        // For plain text, the '·' separators it contains count
                                        // toward the 40-frame limit before the normal paste is
                                        // allowed.
                                        iFrameCount = iFrameCount + CountCharacters(sstr, '·');
                                        if (iFrameCount >= 40)
                                        {
                                            e.SuppressKeyPress = true;
                                            e.Handled = true;
                                            tmrTooManyFrames.Start();
                                            return;
                                        }
                                    }
                                    // Both text branches reach here and put the newline-free text
                                    // back on the clipboard. The text box's own paste, when not
                                    // suppressed, then inserts a single line.
                                    Clipboard.Clear();
                                    Clipboard.SetText(sstr);
                                }
                                else if (Clipboard.ContainsData(DataFormats.Serializable))
                                {
                                    try
                                    {
                                        // Reads the selectionData stored by CopySelection. A
                                        // failed read or cast is reported in a message box instead
                                        // of being thrown.
                                        IDataObject iData = Clipboard.GetDataObject();
                                        var selData = (touchFileType.selectionData)iData.GetData(DataFormats.Serializable);
                                        InsertStyledText(selData, iFrameCount, e);
                                    }
                                    catch (Exception)
                                    {
                                        MessageBox.Show("An error occurred pasting the text.", "Paste Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }

                            break;
                        }

                    case Keys.Tab:
                        {
                            // The flag is used on the next text change, where RtbEdit_TextChanged
                            // resets the option controls for the new frame.
                            currentTouch.bNewFrameAdded = true;
                            break;
                        }
                }

                SetCaption();
            }
        }

        /// <summary>
        /// Replaces the saved selection lastSel with pasted text and its styles. It first checks
        /// that the combined separator count stays under 40.
        /// </summary>
        private void InsertStyledText(touchFileType.selectionData sd, int frameCount, KeyEventArgs e)
        {
            // Insert some styled text into the current position/selection
            frameCount = frameCount + CountCharacters(sd.text, '·');
            if (frameCount >= 40)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                tmrTooManyFrames.Start();
                return;
            }

            // The text is rebuilt through Text assignments, so the flag keeps RtbEdit_TextChanged
            // and RtbEdit_SelectionChanged from acting on those changes.
            currentTouch.bDoingShading = true;
            int iEnd = currentTouch.lastSel.selStart + currentTouch.lastSel.selLength;
            int iStart = currentTouch.lastSel.selStart;
            // Removes the styles of the replaced selection, one RemoveAt at the same index for
            // each selected character.
            for (int i = currentTouch.lastSel.selStart, loopTo = iEnd - 1; i <= loopTo; i++)
                currentCharacterStyle.RemoveAt(currentTouch.lastSel.selStart);

            // The text is removed only when something was selected, and the caret is put back at
            // the start of that selection.
            if (currentTouch.lastSel.selLength > 0)
            {
                rtbEdit.Text = rtbEdit.Text.Remove(currentTouch.lastSel.selStart, currentTouch.lastSel.selLength);
                rtbEdit.SelectionStart = currentTouch.lastSel.selStart;
            }

            // The styles are inserted before the text so that the style list and text end up the
            // same length at the same position.
            iStart = rtbEdit.SelectionStart;
            currentCharacterStyle.InsertRange(iStart, sd.style);
            rtbEdit.Text = rtbEdit.Text.Substring(0, iStart) + sd.text + rtbEdit.Text.Substring(iStart);

            // Overwrite mode
            if (iStart > 0)
            {
                // When not pasting at the very start, characters up to the first separator are
                // restyled with the current control settings, keeping only each pasted character
                // code.
                for (int i = iStart, loopTo1 = iStart + sd.text.Length - 1; i <= loopTo1; i++)
                {
                    if (rtbEdit.Text[i] == '\u00B7')
                        break;
                    // Index i - iStart maps a text position back to the pasted style. For example,
                    // with iStart 4, text position 6 uses pasted style 2.
                    currentCharacterStyle[i] = GetFontStyle(sd.style[i - iStart].CharAscii);
                }
            }

            currentTouch.bDoingShading = false;
            // The caret goes just past the inserted text, and then shading is redrawn.
            rtbEdit.SelectionStart = iStart + sd.text.Length;
            DoShading();
        }

        /// <summary>
        /// Puts the given range of text and the matching slice of currentCharacterStyle on the
        /// clipboard as one selectionData. RtbEdit_KeyDown reads it back in its paste branch.
        /// </summary>
        private void CopySelection(object iStart, object iLength)
        {
            var sd = new touchFileType.selectionData() { text = rtbEdit.Text.Substring(Convert.ToInt32(iStart), Convert.ToInt32(iLength)), style = currentCharacterStyle.GetRange(Convert.ToInt32(iStart), Convert.ToInt32(iLength)) };
            var clipboardobject = new DataObject();
            // The data is stored under the Serializable format, which the paste branch checks for
            // with ContainsData.
            clipboardobject.SetData(DataFormats.Serializable, sd);
            Clipboard.Clear();
            // Passing true asks the clipboard to keep the data after the application exits.
            Clipboard.SetDataObject(clipboardobject, true);
        }

        private void ChkSimulate_LostFocus(object sender, EventArgs e)
        {
            StopSimulation();
        }

        /// <summary>
        /// Builds a styleFormat for the given character code from the current state of the option
        /// controls.
        /// </summary>
        private touchFileType.styleFormat GetFontStyle(int iAscii)
        {
            int iCharAscii = iAscii;
            // The colour is the last character of the name of the checked radio button in panFrame
            // whose name contains rbFrame. For example, rbFrame3 gives 3.
            byte iColour = Convert.ToByte(NumericHelper.Val(panFrame.Controls.OfType<RadioButton>().FirstOrDefault(pn => pn.Checked && pn.Name.Contains("rbFrame"))?.Name.Last()));
            decimal iSpeed = numSpeed.Value;
            decimal iScrollSpeed = numScrollSpeed.Value;
            // Alignment is read the same way from panAlign, so rbAlign1 gives 1.
            byte iAlign = Convert.ToByte(NumericHelper.Val(panAlign.Controls.OfType<RadioButton>().FirstOrDefault(pn => pn.Checked && pn.Name.Contains("rbAlign"))?.Name.Last()));
            return new touchFileType.styleFormat(iCharAscii, iColour, iSpeed, iScrollSpeed, iAlign, chkFlip.Checked);
        }

        /// <summary>
        /// Resets the option controls to a plain frame: the first colour and alignment, no flip, a
        /// speed of 0.8 and a scroll speed of 0.
        /// </summary>
        private void SetDefaultValues()
        {
            // Set defaults
            currentTouch.bMonitorSelection = true;
            // Both flags are held while the controls change, so handlers that check them skip
            // their work until the reset is done.
            currentTouch.bDoingShading = true;
            rbFrame0.PerformClick();
            rbAlign0.PerformClick();
            chkFlip.Checked = false;
            numSpeed.Value = 0.8m;
            SetNumMinMax(touchFileType.FRAMETYPE.Replace);
            numScrollSpeed.Value = 0.0m;
            currentTouch.bDoingShading = false;
            currentTouch.bMonitorSelection = false;
        }

        /// <summary>
        /// Saves the selection snapshots that the text-changed, paste and undo code depend on. It
        /// then updates the option controls and character list to match the character at the caret.
        /// </summary>
        private void RtbEdit_SelectionChanged(object sender, EventArgs e)
        {
            // Skips selection changes made in code while bDoingShading is set, and skips any
            // change before a style list exists.
            if (currentTouch.bDoingShading | currentCharacterStyle is null)
                return;

            // The flag is held while the simulation stops, so selection changes caused by stopping
            // are ignored.
            currentTouch.bDoingShading = true;
            StopSimulation();
            currentTouch.bDoingShading = false;
            // The old lastSel becomes lastSel2 before lastSel takes the current selection. The
            // code that runs later needs both the before and after positions.
            currentTouch.lastSel2 = currentTouch.lastSel;
            currentTouch.lastSel.selStart = rtbEdit.SelectionStart;
            currentTouch.lastSel.selLength = rtbEdit.SelectionLength;
            currentTouch.lastSel.text = rtbEdit.Text;
            currentTouch.lastSel.style = currentCharacterStyle;
            // Picks the character before the caret or the last selected character. For example, a
            // caret at 5 gives index 4, and a selection from 2 with length 3 gives 2 + 3 - 1 = 4.
            // A caret at 0 stays at 0.
            int iStart = (int)rtbEdit.SelectionStart;
            if (rtbEdit.SelectionLength > 0)
                iStart = iStart + rtbEdit.SelectionLength;
            if (iStart > 0)
                iStart = iStart - 1;
            // This also guards an empty or short style list, where the index has no style.
            if (iStart < currentCharacterStyle.Count)
            {
                // Sync controls to character
                currentTouch.bMonitorSelection = true;
                // The controls are set from the character's style while bMonitorSelection is held,
                // so their change handlers know the update comes from code.
                SetNumMinMax((touchFileType.FRAMETYPE)currentCharacterStyle[iStart].FrameType);
                SetFontStyle(currentCharacterStyle[iStart]);
                currentTouch.bMonitorSelection = false;

                // Move the character style in the list
                if (currentTouch.lastSel2.selLength <= currentTouch.lastSel.selLength)
                {
                    // Adding on to selection, or on its own shouldn't need to change selection
                    if (lvCharacters.Items.Count + 10 > currentCharacterStyle[iStart].CharAscii && currentCharacterStyle[iStart].CharAscii != 0)
                    {
                        // The list item is selected only when the selection did not shrink, the
                        // code maps to an existing item and is not 0, and the styles match the
                        // text length. This keeps the recursive selection event from acting on a
                        // stale list.
                        if (currentCharacterStyle.Count == rtbEdit.TextLength)
                        {
                            // This bit recurses (strange but true) hence the reason for the selectionlength check 
                            lvCharacters.Items[currentCharacterStyle[iStart].CharAscii - 10].Selected = true;
                            lvCharacters.Items[currentCharacterStyle[iStart].CharAscii - 10].EnsureVisible();
                        }
                    }

                }
            }

            // Redraw if simulation is not on
            if (!chkSimulate.Checked)
                RedrawText();
        }
        #endregion

        #region "All the list stuff"
        /// <summary>
        /// Rebuilds the character list, with one item for each character set entry from index 10
        /// up. Each item is labelled with its number padded to four digits and shows the image of
        /// the same index. The previous selection is kept, or index 64 is selected when nothing was
        /// selected.
        /// </summary>
        internal void populateListbox(ref ListView lv)
        {
            // This populates the listbox with little images of the text
            var pic = new PictureBox();
            Application.UseWaitCursor = true;
            pic.Size = new Size(108, 24);
            pic.BackColor = Color.Black;
            int curSel;

            // Get the current selected character (if any)
            if (lv.SelectedItems.Count > 0)
            {
                // Selection is kept by item index, which is reused after the list is rebuilt.
                curSel = lv.SelectedItems[0].Index;
            }
            else
            {
                curSel = 64;
            }

            // Suspend paint while it adds in the characters
            lv.BeginUpdate();

            // Clear the current listview
            lv.Items.Clear();

            // Get the images
            lv.LargeImageList = GetLargeImageList();

            // Load the entire list! 
            for (int i = 10, loopTo = currentTouch.charSet.Count - 1; i <= loopTo; i++)
                lv.Items.Add(i.ToString().PadLeft(4, '0'), i);
            // curSel is always at least 0 here. It relies on the rebuilt list still having that
            // many items.
            if (curSel >= 0)
            {
                lv.Items[curSel].Selected = true;
                lv.EnsureVisible(curSel);
            }

            lv.EndUpdate();
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Builds an image list in which image index matches character set index. Index 0 is a 1x1
        /// placeholder, and each later entry is charSet[i] drawn onto a 108x24 bitmap with the list
        /// background colour.
        /// </summary>
        private ImageList GetLargeImageList()
        {
            // Need to create a new imagelist, because when the original control has the images, it's slow as hell
            var il = new ImageList();
            il.Images.Clear();
            il.ImageSize = new Size(108, 24);
            // The placeholder fills index 0, so image i lines up with charSet[i] for every i from
            // 1.
            il.Images.Add(new Bitmap(1, 1));

            // Add all the images in
            var pic = new PictureBox() { Size = il.ImageSize };
            for (int i = 1, loopTo = currentTouch.charSet.Count - 1; i <= loopTo; i++)
            {
                pic.Image = new Bitmap(108, 24);
                // A new bitmap is made on each pass, so every image list entry is its own bitmap
                // and not a redraw of the previous one.
                paintFrame(currentTouch.charSet[i], 0, 0, pic, currentTouch.listBackgroundColour);
                il.Images.Add(pic.Image);
            }
            return il;
        }
        #endregion

        #region "Message list events"
        /// <summary>
        /// Adding and removing rows both renumber the grid, keeping the first column in sequence.
        /// </summary>
        private void DgvMessages_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            RedoGridNumbers();
        }

        private void DgvMessages_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            RedoGridNumbers();
        }

        private void RedoGridNumbers()
        {
            // Writes 1-based numbers into column 0, so the third row shows 3.
            for (int i = 0, loopTo = dgvMessages.Rows.Count - 1; i <= loopTo; i++)
                dgvMessages.Rows[i].Cells[0].Value = (object)(i + 1);
        }
        #endregion

        #region "The Simulation stuff"
        /// <summary>
        /// Scroll directions that match mb.frameType codes 1 to 4. Frame type 0 is handled in
        /// SimulateBitmap as a frame shown whole with no scrolling.
        /// </summary>
        private enum FrameStyle
        {
            ScrollUp = 1,
            ScrollDown = 2,
            ScrollLeft = 3,
            ScrollRight = 4
        }

        /// <summary>
        /// Starting builds the bitmap list for the selected row from its column 2 text and its
        /// settingsList entry, then shows the first frame. Stopping halts the timer and re-syncs
        /// the controls to the caret.
        /// </summary>
        private void ChkSimulate_CheckedChanged(object sender, EventArgs e)
        {
            // bLoading is set while AddNewEmptyRow changes the grid. With no row selected there is
            // no message to simulate.
            if (bLoading || currentTouch is null || dgvMessages.SelectedRows.Count == 0)
                return;

            if (chkSimulate.Checked)
            {
                // Create a blank bitmap
                currentTouch.lastDrawnBitmap = new Bitmap(36, 8);
                // The row index is used for both the text cell and settingsList, so the two stay
                // matched row for row.
                currentTouch.currentMessageBitmapList = currentTouch.getBitmapList(Convert.ToString(dgvMessages.Rows[dgvMessages.SelectedRows[0].Index].Cells[2].Value), currentTouch.settingsList[dgvMessages.SelectedRows[0].Index]);
                if (currentTouch.currentMessageBitmapList.Count == 0)
                    return;
                currentTouch.iCurrentSimulationIndex = 0;
                // 10000 is the value that each scroll case in SimulateBitmap treats as "not
                // started", replacing it with that direction's start offset.
                currentTouch.iSimulationOffset = 10000;
                currentTouch.bSimulationOn = true;
                // The first frame is drawn straight away, and later frames are drawn by
                // TmrSimulate_Tick.
                SimulateBitmap(currentTouch.currentMessageBitmapList[0]);
                gbFrameOptions.Enabled = false;
            }
            else
            {
                tmrSimulate.Enabled = false;
                currentTouch.bSimulationOn = false;
                currentTouch.currentMessageBitmapList = null;
                gbFrameOptions.Enabled = true;
                // Calling the selection handler again loads the caret character's settings back
                // into the option controls, which the simulation had overwritten.
                RtbEdit_SelectionChanged(sender, e);
            }
        }

        /// <summary>
        /// Draws one step of the current frame. A frame with frame type 0 is shown whole, while
        /// scrolling frames move one pixel per call. Each path sets the timer interval for the next
        /// step and calls IncrementAndSimulate once the frame is finished.
        /// </summary>
        private void SimulateBitmap(touchFileType.messageBitmap mb)
        {
            // While picShow is hidden, it returns before the timer is enabled, so the animation
            // does not continue.
            if (picShow.Visible == false)
                return;
            lblFrameNumber.Text = "Frame " + (currentTouch.iCurrentSimulationIndex + 1).ToString();
            currentTouch.bDoingShading = true;
            currentTouch.bMonitorSelection = true;

            // A scrolling frame with scroll speed 0 is shown as frame type 0.
            if (mb.scrollSpeed == 0 && mb.frameType != 0)
                mb.frameType = 0;
            // The frame's settings are shown in the controls while both flags are held, with
            // speeds divided by 1000. For example, speed 800 shows as 0.8.
            SetNumMinMax((touchFileType.FRAMETYPE)mb.frameType);
            SetFontStyle(new touchFileType.styleFormat(0, mb.frameType, (decimal)(mb.speed / 1000.0d), (decimal)(mb.scrollSpeed / 1000.0d), mb.align, mb.bMirrored));
            currentTouch.bDoingShading = false;
            currentTouch.bMonitorSelection = false;
            if ((int)mb.frameType == 0)
            {
                paintFrame(mb.bm, 0, 0, picShow, currentTouch.controlColour);
                // The hold time is the frame's speed, but never below numSpeed.Minimum × 1000.
                // With a minimum of 0.1, a speed of 50 gives an interval of 100.
                tmrSimulate.Interval = (int)Math.Max((double)mb.speed, (double)(numSpeed.Minimum * 1000.0m));
                IncrementAndSimulate();
            }
            else
            {
                // Some scrolling style
                tmrSimulate.Interval = Math.Abs(mb.scrollSpeed);
                // For mirrored frames, left and right are swapped so the scroll direction follows
                // the flipped image.
                var frameType = (FrameStyle)mb.frameType;
                if (mb.bMirrored && (frameType == FrameStyle.ScrollRight | frameType == FrameStyle.ScrollLeft))
                {
                    frameType = frameType == FrameStyle.ScrollRight ? FrameStyle.ScrollLeft : FrameStyle.ScrollRight;
                }
                switch ((FrameStyle)frameType)
                {
                    // Starts with the bitmap fully off the left edge, at offset minus its width,
                    // and moves it right one pixel per tick. A 36-wide bitmap reaches offset 0
                    // after 36 ticks, and the frame then ends.
                    case FrameStyle.ScrollRight:
                        {
                            var new_image = new Bitmap(36, 8);
                            using (var g = Graphics.FromImage(new_image))
                            {
                                if (currentTouch.iSimulationOffset == 10000)
                                {
                                    currentTouch.iSimulationOffset = -mb.bm.Width;
                                }

                                // Each tick also shifts lastDrawnBitmap one pixel right before the
                                // new bitmap is drawn over it.
                                currentTouch.iSimulationOffset = currentTouch.iSimulationOffset + 1;
                                // Draw the last image
                                g.DrawImage(currentTouch.lastDrawnBitmap, 1, 0, currentTouch.lastDrawnBitmap.Width, currentTouch.lastDrawnBitmap.Height); // offset 1 pixel
                                // Draw the new image
                                g.DrawImage(mb.bm, currentTouch.iSimulationOffset, 0, mb.bm.Width, 8);
                                // Draw to screen
                                paintFrame(new_image, 0, 0, picShow, currentTouch.controlColour);
                            }

                            tmrSimulate.Interval = mb.scrollSpeed;
                            // When the bitmap reaches the left edge, a non-zero speed replaces the
                            // scroll interval as the hold time before the next frame.
                            if (currentTouch.iSimulationOffset >= 0)
                            {
                                if (mb.speed > 0)
                                {
                                    // Use the overrided speed for the hold time of the scrolling 
                                    tmrSimulate.Interval = mb.speed;
                                }

                                IncrementAndSimulate();
                            }

                            break;
                        }

                    // Starts at offset 36, just past the right edge of the 36-pixel display, and
                    // moves left one pixel per tick. It ends when the bitmap's right edge meets
                    // the display's right edge. For example, a 72-wide bitmap ends at 36 - 72 =
                    // -36, after 72 ticks.
                    case FrameStyle.ScrollLeft:
                        {
                            var new_image = new Bitmap(36, 8);
                            using (var g = Graphics.FromImage(new_image))
                            {
                                if (currentTouch.iSimulationOffset == 10000)
                                {
                                    currentTouch.iSimulationOffset = 36;
                                }

                                currentTouch.iSimulationOffset = currentTouch.iSimulationOffset - 1;
                                // Draw the last image
                                g.DrawImage(currentTouch.lastDrawnBitmap, -1, 0, currentTouch.lastDrawnBitmap.Width, currentTouch.lastDrawnBitmap.Height); // offset 1 pixel
                                                                                                                                                         // Draw the new image
                                g.DrawImage(mb.bm, currentTouch.iSimulationOffset, 0, mb.bm.Width, 8);

                                // Draw to screen
                                paintFrame(new_image, 0, 0, picShow, currentTouch.controlColour);
                            }

                            tmrSimulate.Interval = mb.scrollSpeed;
                            // When the scroll ends, a non-zero speed again sets the hold time
                            // before the next frame.
                            if (currentTouch.iSimulationOffset <= -mb.bm.Width + 36)
                            {
                                if (mb.speed > 0)
                                {
                                    // Use the overrided speed for the hold time of the scrolling 
                                    tmrSimulate.Interval = mb.speed;
                                }

                                IncrementAndSimulate();
                            }

                            break;
                        }

                    // Starts 8 rows down and moves up one row per tick, ending at 0 after 8 ticks.
                    // The working bitmap is 16 rows high.
                    case FrameStyle.ScrollUp:
                        {
                            var new_image = new Bitmap(36, 16);
                            using (var g = Graphics.FromImage(new_image))
                            {
                                if (currentTouch.iSimulationOffset == 10000)
                                {
                                    currentTouch.iSimulationOffset = 8;
                                }

                                currentTouch.iSimulationOffset = currentTouch.iSimulationOffset - 1;
                                // Draw the last image
                                g.DrawImage(currentTouch.lastDrawnBitmap, 0, -1, currentTouch.lastDrawnBitmap.Width, currentTouch.lastDrawnBitmap.Height); // offset 1 pixel
                                                                                                                                                         // Draw the new image
                                g.DrawImage(mb.bm, 0, currentTouch.iSimulationOffset, mb.bm.Width, 8);

                                // Draw to screen
                                paintFrame(new_image, 0, 0, picShow, currentTouch.controlColour);
                            }

                            // Unlike the horizontal cases, the interval stays at the scroll speed
                            // set above unless speed overrides it at the end.
                            if (currentTouch.iSimulationOffset <= 0)
                            {
                                if (mb.speed > 0)
                                {
                                    // Use the overrided speed for the hold time of the scrolling 
                                    tmrSimulate.Interval = mb.speed;
                                }

                                IncrementAndSimulate();
                            }
                            break;
                        }

                    // Starts 8 rows up at -8 and moves down one row per tick, ending at 0 after 8
                    // ticks.
                    case FrameStyle.ScrollDown:
                        {
                            var new_image = new Bitmap(36, 16);
                            using (var g = Graphics.FromImage(new_image))
                            {
                                if (currentTouch.iSimulationOffset == 10000)
                                {
                                    currentTouch.iSimulationOffset = -8;
                                }

                                currentTouch.iSimulationOffset = currentTouch.iSimulationOffset + 1;
                                // Draw the last image
                                g.DrawImage(currentTouch.lastDrawnBitmap, 0, 1, currentTouch.lastDrawnBitmap.Width, currentTouch.lastDrawnBitmap.Height); // offset 1 pixel
                                                                                                                                                        // Draw the new image
                                g.DrawImage(mb.bm, 0, currentTouch.iSimulationOffset, mb.bm.Width, 8);

                                // Draw to screen
                                paintFrame(new_image, 0, 0, picShow, currentTouch.controlColour);
                            }

                            if (currentTouch.iSimulationOffset >= 0)
                            {
                                if (mb.speed > 0)
                                {
                                    // Use the overrided speed for the hold time of the scrolling 
                                    tmrSimulate.Interval = mb.speed;
                                }

                                IncrementAndSimulate();
                            }
                            break;
                        }
                }
            }

            // The timer is re-enabled after every drawn step, with the interval chosen above.
            tmrSimulate.Enabled = true;
        }

        /// <summary>
        /// Each tick draws a step of the frame at the current index. The index moves on only
        /// through IncrementAndSimulate.
        /// </summary>
        private void TmrSimulate_Tick(object sender, EventArgs e)
        {
            var mb = currentTouch.currentMessageBitmapList[currentTouch.iCurrentSimulationIndex];
            SimulateBitmap(mb);
        }

        /// <summary>
        /// Ends the current frame by resetting the offset to the "not started" value 10000 and
        /// moving to the next bitmap. After the last bitmap it wraps to 0, so the preview loops.
        /// The next timer tick does the drawing.
        /// </summary>
        private void IncrementAndSimulate()
        {
            // Resetting the offset makes the next scroll start from its direction's starting
            // offset.
            currentTouch.iSimulationOffset = 10000;
            currentTouch.iCurrentSimulationIndex = currentTouch.iCurrentSimulationIndex + 1;
            if (currentTouch.iCurrentSimulationIndex >= currentTouch.currentMessageBitmapList.Count)
            {
                currentTouch.iCurrentSimulationIndex = 0;
            }
        }
        #endregion

        #region "Button events"
        /// <summary>
        /// Adds a grid row and a matching empty style list at the same position, so settingsList
        /// stays indexed like the grid rows.
        /// </summary>
        private void AddNewEmptyRow(int iRowIndex = -1)
        {
            // bLoading is held while the grid changes, so ChkSimulate_CheckedChanged returns early
            // during the update.
            bLoading = true;
            // With no index given, the new row is appended and currentCharacterStyle starts empty
            // for it.
            if (iRowIndex < 0)
            {
                dgvMessages.Rows.Add();
                currentTouch.settingsList.Add(new List<touchFileType.styleFormat>());
                currentCharacterStyle = new List<touchFileType.styleFormat>();
            }
            else
            {
                // With an index, the row goes in just after that row and is selected, with the
                // current cell moved onto it.
                dgvMessages.Rows.Insert(iRowIndex + 1, new DataGridViewRow());
                currentTouch.settingsList.Insert(iRowIndex + 1, new List<touchFileType.styleFormat>());
                dgvMessages.Rows[iRowIndex + 1].Selected = true;
                dgvMessages.CurrentCell = dgvMessages.Rows[iRowIndex + 1].Cells[0];
            }

            bLoading = false;
            // The selection handler is called directly once bLoading is cleared, so the new row is
            // loaded.
            DgvMessages_SelectionChanged(new object(), EventArgs.Empty);
        }

        /// <summary>
        /// Inserts an empty message row after the selected one, or at the end when none is
        /// selected, and resets the option controls.
        /// </summary>
        private void BtInsertMessage_Click(object sender, EventArgs e)
        {
            // When bTouch is false, at most 16 rows are allowed.
            if (!currentTouch.bTouch)
            {
                if ((int)dgvMessages.RowCount >= 16)
                {
                    MessageBox.Show("The maximum number of rows allowed is 16. Please delete redundant rows and try again.", "Row Limit Reached Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Every mode has a limit of 99 rows.
            if (dgvMessages.RowCount < 99)
            {
                if (dgvMessages.SelectedRows.Count <= 0)
                {
                    AddNewEmptyRow();
                }
                else
                {
                    AddNewEmptyRow(dgvMessages.SelectedRows[0].Index);
                }
                SetDefaultValues();
            }
            else
            {
                MessageBox.Show("The maximum number of rows allowed is 99. Please delete redundant rows and try again.", "Row Limit Reached Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
