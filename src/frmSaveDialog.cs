/*
 * Modal prompt whose Save, Don't Save and Cancel buttons close it with Yes, No or Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace RenveLix {
	internal partial class frmSaveDialog : Form {

		internal string fileName;

		public frmSaveDialog() {
			InitializeComponent();
		}

		private void frmSaveDialog_Load(object sender, EventArgs e) {
			// Set fileName before showing; empty reads New Project, and "demo.xml" shows as demo.
			lblMessage.Text = "Do you want to save the changes to " + (string.IsNullOrEmpty(fileName) ? "New Project" : Path.GetFileNameWithoutExtension(fileName)) + "?";
		}
	}
}
