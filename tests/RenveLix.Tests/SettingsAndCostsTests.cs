using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RenveLix.Tests
{
    // What the program keeps between runs (its user settings) and the costs it downloads.
    public class SettingsAndCostsTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);
        private static void Set(object owner, string name, object value) => owner.GetType().GetField(name, Any).SetValue(owner, value);
        private static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Any).Invoke(owner, args);

        private static string Project(string name, params Serialise.BaseFileType[] devices)
        {
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "renvelix-" + Guid.NewGuid().ToString("N"))).FullName, name);
            SerialiseTests.Call("SaveFilesToZip", devices, true, file, "", null);
            return file;
        }

        private static Serialise.SirenFileType Siren(string notes) =>
            new Serialise.SirenFileType { uri = "Siren.v2siren", hcid = 0x240, notes = notes, customTones = "", sessionPatternData = new System.ComponentModel.BindingList<PatternData>() };

        // frmMain as frmMain_Load and frmMain_Shown leave it for opening projects: the common data folder,
        // the editors, the definitions and the recent list.
        private static frmMain Main()
        {
            Utilities.COMMONDATAFOLDER = Utilities.COMMONDATAFOLDER ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "RALROVO") + "/";
            var main = new frmMain();
            IntPtr handle = main.Handle;
            Set(main, "patterns", SerialiseTests.Definitions());
            Set(main, "ucPursuit", new ucPursuit());
            Set(main, "ucVantage", new ucVantage());
            Set(main, "ucS21", new ucS21());
            Set(main, "MRUlist", Activator.CreateInstance(typeof(frmMain).GetField("MRUlist", Any).FieldType, true));
            return main;
        }

        // Runs on the program's thread before its Main: message boxes are answered as they show; once frmMain_Shown
        // is over and the program idles, the setting is saved, reloaded and read back, and the program closed.
        private static void SaveAndReloadOnceShown() => Application.Idle += (s, e) =>
        {
            Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
            foreach (Form box in forms.Where(f => f.GetType().Name.Contains("MessageBox"))) box.Close();
            frmMain main = forms.OfType<frmMain>().FirstOrDefault(f => f.Visible);
            if (main == null || forms.Length > 1 || Get<patternParse>(main, "patterns") == null || AppDomain.CurrentDomain.GetData("read") != null) return;
            var settings = (ApplicationSettingsBase)typeof(frmMain).Assembly.GetType("RenveLix.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["FindLogicPath"] = AppDomain.CurrentDomain.GetData("path");
            settings.Save();
            settings.Reload();
            AppDomain.CurrentDomain.SetData("read", settings["FindLogicPath"]);
            main.Close();
        };

        [Fact]
        public void SettingSavedByTheProgramIsReadBackAfterReload()
        {
            string path = Path.Combine(Path.GetTempPath(), "logic-" + Guid.NewGuid().ToString("N"));
            // The program's own domain: RenveLix.exe is its entry assembly, RenveLix.exe.config its configuration.
            AppDomain domain = AppDomain.CreateDomain("RenveLix", null, new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = Bin + "RenveLix.exe.config" });
            domain.SetData("path", path);
            domain.DoCallBack(SaveAndReloadOnceShown);
            domain.ExecuteAssembly(Bin + "RenveLix.exe");
            Assert.Equal(path, domain.GetData("read"));
        }

        [Fact]
        public void RecentFileClickOpensThatProjectAndMovesItToTheTop()
        {
            string first = Project("First.c3dna", Siren("first")), second = Project("Second.c3dna", Siren("second"));
            Sta.Run(() =>
            {
                using (frmMain main = Main())
                {
                    var recent = Get<ToolStripMenuItem>(main, "RecentFilesToolStripMenuItem").DropDownItems;
                    Call(main, "UpdateRecentFiles", first);
                    Call(main, "UpdateRecentFiles", second);
                    recent.Cast<ToolStripItem>().Single(i => i.Text == "First.c3dna").PerformClick();

                    Assert.Equal(first, Get<Telerik.WinControls.UI.RadPageView>(main, "tcLightbar").Tag);
                    Assert.Equal("first", Get<Telerik.WinControls.UI.RadPageView>(main, "tcLightbar").Pages.Select(p => p.Tag).OfType<Serialise.SirenFileType>().Single().notes);
                    Assert.Equal(new[] { "First.c3dna", "Second.c3dna" }, recent.Cast<ToolStripItem>().Take(2).Select(i => i.Text));
                }
            });
        }
    }
}
