/*
 * Models one light pattern: its titles, day and night levels, sync setting and an ordered list of
 * steps, where step 0 is treated as the mask and later steps carry a time and up to two channel
 * sets. A pattern is built either from a quoted C-style definition line followed by one
 * addPatternRow call per array row, or from a PatternDataCondensed plus a list of reference
 * patterns, and getPatternDataCondensed turns it back into that condensed form. The phase reported
 * by getPhase decides which channel set each step uses while editing, summarising and encoding: 0
 * for plain patterns, 1 or 2 when steps are split between two sets. Editing methods such as
 * toggleHead, setHead and UpdateHeads change the steps directly, and the Heads1 and Heads2
 * summaries stay cached until refreshHeadSummary recomputes them. getBin packs the steps into
 * 32-bit words for one bin, and the TableRow methods build Telerik table rows describing the
 * pattern.
 */
#pragma warning disable CS0618 // Disable warning for obsolete members
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using Telerik.Windows.Diagrams.Core;
using Telerik.WinForms.Documents.Model;
using Telerik.WinControls.RichTextEditor.UI;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using static RenveLix.PatternData;

namespace RenveLix
{
    /// <summary>
    /// XmlSerializer writes the public members not marked XmlIgnore, including each step's Time,
    /// Phase, Heads1 and Heads2. The ignored members are derived from those or are only meaningful
    /// at run time, and FunctionString is restored through the serialised FunctionTitle.
    /// </summary>
    [Serializable]
    public class PatternData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name when no argument is
        /// given, so a property setter can raise PropertyChanged for itself without passing its
        /// name.
        /// </summary>
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [XmlIgnore]
        public string matchingFunction;
        /// <summary>
        /// Filled only by the definition constructor from a submenu: keyword, with the surrounding
        /// double quotes trimmed off.
        /// </summary>
        public string Submenu = "";
        /// <summary>
        /// Set to frmMain.UA_ENG by the definition constructor when the auth: value equals eng
        /// exactly; otherwise it stays 0.
        /// </summary>
        public UInt32 Auth = 0;

        /// <summary>
        /// A non-empty Uid makes the pattern a reference to another pattern.
        /// getPatternDataCondensed then writes it as PatRef with channel summaries instead of
        /// steps, and the condensed constructor sets it only when a reference pattern with that Uid
        /// is found.
        /// </summary>
        public string Uid = "";


        //global var to count channels in this pattern when parsing this pattern.
        [XmlIgnore]
        public Int16 ChannelCount = 0;

        public bool Readonly { get; set; } = false;

        /// <summary>
        /// When set, getPatternDataCondensed writes the function title as _chained_ instead of the
        /// real one.
        /// </summary>
        public bool Chained { get; set; } = false;

        /// <summary>
        /// Stored as a byte and exposed as text through Day, whose setter clamps input to 0..255;
        /// getBin packs it into the top byte of the timing word.
        /// </summary>
        private byte _day = 100;
        /// <summary>
        /// Night counterpart of _day, packed into the second byte of the timing word.
        /// </summary>
        private byte _night = 25;
        /// <summary>
        /// -1 is shown as auto and 0 as off through Sync; at 0 or above, getBin sends this value in
        /// place of the summed step time.
        /// </summary>
        private sbyte _sync = 0;

        /// <summary>
        /// Step 0 is used as the mask step by Mask, UpdateHeads, addMask and the condensed
        /// constructor; the remaining entries are the timed steps in list order.
        /// </summary>
        public BindingList<PhaseChannelData> Heads { get; set; } = new BindingList<PhaseChannelData>();
        public string Comment { get; set; } = "";

        /// <summary>
        /// Builds the condensed form in one of two shapes. With a Uid, only the reference and the
        /// cached summaries go out: FilterChannels for plain patterns, Phase1Channels and
        /// Phase2Channels for phased ones. Without a Uid and with more than one step, each step
        /// after index 0 becomes a PatternStep. MaskChannels starts from step 0 and is then
        /// replaced by any step flagged as mask, so the last mask in the list wins.
        /// </summary>
        public PatternDataCondensed getPatternDataCondensed()
        {
            PatternDataCondensed returnPatternDataCondensed = new PatternDataCondensed
            {
                FunctionTitle = Chained == true ? "_chained_" : FunctionTitle,
                PatternTitle = PatternTitle,
                Day = Day,
                Night = Night,
                Sync = Sync,
                Comment = Comment,
                Readonly = Readonly
            };

            if (Heads.Count > 0) returnPatternDataCondensed.MaskChannels = Heads[0].Heads1;

            if (!string.IsNullOrEmpty(Uid))
            {
                returnPatternDataCondensed.PatRef = Uid;
                if (getPhase() == 0)
                {
                    // Heads1 and Heads2 are the cached summaries, so they reflect the last
                    // refreshHeadSummary call or the first read.
                    returnPatternDataCondensed.FilterChannels = Heads1;
                }
                else
                {
                    returnPatternDataCondensed.Phase1Channels = Heads1;
                    returnPatternDataCondensed.Phase2Channels = Heads2;
                }
            }
            else
            {
                if (Heads.Count > 1)
                {
                    returnPatternDataCondensed.PatternSteps = new List<PatternStep>();

                    if (getPhase() == 0)
                    {
                        // Plain steps keep their full channel set in Heads2 as Channel. The lit
                        // subset across all steps is saved once as FilterChannels, and the
                        // condensed constructor rebuilds each step's Heads1 from these two.
                        for (int Index = 1; Index < Heads.Count; Index++)
                        {
                            PatternStep singleStep = new PatternStep()
                            {
                                Time = Heads[Index].Time,
                                Channel = Heads[Index].Heads2
                            };

                            returnPatternDataCondensed.PatternSteps.Add(singleStep);
                        }
                        returnPatternDataCondensed.FilterChannels = Heads1;
                    }
                    else
                    {
                        // Phased steps save only their time and phase. Their channels go into the
                        // shared Phase1Channels and Phase2Channels, so a later step with a
                        // non-empty set overwrites an earlier one, and a step with phase 1,2
                        // contains both digits and feeds both.
                        for (int Index = 1; Index < Heads.Count; Index++)
                        {
                            PatternStep singleStep = new PatternStep()
                            {
                                Time = Heads[Index].Time,
                                Phase = Heads[Index].Phase
                            };

                            if (Heads[Index].Phase.Contains("1"))
                                if (!string.IsNullOrEmpty(Heads[Index].Heads1))
                                    returnPatternDataCondensed.Phase1Channels = Heads[Index].Heads1;

                            if (Heads[Index].Phase.Contains("2"))
                                if (!string.IsNullOrEmpty(Heads[Index].Heads2))
                                    returnPatternDataCondensed.Phase2Channels = Heads[Index].Heads2;

                            returnPatternDataCondensed.PatternSteps.Add(singleStep);
                        }
                    }
                }
            }


            // Runs after the shape is chosen, so a mask step anywhere in the list overrides the
            // value taken from Heads[0] above.
            Heads.ToList().ForEach(h =>
            {
                if (h.isMask()) returnPatternDataCondensed.MaskChannels = h.Heads1;

            });

            return returnPatternDataCondensed;

        }
        /// <summary>
        /// Parses one row of a C array initializer into a new step appended to Heads. Braces and
        /// tabs are stripped, a closing brace becomes a comma, text after // becomes the step
        /// phase, and the remaining comma-separated columns are the time followed by channel
        /// columns. For example { 50, X, Y }, // 2 becomes 50, X, Y ,, and splits into 50, X, Y and
        /// a blank entry, giving time 50, phase 2 and channel columns X and Y with orders 0 and 1.
        /// </summary>
        internal void addPatternRow(string sLine)
        {
            const string _maskStr = "mask";
            sLine = sLine.Replace("{", "");
            sLine = sLine.Replace("\t", "").Trim(' ');
            sLine = sLine.Replace("}", "},");
            sLine = sLine.Replace("}", "").Trim(new char[] { ' ' });

            int Pos = sLine.IndexOf("//");
            string Phase = "";
            // Pos > 0 means a // at the very start of the line is not treated as a phase comment.
            if (Pos > 0)
            {
                Phase = sLine.Substring(Pos + 2).Trim();
                sLine = sLine.Substring(0, Pos);
            }
            // Entries made only of spaces survive RemoveEmptyEntries and are trimmed to empty
            // strings, which the loop below skips.
            string[] sChannelCol = Array.ConvertAll(sLine.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), s => s.Trim(new[] { ' ' })); ;
            PhaseChannelData thisPhase = new PhaseChannelData();
            byte Order = 0;
            if (!string.IsNullOrEmpty(Phase)) thisPhase.Phase = Phase;


