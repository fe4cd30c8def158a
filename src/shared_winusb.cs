using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using static RenveLix.shared_winusb;
using static RenveLix.WinUsbCommunications;
using static RenveLix.DeviceManagement;
using System.Threading;

namespace RenveLix
{
	class shared_winusb
	{
		/// <summary>
		/// Static, so every instance shares it. It keeps the background read and write callbacks
		/// from appending to the log file at the same time.
		/// </summary>
		private static Mutex debugWritingMutex = new Mutex();

		/// <summary>
		/// tells us if the device has been connected and is ready to communicate
		/// </summary>
		internal bool deviceReady { get; set; }

		/// <summary>
		/// Raised from WriteFrame with the bytes that were framed for sending.
		/// </summary>
		public event EventHandler<RaiseArgs> MessageWritten;

		public sealed class RaiseArgs : EventArgs
		{
			public RaiseArgs(byte[] buffer)
			{
				Buffer = buffer;
			}

			public byte[] Buffer { get; }
		}

		internal SafeWinUsbHandle winUsbHandle = new SafeWinUsbHandle();
		private SafeFileHandle _deviceHandle;
		private DeviceManagement _myDeviceManagement = new DeviceManagement();
		private WinUsbCommunications _myWinUsbCommunications = new WinUsbCommunications();
		private DeviceInfo _myDeviceInfo = new DeviceInfo();
		private ManagementEventWatcher _deviceArrivedWatcher;
		private ManagementEventWatcher _deviceRemovedWatcher;

		// It is possible you may have more than one device connected, but want
		// to talk to a particular value.   This sample tries all possible GUIDs
		// please modify this to be the GUID you are looking for.
		private string[] guids = new string[]{
		"{ABAA69ED-259D-4D30-9FC9-65666B355CF6}", // production dongle
		"{F08AF5A1-9FB4-4C01-BA4A-6D80546b86A7}", // mock-up dongle
		"{D9DAB311-25AD-4B59-B3D5-D952BF3D0810}" // new production dongle
};

		private string sDebugPath = "";
		internal bool bDebug = true;
		private bool bIgnoreGetBulkDataReceived = true;

		internal shared_winusb(bool Debug)
		{
			bDebug = Debug;
			logDebug("*** SHARED USB INIT");

			// The watchers are started before the first search, so a dongle plugged in during or
			// after the search still raises an event.
			// Mono's System.Management throws NotImplementedException: no watchers there.
			try { AddDeviceArrivedHandler(); AddDeviceRemovedHandler(); } catch (NotImplementedException) { }
			FindUSBDevice();

			logDebug("*** SHARED USB INIT COMPLETE");
		}



		/// <summary>
		/// Close the comms
		/// </summary>
		internal void closeUSB()
		{
			try
			{
				logDebug("*** CLOSING USB CONNECTION - Stacktrace: " + Environment.StackTrace);
				_myWinUsbCommunications.CloseDeviceHandle(_deviceHandle, winUsbHandle);

				// With the watchers stopped, no later plug or unplug can reopen the device after
				// close.
				if (_deviceRemovedWatcher != null)
				{
					_deviceRemovedWatcher.Stop();
					_deviceRemovedWatcher.Dispose();
				}
				if (_deviceArrivedWatcher != null)
				{
					_deviceArrivedWatcher.Stop();
					_deviceArrivedWatcher.Dispose();
				}
				// This is cleared last, after the handles are closed and both watchers are
				// stopped. Any exception on the way is swallowed, and in that case the flag is not
				// cleared.
				deviceReady = false;
			}
			catch (Exception)
			{

			}
		}

