/*
 * Models one lightbar head on a drawing canvas: it turns a start point, a rotation and fixed sizes
 * into polygons, paints them with channel labels onto a bitmap, hit-tests mouse positions and lets
 * the user edit the head's channel numbers in place. calculatePoints must run before drawing or
 * hit-testing, since drawLED and within read the polygons it builds. drawLED also stores the
 * screen rectangles of the drawn halves and channel labels in upperLEDBounds and
 * channelUpperBounds, and within and editChannel read those rectangles, so they reflect the most
 * recent draw. An edit flows from editChannel through the shared NumericUpDown to
 * EditChannelComplete, which validates the number, writes channelUpper, normalises it with
 * headChangedCheckChannel and raises SomethingChanged. The pens, brush and font are shared across
 * draws, so each branch sets their colours before use, and Dispose releases them.
 */
using Microsoft.VisualBasic;
using static RenveLix.PatternData;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using static RenveLix.Utilities;

namespace RenveLix
{
    /// <summary>
    /// Fields marked XmlAttribute are written as XML attributes, and other public fields such as
    /// startPoint and channelUpper are written as elements by XmlSerializer, while the private
    /// geometry arrays and drawing objects are not saved and must be rebuilt at runtime.
    /// </summary>
    [Serializable]
    public class vantageHeadConfig : IDisposable
    {

        /// <summary>
        /// Head number passed in as LEDindex; nothing in this class reads it back.
        /// </summary>
        [XmlAttribute]
        public short index = 0;

        /// <summary>
        /// Padding in pixels added to each side of a channel label's bounds in drawChannel, so the
        /// clickable rectangle also covers the 5-pixel outline drawn around the text.
        /// </summary>
        private const byte penThickness = 5;
        /// <summary>
        /// Zero draws the head as laid out; any other value mirrors X coordinates as lFlippedWidth
        /// minus x in AdjustPoints and getActualPoints and swaps the two colours of a double-sided
        /// head. Example: width 400 and point x 95 give 305 before the draw offset is added.
        /// </summary>
        [XmlAttribute]
        public long lFlippedWidth = 0;

        /// <summary>
        /// Origin of the head in canvas units; calculatePoints places LEDPoints[0] here, so
        /// changing it needs another calculatePoints call.
        /// </summary>
        public Point startPoint;

        /// <summary>
        /// Corners of the LED in the order origin, far end of the width, far end plus height,
        /// origin plus height; calculatePoints moves the last two inward by 20 at its end, making a
        /// trapezoid.
        /// </summary>
        Point[] LEDPoints;
        /// <summary>
        /// Copy of the corners taken before that inset and pulled in further (20 at the first two,
        /// 30 at the last two), used as the outline for Work-type and WorkOnly heads.
        /// </summary>
        Point[] LEDWorkPoints;

        /// <summary>
        /// Midpoints of the two long edges; together with the corners they split a two-lens head
        /// into left and right halves.
        /// </summary>
        Point[] halfPoints;
        /// <summary>
        /// Rectangle of signSize anchored at the head's origin, drawn and hit-tested instead of the
        /// LED while the sign is on.
        /// </summary>
        Point[] signPoints;

        /// <summary>
        /// Label position for a sign: centred along the sign's width, at the same height as the
        /// single-lens LED label.
        /// </summary>
        Point channelPointSign;

        /// <summary>
        /// Outline colours drawChannel uses when drawDot is set: orange for highlighted labels,
        /// near-white otherwise.
        /// </summary>
        readonly Pen animatePen = new Pen(Color.Orange, 4);
        readonly Pen animateOffPen = new Pen(Color.GhostWhite, 4);

        /// <summary>
        /// The brush and pens are reused for every fill and outline, so each drawing branch sets
        /// their Color before use; drawLED resets them to black on entry.
        /// </summary>
        private readonly SolidBrush sharedBrush = new SolidBrush(Color.Black);

        readonly Pen sharedPen = new Pen(Color.Black, 3);
        readonly Pen sharedGreyPen = new Pen(Color.Gray, 1);
        /// <summary>
        /// Font for the sign text, which a front sign draws twice.
        /// </summary>
        readonly Font signFont = new Font("Arial", 28, FontStyle.Bold);

        /// <summary>
        /// Centres text both ways on the given point or rectangle; drawChannel relies on this, so a
        /// label's loc is its centre.
        /// </summary>
        readonly StringFormat sharedStringFormat;
        readonly FontFamily ffArial = new FontFamily("Arial");

        /// <summary>
        /// ICE heads use the LED outline and warning channels 1-20; Work heads use the narrower
        /// LEDWorkPoints outline and channels 21-26.
        /// </summary>
        public enum VantageLEDtypes
        {
            ICE,
            Work
        }; // For identyfying V1 Strictly 32LEdS (no Vantage Pro 32L) and V2

        /// <summary>
        /// Channel for the left (or only) lens at index 0 and the right lens at index 1; -1 means
        /// no channel, and headChangedCheckChannel turns 0 into -1. Values above 99 carry a
        /// hundreds digit that the range checks strip off.
        /// </summary>
        public short[] channelUpper;

        /// <summary>
        /// Rectangles of the left and right halves recorded by the last drawLED of a two-lens head,
        /// already offset by the draw position; within scales them to catch clicks.
        /// </summary>
        readonly RectangleF[] upperLEDBounds = new RectangleF[2];
        /// <summary>
        /// Padded label rectangles returned by drawChannel during the last draw: index 0 holds the
        /// left, single-lens or sign label and index 1 the right label. They stay empty until a
        /// label has been drawn.
        /// </summary>
        readonly RectangleF[] channelUpperBounds = new RectangleF[2];

        /// <summary>
        /// Holds the accepted value after each successful edit, which is -1 when the edit cleared
        /// the channel.
        /// </summary>
        [XmlIgnore]
        internal short lastChannelEdited = 0; //So we can select its name easily in the objectListView
        /// <summary>
        /// Raised through OnSomethingChanged only after an edit has been accepted and normalised,
        /// so listeners see the final channel values.
        /// </summary>
        [XmlIgnore]
        public EventHandler<EventArgs> SomethingChanged;


