/*
 * Builds device data on a background worker and then sends it over the network or saves it as a
 * binary file; the same partial class also holds several menu handlers. BwProgress_DoWork first
 * parses the logic of every non-SYSTEM page to gather remote data. It then compiles each requested
 * page through a routine chosen by its file type and joins the results in page order. The worker
 * hands bytes, flags and an optional unencrypted backup stream to BwProgress_RunWorkerCompleted
 * through e.Result. logicErrorNumber is set by the worker and read on completion to highlight a
 * failing logic line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Management;
using Telerik.WinControls.Primitives;
using System.Xml.Serialization;
using Telerik.WinControls.UI;
using static RenveLix.Serialise;
using NAudio.Wave;
using RenveLix.Properties;

namespace RenveLix
{
    /// <summary>
    /// DataManager form
    /// </summary>
	public partial class frmMain
    {
        /// <summary>
        /// Upload Progress Handler
        /// </summary>
        void BwProgress_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool ErrorFound;
            Cursor.Current = Cursors.WaitCursor;
            // Reset on every run so that RunWorkerCompleted, which highlights only when the value
            // is zero or more, never shows a line left over from an earlier run.
            logicErrorNumber = -1;// minus one indicates no error found when compiling
            List<byte> byteResult = new List<byte>();
            ErrorFound = false;
            int errorOnLineNumber = 0;
            // The argument array holds: [0] the pages to build, [1] a flag passed through
            // unchanged to the result, [2] the file's address list, [3] includeXML and [4] isBIN.
            object[] arg = e.Argument as object[];
            List<RadPageViewPage> tabs = (List<RadPageViewPage>)arg[0];
            var addressTableHere = new List<AutocompleteAddress>();//page 2
            addressTableHere.AddRange((List<AutocompleteAddress>)arg[2]);
            // Only the entries from arg[2] are marked as file addresses; the pattern addresses are
            // appended afterwards and keep their own table type.
            addressTableHere.ForEach(a => a.TableType = AutocompleteTableType.FileAddress);
            addressTableHere.AddRange(patterns.Addresses);                                      //page 3,4,5
            bool includeXML = (bool)arg[3];
            bool isBIN = (bool)arg[4];
            // The same two conditions are checked again in RunWorkerCompleted before the backup is
            // written, so the backup stream stays empty unless both hold.
            bool tryCompression = ((UserAuth & UA_ENG) != 0) && tsmLastUploaded.Checked;
            List<byte> backupStream = new List<byte>();
            List<byte> binaryStream = new List<byte>();
            try
            {
                List<remoteDataType> remoteData = new List<remoteDataType>();
                // Walks every page, not only the requested ones, so the remote data of all devices
                // is known even when a single device is built.
                foreach (var tab in tcLightbar.Pages)    // generate everyones remote data
                {
                    bwProgress.ReportProgress(0, "Generating remote device data for " + tab.Text + "...");
                    // Cancellation is polled once per page; returning here still runs the finally
                    // block, so e.Result is always set.
                    if (bwProgress.CancellationPending) return;
                    var t = currentType(tab);
                    if (t != "SYSTEM")
                    {
                        var hcid = GetCurrentHCID(tab);
                        var functionTitles = new List<PatternData>();
                        // These four types keep an empty title list; every other type takes its
                        // titles from its session pattern data.
                        if (t != "v2matrix" && t != "v2touch" && t != "v2jbox" && t != "v2s21") functionTitles = Utilities.getFunctionTitles(((BaseFileType)tab.Tag).sessionPatternData);
                        // Clone is applied to every entry, so each page parses against a list of
                        // its own rather than the shared table.
                        var addressList = addressTableHere.ConvertAll(a => a.Clone());
                        FunctionLogic rxlogicList = new FunctionLogic(((BaseFileType)tab.Tag).functionString, functionTitles, ucPinConfig.PinConfigRef?.ToList(), hcid, addressList, false, patterns.getVarbase(hcid), true);
                        // Utilities.rxAddrList is read straight after this page's parse and before
                        // the next page is parsed, so each entry pairs a page with the list from
                        // its own parse.
                        remoteData.Add(new remoteDataType(tab, Utilities.rxAddrList, rxlogicList.ParsedInputString));
                    }
                }
                // Only the requested pages are compiled, and their bytes are appended to
                // byteResult in this order.
                for (int i = 0; i < tabs.Count; i++)    // do the actual device data
                {
                    var tab = tabs[i];
                    // The notice serves two purposes: it filters the address table for this page
                    // and reports a logic error back on the UI thread.
                    var notice = new InvalidLogicNotice { tab = tab, state = new LogicCheckState { owner = this } };
                    bwProgress.ReportProgress(0, "Generating data for '" + tab.Text + "' device...");
                    if (bwProgress.CancellationPending) return;

                    // An empty project name is filled from the file name of the lightbar's path
                    // before the page is zipped; for example, a path ending in "Fleet.c3dna" gives
                    // "Fleet.c3dna".
                    if (String.IsNullOrEmpty(((BaseFileType)tab.Tag).ProjectName))
                    {
                        ((BaseFileType)tab.Tag).ProjectName = Path.GetFileName(tcLightbar.Tag.ToString());
                    }
                    var tag = tab.Tag as BaseFileType;
                    string oldThumbnail = "", oldSystemThumbnail = "";
                    // Thumbnails are saved and blanked only for lightbar files, and they are put
                    // back once this page's binary has been built.
                    if (tag.IsLightbar())
                    {
                        oldThumbnail = tag.thumbnail;
                        oldSystemThumbnail = tag.systemThumbnail;
                        tag.thumbnail = "";         //prevent ~25K of base64 from appearing in data files
                        tag.systemThumbnail = "";
                    }
                    // A zip of this page alone, which most getBin routines below receive.
                    byte[] Zipped = Utilities.SaveFilesToZip(new BaseFileType[] { (tab.Tag as BaseFileType) }, false, null, "", patterns);

                    ushort hcid = GetCurrentHCID(tab);

                    List<uint> theirAddresses = new List<uint>();
                    List<AutocompleteAddress> addressList = new List<AutocompleteAddress>();
                    // The tab's own defines are left out: its script declares them again.
                    addressList.AddRange(addressTableHere.Where(notice.IsNotForTab));
                    // Each case leaves its bytes in binaryStream, and most also copy the page's
                    // errorOnLineNumber, which is checked after the switch.
                    switch (tag.FileType)
                    {
                        case "v2pursuit":
                            List<uint> ourTeleAddresses = new List<uint>();
                            var p = (PursuitFileType)tag;
                            // Parsing with the HCID plus one gives this device's telemetry
                            // addresses, and parsing again with the HCID itself gives the other
                            // side's. For example, HCID 10 is first parsed as 11. Each parse
                            // replaces Utilities.rxAddrList, so each result must be read before
                            // the next parse.
                            ushort shcid = (ushort)(p.HCID + 1);
                            new FunctionLogic(p.functionString, Utilities.getFunctionTitles(p.sessionPatternData), ucPinConfig.PinConfigRef?.ToList(), shcid, addressList, false, patterns.getVarbase(shcid), false); //want to know what 2,3,4 pages total addresses are
                            ourTeleAddresses = Utilities.rxAddrList;
                            new FunctionLogic(p.functionString, Utilities.getFunctionTitles(p.sessionPatternData), ucPinConfig.PinConfigRef?.ToList(), p.HCID, addressList, false, patterns.getVarbase(p.HCID), true);  //flip use of p and td to get their addresses
                            theirAddresses = Utilities.rxAddrList;
                            // The remote list is fetched twice, once with true and once with
                            // false, and both are passed on together.
                            binaryStream = (tab.Tag as PursuitFileType).getBin(hcid, patterns, ShortPw, Zipped, GetSimpleRemoteList(remoteData, ref tab, hcid, true), GetSimpleRemoteList(remoteData, ref tab, hcid, false), theirAddresses, ourTeleAddresses, addressList);
                            errorOnLineNumber = (tab.Tag as PursuitFileType).errorOnLineNumber;
                            break;
                        case "v2vantage":
                            List<uint> ourTeleAddresses1 = new List<uint>();
                            var p2 = (vantageFileType)tab.Tag;
                            ushort shcid1 = (ushort)(p2.hcid + 1);
                            new FunctionLogic(p2.functionString, Utilities.getFunctionTitles(p2.sessionPatternData), ucPinConfig.PinConfigRef?.ToList(), shcid1, addressList, false, patterns.getVarbase(shcid1), false); //want to know what 2,3,4 pages total addresses are
                            ourTeleAddresses1 = Utilities.rxAddrList;
                            new FunctionLogic(p2.functionString, Utilities.getFunctionTitles(p2.sessionPatternData), ucPinConfig.PinConfigRef?.ToList(), p2.hcid, addressList, false, patterns.getVarbase(p2.hcid), true);  //flip use of p and td to get their addresses
                            theirAddresses = Utilities.rxAddrList;
                            binaryStream = (tab.Tag as vantageFileType).getBin(hcid, patterns, ShortPw, Zipped, GetSimpleRemoteList(remoteData, ref tab, hcid, true), GetSimpleRemoteList(remoteData, ref tab, hcid, false), theirAddresses, ourTeleAddresses1, addressList);
                            errorOnLineNumber = (tab.Tag as vantageFileType).errorOnLineNumber;
                            break;
                        // This type adds no bytes to the result.
                        case "v2s21":
                            binaryStream = new List<byte>();
                            break;
                        case "v2switch":
                            var us = (SwitchNodeFileType)tab.Tag;
                            new FunctionLogic(us.functionString, Utilities.getFunctionTitles(us.sessionPatternData), ucPinConfig.PinConfigRef?.ToList(), us.hcid, addressList, false, patterns.getVarbase(us.hcid), false);
                            // When the parse leaves no list, theirAddresses stays the empty list
                            // created above.
                            if (Utilities.rxAddrList != null) theirAddresses = Utilities.rxAddrList;
                            binaryStream = us.getBin(hcid, patterns, ShortPw, Zipped, GetSimpleRemoteList(remoteData, ref tab, hcid, true), theirAddresses, addressList);
                            errorOnLineNumber = us.errorOnLineNumber;
                            break;
                        case "v2jbox2":
                            var jb2 = (JBox2FileType)tab.Tag;
                            new FunctionLogic(jb2.functionString, Utilities.getFunctionTitles(jb2.sessionPatternData), ucPinConfig.PinConfigRef?.ToList(), jb2.hcid, addressList, false, patterns.getVarbase(jb2.hcid), false);
                            if (Utilities.rxAddrList != null) theirAddresses = Utilities.rxAddrList;
                            binaryStream = jb2.getBin(hcid, patterns, ShortPw, Zipped, GetSimpleRemoteList(remoteData, ref tab, hcid, true), theirAddresses, addressList);
                            errorOnLineNumber = jb2.errorOnLineNumber;
                            break;
                        case "v2jbox":
                            // Types like this one build no FunctionLogic; the rx address list is
                            // refreshed from the function string instead, and no error line is
                            // read back.
                            Utilities.updateRxAddrList(tag.functionString, hcid);
                            binaryStream = (tab.Tag as jboxFileType).getBIN(ref patterns, ShortPw);
                            break;
                        case "v2touch":
                            Utilities.updateRxAddrList(tag.functionString, hcid);
                            binaryStream = (tab.Tag as touchFileType).getBIN(ref patterns, true);
                            // The unencrypted bytes of the message data are captured for the
                            // backup before the config bytes are appended.
                            if (tryCompression) backupStream.AddRange(Utilities.lastUnencryptedByteStream);
                            binaryStream.AddRange((tab.Tag as touchFileType).getConfigBin(ref patterns, true, ShortPw));
                            break;
                        case "v2keypad":
                            var ob = (KeypadFileType)tab.Tag;
                            new FunctionLogic(ob.functionString, Utilities.getFunctionTitles(ob.sessionPatternData), ucPinConfig.PinConfigRef?.ToList(), ob.hcid, addressList, false, patterns.getVarbase(ob.hcid), false);
                            theirAddresses = Utilities.rxAddrList;
                            binaryStream = (tab.Tag as KeypadFileType).getBIN(ref patterns, ShortPw, GetSimpleRemoteList(remoteData, ref tab, hcid, true), Zipped, theirAddresses, addressList);
                            errorOnLineNumber = (tab.Tag as KeypadFileType).errorOnLineNumber;
                            break;
                        case "v2siren":
                            var si = (SirenFileType)tab.Tag;
                            new FunctionLogic(si.functionString, Utilities.getFunctionTitles(si.sessionPatternData), ucPinConfig.PinConfigRef?.ToList(), si.hcid, addressList, false, patterns.getVarbase(si.hcid), false);
                            theirAddresses = Utilities.rxAddrList;
                            binaryStream = si.getBIN(ref patterns, ShortPw, GetSimpleRemoteList(remoteData, ref tab, hcid, true), Zipped, theirAddresses, addressList);
                            errorOnLineNumber = si.errorOnLineNumber;
                            break;
                        case "v2knob":
                            var kb = (knobFileType)tab.Tag;
                            new FunctionLogic(kb.functionString, Utilities.getFunctionTitles(kb.sessionPatternData), ucPinConfig.PinConfigRef?.ToList(), kb.hcid, addressList, false, patterns.getVarbase(kb.hcid), false);
                            theirAddresses = Utilities.rxAddrList;
                            binaryStream = (tab.Tag as knobFileType).getBIN(ref patterns, ShortPw, GetSimpleRemoteList(remoteData, ref tab, hcid, true), Zipped, theirAddresses, addressList);
                            errorOnLineNumber = (tab.Tag as knobFileType).errorOnLineNumber;
                            break;
                        case "v2matrix":
                            Utilities.updateRxAddrList(tag.functionString, hcid);
                            var ms = (touchFileType)tab.Tag;
                            // Modes 0 and 2 produce only the switcher config; any other mode
                            // produces the message bytes followed by the switcher config.
                            if (ms.MatrixMode == 0 || ms.MatrixMode == 2) // legacy
                            {
                                binaryStream = ms.getConfigBin(ref patterns, true, ShortPw);    // switcher bin only
                            }
                            else
                            {
                                binaryStream = ms.getBIN(ref patterns, true);                   // matrix messages bin
                                if (tryCompression) backupStream.AddRange(Utilities.lastUnencryptedByteStream);
                                binaryStream.AddRange(ms.getConfigBin(ref patterns, true, ShortPw));// plus matrix switcher
                            }
                            break;
                    }
                    if (tag.IsLightbar())
                    {
                        ((BaseFileType)tab.Tag).thumbnail = oldThumbnail;
                        ((BaseFileType)tab.Tag).systemThumbnail = oldSystemThumbnail;
                    }
                    // For every device type, any unencrypted stream left by the last build is
                    // added to the backup when backups are enabled.
                    if (tryCompression && Utilities.lastUnencryptedByteStream.Count > 0) backupStream.AddRange(Utilities.lastUnencryptedByteStream);
                    byteResult.AddRange(binaryStream);
                    // On a logic error the bytes built so far are discarded, so the completion
                    // handler finds an empty result and neither uploads nor saves anything.
                    if (errorOnLineNumber > 0)
                    {
                        logicErrorNumber = errorOnLineNumber;
                        byteResult = new List<byte>();
                        // The worker cannot touch controls directly, so the notice shows the line and
                        // selects the failing tab on the UI thread.
                        notice.state.errorOnLineNumber = errorOnLineNumber;
                        // Invoke blocks until the notice has run on the UI thread; CancelAsync
                        // then makes the check at the top of the next page return.
                        Invoke((Action)notice.ShowInvalidLogic); //need to pass back error to main thread
                        bwProgress.CancelAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown on the UI thread, and the finally block then empties the
                // result.
                ErrorFound = true;
                Invoke((Action)(() => MessageBox.Show(this, ex.Message, "Error Sending to Unit", MessageBoxButtons.OK, MessageBoxIcon.Error)));
            }
            finally
            {
                // Runs on every path, including the early returns on cancel, so the completion
                // handler can always unpack the array.
                Cursor.Current = Cursors.Default;
                if (ErrorFound) byteResult = new List<byte>();
                // Result layout: [0] bytes, [1] the flag from arg[1], [2] includeXML, [3] isBIN,
                // [4] backup bytes; RunWorkerCompleted reads these by index.
                e.Result = new object[] { byteResult, arg[1], includeXML, isBIN, backupStream };
            }
        }

        void BwProgress_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Runs on the UI thread for each report. A cancel made in the progress form becomes
            // CancelAsync, which the worker picks up at its next page.
            frmProgressBar.incrementProgress(e.UserState.ToString());
            if (frmProgressBar.bCancelled)	bwProgress.CancelAsync();
        }

        void BwProgress_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The progress form is hidden and any logic error highlighted before the cancelled
                // check, so both happen even when the user stopped the run. Highlighting also
                // requires the UA_LOG bit.
                frmProgressBar.Hide();
                if (logicErrorNumber >= 0 && ((UserAuth & UA_LOG) != 0)) SharedLogicEditor.ResolveAndHighlight(logicErrorNumber);
                if (frmProgressBar.bCancelled) return;
                object[] arg = e.Result as object[];
                List<byte> byteResult = (List<byte>)arg[0];
                bool Network = (bool)arg[1];
                bool IncludeXML = (bool)arg[2];
                bool isBIN = (bool)arg[3];
                List<byte> BackupResult = (List<byte>)arg[4];
                // An empty result comes from a logic error, an exception, or pages that produced
                // no bytes; the finally block still re-enables the push buttons.
                if (byteResult.Count == 0) return;
                // When the lightbar has a path and isBIN is set, the name is that path with
                // ".c3dnb" added; otherwise it is the selected page's uri. The directory and last
                // extension are then dropped and spaces trimmed, so "Fleet" becomes "Fleet.c3dnb"
                // and then "Fleet".
                string FileName = Path.GetFileNameWithoutExtension(((!String.IsNullOrEmpty(Convert.ToString(tcLightbar.Tag))) && (isBIN != false)) ? String.Format("{0}.{1}", tcLightbar.Tag, "c3dnb") : ((BaseFileType)tcLightbar.SelectedPage.Tag).uri).Trim(' ');

                if (Network)
                {
                    // A 4-byte CRC32 of every byte before it is appended. It must be computed
                    // before anything else is added. The collector checks it and gives each
                    // device's part its own row.
                    Utilities.addUINT32(ref byteResult, Utilities.crc32calc(byteResult.ToArray(), (uint)byteResult.Count));
                    var parts = new UploadPartsCollector { uploadBuffer = new List<byte[]>() };
                    parts.AddParts(byteResult.ToArray());
                    // The parts go to the upload together with the IncludeXML flag taken from the
                    // result.
                    UploadByteArray(parts.uploadBuffer, true,IncludeXML);
                }
                else
                {
                    var t = currentType();
                    // In the file path the CRC32 is appended as the four bytes from
                    // BitConverter.GetBytes, which follow the machine's byte order.
                    byteResult.AddRange(BitConverter.GetBytes(Utilities.crc32calc(byteResult.ToArray(), (uint)byteResult.Count)));
                    AnimationOff();
                    SetSharedSaveFileDialog("Save C3-DNA Binary", "C3-DNA Binary |*.c3dnb", FileName);

                    // Cancelling the dialog returns before the backup step, so no backup file is
                    // written in that case.
                    if (sharedSaveFileDialog.ShowDialog() != DialogResult.OK) return;
                    FileName = sharedSaveFileDialog.FileName;
                    try
                    {
                        // An existing file is deleted first. An IO failure here or in the write
                        // shows a message and stops, and a write that returns false stops without
                        // the success message.
                        if (File.Exists(FileName)) File.Delete(FileName);
                        if (!Utilities.writeBINfile(byteResult, FileName)) return;
                    }
                    catch (System.IO.IOException)
                    {
                        MessageBox.Show("A file IO exception has occurred. You may have the file open in another program.", "Cannot Delete File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    MessageBox.Show("Export data saved successfully.", "Saved", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // The backup goes to a fixed name in the temp folder and replaces any earlier one,
                // then the list is cleared.
                if (((UserAuth & UA_ENG) != 0) && tsmLastUploaded.Checked && BackupResult.Count > 0)
                {
                    try
                    {
                        string BackupFileName = Utilities.COMMONTEMP + @"\lastbinary.raw.bin";
                        if (File.Exists(BackupFileName)) File.Delete(BackupFileName);
                        Utilities.writeBINfile(BackupResult, BackupFileName);
                        BackupResult.Clear();
                    }
                    catch (System.IO.IOException)
                    {
                        MessageBox.Show("A file IO exception has occurred. You may have the file open in another program.", "Cannot Delete File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            finally
            {
                // Whichever path is taken above, both push buttons are enabled again.
                tsbPushAll.Enabled = tsbPush.Enabled = true;
            }
        }

        private void CopyMessagesToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Pending edits are committed and the tab saved before the grid rows are read.
            Validate();
            AnimationOff();
            SaveCurrentTabFile();
            string output = "";
            foreach (DataGridViewRow Row in ucTouchMatrix.dgvMessages.Rows)
            {
                // Column 0 is padded on the right to three characters, followed by ". " and column
                // 1; for example "7" and "Hello" give "7  . Hello".
                output = output + Row.Cells[0].Value.ToString().PadRight(3, ' ') + ". " + Row.Cells[1].Value.ToString() + Environment.NewLine;
            }
            Clipboard.SetText(output);
            MessageBox.Show("The messages have been copied to the clipboard successfully.", "Messages Copied", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        string getSDdrive()
        {
            // Returns the first removable drive in the order GetLogicalDrives lists them, for
            // example "E:\", or the default save folder when there is none.
            foreach (string drive in Directory.GetLogicalDrives())
            {
                DriveInfo info = new DriveInfo(drive);
                if (info.DriveType == DriveType.Removable)
                {
                    return drive;
                }
            }
            return Utilities.DEFAULTSAVEFOLDER;
        }

        private void ExportMessagesConfigToSDCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Validate();
            AnimationOff();
            SaveCurrentTabFile();
            FolderBrowserDialog fbd = new FolderBrowserDialog{ SelectedPath = getSDdrive() };
            fbd.Description = "Please select the folder to save to. The default save location is \"" + fbd.SelectedPath + "\"";

            if (fbd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Trimming backslashes lets a drive root join cleanly: "E:\" becomes "E:" and then
            // "E:\messages.bin". The user is asked before either file is overwritten.
            if (File.Exists(fbd.SelectedPath.Trim("\\".ToCharArray()) + @"\messages.bin") ||
                File.Exists(fbd.SelectedPath.Trim("\\".ToCharArray()) + @"\config.bin"))
            {
                if (MessageBox.Show("Messages.bin and/or config.bin already exists. Would you like to continue and overwrite these files?",
                        "Overwrite BIN Files?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            string filename = fbd.SelectedPath.Trim("\\".ToCharArray()) + @"\messages.bin";
            // The selected page is read as a touch file; false is passed here, where the upload
            // path passes true.
            List<byte> Data = (tcLightbar.SelectedPage.Tag as touchFileType).getBIN(ref patterns, false);
            if (!Utilities.writeBINfile(Data, filename))
            {
                MessageBox.Show("An error occurred writing the data.", "Save Unsuccessful", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (sender.Equals(tsmToolsMessagesExportMessagesAndConfig))
            {
                // The config file is written only when the messages file succeeded and the sender
                // was the "messages and config" menu item.
                filename = fbd.SelectedPath.Trim("\\".ToCharArray()) + @"\config.bin";
                Data = (tcLightbar.SelectedPage.Tag as touchFileType).getConfigBin(ref patterns, false, ShortPw);
                if (!Utilities.writeBINfile(Data, filename))
                {
                    MessageBox.Show("An error occurred writing the data.", "Save Unsuccessful", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else MessageBox.Show("Message & Config data saved successfully.", "Saved", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("Message data saved successfully.", "Saved", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void ExportBINToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string type = currentType();
            // The "all" menu item builds every page; any other sender builds only the selected
            // page.
            if (sender.Equals(SaveBINFilesAllToolStripMenuItem)) type = "ALL";
            SaveCurrentTabFile();
            // The last argument is true only when every page is built.
            BeginUploadDataWork(type == "ALL" ? tcLightbar.Pages.ToList() : new List<RadPageViewPage>(new RadPageViewPage[] { tcLightbar.SelectedPage }), false, false, type == "ALL");
        }

        #region more menus
        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (frmAbout frm = new frmAbout())
            {
                // The about box is shown modally and disposed when it closes.
                frm.ShowDialog(this);
            }
        }

        private void FileNew(object sender, EventArgs e)
        {
            SaveCurrentTabFile();
            string fileType = "";
            string name = "";
            using (frmAddNewDevice af = new frmAddNewDevice
            {
                StartPosition = FormStartPosition.Manual,
                UserAuth = UserAuth,
            })
            {
                // The dialog opens at the cursor; a cancel returns before any template is loaded.
                Utilities.CentreFormAtCursor(af);
                af.ShowDialog(this);
                if (af.DialogResult == DialogResult.Cancel) return;
                fileType = af.SelectedFileType;
                name = af.SelectedKeypadName;
            }
            // The template path ends with the keypad name when one was chosen, otherwise with the
            // file type; for example a "v2knob" with no name ends in "v2knob.c3dna".
            ImportTabsFromFile(Utilities.COMMONDATAFOLDER + DefaultSettings + (String.IsNullOrEmpty(name) ? fileType : name) + ".c3dna", name);
            // The menu item and the saved setting are both set to true after a new file is loaded.
            tsmOptionsIncludeXML.Checked = Settings.Default.IncludeXMLinData = true;
        }

        private void somethingChanged(object sender, EventArgs e)
        {
            // Changes raised while _bLoading is set are ignored, so loading a file does not mark
            // it as changed.
            if (!_bLoading)
            {
                SetCaption(true);
            }
        }

        private void RBsomethingChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // Only the radio button that becomes checked counts, so one switch between buttons
            // marks the caption once rather than twice.
            if (!_bLoading && rb.Checked)
            {
                SetCaption(true);
            }
        }

        private string currentType(RadPageViewPage tab = null)
        {
            // Without a tab argument the selected page is used; a missing page or tag gives ""
            // instead of throwing.
            if (tab == null) tab = tcLightbar.SelectedPage;
            if (tab == null) return "";
            else if (tab.Tag == null) return "";
            else return ((BaseFileType)tab.Tag).FileType;
        }
        #endregion

        #region Start up and shut down
        private void frmMain_ResizeBegin(object sender, EventArgs e)
        {
            // Animation stops during a resize, and column widths are checked once the resize ends.
            AnimationOff();
        }

        private void frmMain_ResizeEnd(object sender, EventArgs e)
        {
            ucPatternTable.CheckColumnWidths(false);
        }
        #endregion

        private void CheckForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The update check uses the data server and this form, and is given ProjectChanged.
            Update u = new Update() { Remote_Location = DataServer, formReference = this };
            u.CheckForUpdates(ProjectChanged);
        }

        private void FactoryModeRequiresAuthorisationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string msg = "The text below has been copied to the clipboard.\n\n";
            try
            {
                // Any failure to copy, such as an empty tag, clears the note, so the dialog does
                // not claim the text was copied.
                Clipboard.SetText(Convert.ToString(tsmAdvancedAccess.Tag));
            }
            catch (Exception)
            {
                msg = "";
            }

            if (MessageBox.Show(this, "Authorisation is required to access advanced features.\n\nSelect OK to send an Authorisation Request using the default mail application. Alternatively, email the authorisation code below to dna-access@vendor.example with the subject \"C3-DNA Advanced Access Request\".You will receive a return email when authorisation is complete. This is currently a manual process – please allow up to 24 hours.\n\n" + msg + tsmAdvancedAccess.Tag, "Authorisation Required", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                string mailto = string.Format("mailto:{0}?subject={1}&body={2}",
                                   "dna-access@vendor.example",
                                   "C3-DNA Advanced Access Request",
                                   tsmAdvancedAccess.Tag);
                // Opens the default mail application with the tag text as the message body.
                System.Diagnostics.Process.Start(mailto);
            }
        }

    }
}
