using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace RenveLix
{
    /// <summary>
    /// The window around the WPF bus monitor. WPF is reached only from HostMonitor, so where it is
    /// missing (Mono) the form reports that it cannot open.
    /// </summary>
    class BusMonitorForm : Form
    {
        internal shared_winusb SharedUSB;
        internal frmMain mainFormReference;

        public BusMonitorForm()
        {
            Text = "Bus Monitor";
            Size = new System.Drawing.Size(1000, 700);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                HostMonitor();
            }
            catch (Exception ex)
            {
                MessageBox.Show("The bus monitor needs Windows' WPF and cannot open here.\r\n\r\n" + ex.Message, "Bus Monitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                BeginInvoke(new Action(Close));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HostMonitor()
        {
            var monitor = new BusMonitor();
            monitor.SetSharedVariables(SharedUSB, mainFormReference.patterns.Addresses);
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = monitor });
        }
    }
}
