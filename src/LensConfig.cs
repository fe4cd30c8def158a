/*
 * Models one lens of a lightbar for the editor. It sizes the lens from its front and top resource
 * images, builds its heads from the shared head layout, and answers hit tests and draw calls in
 * scaled screen coordinates. The lens owns its heads list and disposes it. The highlight, mask,
 * phase and on lists are view state that is passed unchanged to every head on each draw. within
 * reports which solar/GSync button was hit as 1 or 2, and ToggleSolarOrGsync updates solarOn, a
 * bitmask of positions, and GSyncPosition.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using static RenveLix.ucPursuit;
using static RenveLix.PatternData.PhaseChannelData;
using System.Drawing.Text;

namespace RenveLix
{
    [Serializable]
    public class lensConfig : IDisposable
    {
        [XmlAttributeAttribute]
        public string sType;
        [XmlAttributeAttribute]
        public pursuitShellColours colour;

        /// <summary>
        /// Set after the first Dispose call, so later calls do not dispose the heads again.
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// Heads whose layout parent matches sType, in headInfo order. withinHead returns positions
        /// in this list, and setSignLight takes them; neither uses headConfig.index for this.
        /// </summary>
        public List<headConfig> heads;
        /// <summary>
        /// Three rectangles: 0 and 1 take the front image size, 2 the top image size. The
        /// constructor sets only sizes, and lensPosition[2].Location is the origin that heads are
        /// drawn and hit-tested from.
        /// </summary>
        public Rectangle[] lensPosition;

        [XmlAttributeAttribute] public bool bFlipped;
        [XmlIgnore] public List<List<HeadIntensity>> onList;
        [XmlIgnore] public List<HeadIntensity> highlightList = new List<HeadIntensity>();
        [XmlIgnore] public List<short> phaseList = new List<short>();
        [XmlIgnore] public List<HeadIntensity> maskList = new List<HeadIntensity>();
        [NonSerialized]
        public short solarOn;
        /// <summary>
        /// The one position whose GSync is on, or 0 for none.
        /// </summary>
        public short GSyncPosition;

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Standard dispose pattern: heads are disposed and emptied only on the first call with
        /// disposing true. A call with disposing false only marks the object disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    if (!(heads is null))
                    {
                        heads.DisposeItems();
                        heads.Clear();
                    }
                }
            }
            this.isDisposed = true;
        }



        /// <summary>
        /// Maps the shell colour to a single flag bit, e.g. amber gives 0x04 and darkblue 0x20. A
        /// colour not listed returns 0x00.
        /// </summary>
        public byte getColourBits()
        {
            byte retVal = 0x00;
            switch (colour)
            {
                case pursuitShellColours.red:
                    retVal |= 0x01;
                    break;
                case pursuitShellColours.blue:
                    retVal |= 0x02;
                    break;
                case pursuitShellColours.amber:
                    retVal |= 0x04;
                    break;
                case pursuitShellColours.smoke:
                    retVal |= 0x08;
                    break;
                case pursuitShellColours.clear:
                    retVal |= 0x10;
                    break;
                case pursuitShellColours.darkblue:
                    retVal |= 0x20;
                    break;
            }
            return retVal;
        }

        public lensConfig() { }

        public lensConfig(string lensType, pursuitShellColours shellColour, List<headStructure> headInfo, bool flipped)
        {
            this.bFlipped = flipped;
            this.solarOn = 0;
            this.lensPosition = new Rectangle[3];
            // Resource names are built from the lens type, so a type without matching p_front…0
            // and p_top images makes GetObject return null and the Width read throw. Each bitmap
            // is disposed as soon as its size is copied.
            using (var bmp = (Bitmap)Properties.Resources.ResourceManager.GetObject("p_front" + lensType + "0"))
            {
                this.lensPosition[0].Width = bmp.Width; // Healthy applications create a Bitmap only when you need it and immediately Dispose() it after the work is done.
                this.lensPosition[0].Height = bmp.Height;
                this.lensPosition[1].Width = bmp.Width;
                this.lensPosition[1].Height = bmp.Height;
                using (var bmp2 = (Bitmap)Properties.Resources.ResourceManager.GetObject("p_top" + lensType))
                {
                    this.lensPosition[2].Width = bmp2.Width;
                    this.lensPosition[2].Height = bmp2.Height;
                }
            }
            this.sType = lensType;
            this.colour = shellColour;
            if (!(heads is null))
            {
                heads.DisposeItems();
                heads.Clear(); // make sure no leftover heads...
            }
            heads = new List<headConfig>();
            // Only heads whose parent equals this lens type are kept. When flipped, each head gets
            // the top image width as an offset; otherwise it gets 0.
            foreach (headStructure h in headInfo)
            {
                if (sType == h.parent)
                {
                    heads.Add(new headConfig(h.startPoint, h.rotation, h.index, this.bFlipped ? this.lensPosition[2].Width : 0));
                }
            }
            // Flipping mirrors head indices: a positive i becomes 4 - i, so 1 and 3 swap and 2
            // stays. Any other i becomes -3 - i, so -1 and -2 swap.
            if (flipped)
            {
                foreach (headConfig h in heads)
                {
                    if (h.index > 0) h.index = (short)(4 - h.index);
                    else h.index = (short)(-3 - h.index);
                }
            }
            highlightList = new List<HeadIntensity>();
            maskList = new List<HeadIntensity>();
        }


        /// <summary>
        /// A GSync click sets GSync at that position when none is set, otherwise clears it wherever
        /// it is, and also clears the solar bit there. A solar click flips that bit and always
        /// clears GSync. E.g. solarOn 1, then a solar click on 2 gives 3; a GSync click on 2 then
        /// gives GSyncPosition 2 and solarOn 1.
        /// </summary>
        public void ToggleSolarOrGsync(byte PositionClicked, bool GSyncClicked)
        {
            if (GSyncClicked)
            {
                GSyncPosition = (short)((this.GSyncPosition != 0) ? 0 : PositionClicked);
                if ((solarOn & PositionClicked) == PositionClicked)
                    solarOn -= PositionClicked;
            }
            else
            {
                solarOn = (short)(((solarOn & PositionClicked) == PositionClicked) ? (solarOn -= PositionClicked) : (solarOn += PositionClicked));
                GSyncPosition = 0;
            }
        }



        /// <summary>
        /// Returns true for a click on the lens face or on a solar/GSync button. Only the button
        /// case sets SolarOrGsyncClicked: 1 for the left or only button, 2 for the right-hand
        /// button of an L lens.
        /// </summary>
        public bool within(Point location, decimal scaleby, ref byte SolarOrGsyncClicked)
        {
            // The face area drops the top 75 unscaled pixels, then after scaling keeps only the
            // upper two thirds. E.g. height 375 at scale 1 becomes 300, then 200.
            Rectangle checkRect = lensPosition[0];
            checkRect.Y += 75;
            checkRect.Height -= 75;
            checkRect = Utilities.AdjustByScale(checkRect, scaleby);
            checkRect.Height = Convert.ToInt32(checkRect.Height * 0.667);

            if (checkRect.Contains(location))
                return true;
            else
            {
                bool ClickOnRight = false;
                // An L lens has two buttons, so the half of the face rectangle that the click X
                // falls in decides which button is checked next.
                if (sType == "L")
                {
                    if (location.X > (checkRect.X + (checkRect.Width / 2.0)))
                    {
                        ClickOnRight = true;
                    }
                }

                //check for solar and GSync bit clicks
                checkRect = new Rectangle(0, lensPosition[2].Y + 120, 122, 124);
                // Each button is 122 by 124 unscaled and sits 120 below the top image. Its X
                // offset depends on the lens type, and for an End lens also on whether it is
                // flipped.
                if (sType == "End") checkRect.X = lensPosition[2].X + (bFlipped ? 22 : 160);
                else if (sType == "S") checkRect.X = lensPosition[2].X + 12;
                else if (sType == "L")
                {
                    checkRect.X = lensPosition[2].X + 12;
                    if (ClickOnRight)
                    {
                        checkRect.X = checkRect.X + 122;
                        checkRect = Utilities.AdjustByScale(checkRect, scaleby);
                        if (checkRect.Contains(location))
                        {
                            SolarOrGsyncClicked = 2;
                            return true;
                        }
                    }
                }
                checkRect = Utilities.AdjustByScale(checkRect, scaleby);
                // On an L lens, a click in the right half never reports button 1.
                if (checkRect.Contains(location) && !ClickOnRight)
                {
                    SolarOrGsyncClicked = 1;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true for the upper strip, false for the same-sized strip at Y 565 scaled, and
        /// null for neither. The strip is centred on BarLength, e.g. BarLength 1000 at scale 1
        /// gives X = 500 - 295 = 205.
        /// </summary>
        public bool? withinFrontMatrix(Point location, decimal scaleby, ushort BarLength)
        {
            Rectangle checkRect = Utilities.AdjustByScale(new Rectangle(0, 200, 590, 38), scaleby);
            checkRect.X = Convert.ToInt32((BarLength / 2.0) - (checkRect.Width / 2.0));

            if (checkRect.Contains(location))
                return true;
            else
            {
                checkRect.Y = Convert.ToInt32((decimal)565 * scaleby);
                if (checkRect.Contains(location))
                    return false;
            }
            return null;
        }

        /// <summary>
        /// Returns true for the left cable box, false for its mirror image across BarLength, and
        /// null otherwise. Adjustment shifts the left box before scaling. At scale 1, Adjustment 0
        /// and BarLength 1000, the right box starts at 1000 - 255 - 120 = 625.
        /// </summary>
        public bool? withinCableLeft(Point location, decimal scaleby, ushort BarLength, int Adjustment)
        {
            Rectangle checkRect = Utilities.AdjustByScale(new Rectangle(255 + Adjustment, 140, 120, 30), scaleby);
            if (checkRect.Contains(location))
                return true;
            else
            {
                checkRect.X = (int)(BarLength - checkRect.X - checkRect.Width);
                if (checkRect.Contains(location))
                    return false;
            }
            return null;
        }

        /// <summary>
        /// A 260 by 40 unscaled area at the very top, centred on BarLength the same way as the
        /// front matrix strip.
        /// </summary>
        public bool withinLength(Point location, decimal scaleby, ushort BarLength)
        {
            Rectangle checkRect = Utilities.AdjustByScale(new Rectangle(0, 0, 260, 40), scaleby);
            checkRect.X = Convert.ToInt32((BarLength / 2.0) - (checkRect.Width / 2.0));
            return checkRect.Contains(location);
        }

        public bool withinAutoDim(Point location, decimal scaleby)
        {
            Rectangle checkRect = Utilities.AdjustByScale(new Rectangle(45, 20, 130, 45), scaleby);
            return checkRect.Contains(location);
        }

        /// <summary>
        /// Draws the lightbar heads onto the display.
        /// </summary>
        public void drawHeads(Bitmap b, bool isAnimated, bool bOn, bool Hovering, bool bForceOff = false, bool bNoChannels = false)
        {
            foreach (headConfig h in heads)
            {
                h.drawHead(b, lensPosition[2].Location, highlightList, maskList, onList, Hovering, isAnimated, bOn, bForceOff, bNoChannels, phaseList);
            }
        }

        /// <summary>
        /// Returns {list position, value from that head's within} for the first head that does not
        /// report -1, so the earlier head wins where heads overlap. {-1, -1} means no head was hit.
        /// </summary>
        public short[] withinHead(Point location, decimal scaleby)
        {
            short[] retArray = null;
            for (short i = 0; i < heads.Count; i++)
            {
                retArray = new short[] { i, (short)heads[i].within(lensPosition[2].Location, location, scaleby) };
                if (retArray[1] != -1)
                {
                    return retArray;
                }
            }
            retArray = new short[] { -1, -1 };
            return retArray;
        }

        public void setSignLight(int index, string DisplayText, pursuitUpperHeadColours Colour, bool Invert, bool Mirror, bool Delete)
        {
            // The partner head is found by index: negatives pair as -3 - id (-1 with -2),
            // positives as 3 - id (1 with 2), and 0 pairs with 0.
            short id = heads[index].index;
            short pair = 0;
            short pairIndex = 0;
            if (id < 0)
            {
                //pair = -3 - id, looking for headIndex with value pair
                pair = (short)(-3 - id);
            }
            if (id > 0)
            {
                pair = (short)(3 - id);
            }
            // If no head carries the partner index, pairIndex stays 0 and the first head in the
            // list is updated as the partner.
            for (int i = 0; i < heads.Count; i++)
            {
                if (heads[i].index == pair)
                {
                    pairIndex = (short)i;
                    break;
                }
            }
            //set head properties
            if (Delete)
            {
                // Deleting switches the sign and colour off on both heads but keeps their text,
                // invert and mirror settings.
                heads[index].bSignOn = false;
                heads[pairIndex].bSignOn = false;
                heads[index].colour = pursuitUpperHeadColours.off;
                heads[pairIndex].colour = pursuitUpperHeadColours.off;
            }
            else
            {
                heads[index].bSignOn = true;
                heads[pairIndex].bSignOn = true;
                heads[index].signText = DisplayText;
                heads[pairIndex].signText = DisplayText;
                heads[index].colour = Colour;
                heads[pairIndex].colour = Colour;
                heads[index].bInvert = Invert;
                heads[pairIndex].bInvert = Invert;
                heads[index].bMirror = Mirror;
                heads[pairIndex].bMirror = Mirror;
            }

            //next lines check channel availability and clears head if none.
            heads[index].headChangedCheckChannel();
            heads[pairIndex].headChangedCheckChannel();
        }

    }
}
