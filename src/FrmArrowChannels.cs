/*
 * Lets the user edit a comma-separated list of arrow channel numbers: on Shown, arrowChannels is
 * loaded into the text box, and each edit writes the raw text back to arrowChannels and enables OK
 * only when the input is valid.
 */
using RenveLix;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class FrmArrowChannels
    {
        public FrmArrowChannels()
        {
            InitializeComponent();
        }

        internal string arrowChannels;
        /// <summary>
        /// Accepts digits separated by single commas with no spaces, e.g. "3,1,12"; input such as
        /// "1, 2" or "1," does not match.
        /// </summary>
        private readonly Regex commaSeparatedNumbersRegex = new Regex("^[0-9]+(,[0-9]+)*$");

        private void FrmArrowChannels_Load(object sender, EventArgs e)
        {
        }

        private void FrmArrowChannels_Shown(object sender, EventArgs e)
        {
            txtArrowChannels.Text = arrowChannels;
            this.SetNewChannels(arrowChannels);
            txtArrowChannels.Focus();
            txtArrowChannels.SelectAll();
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OK_Button_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TxtArrowChannels_TextChanged(object sender, EventArgs e)
        {
            SetNewChannels(txtArrowChannels.Text);
        }

        private void SetNewChannels(string value)
        {
            // arrowChannels takes the text even when it is invalid or the dialog is later
            // cancelled; an empty box also enables OK.
            arrowChannels = value;
            OK_Button.Enabled = txtArrowChannels.Text.Length == 0 || commaSeparatedNumbersRegex.IsMatch(txtArrowChannels.Text);
        }
    }
}
