/*
 * Round-trips every device type through a saved project and inspects the binary images that
 * devices build. Most calls into Utilities go through Call, which picks an overload by name,
 * argument count and first argument. xUnit builds a new instance for each test, so the constructor
 * reinstalls the one-device catalogue in frmMain.AllDevices before every test. OpenProject reopens
 * a saved zip from a temporary file. Settings walks the last unencrypted image, which getBin and
 * getBIN leave in a static field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Telerik.WinControls.Zip;
using Xunit;
using static RenveLix.Serialise;

namespace RenveLix.Tests
{
    public class SerialiseTests
    {
        private const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// The one definitions instance used by Patterns() and by OpenProject when no other is
        /// given.
        /// </summary>
        private static readonly patternParse patterns = Definitions();

        // The pattern definitions frmMain reads from hcdefs at start-up, here with no library patterns.
        internal static patternParse Definitions()
        {
            // GetUninitializedObject skips the constructor, so every field starts null. Only the
            // two collections set below are filled, both empty.
            var p = (patternParse)FormatterServices.GetUninitializedObject(typeof(patternParse));
            typeof(patternParse).GetField("referencePatterns", Any).SetValue(p, new List<PatternData>());
            typeof(patternParse).GetField("renameList", Any).SetValue(p, new Dictionary<string, string>());
            return p;
        }

        public SerialiseTests()
        {
            // The device catalogue frmMain loads at start-up: logic builds and keypads read it.
            var mic = new DeviceConfigArray.Device
            {
                Name = "Mic", HcidString = "32x", IsKeypadDevice = true,
                Styles = new[] { new DeviceConfigArray.Style { Name = "Blank" }, new DeviceConfigArray.Style { Name = "Police" } }
            };
            typeof(frmMain).GetField("AllDevices", Any).SetValue(null, new[] { mic });
        }

        /// <summary>
        /// Takes the first Utilities method, of any visibility, with this name, this argument count
        /// and a first parameter that accepts args[0]. Overloads that differ only after the first
        /// parameter resolve in GetMethods order. A null first argument matches nothing, so First
        /// throws. The null target means only static methods can be called.
        /// </summary>
        internal static object Call(string method, params object[] args) =>
            typeof(Utilities).GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length && m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])).Invoke(null, args);

        // A saved project opened again (with the given definitions, else these tests'), its devices read without notes.
        internal static List<BaseFileType> OpenProject(byte[] project, patternParse definitions = null)
        {
            // GetFilesFromZip is given a path, so the bytes go through a temporary file, which the
            // finally block deletes even if an assertion fails.
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, project);
                object unpacked = Call("GetFilesFromZip", file, definitions ?? patterns, true);
                // A project that opens with any notes fails here, before its devices are returned.
                Assert.Empty((List<string>)unpacked.GetType().GetField("Notes", Any).GetValue(unpacked));
                return (List<BaseFileType>)unpacked.GetType().GetField("Devices", Any).GetValue(unpacked);
            }
            finally { File.Delete(file); }
        }

        private static string Xml(BaseFileType device)
        {
            // Copying into a fresh stream reads from the start whatever the original stream's
            // position. The regex drops Source elements and self-closing empty elements, with the
            // whitespace before them, so XML saved before and after a round trip compares as text.
            using (var stream = (MemoryStream)Call("GetFileStream", device))
                return Regex.Replace(new StreamReader(new MemoryStream(stream.ToArray())).ReadToEnd(), @"<Source>.*</Source>|\s*<\w+ />", "");
        }

        /// <summary>
        /// One pattern, Flash.001, with two 250 ms steps: channels 1 and 2, then channel 3.
        /// </summary>
        private static BindingList<PatternData> Patterns() => new BindingList<PatternData>
        {
            new PatternData(new PatternDataCondensed { PatternTitle = "Flash", FunctionTitle = "Flash.001", Day = "90",
                PatternSteps = new List<PatternStep> { new PatternStep { Time = 250, Channel = "1,2" }, new PatternStep { Time = 250, Channel = "3" } } }, patterns)
        };

        /// <summary>
        /// An input pin, with mode InputL, a comment and the function title Horn.002, and an output
        /// pin with AmpLimit 35. The round-trip and binary checks look for these values.
        /// </summary>
        private static BindingList<PinConfig> Pins() => new BindingList<PinConfig>
        {
            new PinConfig("23x:0:0", "", "", "P1.1", "Horn", M2PinModes.Null, M2PinModes.Null, PinModes.InputH | PinModes.InputL, PinModes.InputH,
                0, 0, 0, 0, 0, 0, 0, 0, 0) { ModeIndex = (uint)PinModes.InputL, Comment = "ring", FunctionTitle = "Horn.002" },
            new PinConfig("", "23x:2:0", "", "P2.1", "Output 1", M2PinModes.Null, M2PinModes.Null, PinModes.OutputH, PinModes.OutputH,
                0, 0, 0, 0, 0, 0, 0, 10, 10, PinConfigColumns.Pin) { AmpLimit = 35 }
        };

        [Fact]
        public void EachDeviceTypeKeepsItsSettingsPatternsAndPinsThroughAProject()
        {
            var touch = new touchFileType { uri = "Panel.v2touch", bTouch = true, hcid = 0x2B1, DataLossTimeout = 700, display_orientation = touchFileType.displayOrient.Inverted };
            touch.rtfList.Add("{\\rtf1 AB}");
            touch.settingsList.Add(new List<touchFileType.styleFormat> { new touchFileType.styleFormat(1, 3, 1.5m, 0.05m, 1, true) });
            touch.charSet.Add(new System.Drawing.Bitmap(5, 8));
            touch.RemoteControls.Add(new Ports("Lights", 0x4220, 1, 2, 3, 4, 5, 6, 9));
            var devices = new BaseFileType[]
            {
                new SystemFileType { uri = "SYSTEM", AlertText = "Check the siren", VehicleOpacity = 0.6, CustomLEDs = { new SystemFileType.CustomDiagramObject { Colour = SystemFileType.LEDColours.Amber, VehicleImagePosn = new System.Drawing.Point(40, 50) } } },
                new PursuitFileType { uri = "Roof.v2pursuit", HCID = 0x101, LossTimeout = 500, MatrixFrontType = MatrixType.Amber, lensLength = "1200", lensConfiguration = new lensConfig[0], sessionPatternData = Patterns(), functionString = "#function \"Flash.001\"" },
                new vantageFileType { uri = "Grille.v2vantage", hcid = 0x111, LossAddr = 0x22, UseShortController = true, lensLength = "1500", lensConfig = new vantageLensConfig[0], sessionPatternData = Patterns(), PinConfiguration = Pins() },
                new S21FileType { uri = "Rear.v2s21", hcid = 0x121, sNotes = "rear", lensConfig = new S21LensConfig[0] },
                touch,
                new SirenFileType { uri = "Siren.v2siren", hcid = 0x2A0, reducedSPLWarning = true, customTones = "#tone \"Wail\"", sessionPatternData = Patterns(), PinConfiguration = Pins() },
                new KeypadFileType { uri = "Mic.v2keypad", hcid = 0x321, DeviceName = "Mic", SelectedKeypadStyleName = "Police", backlight_level = 5, sessionPatternData = Patterns(), PinConfiguration = Pins() },
                new SwitchNodeFileType { uri = "Node.v2switch", hcid = 0x231, datalossTimeout = 900, sessionPatternData = Patterns(), PinConfiguration = Pins() },
                new JBox2FileType { uri = "Box.v2jbox2", hcid = 0x221, datalossAddress = 0x230, sessionPatternData = Patterns(), PinConfiguration = Pins() },
                new jboxFileType { uri = "Old.v2jbox", hcid = 0x201, dataLossTimeout = 300, portInfo = { new Ports("Door", 0x4220, 1, 2, 3, 4, 5, 6, 7) } },
            };
            // XML is captured before saving and keyed by uri, so every uri must differ or
            // ToDictionary throws.
            var saved = devices.ToDictionary(d => d.uri, Xml);

            var loaded = OpenProject((byte[])Call("SaveFilesToZip", devices, true, null, "", null));

            // Devices come back in the saved order and as the same concrete types.
            Assert.Equal(devices.Select(d => d.GetType()), loaded.Select(d => d.GetType()));
            foreach (BaseFileType device in loaded)
            {
                Assert.Equal(saved[device.uri], Xml(device));
                // Only the pin devices are checked: ModeIndex keeps the input's InputL and the
                // output's OutputH.
                if (device.HasPinConfig())
                    Assert.Equal(new uint?[] { (uint)PinModes.InputL, (uint)PinModes.OutputH }, device.PinConfiguration.Select(p => p.ModeIndex));
            }
            // These counts match the devices built with Pins() (five) and with Patterns() (six).
            Assert.Equal(5, loaded.Count(d => d.HasPinConfig()));
            Assert.Equal(6, loaded.Count(d => d.HasPatternData()));
            Assert.All(loaded.Where(d => d.HasPatternData()), d => Assert.Equal("Flash.001", d.sessionPatternData.Single().FunctionTitle));
            // The output pin's function title comes back as an empty string.
            Assert.Equal(new[] { "Horn.002", "" }, loaded.OfType<KeypadFileType>().Single().PinConfiguration.Select(p => p.FunctionTitle));
            Assert.Equal(touchFileType.displayOrient.Inverted, loaded.OfType<touchFileType>().Single().display_orientation);
            Assert.Equal(0x4220, loaded.OfType<jboxFileType>().Single().portInfo.Single().Addr);
        }

        // Walks the V2_BLOCK_SETTINGS block of an unencrypted device image: setting id -> its 16-bit values.
        private static List<KeyValuePair<uint, ushort[]>> Settings(List<byte> image, out List<uint> blockIds)
        {
            var settings = new List<KeyValuePair<uint, ushort[]>>();
            blockIds = new List<uint>();
            int pos = 0;
            // Each block starts with a header word: type bits in V2_BLOCK_TYPE_MASK and a size in
            // 32-bit words, counting the header itself. A zero header ends the walk, as does
            // reaching the last 60 bytes. A size of 3 at pos 0, for example, puts the next header
            // at byte 12.
            while (pos + 4 <= image.Count - 60 && BitConverter.ToUInt32(image.ToArray(), pos) != 0)
            {
                uint header = BitConverter.ToUInt32(image.ToArray(), pos);
                uint id = header & (uint)Utilities.v2BlockConfig.V2_BLOCK_TYPE_MASK;
                int end = pos + (int)(header & (uint)Utilities.v2BlockConfig.V2_BLOCK_SIZE_MASK) * 4;
                blockIds.Add(id);
                if (id == (uint)Utilities.v2BlockConfig.V2_BLOCK_SETTINGS)
                    for (int s = pos + 4; s + 4 <= end && BitConverter.ToUInt32(image.ToArray(), s) != 0;)
                    {
                        uint setting = BitConverter.ToUInt32(image.ToArray(), s);
                        // The low 16 bits of a setting word give its count of 16-bit values, and
                        // the key is the whole word. A count of 3 takes 4 + 3 × 2 = 10 bytes, so
                        // the next setting starts at s + 10, which need not be 4-byte aligned.
                        int words = (int)(setting & 0xFFFF);
                        settings.Add(new KeyValuePair<uint, ushort[]>(setting, Enumerable.Range(0, words).Select(w => BitConverter.ToUInt16(image.ToArray(), s + 4 + w * 2)).ToArray()));
                        s += 4 + words * 2;
                    }
                pos = end;
            }
            return settings;
        }

        /// <summary>
        /// Each build overwrites this static field, so it must be read before the next build.
        /// </summary>
        private static List<byte> LastImage() => (List<byte>)typeof(Utilities).GetField("lastUnencryptedByteStream", Any).GetValue(null);

        [Fact]
        public void PursuitAndKeypadBinariesCarryTheirSettings()
        {
            var pursuit = new PursuitFileType { uri = "Roof.v2pursuit", HCID = 0x101, LossAddr = 0x2A0, LossTimeout = 1500, TDelay = 30, lensConfiguration = new lensConfig[0], sessionPatternData = Patterns() };
            byte[] zipped = { 1, 2, 3, 4, 5 };
            List<byte> encrypted = pursuit.getBin(0x101, patterns, 1234, zipped, new List<byte> { 3 }, new List<byte>(), new List<uint> { 0x14222001 }, new List<uint>(), new List<AutocompleteAddress>());
            List<byte> image = LastImage();

            Assert.Equal(0, pursuit.errorOnLineNumber);
            // The encrypted output is the plain image plus 4 bytes.
            Assert.Equal(image.Count + 4, encrypted.Count);
            Assert.NotEqual(image, encrypted);
            var settings = Settings(image, out List<uint> blocks);
            // Blocks appear in this exact order: logic, pattern sequence, zip config, settings.
            Assert.Equal(new uint[] { (uint)Utilities.v2BlockConfig.V2_BLOCK_LOGIC, (uint)Utilities.v2BlockConfig.V2_BLOCK_PATTERN_SEQUENCE, (uint)Utilities.v2BlockConfig.V2_BLOCK_ZIP_CONFIG, (uint)Utilities.v2BlockConfig.V2_BLOCK_SETTINGS }, blocks);
            // The values are LossAddr 0x2A0, LossTimeout 1500, then a zero word.
            Assert.Equal(new ushort[] { 0x2A0, 1500, 0 }, settings.Single(s => s.Key == (uint)Utilities.v2BlockConfig.SET_DATALOSS).Value);
            // Transmit list {3} sets bit 3, so the first word is 8.
            Assert.Equal(new ushort[] { 1 << 3, 0 }, settings.Single(s => s.Key == (uint)Utilities.v2BlockConfig.SET_MSG_TRANSMIT).Value);
            // The receive id 0x14222001 is stored low half first: 0x2001, then 0x1422.
            Assert.Equal(new ushort[] { 0x2001, 0x1422 }, settings.Single(s => s.Key == (uint)Utilities.v2BlockConfig.SET_MSG_RECEIVE).Value);
            Assert.Equal(30, settings.Single(s => s.Key == (uint)Utilities.v2BlockConfig.SET_LED32_THERMAL_DELAY).Value[0]);
            // The image's last 4 bytes hold the hash of password 1234.
            Assert.Equal(Utilities.getPasswordHash(1234), BitConverter.ToUInt32(image.ToArray(), image.Count - 4));

            var keypad = new KeypadFileType { uri = "Mic.v2keypad", hcid = 0x321, DeviceName = "Mic", backlight_level = 0x10007, PinConfiguration = Pins() };
            patternParse p = patterns;
            keypad.getBIN(ref p, 0, new List<byte>(), zipped, new List<uint>(), new List<AutocompleteAddress>());
            settings = Settings(LastImage(), out blocks);
            // A backlight level of 0x10007 is split into its low word 7 and high word 1.
            Assert.Equal(new ushort[] { 7, 1 }, settings.Single(s => s.Key == (uint)Utilities.v2BlockConfig.SET_BACKLIGHT_LEVEL).Value);
            // Each pin gives one SET_INPUT_CONFIG setting of pin index, mode and amp limit: 0 for
            // the input, 35 for the output.
            Assert.Equal(new[] { new ushort[] { 0, (ushort)PinModes.InputL, 0 }, new ushort[] { 1, (ushort)PinModes.OutputH, 35 } },
                settings.Where(s => s.Key == (uint)Utilities.v2BlockConfig.SET_INPUT_CONFIG).Select(s => s.Value));
        }

        // A head switched on in the steps of an unphased pattern (the bar's head menu) stays in its mask.
        [Fact]
        public void HeadSwitchedOnInTheStepsStaysInTheMask()
        {
            // The mask row 0x1F covers heads 1 to 5, and the only step lights 0x0F.
            var pattern = new PatternData("#PATTERN \"Flash\" day:100");
            typeof(PatternData).GetMethod("addPatternRow", Any).Invoke(pattern, new object[] { "{mask, 0x1F}" });
            typeof(PatternData).GetMethod("addPatternRow", Any).Invoke(pattern, new object[] { "{250, 0x0F}" });
            pattern.CopyHeads1toHeads2();

            // setHead is called with head 3, 1 and true.
            typeof(PatternData).GetMethod("setHead", Any).Invoke(pattern, new object[] { (ushort)3, (sbyte)1, true });

            // The mask still reads 1-5 after the head change.
            Assert.Equal("1-5", pattern.Mask);
        }

        // An "also" action below a line of spaces takes the connector of the else before it, as it does with no such line.
        [Fact]
        public void AlsoAfterASpacesLineCompilesAsWithoutIt()
        {
            // Builds the same horn function with gap inserted just before the "also" line and
            // returns the compiled bytes as a hex string.
            string Compile(string gap) => BitConverter.ToString(new FunctionLogic("#define HORN 23x:0:1\r\n#function \"Horn\"\r\n{\r\nif HORN != 0\r\nthen v:horn := 1\r\nelse v:horn := 0\r\n"
                + gap + "also v:lamp := 0\r\n}", null, null, 0x230, new List<AutocompleteAddress>(), false, 50, true).GetFunctionData());

            // A line of four spaces must give bytes identical to no line at all.
            Assert.Equal(Compile(""), Compile("    \r\n"));
        }

        [Fact]
        public void LegacyKeypadFileLoadsAsKeypadFileType()
        {
            var legacy = new KeypadMicFileType { hcid = 0x321, backlight_level = 4, keyPrinting = 1, notes = "old mic", PinConfiguration = Pins(), functionString = "x := 1" };
            byte[] project;
            using (var ms = new MemoryStream())
            {
                // The zip uses the same encryptionSettings that projects use. Disposing the
                // archive writes its directory and closes ms, and ToArray still works on a closed
                // MemoryStream, so it is called after the usings end.
                using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, false, null, null, Utilities.encryptionSettings))
                using (ZipArchiveEntry entry = archive.CreateEntry("Old Mic.v2mic"))
                using (Stream s = entry.Open())
                    new XmlSerializer(typeof(KeypadMicFileType)).Serialize(s, legacy);
                project = ms.ToArray();
            }

            // A .v2mic entry written as KeypadMicFileType must open as the single KeypadFileType.
            var keypad = Assert.IsType<KeypadFileType>(OpenProject(project).Single());

            // Only the extension changes, from .v2mic to .v2keypad.
            Assert.Equal("Old Mic.v2keypad", keypad.uri);
            Assert.Equal("Mic", keypad.DeviceName);
            // Police is the Mic style at index 1 in the constructor's catalogue, and the legacy
            // keyPrinting is 1.
            Assert.Equal("Police", keypad.SelectedKeypadStyle().Name);
            Assert.Equal(4u, keypad.backlight_level);
            Assert.Equal(0x321, keypad.hcid);
            Assert.Equal("old mic", keypad.notes);
            // Pin user names come through from Pins() unchanged.
            Assert.Equal(new[] { "Horn", "Output 1" }, keypad.PinConfiguration.Select(p => p.UserName));
        }
    }
}
