/*
 * Puts a uc_PatternTable on the first page of a two-page RadPageView in a shown form, then binds
 * it by writing its private patternReference field and invoking its private ResetPatternReference,
 * all inside Sta.Run. Each test gets the page view, the table and the inner list read from its
 * rlvPatternData field. It then checks what the list shows and how it reacts: bound rows and
 * columns, selection after list changes, a read-only row, and the menu on an empty list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Xunit;

namespace RenveLix.Tests
{
    // The pattern table (uc_PatternTable) on the patterns page of a RadPageView beside a logic page, as the
    // device screens host it, bound to a pattern list the way ResetPatternReference binds it.
    public class TelerikControlsTests
    {
        /// <summary>
        /// Instance members of either visibility, so reflection reaches the table's private fields
        /// and methods.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static void WithTable(BindingList<PatternData> rows, Action<RadPageView, uc_PatternTable, TextSizableRadListView> test)
        {
            Sta.Run(() =>
            {
                using (var form = new Form())
                {
                    var view = new RadPageView { Dock = DockStyle.Fill };
                    var patterns = new RadPageViewPage { Text = "Patterns" };
                    var logic = new RadPageViewPage { Text = "Logic" };
                    view.Controls.Add(patterns);
                    view.Controls.Add(logic);
                    var table = new uc_PatternTable();
                    patterns.Controls.Add(table);
                    form.Controls.Add(view);
                    form.Show();
                    // The test's own BindingList object is stored, so rows it later removes or
                    // adds reach the bound list without rebinding.
                    typeof(uc_PatternTable).GetField("patternReference", Any).SetValue(table, rows);
                    typeof(uc_PatternTable).GetMethod("ResetPatternReference", Any).Invoke(table, null);
                    Application.DoEvents();
                    test(view, table, (TextSizableRadListView)typeof(uc_PatternTable).GetField("rlvPatternData", Any).GetValue(table));
                }
            });
        }

        /// <summary>
        /// Sub-items count visible columns only, so the field's column is looked up in the visible
        /// list. For example, with one hidden column ahead of Day, Day's sub-item index is one less
        /// than its column index.
        /// </summary>
        private static string Shown(RadListView list, int row, string field) =>
            ((ListView)list).Items[row].SubItems[list.Columns.Where(c => c.Visible).ToList().IndexOf(list.Columns[field])].Text;

        [Fact]
        public void PatternTableShowsBoundRowsAndFollowsTheList()
        {
            // Flash's Day of 75 is shown as 75%, the chained row's Day of 50 shows empty, and
            // steady, the only row with Animate set, is the one checked item.
            var flash = new PatternData { PatternTitle = "Flash", FunctionString = "Beacon", FunctionID = 1, Day = "75" };
            var chained = new PatternData { PatternTitle = "Flash", Chained = true, Day = "50" };
            var steady = new PatternData { PatternTitle = "Steady", FunctionID = 2, Animate = true };
            var rows = new BindingList<PatternData> { flash, chained, steady };
            WithTable(rows, (view, table, list) =>
            {
                Assert.Equal("Pattern", list.Columns["PatternTitle"].HeaderText);
                Assert.Equal("Function", list.Columns["FunctionString"].HeaderText);
                Assert.False(list.Columns["FunctionID"].Visible);
                Assert.Equal(rows, list.Items.Select(i => i.DataBoundItem));
                Assert.Equal("75%", Shown(list, 0, "Day"));
                Assert.Equal("", Shown(list, 1, "Day"));
                Assert.Same(steady, list.CheckedItems.Single().DataBoundItem);

                // Row 1 is chained. Removing flash at index 0 moves chained to index 0, and the
                // selection stays on that object rather than on index 1. Adding Alley brings the
                // count back to 3.
                list.SelectedIndex = 1;
                Assert.Same(chained, list.SelectedItem.DataBoundItem);
                rows.Remove(flash);
                rows.Add(new PatternData { PatternTitle = "Alley" });
                Assert.Equal(3, list.Items.Count);
                Assert.Equal(0, list.SelectedIndex);
                Assert.Same(chained, list.SelectedItem.DataBoundItem);

                // Users without logic rights get no logic tab, yet the table's jump to the logic page works.
                var patterns = (RadPageViewPage)table.Parent;
                var logic = view.Pages[1];
                // Collapses only the logic tab's item; the page stays in the view and the patterns
                // page stays selected.
                logic.Item.Visibility = ElementVisibility.Collapsed;
                Assert.Same(patterns, view.SelectedPage);
                ((RadPageView)logic.Parent).SelectedPage = logic;
                Assert.Same(logic, view.SelectedPage);
                Assert.False(patterns.Visible);
            });
        }

        [Fact]
        public void ReadOnlyRowRefusesInPlaceEditing()
        {
            var rows = new BindingList<PatternData> { new PatternData { PatternTitle = "Flash", Readonly = true } };
            WithTable(rows, (view, table, list) =>
            {
                list.SelectedIndex = 0;
                list.CurrentColumn = list.Columns["Comment"];
                // On a Readonly row, the Comment column opens no editor.
                Assert.False(list.BeginEdit());
                Assert.False(list.IsEditing);
            });
        }

        [Fact]
        public void RightClickOnEmptyPatternListOpensTheMenu()
        {
            WithTable(new BindingList<PatternData>(), (view, table, list) =>
            {
                // One right-button press at a point inside the list, which has no rows under it.
                var click = new MouseEventArgs(MouseButtons.Right, 1, 60, 100, 0);
                // OnMouseDown and OnMouseUp are protected, so both halves of the click are raised
                // through reflection.
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(list, new object[] { click });
                typeof(Control).GetMethod("OnMouseUp", Any).Invoke(list, new object[] { click });
                var menu = (ContextMenuStrip)typeof(uc_PatternTable).GetField("cmsConfig", Any).GetValue(table);
                Assert.True(menu.Visible);
                Assert.True(((ToolStripItem)typeof(uc_PatternTable).GetField("cmiPatInsert", Any).GetValue(table)).Enabled);
                menu.Close();
            });
        }
    }
}
