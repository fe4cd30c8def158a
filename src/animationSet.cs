using System;
using System.Collections.Generic;
using System.Linq;

namespace RenveLix
{
    public class animationList : IDisposable
    {
        bool isDisposed = false;
        public animationList(short time, List<PatternData.PhaseChannelData.HeadIntensity> onChannels)
        {
            // Keeps the caller's list as given, so no mask is applied and duplicates are kept
            // until appendChannels runs.
            this.time = time;
            this.onChannels = onChannels;
        }
        /// <summary>
        /// Builds the lit heads for one timed step from the first head list, plus the second head
        /// list only when the phase is above zero. For example, with first [A,B], second [B,C],
        /// phase 1 and mask [A], the list becomes [A,B,B,C], then [B,B,C], then [B,C].
        /// </summary>
        public animationList(PatternData.PhaseChannelData p, byte phase, List<PatternData.PhaseChannelData.HeadIntensity> mask)
        {
            time = p.Time;
            List<PatternData.PhaseChannelData.HeadIntensity> hl = new List<PatternData.PhaseChannelData.HeadIntensity>();
            hl.AddRange(p.Heads1List);
            if (phase > 0)
                hl.AddRange(p.Heads2List);
            foreach (PatternData.PhaseChannelData.HeadIntensity h in mask)
            {
                // RemoveAll drops every copy equal to the masked head, not just the first one.
                hl.RemoveAll(x => EqualityComparer<PatternData.PhaseChannelData.HeadIntensity>.Default.Equals(x, h));
            }
            // Deduplication happens only after masking, and the order of first appearance is kept.
            onChannels = new List<PatternData.PhaseChannelData.HeadIntensity>(hl.Distinct());
        }
        public System.Drawing.Bitmap onBMP { get; set; }
        public System.Drawing.Bitmap offBMP { get; set; }
        public List<PatternData.PhaseChannelData.HeadIntensity> onChannels { get; private set;}
        public int time { get; set; }

