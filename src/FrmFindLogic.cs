/*
 * Searches the function text of devices for a literal, case-insensitive string and optionally
 * replaces it. The devices come either from an in-memory project array or from every .c3dna
 * archive in a chosen folder, and matching lines are listed in a coloured results box. Clicking
 * Find All or Replace All copies the inputs, builds the escaped regex and starts a
 * BackgroundWorker. That worker feeds LineMarkup lists through ExamineDevices and
 * DeviceSearchResults, then hands them to AppendLines, which marshals them onto the UI thread. In
 * replace mode each folder archive is renamed to .bak before its edited devices are saved back.
 * While the worker runs, both buttons read Cancel and the visible progress bar marks the form as
 * busy, which defers closing until the worker completes.
 */
using FastColoredTextBoxNS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static RenveLix.FrmFindLogic;

namespace RenveLix
{
    internal class FrmFindLogic : Form
    {
        /// <summary>
        /// Devices searched in project mode; Load enables the Project option only when this is
        /// non-empty. Replace mode rewrites their functionString in memory but never saves them,
        /// because ExamineDevices gets an empty file name here.
        /// </summary>
        internal Serialise.BaseFileType[] currentProject;
        /// <summary>
        /// Handed unchanged to Utilities.GetFilesFromZip when each folder archive is unpacked.
        /// </summary>
        internal patternParse patterns;

        /// <summary>
        /// BtSearch_Click compares btSearch.Text against this caption to decide whether a click
        /// cancels a run or starts one.
        /// </summary>
        private const string SEARCH_BUTTON_CANCEL = "&Cancel";
        private const string SEARCH_BUTTON_FIND = "&Find All";
        private const string SEARCH_BUTTON_REPLACE = "&Replace All";
        /// <summary>
        /// Written before each file's block of output in folder mode.
        /// </summary>
        private const string SEP = "\r\n------------------------------------------";
        private readonly BackgroundWorker backgroundWorker;
        /// <summary>
        /// The orange and green styles mark the searched text and its replacement inside Normal
        /// lines; the other three styles colour whole Error, Warning and Emphasis lines.
        /// </summary>
        private readonly TextStyle ReplaceRedStyle = new TextStyle(null, Brushes.Orange, FontStyle.Regular);
        private readonly TextStyle ReplaceGreenStyle = new TextStyle(null, Brushes.LightGreen, FontStyle.Regular);
        private readonly TextStyle WarningStyle = new TextStyle(null, Brushes.Yellow, FontStyle.Regular);
        private readonly TextStyle ErrorStyle = new TextStyle(Brushes.Red, null, FontStyle.Regular);
        private readonly TextStyle EmphasisStyle = new TextStyle(null, null, FontStyle.Bold);
        /// <summary>
        /// Set when a close is attempted mid-run; ReportBackgroundWorkCompleted then closes the
        /// form once the worker finishes.
        /// </summary>
        private bool formClosingRequested = false;
        private bool IsReplaceType;
        private Regex searchRegex;
        /// <summary>
        /// Copied from the text boxes at start so the whole run uses the values that were present
        /// when it began.
        /// </summary>
        private string runSearchText;
        private string runReplaceText;
        private Button closeButton;
        private Label label1;
        private RadioButton rbCurrentProject;
        private RadioButton rbFolder;
        private Label label3;
        private TableLayoutPanel tlpSearchPanel;
        private Telerik.WinControls.UI.RadProgressBar rpbProgress;
        private Label lblReplace;
        private TextBox tbReplaceText;
        private Telerik.WinControls.UI.RadBrowseEditor rbeBrowse;
        private TextBox tbSearchText;
        private FastColoredTextBox fctbResults;
        private Button btSearch;
        private Button btReplace;
        private System.ComponentModel.IContainer components = null;

