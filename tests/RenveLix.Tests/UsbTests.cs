using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RenveLix;
using Xunit;

namespace RenveLix.Tests
{
    // Push and pull through FrmUploadHazCANdata against the dongle stand-in (stubs/UsbDongle), which holds
    // an open device 123:456 and a device 124:457 locked with the password "secret".
    public class UsbTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static UsbTests()
        {
            // The USB layer reads and writes on pool threads, which the test runner also keeps busy.
            ThreadPool.SetMinThreads(16, 16);
            Environment.SetEnvironmentVariable("USBDONGLE_DEVICES", $"123:456:7,124:457:7:0:{Utilities.getPWcrc("secret"):X}");
            Utilities.COMMONDATAFOLDER = Path.Combine(Path.GetTempPath(), "renvelix-usb-tests") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Utilities.COMMONDATAFOLDER + Utilities.FolderFirmware);
            // frmMain_Load loads the device catalogue that names discovered devices; none is needed here.
            FieldInfo catalogue = typeof(frmMain).GetField("AllDevices", BindingFlags.Static | BindingFlags.NonPublic);
            catalogue.SetValue(null, catalogue.GetValue(null) ?? Array.CreateInstance(catalogue.FieldType.GetElementType(), 0));
        }

        private static void Set(object owner, string name, object value) => owner.GetType().GetField(name, Any).SetValue(owner, value);
        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);

        private static void WaitFor(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        // A configuration part as the build makes it: data, then the 64-byte descriptor with the target
        // HID, compatibility 7, type CFG and the key in its last four bytes.
        private static byte[] Part(ushort hid, int seed)
        {
            byte[] part = new byte[1300 + seed];
            new Random(seed).NextBytes(part);
            Encoding.ASCII.GetBytes("HCDKEY::TEST CONFIG".PadRight(32, '\0')).CopyTo(part, part.Length - 64);
            BitConverter.GetBytes((uint)hid).CopyTo(part, part.Length - 32);
            BitConverter.GetBytes((ushort)7).CopyTo(part, part.Length - 20);
            BitConverter.GetBytes((ushort)4).CopyTo(part, part.Length - 18);
            return part;
        }

        // Opens the dongle, then runs the form the way frmMain does for a project push or a pull.
        private static void WithForm(Action<FrmUploadHazCANdata> setup, Action<FrmUploadHazCANdata> run)
        {
            Sta.Run(() =>
            {
                Type usbType = typeof(FrmUploadHazCANdata).Assembly.GetType("RenveLix.shared_winusb");
                object usb = Activator.CreateInstance(usbType, Any, null, new object[] { false }, null);
                using (var form = new FrmUploadHazCANdata())
                {
                    Set(form, "sharedUSB", usb);
                    setup(form);
                    form.Show();
                    try
                    {
                        run(form);
                    }
                    finally
                    {
                        // The dongle closes first, so no frame is still on its way to the form when it goes.
                        usbType.GetMethod("closeUSB", Any).Invoke(usb, null);
                        DateTime until = DateTime.Now.AddSeconds(1);
                        WaitFor(() => DateTime.Now > until);
                    }
                }
            });
        }

        private static void Push(byte[] part, uint shortPW, bool cancelPasswordPrompt = false)
        {
            WithForm(form =>
            {
                form.uploadByteList = new List<byte[]> { part };
                form.shortPW = shortPW;
                Set(form, "bAutoUpload", true);
            }, form =>
            {
                using (var cancel = new System.Windows.Forms.Timer { Interval = 50, Enabled = cancelPasswordPrompt })
                {
                    cancel.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "frmEnterPassword").ToList().ForEach(f => f.DialogResult = DialogResult.Cancel);
                    Button update = Get<Button>(form, "btUpdate");
                    WaitFor(() => update.Text == "&Cancel");
                    WaitFor(() => update.Text != "&Cancel");
                }
            });
        }

        private static List<List<byte>> Pull()
        {
            List<List<byte>> pulled = null;
            WithForm(form => Set(form, "bPullRequest", true), form =>
            {
                // Discovery collects answers while the timeout runs.
                var discovery = Get<System.Windows.Forms.Timer>(form, "tmrTimeout");
                WaitFor(() => discovery.Enabled);
                WaitFor(() => !discovery.Enabled);
                Button pull = Get<Button>(form, "btPull");
                pull.PerformClick();
                WaitFor(() => pull.Enabled || !form.Visible);
                pulled = Get<List<List<byte>>>(form, "pulledByteData");
            });
            return pulled;
        }

        [Fact]
        public void PushedConfigurationIsPulledBack()
        {
            byte[] part = Part(0x123, 1);

            Push(part, 0);

            Assert.Contains(Pull(), data => data.Take(part.Length).SequenceEqual(part));
        }

        [Fact]
        public void LockedDeviceTakesAPushWithItsPasswordAndRefusesOneWithout()
        {
            byte[] withPassword = Part(0x124, 2), without = Part(0x124, 3);

            Push(withPassword, Utilities.getPWcrc("secret"));
            // The device refuses the empty password, the form asks for one and the user cancels.
            Push(without, 0, cancelPasswordPrompt: true);

            List<List<byte>> pulled = Pull();
            Assert.Contains(pulled, data => data.Take(withPassword.Length).SequenceEqual(withPassword));
            Assert.DoesNotContain(pulled, data => data.Take(without.Length).SequenceEqual(without));
        }
    }
}