        public void appendChannels(List<PatternData.PhaseChannelData.HeadIntensity> channels)
        {
            // Adds to the current list before copying, then swaps in a deduplicated new list.
            onChannels.AddRange(channels);
            onChannels = new List<PatternData.PhaseChannelData.HeadIntensity>(onChannels.Distinct());
        }

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases both bitmaps at most once. A later call does nothing because isDisposed is
        /// already set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    if (onBMP != null)
                        (onBMP).Dispose();
                    if (offBMP != null)
                        offBMP.Dispose();
                }
            }
            isDisposed = true;
        }
        #endregion

    }

    /// <summary>
    /// Splits a pattern's steps into heads that stay lit and timed animation steps, and disposes
    /// those steps with itself.
    /// </summary>
    public class animationSet : IDisposable
    {
        bool isDisposed = false;
        public List<animationList> animations { get; } = new List<animationList>();
        public List<PatternData.PhaseChannelData.HeadIntensity> Mask { get; } = new List<PatternData.PhaseChannelData.HeadIntensity>();
        public List<PatternData.PhaseChannelData.HeadIntensity> alwaysOn { get; private set; } = new List<PatternData.PhaseChannelData.HeadIntensity>();
        public bool IsSync { get; set; } = false;
        public int Index { get; set; } = 0;

        /// <summary>
        /// The mask list is passed by reference and may grow here. The pattern's phase decides
        /// whether the second head lists count for the timed steps.
        /// </summary>
        public animationSet(PatternData pattern, ref  List<PatternData.PhaseChannelData.HeadIntensity> mask, bool Sync)
        {
            var Patterns = pattern.Heads;//export heads from pattern

            byte phase = pattern.getPhase();
            IsSync = Sync;
            List<PatternData.PhaseChannelData.HeadIntensity> chained = new List<PatternData.PhaseChannelData.HeadIntensity>();
            for (int i = 0; i < Patterns.Count; i++)
            {
                // A step whose time text is exactly "0" is treated as steady rather than timed.
                if (Patterns[i].TimeString == "0")
                {
                    // Steady heads from both head lists, apart from masked ones, join alwaysOn
                    // whatever the phase is.
                    alwaysOn.AddRange(maskedChannels(Patterns[i], mask));
                    if (pattern.Chained)
                    {
                        // In a chained pattern, a steady step is also kept as an animation entry,
                        // and it is masked by the original mask.
                        animations.Add(new animationList(Patterns[i], phase, mask));
                    }
                }
                else
                {
                    // The first timed step is not animated. Its first head list becomes the
                    // chained set, which is complete before any later step reads it.
                    if (i == 0)
                    {
                        if (Patterns[i].Heads1List.Count > 0)
                        {
                            chained.AddRange(Patterns[i].Heads1List);
                        }
                    }
                    else
                    {
                        // Chained patterns mask later steps with the first step's heads instead of
                        // the given mask.
                        animations.Add(new animationList(Patterns[i], phase, pattern.Chained ? chained : mask));
                    }
                }

            }

            // Mask is filled only when a chained set exists. Otherwise it stays empty.
            if (chained.Count > 0)
            {

                // Extends the caller's own list, not a copy, so the change outlives this
                // constructor.
                mask.AddRange(chained);//reset mask to include chained ON
                Mask.AddRange(mask.Distinct());
            }
        }

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    if (animations != null)
                    {
                        Utilities.DisposeItems(animations);
                        animations.Clear();
                    }
                }
            }
            isDisposed = true;
        }
        #endregion

        /// <summary>
        /// Keeps order and does not deduplicate, so a head found in both lists appears twice.
        /// Matching uses the list's default equality check.
        /// </summary>
        List<PatternData.PhaseChannelData.HeadIntensity> maskedChannels(PatternData.PhaseChannelData channelList, List<PatternData.PhaseChannelData.HeadIntensity> mask)
        {
            List<PatternData.PhaseChannelData.HeadIntensity> ret = new List<PatternData.PhaseChannelData.HeadIntensity>();
            foreach (PatternData.PhaseChannelData.HeadIntensity c in channelList.Heads1List)
            {
                if (!mask.Contains(c))
                {
                    ret.Add(c);
                }
            }
            foreach (PatternData.PhaseChannelData.HeadIntensity c in channelList.Heads2List)
            {
                if (!mask.Contains(c))
                {
                    ret.Add(c);
                }
            }
            return ret;
        }

        void addUnique(ref List<int> ChannelList, List<int> NewChannels)//appends channels not already there assuming lists are already unique
        {
            foreach (int i in NewChannels)
                if (!ChannelList.Contains(i))
                    ChannelList.Add(i);
        }
        
        /// <summary>
        /// Wraps a shared always-on list as a single step with time zero.
        /// </summary>
        public animationSet(List<PatternData.PhaseChannelData.HeadIntensity> alwaysOn)//constructor for global on list
        {
            this.alwaysOn.AddRange(alwaysOn);
            animations.Add(new animationList((short)0, alwaysOn));
        }

        /// <summary>
        /// Splits on commas and converts each piece through NumericHelper.Val, so an empty string
        /// still yields one element.
        /// </summary>
        List<int> getIndexList(string s)
        {
            List<int> ret = null;
            string[] indices = s.Split(',');
            ret = new List<int>();
            foreach (string index in indices)
            {
                ret.Add(Convert.ToInt32(NumericHelper.Val(index)));
            }
            return ret;
        }
        /// <summary>
        /// Adds the global list to each step, and each step then holds its own deduplicated list.
        /// </summary>
        public void addAlwaysOn(List<PatternData.PhaseChannelData.HeadIntensity> globalOnList)
        {
            foreach (animationList a in animations)
            {
                a.appendChannels(globalOnList);
            }
        }


    }
}
