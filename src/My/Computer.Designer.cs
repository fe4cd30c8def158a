namespace RenveLix.My
{
    public static class Computer
    {
        public static readonly Microsoft.VisualBasic.Devices.Audio Audio = new Microsoft.VisualBasic.Devices.Audio();
        public static readonly Microsoft.VisualBasic.Devices.Clock Clock = new Microsoft.VisualBasic.Devices.Clock();
        public static readonly Microsoft.VisualBasic.Devices.ComputerInfo Info = new Microsoft.VisualBasic.Devices.ComputerInfo();
        public static readonly Microsoft.VisualBasic.Devices.Keyboard Keyboard = new Microsoft.VisualBasic.Devices.Keyboard();
        public static readonly Microsoft.VisualBasic.Devices.Mouse Mouse = new Microsoft.VisualBasic.Devices.Mouse();
        public static readonly Microsoft.VisualBasic.Devices.Network Network = new Microsoft.VisualBasic.Devices.Network();
        public static readonly Microsoft.VisualBasic.Devices.Ports Ports = new Microsoft.VisualBasic.Devices.Ports();
    }
}
