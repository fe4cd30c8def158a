using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenveLix;

public partial class ucTouchMatrix : UserControl
{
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
		if (dgvMessages.SelectedRows.Count == dgvMessages.Rows.Count)
		{
			ClearAllMessages();
			return;
		}
		bLoading = true;
		int num = dgvMessages.SelectedRows[0].Index;
		foreach (DataGridViewRow selectedRow in dgvMessages.SelectedRows)
		{
			currentTouch.settingsList.RemoveAt(selectedRow.Index);
			dgvMessages.Rows.Remove(selectedRow);
		}
		dgvMessages.ClearSelection();
		if (num >= dgvMessages.Rows.Count)
		{
			num = dgvMessages.Rows.Count - 1;
		}
		if (num >= 0)
		{
			dgvMessages.Rows[num].Selected = true;
		}
		bLoading = false;
		SetCaption();
		DgvMessages_SelectionChanged(new object(), EventArgs.Empty);
	}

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

	private void ShuffleRow(short iDir)
	{
		int index = dgvMessages.SelectedRows[0].Index;
		if (index + iDir >= 0 && index + iDir <= dgvMessages.Rows.Count - 1)
		{
			bLoading = true;
			DataGridViewRow value = dgvMessages.SelectedRows[0];
			List<Serialise.touchFileType.styleFormat> list = currentTouch.settingsList[index];
			currentTouch.settingsList[index] = currentTouch.settingsList[index + iDir];
			currentTouch.settingsList[index + iDir] = list;
			dgvMessages.Rows.RemoveAt(index);
			dgvMessages.Rows.Insert(index + iDir, value);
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

	internal void btEditChars_Click(object sender, EventArgs e)
	{
		StopSimulation();
		int num;
		frmEditCharacterSet frmEditCharacterSet;
		if (lvCharacters.SelectedItems.Count > 0)
		{
			num = lvCharacters.SelectedItems[0].Index;
			frmEditCharacterSet = new frmEditCharacterSet();
			frmEditCharacterSet.initSelect = num;
			frmEditCharacterSet.characterSet = currentTouch.charSet;
			frmEditCharacterSet.parentTouchMatrix = this;
		}
		else
		{
			num = 0;
			frmEditCharacterSet = new frmEditCharacterSet();
			frmEditCharacterSet.characterSet = currentTouch.charSet;
		}
		frmEditCharacterSet.ShowDialog(this);
		currentTouch.charSet = frmEditCharacterSet.characterSet;
		frmEditCharacterSet.Dispose();
		populateListbox(ref lvCharacters);
		DoShading();
		RedrawText();
		lvCharacters.Items[num].Selected = true;
		SetCaption();
	}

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
		currentTouch.rbChecked = (byte)int.Parse(radioButton.Name.Substring(radioButton.Name.Length - 1));
		SetNumMinMax((Serialise.touchFileType.FRAMETYPE)currentTouch.rbChecked);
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
		int num = rtbEdit.SelectionStart + rtbEdit.SelectionLength;
		int num2 = rtbEdit.SelectionStart;
		while (num2 < num)
		{
			Serialise.touchFileType.styleFormat fontStyle = GetFontStyle((currentCharacterStyle.Count > num2) ? currentCharacterStyle[num2].CharAscii : rtbEdit.Text[num2]);
			if (currentCharacterStyle.Count > num2)
			{
				currentCharacterStyle[num2] = fontStyle;
			}
			else
			{
				currentCharacterStyle.Add(fontStyle);
			}
			num2++;
		}
		int num3 = currentTouch.iSelectedFrameStart + currentTouch.iSelectedFrameLength;
		int num4 = Math.Max(0, currentTouch.iSelectedFrameStart - 1);
		while (num4 < num3)
		{
			if (num4 < currentCharacterStyle.Count)
			{
				Serialise.touchFileType.styleFormat styleFormat = currentCharacterStyle[num4];
				styleFormat.speed = numSpeed.Value;
				styleFormat.scrollSpeed = numScrollSpeed.Value;
				styleFormat.FrameType = currentTouch.rbChecked;
				styleFormat.FrameAlign = currentTouch.rbAlign;
				styleFormat.FrameMirror = chkFlip.Checked;
				currentCharacterStyle[num4] = styleFormat;
				num4++;
				continue;
			}
			break;
		}
		currentTouch.settingsList[dgvMessages.SelectedRows[0].Index] = currentCharacterStyle;
		if (rtbEdit.SelectionLength > 0 || rtbEdit.SelectionStart == rtbEdit.Text.Length)
		{
			DoShading();
		}
		rtbEdit.Focus();
		RedrawText();
	}

	private void BtNewFrame_Click(object sender, EventArgs e)
	{
		rtbEdit.Focus();
		SendKeys.Send("{TAB}");
	}

	internal void lvCharacters_DoubleClick(object sender, EventArgs e)
	{
		AddNewCharacter(Convert.ToInt32(lvCharacters.SelectedItems[0].Text));
	}

	private void AddNewCharacter(int iAscii)
	{
		string text = "";
		if (Control.IsKeyLocked(Keys.CapsLock))
		{
			text = "{CAPSLOCK}";
		}
		rtbEdit.Focus();
		char c = Convert.ToChar(iAscii);
		if (Array.IndexOf(new char[10] { '~', '+', '^', '(', ')', '{', '}', '%', ']', '[' }, c) >= 0)
		{
			SendKeys.Send($"{text}{{{c}}}");
		}
		else if (IsVisibleChar(iAscii))
		{
			SendKeys.Send(text + c);
		}
		else
		{
			SendKeys.Send('§'.ToString());
		}
	}

	internal void setNewAuthLevel()
	{
		flpAdvSettings.Visible = true;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
