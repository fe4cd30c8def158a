/*
 * Runs the program's own download, parsing, indexing, design-browser and publishing code end to
 * end, reaching private fields and methods by reflection, against servers started as child
 * processes on free loopback ports. Each test instance works in its own temp folder. The
 * constructor sets the zip password the program's archives are read with, and Dispose stops every
 * started server, restores the two global settings and deletes the folder. Start launches a server
 * and polls its port until it accepts. Library builds a small design folder, which Publish runs
 * through FrmIndexFolder on its own STA thread until the form leaves its Cancel state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using RenveLix.XMLFunc;
using Xunit;

namespace RenveLix.Tests
{
    // The data the program downloads and the design library it publishes, through its own classes against
    // the stand-ins on 127.0.0.1: stubs/DataServer/serve.sh (HTTP) and pyftpdlib (FTP).
    public class DataTests : IDisposable
    {
        /// <summary>
        /// Public is included so Get and the GetMethod calls reach public members as well as
        /// private ones, on instances or statics.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Ends in exactly one slash, so "Data/..." and other relative names can be appended
        /// directly.
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets a fresh folder, named by a
        /// 32-digit GUID with no dashes and ending in "/".
        /// </summary>
        private readonly string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "renvelix-data-" + Guid.NewGuid().ToString("N"))).FullName + "/";
        /// <summary>
        /// Every process Start launches, kept so Dispose can stop it even when a test fails before
        /// its server is used.
        /// </summary>
        private readonly List<Process> servers = new List<Process>();
        /// <summary>
        /// Field initialisers run before the constructor body, so these hold the global values as
        /// they were before this test changed them.
        /// </summary>
        private readonly string password = Utilities.encryptionSettings.Password, common = Utilities.COMMONDATAFOLDER;

        public DataTests()
        {
            // The zip password frmMain_Load sets.
            Utilities.encryptionSettings.Password = (string)typeof(frmMain).GetField("Hazpass", Any).GetValue(null);
        }

        public void Dispose()
        {
            // Only a running process is killed, and the five-second wait keeps a slow exit from
            // stalling teardown.
            servers.ForEach(s => { if (!s.HasExited) s.Kill(); s.WaitForExit(5000); });
            Utilities.encryptionSettings.Password = password;
            Utilities.COMMONDATAFOLDER = common;
            // Recursive delete removes everything the test made: server data, library, FTP root,
            // certificate and key.
            Directory.Delete(temp, true);
        }

        /// <summary>
        /// CallerFilePath fills in this source file's compile-time path, so two levels up from
        /// tests/RenveLix.Tests is the repository root that holds stubs/DataServer.
        /// </summary>
        private static string Repo([CallerFilePath] string file = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
        /// <summary>
        /// Uses the owner's runtime type; if no field has that name, GetField returns null and the
        /// call throws NullReferenceException.
        /// </summary>
        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);

        private static int FreePort()
        {
            // Port 0 lets the OS choose a free port, read back from LocalEndpoint after Start; the
            // listener is stopped so the server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // Starts a server and waits (up to 2 minutes) until it accepts connections on the port.
        private void Start(string file, string arguments, int port)
        {
            Process server = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false });
            // Recorded before waiting, so Dispose still kills a server that never opens its port.
            servers.Add(server);
            // Thread.Sleep is the loop's step, so it runs only after a failed attempt; the loop
            // also ends early if the server exits.
            for (DateTime until = DateTime.Now.AddMinutes(2); !server.HasExited && DateTime.Now < until; Thread.Sleep(200))
            {
                // A successful connection means the server is listening; the client is disposed at
                // once and Start returns. SocketException means not yet.
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { }
            }
            // Reached when the server exited or two minutes passed without a connection.
            throw new Exception($"{file} {arguments} did not start");
        }

        private string StartDataServer()
        {
            int port = FreePort();
            // serve.sh gets the binaries folder, the port and a server folder under temp, each
            // path quoted in case it holds spaces.
            Start("bash", $"\"{Repo()}/stubs/DataServer/serve.sh\" \"{Bin}\" {port} \"{temp}server\"", port);
            // The trailing slash lets callers append paths such as "designs/".
            return $"http://127.0.0.1:{port}/";
        }

        // A design library: public/ and prerelease/ projects (new-device templates) and the costs.
        private string Library()
        {
            string library = temp + "library/";
            Directory.CreateDirectory(library + "public");
            Directory.CreateDirectory(library + "prerelease");
            // The shipped settings files are copied under new names; the assertions later check
            // what the indexer reads from their contents, not these names.
            File.Copy(Bin + "Data/settingsv2pursuit.c3dna", library + "public/Patrol.c3dna");
            File.Copy(Bin + "Data/settingsv2s21.c3dna", library + "prerelease/Compact.c3dna");
            // One part priced 4.10, which the indexer test reads back from bom.index as 4.10m.
            File.WriteAllText(library + "bom.csv", "part,cost\n670-0164-00,4.10\n");
            return library;
        }

        // Mono posts every WindowsFormsSynchronizationContext callback to the first thread that made a
        // control; this one posts the indexer's BackgroundWorker events to its own form, as Windows does.
        private sealed class FormContext : SynchronizationContext
        {
            private readonly Control form;
            public FormContext(Control form) { this.form = form; }
            /// <summary>
            /// BeginInvoke runs each callback on the thread that owns form; Send is not overridden
            /// and keeps the base behaviour of calling on the caller's thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => form.BeginInvoke(d, state);
        }

        // Tools › Upload Online Designs as a user runs it: the folder and settings filled in, then Begin,
        // until the form offers Close.
        private static void Publish(string library, Action<FrmIndexFolder> settings)
        {
            // Written by the timer on the form's thread and read only after Join returns, when
            // that thread has ended.
            string state = null, log = null;
            var thread = new Thread(() =>
            {
                // Created on the new thread so that thread owns the form's handle and runs its
                // message loop.
                var form = new FrmIndexFolder();
                // Sets the form's private PW field to the password Utilities now holds.
                typeof(FrmIndexFolder).GetField("PW", Any).SetValue(form, Utilities.encryptionSettings.Password);
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                // One minute against the two-minute Join, so a stuck run is closed by the timer
                // and fails on the state check with the log as its message.
                DateTime until = DateTime.Now.AddMinutes(1);
                timer.Tick += (s, e) =>
                {
                    state = Get<Button>(form, "btBegin").Text;
                    log = Get<TextBox>(form, "tbLog").Text;
                    // Sampled every 100 ms; any caption other than "&Cancel", or the deadline
                    // passing, closes the form and ends Application.Run.
                    if (state != "&Cancel" || DateTime.Now > until) form.Close();
                };
                form.Shown += (s, e) =>
                {
                    // Done in Shown, on the form's thread after Application.Run has installed its
                    // own context, and before Begin, so a BackgroundWorker started by the click
                    // picks up this context.
                    SynchronizationContext.SetSynchronizationContext(new FormContext(form));
                    Get<TextBox>(form, "tbLocalFolder").Text = library;
                    // Runs after the folder is set and before Begin, so each test can set
                    // checkboxes and server fields.
                    settings(form);
                    Get<Button>(form, "btBegin").PerformClick();
                    timer.Start();
                };
                Application.Run(form);
            }) { IsBackground = true };
            // WinForms needs an STA thread, and the apartment must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the indexer did not finish");
            // On failure the form's log text becomes the assertion message.
            Assert.True(state == "&Close", log);
        }

        [Fact]
        public void PatternDefinitionsDownloadFromTheDataServerAndParse()
        {
            string server = StartDataServer();
            // The download is written into COMMONDATAFOLDER, and new patternParse reads it from
            // there.
            Utilities.COMMONDATAFOLDER = temp;

            // EnsurePatternsFileExists is private, so it is invoked on an Update whose
            // Remote_Location is the server's base URL.
            typeof(Update).GetMethod("EnsurePatternsFileExists", Any).Invoke(new Update { Remote_Location = server }, null);

            // The downloaded file must match the copy under Bin/Data byte for byte.
            Assert.Equal(File.ReadAllBytes(Bin + "Data/hcdefs.c3dna"), File.ReadAllBytes(temp + "hcdefs.c3dna"));
            var patterns = new patternParse();
            Assert.Contains(patterns.patternData, p => p.PatternTitle == "Steady" && p.Heads.Count == 2);
            Assert.Contains(patterns.patternData, p => p.PatternTitle == "Lamp Test" && p.Auth == frmMain.UA_ENG);
            Assert.Contains(patterns.DefaultFunctions, f => f.Title == "Switched" && f.FunctionDef.Contains("#parameter I:1(\"Switch input\", 23x:0:0)"));
            Assert.Contains(patterns.Addresses, a => a.Title == "IGNITION");
            // toneDefinitions is private and read as a plain IEnumerable, then each element's
            // Title field is read by reflection.
            var tones = Get<System.Collections.IEnumerable>(patterns, "toneDefinitions").Cast<object>();
            Assert.Equal(new[] { "-", "Wail", "Yelp" }, tones.Select(t => Get<string>(t, "Title")));
            Assert.Equal("Input Port 1", patterns.getBitDefs("JBOX")[0]);
        }

        // Definitions after a block comment closed on the line it opens, and a rename whose new name holds the old one.
        [Fact]
        public void DefinitionsAfterAOneLineBlockCommentAreReadAndRenamesEnd()
        {
            Utilities.COMMONDATAFOLDER = temp;
            // Writes an hcdefs.c3dna archive with one hcdefs.c entry, using the same encryption
            // settings the parser reads with.
            using (var archive = new Telerik.WinControls.Zip.ZipArchive(File.Create(temp + "hcdefs.c3dna"), Telerik.WinControls.Zip.ZipArchiveMode.Create, false, null, null, Utilities.encryptionSettings))
            using (var writer = new StreamWriter(archive.CreateEntry("hcdefs.c").Open()))
                writer.Write("/* built-in patterns */\r\n#PATTERN \"Steady\" day:100\r\n{mask, 0xFF},\r\n{1000, 0xFF},\r\n#rename HORN HORN_2\r\n");

            var patterns = new patternParse();
            // Run on a task so a call that never returns ends in a failed Wait after five seconds
            // instead of blocking the test run.
            var renamed = System.Threading.Tasks.Task.Run(() => patterns.ReplaceRenames("if HORN != 0"));

            Assert.Contains(patterns.patternData, p => p.PatternTitle == "Steady");
            Assert.True(renamed.Wait(5000), "renaming did not end");
            // HORN_2 holds HORN, and the expected text shows the one occurrence renamed exactly
            // once.
            Assert.Equal("if HORN_2 != 0", renamed.Result);
        }

        // The indexer's cache keeps one entry for a project that changed and was indexed again.
        [Fact]
        public void IndexCacheHoldsAReindexedProjectOnce()
        {
            var cache = new FileIndexCache();
            File.WriteAllText(temp + "a.c3dna", "1");
            cache.Add(temp + "a.c3dna", new List<XmlFunctions.FileDetails>());
            // Rewritten from one byte to two, so the second Add sees the same path with a
            // different size.
            File.WriteAllText(temp + "a.c3dna", "12");
            cache.Add(temp + "a.c3dna", new List<XmlFunctions.FileDetails>());
            Assert.Single(cache.FileIndex);
        }

        // Another project of the same size and write time is not given the cached one's details.
        [Fact]
        public void IndexCacheGivesNoOtherProjectsEntry()
        {
            var cache = new FileIndexCache();
            File.WriteAllText(temp + "a.c3dna", "1");
            File.WriteAllText(temp + "b.c3dna", "2");
            // Both files are one byte long and now share a write time, so only the path tells them
            // apart.
            File.SetLastWriteTime(temp + "b.c3dna", File.GetLastWriteTime(temp + "a.c3dna"));
            cache.Add(temp + "a.c3dna", new List<XmlFunctions.FileDetails>());
            Assert.Null(cache.Find(temp + "b.c3dna"));
        }

        [Fact]
        public void DesignIndexWrittenByTheIndexerIsReadByTheDesignBrowser()
        {
            string library = Library();

            // cbFile checked makes the indexer write designs.index and bom.index into the library
            // folder.
            Publish(library, form => Get<CheckBox>(form, "cbFile").Checked = true);

            var browser = new DesignBrowser();
            FieldInfo folder = typeof(DesignBrowser).GetField("indexFolder", Any);
            // indexFolder is static, so its value is saved here and restored in finally for other
            // tests.
            object previous = folder.GetValue(null);
            try
            {
                folder.SetValue(null, library);
                typeof(DesignBrowser).GetField("indexPath", Any).SetValue(browser, library + "designs.index");
                Assert.True((bool)typeof(DesignBrowser).GetMethod("ExtractIndex", Any).Invoke(browser, null));
            }
            finally { folder.SetValue(null, previous); }
            List<XmlFunctions.FileDetails> designs = Get<XmlFunctions.xmlIndex>(browser, "fileData").filelist;
            // The file type and File name come from the project's contents; the prerelease entry
            // comes from the prerelease folder.
            Assert.Contains(designs, d => d.FileType == "v2pursuit" && d.IsPublic() && d.File == "Pursuit.v2pursuit");
            Assert.Contains(designs, d => d.FileType == "v2s21" && d.IsPrerelease());
            Assert.Equal(4.10m, new CostsFileType(library + "bom.index").costs["670-0164-00"]);
        }

        [Fact]
        public void DesignBrowserOpensADesignFromTheDataServer()
        {
            string server = StartDataServer();
            var browser = new DesignBrowser();
            // The browser fetches designs from the server's designs/ path, using the definitions
            // SerialiseTests.Definitions builds.
            typeof(DesignBrowser).GetField("RemoteServer", Any).SetValue(browser, server + "designs/");
            typeof(DesignBrowser).GetField("patterns", Any).SetValue(browser, SerialiseTests.Definitions());
            FieldInfo folder = typeof(DesignBrowser).GetField("indexFolder", Any);
            object previous = folder.GetValue(null);
            var design = new XmlFunctions.FileDetails { File = "Patrol.v2pursuit" };
            typeof(DesignBrowser).GetField("templateInfo", Any).SetValue(browser, new List<XmlFunctions.FileDetails> { design });
            var list = Get<ListView>(browser, "lvFiles");
            _ = list.Handle;  // Mono keeps a selection only in a list that has its window
            list.Items.Add(new ListViewItem("Patrol") { Tag = 0 }).Selected = true;
            try
            {
                // A folder that does not exist yet under temp.
                folder.SetValue(null, temp + "index/");  // no public/ folder in it yet
                typeof(DesignBrowser).GetMethod("LoadProject", Any).Invoke(browser, new object[] { "public/Patrol-1200.c3dna" });
            }
            finally { folder.SetValue(null, previous); }

            // Loading must mark the design as present, unpack its v2pursuit device and take the
            // tab name from the selected item's text.
            Assert.True(design.Exists);
            object unpacked = Get<object>(browser, "fileUnpacked");
            Assert.Contains(Get<List<Serialise.BaseFileType>>(unpacked, "Devices"), d => d.FileType == "v2pursuit");
            Assert.Equal("Patrol", Get<string>(browser, "tabName"));
        }

        // Search for Existing Designs with OR picked for LED colours and no colour ticked: a Pursuit as the indexer
        // writes it matches, also one whose length is no multiple of 150.
        [Theory]
        [InlineData("1200 - SLS")]
        [InlineData("1275")]
        public void DesignBrowserMatchesAnIndexedPursuitWithOrAndNoLedColour(string length)
        {
            var pursuit = PrintTests.Template<Serialise.PursuitFileType>("v2pursuit");
            // Example: "1275" divided by 150 gives 8.5, so this case is a length that no multiple
            // of 150 reaches.
            pursuit.lensLength = length;
            // GetFileDetails is a private static of the indexer, so the metadata is built exactly
            // as an indexed design's would be.
            var details = (XmlFunctions.FileDetails)typeof(FrmIndexFolder).GetMethod("GetFileDetails", Any).Invoke(null, new object[] { pursuit });
            var browser = new DesignBrowser();
            foreach (string box in new[] { "cbLengthMin", "cbLengthMax" })
            {
                Get<ComboBox>(browser, box).Items.AddRange(new object[] { "600", "2100" });
                // Index 0 and 1 pick a range of 600 to 2100, which holds both test lengths.
                Get<ComboBox>(browser, box).SelectedIndex = box == "cbLengthMin" ? 0 : 1;
            }
            // rbLor picks OR for LED colours, and no colour box is ticked.
            Get<RadioButton>(browser, "rbLor").Checked = true;
            Assert.True((bool)typeof(DesignBrowser).GetMethod("MatchesCriteria", Any).Invoke(browser, new object[] { details.Metadata }));
        }

        // pyftpdlib's server with explicit TLS required on both channels.
        private const string FtpsServer = @"import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import TLS_FTPHandler
