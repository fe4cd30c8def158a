using System;
using System.Linq;
using System.Windows.Forms;
using static RenveLix.Serialise;

namespace RenveLix {
	internal partial class frmFunctionSelector : Form {

		internal frmMain parentFrmMain;
		internal string FunctionString;
		internal bool isChained;
		internal int FunctionID;
		internal int nextFunctionID;
		internal PinConfig selectedPinConfigRow;
		private object chosen;

		public frmFunctionSelector() {
			InitializeComponent();
		}

		private void frmFunctionSelector_Load(object sender, EventArgs e) {
			FillList();
			lbFunctions.SelectedItem = isChained ? frmMain.DropDownLink : string.IsNullOrEmpty(FunctionString) ? frmMain.DropDownNone
				: (object)parentFrmMain.patterns.DefaultFunctions.FirstOrDefault(f => f.Title == FunctionString);
		}

		/// <summary>
		/// Lists "&lt;none&gt;", "(link pattern)" (pattern rows only) and the default functions whose
		/// text contains the search text.
		/// </summary>
		private void FillList() {
			lbFunctions.BeginUpdate();
			lbFunctions.Items.Clear();
			lbFunctions.Items.AddRange((selectedPinConfigRow == null ? new object[] { frmMain.DropDownNone, frmMain.DropDownLink } : new object[] { frmMain.DropDownNone })
				.Concat(parentFrmMain.patterns.DefaultFunctions)
				.Where(o => o.ToString().IndexOf(tbSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0).ToArray());
			if (lbFunctions.Items.Count > 0) lbFunctions.SelectedIndex = 0;
			lbFunctions.EndUpdate();
		}

		private void tbSearch_TextChanged(object sender, EventArgs e) {
			if (chosen == null) FillList();
		}

		/// <summary>
		/// The choice is written to tbSearch, where callers look for the none and link entries.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e) {
			chosen = lbFunctions.SelectedItem;
			if (chosen == null) return;
			tbSearch.Text = chosen.ToString();
			DialogResult = DialogResult.OK;
		}

		private void lbFunctions_DoubleClick(object sender, EventArgs e) {
			btnOK.PerformClick();
		}

		/// <summary>
		/// A copy of the chosen function, keeping the row's ID when it is the row's own function,
		/// otherwise with the next free ID; null for the none and link entries.
		/// </summary>
		internal PatternFunction SelectedFunction() {
			if (!(chosen is PatternFunction function)) return null;
			function = function.Clone();
			function.ID = (ushort)(function.Title == FunctionString && FunctionID > 0 ? FunctionID : nextFunctionID);
			return function;
		}
	}
}
