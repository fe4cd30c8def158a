/*
 * Runs the right-click menu and double-click actions on the main form's tab strip. A right-click
 * on the tab headers selects the tab under the cursor, enables the menu items from the tab's file
 * type, the clipboard, read-only mode and user rights, and then opens the menu.
 * HandleTabRightClick carries out each menu item; copy and paste move a tab's file through the
 * clipboard as a zipped byte buffer under the "C3DNAData" format. The menu's Tag holds the clicked
 * tab item so that paste knows where to insert. A double-click renames the tab or changes its
 * address, depending on where in the tab it lands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using static RenveLix.Serialise;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace RenveLix
{
    public partial class frmMain : Form
    {
        private void tabControl_MouseClick(object sender, EventArgs e)
        {
            //Check if this is a right-click
            MouseEventArgs ev = (MouseEventArgs)e;
            RadPageViewItem page = tcLightbar.ViewElement.ItemFromPoint(ev.Location);

            // Only clicks within the header height, taken from the first page's item size, open
            // the menu.
            if (ev.Button == MouseButtons.Right && ev.Location.Y < tcLightbar.Pages[0].ItemSize.Height)
            {
                //right-click, let's get the current tab
                if (page != null && !page.IsSelected)
                    tcLightbar.SelectedPage = page.Page;

                // When no tab was hit or the tab holds a SystemFileType, the loop disables every
                // item except paste; otherwise all items start enabled and the lines below
                // override some of them.
                bool enableAllMenus = (page == null || page.Page.Tag.GetType() == typeof(SystemFileType));
                foreach (var item in cmsTabRightClick.Items)
                {
                    if (item is ToolStripMenuItem menuItem)
                        menuItem.Enabled = Equals(menuItem, pasteToolStripMenuItem) || !enableAllMenus;
                }
                // Changing the address needs a tab whose current address is above zero.
                ChangeAddressToolStripMenuItem.Enabled = page != null && GetCurrentHCID(page.Page) > 0;
                // The update-all item shows only when the user's rights include the UA_ENG bit.
                updateAllInstancesToolStripMenuItem.Available = page != null && (UserAuth & UA_ENG) != 0;
                // Paste is set last, so it can still be disabled in read-only mode or when the
                // clipboard holds no "C3DNAData" data.
                pasteToolStripMenuItem.Enabled = !IsReadOnlyMode && Clipboard.ContainsData("C3DNAData");
                copyToolStripMenuItem.Enabled = !IsReadOnlyMode;
                //Show the popup menu just below the tab selected
                cmsTabRightClick.Tag = page;
                // The Tag set above may be null, which paste takes to mean the click missed every
                // tab.
                cmsTabRightClick.Show(tcLightbar.PointToScreen(ev.Location));
            }
        }
        private void HandleTabRightClick(object sender, EventArgs e)
        {
            if (sender == TabSaveAsToolStripMenuItem)
            {
                // Saving first makes the written file include the tab's unsaved edits; the project
                // is then named after the file's uri without its extension.
                SaveCurrentTabFile();
                List<BaseFileType> file = new List<BaseFileType> { tcLightbar.SelectedPage.Tag as BaseFileType };
                string fileName = Path.GetFileNameWithoutExtension(file[0].uri);
                SaveTabsToProject(true, file, fileName);
            }

            else if (sender == TabRenameToolStripMenuItem)
                ChangeTabName();

            else if (sender == ChangeAddressToolStripMenuItem)
                ChangeHCID();

            else if (sender == TabExportToolStripMenuItem)
                SaveBINFileToolStripMenuItem.PerformClick();

            else if (sender == TabUploadToolStripMenuItem)
                tsbPush.PerformClick();

            else if (sender == RemoveTabCloseToolStripMenuItem)
                tcLightbar.Pages.Remove(tcLightbar.SelectedPage);
            else if (sender == copyToolStripMenuItem)
            {
                if (IsReadOnlyMode)
                    return;
                // Saving before zipping puts the tab's latest edits on the clipboard.
                SaveCurrentTabFile();
                Clipboard.Clear();
                Clipboard.SetData("C3DNAData", Utilities.SaveFilesToZip(new[] { tcLightbar.SelectedPage.Tag as BaseFileType }));
            }
            else if (sender == pasteToolStripMenuItem)
            {
                if (IsReadOnlyMode)
                    return;
                if (!Clipboard.ContainsData("C3DNAData")) return; //Not a Pelmetro DNA file, return

                byte[] zipBuffer = Clipboard.GetData("C3DNAData") as byte[];
                int tabPosition;
                // Paste inserts after the clicked tab, so a click on the tab at index 2 gives
                // position 3; with no tab clicked, it appends at the end.
                if (cmsTabRightClick.Tag as RadPageViewItem != null)
                    tabPosition = tcLightbar.Pages.IndexOf((cmsTabRightClick.Tag as RadPageViewItem).Page) + 1;
                else //If we clicked on the tab page, paste at the end of the list
                    tabPosition = tcLightbar.Pages.Count;
                ImportTabsFromFile(zipBuffer, (short)tabPosition);
            }
        }



        private void tabControl_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs ev = (MouseEventArgs)e;
            RadPageViewItem v = tcLightbar.ViewElement.ItemFromPoint(ev.Location);

            // Returns unless a tab was hit and its Tag is not a SystemFileType.
            if (!(v is { Page: { } page } && !(page.Tag.GetType() == typeof(SystemFileType))))
                return;

            // Only left clicks outside the rightmost 55 pixels count; a click more than 45 pixels
            // into the tab, or any click on a tab whose address is 0, renames it.
            if (ev.Button != MouseButtons.Left || ev.Location.X >= tcLightbar.Width - 55) return;
            //If you clicked on the rename area or the Address < 1; rename
            if (GetCurrentHCID() == 0 || v.PointFromControl(ev.Location).X > 45)
                ChangeTabName();
            //Else, change the address
            else
                ChangeHCID();
        }

        private void ChangeHCID()
        {
            ushort selectedAddress = GetCurrentHCID();

            using (frmSelectNewAddress newAddressSelect = new frmSelectNewAddress { SelectedAddress = selectedAddress })
            {
                newAddressSelect.ShowDialog();

                // Cancelling or keeping the same address changes nothing; a new address goes to
                // the tab, the shared logic editor and the pattern table, and marks the project as
                // changed.
                if (selectedAddress != newAddressSelect.SelectedAddress)
                {
                    SetCurrentHCID(newAddressSelect.SelectedAddress);

                    SharedLogicEditor.deviceHCID = newAddressSelect.SelectedAddress;
                    ucPatternTable.UpdateHCID(newAddressSelect.SelectedAddress);
                    ProjectChanged = true;
                    SetCaption();
                }
            }
        }

        private void ChangeTabName()
        {
            if (!tcLightbar.SelectedPage.Enabled)
                return;

            RadPageViewPage selectedTab = tcLightbar.SelectedPage;
            // S21FileType tabs edit their whole caption; other tabs drop the text before the first
            // space, so "12 Front" becomes "Front".
            string fileNameWithoutExtension = (selectedTab.Tag.GetType() == typeof(S21FileType) ? selectedTab.Text : selectedTab.Text.Substring(tcLightbar.SelectedPage.Text.IndexOf(" ", StringComparison.Ordinal))).Trim();
            string newDeviceName = Interaction.InputBox("Please enter the new name for the device:", "Enter New Name", fileNameWithoutExtension).Trim();

            // An empty or blank entry leaves the name alone; otherwise the file's uri takes the
            // new name and keeps its old extension.
            if (!string.IsNullOrEmpty(newDeviceName))
            {
                ((dynamic)selectedTab.Tag).uri = newDeviceName + Path.GetExtension(((dynamic)selectedTab.Tag).uri);
                SetUniqueName();
                ProjectChanged = true;
                SetCaption();
            }
        }

    }
}
