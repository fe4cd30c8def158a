/*
 * Edits one knob device's settings inside a frmMain. The constructor routes every editable field's
 * change event to ValueChanged, which raises SomethingChanged. initValues must run once the
 * control sits on a frmMain: it loads the fields from the parent's currentFile, binds the
 * key-printing list, and hands the pattern, pin and logic pages to editors owned by the parent.
 * writeValues copies the fields back into a file object. Switching tabs decides which editor is
 * shown, whether the knob image panel is collapsed, and refreshes the image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RenveLix.Properties;
using Telerik.WinControls.UI;
using static RenveLix.frmMain;

namespace RenveLix
{
	/// <summary>
	/// User control class for editing the configuration of a KNOB.
	/// </summary>
	public partial class ucKnob : UserControl
	{
		public ucKnob()
		{
			InitializeComponent();
			rpvRHS.SelectedPageChanging += RpvRHS_SelectedPageChanging;
			Dock = DockStyle.Fill;
			tbNotes.TextChanged += ValueChanged;
			nudBacklightLevel.ValueChanged += ValueChanged;
			nudDataLossAddress.ValueChanged += ValueChanged;
			nudDataLossTimeout.ValueChanged += ValueChanged;
			cbKeyPrinting.SelectedValueChanged += ValueChanged;
			// A key-printing change both marks the file changed and swaps the knob picture, so
			// both handlers are attached.
			cbKeyPrinting.SelectedValueChanged += UpdateImage;
			// Leaves the first page (Patterns) selected before initValues restores a saved choice.
			resetBottomTab();
		}

		/// <summary>
		/// Cast from the parent's currentFile in initValues; the logic editor later reads hcid and
		/// pattern data from it.
		/// </summary>
		private Serialise.knobFileType CurrentFile;
		private frmMain parentForm;

		private void RpvRHS_SelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
		{
			// The parent's pin editor refreshes its per-row parameter flags before the I/O
			// Configuration page is shown.
			if (e.Page == rpvpPinConfig)
				parentForm.ucPinConfig.UpdateWhetherRowHasParams();
		}

		/// <summary>
		/// Same list as the combo's data source, so a SelectedIndex indexes it directly.
		/// </summary>
		private List<frmMain.KeyPrintingListItem> keyPrintingItems;
		internal void resetBottomTab()
		{
			rpvRHS.SelectedPage = rpvRHS.Pages[0];
		}

		public event EventHandler SomethingChanged;
		public void ValueChanged(object sender, EventArgs e)
		{
			SomethingChanged(sender, e);
		}

		internal void setNewAuthLevel()
		{
			cbKeyPrinting.Enabled = true;
			// The advanced panel shows only when UserAuth has the UA_ADV bit set.
			flpAdvSettings.Visible = (UserAuth & UA_ADV) != 0;
		}

		internal void activateLogicTab()
		{
			rpvRHS.SelectedPage = rpvpLogic;
		}


		private void UpdateImage(object sender, EventArgs e)
		{
			if (!Visible) return; // This is fired by itself otherwise and has null references
			pbKnobImage.BackgroundImageLayout = ImageLayout.Zoom;
			// The background shows the selected key printing and the foreground overlays the guide
			// only while the guide button is both visible and checked.
			pbKnobImage.BackgroundImage = (Image)keyPrintingItems[cbKeyPrinting.SelectedIndex].Image;
			pbKnobImage.Image = parentForm.tsbGuide.Visible && parentForm.tsbGuide.Checked ? Resources.device_knob_guide : null;
			((RadPageViewPage)this.Parent).Image = (Image)keyPrintingItems[cbKeyPrinting.SelectedIndex].Thumbnail;
		}

		public void initValues(List<frmMain.KeyPrintingListItem> KeyPrintingItems)
		{
			parentForm = ParentForm as frmMain;
			CurrentFile = (Serialise.knobFileType)parentForm.currentFile;

			// Out-of-range backlight levels fall back to 1, so a stored 150 becomes 1 while 100 is
			// kept.
			if (CurrentFile.backlight_level > 100) CurrentFile.backlight_level = 1;
			// A zero address becomes 0xA00 (2560), which the hex spinner shows as A00 within its 0
			// to FFF range.
			if (CurrentFile.datalossAddress == 0) CurrentFile.datalossAddress = 0xA00;
			nudBacklightLevel.Value = CurrentFile.backlight_level;
			nudDataLossAddress.Value = CurrentFile.datalossAddress;
			nudDataLossTimeout.Value = CurrentFile.datalossTimeout;

			keyPrintingItems = KeyPrintingItems;
			cbKeyPrinting.DataSource = new BindingSource(KeyPrintingItems, null);
			cbKeyPrinting.DisplayMember = "Text";
			cbKeyPrinting.ValueMember = "Image";
			// An index past the list falls back to the first entry: with 5 items a stored 7
			// selects index 0.
			cbKeyPrinting.SelectedIndex = CurrentFile.keyPrinting >= cbKeyPrinting.Items.Count ? 0 : CurrentFile.keyPrinting;
			tbNotes.Text = CurrentFile.notes;

			parentForm.ucPatternTable.InitialisePattern(CurrentFile.hcid, ref rpvpPatterns, ref rpvpLogic, null, CurrentFile.patternTableFontSize, CurrentFile.PinConfiguration);
			// Removing before adding keeps one subscription even when initValues runs repeatedly.
			parentForm.tsbGuide.CheckedChanged -= UpdateImage;
			parentForm.tsbGuide.CheckedChanged += UpdateImage;

			parentForm.ucPinConfig.InitialiseConfig(ref rpvpPinConfig, GetDefaultPinConfig(), ref cmsPinConfig, CurrentFile.pinTableFontSize, ref rpvpLogic);

			// The current tab is kept only for users with the UA_LOG bit; others land on the first
			// page.
			RadPageViewPage lastSelectedPage = rpvRHS.SelectedPage != null && (UserAuth & UA_LOG) != 0 ? rpvRHS.SelectedPage : rpvRHS.Pages[0];
			// Going through null makes the final assignment a real change, so
			// RpvRHS_SelectedPageChanged runs and sets up the chosen page.
			rpvRHS.SelectedPage = null;
			rpvRHS.SelectedPage = lastSelectedPage;
		}

		/// <summary>
		/// Builds a fresh list of eleven rows, one per key, the knob and the push, so each caller
		/// gets its own copy.
		/// </summary>
		private BindingList<Serialise.PinConfig> GetDefaultPinConfig()
		{

			// defaults
			return new BindingList<Serialise.PinConfig>()
			{
				new Serialise.PinConfig("", "", "", "Key LL", "Level 1", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,	0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Key ML", "Level 2", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,	0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Key UL", "Runlock", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,		0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Key U2", "Alley Left", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,	0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Key U3", "Takedown", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,	0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Key U4", "Alley Right", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,	0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Key UR", "Bat Man", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,			0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Key MR", "Manual Siren", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,	0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Key LR", "Airhorn", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,		0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Knob  ", "Level 0-4", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,		0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin),
				new Serialise.PinConfig("", "", "", "Push  ", "Clear", Serialise.M2PinModes.Null, Serialise.M2PinModes.Null, Serialise.PinModes.Null, Serialise.PinModes.Null,			0,		0,	0,	0,	0,	0,	0,	0,	0, Serialise.PinConfigColumns.Pin)
			};
		}



		public void writeValues(Serialise.knobFileType currentFile)
		{
			// Font sizes are read from the shared pattern and pin editors rather than from this
			// control.
			currentFile.pinTableFontSize = parentForm.ucPinConfig.GetFontSize();
			currentFile.patternTableFontSize = parentForm.ucPatternTable.GetFontSize();
			currentFile.backlight_level = (uint)nudBacklightLevel.Value;
			// The spinner's maximum of 4095 keeps the value within ushort range.
			currentFile.datalossAddress = (ushort)nudDataLossAddress.Value;
			currentFile.datalossTimeout = (uint)nudDataLossTimeout.Value;
			currentFile.keyPrinting = (byte)cbKeyPrinting.SelectedIndex;
			currentFile.notes = tbNotes.Text;
			// The function string is taken from the parent's file, not edited here.
			currentFile.functionString = parentForm.currentFile.functionString;
		}

		private void RpvRHS_SelectedPageChanged(object sender, EventArgs e)
		{
			// The designer and constructor select pages before initValues has set parentForm, so
			// early events stop here.
			if (parentForm == null || parentForm.currentFile == null) return;

			bool showLogicTable = rpvRHS.SelectedPage?.Equals(rpvpLogic) ?? false;
			bool showPatternTable = rpvRHS.SelectedPage?.Equals(rpvpPatterns) ?? false;

			parentForm.adjustContextButtonVisibility(false, showPatternTable, showLogicTable, true);

			// The knob image panel is collapsed while the logic editor is shown, giving it the
			// whole right-hand side.
			rscRHS.SplitPanels[0].Collapsed = showLogicTable;

			if (showLogicTable)
				parentForm.SharedLogicEditor.InitialiseLogic(ref rpvpLogic, CurrentFile.hcid, parentForm.patterns.Addresses, Utilities.getFunctionTitles(CurrentFile.sessionPatternData),
					parentForm.ucPinConfig.PinConfigRef?.ToList(), parentForm.logicErrorNumber, parentForm.patterns.getVarbase(CurrentFile.hcid), false);

			else if (showPatternTable)
					parentForm.ucPatternTable.ResetPatternReference();



			UpdateImage(sender, EventArgs.Empty); // call a knob image update
		}

		private void ResetToDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Are you sure you want to clear your Pin Configuration settings and revert to the defaults?", "Reset to Default Pin Configuration?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				return;

			// Reached only on Yes; the pin editor's rows are replaced with a fresh default set.
			parentForm.ucPinConfig.ResetPinCongRows(GetDefaultPinConfig());
		}
	}
}
