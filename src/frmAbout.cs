using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RenveLix {
	internal partial class frmAbout : Form {

		public frmAbout() {
			InitializeComponent();
		}

		private void frmAbout_Load(object sender, EventArgs e) {
			// The owner's caption starts with the product name, followed by the version.
			lblProduct.Text = Regex.Match(Owner?.Text ?? "", @"^\D*").Value.Trim();
			lblName.Text = Application.ProductName;
			lblVersion.Text = "Version " + Application.ProductVersion;
		}
	}
}
