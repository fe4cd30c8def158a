/*
 * Renders a lightbar preview into an off-screen 32bpp bitmap by layering the message display
 * backing, the cable exits, each lens aspect with its heads, the message display covers, an
 * optional controller channel guide, hover annotations and a direction marker. repaintLightbar
 * drives the pass: it sizes the canvas from the selected length definition. PaintFirstAspect then
 * places the first lens, and PaintAspect chains each later lens off the positions the previous one
 * recorded. Finally the picture box is scaled and given a thumbnail. The bRepainting flag blocks
 * re-entry and is cleared before every normal return once set. LocalAnimations decides which
 * channels draw as on, and resetAnimations rebuilds it and repaints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix
{
	public partial class ucVantage : UserControl
	{
		/// <summary>
		/// Returns null without drawing while a repaint or load is running, with no current
		/// vantage, while the form is minimized, while the lightbar panel has zero width, or with
		/// no length selected. An export that is not animating gets the full-size bitmap back
		/// without touching the on-screen picture box.
		/// </summary>
		public System.Drawing.Bitmap repaintLightbar(bool bExport, bool bForceOff = false, bool bNoChannels = false, bool bDoingThumbnails = false)
		{
			if (bRepainting == true || bLoading == true || currentVantage == null || parentForm?.WindowState == System.Windows.Forms.FormWindowState.Minimized || scLightbar.SplitPanels[0].Width == 0) return null;
			if (cmbLength.SelectedItem == null || string.IsNullOrEmpty(cmbLength.SelectedItem.ToString())) return null;
			// Exported and locked drawings drop the hover extras: the ghosted cable exit, the
			// translucent covers and the dimension label.
			if (bExport || currentVantage.bLocked) bHover = false;
			bRepainting = true;
			var iOuterGap = new System.Drawing.Point(30, 0);
			var vLength = (ucVantage.VantageLength)cmbLength.SelectedItem;
			var sLength = vLength.LengthDefn;

			var iSize = 0;
			// work out spaces needed
			var shellImage = sLength[0] == 'L' ? Properties.Resources.v_rearLE : Properties.Resources.v_rearSE;
			var bEndSize = shellImage.Size;

			// Each interior character names a resource v_rear{char} whose width is added. Example:
			// four characters, ends 100 wide and interiors 150 and 200, sum to 100+150+200+100 =
			// 550.
			for (var x = 0; x < sLength.Length; x++)
			{
				if (x == 0 || x == (sLength.Length - 1)) iSize += bEndSize.Width;
				else iSize += ((System.Drawing.Bitmap)Properties.Resources.ResourceManager.GetObject(string.Format("v_rear{0}", sLength[x]))).Width;
			}

			// Taken before gaps and margins are added, so the hover dimension line spans only the
			// shell images.
			var iMsgDisplayWidth = (ushort)(iSize - 30);
			// Example: shell width 600, five segments and iGap (4, 8) give 600 + 8 + 20 + 60 =
			// 688.
			iSize += iGap.Y + iGap.X * sLength.Length + iOuterGap.X * 2;

			if (currentVantage.lensConfig == null) currentVantage.lensConfig = new vantageLensConfig[1];
			// A missing or single-entry lens config is replaced by a fresh one built from the
			// length definition, so the lensConfig loop below has an entry per aspect.
			if (currentVantage.lensConfig.Length <= 1) currentVantage.lensConfig = GetNewLensConfig(sLength);

			// Height is the end cap plus a top view plus four vertical gaps, the outer Y margin
			// and 30 pixels.
			var bTargetBitmap = new Bitmap(iSize, bEndSize.Height + Properties.Resources.v_topLE.Height + iGap.Y * 4 + iOuterGap.Y + 30, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			// Paint Messsage Display background black first, then don't do it again, paint translucent covers in place where they are covered
			if (currentVantage.MessageDisplayFrontType != Serialise.MatrixType.None)
				PaintMessageDisplay(bTargetBitmap, false, true, bExport);

			// X is 30 - 220 = -190, so the left cable image starts off-canvas and only its end
			// shows. The right cable mirrors this with +185.
			var ptCableLeft = new Point(iOuterGap.X - 220, iOuterGap.Y - 17);
			var ptCableRight = new Point(bTargetBitmap.Width - Properties.Resources.CableRight.Width - iOuterGap.X + 185, ptCableLeft.Y);

			// draw cable exits and retain positions
			if (currentVantage.CableExitLeft)
			{
				// The chosen exit is drawn solid, and the other side is drawn translucent only
				// under hover.
				PaintBitmapToBitmap(ref bTargetBitmap, Properties.Resources.CableLeft, ptCableLeft, false);
				if (bHover) PaintBitmapToBitmap(ref bTargetBitmap, Properties.Resources.CableRight, ptCableRight, true);
			}
			else
			{
				if (bHover) PaintBitmapToBitmap(ref bTargetBitmap, Properties.Resources.CableLeft, ptCableLeft, true);
				PaintBitmapToBitmap(ref bTargetBitmap, Properties.Resources.CableRight, ptCableRight, false);
			}
			// Treated as not animating when LocalAnimations is null.
			var animating = LocalAnimations?.IsAnimating ?? false;

			// paint the fixtures so that the lens projects onto the head
			for (var x = 0; x < currentVantage.lensConfig.Length; x++)
			{
				// The first aspect gets absolute points: [0] rear row at the outer margin, [1]
				// right end, [2] top row below the end cap and two gaps. Later aspects read the
				// previous entry's lensPosition, so this loop must run in order.
				if (x == 0) PaintFirstAspect(ref currentVantage.lensConfig[x], bTargetBitmap, new[] { iOuterGap, new Point(iSize - bEndSize.Width, iOuterGap.Y), new Point(iOuterGap.X, bEndSize.Height + iGap.Y * 2 + iOuterGap.Y) });
				else PaintAspect(ref currentVantage.lensConfig[x], bTargetBitmap, currentVantage.lensConfig[x - 1].lensPosition);

				// head positions are set during above paint, paint head onto lens
				currentVantage.lensConfig[x].drawHeads(bTargetBitmap, animating, false, bHover, bForceOff, bNoChannels);
			}


			// paint Message Display onto fixture so translucent covers can be seen
			if (currentVantage.MessageDisplayRearType != Serialise.MatrixType.None || bHover == true)
				PaintMessageDisplay(bTargetBitmap, true, false, bExport);
			// The front display is repainted over the fixtures, and also under hover so an absent
			// panel shows ghosted.
			if (currentVantage.MessageDisplayFrontType != Serialise.MatrixType.None || bHover == true)
				PaintMessageDisplay(bTargetBitmap, false, false, bExport);

			// Used only for drawChannel in the guide below, and disposed on both the early return
			// and the normal path.
			var ClsHeads = new vantageHeadConfig();
			var gfxTarget = Graphics.FromImage(bTargetBitmap);


			// draw the controller channel guide

			if (!bDoingThumbnails && (bExport == true || ((!bExport | bForceOff) && parentForm?.tsbGuide.Visible == true && parentForm?.tsbGuide.Checked == true)))
			{
				// doing guide for rear TOP ONLY
				ChannelGuideRect = new Rectangle(0, currentVantage.lensConfig[0].lensPosition[2].Y + Properties.Resources.v_topL.Height / 2 - 30, currentVantage.UseShortController == true ? 320 : 490, 60);
				// Centres the guide on the canvas, shifted 18 left. Example: canvas 688, long
				// controller 490 wide, gives (688 - 490) / 2 - 18 = 81.
				ChannelGuideRect.X = Convert.ToInt32((iSize - ChannelGuideRect.Width) / 2) - 18;
				var ChannelGuideRect2 = new Rectangle();
				var bController2Overlap = false;

				// With two controllers the first sits at X 138 and the second is 175 from the
				// right edge. They count as overlapping when the second starts at or before the
				// first ends.
				if (NeedsSecondController == true)
				{
					ChannelGuideRect2 = ChannelGuideRect;
					ChannelGuideRect.X = 138;
					ChannelGuideRect2.X = iSize - ChannelGuideRect2.Width - 175;
					gfxTarget.FillRectangle(Brushes.GhostWhite, ChannelGuideRect2);
					if (ChannelGuideRect2.X <= ChannelGuideRect.X + ChannelGuideRect.Width)
					{
						// controllers will overlap
						bController2Overlap = true;
						gfxTarget.FillRectangle(Brushes.LightPink, ChannelGuideRect);
						// When the form reports this, the bitmap is returned as it stands. No
						// channels, hover label, scaling or picture box update happen on that
						// path.
						if (parentForm.EnsureControllerGuideVisible())
						{
							ClsHeads.Dispose();
							gfxTarget.Dispose();
							bRepainting = false;
							return bTargetBitmap;
						}
					}
					else gfxTarget.FillRectangle(Brushes.GhostWhite, ChannelGuideRect);
				}
				else gfxTarget.FillRectangle(Brushes.GhostWhite, ChannelGuideRect);

				// draw equal-sized areas across the guide
				var ControllerY = ChannelGuideRect.Y + 20;
				// Short controllers use 10 segments, long ones 14. Example: 490 / 14 = 35 pixels
				// each.
				int iSegments = currentVantage.UseShortController == true ? 10 : 14;
				var iSegmentSize = ChannelGuideRect.Width / iSegments;
				var iValue = 0;
				if (bController2Overlap && bHover == true) gfxTarget.DrawString("Design width too small for controllers.", new Font(hoverFont, 12), Brushes.Black, ChannelGuideRect.Location);

				// Top row numbering: i = 1, 2, 3 give 25, 23, 21. i = 4 gives 0 and is left blank.
				// i ≥ 5 gives 1 upward, reaching 10 for long and 6 for short.
				for (var i = 1; i <= iSegments; i++)
				{
					iValue = 0;
					if (i < 4) iValue = 25 - (i - 1) * 2;
					if (i > 4) iValue = i - 4;
					if (iValue > 0)
					{
						var curSegmentPoint = new Point(Convert.ToInt32(ChannelGuideRect.X - 16 + iSegmentSize * i), ControllerY);
						// Highlight and mask state come from the first lens config. A channel
						// shows as on only while animating and present in some step of its onList.
						if (!bController2Overlap) ClsHeads.drawChannel(gfxTarget, iValue.ToString(), curSegmentPoint, currentVantage.lensConfig[0].highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(iValue, 100)), currentVantage.lensConfig[0].maskList.Contains(new PatternData.PhaseChannelData.HeadIntensity(iValue, 100)), (animating && CheckChannel(iValue, currentVantage.lensConfig[0].onList)), false, currentVantage.lensConfig[0].phaseList, true);
						if (NeedsSecondController == true)
						{
							// Second controller channels are the same numbers plus 100, shifted by
							// the distance between the two guide rectangles.
							iValue += 100;
							curSegmentPoint.X += (ChannelGuideRect2.X - ChannelGuideRect.X);
							ClsHeads.drawChannel(gfxTarget, iValue.ToString(), curSegmentPoint, currentVantage.lensConfig[0].highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(iValue, 100)), currentVantage.lensConfig[0].maskList.Contains(new PatternData.PhaseChannelData.HeadIntensity(iValue, 100)), (animating && CheckChannel(iValue, currentVantage.lensConfig[0].onList)), false, currentVantage.lensConfig[0].phaseList, true);
						}
					}
				}

				// do bottom half
				ControllerY = ChannelGuideRect.Y + ChannelGuideRect.Height - 20;
				for (var i = 1; i <= iSegments; i++)
				{
					iValue = 0;
					// Bottom row: i = 1, 2, 3 give 26, 24, 22. From i = 5 long runs 20 down to 11
					// and short runs 12 down to 7, so the two rows together cover every number
					// once.
					if (i < 4) iValue = 26 - (i - 1) * 2;
					if (i > 4) iValue = currentVantage.UseShortController == true ? 17 - i : 25 - i;
					if (iValue > 0)
					{
						var curSegmentPoint = new Point(Convert.ToInt32(ChannelGuideRect.X - 16 + iSegmentSize * i), ControllerY);
						if (!bController2Overlap) ClsHeads.drawChannel(gfxTarget, iValue.ToString(), curSegmentPoint, currentVantage.lensConfig[0].highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(iValue, 100)), currentVantage.lensConfig[0].maskList.Contains(new PatternData.PhaseChannelData.HeadIntensity(iValue, 100)), (animating && CheckChannel(iValue, currentVantage.lensConfig[0].onList)), false, currentVantage.lensConfig[0].phaseList, true);
						if (NeedsSecondController == true)
						{
							iValue += 100;
							curSegmentPoint.X += (ChannelGuideRect2.X - ChannelGuideRect.X);
							ClsHeads.drawChannel(gfxTarget, iValue.ToString(), curSegmentPoint, currentVantage.lensConfig[0].highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(iValue, 100)), currentVantage.lensConfig[0].maskList.Contains(new PatternData.PhaseChannelData.HeadIntensity(iValue, 100)), (animating && CheckChannel(iValue, currentVantage.lensConfig[0].onList)), false, currentVantage.lensConfig[0].phaseList, true);
						}
					}
				}

				// After this ChannelGuideRect spans both guides. A zero width means no second
				// controller was laid out.
				if (ChannelGuideRect2.Width > 0) ChannelGuideRect = Rectangle.Union(ChannelGuideRect, ChannelGuideRect2);
			}

			ClsHeads.Dispose();

			// | binds tighter than &&, so this reads (bHover or bExport) and not doing thumbnails.
			if (bHover | bExport && !bDoingThumbnails)
			{
				var ptMsgDisplayCenter = new Point(iOuterGap.X + 10, iOuterGap.Y + 20);
				// Draws a horizontal line across the message display width with a slanted tick and
				// a vertical stop at each end, forming arrowheads.
				gfxTarget.DrawLine(hoverPen, ptMsgDisplayCenter.X, ptMsgDisplayCenter.Y, ptMsgDisplayCenter.X + iMsgDisplayWidth, ptMsgDisplayCenter.Y);
				gfxTarget.DrawLine(hoverPen, ptMsgDisplayCenter.X, ptMsgDisplayCenter.Y, ptMsgDisplayCenter.X + 30, ptMsgDisplayCenter.Y - 10);
				gfxTarget.DrawLine(hoverPen, ptMsgDisplayCenter.X + 30, ptMsgDisplayCenter.Y - 10, ptMsgDisplayCenter.X + 30, ptMsgDisplayCenter.Y);
				gfxTarget.DrawLine(hoverPen, ptMsgDisplayCenter.X + iMsgDisplayWidth, ptMsgDisplayCenter.Y, ptMsgDisplayCenter.X + iMsgDisplayWidth - 30, ptMsgDisplayCenter.Y - 10);
				gfxTarget.DrawLine(hoverPen, ptMsgDisplayCenter.X + iMsgDisplayWidth - 30, ptMsgDisplayCenter.Y - 10, ptMsgDisplayCenter.X + iMsgDisplayWidth - 30, ptMsgDisplayCenter.Y);

				using (var pth = new System.Drawing.Drawing2D.GraphicsPath())
				{
					gfxTarget.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					// The selected length text is centred over the line, and its bounds are
					// inflated by 16 and 6 to make a grey label behind it.
					pth.AddString(cmbLength.Text, hoverFont, (int)FontStyle.Regular, 26, new Point(Convert.ToInt32(ptMsgDisplayCenter.X + iMsgDisplayWidth / 2.0), ptMsgDisplayCenter.Y - 2), hoverStringFormat);
					var rct = pth.GetBounds();
					rct.Inflate(16, 6);
					gfxTarget.FillRectangle(Brushes.LightGray, rct);
					gfxTarget.FillPath(Brushes.Black, pth);
				}
			}

			// mark he direction of travel for othogonal pages, if not saving to file
			if (parentForm?.bSaving == false && !bNoChannels)
				using (var bOrthoPointer = Properties.Resources.v_direction)
					PaintBitmapToBitmap(ref bTargetBitmap, bOrthoPointer, new Point((int)(iSize / 2.0 - bOrthoPointer.Width / 2.0 - 10), Properties.Resources.v_rearLE.Height + iGap.Y + iOuterGap.Y - 75), false);

			// scale the returned image to fit the screen
			pbLightbar.Height = scLightbar.SplitPanels[0].Height - 10;
			// Fits the panel height less 10 and derives the width from the aspect ratio. If that
			// is too wide, width is fitted instead. Example: panel 300 high, bitmap 400x688, gives
			// height 290 and width 499.
			pbLightbar.Width = Convert.ToInt32(pbLightbar.Height / (double)bTargetBitmap.Height * bTargetBitmap.Width);
			if (pbLightbar.Width > scLightbar.SplitPanels[0].Width - 10)
			{
				pbLightbar.Height = Convert.ToInt32((scLightbar.SplitPanels[0].Width - 10) / (double)pbLightbar.Width * pbLightbar.Height);
				pbLightbar.Width = scLightbar.SplitPanels[0].Width - 10;
			}

			// Display-to-bitmap scale, used below to place the length combo box.
			resizeRatio = Convert.ToDecimal(pbLightbar.Width / (double)bTargetBitmap.Width);

			gfxTarget.Dispose();
			bRepainting = false;

			// While animating, an export still updates the on-screen image.
			if (bExport == true && animating == false) return bTargetBitmap;

			// The previous image is disposed only after the new one is assigned.
			var oldImage = pbLightbar.Image;
			pbLightbar.Image = Utilities.createNewThumbImage(bTargetBitmap, new Size(pbLightbar.Width, pbLightbar.Height));
			oldImage?.Dispose();

			// Centres the picture horizontally, clamped so it never starts left of 0.
			pbLightbar.Left = Convert.ToInt32(Math.Max((scLightbar.SplitPanels[0].Width - pbLightbar.Width) / 2.0, 0.0));
			// Centres the combo box over the picture, at the scaled Y of the dimension label.
			cmbLength.Location = new Point(Convert.ToInt32(pbLightbar.Left + pbLightbar.Width / (double)2 - cmbLength.Width / (double)2 - 4), Convert.ToInt32((iOuterGap.Y + 21 - cmbLength.Height / (double)2) * (double)resizeRatio));
			return bTargetBitmap;
		}

		/// <summary>
		/// bCovered draws the front panel image at the rear position as an opaque backing.
		/// Otherwise it draws the rear or the front panel with a strip in its colour. Lengths whose
		/// definition disables message displays get nothing.
		/// </summary>
		private void PaintMessageDisplay(Bitmap bTargetBitmap, bool paintRearMessageDisplay, bool bCovered, bool bExport)
		{
			if (((ucVantage.VantageLength)cmbLength.SelectedItem).MessageDisplayEnabled == false) return; // bypass if selected Vantage length doesn't support message display panels
			var gfxTarget = Graphics.FromImage(bTargetBitmap);

			// Positions come from the last lens config, where [0] is the rear view and [2] the top
			// view.
			var rctRearRect = currentVantage.lensConfig[currentVantage.lensConfig.Length - 1].lensPosition;
			var ptMtxRearPosn = new Point((int)((rctRearRect[0].Right - Properties.Resources.p_matrixRear.Width) / 2.0 - iGap.X * 7), rctRearRect[0].Y);
			var ptMtxTopPosn = new Point((int)((rctRearRect[2].Right - Properties.Resources.p_matrixTop.Width) / 2.0 - iGap.X * 7), rctRearRect[2].Y - iGap.Y - 12);
			// A 4-pixel strip inset 20 on each side near the bottom of the top panel, filled with
			// the panel colour.
			var rctTopRect = new Rectangle(ptMtxTopPosn.X + 20, ptMtxTopPosn.Y + Properties.Resources.p_matrixTop.Height - 6, Properties.Resources.p_matrixTop.Width - 40, 4);

			if (bCovered)
			{
				// covering rear Message Display, if Type is not None and any Colour displays onthis board
				gfxTarget.DrawImage(Properties.Resources.p_matrixFront, ptMtxRearPosn);
			}
			else
			{
				if (paintRearMessageDisplay)
				{
					// An absent rear panel under hover draws only a ghosted top view.
					if ((currentVantage.MessageDisplayRearType == Serialise.MatrixType.None && bHover))
					{
						PaintAlphaGraphic(ref gfxTarget, Properties.Resources.p_matrixTop, ptMtxTopPosn);
					}
					else
					{
						// use low opacity, hide mini slide/LED strip until bTargetBitmap is restored
						if ((currentVantage.MessageDisplayRearType != Serialise.MatrixType.None && (bHover == true || bExport == true)))
						{
							// A present rear panel is translucent in hover or export so the
							// fixtures behind it stay visible.
							PaintAlphaGraphic(ref gfxTarget, Properties.Resources.p_matrixRear, ptMtxRearPosn);
						}
						else // don't use translucency          
						{
							gfxTarget.DrawImage(Properties.Resources.p_matrixRear, ptMtxRearPosn);
						}

						gfxTarget.DrawImage(Properties.Resources.p_matrixTop, ptMtxTopPosn);
						// add background colour
						if (currentVantage.MessageDisplayRearType == Serialise.MatrixType.Red)
						{
							// Any type other than Red falls through to orange.
							gfxTarget.FillRectangle(new SolidBrush(System.Drawing.Color.Red), rctTopRect);
						}
						else
						{
							gfxTarget.FillRectangle(new SolidBrush(System.Drawing.Color.Orange), rctTopRect);
						}
					}
				}
				else
				{
					var bFlippedHorz = Properties.Resources.p_matrixTop;
					// Rotate180FlipX equals a vertical flip, so the top panel faces the opposite
					// way for the front display.
					bFlippedHorz.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
					// Front panel sits 1.3 gaps above the top row, and its colour strip 3 pixels
					// below that.
					ptMtxTopPosn.Y = Convert.ToInt32(rctRearRect[2].Y - iGap.Y * 1.3);
					rctTopRect.Y = ptMtxTopPosn.Y + 3;

					if (currentVantage.MessageDisplayFrontType == Serialise.MatrixType.None && bHover == true)
					{
						// use low opacity, hide mini slide/LED strip until bTargetBitmap is restored
						PaintAlphaGraphic(ref gfxTarget, bFlippedHorz, ptMtxTopPosn);
					}
					else // don't use translucency
					{
						gfxTarget.DrawImage(bFlippedHorz, ptMtxTopPosn);
						// add background colour
						if (currentVantage.MessageDisplayFrontType == Serialise.MatrixType.Red)
						{
							gfxTarget.FillRectangle(new SolidBrush(System.Drawing.Color.Red), rctTopRect);
						}
						else
						{
							gfxTarget.FillRectangle(new SolidBrush(System.Drawing.Color.Orange), rctTopRect);
						}
					}
					// Releases the flipped bitmap once it has been drawn.
					bFlippedHorz.Dispose();
				}
			}

			gfxTarget.Dispose();
		}

		/// <summary>
		/// Returns whether the given channel is used in the onList
		/// </summary>
		/// <param name="c"></param>
		/// <param name="onList"></param>
		/// <returns></returns>
		private bool CheckChannel(int c, List<List<PatternData.PhaseChannelData.HeadIntensity>> onList)
		{
			// A null onList means no channel is on.
			if (onList != null)
			{
				foreach (var StepList in onList)
				{
					if (StepList.Count > 0)
					{
						// Matches an entry equal to HeadIntensity(c, 100) in any non-empty step.
						if (StepList.Contains(new PatternData.PhaseChannelData.HeadIntensity(c, 100))) return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Draws the first aspect at absolute points. The clear shell goes down first, then the
		/// coloured lens over it at posns[0], then the top view at posns[2]. The two Locations
		/// recorded here are what PaintAspect chains from.
		/// </summary>
		private void PaintFirstAspect(ref vantageLensConfig lens, Bitmap bTargetBitmap, Point[] posns)
		{
			try
			{
				var gfxTarget = Graphics.FromImage(bTargetBitmap);

				// NOTE: palts ordered bottom right (0) left  (1) top (2)

				// paint the rear (first) fixture first based on current lens - NOTE: lens will always be vertical 
				vantageShellImages.TryGetValue(string.Format("v_rear{0}E{1}", lens.sType, Utilities.LightbarColours.clear), out var imgRearClear);
				// A key absent from vantageShellImages leaves the image null, and DrawImage then
				// throws. The exception propagates out of repaintLightbar.
				gfxTarget.DrawImage(imgRearClear, posns[0].X, posns[0].Y, imgRearClear.Width, imgRearClear.Height);
				vantageShellImages.TryGetValue(string.Format("v_rear{0}E{1}", lens.sType, lens.colour), out var imgRearLens);
				gfxTarget.DrawImage(imgRearLens, posns[0].X, posns[0].Y, imgRearLens.Width, imgRearLens.Height);
				vantageShellImages.TryGetValue($"v_top{lens.sType}E", out var imgTopLens);
				gfxTarget.DrawImage(imgTopLens, posns[2].X, posns[2].Y, imgTopLens.Width, imgTopLens.Height);
				// Only Location is set, so the rectangle sizes already in lensPosition are kept.
				lens.lensPosition[0].Location = posns[0];
				lens.lensPosition[2].Location = posns[2];

				gfxTarget.Dispose();
			}
			catch (System.Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Places the aspect to the right of the previous lens's rear and top rectangles, iGap.X
		/// beyond each Right edge. Example: previous rear Right 250 with iGap.X 4 gives X 254.
		/// Flipped lenses use image keys with "EF".
		/// </summary>
		private void PaintAspect(ref vantageLensConfig lens, Bitmap bTargetBitmap, Rectangle[] posns)
		{
			var gfxTarget = Graphics.FromImage(bTargetBitmap);
			var sFlipped = lens.bFlipped ? "EF" : "";

			// paint the rear (first) fixture first based on current lens - NOTE: lens will always be vertical 
			vantageShellImages.TryGetValue($"v_rear{lens.sType}{sFlipped}{Utilities.LightbarColours.clear}", out var imgRearClear);
			// The clear and coloured layers share one point so the lens colour sits exactly over
			// the shell.
			var ptRearClear = GetSize(imgRearClear, new Point(posns[0].Right, posns[0].Y), false);
			gfxTarget.DrawImage(imgRearClear, ptRearClear.X, ptRearClear.Y, imgRearClear.Width, imgRearClear.Height);
			vantageShellImages.TryGetValue($"v_rear{lens.sType}{sFlipped}{lens.colour}", out var imgRearLens);
			var ptRearLens = GetSize(imgRearLens, new Point(posns[0].Right, posns[0].Y), false);
			lens.lensPosition[0].Location = new Point(ptRearLens.X, ptRearLens.Y);
			gfxTarget.DrawImage(imgRearLens, ptRearLens.X, ptRearLens.Y, imgRearLens.Width, imgRearLens.Height);


			vantageShellImages.TryGetValue($"v_top{lens.sType}{sFlipped}", out var imgTopLens);
			var ptTopLens = GetSize(imgTopLens, new Point(posns[2].Right, posns[2].Y), false);
			// This Location is read by the next aspect and, for the last lens, by
			// PaintMessageDisplay.
			lens.lensPosition[2].Location = new Point(ptTopLens.X, ptTopLens.Y);
			gfxTarget.DrawImage(imgTopLens, ptTopLens.X, ptTopLens.Y, imgTopLens.Width, imgTopLens.Height);

			gfxTarget.Dispose();
		}

		/// <summary>
		/// Returns a placement rectangle sized to the bitmap, iGap.X right of startPoint, or left
		/// of it when bReversed. The calls here all pass false.
		/// </summary>
		private Rectangle GetSize(Bitmap bitmap, Point startPoint, bool bReversed)
		{
			if (bReversed == true) return new Rectangle(startPoint.X - iGap.X, startPoint.Y, bitmap.Width, bitmap.Height);
			else return new Rectangle(startPoint.X + iGap.X, startPoint.Y, bitmap.Width, bitmap.Height);
		}

		private void PaintAlphaGraphic(ref Graphics g, Bitmap bmp, Point posn)
		{
			// A new ColorMatrix starts as identity, so setting Matrix33 to 0.3 draws the image at
			// 30% of its alpha with colours unchanged.
			var cm = new System.Drawing.Imaging.ColorMatrix { Matrix33 = 0.3f };
			using (var ia = new System.Drawing.Imaging.ImageAttributes())
			{
				ia.SetColorMatrix(cm, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
				g.DrawImage(bmp, new Rectangle(posn.X, posn.Y, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, ia);
			}
		}

		private void PaintBitmapToBitmap(ref Bitmap bTargetBitmap, Bitmap bBitmapToPaint, Point posn, bool alpha)
		{
			// Creates a Graphics for the single draw and disposes it afterwards. alpha selects the
			// 30% translucent path.
			var gfxTarget = Graphics.FromImage(bTargetBitmap);
			if (alpha == true) PaintAlphaGraphic(ref gfxTarget, bBitmapToPaint, posn);
			else gfxTarget.DrawImage(bBitmapToPaint, posn);
			gfxTarget.Dispose();
		}

		internal void animationOff()
		{
			// Stops playback only when an animation is running.
			if (LocalAnimations.IsAnimating) LocalAnimations.AnimationOff(true);
		}

		internal void resetAnimations(ref TextSizableRadListView PatternListControl)
		{
			// The old animation is stopped before being dropped and replaced by one bound to the
			// given list and the form's patterns.
			LocalAnimations.AnimationOff(false);
			LocalAnimations = null;
			LocalAnimations = new Animation(PatternListControl, this, parentForm.patterns);
			// With checked patterns playback restarts. Otherwise animation is turned off,
			// highlights are cleared and the lightbar is repainted for screen.
			if (PatternListControl.CheckedItems.Count > 0)
			{
				LocalAnimations.RestartAnimation(null);
			}
			else
			{
				LocalAnimations.AnimationOff(true);
				highlightItems(null);
				repaintLightbar(false);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
