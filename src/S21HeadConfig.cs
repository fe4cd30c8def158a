/*
 * Models one lamp head on a drawing surface: its lens type, rotation, lit colour, pattern/group
 * text and wire colour, with the plain fields written as XML attributes. CalculatePoints turns
 * startPoint, rotation and lens width into a rotated four-corner body, a left/right split line and
 * two label anchors. DrawLED paints these onto a bitmap, shifted by a draw position, and records
 * the padded label boxes it drew. Within tests a click against the scaled body and those recorded
 * boxes. EditWireColour and EditPatternNoGroup lay a reused ComboBox or TextBox over a recorded
 * box and commit its value when focus leaves. CalculatePoints must therefore run before drawing,
 * and DrawLED before any label hit test or edit; the pens, brush and controls are shared across
 * calls and released by Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RenveLix
{
    /// <summary>
    /// Holds GDI pens, brushes and two WinForms controls for its whole life, so each instance has
    /// to be disposed; the pens and controls are marked NonSerialized and carry no XML attributes.
    /// </summary>
    [Serializable()]
    public class S21HeadConfig : IDisposable
    {
        #region LED type enum, WireColour enum and WireColourDict
        /// <summary>
        /// Keys of LEDWidths. A lit ALLEY head is drawn with LEDAlleyPoints instead of LEDPoints.
        /// DrawLEDType labels it through its default branch.
        /// </summary>
        public enum S21LEDtypes
        {
            XTP3,
            XTP4,
            XTP6,
            ALLEY
        }

        #region Wire colours and Dictionary
        // extract from dictionaey for dropdowns
        public enum WireColours
        {
            /// <summary>
            /// Shown as "---" in the dropdown; DrawLED passes an empty label for it, which
            /// DrawChannel draws as a dot.
            /// </summary>
            NotSelected,
            Red,
            Grn,
            Blu,
            Yel,
            Wht,
            Brn
        }
        /// <summary>
        /// Display text for the wire colour dropdown; the pairs themselves are added to the
        /// ComboBox, which shows Value and yields Key back in FinaliseEditWireColour.
        /// </summary>
        [XmlIgnore]
        public readonly Dictionary<WireColours, string> WireColourDict = new Dictionary<WireColours, string>()
        {
            { WireColours.NotSelected, "---"},
            { WireColours.Red, "Red" },
            { WireColours.Grn,   "Green" },
            { WireColours.Blu, "Blue" },
            { WireColours.Yel, "Yellow" },
            { WireColours.Wht, "White" },
            { WireColours.Brn, "Brown" }
        };
        #endregion
        #endregion

        #region Class problem stuff
        // derived from https://stackoverflow.com/questions/14600290/should-all-net-classes-implement-idisposable?rq=1
        //          https://stackoverflow.com/questions/8798616/c-sharp-code-analysis-idisposable/8798752#8798752
        //      used to mitigate the MSAnalysis warnings CA2000 and CA2213 around Dispose stuff
        public void Dispose()
        {
            // Runs the managed release path, then stops the finaliser, since nothing remains for
            // it to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true it releases the shared GDI objects and both temporary controls; the
        /// finaliser path (false) only sets the flag, and a second call releases nothing because
        /// isDisposed is checked first.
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
                    TempInputField?.Dispose();
                    TempComboBox?.Dispose();
                }
            }
            isDisposed = true;
        }

        /// <summary>
        /// Outline pen for DrawChannel's drawDot mode, which draws the padded box with
        /// animateOffPen rather than the text.
        /// </summary>
        [NonSerialized] readonly private Pen animatePen = new Pen(Color.Orange, 4f);
        [NonSerialized] readonly private Pen animateOffPen = new Pen(Color.GhostWhite, 4f);
        /// <summary>
        /// DrawLED resets the Color of sharedBrush and sharedPen at the start of every call, so a
        /// colour left by the previous head never carries over.
        /// </summary>
        [NonSerialized] readonly private SolidBrush sharedBrush = new SolidBrush(Color.Black);
        [NonSerialized] readonly private Pen sharedPen = new Pen(Color.Black, 3f);
        [NonSerialized] readonly private Pen sharedGreyPen = new Pen(Color.Gray, 1);

        /// <summary>
        /// Font family used for both the lens-type caption and the channel labels.
        /// </summary>
        [NonSerialized] readonly private FontFamily ffArial = new FontFamily("Arial");
        /// <summary>
        /// Centres text horizontally and vertically on the point handed to GraphicsPath.AddString,
        /// so every label is placed by its centre. Being readonly, it can only be set in a
        /// constructor.
        /// </summary>
        [NonSerialized] readonly private StringFormat sharedStringFormat;
        #endregion

        #region Class properties
        // class properties
        private bool isDisposed = false;
        [XmlAttribute] public short index;
        /// <summary>
        /// Stored as decimal radians; converted to double for the trig in CalculatePoints and to
        /// whole degrees in DrawLEDType.
        /// </summary>
        [XmlAttribute] public decimal rotation;      // rotation in radians
        /// <summary>
        /// Zero means no mirroring; any other value reflects x as lFlippedWidth - x. Example:
        /// lFlippedWidth 600, draw position x 10 and point x 100 give 10 + (600 - 100) = 510.
        /// </summary>
        [XmlAttribute] public long lFlippedWidth;   // corrects the 'mirror image' when creating a clone
        /// <summary>
        /// Centre of the head body; CalculatePoints rotates every corner about this point.
        /// </summary>
        public Point startPoint;

        [XmlAttribute] public WireColours wireColour = WireColours.NotSelected;             // red, green, blue...
        /// <summary>
        /// While off, the body is 60 wide, only a grey hover outline is drawn, and no labels are
        /// drawn or hit-tested.
        /// </summary>
        [XmlAttribute] public Utilities.LightbarColours colour = Utilities.LightbarColours.off;
        [XmlAttribute] public string signText = "";

        [XmlAttribute] public bool bInvert = true;
        [XmlAttribute] public bool bMirror = false;
        [XmlAttribute] public bool bSignOn = false;
        /// <summary>
        /// Switches both the direction of the alley corner nudge and the extra label shift in
        /// CalculatePoints.
        /// </summary>
        [XmlAttribute] public bool AlleyPosition = false;           // look, this was easier than re-jigging end-user data (which would upset them)
        [XmlAttribute] public bool DiagonalPosition = false; 
        /// <summary>
        /// Picks the body width from LEDWidths, but only when the head is lit.
        /// </summary>
        [XmlAttribute] public S21LEDtypes LEDtype = S21LEDtypes.XTP3;
        /// <summary>
        /// Width of the white halo stroked behind each channel label.
        /// </summary>
        private const byte penThickness = 5;
        /// <summary>
        /// Upper-cased text of at most four characters from the editor, drawn at
        /// patternNoGroupPoints.
        /// </summary>
        public string PatternNoGroup = "";
        #endregion

        #region Dictionaries

        // S21LEDtypes: stores the lens types according to their widths
        private readonly Dictionary<S21LEDtypes, int> LEDWidths = new Dictionary<S21LEDtypes, int>()
            {
                { S21LEDtypes.ALLEY, 80 },
                { S21LEDtypes.XTP3, 80 },
                { S21LEDtypes.XTP4, 116 },
                { S21LEDtypes.XTP6, 150 }
            };

        #endregion

        #region Class 'private'
        /// <summary>
        /// Slot 0 of these pairs is tested for the single or left channel and slot 1 for the right
        /// channel in Within and EditPatternNoGroup. Boxes are in unscaled bitmap coordinates.
        /// </summary>
        private readonly RectangleF[] upperLEDBounds = new RectangleF[2];
        /// <summary>
        /// Slot 0 of this array and of wireColourBounds is written by DrawLED, so label clicks and
        /// edits rely on a previous draw of this head.
        /// </summary>
        private readonly RectangleF[] patternNoGroupBounds = new RectangleF[2];
        private readonly RectangleF[] wireColourBounds = new RectangleF[2];

        /// <summary>
        /// Four body corners in absolute coordinates around startPoint, before the draw offset that
        /// AdjustPoints adds.
        /// </summary>
        private Point[] LEDPoints;
        /// <summary>
        /// Copy of LEDPoints with corners 0 and 1 pushed 10 px apart, used as the body of a lit
        /// ALLEY head.
        /// </summary>
        private Point[] LEDAlleyPoints;
        /// <summary>
        /// Midpoints of the two long edges; the line between them splits the body into left and
        /// right halves.
        /// </summary>
        private Point[] halfPoints;
        /// <summary>
        /// Centres of the pattern/group label and of the wire colour label.
        /// </summary>
        private Point patternNoGroupPoints, wireColourPoints;

        [XmlIgnore]
        internal string lastChannelEdited = "";
        /// <summary>
        /// A single TextBox and a single ComboBox are reused for every edit; handlers are attached
        /// when an edit opens and detached when it commits.
        /// </summary>
        [NonSerialized] private readonly TextBox TempInputField = new TextBox();
        [NonSerialized] private readonly ComboBox TempComboBox = new ComboBox();
        /// <summary>
        /// Lightening amount for forced-off drawing. Example: a red channel of 200 becomes 200 + 55
        /// × 0.9 = 249.5, rounded to 250.
        /// </summary>
        private const float fadeOff = 0.9F;
        private const short channelClickFuzzy = 5;
        /// <summary>
        /// Raised by EditPatternNoGroupComplete after the new text is stored.
        /// </summary>
        [XmlIgnore] public EventHandler<EventArgs> SomethingChanged;
        #endregion
        #region Class instantiation
        // Default empty constructor req'd for serializaation
        public S21HeadConfig()
        {
            // Used when deserialising: it only builds the string format. The point arrays stay
            // null, so CalculatePoints must run before DrawLED or Within.
            sharedStringFormat = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
        }

        /// <summary>
        /// Builds a placed head and computes its geometry at once, so the instance can be drawn
        /// immediately.
        /// </summary>
        public S21HeadConfig(Point position, decimal rotate, short lensIndex, long flippedWidth, bool IsAlleyPosition, bool IsDiagonalPosition)
        {
            // Builds the same centred format as the parameterless constructor.
            if (sharedStringFormat is null)
            {
                sharedStringFormat = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                };
            }

            AlleyPosition = IsAlleyPosition;
            DiagonalPosition = IsDiagonalPosition;
            PatternNoGroup = "";
            lFlippedWidth = flippedWidth;
            rotation = rotate;
            index = lensIndex;
            startPoint = position;
            // Runs last because it reads startPoint, rotation and AlleyPosition, which are
            // assigned just above.
            CalculatePoints();
        }
        #endregion
        #region Calculations: CalculatePoints
        /// <summary>
        /// Must be called again after startPoint, rotation, colour, LEDtype or AlleyPosition
        /// changes, because DrawLED and Within only read the cached arrays.
        /// </summary>
        public void CalculatePoints()
        {
            // An unlit head is drawn as a 60 × 20 box; lighting it changes only the width, and the
            // height stays 20.
            Size sizeLED = new Size(60, 20);

            if (colour != Utilities.LightbarColours.off) sizeLED.Width = LEDWidths[LEDtype];

            LEDPoints = new Point[4];
            halfPoints = new Point[2];

            #region Calculate LED graphic points
            // now calculate the new LEDPoint array based on rotate and the size of LED
            double angle = Convert.ToDouble(rotation);
            // Integer division: widths 80, 116, 150 and 60 give 40, 58, 75 and 30.
            int halfWidth = sizeLED.Width / 2;
            int halfHeight = sizeLED.Height / 2;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);

            // Rotates the half-width and half-height corner offsets about startPoint. Corners 2
            // and 3 are the negations of 0 and 1, so the four points run round the rectangle.
            // Example: lit XTP4 at rotation 0 gives halfWidth=58, halfHeight=10 and corners at (-58,+10),
            // (+58,+10), (+58,-10), (-58,-10) from startPoint.
            int lx1 = (int)Math.Round(-halfWidth * cos - halfHeight * sin);
            int ly1 = (int)Math.Round(-halfWidth * sin + halfHeight * cos);
            int lx2 = (int)Math.Round(halfWidth * cos - halfHeight * sin);
            int ly2 = (int)Math.Round(halfWidth * sin + halfHeight * cos);

            // Corners are relative to startPoint only; the caller's draw position is added later
            // by AdjustPoints or GetActualPoints.
            LEDPoints[0] = new Point((startPoint.X + lx1), (startPoint.Y + ly1));
            LEDPoints[1] = new Point((startPoint.X + lx2), (startPoint.Y + ly2));
            LEDPoints[2] = new Point((startPoint.X - lx1), (startPoint.Y - ly1));
            LEDPoints[3] = new Point((startPoint.X - lx2), (startPoint.Y - ly2));

            // halfpoints is used for left/right drag
            halfPoints[0] = new Point((int)(LEDPoints[0].X + (halfWidth * cos)), (int)(LEDPoints[0].Y + (halfWidth * sin)));
            // Each corner is moved halfWidth along the rotated x axis, giving the midpoint of
            // edges 0–1 and 3–2, with the (int) casts truncating. Example: lit XTP4 at rotation 0
            // gives (0, +10) and (0, −10) from startPoint.
            halfPoints[1] = new Point((int)(LEDPoints[3].X + (halfWidth * cos)), (int)(LEDPoints[3].Y + (halfWidth * sin)));

            // now add an addition pair of points to represent alley lens or diagonal lens
            LEDAlleyPoints = LEDPoints.ToArray();

            // Alley heads nudge corners 0 and 1 vertically, and other heads nudge them
            // horizontally. Example: startPoint.X 400 gives iFactor −1, so corner 0 moves down 10
            // and corner 1 moves up 10.
            if (AlleyPosition)
            {
                int iFactor = startPoint.X > 300 ? -1 : 1;                      //  maintain line away from middle of display
                LEDAlleyPoints[0].Offset(0, -10 * iFactor);
                LEDAlleyPoints[1].Offset(0, 10 * iFactor);
            }
            else
            {
                int iFactor = startPoint.Y > 50 ? -1 : 1;                       // maintain line away from topright roofbar
                LEDAlleyPoints[0].Offset(10 * iFactor, 0);
                LEDAlleyPoints[1].Offset(-10 * iFactor, 0);
            }
            #endregion

            #region Calculate channel labels position
            // calculate the pin/pattern/groups.
            int offset = sizeLED.Height * 2;
            // Steps offset (40) from halfPoints[1] along (−sin a, cos a), the rotated y axis; the
            // wire label goes 1.6 times as far. Example at rotation 0: pattern label at (0, 30)
            // and wire label at (0, 54) from startPoint.
            patternNoGroupPoints = new Point((int)(halfPoints[1].X + offset * Math.Sin(-angle)), (int)(halfPoints[1].Y + offset * Math.Cos(-angle)));
            wireColourPoints = new Point((int)(halfPoints[1].X + offset * 1.6 * Math.Sin(-angle)), (int)(halfPoints[1].Y + offset * 1.6 * Math.Cos(-angle)));

            // at this juncture, I need to adjust the pos of LED as the widths have changed (hopefully without effecting normal LEDs!) - Y coordinate only at this stage
            if (AlleyPosition)
            {
                // Alley heads get a further fixed shift of both labels; nothing else in the class
                // changes them.
                patternNoGroupPoints.Offset(10, -10);
                wireColourPoints.Offset(0, 10);
            }
            #endregion
            
        
        }
        #endregion
        #region Calculations: AdjustPoints, AdjstColor
        /// <summary>
        /// Returns a new array: each point is offset by posn, and with lFlippedWidth set its x is
        /// mirrored first, as described on that field.
        /// </summary>
        private Point[] AdjustPoints(Point[] points, Point posn)
        {
            // note that this returns a new array based on the startpoint and the pattern displacements
            Point[] ret = new Point[points.Length];
            for (int index1 = 0; index1 < points.Length; index1++)
            {
                if (lFlippedWidth == 0)
                {
                    ret[index1] = new Point((posn.X + points[index1].X), (posn.Y + points[index1].Y));
                }
                else
                {
                    ret[index1] = new Point((int)(posn.X + (lFlippedWidth - points[index1].X)), (posn.Y + points[index1].Y));
                }
            }
            return ret;
        }

        /// <summary>
        /// A negative adjustment scales each channel by 1 + adjustment (−0.2 gives ×0.8); a
        /// positive one moves it that fraction of the way to 255. Values outside −1..1 take
        /// channels out of 0..255, and Color.FromArgb then throws.
        /// </summary>
        private Color AdjustColor(Color color, float adjustment)
        {
            // accurately, I would probably need to go to HSL
            float R = color.R;
            float G = color.G;
            float B = color.B;
            if (adjustment < 0)
            {
                adjustment += 1;
                R *= adjustment;
                G *= adjustment;
                B *= adjustment;
            }
            else
            {
                // darker/lighter
                R += (255 - R) * adjustment;
                G += (255 - G) * adjustment;
                B += (255 - B) * adjustment;
            }
            return Color.FromArgb(color.A, Convert.ToInt32(R), Convert.ToInt32(G), Convert.ToInt32(B));
        }
        #endregion

        #region Calculations: Draw
        /// <summary>
        /// Draws onto b with startPosition as the offset for every cached point, and refreshes the
        /// label bounds used by Within and the editors.
        /// </summary>
        public void DrawLED(Bitmap b, Point startPosition, bool Hovering, bool bForceOff = false)
        {
            using (Graphics grp = Graphics.FromImage(b))
            {
                grp.SmoothingMode = SmoothingMode.AntiAlias;

                sharedPen.Color = Color.Black;
                sharedBrush.Color = Color.Black;
                // create the polygons for the body
                Point[] bodyPoints = null;
                // A lit ALLEY head uses the nudged corners; an unlit ALLEY head falls back to the
                // plain rectangle.
                if (LEDtype == S21LEDtypes.ALLEY && colour != Utilities.LightbarColours.off)
                {
                    bodyPoints = AdjustPoints(LEDAlleyPoints, startPosition);
                }
                else
                {
                    bodyPoints = AdjustPoints(LEDPoints, startPosition);
                }

                // next I have to get the proper lightbarcolours from the dictionary
                bool result = Utilities.LightbarColourReference.TryGetValue(colour, out Color[] mapColours);
                // An unknown colour is written back to the field as off, so the head stays off
                // after this draw too.
                if (!result)
                {
                    colour = Utilities.LightbarColours.off;
                    mapColours = Utilities.LightbarColourReference[colour];
                }
                // I want to 'fade' the colours if bforceoff is true. This will lighten/darken the colours
                // note: ('white is flipped each time as 'white' is fundamentally a 'grey'
                if (colour == Utilities.LightbarColours.off)
                {
                    if (Hovering) grp.DrawPolygon(sharedGreyPen, bodyPoints);
                }
                else
                {
                    sharedBrush.Color = mapColours[0];
                    // draw perimeter
                    sharedPen.Color = colour == Utilities.LightbarColours.white ? Color.Gray : sharedBrush.Color;

                    // Forced off: white becomes LightGray, and other colours are lightened 90%
                    // toward white through AdjustColor.
                    if (bForceOff)
                    {
                        if (colour == Utilities.LightbarColours.white)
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
                    // draw LED
                    grp.FillPolygon(sharedBrush, bodyPoints);
                    grp.DrawPolygon(sharedPen, bodyPoints);
                    // text on top which is showtype
                    Point[] textpoint = { startPoint };
                    // The caption is centred on startPoint plus the draw offset, and DrawLEDType
                    // turns it to match the body.
                    DrawLEDType(grp, AdjustPoints(textpoint, startPosition)[0]);
                    // pattern number and group
                    patternNoGroupBounds[0] = DrawChannel(grp, PatternNoGroup, AdjustPoints(new Point[] { patternNoGroupPoints }, startPosition)[0], false, 20);
                    // The wire label uses a 14-em font against 20 for the pattern label;
                    // NotSelected is passed as empty text.
                    wireColourBounds[0] = DrawChannel(grp, wireColour == WireColours.NotSelected ? "" : WireColourDict[wireColour], AdjustPoints(new Point[] { wireColourPoints }, startPosition)[0], false, 14);

                }
            }
        }
        #endregion
        #region Click area logic
        /// <summary>
        /// The startPoint parameter is the draw offset and hides the field. Points are multiplied
        /// by scaleby, so location stays in control coordinates. A hit on the body takes priority,
        /// and labels are tested only on a miss while the head is lit.
        /// </summary>
        public ucS21.S21ClickArea Within(Point startPoint, Point location, decimal scaleby)
        {
            ucS21.S21ClickArea iRet = ucS21.S21ClickArea.off;
            // Decides whether a hit reports the whole body and single labels, or the left/right
            // split and channel labels.
            bool bIsSingle = Utilities.IsSingleLens(colour);

            // within the first part
            if (IsWithinPolygon(GetActualPoints(startPoint, scaleby, LEDPoints), location))
            {
                iRet = ucS21.S21ClickArea.LED;
            }

            // full dragging, and the left half of cross if double.
            if (IsWithinPolygon(GetActualPoints(startPoint, scaleby, LEDPoints), location))
            {
                iRet = ucS21.S21ClickArea.LED;
                // left/right.
                if (!bIsSingle)
                {
                    // The polygon corner 0, halfPoints[0], halfPoints[1], corner 3 is the half on
                    // the corner 0 side; a body hit outside it counts as the right half.
                    if (IsWithinPolygon(GetActualPoints(startPoint, scaleby, new Point[] { LEDPoints[0], halfPoints[0], halfPoints[1], LEDPoints[3] }), location))
                        iRet = ucS21.S21ClickArea.LEDLeft;
                    else
                        iRet = ucS21.S21ClickArea.LEDRight;
                }
            }

            if (iRet == ucS21.S21ClickArea.off)
            { 
                // if close to pattern/etc and not off
                if (colour != Utilities.LightbarColours.off)
                {
                    if (bIsSingle)
                    {   // just want to check patternnogroup and wirecolour bounds
                        // The stored bounds already include the draw offset and any mirroring, so
                        // they are scaled about origin (0,0), and GetActualPoints does not mirror
                        // them again.
                        if (IsWithinPolygon(GetActualPoints(new Point(0, 0), scaleby, GetAllPoints(patternNoGroupBounds[0])), location))
                            iRet = ucS21.S21ClickArea.PatternGroupNo;
                        else if (IsWithinPolygon(GetActualPoints(new Point(0, 0), scaleby, GetAllPoints(wireColourBounds[0])), location))
                            iRet = ucS21.S21ClickArea.WireColour;
                    }
                    else
                    {   // if within patternno/group or upperled, then they are clicking the Left channel.
                        if (IsWithinPolygon(GetActualPoints(new Point(0, 0), scaleby, GetAllPoints(patternNoGroupBounds[0])), location) ||
                            IsWithinPolygon(GetActualPoints(new Point(0, 0), scaleby, GetAllPoints(upperLEDBounds[0])), location))
                            iRet = ucS21.S21ClickArea.ChannelLeft;
                        else if (IsWithinPolygon(GetActualPoints(new Point(0, 0), scaleby, GetAllPoints(patternNoGroupBounds[1])), location) ||
                            IsWithinPolygon(GetActualPoints(new Point(0, 0), scaleby, GetAllPoints(upperLEDBounds[1])), location))
                            iRet = ucS21.S21ClickArea.Channelright;
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// Tests the interior of the polygon through a temporary GraphicsPath, which is disposed
        /// before the result is returned.
        /// </summary>
        private bool IsWithinPolygon(Point[] polygonPoints, Point location)
        {
            bool rtn = false;
            using (GraphicsPath tempPoint = new GraphicsPath())
            {
                tempPoint.AddPolygon(polygonPoints);
                rtn = tempPoint.IsVisible(location);
            }
            return rtn;
        }

        /// <summary>
        /// Corners run top-left, top-right, bottom-right, bottom-left, each rounded with
        /// Convert.ToInt32, which rounds halves to even.
        /// </summary>
        public static Point[] GetAllPoints(RectangleF r)
        {
            return new Point[]
            {
                new Point(Convert.ToInt32(r.Left), Convert.ToInt32(r.Top)),
                new Point(Convert.ToInt32(r.Right), Convert.ToInt32(r.Top)),
                new Point(Convert.ToInt32(r.Right), Convert.ToInt32(r.Bottom)),
                new Point(Convert.ToInt32(r.Left), Convert.ToInt32(r.Bottom)),
            };
        }
        /// <summary>
        /// Reads only the first four entries of bounds, so a shorter array throws. It mirrors x
        /// unless lFlippedWidth is 0 or startPoint is the origin. Example: start (10,20), bound
        /// (30,5), scale 1.5, no flip gives (60, 38), with 37.5 rounded to even.
        /// </summary>
        public Point[] GetActualPoints(Point startPoint, decimal scaleBy, Point[] bounds)
        {
            Point[] rtn = new Point[4];               // 4 corners of a rotated rectangle
            for (short i1 = 0; i1 < rtn.Length; i1++)
            {
                if (lFlippedWidth == 0 || startPoint.X == 0 && startPoint.Y == 0)
                {
                    rtn[i1].X = Convert.ToInt32((startPoint.X + bounds[i1].X) * scaleBy);
                }
                else
                {
                    rtn[i1].X = Convert.ToInt32((startPoint.X + (lFlippedWidth - bounds[i1].X)) * scaleBy);
                }
                rtn[i1].Y = Convert.ToInt32((startPoint.Y + bounds[i1].Y) * scaleBy);
            }
            return rtn;
        }
        #endregion
        #region Edit Wire Colour, Pattern/Group functions
        /// <summary>
        /// Opens the wire colour dropdown over the last drawn wire label, scaled into the
        /// PictureBox, with the current colour preselected.
        /// </summary>
        public void EditWireColour(PictureBox pb, decimal scaleBy)
                {
            TempComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            TempComboBox.Items.Clear();
            TempComboBox.DisplayMember = "Value";
            TempComboBox.ValueMember = "Key";

            // Until I can adapt the dictionarly to be a proper 'base class' which would then return the dropdown values and alias names,
            // it will have to be 'fixed' for now
            foreach (KeyValuePair<WireColours, string> entry in WireColourDict)
            {
                TempComboBox.Items.Add(entry);
                // The current colour is selected before the handlers are attached below, so that
                // selection does not trigger a commit.
                if (wireColour == entry.Key) TempComboBox.SelectedItem = TempComboBox.Items[TempComboBox.Items.Count - 1];
            }

            Point[] points = GetActualPoints(new Point(0, 0), scaleBy, GetAllPoints(wireColourBounds[0]));
            TempComboBox.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(wireColourBounds[0].Width * (float)scaleBy), Convert.ToInt32(wireColourBounds[0].Height * (float)scaleBy));
            TempComboBox.Visible = true;
            pb.Controls.Add(TempComboBox);
            TempComboBox.Focus();
            TempComboBox.DroppedDown = true;

            // Subscribed on every open and removed in FinaliseEditWireColour, so handlers do not
            // pile up over repeated edits.
            TempComboBox.Leave += TempComboBox_Leave;
            TempComboBox.SelectedIndexChanged += TempComboBox_Leave;
            TempComboBox.KeyDown += TempComboBox_KeyDown;
        }

        /// <summary>
        /// Return moves focus to the parent, which fires Leave and so commits the choice.
        /// </summary>
        private void TempComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                TempComboBox.Parent.Focus();
            }
        }

        private void TempComboBox_Leave(object sender, EventArgs e)
        {
            FinaliseEditWireColour();
        }

        private void FinaliseEditWireColour()
        {
            // Handlers are removed before focus moves to the parent, so the Leave that this causes
            // cannot call back into the commit.
            TempComboBox.Leave -= TempComboBox_Leave;
            TempComboBox.SelectedIndexChanged -= TempComboBox_Leave;
            TempComboBox.KeyDown -= TempComboBox_KeyDown;
            TempComboBox.Parent.Focus();
            TempComboBox.Visible = false;
            wireColour = ((KeyValuePair<WireColours, string>)TempComboBox.SelectedItem).Key;
            return;
        }

        /// <summary>
        /// Overlays the TextBox on the chosen channel's label box. Tag records the click area so
        /// the commit handler can read it, and MaxLength caps the text at four characters.
        /// </summary>
        public void EditPatternNoGroup(PictureBox pb, decimal scaleBy, ucS21.S21ClickArea iType)
        {
            TempInputField.Leave += EditPatternNoGroupComplete;
            TempInputField.KeyDown += EditPatternNoGroupKeyDown;
            TempInputField.Multiline = true;
            TempInputField.TextAlign = HorizontalAlignment.Center;
            TempInputField.WordWrap = false;
            TempInputField.Tag = iType;
            TempInputField.MaxLength = 4;
            TempInputField.MinimumSize = new Size(40, 20);

            Point[] points = null;
            switch (iType)
            {
                case ucS21.S21ClickArea.LED:
                case ucS21.S21ClickArea.PatternGroupNo:
                    // LED, PatternGroupNo and ChannelLeft all edit over slot 0, and Channelright
                    // over slot 1; every case loads the same PatternNoGroup text.
                    points = GetActualPoints(new Point(0, 0), scaleBy, GetAllPoints(patternNoGroupBounds[0]));
                    TempInputField.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(patternNoGroupBounds[0].Width * (float)scaleBy), Convert.ToInt32(patternNoGroupBounds[0].Height * (float)scaleBy));
                    TempInputField.Text = PatternNoGroup;
                    break;
                case ucS21.S21ClickArea.ChannelLeft:
                    points = GetActualPoints(new Point(0, 0), scaleBy, GetAllPoints(patternNoGroupBounds[0]));
                    TempInputField.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(patternNoGroupBounds[0].Width * (float)scaleBy), Convert.ToInt32(patternNoGroupBounds[0].Height * (float)scaleBy));
                    TempInputField.Text = PatternNoGroup;
                    break;
                case ucS21.S21ClickArea.Channelright:
                    points = GetActualPoints(new Point(0, 0), scaleBy, GetAllPoints(patternNoGroupBounds[1]));
                    TempInputField.SetBounds(points[0].X, points[0].Y, Convert.ToInt32(patternNoGroupBounds[1].Width * (float)scaleBy), Convert.ToInt32(patternNoGroupBounds[1].Height * (float)scaleBy));
                    TempInputField.Text = PatternNoGroup;
                    break;
            }


            TempInputField.Visible = true;
            pb.Controls.Add(TempInputField);
            TempInputField.Focus();
            // Selects all of the text so that typing replaces it.
            TempInputField.Select(0, TempInputField.Text.Length);
            return;
        }

        /// <summary>
        /// Return is swallowed and focus moves to the parent, which fires Leave and commits the
        /// edit.
        /// </summary>
        private void EditPatternNoGroupKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                ((TextBox)sender).Parent.Focus();
            }
        }

        /// <summary>
        /// Every listed click area stores into the same PatternNoGroup. The listener is notified
        /// before the box is hidden, and the handlers are detached at the end so the next edit
        /// starts clean.
        /// </summary>
        private void EditPatternNoGroupComplete(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            string ls = t.Text.ToUpper();
            switch ((ucS21.S21ClickArea)t.Tag)
            {
                case ucS21.S21ClickArea.LED:
                case ucS21.S21ClickArea.PatternGroupNo:
                case ucS21.S21ClickArea.ChannelLeft:
                case ucS21.S21ClickArea.Channelright:
                    PatternNoGroup = ls;
                    break;
            }
            lastChannelEdited = ls;
            OnSomethingChanged(e);
            t.Parent.Focus();
            t.Visible = false;
            t.Leave -= EditPatternNoGroupComplete;
            t.KeyDown -= EditPatternNoGroupKeyDown;
        }

        protected void OnSomethingChanged(EventArgs e)
        {
            SomethingChanged?.Invoke(this, e);
        }
        #endregion
        #region Drawing functions
        /// <summary>
        /// Builds the caption as a path centred just below loc, then turns it about loc to one of a
        /// few fixed readable angles and fills it black.
        /// </summary>
        private void DrawLEDType(Graphics grp, Point loc)
        {

            using (GraphicsPath gp = new GraphicsPath())
            {
                using (Matrix m = new Matrix())
                {
                    grp.SmoothingMode = SmoothingMode.AntiAlias;
                    string d = "";
                    switch (LEDtype)
                    {
                        case S21LEDtypes.XTP3:
                            d = "XTP3";
                            break;
                        case S21LEDtypes.XTP4:
                            d = "XTP4";
                            break;
                        case S21LEDtypes.XTP6:
                            d = "XTP6";
                            break;
                        default:
                            d = "WORK";
                            break;
                    }
                    // The 2 px shift applies only to the text placement; it is undone before the
                    // rotation so the pivot stays at loc.
                    loc.Y += 2;   // center it better
                    gp.AddString(
                            d,              // text to draw
                            ffArial,  // or any other font family
                            (int)FontStyle.Regular,  // font style (bold, italic, etc.)
                            18,      // em size Height 
                            loc,        // location where to draw text
                            sharedStringFormat
                        );
                    loc.Y -= 2;

                    // now calculate rotation required to position text
                    int iRotation = Convert.ToInt32((double)rotation * 180 / Math.PI);
                    switch (iRotation)
                    {
                        case -30:
                            iRotation = lFlippedWidth == 0 ? -30 : 30;
                            break;
                        case -150:
                            iRotation = lFlippedWidth == 0 ? 30 : -30;
                            break;
                        case -90:
                            iRotation = lFlippedWidth == 0 ? -90 : 90;
                            break;
                        case 0:
                        case 180:
                            iRotation = 0;
                            break;
                        case 30:
                            iRotation = 30;
                            break;
                        case 150:
                            iRotation = -30;
                            break;
                    }

                    if (iRotation != 0)
                    {
                        m.RotateAt(iRotation, loc);
                        gp.Transform(m);
                    }
                    grp.FillPath(System.Drawing.Brushes.Black, gp);
                }
            }
        }

        /// <summary>
        /// Draws str (or a dot when empty) centred on loc and returns its bounds padded by 5 on
        /// every side, with width at least 50. Example: text bounds 30 × 16 at (100, 200) give (95,
        /// 195), width 40 raised to 50, height 26.
        /// </summary>
        public RectangleF DrawChannel(Graphics grp, string str, Point loc, bool drawDot, int emSize)
        {
            RectangleF b = new RectangleF();
            using (GraphicsPath gp = new GraphicsPath())
            {
                grp.SmoothingMode = SmoothingMode.AntiAlias;
                string d = str;
                if (string.IsNullOrEmpty(d)) d = "⬤";
                gp.AddString(
                        d,              // text to draw
                        ffArial,  // or any other font family
                        (int)FontStyle.Bold,  // font style (bold, italic, etc.)
                        emSize,      // em size Height 
                        loc,        // location where to draw text
                        sharedStringFormat
                    );
                b = gp.GetBounds();
                b.X -= 5F;
                b.Y -= 5F;
                b.Width += 10;
                if (b.Width < 50) b.Width = 50;
                b.Height += 10;
                if (!drawDot)
                {
                    // A white stroke of penThickness is drawn first and the black fill on top,
                    // leaving a white outline around each glyph.
                    grp.DrawPath(new Pen(Brushes.White, penThickness), gp);
                    grp.FillPath(Brushes.Black, gp);
                }
                else
                {
                    grp.DrawRectangle(animateOffPen, b.X, b.Y, b.Width, b.Height);
                }
            }
            return b;
        }
        #endregion

   
    }
}
