/*
 * Handles the main form's project-level actions and several of its editors. These include saving
 * all open tabs into one .c3dna zip, closing a project, setting the short password value, and
 * choosing the vehicle background image and opacity. It also runs the port-info object lists: it
 * colours cells whose value and mask differ and edits numeric cells through a hexadecimal spinner.
 * It gathers firmware files into an ordered byte list for the upload form. The project path lives
 * in tcLightbar.Tag, where a TempExtension suffix marks a name that still needs a save location,
 * and each tab page carries its file object in its Tag, with page 0 holding the SystemFileType.
 * Most edits end in SetCaption, and the per-device change handlers ignore events while _bLoading
 * is set or another type's tab is current.
 */
#pragma warning disable CS0618, CS1573, CS1591, CS8019, BC42016, BC40056, BC30456, BC30491
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using RenveLix.Properties;
using static RenveLix.Serialise;
using static RenveLix.XMLFunc.XmlFunctions;
using BrightIdeasSoftware;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls.UI;
// ReSharper disable once CheckNamespace

namespace RenveLix
{
    public partial class frmMain
        : Form
    {
        /// <summary>
        /// Writes the tabs to a project zip. A null TabList means the whole open project, and only
        /// then does tcLightbar.Tag follow the chosen file. A supplied list writes just those files
        /// and leaves the project name and changed flag alone, unless the chosen path happens to
        /// equal the Tag.
        /// </summary>
        public void SaveTabsToProject(bool Prompt, List<BaseFileType> TabList = null, string sFileName = "")
        {
            try
            {
                // The active tab's edits are stored first so the zip picks them up from the page
                // tags.
                if (TabList == null)
                {
                    SaveCurrentTabFile();
                }
                // An explicit sFileName wins; otherwise the current project path in the Tag is the
                // target.
                var buffFile = string.IsNullOrEmpty(sFileName) ? Convert.ToString(tcLightbar.Tag) : sFileName;
                if (!string.IsNullOrEmpty(sFileName) && !CanAccess(buffFile))
                {
                    // A target that can't be accessed gets the temp suffix on the project name,
                    // which forces the save dialog below for a whole-project save.
                    if (!buffFile.EndsWith(TempExtension) && TabList == null)
                        tcLightbar.Tag += TempExtension;
                }
                // Repeats until an old target has been deleted or the user cancels. A failed
                // delete turns into a prompt for another location.
                while (true)
                {
                    // The dialog appears when asked for, or, with no explicit name, when the
                    // project has no name yet or only a temp one.
                    if (((string.IsNullOrEmpty(Convert.ToString(tcLightbar.Tag)) || tcLightbar.Tag.ToString().EndsWith(TempExtension) || Prompt) && string.IsNullOrEmpty(sFileName)) || Prompt)
                    {
                        // The dialog starts from the bare project name for a new or temp project,
                        // from sFileName when one was given, or else from the existing file.
                        if ((string.IsNullOrEmpty(sFileName) && !File.Exists(buffFile)) || tcLightbar.Tag.ToString().EndsWith(TempExtension))
                            sharedSaveFileDialog.FileName = Path.GetFileNameWithoutExtension(Convert.ToString(tcLightbar.Tag));
                        else if (!string.IsNullOrEmpty(sFileName))
                            sharedSaveFileDialog.FileName = sFileName;
                        else if (File.Exists(buffFile))
                            sharedSaveFileDialog.FileName = buffFile;
                        SetSharedSaveFileDialog("Save C3-DNA Project", "C3-DNA Project |*.c3dna", sharedSaveFileDialog.FileName);
                        var res = sharedSaveFileDialog.ShowDialog();
                        // Cancelling returns before anything is written, so the changed flag stays
                        // set; CloseProject relies on this.
                        if (res == DialogResult.OK)
                        {
                            buffFile = sharedSaveFileDialog.FileName;
                            if (TabList == null)
                            {
                                tcLightbar.Tag = buffFile;
                            }
                        }
                        else
                            return;
                    }
                    try
                    {
                        // Any existing file is removed first so the zip is written fresh.
                        if (File.Exists(buffFile))
                            File.Delete(buffFile);
                        break;
                    }
                    catch (Exception e)
                    {
                        // A failure while already prompting is reported and the save is abandoned.
                        // Otherwise the next pass prompts, starting from just the file name so the
                        // user can pick another folder.
                        if (Prompt)
                        {
                            HandleError(e);
                            return;
                        }
                        Prompt = true;
                        buffFile = Path.GetFileName(buffFile);
                    }
                }

                // Each page's Tag holds its BaseFileType, so page order becomes file order in the
                // zip.
                if (TabList == null) TabList = tcLightbar.Pages.Select(page => (BaseFileType)page.Tag).ToList();
                // ShortPw is the numeric password value; 0 stands for no password, as set by the
                // password and close handlers.
                Utilities.SaveFilesToZip(TabList.ToArray(), false, buffFile, ShortPw.ToString(), null);

                if (!string.IsNullOrEmpty(buffFile)) UpdateRecentFiles(buffFile);

                // The project is marked clean only when the written file is the current project,
                // not for exports to another path.
                if (Convert.ToString(tcLightbar.Tag) == buffFile)
                {
                    ProjectChanged = false;
                    SetCaption(false);
                }
            }
            catch (Exception e) { HandleError(e); }
        }

        private void SetUpdatePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using frmSetPassword frmSetPW = new frmSetPassword();
            frmSetPW.ShowDialog(this);
            if (frmSetPW.DialogResult == DialogResult.OK)
            {
                // An empty password clears protection by storing 0; any other text is reduced to a
                // numeric value by getPWcrc.
                if (string.IsNullOrEmpty(frmSetPW.txtPassword.Text))
                {
                    ShortPw = 0;
                }
                else
                {
                    ShortPw = Utilities.getPWcrc(frmSetPW.txtPassword.Text);
                }
                SetCaption();
            }
        }

