/*
 * Password prompt dialog with no logic; callers use its internal controls.
 */
using System.Windows.Forms;

namespace RenveLix {
	internal partial class frmEnterPassword : Form {

		public frmEnterPassword() {
			InitializeComponent();
		}
	}
}
