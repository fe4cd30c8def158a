/*
 * Lets the user pick a new address from a grid of toggle buttons built around the SelectedAddress
 * the caller sets. Load fills the table with candidates, Shown wires each button's click to store
 * its Tag and close with OK, and Escape closes with Cancel.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace RenveLix
{
    public partial class frmSelectNewAddress
    {
        public ushort SelectedAddress = 0;

        public frmSelectNewAddress()
        {
            InitializeComponent();
        }

        private void SelectNewAddress(object sender, EventArgs e)
        {
            // Tag holds the ushort boxed at load, so this unboxing cast matches it.
            SelectedAddress = (ushort)(((RadioButton)sender).Tag);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void frmSelectNewAddress_Load(object sender, EventArgs e)
        {
            // Below 0xA the value is a prefix and 0 to 9 are offered; otherwise the low hex digit
            // is cleared, so 0x123 gives 0x120 to 0x12E.
            ushort i = (ushort)(SelectedAddress < 0xA ? 0x0 : SelectedAddress & 0xFF0);
            int j = i + (SelectedAddress < 0xA ? 0x9 : 0xE);
            var loopTo = j;
            for (ushort k = i; k <= loopTo; k++)
            {
                var rb = new RadioButton { Text = Convert.ToString(k, 16).ToUpper(), Tag = k, Dock = DockStyle.Fill, Appearance = Appearance.Button, FlatStyle = FlatStyle.Flat, Checked = k == SelectedAddress, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
                tlpButtons.Controls.Add(rb);
            }
            if (SelectedAddress < 0xA)
            {
                Text = "Choose new prefix for " + SelectedAddress + "xx channels...";
                Location = new System.Drawing.Point(Control.MousePosition.X - Width / 2, Control.MousePosition.Y - Height / 2);
            }
            else
                Location = Control.MousePosition;
        }

        private void frmSelectNewAddress_Shown(object sender, EventArgs e)
        {
            var loopTo = tlpButtons.Controls.Count - 1;
            for (int i = 0; i <= loopTo; i++)
            {
                if (tlpButtons.Controls[i] is RadioButton rb)
                {
                    rb.Click += SelectNewAddress;
                }
            }
        }

        private void frmSelectNewAddress_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see Escape even while a button has focus.
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
    }
}
