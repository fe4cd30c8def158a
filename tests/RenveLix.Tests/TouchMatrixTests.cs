using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RenveLix.Tests
{
    // The Touch message page (ucTouchMatrix) as the program opens it: toolbar Add › Touch, a message typed
    // in its editor, the project saved and opened again.
    public class TouchMatrixTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);
        private static void Call(object owner, string name, params object[] args) =>
            owner.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(owner, args);

        private static string[] Messages(ucTouchMatrix page) =>
            Get<DataGridView>(page, "dgvMessages").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)).ToArray();

        [Fact]
        public void TouchAddedFromTheToolbarKeepsItsMessagesThroughSaveAndOpen()
        {
            // The installed data frmMain_Shown and Add read: pattern definitions and the new Touch template.
            StartupTests.Installed("settingsv2touch.c3dna");
            string project = Path.Combine(Path.GetTempPath(), "renvelix-touch-" + Guid.NewGuid().ToString("N") + ".c3dna");
            var boxes = new List<string>();
            string[] typed = null, reopened = null;
            string expectedPaste = null, pasted = "";
            Serialise.touchFileType.styleFormat style = default;
            int ports = 0, reopenedPorts = -1;
            Exception error = null;

            var thread = new Thread(() =>
            {
                var main = new frmMain();
                bool adding = false;
                // Add's dialog is answered with Touch, Open's question about the changes (saved to another
                // file) with Don't Save; a message box from then on (a page that fails to open) is noted.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (t, a) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                        if (form.GetType().Name == "frmAddNewDevice")
                            Controls(form).OfType<Button>().First(b => (b.Tag as string) == "v2touch").PerformClick();
                        else if (form.GetType().Name == "frmSaveDialog")
                            Controls(form).OfType<Button>().First(b => b.DialogResult == DialogResult.No).PerformClick();
                        else if (form.GetType().Name.Contains("MessageBox"))
                        {
                            if (adding) boxes.Add(form.Text);
                            form.Close();
                        }
                };
                timer.Start();
                main.Shown += (s, e) =>
                {
                    try
                    {
                        adding = true;
                        Get<ToolStripButton>(main, "tsbAdd").PerformClick();
                        var page = Get<ucTouchMatrix>(main, "ucTouchMatrix");
                        Get<Button>(page, "btInsertMessage").PerformClick();
                        // Typed as the editor gets it: a tab starts the second frame.
                        var editor = Get<RichTextBox>(page, "rtbEdit");
                        foreach (char c in "HI\tYO")
                            editor.SelectedText = c.ToString();
                        typed = Messages(page);
                        // Typed with the page's defaults: frame "Off" (type 0) and the first alignment.
                        style = Get<Serialise.touchFileType>(page, "currentTouch").settingsList[1][0];
                        ports = Get<BrightIdeasSoftware.ObjectListView>(page, "olvTouchAdvanced").Items.Count;

                        var tabs = Get<Telerik.WinControls.UI.RadPageView>(main, "tcLightbar");
                        // Saved and opened twice: the port grid keeps its rows through both.
                        for (int round = 0; round < 2; round++)
                        {
                            main.SaveTabsToProject(false, null, project);
                            Call(main, "OpenNewProject", project);
                            tabs.SelectedPage = tabs.Pages.Last();
                        }
                        reopened = Messages(page);
                        reopenedPorts = Get<BrightIdeasSoftware.ObjectListView>(page, "olvTouchAdvanced").Items.Count;
                        // Styled text pasted over a selected character takes its place (Mono raises no
                        // SelectionChanged for a selection's length, so it is raised here as Windows does).
                        editor.Select(1, 1);
                        Call(page, "RtbEdit_SelectionChanged", editor, EventArgs.Empty);
                        expectedPaste = editor.Text.Remove(1, 1).Insert(1, "Z");
                        Call(page, "InsertStyledText", new Serialise.touchFileType.selectionData { text = "Z", style = new List<Serialise.touchFileType.styleFormat> { style } }, 0, new KeyEventArgs(Keys.Control | Keys.V));
                        pasted = editor.Text;
                    }
                    catch (Exception ex) { error = ex; }
                    main.Close();
                };
                Application.Run(main);
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "frmMain did not close");
            File.Delete(project);
            if (error != null) throw new Exception(error.Message, error);

            Assert.Empty(boxes);
            Assert.Equal(new[] { "LIGHTS", "HI·YO" }, typed);
            Assert.Equal(typed, reopened);
            Assert.Equal(new[] { 'H', 0, 0 }, new[] { style.CharAscii, style.FrameType, style.FrameAlign });
            Assert.Equal(ports, reopenedPorts);
            Assert.Equal(expectedPaste, pasted);
        }

        private static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
    }
}
