/*
 * Turns mouse clicks on the lightbar picture into edits of the current vantage design, and fills
 * and applies its two context menus. GetShellIndex maps a click to a lens index or to a zone code
 * (21 to 27) for the cable, message displays, length and controller. HandleDesignAreaClick handles
 * clicks that hit no lens or zone by finding the head under the pointer. Left clicks cycle colours
 * or settings. Right clicks check and hide menu items to match the design, then show the menu. The
 * menu handlers apply the choice, using currentShellIndex or the short[] stored in
 * cmsLEDConfig.Tag to find the target. highlightItems copies the selected pattern's heads, mask
 * and phase counts into every lens for repainting.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using RenveLix.Properties;

namespace RenveLix
{
    public partial class ucVantage : UserControl
    {
        /// <summary>
        /// Applies a choice from the head menu. That menu's Tag holds the lens index, head index
        /// and click area stored by HandleDesignAreaClick when it opened the menu. The handler
        /// chooses one of four paths: set channel, sign light, a phase item (Tag starting with
        /// 'p'), or a head colour. Every path that is not cut short ends with SetChannel101 and a
        /// thumbnail refresh.
        /// </summary>
        private void HandleLEDRightClick(object sender, MouseEventArgs e)
        {
            ToolStripMenuItem selectedMenuItem = (ToolStripMenuItem)sender;
            // b[0] is the lens index, b[1] the head index within that lens, and b[2] the click
            // area, as written in HandleDesignAreaClick.
            short[] b = (short[])cmsLEDConfig.Tag;
            // Items without a Tag do nothing, and this check comes before any animation is
            // stopped.
            if (selectedMenuItem.Tag == null) return;
            animationOff();
            SetCaption();
            if (selectedMenuItem.Equals(tsmiSetChannel))
            {
                vantageClickArea c = (vantageClickArea)b[2];
                // A click area of off leaves the head's channel unchanged, but the channel check
                // below still runs.
                if (c != vantageClickArea.off) //Don't apply an off setting to the lightbar channel for an LED; leave that to the lens
                {
                    currentVantage.lensConfig[b[0]].heads[b[1]].editChannel(pbLightbar, resizeRatio, c);
                }
                SetCaption();
                currentVantage.lensConfig[b[0]].heads[b[1]].headChangedCheckChannel();
            }
            else if (selectedMenuItem.Equals(tsmiSignLight))
            {
                ShowSignLightDialog(b[0], b[1]);
            }
            else if (selectedMenuItem.Tag.ToString()[0] == 'p') //phase clicked
            {
                // The second character of the Tag less 48 (the code of '0') gives the phase, so a
                // Tag of "p2" gives 2; only a single digit is read.
                sbyte phaseWithOffset = (sbyte)(selectedMenuItem.Tag.ToString()[1] - 48);    //phase position taken from the menu tag
                // Needs a selected row in the pattern list; the phase is written into that row's
                // pattern data.
                PatternData pd = (PatternData)parentForm.ucPatternTable.rlvPatternData.SelectedItem.DataBoundItem;
                ushort channelToChange = (ushort)(currentVantage.lensConfig[b[0]].heads[b[1]].getChannelNumber((vantageClickArea)b[2]));
                // Passes the opposite of the item's current Checked state, so a checked phase is
                // cleared and an unchecked one is set.
                pd.setHead(channelToChange, phaseWithOffset, !selectedMenuItem.Checked);
                currentVantage.lensConfig[b[0]].heads[b[1]].headChangedCheckChannel();
                // Redraws the list rows so the edited pattern shows its new head data at once.
                parentForm.ucPatternTable.rlvPatternData.ListViewElement.SynchronizeVisualItems();
                highlightItems(); //required for immediate recheck of "accidental" or inconsistent phasing, or single phase not matching alternate
            }
            else   //head colour selected
            {
                if (((ToolStripDropDownItem)selectedMenuItem).HasDropDownItems) return; //ignore parent of sub-menus
                vantageHeadConfig headToChange = currentVantage.lensConfig[b[0]].heads[b[1]];
                if (selectedMenuItem.Equals(tsmiHeadWork))
                {
                    headToChange.LEDtype = vantageHeadConfig.VantageLEDtypes.Work;
                    headToChange.colour = Utilities.LightbarColours.white;
                }
                else //ICE colours are ALL listed in headColours Enum/Dictionary
                {
                    // If the Tag doesn't parse, colour keeps the enum's zero value and that value
                    // is applied.
                    Enum.TryParse(selectedMenuItem.Tag.ToString(), out Utilities.LightbarColours colour);
                    headToChange.colour = colour;
                    headToChange.LEDtype = vantageHeadConfig.VantageLEDtypes.ICE; //this is ONLY needed as a failsafe for work only heads being changed into ICE heads
                }
                headToChange.headChangedCheckChannel();
            }
            // Also runs after the set-channel, sign-light and phase branches, which don't return
            // early.
            SetChannel101();
            RefreshThumbnails(currentVantage);
        }

        /// <summary>
        /// Applies a choice from the lens menu to the lens found by the last mouse click
        /// (currentShellIndex). Parent items and Tags starting with 'L' change nothing and only
        /// refresh the thumbnails. Tags "F"/"R" plus a digit set the front or rear message display
        /// type. Any other Tag is read as a lens colour name.
        /// </summary>
        private void HandleLensContextMenuClick(object sender, EventArgs e)
        {
            ToolStripMenuItem selectedMenuItem = (ToolStripMenuItem)sender;
            if (selectedMenuItem.HasDropDownItems) return;
            animationOff();
            if (selectedMenuItem.Tag.ToString()[0] != 'L')
            {
                SetCaption();
                if (selectedMenuItem.Equals(tsmiCableLeft))
                    currentVantage.CableExitLeft = true;
                else if (selectedMenuItem.Equals(tsmiCableRight))
                    currentVantage.CableExitLeft = false;
                else if (selectedMenuItem.Equals(useShortControllerToolStripMenuItem))
                    currentVantage.ChangeControllerType();
                else if (selectedMenuItem.Tag.ToString().StartsWith("F"))
                    currentVantage.MessageDisplayFrontType = (Serialise.MatrixType)(NumericHelper.Val(selectedMenuItem.Tag.ToString()[1]));
                else if (selectedMenuItem.Tag.ToString().StartsWith("R"))
                    currentVantage.MessageDisplayRearType = (Serialise.MatrixType)(NumericHelper.Val(selectedMenuItem.Tag.ToString()[1]));
                else
                {
                    // A lens with an illuminated sign keeps its colour; this return also skips the
                    // thumbnail refresh.
                    if (currentVantage.lensConfig[currentShellIndex].HasSignLight())
                    {
                        MessageBox.Show($"Illuminated signs require a white lens.{Environment.NewLine}Please remove illuminated signs before changing the lens colour.", "Cannot change lens colour", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //if colour selection meant for LENS colour change
                    Enum.TryParse(selectedMenuItem.Tag.ToString(), out Utilities.LightbarColours c);
                    // A Tag that doesn't parse sets the enum's zero value.
                    currentVantage.lensConfig[currentShellIndex].colour = c; //lens colour
                }
            }
            RefreshThumbnails(currentVantage);
        }

        /// <summary>
        /// The picture size changes with the splitter, so any animation is stopped and the bar is
        /// redrawn at the new size.
        /// </summary>
        private void ScLightbar_SplitterMoved(object sender, SplitterEventArgs e)
        {
            animationOff();
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// bHover is read by the repaint; entering during an animation leaves it unchanged.
        /// </summary>
        private void PbLightbar_MouseEnter(object sender, EventArgs e)
        {
            if (LocalAnimations.IsAnimating) return;
            bHover = true;
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// While either context menu is showing, the hover state and the length box are left as
        /// they are.
        /// </summary>
        private void PbLightbar_MouseLeave(object sender, EventArgs e)
        {
            if (cmsLEDConfig.Visible) return;
            if (cmsShellColours.Visible) return;
            bHover = false;
            // An open length dropdown stays visible; it is hidden only when closed.
            if (!cmbLength.DroppedDown)
                cmbLength.Visible = false;
            // bHover has already been cleared, but the redraw waits until the animation stops.
            if (LocalAnimations.IsAnimating) return;
            SimpleRepaintLightbar();
        }

        private void PbLightbar_Click(object sender, EventArgs e)
        {
            pbLightbar.Focus();
        }

        /// <summary>
        /// Checks the one submenu item whose Tag equals TagToFind and unchecks all others; for
        /// "F2", only the item tagged "F2" stays checked.
        /// </summary>
        private void CheckCorrectMessageDisplayMenuItem(ref ToolStripMenuItem parentMenuItem, string TagToFind)
        {
            foreach (ToolStripMenuItem mnuItem in parentMenuItem.DropDownItems)
            {
                mnuItem.Checked = mnuItem.Tag.ToString() == TagToFind;
            }
        }

        /// <summary>
        /// Handles every click on the lightbar while holding displayMutex; each return path below
        /// releases it. A right click on a lens or zone opens the lens menu; a right click
        /// elsewhere goes to the head menu. A left click acts on the zone code from GetShellIndex,
        /// cycles the lens colour, or passes the click to head handling.
        /// </summary>
        private void PbLightbar_MouseClick(object sender, MouseEventArgs e)
        {
            displayMutex.WaitOne();
            animationOff();
            cmbLength.Visible = false;
            // Cleared on every click; only the length case (26) sets it again, while its dropdown
            // is open.
            bRepainting = false;
            // Kept in a field because HandleLensContextMenuClick reads it later, when a menu item
            // is chosen.
            currentShellIndex = GetShellIndex(e.Location);
            if (e.Button == MouseButtons.Right)
            {
                //highlight current options in right click menu
                if (currentShellIndex >= 0)
                {
                    foreach (var tsiItem in cmsShellColours.Items)
                    {
                        if (!(tsiItem is ToolStripMenuItem mnu)) continue;
                        if (mnu.Equals(tsmiCableLeft) || mnu.Equals(tsmiCableRight))
                            mnu.Checked = mnu.Equals(tsmiCableLeft) ? currentVantage.CableExitLeft : !currentVantage.CableExitLeft;
                        else if (mnu.Equals(FrontMessageDisplayToolStripMenuItem))
                        {
                            // The Tag is built from the display type's number: a front type with
                            // value 2 looks for the item tagged "F2".
                            CheckCorrectMessageDisplayMenuItem(ref mnu, "F" + ((int)currentVantage.MessageDisplayFrontType).ToString());
                            mnu.Available = SelectedVantageLength.MessageDisplayEnabled;
                        }
                        else if (mnu.Equals(RearMessageDisplayToolStripMenuItem))
                        {
                            CheckCorrectMessageDisplayMenuItem(ref mnu, "R" + ((int)currentVantage.MessageDisplayRearType).ToString());
                            mnu.Available = SelectedVantageLength.MessageDisplayEnabled;
                        }
                        else if (mnu.Equals(useShortControllerToolStripMenuItem))
                        {
                            // Handled option to control whether we use regular or short controller.
                            mnu.Checked = currentVantage.UseShortController == true;
                            // Turning the short controller on is always allowed; turning it off is
                            // allowed only when CanUseLongController is true.
                            mnu.Enabled = currentVantage.UseShortController != true || currentVantage.CanUseLongController;
                        }
                        else
                        {
                            // Indices beyond the last lens are zone codes (cable, controller and
                            // so on), so lens colour items are hidden for them.
                            if (currentShellIndex > currentVantage.lensConfig.GetUpperBound(0)) //controller/cable may be clicked
                            {
                                mnu.Available = false;
                            }
                            else //regular lens
                            {
                                Enum.TryParse(mnu.Tag.ToString(), out Utilities.LightbarColours c);
                                mnu.Checked = c == currentVantage.lensConfig[currentShellIndex].colour;
                                // A colour is offered only if it is in shellColours. White is
                                // offered only on an "X" lens, or on an "L" lens that is neither
                                // first nor last. So white is hidden on an "S" lens, and on an "L"
                                // lens at either end.
                                mnu.Available = shellColours.Contains(c) &&
                                                (!(c == Utilities.LightbarColours.white && currentVantage.lensConfig[currentShellIndex].sType != "X")
                                                 ||
                                                 (currentVantage.lensConfig[currentShellIndex].sType == "L" && currentShellIndex > 0 &&
                                                  currentShellIndex < currentVantage.lensConfig.Length - 1));
                            }
                        }
                    }
                    // The separator is shown or hidden with the message display items.
                    tmiMessageDisplaySep.Available = SelectedVantageLength.MessageDisplayEnabled;
                    cmsShellColours.Show(pbLightbar, e.Location);
                }
                else
                {
                    // A right click outside every lens and zone (index -1) opens the head menu for
                    // the head under the pointer, if any.
                    HandleDesignAreaClick(e.Location, true);
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                // A locked design ignores left clicks on lenses and zones; clicks outside them
                // (index -1) still reach head handling.
                if (currentVantage.bLocked && currentShellIndex >= 0)
                {
                    displayMutex.ReleaseMutex();
                    return;
                }
                // The case values are the zone codes returned by GetShellIndex; any other value is
                // a lens index or -1.
                switch (currentShellIndex) //attempt to cycle through colours
                {
                    case 21:
                        currentVantage.CableExitLeft = true;
                        SetCaption();
                        break;

                    case 22:
                        currentVantage.CableExitLeft = false;
                        SetCaption();
                        break;

                    case 27:
                        // The controller type changes only when the ShowControllerGuide setting is
                        // on.
                        if (Settings.Default.ShowControllerGuide)
                        {
                            currentVantage.ChangeControllerType();
                            SetCaption();
                        }
                        break;

                    case 26:
                        // Returns early, with no thumbnail refresh, and leaves bRepainting set
                        // while the dropdown is open.
                        cmbLength.Visible = true; //forces the dropdown onscreen
                        cmbLength.DroppedDown = true;
                        SimpleRepaintLightbar();
                        bRepainting = true;  //prevent menu index change while still displaying menu;
                        displayMutex.ReleaseMutex();
                        return;

                    case 23:
                        Serialise.MatrixType FrontColour = currentVantage.MessageDisplayFrontType;
                        IncrementMessageDisplayColour(ref FrontColour);
                        currentVantage.MessageDisplayFrontType = FrontColour;
                        SetCaption();
                        break;

                    case 24:
                        Serialise.MatrixType RearColour = currentVantage.MessageDisplayRearType;
                        IncrementMessageDisplayColour(ref RearColour);
                        currentVantage.MessageDisplayRearType = RearColour;
                        SetCaption();
                        break;

                    default:
                        SetCaption();
                        if (currentShellIndex >= 0)
                        {
                            // A lens with a sign light keeps its colour on left click.
                            if (currentVantage.lensConfig[currentShellIndex].HasSignLight())
                            {
                                displayMutex.ReleaseMutex();
                                return;
                            }
                            //step to the next lens colour; past the last one, or where white isn't allowed, cycle back to the first
                            short nextIndex = (short)(shellColours.IndexOf(currentVantage.lensConfig[currentShellIndex].colour) + 1);
                            // With a list of three colours whose last is white: a lens at index 1
                            // would go to 2 (white). On an "S" lens or an end lens it goes back to
                            // 0 instead. From index 2, the next index is 3, past the end, so it
                            // wraps to 0. A colour not in the list gives IndexOf -1, so the next
                            // index is 0.
                            if (nextIndex > shellColours.Count - 1 ||
                                shellColours[nextIndex] == Utilities.LightbarColours.white &&
                                (currentVantage.lensConfig[currentShellIndex].sType == "S" || currentShellIndex == 0 || currentShellIndex == currentVantage.lensConfig.Length - 1))
                            {
                                nextIndex = 0;
                            }
                            currentVantage.lensConfig[currentShellIndex].colour = shellColours[nextIndex];
                        }
                        else
                        {
                            // No lens or zone under the pointer, so the click is passed on as a
                            // left click on a head.
                            HandleDesignAreaClick(e.Location, false);
                            displayMutex.ReleaseMutex();
                            return;
                        }
                        break;
                }
                // Refreshes after every left click that didn't return early.
                RefreshThumbnails(currentVantage);
            } 
            displayMutex.ReleaseMutex();
        }

        /// <summary>
        /// Cycles Off to Red to Amber and back to Off; any other value is left unchanged.
        /// </summary>
        private void IncrementMessageDisplayColour(ref Serialise.MatrixType MessageDisplayColour)
        {
            switch (MessageDisplayColour)
            {
                case Serialise.MatrixType.Off:
                    MessageDisplayColour = Serialise.MatrixType.Red;
                    break;
                case Serialise.MatrixType.Red:
                    MessageDisplayColour = Serialise.MatrixType.Amber;
                    break;
                case Serialise.MatrixType.Amber:
                    MessageDisplayColour = Serialise.MatrixType.Off;
                    break;
            }
        }

        /// <summary>
        /// Returns a zone code or lens index for a point on the picture. The tests run in a fixed
        /// order and the first match wins: length area 26, front/rear message display 23/24 (only
        /// when the selected length has a display), cable left/right 21/22, controller guide 27,
        /// then the first lens containing the point. It returns -1 if nothing matches. The zone
        /// geometry is tested on lensConfig[0] and scaled by resizeRatio and the image width, so
        /// pbLightbar.Image must be set.
        /// </summary>
        private short GetShellIndex(Point mousePoint)
        {
            if (currentVantage.lensConfig[0].WithinLength(mousePoint, resizeRatio, (ushort)pbLightbar.Image.Width))
            {
                return 26;
            }
            if (((VantageLength)cmbLength.SelectedItem).MessageDisplayEnabled)
            {
                var withinDisplay = currentVantage.lensConfig[0].WithinFrontMessageDisplay(mousePoint, resizeRatio, (ushort)pbLightbar.Image.Width);
                if (withinDisplay.HasValue)
                {
                    // WithinFrontMessageDisplay gives true for the front display and false for the
                    // rear, and null when neither is hit.
                    return withinDisplay.Value ? (short)23 : (short)24;
                }
            }
            bool? withinCable = currentVantage.lensConfig[0].WithinCableLeft(mousePoint, resizeRatio, (ushort)pbLightbar.Image.Width);
            if (withinCable != null)
            {
                return withinCable.Value ? (short)21 : (short)22;
            }

            if (Utilities.AdjustByScale(ChannelGuideRect, resizeRatio).Contains(mousePoint))
            {
                return 27;
            }

            for (byte i = 0; i < currentVantage.lensConfig.Length; i++)
            {
                // Lens order decides which lens wins where two lenses overlap.
                if (currentVantage.lensConfig[i].Within(mousePoint, resizeRatio))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Looks through every lens for the head under the point. WithinHead returns {head index,
        /// click area}, and the head index is negative on a miss. On a right click it stores {lens,
        /// head, area} in cmsLEDConfig.Tag, then sets each item's checked, enabled and visible
        /// state from the head and lens, and shows the head menu. On a left click it selects the
        /// channel in a locked design; otherwise it edits the channel, cycles the LED colour or
        /// opens the sign dialog. It ends by refreshing the thumbnails and starting a background
        /// column-width check.
        /// </summary>
        private void HandleDesignAreaClick(Point mousePoint, bool bRightClick)
        {
            short[] c = null;
            for (byte i = 0; i < currentVantage.lensConfig.Length; i++)
            {
                c = currentVantage.lensConfig[i].WithinHead(mousePoint, resizeRatio);
                // The click area is read before the miss check, so it is available even when no
                // head was hit.
                vantageClickArea clickArea = (vantageClickArea) c[1];
                bool bHasSignLight = currentVantage.lensConfig[i].HasSignLight();
                // Only these seven click areas count as pattern data, and they enable the colour,
                // channel and phase items.
                bool bPatternData = new[] { vantageClickArea.sign, vantageClickArea.LED, vantageClickArea.Channel, vantageClickArea.ChannelLeft, vantageClickArea.Channelright, vantageClickArea.LEDLeft, vantageClickArea.LEDRight }.Contains(clickArea);
                if (c[0] < 0) //not within head
                {
                    continue;
                }
                vantageHeadConfig currentHead = currentVantage.lensConfig[i].heads[c[0]];
                if (bRightClick)
                {
                    // HandleLEDRightClick reads this array when an item is chosen.
                    cmsLEDConfig.Tag = new short[] { i, c[0], c[1] };
                    foreach (var item in cmsLEDConfig.Items)
                    {
                        if (!(item is ToolStripMenuItem mnu)) continue;
                        // Every check is cleared first, so only the states set below remain from
                        // this head.
                        mnu.Checked = false;
                        if (mnu.HasDropDownItems)
                        {
                            foreach (ToolStripMenuItem subMenu in mnu.DropDownItems)
                            {
                                subMenu.Checked = false;
                            }

                            if (mnu.Equals(tsmiPatternPhase))
                            {
                                // Phases are offered only on a pattern-data area of a head whose
                                // colour is not the enum's zero value.
                                mnu.Enabled = bPatternData && currentHead.colour != 0;
                                parentForm.ucPatternTable.SetPhaseContextMenuItems(mnu, currentHead.getChannelNumber(clickArea));
                            }
                        }

                        if (mnu.Equals(tsmiSetChannel))
                            mnu.Enabled = bPatternData && currentHead.colour != 0;
                        else if (string.IsNullOrEmpty((string)mnu.Tag))
                        {
                            continue;
                        }
                        else if (mnu.Equals(tsmiHeadWork))
                        {
                            // Work can be chosen only when the lens has no sign, the area is
                            // pattern data and this head isn't a sign head.
                            tsmiHeadWork.Enabled = !bHasSignLight && bPatternData && !currentHead.bSignOn;
                            tsmiHeadWork.Checked = currentHead.colour != 0 && currentHead.LEDtype == vantageHeadConfig.VantageLEDtypes.Work;
                        }
                        else if (Enum.TryParse(mnu.Tag.ToString(), out Utilities.LightbarColours menuColour))
                        {
                            if (bHasSignLight)
                            {
                                mnu.Available = false;
                            }
                            else
                            {
                                // A colour is checked only when it matches a non-Work head. A sign
                                // head keeps the unchecked state set above. Work-only heads hide
                                // every colour.
                                if(!currentHead.bSignOn) mnu.Checked = currentHead.LEDtype != vantageHeadConfig.VantageLEDtypes.Work && menuColour == currentHead.colour;
                                if (currentHead.WorkOnly) mnu.Available = false;
                                else mnu.Available = bPatternData && headColours.Contains(menuColour);
                            }
                        }
                        else if (mnu.Equals(tsmiSignLight))
                        {
                            // Sign lights are offered only on "L" or "X" lenses that are neither
                            // the first nor the last lens; the separator follows the item.
                            mnu.Available = (currentVantage.lensConfig[i].sType == "L" || currentVantage.lensConfig[i].sType == "X") && i > 0 && i < currentVantage.lensConfig.Length - 1;
                            tss1.Available = mnu.Available;
                            mnu.Checked = currentVantage.lensConfig[i].heads[c[0]].bSignOn;
                        }

                        if (mnu.Equals(tsmiHeadNone))
                            mnu.Available = !bHasSignLight && bPatternData;
                    }
                    cmsLEDConfig.Show(pbLightbar, mousePoint);
                }
                else
                {
                    // In a locked design, a left click only selects the head's channel in the
                    // pattern table. It returns without a thumbnail refresh.
                    if (currentVantage.bLocked)
                    {
                        parentForm.ucPatternTable.PatternChannelClick(currentHead.getChannelNumber(clickArea));
                        if (parentForm.ucPatternTable.rlvPatternData.CanFocus) parentForm.ucPatternTable.rlvPatternData.Focus();
                        return;
                    }

                    if (clickArea == vantageClickArea.Channel || clickArea == vantageClickArea.Channelright || clickArea == vantageClickArea.ChannelLeft)
                    {
                        // This return also skips the thumbnail refresh.
                        if (bPatternData && currentHead.colour == Utilities.LightbarColours.off) return; //no channel to edit for a head that is off
                        currentHead.editChannel(pbLightbar, resizeRatio, clickArea);
                        SetCaption();
                        // Stops searching the remaining lenses once a channel is edited.
                        break; //leave the loop; the thumbnails are refreshed below
                    }
                    else if (clickArea == vantageClickArea.LED || clickArea == vantageClickArea.LEDLeft || clickArea == vantageClickArea.LEDRight) //click on real estate loops colours
                    {
                        // Each LED click steps the head to its next state. Off goes to white Work
                        // on a work-only head, or amber ICE otherwise. An ICE colour goes to the
                        // next headColours entry, and the last entry becomes Work. Work goes to
                        // off. The two saved channel fields keep channelUpper[0] across steps
                        // between the ICE and Work states, but only while the same head is clicked
                        // again; another head clears them.
                        bool bRetainData = currentHead.Equals(lastHeadClickLED);
                        if (!bRetainData)
                        {
                            last01_20channel = 0;
                            last21_26channel = 0;
                        }
                        lastHeadClickLED = currentHead;
                        if (currentHead.colour == Utilities.LightbarColours.off)
                        {
                            if (currentHead.WorkOnly)
                            {
                                currentHead.LEDtype = vantageHeadConfig.VantageLEDtypes.Work;
                                currentHead.colour = Utilities.LightbarColours.white;
                            }
                            else
                            {
                                currentHead.LEDtype = vantageHeadConfig.VantageLEDtypes.ICE;
                                currentHead.colour = Utilities.LightbarColours.amber;
                                // Restores the channel saved when this head last moved into its
                                // final (Work) colour.
                                if (last01_20channel > 0)
                                {
                                    last21_26channel = currentHead.channelUpper[0];
                                    currentHead.channelUpper[0] = last01_20channel;
                                }
                            }
                        }
                        else
                        {
                            if (currentHead.LEDtype == vantageHeadConfig.VantageLEDtypes.Work)
                            {
                                currentHead.colour = Utilities.LightbarColours.off;
                                if (!currentHead.WorkOnly)
                                {
                                    currentHead.LEDtype = vantageHeadConfig.VantageLEDtypes.ICE;
                                    // Saves the channel in use before the head moves from Work
                                    // back to ICE.
                                    last21_26channel = currentHead.channelUpper[0];
                                }
                            }
                            else
                            {
                                // A colour not in headColours gives IndexOf -1, so the head takes
                                // entry 0.
                                sbyte headIndex = (sbyte)(headColours.IndexOf(currentHead.colour) + 1);
                                if (headIndex > headColours.Count - 1)
                                {
                                    currentHead.colour = Utilities.LightbarColours.off;
                                }
                                else
                                {
                                    currentHead.colour = headColours[headIndex];
                                    // Only the last entry becomes Work. With four entries, index 3
                                    // is Work and indices 1 and 2 stay ICE.
                                    currentHead.LEDtype = (headIndex != headColours.Count - 1) ? vantageHeadConfig.VantageLEDtypes.ICE : vantageHeadConfig.VantageLEDtypes.Work;
                                    if (headIndex == headColours.Count - 1)
                                    {
                                        // Saves the ICE channel and restores any channel saved
                                        // earlier for the Work state.
                                        last01_20channel = currentHead.channelUpper[0];
                                        if (last21_26channel > 0) currentHead.channelUpper[0] = last21_26channel;
                                    }
                                }
                            }
                        }
                    }
                    else if (c[1] == 2)
                        ShowSignLightDialog(i, c[0]);
                    else if (c[1] == -1) break; //"off" is not really off, leave the loop without changing selection

                    // Runs after any left-click change to this head; the search then goes on to
                    // the remaining lenses.
                    SetChannel101();
                    SetCaption();
                    currentHead.headChangedCheckChannel();
                }
            }
            RefreshThumbnails(currentVantage);
            // Runs the column-width check and a garbage collection on a background thread, so the
            // click returns at once and the thread won't keep the process alive.
            new Thread(() =>
            {
                Thread.CurrentThread.IsBackground = true;
                parentForm.ucPatternTable.CheckColumnWidths(false);
                GC.Collect();
            }).Start();
        }

        /// <summary>
        /// Before a sign light is applied, counts the heads that are not sign heads and have a
        /// non-zero colour. If there are any, the user must confirm losing them, and No cancels.
        /// The dialog is filled from the clicked head. Its result, including the delete flag, is
        /// passed to SetSignLight only when the user confirms with OK.
        /// </summary>
        private void ShowSignLightDialog(int lensIndex, int headIndex)
        {
            int DirtyLEDs = 0;
            currentVantage.lensConfig[lensIndex].heads.ForEach(h =>
            {
                if (!h.bSignOn && h.colour != 0)
                {
                    DirtyLEDs++;
                }
            });
            // The message and title add "s" unless exactly one LED is affected.
            if (DirtyLEDs > 0)
                if (MessageBox.Show($"If you apply a sign light to this lens any LED customisations will be removed. Would you like to continue and replace your LED selection{(DirtyLEDs == 1 ? "" : "s")}?", $"Remove LED Selection{(DirtyLEDs == 1 ? "" : "s")}?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;

            vantageHeadConfig currentHead = currentVantage.lensConfig[lensIndex].heads[headIndex];
            string titleAppendText = "";
            if (currentHead.bSignOn)
            {
                // Only an existing sign head gets a title suffix: head index 0 gives "(Rear)", any
                // higher index "(Front)".
                titleAppendText = $"({(currentHead.index > 0 ? "Front" : "Rear")})";
            }

            frmSignLight window = new frmSignLight { SignText = currentHead.signText, vColour = currentHead.colour, bMirror = currentHead.bMirror, titleAppendText = titleAppendText, isVantage = true };
            window.ShowDialog(this);
            if (window.DialogResult == DialogResult.OK)
            {
                currentVantage.lensConfig[lensIndex].SetSignLight(currentHead.index, window.SignText, window.vColour, window.bInvert, window.bMirror, window.bDelete);
            }
        }

        /// <summary>
        /// Leaves every lens with empty highlight, mask and phase lists, creating any that are null
        /// so later code never meets null. It can also redraw.
        /// </summary>
        private void ClearHighlightList(bool bRepaint)
        {
            for (short i = 0; i < currentVantage.lensConfig.Length; i++)
            {
                if (currentVantage.lensConfig[i].highlightList != null) currentVantage.lensConfig[i].highlightList.Clear(); else currentVantage.lensConfig[i].highlightList = new List<PatternData.PhaseChannelData.HeadIntensity>();
                if (currentVantage.lensConfig[i].maskList != null) currentVantage.lensConfig[i].maskList.Clear(); else currentVantage.lensConfig[i].maskList = new List<PatternData.PhaseChannelData.HeadIntensity>();
                if (currentVantage.lensConfig[i].phaseList != null) currentVantage.lensConfig[i].phaseList.Clear(); else currentVantage.lensConfig[i].phaseList = new List<short>();
            }
            if (bRepaint) SimpleRepaintLightbar();
        }

        /// <summary>
        /// Builds the highlight, mask and phase data for repainting. The source is either the given
        /// pattern step or, if none is given, the single selected pattern row. Selecting no rows or
        /// several rows, with no step given, clears everything. Phase counts are kept per head
        /// number: a head in the first list adds 1 and a head in the second adds 2. So 1 means
        /// first phase only, 2 second only, and 3 both. A null count list means no phasing to show.
        /// </summary>
        internal void highlightItems(PatternData.PhaseChannelData PatternToHighlight = null)
        {
            if (!Visible || currentVantage == null) return; //2.20:  PatternTable is part of the form, but isn't always visible on all form shapes
            if (parentForm == null) return;
            if (parentForm.ucPatternTable.rlvPatternData.SelectedItems.Count != 1 && PatternToHighlight == null)
            {
                ClearHighlightList(true);  //highlight list is used also to highlight head phasing with "accidental" setting, so also needs to clear phasing
                return;
            }
            else
            {
                int i = 0;
                List<PatternData.PhaseChannelData.HeadIntensity> highlight = new List<PatternData.PhaseChannelData.HeadIntensity>();
                List<PatternData.PhaseChannelData.HeadIntensity> mask = new List<PatternData.PhaseChannelData.HeadIntensity>();
                // Head numbers index this list directly, so they must be below 933.
                List<short> accidental = new List<short>(Enumerable.Repeat<short>(0, 933));
                List<PatternData.PhaseChannelData.HeadIntensity> HeadsList = new List<PatternData.PhaseChannelData.HeadIntensity>();
                if (PatternToHighlight == null)  //revert to using collection instead
                {
                    PatternData pd = (PatternData)parentForm.ucPatternTable.rlvPatternData.SelectedItem.DataBoundItem;
                    byte phase = pd.getPhase();
                    // Phase 0 highlights head list 1; any other phase highlights list 3.
                    if (phase == 0) highlight = pd.getHeadList(1); else highlight = pd.getHeadList(3);
                    // The mask is the first list of the row's first Heads entry, when there is
                    // one.
                    if (pd.Heads.Count > 0) mask = pd.Heads[0].Heads1List;
                    HeadsList = pd.getHeadList(1);
                    // Phase counts are built only for phase 2 or higher; lower phases set the list
                    // to null.
                    if (phase >= 2)
                    {
                        for (i = 0; i < HeadsList.Count; i++)
                        {
                            accidental[HeadsList[i].Head]++;
                        }
                        HeadsList = pd.getHeadList(2);
                        for (i = 0; i < HeadsList.Count; i++)
                        {
                            accidental[HeadsList[i].Head] += 2;
                        }
                    }
                    else accidental = null;
                }
                else
                {
                    highlight.AddRange(PatternToHighlight.Heads1List);
                    highlight.AddRange(PatternToHighlight.Heads2List);  //not used; no phasing for work heads
                    // Keeps the first entry for each head number, in order of first appearance.
                    highlight = highlight.GroupBy(h => h.Head).Select(g => g.First()).ToList();  //if both colours are the same in a step, remove duplicates from the highlight list
                    // A mask step shows its heads as the mask and highlights nothing.
                    if (PatternToHighlight.isMask())
                    {
                        mask = highlight;
                        highlight = new List<PatternData.PhaseChannelData.HeadIntensity>();
                    }
                    HeadsList = PatternToHighlight.Heads1List;
                    for (i = 0; i < HeadsList.Count; i++)
                    {
                        accidental[HeadsList[i].Head]++;
                    }
                    HeadsList = PatternToHighlight.Heads2List;
                    if (HeadsList.Count == 0)
                    {
                        // With no second list there's no phasing: a mask step gets an empty count
                        // list, any other step gets null, and the counts from the first list are
                        // dropped.
                        if (PatternToHighlight.isMask()) accidental = new List<short>(); else accidental = null;
                    }
                    else
                    {
                        for (i = 0; i < HeadsList.Count; i++)
                        {
                            accidental[HeadsList[i].Head] += 2;
                        }
                    }
                }
                // Every lens gets the same list objects, so ClearHighlightList's Clear on one lens
                // empties them for all lenses.
                for (i = 0; i < currentVantage.lensConfig.Length; i++)  //May need to be per item when diamond highlights returns
                {
                    currentVantage.lensConfig[i].highlightList = highlight;
                    currentVantage.lensConfig[i].phaseList = accidental;
                    currentVantage.lensConfig[i].maskList = mask;
                }
                // During an animation the next animated frame is left to draw the new state.
                if (!LocalAnimations.IsAnimating)
                    SimpleRepaintLightbar();
            }
        }

        /// <summary>
        /// Redraws the lightbar with all four repaint flags false. The object returned is disposed
        /// at once.
        /// </summary>
        private void SimpleRepaintLightbar()
        {
            using (repaintLightbar(false, false, false, false))
            {
                //Waits for dispose before allowing resource to be removed from memory
            }
        }
    }
}
