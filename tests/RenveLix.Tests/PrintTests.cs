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
        private static T Template<T>(string fileType) where T : BaseFileType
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

        [Fact]
        public void SystemDocumentationWithLightbarDrawingsPrintsFromThePreviewToThePdfPrinter()
        {
            string project = "Drawings" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // cups-pdf writes to PDF/ in the printing user's home as /etc/passwd gives it, whatever HOME says.
            string pdfFolder = Path.Combine(File.ReadLines("/etc/passwd").Select(l => l.Split(':')).First(f => f[0] == Environment.UserName)[5], "PDF");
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
            var boxes = new List<string>();
            // The common data folder frmMain_Load sets, where the Vantage editor looks for its shell artwork.
            string common = Utilities.COMMONDATAFOLDER;
            Utilities.COMMONDATAFOLDER = Bin + "Data/";

            try
            {
                Sta.Run(() =>
                {
                    using (var system = new ucSystem())
                    {
                        var view = new RadPageView { Tag = project + ".c3dna" };
                        view.Pages.Add(new RadPageViewPage { Text = "SYSTEM", Tag = new SystemFileType() });
                        view.Pages.Add(new RadPageViewPage { Text = "310 Pursuit", Tag = pursuit });
                        view.Pages.Add(new RadPageViewPage { Text = "320 Vantage", Tag = vantage });
                        typeof(ucSystem).GetField("Pages", Any).SetValue(system, view.Pages.ToList());

                        // Print with Lightbar Drawings ticked, as it opens, and without the vehicle (no diagram here);
                        // then the preview's Print and the print dialog's OK; then the preview closes.
                        bool printed = false;
                        var timer = new System.Windows.Forms.Timer { Interval = 100 };
                        timer.Tick += (s, e) =>
                        {
                            var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                            var preview = forms.OfType<RadPrintPreviewDialog>().FirstOrDefault();
                            if (forms.OfType<FrmPrint>().FirstOrDefault() is FrmPrint print)
                            {
                                ((CheckBox)typeof(FrmPrint).GetField("cbVehicle", Any).GetValue(print)).Checked = false;
                                ((Button)typeof(FrmPrint).GetField("btPrint", Any).GetValue(print)).PerformClick();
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
                        typeof(ucSystem).GetMethod("Print", Any).Invoke(system, new object[] { "SYSTEM", view });
                        timer.Dispose();
                    }
                });
            }
            finally { Utilities.COMMONDATAFOLDER = common; }
            Assert.True(boxes.Count == 0, string.Join("\n", boxes));

            // cups-pdf writes the job a moment later; other PDFs in the folder are told apart by the project's name.
            string file = null, text = null;
            for (DateTime until = DateTime.Now.AddSeconds(60); file == null && DateTime.Now < until; Thread.Sleep(500))
                foreach (string pdf in Directory.Exists(pdfFolder) ? Directory.GetFiles(pdfFolder, "*.pdf") : new string[0])
                {
                    if (File.GetLastWriteTime(pdf) < start.AddSeconds(-1)) continue;
                    try { text = PdfText(pdf); } catch (Exception) { continue; }
                    if (text.Contains(project)) { file = pdf; break; }
                }
            Assert.NotNull(file);
            File.Delete(file);
            Assert.Contains(project + " -- 310 Pursuit", text);
            Assert.Contains(project + " -- 320 Vantage", text);
        }
    }
}
