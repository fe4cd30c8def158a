/*
 * Holds one lightbar pattern entry as a channel summary string plus an integer time. The
 * constructor decodes a channel string with LightbarData.deBinary and stores it through
 * SummaryChannels, which re-parses every assigned value with Utilities.parseChannelString.
 * addChannels appends further decoded groups, comma-separated. SummaryTime converts between the
 * stored integer and a display string, and the trailing properties return fixed values.
 */
using RenveLix;
using System; using System.Collections.Generic; using System.Linq; using System.Text;
using System.Xml.Serialization;

namespace RenveLix
{
    [Serializable()]
    public class LightbarPattern
    {
        /// <summary>
        /// Shallow copy: the fields are a string, an int and a byte, so changing the copy's fields
        /// leaves the source unchanged.
        /// </summary>
        public LightbarPattern Clone()
        {
            return (LightbarPattern)this.MemberwiseClone();
        }
        public LightbarPattern() {
            // Assigns the fields directly, so the empty string skips the SummaryChannels parsing.
            m_channels = "";
            m_time = 0;
        }
        public LightbarPattern(string strChannels, int iTime)
        {
            SummaryChannels = LightbarData.deBinary(strChannels, 0);
            // The time is routed through the SummaryTime setter, so it is converted like any other
            // assigned text.
            SummaryTime = iTime.ToString();
        }

        public void addChannels(string strChannels, byte Order)
        {
            string channels = LightbarData.deBinary(strChannels, Order);
            // The whole joined string is re-parsed on each append, and a decoded group containing
            // "{" makes the setter drop the entire assignment.
            SummaryChannels = SummaryChannels + "," + channels;
        }

        string m_channels;
        public string SummaryChannels
        {
            get { return m_channels; }
            set {
                // A value containing "{" is ignored and the previous channels are kept; a null
                // value throws here.
                if (value.Contains("{")) {
                    return;
                }
                m_channels = Utilities.parseChannelString(value);
            }
        }
        public byte ChannelPhase { get; set; }
        int m_time;
        public string SummaryTime
        {
            // A time of 0 displays as "-", while 250 displays as "250".
            get { 
                if (m_time > 0xA000) //if >40960
                    return "MASK";
                else
                    return m_time == 0 ? "-" : m_time.ToString(); 
            }
            set {
                if (value == "MASK") {
                    m_time = PatternData.PhaseChannelData._maskVal; //binary 10101010 10101010 all the max lengths. 
                } else {
                    m_time = Convert.ToInt32(NumericHelper.Val(value));
                }
            }
        }
        [XmlIgnore]
        public int SummaryTimeNumber { get { return m_time; } }
        /// <summary>
        /// These return null (Animated returns false) whatever the pattern holds.
        /// </summary>
        public string Day { get{return null;} }
        public string Night { get { return null; } }
        public string SyncChannel { get { return null; } }
        public string ID { get { return null; } }
        public string PatternTitle { get { return null; } }
        [XmlIgnore]
        public bool Animated { get { return false; } }
        [XmlIgnore]
        public string Addr { get { return null; } }
        [XmlIgnore]
        public string AddrDisp { get { return null; } }
        [XmlIgnore]
        public string PursuitInput { get { return null; } }
        [XmlIgnore]
        public string PursuitMask { get { return null; } }
        [XmlIgnore]
        public string MaskHi { get { return null; } }
        [XmlIgnore]
        public string ValueHi { get { return null; } }
        [XmlIgnore]
        public string MaskLo { get { return null; } }
        [XmlIgnore]
        public string ValueLo { get { return null; } }
        [XmlIgnore]
        public string MaskStatus { get { return null; } }
        [XmlIgnore]
        public string ValueStatus { get { return null; } }
        [XmlIgnore]
        public string MaxDuty { get { return null; } }
    }
}