from pyftpdlib.servers import FTPServer
users = DummyAuthorizer()
users.add_user('publisher', 'secret', sys.argv[2], perm='elradfmwMT')
TLS_FTPHandler.authorizer, TLS_FTPHandler.certfile, TLS_FTPHandler.keyfile = users, sys.argv[3], sys.argv[4]
TLS_FTPHandler.tls_control_required = TLS_FTPHandler.tls_data_required = True
FTPServer(('127.0.0.1', int(sys.argv[1])), TLS_FTPHandler).serve_forever()
";

        private static void Run(string file, string arguments, string xdgConfigHome)
        {
            var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false };
            // The child writes its user-level configuration under this folder; the call waits with
            // no time limit.
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = xdgConfigHome;
            using (Process process = Process.Start(info)) process.WaitForExit();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PublishingUploadsTheLibraryToTheFtpServer(bool ftps)
        {
            string library = Library();
            string root = temp + "ftp/";
            // The remote lib/public and lib/prerelease folders are made beforehand on the FTP
            // root.
            Directory.CreateDirectory(root + "lib/public");
            Directory.CreateDirectory(root + "lib/prerelease");
            int port = FreePort();
            // Saved so finally can restore this process's environment after publishing.
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            if (ftps)
            {
                // A certificate for 127.0.0.1, trusted in a Mono trust store of this test's own.
                Run("openssl", $"req -x509 -newkey rsa:2048 -nodes -keyout \"{temp}key.pem\" -out \"{temp}cert.pem\" -days 1 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1", temp);
                Run("cert-sync", $"--user \"{temp}cert.pem\"", temp);
                // Changes this process's own environment, so the program's TLS code in Publish
                // sees the store cert-sync wrote under temp.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", temp);
                File.WriteAllText(temp + "ftps.py", FtpsServer);
                // Arguments follow the script's sys.argv order: port, root, certificate, key.
                Start("/usr/bin/python3", $"\"{temp}ftps.py\" {port} \"{root}\" \"{temp}cert.pem\" \"{temp}key.pem\"", port);
            }
            else
                Start("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p {port} -w -d \"{root}\" -u publisher -P secret", port);

            try
            {
                Publish(library, form =>
                {
                    // cbFile unchecked makes the run upload to the server; CbEncryption follows
                    // the ftps case.
                    Get<CheckBox>(form, "cbFile").Checked = false;
                    Get<CheckBox>(form, "CbEncryption").Checked = ftps;
                    Get<TextBox>(form, "tbServer").Text = "127.0.0.1:" + port;
                    Get<TextBox>(form, "tbFolder").Text = "lib";
                    Get<TextBox>(form, "tbUsername").Text = "publisher";
                    Get<TextBox>(form, "tbPassword").Text = "secret";
                });
            }
            finally { Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config); }

            // Each uploaded file, including the two index files the indexer wrote into the
            // library, must match the library copy byte for byte.
            foreach (string file in new[] { "public/Patrol.c3dna", "prerelease/Compact.c3dna", "designs.index", "bom.index" })
                Assert.Equal(File.ReadAllBytes(library + file), File.ReadAllBytes(root + "lib/" + file));
        }
    }
}
