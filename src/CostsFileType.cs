/*
 * Loads part costs either from a plain CSV or from an encrypted zip whose first entry holds the
 * same CSV text, and can write that text back out as an encrypted zip. Refresh picks the reader by
 * file extension, Load unpacks the zip, and both end in Parse. Parse alone fills costs,
 * validUntil, Error and the kept csvText. Every load starts from a cleared state, so a failed read
 * leaves costs empty or partly filled, with Error set and IsValid false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.WinControls.Zip;

namespace RenveLix
{
    /// <summary>
    /// Part costs for the bill of materials. bom.csv has one "part,cost[,valid until yyyy-MM-dd]"
    /// row per part (a first row whose cost is not a number is a header); bom.index is the same
    /// text in a zip encrypted with Utilities.encryptionSettings, as designs.index is.
    /// </summary>
    public class CostsFileType
    {
        /// <summary>
        /// Keyed by the part cell exactly as written, so keys are case-sensitive; a part listed
        /// twice keeps the cost from its last row.
        /// </summary>
        public Dictionary<string, decimal> costs = new Dictionary<string, decimal>();
        public string Error;
        private readonly List<DateTime> validUntil = new List<DateTime>();
        private string sourcePath;
        /// <summary>
        /// The text last given to Parse, header row included; WriteEncryptedFile writes exactly
        /// this, so after a failed read it writes an empty entry.
        /// </summary>
        private string csvText = "";

        public CostsFileType() { }

        /// <summary>A .csv is read as text, anything else as an encrypted index.</summary>
        public CostsFileType(string path)
        {
            Refresh(path, false);
        }

        /// <summary>
        /// Treats the bytes as the encrypted zip, never as CSV text.
        /// </summary>
        public CostsFileType(byte[] data)
        {
            Load(data);
        }

        public bool IsValid() => Error == null && costs.Count > 0;
        /// <summary>
        /// With no dated rows the list is empty and All returns true, so undated costs never
        /// expire; a row dated today still counts as valid.
        /// </summary>
        public bool IsValidDates() => validUntil.All(d => d >= DateTime.Today);

        /// <summary>Reloads from path, or from the file it was made from when path is empty.</summary>
        public void Refresh(string path, bool dbRemote)
        {
            // An empty path keeps the earlier sourcePath, so Refresh with an empty path reloads
            // the same file.
            if (!string.IsNullOrEmpty(path)) sourcePath = path;
            if (string.IsNullOrEmpty(sourcePath) || !File.Exists(sourcePath))
            {
                Parse("");
                Error = "The costs file was not found.";
            }
            else if (Path.GetExtension(sourcePath).Equals(".csv", StringComparison.OrdinalIgnoreCase))
                Parse(File.ReadAllText(sourcePath));
            else
                Load(File.ReadAllBytes(sourcePath));
        }

        public void WriteEncryptedFile(string path)
        {
            using (var file = File.Create(path))
            using (var archive = new ZipArchive(file, ZipArchiveMode.Create, false, null, null, Utilities.encryptionSettings))
            using (ZipArchiveEntry entry = archive.CreateEntry(Utilities.CostsFileName))
            using (Stream s = entry.Open())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(csvText);
                s.Write(bytes, 0, bytes.Length);
            }
        }

        private void Load(byte[] data)
        {
            try
            {
                // Only the first entry is read, whatever its name; an empty archive makes First
                // throw, which the catch below reports.
                using (var ms = new MemoryStream(data))
                using (var archive = new ZipArchive(ms, ZipArchiveMode.Read, false, null, null, Utilities.encryptionSettings))
                using (var reader = new StreamReader(archive.Entries.First().Open()))
                    Parse(reader.ReadToEnd());
            }
            catch (Exception ex)
            {
                Parse("");
                Error = "The costs index could not be read: " + ex.Message;
            }
        }

        private void Parse(string text)
        {
            csvText = text;
            costs.Clear();
            validUntil.Clear();
            Error = null;
            // Blank lines are dropped before counting, so the line numbers in Error count only
            // non-empty lines.
            string[] lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                // Cells are trimmed of spaces and then of quotes, so a cell written as "2.50" with
                // spaces around it reads as 2.50; a comma inside a quoted cell still splits that
                // cell.
                string[] cells = lines[i].Split(',').Select(c => c.Trim().Trim('"')).ToArray();
                decimal cost = 0;
                if (cells.Length < 2 || !decimal.TryParse(cells[1], NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.InvariantCulture, out cost))
                {
                    // Only the first line may lack a numeric cost and be skipped as a header; rows
                    // read before a later failure stay in costs.
                    if (i == 0) continue;
                    Error = $"line {i + 1} has no cost";
                    return;
                }
                costs[cells[0]] = cost;
                if (cells.Length >= 3 && cells[2].Length > 0)
                {
                    // Exact format under the invariant culture, so a month or day written without
                    // its leading zero is rejected.
                    if (!DateTime.TryParseExact(cells[2], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime until))
                    {
                        Error = $"line {i + 1} has an invalid date";
                        return;
                    }
                    validUntil.Add(until);
                }
            }
        }
    }
}
