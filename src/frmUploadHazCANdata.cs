/*
 * Drives a Windows Forms dialog with three modes over a shared USB-to-CAN link: pushing uploaded
 * data blocks (plus matching local firmware) to devices, pulling stored data back from checked
 * devices, and live-reading a matrix display's sensors for calibration. Load picks the mode from
 * uploadByteList and bPullRequest, Shown subscribes to the USB events, and RefreshItems broadcasts
 * discovery so replies fill identData. Incoming frames arrive on the USB event thread in
 * ProcessMessage, which advances the iSequence state machine; tmrTimeout handles each step that
 * gets no reply. Upload data leaves in 512-byte blocks paced by WriteNormalFrame, with further
 * frames sent from DataSendSuccess callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using static Telerik.Windows.Diagrams.Core.CommonExtensions;

namespace RenveLix
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class FrmUploadHazCANdata : Form
    {
        /// <summary>
        /// Status strings shown in the identify list; Complete and Rejected are compared against
        /// IdentifyData.Status to colour rows and to decide whether a pull needs a retry.
        /// </summary>
        private sealed class READBACK_MESSAGES
        {
            /// <summary>
            /// Private constructor so the class is only a holder for the static strings.
            /// </summary>
            private READBACK_MESSAGES()
                : base()
            {
            }

            public static readonly string Normal = "Normal operation";
            public static readonly string Downloading = "Download in progress";
            public static readonly string Complete = "Download complete";
            public static readonly string Rejected = "Download rejected";
        }

        /// <summary>
        /// True while a 512-byte data block is streaming; SharedUSB_DataSendSuccess only sends the
        /// next frame while this is set, and WriteNextFrame clears it at a block boundary or at the
        /// end of the buffer.
        /// </summary>
        private bool bPacketInProgress;
        /// <summary>
        /// Byte offset of the next upload byte in thisUpdate.BufferArray; during a pull it instead
        /// holds the last consecutive-frame header byte received, or -1 right after a first frame.
        /// </summary>
        private int iPosition;
        /// <summary>
        /// Four-bit rolling counter placed in the low nibble of each consecutive upload frame
        /// header; DoFirstFrame resets it to zero at the start of every block.
        /// </summary>
        private byte iFrameSequence;
        /// <summary>
        /// Guards iPosition between the USB callback thread and the UI thread; closing it on cancel
        /// makes WriteNextFrame stop, and DoFirstFrame builds a new one when it finds it closed.
        /// </summary>
        private Mutex PositionUpdateMut = new();
        /// <summary>
        /// States of the request/reply sequence; the current value decides how ProcessMessage
        /// treats a device reply and what TmrTimeout_Tick does when no reply arrives.
        /// </summary>
        public enum SEQ_UPDATE
        {
            IDLE,
            ACK_Ident,
            ACK_Readback,
            ACK_Reset = 5,
            ACK_ResetTimedOut,
            ACK_HCMD_UpdateBegin = 10,
            ACK_HCMD_UpdateLoad,
            ACK_HCMD_UpdateSize,
            ACK_HCMD_UpdateKey,
            ACK_HCMD_UpdatePass,
            ACK_HCMD_UpdateData,
            ACK_PacketComplete,
            ACK_HCMD_UpdateEnd,
            ACK_Ident_Responded = 50
        }

        internal enum HCD_TYPES
        {
            HCD_TYPE_APP = 3,
            HCD_TYPE_CFG = 4,
            HCD_TYPE_WAV = 5,
            HCD_TYPE_BOOT = 7,
            HCD_TYPE_LOG = 8
        }

        /// <summary>
        /// Named arguments for TimeoutTimer so calls read as TimeoutTimer(START, ms) or
        /// TimeoutTimer(STOP).
        /// </summary>
        private const bool START = true;
        private const bool STOP = false;
        public string MessageType = "";
        /// <summary>
        /// Raw upload blocks handed in by the caller; null means the form opens without push mode
        /// (pull or calibration only).
        /// </summary>
        public List<byte[]> uploadByteList;
        /// <summary>
        /// Rows bound to rlvUpdate; several methods replace this list with a new BindingList and
        /// rebind it, so always reach it through the field rather than keeping a reference.
        /// </summary>
        private BindingList<DeviceUploadData> uploadList = new();
        public patternParse patternRef;
        /// <summary>
        /// Password hash applied to each item as it starts uploading; zero means no password is
        /// sent, which TmrTimeout_Tick also uses to carry on when the device never answers the
        /// password step.
        /// </summary>
        public uint shortPW = 0;
        internal shared_winusb sharedUSB;
        internal uc_frmMain_usb_Interface usbInterface;
        internal bool bPullRequest = false;
        internal bool bAutoUpload = false;
        private List<byte> pullingByteData;
        /// <summary>
        /// One entry per device that finished a pull, filled in the order devices complete; the
        /// caller reads it after the dialog closes with OK.
        /// </summary>
        internal List<List<byte>> pulledByteData;
        /// <summary>
        /// Total byte count announced in the first frame of a pull; the pull ends when
        /// pullingByteData reaches at least this many bytes.
        /// </summary>
        private uint PullByteDataSize;
        /// <summary>
        /// Password hash the user chose to reuse for the remaining items; it replaces
        /// thisUpdate.ShortPW when the key step is acknowledged and is cleared by UpdateCleanup and
        /// each new prompt.
        /// </summary>
        private uint tempPW = 0u;
        /// <summary>
        /// False after the first password prompt, so the next prompt shows the incorrect-password
        /// label.
        /// </summary>
        private bool bPasswordFirstAttempt;
        /// <summary>
        /// Set once an update-begin has timed out on both addresses and discovery was run again; a
        /// second timeout while it is set gives up on the device.
        /// </summary>
        private bool UpdateBeginFailedRetryNeeded = false;
        /// <summary>
        /// Set when a boot firmware upload to a device whose HID&gt;&gt;4 is 0x50 finishes; the
        /// end-step timeout then resets the USB interface before continuing.
        /// </summary>
        private bool ResetUSBNeeded = false;
        /// <summary>
        /// Delegate types used only to marshal calls back onto the UI thread through Invoke from
        /// USB callbacks.
        /// </summary>
        public delegate void TimeoutTimerDelegate(bool startTimer, int timeout);
        public delegate void progressDelegate(string str, bool? bChecked);
        public delegate void refreshItemsDelegate();
        public delegate void updateCleanupDelegate(bool bRefresh);
        public delegate void updateProgressbarDelegate(int pc);
        public delegate void setCalibrationEnabledelegate(bool Enabled, bool CalibrationMatrix);
        public delegate void updateCalibrationLabelsDelegate(byte[] responseData);
        public delegate void setClipboardDelegate(string s);
        public delegate void startAddNewIdentifyData(CANframe identifyFrame);
        public delegate void startRefreshUpdateList();
        public delegate void startAddNewLegacyIdentifyData(CANframe identifyFrame);
        public delegate void startPromptForPassword();
        /// <summary>
        /// Command bytes sent as the second payload byte after a length byte; the HACK values are
        /// the second byte of a device reply, with HACK_UpdateERR checked at each step to abort.
        /// </summary>
        private const int HCMD_CalibrationMode = 0x35;
        private const int HCMD_CalibrationPoll = 0x32;
        private const int HCMD_UpdateIdent = 0xB0;
        private const int HCMD_UpdateBegin = 0xB1;
        private const int HCMD_UpdateLoad = 0xB2;
        private const int HCMD_UpdateSize = 0xB3;
        private const int HCMD_UpdateKey = 0xB4;
        private const int HCMD_UpdateData = 0xB5;
        private const int HCMD_UpdateEnd = 0xB6;
        private const int HCMD_UpdatePass = 0xB7;
        private const int HCMD_Readback = 0xBC;
        private const int HACK_UpdateOK = 0xBE;
        private const int HACK_UpdateERR = 0xBF;
        /// <summary>
        /// Progress text for a finished item; it is compared by value to colour rows green, to keep
        /// the alternate-target text from overwriting it and to decide auto-close.
        /// </summary>
        private const string UPLOAD_COMPLETE = "Upload Complete.";
        /// <summary>
        /// The btUpdate caption doubles as state: BtUpdate_Click branches on it, and PerformUpdate
        /// keeps going only while it reads CANCEL_BUTTON_TEXT.
        /// </summary>
        private const string UPLOAD_BUTTON_TEXT = "&Update Selected";
        private const string CLOSE_BUTTON_TEXT = "&Close";
        private const string CANCEL_BUTTON_TEXT = "&Cancel";
        private const string PULL_BUTTON_TEXT = "&Pull Checked Devices";
        /// <summary>
        /// Index in uploadList of the item being uploaded; UpdateProgress ignores calls while it is
        /// negative.
        /// </summary>
        private int iUploadIndex = -1;
        /// <summary>
        /// The item being uploaded; its buffer, target and password feed every step of the
        /// sequence.
        /// </summary>
        private DeviceUploadData thisUpdate = default;
        private SEQ_UPDATE iSequence = SEQ_UPDATE.IDLE;
        /// <summary>
        /// One CAN frame as carried over USB; DATA is always an eight-byte array and DLC says how
        /// many of those bytes are valid.
        /// </summary>
        public class CANframe
        {
            public CANframe()
            {
            }

            /// <summary>
            /// Buffer layout: bytes 0 to 3 are the identifier with the most significant byte first
            /// (reversed before BitConverter on a little-endian host), byte 4 is the length, capped
            /// at 8, and payload starts at byte 5.
            /// </summary>
            public CANframe(byte[] Bytes)
            {
                ID = BitConverter.ToUInt32(Bytes.Take(4).Reverse().ToArray(), 0);
                DLC = Bytes[4];
                if (DLC > 8)
                    DLC = 8;
                for (int i = 0; i < DLC; i++)
                    DATA[i] = Bytes[i + 5];
            }

            public uint ID;
            public byte DLC;
            public byte[] DATA = new byte[8];
        }

        /// <summary>
        /// Measures the gap since the last frame so WriteNormalFrame can space frames out.
        /// </summary>
        internal System.Diagnostics.Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Minimum gap in stopwatch ticks, eight times 150 microseconds; with a 10,000,000 Hz
        /// stopwatch this is 8 * 150 * 10,000,000 / 1,000,000 = 12,000 ticks, that is 1.2 ms.
        /// </summary>
        private readonly long ticksPerFrame = (long)(8L * 150L * System.Diagnostics.Stopwatch.Frequency / 1000000L);
        /// <summary>
        /// Ensures the automatic upload fires at most once; AssignTarget also sets it so that a
        /// manual target choice stops any later automatic start.
        /// </summary>
        private bool bAutoUploadStarted = false;
        /// <summary>
        /// Set when an 0xE10 or 0xE30 device answers the identify request; while set,
        /// ProcessMessage rewrites that device's reply identifiers so they match the working
        /// address.
        /// </summary>
        private bool ancientAxiosFound = false;
        private bool ancientVantageFound = false;
        /// <summary>
        /// Set when an upload tagged with an AncientDeviceID finishes; a later discovery reply then
        /// assigns the new address to the pending items of that device family.
        /// </summary>
        private bool ancientDeviceSuccessfullyUpdated = false;

        /// <summary>
        /// Maps the 0xE10 and 0xE30 HIDs to the HIDs the code uses to look for matching uploads;
        /// IdentifyAncientDevice compares the mapped value shifted right by four with each upload's
        /// HID.
        /// </summary>
        private readonly Dictionary<ushort, ushort> ancientDeviceHIDMapping = new()
        {
            [0xE10] = 0x44F,
            [0xE30] = 0x32F
        };

        public FrmUploadHazCANdata()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One row of the identify list, built from a discovery or identify reply frame; Address is
        /// the key used to match devices against upload targets.
        /// </summary>
        private class IdentifyData : INotifyPropertyChanged
        {
            public string Description { get; set; }
            public ushort HID { get; set; }
            public uint UID { get; set; }
            /// <summary>
            /// Formats as three hex digits, colon, six hex digits; HID 0x123 and UID 0x456 give
            /// "123:000456", the same form DeviceUploadData.Target produces.
            /// </summary>
            public string Address => HID.ToString("X3") + ":" + UID.ToString("X6");
            public ushort Firm { get; set; }
            public ushort Boot { get; set; }
            public byte HardwareVersion { get; set; }
            public string Status { get; set; }
            public byte StatusVal { get; set; }
            public byte Compat { get; set; }

            /// <summary>
            /// Constant captions that become the Identify and Reset button columns in rlvIdentify.
            /// </summary>
            public string Identify => "Identify";
            public string Reset => "Reset";

            public IdentifyData()
            {
            }

            /// <summary>
            /// Two frame layouts: with eight data bytes the UID is the low 24 bits of the
            /// identifier and the HID the low 12 bits of data bytes 6 to 7; otherwise both come
            /// from the identifier, so ID 0x1F123456 with DLC 4 gives HID 0x123 and UID 0x456.
            /// </summary>
            public IdentifyData(CANframe msg)
            {
                if (msg.DLC == 8)
                {
                    UID = msg.ID & 0xFFFFFFu;
                    HID = (ushort)(BitConverter.ToUInt16(msg.DATA, 6) & 0x0FFF);
                }
                else
                {
                    HID = (ushort)((msg.ID >> 12) & 0x0FFFu);
                    UID = msg.ID & 0x0FFFu;
                }

                // Firmware and boot versions are little-endian words in data bytes 0-1 and 2-3;
                // DATA always has eight bytes, so the length tests below always read the byte.
                Firm = BitConverter.ToUInt16(msg.DATA, 0);
                Boot = BitConverter.ToUInt16(msg.DATA, 2);
                // Hardware version is the upper nibble of data byte 7; it must be set before
                // GetDiscoName runs, since the name lookup uses it.
                HardwareVersion = (byte)((msg.DATA.Length > 7 ? msg.DATA[7] : 0) >> 4);
                StatusVal = (byte)(msg.DATA.Length > 4 ? msg.DATA[4] : 0);
                Compat = (byte)(msg.DATA.Length > 5 ? msg.DATA[5] : 0);

                Description = GetDiscoName(HID);
                // Status codes missing from discoStatus fall back to the valid data bytes shown as
                // hex.
                try
                {
                    Status = discoStatus[StatusVal];
                }
                catch
                {
                    Status = BitConverter.ToString(msg.DATA, 0, msg.DLC);
                }

                // Frames whose identifier starts with 0x14 always show the raw data bytes instead
                // of a decoded status.
                if ((msg.ID >> 24) == 0x14)
                {
                    Status = BitConverter.ToString(msg.DATA, 0, msg.DLC);
                }
            }

            /// <summary>
            /// Matches on HID&gt;&gt;4 against frmMain.AllDevices and then on hardware version;
            /// when nothing matches there, the discoName table is tried, where a missing entry
            /// yields a default tuple with a null name and so "UNKNOWN DEVICE".
            /// </summary>
            private string GetDiscoName(ushort HID)
            {
                var HIDmask = (int)HID >> 4;
                var dInfo = Array.Find(frmMain.AllDevices, d => (d.hcid >> 4) == HIDmask);
                var dName = dInfo?.DiscoNames.FirstOrDefault(h => h.HardwareVersion == HardwareVersion);
                if (dName is not null)
                    return dName.Value.Trim();
                else
                    return discoName.Where(d => d.Item2 == HardwareVersion && d.Item1 == HIDmask).FirstOrDefault().Item3 ?? "UNKNOWN DEVICE";
            }

            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Treats two upload rows as the same when target address, version, data type and boot flag
        /// all match; CheckLocalFirmwares uses it with Distinct, which keeps the first occurrence.
        /// </summary>
        private class UploadBytesDistinctItemComparer : IEqualityComparer<DeviceUploadData>
        {
            public bool Equals(DeviceUploadData x, DeviceUploadData y)
            {
                return (x.Target == y.Target) & (x.Version == y.Version) & (x.HCDType == y.HCDType) & (x.IsBootFirmware == y.IsBootFirmware);
            }

            public int GetHashCode(DeviceUploadData obj)
            {
                return obj.Target.GetHashCode() ^ obj.Version.GetHashCode() ^ obj.HCDType.GetHashCode() ^ obj.IsBootFirmware.GetHashCode();
            }
        }

        /// <summary>
        /// One uploadable block plus its target; the block's trailing bytes hold the metadata read
        /// by the constructor and by GetBytes.
        /// </summary>
        private class DeviceUploadData
        {
            /// <summary>
            /// Set when more than one online device shares this item's HID, so the Progress column
            /// asks the user to pick a target.
            /// </summary>
            public bool DuplicateDevicesFound = false;

            public ushort Version_HW;

            /// <summary>
            /// An item without a target UID always reads as unchecked, and setting it then has no
            /// effect; any set clears Progress so stale results disappear.
            /// </summary>
            public bool Checked
            {
                get
                {
                    if (TargetUID == 0u)
                        return false;
                    return Prv_checked;
                }

                set
                {
                    if (TargetUID != 0u)
                    {
                        Prv_checked = value;
                    }

                    Progress = "";
                }
            }

            private bool Prv_checked { get; set; } = true;

            public string AncientDeviceID { get; set; } = "";

            /// <summary>
            /// Fields are read at fixed offsets from the end of the buffer; for a 1000-byte block
            /// the description is bytes 944 to 967 and the HID word starts at 968. HIDs above 0xFFF
            /// keep only their low 12 bits, and the initial target HID equals the file HID with no
            /// UID yet.
            /// </summary>
            public DeviceUploadData(ref byte[] buffer, uint Short_Password)
            {
                BufferArray = buffer;
                Description = System.Text.Encoding.ASCII.GetString(buffer, buffer.Length - 56, 24).Trim('\0');
                Version = BitConverter.ToUInt16(buffer, buffer.Length - 24).ToString("X4");
                HID = BitConverter.ToUInt32(buffer, buffer.Length - 32);
                if (HID > 0xFFFu)
                    HID &= 0xFFFu;
                TargetHID = (ushort)HID;
                HCDType = (HCD_TYPES)BitConverter.ToUInt16(buffer, buffer.Length - 18);
                Compat = BitConverter.ToUInt16(buffer, buffer.Length - 20);
                Version_HW = BitConverter.ToUInt16(buffer, buffer.Length - 22);
                // Boot firmware is recognised only by this marker in the description text.
                IsBootFirmware = Description.Contains("BOOTLOADER*");
            }

            public string Description { get; set; }
            public string Version { get; set; }
            public uint HID { get; set; }
            public ushort TargetHID { get; set; }
            public uint TargetUID { get; set; }
            public uint ShortPW { get; set; } = 0;
            public bool IsBootFirmware { get; set; } = false;
            public bool IsLocalFirmwareFile { get; set; } = false;
            public HCD_TYPES HCDType { get; set; } = HCD_TYPES.HCD_TYPE_APP;
            public ushort Compat { get; set; } = 0;

            /// <summary>
            /// Zero parts print as dashes, so an untargeted item reads like "123:------"; other
            /// code tests for "---" to mean no target has been chosen.
            /// </summary>
            public string Target
            {
                get
                {
                    return CheckHex(TargetHID) + ":" + CheckHex(TargetUID, 6);
                }

                // Accepts "HHH:UUU" or "HHH:UUUUUU" as produced by IdentifyData.Address; other
                // lengths or shapes are ignored. Parts that do not parse become 0 and larger
                // values are clamped by GetHex, and a valid set re-checks the item.
                set
                {
                    if (value.Length != 7 && value.Length != 10)
                        return; 

                    var s = value.Split(':');
                    if (s.Length != 2)
                        return; 

                    var tHID = (ushort)GetHex(s[0]);
                    TargetHID = tHID;
                    TargetUID = GetHex(s[1], 0xFFFFFFu);
                    Prv_checked = true;
                    Progress = "";
                }
            }

            public string Progress { get; set; }

            /// <summary>
            /// Parses hex with the current culture; unparseable text returns 0 and values above max
            /// return max, so "FFFF" with the default limit gives 0xFFF.
            /// </summary>
            private uint GetHex(string s, uint max = 0xFFFu)
            {
                if (!uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out uint i))
                    return 0u;
                if (i > max)
                    return max;
                return i;
            }

            private string CheckHex(uint id, int digits = 3)
            {
                if (id == 0u)
                    return new string('-', digits);
                return id.ToString($"X{digits}");
            }

            public byte[] BufferArray { get; set; }

            /// <summary>
            /// Every payload starts with the length byte 5 and the command byte; only the password,
            /// load, size and key commands append a four-byte little-endian value, other commands
            /// send just those two bytes.
            /// </summary>
            public List<byte> GetBytes(byte ByteType)
            {
                List<byte> tempList = new() { 5, ByteType };
                if (ByteType == HCMD_UpdatePass)
                {
                    // A zero password is sent as zero; otherwise the key word is advanced one
                    // linear congruential step modulo 2^32 and XORed with the password hash.
                    uint encoded_pass = 0u;
                    if (ShortPW != 0u)
                    {
                        uint prng = BitConverter.ToUInt32(BufferArray, BufferArray.Length - 4); // prn lets us encrypt our selection number to send
                        prng = (uint)((prng * 1664525L + 1013904223L) & 0xFFFFFFFFL);
                        encoded_pass = ShortPW ^ prng;
                    }

                    tempList.AddRange(BitConverter.GetBytes(encoded_pass));
                }
                else if (ByteType == HCMD_UpdateLoad)
                {
                    // Load address is the word 28 bytes before the end of the buffer.
                    tempList.AddRange(BitConverter.GetBytes(BitConverter.ToUInt32(BufferArray, BufferArray.Length - 28)));
                } 
                else if (ByteType == HCMD_UpdateSize)
                {
                    // Size is the whole buffer length, metadata trailer included.
                    tempList.AddRange(BitConverter.GetBytes(BufferArray.Length));
                }
                else if (ByteType == HCMD_UpdateKey)
                {
                    tempList.AddRange(BitConverter.GetBytes(BitConverter.ToUInt32(BufferArray, BufferArray.Length - 4)));
                }

                return tempList;
            }
        }

        /// <summary>
        /// List cell that shows a clickable button; pressing it records the button caption in the
        /// cells container's Tag, which the list's MouseUp handler reads to learn which button was
        /// hit.
        /// </summary>
        public class DetailListViewButtonElement : DetailListViewDataCellElement
        {
            public DetailListViewButtonElement(DetailListViewVisualItem owner, ListViewDetailColumn column, string buttonTitle, bool WarningStyle)
                : base(owner, column)
            {
                // Warning style paints the button dark red with white text; rlvUpdate uses it for
                // the target selector.
                if (WarningStyle)
                {
                    bt.ButtonFillElement.BackColor = Color.DarkRed;
                    bt.TextElement.ForeColor = Color.White;
                }

                btText = buttonTitle;
            }

            protected override void CreateChildElements()
            {
                base.CreateChildElements();
                bt = new RadButtonElement();
                bt.MouseDown += Bt_MouseDown;
                Children.Add(bt);
            }

            /// <summary>
            /// Records which button was pressed; the MouseUp handlers of both lists read and then
            /// clear this Tag.
            /// </summary>
            private void Bt_MouseDown(object sender, MouseEventArgs e)
            {
                RowElement.CellsContainer.Context.Tag = btText;
            }

            /// <summary>
            /// Themes the cell like a header cell so the button area matches the header look.
            /// </summary>
            protected override Type ThemeEffectiveType
            {
                get
                {
                    return typeof(DetailListViewHeaderCellElement);
                }
            }

            private RadButtonElement bt;
            private readonly string btText;

            /// <summary>
            /// In rlvUpdate the button appears only while the item has no target and is not waiting
            /// on an older device update; rows bound to other types, such as identify rows, always
            /// show the caption.
            /// </summary>
            public override void Synchronize()
            {
                base.Synchronize();
                if (Row?.DataBoundItem is not null)
                {
                    var uploadItem = Row.DataBoundItem as DeviceUploadData;
                    if (!(uploadItem is null))
                    {
                        if (uploadItem.Target.Contains("---") && uploadItem.AncientDeviceID.Length == 0)
                        {
                            Text = "";
                            bt.Text = btText;
                            bt.Visibility = ElementVisibility.Visible;
                        }
                        else
                        {
                            bt.Visibility = ElementVisibility.Collapsed;
                        }
                    }
                    else
                    {
                        Text = "";
                        bt.Text = btText;
                    }
                }
            }

            /// <summary>
            /// Lets the list reuse this cell only in the column it was made for or in the Target
            /// column; other columns get ordinary cells.
            /// </summary>
            public override bool IsCompatible(ListViewDetailColumn data, object context)
            {
                if ((data.Name != btText) & (data.Name != "Target"))
                {
                    return false;
                }

                return base.IsCompatible(data, context);
            }
        }

        /// <summary>
        /// Caption of the target-select button; RlvUpdate_OnMouseUp compares the recorded Tag with
        /// it.
        /// </summary>
        private readonly string SELECT_VALID_TARGET = "SELECT";

        /// <summary>
        /// For key 0xE10 the mapped value 0x44F gives search value 0x44; the identify request goes
        /// to 0x04100000 | key, here 0x04100E10, only if some upload has HID&gt;&gt;4 equal to 0x44
        /// or HID equal to the key.
        /// </summary>
        private void IdentifyAncientDevice(ushort key)
        {
            ushort searchHID = (ushort)(ancientDeviceHIDMapping[key] >> 4);
            bool anyMatchFirmware = uploadList.Any(uploadItem => uploadItem.HID >> 4 == searchHID || uploadItem.HID == key);
            if (anyMatchFirmware)
            {
                sharedUSB.WriteFrame((uint)(0x04100000 | key), new List<byte> { 1, HCMD_UpdateIdent });
            }
        }

        /// <summary>
        /// Places a firmware row before the first non-boot row with the same target, or after it
        /// when a boot row for the same UID already sits there. With no match the index stays 0, so
        /// the row goes to the front of a non-empty list and is appended to an empty one.
        /// </summary>
        private void InsertLocalFirmwareUpload(DeviceUploadData newFirmware)
        {
            int insertIndex = 0;
            for (int i = 0; i < uploadList.Count; i++)
            {
                if (uploadList[i].TargetHID == newFirmware.TargetHID && uploadList[i].TargetUID == newFirmware.TargetUID && !uploadList[i].IsBootFirmware)
                {
                    insertIndex = i;
                    break;
                }
            }

            if (uploadList.Count == insertIndex)
            {
                uploadList.Add(newFirmware);
            }
            else if (uploadList[insertIndex].TargetUID == newFirmware.TargetUID && uploadList[insertIndex].IsBootFirmware)
            {
                uploadList.Insert(insertIndex + 1, newFirmware);
            }
            else
            {
                uploadList.Insert(insertIndex, newFirmware);
            }
        }

        /// <summary>
        /// Firmware file found in the local firmware folder; its header is located by the marker
        /// text and read at fixed offsets from it.
        /// </summary>
        internal class FirmwareInfo
        {
            /// <summary>
            /// True for the two target values equal to the ancientDeviceHIDMapping values shifted
            /// right by four (0x44F&gt;&gt;4 = 0x44, 0x32F&gt;&gt;4 = 0x32).
            /// </summary>
            internal bool HasHIDThatMightBeAncient => Target == 0x32 | Target == 0x44;
            internal List<byte[]> DataList;
            internal byte[] FileBuffer;
            internal string Name;
            internal ushort Version;
            internal ushort Version_HW;
            internal ushort Target;
            internal bool isBoot;
            internal bool CRCpass;
            internal byte Compat;
            internal HCD_TYPES HCDType;
            internal FirmwareInfo(string URI)
            {
                // An empty file returns with CRCpass false and DataList null; the Load loop checks
                // the buffer length before using either.
                FileBuffer = File.ReadAllBytes(URI);
                var fileList = FileBuffer.ToList();
                if (fileList.Count == 0)
                    return;
                DataList = Utilities.GetSeparateUploadParts(fileList.ToArray());
                var bufferArrayWithoutCRC = fileList.GetRange(0, fileList.Count - 4).ToArray();
                // The last four bytes hold a little-endian CRC-32 of everything before them,
                // computed with polynomial 0x04C11DB7.
                CRCpass = Utilities.crc32calc(bufferArrayWithoutCRC, (uint)bufferArrayWithoutCRC.Length, 0x04C11DB7) == BitConverter.ToUInt32(fileList.ToArray(), fileList.Count - 4);
                Name = Path.GetFileNameWithoutExtension(URI);
                byte[] bufferArray = null;
                // Scans only 64-byte aligned offsets for the marker; when several match, the last
                // one wins, and the header slice runs from there to just before the CRC.
                for (int i = 0; i + 8 <= bufferArrayWithoutCRC.Length; i += 64)
                {
                    if (System.Text.Encoding.ASCII.GetString(bufferArrayWithoutCRC, i, 8) == "HCDKEY::")
                    {
                        bufferArray = fileList.GetRange(i, fileList.Count - 4 - i).ToArray();
                    }
                }

                // A file without the marker is treated as failing its check, so Load skips it.
                if (bufferArray is null)
                {
                    CRCpass = false;
                    return;
                }

                // Header fields sit at offsets 32, 40, 42, 44 and 46 from the marker; the target
                // keeps the stored HID shifted right by four, matching the HID>>4 comparisons used
                // elsewhere.
                Target = (ushort)(BitConverter.ToUInt16(bufferArray, 32) >> 4);
                Version = BitConverter.ToUInt16(bufferArray, 40);
                Version_HW = BitConverter.ToUInt16(bufferArray, 42);
                Compat = (byte)BitConverter.ToUInt16(bufferArray, 44);
                HCDType = (HCD_TYPES)BitConverter.ToUInt16(bufferArray, 46);
                // Boot firmware is recognised only by "_boot_" in the file name, in any case.
                isBoot = Name.IndexOf("_boot_", StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        private IdentifyData thisIdent = default;
        /// <summary>
        /// Address of the device being talked to; ResetWorkingCID builds workingCID from these, and
        /// WriteNormalFrame always sends to workingCID.
        /// </summary>
        private ushort workingHID;
        private uint workingUID;
        private uint workingCID;
        /// <summary>
        /// True while an upload runs; it blocks list clicks and button-text changes, and during
        /// calibration it instead holds back label updates.
        /// </summary>
        private bool bUploading = false;
        /// <summary>
        /// Set on an upload or pull error so later replies in the pull branch of ProcessMessage are
        /// ignored until the next attempt clears it.
        /// </summary>
        private bool bErrored = false;
        /// <summary>
        /// HID of the single matrix display found by discovery; calibration frames are sent to
        /// 0x1A100000 | this value, and replies are matched against it.
        /// </summary>
        private short CurrentMatrixHID = 0;
        /// <summary>
        /// Local firmware files that share a target with the upload set; boot files are kept at the
        /// front so they are offered before application files.
        /// </summary>
        internal readonly List<FirmwareInfo> localMatchingFirmwares = new();
        private BindingList<IdentifyData> identData = new();

        /// <summary>
        /// Fallback names keyed by (HID&gt;&gt;4, hardware version), used when frmMain.AllDevices
        /// has no match.
        /// </summary>
        private static readonly (int, short, string)[] discoName =
        {
            (0x17, 0, "GNSS Sync Interface"),
            (0xE1, 0, "Old Axios Keypad V1"),
            (0xE3, 0, "Old 12+ Lightbar V1"),
            (0xE3, 1, "Old 12+ Lightbar V3")
        };

        /// <summary>
        /// Device status text by status byte; bytes not listed show as hex in the status column
        /// instead.
        /// </summary>
        private static readonly Dictionary<int, string> discoStatus = new()
        {
            [0] = "Normal Operation",
            [1] = "Configuration Mode",
            [2] = "Address Conflict Detected",
            [3] = "Application CRC Error",
            [4] = "Configuration CRC Error",
            [5] = "User Forced Config Mode",
            [6] = "Missing Data Section(s)",
            [7] = "Bad Settings",
            [8] = "Unknown CRC Error",
            [9] = "Illegal Load Address",
            [10] = "Incompatible Config Version",
            [11] = "USB Interface Active",
            [0x10] = "LK Normal Operation",
            [0x11] = "LK Configuration Mode",
            [0x12] = "LK Address Conflict Detected",
            [0x13] = "LK Application CRC Error",
            [0x14] = "LK Configuration CRC Error",
            [0x15] = "LK User Forced Config Mode",
            [0x16] = "LK Missing Data Section(s)",
            [0x17] = "LK Bad Settings",
            [0x18] = "LK Unknown CRC Error",
            [0x19] = "LK Illegal Load Address",
            [0x1A] = "LK Incompatible Config Version",
            [0x1B] = "LK USB Interface Active",
            [0x80] = "* Normal Operation",
            [0x81] = "* Configuration Mode",
            [0x82] = "* Address Conflict Detected",
            [0x83] = "* Application CRC Error",
            [0x84] = "* Configuration CRC Error",
            [0x85] = "* User Forced Config Mode",
            [0x86] = "* Missing Data Section(s)",
            [0x87] = "* Bad Settings",
            [0x88] = "* Unknown CRC Error",
            [0x89] = "* Illegal Load Address",
            [0x8A] = "* Incompatible Config Version",
            [0x8B] = "* USB Interface Active"
        };

        /// <summary>
        /// Wires list events and picks the mode: without uploadByteList the lower pane collapses
        /// and the window serves either a pull (checkboxes plus a select-all menu) or calibration;
        /// with it the window shows the upload list and gathers local firmware.
        /// </summary>
        private void FrmUploadHazCANdata_Load(object sender, EventArgs e)
        {
            rlvIdentify.ColumnCreating += RlvIdentify_ColumnCreating;
            rlvIdentify.CellCreating += RlvIdentify_CellCreating;
            rlvIdentify.CellFormatting += RlvIdentify_CellFormatting;
            rlvIdentify.MouseUp += RlvIdentify_OnMouseUp;
            rlvIdentify.VisualItemFormatting += RlvIdentify_VisualItemFormatting;

            rpbPull.Visible = false;

            cbAutoClose.Checked = Properties.Settings.Default.AutoCloseUploadWindow;

            if (uploadByteList is null)
            {
                // open by clicking toolbox button
                gbUpload.Visible = false;
                // The window height is fixed by MinimumSize here and by MaximumSize at the end of
                // the method, so only width is kept while the height is capped at the screen.
                MinimumSize = new Size(Width, 336);
                Height = 336;
                scMainSplit.Panel2Collapsed = true;
                cbUpdateFirmware.Visible = false;
                cbAutoClose.Visible = false;
                if (bPullRequest)
                {
                    Text = "Pelmetro DNA Transfer (Pull Config from Vehicle)";
                    btCalibrate.Visible = false;
                    btCalibrateMatrix.Visible = false;
                    btPull.Click += BtPull_Click;
                    rlvIdentify.ShowCheckBoxes = true;
                    rlvIdentify.ContextMenuStrip = cmsPullContext;
                    tsmiSelectAll.Click += TsmiPullSelect_Click;
                    tsmiDeselectAll.Click += TsmiPullSelect_Click;
                }
                else
                {
                    Text = "Pelmetro DNA Transfer (Calibrate Matrix Display)";
                    btPull.Visible = false;
                    btCalibrateMatrix.Enabled = false;
                }
            }
            else
            {
                // process update
                Text = "Pelmetro DNA Transfer (Push Config to Vehicle)";
                MinimumSize = new Size(Width, 582);
                Height = 650;

                rlvUpdate.ColumnCreating += RlvUpdate_ColumnCreating;
                rlvUpdate.CellCreating += RlvUpdate_CellCreating;
                rlvUpdate.CellFormatting += RlvUpdate_CellFormatting;
                rlvUpdate.MouseUp += RlvUpdate_OnMouseUp;
                rlvUpdate.ItemCheckedChanged += RlvUpdate_ItemCheckedChanged;
                rlvUpdate.VisualItemFormatting += RlvUpdate_VisualItemFormatting;

                uploadList = new BindingList<DeviceUploadData>();
                var firmwareUploadHIDs = new List<uint>();

                // Builds one row per incoming block and notes the HID>>4 of any application or
                // boot firmware already in the set; matching local firmware is not offered for
                // those targets.
                foreach (byte[] r in uploadByteList)
                {
                    var hexBytes = r;
                    uploadList.Add(new DeviceUploadData(ref hexBytes, shortPW));
                    if ((uploadList.Last().HCDType == HCD_TYPES.HCD_TYPE_APP) | (uploadList.Last().HCDType == HCD_TYPES.HCD_TYPE_BOOT))
                    {
                        firmwareUploadHIDs.Add(uploadList.Last().HID >> 4);
                    }
                }

                rlvUpdate.DataSource = uploadList;
                rlvIdentify.DataSource = identData;

                btCalibrate.Visible = false;
                btCalibrateMatrix.Visible = false;
                btPull.Visible = false;

                // load local firmwares that might be compatible with the config data being submitted for upload

                foreach (string filePath in Directory.GetFiles(Utilities.COMMONDATAFOLDER + Utilities.FolderFirmware))
                {
                    var fw = new FirmwareInfo(filePath);
                    if ((fw.FileBuffer.Length != 0) & fw.CRCpass)
                    {
                        // A local firmware is kept only if some upload targets the same HID>>4 and
                        // the uploads do not already carry firmware for that target.
                        if (uploadList.Any(uploads => ((uploads.HID >> 4) == fw.Target) && firmwareUploadHIDs.Contains((uint)fw.Target) == false))
                        {// add to firmware update options if there is a match
                            if (fw.isBoot)
                            {
                                localMatchingFirmwares.Insert(0, fw);
                            }
                            else
                            {
                                localMatchingFirmwares.Add(fw);
                            }
                        }
                    }
                }

                // enable or disable local firmwares as desired
                cbUpdateFirmware.Visible = true;
                // Hooking CheckedChanged after setting Checked keeps this initial assignment from
                // triggering a refresh and a settings save.
                cbUpdateFirmware.Checked = true;
                cbUpdateFirmware.CheckedChanged += CbUpdateFirmware_CheckedChanged;
                cbAutoClose.Visible = bAutoUpload;
            }

            MaximumSize = new Size(Width, Screen.PrimaryScreen.Bounds.Height);
        }

        /// <summary>
        /// Wait after ending an upload before the next step: 5000 ms for HID&gt;&gt;4 of 0x14 or
        /// 0x15, otherwise 2000 ms; e.g. HID 0x147 waits 5000 ms.
        /// </summary>
        private uint GetResetDelay(short HID)
        {
            switch (HID >> 4)
            {
                case 0x14:
                    {
                        return 5000u;
                    }
                case 0x15:
                    {
                        return 5000u;
                    }
            }

            return 2000u;
        }

        /// <summary>
        /// A full 24-bit UID is used on its own, otherwise HID and 12-bit UID are combined; HID
        /// 0x123 with UID 0x456 gives 0x04123456, while UID 0x123456 gives 0x04123456 regardless of
        /// HID.
        /// </summary>
        private void ResetWorkingCID()
        {
            if (workingUID > 0xFFF)
            {
                workingCID = (uint)(0x04000000L | workingUID);
            }
            else
            {
                workingCID = (uint)(0x04000000L | (workingHID << 12) | workingUID);
            }

            // The two older devices are reached through these replacement identifiers rather than
            // the combined one.
            if (workingCID == 0x04E10100u)
                workingCID = 0x04100E10u;
            if (workingCID == 0x04E30100u)
                workingCID = 0x04100E30u;
        }

        /// <summary>
        /// Shared handler for both pull menu items; the sender decides whether every row is checked
        /// or cleared.
        /// </summary>
        private void TsmiPullSelect_Click(object sender, EventArgs e)
        {
            rlvIdentify.BeginUpdate();
            if (sender.Equals(tsmiDeselectAll))
            {
                rlvIdentify.Items.ForEach(i => i.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off);
            }
            else
            {
                rlvIdentify.Items.ForEach(i => i.CheckState = Telerik.WinControls.Enumerations.ToggleState.On);
            }

            rlvIdentify.EndUpdate();
        }

        /// <summary>
        /// Pull results colour the identify rows: pink for a rejected readback, green for a
        /// finished one, theme default otherwise.
        /// </summary>
        private void RlvIdentify_VisualItemFormatting(object sender, ListViewVisualItemEventArgs e)
        {
            var visualItem = (DetailListViewVisualItem)e.VisualItem;
            var anIdent = (IdentifyData)visualItem.Data.DataBoundItem;
            if (anIdent is not null)
            {
                if (anIdent.Status == READBACK_MESSAGES.Rejected)
                {
                    e.VisualItem.BackColor = Color.LightPink;
                    e.VisualItem.GradientStyle = GradientStyles.Solid;
                }
                else if (anIdent.Status == READBACK_MESSAGES.Complete)
                {
                    e.VisualItem.BackColor = Color.LightGreen;
                    e.VisualItem.GradientStyle = GradientStyles.Solid;
                }
                else
                {
                    e.VisualItem.ResetValue(VisualElement.BackColorProperty);
                    e.VisualItem.ResetValue(Telerik.WinControls.UI.LightVisualElement.GradientStyleProperty);
                }
            }
        }

        private void RlvUpdate_ItemCheckedChanged(object sender, ListViewItemEventArgs e)
        {
            CheckUploadButtonText();
        }

        /// <summary>
        /// While no upload is running, the button becomes Close when nothing is checked.
        /// </summary>
        private void CheckUploadButtonText()
        {
            if (bUploading)
                return;

            btUpdate.Text = rlvUpdate.CheckedItems.Count > 0 ? UPLOAD_BUTTON_TEXT : CLOSE_BUTTON_TEXT;
        }

        /// <summary>
        /// Any caption other than the pull caption (the "Continue" offered after rejected pulls)
        /// ends the dialog with OK, handing back whatever was pulled.
        /// </summary>
        private void BtPull_Click(object sender, EventArgs e)
        {
            // cancel PULL operation
            if (btPull.Text != PULL_BUTTON_TEXT)
            {
                DialogResult = DialogResult.OK;
                Hide();
                return;
            }

            if (rlvIdentify.Items.Count == 0)
            {
                _ = MessageBox.Show("No devices were found.", "No device selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btRefresh.Focus();
                return;
            }

            if (rlvIdentify.CheckedItems.Count < 1)
            {
                _ = MessageBox.Show("Please select a device from the list of available devices.", "No device selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                rlvIdentify.Focus();
                return;
            }

            bErrored = false;
            btPull.Enabled = false;
            // Fresh list per pull run; PullNextDevice then works through the checked rows one at a
            // time.
            pulledByteData = new List<List<byte>>();

            // start PULL operation
            PullNextDevice();
        }

        /// <summary>
        /// Always works on the first checked row; each finished, rejected or unusable row is
        /// unchecked, so the next call moves on. It sends the readback command to the device's
        /// working address and waits 200 ms for the first reply before TmrTimeout_Tick marks the
        /// device rejected.
        /// </summary>
        private void PullNextDevice()
        {
            if (rlvIdentify.CheckedItems.Count > 0)
            {
                if (rlvIdentify.CheckedItems[0].DataBoundItem is IdentifyData anIdent)
                {
                    // Lets the list repaint the previous row's status before the next request goes
                    // out.
                    Application.DoEvents();

                    workingHID = anIdent.HID;
                    workingUID = anIdent.UID;
                    ResetWorkingCID();
                    sharedUSB.WriteFrame(workingCID, new List<byte> { 2, HCMD_Readback, 1 });
                    iSequence = SEQ_UPDATE.ACK_Readback;
                    TimeoutTimer(START, 200);
                }
                else
                {
                    rlvIdentify.CheckedItems[0].CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    PullNextDevice();
                }
            }
            else
            {
                // ending pull process
                if (pulledByteData.Count > 0)
                {
                    // failed pulls need retrying
                    if (identData.Any(i => i.Status == READBACK_MESSAGES.Rejected))
                    {
                        // invite user to retry
                        btPull.Text = "Continue";
                        // With at least one rejected device the user may retry with Refresh or
                        // accept what was pulled with Continue; with nothing pulled the button is
                        // simply re-enabled.
                        btPull.Enabled = true;
                        btPull.Focus();
                        return;
                    }
                    else
                    {
                        // all devices PULL process has completed
                        DialogResult = DialogResult.OK;
                        Hide();
                        return;
                    }
                }
                else
                {
                    btPull.Enabled = true;
                    btPull.Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// USB handlers are attached only once the form is visible, and discovery starts right
        /// after, so replies have a list to land in.
        /// </summary>
        private void FrmUploadHazCANdata_Shown(object sender, EventArgs e)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;
            ChangeSharedUSBEventHandlers(true);
            RefreshItems();
        }

        /// <summary>
        /// Attach and detach must stay paired; both are needed around a USB reset, where the shared
        /// object is replaced.
        /// </summary>
        private void ChangeSharedUSBEventHandlers(bool Add)
        {
            if (Add)
            {
                // add all event handlers
                sharedUSB.DevicesChanged += SharedUSB_DevicesChanged;
                sharedUSB.DataSendSuccess += SharedUSB_DataSendSuccess;
                sharedUSB.ProcessMessage += SharedUSB_ProcessMessage;
            }
            else
            {
                // remove all event handlers
                sharedUSB.DevicesChanged -= SharedUSB_DevicesChanged;
                sharedUSB.DataSendSuccess -= SharedUSB_DataSendSuccess;
                sharedUSB.ProcessMessage -= SharedUSB_ProcessMessage;
            }
        }

        private void SharedUSB_ProcessMessage(object sender, shared_winusb.ProcessMessageEventArgs e)
        {
            ProcessMessage(e.receivedDataBuffer);
        }

        /// <summary>
        /// Each completed USB send triggers the next frame of the current 512-byte block, so a
        /// block streams without waiting for device replies.
        /// </summary>
        private void SharedUSB_DataSendSuccess(object sender, EventArgs e)
        {
            if (bPacketInProgress)
                WriteNextFrame();
        }

        /// <summary>
        /// Losing the device mid-upload stops the block stream and ends the upload; any other
        /// device change reruns discovery.
        /// </summary>
        private void SharedUSB_DevicesChanged(object sender, EventArgs e)
        {
            if (bUploading && !sharedUSB.deviceReady)
            {
                // abort upload operation if the device was unplugged
                bPacketInProgress = false;
                UpdateProgress("Device removed", false);
                UpdateProgressbar(0);
                UpdateCleanup();
            }
            else
            {
                RefreshItems();
            }
        }

        /// <summary>
        /// Detaches from the shared USB object first so no callback reaches this form, or its
        /// disposed mutex, after it closes.
        /// </summary>
        private void FrmUploadHazCANdata_FormClosing(object sender, FormClosingEventArgs e)
        {
            ChangeSharedUSBEventHandlers(false);
            PositionUpdateMut.Dispose();

            Properties.Settings.Default.AutoCloseUploadWindow = cbAutoClose.Checked;
            Utilities.WriteTransferLog("Upload window closing.");
        }

        private void CbUpdateFirmware_CheckedChanged(object sender, EventArgs e)
        {
            RefreshItems();
            Properties.Settings.Default.AutoUpdateDeviceFirmware = cbUpdateFirmware.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Only the Target column of the upload list becomes a button cell, using the warning
        /// style.
        /// </summary>
        private void RlvUpdate_CellCreating(object sender, ListViewCellElementCreatingEventArgs e)
        {
            if (e.CellElement is DetailListViewDataCellElement dataElement)
                // replace with button cell
                if (dataElement.Data.Name == "Target")
                    e.CellElement = new DetailListViewButtonElement(dataElement.RowElement, e.CellElement.Data, SELECT_VALID_TARGET, true);
        }

        private void RlvIdentify_CellCreating(object sender, ListViewCellElementCreatingEventArgs e)
        {
            if (e.CellElement is DetailListViewDataCellElement dataElement)
                // replace with button cell
                if (dataElement.Data.Name == "Identify" | dataElement.Data.Name == "Reset")
                    e.CellElement = new DetailListViewButtonElement(dataElement.RowElement, e.CellElement.Data, dataElement.Data.Name, false);
        }

        /// <summary>
        /// Shows only the listed fields at 50 pixels wide, with fixed widths for the longer text
        /// columns and caption-less 60-pixel button columns.
        /// </summary>
        private void RlvIdentify_ColumnCreating(object sender, ListViewColumnCreatingEventArgs e)
        {
            e.Column.MinWidth = 50f;
            e.Column.Width = 50f;
            if (!new[] { "Description", "Address", "Firm", "Boot", "Status", "Identify", "Reset" }.Contains(e.Column.FieldName))
                e.Column.Visible = false;
            if (e.Column.FieldName == "Description")
                e.Column.Width = 194f;
            if (e.Column.FieldName == "Address")
                e.Column.Width = 70f;
            if (e.Column.FieldName == "Status")
                e.Column.Width = 200f;

            if ((e.Column.FieldName == "Identify") | (e.Column.FieldName == "Reset"))
            {
                e.Column.HeaderText = "";
                e.Column.MinWidth = 60f;
                e.Column.MaxWidth = 60f;
            }
        }

        /// <summary>
        /// Firmware and boot numbers arrive as decimal text and are redrawn as four hex digits,
        /// e.g. 291 becomes "0123".
        /// </summary>
        private void RlvIdentify_CellFormatting(object sender, ListViewCellFormattingEventArgs e)
        {
            if (e.CellElement is DetailListViewDataCellElement dle)
            {
                if ((dle.Data.FieldName == "Firm") | (dle.Data.FieldName == "Boot"))
                {
                    dle.Text = Convert.ToUInt16(dle.Text).ToString("X4");
                    dle.TextAlignment = ContentAlignment.TopCenter;
                }
                else if (dle.Data.FieldName == "Address")
                {
                    dle.TextAlignment = ContentAlignment.TopCenter;
                }
            }
        }

        /// <summary>
        /// The HID column is titled "Address" and shown as three hex digits by the cell formatter.
        /// </summary>
        private void RlvUpdate_ColumnCreating(object sender, ListViewColumnCreatingEventArgs e)
        {
            e.Column.MinWidth = 60f;
            e.Column.Width = 60f;
            if (!new[] { "Description", "Version", "HID", "Target", "Progress" }.Contains(e.Column.FieldName))
                e.Column.Visible = false;
            if (e.Column.FieldName == "Progress")
                e.Column.Width = 320f;
            if (e.Column.FieldName == "Description")
                e.Column.Width = 176f;
            if (e.Column.FieldName == "HID")
                e.Column.HeaderText = "Address";
            if (e.Column.FieldName == "Target")
                e.Column.Width = 70f;
        }

        /// <summary>
        /// Target turns yellow when the chosen device's HID differs from the file's HID; the
        /// Progress column shows why an item has no target or that an alternate target was picked.
        /// </summary>
        private void RlvUpdate_CellFormatting(object sender, ListViewCellFormattingEventArgs e)
        {
            if (e.CellElement is DetailListViewDataCellElement dle)
            {
                var stopHere = (DeviceUploadData)dle.Row.DataBoundItem;
                if ((dle.Data.FieldName == "Version") | (dle.Data.FieldName == "HID") | (dle.Data.FieldName == "Target"))
                {
                    dle.TextAlignment = ContentAlignment.TopCenter;
                }

                if (dle.Data.FieldName == "HID")
                {
                    dle.Text = stopHere.HID.ToString("X3");
                }
                else if (dle.Data.FieldName == "Target")
                {
                    dle.BorderBoxStyle = BorderBoxStyle.SingleBorder;
                    dle.BorderWidth = 0f;
                    if ((stopHere.TargetHID != stopHere.HID) && (stopHere.Target.Contains("---") == false))
                    {
                        dle.BackColor = Color.Yellow;
                    }
                    else if (stopHere.AncientDeviceID.Length > 0)
                    {
                        dle.Text = "Waiting...";
                        dle.BackColor = Color.White;
                    }
                    else
                    {
                        dle.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
                    }
                }
                else if (dle.Data.FieldName == "Progress")
                {
                    if (stopHere.Target.Contains("---"))
                    {
                        if (stopHere.DuplicateDevicesFound)
                        {
                            dle.Text = $"DUPLICATE HID {stopHere.HID:X3} FOUND - SELECT A VALID TARGET";
                        }
                        else
                        {
                            if (stopHere.AncientDeviceID.Length > 0)
                            {
                                dle.Text = "WAITING FOR ANCIENT " + stopHere.AncientDeviceID + " DEVICE UPDATE";
                            }
                            else
                            {
                                dle.Text = $"DEVICE {stopHere.HID:X3} NOT FOUND - SELECT A VALID TARGET";
                            }
                        }
                    }
                    else if (stopHere.TargetHID != stopHere.HID)
                    {
                        // Keeps a finished item's completion text instead of replacing it with the
                        // alternate-target note.
                        if (bUploading == false && dle.Text != UPLOAD_COMPLETE)
                            dle.Text = "ALTERNATE TARGET SELECTED";
                    }
                }
            }
        }

        /// <summary>
        /// Marks the item with the error and unchecks it, then ends the device's update session.
        /// iSequence is set to UpdateEnd so the device's reply to that end command restarts the
        /// reset-delay timer, after which PerformUpdate moves on to the next checked item.
        /// </summary>
        private void ExitUploadWithError(string ErrorText)
        {
            // upload error caused end of upload
            Utilities.WriteTransferLog("Upload error: " + ErrorText + ".");
            iSequence = SEQ_UPDATE.ACK_HCMD_UpdateEnd;
            bErrored = true; // this flag stops outstanding CAN message handling and timeouts
            UpdateProgress(ErrorText, false);
            UpdateProgressbar(0);
            bPacketInProgress = false;
            WriteNormalFrame(new List<byte> { 1, HCMD_UpdateEnd });
        }

        /// <summary>
        /// Upload rows without a target are pink, finished ones green; rows added from local
        /// firmware files use dark green text.
        /// </summary>
        private void RlvUpdate_VisualItemFormatting(object sender, ListViewVisualItemEventArgs e)
        {
            var visualItem = (DetailListViewVisualItem)e.VisualItem;
            var uploadItem = (DeviceUploadData)visualItem.Data.DataBoundItem;
            if (uploadItem is not null)
            {
                if (uploadItem.Target.Contains("---"))
                {
                    e.VisualItem.BackColor = Color.LightPink;
                    e.VisualItem.GradientStyle = GradientStyles.Solid;
                }
                else
                {
                    if (uploadItem.Progress == UPLOAD_COMPLETE)
                    {
                        e.VisualItem.BackColor = Color.LightGreen;
                        e.VisualItem.GradientStyle = GradientStyles.Solid;
                    }
                    else
                    {
                        e.VisualItem.ResetValue(VisualElement.BackColorProperty);
                        e.VisualItem.ResetValue(Telerik.WinControls.UI.LightVisualElement.GradientStyleProperty);
                    }
                }

                if (uploadItem.IsLocalFirmwareFile == true)
                {
                    e.VisualItem.ForeColor = Color.DarkGreen;
                }
                else
                {
                    e.VisualItem.ResetValue(VisualElement.ForeColorProperty);
                }
            }
        }

        /// <summary>
        /// Clears the identify list and broadcasts a discovery frame with an empty payload, then
        /// asks the older devices to identify. A 250 ms timer in the IDLE state reports no devices
        /// unless a discovery reply moves the sequence to ACK_Ident_Responded first.
        /// </summary>
        private void RefreshItems()
        {
            if (InvokeRequired)
            {
                var d = new refreshItemsDelegate(RefreshItems);
                Invoke(d);
                return;
            }

            if (IsDisposed)
                return;

            // clear the device list
            if (identData.Count > 0)
            {
                rlvIdentify.BeginUpdate();
                identData.Clear();
                rlvIdentify.EndUpdate();
            }

            if (sharedUSB.winUsbHandle.IsInvalid || !sharedUSB.deviceReady)
            {
                Utilities.WriteTransferLog("Device could not be found.");
                if (CanFocus)
                {
                    _ = MessageBox.Show(this, "The USB device could not be found. Please ensure the device is plugged in correctly.", "Device Not Found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    sharedUSB.logDebug($"Error message shown to user. sharedUSB.winUsbHandle.IsInvalid: {sharedUSB.winUsbHandle.IsInvalid} sharedUSB.deviceReady: {sharedUSB.deviceReady}");
                }
                else
                {
                    sharedUSB.logDebug($"Error message couldn't be shown to user. sharedUSB.winUsbHandle.IsInvalid: {sharedUSB.winUsbHandle.IsInvalid} sharedUSB.deviceReady: {sharedUSB.deviceReady}");
                }
            }
            else
            {
                sharedUSB.logDebug("Sending 1F discovery message...");
                // send 1F message
                ancientVantageFound = false;
                ancientAxiosFound = false;
                // Firmware rows added for older devices are dropped here, since
                // AddNewLegacyIdentifyData adds them again when those devices reply.
                var ancientNewlyAddedToReUpdateList = uploadList.Where(uploadItem => uploadItem.IsLocalFirmwareFile && uploadItem.AncientDeviceID.Length > 0).ToArray();
                for (int i = 0; i < ancientNewlyAddedToReUpdateList.Length; i++)
                    uploadList.Remove(ancientNewlyAddedToReUpdateList[i]);
                sharedUSB.WriteFrame(0x1F100000, new List<byte>());
                ancientDeviceHIDMapping.Keys.ForEach(IdentifyAncientDevice);

                iSequence = SEQ_UPDATE.IDLE;
                TimeoutTimer(START, 250);
            }
        }

        /// <summary>
        /// Resetting the pull caption cancels any pending Continue choice before devices are
        /// rediscovered.
        /// </summary>
        private void BtRefresh_Click(object sender, EventArgs e)
        {
            btPull.Text = PULL_BUTTON_TEXT;
            RefreshItems();
        }

        /// <summary>
        /// The caption decides the action: Close hides the window, Cancel stops the running upload,
        /// and anything else starts one.
        /// </summary>
        private void BtUpdate_Click(object sender, EventArgs e)
        {
            if (btUpdate.Text == CLOSE_BUTTON_TEXT)
            {
                Hide();
            }
            else if (btUpdate.Text == CANCEL_BUTTON_TEXT)
            {
                // Closing the mutex stops WriteNextFrame from sending further block frames;
                // DoFirstFrame makes a new mutex for the next upload.
                PositionUpdateMut.Close();
                Utilities.WriteTransferLog("Cancel button clicked.");
                btUpdate.Text = rlvUpdate.CheckedItems.Count > 0 ? UPLOAD_BUTTON_TEXT : CLOSE_BUTTON_TEXT;
                bUploading = false;
                btRefresh.Enabled = true;
                pbUpdate.Value1 = 0;
                pbUpdate.Value2 = 0;
                bPacketInProgress = false;
                ExitUploadWithError("Cancelled.");
            }
            else // nope - it needs to be a proper upload instead
            {
                if (rlvUpdate.CheckedItems.Count == 0)
                {
                    Utilities.WriteTransferLog("Upload clicked, nothing selected.");
                    _ = MessageBox.Show("Unable to upload - no data selected.", "No Data Selected", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                else
                {
                    btUpdate.Text = CANCEL_BUTTON_TEXT;
                    bErrored = false;
                    rlvUpdate.BeginUpdate();
                    // The checked count at the start is the base for the overall percentage in
                    // UpdateProgressbar.
                    pbUpdate.Tag = rlvUpdate.CheckedItems.Count; // track how many items there in the list
                    foreach (var i in rlvUpdate.Items)
                        ((DeviceUploadData)i.DataBoundItem).Progress = ""; // reset progress text
                    rlvUpdate.EndUpdate();
                    Utilities.WriteTransferLog(string.Format("Upload clicked, {0} item{1} selected.", rlvUpdate.CheckedItems.Count, rlvUpdate.CheckedItems.Count == 1 ? "" : "s"));
                    PerformUpdate();
                }
            }
        }

        /// <summary>
        /// Picks the first checked item and starts its update-begin step. Finished or failed items
        /// are unchecked through UpdateProgress, so each call moves down the list, and it stops
        /// once nothing is checked or the caption is no longer Cancel.
        /// </summary>
        private void PerformUpdate()
        {
            bUploading = true;
            if (!InvokeRequired)
                btRefresh.Enabled = false;
            bErrored = false;
            ResetUSBNeeded = false;

            iUploadIndex = GetNextUploadItemIndex();

            if ((iUploadIndex >= 0) && btUpdate.Text == CANCEL_BUTTON_TEXT)
            {
                // if there is data AND I did not press cancel, start a new upload
                thisUpdate = uploadList[iUploadIndex];
                thisUpdate.ShortPW = shortPW;
                Utilities.WriteTransferLog($"Beginning upload of index {iUploadIndex}: {thisUpdate.Target}");
                sharedUSB.logDebug($"Starting upload {iUploadIndex}: {thisUpdate.Target}");
                StartNewUpload();
            }
            else
            {
                // no data or cancel was pressed
                UpdateCleanup();
                UpdateProgressbar(0);
            }
        }

        /// <summary>
        /// Returns the first checked item's index or -1; an item without a target always reads as
        /// unchecked, so it is never picked.
        /// </summary>
        private int GetNextUploadItemIndex()
        { // gets the index of the NEXT item in the upload buffer that is checked
            for (int i = 0, loopTo = uploadList.Count - 1; i <= loopTo; i++)
            {
                if (uploadList[i].Checked)
                    return i;
            }

            return -1; // none checked, so return nothing
        }

        /// <summary>
        /// Ends an upload run: clears retry, reset and reused-password state and re-enables
        /// Refresh. In auto-upload with auto-close it hides the window only if every item finished;
        /// otherwise it rediscovers devices (unless bRefresh is false) and restores the button
        /// text.
        /// </summary>
        private void UpdateCleanup(bool bRefresh = true)
        {
            if (InvokeRequired)
            {
                var d = new updateCleanupDelegate(UpdateCleanup);
                Invoke(d, new object[] { bRefresh });
                return;
            }

            UpdateBeginFailedRetryNeeded = false;
            ResetUSBNeeded = false;
            tempPW = 0u;
            bUploading = false;
            btRefresh.Enabled = true;

            if (bAutoUpload && cbAutoClose.Checked)
            {
                bool shouldWeClose = true;
                foreach (DeviceUploadData uploadItem in uploadList)
                {
                    if (uploadItem.Progress != UPLOAD_COMPLETE)
                    {
                        shouldWeClose = false;
                        break;
                    }
                }
                if (shouldWeClose)
                    Hide();
            }
            else
            {
                Cursor = Cursors.WaitCursor;
                Refresh();
                if (bRefresh)
                    RefreshItems();
                Cursor = Cursors.Default;
                Refresh();

                btUpdate.Text = UPLOAD_BUTTON_TEXT;
                CheckUploadButtonText();
            }

            System.Media.SystemSounds.Beep.Play();
            sharedUSB.logDebug("Uploading complete.");
        }

        /// <summary>
        /// Opens the target menu when the select button was pressed (the hit element is then not a
        /// data cell) or when the Target cell of a selected row is clicked; blocked during uploads
        /// and for rows waiting on an older device update.
        /// </summary>
        private void RlvUpdate_OnMouseUp(object sender, MouseEventArgs e)
        {
            if (bUploading)
                return;
            var uploadItem = (DeviceUploadData)rlvUpdate.SelectedItem?.DataBoundItem;
            if (uploadItem is null || uploadItem.AncientDeviceID.Length > 0)
                return;
            var hitTest = rlvUpdate.ElementTree.GetElementAtPoint(e.Location) as DetailListViewDataCellElement;
            if ((((rlvUpdate.ListViewElement.ViewElement.Tag?.ToString() ?? "") == SELECT_VALID_TARGET) && (hitTest is null)) || ((hitTest is not null) && (rlvUpdate.SelectedItems.Count > 0) && (rlvUpdate.CurrentColumn?.FieldName == "Target")))
            {
                rlvUpdate.ListViewElement.ViewElement.Tag = null;

                // find matching devices
                var identList = new List<string>();
                foreach (var ident in identData)
                {
                    // Offers online devices with the same HID>>4 as the file; users with the
                    // engineering flag holding Shift see every online device.
                    if (((uploadItem.HID >> 4) == (ident.HID >> 4)) | (((frmMain.UserAuth & frmMain.UA_ENG) != 0u) && Control.ModifierKeys == Keys.Shift))
                        identList.Add(ident.Address);
                }

                if (identList.Count == 0)
                {
                    _ = MessageBox.Show("No valid targets are available.", "No Valid Targets", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // show alternate target options
                var contextMenu = new ContextMenu();
                foreach (string id in identList)
                {
                    MenuItem aContextItem = new(id);
                    aContextItem.Click += AssignTarget;
                    contextMenu.MenuItems.Add(aContextItem);
                }

                contextMenu.Show(rlvUpdate, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// The Identify and Reset buttons both open a session with the update-begin command;
        /// iSequence records which one, and ProcessMessage then sends identify or end once the
        /// device acknowledges.
        /// </summary>
        private void RlvIdentify_OnMouseUp(object sender, MouseEventArgs e)
        {
            if (bUploading || (rlvIdentify.SelectedItem is null))
                return;

            // have a control button that is acting as an event handler
            thisIdent = (IdentifyData)rlvIdentify.SelectedItem.DataBoundItem;

            switch (rlvIdentify.ListViewElement.ViewElement.Tag?.ToString() ?? "")
            {
                case "Reset":
                    {
                        MessageType = "Reset";
                        iSequence = SEQ_UPDATE.ACK_Reset;
                        workingHID = thisIdent.HID;
                        workingUID = thisIdent.UID;
                        ResetWorkingCID();
                        sharedUSB.WriteFrame(workingCID, new List<byte> { 1, HCMD_UpdateBegin });
                        break;
                    }
                case "Identify":
                    {
                        MessageType = "Identify";
                        iSequence = SEQ_UPDATE.ACK_Ident;
                        workingHID = thisIdent.HID;
                        workingUID = thisIdent.UID;
                        ResetWorkingCID();
                        sharedUSB.WriteFrame(workingCID, new List<byte> { 1, HCMD_UpdateBegin });
                        break;
                    }
            }

            rlvIdentify.ListViewElement.ViewElement.Tag = null;
        }

        /// <summary>
        /// Applies the chosen address text through the Target setter, which also re-checks the
        /// item; marking the auto-upload as started keeps a manual choice from setting off an
        /// automatic upload.
        /// </summary>
        private void AssignTarget(object sender, EventArgs e)
        {
            bAutoUploadStarted = true;

            rlvUpdate.BeginUpdate();
            ((DeviceUploadData)rlvUpdate.SelectedItem.DataBoundItem).Target = ((MenuItem)sender).Text;
            rlvUpdate.EndUpdate();
            CheckLocalFirmwares();
            CheckUploadButtonText();
        }

        /// <summary>
        /// Value1 is the current item's percent, capped at 100; Value2 is the share of items done,
        /// e.g. 4 items at the start with 1 still checked gives (4 - 1) / 4 * 100 = 75. A pc of 0
        /// or a zero count resets Value2.
        /// </summary>
        private void UpdateProgressbar(int pc)
        {
            if (InvokeRequired)
            {
                var d = new updateProgressbarDelegate(UpdateProgressbar);
                Invoke(d, new object[] { pc });
                return;
            }

            pbUpdate.Maximum = 100;
            pbUpdate.Value1 = pc > 100 ? 100 : pc;
            float maxItems = Convert.ToSingle(pbUpdate.Tag);
            pbUpdate.Value2 = (pc == 0 || maxItems == 0) ? 0 : Math.Min(100, (int)(((maxItems - rlvUpdate.CheckedItems.Count) / maxItems) * 100));
            pbUpdate.Text = (pbUpdate.Value2 == 0) ? "" : string.Format("{0}%", pbUpdate.Value2);
            pbUpdate.Refresh();
        }

        /// <summary>
        /// Writes status text to the item being uploaded; passing false also unchecks it, which is
        /// how PerformUpdate skips it next time.
        /// </summary>
        private void UpdateProgress(string str, bool? bChecked = null)
        {
            if (InvokeRequired)
            {
                var d = new progressDelegate(UpdateProgress);
                Invoke(d, new object[] { str, bChecked });
                return;
            }

            if (iUploadIndex < 0)
                return;

            var myData = uploadList[iUploadIndex];
            if (myData != null)
            {
                rlvUpdate.BeginUpdate();
                if (bChecked.HasValue)
                    myData.Checked = bChecked ?? false;
                myData.Progress = str;
                rlvUpdate.EndUpdate();
            }
        }

        /// <summary>
        /// Runs on the USB callback thread. Identify replies from the older devices, matrix
        /// readings and discovery replies are handled by identifier type and return early; frames
        /// of type 0x5 fall through to the working-device handling below.
        /// </summary>
        private void ProcessMessage(byte[] ReceivedMessage)
        {
            var receivedFrame = new CANframe(ReceivedMessage);
            if (receivedFrame.DLC == 0)
                return;

            // Once an older device has been seen, its replies are rewritten to a type-0x5
            // identifier so they reach the working-device handling below.
            if (ancientAxiosFound && receivedFrame.ID == 0x04E10100u)
                receivedFrame.ID = 0x05100E10u;
            if (ancientVantageFound && receivedFrame.ID == 0x04E30100u)
                receivedFrame.ID = 0x05100E30u;
            if (ancientVantageFound && receivedFrame.ID == 0x10E30100u)
                receivedFrame.ID = 0x05100E30u;

            switch (receivedFrame.ID >> 24)
            {
                case 0x4:
                    {
                        // Identify reply from an older device: low 12 bits 0x100, four data bytes,
                        // first byte 3 and the OK code; the HID sits in identifier bits 12 to 23.
                        if ((receivedFrame.ID & 0xFFFu) == 0x100 && receivedFrame.DLC == 4 && receivedFrame.DATA[0] == 3 && receivedFrame.DATA[1] == HACK_UpdateOK)
                        {
                            ushort hid = Convert.ToUInt16(receivedFrame.ID >> 12 & 0xFFFu);
                            if (ancientDeviceHIDMapping.ContainsKey(hid))
                                AddNewLegacyIdentifyData(receivedFrame);
                            if (hid == 0xE10)
                                ancientAxiosFound = true;
                            if (hid == 0xE30)
                                ancientVantageFound = true;
                        }

                        return;
                    }

                case 0x5: // response from the device being worked on
                    break;

                case 0x10:
                    {
                        // The eight-byte form of this reply is rewritten into the four-byte form,
                        // with byte 7 set to 0x10 so the hardware version nibble reads as 1.
                        if ((receivedFrame.ID & 0xFFFu) == 0x100 && receivedFrame.DLC == 8 && receivedFrame.DATA[0] == 7 && receivedFrame.DATA[1] == HACK_UpdateOK)
                        {
                            // compatibility for legacy axios and vantage
                            receivedFrame.DLC = 4;
                            receivedFrame.DATA[0] = 3;
                            receivedFrame.DATA[4] = 0x00;
                            receivedFrame.DATA[5] = 0x00;
                            receivedFrame.DATA[6] = 0x00;
                            receivedFrame.DATA[7] = 0x10;

                            ushort hid = Convert.ToUInt16(receivedFrame.ID >> 12 & 0xFFFu);
                            if (ancientDeviceHIDMapping.ContainsKey(hid))
                                AddNewLegacyIdentifyData(receivedFrame);
                            if (hid == 0xE30)
                                ancientVantageFound = true;
                        }

                        return;
                    }

                case 0x1B: // matrix
                    {
                        // Compares the three hex digits after the type byte with the matrix HID,
                        // e.g. ID 0x1B21A123 gives "21A", which matches CurrentMatrixHID 0x21A.
                        if (Convert.ToString((long)receivedFrame.ID, 16).ToUpper().Substring(2, 3) == Convert.ToString(CurrentMatrixHID, 16).ToUpper())
                        {
                            switch (receivedFrame.DATA[1])
                            {
                                case HCMD_CalibrationPoll:
                                case HCMD_CalibrationMode:
                                    {
                                        // While a calibration command is pending, poll replies do
                                        // not overwrite the labels; the calibration-mode reply
                                        // clears that flag.
                                        if (receivedFrame.DATA[1] == HCMD_CalibrationPoll)
                                        {
                                            if (bUploading == false)
                                                UpdateCalibrationLabels(receivedFrame.DATA);
                                        }
                                        else
                                        {
                                            bUploading = false;
                                        }

                                        SetCalibrationEnabled(true, false);
                                        // Keeps a polling loop going: every matrix reply triggers
                                        // another poll 200 ms later.
                                        Thread.Sleep(200); // wait 200ms, then ask again
                                        sharedUSB.WriteFrame((uint)(0x1A100000 | CurrentMatrixHID), new List<byte> { 1, HCMD_CalibrationPoll });
                                        break;
                                    }
                            }
                        }

                        return;
                    }
                case 0x1F: // discovery
                    {
                        // Any discovery reply moves the sequence out of IDLE, so the discovery
                        // timeout runs CheckLocalFirmwares instead of reporting that no device was
                        // found.
                        iSequence = SEQ_UPDATE.ACK_Ident_Responded;
                        sharedUSB.logDebug($"Processing 1F discovery message... {receivedFrame.ID:X}");
                        AddNewIdentifyData(receivedFrame);
                        return;
                    }

                default:
                    return;
            }

            // we are updating a device
            if (!((receivedFrame.ID << 8) == (workingCID << 8)))
            {
                var uidLow = receivedFrame.ID & 0xFFFu;
                if (uidLow == (workingUID & 0xFFFu))
                {
                    // working UID should have ascended
                    workingUID = (receivedFrame.ID & 0xFFF000u) | (workingUID & 0xFF000FFFu);
                    ResetWorkingCID();
                }
                else
                {
                    return; // not a packet from our device, so ignore it
                }
            }

            // Pull replies are handled here except while an Identify or Reset button request is in
            // progress; the high nibble of the first data byte gives the frame type.
            if (bPullRequest && !bErrored && iSequence != SEQ_UPDATE.ACK_Ident && iSequence != SEQ_UPDATE.ACK_Reset)
            {
                // Stops the 200 ms readback timeout, since the device has answered.
                TimeoutTimer(STOP);
                var lockWasTaken = PositionUpdateMut.WaitOne();
                var frameType = (byte)(receivedFrame.DATA[0] & 0xF0);
                if ((frameType == 0x10) | (frameType == 0x40))
                {
                    pullingByteData = new List<byte>();
                    if (frameType == 0x10)
                    {
                        // Type 0x10 carries a 12-bit size across the low nibble of byte 0 and byte
                        // 1, e.g. 0x12 0x34 gives 0x234 = 564 bytes, followed by six data bytes;
                        // type 0x40 builds the size from four header bytes and carries four data
                        // bytes.
                        PullByteDataSize = ((uint)(receivedFrame.DATA[0] & 0x0F) << 8) + receivedFrame.DATA[1];
                        pullingByteData.AddRange(receivedFrame.DATA.Skip(2));
                    }
                    else
                    {
                        PullByteDataSize = (uint)(receivedFrame.DATA[0] & 0x0F) + ((uint)receivedFrame.DATA[1] << 16) + ((uint)receivedFrame.DATA[2] << 8) + receivedFrame.DATA[3];
                        pullingByteData.AddRange(receivedFrame.DATA.Skip(4));
                    }

                    // -1 lets the first consecutive frame through whatever its sequence number;
                    // the progress bar counts in steps of ten bytes.
                    iPosition = -1;
                    int pullMaximum = (int)(PullByteDataSize / 10);
                    rpbPull.BeginInvoke((MethodInvoker)(() =>
                    {
                        rpbPull.Value1 = 0;
                        rpbPull.Maximum = pullMaximum;
                        rpbPull.Visible = true;
                    }));
                }
                else if (frameType == 0x20)
                {
                    if (iPosition >= 0)
                    {
                        // Consecutive frames count 0x20 to 0x2F and wrap, so after 0x2F the
                        // expected header is 0x20; a mismatch asks whether to retry this device or
                        // skip it.
                        byte bExpected = (byte)(iPosition + 1);
                        if (bExpected == 0x30)
                            bExpected = 0x20;
                        byte bReceived = receivedFrame.DATA[0];
                        if (bExpected != bReceived)
                        {
                            // error sequencing
                            bErrored = true;
                            if (lockWasTaken == true)
                                PositionUpdateMut.ReleaseMutex();
                            BeginInvoke(new Action(() =>
                            {
                                rpbPull.Visible = false;
                                if (MessageBox.Show("A sequencing error has occurred. Would you like to try again?",
                                    $"Expected {bExpected:X2}, Received {bReceived:X2}", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                    rlvIdentify.CheckedItems[0].CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                                bErrored = false;
                                PullNextDevice();
                            }));
                            return;
                        }
                    }

                    // Each consecutive frame carries seven bytes after its header; the last may be
                    // padded, so completion tests >= rather than ==.
                    iPosition = receivedFrame.DATA[0];
                    int pullProgress = pullingByteData.Count / 10;
                    rpbPull.BeginInvoke((MethodInvoker)(() => rpbPull.Value1 = pullProgress));
                    pullingByteData.AddRange(receivedFrame.DATA.Skip(1));
                    if (pullingByteData.Count >= PullByteDataSize)
                    {
                        // Completion runs on the UI thread: the row is marked complete and
                        // unchecked, and the next device is pulled.
                        rpbPull.BeginInvoke((MethodInvoker)(() =>
                        {
                            // pull completed!
                            rpbPull.Value1 = rpbPull.Maximum;
                            pulledByteData.Add(pullingByteData);
                            ((IdentifyData)rlvIdentify.CheckedItems[0].DataBoundItem).Status = READBACK_MESSAGES.Complete;
                            rlvIdentify.CheckedItems[0].CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                            PullNextDevice();
                        }));
                    }
                }

                if (lockWasTaken == true)
                    PositionUpdateMut.ReleaseMutex();
            }
            else
            {
                // if not a pull request
                switch (iSequence)
                {
                    // Identify button: after the session opens, the identify command is sent and
                    // the sequence returns to IDLE.
                    case SEQ_UPDATE.ACK_Ident:
                        {
                            iSequence = SEQ_UPDATE.IDLE;
                            WriteNormalFrame(new List<byte> { 1, HCMD_UpdateIdent });
                            break;
                        }

                    // Reset button: after the session opens, the end command is sent at once.
                    case SEQ_UPDATE.ACK_Reset:
                        {
                            iSequence = SEQ_UPDATE.ACK_ResetTimedOut;
                            WriteNormalFrame(new List<byte> { 1, HCMD_UpdateEnd });
                            break;
                        }

                    // Each acknowledged step sends the next: begin, load address, size, key,
                    // password, then the data blocks.
                    case SEQ_UPDATE.ACK_HCMD_UpdateBegin:
                        {
                            iSequence = SEQ_UPDATE.ACK_HCMD_UpdateLoad;
                            // A reply to the begin command cancels any pending
                            // retry-after-rediscovery.
                            UpdateBeginFailedRetryNeeded = false; // we got an answer after all
                            WriteNormalFrame(thisUpdate.GetBytes(HCMD_UpdateLoad));
                            break;
                        }

                    case SEQ_UPDATE.ACK_HCMD_UpdateLoad:
                        {
                            if (receivedFrame.DATA[1] == HACK_UpdateERR)
                            {
                                ExitUploadWithError("Load Error - Illegal memory address");
                            }
                            else
                            {
                                iSequence = SEQ_UPDATE.ACK_HCMD_UpdateSize;
                                WriteNormalFrame(thisUpdate.GetBytes(HCMD_UpdateSize));
                            }

                            break;
                        }

                    case SEQ_UPDATE.ACK_HCMD_UpdateSize:
                        {
                            if (receivedFrame.DATA[1] == HACK_UpdateERR)
                            {
                                ExitUploadWithError("Size Error - Data will not fit in device");
                            }
                            else
                            {
                                iSequence = SEQ_UPDATE.ACK_HCMD_UpdateKey;
                                // Rewinds to the start of the buffer before the key and password
                                // steps lead into the data blocks.
                                iPosition = 0;
                                WriteNormalFrame(thisUpdate.GetBytes(HCMD_UpdateKey));
                            }

                            break;
                        }

                    case SEQ_UPDATE.ACK_HCMD_UpdateKey:
                        {
                            if (receivedFrame.DATA[1] == HACK_UpdateERR)
                            {
                                ExitUploadWithError("Key Error - Incorrect update key");
                            }
                            else
                            {
                                iSequence = SEQ_UPDATE.ACK_HCMD_UpdatePass;
                                // A password the user chose to reuse replaces this item's password
                                // before the password step.
                                if (tempPW != 0u)
                                {
                                    thisUpdate.ShortPW = tempPW;
                                }

                                bPasswordFirstAttempt = true;
                                WriteNormalFrame(thisUpdate.GetBytes(HCMD_UpdatePass));
                                // The 1000 ms timeout lets TmrTimeout_Tick carry on without a
                                // password when none is set.
                                TimeoutTimer(START, 1000);
                            }

                            break;
                        }

                    case SEQ_UPDATE.ACK_HCMD_UpdatePass:
                        {
                            // A rejected password stops the timeout and asks the user;
                            // PromptForPassword resends the password step.
                            if (receivedFrame.DATA[1] == HACK_UpdateERR)
                            {
                                TimeoutTimer(STOP);
                                PromptForPassword();
                            }
                            else
                            {
                                iPosition = 0;
                                DoFirstFrame();
                            }

                            break;
                        }

                    case SEQ_UPDATE.ACK_HCMD_UpdateData:
                        {
                            // The device's go-ahead after a block's first frame; 0x30 here opens
                            // the stream of consecutive frames, which continues from
                            // DataSendSuccess callbacks.
                            if (receivedFrame.DATA[0] == 0x30)
                            {
                                UpdateProgress("Transferring data...");
                                iSequence = SEQ_UPDATE.ACK_PacketComplete;
                                bPacketInProgress = true;
                                WriteNextFrame();
                            }

                            break;
                        }

                    // The device acknowledges each 512-byte block; on OK another block starts, or
                    // the item ends once the whole buffer is sent.
                    case SEQ_UPDATE.ACK_PacketComplete:
                        {
                            bPacketInProgress = false;
                            if (receivedFrame.DATA[1] == HACK_UpdateERR)
                            {
                                TimeoutTimer(STOP);
                                ExitUploadWithError("Transfer Error - Aborting");
                            }
                            else if (receivedFrame.DATA[1] == HACK_UpdateOK)
                            {
                                // The last frame is zero-padded, so iPosition may pass the end;
                                // hence the >= test against the length.
                                if (iPosition >= thisUpdate.BufferArray.Length)
                                {
                                    iSequence = SEQ_UPDATE.ACK_HCMD_UpdateEnd;
                                    bPacketInProgress = false;
                                    // nothing more to do, finish it
                                    TimeoutTimer(STOP);
                                    UpdateProgress(UPLOAD_COMPLETE, false);
                                    UpdateProgressbar(100);

                                    // if this is the BOOT firmware or firmware for the bootstrap processor, need to reset the USB device at the end
                                    ResetUSBNeeded = thisUpdate.IsBootFirmware && (thisUpdate.TargetHID >> 4) == 0x50;

                                    // The session stays open for the next item only when it is
                                    // checked and has the same UID and the same HID apart from the
                                    // low nibble; boot firmware, 0x50-family targets or any other
                                    // next item send the end command and wait the reset delay
                                    // first.
                                    if (thisUpdate.IsBootFirmware || (thisUpdate.TargetHID >> 4 == 0x50) || (((iUploadIndex + 1 < uploadList.Count) && (uploadList[iUploadIndex + 1].Checked == true) && (uploadList[iUploadIndex + 1].TargetUID == thisUpdate.TargetUID) && ((uploadList[iUploadIndex + 1].TargetHID & 0xFF0) == (thisUpdate.TargetHID & 0xFF0))) == false))
                                    {
                                        if (thisUpdate.AncientDeviceID.Length > 0)
                                            ancientDeviceSuccessfullyUpdated = true;
                                        WriteNormalFrame(new List<byte> { 1, HCMD_UpdateEnd });
                                        TimeoutTimer(START, (int)GetResetDelay((short)workingHID));
                                    }
                                    else
                                    {
                                        PerformUpdate(); // anything selected to do?
                                    }
                                }
                                else
                                {
                                    DoFirstFrame();
                                    iSequence = SEQ_UPDATE.ACK_HCMD_UpdateData;
                                }
                            }

                            break;
                        }

                    // The end command was acknowledged, so the reset delay starts; its timeout
                    // continues with the next item via PerformUpdate.
                    case SEQ_UPDATE.ACK_HCMD_UpdateEnd:
                        {
                            if (receivedFrame.DATA[1] == HACK_UpdateERR)
                            {
                                TimeoutTimer(STOP);
                                ExitUploadWithError("End error - Transfer did not end correctly");
                            }
                            else
                            {
                                TimeoutTimer(START, (int)GetResetDelay((short)workingHID));
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Handles an identify reply from one of the two older devices; calls from the USB thread
        /// are passed to the UI thread, and if that call throws it is dropped.
        /// </summary>
        private void AddNewLegacyIdentifyData(CANframe identifyFrame)
        {
            if (InvokeRequired)
            {
                try
                {
                    var d = new startAddNewLegacyIdentifyData(AddNewLegacyIdentifyData);
                    Invoke(d, new object[] { identifyFrame });
                }
                catch
                {
                }

                return;
            }

            var newIdentObject = new IdentifyData(identifyFrame);
            if (AddNewIdentifyItemToList(newIdentObject))
            {
                // current local firmware matches this device with an older configuration?
                // ...and the device is bootstrap or application?
                var HIDafterBootFirmwareUpdated = ancientDeviceHIDMapping[newIdentObject.HID];
                // Only boot firmware with the device's hardware version whose file name starts
                // with the device HID in hex and an underscore, e.g. "E10_", is queued.
                var matchingLocalFirmwares = localMatchingFirmwares.Where(firmware => (firmware.isBoot && (firmware.Version_HW == newIdentObject.HardwareVersion)) && firmware.Name.StartsWith(string.Format("{0:X}_", newIdentObject.HID)));
                if (matchingLocalFirmwares is not null && matchingLocalFirmwares.Count() > 0)
                {
                    rlvUpdate.BeginUpdate();
                    List<DeviceUploadData> newFirmwareUploads = new();
                    matchingLocalFirmwares.ForEach(firmware =>
                    {
                        for (int i = 0; i < firmware.DataList.Count; i++)
                        {
                            {
                                byte[] buffer = firmware.DataList[i];
                                // In this initializer TargetUID is set before Checked, so the item
                                // is already targeted when it is checked; otherwise the Checked
                                // setter would ignore the value.
                                DeviceUploadData newItem = new(ref buffer, shortPW)
                                {
                                    TargetHID = (ushort)(firmware.isBoot ? 0x100 : 0),
                                    TargetUID = firmware.isBoot ? newIdentObject.HID : HIDafterBootFirmwareUpdated,
                                    Checked = true,
                                    IsLocalFirmwareFile = true,
                                    IsBootFirmware = firmware.isBoot,
                                    AncientDeviceID = string.Format("{0:X}", newIdentObject.HID)
                                };

                                newFirmwareUploads.Add(newItem);
                                // Untargeted uploads of the same family are tagged with the older
                                // device's HID, so they show as waiting until that firmware update
                                // succeeds.
                                uploadList.ForEach(uploadItem =>
                                {
                                    if (uploadItem.Target.Contains("---"))
                                    {
                                        if ((uploadItem.HID >> 4) == (newItem.HID >> 4))
                                        {
                                            uploadItem.AncientDeviceID = string.Format("{0:X}", newIdentObject.HID);
                                        }
                                    }
                                });
                                bAutoUpload = false;
                            }
                        }
                    });
                    // The new firmware rows go before all existing rows so they upload first; the
                    // list is rebuilt and rebound.
                    newFirmwareUploads.AddRange(uploadList);
                    uploadList = new BindingList<DeviceUploadData>(newFirmwareUploads);
                    rlvUpdate.DataSource = uploadList;
                    rlvUpdate.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Returns false for a HID and UID pair already listed. The older devices' fixed reply
        /// addresses are rewritten to their own HID first, so repeat replies are caught, and the
        /// duplicate check is skipped when cbIgnoreDuplicates is checked or the list is empty.
        /// </summary>
        private bool AddNewIdentifyItemToList(IdentifyData newIdentObject)
        {
            if (newIdentObject.Address == "E10:000100")
            {
                newIdentObject.HID = 0xE10;
                newIdentObject.UID = 0x100E10u;
            }

            if (newIdentObject.Address == "E30:000100")
            {
                newIdentObject.HID = 0xE30;
                newIdentObject.UID = 0x100E30u;
            }

            bool alreadyInTheList = false;
            if (!cbIgnoreDuplicates.Checked && rlvIdentify.Items != null && rlvIdentify.Items.Count > 0)
            {
                foreach (var i in identData)
                {
                    if ((i.HID == newIdentObject.HID) && (i.UID == newIdentObject.UID))
                    {
                        alreadyInTheList = true;
                        break;
                    }
                }
            }

            if (alreadyInTheList)
                return false;

            rlvIdentify.BeginUpdate();
            // always fires, add device to list
            identData.Add(newIdentObject);
            // Keeps the list sorted by address; identData becomes a new list, so the binding is
            // renewed.
            identData = new BindingList<IdentifyData>(identData.OrderBy(x => x.Address).ToList());
            rlvIdentify.DataSource = identData;
            rlvIdentify.EndUpdate();
            return true;
        }

        /// <summary>
        /// Adds a discovery reply; in push mode it then assigns the new device to uploads with the
        /// same HID, or clears their target when several devices share that HID. Calls from the USB
        /// thread are passed to the UI thread.
        /// </summary>
        private void AddNewIdentifyData(CANframe identifyFrame)
        {
            if (InvokeRequired)
            {
                try
                {
                    var d = new startAddNewIdentifyData(AddNewIdentifyData);
                    Invoke(d, new object[] { identifyFrame });
                }
                catch
                {
                }

                return;
            }

            var newIdentObject = new IdentifyData(identifyFrame);
            if (AddNewIdentifyItemToList(newIdentObject))
            {
                // In pull mode every newly found device starts out checked.
                if (bPullRequest)
                    rlvIdentify.CheckAllItems();

                if (gbUpload.Visible)
                {
                    // check for duplicates by matching up with the uploadList on the screen
                    var identifiedDevices = identData.Where(ident => ident.HID == newIdentObject.HID);
                    // This filter also assigns targets to items waiting on an older device update;
                    // LINQ runs it again on each Count() and ForEach, so that assignment must stay
                    // repeatable.
                    var uploadsForTheseIdenifiedDevices = uploadList.Where(uploadItem =>
                    {
                        if (uploadItem.IsLocalFirmwareFile)
                            return false;

                        bool ancientTargetAssigned = false;
                        if (ancientDeviceSuccessfullyUpdated && uploadItem.AncientDeviceID.Length > 0 && (uploadItem.HID >> 4) == (newIdentObject.HID >> 4))
                        {
                            uploadItem.AncientDeviceID = "";
                            // assign expected HID and UID
                            uploadItem.TargetHID = newIdentObject.HID;
                            uploadItem.TargetUID = newIdentObject.UID;
                            ancientTargetAssigned = true;
                        }

                        return (uploadItem.HID == newIdentObject.HID) | ancientTargetAssigned;
                    });
                    if (uploadsForTheseIdenifiedDevices is not null && uploadsForTheseIdenifiedDevices.Count() > 0 && !(identifiedDevices.Count() < 0))
                    {
                        // A single device with this HID becomes the target; with several, the UID
                        // is cleared so the user must choose, and the rows say a duplicate was
                        // found.
                        if (identifiedDevices.Count() == 1)
                        {
                            uploadsForTheseIdenifiedDevices.ForEach(uploadItem =>
                            {
                                uploadItem.TargetUID = newIdentObject.UID;
                                uploadItem.DuplicateDevicesFound = false;
                            });
                        }
                        else if (identifiedDevices.Count() > 1)
                        { // duplicate HID, the user must select a target
                            uploadsForTheseIdenifiedDevices.ForEach(uploadItem =>
                            {
                                uploadItem.TargetUID = 0u;
                                uploadItem.DuplicateDevicesFound = true;
                            });
                        }
                    }
                }
            }

            // Calibration is allowed only when exactly one device with HID>>4 of 0x21 is online;
            // CurrentMatrixHID keeps the last one found.
            short UICD = 0;
            if (identData.Count > 0)
            {
                foreach (var i in identData)
                {
                    if ((i.HID >> 4) == 0x21)
                    {
                        UICD += 1;
                        CurrentMatrixHID = (short)i.HID;
                    }
                }
            }

            SetCalibrationEnabled(UICD == 1, true);
            RefreshUpdateList();
        }

        /// <summary>
        /// Runs when discovery settles or a target is assigned: it adds newer local firmware for
        /// online targets, drops or confirms incompatible uploads, and may start an automatic
        /// upload once every item has a target.
        /// </summary>
        private void CheckLocalFirmwares()
        {
            bool bAllTargetsFound;
            if (cbUpdateFirmware.Checked && !bPullRequest)
            {
                var newFirmwareUploads = new List<DeviceUploadData>();
                var bootFirmwareAdded = new List<string>();

                foreach (DeviceUploadData fileToBeUploaded in uploadList)
                {
                    if (!fileToBeUploaded.IsLocalFirmwareFile)
                    {
                        var matchingDevice = identData.FirstOrDefault(identifiedDevice => identifiedDevice.Address == fileToBeUploaded.Target);
                        if (matchingDevice is not null)
                        {
                            // check if there are any local firmware files that can be used for upload
                            localMatchingFirmwares.Where(firmware => firmware.Target == fileToBeUploaded.TargetHID >> 4 && firmware.Version_HW == matchingDevice.HardwareVersion).ForEach(firmware =>
                            {
                                // Firmware is newer when its version exceeds the device's boot or
                                // firmware version and the device's version low nibble is below
                                // 0xA, e.g. device 0x0123 and file 0x0124 qualify. Application
                                // firmware is also added whenever boot firmware was already added
                                // for that device.
                                bool newVersionAvailable = (firmware.isBoot && ((matchingDevice.Boot & 0xF) < 0xA) && firmware.Version > matchingDevice.Boot) | (!firmware.isBoot && ((matchingDevice.Firm & 0xF) < 0xA) && firmware.Version > matchingDevice.Firm);
                                bool bootFirmwareAddedForDevice = !firmware.isBoot & bootFirmwareAdded.Contains(string.Format("{0:X3}:{1:X6}", matchingDevice.HID, matchingDevice.UID));

                                if (!newVersionAvailable && !bootFirmwareAddedForDevice)
                                {
                                    return;
                                }

                                // Non-application firmware whose compatibility number differs from
                                // the device's needs a Yes; zero on either side skips the
                                // question.
                                if (firmware.isBoot || !((firmware.HCDType != HCD_TYPES.HCD_TYPE_APP) && firmware.Compat != 0 && matchingDevice.Compat != 0 && firmware.Compat != matchingDevice.Compat)
                                    || MessageBox.Show($"The data being uploaded for {matchingDevice.Description} {matchingDevice.Address} is not compatible with the firmware currently in the target.\r\n" + $"Target compatibility number: {matchingDevice.Compat}\r\n" + $"Update compatibility number: {firmware.Compat}\r\n" + "Are you sure you wish to proceed?", "WARNING – Incompatible Configuration!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    // clear the auto Upload flag when adding local firmware
                                    bAutoUpload = false;
                                    for (int i = 0, loopTo = firmware.DataList.Count - 1; i <= loopTo; i++)
                                    {
                                        {
                                            byte[] buffer = firmware.DataList[i];
                                            // TargetUID is set before Checked here too; the
                                            // checked state is copied from an existing local row
                                            // of the same kind for this device, defaulting to
                                            // checked.
                                            DeviceUploadData newItem = new(ref buffer, shortPW)
                                            {
                                                TargetHID = matchingDevice.HID,
                                                TargetUID = matchingDevice.UID,
                                                Checked = uploadList.FirstOrDefault(uploadItem => (uploadItem.IsLocalFirmwareFile == true) && (uploadItem.IsBootFirmware == firmware.isBoot) && (uploadItem.TargetUID == matchingDevice.UID))?.Checked ?? true,
                                                IsLocalFirmwareFile = true,
                                                IsBootFirmware = firmware.isBoot
                                            };

                                            newFirmwareUploads.Add(newItem);
                                            if (firmware.isBoot)
                                            {
                                                bootFirmwareAdded.Add(newItem.Target);
                                            }
                                        }
                                    }
                                }
                            });
                        }
                    }
                }

                if (newFirmwareUploads.Count > 0)
                {
                    btUpdate.Text = UPLOAD_BUTTON_TEXT;
                    rlvUpdate.BeginUpdate();
                    newFirmwareUploads.ForEach(InsertLocalFirmwareUpload);
                    // Inserting can create rows equal to existing ones; Distinct with the item
                    // comparer keeps the first of each.
                    uploadList = new BindingList<DeviceUploadData>(uploadList.Distinct(new UploadBytesDistinctItemComparer()).ToList());
                    rlvUpdate.DataSource = uploadList;
                    rlvUpdate.EndUpdate();
                }
            }

            // remove uploads that are incompatible with their targets, if the user declines them
            if (!bPullRequest)
            {
                // Walks backwards so RemoveAt does not shift rows still to be checked.
                for (int i = uploadList.Count - 1; i >= 0; i -= 1)
                {
                    var identifiedDevice = identData.FirstOrDefault(x => x.Address == uploadList[i].Target);
                    // skip duplicates
                    bool identNext = (i - 1 >= 0) && (uploadList[i].TargetHID == uploadList[i - 1].TargetHID);

                    // if it's in the up-check list and it is on the network
                    if ((identifiedDevice is not null) && uploadList[i].Checked)
                    {
                        // Application data must match the device's hardware version and HID
                        // family; users without the engineering flag cannot go on, and engineering
                        // users must confirm twice.
                        if (uploadList[i].HCDType == HCD_TYPES.HCD_TYPE_APP && (identifiedDevice.HardwareVersion != uploadList[i].Version_HW || (identifiedDevice.HID >> 4) != (uploadList[i].HID >> 4)))
                        {
                            if ((frmMain.UserAuth & frmMain.UA_ENG) == 0u)
                            {
                                MessageBox.Show($"The {uploadList[i].Description} update is not compatible with the {identifiedDevice.Description} {identifiedDevice.Address} device hardware!\r\n\r\n" + $"Update hardware version: {uploadList[i].Version_HW}\r\n" + $"Target hardware version: {identifiedDevice.HardwareVersion}\r\n" + "\r\nThis update is not allowed.", "WARNING – INCOMPATIBLE HARDWARE!!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                uploadList.RemoveAt(i);
                                continue;
                            }
                            else if (System.Windows.Forms.MessageBox.Show($"The {uploadList[i].Description} update is not compatible with the {identifiedDevice.Description} {identifiedDevice.Address} device hardware!\r\n\r\n" + $"Update hardware version: {uploadList[i].Version_HW}\r\n" + $"Target hardware version: {identifiedDevice.HardwareVersion}\r\n" + "\r\nCONTINUING MAY CAUSE PHYSICAL DAMAGE!\r\n\r\nAre you certain you wish to proceed?", "WARNING – INCOMPATIBLE HARDWARE!!", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                            {
                                uploadList.RemoveAt(i);
                                continue;
                            }
                            else if (System.Windows.Forms.MessageBox.Show($"Proceeding with this update may have dire consequences!\r\n\r\nAre you ABSOLUTELY CERTAIN that you wish to proceed?", "FINAL WARNING – Incompatible Hardware!", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                            {
                                uploadList.RemoveAt(i);
                                continue;
                            }
                        }
                        if ((uploadList[i].Compat != identifiedDevice.Compat || identifiedDevice.HID >> 4 != uploadList[i].HID >> 4) && !(uploadList[i].IsBootFirmware || uploadList[i].IsLocalFirmwareFile || identNext))
                        {
                            bool skiplFrame = false;
                            // Devices with HID 0x200 to 0x21F are never asked about compatibility
                            // numbers.
                            if (identifiedDevice.HID < 0x200 || identifiedDevice.HID > 0x21F)
                            { // don't ask for matrix displays
                                skiplFrame = (System.Windows.Forms.MessageBox.Show($"The {uploadList[i].Description} {(uploadList[i].HCDType == HCD_TYPES.HCD_TYPE_CFG ? "config " : "")}" +
                                    $" data being uploaded for {identifiedDevice.Description} {identifiedDevice.Address} is not compatible with the firmware currently in the target.\r\n\r\n" + $"Update compatibility number: {uploadList[i].Compat}\r\n" + $"Target compatibility number: {identifiedDevice.Compat}\r\n" + "\r\nAre you sure you wish to proceed?", "WARNING – Incompatible Configuration!", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) ==
                                    System.Windows.Forms.DialogResult.No);
                            }
                            if (skiplFrame)
                            {
                                uploadList.RemoveAt(i);
                            }
                        }
                    }
                }
            }

            bAllTargetsFound = true;
            foreach (DeviceUploadData uploads in uploadList)
            {
                if (uploads.Target.Contains("---"))
                {
                    bAllTargetsFound = false;
                    break;
                }
            }
            // Starts the automatic upload only once, only if every item has a target and no manual
            // target choice was made.
            if (bAutoUpload && (uploadList.Count > 0) && !bAutoUploadStarted && bAllTargetsFound)
            {
                bAutoUploadStarted = true;
                btUpdate.PerformClick();
            }
        }

        /// <summary>
        /// Begin/End with nothing between makes the upload list redraw after item properties
        /// changed without change notifications.
        /// </summary>
        private void RefreshUpdateList()
        {
            if (InvokeRequired)
            {
                var d = new startRefreshUpdateList(RefreshUpdateList);
                Invoke(d);
                return;
            }

            // triggers redrawing items because of bulk list updating
            rlvUpdate.BeginUpdate();
            rlvUpdate.EndUpdate();
        }

        /// <summary>
        /// Shown on the UI thread; Cancel ends the item with an error. Otherwise the typed password
        /// is hashed, optionally kept for later items, and the password step is resent with a 1000
        /// ms timeout.
        /// </summary>
        private void PromptForPassword()
        {
            if (InvokeRequired)
            {
                var d = new startPromptForPassword(PromptForPassword);
                Invoke(d);
                return;
            }

            using (var aPasswordBox = new frmEnterPassword())
            {
                tempPW = 0u;
                if (bPasswordFirstAttempt == false)
                {
                    aPasswordBox.lblIncorrect.Visible = true;
                }

                aPasswordBox.ShowDialog(this);
                if (aPasswordBox.DialogResult == DialogResult.Cancel)
                {
                    ExitUploadWithError("Password mismatch.");
                    return;
                }
                else
                {
                    thisUpdate.ShortPW = Utilities.getPWcrc(aPasswordBox.txtPassword.Text);
                    if (aPasswordBox.cbUseForRemaining.Checked)
                    {
                        tempPW = thisUpdate.ShortPW;
                    }

                    bPasswordFirstAttempt = false;
                    WriteNormalFrame(thisUpdate.GetBytes(HCMD_UpdatePass));
                    TimeoutTimer(START, 1000);
                }
            }
        }

        // timeout
        private void TimeoutTimer(bool startTimer = true, int timeout = 100)
        {
            // Always stops the timer first, so every call replaces any earlier schedule; STOP only
            // cancels.
            if (InvokeRequired)
            {
                var d = new TimeoutTimerDelegate(TimeoutTimer);
                Invoke(d, new object[] { startTimer, timeout });
            }
            else
            {
                // re-schedules timeout
                tmrTimeout.Stop();
                if (startTimer)
                {
                    tmrTimeout.Interval = timeout;
                    tmrTimeout.Start();
                }
            }
        }

        /// <summary>
        /// The timer is one-shot: it stops first and then acts on whatever step got no reply.
        /// </summary>
        private void TmrTimeout_Tick(object sender, EventArgs e)
        {
            tmrTimeout.Stop();
            switch (iSequence)
            {
                // No discovery reply arrived within the refresh window, so the run ends with no
                // device found.
                case SEQ_UPDATE.IDLE:
                    {
                        sharedUSB.logDebug($"Refresh items timed out. sharedUSB.winUsbHandle.IsInvalid: {sharedUSB.winUsbHandle.IsInvalid} sharedUSB.deviceReady: {sharedUSB.deviceReady}");
                        Utilities.WriteTransferLog("Refresh items timed out.");
                        if (CanFocus)
                            _ = MessageBox.Show(this, "No RENMETIX-DNA devices detected.", "Device Not Found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        ExitUploadWithError("Device Not Found");
                        UpdateCleanup(false);
                        break;
                    }

                case SEQ_UPDATE.ACK_Ident_Responded:
                    {
                        // After an update-begin retry, a rediscovered device with the same HID
                        // family and the same low 12 UID bits replaces the target of every checked
                        // item aimed at the old UID, and the upload restarts.
                        if (UpdateBeginFailedRetryNeeded)
                        {
                            var matchingDevice = identData.FirstOrDefault(IsCurrentUploadTarget);
                            if (matchingDevice is not null)
                            {
                                var oldUID = thisUpdate.TargetUID;
                                uploadList.Where(uploadItem => uploadItem.Checked && (uploadItem.TargetUID == oldUID)).ForEach(uploadItem =>
                                {
                                    uploadItem.TargetHID = matchingDevice.HID;
                                    uploadItem.TargetUID = matchingDevice.UID;
                                });
                                ResetWorkingCID();
                            }

                            StartNewUpload();
                        }
                        else
                        {
                            // Normal end of the discovery window: the sequence goes back to IDLE
                            // and uploads are checked against the devices found.
                            iSequence = SEQ_UPDATE.IDLE;
                            CheckLocalFirmwares();
                        }

                        break;
                    }

                // No readback reply within 200 ms: the device is marked rejected, unchecked, and
                // the next one is pulled.
                case SEQ_UPDATE.ACK_Readback:
                    {
                        if (rlvIdentify.CheckedItems.Count > 0)
                        {
                            ((IdentifyData)rlvIdentify.CheckedItems[0].DataBoundItem).Status = READBACK_MESSAGES.Rejected;
                            rlvIdentify.CheckedItems[0].CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                        }
                        PullNextDevice();
                        break;
                    }
                // Update-begin got no reply in 3000 ms. Retries go in order: the same HID with low
                // nibble 0xF (0x120 becomes 0x12F), then rediscovery with the retry flag set, then
                // giving up; the 0xE30 older device is retried directly.
                case SEQ_UPDATE.ACK_HCMD_UpdateBegin:
                    {
                        var hidLowNibbleF = Convert.ToUInt16(thisUpdate.TargetHID | 0xF);

                        // error handling - if the first stage fails, see if we got the device's disco message first
                        // if the device is detected but not ready, it should come back within a few frames, so wait for that
                        // otherwise we'll have to broadcast a message and update the HID + UID in the device list
                        if (UpdateBeginFailedRetryNeeded)
                        {
                            UpdateBeginFailedRetryNeeded = false; // once and only once
                            Utilities.WriteTransferLog("Update begin timed out.");
                            sharedUSB.logDebug($"Update begin timed out. sharedUSB.winUsbHandle.IsInvalid: {sharedUSB.winUsbHandle.IsInvalid} sharedUSB.deviceReady: {sharedUSB.deviceReady}");

                            if (CanFocus)
                                _ = MessageBox.Show(this, "The device did not respond.", "Device Unresponsive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            ExitUploadWithError("Device Unresponsive");
                            UpdateCleanup();
                            tmrTimeout.Stop();
                        }
                        // Ancient ID device targets only show up for 1F messages, because they will not respond to update HCD packets on the network
                        else if (thisUpdate.AncientDeviceID == "E30")
                        {
                            UpdateBeginFailedRetryNeeded = true;
                            StartNewUpload();
                        }
                        else if (thisUpdate.TargetHID == hidLowNibbleF)
                        {
                            UpdateBeginFailedRetryNeeded = true;
                            RefreshItems();
                        }
                        else
                        {
                            // retry with the alternate address
                            thisUpdate.TargetHID = hidLowNibbleF;
                            StartNewUpload();
                        }

                        break;
                    }

                case SEQ_UPDATE.ACK_HCMD_UpdateLoad:
                    {
                        Utilities.WriteTransferLog("Update load timed out,");
                        ExitUploadWithError("Timeout Error");
                        UpdateCleanup();
                        break;
                    }

                // No password reply: the upload carries on when no password is set or the target
                // is an older device, and fails otherwise.
                case SEQ_UPDATE.ACK_HCMD_UpdatePass:
                    {
                        if (shortPW == 0u || thisUpdate.AncientDeviceID.Length > 0)
                        {
                            iPosition = 0;
                            DoFirstFrame();
                        }
                        else
                        {
                            Utilities.WriteTransferLog("Password unsupported.");
                            ExitUploadWithError("Password unsupported");
                        }

                        break;
                    }
                // After a Reset button request, devices are rediscovered.
                case SEQ_UPDATE.ACK_ResetTimedOut:
                    {
                        iSequence = SEQ_UPDATE.IDLE;
                        RefreshItems();
                        break;
                    }

                case SEQ_UPDATE.ACK_HCMD_UpdateData:
                case SEQ_UPDATE.ACK_PacketComplete:
                    {
                        // The timer Tag holds the buffer position of the last block start, so the
                        // log shows where the transfer stopped.
                        Utilities.WriteTransferLog($"A timeout error occurred @ {tmrTimeout.Tag}");
                        ExitUploadWithError("Timeout Error");
                        UpdateCleanup();
                        break;
                    }

                // The reset delay has passed; the USB interface is reset if needed, with handlers
                // moved to the new shared object, and then the next checked item starts.
                case SEQ_UPDATE.ACK_HCMD_UpdateEnd:
                    {
                        if (ResetUSBNeeded)
                        {
                            ResetUSBNeeded = false;
                            ChangeSharedUSBEventHandlers(false);
                            sharedUSB = usbInterface.resetUSBAfterUpload(5000);
                            ChangeSharedUSBEventHandlers(true);
                        }

                        PerformUpdate();
                        break;
                    }
            }
        }

        private void SetClipboard(string s)
        {
            if (InvokeRequired)
            {
                var d = new setClipboardDelegate(SetClipboard);
                Invoke(d, new object[] { s });
            }
            else
            {
                Clipboard.SetText(s);
            }
        }

        /// <summary>
        /// Matches a device with the same HID&gt;&gt;4 and the same low 12 UID bits as the current
        /// target, so it still matches after the device reports its full UID or the alternate HID.
        /// </summary>
        private bool IsCurrentUploadTarget(IdentifyData device) => ((device.HID >> 4) == (thisUpdate.TargetHID >> 4)) && ((device.UID & 0xFFF) == (thisUpdate.TargetUID & 0xFFF));

        /// <summary>
        /// Opens a session with the target using the update-begin command; a 3000 ms timeout drives
        /// the retries in TmrTimeout_Tick.
        /// </summary>
        private void StartNewUpload()
        {
            iSequence = SEQ_UPDATE.ACK_HCMD_UpdateBegin;
            workingHID = thisUpdate.TargetHID;
            workingUID = thisUpdate.TargetUID;
            ResetWorkingCID();
            UpdateProgress("Starting upload...");
            UpdateProgressbar(1);
            sharedUSB.WriteFrame(workingCID, new List<byte> { 1, HCMD_UpdateBegin });
            TimeoutTimer(START, 3000);
        }

        /// <summary>
        /// Starts one 512-byte block with a fixed three-byte header and the next five buffer bytes,
        /// short ones zero-filled, and advances the position by five. Past the end of the buffer it
        /// sends the end command and marks the item complete instead.
        /// </summary>
        private void DoFirstFrame()
        {
            bool lockWasTaken = false;
            try
            {
                // Cancel closes the mutex, so a new one is made before the next block.
                if (PositionUpdateMut.SafeWaitHandle.IsClosed)
                    PositionUpdateMut = new Mutex();
                lockWasTaken = PositionUpdateMut.WaitOne();
                byte[] framePayload = null;
                List<byte> newFrame = null;
                // Item progress from the buffer position plus one, e.g. 256 of 1024 bytes gives
                // 100 * 256 / 1024 + 1 = 26.
                UpdateProgressbar(100 * iPosition / thisUpdate.BufferArray.Length + 1);                
                tmrTimeout.Tag = iPosition;
                TimeoutTimer(START, 3000);

                if (iPosition >= thisUpdate.BufferArray.Length) // THE LAST BYTES WERE SENT
                {                    
                    iSequence = SEQ_UPDATE.ACK_HCMD_UpdateEnd;
                    WriteNormalFrame(new List<byte> { 1, HCMD_UpdateEnd });
                    UpdateProgress(UPLOAD_COMPLETE, false);
                    UpdateProgressbar(100);
         
                    return;
                }

                iSequence = SEQ_UPDATE.ACK_HCMD_UpdateData;
                newFrame = new List<byte>();
                framePayload = new byte[5];
                Array.Copy(thisUpdate.BufferArray, iPosition, framePayload, 0, Math.Min(5, thisUpdate.BufferArray.Length - iPosition));
                {
                    newFrame.AddRange(new List<byte> { 0x12, 1, HCMD_UpdateData });
                    newFrame.AddRange(framePayload);
                    iPosition += 5;
                    iFrameSequence = 0;
                    WriteNormalFrame(newFrame);
                    if (lockWasTaken == true)
                        PositionUpdateMut.ReleaseMutex();
                }
            }
            catch (Exception)
            {
                if (lockWasTaken == true)
                    PositionUpdateMut.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sends one consecutive frame of up to seven bytes after a header of 0x20 plus the
        /// sequence nibble. It stops at the next multiple of 512 or at the end of the buffer and
        /// clears bPacketInProgress there, so no more frames follow until the device acknowledges
        /// the block.
        /// </summary>
        private void WriteNextFrame()
        {            
            if (PositionUpdateMut.SafeWaitHandle.IsClosed)
                return;
            PositionUpdateMut.WaitOne();
            // At a block boundary, or once streaming was stopped, nothing is sent.
            if ((iPosition % 512 == 0) | (bPacketInProgress == false))
            {
                bPacketInProgress = false;
                PositionUpdateMut.ReleaseMutex();
            }
            else
            {
                var chars = new List<byte>();
                chars.AddRange(new List<byte>() { (byte)(0x20 | (++iFrameSequence & 0xF)) });
                // From position 509 the frame takes bytes 509 to 511 and stops at 512; bytes
                // beyond the end of the buffer are sent as zero.
                for (byte i = 0; i <= 6; i++)
                {
                    if (((iPosition + i) % 512 != 0) && !(iPosition + (chars.Count - 1) > thisUpdate.BufferArray.Length))
                    {
                        if (iPosition + i <= thisUpdate.BufferArray.GetUpperBound(0))
                        {
                            chars.Add(thisUpdate.BufferArray[iPosition + i]);
                        }
                        else
                        {
                            chars.Add(0);
                        }
                    }
                    else
                    {
                        bPacketInProgress = false;
                        break;
                    }
                }

                // Advances by the data bytes sent, not counting the header byte.
                iPosition += chars.Count - 1;
                WriteNormalFrame(chars);
                // A cancel may close the mutex during the send; the release is then skipped.
                if (PositionUpdateMut.SafeWaitHandle.IsClosed)
                    return;
                PositionUpdateMut.ReleaseMutex();
            }
        }

        /// <summary>
        /// Busy-waits until ticksPerFrame has passed since the last frame, then sends to
        /// workingCID; the first call after the stopwatch starts waits a full gap.
        /// </summary>
        private bool WriteNormalFrame(List<byte> b)
        {
            if (!stopwatch.IsRunning)
            {
                stopwatch.Restart();
            }

            while (stopwatch.ElapsedTicks < ticksPerFrame) { }

            stopwatch.Restart();
            return sharedUSB.WriteFrame(workingCID, b);
        }

        /// <summary>
        /// Data bytes 3 to 5 are signed acceleration values in steps of 1/21 g, e.g. 21 reads +1.00
        /// g; byte 6 is the temperature in whole degrees.
        /// </summary>
        private void UpdateCalibrationLabels(byte[] responseData)
        {
            if (InvokeRequired)
            {
                var d = new updateCalibrationLabelsDelegate(UpdateCalibrationLabels);
                Invoke(d, new object[] { responseData });
            }
            else
            {
                lblCalibrationInfo.Text = "Place Matrix Display face down on a level surface and click the \"Calibrate Matrix Down Position\" button below.\n\n";
                lblCalibrationData.Text = "Calibration data:\n\n";
                SetCalibrationLabel(ref lblX, "X: ", (sbyte)responseData[3] / 21m, -0.05m, 0.05m, " g  (nominally 0.00)");
                SetCalibrationLabel(ref lblY, "Y: ", (sbyte)responseData[4] / 21m, -0.05m, 0.05m, " g  (nominally 0.00)");
                SetCalibrationLabel(ref lblZ, "Z: ", (sbyte)responseData[5] / 21m, 0.95m, 1.05m, " g  (nominally 1.00)");
                SetCalibrationLabel(ref lblT, "T: ", (sbyte)responseData[6], 0m, 50m, " °C   (should be within 3°C of case temperature)");
            }
        }

        /// <summary>
        /// The temperature label, whose name ends in 'T', shows whole numbers, others two decimals.
        /// Non-negative values get a leading "+"; values at or beyond either limit turn red, e.g. X
        /// = 1/21 = 0.0476 shows +0.05 but stays normal because 0.0476 &lt; 0.05.
        /// </summary>
        private void SetCalibrationLabel(ref Label Lbl, string pre, decimal value, decimal min, decimal max, string post)
        {
            if (Lbl.Name.ToCharArray().Last() == 'T')
            {
                var formattedValue = value.ToString("f0");
                Lbl.Text = pre + (value >= 0 ? "+" : " ") + formattedValue + post;
            }
            else
            {
                var formattedValue = value.ToString("f2");
                Lbl.Text = pre + (value >= 0 ? "+" : " ") + formattedValue + post;
            }

            Lbl.ForeColor = (value <= min) | (value >= max) ? Color.Red : SystemColors.WindowText;
            Lbl.Visible = true;
        }

        /// <summary>
        /// The flag picks the control: true toggles the matrix mode button, false the calibrate
        /// button.
        /// </summary>
        private void SetCalibrationEnabled(bool Enabled, bool CalibrationMatrix)
        {
            if (InvokeRequired)
            {
                var d = new setCalibrationEnabledelegate(SetCalibrationEnabled);
                Invoke(d, new object[] { Enabled, CalibrationMatrix });
            }
            else
            {
                if (CalibrationMatrix)
                {
                    btCalibrateMatrix.Enabled = Enabled;
                }
                else
                {
                    btCalibrate.Enabled = Enabled;
                }
            }
        }

        /// <summary>
        /// Toggles between the device list and the calibration panel; entering calibration starts
        /// the matrix polling loop, and leaving it runs discovery again.
        /// </summary>
        private void BtCalibrateMatrix_Click(object sender, EventArgs e)
        {
            rlvIdentify.Visible = !rlvIdentify.Visible;
            panCalibrateMatrix.Visible = !panCalibrateMatrix.Visible;
            gbUpload.Enabled = !gbUpload.Enabled;
            btRefresh.Enabled = !btRefresh.Enabled;
            cbIgnoreDuplicates.Enabled = !cbIgnoreDuplicates.Enabled;
            btCalibrate.Visible = !btCalibrate.Visible;
            lblX.Visible = false;
            lblY.Visible = false;
            lblZ.Visible = false;
            lblT.Visible = false;

            if (rlvIdentify.Visible)
            {
                btCalibrateMatrix.Text = "Calibrate &Matrix Display";
                RefreshItems();
            }
            else
            {
                btCalibrate.Enabled = false;
                lblCalibrationData.Text = "Entering calibration mode...";
                btCalibrateMatrix.Text = "Exit Calibration Mode";
                sharedUSB.WriteFrame((uint)(0x1A100000 | CurrentMatrixHID), new List<byte> { 1, HCMD_CalibrationPoll });
            }
        }

        /// <summary>
        /// A calibration-mode reply from the matrix clears bUploading in ProcessMessage, after
        /// which poll replies fill the labels again.
        /// </summary>
        private void BtCalibrate_Click(object sender, EventArgs e)
        {
            bUploading = true; // needed to make the response show in the numbers
            lblX.Visible = false;
            lblY.Visible = false;
            lblZ.Visible = false;
            lblT.Visible = false;
            lblCalibrationData.Text = "Calibration in progress...";
            lblCalibrationData.Refresh();
            flpCalibrate.Refresh();
            sharedUSB.WriteFrame((uint)(0x1A100000 | CurrentMatrixHID), new List<byte> { 1, HCMD_CalibrationMode });
        }
    }
}
