/*
 * Modal dialog returning OK or Cancel; callers read txtPassword afterwards.
 */
using System.Windows.Forms;

namespace RenveLix {
	internal partial class frmSetPassword : Form {

		public frmSetPassword() {
			InitializeComponent();
		}
	}
}