		internal void logDebug(string sMessage, Exception ex = null)
		{
			if (!bDebug) return;

			debugWritingMutex.WaitOne();
			try
			{
				// The path is set on the first write and kept after that.
				if (sDebugPath == "")
					sDebugPath = Path.Combine(Utilities.COMMONDATAFOLDER, "c3dna-debug.txt");
				using (StreamWriter w = File.AppendText(sDebugPath))
				{
					w.WriteLine("### " + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + " " + sMessage);
					if (ex != null)
						w.WriteLine(ex.ToString());
				}
			}
			finally
			{
				debugWritingMutex.ReleaseMutex();
			}
		}
		private void AddDeviceRemovedHandler()
		{
			logDebug("AddDeviceRemovedHandler");

			ManagementScope scope = new ManagementScope(@"root\CIMV2");
			scope.Options.EnablePrivileges = true;

			try
			{
				WqlEventQuery q = new WqlEventQuery();
				q.EventClassName = "__InstanceDeletionEvent";
				// WMI polls at this interval, so the event can arrive up to about 3 seconds after
				// the change.
				q.WithinInterval = new TimeSpan(0, 0, 3);
				// This matches every USB device on the machine, not only the dongle, so any plug
				// or unplug runs the handler and triggers a fresh search.
				q.Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'";
				_deviceRemovedWatcher = new ManagementEventWatcher(scope, q);
				_deviceRemovedWatcher.EventArrived += new EventArrivedEventHandler(DeviceRemoved);
				_deviceRemovedWatcher.Start();
			}
			catch (Exception ex)
			{
				logDebug("AddDeviceRemovedHandler Error", ex);

			}
		}
		private void DeviceRemoved(object sender, EventArrivedEventArgs e)
		{
			try
			{
				logDebug("DeviceRemoved");
				// need to cleanup state here
				_myWinUsbCommunications.CloseDeviceHandle(_deviceHandle, winUsbHandle);
				// Fresh handle and communications objects are made so the next FindUSBDevice
				// starts from a clean state.
				winUsbHandle = new SafeWinUsbHandle();
				_myWinUsbCommunications = new WinUsbCommunications();

				// This must be cleared before FindUSBDevice, which does nothing while deviceReady
				// is true.
				deviceReady = false;

				// used to determine if we should keep watching the device
				FindUSBDevice();

				// raise an event that indicates the attached usb devices have changed
				OnDevicesChanged(e);
			}
			catch (Exception ex)
			{
				logDebug("DeviceRemoved Error", ex);
			}
		}

		/// <summary>
		/// Where no removal watcher runs (Mono), the toolbar's USB check calls this every second: a
		/// dongle no longer listed is handled as DeviceRemoved handles it.
		/// </summary>
		internal void CheckDeviceRemoved()
		{
			string sDevicePathName = "";
			if (deviceReady && !guids.Any(g => _myDeviceManagement.FindDeviceFromGuid(new Guid(g), ref sDevicePathName)))
				DeviceRemoved(this, null);
		}

		/// <summary>
		/// Add a handler to tell us if a device is added
		/// </summary>
		private void AddDeviceArrivedHandler()
		{
			logDebug("AddDeviceArrivedHandler");
			ManagementScope scope = new ManagementScope(@"root\CIMV2");
			scope.Options.EnablePrivileges = true;

			try
			{
				WqlEventQuery q = new WqlEventQuery();
				q.EventClassName = "__InstanceCreationEvent";
				q.WithinInterval = new TimeSpan(0, 0, 3);
				q.Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'";
				_deviceArrivedWatcher = new ManagementEventWatcher(scope, q);
				_deviceArrivedWatcher.EventArrived += new EventArrivedEventHandler(DeviceAdded);
				_deviceArrivedWatcher.Start();
			}
			catch (Exception ex)
			{
				logDebug("AddDeviceArrivedHandler Error", ex);
				Console.WriteLine(ex.Message);

				if (_deviceArrivedWatcher != null)
				{
					// The watcher is stopped but kept, so closeUSB still stops and disposes it.
					_deviceArrivedWatcher.Stop();
				}
			}
		}
		/// <summary>
		/// If the device is plugged in, try and connect to it
		/// </summary>
		private void DeviceAdded(object sender, EventArrivedEventArgs e)
		{
			try
			{
				logDebug("A device was added");
				// need to cleanup state here
				if ((_deviceHandle != null) && (!_deviceHandle.IsClosed))
					_myWinUsbCommunications.CloseDeviceHandle(_deviceHandle, winUsbHandle);

				winUsbHandle = new SafeWinUsbHandle();
				_myWinUsbCommunications = new WinUsbCommunications();
				// This is cleared before the search for the same reason as in DeviceRemoved;
				// otherwise a device that was already open would never be reopened.
				deviceReady = false;

				// try to find a device
				FindUSBDevice();

				// raise an event that indicates the attached usb devices have changed
				OnDevicesChanged(e);
			}
			catch (Exception ex)
			{
				logDebug("An error occurred examining the added device", ex);
			}
		}

		/// <summary>
		/// The sender is this instance and e is the WMI event that triggered the change.
		/// </summary>
		public event EventHandler DevicesChanged;

		protected virtual void OnDevicesChanged(EventArrivedEventArgs e)
		{
			DevicesChanged?.Invoke(this, e);
		}




