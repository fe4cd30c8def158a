/*
 * Defines the colour, click-area and length types used by the pursuit control. The enums give
 * named options fixed numeric codes, many of them explicit and out of order. PursuitLength reads a
 * length from the number at the start of a text title, and that length decides which optional
 * features are available.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using static RenveLix.frmMain;
using RenveLix.Properties;

namespace RenveLix
{
    public partial class ucPursuit : UserControl
    {
        public enum pursuitShellColours : sbyte
        {
            /// <summary>
            /// clear takes 0 because it follows off; the rest are set explicitly and out of order,
            /// e.g. smoke is 31.
            /// </summary>
            off = -1, clear, smoke = 31, red = 1, blue = 2, darkblue = 8, amber = 3
        }

        public enum pursuitUpperHeadColours : sbyte
        {
            /// <summary>
            /// white and clear both equal 0, and amberblue and blueamber both equal 5, so those
            /// pairs cannot be told apart by value.
            /// </summary>
            off = -1, white, clear = 0, red, blue, amber, redblue, amberblue, blueamber = 5, green, amberred, black, amberwhite
        }

        public enum pursuitLowerHeadColours : byte
        {
            Off = 0, White, Amber = 3, Red, Blue, Green
        }

        public enum pursuitClickArea : short
        {
            lower, upper, sign, lowerChannel, upperChannel, lowerChannelLeft, lowerChannelright, upperChannelLeft, upperChannelright,
            CableLeft = 21, CableRight, FrontMatrix, RearMatrix, AutoDim, LengthChange, upperLEDLeft = 100, upperLEDRight, off = -1
        }

        class PursuitLength
        {
            internal string LengthTitle;
            internal string LengthDefn;
            internal short Length = 0;
            internal bool MatrixEnabled;
            internal bool SolarEnabled;
            internal bool isDefault;
            internal PursuitLength(string[] newItem, bool isDefault = false)
            {
                this.LengthTitle = newItem[0];
                this.LengthDefn = newItem[1];
                // The length is the title's first space-separated token, e.g. "1200 mm" gives
                // 1200; if that token does not parse, TryParse leaves Length at 0.
                short.TryParse(newItem[0].Split(' ')[0], out this.Length);
                SetlengthLimits();
                this.isDefault = isDefault;
            }

            internal PursuitLength(string initialisationString)
            {
                // Splits "title - definition" text such as "1200 mm - Standard"; only the first
                // two pieces are used, so a definition containing another dash is cut there, and
                // isDefault stays false.
                string[] LengthStringElements = initialisationString.Split('-');

                LengthTitle = LengthStringElements[0].Trim();

                if (LengthStringElements.Length < 2)
                    this.LengthDefn = "";
                else
                    this.LengthDefn = LengthStringElements[1].Trim();

                short.TryParse(this.LengthTitle.Split(' ')[0], out this.Length);
                SetlengthLimits();
            }

            private void SetlengthLimits()
            {
                // 1200 or more enables both matrix and solar; 900 to 1199 enables solar only.
                MatrixEnabled = Length >= 1200;
                SolarEnabled = Length >= 900;
            }

            public override string ToString()
            {
                return LengthTitle + " - " + LengthDefn;
            }

            public override bool Equals(Object obj)
            {
                PursuitLength other = obj as PursuitLength;
                if (other == null)
                {
                    return false;
                }

                // LengthTitle and isDefault are ignored, so entries with the same number and
                // definition but different titles compare equal.
                return other.Length == this.Length && other.LengthDefn == this.LengthDefn;
            }
        }
    }
}
