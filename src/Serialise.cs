using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;

namespace RenveLix
{
    public static partial class Serialise
    {
        public class AddressInfo : RenveLix.AddressInfo
        {
            public AddressInfo(string AddressString, short functionIndex = 0) : base(AddressString, functionIndex) { }
        }

        [Flags]
        public enum PinModes { Null = 0, InputH = 1, InputL = 2, InputLL = 4, OutputH = 8 }
        [Flags]
        public enum M2PinModes { Null = 0 }
        [Flags]
        public enum PinConfigColumns { Pin = 1, Name = 2, M2 = 4, Mode = 8, Function = 16, UserParams = 32 }
        public enum MatrixType { Off = 0, None = 0, Red = 1, Amber = 2 }
        public static class LEDtype
        {
            public const vantageHeadConfig.VantageLEDtypes Standard = vantageHeadConfig.VantageLEDtypes.ICE;
        }

        [Serializable]
        public class BaseFileType
        {
            public string FileType;
            [XmlIgnore] public string uri;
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
            [XmlIgnore] public BindingList<PatternData> sessionPatternData;
            public BindingList<PinConfig> PinConfiguration;
            [XmlIgnore] public LogicWorkingValues LogicWorkingVals;
            public string thumbnail;
            public string systemThumbnail;
            [XmlIgnore] public Bitmap thumbnailBitmap;
            [XmlIgnore] public Bitmap systemThumbnailBitmap;
            public Point VehicleImagePosn;
            public Size VehicleImageSize;
            public double VehicleImageRotation;
            public float patternTableFontSize;
            public float pinTableFontSize;
            [XmlIgnore] public int errorOnLineNumber;

            public short ArrowChannelCount => 0;
            public void SetFunctionString(string value) { functionString = value; }
            public string getTabTitle() => "";
            public bool IsLightbar() => false;
            public bool HasPatternData() => false;
            public bool HasPinConfig() => false;
            public string adjustPortNumber(string uri, bool b) => uri;
        }

        public class LogicWorkingValues : ICloneable
        {
            public int SelectionStart, SelectionLength, VerticalScrollPosition;
            public string FunctionString;
            public object Clone() => MemberwiseClone();
        }

        public class LightbarFileType : BaseFileType
        {
            public bool bEngineering, bProduction, bRelease, bSales, bLocked, CableExitLeft;
            public string BOMadjust, sBranding, sDesc, sEngineering, sMountingKit, sNotes, sProduction, sRelease, sRevision, sSales;
            public string dEngineering, dProduction, dRelease, dRevision, dSales;
            public string lensLength;
            public decimal dLabour;
            public DateTime saveTime;
            public string getMaxAvePower() => "";
        }

        public class PursuitFileType : LightbarFileType
        {
            public ushort HCID;
            public lensConfig[] lensConfiguration;
            public MatrixType MatrixFrontType, MatrixRearType;
            public string MatrixFront, MatrixBack, Solar;
            public byte Hysteresis, TDelay;
            public bool LightSensor;
            public int PhotoM, PhotoO, PhotoS;
            public ushort LossAddr, LossTimeout, PTfail, thresholdDay, thresholdNight, thresholdDelay;
            public ushort[] throttlingPWM, throttlingTemp;
            public PursuitFileType() { FileType = "v2pursuit"; }
            public void ClearSolarAndGsync() { }
            public ushort GetSolarCount() => 0;
            public bool HasGsync() => false;
            public void RepairLensConfig() { }
            public bool hasSlave() => false;
            public List<byte> getBin(ushort hcid, patternParse patterns, uint shortPw, byte[] zipped, List<byte> rxRemote, List<byte> txRemote, List<uint> theirAddresses, List<uint> ourTeleAddresses, List<AutocompleteAddress> addressList) => new List<byte>();
        }