        /// <summary>
        /// Width 413 and height 43; the long constructor takes 20 off the width for XLength heads.
        /// </summary>
        readonly Size signSize = new Size(413, 43);
        /// <summary>
        /// calculatePoints derives every LED corner, midpoint and label point from these 95 by 45
        /// units.
        /// </summary>
        readonly Size LEDSize = new Size(95, 45); // If you shrink this; V1 (32L) shapes display data is not redrawing to full size


        /// <summary>
        /// Index 0 is the label point of a single-lens head, 15 units past the second midpoint;
        /// indexes 1 and 2 sit a quarter of the width either side of it.
        /// </summary>
        readonly Point[] channelPointUpper = new Point[3]; // 1 for LEDLeft 2 for LEDright

        /// <summary>
        /// Centre of the uninset rectangle, the midpoint of its first and third corners.
        /// </summary>
        Point SAEpoint;

        /// <summary>
        /// calculatePoints converts this to double for every sine and cosine; 0 gives an
        /// axis-aligned head.
        /// </summary>
        [XmlAttribute]
        public decimal rotation = 0M; // in radians, is not rotatable in app - use flippedWidth.

        const short channelClickFuzzy = 5;

        /// <summary>
        /// Passed to AdjustColor to move a colour 90% of the way to white for parts shown as off
        /// during animation or when forced off.
        /// </summary>
        readonly float fadeOff = 0.9F;

        /// <summary>
        /// IsFrontSign and IsRearSign decide whether anything is drawn while bSignOn is set; a
        /// front sign also repeats its text higher up.
        /// </summary>
        [XmlAttribute]
        public bool IsFrontSign = false;
        [XmlAttribute]
        public bool IsRearSign = false;
        [XmlAttribute]
        public LightbarColours colour = LightbarColours.off;
        [XmlAttribute]
        public string signText = "";
        /// <summary>
        /// True fills the sign with the lens colour and writes white text; false fills it white and
        /// writes the text in the lens colour, or black for a white head.
        /// </summary>
        [XmlAttribute]
        public bool bInvert = true;
        /// <summary>
        /// Draws the sign text mirrored left to right.
        /// </summary>
        [XmlAttribute]
        public bool bMirror = false;
        /// <summary>
        /// Switches drawing and hit-testing from the LED shape to the sign shape and limits the
        /// channel to 21-26.
        /// </summary>
        [XmlAttribute]
        public bool bSignOn = false;
        /// <summary>
        /// Like the Work type, selects the LEDWorkPoints outline in drawLED; unlike it, it leaves
        /// the channel range at 1-20.
        /// </summary>
        [XmlAttribute]
        public bool WorkOnly = false;
        [XmlAttribute]
        public VantageLEDtypes LEDtype = VantageLEDtypes.ICE;
        [XmlAttribute]
        public bool bWork = false;

        /// <summary>
        /// Single editor control reused for every in-place channel edit; editChannel adds it to the
        /// picture box and EditChannelComplete hides it.
        /// </summary>
        readonly NumericUpDown t = new NumericUpDown();

        private bool isDisposed;

