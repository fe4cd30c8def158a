/*
 * Holds one pattern record that is serialized to XML as a "PatData" element with the file type and
 * extension "c3dnp". Several values are kept internally in typed or split form but reach the
 * serializer as strings. FunctionTitle joins the ignored FunctionString and FunctionID into one
 * value. Day and Night are bytes written as text, and Sync is a signed code written as a word or
 * number. Steps are written as a list of Step elements with short attribute names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace RenveLix
{
    [Serializable]
    [XmlTypeAttribute("PatData")]
    public class PatternDataCondensed : Serialise.BaseFileType
    {
        public string PatRef;

        /// <summary>
        /// A null title still yields a name, just ".c3dnp", because interpolating null gives an
        /// empty string.
        /// </summary>
        [XmlIgnore]
        public string uri => $"{PatternTitle}.c3dnp";

        public PatternDataCondensed()
        {
            // The XML serializer also calls this parameterless constructor, so deserialized
            // instances get the same file type.
            FileType = "c3dnp";
        }

        /// <summary>
        /// Not serialized on its own; it reaches the file only through FunctionTitle.
        /// </summary>
        [XmlIgnore]
        public ushort FunctionID { get; set; }

        public string FunctionTitle
        {
            // The ID is padded to three digits, so "Walk" with ID 7 gives "Walk.007". An empty or
            // null name gives "", which drops the ID.
            get
            {
                if (FunctionString != null && FunctionString != "")
                    return $"{FunctionString}.{FunctionID:000}";
                else
                    return "";
            }
            set
            {
                string[] s;
                if (value != null)
                {
                    // A value counts as name plus ID only when it has at least two non-empty
                    // dot-separated parts and the last is three characters that parse as a ushort.
                    // For example, "Walk.012" gives ID 12 and name "Walk".
                    s = value.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    if (s.Length > 1)
                    {
                        if (s[s.Length - 1].Length == 3)
                        {
                            ushort id;
                            if(ushort.TryParse(s[s.Length-1],out id))
                            {
                                FunctionID = id;
                                // The ".NNN" text is removed from the original value rather than
                                // rebuilt from the parts, so empty segments such as the ones in
                                // "a..b.012" survive as "a..b".
                                FunctionString = value.Replace($".{s[s.Length - 1]}", "");
                                return;
                            }                            
                        }
                    }
                }
                // Any other value, such as "Walk.12" or "Walk", is kept whole as the name with ID
                // 0. A null value leaves the name null.
                FunctionID = 0;
                FunctionString = value;                
            }
        }

        [XmlIgnore]
        public string FunctionString { get; set; }

        public string Comment { get; set; } = "";

        /// <summary>
        /// A name ending in a space or semicolon counts as ad hoc; a null name never does.
        /// </summary>
        [XmlIgnore]
        public bool IsAdhoc => ((FunctionString != null) && (FunctionString.EndsWith(" ") || FunctionString.EndsWith(";")));
        [XmlIgnore]
        public bool IsChained => (FunctionString == "_chained_");
        public string PatternTitle { get; set; }
        public bool Readonly { get; set; } = false;

        /// <summary>
        /// When the attribute is absent from the XML, the setter is not called and the default of
        /// 100 stays (25 for Night).
        /// </summary>
        private byte _day = 100;
        [XmlAttribute]
        public string Day
        {
            get => _day.ToString();
            set { if (parseDayNightVal(value) != _day) { _day = parseDayNightVal(value); } }
        }

        private byte _night = 25;
        [XmlAttribute]
        public string Night
        {
            get => _night.ToString();
            set { if (parseDayNightVal(value) != _night) { _night = parseDayNightVal(value); } }
        }

        private byte parseDayNightVal(string Value)
        {
            // Text up to and including the first colon is dropped, so "D:80" is read as "80".
            if (Value.Contains(':'))
            {                
                Value = Value.Substring(Value.IndexOf(':')+1);
            }
            double b = NumericHelper.Val(Value);
            // Clamping to 0–255 keeps the byte cast from wrapping. The cast truncates fractions,
            // so 99.9 becomes 99.
            b = Math.Max(b, 0);
            b = Math.Min(b, 255);
            return (byte)b;
        }

        private sbyte _sync = 0; //-1=auto, 0=off, 1=ch A, 2=ch B, etc,8=ch H
        [XmlAttribute]
        public string Sync
        {
            get
            {
                // Channel codes 1–8 are written as digits, not in the "ch X" form that the setter
                // also accepts.
                switch (_sync)
                {
                    case -1:
                        return "auto";
                    case 0:
                        return "off";
                    default:
                        return _sync.ToString();
                }
            }
            set
            {
                // A null value leaves the current mode unchanged.
                if (value == null) return;
                // The words are matched case-insensitively and turned into numeric text, so one
                // conversion at the end handles every branch.
                switch (value.ToLower())
                {
                    case "auto":
                        value = "-1";
                        break;
                    case "off":
                        value = "0";
                        break;
                    default:
                        // For "ch X", only the final character is passed on to NumericHelper.Val.
                        if (value.StartsWith("ch ", StringComparison.OrdinalIgnoreCase))
                        {
                            value = value.Last().ToString() ?? ""; //convert "ch A" to just "A"
                        }
                        // Anything Val reads outside -1..8, such as 12, falls back to 0, which
                        // means off.
                        if (NumericHelper.Val(value) < -1 || NumericHelper.Val(value) > 8)
                        {
                            value = "0";
                        }
                        break;
                }
                // Convert.ToSByte rounds to the nearest whole number rather than truncating, so a
                // value read as 2.6 becomes 3.
                _sync = Convert.ToSByte(NumericHelper.Val(value));
            }
        }


        /// <summary>
        /// Written as a Steps element holding one Step element per entry. The list is not created
        /// here, so it can stay null when no Steps element is read.
        /// </summary>
        [XmlArray("Steps")]
        [XmlArrayItem(ElementName = "Step")]
        public List<PatternStep> PatternSteps { get; set; }

        [XmlElement("Mask")]
        public string MaskChannels { get; set; }

        [XmlElement("Filter")]
        public string FilterChannels { get; set; }
        
        [XmlElement("Phase1")]
        public string Phase1Channels { get; set; }
        
        [XmlElement("Phase2")]
        public string Phase2Channels { get; set; }
        
    }

    /// <summary>
    /// Each step is written as a single element whose attributes use the short names t, ch, p and
    /// c.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("Step")]
    public class PatternStep
    {
        [XmlAttributeAttribute("t")]
        public ushort Time { get; set; }

        [XmlAttributeAttribute("ch")]
        public string Channel { get; set; }

        [XmlAttributeAttribute("p")]
        public string Phase { get; set; }

        [XmlAttributeAttribute("c")]
        public string Colour { get; set; }
    }
}
