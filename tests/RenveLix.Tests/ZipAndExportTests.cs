/*
 * Tests that saved project archives read back device for device, with and without a password, and
 * that the documentation export writes Word, HTML and PDF files holding the project text. The
 * app's archive and export methods are reached by reflection through the helpers at the top. The
 * password sits on the static Utilities.encryptionSettings, so WithPassword wraps both the save
 * and each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Telerik.WinControls.UI;
using Xunit;

namespace RenveLix.Tests
{
    public class ZipAndExportTests
    {
        /// <summary>
        /// Covers static and instance, public and non-public members, so private fields and methods
        /// of the app classes can be reached.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Reads a field by name from the owner's runtime type and casts it; a misspelled name
        /// gives a null FieldInfo and a NullReferenceException.
        /// </summary>
        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);

        private static string TempFolder()
        {
            // Each call makes a new uniquely named folder under the temp path, so tests never
            // share output files; the folders are left in place.
            string folder = Path.Combine(Path.GetTempPath(), "renvelix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Single throws if SaveFilesToZip ever gains an overload; the arguments are passed
        /// positionally as devices, true, file name, empty string and null.
        /// </summary>
        private static void Save(string fileName, params Serialise.BaseFileType[] devices) =>
            typeof(Utilities).GetMethods(Any).Single(m => m.Name == "SaveFilesToZip").Invoke(null, new object[] { devices, true, fileName, "", null });

        // Returns the devices read back and the notes the reader left.
        private static (List<Serialise.BaseFileType> Devices, List<string> Notes) Read(string fileName)
        {
            // GetFilesFromZip has more than one overload, so the one taking a string path first is
            // picked; its result is read through its Devices and Notes fields.
            object unpacked = typeof(Utilities).GetMethods(Any).Single(m => m.Name == "GetFilesFromZip" && m.GetParameters()[0].ParameterType == typeof(string))
                .Invoke(null, new object[] { fileName, null, true });
            return (Field<List<Serialise.BaseFileType>>(unpacked, "Devices"), Field<List<string>>(unpacked, "Notes"));
        }

        /// <summary>
        /// The password is shared static state, so it is swapped in only for the action and
        /// restored in finally even when the action throws.
        /// </summary>
        private static void WithPassword(string password, Action action)
        {
            string old = Utilities.encryptionSettings.Password;
            Utilities.encryptionSettings.Password = password;
            try { action(); }
            finally { Utilities.encryptionSettings.Password = old; }
        }

        [Fact]
        public void SavedProjectReadsBackDeviceForDevice()
        {
            string file = Path.Combine(TempFolder(), "project.c3dna");
            // A null password is set around the save, and two devices are saved so the read-back
            // order can be checked as well as the content.
            WithPassword(null, () => Save(file, new Serialise.S21FileType { uri = "Front.v2s21", notes = "front bar" }, new Serialise.S21FileType { uri = "Rear.v2s21", notes = "rear bar" }));

            var (devices, _) = Read(file);

            Assert.Equal(new[] { "Front.v2s21", "Rear.v2s21" }, devices.Select(d => d.uri));
            Assert.Equal(new[] { "front bar", "rear bar" }, devices.Select(d => d.notes));
        }

        [Fact]
        public void PasswordProtectedProjectOpensOnlyWithItsPassword()
        {
            string file = Path.Combine(TempFolder(), "locked.c3dna");
            WithPassword("Sesame-42", () => Save(file, new Serialise.S21FileType { uri = "Front.v2s21", notes = "front bar" }));

            List<Serialise.BaseFileType> opened = null;
            WithPassword("Sesame-42", () => opened = Read(file).Devices);
            (List<Serialise.BaseFileType> Devices, List<string> Notes) refused = default;
            WithPassword("wrong", () => refused = Read(file));

            Assert.Equal("front bar", opened.Single().notes);
            // A wrong password fails the entry's check byte (or, one time in 256, its data), so nothing is read.
            Assert.Empty(refused.Devices ?? new List<Serialise.BaseFileType>());
            // The refused read must still leave at least one note behind.
            Assert.NotEmpty(refused.Notes);
        }

        [Fact]
        public void DocumentationExportWritesDocxHtmlAndPdfHoldingTheText()
        {
            string folder = TempFolder();
            var boxes = new List<string>();
            Exception error = null;
            // The WinForms controls and SaveFileDialog run on a separate thread; an exception
            // there would not fail the test, so it is caught into error and asserted after Join.
            var thread = new Thread(() =>
            {
                try
                {
                    using (var system = new ucSystem())
                    using (var print = new FrmPrint())
                    {
                        var page = new RadPageViewPage { Text = "Front bar" };
                        page.Tag = new Serialise.S21FileType
                        {
                            uri = "Front.v2s21",
                            notes = "Check the siren wiring",
                            sessionPatternData = new BindingList<PatternData> { new PatternData { FunctionString = "Takedown", PatternTitle = "Steady Burn" } }
                        };
                        // One page is injected directly, its Tag holding a device with notes and
                        // one pattern, so the export has known text to write.
                        typeof(ucSystem).GetField("Pages", Any).SetValue(system, new List<RadPageViewPage> { page });
                        // All other sections are unchecked so only notes and patterns are
                        // exported.
                        foreach (string box in new[] { "cbVehicle", "cbLightbar", "cbConnection", "cbKeypadPatterns", "cbSignatureBoxes" }) Field<CheckBox>(print, box).Checked = false;
                        Field<CheckBox>(print, "cbNotes").Checked = true;
                        Field<CheckBox>(print, "cbPatterns").Checked = true;

                        // Export ends with a question box (or an error box); it is answered No as it appears.
                        var timer = new System.Windows.Forms.Timer { Interval = 100 };
                        timer.Tick += (s, e) =>
                        {
                            // ToList copies the matches before DialogResult is set on them, and
                            // the None filter keeps a box that is already answered from being
                            // counted twice.
                            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => (f.Text == "Export Complete" || f.Text == "Error Saving") && f.DialogResult == DialogResult.None).ToList())
                            {
                                boxes.Add(box.Text);
                                box.DialogResult = DialogResult.No;
                            }
                        };
                        timer.Start();
                        // Filter indexes are 1-based: 1 is Word, 3 is HTML and 4 is PDF, skipping
                        // CSV at 2.
                        foreach (var (index, extension) in new[] { (1, "docx"), (3, "html"), (4, "pdf") })
                        {
                            // The form's dialog field is replaced by one already set to the wanted
                            // filter index and target file.
                            typeof(FrmPrint).GetField("dialog", Any).SetValue(print, new SaveFileDialog { Filter = "Word|*.docx|CSV|*.csv|HTML|*.html|PDF|*.pdf", FilterIndex = index, FileName = Path.Combine(folder, "system." + extension) });
                            typeof(ucSystem).GetMethod("Export", Any).Invoke(system, new object[] { print });
                        }
                        timer.Dispose();
                    }
                }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            Assert.Null(error);
            // Exactly three Export Complete boxes means every export finished and no Error Saving
            // box appeared.
            Assert.Equal(new[] { "Export Complete", "Export Complete", "Export Complete" }, boxes);

            string docx;
            using (var word = WordprocessingDocument.Open(Path.Combine(folder, "system.docx"), false)) docx = word.MainDocumentPart.Document.Body.InnerText;
            string html = File.ReadAllText(Path.Combine(folder, "system.html"));
            string pdf;
            using (PdfDocument document = PdfReader.Open(Path.Combine(folder, "system.pdf"), PdfDocumentOpenMode.Import))
                pdf = string.Concat(document.Pages.Cast<PdfPage>().SelectMany(p => Enumerable.Range(0, p.Contents.Elements.Count).Select(i => Encoding.ASCII.GetString(p.Contents.Elements.GetDictionary(i).Stream.UnfilteredValue))));

            // Every format must carry both the notes and the pattern title.
            foreach (string text in new[] { docx, html, pdf })
            {
                Assert.Contains("Check the siren wiring", text);
                Assert.Contains("Steady Burn", text);
            }
        }
    }
}
