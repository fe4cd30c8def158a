/*
 * Implements the main form's toolbar and Tools-menu handlers, along with small helper types used
 * elsewhere by the form. Pulling replaces every open tab with data read back through the upload
 * dialog, first offering to save unsaved work, and then names the project from the pulled tabs.
 * Pushing commits pending edits and saves the current tab before handing either one page or all
 * pages to BeginUploadDataWork. The lock, order, guide and intensity buttons write their state to
 * Properties.Settings.Default and then redraw or refresh whichever lightbar or pattern view
 * depends on it. The helper types cover the recent-files list stored as one comma-joined setting,
 * printable key images that own their bitmaps, and a button-less numeric box that can edit in
 * hexadecimal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FluentFTP;
using RenveLix.Properties;
using Telerik.WinControls.UI;
using Telerik.WinControls.RadControlSpy;
using static RenveLix.Serialise;

namespace RenveLix
{


    partial class frmMain
    {
        /// <summary>
        /// Shows the upload dialog in pull mode and stops unless it closes with OK and returns at
        /// least one byte list. Each byte list is imported as tabs, and only then is the project
        /// name chosen, so the grouping below sees every pulled tab.
        /// </summary>
        private void tsbPull_Click(object sender, EventArgs e)
        {
            #region Pull

            Utilities.WriteTransferLog("*** Initiating pull request...");
            using (var d = new FrmUploadHazCANdata() { bPullRequest = true, patternRef = this.patterns, sharedUSB = this.shared_USB })
            {
                if (d.ShowDialog() == DialogResult.OK)
                {
                    if (d.pulledByteData.Count > 0)
                    {
                        // The save prompt only matters when tabs exist and have unsaved changes.
                        // Choosing Yes saves and continues, choosing No discards, and any other
                        // result aborts the pull.
                        if (tcLightbar.Pages.Count > 0)
                        {
                            if (ProjectChanged)
                            {
                                using (frmSaveDialog saveConfig = new frmSaveDialog())
                                {
                                    saveConfig.fileName = Convert.ToString(this.tcLightbar.Tag);
                                    saveConfig.ShowDialog();
                                    switch (saveConfig.DialogResult)
                                    {
                                        case DialogResult.Yes:
                                            SaveTabsToProject(string.IsNullOrEmpty(saveConfig.fileName));
                                            // If ProjectChanged is still set after saving, the
                                            // save did not complete, so the pull is abandoned and
                                            // the current tabs are left in place.
                                            if (ProjectChanged)
                                            {
                                                _bLoading = false;
                                                return;
                                            }

                                            break;
                                        case DialogResult.No:
                                            break;
                                        default:
                                            _bLoading = false;
                                            return;
                                    }
                                }
                            }
                        }

                        // Clearing the pages and the Tag before importing makes the pulled data a
                        // fresh, unnamed project instead of a merge into the old one.
                        tcLightbar.Pages.Clear();
                        this.tcLightbar.Tag = string.Empty;

                        d.pulledByteData.ForEach(data => ImportTabsFromFile((data.ToArray())));

                        // Only device tabs that carry a project name are grouped, and SYSTEM tabs
                        // are left out.
                        var unSavedTabs = tcLightbar.Pages.Select(page => page.Tag as BaseFileType)
                                .Where(file => file.FileType != "SYSTEM" &&
                                               !string.IsNullOrEmpty(file.ProjectName));

                        var Projects = new List<FrmSelectProjectName.ProjectAndDeviceNames>();

                        // Device types are grouped under their project name. For example, tabs
                        // A/PURSUIT, A/VANTAGE and B/S21 produce two entries: A with PURSUIT and
                        // VANTAGE, and B with S21.
                        foreach (var item in unSavedTabs)
                        {
                            var project = Projects.Find(p => p.ProjectName == item.ProjectName);

                            if (project != null)
                            {
                                project.AddDeviceName((item).FileType);
                            }
                            else
                            {
                                Projects.Add(new FrmSelectProjectName.ProjectAndDeviceNames(item.ProjectName, item.FileType));
                            }
                        }

                        if (Projects.Count > 0)
                        {
                            // A single project name is used as it is. With several names the user
                            // picks one, and the name gets a ".tmp" suffix. If that dialog is
                            // cancelled the Tag stays empty.
                            if (Projects.Count == 1)
                            {
                                this.tcLightbar.Tag = Projects[0].ProjectName;
                            }
                            else
                            {
                                using (FrmSelectProjectName frm = new FrmSelectProjectName()
                                {
                                    ProjectInformation = Projects
                                })
                                {
                                    if (frm.ShowDialog(this) == DialogResult.OK)
                                    {
                                        this.tcLightbar.Tag = frm.SelectedProjectName + ".tmp";
                                    }
                                }
                            }

                            SetCaption();
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Serves the push buttons. Validate commits any pending edit and SaveCurrentTabFile stores
        /// the current tab before the pages are read for upload.
        /// </summary>
        private void UploadConfigurationData(Object sender, EventArgs e)
        {
            this.Validate();
            AnimationOff();
            SaveCurrentTabFile();

            var uploadType = currentType();

            // ModifierKeys must equal Keys.Control exactly, so holding Ctrl together with another
            // modifier does not count as holding Ctrl. For example, Ctrl+clicking tsbPush sets
            // uploadAll to false, while a plain click on either push button sets it to true.
            var uploadAll = (sender.Equals(tsbPushAll) || sender.Equals(tsbPush)) && !(ModifierKeys == Keys.Control);   // Control key not pressed = upload all tabs instead of current only tab.

            // Only tsbPushAll sends every page. Every other sender sends just the selected page,
            // so the log text and the page list below both follow uploadType.
            if (sender.Equals(tsbPushAll))
                uploadType = "ALL";

            Utilities.WriteTransferLog(string.Format("Uploading {0}.",
                                        uploadType == "ALL" ? "all tabs" : "Single Tab: " + tcLightbar.SelectedPage.Text));

            BeginUploadDataWork(uploadType == "ALL" ? tcLightbar.Pages.ToList() : new[] { tcLightbar.SelectedPage }.ToList(),
                                true,
                                uploadAll,
                                allTabs: uploadType == "ALL");
        }

        /// <summary>
        /// Opens the Telerik control inspector window without an owner form, so it stays modeless.
        /// </summary>
        private void ControlSpyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var controlSpyForm = new RadControlSpyForm();
            controlSpyForm.Show();
        }

        /// <summary>
        /// Redraws each lightbar view that exists and is visible. Each view is checked separately
        /// because any of them may be null.
        /// </summary>
        private void repaintVisibleLightbars()
        {
            if (this.ucPursuit?.Visible ?? false)
            {
                // repaintLightbar returns a disposable object, and the empty using block disposes
                // it straight after the repaint.
                using (this.ucPursuit.repaintLightbar(false))
                {
                }
            }

            if (!(this.ucVantage is null) && this.ucVantage.Visible)
            {
                using (this.ucVantage.repaintLightbar(false))
                {
                }
            }

            if (this.ucS21?.Visible ?? false)
            {
                using (this.ucS21.repaintLightbar(false))
                {
                }
            }
        }

        /// <summary>
        /// The default parameters let code call this with no arguments to toggle the lock. The
        /// selected page's Tag type has to match exactly, because GetType equality does not match
        /// subclasses. That type decides which view toggles, and the returned lock state sets the
        /// icon.
        /// </summary>
        private void tsbLock_Click(object? sender = null, EventArgs? e = null)
        {
            if (this.tcLightbar.SelectedPage?.Tag?.GetType() == typeof(PursuitFileType))
                setDesignLockImage(this.ucPursuit.toggleDesignLock());
            else if (this.tcLightbar.SelectedPage?.Tag?.GetType() == typeof(vantageFileType))
                setDesignLockImage(this.ucVantage.toggleDesignLock());
            else if (this.tcLightbar.SelectedPage?.Tag?.GetType() == typeof(S21FileType))
                setDesignLockImage(ucS21.ToggleDesignLock());
            // A lock change marks the project as changed, so the caption updates and a later save
            // prompt will appear.
            SetCaption(bSetChanged: true);

            // Application Pink, grey out lightbars on lock
            repaintVisibleLightbars();
        }

        /// <summary>
        /// Shows the closed padlock image when locked and the open padlock image otherwise.
        /// </summary>
        private void setDesignLockImage(bool bLocked)
        {
            this.tsbLock.Image = (bLocked ? Resources.bt_lock_closed : Resources.bt_lock_open);
        }

        /// <summary>
        /// Passes the arrow-channels action straight to the pattern table.
        /// </summary>
        private void TsbArrowChannels_Click(object sender, EventArgs e)
        {
            ucPatternTable.ChangeArrowChannels();
        }

        /// <summary>
        /// Stores the order first so that the icon, the pattern table and the system container all
        /// read the same persisted value. The system container is only refreshed while it is
        /// visible.
        /// </summary>
        private void tsbOrder_CheckedChanged(object? sender = null, EventArgs? e = null)
        {
            Properties.Settings.Default.DescendingChannelOrder = tsbOrder.Checked;
            this.tsbOrder.Image = Properties.Settings.Default.DescendingChannelOrder ? Resources.bt_order_321 : Resources.bt_order_123;
            ucPatternTable.SetNewChannelOrder(Properties.Settings.Default.DescendingChannelOrder);
            if (this.containerSystem.Visible == true)
                this.containerSystem.RefreshPatterns();
        }

        /// <summary>
        /// The setting alone is not enough; the visible lightbars must be redrawn to show or hide
        /// the guide.
        /// </summary>
        private void tsbGuide_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.ShowControllerGuide = tsbGuide.Checked;

            // redraw visible lightbar
            repaintVisibleLightbars();
        }

        /// <summary>
        /// ResetPatternReference makes the pattern table pick up the new intensity setting.
        /// </summary>
        private void tsbIntensity_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.ShowIntensity = tsbIntensity.Checked;
            ucPatternTable.ResetPatternReference();
        }
        /// <summary>
        /// Returns true only when the guide was hidden and this call turned it on and redrew, and
        /// returns false when it was already shown.
        /// </summary>
        internal bool EnsureControllerGuideVisible()
        {
            if (Properties.Settings.Default.ShowControllerGuide == false)
            {
                // The setting and the button's checked state are assigned together so they stay in
                // step.
                Properties.Settings.Default.ShowControllerGuide = tsbGuide.Checked = true;
                // redraw visible lightbar
                repaintVisibleLightbars();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Prepares the shared open dialog. The start folder is either the default save folder,
        /// when that option is set, or the folder of the most recent file in the recent-files list.
        /// </summary>
        private void SetSharedOpenFileDialog(string Title, string Filter)
        {
            sharedOpenFileDialog.Title = Title;
            sharedOpenFileDialog.Filter = Filter;

            if (Properties.Settings.Default.UseDefaultSaveLocation)
                sharedOpenFileDialog.InitialDirectory = Utilities.DEFAULTSAVEFOLDER;
            else
                sharedOpenFileDialog.InitialDirectory = MRUlist.getRecentFolder();
        }
        /// <summary>
        /// Prepares the shared save dialog. A non-empty Filename always overrides the start folder
        /// with its own directory.
        /// </summary>
        private void SetSharedSaveFileDialog(string Title, string Filter, string Filename = "")
        {
            sharedSaveFileDialog.Title = Title;
            sharedSaveFileDialog.Filter = Filter;
            if (Properties.Settings.Default.UseDefaultSaveLocation && string.IsNullOrEmpty(Filename))
                sharedSaveFileDialog.InitialDirectory = Utilities.DEFAULTSAVEFOLDER;
            else
                sharedSaveFileDialog.InitialDirectory = MRUlist.getRecentFolder();

            if (!string.IsNullOrEmpty(Filename))
            {
                sharedSaveFileDialog.InitialDirectory = Path.GetDirectoryName(Filename);
                // The temporary postfix is removed first, then the extension. For example,
                // "C:\Data\fw.c3dnb" gives the folder "C:\Data" and the name "fw".
                Filename = Filename.RemovePostfix(TempExtension);
                sharedSaveFileDialog.FileName = Path.GetFileNameWithoutExtension(Filename);
            }
        }
        /// <summary>
        /// Shows or hides the context toolbar buttons for the active view. Each group of buttons
        /// follows one flag, and the lock icon is reloaded from the selected design's stored
        /// bLocked value.
        /// </summary>
        internal void adjustContextButtonVisibility(bool DesignView, bool PatternListVisible, bool LogicEditorVisible, bool PrintButtonVisible)
        {
            toolStripSeparator2.Visible = PrintButtonVisible;       // Printing
            tsbPrint.Visible = PrintButtonVisible;

            tsbLock.Visible = DesignView;
            if (DesignView)
            {
                // Design Lock button state per selected lightbar design
                if (this.tcLightbar.SelectedPage?.Tag?.GetType() == typeof(PursuitFileType))
                    setDesignLockImage(((PursuitFileType)tcLightbar.SelectedPage.Tag).bLocked);
                else if (this.tcLightbar.SelectedPage?.Tag?.GetType() == typeof(vantageFileType))
                    setDesignLockImage(((vantageFileType)tcLightbar.SelectedPage.Tag).bLocked);
                else if (this.tcLightbar.SelectedPage?.Tag?.GetType() == typeof(S21FileType))
                    setDesignLockImage(((S21FileType)tcLightbar.SelectedPage.Tag).bLocked);
            }

            // Show guide button
            tsbGuide.Visible = PatternListVisible;
            // Intensity
            tsbIntensity.Visible = PatternListVisible;
            // Arrow Channels (L/R)
            tsbArrowChannels.Visible = PatternListVisible;
            // Order
            tsbOrder.Visible = false;

            // Clean, Resolve and Data are the logic editor's buttons and follow its flag.
            tsbClean.Visible = LogicEditorVisible;      // Logic Editor    
            tsbResolve.Visible = LogicEditorVisible;
            tsbData.Visible = LogicEditorVisible;

            var deviceHasSlaves = DeviceHasSlave(tcLightbar.SelectedPage);
            // The context separator is shown when any of the design, pattern-list or logic-editor
            // groups is visible. The print flag has its own separator and does not count here.
            tssContextSeparator.Visible = DesignView | PatternListVisible | LogicEditorVisible;
        }

        /// <summary>
        /// Passes false to SaveTabsToProject, which the pull handler passes only when the current
        /// file name is not empty.
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            SaveTabsToProject(false);
        }

        // RED
        private void tsmRedPill_Click(object sender, EventArgs e)
        {
            // Opens two links in the default browser. Any failure to start them is written to the
            // console and is not shown to the user.
            try
            {
                Process.Start("https://www.lightbar-dealer.example/product/toolbox/");
                Process.Start("https://www.youtube.com/watch?v=3xIOgEfDQe8");           // to the link
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        // BLUE
        private void tsmBluePill_Click(object sender, EventArgs e)
        {
            // Same as the red option but with a different pair of links, again logging failures
            // only to the console.
            try
            {
                Process.Start("https://www.lightbar-maker.example/us/en/products/MatrixSystem");
                Process.Start("https://www.youtube.com/watch?v=B1AJqCRJXew");           // to the link
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Converts a raw binary image into a c3dnb file. It scans for the first application
        /// descriptor, encrypts that descriptor's data with CRC32 checks, and lets the user save
        /// the result.
        /// </summary>
        private void tsmToolsBinaryToc3dnb_Click(object sender, EventArgs e)
        {
            SetSharedOpenFileDialog("Open Binary File", "Binary files |*.bin");
            sharedOpenFileDialog.FilterIndex = 0;
            sharedOpenFileDialog.FileName = "";
            if (sharedOpenFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            byte[] aSrc = File.ReadAllBytes(sharedOpenFileDialog.FileName);

            const ushort HCD_TYPE_APP = 3;
            const uint CRC32_POLYNOMIAL = 0x04c11db7;

            // Descriptors are looked for only at 64-byte boundaries, and each one is 64 bytes long
            // and starts with the 8-byte ASCII key.
            for (int i = 0; i < aSrc.Length; i += 64)
            {
                // Look for the descriptor key
                if (Encoding.ASCII.GetString(aSrc, i, 8) != "HCDKEY::")
                    continue;

                // Root descriptor
                byte[] aRootBin = aSrc.Skip(i).Take(64).ToArray();

                // Only application descriptors
                if (BitConverter.ToUInt16(aRootBin, 46) != HCD_TYPE_APP)
                    continue;

                uint dataOffset = BitConverter.ToUInt32(aRootBin, 36);

                // Data blob without its trailing crc32 dword
                byte[] aData = aSrc.Skip((int)dataOffset).Take(i + 64 - 4 - (int)dataOffset).ToArray();

                // Append crc32, encrypt, then append crc32 of the encrypted bytes
                byte[] aCrc32 = BitConverter.GetBytes(Utilities.crc32calc(aData, (uint)aData.Length, CRC32_POLYNOMIAL));
                // The output is encrypt(data + CRC32(data)) followed by the CRC32 of that
                // encrypted block. All CRCs use the same polynomial and are stored as BitConverter
                // bytes in the machine's byte order.
                byte[] aEncData = Utilities.encryptBytes(aData.Concat(aCrc32).ToList()).ToArray();
                byte[] aEncCrc32 = BitConverter.GetBytes(Utilities.crc32calc(aEncData, (uint)aEncData.Length, CRC32_POLYNOMIAL));
                byte[] aFinalDataStream = aEncData.Concat(aEncCrc32).ToArray();

                string newFilename = Path.ChangeExtension(sharedOpenFileDialog.FileName, "c3dnb");
                SetSharedSaveFileDialog("Save c3dnb File", "c3dnb Files (*.c3dnb)|*.c3dnb", newFilename);
                if (sharedSaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    newFilename = sharedSaveFileDialog.FileName;
                    try
                    {
                        // Any existing file is deleted before writing. Errors from the delete or
                        // the write are shown in a message box that includes the exception text.
                        if (File.Exists(newFilename))
                            File.Delete(newFilename);
                        File.WriteAllBytes(newFilename, aFinalDataStream);
                        MessageBox.Show(this, "The file was successfully converted and saved as:\r\n\r\n " + newFilename, "File Converted Successfully", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, string.Format("An error occurred saving the file.\r\n{0}", ex), "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // Only the first matching descriptor is converted. Returning here also skips the
                // not-found message, even if the save dialog was cancelled.
                return;
            }

            MessageBox.Show(this, "HCD_TYPE_APP descriptor type was not found in the binary file.", "Application Data Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Compares the text with the legacy data-server command-line argument, ignoring case.
        /// </summary>
        private bool isLegacyDataServer(string s) => s.Equals(commandLineArgLegacyDataServer, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Static so that code without a form instance can report a save failure. It shows the full
        /// exception text in a message box that has no owner window.
        /// </summary>
        internal static void showTransferException(Exception ex) => MessageBox.Show($@"An error occurred saving the project.{Environment.NewLine}{Environment.NewLine}{ex}",
            @"Error Saving Project",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);

        /// <summary>
        /// Paints checked toggle buttons with a light gray background so their state stays visible.
        /// While the mouse is over a button, the normal hover rendering is used instead.
        /// </summary>
        class CheckedToolStripRenderer : ToolStripProfessionalRenderer
        {
            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                // If the button is checked and the mouse is not over it, we want to paint the button
                // with a highlighted background.
                var button = e.Item as ToolStripButton;
                // Cursor.Position is in screen coordinates. It is converted to the owning strip's
                // client coordinates so it can be compared with button.Bounds, which use the same
                // coordinates.
                if (button != null && button.CheckOnClick && button.Checked && !button.Bounds.Contains(button.GetCurrentParent().PointToClient(Cursor.Position)))
                {
                    e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(Point.Empty, e.Item.Size));
                }
                else
                {
                    base.OnRenderButtonBackground(e);
                }
            }
        }


        /// <summary>
        /// Pairs a tab page with a list of values and the text they were parsed from. A null list
        /// is replaced by an empty one, so dataList is never null after construction.
        /// </summary>
        public class remoteDataType
        {
            public RadPageViewPage page { get; set; }
            public List<uint> dataList { get; set; }
            public string parsedString { get; set; }
            public remoteDataType(RadPageViewPage radPageViewPage, List<uint> data, string parsedInputString)
            {
                page = radPageViewPage;
                dataList = data ?? new List<uint>();
                parsedString = parsedInputString;
            }
        }

        /// <summary>
        /// A named entry for printing key images that owns its four bitmaps. Disposing the item
        /// disposes them, so callers must not keep using the bitmaps after Dispose.
        /// </summary>
        public class KeyPrintingListItem : IDisposable
        {
            public String Text { get; set; }
            public System.Drawing.Bitmap Image { get; set; }
            public System.Drawing.Bitmap Thumbnail { get; set; }
            public System.Drawing.Bitmap Template { get; set; }
            public System.Drawing.Bitmap GuideResource { get; set; }

            #region IDisposable Support
            /// <summary>
            /// Set after the first disposal so that later Dispose calls do nothing and the bitmaps
            /// are not disposed twice.
            /// </summary>
            private bool disposedValue = false;

            public KeyPrintingListItem(String Title, Bitmap LargeImage, Bitmap SmallImage, Bitmap TemplateImage, Bitmap GuideResourceString = null)
            {
                this.Text = Title;
                this.Image = LargeImage;
                this.Thumbnail = SmallImage;
                this.Template = TemplateImage;
                this.GuideResource = GuideResourceString;
            }

            /// <summary>
            /// List controls show the Text value, because they display an item through ToString.
            /// </summary>
            public override String ToString()
            {
                return this.Text;
            }

            /// <summary>
            /// GuideResource is optional and is disposed only when it is present. The other three
            /// bitmaps are disposed unconditionally.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    this.Image.Dispose();
                    this.Thumbnail.Dispose();
                    this.Template.Dispose();
                    this.GuideResource?.Dispose();
                    disposedValue = true;
                }

            }
            public void Dispose()
            {
                // Do not change this code.  Put cleanup code in Dispose(disposing As Boolean) above.
                Dispose(true);
                // No finalizer is declared here, so this only stops finalization of any derived
                // type.
                GC.SuppressFinalize(this);
            }
            #endregion
        }

        /// <summary>
        /// Keeps the recent-files list, with the newest file first, loaded from a single
        /// comma-separated setting. MRUsetting produces the string to store back into that setting.
        /// </summary>
        private class MRUitems
        {
            private readonly List<String> m_files = new List<string>();
            /// <summary>
            /// The constant that menuList checks the menu item count against.
            /// </summary>
            internal const byte MAXITEMS = 10;

            internal MRUitems()
            {
                // Empty entries are dropped, so an empty setting gives an empty list.
                m_files.AddRange(RenveLix.Properties.Settings.Default.MRUlist.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }

            /// <summary>
            /// Rebuilds the dropdown from scratch, so every item gets the handler once and old
            /// items are removed.
            /// </summary>
            internal void refreshDropDownItems(ToolStripItemCollection targetDropdown, EventHandler _handler)
            {
                targetDropdown.Clear();
                menuList(_handler).ForEach(m => targetDropdown.Add(m));
            }

            internal List<ToolStripMenuItem> menuList(EventHandler _handler)
            {
                List<ToolStripMenuItem> result = new List<ToolStripMenuItem>();

                // With no entries, a single disabled "None" item is shown so the menu is never
                // empty.
                if (m_files.Count == 0)
                {
                    var m = new ToolStripMenuItem()
                    {
                        Text = @"None",
                        Enabled = false,
                        Available = true
                    };
                    result.Add(m);
                }
                else
                {
                    for (int i = 0; i < m_files.Count && result.Count <= MAXITEMS; i++)
                    {
                        // Files that no longer exist are left out of the menu but stay in m_files,
                        // so they are still saved back to the setting.
                        if (File.Exists(m_files[i]))
                        {
                            ToolStripMenuItem m = new ToolStripMenuItem();
                            setToolStripMenuItem(ref m, m_files[i]);
                            m.Click += _handler;
                            result.Add(m);
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// The full path goes in Tag for the click handler and in the tooltip, while the menu
            /// text shows only the file name.
            /// </summary>
            private void setToolStripMenuItem(ref ToolStripMenuItem MenuItem, string MRUPath)
            {
                MenuItem.Tag = MRUPath;
                MenuItem.AutoToolTip = true;
                MenuItem.ToolTipText = MRUPath;
                MenuItem.Text = Path.GetFileName(MRUPath);
                MenuItem.Available = true;
                MenuItem.Enabled = true;
            }

            /// <summary>
            /// Moves or adds a file to the front of the list and rebuilds the dropdown. Paths that
            /// contain "\settings." or the common data folder are never recorded.
            /// </summary>
            internal void addNew(string newFileName, ToolStripItemCollection targetDropdown, EventHandler _handler)
            {
                if (newFileName.Contains(@"\settings.") || newFileName.Contains(Utilities.COMMONDATAFOLDER))
                    return;

                // The duplicate check ignores case, so the same path in different casing is moved
                // to the front instead of being added twice.
                int index = Array.FindIndex(m_files.ToArray(), t => t.Equals(newFileName, StringComparison.OrdinalIgnoreCase));
                if (!(index < 0))
                    m_files.RemoveAt(index);   // remove from position in MRU list and shuffle entries down.

                m_files.Insert(0, newFileName);
                refreshDropDownItems(targetDropdown, _handler);
            }

            /// <summary>
            /// Returns the folder of the newest entry, or the default save folder when the list is
            /// empty.
            /// </summary>
            internal string getRecentFolder()
            {
                if (m_files?.Count > 0)
                    return Path.GetDirectoryName(m_files[0]);
                return Utilities.DEFAULTSAVEFOLDER;
            }

            /// <summary>
            /// Joined with commas to match how the constructor splits the setting.
            /// </summary>
            internal string MRUsetting()
            {
                return string.Join(",", m_files.ToArray());
            }
        }

        /// <summary>
        /// A NumericUpDown with its spin buttons hidden that can also show and accept hexadecimal
        /// text.
        /// </summary>
        public class NumericUpDownWithoutButtons : NumericUpDown

        {
            /// <summary>
            /// Hides the first child control, which the existing comment identifies as the up-down
            /// buttons.
            /// </summary>
            public NumericUpDownWithoutButtons() : base()
            {
                // The Controls(0) is the internal UpDownButton control
                this.Controls[0].Visible = false;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // Clears to the window color before the base paint, so the area the hidden buttons
                // used does not show stale pixels.
                e.Graphics.Clear(SystemColors.Window);
                base.OnPaint(e);
            }

            /// <summary>
            /// Hidden from designer serialization, so the designer does not write a Maximum value
            /// into form code. The property still passes straight through to the base class.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public new decimal Maximum
            {
                get { return base.Maximum; }
                set { base.Maximum = value; }
            }

            /// <summary>
            /// In hex mode the value is shown as uppercase hex without a prefix, so 255 shows as
            /// "FF". Empty text is left empty instead of being filled in.
            /// </summary>
            protected override void UpdateEditText()
            {
                if (Hexadecimal)
                {
                    if (base.UserEdit)
                    {
                        HexParseEditText();
                    }

                    if (!String.IsNullOrEmpty(Text))
                    {
                        // ChangingText is set before Text is assigned, so that assignment is not
                        // treated as a user edit.
                        this.ChangingText = true;
                        Text = String.Format("{0:X}", Convert.ToUInt32(Value));
                    }
                }
                else
                {
                    Text = Value.ToString();
                }
            }

            /// <summary>
            /// Parses what the user typed and then reformats it, so the text always shows the
            /// accepted Value.
            /// </summary>
            protected override void ValidateEditText()
            {
                HexParseEditText();

                // Resync between the textbox and spinner: This is a hacky way to trigger a sync with the editing controls
                this.UpdateEditText();
            }

            /// <summary>
            /// Parses hex text with base 16, so "1A" gives 26, and decimal text with int.Parse.
            /// Empty text leaves Value unchanged.
            /// </summary>
            private void HexParseEditText()
            {
                try
                {
                    if (!string.IsNullOrEmpty(Text))
                    {
                        if (Hexadecimal)
                        {
                            Value = Convert.ToInt64(Text, fromBase: 16);
                        }
                        else
                        {
                            Value = int.Parse(Text);
                        }
                    }
                }
                catch
                {
                    // leave Value unaltered
                }
                finally
                {
                    // UserEdit is cleared even when parsing fails, so the same bad text is not
                    // parsed again, and the next format shows the old value.
                    UserEdit = false;
                }
            }
        }
    }
}
