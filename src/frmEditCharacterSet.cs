/*
 * Edits a set of character bitmaps, each 8 pixels tall, held in characterSet, which the caller
 * fills together with parentTouchMatrix before the form loads. On load, parentTouchMatrix fills
 * the tile list, and selecting a tile points bm at that character's bitmap and paints it enlarged
 * in picEdit. Mouse painting, shifting, flipping, clearing, pasting and width changes all build or
 * alter a bitmap and hand it to updateBM. updateBM writes the bitmap back into characterSet,
 * repaints the editor and replaces the tile's thumbnail. transmutePoint turns mouse positions into
 * pixel cells, using frameSizeDiff as the on-screen size of one cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace RenveLix
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmEditCharacterSet : Form
    {

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is not null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.ListView lvCharacters;
        internal System.Windows.Forms.GroupBox gbPreview;
        internal System.Windows.Forms.Panel panEdit;
        internal System.Windows.Forms.Button btMovePixelsUp;
        internal System.Windows.Forms.Button btMovePixelsDown;
        /// <summary>
        /// Sets the width of the character being edited. Its designer value of 36 matches the 36
        /// blank columns that getBitmapFromBytes creates for an empty list.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown numFrameWidth;
        internal System.Windows.Forms.Label Label5;
        internal System.Windows.Forms.Button btMovePixelsRight;
        internal System.Windows.Forms.Button btMovePixelsLeft;
        internal System.Windows.Forms.Panel pPreview;
        /// <summary>
        /// Enlarged editing canvas. Each bitmap pixel is drawn as a square frameSizeDiff screen
        /// pixels wide, and its width follows numFrameWidth.
        /// </summary>
        internal System.Windows.Forms.PictureBox picEdit;
        internal System.Windows.Forms.Button btImportCharacters;
        internal System.Windows.Forms.Button OK_Button;
        internal System.Windows.Forms.Button btClearPixels;
        internal System.Windows.Forms.Button btCopyCharacter;
        internal System.Windows.Forms.ContextMenuStrip cmsCopyPaste;
        internal System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem PasteToolStripMenuItem;
        internal System.Windows.Forms.Button btPaste;
        internal System.Windows.Forms.Button btFlip;
        internal System.Windows.Forms.ToolTip ToolTip1;
        internal System.Windows.Forms.Button btFlipVertical;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lvCharacters = new System.Windows.Forms.ListView();
            cmsCopyPaste = new System.Windows.Forms.ContextMenuStrip(components);
            CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            PasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            gbPreview = new System.Windows.Forms.GroupBox();
            panEdit = new System.Windows.Forms.Panel();
            btFlipVertical = new System.Windows.Forms.Button();
            btFlipVertical.Click += new EventHandler(btFlipVertical_Click);
            btFlip = new System.Windows.Forms.Button();
            btFlip.Click += new EventHandler(btFlip_Click);
            btMovePixelsUp = new System.Windows.Forms.Button();
            btMovePixelsUp.Click += new EventHandler(btMovePixelsUp_Click);
            btMovePixelsDown = new System.Windows.Forms.Button();
            btMovePixelsDown.Click += new EventHandler(btMovePixelsDown_Click);
            numFrameWidth = new System.Windows.Forms.NumericUpDown();
            numFrameWidth.ValueChanged += new EventHandler(numFrameWidth_ValueChanged);
            Label5 = new System.Windows.Forms.Label();
            btMovePixelsRight = new System.Windows.Forms.Button();
            btMovePixelsRight.Click += new EventHandler(btMovePixelsRight_Click);
            btMovePixelsLeft = new System.Windows.Forms.Button();
            btMovePixelsLeft.Click += new EventHandler(btMovePixelsLeft_Click);
            pPreview = new System.Windows.Forms.Panel();
            picEdit = new System.Windows.Forms.PictureBox();
            picEdit.MouseMove += new MouseEventHandler(picEdit_MouseMove);
            picEdit.MouseDown += new MouseEventHandler(picEdit_MouseDown);
            picEdit.MouseUp += new MouseEventHandler(picEdit_MouseUp);
            picEdit.MouseLeave += new EventHandler(picEdit_MouseLeave);
            btImportCharacters = new System.Windows.Forms.Button();
            OK_Button = new System.Windows.Forms.Button();
            OK_Button.Click += new EventHandler(OK_Button_Click);
            btClearPixels = new System.Windows.Forms.Button();
            btClearPixels.Click += new EventHandler(btClearPixels_Click);
            btCopyCharacter = new System.Windows.Forms.Button();
            btCopyCharacter.Click += new EventHandler(btCopyCharacter_Click);
            btPaste = new System.Windows.Forms.Button();
            btPaste.Click += new EventHandler(btPaste_Click);
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            this.Load += new EventHandler(frmEditCharacterSet_Load);
            cmsCopyPaste.SuspendLayout();
            gbPreview.SuspendLayout();
            panEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numFrameWidth).BeginInit();
            pPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picEdit).BeginInit();
            SuspendLayout();
            // 
            // lvCharacters
            // 
            lvCharacters.Activation = System.Windows.Forms.ItemActivation.OneClick;
            lvCharacters.Anchor = (AnchorStyles)(Convert.ToInt32(AnchorStyles.Top) + Convert.ToInt32(AnchorStyles.Bottom) + Convert.ToInt32(AnchorStyles.Left));
            lvCharacters.BackColor = Color.White;
            lvCharacters.ContextMenuStrip = cmsCopyPaste;
            lvCharacters.FullRowSelect = true;
            lvCharacters.HideSelection = false;
            lvCharacters.Location = new Point(13, 13);
            lvCharacters.MultiSelect = false;
            lvCharacters.Name = "lvCharacters";
            lvCharacters.Size = new Size(172, 202);
            lvCharacters.TabIndex = 22;
            lvCharacters.TileSize = new Size(148, 26);
            lvCharacters.UseCompatibleStateImageBehavior = false;
            lvCharacters.View = View.Tile;
            lvCharacters.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(lvCharacters_ItemSelectionChanged);
            lvCharacters.KeyDown += new KeyEventHandler(lvCharacters_KeyDown);
            // 
            // cmsCopyPaste
            // 
            cmsCopyPaste.Items.AddRange(new ToolStripItem[] { CopyToolStripMenuItem, PasteToolStripMenuItem });
            cmsCopyPaste.Name = "cmsCopyPaste";
            cmsCopyPaste.Size = new Size(199, 48);
            // 
            // CopyToolStripMenuItem
            // 
            CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            CopyToolStripMenuItem.ShortcutKeys = (Keys)(Keys.Control | Keys.C);
            CopyToolStripMenuItem.Size = new Size(198, 22);
            CopyToolStripMenuItem.Text = "&Copy Character";
            CopyToolStripMenuItem.Click += new EventHandler(CopyToolStripMenuItem_Click);
            // 
            // PasteToolStripMenuItem
            // 
            PasteToolStripMenuItem.Name = "PasteToolStripMenuItem";
            PasteToolStripMenuItem.ShortcutKeys = (Keys)(Keys.Control | Keys.V);
            PasteToolStripMenuItem.Size = new Size(198, 22);
            PasteToolStripMenuItem.Text = "&Paste Character";
            PasteToolStripMenuItem.Click += new EventHandler(PasteToolStripMenuItem_Click);
            // 
            // gbPreview
            // 
            gbPreview.Anchor = (AnchorStyles)(Convert.ToInt32(AnchorStyles.Top) + Convert.ToInt32(AnchorStyles.Right));
            gbPreview.Controls.Add(panEdit);
            gbPreview.Controls.Add(pPreview);
            gbPreview.Location = new Point(191, 12);
            gbPreview.Name = "gbPreview";
            gbPreview.Size = new Size(622, 174);
            gbPreview.TabIndex = 23;
            gbPreview.TabStop = false;
            gbPreview.Text = "Character Editor (left-click to set, right-click to clear)";
            // 
            // panEdit
            // 
            panEdit.Controls.Add(btFlipVertical);
            panEdit.Controls.Add(btFlip);
            panEdit.Controls.Add(btMovePixelsUp);
            panEdit.Controls.Add(btMovePixelsDown);
            panEdit.Controls.Add(numFrameWidth);
            panEdit.Controls.Add(Label5);
            panEdit.Controls.Add(btMovePixelsRight);
            panEdit.Controls.Add(btMovePixelsLeft);
            panEdit.Location = new Point(563, 10);
            panEdit.Name = "panEdit";
            panEdit.Size = new Size(53, 158);
            panEdit.TabIndex = 16;
            // 
            // btFlipVertical
            // 
            btFlipVertical.Image = Properties.Resources.FlipVerticalHS;
            btFlipVertical.Location = new Point(28, 130);
            btFlipVertical.Name = "btFlipVertical";
            btFlipVertical.Size = new Size(24, 24);
            btFlipVertical.TabIndex = 40;
            ToolTip1.SetToolTip(btFlipVertical, "Flip bitmap vertically");
            btFlipVertical.UseVisualStyleBackColor = true;
            // 
            // btFlip
            // 
            btFlip.Image = Properties.Resources.FlipHorizontalHS;
            btFlip.Location = new Point(1, 130);
            btFlip.Name = "btFlip";
            btFlip.Size = new Size(24, 24);
            btFlip.TabIndex = 39;
            ToolTip1.SetToolTip(btFlip, "Flip bitmap horizontally");
            btFlip.UseVisualStyleBackColor = true;
            // 
            // btMovePixelsUp
            // 
            btMovePixelsUp.Image = Properties.Resources.Up_Orange;
            btMovePixelsUp.Location = new Point(15, 46);
            btMovePixelsUp.Name = "btMovePixelsUp";
            btMovePixelsUp.Size = new Size(24, 24);
            btMovePixelsUp.TabIndex = 24;
            ToolTip1.SetToolTip(btMovePixelsUp, "Move bitmap up");
            btMovePixelsUp.UseVisualStyleBackColor = true;
            // 
            // btMovePixelsDown
            // 
            btMovePixelsDown.Image = Properties.Resources.Down_Orange;
            btMovePixelsDown.Location = new Point(15, 102);
            btMovePixelsDown.Name = "btMovePixelsDown";
            btMovePixelsDown.Size = new Size(24, 24);
            btMovePixelsDown.TabIndex = 25;
            ToolTip1.SetToolTip(btMovePixelsDown, "Move bitmap down");
            btMovePixelsDown.UseVisualStyleBackColor = true;
            // 
            // numFrameWidth
            // 
            numFrameWidth.Location = new Point(6, 22);
            numFrameWidth.Maximum = new decimal(new int[] { MAXGRAPHICWIDTH, 0, 0, 0 });
            numFrameWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numFrameWidth.Name = "numFrameWidth";
            numFrameWidth.Size = new Size(41, 20);
            numFrameWidth.TabIndex = 22;
            ToolTip1.SetToolTip(numFrameWidth, "Bitmap width");
            numFrameWidth.Value = new decimal(new int[] { 36, 0, 0, 0 });
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Location = new Point(6, 5);
            Label5.Name = "Label5";
            Label5.Size = new Size(38, 13);
            Label5.TabIndex = 23;
            Label5.Text = "Width:";
            Label5.TextAlign = ContentAlignment.TopCenter;
            // 
            // btMovePixelsRight
            // 
            btMovePixelsRight.Image = Properties.Resources.Right_Orange_Short;
            btMovePixelsRight.Location = new Point(28, 74);
            btMovePixelsRight.Name = "btMovePixelsRight";
            btMovePixelsRight.Size = new Size(24, 24);
            btMovePixelsRight.TabIndex = 21;
            ToolTip1.SetToolTip(btMovePixelsRight, "Move bitmap right");
            btMovePixelsRight.UseVisualStyleBackColor = true;
            // 
            // btMovePixelsLeft
            // 
            btMovePixelsLeft.Image = Properties.Resources.Left_Orange_Short;
            btMovePixelsLeft.Location = new Point(1, 74);
            btMovePixelsLeft.Name = "btMovePixelsLeft";
            btMovePixelsLeft.Size = new Size(24, 24);
            btMovePixelsLeft.TabIndex = 20;
            ToolTip1.SetToolTip(btMovePixelsLeft, "Move bitmap left");
            btMovePixelsLeft.UseVisualStyleBackColor = true;
            // 
            // pPreview
            // 
            pPreview.AutoScroll = true;
            pPreview.Controls.Add(picEdit);
            pPreview.Location = new Point(11, 16);
            pPreview.Name = "pPreview";
            pPreview.Size = new Size(552, 152);
            pPreview.TabIndex = 15;
            // 
            // picEdit
            // 
            picEdit.BackColor = Color.Black;
            picEdit.Location = new Point(6, 10);
            picEdit.Name = "picEdit";
            picEdit.Size = new Size(540, 120);
            picEdit.TabIndex = 14;
            picEdit.TabStop = false;
            // 
            // btImportCharacters
            // 
            btImportCharacters.Enabled = false;
            btImportCharacters.Location = new Point(431, 192);
            btImportCharacters.Name = "btImportCharacters";
            btImportCharacters.Size = new Size(114, 23);
            btImportCharacters.TabIndex = 30;
            btImportCharacters.Text = "Import &Character(s)...";
            ToolTip1.SetToolTip(btImportCharacters, "Import characters from another file");
            btImportCharacters.UseVisualStyleBackColor = true;
            // 
            // OK_Button
            // 
            OK_Button.Anchor = AnchorStyles.None;
            OK_Button.Location = new Point(746, 192);
            OK_Button.Name = "OK_Button";
            OK_Button.Size = new Size(67, 23);
            OK_Button.TabIndex = 26;
            OK_Button.Text = "Close";
            // 
            // btClearPixels
            // 
            btClearPixels.Location = new Point(551, 192);
            btClearPixels.Name = "btClearPixels";
            btClearPixels.Size = new Size(114, 23);
            btClearPixels.TabIndex = 31;
            btClearPixels.Text = "Clear All &Pixels...";
            ToolTip1.SetToolTip(btClearPixels, "Clear all pixels in the bitmap");
            btClearPixels.UseVisualStyleBackColor = true;
            // 
            // btCopyCharacter
            // 
            btCopyCharacter.ImageAlign = ContentAlignment.MiddleLeft;
            btCopyCharacter.Location = new Point(191, 192);
            btCopyCharacter.Name = "btCopyCharacter";
            btCopyCharacter.Size = new Size(114, 23);
            btCopyCharacter.TabIndex = 28;
            btCopyCharacter.Text = "Copy Character";
            ToolTip1.SetToolTip(btCopyCharacter, "Copy the selected character to the clipboard");
            btCopyCharacter.UseVisualStyleBackColor = true;
            // 
            // btPaste
            // 
            btPaste.ImageAlign = ContentAlignment.MiddleLeft;
            btPaste.Location = new Point(311, 192);
            btPaste.Name = "btPaste";
            btPaste.Size = new Size(114, 23);
            btPaste.TabIndex = 29;
            btPaste.Text = "Paste Character";
            ToolTip1.SetToolTip(btPaste, "Paste the selected character to the clipboard");
            btPaste.UseVisualStyleBackColor = true;
            // 
            // frmEditCharacterSet
            // 
            AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(825, 230);
            Controls.Add(btPaste);
            Controls.Add(OK_Button);
            Controls.Add(btCopyCharacter);
            Controls.Add(btClearPixels);
            Controls.Add(gbPreview);
            Controls.Add(btImportCharacters);
            Controls.Add(lvCharacters);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEditCharacterSet";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Character Set";
            cmsCopyPaste.ResumeLayout(false);
            gbPreview.ResumeLayout(false);
            panEdit.ResumeLayout(false);
            panEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numFrameWidth).EndInit();
            pPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)picEdit).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Index of the list item to select on load. A negative value makes Load pick a default
        /// item.
        /// </summary>
        internal int initSelect = -1;
        /// <summary>
        /// A default-constructed instance whose only use here is to supply the colour for
        /// left-button painting.
        /// </summary>
        Serialise.touchFileType emptyTouch = new Serialise.touchFileType();

        public frmEditCharacterSet()
        {
            InitializeComponent();
        }

        private void OK_Button_Click(object sender, EventArgs e)
        {
            // Close the dialog box.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void frmEditCharacterSet_Load(object sender, EventArgs e)
        {
            numFrameWidth.Maximum = MAXGRAPHICWIDTH;
            // Integer division gives the on-screen size of one of the 8 rows, so the designer
            // height of 120 gives 15. That value scales the canvas width and drives
            // transmutePoint.
            frameSizeDiff = picEdit.Height / 8;
            // Fills the list. Each item's Text holds a number that the rest of the form uses as an
            // index into characterSet.
            parentTouchMatrix.populateListbox(ref lvCharacters);
            // With the default of -1, the item at index Asc("A") - 10, which is 55, is selected
            // instead.
            if (initSelect < 0)
               initSelect = Microsoft.VisualBasic.Strings.Asc("A") - 10;
            // Selecting the item raises ItemSelectionChanged, which loads bm and sizes the canvas.
            // Focusing the list lets its KeyDown handler receive Ctrl+C and Ctrl+V.
            lvCharacters.Items[initSelect].Selected = true;
            lvCharacters.Items[initSelect].EnsureVisible();
            lvCharacters.Select();
        }

        /// <summary>
        /// pDragStart is the cell under the pointer at mouse-down. drawColour is the colour a drag
        /// paints with.
        /// </summary>
        Point pDragStart;
        bool bDragging = false;
        Color drawColour = default;
        bool bCopying = false;
        int iCopyToCharacter = 0;

        /// <summary>
        /// Converts a screen point to a cell by subtracting half a cell and rounding to the nearest
        /// integer. With frameSizeDiff 15, X = 29 gives (29 - 7.5) / 15 = 1.43, so cell 1. X = 30
        /// gives exactly 1.5, which Convert.ToInt32's banker's rounding turns into 2. X = 0 gives
        /// -0.5, which rounds to 0.
        /// </summary>
        private Point transmutePoint(Point p)
        {
            var loc = new Point()
            {
                X = Convert.ToInt32((p.X - frameSizeDiff / 2m) / frameSizeDiff),
                Y = Convert.ToInt32((p.Y - frameSizeDiff / 2m) / frameSizeDiff)
            };
            return loc;
        }

        private void picEdit_MouseDown(object sender, MouseEventArgs e)
        {
            bDragging = true;
            pDragStart = transmutePoint(e.Location);
            // The right button paints black, which clears a pixel. Any other button paints
            // emptyTouch's text colour, which sets it.
            drawColour = e.Button == MouseButtons.Right ? Color.Black : emptyTouch.textColour.Color;
        }

        private void picEdit_MouseLeave(object sender, EventArgs e)
        {
            // Ends the drag when the pointer leaves, so pressing again is needed to resume
            // painting.
            bDragging = false;
        }

        private void picEdit_MouseMove(object sender, MouseEventArgs e)
        {
            if (bDragging)
            {
                Point newP = transmutePoint(e.Location);
                // Only columns 0 to width-1 and rows 0 to 7 are accepted, because
                // Rectangle.Contains excludes the right and bottom edges. Cells in the canvas
                // beyond the current width are ignored.
                var rec = new Rectangle(0, 0, Convert.ToInt32(numFrameWidth.Value), 8);
                if (rec.Contains(newP))
                {
                    // Repainting is skipped when the cell already has the colour, so a drag within
                    // one cell does not redo updateBM's repaint and thumbnail work.
                    if (bm.GetPixel(newP.X, newP.Y).ToArgb() != drawColour.ToArgb())
                    {
                        bm.SetPixel(newP.X, newP.Y, drawColour);
                        updateBM(bm);
                    }
                }
            }
        }

        private void picEdit_MouseUp(object sender, MouseEventArgs e)
        {
            bDragging = false;
            Point newP = transmutePoint(e.Location);
            // Handles a press and release on the same cell. A click with no movement may never
            // reach the drag-painting code in MouseMove.
            if (newP == pDragStart)
            {
                var rec = new Rectangle(0, 0, Convert.ToInt32(numFrameWidth.Value), 8);
                if (rec.Contains(newP))
                {
                    bm.SetPixel(newP.X, newP.Y, drawColour);
                    updateBM(bm);
                }
            }
            // updateBM skips refreshing the list while dragging, so the list is refreshed here
            // once the drag ends.
            lvCharacters.Refresh();
        }

        /// <summary>
        /// Parses the string as hex digit pairs, so "1F80" gives { 0x1F, 0x80 }.
        /// </summary>
        byte[] StrToByteArray( string str)
        {
            var arr = new byte[str.Length / 2];
            for (int i = 0, loopTo = str.Length - 1; i <= loopTo; i += 2)
                arr[i / 2] = Convert.ToByte(str.Substring(i, 2), 16);
            return arr;
        }

        Bitmap getBitmapFromBytes(List<byte> bl)
        {
            int bi;                    // counter variable 
            // An empty list is padded in place with 36 zero bytes, and this also changes the
            // caller's list.
            if (bl.Count == 0)
            {
                for (bi = 0; bi < 36; bi++)
                    bl.Add(0);
            }
            var bm = new Bitmap(bl.Count, 8);
            var wBit = 0L;  // current bit width
            var g = Graphics.FromImage(bm);

            for (bi = 0; bi < bl.Count; bi++)
            {
                for (wBit = 0L; wBit <= 7; wBit++)
                {
                    // Each byte becomes one column, and row wBit tests the bit worth 2^(8 - wBit).
                    // Row 1 tests 128 and row 7 tests 2. A set bit paints the pixel dark red, and
                    // a clear bit paints it black.
                    if (((int)Math.Pow(2d, 8d - wBit) & bl[bi]) != 0)
                        bm.SetPixel(bi, (int)wBit, Color.DarkRed);
                    else
                        bm.SetPixel(bi, (int)wBit, Color.Black);
                }
            }

            return bm;
        }

        int MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
        {
            if (font is null)
            {
            }

            // A lone space is measured with MeasureString on a throwaway 1×1 bitmap.
            // Character-range measurement without MeasureTrailingSpaces leaves trailing spaces
            // out.
            if (text == " ")
            {
                Bitmap bm = new Bitmap(1, 1);
                Graphics gr = Graphics.FromImage(bm);
                SizeF sz = gr.MeasureString(text, font);
                return (int)sz.Width;
            }
            var format = new StringFormat(StringFormat.GenericTypographic);
            RectangleF rect = new RectangleF(0f, 0f, 1000f, 1000f);
            CharacterRange[] ranges = new CharacterRange[] { new CharacterRange(0, text.Length) };
            Region[] regions = new Region[1];
            format.SetMeasurableCharacterRanges(ranges);
            regions = graphics.MeasureCharacterRanges(text, font, rect, format);
            rect = regions[0].GetBounds(graphics);
            // Subtracts the left offset of the measured region. Bounds with X = 1 and Width = 20
            // give 19.
            int width = Convert.ToInt32(rect.Width - rect.X);
            return width;
        }

        private void lvCharacters_ItemSelectionChanged(object sender, EventArgs e)
        {
            if (lvCharacters.SelectedItems.Count > 0)
            {
                // Remembered so that updateBM can restore a selection if the list loses it.
                iLastSelected = lvCharacters.SelectedItems[0].Index;
                bm = characterSet[Convert.ToInt32(lvCharacters.SelectedItems[0].Text)];
                parentTouchMatrix.paintFrame(bm, 0, 0, picEdit, Color.Black);
                // NumericUpDown raises ValueChanged only when the value actually changes. If the
                // new character has the same width as the last one, no resize or crop happens
                // here, and the next line sizes the canvas instead.
                numFrameWidth.Value = bm.Width;
                picEdit.Width = Convert.ToInt32(bm.Width * frameSizeDiff);
            }
        }

        decimal frameSizeDiff;
        Bitmap bm;

        private void numFrameWidth_ValueChanged(object sender, EventArgs e)
        {
            // With 36 columns and a 15-pixel cell, the canvas becomes 540 wide. The null check
            // skips the crop before any character has been selected.
            picEdit.Width = Convert.ToInt32(numFrameWidth.Value * frameSizeDiff);
            if (bm is not null)
                updateBM(Utilities.CropBitmap(ref bm, 0, 0, Convert.ToInt32(numFrameWidth.Value), 8));
        }

        private void updateBM(Bitmap newBM)
        {      
            // Editing needs a selected item, because the character number is read from
            // SelectedItems[0].
            if(lvCharacters.SelectedItems.Count <= 0)
            {
                // re-load last selected
                lvCharacters.Items[iLastSelected].Selected = true;
                lvCharacters.Items[iLastSelected].EnsureVisible();
            }
                
            int n = Convert.ToInt32(NumericHelper.Val(lvCharacters.SelectedItems[0].Text));
            bm = newBM;
            // Storing into characterSet at the item's number is what keeps the edit. The list
            // thumbnail is also indexed by that number, not by the list position.
            characterSet[n] = bm;
            parentTouchMatrix.paintFrame(bm, 0, 0, picEdit, Color.Black);
            // A scratch PictureBox the size of the list's images renders the thumbnail on a
            // WhiteSmoke background, and its Image replaces the thumbnail.
            var p = new PictureBox();
            p.Size = lvCharacters.LargeImageList.ImageSize;
            parentTouchMatrix.paintFrame(bm, 0, 0, p, Color.WhiteSmoke);
            lvCharacters.LargeImageList.Images[n] = p.Image;
            // A width outside 1..MAXGRAPHICWIDTH makes this assignment throw, so doPaste refuses
            // wider images.
            numFrameWidth.Value = newBM.Width;
            // If the width changes here, ValueChanged crops bm to that same width and calls
            // updateBM again. That second call sets the same value, so the chain stops after one
            // level.
            if (!bDragging)
                lvCharacters.Refresh();
        }

        /// <summary>
        /// Used both as the spin box maximum and as the widest image doPaste accepts.
        /// </summary>
        const int MAXGRAPHICWIDTH = 144;  // This needs to match the EV1's limitations until contraints are applied by version

        private void btMovePixelsLeft_Click(object sender, EventArgs e)
        {
            moveBitmapPixels(-1, 0);
        }

        /// <summary>
        /// Shifts the bitmap by one pixel with wrap-around. The first draw offsets the whole image,
        /// and the second draws another copy so the edge that fell off reappears on the far side.
        /// For width 36 and x = 1, the second copy is drawn at -36 + 1 = -35, so column 35 lands in
        /// column 0. For y = 1 and height 8, the second copy lands at -7.
        /// </summary>
        private void moveBitmapPixels(float x, float y)
        {
            var newBM = new Bitmap(bm.Width, bm.Height);
            var g = Graphics.FromImage(newBM);
            g.DrawImage((Image)bm, x, y, (float)newBM.Width, (float)newBM.Height);
            if (x != 0f)
                g.DrawImage((Image)bm, -x * (float)newBM.Width + x, 0f, (float)newBM.Width, (float)newBM.Height);
            if (y != 0f)
                g.DrawImage((Image)bm, 0f, -y * (float)newBM.Height + y, (float)newBM.Width, (float)newBM.Height);
            updateBM(newBM);
        }

        private void btMovePixelsRight_Click(object sender, EventArgs e)
        {
            moveBitmapPixels(1, 0);
        }

        private void btMovePixelsUp_Click(object sender, EventArgs e)
        {
            moveBitmapPixels(0, -1);
        }

        private void btMovePixelsDown_Click(object sender, EventArgs e)
        {
            moveBitmapPixels(0, 1);
        }

        private void btClearPixels_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to clear all the pixels in the selected character?", "Clear all pixels?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            // A same-size bitmap filled black, the same colour right-click uses to clear pixels.
            var newBM = new Bitmap(bm.Width, bm.Height); ;
            var g = Graphics.FromImage(newBM);
            g.Clear(Color.Black);
            updateBM(newBM);
        }

        private void btCopyCharacter_Click(object sender, EventArgs e)
        {
            doSimpleCopy();
        }

        int iLastSelected = -1;

        private void lvCharacters_KeyDown(object sender, KeyEventArgs e)
        {

            if (lvCharacters.SelectedItems.Count <= 0)
                return;
            switch (e.KeyCode)
            {
                case Keys.C:
                    {
                        // Only Control on its own counts, so Ctrl+Shift+C is ignored.
                        if (e.Modifiers == Keys.Control)
                        {
                            doSimpleCopy();
                        }

                        break;
                    }
                case Keys.V:
                    {
                        if (e.Modifiers == Keys.Control)
                            doPaste();
                        break;
                    }
            }
        }

        private void doSimpleCopy()
        {
            if (lvCharacters.SelectedItems.Count > 0)
            {
                // Places the selected character's bitmap on the system clipboard, looked up by the
                // number in the item's text.
                Clipboard.SetImage(characterSet[Convert.ToInt32(lvCharacters.SelectedItems[0].Text)]);
            }
        }

        private void doPaste()
        {
            if (Clipboard.ContainsImage() && lvCharacters.SelectedItems.Count > 0)
            {
                // Wrapping the clipboard Image gives a Bitmap that SetPixel and the character list
                // can use. The height and the maximum width are checked here.
                var newBM = new Bitmap(Clipboard.GetImage());
                if (newBM.Height != 8)
                {
                    MessageBox.Show("The image in the clipboard is not the correct height. Must be " + 8 + " pixels tall.", "Incorrect image size", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (newBM.Width > MAXGRAPHICWIDTH)
                {
                    MessageBox.Show("The image in the clipboard is too wide. Must be at most " + MAXGRAPHICWIDTH + " pixels wide.", "Incorrect image size", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                updateBM(newBM);
            }
        }

        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doSimpleCopy();
        }

        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doPaste();
        }

        private void btPaste_Click(object sender, EventArgs e)
        {
            doPaste();
        }

        private void btFlip_Click(object sender, EventArgs e)
        {
            // RotateFlip mirrors bm in place, and bm is the same object held in characterSet.
            // updateBM is still needed to repaint the editor and the thumbnail.
            bm.RotateFlip(RotateFlipType.RotateNoneFlipX);
            updateBM(bm);
        }

        private void btFlipVertical_Click(object sender, EventArgs e)
        {
            bm.RotateFlip(RotateFlipType.RotateNoneFlipY);
            updateBM(bm);
        }

        /// <summary>
        /// Must be set before the form is shown. Items are addressed by the numbers in the list
        /// items' text, and edits are written back into this list.
        /// </summary>
        internal List<Bitmap> characterSet;
        /// <summary>
        /// Must be set before Load, which asks it to fill the list. It also paints the editor
        /// canvas and the thumbnails.
        /// </summary>
        internal ucTouchMatrix parentTouchMatrix;
    }
}
