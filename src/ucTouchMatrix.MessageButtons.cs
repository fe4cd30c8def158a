/*
 * Handles the message list and the frame controls of the touch-matrix editor. Each row of
 * dgvMessages stays index-aligned with currentTouch.settingsList, so deletes, moves and clears
 * change both together. bLoading is raised while rows are changed in code. The frame-type and
 * alignment radio buttons store the digit ending their names, and SetRTBStyle pushes the current
 * speeds, frame type, alignment and mirror into the selected message's character styles.
 * Characters are typed into rtbEdit through SendKeys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenveLix;

public partial class ucTouchMatrix : UserControl
{
	/// <summary>
	/// Asks first only for a multi-row selection or a single row whose second cell has text; an
	/// empty single row goes without asking.
	/// </summary>
	private void BtDeleteMessage_Click(object sender, EventArgs e)
	{
		if (dgvMessages.SelectedRows.Count <= 0 || dgvMessages.Rows.Count <= 0)
		{
			return;
		}
		if (dgvMessages.SelectedRows.Count > 1)
		{
			if (MessageBox.Show($"Are you sure you want to delete the {dgvMessages.SelectedRows.Count} selected messages?", $"Delete {dgvMessages.SelectedRows.Count} Messages?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
			{
				return;
			}
		}
		else if (!string.IsNullOrEmpty(Convert.ToString(dgvMessages.SelectedRows[0].Cells[1].Value)) && MessageBox.Show(string.Format("Are you sure you want to delete the message containing the text below?\r\n\r\n{0}", dgvMessages.SelectedRows[0].Cells[1].Value), "Delete Message " + (dgvMessages.SelectedRows[0].Index + 1), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
		{
			return;
		}
		// Removing every row goes through ClearAllMessages, which also rebuilds settingsList.
		if (dgvMessages.SelectedRows.Count == dgvMessages.Rows.Count)
		{
			ClearAllMessages();
			return;
		}
		bLoading = true;
		// Reselects near the first selected row; with rows 0 to 4, deleting row 4 clamps to 3, and
		// deleting row 2 selects the old row 3.
		int firstSelectedIndex = dgvMessages.SelectedRows[0].Index;
		foreach (DataGridViewRow selectedRow in dgvMessages.SelectedRows)
		{
			// The row's current index is read before it leaves the grid, so both lists shift
			// alike.
			currentTouch.settingsList.RemoveAt(selectedRow.Index);
			dgvMessages.Rows.Remove(selectedRow);
		}
		dgvMessages.ClearSelection();
		if (firstSelectedIndex >= dgvMessages.Rows.Count)
		{
			firstSelectedIndex = dgvMessages.Rows.Count - 1;
		}
		if (firstSelectedIndex >= 0)
		{
			dgvMessages.Rows[firstSelectedIndex].Selected = true;
		}
		bLoading = false;
		SetCaption();
		// Invoked directly, after bLoading is cleared, so the selection handler runs for the row
		// now selected.
		DgvMessages_SelectionChanged(new object(), EventArgs.Empty);
	}

	/// <summary>
	/// Empties the grid and settingsList, then calls AddNewEmptyRow(-1).
	/// </summary>
	private void ClearAllMessages()
	{
		dgvMessages.Rows.Clear();
		currentTouch.settingsList = new List<List<Serialise.touchFileType.styleFormat>>();
		AddNewEmptyRow(-1);
		SetCaption();
	}

	private void BtClearAll_Click(object sender, EventArgs e)
	{
		if (MessageBox.Show("Are you sure you want to clear all messages?", "Clear all?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
		{
			ClearAllMessages();
		}
	}

	/// <summary>
	/// Swaps the selected row with the one iDir places away (-1 up, +1 down), in both grid and
	/// settingsList; at the edges nothing moves. Expects a selected row, as it reads
	/// SelectedRows[0].
	/// </summary>
	private void ShuffleRow(short iDir)
	{
		int index = dgvMessages.SelectedRows[0].Index;
		if (index + iDir >= 0 && index + iDir <= dgvMessages.Rows.Count - 1)
		{
			bLoading = true;
			DataGridViewRow row = dgvMessages.SelectedRows[0];
			List<Serialise.touchFileType.styleFormat> rowStyles = currentTouch.settingsList[index];
			currentTouch.settingsList[index] = currentTouch.settingsList[index + iDir];
			currentTouch.settingsList[index + iDir] = rowStyles;
			dgvMessages.Rows.RemoveAt(index);
			dgvMessages.Rows.Insert(index + iDir, row);
			// Cleared before reselecting, so the Selected and CurrentCell changes below run as
			// ordinary selection changes.
			bLoading = false;
			dgvMessages.Rows[index + iDir].Selected = true;
			dgvMessages.CurrentCell = dgvMessages.Rows[index + iDir].Cells[0];
			SetCaption();
		}
	}

	private void BtMoveUp_Click(object sender, EventArgs e)
	{
		ShuffleRow(-1);
	}

	private void BtMoveDown_Click(object sender, EventArgs e)
	{
		ShuffleRow(1);
	}

	/// <summary>
	/// The editor gets initSelect and parentTouchMatrix only when a list item is selected; that
	/// index, or 0, is reselected afterwards.
	/// </summary>
	internal void btEditChars_Click(object sender, EventArgs e)
	{
		StopSimulation();
		int selectedIndex;
		frmEditCharacterSet editor;
		if (lvCharacters.SelectedItems.Count > 0)
		{
			selectedIndex = lvCharacters.SelectedItems[0].Index;
			editor = new frmEditCharacterSet();
			editor.initSelect = selectedIndex;
			editor.characterSet = currentTouch.charSet;
			editor.parentTouchMatrix = this;
		}
		else
		{
			selectedIndex = 0;
			editor = new frmEditCharacterSet();
			editor.characterSet = currentTouch.charSet;
		}
		editor.ShowDialog(this);
		// Read back after the dialog closes, whatever button closed it, and before Dispose.
		currentTouch.charSet = editor.characterSet;
		editor.Dispose();
		populateListbox(ref lvCharacters);
		DoShading();
		RedrawText();
		lvCharacters.Items[selectedIndex].Selected = true;
		SetCaption();
	}

	/// <summary>
	/// Clicking an already checked button raises no CheckedChanged, so Click re-runs that logic.
	/// </summary>
	private void RbFrameType_Clicked(object sender, EventArgs e)
	{
		if ((sender as RadioButton).Checked)
		{
			RbFrameType_CheckedChanged(sender, e);
		}
	}

	private void RbFrameType_CheckedChanged(object sender, EventArgs e)
	{
		if (!(sender is RadioButton radioButton))
		{
			return;
		}
		if (!radioButton.Checked || string.IsNullOrEmpty(radioButton.Name))
		{
			return;
		}
		// The frame type is the last character of the button's name, parsed as a digit.
		currentTouch.rbChecked = (byte)int.Parse(radioButton.Name.Substring(radioButton.Name.Length - 1));
		SetNumMinMax((Serialise.touchFileType.FRAMETYPE)currentTouch.rbChecked);
		// Skipped while bMonitorSelection is set; otherwise types 3 and 4 disable alignment, and
		// each type resets both speeds, e.g. type 1 gives scroll 0.02 and speed 0.8.
		if (!currentTouch.bMonitorSelection)
		{
			panAlign.Enabled = currentTouch.rbChecked != 3 && currentTouch.rbChecked != 4;
			switch (currentTouch.rbChecked)
			{
			case 0:
				numScrollSpeed.Value = 0m;
				numSpeed.Value = 0.8m;
				break;
			case 1:
			case 2:
				numScrollSpeed.Value = 0.02m;
				numSpeed.Value = 0.8m;
				break;
			case 3:
			case 4:
				numScrollSpeed.Value = 0.04m;
				numSpeed.Value = 0m;
				break;
			}
		}
		SetRTBStyle();
		DoShading();
	}

	private void RbAlign_Click(object sender, EventArgs e)
	{
		if ((sender as RadioButton).Checked)
		{
			RbAlign_CheckedChanged(sender, e);
		}
	}

	private void RbAlign_CheckedChanged(object sender, EventArgs e)
	{
		if (!(sender is RadioButton radioButton))
		{
			return;
		}
		if (!radioButton.Checked || string.IsNullOrEmpty(radioButton.Name))
		{
			return;
		}
		currentTouch.rbAlign = (byte)int.Parse(radioButton.Name.Substring(radioButton.Name.Length - 1));
		SetRTBStyle();
	}

	private void HandleTouchStyleChange(object sender, EventArgs e)
	{
		SetRTBStyle();
	}

	/// <summary>
	/// Does nothing while currentTouch is null or bMonitorSelection is set, or with no row
	/// selected. The result becomes the selected row's settingsList entry.
	/// </summary>
	private void SetRTBStyle()
	{
		if (currentTouch?.bMonitorSelection ?? true)
		{
			return;
		}
		if (dgvMessages.SelectedRows.Count <= 0)
		{
			return;
		}
		SetCaption();
		StopSimulation();
		int selectionEnd = rtbEdit.SelectionStart + rtbEdit.SelectionLength;
		int position = rtbEdit.SelectionStart;
		while (position < selectionEnd)
		{
			// Each selected character gets a new style from GetFontStyle, using its stored code
			// where one exists, else the character in rtbEdit; styles are appended past the list's
			// end.
			Serialise.touchFileType.styleFormat fontStyle = GetFontStyle((currentCharacterStyle.Count > position) ? currentCharacterStyle[position].CharAscii : rtbEdit.Text[position]);
			if (currentCharacterStyle.Count > position)
			{
				currentCharacterStyle[position] = fontStyle;
			}
			else
			{
				currentCharacterStyle.Add(fontStyle);
			}
			position++;
		}
		int frameEnd = currentTouch.iSelectedFrameStart + currentTouch.iSelectedFrameLength;
		// Starts one before iSelectedFrameStart, clamped at 0, and stops at the list's end; start
		// 5, length 3 updates positions 4 to 7.
		int framePosition = Math.Max(0, currentTouch.iSelectedFrameStart - 1);
		while (framePosition < frameEnd)
		{
			if (framePosition < currentCharacterStyle.Count)
			{
				Serialise.touchFileType.styleFormat styleFormat = currentCharacterStyle[framePosition];
				styleFormat.speed = numSpeed.Value;
				styleFormat.scrollSpeed = numScrollSpeed.Value;
				styleFormat.FrameType = currentTouch.rbChecked;
				styleFormat.FrameAlign = currentTouch.rbAlign;
				styleFormat.FrameMirror = chkFlip.Checked;
				currentCharacterStyle[framePosition] = styleFormat;
				framePosition++;
				continue;
			}
			break;
		}
		currentTouch.settingsList[dgvMessages.SelectedRows[0].Index] = currentCharacterStyle;
		// Shading is redone only for a real selection or a caret at the end of the text.
		if (rtbEdit.SelectionLength > 0 || rtbEdit.SelectionStart == rtbEdit.Text.Length)
		{
			DoShading();
		}
		rtbEdit.Focus();
		RedrawText();
	}

	private void BtNewFrame_Click(object sender, EventArgs e)
	{
		// Focus must come first, since SendKeys delivers the Tab to whichever control has it.
		rtbEdit.Focus();
		SendKeys.Send("{TAB}");
	}

	internal void lvCharacters_DoubleClick(object sender, EventArgs e)
	{
		// The item's text is parsed as the character code.
		AddNewCharacter(Convert.ToInt32(lvCharacters.SelectedItems[0].Text));
	}

	/// <summary>
	/// Characters SendKeys treats as special are wrapped in braces so they arrive literally, e.g.
	/// '+' is sent as {+}; other visible characters are sent as they are and the rest as §. With
	/// Caps Lock on, a {CAPSLOCK} keystroke is sent first.
	/// </summary>
	private void AddNewCharacter(int iAscii)
	{
		string capsLockPrefix = "";
		if (Control.IsKeyLocked(Keys.CapsLock))
		{
			capsLockPrefix = "{CAPSLOCK}";
		}
		rtbEdit.Focus();
		char c = Convert.ToChar(iAscii);
		if (Array.IndexOf(new char[] { '~', '+', '^', '(', ')', '{', '}', '%', ']', '[' }, c) >= 0)
		{
			SendKeys.Send($"{capsLockPrefix}{{{c}}}");
		}
		else if (IsVisibleChar(iAscii))
		{
			SendKeys.Send(capsLockPrefix + c);
		}
		else
		{
			SendKeys.Send('§'.ToString());
		}
	}

	/// <summary>
	/// Reveals the advanced settings panel.
	/// </summary>
	internal void setNewAuthLevel()
	{
		flpAdvSettings.Visible = true;
	}

	/// <summary>
	/// Disposes the components container before the base control's own cleanup.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
