/*
 * These tests drive frmMain's modal dialogs on the thread Sta.Run provides. Each test builds only
 * as much of frmMain, or of the dialog itself, as the path needs, using reflection to reach
 * private fields and methods. It arms Answer before the call that shows the dialog, because
 * ShowDialog blocks until the dialog closes. Check then rethrows any failure raised inside the
 * answer. The static frmMain.UserAuth is saved before a test and put back after Sta.Run returns,
 * so one test's level does not reach the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;
using static RenveLix.Serialise;

namespace RenveLix.Tests
{
    // The dialogs as frmMain and its pattern table open them: each test answers the modal dialog the
    // program's own code shows, then checks what that code did with the answer.
    public class DialogTests
    {
        /// <summary>
        /// Covers static and instance members, public and non-public, so private fields and
        /// compiler-made auto-property backing fields are found by name; private members declared
        /// on a base class are still not found through the derived type.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// GetField returns null for a name that does not exist, so a renamed field in the program
        /// fails here at run time with a NullReferenceException, not at compile time.
        /// </summary>
        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);
        private static void Set(object owner, string name, object value) => owner.GetType().GetField(name, Any).SetValue(owner, value);
        /// <summary>
        /// Call fails with AmbiguousMatchException when the method is overloaded, and an exception
        /// thrown inside the method reaches the test wrapped in a TargetInvocationException.
        /// </summary>
        private static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Any).Invoke(owner, args);

        /// <summary>
        /// Depth-first: each child comes before its own children, and the parent itself is not in
        /// the result.
        /// </summary>
        private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        // Answers the dialog of the given class once it is showing; a failure closes it and is thrown by Check.
        private Exception answerError;
        /// <summary>
        /// A WinForms timer still ticks while a modal dialog runs its message loop, so this polls
        /// every 20 ms on the UI thread, answers the first visible form of that class name once,
        /// and then disposes itself; closing the form on failure lets the blocked ShowDialog
        /// return.
        /// </summary>
        private void Answer(string dialog, Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == dialog && f.Visible);
                if (form == null) return;
                timer.Dispose();
                try { answer(form); }
                catch (Exception ex) { answerError = ex; form.Close(); }
            };
            timer.Start();
        }
        private void Check()
        {
            // Called after the call that showed the dialog has returned; the original exception is
            // kept as the inner exception.
            if (answerError != null) throw new Exception(answerError.Message, answerError);
        }

        // The pattern definitions frmMain reads from hcdefs at start-up, holding one default function and no tones.
        private static patternParse Definitions(PatternFunction defaultFunction)
        {
            // Skipping the constructor means nothing is read from disk; every field not set below
            // stays null.
            var patterns = (patternParse)FormatterServices.GetUninitializedObject(typeof(patternParse));
            // The field name is the one the C# compiler gives the backing field of the
            // DefaultFunctions auto-property.
            Set(patterns, "<DefaultFunctions>k__BackingField", new BindingList<PatternFunction> { defaultFunction });
            // Creates an empty value of whatever type the field is declared with, through that
            // type's parameterless constructor.
            Set(patterns, "toneDefinitions", Activator.CreateInstance(typeof(patternParse).GetField("toneDefinitions", Any).FieldType));
            return patterns;
        }

        // frmMain with a device page whose pattern table is set up the way a device editor sets it up.
        private static frmMain MainWithPatternTable(BaseFileType file, PatternFunction defaultFunction)
        {
            var main = new frmMain();
            Set(main, "patterns", Definitions(defaultFunction));
            Set(main, "currentFile", file);
            // A page view holding an "Output Patterns" and a "Logic Editor" page, which
            // InitialisePattern is given below.
            var view = new RadPageView { Dock = DockStyle.Fill };
            var page = new RadPageViewPage { Text = "Output Patterns" };
            var logic = new RadPageViewPage { Text = "Logic Editor" };
            view.Controls.Add(page);
            view.Controls.Add(logic);
            main.Controls.Add(view);
            // Reading Handle creates the window handle without showing the form.
            IntPtr handle = main.Handle;
            var table = Get<uc_PatternTable>(main, "ucPatternTable");
            // InitialisePattern is generic and is invoked with RadPageViewPage; the positional
            // arguments must match its parameter list, otherwise Invoke throws at run time.
            typeof(uc_PatternTable).GetMethod("InitialisePattern", Any).MakeGenericMethod(typeof(RadPageViewPage))
                .Invoke(table, new object[] { file.hcid, page, logic, null, 9f, null });
            return main;
        }

        [Fact]
        public void FunctionChosenInSelectorLandsInPatternRow()
        {
            var row = new PatternData { PatternTitle = "Flash" };
            var file = new SwitchNodeFileType { hcid = 0x230, functionString = "", sessionPatternData = new BindingList<PatternData> { row } };
            // UserAuth is static, so the level set inside is put back after the test.
            uint before = frmMain.UserAuth;
            Sta.Run(() =>
            {
                // Without a level the pattern table is read-only (Utilities.CustomerModeReadOnly).
                frmMain.UserAuth = frmMain.UA_ADV;
                using (frmMain main = MainWithPatternTable(file, new PatternFunction("Left Alley", "if TRUE\r\nthen O:1 := 1", new List<short>())))
                {
                    var list = Get<TextSizableRadListView>(Get<uc_PatternTable>(main, "ucPatternTable"), "rlvPatternData");
                    // With a row selected and the FunctionString column current, BeginEdit opens
                    // frmFunctionSelector.
                    list.SelectedIndex = 0;
                    list.CurrentColumn = list.Columns["FunctionString"];
                    Answer("frmFunctionSelector", f =>
                    {
                        // "Left Alley" is the only default function, so the search leaves it to be
                        // chosen.
                        Get<TextBox>(f, "tbSearch").Text = "alley";
                        Get<Button>(f, "btnOK").PerformClick();
                    });
                    // Blocks while the selector is modal; the armed answer runs during this call.
                    list.BeginEdit();
                    Check();
                }
            });
            frmMain.UserAuth = before;

            // The row takes the function's title and ID 1, and the body is copied into the file
            // under the name "Left Alley.001", which is the title plus a three-digit ID. The
            // braces are joined with Environment.NewLine, while the body keeps its own \r\n.
            Assert.Equal("Left Alley", row.FunctionString);
            Assert.Equal(1, row.FunctionID);
            string nl = Environment.NewLine;
            Assert.Contains("#function \"Left Alley.001\"" + nl + "{" + nl + "if TRUE\r\nthen O:1 := 1" + nl + "}", file.functionString);
        }

        [Fact]
        public void ParameterChangedInEditorIsInTheUpdatedFunction()
        {
            // The row already refers to ID 2, whose function "Alley.002" sits in the file with one
            // parameter, Rate, at 5.
            var row = new PatternData { PatternTitle = "Flash", FunctionString = "Alley", FunctionID = 2 };
            var file = new SwitchNodeFileType
            {
                hcid = 0x230,
                sessionPatternData = new BindingList<PatternData> { row },
                functionString = "#function \"Alley.002\"\r\n{\r\n    #parameter C:1(\"Rate\", 5, 0) // flashes a second\r\nif TRUE\r\nthen O:1 := C:1\r\n}\r\n\r\n"
            };
            Sta.Run(() =>
            {
                using (frmMain main = MainWithPatternTable(file, new PatternFunction("Left Alley", "", new List<short>())))
                {
                    var table = Get<uc_PatternTable>(main, "ucPatternTable");
                    Get<TextSizableRadListView>(table, "rlvPatternData").SelectedIndex = 0;
                    Answer("frmFunctionParamEditor", f =>
                    {
                        // Single requires the parameter editor to show exactly one text box, the
                        // one for Rate.
                        TextBox rate = All(f).OfType<TextBox>().Single();
                        Assert.Equal("5", rate.Text);
                        rate.Text = "8";
                        f.AcceptButton.PerformClick();
                    });
                    // The context-menu item opens frmFunctionParamEditor for the selected row.
                    Get<ToolStripMenuItem>(table, "cmiEditFunctionParameters").PerformClick();
                    Check();
                }
            });

            // The new value replaces the old one in place and keeps the trailing comment.
            Assert.Contains("#parameter C:1(\"Rate\", 8, 0) // flashes a second", file.functionString);
            Assert.DoesNotContain("\"Rate\", 5", file.functionString);
            // Splitting on the function header and skipping the first piece leaves one piece per
            // occurrence, so Single proves the function was updated, not added a second time.
            Assert.Single(file.functionString.Split(new[] { "#function \"Alley.002\"" }, StringSplitOptions.None).Skip(1));
        }

        // The pin page of a device editor, set up on frmMain as the editor sets it up, with one pin that offers input and output.
        private static PinConfig Pin() => new PinConfig("I:5", "O:5", "", "5", "Out 5", M2PinModes.Null, M2PinModes.Null, PinModes.InputH | PinModes.OutputH, PinModes.InputH, 0, 0, 0, 0, 0, 0, 0, 0, 0);
        /// <summary>
        /// Returns the node's uc_PinConfig after initialising it with a one-pin table. patternData
        /// was left null by GetUninitializedObject, so it is set to an empty list before
        /// InitialiseConfig runs.
        /// </summary>
        private static uc_PinConfig PinPage(frmMain main)
        {
            RadPageViewPage page = new RadPageViewPage(), logic = new RadPageViewPage();
            main.Controls.Add(new RadPageView { Controls = { page, logic } });
            Set(Get<patternParse>(main, "patterns"), "<patternData>k__BackingField", new List<PatternData>());
            var pins = Get<uc_PinConfig>(main, "ucPinConfig");
            var menu = new ContextMenuStrip();
            pins.InitialiseConfig(ref page, new BindingList<PinConfig> { Pin() }, ref menu, 9f, ref logic);
            return pins;
        }

        [Fact]
        public void DeviceWithoutPinTableTakesTheDefaultOne()
        {
            // PinConfiguration is left null, the case in which the pin page offers the default
            // table.
            var file = new SwitchNodeFileType { hcid = 0x230, functionString = "", sessionPatternData = new BindingList<PatternData>() };
            Sta.Run(() =>
            {
                using (frmMain main = MainWithPatternTable(file, new PatternFunction("Left Alley", "", new List<short>())))
                {
                    // Asked whether to replace the old table, the user answers Yes.
                    Answer("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
                    // The armed answer accepts the question that InitialiseConfig raises.
                    PinPage(main);
                    Check();
                }
            });

            // Assert.Single also returns the one pin, so its user name can be checked: the file
            // took the table passed to InitialiseConfig.
            Assert.Equal("Out 5", Assert.Single(file.PinConfiguration).UserName);
        }

        [Fact]
        public void PinParameterChangedAfterModeChangeIsInTheFunction()
        {
            var pin = Pin();
            // Ties the pin to the function "Alley.002", whose parameter O:1 (Light) refers to an
            // output.
            pin.FunctionTitle = "Alley.002";
            var file = new SwitchNodeFileType
            {
                hcid = 0x230,
                PinConfiguration = new BindingList<PinConfig> { pin },
                sessionPatternData = new BindingList<PatternData>(),
                functionString = "#function \"Alley.002\"\r\n{\r\n    #parameter O:1(\"Light\", 3)\r\n    #parameter C:1(\"Rate\", 5, 0)\r\nif TRUE\r\nthen O:1 := C:1\r\n}\r\n\r\n"
            };
            Sta.Run(() =>
            {
                using (frmMain main = MainWithPatternTable(file, new PatternFunction("Left Alley", "", new List<short>())))
                {
                    uc_PinConfig pins = PinPage(main);
                    // The pin's mode is changed from input to output in its grid cell, then its Rate edited.
                    var list = Get<TextSizableRadListView>(pins, "rlvPinConfig");
                    list.CurrentColumn = list.Columns["ModeText"];
                    // The grid handler is called directly with the new value OutputH and the old
                    // value InputH, as an edit of that cell raises it.
                    Call(pins, "RlvPinConfig_ItemValueChanging", list, new ListViewItemValueChangingEventArgs(list.Items[0], "OutputH", "InputH"));
                    Answer("frmFunctionParamEditor", f =>
                    {
                        // The last text box of the parameter editor is taken to be Rate.
                        All(f).OfType<TextBox>().Last().Text = "8";
                        f.AcceptButton.PerformClick();
                    });
                    Call(pins, "EditFunctionParameters", pin);
                    Check();
                }
            });

            // Once the pin is an output, its output name O:5 is inserted into the Light parameter
            // ahead of the default 3, while Rate carries the edited 8.
            Assert.Contains("#parameter O:1(\"Light\", O:5, 3)", file.functionString);
            Assert.Contains("#parameter C:1(\"Rate\", 8, 0)", file.functionString);
        }

        [Fact]
        public void VantageSignKeepsItsInvert()
        {
            bool invert = false;
            Sta.Run(() =>
            {
                // As ucVantage opens it: invert is not passed, as Vantage signs always carry it.
                using (var f = new frmSignLight { SignText = "POLICE", isVantage = true })
                {
                    // This dialog is the one under test and is shown by the test itself, so Answer
                    // is armed before ShowDialog blocks.
                    Answer("frmSignLight", dialog => Get<Button>(dialog, "OK_Button").PerformClick());
                    f.ShowDialog();
                    Check();
                    invert = f.bInvert;
                }
            });

            Assert.True(invert);
        }

        [Fact]
        public void PasswordDialogRefusesEveryPassword()
        {
            bool refused = false, stillOpen = false;
            DialogResult result = DialogResult.None;
            Sta.Run(() =>
            {
                // As Ctrl+Shift+P opens it when no level is held: only DialogResult.OK grants a level.
                using (var f = (Form)Activator.CreateInstance(typeof(frmMain).Assembly.GetType("RenveLix.frmPassword")))
                {
                    Answer("frmPassword", dialog =>
                    {
                        Get<TextBox>(dialog, "txtPassword").Text = "engineering";
                        Get<Button>(dialog, "btnOK").PerformClick();
                        // Read right after OK: a refused password shows lblIncorrect and empties
                        // the box, and the dialog stays open.
                        refused = Get<Label>(dialog, "lblIncorrect").Visible && Get<TextBox>(dialog, "txtPassword").Text == "";
                        stillOpen = dialog.Visible;
                        // Only Cancel ends the dialog here, so ShowDialog is expected to return
                        // Cancel.
                        dialog.CancelButton.PerformClick();
                    });
                    result = f.ShowDialog();
                    Check();
                }
            });

            Assert.True(refused);
            Assert.True(stillOpen);
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void CancellingSaveDialogKeepsTheProjectOpen()
        {
            string message = null;
            Sta.Run(() =>
            {
                using (var main = new frmMain())
                {
                    IntPtr handle = main.Handle;
                    var tabs = Get<RadPageView>(main, "tcLightbar");
                    // One open siren page; tabs.Tag holds the project's file name.
                    tabs.Pages.Add(new RadPageViewPage { Text = "Siren", Tag = new SirenFileType { uri = "Siren.v2siren" } });
                    tabs.Tag = "Fleet.c3dna";
                    // A changed project makes closing ask whether to save first.
                    Set(main, "ProjectChanged", true);
                    Answer("frmSaveDialog", f =>
                    {
                        message = Get<Label>(f, "lblMessage").Text;
                        f.CancelButton.PerformClick();
                    });
                    // The menu handler is invoked directly, with a null sender.
                    Call(main, "CloseProjectToolStripMenuItem_Click", null, EventArgs.Empty);
                    Check();

                    // After cancelling, the page, the project name and the changed flag are all
                    // unchanged.
                    Assert.Equal(1, tabs.Pages.Count);
                    Assert.Equal("Fleet.c3dna", tabs.Tag);
                    Assert.True(Get<bool>(main, "ProjectChanged"));
                }
            });

            // The message names the project without its ".c3dna" extension.
            Assert.Equal("Do you want to save the changes to Fleet?", message);
        }

        // The pattern editor's Preview restarts the bar's animation; asked again while the first start runs, it is ignored.
        [Fact]
        public void PreviewAskedAgainWhileTheAnimationStartsIsIgnored()
        {
            Sta.Run(() =>
            {
                using (var bar = new ucPursuit())
                {
                    // The bar is the only argument given; the other two are null.
                    var animation = new Animation(null, bar, null);
                    animation.RestartAnimation();
                    // Record.Exception returns null when the call throws nothing.
                    Assert.Null(Record.Exception(() => animation.RestartAnimation()));
                }
            });
        }

        // Opens the siren on its own page the way selecting its tab does (OpenCurrentTabFile) and returns
        // the script box of the tone editor shown there.
        private static Control OpenPage(frmMain main, BaseFileType device)
        {
            var tabs = Get<RadPageView>(main, "tcLightbar");
            var page = new RadPageViewPage { Text = device.getTabTitle(), Tag = device };
            tabs.Pages.Add(page);
            // OpenCurrentTabFile works on the selected page, so the page is selected first.
            tabs.SelectedPage = page;
            Call(main, "OpenCurrentTabFile");
            var editor = Get<uc_Siren>(main, "ucSiren");
            // The siren editor must have been moved onto the newly opened page.
            Assert.Same(page, editor.Parent);
            return Get<Control>(Get<uc_frmMain_Siren_ToneEditor>(editor, "ucToneEditor"), "fctbTones");
        }

        /// <summary>
        /// Collapses every run of spaces, tabs and line breaks into one space, so "a\r\n    b"
        /// becomes "a b" and comparisons ignore how saving re-indents or re-breaks the script.
        /// </summary>
        private static string Words(string text) => string.Join(" ", text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));

        [Fact]
        public void SirenTonesEditedOnThePageAreSavedInTheProjectAndReadBack()
        {
            const string tones = "#tone \"Yelp\"\r\n{\r\n0x10, 0x20\r\n}";
            var siren = new SirenFileType { uri = "Siren.v2siren", hcid = 0x240, customTones = "", sessionPatternData = new BindingList<PatternData>() };
            SirenFileType loaded = null;
            string reopened = null;
            Sta.Run(() =>
            {
                using (var main = new frmMain())
                {
                    // What frmMain_Shown sets up before any page opens.
                    IntPtr handle = main.Handle;
                    Set(main, "patterns", Definitions(new PatternFunction("Left Alley", "", new List<short>())));
                    Set(main, "ucPursuit", new ucPursuit());
                    Set(main, "ucVantage", new ucVantage());
                    Set(main, "ucS21", new ucS21());

                    OpenPage(main, siren).Text = tones;
                    // Copies the page's script box into the siren's customTones.
                    Call(main, "SaveCurrentTabFile");

                    // Packs the siren into project bytes the way a save does, with the same
                    // pattern definitions.
                    byte[] project = (byte[])typeof(Utilities).GetMethod("SaveFilesToZip", Any).Invoke(null, new object[] { new BaseFileType[] { siren }, true, "Fleet.c3dna", "", Get<patternParse>(main, "patterns") });
                    // The chosen GetFilesFromZip overload reads from a path, so the bytes go
                    // through a temporary file.
                    string file = System.IO.Path.GetTempFileName();
                    try
                    {
                        System.IO.File.WriteAllBytes(file, project);
                        // The overload is picked by its three parameters with a string first,
                        // because GetMethod by name alone would be ambiguous.
                        object unpacked = typeof(Utilities).GetMethods(Any).Single(m => m.Name == "GetFilesFromZip" && m.GetParameters().Length == 3 && m.GetParameters()[0].ParameterType == typeof(string))
                            .Invoke(null, new object[] { file, Get<patternParse>(main, "patterns"), true });
                        // The siren read back from the project is a separate object from the one
                        // that was saved.
                        loaded = Get<List<BaseFileType>>(unpacked, "Devices").OfType<SirenFileType>().Single();
                    }
                    finally { System.IO.File.Delete(file); }

                    reopened = OpenPage(main, loaded).Text;
                }
            });

            // The script must survive three steps: page to file, file through the zip, and zip
            // back onto a page.
            Assert.Equal(Words(tones), Words(siren.customTones));
            Assert.Equal(Words(tones), Words(loaded.customTones));
            Assert.Equal(Words(tones), Words(reopened));
        }
    }
}
