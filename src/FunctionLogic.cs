using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using static RenveLix.patternParse;
using static RenveLix.Serialise;

namespace RenveLix
{
    public class FunctionLogic
    {
        private readonly bool showData;
        private readonly bool isMaster;
        private string _InputString;
        private readonly List<PatternData> patternTableRef;
        private readonly List<PinConfig> pinConfigRef;
        private readonly UInt16 deviceHCID;
        private readonly int Varbase;
        private readonly List<AutocompleteAddress> AddressList;
        private readonly Regex mathsRegex = new Regex(@"[.a-z_\d ]+(?=[+\-*\/)])");

        /// <summary>
        /// InputString and ParsedInputString stay null until InputString is assigned.
        /// </summary>
        public FunctionLogic()
        {
        }

        public FunctionLogic(string inputString, List<PatternData> patternTableReference, List<PinConfig> pinConfigTable, UInt16 deviceHCID, List<AutocompleteAddress> AddressList, bool bShowData, int varbase, bool IsMaster)
        {
            isMaster = IsMaster;
            Varbase = varbase;
            showData = bShowData;
            this.patternTableRef = patternTableReference;
            this.pinConfigRef = pinConfigTable;
            this.deviceHCID = deviceHCID;
            this.AddressList = AddressList;
            // This must stay last. The setter parses at once and reads the pin, pattern and
            // address references assigned above.
            InputString = inputString;
        }
        
        ///<summary> 
        /// The function logic as supplied by the user from the function editor
        /// </summary>
        public string InputString
        {
            get
            {
                return _InputString;
            }
            set
            {
                _InputString = value;
                // Every assignment re-parses, so ParsedInputString always reflects the current
                // input.
                ParsedInputString = GetParsedString();
            }
        }

        ///<summary> 
        /// The parsed output - this is saved alongside the InputString so a .out file can be loaded without requiring pindefs 
        /// </summary>
        public string ParsedInputString { get; set; }

        public int ValidLogic()
        {
            // "\r\n" becomes "\r" first so splitting on both characters yields one entry per line.
            // The result is 1-based; 0 means no "?]" marker was found.
            string[] lines = ParsedInputString.Replace("\r\n", "\r").Split("\r\n".ToCharArray());
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Contains("?]"))
                    return i + 1;
            }

