/*
 * Serialisable device file types for a project, and how each one turns itself into a device image.
 * The getBIN/getBin methods share one path. CompileLogic runs on the patterns, and an empty list
 * comes back when errorOnLineNumber is set. A settings byte list is then built with AddSetting,
 * AddMessageSettings and AddPinSettings, and BuildImage produces the image, sometimes with extra
 * typed blocks. KeypadFileType and knobFileType share BuildKeypadImage and differ only in whether
 * a data-loss setting goes in. Members marked XmlIgnore hold runtime state that is not saved with
 * the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using static RenveLix.Utilities;

namespace RenveLix
{
    public static partial class Serialise
    {
        /// <summary>The project's system page (zip entry "SYSTEM"): the vehicle diagram and documents.</summary>
        public class SystemFileType : BaseFileType
        {
            /// <summary>None is a text label.</summary>
            public enum LEDColours { None = 0, Red, Amber, Blue, Green, White }

            /// <summary>
            /// Maps each colour to the colour it is drawn in; Amber is drawn as Color.Orange, and
            /// None maps to null because a text label has no LED colour.
            /// </summary>
            public static readonly Dictionary<LEDColours, Color?> LEDColourRefs = new Dictionary<LEDColours, Color?>
            {
                { LEDColours.None, null }, { LEDColours.Red, Color.Red }, { LEDColours.Amber, Color.Orange },
                { LEDColours.Blue, Color.Blue }, { LEDColours.Green, Color.Green }, { LEDColours.White, Color.White }
            };
            public static readonly Size DefaultCustomLabelSize = new Size(120, 30), DefaultCustomLEDSize = new Size(24, 24);

            [Serializable]
            public class CustomDiagramObject
            {
                public LEDColours Colour;
                public string Label;
                public Point VehicleImagePosn;
                public Size VehicleImageSize;
                public double VehicleImageRotation;
            }

            public class PDFDocument
            {
                public string Title;
                public byte[] Data;
                public PDFDocument() { }
                public PDFDocument(string title, byte[] data) { Title = title; Data = data; }
            }

            /// <summary>
            /// Runtime only and not saved, so it is false after every load.
            /// </summary>
            [XmlIgnore] public bool alertShown;
            public string AlertText = "";
            public List<CustomDiagramObject> CustomLEDs = new List<CustomDiagramObject>();
            public List<PDFDocument> PDFDocuments = new List<PDFDocument>();
            public bool showDeviceAddress = true, showDeviceName = true;
            // The diagram panel's width in the SYSTEM page's layout (ucSystem's SplitPanel15).
            public int splitterDistance = 319;
            public byte VehicleImageIndex = 1;
            public int VehicleMargin;
            public double VehicleOpacity = 1;

            private string _vehicleCustomImage;
            private Bitmap _vehicleCustomImageBitmap;
            /// <summary>
            /// The Base64 string is what XML stores; setting either this or the bitmap property
            /// recomputes the other, so loading the file also rebuilds the bitmap.
            /// </summary>
            public string VehicleCustomImage { get => _vehicleCustomImage; set { _vehicleCustomImage = value; _vehicleCustomImageBitmap = Base64ToBitmap(value); } }
            [XmlIgnore] public Bitmap VehicleCustomImageBitmap { get => _vehicleCustomImageBitmap; set { _vehicleCustomImageBitmap = value; _vehicleCustomImage = BitmapToBase64(value); } }

            /// <summary>
            /// Both FileType and uri are set to SYSTEM, the name of the page's zip entry.
            /// </summary>
            public SystemFileType() { FileType = "SYSTEM"; uri = "SYSTEM"; }
        }

        public class KeypadFileType : BaseFileType
        {
            public uint backlight_level;
            /// <summary>The catalogue name (frmMain.AllDevices).</summary>
            public string DeviceName;
            public string SelectedKeypadStyleName;

            public KeypadFileType() { FileType = "v2keypad"; }

            /// <summary>
            /// Looked up by name on every read; null when AllDevices is null or holds no device of
            /// that name.
            /// </summary>
            [XmlIgnore]
            public DeviceConfigArray.Device DeviceReference => frmMain.AllDevices?.FirstOrDefault(d => d.Name == DeviceName);

            /// <summary>
            /// Falls back to the device's default style when no style carries the saved name; null
            /// when the device itself is not found.
            /// </summary>
            public DeviceConfigArray.Style SelectedKeypadStyle()
                => DeviceReference?.Styles?.FirstOrDefault(s => s.Name == SelectedKeypadStyleName) ?? DeviceReference?.GetDefaultStyle();

            /// <summary>
            /// Passes null for dataloss, so a keypad image gets no SET_DATALOSS setting.
            /// </summary>
            public List<byte> getBIN(ref patternParse patterns, uint shortPw, List<byte> rxRemote, byte[] zipped, List<uint> theirAddresses, List<AutocompleteAddress> addressList)
                => BuildKeypadImage(this, patterns, shortPw, rxRemote, zipped, theirAddresses, addressList, backlight_level, null);
        }

        /// <summary>
        /// Settings are appended in this order: data-loss (only when dataloss is not null, its
        /// values becoming the setting's arguments), message settings, backlight, then pin
        /// settings.
        /// </summary>
        internal static List<byte> BuildKeypadImage(BaseFileType keypad, patternParse patterns, uint shortPw, List<byte> rxRemote, byte[] zipped, List<uint> theirAddresses, List<AutocompleteAddress> addressList, uint backlight, uint[] dataloss)
        {
            byte[] logic = keypad.CompileLogic(keypad.hcid, patterns, addressList);
            // A compile error returns an empty list, so no image is built from logic that failed
            // to compile.
            if (keypad.errorOnLineNumber > 0) return new List<byte>();
            var settings = new List<byte>();
            if (dataloss != null) BaseFileType.AddSetting(settings, v2BlockConfig.SET_DATALOSS, dataloss);
            BaseFileType.AddMessageSettings(settings, rxRemote, theirAddresses);
            // The backlight value and its upper 16 bits go in as separate arguments; for example
            // 0x00020050 gives 0x00020050 and 0x0002.
            BaseFileType.AddSetting(settings, v2BlockConfig.SET_BACKLIGHT_LEVEL, backlight, backlight >> 16);
            keypad.AddPinSettings(settings);
            return keypad.BuildImage(keypad.hcid, shortPw, logic, zipped, settings);
        }

        /// <summary>Older keypad files; Utilities.Keypadify turns them into a KeypadFileType on load.</summary>
        public abstract class LegacyKeypadFileType : BaseFileType
        {
            public uint backlight_level;
            public ushort datalossAddress;
            /// <summary>
            /// Only knobFileType packs these into a data-loss setting; the other legacy types shown
            /// do not read them.
            /// </summary>
            public uint datalossTimeout;
        }
        public class KeypadMicFileType : LegacyKeypadFileType { public KeypadMicFileType() { FileType = "v2mic"; } }
        public class KeypadTrioFileType : LegacyKeypadFileType { public KeypadTrioFileType() { FileType = "v2trio"; } }
        public class SlicFileType : LegacyKeypadFileType { public SlicFileType() { FileType = "v2slic"; } }
        public class STCFileType : LegacyKeypadFileType { public STCFileType() { FileType = "v2stc"; } }
        public class MagaFileType : LegacyKeypadFileType { }
        public class knobFileType : LegacyKeypadFileType
        {
            public knobFileType() { FileType = "v2knob"; }

            /// <summary>
            /// Builds the same image as a keypad but adds a data-loss setting from the address, the
            /// timeout, and the timeout's upper 16 bits.
            /// </summary>
            public List<byte> getBIN(ref patternParse patterns, uint shortPw, List<byte> rxRemote, byte[] zipped, List<uint> theirAddresses, List<AutocompleteAddress> addressList)
                => BuildKeypadImage(this, patterns, shortPw, rxRemote, zipped, theirAddresses, addressList, backlight_level, new uint[] { datalossAddress, datalossTimeout, datalossTimeout >> 16 });
        }

        /// <summary>Switch node and JBox2: logic, patterns, data-loss and pin settings.</summary>
        public abstract class IoNodeFileType : BaseFileType
        {
            public ushort datalossAddress;
            public uint datalossTimeout;

            /// <summary>
            /// Compiles and builds with the hcid argument rather than the hcid field, unlike the
            /// keypad and siren paths.
            /// </summary>
            public List<byte> getBin(ushort hcid, patternParse patterns, uint shortPw, byte[] zipped, List<byte> rxRemote, List<uint> theirAddresses, List<AutocompleteAddress> addressList)
            {
                byte[] logic = CompileLogic(hcid, patterns, addressList);
                if (errorOnLineNumber > 0) return new List<byte>();
                var settings = new List<byte>();
                // The data-loss setting always goes in here, with the timeout passed whole and
                // then as its upper 16 bits.
                AddSetting(settings, v2BlockConfig.SET_DATALOSS, datalossAddress, datalossTimeout, datalossTimeout >> 16);
                AddMessageSettings(settings, rxRemote, theirAddresses);
                AddPinSettings(settings);
                return BuildImage(hcid, shortPw, logic, zipped, settings);
            }
        }
        public class SwitchNodeFileType : IoNodeFileType { public SwitchNodeFileType() { FileType = "v2switch"; } }
        public class JBox2FileType : IoNodeFileType { public JBox2FileType() { FileType = "v2jbox2"; } }

        public class jboxFileType : BaseFileType
        {
            public uint dataLossTimeout, doorSwitchTimeout, statusMsgHoldoff, statusMsgPeriod, syncHoldoff;
            public byte doorSwitchInputBit;
            public List<Ports> portInfo = new List<Ports>();

            public jboxFileType() { FileType = "v2jbox"; }

            /// <summary>
            /// No logic and no zipped data go in, so the image carries only settings and the CAN2
            /// port block.
            /// </summary>
            public List<byte> getBIN(ref patternParse patterns, uint shortPw)
            {
                var settings = new List<byte>();
                // The data-loss address is fixed at 0; only the timeout comes from the file.
                AddSetting(settings, v2BlockConfig.SET_DATALOSS, 0, dataLossTimeout, dataLossTimeout >> 16);
                AddSetting(settings, v2BlockConfig.SET_MSG_TRANSMIT, statusMsgPeriod, statusMsgHoldoff);
                AddSetting(settings, v2BlockConfig.SET_INPUT_CONFIG, doorSwitchInputBit, doorSwitchTimeout, doorSwitchTimeout >> 16);
                AddSetting(settings, v2BlockConfig.SET_JBOX_SYNC_CHANNEL, syncHoldoff, syncHoldoff >> 16);
                // The CAN2 block is every port's bytes joined in portInfo order; an empty portInfo
                // gives an empty block.
                return BuildImage(hcid, shortPw, null, null, settings, new KeyValuePair<v2BlockConfig, IEnumerable<byte>>(v2BlockConfig.V2_BLOCK_CAN2, portInfo.SelectMany(p => p.GetBytes())));
            }
        }

        public class SirenFileType : BaseFileType
        {
            /// <summary>A row of the tone table: channel A and B tones, each may play WAV data.</summary>
            public class SirenToneConfig
            {
                /// <summary>The tone titles the channels play: a hcdefs or custom #tone, or a WAV title.</summary>
                public string ToneA { get; set; } = "-";
                public string ToneB { get; set; } = "-";
                public byte[] WAVdataA, WAVdataB;
                /// <summary>
                /// A null array makes the lifted comparison false, so both a missing array and an
                /// empty one return false.
                /// </summary>
                public bool HasWAVData(bool channelA) => (channelA ? WAVdataA : WAVdataB)?.Length > 0;
            }

            /// <summary>The custom "#tone" script.</summary>
            public string customTones;
            public bool reducedSPLWarning;
            /// <summary>
            /// A BindingList raises ListChanged, so a bound grid sees rows being added or removed.
            /// </summary>
            public BindingList<SirenToneConfig> ToneConfig = new BindingList<SirenToneConfig>();
            /// <summary>The V2_BLOCK_M5SIREN_TONE_DATA data uc_Siren builds from ToneConfig.</summary>
            public byte[] WAVdata;

            public SirenFileType() { FileType = "v2siren"; }

            /// <summary>
            /// Besides the logic and settings, adds three blocks: the tone level, the tone data and
            /// the custom tone script.
            /// </summary>
            public List<byte> getBIN(ref patternParse patterns, uint shortPw, List<byte> rxRemote, byte[] zipped, List<uint> theirAddresses, List<AutocompleteAddress> addressList)
            {
                byte[] logic = CompileLogic(hcid, patterns, addressList);
                if (errorOnLineNumber > 0) return new List<byte>();
                var settings = new List<byte>();
                AddMessageSettings(settings, rxRemote, theirAddresses);
                AddPinSettings(settings);
                // reducedSPLWarning becomes a single byte, 1 or 0. A null WAVdata or customTones
                // becomes an empty block, and Encoding.ASCII turns any non-ASCII character in the
                // script into '?'.
                return BuildImage(hcid, shortPw, logic, zipped, settings,
                    new KeyValuePair<v2BlockConfig, IEnumerable<byte>>(v2BlockConfig.V2_BLOCK_M5SIREN_TONE_LVL, new byte[] { (byte)(reducedSPLWarning ? 1 : 0) }),
                    new KeyValuePair<v2BlockConfig, IEnumerable<byte>>(v2BlockConfig.V2_BLOCK_M5SIREN_TONE_DATA, WAVdata ?? new byte[0]),
                    new KeyValuePair<v2BlockConfig, IEnumerable<byte>>(v2BlockConfig.V2_BLOCK_M5SIREN_SEQUENCE, Encoding.ASCII.GetBytes(customTones ?? "")));
            }
        }

        /// <summary>A bus-monitor watch set (.c3dnw).</summary>
        public class BusMonitorFileType : BaseFileType
        {
            /// <summary>A watch button: Address is "HID:M:b[-b]" (Utilities.AddressRegex), Text its label.</summary>
            public class VariableButton : INotifyPropertyChanged
            {
                public event PropertyChangedEventHandler PropertyChanged;
                private string _address = "", _text = "";
                private int? _value;

                /// <summary>
                /// Each of these setters raises PropertyChanged for DisplayText only; no change
                /// event is raised under the names Address, Text or Value.
                /// </summary>
                public string Address { get => _address; set { _address = value; Changed(nameof(DisplayText)); } }
                public string Text { get => _text; set { _text = value; Changed(nameof(DisplayText)); } }
                [XmlIgnore] public int? Value { get => _value; set { _value = value; Changed(nameof(DisplayText)); } }
                /// <summary>Set by the last send or matching frame.</summary>
                [XmlIgnore] public BusMonitor.AnimationColour Animation { get; private set; }

                /// <summary>"label address", as the address box reads it back.</summary>
                [XmlIgnore]
                public string DisplayText => string.IsNullOrEmpty(Address) ? "" : Text == Address || string.IsNullOrEmpty(Text) ? Address : $"{Text} {Address}";

                private void Changed(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
                /// <summary>
                /// Parsed afresh from Address on every use, so an edit to Address takes effect at
                /// once; a null Address is read as empty.
                /// </summary>
                private RenveLix.AddressInfo Info => new RenveLix.AddressInfo(Address ?? "");

                /// <summary>
                /// True only when the parsed address names exactly one bit.
                /// </summary>
                public bool IsSingleBit() => Info.BitField.Count == 1;
                /// <summary>
                /// The CAN id used both for sending and for matching incoming frames.
                /// </summary>
                public uint GetTransmitCID() => Info.getAddress(0);

                /// <summary>Value written into its bits of an 8-byte frame (bit n is bit n%8 of byte n/8).</summary>
                public List<byte> GetTransmitData()
                {
                    var data = new byte[8];
                    List<byte> bits = Info.BitField;
                    // Bit i of Value goes to frame bit bits[i], and the loop stops at the first
                    // position of 64 or more. With bits 9 and 10 and Value 3, byte 1 gets its bits
                    // 1 and 2, so data[1] is 0x06. A null Value sends all zeros.
                    for (int i = 0; i < bits.Count && bits[i] < 64; i++)
                        if (((Value ?? 0) >> i & 1) != 0) data[bits[i] / 8] |= (byte)(1 << bits[i] % 8);
                    return data.ToList();
                }

                /// <summary>
                /// The change is raised even when the colour is the same as before, so a listener
                /// can flash the same colour again.
                /// </summary>
                public void TriggerAnimation(BusMonitor.AnimationColour colour)
                {
                    Animation = colour;
                    Changed(nameof(Animation));
                }

                /// <summary>A frame for this address updates Value from its bits and flashes.</summary>
                public void TriggerMatchingAnimation(FrmUploadHazCANdata.CANframe frame)
                {
                    // Buttons with no address, and frames with any other id, are ignored.
                    if (string.IsNullOrEmpty(Address) || frame.ID != GetTransmitCID()) return;
                    List<byte> bits = Info.BitField;
                    int v = 0;
                    // The inverse of GetTransmitData: with bits 9 and 10 and DATA[1] equal to
                    // 0x04, only the second bit is set, so v is 2.
                    for (int i = 0; i < bits.Count && bits[i] < 64; i++)
                        if ((frame.DATA[bits[i] / 8] >> bits[i] % 8 & 1) != 0) v |= 1 << i;
                    Value = v;
                    // Red when every watched bit is clear, and green otherwise.
                    TriggerAnimation(v == 0 ? BusMonitor.AnimationColour.Red : BusMonitor.AnimationColour.Green);
                }
            }

            /// <summary>
            /// Has no initializer, so it is null until it is set or loaded.
            /// </summary>
            public VariableButton[] ButtonSet;

            public BusMonitorFileType() { FileType = "c3dnw"; }
        }
    }
}
