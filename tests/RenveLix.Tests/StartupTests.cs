/*
 * Checks the program's real start: a new frmMain run by Application.Run on its own STA thread,
 * with assertions made inside its Shown handler, and checks that the authorisation constants are
 * distinct single bits in the low half. Installed prepares what a returning user's machine would
 * hold, and SettingsAndCostsTests calls it inside a separate application domain before running the
 * executable. Failures inside Shown are caught and kept, then rethrown after the thread ends so
 * they surface in the test instead of on the form's thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using Xunit;

namespace RenveLix.Tests
{
    // The start as Main runs it: frmMain is created, loads, and reaches Shown.
    public class StartupTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Adds Static so fields such as AllDevices can be read with a null owner.
        /// </summary>
        private static T Get<T>(frmMain main, string name) => (T)typeof(frmMain).GetField(name, Any | BindingFlags.Static).GetValue(main);
        private static ApplicationSettingsBase Settings => (ApplicationSettingsBase)typeof(frmMain).Assembly.GetType("RenveLix.Properties.Settings").GetProperty("Default").GetValue(null);

        // An installed copy as a returning user starts it: the pattern definitions (and the given files) in the
        // common data folder where frmMain_Load puts it, the data server they came from (as frmMain_Load reads
        // it from the configuration) and the release notes already shown.
        internal static void Installed(params string[] files)
        {
            // The common data folder under RALROVO and the product name; CreateDirectory does
            // nothing when it already exists.
            string common = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "RALROVO", typeof(frmMain).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product);
            Directory.CreateDirectory(common);
            // hcdefs.c3dna is always copied, before any given files; existing copies are
            // overwritten.
            foreach (string file in files.Prepend("hcdefs.c3dna"))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", file), Path.Combine(common, file), true);
            // Falls back to Utilities.RemoteDataServer when the configuration has no DataServer
            // key.
            Settings["LastUsedServer"] = ConfigurationManager.AppSettings["DataServer"] ?? Utilities.RemoteDataServer;
            Settings["ReleaseNotesShown"] = Assembly.GetAssembly(typeof(frmMain)).GetName().Version.ToString();
        }

        [Fact]
        public void MainReachesShownWithEditorsCatalogueAndFolders()
        {
            Installed();
            Settings["UserAuthSetting"] = 0x12345678u; // not written by the program: grants nothing

            Exception error = null;
            bool shown = false;
            var thread = new Thread(() =>
            {
                var main = new frmMain();
                main.Shown += (s, e) =>
                {
                    try
                    {
                        shown = true;
                        Assert.True(Directory.Exists(Utilities.COMMONDATAFOLDER) && Directory.Exists(Utilities.DEFAULTSAVEFOLDER) && Directory.Exists(Utilities.COMMONTEMP));
                        var all = Get<Serialise.DeviceConfigArray.Device[]>(null, "AllDevices");
                        var keypads = Get<Serialise.DeviceConfigArray.Device[]>(null, "Keypads");
                        Assert.Contains(all, d => d.Name == "Pursuit");
                        Assert.NotEmpty(keypads);
                        // Every keypad must also be among all devices.
                        Assert.All(keypads, k => Assert.Contains(k, all));
                        Assert.NotEmpty(Get<patternParse>(main, "patterns").patternData);
                        Assert.NotNull(Get<ucPursuit>(main, "ucPursuit"));
                        Assert.NotNull(Get<ucVantage>(main, "ucVantage"));
                        Assert.NotNull(Get<ucS21>(main, "ucS21"));
                        Assert.NotNull(Get<object>(main, "ucUSB"));
                        // The planted setting must leave every level bit under UA_AUTH_MASK clear.
                        Assert.Equal(0u, frmMain.UserAuth & frmMain.UA_AUTH_MASK);
                        // No project open: nothing to save or push, and no messages to export.
                        Assert.False(Get<ToolStripButton>(main, "tsbSave").Enabled);
                        Assert.False(Get<ToolStripButton>(main, "tsbPush").Enabled);
                        Assert.False(Get<ToolStripMenuItem>(main, "tsmToolsMessages").Enabled);
                    }
                    catch (Exception ex) { error = ex; }
                    // Closing after the checks ends Application.Run, so the thread finishes and
                    // Join returns.
                    main.Close();
                };
                Application.Run(main);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A form that never closes fails here after two minutes instead of hanging the run.
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "frmMain did not close");
            // Guards against the form closing without Shown ever running, which would leave error
            // null.
            Assert.True(shown);
            if (error != null) throw new Exception(error.Message, error);
        }

        [Fact]
        public void EachLevelAndRegionHasItsOwnBitInTheLowHalf()
        {
            uint[] levels = { frmMain.UA_ENG, frmMain.UA_TRP, frmMain.UA_LIB, frmMain.UA_SAL, frmMain.UA_MFG, frmMain.UA_LOG, frmMain.UA_ADV };
            uint[] regions = { frmMain.UA_RAU, frmMain.UA_REU };
            var all = levels.Concat(regions).ToArray();
            // A non-zero b with b & (b - 1) == 0 has exactly one bit set, for example 0x40 & 0x3F
            // = 0; b <= 0xFFFF keeps it in the low 16 bits.
            Assert.All(all, b => Assert.True(b != 0 && (b & (b - 1)) == 0 && b <= 0xFFFF));
            Assert.Equal(all.Length, all.Distinct().Count());
            // UA_AUTH_MASK must be exactly the level bits together, with no region bit in it.
            Assert.Equal(levels.Aggregate((a, b) => a | b), frmMain.UA_AUTH_MASK);
            Assert.Equal(frmMain.UA_RAU | frmMain.UA_REU, frmMain.UA_REGION_MASK);
        }
    }
}
