/*
 * Builds the lightbar preview image for the pursuit control and shows it in the picture box.
 * highlightItems turns the selected pattern, or one passed in, into highlight, mask and phase
 * lists that it stores on every lens, then triggers a repaint unless an animation is running.
 * repaintLightbar composes a fresh bitmap from resource images: cables, each lens placed beside
 * the previous one, matrix parts, the controller channel guide and hover decorations. It then
 * scales the result into the picture box. The helper painters share the lens positions recorded on
 * the lens configurations and the bHover and bRepainting fields, so lenses must be painted in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class ucPursuit : UserControl
    {
        #region Repaint
        /// <summary>
        /// Change the LEDs to white that are used in the selected pattern, if any. Or restore to default if no pattern is selected.
        /// </summary>
        /// <param name="PatternToHighlight"></param>
        internal void highlightItems(PatternData.PhaseChannelData PatternToHighlight = null)
        {
            // exit when there is nothing to paint on
            if (this.Visible == false || currentPursuit == null || parentForm == null)
            {
                return;
            }

            else if (parentForm.ucPatternTable.rlvPatternData.SelectedItems.Count != 1 && PatternToHighlight == null)
            {
                // With no single row selected and no pattern passed in, highlights are cleared
                // instead of computed; the branch below relies on exactly one selected row when no
                // pattern is given.
                ClearHighlightList(true);
            }
            else
            {
                // Highlight the items in LightBarConfig.highlightList in main PictureBox
                int i = 0; // Loop Var.
                // headList becomes each lens's highlightList, TempList its maskList and PhaseList
                // its phaseList.
                List<PatternData.PhaseChannelData.HeadIntensity> headList = new List<PatternData.PhaseChannelData.HeadIntensity>();
                List<PatternData.PhaseChannelData.HeadIntensity> TempList = new List<PatternData.PhaseChannelData.HeadIntensity>();
                // PhaseList holds 933 zeroed counters indexed by head number, so head numbers used
                // below must lie between 0 and 932. A head in the first list adds 1 and one in the
                // second adds 2, so 0 means neither, 1 first only, 2 second only and 3 both.
                List<short> PhaseList = Enumerable.Repeat((short)0, 933).ToList();
                List<PatternData.PhaseChannelData.HeadIntensity> onList = new List<PatternData.PhaseChannelData.HeadIntensity>();
                if (PatternToHighlight == null)
                {
                    // Exactly one row is selected here, since the earlier branch handles every
                    // other count when no pattern is passed.
                    PatternData pData = (PatternData)parentForm.ucPatternTable.rlvPatternData.SelectedItem.DataBoundItem;

                    // Phase 0 highlights the heads from getHeadList(1); any other phase uses
                    // getHeadList(3).
                    int ph = pData.getPhase();
                    if (ph == 0)
                    {
                        headList = pData.getHeadList(1, false);
                    }
                    else {
                        headList = pData.getHeadList(3, false);
                    }

                    // The first head entry's first list serves as the mask; with no head entries
                    // the mask stays an empty list.
                    if (pData.Heads.Count > 0)
                    {
                        TempList = pData.Heads[0].Heads1List;
                    }

                    onList = pData.getHeadList(1, false);

                    // Phases 0 and 1 give a null phase list; from phase 2 up the counters are
                    // filled from lists 1 and 2 of getHeadList.
                    if (ph < 2)
                    {
                        PhaseList = null;
                    }
                    else
                    {
                        for (i = 0; i < onList.Count; i++)
                        {
                            PhaseList[onList[i].Head] += 1;
                        }

                        onList = pData.getHeadList(2, false);

                        for (i = 0; i < onList.Count; i++)
                        {
                            PhaseList[onList[i].Head] += 2;
                        }
                    }
                }
                else
                {
                    headList.AddRange(PatternToHighlight.Heads1List);
                    headList.AddRange(PatternToHighlight.Heads2List);
                    // Heads present in both lists collapse to one entry per head number, keeping
                    // the first seen, which comes from Heads1List. Example: Heads1 {4, 7} and
                    // Heads2 {7, 9} give {4, 7, 9}.
                    headList = headList.GroupBy(x => x.Head).Select(x2 => x2.First()).ToList();

                    // For a mask pattern the merged heads become the mask list and nothing is
                    // highlighted.
                    if (PatternToHighlight.isMask())
                    {
                        TempList = headList;
                        headList = new List<PatternData.PhaseChannelData.HeadIntensity>();
                    }
                    onList = PatternToHighlight.Heads1List;
                    for (i = 0; i < onList.Count; i++)
                    {
                        PhaseList[onList[i].Head] += 1;
                    }

                    onList = PatternToHighlight.Heads2List;
                    // With no second list the counters are discarded: a mask pattern gets an empty
                    // list and any other pattern gets null.
                    if (onList.Count == 0)
                    {
                        if (PatternToHighlight.isMask())
                        {
                            PhaseList = new List<short>();
                        }
                        else
                        {
                            PhaseList = null;
                        }
                    }
                    else
                    {
                        for (i = 0; i < onList.Count; i++)
                        {
                            PhaseList[onList[i].Head] += 2;
                        }
                    }
                }

                // Every lens receives references to the same three lists, so a change to one
                // lens's list shows on all of them.
                for (i = 0; i < currentPursuit.lensConfiguration.Length; i++)
                {
                    currentPursuit.lensConfiguration[i].highlightList = headList;
                    currentPursuit.lensConfiguration[i].phaseList = PhaseList;
                    currentPursuit.lensConfiguration[i].maskList = TempList;
                }

                // Repaints only when an animation object exists and is idle; when LocalAnimations
                // is null the comparison is false and no repaint happens.
                if (LocalAnimations?.IsAnimating == false)
                {
                    SimpleRepaintLightbar();
                }
            }
        }

        private void SimpleRepaintLightbar()
        {
            // The returned bitmap is disposed at once, as the scaled image is already placed in
            // the picture box inside repaintLightbar; a null return is fine for using.
            using (repaintLightbar(false))
            {
            }
        }      

        /// <summary>
        /// Paint the Lightbar Image to the PictureBox.
        /// </summary>
        /// <param name="bExport">Determines if this is the Bitmap being exported for saving off purposes </param>
        /// <param name="bForceOff">Only used for the Pursuit Creator so that it doesn't render highlights in red</param>
        /// <param name="bNoChannels">Only used for the Pursuit Creator so that it doesn't render the channel list</param>
        public Bitmap repaintLightbar(bool bExport, bool bForceOff = false, bool bNoChannels = false, bool bDoingThumbnails = false)
        {
            // Skips work while another repaint or loading is in progress, when the form is
            // minimized, or when the left split panel has no width, since the picture box is sized
            // from that panel.
            if (bRepainting || bLoading || currentPursuit == null || parentForm?.WindowState == FormWindowState.Minimized || scLightbar.SplitPanels[0].Width == 0)
            {
                return null;
            }
            else if (cmbLightbars.SelectedItem == null || string.IsNullOrEmpty(cmbLightbars.SelectedItem.ToString()))
            {
                return null;
            }

            // Exports and locked pursuits show no hover decorations; this clears the shared field,
            // so it stays cleared after this call.
            if (bExport || currentPursuit.bLocked)
            {
                bHover = false;
            }

            // Set here and reset only near the end, this flag makes any nested call return null
            // instead of repainting.
            bRepainting = true;

            Point startPoint = new Point(30, 0);
            //everything starts off with the overall width of one cowl - this is the width of the front facing one
            int width = Properties.Resources.p_frontEnd0.Width * 2;

            //Add the width of each lens to the width value
            for (short i = 0; i <= thisLengthConfig.LengthDefn.Length - 1; i++)
            {
                // Each lens segment adds the width of its front image, looked up by the segment
                // type name held in LengthDefn.
                width += ((Bitmap)Properties.Resources.ResourceManager.GetObject("p_front" + thisLengthConfig.LengthDefn[i] + "0")).Width;
            }

            // The hover bracket spans this width, the lens and end widths less 30 px.
            ushort cableWidth = (ushort)(width - 30);

            // Adds gap space: one vertical gap, one horizontal gap per segment plus two, and the
            // 30 px margin on both sides. Example: three segments add iGap.Y + 5 * iGap.X + 60.
            width += iGap.Y + (iGap.X * (thisLengthConfig.LengthDefn.Length + 2)) + (startPoint.X * 2);

            // A missing or single-entry lens configuration is rebuilt from the segment list; a
            // null array is first replaced by a one-element array so the length check below
            // rebuilds it.
            if (currentPursuit.lensConfiguration == null)
            {
                currentPursuit.lensConfiguration = new lensConfig[1];
            }

            if (currentPursuit.lensConfiguration.Length <= 1)
            {
                currentPursuit.lensConfiguration = GetNewLensConfig(thisLengthConfig.LengthDefn);
            }

            // The height fits the matrix top image, the front end image, two vertical gaps and the
            // top offset; 32 bpp ARGB keeps unpainted areas transparent.
            Bitmap paintedBitmap = new Bitmap(width, Properties.Resources.p_matrixTop.Height + Properties.Resources.p_frontEnd0.Height + (iGap.Y * 2) + startPoint.Y, PixelFormat.Format32bppArgb);

            // A fitted front matrix is first painted in covered mode, before any lens, so the
            // lenses are drawn over it.
            if (currentPursuit.MatrixFrontType != 0)
            {
                PaintAspect(paintedBitmap, 2, true, bExport);
            }

            Point cablePoint = startPoint;

            // Val reads the leading number of the selected lightbar text, so text starting with
            // 1200 skips the shift while text starting with 900 or less shifts the cable by
            // cablePositionAdjustment.
            if (Microsoft.VisualBasic.Conversion.Val(cmbLightbars.SelectedItem.ToString()) <= 900d)
                cablePoint.X += cablePositionAdjustment;

            // The cable on the exit side is drawn opaque; the other side appears only while
            // hovering, at 30% opacity. The right cable is placed mirrored from the right edge by
            // the same offset.
            if (currentPursuit.CableExitLeft)
            {
                PaintBitmapToBitmap(ref paintedBitmap, Properties.Resources.CableLeft, cablePoint, false);
                if (bHover)
                    PaintBitmapToBitmap(ref paintedBitmap, Properties.Resources.CableRight, new Point(paintedBitmap.Width - Properties.Resources.CableRight.Width - cablePoint.X, cablePoint.Y), true);
            }
            else
            {
                if (bHover)
                    PaintBitmapToBitmap(ref paintedBitmap, Properties.Resources.CableLeft, cablePoint, true);
                PaintBitmapToBitmap(ref paintedBitmap, Properties.Resources.CableRight, new Point(paintedBitmap.Width - Properties.Resources.CableRight.Width - cablePoint.X, cablePoint.Y), false);
            }

            // Order matters: each lens after the first is placed from the lensPosition its
            // predecessor recorded, and its heads are drawn right after it is placed.
            for (short i = 0; i <= currentPursuit.lensConfiguration.Length - 1; i++)
            {
                if (i == 0) // initial lens
                {
                    // The first lens gets explicit points: its front at the start point and its
                    // top one front-end height plus a vertical gap lower.
                    PaintFirstAspect(ref currentPursuit.lensConfiguration[i], paintedBitmap, new Point[] { startPoint, new Point(width - Properties.Resources.p_frontEnd0.Width, startPoint.Y), new Point(startPoint.X, Properties.Resources.p_frontEnd0.Height + iGap.Y + startPoint.Y) });
                }
                else // subsequent lenses, being painted relative to the previous one
                {
                    PaintAspect(ref currentPursuit.lensConfiguration[i], paintedBitmap, currentPursuit.lensConfiguration[i - 1].lensPosition);
                }

                currentPursuit.lensConfiguration[i].drawHeads(paintedBitmap, LocalAnimations?.IsAnimating ?? false, false, bHover, bForceOff, bNoChannels);
            }

            // Matrix parts are painted after the lenses, rear then front, and also appear while
            // hovering so an empty slot shows as a faded outline.
            if (currentPursuit.MatrixRearType != 0 || bHover)
            {
                PaintAspect(paintedBitmap, 1, false, bExport);
            }
            if (currentPursuit.MatrixFrontType != 0 || bHover)
            {
                PaintAspect(paintedBitmap, 2, false, bExport);
            }

            //To draw the channels list
            headConfig a2 = new headConfig();
            var g2 = Graphics.FromImage(paintedBitmap);

            // The channel guide appears in the GUI view, or whenever bForceOff is set, provided
            // the ShowControllerGuide setting is on.
            if ((!bExport | bForceOff) && Properties.Settings.Default.ShowControllerGuide) // if GUI 
            {
                // The guide box is 490 by 70, placed below the rear and top images and centred 10
                // px left of the bitmap middle.
                Rectangle controlRect = new Rectangle(0, Convert.ToInt32(Properties.Resources.v_rearLE.Height + Properties.Resources.v_topLE.Height / 3d + 90d), 490, 70);
                controlRect.X = (width - controlRect.Width) / 2 - 10;
                Rectangle controlRect2 = new Rectangle();

                // With a second controller the two boxes move apart: the first to x = 130 and the
                // second 150 px in from the right edge.
                if (NeedsSecondController)
                {
                    controlRect2 = controlRect;
                    controlRect.X = 130;
                    controlRect2.X = width - controlRect2.Width - 150;
                    g2.FillRectangle(Brushes.GhostWhite, controlRect2);
                }

                g2.FillRectangle(Brushes.GhostWhite, controlRect);
                int YValue = controlRect.Y + controlRect.Height - 15;
                // YOffset is the horizontal distance between the two boxes; it is used only when a
                // second controller is drawn.
                int YOffset = controlRect2.X - controlRect.X;

                {
                    // Channels run right to left: column b sits Width / 16 * b in from the box's
                    // right edge, plus 15 px. With width 490, channel 1 lands about 474 px into
                    // the box and channel 16 about 15 px in. The upper row shows b + 16 at 35 px
                    // higher, and the second controller shows 101 to 132.
                    for (int b = 1; b <= 16; b++)
                    {
                        int channelNum = 100 + b;
                        Point cPoint = new Point(Convert.ToInt32(controlRect.X - (controlRect.Width / 16d * b) + controlRect.Width) + 15, YValue);
                        
                        // Each channel is highlighted or masked by looking up a HeadIntensity with
                        // that number in the first lens's lists, matched by that type's equality;
                        // it counts as on only while animating and when CheckChannel finds it.
                        a2.drawChannel(g2, b.ToString(), cPoint, currentPursuit.lensConfiguration[0].highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(b, 100, "")), currentPursuit.lensConfiguration[0].maskList.Contains(new PatternData.PhaseChannelData.HeadIntensity(b, 100, "")), (LocalAnimations?.IsAnimating ?? false) && CheckChannel(b, currentPursuit.lensConfiguration[0].onList), false, currentPursuit.lensConfiguration[0].phaseList, true);
                        a2.drawChannel(g2, (b + 16).ToString(), new Point(cPoint.X, cPoint.Y - 35), currentPursuit.lensConfiguration[0].highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(b + 16, 100, "")), currentPursuit.lensConfiguration[0].maskList.Contains(new PatternData.PhaseChannelData.HeadIntensity(b + 16, 100, "")), (LocalAnimations?.IsAnimating ?? false) && CheckChannel(b + 16, currentPursuit.lensConfiguration[0].onList), false, currentPursuit.lensConfiguration[0].phaseList, true);

                        if (NeedsSecondController)
                        {
                            cPoint.X += YOffset;
                            a2.drawChannel(g2, channelNum.ToString(), cPoint, currentPursuit.lensConfiguration[0].highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelNum, 100, "")), currentPursuit.lensConfiguration[0].maskList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelNum, 100, "")), (LocalAnimations?.IsAnimating ?? false) && CheckChannel(channelNum, currentPursuit.lensConfiguration[0].onList), false, currentPursuit.lensConfiguration[0].phaseList, true);
                            a2.drawChannel(g2, (channelNum + 16).ToString(), new Point(cPoint.X, cPoint.Y - 35), currentPursuit.lensConfiguration[0].highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelNum + 16, 100, "")), currentPursuit.lensConfiguration[0].maskList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelNum + 16, 100, "")), (LocalAnimations?.IsAnimating ?? false) && CheckChannel(channelNum + 16, currentPursuit.lensConfiguration[0].onList), false, currentPursuit.lensConfiguration[0].phaseList, true);
                        }
                    }

                }
            }

            a2.Dispose();

            // From here we handle hover elements, solar, etc.
            if ((bHover | bExport) && !bDoingThumbnails) // draw cable and label
            {
                // Hover or export draws a bracket over the cable width with short slanted ends and
                // the lightbar name centred above it; thumbnails leave it out.
                Point hPoint = new Point(startPoint.X + 10, startPoint.Y + 20);
                g2.DrawLine(hoverPen, hPoint.X, hPoint.Y, hPoint.X + cableWidth, hPoint.Y);
                g2.DrawLine(hoverPen, hPoint.X, hPoint.Y, hPoint.X + 30, hPoint.Y - 10);
                g2.DrawLine(hoverPen, hPoint.X + 30, hPoint.Y - 10, hPoint.X + 30, hPoint.Y);
                g2.DrawLine(hoverPen, hPoint.X + cableWidth, hPoint.Y, hPoint.X + cableWidth - 30, hPoint.Y - 10);
                g2.DrawLine(hoverPen, hPoint.X + cableWidth - 30, hPoint.Y - 10, hPoint.X + cableWidth - 30, hPoint.Y);

                using (GraphicsPath g3 = new GraphicsPath())
                {
                    g2.SmoothingMode = SmoothingMode.AntiAlias;
                    // The text becomes a path so its bounds can size a light grey backing box,
                    // padded 16 px sideways and 6 px vertically, before the text is filled over
                    // it.
                    g3.AddString(cmbLightbars.Text, hoverFont, 0, 26f, new Point(Convert.ToInt32(hPoint.X + cableWidth / 2d), hPoint.Y - 2), hoverStringFormat);
                    var r = g3.GetBounds();
                    r.Inflate(16.0f, 6.0f);
                    g2.FillRectangle(Brushes.LightGray, r);
                    g2.FillPath(Brushes.Black, g3);
                }
            }

            // The day/night icon is solid when auto dimming is on, faded only while hovering, and
            // absent otherwise.
            if (cbAutoDimEnabled.Checked) // Has Dimmer Enabled
            {
                g2.DrawImage(Properties.Resources.daynight, new Point(startPoint.X + 60, startPoint.Y + 20));
            }
            else if (bHover) // Mouse above it, B/W the Image.
            {
                PaintAlphaGraphic(ref g2, Properties.Resources.daynight, new Point(startPoint.X + 60, startPoint.Y + 20));
            }

            // The direction arrow is left out while the parent form is saving, when channels are
            // suppressed, and when there is no parent form.
            if (parentForm?.bSaving == false && !bNoChannels)
            {
                using (Bitmap directionBmp = (Bitmap)Properties.Resources.ResourceManager.GetObject("p_direction"))
                {
                    PaintBitmapToBitmap(ref paintedBitmap, directionBmp, new Point(Convert.ToInt32(width / 2d - directionBmp.Width / 2d - 10d), Properties.Resources.p_frontEnd0.Height + iGap.Y + startPoint.Y - 6), false);
                }
            }

            // The picture box takes the panel height less 10 px and a width that keeps the bitmap
            // aspect; if that is too wide it is fitted to the panel width instead. Example: a 2000
            // by 400 bitmap in an 800 by 210 panel gives 1000 by 200, which exceeds 790, so it
            // becomes 790 by 158.
            pbLightbar.Height = scLightbar.SplitPanels[0].Height - 10;
            pbLightbar.Width = Convert.ToInt32(pbLightbar.Height / (double)paintedBitmap.Height * paintedBitmap.Width);
            if (pbLightbar.Width > scLightbar.SplitPanels[0].Width - 10)
            {
                pbLightbar.Height = Convert.ToInt32((scLightbar.SplitPanels[0].Width - 10) / (double)pbLightbar.Width * pbLightbar.Height);
                pbLightbar.Width = scLightbar.SplitPanels[0].Width - 10;
            }

            // resizeRatio records the display scale, 0.395 in that example; it positions the combo
            // box below and stays in the field afterwards.
            resizeRatio = Convert.ToDecimal(pbLightbar.Width / (double)paintedBitmap.Width);

            g2.Dispose();

            bRepainting = false;
            // An export taken while no animation runs returns the full-size bitmap and leaves the
            // picture box untouched; otherwise a scaled copy is shown and the full bitmap is still
            // returned to the caller.
            if (bExport && LocalAnimations?.IsAnimating != true)
            {
                return paintedBitmap;
            }
            else
            {
                // The old image is swapped out before it is disposed, so the picture box never
                // holds a disposed image.
                Image oldImage = pbLightbar.Image;
                pbLightbar.Image = Utilities.createNewThumbImage(paintedBitmap, new Size(pbLightbar.Width, pbLightbar.Height));
                oldImage?.Dispose();
                pbLightbar.Left = Convert.ToInt32(Math.Max((scLightbar.SplitPanels[0].Width - pbLightbar.Width) / 2d, 0d));
                cmbLightbars.Location = new Point(Convert.ToInt32((pbLightbar.Left + pbLightbar.Width / 2d) - (cmbLightbars.Width / 2d) - 4d), Convert.ToInt32((startPoint.Y + 21 - (cmbLightbars.Height / 2d)) * (double)resizeRatio));
                return paintedBitmap;
            }
        }
    
        /// <summary>
        /// Returns true when any non-empty inner list holds an entry for channel c; a null outer
        /// list gives false.
        /// </summary>
        private bool CheckChannel(int c, List<List<PatternData.PhaseChannelData.HeadIntensity>> onList)
        {
            if(onList != null)
            {
                foreach(List<PatternData.PhaseChannelData.HeadIntensity> list in onList)
                {
                    if(list.Count > 0)
                    {
                        if(list.Contains(new PatternData.PhaseChannelData.HeadIntensity(c,100,"")))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void PaintFirstAspect(ref lensConfig lens, Bitmap bTargetBitmap, Point[] posns)
        {
            // Image names combine the lens type with, for the front, its colour as a number; the
            // first lens never uses the flipped variants.
            Graphics g = Graphics.FromImage(bTargetBitmap);

            g.DrawImage((Bitmap)Properties.Resources.ResourceManager.GetObject("p_front" + lens.sType + ((sbyte)lens.colour).ToString()), posns[0]);
            g.DrawImage((Bitmap)Properties.Resources.ResourceManager.GetObject("p_top" + lens.sType), posns[2]);

            // Recording these locations is what lets the next lens be placed beside this one.
            lens.lensPosition[0].Location = posns[0];
            lens.lensPosition[2].Location = posns[2];

            // Paint Solar
            PaintSolarAndGsync(lens, 1, ref g);

            // Only type L lenses have a second solar position.
            if (string.Equals(lens.sType, "L"))
            {
                PaintSolarAndGsync(lens, 2, ref g);
            }

            g.Dispose();
        }

        /// <summary>
        ///     Paint rear and/or front "matrix" aspects of the lightbar
        /// </summary>
        private void PaintAspect(Bitmap bTargetBitmap, byte matrixPosition, bool bCovered, bool bExport)
        {
            // Nothing is drawn when the length configuration has no matrix.
            if (!thisLengthConfig.MatrixEnabled)
                return;

            Graphics g = Graphics.FromImage(bTargetBitmap);
            // Matrix parts are positioned from the last lens's front rectangle at index 0 and top
            // rectangle at index 2: half their right edge less the image width, minus seven
            // horizontal gaps.
            Rectangle[] testB = currentPursuit.lensConfiguration[currentPursuit.lensConfiguration.Length - 1].lensPosition;
            Point rearVLocation = new Point(Convert.ToInt32((Convert.ToInt32(testB[0].Right - Properties.Resources.p_matrixRear.Width) / 2d) - iGap.X * 7), testB[0].Y);
            Point frontLocation = new Point(Convert.ToInt32((testB[2].Right - Properties.Resources.p_matrixTop.Width) / 2d - iGap.X * 7), testB[2].Y);
            // The indicator bar is 4 px high, inset 20 px on each side and starts 24 px above the
            // top image.
            Rectangle Indicator = new Rectangle(frontLocation.X + 20, frontLocation.Y - 24, Properties.Resources.p_matrixTop.Width - 40, 4);

            // Covered mode draws only the matrix front image, as an underlay before the lenses.
            if (bCovered)
            {
                g.DrawImage(Properties.Resources.p_matrixFront, rearVLocation);
            }
            else
            {
                if (matrixPosition == 1)
                {
                    // An empty rear slot shows as a faded top image while hovering.
                    if (currentPursuit.MatrixRearType == 0 && bHover)
                    {
                        PaintAlphaGraphic(ref g, Properties.Resources.p_matrixTop, frontLocation);
                    }
                    else
                    {
                        // A fitted rear matrix is faded while hovering or exporting and drawn
                        // solid otherwise; the top image and a coloured bar follow, red for the
                        // Red type and orange for any other.
                        if (currentPursuit.MatrixRearType != 0 && (bHover | bExport))
                        {
                            PaintAlphaGraphic(ref g, Properties.Resources.p_matrixRear, rearVLocation);
                        }
                        else
                        {
                            g.DrawImage(Properties.Resources.p_matrixRear, rearVLocation);
                        }

                        g.DrawImage(Properties.Resources.p_matrixTop, frontLocation);
                        // The bar moves to 6 px above the bottom of the top image.
                        Indicator.Y = frontLocation.Y + Properties.Resources.p_matrixTop.Height - 6;

                        if (currentPursuit.MatrixRearType == Serialise.MatrixType.Red)
                        {
                            g.FillRectangle(new SolidBrush(Color.Red), Indicator);
                        }
                        else
                        {
                            g.FillRectangle(new SolidBrush(Color.Orange), Indicator);
                        }
                    }
                }
                else
                {
                    Bitmap newMatrix = Properties.Resources.p_matrixTop;
                    // The front matrix uses the top image flipped vertically and raised 1.3
                    // vertical gaps above the last lens top; the bar keeps the position worked out
                    // before this move.
                    newMatrix.RotateFlip(RotateFlipType.RotateNoneFlipY);
                    frontLocation.Y = Convert.ToInt32(testB[2].Y - iGap.Y * 1.3);

                    if (currentPursuit.MatrixFrontType == 0 && bHover)
                    {
                        PaintAlphaGraphic(ref g, newMatrix, frontLocation);
                    }
                    else
                    {
                        g.DrawImage(newMatrix, frontLocation);

                        if (currentPursuit.MatrixFrontType == Serialise.MatrixType.Red)
                        {
                            g.FillRectangle(new SolidBrush(Color.Red), Indicator);
                        }
                        else
                        {
                            g.FillRectangle(new SolidBrush(Color.Orange), Indicator);
                        }
                    }

                    newMatrix.Dispose();
                }
            }

            g.Dispose();
        }

        /// <summary>
        /// Paint the lens to the lightbar picturebox at the Relative Position.
        /// </summary>
        private void PaintAspect(ref lensConfig lens, Bitmap bTargetBitmap, Rectangle[] posns)
        {
            Graphics g = Graphics.FromImage(bTargetBitmap);

            Bitmap bFront = (Bitmap)Properties.Resources.ResourceManager.GetObject("p_front" + lens.sType + ((sbyte)lens.colour).ToString() + (lens.bFlipped ? "F" : ""));
            // Each later lens starts one horizontal gap right of its predecessor's rectangle at
            // the same height, with front and top placed separately; a flipped lens uses the
            // images suffixed F.
            Rectangle nBitmap = GetSize(bFront, new Point(posns[0].Right, posns[0].Y), false);
            lens.lensPosition[0].Location = new Point(nBitmap.X, nBitmap.Y);
            g.DrawImage(bFront, nBitmap);
            // The front image is released once drawn; the top image is kept until the solar icons
            // are painted.
            bFront.Dispose();

            // Top @ 2
            Bitmap bTop = (Bitmap)Properties.Resources.ResourceManager.GetObject("p_top" + lens.sType + (lens.bFlipped ? "F" : ""));
            nBitmap = GetSize(bTop, new Point(posns[2].Right, posns[2].Y), false);
            lens.lensPosition[2].Location = new Point(nBitmap.X, nBitmap.Y);
            g.DrawImage(bTop, nBitmap);

            PaintSolarAndGsync(lens, 1, ref g);

            if (lens.sType == "L")
                PaintSolarAndGsync(lens, 2, ref g);

            bTop.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Returns a rectangle of the bitmap's size shifted one horizontal gap from startPoint, to
        /// the left when reversed and to the right otherwise.
        /// </summary>
        private Rectangle GetSize(Bitmap bitmap, Point startPoint, bool bReversed)
        {
            if (bReversed)
            {
                return new Rectangle(startPoint.X - iGap.X, startPoint.Y, bitmap.Width, bitmap.Height);
            }
            else
            {
                return new Rectangle(startPoint.X + iGap.X, startPoint.Y, bitmap.Width, bitmap.Height);
            }
        }

        private void PaintAlphaGraphic(ref Graphics g, Bitmap bmp, Point posn)
        {
            // Scaling only the alpha component by 0.3 draws the image at 30% opacity with its
            // colours unchanged.
            ColorMatrix alphaMatrix = new ColorMatrix { Matrix33 = 0.3f };

            using (ImageAttributes alphaAttributes = new ImageAttributes())
            {
                alphaAttributes.SetColorMatrix(alphaMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                g.DrawImage(bmp, new Rectangle(posn.X, posn.Y, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, alphaAttributes);
            }
        }

        /// <summary>
        /// Paint a bitmap to another bitmap.
        /// </summary>
        private void PaintBitmapToBitmap(ref Bitmap bTargetBitmap, Bitmap bBitmapToPaint, Point posn, bool alpha)
        {
            Graphics g = Graphics.FromImage(bTargetBitmap);
            if (alpha)
            {
                PaintAlphaGraphic(ref g, bBitmapToPaint, posn);
            }
            else
            {
                g.DrawImage(bBitmapToPaint, posn);
            }

            g.Dispose();
        }

        private void PaintSolarAndGsync(lensConfig shell, byte Index, ref Graphics g)
        {
            // Nothing is drawn when solar is disabled for this length.
            if (!thisLengthConfig.SolarEnabled) return;

            // Point for the location of the Sun
            Point sunLocation = new Point(0, shell.lensPosition[2].Y + 98);
            bool bDraw = false;
            // When the GSync sits at this index its position serves as the state and the GSync
            // icon is used; otherwise solarOn decides and the solar icon is used.
            short solarState = shell.GSyncPosition == Index ? shell.GSyncPosition : shell.solarOn;

            // S and End lenses show one icon, and only state 1 draws it. L lenses read the state
            // as bits, 1 for the first position near the left and 2 for the second just right of
            // the middle; solarOn 3 draws both, 2 only the second.
            switch (shell.sType)
            {
                case "S":
                    {
                        if (solarState == 1 || bHover)
                            sunLocation.X = shell.lensPosition[2].X + 12;
                        if (solarState == 1)
                            bDraw = true;

                        break;
                    }
                case "L":
                    {
                        if (solarState != 0 || bHover)
                        {
                            if (Index == 1)
                                sunLocation.X = shell.lensPosition[2].X + 13;
                            else
                                sunLocation.X = Convert.ToInt32(shell.lensPosition[2].X + shell.lensPosition[2].Width / 2d + 6d);
                        }
                        if ((solarState & Index) == Index)
                            bDraw = true;
                        break;
                    }
                case "End":
                    {
                        if (solarState == 1 || bHover)
                        {
                            // End lenses place the icon 13 px in when flipped and 169 px in
                            // otherwise.
                            if (shell.bFlipped)
                                sunLocation.X = shell.lensPosition[2].X + 13;
                            else
                                sunLocation.X = shell.lensPosition[2].X + 169;
                        }
                        if (solarState == 1)
                            bDraw = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // Draw the sun.
            if (sunLocation.X != 0)
            {
                // An X of 0 means no position was chosen; a positioned but inactive icon shows
                // faded only while hovering.
                if (bHover && !bDraw)
                {
                    PaintAlphaGraphic(ref g, shell.GSyncPosition == Index ? Properties.Resources.p_gsync : Properties.Resources.p_solar, sunLocation);
                }
                else if(bDraw)
                    g.DrawImage(shell.GSyncPosition == Index ? Properties.Resources.p_gsync : Properties.Resources.p_solar, sunLocation);
            }
        }

        #endregion

        #region Misc

        /// <summary>
        /// turns animation off if its on, for the benefit of checking dimming
        /// functionality prior to export, does not restart animation on its own.
        /// </summary>
        internal void animationOff()
        {
            // Turns animation off only when an animation object exists and is running; a null
            // object is ignored.
            if (LocalAnimations?.IsAnimating ?? false)
            {
                LocalAnimations.AnimationOff(true);
            }
        }

        internal void resetAnimations(ref TextSizableRadListView PatternListControl)
        {
            // LocalAnimations must exist here; it is stopped before being replaced by one bound to
            // the given list and the parent form's patterns.
            LocalAnimations.AnimationOff(false);
            {
                LocalAnimations = null;
                LocalAnimations = new Animation(PatternListControl, this, parentForm.patterns);
            }

            // Checked items restart playback; with none, animation stays off and the highlights
            // and lightbar are refreshed.
            if (PatternListControl.CheckedItems.Count > 0)
            {
                LocalAnimations.RestartAnimation();
            }
            else
            {
                LocalAnimations.AnimationOff(true);
                highlightItems();
                repaintLightbar(false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only when disposing from code, then lets the base
            // control dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
