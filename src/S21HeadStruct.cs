/*
 * Builds lens configurations. S21HeadStruct holds one head's parent type, start point, index and
 * rotation, converted from degrees to radians, plus two flags derived from the angle. The
 * S21LensConfig constructor sizes three lens rectangles from bitmap resources. It keeps only the
 * heads whose parent matches the lens type's first character. When flipped, it mirrors their
 * indexes. Its methods then hit-test points against scaled regions and draw the heads. Fields
 * marked XmlIgnore are not serialized, so deserialized objects keep their initial values.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace RenveLix {
    [Serializable()]
    public class S21HeadStruct {
        [XmlAttributeAttribute()]
        public string parent;
        public Point startPoint;
        [XmlAttributeAttribute()]
        public decimal rotation;
        [XmlAttributeAttribute()]
        public short index;
        /// <summary>
        /// These flags are set only by the parameterized constructor, so instances built by the XML
        /// serializer leave both false.
        /// </summary>
        [XmlIgnoreAttribute()]
		public bool AlleyPosition = false;
		[XmlIgnoreAttribute()]
		public bool DiagonalPosition = false;

		public S21HeadStruct() { }
        /// <summary>
        /// The flags are worked out from the absolute angle. ±90 sets AlleyPosition. Any angle that
        /// is not a multiple of 180 and not 90 sets DiagonalPosition, so 45 and 270 are diagonal,
        /// while 0 and 180 set neither flag.
        /// </summary>
        public S21HeadStruct(short LEDindex, string parentType, int Ox, int Oy, short rotate = 0) {
            parent = parentType;
            startPoint = new Point(Ox, Oy);
            rotation = DegreesToRadians(rotate);
            index = LEDindex;
			short AbsRot = Math.Abs(rotate);
			AlleyPosition = AbsRot == 90;
			DiagonalPosition = (AbsRot % 180 != 0) && !AlleyPosition;
        }

        /// <summary>
        /// For example, 90 degrees becomes about 1.5708 radians, converted from double to decimal.
        /// </summary>
        private decimal DegreesToRadians(short degrees) {
            return Convert.ToDecimal((double)degrees * Math.PI / 180); ;
        }
    }

	[Serializable()]
	public class S21LensConfig : IDisposable {
		[XmlAttributeAttribute()]
		public string sType;
		[XmlAttributeAttribute()]
		public ucS21.S21ShellColours colour;
		public System.Collections.Generic.List<S21HeadConfig> heads;
		public Rectangle[] lensPosition;
		[XmlAttributeAttribute()]
		public bool bFlipped;
		[XmlIgnoreAttribute()]
		public System.Collections.Generic.List<System.Collections.Generic.List<PatternData.PhaseChannelData.HeadIntensity>> onList;

		//These lists are used to for the heads to know what they need to do.
		[XmlIgnoreAttribute()]
		public System.Collections.Generic.List<PatternData.PhaseChannelData.HeadIntensity> highlightList = new System.Collections.Generic.List<PatternData.PhaseChannelData.HeadIntensity>();
		[XmlIgnoreAttribute()]
		public System.Collections.Generic.List<PatternData.PhaseChannelData.HeadIntensity> maskList = new System.Collections.Generic.List<PatternData.PhaseChannelData.HeadIntensity>();
		[XmlIgnoreAttribute()]
		public System.Collections.Generic.List<short> phaseList = new System.Collections.Generic.List<short>();

		private bool isDisposed = false;
		[NonSerialized]
		public short solarOn;

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The items are disposed before the list is cleared. Once isDisposed is set, later calls
		/// do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (!isDisposed) {
				if (disposing) {
					if (heads != null) {
						heads.DisposeItems();
						heads.Clear();
					}
				}
			}
			isDisposed = true;
		} 

		/// <summary>
		/// Any colour not listed here maps to 0.
		/// </summary>
		public byte GetColourBits() {
			switch (colour) {
				case ucS21.S21ShellColours.red:
					return 1;
				case ucS21.S21ShellColours.blue:
					return 2;
				case ucS21.S21ShellColours.amber:
					return 4;
				case ucS21.S21ShellColours.clear:
					return 16;
				default:
					return 0;
			}
		}

		public S21LensConfig() { }

		public S21LensConfig(string lensType, ucS21.S21ShellColours shellColour, System.Collections.Generic.List<S21HeadStruct> headInfo, bool flipped)
		{
			bFlipped = flipped;
			solarOn = 0; //not active yet

			// Entries 0 and 1 take the rear bitmap's size and entry 2 takes the top bitmap's size;
			// only Width and Height are set, so every Location stays at 0,0. A flipped lens loads
			// the resource names with "F" appended, and a missing resource makes GetObject return
			// null, so reading Width throws.
			lensPosition = new Rectangle[3];
			string tmpFlip = bFlipped ? "F" : "";
			using (Bitmap tmp = (Bitmap)RenveLix.Properties.Resources.ResourceManager.GetObject("s21_rear" + lensType + tmpFlip)) {
				lensPosition[0].Width = tmp.Width;
				lensPosition[0].Height = tmp.Height;
				lensPosition[1].Width = tmp.Width;
				lensPosition[1].Height = tmp.Height;
				using (Bitmap tmpTop = (Bitmap)RenveLix.Properties.Resources.ResourceManager.GetObject("s21_top" + lensType + tmpFlip)) {
					lensPosition[2].Width = tmpTop.Width;
					lensPosition[2].Height = tmpTop.Height;
				}
			}

			sType = lensType[0].ToString();
			colour = shellColour;
			if (heads != null) {
				heads.DisposeItems();
				heads.Clear();
			}
			heads = new System.Collections.Generic.List<S21HeadConfig>();
			foreach (S21HeadStruct tmpStr in headInfo) {
				// A head is kept only if its parent equals sType and its X lies left of the rear
				// bitmap's width. When flipped, the top bitmap's width is passed on as an offset.
				if (sType == tmpStr.parent && lensPosition[0].Width > tmpStr.startPoint.X) {
					heads.Add(new S21HeadConfig(tmpStr.startPoint, tmpStr.rotation, tmpStr.index, bFlipped ? lensPosition[2].Width : 0, tmpStr.AlleyPosition, tmpStr.DiagonalPosition));
				}
			}
			if (flipped) {
				foreach (S21HeadConfig currHead in heads)
					if (currHead.index > 0) {
						// An index of 0 falls to the else branch and becomes -3.
						currHead.index = (short)(4 - currHead.index); //1 -> 3 | 2 -> 2 | 3 -> 1
					} else {
						currHead.index = (short)(-3 - currHead.index);//-1 -> -2 | -2 -> -1 | -3 -> -3
					}
			}
			highlightList = new System.Collections.Generic.List<PatternData.PhaseChannelData.HeadIntensity>();
			maskList = new System.Collections.Generic.List<PatternData.PhaseChannelData.HeadIntensity>();
		}

		/// <summary>
		/// The rear rectangle is moved down 60 and shortened by 90, then scaled, then its height is
		/// cut to two-thirds. For example, a scaled height of 300 becomes 200.
		/// </summary>
		public bool within(Point location, decimal scaleby) {
			Rectangle viewLens = lensPosition[0];
			viewLens.Y += 60; 
			viewLens.Height -= 90;
			viewLens = Utilities.AdjustByScale(viewLens, scaleby);
			viewLens.Height = Convert.ToInt32(viewLens.Height * 0.667);
			return viewLens.Contains(location);
		}

		/// <summary>
		/// Returns true inside the left box, false inside its mirror image, and null elsewhere. The
		/// mirror sets X to BarLength − X − Width, so with BarLength 1000, a scaled X of 300 and a
		/// width of 120, it lands at 580.
		/// </summary>
		public bool? withinCableLeft(Point location, decimal scaleby, ushort BarLength, int Adjustment) {
			Rectangle viewLens = Utilities.AdjustByScale(new Rectangle(255 + Adjustment, 122, 120, 30), scaleby);
			if (viewLens.Contains(location))
				return true;
			else {
				viewLens.X = BarLength - viewLens.X - viewLens.Width;
				return viewLens.Contains(location) ? false : default(bool?);
			}
		}

		public bool withinLength(Point location, decimal scaleby, ushort BarLength) {
			Rectangle viewLens = Utilities.AdjustByScale(new Rectangle(0, 0, 260, 40), scaleby);
			// This centres the box horizontally. For example, BarLength 800 with a scaled width of
			// 260 gives X = 400 − 130 = 270.
			viewLens.X = Convert.ToInt32((BarLength / 2d) - (viewLens.Width / 2d));
			return viewLens.Contains(location);
		}

		public void drawHeads(Bitmap bmp, bool bOn, bool Hovering, bool bForceOff = false, bool bNoChannels = false) {
			// Sorting a copy leaves the order of heads intact, since withinHead reports positions
			// in that list. False sorts before true, so clear heads are drawn last.
			System.Collections.Generic.List<S21HeadConfig> copiedHeads = new System.Collections.Generic.List<S21HeadConfig>();
			copiedHeads.AddRange(heads);
			copiedHeads.Sort((a, b) => (a.colour == Utilities.LightbarColours.clear).CompareTo(b.colour == Utilities.LightbarColours.clear));
			foreach (S21HeadConfig currHead in copiedHeads) {
				currHead.DrawLED(bmp, lensPosition[2].Location, Hovering, bForceOff);
			}
		}

		/// <summary>
		/// Returns the first head's list position together with the non −1 value its Within gave,
		/// or {-1, -1} if no head matches.
		/// </summary>
		public short[] withinHead(Point location, decimal scaleby) {
			for (short i = 0; i < heads.Count; i++) {
				short[] headFound = new short[] { i, (short)heads[i].Within(lensPosition[2].Location, location, scaleby) };
				if (headFound[1] != -1)
					return headFound;
			}
			return new short[] { -1, -1 };
		}
	}
}
