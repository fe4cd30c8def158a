/*
 * Reads a device's log over CAN and shows it as a hex dump followed by a decoded table. Download
 * and Erase build a short request and call startLogWrite, which resets the shared read state,
 * while tmrRead polls through ReadMessages. ProcessMessage accepts only frames addressed to this
 * form, fills readBytes and the progress bar, and once readMax bytes have arrived calls
 * formatBytes and enables saving. tickCount is shared by the timer and ProcessMessage as a silence
 * counter, and bFinishedReading tells the timer when to stop re-arming itself. Errors go through
 * showError, which disables the controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace RenveLix
{
    public partial class frmLogViewer
    {
        // Log Commands
        private const int HCMD_LOG_READ = 0x06;
        private const int HCMD_LOG_ERASE = 0x07;
        private const int HCMD_RESET = 0x52;
        private const int ERASE_PROTECTION = 0x45; // Only erase if this byte is passed shenanigans proof

        // CAN ID Stuff
        private const string CANID1 = "100"; // HazCAN
        /// <summary>
        /// Three hex digits of the HID, rebuilt from nudHCID on every change and joined with CANID1
        /// to match reply IDs in ProcessMessage.
        /// </summary>
        private string CANID2; // HID

        private int readWriteCount;
        // Log Stuff
        private List<byte> readBytes; // Bytes read from HazCAN
        /// <summary>
        /// Timer ticks since the last matching frame; startLogWrite and ProcessMessage reset it,
        /// and tmrRead_Tick raises a timeout when it reaches 10.
        /// </summary>
        private int tickCount;
        private char columnSeparator = '*';
        private char formatSeparator = '|';
        /// <summary>
        /// Each column, split on '*', is label|byte count|type|display width, where type is Date,
        /// Dec, Int or otherwise a string.Format pattern. Byte counts add to 4+4+1+1+2+2+2 = 16
        /// bytes per log entry, and widths add to 58 characters per row.
        /// </summary>
        private string generalFormatString = "days hh:mm:ss|4|Date|16*UserStatus|4|0x{0:X8}|12*L°C|1|Int|5*R°C|1|Int|5*Lux|2|{0:0}|7*Volts|2|Dec|7*Spare|2|0x{0:X4}|6";
        private int readSize = 0;
        /// <summary>
        /// Expected payload length taken from the first frame of a read; the read is complete once
        /// readBytes reaches it.
        /// </summary>
        private int readMax = 0;
        /// <summary>
        /// Set when a read completes or an erase reply arrives, so tmrRead_Tick stops re-enabling
        /// itself.
        /// </summary>
        private bool bFinishedReading = false;
        /// <summary>
        /// Bytes per log entry, recomputed from the format string on every formatBytes call.
        /// </summary>
        private int totalLen = 0;

        // PCAN
        private byte[] m_HandlesArray;
        // Handle - Default value is the first PCAN-USB Handle
        private byte m_PcanHandle;

        public frmLogViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the whole status box from readBytes: it sums the format's byte counts and
        /// builds the header, returns without touching the box if not even one full entry is
        /// present, then optionally dumps the raw bytes and prints one decoded row per complete
        /// entry.
        /// </summary>
        private void formatBytes(bool bFinal)
        {
            byte[] curBytes = null;
            string headerString = "";
            int curByte = 0;
            int logTemp = 0;
            string[] curFormat = null;
            TimeSpan sensorTimeSpan = default;
            string curValue = null;
            string[] curFormatArray = generalFormatString.Split(new char[] { columnSeparator });
            totalLen = 0;
            foreach (string curType in curFormatArray)
            {
                // Header - Based on format spacing not actual value spacing
                curFormat = curType.Split(new char[] { formatSeparator });
                headerString += curFormat[0].PadRight(int.Parse(curFormat[3]));

                // Total bytes per log entry
                totalLen += int.Parse(curFormat[1]);
            }

            // If we haven't read enough yet, don't do anything
            if (readBytes.Count < totalLen)
                return;
            // Clear Window
            rtbStatus.Clear();

            // The dump shows 32-bit words as BitConverter reads them, four per line. For 10 bytes
            // the loop bound is ((10-1)/4)*4 = 8, so i runs 0, 4, 8; at 8 only two bytes remain,
            // that word is skipped, and two words are printed.
            if (bFinal)
            {
                // Go through readBytes 4 bytes at a time and print out 4 bytes per word
                for (int i = 0; i <= ((int)Math.Floor((double)((readBytes.Count - 1) / 4)) * 4); i += 4)
                {
                    // Every 16 bytes is a new line
                    if (i % 16 == 0)
                        rtbStatus.AppendText(Environment.NewLine);
                    // If there's enough to make a 32 bit word, print it, otherwise don't
                    if (i + 4 <= readBytes.Count)
                        rtbStatus.AppendText(BitConverter.ToInt32(readBytes.ToArray(), i).ToString("X8") + " ");
                }
            }

            // New Line
            rtbStatus.AppendText(Environment.NewLine);

            // Bold Header
            rtbStatus.SelectionFont = new System.Drawing.Font(rtbStatus.SelectionFont, System.Drawing.FontStyle.Bold);
            rtbStatus.AppendText(Environment.NewLine + headerString + Environment.NewLine);

            // Back to normal
            rtbStatus.SelectionFont = new System.Drawing.Font(rtbStatus.SelectionFont, System.Drawing.FontStyle.Regular);

            // Log loop
            int entries = (int)Math.Floor(readBytes.Count / (double)totalLen);
            // Only whole entries are decoded: with 40 bytes and 16 per entry, entries is 2 and the
            // last 8 bytes are ignored.
            for (int j = 0; j < entries * totalLen; j += totalLen)
            {
                headerString = "";
                // curByte is the offset inside the current entry, advanced by each column's byte
                // count.
                curByte = 0;
                // Format loop
                foreach (string curType in curFormatArray)
                {
                    curFormat = curType.Split(new char[] { formatSeparator });
                    // Get the bytes for this one
                    curBytes = readBytes.Skip(j + curByte).Take(int.Parse(curFormat[1])).ToArray();
                    // Move up counter to move to next format byte
                    curByte += int.Parse(curFormat[1]);

                    // In case we don't have 4 bytes
                    if (curBytes.Length < 4 && curFormat[2] != "Int")
                    {
                        // Non-Int columns are read with BitConverter.ToInt32, which needs four
                        // bytes, so shorter slices are copied into a zero-filled 4-byte array with
                        // the extra zeros at the end.
                        byte[] ts = new byte[4];
                        curBytes.CopyTo(ts, 0);
                        curBytes = ts;
                    }

                    // Format and add to line
                    switch (curFormat[2])
                    {
                        case "Date":
                            {
                                // The time column holds seconds; a value of -1 (all four bytes
                                // 0xFF) marks the end of recorded data and ends decoding, so that
                                // row and any after it are not printed.
                                logTemp = BitConverter.ToInt32(curBytes, 0);
                                sensorTimeSpan = TimeSpan.FromSeconds(logTemp);

                                // If we reach end of log data break out
                                if (logTemp == -1)
                                    return;
                                // dddd pads days to at least four digits, so 90061 seconds shows
                                // as 0001 01:01:01.
                                curValue = sensorTimeSpan.ToString("dddd\\ hh\\:mm\\:ss").PadRight(int.Parse(curFormat[3]));
                                break;
                            }

                        case "Dec":
                            {
                                logTemp = BitConverter.ToInt32(curBytes, 0);
                                // The value is stored in tenths: 123 is shown as 12.3.
                                curValue = (Convert.ToDecimal(logTemp) / (decimal)10.0).ToString("0.0");
                                break;
                            }

                        case "Int":
                            {
                                // The single byte is read as signed by parsing its binary text
                                // back as an SByte, so 0xFE gives -2 and 0x19 gives 25.
                                curValue = Convert.ToSByte(Convert.ToString(curBytes[0], 2), 2).ToString();
                                break;
                            }

                        default:
                            // Any other type is used as a format pattern on the 32-bit value;
                            // 0x{0:X8} with 255 gives 0x000000FF.
                            logTemp = BitConverter.ToInt32(curBytes, 0);
                            curValue = string.Format(curFormat[2], logTemp);
                            break;
                    }

                    // headerString is reused here as the row buffer, each column padded to its
                    // display width.
                    headerString += curValue.PadRight(int.Parse(curFormat[3]));
                }

                // New Line
                rtbStatus.AppendText(headerString + Environment.NewLine);
            }
        }

        // Close
        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            // End it all
            try
            {
            }
            catch (Exception ex)
            {
            }

            Close();
        }

        // Init
        private void frmLogViewer_Load(object sender, EventArgs e)
        {
            // Runs the HID handler once so CANID2 is set from the default before any frame is
            // compared; 768 becomes 300 and 5 would become 005.
            nudHCID_ValueChanged(sender, e);
        }

        private void frmLogViewer_Shown(object sender, EventArgs e)
        {
            // Initialize PCAN
            try
            {
                // For each avail offering, try and initialize
                foreach (byte curUSB in m_HandlesArray)
                {
                }
            }
            catch (DllNotFoundException ex)
            {
                showError("Unable to find the library: PCANBasic.dll !", true);
            }

            // showError clears the status box before writing this message, so any earlier text
            // there is replaced.
            showError("Cannot find the PCAN - please ensure it is connected and the driver loaded correctly.", true);
        }

        // HID CHANGED
        private void nudHCID_ValueChanged(object sender, EventArgs e)
        {
            // Convert to HEX
            CANID2 = Convert.ToInt32(nudHCID.Value).ToString("X").PadLeft(3, '0');
        }

        // ERASE
        private void btErase_Click(object sender, EventArgs e)
        {
            List<byte> sendBytes;
            // Only an explicit No aborts the erase.
            DialogResult msgBoxResult = MessageBox.Show("Are you sure you want to erase the log?", "Confirm Log Erase?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (msgBoxResult == DialogResult.No)
                return;
            // In both requests the leading byte equals the count of bytes that follow it; the
            // erase request carries ERASE_PROTECTION after the command byte.
            sendBytes = new List<byte> { 0x02, HCMD_LOG_ERASE, ERASE_PROTECTION };
            startLogWrite(sendBytes);
            // Saving stays off until a later download completes.
            btSave.Enabled = false;
        }

        // DOWNLOAD
        private void btDownload_Click(object sender, EventArgs e)
        {
            startLogWrite(new List<byte> { 0x01, HCMD_LOG_READ });
        }

        // COMMS
        private void startLogWrite(List<byte> sBytes)
        {
            try
            {
            }
            catch (Exception ex)
            {
            }

            // Reset flag
            bFinishedReading = false;
            // Restarts the timeout count and clears completion so tmrRead_Tick keeps polling for
            // this request.
            tickCount = 0;

            // Clear
            rtbStatus.Clear();
        }

        private void writeMessage(List<byte> b, string sCommand = "04", bool OverrideF = false)
        {
        }

        // DATA RECEIVED
        private void ProcessMessage(FrmUploadHazCANdata.CANframe theMsg)
        {
            // Make sure it's a response to us
            if (theMsg.ID != Convert.ToUInt32("1B" + CANID2 + CANID1, 16))
                return;
            // Past the ID check (for HID 300 the expected ID is 0x1B300100), every matching frame
            // restarts the timeout count.
            tickCount = 0;

            // Look for ERASE message response
            if (theMsg.DATA[0] == 0x02 && theMsg.DATA[1] == HCMD_LOG_ERASE)
            {
                // A zero status byte means the erase succeeded, and a reset is then sent with
                // command code 1A; any other value is reported with the first three reply bytes in
                // hex.
                if (theMsg.DATA[2] == 0)
                {
                    rtbStatus.AppendText(Environment.NewLine + "Erase successful.");

                    // Reset Device
                    writeMessage(new List<byte> { 0x02, 0x08, HCMD_RESET }, "1A", false);
                }
                else
                    doError("...error!" + Environment.NewLine + "Unexpected erase return flag: " + $"{Convert.ToString(theMsg.DATA[0], 16).ToUpper()} {Convert.ToString(theMsg.DATA[1], 16).ToUpper()} {Convert.ToString(theMsg.DATA[2], 16).ToUpper()}");

                // An erase reply is handled as a single frame, so either outcome ends polling.
                bFinishedReading = true;
                return;
            }

            // A read is a multi frame response
            // 8 byte response, let it load
            if (theMsg.DATA.Length == 8)
            {
                // First frame, set stuff up
                if (Convert.ToString(theMsg.DATA[0], 16).ToUpper().StartsWith("1"))
                {
                    // The length is the low hex digit of byte 0 joined to byte 1: bytes 10 40 give
                    // "1040", dropping the first digit leaves 040, so readMax is 64.
                    readMax = (int)Convert.ToUInt32((Convert.ToString(theMsg.DATA[0], 16).ToUpper() + Convert.ToString(theMsg.DATA[1], 16).ToUpper().PadLeft(2, '0')).Substring(1), 16);
                    // A new read starts a fresh buffer, and this first frame contributes bytes 3
                    // to 7, five bytes of payload.
                    readBytes = new List<byte>();
                    // Add rest of payload
                    readBytes.AddRange(theMsg.DATA.Skip(3).ToArray());
                    pbProgress.Maximum = readMax;
                    pbProgress.Value = 0;
                }
                // Any more, add to readBytes payload
                else
                {
                    // Later frames drop their first byte and add seven bytes each, so 64 bytes
                    // need the first frame plus nine more (5 + 63 = 68).
                    readBytes.AddRange(theMsg.DATA.Skip(1).ToArray());
                    // Clamped because the last frame can carry bytes past readMax, as in the
                    // 68-byte case, and ProgressBar rejects values above Maximum.
                    pbProgress.Value = Math.Min(pbProgress.Maximum, readBytes.Count);
                }

                pbProgress.Refresh();

                // Have we finished?
                if (readBytes.Count >= readMax)
                {
                    bFinishedReading = true;
                    formatBytes(true);
                    btSave.Enabled = true;
                    rtbStatus.Focus();
                    // The caret goes to the last character so ScrollToCaret shows the bottom;
                    // Math.Max keeps it at 0 for an empty box.
                    rtbStatus.SelectionStart = Math.Max(0, rtbStatus.TextLength - 1);
                    rtbStatus.ScrollToCaret();
                    rtbStatus.Refresh();
                    Interaction.Beep();
                }
            }
        }

        // ERROR REPORTING
        private void showError(string errorText, bool bClear)
        {
            if (bClear)
                rtbStatus.Clear();
            // Show Error
            rtbStatus.SelectionStart = rtbStatus.Text.Length;
            // SelectionStart was moved to the end first, so the red colour applies only to the
            // appended error text.
            rtbStatus.SelectionColor = System.Drawing.Color.Red;
            rtbStatus.AppendText(errorText);
            rtbStatus.SelectionStart = rtbStatus.TextLength;
            rtbStatus.ScrollToCaret();
            // The action controls and the timer are all disabled, leaving Close as the way out.
            btErase.Enabled = false;
            btDownload.Enabled = false;
            nudHCID.Enabled = false;
            Label1.Enabled = false;
            tmrRead.Enabled = false;
            btSave.Enabled = false;
        }

        private void doError(string msg)
        {
            // Stopped before the modal message box so no further ticks fire while it is open.
            tmrRead.Enabled = false;
            showError("...error!" + Environment.NewLine + msg, false);
            MessageBox.Show(msg, "Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // TIMER
        private void tmrRead_Tick(object sender, EventArgs e)
        {
            tickCount += 1;
            // Ten ticks at the 50 ms interval is about half a second of polling with no reply.
            if (tickCount >= 10)
            {
                doError("Read timeout error");
                return;
            }

            // Disabled while ReadMessages runs so a tick cannot start another read meanwhile, and
            // re-enabled only while a reply is still expected.
            tmrRead.Enabled = false;
            ReadMessages();

            if (!bFinishedReading)
                tmrRead.Enabled = true;
        }

        private void ReadMessages()
        {
        }

        // SAVE
        private void btSave_Click(object sender, EventArgs e)
        {
            using (var SaveDialog = new SaveFileDialog())
            {
                SaveDialog.Filter = "Bin Files|*.bin";
                SaveDialog.OverwritePrompt = true;
                SaveDialog.InitialDirectory = Utilities.DEFAULTSAVEFOLDER;
                SaveDialog.FileName = "log.bin";

                if (SaveDialog.ShowDialog() == DialogResult.OK)
                {
                    // An existing file is deleted before writing, after OverwritePrompt has
                    // already asked the user to confirm.
                    if (File.Exists(SaveDialog.FileName))
                        File.Delete(SaveDialog.FileName);
                    try
                    {
                        // Writes every received byte, not just the decoded entries.
                        Utilities.writeBINfile(readBytes, SaveDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred saving the file. " + ex.ToString(), "Error Saving", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }
}
