/*
 * Builds a set of lightbar shell images from the embedded resources and stores them in
 * vantageShellImages. Each "v_rear" bitmap becomes five colour variants, and each "v_top" bitmap
 * is stored as one plain copy. It also defines VantageLength, which holds a length choice and
 * decides from its leading number whether message display is enabled. Finally it declares the
 * short-backed vantageClickArea values.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Linq.Expressions;
using FastColoredTextBoxNS;
using System.Management;
using System.Diagnostics.SymbolStore;
using System.Windows.Threading;
using NAudio.Wave;
using NAudio.Utils;
using System.Diagnostics.Eventing;

namespace RenveLix
{
    public partial class ucVantage : UserControl
    {
        private void loadVantageImages()
        {
            // Passing true for both flags lets the resource manager create the set if needed and
            // fall back to parent cultures when the current UI culture has no resources of its
            // own.
            System.Resources.ResourceSet resourceSet = Properties.Resources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);
            // off is listed but skipped at the check below. So each rear image yields five
            // variants: clear, red, blue, amber and white.
            Utilities.LightbarColours[] imageColours = { Utilities.LightbarColours.off, Utilities.LightbarColours.clear, Utilities.LightbarColours.red, Utilities.LightbarColours.blue, Utilities.LightbarColours.amber, Utilities.LightbarColours.white };
            foreach (System.Collections.DictionaryEntry r in resourceSet)
            {
                var name = r.Key.ToString();
                if (name.StartsWith("v_rear"))
                {
                    var readbm = r.Value as Bitmap;
                    if (readbm != null)
                    {
                        foreach (Utilities.LightbarColours colour in imageColours)
                        {
                            if (colour != Utilities.LightbarColours.off)
                            {
                                // Every variant gets its own clone, because the source bitmap is
                                // disposed once all of its variants are made.
                                var newImage = (Bitmap)((Image)readbm).Clone();
                                Color? newColour = null;
                                switch (colour)
                                {
                                    case Utilities.LightbarColours.off:
                                    case Utilities.LightbarColours.clear:
                                        break;
                                    case Utilities.LightbarColours.amber:
                                        newColour = Color.FromArgb(255, 243, 199, 152);
                                        break;
                                    case Utilities.LightbarColours.red:
                                        newColour = Color.FromArgb(255, 243, 152, 152);
                                        break;
                                    case Utilities.LightbarColours.blue:
                                        newColour = Color.FromArgb(255, 152, 181, 243);
                                        break;
                                    case Utilities.LightbarColours.white:
                                        newColour = Color.FromArgb(255, 255, 255, 255);
                                        break;
                                    default: break;
                                }
                                // Only clear reaches here without a colour, so it is stored as an
                                // untinted clone. The key is the resource name plus the enum name;
                                // for example, a name "v_rearX" with amber gives "v_rearXamber".
                                if (!newColour.HasValue)
                                {
                                    vantageShellImages.TryAdd(name + colour.ToString(), newImage);
                                }
                                else if (colour == Utilities.LightbarColours.white)
                                {
                                    // White passes -0.03f where the other tints pass -0.2f. All of
                                    // them pass 70.
                                    vantageShellImages.TryAdd(name + colour.ToString(), Utilities.MakeChromaChange(newImage, newColour.Value, -0.03f, 70));
                                }
                                else vantageShellImages.TryAdd(name + colour.ToString(), Utilities.MakeChromaChange(newImage, newColour.Value, -0.2f, 70));
                            }
                        }

                    }
                    ((Image)readbm).Dispose();
                }
                else if (name.StartsWith("v_top"))
                {
                    // Top images get no tinting and are keyed by the bare resource name. Their
                    // source bitmap is not disposed here.
                    var readbm = r.Value as Bitmap;
                    vantageShellImages.TryAdd(name, (Bitmap)((Image)readbm).Clone());
                }
            }
        }

        private class VantageLength
        {
            /// <summary>
            /// With a minimum of 0, any title whose leading number is 1 or more enables message
            /// display.
            /// </summary>
            private const int MESSAGE_DISPLAY_MINIMUM_LENGTH = 0;
            internal string LengthTitle;
            internal string LengthDefn;
            internal bool Legacy;
            internal bool MessageDisplayEnabled;
            internal uint UserAuth;

            internal VantageLength(string Title, string Definition, uint UserAuth, bool Legacy = false)
            {
                this.LengthTitle = Title;
                this.LengthDefn = Definition;
                this.UserAuth = UserAuth;
                this.Legacy = Legacy;
                // MessageDisplayEnabled is always derived from the title rather than passed in.
                SetMessageDisplayEnabled();
            }

            /// <summary>
            /// Expects "Title - Definition", e.g. "1200 mm - Standard" gives "1200 mm" and
            /// "Standard". Only the first two '-' pieces are used. UserAuth stays 0 and Legacy
            /// stays false.
            /// </summary>
            internal VantageLength(string initialisationString)
            {
                var initValues = initialisationString.Split('-');
                LengthTitle = initValues[0].Trim();
                // With no '-', the definition is empty, and ToString then returns "Title - " with
                // a trailing separator.
                if (initValues.Length < 2)
                    LengthDefn = "";
                else
                    LengthDefn = initValues[1].Trim();

                SetMessageDisplayEnabled();
            }

            /// <summary>
            /// Reads the text before the first space of the title. "1200 mm" parses to 1200, and
            /// 1200 &gt; 0 gives true. "0 mm" gives false. If the text does not parse as a short,
            /// as with "Custom" or "40000 mm" (which overflows short), the field keeps its default
            /// of false.
            /// </summary>
            private void SetMessageDisplayEnabled()
            {
                short s;
                if (short.TryParse(LengthTitle.Split(' ')[0], out s))
                {
                    MessageDisplayEnabled = (s > MESSAGE_DISPLAY_MINIMUM_LENGTH);
                }

            }

            /// <summary>
            /// For parts without a '-', this output parses back through the string constructor to
            /// the same title and definition.
            /// </summary>
            public override string ToString()
            {
                return LengthTitle + " - " + LengthDefn;
            }

        }

        /// <summary>
        /// The values are explicit and have gaps: off is -1 and the LED side areas are 100 and 101.
        /// Any number converted to this enum must match one of these exactly to name a member.
        /// </summary>
        public enum vantageClickArea : short
        {
            off                     = -1,
            LED                     = 1,
            sign                    = 2,
            Channel                 = 4,
            ChannelLeft             = 7,
            Channelright            = 8,

            CableLeft               = 21,
            CableRight              = 22,
            FrontMessageDisplay     = 23,
            RearMessageDisplay      = 24,
            AutoDim                 = 25,
            LengthChange            = 26, 
            ControllerGuide         = 27,

            LEDLeft = 100,
            LEDRight = 101
        }

    }
}
