namespace RenveLix.My
{
    public static class Computer
    {
        public static readonly Microsoft.VisualBasic.Devices.Audio Audio = new Microsoft.VisualBasic.Devices.Audio();
        public static readonly Microsoft.VisualBasic.Devices.Clock Clock = new Microsoft.VisualBasic.Devices.Clock();
        public static readonly Microsoft.VisualBasic.Devices.ComputerInfo Info = new Microsoft.VisualBasic.Devices.ComputerInfo();
        public static readonly Microsoft.VisualBasic.Devices.Keyboard Keyboard = new Microsoft.VisualBasic.Devices.Keyboard();
        public static readonly Microsoft.VisualBasic.Devices.Mouse Mouse = new Microsoft.VisualBasic.Devices.Mouse();
        public static readonly ProgressNetwork Network = new ProgressNetwork();
        public static readonly Microsoft.VisualBasic.Devices.Ports Ports = new Microsoft.VisualBasic.Devices.Ports();
    }

    // Mono's Microsoft.VisualBasic never builds its download progress dialog (the dialog's constructor
    // skips InitializeComponent) and does not make the destination folder as .NET's does, so under Mono a
    // download asked to show the dialog runs without it, into a folder made first.
    public class ProgressNetwork : Microsoft.VisualBasic.Devices.Network
    {
        public new void DownloadFile(string address, string destinationFileName, string userName, string password,
            bool showUI, int connectionTimeout, bool overwrite, Microsoft.VisualBasic.FileIO.UICancelOption onUserCancel)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(destinationFileName)));
            base.DownloadFile(address, destinationFileName, userName, password, showUI && System.Type.GetType("Mono.Runtime") == null,
                connectionTimeout, overwrite, onUserCancel);
        }
    }
}