        public class vantageFileType : LightbarFileType
        {
            public vantageLensConfig[] lensConfig;
            public MatrixType MessageDisplayFrontType, MessageDisplayRearType;
            public ushort LossAddr, LossTimeout;
            public bool? UseShortController;
            public int patternIndex;
            public vantageFileType() { FileType = "v2vantage"; }
            public bool CanUseLongController => true;
            public int LensNumericalLength => 0;
            public void FixLegacyIndexes() { }
            public void ChangeControllerType(bool force = false) { }
            public bool hasSlave() => false;
            public List<byte> getBin(ushort hcid, patternParse patterns, uint shortPw, byte[] zipped, List<byte> rxRemote, List<byte> txRemote, List<uint> theirAddresses, List<uint> ourTeleAddresses, List<AutocompleteAddress> addressList) => new List<byte>();
        }

        public class S21FileType : LightbarFileType
        {
            public S21LensConfig[] lensConfig;
            public S21FileType() { FileType = "v2s21"; }
        }

        public class Ports
        {
            public string Name;
            public ushort Addr, AddrDisp, functionVal;
            public string Inputs, Masks;
            public uint MaskLo, MaskHi, ValueLo, ValueHi, MaskStatus, MaskHiStatus, ValueStatus, ValueHiStatus;
            public Ports() { }
            public Ports(string name, ushort addr, uint maskLo, uint maskHi, uint valueLo, uint valueHi, uint maskStatus, uint valueStatus, ushort functionVal) { }
            public Ports(string name, ushort functionVal, Ports src) { }
            public Ports Clone() => (Ports)MemberwiseClone();
        }

