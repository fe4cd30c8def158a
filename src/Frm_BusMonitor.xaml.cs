/*
 * Runs a bus monitor panel with three columns of 18 watch buttons bound to bus addresses, a log of
 * CAN frames sent and received through a shared USB device, and a box for sending raw frames.
 * SetSharedVariables must run before the control loads, because the Loaded handler reads sharedUSB
 * and the predefined address list. Watch sets are held in variableSets and shown through the
 * VariableButtons collections; both hold the same VariableButton objects, and UpdateVariableSets
 * copies the displayed buttons back before a set is saved. Received frames are moved onto the UI
 * thread, logged if they pass the filter, and then matched against every button to animate it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using static RenveLix.Serialise;
using static RenveLix.Serialise.BusMonitorFileType;
using static Telerik.Windows.Diagrams.Core.CommonExtensions;

namespace RenveLix
{
	/// <summary>
	/// Interaction logic for BusMonitor.xaml
	/// </summary>
	public partial class BusMonitor
	{
		//*************************************************************************************************************************
		#region Local variables

		internal shared_winusb sharedUSB;
		//
		public ObservableCollection<VariableButton> VariableButtonList0 { get { return VariableButtons[0]; } }
		public ObservableCollection<VariableButton> VariableButtonList1 { get { return VariableButtons[1]; } }
		public ObservableCollection<VariableButton> VariableButtonList2 { get { return VariableButtons[2]; } }
		//
		public readonly ObservableCollection<VariableButton>[]
			VariableButtons = new ObservableCollection<VariableButton>[] { new ObservableCollection<VariableButton>(), new ObservableCollection<VariableButton>(), new ObservableCollection<VariableButton>() };
		//
		private const int MAXFONTSIZE = 50;
		/// <summary>
		/// Ctrl+wheel and Ctrl+plus/minus change the log font in one-point steps and stop at these
		/// limits.
		/// </summary>
		private const int MINFONTSIZE = 6;
		/// <summary>
		/// A null value means every frame is logged; otherwise it is matched against the frame ID
		/// written as eight uppercase hex digits.
		/// </summary>
		private Regex FilterRegex;
		//
		private const int monitorRows = 18;
		/// <summary>
		/// Matches the three btnSet buttons and the three VariableButtons collections; monitorRows
		/// is the number of buttons in each column.
		/// </summary>
		private const int monitorCols = 3;
		//
		private readonly Stopwatch Timecode = new Stopwatch();               //system timecode
		//
		private BusMonitorFileType[] variableSets;
		/// <summary>
		/// One menu is shared by btnSet1-3, and its Tag holds the set button that opened it, so
		/// SetContextMenu_Click knows which column to act on.
		/// </summary>
		private readonly ContextMenu setContextMenu = new ContextMenu();
		/// <summary>
		/// Lets the device-change handler restart the timecode only the first time the device is
		/// reported ready; later reconnects keep the running time.
		/// </summary>
		private bool resetTimecode = true;
		private string[] defaultWatchFilePaths = new string[monitorCols];
		//
		private List<byte> SendValue;
		//
		private List<AutocompleteAddress> PredefinedAddresses;

		/// <summary>
		/// SendMessage uses Red when the sent value is 0 and Green otherwise.
		/// </summary>
		public enum AnimationColour
		{
			Off = 0,
			Green = 1,
			Red = 2,
		}
		#endregion


		//*************************************************************************************************************************
		#region Constructor(s) and window event handling

		public BusMonitor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Needs sharedUSB and PredefinedAddresses already set through SetSharedVariables. The menu
		/// item tags 1-4 select the action in SetContextMenu_Click.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			txtLog.Clear();
			if (sharedUSB.deviceReady)
			{
				Timecode.Restart();     // Start timecode
				btnPause.IsChecked = false;
			}
			//
			btnSet1.ContextMenu = btnSet2.ContextMenu = btnSet3.ContextMenu = setContextMenu;
			//
			MenuItem load = new MenuItem() { Header = "Load...", Tag = 1 };
			load.Click += SetContextMenu_Click;
			setContextMenu.Items.Add(load);
			//
			MenuItem save = new MenuItem() { Header = "Save As...", Tag = 2 };
			save.Click += SetContextMenu_Click;
			setContextMenu.Items.Add(save);
			//
			MenuItem reset = new MenuItem() { Header = "Reset to defaults...", Tag = 3 };
			reset.Click += SetContextMenu_Click;
			setContextMenu.Items.Add(reset);
			//
			MenuItem clear = new MenuItem() { Header = "Clear...", Tag = 4 };
			clear.Click += SetContextMenu_Click;
			setContextMenu.Items.Add(clear);
			//
			variableSets = new BusMonitorFileType[monitorCols];
			//
			for (int i = 0; i < monitorCols; i++)
			{
				// For example, column 0 gets COMMONDATAFOLDER + "watchset1.c3dnw".
				defaultWatchFilePaths[i] = $"{Utilities.COMMONDATAFOLDER}watchset{i + 1}.c3dnw";
				//
				//see if user has a custom watch filename
				string watchFileName = (string)Properties.Settings.Default[$"WatchFilePath{i + 1}"] ?? "";
				// An empty or missing setting gives a path that does not exist, so GetButtonSet
				// returns null and the default set is used.
				VariableButton[] buttonSet = GetButtonSet(watchFileName);
				//
				variableSets[i] = new BusMonitorFileType { ButtonSet = buttonSet?.Length > 0 ? buttonSet : GetDefaultButtonSet(i + 1) };
				//
				if (buttonSet?.Length > 0)
				{
					variableSets[i] = new BusMonitorFileType { ButtonSet = buttonSet };
					(FindName($"btnSet{i + 1}") as Button).Content = Path.GetFileNameWithoutExtension(watchFileName);
				}
				else
				{
					variableSets[i] = new BusMonitorFileType { ButtonSet = GetDefaultButtonSet(i + 1) };
					(FindName($"btnSet{i + 1}") as Button).Content = Path.GetFileNameWithoutExtension(defaultWatchFilePaths[i]);
				}
			}
			//
			LoadVariableSets();
			// Normalises whatever is in the send box into SendValue.
			ResetSendData();
			UpdatePredefinedAddressList();
		}

		/// <summary>
		/// Reads the watch file as a zip and returns the ButtonSet of its first "c3dnw" entry. It
		/// returns null if the file is missing, if no such entry exists, or if the entry is not a
		/// BusMonitorFileType.
		/// </summary>
		private VariableButton[] GetButtonSet(string WatchFilePath)
		{
			if (File.Exists(WatchFilePath))
			{
				List<BaseFileType> files = Utilities.GetFilesFromZip(WatchFilePath, null, false).DevicesWithoutSystem;
				BaseFileType loadedFile = files?.Where(f => f.FileType == "c3dnw").FirstOrDefault();
				if (loadedFile != null)
				{
					return (loadedFile as BusMonitorFileType)?.ButtonSet;
				}
			}
			//
			return null;
		}

		/// <summary>
		/// The column comes from the last character of the button name, so "btnSet2" gives index 1.
		/// A file with no buttons leaves the column unchanged and shows no message.
		/// </summary>
		private void LoadWatchFile(string WatchFilePath, Button TargetButton)
		{
			int index = Convert.ToInt32(TargetButton.Name.Last().ToString()) - 1;
			VariableButton[] buttonSet = GetButtonSet(WatchFilePath);
			//
			if (buttonSet?.Length > 0)
			{
				variableSets[index].ButtonSet = buttonSet;
				LoadVariableSets();
				ResetWatchButton(WatchFilePath, index);
			}
		}

		private void SetContextMenu_Click(object sender, RoutedEventArgs e)
		{
			// Copies the displayed buttons back first, so that Save As writes the current edits.
			UpdateVariableSets();
			if (setContextMenu.Tag is Button btn)
			{
				int ctx_index = Convert.ToInt32(btn.Name.Last().ToString()) - 1;
				int action = (int)((MenuItem)sender).Tag;
				//
				if (action == 1)
				{
					OpenFileDialog ofd = new OpenFileDialog
					{
						Filter = "Watch Files|*.c3dnw|All files (*.*)|*.*",
						Title = $"Select a new watch file for {btn.Content}"
					};
					//
					if (ofd.ShowDialog() == true)
					{
						LoadWatchFile(ofd.FileName, btn);
					}
				}
				else if (action == 2)
				{
					SaveFileDialog sfd = new SaveFileDialog
					{
						Filter = "Watch Files|*.c3dnw|All files (*.*)|*.*",
						Title = $"Save {btn.Content} watch file as..."
					};
					//
					if (sfd.ShowDialog() == true)
					{
						BaseFileType file = new BusMonitorFileType
						{
							ButtonSet = variableSets[ctx_index].ButtonSet,
							uri = sfd.FileName
						};
						//
						BaseFileType[] newFiles = { file };
						Utilities.SaveFilesToZip(newFiles, false, sfd.FileName, "", null);
						//
						ResetWatchButton(sfd.FileName, ctx_index);
					}
				}
				else if (action == 3)
				{
					if (MessageBox.Show($"Are you sure you want to reset {btn.Content} to the default set?", "Reset to Defaults?", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
					{
						LoadWatchFile(defaultWatchFilePaths[ctx_index], btn);
					}
				}
				else if (action == 4)
				{
					if (MessageBox.Show($"Are you sure you want to clear all buttons in {btn.Content}?", $"Clear {btn.Content}?", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
					{
						// Index 0 skips the default file and gives monitorRows empty buttons.
						variableSets[ctx_index].ButtonSet = GetDefaultButtonSet(0);
						LoadVariableSets();
					}
				}
			}
		}

		/// <summary>
		/// Stores "" when the path is the default one, so that the next load falls back to the
		/// default file.
		/// </summary>
		private void ResetWatchButton(string NewPath, int ButtonIndex)
		{
			(FindName($"btnSet{ButtonIndex + 1}") as Button).Content = Path.GetFileNameWithoutExtension(NewPath);
			Properties.Settings.Default[$"WatchFilePath{ButtonIndex + 1}"] = NewPath == defaultWatchFilePaths[ButtonIndex] ? "" : NewPath;
		}

		/// <summary>
		/// A single-bit variable toggles and is sent at once; any other variable opens the value
		/// box, and the box's Tag carries the target to NewValueOKButton_Click.
		/// </summary>
		private void VariableButton_Click(object sender, RoutedEventArgs e)
		{
			if (!CheckForValidUSB()) return;
			//
			if (sender is Button btn && btn.DataContext is VariableButton variable && variable.Address?.Length > 0)
			{
				if (variable.IsSingleBit())
				{
					// A null value counts as 0, so the first click sends 1.
					variable.Value = 1 - variable.Value.GetValueOrDefault();
					SendMessage(variable.GetTransmitCID(), variable.GetTransmitData(), variable);
				}
				else
				{
					NewValueInputTextBox.Text = variable.Value?.ToString() ?? "";
					NewValueInputTextBox.Tag = variable;
					NewValueInputBox.Visibility = Visibility.Visible;
					NewValueInputTextBox.SelectAll();
					NewValueInputTextBox.Focus();
				}
			}
		}

		private bool CheckForValidUSB()
		{
			if (!sharedUSB.deviceReady) MessageBox.Show("The USB device is not ready. Cannot proceed.", "USB Device Not Ready", MessageBoxButton.OK, MessageBoxImage.Error);
			return sharedUSB.deviceReady;
		}

		private void NewValueOKButton_Click(object sender, RoutedEventArgs e)
		{
			// The box closes in every case; text that is not an integer is dropped without
			// sending.
			NewValueInputBox.Visibility = Visibility.Collapsed;
			//
			if (NewValueInputTextBox.Text?.Length > 0 && int.TryParse(NewValueInputTextBox.Text, out int value))
			{
				VariableButton variable = (VariableButton)NewValueInputTextBox.Tag;
				variable.Value = value;
				SendMessage(variable.GetTransmitCID(), variable.GetTransmitData(), variable);
			}
		}

		private void NewValueCancelButton_Click(object sender, RoutedEventArgs e)
		{
			NewValueInputBox.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Raw sends pass a null button, so they are written without any animation.
		/// </summary>
		private void SendMessage(uint ID, List<byte> Data, VariableButton button)
		{
			sharedUSB.WriteFrame(ID, Data);
			//
			if (button == null) return;
			button.TriggerAnimation(button.Value == 0 ? AnimationColour.Red : AnimationColour.Green);
		}

		private void AddressInputTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			UpdatePredefinedAddressList();
		}

		/// <summary>
		/// Rebuilds the suggestion list from entries that have an address and whose Title contains
		/// the search text, ignoring case. An empty search lists all of them.
		/// </summary>
		private void UpdatePredefinedAddressList()
		{
			bool found = false;
			string search = AddressInputTextBox.Text.Trim();
			resultStack.Children.Clear();
			//
			foreach (AutocompleteAddress s in PredefinedAddresses)
			{
				if (s.Address != null && (search.Length == 0 || s.Title.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0))
				{
					AddAddress(s);
					found = true;
				}
			}
			//
			if (!found)
			{
				resultStack.Children.Add(new TextBlock { Text = "No results found." });
			}
		}

		void AddAddress(AutocompleteAddress Address)
		{
			var tb = new TextBlock
			{
				Text = Address.Title,
				Margin = new Thickness(2, 3, 2, 3),
				Padding = new Thickness(3),
				Cursor = Cursors.Hand,
				ToolTip = Address.Address,
				Tag = Address
			};
			// Fills the address box with "Title address", with each "x" in the address replaced by
			// "0". A title that contains spaces splits into more than two parts in
			// AddressOKButton_Click, and then the whole text is checked as an address.
			tb.MouseLeftButtonUp += (object sender, MouseButtonEventArgs e)=> {
				AutocompleteAddress address = (sender as TextBlock)?.Tag as AutocompleteAddress;
				string strAddress = address.Address?.ToString().Replace("x", "0") ?? "";
				AddressInputTextBox.Text = $"{address.Title} {strAddress}";
			};
			//
			tb.MouseEnter += (object sender, MouseEventArgs e) => { if (sender is TextBlock block) block.Background = Brushes.White; };
			tb.MouseLeave += (object sender, MouseEventArgs e) => { if (sender is TextBlock block) block.Background = Brushes.Transparent; };
			//
			resultStack.Children.Add(tb);
		}

		/// <summary>
		/// Opens the address editor for this button. Marking the event handled stops further
		/// processing of the right-button press.
		/// </summary>
		private void VariableButton_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (sender is Button btn && btn.DataContext is VariableButton variable)
			{
				AddressInputTextBox.Text = variable.DisplayText;
				// Both buttons point to the same variable; AddressClearButton_Click reads it
				// through AddressOKButton.Tag.
				AddressOKButton.Tag = AddressClearButton.Tag = variable;
				AddressInputBox.Visibility = Visibility.Visible;
				AddressInputTextBox.SelectAll();
				AddressInputTextBox.Focus();
				e.Handled = true;
			}
		}

		private void AddressClearButton_Click(object sender, RoutedEventArgs e)
		{
			AddressInputBox.Visibility = Visibility.Collapsed;
			//
			if (AddressOKButton.Tag is VariableButton variable)
			{
				variable.Address = "";
				variable.Text = "";
			}
			//
			UpdateVariableSets();
		}

		private void AddressOKButton_Click(object sender, RoutedEventArgs e)
		{
			AddressInputBox.Visibility = Visibility.Collapsed;
			//
			if (AddressOKButton.Tag is VariableButton variable)
			{
				if (AddressInputTextBox.Text?.Length > 0)
				{
					// For example, "Pump 1:2:3" splits into the label "Pump" and the address
					// "1:2:3". A single token serves as both label and address.
					string[] strSplit = AddressInputTextBox.Text.Split(new char[] { ' ' });
					//
					string strAddress = AddressInputTextBox.Text;       //default to everything, including any spaces
					if (strSplit.Length == 2) strAddress = strSplit[1];
					//
					if (!Utilities.AddressRegex.IsMatch(strAddress))
					{
						MessageBox.Show("Watch address must be in the form HID:M:b[-b]", "ERROR - Invalid Watch Address");
						return;
					}
					//
					variable.Address = strAddress;
					variable.Text = strSplit.Length == 2 ? strSplit[0] : strAddress;
				}
				else
				{	//clear the address
					variable.Address = variable.Text = "";
				}
				//
				UpdateVariableSets();
			}
		}

		private void AddressCancelButton_Click(object sender, RoutedEventArgs e)
		{
			AddressInputBox.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Detaches the handlers from any earlier device before attaching, so events are not
		/// handled twice. A null address list keeps the previous one. The direct call at the end
		/// updates the Pause and Clear buttons right away.
		/// </summary>
		internal void SetSharedVariables(shared_winusb sharedUSB, List<AutocompleteAddress> Addresses)
		{
			if (this.sharedUSB != null)
			{
				this.sharedUSB.DevicesChanged -= SharedUSB_DevicesChanged;
				this.sharedUSB.ProcessMessage -= SharedUSB_ProcessMessage;
				this.sharedUSB.MessageWritten -= SharedUSB_MessageWritten;
			}
			//
			this.sharedUSB = sharedUSB;
			this.sharedUSB.DevicesChanged += SharedUSB_DevicesChanged;
			this.sharedUSB.ProcessMessage += SharedUSB_ProcessMessage;
			this.sharedUSB.MessageWritten += SharedUSB_MessageWritten;
			//
			if (Addresses != null) PredefinedAddresses = Addresses;
			//
			SharedUSB_DevicesChanged(null, null);
		}

		/// <summary>
		/// Frames this program writes are always logged, whether or not the log is paused or
		/// filtered. AppendToLog moves the call to the UI thread if needed.
		/// </summary>
		private void SharedUSB_MessageWritten(object sender, shared_winusb.RaiseArgs e)
		{
			AppendToLog(new FrmUploadHazCANdata.CANframe(e.Buffer));
		}

		/// <summary>
		/// Index is the 1-based column. The result always has exactly monitorRows entries: longer
		/// default sets are cut with Take, and shorter or unreadable ones are padded with empty
		/// buttons.
		/// </summary>
		private VariableButton[] GetDefaultButtonSet(int Index)
		{
			List<BaseFileType> files = Index > 0 ? Utilities.GetFilesFromZip(defaultWatchFilePaths[Index - 1], null, false).DevicesWithoutSystem : null;
			//
			List<VariableButton> varList = new List<VariableButton>();
			if (files?.Count > 0 && files[0] is BusMonitorFileType set)
			{
				varList.AddRange(set.ButtonSet.Take(monitorRows));
			}
			for (int i = varList.Count; i < monitorRows; i++)
			{
				varList.Add(new VariableButton());
			}
			return varList.ToArray();
		}

		/// <summary>
		/// Assumes every ButtonSet has at least monitorRows entries, which LoadVariableSets
		/// ensures.
		/// </summary>
		private void UpdateVariableSets()
		{
			for(int i = 0; i < monitorRows; i++)
			{
				for(int j = 0; j < monitorCols; j++)
				{
					variableSets[j].ButtonSet[i] = VariableButtons[j][i];
				}
			}
		}

		/// <summary>
		/// Shows only the first monitorRows buttons of each set. A shorter set is replaced by the
		/// padded array, so that UpdateVariableSets stays in range.
		/// </summary>
		private void LoadVariableSets()
		{	//Displays the current variable sets
			for (int i = 0; i < monitorCols; i++)
			{
				VariableButtons[i].Clear();
				for (int j = 0; j < monitorRows; j++)
				{
					if (variableSets[i].ButtonSet.Length > j) VariableButtons[i].Add(variableSets[i].ButtonSet[j]);
					else VariableButtons[i].Add(new VariableButton());
				}
				if (variableSets[i].ButtonSet.Length < monitorRows) variableSets[i].ButtonSet = VariableButtons[i].ToArray();
			}
			mainGrid.InvalidateVisual();
		}

		/// <summary>
		/// Records the pressed set button before the shared context menu opens on right-click.
		/// </summary>
		private void BtnSet_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if(e.RightButton == MouseButtonState.Pressed)
			{
				setContextMenu.Tag = sender;
				e.Handled = true;
			}
		}

		private void BtnSet_Click(object sender, RoutedEventArgs e)
		{
			setContextMenu.Tag = sender;
			((Button)sender).ContextMenu.IsOpen = true;
		}

		/// <summary>
		/// Can be raised off the UI thread, hence Invoke. Pause and Clear are enabled only while
		/// the device is ready.
		/// </summary>
		private void SharedUSB_DevicesChanged(object sender, EventArgs e)
		{
			Dispatcher.Invoke(() => {
				btnPause.IsEnabled = btnClear.IsEnabled = sharedUSB.deviceReady;
				if (sharedUSB.deviceReady) {
					if (resetTimecode) Timecode.Restart();
					resetTimecode = false;
					btnPause.IsChecked = false;
				}
			});
		}

		/// <summary>
		/// While paused, received frames are dropped completely: they are neither logged nor
		/// matched.
		/// </summary>
		private void SharedUSB_ProcessMessage(object sender, shared_winusb.ProcessMessageEventArgs e)
		{
			Dispatcher.Invoke(() =>
			{
				if (btnPause.IsChecked == true) return;
				ProcessFrame(new FrmUploadHazCANdata.CANframe(e.receivedDataBuffer));
			});
		}

		private void ProcessFrame(FrmUploadHazCANdata.CANframe Frame)
		{
			// Log only frames which match the filter
			if (FilterRegex == null || FilterRegex.IsMatch(Frame.ID.ToString("X8")))
			{
				AppendToLog(Frame);
			}

			// Convert normal frame ID to match all read bytes
			if (Frame.ID >> 24 == 0X12) Frame.ID = 0X14A00000 | Frame.ID & 0xFF;

			// Find matching watch bytes and animate their buttons
			VariableButtonList0.ForEach(v => v.TriggerMatchingAnimation(Frame));
			VariableButtonList1.ForEach(v => v.TriggerMatchingAnimation(Frame));
			VariableButtonList2.ForEach(v => v.TriggerMatchingAnimation(Frame));
		}

		private void AppendToLog(FrmUploadHazCANdata.CANframe NewFrame)
		{
			if (!Dispatcher.CheckAccess())
			{	//Not on the UI thread, switch to invoke
				Dispatcher.Invoke(new Action(() => AppendToLog(NewFrame)));
			}
			else
			{   //On the UI thread.
				txtLog.AppendText(FormatCANMessage(NewFrame));
				txtLog.ScrollToEnd();
			}
		}

		private void TxtFilter_TextChanged(object sender, TextChangedEventArgs e)
		{
			FilterRegex = txtFilter?.GetRegex();
		}

		private string FormatCANMessage(FrmUploadHazCANdata.CANframe msg)
		{
			// For example, an elapsed time of 65.0042 s with ID 0x14A00078 and two data bytes 01
			// FF gives "0065.004 | 14-A00-078 | 01 FF". Only the first DLC bytes are shown.
			return $"{Math.Floor(Timecode.Elapsed.TotalSeconds):0000}.{Timecode.Elapsed.Milliseconds:D3} | {(msg.ID & 0xFF000000) >> 24:X2}-{(msg.ID & 0x00FFF000) >> 12:X3}-{msg.ID & 0x00000FFF:X3} | {BitConverter.ToString(msg.DATA.Take(msg.DLC).ToArray()).Replace('-',' ')}\r\n";
		}

		private void BtnClear_Click(object sender, RoutedEventArgs e)
		{
			txtLog.Clear();
		}

		private void BtnPause_Click(object sender, RoutedEventArgs e)
		{
			// Start does nothing on a running stopwatch, so the timecode keeps counting while the
			// log is paused.
			Timecode.Start();
		}

		/// <summary>
		/// Detaches the device-change and receive handlers that SetSharedVariables attached.
		/// </summary>
		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			sharedUSB.DevicesChanged -= SharedUSB_DevicesChanged;
			sharedUSB.ProcessMessage -= SharedUSB_ProcessMessage;
		}

		private void TxtLog_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (Keyboard.Modifiers != ModifierKeys.Control) return;
			// Marking the event handled stops the log from scrolling while it zooms.
			e.Handled = true;
			if (e.Delta > 0)
			{
				if (txtLog.FontSize < MAXFONTSIZE) txtLog.FontSize += 1;
			}
			else
			{
				if (txtLog.FontSize > MINFONTSIZE) txtLog.FontSize -= 1;
			}
		}

		private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (Keyboard.Modifiers != ModifierKeys.Control) return;

			if (e.Key == Key.Add || e.Key == Key.OemPlus)
			{
				if (txtLog.FontSize < MAXFONTSIZE) txtLog.FontSize += 1;
				e.Handled = true;
			}
			else if (e.Key == Key.Subtract || e.Key == Key.OemMinus)
			{
				if (txtLog.FontSize > MINFONTSIZE) txtLog.FontSize -= 1;
				e.Handled = true;
			}
		}

		private void TxtSendData_LostFocus(object sender, RoutedEventArgs e)
		{
			ResetSendData();
		}

		/// <summary>
		/// Parses space-separated hex tokens and skips the ones that fail. For example, "1 ab zz
		/// 100" gives 01 and AB, because "zz" is not hex and "100" overflows a byte. The box is
		/// then rewritten as "01 AB". Running on LostFocus keeps SendValue in step with the box
		/// before Send is clicked.
		/// </summary>
		private void ResetSendData()
		{
			SendValue = new List<byte>();
			string[] strSplit = txtSendData.Text.Split(new char[] { ' ' });
			if (txtSendData.Text.Length > 0 && strSplit.Length > 0)
			{
				List<byte> bytes = new List<byte>();
				foreach (string s in strSplit)
				{
					if (byte.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out byte result))
					{
						bytes.Add(result);
					}
				}
				if (bytes.Count > 0) SendValue.AddRange(bytes);
			}
			txtSendData.Text = "";
			if (SendValue.Count > 0) txtSendData.Text = string.Join(" ", SendValue.Select(byteVal => byteVal.ToString("X2")));
			txtSendData.Text = txtSendData.Text.Trim();
		}

		private void BtnSendData_Click(object sender, RoutedEventArgs e)
		{
			if (!CheckForValidUSB()) return;
			//
			if (txtSendCID.Text.Length > 0 && uint.TryParse(txtSendCID.Text.Replace("-", string.Empty), System.Globalization.NumberStyles.HexNumber, null, out uint cid))
			{
				SendMessage(cid, SendValue, null);
			}
		}
		#endregion
	}
}
