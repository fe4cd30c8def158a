/*
 * Defines the saved project and device types and the helpers that turn them into device bytes.
 * Bitmaps are kept in XML as base64 PNG strings through BitmapToBase64 and Base64ToBitmap. A
 * device type gathers settings with AddSetting, AddMessageSettings and AddPinSettings, and
 * compiles its logic with CompileLogic. It then passes these, with any extra blocks, to
 * BuildImage, which lays out the blocks, pads them, appends the descriptor, encrypts, and appends
 * the CRC. Ports and PinConfig are rows of the CAN and pin tables, and DeviceConfigArray is the
 * device catalogue read by XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Telerik.WinControls.UI;
using static RenveLix.Utilities;

namespace RenveLix
{
    /// <summary>
    /// The device and project file types. Each is saved and loaded by Utilities with XmlSerializer.
    /// </summary>
    public static partial class Serialise
    {
        /// <summary>
        /// Adds nothing to RenveLix.AddressInfo beyond forwarding its constructor.
        /// </summary>
        public class AddressInfo : RenveLix.AddressInfo
        {
            public AddressInfo(string AddressString, short functionIndex = 0) : base(AddressString, functionIndex) { }
        }

        /// <summary>
        /// Each mode is one bit, so AvailableModes can hold several at once, and getAvailableModes
        /// tests them one at a time.
        /// </summary>
        [Flags]
        public enum PinModes { Null = 0, InputH = 1, InputL = 2, InputLL = 4, OutputH = 8 }
        /// <summary>
        /// Null is the only member, so getAvailableModes(2) always returns an empty array.
        /// </summary>
        [Flags]
        public enum M2PinModes { Null = 0 }
        /// <summary>
        /// These are the bits of ReadOnlyColumns, and isReadOnly maps each one to a property.
        /// </summary>
        [Flags]
        public enum PinConfigColumns { Pin = 1, Name = 2, M2 = 4, Mode = 8, Function = 16, UserParams = 32 }
        /// <summary>Message display fitted; None (= Off) means no display.</summary>
        public enum MatrixType { Off = 0, None = 0, Red = 1, Amber = 2 }
        public static class LEDtype
        {
            public const vantageHeadConfig.VantageLEDtypes Standard = vantageHeadConfig.VantageLEDtypes.ICE;
        }

        internal static string BitmapToBase64(Bitmap bm)
        {
            // Null maps to null, matching Base64ToBitmap, so an unset image comes back unset.
            if (bm == null) return null;
            using (var ms = new MemoryStream())
            {
                bm.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        internal static Bitmap Base64ToBitmap(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            // The decoded image is copied into a new Bitmap so that it no longer needs the stream,
            // which is disposed on return. Text that is not valid base64 throws FormatException.
            using (var ms = new MemoryStream(Convert.FromBase64String(text)))
                return new Bitmap(Image.FromStream(ms));
        }

        [Serializable]
        public class BaseFileType
        {
            /// <summary>
            /// BuildImage uses this as the descriptor name when uri yields none.
            /// </summary>
            public string FileType;
            [XmlIgnore] public string uri;
            /// <summary>
            /// The device id written into every descriptor that BuildImage makes for this file.
            /// </summary>
            public ushort hcid;
            public string notes;
            public string ProjectName;
            public string Source;
            public bool bOpenLast;
            public bool IsInGroup;
            public string functionString;
            public string ArrowChannels;
            public byte keyPrinting;
            public BindingList<PatternData> DoubleHeadConfig;
            public List<PatternDataCondensed> PatDataList;
            /// <summary>
            /// When set, BuildImage writes one pattern block per entry, and CompileLogic reads its
            /// function titles.
            /// </summary>
            [XmlIgnore] public BindingList<PatternData> sessionPatternData;
            public BindingList<PinConfig> PinConfiguration;
            [XmlIgnore] public LogicWorkingValues LogicWorkingVals;
            public Point VehicleImagePosn;
            public Size VehicleImageSize;
            public double VehicleImageRotation;
            public float patternTableFontSize;
            public float pinTableFontSize;
            /// <summary>
            /// Set by CompileLogic; a value above zero is the line where the logic failed.
            /// </summary>
            [XmlIgnore] public int errorOnLineNumber;

            private string _thumbnail, _systemThumbnail;
            private Bitmap _thumbnailBitmap, _systemThumbnailBitmap;
            /// <summary>
            /// The string and bitmap forms stay in step both ways. Loading XML sets the string and
            /// decodes the bitmap, and setting the bitmap re-encodes the string.
            /// </summary>
            public string thumbnail { get => _thumbnail; set { _thumbnail = value; _thumbnailBitmap = Base64ToBitmap(value); } }
            public string systemThumbnail { get => _systemThumbnail; set { _systemThumbnail = value; _systemThumbnailBitmap = Base64ToBitmap(value); } }
            [XmlIgnore] public Bitmap thumbnailBitmap { get => _thumbnailBitmap; set { _thumbnailBitmap = value; _thumbnail = BitmapToBase64(value); } }
            [XmlIgnore] public Bitmap systemThumbnailBitmap { get => _systemThumbnailBitmap; set { _systemThumbnailBitmap = value; _systemThumbnail = BitmapToBase64(value); } }

            [XmlIgnore]
            public short ArrowChannelCount => (short)(ArrowChannels?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length ?? 0);

            public void SetFunctionString(string value) => functionString = value;
            /// <summary>
            /// Null when uri is null, which lets BuildImage fall back to FileType.
            /// </summary>
            public string getTabTitle() => Path.GetFileNameWithoutExtension(uri);
            public bool IsLightbar() => this is LightbarFileType;
            public bool HasPatternData() => sessionPatternData != null;
            public bool HasPinConfig() => PinConfiguration?.Count > 0;

            public string adjustPortNumber(string addressUri, bool isLocalPort) => addressUri;

            // Device binary: no layout beyond the ids in Utilities.v2BlockConfig is known, so every
            // device uses the plainest one they imply. Each block is one word "block id | length in
            // 32-bit words, this word included" (as PatternData.getBin writes its pattern blocks)
            // followed by its data padded to whole words, the blocks in the order v2BlockConfig
            // declares them. In V2_BLOCK_SETTINGS each setting is its id word followed by
            // (id & V2_SETTING_SIZE_MASK) 16-bit values. Zero words pad the blocks so that the
            // descriptor and the image's CRC end a 512-byte block, as a firmware part does
            // (Utilities.GetSeparateUploadParts splits a push or file of several devices there;
            // an opened .c3dnb looks for its descriptor on 64-byte boundaries). The image ends with
            // the 60 bytes of the descriptor FrmUploadHazCANdata reads ("HCDKEY::", name, HID, type
            // HCD_TYPE_CFG, the password hash as the encryption seed), is encrypted and then takes
            // the CRC of its encrypted bytes, the key that completes the descriptor.
            internal static void AddBlock(List<byte> image, v2BlockConfig id, IEnumerable<byte> data)
            {
                // Five data bytes are padded to eight, which is two words, so the header word is
                // id | 3.
                var d = data.ToList();
                while (d.Count % 4 != 0) d.Add(0);
                addUINT32(ref image, (uint)id | (uint)(d.Count / 4 + 1));
                image.AddRange(d);
            }

            /// <summary>Values are 16-bit words; a 32-bit value is passed low word first.</summary>
            internal static void AddSetting(List<byte> settings, v2BlockConfig id, params uint[] words)
            {
                addUINT32(ref settings, (uint)id);
                // The number of values comes from the id's bits under V2_SETTING_SIZE_MASK.
                // Surplus words are dropped, missing ones are written as 0, and each word is cut
                // to 16 bits, so callers split a 32-bit value into x and x >> 16.
                for (int i = 0; i < ((uint)id & (uint)v2BlockConfig.V2_SETTING_SIZE_MASK); i++)
                    addUINT16(ref settings, (ushort)(i < words.Length ? words[i] : 0));
            }

            /// <summary>Settings every logic device carries: which of its messages others read, and the addresses it reads.</summary>
            internal static void AddMessageSettings(List<byte> settings, List<byte> rxRemote, List<uint> theirAddresses)
            {
                uint mask = 0;
                // Each remote message number sets one bit of the mask, and r & 0x1F folds numbers
                // above 31, so 33 sets the same bit as 1. A null or empty list gives mask 0, but
                // the transmit setting is still written.
                rxRemote?.ForEach(r => mask |= 1u << (r & 0x1F));
                AddSetting(settings, v2BlockConfig.SET_MSG_TRANSMIT, mask, mask >> 16);
                // Writes one receive setting per address, in list order, each as its low word then
                // its high word.
                theirAddresses?.ForEach(a => AddSetting(settings, v2BlockConfig.SET_MSG_RECEIVE, a, a >> 16));
            }

            internal void AddPinSettings(List<byte> settings)
            {
                if (PinConfiguration == null) return;
                // i is the pin's row in the table, so a skipped row still advances the index the
                // device sees.
                for (int i = 0; i < PinConfiguration.Count; i++)
                {
                    PinConfig p = PinConfiguration[i];
                    // Rows with no mode write nothing. An output pin sends AmpLimit as its third
                    // word, and other pins send their M2 mode or 0.
                    if (p.ModeIndex.HasValue)
                        AddSetting(settings, v2BlockConfig.SET_INPUT_CONFIG, (uint)i, p.ModeIndex.Value, p.isOutputMode() ? p.AmpLimit : p.ModeM2Index ?? 0);
                }
            }

            /// <summary>Compiles functionString; a logic error sets errorOnLineNumber and gives no bytes.</summary>
            internal byte[] CompileLogic(ushort deviceHcid, patternParse patterns, List<AutocompleteAddress> addressList)
            {
                var logic = new FunctionLogic(functionString, getFunctionTitles(sessionPatternData), PinConfiguration?.ToList(), deviceHcid, addressList ?? new List<AutocompleteAddress>(), false, patterns.getVarbase(deviceHcid), true);
                errorOnLineNumber = logic.ValidLogic();
                // An empty array makes BuildImage skip the logic block, because it writes that
                // block only when it has bytes.
                return errorOnLineNumber > 0 ? new byte[0] : logic.GetFunctionData();
            }

            internal List<byte> BuildImage(ushort deviceHcid, uint shortPw, byte[] logic, byte[] zipped, List<byte> settings, params KeyValuePair<v2BlockConfig, IEnumerable<byte>>[] more)
            {
                var image = new List<byte>();
                // The block order is fixed: logic, patterns, zip, settings, then the extra blocks
                // by ascending id. OrderBy is stable, so extra blocks that share an id keep their
                // given order.
                if (logic?.Length > 0) AddBlock(image, v2BlockConfig.V2_BLOCK_LOGIC, logic);
                // Each pattern writes its own blocks through getBin, with its list index passed as
                // a byte.
                if (sessionPatternData != null)
                    for (int i = 0; i < sessionPatternData.Count; i++) image.AddRange(sessionPatternData[i].getBin((byte)i));
                if (zipped?.Length > 0) AddBlock(image, v2BlockConfig.V2_BLOCK_ZIP_CONFIG, zipped);
                if (settings != null) AddBlock(image, v2BlockConfig.V2_BLOCK_SETTINGS, settings);
                foreach (var block in more.OrderBy(b => (uint)b.Key)) AddBlock(image, block.Key, block.Value);
                while ((image.Count + 64) % 512 != 0) image.Add(0);

                // The descriptor plus CRC is 64 bytes: 8 of key text, 24 of name, 4 of id, 10
                // zero, 2 of type, 8 zero and 4 of hash make 60, plus the 4-byte CRC. The padding
                // before it makes the image end on 512: 1000 bytes of blocks pad to 1472, and 1472
                // + 64 = 1536.
                image.AddRange(Encoding.ASCII.GetBytes("HCDKEY::"));
                // The name is padded with NUL and cut to exactly 24 characters before encoding.
                // ASCII encoding turns any non-ASCII character into '?', so the field is always 24
                // bytes.
                image.AddRange(Encoding.ASCII.GetBytes((getTabTitle() ?? FileType ?? "").PadRight(24, '\0').Substring(0, 24)));
                addUINT32(ref image, deviceHcid);
                image.AddRange(new byte[10]);
                addUINT16(ref image, (ushort)FrmUploadHazCANdata.HCD_TYPES.HCD_TYPE_CFG);
                image.AddRange(new byte[8]);
                addUINT32(ref image, getPasswordHash(shortPw));
                // Taken before encryption and CRC, so it holds the padding and descriptor but no
                // CRC. getBIN and getConfigBin return a copy of it when asked for unencrypted
                // bytes.
                lastUnencryptedByteStream = new List<byte>(image);
                image = encryptBytes(image);
                // The CRC is computed over the encrypted bytes and appended after encryption.
                addUINT32(ref image, crc32calc(image.ToArray(), (uint)image.Count));
                return image;
            }
        }

        public class LogicWorkingValues : ICloneable
        {
            public int SelectionStart, SelectionLength, VerticalScrollPosition;
            public string FunctionString;
            /// <summary>
            /// A shallow copy of all four fields.
            /// </summary>
            public object Clone() => MemberwiseClone();
        }

        /// <summary>
        /// A CAN input/status row: Inputs/Masks are the 64-bit ValueHi:ValueLo and MaskHi:MaskLo in
        /// hex; Addr carries 0x4000 above the displayed 14-bit address.
        /// </summary>
        public class Ports
        {
            public string Name;
            public ushort Addr, functionVal;
            public uint MaskLo, MaskHi, ValueLo, ValueHi, MaskStatus, MaskHiStatus, ValueStatus, ValueHiStatus;

            public Ports() { }
            /// <summary>
            /// MaskHiStatus and ValueHiStatus are not parameters here and stay 0.
            /// </summary>
            public Ports(string name, ushort addr, uint valueHi, uint maskHi, uint valueLo, uint maskLo, uint maskStatus, uint valueStatus, ushort functionVal)
            {
                Name = name; Addr = addr; ValueHi = valueHi; MaskHi = maskHi; ValueLo = valueLo; MaskLo = maskLo;
                MaskStatus = maskStatus; ValueStatus = valueStatus; this.functionVal = functionVal;
            }
            /// <summary>
            /// Copies every address, mask and value of src, but takes the name and function from
            /// the arguments.
            /// </summary>
            public Ports(string name, ushort functionVal, Ports src) : this()
            {
                Addr = src.Addr; MaskLo = src.MaskLo; MaskHi = src.MaskHi; ValueLo = src.ValueLo; ValueHi = src.ValueHi;
                MaskStatus = src.MaskStatus; MaskHiStatus = src.MaskHiStatus; ValueStatus = src.ValueStatus; ValueHiStatus = src.ValueHiStatus;
                Name = name; this.functionVal = functionVal;
            }

            /// <summary>
            /// The getter drops bits 14 and 15, and the setter always sets 0x4000: setting 0x0123
            /// stores 0x4123.
            /// </summary>
            [XmlIgnore]
            public ushort AddrDisp { get => (ushort)(Addr & 0x3FFF); set => Addr = (ushort)(0x4000 | (value & 0x3FFF)); }
            /// <summary>
            /// Sixteen hex digits with the high half first: ValueHi 1 and ValueLo 0xFF read as
            /// 00000001000000FF.
            /// </summary>
            [XmlIgnore]
            public string Inputs { get => $"{ValueHi:X8}{ValueLo:X8}"; set => SplitHex(value, out ValueHi, out ValueLo); }
            [XmlIgnore]
            public string Masks { get => $"{MaskHi:X8}{MaskLo:X8}"; set => SplitHex(value, out MaskHi, out MaskLo); }

            private static void SplitHex(string text, out uint hi, out uint lo)
            {
                // Blank text gives 0, and shorter text fills from the low end, so "1F" sets hi 0
                // and lo 0x1F. Non-hex text or more than 16 digits throws from Convert.ToUInt64.
                ulong v = string.IsNullOrWhiteSpace(text) ? 0 : Convert.ToUInt64(text.Trim(), 16);
                hi = (uint)(v >> 32);
                lo = (uint)v;
            }

            public Ports Clone() => (Ports)MemberwiseClone();
            // A stored control and the row shown for it are the same port when their function matches.
            public override bool Equals(object obj) => obj is Ports p && p.functionVal == functionVal;
            /// <summary>
            /// Hashes functionVal alone, consistent with Equals, so list lookups match any port
            /// with the same function.
            /// </summary>
            public override int GetHashCode() => functionVal;

            /// <summary>
            /// Each port is 36 bytes: address and function as 16-bit values, then the eight masks
            /// and values as 32-bit values in the listed order.
            /// </summary>
            internal IEnumerable<byte> GetBytes()
            {
                var b = new List<byte>();
                addUINT16(ref b, Addr);
                addUINT16(ref b, functionVal);
                foreach (uint v in new[] { MaskLo, MaskHi, ValueLo, ValueHi, MaskStatus, MaskHiStatus, ValueStatus, ValueHiStatus }) addUINT32(ref b, v);
                return b;
            }
        }

        /// <summary>
        /// A row of a device's pin table. The function columns follow PatternDataCondensed.
        /// </summary>
        public class PinConfig
        {
            /// <summary>
            /// Each row owns its own function holder, and Copy replaces it so that copies do not
            /// share one.
            /// </summary>
            private PatternDataCondensed function = new PatternDataCondensed();
            public PinModes AvailableModes, DefaultMode;
            public M2PinModes AvailableM2Modes, DefaultM2Mode;
            public PinConfigColumns ReadOnlyColumns;

            public PinConfig() { }

            /// <summary>
            /// The first six numbers are 0 in every table. The last three are the current limit's
            /// minimum (A), default (tenths of an amp) and maximum (A).
            /// </summary>
            public PinConfig(string inRef, string outRef, string outRefBit, string pinName, string userName, M2PinModes m2Available, M2PinModes m2Default, PinModes available, PinModes defaultMode,
                int reserved1, int reserved2, int reserved3, int reserved4, int reserved5, int reserved6, int ampLimitMin, int ampLimit, int ampLimitMax, PinConfigColumns readOnlyColumns = 0)
            {
                InRef = inRef; OutRef = outRef; OutRefBit = outRefBit; PinName = pinName; UserName = userName;
                AvailableM2Modes = m2Available; DefaultM2Mode = m2Default; AvailableModes = available; DefaultMode = defaultMode;
                // A Null default leaves no mode; otherwise the mode's flag value is stored, for
                // example OutputH as 8.
                ModeIndex = defaultMode == PinModes.Null ? (uint?)null : (uint)defaultMode;
                ModeM2Index = m2Default == M2PinModes.Null ? (uint?)null : (uint)m2Default;
                // AmpLimit is in tenths of an amp, so 25 means 2.5 A, while the bounds stay in
                // amps.
                AmpLimit_min = ampLimitMin; AmpLimit = (ushort)ampLimit; AmpLimit_max = ampLimitMax;
                ReadOnlyColumns = readOnlyColumns;
            }

            public string PinName { get; set; }
            public string UserName { get; set; }
            /// <summary>
            /// An unknown name or Null clears the mode.
            /// </summary>
            [XmlIgnore]
            public string ModeText { get => ModeIndex.HasValue ? ((PinModes)ModeIndex.Value).ToString() : ""; set => ModeIndex = getModeIndexFromText<PinModes>(value); }
            [XmlIgnore]
            public string ModeM2Text
            {
                get => ModeM2Index.HasValue ? ((M2PinModes)ModeM2Index.Value).ToString() : "";
                // Ignored while the pin is an output, because AddPinSettings then sends the amp
                // limit in that word.
                set { if (!isOutputMode()) ModeM2Index = getModeIndexFromText<M2PinModes>(value); }
            }
            [XmlIgnore]
            public string FunctionString { get => function.FunctionString; set => function.FunctionString = value; }
            [XmlIgnore]
            public ushort FunctionID { get => function.FunctionID; set => function.FunctionID = value; }
            public string FunctionTitle { get => function.FunctionTitle; set => function.FunctionTitle = value; }
            [XmlIgnore]
            public bool IsAdhoc => function.IsAdhoc;
            public string Comment { get; set; } = "";
            [XmlIgnore] public bool HasParameters { get; set; }
            [XmlIgnore] public string matchingFunction { get; set; }
            public string InRef { get; set; }
            public string OutRef { get; set; }
            public string OutRefBit { get; set; }
            public uint? ModeIndex { get; set; }
            public uint? ModeM2Index { get; set; }
            public ushort AmpLimit { get; set; }
            public float AmpLimit_min { get; set; }
            public float AmpLimit_max { get; set; }

            /// <summary>
            /// Brings a loaded row up to the device's current table: the fixed columns come from
            /// the default, and a mode the pin no longer offers falls back to its default.
            /// </summary>
            public void applyDefaultData(PinConfig d)
            {
                InRef = d.InRef; OutRef = d.OutRef; OutRefBit = d.OutRefBit; PinName = d.PinName;
                AvailableModes = d.AvailableModes; DefaultMode = d.DefaultMode; AvailableM2Modes = d.AvailableM2Modes; DefaultM2Mode = d.DefaultM2Mode;
                ReadOnlyColumns = d.ReadOnlyColumns; AmpLimit_min = d.AmpLimit_min; AmpLimit_max = d.AmpLimit_max;
                // The name is reset to the default only when the name column is read-only, so an
                // editable name is kept.
                if (isReadOnly(nameof(UserName))) UserName = d.UserName;
                // A missing mode, or one sharing no bit with the modes the pin now offers, takes
                // the default.
                if (!ModeIndex.HasValue || ((PinModes)ModeIndex.Value & AvailableModes) == 0) ModeIndex = d.ModeIndex;
                if (!ModeM2Index.HasValue || ((M2PinModes)ModeM2Index.Value & AvailableM2Modes) == 0) ModeM2Index = d.ModeM2Index;
                // The bounds are multiplied by 10 to compare with tenths: with a 1 to 5 A range, a
                // stored 60 (6.0 A) reverts to the default.
                if (isOutputMode() && (AmpLimit < AmpLimit_min * 10 || AmpLimit > AmpLimit_max * 10)) AmpLimit = d.AmpLimit;
            }

            /// <summary>
            /// A stored 25 gives "2.5A".
            /// </summary>
            public string getAmpLimitString() => (AmpLimit / 10F).ToString("0.0") + "A";
            /// <summary>
            /// Only exactly OutputH counts; a combined value such as 9 does not.
            /// </summary>
            public bool isOutputMode() => ModeIndex == (uint)PinModes.OutputH;

            public bool isReadOnly(string fieldName)
            {
                // Names not listed here are never read-only.
                switch (fieldName)
                {
                    case nameof(PinName): return (ReadOnlyColumns & PinConfigColumns.Pin) != 0;
                    case nameof(UserName): return (ReadOnlyColumns & PinConfigColumns.Name) != 0;
                    case nameof(ModeM2Text): return (ReadOnlyColumns & PinConfigColumns.M2) != 0;
                    case nameof(ModeText): return (ReadOnlyColumns & PinConfigColumns.Mode) != 0;
                    case nameof(FunctionString): return (ReadOnlyColumns & PinConfigColumns.Function) != 0;
                    case nameof(Comment): return (ReadOnlyColumns & PinConfigColumns.UserParams) != 0;
                    default: return false;
                }
            }

            /// <summary>The modes this pin offers: 1 = PinModes, 2 = M2PinModes; each item's value is the mode's number.</summary>
            public RadListDataItem[] getAvailableModes(int modeSet)
            {
                Type t = modeSet == 1 ? typeof(PinModes) : typeof(M2PinModes);
                uint available = modeSet == 1 ? (uint)AvailableModes : (uint)AvailableM2Modes;
                // A value is offered only when all its bits are available: InputH | OutputH gives
                // the items InputH (1) and OutputH (8). The zero value is always left out.
                return Enum.GetValues(t).Cast<object>().Select(v => Convert.ToUInt32(v)).Where(v => v != 0 && (available & v) == v)
                    .Select(v => new RadListDataItem(Enum.GetName(t, v), v)).ToArray();
            }

            /// <summary>
            /// Enum.TryParse also accepts numeric text, so "8" gives 8; a failed parse or the zero
            /// value gives null.
            /// </summary>
            public uint? getModeIndexFromText<T>(string text) where T : struct
                => Enum.TryParse(text, out T mode) && Convert.ToUInt32(mode) != 0 ? Convert.ToUInt32(mode) : (uint?)null;

            internal PinConfig Copy()
            {
                // A shallow copy whose new function holder carries only the title; FunctionString
                // and FunctionID are not carried over.
                var c = (PinConfig)MemberwiseClone();
                c.function = new PatternDataCondensed { FunctionTitle = FunctionTitle };
                return c;
            }
        }

        /// <summary>
        /// The device catalogue (Properties.Resources.keypads).
        /// </summary>
        public class DeviceConfigArray
        {
            [XmlElement("Device")]
            public Device[] Devices;

            public class Device
            {
                public string Name, DisplayName, ShortName, Description;
                /// <summary>Three hex digits, the last may be x (e.g. "32x").</summary>
                public string HcidString;
                public bool Restricted, IsKeypadDevice;
                public CompatibilityInfo CompatibilityDependent;
                [XmlElement("Style")]
                public Style[] Styles;
                [XmlElement("DiscoName")]
                public List<DiscoName> DiscoNames = new List<DiscoName>();
                [XmlElement("Pin")]
                public PinConfig[] Pins;

                /// <summary>
                /// The x placeholder reads as 0, so "32x" parses as hex 320, which is 800.
                /// </summary>
                [XmlIgnore]
                public ushort hcid => Convert.ToUInt16(HcidString.ToLower().Replace('x', '0'), 16);
                /// <summary>
                /// A device with no compatibility data gets a new default object rather than null.
                /// </summary>
                public CompatibilityInfo GetCompatibilityInfo() => CompatibilityDependent ?? new CompatibilityInfo();
                public Bitmap GetDefaultImage() => GetDefaultStyle()?.GetImage();
                public Style GetDefaultStyle() => Styles?.FirstOrDefault();
                /// <summary>
                /// Each row is copied, so editing a project's pins leaves the catalogue unchanged;
                /// a device with no pins gives an empty array.
                /// </summary>
                public PinConfig[] GetPinConfigList() => Pins?.Select(p => p.Copy()).ToArray() ?? new PinConfig[0];
            }

            public class Style
            {
                /// <summary>Names of resources in Properties.Resources.</summary>
                public string Name, Image, Guide;
                /// <summary>
                /// Looks the image up by resource name, and the cast expects that resource to be a
                /// bitmap.
                /// </summary>
                public Bitmap GetImage() => (Bitmap)Properties.Resources.ResourceManager.GetObject(Image);
            }

            public class CompatibilityInfo
            {
                public byte DMsgOutRef1, GMsgBase;
                public bool Backlight;
                public bool HasBacklight() => Backlight;
            }

            public class DiscoName
            {
                [XmlAttribute] public byte HardwareVersion;
                [XmlText] public string Value;
            }
        }
    }
}