            // Column 0 is the time, so channel columns start at index 1. Order counts only the
            // columns actually passed on, so skipped blanks don't shift the order of later
            // columns.
            for (int ii = 1; ii <= sChannelCol.GetUpperBound(0); ii++)
            {
                if (!string.IsNullOrEmpty(sChannelCol[ii]))
                {
                    if (!sChannelCol[ii].StartsWith("//"))
                    {
                        thisPhase.AddChannels(sChannelCol[ii], Order, thisPhase.Phase);
                        Order++;
                    }
                }
            }
            // A first column of mask gives the mask marker time; anything else must parse as
            // UInt16, otherwise Parse throws, for example on a value above 65535.
            thisPhase.Time = sChannelCol[0] == _maskStr ? PhaseChannelData._maskVal : UInt16.Parse(sChannelCol[0]);

            // Mask rows keep their channels only in Heads1.
            if (sChannelCol[0] == _maskStr) thisPhase.Heads2 = "";

            Heads.Add(thisPhase);
        }

        public PatternData() { }
        /// <summary>
        /// Reads a definition line such as name "Title" day: 80 night: 20. PatternTitle is the
        /// second non-empty segment when splitting on double quotes, which is the first quoted text
        /// when something precedes it. Regex.Split keeps the captured keyword separators in its
        /// result, so odd indexes hold keywords and the next index holds the text up to the
        /// following keyword, e.g. [name "Title", " day:", " 80", " night:", " 20"].
        /// </summary>
        public PatternData(string definition)
        {//Constructor used for pulling values out of Function pattern written in C.
            PatternTitle = definition.Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries)[1];
            var Conditions = Regex.Split(definition, @"(\s[a-zA-Z]*:)");
            // Keywords need a whitespace character before them and may contain letters only. A
            // trailing keyword with no value is skipped by the bounds check, and unknown keywords
            // fall through to default.
            for (int ii = 1; ii < Conditions.Length; ii += 2)
            {
                if (ii + 1 < Conditions.Length)
                {

                    string Keyword = Conditions[ii].Trim().TrimEnd(':').ToLower();
                    string Value = Conditions[ii + 1];
                    switch (Keyword)
                    {
                        case "day":
                            // Values arrive untrimmed; the Day, Night and Sync setters parse them.
                            Day = Value;
                            break;
                        case "night":
                            Night = Value;
                            break;
                        case "uid":
                            Uid = Value;
                            break;
                        case "sync":
                            Sync = Value;
                            break;
                        case "submenu":
                            Submenu = Value.Trim(new char[] { '"' });
                            break;
                        case "auth":
                            if (Value == "eng") Auth = frmMain.UA_ENG;
                            break;
                        case "channels":
                            // Convert.ToInt16 throws on text that is not an integer in Int16
                            // range.
                            ChannelCount = Convert.ToInt16(Value);
                            break;
                            
                        default:
                            break;

                    }
                }
            }

            // addPatternRow appends the array rows to this empty list.
            Heads = new BindingList<PhaseChannelData>();

        }
        /// <summary>
        /// Rebuilds a pattern from its condensed form, always creating a mask step first. If PatRef
        /// names a pattern in patterns.referencePatterns, copies of that pattern's steps after its
        /// own mask are appended and the stored channel sets are applied on top through
        /// UpdateHeads. Otherwise the steps are recreated from PatternSteps.
        /// </summary>
        public PatternData(PatternDataCondensed pattern, patternParse patterns)
        {
            // The FunctionTitle setter splits a trailing .NNN off into FunctionID.
            FunctionTitle = pattern.FunctionTitle;
            PatternTitle = pattern.PatternTitle;
            Readonly = pattern.Readonly;
            Day = pattern.Day;
            Night = pattern.Night;
            Sync = pattern.Sync;
            Chained = pattern.IsChained;
            Comment = pattern.Comment;

            //Initial file parsing identified this pattern as CHAINED PATTERN
            //now need to actually chain this pattern with the higher order functions 
            //in FunctionManager.ChainMatchingFunctions()

            PhaseChannelData maskStep = new PhaseChannelData();
            maskStep.setAsMask();
            if (!String.IsNullOrEmpty(pattern.MaskChannels)) maskStep.Heads1 = pattern.MaskChannels;
            Heads = new BindingList<PhaseChannelData>() { maskStep };

            // Clone gives this pattern its own step objects, so later edits here don't reach the
            // reference pattern. Without a match, the ?. leaves null and the steps are rebuilt
            // from PatternSteps instead.
            PatternData referencedUidPattern = patterns.referencePatterns.Find(p => p.Uid == pattern.PatRef)?.Clone();
            if (referencedUidPattern != null)
            {
                Uid = pattern.PatRef;
                if (referencedUidPattern != null)
                    for (int Index = 1; Index < referencedUidPattern.Heads.Count; Index++)
                    {
                        Heads.Add(referencedUidPattern.Heads[Index]);
                    }

                // Filter and phase-1 sets both write Heads1, and phase-2 sets write Heads2.
                // UpdateHeads chooses per step by phase, so in a phased reference only steps with
                // phase exactly 1 or 2 receive them.
                if (!String.IsNullOrEmpty(pattern.FilterChannels)) UpdateHeads(pattern.FilterChannels, 1, false);
                if (!String.IsNullOrEmpty(pattern.Phase1Channels)) UpdateHeads(pattern.Phase1Channels, 1, false);
                if (!String.IsNullOrEmpty(pattern.Phase2Channels)) UpdateHeads(pattern.Phase2Channels, 2, false);
            }
            else
            {

                pattern.PatternSteps.ForEach(p =>
                {
                    // Each PatternStep becomes one step. Phased steps share the pattern-wide
                    // Phase1Channels and Phase2Channels, and a step with phase 1,2 gets both.
                    PhaseChannelData PhaseStep = new PhaseChannelData() { Time = p.Time };
                    if (!String.IsNullOrEmpty(p.Phase))
                    {
                        PhaseStep.Phase = p.Phase;
                        if (p.Phase.Contains("1"))
                            PhaseStep.Heads1 = pattern.Phase1Channels;
                        if (p.Phase.Contains("2"))
                            PhaseStep.Heads2 = pattern.Phase2Channels;
                    }
                    else
                    {
                        // Plain steps keep their full channel set in Heads2.
                        if (!String.IsNullOrEmpty(p.Channel))
                        {
                            PhaseStep.Heads2 = p.Channel;
                            if (pattern.FilterChannels == null) //when calculating heads for 2 step patterns, simply copy heads2 into heads1.
                                PhaseStep.Heads1 = p.Channel;
                        }
                    }
                    Heads.Add(PhaseStep);
                });


                // For plain patterns the lit subset is applied last. UpdateHeads sets Heads1 to
                // FilterChannels and intersects it with each step's Heads2, so a step lights only
                // the filter heads it actually has.
                if (getPhase() == 0 && pattern.FilterChannels != null) UpdateHeads(pattern.FilterChannels, 1, false);
            }
        }

        /// <summary>
        /// Header row of five shaded captions, matching the columns of getPatternRow.
        /// </summary>
        internal TableRow getPatternTitleRow()
        {
            TableRow tr = new TableRow();
            tr.Cells.Add(GetCell("Function", 0, true));
            tr.Cells.Add(GetCell("Pattern", 0, true));
            tr.Cells.Add(GetCell("Day", 0, true));
            tr.Cells.Add(GetCell("Night", 0, true));
            tr.Cells.Add(GetCell("Sync", 0, true));
            return tr;
        }

        /// <summary>
        /// Uses FunctionString rather than FunctionTitle, so the .NNN index is not shown.
        /// </summary>
        internal TableRow getPatternRow()
        {
            TableRow tr = new TableRow();
            tr.Cells.Add(GetCell(FunctionString));
            tr.Cells.Add(GetCell(PatternTitle));
            tr.Cells.Add(GetCell(Day));
            tr.Cells.Add(GetCell(Night));
            tr.Cells.Add(GetCell(Sync));
            return tr;
        }

        /// <summary>
        /// A single shaded cell spanning the five columns, used as a section caption.
        /// </summary>
        internal TableRow getPatternTitleRow(string sText)
        {
            TableRow tr = new TableRow();
            tr.Cells.Add(GetCell(sText, 5, true));
            return tr;
        }

        /// <summary>
        /// Builds a left-aligned cell in 14-point Consolas. A colspan of 0 leaves the default span,
        /// and empty content becomes a single space so the span always has text.
        /// </summary>
        private TableCell GetCell(string contents, int colspan = 0, bool shaded = false)
        {
            TableCell TC = new TableCell();
            if (shaded) TC.Background = (Telerik.WinControls.RichTextEditor.UI.Color)System.Drawing.Color.LightGray;
            if (colspan > 0) TC.ColumnSpan = colspan;
            Telerik.WinForms.Documents.Model.Paragraph P = new Telerik.WinForms.Documents.Model.Paragraph
            {
                TextAlignment = Telerik.WinForms.Documents.Layout.RadTextAlignment.Left
            };
            Span S = new Span { Text = string.IsNullOrEmpty(contents) ? " " : contents };
            S.FontFamily = new Telerik.WinControls.RichTextEditor.UI.FontFamily("Consolas");
            S.FontSize = 14;

            P.Inlines.Add(S);
            TC.Blocks.Add(P);
            return TC;
        }



        /// <summary>
        /// Appends a new step but marks Heads[0] as the mask. On an empty list these are the same
        /// step; otherwise the existing first step takes the mask time.
        /// </summary>
        internal void addMask()
        {
            Heads.Add(new PhaseChannelData());
            Heads[0].setAsMask();
        }


        /// <summary>
        /// Copies the settings and clones every step, so the copy's steps can be edited on their
        /// own. Uid, Submenu, Auth, Source and Animate are not carried over. FunctionTitle passes
        /// through its getter and setter, which restores FunctionString and FunctionID.
        /// </summary>
        public PatternData Clone()
        {
            PatternData clonedPattern = new PatternData()
            {
                Chained = Chained,
                Readonly = Readonly,
                Day = Day,
                Night = Night,
                Sync = Sync,
                PatternTitle = PatternTitle,
                FunctionTitle = FunctionTitle,
                Heads = new BindingList<PhaseChannelData>(),
                Comment = Comment
            };

            Heads.ForEach(h => clonedPattern.Heads.Add(h.Clone()));
            return clonedPattern;
        }

        [XmlIgnore]
        public bool Animate { get; set; }

        [XmlIgnore]
        public UInt16 FunctionID { get; set; }

        /// <summary>
        /// Joins FunctionString and FunctionID as name.NNN, e.g. Flash with 7 gives Flash.007, and
        /// returns empty when there is no FunctionString. The setter splits off the last dot
        /// segment only when it has exactly three characters and parses as ushort. Flash.007 gives
        /// Flash and 7, while Flash.7 keeps Flash.7 as FunctionString with ID 0, which the getter
        /// then shows as Flash.7.000.
        /// </summary>
        public string FunctionTitle
        {
            get
            {
                if (!string.IsNullOrEmpty(FunctionString))
                    return FunctionString + "." + FunctionID.ToString("000");
                else return "";
            }

            set
            {
                if (value != null)
                {
                    string[] functionArray = value.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    if (functionArray.Length > 1)
                    {
                        if (functionArray[functionArray.Length - 1].Length == 3)
                        {
                            ushort Index;
                            if (ushort.TryParse(functionArray[functionArray.Length - 1], out Index))
                            {
                                FunctionID = Index;
                                FunctionString = value.Replace("." + functionArray[functionArray.Length - 1], "");
                                return;
                            }
                        }
                    }

                }
                // Null input, input with a single segment and non-numeric suffixes all land here,
                // which resets the index to 0.
                FunctionID = 0;
                FunctionString = value;
            }
        }

        [XmlIgnore]
        public string FunctionString { get; set; }

        // this shouldn't do anything, but otherwise it can't compile an XML from the file ???
        [XmlIgnore]
        public bool HasParameters { get; set; }

        public string Source { get; set; }

        /// <summary>
        /// True when both titles are empty; FunctionTitle is empty whenever FunctionString is.
        /// </summary>
        internal bool EmptyRow => string.IsNullOrEmpty(PatternTitle) && string.IsNullOrEmpty(FunctionTitle);

        /// <summary>
        /// A function string ending in a space or a semicolon counts as ad hoc.
        /// </summary>
        [XmlIgnore]
        public bool IsAdhoc => FunctionString != null && (FunctionString.EndsWith(" ") || FunctionString.EndsWith(";"));

        public string PatternTitle { get; set; }

        /// <summary>
        /// List controls and string formatting show the pattern by its title.
        /// </summary>
        public override string ToString()
        {
            return PatternTitle;
        }

        /// <summary>
        /// Collects the Heads1 entries (PhaseNo 1) or the Heads2 entries (any other value) of the
        /// steps, then removes repeats by head number, keeping the first entry seen. Normal calls
        /// use every non-mask step. With JustMask any step qualifies, but the method returns inside
        /// the loop after the first step, so only Heads[0] contributes. When ShowIntensity is off,
        /// every collected entry is set to intensity 100.
        /// </summary>
        private List<PhaseChannelData.HeadIntensity> GetHeadListByPhase(byte PhaseNo, bool JustMask)
        {
            List<PhaseChannelData.HeadIntensity> headList = new List<PhaseChannelData.HeadIntensity>();
            if (Heads?.Count > 0)
            {
                foreach (PhaseChannelData thisStep in Heads)
                {
                    if (thisStep.isMask() & JustMask || !thisStep.isMask())
                    {
                        if (PhaseNo == 1)
                        {
                            if (!String.IsNullOrEmpty(thisStep.Heads1))
                            {
                                headList.AddRange(thisStep.Heads1List);
                            }

                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(thisStep.Heads2))
                            {
                                headList.AddRange(thisStep.Heads2List);
                            }
                        }
                    }

                    // The reset runs on each pass over the list collected so far, so the last pass
                    // covers every entry.
                    if (!Properties.Settings.Default.ShowIntensity)
                    {
                        foreach (PhaseChannelData.HeadIntensity h in headList)
                            h.Intensity = 100;
                    }

                    if (JustMask)
                    {
                        return headList.GroupBy(x => x.Head).Select(group => group.First()).ToList();
                    }
                }
                return headList.GroupBy(x => x.Head).Select(group => group.First()).ToList();
            }
            else return headList;
        }

        /// <summary>
        /// Reads and writes Heads1 of step 0. With no steps, the getter returns null and the setter
        /// does nothing. Setting it also clears step 0's phase and refreshes the cached summaries.
        /// </summary>
        [XmlIgnore]
        public string Mask
        {
            get
            {
                if (Heads.Count > 0)
                {
                    return Utilities.validateHeads(Heads[0].Heads1);
                }
                else return null;
            }

            set
            {
                if (Heads.Count > 0)
                {
                    Heads[0].Heads1 = value;
                    Heads[0].Phase = "";
                    refreshHeadSummary();
                }
            }
        }
        /// <summary>
        /// Cached results of refreshHeadSummary. Methods that edit steps directly, such as
        /// UpdateHeads, toggleHead and CopyHeads1toHeads2, leave these values as they are, so they
        /// can be stale until refreshHeadSummary runs. getPrefixes and getPatternDataCondensed read
        /// these cached values.
        /// </summary>
        private string _Heads1;
        private string _Heads2;

        /// <summary>
        /// Computed on the first read while the cache is null.
        /// </summary>
        [XmlIgnore]
        public string Heads1
        {
            get
            {
                if (_Heads1 == null) refreshHeadSummary();
                return _Heads1;
            }
        }


        [XmlIgnore]
        public string Heads2
        {
            get
            {
                if (_Heads2 == null) refreshHeadSummary();
                return _Heads2;

            }
        }


        /// <summary>
        /// Rebuilds both summaries from all non-mask steps, deduplicated by head number. When
        /// ShowIntensity is off, GetHeadListByPhase forces intensities to 100, and validateHeads
        /// receives the negated flag.
        /// </summary>
        public void refreshHeadSummary()
        {
            _Heads1 = Utilities.validateHeads(GetHeadListByPhase(1, false), !Properties.Settings.Default.ShowIntensity);
            _Heads2 = Utilities.validateHeads(GetHeadListByPhase(2, false), !Properties.Settings.Default.ShowIntensity);
        }

        /// <summary>
        /// Overwrites Heads2 with Heads1 on each timed step.
        /// </summary>
        public void CopyHeads1toHeads2()
        {
            //copy heads from one substep to the "end"
            foreach (PhaseChannelData thisPhase in Heads)
            {
                if (!(thisPhase.Time == PhaseChannelData._maskVal)) //Don't copy h1 to h2 on mask step
                    thisPhase.Heads2 = thisPhase.Heads1;
            }
        }
        /// <summary>
        /// Writes newChannels into every step after index 0. In plain patterns (phase 0), each
        /// step's Heads1 is set and then cut down to the heads that also appear in that step's
        /// Heads2, e.g. newChannels 1,2,5 with Heads2 2,3,5 leaves 2 and 5. In phased patterns a
        /// step gets newChannels only if its phase is exactly 1 (HeadNumber 1) or exactly 2
        /// (HeadNumber 2); every other step, including 1,2 steps, has that set cleared. The cached
        /// summaries are not refreshed.
        /// </summary>
        public void UpdateHeads(string newChannels, byte HeadNumber, bool resetColourCustomisations = false)
        {
            byte phase = getPhase();

            // The comparer matches by head number only. The set is filled from Heads2List and then
            // intersected, so the surviving entries are the Heads2 ones, carrying their intensity
            // and colour.
            HashSet<PhaseChannelData.HeadIntensity> joinedHeadIntensity = new HashSet<PhaseChannelData.HeadIntensity>(new List<PhaseChannelData.HeadIntensity>(), new HeadIntensityComparer());
            for (int index = 1; index < Heads.Count; index++)
            {
                if (HeadNumber == 1)
                {
                    Heads[index].Heads1 = (phase == 0 ? newChannels :
                                           Heads[index].Phase == "1" ? newChannels : "");
                    if (phase == 0)
                    {
                        joinedHeadIntensity.Clear();
                        joinedHeadIntensity.AddRange(Heads[index].Heads2List);
                        joinedHeadIntensity.IntersectWith(Heads[index].Heads1List);
                        Heads[index].Heads1List = joinedHeadIntensity.ToList();


                    }
                }
                else if (HeadNumber == 2)
                {
                    Heads[index].Heads2 = (phase == 0 ? newChannels :
                                           Heads[index].Phase == "2" ? newChannels : "");

                }
            }
        }

        /// <summary>
        /// Rewrites the hundreds digit of matching heads in both channel sets of every step, the
        /// mask included, then refreshes the summaries.
        /// </summary>
        public void changePrefix(byte oldPrefix, byte newPrefix)
        {
            foreach (PhaseChannelData ThisStep in Heads)
            {
                ThisStep.ChangePrefix(oldPrefix, newPrefix);
            }
            refreshHeadSummary();
        }

        /// <summary>
        /// Lists the distinct hundreds digits used in the cached Heads1 and Heads2 summaries, e.g.
        /// heads 5, 115 and 130 give 0 and 1.
        /// </summary>
        public List<byte> getPrefixes()
        {
            List<byte> prefixList = new List<byte>();
            prefixList.AddRange(GetHeadPrefix(Heads1));
            prefixList.AddRange(GetHeadPrefix(Heads2));

            return prefixList.Distinct().ToList();
        }

        private List<byte> GetHeadPrefix(string head)
        {
            List<byte> outputPrefix = new List<byte>();
            //split to a string of channels only (e.g. 100@50 -> 100)
            //and then part: 100.ToString whereby input == 100. 100.ToString[0] = 1
            var ParsedString = Utilities.parseChannelString(head);
            if (!String.IsNullOrEmpty(ParsedString))
            {
                foreach (var sChannel in ParsedString.Split(','))
                {
                    // Padding to three digits makes heads below 100 report prefix 0. Byte.Parse
                    // throws if the first character is not a digit.
                    outputPrefix.Add(Byte.Parse(sChannel.PadLeft(3, '0')[0].ToString()));
                }
            }
            return outputPrefix;
        }

        /// <summary>
        /// Sets or clears one head number. SelectedChannel 0 toggles the head in the mask's Heads1
        /// and ignores TurnOn. Otherwise, in a plain pattern each timed step gets the head in
        /// Heads1 only when TurnOn is set and its Heads2 already has it, and loses it otherwise. In
        /// a phased pattern, 1 targets phase-1 sets, 2 phase-2 sets and 3 both; e.g. 1 with TurnOn
        /// adds the head to Heads1 of phase-1 steps and removes it from Heads2 of phase-2 steps.
        /// </summary>
        internal void setHead(ushort headNumber, sbyte SelectedChannel, bool TurnOn)
        {
            //This Click will EITHER change mask settings or individual step settings
            if (SelectedChannel == 0)
            {
                //if the head ISN'T included in the pattern somewhere, turning on the mask won't have any effect.
                //therefore the mask needs to copy the heads in.
                if (Heads[0].HeadContains(1, headNumber))
                    Heads[0].HeadRemove(1, headNumber);
                else
                    Heads[0].HeadAdd(1, headNumber);
            }
            else
            {
                if (getPhase() == 0)
                {
                    foreach (PhaseChannelData thisPcd in Heads)
                    {
                        if (thisPcd.isMask()) continue;
                        if (thisPcd.HeadContains(2, headNumber) & TurnOn)
                            thisPcd.HeadAdd(1, headNumber);
                        else
                            thisPcd.HeadRemove(1, headNumber);
                    }
                }
                else
                {
                    foreach (PhaseChannelData thisPcd in Heads)
                    {
                        if (!(thisPcd.isMask()))
                        {
                            if (thisPcd.Phase.Contains("1"))
                            {
                                if ((SelectedChannel == 1 || SelectedChannel == 3) & TurnOn)
                                    thisPcd.HeadAdd(1, headNumber);
                                else
                                    thisPcd.HeadRemove(1, headNumber);
                            }
                            if (thisPcd.Phase.Contains("2"))
                            {
                                if ((SelectedChannel == 2 || SelectedChannel == 3) & TurnOn)
                                    thisPcd.HeadAdd(2, headNumber);
                                else
                                    thisPcd.HeadRemove(2, headNumber);
                            }
                        }
                    }
                }
            }

            // setHead refreshes the cached summaries itself, unlike toggleHead.
            refreshHeadSummary();
        }

        /// <summary>
        /// Toggles one head, with behaviour chosen by the pattern's phase. In plain patterns,
        /// SelectedHead 0 flips the head in the mask. Any other value may first shift the whole
        /// pattern to the clicked head's prefix, and otherwise flips the head in the timed steps'
        /// Heads1, adding it only where Heads2 has it. Phased patterns either cycle the head
        /// through the phase sets or, in blink mode, flip it in the mask or in one phase. The
        /// cached summaries are not refreshed here.
        /// </summary>
        public void toggleHead(ushort headNumber, bool CycleMode, sbyte SelectedHead)
        {
            // The intensity of 100 does not affect the lookup, because HeadIntensity equality
            // compares head numbers only.
            PhaseChannelData.HeadIntensity headIntensity = new PhaseChannelData.HeadIntensity(headNumber, 100);
            //This Click will EITHER change mask settings or individual step settings
            if (getPhase() == 0)
            {
                if (SelectedHead == 0)
                {
                    if ((Heads)?.Count > 0)
                    {
                        if (!(Heads[0].Heads1List.IndexOf(headIntensity) < 0))
                            Heads[0].HeadRemove(1, headNumber);
                        else
                            Heads[0].HeadAdd(1, headNumber);
                    }
                }
                else
                {
                    List<byte> oldPrefix = getPrefixes();

                    //when chaning prefixes, channge prefixes only if blks selected channel matches the pattern prefix.
                    //also only change if the headnumber is not on within the patten already
                    bool prefixChanged = false;
                    // Prefix shifting applies only when the pattern uses a single hundreds digit.
                    // newPrefix is headNumber / 100 rounded down. The test rebuilds the clicked
                    // head under the old prefix, e.g. head 215 with old prefix 1 gives 215 - 215 +
                    // 15 + 100 = 115. If 115 is among the pattern's Heads2 heads, every 1xx head
                    // becomes 2xx.
                    if (oldPrefix.Count == 1)
                    {
                        byte newPrefix = Convert.ToByte(Math.Floor((decimal)headNumber / 100));
                        //find the earlier this prefix exists within the channel numbers
                        if (newPrefix != oldPrefix[0])
                        {
                            if (Array.Exists(getHeadList(2, false).ToArray(), h => h.Head == (headNumber - (headNumber % 1000) + (headNumber % 100) + (oldPrefix[0] * 100))))
                            {
                                changePrefix(oldPrefix[0], newPrefix);
                                prefixChanged = true;
                            }
                        }
                    }

                    bool foundInPattern = false;
                    if (!prefixChanged)
                    {
                        // Removing the head from any step counts as found, so one click switches
                        // it off in every timed step.
                        foreach (PhaseChannelData thisPcd in Heads)
                        {
                            if (!(thisPcd.isMask()))  //don't process mask step
                            {
                                if (thisPcd.HeadContains(1, headNumber))
                                {
                                    thisPcd.HeadRemove(1, headNumber);
                                    foundInPattern = true;
                                }
                            }
                        }
                    }
                    // Also runs after a prefix change, because foundInPattern stays false then, so
                    // the head is added to Heads1 wherever Heads2 now holds it. This loop does not
                    // skip the mask step.
                    if (!foundInPattern)
                    {
                        foreach (PhaseChannelData thisPcd in Heads)
                        {
                            //copy head from heads2
                            if (thisPcd.HeadContains(2, headNumber))
                                thisPcd.HeadAdd(1, headNumber);
                        }
                    }
                }
            }
            else
            {
                // These flags record whether any phase-1 (or phase-2) step already lights the head
                // in that phase's set. They are taken before any change, so every step below sees
                // the same state.
                bool MaskUsesChannel1 = false;
                bool MaskUsesChannel2 = false;

                foreach (PhaseChannelData thisPcd in Heads)
                {
                    if (thisPcd.HeadContains(1, headNumber) && thisPcd.Phase.Contains("1"))
                    {
                        MaskUsesChannel1 = true;
                    }
                    if (thisPcd.HeadContains(2, headNumber) && thisPcd.Phase.Contains("2"))
                    {
                        MaskUsesChannel2 = true;
                    }
                }

                // Each click moves the head one stage: off, then phase 1 only, then phase 2 only,
                // then both, then off again.
                if (CycleMode) //CYCLE MODE
                {
                    foreach (PhaseChannelData thisPcd in Heads)
                    {
                        if (!MaskUsesChannel1 && !MaskUsesChannel2)
                        {
                            if (thisPcd.Phase.Contains("1"))
                            {
                                thisPcd.HeadAdd(1, headNumber);
                            }
                        }
                        else if (MaskUsesChannel1 && !MaskUsesChannel2)
                        {
                            if (thisPcd.Phase.Contains("2"))
                            {
                                thisPcd.HeadAdd(2, headNumber);
                            }
                            if (thisPcd.Phase.Contains("1"))
                            {
                                thisPcd.HeadRemove(1, headNumber);

                            }
                        }
                        else if (!MaskUsesChannel1 & MaskUsesChannel2)
                        {
                            if (thisPcd.Phase.Contains("1"))
                            {
                                thisPcd.HeadAdd(1, headNumber);
                            }
                        }
                        else
                        {
                            if (thisPcd.Phase.Contains("1"))
                            {
                                thisPcd.HeadRemove(1, headNumber);
                            }
                            if (thisPcd.Phase.Contains("2"))
                            {
                                thisPcd.HeadRemove(2, headNumber);
                            }
                        }

                    }
                }
                else //BLINK MODE
                {
                    // Values other than 0, 1 and 2 change nothing.
                    switch (SelectedHead)
                    {
                        case 0: //mask step 1
                            if (Heads[0].HeadContains(1, headNumber))
                                Heads[0].HeadRemove(1, headNumber);
                            else
                                Heads[0].HeadAdd(1, headNumber);
                            break;
                        case 1: //substep 1 only
                            // The head is removed from all phase-1 steps if any of them has it,
                            // and otherwise added to all of them, so these steps end up agreeing.
                            foreach (PhaseChannelData thisPcd in Heads)
                            {
                                if ((MaskUsesChannel1))
                                {
                                    if (thisPcd.Phase.Contains("1"))
                                        thisPcd.HeadRemove(1, headNumber);
                                }
                                else
                                {
                                    if (thisPcd.Phase.Contains("1"))
                                        thisPcd.HeadAdd(1, headNumber);
                                }
                            }
                            break;
                        case 2:
                            // Same rule as case 1, applied to phase-2 steps and their Heads2.
                            foreach (PhaseChannelData thisPcd in Heads)  //substep 2 only
                            {
                                if ((MaskUsesChannel2))
                                {
                                    if (thisPcd.Phase.Contains("2"))
                                        thisPcd.HeadRemove(2, headNumber);
                                }
                                else
                                {

                                    if (thisPcd.Phase.Contains("2"))
                                        thisPcd.HeadAdd(2, headNumber);
                                }
                            }
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Phase 1 or 2 returns that set's heads. Phase 3 returns the phase-2 heads followed by the
        /// phase-1 heads, each part deduplicated on its own, so a head in both sets appears twice.
        /// Any other value gives an empty list, and JustMask limits the result to step 0.
        /// </summary>
        public List<PhaseChannelData.HeadIntensity> getHeadList(byte Phase, bool JustMask = false)
        {
            List<PhaseChannelData.HeadIntensity> outputHeads = new List<PhaseChannelData.HeadIntensity>();
            if (Phase == 2 || Phase == 3)
            {
                if (JustMask)
                {
                    outputHeads = GetHeadListByPhase(2, true);
                }
                else
                {
                    outputHeads = GetHeadListByPhase(2, false);
                }
            }
            if (Phase == 1 || Phase == 3)
            {
                if (JustMask)
                {
                    outputHeads.AddRange(GetHeadListByPhase(1, true));
                }
                else
                {
                    outputHeads.AddRange(GetHeadListByPhase(1, false));
                }

            }

            return outputHeads;
        }


        /// <summary>
        /// Keeps the text after the first colon, if there is one, reads it as a number and clamps
        /// it to 0..255 before the cast. For example x:300 gives 255, a negative reading gives 0,
        /// and a fraction is truncated.
        /// </summary>
        private byte ParseDayNightVal(string Value)
        {
            if (Value.Contains(':'))
            {
                Value = Value.Substring(Value.IndexOf(':') + 1);
            }
            double val = NumericHelper.Val(Value);
            val = Math.Max(val, 0);
            val = Math.Min(val, 255);
            return (byte)val;
        }
        public string Day { get { return _day.ToString(); } set { byte newVal = ParseDayNightVal(value); if (newVal != _day) { _day = newVal; } } }
        public string Night { get { return _night.ToString(); } set { byte newVal = ParseDayNightVal(value); if (newVal != _night) { _night = newVal; } } }
        /// <summary>
        /// Text form of _sync: -1 is auto, 0 is off, and any other value is shown as its number.
        /// </summary>
        public string Sync
        {
            get
            {
                switch (_sync)
                {
                    case -1:
                        return "auto";
                    case 0:
                        return "off";
                    default:
                        return _sync.ToString();
                }

            }
            set //value contains a text value
            {
                // A null value leaves _sync unchanged.
                if (value != null)
                {
                    switch (value.ToLower())
                    {
                        case "auto":
                            value = "-1"; break;
                        case "off":
                            value = "0"; break;
                        default:
                            // A ch prefix keeps only the final character, so ch 5 gives 5.
                            if (value.StartsWith("ch ", StringComparison.OrdinalIgnoreCase)) value = value.Last().ToString() ?? "";
                            if ((NumericHelper.Val(value) < -1) || (NumericHelper.Val(value) > 99)) value = "0"; //1 pin sync will crash the blink processor due to a bug
                            break;
                    }
                    _sync = Convert.ToSByte(NumericHelper.Val(value));
                }
            }
        }

        /// <summary>
        /// Returns 0 when no step has a phase, 2 when any step has phase 2 or 1,2, and otherwise 1.
        /// Phase strings are compared as text against the current result; PhaseChannelData.Phase
        /// only yields empty, 1, 2 or 1,2.
        /// </summary>
        public byte getPhase()
        {
            byte Phase = 0;

            foreach (PhaseChannelData Step in Heads)
            {
                if (!string.IsNullOrEmpty(Step.Phase))
                {
                    if (Step.Phase == "1,2")
                    {
                        Phase = 2;
                    }
                    else
                    {
                        if (Step.Phase.CompareTo(Phase.ToString()) > 0)
                        {
                            Phase = Convert.ToByte(Step.Phase);
                        }
                    }
                }
            }
            return Phase;
        }

        /// <summary>
        /// Recomputes each step's colour string from its current channel entries.
        /// </summary>
        public void UpdateColourStrings()
        {
            Heads.ForEach(h => h.UpdateColour());
        }

        /// <summary>
        /// Sums the times of the timed steps into a UInt16.
        /// </summary>
        public UInt16 getTime()
        {
            UInt16 Time = 0;

            foreach (PhaseChannelData PCD in Heads)
            {
                //Mask not included in the time. For PELMETRO backwards compatbility.
                if (!PCD.isMask()) { Time += PCD.Time; }
            }
            return Time;
        }
        /// <summary>
        /// Serialises the pattern for one bin. First comes a type-and-length word, then a word with
        /// day in the top byte, night in the next byte and time in the low 16 bits, then each
        /// step's words from GetBytes. The length is the total word count including the first word,
        /// e.g. two steps of 2 words each give 4 + 1 + 1 = 6. Words are in the machine byte order
        /// that BitConverter produces.
        /// </summary>
        public byte[] getBin(byte ThisBINnumber)
        {
            List<byte> Bytes = new List<byte>();
            UInt16 Time = 0;
            byte Phase = getPhase();
            foreach (PhaseChannelData PCD in Heads)
            {
                Bytes.AddRange(PCD.GetBytes(ThisBINnumber, Phase));

                if (!PCD.isMask()) { Time += PCD.Time; }
            }

            // Any sync of 0 or above, off included, replaces the summed time; only auto (-1) keeps
            // it. For example day 100, night 25 and time 300 give 100 << 24 | 25 << 16 | 300.
            if (_sync >= 0) Time = (ushort)_sync; //legacy for blk2DB.exe : Day/Night Times were sent using SYNC - merge these specifically
            Bytes.InsertRange(0, BitConverter.GetBytes((Convert.ToUInt32(_day) << 24) | (Convert.ToUInt32(_night) << 16) | Time));
            // Inserted last, so Bytes.Count already includes the day word; the +1 counts this word
            // itself.
            Bytes.InsertRange(0, BitConverter.GetBytes((Convert.ToUInt32(Utilities.v2BlockConfig.V2_BLOCK_PATTERN_SEQUENCE)) | (Convert.ToUInt32(Bytes.Count / 4 + 1)))); //pre-pend the type and length of pattern sequence

            return Bytes.ToArray();
        }

        /// <summary>
        /// One step: a time (or the mask marker), a phase, two comma-separated channel sets and a
        /// derived colour string. Heads1 holds the lit set for plain patterns and the phase-1 set,
        /// and Heads2 holds the full set for plain patterns and the phase-2 set. GetBytes turns the
        /// step into words for one bin.
        /// </summary>
        [Serializable]
        public class PhaseChannelData
        {
            /// <summary>
            /// A Time equal to this value marks the step as the mask; getTime and getBin leave such
            /// steps out of the total time.
            /// </summary>
            internal const UInt16 _maskVal = 43690;
            private const string _maskStr = "MASK →";

            /// <summary>
            /// Single-letter colour codes and their 0xRRGGBB values. HeadIntensity parsing maps a
            /// hex colour back to a letter when it matches one exactly.
            /// </summary>
            private static readonly Dictionary<string, UInt32> ColourShortcuts = new Dictionary<string, UInt32>
            {
                {"R",0xFF0000 },
                {"G",0x00FF00 },
                {"B",0x0000FF },
                {"W",0xFFFFFF },
                {"A",0xFFBA00 },
                {"M",0xFF00FF }

            };


            public void setAsMask()
            {
                Time = _maskVal;
            }

            public bool isMask()
            {
                return Time == _maskVal;
            }


            private byte _phase;


            /// <summary>
            /// Stored as 0, 1, 2 or 3 and shown as empty, 1, 2 or 1,2. Only the text 1,2 or 1 2
            /// sets 3. Any other text is read as a number and clamped to 0..2, so 3 becomes 2 and a
            /// negative value becomes 0.
            /// </summary>
            public string Phase
            {
                get
                {
                    if (_phase == 0)
                        return "";
                    else if (_phase == 3)
                        return "1,2";
                    else return _phase.ToString();
                }

                set
                {
                    if (value == "1,2" || value == "1 2")
                    {
                        _phase = 3;
                    }
                    else
                    {
                        value = Math.Min(NumericHelper.Val(value), 2).ToString();
                        if (NumericHelper.Val(value) < 0)
                        {
                            value = "0";
                        }
                        _phase = Convert.ToByte(NumericHelper.Val(value));
                    }
                }
            }

            public UInt16 Time { get; set; }

            /// <summary>
            /// Shows the mask marker as MASK → and other times as numbers. Setting the MASK → text
            /// changes nothing, numbers outside 0..65535 become 0, and entering the marker value
            /// itself turns the step into a mask.
            /// </summary>
            [XmlIgnore]
            public string TimeString
            {
                get
                {
                    return isMask() ? _maskStr : Time.ToString();
                }
                set
                {
                    if (value != _maskStr)
                    {
                        if (NumericHelper.Val(value) >= 0 && NumericHelper.Val(value) <= 65535)
                        {
                            Time = Convert.ToUInt16(NumericHelper.Val(value));
                        }
                        else
                        {
                            Time = 0;
                        }
                    }
                }
            }

            /// <summary>
            /// Parses the chosen set on each call and matches by head number only; any value other
            /// than 1 selects Heads2.
            /// </summary>
            public bool HeadContains(byte head1or2, ushort headNumber)
            {
                List<HeadIntensity> headList = head1or2 == 1 ? Heads1List : Heads2List;
                foreach (HeadIntensity h in headList)
                {
                    if (h.Head == headNumber) return true;
                }
                return false;
            }

            /// <summary>
            /// Removes every entry with that head number, then writes the list back through the
            /// list setter, which rejoins the entries in their ToString form.
            /// </summary>
            public void HeadRemove(byte channelNumberToExamine, ushort headNumber)
            {
                if (channelNumberToExamine == 1)
                {
                    List<HeadIntensity> headList = Heads1List;
                    headList.RemoveAll(h => h.Head == headNumber);
                    Heads1List = headList;
                }
                else
                {
                    List<HeadIntensity> headList = Heads2List;
                    headList.RemoveAll(h => h.Head == headNumber);
                    Heads2List = headList;
                }
            }

            /// <summary>
            /// Appends the bare head number. Trim(',') drops the leading comma when the set was
            /// empty, so an empty set plus 7 gives 7.
            /// </summary>
            public void HeadAdd(byte head1or2, ushort headNumber)
            {
                if (head1or2 == 1)
                {
                    Heads1 = string.Format("{0},{1}", Heads1, headNumber).Trim(',');
                }
                else
                {
                    Heads2 = string.Format("{0},{1}", Heads2, headNumber).Trim(',');
                }
            }

            /// <summary>
            /// One channel entry: a head number capped at 932, an intensity and an optional colour
            /// code. Equality and ordering use the head number only, so IndexOf and Sort treat
            /// entries for the same head alike whatever their colour or intensity.
            /// </summary>
            public class HeadIntensity : IComparable<HeadIntensity>, IEquatable<HeadIntensity>
            {
                private UInt16 _Head;
                public UInt16 Head
                {
                    get
                    {
                        return _Head;
                    }
                    set
                    {
                        // Values above 932 are stored as 932.
                        _Head = Math.Min((ushort)932, value);
                    }
                }
                public Byte Intensity { get; set; }

                public string Colour { get; set; }

                public HeadIntensity() { }

                public HeadIntensity(ushort head, byte intensity = 100, string colour = "")
                {
                    Head = head;
                    Intensity = intensity;
                    Colour = colour;
                }

                public HeadIntensity(int head, byte intensity = 100, string colour = "")
                {
                    Head = (ushort)head;
                    Intensity = intensity;
                    Colour = colour;
                }

                /// <summary>
                /// Negative values become 0 instead of being cast.
                /// </summary>
                public HeadIntensity(short head, byte intensity = 100, string colour = "")
                {
                    if (head < 0) Head = 0; else Head = (ushort)head;
                    Intensity = intensity;
                    Colour = colour;
                }

                public HeadIntensity(string Value)
                {
                    Byte intensity = 100;
                    string colour = "";

                    var splitIntensity = Value.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);

                    if (splitIntensity.Length > 1)
                    {
                        if (splitIntensity[1].Length > 1 && splitIntensity[1].EndsWith("%"))
                            splitIntensity[1]=splitIntensity[1].Substring(0, splitIntensity[1].Length - 1);
                        // TryParse sets intensity to 0 when the text is not a byte, so 12@abc or
                        // 12@300 yields intensity 0; without an @ part the intensity stays 100.
                        Byte.TryParse(splitIntensity[1], out intensity);
                    }

                    var splitColour = splitIntensity[0].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    ushort head;

                    if (splitColour.Length > 1)
                    {
                        //parse as a hex color
                        string expandedHexString = GetExpandedHexString(splitColour.Last());
                        uint potentialHexValue;
                        // If the hex text does not parse, the colour stays empty.
                        if (UInt32.TryParse(expandedHexString, System.Globalization.NumberStyles.AllowHexSpecifier | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out potentialHexValue))
                        {
                            var matchingColourByHexValue = ColourShortcuts.FirstOrDefault(x => x.Value == potentialHexValue).Key;
                            colour = matchingColourByHexValue ?? "#" + GetShortenedHexString(potentialHexValue);
                            
                        }
                        // A head that does not parse as UInt16 becomes 0.
                        UInt16.TryParse(splitColour[0], out head);
                    }
                    else
                    {
                        //look for character description
                        var potentialColour = splitIntensity[0].Last().ToString().ToUpper();
                        if (ColourShortcuts.ContainsKey(potentialColour))
                        {
                            colour = potentialColour;
                            UInt16.TryParse(splitIntensity[0].Substring(0,splitIntensity[0].Length-1), out head);
                        }
                        else
                        {
                            //assume just a head number
                            UInt16.TryParse(splitColour[0], out head);
                        }

                    }

                    Head = head;
                    Colour = colour;
                    Intensity = intensity;
                }

                /// <summary>
                /// Formats the value as six hex digits and shortens it to three when each pair
                /// repeats, e.g. 112233 becomes 123.
                /// </summary>
                private string GetShortenedHexString(uint Value)
                {
                    var returnValue = string.Format("{0:X6}", Value);
                    if (returnValue[0] == returnValue[1] &&
                        returnValue[2] == returnValue[3] &&
                        returnValue[4] == returnValue[5])
                    { returnValue = new string(new[] { returnValue[0], returnValue[2], returnValue[4] }); }
                    return returnValue;
                }

                /// <summary>
                /// Expands three-digit shorthand by doubling each digit, e.g. F80 becomes FF8800;
                /// other lengths pass through unchanged.
                /// </summary>
                private string GetExpandedHexString(string Value)
                {
                    if (Value.Length == 3)
                    {
                        return new string(new[] { Value[0], Value[0], Value[1], Value[1], Value[2], Value[2] }); ;
                    }
                    else return Value;
                }

                /// <summary>
                /// Returns the numeric colour for a #hex code or a letter code, and 0 when the
                /// colour is empty or unknown; uint.Parse throws on malformed hex.
                /// </summary>
                public uint GetColourValue()
                {
                    if (string.IsNullOrEmpty(Colour)) return 0;
                    if (Colour[0] == '#') return uint.Parse(GetExpandedHexString(Colour.Substring(1)), System.Globalization.NumberStyles.AllowHexSpecifier | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite);
                    if (ColourShortcuts.ContainsKey(Colour)) return ColourShortcuts[Colour];
                    return 0;
                }

                public int CompareTo(HeadIntensity other) { return Head.CompareTo(other.Head); }

                public bool Equals(HeadIntensity other)
                {
                    return Head == other.Head;
                }
                public override int GetHashCode()
                {
                    int hashHead = Head.GetHashCode();
                    int hashColour = string.IsNullOrEmpty(Colour) ? 0 : Colour.GetHashCode();
                    return hashHead ^ hashColour;

                }

                /// <summary>
                /// Produces the head, colour, @ and intensity with %, e.g. 12R@50%, which the
                /// string constructor reads back to the same values.
                /// </summary>
                public override string ToString()
                {
                    return string.Format("{0}{1}@{2}%", Head, Colour, Intensity);
                }
            }


            private string _heads1 = "";
            private string _heads2 = "";

            /// <summary>
            /// Parsed from the stored string on each read. Assigning joins the entries' ToString
            /// forms and stores them through Heads1, so validation applies.
            /// </summary>
            [XmlIgnore]
            public List<HeadIntensity> Heads1List
            {
                get
                {
                    return Utilities.parseHeads(_heads1);
                }
                set
                {
                    Heads1 = string.Join(",", value);
                }
            }

            [XmlIgnore]
            public List<HeadIntensity> Heads2List
            {
                get
                {
                    return Utilities.parseHeads(_heads2);
                }
                set
                {
                    Heads2 = string.Join(",", value);
                }
            }

            /// <summary>
            /// Both channel setters normalise through Utilities.validateHeads, so direct string
            /// edits and list assignments end up in the same form.
            /// </summary>
            public string Heads1
            {
                set
                {
                    _heads1 = Utilities.validateHeads(value);
                }
                get
                {
                    return _heads1;

                }
            }
            public string Heads2
            {
                set
                {
                    _heads2 = Utilities.validateHeads(value);

                }
                get
                {
                    return _heads2;
                }
            }


            [XmlIgnore]
            public string Colour { get; set; }

            //outputs up to 256 (256 = OR(512)+255) uint32s
            //0: highest bit set for OR channel starting at bit 8, (8+length) only lower byte for length (highest byte reserved for type)
            //1..: xChannel 0x00RRGGBB << bit 8, x:(1..7) OR channel number, the bits are expanded if not enough match in other colours

            private uint[] GenerateColourData()
            {
                // Gathers both channel sets sorted by head, drops repeats and uncoloured entries,
                // and groups the rest by colour code. Each group adds its colour value and a
                // bitmask in which head n sets bit n-1, e.g. heads 1 and 3 coloured R add 0xFF0000
                // and 5. The first word is 512 ORed with the word count including itself, so one
                // group gives 512 | 3; null means no head has a colour.
                List<HeadIntensity> channels = new List<HeadIntensity>();
                channels.AddRange(Heads1List);
                channels.AddRange(Heads2List);
                channels.Sort();
                List<uint> returnData = new List<uint>();
                channels.Distinct().Where(x => !string.IsNullOrEmpty(x.Colour)).GroupBy(x => x.Colour, (key, g) => new { Key = key, Channels = g.ToList() }).ForEach(x =>
                {
                    returnData.Add(x.Channels[0].GetColourValue());
                    returnData.Add((uint)x.Channels.Select(channel => Math.Pow(2, channel.Head - 1)).Sum());
                });

                if (returnData.Count == 0) return null;
                returnData.Insert(0, (uint)(512 | (returnData.Count + 1)));
                return returnData.ToArray();
            }

            /// <summary>
            /// The first word is written without padding and the rest as six hex digits, e.g.
            /// 0x203,0xFF0000,0x000005.
            /// </summary>
            private string LongArrayToString(uint[] value)
            {
                if (value == null || value.Length == 0)
                {
                    return "";
                }

                return string.Join(",", value.Select((x, i) => i == 0 ? string.Format("0x{0:X}", x) : string.Format("0x{0:X6}", x)));
            }

            /// <summary>
            /// Colour becomes empty when no head carries a colour.
            /// </summary>
            internal void UpdateColour() => Colour = LongArrayToString(GenerateColourData());

            public void ChangePrefix(byte oldPrefix, byte newPrefix)
            {
                Heads1 = ChangeHeadPrefix(Heads1List, oldPrefix, newPrefix);
                Heads2 = ChangeHeadPrefix(Heads2List, oldPrefix, newPrefix);
            }

            /// <summary>
            /// Pads each head to three digits and swaps the first digit when it equals oldPrefix,
            /// e.g. 115 with prefix 1 changed to 2 gives 215, and head 5 counts as prefix 0. The
            /// Head setter caps any result above 932.
            /// </summary>
            private string ChangeHeadPrefix(List<HeadIntensity> head, byte oldPrefix, byte newPrefix)
            {
                string head_Drvr_Chn;

                List<HeadIntensity> outputHead = new List<HeadIntensity>();
                outputHead.AddRange(head);

                for (int ii = 0; ii < outputHead.Count; ii++)
                {
                    head_Drvr_Chn = outputHead[ii].Head.ToString().PadLeft(3, '0');
                    if (oldPrefix.ToString() == (head_Drvr_Chn.Substring(0, 1)))
                    {
                        outputHead[ii].Head = Convert.ToUInt16(newPrefix.ToString() + head_Drvr_Chn.Substring(1));
                    }
                }
                return string.Join(",", outputHead);
            }
            /// <summary>
            /// Decodes one C column with LightbarData.deBinary, using Order as its position in the
            /// row, and appends the result to the sets named by the phase. An empty phase or a
            /// phase containing 0 or 1 feeds Heads1, and an empty phase or a phase containing 2
            /// feeds Heads2, so unphased and 1,2 rows fill both.
            /// </summary>
            public void AddChannels(string strChannels, byte Order, string Channel)
            {
                var deChannels = LightbarData.deBinary(strChannels, Order);
                if (string.IsNullOrEmpty(deChannels)) return;

                if ((string.IsNullOrEmpty(Channel) || Channel.Contains('1') || Channel.Contains('0')))      //Don't import 2 only channels
                    Heads1 += "," + deChannels;
                if ((string.IsNullOrEmpty(Channel) || Channel.Contains('2')))      //Don't import 1 only channels
                    Heads2 += "," + deChannels;


            }

            /// <summary>
            /// Encodes the step for one bin, meaning the heads whose hundreds digit equals
            /// ThisBINnumber. The first word holds the time in its upper 16 bits (0 for the mask)
            /// and a length in its low bits; an empty step is only that word, with length 1. The
            /// heads follow either as 32-bit bitmask words or as packed head-and-intensity pairs,
            /// whichever is shorter, and then comes the colour block from GenerateColourData.
            /// </summary>
            public byte[] GetBytes(byte ThisBINnumber, byte patternPhase)
            {
                List<HeadIntensity> headIntensity = new List<HeadIntensity>();
                // Phased patterns send the union of both sets; plain patterns send only the lit
                // Heads1 set.
                if (patternPhase > 0) headIntensity = Heads1List.Union(Heads2List).ToList();
                else headIntensity.AddRange(Heads1List);

                // An empty mask step is a single word with time 0 and length 1.
                if (headIntensity.Count == 0 && isMask())
                {
                    return BitConverter.GetBytes((uint)1);
                }
                else if (headIntensity.Count == 0)
                {
                    return BitConverter.GetBytes((uint)Time << 16 | 1);
                }
                else
                {
                    bool useIndividualIntensityList = false;
                    foreach (var headInt in headIntensity)
                    {
                        // Any intensity other than 100, or any head from 33 to 100, forces the
                        // pair encoding.
                        if (headInt.Intensity != 100 || (headInt.Head > 32 && headInt.Head < 101)) { useIndividualIntensityList = true; break; }
                    }

                    List<UInt32> temp = new List<UInt32>()
                    {
                        (uint)((isMask() ? 0 : Time) << 16)
                    };

                    //generated data and pick which data is smaller
                    //with default intensity - try transferring only bits that are set
                    List<uint> channelList = new List<uint>();
                    // In the bitmask form, element = head - bin*100 - 1, with 32 elements per
                    // word. For example head 105 in bin 1 is element 4, bit 4 of word 0, and head
                    // 140 is element 39, bit 7 of word 1.
                    if (!useIndividualIntensityList)
                    {
                        foreach (var head in headIntensity)
                        {
                            var headBin = Math.Floor((double)head.Head / 100);
                            if (headBin == ThisBINnumber)
                            {
                                if (channelList.Count == 0) channelList.Add(0);
                                int listPos = 0;
                                byte Elm = (byte)((head.Head - (headBin * 100) - 1));
                                while (Elm > 31)
                                {
                                    Elm -= 32;
                                    listPos++;
                                    if (channelList.Count < (listPos + 1)) channelList.Add(0);
                                }
                                channelList[listPos] |= (uint)Math.Pow(2, Elm);
                            }
                        }
                    }

                    //enough memory for small intensity
                    //LENGTHBYTE ELEMENT   // for example for 3 will be xi 0123 4567 0135 0246       : x=bit added, i:number,                  x0 i0 c2 c1 c0 | strx = index(max 15*2), c-channel (0 none value) (7 bits mask)

                    //larger memory for variable intensity (disabled loop because it cannot be configured currently from a pattern)
                    //LENGTHBYTE ELEMENT   // for example for 3 will be si ie 0123 4567 0135 0246       : x=bit added, i:number,                  x0 ii i0 c2 c1 c0 00 ss | strx = index(max 15*2), c-channel (0 none value) (7 bits mask)
                    List<uint> channelListIntensity = new List<uint>();
                    // The pair form packs two heads per word: element in bits 0-7 and intensity in
                    // bits 8-15, then the next head's element in bits 16-23 and intensity in bits
                    // 24-31. For example heads 3 at 50% and 7 at 100% in bin 0 give 2 | 50 << 8 |
                    // 6 << 16 | 100 << 24.
                    bool secondItemInQuartile = false;
                    foreach (var head in headIntensity)
                    {
                        var headBin = Math.Floor((double)head.Head / 100);
                        if (headBin == ThisBINnumber)
                        {
                            uint Element = (uint)((head.Head) - (headBin * 100) - 1);
                            if (secondItemInQuartile)
                                channelListIntensity[channelListIntensity.Count - 1] |=
                                    ((uint)Element << 16) |
                                    ((uint)head.Intensity << 24);
                            else
                                channelListIntensity.Add(Element | ((uint)head.Intensity << 8));
                            secondItemInQuartile = !secondItemInQuartile;
                        }
                    }
                    // With an odd count, the last word's lower half is copied into its upper half,
                    // so the final head appears twice.
                    if (secondItemInQuartile) //intensity setting on uneven intensity count, bug remedy
                    {
                        channelListIntensity[channelListIntensity.Count - 1] |= (channelListIntensity[channelListIntensity.Count - 1] << 16);
                    }

                    //depending if high intensity or low intensity, identify type, length etc
                    if (channelListIntensity.Count < channelList.Count || channelList.Count == 0)
                    {
                        temp[0] |= (uint)(256 | (channelListIntensity.Count + 1));
                        temp.AddRange(channelListIntensity);
                    }
                    else
                    {
                        //use int32 channelList;
                        temp[0] |= (uint)(channelList.Count + 1);
                        temp.AddRange(channelList);
                    }

                    // The colour block carries its own header word and is appended after the head
                    // data.
                    var colourPattern = GenerateColourData();
                    if (colourPattern != null && colourPattern.Length != 0) temp.AddRange(colourPattern);


                    var returnByteArray = new List<byte>();
                    foreach (uint tempVal in temp)
                    {
                        returnByteArray.AddRange(BitConverter.GetBytes(tempVal));
                    }
                    return returnByteArray.ToArray();
                }
            }
            /// <summary>
            /// Copies the channel sets, phase and time. Colour is not copied; UpdateColour can
            /// rebuild it from the copied sets.
            /// </summary>
            public PhaseChannelData Clone()
            {
                return new PhaseChannelData()
                {
                    Heads1 = Heads1,
                    Heads2 = Heads2,
                    Phase = Phase,
                    Time = Time
                };
            }
        }

        /// <summary>
        /// Matches and hashes by head number only, so the HashSet in UpdateHeads keeps one entry
        /// per head whatever its colour or intensity.
        /// </summary>
        private class HeadIntensityComparer : EqualityComparer<PhaseChannelData.HeadIntensity>
        {
            public override bool Equals(PhaseChannelData.HeadIntensity x, PhaseChannelData.HeadIntensity y)
            {
                return x.Head == y.Head;
            }

            public override int GetHashCode(PhaseChannelData.HeadIntensity obj)
            {
                return obj.Head.GetHashCode();
            }

        }
    }
}
