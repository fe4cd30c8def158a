/*
 * Edits a source address and two 64-bit tri-state bit patterns for a lightbar entry or a generic
 * port. Each pattern appears as eight groups of eight characters: '1' means the bit must be set,
 * '0' that it must be clear, and '-' that it does not matter. On Load the entity's fields are
 * copied into a private working struct and rendered into the two masked boxes; only after that are
 * the TextChanged handlers and the bLoaded flag switched on. Keystrokes go through CheckChars, and
 * every text change is parsed back into mask/value words, while a timer keeps the caret off
 * separators and shows the bit under it. Only OK copies the working struct back to the entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace RenveLix
{
    public partial class frmAMVS2 : Form
    {
        #region Variables
        /// <summary>
        /// Working copy of the edited fields; the bound entity is written from it only in
        /// OK_Button_Click, so Cancel leaves the entity unchanged.
        /// </summary>
        private DataVals CurrentData = new DataVals();
        /// <summary>
        /// Each 64-bit pattern is split into a Hi word (bits 63-32) and a Lo word (bits 31-0); Mask
        /// marks which bits are specified and Value gives their required state. The plain pair
        /// belongs to Status In and the *Status pair to Status Out.
        /// </summary>
        private struct DataVals
        {
            public uint Addr;
            public uint ValueHi;
            public uint MaskHi;
            public uint ValueLo;
            public uint MaskLo;
            public uint MaskStatus;
            public uint ValueStatus;
            public uint MaskHiStatus;
            public uint ValueHiStatus;
        }
        /// <summary>
        /// The constructors that take arguments each set one of LBData and GenericPortData; Load
        /// and OK check LBData first.
        /// </summary>
        public LightbarData LBData;
        public Serialise.Ports GenericPortData;
        /// <summary>
        /// Replacement text staged by CheckChars for Delete and Backspace, then consumed and
        /// cleared by assertAMVS.
        /// </summary>
        private string newText = "";
        /// <summary>
        /// Descriptions for the selected address, indexed by bit number 0-63; loaded lazily by
        /// cbAddr_SelectedIndexChanged, not during Load.
        /// </summary>
        private string[] bitDefs;
        /// <summary>
        /// Descriptions for the Status Out bits, looked up on Load with StatusBitPref and used
        /// whatever address is selected.
        /// </summary>
        private string[] outBitDefs;
        /// <summary>
        /// Stays false until Load has filled the controls, so handlers fired by that filling return
        /// at once.
        /// </summary>
        private bool bLoaded = false;
        private List<patternParse.functionMarker> addressOptions;
        private patternParse localPat;
        private string StatusBitPref;
        #endregion
        #region "Events and Misc"

        public frmAMVS2()
        {
            InitializeComponent();
        }
        /// <summary>
        /// patRef supplies both the address list and the bit definitions, so it is kept for Load
        /// and for later lookups.
        /// </summary>
        public frmAMVS2(LightbarData LightBarData, ref patternParse patRef)
        {
            InitializeComponent();
            LBData = LightBarData;
            localPat = patRef;
            addressOptions = patRef.getCPEsources();
            // The lightbar variant always uses this status-bit prefix; the port variant takes it
            // from the caller.
            StatusBitPref = "LED32";
        }
        public frmAMVS2(Serialise.Ports PortData, ref patternParse patRef, string StatusBitPrefix)
        {
            InitializeComponent();
            GenericPortData = PortData;
            localPat = patRef;
            addressOptions = patRef.getCPEsources();
            StatusBitPref = StatusBitPrefix;
        }
        private void OK_Button_Click(object sender, EventArgs e)
        {
            // OK_Button has no DialogResult set in the designer, so it is set here; this is the
            // only path that writes CurrentData back to the entity.
            this.DialogResult = DialogResult.OK;
            // Save relevent info back to entity
            if (LBData is object)
            {
                LBData.Addr = (ushort)CurrentData.Addr;
                LBData.ValueHi = CurrentData.ValueHi;
                LBData.MaskHi = CurrentData.MaskHi;
                LBData.ValueLo = CurrentData.ValueLo;
                LBData.MaskLo = CurrentData.MaskLo;
                LBData.MaskStatus = CurrentData.MaskStatus;
                LBData.ValueStatus = CurrentData.ValueStatus;
                LBData.MaskHiStatus = CurrentData.MaskHiStatus;
                LBData.ValueHiStatus = CurrentData.ValueHiStatus;
            }
            else if (GenericPortData is object)
            {
                GenericPortData.Addr = (ushort)CurrentData.Addr;
                GenericPortData.ValueHi = CurrentData.ValueHi;
                GenericPortData.MaskHi = CurrentData.MaskHi;
                GenericPortData.ValueLo = CurrentData.ValueLo;
                GenericPortData.MaskLo = CurrentData.MaskLo;
                GenericPortData.MaskStatus = CurrentData.MaskStatus;
                GenericPortData.ValueStatus = CurrentData.ValueStatus;
                GenericPortData.MaskHiStatus = CurrentData.MaskHiStatus;
                GenericPortData.ValueHiStatus = CurrentData.ValueHiStatus;
            }
            this.Close();
        }
        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void paintCell(object sender, TableLayoutCellPaintEventArgs e)
        {
            if ((e.Column - 1) % 4 == 0 && e.Column != 1)
            {
                e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(e.CellBounds.Location, new Size(1, e.CellBounds.Height)));
            }
        }
        #endregion

        #region actual logic
        /// <summary>
        /// Reverses the item format built in Load: the last four characters hold the hex offset,
        /// spaces are trimmed, and 0x4000 is added back. Example: "NAME    123" gives " 123", which
        /// is trimmed to 0x123, plus 16384 gives 0x4123.
        /// </summary>
        private ushort getAddrNumber(string s)
        {
            return (ushort)(Convert.ToUInt16(s.Substring(s.Length - 4, 4).Trim(' '), 16) + 16384);

        }
        private void frmAMVS_Load(object sender, EventArgs e)
        {
            lblPosition.Text = "";
            cbAddr.Items.Clear();
            foreach (var marker in addressOptions)
            {
                // Each item is the name padded to 8 characters followed by the value minus 0x4000
                // in at least three hex digits, e.g. 0x4123 becomes "NAME    123".
                cbAddr.Items.Add(marker.friendlyName.PadRight(8, ' ') + $"{(marker.numericalValue - (0x4000)):X3}");
            }
            outBitDefs = localPat.getBitDefs(StatusBitPref.ToUpper());
            Text = @"Input Parameters for ";
            if (LBData is object)
            {
                CurrentData.Addr = LBData.Addr;
                CurrentData.ValueHi = LBData.ValueHi;
                CurrentData.MaskHi = LBData.MaskHi;
                CurrentData.ValueLo = LBData.ValueLo;
                CurrentData.MaskLo = LBData.MaskLo;
                CurrentData.MaskStatus = LBData.MaskStatus;
                CurrentData.ValueStatus = LBData.ValueStatus;
                CurrentData.MaskHiStatus = LBData.MaskHiStatus;
                CurrentData.ValueHiStatus = LBData.ValueHiStatus;
                Text = Text + LBData.PatternTitle;
                // select the addr in the combo box
                for (int i = 0, loopTo = cbAddr.Items.Count - 1; i <= loopTo; i++)
                {
                    // There is no break, so if several items map to the same address the last one
                    // is selected; bLoaded is still false, so this selection does not load
                    // bitDefs.
                    if (LBData.Addr == getAddrNumber(Convert.ToString(cbAddr.Items[i])))
                    {
                        cbAddr.SelectedIndex = i;
                    }
                }
            }
            else if (GenericPortData is object)
            {
                CurrentData.Addr = GenericPortData.Addr;
                CurrentData.ValueHi = GenericPortData.ValueHi;
                CurrentData.MaskHi = GenericPortData.MaskHi;
                CurrentData.ValueLo = GenericPortData.ValueLo;
                CurrentData.MaskLo = GenericPortData.MaskLo;
                CurrentData.MaskStatus = GenericPortData.MaskStatus;
                CurrentData.ValueStatus = GenericPortData.ValueStatus;
                CurrentData.MaskHiStatus = GenericPortData.MaskHiStatus;
                CurrentData.ValueHiStatus = GenericPortData.ValueHiStatus;
                Text = Text + GenericPortData.Name;
                // select the addr in the combo box
                for (int i = 0, loopTo1 = cbAddr.Items.Count - 1; i <= loopTo1; i++)
                {
                    if (GenericPortData.Addr == getAddrNumber(Convert.ToString(cbAddr.Items[i])))
                    {
                        cbAddr.SelectedIndex = i;
                    }
                }
            }
            Width = tlp.Width + tlp.Left + 20;
            // Both boxes are filled before the TextChanged handlers are attached below, so the
            // initial text is not parsed back into CurrentData.
            mtbStatusIn.Text = getSpecialString(CurrentData.MaskHi, CurrentData.MaskLo, CurrentData.ValueHi, CurrentData.ValueLo);
            mtbStatusOut.Text = getSpecialString(CurrentData.MaskHiStatus, CurrentData.MaskStatus, CurrentData.ValueHiStatus, CurrentData.ValueStatus);
            mtbStatusIn.TextChanged += assertAMVS;
            mtbStatusOut.TextChanged += assertAMVS;
            bLoaded = true;
            tmrCheckPosition.Enabled = true;
        }
        private void tmrCheckPosition_Tick(object sender, EventArgs e)
        {
            // Default used when neither box has focus: a new box whose Text is empty, which makes
            // lblPosition hidden below.
            var selectedtbx = new MaskedTextBox();
            if (mtbStatusIn.Focused == true)
            {
                selectedtbx = mtbStatusIn;
            }
            if (mtbStatusOut.Focused == true)
            {
                // should always be mtbStatusOut
                selectedtbx = mtbStatusOut;
                // The Status Out caret is held at position 36 or beyond, the first digit of the
                // fifth group, which is bit 31; only the low 32 bits can be reached there.
                if (selectedtbx.SelectionStart < 36)
                {
                    selectedtbx.SelectionStart = 36;
                    selectedtbx.SelectionLength = 0;
                }
            }
            // Caret positions 8, 17, 26, 35, 44, 53 and 62 sit on group separators and 71 is past
            // the end. Each is moved onto a neighbouring digit: 62 and 71 move back one place, and
            // the rest move forward to the next group's first digit.
            if (selectedtbx.SelectionStart == 71)
            {
                selectedtbx.SelectionStart = 70;
            }
            if (selectedtbx.SelectionStart == 62)
            {
                selectedtbx.SelectionStart = 61;
            }
            if (selectedtbx.SelectionStart == 53)
            {
                selectedtbx.SelectionStart = 54;
            }
            if (selectedtbx.SelectionStart == 44)
            {
                selectedtbx.SelectionStart = 45;
            }
            if (selectedtbx.SelectionStart == 35)
            {
                selectedtbx.SelectionStart = 36;
            }
            if (selectedtbx.SelectionStart == 26)
            {
                selectedtbx.SelectionStart = 27;
            }
            if (selectedtbx.SelectionStart == 17)
            {
                selectedtbx.SelectionStart = 18;
            }
            if (selectedtbx.SelectionStart == 8)
            {
                selectedtbx.SelectionStart = 9;
            }
            lblPosition.Visible = string.IsNullOrEmpty(selectedtbx.Text) ? false : true;
            if (lblPosition.Visible == true)
            {
                // Load ran with bLoaded false, so bitDefs was never filled; the first tick that
                // has text loads it through the selection handler.
                if (bitDefs is null)
                {
                    cbAddr_SelectedIndexChanged(sender, e);
                }
                {
                    // Converts the caret to a digit index and numbers bits from the left. Caret 0
                    // gives bit 63, and caret 70 gives index 63, which is bit 0; Min caps index 64
                    // (caret 71) so it also gives bit 0.
                    byte Position = (byte)(63 - Math.Min((short)63, getRealPosn((short)selectedtbx.SelectionStart)));
                    if (selectedtbx.Equals(mtbStatusOut))
                    {
                        // Bit numbers are padded to two digits (5 becomes "05"), and each □ in a
                        // description is shown as -.
                        lblPosition.Text = $"Bit #: {Position.ToString().PadLeft(2, '0')}      {(string.IsNullOrEmpty(outBitDefs[Position]) ? "" : "Description: " + outBitDefs[Position].Replace("□", "-"))}";
                    }
                    else if (!string.IsNullOrEmpty(cbAddr.Text))
                    {
                        // Descriptions from bitDefs are used only when an item is actually
                        // selected; otherwise only the bit number is shown.
                        if (cbAddr.SelectedIndex < 0)
                        {
                            lblPosition.Text = $"Bit #: {Position.ToString().PadLeft(2, '0')}";
                        }
                        else
                        {
                            lblPosition.Text = $"Bit #: {Position.ToString().PadLeft(2, '0')}      {(string.IsNullOrEmpty(bitDefs[Position]) ? "" : "Description: " + bitDefs[Position].Replace("□", "-"))}";
                        }
                    }
                    else
                    {
                        lblPosition.Text = "";
                    }
                }
            }
        }
        /// <summary>
        /// Maps a caret position in the spaced text to an index in the 64-character text without
        /// spaces, subtracting one for each separator passed. The checks run in sequence on the
        /// reduced value. Example: 18 drops to 17 (because 18 &gt; 8), then to 16 (because 17 &gt;
        /// 16), and stays 16, the first digit of the third group.
        /// </summary>
        private short getRealPosn(short Position)
        {
            short newPosition = 0;
            newPosition = Position;
            if (newPosition > 8)
            {
                newPosition -= 1;
            }
            if (newPosition > 16)
            {
                newPosition -= 1;
            }
            if (newPosition > 24)
            {
                newPosition -= 1;
            }
            if (newPosition > 32)
            {
                newPosition -= 1;
            }
            if (newPosition > 40)
            {
                newPosition -= 1;
            }
            if (newPosition > 48)
            {
                newPosition -= 1;
            }
            if (newPosition > 56)
            {
                newPosition -= 1;
            }
            return newPosition;
        }
        private void CheckChars(object sender, KeyEventArgs e)
        {
            var selectedtbx = (MaskedTextBox)sender;
            short SelPos = (short)selectedtbx.SelectionStart;
            short RealPos = getRealPosn(SelPos);
            // RealPos indexes this space-free text.
            string newTextToExtract = selectedtbx.Text.Replace(" ", "");
            if (e.KeyCode == Keys.Delete)
            {
                // In place of the box's own deletion, the digit at the caret becomes - in a staged
                // copy, which assertAMVS writes back on the next TextChanged.
                e.SuppressKeyPress = true;
                if (RealPos < newTextToExtract.Length)
                {
                    newText = newTextToExtract.Remove(RealPos, 1).Insert(RealPos, "-");
                }
            }
            if (e.KeyCode == Keys.Back)
            {
                e.SuppressKeyPress = true;
                // Backspace clears the digit before the caret; at index 0 nothing is staged.
                if (RealPos > 0)
                {
                    newText = newTextToExtract.Remove(RealPos - 1, 1).Insert(RealPos - 1, "-");
                }
            }
            if (e.KeyCode == Keys.Left)
            {
                // At these positions the caret gets one extra step on top of the key's own move,
                // carrying it across a separator.
                if (SelPos == 9 || SelPos == 18 || SelPos == 27 || SelPos == 36 || SelPos == 45 || SelPos == 54)
                {
                    selectedtbx.SelectionStart -= 1;
                }
            }
            if (e.KeyCode == Keys.Right)
            {
                if (SelPos == 8 || SelPos == 17 || SelPos == 26 || SelPos == 36 || SelPos == 45 || SelPos == 61)
                {
                    selectedtbx.SelectionStart += 1;
                }
            }
            if (e.KeyCode == Keys.Up)
            {
                // jump to other textbox
                e.SuppressKeyPress = true;
                // Up moves to Status In at the same caret position; if that box already has focus,
                // the key is only swallowed.
                var other = mtbStatusIn;
                if (other.Equals(selectedtbx))
                {
                    return;
                }
                other.Focus();
                other.SelectionStart = SelPos;
            }
            if (e.KeyCode == Keys.Down)
            {
                // jump to other textbox
                e.SuppressKeyPress = true;
                // Down moves to Status Out; the timer then pulls the caret to position 36 or
                // beyond.
                var other = mtbStatusOut;
                if (other.Equals(selectedtbx))
                {
                    return;
                }
                other.Focus();
                other.SelectionStart = SelPos;
            }
            // prevent digits other than 0 and 1
            if ((int)e.KeyCode > 97 && (int)e.KeyCode <= 105 || (int)e.KeyCode > 49 && (int)e.KeyCode <= 57)
            {
                // KeyCode values 50-57 are D2-D9 and 98-105 are NumPad2-NumPad9, so 0 and 1 are
                // the only digit keys that reach the box.
                e.SuppressKeyPress = true;
            }
        }
        /// <summary>
        /// Renders a mask/value pair as 64 characters with the leftmost character as bit 63. A set
        /// value bit gives 1 even when its mask bit is clear; otherwise a set mask bit gives 0;
        /// otherwise the character is -. Example: MaskLo=3 and ValueLo=1, with all else 0, give 62
        /// dashes followed by "01". The dash equals the boxes' PromptChar.
        /// </summary>
        private string getSpecialString(uint MaskHi, uint MaskLo, uint ValueHi, uint ValueLo)
        {
            ulong mask = ((ulong)MaskHi << 32) | MaskLo;
            ulong val = ((ulong)ValueHi << 32) | ValueLo;
            var builderString = "".PadLeft(64, '-');
            int loopTo = builderString.Length - 1;
            for (int i = 0; i <= loopTo; i++)
            {
                if ((val & Convert.ToUInt64(Math.Pow(2, i))) != 0)
                {
                    builderString = builderString.Remove(Convert.ToInt32(63 - i), 1).Insert(Convert.ToInt32(63 - i), "1");
                }
                else if ((mask & Convert.ToUInt64(Math.Pow(2, i))) != 0)
                {
                    builderString = builderString.Remove(Convert.ToInt32(63 - i), 1).Insert(Convert.ToInt32(63 - i), "0");
                }
            }
            return builderString;
        }
        /// <summary>
        /// Inverse of getSpecialString: the rightmost character is bit 0. A 1 sets both the mask
        /// and value bits, a 0 sets only the mask bit, and anything else, such as -, leaves both
        /// clear. Example: "--01" gives mask 3 and value 1.
        /// </summary>
        private void getValues(string BinaryValue, ref uint MaskHi, ref uint MaskLo, ref uint ValueHi, ref uint ValueLo)
        {
            char chr = '\0';
            ulong mask = 0;
            ulong val = 0;
            BinaryValue = BinaryValue.Replace(" ", "");
            for (int i = 0, loopTo = BinaryValue.Length - 1; i <= loopTo; i++)
            {
                chr = BinaryValue[BinaryValue.Length - 1 - i];
                if (chr == '1')
                {
                    mask += Convert.ToUInt64(Math.Pow(2, i));
                    val += Convert.ToUInt64(Math.Pow(2, i));
                }
                else if (chr == '0')
                {
                    mask += Convert.ToUInt64(Math.Pow(2, i));
                }
            }
            MaskHi = (uint)(mask >> 32);
            MaskLo = (uint)(mask & 0xFFFFFFFFL);
            ValueHi = (uint)(val >> 32);
            ValueLo = (uint)(val & 0xFFFFFFFFL);
        }
        private void assertAMVS(object sender, EventArgs e)
        {
            if (!bLoaded)
                return;
            if (!string.IsNullOrEmpty(newText))
            {
                string newInsert = newText;
                // newText is cleared before the assignment because setting Text raises TextChanged
                // again and re-enters this method; the nested call then only reparses.
                newText = "";
                ActiveControl.Text = newInsert;
            }
            // Every change reparses both boxes in full, so CurrentData always mirrors the current
            // text; Addr is left untouched.
            CurrentData.ValueHi = 0;
            CurrentData.MaskHi = 0;
            CurrentData.ValueLo = 0;
            CurrentData.MaskLo = 0;
            CurrentData.MaskStatus = 0;
            CurrentData.ValueStatus = 0;
            CurrentData.MaskHiStatus = 0;
            CurrentData.ValueHiStatus = 0;
            getValues(mtbStatusIn.Text, ref CurrentData.MaskHi, ref CurrentData.MaskLo, ref CurrentData.ValueHi, ref CurrentData.ValueLo);
            getValues(mtbStatusOut.Text, ref CurrentData.MaskHiStatus, ref CurrentData.MaskStatus, ref CurrentData.ValueHiStatus, ref CurrentData.ValueStatus);
        }
        private void cbAddr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bLoaded)
                return;
            if (cbAddr.SelectedIndex > -1)
            {
                // Addr follows the selection at once, and bitDefs is reloaded using the item's
                // first space-delimited word in upper case.
                CurrentData.Addr = getAddrNumber(Convert.ToString(cbAddr.SelectedItem));
                // reload bitdefs for the selected source
                bitDefs = localPat.getBitDefs(cbAddr.Text.Split(' ')[0].ToUpper());
            }
        }
        #endregion
    }
}
