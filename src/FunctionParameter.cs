/*
 * Parses a #parameter directive into a kind (input, output or constant), a one-character index, a
 * quoted user prompt and a comma-separated value list, which LogicLine uses to look up tokens such
 * as "I:3". The constructor removes any // comment before parsing but keeps the raw text for
 * ToString. If the text has no ':', the defaults stay, and the default Index "0" is rejected by
 * IsValid.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace RenveLix
{
	public class FunctionParameter
	{
		private readonly Regex alphaNumeric = new Regex("^[A-Z0-9\\s,]*$");
		internal string Index = "0";
		internal string UserPrompt = "";
		internal string Value = "";
		private readonly ParamType ParameterType;
		private readonly string _Line = "";
		internal int RoundValue = 0;

		enum ParamType { Input, Output, Constant };

		public override string ToString()
		{
			return _Line;
		}

		public FunctionParameter()
		{

		}

		public FunctionParameter(string initString)
		{
			alphaNumeric = new Regex("^[A-Z0-9\\s,]*$");
			Index = "0";
			UserPrompt = "";
			Value = "";
			_Line = "";
			RoundValue = 0;

			_Line = initString;
			var regex = new Regex(@"\/\/.*");
			initString = regex.Replace(initString, "");
			var strings = initString.Split(new char[] { ':' }, 2);
			if (strings.Length != 2) return;

			switch (strings[0].Last())
			{
				case 'I':
					ParameterType = ParamType.Input;
					break;
				case 'O':
					ParameterType = ParamType.Output;
					break;
				default:
					ParameterType = ParamType.Constant;
					break;
			}
			Index = strings[1][0].ToString();

			// Example: for 3("Speed", 5, 10) the bracketed text is "Speed", 5, 10. The quoted part
			// becomes UserPrompt, and the rest is split on commas with empty entries dropped and
			// then rejoined, giving Value "5, 10".
			regex = new Regex(@"\((.*)\)");
			var match = regex.Match(strings[1]);
			if (match.Success)
			{
				if (match.Groups.Count > 1)
				{
					var mView = match.Groups[1].Value;

					if (mView.Length > 0)
					{
						regex = new Regex(@"""(.*)""");

						match = regex.Match(mView);
						if (match.Groups.Count > 1)
						{
							UserPrompt = match.Groups[1].Value;

							var values = regex.Replace(mView, "").Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
							Value = string.Join(",", values).Trim();
						}
					}
				}
			}
		}

		internal string GetValue()
		{
			return Value.Contains(",") ? Value.Split(',')[0] : Value;
		}

		internal bool IsValid()
		{
			return !(Index == "0" || !alphaNumeric.IsMatch(Index));
		}

		internal bool IsMatch(string TestVal)
		{
			// Accepts tokens of three or four characters, such as "I:3". The text after the colon
			// must equal Index, and the first letter must equal the first letter of the kind's
			// enum name.
			if (TestVal == null || TestVal.Length < 3 || TestVal.Length > 4) return false;
			if (LogicLine.paramRegex.IsMatch(TestVal))
			{
				if (TestVal.Substring(2) != Index) return false;
				if (ParameterType.ToString().Substring(0, 1) != TestVal.Substring(0, 1)) return false;
				return true;
			}
			return false;
		}

		internal bool IsInput()
		{
			return ParameterType == ParamType.Input;
		}

		internal bool IsOuput()
		{
			return ParameterType == ParamType.Output;
		}

		internal bool IsConstant()
		{
			return ParameterType == ParamType.Constant;
		}
	}
}
