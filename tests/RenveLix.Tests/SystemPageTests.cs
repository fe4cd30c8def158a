/*
 * Builds a frmMain without showing it, runs its load handler and supplies the three editors by
 * hand, then adds and selects the SYSTEM page so its ucSystem container exists, and checks that
 * page through private fields. One test types a note and checks the project's change flag and the
 * SYSTEM entry; the other moves a device shape on the vehicle diagram beyond and within its
 * limits. Values are copied out of the STA body and asserted after Sta.Run returns, so failures
 * are reported from the test's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;
using static RenveLix.Serialise;

namespace RenveLix.Tests
{
    // The SYSTEM page as frmMain hosts it: a new project's mandatory SYSTEM tab, opened by selecting it.
    public class SystemPageTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);
        private static void Set(object owner, string name, object value) => owner.GetType().GetField(name, Any).SetValue(owner, value);
        private static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Any).Invoke(owner, args);

        /// <summary>
        /// Flattens the control tree depth first, each parent before its children, so controls
        /// nested inside panels are found.
        /// </summary>
        private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        [Fact]
        public void NoteTypedOnSystemPageMarksProjectChanged()
        {
            // Starts each value opposite to what is expected, so an assertion cannot pass if the
            // body never reached the line that sets it.
            bool changedBefore = true, changedAfter = false;
            int diagramWidth = 0;
            SystemFileType system = null;
            Sta.Run(() =>
            {
                using (var main = new frmMain())
                {
                    // frmMain_Load joins the pages' change events to the caption.
                    Call(main, "frmMain_Load", main, EventArgs.Empty);
                    // What frmMain_Shown sets up before any page opens.
                    Set(main, "ucPursuit", new ucPursuit());
                    Set(main, "ucVantage", new ucVantage());
                    Set(main, "ucS21", new ucS21());
                    Call(main, "AddSystemPageIfMissing");
                    var tabs = Get<RadPageView>(main, "tcLightbar");
                    // The first page's Tag is the SYSTEM entry, kept to check that the typed note
                    // is written into it.
                    system = (SystemFileType)tabs.Pages[0].Tag;
                    // Selecting the page is what opens it; containerSystem is read only after
                    // this.
                    tabs.SelectedPage = tabs.Pages[0];
                    var page = Get<ucSystem>(main, "containerSystem");
                    diagramWidth = page.GetSplitterDistance();
                    changedBefore = Get<bool>(main, "ProjectChanged");

                    // Single requires exactly one text box inside panNotes; setting its Text is
                    // what should raise the change.
                    All(Get<Control>(page, "panNotes")).OfType<RadTextBoxControl>().Single().Text = "Roof, front edge";
                    changedAfter = Get<bool>(main, "ProjectChanged");
                }
            });

            Assert.False(changedBefore);
            Assert.True(changedAfter);
            Assert.Equal("Roof, front edge", system.notes);
            // The diagram keeps its panel's width from the page's layout.
            Assert.Equal(319, diagramWidth);
        }

        // A device shape moved past the allowed area stays put, and can still be moved within it afterwards.
        [Fact]
        public void DeviceShapeMovedOutOfBoundsStaysMovable()
        {
            Point before = Point.Empty, outside = Point.Empty, inside = Point.Empty;
            Sta.Run(() =>
            {
                using (var main = new frmMain())
                {
                    Call(main, "frmMain_Load", main, EventArgs.Empty);
                    Set(main, "ucPursuit", new ucPursuit());
                    Set(main, "ucVantage", new ucVantage());
                    Set(main, "ucS21", new ucS21());
                    Call(main, "AddSystemPageIfMissing");
                    var tabs = Get<RadPageView>(main, "tcLightbar");
                    tabs.SelectedPage = tabs.Pages[0];
                    var page = Get<ucSystem>(main, "containerSystem");
                    Call(page, "CreateNewImageObject", new SirenFileType(), "Siren");
                    // The siren's shape is the one shape that is not the background image.
                    var shape = Get<RadDiagram>(page, "rdVehicle").Shapes.Single(s => s.Name != "BackgroundImage");
                    before = shape.Position;
                    // 5000 lies past the allowed area, so the position is expected to stay where
                    // it was.
                    shape.Position = new Point(5000, 100);
                    outside = shape.Position;
                    shape.Position = new Point(100, 100);
                    inside = shape.Position;
                }
            });

            // Equal to the starting position means the out-of-bounds move was refused.
            Assert.Equal(before, outside);
            // The later move inside the area is taken exactly, so the refused move left the shape
            // movable.
            Assert.Equal(new Point(100, 100), inside);
        }
    }
}
