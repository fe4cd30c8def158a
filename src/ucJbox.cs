/*
 * Edits one jbox settings file inside a user control. initVals reads the parent frmMain's current
 * file into the controls, writeValues copies the controls back into a given file object, and the
 * defaults button restores the values passed to initVals. While initVals fills the controls,
 * bLoading is set, so the shared somethingChanged handler marks the parent caption only for later
 * edits. The port grid's events and context menu come from the parent form. initVals therefore
 * needs the control to already sit on a frmMain; until then ParentForm is null and the cast leaves
 * parentForm null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using BrightIdeasSoftware;
using Telerik.WinControls.UI.Docking;
using FastColoredTextBoxNS;
using Telerik.WinControls.Data;

namespace RenveLix
{
    public partial class ucJbox : System.Windows.Forms.UserControl
    {
        Serialise.jboxFileType defaultJboxSettings;
        Serialise.jboxFileType currentJbox;
        frmMain parentForm;

        bool bLoading = false;

        public event EventHandler SomethingChanged;

        public ucJbox()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        internal void initVals(Serialise.jboxFileType defaultJBoxSettings)
        {
            bLoading = true;
            parentForm = this.ParentForm as frmMain;
            currentJbox = (Serialise.jboxFileType)parentForm.currentFile;
            defaultJboxSettings = defaultJBoxSettings;

            // Each handler is removed before it is added, so repeated initVals calls keep a single
            // subscription instead of firing the same handler once per reload.
            olvJBoxPortInfo.CellRightClick -= parentForm.olvPortStartRightClick;
            this.olvJBoxPortInfo.CellRightClick += parentForm.olvPortStartRightClick;
            olvJBoxPortInfo.CellEditStarting -= parentForm.olvPortInfo_CellEditStarting;
            olvJBoxPortInfo.CellEditStarting += parentForm.olvPortInfo_CellEditStarting;
            olvJBoxPortInfo.FormatCell -= parentForm.olvPortInfo_CellFormat;
            olvJBoxPortInfo.FormatCell += parentForm.olvPortInfo_CellFormat;
            olvJBoxPortInfo.CellEditFinishing -= parentForm.olvPortInfo_CellEditFinishing;
            olvJBoxPortInfo.CellEditFinishing += parentForm.olvPortInfo_CellEditFinishing;
            olvJBoxPortInfo.ContextMenuStrip = parentForm.cmsOlvRightClick;

            cbJBdoorSwitchInputBit.Items.Clear();
            // Only bit definitions containing "Input Port" are listed, each trimmed to start at
            // its first "Port", so "Door Input Port 3" shows as "Port 3". The stored bit number is
            // used directly as the list index, so it must be below the item count or the
            // assignment throws.
            foreach (string item in parentForm.patterns.getBitDefs("JBOX"))
            {
                if (item?.Contains("Input Port") ?? false)
                {
                    cbJBdoorSwitchInputBit.Items.Add(item.Substring(item.IndexOf("Port")));
                }
            }
            cbJBdoorSwitchInputBit.SelectedIndex = (int)currentJbox.doorSwitchInputBit;

            this.olvJBoxPortInfo.SetObjects(currentJbox.portInfo);

            // This runs before the values are loaded. It decides whether the timeout box is
            // enabled, and the file's own dataLossTimeout then replaces the value it set.
            checkDataLossTimeout();

            nuddataLossTimeout.Value = currentJbox.dataLossTimeout;
            nudStatusMsgPeriod.Value = currentJbox.statusMsgPeriod;
            nudStatusMsgHoldoff.Value = currentJbox.statusMsgHoldoff;
            nudJBdoorSwitchTimeout.Value = currentJbox.doorSwitchTimeout;
            nudSyncHoldoff.Value = currentJbox.syncHoldoff;
            tbJBnotes.Text = currentJbox.notes;

            bLoading = false;
        }

        internal void writeValues(Serialise.jboxFileType jboxFileToWriteTo)
        {
            jboxFileToWriteTo.dataLossTimeout = Convert.ToUInt32(nuddataLossTimeout.Value);
            jboxFileToWriteTo.statusMsgPeriod = Convert.ToUInt32(nudStatusMsgPeriod.Value);
            jboxFileToWriteTo.statusMsgHoldoff = Convert.ToUInt32(nudStatusMsgHoldoff.Value);
            jboxFileToWriteTo.syncHoldoff = Convert.ToUInt32(nudSyncHoldoff.Value);
            // With nothing selected, SelectedIndex is -1 and the byte cast stores 255.
            jboxFileToWriteTo.doorSwitchInputBit = (byte)cbJBdoorSwitchInputBit.SelectedIndex;
            jboxFileToWriteTo.doorSwitchTimeout = Convert.ToUInt32(nudJBdoorSwitchTimeout.Value);
            // A new list is built, but it holds the same port objects that the grid shows.
            jboxFileToWriteTo.portInfo = new List<Serialise.Ports>();
            foreach (Serialise.Ports port in olvJBoxPortInfo.Objects)
            {
                jboxFileToWriteTo.portInfo.Add(port);
            }
            jboxFileToWriteTo.functionString = parentForm.currentFile.functionString;
            jboxFileToWriteTo.notes = tbJBnotes.Text;
        }

        void BtJboxDefaults_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you wish to reset the values for this section to their defaults?",
                "Reset to Defaults?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

            nuddataLossTimeout.Value = defaultJboxSettings.dataLossTimeout;
            nudStatusMsgPeriod.Value = defaultJboxSettings.statusMsgPeriod;
            nudStatusMsgHoldoff.Value = defaultJboxSettings.statusMsgHoldoff;
            nudSyncHoldoff.Value = defaultJboxSettings.syncHoldoff;
            cbJBdoorSwitchInputBit.SelectedIndex = defaultJboxSettings.doorSwitchInputBit;
            nudJBdoorSwitchTimeout.Value = defaultJboxSettings.doorSwitchTimeout;
            // The ports are cloned so that later grid edits do not change the defaults object.
            // These assignments fire somethingChanged, so a reset counts as an edit.
            olvJBoxPortInfo.SetObjects(defaultJboxSettings.portInfo.ConvertAll(p => p.Clone()));
        }

        void ValidatingNUD(object sender, CancelEventArgs e)
        {
            Utilities.ValidatingNUD(sender, e);
        }

        void somethingChanged(object sender, EventArgs e)
        {
            if (!bLoading) parentForm.SetCaption(true);
        }

        internal void checkDataLossTimeout()
        {
            // Every port is checked. With an empty list, dataLoss stays true and the box is
            // disabled. Masks is read as hex, so all ports at address 0 with masks like "0000"
            // give 0 and disable the box. Any non-zero address or mask re-enables it and puts the
            // default back over the current value. A null Masks counts as 0, and a non-hex Masks
            // throws FormatException.
            if (olvJBoxPortInfo.Objects == null) return;

            bool dataLoss = true;
            foreach (Serialise.Ports port in this.olvJBoxPortInfo.Objects )
            {
                if (port.AddrDisp != 0 || Convert.ToUInt64(port.Masks, 16) != 0)
                {
                    dataLoss = false;
                }
            }

            if (dataLoss)
            {
                nuddataLossTimeout.Value = 0;
                nuddataLossTimeout.Enabled = false;
            }
            else
            {
                nuddataLossTimeout.Value = defaultJboxSettings.dataLossTimeout;
                nuddataLossTimeout.Enabled = true;
            }
        }

        void OlvPortInfo_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            parentForm.EditControlParametersToolStripMenuItem.Enabled = olvJBoxPortInfo.SelectedObjects.Count == 1;
        }

    }
}
