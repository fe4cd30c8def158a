/*
 * Builds a searchable design index from a local library of .c3dna projects and publishes it over
 * FTP or FTPS. A click on the multi-purpose button validates the source folder, lists project
 * files from the root, prerelease and public folders, and starts a BackgroundWorker. The worker
 * extracts per-device details, reusing entries from a cache that is serialized to the temp folder
 * between runs. When the worker completes, ContinueIndexing steps through a duplicate-title check,
 * then writes the XML index into an encrypted zip, encrypts the costs file, and uploads only
 * changed files followed by the costs file and the index. Either warning step pauses on a Continue
 * button, and the upload runs on the UI thread, polling bCancel between files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Zip;
using System.Threading.Tasks;
using FluentFTP;
using FluentFTP.Helpers;
using System.Security.Authentication;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using RenveLix.XMLFunc;
// ReSharper disable FieldCanBeMadeReadOnly.Local
// ReSharper disable LocalizableElement

namespace RenveLix;

public partial class FrmIndexFolder : Form
{
	/// <summary>
	/// Maximum width handed to Utilities.ShortenFilePath whenever a file path is written to the
	/// log.
	/// </summary>
	private const int MAX_WIDTH = 70;

	/// <summary>
	/// Zip password for the index archive. Load copies it into encryptionSettings, so it has to be
	/// assigned before the form is shown.
	/// </summary>
	internal string PW = null;
	/// <summary>
	/// Passed unchanged to Utilities.GetFilesFromZip when each project is unpacked.
	/// </summary>
	internal patternParse patterns = null;
	/// <summary>
	/// Raised by the Cancel button only during the upload step. The upload loop checks it after
	/// pumping messages for each file.
	/// </summary>
	private bool bCancel = false;
	/// <summary>
	/// Source folder with a trailing separator. Project names and remote paths are formed by
	/// cutting this prefix off full file paths.
	/// </summary>
	private string indxPath = "";
	/// <summary>
	/// Holds every local project path while indexing. Before uploading it is replaced by only the
	/// new or changed files returned by CompareServerFiles, or by null on failure.
	/// </summary>
	private List<string> listOfFileNames;

	/// <summary>
	/// The button caption doubles as its state. BtBegin_Click compares btBegin.Text against these
	/// exact strings, mnemonic ampersand included, to choose an action.
	/// </summary>
	private static class ButtonStates
	{
		internal static string Cancel = "&Cancel";
		internal static string Begin = "&Begin";
		internal static string Close = "&Close";
		internal static string Continue = "&Continue";
	}
	/// <summary>
	/// Whole log text. UpdateLog appends to it and copies all of it into tbLog, and each worker run
	/// starts a fresh builder.
	/// </summary>
	private StringBuilder sbLog = new();
	private readonly DefaultEncryptionSettings encryptionSettings = new();
	/// <summary>
	/// Runs the file-examination step off the UI thread; it is created and wired up in Load.
	/// </summary>
	private BackgroundWorker bwIndex;
	/// <summary>
	/// Index collected by the worker, handed over in RunWorkerCompleted, and cleared once it has
	/// been written to disk.
	/// </summary>
	XmlFunctions.xmlIndex fileList = null;
	/// <summary>
	/// Steps of a run, in order. ContinueIndexing switches on the current value to decide what runs
	/// next, which lets a Continue click resume after a warning.
	/// </summary>
	private enum IndexingSequence
	{
		examiningFiles,
		verifyingDuplicates,
		buildingIndex
	}

	private IndexingSequence currentSequence = IndexingSequence.examiningFiles;
	private Uri serverUri;
	/// <summary>
	/// Name of the encrypted archive written in the source folder and uploaded last.
	/// CompareServerFiles never offers a remote file of this name for deletion.
	/// </summary>
	private readonly string INDEXFILE = "designs.index";
	/// <summary>
	/// The costs file name with an .index extension; it is set in Load from
	/// Utilities.CostsFileName.
	/// </summary>
	static string COSTSINDEXFILE;
	/// <summary>
	/// Holds a bare file name until Load joins it to the temp folder. The cache is read from that
	/// path and written back to it.
	/// </summary>
	private string FILEINDEXCACHE = "C3DNAcache";
	/// <summary>
	/// Extracted details per project path; a project found here is not unpacked again. "Force
	/// re-index all" replaces it with an empty cache.
	/// </summary>
	FileIndexCache FileCache = new FileIndexCache();
	/// <summary>
	/// Remote folder with leading and trailing slashes, e.g. "designs" becomes "/designs/". It is
	/// prefixed to every upload path.
	/// </summary>
	string remoteFolder = "";
	/// <summary>
	/// Remote .c3dna files with no local counterpart. CompareServerFiles fills it, and they are
	/// offered for deletion after the uploads.
	/// </summary>
	private FtpListItem[] remoteFilesToDelete;
	/// <summary>
	/// Set by the duplicate check. It also decides whether the build step logs "Success." before
	/// "Building index...".
	/// </summary>
	bool bFailuresNoted = false;

	/// <summary>
	/// Snapshot of an index entry for the duplicate check. Equality compares Title alone, so
	/// List.IndexOf finds an earlier entry with the same title whatever its project or hash, and
	/// the hashes are then compared separately.
	/// </summary>
	public class DuplicateVerification : IEquatable<DuplicateVerification>
	{
		public string Title;
		public string ProjectName;
		public uint hash;
		public DuplicateVerification() { }
		public DuplicateVerification(XmlFunctions.FileDetails newFile)
		{
			Title = newFile.Title;
			ProjectName = newFile.ProjectName;
			hash = newFile.hash;
		}

		public bool Equals(DuplicateVerification other)
		{
			return Title == other.Title;
		}
	}
	public FrmIndexFolder()
	{
		InitializeComponent();
	}

	private void FrmIndexFolder_Load(object sender, EventArgs e)
	{
		FILEINDEXCACHE = Path.Combine(Path.GetTempPath(), FILEINDEXCACHE);
		COSTSINDEXFILE = Path.ChangeExtension(Utilities.CostsFileName, ".index");
		// A cache file that fails to deserialize is deleted and replaced by an empty cache, so a
		// damaged file costs one full re-index rather than stopping the form.
		try
		{
			if (File.Exists(FILEINDEXCACHE))
			{
				XmlSerializer serializer = new(typeof(FileIndexCache));
				using (StreamReader reader = new(FILEINDEXCACHE))
				{
					FileCache = (FileIndexCache)serializer.Deserialize(reader);
					reader.Close();
				}
			}
		}
		catch (Exception)
		{
			if (File.Exists(FILEINDEXCACHE))
				File.Delete(FILEINDEXCACHE);
			FileCache = new FileIndexCache();
		}
		tbLocalFolder.Text = Properties.Settings.Default.indexingFolder;
		tbFolder.Text = Properties.Settings.Default.indexingServerFolder;
		tbServer.Text = Properties.Settings.Default.indexingServer;
		tbUsername.Text = Properties.Settings.Default.indexingServerUsername;
		// Encryption defaults to on unless the main form uses the legacy data server.
		CbEncryption.Checked = !frmMain.useLegacyDataServer;

		btBegin.Click += BtBegin_Click;
		rpvIndexer.SelectedPageChanging += RpvIndexer_SelectedPageChanging;
		rpvIndexer.SelectedPage = rpvpSettings;
		bwIndex = new BackgroundWorker();
		bwIndex.DoWork += BwIndex_DoWork;
		bwIndex.ProgressChanged += BwIndex_ProgressChanged;
		bwIndex.RunWorkerCompleted += BwIndex_RunWorkerCompleted;
		bwIndex.WorkerReportsProgress = true;
		bwIndex.WorkerSupportsCancellation = true;
		encryptionSettings.Password = PW;
	}

	/// <summary>
	/// Returning to the Settings page resets the button to Begin, whatever state it was in.
	/// </summary>
	private void RpvIndexer_SelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
	{
		if (e.Page.Equals(rpvpSettings))
		{
			SetBeginButton(ButtonStates.Begin);
		}
	}

	private void BtBrowse_Click(object sender, EventArgs e)
	{
		using FolderBrowserDialog fbd = new();
		// Starts from the Desktop when the box is empty, otherwise from the typed folder.
		fbd.SelectedPath = tbLocalFolder.Text?.Length == 0 ? Environment.GetFolderPath(Environment.SpecialFolder.Desktop) : tbLocalFolder.Text;
		fbd.Description = "Please select the folder containing your template projects";
		fbd.ShowNewFolderButton = true;
		if (fbd.ShowDialog() == DialogResult.OK)
			tbLocalFolder.Text = fbd.SelectedPath;
	}

	private void BtBegin_Click(object sender, EventArgs e)
	{
		if (btBegin.Text == ButtonStates.Cancel)
		{
			// During the upload step the work runs on the UI thread, so cancelling only raises
			// bCancel for the upload loop to see. Earlier steps instead cancel the worker and pump
			// messages until it is no longer busy.
			if (currentSequence == IndexingSequence.buildingIndex)
				bCancel = true;
			else
			{
				bwIndex.CancelAsync();
				btBegin.Enabled = false;
				while (bwIndex.IsBusy)
					Application.DoEvents();
				tbLog.Text += "Cancelled.";
				SetBeginButton(ButtonStates.Begin);
			}
		}
		else if (btBegin.Text == ButtonStates.Close)
		{
			Close();
		}
		else if (btBegin.Text == ButtonStates.Continue)
		{
			ContinueIndexing();
		}
		else if (!ValidSourcePath() || (!cbFile.Checked && (tbUsername.Text.Length == 0 || tbPassword.Text.Length == 0 || tbServer.Text.Length == 0)))
		{
			if (!cbFile.Checked)
				MessageBox.Show(this, "Please provide a valid source folder, server address, username and password.", "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else
				MessageBox.Show(this, "Please provide a valid source folder.", "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		else
		{
			try
			{
				// Discarding the cache forces every project to be unpacked again.
				if (cbReIndexAll.Checked)
					FileCache = new();
				// For example, "C:\lib" becomes "C:\lib\", so the file "C:\lib\public\a.c3dna"
				// later yields the project name "public\a.c3dna".
				indxPath = tbLocalFolder.Text + Path.DirectorySeparatorChar;
				// Projects are gathered from the root and from both subfolders. An empty combined
				// list stops here without starting the worker.
				listOfFileNames = Directory.GetFiles(indxPath, "*.c3dna").ToList();
				listOfFileNames.AddRange(Directory.GetFiles(indxPath + Utilities.FolderPrerelease, "*.c3dna"));
				listOfFileNames.AddRange(Directory.GetFiles(indxPath + Utilities.FolderPublic, "*.c3dna"));
				if (listOfFileNames.Count == 0)
				{
					MessageBox.Show(this, "No projects were found in that folder.", "No c3dna projects found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				btBegin.Text = ButtonStates.Cancel;
				rpvIndexer.SelectedPage = rpvpResults;
				currentSequence = IndexingSequence.examiningFiles;
				bwIndex.RunWorkerAsync();
			}
			catch (Exception ex)
			{
				tbLog.Text += ex.ToString();
				MessageBox.Show(this, ex.ToString(), "Error Uploading", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SetBeginButton(ButtonStates.Begin);
			}
		}
	}


	/// <summary>
	/// The progress value is read as a message kind, not a percentage. A value of 0 carries the
	/// file name when a file starts; any other value carries the success, cached and locked flags
	/// once the file is done. Only the second kind advances the bar.
	/// </summary>
	private void BwIndex_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		object[] arguments = e.UserState as object[];
		if (e.ProgressPercentage == 0)
		{
			UpdateLog(sbLog, "Indexing " + Utilities.ShortenFilePath((string)arguments[0], MAX_WIDTH) + "... ", false);
		}
		else
		{
			bool bSuccess = (bool)arguments[0];
			bool bCached = (bool)arguments[1];
			bool bLocked = (bool)arguments[2];

			StringBuilder resultText = new();

			if (bCached)
				resultText.Append("Retrieved from cache");
			else
			{
				if (bSuccess) {
					resultText.Append("Success");
					if (bLocked)
						resultText.Append(" (locked)");
				}
				else
					resultText.Append("Failed");
			}
				resultText.Append(Environment.NewLine);

			UpdateLog(sbLog, resultText.ToString(), false);
			rpbProgress.Value1++;

		}
		// For example, 3 of 12 files done gives Math.Round(3 / 12 * 100) = 25, shown as
		// "Indexing... 25%".
		rpbProgress.Text = string.Format("Indexing... {0}%", Math.Round((decimal)rpbProgress.Value1 / rpbProgress.Maximum * 100));
	}

	/// <summary>
	/// Runs on the worker thread. For each project it either copies cached details or unpacks the
	/// project and builds one entry per device, reporting progress before and after every file. The
	/// result is an object array holding a failure flag and the collected index.
	/// </summary>
	private void BwIndex_DoWork(object sender, DoWorkEventArgs e)
	{
		sbLog = new();
		// The progress bar limits are control properties, so they are set through Invoke on the UI
		// thread.
		Invoke(new Action(() =>
		{
			rpbProgress.Minimum = 0;
			rpbProgress.Value1 = 0;
			rpbProgress.Maximum = listOfFileNames.Count;
		}));
		string tempDir = Path.Combine(Path.GetTempPath(), "HazCAN" + Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
		if (!Directory.Exists(tempDir))
		{
			Directory.CreateDirectory(tempDir);
		}
		// A local index, separate from the field of the same name; it reaches the UI thread only
		// through e.Result.
		XmlFunctions.xmlIndex fileList = new();
		bool checkIndex = false;

		// Passes the current file list to the cache before any lookups are made.
		FileCache.PurgeMissingFiles(listOfFileNames);

		foreach (string singleFile in listOfFileNames)
		{
			// Returning here leaves e.Result null, which RunWorkerCompleted treats as a stopped
			// run.
			if (bwIndex.CancellationPending)
			{
				return;
			}
			bwIndex.ReportProgress(0, new object[] { singleFile });

			bool bSuccess = false,
				 bCached = false,
				 bLocked = false;

			// A cache hit skips unpacking and contributes the stored details directly.
			FileIndexCache.FileIndexItem cachedItem = FileCache.Find(singleFile);

			if (cachedItem != null)
			{
				bCached = true;
				fileList.filelist.AddRange(cachedItem.FileDetails);
			}
			else {
				var fileDetailsObjects = new List<XmlFunctions.FileDetails>();
				Utilities.UnpackedZipFile C3DProject = Utilities.GetFilesFromZip(singleFile, patterns, true);
				if (C3DProject != null)
				{
					// Each device of a recognised type produces one entry. The project counts as
					// indexed if at least one of its devices did.
					C3DProject.Devices?.ForEach(device =>
					{
						XmlFunctions.FileDetails deets = GetFileDetails(device);
						if (deets?.File != null)
						{
							// ProjectName is the path relative to the source folder.
							deets.ProjectName = singleFile.Substring(indxPath.Length);
							if (deets.SearchText == null)
								deets.SearchText = "";
							fileDetailsObjects.Add(deets);
							bSuccess = true;
						}
					});
				}

				if (bSuccess)
				{
					// A nonzero PW on the unpacked project marks the result as locked in the log.
					bLocked = C3DProject.PW != 0;
					fileList.filelist.AddRange(fileDetailsObjects);

					// Only successfully indexed projects are cached, so a failed project is
					// unpacked again on the next run.
					FileCache.Add(singleFile, fileDetailsObjects);
				}
				else
					checkIndex = true;

				if (fileDetailsObjects?.Count > 0)
				{
					for (int i = fileDetailsObjects.Count - 1; i >= 0; i--)
					{
						fileDetailsObjects[i].Dispose();
					}
					fileDetailsObjects.Clear();
				}
				fileDetailsObjects = null;
				C3DProject = null;
			}

			bwIndex.ReportProgress(1, new object[] { bSuccess, bCached, bLocked });
		}
		try
		{
			Directory.Delete(tempDir, true);
		}
		catch (Exception ex)
		{
			Console.WriteLine(string.Format("Error deleting '{0}'.\r\n\r\n{1}",
				tempDir, ex));
		}
		// Layout read by RunWorkerCompleted: index 0 is the failure flag and index 1 is the index.
		e.Result = new object[] { checkIndex, fileList };

	}

	/// <summary>
	/// Runs on the UI thread. An exception or a null result, as after a cancel, resets the button
	/// to Begin. Otherwise the index is kept in the field, and then either the failure warning
	/// pauses on Continue or the next step starts at once.
	/// </summary>
	private void BwIndex_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)  //asynchronous indexing complete
	{
		if (e.Error != null || e.Result == null)
		{
			if (e.Error != null)
				UpdateLog(sbLog, e.Error.ToString(), false);

			SetBeginButton(ButtonStates.Begin);
		}
		else
		{
			object[] result = e.Result as object[];
			fileList = (XmlFunctions.xmlIndex)result[1];
			rpbProgress.Value1 = 0;
			if ((bool)result[0])
			{
				rpbProgress.Text = "WARNING - INDEX FAILURE";
				UpdateLog(sbLog, "\r\n\r\nOne or more projects were not able to be indexed. Would you like to continue anyway?", false);
				SetBeginButton(ButtonStates.Continue);
				return;
			}
			else
				ContinueIndexing();
		}
	}

	/// <summary>
	/// Every state change goes through here so the button is re-enabled, since the steps disable it
	/// while they run.
	/// </summary>
	private void SetBeginButton(string Label)
	{
		btBegin.Text = Label;
		btBegin.Enabled = true;
	}

	/// <summary>
	/// A small state machine on currentSequence. From examiningFiles it runs the duplicate check;
	/// from verifyingDuplicates it builds, archives and uploads. A pause returns with the button
	/// set to Continue, and the next click re-enters here at the following step. Without a pause,
	/// the method calls itself to go straight on.
	/// </summary>
	private void ContinueIndexing()
	{
		btBegin.Enabled = false;
		switch (currentSequence)
		{
			case IndexingSequence.examiningFiles:
				currentSequence = IndexingSequence.verifyingDuplicates;
				rpbProgress.Text = "\r\nVerifying duplicates...\r\n";
				rpbProgress.RootElement.UpdateLayout();
				rpbProgress.Refresh();
				UpdateLog(sbLog, rpbProgress.Text, false);
				List<DuplicateVerification> duplicateList = new();
				bFailuresNoted = false;
				// Entries of type SYSTEM, and titles ending in "x" or "_" in any case or
				// containing "JBOX-", are left out of the check. For the rest, the first entry
				// with a given title is kept, and each later entry with the same title but a
				// different hash is logged as a failure.
				fileList.filelist.ForEach(delegate (XmlFunctions.FileDetails f)
				{
					if ((f.FileType != "SYSTEM" && !f.Title.EndsWith("x", StringComparison.CurrentCultureIgnoreCase) && !f.Title.EndsWith("_", StringComparison.CurrentCultureIgnoreCase) && !f.Title.Contains("JBOX-")))
					{
						DuplicateVerification dup = new(f);
						int indexOfDuplicateToCheck = duplicateList.IndexOf(dup);
						if (indexOfDuplicateToCheck >= 0)
						{
							if (dup.hash != duplicateList[indexOfDuplicateToCheck].hash)
							{
								UpdateLog(sbLog, $"\r\n{dup.Title,-14}  in  {dup.ProjectName}  is different to that in  {duplicateList[indexOfDuplicateToCheck].ProjectName}", false);
								bFailuresNoted = true;
							}
						}
						else
						{
							duplicateList.Add(dup);
						}
					}
				});
				if (bFailuresNoted)
				{
					rpbProgress.Text = "WARNING - DUPLICATE VERIFICATION FAILURE";
					UpdateLog(sbLog, "\r\n\r\nOne or more identically named tabs had varying content. Would you like to continue anyway?\r\n", false);
					SetBeginButton(ButtonStates.Continue);
					return;
				}
				else
				{
					ContinueIndexing();
				}
				break;
			case IndexingSequence.verifyingDuplicates:
				currentSequence = IndexingSequence.buildingIndex;
				rpbProgress.Text = "Building index... ";
				rpbProgress.RootElement.UpdateLayout();
				rpbProgress.Refresh();
				// After a duplicate warning the log already ends in the warning text, so
				// "Success." is written only when the check passed.
				UpdateLog(sbLog, (bFailuresNoted ? "\r\n" : "Success.\r\n") + "Building index... ", false);
				rpbProgress.Value1 = rpbProgress.Maximum;
				XmlSerializerNamespaces ns = new();
				// Mapping an empty prefix to the empty namespace stops the serializer from adding
				// its default xmlns declarations to the root element.
				ns.Add("", "");
				XmlWriterSettings settings = new()
				{
					Encoding = Encoding.UTF8,
					Indent = true,
					NewLineChars = Environment.NewLine,
					NewLineOnAttributes = false,
					ConformanceLevel = ConformanceLevel.Document
				};

				//store file details hazfile
				if (File.Exists(indxPath + "designs.haz"))
					File.Delete(indxPath + "designs.haz");

				// An old index that cannot be deleted ends the run here, because the new archive
				// is created at the same path.
				if (File.Exists(indxPath + INDEXFILE))
				{
					try
					{
						File.Delete(indxPath + INDEXFILE);
					}
					catch (Exception)
					{
						UpdateLog(sbLog, "Could not delete the old index file.", true);
						MessageBox.Show(this, "Could not delete the old index file. It may be open in another program.", "Couldn't Overwrite Old Index", MessageBoxButtons.OK, MessageBoxIcon.Error);
						SetBeginButton(ButtonStates.Begin);
						return;
					}
				}

				// ReSharper disable once UseAwaitUsing
				Task taskA = Task.Run(() =>
				{
					// Runs on a thread-pool thread alongside the index serialization below.
					// Nothing waits on taskA, so the cache file is written in the background.
					XmlSerializer serializer = new(typeof(FileIndexCache));
					using StreamWriter writer = new(FILEINDEXCACHE);
					serializer.Serialize(writer, FileCache);
				});//store file index cache
				Application.DoEvents();
				// The index is first written as plain XML to designs.haz, then copied into the
				// encrypted zip, and then deleted.
				XmlWriter writerhaz = XmlWriter.Create(indxPath + "designs.haz", settings);
				XmlSerializer hazserializer = new(
					typeof(XmlFunctions.xmlIndex), new Type[]
					{ typeof(List<XmlFunctions.FileDetails>) });
				hazserializer.Serialize(writerhaz, fileList, ns);
				writerhaz.Close();

				// Clearing the field means this step cannot run twice on the same index.
				fileList = null;

				rpbProgress.Text = "Archiving index and costs... ";
				UpdateLog(sbLog, "Success\r\n" + rpbProgress.Text, false);
				//compress designs.haz into encrypted designs.index
				using (Stream stream = File.Open(indxPath + INDEXFILE, FileMode.Create))
				using (ZipArchive zipIndex = new(stream, ZipArchiveMode.Create, false, null, null, encryptionSettings))
				{
					// ReSharper disable once UseAwaitUsing
					using (FileStream fileStream = File.OpenRead(indxPath + "designs.haz"))
					{
						using ZipArchiveEntry newEntry= zipIndex.CreateEntry("designs.haz");
						using Stream entryStream = newEntry.Open();
						fileStream.CopyTo(entryStream);
					}
				}
				// Only the archive remains in the source folder.
				File.Delete(indxPath + "designs.haz");

				// Costs problems are logged but never stop the run. Only a valid costs file yields
				// an encrypted copy, which the upload step then sends.
				if (File.Exists(indxPath + Utilities.CostsFileName))
				{
					try
					{
						CostsFileType costsDisplayed = new(indxPath + Utilities.CostsFileName);
						if (costsDisplayed.IsValid())
						{
							costsDisplayed.WriteEncryptedFile(indxPath + COSTSINDEXFILE);
							UpdateLog(sbLog, Utilities.CostsFileName + " encrypted. ", false);
						}
						else
						{
							UpdateLog(sbLog, "Costs file invalid: " + (costsDisplayed.Error ?? "Error") + ". ", false);
						}
					}
					catch (Exception)
					{
						UpdateLog(sbLog, "Costs file encryption failed. ", false);
					}
				}

				// In local-only mode the run ends here with the Close state; otherwise the button
				// becomes Cancel for the upload.
				if (cbFile.Checked)
				{
					rpbProgress.Text = INDEXFILE + " created successfully.";
					UpdateLog(sbLog, rpbProgress.Text, true);
					SetBeginButton(ButtonStates.Close);
					return;
				}
				else
					SetBeginButton(ButtonStates.Cancel);
				bCancel = false;
				if (!tbServer.Text.StartsWith("ftp://"))
					tbServer.Text = "ftp://" + tbServer.Text;
				tbServer.Text = tbServer.Text.TrimEnd('/');
				tbFolder.Text = tbFolder.Text.Trim('/');
				remoteFolder = "/" + tbFolder.Text.Trim('/', '\\', ' ') + "/";
				serverUri = new Uri(tbServer.Text);

				// CompareServerFiles narrows listOfFileNames to new or changed files and fills
				// remoteFilesToDelete. A false flag means it has already logged the reason.
				bool checkConnectionSuccessful = false;
				(listOfFileNames, checkConnectionSuccessful) = CompareServerFiles(listOfFileNames);

				if (!checkConnectionSuccessful)
				{
					SetBeginButton(ButtonStates.Begin);
					return;
				}
				else
					rpbProgress.Text = "Starting FTP... ";
				try
				{
					rpbProgress.Value1 = 0;
					rpbProgress.Maximum = listOfFileNames.Count;

					// When the box is checked, the client uses explicit FTPS with an encrypted
					// data channel and TLS 1.2, the same settings applied in CompareServerFiles.
					using (FtpClient conn = new(serverUri, tbUsername.Text,
						tbPassword.Text))
					{
						if (CbEncryption.Checked)
						{
							conn.EncryptionMode = FtpEncryptionMode.Explicit;
							conn.DataConnectionEncryption = true;
							conn.SslProtocols = SslProtocols.Tls12;
						}
						conn.Connect();
						if (listOfFileNames == null || listOfFileNames.Count == 0)
						{
							rpbProgress.Text = "No changed files";
							UpdateLog(sbLog, "No changed files found. ", false);
						}
						else
						{
							UpdateLog(sbLog, $"{listOfFileNames.Count} changed file{(listOfFileNames.Count == 1 ? "" : "s")} found.\r\n{rpbProgress.Text}", false);

							// Each file is uploaded on the UI thread. DoEvents lets a Cancel click
							// run and set bCancel before the next file starts.
							foreach (string fileName in listOfFileNames)
							{
								Application.DoEvents();
								if (bCancel)
								{
									tbLog.Text += "Cancelled.";
									SetBeginButton(ButtonStates.Begin);
									return;
								}

								rpbProgress.Value1++;
								rpbProgress.Text = string.Format("Uploading... {0}%", Math.Round((decimal)rpbProgress.Value1 / rpbProgress.Maximum * 100));
								rpbProgress.RootElement.UpdateLayout();
								rpbProgress.Refresh();

								// Each step's log line ends in "... ", and the next step writes
								// "Success" first, so a line is completed only when the following
								// step begins.
								UpdateLog(sbLog, "Success\r\nUploading " + Utilities.ShortenFilePath(fileName, MAX_WIDTH) + "... ", false);

								// For example, "C:\lib\public\a.c3dna" with remoteFolder
								// "/designs/" is uploaded to "/designs/public/a.c3dna". On failure
								// TryUploadingFile has already reset the button, so this just
								// returns.
								if (!TryUploadingFile(conn, remoteFolder + fileName.Substring(indxPath.Length).Replace("\\", "/"), fileName))
									return;
							}
						}

						// upload the encrypted costs file
						if (File.Exists(indxPath + COSTSINDEXFILE))
						{
							rpbProgress.Text = "Uploading costs...";
							UpdateLog(sbLog, "Success\r\nUploading costs: " + COSTSINDEXFILE + "... ", false);
							if (!TryUploadingFile(conn, remoteFolder + COSTSINDEXFILE, indxPath + COSTSINDEXFILE))
							{
								// This break leaves the switch, so a failed costs upload also
								// skips the index upload and the completion messages. The finally
								// block still runs.
								break;
							}
						}

						// upload the index
						rpbProgress.Text = "Uploading index...";
						UpdateLog(sbLog, "Success\r\nUploading index file: " + INDEXFILE + "... ", false);
						if (!TryUploadingFile(conn, remoteFolder + INDEXFILE, indxPath + INDEXFILE))
						{
							break;
						}

						if (remoteFilesToDelete?.Length > 0)
						{
							// plural is true for exactly one file, and in that case it selects the
							// singular wording.
							bool plural = remoteFilesToDelete.Length == 1;
							string message = $"{remoteFilesToDelete.Length} file{(plural ? " was" : "s were")} found on the server that {(plural ? "doesn't" : "don't")} exist locally.";
							// At most ten paths are listed. For example, 13 files show ten lines
							// followed by "...and 3 more...".
							string details = FtpExtensions.Join(remoteFilesToDelete.Select(file => file.FullName).Take(10).ToArray(), "\r\n") + (remoteFilesToDelete.Length > 10 ? $"\r\n...and {remoteFilesToDelete.Length - 10} more..." : "");
							bool deleteFiles = MessageBox.Show(this, message + "\r\nWould you like to delete the obsolete remote file" + (plural ? "" : "s") + "?\r\n\r\n" + details, "Delete Obsolete File" + (plural ? "" : "s") + "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
							rpbProgress.Text = deleteFiles ? "Deleting obsolete remote file" + (plural ? "" : "s") + "... " : "File" + (plural ? "" : "s") + " not deleted.";
							UpdateLog(sbLog, "Success\r\n" + message + "\r\n" + rpbProgress.Text, false);
							if (deleteFiles)
							{
								rpbProgress.Value1 = 0;
								rpbProgress.Maximum = remoteFilesToDelete.Length;

								for (int i = 0; i < remoteFilesToDelete.Length; i++)
								{
									Application.DoEvents();
									rpbProgress.Value1++;
									rpbProgress.Text = string.Format("Deleting {0} of {1}...", i + 1, remoteFilesToDelete.Length);
									rpbProgress.RootElement.UpdateLayout();
									rpbProgress.Refresh();
									UpdateLog(sbLog, (i > 0 ? "Success" : "") + "\r\nDeleting " + remoteFilesToDelete[i].FullName + "... ", false);
									conn.DeleteFile(remoteFilesToDelete[i].FullName);
								}
							}
						}
					}
					UpdateLog(sbLog, "Success", true);
					rpbProgress.Text = "Upload complete!";
					UpdateLog(sbLog, "Upload complete!", true);
					SetBeginButton(ButtonStates.Close);
				}
				catch (WebException ex)
				{
					rpbProgress.Text = "Error";
					// A message containing reply code 553 gets an added hint about creating the
					// remote folder.
					string msg = "Error: " + ex.Message + (ex.Message.Contains("(553)") ? "\r\nThis likely means the remote folder needs to be created on the server." : "");
					tbLog.Text += msg;
					UpdateLog(sbLog, msg + "... ", false);
					SetBeginButton(ButtonStates.Begin);
				}
				catch (Exception ex)
				{
					rpbProgress.Text = "Error";
					tbLog.Text += string.Format("Error: {0}", ex);
					UpdateLog(sbLog, string.Format("Error: \r\n{0}... ", ex), false);
					SetBeginButton(ButtonStates.Begin);
				}
				finally
				{
					// Leaves the bar full whether the upload finished, failed or returned early.
					rpbProgress.Value1 = rpbProgress.Maximum;
				}
				break;
		}
	}
	/// <summary>
	/// Uploads one file, overwriting any remote copy. An FtpException fails at once with a message,
	/// and a 553 reply adds the remote-folder hint. Any other exception asks the user, and the
	/// upload is retried on Yes. On failure it returns false after resetting the button to Begin.
	/// </summary>
	private bool TryUploadingFile(FtpClient conn, string targetAddress, string localFile)
	{
		bool retVal = true;
		bool b;
		do
		{
			b = false;
			try
			{
				FtpStatus status = conn.UploadFile(localFile, targetAddress, FtpRemoteExists.Overwrite);
			}
			catch (FtpException ex)
			{
				string msg;
				if (ex.InnerException is FtpCommandException fce)
				{
					if (fce.CompletionCode == "553")
					{
						msg = "Error: " + fce.Message + "\r\nThis likely means the remote folder needs to be created on the server.";
					}
					else
					{
						msg = "Error: " + fce.Message;
					}
				}
				else
				{
					msg = "Error: " + ex.Message + " " + ex.InnerException?.Message;
				}
				rpbProgress.Text = "Error";
				tbLog.Text += msg;
				UpdateLog(sbLog, msg + "... ", false);
				SetBeginButton(ButtonStates.Begin);
				retVal = false;
			}
			catch (Exception ex)
			{
				rpbProgress.Text = "Error";
				tbLog.Text += string.Format("Error: {0}", ex);
				UpdateLog(sbLog, string.Format("Error: \r\n{0}... ", ex), false);

				if (MessageBox.Show(this, "An error occurred uploading the file '" + localFile + "'. Would you like to try again?", "Error Uploading", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					SetBeginButton(ButtonStates.Begin);
					retVal = false;
				}
				else
				{
					b = true;
				}
			}
		}
		while (b);
		return retVal;
	}

	/// <summary>
	/// Logs and displays a missing remote folder and returns false; the server listing is also
	/// written to the console.
	/// </summary>
	private bool DirectoryExists(FtpClient conn, string directory)
	{
		if (!conn.DirectoryExists(directory))
		{
			Console.WriteLine(conn.GetListing());
			rpbProgress.Text = "The folder " + directory + " does not exist on the server.";
			UpdateLog(sbLog, rpbProgress.Text, false);
			return false;
		}
		else
			return true;
	}
	/// <summary>
	/// Connects once to check the remote layout and list the remote .c3dna files. It then decides
	/// which local files to upload and which remote files lack a local copy. On any exception or
	/// missing folder it logs the problem and returns (null, false).
	/// </summary>
	private (List<string>, bool) CompareServerFiles(List<string> allFiles)
	{
		rpbProgress.Text = "Comparing server files... ";
		UpdateLog(sbLog, "Success\r\n" + rpbProgress.Text, false);
		try
		{
			// For example, folder "designs" gives "/designs". An empty folder gives "", so the
			// subfolders are checked from the server root.
			string remoteFolderString = tbFolder.Text?.Length > 0 ? "/" + remoteFolder.Trim('/') : "";
			List<FtpListItem> remoteFiles = new List<FtpListItem>();
			List<string> compareFileList = new List<string>();
			// ReSharper disable once UseAwaitUsing
			using (FtpClient conn = new(serverUri, tbUsername.Text, tbPassword.Text)) 
			{
				if (CbEncryption.Checked)
				{
					conn.EncryptionMode = FtpEncryptionMode.Explicit;
					conn.DataConnectionEncryption = true;
					conn.SslProtocols = SslProtocols.Tls12;
				}
				conn.Connect();
				// The configured folder is checked only when one is set, whereas public and
				// prerelease are always required.
				if (tbFolder.Text?.Length > 0 && !DirectoryExists(conn, remoteFolderString))
					return (null, false);
				if (!DirectoryExists(conn, remoteFolderString + "/public"))
					return (null, false);
				if (!DirectoryExists(conn, remoteFolderString + "/prerelease"))
					return (null, false);
				// Lists only names ending in "c3dna", taken from public, prerelease and the folder
				// itself.
				remoteFiles = conn.GetListing(remoteFolderString + "/public").Where(fld => fld.Name.EndsWith("c3dna")).ToList();
				remoteFiles.AddRange(conn.GetListing(remoteFolderString + "/prerelease").Where(fld => fld.Name.EndsWith("c3dna")));
				remoteFiles.AddRange(conn.GetListing(remoteFolderString).Where(fld => fld.Name.EndsWith("c3dna")));
			}
			foreach (string singleFile in allFiles)
			{
				// For example, "C:\lib\public\a.c3dna" with source "C:\lib" becomes
				// "public/a.c3dna" and is searched for as "/designs/public/a.c3dna".
				string relativeFilePath = singleFile.Replace(tbLocalFolder.Text, "").Replace("\\", "/").TrimStart('/');
				string searchFilePath = remoteFolderString + "/" + relativeFilePath;
				FtpListItem ftpFile = remoteFiles.Find(remoteFile => remoteFile.FullName == searchFilePath);

				if (ftpFile == null) // it didn't exist on the server
				{
					compareFileList.Add(singleFile);
				}
				else
				{
					FileInfo localFile = new(singleFile);
					// A file is uploaded when it is missing remotely, when its size differs, or
					// when it was written locally after the remote modification time.
					if (localFile.Length != ftpFile.Size || localFile.LastWriteTime > ftpFile.Modified) // the server file was different
						compareFileList.Add(singleFile);
				}
			}
			// Each remote path is mapped back to a local path, e.g. "/designs/public/a.c3dna" to
			// "C:\lib\public\a.c3dna", and kept when no local path matches it exactly. The index
			// file name is excluded, and allFiles here is the full local list rather than the
			// changed subset.
			remoteFilesToDelete = remoteFiles.Where(remoteFile =>
			{
				string remoteFileName = Path.Combine(tbLocalFolder.Text, remoteFolderString.Length > 0 ? remoteFile.FullName.Replace(remoteFolderString + "/", "").Replace("/", "\\") : remoteFile.FullName.Trim('/').Replace("/", "\\"));
				if (Path.GetFileName(remoteFileName) == INDEXFILE)
					return false;
				return allFiles.Find(singleFile => singleFile == remoteFileName) == null;
			}).ToArray();
			return (compareFileList, true);
		}
		catch (FtpAuthenticationException)
		{
			rpbProgress.Text = "Authentication error";
			UpdateLog(sbLog, "Authentication error. Please check the username and password.\r\n", false);
			return (null, false);
		}
		catch (IOException ex)
		{
			rpbProgress.Text = "IO Exception error";
			UpdateLog(sbLog, "IO Exception. " + ex.Message + "\r\n", false);
			return (null, false);
		}
		catch (Exception ex)
		{
			rpbProgress.Text = "Exception";
			UpdateLog(sbLog, "Exception: " + ex.Message + "\r\n", false);
			return (null, false);
		}
	}

	/// <summary>
	/// Appends to the builder, then through Invoke replaces the whole text box with its contents
	/// and scrolls to the end. The control is therefore updated on the UI thread whichever thread
	/// calls.
	/// </summary>
	private void UpdateLog(StringBuilder sb, string NewString, bool AppendLine)
	{
		if (AppendLine)
			sb.AppendLine(NewString);
		else
			sb.Append(NewString);
		Invoke(new Action (() =>
		{
			tbLog.Text = sb.ToString();
			tbLog.SelectionStart = tbLog.Text.Length;
			tbLog.ScrollToCaret();
		}));
	}

	/// <summary>
	/// Returns file info for "FileData" indexing.
	/// </summary>
	/// <param name="FileData"></param>
	/// <returns></returns>
	private static XmlFunctions.FileDetails GetFileDetails(Serialise.BaseFileType FileData)
	{
		string searchText = "";
		XmlFunctions.FileDetails fileDetails;
		// Chooses details by device type, and unrecognised types return null, which the worker
		// skips. Lighting types get a coded digit title; other types use key printing, a style
		// index or an empty title.
		switch (FileData)
		{
			case Serialise.vantageFileType vftIn:
				Serialise.vantageFileType VantageFile = vftIn;

				//get Title
				StringBuilder titleBuilder = new();
				// The first two digits are the lens length divided by 150, rounded and
				// zero-padded, e.g. "1200" gives 8 and then "08".
				titleBuilder.Append(Math.Round(NumericHelper.Val(VantageFile.lensLength) / 150.0).ToString().PadLeft(2, '0'));
				// One digit from the message displays: rear adds 1 and front adds 2, so both
				// together give "3".
				titleBuilder.Append(((int)VantageFile.MessageDisplayRearType == 0 ? 0 : 1) + ((int)VantageFile.MessageDisplayFrontType == 0 ? 0 : 2));
				// Next comes "1" when any arrow channel exists, otherwise "0".
				titleBuilder.Append((VantageFile.ArrowChannelCount > 0) ? 1 : 0);
				byte vCurrentColour = 0;
				byte vCurrentPattern = 0;
				byte MatrixBits = 0;
				foreach (vantageLensConfig Lens in VantageFile.lensConfig)
				{
					vCurrentColour |= Utilities.LightbarColourByteReference[Lens.colour];
					foreach (vantageHeadConfig Head in Lens.heads)
					{
						// At length 4 the title holds exactly the digits so far, so the first head
						// with a sign on appends "1". The length is then 5, and no further digits
						// are added here.
						if (titleBuilder.Length == 4 && Head.bSignOn)
						{
							titleBuilder.Append("1");
						}
						if (Head.bSignOn && Head.index % 2 == 0)
						{
							searchText += Head.signText;
						}

						byte curCol = Utilities.LightbarColourByteReference[Head.colour];
						vCurrentPattern |= curCol;

						if (Head.colour == Utilities.LightbarColours.white)
						{
							// Rotation in radians becomes whole degrees with the sign dropped. For
							// example, π/2 gives 90 and sets bit 1, 0 sets bit 2, and π gives 180
							// and sets bit 4; other angles set nothing.
							double x = Math.Abs(Math.Round((double)Head.rotation * 180.0 / Math.PI));
							switch (x)
							{
								case 90:
								case 270:
									MatrixBits |= 1;
									break;
								case 0:
									MatrixBits |= 2;
									break;
								case 180:
									MatrixBits |= 4;
									break;
							}
						}
					}
				}
				// Without a signed head, the fifth digit is "0".
				if (titleBuilder.Length < 5)
				{
					titleBuilder.Append("0");
				}
				titleBuilder.Append("0000");
				// The pattern and colour bytes are padded to at least two digits, e.g. 5 becomes
				// "05"; values of 100 or more make the title longer.
				titleBuilder.Append(vCurrentPattern.ToString().PadLeft(2, '0')).Append(vCurrentColour.ToString().PadLeft(2, '0'));
				titleBuilder.Append("0");
				titleBuilder.Append(MatrixBits.ToString().PadLeft(2, '0'));

				// The save time is cleared only while hashing and then restored, so resaving an
				// unchanged design yields the same hash.
				DateTime vantageSaveTime = VantageFile.saveTime;
				VantageFile.saveTime = default;
				uint vantageFileHash = GetHash(VantageFile);
				VantageFile.saveTime = vantageSaveTime;

				fileDetails = new XmlFunctions.FileDetails(vantageFileHash, VantageFile.uri, VantageFile.thumbnail, titleBuilder.ToString(), VantageFile.saveTime, VantageFile.sNotes, "v2vantage", VantageFile.hcid);
				break;
			case Serialise.S21FileType S21File:
				//get Title
				StringBuilder S21titleBuilder = new();
				S21titleBuilder.Append(Math.Round(NumericHelper.Val(S21File.lensLength) / 150.0).ToString().PadLeft(2, '0'));
				S21titleBuilder.Append("00");//no messages on S21 yet
				S21titleBuilder.Append("0");//no arrow channels on S21 yet
				byte currentColour = 0, currentPattern = 0, matrixBits = 0;
				foreach (S21LensConfig Lens in S21File.lensConfig)
				{
					currentColour |= Lens.GetColourBits();
					foreach (S21HeadConfig Head in Lens.heads)
					{
						if (S21titleBuilder.Length == 4 && Head.bSignOn)
						{
							S21titleBuilder.Append("1");
						}
						if (Head.bSignOn && Head.index % 2 == 0)
						{
							searchText += Head.signText;
						}
						currentPattern |= Utilities.LightbarColourByteReference[Head.colour];
						if (Head.colour == Utilities.LightbarColours.white)
						{
							// White ALLEY heads set bit 1 and continue to the next head. Other
							// white heads use their rotation as in the Vantage branch, but only 0
							// and 180 degrees are counted.
							switch (Head.LEDtype)
							{
								case S21HeadConfig.S21LEDtypes.ALLEY:
									matrixBits |= 1;
									continue;
								default:
									double x = Math.Abs(Math.Round((double)Head.rotation * 180.0 / Math.PI));
									if (x == 0)			matrixBits |= 2;
									else if (x == 180)	matrixBits |= 4;
									break;
							}
						}
					}
				}
				if (S21titleBuilder.Length < 5)
				{
					S21titleBuilder.Append("0");
				}
				S21titleBuilder.Append("0000");
				S21titleBuilder.Append(currentPattern.ToString().PadLeft(2, '0')).Append(currentColour.ToString().PadLeft(2, '0'));
				S21titleBuilder.Append("0");
				S21titleBuilder.Append(matrixBits.ToString().PadLeft(2, '0'));
				DateTime s21SaveTime = S21File.saveTime;
				S21File.saveTime = default;
				uint s21FileHash = GetHash(S21File);
				S21File.saveTime = s21SaveTime;
				fileDetails = new XmlFunctions.FileDetails(s21FileHash, S21File.uri, S21File.thumbnail, S21titleBuilder.ToString(), S21File.saveTime, S21File.sNotes, "v2s21", S21File.hcid);
				break;
			case Serialise.PursuitFileType PursuitFile:
				searchText = "";
				//get Title
				StringBuilder titleBuilder1 = new();
				titleBuilder1.Append(Math.Round(NumericHelper.Val(PursuitFile.lensLength) / 150.0).ToString().PadLeft(2, '0'));
				// This digit sums back matrix 1, front matrix 2 and Gsync 8. For example, front
				// matrix plus Gsync gives 10, which is written as two characters.
				titleBuilder1.Append((PursuitFile.MatrixBack == "false" || PursuitFile.MatrixBack.Contains("None") ? 0 : 1)
									+ (PursuitFile.MatrixFront == "false" || PursuitFile.MatrixFront.Contains("None") ? 0 : 2)
									+ (PursuitFile.HasGsync() ? 8 : 0));
				titleBuilder1.Append((PursuitFile.ArrowChannelCount > 0) ? 1 : 0);
				byte currentColour1 = 0, currentPattern1 = 0, matrixBits1 = 0;
				foreach (lensConfig Lens in PursuitFile.lensConfiguration)
				{
					currentColour1 |= Lens.getColourBits();
					foreach (headConfig Head in Lens.heads)
					{
						if (titleBuilder1.Length == 4 && Head.bSignOn) {
							titleBuilder1.Append("1");
						}
						if (Head.bSignOn && Head.index % 2 == 0)
						{
							searchText += Head.signText;
						}
						currentPattern1 |= Head.getColourBits();

						// Here the rotation bits are gathered from heads whose LowerColour is 1,
						// rather than from a white head colour.
						if (Head.LowerColour == 1) {
							double x = Math.Abs(Math.Round((double)Head.rotation * 180.0 / Math.PI));
							switch (x) {
								case 90:
								case 270:
									matrixBits1 |= 1;
									break;
								case 0:
									matrixBits1 |= 2;
									break;
								case 180:
									matrixBits1 |= 4;
									break;
							}
						}
					}
				}
				if (titleBuilder1.Length < 5)
				{
					titleBuilder1.Append("0");
				}
				titleBuilder1.Append("0000");
				titleBuilder1.Append(currentPattern1.ToString().PadLeft(2, '0')).Append(currentColour1.ToString().PadLeft(2, '0'));
				// The second-to-last digit records solar cells: it is "0" only for "No PV Cells".
				titleBuilder1.Append(PursuitFile.Solar == "No PV Cells" ? '0' : '1');
				titleBuilder1.Append(matrixBits1.ToString().PadLeft(2, '0'));
				DateTime pursuitSaveTime = PursuitFile.saveTime;
				PursuitFile.saveTime = default;
				uint pursuitFileHash = GetHash(PursuitFile);
				PursuitFile.saveTime = pursuitSaveTime;
				fileDetails = new XmlFunctions.FileDetails(pursuitFileHash, PursuitFile.uri, PursuitFile.thumbnail, titleBuilder1.ToString(), PursuitFile.saveTime, PursuitFile.sNotes, "v2pursuit", PursuitFile.HCID);
				break;
			case Serialise.jboxFileType:
			case Serialise.SirenFileType:
			case Serialise.SwitchNodeFileType:
			case Serialise.JBox2FileType:
				// These types and those below all get the same fixed timestamp instead of a save
				// time, and their hashes are taken without clearing the save time.
				fileDetails = new XmlFunctions.FileDetails(GetHash(FileData), FileData.uri, "", "", new DateTime(1975, 9, 11), FileData.notes, FileData.FileType, FileData.hcid);
				break;
			case Serialise.SlicFileType:
			case Serialise.STCFileType:
			case Serialise.knobFileType:
			case Serialise.KeypadMicFileType:
			case Serialise.KeypadTrioFileType:
				// The title holds the key printing value.
				fileDetails = new XmlFunctions.FileDetails(GetHash(FileData), FileData.uri, "", FileData.keyPrinting.ToString(), new DateTime(1975, 9, 11), FileData.notes, FileData.FileType, FileData.hcid);
				break;
			case Serialise.KeypadFileType keypadFile:
				// The title holds the position of the selected style in the device's style list,
				// or -1 when no style has that name.
				int styleIndex = Array.FindIndex(keypadFile.DeviceReference.Styles, s => s.Name == keypadFile.SelectedKeypadStyleName);
				fileDetails = new XmlFunctions.FileDetails(GetHash(FileData), FileData.uri, "", styleIndex.ToString(), new DateTime(1975, 9, 11), FileData.notes, keypadFile.DeviceName, FileData.hcid);
				break;
			case Serialise.touchFileType touchFile:
				// The file type depends on bTouch: "v2touch" when it is set, otherwise "v2matrix".
				fileDetails = new XmlFunctions.FileDetails(GetHash(touchFile), touchFile.uri, "", "", new DateTime(1975, 9, 11), touchFile.Notes, touchFile.bTouch ? "v2touch" : "v2matrix", touchFile.hcid);
				break;
			case Serialise.SystemFileType sysFile:
				// Typed "SYSTEM" with hcid 0. The duplicate check skips this type, and GetHash
				// keeps its vehicle image fields.
				fileDetails = new XmlFunctions.FileDetails(GetHash(sysFile), sysFile.uri, "", "", new DateTime(1975, 9, 11), sysFile.notes, "SYSTEM", 0);
				break;
			default:
				fileDetails = null;
				break;
		}
		return fileDetails;
	}

	/// <summary>
	/// Generates the CRC-32 (Cyclic Redundancy Check-32) hash code of the object's XML
	/// </summary>
	/// <param name="source"></param>
	/// <returns></returns>
	private static uint GetHash(Serialise.BaseFileType source) // generate the file's CRC-32 hash code
	{
		// Hashing changes the object in place and does not restore these values. The open-last
		// flag and source, and for non-system types the vehicle image placement and project name,
		// are reset so they cannot affect the hash.
		source.bOpenLast = false;
		source.Source = "";
		if (source.FileType != "SYSTEM")	// system projects will still need to record these dimensions for updating
		{
			source.VehicleImagePosn = new(0, 0);
			source.VehicleImageSize = new(0, 0);
			source.VehicleImageRotation = 0;
			source.ProjectName = "";
		}
		// The XML form is encoded as UTF-8, and the bytes and their count are passed to
		// Utilities.crc32calc.
		string xmlString = source.ToXml();
		// Convert the input string to a byte array and compute the CRC32 hash
		byte[] data = Encoding.UTF8.GetBytes(xmlString);
		return Utilities.crc32calc(data, Convert.ToUInt32(data.Length), 0x04C11DB7u);
	}

	/// <summary>
	/// Assigns the current field values to Properties.Settings.Default; this method does not call
	/// Save.
	/// </summary>
	private void FrmIndexFolder_FormClosing(object sender, FormClosingEventArgs e)
	{
		Properties.Settings.Default.indexingFolder = tbLocalFolder.Text;
		Properties.Settings.Default.indexingServerFolder = tbFolder.Text;
		Properties.Settings.Default.indexingServer = tbServer.Text;
		Properties.Settings.Default.indexingServerUsername = tbUsername.Text;
		Properties.Settings.Default.indexingServerEncryption = CbEncryption.Checked;
	}

	private void TbLocalFolder_TextChanged(object sender, EventArgs e)
	{
		// The box turns red while the path lacks either required subfolder, giving feedback before
		// Begin is pressed.
		tbLocalFolder.ForeColor = ValidSourcePath() ? System.Drawing.Color.Black : System.Drawing.Color.Red;
	}

	/// <summary>
	/// Returns true only for an existing folder that holds both "public" and "prerelease"
	/// subfolders. An exception while checking, such as from a malformed path, is written to the
	/// console and counts as invalid.
	/// </summary>
	private bool ValidSourcePath()
	{
		try
		{
			if (Directory.Exists(tbLocalFolder.Text))
			{
				string publicPath = Path.Combine(tbLocalFolder.Text, "public");
				if (Directory.Exists(publicPath))
				{
					publicPath = Path.Combine(tbLocalFolder.Text, "prerelease");
					if (Directory.Exists(publicPath))
						return true;
				}
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(string.Format("Error testing validSourcePath.\r\n\r\n{0}", ex));
		}
		return false;
	}
}