        private void CloseProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With unsaved changes the user picks Yes (save), No (discard) or anything else
            // (cancel the close).
            if (ProjectChanged)
            {
                using (frmSaveDialog tForm = new frmSaveDialog())
                {
                    tForm.fileName = Convert.ToString(tcLightbar.Tag);
                    tForm.ShowDialog();
                    switch (tForm.DialogResult)
                    {
                        case DialogResult.Yes:
                            // The save prompts for a path only when the dialog returned no file
                            // name.
                            SaveTabsToProject(string.IsNullOrEmpty(tForm.fileName));
                            // ProjectChanged still true means the save was cancelled or failed, so
                            // the project stays open.
                            if (ProjectChanged) return;
                            break;
                        case DialogResult.No:
                            break;
                        default:
                            return;
                    }
                }
            }
            Utilities.WriteTransferLog("Closing project");
            ProjectChanged = false;
            // An empty Tag makes the next save of a new project open the save dialog.
            tcLightbar.Tag = "";
            tcLightbar.Pages.Clear();
            currentFile = null;
            // Raises the page-changed handler by hand, since clearing the pages leaves no
            // selection.
            tcLightbar_SelectedPageChanged(new object(), EventArgs.Empty);
            ResetInitialTabs();
            // The password and read-only mode belong to the closed project and are reset with it.
            ShortPw = 0;
            IsReadOnlyMode = false;
            SetCaption(false);
        }

        private void updateDeviceText(object sender, EventArgs e)
        {
            // Skipped during loading so setting the menu ticks from a file doesn't write back to
            // it or mark the project changed.
            if (_bLoading) return;
            // Page 0 always holds the system file, whose flags are saved with the project.
            var buffSystem = (SystemFileType)tcLightbar.Pages[0].Tag;
            buffSystem.showDeviceName = showDeviceNamesToolStripMenuItem.Checked;
            buffSystem.showDeviceAddress = showDeviceAddressesToolStripMenuItem.Checked;
            containerSystem.UpdateThumbnailText(buffSystem.showDeviceAddress, buffSystem.showDeviceName);
            SetCaption();
        }

        private void changeVehicleImage(object sender, EventArgs e)
        {
            // Each menu item's Tag holds its image index: 0 asks for a custom image file, and n
            // picks built-in image Vehicles[n-1].
            var sItem = (ToolStripMenuItem)sender;
            var buffSystem = (SystemFileType)tcLightbar.Pages[0].Tag;
            var buffInt = Convert.ToInt32(sItem.Tag);
            var vehicleIndex = (byte)buffInt;
            var vehicleImg = getVehicleImage(vehicleIndex);
            if (vehicleIndex == 0)
            {
                SetSharedOpenFileDialog("Select a Vehicle Image", @"Image files (JPEG, PNG)|*.jpg; *.jpeg; *.jpe; *.jfif; *.png");

                // Cancelling the file dialog leaves the background and menu ticks as they were.
                if (sharedOpenFileDialog.ShowDialog() == DialogResult.Cancel) return;
                vehicleImg = (Bitmap)Image.FromFile(sharedOpenFileDialog.FileName);
                buffSystem.VehicleCustomImageBitmap = vehicleImg;
            }

            // No image, such as when no tabs are open, leaves everything unchanged.
            if (vehicleImg is null) return;
            containerSystem.ChangeBackground(vehicleImg);
            foreach (ToolStripMenuItem menuItem in selectBackgroundImageToolStripMenuItem.DropDownItems)
                if (menuItem.Tag.ToString() != "-1") menuItem.Checked = sender.Equals(menuItem);

            buffSystem.VehicleImageIndex = vehicleIndex;
            // Picking a built-in image clears the stored custom image name.
            if (vehicleIndex > 0) buffSystem.VehicleCustomImage = "";

            SetCaption();
        }

        private void changeVehicleOpacity(object sender, EventArgs e)
        {
            // The clicked item's Tag holds the opacity value passed to the background.
            containerSystem.ChangeBackgroundOpacity(Convert.ToDouble(((ToolStripMenuItem)sender).Tag));
            foreach (ToolStripMenuItem opacityItem in selectBackgroundOpacityToolStripMenuItem.DropDownItems)
                opacityItem.Checked = sender.Equals(opacityItem);
            SetCaption();
        }

        /// <summary>
        /// Returns the custom bitmap from the system file for index 0, or Vehicles[Index - 1]
        /// otherwise; for example, Index 3 gives Vehicles[2]. With no pages open it returns null.
        /// </summary>
        private Bitmap getVehicleImage(byte Index)
        {
            Bitmap buffImg = null;
            if (tcLightbar.Pages.Count > 0)
            {
                if (Index == 0)
                {
                    var buffSystem = (SystemFileType)tcLightbar.Pages[0].Tag;
                    buffImg = buffSystem.VehicleCustomImageBitmap;
                }
                else
                {
                    buffImg = Vehicles[Index - 1];
                }
            }
            return buffImg;
        }

        /// <summary>
        /// Reads an XML index from the common data folder and returns its file names in lower case.
        /// A missing index gives an empty list, and a read or parse error is printed to the console
        /// and returns whatever was gathered before it.
        /// </summary>
        private List<string> getFilenames(string indexName)
        {
            var fileList = new List<string>();
            if (!File.Exists(Utilities.COMMONDATAFOLDER + indexName)) return fileList;
            try
            {
                xmlIndex files = null;
                // FileShare.None keeps other writers and readers out while the index is parsed.
                using (var fstream = new FileStream(Utilities.COMMONDATAFOLDER + indexName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    var serializer = new System.Xml.Serialization.XmlSerializer(typeof(xmlIndex),
                        new[] { typeof(List<FileDetails>) });
                    files = (xmlIndex)serializer.Deserialize(fstream);
                    fstream.Close();
                    foreach (var filedata in files.filelist)
                    {
                        fileList.Add(filedata.File.ToLower());
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return fileList;
        }

        private void StartOnlineDesignIndexing(object sender, EventArgs e)
        {
            using (FrmIndexFolder Indexer = new FrmIndexFolder())
            {
                Indexer.patterns = patterns;
                Indexer.PW = Hazpass;
                Indexer.ShowDialog();
            }
        }

        /// <summary>
        /// The UA_RAU flag is checked first, so a user with both flags gets no suffix. Only UA_REU
        /// alone adds "-eu", for example FolderDesigns + "-eu".
        /// </summary>
        private string GetRegionDesignsFolder()
        {
            var regionString = "";
            if ((UserAuth & UA_RAU) != 0) regionString = "";

            else if ((UserAuth & UA_REU) != 0) regionString = "-eu";

            return Utilities.FolderDesigns + regionString;
        }

        private void OpenDesignBrowser(object sender, EventArgs e)
        {
            AnimationOff();
            using (var frmDesigns = new DesignBrowser())
            {
                frmDesigns.patterns = patterns;
                // The browser's server path is the data server plus the region's designs folder,
                // ending in a slash.
                frmDesigns.RemoteServer = DataServer + GetRegionDesignsFolder() + "/";
                frmDesigns.ShowDialog(this);
                if (frmDesigns.DialogResult == DialogResult.OK)
                {
                    Utilities.WriteTransferLog("Opening Online Design (" + ((UserAuth & UA_LIB) != 0 ? "Auth=Yes" : "Auth=No") + ").");
                    OpenNewProject(frmDesigns.fileUnpacked);
                    // The temp suffix marks the opened design as unsaved, so the next save asks
                    // where to put it.
                    tcLightbar.Tag = frmDesigns.selectedFileName + TempExtension;
                    // Clearing the selection first makes the following assignment a real change
                    // even if the same page was selected.
                    tcLightbar.SelectedPage = null;
                    // Selects the first page in a group, else page 0 if its tab is visible, else
                    // page 1, else nothing.
                    tcLightbar.SelectedPage = tcLightbar.Pages.FirstOrDefault(page => ((BaseFileType)page.Tag).IsInGroup) ?? (tcLightbar.Pages[0].Item.IsElementVisible ? tcLightbar.Pages[0] :
                        tcLightbar.Pages.Count > 1 ? tcLightbar.Pages[1] : null);
                }
            }
            if (tcLightbar.CanFocus) tcLightbar.Focus();
        }

        /// <summary>
        /// Fills both combos with the numeric value of each lightbar entry. The duplicate check is
        /// made only on cbLengthMin, so the two lists stay identical as long as they start out
        /// identical.
        /// </summary>
        internal void populateMinMaxLength(ComboBox cbLengthMin, ComboBox cbLengthMax)
        {
            for (var i = 0; i < ucPursuit.cmbLightbars.Items.Count; i++)
            {
                if (!cbLengthMin.Items.Contains(NumericHelper.Val(ucPursuit.cmbLightbars.Items[i].ToString())))
                {
                    cbLengthMin.Items.Add(NumericHelper.Val(ucPursuit.cmbLightbars.Items[i].ToString()));
                    cbLengthMax.Items.Add(NumericHelper.Val(ucPursuit.cmbLightbars.Items[i].ToString()));
                }
            }
        }

        /// <summary>
        /// Marks a cell yellow when Input differs from Mask, and gives it red text when Mask, read
        /// as hexadecimal, is zero; for example "00" turns red. A Mask that isn't valid hex throws.
        /// </summary>
        private void setMaskColouring(ref FormatCellEventArgs e, string Input, string Mask)
        {
            if (Input != Mask)
            {
                e.SubItem.BackColor = Color.Yellow;
            }

            if (Convert.ToUInt64(Mask, 16) is 0)
            {
                e.SubItem.ForeColor = Color.Red;
            }
        }

        internal void olvPortInfo_CellFormat(object sender, FormatCellEventArgs e)
        {
            var localData = (Ports)e.Model;
            // The background is reset on every format call so yellow shows only where the current
            // values differ.
            e.SubItem.BackColor = Color.White;
            switch (e.Column.AspectName)
            {
                case "AddrDisp":
                {
                    // An address of 0 is shown in red text.
                    if (localData.AddrDisp is 0)
                    {
                        e.SubItem.ForeColor = Color.Red;
                    }
                    break;
                }
                case "Inputs":
                {
                    setMaskColouring(ref e, localData.Masks, localData.Inputs);
                    break;
                }
                case "ValueStatus":
                {
                    setMaskColouring(ref e, localData.MaskStatus.ToString(), localData.ValueStatus.ToString());
                    break;
                }
            }
        }

        internal void olvPortInfo_CellEditStarting(object sender, CellEditEventArgs e)
        {
            // Inputs and Masks keep the list's own editor; every other column is edited as a
            // hexadecimal number.
            if (e.Column.AspectName is not "Inputs" and not "Masks")
            {
                var nud = new NumericUpDownWithoutButtons();

                nud.SetBounds(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width,
                    e.CellBounds.Height);
                nud.Font = ((ObjectListView)sender).Font;
                nud.Minimum = 0;
                nud.Hexadecimal = true;
                // AddrDisp is limited to 0x3FFF (16383); other columns accept any 32-bit unsigned
                // value.
                nud.Maximum = e.Column.AspectName is "AddrDisp" ? 0x3FFF : uint.MaxValue;
                nud.Value = Convert.ToDecimal(e.Value);
                // Selects the start of the value's text so typing replaces it.
                nud.Select(0, nud.Value.ToString().Length);
                e.Control = nud;
            }
        }

        internal void olvPortInfo_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            // A cancelled edit only disposes of the spinner; the row data is left unchanged.
            if (e.Cancel)
            {
                e.Control.Dispose();
                return;
            }

            e.Control.Visible = false;
            var rowData = (Ports)e.RowObject;
            switch (e.Column.AspectName)
            {
                case "AddrDisp":
                {
                    // The spinner caps AddrDisp at 0x3FFF, so the value fits in a UInt16.
                    rowData.AddrDisp = Convert.ToUInt16(((NumericUpDown)e.Control).Value);
                    break;
                }
                case "Inputs":
                {
                    rowData.Inputs = Convert.ToString(e.NewValue);
                    // Setting Masks to the same text as Inputs keeps the two equal, so the cell
                    // isn't coloured as differing.
                    rowData.Masks = Convert.ToString(e.NewValue);
                    break;
                }
                case "ValueStatus":
                {
                    rowData.ValueStatus = Convert.ToUInt32(((NumericUpDown)e.Control).Value);
                    // MaskStatus follows ValueStatus for the same reason.
                    rowData.MaskStatus = rowData.ValueStatus;
                    break;
                }
            }

            ((dynamic)sender).RefreshObjects(((dynamic)sender).Objects);
            SetCaption();
            // A J-box port change makes the J-box control recheck its data-loss timeout.
            if (currentType() == "v2jbox") ucJBox.checkDataLossTimeout();
        }

        private void SharedLogicEditor_Changed(object sender, EventArgs e)
        {
            SetCaption();
        }

        /// <summary>
        /// Rebuilds localFolderPatterns from the patterns subfolder of the default save folder.
        /// </summary>
        internal void refreshLocalFolderPatterns()
        {
            localFolderPatterns = new List<PatternData>();
            var localfolderPath = Utilities.DEFAULTSAVEFOLDER + "patterns" + Path.DirectorySeparatorChar;
            // The first time the folder is created, pattern files in the save folder are moved
            // into it. A failed move is printed and the remaining files stay where they are.
            if (!Directory.Exists(localfolderPath))
            {
                Directory.CreateDirectory(localfolderPath);
                try
                {
                    foreach (var s in Directory.GetFiles(Utilities.DEFAULTSAVEFOLDER).Where(file => file.EndsWith(Utilities.PATTERNEXTENSION)))
                    {
                        File.Move(s, Path.Combine(localfolderPath, Path.GetFileName(s)));
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
            var dir = new DirectoryInfo(localfolderPath);
            foreach (FileInfo file in dir.GetFiles("*.c3dnp"))
            {
                // A zip that can't be read gives null and is skipped; otherwise only the first
                // device other than the system file becomes a pattern entry.
                var files = Utilities.GetFilesFromZip(file.FullName, patterns, false)?.DevicesWithoutSystem;
                if (files?.Count > 0)
                {
                    localFolderPatterns.Add(new PatternData((PatternDataCondensed)files[0], patterns));
                }
            }
        }

        internal void olvPortStartRightClick(object sender, CellRightClickEventArgs e)
        {
            // The edit item works on one row, since the click handler opens the dialog for the
            // single selected port.
            EditControlParametersToolStripMenuItem.Enabled = ((ObjectListView)sender).SelectedObjects.Count == 1;
        }

        internal void EditControlParametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ObjectListView olv;
            string buffType;
            // Picks the list and the type label from the current tab. Touch and matrix share
            // olvTouchAdvanced and differ only in the label; any other type does nothing.
            switch (currentType())
            {
                case "v2jbox":
                {
                    olv = ucJBox.olvJBoxPortInfo;
                    buffType = "JBOX";
                } break;
                case "v2touch":
                {
                    olv = ucTouchMatrix.olvTouchAdvanced;
                    buffType = "TOUCH";
                } break;
                case "v2matrix":
                {
                    olv = ucTouchMatrix.olvTouchAdvanced;
                    buffType = "MATRIX";
                } break;
                default: return;
            }

            using frmAMVS2 frmTempReferenceNode = new frmAMVS2((Ports)olv.SelectedObject, ref patterns, buffType);
            frmTempReferenceNode.ShowDialog();
            if (frmTempReferenceNode.DialogResult == DialogResult.OK)
            {
                // On OK the returned port data is selected, all rows are refreshed and the project
                // caption is updated.
                olv.SelectedObject = frmTempReferenceNode.GenericPortData;
                olv.RefreshObjects((IList)olv.Objects);
                SetCaption();
                if (currentType() == "v2jbox") ucJBox.checkDataLossTimeout();
            }
        }

        /// <summary>
        /// This and the handlers below mark the project changed only for their own device type, and
        /// never while a file is loading.
        /// </summary>
        private void sirenChangedEvent(object sender, EventArgs e)
        {
            if (currentType() != "v2siren") return;
            if (!_bLoading) SetCaption();
        }

        private void switchNodeChangedEvent(object sender, EventArgs e)
        {
            if (currentType() != "v2switch") return;
            if (!_bLoading) SetCaption();
        }
        private void JBox2ChangedEvent(object sender, EventArgs e)
        {
            if (currentType() != "v2jbox2") return;
            if (!_bLoading) SetCaption();
        }
        
        private void keypadChangedEvent(object sender, EventArgs e)
        {
            if (currentType() != "v2keypad") return;
            if (!_bLoading) SetCaption();
        }

        private void touchMatrixChangedEvent(object sender, EventArgs e)
        {
            // One handler covers both touch and matrix tabs, which share a control.
            if (currentType() != "v2touch" && currentType() != "v2matrix") return;
            if (!_bLoading) SetCaption();
        }

        private void CalibrateMatrixDisplayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.WriteTransferLog("*** Calibrating matrix display...");
            // The uploader gets no upload list here, only the pattern data and shared USB link.
            using (FrmUploadHazCANdata Uploader = new FrmUploadHazCANdata())
            {
                Uploader.patternRef = patterns;
                Uploader.sharedUSB = shared_USB;
                Uploader.ShowDialog();
            }
        }

        private void UploadFiles(string[] sFileNames)
        {
            try
            {
                // Files are uploaded in this order: boot, app, config, then log.
                var typeOrder = new List<FrmUploadHazCANdata.HCD_TYPES> { FrmUploadHazCANdata.HCD_TYPES.HCD_TYPE_BOOT, FrmUploadHazCANdata.HCD_TYPES.HCD_TYPE_APP, FrmUploadHazCANdata.HCD_TYPES.HCD_TYPE_CFG, FrmUploadHazCANdata.HCD_TYPES.HCD_TYPE_LOG };
                var buffList = new List<byte[]>();
                // Missing files and files whose CRC check fails are dropped without a message.
                var fileData = sFileNames.Where(File.Exists).Select(f => new FrmUploadHazCANdata.FirmwareInfo(f)).Where(f => f.CRCpass).ToList();
                if (fileData?.Count > 0)
                {
                    fileData.Sort(Comparer<FrmUploadHazCANdata.FirmwareInfo>.Create(delegate (FrmUploadHazCANdata.FirmwareInfo o1, FrmUploadHazCANdata.FirmwareInfo o2)
                    {
                        var i1 = typeOrder.IndexOf(o1.HCDType);
                        var i2 = typeOrder.IndexOf(o2.HCDType);
                        // Sorts by position in typeOrder, then by name. For example app "B", cfg
                        // "A" and boot "C" sort as boot "C", app "B", cfg "A". A type not in the
                        // list has index -1 and sorts first.
                        return i1 < i2 ? -1 : (i1 == i2 ?
                            string.Compare(o1.Name, o2.Name, StringComparison.CurrentCulture) : 1);
                    }));
                    // Each file's CRC is checked and taken off, and each of its parts gets a row.
                    var parts = new UploadPartsCollector { uploadBuffer = buffList };
                    fileData.ForEach(o => parts.AddParts(o.FileBuffer));
                    // The log names every file passed in, including any that were dropped.
                    Utilities.WriteTransferLog("*** Uploading encrypted file" + (sFileNames.Length == 1 ? "" : "s") + " '" + String.Join(", ", sFileNames) + "'...");
                    // Uploads without the project password and without auto-upload.
                    UploadByteArray(buffList, false, false);
            }
            }
            catch (IOException) { MessageBox.Show("An error occurred reading the binary file. Please check the file is accessible.", "IO Exception", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            catch (Exception ex) { MessageBox.Show("An error occurred." + ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Sends the byte arrays to the upload form; an empty list opens nothing.
        /// </summary>
        private void UploadByteArray(List<byte[]> buffList, bool UseProjectPassword, bool AutoUpload)
        {
            var finalBytes = new List<byte[]>();
            // The form gets its own list holding the same arrays, so the caller's list is left as
            // it was.
            buffList.ForEach(bin => finalBytes.Add(bin));
            if (finalBytes.Count > 0)
            {
                using var frmUpload = new FrmUploadHazCANdata()
                {
                    shortPW = UseProjectPassword ? ShortPw : 0,
                    uploadByteList = finalBytes,
                    patternRef = patterns,
                    sharedUSB = shared_USB,
                    usbInterface = ucUSB
                    , bAutoUpload = AutoUpload
                };
                frmUpload.ShowDialog(this);
                // After the upload form closes, the USB control is reset whatever the result.
                ucUSB.resetUSBAfterUpload(0);
            }
        }
    }
}