        public class PinConfig
        {
            public PinConfig() { }
            public PinConfig(string inRef, string outRef, string outRefBit, string pinName, string userName, M2PinModes m2Available, M2PinModes m2Default, PinModes available, PinModes defaultMode,
                int a, int b, int c, int d, int e, int f, int g, int h, int i, PinConfigColumns readOnlyColumns = 0) { }
            public string PinName { get; set; }
            public string UserName { get; set; }
            public string ModeM2Text { get; set; }
            public string ModeText { get; set; }
            public string FunctionString { get; set; }
            public string Comment { get; set; }
            [Browsable(false)] public ushort FunctionID { get; set; }
            [Browsable(false)] public string FunctionTitle { get; set; }
            [Browsable(false)] public bool IsAdhoc => false;
            [Browsable(false)] public bool HasParameters { get; set; }
            [Browsable(false)] public string matchingFunction { get; set; }
            [Browsable(false)] public string InRef { get; set; }
            [Browsable(false)] public string OutRef { get; set; }
            [Browsable(false)] public string OutRefBit { get; set; }
            [Browsable(false)] public uint? ModeIndex { get; set; }
            [Browsable(false)] public uint? ModeM2Index { get; set; }
            [Browsable(false)] public ushort AmpLimit { get; set; }
            [Browsable(false)] public float AmpLimit_min { get; set; }
            [Browsable(false)] public float AmpLimit_max { get; set; }
            public void applyDefaultData(PinConfig d) { }
            public string getAmpLimitString() => "";
            public bool isOutputMode() => false;
            public bool isReadOnly(string fieldName) => false;
            public Telerik.WinControls.UI.RadListDataItem[] getAvailableModes(int which) => new Telerik.WinControls.UI.RadListDataItem[0];
            public uint? getModeIndexFromText<T>(string text) => null;
        }
            public class touchFileType : BaseFileType
        {
            public enum FRAMETYPE : byte { STATIC = 0, SCROLL_UP = 1, SCROLL_DOWN = 2, SCROLL_LEFT = 3, SCROLL_RIGHT = 4, Replace = 0 }
            public enum displayOrient { Normal = 0 }
            [Serializable]
            public struct styleFormat
            {
                public int CharAscii;
                public byte FrameType, FrameAlign;
                public bool FrameMirror;
                public decimal speed, scrollSpeed;
                public styleFormat(styleFormat copy) { this = copy; }
                public styleFormat(int charAscii, byte frameType, decimal speed, decimal scrollSpeed, byte align, bool mirror)
                {
                    CharAscii = charAscii; FrameType = frameType; this.speed = speed; this.scrollSpeed = scrollSpeed; FrameAlign = align; FrameMirror = mirror;
                }
            }
            [Serializable]
            public class selectionData
            {
                public int selStart, selLength;
                public string text;
                public List<styleFormat> style;
            }
            public class messageBitmap
            {
                public Bitmap bm;
                public byte frameType;
                public int speed, scrollSpeed;
                public byte align;
                public bool bMirrored;
            }
            public bool bTouch;
            public int MatrixMode;
            public string Notes, Version;
            public List<Ports> RemoteControls, AdditionalControls;
            public List<string> rtfList;
            public List<List<styleFormat>> settingsList;
            [XmlIgnore] public List<Bitmap> charSet;
            public uint DataLossTimeout, StatusMsgHoldoff, StatusMsgPeriod, TargetDisplay, securityCode;
            public ushort VoltageSourceAddress;
            public byte MessageSyncChannel, beep_interval, bootscreen_hold_time, controller_brightness, display_brightness_day, display_brightness_night, VoltageBitOffset;
            public displayOrient display_orientation;
            [XmlIgnore] public Bitmap bootscreen_bitmap;
            [XmlIgnore] public Color controlColour, listBackgroundColour;
            [XmlIgnore] public Brush textColour, blankColour, listBlankColour;
            [XmlIgnore] public bool bDoingShading, bMonitorSelection, bNewFrameAdded, bSimulationOn;
            [XmlIgnore] public int iCurrentSimulationIndex, iSelectedFrameStart, iSelectedFrameLength, iSimulationOffset;
            [XmlIgnore] public Bitmap lastDrawnBitmap;
            [XmlIgnore] public selectionData lastSel, lastSel2;
            [XmlIgnore] public List<messageBitmap> currentMessageBitmapList;
            [XmlIgnore] public List<int> frameStartArray;
            [XmlIgnore] public byte rbChecked, rbAlign;
            public touchFileType() { FileType = "v2touch"; }
            public List<byte> getBIN(ref patternParse patterns, bool encrypt) => new List<byte>();
            public List<byte> getConfigBin(ref patternParse patterns, bool encrypt, uint shortPw) => new List<byte>();
            public List<messageBitmap> getBitmapList(string text, List<styleFormat> style) => new List<messageBitmap>();
            public Bitmap trimRightIfEmpty(Bitmap bm) => bm;
        }

        public class SystemFileType : BaseFileType
        {
            public enum LEDColours { None = 0, Red, Amber, Blue, Green, White }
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
            public static readonly Size DefaultCustomLabelSize = new Size(100, 30), DefaultCustomLEDSize = new Size(30, 30);
            public static Dictionary<LEDColours, Color?> LEDColourRefs = new Dictionary<LEDColours, Color?>();
            public bool alertShown;
            public string AlertText = "";
            public List<CustomDiagramObject> CustomLEDs;
            public List<PDFDocument> PDFDocuments;
            public bool showDeviceAddress, showDeviceName;
            public int splitterDistance;
            public string VehicleCustomImage;
            [XmlIgnore] public Bitmap VehicleCustomImageBitmap;
            public byte VehicleImageIndex;
            public int VehicleMargin;
            public double VehicleOpacity;
            public SystemFileType() { FileType = "SYSTEM"; }
        }