        /// <summary>
        /// Releases the shared pens, brush, string format, font and editor; the isDisposed flag
        /// makes later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!this.isDisposed)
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
            }
            this.isDisposed = true;
        }


        /// <summary>
        /// Creates only the centred string format; geometry and channel arrays are left for the
        /// caller or a deserialiser to fill in, and XmlSerializer needs a parameterless
        /// constructor.
        /// </summary>
        public vantageHeadConfig()
        {
            sharedStringFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        }
        /// <summary>
        /// Builds a ready-to-draw head: stores placement and flags, gives it two channel slots that
        /// start at 0, shortens the sign for XLength heads and computes all polygons.
        /// </summary>
        public vantageHeadConfig(Point position, decimal rotate, short LEDindex, bool IsFrontSign, bool IsRearSign, bool IsXLength, long flippedWidth, bool WorkOnly)
        {

            if (sharedStringFormat == null)
            {
                sharedStringFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            }

            this.WorkOnly = WorkOnly;



            channelUpper = new short[2];

            lFlippedWidth = flippedWidth;
            rotation = rotate;
            this.IsFrontSign = IsFrontSign;
            this.IsRearSign = IsRearSign;
            index = LEDindex;
            // The 20-unit cut must come before calculatePoints, which reads signSize for the sign
            // corners and label point.
            if (IsXLength) signSize.Width -= 20;

            startPoint = position;


            calculatePoints();
        }

        /// <summary>
        /// An off head never matches; the right channel counts only for the redblue colour, while
        /// the left channel counts for every lit colour.
        /// </summary>
        public bool channelMatch(short numberToCheck)
        {
            if (colour != LightbarColours.off)

            {
                if (channelUpper[0] == numberToCheck) return true;
                if (colour == LightbarColours.redblue) if (channelUpper[1] == numberToCheck) return true;
            }
            return false;
        }
        /// <summary>
        /// Rebuilds every shape from startPoint and rotation, stepping along the rotated width axis
        /// (cos r, sin r) and height axis (-sin r, cos r). With start (0,0) and rotation 0 it
        /// yields corners (0,0), (95,0), (95,45), (0,45), midpoints (48,0) and (48,45), and label
        /// points (48,60), (24,60) and (72,60); Convert.ToInt32 rounds halves to even, so 47.5
        /// becomes 48.
        /// </summary>
        public void calculatePoints()
        {
            LEDPoints = new Point[4];
            halfPoints = new Point[2];

            LEDPoints[0] = new Point(startPoint.X, startPoint.Y);
            LEDPoints[1] = new Point(Convert.ToInt32(LEDPoints[0].X + (LEDSize.Width * Math.Cos(Convert.ToDouble(rotation)))), Convert.ToInt32(LEDPoints[0].Y + (LEDSize.Width * Math.Sin(Convert.ToDouble(rotation)))));

            halfPoints[0] = new Point(Convert.ToInt32(LEDPoints[0].X + (LEDSize.Width / 2d * Math.Cos(Convert.ToDouble(rotation)))), Convert.ToInt32(LEDPoints[0].Y + (LEDSize.Width / 2d * Math.Sin(Convert.ToDouble(rotation)))));

            // Should calculate the closes possible point, working with 4 at a
            LEDPoints[2] = new Point(Convert.ToInt32(LEDPoints[1].X - (LEDSize.Height * Math.Sin(Convert.ToDouble(rotation)))), Convert.ToInt32(LEDPoints[1].Y + (LEDSize.Height * Math.Cos(Convert.ToDouble(rotation)))));
            // Sin(-r) equals -sin r, so this is the same perpendicular step as for the previous
            // corner, closing the rectangle.
            LEDPoints[3] = new Point(Convert.ToInt32(LEDPoints[0].X + (LEDSize.Height * Math.Sin(Convert.ToDouble(-rotation)))), Convert.ToInt32(LEDPoints[0].Y + (LEDSize.Height * Math.Cos(Convert.ToDouble(-rotation)))));

            halfPoints[1] = new Point(Convert.ToInt32(LEDPoints[3].X + (LEDSize.Width / 2d * Math.Cos(Convert.ToDouble(rotation)))), Convert.ToInt32(LEDPoints[3].Y + (LEDSize.Width / 2d * Math.Sin(Convert.ToDouble(rotation)))));
            // ToArray copies the corners before their inset below, so in the example the work
            // outline becomes (20,0), (75,0), (65,45), (30,45).
            LEDWorkPoints = LEDPoints.ToArray();

            LEDWorkPoints[0].Offset((int)(20 * Math.Cos((double)rotation)), (int)(20 * Math.Sin((double)rotation)));
            LEDWorkPoints[1].Offset((int)(-20 * Math.Cos((double)rotation)), (int)(-20 * Math.Sin((double)rotation)));
            LEDWorkPoints[2].Offset((int)(-30 * Math.Cos((double)rotation)), (int)(-30 * Math.Sin((double)rotation)));
            LEDWorkPoints[3].Offset((int)(30 * Math.Cos((double)rotation)), (int)(30 * Math.Sin((double)rotation)));

            // Uses the third corner before its inset; in the example this is (47.5, 22.5), stored
            // as (48, 22).
            SAEpoint = new Point(Convert.ToInt32(LEDPoints[0].X + (LEDPoints[2].X - LEDPoints[0].X) / 2d), Convert.ToInt32(LEDPoints[0].Y + (LEDPoints[2].Y - LEDPoints[0].Y) / 2d));


            signPoints = new Point[4];

            signPoints[0] = LEDPoints[0];
            // The sign shares the LED's origin but spans 413 by 43, or 393 wide for XLength heads.
            signPoints[1] = new Point(Convert.ToInt32(LEDPoints[0].X + (signSize.Width * Math.Cos(Convert.ToDouble(rotation)))), Convert.ToInt32(LEDPoints[0].Y + (signSize.Width * Math.Sin(Convert.ToDouble(rotation)))));

            // Should calculate the closes possible point, working with 4 at a
            signPoints[2] = new Point(Convert.ToInt32(signPoints[1].X - (signSize.Height * Math.Sin(Convert.ToDouble(rotation)))), Convert.ToInt32(signPoints[1].Y + (signSize.Height * Math.Cos(Convert.ToDouble(rotation)))));
            signPoints[3] = new Point(Convert.ToInt32(LEDPoints[0].X + (signSize.Height * Math.Sin(Convert.ToDouble(-rotation)))), Convert.ToInt32(LEDPoints[0].Y + (signSize.Height * Math.Cos(Convert.ToDouble(-rotation)))));

            channelPointUpper[0] = new Point(Convert.ToInt32(halfPoints[1].X + 15 * Math.Sin(Convert.ToDouble(-rotation))), Convert.ToInt32(halfPoints[1].Y + 15 * Math.Cos(Convert.ToDouble(-rotation))));
            // Only X follows the rotation; Y is copied from the LED label point. In the example
            // this is (206, 60), since 206.5 rounds to the even 206.
            channelPointSign = new Point(Convert.ToInt32(startPoint.X + signSize.Width / 2d * Math.Cos(Convert.ToDouble(rotation))), channelPointUpper[0].Y);
            channelPointUpper[1] = new Point(Convert.ToInt32(channelPointUpper[0].X - (LEDSize.Width / 4d * Math.Cos(Convert.ToDouble(rotation)))), Convert.ToInt32(channelPointUpper[0].Y - (LEDSize.Width / 4d * Math.Sin(Convert.ToDouble(rotation)))));
            channelPointUpper[2] = new Point(Convert.ToInt32(channelPointUpper[0].X + (LEDSize.Width / 4d * Math.Cos(Convert.ToDouble(rotation)))), Convert.ToInt32(channelPointUpper[0].Y + (LEDSize.Width / 4d * Math.Sin(Convert.ToDouble(rotation)))));

            // The last two corners move inward only after the sign, midpoints, SAE point and label
            // points were taken from the plain rectangle; in the example LEDPoints becomes (0,0),
            // (95,0), (75,45), (20,45).
            LEDPoints[2].Offset((int)(-20 * Math.Cos((double)rotation)), (int)(-20 * Math.Sin((double)rotation)));
            LEDPoints[3].Offset((int)(20 * Math.Cos((double)rotation)), (int)(20 * Math.Sin((double)rotation)));


            // Channels 33 to 64 move up by 68 into 101-132, so 40 becomes 108; values above 64 are
            // left alone, so repeated calls never shift a channel twice. channelUpper must already
            // hold two entries here.
            channelUpper[0] = CheckV1channel(channelUpper[0]);
            channelUpper[1] = CheckV1channel(channelUpper[1]);


        }
        private short CheckV1channel(short channel)
        {
            if (channel > 32 && !(channel > 64))
                return (short)(channel + 68);
            else
                return channel;
        }
        /// <summary>
        /// Stores the caller's array itself rather than a copy, so later changes through either
        /// reference are shared; other methods read index 1, so it needs two entries.
        /// </summary>
        public void setChannels(short[] channel)
        {
            channelUpper = channel;

        }

        /// <summary>
        /// Returns a new array of the points moved by posn, mirroring each X as lFlippedWidth minus
        /// x first when a flip width is set; the ref argument is only read. Example: flip width
        /// 400, x 95 and posn.X 10 give 315.
        /// </summary>
        private Point[] AdjustPoints(ref Point[] points, Point posn)
        {
            Point[] p = new Point[points.Length];

            for (int i = 0; i < points.Length; i++)
            {
                if (lFlippedWidth == 0)
                {
                    p[i] = new Point(posn.X + points[i].X, posn.Y + points[i].Y);

                }
                else
                {
                    p[i] = new Point(Convert.ToInt32(posn.X + (lFlippedWidth - points[i].X)), posn.Y + points[i].Y);
                }

            }
            return p;
        }
        #region public functions 
        /// <summary>
        /// Searches every inner list of onList with Contains and a probe of intensity 100 and an
        /// empty name, so HeadIntensity's equality decides what counts as a match. A null onList
        /// reports off.
        /// </summary>
        private bool CheckChannel(int c, List<List<PatternData.PhaseChannelData.HeadIntensity>> onList)
        {
            if (onList != null) foreach (List<PatternData.PhaseChannelData.HeadIntensity> l in onList)
                    if (l.Contains(new PatternData.PhaseChannelData.HeadIntensity(c, 100, ""))) return true;

            return false;
        }
        /// <summary>
        /// Negative adjustments darken by scaling each channel by 1 + adjustment; zero or positive
        /// ones move each channel that fraction of the way to 255. With 0.9, red (255,0,0) becomes
        /// (255,230,230) because 229.5 rounds to the even 230, while white stays white; alpha is
        /// kept.
        /// </summary>
        private Color AdjustColor(Color color, float adjustment)
        {
            float R = (float)(color.R);
            float G = (float)(color.G);
            float B = (float)(color.B);

            if (adjustment < 0)
            {
                adjustment = 1 + adjustment;
                R = R * adjustment;
                G = G * adjustment;
                B = B * adjustment;
            }
            else
            {
                R = R + ((255 - R) * adjustment);
                G = G + ((255 - G) * adjustment);
                B = B + ((255 - B) * adjustment);
            }

            return Color.FromArgb(color.A, Convert.ToInt32(R), Convert.ToInt32(G), Convert.ToInt32(B));
        }

        /// <summary>
        /// Paints the head onto the bitmap at startPosition and records the bounds later used for
        /// hit testing. Without animation every lit part is drawn; with animation only parts whose
        /// channel is in onList are drawn, faded when bOn is false, and bForceOff draws every part
        /// faded. highlightList and masklist must be non-null whenever a channel label is drawn.
        /// </summary>
        public void drawLED(Bitmap b, Point startPosition, List<PatternData.PhaseChannelData.HeadIntensity> highlightList, List<PatternData.PhaseChannelData.HeadIntensity> masklist, List<List<PatternData.PhaseChannelData.HeadIntensity>> onList, bool Hovering, bool isAnimated, bool bOn, bool bForceOff = false, bool bChannelsOff = false,
            List<short> phaseList = null)
        {
            using (Graphics grp = Graphics.FromImage(b as Image))
            {
                // The shared pen and brush still hold whatever colour the previous head left in
                // them.
                sharedPen.Color = Color.Black;
                sharedBrush.Color = Color.Black;
                bool leftOn = false;
                bool rightOn = false;
                Point[] points = null;



                // A null onList is treated as nothing on, so animated parts are skipped.
                if (onList == null) onList = new List<List<PatternData.PhaseChannelData.HeadIntensity>>();
                // This outline serves the hover outline and the single-lens fill; two-lens heads
                // and signs build their own polygons below.
                Point[] actualPoints = (LEDtype == VantageLEDtypes.Work || WorkOnly) ? AdjustPoints(ref LEDWorkPoints, startPosition) : AdjustPoints(ref LEDPoints, startPosition);

                // An unknown colour is written back to the field as off, so the head stays off
                // after this draw.
                if (!LightbarColourReference.TryGetValue(colour, out Color[] colours)) // if for some reason the colour is bunk, poop, default to off
                {
                    colour = LightbarColours.off;
                    colours = LightbarColourReference[colour];
                }


                if (colour == LightbarColours.off)
                {

                    // An off head is invisible apart from a thin grey outline while hovering
                    // outside animation.
                    if (!isAnimated & Hovering) // kinda is hight lighting
                        grp.DrawPolygon(sharedGreyPen, actualPoints);
                }
                else
                {
                    leftOn = CheckChannel(channelUpper[0], onList);

                    // Two colours mean two lenses: each half is filled, outlined and labelled
                    // separately.
                    if (colours.Length > 1)  // Double-sided (Vantage LED only, V1 uses Heads)
                    {
                        rightOn = CheckChannel(channelUpper[1], onList);

                        // A flipped head swaps the colours, so each colour keeps its side after
                        // mirroring.
                        Color left = lFlippedWidth == 0 ? colours[0] : colours[1];
                        Color right = lFlippedWidth == 0 ? colours[1] : colours[0];
                        sharedBrush.Color = left;
                        sharedPen.Color = left == Color.White ? Color.Gray : left;

                        // Draws when not animated, when animated and the left channel is on, or
                        // when forced off.
                        if (((isAnimated & leftOn) || !isAnimated) | bForceOff)
                        {
                            if ((isAnimated && !bOn) | bForceOff)
                            {
                                sharedBrush.Color = AdjustColor(sharedBrush.Color, fadeOff);
                                sharedPen.Color = sharedBrush.Color;
                            }
                            // Left half: origin, first midpoint, second midpoint and the inset
                            // fourth corner.
                            Point[] leftPolygon = new Point[4] { LEDPoints[0], halfPoints[0], halfPoints[1], LEDPoints[3] };
                            // Changes 4 vantagePoints to the actual point on screen they should appear
                            leftPolygon = AdjustPoints(ref leftPolygon, startPosition);
                            // Taken from the first and third polygon points; within scales this
                            // rectangle for click detection.
                            upperLEDBounds[0] = new RectangleF(leftPolygon[0].X, leftPolygon[0].Y, leftPolygon[2].X - leftPolygon[0].X, leftPolygon[2].Y - leftPolygon[0].Y);
                            grp.FillPolygon(sharedBrush, leftPolygon);
                            grp.DrawPolygon(sharedPen, leftPolygon);

                            // A 0 channel draws no label, while -1 still draws, as a dot.
                            if (channelUpper[0] != 0)
                            {
                                Point[] t = new Point[1] { channelPointUpper[1] };
                                channelUpperBounds[0] = drawChannel(grp,
                                    channelUpper[0].ToString(),
                                    AdjustPoints(ref t, startPosition)[0],
                                    highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], 100, "")),
                                    masklist.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], 100, "")),
                                    false,
                                    bChannelsOff,
                                    phaseList
                                    );


                            }

                        }
                        // Now do the right side
                        if (((isAnimated & rightOn) || !isAnimated) | bForceOff)
                        {
                            sharedBrush.Color = right;
                            sharedPen.Color = right == Color.White ? Color.Gray : right;

                            if ((isAnimated && !bOn) | bForceOff)
                            {
                                sharedBrush.Color = AdjustColor(sharedBrush.Color, fadeOff);
                                sharedPen.Color = sharedBrush.Color;
                            }


                            // Right half: first midpoint, far corner, inset third corner and
                            // second midpoint, with the same draw rule as the left but driven by
                            // the right channel.
                            Point[] rightPolygon = new Point[4] { halfPoints[0], LEDPoints[1], LEDPoints[2], halfPoints[1] };
                            // Changes 4 vantagePoints to the actual point on screen they should appear
                            rightPolygon = AdjustPoints(ref rightPolygon, startPosition);
                            upperLEDBounds[1] = new RectangleF(rightPolygon[0].X, rightPolygon[0].Y, rightPolygon[2].X - rightPolygon[0].X, rightPolygon[2].Y - rightPolygon[0].Y);
                            grp.FillPolygon(sharedBrush, rightPolygon);
                            grp.DrawPolygon(sharedPen, rightPolygon);


                            if (channelUpper[1] != 0)
                            {
                                Point[] t = new Point[1] { channelPointUpper[2] };
                                channelUpperBounds[1] = drawChannel(grp,
                                    channelUpper[1].ToString(),
                                    AdjustPoints(ref t, startPosition)[0],
                                    highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[1], 100, "")),
                                    masklist.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[1], 100, "")),
                                    false,
                                    bChannelsOff,
                                    phaseList
                                    );

                            }
                        }
                        points = new Point[1] { SAEpoint };
                    }
                    else
                    {
                        // Single sided:
                        // Sign LED and Work
                        if (bSignOn && (IsFrontSign || IsRearSign))
                        {
                            // Only a front or rear sign reaches here; a sign turned on for a head
                            // that is neither draws nothing at all.
                            actualPoints = AdjustPoints(ref signPoints, startPosition);

                            Color signTextColor = colours[0];
                            // White text on a white head would vanish, so a white head writes
                            // black.
                            if (colour == LightbarColours.white)
                            {
                                signTextColor = Color.Black;
                            }

                            if (bInvert)
                            {
                                sharedBrush.Color = signTextColor;//Black
                                sharedPen.Color = Color.White;
                            }
                            else
                            {
                                sharedBrush.Color = Color.White;
                                sharedPen.Color = signTextColor; //Black
                            }

                            // leftOn was set from channel 0 above, so the sign follows the same
                            // on/off rule as a left lens.
                            if (((isAnimated & leftOn) || !isAnimated) | bForceOff)
                            {

                                // A front sign anchors its text box at the sign's third corner
                                // after any flip, a rear sign at its first corner.
                                Rectangle rSign = new Rectangle(actualPoints[IsFrontSign ? 2 : 0], signSize);

                                // The front sign's second text box sits 402 units above the first.
                                Rectangle rWarn = new Rectangle(rSign.X, rSign.Y - 402, rSign.Width, rSign.Height);

                                if ((isAnimated && !bOn) | bForceOff) sharedBrush.Color = AdjustColor(sharedBrush.Color, fadeOff);

                                grp.FillPolygon(sharedBrush, actualPoints);
                                grp.DrawPolygon(sharedGreyPen, actualPoints);

                                // ScaleTransform(-1, 1) mirrors about x = 0, so each box's X is
                                // replaced by -X - Width to land over the same place once
                                // mirrored.
                                if (bMirror)
                                {
                                    grp.ScaleTransform(-1, 1); //Flip horizontally
                                    rSign.X = -rSign.X - rSign.Width;
                                    rSign.Y += 2; //Padding correction due to flip
                                }
                                // Text is written in the pen colour chosen by bInvert above.
                                sharedBrush.Color = sharedPen.Color;

                                if (IsFrontSign)
                                {
                                    if (bMirror)
                                    {
                                        rWarn.X = -rWarn.X - rWarn.Width;
                                        rWarn.Y += 2;
                                    }
                                    grp.DrawString(signText, signFont, sharedBrush, rWarn, sharedStringFormat);
                                }

                                rSign.Y += 2;//Padding correction
                                grp.DrawString(signText, signFont, sharedBrush, rSign, sharedStringFormat);

                                // Undoes the mirror before the channel label, so labels are never
                                // mirrored.
                                grp.ResetTransform();

                                if (channelUpper[0] != 0)
                                {
                                    Point[] t = new Point[1] { channelPointSign };
                                    channelUpperBounds[0] = drawChannel(grp,
                                        channelUpper[0].ToString(),
                                        AdjustPoints(ref t, startPosition)[0],
                                        highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], 100, "")),
                                        masklist.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], 100, "")),
                                        false,
                                        bChannelsOff,
                                        phaseList
                                        );
                                }

                            }
                        }
                        else if (!bSignOn) // Draw a filled in shape rather than do the poop above
                        {
                            // Regular LED 
                            if (((isAnimated & leftOn) || !isAnimated) | bForceOff)
                            {
                                // An animated white head fills pure white and a still one uses its
                                // table colour; white heads get a grey outline.
                                sharedBrush.Color = (isAnimated && colour == LightbarColours.white) ? Color.White : colours[0];
                                sharedPen.Color = colour == LightbarColours.white ? Color.Gray : sharedBrush.Color;

                                if ((isAnimated && !bOn) | bForceOff)
                                {
                                    // Fading white toward white would change nothing, so a faded
                                    // white head uses light grey instead.
                                    if (colour == LightbarColours.white)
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

                                grp.FillPolygon(sharedBrush, actualPoints);
                                grp.DrawPolygon(sharedPen, actualPoints);
                                if (channelUpper[0] != 0)
                                {
                                    Point[] t = new Point[1] { channelPointUpper[0] };
                                    channelUpperBounds[0] = drawChannel(grp,
                                        channelUpper[0].ToString(),
                                        AdjustPoints(ref t, startPosition)[0],
                                        highlightList.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], 100, "")),
                                        masklist.Contains(new PatternData.PhaseChannelData.HeadIntensity(channelUpper[0], 100, "")),
                                        false,
                                        bChannelsOff,
                                        phaseList
                                        );
                                }


                            }
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Maps a mouse location to the part of the head under it. Shapes are scaled by scaleby
        /// from startPoint and mirrored by the flip width; the sign is tested while bSignOn is set,
        /// otherwise the LED shape, split into halves for two-lens heads. Only when nothing is hit
        /// are the label and half rectangles from the last draw tried, with origin (0,0) because
        /// they already hold the draw position, which also skips the mirror step in
        /// getActualPoints.
        /// </summary>
        public ucVantage.vantageClickArea within(Point startPoint, Point location, decimal scaleby)
        {
            ucVantage.vantageClickArea result = ucVantage.vantageClickArea.off;
            bool isSingleLens = IsSingleLens(colour);

            if (bSignOn)
            {

                if (IsFrontSign || IsRearSign)
                    if (IsWithinPolygon(getActualPoints(startPoint, scaleby, signPoints), location)) result = ucVantage.vantageClickArea.sign;
            }
            else
            {
                if (IsWithinPolygon(getActualPoints(startPoint, scaleby, LEDPoints), location)) result = ucVantage.vantageClickArea.LED;
                if (IsWithinPolygon(getActualPoints(startPoint, scaleby, LEDPoints), location))
                {
                    result = ucVantage.vantageClickArea.LED;
                    if (!isSingleLens)
                    {
                        // A point inside the LED but outside the left half counts as the right
                        // half.
                        if (IsWithinPolygon(getActualPoints(startPoint, scaleby, new Point[] { LEDPoints[0], halfPoints[0], halfPoints[1], LEDPoints[3] }), location))
                            result = ucVantage.vantageClickArea.LEDLeft;
                        else
                            result = ucVantage.vantageClickArea.LEDRight;
                    }
                }

            }

            if (result == ucVantage.vantageClickArea.off)
            {
                if (colour != LightbarColours.off)
                {
                    // Single-lens heads have only the left label rectangle to check.
                    if (isSingleLens)
                    {
                        //Check left only
                        if (IsWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(channelUpperBounds[0])), location))
                            result = ucVantage.vantageClickArea.Channel;
                    }
                    else
                    {
                        // Check sub shapes first
                        if (IsWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(channelUpperBounds[0])), location) || IsWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(upperLEDBounds[0])), location))
                        {
                            // Left is tried first, so a point inside both a left and a right
                            // rectangle counts as left.
                            result = ucVantage.vantageClickArea.ChannelLeft;
                        }
                        else if (IsWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(channelUpperBounds[1])), location) || IsWithinPolygon(getActualPoints(new Point(0, 0), scaleby, GetAllPoints(upperLEDBounds[1])), location))
                        {
                            result = ucVantage.vantageClickArea.Channelright;
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Builds a throwaway GraphicsPath from the points and asks whether the location lies in
        /// its filled area.
        /// </summary>
        private bool IsWithinPolygon(Point[] polygonPoints, Point location)
        {
            bool result = false;
            using (GraphicsPath polygon = new GraphicsPath())
            {
                polygon.AddPolygon(polygonPoints);
                result = polygon.IsVisible(location);
            }

            return result;
        }

        /// <summary>
        /// Rounds a rectangle to its four corners, clockwise from the top-left, the four-point form
        /// getActualPoints expects.
        /// </summary>
        public Point[] GetAllPoints(RectangleF r)
        {
            Point[] p = new Point[4];
            p[0] = new Point(Convert.ToInt32(r.Left), Convert.ToInt32(r.Top));
            p[1] = new Point(Convert.ToInt32(r.Right), Convert.ToInt32(r.Top));
            p[2] = new Point(Convert.ToInt32(r.Right), Convert.ToInt32(r.Bottom));
            p[3] = new Point(Convert.ToInt32(r.Left), Convert.ToInt32(r.Bottom));

            return p;
        }


        /// <summary>
        /// Always returns four points, so bounds needs at least four. Each X is startPoint.X + x,
        /// or startPoint.X + flip width - x when flipped, each Y is startPoint.Y + y, all times
        /// scaleBy. Example: start (10,0), flip 400, x 95, scale 1.5 gives (10 + 305) × 1.5 =
        /// 472.5, rounded to 472. A (0,0) start skips the mirror, for rectangles already in drawn
        /// coordinates.
        /// </summary>
        public Point[] getActualPoints(Point startPoint, decimal scaleBy, Point[] bounds)
        {
            // Take the bounds of a shape within the control and change it to actual screen points (mathy)
            Point[] p = new Point[4];

            for (short i = 0; i < p.Length; i++)
            {
                if (lFlippedWidth == 0 || (startPoint.X == 0 && startPoint.Y == 0))
                    p[i].X = Convert.ToInt32((startPoint.X + bounds[i].X) * scaleBy);
                else
                    p[i].X = Convert.ToInt32((startPoint.X + (lFlippedWidth - bounds[i].X)) * scaleBy);
                p[i].Y =
                    Convert.ToInt32((startPoint.Y + bounds[i].Y) * scaleBy);
            }
            return p;
        }


        /// <summary>
        /// Opens the shared NumericUpDown over the label rectangle of the clicked area, scaled to
        /// the picture box and preloaded with the current channel. The click area is kept in Tag
        /// for EditChannelComplete. LED, Channel and sign use the left label; areas not listed keep
        /// the previous placement and value.
        /// </summary>
        public void editChannel(PictureBox pb, decimal scaleBy, ucVantage.vantageClickArea iType)
        {

            // Handlers are added on every call and removed only after a successful edit.
            t.Leave += EditChannelComplete;
            t.KeyDown += EditChannelKeyDown;
            t.Tag = iType;


            t.Minimum = -1;
            t.Maximum = (short)932;

            t.DecimalPlaces = 0;
            t.MinimumSize = new Size(40, 20);
            Point[] p = null;

            switch (iType)
            {
                case ucVantage.vantageClickArea.Channel:
                case ucVantage.vantageClickArea.LED:
                    p = getActualPoints(new Point(0, 0), scaleBy, GetAllPoints(channelUpperBounds[0]));
                    t.SetBounds(p[0].X, p[0].Y, Convert.ToInt32(channelUpperBounds[0].Width * (float)scaleBy), Convert.ToInt32(channelUpperBounds[0].Height * (float)scaleBy));
                    t.Value = channelUpper[0];
                    break;
                case ucVantage.vantageClickArea.sign:
                case ucVantage.vantageClickArea.ChannelLeft:
                    p = getActualPoints(new Point(0, 0), scaleBy, GetAllPoints(channelUpperBounds[0]));
                    t.SetBounds(p[0].X, p[0].Y, Convert.ToInt32(channelUpperBounds[0].Width * (float)scaleBy), Convert.ToInt32(channelUpperBounds[0].Height * (float)scaleBy));
                    t.Value = channelUpper[0];
                    break;

                case ucVantage.vantageClickArea.Channelright:
                    p = getActualPoints(new Point(0, 0), scaleBy, GetAllPoints(channelUpperBounds[1]));
                    t.SetBounds(p[0].X, p[0].Y, Convert.ToInt32(channelUpperBounds[1].Width * (float)scaleBy), Convert.ToInt32(channelUpperBounds[1].Height * (float)scaleBy));
                    t.Value = channelUpper[1];
                    break;
            }

            // A negative value shows as an empty box rather than -1.
            if (t.Value < 0) t.Text = "";
            t.Visible = true;
            pb.Controls.Add(t);
            t.Focus();
            t.Select(0, Strings.Len(t.Value));

        }

        /// <summary>
        /// Returns an empty string when newChannel is allowed and a warning text otherwise. Sign
        /// heads and Work-type heads accept 21-26 and others 1-20, with values above 99 judged by
        /// their last two digits and -1 always allowed; for example 125 passes for a work head and
        /// 27 fails.
        /// </summary>
        string NewChannelValidError(short newChannel)
        {
            string result = "";
            if (bSignOn || LEDtype == VantageLEDtypes.Work)
            {
                // 21 - 26
                if (!IsWithinRange(newChannel, 21, 26)) result = "Work-lights and Sign-lights can only be connected to channels 21-26 (or 121-126).";
            }
            else
            {
                if (!IsWithinRange(newChannel, 1, 20)) result = "Warning-lights can only be connected to channels 1-20 (or 101-120).";
            }
            return result;
        }


        /// <summary>
        /// Strips the hundreds with % 100, so 121 is judged as 21, while values up to 99 are
        /// compared as they are.
        /// </summary>
        bool IsWithinRange(short value, short min, short max)
        {
            //21-26
            if (value == -1) return true; // Off is the best option
            short t = value;
            if (value > 99)
                t = (short)(value % 100);
            return t >= min && t <= max;
        }
        /// <summary>
        /// Enter moves focus to the parent, which raises Leave and so EditChannelComplete;
        /// suppressing the key keeps it from reaching the control.
        /// </summary>
        void EditChannelKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                (sender as NumericUpDown).Parent.Focus();


            }
        }

        /// <summary>
        /// Left-side and single areas give slot 0, right-side areas slot 1, and any other area
        /// gives -1.
        /// </summary>
        public short getChannelNumber(ucVantage.vantageClickArea within)
        {

            switch (within)
            {
                case ucVantage.vantageClickArea.ChannelLeft:
                case ucVantage.vantageClickArea.LEDLeft:
                    return channelUpper[0];
                case ucVantage.vantageClickArea.Channelright:
                case ucVantage.vantageClickArea.LEDRight:
                    return channelUpper[1];
                case ucVantage.vantageClickArea.sign:
                case ucVantage.vantageClickArea.LED:
                case ucVantage.vantageClickArea.Channel:
                    return channelUpper[0];

            }
            return -1;
        }

        /// <summary>
        /// Runs when the editor loses focus, either by a click elsewhere or through Enter.
        /// </summary>
        void EditChannelComplete(object sender, EventArgs e)
        {
            NumericUpDown t = (NumericUpDown)sender;

            short newChannel = 0;
            // Empty text, -1 and 0 all mean no channel and bypass MakeValidChannelNumber.
            if (string.IsNullOrEmpty(t.Text) || t.Text == "-1" || t.Text == "0") newChannel = -1;
            else
                newChannel = Utilities.MakeValidChannelNumber((t.Value).ToString());

            var err = NewChannelValidError(newChannel);
            if (err != "")
            {
                // Leave is unhooked while the message box holds focus so losing focus to it does
                // not run this handler again, then hooked back with the editor refocused for
                // another try.
                t.Leave -= EditChannelComplete;
                MessageBox.Show(err, "Incompatible Channel Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                t.Select(0, t.Value.ToString().Length);
                t.Focus();
                t.Leave += EditChannelComplete;
            }
            else
            {
                // Writes to the slot named by the click area saved in Tag; LEDLeft and LEDRight
                // are not listed, so for them nothing is written.
                switch ((ucVantage.vantageClickArea)t.Tag)
                {
                    case ucVantage.vantageClickArea.ChannelLeft:
                        channelUpper[0] = newChannel;
                        break;

                    case ucVantage.vantageClickArea.Channelright:
                        channelUpper[1] = newChannel;
                        break;
                    case ucVantage.vantageClickArea.sign:
                    case ucVantage.vantageClickArea.LED:
                    case ucVantage.vantageClickArea.Channel:
                        channelUpper[0] = newChannel;
                        break;
                }
                lastChannelEdited = newChannel;
                // Normalisation runs before SomethingChanged so listeners see the corrected
                // channels.
                headChangedCheckChannel();
                OnSomethingChanged(e);
                t.Parent.Focus();
                t.Visible = false;
                // Both handlers come off, so the next editChannel call leaves exactly one pair
                // attached.
                t.Leave -= EditChannelComplete;
                t.KeyDown -= EditChannelKeyDown;
            }
        }
        #endregion public functions
        /// <summary>
        /// Brings both channels into a consistent state: 0 becomes -1, a single-lens head keeps one
        /// channel in slot 0 and clears slot 1, and channels outside the head's range become -1.
        /// For a single-lens warning head, (5,12) becomes (5,-1), (-1,7) becomes (7,-1), and 23
        /// alone becomes -1. An off head only gets the 0 to -1 step.
        /// </summary>
        public void headChangedCheckChannel()
        {
            if (channelUpper[0] == 0)
            {
                channelUpper[0] = -1;
            }
            if (channelUpper[1] == 0)
            {
                channelUpper[1] = -1;
            }

            if (colour != LightbarColours.off)
            {
                // When both are set the lower number wins; otherwise the larger keeps whichever
                // one is set, or -1 if neither is.
                if (LightbarColourReference[colour]?.Length == 1) // Single lens LED
                {
                    if (channelUpper[0] > 0 && channelUpper[1] > 0)
                    {
                        channelUpper[0] = Math.Min(channelUpper[0], channelUpper[1]);
                    }
                    else
                    {
                        // One of them should be off (0)
                        channelUpper[0] = Math.Max(channelUpper[0], channelUpper[1]);
                    }
                    // Ether way switch off channel right
                    channelUpper[1] = -1;
                }



                // Sign and Work-type heads check only slot 0; warning heads check both.
                if (bSignOn || LEDtype == VantageLEDtypes.Work)
                {
                    // 21 - 26
                    channelUpper[0] = ForceWithinRange(channelUpper[0], 21, 26);
                }
                else
                {
                    channelUpper[0] = ForceWithinRange(channelUpper[0], 1, 20);
                    channelUpper[1] = ForceWithinRange(channelUpper[1], 1, 20);
                }
            }
        }
        /// <summary>
        /// Same test as IsWithinRange, but returns the original value when it passes and -1 when it
        /// fails: 121 against 21-26 stays 121, while 50 or -5 become -1.
        /// </summary>
        short ForceWithinRange(short value, short min, short max)
        {
            if (value == -1) return value; //force off;
            short t = value;
            if (value > 99)
            {
                t = (short)(value % 100);
            }
            if (t < min) return -1;
            if (t > max) return -1;
            return value;

        }

        /// <summary>
        /// Raises SomethingChanged with this head as sender; with no subscribers nothing happens.
        /// </summary>
        protected void OnSomethingChanged(EventArgs e)
        {
            SomethingChanged?.Invoke(this, e);
        }

        /// <param name="str">the text for the shape</param>
        /// <param name="loc">starting point for drawing. x, y is middle</param>
        /// <param name="highlighted">>True will draw in highlight -> ⬤</param>
        /// <param name="masked">True will draw in mask -> ⬤</param>
        /// <param name="drawDot">True will draw a rectangle around the text.</param>
        public RectangleF drawChannel(Graphics grp, string str, Point loc, bool highlighted, bool masked, bool drawDot, bool bChannelsOff, List<short> PhaseList, bool isChannelGuide = false)
        {
            // Returns the label's padded bounds, or an empty rectangle when channels are hidden or
            // the text is empty, in which case nothing is drawn. The text is centred on loc, and
            // -1 is shown as a dot.
            RectangleF rect = default;
            if (!(bChannelsOff || string.IsNullOrEmpty(str)))
            {
                using (GraphicsPath p = new GraphicsPath())
                {

                    grp.SmoothingMode = SmoothingMode.AntiAlias;

                    // Channel guide labels use size 20, all others 24.
                    var f = isChannelGuide ? 20 : 24;

                    string displayText = str;

                    if (displayText == "-1")
                    {
                        displayText = "⬤";
                    }

                    // Three-character numbers show their last two digits at full size and the
                    // first digit smaller, down and to the left: for "108" at size 24, "08" is
                    // centred on loc and "1" is drawn at size 14, centred 18 left and 3 down.
                    p.AddString(displayText.Length == 3 ? displayText.Substring(1) : displayText, ffArial, (int)FontStyle.Bold, f, loc, sharedStringFormat);
                    if (displayText.Length == 3)
                    {
                        p.AddString(displayText[0].ToString(), ffArial, (int)FontStyle.Bold, f - 10, new Point(loc.X - f + 6, loc.Y + 3), sharedStringFormat);
                    }

                    // The path bounds grow by penThickness on every side, so the rectangle used
                    // for clicks and for the editor includes the outline.
                    rect = p.GetBounds();
                    rect.X -= penThickness;
                    rect.Y -= penThickness;
                    rect.Width += penThickness * 2;
                    rect.Height += penThickness * 2;

                    if (!drawDot)
                    {

                        if (highlighted)
                        {
                            // Without phase data a highlighted label is yellow with a black
                            // outline.
                            if (PhaseList == null || PhaseList.Count == 0)
                            {
                                grp.DrawPath(new Pen(Brushes.Black, 5), p);
                                grp.FillPath(Brushes.Yellow, p);
                            }
                            else
                            {
                                // PhaseList is indexed by the parsed channel number, so it must
                                // reach that index; 1 keeps the black-outlined yellow, 2 fills
                                // light green, and any other value keeps yellow but outlines it
                                // light green.
                                if (PhaseList[Convert.ToInt32(str)] == 1)
                                {
                                    // This PhaseList is the behind the current phase (Black box aroune current)
                                    grp.DrawPath(new Pen(Brushes.Black, 5), p);
                                    grp.FillPath(Brushes.Yellow, p);
                                }
                                else
                                {
                                    if (PhaseList[Convert.ToInt32(str)] == 2)
                                    {
                                        //This is a current phase (LightGreen Box around current)
                                        grp.DrawPath(new Pen(Brushes.Black, 5), p);
                                        grp.FillPath(Brushes.LightGreen, p);
                                    }
                                    else
                                    {
                                        // last phase, modified no index it =0
                                        grp.DrawPath(new Pen(Brushes.LightGreen, 5), p);
                                        grp.FillPath(Brushes.Yellow, p);
                                    }
                                }
                            }
                        }
                        else if (masked)
                        {
                            // Masked labels are white with a black outline; plain labels below
                            // reverse this, black with a white outline.
                            grp.DrawPath(new Pen(Brushes.Black, 5), p);
                            grp.FillPath(Brushes.White, p);
                        }
                        else
                        {
                            grp.DrawPath(new Pen(Brushes.White, 5), p);
                            grp.FillPath(Brushes.Black, p);
                        }
                    }
                    else
                    {
                        // With drawDot the text path itself is not painted; only the padded
                        // rectangle is outlined.
                        if (highlighted)
                            grp.DrawRectangle(animatePen, rect.X, rect.Y, rect.Width, rect.Height);
                        else
                            grp.DrawRectangle(animateOffPen, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                }
            }
            return rect;

        }
    }
}
