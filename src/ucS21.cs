/*
 * Hosts the editor for one S21 lightbar. It draws the bar from cached shell bitmaps, turns clicks
 * on shells, heads and hotspots into changes on currentS21, and produces thumbnails, a
 * manufacturing drawing, a BoM export and a printed label. initVals must run before use: it waits
 * for the background LoadShellImages task, fills the metadata controls, picks the length item and
 * triggers the first repaint. Most edit paths end in SetCaption, which marks the parent form as
 * changed, and then in RefreshThumbnails, which renders at full size for the tab thumbnail and
 * repaints the picture. bLoading and bRepainting are shared guards that make repaintLightbar
 * return null while a load or a length drop-down is in progress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static RenveLix.PatternData;
using RenveLix.Properties;

namespace RenveLix
{
    public partial class ucS21 : UserControl
    {
        public event EventHandler SomethingChanged;
        /// <summary>
        /// Holds the colours that a left-click cycles through and that the shell menu offers. It
        /// stays null until setNewAuthLevel fills it, so that call must happen before shell clicks
        /// or shell menus are handled.
        /// </summary>
        private List<S21ShellColours> shellColours;
        /// <summary>
        /// Each entry pairs a combo title with a lens code of one letter per lens, which
        /// GetNewLensConfig turns into lenses. The entry marked isDefault supplies the initial
        /// combo selection. ToString joins the parts as 1190  (47")  - ESE, which is the text saved
        /// in lensLength and parsed back by the string constructor.
        /// </summary>
        private readonly List<S21Length> S21Lengths = new List<S21Length>
        {
            new S21Length(new[] {"560   (22\") ", "E"}, false),
            new S21Length(new[] {"910   (36\") ", "EE"}, false),
            new S21Length(new[] {"1190  (47\") ", "ESE"}, true),
            new S21Length(new[] {"1470  (58\") ", "ESSE"}, false),
            new S21Length(new[] {"1750  (69\") ", "ESSSE"}, false),
        };

        // shell images
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, Bitmap> S21ShellImages 
                                = new System.Collections.Concurrent.ConcurrentDictionary<string, Bitmap>();

        /// <summary>
        /// The sbyte value is appended to cached shell image keys, so amber on an E shell gives
        /// s21_rearE3. It also matches the numeric Tag strings of the shell colour menu items,
        /// which are read back with Convert.ToSByte.
        /// </summary>
        public enum S21ShellColours : sbyte { off = -1, clear = 0, red = 1, blue = 2, amber = 3, white = 16 }

        /// <summary>
        /// These are the codes returned in the second slot of withinHead and, for 7, 8 and 12, by
        /// GetShellIndex. PbLightbar_MouseClick and DoHeadIndex compare the raw numbers, so
        /// renumbering a member means changing those literals too.
        /// </summary>
        public enum S21ClickArea : short
        {
            off = -1,
            LED = 0,
            LEDLeft = 1,
            LEDRight = 2,
            PatternGroupNo = 3,
            WireColour = 4,
            ChannelLeft = 5,
            Channelright = 6,
            CableLeft = 7,
            CableRight = 8,
            FrontMatrix = 9,
            RearMatrix = 10,
            AutoDim = 11,
            LengthChange = 12,
        }

        /// <summary>
        /// Started by the constructor to fill S21ShellImages off the UI thread. initVals waits on
        /// it, so the first paint it triggers finds the image keys in place.
        /// </summary>
        private readonly Task shellImageTask;
        private Serialise.S21FileType defaultS21Settings;

        /// <summary>
        /// Holds the design being edited. initVals sets it, the click handlers change it in place,
        /// and writeValues copies the control values back into it.
        /// </summary>
        internal Serialise.S21FileType currentS21;

        /// <summary>
        /// X is the horizontal gap between neighbouring shells, used by GetSize and the width sums.
        /// Y is the vertical gap between the rear row and the top row, and it is also added once to
        /// the bitmap width.
        /// </summary>
        private readonly Point iGap = new Point(4, 20);
        private frmMain parentForm;

        /// <summary>
        /// True during initVals. While set, it suppresses SetCaption, tab-change handling and
        /// repaintLightbar, so filling the controls neither marks the file changed nor redraws it.
        /// </summary>
        private bool bLoading;
        /// <summary>
        /// Set while repaintLightbar runs and kept true while the length drop-down is open.
        /// Handlers that fire in that window get a null bitmap instead of starting a nested
        /// repaint.
        /// </summary>
        private bool bRepainting;
        /// <summary>
        /// Recreated when the manufacturing page is opened and whenever a BoM input changes.
        /// TbBOMadjust_TextChanged leaves it null until that page has been opened once or
        /// getPrintDrawing has run.
        /// </summary>
        private BOMgenerator currentBOM;
        /// <summary>
        /// The displayed width divided by the full bitmap width, computed in repaintLightbar. Hit
        /// tests and edit popups use it to map picture-box coordinates onto the unscaled layout.
        /// </summary>
        private decimal resizeRatio;
        

        private readonly StringFormat hoverStringFormat;
        /// <summary>
        /// The head from the previous left-click. Clicking a different head resets both
        /// last-channel fields to 0.
        /// </summary>
        private S21HeadConfig lastHeadClickLED;
        /// <summary>
        /// Recomputed by SetChannel101 after each load, length change and LED change.
        /// </summary>
        internal bool NeedsSecondController;
        /// <summary>
        /// The last confirmed combo index, restored when the user declines a length change. It is
        /// -1 until the default entry is added in the constructor.
        /// </summary>
        private int cmbLightbarSelectedIndex = -1;
        private short last21_26channel = -1;
        private short last01_20channel = -1;
        private bool bHover;
        /// <summary>
        /// Holds GetShellIndex's result for the last click: a lens index, 7, 8 or 12 for the
        /// hotspots, or -1. HandleRightClick reads it after the menu closes to know which lens to
        /// recolour.
        /// </summary>
        private short currentShellIndex;
        /// <summary>
        /// Held for the whole of PbLightbar_MouseClick. Every return path inside that method
        /// releases it.
        /// </summary>
        private readonly Mutex displayMutex = new Mutex();
        private readonly Pen hoverPen = new Pen(Color.LightGray, 3);
        private readonly FontFamily hoverFont = new FontFamily("Verdana");

        /// <summary>
        /// Set by repaintLightbar to -200 when the layout has one lens and to 0 otherwise.
        /// GetShellIndex reuses it so the cable hotspots line up with where the cable packs were
        /// drawn.
        /// </summary>
        private int MiniLensCableAdjustment;

        /// <summary>
        /// Describes one LED type entry of the head context menu: its label, its type, and the
        /// colour order. DoHeadIndex also uses that order for left-click cycling.
        /// </summary>
        private class LEDMenuOption
        {
            internal string LEDTypeString;
            internal S21HeadConfig.S21LEDtypes LEDType;
            internal Utilities.LightbarColours[] LEDColours;

            internal LEDMenuOption() { }

            /// <summary>
            /// Builds a parent item tagged with the LED type and one child per colour tagged with
            /// that colour. HandleLEDRightClick relies on these tags and reads the type from a
            /// child's OwnerItem.
            /// </summary>
            internal ToolStripMenuItem GetMenuItems()
            {
                var menuItem = new ToolStripMenuItem
                {
                    Text = LEDTypeString,
                    Tag = LEDType
                };
                menuItem.DropDownItems.AddRange(LEDColours.Select(colour => new ToolStripMenuItem
                {
                    Text = GetFriendlyLEDColourString(colour),
                    Tag = colour
                }).ToArray());
                return menuItem;
            }

            /// <summary>
            /// Maps a colour to a menu label with an access-key ampersand. off, and any colour
            /// without a case, falls through to &lt;Unsupported&gt;.
            /// </summary>
            private string GetFriendlyLEDColourString(Utilities.LightbarColours colour)
            {
                switch (colour)
                {
                    case Utilities.LightbarColours.off:
                        break;

                    case Utilities.LightbarColours.white:
                        return "&White";

                    case Utilities.LightbarColours.red:
                        return "&Red";

                    case Utilities.LightbarColours.blue:
                        return "&Blue";

                    case Utilities.LightbarColours.amber:
                        return "&Amber";

                    case Utilities.LightbarColours.green:
                        return "&Green";

                    case Utilities.LightbarColours.magenta:
                        return "&Magenta";
                }

                return "<Unsupported>";
            }
        }

        /// <summary>
        /// A selectable bar length. LengthTitle is the text shown first in the combo, and
        /// LengthDefn is the lens code such as ESE.
        /// </summary>
        private class S21Length
        {
            internal string LengthTitle;
            internal string LengthDefn;
            internal bool isDefault;

            internal S21Length(string[] newItem, bool isDefault = false)
            {
                LengthTitle = newItem[0];
                LengthDefn = newItem[1];
                this.isDefault = isDefault;
            }

            /// <summary>
            /// Parses combo text back into its parts. 1190  (47")  - ESE splits on '-' into the
            /// title 1190  (47") and the code ESE. Text with no dash gives an empty code, and
            /// isDefault stays false.
            /// </summary>
            internal S21Length(string initialisationString)
            {
                var fields = initialisationString.Split('-');
                LengthTitle = fields[0].Trim();
                LengthDefn = fields.Length < 2 ? "" : fields[1].Trim();
            }

            public override string ToString() => LengthTitle + " - " + LengthDefn;
        }

        /// <summary>
        /// Array order sets menu order, and each LEDColours order is the left-click cycle; XTP6,
        /// for example, goes amber, blue, red, white, then off. Only XTP4 offers magenta, and WORK
        /// offers white alone.
        /// </summary>
        private readonly LEDMenuOption[] LEDMenuOptions = {
            new LEDMenuOption
            {
                LEDTypeString = "&XTP3",
                LEDType = S21HeadConfig.S21LEDtypes.XTP3,
                LEDColours = new[]
                {
                    Utilities.LightbarColours.amber,
                    Utilities.LightbarColours.blue,
                    Utilities.LightbarColours.red,
                    Utilities.LightbarColours.white,
                    Utilities.LightbarColours.green,

                }
            },
            new LEDMenuOption
            {
                LEDTypeString = "&XTP4",
                LEDType = S21HeadConfig.S21LEDtypes.XTP4,
                LEDColours = new[]
                {
                    Utilities.LightbarColours.amber,
                    Utilities.LightbarColours.blue,
                    Utilities.LightbarColours.red,
                    Utilities.LightbarColours.white,
                    Utilities.LightbarColours.green,
                    Utilities.LightbarColours.magenta,

                }
            },
            new LEDMenuOption
            {
                LEDTypeString = "&XTP6",
                LEDType = S21HeadConfig.S21LEDtypes.XTP6,
                LEDColours = new[]
                {
                    Utilities.LightbarColours.amber,
                    Utilities.LightbarColours.blue,
                    Utilities.LightbarColours.red,
                    Utilities.LightbarColours.white,
                }
            },
            new LEDMenuOption
            {
                LEDTypeString = "&WORK",
                LEDType = S21HeadConfig.S21LEDtypes.ALLEY,
                LEDColours = new[]
                {
                    Utilities.LightbarColours.white,
                }
            },
        };
        #region HeadInformation
        /// <summary>
        /// In this class only GetNewLensConfig reads this table, handing it to each new
        /// S21LensConfig. Changing it therefore affects lenses built on a length change, not the
        /// lens arrays of designs already loaded.
        /// </summary>
        private readonly List<S21HeadStruct> headInformation = new List<S21HeadStruct>() {
            // left
            new S21HeadStruct(1, "S", 205, 25),
            new S21HeadStruct(2, "S", 140, 25),
            new S21HeadStruct(3, "S", 75, 25),

            // right
            new S21HeadStruct(-1, "S", 205, 285, 180),
            new S21HeadStruct(-2, "S", 140, 285, 180),
            new S21HeadStruct(-3, "S", 75, 285, 180),

            // left
            new S21HeadStruct(1, "E", 370, 25),
            new S21HeadStruct(2, "E", 285, 25),
            new S21HeadStruct(3, "E", 200, 25),
            new S21HeadStruct(4, "E", 65, 62, -30),
            new S21HeadStruct(5, "E", 25, 155, -90),

            // right
            new S21HeadStruct(-1, "E", 370, 285, 180),
            new S21HeadStruct(-2, "E", 285, 285, 180),
            new S21HeadStruct(-3, "E", 200, 285, 180),
            new S21HeadStruct(-4, "E", 65, 246, -150),

            // mini lens
            new S21HeadStruct(6, "E", 500, 62, 30),
            new S21HeadStruct(7, "E", 545, 155, 90),
            new S21HeadStruct(8, "E", 500, 246, 150),
        };




        #endregion

        /// <summary>
        /// Wiring order matters. The LED type items are inserted before handlers are attached by
        /// walking the menu, so they get handlers too, and the shell-image task starts last.
        /// </summary>
        public ucS21()
        {
            InitializeComponent();

            Dock = DockStyle.Fill;

            // Centres the length text on the hover dimension line both horizontally and
            // vertically.
            hoverStringFormat = new StringFormat(StringFormat.GenericTypographic)
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            // Fills the combo from S21Lengths and selects the default entry; with the current list
            // that is 1190, at index 2.
            cmbLength.Items.Clear();
            foreach (var LightbarStr in S21Lengths)
            {
                cmbLength.Items.Add(LightbarStr.ToString());
                if (LightbarStr.isDefault)
                {
                    cmbLightbarSelectedIndex = cmbLength.Items.Count - 1;
                    cmbLength.SelectedIndex = cmbLightbarSelectedIndex;
                }
            }

            // Replaces the designer's string tag with the enum value, so HandleLEDRightClick can
            // cast this item's tag to LightbarColours like the colour children's.
            tsmiHeadNone.Tag = Utilities.LightbarColours.off;

            // Inserting at 1 + i places the type items after None and before the separator and Set
            // Channel.
            for (var i = 0; i < LEDMenuOptions.Length; ++i)
                cmsLEDConfig.Items.Insert(
                    index: 1 + i,
                    LEDMenuOptions[i].GetMenuItems());

            /* Find all Shell colour context menu items and handle them together */
            foreach (var item in cmsShellColours.Items)
            {
                // Items without a submenu get Click; items with one have their children wired
                // instead. Separators are skipped because they are not menu items.
                if (!(item is ToolStripMenuItem menuItem))
                    continue;

                if (!menuItem.HasDropDownItems)
                {
                    menuItem.Click += HandleRightClick;
                }
                foreach (ToolStripMenuItem subItem in menuItem.DropDownItems)
                {
                    subItem.Click += HandleRightClick;
                }
            }
            /* Find all LED colour context menu items and handle them together */
            foreach (var item in cmsLEDConfig.Items)
            {
                // LED items use MouseUp rather than Click so HandleLEDRightClick receives
                // MouseEventArgs. Parent type items are skipped and their colour children are
                // wired.
                if (!(item is ToolStripMenuItem menuItem))
                    continue;

                if (!menuItem.HasDropDownItems)
                {
                    menuItem.MouseUp += HandleLEDRightClick;
                }
                foreach (ToolStripMenuItem subItem in menuItem.DropDownItems)
                {
                    subItem.MouseUp += HandleLEDRightClick;
                }
            }

            cmbLength.SelectionChangeCommitted += CmbLength_SelectionChangeCommitted;
            rpvBottomTabs.SelectedPageChanged += RpvBottomTabs_SelectedPageChanged;
            pbLightbar.MouseClick += PbLightbar_MouseClick;
            pbLightbar.MouseEnter += PbLightbar_MouseEnter;
            pbLightbar.MouseLeave += PbLightbar_MouseLeave;
            pbLightbar.Click += PbLightbar_Click;

            // Hooks each NumericUpDown in the control tree, every control inside the manufacturing
            // group, and the notes box to the change marker, so edits flag the file as modified.
            AddNumericHandlers(this);
            tbNotes.TextChanged += somethingChanged;
            Utilities.ApplyRecursiveEventHandler(gbPmanufacturing, somethingChanged);

            resetBottomTab();

            // Runs on a pool thread. Only the concurrent image dictionary is written there.
            shellImageTask = Task.Run( new Action(LoadShellImages) );
        }

        /// <summary>
        /// Scans the resource set for rear and top shell bitmaps. Each rear bitmap yields one
        /// cached copy per colour except off, keyed by its name plus the sbyte value. Clear and
        /// white copies are plain clones, while amber, red and blue are tinted. Each top bitmap is
        /// cached once under its own name.
        /// </summary>
        private void LoadShellImages()
        {
            // GetResourceSet is called with createIfNotExists and tryParents both true, so the set
            // loads on first use and falls back to parent cultures.
            foreach (var entry in Resources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true).Cast<System.Collections.DictionaryEntry>())
            {
                var name = entry.Key.ToString();
                //find all shell entries
                if (name.StartsWith("s21_rear"))
                {
                    var shell = (Bitmap)entry.Value;
                    if (shell != null)
                    {
                        foreach (S21ShellColours shellColour in Enum.GetValues(typeof(S21ShellColours)))
                        {
                            if (shellColour == S21ShellColours.off)
                                continue;

                            // Each colour works on its own clone, so disposing the source after
                            // the loop leaves the cached copies intact.
                            var bmp = (Bitmap)shell.Clone();
                            Color? tintColour = null;
                            switch (shellColour)
                            {
                                case S21ShellColours.off:
                                case S21ShellColours.clear:
                                    //nowt to do
                                    break;
                                case S21ShellColours.amber:
                                    tintColour = Color.FromArgb(255, 243, 199, 152);
                                    break;
                                case S21ShellColours.red:
                                    tintColour = Color.FromArgb(255, 243, 152, 152);
                                    break;
                                case S21ShellColours.blue:
                                    tintColour = Color.FromArgb(255, 152, 181, 243);
                                    break;
                                case S21ShellColours.white:
                                    break;
                            }

                            // TryAdd keeps the first bitmap for a key, so a repeated name does not
                            // replace an existing entry.
                            S21ShellImages.TryAdd(name + ((sbyte)shellColour).ToString(),
                                tintColour == null
                                    ? bmp
                                    : Utilities.MakeChromaChange(bmp, (Color)tintColour, -0.2f, 100));
                        }
                        shell.Dispose();
                    }
                }
                else if (name.StartsWith("s21_top"))
                {
                    var shell = (Bitmap)entry.Value;
                    S21ShellImages.TryAdd(name, (Bitmap)shell.Clone());
                }
            }
        }

        /// <summary>
        /// Shows the first bottom page and the drawing preview sub-page.
        /// </summary>
        internal void resetBottomTab()
        {
            rpvBottomTabs.SelectedPage = rpvBottomTabs.Pages[0];
            tcS21DrawingBOM.SelectedPage = rpvBOMpreview;
        }

        /// <summary>
        /// Heads raise this through SomethingChanged. ReassertLEDPositionsAndEvents subscribes it.
        /// </summary>
        private void LEDChanged(object sender, EventArgs e)
        {
            SetChannel101();
            SimpleRepaintLightbar();
        }

        #region "Routines for initializing/writing routines"

        /// <summary>
        /// bLoading is raised first so the control assignments below neither mark the file changed
        /// nor repaint.
        /// </summary>
        internal void initVals(Serialise.S21FileType currentS21, Serialise.S21FileType defaultS21Settings)
        {
            bLoading = true;

            // Blocks until LoadShellImages finishes, because painting looks up its keys in
            // S21ShellImages.
            shellImageTask.Wait();

            // ParentForm is null when the control is not yet on a frmMain. In that case the
            // read-only gating is skipped, and later parentForm calls go through null checks.
            parentForm = ParentForm as frmMain;
            if (parentForm != null)
            {
                spLeft.Enabled = !parentForm.IsReadOnlyMode;
                pbLightbar.Enabled = !parentForm.IsReadOnlyMode;
                panManufacturing.Enabled = !parentForm.IsReadOnlyMode;
            }

            cbBranding.Items.Clear();
            cbBranding.Items.Add("Pelmetro");
            cbBranding.Items.Add("MIROVIO");
            cbBranding.Items.Add("Acme Products");

            this.currentS21 = currentS21;
            this.defaultS21Settings = defaultS21Settings;

            ReassertLEDPositionsAndEvents();

            tbNotes.Text = currentS21.sNotes;
            tbRev.Text = currentS21.sRevision;
            tbBOMadjust.Text = currentS21.BOMadjust;
            cbBranding.Text = currentS21.sBranding;
            // A missing branding leaves the DropDownList combo's Text empty, so the first item
            // becomes the fallback.
            if (string.IsNullOrEmpty(cbBranding.Text))
            {
                cbBranding.SelectedIndex = 0;
            }
            tbDesc.Text = currentS21.sDesc;
            tbMountingKit.Text = currentS21.sMountingKit;
            nudLabour.Value = currentS21.dLabour;
            // Each date goes through InsertDateValue, so unparseable dates and dates from 2010 or
            // earlier show as empty.
            tbRevisionD.Text = InsertDateValue(currentS21.dRevision);
            tbPengineeringD.Text = InsertDateValue(currentS21.dEngineering);
            tbPengineering.Text = currentS21.sEngineering;
            cbPengineering.Checked = currentS21.bEngineering;
            tbPproductionD.Text = InsertDateValue(currentS21.dProduction);
            tbPproduction.Text = currentS21.sProduction;
            cbPproduction.Checked = currentS21.bProduction;
            tbPsalesD.Text = InsertDateValue(currentS21.dSales);
            tbPsales.Text = currentS21.sSales;
            cbPsales.Checked = currentS21.bSales;
            tbPreleasedD.Text = InsertDateValue(currentS21.dRelease);
            tbPreleased.Text = currentS21.sRelease;
            cbPreleased.Checked = currentS21.bRelease;

            //work out number to select:
            var fields = currentS21.lensLength.Split('-');
            // Matches the saved length against combo items by first token and lens code. For a
            // saved 1190  (47")  - ESE, Defn is ESE, and an item is chosen when its text before
            // the first space equals Length and its part after '-' trims to ESE. If nothing
            // matches, the constructor's default selection stays.
            var Length = NumericHelper.Val(fields[0].Trim(' ')).ToString();
            var Defn = "";
            if (fields.Length > 1)
            {
                Defn = fields[1].Trim(' ');
            }

            foreach (var LightbarItem in cmbLength.Items)
            {
                if (LightbarItem.ToString().Split(' ')[0] == Length)
                {
                    var fields2 = LightbarItem.ToString().Split('-');
                    if (fields2.Length == 1 && string.IsNullOrEmpty(Defn))
                    {
                        // this one has no special defn, and we have none, so pick this one
                        cmbLength.SelectedItem = LightbarItem;
                        break;
                    }

                    if (fields2[1].Trim() == Defn)
                    {
                        // this one matches the definition, so go with it!
                        cmbLength.SelectedItem = LightbarItem;
                        break;
                    }
                }
            }

            // Lens type L is rewritten as E, because the shell image keys used in painting are
            // built from sType.
            foreach (var item in currentS21.lensConfig)
            {
                if (item.sType == "L")
                    item.sType = "E";
            }

            // bLoading is cleared before the page is reassigned so that the SelectedPageChanged
            // handler runs.
            bLoading = false;
            var currentPage = (rpvBottomTabs.SelectedPage ?? rpvBottomTabs.Pages[0]);
            // Without the UA_LOG bit in frmMain.UserAuth, the first page is forced.
            if ((frmMain.UserAuth & frmMain.UA_LOG) == 0)
                currentPage = rpvBottomTabs.Pages[0];
            // Clearing the page and setting it again makes SelectedPageChanged fire even when the
            // page is unchanged. That sets the context buttons and builds the BoM or repaints.
            rpvBottomTabs.SelectedPage = null;
            rpvBottomTabs.SelectedPage = currentPage;
            SetChannel101();

            // The first real paint of the bar. It also sets resizeRatio and
            // MiniLensCableAdjustment, which the hit tests need.
            repaintLightbar(false);
        }

        /// <summary>
        /// Flips bLocked and returns the new state, or false when no design is loaded. While
        /// locked, left-clicks on shells, hotspots and heads are ignored, and repaints draw without
        /// hover decorations.
        /// </summary>
        internal bool ToggleDesignLock()
        {
            if (currentS21 == null)
                return false;

            currentS21.bLocked = !currentS21.bLocked;
            return currentS21.bLocked;
        }


        #region Metadata update
        /// <summary>
        /// Shared CheckedChanged handler for the four approval boxes: a checked box disables its
        /// name and date text boxes. It returns early when the sender reports Enabled false, which
        /// includes the case where flpManufacturing is disabled for users without UA_ENG.
        /// </summary>
        private void DatesLocked(object sender, EventArgs a)
        {
            if (!((dynamic)sender).Enabled)
                return;

            tbPengineering.Enabled = !cbPengineering.Checked;
            tbPengineeringD.Enabled = tbPengineering.Enabled;

            tbPproduction.Enabled = !cbPproduction.Checked;
            tbPproductionD.Enabled = tbPproduction.Enabled;

            tbPsales.Enabled = !cbPsales.Checked;
            tbPsalesD.Enabled = tbPsales.Enabled;

            tbPreleased.Enabled = !cbPreleased.Checked;
            tbPreleasedD.Enabled = tbPreleased.Enabled;

            if (!bLoading)
                SetCaption();
        }
        #endregion

        private void SetChannel101()
        {
            var bSecond = false;
            if ((currentS21.lensConfig.Length == 2 || currentS21.lensConfig.Length == 3) && currentS21.lensConfig[0].sType[0] == 'S' && currentS21.lensConfig[1].sType[0] == 'S')
            {
                bSecond = false;
            }
            NeedsSecondController = bSecond;

        }


        /// <summary>
        /// Copies the control values into the given file object and then refreshes the thumbnails.
        /// It does nothing before the first paint, because RefreshThumbnails scales by
        /// pbLightbar.Image's size.
        /// </summary>
        internal void writeValues(Serialise.S21FileType S21FileToWriteTo)
        {
            if (S21FileToWriteTo == null || pbLightbar.Image == null)
                return;

            // Stores the combo text, such as 1190  (47")  - ESE, which initVals parses back.
            S21FileToWriteTo.lensLength = cmbLength.SelectedItem.ToString();
            S21FileToWriteTo.saveTime = DateTime.Now;
            S21FileToWriteTo.sNotes = tbNotes.Text;
            S21FileToWriteTo.sRevision = tbRev.Text;
            S21FileToWriteTo.sDesc = tbDesc.Text;
            S21FileToWriteTo.sMountingKit = tbMountingKit.Text;
            S21FileToWriteTo.dLabour = nudLabour.Value;
            S21FileToWriteTo.sBranding = cbBranding.Text;

            S21FileToWriteTo.dRevision = tbRevisionD.Text;
            S21FileToWriteTo.BOMadjust = tbBOMadjust.Text;

            S21FileToWriteTo.dEngineering = tbPengineeringD.Text;
            S21FileToWriteTo.sEngineering = tbPengineering.Text;
            S21FileToWriteTo.bEngineering = cbPengineering.Checked;

            S21FileToWriteTo.dProduction = tbPproductionD.Text;
            S21FileToWriteTo.sProduction = tbPproduction.Text;
            S21FileToWriteTo.bProduction = cbPproduction.Checked;

            S21FileToWriteTo.dSales = tbPsalesD.Text;
            S21FileToWriteTo.sSales = tbPsales.Text;
            S21FileToWriteTo.bSales = cbPsales.Checked;

            S21FileToWriteTo.dRelease = tbPreleasedD.Text;
            S21FileToWriteTo.sRelease = tbPreleased.Text;
            S21FileToWriteTo.bRelease = cbPreleased.Checked;

            // remove pattern data from heads which are turned off
            foreach (var t in S21FileToWriteTo.lensConfig)
            {
                // Heads whose colour is off lose their pattern group, so the saved file carries no
                // pattern for them.
                for (var q = 0; q < t.heads.Count; q++)
                {
                    if (t.heads[q].colour == Utilities.LightbarColours.off)
                    {
                        t.heads[q].PatternNoGroup = "";
                    }
                }
            }

            S21FileToWriteTo.lensConfig = S21FileToWriteTo.lensConfig;

            RefreshThumbnails(S21FileToWriteTo);
        }

        /// <summary>
        /// Renders the bar at full size, stores it as systemThumbnailBitmap, and fits it into a
        /// 200x100 tile centred on the spare axis. An 800x200 render becomes 200x50 at (0,25). A
        /// 300x400 render would be 267 tall, so it becomes 75x100 at (62,0), because
        /// Convert.ToInt32 rounds 62.5 to the even 62.
        /// </summary>
        private void RefreshThumbnails(Serialise.S21FileType S21FileToWriteTo)
        {
            var holdHover = bHover;
            var img = new Bitmap(200, 100, Utilities.TargetBitappingFormat);
            var imgG = Graphics.FromImage(img);

            var tnSize = new Size(200, Convert.ToInt32(200d / pbLightbar.Image.Width * pbLightbar.Image.Height));
            var tnPosition = new Point(0, Convert.ToInt32((100 - tnSize.Height) / 2d));
            if (tnSize.Height > 100)
            {
                tnSize.Height = 100;
                tnSize.Width = Convert.ToInt32(100 / (double)pbLightbar.Image.Height * pbLightbar.Image.Width);
                tnPosition = new Point(Convert.ToInt32((200 - tnSize.Width) / 2d), 0);
            }

            // repaintLightbar with bExport clears bHover, which is why bHover is saved above and
            // restored below.
            S21FileToWriteTo.systemThumbnailBitmap = repaintLightbar(true, true);
            using (var thumbImage = Utilities.createNewThumbImage(S21FileToWriteTo.systemThumbnailBitmap, tnSize))
                imgG.DrawImage(thumbImage, tnPosition.X, tnPosition.Y);
            imgG.Dispose();

            // The previous thumbnail is disposed only after the parent has received the new one.
            var oldThumbnail = S21FileToWriteTo.thumbnailBitmap;
            S21FileToWriteTo.thumbnailBitmap = img;

            parentForm?.UpdateSelectedTabImage(S21FileToWriteTo.thumbnailBitmap);
            oldThumbnail?.Dispose();

            bHover = holdHover;
            SimpleRepaintLightbar();
        }


        /// <summary>
        /// Applies the user's permission bits. UA_MFG shows the manufacturing page; UA_ENG shows
        /// the BoM sub-page and enables the revision, mounting kit, labour, BoM adjust and approval
        /// inputs. It also resets shellColours, whose list leaves out white.
        /// </summary>
        internal void setNewAuthLevel()
        {
            shellColours = new List<S21ShellColours>()
            {
                S21ShellColours.clear, S21ShellColours.amber, S21ShellColours.red, S21ShellColours.blue
            };
            rpvpTabManufacturing.Item.Visibility = ((frmMain.UserAuth & frmMain.UA_MFG) != 0) ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;
            rpvBOM.Item.Visibility = ((frmMain.UserAuth & frmMain.UA_ENG) != 0) ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;

            tbRev.Enabled
                = tbRevisionD.Enabled
                = tbMountingKit.Enabled
                = nudLabour.Enabled
                = tbBOMadjust.Enabled
                = flpManufacturing.Enabled = ((frmMain.UserAuth & frmMain.UA_ENG) != 0);
        }
        #endregion


        #region "Assisting Routines"


        /// <summary>
        /// Walks the control tree depth first. A NumericUpDown gets validation and change tracking
        /// and is not descended into. Because the type test is exact, subclasses of NumericUpDown
        /// are recursed into instead.
        /// </summary>
        private void AddNumericHandlers(Control parent)
        {
            foreach (var control in parent.Controls.Cast<Control>())
            {
                if (control.GetType() == typeof(NumericUpDown))
                {
                    ((NumericUpDown)control).Validating += Utilities.ValidatingNUD;
                    ((NumericUpDown)control).ValueChanged += somethingChanged;
                }
                else
                {
                    AddNumericHandlers(control);
                }
            }
        }


        // ReSharper disable once RedundantAssignment
        private void SetNumericUpDown(ref NumericUpDown nud, ushort value, ushort DefaultValue)
        {
            // Clamps the value into the control's range: below Minimum falls back to DefaultValue,
            // and above Maximum is cut to Maximum. With Minimum 1, Maximum 999 and a default of 5,
            // an input of 0 gives 5 and 1200 gives 999.
            if (value < nud.Minimum)
                value = DefaultValue;
            if (value > nud.Maximum)
                value = Convert.ToUInt16(nud.Maximum);
            nud.Value = value;
        }

        /// <summary>
        /// Marks the parent form's caption as modified. It stays silent while loading or when no
        /// parent form is known.
        /// </summary>
        private void SetCaption()
        {
            if (!bLoading) parentForm?.SetCaption(true, null);
        }

        private void somethingChanged(object sender, EventArgs e)
        {
            SetCaption();
        }

        /// <summary>
        /// Returns yyyy-MM-dd for a parseable date with a year after 2010, and an empty string
        /// otherwise. 2015-03-07 10:00 gives 2015-03-07, while a 2009 date or free text gives an
        /// empty string. TryParse uses the current culture.
        /// </summary>
        private string InsertDateValue(string dateValue)
        {
            if (string.IsNullOrEmpty(dateValue))
                return "";

            if (DateTime.TryParse(dateValue, out DateTime dt))
                if (dt.Year > 2010)
                    return dt.ToString("yyyy-MM-dd");

            return "";
        }
        #endregion

        #region "MasterRepaintLightbar GUI_events"

        /// <summary>
        /// Acts only once loading is done, with a parent form and an open file. Opening the
        /// manufacturing page starts a fresh BOMgenerator, and opening the design page repaints.
        /// </summary>
        private void RpvBottomTabs_SelectedPageChanged(object sender, EventArgs e)
        {
            if (!(!bLoading && parentForm != null))
                return;

            if (parentForm.currentFile == null)
                return;

            var isManufacturing = rpvBottomTabs.SelectedPage?.Equals(rpvpTabManufacturing) ?? false;
            var isDesigning = rpvBottomTabs.SelectedPage?.Equals(rpvpTabDesign) ?? false;

            parentForm.adjustContextButtonVisibility(isDesigning, false, false, true);

            if (isDesigning)
            {
                SimpleRepaintLightbar();
            }
            else if (isManufacturing)
            {
                currentBOM = new BOMgenerator();
            }
        }

        /// <summary>
        /// Rebuilds the BoM only after one exists, that is once the manufacturing page has been
        /// opened or a print drawing requested.
        /// </summary>
        private void TbBOMadjust_TextChanged(object sender, EventArgs e)
        {
            if (currentBOM == null)
                return;

            currentBOM = new BOMgenerator();
            SetCaption();
        }

        /// <summary>
        /// The mounting kit feeds the BoM, so a change rebuilds it as well as marking the file
        /// changed.
        /// </summary>
        private void TbMountingKit_TextChanged(object sender, EventArgs e)
        {
            TbBOMadjust_TextChanged(sender, e);
            somethingChanged(sender, e);
        }

        /// <summary>
        /// Labour hours feed the BoM, so a change rebuilds it as well as marking the file changed.
        /// </summary>
        private void NudLabour_ValueChanged(object sender, EventArgs e)
        {
            TbBOMadjust_TextChanged(sender, e);
            somethingChanged(sender, e);
        }

        /// <summary>
        /// Runs on each timer tick, once a second per the designer settings, to rebuild the
        /// manufacturing drawing. It acts only while the form is not minimised, the drawing is
        /// visible, the manufacturing page is selected and a design is loaded.
        /// </summary>
        private void TmrRedrawPeriodical_Tick(object sender, EventArgs e)
        {
            //only do this when shown - prevent multiple firing when form in the background
            if (parentForm?.WindowState == FormWindowState.Minimized || !pbS21Drawing.Visible ||
                rpvpTabManufacturing != rpvBottomTabs.SelectedPage || currentS21 == null)
                return;

            // Empties the highlight, mask and phase lists so the drawing carries no transient
            // highlighting.
            ClearHighlightList(false);
            bHover = true;
            Bitmap oldBMP;
            using (var exportBMP = repaintLightbar(true, false))
            using (var newBMP = new Bitmap(exportBMP))
            {
                // writeValues also refreshes the tab thumbnail, so this runs once per tick while
                // the page is shown.
                writeValues(currentS21);
                oldBMP = currentBOM.GenerateExportBMP(currentS21, newBMP, "");
            }
            //now show new image
            var previousImage = pbS21Drawing.Image;
            pbS21Drawing.Image = oldBMP;
            // The old picture is disposed only when it is a different object from the new one.
            if (previousImage != null && !ReferenceEquals(previousImage, oldBMP))
                previousImage.Dispose();
            bHover = false;
        }

        private void SpLightbarDesignPanel_Layout(object sender, LayoutEventArgs e)
        {
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// Shared by both export buttons, with the sender choosing between a tab-delimited BoM and
        /// a PNG drawing. The default file names come from tbLightbar's text. An exception from the
        /// dialog or the write is shown in a message box and does not propagate.
        /// </summary>
        private void BtPexportBoM_Click(object sender, EventArgs e)
        {
            var exportPath = new SaveFileDialog();

            exportPath.CustomPlaces.Add(Utilities.DEFAULTSAVEFOLDER);
            if (Settings.Default.UseDefaultSaveLocation)
                exportPath.InitialDirectory = Utilities.DEFAULTSAVEFOLDER;

            if (sender.Equals(btPexportBoM))
            {
                // text file
                exportPath.Filter = "Tab-Delimited Text File|*.txt";
                exportPath.FileName = tbLightbar.Text + ".txt";
                exportPath.Title = "Save BoM As...";
            }
            else
            {
                // png file
                exportPath.Filter = "Portable Network Graphics|*.png";
                exportPath.FileName = "AI-" + tbLightbar.Text + ".png";
                exportPath.Title = "Save Drawing As...";
            }
            exportPath.OverwritePrompt = true;

            try
            {
                if (exportPath.ShowDialog() == DialogResult.OK)
                {



                    if (sender.Equals(btPexportBoM))
                    {
                        currentBOM.WriteTabDelimitedFile(exportPath.FileName);
                    }

                    if (sender.Equals(btPexportDrawing))
                    {
                        ClearHighlightList(false);
                        bHover = true;
                        writeValues(currentS21);
                        using (var img = new Bitmap(repaintLightbar(true, false)))
                        {
                            // Passes the chosen path to GenerateExportBMP and shows the returned
                            // bitmap as the preview.
                            pbS21Drawing.Image = currentBOM.GenerateExportBMP(currentS21, img, exportPath.FileName);
                        }
                        bHover = false;
                    }

                    //Play "file saved"
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while attempting to save to \"" + exportPath.FileName + "\":" + $"\r\n{ex}",
                    "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Produces the manufacturing drawing for printing. It creates a BOMgenerator if the
        /// manufacturing page was never opened, and writes the control values into currentS21
        /// first.
        /// </summary>
        internal Bitmap getPrintDrawing()
        {
            ClearHighlightList(false);
            bHover = true;
            using (Bitmap img = new Bitmap(repaintLightbar(true, false)))
            {
                if (currentBOM == null)
                    currentBOM = new BOMgenerator();
                writeValues(currentS21);
                var ret = currentBOM.GenerateExportBMP(currentS21, img, "");
                bHover = false;

                return ret;
            }
        }

        /// <summary>
        /// Asks for a printer and prints a single page through PrintImage. Any exception, including
        /// one from a missing printer, shows the same message.
        /// </summary>
        internal void initiatePrintBoxLabel()
        {
            try
            {
                using (var printDialog1 = new PrintDialog())
                {
                    if (printDialog1.ShowDialog() == DialogResult.OK)
                    {
                        var printDoc = new System.Drawing.Printing.PrintDocument();
                        printDoc.PrintPage += PrintImage;
                        printDoc.PrinterSettings = printDialog1.PrinterSettings;
                        printDoc.Print();
                        //Play "file saved"
                        System.Media.SystemSounds.Beep.Play();
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred with your printer settings. Please check you have a default printer selected, and that you have the latest drivers for your printer. ",
                    "Printer Handle Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Composes a white 1408x2000 canvas holding two identical labels, one in each half, then
        /// scales it to the page. With rClip 1308 wide, the logo is 629 px wide, the outline box
        /// starts at x 729 and is 252 tall, and the bar drawing starts at y 327, 1308 wide.
        /// </summary>
        private void PrintImage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            ClearHighlightList(false);
            bHover = true;
            var bmp = new Bitmap(repaintLightbar(true, false));
            var rDest = new Rectangle(0, 0, 1408, 2000);
            var rClip = new Rectangle(Convert.ToInt32(50), Convert.ToInt32(50), Convert.ToInt32(rDest.Width - 100),
                Convert.ToInt32(rDest.Height - 100));


            using (var sizeMap = new Bitmap(rDest.Width, rDest.Height, Utilities.TargetBitappingFormat))
            {
                var g = Graphics.FromImage(sizeMap);
                g.Clear(Color.White);

                //logo printing
                var printSize = new Rectangle(Convert.ToInt32(50), Convert.ToInt32(50),
                    Convert.ToInt32(rClip.Width / 2d - 25),
                    1);
                printSize.Height = Convert.ToInt32(
                    Properties.Resources.S21LogoHi.Height * (printSize.Width / (double)Properties.Resources.S21LogoHi.Width));
                
                g.DrawImage(Properties.Resources.S21LogoHi, printSize);


                printSize.X = Convert.ToInt32(sizeMap.Width / 2d + 25);
                printSize.Height = Convert.ToInt32(printSize.Width / 75d * 30);
                g.DrawRectangle(new Pen(Brushes.Black, 5f), printSize);


                printSize = new Rectangle(Convert.ToInt32(50), Convert.ToInt32(printSize.Height + 75),
                    rClip.Width, 1);
                printSize.Height = Convert.ToInt32(printSize.Width / (double)bmp.Width * bmp.Height);

                //Stops the image overflow the page on long lightbars
                if (printSize.Height + printSize.Y > sizeMap.Height / 2d - 25)
                {
                    // Keeps the drawing inside the top half by limiting its bottom to 1000 - 25 =
                    // 975, so from y 327 its height is at most 648. The width is then reduced to
                    // keep the aspect ratio, and the drawing is centred.
                    printSize.Height = Convert.ToInt32(sizeMap.Height / 2d - 25 - printSize.Y);
                    printSize.Width = Convert.ToInt32(printSize.Height / (double)bmp.Height * bmp.Width);
                    printSize.X = Convert.ToInt32((sizeMap.Width - printSize.Width) / 2d);
                }
                g.DrawImage(bmp, printSize);

                // Copies the finished top half onto the bottom half, giving two labels per sheet.
                using (var upperCopy = new Bitmap(sizeMap))
                    g.DrawImage(upperCopy, 0, Convert.ToInt32(sizeMap.Height / 2d));
                // Mono reports an empty printable area; the page's bounds stand for it there.
                printSize = Rectangle.Round(e.PageSettings.PrintableArea.IsEmpty ? e.PageBounds : e.PageSettings.PrintableArea);
                // The height follows the canvas aspect ratio at the printable width; an 800 wide
                // area gives 800 / 1408 * 2000 = 1136.
                printSize.Height = Convert.ToInt32(printSize.Width / (double)sizeMap.Width * sizeMap.Height);
                bHover = false;
                e.Graphics.DrawImage(sizeMap, printSize);
                // Mono's printer page fails if the canvas is freed while its Graphics is still open.
                g.Dispose();
            }
            bmp.Dispose();
        }

        #endregion

        #region "MasterRepaintLightbar Paint"

        #region "MasterRepaintLightbar Event Handlers"

        /// <summary>
        /// Hides the length combobox once its drop-down closes
        /// </summary>
        private void CmbLightbars_DropDownClosed(object sender, EventArgs e)
        {
            // The combo only appears while a length is being chosen, so it hides on close. A null
            // Tag means no change is being confirmed, so repaints are allowed again. While
            // SelectionChangeCommitted holds the Tag, the flag is left to that handler.
            cmbLength.Visible = false;
            //Changed, need to update
            if (cmbLength.Tag == null)
            {
                bRepainting = false;
            }
        }

        /// <summary>
        /// The Tag marks that a change is being confirmed, so DropDownClosed leaves bRepainting
        /// alone while the message box is up. Declining restores the saved index and repaints.
        /// Accepting rebuilds the lenses through UpdateLength.
        /// </summary>
        private void CmbLength_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // user has chosen something different - BIG impact
            cmbLength.Tag = true;
            if (MessageBox.Show("Are you sure you want to change the lightbar project? Any customisations you've made may be lost.", "Change Lightbar?", MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                // set it back to what it was..., but don't repaint because this seems to cause an annoying feedback loop around here
                // i.e. setting the cmbLength.SelectedIndex seems to cause a repaint that does something silly in picking up the wrong text!
                cmbLength.Tag = null;
                cmbLength.SelectedIndex = cmbLightbarSelectedIndex;
                bRepainting = false;
                SimpleRepaintLightbar();
            }
            else
            {
                cmbLength.Tag = null;
                //...accepted: assign the new lightbar length
                bRepainting = false;
                cmbLength.Visible = false;
                UpdateLength();
            }
        }

        /// <summary>
        /// Replaces the whole lens array with fresh lenses for the chosen code, so head colours,
        /// types and patterns from the old length are not kept. Events and points are set on the
        /// new heads before the channel check, caption, thumbnail and repaint.
        /// </summary>
        private void UpdateLength()
        {
            // copy the actual choice made
            cmbLightbarSelectedIndex = cmbLength.SelectedIndex;

            var toSend = new S21Length(cmbLength.SelectedItem.ToString());
            currentS21.lensConfig = GetNewLensConfig(toSend.LengthDefn);
            ReassertLEDPositionsAndEvents();

            SetChannel101();
            SetCaption();
            RefreshThumbnails(currentS21);
            SimpleRepaintLightbar();
        }

        /// <summary>
        /// Removing the handler before adding it keeps one LEDChanged subscription per head,
        /// however often this runs.
        /// </summary>
        private void ReassertLEDPositionsAndEvents()
        {
            foreach (var lens in currentS21.lensConfig)
            {
                foreach (var led in lens.heads)
                {
                    led.CalculatePoints();
                    led.SomethingChanged -= LEDChanged;
                    led.SomethingChanged += LEDChanged;
                }
            }
        }



        /// <summary>
        /// Builds one lens per letter of the code, each with a clear shell. ESE gives lenses of
        /// type E, S and E, with the last argument true only for the final E. A one-letter code
        /// gives a single lens of type EE with false.
        /// </summary>
        private S21LensConfig[] GetNewLensConfig(string sConfig)
        {
            var sLens = new S21LensConfig[sConfig.Length];
            for (var j = 0; j < sConfig.Length; j++)
            {
                sLens[j] = new S21LensConfig(sConfig.Length == 1 ? "EE" : sConfig[j].ToString(), S21ShellColours.clear, headInformation, (sConfig.Length > 1 && j == sConfig.Length - 1));
            }
            return sLens;
        }

        /// <summary>
        /// Applies a head context-menu choice to the head that DoHeadIndex stored in
        /// cmsLEDConfig.Tag as {lens, head, click area}. Set Channel opens the pattern editor for
        /// that area. A colour child sets the LED type from its parent's tag and then the colour.
        /// None sets the colour to off and keeps the type.
        /// </summary>
        private void HandleLEDRightClick(object sender, MouseEventArgs e)
        {
            var thisItem = (ToolStripMenuItem)sender;
            var selectedInfo = (short[])cmsLEDConfig.Tag;
            //if it's a drop down menu, don't worry about it!
            if (thisItem.Tag == null) return;

            SetCaption();
            if (thisItem.Equals(tsmiSetChannel))
            {
                var clickArea = (S21ClickArea)selectedInfo[2];
                if (clickArea != S21ClickArea.off)
                {
                    currentS21.lensConfig[selectedInfo[0]].heads[(int)selectedInfo[1]].EditPatternNoGroup(pbLightbar, resizeRatio, clickArea);
                }
                SetCaption();
            }
            else
            {
                if (thisItem.HasDropDownItems)
                    return;

                if (thisItem.OwnerItem?.Tag?.GetType() == typeof(S21HeadConfig.S21LEDtypes))
                {
                    currentS21.lensConfig[selectedInfo[0]].heads[(int)selectedInfo[1]].LEDtype = (S21HeadConfig.S21LEDtypes)thisItem.OwnerItem.Tag;
                }
                currentS21.lensConfig[selectedInfo[0]].heads[(int)selectedInfo[1]].colour = (Utilities.LightbarColours)thisItem.Tag;
                currentS21.lensConfig[selectedInfo[0]].heads[(int)selectedInfo[1]].CalculatePoints();
            }

            RefreshThumbnails(currentS21);
        }

        /// <summary>
        /// Handles the shell menu. The two cable items set the exit side, and the other items set
        /// the clicked lens's colour from their sbyte tag. Matching the cable items by reference
        /// first keeps their CL and CR tags away from Convert.ToSByte.
        /// </summary>
        private void HandleRightClick(object sender, EventArgs e)
        {
            var thisItem = (ToolStripMenuItem)sender;
            if (thisItem.HasDropDownItems)
                return;

            if (thisItem.Tag.ToString()[0] != 'L')
            {
                //right click on shell - a colour or the cable exit
                SetCaption();
                if (thisItem.Equals(tsmiCableLeft))
                {
                    currentS21.CableExitLeft = true;
                }
                else if (thisItem.Equals(tsmiCableRight))
                {
                    currentS21.CableExitLeft = false;
                }
                else
                {
                    currentS21.lensConfig[currentShellIndex].colour = (S21ShellColours)Convert.ToSByte(thisItem.Tag);
                }
            }
            RefreshThumbnails(currentS21);
        }

        /// <summary>
        /// Hover draws the unused cable exit faded and adds the length dimension.
        /// </summary>
        private void PbLightbar_MouseEnter(object sender, EventArgs e)
        {
            bHover = true;
            SimpleRepaintLightbar();
        }

        private void PbLightbar_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the picture is ignored while either context menu is open. The combo is
            // hidden unless its list is dropped down.
            if (cmsLEDConfig.Visible || cmsShellColours.Visible) return;
            bHover = false;

            if (!cmbLength.DroppedDown)
                cmbLength.Visible = false;

            SimpleRepaintLightbar();
        }

        private void PbLightbar_Click(object sender, EventArgs e)
        {
            pbLightbar.Focus();
        }

        /// <summary>
        /// Routes a click by what GetShellIndex finds. A right-click on a lens or hotspot opens the
        /// shell menu with the current colour and cable side checked; elsewhere DoHeadIndex opens
        /// the head menu. A left-click sets the cable side for 7 or 8, opens the length combo for
        /// 12, cycles a lens's colour, or hands head clicks to DoHeadIndex.
        /// </summary>
        private void PbLightbar_MouseClick(object sender, MouseEventArgs e)
        {
            displayMutex.WaitOne();
            cmbLength.Visible = false;
            bRepainting = false;

            currentShellIndex = GetShellIndex(e.Location);

            if (e.Button == MouseButtons.Right)
            {
                //right click gives a context menu

                if (currentShellIndex >= 0)
                {
                    #region Case shell colour
                    //first populate what we have selected
                    foreach (var item in cmsShellColours.Items)
                    {
                        if (!(item is ToolStripMenuItem menuItem))
                            continue;

                        if (menuItem.Equals(tsmiCableLeft) || menuItem.Equals(tsmiCableRight))
                        {
                            //Allow selection of cable direction
                            menuItem.Checked = menuItem.Equals(tsmiCableLeft)
                                ? currentS21.CableExitLeft
                                : !currentS21.CableExitLeft;
                        }
                        else
                        {
                            // Indices 7, 8 and 12 lie past the last lens, so the colour items are
                            // hidden and only the cable items remain.
                            if (currentShellIndex > currentS21.lensConfig.GetUpperBound(0))
                            {
                                // don't allow selection of shell colour outside lightbar
                                menuItem.Available = false;
                            }
                            else
                            {
                                // Items whose sbyte tag is not in shellColours are hidden; with
                                // setNewAuthLevel's list, that hides White.
                                menuItem.Checked = !string.IsNullOrEmpty(Convert.ToString(menuItem.Tag)) &&
                                                   Convert.ToSByte(menuItem.Tag) ==
                                                   (sbyte)currentS21.lensConfig[currentShellIndex].colour;
                                menuItem.Available =
                                    shellColours.Contains(
                                        (S21ShellColours)Convert.ToSByte(menuItem.Tag));
                            }
                        }
                    }
                    #endregion
                    cmsShellColours.Show(pbLightbar, e.Location);
                }
                else
                {
                    #region Case LED colour
                    DoHeadIndex(e.Location, true);
                    #endregion
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                // A locked design ignores left-clicks on shells and hotspots; head clicks are
                // refused later, in DoHeadIndex.
                if (currentS21.bLocked && currentShellIndex >= 0)
                {
                    displayMutex.ReleaseMutex();
                    return;
                }

                switch (currentShellIndex)
                {
                    case 7: // CableLeft
                        currentS21.CableExitLeft = true;
                        SetCaption();
                        break;
                    case 8: // CableRight
                        currentS21.CableExitLeft = false;
                        SetCaption();
                        break;
                    case 12: // LengthChange
                        cmbLength.Visible = true;
                        cmbLength.DroppedDown = true;
                        SimpleRepaintLightbar();
                        // bRepainting is set after this repaint so the open drop-down is not
                        // painted over. DropDownClosed or SelectionChangeCommitted clears it.
                        bRepainting = true;
                        displayMutex.ReleaseMutex();
                        return;
                    default:
                        if (currentShellIndex >= 0)
                        {
                            // Case a shell was clicked: cycle its colour
                            var idxOfNextMain =
                                (short)(shellColours.IndexOf(currentS21.lensConfig[currentShellIndex].colour) + 1);
                            if (idxOfNextMain > shellColours.Count - 1)
                                idxOfNextMain = 0;
                            currentS21.lensConfig[currentShellIndex].colour = shellColours[idxOfNextMain];
                        }
                        else
                        {
                            // Case a head was clicked on the lightbar
                            DoHeadIndex(e.Location, false);
                        }
                        SetCaption();
                        break;
                }

                    RefreshThumbnails(currentS21);
            }
            displayMutex.ReleaseMutex();
        }


        /// <summary>
        /// Cycles Off, Red, Amber and back to Off; other values are left unchanged.
        /// </summary>
        private void IncrementMatrixColour(ref Serialise.MatrixType MatrixColour)
        {
            switch (MatrixColour)
            {
                case Serialise.MatrixType.Off:
                    MatrixColour = Serialise.MatrixType.Red;
                    break;
                case Serialise.MatrixType.Red:
                    MatrixColour = Serialise.MatrixType.Amber;
                    break;
                case Serialise.MatrixType.Amber:
                    MatrixColour = Serialise.MatrixType.Off;
                    break;
            }
        }

        /// <summary>
        /// Checks only the children whose tag text equals TagToFind and unchecks the rest.
        /// </summary>
        private void CheckCorrectMatrixMenuItem(ref ToolStripMenuItem parentMenuItem, string TagToFind)
        {
            foreach (ToolStripMenuItem item in parentMenuItem.DropDownItems)
            {
                item.Checked = (Convert.ToString(item.Tag) == TagToFind);
            }
        }

        /// <summary>
        /// Tests in priority order: the length hotspot (12), then the cable areas (7 left, 8
        /// right), then each lens rectangle, returning -1 when nothing matches. The hotspot tests
        /// use the first lens and the scaled image width. The listed lengths have at most five
        /// lenses, so their lens indices stay below 7.
        /// </summary>
        private short GetShellIndex(Point mousePoint)
        {
            if (currentS21.lensConfig[0].withinLength(mousePoint, resizeRatio, (ushort)pbLightbar.Image.Width))
                return 12;

            var side = currentS21.lensConfig[0].withinCableLeft(mousePoint, resizeRatio, (ushort)pbLightbar.Image.Width, MiniLensCableAdjustment);
            if (side != null)
                return side == true ? (short)7 : (short)8;

            for (byte i = 0; i < currentS21.lensConfig.Length; i++)
            {
                if (currentS21.lensConfig[i].within(mousePoint, resizeRatio))
                    return i;
            }
            return -1;
        }

        // ReSharper disable once SuggestBaseTypeForParameter
        private void DoHeadIndex(Point mousePoint, bool bRightClick)
        {
            // Scans the lenses in order and acts on each one where withinHead reports a head index
            // of 0 or more; result[1] is the S21ClickArea code. A right-click sets up and shows
            // the head menu for the first hit, then returns. A left-click edits a pattern group
            // (3, 5, 6) or wire colour (4) and stops, or for 0 to 2 steps the head's colour and
            // goes on to later lenses.
            short[] result = null;
            for (short j = 0; j < currentS21.lensConfig.Length; j++)
            {
                result = currentS21.lensConfig[j].withinHead(mousePoint, resizeRatio);
                var ca = (S21ClickArea)result[1];

                /* Check if click was on an illuminated LED */
                var bClickOnLED = new[] {
                    S21ClickArea.LED,
                    S21ClickArea.PatternGroupNo,
                    S21ClickArea.ChannelLeft,
                    S21ClickArea.Channelright,
                    S21ClickArea.LEDLeft,
                    S21ClickArea.LEDRight
                }.Contains(ca);

                if (result[0] < 0) continue;

                var thisLED = currentS21.lensConfig[j].heads[result[0]];
                if (bRightClick)
                {
                    #region bRightClick_True
                    // Records {lens, head, click area} for HandleLEDRightClick to read after the
                    // menu closes.
                    cmsLEDConfig.Tag = new short[] { j, result[0], result[1] };
                    foreach (var item in cmsLEDConfig.Items.OfType<ToolStripMenuItem>())
                    {
                        item.Checked = false;

                        if (item.HasDropDownItems)
                        {
                            var thisType = (S21HeadConfig.S21LEDtypes)item.Tag;

                            // Diagonal heads offer only XTP3 and XTP4, alley heads only XTP6 and
                            // ALLEY, and other heads every type.
                            item.Available = !(thisLED.DiagonalPosition || thisLED.AlleyPosition)
                                || thisLED.DiagonalPosition && (
                                    thisType == S21HeadConfig.S21LEDtypes.XTP3 ||
                                    thisType == S21HeadConfig.S21LEDtypes.XTP4 )
                                || thisLED.AlleyPosition && (
                                    thisType == S21HeadConfig.S21LEDtypes.XTP6 ||
                                    thisType == S21HeadConfig.S21LEDtypes.ALLEY);
                            
                            // A type is checked only when the head uses it and is lit, and the
                            // child for the current colour is checked along with it.
                            item.Checked = thisLED.LEDtype == (S21HeadConfig.S21LEDtypes)item.Tag &&
                                           thisLED.colour != Utilities.LightbarColours.off;
                            foreach (ToolStripMenuItem subItem in item.DropDownItems.Cast<ToolStripMenuItem>().Where(i => i != null))
                                subItem.Checked = item.Checked && thisLED.colour == (Utilities.LightbarColours)subItem.Tag;
                        }

                        if (item.Equals(tsmiSetChannel))
                        {
                            // Enable this item only if clicking on a head-LED, rather than the PCB or the lights
                            item.Enabled = bClickOnLED && thisLED.colour != Utilities.LightbarColours.off;
                            continue;
                        }

                        #region LED Off
                        if (item.Equals(tsmiHeadNone))
                        {
                            item.Checked = thisLED.colour == Utilities.LightbarColours.off;
                            continue;
                        }
                        #endregion
                    }
                    cmsLEDConfig.Show(pbLightbar, mousePoint);
                    return;
                    #endregion
                }
                else
                {
                    #region bRightClick_False
                    if (currentS21.bLocked)
                        return;

                    // Non-Head Clicked
                    if (result[1] == 3 || result[1] == 6 || result[1] == 5)
                    {
                        // Editing the pattern of an unlit LED is refused.
                        if (bClickOnLED && thisLED.colour == Utilities.LightbarColours.off)
                            return;
                        thisLED.EditPatternNoGroup(pbLightbar, resizeRatio, (S21ClickArea)result[1]);
                        SetCaption();
                        break;
                    }
                    else if (result[1] == 4)
                    {
                        // Editing the wire colour of an unlit LED is refused.
                        if (bClickOnLED && thisLED.colour == Utilities.LightbarColours.off)
                            return;
                        thisLED.EditWireColour(pbLightbar, resizeRatio);
                        SetCaption();
                        break;
                    }
                    // Head Clicked
                    else if (result[1] == 0 || result[1] == 1 || result[1] == 2)
                    {
                        //If a different LED, reset channel position to 0s, 
                        //Otherwise, keep the position when the same head is clicked again
                        var bSameLED = thisLED.Equals(lastHeadClickLED);
                        // Moving to another head resets both remembered channels to 0; clicking
                        // the same head again keeps them.
                        if (!bSameLED)
                        {
                            last01_20channel = 0;
                            last21_26channel = 0;
                        }
                        lastHeadClickLED = thisLED;

                        // Left-click cycling follows the type's menu colour order: off goes to the
                        // first colour, and the last colour goes to off. For XTP3 that is off,
                        // amber, blue, red, white, green, off.
                        var ColoursList = Array.Find(LEDMenuOptions, option => option.LEDType == thisLED.LEDtype).LEDColours;
                        if (thisLED.colour == Utilities.LightbarColours.off)
                        {
                            thisLED.colour = ColoursList[0];
                        }
                        else
                        {
                            var nextIdx = (sbyte)(Array.IndexOf(ColoursList, thisLED.colour) + 1);
                            if (nextIdx > ColoursList.Length - 1)
                            {
                                thisLED.colour = Utilities.LightbarColours.off;
                            }
                            else
                            {
                                thisLED.colour = ColoursList[nextIdx];
                            }
                        }
                    }
                    // Green space clicked
                    else if(result[1] == -1)
                    { 
                        break; 
                    }
                    SetCaption();
                    thisLED.CalculatePoints();
                    #endregion
                }
            }
            // The final thumbnail refresh also repaints the design view.
            RefreshThumbnails(currentS21);
        }


        /// <summary>
        /// Leaves each lens with empty highlight, mask and phase lists, creating any that are null,
        /// and repaints if asked.
        /// </summary>
        private void ClearHighlightList(bool bRepaint)
        {
            for (short j = 0; j < currentS21.lensConfig.Length; j++)
            {
                if (currentS21.lensConfig[j].highlightList != null)
                {
                    currentS21.lensConfig[j].highlightList.Clear();
                }
                else
                {
                    currentS21.lensConfig[j].highlightList = new List<PhaseChannelData.HeadIntensity>();
                }

                if (currentS21.lensConfig[j].maskList != null)
                {
                    currentS21.lensConfig[j].maskList.Clear();
                }
                else
                {
                    currentS21.lensConfig[j].maskList = new List<PhaseChannelData.HeadIntensity>();
                }

                if (currentS21.lensConfig[j].phaseList != null)
                {
                    currentS21.lensConfig[j].phaseList.Clear();
                }
                else
                {
                    currentS21.lensConfig[j].phaseList = new List<short>();
                }

            }
            if (bRepaint)
            {
                SimpleRepaintLightbar();
            }
        }
        #endregion

        #region "Repainting routine"

        /// <summary>
        /// Repaints the design view and disposes the full-size bitmap, which only export callers
        /// need; a using block on a null result is allowed.
        /// </summary>
        private void SimpleRepaintLightbar()
        {
            using (repaintLightbar(false)) {};
        }

        /// <summary>
        /// Builds the full-size bar bitmap: cable packs, each lens's rear and top shells, the
        /// heads, and the length dimension when hovering or exporting. It then sizes pbLightbar to
        /// fit the design tab and updates resizeRatio. With bExport, the full bitmap is returned
        /// and the picture box image is left as it is. Otherwise a scaled copy replaces
        /// pbLightbar.Image, and the full bitmap is still returned for the caller to dispose.
        /// </summary>
        public Bitmap repaintLightbar(bool bExport, bool bDoingThumbnails = false)
        {
            //Needs to be this, so that it doesn't repaint a million times during loading!
            if (bRepainting || bLoading || currentS21 == null || parentForm?.WindowState == FormWindowState.Minimized || rpvpTabDesign.Width == 0)
                return null;

            if (cmbLength.SelectedItem == null || string.IsNullOrEmpty(cmbLength.SelectedItem.ToString()))
                return null;

            // Exports and locked designs render with bHover off.
            if (bExport || currentS21.bLocked)
                bHover = false;

            bRepainting = true;

            //measurements
            var padding = new Point(30, 0);

            var leftString = "";
            // leftString is the lens code after '-', such as ESE.
            if (cmbLength.SelectedItem.ToString().Contains("-"))
            {
                leftString = cmbLength.SelectedItem.ToString().Split('-')[1].Trim();
            }

            // For ESE, the width is two s21_rearE widths for the ends plus one s21_rearS; a
            // one-letter code uses the s21_rearEE width instead.
            var w = 0;
            var d = Properties.Resources.s21_rearE.Size;
            if (leftString.Length == 1)
            {
                w = Resources.s21_rearEE.Size.Width;
            }
            else
            {
                //  Case the string from the length available, like ESESE.
                for (var i = 0; i < leftString.Length; i++)
                {
                    if (i == 0 || i == leftString.Length - 1)
                    {
                        w += d.Width;
                    }
                    else
                    {
                        // Middle letters load s21_rear plus the letter straight from the
                        // resources.
                        var rContent = Resources.ResourceManager.GetObject($"s21_rear{leftString[i]}");
                        var bfd = (Bitmap)rContent;
                        w += bfd.Width;
                    }
                }
            }

            //gap width between shells, so the # fit on 'em
            var numbersWidth = w + iGap.X * (leftString.Length - 1);

            //Original lightbar image is larger than width, because start is padded 
            //by 2 * padding => plus 2 * end points
            w += iGap.Y + iGap.X * leftString.Length + padding.X * 2;
            //Height of image:

            if (currentS21.lensConfig == null || currentS21.lensConfig.Length < 1)
            {
                // set-up arbitrary lens config array
                currentS21.lensConfig = new S21LensConfig[1];
                // Builds lenses from the code when the design has none.
                currentS21.lensConfig = GetNewLensConfig(leftString);
            }

            //  Set the size of the numbers.
            var h = d.Height + Resources.s21_topE.Height + iGap.Y * 2 + padding.Y + 30;

            // The height is the rear height plus the top height, two vertical gaps, the padding
            // and a 30 px margin. The width is the shell sum plus 20, one gap per lens, and 30 px
            // padding on each side; for ESE that adds 20 + 12 + 60 = 92 to the shell widths.
            var lightbarImg = new Bitmap(w, h, Utilities.TargetBitappingFormat);
            // With one lens, the left pack's X becomes 30 - 200 = -170, and the right pack is
            // offset by the same amount, mirrored from the right edge.
            MiniLensCableAdjustment = (leftString.Length == 1) ? -200 : 0;
            var cablePack = new Point(padding.X + MiniLensCableAdjustment, padding.Y - 17);
            // The chosen exit side is drawn solid; the other side is drawn at 30% alpha, and only
            // while hovering.
            if (currentS21.CableExitLeft)
            {
                PaintBitmapToBitmap(ref lightbarImg, Resources.CableLeft, cablePack, false);
                if (bHover)
                {
                    PaintBitmapToBitmap(ref lightbarImg, Resources.CableRight,
                        new Point(lightbarImg.Width - Resources.CableRight.Width - cablePack.X, cablePack.Y), true);
                }
            }
            else
            {
                if (bHover)
                {
                    PaintBitmapToBitmap(ref lightbarImg, Resources.CableLeft, cablePack, true);
                }
                PaintBitmapToBitmap(ref lightbarImg, Resources.CableRight,
                    new Point(lightbarImg.Width - Resources.CableRight.Width - cablePack.X, cablePack.Y), false);
            }

            // Lens 0 is placed at fixed points, and each later lens is chained to the right of its
            // predecessor's rear and top rectangles, so lensPosition must be filled in order.
            for (short i = 0; i < currentS21.lensConfig.Length; i++)
            {
                if (i == 0)
                {
                    var lens = currentS21.lensConfig[i];
                    PaintFirstAspect(ref lens, lightbarImg,
                        new[]
                        {
                            padding,
                            new Point(w - d.Width, padding.Y),
                            new Point(padding.X, d.Height + iGap.Y + padding.Y)
                        }, isLoneLens: currentS21.lensConfig.Length == 1);
                    // Written back because PaintFirstAspect takes the lens by ref through a local.
                    currentS21.lensConfig[i] = lens;
                }
                else
                {
                    PaintAspect(ref currentS21.lensConfig[i], lightbarImg,
                        new[]
                        {
                            currentS21.lensConfig[i - 1].lensPosition[0],
                            currentS21.lensConfig[i - 1].lensPosition[1],
                            currentS21.lensConfig[i - 1].lensPosition[2],
                        });
                }
                currentS21.lensConfig[i].drawHeads(lightbarImg, false, bHover);

            }

            #region Left hover highlights
            var g = Graphics.FromImage(lightbarImg);

            //Quite an expensive operation, occurs on each frame, so don't do if doing a thumbnail
            if ((bHover || bExport) && bDoingThumbnails == false)
            {
                // Draws a dimension line across numbersWidth, with end ticks reaching 30 px in and
                // 10 px up. The combo's text is centred on the line over a grey box inflated by 16
                // by 6.
                var posn = new Point(padding.X, padding.Y + 20);

                g.DrawLine(hoverPen, posn.X, posn.Y, posn.X + numbersWidth, posn.Y);
                g.DrawLine(hoverPen, posn.X, posn.Y, posn.X + 30, posn.Y - 10);
                g.DrawLine(hoverPen, posn.X + 30, posn.Y - 10, posn.X + 30, posn.Y);
                g.DrawLine(hoverPen, posn.X + numbersWidth, posn.Y, posn.X + numbersWidth - 30, posn.Y - 10);
                g.DrawLine(hoverPen, posn.X + numbersWidth - 30, posn.Y - 10, posn.X + numbersWidth - 30, posn.Y);

                using (var gPath = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    gPath.AddString(
                        cmbLength.Text, hoverFont, 0, 26f,
                        new Point(Convert.ToInt32(posn.X + numbersWidth / 2d), posn.Y - 2),
                        hoverStringFormat);
                    var hRect = gPath.GetBounds();
                    hRect.Inflate(16, 6);

                    g.FillRectangle(Brushes.LightGray, hRect);
                    g.FillPath(Brushes.Black, gPath);
                }
            }
            #endregion

            // The height is the tab height minus 10, and the width follows the aspect ratio. If
            // that is too wide, the width is capped at the tab width minus 10 and the height
            // scaled. On a 690x587 tab, a 1400x400 render first gives 577 high and 2020 wide, then
            // 680 wide and 194 high.
            pbLightbar.Height = rpvpTabDesign.Height - 10;
            pbLightbar.Width = Convert.ToInt32(pbLightbar.Height / (double)lightbarImg.Height * lightbarImg.Width);
            if (pbLightbar.Width > rpvpTabDesign.Width - 10)
            {
                pbLightbar.Height =
                    Convert.ToInt32((rpvpTabDesign.Width - 10) / (double)pbLightbar.Width * pbLightbar.Height);
                pbLightbar.Width = rpvpTabDesign.Width - 10;
            }
            // In that example resizeRatio is 680 / 1400, about 0.486.
            resizeRatio = Convert.ToDecimal((double)pbLightbar.Width / lightbarImg.Width);

            g.Dispose();
            bRepainting = false;

            if (bExport)
            {
                //Export handles resizing:
                return lightbarImg;
            }

            var oldImage = pbLightbar.Image;
            pbLightbar.Image = Utilities.createNewThumbImage(lightbarImg, new Size(pbLightbar.Width, pbLightbar.Height));
            // The previous picture is disposed after being replaced.
            oldImage?.Dispose();
            pbLightbar.Left = Convert.ToInt32(Math.Max((rpvpTabDesign.Width - pbLightbar.Width) / 2d, 0));

            // Centres the length combo over the picture horizontally; its Y is scaled by
            // resizeRatio.
            cmbLength.Location = new Point(
                Convert.ToInt32(pbLightbar.Left + (pbLightbar.Width / 2d) - (cmbLength.Width / 2d) - 4),
                Convert.ToInt32((padding.Y + 21 - cmbLength.Height / 2d) * (double)resizeRatio));

            return lightbarImg;
        }

        /// <summary>
        /// True when any non-empty phase contains a HeadIntensity for channel c at 100, as judged
        /// by that type's equality. A null list gives false.
        /// </summary>
        private bool CheckChannel(int c, List<List<PhaseChannelData.HeadIntensity>> onList)
        {
            if (onList != null)
            {
                foreach (var phase in onList.Where(phase => phase.Count > 0))
                {
                    if (phase.Contains(new PhaseChannelData.HeadIntensity(c, 100, "")))
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Draws lens 0: the white (16) shell, then the lens's coloured shell over it at posns[0],
        /// and the top shell at posns[2]. It records those two origins for chaining. A lone lens
        /// adds E to the key, and each key must exist in S21ShellImages.
        /// </summary>
        private void PaintFirstAspect(ref S21LensConfig lens, Bitmap bTargetBitmap, Point[] posns, bool isLoneLens)
        {
            try
            {
                var bGraphics = Graphics.FromImage(bTargetBitmap);

                var bSingle = isLoneLens ? "E" : "";

                //Lens layout at end
                S21ShellImages.TryGetValue($"s21_rear{lens.sType}{bSingle}{16}", out Bitmap bmp);
                bGraphics.DrawImage(bmp, posns[0].X, posns[0].Y, bmp.Width, bmp.Height);

                //Lens colour at end
                S21ShellImages.TryGetValue($"s21_rear{lens.sType}{bSingle}{((sbyte)lens.colour)}", out bmp);
                bGraphics.DrawImage(bmp, posns[0].X, posns[0].Y, bmp.Width, bmp.Height);

                //top lens at end
                S21ShellImages.TryGetValue($"s21_top{lens.sType}{bSingle}", out bmp);
                bGraphics.DrawImage(bmp, posns[2].X, posns[2].Y, bmp.Width, bmp.Height);
                
                lens.lensPosition[0].Location = posns[0];
                lens.lensPosition[2].Location = posns[2];

                bGraphics.Dispose();
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Places a later lens iGap.X to the right of the previous rear and top rectangles, using
        /// F-suffixed keys for flipped lenses. It records the new rear and top origins for the next
        /// lens.
        /// </summary>
        private void PaintAspect(ref S21LensConfig lens, Bitmap bTargetBitmap, Rectangle[] posns)
        {
            var bGraphics = Graphics.FromImage(bTargetBitmap);

            string bFlipped = lens.bFlipped ? "F" : "";

            //Lens layout at end
            S21ShellImages.TryGetValue($"s21_rear{lens.sType}{bFlipped}{16}", out Bitmap bmp);
            var imgLoc = GetSize(bmp,
                        new Point(posns[0].Right, posns[0].Y), false);
            bGraphics.DrawImage(bmp, imgLoc);

            //Lens colour at end
            S21ShellImages.TryGetValue($"s21_rear{lens.sType}{bFlipped}{((sbyte)lens.colour)}", out bmp);
            imgLoc = GetSize(bmp,
                        new Point(posns[0].Right, posns[0].Y), false);
            lens.lensPosition[0].Location = new Point(imgLoc.X, imgLoc.Y);
            bGraphics.DrawImage(bmp, imgLoc);

            //top lens at end
            S21ShellImages.TryGetValue($"s21_top{lens.sType}{bFlipped}", out bmp);
            imgLoc = GetSize(bmp,
                        new Point(posns[2].Right, posns[2].Y), false);
            lens.lensPosition[2].Location = new Point(imgLoc.X, imgLoc.Y);
            bGraphics.DrawImage(bmp, imgLoc);

            bGraphics.Dispose();
        }

        /// <summary>
        /// Works out where to anchor the next lightbar, as they're slightly different widths.
        /// </summary>
        /// <param name="bitmap">The loaded lightbar shell.</param>
        /// <param name="startPoint">Origin (top left) of the already existing lightbar.</param>
        /// <param name="bReversed">Whether we're going in reverse-read order (e.g. ESE vs ESSE.</param>
        /// <returns>Where to position the origin of the lightbar shell
        /// Put at the end of the existing lightbar.</returns>
        private Rectangle GetSize(Bitmap bitmap, Point startPoint, bool bReversed)
        {
            //Adding
            if (bReversed == false)
            {
                // A previous shell ending at x 300 gives a new origin at 304.
                return new Rectangle(
                    startPoint.X + iGap.X,
                    startPoint.Y,
                    bitmap.Width,
                    bitmap.Height
                );
            }
            //Inserting
            return new Rectangle(
                    startPoint.X - iGap.X,
                    startPoint.Y,
                    bitmap.Width,
                    bitmap.Height
                );
        }

        private void PaintAlphaGraphic(ref Graphics g, Bitmap bmp, Point posn)
        {
            // The ColorMatrix starts as the identity, and Matrix33 at 0.3 scales alpha to 30%,
            // giving the faded look of the unused cable exit.
            var matrix = new System.Drawing.Imaging.ColorMatrix()
            {
                Matrix33 = 0.3f
            };

            using (var attributes = new System.Drawing.Imaging.ImageAttributes())
            {
                attributes.SetColorMatrix(matrix, System.Drawing.Imaging.ColorMatrixFlag.Default,
                    System.Drawing.Imaging.ColorAdjustType.Bitmap);
                g.DrawImage(bmp, new Rectangle(posn.X, posn.Y, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>
        /// Draws the bitmap at its native size, faded when alpha is set, and disposes the Graphics
        /// it opened.
        /// </summary>
        private void PaintBitmapToBitmap(ref Bitmap bTargetBitmap, Bitmap bBitmapToPaint, Point posn, bool alpha)
        {
            Graphics g = Graphics.FromImage(bTargetBitmap);
            if (alpha)
            {
                PaintAlphaGraphic(ref g, bBitmapToPaint, posn);
            }
            else
            {
                g.DrawImage(bBitmapToPaint, posn);
            }
            g.Dispose();
        }
        #endregion

        #endregion

    }

}
