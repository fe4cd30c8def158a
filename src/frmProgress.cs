/*
 * A progress dialog. initialise sets the label and the range and clears the cancel state.
 * incrementProgress is run through Invoke, so it may be called from another thread; it advances
 * the bar by one but never past Maximum. Cancel disables itself and sets bCancelled for the caller
 * to read.
 */
using System;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class frmProgress : Form
    {

        internal bool bCancelled = false; 

        public frmProgress()
        {
            InitializeComponent();
        }

        internal void initialise(string StartingLabel, int ProgressMaximum)
        {
            lblProgress.Text = StartingLabel;
            rpbProgress.Minimum = 0;
            rpbProgress.Value1 = 0;
            rpbProgress.Value2 = 0;
            rpbProgress.Maximum = ProgressMaximum;
            bCancelled = false; 
            btCancel.Enabled = true;
        }

        internal void incrementProgress(string NewLabel = "")
        {
            Invoke((Action)(() =>
            {
                // An empty NewLabel leaves the current text unchanged.
                if (NewLabel != "")
                    lblProgress.Text = NewLabel;

                if (rpbProgress.Value1 + 1 <= rpbProgress.Maximum)
                    rpbProgress.Value1++;
            }));
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            btCancel.Enabled = false;
            bCancelled = true; 
        }
    }
}
