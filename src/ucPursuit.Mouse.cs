/*
 * Handles mouse input on the lightbar picture box of the pursuit editor. Left clicks change shell,
 * head, matrix, cable and auto-dim settings in place. Right clicks fill in and show one of two
 * context menus, and the two right-click handlers apply the chosen item. PbLightbar_MouseClick
 * resolves a click with GetShellIndex into a region code: lens indexes from 0 upward, 21–26 for
 * fixed areas, or -1, which is passed on to DoHeadIndex to find a head. DoHeadIndex stores lens,
 * head and click area in cmsHeadConfig.Tag for HandleLEDRightClick, and cmsShellColours.Tag
 * carries the solar/GSync bit for HandleRightClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using static RenveLix.Serialise;

namespace RenveLix
{
    public partial class ucPursuit : UserControl
    {
        #region Right Click Events
        /// <summary>
        /// User has right clicked one of the lens head context menu items. Essentially a road code highlighter.
        /// Can also be used to "edit" a pattern too by selecting a pattern on the right and right clicking 
        /// the pursuit to change the corresponding channel on.
        /// </summary>
        /// <param name="sender">the menu item selected</param>
        /// <param name="e">the selected head colours for each lensConfiguration</param>
        private void HandleLEDRightClick(object sender, MouseEventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to
            // ToolStripMenuItems.
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // The tag is set by DoHeadIndex just before the menu is shown: [0] is the lens index,
            // [1] the head index within that lens and [2] the click area as a short.
            short[] locations = (short[])cmsHeadConfig.Tag;
            if (item.Tag == null) return; //all of the items have a tag except for the head title items and the cmsHeadConfigStrip tag holds the data we need

            // Any running animation is stopped and the caption refreshed before the configuration
            // is changed.
            animationOff();
            SetCaption();
            if (item.Equals(setChannelToolStripMenuItem)) //entered the channel dialog             
            {
                // When the stored click area is off, no channel window was hit, so editChannel is
                // skipped but the head's channel check below still runs.
                pursuitClickArea headToCheck = (pursuitClickArea)locations[2];
                if (headToCheck != pursuitClickArea.off)
                {
                    currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].editChannel(pbLightbar, resizeRatio, headToCheck);
                }
                SetCaption();
                currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].headChangedCheckChannel();
            }
            else if (item.Equals(SignLightToolStripMenuItem))
                DoSignLightDialog(locations[0], locations[1]);
            else
            {
                // Tags are decoded by prefix. "p" plus a digit is a pattern phase, "L" plus a
                // number is a lower colour, and anything else is treated as an upper head colour
                // value.
                if (item.Tag.ToString()[0] == 'p') //entered the pattern phase selector
                {
                    // Only the second character is read as the phase, so tag "p3" gives '3' - '0'
                    // = 3.
                    sbyte iPhase = (sbyte)(item.Tag.ToString()[1] - '0');
                    // This needs a row selected in the pattern table, because the phase is written
                    // into that row's PatternData.
                    PatternData selPat = (PatternData)parentForm.ucPatternTable.rlvPatternData.SelectedItem.DataBoundItem;
                    // The channel is taken from the head part that was right-clicked, so a lower
                    // click and an upper click on the same head can address different channels.
                    ushort patternChannel = (ushort)currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].getChannelNumber((pursuitClickArea)locations[2]);
                    // The menu item's Checked state shows the current membership, so passing its
                    // inverse toggles the channel in or out of that phase.
                    selPat.setHead(patternChannel, iPhase, !item.Checked);
                    currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].headChangedCheckChannel();
                    // The pattern grid is resynchronised so the toggled phase shows in the table
                    // straight away.
                    parentForm.ucPatternTable.rlvPatternData.ListViewElement.SynchronizeVisualItems();
                    
                    highlightItems(null);
                }
                else if (item.Tag.ToString()[0] == 'L') {
                    // The number after the "L" prefix becomes the lower colour, for example tag
                    // "L4" gives Substring(1) = "4" and LowerColour 4.
                    currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].LowerColour = Convert.ToByte(item.Tag.ToString().Substring(1));
                    currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].headChangedCheckChannel();
                }
                else
                {
                    if (item.HasDropDownItems) return;//most likely one of the title headers

                    // When this head carries a sign, picking an ordinary colour first removes the
                    // sign through setSignLight with empty text and the delete flag set, then
                    // colours the partner head below.
                    if (currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].bSignOn) //if the sign is on and the user has chosen a non sign colour
                    {
                        currentPursuit.lensConfiguration[locations[0]].setSignLight(locations[1], "", pursuitUpperHeadColours.off, false, false, true);

                        // The tag value is cast through sbyte so negative tag values map onto the
                        // enum as well.
                        pursuitUpperHeadColours itemVal = (pursuitUpperHeadColours)(sbyte)NumericHelper.Val(item.Tag);

                        //and change the adjacry face as set up on themain always on gui
                        switch (locations[1])
                        {
                            // Heads pair up as 0 with 1 and 2 with 3, so clearing a sign on one
                            // head gives its partner the chosen colour; head indexes outside 0–3
                            // change no partner.
                            case 0: //change top face beside it
                                currentPursuit.lensConfiguration[locations[0]].heads[1].colour = itemVal;
                                break;
                            case 1:
                                currentPursuit.lensConfiguration[locations[0]].heads[0].colour = itemVal;
                                break;
                            case 2:
                                currentPursuit.lensConfiguration[locations[0]].heads[3].colour = itemVal;
                                break;
                            case 3:
                                currentPursuit.lensConfiguration[locations[0]].heads[2].colour = itemVal;
                                break;
                        }

                    }

                    // The ECE item is shown checked when bSAE is false (set in DoHeadIndex), and
                    // bSAE is written from the inverse of the item's Checked state.
                    if (item.Equals(ECEToolStripMenuItem))
                    {
                        currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].bSAE = !ECEToolStripMenuItem.Checked;
                    }
                    else
                    {
                        // Upper colour tags are parsed numerically and cast through sbyte, then
                        // the head's channel is rechecked for the new colour.
                        currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].colour = (pursuitUpperHeadColours)(sbyte)NumericHelper.Val(item.Tag.ToString());
                        currentPursuit.lensConfiguration[locations[0]].heads[locations[1]].headChangedCheckChannel();
                    }

                }

                // Only this final branch reaches the refresh below; the channel and sign-light
                // branches above, and the early return on title items, end without refreshing the
                // thumbnails.
                SetChannel101(false);
                RefreshThumbnails(currentPursuit);
            }
        }

        /// <summary>
        /// used for the count south influence,rear matrix display and AC wire selector
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">NO USE</param>
        private void HandleRightClick(object sender, EventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to
            // ToolStripMenuItems.
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.HasDropDownItems) return; //most likely one of the title items
            animationOff();
            // Tags starting with 'L' change nothing here, and only the thumbnail refresh at the
            // end runs for them.
            if (item.Tag.ToString()[0] != 'L')
            {
                SetCaption();

                if (item.Equals(SolarPVToolStripMenuItem))
                {
                    // cmsShellColours.Tag holds the solar/GSync bit stored by
                    // PbLightbar_MouseClick when the menu opened; the second argument is false for
                    // solar and true for GSync.
                    currentPursuit.lensConfiguration[currentShellIndex].ToggleSolarOrGsync(Convert.ToByte(cmsShellColours.Tag), false);
                }
                else if (item.Equals(GSyncToolStripMenuItem))
                {
                    currentPursuit.lensConfiguration[currentShellIndex].ToggleSolarOrGsync(Convert.ToByte(cmsShellColours.Tag), true);
                }
                else if (item.Equals(AutoDimToolStripMenuItem))
                {
                    cbAutoDimEnabled.Checked = !cbAutoDimEnabled.Checked;
                }
                else if (item.Tag.ToString().StartsWith("F"))
                {
                    // Matrix tags are a letter plus one digit. "F2" reads character '2' and sets
                    // the front type to value 2, which matches the tags that
                    // CheckCorrectMatrixMenuItem compares against.
                    currentPursuit.MatrixFrontType = (MatrixType)NumericHelper.Val(item.Tag.ToString()[1]);
                }
                else if (item.Tag.ToString().StartsWith("R"))
                {
                    currentPursuit.MatrixRearType = (MatrixType)NumericHelper.Val(item.Tag.ToString()[1]);
                }
                else if (item.Equals(CableLeftToolStripMenuItem)){
                    currentPursuit.CableExitLeft = true;
                }
                else if(item.Equals(CableRightToolStripMenuItem)) {
                    currentPursuit.CableExitLeft = false;
                } else {
                    // Any remaining item is a shell colour whose tag holds the numeric colour
                    // value.
                    currentPursuit.lensConfiguration[currentShellIndex].colour = (pursuitShellColours)Convert.ToSByte(item.Tag);

                    if (currentShellIndex == 0) { //if thje user has changed the photocalibration colour
                        setPhotoCalibrationValues(gbPhotoCalib, currentPursuit.lensConfiguration[currentShellIndex].colour);
                    }
                }
            }
            RefreshThumbnails(currentPursuit);
        }

        #endregion

        #region Local Methods

        //used to speed up the repaint when splitter changes
        private void ScLightbar_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The animation is stopped before the repaint so the resized lightbar is drawn as a
            // still image.
            animationOff();
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// show the hover state of the lightbar on mouse enter unless animating
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PbLightbar_MouseEnter(object sender, EventArgs e)
        {
            // While an animation runs, entering does not set the hover state or repaint.
            if (LocalAnimations.IsAnimating) return;

            bHover = true;
            SimpleRepaintLightbar();
        }

        private void PbLightbar_MouseLeave(object sender, EventArgs e)
        {
            // While either context menu opened from the lightbar is showing, leaving the picture
            // box keeps the hover state, so the menus do not lose their highlighted lightbar.
            if (cmsHeadConfig.Visible) return;
            if (cmsShellColours.Visible) return;

            bHover = false;

            // The lightbar combobox is hidden only when its list is closed; if the list is dropped
            // down, the method stops here with the combobox still visible.
            if (!cmbLightbars.DroppedDown) cmbLightbars.Visible = false; else return;
            if (LocalAnimations.IsAnimating) return;
            SimpleRepaintLightbar();
        }

        private void PbLightbar_Click(object sender, EventArgs e)
        {
            // Focus is moved to the picture box on a click so keyboard focus leaves any other
            // control.
            pbLightbar.Focus();
        }

        /// <summary>
        /// user has clicked the lightbar to edit it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PbLightbar_MouseClick(object sender, MouseEventArgs e)
        {
            // The mutex is held for the whole click; the path returns early only at the
            // locked-pursuit check, which releases it first, and every other path reaches the
            // release at the end.
            displayMutex.WaitOne();
            animationOff();
            cmbLightbars.Visible = false;
            // GetShellIndex fills this with the solar/GSync position bit that was hit, or leaves
            // it 0 when the shell body or a fixed area was clicked.
            byte shellClicked = 0;

            currentShellIndex = GetShellIndex(e.Location, ref shellClicked);

            //shows the l;ightbar context menu
            if (e.Button == MouseButtons.Right)
            {//display right click display for this section of lightbar
                // A right click on a shell or a fixed area shows the shell menu, and a right click
                // anywhere else is passed on to the head menu logic.
                if (currentShellIndex >= 0)
                {
                    foreach (ToolStripItem itm in cmsShellColours.Items)
                    {
                        if (itm is ToolStripMenuItem ritm)
                        {

                            // The solar item is offered only when a solar/GSync position was hit
                            // and the length allows solar. It is checked when that bit is set in
                            // solarOn, for example solarOn 0b0101 with shellClicked 0b0100 is
                            // checked.
                            if (itm.Equals(SolarPVToolStripMenuItem))
                            {
                                if (shellClicked > 0)
                                {
                                    ritm.Checked = (currentPursuit.lensConfiguration[currentShellIndex].solarOn & shellClicked) == shellClicked;
                                    itm.Available = thisLengthConfig.SolarEnabled;
                                }
                                else
                                {
                                    itm.Available = false;
                                }
                            }
                            else if (itm.Equals(GSyncToolStripMenuItem))
                            {
                                if (shellClicked > 0)
                                {
                                    ritm.Checked = currentPursuit.lensConfiguration[currentShellIndex].GSyncPosition == shellClicked;
                                    // The GSync item can be used only when this position already
                                    // holds the GSync or HasGsync reports false for the pursuit.
                                    itm.Enabled = ritm.Checked || !currentPursuit.HasGsync();
                                }
                                else
                                {
                                    itm.Available = false;
                                }
                            }
                            else if (itm.Equals(AutoDimToolStripMenuItem))
                            {
                                ritm.Checked = cbAutoDimEnabled.Checked;
                            }
                            else if (itm.Equals(FrontMessageDisplayToolStripMenuItem))
                            {
                                // The tag to match is built from the enum value, for example
                                // MatrixFrontType 2 gives "F2", so exactly the matching drop-down
                                // item ends up checked.
                                CheckCorrectMatrixMenuItem(ref ritm, "F" + ((int)currentPursuit.MatrixFrontType).ToString());
                                itm.Available = thisLengthConfig.MatrixEnabled;
                            }
                            else if (itm.Equals(RearMessageDisplayToolStripMenuItem))
                            {
                                CheckCorrectMatrixMenuItem(ref ritm, "R" + ((int)currentPursuit.MatrixRearType).ToString());
                                itm.Available = thisLengthConfig.MatrixEnabled;
                            }
                            else if (itm.Equals(CableLeftToolStripMenuItem) || itm.Equals(CableRightToolStripMenuItem))
                            {
                                // The two cable items act as a pair, so exactly one is checked
                                // from the single CableExitLeft flag.
                                ritm.Checked = itm.Equals(CableLeftToolStripMenuItem) ? currentPursuit.CableExitLeft : !currentPursuit.CableExitLeft;
                            }
                            else //shell colours
                            {
                                // Shell colour items are hidden when a solar/GSync spot was
                                // clicked or when the code is beyond the last lens, which is the
                                // case for the fixed areas 21–26.
                                if (shellClicked > 0 || currentShellIndex > currentPursuit.lensConfiguration.GetUpperBound(0))
                                {
                                    itm.Available = false;
                                }
                                else
                                {
                                    // An empty tag leaves the item unchecked; otherwise the item
                                    // is checked when its value matches the shell's colour
                                    // compared as sbyte.
                                    ritm.Checked = !string.IsNullOrEmpty(Convert.ToString(itm.Tag)) && Convert.ToSByte(itm.Tag) == (sbyte)currentPursuit.lensConfiguration[currentShellIndex].colour;
                                    // Only colours in shellColours, the list the left click cycles
                                    // through, are offered.
                                    itm.Available = shellColours.Contains((pursuitShellColours)Convert.ToSByte(itm.Tag));
                                }
                            }
                        }
                    }

                    // The separator is shown only when a real lens shell was clicked, not a fixed
                    // area.
                    tmiMatrixSep.Available = currentShellIndex <= currentPursuit.lensConfiguration.GetUpperBound(0);

                    // The bit is stored on the menu so HandleRightClick knows which position to
                    // toggle after the menu closes.
                    cmsShellColours.Tag = shellClicked;
                    cmsShellColours.Show(pbLightbar, e.Location);
                }
                else
                {//clicked on a headplision
                    DoHeadIndex(e.Location, true);
                }
            }

            //shows the edit head dialog
            if (e.Button == MouseButtons.Left) {
                // A locked pursuit ignores left clicks on shells and fixed areas, but a head click
                // (-1) still goes on to DoHeadIndex, which sends it to the pattern table while
                // recording.
                if(currentPursuit.bLocked && currentShellIndex >= 0) {
                    displayMutex.ReleaseMutex();
                    return; //ignore clicks while pattern being recorded/played
                }
                // The cases are the region codes returned by GetShellIndex; lens indexes and -1
                // fall to the default.
                switch (currentShellIndex) {
                    case 21:
                        currentPursuit.CableExitLeft = true;
                        SetCaption();
                        break;
                    case 22:
                        currentPursuit.CableExitLeft = false;
                        SetCaption();
                        break; 
                    // The type is copied into a local because a property cannot be passed by ref.
                    // It then steps Off → Red → Amber → Off and is written back.
                    case 23:
                        MatrixType frontType = currentPursuit.MatrixFrontType;
                        IncrementMatrixColour(ref frontType);
                        currentPursuit.MatrixFrontType = frontType;
                        SetCaption();
                        break;
                    case 24:
                        MatrixType rearType = currentPursuit.MatrixRearType;
                        IncrementMatrixColour(ref rearType);
                        currentPursuit.MatrixRearType = rearType;
                        SetCaption();
                        break;
                    case 25: //autoDim
                        cbAutoDimEnabled.Checked = !cbAutoDimEnabled.Checked;
                        SetCaption();
                        break;
                    case 26: //clicked the lightbar selection combobox
                        cmbLightbars.Visible = true;
                        cmbLightbars.DroppedDown = true;
                        break;
                    default:
                        if (currentShellIndex >= 0) {
                            if (shellClicked>0)
                            {
                                // A click on the position that holds the GSync goes straight to
                                // ToggleSolarOrGsync without the solar limit or SolarEnabled
                                // check.
                                if (currentPursuit.lensConfiguration[currentShellIndex].GSyncPosition == shellClicked) {
                                    currentPursuit.lensConfiguration[currentShellIndex].ToggleSolarOrGsync(shellClicked, false);
                                }
                                else if (currentPursuit.GetSolarCount()>= 8 && (currentPursuit.lensConfiguration[currentShellIndex].solarOn & shellClicked) == 0) {
                                    MessageBox.Show("Maximum of 8 solar panels allowed.", "Solar Panel Limit Reached", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else if (thisLengthConfig.SolarEnabled)
                                    currentPursuit.lensConfiguration[currentShellIndex].ToggleSolarOrGsync(shellClicked, false);
                            }
                            else
                            {
                                // The shell cycles to the next colour in shellColours and wraps to
                                // the first. With 3 colours and the current one at index 2, the
                                // result is 3, which resets to 0. A colour not in the list gives
                                // IndexOf -1 + 1 = 0, the first colour.
                                short iNewShell = (short)(shellColours.IndexOf(currentPursuit.lensConfiguration[currentShellIndex].colour) + 1);
                                if (iNewShell >= shellColours.Count)
                                    iNewShell = 0;

                                currentPursuit.lensConfiguration[currentShellIndex].colour = shellColours[iNewShell];

                                if (currentShellIndex == 0)
                                { //if thje user has changed the photocalibration colour
                                    setPhotoCalibrationValues(gbPhotoCalib, currentPursuit.lensConfiguration[currentShellIndex].colour);
                                }


                            }
                        }
                        else
                        {
                            // A left click outside all shells and fixed areas is treated as a
                            // possible head click.
                            DoHeadIndex(e.Location, false);
  
                        }
                        SetCaption();
                        break;
                }
                // The thumbnails are refreshed after every left-click path except the locked early
                // return.
                RefreshThumbnails(currentPursuit);
            }


            displayMutex.ReleaseMutex();
        }

        private void IncrementMatrixColour(ref MatrixType MatrixColour) {
            // Each call moves one step in the Off → Red → Amber → Off cycle; any other value is
            // left unchanged.
            switch (MatrixColour) {
                case MatrixType.Off:
                    MatrixColour = MatrixType.Red;
                    break;
                case MatrixType.Red:
                    MatrixColour = MatrixType.Amber;
                    break;
                case MatrixType.Amber:
                    MatrixColour = MatrixType.Off;
                    break;
            }
        }

        private void CheckCorrectMatrixMenuItem(ref ToolStripMenuItem parentMenuItem, string TagToFind) {
            // Each drop-down entry is cast to ToolStripMenuItem by the foreach, so the submenu
            // must hold only menu items; exactly the entry whose tag equals TagToFind is checked.
            foreach (ToolStripMenuItem chk in parentMenuItem.DropDownItems) {
                chk.Checked = System.Convert.ToString(chk.Tag) == TagToFind;
            }
        }

        /// <summary>
        /// gets the shell clicked (or the lightbar submenu) if not found then -1
        /// </summary>
        /// <param name="mousePoint"></param>
        /// <param name="SolarOrGsyncClicked"></param>
        /// <returns></returns>
        private short GetShellIndex(Point mousePoint, ref byte SolarOrGsyncClicked)
        {
            // The bit is reset first so every return except a lens hit reports no solar/GSync
            // spot.
            SolarOrGsyncClicked = 0;
            ushort pbWidth = (ushort)pbLightbar.Image.Width;


            // The fixed areas are tested before the shells, so a point inside both resolves to the
            // fixed-area code. Every fixed-area test uses lens 0's geometry.
            if (currentPursuit.lensConfiguration[0].withinLength(mousePoint, resizeRatio, pbWidth))
            {
                return 26; //all lensConfigurations are the same length
            }
            else if (currentPursuit.lensConfiguration[0].withinAutoDim(mousePoint, resizeRatio))
            {
                return 25; //all lensConfigurations are the same length
            }

            if (thisLengthConfig.MatrixEnabled)
            {
                //check if in the 1100mm front text
                bool? bFrontMessgae = currentPursuit.lensConfiguration[0].withinFrontMatrix(mousePoint, resizeRatio, pbWidth);

                // Null means the point is outside both matrix texts; true gives 23 for the front
                // and false gives 24 for the rear.
                if (bFrontMessgae != null)
                    return (short)(bFrontMessgae == true ? 23 : 24); //all lensConfigurations are the same length
            }

            //check if in the wire exit sign on the left of the lightbar
            bool? bLeft = currentPursuit.lensConfiguration[0].withinCableLeft(mousePoint, resizeRatio, pbWidth, NumericHelper.Val(cmbLightbars.SelectedItem.ToString()) <= 900 ? cablePositionAdjustment : 0);
            if (bLeft != null)
                return (short)(bLeft == true ? 21 : 22); //all lensConfigurations are the same length

            
            //check if within the legal shell
            for (byte iLens = 0; iLens < currentPursuit.lensConfiguration.Length; iLens++)
            {
                // The first lens whose within test passes is returned, and that test may set
                // SolarOrGsyncClicked on the way.
                if (currentPursuit.lensConfiguration[iLens].within(mousePoint, resizeRatio, ref SolarOrGsyncClicked))
                {
                    return iLens;
                }
            }
            // -1 tells the caller that no shell or fixed area was hit, so a head lookup follows.
            return -1;
        }

        /// <summary>
        /// determines if the item clicked if a head plision and if so pops up the remove/add channel left button or right button sign dialog
        /// </summary>
        /// <param name="mousePoint">point clicked</param>
        /// <param name="bRightClick">if can edit channel and left or right bool as overriden</param>
        private void DoHeadIndex(Point mousePoint, bool bRightClick)
        {
            // Each lens is searched in turn; withinHead returns [head index, click area], and a
            // negative head index means the point is not on a head of that lens.
            short[] locations = null;
            for (byte iLens = 0; iLens < currentPursuit.lensConfiguration.Length; iLens++)
            {
                locations = currentPursuit.lensConfiguration[iLens].withinHead(mousePoint, resizeRatio);
                pursuitClickArea locClicked = (pursuitClickArea)locations[1];
                // Click areas are grouped into upper parts (sign, upper colour, channel windows
                // and LEDs) and lower parts (area 0 or the lower channel), and the groups decide
                // which menu items apply.
                bool bUppers = new pursuitClickArea[] { pursuitClickArea.sign, pursuitClickArea.upper, pursuitClickArea.upperChannel, pursuitClickArea.upperChannelLeft, pursuitClickArea.upperChannelright, pursuitClickArea.upperLEDLeft, pursuitClickArea.upperLEDRight }.Contains(locClicked);
                bool bLowers = (short)locClicked == 0 || locClicked == pursuitClickArea.lowerChannel;

                //check if a lens has been clicked
                if (locations[0] >= 0)
                {
                    if (bRightClick)
                    {//handle the right click where channel change possible
                        // The same layout that HandleLEDRightClick reads back: lens, head, click
                        // area.
                        cmsHeadConfig.Tag = new short[] { iLens, locations[0], locations[1] };

                        foreach (ToolStripItem itm in cmsHeadConfig.Items)
                        {
                            if (itm is ToolStripMenuItem oitm)
                            {
                                // Every item and sub-item is unchecked first so only states that
                                // match this head are shown as checked.
                                oitm.Checked = false;
                                if (oitm.HasDropDownItems)
                                {
                                    foreach (ToolStripMenuItem chkitm in oitm.DropDownItems)
                                    {
                                        chkitm.Checked = false;
                                    }
                                    if (oitm.Equals(patternPhaseToolStripMenuItem))
                                    {
                                        // Phase editing is enabled only when the clicked part is
                                        // lit: an upper colour other than off, or a non-zero lower
                                        // colour.
                                        oitm.Enabled = ((bUppers && currentPursuit.lensConfiguration[iLens].heads[locations[0]].colour != pursuitUpperHeadColours.off) || (bLowers && currentPursuit.lensConfiguration[iLens].heads[locations[0]].LowerColour != 0));
                                        parentForm.ucPatternTable.SetPhaseContextMenuItems(oitm, currentPursuit.lensConfiguration[iLens].heads[locations[0]].getChannelNumber(locClicked));
                                    }
                                }
                                if (oitm.Equals(UpperHeadTitleToolStripMenuItem))
                                {
                                    itm.Available = bUppers;
                                }
                                else if (oitm.Equals(LowerHeadTitleToolStripMenuItem))
                                {
                                    itm.Available = bLowers;
                                }
                                else if (oitm.Equals(setChannelToolStripMenuItem))
                                {
                                    //enabled when not off or lower has some channel see check head on ucheads size_changed
                                    itm.Enabled = (bUppers && currentPursuit.lensConfiguration[iLens].heads[locations[0]].colour != pursuitUpperHeadColours.off) || (bLowers && currentPursuit.lensConfiguration[iLens].heads[locations[0]].LowerColour != 0);
                                }
                                else if (!string.IsNullOrEmpty((string)itm.Tag))
                                {
                                    // Tag conventions: a trailing "s" marks an upper colour, a
                                    // leading "L" a lower colour, and "-1" the empty colour.
                                    string tagString = (string)itm.Tag;
                                    // if the sign is on then don't open sthe display gram dialog on check colours on head colours menu
                                    if (oitm.Equals(SignLightToolStripMenuItem) && currentPursuit.lensConfiguration[iLens].heads[locations[0]].bSignOn)
                                    {
                                        oitm.Checked = true;
                                    }
                                    else if (oitm.Equals(ECEToolStripMenuItem))
                                    {
                                        // The ECE item is offered only on upper parts, only to
                                        // users whose UserAuth has the UA_ENG bit, and only when
                                        // no sign is on the head.
                                        ECEToolStripMenuItem.Available = bUppers && (frmMain.UserAuth & frmMain.UA_ENG) != 0 && !currentPursuit.lensConfiguration[iLens].heads[locations[0]].bSignOn;
                                        ECEToolStripMenuItem.Checked = !currentPursuit.lensConfiguration[iLens].heads[locations[0]].bSAE;
                                    }
                                    else if (tagString.EndsWith("s"))
                                    {
                                        // While a sign is on, the colour items stay unchecked;
                                        // otherwise the item matching the head colour is checked,
                                        // and only colours in upperColours are offered.
                                        if (!currentPursuit.lensConfiguration[iLens].heads[locations[0]].bSignOn) oitm.Checked = (sbyte)Conversion.Val(tagString) == (sbyte)currentPursuit.lensConfiguration[iLens].heads[locations[0]].colour;

                                        //are we in upper heads mode
                                        oitm.Available = bUppers && upperColours.Contains((pursuitUpperHeadColours)(sbyte)Conversion.Val(tagString));
                                    }                                                                        
                                    else if (tagString[0] == 'L')
                                    {
                                        if ((tagString.Substring(1) == currentPursuit.lensConfiguration[iLens].heads[locations[0]].LowerColour.ToString())) oitm.Checked = true;
                                        //in lower head mode
                                        oitm.Available = bLowers && (tagString=="L0" || lowerColours.Contains((pursuitLowerHeadColours)(byte)NumericHelper.Val(tagString.Substring(1))));
                                        // On the first and last lens, a non-horizontal lower head
                                        // offers users without UA_ENG only the first two entries
                                        // of lowerColours. A tag not found in the list gives
                                        // FindIndex -1, which is below 2, so it stays enabled.
                                        oitm.Enabled = !(bLowers && (iLens <= 0 || iLens >= currentPursuit.lensConfiguration.Length - 1) && !currentPursuit.lensConfiguration[iLens].heads[locations[0]].IsHorizontal && (frmMain.UserAuth & frmMain.UA_ENG) == 0) || lowerColours.FindIndex(lc => (byte)lc == (byte)Convert.ToInt32(tagString.Substring(1))) < 2;
                                    }
                                    if (oitm.Equals(EmptyToolStripMenuItem)) itm.Available = bUppers;

                                    // The empty item is checked when the head colour's underlying
                                    // value is -1.
                                    if (tagString == "-1" && (sbyte)Convert.ToInt32(tagString) == (sbyte)currentPursuit.lensConfiguration[iLens].heads[locations[0]].colour)
                                    {
                                        oitm.Checked = true;
                                    }
                                }
                            }
                        }
                        // The sign item is shown only for upper parts on a lens whose sType is
                        // "L".
                        SignLightToolStripMenuItem.Visible = bUppers && currentPursuit.lensConfiguration[iLens].sType == "L";
                        cmsHeadConfig.Show(pbLightbar, mousePoint);
                    }
                    else
                    {//left mouse held down highlight patterns in pattern table that use this channel
                        
                        // While the pursuit is locked, a head click sends its channel to the
                        // pattern table instead of editing the head, and break ends the lens
                        // search.
                        if (currentPursuit.bLocked)
                        {
                            //user has left clicked a pursuit head and is recording a pattern
                            parentForm.ucPatternTable.PatternChannelClick(currentPursuit.lensConfiguration[iLens].heads[locations[0]].getChannelNumber((pursuitClickArea)locations[1]));
                            if (parentForm.ucPatternTable.rlvPatternData.CanFocus) parentForm.ucPatternTable.rlvPatternData.Focus();
                            break;
                        }
                        else
                        {
                            //caller had permission to edit head or ins't from the select channel popup screen
                            if ((locations[1] == 4 || locations[1] == 8 || locations[1] == 7 || locations[1] == 3 || locations[1] == 5) || locations[1] == 6)
                            {
                                if ((bUppers && currentPursuit.lensConfiguration[iLens].heads[locations[0]].colour == pursuitUpperHeadColours.off) || (bLowers && currentPursuit.lensConfiguration[iLens].heads[locations[0]].LowerColour == 0)) return;
                                //user has clicked a channel window - let them edit it
                                currentPursuit.lensConfiguration[iLens].heads[locations[0]].editChannel(pbLightbar, resizeRatio, (pursuitClickArea)locations[1]);

                                SetCaption();
                                currentPursuit.lensConfiguration[iLens].heads[locations[0]].headChangedCheckChannel();
                                break;
                            }
                            else if (locations[1] == 0)
                            { // lower heads selection
                                // Lower colours cycle by list position. The current colour's index
                                // plus one is the next position, and a colour not in the list
                                // gives -1 + 1 = 0, the first entry.
                                sbyte cyclePosition = (sbyte)currentPursuit.lensConfiguration[iLens].heads[locations[0]].LowerColour;
                                cyclePosition = (sbyte)(lowerColours.IndexOf((pursuitLowerHeadColours)(byte)cyclePosition) + 1);
                                if ((iLens == 0 || iLens == currentPursuit.lensConfiguration.Length - 1) && (frmMain.UserAuth & frmMain.UA_ENG) == 0 && !currentPursuit.lensConfiguration[iLens].heads[locations[0]].IsHorizontal)
                                {
                                    // For end lenses, non-horizontal heads and users without
                                    // UA_ENG, any step past position 1 is pushed to 127, so the
                                    // next test turns the head off. For example, index 1 gives 2,
                                    // which becomes 127, which gives LowerColour 0.
                                    if (cyclePosition > 1) cyclePosition = 127;
                                }
                                


                                if (cyclePosition > lowerColours.Count - 1)
                                {
                                    currentPursuit.lensConfiguration[iLens].heads[locations[0]].LowerColour = 0;
                                }
                                else
                                {
                                    currentPursuit.lensConfiguration[iLens].heads[locations[0]].LowerColour = (byte)lowerColours[cyclePosition];
                                }
                            }
                            else if (locations[1] == 1 || locations[1] == 101 || locations[1] == 100)
                            { //upper heads selection.  101 is the GSYNC version less shell
                                // Upper colours cycle the same way through upperColours, and
                                // stepping past the last entry sets the head to off.
                                sbyte cyclePosition = (sbyte)(upperColours.IndexOf(currentPursuit.lensConfiguration[iLens].heads[locations[0]].colour) + 1);
                                if (cyclePosition > upperColours.Count - 1)
                                {
                                    currentPursuit.lensConfiguration[iLens].heads[locations[0]].colour = pursuitUpperHeadColours.off;
                                }
                                else
                                {
                                    currentPursuit.lensConfiguration[iLens].heads[locations[0]].colour = upperColours[cyclePosition];
                                }

                            }
                            else if (locations[1] == 2)
                            {//sign text windows left upper and right upper head
                                DoSignLightDialog(iLens, locations[0]);
                            }
                            else if (locations[1] == -1)
                            { //user clicked behind the head selection - do nothing less show enlarged image
                                // A click behind the heads changes nothing; break leaves the
                                // search without the caption or channel updates.
                                break;
                            }


                            // Every head edit that falls through here updates the caption,
                            // rechecks the head's channel and calls SetChannel101.
                            SetCaption();
                            currentPursuit.lensConfiguration[iLens].heads[locations[0]].headChangedCheckChannel();

                            SetChannel101(false);
                        }
                    }
                }
            }
            // After the search, column widths are rechecked and a collection is forced on a
            // background thread, so the UI thread does not wait. The thread is marked background
            // so it cannot keep the process alive.
            new Thread(() =>
             {
                 Thread.CurrentThread.IsBackground = true;
                 parentForm.ucPatternTable.CheckColumnWidths(false);
                 GC.Collect();
            }).Start();


        }

        #endregion

        private void DoSignLightDialog(int lensIndex, int headIndex)
        {
            // The dialog starts from the head's current sign text, colour, invert and mirror
            // settings.
            headConfig selHead = currentPursuit.lensConfiguration[lensIndex].heads[headIndex];
            frmSignLight sign = new frmSignLight()
            {
                SignText = selHead.signText,
                Colour = selHead.colour,
                bInvert = selHead.bInvert,
                bMirror = selHead.bMirror
            };

            sign.ShowDialog(this);

            // The changes, including the dialog's delete flag, are applied only when the dialog
            // closes with OK; cancelling leaves the head untouched.
            if (sign.DialogResult == DialogResult.OK)
            {
                currentPursuit.lensConfiguration[lensIndex].setSignLight(headIndex, sign.SignText, sign.Colour, sign.bInvert, sign.bMirror, sign.bDelete);
            }
        }

        /// <summary>
        /// clear the current highlight list on this lightbar. Use when new pattern selected or ucPattern changes index
        /// </summary>
        private void ClearHighlightList(bool bRepaint)
        {
            // Each lens's highlight, mask and phase lists are emptied, or created when null, so
            // later code can use them without a null check.
            for (short iLens = 0; iLens < currentPursuit.lensConfiguration.Length; iLens++)
            {
                if (currentPursuit.lensConfiguration[iLens].highlightList != null)
                    currentPursuit.lensConfiguration[iLens].highlightList.Clear();
                else
                    currentPursuit.lensConfiguration[iLens].highlightList = new List<PatternData.PhaseChannelData.HeadIntensity>();

                if (currentPursuit.lensConfiguration[iLens].maskList != null)
                    currentPursuit.lensConfiguration[iLens].maskList.Clear();
                else
                    currentPursuit.lensConfiguration[iLens].maskList = new List<PatternData.PhaseChannelData.HeadIntensity>();

                if (currentPursuit.lensConfiguration[iLens].phaseList != null)
                    currentPursuit.lensConfiguration[iLens].phaseList.Clear();
                else
                    currentPursuit.lensConfiguration[iLens].phaseList = new List<short>();
            }



            // The repaint is optional so a caller making several changes can repaint once at the
            // end.
            if (bRepaint) SimpleRepaintLightbar();
        }

    }
}
