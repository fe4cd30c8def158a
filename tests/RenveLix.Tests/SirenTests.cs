/*
 * Drives the siren page of a real frmMain by reflection on an STA thread and checks what its tone
 * rows save and push. Main builds the window with the Definitions tones and the three lightbar
 * editors, OpenPage adds and opens a siren tab, Pick edits one cell through its drop-down, and
 * Shown and ToneData read back the table and the pushed tone block. Both tests set the static
 * frmMain.UserAuth for the page's menus and put the old value back afterwards; Main also replaces
 * the static AllDevices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;
using static RenveLix.Serialise;

namespace RenveLix.Tests
{
    // The siren page's tone rows: tones picked in a row's channel drop-downs, saved in the project and
    // carried by the push.
    public class SirenTests
    {
        /// <summary>
        /// Static and instance, public and non-public, so the same helpers reach private fields of
        /// forms, static fields and backing fields alike.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// A misspelt name makes GetField return null, so these helpers then fail with a
        /// NullReferenceException rather than a clear message.
        /// </summary>
        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);
        private static void Set(object owner, string name, object value) => owner.GetType().GetField(name, Any).SetValue(owner, value);
        private static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Any).Invoke(owner, args);

        // The definitions frmMain reads from hcdefs: one default function and the tones "-" and "Wail".
        private static patternParse Definitions()
        {
            patternParse patterns = SerialiseTests.Definitions();
            // Writing the backing field of DefaultFunctions works whether or not the property has
            // a setter.
            Set(patterns, "<DefaultFunctions>k__BackingField", new BindingList<PatternFunction> { new PatternFunction("Steady On", "", new List<short>()) });
            Type tone = typeof(patternParse).GetNestedType("ToneDefinition", Any);
            // The list is created from the field's own declared type, so Set at 327 stores an
            // object the field can hold.
            var tones = (IList)Activator.CreateInstance(typeof(patternParse).GetField("toneDefinitions", Any).FieldType);
            foreach (string definition in new[] { "#tone \"-\"\r\n{\r\n    0\r\n}", "#tone \"Wail\"\r\n{\r\n    650, 1650, 4000\r\n}" })
                tones.Add(Activator.CreateInstance(tone, Any, null, new object[] { definition }, null));
            Set(patterns, "toneDefinitions", tones);
            return patterns;
        }

        // frmMain as frmMain_Shown leaves it before any page opens.
        private static frmMain Main()
        {
            // The device catalogue frmMain_Load reads, which a logic build looks in.
            typeof(frmMain).GetField("AllDevices", Any).SetValue(null, new DeviceConfigArray.Device[0]);
            var main = new frmMain();
            // Reading Handle creates the window handle without showing the form, so controls that
            // need one work while the form stays hidden.
            IntPtr handle = main.Handle;
            Set(main, "patterns", Definitions());
            Set(main, "ucPursuit", new ucPursuit());
            Set(main, "ucVantage", new ucVantage());
            Set(main, "ucS21", new ucS21());
            return main;
        }

        // Opens the siren on its own page the way selecting its tab does and returns its tone rows.
        private static RadListView OpenPage(frmMain main, SirenFileType siren)
        {
            var tabs = Get<RadPageView>(main, "tcLightbar");
            var page = new RadPageViewPage { Text = siren.getTabTitle(), Tag = siren };
            tabs.Pages.Add(page);
            // The new page is made current before OpenCurrentTabFile runs, as a click on the tab
            // would leave it.
            tabs.SelectedPage = page;
            Call(main, "OpenCurrentTabFile");
            // The rows come from the ucSiren field, so a second OpenPage returns the same control,
            // refilled.
            return Get<RadListView>(Get<uc_Siren>(main, "ucSiren"), "rlvTones");
        }

        // A double-click on the row's channel cell opens its drop-down; choosing the title ends the edit.
        private static string[] Pick(RadListView rows, int row, string channel, string title)
        {
            rows.SelectedIndex = row;
            rows.CurrentColumn = rows.Columns[channel];
            rows.BeginEdit();
            // BeginEdit puts the drop-down among the list view's child controls; Single fails if
            // none or more than one is there.
            ComboBox box = rows.Controls.OfType<ComboBox>().Single();
            string[] offered = box.Items.Cast<object>().Select(i => i.ToString()).ToArray();
            // A title that is not offered gives index -1, which leaves the box with nothing
            // selected.
            box.SelectedIndex = Array.IndexOf(offered, title);
            rows.EndEdit();
            return offered;
        }

        // What the table shows, row by row, channel A then B.
        private static string[] Shown(RadListView rows) =>
            ((ListView)rows).Items.Cast<ListViewItem>().SelectMany(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)).ToArray();

        // The words of the V2_BLOCK_M5SIREN_TONE_DATA block of an unencrypted image.
        private static uint[] ToneData(List<byte> image)
        {
            byte[] bytes = image.ToArray();
            for (int pos = 0; pos + 4 <= bytes.Length;)
            {
                // The header word's size bits give the block length in words, header included, and
                // its type bits say what block it is.
                uint header = BitConverter.ToUInt32(bytes, pos);
                int words = (int)(header & (uint)Utilities.v2BlockConfig.V2_BLOCK_SIZE_MASK);
                if ((header & (uint)Utilities.v2BlockConfig.V2_BLOCK_TYPE_MASK) == (uint)Utilities.v2BlockConfig.V2_BLOCK_M5SIREN_TONE_DATA)
                    return Enumerable.Range(1, words - 1).Select(w => BitConverter.ToUInt32(bytes, pos + w * 4)).ToArray();
                // Any other block is skipped whole by its own length.
                pos += words * 4;
            }
            return null;
        }

        [Fact]
        public void TonesPickedOnThePageAreSavedReadBackAndPushed()
        {
            // The custom tone Chirp has two values, so it later pushes as 8 bytes, then 0x10 and
            // 0x20.
            var siren = new SirenFileType { uri = "Siren.v2siren", hcid = 0x240, customTones = "#tone \"Chirp\"\r\n{\r\n0x10, 0x20\r\n}", functionString = "", sessionPatternData = new BindingList<PatternData>() };
            SirenFileType loaded = null;
            string[] offered = null, reopened = null;
            List<byte> image = null;
            uint before = frmMain.UserAuth;
            Sta.Run(() =>
            {
                // Without UA_ENG the drop-downs offer no "Load WAV...".
                frmMain.UserAuth = 0;
                using (frmMain main = Main())
                {
                    RadListView rows = OpenPage(main, siren);
                    var addRow = Get<ToolStripMenuItem>(Get<uc_Siren>(main, "ucSiren"), "tsmiAddToneRow");
                    addRow.PerformClick();
                    addRow.PerformClick();
                    Pick(rows, 0, "ToneA", "Wail");
                    // Row 1's channel B list is kept as the titles the page offers.
                    offered = Pick(rows, 1, "ToneB", "Chirp");
                    // Saving the tab writes the picked tones into siren before it is zipped.
                    Call(main, "SaveCurrentTabFile");

                    // The project is zipped to bytes and opened from them, so loaded holds only
                    // what the save wrote.
                    byte[] project = (byte[])SerialiseTests.Call("SaveFilesToZip", new BaseFileType[] { siren }, true, null, "", null);
                    loaded = SerialiseTests.OpenProject(project, Get<patternParse>(main, "patterns")).OfType<SirenFileType>().Single();
                    reopened = Shown(OpenPage(main, loaded));

                    patternParse patterns = Get<patternParse>(main, "patterns");
                    loaded.getBIN(ref patterns, 1234, new List<byte>(), new byte[] { 1 }, new List<uint>(), new List<AutocompleteAddress>());
                    // The image is read from this static field after getBIN, not from getBIN's
                    // arguments.
                    image = (List<byte>)typeof(Utilities).GetField("lastUnencryptedByteStream", Any).GetValue(null);
                }
            });
            frmMain.UserAuth = before;

            // The hcdefs tones first, then the script's own; no "Load WAV..." without UA_ENG.
            Assert.Equal(new[] { "-", "Wail", "Chirp" }, offered);
            // Unpicked cells stay "-": row 0 is Wail then "-", row 1 is "-" then Chirp.
            Assert.Equal(new[] { "Wail", "-", "-", "Chirp" }, reopened);
            // Each channel: its byte count, then the tone's values.
            Assert.Equal(new uint[] { 12, 650, 1650, 4000, 4, 0, 4, 0, 8, 0x10, 0x20 }, ToneData(image));
        }

        [Fact]
        public void ARowPlayingWAVDataOffersOnlyWAVTitlesAndAnotherRowCanPlayThem()
        {
            byte[] horn = { 1, 2, 3, 4, 5 };
            var siren = new SirenFileType { uri = "Siren.v2siren", hcid = 0x240, customTones = "", sessionPatternData = new BindingList<PatternData>() };
            // Row 0's channel A plays WAV data, so its other channel offers WAV titles only.
            siren.ToneConfig.Add(new SirenFileType.SirenToneConfig { ToneA = "horn", WAVdataA = horn });
            siren.ToneConfig.Add(new SirenFileType.SirenToneConfig { ToneA = "Wail" });
            string[] offered = null;
            uint before = frmMain.UserAuth;
            Sta.Run(() =>
            {
                // UA_ENG adds "Load WAV..." to the front of the list.
                frmMain.UserAuth = frmMain.UA_ENG;
                using (frmMain main = Main())
                {
                    RadListView rows = OpenPage(main, siren);
                    // No "Wail" in the list, because row 0 already plays WAV data.
                    offered = Pick(rows, 0, "ToneB", "-");
                    Pick(rows, 1, "ToneA", "horn");
                    Call(main, "SaveCurrentTabFile");
                }
            });
            frmMain.UserAuth = before;

            Assert.Equal(new[] { "Load WAV...", "-", "horn" }, offered);
            // Same checks that row 1 holds the very array of row 0, not an equal copy.
            Assert.Same(horn, siren.ToneConfig[1].WAVdataA);
            // Row 1's channel A: the WAV data's byte count, then the data padded to a whole word.
            Assert.Equal(new byte[] { 5, 0, 0, 0, 1, 2, 3, 4, 5, 0, 0, 0 }, siren.WAVdata.Skip(20).Take(12));
        }
    }
}
