/*
 * Drives the find-logic dialog, the per-device search results and WAV parsing, reaching private
 * members by reflection. FindInProject hands its work to the Ui control's thread with Invoke.
 * There it sets the dialog's project, types the search text, clicks Search and pumps messages
 * until an extra DoWork handler fires, then reads the results box. The replace test builds
 * DeviceSearchResults directly, because its constructor rewrites the device's logic in place. The
 * WAV test writes a RIFF file with a trailing chunk to a temporary path, parses it and deletes it
 * in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using RenveLix;
using Xunit;

namespace RenveLix.Tests
{
    public class LogicSearchAndWavTests
    {
        /// <summary>
        /// Looks up an instance field, public or not, on the runtime type of owner and casts its
        /// value to T. GetField returns null for an unknown name, so a misspelt name fails here
        /// with a NullReferenceException.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        // The dialogs run on one STA thread that keeps a message loop: under Mono the first thread
        // to create a control receives every BackgroundWorker completion in the process.
        private static readonly Control Ui = StartUi();

        /// <summary>
        /// Makes the control on a background STA thread and leaves that thread in a message loop,
        /// so Invoke calls on the control run there. Being a background thread, it never keeps the
        /// test process alive.
        /// </summary>
        private static Control StartUi()
        {
            Control ui = null;
            using (ManualResetEvent ready = new ManualResetEvent(false))
            {
                Thread thread = new Thread(() =>
                {
                    ui = new Control();
                    // Reading Handle creates the window, and Invoke cannot marshal to a control
                    // that has none.
                    _ = ui.Handle;
                    ready.Set();
                    // With no form, Application.Run keeps pumping until the process ends.
                    Application.Run();
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // Blocks until the lambda has assigned ui, so the returned control is never null.
                ready.WaitOne();
            }
            return ui;
        }

        // Runs the dialog's Find All over the open project and returns what it prints.
        private static string FindInProject(Serialise.BaseFileType[] project, string search)
        {
            // Invoke runs the lambda on the Ui thread and returns its string to the calling test
            // thread.
            return (string)Ui.Invoke((Func<string>)(() =>
            {
                Type type = typeof(WAVFile).Assembly.GetType("RenveLix.FrmFindLogic");
                using (Form form = (Form)Activator.CreateInstance(type))
                {
                    // Set before Show, so the dialog already holds the project when its handlers
                    // first run.
                    type.GetField("currentProject", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, project);
                    form.Show();
                    Field<TextBox>(form, "tbSearchText").Text = search;
                    // This handler runs after the dialog's own DoWork, once all results are printed.
                    using (ManualResetEvent done = new ManualResetEvent(false))
                    {
                        Field<System.ComponentModel.BackgroundWorker>(form, "backgroundWorker").DoWork += (s, e) => done.Set();
                        // The wait below polls every 10 ms and pumps messages in between, so the
                        // Ui thread keeps handling messages while the search runs.
                        Field<Button>(form, "btSearch").PerformClick();
                        while (!done.WaitOne(10)) Application.DoEvents();
                    }
                    // Read before the using block disposes the form.
                    return Field<Control>(form, "fctbResults").Text;
                }
            }));
        }

        [Fact]
        public void FindAllListsEachMatchingLineOfEveryDevice()
        {
            Serialise.BaseFileType bar = new Serialise.BaseFileType { uri = Path.Combine("project", "Front Bar.xml"), functionString = "#function \"Header\"\r\nLIGHT_1 := 1\r\n// nothing\r\nif light_1 and LIGHT_1 then x\r\n" };
            Serialise.BaseFileType keypad = new Serialise.BaseFileType { uri = Path.Combine("project", "Keypad.xml"), functionString = "#define K 2\r\n" };

            string results = FindInProject(new[] { bar, keypad }, "light_1");

            // A device is named by its file name without folder or extension. Matched text is
            // printed in the search's own casing, so LIGHT_1 shows as light_1, and a device with
            // no hit gets its own "no matches" line.
            Assert.Equal("Front Bar has 2 matches:\r\n    Line 2: light_1 := 1\r\n    Line 4: if light_1 and light_1 then x\r\nKeypad has no matches.\r\n", results);
            // Find All prints only; the device's logic keeps its original casing.
            Assert.Contains("LIGHT_1 := 1", bar.functionString);
        }

        [Fact]
        public void FindAllWithNoHitReportsNoMatches()
        {
            Serialise.BaseFileType bar = new Serialise.BaseFileType { uri = "Bar.xml", functionString = "LIGHT_1 := 1" };

            // When no device matches, the output is the single "No matches found." line instead of
            // one line per device.
            Assert.Equal("No matches found.\r\n", FindInProject(new[] { bar }, "SIREN"));
        }

        [Fact]
        public void ReplaceRewritesMatchingLinesIgnoringCaseWithLineEndingsRebuilt()
        {
            Serialise.BaseFileType bar = new Serialise.BaseFileType { uri = "Bar.xml", functionString = "LIGHT_1 := 1\nkeep\nx := Light_1" };
            // The + joins a nested type's name to its declaring type's name.
            Type results = typeof(WAVFile).Assembly.GetType("RenveLix.FrmFindLogic+DeviceSearchResults");

            // The arguments are the device, the search text, the replacement and true; the
            // constructor is non-public, hence the binding flags.
            object found = Activator.CreateInstance(results, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { bar, "light_1", "LIGHT_9", true }, null);

            // Both LIGHT_1 and Light_1 become LIGHT_9. The "\n"-separated lines are rejoined with
            // Environment.NewLine, and the empty last element leaves a trailing newline.
            Assert.Equal(string.Join(Environment.NewLine, "LIGHT_9 := 1", "keep", "x := LIGHT_9", ""), bar.functionString);
            // Two lines held the text, so there are two matches, one per line.
            Assert.Equal(2, Field<Array>(found, "matches").Length);
        }

        [Fact]
        public void WavFileReadsTheHeaderAndDropsWhatFollowsTheData()
        {
            // Six bytes are three 16-bit mono samples.
            byte[] samples = { 1, 2, 3, 4, 5, 6 };
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // The RIFF size is 36 plus the data length for a plain PCM file, plus 12 for the
                // trailing LIST chunk (8-byte chunk header, 4-byte INFO). Here that is 36 + 6 + 12
                // = 54.
                w.Write("RIFF".ToCharArray()); w.Write(36 + samples.Length + 12); w.Write("WAVE".ToCharArray());
                // A 16-byte fmt chunk with format 1 (PCM) and 1 channel.
                w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                // The byte rate of 44100 is 22050 Hz × 1 channel × 2 bytes, and the block align of
                // 2 is 1 channel × 2 bytes.
                w.Write(22050); w.Write(44100); w.Write((short)2); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(samples.Length); w.Write(samples);
                // A trailing chunk, as audio editors add.
                w.Write("LIST".ToCharArray()); w.Write(4); w.Write("INFO".ToCharArray());
            }
            try
            {
                WAVFile wav = new WAVFile(File.ReadAllBytes(path));

                Assert.Equal(WaveFormatEncoding.Pcm, wav.AudioFormat);
                Assert.Equal(1, wav.Channels);
                Assert.Equal(22050, wav.SampleRate);
                Assert.Equal(16, wav.BitsPerSample);
                Assert.Equal(samples.Length, wav.DataSize);
                byte[] data = wav.GetDataWithoutMeta();
                // GetDataWithoutMeta gives a 44-byte header followed by the samples only, here 44
                // + 6 = 50 bytes, so the LIST chunk is gone.
                Assert.Equal(44 + samples.Length, data.Length);
                Assert.Equal(samples, data.Skip(44));
            }
            finally
            {
                // Runs even when an assertion fails, so no temporary WAV is left behind.
                File.Delete(path);
            }
        }
    }
}
