/*
 * The main window part that handles project files dropped on the form or on the hosted media
 * player, hidden Ctrl+Shift shortcuts, the save prompt and shutdown work when the window closes,
 * and the automatic update option. The shortcut handler changes the shared UserAuth bit flags and
 * then calls implementNewAuthorisationLevel so the new access level takes effect. ProjectChanged
 * links saving and closing: the close handler checks it again after a save to see whether that
 * save succeeded. User settings such as the MRU list, window bounds and the update option go to
 * the application settings store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenveLix.Properties;
using static RenveLix.Serialise;
using Telerik.WinControls;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using Form = System.Windows.Forms.Form;

namespace RenveLix
{
    public partial class frmMain

    {

        /// <summary>
        /// This code is here because of an annoying little oversight by the Microsoft guys. When you write a VB.NET application which has a Form1, you can
        /// write Form1.Show or Form1.Close or whatever because VB has this concept of "Default Instance". In C#, the *, er, folks left this out. What you have
        /// to do is create your own default instance object and refer to it instead of just naming "Form1". See http://stackoverflow.com/questions/2919987/c-sharp-equivalent-for-vbs-form-my-default-instance
        /// It doesn't matter if you don't do this (unless you're doing multithreading). Just don't refer to DefaultInstance in your code.
        /// </summary>
        public static frmMain DefaultInstance {
            // The first read creates the form and later reads return that same object; only null
            // is checked, so a closed and disposed form would still be returned.
            get {
                if (_DefaultInstance == null)
                    _DefaultInstance = new frmMain();
                return _DefaultInstance;
            }
        }

        /// <summary>
        /// The static constructor runs once, before the first frmMain is built, so these Telerik
        /// settings are in place before InitializeComponent creates any Telerik control.
        /// </summary>
        static frmMain()
        {
            RadTypeResolver.Instance.ResolveTypesInCurrentAssembly = true;
            // Telerik controls are kept from adding their own DPI scaling on top of the font sizing
            // in the constructor.
            RadControl.EnableDpiScaling = false;
        }

        // Use alternative client/server for firmware updates
        private readonly string commandLineArgLegacyDataServer = "/altserver";

        /// <summary>
        /// Dialog filter in "description|pattern" form that lists only .c3dnb files.
        /// </summary>
        private readonly string _binaryFilter = "C3-DNA Bin Files (*.c3dnb)|*.c3dnb";

        // variables to handle port
        internal uint ShortPw = 0;

        /// <summary>
        /// These user controls are created once with the form; readonly means each field keeps the
        /// same control for the life of the form.
        /// </summary>
        private readonly ucJbox ucJBox = new ucJbox();
        private readonly ucSystem containerSystem = new ucSystem();
        internal Uc_frmMain_logic_editor SharedLogicEditor = new Uc_frmMain_logic_editor();

        private readonly uc_Siren ucSiren = new uc_Siren();
        private readonly ucTouchMatrix ucTouchMatrix = new ucTouchMatrix();
        private readonly uc_Keypad ucKeypad = new uc_Keypad();

        private bool _bLoading = false;  // flag that prevents updating of the chart until data has been loaded
        internal uc_PatternTable ucPatternTable = new uc_PatternTable();
        private bool _bAddingTab = false; // set TRUE when a tab is being added. Don't need them to be listing during each adding period
        internal uc_PinConfig ucPinConfig = new uc_PinConfig();
        private readonly uc_frmMain_SwitchNode ucSwitchNode = new uc_frmMain_SwitchNode();
        private readonly ucJBox2 ucJBox2 = new ucJBox2();
        internal bool ProjectChanged = false;
        private bool _bOpeningProject = false;
        private bool _bPagesClearing = false;
        internal bool bSaving = false;

        private readonly List<System.Drawing.Bitmap> Vehicles = new List<System.Drawing.Bitmap>();
        internal int logicErrorNumber = -1;
        private readonly int iFactoryModeTemporary = -1;
        private readonly frmProgress frmProgressBar = new frmProgress();
        internal enum EditingModes { Head }
        internal EditingModes EditingMode = EditingModes.Head;

        /// <summary>
        /// The font size is 792 divided by the screen DPI, so it shrinks as DPI rises: at 96 DPI it
        /// is 8.25 and at 144 DPI it is 5.5, in the font's own unit.
        /// </summary>
        public frmMain()
        {
            // be default, WinForms are set to 96 DPI.
            // design is 792 dpi
            // this means that design screenshots are 792/96 times larger than expected 

            Font = new System.Drawing.Font(Font.Name, 792F / CreateGraphics().DpiX, Font.Style, Font.Unit, Font.GdiCharSet, Font.GdiVerticalFont);

            // The font is set before InitializeComponent so child controls created there pick it
            // up as the inherited font.
            InitializeComponent();
        }
#region "    drag and drop support"

        /// <summary>
        /// WinForms drop on the form itself; the file list arrives as a string array of paths.
        /// </summary>
        private void FrmMain_DragDrop(object sender, DragEventArgs e)
        {
            OpenDroppedFile((string[])e.Data.GetData(DataFormats.FileDrop));
        }

        /// <summary>
        /// WPF drop on the media player element; Handled stops the event from routing on to other
        /// elements.
        /// </summary>
        private void MediaPlayer_Drop(object sender, System.Windows.DragEventArgs e)
        {
            e.Handled = true;
            OpenDroppedFile((string[])e.Data.GetData(DataFormats.FileDrop));
        }

        /// <summary>
        /// An empty list does nothing. BeginInvoke puts the load on the message queue, so the drop
        /// event returns before a slow open starts. If the files can't be opened as binary files,
        /// only the first path is opened as a project.
        /// </summary>
        private void OpenDroppedFile(string[] files)
        {
            if (files.Length > 0)
            {
                this.BeginInvoke(new Action(() =>
                {
                    if (!OpenBinaryFile(files))
                    {
                        OpenNewProject(files[0]);
                    }
                }));
            }
        }

        /// <summary>
        /// Accepts only when the first file ends in .c3dna or .c3dnb and every file shares that
        /// extension, ignoring case. For example, "a.C3DNA" and "b.c3dna" pass, "a.c3dna" with
        /// "b.c3dnb" fails, and an empty array fails.
        /// </summary>
        private bool ValidDraggedFile(string[] files)
        {
            if (files == null)
                return false;

            if (files.Length > 0)
            {
                string ext = Path.GetExtension(files[0]);

                return (string.Equals(ext, ".c3dna", StringComparison.OrdinalIgnoreCase) || string.Equals(ext, ".c3dnb", StringComparison.OrdinalIgnoreCase)) && files.All(filename => string.Equals(Path.GetExtension(filename), ext, StringComparison.OrdinalIgnoreCase));
            }

            return false;
        }

        private void FrmMain_DragEnter(object sender, DragEventArgs e)
        {
            // None shows the no-drop cursor, and the form then gets no DragDrop for that drag.
            e.Effect = ValidDraggedFile((string[])e.Data.GetData(DataFormats.FileDrop)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void MediaPlayer_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            e.Effects = ValidDraggedFile((string[])e.Data.GetData(DataFormats.FileDrop)) ? System.Windows.DragDropEffects.Move : System.Windows.DragDropEffects.None;

            e.Handled = true;
        }
#endregion

        /// <summary>
        /// One open dialog and one save dialog are kept for the form's lifetime and reused.
        /// </summary>
        private readonly OpenFileDialog sharedOpenFileDialog = new OpenFileDialog();

        private readonly SaveFileDialog sharedSaveFileDialog = new SaveFileDialog();

        #region "    authorisation"

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Each Ctrl+Shift+P removes one level, checked in the order ENG, TRP, LIB, SAL, MFG,
            // LOG, ADV. Once none of those bits is set, the password dialog opens instead.
            if (e.Control && e.Shift && e.KeyCode == Keys.P)
            {
                // cycle password
                if ((UserAuth & UA_ENG) != 0)
                    UserAuth &= ~UA_ENG; 
                else if ((UserAuth & UA_TRP) != 0)
                    UserAuth &= ~UA_TRP;
                else if ((UserAuth & UA_LIB) != 0)
                    UserAuth &= ~UA_LIB; 
                else if ((UserAuth & UA_SAL) != 0)
                    UserAuth &= ~UA_SAL; 
                else if ((UserAuth & UA_MFG) != 0)
                    UserAuth &= ~UA_MFG; 
                else if ((UserAuth & UA_LOG) != 0)
                    UserAuth &= ~UA_LOG; 
                else if ((UserAuth & UA_ADV) != 0)
                    UserAuth &= ~UA_ADV; 
                else
                {
                    // A correct password sets every bit in UA_AUTH_MASK except UA_TRP.
                    using (frmPassword f = new frmPassword())
                    {
                        f.StartPosition = FormStartPosition.CenterParent;
                        f.ShowDialog();
                        if (f.DialogResult == DialogResult.OK)
                            UserAuth = UA_AUTH_MASK & ~UA_TRP;

                    }
                }

                // The region bits are reset from the menu checks on every press. EU is applied
                // last, so it wins if both items are checked.
                if (tsmOptionsRegionAU.Checked)
                    UserAuth = (UserAuth & ~UA_REGION_MASK) | UA_RAU;
                if (tsmOptionsRegionEU.Checked)
                    UserAuth = (UserAuth & ~UA_REGION_MASK) | UA_REU;

                // Applies the changed UserAuth to the user interface.
                implementNewAuthorisationLevel();
                
                e.Handled = true;
            }

            else if (e.Control && e.Shift && e.KeyCode == Keys.B)
            {
                // open bus monitorform
                if (BusMonitor?.IsDisposed ?? true)
                    BusMonitor = new BusMonitorForm() { SharedUSB = shared_USB, mainFormReference = this };
                // A new bus monitor is built only if none exists or the old one was disposed.
                // Otherwise the open window is shown again and brought to the front.
                BusMonitor.Show();
                BusMonitor.Activate();
                e.Handled = true;
            }

            if (e.Control && e.Shift && e.KeyCode == Keys.F)
            {
                // Find-logic is available only while the ENG bit is set.
                if ((UserAuth & UA_ENG) != 0)
                {
                    e.Handled = true;

                    //if the current page is open, save it
                    if (tcLightbar.SelectedPage != null)
                    {
                        // DoEvents lets the focus change be processed before the current tab is
                        // saved, so the search reads the latest edits.
                        tcLightbar.SelectedPage?.Focus();
                        Application.DoEvents();
                        SaveCurrentTabFile();
                    }

                    // The dialog gets the project as the BaseFileType held in each page's Tag,
                    // plus the shared patterns.
                    FrmFindLogic g = new FrmFindLogic
                    {
                        currentProject = tcLightbar.Pages?.Select(radPageViewPage => (BaseFileType)radPageViewPage.Tag).ToArray(), 
                        patterns = patterns
                    };

                    using (FrmFindLogic f = g)
                    {
                        f.ShowDialog();
                    }

                    //reopen the current opened page
                    OpenCurrentTabFile();
                }
            }
            // Ctrl+Shift+R runs the factory-mode menu handler directly, with null sender and args.
            if (e.Control && e.Shift && e.KeyCode == Keys.R)
            {
                FactoryModeRequiresAuthorisationToolStripMenuItem_Click(null, null);
            }
        }
        #endregion

        /// <summary>
        /// Closing runs in this order: save prompt, USB shutdown, then saving the settings.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // check if we need to save the project
            if (ProjectChanged)
            {
                using (frmSaveDialog f = new frmSaveDialog())
                {
                    f.fileName =  Convert.ToString(tcLightbar.Tag);
                    f.ShowDialog();
                    switch (f.DialogResult)
                    {
                        case DialogResult.Yes:
                            // The first argument is true when the dialog returns no file name.
                            SaveTabsToProject(((string.IsNullOrEmpty(f.fileName))), null, "");
                            // ProjectChanged still being set means the save did not finish, so the
                            // window stays open.
                            if (ProjectChanged)
                            {
                                e.Cancel = true;
                                return;
                            }
                            break;
                        case DialogResult.No:
                            break;
                        // Any result other than Yes or No cancels the close.
                        default:
                            e.Cancel = true;
                            return;
                    }
                }
            }

            if (shared_USB != null)
            {
                // close the USB port if it's open
                shared_USB.logDebug("*** Stopping USB checker", null);
                // The USB checker is stopped before the port is closed, so it cannot use a port
                // that is closing.
                ucUSB.stopUSBchecker();
                shared_USB.closeUSB();
                shared_USB.logDebug("*** USB closed successfully", null);
            }

            // Settings are saved only when an MRU list exists.
            if (MRUlist != null)
            {
                try
                {
                    // generate a MRU string
                    RenveLix.Properties.Settings.Default.MRUlist = MRUlist.MRUsetting();

                    // generate a string for the form position on the screen
                    if (WindowState != FormWindowState.Minimized)
                    {
                        // Saved as "X,Y,Width,Height", for example "100,50,1024,768". When the
                        // window is maximised, RestoreBounds is stored so the next start gets the
                        // normal-size bounds. When it is minimised, bounds and state are left as
                        // they were.
                        if (WindowState == FormWindowState.Normal)
                            RenveLix.Properties.Settings.Default.InitialLocation = string.Join(",", new int[] { Location.X, Location.Y, Size.Width, Size.Height });
                        else
                            RenveLix.Properties.Settings.Default.InitialLocation = string.Join(",", new int[] { RestoreBounds.Location.X, RestoreBounds.Location.Y, RestoreBounds.Size.Width, RestoreBounds.Size.Height });

                        RenveLix.Properties.Settings.Default.WindowState = (int)WindowState;
                    }

                    // save the settings
                    RenveLix.Properties.Settings.Default.Save();
                }
                catch (Exception ex)
                {
                    // A failure here is only written to the console, and the window still closes.
                    Console.WriteLine(ex.ToString());
                }
            }
        }

        private void tsmAutomaticallyCheckForUpdates_Click(object sender, EventArgs e)
        {
            // The option is saved at once, and the update timer starts or stops right away rather
            // than at the next start.
            RenveLix.Properties.Settings.Default.AutomaticallyCheckForUpdates = tsmAutomaticallyCheckForUpdates.Checked;

            if (tsmAutomaticallyCheckForUpdates.Checked)
            {
                cUpdate.StartUpdateTimer();
            }
            else
            {
                cUpdate.StopUpdateTimer();
            }

            RenveLix.Properties.Settings.Default.Save();
        }
    }
}