            return 0;
        }

        /// <summary>
        /// Returns a string of Device side Function data offsets (e.g /* [0: 0x0] */)
        /// </summary>
        /// <returns></returns>
        public string GetStringFunctionData(UInt16 deviceHCID)
        {
            StringBuilder output = new StringBuilder();

            var offset = Utilities.GetGMsgBase(deviceHCID);
            
            for (int i = 0; i < Utilities.rxAddrList.Count; i++)
            {
                // Each line shows the index plus the message base, then the address in uppercase
                // hex, e.g. base 16 and address 255 give "// [16: 0xFF]".
                output.Append("// [").Append(i + offset).Append(": 0x").Append(Convert.ToString(Convert.ToInt64(Utilities.rxAddrList[i]), 16).ToUpper()).Append(']');
                output.Append("\r\n");
            }
            output.Append("\r\n");
            return output.ToString();
        }


        private string GetParsedString()
        {
            if (string.IsNullOrEmpty(InputString)) return "";
            
            // Redact contents of any logic in [] to prevent parser errors from tone names etc
            string output = new Regex(@"\[[\s\S]*?\]").Replace(InputString, "");
            // The lookbehind skips operators that follow "//" on the same line. The match includes
            // one character either side, so "a:=b" becomes "a := b".
            output = new Regex(@"(?<!//.*)[\S\s](==|!=|<<=|>>=|<=|>=|<|>|:=~|\^=|\*=|:=|\+=|-=|&=|\|=)[\S\s]",
            RegexOptions.IgnoreCase).Replace(output, match => 
            {
                // Don't mangle up <<= or >>=, otherwise make sure the operator has whitespace on both sides.
                if (match.Value.EndsWith(">>") || match.Value.EndsWith("<<")) 
                    return match.Value;

                Regex whitespace = new Regex(@"\s");
                string value = match.Value;
                if (!whitespace.IsMatch(value[0].ToString()))
                    value = value[0] + " " + value.Substring(1);
                if (!whitespace.IsMatch(value.Last().ToString()))
                    value = value.Substring(0, value.Length - 1) + " " + value.Last();
                return value;
            }); // Regex (fix operators)

            // Shave off trailing slashes & removes
            output = output.TrimEnd(' ', '/', '\r', '\n');

            // cut out the trailing definitions
            output = new Regex(@"^#function[^\r\n]+[; ].[0-9]{3}\""[\t \r\n]+{[\s\S]+?}", RegexOptions.Multiline).Replace(output, m => m.Value.Split('{')[0].TrimEnd('\r', '\n', ' '));

            // Fix Adhocs
            output = new Regex(@"^#function[^\r\n]+[; ].[0-9]{3}\""", RegexOptions.Multiline).Replace(output, match => Utilities.GetExpandedAdhocFunction(match.Value, false, pinConfigRef, true));

            // Add [?] on function titles that aren't there
            output = new Regex(@"^#function[^\r\n]+?[^ ;].[\d]{3}\""[ \t\r\n]+[^{ \/\t\r\n]", RegexOptions.Multiline).Replace(output, m => { int closeQuoteIndex = m.Value.LastIndexOf("\""); return m.Value.Substring(0, closeQuoteIndex) + "[?]" + m.Value.Substring(closeQuoteIndex); });

            // Version of allLogic lines that we can edit with #defines
            List<AutocompleteAddress> amendedAddressList = new List<AutocompleteAddress>();
            List<string> declaredFunctions = new List<string>();
            List<String> declaredLocalVars = new List<String>();
            amendedAddressList.AddRange(AddressList);

            //Local addresses only:
            int varbase = Varbase;

            List<LogicLine> AllLogicLines = new List<LogicLine>();
            int lineNumber = 0;
            string currentFunctionTitle = "";
            int thisFunctionId = -1;
            List<string> appendedFuncNames = new List<string>();
            // The HCID is formatted as three lowercase hex digits, e.g. 0x1A gives "01a:<ref>:p".
            // This matches the register form GetValueType reports as 2.
            string funcReturnRef = $"{deviceHCID:x3}:{Utilities.GetDMsgOutRef1(deviceHCID)}:p";
            List<FunctionParameter> returnParameters = new List<FunctionParameter>();
            List<string> labels = new List<string>();
            string[] lines = output.Replace("\r\n", "\r").Split("\r\n".ToCharArray());
            bool numericalProcessing = false;
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string line = lines[lineIndex];
                LogicLine logicline = new LogicLine(line, ref lineNumber, ref returnParameters, numericalProcessing);

                if (logicline.IsNumericalProcessing())
                {
                    numericalProcessing = true;
                }
                else if (logicline.IsLabel() && line[0] != '.')
                {
                    // The check ignores case. The repeat gets a "[?]" marker, which ValidLogic
                    // reports and GetFunctionData skips.
                    if (labels.Contains(logicline.Logic, StringComparer.OrdinalIgnoreCase))
                    {
                        logicline = new LogicLine(line.Replace(logicline.Logic, logicline.Logic + "[?]"), ref lineNumber, ref returnParameters, false);
                        logicline.AmendComment("Error: illegal redefinition of label");
                    }
                    else
                    {
                        string labelName = logicline.Logic.TrimEnd(':');
                        bool isReserved = false;
                        foreach (AutocompleteAddress address in amendedAddressList)
                        {
                            // amendedAddressList holds only the defines met so far. A define that
                            // appears after a label is checked against labels in AmendAddressList
                            // instead.
                            if (string.Equals(address.Title, labelName, StringComparison.OrdinalIgnoreCase))
                            {
                                logicline = new LogicLine(line.Replace(logicline.Logic, logicline.Logic + "[?]"), ref lineNumber, ref returnParameters, false);
                                logicline.AmendComment("Error: '" + labelName + "' is a reserved definition");
                                isReserved = true;
                                break;
                            }
                        }
                        // A reserved label is not recorded, so it does not also raise a
                        // redefinition error later.
                        if (!isReserved)
                            labels.Add(logicline.Logic);
                    }
                }

                if (logicline.rightVal != null && showData)
                {
                    if (String.IsNullOrEmpty(logicline.Comment.Trim()))
                        logicline.Comment = "//[#]";
                    else
                        logicline.Comment = logicline.Comment.Replace("//", "//[#]");
                }

                if (logicline?.Logic == "{")
                {
                }
                else if (logicline?.Logic == "}")
                {
                    currentFunctionTitle = "";
                    numericalProcessing = false;
                    returnParameters = new List<FunctionParameter>();
                }
                else if (logicline.IsDefine())
                {
                    AmendAddressList(ref amendedAddressList, ref logicline, output);
                }
                else if (logicline.IsVarbase() && NumericHelper.IsNumeric(logicline.FunctionName))
                {
                    // varbase is only read in the second pass, after this loop has finished. The
                    // last numeric varbase line therefore applies to every line.
                    int.TryParse(logicline.FunctionName, out varbase);
                }
                else if (logicline.IsFunction())
                {
                    int suffix = 1;
                    currentFunctionTitle = logicline.FunctionName;
                    string[] funcDotList = null;
                    // Fixup names with dots in that equal digits as last element. Implies it's been propagated for readability
                    // e.g The Key DNA Editor writes an ADHOC in as separate lines with their own names, but that's shite, so we lob them all in and change the names to [OriginalName.funcID] with a pound infront
                    if (new Regex(@"^[ \S]+?\.[0-9]{3}$", RegexOptions.Multiline).IsMatch(currentFunctionTitle))
                    {
                        funcDotList = currentFunctionTitle.Split('.');
                        currentFunctionTitle = funcDotList[funcDotList.Length - 1];
                    }
                    // Fixup issues with multiple functions having the same name by injecting a number to ensure they get a different table entry;
                    // e.g. if there's two functions both called "xyz", xyz and xyz2 will be used to differentiate. If there's already a function called xyz2, the suffix will increatse to 3.
                    while (appendedFuncNames.Contains(currentFunctionTitle, StringComparer.OrdinalIgnoreCase) && !logicline.isAdHoc)
                    {
                        suffix++;
                        currentFunctionTitle = logicline.FunctionName + "." + suffix;
                    }

                    // A dotted name keeps its full original text and only gains the suffix when it
                    // collides. An undotted name takes the deduplicated title.
                    if (funcDotList != null && suffix > 1)
                    {
                        logicline.FunctionName += "." + suffix;
                    }
                    else if (funcDotList == null)
                        logicline.FunctionName = currentFunctionTitle;


                    appendedFuncNames.Add(currentFunctionTitle);
                    currentFunctionTitle = logicline.FunctionName;

                    thisFunctionId = -1;

                    // The ID is the last three characters, e.g. "door.123" gives 123. Names of
                    // four characters or fewer, or names ending in non-digits such as "xyz.2",
                    // give -1.
                    if (currentFunctionTitle.Length > 4)
                        thisFunctionId = int.TryParse(currentFunctionTitle.Substring(currentFunctionTitle.Length - 3), out thisFunctionId) ? thisFunctionId : -1;

                    logicline.FunctionId = thisFunctionId;

                    if (logicline.isAdHoc)
                    {
                        // Blank lines directly after an ad hoc header are consumed here and never
                        // reach AllLogicLines.
                        while (lines.Length > lineIndex + 1 && String.IsNullOrEmpty(lines[lineIndex + 1]))
                        {
                            ++lineIndex;
                        }
                    }

                }
                else if (currentFunctionTitle.Length > 0)
                {
                    logicline.FunctionName = currentFunctionTitle;
                    logicline.FunctionId = thisFunctionId;

                    
                    // Skip lines with just a comment
                    if (logicline.leftVal != null || logicline.rightVal != null)
                    {
                        PinConfig matchingPinConfig;
                        // Get the Matching functions 
                        int pdataindex = patternTableRef == null || patternTableRef.Count == 0 ? -1 : patternTableRef.FindIndex(pattern => pattern.FunctionID == thisFunctionId);
                        int pcindex = pinConfigRef == null || pinConfigRef.Count == 0 ? -1 : pinConfigRef.FindIndex(pc => pc.FunctionID == thisFunctionId);
                        matchingPinConfig = pcindex >= 0 ? pinConfigRef[pcindex] : null;

                        // The pin configuration is consulted only when no pattern matches this
                        // function ID.
                        if (pdataindex < 0 && matchingPinConfig != null)
                        {
                            if(matchingPinConfig.isOutputMode()) { 
                            // Picks the first read-only pattern whose Heads1 equals the pin's
                            // output bit. The result can be -1.
                            pdataindex = patternTableRef == null ? -1 : patternTableRef.FindIndex(delegate (PatternData pt)
                            {
                                // Auto Select PDEF where multiple tone definitions for a specific PIN. This is based on the initial discovery sequence.
                                return pt.Readonly && pt.Heads1 == matchingPinConfig.OutRefBit;
                            });

                                // OUTPUT mode - need to point at that config line rather than the incoming pdef
                                logicline.ReplaceParams(matchingPinConfig.OutRef.Replace(":" + matchingPinConfig.OutRef.Split(':').Last(), $":{pdataindex}"), returnParameters, pdataindex, true);
                            }
                            else {
                                // INPUT mode
                                logicline.ReplaceParams(matchingPinConfig.InRef, returnParameters, pcindex, matchingPinConfig.isOutputMode());
                            }
                        }
                        else
                        {
                            // No pind config function exists at all so functions with a readonly lock to another function can be forced to the local one (e.g. if user just copy/pasted some OUT into their function)
                            logicline.ReplaceParams(funcReturnRef , returnParameters, pdataindex, true);
                        }

                        if (pdataindex >= 0 && logicline.IsParam() && logicline.Param.IsMatch("O:1") && logicline.Param.Value != funcReturnRef)
                            logicline = new LogicLine(line.Replace(logicline.Param.Value, funcReturnRef), ref lineNumber, ref returnParameters, numericalProcessing);
                    }
                }

                // Every line, including braces, defines and labels, is kept in order. The second
                // pass indexes this list and reads labels by position.
                AllLogicLines.Add(logicline);
            }

            // This is a second run through as the functions can run refs or ADHOCs out of sequence so the dynamic commentary doesn't all work on a once through basis
            List<string> globalVars, localVars;
            globalVars = new List<string>();
            localVars = new List<string>();
            for (int i = 0; i < AllLogicLines.Count; i++)
            {
                // Defines are resolved only after the first pass has collected all of them, so a
                // define used above its declaration still resolves.
                AllLogicLines[i].ReplaceDefines(amendedAddressList);

                if (!String.IsNullOrEmpty(AllLogicLines[i].FunctionName) && patternTableRef != null)
                    AllLogicLines[i].ReplacePindexes(patternTableRef.FindIndex(pattern => pattern.FunctionID == AllLogicLines[i].FunctionId));

                AllLogicLines[i].ReplaceXYs(deviceHCID, isMaster);
                if (AllLogicLines[i].rightVal != null)
                {
                    string newRightValue = ResolveLabelIndexes(AllLogicLines[i].rightVal.LastElement, AllLogicLines, i);
                    if (AllLogicLines[i].rightVal.LastElement != newRightValue)
                        AllLogicLines[i].rightVal.AddElement(newRightValue);
                }

                // Hygiene
                if (AllLogicLines[i].Logic == "{")
                {
                    // Start of a function, so make sure the local variables don't leak across from one function to the next
                    localVars = new List<string>();
                    localVars.AddRange(declaredLocalVars);
                    // globalVars keeps the list from before the brace. A fresh list is started for
                    // declarations inside the function and discarded at the closing brace.
                    globalVars = declaredFunctions;

                    CleanupTempVariables(ref declaredLocalVars, declaredFunctions);

                    declaredFunctions = new List<string>();
                }
                else if (AllLogicLines[i].Logic == "}")
                {
                    // End of the function so lose any refs that came along for the ride from OUTSIDE the function (we store individual lists in case the}} logic occurs >1 time in a function)
                    CleanupTempVariables(ref declaredLocalVars, declaredFunctions);

                    // Restore the declared functions we just cleared up a few lines above so that declaration survive the functions in which they are born.
                    declaredFunctions = globalVars;

                    // Merge the variables of the function back into the list saved at the start of the function
                    for (int i2 = 0; i2 < declaredLocalVars.Count; i2++)
                    {
                        // The merge is positional: empty slots in the saved list take the entry at
                        // the same index, and extra entries are appended.
                        if (i2 < localVars.Count)
                        {
                            if (String.IsNullOrEmpty(localVars[i2]))
                            {
                                localVars[i2] = declaredLocalVars[i2];
                            }
                        }
                        else
                        {
                            localVars.Add(declaredLocalVars[i2]);
                        }
                    }

                    declaredLocalVars = new List<string>();
                    declaredLocalVars.AddRange(localVars);
                }

                AllLogicLines[i].ReplaceVariables(ref declaredLocalVars, varbase, ref declaredFunctions);

                // Maths runs after label resolution so label line numbers can take part in
                // expressions.
                AllLogicLines[i].DoMaths();

            }

            string output2 = Utilities.updateRxAddrList(string.Join(Environment.NewLine, AllLogicLines), deviceHCID).TrimEnd(Environment.NewLine.ToCharArray()); //Regex replacement of variables for actual .rfx HEX addresses

            // Numeric consts (useful for setting/config payloads and consts) (currently pretty limited - replace the text with a replacement is all current; NOT a general approach unless wider capability is required)
            output2 = ResolveNumerical("#config", output2);
            output2 = ResolveNumerical("#setting", output2);

            return output2;
        }

        /// <summary>
        /// Matches a regex around the sectionTitle and does string replacement to turn defines (e.g. tones) into numerical representations for use on the device
        /// use [0xFF] format so any future non-compliant string remainders are immediately obvious by looking for [1111]
        /// </summary>
        /// <param name="logicString"></param>
        /// <returns></returns>
        private string ResolveNumerical(string sectionTitle, string logicString)
        {
            // A section runs from its title to the first line that starts with "}", matched
            // lazily.
            return new Regex(@"^" + sectionTitle + @"[\s\S]*?^}", RegexOptions.Multiline)
                .Replace(logicString, m =>
                {
                    // Blank lines inside a section are dropped from the rebuilt text.
                    string[] lines = m.Value.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        string comment = "";
                        string line = lines[i];
                        // Only the text before "//" is split on commas, so commas in a comment are
                        // left alone.
                        int commentindex = lines[i].IndexOf("//");
                        if (commentindex >= 0)
                        {
                            line = lines[i].Substring(0, commentindex);
                            comment = lines[i].Substring(commentindex);
                        }

                        string[] values = line.Split(new char[] { ',' });
                        for (int j = 0; j < values.Length; j++)
                        {
                            string trimmedName = values[j].Trim();
                            if (trimmedName.Length > 0 && !values[j].StartsWith("#") &&
                                !trimmedName.StartsWith("{") && !trimmedName.StartsWith("}"))
                            {
                                // TrimEnd with an empty array trims whitespace. Each name gets its
                                // number appended, e.g. " alarm " with number 42 becomes "
                                // alarm[0x0000002a]".
                                values[j] = values[j].TrimEnd(new char[] { }) +
                                            string.Format("[0x{0:x8}]", ToneDefinition.getNumber(trimmedName));
                            }
                        }

                        line = string.Join(",", values);

                        lines[i] = line + comment;
                    }
 

                    return string.Join(Environment.NewLine, lines);
                });
        }


        private void CleanupTempVariables(ref List<string> GlobalList, List<string> localList)
        {
            // Hygiene: blank things out if things are no longer in scope

            // Go through all of the learnt globals
            for (int i = 0; i < localList.Count; i++)
            {
                int GlobalIndex = GlobalList.IndexOf(localList[i]);
                if (GlobalIndex < 0)
                    continue;

                // Entries are blanked rather than removed so every other entry keeps its index.
                // "v:." entries become "" and can be refilled by the merge at the closing brace,
                // while " " entries cannot.
                GlobalList[GlobalIndex] = GlobalList[GlobalIndex].StartsWith("v:.") ? "" : " ";
            }
        }

        /// <summary>
        /// Resolves duplicate declaration issues
        /// </summary>
        /// <param name="AddressList"></param>
        /// <param name="DefineLogic"></param>
        /// <param name="LogicString"></param>
        private void AmendAddressList(ref List<AutocompleteAddress> AddressList, ref LogicLine DefineLogic, string LogicString)
        {
            var newDefinition = new AutocompleteAddress(DefineLogic.ToString(), true);
            string overriddenDef = AddressList.Find(a => string.Equals(a.Title, newDefinition.Title, StringComparison.OrdinalIgnoreCase))?.Description;
            if (!string.IsNullOrEmpty(overriddenDef))
            {
                // For a multi-line description, its second non-empty line is appended to the error
                // text.
                if (overriddenDef.StartsWith("#define ") && overriddenDef.Contains("\r\n"))
                    overriddenDef = " " + overriddenDef.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)[1];
                else
                    overriddenDef = "";

                DefineLogic.AmendComment("Error: duplicate definition" + overriddenDef);
                DefineLogic.DefineName += "[?]";
            }
            else if (Regex.IsMatch(LogicString, @"\b" + newDefinition.Title + @":", RegexOptions.IgnoreCase))
            {
                DefineLogic.AmendComment("Error: cannot redefine a label");
                DefineLogic.DefineName += "[?]";
            }
            else
            {
                // Only accepted defines are added, so a duplicate never replaces the first
                // meaning.
                AddressList.Add(newDefinition);
            }
        }

        string ResolveLabelIndexes(string StringWithLabel, List<LogicLine> LogicLines, int currentLineNumber)
        {
            // logic: get any variables from the StringWithLabel (for maths lines) and resolve their label locations
            // If the value is in mathsa and not a label, exit the replace as we don't want to replace things like bitmasks
            // if it isn't a label, then exit the function so that it doesn't replace config/other string bits that aren't maths strings or labels
            return StringWithLabel.StartsWith("(") && StringWithLabel.EndsWith(")")
                ? mathsRegex.Replace(StringWithLabel,
                    match => GetLabelIndex(match.Value, LogicLines, currentLineNumber))
                : GetLabelIndex(StringWithLabel, LogicLines, currentLineNumber);
        }


        string GetLabelIndex(string labelNameToFind, List<LogicLine> LogicLines, int currentLineNumber)
        {
            if (Utilities.convertData(labelNameToFind, out uint val))
            {
                // It's a value
                return val.ToString();
            }
            // Register references and hex, negative hex or binary literals are returned unchanged.
            if (labelNameToFind.Contains(":") || labelNameToFind.StartsWith("-0x") || labelNameToFind.StartsWith("0x") || labelNameToFind.StartsWith("0b"))
            {
                return labelNameToFind;
            }

            bool isLocal = labelNameToFind.StartsWith(".");

            var inFunction = false;
            // Look backwards from the label for the first possibility that's closest and most functionally relevant
            for (int i = currentLineNumber - 1; i >= 0; i--)
            {
                LogicLine logic = LogicLines[i];
                if (isLocal && inFunction && !String.IsNullOrEmpty(LogicLines[i].Line) && !LogicLines[i].IsLabel())
                {
                    // End of scope with no match, inFunction will never be true unless isLocal is true first
                    break;
                }
                // && binds tighter than ||, so a scope starts at a "{" or at any "if" line with no
                // function name.
                if (!inFunction && logic != null && logic.Logic == "{" || logic?.FunctionName == null && logic.Logic == "if")
                {
                    // Beginning of scope detected, can now begin active scope search
                    inFunction = true;
                }

                // If it's a label in the current function and the labelNAme matches, return the linenumber
                if (LogicLines[i].IsLabel() && LogicLines[i].Logic.StartsWith(labelNameToFind + ":", StringComparison.OrdinalIgnoreCase))
                {
                    // Returns the label's logic line number, not its list index.
                    return LogicLines[i].lineNumber.ToString();
                }
            }

            // If we didnt find a local jump/label before, we need to make sure one doesnt follow
            for (int i = currentLineNumber + 1; i < LogicLines.Count; i++)
            {
                LogicLine logic = LogicLines[i];
                if (isLocal && (logic != null && logic.Logic == "}" || logic?.FunctionName == null && logic.Logic == "if" || logic.IsLabel() && !logic.Logic.StartsWith(".")))
                {
                    // End of function encountered with no local label found, we can leave
                    break;
                }

                // If it's a label in the current function and the labelNAme matches, return the linenumber
                if (LogicLines[i].IsLabel() && LogicLines[i].Logic.StartsWith(labelNameToFind + ":", StringComparison.OrdinalIgnoreCase))
                {
                    return LogicLines[i].lineNumber.ToString();
                }
            }

            // An unresolved name is returned unchanged.
            return labelNameToFind;
        }

        /// <summary>
        /// Gets the binary representation for a single function
        /// </summary>
        public byte[] GetFunctionData()
        {
            UInt16 offset = Utilities.GetGMsgBase(deviceHCID);
            // Block comments are removed, line comments become a newline so line breaks survive,
            // and string literals are kept as they are.
            string logicLines = Regex.Replace(ParsedInputString, @"/\*(.*?)\*/|//(.*?)\r?\n|""((\\[^\n]|[^""\n])*)""|@(""[^""]*"")+", me => !me.Value.StartsWith("/*") && !me.Value.StartsWith("//") ? me.Value : me.Value.StartsWith("//") ? Environment.NewLine : "", RegexOptions.Singleline); // Cull comments
   
            // Connector codes go in the top byte. For "also", only the first entry is ever
            // returned.
            List<object[]> LogicConstants = new List<object[]>() { new object[] 
            {
                "if", 0
            },
            new object[] {
                "and", 68
            },
            new object[] {
                "&&", 68
            },
            new object[] {
                "or", 69
            },
            new object[] {
                "||", 69
            },
            new object[] {
                "then", 1
            },
            new object[] {
                "also", 1
            },
            new object[] {
                "else", 0
            },
            new object[] {
                "also", 0
            } };

            // Comparison codes are 0-11 and assignment codes are 65-74; these are the operator
            // byte values.
            List<object[]> BinaryLogicMembers = new List<object[]>() { new object[] {
                "never", 0
            },
            new object[] {
                "always", 1
            },
            new object[] {
                "NV", 0
            },
            new object[] {
                "AL", 1
            },
            new object[] {
                "==", 2
            },
            new object[] {
                "!=", 3
            },
            new object[] {
                "<", 4
            },
            new object[] {
                ">", 5
            },
            new object[] {
                "<=", 6
            },
            new object[] {
                ">=", 7
            },
            new object[] {
                "LT", 8
            },
            new object[] {
                "GT", 9
            },
            new object[] {
                "LE", 10
            },
            new object[] {
                "GE", 11
            },
            new object[] {
                ":=", 65
            },
            new object[] {
                "+=", 66
            },
            new object[] {
                "-=", 67
            },
            new object[] {
                "&=", 68
            },
            new object[] {
                "|=", 69
            },
            new object[] {
                "^=", 70
            },
            new object[] {
                "*=", 71
            },
            new object[] {
                "<<=", 72
            },
            new object[] {
                ">>=", 73
            },
            new object[] {
                ":=~", 74
            } };
            
            // Each emitted record is three 32-bit words, 12 bytes. Word 0 packs the connector in
            // bits 24-31, the operator in bits 16-23, the right value type in bits 8-15 and the
            // left value type in bits 0-7. Words 1 and 2 carry the left and right data.
            // BitConverter writes them in machine byte order.
            List<byte> output = new List<byte>();
            // Empty entries are dropped, but whitespace-only lines remain and are skipped by the
            // trim below.
            string[] lines = logicLines.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string functionName = "";
            bool inFunctionDef = false;
            bool inSection = false;
            for (int i = 0; i < lines.Length; ++i)
            {
                string line = lines[i].Trim();
                if (String.IsNullOrEmpty(line))
                    continue;

                if (line.StartsWith("#function"))
                {
                    // The function name is the text inside the first pair of quotes.
                    string[] funcNameParts = line.Split(new[] { '"' }, StringSplitOptions.RemoveEmptyEntries);

                    if (funcNameParts.Length < 2)
                        continue;

                    if (!String.IsNullOrEmpty(funcNameParts[1].Trim()))
                    {
                        functionName = funcNameParts[1];
                        inFunctionDef = false;
                    }
                }
                else if (line == "{")
                {
                    inFunctionDef = true;
                }
                else if (line == "}")
                {
                    inFunctionDef = false;
                    inSection = false;
                }
                else if (line.StartsWith("#config") || line.StartsWith("#setting") || line.StartsWith("#tone"))
                {
                    inSection = true;
                }
                else if (!line.StartsWith("#") && !inSection)
                {
                    uint[] LogicBytes = new uint[3];

                    LogicLine lineSegment = new LogicLine(line);

                    // don't bother if there's a problem (#) or if its not a decision block

                    if ((!line.Contains("[?]")) && ((lineSegment.rightVal != null) | inSection))
                    {
                        // support "also" by fixing up the previous line
                        string nextLine;
                        int k = i + 1;
                        if (i + 1 < lines.Length)
                        {
                            do
                            {
                                nextLine = lines[k];
                                k++;
                            } while (string.IsNullOrEmpty(nextLine.Trim()));
                        }
                        else
                            nextLine = null;

                        LogicLine nextLineSegment = new LogicLine(nextLine);

                        // An "also" line inherits this line's connector. The first whole-word
                        // "also" in the following line is rewritten in place, so when that line is
                        // reached it encodes as the real keyword, and a run of "also" lines all
                        // take the first connector.
                        if (nextLine != null && nextLineSegment.Logic == "also")
                        {
                            nextLineSegment.Logic = lineSegment.Logic;
                            lines[k - 1] = new Regex(@"\balso\b").Replace(lines[k - 1], lineSegment.Logic, 1);
                        }

                        // A condition takes the connector of the line after it, so in "if a / and
                        // b / then" the if record carries "and". A condition followed by "then" or
                        // a line with no keyword gets the "or" code (69). For example, "if v:x ==
                        // 5" followed by "then" gives word 0 = 69<<24 | 2<<16 | 0<<8 | 1 =
                        // 0x45020001.
                        if (new[] { "if", "or", "and", "&&", "||" }.Contains(lineSegment.Logic, StringComparer.OrdinalIgnoreCase))
                        {
                            if (nextLineSegment.Logic == null || nextLineSegment.Logic == "then")
                            {
                                LogicBytes[0] += GetByte("or", LogicConstants) << 24;
                            }
                            else
                            {
                                LogicBytes[0] += GetByte(nextLineSegment.Logic, LogicConstants) << 24;
                            }
                        }
                        else
                        {
                            LogicBytes[0] += GetByte(lineSegment.Logic, LogicConstants) << 24;
                        }
                        LogicBytes[0] += GetByte(lineSegment.Operator, BinaryLogicMembers) << 16;
                        LogicBytes[0] += GetValueType(lineSegment.leftVal.ToString());
                        LogicBytes[0] += GetValueType(lineSegment.rightVal.ToString()) << 8; // Shift across 8 bits
                        LogicBytes[1] = GetConfigData(lineSegment.leftVal);
                        LogicBytes[2] = GetConfigData(lineSegment.rightVal);

                        output.AddRange(BitConverter.GetBytes(LogicBytes[0]));
                        output.AddRange(BitConverter.GetBytes(LogicBytes[1]));
                        output.AddRange(BitConverter.GetBytes(LogicBytes[2]));
                    }
                }
            }

            // Add line to make sure we're at last entry level
            output.AddRange(BitConverter.GetBytes(0xffffffff));
            output.AddRange(BitConverter.GetBytes(0xffffffff));
            output.AddRange(BitConverter.GetBytes(0xffffffff));

            return output.ToArray();
        }

        uint GetConfigData(LogicLine.LogicElement Value)
        {
            if (Value == null)
                return 0;

            string valueString = Value.LastElement;

            if (valueString.Contains("[?]"))
                return 0;

            valueString = Regex.Replace(valueString, @"[\(\)]", "");

            if (valueString.StartsWith("0x"))
            {
                return uint.TryParse(valueString.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint val) ? val : 0;
            }

            var addressInfo = new AddressInfo(Value.ToString(), 0);
            if (NumericHelper.IsNumeric(valueString))
            {
                // The index must fit a byte; a failed parse, e.g. "300", leaves it 0.
                byte.TryParse(valueString, out byte index);
                addressInfo.Index = index;
            }
            // Bitfield values pack the count, the first bit and the index into one word. For
            // example, count 2, first bit 5 and index 3 give 0x00020503.
            if (addressInfo.BitField.Count > 0)
            {
                // Decode both the tone and bitfield together. Note index remains separate
                return (uint)addressInfo.BitField.Count << 16 | (uint)addressInfo.BitField[0] << 8 | (uint)addressInfo.Index;
            }

            if (NumericHelper.IsNumeric(valueString) && !valueString.StartsWith("."))
            {
                if (valueString.StartsWith("-"))
                {
                    // Negative numbers are stored in two's complement, so "-1" becomes 0xFFFFFFFF.
                    return int.TryParse(valueString, out int intVal) ? (uint)intVal : 0;
                }
                return uint.TryParse(valueString, out uint uintVal) ? uintVal : 0;
            }

            return 0;
        }

        /// <summary>
        /// The variable test runs first, so any value containing "v:" is type 1 even if it also
        /// looks like a register. A register is three hex digits, a colon, one digit, a colon and
        /// more text, e.g. "01a:3:p" gives 2. Anything else is 0.
        /// </summary>
        uint GetValueType(string Value)
        {
            if (Value == null)
                return 0;

            // START CHECKING
            if (Value.IndexOf("v:", StringComparison.OrdinalIgnoreCase) >= 0) //Is a variable
                return 1;
            if (new Regex(@"[a-f0-9]{3}:[0-9]:\S+", RegexOptions.IgnoreCase).IsMatch(Value)) //Is a register
                return 2;
            return 0; //A fixed value

        }

        /// <summary>
        /// Matching is case-insensitive and the first entry wins. An unknown word returns 0, which
        /// encodes like "if"/"else" for connectors and "never" for operators.
        /// </summary>
        uint GetByte(string search, List<object[]> haystack)
        {
            foreach (object[] cstant in haystack)
            {
                if (string.Equals(search, (string)cstant[0], StringComparison.OrdinalIgnoreCase))
                {
                    return Convert.ToUInt32(cstant[1]);
                }
            }
            return 0;
        }

    }
}
