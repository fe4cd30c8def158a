using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Telerik.WinControls.UI;
using Xunit;
using static RenveLix.Serialise;

namespace RenveLix.Tests
{
    // Printing to the PDF printer of stubs/pdf-printer.sh (cups-pdf, the default printer), which writes ~/PDF/*.pdf.
    public class PrintTests
    {
        private const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";

        private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        // A new-device template as frmMain_Load reads it.
        internal static T Template<T>(string fileType) where T : BaseFileType
        {
            string password = Utilities.encryptionSettings.Password;
            Utilities.encryptionSettings.Password = (string)typeof(frmMain).GetField("Hazpass", Any).GetValue(null);
            try
            {
                object unpacked = SerialiseTests.Call("GetFilesFromZip", Bin + "Data/settings" + fileType + ".c3dna", SerialiseTests.Definitions(), true);
                return ((List<BaseFileType>)unpacked.GetType().GetField("Devices", Any).GetValue(unpacked)).OfType<T>().Single();
            }
            finally { Utilities.encryptionSettings.Password = password; }
        }

        // The strings a PDF's text operators show (split by kerning), strung together.
        private static string PdfText(string file)
        {
            using (PdfDocument document = PdfReader.Open(file, PdfDocumentOpenMode.Import))
                return string.Concat(document.Pages.Cast<PdfPage>()
                    .SelectMany(p => Enumerable.Range(0, p.Contents.Elements.Count).Select(i => Encoding.ASCII.GetString(p.Contents.Elements.GetDictionary(i).Stream.UnfilteredValue)))
                    .SelectMany(stream => Regex.Matches(stream, @"\(((?:\\.|[^\\)])*)\)").Cast<Match>().Select(m => m.Groups[1].Value)));
        }

        // The PDF cups-pdf writes a moment after the job, in PDF/ of the printing user's home as /etc/passwd gives it
        // (whatever HOME says): the first written since start that isIt picks out, taken out of the folder.
        private static void Printed(DateTime start, Func<string, bool> isIt)
        {
            string folder = Path.Combine(File.ReadLines("/etc/passwd").Select(l => l.Split(':')).First(f => f[0] == Environment.UserName)[5], "PDF");
            for (DateTime until = DateTime.Now.AddSeconds(60); DateTime.Now < until; Thread.Sleep(500))
                foreach (string pdf in Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf") : new string[0])
                {
                    if (File.GetLastWriteTime(pdf) < start.AddSeconds(-1)) continue;
                    try { if (!isIt(pdf)) continue; } catch (Exception) { continue; }
                    File.Delete(pdf);
                    return;
                }
            throw new TimeoutException("nothing printed");
        }

        // Runs print on an STA thread with the common data folder frmMain_Load sets (where the Vantage editor looks for
        // its shell artwork), answering what it opens: the Print window, as options set it, by its Print; the print
        // dialog by OK; a preview by its Print, then closed. Message boxes are closed; their texts are returned.
        private static List<string> Answering(Action<FrmPrint> options, Action print)
        {
            var boxes = new List<string>();
            string common = Utilities.COMMONDATAFOLDER;
            Utilities.COMMONDATAFOLDER = Bin + "Data/";
            try
            {
                Sta.Run(() =>
                {
                    bool printed = false;
                    using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                            var preview = forms.OfType<RadPrintPreviewDialog>().FirstOrDefault();
                            if (forms.OfType<FrmPrint>().FirstOrDefault() is FrmPrint window)
                            {
                                options(window);
                                ((Button)typeof(FrmPrint).GetField("btPrint", Any).GetValue(window)).PerformClick();
                            }
                            else if (forms.FirstOrDefault(f => f.Text == "Print" && f != preview) is Form dialog)
                                All(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                            else if (forms.FirstOrDefault(f => f.GetType().Name.Contains("MessageBox")) is Form box)
                            {
                                boxes.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", Any)?.GetValue(box));
                                box.Close();
                            }
                            else if (preview != null && !printed)
                            {
                                printed = true;
                                // Posted, so this tick ends and the timer (which Mono does not re-enter) answers the print dialog.
                                ToolStripItem item = preview.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Print");
                                preview.BeginInvoke((Action)(() => { item.PerformClick(); preview.Close(); }));
                            }
                        };
                        timer.Start();
                        print();
                    }
                });
            }
            finally { Utilities.COMMONDATAFOLDER = common; }
            return boxes;
        }

