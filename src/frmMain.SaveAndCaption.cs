/*
 * Copies editor state back into the selected tab's file object, builds the window caption and tab
 * titles, works out the receive addresses a device listens to, and starts the background push of
 * device configurations. SaveCurrentTabFile picks the editor control by the file's FileType
 * string; for the SYSTEM tab it reads the vehicle diagram and writes lightbar placement into the
 * other tabs' file objects. SetCaption reads the selected tab's file, the project path held in
 * tcLightbar.Tag and the ProjectChanged and IsReadOnlyMode flags. BeginUploadDataWork checks the
 * pages, then hands them to a BackgroundWorker with its three handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using FluentFTP;
using Microsoft.VisualBasic;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using static RenveLix.Serialise;
using static RenveLix.Utilities;

namespace RenveLix
{
    public partial class frmMain
    {
        private void SaveCurrentTabFile()
        {
            if (tcLightbar.SelectedPage == null)
                return;

            // Multi-threading issues when RemoveTab is called during page removal and _bPagesClearing is not yet set.
            if (_bPagesClearing || _bOpeningProject || _bLoading || tcLightbar.SelectedPage.Tag == null)
                return;

            RadPageViewPage thisPage = tcLightbar.SelectedPage;
            var thisFile = thisPage.Tag as BaseFileType;

            // Each branch has the matching editor control write its current values into the tab's
            // file object; "v2touch" and "v2matrix" share one editor.
            if (thisFile.FileType == "v2pursuit")
            {
                ucPursuit.writeValues(thisFile as PursuitFileType);
                thisPage.Tag = thisFile;
            }
            else if (thisFile.FileType == "v2vantage")
            {
                ucVantage.writeValues(thisFile as vantageFileType);
                thisPage.Tag = thisFile;
            }
            else if (thisFile.FileType == "v2s21")
            {
                ucS21.writeValues(thisFile as S21FileType);
                thisPage.Tag = thisFile;
            }
            else if (thisFile.FileType == "v2jbox")
            {
                ucJBox.writeValues(thisFile as jboxFileType);
                thisPage.Tag = thisFile;
            }
            else if ((thisFile.FileType == "v2touch") || (thisFile.FileType == "v2matrix"))
            {
                ucTouchMatrix.writeValues(thisFile as touchFileType);
                thisPage.Tag = thisFile;
            }
            else if (thisFile.FileType == "v2keypad")
            {
                ucKeypad.writeValues(thisFile as KeypadFileType);
                thisPage.Tag = thisFile;
            }
            else if (thisFile.FileType == "v2siren")
            {
                ucSiren.writeValues(thisFile as SirenFileType);
                thisPage.Tag = thisFile;
            }
            else if (thisFile.FileType == "v2switch")
            {
                ucSwitchNode.writeValues(thisFile as SwitchNodeFileType);
                thisPage.Tag = thisFile;
            }
            else if (thisFile.FileType == "v2jbox2")
            {
                ucJBox2.writeValues(thisFile as JBox2FileType);
                thisPage.Tag = thisFile;
            }
            else if (thisFile.FileType == "SYSTEM")
            {
                // Before the system container is initialised its diagram cannot be read, so
                // nothing is saved.
                if (containerSystem.initialised)
                {
                    SystemFileType sf = (SystemFileType)thisFile;
                    sf.VehicleOpacity = containerSystem.GetOpacity();
                    sf.splitterDistance = containerSystem.GetSplitterDistance();

                    // Save custom diagram objects back to file in two parts (Rectangle + Ellipse).
                    List<SystemFileType.CustomDiagramObject> diagramObj = new List<SystemFileType.CustomDiagramObject>();
                    int iLightbarIndex = 0;
                    // Shape 0 is skipped. A shape whose Tag is a Size is a lightbar, and the n-th
                    // such shape is written to tcLightbar.Pages[n]; page 0 holds the
                    // SystemFileType. The lightbar shapes must therefore be in the same order as
                    // the tabs. Any other shape must carry a CustomDiagramObject in its Tag, or
                    // the cast below throws.
                    for (int i = 1; i <= containerSystem.rdVehicle.Shapes.Count - 1; i++)
                    {
                        var diagramShape = (RadDiagramShape)containerSystem.rdVehicle.Shapes[i];
                        if (diagramShape.Tag is Size)        // Lightbars.
                        {
                            iLightbarIndex += 1;
                            ((BaseFileType)tcLightbar.Pages[iLightbarIndex].Tag).VehicleImageRotation = diagramShape.RotationAngle;
                            ((BaseFileType)tcLightbar.Pages[iLightbarIndex].Tag).VehicleImagePosn = (Point)diagramShape.Bounds.Location;
                            ((BaseFileType)tcLightbar.Pages[iLightbarIndex].Tag).VehicleImageSize = new Size((int)diagramShape.Bounds.Width, (int)diagramShape.Bounds.Height);
                        }
                        else
                        {
                            // Custom shape.
                            var customShape = new SystemFileType.CustomDiagramObject
                            {
                                VehicleImageRotation = diagramShape.RotationAngle,
                                VehicleImagePosn = (Point)diagramShape.Bounds.Location,
                                VehicleImageSize = new Size((int)diagramShape.Bounds.Width, (int)diagramShape.Bounds.Height),
                                Colour = ((SystemFileType.CustomDiagramObject)diagramShape.Tag).Colour,
                                Label = diagramShape.Text
                            };
                            // Only custom shapes are collected here; lightbar placement goes into
                            // each lightbar's own file object instead.
                            diagramObj.Add(customShape);
                        }
                    }
                    ((SystemFileType)tcLightbar.Pages[0].Tag).CustomLEDs = diagramObj;

                    //' Save (optional) PDF Documents.
                    sf.PDFDocuments = containerSystem.GetPDFdocuments();

                    thisPage.Tag = sf;
                }
            }
        }


        /// <summary>
        /// Builds one tag per set UserAuth flag behind a " – " prefix. For example, with UA_ENG and
        /// UA_LOG set the result is " – Eng Log ", with a trailing space.
        /// </summary>
        private string getAuthString()
        {
            string authStr = " – ";
            if ((UserAuth & UA_RAU) != 0)
                authStr += "AU ";
            if ((UserAuth & UA_REU) != 0)
                authStr += "EU ";
            if ((UserAuth & UA_TRP) != 0)
                authStr += "$ ";
            if ((UserAuth & UA_ENG) != 0)
                authStr += "Eng ";
            if ((UserAuth & UA_LIB) != 0)
                authStr += "Lib ";
            if ((UserAuth & UA_SAL) != 0)
                authStr += "Sal ";
            if ((UserAuth & UA_MFG) != 0)
                authStr += "Mfg ";
            if ((UserAuth & UA_LOG) != 0)
                authStr += "Log ";
            if ((UserAuth & UA_ADV) != 0)
                authStr += "Adv ";
            // Only the three-character prefix is left when no flag is set, so an empty string is
            // returned and the caption shows no separator.
            if (authStr.Length <= 3)
                authStr = "";
            return authStr;
        }


        internal void SetCaption(bool bSetChanged = false, RadPageViewPage tab = null)
        {
            var version = FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion;
            var versionNoPatch = version.Split('.');       
            versionNoPatch[0] = versionNoPatch[0] + "." + versionNoPatch[1] + "." + versionNoPatch[2] + (versionNoPatch[3] == "0"?"":("." + versionNoPatch[3]));

            var myCaption = new StringBuilder("Pelmetro DNA Toolbox ");
            myCaption.Append(versionNoPatch[0]);
            myCaption.Append(getAuthString());
            if (useLegacyDataServer)
                myCaption.Append("(AltSvr)");
            if (ShortPw != 0)
            {
                myCaption.Append(" (Password Protected Project")
                    .Append(IsReadOnlyMode ? ", Read Only" : "").Append(')');
            }

            // With no file on the selected tab, or while loading, the caption stops after the
            // version, authorisation and project-mode parts.
            if (tcLightbar.SelectedPage?.Tag == null || _bLoading)
            {
                Text = myCaption.ToString();
                return;
            }

            if (tab == null)
                tab = tcLightbar.SelectedPage;

            // The tab title is the HCID as three uppercase hex digits plus the file name; for
            // example, HCID 0x1A with "Roof" gives "01A Roof". An HCID of 0 gives just the name.
            string fileName = Path.GetFileNameWithoutExtension(((BaseFileType)tab.Tag).uri);
            ushort hcid = GetCurrentHCID(tab);
            tab.Text = (hcid == 0 ? "" : hcid.ToString("X3") + " ") + fileName;

            // In case the user simply changed the tab's name.
            ucPursuit.tbLightbar.Text = fileName;
            ucVantage.tbLightbar.Text = fileName;
            ucS21.tbLightbar.Text = fileName;

            // A read-only project is never flagged as changed, even when bSetChanged is passed.
            if (bSetChanged && !IsReadOnlyMode)
            {
                ProjectChanged = true;
            }

            // Convert.ToString gives an empty string when no project path is set, and that shows
            // as "New Project".
            string longFileName = Convert.ToString(tcLightbar.Tag);
            if (longFileName.Contains(TempExtension))
            {
                // It's a temp file, so we just want the original name.
                myCaption.Append(" – ").Append(Path.GetFileNameWithoutExtension(longFileName));
            }
            else
            {
                // A saved project's path is passed to ShortenFilePath with a limit of 70.
                myCaption.Append(" – ").Append(string.IsNullOrEmpty(longFileName) ? "New Project" : ShortenFilePath((string)tcLightbar.Tag, 70));
            }

            if (ProjectChanged)
                myCaption.Append(" *");
            Text = myCaption.ToString();

            // Unsaved changes add an ellipsis to the Close item and a trailing " *" to the
            // caption.
            CloseProjectToolStripMenuItem.Text = ProjectChanged ? "&Close..." : "&Close";
            // With no project path the save button turns into Save As, with its own icon and text.
            tsbSave.Image = string.IsNullOrEmpty(tcLightbar.Tag?.ToString()) ? RenveLix.Properties.Resources.bt_save_as : RenveLix.Properties.Resources.bt_save;
            tsbSave.Text = string.IsNullOrEmpty(tcLightbar.Tag?.ToString()) ? "Save As" : "Save";
            // In read-only mode all three save commands are disabled.
            SaveProjectToolStripMenuItem.Enabled = SaveProjectAsToolStripMenuItem.Enabled = tsbSave.Enabled = !IsReadOnlyMode;
        }


        /// <summary>
        /// Addresses are packed integers: bits 12 to 23 hold an HCID and the low 4 bits hold the
        /// value kept. Other pages add all their data entries. For the examined page itself, only a
        /// master with a slave adds its own HCID with a low value of 0. The list is not
        /// de-duplicated.
        /// </summary>
        private List<byte> GetSimpleRemoteList(List<remoteDataType> genericRemoteData, ref RadPageViewPage examinedDevice, ushort thisHCID, bool isMaster)
        {
            List<byte> RxAddr = new List<byte>();
            List<uint> ExtAddr = new List<uint>();

            foreach (remoteDataType entry in genericRemoteData)
            {
                if (!entry.page.Equals(examinedDevice))
                    ExtAddr.AddRange(entry.dataList);
                else if (isMaster && DeviceHasSlave(examinedDevice))
                    ExtAddr.Add((uint)GetCurrentHCID(examinedDevice) << 12 | 0);
            }

            foreach (uint addr in ExtAddr)
            {
                // A master keeps addresses for its own HCID and a slave for HCID + 1. For example,
                // with thisHCID 0x010 as master, address 0x010003 yields byte 3.
                if (((addr >> 12) & 0xFFF) == thisHCID + (isMaster ? 0 : 1))
                    RxAddr.Add((byte)(addr & 0x0F));
            }

            // Runs on every call with the current file's function string, whatever the list holds.
            Utilities.updateRxAddrList(currentFile.functionString, thisHCID);

            return RxAddr;
        }


        /// <summary>
        /// Only Pursuit and Vantage files can report a slave; any other type or a null page gives
        /// false.
        /// </summary>
        private bool DeviceHasSlave(RadPageViewPage examinedDevice) 
        {
            if (examinedDevice == null)
                return false;

            string thisFileType = currentType(examinedDevice);
            return (thisFileType == "v2pursuit") && ((PursuitFileType)examinedDevice.Tag).hasSlave()
                || (thisFileType == "v2vantage") && ((vantageFileType)examinedDevice.Tag).hasSlave();
        }

        private void BeginUploadDataWork(List<RadPageViewPage> pages, bool isUpload, bool autoUpload, bool allTabs)
        {
            // Any earlier worker is disposed before a new one is created.
            bwProgress?.Dispose();

            // A Vantage without patterns is not allowed to be pushed.
            if (pages.Any(ed => currentType(ed) == "v2vantage" && ((vantageFileType)ed.Tag).patternIndex == 0))
            {
                // This check returns before the push buttons are disabled or the progress bar is
                // shown, so nothing is started.
                MessageBox.Show(this, "Pushing a Vantage configuration with no patterns is not allowed.", "Vantage Patterns Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Initialise progress bar.
            tsbPush.Enabled = tsbPushAll.Enabled = false;
            // The progress total is the tab count plus the pushed page count plus one.
            frmProgressBar.initialise("Initialising...", (tcLightbar.Pages.Count + pages.Count + 1));      // First object is System tab. Second is joblist to DMX.
            frmProgressBar.Show();

            bwProgress = new BackgroundWorker();
            bwProgress.DoWork += BwProgress_DoWork;
            bwProgress.ProgressChanged += BwProgress_ProgressChanged;
            bwProgress.RunWorkerCompleted += BwProgress_RunWorkerCompleted;
            bwProgress.WorkerReportsProgress = true;
            bwProgress.WorkerSupportsCancellation = true;
            // BwProgress_DoWork must read the argument array in this order: pages, isUpload,
            // global defines, autoUpload, allTabs.
            bwProgress.RunWorkerAsync(new object[] { pages, isUpload, GetGlobalDefines(true, patterns.Addresses), autoUpload, allTabs });  // PushAllTabs is:false. EditAllTabs is: true
        }
    }
}
