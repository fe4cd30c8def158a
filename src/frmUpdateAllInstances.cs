/*
 * Pushes the data of one device page from the main window into every project listed in an index
 * file that has the same identifier and title. Browsing loads the index, either a plain local file
 * or a zipped online one whose inner entry is read. It then checks that each matching project
 * exists beside the index and keeps those in validFiles, along with filesPath. Updating opens each
 * project archive, reads that project's own vehicle image placement, and replaces the page's entry
 * with freshly serialised page data that carries that placement. It can also append text to the
 * alert in the SYSTEM entry. Browsing must come first: the Shown handler starts it at once, and
 * the update button stays disabled until at least one project matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using static RenveLix.Serialise;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Zip;
using static RenveLix.XMLFunc.XmlFunctions;

namespace RenveLix
{
    public class frmUpdateAllInstances : Form
    {
        /// <summary>
        /// First three characters of the page's tab text; an index entry matches only when its HID
        /// equals this exactly.
        /// </summary>
        private readonly string hid;
        /// <summary>
        /// Tab text from the fifth character on, skipping the fourth; e.g. "ABC Pump" gives hid
        /// "ABC" and name "Pump".
        /// </summary>
        private readonly string name;
        /// <summary>
        /// Rebuilt by each browse and read by the update loop; it holds only the matching entries
        /// whose project file existed at browse time.
        /// </summary>
        private List<FileDetails> validFiles;
        /// <summary>
        /// Folder of the chosen index file; every project name in the index is resolved relative to
        /// it.
        /// </summary>
        private string filesPath;
        /// <summary>
        /// Supplies the patterns needed to read each project's existing entry during the update.
        /// </summary>
        private readonly frmMain parentForm;
        /// <summary>
        /// Its Tag holds the BaseFileType whose data is written into every matching project.
        /// </summary>
        private readonly RadPageViewPage PageView;

        /// <summary>
        /// Builds the controls only; the page, identifier, title and parent fields stay null.
        /// </summary>
        public frmUpdateAllInstances()
        {
            InitializeComponent();
        }

        public frmUpdateAllInstances(RadPageViewPage PageView, frmMain parentForm)
        {
            InitializeComponent();
            // The tab text must be at least four characters long, or Substring throws here.
            hid = PageView.Text.Substring(0, 3);
            name = PageView.Text.Substring(4);
            this.parentForm = parentForm;
            this.PageView = PageView;
        }

        /// <summary>
        /// Returns the page data serialised as UTF-8 text, with the given vehicle image placement
        /// in place of the page's own, so each project receives the page's content but keeps its
        /// own image layout.
        /// </summary>
        private string GetUpdatedPageData(Point VehicleImagePosn, Size VehicleImageSize, double VehicleImageRotation)
        {
            string txt = "";
            try
            {
                // Save the existing VehicleImage properties in case they have been changed but not saved:
                BaseFileType data = PageView.Tag as BaseFileType;
                // This writes the target project's placement onto the page's own data object
                // before serialising; the page's own placement is put back afterwards.
                Point savedPosn = data.VehicleImagePosn;
                Size savedSize = data.VehicleImageSize;
                double savedRotation = data.VehicleImageRotation;
                // The finally block puts the page's own placement back even if serialising throws,
                // so the open page never keeps another project's values.
                data.VehicleImagePosn = VehicleImagePosn;
                data.VehicleImageSize = VehicleImageSize;
                data.VehicleImageRotation = VehicleImageRotation;
                try
                {
                    using (MemoryStream stream = Utilities.GetFileStream(data))
                    {
                        stream.Position = 0;    // Just in case
                                                // Read the update data:
                        using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                        {
                            // The whole stream becomes one string, which the caller writes into
                            // the new archive entry.
                            txt = sr.ReadToEnd();
                        }
                    }
                }
                finally
                {
                    data.VehicleImagePosn = savedPosn;
                    data.VehicleImageSize = savedSize;
                    data.VehicleImageRotation = savedRotation;
                }
            }
            catch (Exception e)
            {
                // On any failure the exception is passed on to the caller.
                Console.WriteLine(e);
                // The update loop's per-project catch turns this into a "Failed" line and counts
                // it as an error.
                throw;
            }
            return txt;
        }

        private xmlIndex GetIndexFromStream(Stream stream)
        {
            // List<FileDetails> is passed as an extra known type for the index's file list.
            var deserializer = new XmlSerializer(typeof(xmlIndex), new[] { typeof(List<FileDetails>) });
            return (xmlIndex)deserializer.Deserialize(stream);
        }

        /// <summary>
        /// Resets the progress bar and validFiles before showing the dialog, so a cancelled dialog
        /// leaves the list empty and the final line disables the update button.
        /// </summary>
        private void BtBrowse_Click(object sender, EventArgs e)
        {
            rpbProgress.Text = "";
            rpbProgress.Value1 = 0;
            validFiles = new List<FileDetails>();
            // Lets the cleared progress bar repaint before the modal dialog opens.
            Application.DoEvents();
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                // .index is the zipped online form of an index and .haz the plain local form; the
                // branch below depends on the chosen extension.
                ofd.Filter = @"Index files|*.index;*.haz|Online Index File|*.index|Local Index File|*.haz";
                ofd.Title = @"Open an Index File";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // The folder is taken from the chosen file, so project files must sit beside
                    // the index.
                    filesPath = Path.GetDirectoryName(ofd.FileName);
                    string fName = ofd.FileName;

                    lblLocation.Text = fName;
                    xmlIndex index = null;
                    if (ofd.FileName.EndsWith(".index"))
                    {
                        fName = Path.GetTempFileName();
                        // If we have an online index file, read the .haz version from it:
                        using (Stream fileStream = ofd.OpenFile())
                        {
                            // The archive is opened for reading with the shared encryption
                            // settings. Every entry ending in .haz is deserialised, so if there
                            // are several, the last one wins.
                            using (ZipArchive archive = new ZipArchive(fileStream, ZipArchiveMode.Read, false, null, null, Utilities.encryptionSettings))
                            {
                                foreach (ZipArchiveEntry entry in archive.Entries)
                                {
                                    if (entry.Name.EndsWith(".haz"))
                                    {
                                        using (Stream s = entry.Open())
                                        {
                                            index = GetIndexFromStream(s);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {   // Otherwise, read it directly
                        // FileShare.None stops any other process from opening the index while it
                        // is read.
                        using (FileStream fs = new FileStream(fName, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            index = GetIndexFromStream(fs);
                        }
                    }
                    // A missing .haz entry gives a null index, and an empty list gives a count of
                    // zero; both skip the analysis, so validFiles stays empty and the analysis
                    // text is left as it was.
                    if (index?.filelist?.Count > 0)
                    {
                        List<FileDetails> allFiles = index.filelist;
                        List<FileDetails> missingFiles = new List<FileDetails>();
                        tbAnalysis.Text = "";
                        // The maximum counts every index entry, but Value1 advances only for
                        // matches, so the bar is set full after the loop.
                        rpbProgress.Maximum = allFiles.Count;
                        foreach (FileDetails file in allFiles)
                        {
                            // Both comparisons are exact and case-sensitive string equality.
                            if (hid == file.HID && name == file.Title)
                            {
                                // Check that this file still exists, and add it to the list of
                                // those to update:
                                bool validFile = File.Exists(Path.Combine(filesPath, file.ProjectName));
                                string mesg = file.ProjectName + " ..." + (validFile ? "found" : "missing?") + ".\r\n";

                                tbAnalysis.Suspend();
                                tbAnalysis.Text += mesg;
                                if (validFile)
                                    validFiles.Add(file);
                                else
                                    missingFiles.Add(file);
                                // Moving the caret to the end and scrolling keeps the newest line
                                // visible.
                                tbAnalysis.SelectionStart = tbAnalysis.Text.Length;
                                tbAnalysis.ScrollToCaret();
                                rpbProgress.Value1++;
                                rpbProgress.Text = mesg.Trim();
                                tbAnalysis.Resume();
                                // Pumps messages on the UI thread so the text and progress bar
                                // repaint during a long loop.
                                Application.DoEvents();
                            }
                        }
                        rpbProgress.Text = "";
                        rpbProgress.Value1 = rpbProgress.Maximum;
                        if (validFiles.Count == 0)
                        {
                            tbAnalysis.Text += "No matching devices were found.\r\n";
                            // Enter starts the update only when at least one project matched.
                            AcceptButton = null;
                        }
                        else
                        {
                            tbAnalysis.Text += $"Device found in {validFiles.Count} project{(validFiles.Count == 1 ? "" : "s")}.\r\n";
                            AcceptButton = btUpdateFiles;
                            btUpdateFiles.Focus();
                        }
                        if (missingFiles.Count > 0)
                        {
                            tbAnalysis.Text += $"NOTE: {missingFiles.Count} matching but missing project{(missingFiles.Count == 1 ? " was" : "s were")} found.\r\n";
                        }
                        tbAnalysis.SelectionStart = tbAnalysis.Text.Length;
                        tbAnalysis.ScrollToCaret();
                    }
                }
            }
            // Enabled only when at least one existing project matched this page.
            btUpdateFiles.Enabled = validFiles.Count > 0;
        }

        private void FrmUpdateAllInstances_Load(object sender, EventArgs e)
        {
            // Clears the designer placeholder text before anything has been chosen.
            lblLocation.Text = "";
        }

        /// <summary>
        /// The file dialog opens as soon as the form is first shown.
        /// </summary>
        private void FrmUpdateAllInstances_Shown(object sender, EventArgs e)
        {
            // Get the index file right away:
            btBrowse.PerformClick();
        }

        /// <summary>
        /// For each project found at browse time, writes the page data and optionally extends the
        /// SYSTEM alert. Failures are counted and reported per project without stopping the loop.
        /// </summary>
        private void BtUpdateFiles_Click(object sender, EventArgs e)
        {
            int errors = 0;
            tbAnalysis.Text = "";
            rpbProgress.Value1 = 0;
            rpbProgress.Maximum = validFiles.Count;
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // An empty prefix mapped to an empty namespace stops XmlSerializer from adding xmlns
            // attributes to the SYSTEM XML.
            ns.Add("", "");

            // New settings with the shared password are used when the archives are opened for
            // update.
            DefaultEncryptionSettings encSettings = new DefaultEncryptionSettings
            {
                Password = Utilities.encryptionSettings.Password
            };
            foreach (FileDetails file in validFiles)
            {
                string path = Path.Combine(filesPath, file.ProjectName);
                // A project deleted since browsing is skipped with no message, no error count and
                // no progress step.
                if (File.Exists(path))
                {
                    tbAnalysis.Suspend();
                    tbAnalysis.Text += "Updating " + file.ProjectName + "... ";
                    // It's possible that this write might fail for some reason, e.g. the
                    // file could be opened in ControlStation, and therefore locked.
                    try
                    {
                        // Opening a file that another program holds locked throws here, which the
                        // catch reports as a failure.
                        using (FileStream fs = File.Open(path, FileMode.Open))
                        {
                            using (ZipArchive archive = new ZipArchive(fs, ZipArchiveMode.Update, false, null, null, encSettings))
                            {
                                ZipArchiveEntry updtEntry = archive.GetEntry(file.File);
                                // These defaults (origin, empty size, zero rotation) are written
                                // into the project if its existing entry cannot be read as a
                                // BaseFileType.
                                Point vehicleImagePosn = new Point();
                                Size vehicleImageSize = new Size();
                                double vehicleImageRotation = 0.0;
                                using (Stream strm = updtEntry.Open())
                                {
                                    BaseFileType baseFile = Utilities.GetFileFromStream(strm, file.File, parentForm.patterns, "");
                                    if (baseFile != null)
                                    {
                                        vehicleImagePosn = baseFile.VehicleImagePosn;
                                        vehicleImageSize = baseFile.VehicleImageSize;
                                        vehicleImageRotation = baseFile.VehicleImageRotation;
                                    }
                                }
                                // The placement has to be read before the old entry is deleted,
                                // because the new entry replaces it under the same name.
                                string pageData = GetUpdatedPageData(vehicleImagePosn, vehicleImageSize, vehicleImageRotation);
                                // Delete the existing file data:
                                updtEntry?.Delete();
                                // The following is useful because it allows the file's time to be changed, which makes ControlStation notice
                                // the file's been changed and reload it.
                                using (ZipArchiveEntry entry = archive.CreateEntry(file.File))
                                {
                                    // StreamWriter's default encoding is UTF-8 without a byte
                                    // order mark, matching how the page text was read.
                                    StreamWriter writer = new StreamWriter(entry.Open());
                                    writer.Write(pageData);
                                    writer.Flush();
                                }

                                // Also update the SYSTEM file's AlertText value, but only if the text box is populated:
                                String additionalMsg = tbAlert.Text.Trim();
                                // Only the trimmed box text is tested, but the untrimmed text is
                                // what gets appended.
                                if (additionalMsg != "")
                                {
                                    updtEntry = archive.GetEntry("SYSTEM");
                                    if (updtEntry != null)
                                    {
                                        using (MemoryStream s = new MemoryStream())
                                        {
                                            updtEntry.Open().CopyTo(s);
                                            XmlSerializer deserializer = new XmlSerializer(typeof(SystemFileType));
                                            SystemFileType sys = new SystemFileType();
                                            // Make sure sys is at the beginning, otherwise Deserialize method throws "Data at the root level is invalid" exception!
                                            if (s.Position > 0)
                                                s.Position = 0;
                                            sys = (SystemFileType)deserializer.Deserialize(s);
                                            // Appends only when the project already has alert
                                            // text. E.g. "Check pump." plus " Call ops." gives
                                            // "Check pump. Call ops.", with no separator added.
                                            if (sys.AlertText.Trim() != "")
                                            {   // Don't overwrite setting if blank!
                                                sys.AlertText += tbAlert.Text;
                                                // The old SYSTEM entry is removed before a new one
                                                // of the same name is created.
                                                updtEntry.Delete();
                                                using (MemoryStream msw = new MemoryStream())
                                                {
                                                    using (ZipArchiveEntry entry = archive.CreateEntry("SYSTEM"))
                                                    {
                                                        deserializer = new XmlSerializer(typeof(SystemFileType));
                                                        deserializer.Serialize(msw, sys, ns);
                                                        if (msw.Position > 0)
                                                            msw.Position = 0;
                                                        StreamWriter writer = new StreamWriter(entry.Open());
                                                        // The serialised bytes are decoded as UTF-8 and
                                                        // rewritten as text into the new entry.
                                                        writer.Write(Encoding.UTF8.GetString(msw.ToArray()));
                                                        writer.Flush();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Reached only when every step for this project succeeded; an exception
                        // anywhere above skips to the catch instead.
                        tbAnalysis.Text += "Success.\r\n";
                    }
                    catch (Exception ex)
                    {
                        tbAnalysis.Text += "Failed: " + ex.Message + "\r\n";
                        // A failure does not stop the loop; the remaining projects are still
                        // attempted.
                        errors++;
                    }
                    tbAnalysis.SelectionStart = tbAnalysis.Text.Length;
                    tbAnalysis.ScrollToCaret();
                    rpbProgress.Value1++;
                    // Decimal division avoids integer truncation to zero. Math.Round on a decimal
                    // rounds halves to even: 3 of 8 gives 37.5, shown as 38, while 1 of 8 gives
                    // 12.5, shown as 12.
                    rpbProgress.Text = $"{file.ProjectName} complete ({Math.Round(((decimal)rpbProgress.Value1 / (decimal)rpbProgress.Maximum) * 100)}%)";
                    tbAnalysis.Resume();
                    Application.DoEvents();
                }
            }
            // E.g. two failed projects give "Update complete with 2 errors."
            tbAnalysis.Text += "Update complete" + (errors == 0 ? "" : $" with {errors} errors") + ".\r\n";
            tbAnalysis.SelectionStart = tbAnalysis.Text.Length;
            tbAnalysis.ScrollToCaret();
            // The beep signals the end of a run that may have taken a while.
            System.Media.SystemSounds.Beep.Play();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components only during an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private GroupBox groupBox1;

        private Label lblLocation;
        private Button btBrowse;
        private TextBox tbAnalysis;
        private GroupBox groupBox2;
        private Button btUpdateFiles;
        /// <summary>
        /// Its text, if not blank, is appended to each project's existing SYSTEM alert.
        /// </summary>
        private TextBox tbAlert;
        /// <summary>
        /// Shows per-project progress, with the current project and percentage as its text.
        /// </summary>
        private RadProgressBar rpbProgress;

        /// <summary>
        /// Designer layout. The update button starts disabled, and the Load and Shown handlers are
        /// wired here, so browsing begins as soon as the form appears.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblLocation = new System.Windows.Forms.Label();
            this.btBrowse = new System.Windows.Forms.Button();
            this.tbAnalysis = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbAlert = new System.Windows.Forms.TextBox();
            this.btUpdateFiles = new System.Windows.Forms.Button();
            this.rpbProgress = new Telerik.WinControls.UI.RadProgressBar();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpbProgress)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblLocation);
            this.groupBox1.Controls.Add(this.btBrowse);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(882, 85);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select an Index File";
            // 
            // lblLocation
            // 
            this.lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLocation.Location = new System.Drawing.Point(104, 40);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(772, 41);
            this.lblLocation.TabIndex = 1;
            this.lblLocation.Text = "X";
            // 
            // btBrowse
            // 
            this.btBrowse.Location = new System.Drawing.Point(23, 35);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(75, 23);
            this.btBrowse.TabIndex = 0;
            this.btBrowse.Text = "Browse...";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new System.EventHandler(this.BtBrowse_Click);
            // 
            // tbAnalysis
            // 
            this.tbAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAnalysis.BackColor = System.Drawing.SystemColors.Control;
            this.tbAnalysis.Location = new System.Drawing.Point(12, 103);
            this.tbAnalysis.Multiline = true;
            this.tbAnalysis.Name = "tbAnalysis";
            this.tbAnalysis.ReadOnly = true;
            this.tbAnalysis.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbAnalysis.Size = new System.Drawing.Size(882, 256);
            this.tbAnalysis.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.tbAlert);
            this.groupBox2.Location = new System.Drawing.Point(12, 398);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(882, 146);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Text to Append to Alert Message";
            // 
            // tbAlert
            // 
            this.tbAlert.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlert.Location = new System.Drawing.Point(23, 38);
            this.tbAlert.Multiline = true;
            this.tbAlert.Name = "tbAlert";
            this.tbAlert.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbAlert.Size = new System.Drawing.Size(838, 88);
            this.tbAlert.TabIndex = 1;
            // 
            // btUpdateFiles
            // 
            this.btUpdateFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btUpdateFiles.Enabled = false;
            this.btUpdateFiles.Location = new System.Drawing.Point(774, 550);
            this.btUpdateFiles.Name = "btUpdateFiles";
            this.btUpdateFiles.Size = new System.Drawing.Size(120, 23);
            this.btUpdateFiles.TabIndex = 2;
            this.btUpdateFiles.Text = "Begin Update";
            this.btUpdateFiles.UseVisualStyleBackColor = true;
            this.btUpdateFiles.Click += new System.EventHandler(this.BtUpdateFiles_Click);
            // 
            // rpbProgress
            // 
            this.rpbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rpbProgress.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rpbProgress.Location = new System.Drawing.Point(12, 369);
            this.rpbProgress.Name = "rpbProgress";
            // 
            // 
            // 
            this.rpbProgress.RootElement.ControlBounds = new System.Drawing.Rectangle(12, 369, 130, 24);
            this.rpbProgress.Size = new System.Drawing.Size(882, 23);
            this.rpbProgress.TabIndex = 3;
            this.rpbProgress.Text = " ";
            // 
            // frmUpdateAllInstances
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(906, 585);
            this.Controls.Add(this.btUpdateFiles);
            this.Controls.Add(this.rpbProgress);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.tbAnalysis);
            this.Controls.Add(this.groupBox1);
            this.MinimizeBox = false;
            this.Name = "frmUpdateAllInstances";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update All Instances";
            this.Load += new System.EventHandler(this.FrmUpdateAllInstances_Load);
            this.Shown += new System.EventHandler(this.FrmUpdateAllInstances_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpbProgress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
