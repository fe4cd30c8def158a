/*
 * Parses one line of a line-oriented logic script into a keyword (Logic), a left operand, an
 * operator and a right operand, keeping any // comment, and recognises #function, #define,
 * #varbase and #parameter directives and labels ending in ':'. The main constructor shares two
 * pieces of state with its caller: a line counter passed by ref, which numbers condition and
 * action lines, and a list that collects parsed #parameter lines. The Replace* methods and DoMaths
 * then rewrite each operand. A LogicElement never overwrites its value but appends each new form,
 * so LastElement is the current value and ToString shows the whole chain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace RenveLix
{
	public class LogicLine
	{
		/// <summary>
		/// Matches a run of lowercase letters, digits, dots, underscores or spaces that is directly
		/// followed by + - * / or ')', so only operands inside an expression are converted before
		/// evaluation.
		/// </summary>
		private readonly Regex mathsRegex = new Regex(@"[.a-z_\d ]+(?=[+\-*\/)])");
		/// <summary>
		/// Recognises parameter tokens such as "I:3", "O:1" or "C:A" anywhere inside an operand.
		/// </summary>
		internal static readonly Regex paramRegex = new Regex(@"\b[IOC]:[0-9A-Z]+\b");

		public bool isAdHoc = false;

		public bool numericalOnly = false;

		public int FunctionId = -1;

		public LogicElement leftVal;
		public LogicElement rightVal;

		public LogicLine()
		{
		}

        public override string ToString()
		{
			// Rebuilds the line's text from its parsed parts according to its kind; a label shows
			// the line number it was given in brackets, and an unconditional line prints as
			// "TRUE".
			if (IsFunction()) return Logic.ToLower() + " \"" + FunctionName + "\"" + (isAdHoc ? ";" : "") + "  " + Comment;
			else if (IsLabel()) return string.Format("{0}[{1}] {2}", Logic, lineNumber, Comment);
			else if (IsDefine()) return Logic + " " + DefineName + " " + Operator + " " + Comment;
			else if (IsLabel() || IsVarbase() || IsParam()) return Line;
			else return Operator == "always" ? Logic + " TRUE " + Comment : string.Format("{0} {1} {2} {3} {4}", Logic, leftVal, Operator, rightVal, Comment);
		}

		/// <summary>
		/// Both ref arguments are shared with the caller: the counter advances once for each
		/// numbered line, and each #parameter line is added to the list.
		/// </summary>
		public LogicLine(String Line, ref int validLogicLineNumber,ref List<FunctionParameter> functionParameters, bool numericalOnly)
        {
            Comment = "";
            this.Line = Line;
            if (String.IsNullOrEmpty(Line)) return;

            if (this.Line.Contains("//"))
            {
                // The comment keeps its "//" and gets a leading space so ToString can append it
                // directly; AmendComment later inserts text after that "//".
                Comment = " " + this.Line.Substring(this.Line.IndexOf("//"));
                this.Line = this.Line.Substring(0, this.Line.IndexOf("//"));
            }
            this.Line = this.Line.Trim();
            if (String.IsNullOrEmpty(this.Line)) return;

            string[] words = this.Line.Split((Char[])null, StringSplitOptions.RemoveEmptyEntries);
            this.numericalOnly = numericalOnly;
            Logic = words[0];
            // A leading "always" or "true" turns the line into "if" with operator "always". Logic
            // then no longer matches any directive, so the default branch below still numbers the
            // line.
            if (String.Equals(Logic, "always", StringComparison.OrdinalIgnoreCase) || String.Equals(Logic, "true", StringComparison.OrdinalIgnoreCase))
                SetAlways();

            switch (Logic)
            {
                case "#function":
                    string[] func = this.Line.Split('"');
                    if (func.Length > 1) DefineName = func[1];
                    // isAdHoc is set only when the closing quote is followed by exactly ";". For
                    // example, #function "Main"; splits into "#function ", "Main" and ";".
                    isAdHoc = func.Length > 2 && func[2] == ";";
                    break;
                case "#define":
                    if (words.Length > 1) DefineName = words[1];
                    if (words.Length > 2) Operator = words[2];
                    break;
                case "#varbase":
                    if (words.Length > 1) DefineName = words[1];
                    break;
				case "#parameter":
					Param = new FunctionParameter(this.Line);
					functionParameters.Add(Param);
					break;
                default:
					// A label takes the current counter value without advancing it, so it refers
					// to the next numbered line.
					if (IsLabel()) { lineNumber = validLogicLineNumber; return; }

					// In numerical mode the whole line, apart from a lone brace, becomes Logic and
					// no operands are parsed, so such lines are never numbered.
					if ((numericalOnly) && words[0] != "}" && words[0] != "{")
					{
						Logic = this.Line.Trim(' ', '\t');
					}

					if (!numericalOnly)
					{
						if (words.Length > 1)
						{
							string word1 = words[1];
							if (String.Equals(word1, "true", StringComparison.OrdinalIgnoreCase) || String.Equals(word1, "always", StringComparison.OrdinalIgnoreCase))
								SetAlways();
							else
							{
								// Expands the two-word shorthand: "if X" becomes "if X != 0" and
								// "if !X" becomes "if X == 0". The array is grown to four words so
								// the steps below read the operator and the right operand "0".
								if (words.Length == 2)
								{
									Array.Resize(ref words, words.Length + 2);
									if (word1.StartsWith("!"))
									{
										word1 = word1.Substring(1);
										words[2] = "==";
									}
									else
									{
										words[2] = "!=";									}
									words[3] = "0";
								}
								leftVal = new LogicElement(word1);
							}
						}
						if (words.Length > 2)
						{
							Operator = words[2];

							// A bare "=" is read as a comparison "==" after condition keywords and
							// as an assignment ":=" after action keywords; with any other keyword
							// it stays "=".
							if (Operator == "=")
							{
								if (new string[] { "if", "or", "and", "&&", "||" }.Contains(Logic, StringComparer.OrdinalIgnoreCase))
									Operator = "==";
								else if (new string[] { "then", "else", "also" }.Contains(Logic, StringComparer.OrdinalIgnoreCase))
									Operator = ":=";
							}
						}
						if (words.Length > 3)
						{
							rightVal = new LogicElement(words[3]);
						}
						else
						{
							// Condition and action keywords with no right operand get a blank
							// placeholder, so the line is still numbered.
							if (rightVal == null && new string[] { "if", "or", "and", "&&", "||", "then", "else", "also" }.Contains(Logic, StringComparer.OrdinalIgnoreCase))
								rightVal = new LogicElement(" ");
						}
						// Only lines with a right operand are numbered. For example, "always"
						// alone gets its operands from SetAlways and is numbered, while "{" is
						// not.
						if (rightVal != null) lineNumber = validLogicLineNumber++;
					}
					break;
            }
        }

        /// <summary>
        /// A lighter parse that keeps no comment, assigns no line number, does no shorthand
        /// expansion or "=" normalisation, and only checks the second word for "true" or "always".
        /// </summary>
        public LogicLine(String Line)
        {
            if (String.IsNullOrEmpty(Line)) return;
            this.Line = Line;

            if (this.Line.Contains("//"))
            {
                this.Line = this.Line.Substring(0, this.Line.IndexOf("//"));
            }
            string[] words = this.Line.Trim().Split((Char[])null,StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
                Logic = words[0]; // if, then, else, and, or, also

            if (words.Length>1)
            {
                leftVal = new LogicElement(words[1]);
                if (String.Equals(words[1], "true", StringComparison.OrdinalIgnoreCase) || String.Equals(words[1], "always",StringComparison.OrdinalIgnoreCase))
					SetAlways();

            }
			if (words.Length > 2)
                Operator = words[2];
            if (words.Length>3)
                rightVal = new LogicElement(words[3]);
        }

		/// <summary>
		/// Both operands are "v:0". ReplaceVariable later reduces them to "0" because the part
		/// after the colon is numeric.
		/// </summary>
		private void SetAlways()
        {
            Logic = "if";
            leftVal = new LogicElement("v:0");
            Operator = "always";
            rightVal = new LogicElement("v:0");
        }
        
        public string Line { get; set; }

        public string Comment { get; set; }

        public string Logic { get; set; }

        public string Operator { get; set; }

        public string DefineName { get; set; }

        public bool IsDefine()
        {
            return Logic != null && String.Equals(Logic, "#define", StringComparison.OrdinalIgnoreCase);
        }

		public bool IsLabel()
		{
			return Logic != null && Logic.EndsWith(":");
		}

		public bool IsParam()
		{
			return Param != null;
		}

		public int lineNumber;
		public FunctionParameter Param;

		internal void ReplaceParams(string BitReference, List<FunctionParameter> functionParams, int patternFunctionIndex, bool IsOutput)
		{
			ReplaceParam(ref leftVal, BitReference, functionParams, patternFunctionIndex, IsOutput);
			ReplaceParam(ref rightVal, BitReference, functionParams, patternFunctionIndex, IsOutput);
		}

		/// <summary>
		/// When a pattern function index is given, "O:1" on an output or "I:1" on an input is
		/// replaced by the bit reference. Otherwise the first FunctionParameter whose IsMatch
		/// accepts the token supplies its Value. With two or at least four comma-separated parts
		/// only the first is used, so "5,10" gives "5", while "1,2,3" or "7" is used whole.
		/// </summary>
		internal void ReplaceParam(ref LogicElement Val, string BitReference, List<FunctionParameter> functionParams, int patternFunctionIndex, bool IsOutput)
		{
			if (Val == null) return;
			if (paramRegex.IsMatch(Val.LastElement))
			{
				if (patternFunctionIndex >= 0 && (Val.LastElement == "O:1" & IsOutput || Val.LastElement == "I:1" && !IsOutput))
				{
					Val.AddElement(BitReference);
				}
				else
				{
					foreach (FunctionParameter FP in functionParams)
					{
						if (FP.IsMatch(Val.LastElement))
						{
							string[] s = FP.Value.Split(',');
							if ((s.Length >= 4) || (s.Length == 2)) Val.AddElement(s[0]);
							else Val.AddElement(FP.Value);

							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// A negative index is written as "?", so for example "x:p" becomes "x:?" instead of
		/// "x:-1".
		/// </summary>
		internal void ReplacePindexes(int p)
		{
			string replacement = p.ToString();
			if (p < 0) replacement = "?";
			ReplacePindex(ref leftVal, replacement);
			ReplacePindex(ref rightVal, replacement);
		}

		private void ReplacePindex(ref LogicElement Val, string p)
		{
			if (Val == null) return;
			string Replacement = Val.LastElement;
			// Only a trailing ":p" marks a placeholder; for example, "d:p" with p = 3 becomes
			// "d:3".
			if (Replacement.EndsWith(":p"))
				Val.AddElement(Replacement.Replace(":p", ":" + p));
		}

		internal void ReplaceDefines(List<AutocompleteAddress> DefinitionList)
		{
			if ((leftVal == null) && (rightVal == null)) return;

			// The list is applied twice, so a definition whose value contains another definition's
			// title is expanded one more level. Each pass starts again from the operand's current
			// LastElement.
			for (int loadLoop = 0; loadLoop < 2; loadLoop++)
			{
				string Replacement = "";
				string Replacement2 = "";

				for (int i = 0; i < DefinitionList.Count; i++)
				{
					ReplaceDefine(ref leftVal, DefinitionList[i], ref Replacement);
					ReplaceDefine(ref rightVal, DefinitionList[i], ref Replacement2);
				}

				// The accumulated result is appended only when it differs from the current value,
				// and AddElement itself skips repeats.
				if (leftVal != null && Replacement != leftVal.LastElement) leftVal.AddElement(Replacement);
				if (rightVal != null && Replacement2 != rightVal.LastElement) rightVal.AddElement(Replacement2);
			}
		}

		private void ReplaceDefine(ref LogicElement Val, AutocompleteAddress Definition, ref string NewElement)
		{
			if (Val == null) return;
			// The working string starts from the operand's current value and carries the result of
			// earlier definitions in the same pass.
			if (string.IsNullOrEmpty(NewElement)) NewElement = Val.LastElement;
			if (string.Equals(Definition.Title, NewElement, StringComparison.OrdinalIgnoreCase))
			{
				NewElement = Definition.getValidString();
				return;
			}

			// When the whole operand is not a title, the title is replaced only where it follows a
			// space, + - < > : or '(' and is followed by a space, ')', + - < > or the end, so
			// longer names that contain it are left alone.
			Regex r = new Regex(@"(?<=[ +\-<>:(])" + Definition.Title + @"(?=[ )\s+\-<>]|$)");
			if (r.IsMatch(NewElement))
				NewElement = r.Replace(NewElement, Definition.getValidString());
		}

		internal void ReplaceXYs(ushort deviceHCID, bool isMaster)
		{
			ReplaceXY(ref leftVal, deviceHCID, isMaster);
			ReplaceXY(ref rightVal, deviceHCID, isMaster);
		}

		private void ReplaceXY(ref LogicElement Val, ushort deviceHCID, bool isMaster)
		{
			if (Val == null) return;
			string Replacement = Val.LastElement;
			// hc16 is the device id without its low hex digit, as two hex digits; for example,
			// 0x123 gives "12".
			string hc16 = (deviceHCID >> 4).ToString("x2");

			// With id 0x123, "12x:3:5" becomes "123:3:5". Any other two-digit "NNx:" prefix gets x
			// replaced by 0, so "45x:1:2" becomes "450:1:2".
			if (Regex.IsMatch(Replacement, hc16 + @"x:\S:\S+", RegexOptions.IgnoreCase))
				Replacement = new Regex(hc16 + @"x:", RegexOptions.IgnoreCase).Replace(Replacement, deviceHCID.ToString("x3") + ":");
			else if (Regex.IsMatch(Replacement, @"[\d]{2}x:\S:\S+"))
				Replacement = new Regex(@"x:", RegexOptions.IgnoreCase).Replace(Replacement, "0:");
			else if (Regex.IsMatch(Replacement, hc16 + @"y:\S:\S+", RegexOptions.IgnoreCase))
			{
				// For a "12y:" prefix a master uses its own id, 0x123, and any other device uses
				// the id with the low digit decreased by one, 0x122.
				int testVal = isMaster ? deviceHCID : ((deviceHCID & 0xff0) | ((deviceHCID & 0xf) - 1));
				Replacement = new Regex(hc16 + @"y:", RegexOptions.IgnoreCase).Replace(Replacement, testVal.ToString("x3") + ":");
			}
			if (Val.LastElement != Replacement) Val.AddElement(Replacement);
		}

		internal void ReplaceVariables(ref List<string> varList, int varStartIndex, ref List<string> functionVarList)
		{
			ReplaceVariable(ref leftVal, ref varList, varStartIndex, ref functionVarList);
			ReplaceVariable(ref rightVal, ref varList, varStartIndex, ref functionVarList);
		}

		private void ReplaceVariable(ref LogicElement Val, ref List<string> varList, int varStartIndex, ref List<string> functionVarList)
		{
			if (Val == null) return;
			string Replacement = Val.LastElement;
			// Dotted names such as "v:.count" are left unchanged on lines that have no function or
			// define name.
			if (FunctionName == null && Replacement.StartsWith("v:.", StringComparison.OrdinalIgnoreCase)) return;
			if (Replacement.StartsWith("v:", StringComparison.OrdinalIgnoreCase))
			{
				string[] s = Replacement.Split(':');
				int freeSpaceIndex = -1;
				if (s.Length == 2)
				{
					if (NumericHelper.IsNumeric(s[1]))
					{
						Val.AddElement(s[1]);
						return;
					}
					// Searches for an existing slot with the same first character and the same
					// rest, ignoring case, and remembers the first empty slot. Example: with
					// ["v:a", "", "v:b"] and a start index of 10, "v:c" is not found, is stored in
					// slot 1 and becomes "11".
					for (int index = 0; index < varList.Count; index++)
					{
						string inner = Replacement.Substring(1);
						if (string.IsNullOrEmpty(varList[index]) && freeSpaceIndex == -1) freeSpaceIndex = index;
						else if (!string.IsNullOrEmpty(varList[index]) && varList[index][0] == Replacement[0] && string.Equals(varList[index].Substring(1), inner, StringComparison.OrdinalIgnoreCase))
						{
							Val.AddElement((varStartIndex + index).ToString());
							return;
						}
					}
					if (freeSpaceIndex == -1) varList.Add(Replacement);
					else varList[freeSpaceIndex] = Replacement;

					// Only lowercase "v:" names are recorded, once each, in the function's own
					// variable list.
					if (s[0] == "v" && !functionVarList.Contains(Replacement))
						functionVarList.Add(Replacement);
					Val.AddElement((varStartIndex + (freeSpaceIndex == -1 ? varList.Count - 1 : freeSpaceIndex)).ToString());
				}
			}
		}

		internal void DoMaths()
		{
			// Only the right operand is evaluated, and only when its whole current value is
			// wrapped in parentheses.
			DoMath(ref rightVal);
		}

		private void DoMath(ref LogicElement Val)
		{
			if (Val == null) return;
			string Replacement = Val.LastElement;
			if (Replacement.StartsWith("(") && Replacement.EndsWith(")"))
			{
				string ReplacementVal = CalculateMaths(Replacement);
				if (ReplacementVal != null) Val.AddElement(ReplacementVal);
			}
		}

		private string CalculateMaths(string s)
		{
			// Tokens that Utilities.convertData accepts are replaced by its result written in
			// decimal, and other tokens are left as they are.
			string s2 = mathsRegex.Replace(s, match =>
			{
				string val = match.Value;
				return !Utilities.convertData(val, out uint c) ? val : c.ToString();
			});

			try
			{
				if (s2.Contains("<<") || s2.Contains(">>")) // Handle shifting.
				{
					// Shifts are handled directly: "(1 << 4)" loses its parentheses and is split
					// into "1" and "4", giving 16.
					s2 = s2.Trim('(', ')');
					string[] t = s2.Split(new char[] { '<', '>', ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (t.Length == 2)
					{
						uint u;
						if (s2.Contains("<<"))
							u = NumericConverter(t[0]) << int.Parse(t[1]);
						else
							u = NumericConverter(t[0]) >> int.Parse(t[1]);
						return u.ToString();
					}
				}
				else if (s2.Contains("^"))
				{
					s2 = s2.Trim('(', ')');
					uint[] t = Array.ConvertAll(s2.Split(new char[] { '^', ' ' }, StringSplitOptions.RemoveEmptyEntries), NumericConverter);
					if (t.Length == 2)
					{
						// Example: "(2 ^ 10)" gives 1024. A result above the largest uint value
						// yields null, so the operand is left as it was.
						double v = Math.Round(Math.Pow(t[0], t[1]));
						if ((v > 4294967295) || (v < 0)) return null;
						else return v.ToString();
					}
				}
				else
				{
					// Every other expression is passed to DataTable.Compute. A parse or conversion
					// failure is written to the console and the method returns null.
					object result = new DataTable().Compute(s2, "");
					return result.ToString();
				}
			}
			catch (SyntaxErrorException)
			{
				Console.WriteLine("Maths compute failure: SyntaxErrorException");
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
			return null;
		}

		private uint NumericConverter(string s)
		{
			// A "0x" prefix is read as hex, so "0x10" gives 16; anything else is parsed as decimal
			// and throws on bad input, which CalculateMaths catches.
			if ((s?.Length > 0) && s.StartsWith("0x"))
				return Convert.ToUInt32(s, 16);
			else
				return uint.Parse(s);
		}

		public void AmendComment(string SquareBracketedInsertion)
		{
			string bracketedString = "//[" + SquareBracketedInsertion + "]";
			// Example: a comment " // note" with "X" becomes " //[X] note". Every "//" in the
			// comment receives the insertion.
			if (String.IsNullOrEmpty(Comment.Trim()))
				Comment = bracketedString;
			else
				Comment = Comment.Replace("//", bracketedString);
		}

		public bool IsFunction()
		{
			return (Logic != null) && (String.Equals(Logic, "#function", StringComparison.OrdinalIgnoreCase));
		}

		public bool IsVarbase()
		{
			return (Logic != null) && (FunctionName != null) && (String.Equals(Logic, "#varbase", StringComparison.OrdinalIgnoreCase));
		}

		public bool IsNumericalProcessing()
		{
			// A line is numerical either because it was parsed in numerical mode or because its
			// keyword is #config, #setting or #tone, compared case-insensitively.
			return numericalOnly || (Logic != null) && (new string[] { "#config", "#setting", "#tone" }.Contains(Logic, StringComparer.OrdinalIgnoreCase));
		}

		public string FunctionName
		{
			// Removes the surrounding quotes from the stored name; a null name stays null.
			get { return DefineName == null ? DefineName : DefineName.Trim('"'); }
			set { DefineName = value; }
		}

		/// <summary>
		/// Holds an operand's history from its first text to its latest rewrite. The constructor
		/// splits a printed chain such as "a[b][c]" back into its parts, so ToString output can be
		/// parsed again.
		/// </summary>
		public class LogicElement
		{
			public LogicElement(string Element)
			{
				if (Element.Contains("[")) elementData = Element.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries).ToList();
				else AddElement(Element);
			}

			public override string ToString()
			{
				if (elementData.Count == 0) return "";
				String Element = elementData[0];
				for (int index = 1; index < elementData.Count; index++)
				{
					Element += "[" + elementData[index] + "]";
				}
				return Element + (IsResolved() ? "" : "[?]");
			}

			readonly List<string> elementData = new List<string>();

			public void AddElement(string Element)
			{
				if (LastElement != Element) elementData.Add(Element);
			}

			public string LastElement
			{
				get
				{
					if (elementData.Count == 0) return "";
					return elementData[elementData.Count - 1];
				}
			}

			public bool IsResolved()
			{
				string Element = LastElement;
				// An operand counts as resolved when NumericHelper.IsNumeric accepts it or it has
				// the shape "hhh:d:n" (three hex digits, one digit, then digits or '-'), such as
				// "123:3:5".
				return NumericHelper.IsNumeric(Element) || Regex.IsMatch(Element, "^[a-f0-9]{3}:\\d:[\\d-]+$", RegexOptions.IgnoreCase);
			}
		}
	}
}
