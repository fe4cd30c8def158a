/*
 * Dialog that lets the user pick which sections of a project or device file to print or export.
 * Before showing it, the caller sets fileType, projectTitle and pages. Load then wires every
 * checkbox to a shared handler and enables or presets options for the file type. The buttons set
 * DialogResult to OK for print, Yes for export or Cancel, and then Hide the form instead of
 * closing it, so the caller can still read the internal checkboxes and the chosen file name
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class FrmPrint : Form
    {
        //1.8.7-D.
        internal string fileType;
        /// <summary>
        /// Supplies the export file name for SYSTEM files and the first nine characters of every
        /// label line.
        /// </summary>
        internal string projectTitle;
        /// <summary>
        /// Must be set before Load runs, and each page's Tag must be a Serialise.BaseFileType,
        /// since the label code casts it.
        /// </summary>
        internal Telerik.WinControls.UI.RadPageView pages;
        /// <summary>
        /// Created by the export button, and its FileName stays readable after the dialog returns
        /// Yes.
        /// </summary>
        internal SaveFileDialog dialog;
        private string exportTitle;

        public FrmPrint()
        {
            InitializeComponent();
        }

        private void FrmPrint_Load(object sender, EventArgs e)
        {
            //Set checkbox changed event.
            foreach (CheckBox cb in Controls.OfType<CheckBox>())
            {
                // The handler is attached before the switch below, so every Checked change made
                // there already runs Cb_CheckedChanged; only direct child checkboxes are reached,
                // including the hidden keypad one.
                cb.CheckedChanged += Cb_CheckedChanged;
            }

            frmMain pForm = ParentForm as frmMain;
            // Other file types label and name the export after the selected page only.
            if (fileType != "SYSTEM")
            {
                exportTitle = pages.SelectedPage.Text;
                tbCfgLabels.Text = GetPageLabelString(pages.SelectedPage); //1.8.7-E.
            }

            // Setting cbPatterns.Checked to false in SYSTEM also runs CbPatterns_CheckedChanged,
            // which disables cbKeypadPatterns, so it shows up greyed out until patterns are
            // checked again.
            switch (fileType)
            {
                case "SYSTEM":
                    Text = "Print System";
                    btExport.Enabled = true;
                    cbBoxLabels.Enabled = false;
                    cbKeypadPatterns.Visible = true;
                    cbPatterns.Checked = false;
                    exportTitle = projectTitle;
                    // Produces one label line per non-SYSTEM page, separated by CRLF, for the
                    // multiline text box.
                    tbCfgLabels.Text = string.Join("\r\n", pages.Pages.Where((page) => ((Serialise.BaseFileType)page.Tag).FileType != "SYSTEM").Select(GetPageLabelString).ToArray());
                    break;
                case "v2pursuit":
                case "v2vantage":
                case "v2s21":
                    Text = "Print Lightbar";
                    cbVehicle.Enabled = cbSignatureBoxes.Enabled = false;
                    cbVehicle.Checked = cbSignatureBoxes.Checked = false;
                    // The chained assignment sets Checked first and then copies the same value
                    // into Enabled, so connections are both on and usable only for v2vantage.
                    cbConnection.Enabled = cbConnection.Checked = fileType == "v2vantage";
                    cbPatterns.Enabled = cbPatterns.Checked = fileType != "v2s21";
                    // Patterns stay enabled for pursuit and vantage but always start unchecked.
                    cbPatterns.Checked = false;
                    break;
                case "v2keypad":
                case "v2knob":
                case "v2mic":
                case "v2slic":
                case "v2stc":
                case "v2trio":
                    Text = "Print Keypad";
                    cbPatterns.Checked = false;
                    cbVehicle.Enabled = cbVehicle.Checked = false;
                    cbLightbar.Enabled = cbLightbar.Checked = false;
                    cbSignatureBoxes.Enabled = cbSignatureBoxes.Checked = false;
                    cbBoxLabels.Enabled = false;
                    break;
                default:
                    Text = "Print Device";
                    cbVehicle.Enabled = cbVehicle.Checked = false;
                    cbLightbar.Enabled = cbLightbar.Checked = false;
                    cbSignatureBoxes.Enabled = cbSignatureBoxes.Checked = false;
                    cbBoxLabels.Enabled = false;
                    cbPatterns.Checked = false;
                    break;
            }
        }

        //1.8.7-E.
        private string GetPageLabelString(Telerik.WinControls.UI.RadPageViewPage page)
        {
            // The id is three hex digits of the hardware id, taken from PursuitFileType.HCID for
            // v2pursuit and from hcid otherwise; v2s21 shows "---:" instead. For example, 42 gives
            // "02A:".
            Serialise.BaseFileType info = page.Tag as Serialise.BaseFileType;
            string id = (info.FileType == "v2s21") ? "---:" : string.Format("{0:X3}:", info.FileType == "v2pursuit" ? ((Serialise.PursuitFileType)info).HCID : info.hcid);
            // The title is cut or padded to exactly nine characters so that the lines line up in
            // the fixed-width box. For example, title "Car", id 42 and uri "front.xml" give "Car
            // 02A:front".
            return projectTitle.Substring(0, Math.Min(projectTitle.Length, 9)).PadRight(9) + " " + id + Path.GetFileNameWithoutExtension(info.uri);
        }

        /// <summary>
        /// Only a box becoming checked does anything, so the unchecking done here triggers no
        /// further changes.
        /// </summary>
        private void Cb_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                // Box labels exclude every other option, and no export is allowed for them.
                if (sender.Equals(cbBoxLabels))
                {
                    foreach (CheckBox cb in Controls.OfType<CheckBox>())
                    {
                        if (!sender.Equals(cb))
                            cb.Checked = false;
                    }
                    btExport.Enabled = false;
                }
                else
                {
                    cbBoxLabels.Checked = false;
                    // Checking any other box clears box labels, and export is available only for
                    // SYSTEM files.
                    btExport.Enabled = fileType == "SYSTEM";
                }
            }
        }

        private void BtExport_Click(object sender, EventArgs e)
        {
            if (!AnythingChecked())
            {
                MessageBox.Show("Please select " + "what you would like to print.", "Nothing Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // OverwritePrompt is off because the existing-file check and the delete are done by
            // hand below.
            dialog = new SaveFileDialog()
            {
                Title = "Export Connectors Table",
                Filter = "Word File|*.docx|CSV File|*.csv;*.txt|HTML File|*.html|PDF File|*.pdf",
                //1.8.7-D.
                FileName = Path.GetFileNameWithoutExtension(exportTitle),
                OverwritePrompt = false,
            };
            // Adds the default save folder to the dialog's side panel of places.
            dialog.CustomPlaces.Add(Utilities.DEFAULTSAVEFOLDER);

            //If the user chose to save the file.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                if (File.Exists(dialog.FileName))
                {
                    if (MessageBox.Show("The file '" + dialog.FileName + "' already exists. Would you like to overwrite " + "the existing file?", "Overwrite Existing File?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return; //Do not proceed if no.
                    try
                    {
                        // Deleting now means a locked file fails here, while the dialog is still
                        // open, instead of after it has closed.
                        File.Delete(dialog.FileName); //Delete the file if the user chooses yes.
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Could not delete the " + "file '" + dialog.FileName + "'. " + "Do you have the document open in another program?", ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return; //Do not proceed if we couldn't delete the file.
                    }
                }

                // Yes tells an export apart from a print (OK), and Hide keeps the form alive so
                // its state can be read.
                DialogResult = DialogResult.Yes;
                Hide();
            }
        }

        /// <summary>
        /// Covers only direct child checkboxes, and a box that is checked but disabled still
        /// counts.
        /// </summary>
        private bool AnythingChecked()
        {
            foreach (CheckBox cb in Controls.OfType<CheckBox>())
            {
                if (cb.Checked)
                    return true;
            }
            return false;
        }

        private void BtCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        private void BtPrint_Click(object sender, EventArgs e)
        {
            if (!AnythingChecked())
            {
                MessageBox.Show("Please select " + "what you would like to print.", "Nothing Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DialogResult = DialogResult.OK;
            Hide();
        }

        //1.8.7-D.
        private void CbPatterns_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keypad types copy the patterns choice into the keypad patterns box even while that
            // box is hidden; SYSTEM allows keypad patterns only while patterns is checked.
            if (fileType == "v2keypad" || fileType == "v2knob" || fileType == "v2mic" || fileType == "v2slic" || fileType == "v2stc" || fileType == "v2trio")
            {
                cbKeypadPatterns.Checked = cbPatterns.Checked;
            }
            else if (fileType == "SYSTEM")
            {
                if (cbPatterns.Checked)
                {
                    cbKeypadPatterns.Enabled = true;
                }
                else
                {
                    cbKeypadPatterns.Checked = false;
                    cbKeypadPatterns.Enabled = false;
                }
            }
        }
    }
}
