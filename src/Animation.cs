/*
 * Prepares and plays a lightbar pattern animation on a hosting Pursuit or Vantage user control.
 * RestartAnimation starts a background worker whose handler collects the patterns to animate
 * (those flagged Animate plus the chained entries directly after them) and groups them into
 * animation sets. It then pre-renders one bitmap per frame from each lens's previous and current
 * on-channels, stepping the host's progress bar once per frame. When rendering is done, one
 * WinForms timer per set is started, and each tick of Animate paints the set's next frame onto the
 * lightbar picture box and reloads the interval from that frame's time. A static mutex is held
 * while a render is being prepared, and AnimationOff cancels the worker, disposes timers and sets,
 * and can clear every Animate flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Telerik.Windows.Diagrams.Core;
using Timer = System.Windows.Forms.Timer;

namespace RenveLix
{
    public class Animation
    {
        #region variables
        /// <summary>
        /// Host control; every call into it is cast to ucPursuit or ucVantage according to
        /// animType.
        /// </summary>
        private readonly UserControl parentRef;
        /// <summary>
        /// Decided once in the constructor and used for every later dispatch to the host.
        /// </summary>
        private readonly AnimationType animType;
        private readonly ProgressBar pbRenderProgressBar;
        private readonly PictureBox pbLightbar;
        private readonly TextSizableRadListView rlvLightBarData;
        private readonly patternParse patRef;
        /// <summary>
        /// One timer per animation set; each timer's Tag holds its index into animationSets, which
        /// is how Animate finds the set it drives.
        /// </summary>
        private readonly List<Timer> animationTimers = new List<Timer>();
        /// <summary>
        /// Runs RestartAnimationLocal off the UI thread, so every control access inside that
        /// handler is marshalled with Invoke.
        /// </summary>
        private readonly BackgroundWorker startAnimThread = new BackgroundWorker();
        /// <summary>
        /// Rebuilt on every restart and set to null when there is nothing to animate; Animate
        /// checks for null before indexing.
        /// </summary>
        private List<animationSet> animationSets = new List<animationSet>();
 
        /// <summary>
        /// Static, so preparation in one Animation instance blocks preparation in any other.
        /// Ownership belongs to the thread that waited, and every release in this file happens
        /// inside RestartAnimationLocal on the worker thread.
        /// </summary>
        private static readonly Mutex animMutex = new Mutex();
        /// <summary>Flags whether the animation is turned on.</summary>
        public bool IsAnimating { get; set; } = false;

        /// <summary>Flags whether the animation is being rendered.</summary>
        public bool isRendering = false;
        #endregion


        #region constructors
        /// <summary>
        /// Creates a basic animation object.
        /// </summary>
        public Animation() => IsAnimating = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="Animation"/> class.
        /// </summary>
        /// <param name="PatternRLV">The rad list view in the form that holds the current session configs. Needed for updating the selected checkboxes in the formManagement.lightBarData control.</param>
        /// <param name="MainForm">The form that hosts the rlv and pattern viewer picture box. This is required because signals are rendered to this picture box and the progress bar in this form is updated during rendering.</param>
        /// <param name="patternRef">The patternParse object that is needed to find out what channels are on when rendering animation. This must be initialised.</param>
        public Animation(TextSizableRadListView PatternRLV, UserControl MainForm, patternParse patternRef)
        {
            // Failures here, such as a host that fits neither cast, are shown in a message box
            // instead of thrown, so the object can be left with null control references.
            try
            {
                // Cancellation support lets AnimationOff stop a render in progress; progress
                // reports step the render progress bar once per frame.
                startAnimThread.WorkerSupportsCancellation = true;
                startAnimThread.WorkerReportsProgress = true;
                startAnimThread.DoWork += new DoWorkEventHandler(RestartAnimationLocal);
                startAnimThread.ProgressChanged += new ProgressChangedEventHandler(AnimationRender_ProgressChanged);
                rlvLightBarData = PatternRLV;
                parentRef = MainForm;
                // Exact type comparison, so a subclass of ucPursuit falls to the Vantage branch.
                if (MainForm.GetType() == typeof(ucPursuit))
                {
                    animType = AnimationType.Pursuit;
                    // The progress bar and lightbar picture box are taken from the host so the
                    // worker can update them later.
                    pbRenderProgressBar = ((ucPursuit)parentRef).pbRender;
                    pbLightbar = ((ucPursuit)parentRef).pbLightbar;
                }
                else
                {
                    animType = AnimationType.Vantage;
                    pbRenderProgressBar = ((ucVantage)parentRef).pbRender;
                    pbLightbar = ((ucVantage)parentRef).pbLightbar;
                }

                patRef = patternRef;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while initialising animation.\r\n" + ex.ToString(), "Animation Init Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region start animation
        /// <summary> Begins rendering the animation. </summary>
        public void RestartAnimation(PatternData newPatternData = null)
        {
            // A request that arrives while a render is being prepared is dropped rather than
            // queued, along with any pattern data passed with it.
            if (startAnimThread.IsBusy)
                return;
            // A single pattern is wrapped in a PatternData array, which RestartAnimationLocal
            // recognises and animates instead of the whole session configuration; null makes it
            // fall back to that configuration.
            startAnimThread.RunWorkerAsync(newPatternData == null ? null : new[] { newPatternData });
        }

        /// <summary>
        /// Repaints the lightbar through the hosting control and returns the rendered image.
        /// </summary>
        private Bitmap RepaintLightbar(bool bExport, bool bForceOff = false, bool bNoChannels = false)
        {
            // Calls the host's own repaint; with bExport true the result is the full-size image,
            // which the render step uses only to measure dimensions.
            if (animType == AnimationType.Pursuit)
                return ((ucPursuit)parentRef).repaintLightbar(bExport, bForceOff, bNoChannels);
            else if (animType == AnimationType.Vantage)
                return ((ucVantage)parentRef).repaintLightbar(bExport, bForceOff, bNoChannels);
            else
                return null!;
        }

        /// <summary> The program state configuration. </summary>
        /// <returns>The <see cref="BindingList{PatternData}"/>.</returns>
        private BindingList<PatternData> GetConfig()
        {
            // Returns the current session's pattern list, or null when the host has no current
            // Pursuit/Vantage object or list; a null result makes RestartAnimationLocal return
            // immediately.
            if (animType == AnimationType.Pursuit)
                if (((ucPursuit)parentRef).currentPursuit?.sessionPatternData != null)
                    return ((ucPursuit)parentRef).currentPursuit.sessionPatternData;
            if (animType == AnimationType.Vantage)
                if (((ucVantage)parentRef).currentVantage?.sessionPatternData != null)
                    return ((ucVantage)parentRef).currentVantage.sessionPatternData;
            return null!;
        }

        /// <summary>
        /// Turns the animation on. This preps bitmaps and timer objects for ticks to cycle and repaint them as the animation.
        /// </summary>
        private void RestartAnimationLocal(object sender, DoWorkEventArgs e)
        {
            try
            {
                BindingList<PatternData> config = GetConfig();
                // Returns before the mutex is taken, so these early exits need no release.
                if (isRendering || config == null)
                    return;
                // Blocks until any other instance's preparation has released the mutex.
                animMutex.WaitOne();
                isRendering = true;
                BindingList<PatternData> roots = new();
                // Only a PatternData array passed from RestartAnimation replaces the session
                // configuration as the list of roots.
                if (e.Argument?.GetType().IsArray == true && e.Argument.GetType().GetElementType() == typeof(PatternData))
                    ((PatternData[])e.Argument).ForEach(p => roots.Add(p));
                else
                    roots = config;
                List<PatternData> rootsAnim = new();
                // Animation is flagged off while preparing, and the blocking Invoke repaints the
                // lightbar on the UI thread before any frame is built.
                IsAnimating = false;
                parentRef.Invoke(new Action(() => RepaintLightbar(false)));
                List<PatternData.PhaseChannelData.HeadIntensity> chainAlwaysOn = new();
                animationSet? animSet;
                List<PatternData.PhaseChannelData.HeadIntensity> alwaysOnList;

                int lc = 0;

                for (; lc < roots.Count; lc++)
                {
                    PatternData r = roots[lc];
                    // An entry must have Animate set to start an animation; a chained entry
                    // reached here has its flag cleared and is skipped, because chained entries
                    // are only collected through the look-ahead from their parent.
                    if (r.Animate)
                    {
                        if (r.Chained)
                        {
                            r.Animate = false;
                            continue;
                        }

                        //if we have a config and its animate is set, add it and any of its chained partners
                        if (!string.IsNullOrEmpty(r.Heads1) || !string.IsNullOrEmpty(r.Heads2) || !string.IsNullOrEmpty(r.Mask))
                        {
                            // Entries with no Heads1, Heads2 or Mask are not animated at all, and
                            // neither are the chained entries after them.
                            rootsAnim.Add(r.Clone());

                            //if not the last config, we need to see if any chained ones are next
                            if (lc < roots.Count - 1)
                            {
                                int i = lc + 1;
                                // Collects the run of chained entries that follows the parent and
                                // stops at the first unchained one. For roots [A*, B(chained),
                                // C(chained), D], where * marks Animate, rootsAnim becomes [A, B,
                                // C].
                                for (; i < roots.Count; i++) //this looks ahead to the next config so that we can add chained ones

                                    if (roots[i].Chained)
                                        rootsAnim.Add(roots[i].Clone()); //add the chained ones to their parent
                                    else //this ensures that only the selected config and its chained configs are animated (while offs are valid)
                                        break;
                            }
                        }
                    }
                }

                //Make sure there are no active timers before we begin. If this is running as an animation rendering thread to avoid DoEvents, then stop, dispose and remove all timers.
                if (animationTimers != null)
                {
                    // Timers from a previous run are stopped, unhooked and disposed so that no old
                    // tick paints over the new frames.
                    foreach (Timer bt in animationTimers)
                    {
                        bt.Stop();
                        bt.Tick -= Animate;
                        bt.Dispose();
                    }

                    // Empties the list so that new timers get Tags starting again at 0.
                    animationTimers.RemoveAll(_ => true);
                }

                // Nothing to animate: the mutex is released here directly because
                // CleanUpAfterAnimationStart is not reached on this path.
                if (rootsAnim == null || rootsAnim.Count == 0)
                {
                    animationSets = null!;
                    isRendering = false;
                    GC.Collect();
                    animMutex.ReleaseMutex();
                    return;
                }

                animationSets = null!;
                animationSets = new List<animationSet>();
                alwaysOnList = new List<PatternData.PhaseChannelData.HeadIntensity>();
                animSet = null!;
                chainAlwaysOn = new List<PatternData.PhaseChannelData.HeadIntensity>();
                try
                {
                    // Builds the sets. Frames of a chained entry are appended to the last set, and
                    // other entries with frames start a new set. Always-on channels of unchained
                    // entries are pooled in alwaysOnList. Example: [A, B(chained), C] gives two
                    // sets, A+B frames and C frames. An entry with no frames that is followed by a
                    // chained entry adds a static set built from the pool and ends the loop.
                    for (int i = 0; i < rootsAnim.Count; i++)
                    {
                        // chainAlwaysOn is passed by ref so that each set's constructor can see
                        // and change the always-on state carried along the chain; a Sync value
                        // other than 0 marks the set as synchronised.
                        animSet = new animationSet(rootsAnim[i], ref chainAlwaysOn, NumericHelper.Val(rootsAnim[i].Sync) != 0);
                        if (!rootsAnim[i].Chained && animSet.alwaysOn.Count > 0)
                            alwaysOnList.AddRange(animSet.alwaysOn);
                        if (animSet.animations.Count > 0 || (rootsAnim[i].Chained && animSet.alwaysOn.Count > 0))
                            if (rootsAnim[i].Chained && i > 0)
                                animationSets[animationSets.Count - 1].animations.AddRange(animSet.animations);
                            else
                                animationSets.Add(animSet);
                        else if (i < rootsAnim.Count - 1 && rootsAnim[i + 1].Chained && animSet.animations.Count == 0)
                        {
                            animationSets.Add(new animationSet(alwaysOnList));
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Cleanup releases the mutex and restores the cursor before the error is
                    // shown.
                    isRendering = false;
                    CleanUpAfterAnimationStart();
                    MessageBox.Show("An error occurred while preparing animation.\r\n" + ex.ToString(), "Animation On Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // No entry produced frames but some had always-on channels, so one static set
                // shows them.
                if (animationSets.Count == 0 && alwaysOnList.Count > 0)
                    animationSets.Add(new animationSet(alwaysOnList));

                // The lens configuration is dynamic, so onList, highlightList and drawHeads are
                // resolved at runtime.
                dynamic[]? lensConfig = null!;
                if (animType == AnimationType.Pursuit)
                {
                    lensConfig = ((ucPursuit)parentRef).currentPursuit.lensConfiguration;
                }
                else if (animType == AnimationType.Vantage)
                {
                    lensConfig = ((ucVantage)parentRef).currentVantage.lensConfig;
                }
                // Resets each lens's lists and adds one empty on-list per animation set.
                for (int i = 0; i < lensConfig!.Length; i++)
                {
                    lensConfig[i].onList = new List<List<PatternData.PhaseChannelData.HeadIntensity>>();
                    lensConfig[i].highlightList = new List<PatternData.PhaseChannelData.HeadIntensity>();
                    for (int ki = 0; ki < animationSets.Count; ki++)
                    {
                        lensConfig[i].onList.Add(new List<PatternData.PhaseChannelData.HeadIntensity>());
                    }
                }

                // Set before rendering because drawHeads receives IsAnimating as its animating
                // argument.
                IsAnimating = true;
                Application.UseWaitCursor = true;
                Rectangle largeSize = new();
                Rectangle smallSize = new();
                // Runs on the UI thread and renders one full-size export image only to learn its
                // dimensions; frames are drawn at that size and scaled down to the picture box
                // size.
                parentRef.Invoke(new Action(() =>
               {
                   using Bitmap baseImage = RepaintLightbar(bExport: true, bForceOff: true, bNoChannels: false);
                   largeSize = new Rectangle(0, 0, baseImage.Width, baseImage.Height);
                   smallSize = new Rectangle(0, 0, pbLightbar.Width, pbLightbar.Height);

               }));
                animationList animAnimBMP = null!;
                GC.Collect();
                animationSet animassAnim = null!;
                bool sameOn = false;
                List<PatternData.PhaseChannelData.HeadIntensity> listtemp = null!;
                try
                {
                    // One more than the total number of frames, because ReportProgress is called
                    // once per frame and the bar is finally set to Maximum - 1. Example: sets with
                    // 3 and 4 frames give a maximum of 8.
                    int prgMax = 1;
                    for (int i = 0; i < animationSets.Count; i++)
                        prgMax += animationSets[i].animations.Count;
                    pbRenderProgressBar.Invoke(new Action(() =>
                   {
                       pbRenderProgressBar.Value = 0;
                       pbRenderProgressBar.Maximum = prgMax;
                       // Places the bar 2 pixels above the bottom of the lightbar's parent.
                       pbRenderProgressBar.Top = pbLightbar.Parent.Height - pbRenderProgressBar.Height - 2;
                       pbRenderProgressBar.Visible = true;
                   }));
                    for (int i = 0; i < animationSets.Count; i++)
                    {
                        // Cancellation is checked before each set and each frame; returning
                        // through CleanUpAfterAnimationStart releases the mutex held by this
                        // thread.
                        if (startAnimThread.CancellationPending)
                        {
                            CleanUpAfterAnimationStart();
                            return;
                        }

                        animassAnim = animationSets[i];
                        // Playback starts at frame 0, the pooled always-on channels are merged
                        // into the set, and the new timer's Tag equals i because the timer list
                        // was emptied earlier.
                        animassAnim.Index = 0;
                        animassAnim.addAlwaysOn(alwaysOnList);
                        animationTimers.Add(new Timer());
                        animationTimers[animationTimers.Count - 1].Tag = animationTimers.Count - 1;
                        for (int j = 0; j < animassAnim.animations.Count; j++)
                        {
                            if (startAnimThread.CancellationPending)
                            {
                                CleanUpAfterAnimationStart();
                                return;
                            }
                            // The percentage is ignored; the handler just increments the bar by
                            // one.
                            startAnimThread.ReportProgress(0);
                            animAnimBMP = animassAnim.animations[j];
                            sameOn = false;
                            // Each frame bitmap is drawn from the previous frame's channels and
                            // then the current frame's, so a bitmap is reused only when both
                            // match. Frame 0's previous frame is the last one. Example: for frames
                            // [X, Y, X, Y], frame 2 (X after Y) matches frame 0 (X after frame 3's
                            // Y) and shares its bitmap.
                            for (int k = 0; k < j; k++)
                            {
                                //this is so that we don't rerender the same on setup twice
                                if (Enumerable.SequenceEqual(animassAnim.animations[k].onChannels, animAnimBMP.onChannels))
                                {
                                    if (k == 0)
                                        listtemp = animassAnim.animations[animassAnim.animations.Count - 1].onChannels;
                                    else
                                        listtemp = animassAnim.animations[k - 1].onChannels;
                                    //only if its the same patterndata and not a chained one can we say its the same
                                    if (j == 0)
                                    {
                                        if (Enumerable.SequenceEqual(listtemp, animassAnim.animations[animassAnim.animations.Count - 1].onChannels))
                                            sameOn = true;
                                    }
                                    else
                                    {
                                        if (Enumerable.SequenceEqual(listtemp, animassAnim.animations[j - 1].onChannels))
                                            sameOn = true;
                                    }
                                    if (sameOn)
                                    {
                                        // The bitmap is shared by reference, not redrawn.
                                        animAnimBMP.onBMP = animassAnim.animations[k].onBMP;
                                        break;
                                    }
                                }
                            }

                            // For each lens, the previous frame's channels are drawn with the
                            // third drawHeads argument false and then the current frame's with it
                            // true on a full-size image, which is scaled into the shared small
                            // bitmap so that all lenses are layered together.
                            if (!sameOn)
                            {
                                using Bitmap newBaseBmp = new(smallSize.Width, smallSize.Height, PixelFormat.Format32bppPArgb);
                                using Graphics g = Graphics.FromImage(newBaseBmp);
                                // Low interpolation keeps the downscaling of each full-size lens
                                // image cheap.
                                g.InterpolationMode = InterpolationMode.Low;
                                g.SmoothingMode = SmoothingMode.AntiAlias;
                                for (int l = 0; l < lensConfig.Length; l++)
                                {
                                    using Bitmap newBigImage = new(largeSize.Width, largeSize.Height, PixelFormat.Format32bppPArgb);
                                    lensConfig[l].onList = new List<List<PatternData.PhaseChannelData.HeadIntensity>>();
                                    if (j == 0)
                                    {
                                        lensConfig[l].onList.Add(animassAnim.animations[animassAnim.animations.Count - 1].onChannels);
                                    }
                                    else
                                    {
                                        lensConfig[l].onList.Add(animassAnim.animations[j - 1].onChannels);
                                    }
                                    lensConfig[l].drawHeads(newBigImage, IsAnimating, false, false);
                                    lensConfig[l].onList = new List<List<PatternData.PhaseChannelData.HeadIntensity>>();
                                    lensConfig[l].onList.Add(animAnimBMP.onChannels);
                                    lensConfig[l].drawHeads(newBigImage, IsAnimating, true, false);
                                    g.DrawImage(newBigImage, smallSize);
                                }
                                // A copy is stored because newBaseBmp is disposed when its using
                                // scope ends.
                                animAnimBMP.onBMP = new Bitmap(newBaseBmp);
                                // Forces a collection after every 20th frame index, for example at
                                // j = 0, 20 and 40.
                                if (j % 20 == 0)
                                    GC.Collect();
                            }
                        }
                    }
                }
                catch (NullReferenceException)
                {
                    // BeginInvoke posts AnimationOff without waiting, so the worker can finish;
                    // AnimationOff itself pumps messages until the worker is no longer busy.
                    CleanUpAfterAnimationStart();
                    parentRef.BeginInvoke(new Action(() => AnimationOff(true)));
                    return;
                }
                catch (Exception ex)
                {
                    parentRef.BeginInvoke(new Action(() => AnimationOff(true)));
                    CleanUpAfterAnimationStart();
                    MessageBox.Show("A memory error occurred while rendering animations. You may need to reduce the size of the window." + Environment.NewLine + ex.ToString(), "Error Rendering", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Shows the bar as nearly full and hides it once every frame is rendered.
                pbRenderProgressBar.Invoke(new Action(() =>
               {
                   pbRenderProgressBar.Value = pbRenderProgressBar.Maximum - 1;
                   pbRenderProgressBar.Visible = false;
               }));
                // Cleared before the timers start so that a new RestartAnimation can prepare again
                // once the worker ends.
                isRendering = false;
                // A 10 ms first interval makes each set's first tick come almost at once; later
                // intervals come from the frame times.
                for (int i = 0; i < animationTimers.Count; i++)
                {
                    animationTimers[i].Tick += Animate;
                    animationTimers[i].Interval = 10;
                    // Each timer is started on the UI thread so that its ticks run there. Invoke
                    // is synchronous, so the captured i is still the current index when the lambda
                    // runs.
                    pbRenderProgressBar.Invoke(new Action(() => animationTimers[i].Start()));
                }
                // Restores the cursor and releases the mutex now that the timers are running.
                CleanUpAfterAnimationStart();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while preparing animation.\r\n" + ex.ToString(), "Animation On Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CleanUpAfterAnimationStart();
            }
        }

        /// <summary>
        /// Each report increments the bar by one regardless of the percentage passed.
        /// </summary>
        private void AnimationRender_ProgressChanged(object? sender, ProgressChangedEventArgs e) => pbRenderProgressBar.Value++;

        /// <summary> Clean up after animation start. </summary>
        private void CleanUpAfterAnimationStart()
        {
            // Releases the mutex taken in RestartAnimationLocal; it is called only from inside
            // that handler, on the same thread.
            Application.UseWaitCursor = false;
            animMutex.ReleaseMutex();
			GC.Collect();
        }
        #endregion

        #region stop animation
        /// <summary>
        /// Turns the ticked configs off.
        /// </summary>
        /// <param name="uncheckAll">if set to <c>true</c> the animate flag of every config is cleared.</param>
        public void AnimationOff(bool uncheckAll = true)
        {
            try
            {
                // Messages are pumped while waiting because the worker makes blocking Invoke calls
                // onto the UI thread that must be processed before it can stop.
                if (startAnimThread?.IsBusy == true)
                {
                    startAnimThread.CancelAsync();
                    while (startAnimThread.IsBusy) Application.DoEvents();
                }
                IsAnimating = false;
                // With no timers, this returns before sets are disposed, the progress bar is
                // hidden or any Animate flag is cleared.
                if (animationTimers.Count == 0)
                    return;
                foreach (Timer timer in animationTimers)
                {
                    timer.Stop();
                    timer.Dispose();
                }
                isRendering = false;
                // Sets are disposed through Utilities.DisposeItems and then cleared, so Animate
                // finds no set for any late tick.
                Utilities.DisposeItems(animationSets);
                animationSets.Clear();
                animationTimers.RemoveAll(_ => true);
                pbRenderProgressBar.Invoke(new Action(() =>
               {
                   pbRenderProgressBar.Visible = false;
                   Application.UseWaitCursor = false;
                   // Clears Animate on every item in the list view's data source, not only the
                   // checked ones, inside BeginUpdate/EndUpdate.
                   if (uncheckAll)
                   {
                       rlvLightBarData.BeginUpdate();
                       var checkedItems = rlvLightBarData.DataSource as System.Collections.IEnumerable;
                       foreach (PatternData p in checkedItems)
                       {
                           p.Animate = false;
                       }

                       rlvLightBarData.EndUpdate();
                   }
               }));
                isRendering = false;
                GC.Collect();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while turning animation off.\r\n" + ex.ToString(), "Animation Off Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region animation control: start/stop
        /// <summary>
        /// Tick handler for every set's timer; the timer's Tag selects the set, and the timer is
        /// stopped while painting and restarted at the end unless the frame time is 0.
        /// </summary>
        private void Animate(object? sender, EventArgs e)
        {
            try
            {
                Timer t = (Timer)sender!;
                int timerRef = Convert.ToInt32(t.Tag);
                // A timer whose Tag is beyond the current sets returns here before being stopped.
                if (animationSets == null || timerRef > animationSets.Count - 1)
                    return;
                var animSet = animationSets[timerRef];
                var animations = animSet.animations;
                t.Stop();
                // Synchronised sets restart together: when any sync set is at frame 0, every sync
                // set is painted at frame 0, its timer restarts with frame 0's time, and its index
                // moves to 1, or back to 0 for a single-frame set. Example: sync sets of 3 and 5
                // frames are realigned every time either one wraps to frame 0.
                if (animSet.Index == 0 && animSet.IsSync)
                {
                    for (int i = 0; i < animationSets.Count; i++)
                    {
                        if (animationSets[i].IsSync)
                        {
                            using Graphics g = Graphics.FromImage(pbLightbar.Image);
                            g.DrawImageUnscaled(animationSets[i].animations[0].onBMP, 0, 0);
                            foreach (Timer tt in animationTimers)
                            {
                                if (Convert.ToInt32(tt.Tag) == i)
                                {
                                    tt.Stop();
                                    tt.Interval = animationSets[i].animations[0].time;
                                    tt.Start();
                                }
                            }
                            animationSets[i].Index = 1;
                            if (animationSets[i].Index >= animationSets[i].animations.Count)
                                animationSets[i].Index = 0;
                        }
                    }
                    pbLightbar.Refresh();
                }
                else
                {
                    // Normal path: paints the current frame, uses that frame's time as the delay
                    // before the next tick, and advances the index with wrap-around. Example: with
                    // 3 frames at index 2, frame 2 is shown and the index returns to 0.
                    using (Graphics g = Graphics.FromImage(pbLightbar.Image))
                    {
                        g.DrawImageUnscaled(animations[animSet.Index].onBMP, 0, 0);
                        pbLightbar.Refresh();
                    }
                    // A frame time of 0 returns without restarting the timer, so the set stays on
                    // that frame.
                    if (animations.Count == 0 || animations[animSet.Index].time == 0)
                        return;
                    t.Interval = animations[animSet.Index].time;
                    animSet.Index++;
                    if (animSet.Index >= animations.Count)
                        animSet.Index = 0;
                }
                t.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred during animation.\r\n" + ex.ToString(), "Animation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region subclasses and enums
        /// <summary>
        /// Which kind of host was passed to the constructor; it selects the casts used for every
        /// host call.
        /// </summary>
        private enum AnimationType
        {
            Pursuit,
            Vantage
        }
        #endregion
    }
}
