/*
 * Models one head made of an upper lens and a lower lens, each with a colour and up to two channel
 * numbers, plus optional sign text, a position, a rotation in radians and a horizontal mirror
 * width, serialised as XML attributes. calculatePoints turns the position and rotation into
 * polygon corners and label anchors. drawHead paints that geometry onto a Bitmap and records the
 * on-screen boxes of the channel labels and split halves. within hit-tests a click against the
 * same geometry and those recorded boxes, so channel-label hits only work after a draw.
 * editChannel lays a reusable NumericUpDown over a recorded label box, and EditChannelComplete
 * writes the value back, normalises the channels and raises SomethingChanged; the pens, brushes,
 * font and string format are shared by all drawing calls and released by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.VisualBasic;

namespace RenveLix
{
    /// <summary>
    /// Marked for serialisation: the public fields tagged XmlAttribute round-trip, while the
    /// geometry and drawing objects are private and are rebuilt by calculatePoints or created with
    /// the instance.
    /// </summary>
    [Serializable]
    public class headConfig : IDisposable
    {
        /// <summary>
        /// Set once the drawing objects have been released, so a second Dispose call does nothing.
        /// </summary>
        private bool isDisposed = false;
        /// <summary>
        /// Releases the shared pens, brushes, sign font, string format and the editing spinner only
        /// on the disposing path; Dispose(false) just sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    animatePen?.Dispose();
                    animateOffPen?.Dispose();
                    sharedStringFormat?.Dispose();
                    sharedBrush?.Dispose();
                    sharedPen?.Dispose();
                    sharedGreyPen?.Dispose();
                    signFont?.Dispose();
                    t?.Dispose();
                }

                isDisposed = true;
            }
        }
        /// <summary>
        /// Runs the disposing path, then tells the runtime not to finalise this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Position index of this head; drawHead and within only draw or hit-test the sign when it
        /// is -1 or 2, and -1 also adds a second sign box 402 pixels higher.
        /// </summary>
        [XmlAttribute]
        public short index;

        private const byte penThickness = 5;
        private const short channelClickFuzzy = 5;

        /// <summary>
        /// Upper lens colour; its integer value indexes the headColours table, and drawHead resets
        /// any value beyond the table to off.
        /// </summary>
        [XmlAttribute]
        public ucPursuit.pursuitUpperHeadColours colour = ucPursuit.pursuitUpperHeadColours.off;
        /// <summary>
        /// Lower lens colour as a raw byte compared against pursuitLowerHeadColours values; 0 means
        /// no lower lens, and a value not defined in that enum is never filled.
        /// </summary>
        [XmlAttribute]
        public byte LowerColour = 0x0;

        /// <summary>
        /// Text drawn centred in the sign box when bSignOn is set.
        /// </summary>
        [XmlAttribute]
        public string signText = "";
        /// <summary>
        /// When true the sign is filled with the head colour and outlined and lettered in white;
        /// when false it is white with coloured text and a thicker grey outline.
        /// </summary>
        [XmlAttribute]
        public bool bInvert = true;
        /// <summary>
        /// Mirrors the sign text horizontally while keeping it in the same box.
        /// </summary>
        [XmlAttribute]
        public bool bMirror = false;
        /// <summary>
        /// Puts the upper lens in sign mode for drawing and hit-testing; while set, the plain lens
        /// is never drawn, whatever the index.
        /// </summary>
        [XmlAttribute]
        public bool bSignOn = false;
        /// <summary>
        /// When false, drawSAE draws an ECE text marker; when true, its path stays empty and
        /// nothing shows.
        /// </summary>
        [XmlAttribute]
        public bool bSAE = true;
        /// <summary>
        /// Non-zero width of a horizontal mirror: x becomes lFlippedWidth - x in adjustPoints and
        /// getActualPoints, and the two-colour pairs in headColours swap order. Example: width 500
        /// maps x 120 to 380 before the draw offset is added.
        /// </summary>
        [XmlAttribute]
        public long lFlippedWidth = 0L;
        /// <summary>
        /// Anchor of headPoints[0]; all geometry is measured from here in head-local pixels before
        /// drawHead or within add their own offset.
        /// </summary>
        public Point startPoint;

        /// <summary>
        /// Four corners of the upper lens: the start, the far end along the rotation, then the two
        /// corners one head height to the side.
        /// </summary>
        private Point[] headPoints;
        /// <summary>
        /// Midpoints of the two long edges, which split the upper lens into left and right halves
        /// for two-colour heads.
        /// </summary>
        private Point[] halfPoints;
        /// <summary>
        /// Colour table as ARGB ints indexed by (int)colour; a second entry of -1 marks a single
        /// colour, otherwise the pair fills the left and right halves.
        /// </summary>
        private int[][] headColours;
        /// <summary>
        /// Six points of the lower lens strip, which lies 5 to 15 pixels outside the edge from
        /// headPoints[0] to headPoints[1]; indices 0, 1, 3 and 4 form its rectangle, while 2 and 5
        /// are the midpoints of its long edges.
        /// </summary>
        private Point[] lowerLensPoints;
        /// <summary>
        /// Corners of the 262 by 32 sign box, built the same way as headPoints.
        /// </summary>
        private Point[] signPoints;
        /// <summary>
        /// Anchor for the sign's channel label: X is halfway along the sign, Y is level with the
        /// upper channel label.
        /// </summary>
        private Point channelPointSign;

        /// <summary>
        /// Upper label anchors: [0] is the centre used for a single colour, [1] and [2] lie a
        /// quarter head width to either side for the split halves.
        /// </summary>
        private Point[] channelPointUpper = new Point[3];

        /// <summary>
        /// Same layout as channelPointUpper, placed beyond the lower lens; only [0] is drawn.
        /// </summary>
        private Point[] channelPointLower = new Point[3];
        /// <summary>
        /// Outline pens for drawChannel in dot mode: orange when highlighted, ghost white
        /// otherwise.
        /// </summary>
        private Pen animatePen = new Pen(Color.Orange, 4);
        private Pen animateOffPen = new Pen(Color.GhostWhite, 4);
        /// <summary>
        /// Brush and pens are recoloured throughout drawHead and keep their last colour between
        /// calls, which is why drawHead resets them to black first.
        /// </summary>
        private SolidBrush sharedBrush = new SolidBrush(Color.Black);
        private Pen sharedPen = new Pen(Color.Black, 3f);
        private Pen sharedGreyPen = new Pen(Color.Gray, 1f);
        /// <summary>
        /// Centres text both ways for sign text, channel labels and the ECE marker; it is readonly,
        /// so only the constructors set it.
        /// </summary>
        private readonly StringFormat sharedStringFormat;
        private Font signFont = new Font("Arial", 18, FontStyle.Bold);
        private FontFamily ffArial = new FontFamily("Arial");
        /// <summary>
        /// Boxes of the left and right halves of a split upper lens in bitmap coordinates, saved by
        /// drawHead and read by within.
        /// </summary>
        private RectangleF[] upperHeadBounds = new RectangleF[2];
        /// <summary>
        /// Two channel numbers per lens; drawHead skips a label only when the value is 0, and draws
        /// -1 as a dot.
        /// </summary>
        public short[] channelUpper;
        public short[] channelLower;
        /// <summary>
        /// Padded label boxes in bitmap pixels, as last returned by drawChannel; within and
        /// editChannel read them, so they stay empty until the head has been drawn.
        /// </summary>
        private RectangleF[] channelUpperBounds = new RectangleF[2];
        private RectangleF[] channelLowerBounds = new RectangleF[2];
        /// <summary>
        /// Centre of the upper lens, where drawSAE places its marker.
        /// </summary>
        private Point SAEpoint;
        /// <summary>
        /// Sign, upper lens and lower lens sizes in head-local pixels; the lower lens height of 10
        /// plus a 5 pixel gap gives the 15 pixel offsets in calculatePoints.
        /// </summary>
        private Size signSize = new Size(262, 32);
        private Size headSize = new Size(120, 25);
        private Size lowerLensSize = new Size(120, 10);
        /// <summary>
        /// Lightening factor for sections shown as off: AdjustColor moves each colour component 90%
        /// of the way to 255.
        /// </summary>
        private float fadeOff = 0.9f;
        /// <summary>
        /// One spinner reused by every editChannel call and added to the PictureBox it edits over.
        /// </summary>
        private NumericUpDown t = new NumericUpDown();

        /// <summary>
        /// True when rotation is 0 or rounds to 180 degrees; rotation is stored in radians, so π
        /// converts to 180.
        /// </summary>
        [XmlIgnore()]
        internal bool IsHorizontal
        { get { return (rotation == 0 | Math.Round(Convert.ToDouble(rotation) / Math.PI * 180d) == 180d); } }

        /// <summary>
        /// Head angle in radians, used with Math.Cos and Math.Sin in calculatePoints; drawSAE
        /// converts it to whole degrees.
        /// </summary>
        [XmlAttribute]
        public decimal rotation;

        // CONSTRUCTORS =======================
        public headConfig()
        {
            // XmlSerializer builds instances through this parameterless constructor; channelUpper
            // and channelLower stay null until deserialisation fills them, and the geometry stays
            // null until calculatePoints runs.
            sharedStringFormat = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
        }
        /// <summary>
        /// Builds a head at position with a rotation in radians; both channel arrays start as two
        /// zeros, and calculatePoints then computes the geometry, so the instance is ready to draw.
        /// </summary>
        public headConfig(Point position, decimal rotate, short lensIndex, long flippedWidth)
        {
            if (sharedStringFormat == null)
            {
                sharedStringFormat = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                };
            }
            channelUpper = new short[2];
            channelLower = new short[2];
            lFlippedWidth = flippedWidth;
            rotation = rotate;
            index = lensIndex;
            startPoint = position;
            // Must come after startPoint, rotation and lFlippedWidth are set, because it reads all
            // three.
            calculatePoints();
        }

        /// <summary>
        /// Encodes the upper and lower colours into one bit mask: red 0x1, blue 0x2, amber 0x4,
        /// green 0x8, white 0x10, with two-colour heads as the OR of their pair. The lower colour
        /// is ORed in, so shared bits merge: upper amberred (0x5) with lower Blue gives 0x7, and
        /// upper red with lower Red stays 0x1. Upper colours outside the listed cases add nothing.
        /// </summary>
        public byte getColourBits()
        {
            byte retVal = 0x0;
            switch (colour)
            {
                case ucPursuit.pursuitUpperHeadColours.red:
                    retVal = 0x1;
                    break;
                case ucPursuit.pursuitUpperHeadColours.blue:
                    retVal = 0x2;
                    break;
                case ucPursuit.pursuitUpperHeadColours.amber:
                    retVal = 0x4;
                    break;
                case ucPursuit.pursuitUpperHeadColours.green:
                    retVal = 0x8;
                    break;
                case ucPursuit.pursuitUpperHeadColours.white:
                    retVal = 0x10;
                    break;
                case ucPursuit.pursuitUpperHeadColours.redblue:
                    retVal = 0x3;
                    break;
                case ucPursuit.pursuitUpperHeadColours.amberred:
                    retVal = 0x5;
                    break;
                case ucPursuit.pursuitUpperHeadColours.amberblue:
                    retVal = 0x6;
                    break;
                case ucPursuit.pursuitUpperHeadColours.amberwhite:
                    retVal = 0x14;
                    break;
            }
            // LowerColour values outside the named cases, including 0, add no bit.
            switch (LowerColour)
            {
                case (byte)ucPursuit.pursuitLowerHeadColours.White:
                    retVal |= 0x10;
                    break;
                case (byte)ucPursuit.pursuitLowerHeadColours.Red:
                    retVal |= 0x1;
                    break;
                case (byte)ucPursuit.pursuitLowerHeadColours.Blue:
                    retVal |= 0x2;
                    break;
                case (byte)ucPursuit.pursuitLowerHeadColours.Amber:
                    retVal |= 0x4;
                    break;
                case (byte)ucPursuit.pursuitLowerHeadColours.Green:
                    retVal |= 0x8;
                    break;

            }
            return retVal;
        }

        /// <summary>
        /// Reports whether a lit section is driven by numberToCheck: the first upper channel
        /// whenever the upper lens is on, the second only for the four two-colour heads, and the
        /// first lower channel only when a lower colour is set. channelLower[1] is never checked.
        /// </summary>
        public bool channelMatch(Int16 numberToCheck)
        {
            if (colour != ucPursuit.pursuitUpperHeadColours.off)
            {
                if (channelUpper[0] == numberToCheck)
                    return true;
                if ((colour == ucPursuit.pursuitUpperHeadColours.redblue | colour == ucPursuit.pursuitUpperHeadColours.amberred | colour == ucPursuit.pursuitUpperHeadColours.amberblue) | colour == ucPursuit.pursuitUpperHeadColours.amberwhite)
                {
                    if (channelUpper[1] == numberToCheck)
                        return true;
                }
            }
            if (LowerColour != 0x0)
            {
                if (channelLower[0] == numberToCheck)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Normalises the channel numbers after an edit: zeros become -1, and a lens showing one
        /// colour keeps a single channel in slot 0 and clears slot 1. Two-colour upper heads keep
        /// both slots, and a lens that is off keeps its slots apart from the zero rewrite.
        /// </summary>
        public void headChangedCheckChannel()
        {
            if (channelUpper[0] == 0)
                channelUpper[0] = -1;
            if (channelUpper[1] == 0)
                channelUpper[1] = -1;
            if (channelLower[0] == 0)
                channelLower[0] = -1;
            if (channelLower[1] == 0)
                channelLower[1] = -1;

            if (colour != ucPursuit.pursuitUpperHeadColours.off)
            {
                if ((colour == ucPursuit.pursuitUpperHeadColours.redblue | colour == ucPursuit.pursuitUpperHeadColours.amberred | colour == ucPursuit.pursuitUpperHeadColours.amberblue) | colour == ucPursuit.pursuitUpperHeadColours.amberwhite)
                {
                }
                else
                {
                    // If both slots are set, the lower number is kept, so [12, 7] becomes [7, -1].
                    // Otherwise the larger is taken, which picks the one set value, so [-1, 9]
                    // becomes [9, -1]; if neither is set the result stays -1.
                    if (channelUpper[0] > 0 && channelUpper[1] > 0)
                    {
                        channelUpper[0] = Math.Min(channelUpper[0], channelUpper[1]);
                    }
                    else
                    {
                        channelUpper[0] = Math.Max(channelUpper[0], channelUpper[1]);
                    }
                    channelUpper[1] = -1;
                }
            }

            // The lower lens follows the same rule whenever it has a colour.
            if (LowerColour != 0x0)
            {
                if (channelLower[0] > 0 && channelLower[1] > 0)
                {
                    channelLower[0] = Math.Min(channelLower[0], channelLower[1]);
                }
                else
                {
                    channelLower[0] = Math.Max(channelLower[0], channelLower[1]);
                }
                channelLower[1] = -1;
            }

        }

        /// <summary>
        /// Rebuilds the colour table and every polygon and label anchor from startPoint, rotation
        /// and lFlippedWidth, then remaps the channels through checkV1channel. The direction along
        /// the head is (cos r, sin r) and the side direction is (-sin r, cos r). At rotation 0 with
        /// startPoint (0,0) the head is (0,0),(120,0),(120,25),(0,25), the half points are (60,0)
        /// and (60,25), and the marker point is (60,12), because Convert.ToInt32 rounds 12.5 to the
        /// even 12.
        /// </summary>
        public void calculatePoints()
        {
            // Row order has to follow the numeric values of pursuitUpperHeadColours, because
            // drawHead indexes this table with (int)colour; the lower lens borrows rows 0, 1, 2, 3
            // and 6.
            headColours = new[] {
                new[] { Color.White.ToArgb(), -1 },
                new[] { Color.Red.ToArgb(), -1 },
                new[] { Color.Blue.ToArgb(), -1 },
                new[] { Color.Orange.ToArgb(), -1 },
                new[] { Color.Blue.ToArgb(), Color.Red.ToArgb() },
                new[] { Color.Orange.ToArgb(), Color.Blue.ToArgb() },
                new[] { Color.Green.ToArgb(), -1 },
                new[] { Color.Orange.ToArgb(), Color.Red.ToArgb() },
                new[] { Color.Black.ToArgb(), -1 },
                new[] { Color.Orange.ToArgb(), Color.WhiteSmoke.ToArgb() }
            };

            // flip the array for the channelUpper2 colours


            if (lFlippedWidth != 0L)
            {
                // A horizontal mirror puts the left half on the right on screen, so each
                // two-colour pair is reversed to keep its colours on the same visual side.
                headColours[4] = Enumerable.Reverse(headColours[4]).ToArray();
                headColours[5] = Enumerable.Reverse(headColours[5]).ToArray();
                headColours[7] = Enumerable.Reverse(headColours[7]).ToArray();
                headColours[9] = Enumerable.Reverse(headColours[9]).ToArray();
            }


            headPoints = new Point[4];
            halfPoints = new Point[2];

            headPoints[0] = new Point(startPoint.X, startPoint.Y);

            // Far end of the first long edge: one head width along the rotation.
            headPoints[1] = new Point(Convert.ToInt32(headPoints[0].X + headSize.Width * Math.Cos(Convert.ToDouble(rotation))), Convert.ToInt32(headPoints[0].Y + headSize.Width * Math.Sin(Convert.ToDouble(rotation))));


            halfPoints[0] = new Point(Convert.ToInt32(headPoints[0].X + (headSize.Width / 2d) * Math.Cos(Convert.ToDouble(rotation))), Convert.ToInt32(headPoints[0].Y + (headSize.Width / 2d) * Math.Sin(Convert.ToDouble(rotation))));


            // Far corner, one head height to the side of headPoints[1]; headPoints[3] uses sin(-r)
            // and cos(-r), which gives the same side offset from the start.
            headPoints[2] = new Point(Convert.ToInt32(headPoints[1].X - headSize.Height * Math.Sin(Convert.ToDouble(rotation))), Convert.ToInt32(headPoints[1].Y + headSize.Height * Math.Cos(Convert.ToDouble(rotation))));


            headPoints[3] = new Point(Convert.ToInt32(headPoints[0].X + (headSize.Height) * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(headPoints[0].Y + (headSize.Height) * Math.Cos(Convert.ToDouble(-rotation))));


            halfPoints[1] = new Point(Convert.ToInt32(headPoints[3].X + (headSize.Width / 2d) * Math.Cos(Convert.ToDouble(rotation))), Convert.ToInt32(headPoints[3].Y + (headSize.Width / 2d) * Math.Sin(Convert.ToDouble(rotation))));

            // Midpoint of the diagonal from headPoints[0] to headPoints[2], which is the lens
            // centre.
            SAEpoint = new Point(Convert.ToInt32(headPoints[0].X + (headPoints[2].X - headPoints[0].X) / 2d), Convert.ToInt32(headPoints[0].Y + (headPoints[2].Y - headPoints[0].Y) / 2d));

            signPoints = new Point[4];
            signPoints[0] = headPoints[0];

            signPoints[1] = new Point(Convert.ToInt32(headPoints[0].X + signSize.Width * Math.Cos(Convert.ToDouble(rotation))), Convert.ToInt32(headPoints[0].Y + signSize.Width * Math.Sin(Convert.ToDouble(rotation))));


            signPoints[2] = new Point(Convert.ToInt32(signPoints[1].X - signSize.Height * Math.Sin(Convert.ToDouble(rotation))), Convert.ToInt32(signPoints[1].Y + signSize.Height * Math.Cos(Convert.ToDouble(rotation))));


            signPoints[3] = new Point(Convert.ToInt32(headPoints[0].X + (signSize.Height) * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(headPoints[0].Y + (signSize.Height) * Math.Cos(Convert.ToDouble(-rotation))));

            // The lower lens offsets point against the side direction, so at rotation 0 the strip
            // runs from y -5 to -15: (0,-5),(0,-15),(60,-15),(120,-15),(120,-5),(60,-5).
            lowerLensPoints = new Point[6];

            lowerLensPoints[0] = new Point(Convert.ToInt32(headPoints[0].X - 5 * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(headPoints[0].Y - 5 * Math.Cos(Convert.ToDouble(-rotation))));

            lowerLensPoints[1] = new Point(Convert.ToInt32(headPoints[0].X - (5 + lowerLensSize.Height) * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(headPoints[0].Y - (5 + lowerLensSize.Height) * Math.Cos(Convert.ToDouble(-rotation))));

            lowerLensPoints[2] = new Point(Convert.ToInt32(halfPoints[0].X - (5 + lowerLensSize.Height) * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(halfPoints[0].Y - (5 + lowerLensSize.Height) * Math.Cos(Convert.ToDouble(-rotation))));

            lowerLensPoints[3] = new Point(Convert.ToInt32(headPoints[1].X - (5 + lowerLensSize.Height) * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(headPoints[1].Y - (5 + lowerLensSize.Height) * Math.Cos(Convert.ToDouble(-rotation))));

            lowerLensPoints[4] = new Point(Convert.ToInt32(headPoints[1].X - 5 * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(headPoints[1].Y - 5 * Math.Cos(Convert.ToDouble(-rotation))));

            lowerLensPoints[5] = new Point(Convert.ToInt32(halfPoints[0].X - 5 * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(halfPoints[0].Y - 5 * Math.Cos(Convert.ToDouble(-rotation))));

            // The upper label sits 15 pixels beyond the far long edge; at rotation 0 that is
            // (60,40).
            channelPointUpper[0] = new Point(Convert.ToInt32(halfPoints[1].X + 15 * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(halfPoints[1].Y + 15 * Math.Cos(Convert.ToDouble(-rotation))));

            // The lower label sits 15 pixels beyond the outer midpoint of the lower strip; at
            // rotation 0 that is (60,-30).
            channelPointLower[0] = new Point(Convert.ToInt32(lowerLensPoints[2].X - 15 * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(lowerLensPoints[2].Y - 15 * Math.Cos(Convert.ToDouble(-rotation))));

            // X follows the rotation but Y copies the upper label, so the sign label sits level
            // with it; at rotation 0 this is (131,40).
            channelPointSign = new Point(Convert.ToInt32(startPoint.X + (signSize.Width / 2d) * Math.Cos(Convert.ToDouble(rotation))), channelPointUpper[0].Y);


            // The split labels sit a quarter head width (30 pixels) to either side of the centre
            // label, at (30,40) and (90,40) for rotation 0.
            channelPointUpper[1] = new Point(Convert.ToInt32(channelPointUpper[0].X - (headSize.Width / 4d) * Math.Cos(Convert.ToDouble(rotation))), Convert.ToInt32(channelPointUpper[0].Y - (headSize.Width / 4d) * Math.Sin(Convert.ToDouble(rotation))));


            channelPointUpper[2] = new Point(Convert.ToInt32(channelPointUpper[0].X + (headSize.Width / 4d) * Math.Cos(Convert.ToDouble(rotation))), Convert.ToInt32(channelPointUpper[0].Y + (headSize.Width / 4d) * Math.Sin(Convert.ToDouble(rotation))));


            channelPointLower[1] = new Point(Convert.ToInt32(channelPointLower[0].X - (headSize.Width / 4d) * Math.Cos(Convert.ToDouble(rotation))), Convert.ToInt32(channelPointLower[0].Y - (headSize.Width / 4d) * Math.Sin(Convert.ToDouble(rotation))));


            channelPointLower[2] = new Point(Convert.ToInt32(channelPointLower[0].X + (headSize.Width / 4d) * Math.Cos(Convert.ToDouble(rotation))), Convert.ToInt32(channelPointLower[0].Y + (headSize.Width / 4d) * Math.Sin(Convert.ToDouble(rotation))));

            // The remap runs on every recalculation; its results fall in 101 to 132, outside the
            // remapped range, so calling again does not shift them further.
            channelUpper[0] = checkV1channel(channelUpper[0]);
            channelUpper[1] = checkV1channel(channelUpper[1]);
            channelLower[0] = checkV1channel(channelLower[0]);
            channelLower[1] = checkV1channel(channelLower[1]);
        }

        /// <summary>
        /// Example: channel 40 returns 108, while 32, 65 and -1 come back unchanged.
        /// </summary>
        private short checkV1channel(short channel)
        {
            // if channel > 32 and <= 64 then add 68

            if (channel > 32 && channel <= 64)
                return (short)(channel + 68);
            else
                return channel;
        }

        /// <summary>
        /// Stores the caller's array itself rather than a copy, so later changes through either
        /// reference affect this head; there is no length check, and the rest of the class reads
        /// indices 0 and 1.
        /// </summary>
        public void setChannels(bool bUpper, short[] channel)
        {

            if (bUpper)
            {
                channelUpper = channel;
            }
            else
            {
                channelLower = channel;
            }
        }

        /// <summary>
        /// Moves head-local points by posn, mirroring X about lFlippedWidth when it is non-zero;
        /// with width 500, posn (10,0) and x 120, the result x is 390. The input array is only
        /// read, despite the ref.
        /// </summary>
        private Point[] adjustPoints(ref Point[] points, Point posn)
        {
            Point[] retVal = new Point[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                if (lFlippedWidth == 0L)
                {
                    retVal[i] = new Point(posn.X + points[i].X, posn.Y + points[i].Y);
                }
                else
                {
                    retVal[i] = new Point(Convert.ToInt32(posn.X + (lFlippedWidth - points[i].X)), posn.Y + points[i].Y);
                }
            }
            return retVal;
        }

        /// <summary>
        /// True when an inner list of onList contains an entry equal, by HeadIntensity's own
        /// equality, to a probe built from channel c with intensity 100 and empty text; a null
        /// onList gives false.
        /// </summary>
        private bool checkChannel(int c, List<List<PatternData.PhaseChannelData.HeadIntensity>> onList)
        {
            if (onList != null)
            {
                foreach (var currentOn in onList)
                {
                    if (currentOn.Contains(new PatternData.PhaseChannelData.HeadIntensity(c, Convert.ToByte(100), "")))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A negative adjustment darkens by scaling each component by 1 + adjustment; zero or
        /// positive lightens toward 255 by that fraction. With fadeOff 0.9, pure red (255,0,0)
        /// becomes (255,230,230), since 229.5 rounds to the even 230. Alpha is kept.
        /// </summary>
        private Color AdjustColor(Color color, float adjustment)
        {
            float r = color.R;
            float g = color.G;
            float b = color.B;
            if (adjustment < 0)
            {
                adjustment = adjustment + 1;
                r *= adjustment;
                g *= adjustment;
                b *= adjustment;
            }
            else
            {
                r = r + ((255f - r) * adjustment);
                g = g + ((255f - g) * adjustment);
                b = b + ((255f - b) * adjustment);
            }

            return Color.FromArgb(color.A, Convert.ToInt32(r), Convert.ToInt32(g), Convert.ToInt32(b));
        }

        /// <summary>
        /// Paints the head onto b at startPosition. When not animating, every coloured section is
        /// drawn; while animating, a section is drawn only if its channel is on in onList, and
        /// faded if bOn is false. bForceOff draws every section faded. It also records the label
        /// and split-half boxes that within and editChannel read, and highlightList and masklist
        /// must be non-null whenever a label is drawn.
        /// </summary>
        public void drawHead(Bitmap b, Point startPosition, List<PatternData.PhaseChannelData.HeadIntensity> highlightList, List<PatternData.PhaseChannelData.HeadIntensity> masklist, List<List<PatternData.PhaseChannelData.HeadIntensity>> onList, bool Hovering, bool isAnimated, bool bOn, bool bForceOff = false, bool bChannelsOff = false, List<Int16> phaseList = null)
        {
            using (Graphics gph = Graphics.FromImage(b))
            {
                // Resetting the shared tools stops colours from an earlier call bleeding into this
                // one.
                sharedPen.Color = Color.Black;
                sharedBrush.Color = Color.Black;

                bool chanAOn = false;
                bool chanBOn = false;
                Point[] points = null;
                if (onList == null)
                {
                    onList = new List<List<PatternData.PhaseChannelData.HeadIntensity>>();
                }

                // Upper lens polygon in bitmap coordinates, also used as the fill shape for a
                // single-colour lens.
                Point[] p = adjustPoints(ref headPoints, startPosition);
                // A colour beyond the table is turned into off, and the field keeps that value
                // after the call.
                if (!((int)colour < headColours.Length))
                {
                    colour = ucPursuit.pursuitUpperHeadColours.off;
                    // drawing a head that's off
                }
                if (colour == ucPursuit.pursuitUpperHeadColours.off)
                {
                    // An off lens is only outlined in grey, and only while hovered and not
                    // animating.
                    if (!isAnimated & Hovering)
                    {
                        gph.DrawPolygon(sharedGreyPen, p);
                    }
                }
                else
                {
                    // chanAOn also gates the sign and single-colour branches below.
                    chanAOn = checkChannel(channelUpper[0], onList);
                    // A second colour in the table means a split lens, drawn as two halves.
                    if (headColours[(int)colour][1] != -1)
                    {
                        // draw the upper head
                        chanBOn = checkChannel(channelUpper[1], onList);
                        sharedPen.Color = Color.FromArgb(headColours[(int)colour][0]);
                        sharedBrush.Color = sharedPen.Color;
                        if ((((isAnimated & chanAOn) | !isAnimated) | bForceOff) == true)
                        {
                            if ((isAnimated && !bOn) | bForceOff)
                            {

                                sharedBrush.Color = AdjustColor(sharedBrush.Color, fadeOff);
                                sharedPen.Color = sharedBrush.Color;
                            }
                            Point[] p1 = { headPoints[0], halfPoints[0], halfPoints[1], headPoints[3] };
                            p1 = adjustPoints(ref p1, startPosition);
                            // Box from the half's first to third corner; at rotation 0 this is its
                            // bounding rectangle, and within uses it to hit-test the half.
                            upperHeadBounds[0] = new RectangleF(p1[0].X, p1[0].Y, p1[2].X - p1[0].X, p1[2].Y - p1[0].Y);
                            gph.FillPolygon(sharedBrush, p1);
                            gph.DrawPolygon(sharedPen, p1);
                            if (channelUpper[0] != 0)
                            {
                                Point[] p1c = { channelPointUpper[1] };
                                channelUpperBounds[0] = drawChannel(gph, channelUpper[0].ToString(), adjustPoints(ref p1c, startPosition)[0], highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], Convert.ToByte(100), "")), masklist.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], Convert.ToByte(100), "")), false, bChannelsOff, phaseList);
                            }
                        }
                        if ((((isAnimated & chanBOn) | !isAnimated) | bForceOff) == true)
                        {
                            sharedPen.Color = Color.FromArgb(headColours[(int)(byte)colour][1]);
                            sharedBrush.Color = sharedPen.Color;
                            if ((isAnimated && !bOn) | bForceOff)
                            {
                                sharedBrush.Color = AdjustColor(sharedBrush.Color, fadeOff);
                                sharedPen.Color = sharedBrush.Color;
                            }
                            Point[] p2 = { halfPoints[0], headPoints[1], headPoints[2], halfPoints[1] };
                            p2 = adjustPoints(ref p2, startPosition);
                            upperHeadBounds[1] = new RectangleF(p2[0].X, p2[0].Y, p2[2].X - p2[0].X, p2[2].Y - p2[0].Y);
                            gph.FillPolygon(sharedBrush, p2);
                            gph.DrawPolygon(sharedPen, p2);
                            if (channelUpper[1] != 0)
                            {
                                Point[] p2c = { channelPointUpper[2] };
                                channelUpperBounds[1] = drawChannel(gph, channelUpper[1].ToString(), adjustPoints(ref p2c, startPosition)[0], highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[1], Convert.ToByte(100), "")), masklist.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[1], Convert.ToByte(100), "")), false, bChannelsOff, phaseList);
                            }
                        }
                        // The marker is drawn once over both halves, even when neither half passed
                        // its channel check.
                        Point[] pSAE = { SAEpoint };
                        drawSAE(gph, adjustPoints(ref pSAE, startPosition)[0]);
                    }
                    else
                    {
                        // Sign mode only applies for index -1 or 2; with bSignOn set and any other
                        // index, nothing is drawn for the upper lens.
                        if (bSignOn && (index == -1 || index == 2))
                        {
                            p = adjustPoints(ref signPoints, startPosition);
                            var c = Color.FromArgb(headColours[(int)colour][0]);
                            // A white sign colour is drawn as black.
                            if (colour == ucPursuit.pursuitUpperHeadColours.white)
                                c = Color.Black;
                            // Inverted gives a coloured fill with white outline and text;
                            // otherwise the fill is white, the text coloured, and the grey pen is
                            // widened to 3 pixels, a width it keeps for later grey outlines.
                            if (bInvert)
                            {
                                sharedBrush.Color = c;
                                sharedPen.Color = Color.White;
                            }
                            else
                            {
                                sharedBrush.Color = Color.White;
                                sharedPen.Color = c;
                                sharedGreyPen.Width = 3; // chevron need bigger edge
                            }
                            if ((((isAnimated & chanAOn) | !isAnimated) | bForceOff) == true)
                            {
                                // Text boxes are axis-aligned, the size of the sign, and anchored
                                // at the first sign corner, or at the third for index -1; rotation
                                // does not apply to them.
                                Rectangle parkRect = new Rectangle(p[0], signSize);
                                if (index == -1) parkRect = new Rectangle(p[2], signSize);
                                // For index -1 a second box, 402 pixels higher, is filled before
                                // any fading and gets the same text.
                                Rectangle parkRect2 = new Rectangle(parkRect.X, parkRect.Y - 402, parkRect.Width, parkRect.Height);
                                if (index == -1)
                                {
                                    gph.FillRectangle(sharedBrush, parkRect2);
                                    gph.DrawRectangle(sharedPen, parkRect2);
                                }
                                if ((isAnimated && !bOn) | bForceOff)
                                    sharedBrush.Color = AdjustColor(sharedBrush.Color, fadeOff);
                                gph.FillPolygon(sharedBrush, p);
                                gph.DrawPolygon(bInvert ? sharedPen : sharedGreyPen, p);
                                // Flipping the X axis about 0 would put the text off the bitmap,
                                // so the box X is negated and moved by its width: X 100 with width
                                // 262 becomes -362, which maps back to 100..362 and shows mirrored
                                // text in the same place.
                                if (bMirror)
                                {
                                    gph.ScaleTransform(-1, 1);
                                    parkRect.X = -parkRect.X - parkRect.Width;
                                }
                                // Text takes the outline colour: white when inverted, the sign
                                // colour otherwise.
                                sharedBrush.Color = sharedPen.Color;
                                if (index == -1)
                                {
                                    if (bMirror)
                                    {
                                        parkRect2.X = -parkRect2.X - parkRect2.Width;
                                    }
                                    gph.DrawString(signText, signFont, sharedBrush, parkRect2, sharedStringFormat);
                                }
                                gph.DrawString(signText, signFont, sharedBrush, parkRect, sharedStringFormat);
                                // The reset has to come before the label is drawn, or the label
                                // would be mirrored too.
                                gph.ResetTransform();

                                if (channelUpper[0] != 0)
                                {
                                    Point[] p1c = { channelPointSign };
                                    channelUpperBounds[0] = drawChannel(gph, channelUpper[0].ToString(), adjustPoints(ref p1c, startPosition)[0], highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], Convert.ToByte(100), "")), masklist.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], Convert.ToByte(100), "")), false, bChannelsOff, phaseList);
                                }
                            }
                        }
                        else
                        {
                            // Plain single-colour lens. Enum value 0, whose table row is white,
                            // animates as pure white and always gets a grey outline; a faded white
                            // lens turns light grey, because lightening white leaves it unchanged.
                            if (!bSignOn)
                            {
                                if ((((isAnimated & chanAOn) | !isAnimated) | bForceOff) == true)
                                {
                                    sharedBrush.Color = isAnimated && (byte)colour == 0 ? Color.White : Color.FromArgb(headColours[(int)colour][0]);
                                    sharedPen.Color = (byte)colour == 0 ? Color.Gray : sharedBrush.Color;
                                    if ((isAnimated && !bOn) | bForceOff)
                                    {
                                        if (colour == ucPursuit.pursuitUpperHeadColours.white)
                                        {
                                            sharedBrush.Color = Color.LightGray;
                                            sharedPen.Color = sharedBrush.Color;
                                        }
                                        else
                                        {
                                            sharedBrush.Color = AdjustColor(sharedBrush.Color, fadeOff);
                                            sharedPen.Color = sharedBrush.Color;
                                        }
                                    }
                                    gph.FillPolygon(sharedBrush, p);
                                    gph.DrawPolygon(sharedPen, p);

                                    Point[] p1 = { SAEpoint };
                                    drawSAE(gph, adjustPoints(ref p1, startPosition)[0]);

                                    if (channelUpper[0] != 0)
                                    {
                                        Point[] p1c = { channelPointUpper[0] };
                                        channelUpperBounds[0] = drawChannel(gph, channelUpper[0].ToString(), adjustPoints(ref p1c, startPosition)[0], highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], Convert.ToByte(100), "")), masklist.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], Convert.ToByte(100), "")), false, bChannelsOff, phaseList);
                                    }
                                }
                            }
                        }
                    }
                }
                // Lower lens: with no colour only a hover outline is drawn; otherwise its channel
                // is checked against onList, reusing chanBOn.
                if (LowerColour == 0x0)
                {
                    if (!isAnimated & Hovering)
                    {
                        Point[] p2 = { lowerLensPoints[0], lowerLensPoints[1], lowerLensPoints[3], lowerLensPoints[4] };
                        p = adjustPoints(ref p2, startPosition);
                        gph.DrawPolygon(sharedGreyPen, p);
                    }
                }
                else
                {
                    chanBOn = checkChannel(channelLower[0], onList);
                    // An undefined byte value draws neither the lower lens nor its label.
                    if (Enum.IsDefined(typeof(ucPursuit.pursuitLowerHeadColours), (byte)LowerColour))
                    {
                        sharedPen.Color = Color.Black;
                        if ((((isAnimated & chanBOn) | !isAnimated) | bForceOff) == true)
                        {
                            // Colours come from headColours rows: white, orange for Amber, red,
                            // blue, and green for any other defined value. Raw value 1 gets a grey
                            // outline and fades to light grey.
                            switch (LowerColour)
                            {
                                case (byte)ucPursuit.pursuitLowerHeadColours.White:
                                    sharedBrush.Color = isAnimated ? Color.White : Color.FromArgb(headColours[0][0]);
                                    break;
                                case (byte)ucPursuit.pursuitLowerHeadColours.Amber:
                                    sharedBrush.Color = Color.FromArgb(headColours[3][0]);
                                    break;
                                case (byte)ucPursuit.pursuitLowerHeadColours.Red:
                                    sharedBrush.Color = Color.FromArgb(headColours[1][0]);
                                    break;
                                case (byte)ucPursuit.pursuitLowerHeadColours.Blue:
                                    sharedBrush.Color = Color.FromArgb(headColours[2][0]);
                                    break;
                                default:
                                    sharedBrush.Color = Color.FromArgb(headColours[6][0]);
                                    break;
                            }
                            sharedPen.Color = (LowerColour == 0x1) ? Color.Gray : sharedBrush.Color;
                            if ((isAnimated && !bOn) | bForceOff)
                            {
                                sharedBrush.Color = (LowerColour == 0x1) ? Color.LightGray : AdjustColor(sharedBrush.Color, fadeOff);
                                sharedPen.Color = sharedBrush.Color;
                            }
                            // Only the outer rectangle of the strip is filled; the midpoints at 2
                            // and 5 serve as label anchors.
                            Point[] p2 = { lowerLensPoints[0], lowerLensPoints[1], lowerLensPoints[3], lowerLensPoints[4] };
                            p = adjustPoints(ref p2, startPosition);
                            gph.FillPolygon(sharedBrush, p);
                            gph.DrawPolygon(sharedPen, p);

                            if (channelLower[0] != 0)
                            {
                                Point[] p1 = { channelPointLower[0] };
                                channelLowerBounds[0] = drawChannel(gph, channelLower[0].ToString(), adjustPoints(ref p1, startPosition)[0], highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelLower[0], Convert.ToByte(100), "")), masklist.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelLower[0], Convert.ToByte(100), "")), false, bChannelsOff, phaseList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Classifies a click at location on this head drawn at startPoint and scaled by scaleby.
        /// The polygon tests run first, with later matches replacing earlier ones, so the upper
        /// lens or sign beats the lower lens. Only when no polygon matched are the label and half
        /// boxes from the last drawHead tested: lower label first, then upper, so an upper hit
        /// wins. Returns off if nothing matched.
        /// </summary>
        public ucPursuit.pursuitClickArea within(Point startPoint, Point location, decimal scaleby)
        {
            ucPursuit.pursuitClickArea retVal = ucPursuit.pursuitClickArea.off;
            // Rectangle from the upper lens edge out to the outer edge of the lower strip, so the
            // 5 pixel gap between them also counts as lower.
            if (isWithinPolygon(getActualPoints(startPoint, scaleby, new Point[]{headPoints[0], lowerLensPoints[1], lowerLensPoints[3],
            headPoints[1]}), location))
            {
                retVal = ucPursuit.pursuitClickArea.lower;
            }
            // Single-LED covers an off or one-colour upper lens; any other value is a split head
            // with separate left and right halves.
            bool singleLED = colour == ucPursuit.pursuitUpperHeadColours.off | (colour == ucPursuit.pursuitUpperHeadColours.amber | colour == ucPursuit.pursuitUpperHeadColours.black | colour == ucPursuit.pursuitUpperHeadColours.blue | (byte)colour == 0 | colour == ucPursuit.pursuitUpperHeadColours.green | colour == ucPursuit.pursuitUpperHeadColours.red) | colour == ucPursuit.pursuitUpperHeadColours.white;
            if (bSignOn)
            {
                // Signs can only be hit for index -1 or 2, as in drawHead.
                if (index == -1 || index == 2)
                if (isWithinPolygon(getActualPoints(startPoint, scaleby, signPoints), location))
                {
                    retVal = ucPursuit.pursuitClickArea.sign;
                }
            }
            else
            {
                if (isWithinPolygon(getActualPoints(startPoint, scaleby, headPoints), location))
                {
                    retVal = ucPursuit.pursuitClickArea.upper;
                    if (!singleLED)
                    {
                        if (isWithinPolygon(getActualPoints(startPoint, scaleby, new Point[]{ headPoints[0], halfPoints[0], halfPoints[1],
                        headPoints[3] }), location))
                        {
                            retVal = ucPursuit.pursuitClickArea.upperLEDLeft;
                        }
                        else
                            retVal = ucPursuit.pursuitClickArea.upperLEDRight;
                    }
                }
            }
            if (retVal == ucPursuit.pursuitClickArea.off)
            {
                if (Enum.IsDefined(typeof(ucPursuit.pursuitLowerHeadColours), LowerColour))
                {
                    // Recorded boxes are already in bitmap coordinates, so origin (0,0) is passed:
                    // it adds no offset and makes getActualPoints skip the mirror.
                    if (isWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(channelLowerBounds[0])), location))
                    {
                        retVal = ucPursuit.pursuitClickArea.lowerChannel;
                    }
                }
                if (colour != ucPursuit.pursuitUpperHeadColours.off)
                {
                    if (singleLED)
                    {
                        if (isWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(channelUpperBounds[0])), location))
                        {
                            retVal = ucPursuit.pursuitClickArea.upperChannel;
                        }
                    }
                    else
                    {
                        // For split heads, either the label box or the half box selects a side,
                        // and the left side is tested first.
                        if (isWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(channelUpperBounds[0])), location) | isWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(upperHeadBounds[0])), location))
                        {
                            retVal = ucPursuit.pursuitClickArea.upperChannelLeft;
                        }
                        else if (isWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(channelUpperBounds[1])), location) | isWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(upperHeadBounds[1])), location))
                        {
                            retVal = ucPursuit.pursuitClickArea.upperChannelright;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Tests against the filled area of a temporary GraphicsPath, which is disposed after the
        /// check.
        /// </summary>
        private bool isWithinPolygon(Point[] polygonPoints, Point location)
        {
            bool retVal = false;
            using (var gp = new GraphicsPath())
            {
                gp.AddPolygon(polygonPoints);
                retVal = gp.IsVisible(location);
            }
            return retVal;
        }



        /// <summary>
        /// Corners in the order top-left, top-right, bottom-right, bottom-left, each rounded to the
        /// nearest integer, giving the four points getActualPoints expects.
        /// </summary>
        public Point[] GetAllPoints(RectangleF r)
        {

            return new[] { new Point(Convert.ToInt32(r.Left), Convert.ToInt32(r.Top)),

    new Point(Convert.ToInt32(r.Right), Convert.ToInt32(r.Top)),

    new Point(Convert.ToInt32(r.Right), Convert.ToInt32(r.Bottom)),

    new Point(Convert.ToInt32(r.Left), Convert.ToInt32(r.Bottom))
};
        }

        /// <summary>
        /// Maps the first four points of bounds into PictureBox pixels: add startPoint, mirror X
        /// about lFlippedWidth unless startPoint is (0,0), then multiply by scaleBy. Without
        /// mirroring, start (10,20), scale 0.5 and point (120,25) give (65,22), since 22.5 rounds
        /// to even. bounds must hold at least four points; extra points are ignored.
        /// </summary>
        public Point[] getActualPoints(Point startPoint, decimal scaleBy, Point[] bounds)
        {
            Point[] retVal = new Point[4];

            for (short i = 0; i < retVal.Length; i++)
            {

                // Origin (0,0) marks boxes already placed by drawHead, which must not be mirrored
                // a second time.
                if (lFlippedWidth == 0L || startPoint.X == 0 && startPoint.Y == 0)
                {
                    retVal[i].X = Convert.ToInt32((startPoint.X + bounds[i].X) * scaleBy);
                }
                else
                {
                    retVal[i].X = Convert.ToInt32((startPoint.X + (lFlippedWidth - bounds[i].X)) * scaleBy);
                }
                retVal[i].Y = Convert.ToInt32((startPoint.Y + bounds[i].Y) * scaleBy);

            }

            return retVal;
        }

        /// <summary>
        /// Opens the shared spinner over the label for iType, sized from the recorded label box
        /// times scaleBy, and loads the current channel. Handlers are attached on every call and
        /// only detached in EditChannelComplete, so each open has to end in a Leave before the
        /// next. The sign uses the first upper label box because drawHead stores the sign label
        /// there.
        /// </summary>
        public void editChannel(PictureBox pb, decimal scaleBy, ucPursuit.pursuitClickArea iType)
        {
            t.Leave += EditChannelComplete;
            t.KeyDown += editChannelKeyDown;
            t.Tag = iType;
            // Range -1 to 932, where -1 is the unassigned value used across this class.
            t.Minimum = -1;
            t.Maximum = 932;
            t.DecimalPlaces = 0;
            t.MinimumSize = new Size(40, 20);
            Point[] points = null;
            switch (iType)
            {
                case ucPursuit.pursuitClickArea.lower:
                case ucPursuit.pursuitClickArea.lowerChannel:
                    points = getActualPoints(new Point(0, 0), scaleBy, GetAllPoints(channelLowerBounds[0]));
                    t.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(channelLowerBounds[0].Width * (float)scaleBy), Convert.ToInt32(channelLowerBounds[0].Height * (float)scaleBy));
                    t.Value = channelLower[0];
                    break;
                case ucPursuit.pursuitClickArea.upper:
                case ucPursuit.pursuitClickArea.upperChannel:
                    points = getActualPoints(new Point(0, 0), scaleBy, GetAllPoints(channelUpperBounds[0]));
                    t.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(channelUpperBounds[0].Width * (float)scaleBy), Convert.ToInt32(channelUpperBounds[0].Height * (float)scaleBy));
                    t.Value = channelUpper[0];
                    break;
                case ucPursuit.pursuitClickArea.lowerChannelLeft:
                    points = getActualPoints(new Point(0, 0), scaleBy, GetAllPoints(channelLowerBounds[0]));
                    t.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(channelLowerBounds[0].Width * (float)scaleBy), Convert.ToInt32(channelLowerBounds[0].Height * (float)scaleBy));
                    t.Value = channelLower[0];
                    break;
                case ucPursuit.pursuitClickArea.lowerChannelright:
                    points = getActualPoints(new Point(0, 0), scaleBy, GetAllPoints(channelLowerBounds[1]));
                    t.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(channelLowerBounds[1].Width * (float)scaleBy), Convert.ToInt32(channelLowerBounds[1].Height * (float)scaleBy));
                    t.Value = channelLower[1];
                    break;
                case ucPursuit.pursuitClickArea.sign:
                case ucPursuit.pursuitClickArea.upperChannelLeft:
                    points = getActualPoints(new Point(0, 0), scaleBy, GetAllPoints(channelUpperBounds[0]));
                    t.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(channelUpperBounds[0].Width * (float)scaleBy), Convert.ToInt32(channelUpperBounds[0].Height * (float)scaleBy));
                    t.Value = channelUpper[0];
                    break;
                case ucPursuit.pursuitClickArea.upperChannelright:
                    points = getActualPoints(new Point(0, 0), scaleBy, GetAllPoints(channelUpperBounds[1]));
                    t.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(channelUpperBounds[1].Width * (float)scaleBy), Convert.ToInt32(channelUpperBounds[1].Height * (float)scaleBy));
                    t.Value = channelUpper[1];
                    break;
            }
            // An unassigned channel opens as an empty box rather than -1; EditChannelComplete
            // turns empty back into -1.
            if (t.Value < 0)
            {
                t.Text = "";
            }
            t.Visible = true;
            pb.Controls.Add(t);
            t.Focus();
            t.Select(0, Strings.Len(t.Value));

        }

        /// <summary>
        /// Enter moves focus to the parent, which raises Leave and so commits the edit through
        /// EditChannelComplete; suppressing the key press keeps it from reaching the control.
        /// </summary>
        private void editChannelKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                ((NumericUpDown)sender).Parent.Focus();
            }
        }

        /// <summary>
        /// Maps a click area to the channel it refers to; each LED half and label side picks its
        /// own slot, and any other area, including off, returns -1.
        /// </summary>
        public short getChannelNumber(ucPursuit.pursuitClickArea within)
        {

            switch (within)
            {
                case ucPursuit.pursuitClickArea.lower:
                case ucPursuit.pursuitClickArea.lowerChannel:
                case ucPursuit.pursuitClickArea.lowerChannelLeft:
                    return channelLower[0];
                case ucPursuit.pursuitClickArea.lowerChannelright:
                    return channelLower[1];
                case ucPursuit.pursuitClickArea.upperChannelLeft:
                case ucPursuit.pursuitClickArea.upperLEDLeft:
                    return channelUpper[0];
                case ucPursuit.pursuitClickArea.upperChannelright:
                case ucPursuit.pursuitClickArea.upperLEDRight:
                    return channelUpper[1];
                case ucPursuit.pursuitClickArea.upper:
                case ucPursuit.pursuitClickArea.sign:
                case ucPursuit.pursuitClickArea.upperChannel:
                    return channelUpper[0];
            }
            return -1;
        }

        /// <summary>
        /// Commits the spinner: empty, -1 and 0 become -1, and any other value goes through
        /// Utilities.MakeValidChannelNumber. The value is written to the slot named by the Tag set
        /// in editChannel. After that the channels are normalised, SomethingChanged fires, and the
        /// spinner is hidden with its handlers removed.
        /// </summary>
        private void EditChannelComplete(object sender, EventArgs e)
        {
            // The sender is the shared spinner; this local hides the field of the same name.
            NumericUpDown t = (NumericUpDown)sender;
            Int16 i = 0;
            if (string.IsNullOrEmpty(t.Text) | t.Text == "-1" | t.Text == "0")
            {
                i = -1;
            }
            else
            {
                i = Utilities.MakeValidChannelNumber(t.Value.ToString());
            }
            switch ((ucPursuit.pursuitClickArea)t.Tag)
            {
                case ucPursuit.pursuitClickArea.lower:
                case ucPursuit.pursuitClickArea.lowerChannel:
                    channelLower[0] = i;
                    break;
                case ucPursuit.pursuitClickArea.lowerChannelLeft:
                    channelLower[0] = i;
                    break;
                case ucPursuit.pursuitClickArea.lowerChannelright:
                    channelLower[1] = i;
                    break;
                case ucPursuit.pursuitClickArea.upperChannelLeft:
                    channelUpper[0] = i;
                    break;
                case ucPursuit.pursuitClickArea.upperChannelright:
                    channelUpper[1] = i;
                    break;
                case ucPursuit.pursuitClickArea.upper:
                case ucPursuit.pursuitClickArea.sign:
                case ucPursuit.pursuitClickArea.upperChannel:
                    channelUpper[0] = i;
                    break;
            }
            // Records the value entered; after normalisation it may sit in a different slot from
            // the one edited.
            lastChannelEdited = i;
            headChangedCheckChannel();
            OnSomethingChanged(e);

            t.Parent.Focus();
            t.Visible = false;
            t.Leave -= EditChannelComplete;
            t.KeyDown -= editChannelKeyDown;
        }

        /// <summary>
        /// Last value committed by EditChannelComplete, -1 when unassigned; left out of XML.
        /// </summary>
        [XmlIgnore()]
        internal short lastChannelEdited = 0;

        /// <summary>
        /// Raised after a channel edit is committed; being a public field, any caller can replace
        /// or clear its handler list.
        /// </summary>
        [XmlIgnore()]
        public EventHandler<EventArgs> SomethingChanged;
        /// <summary>
        /// Copying the delegate to a local means a handler removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        protected void OnSomethingChanged(EventArgs e)
        {
            var handler = SomethingChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Draws the marker at loc, rotated to follow the head unless the head is horizontal; with
        /// bSAE true the path stays empty and nothing is drawn.
        /// </summary>
        private void drawSAE(Graphics grp, Point loc)
        {
            using (GraphicsPath gPath = new GraphicsPath())
            {
                using (var smatrix = new Matrix())
                {
                    grp.SmoothingMode = SmoothingMode.AntiAlias;
                    if (!bSAE)
                    {
                        gPath.AddString("ECE", ffArial, 1, 16f, loc, sharedStringFormat);

                    }
                    // Rotation in whole degrees, taken as absolute: π/4 gives 45, which becomes
                    // -45 unmirrored; 225 becomes 45 unmirrored and 315 mirrored; other angles,
                    // such as 90, are used as they are.
                    int rotAngle = Convert.ToInt32(Math.Abs((double)rotation * 180 / Math.PI));
                    if (rotAngle != 0 && rotAngle != 180)
                    {
                        if (lFlippedWidth == 0L)
                        {
                            if (Math.Abs(rotAngle) == 45)
                            {
                                rotAngle -= 90;
                            }
                            if (Math.Abs(rotAngle) == 225)
                            {
                                rotAngle -= 180;
                            }
                        }
                        else
                        {
                            //upper
                            if (Math.Abs(rotAngle) == 225)
                            {
                                rotAngle += 90;
                            }
                        }
                        smatrix.RotateAt(rotAngle, loc);
                        gPath.Transform(smatrix);
                    }
                    // The outline goes down first and the white fill over it, so only the outer
                    // half of the 3 pixel stroke shows.
                    grp.DrawPath(new Pen(Brushes.Black, 3), gPath);
                    grp.FillPath(Brushes.White, gPath);
                }
            }
        }

        /// <summary>
        /// Draws a channel number centred at loc and returns its bounds, padded 5 pixels on each
        /// side, in bitmap coordinates for hit-testing and placing the editor. bChannelsOff or an
        /// empty string draws nothing and returns an empty rectangle.
        /// </summary>
        public RectangleF drawChannel(Graphics grp, string str, Point loc, bool highlighted, bool masked, bool drawDot, bool bChannelsOff, List<short> PhaseList, bool isChannelGuide = false)
        {
            RectangleF parkRect = new RectangleF();
            if (bChannelsOff == true)
            {
                return parkRect;
            }
            else if (str?.Length == 0)
            {
                return parkRect;
            }
            else
            {
                using (GraphicsPath gPath = new GraphicsPath())
                {
                    grp.SmoothingMode = SmoothingMode.AntiAlias;
                    string numToDraw = str;
                    float fLen = isChannelGuide ? 20 : 24;
                    // -1 is drawn as a filled dot glyph instead of a number.
                    if (numToDraw == "-1")
                    {
                        numToDraw = "⬤";
                    }
                    // A three-character number draws its last two characters at full size and its
                    // first at a size 10 smaller, moved left and down: for 108 at size 24, 08 is
                    // centred at loc and 1 at (loc.X - 18, loc.Y + 3).
                    gPath.AddString(numToDraw.Length == 3 ? numToDraw.Substring(1) : numToDraw, ffArial, 1, fLen, loc, sharedStringFormat);

                    if (numToDraw.Length == 3)
                    {
                        gPath.AddString(numToDraw[0].ToString() ?? "", ffArial, 1, fLen - 10f, new Point(loc.X - (int)fLen + 6, loc.Y + 3), sharedStringFormat);
                    }

                    parkRect = gPath.GetBounds();
                    parkRect.X -= 5f;
                    parkRect.Y -= 5f;
                    parkRect.Width += 10f;
                    parkRect.Height += 10f;
                    // Label styles: highlighted gets a yellow fill with a black outline unless
                    // PhaseList sets another state; masked gets white text outlined in black;
                    // otherwise black text with a white halo.
                    if (drawDot == false)
                    {
                        if (highlighted)
                        {
                            if (PhaseList == null || PhaseList.Count == 0)
                            {
                                grp.DrawPath(new Pen(Brushes.Black, 5), gPath);
                                grp.FillPath(Brushes.Yellow, gPath);
                            }
                            else
                            {
                                // PhaseList is indexed by the channel number itself, so it needs
                                // more entries than the channel value; 1 gives yellow, 2 light
                                // green, and any other value yellow with a light green outline.
                                if (PhaseList[Convert.ToInt32(str)] == 1)
                                {
                                    grp.DrawPath(new Pen(Brushes.Black, 5), gPath);
                                    grp.FillPath(Brushes.Yellow, gPath);
                                }
                                else if (PhaseList[Convert.ToInt32(str)] == 2)
                                {
                                    grp.DrawPath(new Pen(Brushes.Black, 5), gPath);
                                    grp.FillPath(Brushes.LightGreen, gPath);
                                }
                                else
                                {
                                    grp.DrawPath(new Pen(Brushes.LightGreen, 5), gPath);
                                    grp.FillPath(Brushes.Yellow, gPath);
                                }
                            }
                        }
                        else
                        {
                            if (masked)
                            {
                                grp.DrawPath(new Pen(Brushes.Black, 5), gPath);
                                grp.FillPath(Brushes.White, gPath);
                            }
                            else
                            {
                                grp.DrawPath(new Pen(Brushes.White, 5), gPath);
                                grp.FillPath(Brushes.Black, gPath);
                            }
                        }
                    }
                    else
                    {
                        // Dot mode draws only the outline of the padded box, orange when
                        // highlighted and ghost white otherwise; drawHead always passes false
                        // here.
                        if (highlighted)
                        {
                            grp.DrawRectangle(animatePen, parkRect.X, parkRect.Y, parkRect.Width, parkRect.Height);
                        }
                        else
                        {
                            grp.DrawRectangle(animateOffPen, parkRect.X, parkRect.Y, parkRect.Width, parkRect.Height);
                        }
                    }
                }

                return parkRect;
            }
        }
    }
}
