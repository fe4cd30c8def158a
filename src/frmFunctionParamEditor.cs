using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static RenveLix.Serialise;

namespace RenveLix {
	internal partial class frmFunctionParamEditor : Form {

		internal PatternData affectedPatternDataRow;
		internal PinConfig affectedPinConfigRow;
		private string function;

		public frmFunctionParamEditor() {
			InitializeComponent();
		}

		/// <summary>
		/// Adds a title and a value box for each #parameter row of the row's function; the box holds
		/// the first value, which is the one the logic uses.
		/// </summary>
		internal void InitialiseData(frmMain parentForm) {
			function = affectedPatternDataRow?.matchingFunction ?? affectedPinConfigRow.matchingFunction;
			Text = (affectedPatternDataRow?.FunctionString ?? affectedPinConfigRow.FunctionString) + " Parameters";
			foreach (Match m in Regex.Matches(function, @"^[ \t]*#parameter[^\r\n]*", RegexOptions.Multiline)) {
				ConfigParam param = new ConfigParam(m.Value);
				if (param.CommaArray.Length == 0) continue;
				tlpParams.Controls.Add(new Label { Text = param.Title, AutoSize = true, Anchor = AnchorStyles.Left });
				tlpParams.Controls.Add(new TextBox { Text = param.CommaArray[0], Tag = param, Width = 120, ReadOnly = parentForm.IsReadOnlyMode });
			}
		}

		/// <summary>
		/// The function text with each changed first value written into its #parameter row.
		/// </summary>
		internal string UpdatedFunction() {
			Regex firstValue = new Regex("(\"[^\"]*\"\\s*,\\s*)[^,)\\s]*");
			string updated = function;
			foreach (TextBox tb in tlpParams.Controls.OfType<TextBox>()) {
				ConfigParam param = (ConfigParam)tb.Tag;
				if (tb.Text.Trim() != param.CommaArray[0])
					updated = updated.Replace(param.ParameterRow, firstValue.Replace(param.ParameterRow, "${1}" + tb.Text.Trim(), 1));
			}
			return updated;
		}

		/// <summary>
		/// One #parameter row, e.g. <c>#parameter O:1("Output", 23x:2:0, 0)</c>: Identifier "O:1",
		/// Title "Output", CommaArray { "23x:2:0", "0" }.
		/// </summary>
		internal class ConfigParam {
			internal string Identifier;
			internal string Title;
			internal string ParameterRow;
			internal string[] CommaArray;

			internal ConfigParam(string row) {
				FunctionParameter parameter = new FunctionParameter(row);
				ParameterRow = row;
				Identifier = (parameter.IsInput() ? "I" : parameter.IsOuput() ? "O" : "C") + ":" + parameter.Index;
				Title = parameter.UserPrompt;
				CommaArray = parameter.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToArray();
			}
		}
	}
}
