/*
 * Runs the main form's startup and its project handling. When the form is first shown it picks the
 * data server, derives a machine code from the drive serial number, and works out the
 * authorisation bits from the stored setting or the server's update XML. It then applies the
 * region and menu availability, opens any project or binary files passed on the command line, and
 * starts the costs download. implementNewAuthorisationLevel is the one place that turns UserAuth
 * into menu and child-control state, and it runs again on every region change. Opening a project
 * clears the tabs, checks the version and password, adds one page per device and makes sure a
 * SYSTEM page sits at index 0, whose SystemFileType Tag the alert code reads.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls.UI;

namespace RenveLix
{
    using static RenveLix.Serialise;

    public partial class frmMain : System.Windows.Forms.Form
    {

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // Check if command line parameters are set
            useLegacyDataServer = ConversionHelper.CommandLineArgs.Any(arg => arg.ToLower() == "-local");
            // The "-local" argument is matched case-insensitively, so "-LOCAL" also selects
            // RemoteDataServerOld.
            DataServer = useLegacyDataServer ? Utilities.RemoteDataServerOld : Utilities.RemoteDataServer;

            // Check if data server has changed - if so, delete local indices
            if (Properties.Settings.Default.LastUsedServer != DataServer)
            {
                // Local indices and pattern definitions came from the previous server, so they are
                // dropped and fetched again from the new one.
                DesignBrowser.DeleteLocalIndex();
                RenveLix.Update.DeletePatternDefs();
                Properties.Settings.Default.LastUsedServer = DataServer;
            }

            // Check if the release notes have been displayed
            if (string.IsNullOrEmpty(Properties.Settings.Default.ReleaseNotesShown) || Assembly.GetExecutingAssembly().GetName().Version.CompareTo(Version.Parse(Properties.Settings.Default.ReleaseNotesShown)) > 0)
            {
                Properties.Settings.Default.ReleaseNotesShown = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                tsmViewReleaseNotes.PerformClick();
            }

            // Ensure a patterns file exists
            cUpdate = new Update() { Remote_Location = DataServer, formReference = this };
            // The patterns file must exist before patternParse is built on the next line.
            cUpdate.EnsurePatternsFileExists();
            patterns = new patternParse();

            // Create callbacks for custom control alert messages
            ucPursuit = new ucPursuit();
            // These controls must exist before implementNewAuthorisationLevel runs further down,
            // because it calls setNewAuthLevel on each of them.
            ucVantage = new ucVantage();
            ucS21 = new ucS21();

            // Get Serial Number
            string strSerialNo = string.Empty;
            try
            {
                // The serial number comes through the COM Scripting.FileSystemObject for the drive
                // the program runs from. Any failure, or a drive that is not ready, leaves
                // strSerialNo empty.
                dynamic objFSO = Activator.CreateInstance(Type.GetTypeFromProgID("Scripting.FileSystemObject"));
                dynamic objDrive = objFSO.GetDrive(objFSO.GetDriveName(AppDomain.CurrentDomain.BaseDirectory));

                if (objDrive.IsReady)
                {
                    strSerialNo = Convert.ToString(objDrive.SerialNumber);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            // Allow option to force an elevated software level
            byte[] ary = System.Text.Encoding.ASCII.GetBytes(strSerialNo + "X");
            // The displayed code is a CRC over every byte except the appended "X" (length - 1).
            // The validation CRC below covers the whole array, so the two values differ even
            // though they start from the same bytes.
            UserCode = Utilities.crc32calc(ary, (uint)(ary.Length - 1), 79764919U);
            // Shown as eight upper-case hex digits. Example: a code of 0xAB12 becomes "0000AB12".
            // This string is what the MAC entries in the update XML are compared against.
            _userCodeStr = Convert.ToString(UserCode, 16).ToUpper().PadLeft(8, '0');
            tsmAdvancedAccess.Tag = "Authorisation requested: " + _userCodeStr;

            // Work out auth from the stored setting
            uint theCRC = Utilities.crc32calc(ary, (uint)ary.Length, 79764919U);
            UserAuth = theCRC ^ Properties.Settings.Default.UserAuthSetting;
            // The stored value only counts if its top 16 bits repeat its bottom 16 bits once the
            // CRC has been XORed off. Example: bits 0x0005 are saved as 0x00050005 ^ crc, and
            // XORing with crc again gives 0x00050005, where 0x0005 == 0x0005, so the bits are
            // kept. Any other pattern gives 0.
            UserAuth = ((UserAuth >> 16 == (UserAuth & (uint)0xFFFF)) ? (UserAuth & UA_AUTH_MASK) : 0);

            // When the update XML can be loaded, the server list replaces whatever the stored
            // setting gave. When it is null, the value decoded above stays in force.
            var macXML = cUpdate.LoadUpdateXML();
            if (macXML != null)
            {
                // Check if the system is in the authorisation area and remove specific auth level if it is
                UserAuth = 0;
                System.Xml.XmlNodeList nodeList = macXML.SelectNodes("//MAC");
                foreach (System.Xml.XmlNode node in nodeList)
                {
                    // The first MAC node whose text equals the hex user code decides the bits.
                    // With no match, UserAuth stays 0.
                    if (node.InnerText == _userCodeStr)
                    {
                        // The "bits" attribute is read as hex. A missing attribute is treated as
                        // "0", and text that does not parse also gives 0.
                        if (!uint.TryParse(node.Attributes["bits"] != null ? node.Attributes["bits"].Value : "0",
                            NumberStyles.HexNumber, null,
                            out UserAuth))
                        {
                            UserAuth = 0;
                        }
                        break;
                    }
                }

                // Masking happens before saving, so only bits inside UA_AUTH_MASK are written back
                // to the setting.
                UserAuth &= UA_AUTH_MASK;

                // Save the new UA and updated checksum
                Properties.Settings.Default.UserAuthSetting = (UserAuth | UserAuth << 16) ^ theCRC;
                // Saved as the low half repeated in the high half, XORed with theCRC. This is the
                // form the check on the next start decodes.
                Properties.Settings.Default.Save();
            }

            // force the region based on the computer time zone
            tsmOptionsRegionAU.Checked = TimeZoneInfo.Local.BaseUtcOffset.Hours >= 5;
            tsmOptionsRegionEU.Checked = TimeZoneInfo.Local.BaseUtcOffset.Hours < 5;

            // Apply the region to the authorisation bits
            if (tsmOptionsRegionAU.Checked) UserAuth = (UserAuth & ~UA_REGION_MASK) | UA_RAU;
            if (tsmOptionsRegionEU.Checked) UserAuth = (UserAuth & ~UA_REGION_MASK) | UA_REU;

            // Set up UI based on authorisation level
            implementNewAuthorisationLevel();


            // Create callback for whenever pattern definition file update is detected
            cUpdate.PatternUpdated += CUpdate_PatternUpdated;

            // Check for updates (startup default is false)
            if (Properties.Settings.Default.AutomaticallyCheckForUpdates)
            {
                // Automatic update checks only start when the saved setting allows them.
                // implementNewAuthorisationLevel forces that setting on for users without UA_ENG.
                cUpdate.StartUpdateTimer();
            }

            SetCaption(false, null);

            // Show and bring window to front
            this.tcLightbar.Visible = true;
            this.panWelcome.BringToFront();

            RefreshToolstripAvailability();
            refreshLocalFolderPatterns();

            // Create callback for whenever USB device is detected
            ucUSB = new uc_frmMain_usb_Interface(ref shared_USB, this);

            // Runs after the PatternUpdated handler is attached and the tabs are set up.
            cUpdate.ShowPatternUpdatedMessage();

            // Only arguments that name existing files are used. Extensions are compared
            // case-sensitively, so ".C3DNA" matches neither branch.
            foreach (string arg in ConversionHelper.CommandLineArgs.Where(arg => File.Exists(arg)))
            {
                try
                {
                    if (File.Exists(arg))
                    {
                        if (Path.GetExtension(arg) == ".c3dna") // project name?
                        {
                            // A .c3dna argument replaces all open tabs with the project. A .c3dnb
                            // argument goes through the dropped-file path instead.
                            tcLightbar.Pages.Clear();
                            OpenNewProject(arg);
                        }
                        else if (Path.GetExtension(arg) == ".c3dnb")
                        {
                            OpenDroppedFile(new[] { arg });
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one argument is only written to the console, and the loop
                    // carries on with the next file.
                    Console.WriteLine(ex.ToString());
                }
            }

            // Load the local and server side costings for what is available
            DownloadCosts();
        }

        /// <summary>
        /// Rebuilds the parsed patterns whenever Update reports a new pattern definition file, so
        /// later unpacking uses the new definitions.
        /// </summary>
        private void CUpdate_PatternUpdated(object sender, EventArgs e)
        {
            patterns = new patternParse();
        }

        /// <summary>
        /// Costs are only loaded for users holding UA_TRP, and the region's designs folder decides
        /// which costs file is fetched. Without that bit the local copy is deleted. Any exception,
        /// including a failed delete, is reported in a message box.
        /// </summary>
        private void DownloadCosts()
        {
            try
            {
                // The local copy lives under LocalApplicationData\ESG\<product> and keeps the
                // costs file name with an ".index" extension, the same name used for the download.
                string costsLocalPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ESG\\" + Application.ProductName + "\\" + Path.ChangeExtension(Utilities.CostsFileName, ".index");
                if ((UserAuth & UA_TRP) != 0)
                {
                    WebClient client = new WebClient();
                    client.Headers.Add("User-Agent", "Mozilla/4.0 (compatible; MSIE 8.0)");
                    client.Headers.Add(HttpRequestHeader.Cookie, "");
                    // A fresh CostsFileType bound to the local path is created on every call, so a
                    // region change starts from the local file again.
                    Utilities.costs = new CostsFileType(costsLocalPath);

                    client.DownloadDataCompleted += (sender, e) =>
                    {
                        // The downloaded costs take effect at once and a valid file is kept locally
                        new CostsDownload { costsLocalPath = costsLocalPath }.OnDownloadCompleted(sender, e);

                        // Refresh the currently selected tab in case it contains devices affected by COG
                        ICostControl iCost = tcLightbar.SelectedPage?.Controls[0] as ICostControl;

                        if (iCost != null)
                        {
                            // Only the page shown when the download finishes is refreshed, and
                            // only if its first control implements ICostControl.
                            iCost.RefreshCosts();
                        }
                    };
                    client.DownloadDataAsync(new Uri(DataServer + GetRegionDesignsFolder() + "/" + Path.ChangeExtension(Utilities.CostsFileName, ".index"))); // It's okay to download asynchonously since the main screens will implement update COG when data has come back
                    // Loads the local copy straight away, so costs are available before the
                    // asynchronous download returns.
                    Utilities.costs.Refresh("", dbRemote: false);
                }
                else
                    File.Delete(costsLocalPath);  // Remove local file when not authorised
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, $"An error occurred with the costings.\r\n\r\n{ex}", "Costings Error",
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets the region bits from whichever menu item was clicked. Any sender other than the AU
        /// item is treated as EU.
        /// </summary>
        private void Region_Click(object sender, EventArgs e)
        {
            // Work out users country
            if (sender == tsmOptionsRegionAU)
            {
                tsmOptionsRegionAU.Checked = true;
                tsmOptionsRegionEU.Checked = false;
                // Replaces only the region bits, keeping the rest of UserAuth, then reapplies the
                // UI state.
                UserAuth = (UserAuth & ~UA_REGION_MASK) | UA_RAU;
                implementNewAuthorisationLevel();
            }
            else
            {
                tsmOptionsRegionAU.Checked = false;
                tsmOptionsRegionEU.Checked = true;
                UserAuth = (UserAuth & ~UA_REGION_MASK) | UA_REU;
                implementNewAuthorisationLevel();
            }

            // Load the data per region
            DownloadCosts();

            // Delete local design index
            DesignBrowser.DeleteLocalIndex();
        }

        /// <summary>
        /// Turns the current UserAuth bits into UI state. Call it again after any change to
        /// UserAuth, as startup and Region_Click do.
        /// </summary>
        private void implementNewAuthorisationLevel()
        {
            // Check for any tab pages that should have been hidden due to authorisation level
            foreach (RadPageViewPage rPage in tcLightbar.Pages)
            {
                // Pages that carry a Tag are re-enabled here, before the per-level rules below
                // run.
                if (rPage.Tag != null)
                    rPage.Enabled = true;
            }
            Utilities.WriteTransferLog("Implementing new authorisation level: " + getAuthString() + ".");

            // Enable/disable functions based on authorisation level
            tsmToolsUploadOnlineDesigns.Available = tsmLastUploaded.Available = (UserAuth & UA_ENG) != 0;
            tsmRedPill.Available = tsmBluePill.Available = (UserAuth & UA_ENG) != 0;
            setAlertMessageToolStripMenuItem.Available = tcLightbar.Pages.Count > 0;
            tsmDebugMode.Available = (UserAuth & UA_ENG) != 0;
            tsmDebugMode.Checked = Properties.Settings.Default.bDebugMode;
            // Applies the stored debug mode through the menu handler, so its side effects match
            // the restored check state.
            DebugModeToolStripMenuItem_Click(tsmDebugMode, EventArgs.Empty);
            tsmOptionsIncludeXML.Available = true;
            tsmOptionsTransferLogging.Available = true;
            tsmControlSpy.Available = (UserAuth & UA_ENG) != 0;
            tsmToolsCalibrateMatrix.Available = true;
            tsmToolsBinaryToc3dnb.Available = (UserAuth & UA_ENG) != 0;
            tsmToolsBusMonitor.Available = (UserAuth & UA_ENG) != 0;

            // Users without UA_ENG have automatic update checks forced on and cannot untick them.
            // The setting is saved immediately.
            if (!((UserAuth & UA_ENG) != 0))
            {
                Properties.Settings.Default.AutomaticallyCheckForUpdates = tsmAutomaticallyCheckForUpdates.Checked = true;
                tsmAutomaticallyCheckForUpdates.Enabled = false;
                Properties.Settings.Default.Save();
            }

            // Only UA_ENG users can see or change the region, so everyone else keeps the one
            // chosen from the time zone.
            tsmOptionsRegion.Available = (UserAuth & UA_ENG) != 0;
            tsmOptionsRegionAU.Enabled = (UserAuth & UA_ENG) != 0;
            tsmOptionsRegionEU.Enabled = (UserAuth & UA_ENG) != 0;

            // Get other user controls to check their visibility
            ucPursuit.setNewAuthLevel();
            ucVantage.setNewAuthLevel();
            ucS21.setNewAuthLevel();
            ucSwitchNode.SetNewAuthLevel();
            ucSiren.SetNewAuthLevel();
            ucJBox2.setNewAuthLevel();
            ucTouchMatrix.setNewAuthLevel();
            ucKeypad.setNewAuthLevel();
            // The advanced JBox group is gated by UA_ADV rather than UA_ENG.
            ucJBox.gbJBoxAdvanced.Visible = (UserAuth & UA_ADV) != 0;

            // Re-open current tab so it can refresh the device IDs as required
            OpenCurrentTabFile();
            // Re-opens the current tab so device IDs reflect the new level, then redraws the
            // caption without marking the project as changed.
            SetCaption(false, null);
        }

        /// <summary>
        /// Compares the first three dot-separated parts numerically, from left to right. Example:
        /// "1.2.3" against "1.3.0" returns true at the second part. Identical strings return false
        /// at once, and both strings need at least three parts.
        /// </summary>
        private bool IsNewVersion(string oldVersion, string newVersion)
        {
            if (oldVersion == newVersion)
            {
                return false;
            }

            var newVerSplit = newVersion.Split('.');
            var oldVerSplit = oldVersion.Split('.');

            if (NumericHelper.Val(newVerSplit[0]) > NumericHelper.Val(oldVerSplit[0]))
                return true;
            if (NumericHelper.Val(newVerSplit[0]) == NumericHelper.Val(oldVerSplit[0]) &&
                NumericHelper.Val(newVerSplit[1]) > NumericHelper.Val(oldVerSplit[1]))
                return true;
            if (NumericHelper.Val(newVerSplit[0]) == NumericHelper.Val(oldVerSplit[0]) &&
                NumericHelper.Val(newVerSplit[1]) == NumericHelper.Val(oldVerSplit[1]) &&
                NumericHelper.Val(newVerSplit[2]) > NumericHelper.Val(oldVerSplit[2]))
                return true;

            return false;
        }

        private void ViewHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The help page is opened from the current data server. If the browser cannot be
                // launched, the error is only written to the console.
                Process.Start(DataServer + "help.html");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private void DisplayReleaseNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The release notes are also served from DataServer, so legacy-server runs show
                // that server's copy.
                Process.Start(DataServer + "release_notes.html");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The alert text lives on the SystemFileType held in the Tag of page 0, which
        /// AddSystemPageIfMissing keeps in that position.
        /// </summary>
        private void setAlertMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The root system file lost has the alert stored in AlertText
            if (tcLightbar.Pages.Count == 0) return;

            using (frmEnterAlert frmEnterAlert = new frmEnterAlert())
            {
                string oldAlert = ((SystemFileType)tcLightbar.Pages[0].Tag).AlertText;
                frmEnterAlert.tbAlert.Text = oldAlert;
                frmEnterAlert.ShowDialog();

                // Only mark the project as changed if the new message differs from the old
                ((SystemFileType)tcLightbar.Pages[0].Tag).AlertText = frmEnterAlert.tbAlert.Text.Trim();

                if (oldAlert != frmEnterAlert.tbAlert.Text)
                    SetCaption(true, null);
            }
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void defaultToDocumentsC3DNAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ignored while _bLoading is set, so restoring the check state at load time does not
            // overwrite the setting.
            if (!_bLoading)
                Properties.Settings.Default.UseDefaultSaveLocation = tsmOptionsDefaultFilePath.Checked;
        }

        /// <summary>
        /// Reads the whole file into memory and hands it to the byte overload. Any read or import
        /// error ends in the same "could not open" message.
        /// </summary>
        private void ImportTabsFromFile(string FileName, string KeypadName)
        {
            try
            {
                ImportTabsFromFile(File.ReadAllBytes(FileName), null, KeypadName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not open the file '" + FileName + "'.", "Error Opening File", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Import tabs from program file
        /// </summary>
        /// <param name="FileData"> File data </param>
        /// <param name="insertionPoint"> Insertion point </param>
        private void ImportTabsFromFile(byte[] FileData, short? insertionPoint = null, string KeypadName = "")
        {
            // The keypad name is passed to the unzip step. An archive with no devices returns
            // silently without any message.
            Utilities.UnpackedZipFile unpackedFile = Utilities.GetFilesFromZip(FileData, patterns, KeypadName);

            if (unpackedFile.DevicesWithoutSystem.Count == 0) return;

            if (!unpackedFile.PWChallengeSuccess)
            {
                MessageBox.Show("Incorrect password entered. Cannot import tabs.", "Incorrect Password",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Import any devices the file contained
                unpackedFile.DevicesWithoutSystem.ForEach((tab) =>
                { // For Each dev
                    // A null insertionPoint passes -1 to AddNewPage and selects the last page.
                    // Otherwise the page at insertionPoint is selected after each add.
                    AddNewPage(tab, unpackedFile.containsRenames, null, insertionPoint ?? -1);
                    // Lets the UI process the new page before it is selected.
                    System.Windows.Forms.Application.DoEvents();
                    tcLightbar.SelectedPage = tcLightbar.Pages[insertionPoint ?? tcLightbar.Pages.Count - 1];
                });

                // The imported tabs mark the project as changed and get unique names. A SYSTEM
                // page is created if none was present.
                AddSystemPageIfMissing();
                SetUniqueName();
                SetCaption(true, null);
            }
        }

        /// <summary>
        /// Only the first file decides the branch, and it must end in "c3dnb" (case-sensitive). All
        /// files with a .c3dnb or .binc3d extension, in any case, are then uploaded. Null or empty
        /// input returns false.
        /// </summary>
        private bool OpenBinaryFile(string[] files)
        {
            if (files?.Length > 0)
            {
                if (files[0].EndsWith("c3dnb"))
                {
                    UploadFiles(files.Where(f =>
                        Path.GetExtension(f)?.ToLower() == ".c3dnb" || Path.GetExtension(f)?.ToLower() == ".binc3d").ToArray());
                    return true;
                }
            }
            return false;
        }

        private void OpenNewProject(string fileName)
        {
            // Binary files are uploaded rather than opened as a project.
            if (OpenBinaryFile(new[] { fileName })) return;

            Utilities.WriteTransferLog("Opening project '" + fileName + "'.");

            try
            {
                OpenNewProject(Utilities.GetFilesFromZip(fileName, patterns), fileName);

                // The file is added to the recent list only when opening did not throw.
                UpdateRecentFiles(fileName);
            }
            catch (IOException ex)
            {
                // A locked file raises IOException, which gets its own message. Both handlers
                // clear _bOpeningProject so later page changes are not treated as part of an open.
                _bOpeningProject = false;
                MessageBox.Show(
                    "The project cannot be opened as another process has locked the file. The file may be open in another program.",
                    "File IO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _bOpeningProject = false;
                MessageBox.Show("An error occurred opening the project." + Environment.NewLine + Environment.NewLine + ex,
                    "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces every open tab with the devices of the unpacked file. An archive with no
        /// devices is rejected before any existing tab is touched.
        /// </summary>
        private void OpenNewProject(Utilities.UnpackedZipFile unpackedFile, string fileName = "")
        {
            if (unpackedFile?.Devices == null || unpackedFile.Devices.Count == 0)
            {
                MessageBox.Show("The file doesn't contain any valid devices.", "No Devices Found", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            if (tcLightbar.Pages.Count > 0)
            {
                if (ProjectChanged) // Check if there are unsaved changes
                {
                    // Show dialog asking to save when there are unsaved changes
                    using (frmSaveDialog dlg = new frmSaveDialog())
                    {
                        dlg.fileName = Convert.ToString(tcLightbar.Tag);
                        dlg.ShowDialog();
                        switch (dlg.DialogResult)
                        {
                            case DialogResult.Yes: //Save and Open
                                // Saving asks for a new name when the dialog has no file name. If
                                // ProjectChanged is still set afterwards, the save did not happen
                                // and opening stops.
                                SaveTabsToProject(string.IsNullOrEmpty(dlg.fileName), null);
                                if (ProjectChanged)// If Project changed, then saving didn't happen (user cancelled an operation, etc..)
                                {
                                    _bLoading = false;
                                    return; //Exit... no data lost, they just canceled
                                }
                                break;
                            case DialogResult.No: //Discard and Open
                                break;
                            // Any result other than Yes or No, such as closing the dialog, cancels
                            // the open.
                            default: // Do Not Discard and cancel
                                _bLoading = false;
                                return; // exit since they want to cancel
                        }
                    }
                }
            }

            // Remove previous tabs as the file may have less tabs
            tcLightbar.Pages.Clear();
            // The empty Tag means no file name, until a real path is assigned after the devices
            // are added.
            tcLightbar.Tag = "";

            try
            {
                if (unpackedFile.System != null)
                {
                    Version version = Version.Parse(unpackedFile.System.Source.Split(' ')[0].Substring(1));

                    if (version.CompareTo(Assembly.GetExecutingAssembly().GetName().Version) > 0)
                    {
                        if (MessageBox.Show(
                                "This project was created by a newer version of the Toolbox software." + Environment.NewLine +
                                Environment.NewLine + "Loading this project may result in loss of design information and/or program instability." +
                                Environment.NewLine + Environment.NewLine + "Are you sure you want to continue?", "WARNING - Possible Loss of Information",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            // The tabs were already cleared above, so cancelling here leaves no
                            // tabs open.
                            _bOpeningProject = false;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }


            IsReadOnlyMode = false;

            if (!unpackedFile.PWChallengeSuccess)
            {
                // A failed password still loads the devices, but in read-only mode.
                IsReadOnlyMode = true;
                MessageBox.Show("Incorrect password entered. Opening in read-only mode.", "Incorrect Password",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            ShortPw = unpackedFile.PW;
            // _bOpeningProject stays set while the pages are added and is cleared before
            // OpenLastTab.
            _bOpeningProject = true;

            unpackedFile.Devices.ForEach(device => AddNewPage(device, unpackedFile.containsRenames, null));

            // Files inside COMMONDATAFOLDER keep an empty Tag, so saving asks for a new name
            // instead of writing back there.
            tcLightbar.Tag = fileName.Contains(Utilities.COMMONDATAFOLDER) ? "" : fileName; //Only save the file if it's not the hidden open file.
            AddSystemPageIfMissing();

            // The cast relies on AddSystemPageIfMissing having put the SystemFileType at index 0.
            SystemFileType sys = (SystemFileType)tcLightbar.Pages[0].Tag;
            if (!string.IsNullOrEmpty(sys.AlertText) && !sys.alertShown)
            {
                MessageBox.Show(sys.AlertText, "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // alertShown is stored on the system object, so the alert is shown only once for
                // that object.
                sys.alertShown = true;
            }

            ResetInitialTabs();

            // Including XML in the data is forced on and saved to the setting on every project
            // open.
            tsmOptionsIncludeXML.Checked = Properties.Settings.Default.IncludeXMLinData = true;

            _bOpeningProject = false;
            OpenLastTab();
            // Cleared last, so the page adds and tab switches above leave the project unmodified.
            ProjectChanged = false;

            // Force the toolbar to refresh
            tsToolbar.Visible = false;
            // Toggling visibility forces the toolbar to redraw.
            tsToolbar.Visible = true;
        }

        private void ResetInitialTabs()
        {
            ucKeypad.resetBottomTab();
            ucPursuit.resetBottomTab();
            ucVantage.resetBottomTab();
            ucS21.resetBottomTab();
            ucSiren.resetBottomTab();
            ucSwitchNode.resetBottomTab();
            ucJBox2.resetBottomTab();
            ucTouchMatrix.resetBottomTab();
        }

        /// <summary>
        /// The SYSTEM page must be first. If page 0 is missing or has different text, a new
        /// SystemFileType is inserted at index 0.
        /// </summary>
        private void AddSystemPageIfMissing()
        {
            if (tcLightbar.Pages.Count == 0 || tcLightbar.Pages[0].Text != "SYSTEM")
            {
                // There was no system device saved, create the mandatory system tab
                AddNewPage(new SystemFileType(), false, null, 0);
            }
        }

        private void SaveProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveTabsToProject(false);
        }

        private void SaveTabsAsNewProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveTabsToProject(true);
        }

        /// <summary>
        /// Tests if the given file can be accessed.
        /// </summary>
        /// <param name="ltFullPath">File path.</param>
        /// <returns>Can the file be accessed</returns>
        private bool CanAccess(string ltFullPath)
        {
            // Test StreamReader
            try
            {
                using (var sr = new StreamReader(ltFullPath))
                {
                    sr.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }

            // Test BinaryReader/Writer
            try
            {
                // The exclusive open is what detects the file being held open by another process.
                using (var fs = File.Open(ltFullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    fs.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
