/*
 * Exercises the program's settings persistence, recent-file menu, cost download, Pursuit and
 * Vantage bill-of-materials generation and project alerts by reaching private members through
 * reflection. Most tests build an unshown main form with Main(), which replays what the load and
 * shown steps set up, and run it on an STA thread through Sta.Run. Project writes a throwaway
 * project zip with SerialiseTests' saver. The settings test instead runs the real executable in
 * its own application domain and passes values in and out through domain data slots. The costs
 * test starts a local data server script and restores the shared static authorisation and cost
 * table afterwards.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RenveLix.Tests
{
    // What the program keeps between runs (its user settings) and the costs it downloads.
    public class SettingsAndCostsTests
    {
        /// <summary>
        /// Covers instance and static members, public and non-public, so the same helpers reach
        /// private fields of forms and private statics of Utilities.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Trims any trailing slash and adds exactly one, so Bin + "RenveLix.exe" is a valid path:
        /// "/x/bin/" and "/x/bin" both give "/x/bin/".
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        /// <summary>
        /// GetField returns null for an unknown name, so a renamed member makes these helpers fail
        /// with a NullReferenceException instead of an assertion.
        /// </summary>
        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);
        private static void Set(object owner, string name, object value) => owner.GetType().GetField(name, Any).SetValue(owner, value);
        /// <summary>
        /// Looks the method up by name alone, so an overloaded name throws AmbiguousMatchException;
        /// Open below passes the parameter types for that reason.
        /// </summary>
        private static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Any).Invoke(owner, args);

        /// <summary>
        /// Chooses the OpenNewProject overload that takes one string, so other overloads cannot
        /// make the lookup ambiguous.
        /// </summary>
        internal static void Open(frmMain main, string project) =>
            typeof(frmMain).GetMethod("OpenNewProject", Any, null, new[] { typeof(string) }, null).Invoke(main, new object[] { project });

        // A project as the program saves it: the SYSTEM page (with the project's alert) and a switch node.
        private static string Project(string name, string notes, string alert = "")
        {
            // Each call makes a new GUID-named folder under the temp path, so two projects with
            // the same file name never overwrite each other; the returned path is the file inside
            // it.
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "renvelix-" + Guid.NewGuid().ToString("N"))).FullName, name);
            // The node carries the given notes, which the recent-file test reads back to tell
            // which project was loaded.
            var node = new Serialise.SwitchNodeFileType { uri = "Node.v2switch", hcid = 0x230, notes = notes, sessionPatternData = new System.ComponentModel.BindingList<PatternData>() };
            // The SYSTEM entry is written first and the switch node second.
            SerialiseTests.Call("SaveFilesToZip", new Serialise.BaseFileType[] { new Serialise.SystemFileType { AlertText = alert }, node }, true, file, "", null);
            return file;
        }

        // frmMain as frmMain_Load and frmMain_Shown leave it: folders, recent list, definitions and editors.
        internal static frmMain Main()
        {
            var main = new frmMain();
            // Reading Handle creates the window handle without showing the form, which BeginInvoke
            // in FormContext and handle-dependent control calls need.
            IntPtr handle = main.Handle;
            // The form is never shown, so Shown never runs; lines below set by hand the
            // definitions and editors it would have created.
            Call(main, "frmMain_Load", main, EventArgs.Empty);
            Set(main, "patterns", SerialiseTests.Definitions());
            Set(main, "ucPursuit", new ucPursuit());
            Set(main, "ucVantage", new ucVantage());
            Set(main, "ucS21", new ucS21());
            return main;
        }

        // Runs on the program's thread before its Main: message boxes are answered as they show; once frmMain_Shown
        // is over and the program idles, the setting is saved, reloaded and read back, and the program closed.
        private static void SaveAndReloadOnceShown() => Application.Idle += (s, e) =>
        {
            // Copied to an array first because closing a box changes Application.OpenForms while
            // it would be enumerated.
            Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
            // Matched by a type name containing "MessageBox", so whichever form type the runtime
            // uses for message boxes is closed.
            foreach (Form box in forms.Where(f => f.GetType().Name.Contains("MessageBox"))) box.Close();
            frmMain main = forms.OfType<frmMain>().FirstOrDefault(f => f.Visible);
            // Acts only when the visible main form is the sole open form, its definitions are
            // loaded and nothing has been read yet; a tick that just closed a box still counted it
            // in forms, so it returns and the next idle proceeds. The "read" slot keeps later Idle
            // events from repeating the work.
            if (main == null || forms.Length > 1 || Get<patternParse>(main, "patterns") == null || AppDomain.CurrentDomain.GetData("read") != null) return;
            var settings = (ApplicationSettingsBase)typeof(frmMain).Assembly.GetType("RenveLix.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["FindLogicPath"] = AppDomain.CurrentDomain.GetData("path");
            // Save writes the value to the user configuration and Reload discards the in-memory
            // values, so what is read next comes back from the saved file.
            settings.Save();
            settings.Reload();
            // Hands the read value out to the test's domain and marks the work as done.
            AppDomain.CurrentDomain.SetData("read", settings["FindLogicPath"]);
            // Closing the main form ends the program's message loop, so ExecuteAssembly returns to
            // the test.
            main.Close();
        };

        /// <summary>
        /// DoCallBack takes a delegate without parameters, and Installed has a params array, so
        /// this parameterless wrapper is what gets passed.
        /// </summary>
        private static void Installed() => StartupTests.Installed();

        [Fact]
        public void SettingSavedByTheProgramIsReadBackAfterReload()
        {
            // A fresh path each run, so a value left in the settings by an earlier run cannot make
            // the assertion pass.
            string path = Path.Combine(Path.GetTempPath(), "logic-" + Guid.NewGuid().ToString("N"));
            // The program's own domain: RenveLix.exe is its entry assembly, RenveLix.exe.config its configuration.
            AppDomain domain = AppDomain.CreateDomain("RenveLix", null, new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = Bin + "RenveLix.exe.config" });
            domain.SetData("path", path);
            // Runs inside the new domain, so the files and settings it writes are the ones that
            // domain's Settings.Default sees.
            domain.DoCallBack(Installed);
            // DoCallBack and ExecuteAssembly both run on the test's thread, and Application.Idle
            // is per thread, so the handler fires in the message loop the program's Main starts.
            domain.DoCallBack(SaveAndReloadOnceShown);
            domain.ExecuteAssembly(Bin + "RenveLix.exe");
            // GetData returns null if the handler never reached its save, which fails the
            // comparison.
            Assert.Equal(path, domain.GetData("read"));
        }

        [Fact]
        public void RecentFileClickOpensThatProjectAndMovesItToTheTop()
        {
            string first = Project("First.c3dna", "first"), second = Project("Second.c3dna", "second");
            Sta.Run(() =>
            {
                using (frmMain main = Main())
                {
                    var recent = Get<ToolStripMenuItem>(main, "RecentFilesToolStripMenuItem").DropDownItems;
                    // Adds first and then second, so before the click Second.c3dna is on top.
                    Call(main, "UpdateRecentFiles", first);
                    Call(main, "UpdateRecentFiles", second);
                    recent.Cast<ToolStripItem>().Single(i => i.Text == "First.c3dna").PerformClick();

                    // The page view's Tag holds the path of the open project, so it shows which
                    // file the click loaded.
                    Assert.Equal(first, Get<Telerik.WinControls.UI.RadPageView>(main, "tcLightbar").Tag);
                    Assert.Equal("first", Get<Telerik.WinControls.UI.RadPageView>(main, "tcLightbar").Pages.Select(p => p.Tag).OfType<Serialise.SwitchNodeFileType>().Single().notes);
                    // After the click First.c3dna leads and Second.c3dna follows it.
                    Assert.Equal(new[] { "First.c3dna", "Second.c3dna" }, recent.Cast<ToolStripItem>().Take(2).Select(i => i.Text));
                }
            });
        }
    
        // Mono posts every WindowsFormsSynchronizationContext callback to the first thread that made a
        // control; this one posts the download's completion to the main form, as Windows does.
        internal sealed class FormContext : SynchronizationContext
        {
            private readonly Control form;
            public FormContext(Control form) { this.form = form; }
            /// <summary>
            /// BeginInvoke queues the callback on the form's thread, which needs the handle Main()
            /// created; Send is left as the base class has it.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => form.BeginInvoke(d, state);
        }

        /// <summary>
        /// Reads and writes the private static cost table in Utilities; it is process-wide, so the
        /// costs test saves and restores it.
        /// </summary>
        private static CostsFileType Costs
        {
            get => (CostsFileType)typeof(Utilities).GetField("costs", Any).GetValue(null);
            set => typeof(Utilities).GetField("costs", Any).SetValue(null, value);
        }

        // stubs/DataServer/serve.sh on a free port, with the bom.index the program's own indexer writes.
        private static Process StartDataServer(string root, out string url, [CallerFilePath] string file = "")
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // script can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // CallerFilePath fills in this source file's path, so serve.sh is found relative to
            // the test sources wherever the binaries run.
            string serve = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "stubs", "DataServer", "serve.sh"));
            // The script gets the binary folder, the port and the data root.
            Process server = Process.Start(new ProcessStartInfo("bash", $"\"{serve}\" \"{Bin}\" {port} \"{root}\"") { UseShellExecute = false });
            url = $"http://127.0.0.1:{port}/";
            // Polls every 200 ms for up to two minutes, giving up early if the script has exited.
            for (DateTime until = DateTime.Now.AddMinutes(2); !server.HasExited && DateTime.Now < until; Thread.Sleep(200))
            {
                // A connection that opens means the server listens; the client is disposed
                // straight away.
                try { using (new TcpClient("127.0.0.1", port)) return server; }
                catch (SocketException) { }
            }
            throw new Exception("serve.sh did not start");
        }

        [Fact]
        public void DownloadedCostsArePricesAtOnceAndStayInTheLocalFile()
        {
            string root = Path.Combine(Path.GetTempPath(), "renvelix-costs-" + Guid.NewGuid().ToString("N"));
            // The per-user folder ESG/<product>, where the downloaded table is expected as
            // bom.index.
            string local = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ESG", typeof(frmMain).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product);
            if (Directory.Exists(local)) Directory.Delete(local, true);  // a first start
            // The authorisation and cost table are static, so both are kept here and restored in
            // finally for other tests.
            uint auth = frmMain.UserAuth;
            CostsFileType costs = Costs;
            Process server = StartDataServer(root, out string url);
            try
            {
                Sta.Run(() =>
                {
                    using (frmMain main = Main())
                    {
                        // Set on this STA thread so the download's completion is posted to the
                        // form and runs in the DoEvents loop below.
                        SynchronizationContext.SetSynchronizationContext(new FormContext(main));
                        Set(main, "DataServer", url);
                        // Grants one level bit and one region bit for the download.
                        frmMain.UserAuth = frmMain.UA_TRP | frmMain.UA_RAU;
                        Call(main, "DownloadCosts");
                        // Pumps messages every 50 ms, up to 30 seconds, until the cost table is
                        // valid; without DoEvents the posted completion never runs on this thread.
                        for (DateTime until = DateTime.Now.AddSeconds(30); !Costs.IsValid() && DateTime.Now < until; Thread.Sleep(50))
                            Application.DoEvents();
                    }
                });
                Assert.Equal(2.40m, Costs.costs["670-0085-00"]);
                Assert.Equal(4.90m, Costs.costs["670-0558-00"]);
                // Reading bom.index back gives the same table, so the download was written to the
                // local file and not only kept in memory.
                Assert.Equal(Costs.costs, new CostsFileType(Path.Combine(local, "bom.index")).costs);
            }
            finally
            {
                frmMain.UserAuth = auth;
                Costs = costs;
                // The server may have stopped already; it is killed only while running and given
                // up to five seconds to exit before its data folder is removed.
                if (!server.HasExited) server.Kill();
                server.WaitForExit(5000);
                Directory.Delete(root, true);
            }
        }
    
        // Manufacturing › BOM after a refresh: the wire lines (670-…) as "qty part", and the quantity of part 999-0001-00.
        private static string[] Wires(DataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Where(r => $"{r.Cells[2].Value}".StartsWith("670-")).Select(r => $"{r.Cells[1].Value} {r.Cells[2].Value}").ToArray();
        /// <summary>
        /// Returns the quantity cell of the one row for part 999-0001-00, or null if there is none;
        /// more than one such row throws.
        /// </summary>
        private static object Extra(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().SingleOrDefault(r => $"{r.Cells[2].Value}" == "999-0001-00")?.Cells[1].Value;
        /// <summary>
        /// The first line's quantity "+x" is no number and is skipped; the second adds 2 of
        /// 999-0001-00, which Extra then reads as 2.
        /// </summary>
        private static readonly string Adjustments = "+x 323-0066-00" + Environment.NewLine + "+2 999-0001-00 TEST PART";

        // A Pursuit bar End, L, L, L, End: the long lens left of the pivot takes the wires of its mirror on the right;
        // an adjustment whose quantity is no number is left out and the others still count.
        [Fact]
        public void PursuitBomWiresTheLeftLensAsItsMirrorAndSkipsAWordQuantity()
        {
            Sta.Run(() =>
            {
                var editor = new ucPursuit();
                // Takes lenses from the template file's lensConfiguration: index 0 and 4 for the
                // ends, 2 for the long lenses.
                Func<int, lensConfig> lens = i => PrintTests.Template<Serialise.PursuitFileType>("v2pursuit").lensConfiguration[i];
                lensConfig[] bar = { lens(0), lens(2), lens(2), lens(2), lens(4) };
                Set(editor, "currentPursuit", new Serialise.PursuitFileType { lensConfiguration = bar });
                Get<TextBox>(editor, "tbBOMadjust").Text = Adjustments;
                var grid = Get<DataGridView>(editor, "dgvBOM");
                Func<int, string[]> wires = lit =>
                {
                    // Lights only the middle lens at index lit in red and turns the other two off;
                    // wires(3) lights the right long lens, wires(1) the left.
                    for (int i = 1; i < 4; i++) bar[i].heads.ForEach(h => h.colour = i == lit ? ucPursuit.pursuitUpperHeadColours.red : ucPursuit.pursuitUpperHeadColours.off);
                    // A new BOMgenerator for each refresh, writing into the editor's grid.
                    Call(new BOMgenerator(editor), "RefreshPursuitBOM", bar, grid);
                    return Wires(grid);
                };
                // wires(3) runs first and wires(1) second, so the grid is left as the left-lens
                // refresh filled it.
                Assert.Equal(wires(3), wires(1));
                // Read from the grid after the last refresh; 2 from the adjustment shows the
                // word-quantity line did not stop the numbered one.
                Assert.Equal(2m, Extra(grid));
            });
        }

        // A Vantage bar whose controller is its third lens: the last lens on the right is wired by the lens between,
        // whatever lies on the left.
        [Fact]
        public void VantageBomWiresTheRightSideByItsOwnLenses()
        {
            Sta.Run(() =>
            {
                var editor = new ucVantage();
                // Each call copies the template's first lens and sets its type.
                Func<string, vantageLensConfig> lens = type => { var l = PrintTests.Template<Serialise.vantageFileType>("v2vantage").lensConfig[0]; l.sType = type; return l; };
                Get<TextBox>(editor, "tbBOMadjust").Text = Adjustments;
                var grid = Get<DataGridView>(editor, "dgvBOM");
                Func<string, string[]> wires = left =>
                {
                    // Only index 1, on the left, changes between "S" and "L"; the rest of the bar
                    // is the same in both calls.
                    vantageLensConfig[] bar = { lens("L"), lens(left), lens("L"), lens("S"), lens("S") };
                    // The last lens on the right is lit red, so its wiring appears in the BOM.
                    bar[4].heads.ForEach(h => h.colour = Utilities.LightbarColours.red);
                    // The editor's current file is set to this bar before the refresh.
                    Set(editor, "currentVantage", new Serialise.vantageFileType { lensConfig = bar });
                    Call(new BOMgenerator(editor), "RefreshVantageBOM", bar, grid);
                    return Wires(grid);
                };
                // Equal wire lists mean the left lens's type does not change the right side's
                // wiring.
                Assert.Equal(wires("S"), wires("L"));
                Assert.Equal(2m, Extra(grid));
            });
        }

        [Fact]
        public void ProjectAlertShowsAtEachOpening()
        {
            string project = Project("Fleet.c3dna", "node", "Check fuse 7 first");
            var alerts = new System.Collections.Generic.List<string>();
            Sta.Run(() =>
            {
                using (frmMain main = Main())
                {
                    // Each message box is answered as it shows and its title and text kept.
                    var timer = new System.Windows.Forms.Timer { Interval = 20 };
                    // A forms timer runs on the UI thread and keeps ticking inside a message box's
                    // modal loop, so each alert is recorded and closed while the opening waits on
                    // it.
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                        {
                            // The box's title, then its private msgbox_text field, which gives
                            // "Alert: Check fuse 7 first".
                            alerts.Add(box.Text + ": " + Get<string>(box, "msgbox_text"));
                            box.Close();
                        }
                    };
                    timer.Start();
                    Open(main, project);
                    // One opening before the loop and two in it make three openings, each after
                    // saving the tabs.
                    for (int i = 0; i < 2; i++)
                    {
                        main.SaveTabsToProject(false);
                        Open(main, project);
                    }
                    timer.Dispose();
                }
            });
            // Exactly three alerts, one per opening, each with the project's text.
            Assert.Equal(Enumerable.Repeat("Alert: Check fuse 7 first", 3), alerts);
        }
    }
}
