/*
 * Copies the editor's form fields into a vantageFileType for saving, renders thumbnails and
 * drawings, and responds to tab, length, price and lock changes by rebuilding the BOM, the lens
 * layout or the pictures. Caption updates go through SetCaption, which does nothing while bLoading
 * is set, so filling the controls during a load does not flag a change. currentBOM is disposed and
 * recreated by RefreshBOM, and the timer, export and print paths read it afterwards. Every drawing
 * path follows one order: clear highlights, set bHover, render with repaintLightbar, compose the
 * result, then clear bHover and reset highlights with highlightItems(null). A length change
 * rebuilds lensConfig, then re-hooks head events, recomputes NeedsSecondController and refreshes
 * the thumbnails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace RenveLix
{
    public partial class ucVantage : UserControl
    {
        /// <summary>
        /// Shared handler for the four approval lock checkboxes: a checked box disables both the
        /// name box and the date box of its stage. The sender is read through dynamic, so any
        /// control with an Enabled property can raise it; a disabled sender leaves every box as it
        /// is.
        /// </summary>
        private void DatesLocked(object sender, EventArgs e)
        {
            if (!((dynamic)sender).Enabled) return;

            tbPengineering.Enabled = !cbPengineering.Checked;
            tbPengineeringD.Enabled = tbPengineering.Enabled;

            tbPproduction.Enabled = !cbPproduction.Checked;
            tbPproductionD.Enabled = tbPproduction.Enabled;

            tbPsales.Enabled = !cbPsales.Checked;
            tbPsalesD.Enabled = tbPsales.Enabled;

            tbPreleased.Enabled = !cbPreleased.Checked;
            tbPreleasedD.Enabled = tbPreleased.Enabled;
            // The caption is only touched outside loading, so restoring saved lock states does not
            // mark the file as changed.
            if(!bLoading) SetCaption();
        }

        /// <summary>
        /// Works out NeedsSecondController from the current lens layout. Layouts of two or three
        /// lenses whose first two types start with 'S' always get false. Any other layout gets true
        /// when a head has an upper channel above 32, or when lit ICE heads add up to more than 20,
        /// counting one for a single-lens colour and two for any other. For example, eleven lit
        /// two-colour ICE heads give 22, which sets it.
        /// </summary>
        private void SetChannel101()
        {
            bool b101 = false;
            if ((currentVantage.lensConfig.Length == 2 || currentVantage.lensConfig.Length == 3) && currentVantage.lensConfig[0].sType[0] == 'S' && currentVantage.lensConfig[1].sType[0] == 'S')
            {
                b101 = false;   //  super short lightbars with prewired splitters
            }
            else
            {
                int cnt = 0;
                foreach (vantageLensConfig vlc in currentVantage.lensConfig)
                {
                    foreach (vantageHeadConfig vh in vlc.heads)
                    {
                        // The break leaves only the inner head loop; the outer loop goes on to the
                        // next lens.
                        if (vh.channelUpper[0] > 32 || vh.channelUpper[1] > 32)
                        {
                            b101 = true;
                            break;
                        }

                        // Only ICE heads that are not switched off count towards the total; other
                        // LED types add nothing.
                        if (vh.LEDtype == vantageHeadConfig.VantageLEDtypes.ICE && vh.colour != Utilities.LightbarColours.off)
                        {
                            if (Utilities.IsSingleLens(vh.colour))
                                cnt++;
                            else
                                cnt+=2;
                        }
                    }
                }

                if (cnt > 20) b101 = true;
            }
            NeedsSecondController = b101;
        }

        /// <summary>
        /// Copies every settings field from the form into the given file object, then renders new
        /// thumbnails for it. It stops early with nothing written when there is no parent form, no
        /// target or no lightbar image, because RefreshThumbnails scales from pbLightbar.Image's
        /// size. cmbLength must hold a VantageLength, since the selection is cast before being
        /// turned into text.
        /// </summary>
        internal void writeValues(Serialise.vantageFileType VantageFileToWriteTo)
        {
            if (parentForm == null || VantageFileToWriteTo == null || pbLightbar.Image == null) return;

            VantageFileToWriteTo.pinTableFontSize = parentForm.ucPinConfig.GetFontSize();
            VantageFileToWriteTo.patternTableFontSize = parentForm.ucPatternTable.GetFontSize();

            VantageFileToWriteTo.lensLength = ((VantageLength)cmbLength.SelectedItem).ToString();

            // The save time is stamped every time the values are written, including the calls made
            // by the timer, export and print paths.
            VantageFileToWriteTo.saveTime = DateTime.Now;
            VantageFileToWriteTo.sNotes = tbNotes.Text;

            VantageFileToWriteTo.sRevision = tbRev.Text;
            VantageFileToWriteTo.sDesc = tbDesc.Text;
            VantageFileToWriteTo.sMountingKit = tbMountingKit.Text;
            VantageFileToWriteTo.dLabour = nudLabour.Value;
            VantageFileToWriteTo.sBranding = cbBranding.Text;
            VantageFileToWriteTo.dRevision = tbRevisionD.Text;
            VantageFileToWriteTo.BOMadjust = tbBOMadjust.Text;

            // Each approval stage keeps three values: the date text, the name text and whether the
            // lock box is checked.
            VantageFileToWriteTo.dEngineering = tbPengineeringD.Text;
            VantageFileToWriteTo.sEngineering = tbPengineering.Text;
            VantageFileToWriteTo.bEngineering = cbPengineering.Checked;
            VantageFileToWriteTo.dProduction = tbPproductionD.Text;
            VantageFileToWriteTo.sProduction = tbPproduction.Text;
            VantageFileToWriteTo.bProduction = cbPproduction.Checked;
            VantageFileToWriteTo.dSales = tbPsalesD.Text;
            VantageFileToWriteTo.sSales = tbPsales.Text;
            VantageFileToWriteTo.bSales = cbPsales.Checked;
            VantageFileToWriteTo.dRelease = tbPreleasedD.Text;
            VantageFileToWriteTo.sRelease = tbPreleased.Text;
            VantageFileToWriteTo.bRelease = cbPreleased.Checked;

            // Heads whose colour is off lose their upper channel assignments; each gets a fresh
            // two-element array of zeros. This changes the heads in place, and SetChannel101 and
            // the BOM later read those same objects.
            for (int i = 0; i < VantageFileToWriteTo.lensConfig.Length; i++)
            {
                for (int j = 0; j < VantageFileToWriteTo.lensConfig[i].heads.Count; j++)
                {
                    if (VantageFileToWriteTo.lensConfig[i].heads[j].colour == Utilities.LightbarColours.off)
                        VantageFileToWriteTo.lensConfig[i].heads[j].channelUpper = new short[2];
                }
            }

            VantageFileToWriteTo.lensConfig = VantageFileToWriteTo.lensConfig;
            RefreshThumbnails(VantageFileToWriteTo);

            // Convert.ToUInt16 rounds the decimal to the nearest whole number and throws
            // OverflowException outside 0 to 65535, so the up-down limits must stay inside that
            // range.
            VantageFileToWriteTo.LossAddr = Convert.ToUInt16(nudLossAddr.Value);
            VantageFileToWriteTo.LossTimeout = Convert.ToUInt16(nudLossTimeout.Value);
            VantageFileToWriteTo.functionString = parentForm.currentFile.functionString;
        }

        /// <summary>
        /// Renders the full lightbar with repaintLightbar, stores that image as the system
        /// thumbnail, and scales it into a 200 by 100 transparent tile kept as the file's small
        /// thumbnail and tab image. The image keeps its aspect ratio and is centred on the axis it
        /// does not fill.
        /// </summary>
        private void RefreshThumbnails(Serialise.vantageFileType VantageFileToWriteTo)
        {
            // bHover is captured first and put back at the end, so whatever the render leaves in
            // it does not carry over to later drawing.
            bool bWasHover = bHover;

            Bitmap newThumbnail = new Bitmap(200, 100, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(newThumbnail);

            // The image is fitted to the width first. For an 800 by 200 lightbar the height is
            // 200/800*200 = 50, placed at y = 25.
            Size newThumbSize = new Size(200, Convert.ToInt32((200.0 / pbLightbar.Image.Width) * pbLightbar.Image.Height));
            Point newThumbLoc = new Point(0, Convert.ToInt32((100 - newThumbSize.Height) / 2.0));
            // When the width fit is too tall, it is fitted to the height instead. For a 300 by 400
            // image the width fit gives 267, so the height becomes 100, the width 100/400*300 =
            // 75, and x = 62.5, which Convert.ToInt32 rounds to the even value 62.
            if (newThumbSize.Height > 100)
            {
                newThumbSize.Height = 100;
                newThumbSize.Width = Convert.ToInt32((100.0 / pbLightbar.Image.Height) * pbLightbar.Image.Width);
                newThumbLoc = new Point(Convert.ToInt32((200 - newThumbSize.Width) / 2.0), 0);
            }

            // The pattern table selection is cleared before the render.
            parentForm.ucPatternTable.rlvPatternData.SelectedIndex = -1;
            VantageFileToWriteTo.systemThumbnailBitmap = repaintLightbar(true, false, true, true);
            using (var thumbImage = Utilities.createNewThumbImage(VantageFileToWriteTo.systemThumbnailBitmap, newThumbSize))
                g.DrawImage(thumbImage, newThumbLoc.X, newThumbLoc.Y);
            g.Dispose();

            // The old thumbnail is disposed only after the file and the tab have been given the
            // new one, so neither is left holding a disposed bitmap.
            var oldThumbnail = VantageFileToWriteTo.thumbnailBitmap;
            VantageFileToWriteTo.thumbnailBitmap = newThumbnail;
            parentForm.UpdateSelectedTabImage(VantageFileToWriteTo.thumbnailBitmap);
            oldThumbnail?.Dispose();
            bHover = bWasHover;
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// Rebuilds the colour choices and shows or hides tabs and fields from the bits of
        /// frmMain.UserAuth. REU or ENG users get the extended head colour list with the two-colour
        /// options, and any other user gets the basic list. The shell colour list is the same for
        /// every level.
        /// </summary>
        internal void setNewAuthLevel()
        {
            if ((frmMain.UserAuth & (frmMain.UA_REU | frmMain.UA_ENG)) != 0)
                headColours = new List<Utilities.LightbarColours> { Utilities.LightbarColours.amber, Utilities.LightbarColours.red, Utilities.LightbarColours.blue, Utilities.LightbarColours.green, Utilities.LightbarColours.magenta,
                    Utilities.LightbarColours.white, Utilities.LightbarColours.redblue, Utilities.LightbarColours.redwhite, Utilities.LightbarColours.bluewhite,
                    Utilities.LightbarColours.amberred, Utilities.LightbarColours.amberblue, Utilities.LightbarColours.amberwhite, Utilities.LightbarColours.amberamber, Utilities.LightbarColours.white};
            else if ((frmMain.UserAuth & frmMain.UA_SAL) != 0)
                headColours = new List<Utilities.LightbarColours> { Utilities.LightbarColours.amber, Utilities.LightbarColours.red, Utilities.LightbarColours.blue, Utilities.LightbarColours.green, Utilities.LightbarColours.magenta, Utilities.LightbarColours.white, Utilities.LightbarColours.white };
            else
                headColours = new List<Utilities.LightbarColours> { Utilities.LightbarColours.amber, Utilities.LightbarColours.red, Utilities.LightbarColours.blue, Utilities.LightbarColours.green, Utilities.LightbarColours.magenta, Utilities.LightbarColours.white, Utilities.LightbarColours.white };

            shellColours = new List<Utilities.LightbarColours> { Utilities.LightbarColours.clear, Utilities.LightbarColours.amber, Utilities.LightbarColours.red, Utilities.LightbarColours.blue, Utilities.LightbarColours.white };

            flpAdvSettings.Visible = false;

            // Each tab's visibility follows its own bit: manufacturing needs MFG, BOM needs TRP
            // and logic needs LOG. Collapsed hides the tab header as well.
            rpvpTabManufacturing.Item.Visibility = (frmMain.UserAuth & frmMain.UA_MFG) != 0 ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;
            rpvBOM.Item.Visibility = (frmMain.UserAuth & frmMain.UA_TRP) != 0 ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;
            rpvpTabLogic.Item.Visibility = (frmMain.UserAuth & frmMain.UA_LOG) != 0 ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;

            // Revision, mounting kit, labour, BOM adjustment and the manufacturing panel can only
            // be edited with the ENG bit.
            tbRev.Enabled = tbRevisionD.Enabled = tbMountingKit.Enabled = nudLabour.Enabled = tbBOMadjust.Enabled = flpManufacturing.Enabled = (frmMain.UserAuth & frmMain.UA_ENG) != 0;

        }

        /// <summary>
        /// Walks the control tree depth first and wires every NumericUpDown to input validation and
        /// to somethingChanged. The match is on the exact type, so a NumericUpDown subclass is
        /// walked into rather than wired, and a matched box's own children are not visited. Each
        /// call adds another subscription, so a second call on the same tree would run every
        /// handler twice.
        /// </summary>
        private void AddNumericHandlers(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl.GetType() == typeof(NumericUpDown))
                {
                    ((ctrl as NumericUpDown)).Validating += new CancelEventHandler(Utilities.ValidatingNUD);
                    ((NumericUpDown)ctrl).ValueChanged += somethingChanged;
                }
                else
                {
                    AddNumericHandlers(ctrl);
                }
            }
        }
        /// <summary>
        /// Forwards to the parent form's caption update unless the control is loading or has no
        /// parent form.
        /// </summary>
        private void SetCaption()
        {
            if (!bLoading)
                parentForm?.SetCaption();
        }

        /// <summary>
        /// Any edited value stops the running animation and then updates the caption.
        /// </summary>
        private void somethingChanged(object sender, EventArgs e)
        {
            animationOff();
            SetCaption();
        }

        /// <summary>
        /// Turns stored date text into yyyy-MM-dd, or an empty string for empty input, text that
        /// does not parse under the current culture, or a year of 2010 or earlier. For example
        /// "2015-03-04 10:30" gives "2015-03-04", and a date in 2009 gives "".
        /// </summary>
        private string insertDateValue(string dateValue)
        {
            if (string.IsNullOrEmpty(dateValue))
            {
                return "";
            }
            else
            {
                // is this a date?
                DateTime d;
                if (DateTime.TryParse(dateValue, out d))
                {
                    if (d.Year > 2010)
                    {
                        return d.ToString("yyyy-MM-dd");
                    }
                }
                return "";  //  else just return an empty string, don't bother with the old shorthand notes
            }
        }

        /// <summary>
        /// Runs when the bottom tab changes, and does nothing while loading or when there is no
        /// open file. It stops the animation, sets the parent's context buttons, and then prepares
        /// only the page that is now shown.
        /// </summary>
        private void RpvBottomTabs_SelectedPageChanged(object sender, EventArgs e)
        {
            if (bLoading || parentForm == null || parentForm.currentFile == null) return;

            animationOff();

            // A null SelectedPage makes each flag false through the ?? fallback.
            bool bTabLogic = (rpvBottomTabs.SelectedPage?.Equals(rpvpTabLogic)) ?? false;
            bool bTabPinConfig = (rpvBottomTabs.SelectedPage?.Equals(rpvpPinConfig)) ?? false;

            bool bTabManufacturing = (rpvBottomTabs.SelectedPage?.Equals(rpvpTabManufacturing)) ?? false;
            bool bTabDesign = (rpvBottomTabs.SelectedPage?.Equals(rpvpTabDesign)) ?? false;

            // The design flag fills the first two arguments and the logic flag the third; the last
            // is always true.
            parentForm.adjustContextButtonVisibility(bTabDesign, bTabDesign, bTabLogic, true);

            if (bTabDesign)
            {
                SimpleRepaintLightbar();
                parentForm.ucPatternTable.rlvPatternData.Focus();
            }
            else if (bTabPinConfig)
            {
                // The pin page gets a fresh render as its background image each time it is opened.
                spPinConfigImage.BackgroundImage = repaintLightbar(false, false, false, false);
            }
            else if (bTabManufacturing)
            {
                RefreshBOM();
            }
            else if (bTabLogic)
            {
                Uc_frmMain_logic_editor UcLogicEditor = parentForm.SharedLogicEditor;
                // viewPage is a ref alias of the rpvpTabLogic field, so if InitialiseLogic assigns
                // its ref parameter, that field is replaced. The pin list is passed as a copy, or
                // as null when there is no pin configuration.
                ref RadPageViewPage viewPage = ref rpvpTabLogic;
                UcLogicEditor.InitialiseLogic(ref viewPage, currentVantage.hcid, parentForm.patterns.Addresses, Utilities.getFunctionTitles(currentVantage.sessionPatternData),parentForm.ucPinConfig.PinConfigRef?.ToList(), parentForm.logicErrorNumber, parentForm.patterns.getVarbase(currentVantage.hcid), NeedsSecondController);
            }
        }

        /// <summary>
        /// This explicit interface member can only be reached through an ICostControl reference; it
        /// forwards to RefreshBOM.
        /// </summary>
        void ICostControl.RefreshCosts() => RefreshBOM();

        /// <summary>
        /// Disposes the current generator and always creates a new one, but the BOM grid is only
        /// filled for users with the MFG bit. Other users get an empty generator that the price and
        /// drawing paths still read.
        /// </summary>
        private void RefreshBOM()
        {
            currentBOM?.Dispose();

            currentBOM = new BOMgenerator(this);

            // BoM Materials
            if ((frmMain.UserAuth & frmMain.UA_MFG) != 0)
            {
                currentBOM.RefreshVantageBOM(currentVantage.lensConfig, dgvBOM);
            }
        }

        /// <summary>
        /// Restores the two advanced values from defaultVantageSettings after a Yes answer. Setting
        /// a NumericUpDown value outside its Minimum to Maximum range throws, and the error is
        /// shown instead of letting it propagate.
        /// </summary>
        private void BtReset_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to reset all of the advanced values to their default values?", "Reset to Defaults?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    nudLossTimeout.Value = defaultVantageSettings.LossTimeout;
                    nudLossAddr.Value = defaultVantageSettings.LossAddr;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("An error occurred loading the default values.\r\n\r\n{0}", ex), "Error Loading Defaults", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void TbBOMadjust_TextChanged(object sender, EventArgs e)
        {
            // This returns when there is no generator yet or when one is in the middle of a
            // refresh. That keeps it from running before the BOM exists and from starting again
            // while a refresh is under way.
            if (currentBOM?.RefreshingBOM ?? true)
                return;
            RefreshBOM();
            SetCaption();
        }

        /// <summary>
        /// Mounting kit and labour both rebuild the BOM through the same guarded path, then stop
        /// the animation and update the caption.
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
        /// The timer does two separate jobs. It rebuilds the BOM and the formatted price while the
        /// price box is visible. It also redraws the manufacturing drawing when the window is not
        /// minimised, the drawing is visible, the manufacturing tab is selected and a file is
        /// loaded.
        /// </summary>
        private void TmrRedrawPeriodical_Tick(object sender, EventArgs e)
        {
            if(currentBOM!=null && rtbPrice.Visible)
            {
                RefreshBOM();
                rtbPrice.Rtf = currentBOM.GetFormattedPrice();
            }

            if (parentForm?.WindowState != FormWindowState.Minimized && pbVantageDrawing.Visible && rpvpTabManufacturing == rpvBottomTabs.SelectedPage && currentVantage != null)
            {
                ClearHighlightList(false);
                bHover = true;
                // The render is disposed when the block ends; GenerateExportBMP returns a separate
                // bitmap that the picture box keeps.
                using (Bitmap source = repaintLightbar(true, false, false, false))  //refresh the new Bitmap from the lightbar we're currently repainting on a loop
                {
                    // The form values are written back first, so the drawing reflects the latest
                    // edits and the thumbnails are rebuilt on every tick.
                    writeValues(currentVantage); //  saves the current vantageFileType
                    Bitmap newImage = currentBOM.GenerateExportBMP(currentVantage, source, "");
                    // The previous picture is disposed only after the box shows the new one.
                    Image oldImage = pbVantageDrawing.Image;
                    pbVantageDrawing.Image = newImage;
                    oldImage?.Dispose();
                }
                bHover = false;
                highlightItems(null);
            }
        }
        private void SpLightbarDesignPanel_Layout(object sender, LayoutEventArgs e)
        {
            // Layout passes during an animation are skipped; otherwise each one repaints the
            // design panel.
            if (LocalAnimations?.IsAnimating ?? false) return;
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// Shared by the BOM export and drawing export buttons; the sender chooses the filter, file
        /// name and title. The dialog opens in the default save folder only when the user setting
        /// asks for it.
        /// </summary>
        private void BtPexportBoM_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.CustomPlaces.Add(Utilities.DEFAULTSAVEFOLDER);
            if (Properties.Settings.Default.UseDefaultSaveLocation)
                sfd.InitialDirectory = Utilities.DEFAULTSAVEFOLDER;

            if (sender.Equals(btPexportBoM))
            {
                sfd.Filter = "Tab-Delimited Text File|*.txt";
                sfd.FileName = tbLightbar.Text + ".txt";
                sfd.Title = "Save BoM As...";
            }
            else
            {
                sfd.Filter = "Portable Network Graphics|*.png";
                sfd.FileName = "AI-" + tbLightbar.Text + ".png";
                sfd.Title = "Save Drawing As...";
            }
            sfd.OverwritePrompt = true;

            try
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // Each export writes only for its own button. A beep confirms the save, and
                    // any failure, including in writeValues or the render, is reported with the
                    // chosen path.
                    if (sender.Equals(btPexportBoM))
                        currentBOM.WriteTabDelimitedFile(sfd.FileName);

                    if (sender.Equals(btPexportDrawing))
                    {
                        ClearHighlightList(false);
                        bHover = true;
                        writeValues(currentVantage); //  saves the current vantageFileType
                        // The render is copied into a new bitmap, and only that copy is disposed
                        // here.
                        using (Bitmap source = new Bitmap(repaintLightbar(true, false, false, false)))
                        {
                            pbVantageDrawing.Image = currentBOM.GenerateExportBMP(currentVantage, source, sfd.FileName);
                        }
                        bHover = false;
                        highlightItems(null);
                    }
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while attempting to save to \"" + sfd.FileName + "\":" + string.Format("\r\n{0}", ex), "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the manufacturing drawing for printing, using the same render and compose order
        /// as the timer. The form values are written back before the BOM is rebuilt, so the BOM
        /// sees the cleared channels of switched-off heads. The caller owns the returned bitmap.
        /// </summary>
        internal Bitmap getPrintDrawing()
        {
            ClearHighlightList(false);
            bHover = true;
            using Bitmap source = new Bitmap(repaintLightbar(true, false, false, false));  //refresh the new Bitmap from the lightbar we're currently repainting on a loop
            {
                if (currentBOM == null)
                    currentBOM = new BOMgenerator(this);
                writeValues(currentVantage); //  saves the current vantageFileType
                RefreshBOM();
                Bitmap newImage = currentBOM.GenerateExportBMP(currentVantage, source, "");
                bHover = false;
                highlightItems(null);
                return newImage;
            }
        }

        /// <summary>
        /// Asks for a printer and sends one page drawn by PrintImage; HasMorePages is left false,
        /// so only one page is printed. Any exception, whatever its cause, is shown as a printer
        /// settings error.
        /// </summary>
        internal void initiatePrintBoxLabel()
        {
            try
            {
                using var pdg = new PrintDialog();
                if (pdg.ShowDialog() == DialogResult.OK)
                {
                    System.Drawing.Printing.PrintDocument print = new();
                    print.PrintPage += new System.Drawing.Printing.PrintPageEventHandler
                        (PrintImage);
                    print.PrinterSettings = pdg.PrinterSettings;
                    print.Print();
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred with your printer settings. Please check you have a default printer selected, and that you have the latest drivers for your printer. ", "Printer Handle Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a 1408 by 2000 white canvas. The upper half gets the logo at the left, an empty
        /// box at the right and the lightbar beneath them, and that half is repeated in the lower
        /// half. The canvas is then scaled to the page width.
        /// </summary>
        private void PrintImage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            ClearHighlightList(false);
            bHover = true;
            Bitmap pattern =  new Bitmap(repaintLightbar(true, false,true, false));  //refresh the new Bitmap from the lightbar we're currently repainting on a loop
            Rectangle PrintArea = new Rectangle(0, 0, 1408, 2000); // A5 = 1748 × 2480 (1240, 1754)
            // With a 50 pixel margin this area is 1308 by 1900 at 50,50.
            Rectangle print = new Rectangle(Convert.ToInt32(50), Convert.ToInt32(50), Convert.ToInt32(PrintArea.Width - 100), Convert.ToInt32(PrintArea.Height - 100));
            Bitmap Output = new Bitmap(PrintArea.Width, PrintArea.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics gx = Graphics.FromImage(Output);
            gx.Clear(Color.White);

            // The logo fills half the margin width less 25, which is 629 pixels, and its height is
            // scaled from the logo image.
            Rectangle drawareaheader = new Rectangle(Convert.ToInt32(50), Convert.ToInt32(50), Convert.ToInt32(print.Width/2.0-25), 1);
            drawareaheader.Height = Convert.ToInt32(Properties.Resources.vantageLogoHi.Height * ((double)drawareaheader.Width / (double)Properties.Resources.vantageLogoHi.Width));
            gx.DrawImage(RenveLix.Properties.Resources.vantageLogoHi, drawareaheader);
            // The box starts at 1408/2 + 25 = 729 with the same 629 width and a height of
            // 629/75*30, rounded to 252.
            drawareaheader.X = Convert.ToInt32(Output.Width / 2.0 + 25);
            drawareaheader.Height = Convert.ToInt32(drawareaheader.Width / 75.0 * 30.0); // Ration logo:draw area
            gx.DrawRectangle(new Pen(Brushes.Black, 5), drawareaheader);

            // The lightbar starts 75 pixels below the box, at y = 327, and spans the full 1308
            // width at first.
            Rectangle drawarea = new Rectangle(Convert.ToInt32(50), Convert.ToInt32(drawareaheader.Height + 75), print.Width, 1);
            drawarea.Height = Convert.ToInt32((double)drawarea.Width / pattern.Width * pattern.Height);
            if(drawarea.Height+drawarea.Y > (Output.Height/2.0-25))
            {
                drawarea.Height = Convert.ToInt32(Output.Height/2.0-25-drawarea.Y);
                drawarea.Width = Convert.ToInt32((double)drawarea.Height / pattern.Height * pattern.Width);
                drawarea.X = Convert.ToInt32((Output.Width-drawarea.Width) / 2.0);
            }
            gx.DrawImage(pattern, drawarea);
            // Draws a copy of the canvas half a height lower, repeating the upper label in the
            // lower half; whatever falls below the canvas is clipped.
            using (Bitmap upperCopy = new Bitmap(Output))
                gx.DrawImage(upperCopy, 0, Convert.ToInt32(Output.Height / 2.0));

            // Mono reports an empty printable area; the page's bounds stand for it there.
            drawarea = Rectangle.Round(e.PageSettings.PrintableArea.IsEmpty ? e.PageBounds : e.PageSettings.PrintableArea);
            // The page rectangle keeps its width, and its height is set from the canvas ratio of
            // 2000 to 1408.
            drawarea.Height = Convert.ToInt32((double)drawarea.Width / Output.Width * Output.Height);

            bHover = false;
            highlightItems(null);
            e.Graphics.DrawImage(Output, drawarea); //Draw image
            pattern.Dispose();
            // Mono's printer page fails if the canvas is freed while its Graphics is still open.
            gx.Dispose();
            Output.Dispose();
        }

        /// <summary>
        /// cmbLength.Tag is non-null only while the length change confirmation is open, so
        /// bRepainting is only cleared here when no confirmation is pending.
        /// </summary>
        private void CmbLightbars_DropDownClosed(object sender, EventArgs e)
        {
            cmbLength.Visible = false;
            if (cmbLength.Tag == null) bRepainting = false;
        }

        /// <summary>
        /// Asks before applying a new length. No puts back the previous selection and repaints. Yes
        /// hides the combo box and rebuilds the layout through UpdateLength.
        /// </summary>
        private void CmbLength_SelectionChangeCommitted(object sender, EventArgs e)
        {
            cmbLength.Tag = true;  // Don't let the collections changed event happen
            if (MessageBox.Show("Are you sure you want to change the lightbar project? Any customisations you've made may be lost.", "Change Lightbar?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {                
                cmbLength.Tag = null;
                cmbLength.SelectedItem = SelectedVantageLength;
                bRepainting = false;
                SimpleRepaintLightbar();
            }
            else
            {
                cmbLength.Tag = null;
                bRepainting = false;
                cmbLength.Visible = false;
                UpdateLength();
            }
        }

        /// <summary>
        /// Builds a new lens array from the selected length's definition and keeps old lens objects
        /// where the types line up.
        /// </summary>
        private void UpdateLength()
        {
            string sConfig;

            SelectedVantageLength = cmbLength.SelectedItem as VantageLength;
            sConfig = SelectedVantageLength.LengthDefn;
            vantageLensConfig[] newLensConfig = GetNewLensConfig(sConfig);
            // Both end lenses are kept together, but only when the first type matches. Then each
            // inner position keeps its old lens if that index was also an inner lens before and
            // the types match. For example, going from "ABBA" to "ABBBA" keeps both ends and
            // positions 1 and 2, and builds a new lens at position 3.
            if (newLensConfig[0].sType == currentVantage.lensConfig[0].sType)
            {
                newLensConfig[0] = currentVantage.lensConfig[0]; // driver
                newLensConfig[newLensConfig.Length - 1] = currentVantage.lensConfig[currentVantage.lensConfig.Length - 1]; // passenger
            }
            for (int i = 1; i < newLensConfig.Length - 1; i++)
            {
                if (i <= currentVantage.lensConfig.Length - 2 && newLensConfig[i].sType == currentVantage.lensConfig[i].sType)
                {
                    newLensConfig[i] = currentVantage.lensConfig[i];
                    // Kept inner lenses are reset to unflipped.
                    newLensConfig[i].bFlipped = false;
                }
            }

            // A length without message display support switches both front and rear message
            // displays off.
            if(!SelectedVantageLength.MessageDisplayEnabled)
            {
                currentVantage.MessageDisplayRearType = Serialise.MatrixType.Off;
                currentVantage.MessageDisplayFrontType = Serialise.MatrixType.Off;
            }

            currentVantage.lensConfig = newLensConfig;
            currentVantage.lensLength = SelectedVantageLength.ToString();
            // When the file can use neither the short nor the long controller,
            // ChangeControllerType(true) is called.
            if (currentVantage.UseShortController == false && currentVantage.CanUseLongController == false)
            {
                currentVantage.ChangeControllerType(true);
            }
            // The order matters: head points and events are set before SetChannel101 reads the
            // heads and before the thumbnails are drawn from them.
            ReassertLEDPositionsAndEvents();

            SetChannel101();

            SetCaption();
            RefreshThumbnails(currentVantage);

            SimpleRepaintLightbar();
        }

        /// <summary>
        /// Recalculates every head's points and subscribes LEDChanged. Removing the handler before
        /// adding it leaves exactly one subscription on heads that were already wired.
        /// </summary>
        private void ReassertLEDPositionsAndEvents()
        {
            foreach (var lens in currentVantage.lensConfig)
            {
                foreach (var head in lens.heads)
                {
                    head.calculatePoints();
                    head.SomethingChanged -= LEDChanged;
                    head.SomethingChanged += LEDChanged;
                }
            }
        }

        /// <summary>
        /// Creates one new lens for each character of the definition, each with a clear colour. The
        /// last lens gets the last-position flag, and both end lenses get the end flag. An empty
        /// definition gives an empty array.
        /// </summary>
        private vantageLensConfig[] GetNewLensConfig(string sConfig)
        {
            vantageLensConfig[] newLensConfig = new vantageLensConfig[sConfig.Length];

            for (int i = 0; i < sConfig.Length; i++)
            {
                newLensConfig[i] = new vantageLensConfig(sConfig[i].ToString(), Utilities.LightbarColours.clear, headInformation, i == sConfig.Length - 1, (i == 0 || i == sConfig.Length - 1) ? true : false);
            }

            return newLensConfig;
        }
    }
}
