/*
 * These tests drive the Logic Editor tab of a switch node on a frmMain that is shown but whose
 * Shown handler is detached. The pattern definitions are built without their constructor and hold
 * only empty lists. While each test runs, AnswerMessages closes every message box with OK and
 * records its text, so a test can require no message, or exactly one. The first test types a
 * script, saves it, packs it into a project, reads it back and compiles it. The second runs the
 * push worker's DoWork and RunWorkerCompleted handlers synchronously and checks where the editor
 * is left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Telerik.WinControls.UI;
using Xunit;
using static RenveLix.Serialise;

namespace RenveLix.Tests
{
    // The Logic Editor tab of a switch node, opened as selecting the tab opens it (UA_LOG set for the
    // test), its toolbar's Compile, and a push that finds invalid logic.
    public class LogicEditorTests
    {
        private const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Defines the name HORN as an address and uses it in a function, so compiling has a name
        /// to resolve.
        /// </summary>
        private const string Script = "#define HORN 23x:0:1\r\n#function \"Horn\"\r\n{\r\nif HORN != 0\r\nthen v:horn := 1\r\n}";

        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);
        private static void Set(object owner, string name, object value) => owner.GetType().GetField(name, Any).SetValue(owner, value);
        private static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Any).Invoke(owner, args);
        private static string Words(string text) => string.Join(" ", text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));

        // The message boxes shown while the timer runs, each closed with OK.
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Every 20 ms, each visible form whose type name contains "MessageBox" is recorded and
        /// closed. The record is the texts of its controls, plus its msgbox_text field where that
        /// field exists; a missing field adds nothing after the space. ToArray takes a snapshot,
        /// because closing a box changes OpenForms. The caller disposes the returned timer to stop
        /// it.
        /// </summary>
        private Timer AnswerMessages()
        {
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToArray())
                {
                    messages.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)) + " " + box.GetType().GetField("msgbox_text", Any)?.GetValue(box));
                    box.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            return timer;
        }

        // frmMain shown, past its Load; of what its Shown sets up (start-up checks, definitions from the
        // common data folder) only the parts the pages need, the definitions holding no library patterns.
        private static frmMain Main()
        {
            var patterns = (patternParse)FormatterServices.GetUninitializedObject(typeof(patternParse));
            // Only the members the pages touch are filled in; all others stay null.
            Set(patterns, "<Addresses>k__BackingField", new List<AutocompleteAddress>());
            Set(patterns, "<DefaultFunctions>k__BackingField", new BindingList<PatternFunction>());
            Set(patterns, "toneDefinitions", Activator.CreateInstance(typeof(patternParse).GetField("toneDefinitions", Any).FieldType));
            Set(patterns, "referencePatterns", new List<PatternData>());
            Set(patterns, "renameList", new Dictionary<string, string>());
            var main = new frmMain();
            // Delegate equality compares target and method, so this removes the form's own Shown
            // handler, and Show then runs Load but not the start-up work.
            main.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "frmMain_Shown");
            main.Show();
            Set(main, "patterns", patterns);
            Set(main, "ucPursuit", new ucPursuit());
            Set(main, "ucVantage", new ucVantage());
            Set(main, "ucS21", new ucS21());
            return main;
        }

        // Opens the node as the project's only page (OpenCurrentTabFile), selects its Logic Editor tab and
        // returns the script box.
        private static FastColoredTextBox OpenLogicTab(frmMain main, SwitchNodeFileType node)
        {
            var editor = Get<uc_frmMain_SwitchNode>(main, "ucSwitchNode");
            // A node without a pin table gets the editor's default one, as opening a device would
            // give it.
            if (node.PinConfiguration == null) node.PinConfiguration = (BindingList<PinConfig>)Call(editor, "GetDefaultPinConfig");
            var tabs = Get<RadPageView>(main, "tcLightbar");
            // The node becomes the project's only page; adding that page opens it in the
            // switch-node editor.
            tabs.Pages.Clear();
            tabs.Pages.Add(new RadPageViewPage { Text = node.getTabTitle(), Tag = node });
            Get<RadPageView>(editor, "rpvConfig").SelectedPage = Get<RadPageViewPage>(editor, "rpvpLogicEditor");
            // The Logic Editor page shows a script box shared by all nodes, held on frmMain.
            return Get<FastColoredTextBox>(Get<Uc_frmMain_logic_editor>(main, "SharedLogicEditor"), "fctbFunctions");
        }

        [Fact]
        public void ScriptTypedInTheLogicTabIsSavedReadBackAndCompiled()
        {
            var node = new SwitchNodeFileType { uri = "Node.v2switch", hcid = 0x230, sessionPatternData = new BindingList<PatternData>() };
            string reopened = null, compiled = null;
            uint before = frmMain.UserAuth;
            Sta.Run(() =>
            {
                // Without this level the Logic Editor stays read-only.
                frmMain.UserAuth = frmMain.UA_LOG;
                using (frmMain main = Main())
                using (AnswerMessages())
                {
                    OpenLogicTab(main, node).Text = Script;
                    // Copies the script box into the node's functionString.
                    Call(main, "SaveCurrentTabFile");

                    byte[] project = (byte[])typeof(Utilities).GetMethod("SaveFilesToZip", Any).Invoke(null, new object[] { new BaseFileType[] { node }, true, "Fleet.c3dna", "", Get<patternParse>(main, "patterns") });
                    // The node is read back through the same path that opening a project file
                    // uses.
                    var loaded = SerialiseTests.OpenProject(project, Get<patternParse>(main, "patterns")).OfType<SwitchNodeFileType>().Single();

                    FastColoredTextBox box = OpenLogicTab(main, loaded);
                    reopened = box.Text;
                    // The toolbar's Compile button rewrites the script box in place with names
                    // resolved.
                    Get<ToolStripButton>(main, "tsbResolve").PerformClick();
                    compiled = box.Text;
                }
            });
            frmMain.UserAuth = before;

            // Any message box during saving, reopening or compiling fails the test.
            Assert.Empty(messages);
            Assert.Equal(Words(Script), Words(reopened));
            // HORN keeps its name and gains two bracketed addresses: its defined 23x:0:1 and
            // 230:0:1, which carries the node's hcid 0x230.
            Assert.Contains("if HORN[23x:0:1][230:0:1] != 0", Words(compiled));
            Assert.Contains("then v:horn[50] := 1", Words(compiled));
        }

        [Fact]
        public void PushWithInvalidLogicNamesTheLineAndOpensItInTheLogicTab()
        {
            // The appended line uses SIREN, which no #define gives, making it the seventh line of
            // the script.
            var node = new SwitchNodeFileType { uri = "Node.v2switch", hcid = 0x230, ProjectName = "Fleet.c3dna", sessionPatternData = new BindingList<PatternData>(), functionString = Script + "\r\nif SIREN != 0" };
            string logicPage = null, compiled = null;
            int caretLine = -1;
            uint before = frmMain.UserAuth;
            Sta.Run(() =>
            {
                frmMain.UserAuth = frmMain.UA_LOG;
                using (frmMain main = Main())
                using (AnswerMessages())
                {
                    OpenLogicTab(main, node);
                    var editor = Get<uc_frmMain_SwitchNode>(main, "ucSwitchNode");
                    var view = Get<RadPageView>(editor, "rpvConfig");
                    // The first page is selected so the test can see the push switch to the Logic
                    // Editor page.
                    view.SelectedPage = view.Pages[0];

                    // What Push hands its worker (BeginUploadDataWork), run here on the UI thread.
                    var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    Set(main, "bwProgress", worker);
                    var page = Get<RadPageView>(main, "tcLightbar").SelectedPage;
                    // The arguments Push passes its worker are the pages to push, the flags and
                    // the global defines; their order must match what BwProgress_DoWork unpacks.
                    var work = new DoWorkEventArgs(new object[] { new List<RadPageViewPage> { page }, true, Call(main, "GetGlobalDefines", true, Get<patternParse>(main, "patterns").Addresses), false, false });
                    Call(main, "BwProgress_DoWork", worker, work);
                    // The result is handed on with no error and no cancellation, as a worker
                    // finishing normally reports it.
                    Call(main, "BwProgress_RunWorkerCompleted", worker, new RunWorkerCompletedEventArgs(work.Result, null, false));

                    logicPage = view.SelectedPage.Text;
                    var box = Get<FastColoredTextBox>(Get<Uc_frmMain_logic_editor>(main, "SharedLogicEditor"), "fctbFunctions");
                    compiled = box.Text;
                    caretLine = compiled.Substring(0, box.SelectionStart).Split('\n').Length - 1;
                }
            });
            frmMain.UserAuth = before;

            // The node's own #define is no duplicate of the project's defines; line 7 holds the unknown name.
            Assert.Contains("230 Node contains invalid logic on line 7.", Assert.Single(messages));
            Assert.Equal("Logic Editor", logicPage);
            // The unresolved name is marked [?] on the line where the caret was left.
            Assert.Equal("if SIREN[?] != 0", Words(compiled.Split('\n')[caretLine]));
        }
    }
}
