/*
 * Keeps a local pattern-definitions zip, a firmware folder and the application itself in step with
 * files served under Remote_Location. CheckForUpdatedPatterns compares the remote Last-Modified
 * header with the local file's write time and swaps in a fresh download. CheckForUpdates then
 * reads update.xml to sync the firmware folder and offer a newer installer. The Updated flag
 * carries a finished pattern download to ShowPatternUpdatedMessage, which raises PatternUpdated.
 * Remote_Location and formReference must be set before checks or the timer run, because URLs are
 * built by plain concatenation and timer checks read formReference.ProjectChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Xml;
using Microsoft.VisualBasic;

namespace RenveLix
{
    public class Update
	{
		/// <summary>
		/// Milliseconds allowed for the HEAD request and the update.xml request.
		/// </summary>
		private const int TIMEOUT = 5000;
		const int HOURS_BETWEEN_CHECKS = 24;
		/// <summary>
		/// Base URL prefix; file names are appended directly, so it needs its trailing separator.
		/// </summary>
		public string Remote_Location;
		/// <summary>
		/// Owner of the update message box; timer-driven checks also read its ProjectChanged.
		/// </summary>
		public frmMain formReference; 

		/// <summary>
		/// A Windows Forms timer, so Tick and the checks it starts run on the UI thread.
		/// </summary>
		private readonly Timer updatesTimer;
		private readonly string localPatternZipFilePath;
		private DateTime lastCheck;

		/// <summary>
		/// Set by LoadUpdateXML on failure and never cleared, so it holds the most recent failure
		/// text.
		/// </summary>
		public string errors = "";
		/// <summary>
		/// Set after a pattern download and cleared by ShowPatternUpdatedMessage, so the notice
		/// appears once per download.
		/// </summary>
		private bool Updated = false;

		internal event EventHandler PatternUpdated;

        public Update()
		{
		    localPatternZipFilePath = Utilities.COMMONDATAFOLDER + Utilities.patternDefsZFilename;
            // Ticks every 300000 ms (five minutes); each tick only checks whether a full day has
            // passed.
            updatesTimer = new Timer {Interval = 300000};
            updatesTimer.Tick += UpdatesTimer_Tick;
		}

		/// <summary>
		/// PatternUpdated is raised with null arguments by ShowPatternUpdatedMessage.
		/// </summary>
		protected virtual void OnPatternUpdated(EventArgs e)
	    {
	        PatternUpdated?.Invoke(this, e);
	    }

		/// <summary>
		/// Only the missing-file case triggers a check; if the download also fails,
		/// CheckForUpdatedPatterns ends the process.
		/// </summary>
		internal void EnsurePatternsFileExists()
		{
			if (!File.Exists(localPatternZipFilePath))
			{
				CheckForUpdatedPatterns();
            }
		}

		/// <summary>
		/// Static, so it rebuilds the same path the constructor stores.
		/// </summary>
		internal static void DeletePatternDefs()
		{
			var file = Utilities.COMMONDATAFOLDER + Utilities.patternDefsZFilename;
			if (File.Exists(file)) File.Delete(file);
		}

		private void CheckForUpdatedPatterns()
        {
			var tmpFile = localPatternZipFilePath + ".tmp";
			var ex = new Exception();
			try
			{
				// A fixed early default, so a missing or zero-length local file loses to any
				// parsable remote date.
				var localModifiedDate = new DateTime(1975, 9, 11);
				if (File.Exists(localPatternZipFilePath))
				{
					var fi = new FileInfo(localPatternZipFilePath);
					if (fi.Length > 0)
					{
						localModifiedDate = File.GetLastWriteTime(localPatternZipFilePath);
					}
				}

				var request = (HttpWebRequest) WebRequest.Create(Remote_Location + Utilities.patternDefsZFilename);
				request.Timeout = TIMEOUT;
				request.KeepAlive = false;
				// HEAD returns only headers, so the zip is fetched only when the dates show it is
				// newer.
				request.Method = "HEAD";
                request.ServicePoint.ConnectionLeaseTimeout = 5000; // Timeout after 5 seconds
                request.ServicePoint.MaxIdleTime = 5000;

                string onlineModifiedDate;
				using (var response = request.GetResponse())
				{
					onlineModifiedDate = ((HttpWebResponse) response).Headers.Get("Last-Modified");
				}

				// check if modifiedDate is greater than variable. if it is then pull updated resource
				DateTime onlineModifiedDateTime;
				// If Last-Modified is missing or unparsable, TryParse fails and nothing is
				// downloaded.
				if (DateTime.TryParse(onlineModifiedDate, out onlineModifiedDateTime) &&
				    DateTime.Compare(onlineModifiedDateTime, localModifiedDate) > 0)
				{
					// Downloads to the .tmp path so a failed or empty download leaves the current
					// zip in place.
					RenveLix.My.Computer.Network.DownloadFile(Remote_Location + Utilities.patternDefsZFilename,
						tmpFile, null, null, false, 5000,
						true, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);

					// Only a non-empty download replaces the existing file and sets Updated.
					if (new FileInfo(tmpFile).Length > 0)
					{
						if (File.Exists(localPatternZipFilePath)) File.Delete(localPatternZipFilePath);
						File.Move(tmpFile, localPatternZipFilePath);
						Updated = true;
					}
				}
			}
            catch(Exception e)
            {
                // Errors are held here and only reported if no pattern file exists afterwards;
                // otherwise the old file stays in use.
                ex = e;
            }

			if (!File.Exists(localPatternZipFilePath))
			{
			    var inner = "";

			    if (ex != null)
			    {
                    inner = $"\r\n\r\n{ex.Message}\r\n{ex}";
                }
				MessageBox.Show("An error occurred downloading the default patterns. Please ensure you are connected to the Internet before running the program for the first time." + inner, "No Default Patterns", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// The program cannot run without pattern definitions, so it exits with code 1.
				Environment.Exit(1);
			}
		}

		internal void ShowPatternUpdatedMessage()
		{
			if (Updated)
			{
                // Cleared before notifying, so a later call does nothing until another download
                // sets it again.
                Updated = false;
                OnPatternUpdated(null);
				MessageBox.Show(formReference, @"Pattern definition file updated.", @"Patterns Updated", MessageBoxButtons.OK, MessageBoxIcon.Information);
			    
            }

		}

		internal void CheckForUpdates(bool UnsavedChanges, bool SilentCheck = false)
		{
			try
			{
			    CheckForUpdatedPatterns();
				ShowPatternUpdatedMessage();

				// Ends up holding the text of the last filename node in update.xml.
				string swFilename = "";
				var xmlUpdateInfo = LoadUpdateXML();
                if (xmlUpdateInfo != null)
				{
					using (var nodelist = xmlUpdateInfo.SelectNodes("//filename"))
					{
						foreach (XmlNode node in nodelist)
						{
							swFilename = node.InnerText;
						}
					}

					///////////////////////////////
					// Check firmware files
					///////////////////////////////
					var localFirmwareFolder = Utilities.COMMONDATAFOLDER + Utilities.FolderFirmware;
					if (!Directory.Exists(localFirmwareFolder))
					{
						Directory.CreateDirectory(localFirmwareFolder);
					}

					using (var nodelist = xmlUpdateInfo.SelectNodes("//firmware//file"))
					{
					    if (nodelist.Count > 0)
					    {
					         var expectedFileList = new List<string>();
					         foreach (XmlNode node in nodelist)
					         {
					             var firmwarePath = Path.Combine(localFirmwareFolder, node.InnerText);
					             // Entry names that resolve outside the firmware folder, such as
					             // ones climbing out with "..", are skipped and never downloaded.
					             if (!IsInsideFolder(localFirmwareFolder, firmwarePath))
					             {
					                 continue;
					             }
					             expectedFileList.Add(firmwarePath);
					             if (!File.Exists(expectedFileList.Last()))
					             {
					                 RenveLix.My.Computer.Network.DownloadFile(
					                     Remote_Location + Utilities.FolderFirmware + "/" + node.InnerText,
					                     expectedFileList.Last(), null, null, true, 5000, true,
					                     Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                                 }
					         }

					         // Stale cleanup: files not listed in update.xml, or left empty, are
					         // deleted. This runs only when update.xml lists at least one firmware
					         // file.
					         foreach (var file in Directory.GetFiles(localFirmwareFolder))
					         {
					             if (!expectedFileList.Contains(file) || new FileInfo(file).Length == 0)
					             {
					                 try
					                 {
					                     File.Delete(file);

					                 }
					                 catch (System.Exception e)
					                 {
					                     MessageBox.Show($"An error occurred while tying to delete old firmware files. \r\n\r\n{e}", @"Error Deleting Files", MessageBoxButtons.OK,
					                         MessageBoxIcon.Error);
					                 }

					             }
					         }
					    }
                   }
				}
				else
				{
					// LoadUpdateXML returned null and left its reason in errors; silent checks
					// hide it.
					if (!string.IsNullOrEmpty(errors) && !SilentCheck)
					{
						MessageBox.Show(errors, @"Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					return;
				}

				if (!string.IsNullOrEmpty(swFilename))
				{
					var swUpdateVer = new Version(0, 0, 0);
					var strtemp = swFilename.Split('.');


					// Finds the first segment starting with 'v' that is followed by two more
					// segments; "app.v1.2.3.exe" splits into app, v1, 2, 3, exe and gives version
					// 1.2.3.
					for (int i = 0; i < strtemp.Length; i++)
					{
						if (strtemp[i].First() == 'v' && strtemp.Length > (i + 2))
						{
							swUpdateVer = new Version(Convert.ToInt32(NumericHelper.Val(strtemp[i].Substring(1))),
								Convert.ToInt32(NumericHelper.Val(strtemp[i + 1])),
								Convert.ToInt32(NumericHelper.Val(strtemp[i + 2])));
							break;
						}
					}

					var curVer = new Version(Application.ProductVersion);

					if (curVer.CompareTo(swUpdateVer) < 0) // Update Required
					{
						var tmpPath = $"{Utilities.COMMONDATAFOLDER}HAZupdate.exe";
						var caption = $"Version {swUpdateVer} available";

						// Removing any earlier installer first means the existence check after the
						// download only finds the fresh copy.
						if (File.Exists(tmpPath))
						{
							File.Delete(tmpPath);
						}

						// Either prompt lets the user decline; the unsaved-changes wording warns
						// that updating discards work.
						if (UnsavedChanges)
						{
							if (DialogResult.No ==
							    MessageBox.Show(
								    @"You have unsaved changes. Would you like to discard your changes and update the software?",
								    caption,
								    MessageBoxButtons.YesNo, MessageBoxIcon.Warning)) return;
						}
						else
						{
							if (DialogResult.No ==
							    MessageBox.Show(
								    "A new version is available.\r\nClick Help to view the release notes.\r\n\r\n" +
								    @"Would you like to download and update the software?", caption, MessageBoxButtons.YesNo,
								    MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, 0,
								    Remote_Location + "release_notes.html")) return;
						}

						RenveLix.My.Computer.Network.DownloadFile(Remote_Location + swFilename, tmpPath, null, null, true, 5000,
							true, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
						if (File.Exists(tmpPath))
						{
							// Launches the downloaded installer, then exits so it can replace the
							// running program.
							System.Diagnostics.Process.Start(tmpPath);
							Environment.Exit(1);
						}

						return;
					}

					if (!SilentCheck)
					{
						MessageBox.Show("You are running the latest version of " + Application.ProductName + ".",
							@"No Updates Available", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}

				return;
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception ex)
			{
				if (!SilentCheck)
				{
					MessageBox.Show("An error occurred reading the online update information. " + Environment.NewLine + ex,
						@"Error Reading Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private static bool IsInsideFolder(string folder, string path)
		{
			// The trailing separator makes a sibling such as "firmware2" fail the prefix test
			// against "firmware".
			var baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) +
			               Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}

		internal XmlDocument LoadUpdateXML()
		{
			//Load HTTP request
			var request = (HttpWebRequest) WebRequest.Create(Remote_Location + "update.xml");
			request.Timeout = TIMEOUT;

			try
			{
				// GetResponse throws for error statuses, so most failures reach the catch block
				// below.
				var response = (HttpWebResponse) request.GetResponse();

				if ((int) response.StatusCode == 200)
				{
					//Code here to load the XML
					var responseStream = response.GetResponseStream();
					var sr = new StreamReader(responseStream);
					var sXML = sr.ReadToEnd();

					var xmlReturn = new XmlDocument();
					// With no resolver, the parser does not fetch external resources that the
					// document references.
					xmlReturn.XmlResolver = null;
					xmlReturn.LoadXml(sXML);

					responseStream.Close();
					return xmlReturn;
				}

				errors = "Could not retrieve document from the URL. Response code: " + ((int) response.StatusCode);
			}
			catch (Exception exp)
			{
				errors = "Could not retrieve document from the URL. Error: " + exp.Message;
			}

			return null;
		}

		private void UpdatesTimer_Tick(object sender, EventArgs e)
		{
			var currTime = DateTime.Now;
			var elapsedSpan = currTime - lastCheck;

			// lastCheck is set by StartUpdateTimer, so the first timed check happens a day after
			// it.
			if (elapsedSpan.TotalHours >= HOURS_BETWEEN_CHECKS)
			{
				// Stopping the timer stops new ticks while a check may still be showing dialogs.
				updatesTimer.Stop();
				CheckForUpdates(formReference.ProjectChanged,true);
				lastCheck = DateTime.Now;
				updatesTimer.Start();
			}
		}

		/// <summary>
		/// Checks silently right away, then lets the timer repeat the check daily.
		/// </summary>
		internal void StartUpdateTimer() {
			CheckForUpdates(formReference.ProjectChanged, true);
			lastCheck = DateTime.Now;
			updatesTimer.Start();
		}

		internal void StopUpdateTimer()
		{
			updatesTimer.Stop();
		}
	}
}
