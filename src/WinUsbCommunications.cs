/*
 * Opens a USB device by path as a file handle, hands that handle to WinUSB for an interface
 * handle, then finds the bulk pipe ids and moves bytes synchronously over them. Callers go
 * GetDeviceHandle, then InitializeDevice, then any number of Send and Receive calls with the
 * filled DeviceInfo, then CloseDeviceHandle. Results come back through ref parameters rather than
 * return values. SafeWinUsbHandle ties the interface handle's lifetime to WinUsb_Free.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;

namespace RenveLix
{
    sealed class SafeWinUsbHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Passing true marks the handle as owned, so closing or finalising it calls ReleaseHandle.
        /// </summary>
        public SafeWinUsbHandle() : base(true) { }

        /// <summary>
        /// Runs once when the handle is closed or finalised; a zero or -1 handle counts as invalid
        /// and is never passed here.
        /// </summary>
        protected override bool ReleaseHandle() => WinUsbCommunications.NativeMethods.WinUsb_Free(handle);
    }

    sealed class WinUsbCommunications
    {
        /// <summary>
        /// Both ids stay 0 when InitializeDevice finds no bulk pipe of that direction.
        /// </summary>
        internal struct DeviceInfo
        {
            internal byte bulkInPipe;
            internal byte bulkOutPipe;
        }

        internal static class NativeMethods
        {
            internal const uint GENERIC_READ = 0x80000000;
            internal const uint GENERIC_WRITE = 0x40000000;
            internal const int FILE_SHARE_READ_WRITE = 3;
            internal const int OPEN_EXISTING = 3;
            /// <summary>
            /// Combines FILE_ATTRIBUTE_NORMAL (0x80) with FILE_FLAG_OVERLAPPED (0x40000000), which
            /// WinUSB requires on the device handle.
            /// </summary>
            internal const int FILE_ATTRIBUTE_NORMAL_FLAG_OVERLAPPED = 0x40000080;
            /// <summary>
            /// WinUSB policy type whose value is a timeout in milliseconds.
            /// </summary>
            internal const uint PIPE_TRANSFER_TIMEOUT = 3;

            /// <summary>
            /// Sequential layout lets WinUsb_QueryPipe fill the struct in native field order;
            /// PipeType 2 is the bulk type tested in InitializeDevice.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            internal struct WINUSB_PIPE_INFORMATION
            {
                internal int PipeType;
                internal byte PipeId;
                internal ushort MaximumPacketSize;
                internal byte Interval;
            }

            [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            internal static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile);

            /// <summary>
            /// The marshaller wraps the returned interface handle in a SafeWinUsbHandle, so it is
            /// freed through ReleaseHandle.
            /// </summary>
            [DllImport("winusb.dll", SetLastError = true)]
            internal static extern bool WinUsb_Initialize(SafeFileHandle DeviceHandle, out SafeWinUsbHandle InterfaceHandle);

            [DllImport("winusb.dll", SetLastError = true)]
            internal static extern bool WinUsb_Free(IntPtr InterfaceHandle);

            [DllImport("winusb.dll", SetLastError = true)]
            internal static extern bool WinUsb_QueryPipe(SafeWinUsbHandle InterfaceHandle, byte AlternateInterfaceNumber, byte PipeIndex, out WINUSB_PIPE_INFORMATION PipeInformation);

            [DllImport("winusb.dll", SetLastError = true)]
            internal static extern bool WinUsb_SetPipePolicy(SafeWinUsbHandle InterfaceHandle, byte PipeID, uint PolicyType, uint ValueLength, ref uint Value);

            [DllImport("winusb.dll", SetLastError = true)]
            internal static extern bool WinUsb_ReadPipe(SafeWinUsbHandle InterfaceHandle, byte PipeID, byte[] Buffer, uint BufferLength, ref uint LengthTransferred, IntPtr Overlapped);

            [DllImport("winusb.dll", SetLastError = true)]
            internal static extern bool WinUsb_WritePipe(SafeWinUsbHandle InterfaceHandle, byte PipeID, byte[] Buffer, uint BufferLength, ref uint LengthTransferred, IntPtr Overlapped);
        }

        /// <summary>
        /// On failure CreateFile gives back a handle whose IsInvalid is true, and SetLastError
        /// keeps the cause for Marshal.GetLastWin32Error.
        /// </summary>
        internal SafeFileHandle GetDeviceHandle(string devicePathName)
        {
            return NativeMethods.CreateFile(devicePathName, NativeMethods.GENERIC_READ | NativeMethods.GENERIC_WRITE, NativeMethods.FILE_SHARE_READ_WRITE, IntPtr.Zero, NativeMethods.OPEN_EXISTING, NativeMethods.FILE_ATTRIBUTE_NORMAL_FLAG_OVERLAPPED, IntPtr.Zero);
        }

        /// <summary>
        /// Opens WinUSB on the device and finds its bulk pipes. The timeout applies to writes only:
        /// a read that timed out would end the read chain in shared_winusb.
        /// </summary>
        internal void InitializeDevice(SafeFileHandle deviceHandle, ref SafeWinUsbHandle winUsbHandle, ref DeviceInfo myDeviceInfo, uint pipeTimeout)
        {
            // If WinUSB rejects the handle, no pipes are queried and myDeviceInfo keeps the ids it
            // came in with.
            if (!NativeMethods.WinUsb_Initialize(deviceHandle, out winUsbHandle))
                return;
            // The loop walks endpoint indexes of alternate setting 0 and stops at the first index
            // WinUsb_QueryPipe rejects; with several bulk pipes of one direction, the last one
            // found wins.
            for (byte i = 0; NativeMethods.WinUsb_QueryPipe(winUsbHandle, 0, i, out var pipe); i++)
            {
                // Bulk pipes only; bit 7 of the pipe id marks the IN direction.
                if (pipe.PipeType != 2) continue;
                if ((pipe.PipeId & 0x80) != 0)
                    myDeviceInfo.bulkInPipe = pipe.PipeId;
                else
                    myDeviceInfo.bulkOutPipe = pipe.PipeId;
            }
            // Value goes by ref because the native call takes a pointer; 4 is the byte size of the
            // uint.
            NativeMethods.WinUsb_SetPipePolicy(winUsbHandle, myDeviceInfo.bulkOutPipe, NativeMethods.PIPE_TRANSFER_TIMEOUT, 4, ref pipeTimeout);
        }

        internal void CloseDeviceHandle(SafeFileHandle deviceHandle, SafeWinUsbHandle winUsbHandle)
        {
            // Closes in reverse order of creation, the interface handle before the file handle it
            // was built on; null checks allow either handle to be unset.
            winUsbHandle?.Close();
            deviceHandle?.Close();
        }

        internal void ReceiveDataViaBulkTransfer(SafeWinUsbHandle winUsbHandle, DeviceInfo myDeviceInfo, uint bytesToRead, ref byte[] dataBuffer, ref uint bytesRead, ref bool success)
        {
            // No OVERLAPPED is passed, so the call blocks; WinUSB writes up to bytesToRead bytes
            // into dataBuffer, which must be at least that long, and sets bytesRead to the count
            // received.
            success = NativeMethods.WinUsb_ReadPipe(winUsbHandle, myDeviceInfo.bulkInPipe, dataBuffer, bytesToRead, ref bytesRead, IntPtr.Zero);
        }

        internal void SendDataViaBulkTransfer(SafeWinUsbHandle winUsbHandle, DeviceInfo myDevInfo, uint bufferLength, byte[] buffer, ref uint lengthTransferred, ref bool success)
        {
            // Blocks until the write ends or the OUT pipe timeout from InitializeDevice expires,
            // in which case success is false.
            success = NativeMethods.WinUsb_WritePipe(winUsbHandle, myDevInfo.bulkOutPipe, buffer, bufferLength, ref lengthTransferred, IntPtr.Zero);
        }
    }
}
