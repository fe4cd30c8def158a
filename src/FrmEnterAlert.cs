/*
 * Dialog for editing an alert message in tbAlert; when shown, the caret moves to the end of the
 * text, and OK only hides the form.
 */
using System;
using System.Windows.Forms;

namespace RenveLix
{
    internal partial class frmEnterAlert : Form
    {
        public frmEnterAlert()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void frmEnterAlert_Shown(object sender, EventArgs e)
        {
            tbAlert.SelectionStart = tbAlert.Text.Length;
        }
    }
}