        public FrmFindLogic()
        {
            InitializeComponent();
            rbCurrentProject.CheckedChanged += RbCurrentProject_CheckedChanged;
            rbFolder.CheckedChanged += RbFolder_CheckedChanged;
            tbSearchText.TextChanged += TbSearchText_TextChanged;
            tbReplaceText.TextChanged += TbSearchText_TextChanged;
            rbeBrowse.ValueChanged += RbeBrowse_ValueChanged;

            btSearch.Click += BtSearch_Click;
            btReplace.Click += BtSearch_Click;

            backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            backgroundWorker.DoWork += DoBackGroundWork;
            backgroundWorker.ProgressChanged += OnReportProgress;
            backgroundWorker.RunWorkerCompleted += ReportBackgroundWorkCompleted;

            // Adding the worker to components means Dispose(bool) disposes it with the form.
            components.Add(backgroundWorker);
        }

        /// <summary>
        /// Find needs search text plus, in folder mode, a non-empty path. Replace also needs a
        /// non-empty replacement that differs from the search text by a case-sensitive comparison,
        /// so "abc" to "ABC" is still allowed.
        /// </summary>
        private void AdjustButtonEnabledness()
        {
            if (rbFolder.Checked)
            {
                // Folder mode restores the last saved path and falls back to the default save
                // folder when none is stored.
                rbeBrowse.Value = string.IsNullOrEmpty(Properties.Settings.Default.FindLogicPath) ? Utilities.DEFAULTSAVEFOLDER : Properties.Settings.Default.FindLogicPath;
            }
            else
            {
                // The placeholder is not persisted, because RbeBrowse_ValueChanged saves the path
                // only while Folder is checked.
                rbeBrowse.Value = @"Current Project";
            }
            rbeBrowse.Enabled = rbFolder.Checked;
            btSearch.Enabled = tbSearchText.Text.Length > 0 && (rbCurrentProject.Checked || (rbFolder.Checked && rbeBrowse.Value?.Length > 0));
            btReplace.Enabled = btSearch.Enabled && tbReplaceText.Text.Length > 0 && tbSearchText.Text != tbReplaceText.Text;
        }