        public class DeviceConfigArray
        {
            public class Device
            {
                public string Name, DisplayName, ShortName, Description, HcidString;
                public ushort hcid;
                public bool Restricted, IsKeypadDevice;
                public Device CompatibilityDependent;
                public Style[] Styles;
                public List<DiscoName> DiscoNames;
                public CompatibilityInfo GetCompatibilityInfo() => null;
                public Bitmap GetDefaultImage() => null;
                public Style GetDefaultStyle() => Styles?.FirstOrDefault();
                public PinConfig[] GetPinConfigList() => new PinConfig[0];
            }
            public class Style
            {
                public string Name, Image, Guide;
                public Bitmap GetImage() => null;
            }
            public class CompatibilityInfo
            {
                public byte DMsgOutRef1, GMsgBase;
                public bool HasBacklight() => false;
            }
            public class DiscoName
            {
                [XmlAttribute] public byte HardwareVersion;
                [XmlText] public string Value;
            }
        }

        public class KeypadFileType : BaseFileType
        {
            public uint backlight_level;
            public string DeviceName, SelectedKeypadStyleName;
            public KeypadFileType() { FileType = "v2keypad"; }
            [XmlIgnore] public DeviceConfigArray.Device DeviceReference => null;
            public DeviceConfigArray.Style SelectedKeypadStyle() => null;
            public List<byte> getBIN(ref patternParse patterns, uint shortPw, List<byte> rxRemote, byte[] zipped, List<uint> theirAddresses, List<AutocompleteAddress> addressList) => new List<byte>();
        }

        public class LegacyKeypadFileType : BaseFileType
        {
            public uint backlight_level;
            public ushort datalossAddress;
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
            public List<byte> getBIN(ref patternParse patterns, uint shortPw, List<byte> rxRemote, byte[] zipped, List<uint> theirAddresses, List<AutocompleteAddress> addressList) => new List<byte>();
        }

        public class SwitchNodeFileType : BaseFileType
        {
            public ushort datalossAddress;
            public uint datalossTimeout;
            public SwitchNodeFileType() { FileType = "v2switch"; }
            public List<byte> getBin(ushort hcid, patternParse patterns, uint shortPw, byte[] zipped, List<byte> rxRemote, List<uint> theirAddresses, List<AutocompleteAddress> addressList) => new List<byte>();
        }

        public class JBox2FileType : BaseFileType
        {
            public ushort datalossAddress;
            public uint datalossTimeout;
            public JBox2FileType() { FileType = "v2jbox2"; }
            public List<byte> getBin(ushort hcid, patternParse patterns, uint shortPw, byte[] zipped, List<byte> rxRemote, List<uint> theirAddresses, List<AutocompleteAddress> addressList) => new List<byte>();
        }

        public class jboxFileType : BaseFileType
        {
            public uint dataLossTimeout, doorSwitchTimeout, statusMsgHoldoff, statusMsgPeriod, syncHoldoff;
            public byte doorSwitchInputBit;
            public List<Ports> portInfo;
            public jboxFileType() { FileType = "v2jbox"; }
            public List<byte> getBIN(ref patternParse patterns, uint shortPw) => new List<byte>();
        }

        public class SirenFileType : BaseFileType
        {
            public class SirenToneConfig
            {
                public bool HasWAVData(bool b) => false;
            }
            public string customTones;
            public bool reducedSPLWarning;
            public byte[] WAVdata;
            public SirenFileType() { FileType = "v2siren"; }
            public List<byte> getBIN(ref patternParse patterns, uint shortPw, List<byte> rxRemote, byte[] zipped, List<uint> theirAddresses, List<AutocompleteAddress> addressList) => new List<byte>();
        }

        public class BusMonitorFileType : BaseFileType
        {
            public class VariableButton : INotifyPropertyChanged
            {
                public event PropertyChangedEventHandler PropertyChanged;
                public string Address, Text;
                public string DisplayText => Text;
                public int? Value;
                public bool IsSingleBit() => false;
                public uint GetTransmitCID() => 0;
                public List<byte> GetTransmitData() => new List<byte>();
                public void TriggerAnimation(BusMonitor.AnimationColour colour) { }
                public void TriggerMatchingAnimation(FrmUploadHazCANdata.CANframe frame) { }
            }
            public VariableButton[] ButtonSet;
            public BusMonitorFileType() { FileType = "c3dnw"; }
        }
    }
}
