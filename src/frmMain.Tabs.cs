/*
 * Manages the tab strip tcLightbar, where each page's Tag holds a Serialise.BaseFileType device
 * record and a single SYSTEM page sits at position 0. AddNewPage builds pages, or only collects
 * their records, and CurrentTabClosing vets close requests. OpenCurrentTabFile runs on selection
 * and moves one shared editor control for the file's type onto the selected page. The flags
 * _bPagesClearing, _bOpeningProject, _bLoading and _bAddingTab are shared form state that these
 * methods check or set around their work. GetGlobalDefines scans every page's logic text for
 * #define lines to build autocomplete entries, and the HCID helpers read or write the HCID
 * property on Pursuit records and hcid on the others.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using static RenveLix.Serialise;

namespace RenveLix
{
    public partial class frmMain
    {
        /// <summary>
        /// Gives the selected page a file name that no other page uses by appending the smallest
        /// free ".N" suffix. Example: the selected uri is "bar.2.xml" and another page is named
        /// "bar"; the regex strips ".2" to give "bar", which is taken, so i becomes 2 and the uri
        /// becomes "bar.2.xml". Names are compared without extension and case-sensitively. The
        /// rebuilt uri keeps only the file name and extension, with no directory part.
        /// </summary>
        private void SetUniqueName()
        {
            var used = new List<string>();
            string origName = ((dynamic)tcLightbar.SelectedPage.Tag).uri;
            string s = new Regex(@"\.\d+$").Replace(Path.GetFileNameWithoutExtension(origName), "");
            int i = 1;
            foreach (Telerik.WinControls.UI.RadPageViewPage p in tcLightbar.Pages)
            {
                // The selected page is left out of the list so that its own current name never
                // counts as taken.
                if (!p.Equals(tcLightbar.SelectedPage))
                    used.Add(Path.GetFileNameWithoutExtension(((dynamic)p.Tag).uri));
            }

            while (used.Contains(s + (i == 1 ? "" : "." + i.ToString())))
                i++;

            ((dynamic)tcLightbar.SelectedPage.Tag).uri = s + (i == 1 ? "" : "." + i.ToString()) + Path.GetExtension(origName);
        }

        /// <summary>
        /// occurs when a tab is closed, starts the process to identify the tab and remove it from the project file and close it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentTabClosing(object sender, Telerik.WinControls.UI.RadPageViewCancelEventArgs e)
        {
            // During a bulk clear of the pages every close goes through without a prompt.
            if (_bPagesClearing)
                return;

            // A close request that arrives while the tab right-click menu is open is cancelled.
            if (cmsTabRightClick.Visible)
            {
                e.Cancel = true;
                return;
            }

            Telerik.WinControls.UI.RadPageViewPage closingTab = e.Page;
            if (closingTab is null)
                return;

            // With two or fewer pages (SYSTEM plus one device), removing the last device closes
            // the whole project instead, so this single close is cancelled.
            if (tcLightbar.Pages.Count <= 2)
            {
                CloseProjectToolStripMenuItem.PerformClick();
                e.Cancel = true;
                return;
            }

            string whichProject = "";
            if (!string.IsNullOrEmpty(Convert.ToString(tcLightbar.Tag)))
            {
                whichProject = "\"" + Path.GetFileName(Convert.ToString(tcLightbar.Tag)) + "\"";
            }

            // The SYSTEM test reads currentFile, which OpenCurrentTabFile sets from the selected
            // page, not the Tag of closingTab. Otherwise the user is asked, with No as the default
            // button, and answering No cancels the close.
            if (currentFile?.FileType == "SYSTEM" || MessageBox.Show("Are you sure you want to delete \"" + closingTab.Text.Trim(' ') + "\" from the project " + whichProject + "? \n\nAny changes you have made to this device will be lost.", "Delete Device?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }

            // The page itself is removed by letting the event go ahead. This only marks the
            // project as changed and refreshes the caption.
            ProjectChanged = true;
            SetCaption();
        }

        /// <summary>
        /// the core method for changing from one tab to the other. Loads the tab (if not loaded) finds the specific panel associated with the tab and loads that onto the tab
        /// </summary>
        private void OpenCurrentTabFile()
        {
            // Does nothing while a project is being opened, or when there is no selected page or
            // it has no record in its Tag.
            if (_bOpeningProject || tcLightbar.SelectedPage is null || tcLightbar.SelectedPage.Tag is null)
                return;

            _bLoading = true;
            if (tcLightbar.SelectedPage.Tag.GetType() != typeof(Serialise.touchFileType))
            {
                tcLightbar.SelectedPage.Enabled = true;
            }
            foreach (Telerik.WinControls.UI.RadPageViewPage p in tcLightbar.Pages)
            {
                ((Serialise.BaseFileType)p.Tag).bOpenLast = false;
                p.Enabled = true;
            }

            currentFile = (Serialise.BaseFileType)tcLightbar.SelectedPage.Tag;

            // Pin and pattern editors are cleared when the new file has no data of that kind, so
            // they do not show the previous tab's content.
            if (!currentFile.HasPinConfig())
                ucPinConfig.CleanUp();
            if (!currentFile.HasPatternData())
                ucPatternTable.CleanUp();

            tcLightbar.SelectedPage.Enabled = true;
            currentFile.bOpenLast = true;

            // The shared editors drop their references to the previous file before one of them is
            // attached to the new page.
            ucTouchMatrix.StopSimulation();
            ucPatternTable.patternReference = null;
            ucPinConfig.PinConfigRef = null;
            SharedLogicEditor.SetReadOnly(IsReadOnlyMode);
            // Each editor control is a single instance that is reparented to whichever page is
            // selected, so only one tab shows it at a time. A FileType not listed here attaches no
            // control.
            switch (currentFile.FileType)
            {
                case "v2pursuit":
                    ucPursuit.Parent = tcLightbar.SelectedPage;
                    ucPursuit.initVals(defaultPursuitSettings);
                    ucPursuit.Visible = true;
                    break;

                case "v2vantage":
                    ucVantage.Parent = tcLightbar.SelectedPage;
                    ucVantage.initVals(defaultVantageSettings);
                    ucVantage.Visible = true;
                    break;

                case "v2s21":
                    ucS21.Parent = tcLightbar.SelectedPage;
                    ucS21.initVals((S21FileType)currentFile, defaultS21Settings);
                    ucS21.Visible = true;
                    break;

                case "v2jbox":
                    // JBox, matrix and touch pages are disabled in read-only mode, which overrides
                    // the enabling done above.
                    tcLightbar.SelectedPage.Enabled = !IsReadOnlyMode;
                    ucJBox.Parent = tcLightbar.SelectedPage;
                    ucJBox.initVals(defaultJboxSettings);
                    ucJBox.Visible = true;
                    break;

                case "v2jbox2":
                    ucJBox2.Parent = tcLightbar.SelectedPage;
                    ucJBox2.initValues();
                    ucJBox2.Visible = true;
                    break;

                case "v2matrix":
                case "v2touch":
                    tcLightbar.SelectedPage.Enabled = !IsReadOnlyMode;

                    ucTouchMatrix.Parent = tcLightbar.SelectedPage;
                    ucTouchMatrix.Visible = true;
                    ucTouchMatrix.initVals(defaultTouchSettings);
                    break;

                case "v2keypad":
                    ucKeypad.Parent = tcLightbar.SelectedPage;
                    ucKeypad.Visible = true;
                    ucKeypad.initValues();
                    break;

                case "v2siren":
                    ucSiren.Parent = tcLightbar.SelectedPage;
                    ucSiren.initValues();
                    ucSiren.Visible = true;
                    break;

                case "v2switch":
                    ucSwitchNode.Parent = tcLightbar.SelectedPage;
                    ucSwitchNode.initValues();
                    ucSwitchNode.Visible = true;
                    break;

                case "SYSTEM":
                    var systemSettings = (Serialise.SystemFileType)currentFile;
                    containerSystem.Parent = tcLightbar.SelectedPage;
                    containerSystem.Visible = true;
                    containerSystem.Dock = DockStyle.Fill;
                    containerSystem.InitialiseSystemTab(tcLightbar, getVehicleImage(systemSettings.VehicleImageIndex));
                    // update the opacity and margin menus to reflect the current file settings
                    foreach (ToolStripMenuItem opacity in selectBackgroundOpacityToolStripMenuItem.DropDownItems)
                    {
                        // Menu tags hold a percentage while VehicleOpacity is scaled by 100 before
                        // comparing. With 0.5, only the item tagged 50 ends up checked.
                        opacity.Checked = Convert.ToUInt32(opacity.Tag) == systemSettings.VehicleOpacity * 100;
                    }

                    foreach (ToolStripMenuItem thumbOption in selectBackgroundImageToolStripMenuItem.DropDownItems)
                    {
                        thumbOption.Checked = false;
                        // Items whose Tag is not an int stay unchecked. Tag -1 marks the margin
                        // option, checked when VehicleMargin is above zero; the other tags are
                        // compared with the image index after a cast to byte.
                        if (thumbOption.Tag is int imgNumber)
                        {
                            if (imgNumber == -1)
                            {
                                thumbOption.Checked = systemSettings.VehicleMargin > 0;
                            }
                            else
                            {
                                thumbOption.Checked = (byte)imgNumber == systemSettings.VehicleImageIndex;
                            }
                        }
                    }

                    showDeviceAddressesToolStripMenuItem.Checked = systemSettings.showDeviceAddress;
                    showDeviceNamesToolStripMenuItem.Checked = systemSettings.showDeviceName;
                    containerSystem.UpdateThumbnailText(systemSettings.showDeviceAddress, systemSettings.showDeviceName);
                    break;
            }

            // The logic error marker is reset so that no error position carries over from the
            // previous tab.
            logicErrorNumber = -1;
            _bLoading = false;
            SetCaption();
        }

        /// <summary>
        /// occurs when print button is pressed, starts the system or boxlabel print function for appropriate device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TsmPrint_Click(object sender, EventArgs e)
        {
            // The current tab is saved first so the printout reflects edits that are still only in
            // the editor.
            SaveCurrentTabFile();
            containerSystem.Print(currentType(), tcLightbar);
        }

        internal void InitiatePrintBoxLabel()
        {
            // Only Pursuit, Vantage and S21 tabs print box labels. Other types do nothing.
            if (tcLightbar.SelectedPage.Tag.GetType() == typeof(Serialise.PursuitFileType))
            {
                // The test compares the exact runtime type, so a subclass of these record types
                // would print nothing.
                ucPursuit.initiatePrintBoxLabel();
            }
            else if (tcLightbar.SelectedPage.Tag.GetType() == typeof(Serialise.vantageFileType))
            {
                ucVantage.initiatePrintBoxLabel();
            }
            else if (tcLightbar.SelectedPage.Tag.GetType() == typeof(Serialise.S21FileType))
            {
                ucS21.initiatePrintBoxLabel();
            }
        }

        private void OpenMru(object sender, EventArgs e)
        {
            // Each recent-file menu item carries its path in Tag. The recent list is updated after
            // the open call with that same path.
            string fileName = (string)((ToolStripMenuItem)sender).Tag;
            OpenNewProject(fileName);
            UpdateRecentFiles(fileName);
        }

        /// <summary>
        /// Rewrites the device's logic text in place through patterns.ReplaceRenames.
        /// </summary>
        private void ReplaceLogicRenames(Serialise.BaseFileType device) =>
            device.functionString = patterns.ReplaceRenames(device.functionString);

        /// <summary>
        /// Adds a new tab to the Project file, sets first one to the SYSTEM page
        /// </summary>
        /// <param name="fileData"></param>
        /// <param name="ReplaceRenames"></param>
        /// <param name="returnTabs"></param>
        /// <param name="addPosition"></param>
        private void AddNewPage(Serialise.BaseFileType fileData, bool ReplaceRenames, List<object> returnTabs = null, short addPosition = -1)
        {
            // A SYSTEM record is always placed at index 0, whatever addPosition was passed.
            var isSystemFile = fileData.FileType == "SYSTEM";
            string newName = isSystemFile ? "SYSTEM" : Path.GetFileNameWithoutExtension(fileData.uri);
            if (isSystemFile)
                addPosition = 0;
            // Renames are applied only to device records with non-empty logic text, and this
            // happens before the record is collected or shown.
            if (ReplaceRenames && !isSystemFile && fileData.functionString?.Length > 0)
                ReplaceLogicRenames(fileData);
            // When returnTabs is given, no page is created; the record is only collected, with
            // SYSTEM at the front and devices appended in call order.
            if (returnTabs != null)
            {
                if (isSystemFile)
                    returnTabs.Insert(0, fileData);
                else
                    returnTabs.Add(fileData);
            }
            else
            {
                var t = new Telerik.WinControls.UI.RadPageViewPage()
                {
                    TextImageRelation = TextImageRelation.ImageAboveText,
                    ImageAlignment = ContentAlignment.MiddleCenter,
                    TextAlignment = ContentAlignment.MiddleCenter,
                    Tag = fileData
                };

                // The label is prefixed with the HCID as three uppercase hex digits, so HCID 26
                // gives "01A name", and an HCID of 0 gives no prefix.
                var thisHCID = GetCurrentHCID(t);
                t.Text = (thisHCID == 0 ? "" : thisHCID.ToString("X3") + " ") + newName;
                var type = currentType(t);
                // If a SYSTEM page already exists, the method returns without adding a second one.
                if (type == "SYSTEM")
                {
                    foreach (Telerik.WinControls.UI.RadPageViewPage p in tcLightbar.Pages)
                    {
                        if (currentType(p) == type)
                            return;
                    }

                    t.Image = systemTabImage;
                }
                else if (type == "v2pursuit")
                {
                    t.Image = Utilities.createNewThumbImage(fileData.thumbnailBitmap, ilTabImages.ImageSize);
                }
                else if (type == "v2vantage")
                {
                    t.Image = Utilities.createNewThumbImage(fileData.thumbnailBitmap, ilTabImages.ImageSize);
                }
                else if (type == "v2s21")
                {
                    t.Image = Utilities.createNewThumbImage(fileData.thumbnailBitmap, ilTabImages.ImageSize);
                }
                else if (type == "v2keypad")
                {
                    t.Image = Utilities.createNewThumbImage(((KeypadFileType)fileData).SelectedKeypadStyle().GetImage(), ilTabImages.ImageSize);
                }
                else
                {
                    // Types without their own thumbnail use the image list entry keyed by the type
                    // string.
                    t.Image = ilTabImages.Images[type];
                }

                // _bAddingTab is raised only around the insertion into tcLightbar.Pages.
                _bAddingTab = true;

                if (addPosition >= 0)
                {
                    tcLightbar.Pages.Insert(addPosition, t);
                    // Every page added here has its close button collapsed.
                    tcLightbar.Pages[addPosition].Item.ButtonsPanel.CloseButton.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }
                else
                {
                    tcLightbar.Pages.Add(t);
                    tcLightbar.Pages[tcLightbar.Pages.Count - 1].Item.ButtonsPanel.CloseButton.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }

                _bAddingTab = false;
            }
        }

        internal void UpdateSelectedTabImage(Bitmap newImage)
        {
            // The bitmap passed in is modified, with its top-left pixel colour made transparent,
            // before the thumbnail is built from it.
            newImage.MakeTransparent(newImage.GetPixel(0, 0)); // HAS to make the images transparent. Otherwise return .PNG will be different to original file
            tcLightbar.SelectedPage.Image = Utilities.createNewThumbImage(newImage, ilTabImages.ImageSize);
        }

        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AnimationOff();
            SetSharedOpenFileDialog("Open RENMETIX-DNA File", "RENMETIX-DNA Project |*.c3dna|RENMETIX-DNA Binary |*.c3dnb|All files |*.*");
            sharedOpenFileDialog.FilterIndex = 0;
            sharedOpenFileDialog.FileName = "";
            // Only a confirmed dialog opens a project. Either way, focus then returns to the tab
            // strip if it can take it.
            if (sharedOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                OpenNewProject(sharedOpenFileDialog.FileName);
            }

            if (tcLightbar.CanFocus)
                tcLightbar.Focus();
        }

        /// <summary>
        /// Builds one autocomplete entry for each distinct #define key found in any page's logic
        /// text, in page order, so the first page that defines a key wins. Entries that are left
        /// out are disposed, and kept ones pass to the caller.
        /// </summary>
        internal List<AutocompleteAddress> GetGlobalDefines(bool saveCurrentTab, List<AutocompleteAddress> predefinedAddresses)
        {
            var listAddresses = new List<AutocompleteAddress>();

            // Saving first puts the current tab's unsaved editor text into its record, so its
            // defines are included.
            if (saveCurrentTab)
                SaveCurrentTabFile();

            // With Multiline and a lazy body, each match runs from a line-start "#define" to the
            // end of that line.
            var regexDefine = new Regex(@"^#define[\s\S]*?$", RegexOptions.Multiline);

            foreach (Telerik.WinControls.UI.RadPageViewPage pg in tcLightbar.Pages)
            {
                Serialise.BaseFileType thisDevice = (Serialise.BaseFileType)pg.Tag;
                if (!string.IsNullOrEmpty(thisDevice.functionString))
                {
                    bool isCurrentTab = pg.Equals(tcLightbar.SelectedPage);
                    foreach (Match m in regexDefine.Matches(thisDevice.functionString))
                    {
                        var newAddress = new AutocompleteAddress(m.ToString(), isCurrentTab);
                        try
                        {
                            // An entry is kept only if it has a title and its key is not already
                            // in the result or in predefinedAddresses.
                            if (newAddress.Title.Length > 0 && !listAddresses.Any(address => address.Key.Equals(newAddress.Key)) && !(predefinedAddresses?.Any(address => address.Key.Equals(newAddress.Key)) ?? false))
                            {
                                // A define without an address takes the address of the predefined
                                // entry with the same title, if one exists.
                                if (newAddress.Address is null && predefinedAddresses?.Count > 0)
                                {
                                    // The predefined entry is shared, so it is not disposed here.
                                    var matchingAddress = predefinedAddresses.Find(pAdd => pAdd.Title == newAddress.Title);
                                    if (matchingAddress != null)
                                    {
                                        newAddress.Address = matchingAddress.Address;
                                    }
                                }

                                if (newAddress.Address != null)
                                {
                                    string add = newAddress.Address.ToString();
                                    string current = GetCurrentHCID(pg).ToString("x3");

                                    // Addresses whose third character is a lowercase "x"
                                    // placeholder get the page's own HCID digit. With HCID 0x12,
                                    // current is "012", so "01x5" becomes "0125".
                                    if (current.Substring(0, 2) + "x" == add.Substring(0, 3))
                                        newAddress.Address = new AddressInfo(current + add.Substring(3));
                                }

                                // The description shows Value when present, otherwise the address,
                                // followed by the page label it came from.
                                newAddress.Description = "#define " + newAddress.Title + " " + (newAddress.Value ?? newAddress.Address.ToString()) + "\r\n" + "(in " + pg.Text + ")";
                                listAddresses.Add(newAddress);
                            }
                        }
                        finally
                        {
                            // Only an address left out of the list is disposed; listed ones are returned.
                            if (newAddress != null && !listAddresses.Contains(newAddress))
                                newAddress.Dispose();
                        }
                    }
                }
            }

            return listAddresses;
        }


        /// <summary>
        /// Defaults to the selected page and returns 0 when nothing is selected. Pursuit records
        /// keep the ID in HCID; every other type uses hcid.
        /// </summary>
        private ushort GetCurrentHCID(Telerik.WinControls.UI.RadPageViewPage tab = null)
        {
            if (tab is null)
            {
                if (tcLightbar.SelectedPage is null)
                    return 0;

                tab = tcLightbar.SelectedPage;
            }

            var systemFileType = (Serialise.BaseFileType)tab.Tag;

            return systemFileType.FileType == "v2pursuit" ? ((Serialise.PursuitFileType)tab.Tag).HCID : systemFileType.hcid;
        }

        /// <summary>
        /// Mirrors GetCurrentHCID for the selected page only, and does nothing when no page is
        /// selected. Non-Pursuit tags are written through dynamic, so the tag's runtime type must
        /// expose an hcid member.
        /// </summary>
        private void SetCurrentHCID(ushort HCID)
        {
            if (tcLightbar.SelectedPage is null)
                return;

            Telerik.WinControls.UI.RadPageViewPage tab = tcLightbar.SelectedPage;

            if (tab.Tag.GetType() == typeof(Serialise.PursuitFileType))
            {
                ((Serialise.PursuitFileType)tab.Tag).HCID = HCID;
            }
            else
            {
                ((dynamic)tab.Tag).hcid = HCID;
            }
        }
    }
}