        private void BtSearch_Click(object sender, EventArgs e)
        {
            if (btSearch.Text == SEARCH_BUTTON_CANCEL)
            {
                // Disabling both buttons stops repeated cancel clicks;
                // ReportBackgroundWorkCompleted re-enables them through AdjustButtonEnabledness.
                btSearch.Enabled = btReplace.Enabled = false;
                CancelBackgroundWorking();
            }
            else if (sender.Equals(btSearch) || DialogResult.Yes == MessageBox.Show("Are you sure you want to replace all instances of \"" + tbSearchText.Text + "\" in " + (rbCurrentProject.Checked ? "the current project " : "all projects in " + rbeBrowse.Value + " ") + "with \"" + tbReplaceText.Text + "\"?", "Confirm Replace All?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
            {
                btSearch.Text = SEARCH_BUTTON_CANCEL;
                btReplace.Text = SEARCH_BUTTON_CANCEL;
                IsReplaceType = sender.Equals(btReplace);
                runSearchText = tbSearchText.Text;
                runReplaceText = tbReplaceText.Text;
                rpbProgress.Text = @"0%";
                rpbProgress.Minimum = 0;
                rpbProgress.Maximum = 100;
                // Value1 shows overall file progress and Value2 the current file's state, as
                // routed by OnReportProgress.
                rpbProgress.Value1 = 0;
                rpbProgress.Value2 = 0;

                // Showing the bar is what IsBackGroundWorkerActive reads, so the form counts as
                // busy from this point on.
                ShowBackgroundWorkerActive(true);

                // Escaping makes the search literal, so "a.b" matches only "a.b" and not "axb".
                // IgnoreCase mirrors the case-insensitive test in DeviceSearchResults.
                searchRegex = new Regex(Regex.Escape(tbSearchText.Text), RegexOptions.IgnoreCase);
                fctbResults.Clear();

                Application.UseWaitCursor = true;
                backgroundWorker.RunWorkerAsync();
            }
        }

        private void CancelBackgroundWorking()
        {
            backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Runs on the worker thread. The lines list gathers the final summary, while folder mode
        /// prints each file's Results as soon as that file is done.
        /// </summary>
        private void DoBackGroundWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            List<LineMarkup> lines = new List<LineMarkup>();
            bool AnyMatches = false;

            if (rbCurrentProject.Checked)
            {
                ExamineDevices(currentProject, lines, "");
            }
            else
            {
                // examine all .c3dna files in a folder
                try
                {
                    // Searches only the top folder for *.c3dna; a missing or unreadable folder
                    // lands in the outer catch.
                    string[] FilesList = Directory.GetFiles(rbeBrowse.Value, @"*.c3dna");
                    if (FilesList?.Length > 0)
                    {
                        for (int i = 0; i < FilesList.Length; i++)
                        {
                            if (worker.CancellationPending) break;
                            // Reported before the file is processed. With 3 files, integer
                            // division gives 100/3=33, 200/3=66, then 300/3=100.
                            worker.ReportProgress((i + 1) * 100 / FilesList.Length, true);
                            // load .c3dna file - unpack it
                            var FileName = FilesList[i];
                            var Results = new List<LineMarkup>();
                            try
                            {
                                // These lines survive only if GetFilesFromZip throws, so that the
                                // error lines from the catch follow a "Loading" header. A
                                // successful load clears them.
                                Results.AddRange(new[]
                                    {
                                                new LineMarkup(SEP, LineMarkup.LineType.Normal),
                                                new LineMarkup("Loading " + FileName + "... ", LineMarkup.LineType.Normal)
                                            });
                                var unpacked = Utilities.GetFilesFromZip(FileName, patterns, true);
                                Results.Clear();
                                List<LineMarkup> Notes = unpacked.Notes.Select(note => new LineMarkup(@"*** " + note + @" ***", LineMarkup.LineType.Warning)).ToList();
                                var devices = unpacked?.Devices.ToArray();
                                List<LineMarkup> Matches = new List<LineMarkup>();
                                // Passing the file name lets ExamineDevices save the archive in
                                // replace mode.
                                ExamineDevices(devices, Matches, FileName);
                                System.Threading.Thread.Sleep(50);
                                // A file with neither matches nor notes prints nothing. Notes
                                // alone still count toward AnyMatches, which suppresses "No
                                // matches found".
                                if (Matches?.Count > 0 || Notes?.Count > 0)
                                {
                                    Results.AddRange(new[]
                                        {
                                                    new LineMarkup(SEP, LineMarkup.LineType.Normal),
                                                    new LineMarkup(Path.GetFileName(FileName) + @" loaded successfully.", LineMarkup.LineType.Normal)
                                                });
                                    Results.AddRange(Notes);
                                    Results.AddRange(Matches);
                                    AnyMatches = true;
                                }
                                else
                                {
                                    Results.Clear();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure in one file is caught here, so the loop carries on
                                // with the remaining files.
                                Results.AddRange(new[] 
                                    {
                                            new LineMarkup(@"An error occurred loading " + FileName + @":", LineMarkup.LineType.Error),
                                            new LineMarkup(string.Format(@"{0}", ex), LineMarkup.LineType.Normal)
                                        });
                            }
                            // Output for a file that was in progress when cancellation was
                            // requested is discarded, not printed.
                            if (worker.CancellationPending) break;
                            // print results
                            AppendLines(Results.ToArray());
                            System.Threading.Thread.Sleep(50);
                            worker.ReportProgress(100, false);
                        }
                    }
                    else
                    {
                        lines.Add(new LineMarkup(@"No files found.", LineMarkup.LineType.Error));
                    }
                }
                catch (Exception ex)
                {
                    lines.Add(new LineMarkup(string.Format("An error occurred reading the folder:\r\n\r\n{0}", ex), LineMarkup.LineType.Error));
                }
            }

            // In project mode AnyMatches stays false, so "No matches found" appears only when
            // ExamineDevices left lines empty.
            if (worker.CancellationPending) lines.Add(new LineMarkup(@"Cancelled.", LineMarkup.LineType.Error));
            if (!AnyMatches && lines.Count == 0) lines.Add(new LineMarkup(@"No matches found.", LineMarkup.LineType.Normal));
            AppendLines(lines.ToArray());
            worker.ReportProgress(100, true);

        }

        /// <summary>
        /// Invoke is synchronous, so the worker waits until its lines are drawn. In a Normal line,
        /// each gap between split parts is rendered as the search text in orange followed by the
        /// replacement in green. With line "x=foo+1", search "foo" and replacement "bar", the parts
        /// "x=" and "+1" become x= foo bar +1.
        /// </summary>
        private void AppendLines(LineMarkup[] lines)
        {
            if (fctbResults.InvokeRequired)
            {
                MethodInvoker action = delegate { AppendLines(lines); };
                fctbResults.Invoke(action);
                return;
            }

            fctbResults.BeginUpdate();
            fctbResults.TextSource.CurrentTB = fctbResults;

            lines.ToList().ForEach(delegate (LineMarkup line)
            {
                Style lineStyle = null;
                switch (line.lineType)
                {
                    case LineMarkup.LineType.Normal:
                        // Split returns a single element when nothing matches, which selects the
                        // plain branch below.
                        string[] SearchTextParts = searchRegex.Split(line.Text);
                        if (SearchTextParts.Length > 1)
                        {
                            for (int i = 0; i < SearchTextParts.Length; i++)
                            {
                                fctbResults.AppendText(SearchTextParts[i]);
                                if (i < SearchTextParts.Length - 1)
                                {
                                    // The typed search text is drawn, not the matched text, so the
                                    // case shown is the user's. The replacement appears even for
                                    // Find All whenever the replace box holds text.
                                    fctbResults.AppendText(runSearchText, ReplaceRedStyle);
                                    fctbResults.AppendText(runReplaceText, ReplaceGreenStyle);
                                }
                                else
                                {
                                    fctbResults.AppendText("\r\n");
                                }
                            }
                        }
                        else
                        {
                            fctbResults.AppendText(line.Text + "\r\n");
                        }
                        break;
                    case LineMarkup.LineType.Error:
                        lineStyle = ErrorStyle;
                        break;
                    case LineMarkup.LineType.Warning:
                        lineStyle = WarningStyle;
                        break;
                    case LineMarkup.LineType.Emphasis:
                        lineStyle = EmphasisStyle;
                        break;
                }
                // Non-Normal lines are appended whole in their style and get no match
                // highlighting.
                if (lineStyle != null) fctbResults.AppendText(line.Text + "\r\n", lineStyle);
            });
            fctbResults.GoEnd();

            fctbResults.EndUpdate();
        }

        /// <summary>
        /// Devices with an empty functionString are skipped. Each remaining device adds a header
        /// line with its match count, for example "1 match" or "3 matches", followed by its matched
        /// lines, trimmed.
        /// </summary>
        private void ExamineDevices(Serialise.BaseFileType[] allDevices, List<LineMarkup> lines, string FileName)
        {
            Serialise.BaseFileType[] devicesToSearch = allDevices?.Where(device => !string.IsNullOrEmpty(device.functionString)).ToArray();
            if (devicesToSearch?.Length > 0)
            {
                var MatchesFound = 0;
                // This carries no bool user state, so OnReportProgress ignores it.
                backgroundWorker.ReportProgress(0);
                for (int i = 0; i < devicesToSearch.Length; i++)
                {
                    // Returning here skips the save, but devices already examined in replace mode
                    // keep their rewritten text in memory.
                    if (backgroundWorker.CancellationPending) return;
                    DeviceSearchResults results = new DeviceSearchResults(devicesToSearch[i],
                                                runSearchText, runReplaceText, IsReplaceType);
                    if (results.matches.Length > 0)
                    {
                        MatchesFound += results.matches.Length;
                        lines.Add(new LineMarkup(string.Format(@"{0} has {1} match{2}:", results.deviceName, results.matches.Length, results.matches.Length == 1 ? "" : "es"),
                                LineMarkup.LineType.Normal));
                        lines.AddRange(results.matches.Select(match => new LineMarkup(string.Format(@"    Line {0}: {1}", match.lineNumber, match.lineCode.Trim()), LineMarkup.LineType.Normal)));
                    }
                    else
                    {
                        lines.Add(new LineMarkup(results.deviceName + @" has no matches.", LineMarkup.LineType.Normal));
                    }
                }
                // When no device matched, the per-device "has no matches" lines are dropped, so a
                // file with no hits produces no output.
                if (MatchesFound == 0) lines.Clear();
                // The file name is empty in project mode, so only folder archives are backed up
                // and saved.
                if (IsReplaceType && MatchesFound > 0 && !string.IsNullOrEmpty(FileName))
                {
                    // make back up and save
                    lines.Add(new LineMarkup(string.Format("\r\n{0} replacements made.", MatchesFound), LineMarkup.LineType.Normal));
                    // For "a.c3dna" the backup is "a.c3dna.bak". An older backup is deleted first
                    // because File.Move throws when the target exists. Moving before saving leaves
                    // the untouched original as .bak if the save fails.
                    var BackUpName = FileName + ".bak";
                    try
                    {
                        if (File.Exists(BackUpName))
                        {
                            File.Delete(BackUpName);
                            lines.Add(new LineMarkup(@"Previous back up " + BackUpName + " removed.", LineMarkup.LineType.Normal));
                        }
                        File.Move(FileName, BackUpName);
                        lines.Add(new LineMarkup(@"Back up " + BackUpName + " saved.", LineMarkup.LineType.Normal));
                        // Saves allDevices, including the skipped empty ones, so the whole archive
                        // is rewritten; a null result is treated as failure.
                        var SaveData = Utilities.SaveFilesToZip(allDevices, true, FileName, "", null);
                        if (SaveData == null)
                        {
                            lines.Add(new LineMarkup(FileName + @" could not be saved.", LineMarkup.LineType.Error));
                        }
                        else
                        {
                            lines.Add(new LineMarkup(FileName + @" saved successfully.", LineMarkup.LineType.Normal));
                        }
                    }
                    catch (Exception)
                    {
                        lines.Add(new LineMarkup(FileName + @" file save failed.", LineMarkup.LineType.Error));
                    }
                }
            }
        }

        /// <summary>
        /// While work runs, the close is refused and a cancel is requested; the completion handler
        /// performs the real close.
        /// </summary>
        private void FrmFindLogic_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsBackGroundWorkerActive)
            {
                formClosingRequested = true;
                // attempt to cancel the background work
                CancelBackgroundWorking();
                // do not close the form yet, we must wait for the background work to be cancelled.
                e.Cancel = true;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
        }

        private void FrmFindLogic_Load(object sender, EventArgs e)
        {
            rbCurrentProject.Enabled = currentProject?.Length > 0;
            if (rbCurrentProject.Enabled) rbCurrentProject.Checked = true;
            else rbFolder.Checked = true;

        }

        private void FrmFindLogic_Shown(object sender, EventArgs e)
        {
            tbSearchText.Focus();
        }

        /// <summary>
        /// Only bool user states are acted on: true updates Value1 and the percentage text, false
        /// updates Value2.
        /// </summary>
        private void OnReportProgress(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is bool value)
            {
                if (value)
                {
                    rpbProgress.Value1 = e.ProgressPercentage;
                    rpbProgress.Text = string.Format(@"{0}%", e.ProgressPercentage);
                }
                else
                {
                    rpbProgress.Value2 = e.ProgressPercentage;
                }
            }
        }

        private void RbCurrentProject_CheckedChanged(object sender, EventArgs e)
        {
            AdjustButtonEnabledness();
        }

        /// <summary>
        /// The path is stored only in folder mode, which keeps the project placeholder out of
        /// settings.
        /// </summary>
        private void RbeBrowse_ValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(rbeBrowse.Value) && rbFolder.Checked) Properties.Settings.Default.FindLogicPath = rbeBrowse.Value;
            AdjustButtonEnabledness();
        }

