using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace RenveLix
{
    /// <summary>
    /// Owns frmMain's shared_winusb and shows its state on the toolbar's USB button.
    /// </summary>
    class uc_frmMain_usb_Interface
    {
        private shared_winusb usb;
        private readonly frmMain mainForm;
        private readonly System.Windows.Forms.Timer usbChecker = new System.Windows.Forms.Timer { Interval = 1000 };

        internal uc_frmMain_usb_Interface(ref shared_winusb sharedUSB, frmMain mainForm)
        {
            this.mainForm = mainForm;
            usb = sharedUSB = new shared_winusb(Properties.Settings.Default.bDebugMode);
            usbChecker.Tick += (s, e) => CheckUSB();
            CheckUSB();
            usbChecker.Start();
        }

        private void CheckUSB()
        {
            // Where no plug watchers run (Mono), this search is what finds a dongle plugged in later,
            // and the check that it is still listed what sees it go.
            if (!usb.deviceReady)
                usb.FindUSBDevice();
            else if (System.Type.GetType("Mono.Runtime") != null)
                usb.CheckDeviceRemoved();
            mainForm.tsbUsb.Text = usb.deviceReady ? "Connected" : "Disconnected";
            mainForm.tsbUsb.ForeColor = usb.deviceReady ? Color.Green : Color.Red;
            mainForm.tsbUsb.Image = usb.deviceReady ? Properties.Resources.bt_usb_green : Properties.Resources.bt_usb_red;
        }

        /// <summary>
        /// Closes the connection, waits ms for the dongle to come back and opens a new one.
        /// </summary>
        internal shared_winusb resetUSBAfterUpload(int ms)
        {
            usb.closeUSB();
            Thread.Sleep(ms);
            mainForm.shared_USB = usb = new shared_winusb(usb.bDebug);
            CheckUSB();
            return usb;
        }

        /// <summary>
        /// Asks device hcid to show the patterns checked in rows: command 0x36 on the device's
        /// command id (as calibration uses), then the function ids of up to three checked rows.
        /// </summary>
        internal void sendUSBmessage(ushort hcid, TextSizableRadListView rows)
        {
            var data = new List<byte> { 1, 0x36 };
            foreach (var row in rows.CheckedItems.Select(i => i.DataBoundItem).OfType<PatternData>().Take(3))
                data.AddRange(System.BitConverter.GetBytes(row.FunctionID));
            data[0] = (byte)(data.Count - 1);
            usb.WriteFrame((uint)(0x1A100000 | hcid), data);
        }

        internal void stopUSBchecker() => usbChecker.Stop();
    }
}
