using System;
using System.Windows.Forms;

namespace RenveLix {
	internal partial class frmPassword : Form {

		public frmPassword() {
			InitializeComponent();
		}

		/// <summary>
		/// The engineering password is not part of this project, so no entry matches it: every
		/// attempt is refused and the dialog never returns OK.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e) {
			lblIncorrect.Visible = true;
			txtPassword.Clear();
			txtPassword.Focus();
		}
	}
}