		/// <summary>
		/// This should be called to find the USB Device.  We need to:
		/// 1. Look through all GUIDs till we find the device we are seeking
		/// 2. Set a global copy of the device path
		/// 3. Begin all async communications as a continuous loop until the device appears to be disconnected.
		/// </summary>
		internal void FindUSBDevice()
		{
			try
			{

				logDebug("FindUSBDevice");
				// check to see if Async communications needs to be sent/started

				string sDevicePathName = "";
				// if false, then we still need to find a device
				if (deviceReady == false)
				{
					// go get a path name that represents a device that has the guid we are looking for
					Guid guid = new Guid();
					Boolean bDeviceFound = false;

					// for each possible guid: let's see if we can find a connected device\
					foreach (string thisGuid in guids)
					{
						// GUIDs are tried in array order and the first one with a connected device
						// wins. If none matches, guid holds the last one tried, which is what the
						// log reports.
						guid = new Guid(thisGuid);
						bDeviceFound = _myDeviceManagement.FindDeviceFromGuid(guid, ref sDevicePathName);
						if (bDeviceFound == true)
						{
							break;
						}
					}

					//If the hardware is attached
					if (bDeviceFound == true)
					{
						// try to get a handle to the device
						_deviceHandle = _myWinUsbCommunications.GetDeviceHandle(sDevicePathName);

						// if the handle is valid
						if (_deviceHandle.IsInvalid == false)
						{
							// This is set before the read chain starts because GetBulkDataReceived
							// only starts the next read while it is true.
							deviceReady = true;

							logDebug("Device found. Initialising...");
							// initialize the device
							if ((winUsbHandle.IsClosed) || (winUsbHandle.IsInvalid))
								winUsbHandle = new SafeWinUsbHandle();

							_myWinUsbCommunications.InitializeDevice(_deviceHandle, ref winUsbHandle, ref _myDeviceInfo, 2000);

							logDebug("Device initialised. Starting async read ");

							// Setup the delegates so we get receive data back
							uint bytesRead = 0;
							Boolean success = false;
							// Each read asks for 13 bytes, one frame as the log splits it: 4 ID
							// bytes, 1 length byte and 8 data bytes.
							byte[] inData = new byte[13];//just dummy data, not relevant to our comms over Bull Endpoints

							// get the data
							RequestToReceiveDataViaBulkTransfer(((uint)inData.Length), inData, ref bytesRead, ref success);
						}
						else
						{
							// if bad handle, the pccessing loop should take care of all cleanup
							deviceReady = false;
							_myWinUsbCommunications.CloseDeviceHandle(_deviceHandle, winUsbHandle);
							logDebug(string.Format("Device handle invalid:{0} {1}", guid, sDevicePathName));
						}
					}
					else
					{
						logDebug(string.Format("Device not found: {0} {1}", guid, sDevicePathName));
					}
				}
				// else we are doing something else so ignore this attempt
				else
				{
					logDebug("Device already found, no need to do anything");
				}
			}
			catch (Exception ex)
			{
				logDebug("FindUSBDevice error", ex);
			}
		}

		// setup the read delegate.  
		// bytesToRead is the amount of bytes to expect back from the device, passed in in inData  (a byte array)
		private delegate void ReceiveFromDeviceDelegate(SafeWinUsbHandle winUsbHandle, WinUsbCommunications.DeviceInfo myDeviceInfo, uint bytesToRead, ref byte[] dataBuffer, ref uint bytesRead, ref bool success);

		/// <summary>
		/// This routine sets up the USB device calls to get data
		/// </summary>
		/// <param name="bytesToRead"></param>
		/// <param name="dataBuffer"></param>
		/// <param name="bytesRead"></param>
		/// <param name="success"></param>
		private void RequestToReceiveDataViaBulkTransfer(uint bytesToRead, byte[] dataBuffer, ref uint bytesRead, ref bool success)
		{
			try
			{
				// requires an actual buffer
				if (dataBuffer == null)
				{
					throw new ArgumentNullException("dataBuffer");
				}

				// delegates are used to send data to and receive data from the device.
				// this first delegated activity is to get set up to ask for data from the device
				ReceiveFromDeviceDelegate rd = new ReceiveFromDeviceDelegate(_myWinUsbCommunications.ReceiveDataViaBulkTransfer);

				// this actuall invokes the read and allows us to catch the response from a bulk transfer
				rd.BeginInvoke(winUsbHandle, _myDeviceInfo, bytesToRead, ref dataBuffer, ref bytesRead, ref success, new AsyncCallback(GetBulkDataReceived), rd);

				if (success == true)
				{
					// anytime read is true, there likely was a comm issue with PIC.
					System.Diagnostics.Debugger.Break();
				}
			}
			catch (Exception ex)
			{
				logDebug("RequestToReceiveDataViaBulkTransfer error", ex);
			}
		}