        private void RbFolder_CheckedChanged(object sender, EventArgs e)
        {
            AdjustButtonEnabledness();
        }

        /// <summary>
        /// Runs on the UI thread after DoBackGroundWork returns, even on cancellation. It restores
        /// the button captions and re-evaluates them, then completes any deferred close.
        /// </summary>
        private void ReportBackgroundWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Application.UseWaitCursor = false;
            ShowBackgroundWorkerActive(false);
            btSearch.Text = SEARCH_BUTTON_FIND;
            btReplace.Text = SEARCH_BUTTON_REPLACE;
            AdjustButtonEnabledness();
            if (formClosingRequested)
            {
                Close();
            }
        }

        /// <summary>
        /// Busy state is taken from the progress bar's visibility rather than from the worker.
        /// </summary>
        private bool IsBackGroundWorkerActive => rpbProgress.Visible;

        /// <summary>
        /// Vetoes a page change while work is in progress.
        /// </summary>
        private void RpvSearchType_SelectedPageChanging(object sender, Telerik.WinControls.UI.RadPageViewCancelEventArgs e)
        {
            if (IsBackGroundWorkerActive)
            {
                e.Cancel = true;
            }
        }

        private void ShowBackgroundWorkerActive(bool active)
        {
            rpbProgress.Visible = active;
        }

        private void TbSearchText_TextChanged(object sender, EventArgs e)
        {
            AdjustButtonEnabledness();
        }

        protected
        override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a four-column, three-row layout. Enter triggers btSearch, which cancels while a
        /// run is active, and Esc goes through FrmFindLogic_FormClosing via closeButton.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFindLogic));
            closeButton = new Button();
            label1 = new Label();
            rbCurrentProject = new RadioButton();
            rbFolder = new RadioButton();
            label3 = new Label();
            tlpSearchPanel = new TableLayoutPanel();
            tbReplaceText = new TextBox();
            rbeBrowse = new Telerik.WinControls.UI.RadBrowseEditor();
            tbSearchText = new TextBox();
            lblReplace = new Label();
            btSearch = new Button();
            btReplace = new Button();
            rpbProgress = new Telerik.WinControls.UI.RadProgressBar();
            fctbResults = new FastColoredTextBox();
            tlpSearchPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(rbeBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rpbProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fctbResults)).BeginInit();
            SuspendLayout();
            // 
            // closeButton
            // 
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Location = new System.Drawing.Point(593, 424);
            closeButton.Name = "closeButton";
            closeButton.Size = new System.Drawing.Size(75, 23);
            closeButton.TabIndex = 8;
            closeButton.Text = "&Close";
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            label1.Location = new System.Drawing.Point(3, 29);
            label1.Margin = new Padding(3);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(64, 20);
            label1.TabIndex = 25;
            label1.Text = "Search in:";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rbCurrentProject
            // 
            rbCurrentProject.Anchor = AnchorStyles.None;
            rbCurrentProject.AutoSize = true;
            rbCurrentProject.Location = new System.Drawing.Point(592, 30);
            rbCurrentProject.Name = "rbCurrentProject";
            rbCurrentProject.Size = new System.Drawing.Size(58, 17);
            rbCurrentProject.TabIndex = 5;
            rbCurrentProject.Text = "Project";
            rbCurrentProject.UseMnemonic = false;
            rbCurrentProject.UseVisualStyleBackColor = true;
            // 
            // rbFolder
            // 
            rbFolder.Anchor = AnchorStyles.None;
            rbFolder.AutoSize = true;
            rbFolder.Location = new System.Drawing.Point(524, 30);
            rbFolder.Name = "rbFolder";
            rbFolder.Size = new System.Drawing.Size(54, 17);
            rbFolder.TabIndex = 6;
            rbFolder.Text = "Folder";
            rbFolder.UseMnemonic = false;
            rbFolder.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            label3.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            label3.Location = new System.Drawing.Point(3, 3);
            label3.Margin = new Padding(3);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(64, 20);
            label3.TabIndex = 30;
            label3.Text = "Find:";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tlpSearchPanel
            // 
            tlpSearchPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            tlpSearchPanel.ColumnCount = 4;
            tlpSearchPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            tlpSearchPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpSearchPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            tlpSearchPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            tlpSearchPanel.Controls.Add(tbReplaceText, 1, 2);
            tlpSearchPanel.Controls.Add(rbeBrowse, 1, 1);
            tlpSearchPanel.Controls.Add(tbSearchText, 1, 0);
            tlpSearchPanel.Controls.Add(label3, 0, 0);
            tlpSearchPanel.Controls.Add(label1, 0, 1);
            tlpSearchPanel.Controls.Add(lblReplace, 0, 2);
            tlpSearchPanel.Controls.Add(btSearch, 2, 0);
            tlpSearchPanel.Controls.Add(rbCurrentProject, 3, 1);
            tlpSearchPanel.Controls.Add(rbFolder, 2, 1);
            tlpSearchPanel.Controls.Add(btReplace, 2, 2);
            tlpSearchPanel.Location = new System.Drawing.Point(12, 12);
            tlpSearchPanel.Name = "tlpSearchPanel";
            tlpSearchPanel.RowCount = 3;
            tlpSearchPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            tlpSearchPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            tlpSearchPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            tlpSearchPanel.Size = new System.Drawing.Size(656, 80);
            tlpSearchPanel.TabIndex = 5;
            // 
            // tbReplaceText
            // 
            tbReplaceText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbReplaceText.Location = new System.Drawing.Point(73, 55);
            tbReplaceText.Name = "tbReplaceText";
            tbReplaceText.Size = new System.Drawing.Size(440, 20);
            tbReplaceText.TabIndex = 3;
            // 
            // rbeBrowse
            // 
            rbeBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rbeBrowse.DialogType = Telerik.WinControls.UI.BrowseEditorDialogType.RadOpenFolderDialog;
            rbeBrowse.Location = new System.Drawing.Point(73, 29);
            rbeBrowse.Name = "rbeBrowse";
            rbeBrowse.Size = new System.Drawing.Size(440, 20);
            rbeBrowse.TabIndex = 2;
            // 
            // tbSearchText
            // 
            tbSearchText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbSearchText.Location = new System.Drawing.Point(73, 3);
            tbSearchText.Name = "tbSearchText";
            tbSearchText.Size = new System.Drawing.Size(440, 20);
            tbSearchText.TabIndex = 1;
            // 
            // lblReplace
            // 
            lblReplace.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblReplace.AutoSize = true;
            lblReplace.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblReplace.Location = new System.Drawing.Point(3, 55);
            lblReplace.Margin = new Padding(3);
            lblReplace.Name = "lblReplace";
            lblReplace.Size = new System.Drawing.Size(64, 22);
            lblReplace.TabIndex = 33;
            lblReplace.Text = "Replace:";
            lblReplace.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btSearch
            // 
            btSearch.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tlpSearchPanel.SetColumnSpan(btSearch, 2);
            btSearch.FlatStyle = FlatStyle.System;
            btSearch.Location = new System.Drawing.Point(519, 2);
            btSearch.Margin = new Padding(3, 2, 3, 2);
            btSearch.Name = "btSearch";
            btSearch.Size = new System.Drawing.Size(134, 22);
            btSearch.TabIndex = 4;
            btSearch.Text = "Find All";
            btSearch.UseMnemonic = false;
            btSearch.UseVisualStyleBackColor = true;
            // 
            // btReplace
            // 
            btReplace.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tlpSearchPanel.SetColumnSpan(btReplace, 2);
            btReplace.FlatStyle = FlatStyle.System;
            btReplace.Location = new System.Drawing.Point(519, 54);
            btReplace.Margin = new Padding(3, 2, 3, 4);
            btReplace.Name = "btReplace";
            btReplace.Size = new System.Drawing.Size(134, 22);
            btReplace.TabIndex = 7;
            btReplace.Text = "Replace All";
            btReplace.UseMnemonic = false;
            btReplace.UseVisualStyleBackColor = true;
            // 
            // rpbProgress
            // 
            rpbProgress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rpbProgress.Location = new System.Drawing.Point(12, 424);
            rpbProgress.Name = "rpbProgress";
            rpbProgress.Size = new System.Drawing.Size(575, 23);
            rpbProgress.TabIndex = 0;
            rpbProgress.TabStop = false;
            rpbProgress.Text = "X";
            rpbProgress.Visible = false;
            // 
            // fctbResults
            // 
            fctbResults.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top;
            fctbResults.AutoCompleteBracketsList = new char[]
    {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            fctbResults.AutoScrollMinSize = new System.Drawing.Size(10, 14);
            fctbResults.BackBrush = null;
            fctbResults.BorderStyle = BorderStyle.FixedSingle;
            fctbResults.CharHeight = 14;
            fctbResults.CharWidth = 8;
            fctbResults.Cursor = Cursors.IBeam;
            fctbResults.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            fctbResults.IsReplaceMode = false;
            fctbResults.Location = new System.Drawing.Point(12, 98);
            fctbResults.Name = "fctbResults";
            fctbResults.Paddings = new Padding(0);
            fctbResults.ReadOnly = true;
            fctbResults.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            fctbResults.ServiceColors = ((ServiceColors)(resources.GetObject("fctbResults.ServiceColors")));
            fctbResults.ShowLineNumbers = false;
            fctbResults.Size = new System.Drawing.Size(656, 320);
            fctbResults.TabIndex = 36;
            fctbResults.TabStop = false;
            fctbResults.Text = " ";
            fctbResults.Zoom = 100;
            // 
            // FrmFindLogic
            // 
            AcceptButton = btSearch;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            ClientSize = new System.Drawing.Size(680, 459);
            Controls.Add(fctbResults);
            Controls.Add(tlpSearchPanel);
            Controls.Add(rpbProgress);
            Controls.Add(closeButton);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(696, 498);
            Name = "FrmFindLogic";
            Padding = new Padding(9);
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Find in Logic";
            FormClosing += FrmFindLogic_FormClosing;
            Load += FrmFindLogic_Load;
            Shown += FrmFindLogic_Shown;
            tlpSearchPanel.ResumeLayout(false);
            tlpSearchPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(rbeBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rpbProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fctbResults)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Searches one device and, in replace mode, rewrites its text in the same pass; the
        /// results are its name and the matched lines.
        /// </summary>
        private class DeviceSearchResults
        {
            internal string deviceName;
            internal DeviceMatches[] matches;

            internal DeviceSearchResults(Serialise.BaseFileType Device, string SearchText, string ReplaceText, bool IsReplace)
            {
                // search one device for matching lines
                deviceName = Path.GetFileNameWithoutExtension(Device.uri);
                List<DeviceMatches> FoundLines = new List<DeviceMatches>();
                // Line numbers are 1-based and held in a short.
                short lineNumber = 0;
                Regex re = new Regex(Regex.Escape(SearchText), RegexOptions.IgnoreCase);
                using (var sr = new StringReader(Device.functionString))
                {
                    string line;
                    StringBuilder builder = new StringBuilder();
                    while ((line = sr.ReadLine()) != null)
                    {
                        lineNumber++;
                        if (line.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            FoundLines.Add(new DeviceMatches { lineNumber = lineNumber, lineCode = line });
                            // Every occurrence on the line is replaced, but the line is counted
                            // once. "foo foo" adds one match, so "replacements made" counts lines,
                            // not occurrences.
                            if (IsReplace) builder.AppendLine(re.Replace(line, ReplaceText));
                        }
                        else
                        {
                            if (IsReplace) builder.AppendLine(line);
                        }
                    }
                    // In replace mode the text is rebuilt even when nothing matched. AppendLine
                    // joins lines with Environment.NewLine and adds a trailing newline, so "a\nb"
                    // becomes "a\r\nb\r\n" on Windows.
                    if (IsReplace) Device.functionString = builder.ToString();
                }
                matches = FoundLines.ToArray();
            }

            /// <summary>
            /// Holds one matched line's original, unreplaced text and its 1-based number.
            /// </summary>
            internal class DeviceMatches
            {
                internal string lineCode;
                internal short lineNumber;
            }
        }

        /// <summary>
        /// A line of output plus the category that AppendLines uses to pick its styling.
        /// </summary>
        private class LineMarkup
        {
            internal LineType lineType;
            internal string Text;

            internal LineMarkup(string Text, LineType LineType)
            {
                this.Text = Text;
                lineType = LineType;
            }

            /// <summary>
            /// Only Normal lines get match highlighting; each other value maps to one whole-line
            /// style.
            /// </summary>
            internal enum LineType
            {
                Normal,
                Error,
                Warning,
                Emphasis
            }
        }
    }
}
