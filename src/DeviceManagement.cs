/*
 * Looks up the device path of a present device interface for a given interface class GUID through
 * the Windows SetupAPI, and reports exceptions to the user. FindDeviceFromGuid opens a device
 * information set for the class and enumerates its interfaces by index. For each interface it
 * calls SetupDiGetDeviceInterfaceDetail twice: first to learn the buffer size, then to fill an
 * unmanaged buffer from which the path is read. A finally block releases the buffer and the
 * information set, and any exception is shown through DisplayException before it is rethrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace RenveLix
{
    sealed class DeviceManagement
    {
        private const String ModuleName = "Device Management";

        /// <summary>
        /// Shows the exception message, the given module name and the name of the throwing method
        /// in a message box, and writes the same text to debug output. If building or showing that
        /// message throws, the new exception's message goes to debug output and it is rethrown.
        /// </summary>
        internal static void DisplayException(String name, Exception e)
        {
            try
            {
                String message;

                message = "Exception: " + e.Message + Environment.NewLine + "Module: " + name + Environment.NewLine + "Method: " + e.TargetSite.Name;
                MessageBox.Show(message, "Unexpected Exception", MessageBoxButtons.OK);
                System.Diagnostics.Debug.Write(message);
            }
            catch (Exception ex)
            {

                System.Diagnostics.Debug.Write(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// P/Invoke declarations for setupapi.dll; the structs use sequential layout so their
        /// fields line up with the native structures.
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// DIGCF_PRESENT limits the set to devices currently present; DIGCF_DEVICEINTERFACE
            /// makes the GUID given to SetupDiGetClassDevs an interface class rather than a setup
            /// class.
            /// </summary>
            internal const int DIGCF_PRESENT = 0x2;
            internal const int DIGCF_DEVICEINTERFACE = 0x10;

            [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
            internal static extern IntPtr SetupDiGetClassDevs(
              ref Guid ClassGuid,
              IntPtr Enumerator,
              IntPtr hwndParent,
              int Flags
            );

            [DllImport("setupapi.dll", SetLastError = true)]
            internal static extern int
              SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

            [StructLayout(LayoutKind.Sequential)]
            internal struct SP_DEVICE_INTERFACE_DATA
            {
                internal int cbSize;
                internal Guid InterfaceClassGuid;
                internal int Flags;
                internal IntPtr Reserved;
            }

            [DllImport("setupapi.dll", SetLastError = true)]
            internal static extern bool SetupDiEnumDeviceInterfaces(
              IntPtr DeviceInfoSet,
              IntPtr DeviceInfoData,
              ref Guid InterfaceClassGuid,
              int MemberIndex,
              ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData
            );

            [StructLayout(LayoutKind.Sequential)]
            internal struct SP_DEVICE_INTERFACE_DETAIL_DATA
            {
                /// <summary>
                /// FindDeviceFromGuid does not marshal this struct; it reads the same layout from a
                /// raw buffer, with the path starting after the 4-byte cbSize.
                /// </summary>
                internal int cbSize;
                internal string DevicePath;
            }

            [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
            internal static extern Boolean
              SetupDiGetDeviceInterfaceDetail(
              IntPtr DeviceInfoSet,
              ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData,
              IntPtr DeviceInterfaceDetailData,
              int DeviceInterfaceDetailDataSize,
              ref int RequiredSize,
              IntPtr DeviceInfoData);

            [DllImport("setupapi.dll", SetLastError = true)]
            internal static extern IntPtr SetupDiCreateDeviceInfoList(
              ref Guid ClassGuid,
              IntPtr hwndParent
            );

            [StructLayout(LayoutKind.Sequential)]
            internal struct SP_DEVINFO_DATA
            {
                internal int cbSize;
                internal Guid ClassGuid;
                internal int DevInst;
                internal int Reserved;
            }

        }

        /// <summary>
        /// Returns true and sets devicePathName when at least one interface of the class is
        /// present. With several, the loop runs to the end, so the path left is the last one
        /// enumerated; with none, it returns false and devicePathName is unchanged.
        /// </summary>
        internal bool FindDeviceFromGuid(Guid myGuid, ref string devicePathName)
        {
            int bufferSize = 0;
            IntPtr detailDataBuffer = IntPtr.Zero;
            IntPtr deviceInfoSet = new System.IntPtr();
            bool deviceFound = false;
            NativeMethods.SP_DEVICE_INTERFACE_DATA deviceInterfaceData = new NativeMethods.SP_DEVICE_INTERFACE_DATA();

            try
            {
                deviceInfoSet = NativeMethods.SetupDiGetClassDevs(ref myGuid, System.IntPtr.Zero, System.IntPtr.Zero, (NativeMethods.DIGCF_PRESENT | NativeMethods.DIGCF_DEVICEINTERFACE));
                bool success = false;
                int index = 0;
                // cbSize must hold the struct's marshaled size before the enumeration call, or
                // SetupAPI rejects the struct.
                deviceInterfaceData.cbSize = Marshal.SizeOf(deviceInterfaceData);
                do
                {
                    bool found = NativeMethods.SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref myGuid, index, ref deviceInterfaceData);
                    // A false return means there is no interface at this index, which ends the
                    // enumeration; setting the flag stops the loop.
                    if (!found)
                    {
                        deviceFound = true;
                    }
                    else
                    {
                        // This first call passes no buffer and a size of zero only to learn the
                        // required size in bufferSize; its return value is ignored.
                        NativeMethods.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData, IntPtr.Zero, 0, ref bufferSize, IntPtr.Zero);
                        // The buffer from the previous interface is freed before one sized for
                        // this interface is allocated.
                        if (detailDataBuffer != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(detailDataBuffer);
                        }
                        detailDataBuffer = Marshal.AllocHGlobal(bufferSize);
                        // The detail struct's cbSize must equal the size of its fixed part as the
                        // native API sees it, which depends on bitness: 4 plus one character (6
                        // with 2-byte characters) in a 32-bit process, and 8 in a 64-bit process.
                        Marshal.WriteInt32(detailDataBuffer, (IntPtr.Size == 4) ? (4 + Marshal.SystemDefaultCharSize) : 8);
                        NativeMethods.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData, detailDataBuffer, bufferSize, ref bufferSize, IntPtr.Zero);
                        // The null-terminated path follows the 4-byte cbSize field, so it is read
                        // from offset 4 in the platform's default character set.
                        IntPtr pDevicePathName = new IntPtr(detailDataBuffer.ToInt64() + 4);
                        devicePathName = Marshal.PtrToStringAuto(pDevicePathName);
                        success = true;
                    }
                    index++;
                }
                while (!deviceFound);
                return success;
            }
            catch (Exception ex)
            {
                DisplayException(ModuleName, ex);
                throw;
            }
            finally
            {
                // Runs on both success and failure, freeing the last detail buffer and destroying
                // the device information set.
                if (detailDataBuffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(detailDataBuffer);
                }
                if (deviceInfoSet != IntPtr.Zero)
                {
                    NativeMethods.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                }
            }
        }
    }
}
