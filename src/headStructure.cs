/*
 * Serializable layout entry that places one head on the lens type named by parent, with a start
 * point, a rotation in radians and a head index.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using static RenveLix.ucPursuit;

namespace RenveLix
{
    [Serializable()]
    public class headStructure
    {
        [XmlAttribute()] public string parent;
        public Point startPoint;
        [XmlAttribute()] public decimal rotation;
        [XmlAttribute()] public short index;

        public headStructure() { }

        public headStructure(short lensIndex, string parentType, int startX, int startY, short rotate = 0)
        {
            this.parent = parentType;
            this.startPoint = new Point(startX, startY);
            this.rotation = d2r(rotate);
            this.index = lensIndex;
        }

        /// <summary>
        /// Degrees to radians, e.g. 90 gives about 1.5708.
        /// </summary>
        private decimal d2r(short degrees)
        {
            return Convert.ToDecimal((degrees * Math.PI) / 180.0);
        }
    }
}
