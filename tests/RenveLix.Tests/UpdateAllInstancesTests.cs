/*
 * Saves two projects that each hold a system device, a switch node and a siren, and writes a
 * designs.index over them. It then drives frmUpdateAllInstances on an STA thread, with a timer
 * answering its index dialog. Reopening each project shows that the node took the page's notes but
 * kept its own position, the siren was left alone, and the typed alert was appended to the system
 * text. A second test calls GetUpdatedPageData directly and checks that the page's own device
 * keeps its placement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using RenveLix.XMLFunc;
using Telerik.WinControls.UI;
using Telerik.WinControls.Zip;
using Xunit;
using static RenveLix.Serialise;

namespace RenveLix.Tests
{
    // Tab right-click › Update All Instances…: the page's device is written into every project of an index.
    public class UpdateAllInstancesTests
    {
        /// <summary>
        /// Static is included so Call can invoke static methods with a null target.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field ends in a
        /// NullReferenceException.
        /// </summary>
        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);

        /// <summary>
        /// Matches on name and parameter count only, taking the first such overload, and passes a
        /// null target, so only static methods work here.
        /// </summary>
        private static object Call(Type type, string name, params object[] args) =>
            type.GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(null, args);

        // The pattern definitions frmMain reads from hcdefs at start-up, here with no library patterns.
        private static patternParse Definitions()
        {
            // Creates the object without running any constructor, so its fields start at their
            // defaults; the two collections are then set to empty ones by hand.
            var p = (patternParse)FormatterServices.GetUninitializedObject(typeof(patternParse));
            typeof(patternParse).GetField("referencePatterns", Any).SetValue(p, new List<PatternData>());
            typeof(patternParse).GetField("renameList", Any).SetValue(p, new Dictionary<string, string>());
            return p;
        }

        /// <summary>
        /// hcid 0x230 matches the "230" in the page caption; notes and position vary per call, so
        /// the test can tell which copy a project holds.
        /// </summary>
        private static SwitchNodeFileType Node(string notes, Point posn) =>
            new SwitchNodeFileType { uri = "Node.v2switch", hcid = 0x230, notes = notes, VehicleImagePosn = posn, sessionPatternData = new BindingList<PatternData>() };

        private static List<BaseFileType> Open(string project)
        {
            // Picks the one GetFilesFromZip overload of three parameters whose first is a path;
            // Single throws if none or several match.
            object unpacked = typeof(Utilities).GetMethods(Any).Single(m => m.Name == "GetFilesFromZip" && m.GetParameters().Length == 3 && m.GetParameters()[0].ParameterType == typeof(string))
                .Invoke(null, new object[] { project, Definitions(), true });
            return Get<List<BaseFileType>>(unpacked, "Devices");
        }

        // Writes designs.index the way the index builder does: FileDetails of each device, serialised to
        // designs.haz and zipped with the program's encryption settings.
        private static string WriteIndex(string folder, params string[] projects)
        {
            var index = new XmlFunctions.xmlIndex();
            foreach (string project in projects)
                foreach (BaseFileType device in Open(Path.Combine(folder, project)))
                {
                    // ProjectName is set to the bare file name, so index entries name projects
                    // relative to the folder.
                    var details = (XmlFunctions.FileDetails)Call(typeof(FrmIndexFolder), "GetFileDetails", device);
                    details.ProjectName = project;
                    index.filelist.Add(details);
                }
            string indexFile = Path.Combine(folder, "designs.index");
            using (Stream stream = File.Open(indexFile, FileMode.Create))
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, false, null, null, Utilities.encryptionSettings))
            using (ZipArchiveEntry entry = zip.CreateEntry("designs.haz"))
            using (Stream entryStream = entry.Open())
                new XmlSerializer(typeof(XmlFunctions.xmlIndex), new[] { typeof(List<XmlFunctions.FileDetails>) }).Serialize(entryStream, index);
            return indexFile;
        }

        [Fact]
        public void DeviceIsRewrittenInEachIndexedProjectKeepingItsPlacementAndTheRest()
        {
            string folder = Path.Combine(Path.GetTempPath(), "renvelix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string[] projects = { "Fleet1.c3dna", "Fleet2.c3dna" };
            // Project i places its node at (10 * i, 20), so Fleet1 holds (0, 20) and Fleet2 holds
            // (10, 20), and its siren notes read "siren 0" or "siren 1".
            for (int i = 0; i < 2; i++)
                Call(typeof(Utilities), "SaveFilesToZip", new BaseFileType[]
                {
                    new SystemFileType { uri = "SYSTEM", AlertText = "Check the siren." },
                    Node("old wiring", new Point(10 * i, 20)),
                    new SirenFileType { uri = "Siren.v2siren", hcid = 0x2A0, notes = "siren " + i, sessionPatternData = new BindingList<PatternData>() },
                }, true, Path.Combine(folder, projects[i]), "", null);
            string indexFile = WriteIndex(folder, projects);
            string log = null;

            Exception error = null;
            // Exceptions inside the thread are kept and rethrown after Join, so a failure on the
            // form thread fails the test.
            Thread thread = new Thread(() =>
            {
                try
                {
                    using (var main = new frmMain())
                    {
                        typeof(frmMain).GetField("patterns", Any).SetValue(main, Definitions());
                        // The page as frmMain captions it: three-digit HID, a space, the title.
                        var page = new RadPageViewPage { Text = "230 Node", Tag = Node("new wiring", new Point(500, 500)) };
                        using (var form = new frmUpdateAllInstances(page, main))
                        {
                            // The form asks for the index as soon as it is shown.
                            var timer = new System.Windows.Forms.Timer { Interval = 20 };
                            // Polls until the dialog titled "Open an Index File" is visible. The
                            // timer is disposed first so it answers only once; it then types the
                            // index path into the editable combo box and clicks Open.
                            timer.Tick += (s, e) =>
                            {
                                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Open an Index File");
                                if (dialog == null) return;
                                timer.Dispose();
                                dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = indexFile;
                                dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                            };
                            timer.Start();
                            form.Show();
                            Application.DoEvents();
                            // The leading space matters: " Node rewired." appended to "Check the
                            // siren." gives the expected "Check the siren. Node rewired.".
                            Get<TextBox>(form, "tbAlert").Text = " Node rewired.";
                            Get<Button>(form, "btUpdateFiles").PerformClick();
                            log = Get<TextBox>(form, "tbAnalysis").Text;
                        }
                    }
                }
                catch (Exception ex) { error = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception(error.Message, error);

            // One line per project in index order, then the closing line, each ending in CRLF.
            Assert.Equal("Updating Fleet1.c3dna... Success.\r\nUpdating Fleet2.c3dna... Success.\r\nUpdate complete.\r\n", log);
            for (int i = 0; i < 2; i++)
            {
                List<BaseFileType> devices = Open(Path.Combine(folder, projects[i]));
                Assert.Equal(3, devices.Count);
                SwitchNodeFileType node = devices.OfType<SwitchNodeFileType>().Single();
                Assert.Equal("new wiring", node.notes);
                // The saved (0, 20) or (10, 20) survives rather than the page's (500, 500).
                Assert.Equal(new Point(10 * i, 20), node.VehicleImagePosn);
                Assert.Equal("siren " + i, devices.OfType<SirenFileType>().Single().notes);
                Assert.Equal("Check the siren. Node rewired.", devices.OfType<SystemFileType>().Single().AlertText);
            }
            // Reached only when every assertion has passed.
            Directory.Delete(folder, true);
        }

        // Writing the page for a project placed elsewhere leaves the open page's own placement as it was.
        [Fact]
        public void OpenPageKeepsItsPlacementAfterBeingWrittenForAProject()
        {
            var page = new RadPageViewPage { Text = "230 Node", Tag = Node("new wiring", new Point(500, 500)) };
            Sta.Run(() =>
            {
                // Asks for the page's data placed at (10, 20), with an empty size and 0.0. The
                // form is given no main window.
                using (var form = new frmUpdateAllInstances(page, null))
                    typeof(frmUpdateAllInstances).GetMethod("GetUpdatedPageData", Any).Invoke(form, new object[] { new Point(10, 20), new Size(), 0.0 });
            });
            // The page's device still holds (500, 500) after the call.
            Assert.Equal(new Point(500, 500), ((SwitchNodeFileType)page.Tag).VehicleImagePosn);
        }
    }
}
