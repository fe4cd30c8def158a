/*
 * Small nested helper objects for the main form, each carrying a few fields into a callback such
 * as a predicate, a comparison, a download handler or a UI notice. One logic-check state object is
 * shared by the invalid-logic and upload-error notices. They read the owning form and line number
 * from it and record there that an error was found. Other helpers handle the downloaded costs
 * file, tab lookup, firmware ordering, splitting device files into upload parts and matching
 * projects by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class frmMain : Form
    {

        #region "Device data uploads"

        /// <summary>
        /// Shared by the notices: owner gives them the form, errorOnLineNumber the line named in
        /// the message, and ErrorFound is set once an upload error is shown.
        /// </summary>
        private class LogicCheckState
        {
            public frmMain owner;
            public int errorOnLineNumber;
            public bool ErrorFound;
        }

        private class InvalidLogicNotice
        {
            public Telerik.WinControls.UI.RadPageViewPage tab;

            public frmMain.LogicCheckState state;

            internal bool IsNotForTab(AutocompleteAddress x)
            {
                return !x.Description.Contains(this.tab.Text);
            }

            internal void ShowInvalidLogic()
            {
                // The progress window is hidden first so it does not stay on screen while the
                // modal message waits.
                this.state.owner.frmProgressBar.Hide();
                MessageBox.Show(this.state.owner, string.Format("{0} contains invalid logic on line {1}.", this.tab.Text, this.state.errorOnLineNumber), "Invalid Logic Found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Only a user with the UA_LOG bit is taken to the tab and its logic editor. The
                // editor is opened through the control that matches the tab type; an unrecognised
                // type only selects the page.
                if ((frmMain.UserAuth & frmMain.UA_LOG) != 0)
                {
                    this.state.owner.tcLightbar.SelectedPage = this.tab;
                    string type = this.state.owner.currentType(this.tab);
                    if (type == "v2keypad")
                        this.state.owner.ucKeypad.activateLogicTab();
                    else if (type == "v2pursuit")
                        this.state.owner.ucPursuit.activateLogicTab();
                    else if (type == "v2vantage")
                        this.state.owner.ucVantage.activateLogicTab();
                    else if (type == "v2switch")
                        this.state.owner.ucSwitchNode.activateLogicTab();
                    else if (type == "v2jbox2")
                        this.state.owner.ucJBox2.activateLogicTab();
                }
            }
        }

        private class UploadErrorNotice
        {
            public Exception ex;
            public frmMain.LogicCheckState state;

            internal void ShowError()
            {
                this.state.owner.frmProgressBar.Hide();
                // The whole exception is formatted, so the message includes its type, text and
                // stack trace.
                MessageBox.Show(string.Format("An error occurred: {0}", ex));
                this.state.ErrorFound = true;
            }
        }

        private class CostsDownload
        {
            public string costsLocalPath;
            /// <summary>
            /// A valid download replaces the in-memory costs and is written to the local path.
            /// Invalid content or a 404 error resets costs to empty and deletes the local copy. Any
            /// other error leaves both as they were.
            /// </summary>
            internal void OnDownloadCompleted(object sender, DownloadDataCompletedEventArgs e)
            {
                if (e.Error is null)
                {
                    Utilities.costs = new CostsFileType(e.Result);
                    if (Utilities.costs.IsValid() && Utilities.costs.IsValidDates())
                    {
                        File.WriteAllBytes(this.costsLocalPath, e.Result);
                    }
                    else
                    {
                        Cleanup(true);
                    }
                }
                else
                {
                    if (e.Error.Message.Contains("404")) //costs file does not exist on server
                    {
                        Cleanup(true);
                    }
                }
            }

            internal void Cleanup(bool ForceCleanup)
            {
                // Without force, costs are reset only when they are null, invalid or out of date;
                // comparing the null-conditional result with true treats null as invalid.
                if (ForceCleanup || Utilities.costs?.IsValid() != true || Utilities.costs?.IsValidDates() != true)
                {
                    Utilities.costs = new CostsFileType();
                    if (File.Exists(costsLocalPath))
                        File.Delete(costsLocalPath);
                }
            }
        }

        #endregion

        #region "Design browser"

        private class DesignBrowserTabMatch
        {
            public DesignBrowser browser;

            internal bool IsBrowserTab(Telerik.WinControls.UI.RadPageViewPage tab)
            {
                return tab.Text.EndsWith(this.browser.tabName);
            }
        }

        #endregion

        #region "Device firmware uploads"

        private class FirmwareOrder
        {
            public List<FrmUploadHazCANdata.HCD_TYPES> typeOrder;

            /// <summary>
            /// Boot images sort first, because the arguments are swapped and true compares greater
            /// than false. Ties follow position in typeOrder; a type missing from the list gets -1
            /// and sorts ahead of every listed type.
            /// </summary>
            internal int Compare(FrmUploadHazCANdata.FirmwareInfo f1, FrmUploadHazCANdata.FirmwareInfo f2)
            {
                int bootOrder = f2.isBoot.CompareTo(f1.isBoot);
                return bootOrder == 0 ? this.typeOrder.IndexOf(f1.HCDType).CompareTo(this.typeOrder.IndexOf(f2.HCDType)) : bootOrder;
            }
        }

        private class UploadPartsCollector
        {
            public List<byte[]> uploadBuffer;

            internal void AddParts(byte[] buff)
            {
                // Buffers of 36 bytes or fewer are ignored silently. On a CRC failure, the error
                // is logged and shown, and break leaves the single-pass loop with nothing added.
                // Only buffers that pass the CRC check are split and appended.
                do
                {
                    if (buff.Length <= 36)
                    {
                        return;
                    }
                    if (!Utilities.CheckCRC(buff))
                    {
                        Utilities.WriteTransferLog("Upload failed with CRC error.");
                        MessageBox.Show("A CRC error was found. The file may be corrupt.", "CRC Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                    }

                    this.uploadBuffer.AddRange(Utilities.GetSeparateUploadParts(buff));
                    return;
                }
                while (false);
            }
        }

        #endregion

        #region "Device note files"

        private class ProjectNameMatch
        {
            public Serialise.BaseFileType item;

            /// <summary>
            /// Exact, case-sensitive comparison of project names.
            /// </summary>
            internal bool IsSameProject(FrmSelectProjectName.ProjectAndDeviceNames infoItem)
            {
                return infoItem.ProjectName == item.ProjectName;
            }
        }
        #endregion
    }
}
