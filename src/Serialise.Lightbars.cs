/*
 * Lightbar design files. A shared base holds sign-off, description and cost fields plus a power
 * estimate, and the Pursuit, Vantage and S21 types each count their LED channels from their lens
 * and head layouts. Pursuit and Vantage also build a device image. They compile the logic, return
 * an empty list on a compile error, and add data-loss, message and bar-specific settings. When a
 * channel belongs to the second controller they also add SET_LED32_SLAVE followed by the transmit
 * message settings. Head lists must be non-null before the counting methods run, and
 * RepairLensConfig makes them so for Pursuit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using static RenveLix.Utilities;

namespace RenveLix
{
    public static partial class Serialise
    {
        /// <summary>What Pursuit, Vantage and S21 lightbars share.</summary>
        public abstract class LightbarFileType : BaseFileType
        {
            public bool bEngineering, bProduction, bRelease, bSales, bLocked, CableExitLeft;
            public string BOMadjust, sBranding, sDesc, sEngineering, sMountingKit, sNotes, sProduction, sRelease, sRevision, sSales;
            public string dEngineering, dProduction, dRelease, dRevision, dSales;
            /// <summary>Starts with the length in mm, e.g. "1200".</summary>
            public string lensLength;
            public decimal dLabour;
            public DateTime saveTime;

            /// <summary>The worst case: every fitted LED channel on, at 2.0 W each.</summary>
            public string getMaxAvePower() => (LedChannelCount() * 2.0).ToString("0.#");
            /// <summary>
            /// Each subclass counts its own channels. With 10 channels getMaxAvePower gives "20";
            /// because the product is always a whole even number, the "0.#" format never shows a
            /// decimal.
            /// </summary>
            protected abstract int LedChannelCount();
        }

        public class PursuitFileType : LightbarFileType
        {
            public ushort HCID;
            public lensConfig[] lensConfiguration;
            public MatrixType MatrixFrontType, MatrixRearType;
            public byte Hysteresis, TDelay;
            public bool LightSensor;
            public int PhotoM, PhotoO, PhotoS;
            public ushort LossAddr, LossTimeout, PTfail, thresholdDay, thresholdNight, thresholdDelay;
            public ushort[] throttlingPWM, throttlingTemp;

            public PursuitFileType() { FileType = "v2pursuit"; }

            /// <summary>
            /// Off reads as "None"; any other matrix type shows its enum name.
            /// </summary>
            [XmlIgnore] public string MatrixFront => MatrixFrontType == MatrixType.Off ? "None" : MatrixFrontType.ToString();
            [XmlIgnore] public string MatrixBack => MatrixRearType == MatrixType.Off ? "None" : MatrixRearType.ToString();
            /// <summary>
            /// GetSolarCount counts the set bits of each lens's solarOn taken as 16 bits: solarOn
            /// 0b1011 on one lens and 0b1 on another give 3 + 1 = 4, shown as "4 PV Cells".
            /// </summary>
            [XmlIgnore] public string Solar => GetSolarCount() == 0 ? "No PV Cells" : GetSolarCount() + " PV Cells";

            public void ClearSolarAndGsync()
            {
                foreach (lensConfig l in lensConfiguration) { l.solarOn = 0; l.GSyncPosition = 0; }
            }

            /// <summary>solarOn holds one bit per panel position on a lens.</summary>
            public ushort GetSolarCount() => (ushort)lensConfiguration.Sum(l => Convert.ToString((ushort)l.solarOn, 2).Count(c => c == '1'));
            /// <summary>
            /// A GSyncPosition of 0 means the lens has no G-sync, which is the value
            /// ClearSolarAndGsync writes.
            /// </summary>
            public bool HasGsync() => lensConfiguration.Any(l => l.GSyncPosition != 0);

            public void RepairLensConfig()
            {
                // A file without lenses gets an empty array, so the counting methods return 0 for
                // it.
                lensConfiguration = lensConfiguration ?? new lensConfig[0];
                foreach (lensConfig l in lensConfiguration)
                {
                    // A missing head list becomes empty, since hasSlave, getHeadCount and
                    // LedChannelCount all read l.heads.
                    l.heads = l.heads ?? new List<headConfig>();
                    // Heads read from a file carry their place but not their drawn shape.
                    foreach (headConfig h in l.heads) h.calculatePoints();
                }
            }

            /// <summary>Channels above 32 are driven by a second (slave) controller.</summary>
            public bool hasSlave() => lensConfiguration.Any(l => l.heads.Any(h => h.channelUpper.Concat(h.channelLower).Any(c => c > 32)));
            public int getHeadCount() => lensConfiguration.Sum(l => l.heads.Count);

            /// <summary>
            /// Upper colours that light two channels instead of one.
            /// </summary>
            private static readonly ucPursuit.pursuitUpperHeadColours[] splitColours = { ucPursuit.pursuitUpperHeadColours.redblue, ucPursuit.pursuitUpperHeadColours.amberblue, ucPursuit.pursuitUpperHeadColours.amberred, ucPursuit.pursuitUpperHeadColours.amberwhite };
            /// <summary>
            /// An upper head that is off counts 0, a split colour counts 2 and any other colour
            /// counts 1, plus 1 when a lower colour is set; an amberred upper head with a lower
            /// colour counts 3.
            /// </summary>
            protected override int LedChannelCount() => lensConfiguration.Sum(l => l.heads.Sum(h =>
                (h.colour == ucPursuit.pursuitUpperHeadColours.off ? 0 : splitColours.Contains(h.colour) ? 2 : 1) + (h.LowerColour != 0 ? 1 : 0)));

            public List<byte> getBin(ushort hcid, patternParse patterns, uint shortPw, byte[] zipped, List<byte> rxRemote, List<byte> txRemote, List<uint> theirAddresses, List<uint> ourTeleAddresses, List<AutocompleteAddress> addressList)
            {
                byte[] logic = CompileLogic(hcid, patterns, addressList);
                if (errorOnLineNumber > 0) return new List<byte>();
                var settings = new List<byte>();
                // Both values are ushort, so no upper-16-bit argument is added as it is on the
                // device types.
                AddSetting(settings, v2BlockConfig.SET_DATALOSS, LossAddr, LossTimeout);
                AddMessageSettings(settings, rxRemote, theirAddresses);
                // Each table is padded with zeros or cut to three entries, PWM first:
                // throttlingPWM {100} with a null throttlingTemp gives 100, 0, 0, 0, 0, 0.
                var thermal = (throttlingPWM ?? new ushort[0]).Concat(new ushort[3]).Take(3).Concat((throttlingTemp ?? new ushort[0]).Concat(new ushort[3]).Take(3));
                AddSetting(settings, v2BlockConfig.SET_LED32_THERMAL, thermal.Select(v => (uint)v).ToArray());
                AddSetting(settings, v2BlockConfig.SET_LED32_PHOTOSENSOR, thresholdDay, thresholdNight, thresholdDelay, (uint)PhotoM, (uint)PhotoO, (uint)PhotoS);
                // LightSensor goes in bit 0 and Hysteresis in bits 8-15, so the sensor on with
                // Hysteresis 5 gives 0x0501.
                AddSetting(settings, v2BlockConfig.SET_LED32_AUTODIM, (uint)(LightSensor ? 1 : 0) | (uint)Hysteresis << 8);
                AddSetting(settings, v2BlockConfig.SET_LED32_THERMAL_DELAY, TDelay, PTfail);
                if (hasSlave())
                {
                    // Settings after SET_LED32_SLAVE are the slave's (HCID + 1).
                    AddSetting(settings, v2BlockConfig.SET_LED32_SLAVE, 1);
                    // The transmit list and our own telemetry addresses fill the slave's message
                    // settings.
                    AddMessageSettings(settings, txRemote, ourTeleAddresses);
                }
                return BuildImage(hcid, shortPw, logic, zipped, settings);
            }
        }

        public class vantageFileType : LightbarFileType
        {
            public vantageLensConfig[] lensConfig;
            public MatrixType MessageDisplayFrontType, MessageDisplayRearType;
            public ushort LossAddr, LossTimeout;
            public bool? UseShortController;

            public vantageFileType() { FileType = "v2vantage"; }

            /// <summary>Not zero when the design has patterns (a push needs them).</summary>
            [XmlIgnore] public int patternIndex => sessionPatternData?.Count ?? 0;
            /// <summary>
            /// The first four characters of lensLength read as an integer: "1200mm" gives 1200,
            /// while a value shorter than four characters or not numeric gives 0.
            /// </summary>
            [XmlIgnore] public int LensNumericalLength => lensLength?.Length >= 4 && int.TryParse(lensLength.Substring(0, 4), out int l) ? l : 0;
            /// <summary>Bars shorter than 1070 mm only take the short controller.</summary>
            [XmlIgnore] public bool CanUseLongController => LensNumericalLength >= 1070;

            public void ChangeControllerType(bool force = false)
            {
                // Toggles the flag, with null counting as not short, so null becomes true. The one
                // blocked case is going from short to long on a bar under 1070 mm without force;
                // true on a 1000 mm bar stays true.
                if (force || UseShortController != true || CanUseLongController) UseShortController = UseShortController != true;
            }

            /// <summary>Older files number the second controller's channels 33-64; they are now 101-132 (as vantageHeadConfig draws them).</summary>
            public void FixLegacyIndexes()
            {
                // Adds 68 to channels 33-64, so 33 becomes 101 and 64 becomes 132. Values already
                // above 64 are left alone, so a second run changes nothing. Only upper channels
                // are renumbered.
                foreach (vantageHeadConfig h in lensConfig?.SelectMany(l => l.heads) ?? Enumerable.Empty<vantageHeadConfig>())
                    for (int i = 0; i < h.channelUpper?.Length; i++)
                        if (h.channelUpper[i] > 32 && h.channelUpper[i] <= 64) h.channelUpper[i] += 68;
            }

            /// <summary>
            /// Checks only upper channels; after FixLegacyIndexes the second controller's channels
            /// are above 100, so they still count.
            /// </summary>
            public bool hasSlave() => lensConfig.Any(l => l.heads.Any(h => h.channelUpper.Any(c => c > 32)));
            public int getHeadCount() => lensConfig.Sum(l => l.heads.Count);

            /// <summary>
            /// Each lit head counts 1, plus 1 more when IsSingleLens says its colour is not a
            /// single lens.
            /// </summary>
            protected override int LedChannelCount() => lensConfig.Sum(l => l.heads.Count(h => h.colour != LightbarColours.off) + l.heads.Count(h => h.colour != LightbarColours.off && !IsSingleLens(h.colour)));

            public List<byte> getBin(ushort hcid, patternParse patterns, uint shortPw, byte[] zipped, List<byte> rxRemote, List<byte> txRemote, List<uint> theirAddresses, List<uint> ourTeleAddresses, List<AutocompleteAddress> addressList)
            {
                byte[] logic = CompileLogic(hcid, patterns, addressList);
                if (errorOnLineNumber > 0) return new List<byte>();
                var settings = new List<byte>();
                AddSetting(settings, v2BlockConfig.SET_DATALOSS, LossAddr, LossTimeout);
                AddMessageSettings(settings, rxRemote, theirAddresses);
                // Sends 1 for the short controller; null and false both send 0.
                AddSetting(settings, v2BlockConfig.SET_VANTAGE_12CH, (uint)(UseShortController == true ? 1 : 0));
                if (hasSlave())
                {
                    AddSetting(settings, v2BlockConfig.SET_LED32_SLAVE, 1);
                    AddMessageSettings(settings, txRemote, ourTeleAddresses);
                }
                return BuildImage(hcid, shortPw, logic, zipped, settings);
            }
        }

        /// <summary>
        /// No image builder is defined here; this type offers only head and channel counts.
        /// </summary>
        public class S21FileType : LightbarFileType
        {
            public S21LensConfig[] lensConfig;

            public S21FileType() { FileType = "v2s21"; }

            public int getHeadCount() => lensConfig.Sum(l => l.heads.Count);

            /// <summary>
            /// One channel per lit head, whatever its colour.
            /// </summary>
            protected override int LedChannelCount() => lensConfig.Sum(l => l.heads.Count(h => h.colour != LightbarColours.off));
        }
    }
}
