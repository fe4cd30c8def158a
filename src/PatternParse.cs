/*
 * Loads a definitions text from an encrypted zip archive and turns it into the lookup data the
 * rest of the program reads: patterns, named numeric markers, address entries, rename rules, tone
 * and setting blocks, and default functions. All of this happens once, in the constructor. It
 * walks the text line by line, drops comments, groups rows under each #PATTERN header and turns #
 * directives into entries, then picks block sections (#tone, #setting, #function) out of the whole
 * text with regular expressions. If the text cannot be read, or parsing throws, an error box is
 * shown and the process exits. The nested ToneDefinition class turns brace-enclosed number lists,
 * including simple expressions, into uint and byte sequences, and the custom-settings methods
 * reuse it for text supplied by callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Zip;
using Telerik.Windows.Diagrams.Core;

namespace RenveLix
{
    public class patternParse
    {
        /// <summary>
        /// Only the archive entry with exactly this name is read; other entries are ignored.
        /// </summary>
        private const string patternDefsFilename = "hcdefs.c";

        public readonly bool succeeded = false;
        /// <summary>
        /// Every case returns 50, so the result is 50 for any HCID; the switch groups values by
        /// HCID &gt;&gt; 4, e.g. 0x235 falls under case 0x23.
        /// </summary>
        public int getVarbase(uint HCID)
        {
            switch (HCID >> 4) {
                case 0x23: return 50;
                case 0x50: return 50;
                default: return 50;
            }
        }
        /// <summary>
        /// Subset of patternData whose Uid is non-empty, filled at the end of the constructor.
        /// </summary>
        internal List<PatternData> referencePatterns;
        /// <summary>
        /// Maps a #rename source word to its replacement; a later #rename of the same word
        /// overwrites the earlier one.
        /// </summary>
        internal Dictionary<string, string> renameList = new Dictionary<string, string>();

        /// <summary>
        /// Entries from #logic lines whose parsed Title is non-empty, in file order.
        /// </summary>
        public List<AutocompleteAddress> Addresses { get; set; } = new List<AutocompleteAddress>();
        public BindingList<PatternFunction> DefaultFunctions { get; } = new BindingList<PatternFunction>();
        /// <summary>
        /// Titles of parsed patterns that have a non-empty PatternTitle, in file order.
        /// </summary>
        public List<string> defaultPatternTitles { get; }

        /// <summary>
        /// Markers from #define and #varbase lines in file order, after an END_ALL sentinel with
        /// value uint.MaxValue; the query methods below search this list by dataName.
        /// </summary>
        public List<functionMarker> functions { get; }
        public List<PatternData> patternData { get; }
        /// <summary>
        /// Holds only #tone blocks that have a quoted title and at least one value.
        /// </summary>
        internal List<ToneDefinition> toneDefinitions = new List<ToneDefinition>();

        public List<functionMarker> getTouchMatrixFunctionDefinitions(string sType)
        {
            // Prefix match, e.g. sType "TM" keeps "TM_FN_LOCK" but not "XTM_FN_LOCK"; order
            // follows the functions list.
            return (from functionMarker f in functions
                    where f.dataName.StartsWith(sType + "_FN_")
                    select f).ToList();
        }

        public string[] getBitDefs(string sType)
        {
            // Slot i holds the friendly name for bit i; 65 slots allow indices 0 to 64, and bits
            // with no marker stay null.
            string[] bitdefs = new string[65];

            foreach (functionMarker f in functions)
            {
                if (f.dataName.StartsWith(sType + "_STATUS_BIT_"))
                {
                    // Counting parts assumes sType has no underscore: with sType "CPE",
                    // "CPE_STATUS_BIT_7" gives four parts and sets slot 7, while
                    // "CPE_STATUS_BIT_8_11" gives five parts and sets slots 8 through 11
                    // inclusive.
                    string[] bitdef = f.dataName.Split('_');
                    if (bitdef.Length == 4)
                        bitdefs[Convert.ToInt32(NumericHelper.Val(bitdef[3]))] = f.friendlyName;
                    else if (bitdef.Length == 5)
                        for (int i = int.Parse(bitdef[3]); i <= int.Parse(bitdef[4]); i++)
                            bitdefs[i] = f.friendlyName;
                }
            }

            return bitdefs;
        }
        public patternParse()
        {
            var patternsZipFilePath = Utilities.COMMONDATAFOLDER + Utilities.patternDefsZFilename;

            var patternDefsString = "";

            //Open existing zip file
            try
            {
                // Opened read-only; any failure while opening or reading lands in the empty catch
                // below, leaving patternDefsString empty so the following check exits.
                using (var stream = System.IO.File.Open(patternsZipFilePath, FileMode.Open, FileAccess.Read))
                {
                    DefaultEncryptionSettings encryptionSettings = new DefaultEncryptionSettings();
                    encryptionSettings.Password = Utilities.encryptionSettings.Password;
                    using (var archive = new ZipArchive(stream, ZipArchiveMode.Read, false, null, null, encryptionSettings))
                    {
                        foreach (var entry in archive.Entries)
                        {
                            // Each entry with this name overwrites the text, so with duplicate
                            // names the last one read wins.
                            if (entry.Name == patternDefsFilename)
                            {
                                using (var extractedFileStream = entry.Open())
                                {
                                    using (StreamReader reader = new StreamReader(extractedFileStream))
                                    {
                                        patternDefsString = reader.ReadToEnd();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

            // Empty text means the archive was unreadable or lacked the entry; the archive file is
            // deleted before the process exits with code 1.
            if (patternDefsString?.Length == 0)
            {
                try
                {
                    if (File.Exists(patternsZipFilePath))
                        File.Delete(patternsZipFilePath);
                } catch (Exception) { }
                MessageBox.Show(
                    "An error occurred opening the default patterns. Please ensure you are connected to the Internet before running the program for the first time.",
                    "Default Pattern Corruption", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }

            string definitionsText = "";
            bool doubleSlashStarBlockStarted = false;
            // Rows seen before the first #PATTERN go into this starting pattern, which is saved
            // only if its Heads count is above zero.
            PatternData newPattern = new PatternData();
            byte funcNum = 0;

            try
            {
                // Matches a line that starts with '{' and has a comma followed later by '}', e.g.
                // "{A, 3}".
                Regex dataObjRegex = new Regex("^{.+?,.+?}", RegexOptions.Multiline);
                patternData = new List<PatternData>();
                //first element in any pattern data file is end identifier
                functions = new List<functionMarker>{
                        new functionMarker("END_ALL", uint.MaxValue, "")
                    };

                // Lines are split on Environment.NewLine, and empty lines are dropped.
                foreach (string rawLine in patternDefsString.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var tempLine = rawLine.Replace('\t'.ToString(), " ");
                    // Tabs become spaces and runs of spaces collapse to one, so "#PATTERN\t  X"
                    // becomes "#PATTERN X" before the prefix checks.
                    var definitionLine = Regex.Replace(tempLine, "[ ]{2,}", " ").Trim(' ');
                    // Lines starting with // and lines inside an open block comment are skipped
                    // and add nothing to definitionsText.
                    if (doubleSlashStarBlockStarted || definitionLine.Trim(' ').StartsWith("//"))
                    {
                        //inside /* block
                        //for check to see if this is the last segment of comments to be ignored
                        if (definitionLine.Contains("*/")) doubleSlashStarBlockStarted = false;
                        continue;
                    }
                    else
                    {
                        //starting a block out;  // or /*
                        if (definitionLine.Contains("/*"))
                        {
                            doubleSlashStarBlockStarted = !definitionLine.Substring(definitionLine.IndexOf("/*") + 2).Contains("*/");
                            definitionLine = Microsoft.VisualBasic.Strings.Split(definitionLine, "/*")[0].Trim(' ');
                        }

                    }
                    //add the text line append text segments
                    definitionsText += definitionLine + Environment.NewLine;

                    //skip function and parameter blocks until that function is built out
                    if (definitionLine.Length > 0 && !definitionLine.StartsWith("#function") && !definitionLine.StartsWith("#parameter") &&
                        (definitionLine.StartsWith("{") || definitionLine.StartsWith("#")))
                    {
                        // A #PATTERN header closes the current pattern, which is saved only if it
                        // has heads, and starts a new one built from the header text.
                        if (definitionLine.Contains("#PATTERN"))
                        {
                            if (newPattern.Heads?.Count > 0)
                            {
                                patternData.Add(newPattern);
                            }
                            funcNum = 0;
                            newPattern = new PatternData(definitionLine);
                        }
                        else if (dataObjRegex.IsMatch(definitionLine))
                        { // Must start with {, have a comma and be divisible until }
                            // END_ALL ends the whole line loop, so no later line, directive or row
                            // is read.
                            if (definitionLine.Contains("END_ALL")) break;
                            newPattern.addPatternRow(definitionLine);
                        }
                    }


                    // Directives are checked on the raw line, so they must start in the first
                    // column; comment lines never get here because of the continue above.
                    if (rawLine?.Length > 0 && rawLine[0] == '#')
                    {
                        // An empty separator array splits on whitespace.
                        var pattVals = rawLine.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

                        // "#varbase NAME 40" stores 40 under "varbase_NAME"; a non-numeric value
                        // throws and reaches the outer catch, which exits.
                        if (rawLine.StartsWith("#varbase") && pattVals.Length > 2)
                        {
                            //add the varbase and the varbase height as a function definition
                            functions.Add(new functionMarker("varbase_" + pattVals[1], Convert.ToUInt32(pattVals[2]), ""));
                        }
                        else if (rawLine.StartsWith("#logic"))
                        {
                            using (AutocompleteAddress aa = new AutocompleteAddress(rawLine, false))
                            {
                                if (aa.Title != "")
                                {
                                    Addresses.Add(aa);
                                }
                            }
                        }
                        else if (rawLine.StartsWith("#define"))
                        {
                            // Removes spaces after '(' so "( 0x1F)" becomes the single token
                            // "(0x1F)" at index 2 after the whitespace split.
                            var defLine = Regex.Replace(rawLine, @"\([ ]+", "(") ;
                            var dataDef = defLine.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
                            string comment = "";

                            // The first quoted text on the line becomes the friendly name, e.g.
                            // #define A (0x10) "Alpha" gives dataName A and friendly name Alpha.
                            Regex reg = new Regex("\"(.*?)\"");
                            if (reg.IsMatch(rawLine))
                                comment = reg.Match(rawLine).Value.Trim('"');

                            if (dataDef.Length >= 3)
                            {
                                // The value token picks the base: "(0x" is read as hex, "(" as
                                // decimal, and a token starting with a quote gives value 0; any
                                // other form adds no marker.
                                if (dataDef[2].StartsWith("(0x"))
                                {
                                    functions.Add(new functionMarker(dataDef[1], Convert.ToUInt32(Utilities.ssplit("(0x", ")", dataDef[2]), 16), comment));
                                }
                                else if (dataDef[2].StartsWith("("))
                                {
                                    functions.Add(new functionMarker(dataDef[1], Convert.ToUInt32(Utilities.ssplit("(", ")", dataDef[2]), 10), comment));
                                }
                                else if (dataDef[2].StartsWith("\""))
                                {
                                    functions.Add(new functionMarker(dataDef[1], 0, comment));
                                }
                            }
                        }
                        else if (rawLine.StartsWith("#rename") && pattVals.Length > 2)
                        {
                            renameList[pattVals[1]] = pattVals[2];
                        }
                    }
                }
                //Now parse the tones in the hcfunctions list
                definitionsText = (new Regex(@"\s*\/\/.+$", RegexOptions.Multiline)).Replace(definitionsText, "");
                // Each match runs from a line starting #tone to the first following '}', searched
                // in the comment-stripped text.
                foreach (var toneString in Regex.Matches(definitionsText, "^#tone[\\s\\S]*?}", RegexOptions.Multiline))
                {
                    ToneDefinition td = new ToneDefinition(toneString.ToString());
                    if (td.isValid())
                        toneDefinitions.Add(new ToneDefinition(toneString.ToString()));
                }

                // Only the first #setting block is used; its numbers replace Utilities.setting.
                var setting = Regex.Match(definitionsText, @"^#setting[\s\S]*?}", RegexOptions.Multiline);
                if (setting.Success)
                    Utilities.setting = (new ToneDefinition(setting.Value)).UInts.ToArray();

                // Unlike tones, function blocks are matched in the raw file text, so comment lines
                // inside a block stay in its body.
                foreach (var t in Regex.Matches(patternDefsString, @"^#function[\s\S]*?}", RegexOptions.Multiline))
                {
                    PatternFunction pf = new PatternFunction();
                    string functionText = t.ToString();
                    var fd = new Regex("#function \"(.*)\"").Match(functionText);
                    if (fd.Groups.Count == 2)
                    {
                        pf.Title = fd.Groups[1].Value;
                        pf.isDefault = true;
                        // The body is the text between the block's first '{' and the next '}',
                        // with leading and trailing CR and LF characters trimmed.
                        pf.FunctionDef = functionText.Split(new[] { '{', '}' })[1].Trim(Environment.NewLine.ToCharArray());

                        // The lookbehind turns only lone LF into CRLF, so existing CRLF pairs are
                        // not doubled.
                        pf.FunctionDef = Regex.Replace(pf.FunctionDef, @"(?<!\r)\n", "\r\n");
                        DefaultFunctions.Add(pf);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred loading the default patterns. \r\n\r\n" + ex.Message,
                    "Error Loading Patterns", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }

            // Saves the pattern that was still open when the loop ended.
            if (newPattern.Heads.Count > 0)
            {
                patternData.Add(newPattern);
            }

            defaultPatternTitles = patternData
                .Where(p => !string.IsNullOrEmpty(p.PatternTitle))
                .Select(p =>
                {
                    // Runs as a side effect while ToList enumerates, and only for titled patterns:
                    // those whose phase is 0 get Heads1 copied into Heads2.
                    if (p.getPhase() == 0) p.CopyHeads1toHeads2();
                    return p.PatternTitle;
                })
                .ToList();

            referencePatterns = patternData.FindAll(refPattern => !string.IsNullOrEmpty(refPattern.Uid));
        }

        public List<functionMarker> getCPEsources()
        {
            var sourcelist = new List<functionMarker>();
            foreach (functionMarker df in functions)
            {
                // Keeps markers whose name contains CPE_SOURCE anywhere and that have a friendly
                // name, in list order.
                if (df.dataName.Contains("CPE_SOURCE") && !string.IsNullOrEmpty(df.friendlyName))
                {
                    sourcelist.Add(df);
                }
            }
            return sourcelist;
        }

        internal List<RadListDataItem> RetrieveToneDefinitionList()
        {
            var list = new List<RadListDataItem>();
            // Each item shows the tone's Title and carries the ToneDefinition as its value.
            foreach (var td in toneDefinitions)
                list.Add(new RadListDataItem(td.Title, td));
            return list;
        }

        /// <summary>
        /// A named number from the definitions: dataName is the symbol, numericalValue its value
        /// and friendlyName the quoted label; XML serialization writes the first two as attributes
        /// and the label as element text.
        /// </summary>
        [Serializable]
        public class functionMarker
        {
            public functionMarker()
            {
                dataName = "";
                numericalValue = 0;
                friendlyName = "";
            }
            public functionMarker(string data)
            {
                dataName = data;
                numericalValue = 0;
                friendlyName = "";
            }
            public functionMarker(string data, uint value, string friendlyName)
            {
                if (String.IsNullOrEmpty(data))
                {
                    // Breaks into the debugger when the name is empty; the marker is still built.
                    Debugger.Break();
                }
                dataName = data;
                numericalValue = value;
                this.friendlyName = friendlyName;
            }

            [System.Xml.Serialization.XmlAttribute]
            public uint numericalValue { get; set; }
            [System.Xml.Serialization.XmlText]
            public string friendlyName { get; set; }
            [System.Xml.Serialization.XmlAttribute]
            public string dataName { get; set; }

            public override string ToString() => friendlyName;
            /// <summary>
            /// Two nulls are equal and one null is not; otherwise all three fields must match
            /// through Equals.
            /// </summary>
            public static bool operator ==(functionMarker a, functionMarker b)
            {
                if (a is null) return b is null;
                return a.Equals(b);
            }

            public static bool operator !=(functionMarker a, functionMarker b)
            {
                return !(a == b);
            }

            public override bool Equals(object obj)
            {
                var other = obj as functionMarker;

                if (other is null) return false;

                return numericalValue == other.numericalValue
                    && dataName == other.dataName
                    && friendlyName == other.friendlyName;
            }
            /// <summary>
            /// Hashes the same three fields that Equals compares, so equal markers share a hash
            /// code.
            /// </summary>
            public override int GetHashCode()
            {
                var tuple = new Tuple<string, uint, string>(dataName, numericalValue, friendlyName);
                return tuple.GetHashCode();
            }
        }

        /// <summary>
        /// Parses a block such as #tone "Name" { 0x10, 3 } into Title from the quoted name, UInts
        /// with each value and Bytes with four bytes per value in BitConverter's machine byte
        /// order.
        /// </summary>
        internal class ToneDefinition
        {
            readonly Regex doubleSlashCommentsRegex = new Regex(@"\/\/.*$", RegexOptions.Multiline);
            readonly Regex toneRegex = new Regex("#tone \"(.*)\"", RegexOptions.Multiline);

            internal string Title;
            internal string Definition;
            internal List<byte> Bytes;
            internal List<uint> UInts;

            internal ToneDefinition() { }
            internal ToneDefinition(string Definition)
            {
                this.Definition = Definition;
                Match d = toneRegex.Match(Definition);

                if (d.Groups.Count == 2)
                    Title = d.Groups[1].Value;
                Bytes = new List<byte>();
                UInts = new List<uint>();
                var commentRemoved = doubleSlashCommentsRegex.Replace(Definition, "");  //trim lines that are commented out
                // Everything after the first '{' is split on commas, line breaks and '}', so "{
                // 0x10, 3 }" yields UInts 16 and 3 and eight bytes; without a '{', IndexOf returns
                // -1 and the whole text is split.
                foreach (string hex in commentRemoved.Substring(commentRemoved.IndexOf("{") + 1).Split(new[] { ',', '\r', '\n', '}' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (hex.Trim().Length > 0)
                    {
                        var segment = getNumber(hex);
                        UInts.Add(segment);
                        Bytes.AddRange(BitConverter.GetBytes(segment));
                    }
                }
            }

            /// <summary>
            /// A valid tone needs both a title and at least one value.
            /// </summary>
            internal bool isValid() => !string.IsNullOrEmpty(Title) && DefinitionValid();

            internal bool DefinitionValid() => Bytes?.Count > 0;

            /// <summary>
            /// Evaluates one value expression to a uint and returns 0 for anything it cannot
            /// handle, including negative results and any exception.
            /// </summary>
            internal static uint getNumber(string Value)
            {
                Value = Value.Trim();
                // Pipe-separated parts are evaluated one by one and OR-ed, e.g. "0x01 | 0x04"
                // gives 1 | 4 = 5.
                string[] data = Value.Split(new[] { '|' });
                try
                {
                    if (data.Length == 1)
                    {
                        // Underscores act as digit separators, so "1_000" reads as 1000.
                        Value = Value.Replace("_", "");
                        if (Value.Contains("0x"))
                            Value = Regex.Replace(Value, @"(?i)\b0x([a-f0-9]+)\b", m => Hex2Dec(m.Groups[1].Value));
                        if (Value.Contains("<<") || Value.Contains(">>"))
                        {
                            // Only a single shift is handled: "(1 << 4)" splits into 1 and 4 and
                            // gives 16, while more tokens or a result above uint.MaxValue give 0.
                            string[] datat = Value.Split(new[] { '(', ')', '<', '>', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (datat.Length == 2)
                            {
                                ulong shifted = Value.Contains("<<") ? Convert.ToUInt64(datat[0]) << Convert.ToInt32(datat[1]) : Convert.ToUInt64(datat[0]) >> Convert.ToInt32(datat[1]);
                                return (shifted > UInt32.MaxValue) ? 0 : Convert.ToUInt32(shifted);
                            }
                            return 0;
                        }
                        else if (Value.Contains("+") || Value.Contains("*") || Value.Contains("-") || Value.Contains("/")) Value = new System.Data.DataTable().Compute(Value, null).ToString();
                        // Arithmetic has already been evaluated by DataTable.Compute, so "2*8"
                        // gives 16, and "3-5" gives -2, which fails uint parsing and returns 0; a
                        // fractional result such as "2.7" is floored to 2 using the current
                        // culture.
                        if (Value.Contains("."))
                        {
                            if (decimal.TryParse(Value, NumberStyles.Number, NumberFormatInfo.CurrentInfo, out decimal defaultParameterValue))
                                return (uint)Math.Floor(defaultParameterValue);
                        }
                        uint.TryParse(Value, out var n);
                        return n;
                    }
                    else
                    {
                        uint n = uint.MinValue;
                        foreach (string v in data)
                            n |= getNumber(v.Trim());

                        return n;
                    }
                }
                catch (Exception) { return 0; }
            }

            /// <summary>
            /// Returns the decimal text of a hex digit string, or empty text when it does not fit
            /// in a uint.
            /// </summary>
            static string Hex2Dec(string m)
            {
                const NumberStyles style = NumberStyles.HexNumber;
                if (uint.TryParse(m, style, null, out uint n))
                {
                    return n.ToString();
                }
                return "";
            }
        }

        /// <summary>
        /// Determines whether a tone title belongs to the default tone definitions
        /// </summary>
        internal bool IsDefaultTone(string ToneTitle) => toneDefinitions.Any(tone => tone.Title == ToneTitle);

        /// <summary>
        /// Get bytes for custom settings
        /// </summary>
        internal byte[] getCustomSettings(string searchIdentifier, string allSettings)
        {
            // The local list shadows the functions field; each valid matched block adds four bytes
            // per value, in match order.
            var functions = new List<byte>();
            foreach (var typeRef in GetCustomSettingsObjects(searchIdentifier, allSettings))
            {
                if (typeRef.DefinitionValid()) functions.AddRange(typeRef.Bytes);
            }
            return functions.ToArray();
        }

        /// <summary>
        /// Uses the same block matching as getCustomSettings but returns the values themselves
        /// instead of their bytes.
        /// </summary>
        internal uint[] getCustomUintSettings(string searchIdentifier, string allSettings)
        {
            var functions = new List<uint>();
            foreach(var typeRef in GetCustomSettingsObjects(searchIdentifier, allSettings))
            { 
                if(typeRef.DefinitionValid()) functions.AddRange(typeRef.UInts);
            }
            return functions.ToArray();
        }

        private List<ToneDefinition> GetCustomSettingsObjects(string searchIdentifier, string allSettings)
        {
            var validSetting = new List<ToneDefinition>();
            // Null text gives an empty list, so both callers return empty arrays.
            if (allSettings != null)
            {

                // searchIdentifier is inserted as a regex pattern, so characters such as '(' or
                // '.' keep their regex meaning; a block runs from a line starting with it to the
                // next line starting with '}'.
                var matches = (new Regex(@"^" + searchIdentifier + "[\\s\\S]*?^}", RegexOptions.Multiline)).Matches(allSettings);
                if (matches.Count > 0)
                {
                    foreach (Match match in matches)
                    {
                        ToneDefinition td = new ToneDefinition(match.ToString());
                        if (td.DefinitionValid()) validSetting.Add(td);
                    }
                }
            }

            return validSetting;
        }

        #region Renames
        public string ReplaceRenames(string haystack)
        {
            var updatedHaystack = haystack;
            // Every whole-word occurrence of a key is replaced. The search continues after the
            // inserted replacement. Keys follow dictionary order, so a later key can rename
            // text that an earlier replacement put in.
            renameList.Keys.ForEach(key => {
                var index = IndexOfElement(updatedHaystack, key);
                while (index >= 0)
                {
                    updatedHaystack = updatedHaystack.Substring(0, index) + renameList[key] + updatedHaystack.Substring(index + key.Length);
                    // Resuming after the replacement keeps a value that contains its own key from
                    // looping forever, e.g. renaming A to A_X would otherwise match A again at the
                    // same spot.
                    index = IndexOfElement(updatedHaystack, key, index + renameList[key].Length);
                }
            });

            return updatedHaystack;
        }
        /// <summary>
        /// True when any rename key occurs as a whole word, by the same boundary test that
        /// ReplaceRenames uses.
        /// </summary>
        public bool ContainsRenameElement(string haystack) => renameList.Keys.Any(Keys => IndexOfElement(haystack, Keys) >= 0);

        private static int IndexOfElement(string haystack, string searchTerm, int start = 0)
        {

            // Each hit is checked for boundaries; a rejected hit restarts the search one character
            // later.
            for (int index = start; index < haystack.Length && (index = haystack.IndexOf(searchTerm, index, StringComparison.Ordinal)) >= 0; index++)
            {
                // A boundary is the string edge or a character that is neither a letter, a digit
                // nor '.', so key FOO matches in "FOO_BAR" and "(FOO)" but not in "x.FOO" or
                // "FOO2".
                if ((index == 0 || ((!char.IsLetterOrDigit(haystack, index - 1)) && haystack[index - 1] != '.')) &&
                      (index + searchTerm.Length == haystack.Length || ((!char.IsLetterOrDigit(haystack, index + searchTerm.Length)) && !(haystack[index + searchTerm.Length] == '.'))))
                {

                    return index; // A proper word boundary on each side.

                }
            }
            return -1;
        }
        #endregion
    }
}