		// ProcessMessage is an event everyone can subscribe to.   This is a really
		// general event scheme that doesnt do much, we didnt define any event args here.   
		// We could extend this to contain or specify any data we wanted to share with
		// whatever subscribes to the event.  This is a thorough model for .Net event creation.
		//
		// syntax is event <EventHandler Delegate Name> (sender As System.Object, <EventArgs class> e As ProcessMessageEventArgs)
		//
		public delegate void ProcessMessageEventHandler(object sender, ProcessMessageEventArgs e);
		public event ProcessMessageEventHandler ProcessMessage;
		public class ProcessMessageEventArgs : EventArgs
		{
			/// <summary>
			/// bytes received 
			/// </summary>
			public byte[] receivedDataBuffer = null;

			// we need to allocate everything needed to store our collection, 
			// we pass in byte arrays to the call.
			// we could extend the ctor here to have more parameters, if we wanted
			public ProcessMessageEventArgs(byte[] receivedDataBuffer)
			{
				this.receivedDataBuffer = receivedDataBuffer;
			}
		}

		protected virtual void OnProcessMessage(ProcessMessageEventArgs e)
		{
			// raise an event here when we are done with the data packet...
			ProcessMessage?.Invoke(this, e);
		}

		/// <summary>
		/// This is the handler for the rxData at this layer
		/// </summary>
		/// <param name="ar"></param>
		private void GetBulkDataReceived(IAsyncResult ar)
		{
			try
			{
				// bIgnoreGetBulkDataReceived starts true, so the per-read log lines are written
				// only when it is cleared.
				if (!bIgnoreGetBulkDataReceived)
					logDebug("GetBulkDataReceived");

				//NOTE: we will overwrite the prcessMessage to get the data instead of storing it
				uint bytesRead = 0;
				Boolean success = false;
				byte[] processMessage = null;

				// reclaim the caller sent int(bytes to read back)
				ReceiveFromDeviceDelegate rd = (ReceiveFromDeviceDelegate)ar.AsyncState;

				// call only when async iteration is done, to 
				rd.EndInvoke(ref processMessage, ref bytesRead, ref success, ar);

				// if delegate is done and we have data
				if (ar.IsCompleted & success)
				{
					// Subscribers always get exactly 17 bytes: a shorter read is padded with zeros
					// and a longer one is cut. The padding lets the log below take bytes 9 to 12
					// without going out of range.
					System.Array.Resize(ref processMessage, 17);//expand the array back out to original length so we can hack the BitConverter.ToString
					if (!bIgnoreGetBulkDataReceived)
						logDebug("RX: " + BitConverter.ToString(Enumerable.ToArray(Enumerable.Take(processMessage, 16)), 0, 4).Replace("-", string.Empty) +
							"  " + BitConverter.ToString(Enumerable.ToArray(Enumerable.Take(processMessage, 16)), 4, 1) +
							"  " + BitConverter.ToString(Enumerable.ToArray(Enumerable.Take(processMessage, 16)), 5, 4) +
							"  " + BitConverter.ToString(Enumerable.ToArray(Enumerable.Take(processMessage, 16)), 9, 4));

					// Raise an event to whatever wants to listen,   
					// in this case the main form is listening and will call WriteTextToWindow
					OnProcessMessage(new ProcessMessageEventArgs(processMessage));

					// get more data!   effectively spawns another async op
					byte[] inData = new byte[13];
					uint nextBytesRead = 0;
					Boolean nextSuccess = false;
					// Each finished read starts the next one, so reading runs as a chain. The
					// chain stops after a failed read or once deviceReady is false, and only
					// FindUSBDevice starts it again.
					if (deviceReady)
						RequestToReceiveDataViaBulkTransfer(((uint)inData.Length), inData, ref nextBytesRead, ref nextSuccess);
					else
						logDebug("Device not ready so cannot set next read delegate.");
				}
				else
				{
					logDebug($"Invoke problem; ar.IsCompleted:{ar.IsCompleted} success:{success}");
				}
			}
			catch (Exception ex)
			{
				logDebug("GetBulkDataReceived error", ex);
			}
		}