        private static void Check(FrmPrint window, string box, bool value) => ((CheckBox)typeof(FrmPrint).GetField(box, Any).GetValue(window)).Checked = value;

        [Fact]
        public void SystemDocumentationWithLightbarDrawingsPrintsFromThePreviewToThePdfPrinter()
        {
            string project = "Drawings" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DateTime start = DateTime.Now;
            var pursuit = Template<PursuitFileType>("v2pursuit");
            var vantage = Template<vantageFileType>("v2vantage");
            pursuit.HCID = 0x310;
            vantage.hcid = 0x320;
            // A saved project holds the thumbnail the Vantage editor draws; the connections list shows it.
            vantage.systemThumbnailBitmap = new System.Drawing.Bitmap(300, 60);
            typeof(frmMain).GetField("Keypads", Any).SetValue(null, new DeviceConfigArray.Device[0]);
            typeof(frmMain).GetField("defaultPursuitSettings", Any).SetValue(null, Template<PursuitFileType>("v2pursuit"));
            typeof(frmMain).GetField("defaultVantageSettings", Any).SetValue(null, Template<vantageFileType>("v2vantage"));

            // Print with Lightbar Drawings ticked, as it opens, and without the vehicle (no diagram here).
            List<string> boxes = Answering(window => Check(window, "cbVehicle", false), () =>
            {
                using (var system = new ucSystem())
                {
                    var view = new RadPageView { Tag = project + ".c3dna" };
                    view.Pages.Add(new RadPageViewPage { Text = "SYSTEM", Tag = new SystemFileType() });
                    view.Pages.Add(new RadPageViewPage { Text = "310 Pursuit", Tag = pursuit });
                    view.Pages.Add(new RadPageViewPage { Text = "320 Vantage", Tag = vantage });
                    typeof(ucSystem).GetField("Pages", Any).SetValue(system, view.Pages.ToList());
                    typeof(ucSystem).GetMethod("Print", Any).Invoke(system, new object[] { "SYSTEM", view });
                }
            });
            Assert.True(boxes.Count == 0, string.Join("\n", boxes));

            // Other PDFs in the folder are told apart by the project's name.
            string text = null;
            Printed(start, pdf => (text = PdfText(pdf)).Contains(project));
            Assert.Contains(project + " -- 310 Pursuit", text);
            Assert.Contains(project + " -- 320 Vantage", text);
        }

