using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;

namespace RenveLix
{
    internal partial class frmAddNewDevice : Form
    {
        /// <summary>
        /// One grid entry, built from a device before its RadButton exists.
        /// </summary>
        struct AddDeviceButton
        {
            internal string FileType;
            internal bool Enabled;
            internal string Text;
            internal string Description;
            internal Bitmap Image;
        }
        internal string SelectedFileType;
        internal string SelectedKeypadName;

        internal uint UserAuth; //used to determine if device restricted by A/O Only

        private const int cols = 4;
        readonly Size CellSize = new Size(117, 60);

        public frmAddNewDevice()
        {
            InitializeComponent();
        }

        private void frmAddNewDevice_Shown(object sender, EventArgs e)
        {
            // Restricted devices are kept only when UserAuth has the UA_ENG bit. Keypads get the
            // fixed file type "v2keypad", which later selects the keypad click handler.
            List<AddDeviceButton> newDeviceButtons = new List<AddDeviceButton>();
            //there are 4 buttons per row. The picturebox for each button will be CellSize.Width*CellSize.Height
            newDeviceButtons.AddRange(
                 frmMain.AllDevices
                    .Where(d => !d.Restricted || (UserAuth & frmMain.UA_ENG) != 0)
                    .Select(device =>
                                new AddDeviceButton
                                {
                                    Text = device.DisplayName,
                                    Description = device.Description,
                                    FileType = device.IsKeypadDevice ? "v2keypad" : Utilities.ChangeDeviceNameToFileType(device.Name),
                                    Enabled = true,
                                    Image = device.GetDefaultImage()
                                }));

            // This uses a literal 4, which must match cols. For example, 7 devices give 2 rows and
            // 9 give 3. No devices give 0 rows and no buttons.
            int rows = (int)Math.Ceiling(newDeviceButtons.Count / 4f);

            //initial descritptive text
            lblDescription.Text = "";

            //set number of columns in TableLayout control to the number of cols variable
            tlpButtonTable.ColumnCount = cols;

            //number of columns is static. Rows will be set based on number of devices existing in the 
            //DeviceConfig.xml file
            tlpButtonTable.RowCount = rows;

            //add each row and col to TLP.
            //Rows will be added based on the amount of room necessary for the number of devices in the DeviceConfig.xml
            //cols will always be 4. 
            //Columns could be added by count instead of rows, but there would always be 4 columns visible. If there were
            //7 devices, it would create a column with the 8th position empty.
            //this will fill out the TLP container. Always 4 wide, and rows will be added to fit the number of devices avalable
            tlpButtonTable.RowStyles.Clear();
            tlpButtonTable.ColumnStyles.Clear();
            for (int r = 0; r < rows; r++)
            {                
                // This is integer division: 3 rows get 33 percent each, and 4 columns get 25.
                tlpButtonTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100 / rows));
                for (int col = 0; col < cols; col++)
                {
                    // Column styles are added only on the first row, so exactly cols of them
                    // exist.
                    if(r == 0) tlpButtonTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100 / cols));
                    //if this location exists in the device list (meaning we haven't gone too far looking for
                    //devices from the DeviceConfig.xml file - at this point, all rows and all columns exist, so
                    //EXTRA columns and rows may be created. This tests against the DeviceConfig.xml file to make
                    //sure the label and images to apply exist. If not, the location is left blank.

                    if ((r * cols + col) < newDeviceButtons.Count)
                    {

                        // Entries are laid out row-major: row 1, column 2 is entry 6.
                        var newButton = newDeviceButtons[r * cols + col];
                        

                        // An entry with no display name leaves its cell empty but still uses up
                        // its index.
                        if (!string.IsNullOrEmpty(newButton.Text))
                        {
                            var radButton = new Telerik.WinControls.UI.RadButton()
                            {
                                Text = newButton.Text,
                                AccessibleDescription = newButton.Description,
                                Enabled = newButton.Enabled,
                                Tag = newButton.FileType,
                                Image = Utilities.createNewThumbImage(newButton.Image, CellSize),
                                TextImageRelation = TextImageRelation.ImageAboveText,
                                Dock = DockStyle.Fill,
                                ImageAlignment = ContentAlignment.TopCenter,
                                TextAlignment = ContentAlignment.BottomCenter,
                                Cursor = Cursors.Hand,
                            };
                            radButton.ButtonElement.ShowBorder = false;
                            // This matches the form colour. MouseLeave restores the fill to this
                            // same colour after the hover grey.
                            radButton.BackColor = BackColor;
                            radButton.ButtonElement.Padding = new Padding(9);
                            if (newButton.FileType != "v2keypad")
                            {
                                radButton.Click += NewDeviceButton_Click;
                            }
                            else
                            {
                                // Tag now holds the keypad Name, not the file type. First throws
                                // if no keypad has this display name, and it picks the first of
                                // any duplicate names.
                                radButton.Tag = frmMain.Keypads.First(k => k.DisplayName == newButton.Text).Name;
                                radButton.Click += NewKeypadButton_Click;
                            }
                            radButton.MouseLeave += NewRadButton_MouseLeave;
                            radButton.MouseEnter += NewRadButton_MouseEnter;

                            this.tlpButtonTable.Controls.Add(radButton, col, r);
                        }
                    }
                }
            }
            //form width is tlpButtonTable width plus lblDescription width.
            //lblDescription width is width of window minus button size
            //body of window padding is same style as padding within the TLP button box padding around border
            //the overall size is calculated based on the size of the buttons, plus the race, ultimately sized to fit 4 wide
            Height = ((CellSize.Height + tlpButtonTable.Padding.Top) * rows) + 270;
            // With the designer padding of 9, 2 rows give Height (60+9)*2+270 = 408. Width is
            // always (117+9)*4+9+87 = 600.
            Width = ((CellSize.Width + tlpButtonTable.Padding.Left) * cols) + tlpButtonTable.Padding.Right + 87;
        }

        private void NewRadButton_MouseEnter(object sender, EventArgs e)
        {
            var button = ((Telerik.WinControls.UI.RadButton)sender);
            button.ButtonElement.ButtonFillElement.BackColor = Color.LightGray;
            lblDescription.Text = button.AccessibleDescription;
        }

        private void NewRadButton_MouseLeave(object sender, EventArgs e)
        {
            var button = ((Telerik.WinControls.UI.RadButton)sender);
            button.ButtonElement.ButtonFillElement.BackColor = BackColor;
            lblDescription.Text = "";
        }

        private void NewDeviceButton_Click(object sender, EventArgs e)
        {
            // For non-keypad buttons, Tag holds the file type. It is set before DialogResult so
            // the caller can read it.
            SelectedFileType = ((Telerik.WinControls.UI.RadButton)sender).Tag.ToString();
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void NewKeypadButton_Click(object sender, EventArgs e)
        {
            SelectedFileType = "v2keypad";
            // Tag holds the keypad Name set when the button was built. The file type here is
            // always "v2keypad".
            SelectedKeypadName = ((Telerik.WinControls.UI.RadButton)sender).Tag.ToString();

            DialogResult = DialogResult.OK;
            Hide();
        }
    }
}