		/// <summary>
		/// This is the kick-off routine for sending data to the PIC
		/// </summary>
		internal bool WriteFrame(uint canid, List<byte> data)
		{
			if (!deviceReady)
			{
				// Frames are dropped, not queued, while no device is open.
				logDebug($"Device not ready, ignoring write request to {canid:X8}");
				return false;
			}

			var buffer = new List<byte>();
			var success = false;
			// BitConverter gives the ID low byte first on Windows, so Reverse sends it high byte
			// first. For example, WriteFrame(0x7DF, {02 01 0C}) sends 00 00 07 DF 03 02 01 0C, 8
			// bytes in all.
			buffer.AddRange(Enumerable.Reverse(System.BitConverter.GetBytes(canid)));
			// The length byte is data.Count cast to a byte, so counts above 255 wrap.
			buffer.Add((byte)data.Count);
			buffer.AddRange(data);

			uint bytesWritten = 0;

			// send
			WriteMessage(((uint)buffer.Count), buffer.ToArray(), ref bytesWritten, ref success);
			// BeginInvoke returns before the transfer finishes, so this is raised once the write
			// is queued, not once it is done, and whatever the outcome.
			MessageWritten?.Invoke(this, new RaiseArgs(buffer.ToArray()));

			return success;
		}

		// setup the write delegate.  
		// bytesToRead is the amount of bytes to expect back from the device, passed in in inData  (a byte array)
		private delegate void SendToDeviceDelegate(SafeWinUsbHandle winUsbHandle, DeviceInfo myDevInfo, uint bufferLength, byte[] buffer, ref uint lengthTransferred, ref bool success);

		/// <summary>
		/// This routine sets up the USB device calls to get data
		/// </summary>
		/// <param name="bytesToWrite"></param>
		/// <param name="dataBuffer"></param>
		/// <param name="bytesWritten"></param>
		/// <param name="success"></param>
		private void WriteMessage(uint bytesToWrite, byte[] dataBuffer, ref uint bytesWritten, ref bool success)
		{
			try
			{
				logDebug("WriteMessage");

				// requires an actual buffer
				if (dataBuffer == null)
				{
					throw new ArgumentNullException("dataBuffer");
				}

				// delegates are used to send data to and receive data from the device.
				// this first delegated activity is to get set up to ask for data from the device
				SendToDeviceDelegate swd = new SendToDeviceDelegate(_myWinUsbCommunications.SendDataViaBulkTransfer);

				// this actuall invokes the read and allows us to catch the response from a bulk transfer
				swd.BeginInvoke(winUsbHandle, _myDeviceInfo, bytesToWrite, dataBuffer, ref bytesWritten, ref success, new AsyncCallback(GetBulkDataSent), swd);
				// The local copy is padded to 17 bytes only for the log. The transfer was already
				// started with the original array.
				System.Array.Resize(ref dataBuffer, 17);//expand the array back out to original length so we can hack the BitConverter.ToString
				logDebug("TX: " + BitConverter.ToString(Enumerable.ToArray(Enumerable.Take(dataBuffer, 16)), 0, 4).Replace("-", string.Empty) +
						 "  " + BitConverter.ToString(Enumerable.ToArray(Enumerable.Take(dataBuffer, 16)), 4, 1) +
						 "  " + BitConverter.ToString(Enumerable.ToArray(Enumerable.Take(dataBuffer, 16)), 5, 4) +
						 "  " + BitConverter.ToString(Enumerable.ToArray(Enumerable.Take(dataBuffer, 16)), 9, 4));
			}
			catch (Exception ex)
			{
				logDebug("WriteMessage error", ex);
			}
		}

		/// <summary>
		/// Handler to take ack from sending a message
		/// </summary>
		/// <param name="ar"></param>
		private void GetBulkDataSent(IAsyncResult ar)
		{
			try
			{
				logDebug("GetBulkDataSent");

				// only to tell us how many went
				uint Written = 0;
				Boolean success = false;

				// reclaim the caller send int(bytes to write)
				SendToDeviceDelegate sd = (SendToDeviceDelegate)ar.AsyncState;

				// call only when async iteration is done, just to close things
				sd.EndInvoke(ref Written, ref success, ar);

				if (ar.IsCompleted & success)
				{
					// let everything know!
					OnDataSendSuccess(new EventArgs());
				}
				else
				{
					logDebug($"Async failure; ar.IsCompleted:{ar.IsCompleted} Success:{success} Bytes sent:{Written}");
				}
			}
			catch (Exception ex)
			{
				logDebug("GetBulkDataSent error", ex);
			}
		}

		/// <summary>
		/// used to signal write completion
		/// </summary>
		internal event EventHandler DataSendSuccess;

		protected virtual void OnDataSendSuccess(EventArgs e)
		{
			DataSendSuccess?.Invoke(this, e);
		}
	}
}