        // Print (toolbar) with Box Labels ticked on a lightbar's page: the PDF holds the label's 1408x2000 canvas, the box
        // (its left edge at x 729, y 50 to 302) and the lightbar drawing below it (y 327 to 975).
        [Theory]
        [InlineData("v2pursuit", "defaultPursuitSettings")]
        [InlineData("v2vantage", "defaultVantageSettings")]
        [InlineData("v2s21", "defaultS21Settings")]
        public void BoxLabelPrintsToThePdfPrinter(string fileType, string defaults)
        {
            DateTime start = DateTime.Now;
            var device = Template<BaseFileType>(fileType);
            device.uri = "Label." + fileType;
            typeof(frmMain).GetField(defaults, Any).SetValue(null, Template<BaseFileType>(fileType));

            List<string> boxes = Answering(window => Check(window, "cbBoxLabels", true), () =>
            {
                using (var main = new frmMain())
                {
                    IntPtr handle = main.Handle;
                    typeof(frmMain).GetField("patterns", Any).SetValue(main, SerialiseTests.Definitions());
                    foreach (Control editor in new Control[] { new ucPursuit(), new ucVantage(), new ucS21() })
                        typeof(frmMain).GetField(editor.GetType().Name, Any).SetValue(main, editor);
                    var tabs = (RadPageView)typeof(frmMain).GetField("tcLightbar", Any).GetValue(main);
                    tabs.Pages.Add(new RadPageViewPage { Text = device.getTabTitle(), Tag = device });
                    typeof(frmMain).GetMethod("OpenCurrentTabFile", Any).Invoke(main, null);
                    ((ToolStripButton)typeof(frmMain).GetField("tsbPrint", Any).GetValue(main)).PerformClick();
                }
            });
            Assert.True(boxes.Count == 0, string.Join("\n", boxes));

            byte[] label = null;
            Printed(start, pdf =>
            {
                using (PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                    label = document.Pages[0].Resources.Elements.GetDictionary("/XObject").Elements.Values.OfType<PdfSharp.Pdf.Advanced.PdfReference>()
                        .Select(r => (PdfDictionary)r.Value).Single(i => i.Elements.GetInteger("/Width") == 1408 && i.Elements.GetInteger("/Height") == 2000).Stream.UnfilteredValue;
                return true;
            });
            int size = label.Length / (1408 * 2000);
            Func<int, int, bool> dark = (x, y) => label[(y * 1408 + x) * size] < 128;
            Assert.True(Enumerable.Range(60, 230).All(y => dark(729, y)), "no box");
            Assert.Contains(Enumerable.Range(327, 648).SelectMany(y => Enumerable.Range(50, 1308).Select(x => (x, y))), p => dark(p.x, p.y));
        }

        // Opens a Vantage on its page the way selecting its tab does, with the common data folder frmMain_Load sets,
        // and hands the editor to check.
        private static void OpenVantage(vantageFileType device, Action<ucVantage> check)
        {
            typeof(frmMain).GetField("defaultVantageSettings", Any).SetValue(null, Template<vantageFileType>("v2vantage"));
            string common = Utilities.COMMONDATAFOLDER;
            Utilities.COMMONDATAFOLDER = Bin + "Data/";
            try
            {
                Sta.Run(() =>
                {
                    using (var main = new frmMain())
                    {
                        IntPtr handle = main.Handle;
                        typeof(frmMain).GetField("patterns", Any).SetValue(main, SerialiseTests.Definitions());
                        foreach (Control editor in new Control[] { new ucPursuit(), new ucVantage(), new ucS21() })
                            typeof(frmMain).GetField(editor.GetType().Name, Any).SetValue(main, editor);
                        var tabs = (RadPageView)typeof(frmMain).GetField("tcLightbar", Any).GetValue(main);
                        tabs.Pages.Add(new RadPageViewPage { Text = device.getTabTitle(), Tag = device });
                        typeof(frmMain).GetMethod("OpenCurrentTabFile", Any).Invoke(main, null);
                        check((ucVantage)typeof(frmMain).GetField("ucVantage", Any).GetValue(main));
                    }
                });
            }
            finally { Utilities.COMMONDATAFOLDER = common; }
        }

        private static System.Drawing.Bitmap Drawing(ucVantage vantage) => (System.Drawing.Bitmap)typeof(ucVantage).GetMethod("getPrintDrawing", Any).Invoke(vantage, null);

        // A Vantage saved with a layout the length table no longer lists opens, keeps its length and gives its drawing.
        [Fact]
        public void VantageWithLayoutMissingFromTheTableGivesItsDrawing()
        {
            var device = Template<vantageFileType>("v2vantage");
            device.lensLength = "1675 - LSSSL";
            device.lensConfig = new vantageLensConfig[0];
            OpenVantage(device, vantage => Drawing(vantage).Dispose());
            Assert.Equal("1675 - LSSSL", device.lensLength);
        }

        // A short Vantage needing a second controller: the first drawing, with the guide off, turns the guide on
        // (the two guides overlap); the drawings after it are still made.
        [Fact]
        public void ShortVantageNeedingTwoControllersGivesItsDrawingAgain()
        {
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(frmMain).Assembly.GetType("RenveLix.Properties.Settings").GetProperty("Default").GetValue(null);
            object guide = settings["ShowControllerGuide"];
            var device = Template<vantageFileType>("v2vantage");
            device.lensLength = "1070 - SLS";
            device.lensConfig = new vantageLensConfig[0];
            try
            {
                OpenVantage(device, vantage =>
                {
                    device.lensConfig[1].heads[0].channelUpper[0] = 101;
                    typeof(ucVantage).GetMethod("SetChannel101", Any).Invoke(vantage, null);
                    settings["ShowControllerGuide"] = false;
                    Drawing(vantage).Dispose();
                    Drawing(vantage).Dispose();
                });
            }
            finally { settings["ShowControllerGuide"] = guide; }
        }
    }
}
