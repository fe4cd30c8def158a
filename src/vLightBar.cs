/*
 * Holds the serializable layout of a lightbar lens and its heads. vantageHeadStruct gives one
 * head's parent lens type, start point, rotation in radians and index. vantageLensConfig builds
 * itself from a list of those. It keeps only the heads whose parent matches its type, and sizes
 * its three rectangles from bitmap resources. Hit-test methods check a mouse point against fixed
 * regions that are scaled with AdjustByScale and return lens, cable, display, length or head hits.
 * drawHeads and SetSignLight pass the lens's shared runtime lists and sign settings on to every
 * head.
 */
namespace RenveLix
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Xml.Serialization;
    using static PatternData;
    using static Utilities;

    [Serializable]
    public class vantageHeadStruct
    {
        [XmlAttributeAttribute()]
        public string parent;

        public Point startPoint;

        [XmlAttributeAttribute()]
        public decimal rotation;

        [XmlAttributeAttribute()]
        public short index;

        /// <summary>
        /// XmlIgnore means this value is not restored on deserialization, so a head rebuilt through
        /// the parameterless constructor has it false.
        /// </summary>
        [XmlIgnoreAttribute()]
        public bool OnlyWork = false;

        public vantageHeadStruct() { }

        /// <summary>
        /// rotate is in degrees and is stored as radians, so 90 becomes about 1.5708. OnlyWork is
        /// true only when rotate is exactly -90.
        /// </summary>
        public vantageHeadStruct(short LEDindex, string parentType, int startX, int startY, short rotate)
        {
            this.parent = parentType;
            this.startPoint = new Point(startX, startY);
            this.rotation = DegreesToRadians(rotate);
            this.index = LEDindex;

            OnlyWork = rotate == -90;
        }

        private decimal DegreesToRadians(short degrees)
        {
            return Convert.ToDecimal(((double)degrees) * Math.PI / 180);
        }
    }

    [Serializable]
    public class vantageLensConfig : IDisposable
    {
        // Disposing variable.
        private bool isDisposed = false;

        [XmlAttributeAttribute()]
        public string sType; // L for Lightbar, X for ESP

        [XmlAttributeAttribute()]
        public LightbarColours colour;

        public List<vantageHeadConfig> heads;

        /// <summary>
        /// Index 0 and 1 take the rear bitmap's size and index 2 takes the top bitmap's size. The
        /// constructor sets sizes only, so locations stay at (0,0). Index 2's location is the
        /// origin for drawing heads and hit-testing them.
        /// </summary>
        public Rectangle[] lensPosition;

        [XmlAttributeAttribute()]
        public bool bFlipped;

        /// <summary>
        /// Not set by the constructor; it is handed to each head's drawLED as it is.
        /// </summary>
        [XmlIgnoreAttribute()]
        public List<List<PhaseChannelData.HeadIntensity>> onList;

        [XmlIgnoreAttribute()]
        public List<PhaseChannelData.HeadIntensity> highlightList = new List<PhaseChannelData.HeadIntensity>();

        [XmlIgnoreAttribute()]
        public List<short> phaseList = new List<short>();

        [XmlIgnoreAttribute()]
        public List<PhaseChannelData.HeadIntensity> maskList = new List<PhaseChannelData.HeadIntensity>();

        [NonSerialized]
        public short solarOn;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes each head and empties the list, but only on the first call with disposing true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    if (heads != null)
                    {
                        heads.DisposeItems();
                        heads.Clear();
                    }
                }
            }
            isDisposed = true;
        }

        public vantageLensConfig() { }

        public vantageLensConfig(string lensType, LightbarColours shellColour, List<vantageHeadStruct> headInfo, bool flipped, bool EndLens)
        {
            bool isESP;
            int led1Index;
            int led2Index;

            bFlipped = flipped;
            solarOn = 0;

            lensPosition = new Rectangle[3];

            // End lens adds "E" and flipped adds "F", so an end, flipped "L" lens loads
            // "v_rearLEF" and "v_topLEF". GetObject returns null for a name that is not found, and
            // the Width read then throws.
            string bFlipChar = (EndLens ? "E" : "") + (bFlipped ? "F" : "");
            // The bitmaps are read only for their size and are disposed straight after.
            using (Bitmap bRear = (Bitmap)RenveLix.Properties.Resources.ResourceManager.GetObject("v_rear" + lensType + bFlipChar))
            {
                lensPosition[0].Width = bRear.Width;
                lensPosition[0].Height = bRear.Height;
                lensPosition[1].Width = bRear.Width;
                lensPosition[1].Height = bRear.Height;
                using (Bitmap bTop = (Bitmap)RenveLix.Properties.Resources.ResourceManager.GetObject("v_top" + lensType + bFlipChar))
                {
                    lensPosition[2].Width = bTop.Width;
                    lensPosition[2].Height = bTop.Height;
                }
            }

            sType = lensType;
            colour = shellColour;

            if (heads != null)
            {
                heads.DisposeItems();
                heads.Clear();
            }

            heads = new List<vantageHeadConfig>();

            isESP = sType == "X";
            // An ESP lens flags the heads with index -2 and 5 through the two boolean arguments; a
            // lightbar lens flags -1 and 4.
            led1Index = (isESP ? -2 : -1);
            led2Index = (isESP ? 5 : 4);

            foreach (var headData in headInfo)
            {
                // An end lens takes only heads whose parent has the "E" suffix. For example, an
                // end "X" lens keeps only heads whose parent is "XE".
                if (sType + (EndLens ? "E" : "") == headData.parent)
                {
                    // A flipped lens passes the top image width to the head as an offset;
                    // otherwise it passes 0.
                    heads.Add(new vantageHeadConfig(headData.startPoint, headData.rotation, headData.index, led1Index == headData.index, led2Index == headData.index, isESP, bFlipped ? lensPosition[2].Width : 0, headData.OnlyWork));
                }
            }

            highlightList = new List<PhaseChannelData.HeadIntensity>();
            maskList = new List<PhaseChannelData.HeadIntensity>();
        }

        public bool Within(Point location, decimal scaleby)
        {
            // Before scaling, the rear rectangle is moved down 60 and made 90 shorter, so a height
            // of 300 becomes 210 starting at Y 60. After scaling, only the upper two thirds are
            // kept: a scaled height of 210 gives Convert.ToInt32(140.07) = 140.
            Rectangle bound = lensPosition[0];
            bound.Y += 60;
            bound.Height -= 90;

            bound = bound.AdjustByScale(scaleby);
            bound.Height = Convert.ToInt32(bound.Height * 0.667);
            return bound.Contains(location);
        }

        /// <summary>
        /// Only "L" and "X" lenses can report a sign light, and only when at least one head has
        /// bSignOn set.
        /// </summary>
        public bool HasSignLight()
        {
            if (sType != "L" && sType != "X")
                return false;

            bool hasSignLight = false;
            heads.ForEach(h =>
            {
                if (h.bSignOn)
                    hasSignLight = true;
            });
            return hasSignLight;
        }

        /// <summary>
        /// Returns true for the left cable region and false for its mirror on the right. It returns
        /// null when the point is in neither. For example, a scaled X of 35 and width of 120 on a
        /// bar of length 1000 put the mirror at 1000 - 35 - 120 - 20 = 825.
        /// </summary>
        public bool? WithinCableLeft(Point location, decimal scaleby, ushort BarLength)
        {
            Rectangle region = new Rectangle(35, 122, 120, 30).AdjustByScale(scaleby);

            if (region.Contains(location))
                return true;

            region.X = (BarLength - region.X - region.Width) - 20;
            if (region.Contains(location))
                return false;

            return null;
        }

        public bool? WithinFrontMessageDisplay(Point location, decimal scaleby, ushort BarLength)
        {
            Rectangle region = new Rectangle(0, 215, 590, 38).AdjustByScale(scaleby);

            // Centres the region on the bar: with a width of 590 and a bar length of 1000, X = 500
            // - 295 = 205.
            region.X = Convert.ToInt32((BarLength / 2d) - (region.Width / 2d));

            if (region.Contains(location))
                return true;

            // The same centred strip is moved to Y = 550 × scale and tested second; a hit there
            // returns false.
            region.Y = Convert.ToInt32(550m * scaleby);
            if (region.Contains(location))
                return false;

            return null;
        }

        public bool WithinLength(Point location, decimal scaleby, ushort BarLength)
        {
            // The region is a centred strip at the top of the bar, 260 × 40 before scaling.
            Rectangle region = new Rectangle(0, 0, 260, 40).AdjustByScale(scaleby);

            region.X = Convert.ToInt32((BarLength / 2d) - (region.Width / 2d));

            return region.Contains(location);
        }

        public void drawHeads(Bitmap b, bool isAnimated, bool bOn, bool Hovering, bool bForceOff = false, bool bNoChannels = false)
        {
            foreach (vantageHeadConfig head in heads)
                head.drawLED(b, lensPosition[2].Location, highlightList, maskList, onList, Hovering, isAnimated, bOn, bForceOff, bNoChannels, phaseList);
        }

        /// <summary>
        /// Returns the head's position in the heads list (not its index field) together with the
        /// value from its within call. The first head that gives a value other than -1 wins. { -1,
        /// -1 } means no head was hit.
        /// </summary>
        public short[] WithinHead(Point location, decimal scaleby)
        {
            short[] rVal;
            for (short i = 0; i < heads.Count; i++)
            {
                rVal = new short[] { i, (short)heads[i].within(lensPosition[2].Location, location, scaleby) };
                if (rVal[1] != -1)
                    return rVal;
            }
            return new short[] { -1, -1 };
        }

        public void SetSignLight(int index, string DisplayText, LightbarColours Colour, bool Invert, bool Mirror, bool Delete)
        {
            // The lens colour becomes white or off whatever Colour is; Colour itself goes only to
            // the heads.
            colour = Delete ? LightbarColours.off : LightbarColours.white;

            heads.ForEach(h =>
            {
                if (Delete)
                {
                    // The sign of index picks a side: positive matches heads with positive index
                    // and negative matches negative. An index of 0 clears no head.
                    if ((index > 0 && h.index > 0) || (index < 0 && h.index < 0))
                    {
                        h.bSignOn = false;
                        h.colour = LightbarColours.off;
                    }
                }
                else
                {
                    // Every head gets bSignOn and bInvert. Only heads on the matching side, or
                    // heads with no text yet, take the new colour, text and mirror setting. Each
                    // head then rechecks its channel.
                    h.bSignOn = true;
                    if (string.IsNullOrEmpty(h.signText) || (index > 0 && h.index > 0) || (index < 0 && h.index < 0))
                    {
                        h.colour = Colour;
                        h.signText = DisplayText;
                        h.bMirror = Mirror;
                    }
                    h.bInvert = Invert;
                    h.headChangedCheckChannel();
                }
            });
        }
    }
}
