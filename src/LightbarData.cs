/*
 * Holds one lightbar pattern for display and XML: a title, day and night levels, and a list of
 * pattern rows whose times and channels are rolled up into summary strings. Reading Children
 * inserts a MASK row at the top of a non-empty list once. As a result, SummaryTime,
 * SummaryChannels, Equals and Clone all add that row when they read the rows. deBinary turns one
 * channel word of a row into its head list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using static RenveLix.PatternData;
using static RenveLix.Utilities;

namespace RenveLix
{
    [Serializable]
    public class LightbarData
    {
        private patternParse.functionMarker m_patterntype;
        private byte m_syncchannel;
        private string m_ptitle;

        private List<LightbarPattern> m_lightbardata;

        /// <summary>
        /// Day and night levels, -1 when unset.
        /// </summary>
        private int m_day;
        private int m_night;

        [XmlIgnore()]
        public int m_time;
        private string m_channels;

        private LightbarData _parent;

        public ushort Addr; // HAZX8-1718

        /// <summary>
        /// One channel word of a pattern row ("0x…", "0b…" or decimal) as its head list: bit n of
        /// the word in channel column `order` is head order * 100 + n + 1 (32 heads per driver,
        /// heads up to 932). An empty word or 0 gives "".
        /// </summary>
        public static string deBinary(string strChannels, int order)
        {
            string s = strChannels.Trim().ToLower();
            if (s.Length == 0) return "";
            // E.g. "0b101" with order 2 sets bits 0 and 2, giving "201,203". Text that is not a
            // number in the chosen base makes Convert throw.
            uint bits = s.StartsWith("0x") ? Convert.ToUInt32(s.Substring(2), 16) : s.StartsWith("0b") ? Convert.ToUInt32(s.Substring(2), 2) : Convert.ToUInt32(s, 10);
            return string.Join(",", Enumerable.Range(0, 32).Where(n => (bits >> n & 1) != 0).Select(n => order * 100 + n + 1));
        }

        public LightbarData Clone()
        {
            // MemberwiseClone copies every field by reference, including the parent link. Only the
            // rows are replaced by their clones.
            LightbarData clone = (LightbarData)MemberwiseClone();
            clone.Children = Children?.Select(x => x.Clone()).ToList();
            return clone;
        }

        public override bool Equals(object obj)
        {
            // Addr, the value and mask words and Animated are not compared.
            if (obj is LightbarData other)
            {
                // Children are compared row by row: channels, phase and time.
                return this.PatternTitle == other.PatternTitle &&
                    this.Day == other.Day &&
                    this.Night == other.Night &&
                    this.SummaryChannels == other.SummaryChannels &&
                    this.SummaryTime == other.SummaryTime &&
                    (this.Children == null ? other.Children == null : other.Children != null &&
                        this.Children.Select(p => (p.SummaryChannels, p.ChannelPhase, p.SummaryTime)).SequenceEqual(other.Children.Select(p => (p.SummaryChannels, p.ChannelPhase, p.SummaryTime))));
            }
            return false;
        }

        private bool _animated = false;

        [XmlIgnore()]
        public bool Animated
        {
            get
            {
                return _animated;
            }
            set
            {
                _animated = value;
            }
        }

        public override string ToString()
        {
            return PatternTitle;
        }

        [XmlAttribute()]
        public string PatternTitle
        {
            get
            {
                return this.m_ptitle;
            }
            set
            {
                this.m_ptitle = value;
            }
        }

        [XmlAttribute()]
        public string Day
        {
            get
            {
                // Unset (-1) reads back as an empty string; any other level reads as the number
                // with a percent sign, e.g. 80 gives "80%".
                return this.m_day < 0 ? "" : this.m_day.ToString() + "%";
            }
            set
            {
                this.m_day = Convert.ToInt32(NumericHelper.Val(value));
                // An empty or null value overrides whatever Val returned and stores -1.
                if (string.IsNullOrEmpty(value))
                    this.m_day = -1;
            }
        }

        [XmlAttribute()]
        public string Night
        {
            get
            {
                return this.m_night < 0 ? "" : this.m_night.ToString() + "%";
            }
            set
            {
                this.m_night = Convert.ToInt32(NumericHelper.Val(value));
                if (string.IsNullOrEmpty(value))
                    this.m_night = -1;
            }
        }

        /// <summary>
        /// Reading changes the list: the first read of a non-empty list inserts a row with
        /// SummaryTime "MASK" at index 0, and later reads find it there and add nothing. Null or
        /// empty lists are returned unchanged, so code that indexes rows must allow for this extra
        /// first row.
        /// </summary>
        public List<LightbarPattern> Children
        {
            get
            {
                // If there are children (patterns), has MASK line already been added?
                if (m_lightbardata != null && m_lightbardata.Count > 0 && m_lightbardata[0].SummaryTime != "MASK")
                {
                    // Add extra row for MASK (using empty string or constant "MASK" as identifier)
                    m_lightbardata.Insert(0, new LightbarPattern("", 0));
                    m_lightbardata[0].SummaryTime = "MASK";
                }
                return this.m_lightbardata;
            }
            set
            {
                m_lightbardata = value;
            }
        }


        [XmlIgnore()]
        public string SummaryTime
        {
            get
            {
                // Sums row times, skipping the MASK row, empty and "-" times, and times whose
                // value exceeds 40960. E.g. rows MASK, 100, -, 250 give "350", and a total of 0
                // gives "-".
                int totalTime = 0;
                foreach (LightbarPattern lightbarPattern in Children ?? new List<LightbarPattern>())
                {
                    
                    if (lightbarPattern.SummaryTime != "MASK" && !string.IsNullOrEmpty(lightbarPattern.SummaryTime))
                    {
                        //if there is PD available and it's not just a label
                        if (NumericHelper.Val(lightbarPattern.SummaryTime) <= 40960 && lightbarPattern.SummaryTime != "-" && !string.IsNullOrEmpty(lightbarPattern.SummaryTime))
                        {
                            totalTime += Convert.ToInt32(lightbarPattern.SummaryTime);
                        }
                    }
                }
                return totalTime == 0 ? "-" : totalTime.ToString();
            }
        }

        [XmlIgnore()]
        public string SummaryChannels
        {
            get
            {
                // Joins the non-empty row channel lists with commas, trims the trailing comma, and
                // wraps the doSequences result in braces. With no rows, the stored channel string
                // is returned as is.
                string str = "";
                if (Children != null && Children.Count > 0)
                {
                    foreach (LightbarPattern lightbarPattern in Children)
                    {
                        if (!string.IsNullOrEmpty(lightbarPattern.SummaryChannels))
                        {
                            str = str + lightbarPattern.SummaryChannels + ",";
                        }
                    }
                    string summaryString = "{" + Utilities.doSequences(str.TrimEnd(new Char[] { ',' })) + "}";
                    return summaryString;
                }
                else
                    return m_channels;
            }
        }

        public uint ValueHi { get; set; }
        public uint ValueLo { get; set; }
        public uint MaskHi { get; set; }
        public uint MaskLo { get; set; }
        public uint ValueStatus { get; set; }
        public uint MaskStatus { get; set; }
        public uint ValueHiStatus { get; set; }
        public uint MaskHiStatus { get; set; }

        [XmlIgnore()] public ushort AddrDisp // HAZX8-1718
        {
            // Shows Addr less 16384, floored at 0: Addr 16390 shows as 6, and anything below 16384
            // shows as 0. Setting adds 16384 back and caps the result at 32767, e.g. 20000 stores
            // 32767.
            get { return (ushort) Math.Max(0, this.Addr - 16384); }
            set
            {
                this.Addr = (ushort)(value + 16384);
                if (this.Addr > 32767)
                    this.Addr = 32767;
            }
        }
    }
}
