/*
 * Static helpers shared across the application. They parse and format channel lists, build
 * logic-script text, pack bytes with a CRC and a seeded XOR scramble, scale and crop images, place
 * forms on screen, and read and write project zip archives. Loading a project runs through
 * GetFilesFromZip, which opens each archive entry and passes it to GetFileFromStream to be
 * deserialised by its extension; SaveFilesToZip goes the other way through GetFileStream. Some
 * static fields hold state across calls: DescendingChannelOrder flips the ordering of the channel
 * formatters, rxAddrList is rebuilt by each updateRxAddrList call, and encryptionSettings is
 * handed to every ZipArchive opened or created here. Device lookups read frmMain.AllDevices, so
 * that array must be filled before GetDMsgOutRef1, GetGMsgBase or updateRxAddrList runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Linq;
using System.Text;
using Telerik.WinControls.Zip;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using System.Globalization;
using System.Collections;
using static RenveLix.Serialise;
using Telerik.Windows.Diagrams.Core;
using Point = System.Drawing.Point;
using FastColoredTextBoxNS;
using System.ComponentModel;

namespace RenveLix
{
    public static class Utilities
    {
        internal static CostsFileType costs = null;
        public static string RemoteDataServer = "https://dataserver.example/";
        public static string RemoteDataServerOld = "https://legacydata.example/files/";
        public static string FolderFirmware = "firmware";
        internal static string FolderDesigns = "designs";
        internal static string FolderPrerelease = "prerelease";
        internal static string FolderPublic = "public";
        internal static string CostsFileName = "bom.csv";
        internal static string patternDefsZFilename = "hcdefs.c3dna";
        public const string functionTag = "#function";
        public const string CHAINEDSTRING = "_chained_";
        internal const string PATTERNEXTENSION = ".c3dnp";
        internal const PixelFormat TargetBitappingFormat = PixelFormat.Format32bppArgb;
        public static string DEFAULTSAVEFOLDER;
        public static string COMMONDATAFOLDER;
        public static string COMMONTEMP;
        /// <summary>
        /// When true, encryptBytes hands back the very list it was given instead of building a
        /// scrambled copy.
        /// </summary>
        public static bool NoEncrypt = false;
        /// <summary>
        /// Read by parseHeads, validateHeads, parseChannelString and doSequences; when true, each
        /// of them reverses its sorted result so that higher channels come first.
        /// </summary>
        internal static bool DescendingChannelOrder = false;
        /// <summary>
        /// Matches, ignoring case, three hex digits, a colon, one or two decimal digits, a colon,
        /// one or two decimal digits, and an optional dash with one or two more digits;
        /// "1a2:3:15-16" matches, while "1a2:3" and "1a2:3:150" do not.
        /// </summary>
        internal static readonly Regex AddressRegex = new Regex(@"^[a-f0-9]{3}:[0-9]{1,2}:[0-9]{1,2}(|-[0-9]{1,2})$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Passed to every ZipArchive this class opens or creates, so project reads and writes use
        /// the same encryption settings.
        /// </summary>
        public static DefaultEncryptionSettings encryptionSettings = new DefaultEncryptionSettings();
        /// <summary>
        /// Replaced with a new list at the start of every updateRxAddrList call and left holding
        /// the ordered addresses that call collected.
        /// </summary>
        public static List<uint> rxAddrList;
        internal static List<byte> lastUnencryptedByteStream = new List<byte>();
        internal static uint[] setting;

        /// <summary>
        /// Lens colours. The two-colour members map to colour pairs in LightbarColourReference and
        /// to combined bit codes in LightbarColourByteReference.
        /// </summary>
        public enum LightbarColours
        {
            off, clear, red, blue, amber, amberblue, amberred, redblue, magenta, green, white, darkblue,
            amberwhite, redwhite, bluewhite, amberamber, black
        }

        public enum MatrixModes
        {
            Normal, Matrix, Slave
        }

        public static byte LED32_DSTATES;

        /// <summary>
        /// Block identifiers: V2_BLOCK_TYPE_MASK keeps the top 12 bits and V2_BLOCK_SIZE_MASK the
        /// low 20 bits. V2_PSEQ has the same value as V2_BLOCK_PATTERN_SEQUENCE.
        /// V2_SETTING_SIZE_MASK selects the low 16 bits of a SET_ value, so SET_LED32_THERMAL &amp;
        /// 0xFFFF gives 6 and SET_DATALOSS gives 3.
        /// </summary>
        public enum v2BlockConfig : uint
        {
            V2_BLOCK_TYPE_MASK = 0xFFF00000,
            V2_BLOCK_SIZE_MASK = 0x000FFFFF,
            V2_BLOCK_LOGIC = 0xB0300000,
            V2_BLOCK_PATTERN_SEQUENCE = 0xB0400000,
            V2_PSEQ = 0xB0400000,
            V2_BLOCK_ZIP_CONFIG = 0xB0600000,
            V2_BLOCK_SETTINGS = 0xB0800000,
            V2_BLOCK_M5SIREN_TONE_LVL = 0xB0900000,
            V2_BLOCK_M5SIREN_TONE_DATA = 0xB0A00000,
            V2_BLOCK_M5SIREN_SEQUENCE = 0xB0B00000,
            V2_BLOCK_CAN2 = 0xB0C00000,
            V2_SETTING_SIZE_MASK = 0xFFFF,
            SET_DATALOSS = 0x00010003,
            SET_MSG_TRANSMIT = 0x00020002,
            SET_MSG_RECEIVE = 0x00030002,
            SET_BACKLIGHT_LEVEL = 0x00040002,
            SET_INPUT_CONFIG = 0x00050003,
            SET_LED32_THERMAL = 0x10000006,
            SET_LED32_PHOTOSENSOR = 0x10010006,
            SET_LED32_AUTODIM = 0x10020001,
            SET_LED32_SLAVE = 0x10030001,
            SET_LED32_THERMAL_DELAY = 0x10040002,
            SET_JBOX_SYNC_CHANNEL = 0x10050002,
            SET_VANTAGE_12CH = 0x10060001,
            SET_STC_NUMBUTS = 0x10070002
        }

        /// <summary>
        /// Screen colours used to draw a lens: single colours map to one Color and two-colour
        /// lenses to a pair. off and clear both draw as Transparent. darkblue and black have no
        /// entry in this table.
        /// </summary>
        public static Dictionary<LightbarColours, System.Drawing.Color[]> LightbarColourReference = new Dictionary<LightbarColours, System.Drawing.Color[]>()
        {
            { LightbarColours.off, new System.Drawing.Color[] { System.Drawing.Color.Transparent }},
            { LightbarColours.clear, new System.Drawing.Color[] {System.Drawing.Color.Transparent }},
            { LightbarColours.red, new System.Drawing.Color[] {System.Drawing.Color.Red }},
            { LightbarColours.blue, new System.Drawing.Color[] {System.Drawing.Color.Blue }},
            { LightbarColours.amber, new System.Drawing.Color[] {System.Drawing.Color.Orange }},
            { LightbarColours.amberred, new System.Drawing.Color[] {System.Drawing.Color.Orange, System.Drawing.Color.Red }},
            { LightbarColours.amberblue, new System.Drawing.Color[] {System.Drawing.Color.Orange, System.Drawing.Color.Blue }},
            { LightbarColours.redblue, new System.Drawing.Color[] {System.Drawing.Color.Red, System.Drawing.Color.Blue }},
            { LightbarColours.magenta, new System.Drawing.Color[] {System.Drawing.Color.DarkMagenta}},
            { LightbarColours.green, new System.Drawing.Color[] {System.Drawing.Color.Green }},
            { LightbarColours.white, new System.Drawing.Color[] {System.Drawing.Color.White }},
            { LightbarColours.amberwhite, new System.Drawing.Color[] {System.Drawing.Color.Orange, System.Drawing.Color.White }},
            { LightbarColours.redwhite, new System.Drawing.Color[] {System.Drawing.Color.Red, System.Drawing.Color.White }},
            { LightbarColours.bluewhite, new System.Drawing.Color[] {System.Drawing.Color.Blue, System.Drawing.Color.White }},
            { LightbarColours.amberamber, new System.Drawing.Color[] {System.Drawing.Color.Orange, System.Drawing.Color.Orange }},
        };

        /// <summary>
        /// Each single colour has its own bit (red 0x01, blue 0x02, amber 0x04, green 0x08, white
        /// 0x10, magenta 0x20, black 0x40), and two-colour entries are the OR of their parts:
        /// amberred is 0x04 | 0x01 = 0x05 and bluewhite is 0x02 | 0x10 = 0x12. darkblue shares
        /// blue's code, clear shares white's, and amberamber falls back to plain amber.
        /// </summary>
        public static Dictionary<LightbarColours, byte> LightbarColourByteReference = new Dictionary<LightbarColours, byte>
        {
            { LightbarColours.off, 0x00},
            { LightbarColours.red, 0x01},
            { LightbarColours.blue,0x02},
            { LightbarColours.darkblue,0x02},
            { LightbarColours.redblue,0x03},
            { LightbarColours.amber, 0x04 },
            { LightbarColours.amberred, 0x05 },
            { LightbarColours.amberblue, 0x06 },
            { LightbarColours.green, 0x08 },
            { LightbarColours.white, 0x10},
            { LightbarColours.clear, 0x10},
            { LightbarColours.magenta, 0x20},
            { LightbarColours.amberwhite, 0x14 },
            { LightbarColours.redwhite, 0x11 },
            { LightbarColours.bluewhite, 0x12 },
            { LightbarColours.amberamber, 0x04 },
            { LightbarColours.black, 0x40 }
        };

        /// <summary>
        /// True for the nine single-colour members, including off, clear and black. The paired
        /// colours, amberamber and darkblue return false.
        /// </summary>
        internal static bool IsSingleLens(LightbarColours colour)
        {
            return new LightbarColours[] { LightbarColours.off, LightbarColours.red, LightbarColours.blue, LightbarColours.amber,
                            LightbarColours.green, LightbarColours.white, LightbarColours.clear, LightbarColours.magenta, LightbarColours.black }.Contains(colour);
        }

        /// <summary>
        /// Appends information to the transfer log file if not empty.
        /// Uses localtime.
        /// </summary>
        /// <param name="Message">Message to add to the log file.</param>
        internal static string TransferLogLocation = "";
        /// <summary>
        /// Returns at once when transfer logging is turned off in the user settings or no log path
        /// has been set. Otherwise it opens the file for appending, creating it if needed, and
        /// writes one line stamped with local time. Any exception, such as a locked or unreachable
        /// file, is only written to the console, so a logging failure never stops the caller.
        /// </summary>
        internal static void WriteTransferLog(string Message)
        {
            try
            {
                if (!Properties.Settings.Default.DNATransferLogging || string.IsNullOrEmpty(TransferLogLocation)) return;
                using (StreamWriter txtLogFileName = File.AppendText(TransferLogLocation))
                    txtLogFileName.WriteLine($"### {DateTime.Now:yyyy-MM-dd hh:mm:ss} {Message}");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        // Helper for 32 LED and modern devices.
        public static byte GetDMsgOutRef1(ushort address)
        {
            // Address 0 returns 0 straight away. Otherwise devices are matched on everything above
            // the low four bits, so addresses 0x1230 to 0x123F all find the device whose hcid lies
            // in that same range; if no device matches, the result is also 0.
            if (address > 0)
            {
                int addressMask = address >> 4;
                Serialise.DeviceConfigArray.Device device = Array.Find(frmMain.AllDevices, d => addressMask == d.hcid >> 4);
                if (device != null) return device.GetCompatibilityInfo().DMsgOutRef1;
            }
            return 0;
        }

        // Helper for 32 LED and modern devices.
        public static byte GetGMsgBase(ushort address)
        {
            // Same lookup as GetDMsgOutRef1, but this one also returns 0 when the matched device
            // has no CompatibilityDependent. updateRxAddrList uses the result as the first receive
            // slot number.
            if (address > 0)
            {
                int addressMask = address >> 4;
                Serialise.DeviceConfigArray.Device device = Array.Find(frmMain.AllDevices, d => addressMask == d.hcid >> 4);
                if (device?.CompatibilityDependent != null) return device.GetCompatibilityInfo().GMsgBase;
            }
            return 0;
        }

        /// <summary>
        /// Disposes each item in enumeration order; if one Dispose throws, the loop stops and the
        /// items after it are not disposed.
        /// </summary>
        internal static void DisposeItems<T>(this IEnumerable<T> source) where T : IDisposable
        {
            foreach (T item in source)
                item.Dispose();
        }

        // Stops and restarts a text box's redrawing (WM_SETREDRAW) while it is filled.
        internal static void Suspend(this TextBox tb) => SetRedraw(tb, 0);

        /// <summary>
        /// Turns redrawing back on, then invalidates the box so text written while it was suspended
        /// gets painted. Every Suspend needs a matching Resume, or the box is never repainted.
        /// </summary>
        internal static void Resume(this TextBox tb)
        {
            SetRedraw(tb, 1);
            tb.Invalidate();
        }

        /// <summary>
        /// Builds the message with wParam 0 or 1 and delivers it directly to the control's window
        /// target instead of posting it, so it takes effect before the call returns. Reading Handle
        /// creates the window handle if it does not exist yet.
        /// </summary>
        private static void SetRedraw(Control c, int on)
        {
            var m = Message.Create(c.Handle, 0x000B, (IntPtr)on, IntPtr.Zero);
            c.WindowTarget.OnMessage(ref m);
        }

        /// <summary>
        /// Validating handler that snaps a NumericUpDown to the nearest multiple of a step. The
        /// step is the Tag when the Tag holds text, otherwise the Increment. With Tag "0.5" and
        /// value 2.3: 2.3 / 0.5 = 4.6, rounded to 5, times 0.5 gives 2.5. Math.Round on decimals
        /// rounds halves to even, so 2.25 (4.5 steps) becomes 4 × 0.5 = 2.0. A Tag that is not a
        /// number makes Convert.ToDecimal throw.
        /// </summary>
        internal static void ValidatingNUD(object sender, CancelEventArgs e)
        {
            NumericUpDown NUD = (NumericUpDown)sender;
            decimal DecimalInc = string.IsNullOrEmpty(Convert.ToString(NUD.Tag)) ? Convert.ToDecimal(NUD.Increment) : Convert.ToDecimal(NUD.Tag);
            NUD.Value = Math.Round(NUD.Value / DecimalInc, 0) * DecimalInc;
        }

        /// <summary>
        /// Returns a tinted copy of bmp0. Each channel is scaled by one plus the target colour's
        /// offset from its own grey level, which shifts the hue while the three multipliers still
        /// add up to 3. For tCol = (255, 0, 0), luma is 255 / 765 = 0.333, giving multipliers
        /// 1.667, 0.667 and 0.667. brightness is added equally to R, G and B through the
        /// translation row of the matrix.
        /// </summary>
        internal static Bitmap MakeChromaChange(Bitmap bmp0, Color tCol, float brightness, int yOffset)
        {
            Bitmap bmp = new Bitmap(bmp0.Width, bmp0.Height - yOffset);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                //Maintain Luma
                float luma = (tCol.R + tCol.G + tCol.B) / 765f;

                // The three offsets add up to zero, because luma is the mean of the three
                // normalised channels.
                float cRedOffset = tCol.R/255f - luma;
                float cGreenOffset = tCol.G / 255f - luma;
                float cBlueOffset = tCol.B / 255f - luma;

                //color matrix
                ColorMatrix cm = new ColorMatrix(new float[][]
                    {
                        new float[] {1F+cRedOffset, 0, 0, 0, 0},
                        new float[] {0, 1F+cGreenOffset, 0, 0, 0},
                        new float[] {0, 0, 1F+cBlueOffset, 0, 0},
                        new float[] {0, 0, 0, 1, 0},
                        new float[] {brightness, brightness, brightness, 0, 1}
                    });
                ImageAttributes ia = new ImageAttributes();
                // A gamma of 2.0 is applied along with the matrix, so the output is not a pure
                // linear scaling of the source channels.
                ia.SetGamma(2.0f);
                ia.SetColorMatrix(cm);

                // The source is drawn at full size into a canvas yOffset pixels shorter, so its
                // bottom yOffset rows are cut off rather than squeezed in.
                g.DrawImage(bmp0, new Rectangle(0, 0, bmp0.Width, bmp0.Height),
                    0, 0, bmp0.Width, bmp0.Height, GraphicsUnit.Pixel, ia);
            }
            return bmp;
        }

        /// <summary>
        /// Fits the image inside a transparent canvas of the target size, keeping its aspect ratio,
        /// and centres it. The smaller of the two axis ratios is used so both sides fit. For a
        /// 200×100 image and a 64×64 target, scale = min(0.32, 0.64) = 0.32, and the image is drawn
        /// at 64×32 at (0, 16). Smaller images are scaled up the same way. A null image gives an
        /// empty transparent canvas.
        /// </summary>
        internal static Bitmap createNewThumbImage(Bitmap image, Size TargetImageSize)
        {
            Bitmap newThumbImage = new Bitmap(TargetImageSize.Width, TargetImageSize.Height, PixelFormat.Format32bppArgb);
            if (image != null)
                using (Graphics g = Graphics.FromImage(newThumbImage))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.Clear(Color.Transparent);
                    double scale = Math.Min((double)TargetImageSize.Width / (double)image.Width, (double)TargetImageSize.Height / (double)image.Height);
                    Size scaleSize = new Size((int)(image.Width * scale), (int)(image.Height * scale));
                    g.DrawImage(image, TargetImageSize.Width / 2 - scaleSize.Width / 2, TargetImageSize.Height / 2 - scaleSize.Height / 2, scaleSize.Width, scaleSize.Height);
                }
            return newThumbImage;
        }

        /// <summary>
        /// Returns, in their original order, the patterns not marked Chained; a null list gives an
        /// empty list.
        /// </summary>
        internal static List<PatternData> getFunctionTitles(BindingList<PatternData> patternReference)
        {
            List<PatternData> returnList = new List<PatternData>();

            if (patternReference == null) return returnList;

            for (int i = 0; i < patternReference.Count; i++)
                if (!patternReference[i].Chained)
                    returnList.Add(patternReference[i]);

            return returnList;
        }

        /// <summary>
        /// Gives each pattern that has a FunctionString but a FunctionID of 0 a new ID, and
        /// rewrites its #function header in functionData from the FunctionString text to the
        /// FunctionTitle text. getNextFreeID scans all patterns on every call, so IDs handed out
        /// earlier in this loop are already counted and each new ID is distinct. A null
        /// functionData is treated as empty.
        /// </summary>
        internal static string UpdateFunctionTitles(BindingList<PatternData> patternData, BindingList<PinConfig> pinConfig, string functionData)
        {
            if (functionData == null) functionData = "";

            for (int i = 0; i < patternData.Count; i++) //Assign all Function IDs before arraying.
                if (patternData[i].FunctionID == 0 && patternData[i].FunctionString != "")
                {
                    patternData[i].FunctionID = getNextFreeID(patternData, pinConfig);
                    functionData = functionData.Replace("#function \"" + patternData[i].FunctionString + "\"", "#function \"" + patternData[i].FunctionTitle + "\"");
                }
            return functionData;
        }

        /// <summary>
        /// Builds the in-memory pattern list for a device. If oldPatternData is null or empty, each
        /// condensed pattern from the file is expanded into a PatternData using patternParseRef.
        /// Otherwise the old list is reused as it is. The caller's field is then cleared through
        /// the ref parameter, so a later call on the same object takes the condensed path.
        /// </summary>
        internal static BindingList<PatternData> GetSessionPatternData(patternParse patternParseRef, List<PatternDataCondensed> condensedPatternDataList, ref BindingList<PatternData> oldPatternData)
        {
            BindingList<PatternData> sessionPatternData = new BindingList<PatternData>();
            if (oldPatternData == null || oldPatternData.Count == 0)
            {
                // Convert XML data to useful form
                if (condensedPatternDataList?.Count > 0)
                    condensedPatternDataList.ForEach(pattern => sessionPatternData.Add(new PatternData(pattern, patternParseRef)));
            }
            else
            {
                oldPatternData.ForEach(p =>
                {
                    // Only patterns whose getPhase() is 0 have Heads2 set from Heads1 on every
                    // head, before the list is adopted.
                    if (p.getPhase() == 0) p.Heads.ForEach(h => h.Heads2 = h.Heads1);
                });

                sessionPatternData.AddRange(oldPatternData);
                // Clears the caller's field, because the ref parameter points at it.
                oldPatternData = null;
            }
            return sessionPatternData;
        }

        /// <summary>
        /// Reverse of GetSessionPatternData: one condensed entry per session pattern, in the same
        /// order, ready for GetFileStream to serialise.
        /// </summary>
        internal static List<PatternDataCondensed> getCondensedPatternData(List<PatternData> sessionPatternData)
        {
            List<PatternDataCondensed> returnCondensedDataList = new List<PatternDataCondensed>();
            sessionPatternData.ForEach(p => returnCondensedDataList.Add(p.getPatternDataCondensed()));
            return returnCondensedDataList;
        }

        /// <summary>
        /// Builds a logic script for a function defined only by its title text. With OnlyLogic
        /// false, sTitle is a whole #function header and the result is that header followed by the
        /// script in braces. With OnlyLogic true, sTitle is the bare expression and only the script
        /// comes back. The title's own text, the mode of the matching pin and IsOutputFunction
        /// decide whether it becomes a condition, an input operation or an output assignment.
        /// </summary>
        internal static string GetExpandedAdhocFunction(string sTitle, bool OnlyLogic, List<PinConfig> PinConfigs = null, bool IsOutputFunction = true)
        {
            string sTitleAndID = "";
            string functionTitle = sTitle;
            if (!OnlyLogic)
            {
                // Takes the text between the first two double quotes and drops everything from its
                // last dot, so a quoted "I:3 and I:4.012" gives the title "I:3 and I:4", while
                // sTitleAndID keeps the full text for the pin lookup. A header with no quote, or
                // no dot inside the quotes, throws here.
                sTitleAndID = sTitle.Split('"')[1];
                functionTitle = sTitleAndID.Substring(0, sTitleAndID.LastIndexOf('.'));
            }

            string SCRIPT = "";

            // Trailing spaces and semicolons are trimmed, then each and, or, && and || starts a
            // new line with its operator kept: "I:1 and I:2;" becomes "I:1", a line break, and
            // "and I:2".
            string retVal = Regex.Replace(functionTitle.TrimEnd(' ', ';'), " and | or | && | \\|\\|", m => "\r\n" + m.Value.Substring(1), RegexOptions.IgnoreCase);
            // A title that does not end in " \", " |" or "/", and that either contains a space or
            // starts with "!", is treated as a condition: O:1 is set to 1 while it holds and to 0
            // otherwise. For example "!I:2" gives if !I:2 then O:1 := 1 else O:1 := 0.
            if (!new string[] { " \\", " |", "/" }.Any(retVal.EndsWith) && (retVal.Contains(" ") || retVal.StartsWith("!")))
            {
                SCRIPT = "if " + retVal + " \r\n then O:1 := 1 \r\nelse O:1 := 0";
            }
            else
            {
                // With OnlyLogic true, sTitleAndID is empty, so the pin lookup compares against
                // the empty string.
                PinConfig pc = PinConfigs == null ? null : PinConfigs.FirstOrDefault(config => config.FunctionTitle == sTitleAndID);
                // The input form is used when the caller says this is not an output function, or
                // when a matching pin exists and is not in output mode. A missing pin with
                // IsOutputFunction true goes to the output assignment.
                if (!IsOutputFunction || pc?.isOutputMode() == false)
                {
                    var split = functionTitle.Split(new char[] { ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Splitting on spaces and semicolons must give exactly a target and an
                    // operator. A second token other than the three handled below leaves SCRIPT
                    // empty.
                    if (split.Length == 2) // XOR, Monostable or Debounce
                    {
                        // "|" copies I:1 into the target whenever it differs from the value held
                        // in v:latch. "/" toggles the target when I:1 rises above the held value,
                        // and "\" when it falls below it; both then store I:1 in v:latch.
                        if (split[1].Equals("|")) SCRIPT = "if v:latch != I:1\r\nthen v:latch := I:1\r\nthen " + split[0] + " := I:1";
                        else if (split[1].Equals("/")) SCRIPT = "if I:1 > v:latch\r\nthen " + split[0] + " ^= 1\r\nthen v:latch := I:1\r\nelse v:latch := I:1";
                        else if (split[1].Equals("\\")) SCRIPT = "if I:1 < v:latch\r\nthen " + split[0] + " ^= 1\r\nthen v:latch := I:1\r\nelse v:latch := I:1";
                    }
                    else
                    {
                        // Any token count other than two assigns I:1 to the whole title text
                        // unconditionally.
                        SCRIPT = "if TRUE \r\n then " + retVal + " := I:1";
                    }
                }
                else
                {
                    // An output title with no condition syntax drives O:1 straight from the title
                    // text, so "I:7" gives if TRUE then O:1 := I:7.
                    SCRIPT = "if TRUE \r\n then O:1 := " + retVal;
                }
            }

            // Logic-only callers get the bare script; otherwise the header line wraps it in braces
            // on their own lines.
            if (OnlyLogic) return SCRIPT;

            return sTitle + "\r\n" + "{" + "\r\n" + SCRIPT + "\r\n" + "}";
        }

        /// <summary>
        /// Returns the smallest positive ID not used by any pattern or pin, so gaps are filled:
        /// with IDs {1, 2, 4} in use it returns 3, and with none in use it returns 1. IDs of 0 are
        /// left out of the used set, since 0 means unassigned.
        /// </summary>
        internal static ushort getNextFreeID(BindingList<PatternData> patternData, BindingList<PinConfig> pinData)
        {
            List<ushort> IDList = patternData.Where(p => p.FunctionID > 0).Select(p => p.FunctionID).ToList();
            if (pinData?.Count() > 0) IDList.AddRange(pinData.Where(p => p.FunctionID > 0).Select(p => p.FunctionID).ToList());
            IDList.Sort();
            ushort i = 1;
            while (IDList.IndexOf(i) >= 0) i++;
            return i;
        }

        /// <summary>
        /// Removes the old function's block if a name is given, then inserts newFunction if one is
        /// given. Regex.Escape keeps names that contain regex characters literal. Returns null only
        /// when currentFunctionData is null.
        /// </summary>
        internal static string getInputStringReplacedFunction(string oldFunctionName, ushort oldFunctionID, string newFunction, string currentFunctionData)
        {
            if (currentFunctionData == null) return null;

            if (!string.IsNullOrEmpty(oldFunctionName))
            {
                // With ID 0 the header is matched by the bare quoted name, and everything up to
                // the first closing brace and the whitespace after it is removed.
                if (oldFunctionID == 0)
                    currentFunctionData = Regex.Replace(currentFunctionData, "#function \"" + Regex.Escape(oldFunctionName) + "\"(?s).*?}[ \r\n]+", "");
                else
                    currentFunctionData = Regex.Replace(currentFunctionData, $"#function \"{Regex.Escape(oldFunctionName)}.{oldFunctionID:000}\"[\t \r\n]+({{[\\s\\S]+?}})?[ \r\n]+", "");
            }
            if (!string.IsNullOrEmpty(newFunction))
            {
                // The new function goes just before the first Footer block, so the Footer stays
                // last in the script.
                if (currentFunctionData.Contains("#function \"Footer\""))
                {
                    var split = currentFunctionData.Split(new string[] { "#function \"Footer\"" }, 2, StringSplitOptions.RemoveEmptyEntries);
                    // Trailing newlines are trimmed from each piece, so exactly one line break
                    // separates the text before, the new function and the Footer block.
                    currentFunctionData = split[0].TrimEnd(Environment.NewLine.ToCharArray()) + Environment.NewLine + newFunction.TrimEnd(Environment.NewLine.ToCharArray()) + Environment.NewLine + "#function \"Footer\"" + split[1].TrimEnd(Environment.NewLine.ToCharArray());
                }
                else
                {
                    // With no Footer, the new function is appended after a blank line and followed
                    // by another blank line.
                    currentFunctionData = currentFunctionData.TrimEnd(Environment.NewLine.ToCharArray()) + Environment.NewLine + Environment.NewLine + newFunction.TrimEnd(Environment.NewLine.ToCharArray()) + Environment.NewLine + Environment.NewLine;
                }
            }

            return currentFunctionData;
        }

        //Separates the binary into its parts. Each part ends on a 512 byte boundary
        //and is identified by its key.
        internal static List<byte[]> GetSeparateUploadParts(byte[] buffer)
        {
            List<byte[]> SeparateParts = new List<byte[]>();

            uint int32Counter = 0;
            if (buffer.Length > 0)
            {
                // Removes the last four bytes before scanning, so they never belong to any part.
                Array.Resize(ref buffer, buffer.GetUpperBound(0) - 4 + 1);

                uint iPart = 512;
                // Checks every 512-byte boundary in turn. A buffer shorter than 512 bytes after
                // trimming gives no parts.
                while (iPart <= buffer.Length)
                {
                    // A part ends at a boundary whose last 64 bytes begin with the key marker.
                    // Markers at offsets 448 and 1984 close parts at 512 and 2048, giving parts of
                    // 512 and 1536 bytes. Bytes after the last marked boundary are not returned.
                    if (Encoding.ASCII.GetString(buffer, (int)iPart - 64, 8) == "HCDKEY::") //Identifies each part from it's name, as a part may fit in the same 512 block
                    {
                        byte[] temp = new byte[iPart - int32Counter];
                        Array.Copy(buffer, int32Counter, temp, 0, iPart - int32Counter);
                        SeparateParts.Add(temp);
                        int32Counter = iPart;
                    }
                    iPart += 512;
                }
            }
            return SeparateParts;
        }

        /// <summary>
        /// Collects the addresses referenced in a device's logic script, stores them in rxAddrList,
        /// and returns the script with each reference tagged by its slot. Slots are numbered upward
        /// from GetGMsgBase(deviceHCID) in rxAddrList order. A null script returns an empty string
        /// and leaves rxAddrList empty.
        /// </summary>
        internal static string updateRxAddrList(string ListOfFunctions, ushort deviceHCID)
        {
            byte statusIndexStart = GetGMsgBase(deviceHCID);
            rxAddrList = new List<uint>();

            string target = ListOfFunctions;
            List<uint> results = new List<uint>();

            if (ListOfFunctions != null)
            {
                //Removes comments
                target = Regex.Replace(target, @"\s*//.*", "");
                // Line comments, together with the whitespace before //, and every line containing
                // #define are removed before matching, so addresses there are not collected. The
                // tagging pass further down works on the original text instead.
                target = Regex.Replace(target, @"^.*?#define.*?$", "", RegexOptions.Multiline);
                // Each token is three hex digits, a one-character field and a non-space tail that
                // ends at whitespace or the end of the text.
                for (Match m = Regex.Match(target, @"[a-f\d]{3}:\S:\S+(?=\s|$)", RegexOptions.IgnoreCase); m.Success; m = m.NextMatch())
                {
                    Serialise.AddressInfo add = new Serialise.AddressInfo(m.Value);
                    // AddressInfo turns the token into an address relative to deviceHCID; a token
                    // whose Address is 0 is skipped.
                    if (add.Address != 0)
                        results.Add(add.getAddress(deviceHCID));
                }
            }
            else
                return "";

            // Duplicate references collapse to one address, so each address gets only one slot.
            results = new List<uint>(results.Distinct());

            // Drops addresses whose bits 12 to 23 equal the device's own hcid: with deviceHCID
            // 0x1A2, an address such as 0x1A2305 is removed.
            for (int i = results.Count - 1; i >= 0; i--)
            {
                if (((results[i] & 0xFFF000) >> 12) == deviceHCID)
                {
                    results.RemoveAt(i);
                }
            }

            results.Sort();

            // v3 addresses MUST be before legacy addresses. The ID500 can only accept 255 Rx addresses.
            foreach (uint addr in results)
            {
                // After the ascending sort, addresses whose value from bit 12 up equals 0x14a00
                // are listed first and the rest follow, each group still in ascending order.
                if (addr >> 12 == 0x14a00)
                    rxAddrList.Add((uint)addr);
            }
            foreach (uint addr in results)
            {
                if (addr >> 12 != 0x14a00)
                    rxAddrList.Add((uint)addr);
            }

            // Tagging starts again from the unmodified script, comments included.
            target = ListOfFunctions;

            for (int i = 0; i < rxAddrList.Count; i++)
            {
                // Each address becomes a pattern built from its bits 12 to 23 as three hex digits
                // and its low four bits as one hex digit. Every reference followed by whitespace
                // has the slot number appended in brackets: address 0x1A2305 at list position 0
                // with a base of 7 turns "1a2:5:3 " into "1a2:5:3[7] ".
                Regex regex = new Regex(((rxAddrList[i] >> 12) & 0xfff).ToString("x3") + ":" + (rxAddrList[i] & 0xf).ToString("x1") + ":" + @"\S+\s", RegexOptions.IgnoreCase); //Matches everything up until a 'space'. Should never be the last address!
                target = regex.Replace(target, m => m.Value.Trim() + "[" + (i + statusIndexStart).ToString() + "] ");
            }
            return target;
        }

        internal const string FUNCTIONOPS = " ···";
        /// <summary>
        /// Writes the whole list as raw bytes, replacing any existing file. If deleting, creating
        /// or writing fails, it shows an error box and returns false.
        /// </summary>
        public static bool writeBINfile(List<byte> byteArray, string sFileName)
        {
            bool returnValue = true;
            try
            {
                if (File.Exists(sFileName))
                {
                    File.Delete(sFileName);
                }
                using (FileStream stream = new FileStream(sFileName, FileMode.Create))
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        writer.Write(byteArray.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred while attempting to save to \"{sFileName}\":\r\n{ex}", "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Adds four fixed ASCII bytes after the four BitConverter bytes of ShortPW and returns the
        /// CRC of those 8 bytes. 0 is returned unchanged, so an unset password stays 0.
        /// </summary>
        public static uint getPasswordHash(uint ShortPW)
        {
            if (ShortPW == 0)
            {
                return 0;
            }
            List<byte> salt = new List<byte>();
            salt.AddRange(BitConverter.GetBytes(ShortPW));
            salt.AddRange(Encoding.ASCII.GetBytes("NaCl"));
            return crc32calc(salt.ToArray(), 8, iPolyC32);
        }

        /// <summary>
        /// Hashes the ASCII bytes of the typed password; GetFilesFromZip compares this value with
        /// the number stored in the archive. Characters outside ASCII become '?' before hashing,
        /// and an empty string gives crc32calc's zero-length result, 0xFFFFFFFF.
        /// </summary>
        public static uint getPWcrc(string ShortPW)
        {
            byte[] bPW = Encoding.ASCII.GetBytes(ShortPW);
            return crc32calc(bPW, (uint)bPW.Length, iPolyC32);
        }

        /// <summary>
        /// Scrambles all but the last 64 bytes by XORing each 4-byte little-endian word with the
        /// next value of a linear congruential sequence; the last 64 bytes are copied unchanged. A
        /// 576-byte list gives 128 scrambled words followed by the 64 original tail bytes.
        /// </summary>
        public static List<byte> encryptBytes(List<byte> data)
        {
            if (NoEncrypt)
            {
                return data;
            }
            else
            {
                uint length = (uint)data.Count;
                // The seed is read from the final four bytes, which are inside the 64-byte tail
                // and so stay in plain form in the output.
                uint seed = BitConverter.ToUInt32(data.ToArray(), data.Count - 4);
                List<byte> newData = new List<byte>();
                byte[] scratch = data.ToArray();
                // The seed is stepped once before the loop and again before each word, so the
                // first word uses the second value of the sequence. In the default unchecked
                // context the multiply and add wrap modulo 2^32.
                seed = ((seed * 1664525) + 1013904223) & 0xffffffff;
                for (int i = 0; i < (length - 64); i += 4)
                {
                    seed = ((seed * 1664525) + 1013904223) & 0xffffffff;
                    newData.AddRange(BitConverter.GetBytes((uint)Convert.ToUInt32(BitConverter.ToUInt32(scratch, i) ^ seed)));
                }
                // The tail is appended after all scrambled words, so the output keeps the input's
                // byte order and its tail position.
                newData.AddRange(data.GetRange(data.Count - 64, 64));
                return newData;
            }
        }

        /// <summary>
        /// Treats the last four bytes as the stored CRC in little-endian order and compares it with
        /// crc32calc over every byte before them.
        /// </summary>
        public static bool CheckCRC(byte[] fileBuffer)
        {
            return crc32calc(fileBuffer, (uint)(fileBuffer.Length - 4), iPolyC32) == BitConverter.ToUInt32(fileBuffer, fileBuffer.Length - 4);
        }

        //Function to Get a CRC-32 for the buffer
        const uint iPolyC32 = 0x04c11db7;
        /// <summary>
        /// Bitwise CRC, most significant bit first. Each byte is XORed into the top of the register
        /// and shifted out eight times, XORing in the polynomial whenever the top bit was set. The
        /// register starts at all ones and the result is inverted. There is no bit reflection, so
        /// the value differs from the zlib CRC-32 for the same input. iLength must not exceed
        /// buffer.Length.
        /// </summary>
        public static uint crc32calc(byte[] buffer, uint iLength, uint iPoly = iPolyC32)
        {
            //Initialize the Accumulator (Preload)
            uint iAccum = 0xffffffff;
            // A zero length returns the preload 0xFFFFFFFF directly, without the final inversion.
            if (iLength == 0)
            {
                return iAccum;
            }
            // loop through each byte in "buffer"
            for (uint k = 0; k < iLength; k++)
            {
                //Convert 8bits to 32 bits, slide it left 24 bits, and XOR it with the accumulator
                iAccum = iAccum ^ (Convert.ToUInt32(buffer[k]) << 24);
                for (byte t = 0; t <= 7; t++)
                {
                    // check to see if we should divide
                    if ((iAccum & 0x80000000) != 0x0)
                    {
                        iAccum = (iAccum << 1) ^ iPoly;  // if so, slide and divide
                    }
                    else
                    {
                        iAccum = (iAccum << 1);	// if not just slide
                    }
                }
            }
            // NOTE: Windows uses one's compliment
            // return the 32 bit unsigned accumulated value.
            return ~iAccum;
        }

        /// <summary>
        /// Adds one byte per char by keeping the low 8 bits of its UTF-16 code: 'A' adds 0x41, 'é'
        /// (U+00E9) adds 0xE9, and characters above U+00FF keep only their low byte. No length or
        /// terminator is written.
        /// </summary>
        public static void addString(ref List<byte> dataList, string value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                dataList.Add((byte)Convert.ToInt32(value[i]));
            }
        }

        /// <summary>
        /// Uses BitConverter, so the bytes come out in the machine's byte order, little-endian on
        /// Windows.
        /// </summary>
        public static void addUINT64(ref List<byte> dataList, ulong value)
        {
            dataList.AddRange(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Adds the value least significant byte first, so 0x12345678 adds 78 56 34 12.
        /// </summary>
        public static void addUINT32(ref List<byte> dataList, uint value)
        {
            dataList.Add((byte)(value & 0xFF));
            dataList.Add((byte)((value & 0xFF00) >> 8));
            dataList.Add((byte)((value & 0xFF0000) >> 16));
            dataList.Add((byte)((value & 0xFF000000) >> 24));
        }

        /// <summary>
        /// Same layout as addUINT32, applied to the two's-complement bits, so -2 adds FE FF FF FF.
        /// </summary>
        public static void addINT32(ref List<byte> dataList, int value)
        {
            dataList.Add((byte)(value & 0xFF));
            dataList.Add((byte)((value & 0xFF00) >> 8));
            dataList.Add((byte)((value & 0xFF0000) >> 16));
            dataList.Add((byte)((value & 0xFF000000) >> 24));
        }

        /// <summary>
        /// Two bytes, low byte first, so 0x0102 adds 02 01.
        /// </summary>
        public static void addUINT16(ref List<byte> dataList, ushort value)
        {
            dataList.Add((byte)(value & 0xFF));
            dataList.Add((byte)((value & 0xFF00) >> 8));
        }

        /// <summary>
        /// Crops or pads a bitmap to the requested size.
        /// </summary>
        public static Bitmap CropBitmap(ref Bitmap bmp, int cropX, int cropY, int cropWidth, int cropHeight)
        {
            Rectangle rect = new Rectangle(cropX, cropY, cropWidth, cropHeight);
            try
            {
                // When the requested width is smaller than the source, the result is a new bitmap
                // cloned from that rectangle in the source's pixel format.
                if (cropWidth < bmp.Width)
                {
                    Bitmap cropped = bmp.Clone(rect, bmp.PixelFormat);
                    return cropped;
                }
                else
                {
                    // Otherwise the result is a black canvas of the requested size with the whole
                    // source drawn unscaled at the top left; cropX and cropY are not used on this
                    // path.
                    Bitmap test = new Bitmap(cropWidth, cropHeight);

                    Graphics g = Graphics.FromImage(test);
                    g.Clear(Color.Black);
                    g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                    return test;
                }
            }
            catch
            {
                // Any exception, such as a rectangle reaching outside the source, returns the same
                // Bitmap object that was passed in.
                return bmp;
            }
        }

        /// <summary>
        /// Returns the two's-complement byte sum: each byte is subtracted from zero and the low
        /// eight bits are kept, so the summed bytes plus the result total 0 mod 256. Bytes 0x10 and
        /// 0x20 give -0x30 &amp; 0xFF = 0xD0. An iLength of 0 is replaced by the full array length.
        /// </summary>
        public static byte getChecksum(byte[] byteList, long iStart = 0, long iLength = 0)
        {
            if (iLength == 0) iLength = byteList.Length; //Default full array
            long iSum = 0;
            for (long i = iStart; i < iStart + iLength; i++)
            {
                iSum -= byteList[i];
            }
            return (byte)(iSum & 0xFF);
        }

        /// <summary>
        /// Normalises typed channel text by parsing it into heads and formatting them back,
        /// comparing intensities. Heads 1, 2 and 3 with the same colour and intensity collapse into
        /// one range ending at head 3.
        /// </summary>
        public static string validateHeads(string value)
        {
            return validateHeads(parseHeads(value), false);
        }

        public static string validateHeads(List<PatternData.PhaseChannelData.HeadIntensity> headList, bool ignoreIntensity)
        {
            if (headList.Count == 0) return "";
            if (headList.Count == 1) return headList[0].ToString().Replace("@100%", "");

            headList.Sort();
            string validatedString = applyChannelRanges(headList, ignoreIntensity).Replace("@100%", "");

            // Reverses the order of the comma-separated sets and the dash-joined ends within each
            // set, keeping any "@" suffix at the end: "1-3,5" becomes "5,3-1" and "1--5" becomes
            // "5--1".
            if (DescendingChannelOrder)
            {
                var SetsArray = validatedString.Split(',').ToList(); //Individual Sets
                SetsArray.Reverse(); //Disply a - 1 - 3
                validatedString = string.Join(",", SetsArray.Select(channelSet =>
                {
                    string intensity = "";
                    if (channelSet.Contains("@")) 
                    {
                        intensity = channelSet.Substring(channelSet.IndexOf("@"));
                        channelSet = channelSet.Substring(0, channelSet.IndexOf("@"));
                    }

                    var outList = channelSet.Split('-').ToList();
                    outList.Reverse();
                    return string.Join("-", outList) + intensity;
                }));
            }
            return validatedString;
        }

        /// <summary>
        /// Writes sorted heads as text, with runs that share a colour and intensity written as a
        /// range whose number of dashes is the step: heads 1, 2, 3 become "1-3" and 1, 3, 5 become
        /// "1--5". Only the last head of a run is written with its colour and intensity text.
        /// </summary>
        private static string applyChannelRanges(List<PatternData.PhaseChannelData.HeadIntensity> channelArray, bool ignoreIntensity)
        {
            if (channelArray == null || !channelArray.Any()) return string.Empty;
            if (channelArray.Count == 1) return channelArray[0].ToString();

            StringBuilder channelString = new StringBuilder();
            bool twoInSequenceMinimum = false;
            int separation = 0;

            for (int i = 0; i < channelArray.Count; i++)
            {
                StringBuilder separatedString = new StringBuilder();
                StringBuilder sequencedString = new StringBuilder();

                // A run keeps the step it started with. A step of 1 extends any run. A step of 2
                // or 3 only starts a run when a third head follows at the same step, so 1, 3 stays
                // "1,3". Colour must match, and intensity too unless ignoreIntensity is set.
                while (i < channelArray.Count - 1
                    && ((channelArray[i].Head + 1 == channelArray[i + 1].Head && separation <= 1)
                        || (channelArray[i].Head + 2 == channelArray[i + 1].Head && (twoInSequenceMinimum || (i < channelArray.Count - 2 && channelArray[i + 1].Head + 2 == channelArray[i + 2].Head)) && (separation == 0 || separation == 2))
                        || (channelArray[i].Head + 3 == channelArray[i + 1].Head && (twoInSequenceMinimum || (i < channelArray.Count - 2 && channelArray[i + 1].Head + 3 == channelArray[i + 2].Head)) && (separation == 0 || separation == 3)))
                    && ((channelArray[i].Colour == channelArray[i + 1].Colour) && (ignoreIntensity || channelArray[i].Intensity == channelArray[i + 1].Intensity)))
                {
                    // Only the run's first head number goes into the range text; separatedString
                    // still records every head but the last.
                    if (!twoInSequenceMinimum)
                    {
                        sequencedString.Append(channelArray[i].Head);
                    }

                    separatedString.Append(channelArray[i].Head).Append(',');

                    twoInSequenceMinimum = true;
                    separation = (channelArray[i + 1].Head - channelArray[i].Head);

                    i++;
                }

                //Append the second separated value
                if (twoInSequenceMinimum)
                {
                    // One dash per unit of step, so a step-3 run from 1 reads "1---" before its
                    // last head is added.
                    sequencedString.Append(new string('-', separation));

                    // Steps above 1 fall back to the plain list when it is no longer than the
                    // dashed form: 1, 4, 7 gives "1,4," (4 characters) against "1---" (4) and is
                    // written "1,4,7", while 10, 13, 16 gives "10---16".
                    if (separation > 1 && separatedString.Length <= sequencedString.Length)
                        channelString.Append(separatedString); //discard sequenced as it is too long
                    else
                        channelString.Append(sequencedString); //discard seperated as it is too long

                    separation = 0;
                    twoInSequenceMinimum = false;
                }
                // The last head of a run, or a head that joined no run, is added in full with its
                // colour and intensity text.
                channelString.Append(channelArray[i]).Append(',');
            }

            return channelString.ToString().TrimEnd(',');
        }

        /// <summary>
        /// Parses comma-separated single heads and ranges into a sorted list with no repeated
        /// heads. HeadIntensity parses each end of a range, and an item whose parsed Head is 0 is
        /// dropped.
        /// </summary>
        public static List<PatternData.PhaseChannelData.HeadIntensity> parseHeads(string value)
        {
            List<PatternData.PhaseChannelData.HeadIntensity> List = new List<PatternData.PhaseChannelData.HeadIntensity>();

            if (string.IsNullOrEmpty(value))
                return List;
            else
            {
                string[] channelBreakdown = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < channelBreakdown.Length; i++)
                {
                    if (channelBreakdown[i].Contains('-')) //Validate negative numbers etc
                    {
                        // The step is the number of dash-separated pieces minus one: "1-3" steps
                        // by 1, and "1--5" splits into three pieces and steps by 2 (1, 3, 5).
                        string[] strengthSplit = channelBreakdown[i].Split('-');
                        PatternData.PhaseChannelData.HeadIntensity hChan = new PatternData.PhaseChannelData.HeadIntensity(strengthSplit[0]);
                        PatternData.PhaseChannelData.HeadIntensity tChan = new PatternData.PhaseChannelData.HeadIntensity(strengthSplit[strengthSplit.Length - 1]);

                        if (hChan.Head > 0 && tChan.Head > 0)
                        {
                            // Every head in the range gets the lower intensity of the two ends,
                            // and the tail's colour, or the head's colour when the tail has none.
                            byte minStrength = Math.Min(hChan.Intensity, tChan.Intensity);
                            string col = string.IsNullOrEmpty(tChan.Colour) ? hChan.Colour : tChan.Colour; //Tail is empty if number follows - e.g. 1@75%-2

                            // Ends given high to low are swapped, so "5-1" gives the same heads as
                            // "1-5".
                            if (hChan.Head > tChan.Head)
                            {
                                var swap = hChan;
                                hChan = tChan;
                                tChan = swap;
                            }
                            ushort separation = Convert.ToUInt16(strengthSplit.Length - 1);

                            for (ushort hd = hChan.Head; hd <= tChan.Head; hd += separation)
                                List.Add(new PatternData.PhaseChannelData.HeadIntensity(hd, minStrength, col));
                        }
                    }
                    else
                    {
                        PatternData.PhaseChannelData.HeadIntensity hChan = new PatternData.PhaseChannelData.HeadIntensity(channelBreakdown[i]);
                        if (hChan.Head > 0)
                            List.Add(hChan);
                    }
                }

                // Lastly ensure there are no Duplicates!
                List = List
                        .GroupBy(x => x.Head)
                        .Select(group => group.First())
                        .ToList();
                // Duplicates keep the first occurrence of each head before sorting; the descending
                // flag then reverses the result.
                List.Sort();
                if (DescendingChannelOrder) List.Reverse();
                return List;
            }
        }

        /// <summary>
        /// Expands ranges, puts every entry through MakeValidChannelNumber, removes duplicates and
        /// returns a sorted comma list. Null or empty input returns an empty string, and empty
        /// entries from ",," or a trailing comma are skipped.
        /// </summary>
        public static string parseChannelString(string value)
        {
            if (value == null)
            {
                return "";
            }
            else
            {
                string[] channelBreakdown = value.Split(',');
                for (int i = 0; i < channelBreakdown.Length; i++)
                {
                    if (channelBreakdown[i].Contains("-")) //Validate negative numbers etc
                    {
                        // Only the first two dash-separated pieces are read, and NumericHelper.Val
                        // turns each into a number.
                        short head = Convert.ToInt16(NumericHelper.Val(channelBreakdown[i].Split('-')[0])); //head can't be null
                        short tail = Convert.ToInt16(NumericHelper.Val(channelBreakdown[i].Split('-')[1])); //tail can't be null

                        channelBreakdown[i] = "";
                        // Ranges expand in the order written, so "5-3" gives 5,4,3; the final sort
                        // makes that order irrelevant.
                        if (head < tail)
                        {
                            for (int j = head; j <= tail; j++)
                            {
                                channelBreakdown[i] = channelBreakdown[i] + j.ToString() + ",";
                            }
                        }
                        else
                        {
                            for (int j = head; j >= tail; j--)
                            {
                                channelBreakdown[i] = channelBreakdown[i] + j.ToString() + ",";
                            }
                        }
                        channelBreakdown[i] = channelBreakdown[i].TrimEnd(',');

                    }
                }
                value = string.Join(",", channelBreakdown);
                channelBreakdown = value.Split(',');

                // sort and remove duplicates
                ArrayList outChans = new ArrayList();
                string outChanStr = "";

                if (channelBreakdown.Length != 1 || !string.IsNullOrEmpty(channelBreakdown[0])) // not empty, else gets 000
                {
                    foreach (string channel in channelBreakdown)
                    {
                        if (!string.IsNullOrEmpty(channel))
                        {
                            // should be a full validation
                            short validVal = MakeValidChannelNumber(channel.ToString());
                            // Duplicates are compared after normalisation, so "5" and "005" count
                            // as one entry.
                            if (!outChans.Contains(validVal))
                            {
                                outChans.Add(validVal);
                            }
                        }
                    }
                    // Sorts numerically, so colour-coded values such as 101 sort after plain
                    // channels up to 32.
                    outChans.Sort();

                    if (DescendingChannelOrder)
                    {
                        outChans.Reverse();
                    }

                    //Rebuild
                    foreach (short outVal in outChans)
                    {
                        outChanStr = outChanStr + outVal.ToString() + ",";
                    }
                    outChanStr = outChanStr.TrimEnd(',');
                }
                return outChanStr;
            }
        }

        /// <summary>
        /// Reads a channel as a three-digit code: the first digit is a colour from 0 to 9, the next
        /// two a channel clamped to 1–32, and the result is colour × 100 + channel. "7" becomes 7,
        /// "245" becomes 232, and "1234" is cut to "123".
        /// </summary>
        public static short MakeValidChannelNumber(string ChannelNumber)
        {
            // Text is cut to three characters or padded on the left with zeros, so positions are
            // fixed before parsing.
            if (ChannelNumber.Length > 3) ChannelNumber = ChannelNumber.Substring(0, 3);
            if (ChannelNumber.Length < 3) ChannelNumber = ChannelNumber.PadLeft(3, '0');
            uint RawColour;
            // A non-digit fails TryParse and leaves 0, so the colour becomes 0.
            uint.TryParse(ChannelNumber.Substring(0, 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out RawColour);
            if (RawColour > 9) RawColour = 9;
            uint RawChan;
            // A channel that fails to parse also becomes 0 and is then raised to 1, so "abc" gives
            // 1.
            uint.TryParse(ChannelNumber.Substring(1, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out RawChan);
            if (RawChan < 1) RawChan = 1;
            if (RawChan > 32) RawChan = 32;

            return (short)(RawColour * 100 + RawChan);
        }

        /// <summary>
        /// Remove duplicates from the comma separated input string.
        /// </summary>
        /// <param name="s">The string</param>
        /// <returns>A string containing the comma-separated output.</returns>
        public static string RemoveDuplicates(string s)
        {
            // Keeps the first occurrence of each entry in its original order, comparing exact
            // text, so "1" and " 1" both stay; repeated empty entries are kept once.
            List<string> output = new List<string>();
            foreach (string s1 in s.Split(','))
            {
                if (!output.Contains(s1)) { output.Add(s1); }
            }
            return string.Join(",", output.ToArray());
        }

        /// <summary>
        /// Rewrites a comma list of integers using ranges: runs of three or more consecutive
        /// numbers become low-high, while pairs and single numbers stay as separate entries.
        /// Duplicates and empty entries are dropped, and the result is ascending, or descending
        /// when DescendingChannelOrder is set. "5,1,2,3,3" gives "1-3,5", while "1,2,4,5" stays as
        /// it is. A non-numeric entry makes int.Parse throw.
        /// </summary>
        public static string doSequences(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            else
            {
                List<int> input = new List<int>();
                string output = "";
                int iStart;
                int iEnd;

                // Each entry is parsed once for the duplicate test and again when it is added.
                foreach (string s1 in s.Split(','))
                    if (!string.IsNullOrEmpty(s1) && !input.Contains(int.Parse(s1)))
                        input.Add(int.Parse(s1));
                input.Sort();

                // One or two distinct numbers are returned as a plain list, without looking for
                // ranges.
                if (input.Count <= 2)
                {
                    if (DescendingChannelOrder)
                    {
                        input.Reverse();
                    }
                    return RemoveDuplicates(String.Join(",", input.ToArray()));
                }
                // Runs are built from the highest number down: iStart holds the top of the current
                // run and iEnd its lowest member so far.
                input.Reverse();

                iStart = input[0];
                iEnd = input[0];
                for (int i = 1; i < input.Count; i++)
                {
                    // A gap closes the current run. Three or more members are written high-low,
                    // exactly two as two numbers, and one on its own; a new run then starts at
                    // this number.
                    if (input[i] != iEnd - 1)
                    {
                        if (iStart != iEnd) //Simple 2 channel comma code
                        {
                            if (iStart - 1 != iEnd)
                                output = output + iStart.ToString() + "-" + iEnd.ToString() + ",";
                            else
                                output = output + iStart.ToString() + "," + iEnd.ToString() + ",";
                        }
                        else
                        {
                            output = output + iEnd.ToString() + ",";
                        }
                        iStart = input[i];
                        iEnd = input[i];
                    }
                    // The last number must also close the open run. If it extends the run, the run
                    // is written down to it, with a two-member run written as two numbers;
                    // otherwise the flush above has already happened and the number is added
                    // alone. For descending 5,3,2,1 this appends "3-1" after "5,".
                    if (i == input.Count - 1)
                    {
                        if (input[i] == iEnd - 1)
                        {
                            if (iStart != iEnd)
                            {
                                output = output + iStart.ToString() + "-" + input[i].ToString();
                            }
                            else
                            {
                                output = output + iEnd.ToString() + "," + input[i].ToString();
                            }
                        }
                        else
                        {
                            if (iStart != iEnd)
                            {
                                output = output + iStart.ToString() + "," + iEnd.ToString() + "," + input[i];
                            }
                            else
                            {
                                if (input[i] == iEnd)
                                {
                                    output = output + iEnd.ToString();
                                }
                                else
                                {
                                    output = output + iEnd.ToString() + "," + input[i].ToString();
                                }
                            }
                        }
                    }
                    iEnd = input[i];
                }
                // The descending text is turned ascending by reversing the list of sets and
                // swapping the two ends of each range, so "5,3-1" becomes "1-3,5".
                if (!DescendingChannelOrder)
                {
                    var SetsArray = new List<string>(output.Split(',')); //Individual Sets
                    SetsArray.Reverse(); //Disply a - 1 - 3
                    for (int i = 0; i < SetsArray.Count; i++)
                    {
                        if (SetsArray[i].Contains("-")) //Reverse the range
                        {
                            SetsArray[i] = SetsArray[i].Substring(SetsArray[i].IndexOf("-") + 1) + "-" + SetsArray[i].Substring(0, SetsArray[i].IndexOf("-"));
                        }
                    }

                    return string.Join(",", SetsArray.ToArray());
                }
                return output.TrimEnd(',');
            }
        }

        /// <summary>
        /// Returns the text after the first occurrence of start and before the first finish after
        /// it. The string is split at every start, so the text also stops at a second start:
        /// ssplit("[", "", "a[b[c") gives "b".
        /// </summary>
        public static string ssplit(string start, string finish, string haystack)
        {
            //Controls failures when searching out sections that do not exist in string
            string[] startstring = new string[] { start };
            // A haystack that does not contain start gives a single piece, so the result is "".
            string[] mystring = haystack.Split(startstring, StringSplitOptions.None);
            if (mystring.Length > 1)
            {
                // A null or empty finish, or one not found in that piece, returns the whole piece.
                if (string.IsNullOrEmpty(finish) || mystring[1].IndexOf(finish) < 0)
                {
                    return mystring[1];
                }
                var lostring = mystring[1];
                return lostring.Substring(0, lostring.IndexOf(finish));
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Lists each matrix that is not Off, labelled with its enum name, as "Front (X)" and "Rear
        /// (Y)" joined by a comma; when both are Off it returns "None".
        /// </summary>
        public static string GetMessageDisplays(MatrixType Front, MatrixType Rear)
        {
            if (Front == MatrixType.Off && Rear == MatrixType.Off) return "None";

            StringBuilder result = new StringBuilder();
            if (Front != MatrixType.Off)
            {
                result.Append("Front (").Append(Front).Append(')');
            }
            if (Rear != MatrixType.Off)
            {
                if (result.Length > 0) result.Append(", ");
                result.Append("Rear (").Append(Rear).Append(')');
            }
            return result.ToString();
        }

        /// <summary>
        /// Parses text into a uint. Plain digits are read as hex, so "10" gives 16. A "0x" prefix
        /// is also hex, "-0x" gives UInt32.MaxValue minus the value, and "0b" is binary with up to
        /// 32 digits. Anything that fails sets Result to 0 and returns false.
        /// </summary>
        public static bool convertData(string StringToConvert, out uint Result)
        {
            // The gate allows any number of "0x" prefixes, each possibly preceded by dashes.
            // Because 'b' is a hex digit, "0b…" text passes it too; anything the branches below
            // cannot parse ends in false.
            if (new Regex("^(-*0x)*[a-f\\d]+$", RegexOptions.IgnoreCase).IsMatch(StringToConvert))
            {
                if (StringToConvert.StartsWith("0x"))
                {
                    return UInt32.TryParse(StringToConvert.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Result);
                }
                if (StringToConvert.StartsWith("-0x"))
                {
                    if (UInt32.TryParse(StringToConvert.Substring(3), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Result))
                    {
                        // "-0x1" gives 0xFFFFFFFE and "-0x0" gives 0xFFFFFFFF.
                        Result = UInt32.MaxValue - Result;
                        return true;
                    }
                }
                else if (StringToConvert.StartsWith("0b"))
                {
                    // Text starting with "0b" is always treated as binary, so "0b12" fails instead
                    // of being read as hex 0xB12.
                    StringToConvert = StringToConvert.Substring(2);
                    if(StringToConvert.Length <= 32 && new Regex("^[01]+$").IsMatch(StringToConvert))
                    { 
                        Result = Convert.ToUInt32(StringToConvert, 2);
                        return true;
                    }
                }
                else
                {
                    // Eight hex digits is the maximum; a longer value overflows TryParse and
                    // returns false.
                    if (UInt32.TryParse(StringToConvert, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Result)) return true;
                }
            }
            Result = 0;
            return false;
        }

        /// <summary>
        /// Restores a saved form position, size and state. The form is centred on its current
        /// screen unless a saved position was given and the window at that position, at the form's
        /// current size, is fully covered by the working areas of all screens together.
        /// </summary>
        internal static void setStartupPosition(Form TargetForm, Point StartUpLocation, Size StartUpSize, FormWindowState WindowState)
        {
            TargetForm.StartPosition = FormStartPosition.Manual;
            bool isWindowOutOfBounds = false;
            // A default point or (-1, -1) counts as no saved position, which leads to centring.
            if (StartUpLocation != default(Point) && !StartUpLocation.Equals(new Point(-1, -1)))
            {
                Rectangle windowBounds = new Rectangle(StartUpLocation, TargetForm.Size);
                int windowArea = windowBounds.Width * windowBounds.Height;
                int totalIntersectArea = 0;

                foreach (Screen s in Screen.AllScreens) // Ensure in bounds.
                {
                    Rectangle intersection = s.WorkingArea;
                    intersection.Intersect(windowBounds);
                    totalIntersectArea += intersection.Width * intersection.Height;
                    // isWindowOutOfBounds becomes true once the intersected areas, added up over
                    // every screen, reach the window's own area, so a window spread across two
                    // monitors still counts as covered.
                    if (totalIntersectArea >= windowArea) isWindowOutOfBounds = true; // Window is fully showing.
                }
            }

            // Only a false flag moves the form; it is centred on the full bounds of its screen,
            // not the working area.
            if (!isWindowOutOfBounds) // Window is not fully showing on the screens.
            {
                Rectangle rect = Screen.FromControl(TargetForm).Bounds;
                StartUpLocation = new Point(rect.X + rect.Width / 2 - TargetForm.Width / 2, rect.Y + rect.Height / 2 - TargetForm.Height / 2);
            }

            // The saved size is applied after the coverage test, so that test used the form's size
            // from before the restore.
            if (StartUpSize != default(Size) && !StartUpSize.IsEmpty) TargetForm.Size = StartUpSize;
            TargetForm.Location = StartUpLocation;
            // A minimised state is never restored, so the form opens in whatever state it already
            // has.
            if (WindowState != FormWindowState.Minimized) TargetForm.WindowState = WindowState;
        }

        /// <summary>
        /// Centres the form on the mouse pointer, then keeps it inside the working area of the
        /// screen under the pointer. The right and bottom limits are applied last, so a form larger
        /// than the working area sits flush against the right or bottom edge.
        /// </summary>
        internal static void CentreFormAtCursor(Form f)
        {
            Screen cScreen = Screen.FromPoint(Cursor.Position);
            Point formTopLeft = new Point(Cursor.Position.X - f.Width / 2, Cursor.Position.Y - f.Height / 2);
            f.SetDesktopLocation(
                Math.Min(Math.Max(formTopLeft.X, cScreen.WorkingArea.X), cScreen.WorkingArea.Right - f.Width),
                Math.Min(Math.Max(formTopLeft.Y, cScreen.WorkingArea.Y), cScreen.WorkingArea.Bottom - f.Height));
        }

        /// <summary>
        /// Scales position and size separately, rounding each with Convert.ToInt32, which rounds
        /// halves to even: X = 5 at scale 0.5 gives 2.5 → 2, and X = 7 gives 3.5 → 4. Rectangle is
        /// a struct, so the caller's value is not changed.
        /// </summary>
        internal static Rectangle AdjustByScale(this Rectangle rect, decimal scale)
        {
            Rectangle newRect = rect;
            newRect.X = Convert.ToInt32(newRect.X * scale);
            newRect.Y = Convert.ToInt32(newRect.Y * scale);
            newRect.Width = Convert.ToInt32(newRect.Width * scale);
            newRect.Height = Convert.ToInt32(newRect.Height * scale);
            return newRect;
        }

        /// <summary>
        /// True when the current user's authorisation flags have none of the bits in
        /// frmMain.UA_AUTH_MASK set.
        /// </summary>
        internal static bool CustomerModeReadOnly()
        {
            return (frmMain.UserAuth & frmMain.UA_AUTH_MASK) == 0;
        }

        /// <summary>
        /// Reads an archive held in memory with messages on, so the empty file name makes messages
        /// say "The project". KeypadName is passed on so a keypad entry takes that name.
        /// </summary>
        internal static UnpackedZipFile GetFilesFromZip(byte[] fileData, patternParse patterns, string KeypadName)
        {
            using (Stream fileStream = new MemoryStream(fileData))
                return GetFilesFromZip(fileStream, patterns, false, "", KeypadName);
        }

        /// <summary>
        /// Opens a project file from disk for reading and parses it. A missing, locked or
        /// unreadable file does not throw: it returns an UnpackedZipFile with the message in Notes
        /// and Devices unset, so IsNull is true, after showing the message unless Quiet.
        /// </summary>
        internal static UnpackedZipFile GetFilesFromZip(string fileName, patternParse patterns, bool Quiet = false)
        {
            if (!File.Exists(fileName))
            {
                string msgErr = "The file '" + fileName + "' could not be found.";
                if (!Quiet) MessageBox.Show(msgErr, "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new UnpackedZipFile(msgErr);
            }

            try
            {
                // The name without its extension becomes the project name used in prompts and
                // notes.
                using (Stream fileStream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                    return GetFilesFromZip(fileStream, patterns, Quiet, Path.GetFileNameWithoutExtension(fileName), "");
            }
            catch (IOException)
            {
                string msgErr = "The project '" + fileName + "' cannot be opened as another process has locked the file. The file may be open in another program.";
                if (!Quiet) MessageBox.Show(msgErr, "File IO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new UnpackedZipFile(msgErr);
            }
            catch (Exception ex)
            {
                string msgErr = "An error occurred opening the project '" + fileName + "'." + Environment.NewLine + Environment.NewLine + ex.ToString();
                if (!Quiet) MessageBox.Show(msgErr, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new UnpackedZipFile(msgErr);

            }
        }

        /// <summary>
        /// Result of reading a project archive. Devices holds each parsed entry, with at most one
        /// SYSTEM file placed first. Notes collects error and warning texts. PW is the number in
        /// the password entry, 0 when it is missing or not numeric, and PWChallengeSuccess records
        /// whether the prompt matched it. containsRenames stays true only when the user agreed to
        /// update superseded definitions.
        /// </summary>
        internal class UnpackedZipFile
        {
            internal List<BaseFileType> Devices;
            internal List<string> Notes = new List<string>();
            internal uint PW;
            internal bool PWChallengeSuccess;
            internal SystemFileType System;
            internal bool containsRenames = false;

            public UnpackedZipFile() { }
            /// <summary>
            /// Null when Devices is null; otherwise a new list without the SYSTEM entries.
            /// </summary>
            internal List<BaseFileType> DevicesWithoutSystem => Devices?.Where(device => device.FileType != "SYSTEM").ToList();
            public UnpackedZipFile(string Error)
            {
                Notes.Add(Error);
            }
            /// <summary>
            /// True for error results made by the string constructor, where Devices is never set,
            /// and for archives with no entry that parsed into a device.
            /// </summary>
            public bool IsNull => Devices == null || Devices.Count == 0;
        }

        /// <summary>
        /// Walks the archive entries in order and sorts each one into the password, the system file
        /// or a device file, then handles the password prompt and the superseded-definition check.
        /// </summary>
        private static UnpackedZipFile GetFilesFromZip(Stream projectStream, patternParse patterns, bool Quiet, string FileName, string KeypadName)
        {
            UnpackedZipFile upzsf = new UnpackedZipFile();
            List<BaseFileType> returnData = new List<BaseFileType>();
            string projectName = string.IsNullOrEmpty(FileName) ? "The project" : FileName;

            using (ZipArchive archive = new ZipArchive(projectStream, ZipArchiveMode.Read, false, null, null, encryptionSettings))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    using (Stream entryStream = entry.Open())
                    {
                        string currentDeviceName = entry.Name;
                        // Entries with the older touch and matrix extensions are renamed so
                        // GetFileFromStream recognises them; the new name is also stored as the
                        // file's uri.
                        if (currentDeviceName.EndsWith("hazcantouch", StringComparison.OrdinalIgnoreCase)) currentDeviceName = Path.ChangeExtension(currentDeviceName, "v2touch");
                        else if (currentDeviceName.EndsWith("hazcanmatrix", StringComparison.OrdinalIgnoreCase)) currentDeviceName = Path.ChangeExtension(currentDeviceName, "v2matrix");

                        try
                        {
                            // The password entry's text is parsed as a number; anything unparsable
                            // leaves PW at 0, which later skips the prompt.
                            if (currentDeviceName == frmMain.PwFile)
                            {
                                using (StreamReader sr = new StreamReader(entryStream))
                                {
                                    string password = sr.ReadToEnd();
                                    if (uint.TryParse(password, out uint pw))
                                    {
                                        upzsf.PW = pw;
                                    }
                                }
                            }
                            else
                            {
                                // A second SYSTEM entry is read but thrown away, so the first one
                                // stays at index 0 and in upzsf.System.
                                if (currentDeviceName.EndsWith("SYSTEM", StringComparison.OrdinalIgnoreCase))
                                {
                                    XmlSerializer ser = new XmlSerializer(typeof(SystemFileType));
                                    SystemFileType SYS = (SystemFileType)ser.Deserialize(entryStream);
                                    SYS.uri = currentDeviceName;
                                    if (returnData.Count == 0 || !returnData.Any(file => file.FileType == "SYSTEM")) //Without this, flthru will fail on multidevice files
                                    {
                                        returnData.Insert(0, SYS);
                                        upzsf.System = SYS;
                                    }
                                }
                                else
                                {
                                    // Unknown extensions come back as null and are skipped without
                                    // a note.
                                    BaseFileType file = GetFileFromStream(entryStream, currentDeviceName, patterns, KeypadName);

                                    if (file != null)
                                    {
                                        // The rename check runs only until the first device whose
                                        // script contains a superseded definition; after that
                                        // containsRenames stays true.
                                        if (patterns != null && file.functionString?.Length > 0 && !upzsf.containsRenames)
                                            upzsf.containsRenames = patterns.ContainsRenameElement(file.functionString);

                                        returnData.Add(file);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing entry is only recorded; entries already read stay in the
                            // result, so a project can load with some devices missing.
                            upzsf.Notes.Add($"{projectName} contains an invalid device: '{currentDeviceName}'.\r\n{ex}");
                            if (!Quiet) MessageBox.Show($"{projectName} contains an invalid device.\r\n{ex}", "Invalid Device", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }

            upzsf.Devices = returnData.ToList();
            // The user is asked for the password only when one is stored and Quiet is false; the
            // typed text is hashed with getPWcrc and compared. In Quiet mode, or when there is no
            // password, the check counts as passed.
            if (upzsf.PW != 0 && !Quiet)
            {
                string InputPass = Interaction.InputBox($"{projectName} has been locked. Enter the password to unlock, or continue in read-only mode.", "Enter Password", "", -1, -1);
                upzsf.PWChallengeSuccess = (upzsf.PW == Utilities.getPWcrc(InputPass));
            }
            else
            {
                upzsf.PWChallengeSuccess = true;
            }

            // In Quiet mode, superseded definitions become a note and containsRenames is cleared.
            // Otherwise the user is asked, and only a Yes answer leaves containsRenames true for
            // the caller to act on.
            if (Quiet && upzsf.containsRenames)
            {
                upzsf.Notes.Add("The logic script in " + (string.IsNullOrEmpty(FileName) ? projectName.ToLower() : projectName) + " contains superceded definitions.");
                upzsf.containsRenames = false;
            }
            else if (!upzsf.containsRenames || DialogResult.No == MessageBox.Show("The logic script in " + (string.IsNullOrEmpty(FileName) ? projectName.ToLower() : projectName) + " contains superceded definitions. These must be updated for the project to build successfully.\r\n\r\nWould you like to automatically update them now?", "Update Superceded Definitions?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                upzsf.containsRenames = false; // Definitions are not to be updated.
            }

            return upzsf;
        }

        /// <summary>
        /// Returns a BaseFileType by reading a stream.
        /// </summary>
        /// <param name="fileStream">A stream containing the file</param>
        /// <param name="currentDeviceName">Name of the device</param>
        /// <param name="patterns">Patterns</param>
        /// <returns></returns>
        internal static BaseFileType GetFileFromStream(Stream fileStream, string currentDeviceName, patternParse patterns, string KeypadName)
        {
            // Picks the XML type from the ending of the entry name, testing the endings in a fixed
            // order and returning on the first match; null means the ending is unknown. Types that
            // carry patterns also get their session pattern list built and their function titles
            // updated. Several older keypad-style types are converted into a KeypadFileType by
            // Keypadify.
            if (currentDeviceName.EndsWith("v2pursuit", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(PursuitFileType), new Type[] { typeof(List<LightbarData>), typeof(LightbarData), typeof(LightbarPattern), typeof(headConfig), typeof(lensConfig) });
                PursuitFileType pursuitDevice = (PursuitFileType)ser.Deserialize(fileStream);
                // FileType is overwritten with the extension text so later comparisons by
                // FileType, such as those in SaveFilesToZip and RetrieveMatchingDeviceName, match
                // this type.
                pursuitDevice.FileType = "v2pursuit";
                pursuitDevice.uri = currentDeviceName;
                pursuitDevice.sessionPatternData = Utilities.GetSessionPatternData(patterns, pursuitDevice.PatDataList, ref pursuitDevice.DoubleHeadConfig);
                pursuitDevice.functionString = Utilities.UpdateFunctionTitles(pursuitDevice.sessionPatternData, null, pursuitDevice.functionString);
                return pursuitDevice;
            }
            if (currentDeviceName.EndsWith("v2vantage", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(vantageFileType), new Type[] { typeof(List<LightbarData>), typeof(LightbarData), typeof(LightbarPattern), typeof(vantageHeadConfig), typeof(vantageLensConfig) });
                vantageFileType vantageDevice = (vantageFileType)ser.Deserialize(fileStream);
                vantageDevice.FileType = "v2vantage";
                vantageDevice.uri = currentDeviceName;
                // A value stored in the file wins. If there is none, the first four characters of
                // lensLength are read as a whole number and values below 1070 choose the short
                // controller; a lensLength shorter than four characters, or not numeric, gives
                // false.
                vantageDevice.UseShortController = vantageDevice.UseShortController ?? (vantageDevice.lensLength?.Length >= 4 && int.TryParse(vantageDevice.lensLength.Substring(0, 4), out int lL) && lL < 1070);
                vantageDevice.sessionPatternData = Utilities.GetSessionPatternData(patterns, vantageDevice.PatDataList, ref vantageDevice.DoubleHeadConfig);
                vantageDevice.functionString = Utilities.UpdateFunctionTitles(vantageDevice.sessionPatternData, vantageDevice.PinConfiguration, vantageDevice.functionString);
                vantageDevice.FixLegacyIndexes();
                return vantageDevice;
            }
            if (currentDeviceName.EndsWith("v2s21", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(S21FileType), new Type[] { typeof(List<S21HeadConfig>), typeof(S21LensConfig) });
                S21FileType s21Device = (S21FileType)ser.Deserialize(fileStream);
                s21Device.uri = currentDeviceName;
                return s21Device;
            }
            if (currentDeviceName.EndsWith("v2touch", StringComparison.OrdinalIgnoreCase) || currentDeviceName.EndsWith("v2matrix", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(touchFileType));
                touchFileType touchDevice = (touchFileType)ser.Deserialize(fileStream);
                // The file's bTouch flag, not its extension, decides between the touch and matrix
                // types.
                touchDevice.FileType = touchDevice.bTouch ? "v2touch" : "v2matrix";
                touchDevice.uri = currentDeviceName;
                return touchDevice;
            }
            if (currentDeviceName.EndsWith("v2siren", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(SirenFileType));
                SirenFileType sirenDevice = (SirenFileType)ser.Deserialize(fileStream);
                sirenDevice.uri = currentDeviceName;
                sirenDevice.sessionPatternData = Utilities.GetSessionPatternData(patterns, sirenDevice.PatDataList, ref sirenDevice.DoubleHeadConfig);
                sirenDevice.functionString = Utilities.UpdateFunctionTitles(sirenDevice.sessionPatternData, sirenDevice.PinConfiguration, sirenDevice.functionString);
                return sirenDevice;
            }
            if (currentDeviceName.EndsWith("v2keypad", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(KeypadFileType));
                Serialise.KeypadFileType keypadDevice = (Serialise.KeypadFileType)ser.Deserialize(fileStream);
                keypadDevice.uri = currentDeviceName;
                keypadDevice.sessionPatternData = Utilities.GetSessionPatternData(patterns, keypadDevice.PatDataList, ref keypadDevice.DoubleHeadConfig);
                keypadDevice.functionString = Utilities.UpdateFunctionTitles(keypadDevice.sessionPatternData, keypadDevice.PinConfiguration, keypadDevice.functionString);

                // When a keypad name is supplied, the entry takes that keypad's name, hcid and
                // uri, and selects its default style.
                if (!string.IsNullOrEmpty(KeypadName))
                {
                    keypadDevice.DeviceName = KeypadName;
                    keypadDevice.hcid = keypadDevice.DeviceReference.hcid;
                    keypadDevice.uri = KeypadName + ".v2keypad";
                    Serialise.PinConfig[] pins = keypadDevice.DeviceReference.GetPinConfigList();
                    // The stored pin list is kept only when it has the same number of pins as the
                    // device's default list; otherwise it is replaced by the defaults.
                    if (keypadDevice.PinConfiguration == null || !(keypadDevice.PinConfiguration.Count == pins.Length))
                    {
                        keypadDevice.PinConfiguration = new BindingList<PinConfig>();
                        keypadDevice.PinConfiguration.AddRange(pins);
                    }

                    keypadDevice.SelectedKeypadStyleName = keypadDevice.DeviceReference.GetDefaultStyle().Name;
                }
                return keypadDevice;
            }
            if (currentDeviceName.EndsWith("v2mic", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(Serialise.KeypadMicFileType));
                Serialise.KeypadMicFileType serKeypadDevice = (KeypadMicFileType)ser.Deserialize(fileStream);
                // Legacy types are not returned as they are but converted into a keypad file with
                // a .v2keypad uri.
                return Keypadify(serKeypadDevice, currentDeviceName, patterns);
            }
            if (currentDeviceName.EndsWith("v2trio", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(KeypadTrioFileType));
                Serialise.KeypadTrioFileType serKeypadDevice = (KeypadTrioFileType)ser.Deserialize(fileStream);
                return Keypadify(serKeypadDevice, currentDeviceName, patterns);
            }

            if (currentDeviceName.EndsWith("v2switch", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(SwitchNodeFileType));
                Serialise.SwitchNodeFileType switchnodeDevice = (SwitchNodeFileType)ser.Deserialize(fileStream);
                switchnodeDevice.uri = currentDeviceName;
                switchnodeDevice.sessionPatternData = Utilities.GetSessionPatternData(patterns, switchnodeDevice.PatDataList, ref switchnodeDevice.DoubleHeadConfig);
                switchnodeDevice.functionString = Utilities.UpdateFunctionTitles(switchnodeDevice.sessionPatternData, switchnodeDevice.PinConfiguration, switchnodeDevice.functionString);
                return switchnodeDevice;
            }
            if (currentDeviceName.EndsWith("v2slic", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(SlicFileType));
                Serialise.SlicFileType slicDevice = (SlicFileType)ser.Deserialize(fileStream);
                return Keypadify(slicDevice, currentDeviceName, patterns);
            }
            if (currentDeviceName.EndsWith("v2stc", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(Serialise.STCFileType));
                Serialise.STCFileType stcDevice = (STCFileType)ser.Deserialize(fileStream);
                return Keypadify(stcDevice, currentDeviceName, patterns);
            }
            if (currentDeviceName.EndsWith("v2knob", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(Serialise.knobFileType));
                Serialise.knobFileType knobsDevice = (knobFileType)ser.Deserialize(fileStream);
                return Keypadify(knobsDevice, currentDeviceName, patterns);
            }

            // The current and the older extension both load as the same type.
            if (currentDeviceName.EndsWith("v2jbox", StringComparison.OrdinalIgnoreCase) || currentDeviceName.EndsWith("hazcanjbox", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(jboxFileType));
                jboxFileType jboxDevice = (jboxFileType)ser.Deserialize(fileStream);
                jboxDevice.uri = currentDeviceName;
                return jboxDevice;
            }

            if (currentDeviceName.EndsWith("v2jbox2", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(JBox2FileType));
                JBox2FileType jbox2Device = (JBox2FileType)ser.Deserialize(fileStream);
                jbox2Device.uri = currentDeviceName;
                jbox2Device.sessionPatternData = Utilities.GetSessionPatternData(patterns, jbox2Device.PatDataList, ref jbox2Device.DoubleHeadConfig);
                jbox2Device.functionString = Utilities.UpdateFunctionTitles(jbox2Device.sessionPatternData, jbox2Device.PinConfiguration, jbox2Device.functionString);
                return jbox2Device;
            }
            if (currentDeviceName.EndsWith("c3dnw", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(BusMonitorFileType));
                BusMonitorFileType busMon = (BusMonitorFileType)ser.Deserialize(fileStream);
                busMon.uri = currentDeviceName;
                return busMon;
            }
            // Stand-alone pattern files, with the same extension as PATTERNEXTENSION, load as a
            // single condensed pattern.
            if (currentDeviceName.EndsWith("c3dnp", StringComparison.OrdinalIgnoreCase))
            {
                XmlSerializer ser = new XmlSerializer(typeof(PatternDataCondensed));
                return (PatternDataCondensed)ser.Deserialize(fileStream);
            }

            // Any other ending gives null, which GetFilesFromZip skips silently.
            return null;
        }

        /// <summary>
        /// Converts a legacy keypad-style device into a KeypadFileType. It copies the shared
        /// project fields, builds session patterns from the legacy lists, and rewrites function
        /// titles using the legacy pin list. backlight_level is read through dynamic, so a source
        /// type without that member throws at run time, and GetFilesFromZip records that as an
        /// invalid device.
        /// </summary>
        private static KeypadFileType Keypadify(BaseFileType LegacyKeypadDevice, string URI, patternParse Patterns)
        {
            var KeypadDevice = new KeypadFileType()
            {
                ProjectName = LegacyKeypadDevice.ProjectName,
                VehicleImagePosn = LegacyKeypadDevice.VehicleImagePosn,
                VehicleImageSize = LegacyKeypadDevice.VehicleImageSize,
                VehicleImageRotation = LegacyKeypadDevice.VehicleImageRotation,
                sessionPatternData = Utilities.GetSessionPatternData(Patterns, LegacyKeypadDevice.PatDataList, ref LegacyKeypadDevice.DoubleHeadConfig)
            };
            KeypadDevice.functionString = Utilities.UpdateFunctionTitles(KeypadDevice.sessionPatternData, LegacyKeypadDevice.PinConfiguration, LegacyKeypadDevice.functionString);
            KeypadDevice.PinConfiguration = LegacyKeypadDevice.PinConfiguration;
            KeypadDevice.hcid = LegacyKeypadDevice.hcid;
            KeypadDevice.uri = Path.ChangeExtension(URI, "v2keypad");
            KeypadDevice.bOpenLast = LegacyKeypadDevice.bOpenLast;
            KeypadDevice.notes = LegacyKeypadDevice.notes;
            // DeviceName comes from the legacy FileType, so a type missing from
            // RetrieveMatchingDeviceName leaves it null.
            KeypadDevice.DeviceName = RetrieveMatchingDeviceName(LegacyKeypadDevice.FileType);

            // Copy old keypad settings over
            KeypadDevice.backlight_level = (uint)((dynamic)LegacyKeypadDevice).backlight_level;
            // The legacy keyPrinting value is used as an index into the new device's style list,
            // so it must fall inside that list.
            KeypadDevice.SelectedKeypadStyleName = KeypadDevice.DeviceReference.Styles[(int)LegacyKeypadDevice.keyPrinting].Name;
            return KeypadDevice;
        }

        /// <summary>
        /// Maps a FileType extension to a device name; ChangeDeviceNameToFileType does the reverse.
        /// The older jbox extension, v2keypad, c3dnw and SYSTEM all give null.
        /// </summary>
        internal static string RetrieveMatchingDeviceName(string FileType)
        {
            switch (FileType)
            {
                case "v2pursuit": return "Pursuit";
                case "v2vantage": return "Vantage";
                case "v2s21": return "S21";
                case "v2siren": return "Siren";
                case "v2switch": return "Switch";
                case "v2jbox2": return "JBox";
                case "v2touch": return "Touch";
                case "v2matrix": return "Matrix";
                case "v2slic": return "SLIC";
                case "v2knob": return "Knob";
                case "v2mic": return "Mic";
                case "v2stc": return "STC";
                case "v2trio": return "Trio";
                default: return null;
            }
        }

        /// <summary>
        /// Reverse of RetrieveMatchingDeviceName. A name only maps both ways if it appears in both
        /// switches.
        /// </summary>
        internal static string ChangeDeviceNameToFileType(string DeviceType)
        {
            switch (DeviceType)
            {
                case "Pursuit": return "v2pursuit";
                case "Vantage": return "v2vantage";
                case "S21": return "v2s21";
                case "Siren": return "v2siren";
                case "Switch": return "v2switch";
                case "JBox": return "v2jbox2";
                case "Touch": return "v2touch";
                case "Matrix": return "v2matrix";
                case "SLIC": return "v2slic";
                case "Knob": return "v2knob";
                case "Mic": return "v2mic";
                case "STC": return "v2stc";
                case "Trio": return "v2trio";
                default: return null;
            }
        }

        /// <summary>
        /// Saves an array of BaseFileType objects to a zip file.
        /// </summary>
        /// <param name="DataFiles">BaseFileType Array to save</param>
        /// <param name="Quiet">True to disable error messages.</param>
        /// <param name="fileName">Path of file to save to.</param>
        /// <param name="ShortPassword">A password to protect and/or encrypt the zip file.</param>
        /// <returns></returns>
        internal static byte[] SaveFilesToZip(BaseFileType[] DataFiles, bool Quiet = false, string fileName = null, string ShortPassword = "", patternParse patternsForStrippingWAVdata = null)
        {
            // Builds the whole archive in memory, with one entry per file and then the password
            // entry, and returns its bytes. The bytes are also written to fileName when one is
            // given. I/O and other errors are shown unless Quiet, and then null is returned.
            try
            {
                string projectName = string.IsNullOrEmpty(fileName) ? "" : Path.GetFileName(fileName);
                using (MemoryStream zipStream = new MemoryStream()) // Output stream
                {
                    using (ZipArchive archive = new ZipArchive(zipStream, ZipArchiveMode.Create, false, null, null, encryptionSettings)) // Archive, what goes into the output stream.
                    {
                        foreach (BaseFileType device in DataFiles)
                        {
                            // Each device's ProjectName is overwritten with the target file name
                            // before it is serialised.
                            if (projectName.Length > 0) device.ProjectName = projectName;
                            
                            SirenFileType sF = null;
                            if(patternsForStrippingWAVdata != null && device.FileType == "v2siren")
                            {
                                // Removing WAVdata works on a separate object: the siren is
                                // serialised and read back through GetFileFromStream, which also
                                // rebuilds its session patterns, so the WAVdata on the device
                                // passed in is left as it was. That first serialisation still sets
                                // Source and PatDataList on the original.
                                var stream = GetFileStream(device);
                                stream.Position = 0;
                                sF = (SirenFileType)GetFileFromStream(stream, device.uri, patternsForStrippingWAVdata, "");
                                sF.WAVdata = null; // Less data to serialise to the zip. It is already in the working folder and can be reconstituted when reading a project.
                            }

                            // The entry is named after the file-name part of the device's uri, or
                            // after the target file when uri is null.
                            using (ZipArchiveEntry entry = archive.CreateEntry(Path.GetFileName(device.uri ?? fileName))) // Entry for the output archive.
                            {
                                using (Stream entryStream = entry.Open()) // Entry stream, the file in the archive.
                                {
                                    using (MemoryStream stream = GetFileStream(sF ?? device))
                                    {
                                        stream.Position = 0;
                                        stream.CopyTo(entryStream); // Copy the entire stream to the new file.
                                    }
                                }
                            }
                        }

                        // Add the password file
                        using (MemoryStream pwStream = new MemoryStream(new UTF8Encoding().GetBytes(ShortPassword)))
                        {
                            // The password entry is always written, even when ShortPassword is
                            // empty; an empty entry does not parse as a number on reading and
                            // leaves PW at 0.
                            using (ZipArchiveEntry entry = archive.CreateEntry(frmMain.PwFile)) // Entry for the output archive.
                            {
                                using (Stream entryStream = entry.Open()) // Entry stream, the file in the archive.
                                {
                                    pwStream.CopyTo(entryStream); // Copy the entire stream to the new file.
                                }
                            }
                        }
                    }

                    // The bytes are read after the archive is disposed, which completes it;
                    // MemoryStream.ToArray still works on a closed stream.
                    byte[] returnBytes = zipStream.ToArray(); // Complete build.
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        File.WriteAllBytes(fileName, returnBytes);
                    }
                    return returnBytes;
                }
            }
            catch (IOException)
            {
                if (!Quiet)
                {
                    MessageBox.Show("The project cannot be saved as another process has locked the file. The file may be open in another program.", "File IO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                if (!Quiet)
                {
                    MessageBox.Show("An error occurred saving the project." + Environment.NewLine + Environment.NewLine + e.ToString(), "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return null;
        }

        /// <summary>
        /// Serialises a device file to indented UTF-8 XML in a new MemoryStream and returns it
        /// positioned at the end, so callers reset Position before reading. Errors show a message
        /// box and still return the stream, which may be empty or partial.
        /// </summary>
        internal static MemoryStream GetFileStream(BaseFileType DataFile = null)
        {
            XmlSerializer ser = new XmlSerializer(typeof(int));
            var destinationStream = new MemoryStream();

            try
            {   
                // Stamps Source with the application version, the local time in 24-hour form and
                // the user code on every serialisation.
                DataFile.Source = "v" + Application.ProductVersion + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " " + frmMain._userCodeStr;

                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix and namespace pair stops the default xsi and xsd namespace
                // declarations from being written on the root element.
                ns.Add("", "");
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = Encoding.UTF8,
                    Indent = true,
                    NewLineHandling = NewLineHandling.Entitize,
                    ConformanceLevel = ConformanceLevel.Document,
                };

                XmlWriter writer = XmlWriter.Create(destinationStream, settings);

                // PatDataList is rebuilt from sessionPatternData, or emptied, so the XML always
                // reflects the session list rather than whatever was loaded.
                if (DataFile.sessionPatternData?.Count > 0)
                {
                    DataFile.PatDataList = Utilities.getCondensedPatternData(DataFile.sessionPatternData.ToList());
                }
                else
                {
                    DataFile.PatDataList = new List<PatternDataCondensed>();
                }

                // The serialiser is chosen by exact runtime type, so a subclass of a listed type
                // would not match its parent's branch. Any other type keeps the int serialiser
                // created at the start, Serialize then throws, and the catch shows the error.
                if (DataFile.GetType() == typeof(PursuitFileType))
                    ser = new XmlSerializer(typeof(PursuitFileType), new Type[] { typeof(List<LightbarData>), typeof(PatternDataCondensed), typeof(List<PatternStep>), typeof(LightbarData), typeof(LightbarPattern), typeof(headConfig), typeof(lensConfig) }); //Attaches LightbarData etc so it doesn't have to be written again
                else if (DataFile.GetType() == typeof(vantageFileType))
                    ser = new XmlSerializer(typeof(vantageFileType), new Type[] { typeof(List<LightbarData>), typeof(PatternDataCondensed), typeof(List<PatternStep>), typeof(LightbarData), typeof(LightbarPattern), typeof(vantageHeadConfig), typeof(vantageLensConfig) });
                else if (DataFile.GetType() == typeof(S21FileType))
                    ser = new XmlSerializer(typeof(S21FileType), new Type[] { typeof(List<S21LensConfig>), typeof(S21HeadConfig) });
                else if (DataFile.GetType() == typeof(jboxFileType))
                    ser = new XmlSerializer(typeof(jboxFileType), new Type[] { typeof(List<Ports>) });
                else if (DataFile.GetType() == typeof(touchFileType))
                    ser = new XmlSerializer(typeof(touchFileType), new Type[] { typeof(touchFileType.styleFormat), typeof(Bitmap), typeof(List<Bitmap>) });
                else if (DataFile.GetType() == typeof(SirenFileType))
                    ser = new XmlSerializer(typeof(SirenFileType));
                else if (DataFile.GetType() == typeof(KeypadFileType))
                    ser = new XmlSerializer(typeof(KeypadFileType));
                else if (DataFile.GetType() == typeof(SwitchNodeFileType))
                    ser = new XmlSerializer(typeof(SwitchNodeFileType));
                else if (DataFile.GetType() == typeof(JBox2FileType))
                    ser = new XmlSerializer(typeof(JBox2FileType));
                else if (DataFile.GetType() == typeof(SystemFileType))
                    ser = new XmlSerializer(typeof(SystemFileType));
                else if (DataFile.GetType() == typeof(PatternDataCondensed))
                    ser = new XmlSerializer(typeof(PatternDataCondensed));
                else if (DataFile.GetType() == typeof(BusMonitorFileType))
                    ser = new XmlSerializer(typeof(BusMonitorFileType));

                ser.Serialize(writer, DataFile, ns);
                // Closing flushes the writer's buffered output into the stream; without it the
                // stream could be missing the end of the XML.
                writer.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show($"An error occurred while attempting to save stream:\r\n{e}", "Error Saving Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return destinationStream;
        }

        /// <summary>
        /// Shortens a path longer than MAX_WIDTH to root\...\name, then adds parent folder names
        /// just after the ellipsis, nearest first, while they fit. "C:\a\bb\ccc\file.txt" (20
        /// characters) with a width of 19 starts as "C:\...\file.txt" (15) and adds "ccc" to give
        /// "C:\...\ccc\file.txt" (19). The file name is always kept whole, so a long name can still
        /// exceed MAX_WIDTH.
        /// </summary>
        internal static string ShortenFilePath(string path, int MAX_WIDTH)
        {
            if (string.IsNullOrWhiteSpace(path))
                return string.Empty;

            if (path.Length <= MAX_WIDTH)
                return path;

            var fi = new FileInfo(path);
            string root = Path.GetPathRoot(fi.FullName);

            List<string> trimmedPath = new List<string>()
            {
                root.TrimEnd('\\'),
                "...",
                fi.Name,
            };

            var shortenedPath = string.Join("\\", trimmedPath);

            // The width check adds only the folder name's length before each insert; the loop
            // stops at the first folder that would pass MAX_WIDTH or once the path reaches
            // MAX_WIDTH.
            var dir = fi.Directory;
            while (shortenedPath.Length < MAX_WIDTH && dir != null)
            {
                if (shortenedPath.Length + dir.Name.Length > MAX_WIDTH)
                    break;

                trimmedPath.Insert(2, dir.Name);
                dir = dir.Parent;
                shortenedPath = string.Join("\\", trimmedPath);
            }

            return shortenedPath;
        }

        /// <summary>
        /// Decodes Base64 image text into a Bitmap; null or empty text gives null, and text that is
        /// not valid Base64 throws FormatException.
        /// </summary>
        internal static Bitmap GetBitmapFromString(string encodedString)
        {
            if (!string.IsNullOrEmpty(encodedString))
            {
                using (var memoryStream = new MemoryStream(Convert.FromBase64String(encodedString)))
                    return (Bitmap)Bitmap.FromStream(memoryStream);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reverse of GetBitmapFromString: removes transparent borders with CropTransparent and
        /// stores the rest as Base64 PNG text.
        /// </summary>
        internal static string GetCroppedBitmapString(Bitmap bitmap)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Bitmap croppedLogo = CropTransparent(bitmap);
                croppedLogo.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Crops transparent borders by scanning rows from the top and bottom and columns from the
        /// left and right. Each scan stops at the first row or column that has a pixel with nonzero
        /// alpha, and the box found is copied into a new bitmap.
        /// </summary>
        private static Bitmap CropTransparent(Bitmap bmp)
        {
            int bitmapWidth = bmp.Width;
            int bitmapHeight = bmp.Height;
            int topEdge = 0;

            bool TestTransparentRow(int row)
            {
                for (int x = 0; x < bitmapWidth; x++)
                    if (bmp.GetPixel(x, row).A != 0) return false;
                return true;
            };
            bool TestTransparentCol(int col)
            {
                for (int y = 0; y < bitmapHeight; y++)
                    if (bmp.GetPixel(col, y).A != 0) return false;
                return true;
            };

            // topEdge ends on the last fully transparent row at the top, and bottomEdge on the
            // first fully transparent row at the bottom. In a 10-row image with rows 0–1 and 8–9
            // transparent, top is 1 and bottom is 8, so rows 1 to 7 are kept; the left and right
            // edges work the same way.
            for (int d = 0; d < bitmapHeight; d++)
                if (TestTransparentRow(d)) topEdge = d;
                else break;

            int bottomEdge = bitmapHeight;
            for (int d = bitmapHeight - 1; d >= 0; d--)
                if (TestTransparentRow(d)) bottomEdge = d;
                else break;

            int leftEdge = 0;
            for (int d = 0; d < bitmapWidth; d++)
                if (TestTransparentCol(d)) leftEdge = d;
                else break;

            int rightEdge = bitmapWidth;
            for (int d = bitmapWidth - 1; d >= 0; d--)
                if (TestTransparentCol(d)) rightEdge = d;
                else break;

            // A fully transparent image gives a width and height of zero or less; new Bitmap then
            // throws, and null is returned.
            int width = rightEdge - leftEdge;
            int height = bottomEdge - topEdge;

            try
            {
                Bitmap croppedBmp = new Bitmap(width, height);
                using (Graphics sG = Graphics.FromImage(croppedBmp))
                    sG.DrawImage(bmp, new RectangleF(0, 0, width, height), new RectangleF(leftEdge, topEdge, width, height), GraphicsUnit.Pixel);
                return croppedBmp;
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Adds handler to TextChanged on every editable TextBox and every ComboBox among the leaf
        /// controls under parentControl. Controls with children are only searched, never
        /// subscribed, and calling this twice subscribes the handler twice.
        /// </summary>
        internal static void ApplyRecursiveEventHandler(Control parentControl, EventHandler handler)
        {
            foreach (object ctr in parentControl.Controls)
            {
                Control child = ctr as Control;
                if (child != null)
                {
                    if (child.HasChildren)
                    {
                        ApplyRecursiveEventHandler(child, handler);
                    }
                    else
                    {
                        TextBox tb = child as TextBox;
                        if ((tb != null && !tb.ReadOnly) || child is ComboBox) child.TextChanged += handler;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the autocomplete menu from the address list, replacing all its items.
        /// </summary>
        internal static void SetAutocompleteItems(List<AutocompleteAddress> AddressList, AutocompleteMenu AutocompleteMenu)
        {
            List<AutocompleteItem> MyAutocompleteItems = new List<AutocompleteItem>();

            foreach (AutocompleteAddress add in AddressList)
            {
                string Title = add.Title;
                // Without a Description, the tooltip text is Value, or the Address when Value is
                // null.
                string Value = add.Value ?? add.Address.ToString();

                if (!string.IsNullOrEmpty(add.Description))
                {
                    // A Description containing *HIDE* leaves the entry out of the menu. One
                    // containing the two-character sequence \n is split at its first occurrence:
                    // the text before it becomes the tooltip title and the rest, with each later
                    // \n turned into a real line break, the tooltip text. Any other Description
                    // becomes the tooltip text.
                    if (add.Description.Contains("*HIDE*"))
                    {
                        continue;
                    }
                    else if (add.Description.Contains(@"\n"))
                    {
                        Title = add.Description.Substring(0, add.Description.IndexOf(@"\n"));
                        Value = add.Description.Substring(add.Description.IndexOf(@"\n") + 2).Replace(@"\n", "\n");
                    }
                    else
                    {
                        Value = add.Description;
                    }
                }

                // The inserted text and the menu text are always add.Title; only the tooltip title
                // and tooltip text vary.
                AutocompleteItem nextItem = new AutocompleteItem(add.Title, 0, add.Title, Title, Value);
                MyAutocompleteItems.Add(nextItem);
            }

            AutocompleteMenu.Items.SetAutocompleteItems(MyAutocompleteItems);
        }
    }
}
