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
            Environment.SetEnvironmentVariable("USBDONGLE_DEVICES", $"123:456,124:457:0:0:{Utilities.getPWcrc("secret"):X}");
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

        private static Serialise.PursuitFileType Device(ushort hid, string name) => new Serialise.PursuitFileType { uri = name + ".v2pursuit", HCID = hid, lensConfiguration = new lensConfig[0] };

        // A configuration as a push builds it for one device: the device's image holding its project zip.
        private static byte[] Part(ushort hid, string name)
        {
            var device = Device(hid, name);
            byte[] zipped = (byte[])SerialiseTests.Call("SaveFilesToZip", new Serialise.BaseFileType[] { device }, false, null, "", null);
            return device.getBin(hid, SerialiseTests.Definitions(), 0, zipped, new List<byte>(), new List<byte>(), new List<uint>(), new List<uint>(), new List<AutocompleteAddress>()).ToArray();
        }

        // What a push or a binary save ends with: the devices' parts, then the CRC of the whole.
        private static byte[] Buffer(params byte[][] parts)
        {
            List<byte> buffer = parts.SelectMany(p => p).ToList();
            Utilities.addUINT32(ref buffer, Utilities.crc32calc(buffer.ToArray(), (uint)buffer.Count));
            return buffer.ToArray();
        }

        // The devices in what was pulled, each pulled configuration opened as frmMain's pull opens it.
        private static List<string> Projects(List<List<byte>> pulled) => pulled.SelectMany(data =>
        {
            object unpacked = SerialiseTests.Call("GetFilesFromZip", data.ToArray(), SerialiseTests.Definitions(), "");
            return ((List<Serialise.BaseFileType>)unpacked.GetType().GetField("Devices", Any).GetValue(unpacked)).Select(d => d.uri);
        }).ToList();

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

        // Checks and splits the buffer with frmMain's UploadPartsCollector, as the push and UploadFiles do.
        private static void Push(byte[] buffer, uint shortPW, bool cancelPasswordPrompt = false)
        {
            object parts = Activator.CreateInstance(typeof(frmMain).GetNestedType("UploadPartsCollector", BindingFlags.NonPublic));
            Set(parts, "uploadBuffer", new List<byte[]>());
            parts.GetType().GetMethod("AddParts", Any).Invoke(parts, new object[] { buffer });
            WithForm(form =>
            {
                form.uploadByteList = Get<List<byte[]>>(parts, "uploadBuffer");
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
            Push(Buffer(Part(0x123, "Patrol")), 0);

            Assert.Contains("Patrol.v2pursuit", Projects(Pull()));
        }

        // Push All on an opened project of two devices with the project's update password: the program builds the
        // buffer, checks and splits it and opens the upload.
        [Fact]
        public void PushAllGivesEachDeviceItsPart()
        {
            string common = Utilities.COMMONDATAFOLDER, project = Path.Combine(common, "Fleet.c3dna");
            SerialiseTests.Call("SaveFilesToZip", new Serialise.BaseFileType[] { new Serialise.SystemFileType(), Device(0x123, "Front"), Device(0x124, "Rear") }, true, project, "", null);
            Sta.Run(() =>
            {
                using (frmMain main = SettingsAndCostsTests.Main())
                using (var close = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    Set(Get<patternParse>(main, "patterns"), "<Addresses>k__BackingField", new List<AutocompleteAddress>());
                    SettingsAndCostsTests.Open(main, project);
                    // This class's data folder again (frmMain_Load set the installed one), and the update password.
                    Utilities.COMMONDATAFOLDER = common;
                    Set(main, "ShortPw", Utilities.getPWcrc("secret"));
                    // The dongle connection frmMain_Shown makes.
                    object[] usb = { null, main };
                    object checker = Activator.CreateInstance(typeof(frmMain).Assembly.GetType("RenveLix.uc_frmMain_usb_Interface"), Any, null, usb, null);
                    Set(main, "ucUSB", checker);
                    Set(main, "shared_USB", usb[0]);
                    bool updating = false;
                    // Message boxes are closed; the upload window once its update has run, as the user closes it.
                    close.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList().ForEach(f => f.Close());
                    close.Tick += (s, e) => Application.OpenForms.OfType<FrmUploadHazCANdata>().ToList().ForEach(form =>
                    {
                        bool now = Get<Button>(form, "btUpdate").Text == "&Cancel";
                        if (updating && !now) form.Close();
                        updating = now;
                    });
                    close.Start();
                    ToolStripButton pushAll = Get<ToolStripButton>(main, "tsbPushAll");
                    // Set last, as Mono puts its own back when controls are made.
                    SynchronizationContext.SetSynchronizationContext(new SettingsAndCostsTests.FormContext(main));
                    pushAll.PerformClick();
                    WaitFor(() => pushAll.Enabled);
                    // As frmMain_FormClosing closes the dongle.
                    checker.GetType().GetMethod("stopUSBchecker", Any).Invoke(checker, null);
                    object open = Get<object>(main, "shared_USB");
                    open.GetType().GetMethod("closeUSB", Any).Invoke(open, null);
                }
            });

            List<string> pulled = Projects(Pull());
            Assert.Contains("Front.v2pursuit", pulled);
            Assert.Contains("Rear.v2pursuit", pulled);
        }

        [Fact]
        public void SavedBinaryOpensAndUploads()
        {
            // File › Open of a .c3dnb reads it as a FirmwareInfo and uploads the parts of the file's bytes.
            string file = Path.Combine(Utilities.COMMONDATAFOLDER, "Saved.c3dnb");
            File.WriteAllBytes(file, Buffer(Part(0x123, "Saved")));
            object info = Activator.CreateInstance(typeof(FrmUploadHazCANdata).GetNestedType("FirmwareInfo", BindingFlags.NonPublic), Any, null, new object[] { file }, null);
            Assert.True(Get<bool>(info, "CRCpass"));
            Assert.Equal(4, Convert.ToInt32(Get<object>(info, "HCDType")));  // HCD_TYPE_CFG

            Push(Get<byte[]>(info, "FileBuffer"), 0);

            Assert.Contains("Saved.v2pursuit", Projects(Pull()));
        }

        // A file in the firmware folder that is not firmware (66 bytes before its last four, no header) is passed over.
        [Fact]
        public void PushOpensWithAStrayFileInTheFirmwareFolder()
        {
            string stray = Path.Combine(Utilities.COMMONDATAFOLDER + Utilities.FolderFirmware, "notes.txt");
            File.WriteAllText(stray, "The firmware images for the fleet are kept in this folder, one a file.");
            try
            {
                Push(Buffer(Part(0x123, "Beside")), 0);
            }
            finally
            {
                File.Delete(stray);
            }

            Assert.Contains("Beside.v2pursuit", Projects(Pull()));
        }

        [Fact]
        public void LockedDeviceTakesAPushWithItsPasswordAndRefusesOneWithout()
        {
            Push(Buffer(Part(0x124, "Locked")), Utilities.getPWcrc("secret"));
            // The device refuses the empty password, the form asks for one and the user cancels.
            Push(Buffer(Part(0x124, "Unlocked")), 0, cancelPasswordPrompt: true);

            List<string> pulled = Projects(Pull());
            Assert.Contains("Locked.v2pursuit", pulled);
            Assert.DoesNotContain("Unlocked.v2pursuit", pulled);
        }
    }
}
