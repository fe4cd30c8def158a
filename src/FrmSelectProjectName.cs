/*
 * A dialog for choosing among project names. Before Load, the caller sets ProjectInformation. For
 * each entry, Load adds a label listing its device names and a button below it. Clicking a button
 * stores that button's Tag in SelectedProjectName, hides the form and returns OK. Cancel hides the
 * form and returns Cancel. Shown then resizes the form to fit the stacked controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RenveLix {
	internal partial class FrmSelectProjectName : Form {

		/// <summary>
		/// Must be assigned before the form loads, because Load enumerates it and a null value
		/// makes the foreach throw.
		/// </summary>
		internal IEnumerable<ProjectAndDeviceNames> ProjectInformation;
		internal string SelectedProjectName;

		public FrmSelectProjectName() {
			InitializeComponent();
		}

		private void Cancel_Button_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Hide();
		}

		private void FrmSelectProjectName_Load(object sender, EventArgs e) {
			foreach (ProjectAndDeviceNames currInfo in ProjectInformation) {
				Label lbl = new Label() {
					Text = currInfo.GetDeviceNames(),
					AutoSize = true,
				};
				flpButtonContainer.Controls.Add(lbl);

				// Text drops every ".tmp", but Tag keeps the full name, which is what gets
				// returned. For example, "Site.tmp" shows as "Site" and returns "Site.tmp".
				Button btn = new Button() {
					Text = currInfo.ProjectName.Replace(".tmp", ""),
					Tag = currInfo.ProjectName,
					AutoSize = true,
					Margin = new Padding(3, 3, 3, 10),
				};
				btn.Click += Button_Click;
				flpButtonContainer.Controls.Add(btn);
			}
		}

		private void Button_Click(object sender, EventArgs e) {
			SelectedProjectName = (string)((Button)sender).Tag;
			this.DialogResult = DialogResult.OK;
			this.Hide();
		}

		private void FrmSelectProjectName_Shown(object sender, EventArgs e) {
			// This runs after Load has filled the auto-sized panel, so its height reflects the
			// added labels and buttons; the fixed 130 is added to that height.
			this.Height = flpButtonContainer.Height + 130;
		}

		#region --Class--
		internal class ProjectAndDeviceNames {
			internal string ProjectName;
			internal List<string> DeviceNames = new List<string>();

			internal ProjectAndDeviceNames(string NewProjectName, string DeviceName) {
				ProjectName = NewProjectName;
				DeviceNames.Add(DeviceName);
			}

			internal void AddDeviceName(string NewDeviceName) {
				if (!DeviceNames.Contains(NewDeviceName))
					DeviceNames.Add(NewDeviceName);
			}

			internal string GetDeviceNames() {
				// For example, devices "A" and "B" give "A, B came from:".
				return string.Join(", ", DeviceNames) + " came from:";
			}
		}
		#endregion
	}
}
