/*
 * Turns a touch panel or matrix display project into device bytes and holds its saved settings.
 * Each message is a style list, and entries with CharAscii 0 split it into frames. getBitmapList
 * cuts the list at those entries, and GetFrame draws each frame's glyphs from charSet onto an
 * 8-row bitmap. getBIN packs every frame, column by column, into one pattern-sequence block per
 * message, while getConfigBin packs the scalar settings and the Ports tables. Both hand their
 * blocks to the inherited BuildImage, which also stores the plain copy they return when encrypt is
 * false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using static RenveLix.Utilities;

namespace RenveLix
{
    public static partial class Serialise
    {
        /// <summary>Touch panel ("v2touch") or matrix message display ("v2matrix", bTouch false).</summary>
        public class touchFileType : BaseFileType
        {
            /// <summary>
            /// STATIC and Replace share the value 0, so GetFrame places and pads a frame of either
            /// name in the same way.
            /// </summary>
            public enum FRAMETYPE : byte { STATIC = 0, Replace = 0, SCROLL_UP = 1, SCROLL_DOWN = 2, SCROLL_LEFT = 3, SCROLL_RIGHT = 4 }
            public enum displayOrient { AutoDetect = 0, Normal = 1, Inverted = 2 }

            /// <summary>The display settings of one character of a message.</summary>
            [Serializable]
            public struct styleFormat
            {
                /// <summary>
                /// Index into charSet; the value 0 is never drawn and instead ends the current
                /// frame in getBitmapList.
                /// </summary>
                public int CharAscii;
                /// <summary>
                /// Only a frame's first character supplies its type, alignment, mirror and speeds.
                /// FrameAlign 1 centres a short static frame, 2 right-aligns it, and any other
                /// value aligns it left.
                /// </summary>
                public byte FrameType, FrameAlign;
                public bool FrameMirror;
                /// <summary>Seconds.</summary>
                public decimal speed, scrollSpeed;

                public styleFormat(styleFormat copy) { this = copy; }
                public styleFormat(int charAscii, byte frameType, decimal speed, decimal scrollSpeed, byte align, bool mirror)
                {
                    CharAscii = charAscii; FrameType = frameType; this.speed = speed; this.scrollSpeed = scrollSpeed; FrameAlign = align; FrameMirror = mirror;
                }
            }

            /// <summary>A selection and its styles; a value, so lastSel2 = lastSel keeps the earlier selection.</summary>
            [Serializable]
            public struct selectionData
            {
                public int selStart, selLength;
                public string text;
                public List<styleFormat> style;
            }

            /// <summary>One frame of a message as shown; speeds in ms.</summary>
            public class messageBitmap
            {
                public Bitmap bm;
                public byte frameType;
                /// <summary>
                /// Whole milliseconds, with the fraction of the style's decimal seconds dropped:
                /// 1.2345 s becomes 1234.
                /// </summary>
                public int speed, scrollSpeed;
                public byte align;
                public bool bMirrored;
            }

            /// <summary>
            /// A static frame narrower than DisplayWidth is widened to it, and DisplayHeight of 8
            /// is what lets getBIN store each column in one byte.
            /// </summary>
            private const int DisplayWidth = 36, DisplayHeight = 8;

            public bool bTouch;
            /// <summary>Utilities.MatrixModes.</summary>
            public int MatrixMode;
            public string Notes, Version;
            public List<Ports> RemoteControls = new List<Ports>(), AdditionalControls = new List<Ports>();
            /// <summary>
            /// rtfList and settingsList pair up by message index, and getBIN encodes only the
            /// indices present in both.
            /// </summary>
            public List<string> rtfList = new List<string>();
            public List<List<styleFormat>> settingsList = new List<List<styleFormat>>();
            public uint DataLossTimeout, StatusMsgHoldoff, StatusMsgPeriod, TargetDisplay, securityCode;
            public ushort VoltageSourceAddress;
            public byte MessageSyncChannel, beep_interval, bootscreen_hold_time, controller_brightness, display_brightness_day, display_brightness_night, VoltageBitOffset;
            public displayOrient display_orientation;

            /// <summary>Character bitmaps indexed by CharAscii, saved as base64 PNG.</summary>
            [XmlIgnore] public List<Bitmap> charSet = new List<Bitmap>();
            /// <summary>
            /// XmlSerializer reads and writes the glyphs through this array, one base64 PNG per
            /// entry. Both helpers map null to null, and a null list stays null.
            /// </summary>
            [XmlArray("charSet")]
            public string[] charSetData { get => charSet?.Select(BitmapToBase64).ToArray(); set => charSet = value?.Select(Base64ToBitmap).ToList(); }
            [XmlIgnore] public Bitmap bootscreen_bitmap;
            public string bootscreen { get => BitmapToBase64(bootscreen_bitmap); set => bootscreen_bitmap = Base64ToBitmap(value); }

            // Display state of the editor, not saved.
            [XmlIgnore] public Color controlColour = SystemColors.Control, listBackgroundColour = Color.White;
            [XmlIgnore] public SolidBrush textColour = new SolidBrush(Color.Orange), blankColour = new SolidBrush(Color.FromArgb(60, 60, 60)), listBlankColour = new SolidBrush(Color.Gainsboro);
            [XmlIgnore] public bool bDoingShading, bMonitorSelection, bNewFrameAdded, bSimulationOn;
            [XmlIgnore] public int iCurrentSimulationIndex, iSelectedFrameStart, iSelectedFrameLength, iSimulationOffset;
            [XmlIgnore] public Bitmap lastDrawnBitmap;
            [XmlIgnore] public selectionData lastSel = new selectionData(), lastSel2 = new selectionData();
            [XmlIgnore] public List<messageBitmap> currentMessageBitmapList;
            [XmlIgnore] public List<int> frameStartArray;
            [XmlIgnore] public byte rbChecked, rbAlign;

            public touchFileType() { FileType = "v2touch"; }

            /// <summary>
            /// The frames of a message: characters up to each separator (CharAscii 0) drawn side by
            /// side; a static frame is placed on the 36-column display by its alignment.
            /// </summary>
            public List<messageBitmap> getBitmapList(string text, List<styleFormat> style)
            {
                var frames = new List<messageBitmap>();
                if (style == null) return frames;
                int start = 0;
                // The loop runs one step past the end so that the last frame closes without a
                // trailing separator. For CharAscii 65, 66, 0, 67 it emits [65, 66] at i = 2 and
                // [67] at i = 4. A leading, doubled or trailing 0 leaves i == start, so no empty
                // frame is added.
                for (int i = 0; i <= style.Count; i++)
                {
                    if (i < style.Count && style[i].CharAscii != 0) continue;
                    if (i > start) frames.Add(GetFrame(style.GetRange(start, i - start)));
                    start = i + 1;
                }
                return frames;
            }

            private messageBitmap GetFrame(List<styleFormat> chars)
            {
                // Characters beyond charSet or with a null glyph are dropped and take no width.
                var glyphs = chars.Where(c => c.CharAscii < charSet.Count && charSet[c.CharAscii] != null).Select(c => charSet[c.CharAscii]).ToList();
                styleFormat first = chars[0];
                // Math.Max keeps the bitmap at least one column wide when no glyph was found.
                int width = Math.Max(1, glyphs.Sum(g => g.Width));
                int x = 0;
                if (first.FrameType == (byte)FRAMETYPE.STATIC && width < DisplayWidth)
                {
                    // With glyphs 10 wide, centring (align 1) starts at x = 13 and right alignment
                    // (2) at x = 26. Scrolling frames, and static frames already 36 or wider, keep
                    // their own width with no padding.
                    x = first.FrameAlign == 1 ? (DisplayWidth - width) / 2 : first.FrameAlign == 2 ? DisplayWidth - width : 0;
                    width = DisplayWidth;
                }
                // Each glyph is drawn at its own size from row 0, so rows below DisplayHeight are
                // cut off.
                var bm = new Bitmap(width, DisplayHeight);
                using (Graphics g = Graphics.FromImage(bm))
                {
                    g.Clear(Color.Black);
                    foreach (Bitmap glyph in glyphs) { g.DrawImage(glyph, x, 0, glyph.Width, glyph.Height); x += glyph.Width; }
                }
                // The flip comes after placement, so a mirrored right-aligned frame ends up on the
                // left.
                if (first.FrameMirror) bm.RotateFlip(RotateFlipType.RotateNoneFlipX);
                return new messageBitmap
                {
                    bm = bm, frameType = first.FrameType, align = first.FrameAlign, bMirrored = first.FrameMirror,
                    speed = (int)(first.speed * 1000), scrollSpeed = (int)(first.scrollSpeed * 1000)
                };
            }

            /// <summary>
            /// A pixel counts as lit by its red channel alone, above 200. Trimming and getBIN both
            /// use this test.
            /// </summary>
            private static bool IsLit(Color c) => c.R > 200;

            /// <summary>The bitmap without its unlit right-hand columns (at least one column is kept).</summary>
            public Bitmap trimRightIfEmpty(Bitmap bm)
            {
                // Walks in from the right while every pixel of the last column is unlit: a 36-wide
                // frame whose last four columns are dark becomes 32 wide. An all-dark bitmap stops
                // at one column, and the same instance comes back when nothing was trimmed.
                int width = bm.Width;
                while (width > 1 && Enumerable.Range(0, bm.Height).All(y => !IsLit(bm.GetPixel(width - 1, y)))) width--;
                return width == bm.Width ? bm : bm.Clone(new Rectangle(0, 0, width, bm.Height), bm.PixelFormat);
            }

            /// <summary>The messages: one pattern-sequence block per message, each frame as width, type, align, mirror, speeds (ms) and a byte per column (bit n = row n lit).</summary>
            public List<byte> getBIN(ref patternParse patterns, bool encrypt)
            {
                // Every message goes under the same key, and BuildImage sorts with the stable
                // OrderBy, so the messages keep their order.
                var blocks = new List<KeyValuePair<v2BlockConfig, IEnumerable<byte>>>();
                for (int m = 0; m < rtfList.Count && m < settingsList.Count; m++)
                {
                    var data = new List<byte>();
                    foreach (messageBitmap f in getBitmapList(rtfList[m], settingsList[m]))
                    {
                        // Each frame has a ten-byte header: width, then type, align, mirror flag
                        // and a zero byte, then speed and scroll speed. The ushort casts keep only
                        // the low 16 bits of larger values.
                        addUINT16(ref data, (ushort)f.bm.Width);
                        data.AddRange(new byte[] { f.frameType, f.align, (byte)(f.bMirrored ? 1 : 0), 0 });
                        addUINT16(ref data, (ushort)f.speed);
                        addUINT16(ref data, (ushort)f.scrollSpeed);
                        // One byte per column, with bit y set when row y is lit: rows 0 and 7 give
                        // 0x81.
                        for (int x = 0; x < f.bm.Width; x++)
                            data.Add((byte)Enumerable.Range(0, DisplayHeight).Sum(y => IsLit(f.bm.GetPixel(x, y)) ? 1 << y : 0));
                    }
                    blocks.Add(new KeyValuePair<v2BlockConfig, IEnumerable<byte>>(v2BlockConfig.V2_BLOCK_PATTERN_SEQUENCE, data));
                }
                List<byte> image = BuildImage(hcid, 0, null, null, null, blocks.ToArray());
                // BuildImage leaves the bytes from before encryption and CRC in
                // lastUnencryptedByteStream, and a copy is returned so that a later build does not
                // change it.
                return encrypt ? image : new List<byte>(lastUnencryptedByteStream);
            }

            /// <summary>The controller settings and the remote-control table.</summary>
            public List<byte> getConfigBin(ref patternParse patterns, bool encrypt, uint shortPw)
            {
                var settings = new List<byte>();
                // A 32-bit value goes as its low word, then its high word: after the leading 0, a
                // timeout of 0x00012345 is sent as 0x2345, then 0x0001. The setting id, not the
                // argument count, decides how many words are written.
                AddSetting(settings, v2BlockConfig.SET_DATALOSS, 0, DataLossTimeout, DataLossTimeout >> 16);
                AddSetting(settings, v2BlockConfig.SET_MSG_TRANSMIT, StatusMsgPeriod, StatusMsgHoldoff);
                // Byte pairs are packed low then high into one word: controller 100 and day 200
                // give 0x64 | 0xC8 << 8 = 0xC864.
                AddSetting(settings, v2BlockConfig.SET_BACKLIGHT_LEVEL, controller_brightness | (uint)display_brightness_day << 8, display_brightness_night | (uint)beep_interval << 8);
                AddSetting(settings, v2BlockConfig.SET_INPUT_CONFIG, VoltageSourceAddress, VoltageBitOffset | (uint)MessageSyncChannel << 8, bootscreen_hold_time | (uint)display_orientation << 8);
                AddSetting(settings, v2BlockConfig.SET_JBOX_SYNC_CHANNEL, TargetDisplay, (uint)MatrixMode);
                // Remote controls come first, then the additional ones, at 36 bytes per port; a
                // null AdditionalControls adds nothing.
                var controls = RemoteControls.Concat(AdditionalControls ?? new List<Ports>()).SelectMany(p => p.GetBytes());
                // The controls travel as the single extra block V2_BLOCK_CAN2, which BuildImage
                // places after the settings block.
                List<byte> image = BuildImage(hcid, shortPw, null, null, settings, new KeyValuePair<v2BlockConfig, IEnumerable<byte>>(v2BlockConfig.V2_BLOCK_CAN2, controls));
                return encrypt ? image : new List<byte>(lastUnencryptedByteStream);
            }
        }
    }
}
