/*
 * Dialog that edits one sign light. The caller sets the public fields, Shown copies them into the
 * controls, and OK copies the controls back into the same fields and hides the form, so the caller
 * can read them afterwards. When isVantage is true the colour travels through vColour; otherwise
 * it goes through Colour, and the other colour field is left untouched. The Black radio button
 * stands for white in both enums.
 */
using System;
using System.Windows.Forms;

namespace RenveLix
{
    public partial class frmSignLight
    {
        /// <summary>
        /// Set from cbDelete only when OK is pressed, and read by the caller after the dialog
        /// returns.
        /// </summary>
        public bool bDelete = false;
        public bool isVantage = false;
        /// <summary>
        /// Appended to the title with a space in between on Load; if it is left empty, the designed
        /// title stays.
        /// </summary>
        public string titleAppendText = "";
        public frmSignLight()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both input and output; null is treated as empty when the dialog is shown. The text box
        /// uppercases input and caps it at 17 characters.
        /// </summary>
        public string SignText;
        public ucPursuit.pursuitUpperHeadColours Colour;
        public Utilities.LightbarColours vColour;
        public bool bInvert;
        public bool bMirror;
        private void OK_Button_Click(object sender, EventArgs e)
        {
            // On a modal dialog, setting DialogResult ends the loop only after this handler
            // returns, so the fields below are still written first.
            DialogResult = DialogResult.OK;
            SignText = tbText.Text;
            if (isVantage)
            {
                if (rbRed.Checked)
                {
                    vColour = Utilities.LightbarColours.red;
                }
                else if (rbBlue.Checked)
                {
                    vColour = Utilities.LightbarColours.blue;
                }
                else
                {
                    // Neither red nor blue means the Black button is checked, which maps to white.
                    vColour = Utilities.LightbarColours.white;
                }
            }
            else
            {
                if (rbRed.Checked)
                {
                    Colour = ucPursuit.pursuitUpperHeadColours.red;
                }
                else if (rbBlue.Checked)
                {
                    Colour = ucPursuit.pursuitUpperHeadColours.blue;
                }
                else
                {
                    Colour = ucPursuit.pursuitUpperHeadColours.white;
                }
            }

            bInvert = cbInvert.Checked;
            bMirror = cbMirror.Checked;
            bDelete = cbDelete.Checked;

            Hide();
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        private void frmSignLight_Shown(object sender, EventArgs e)
        {
            if (SignText is null)
                SignText = "";
            tbText.Text = SignText;
            if (isVantage)
            {
                cbInvert.Checked = true;
                // Vantage lights are shown inverted, with no option to change it.
                cbInvert.Visible = false;
                // Any value other than red or blue selects Black, so white comes back as white on
                // OK.
                switch (vColour)
                {
                    case Utilities.LightbarColours.red:
                        {
                            rbRed.Checked = true;
                            break;
                        }
                    case Utilities.LightbarColours.blue:
                        {
                            rbBlue.Checked = true;
                            break;
                        }

                    default:
                        {
                            rbBlack.Checked = true;
                            break;
                        }
                }
            }
            else
            {
                switch (Colour)
                {
                    case ucPursuit.pursuitUpperHeadColours.red:
                        {
                            rbRed.Checked = true;
                            break;
                        }
                    case ucPursuit.pursuitUpperHeadColours.blue:
                        {
                            rbBlue.Checked = true;
                            break;
                        }

                    default:
                        {
                            rbBlack.Checked = true;
                            break;
                        }
                }
            }
            cbMirror.Checked = bMirror;
            // Runs after the Vantage branch, so Vantage keeps the forced invert and bInvert decides
            // the invert state for other models.
            cbInvert.Checked = isVantage || bInvert;
            tbText.Focus();
        }

        private void cbDelete_CheckedChanged(object sender, EventArgs e)
        {
            // Deleting makes the other settings irrelevant, so they are greyed out, but their
            // values are still copied on OK.
            gbColour.Enabled = !cbDelete.Checked;
            cbInvert.Enabled = !cbDelete.Checked;
            cbMirror.Enabled = !cbDelete.Checked;
            tbText.Enabled = !cbDelete.Checked;
        }

        private void CheckedChanged(object sender, EventArgs e)
        {
            // Shared by the invert and mirror boxes so that focus returns to the text box after
            // either one is ticked.
            tbText.Focus();
        }

        private void frmSignLight_Load(object sender, EventArgs e)
        {
            if (titleAppendText != "") this.Text = this.Text + " " + titleAppendText;
        }
    }
}
