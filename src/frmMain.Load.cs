/*
 * Prepares the main window when it loads: creates working folders, reads the device catalogue from
 * embedded XML, builds vehicle image menus and tab thumbnails, loads per-device defaults from
 * template projects, restores window and option state, wires handlers and hosts the WPF welcome
 * panel when it can. The remaining methods follow the tab control: changing page saves the tab
 * being left and opens the new one, the SYSTEM page is kept first, and toolbar states follow
 * whether any pages exist. COMMONDATAFOLDER must be set before LoadDefaultSettings runs, since it
 * builds its template path from it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using RenveLix.Properties;
using Telerik.WinControls.UI;
using static RenveLix.Serialise;

namespace RenveLix
{
    public partial class frmMain
    {
        private void frmMain_Load(object sender, EventArgs e)
        {
            _bLoading = true;

            // Folders: projects under the user's documents, shared data under the machine's
            // application data, scratch files under the temp folder.
            Utilities.DEFAULTSAVEFOLDER = MakeFolder(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "C3DNA");
            // MakeFolder returns paths ending in a separator, so filenames are appended directly,
            // as with TransferLog.txt below.
            Utilities.COMMONDATAFOLDER = MakeFolder(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "RALROVO", Application.ProductName);
            Utilities.COMMONTEMP = MakeFolder(Path.GetTempPath(), Application.ProductName);
            // These two folders are only created here; their paths are not kept.
            MakeFolder(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RALROVO", Application.ProductName); // design index cache
            MakeFolder(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ESG", Application.ProductName); // downloaded costs
            Utilities.TransferLogLocation = Utilities.DEFAULTSAVEFOLDER + "TransferLog.txt";
            Utilities.encryptionSettings.Password = Hazpass;
            // Keeps the existing server value when the application config has no DataServer key.
            Utilities.RemoteDataServer = System.Configuration.ConfigurationManager.AppSettings["DataServer"] ?? Utilities.RemoteDataServer;

            // Device catalogue
            using (var ms = new MemoryStream(Resources.keypads))
                AllDevices = ((DeviceConfigArray)new XmlSerializer(typeof(DeviceConfigArray)).Deserialize(ms)).Devices;
            // Keypads is the subset of AllDevices whose IsKeypadDevice is true.
            Keypads = AllDevices.Where(d => d.IsKeypadDevice).ToArray();

            // Vehicle images and tab images
            Vehicles.AddRange(new[] { Resources.sysbg1_Outline_Sedan, Resources.sysbg2_Outline_Van, Resources.sysbg3_Outline_Truck, Resources.sysbg4_Rendered_White_Sedan, Resources.sysbg5_Rendered_Dark_SUV });
            systemTabImage = Utilities.createNewThumbImage(Vehicles[0], ilTabImages.ImageSize);
            ilTabImages.Images.Add("v2matrix", Utilities.createNewThumbImage(Resources.p_matrixRear, ilTabImages.ImageSize));
            ilTabImages.Images.Add("v2touch", Utilities.createNewThumbImage(Resources.devTouch, ilTabImages.ImageSize));
            ilTabImages.Images.Add("v2jbox", Utilities.createNewThumbImage(Resources.devJbox, ilTabImages.ImageSize));
            ilTabImages.Images.Add("v2jbox2", Utilities.createNewThumbImage(Resources.devJbox, ilTabImages.ImageSize));
            ilTabImages.Images.Add("v2switch", Utilities.createNewThumbImage(Resources.devSwitch, ilTabImages.ImageSize));
            ilTabImages.Images.Add("v2siren", Utilities.createNewThumbImage(Resources.devSiren, ilTabImages.ImageSize));

            // Tag 0 marks the custom choice; the vehicle items below get Tags 1 to Vehicles.Count,
            // one more than their index, so "Vehicle 1" shows Vehicles[0].
            var custom = new ToolStripMenuItem("Custom Image...") { Tag = 0 };
            custom.Click += changeVehicleImage;
            selectBackgroundImageToolStripMenuItem.DropDownItems.Add(custom);
            for (int i = 1; i <= Vehicles.Count; i++)
            {
                var item = new ToolStripMenuItem("Vehicle " + i, Utilities.createNewThumbImage(Vehicles[i - 1], ilTabImages.ImageSize)) { Tag = i };
                item.Click += changeVehicleImage;
                selectBackgroundImageToolStripMenuItem.DropDownItems.Add(item);
            }
            // Builds five items, 20% to 100% in steps of 20, each with its percentage in Tag.
            for (int opacity = 20; opacity <= 100; opacity += 20)
            {
                var item = new ToolStripMenuItem(opacity + "%") { Tag = opacity };
                item.Click += changeVehicleOpacity;
                selectBackgroundOpacityToolStripMenuItem.DropDownItems.Add(item);
            }

            // New-device templates give the defaults that editors reset to
            defaultPursuitSettings = LoadDefaultSettings<PursuitFileType>("v2pursuit");
            defaultVantageSettings = LoadDefaultSettings<vantageFileType>("v2vantage");
            defaultS21Settings = LoadDefaultSettings<S21FileType>("v2s21");
            defaultJboxSettings = LoadDefaultSettings<jboxFileType>("v2jbox");
            defaultTouchSettings = LoadDefaultSettings<touchFileType>("v2touch");

            tcLightbar.Tag = ""; // no project file yet
            MRUlist = new MRUitems();
            MRUlist.refreshDropDownItems(RecentFilesToolStripMenuItem.DropDownItems, OpenMru);

            // Window place and state
            var loc = Settings.Default.InitialLocation.Split(',').Select(s => int.TryParse(s, out int v) ? v : -1).ToArray();
            if (loc.Length == 4 && loc.All(v => v >= 0))
            {
                StartPosition = FormStartPosition.Manual;
                Bounds = new System.Drawing.Rectangle(loc[0], loc[1], loc[2], loc[3]);
            }
            // Only the maximized state is restored; any other stored value leaves the normal
            // state.
            if ((FormWindowState)Settings.Default.WindowState == FormWindowState.Maximized)
                WindowState = FormWindowState.Maximized;

            // Settings menu and toolbar states
            tsmAutomaticallyCheckForUpdates.Checked = Settings.Default.AutomaticallyCheckForUpdates;
            tsmOptionsDefaultFilePath.Checked = Settings.Default.UseDefaultSaveLocation;
            tsmOptionsIncludeXML.Checked = Settings.Default.IncludeXMLinData;
            tsmOptionsTransferLogging.Checked = Settings.Default.DNATransferLogging;
            tsbOrder.Checked = Settings.Default.DescendingChannelOrder;
            tsbOrder.Image = tsbOrder.Checked ? Resources.bt_order_321 : Resources.bt_order_123;
            tsbGuide.Checked = Settings.Default.ShowControllerGuide;
            tsbIntensity.Checked = Settings.Default.ShowIntensity;

            // Controls the designer leaves unwired
            tsbAdd.Click += FileNew;
            tsbClean.Click += SharedLogicEditor.FrmMain_tsbClean_Click;
            tsbResolve.Click += SharedLogicEditor.FrmMain_tsbDeclutter_Click;
            tsbArrowChannels.Click += TsbArrowChannels_Click;
            // The bus monitor menu goes through the keyboard handler by faking Ctrl+Shift+B, so
            // both paths share one action.
            tsmToolsBusMonitor.Click += (s, a) => frmMain_KeyDown(s, new KeyEventArgs(Keys.Control | Keys.Shift | Keys.B));
            tsmToolsUploadOnlineDesigns.Click += StartOnlineDesignIndexing;
            tsmToolsMessagesImportMessages.Click += ucTouchMatrix.ImportMessagesToolStripMenuItem_Click;
            tsmOptionsRegionAU.Click += Region_Click;
            tsmOptionsRegionEU.Click += Region_Click;
            tsmDebugMode.Click += DebugModeToolStripMenuItem_Click;
            tsmOptionsIncludeXML.Click += (s, a) => Settings.Default.IncludeXMLinData = tsmOptionsIncludeXML.Checked;
            tsmOptionsTransferLogging.Click += (s, a) => Settings.Default.DNATransferLogging = tsmOptionsTransferLogging.Checked;
            showDeviceAddressesToolStripMenuItem.Click += updateDeviceText;
            showDeviceNamesToolStripMenuItem.Click += updateDeviceText;
            // Every tab context item except updateAllInstances goes to HandleTabRightClick; that
            // one gets its own handler next.
            foreach (ToolStripItem item in cmsTabRightClick.Items)
                if (item != updateAllInstancesToolStripMenuItem) item.Click += HandleTabRightClick;
            updateAllInstancesToolStripMenuItem.Click += UpdateAllInstances_Click;
            // Saving on SelectedPageChanging writes the tab being left before SelectedPageChanged
            // opens the new one.
            tcLightbar.SelectedPageChanging += (s, a) => SaveCurrentTabFile();
            tcLightbar.SelectedPageChanged += tcLightbar_SelectedPageChanged;
            SharedLogicEditor.SomethingChanged += SharedLogicEditor_Changed;
            ucSiren.SomethingChanged += sirenChangedEvent;
            ucSwitchNode.SomethingChanged += switchNodeChangedEvent;
            ucJBox2.SomethingChanged += JBox2ChangedEvent;
            ucKeypad.SomethingChanged += keypadChangedEvent;
            ucTouchMatrix.SomethingChanged += touchMatrixChangedEvent;
            containerSystem.SomethingChanged += somethingChanged;
            // Mono leaves the other forms disabled when a dialog ends with Hide(), as most of the
            // program's dialogs do, so the main form enables itself again once no dialog is open.
            EventHandler enableAfterDialog = (s, a) => { if (!Enabled && !Application.OpenForms.Cast<Form>().Any(f => f.Modal)) Enabled = true; };
            Application.Idle += enableAfterDialog;
            // Application.Idle is static, so the handler is removed on close to stop it outliving
            // the form.
            FormClosed += (s, a) => Application.Idle -= enableAfterDialog;

            // Failure only logs to the console; the form works without the welcome panel and
            // mediaPlayer stays unset.
            try { HostIntro(); }
            catch (Exception ex) { Console.WriteLine("Welcome panel needs WPF: " + ex.Message); }

            _bLoading = false;
        }

        /// <summary>
        /// Example: (temp path, product name) gives "&lt;temp&gt;/&lt;product&gt;/";
        /// CreateDirectory also creates missing parents and does nothing when the folder exists.
        /// </summary>
        private static string MakeFolder(params string[] parts)
        {
            string folder = Path.Combine(parts) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Takes the first device of type T from the template project; a missing device list or no
        /// such device yields a fresh T.
        /// </summary>
        private T LoadDefaultSettings<T>(string fileType) where T : BaseFileType, new()
        {
            var template = Utilities.GetFilesFromZip(Utilities.COMMONDATAFOLDER + DefaultSettings + fileType + ".c3dna", patterns, true);
            return template.DevicesWithoutSystem?.OfType<T>().FirstOrDefault() ?? new T();
        }

        // uc_intro is WPF, which Mono lacks: it is only touched here, so the rest of frmMain loads without it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HostIntro()
        {
            var intro = new uc_intro() { AllowDrop = true };
            intro.btOpen.Click += (s, a) => OpenToolStripMenuItem_Click(s, EventArgs.Empty);
            intro.btDesigns.Click += (s, a) => OpenDesignBrowser(s, EventArgs.Empty);
            intro.btNew.Click += (s, a) => FileNew(s, EventArgs.Empty);
            intro.Drop += MediaPlayer_Drop;
            intro.DragOver += MediaPlayer_DragOver;
            panWelcome.Controls.Add(new System.Windows.Forms.Integration.ElementHost() { Dock = DockStyle.Fill, Child = intro });
            // Set only after the panel is in place, so it stays unset whenever hosting fails.
            mediaPlayer = intro;
        }

        private void UpdateAllInstances_Click(object sender, EventArgs e)
        {
            // Saves first so the dialog works on the current tab's latest edits.
            SaveCurrentTabFile();
            using (var f = new frmUpdateAllInstances(tcLightbar.SelectedPage, this))
                f.ShowDialog(this);
        }

        private void tcLightbar_SelectedPageChanged(object sender, EventArgs e)
        {
            // Skipped while PagesClearing to PagesCleared is in progress, so pages being removed
            // are not opened one by one.
            if (_bPagesClearing) return;
            AnimationOff();
            if (tcLightbar.Pages.Count > 0) tcLightbar.BringToFront();
            else panWelcome.BringToFront();
            OpenCurrentTabFile();
            RefreshToolstripAvailability();
        }

        private void tcLightbar_PageIndexChanging(object sender, RadPageViewIndexChangingEventArgs e)
        {
            // The SYSTEM page stays first.
            if (e.NewIndex == 0 || e.Page.Text == "SYSTEM") e.Cancel = true;
        }

        private void tcLightbar_ItemDropped(object sender, RadPageViewItemDroppedEventArgs e)
        {
            SetCaption(true);
        }

        private void tcLightbar_PagesClearing(object sender, CancelEventArgs e)
        {
            AnimationOff();
            _bPagesClearing = true;
        }

        private void tcLightbar_PagesCleared(object sender, EventArgs e)
        {
            _bPagesClearing = false;
            RefreshToolstripAvailability();
        }

        private void AnimationOff()
        {
            ucPursuit?.animationOff();
            ucVantage?.animationOff();
        }

        private void UpdateRecentFiles(string fileName)
        {
            MRUlist.addNew(fileName, RecentFilesToolStripMenuItem.DropDownItems, OpenMru);
        }

        private void HandleError(Exception e) => showTransferException(e);

        private void RefreshToolstripAvailability()
        {
            bool hasPages = tcLightbar.Pages.Count > 0;
            // type is "" when no page is selected or the page has no Tag, so currentType is not
            // called then.
            string type = tcLightbar.SelectedPage?.Tag == null ? "" : currentType();
            // Save stays off in read-only mode even when pages exist.
            tsbSave.Enabled = SaveProjectToolStripMenuItem.Enabled = SaveProjectAsToolStripMenuItem.Enabled = hasPages && !IsReadOnlyMode;
            tsbPush.Enabled = tsbPushAll.Enabled = tsbPrint.Enabled = CloseProjectToolStripMenuItem.Enabled = hasPages;
            SaveBINFileToolStripMenuItem.Enabled = SaveBINFilesAllToolStripMenuItem.Enabled = hasPages;
            setAlertMessageToolStripMenuItem.Available = hasPages;
            tsmToolsMessages.Enabled = type == "v2touch" || type == "v2matrix";
            // With no pages, all four context buttons are hidden.
            if (!hasPages) adjustContextButtonVisibility(false, false, false, false);
        }

        private void OpenLastTab()
        {
            if (tcLightbar.Pages.Count == 0) return;
            // Picks the first page whose file has bOpenLast set, else the first page; every page
            // Tag must be a BaseFileType or the cast throws. When that page is already selected no
            // change event fires, so the handler is called directly to open its file.
            var page = tcLightbar.Pages.FirstOrDefault(p => ((BaseFileType)p.Tag).bOpenLast) ?? tcLightbar.Pages[0];
            if (tcLightbar.SelectedPage == page)
                tcLightbar_SelectedPageChanged(this, EventArgs.Empty);
            else
                tcLightbar.SelectedPage = page;
        }

        private void DebugModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.bDebugMode = tsmDebugMode.Checked;
            // shared_USB can be null; the debug flag is then only stored in settings.
            if (shared_USB != null) shared_USB.bDebug = tsmDebugMode.Checked;
        }
    }
}
