/*
 * Gathers the lightbar design editor's settings into a file object, keeps its thumbnails, bill of
 * materials and price current, and drives exports, printing and changes of lightbar length.
 * writeValues is the hub: it copies every editor control into a Serialise.PursuitFileType,
 * refreshes the thumbnails, and runs before each drawing is produced, so exports match what is on
 * screen. Rendering for export or print follows one order: ClearHighlightList(false), set bHover
 * true, call repaintLightbar, then set bHover false and call highlightItems to put the on-screen
 * highlights back. currentBOM is replaced by RefreshBOM each time it runs, and bLoading suppresses
 * caption updates and tab reactions while a file loads. Menu and colour choices are rebuilt from
 * the UserAuth bit mask in setNewAuthLevel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class ucPursuit : UserControl
    {
        /// <summary>
        /// Single-bit highlight regions plus named unions of them. The unions use + on disjoint
        /// bits, which gives the same value as a bitwise OR: HighlightLensFront is 0x01+0x04+0x08 =
        /// 0x0D, HighlightLensRear is 0x70, and HighlightAll is 0x7F. Solar, Matrix, Gsync and
        /// Locator sit outside HighlightAll.
        /// </summary>
        [Flags] public enum PursuitHighlightZones
        {
            HighlightNone = 0x00,
            HighlightLens = 0x01,
            HighlightHead = 0x02,
            HighlightLeft = 0x04,
            HighlightRight = 0x08,
            /// <summary>
            /// 0x01 + 0x04 + 0x08 = 0x0D.
            /// </summary>
            HighlightLensFront = HighlightLens + HighlightLeft + HighlightRight,
            HighlightRear1 = 0x10,
            HighlightRear2 = 0x20,
            HighlightRearEnds = 0x40,
            HighlightLensRear = HighlightRear1 + HighlightRear2 + HighlightRearEnds,
            /// <summary>
            /// 0x0D + 0x02 + 0x70 = 0x7F, so none of the bits from 0x80 upwards is included.
            /// </summary>
            HighlightAll = HighlightLensFront + HighlightHead + HighlightLensRear,
            HighlightSolar = 0x80,
            HighlightMatrix = 0x100,
            HighlightGsync = 0x200,
            HighlightLocator = 0x400,
            /// <summary>
            /// 0x20 + 0x40 = 0x60.
            /// </summary>
            HighlightRearUpper = HighlightRear2 + HighlightRearEnds,
            HighlightRearSolar = HighlightRear1 + HighlightSolar,
            HighlightFrontSolar = HighlightLeft + HighlightRight + HighlightSolar,
            /// <summary>
            /// 0x04 + 0x08 + 0x100 = 0x10C.
            /// </summary>
            HighlightFrontMatrix = HighlightLeft + HighlightRight + HighlightMatrix,
            HighlightRearMatrix = HighlightRear1 + HighlightMatrix,
            HighlightFrontGsync = HighlightLeft + HighlightRight + HighlightGsync
        }

        #region Colour Lists
        /// <summary>
        /// White is -1, so every bit is set in it, and a bit test for Black (1) also matches White.
        /// Auto is 0 and matches no bit test.
        /// </summary>
        [Flags] public enum PursuitTextColours : int
        {
            Auto = 0,
            Black = 1,
            White = -1
        }
        #endregion

        /// <summary>
        /// Copies the editor's current state into the given file object. It does nothing if the
        /// file, the lightbar image or the parent form is missing. Each Convert.To* call throws
        /// OverflowException when a control holds a value outside the target type's range, and a
        /// decimal is rounded to the nearest whole number before conversion.
        /// </summary>
        internal void writeValues(Serialise.PursuitFileType PursuitFileToWriteTo)
        {
            if (PursuitFileToWriteTo == null || pbLightbar.Image == null || parentForm == null) return;
            PursuitFileToWriteTo.patternTableFontSize = parentForm.ucPatternTable.GetFontSize();
            PursuitFileToWriteTo.lensLength = cmbLightbars.SelectedItem.ToString();
            PursuitFileToWriteTo.saveTime = DateTime.Now;
            PursuitFileToWriteTo.sNotes = tbNotes.Text;
            PursuitFileToWriteTo.sRevision = tbRev.Text;
            PursuitFileToWriteTo.sDesc = tbDesc.Text;
            PursuitFileToWriteTo.sMountingKit = tbMountingKit.Text;
            PursuitFileToWriteTo.dLabour = nudLabour.Value;
            PursuitFileToWriteTo.sBranding = cbBranding.Text;
            PursuitFileToWriteTo.dRevision = tbRevisionD.Text;
            PursuitFileToWriteTo.BOMadjust = tbBOMadjust.Text;
            PursuitFileToWriteTo.dEngineering = tbPengineeringD.Text;
            PursuitFileToWriteTo.sEngineering = tbPengineering.Text;
            PursuitFileToWriteTo.bEngineering = cbPengineering.Checked;
            PursuitFileToWriteTo.dProduction = tbPproductionD.Text;
            PursuitFileToWriteTo.sProduction = tbPproduction.Text;
            PursuitFileToWriteTo.bProduction = cbPproduction.Checked;
            PursuitFileToWriteTo.dSales = tbPsalesD.Text;
            PursuitFileToWriteTo.sSales = tbPsales.Text;
            PursuitFileToWriteTo.bSales = cbPsales.Checked;
            PursuitFileToWriteTo.dRelease = tbPreleasedD.Text;
            PursuitFileToWriteTo.sRelease = tbPreleased.Text;
            PursuitFileToWriteTo.bRelease = cbPreleased.Checked;
            // Any upper head whose colour is off, and any lower head whose colour is 0, gets a
            // fresh two-element zeroed channel array, so unused heads carry no channel numbers.
            for (int b = 0; b < PursuitFileToWriteTo.lensConfiguration.Length; b++)
            {
                for (int c = 0; c < PursuitFileToWriteTo.lensConfiguration[b].heads.Count; c++)
                {
                    if (PursuitFileToWriteTo.lensConfiguration[b].heads[c].colour == pursuitUpperHeadColours.off)
                    {
                        PursuitFileToWriteTo.lensConfiguration[b].heads[c].channelUpper = new short[2];
                    }
                    if (PursuitFileToWriteTo.lensConfiguration[b].heads[c].LowerColour == 0)
                    {
                        PursuitFileToWriteTo.lensConfiguration[b].heads[c].channelLower = new short[2];
                    }
                }
            }
            PursuitFileToWriteTo.lensConfiguration = PursuitFileToWriteTo.lensConfiguration;
            // Clears the pattern table's selection before the thumbnails are redrawn.
            parentForm.ucPatternTable.rlvPatternData.SelectedIndex = -1;

            RefreshThumbnails(PursuitFileToWriteTo);

            PursuitFileToWriteTo.thresholdDay = Convert.ToUInt16(nudThresDay.Value);
            PursuitFileToWriteTo.thresholdNight = Convert.ToUInt16(nudThresNight.Value);
            // The control holds seconds and the file stores milliseconds: 2.5 becomes 2500. Values
            // above 65.535 seconds overflow a UInt16.
            PursuitFileToWriteTo.thresholdDelay = Convert.ToUInt16(nudThresDelay.Value * 1000);
            PursuitFileToWriteTo.LightSensor = cbAutoDimEnabled.Checked;
            PursuitFileToWriteTo.throttlingPWM[0] = Convert.ToUInt16(nudTTP0.Value);
            PursuitFileToWriteTo.throttlingTemp[0] = Convert.ToUInt16(nudTTT0.Value);
            PursuitFileToWriteTo.throttlingPWM[1] = Convert.ToUInt16(nudTTP1.Value);
            PursuitFileToWriteTo.throttlingTemp[1] = Convert.ToUInt16(nudTTT1.Value);
            PursuitFileToWriteTo.throttlingPWM[2] = Convert.ToUInt16(nudTTP2.Value);
            PursuitFileToWriteTo.throttlingTemp[2] = Convert.ToUInt16(nudTTT2.Value);
            PursuitFileToWriteTo.PTfail = Convert.ToUInt16(nudPTFail.Value);
            PursuitFileToWriteTo.Hysteresis = Convert.ToByte(nudHysterisis.Value);
            PursuitFileToWriteTo.TDelay = Convert.ToByte(nudTDelay.Value);
            PursuitFileToWriteTo.LossAddr = Convert.ToUInt16(nudLossAddr.Value);
            PursuitFileToWriteTo.LossTimeout = Convert.ToUInt16(nudLossTimeout.Value);
            PursuitFileToWriteTo.PhotoO = Convert.ToInt32(nudPhotoO.Value);
            PursuitFileToWriteTo.PhotoM = Convert.ToInt32(nudPhotoM.Value);
            PursuitFileToWriteTo.PhotoS = Convert.ToInt32(nudPhotoS.Value);
            PursuitFileToWriteTo.functionString = parentForm.currentFile.functionString;
        }

        /// <summary>
        /// Renders a full-size system image, then fits it inside a 200x100 transparent thumbnail
        /// with the aspect ratio kept and the image centred on the shorter side. The bitmap passed
        /// to the parent tab is the new thumbnail, and the old one is freed only after the swap.
        /// </summary>
        private void RefreshThumbnails(Serialise.PursuitFileType PursuitFileToWriteTo)
        {
            // bHover is saved before rendering and restored afterwards, so the closing
            // SimpleRepaintLightbar draws with the hover state the method found on entry.
            bool bWasHover = bHover;
            PursuitFileToWriteTo.systemThumbnailBitmap = repaintLightbar(true, false, true, true);

            Bitmap thisThumb = new Bitmap(200, 100, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics gfx = Graphics.FromImage(thisThumb);
            // Fit to width first: an 800x200 image gives 200x50, placed at y = 25.
            Size drawSize = new Size(200, Convert.ToInt32((200d / pbLightbar.Image.Width) * pbLightbar.Image.Height));
            Point drawPos = new Point(0, Convert.ToInt32((100 - drawSize.Height) / 2d));
            // If fitting to width is too tall, fit to height instead: a 300x300 image would be 200
            // high, so it becomes 100x100 at x = 50.
            if (drawSize.Height > 100)
            {
                drawSize.Height = 100;
                drawSize.Width = Convert.ToInt32((100 / (double)pbLightbar.Image.Height) * pbLightbar.Image.Width);
                drawPos = new Point(Convert.ToInt32((200 - drawSize.Width) / 2d), 0);
            }
            using (var thumbImage = Utilities.createNewThumbImage(PursuitFileToWriteTo.systemThumbnailBitmap, drawSize))
                gfx.DrawImage(thumbImage, drawPos.X, drawPos.Y);
            gfx.Dispose();
            var oldThumbnail = PursuitFileToWriteTo.thumbnailBitmap;
            PursuitFileToWriteTo.thumbnailBitmap = thisThumb;
            parentForm.UpdateSelectedTabImage(PursuitFileToWriteTo.thumbnailBitmap);
            oldThumbnail?.Dispose();
            bHover = bWasHover;
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// Rebuilds the selectable colour lists from scratch on each call, so repeated calls never
        /// duplicate entries. It then widens the lists and shows or enables tabs and fields
        /// according to the bits set in frmMain.UserAuth.
        /// </summary>
        internal void setNewAuthLevel()
        {
            upperColours = new List<pursuitUpperHeadColours> {
                pursuitUpperHeadColours.red,
                pursuitUpperHeadColours.blue,
                pursuitUpperHeadColours.amber,
                pursuitUpperHeadColours.white,
                pursuitUpperHeadColours.green,
                pursuitUpperHeadColours.redblue,
                pursuitUpperHeadColours.amberred,
                pursuitUpperHeadColours.amberblue,
                pursuitUpperHeadColours.amberwhite
            };
            lowerColours = new List<pursuitLowerHeadColours>
            {
                pursuitLowerHeadColours.White,
                pursuitLowerHeadColours.Amber
            };
            shellColours = new List<pursuitShellColours>
            {
                pursuitShellColours.clear,
                pursuitShellColours.red,
                pursuitShellColours.blue,
                pursuitShellColours.amber
            };
            // The sales bit adds red, blue and green lower heads to the two base lower-head
            // colours.
            if ((frmMain.UserAuth & frmMain.UA_SAL) != 0)
            {
                lowerColours.Add(pursuitLowerHeadColours.Red);
                lowerColours.Add(pursuitLowerHeadColours.Blue);
                lowerColours.Add(pursuitLowerHeadColours.Green);
            }
            // The engineering bit adds two shell colours here and, further down, enables the BOM
            // adjustment, manufacturing, labour, mounting-kit and revision fields.
            if ((frmMain.UserAuth & frmMain.UA_ENG) != 0)
            {
                shellColours.Add(pursuitShellColours.smoke);
                shellColours.Add(pursuitShellColours.darkblue);
            }

            flpAdvSettings.Visible = (frmMain.UserAuth & frmMain.UA_ADV) != 0;
            // Tabs are collapsed rather than merely hidden when the matching bit is absent.
            rpvpPursuitTabManufacturing.Item.Visibility = (frmMain.UserAuth & frmMain.UA_MFG) != 0 ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;
            rpvBOM.Item.Visibility = (frmMain.UserAuth & frmMain.UA_TRP) != 0 ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;
            rpvpPursuitTabLogic.Item.Visibility = (frmMain.UserAuth & frmMain.UA_LOG) != 0 ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;
            tbBOMadjust.Enabled = flpManufacturing.Enabled = nudLabour.Enabled = tbMountingKit.Enabled = tbRevisionD.Enabled = tbRev.Enabled = (frmMain.UserAuth & frmMain.UA_ENG) != 0;
        }

        #region Input Validation
        /// <summary>
        /// Walks the control tree recursively, giving each NumericUpDown shared validation and the
        /// change handler. Controls are matched by exact type, so a control derived from
        /// NumericUpDown is recursed into instead of wired. Each call adds another copy of the
        /// handlers.
        /// </summary>
        private void AddNumericHandlers(Control parent)
        {
                foreach (Control x in parent.Controls)
                {
                    if (x.GetType() == typeof(NumericUpDown))
                    {
                        ((NumericUpDown)x).Validating += new System.ComponentModel.CancelEventHandler(Utilities.ValidatingNUD);
                        ((NumericUpDown)x).ValueChanged += new System.EventHandler(somethingChanged);
                    }
                    else
                    {
                        AddNumericHandlers(x);
                    }
                }
        }
        #endregion

        private void SetCaption()
        {
            // Changes made during loading do not update the parent form's caption.
            if (!bLoading) parentForm?.SetCaption(true);
        }

        /// <summary>
        /// Shared change handler: any edited value stops the lightbar animation and updates the
        /// caption.
        /// </summary>
        private void somethingChanged(object sender, System.EventArgs e)
        {
            animationOff();
            SetCaption();
        }

        /// <summary>
        /// Normalises a date string to yyyy-MM-dd. Null, empty or unparseable input, and dates
        /// whose year is not above the cutoff below, all give an empty string.
        /// </summary>
        private string InsertDateValue(string dateValue)
        {
            if (string.IsNullOrEmpty(dateValue))
            {
                return "";
            }
            else if (DateTime.TryParse(dateValue, out DateTime sanitizedDate))
            {
                if ((sanitizedDate.Year > 2010))
                {
                    return sanitizedDate.ToString("yyyy-MM-dd");
                }
            }
            return "";
        }

        #region Tab Behaviour
        /// <summary>
        /// Reacts to a tab switch, but not during loading or when no file is open. The logic tab
        /// hands the shared logic editor this control's logic page plus the controller ID,
        /// addresses, function titles, pin-config errors and variable base. Every other tab
        /// repaints the lightbar; the design tab then focuses the pattern list, and the
        /// manufacturing tab rebuilds the BOM.
        /// </summary>
        private void RpvPursuitTabs_SelectedPageChanged(object sender, EventArgs e)
        {
            if (bLoading || parentForm == null || parentForm.currentFile == null) return;
            animationOff();
            bool isLogic = (rpvPursuitTabs.SelectedPage?.Equals(rpvpPursuitTabLogic) ?? false);
            bool isManufacturing = (rpvPursuitTabs.SelectedPage?.Equals(rpvpPursuitTabManufacturing) ?? false);
            bool isDesign = (rpvPursuitTabs.SelectedPage?.Equals(rpvpPursuitTabDesign) ?? false);
            // The design flag is passed for both of the first two buttons, the logic flag for the
            // third, and the fourth is always true.
            parentForm.adjustContextButtonVisibility(isDesign, isDesign, isLogic, true);
                if (isLogic)
                {
                    var pForm = parentForm;
                    ushort hcid = currentPursuit.HCID;
                    List<AutocompleteAddress> autoAddr = parentForm.patterns.Addresses;
                    List<PatternData> pData = Utilities.getFunctionTitles(currentPursuit.sessionPatternData);
                    // PinConfigRef may be absent, in which case null is passed as the error list.
                    var logicErrors = parentForm.ucPinConfig.PinConfigRef?.ToList();
                    int varbase = parentForm.patterns.getVarbase(currentPursuit.HCID);
                    pForm?.SharedLogicEditor.InitialiseLogic(ref rpvpPursuitTabLogic, hcid, autoAddr, pData, logicErrors, parentForm.logicErrorNumber, varbase, NeedsSecondController);
                }
                else
                {
                    SimpleRepaintLightbar();
                    if (isDesign)
                    {
                        parentForm.ucPatternTable.rlvPatternData.Focus();
                    }
                    else if (isManufacturing)
                    {
                        RefreshBOM();
                    }
                }
        }
        #endregion

        #region BoM
        /// <summary>
        /// Explicit interface member: outside callers ask for a cost refresh through the interface,
        /// and it maps to RefreshBOM.
        /// </summary>
        void ICostControl.RefreshCosts() => RefreshBOM();

        /// <summary>
        /// Each call disposes the previous generator and builds a new one. Only users with the
        /// manufacturing bit get the grid filled from the current lens configuration.
        /// </summary>
        private void RefreshBOM()
        {
            currentBOM?.Dispose(); currentBOM = new BOMgenerator(this);
            if ((frmMain.UserAuth & frmMain.UA_MFG) != 0) currentBOM.RefreshPursuitBOM(ref currentPursuit.lensConfiguration, ref dgvBOM);
        }

        /// <summary>
        /// After a Yes, writes the default advanced settings back into the controls, which raises
        /// each control's change handler. If a default lies outside a control's Minimum or Maximum,
        /// the assignment throws, the error is shown, and the fields after it keep their old
        /// values.
        /// </summary>
        private void BtPursuitReset_Click(object sender, System.EventArgs e)
        {
            // Put back to reset values
            if (MessageBox.Show("Are you sure you want to reset all of the advanced values to their default values?", "Reset to Defaults?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    nudThresDay.Value = defaultPursuitSettings.thresholdDay;
                    nudThresNight.Value = defaultPursuitSettings.thresholdNight;
                    // Defaults store milliseconds and the control shows seconds: 2500 becomes 2.5.
                    nudThresDelay.Value = Convert.ToDecimal(defaultPursuitSettings.thresholdDelay / (double)1000);
                    cbAutoDimEnabled.Checked = false;
                    nudTTP0.Value = defaultPursuitSettings.throttlingPWM[0];
                    nudTTT0.Value = defaultPursuitSettings.throttlingTemp[0];
                    nudTTP1.Value = defaultPursuitSettings.throttlingPWM[1];
                    nudTTT1.Value = defaultPursuitSettings.throttlingTemp[1];
                    nudTTP2.Value = defaultPursuitSettings.throttlingPWM[2];
                    nudTTT2.Value = defaultPursuitSettings.throttlingTemp[2];
                    nudPTFail.Value = defaultPursuitSettings.PTfail;
                    nudHysterisis.Value = defaultPursuitSettings.Hysteresis;
                    nudTDelay.Value = defaultPursuitSettings.TDelay;
                    nudLossTimeout.Value = defaultPursuitSettings.LossTimeout;
                    nudLossAddr.Value = defaultPursuitSettings.LossAddr;
                    nudPhotoO.Value = defaultPursuitSettings.PhotoO;
                    nudPhotoM.Value = defaultPursuitSettings.PhotoM;
                    nudPhotoS.Value = defaultPursuitSettings.PhotoS;
                }
                catch (Exception moreEx)
                {
                    MessageBox.Show(string.Format("An error occurred loading the default values.\r\n\r\n{0}", moreEx), "Error Loading Defaults", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void TbBOMadjust_TextChanged(object sender, EventArgs e)
        {
            // Skips the refresh while no generator exists yet (the null case yields true) or while
            // one is still refreshing, which stops the refresh from re-entering itself.
            if (currentBOM?.RefreshingBOM ?? true) return;
            RefreshBOM();
            SetCaption();
        }

        /// <summary>
        /// Mounting kit and labour both affect cost, so they rebuild the BOM and also run the
        /// general change handler.
        /// </summary>
        private void TbMountingKit_TextChanged(object sender, EventArgs e)
        {
            TbBOMadjust_TextChanged(sender, e);
            somethingChanged(sender, e);
        }

        private void NudLabour_ValueChanged(object sender, EventArgs e)
        {
            TbBOMadjust_TextChanged(sender, e);
            somethingChanged(sender, e);
        }

        /// <summary>
        /// Periodic refresh. It updates the price text whenever that box is visible. When the
        /// window is not minimised and the manufacturing tab's drawing is showing, it copies the
        /// editor into currentPursuit and regenerates the export drawing from a fresh render.
        /// </summary>
        private void TmrRedrawPeriodical_Tick(object sender, EventArgs e)
        {
            if (currentBOM != null && rtbPrice.Visible)
            {
                RefreshBOM();
                rtbPrice.Rtf = currentBOM.GetFormattedPrice();
            }
            if (parentForm?.WindowState != FormWindowState.Minimized && pbPursuitDrawing.Visible && rpvpPursuitTabManufacturing == rpvPursuitTabs.SelectedPage && currentBOM != null && currentPursuit != null)
            {
                ClearHighlightList(false);
                bHover = true;
                writeValues(currentPursuit);
                using Bitmap bmp = repaintLightbar(true, false, false, false);
                var newImage = currentBOM.GenerateExportBMP(currentPursuit, bmp);
                var oldImage = pbPursuitDrawing.Image;
                pbPursuitDrawing.Image = newImage;
                // The old picture is freed only when the generator returned a different bitmap, so
                // the image still on display is never disposed.
                if (oldImage != null && !ReferenceEquals(oldImage, newImage)) oldImage.Dispose();
                bHover = false;
                highlightItems();
            }
        }
        #endregion

        private void SpLightbarDesignPanel_Layout(object sender, LayoutEventArgs e)
        {
            // If we're animating, we'll redraw it later.
            if (LocalAnimations?.IsAnimating ?? false) return;
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is cancelled; the export
        /// buttons test for that empty string.
        /// </summary>
        private string GetFileNameFromPrompt(string Filter, string FileName, string Title)
        {
            // Shows the SaveAs prompt for a given output type...
            using var SaveFileDiag = new SaveFileDialog();
            SaveFileDiag.CustomPlaces.Add(Utilities.DEFAULTSAVEFOLDER);
            if (RenveLix.Properties.Settings.Default.UseDefaultSaveLocation) SaveFileDiag.InitialDirectory = Utilities.DEFAULTSAVEFOLDER;
            SaveFileDiag.Filter = Filter;
            SaveFileDiag.FileName = FileName;
            SaveFileDiag.Title = Title;
            SaveFileDiag.OverwritePrompt = true;
            //Show the save file dialog and if an OK response, return the chosen file name
            if (SaveFileDiag.ShowDialog() == DialogResult.OK) return SaveFileDiag.FileName;
            return "";
        }

        #region Exports
        /// <summary>
        /// Writes the current BOM as tab-delimited text to the chosen path and beeps on success.
        /// Errors are reported in a message box.
        /// </summary>
        private void BtExportBoM_Click(object sender, EventArgs e)
        {
            string sOutputPath = GetFileNameFromPrompt("Tab-Delimited Text File|*.txt", tbLightbar.Text + ".txt", "Save BoM As...");
            if (sOutputPath != "")
            {
                try
                {
                    currentBOM.WriteTabDelimitedFile(sOutputPath);
                    System.Media.SystemSounds.Beep.Play();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("An error occurred while attempting to save to \"{0}\":\r\n{1}", sOutputPath, ex), "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Renders the drawing without highlights, refreshes currentPursuit from the editor, and
        /// lets the BOM generator both show the result and write it as a PNG to the chosen path.
        /// </summary>
        private void BtExportDrawing_Click(object sender, EventArgs e)
        {
            string sOutputPath = GetFileNameFromPrompt("Portable Network Graphics|*.png", "AI-" + tbLightbar.Text + ".png", "Save Drawing As...");
            if (sOutputPath != "")
            {
                try
                {
                    ClearHighlightList(false);
                    bHover = true;
                    using (Bitmap bmp = new Bitmap(repaintLightbar(true, false, false, false)))
                    {
                        writeValues(currentPursuit);
                        pbPursuitDrawing.Image = currentBOM.GenerateExportBMP(currentPursuit, bmp, PNGfileName: sOutputPath);
                    }
                    bHover = false;
                    highlightItems();
                    System.Media.SystemSounds.Beep.Play();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("An error occurred while attempting to save to \"{0}\":\r\n{1}", sOutputPath, ex), "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Produces a print-ready drawing from the same rendering sequence. A generator is created
        /// if none exists, then RefreshBOM replaces it with one built from the freshly written
        /// values. The caller owns the returned bitmap.
        /// </summary>
        internal Bitmap getPrintDrawing()
        {
            ClearHighlightList(false);
            bHover = true;
            using (Bitmap bmp = new Bitmap(repaintLightbar(true, false, false, false)))
            {
                if (currentBOM == null) currentBOM = new BOMgenerator(this);
                writeValues(currentPursuit);
                RefreshBOM();
                var newImage = currentBOM.GenerateExportBMP(currentPursuit, bmp);
                bHover = false;
                highlightItems();
                return newImage;
            }
        }

        /// <summary>
        /// Prints one label page through the printer chosen by the user. Errors from the dialog or
        /// from printing are reported with one generic printer message.
        /// </summary>
        internal void initiatePrintBoxLabel()
        {
            // Called by the ribbon - do the prep work here and then redirect to the normal print method.
            try
            {
                using var PrintDiag = new System.Windows.Forms.PrintDialog();
                if (PrintDiag.ShowDialog() == DialogResult.OK)
                {
                    PrintDocument PrintDoc = new PrintDocument();
                    PrintDoc.PrintPage += new PrintPageEventHandler(PrintBoxLabelImage);
                    PrintDoc.PrinterSettings = PrintDiag.PrinterSettings;
                    PrintDoc.Print();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred with your printer settings. Please check you have a default printer selected, and that you have the latest drivers for your printer. ", "Printer Handle Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Composes a 1408x2000 label canvas. Its top half holds the logo at the left, an empty
        /// bordered box at the right, and the lightbar below; the top half is then copied into the
        /// bottom half, giving two identical labels on one page.
        /// </summary>
        private void PrintBoxLabelImage(object sender, PrintPageEventArgs eventArgs)
        {
            ClearHighlightList(false);
            bHover = true;
            Bitmap leftBit = new Bitmap(repaintLightbar(true, false, true, false));
            Rectangle fullArea = new Rectangle(0, 0, 1408, 2000);
            // Inset by 50 on each side, which gives 1308x1900.
            Rectangle upperArea = new Rectangle(Convert.ToInt32(50f), Convert.ToInt32(50f), Convert.ToInt32(fullArea.Width - 100f), Convert.ToInt32(fullArea.Height - 100f));
            Bitmap newImage = new Bitmap(fullArea.Width, fullArea.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics gfx = Graphics.FromImage(newImage);
            gfx.Clear(Color.White);
            // The logo takes half of the inset width less 25, which is 629, and its height follows
            // the logo's own aspect ratio.
            Rectangle thisArea = new Rectangle(Convert.ToInt32(50f), Convert.ToInt32(50f), Convert.ToInt32((upperArea.Width / 2d) - 25d), 1);
            thisArea.Height = Convert.ToInt32(Properties.Resources.pursuitLogoHi.Height * (thisArea.Width / (double)Properties.Resources.pursuitLogoHi.Width));
            gfx.DrawImage(Properties.Resources.pursuitLogoHi, thisArea);
            thisArea.X = Convert.ToInt32((newImage.Width / 2d) + 25d);
            // The box sits at x = 704 + 25 = 729 and is 629 wide with a 75:30 ratio, so 629 / 75 *
            // 30 rounds to 252 high.
            thisArea.Height = Convert.ToInt32(thisArea.Width / (double)75 * 30);
            gfx.DrawRectangle(new Pen(Brushes.Black, 5), thisArea);
            // The lightbar starts 75 below the box's height, at y = 327, and spans the full inset
            // width.
            thisArea = new Rectangle(Convert.ToInt32(50f), Convert.ToInt32(thisArea.Height + 75d), upperArea.Width, 1);
            thisArea.Height = Convert.ToInt32((thisArea.Width / (double)leftBit.Width) * leftBit.Height);
            // The lightbar must end by 975, half the canvas less 25. If it would not, its height
            // becomes 975 - 327 = 648, its width is rescaled to match, and it is centred
            // horizontally.
            if (thisArea.Height + thisArea.Y > ((newImage.Height / 2d) - 25d))
            {
                // Left hand side too big! Rescale...
                thisArea.Height = Convert.ToInt32((newImage.Height / 2d) - 25d - thisArea.Y);
                thisArea.Width = Convert.ToInt32((thisArea.Height / (double)leftBit.Height) * leftBit.Width);
                thisArea.X = Convert.ToInt32((newImage.Width - thisArea.Width) / 2d);
            }
            gfx.DrawImage(leftBit, thisArea);
            using (Bitmap upperCopy = new Bitmap(newImage))
            {
                // The copy is drawn starting at y = 1000; only its top half fits on the canvas, so
                // that half lands on the bottom half.
                gfx.DrawImage(upperCopy, 0, Convert.ToInt32(newImage.Height / 2d));
            }
            // Scaled to the printable width with the canvas ratio kept: a width of 800 prints 1136
            // high.
            // Mono reports an empty printable area; the page's bounds stand for it there.
            thisArea = Rectangle.Round(eventArgs.PageSettings.PrintableArea.IsEmpty ? eventArgs.PageBounds : eventArgs.PageSettings.PrintableArea);
            thisArea.Height = Convert.ToInt32((thisArea.Width / (double)newImage.Width) * newImage.Height);
            bHover = false;
            highlightItems();
            // No further pages are requested, so one page is printed.
            eventArgs.Graphics.DrawImage(newImage, thisArea);
            leftBit.Dispose();
            // Mono's printer page fails if the canvas is freed while its Graphics is still open.
            gfx.Dispose();
            newImage.Dispose();
        }
        #endregion

        #region Lightbar Specific Settings
        /// <summary>
        /// The lightbar selector appears only while in use and hides once its list closes.
        /// </summary>
        private void CmbLightbars_DropDownClosed(object sender, EventArgs e)
        {
            cmbLightbars.Visible = false;
        }

        /// <summary>
        /// Changes the lightbar length after a confirmation; declining restores the previous
        /// selection. Both end pieces are kept, and each interior lens is carried over only when
        /// the old layout has a lens at the same index with the same type. For example, going from
        /// layout ABA to ABBA keeps A and B at indices 1 and 2, but index 3 is rebuilt because it
        /// was A, and index 4 is new.
        /// </summary>
        private void CmbLightbars_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to change the lightbar project? Any customisations you've made may be lost.", "Change Lightbar?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                cmbLightbars.SelectedIndex = cmbLightbarSelectedIndex;
            }
            else
            {
                cmbLightbars.Visible = false;
                cmbLightbarSelectedIndex = cmbLightbars.SelectedIndex;
                thisLengthConfig = new PursuitLength(cmbLightbars.SelectedItem.ToString());
                lensConfig[] newLensConfig = GetNewLensConfig(thisLengthConfig.LengthDefn);
                newLensConfig[0] = currentPursuit.lensConfiguration[0];
                newLensConfig[newLensConfig.Length - 1] =
                    currentPursuit.lensConfiguration[currentPursuit.lensConfiguration.Length - 1];
                for (var k = 1; k <= newLensConfig.Length - 2; k++)
                {
                    if (k <= currentPursuit.lensConfiguration.Length - 2 && newLensConfig[k].sType ==
                        currentPursuit.lensConfiguration[k].sType)
                    {
                        newLensConfig[k] = currentPursuit.lensConfiguration[k];
                    }
                }
                // Layouts without matrix support get both matrix types switched off, and layouts
                // without solar support have solar and Gsync cleared.
                if (!thisLengthConfig.MatrixEnabled)
                {
                    currentPursuit.MatrixRearType = Serialise.MatrixType.Off;
                    currentPursuit.MatrixFrontType = Serialise.MatrixType.Off;
                }
                if (!thisLengthConfig.SolarEnabled) currentPursuit.ClearSolarAndGsync();
                currentPursuit.lensConfiguration = newLensConfig;
                SetCaption();
                RefreshThumbnails(currentPursuit);
                SimpleRepaintLightbar();
            }
        }

        /// <summary>
        /// Builds a default layout from a definition string: an unflipped End, one lens per
        /// character in order, then a flipped End, all with clear shells. An empty string gives
        /// only the two ends.
        /// </summary>
        private lensConfig[] GetNewLensConfig(string sConfig)
        {
            lensConfig[] newLensConfig = new lensConfig[sConfig.Length + 2];
            newLensConfig[0] = new lensConfig("End", pursuitShellColours.clear, headInformation, flipped: false);
            for (int index = 1; index <= sConfig.Length; index++)
            {
                newLensConfig[index] = new lensConfig(sConfig[index - 1].ToString(), pursuitShellColours.clear, headInformation, false);
            }
            newLensConfig[newLensConfig.Length - 1] = new lensConfig("End", pursuitShellColours.clear, headInformation, flipped: true);
            return newLensConfig;
        }
        #endregion
    }
}
