/*
 * Turns a lightbar design into a bill of materials and a drawing sheet. RefreshPursuitBOM and
 * RefreshVantageBOM walk the host's lens array and tally panels, heads, wires, hardware and
 * packing. Every part goes through AddData, which merges quantities by part ID into the shared bom
 * list, and the user's adjustment lines are applied last. AddBOMFinishingTouches then sorts the
 * list, drops non-positive lines, numbers the rest, records harness parts and fills the grid,
 * after which InsertDataGridViewTotal puts a price row on top. WriteTabDelimitedFile exports the
 * same list, and GenerateExportBMP draws a title-block sheet that shows the harness values
 * captured by the last refresh.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenveLix
{
    /// <summary>
    /// Each instance is built around at most one host control. The refresh method that matches the
    /// constructor used is the only one that can run, because each refresh reads its own parent
    /// field and the other parent field stays null.
    /// </summary>
    public class BOMgenerator : IDisposable
    {
        /// <summary>
        /// Accumulated BOM lines, shared by both refresh methods, the file export and the grid
        /// fill. Entries are merged by part ID, so each ID should appear once. Dispose sets it to
        /// null, so any member that reads it afterwards throws.
        /// </summary>
        private List<BomEntry> bom = new List<BomEntry>();
        /// <summary>
        /// Set only by the ucPursuit constructor. RefreshPursuitBOM reads the adjustment text,
        /// mounting kit, lightbar length, matrix settings and labour controls from it.
        /// </summary>
        private readonly ucPursuit parentPursuitDesign;
        /// <summary>
        /// Set only by the ucVantage constructor. It is the Vantage counterpart of
        /// parentPursuitDesign and supplies the same kinds of inputs to RefreshVantageBOM.
        /// </summary>
        private readonly ucVantage parentVantageDesign;

        /// <summary>
        /// Holds "N/A" until AddBOMFinishingTouches finds a part ID starting with 690-0501-,
        /// 690-0502- or 690-0705-. It keeps its previous value when no part matches, and
        /// GenerateExportBMP prints it in the information column.
        /// </summary>
        private string dataHarness = "N/A";
        /// <summary>
        /// Set by AddBOMFinishingTouches from a part ID starting with 690-0414-. Only the Vantage
        /// branch of the drawing sheet prints it.
        /// </summary>
        private string ctrlHarness = "N/A";

        /// <summary>
        /// Drawing objects used by DrawText. GenerateExportBMP and DrawText replace them with new
        /// instances on every sheet, and Dispose releases whichever instances are current at that
        /// time.
        /// </summary>
        private Pen blackPen = new Pen(Brushes.Black, 2);
        private Font fntStyle = new Font("Arial", 16, FontStyle.Regular, GraphicsUnit.Pixel);
        private StringFormat stringFormat = new StringFormat();

        /// <summary>
        /// Used as the marker of the total row. The cell formatter looks for it in column 3, and
        /// IsSpecialEntry uses it to keep that row out of the export file.
        /// </summary>
        private const string TOTAL_DESCRIPTION = "Trade Price (AUD)";
        /// <summary>
        /// The cell formatter looks for this marker in column 2 to style a labour row, and
        /// IsSpecialEntry excludes it from the export file.
        /// </summary>
        private const string LABOUR_DESCRIPTION = "LABOUR";
        /// <summary>
        /// Its sign carries validity. InsertDataGridViewTotal stores a negative total when any line
        /// had no cost, and GetFormattedPrice then strikes the figure through.
        /// </summary>
        private decimal TotalPrice = default;
        /// <summary>
        /// Always forced to 0 by SetLabourQuantity.
        /// </summary>
        private decimal labourQty = 0;

        /// <summary>
        /// Starting left-side distances for Vantage wire lengths, in the same millimetre scale that
        /// GetWireID compares against. The choice depends on whether the controller lens is long or
        /// short and whether it is at the end of the bar.
        /// </summary>
        private const short END_LONG_EXIT_LEFT = 250;
        private const short END_SHORT_EXIT_LEFT = 200;
        /// <summary>
        /// For a long controller lens that is not at the end, wiring starts 250 to its left. Wiring
        /// to its right starts 150 (MID_LONG_EXIT_RIGHT).
        /// </summary>
        private const short MID_LONG_EXIT_LEFT = 250;
        private const short MID_LONG_EXIT_RIGHT = 150;
        /// <summary>
        /// The distance added after each non-controller Vantage lens is passed: 460 for type "L"
        /// and 150 for any other type.
        /// </summary>
        private const short MID_LONG_LENGTH = 460;
        private const short MID_SHORT_LENGTH = 150;
        /// <summary>
        /// Offset from a lens edge to its first head position. Both wire tallies add it, and
        /// AddVantageWire then adds HEAD_PITCH for each further index step.
        /// </summary>
        private const int EDGE_TO_INDEX1 = 150;
        private const int HEAD_PITCH = 100;
        /// <summary>
        /// AddVantageWire adds this to the distance of a head rotated to -90 degrees, shortening
        /// its wire by 100.
        /// </summary>
        private const int ALLEY_ADJUSTMENT = -100;

        /// <summary>
        /// Re-entry guard for both refresh methods. A call made while it is true returns at once
        /// without touching the BOM or the grid.
        /// </summary>
        internal bool RefreshingBOM = false;

        /// <summary>
        /// Leaves both parent fields null, so neither refresh method can be used on this instance.
        /// The export and drawing members do not read the parents.
        /// </summary>
        public BOMgenerator() {}
        /// <summary>
        /// Binds a ucPursuit host and leaves the Vantage parent null.
        /// </summary>
        public BOMgenerator(ucPursuit frm)
        {
            parentPursuitDesign = frm as ucPursuit;
            parentVantageDesign = null;
        }

        /// <summary>
        /// Binds a ucVantage host and leaves the Pursuit parent null.
        /// </summary>
        public BOMgenerator(ucVantage frm)
        {
            parentVantageDesign = frm as ucVantage;
            parentPursuitDesign = null;
        }

        /// <summary>
        /// Releases the pen, font and string format currently held in the fields. The bom list is
        /// dropped, so the instance cannot build or export a BOM afterwards.
        /// </summary>
        public void Dispose()
        {
            bom = null;
            blackPen.Dispose();
            fntStyle.Dispose();
            stringFormat.Dispose();
        }

        /// <summary>
        /// Merges one part into bomData. If an entry with the same part ID exists, qty is added to
        /// it, and qty may be negative when it comes from adjustment lines. Otherwise a new entry
        /// is appended with the description wrapped in double quotes. For example, the two AddData
        /// calls for 155-0419-00 made when a second controller is needed leave a single entry with
        /// qty 2.
        /// </summary>
        private void AddData(
            ref List<BomEntry> bomData,
            decimal qty,
            string sPartID,
            string sDescription,
            decimal numScrews = 0
        )
        {
            /* Affects:		bom
             * Modifies:	BOM data items added here
             */
            sDescription = '"' + sDescription + '"';

            // Update existing items and increment qty if found
            for (int i = 0; i < bomData.Count; i++)
            {
                // This is an exact, case-sensitive match on the part ID. The first hit ends the
                // search, and the description passed for an existing part is discarded.
                if (bomData[i].part == sPartID)
                {
                    bomData[i].qty += qty;

                    // Internal data has no description to update, so no need to replace it
                    return;
                }
            }

            // No existing item found, create new entry
            bomData.Add(new BomEntry(qty, sPartID, sDescription));
        }

        /// <summary>
        /// Overwrites fileName with a UTF-8 header row followed by one row per BOM entry. The
        /// assembly ID on every row is the file name without its extension, so saving as
        /// ABC-123.txt writes ABC-123 in the first column. The BILLS_TYPE and flag columns are
        /// fixed text. Entries whose description equals the labour or total marker are skipped. Any
        /// exception is shown in a message box and not rethrown, so the caller cannot tell that the
        /// write failed.
        /// </summary>
        internal void WriteTabDelimitedFile(string fileName)
        {
            try
            {
                using (var writer = new StreamWriter(fileName, false, Encoding.UTF8))
                {
                    string designName = Path.GetFileNameWithoutExtension(fileName);
                    writer.WriteLine("ASSEMBLY_ID\tCOMPONENT_ID\tREQUIRED_QTY\tKIT_STORES\tBILLS_TYPE\tProcessed Flag");

                    foreach (var item in bom)
                    {
                        if (!item.IsSpecialEntry())
                            writer.WriteLine(designName + '\t' + item.part + '\t' + item.qty.ToString() + '\t' +
                                             "WP" + '\t' + "EP" + '\t' + 'N'
                            );
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Saving Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Styles grid cells by row kind. The total row is found by its description in column 3:
        /// its first two cells are blanked, a non-positive price is shown as its absolute value in
        /// bold underline on pink, and a positive price gets a "$" prefix. A labour row is found by
        /// column 2: its line number is blanked and a non-positive price is blanked on pink. Every
        /// other row has its per-line cost in column 4 blanked. For example, a total of -15 is
        /// displayed as 15 on pink.
        /// </summary>
        private void DgvBOM_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView DG = sender as DataGridView;
            if (DG.Rows[e.RowIndex].Cells[3].Value == TOTAL_DESCRIPTION)
            {
                e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);
                if (e.ColumnIndex == 0 || e.ColumnIndex == 1)
                {
                    e.Value = "";
                }
                else if ((e.ColumnIndex == 4 || e.ColumnIndex == 5) && (decimal) e.Value <= 0)
                {
                    e.CellStyle.BackColor = Color.Pink;
                    e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold | FontStyle.Underline);
                    e.Value = (decimal) Math.Abs((decimal) e.Value);
                }
                else if ((e.ColumnIndex == 4 || e.ColumnIndex == 5) && (decimal) e.Value > 0)
                {
                    e.Value = string.Format("${0}", e.Value);
                }
            }
            else if (DG.Rows[e.RowIndex].Cells[2].Value == LABOUR_DESCRIPTION)
            {
                if (e.ColumnIndex == 0)
                {
                    e.Value = "";
                }
                else if ((e.ColumnIndex == 4 || e.ColumnIndex == 5) && (decimal) e.Value <= 0)
                {
                    e.CellStyle.BackColor = Color.Pink;
                    e.Value = "";
                }
            }
            else
            {
                if (e.ColumnIndex == 4)
                {
                    e.Value = "";
                }
            }
        }

        /// <summary>
        /// Returns the part ID and description of the first wire whose length is at least search.
        /// The table must stay in ascending length order for this first-fit rule to work. For
        /// example, 140 and 230 both give the 230 mm wire, 290 gives the 400 mm wire, and anything
        /// above 1500 falls back to the 1500 mm wire.
        /// </summary>
        private string[] GetWireID(short search)
        {
            List<WireStruct> haystack = new List<WireStruct>
            {
                new WireStruct(230, "670-0085-00", "ASSY,WIRE,INTERNAL,FIG8,230MM"),
                new WireStruct(400, "670-0076-00", "ASSY,WIRE,INTERNAL,FIG8,400MM"),
                new WireStruct(600, "670-0072-00", "ASSY,WIRE,INTERNAL,FIG8,600MM"),
                new WireStruct(900, "670-0073-00", "ASSY,WIRE,INTERNAL,FIG8,900MM"),
                new WireStruct(1000, "670-0120-00", "ASSY,WIRE,INTERNAL,FIG8,1000MM"),
                new WireStruct(1100, "670-0121-00", "ASSY,WIRE,INTERNAL,FIG8,1100MM"),
                new WireStruct(1200, "670-0164-00", "ASSY,WIRE,INTERNAL,FIG8,1200MM"),
                new WireStruct(1300, "670-0473-00", "ASSY,WIRE,INTERNAL,FIG8,1300MM"),
                new WireStruct(1500, "670-0558-00", "ASSY,WIRE,INTERNAL,FIG8,1500MM")
            };

            for (int i = 0; i < haystack.Count; i++)
                if (search <= haystack[i].length)
                    return haystack[i].WireArray();

            return haystack.Last().WireArray();
        }

        /// <summary>
        /// Turns the merged list into grid rows. The price column is shown only when the user flags
        /// include UA_TRP. The list is sorted by part ID, lines with a quantity of zero or less are
        /// removed, the remaining lines are numbered from 1, the harness fields are captured and
        /// each entry is added as a row. The grid must be filled before InsertDataGridViewTotal
        /// runs, because that method sums the grid rows.
        /// </summary>
        private void AddBOMFinishingTouches(ref List<BomEntry> bom, ref DataGridView dgvBOM)
        {
            // Application-level wrap-ups the Bill Of Material
            dgvBOM.Rows.Clear();

            // Only display prices if user authorised
            dgvBOM.Columns[4].Visible = (frmMain.UserAuth & frmMain.UA_TRP) != 0;

            // string.CompareTo is a culture-sensitive comparison. The harness capture below relies
            // on this sorted order, because when several parts match, the last one in sorted order
            // is the one kept.
            bom.Sort((p1, p2) => p1.part.CompareTo(p2.part)); // Sorts the PartID alphabetically

            // The walk goes from the end because RemoveAt shifts later items down. A forward loop
            // would skip the item that follows each removal. Adjustments can drive a quantity to 0
            // or below, for example "-2" against 2 screws, and a negative adjustment for an
            // unknown part leaves a negative line; both are removed here.
            for (int i = bom.Count-1; i >= 0; i--) // Prevent removing the wrong lines
                if (bom[i].qty <= 0) bom.RemoveAt(i);

            for (int i = 0; i < bom.Count; i++)
            {
                // Lines are numbered after removal, so the numbers run without gaps.
                bom[i].line = i + 1; // Make friendly index for a human
                // The two harness checks both write dataHarness. If both kinds of part are
                // present, the 690-0705- part wins because it sorts later.
                if(bom[i].part.StartsWith("690-0501-") || bom[i].part.StartsWith("690-0502-"))
                    dataHarness = bom[i].part;

                if(bom[i].part.StartsWith("690-0705-"))
                    dataHarness = bom[i].part;

                if (bom[i].part.StartsWith("690-0414-"))
                    ctrlHarness = bom[i].part;

                // ToArray supplies the line number, quantity, part ID, description and cost, in
                // that column order.
                dgvBOM.Rows.Add(bom[i].ToArray());
            }
        }

        /// <summary>
        /// Runs only when Utilities.costs reports valid; otherwise TotalPrice keeps its previous
        /// value and no total row is added. Positive column-4 costs are summed, and if any line is
        /// negative the whole sum is negated. For example, costs of 10, 5 and -1 (a part with no
        /// known price) give 15, which is stored as -15.
        /// </summary>
        private void InsertDataGridViewTotal(DataGridView dgvBOM)
        {
            /* Affects:	    TotalPrice, dgvBOM
             * Modifies:	<none>
             */
            if(Utilities.costs?.IsValid() ?? false)
            {
                bool isNegative = false;
                TotalPrice = default;
                foreach (DataGridViewRow row in dgvBOM.Rows)
                {
                    // The total row is inserted only after this loop, so it is never counted. A
                    // zero-cost line neither adds to the sum nor marks the total invalid.
                    decimal line = (decimal)row.Cells[4].Value;
                    if(!isNegative) isNegative = (line < 0);
                    TotalPrice += (line > 0) ? line : 0;
                }

                TotalPrice = isNegative ? -1 * TotalPrice : TotalPrice;
                dgvBOM.Rows.Insert(0, 0, 0M, "", TOTAL_DESCRIPTION, TotalPrice);
            }
        }

        /// <summary>
        /// Builds a small RTF string from the TotalPrice set by the last InsertDataGridViewTotal. A
        /// negative total is written as its absolute value in strikethrough followed by "** NOT
        /// VALID **", so -15 becomes "Trade Price: AUD $15.00" struck out. A zero or positive total
        /// is written plainly with two decimals.
        /// </summary>
        internal string GetFormattedPrice()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"{\rtf1\ansi\deff0");
            sb.Append(@"Trade Price: ");
            if(TotalPrice < 0)
            {
                sb.Append(@"\strike AUD $");
                sb.Append(Math.Abs(TotalPrice).ToString("F2"));
                sb.Append(@"\strike0");
                sb.Append(@"  ** NOT VALID **");
            }
            else
            {
                sb.Append(@"AUD $");
                sb.Append(TotalPrice.ToString("F2"));
            }
            sb.Append(@"}");
            return sb.ToString();
        }

        /// <summary>
        /// Labour is not derived from the design. The source label is set to "(ignored)", labourQty
        /// and the control are both set to 0 and the control is disabled.
        /// </summary>
        private void SetLabourQuantity(NumericUpDown nudLabourQtyControl, Label LabourSrc, int sectionCount)
        {
            LabourSrc.Text = "(ignored)";

            nudLabourQtyControl.Value = labourQty = 0;
            nudLabourQtyControl.Enabled = false;
        }

        /// <summary>
        /// Builds the Pursuit BOM in stages. It adds the mounting kit, controllers and packing;
        /// tallies lenses and heads into keyed lists; counts wires by walking outward from the
        /// middle lens; converts the tallies into parts along with screw totals; and applies the
        /// adjustment lines. It then fills and totals the grid. Parts are added to the shared bom
        /// field, and lb must contain at least one lens.
        /// </summary>
        internal void RefreshPursuitBOM(ref lensConfig[] lb, ref DataGridView dgvBOM)
        {
            if (RefreshingBOM)
                return;
            RefreshingBOM = true;

            // The adjustment text is read now but applied only after all generated parts, so that
            // its negative quantities can cancel generated lines.
            string MiscBOM = parentPursuitDesign.tbBOMadjust.Text;

            // The grid's Tag marks that the formatting handler is attached. Any non-null Tag skips
            // the subscription, so the handler is added once per grid rather than once per
            // refresh.
            if (dgvBOM.Tag == null)
            {
                dgvBOM.CellFormatting += new DataGridViewCellFormattingEventHandler(DgvBOM_CellFormatting);
                dgvBOM.Tag = "";
            }
            // This SuspendLayout is paired with the ResumeLayout at the end of the method.
            dgvBOM.SuspendLayout();

            // Tally lists keyed by text rather than part ID. upperPanelList holds the lens type
            // and the type plus colour, upperHeadList holds the colour number plus S or R, and
            // lowerHeadList holds the lower colour number. They are converted to real parts
            // further down.
            List<BomEntry> upperPanelList = new List<BomEntry>();
            List<BomEntry> upperHeadList = new List<BomEntry>();
            List<BomEntry> lowerHeadList = new List<BomEntry>();

            // NEW CALCULATIONS

            short iSignCount = 0;
            ushort iSolarCount = parentPursuitDesign.currentPursuit.GetSolarCount();
            // Counts the M5x30 screws for panels. iScrewCount, which starts at 2 for the lids,
            // counts the K50x10 screws.
            short iScrews = 0;

            // Tally up panels and heads
            short iScrewCount = 2; // 2 Lids

            if (parentPursuitDesign.tbMountingKit.Text != "")
            {
                // The first space-separated token is used as the part ID and the rest as the
                // description. For example, "MK-1 Bracket set" gives part MK-1 with the
                // description "Bracket set".
                string[] mountingKit = parentPursuitDesign.tbMountingKit.Text.Split(new char[] { ' ' }, 2);
                AddData(ref bom, 1, mountingKit[0].Trim(), (mountingKit.Length > 1) ? mountingKit[1].Trim() : "", 0);
            }

            AddData(ref bom, 1, "155-0419-00", "ASSY,SUB,ECU,M5-LED32", 2);
            // AddData merges by part ID, so this second call raises the controller line to qty 2
            // rather than adding a new line.
            if (parentPursuitDesign.NeedsSecondController)
            {
                AddData(ref bom, 1, "155-0419-00", "ASSY,SUB,ECU,M5-LED32", 2);
                AddData(ref bom, 0.5M, "680-0018-04", "WIRE,TWA,4.5MM,RED");
                AddData(ref bom, 2, "360-0011-00", "CON,CR,5MM RING,2.6-6.6MM,YELLOW");
                AddData(ref bom, 1, "670-0076-00", "ASSY,WIRE,INTERNAL,FIG8,400MM");
            }

            string strAssy = "";
            int nLightbar = (int)NumericHelper.Val(parentPursuitDesign.cmbLightbars.Text);
            // Maps the bar length to the two-digit suffix of the extrusion part ID in steps of
            // 150: 600 gives "01" and 1200 gives "05". Any other length leaves the suffix empty,
            // so the extrusion ID ends in "220-0591-".
            switch (nLightbar)
            {
                case 600: strAssy = "01"; break;
                case 750: strAssy = "02"; break;
                case 900: strAssy = "03"; break;
                case 1050: strAssy = "04"; break;
                case 1200: strAssy = "05"; break;
                case 1350: strAssy = "06"; break;
                case 1500: strAssy = "07"; break;
                case 1650: strAssy = "08"; break;
                case 1800: strAssy = "09"; break;
                case 1950: strAssy = "10"; break;
                case 2100: strAssy = "11"; break;
            }

            AddData(ref bom, 2, "970-0095-00", "PACKING,CARDBOARD,END CAP,25/90");
            AddData(ref bom, 2, "970-0090-00", "PACKING,CARDBOARD,PAD,21/27/DF/EX");

            // Packing depends on displays. Without matrix displays the bar uses a box sized by
            // length (600, up to 1200, or longer) and 2 corner pads, or 4 pads at 1500 and above.
            // With a display it always uses the 480-wide box, and 2 pads are added only at 1500
            // and above.
            if(parentPursuitDesign.currentPursuit.MatrixRearType == Serialise.MatrixType.Off
               && parentPursuitDesign.currentPursuit.MatrixFrontType == Serialise.MatrixType.Off)
            {
                AddData(ref bom, (nLightbar >= 1500) ? 4 : 2, "970-0098-00", "PACKING,CARDBOARD,PAD,270x270x35");
                if (nLightbar == 600)
                    AddData(ref bom, 1, "965-0111-00", "BOX,PACKING,LIGHTBAR,410x265x559");
                else if (nLightbar <= 1200)
                    AddData(ref bom, 1, "965-0102-00", "BOX,PACKING,LIGHTBAR,410x265x1194");
                else
                    AddData(ref bom, 1, "965-0103-00", "BOX,PACKING,LIGHTBAR,410x265x1778");
            }
            else
            {
                if(nLightbar >= 1500)
                    AddData(ref bom, 2, "970-0098-00", "PACKING,CARDBOARD,PAD,270x270x35");

                AddData(ref bom, 1, "965-0115-00", "BOX,PACKING,LIGHTBAR,480x268x1778");
            }

            // Lower heads built into the two end assemblies: row 0 is the unflipped end and row 1
            // the flipped end, with three positions each. A "-" means no built-in head at that
            // position, and the rows are later joined as, for example, "W,-,A" to choose the end
            // part.
            string[][] lowerPanelEndColour = new string[2][]
            {
                new string[3] { "-", "-", "-" },
                new string[3] { "-", "-", "-" }
            };

            foreach (lensConfig lens in lb)
            {
                // Each lens is counted twice, by type alone (for panels and lower lenses) and by
                // type plus colour name (for the upper lens). The colour name must match a switch
                // key further down, such as "Endamber"; an unmatched key adds no lens part.
                AddUnique(ref upperPanelList, lens.sType + lens.colour.ToString());
                AddUnique(ref upperPanelList, lens.sType);

                foreach (headConfig head in lens.heads)
                {
                    // Sign heads are only counted here. They get sign boards later instead of an
                    // upper LED assembly.
                    if (head.bSignOn)
                    {
                        iSignCount++;
                    }
                    else
                    {
                        // The key is the numeric colour value plus S for SAE or R otherwise. For
                        // example, a value of 3 with SAE gives "3S", which is parsed back into the
                        // enum further down.
                        string strLED = ((int)head.colour).ToString() +
                                        (head.bSAE ? "S" : "R");
                        AddUnique(ref upperHeadList, strLED);
                    }

                    // Lower colours of heads on non-End lenses, and of End-lens heads at rotation
                    // 0 or π (compared to three decimals), are counted as separate lower-head
                    // assemblies. Any other End-lens head is angled, and its lower colour goes
                    // into a slot of the end assembly instead.
                    if (lens.sType != "End" || (lens.sType == "End" &&
                        (Math.Round((double)head.rotation, 3) == Math.Round(Math.PI, 3) || head.rotation == 0)))
                    {
                        if (head.LowerColour != 0)
                        {
                            AddUnique(ref lowerHeadList, head.LowerColour.ToString() + "");
                        }
                    }
                    else
                    {
                        // Converts radians to whole degrees: -π/2 gives -90, -π/4 gives -45 and
                        // 5π/4 gives 225. Any other angle matches no case and records nothing.
                        int rot = (int)Math.Round((double)head.rotation * 180 / Math.PI, 0);
                        switch (rot)
                        {
                            case -90: // Horizontal
                                // The horizontal head fills the middle slot. GetPursuitEndText
                                // yields "-" for any colour other than white or amber, and such a
                                // colour, when set, cannot be built into the end, so it is counted
                                // as a separate lower head.
                                lowerPanelEndColour[lens.bFlipped ? 1 : 0][1] =
                                    GetPursuitEndText(head.LowerColour);

                                if (lowerPanelEndColour[lens.bFlipped ? 1 : 0][1] == "-" && head.LowerColour != 0)
                                {
                                    AddUnique(ref lowerHeadList, head.LowerColour.ToString() + "");
                                }
                                break;
                            case -45: // LHS angled upwards
                                // A flipped End lens is mirrored, so the same angle fills the
                                // opposite outer slot: slot 0 on the flipped end and slot 2 on the
                                // unflipped end.
                                if (lens.bFlipped)
                                {
                                    lowerPanelEndColour[1][0] = GetPursuitEndText(head.LowerColour);
                                    if (lowerPanelEndColour[1][0] == "-" && head.LowerColour != 0)
                                    {
                                        AddUnique(ref lowerHeadList, head.LowerColour.ToString() + "");
                                    }
                                }
                                else
                                {
                                    lowerPanelEndColour[0][2] = GetPursuitEndText(head.LowerColour);
                                    if (lowerPanelEndColour[0][2] == "-" && head.LowerColour != 0)
                                    {
                                        AddUnique(ref lowerHeadList, head.LowerColour.ToString() + "");
                                    }
                                }
                                break;
                            case 225: // RHS angled upwards
                                // This is the mirror image of the -45 case: slot 2 on the flipped
                                // end and slot 0 on the unflipped end.
                                if (lens.bFlipped)
                                {
                                    lowerPanelEndColour[1][2] = GetPursuitEndText(head.LowerColour);
                                    if (lowerPanelEndColour[1][2] == "-" && head.LowerColour != 0)
                                    {
                                        AddUnique(ref lowerHeadList, head.LowerColour.ToString() + "");
                                    }
                                }
                                else
                                {
                                    lowerPanelEndColour[0][0] =
                                        GetPursuitEndText(head.LowerColour);
                                    if (lowerPanelEndColour[0][0] == "-" && head.LowerColour != 0)
                                    {
                                        AddUnique(ref lowerHeadList, head.LowerColour.ToString() + "");
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            // Wire count
            List<BomEntry> FoundWires = new List<BomEntry>();
            short leftDistance = 0;
            short rightDistance = 0;
            // The middle lens, floor(n/2): for example 2 for both 4 and 5 lenses. The walk below
            // treats lenses at a higher index as the right side and those at a lower index as the
            // left side.
            short pivot = Convert.ToInt16(Math.Floor(lb.Length / 2.0)); // for single mid sections (odd number of lightbars)
            short i = 0;
            short k = 0;
            byte bHiPowerCount = 0;
            byte bLoPowerCount = 0;

            // leftDistance and rightDistance are running distances, in the millimetre scale that
            // GetWireID compares against. The left side uses leftDistance and the right side uses
            // rightDistance. They start from the pivot lens type; for any other type only
            // leftDistance is seeded, with EDGE_TO_INDEX1, and rightDistance stays 0.
            if (lb[pivot].sType == "L")
            {
                // Trace for an "L" middle lens: after its own heads, a right-side "S" lens is
                // measured from 280 and advances the distance to 440.
                leftDistance = 280;
                rightDistance = 280;
            }
            else if (lb[pivot].sType == "S")
            {
                leftDistance = 140;
                rightDistance = 140;
            }
            else
            {
                leftDistance = EDGE_TO_INDEX1;
            }

            // k walks left from the pivot and i = 2·pivot − k mirrors it to the right. For 5
            // lenses: (k 2, i 2), (1, 3), (0, 4). For 4 lenses the last pair is (0, 4), and i is
            // then out of range, so only the left lens is handled.
            for (k = pivot; k >= 0; k--)
            {
                i = (short)(pivot - (k - pivot));
                if (i < lb.Length)
                {
                    // Count lower head wires (single wire per 2.0W LED)
                    foreach (headConfig head in lb[i].heads)
                    {
                        // Two-colour heads need two wires and an off head needs none. Every other
                        // colour needs one. The lower LED adds one more wire below.
                        switch (head.colour)
                        {
                            case ucPursuit.pursuitUpperHeadColours.redblue:
                            case ucPursuit.pursuitUpperHeadColours.amberblue:
                            case ucPursuit.pursuitUpperHeadColours.amberred:
                            case ucPursuit.pursuitUpperHeadColours.amberwhite:
                                bHiPowerCount = 2;
                                break;
                            case ucPursuit.pursuitUpperHeadColours.off:
                                bHiPowerCount = 0;
                                break;
                            default:
                                bHiPowerCount = 1;
                                break;
                        }

                        bLoPowerCount = 0;
                        if (head.LowerColour != 0) bLoPowerCount = 1;

                        if (bHiPowerCount + bLoPowerCount > 0)
                        {
                            // The middle lens uses fixed short wires. Both GetWireID(140) and
                            // GetWireID(230) return the 230 mm wire. On an "L" middle lens, sign
                            // heads at index ±1 get all their wires, while other sign heads get
                            // only their lower-LED wire.
                            if (i == pivot)
                            {
                                if (lb[i].sType == "L")
                                {
                                    if (head.bSignOn)
                                    {
                                        if (Math.Abs(head.index) == 1)
                                            AddUnique(ref FoundWires, GetWireID(140),
                                                unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                        else if (bLoPowerCount >= 1)
                                            AddUnique(ref FoundWires, GetWireID(140), bLoPowerCount);
                                    }
                                    else
                                        AddUnique(ref FoundWires, GetWireID(230),
                                            unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                }
                                else if (lb[i].sType == "S")
                                {
                                    AddUnique(ref FoundWires, GetWireID(140),
                                        unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                }
                                else
                                {
                                    AddUnique(ref FoundWires, GetWireID(230),
                                        unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                }
                            }
                            else
                            {
                                // Right-side lens wires are measured from rightDistance plus a
                                // per-position offset. For example, with rightDistance 280, an
                                // End-type head at index 3 gives 280 + 180 = 460, which selects
                                // the 600 mm wire. AddUnique adds an entry even when the wire
                                // count is 0 (a sign head without a lower LED); such entries are
                                // dropped later by AddBOMFinishingTouches.
                                if (lb[i].sType == "L")
                                {
                                    if (Math.Abs(head.index) == 2)
                                        AddUnique(ref FoundWires, GetWireID((short)(rightDistance + EDGE_TO_INDEX1)),
                                            unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                    else
                                    {
                                        if (head.bSignOn)
                                            AddUnique(ref FoundWires, GetWireID((short)(rightDistance + 290)), bLoPowerCount);
                                        else
                                            AddUnique(ref FoundWires, GetWireID((short)(rightDistance + 290)),
                                                unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                    }
                                }
                                else if (lb[i].sType == "S")
                                {
                                    AddUnique(ref FoundWires, GetWireID((short)(rightDistance + EDGE_TO_INDEX1)),
                                        unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                }
                                else
                                {
                                    if (Math.Abs(head.index) == 1)
                                        AddUnique(ref FoundWires, GetWireID((short)(rightDistance + 160)),
                                            unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                    else
                                        AddUnique(ref FoundWires, GetWireID((short)(rightDistance + 180)),
                                            unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                }
                            }
                        }
                    }

                    if (i != pivot)
                    {
                        // For mid sections: The higher width of the two lines is the important one because that's the
                        // one with the large gap (due to all LEDs starting at zero). The later offset lines will always
                        // be shorter. E.g.: A dual lightbar with a 1200 mid body will have a 180mm, 160mm, 290mm set
                        // because they are offsets of +150, +170 and +320 respectively (since they start at 30, 10, 170)
                        if (lb[i].sType == "S")
                        {
                            rightDistance += 160;
                        }
                        else if (lb[i].sType == "L")
                        {
                            rightDistance += 320;
                        }
                    }
                }

                // The pivot lens was already counted in the right-side block, so the left-side
                // block runs only for the other iterations, using lb[k] and leftDistance with the
                // same offsets.
                if (i != pivot)
                {
                    // Count upper head wires
                    foreach (headConfig head in lb[k].heads)
                    {
                        switch (head.colour)
                        {
                            case ucPursuit.pursuitUpperHeadColours.redblue:
                            case ucPursuit.pursuitUpperHeadColours.amberblue:
                            case ucPursuit.pursuitUpperHeadColours.amberred:
                            case ucPursuit.pursuitUpperHeadColours.amberwhite:
                                bHiPowerCount = 2;
                                break;
                            case ucPursuit.pursuitUpperHeadColours.off:
                                bHiPowerCount = 0;
                                break;
                            default:
                                bHiPowerCount = 1;
                                break;
                        }

                        bLoPowerCount = 0;
                        if (head.LowerColour != 0) bLoPowerCount = 1;

                        if (bHiPowerCount + bLoPowerCount > 0)
                        {
                            if (lb[k].sType == "L")
                            {
                                if (Math.Abs(head.index) == 1)
                                    AddUnique(ref FoundWires, GetWireID((short)(leftDistance + EDGE_TO_INDEX1)),
                                        unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                else
                                {
                                    if (head.bSignOn)
                                        AddUnique(ref FoundWires, GetWireID((short)(leftDistance + 290)), bLoPowerCount);
                                    else
                                        AddUnique(ref FoundWires, GetWireID((short)(leftDistance + 290)),
                                            unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                }
                            }
                            else if (lb[k].sType == "S")
                                AddUnique(ref FoundWires, GetWireID((short)(leftDistance + EDGE_TO_INDEX1)),
                                    unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                            else
                            {
                                if (Math.Abs(head.index) == 1)
                                    AddUnique(ref FoundWires, GetWireID((short)(leftDistance + 160)),
                                        unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                                else
                                    AddUnique(ref FoundWires, GetWireID((short)(leftDistance + 180)),
                                        unchecked((byte)(bHiPowerCount + bLoPowerCount)));
                            }
                        }
                    }

                    // Adds one MiniFit wire for the leftmost lens, and another when the mirror
                    // index reaches the last lens or the bar has exactly two lenses. A bar of 2,
                    // 3, 4 or 5 lenses therefore gets two of these wires, and a single-lens bar
                    // gets none. Each length is leftDistance + 210 at that step.
                    if (k == 0)
                        AddUnique(ref FoundWires, GetPursuitMiniFit4S((short)(leftDistance + 210)), 1);

                    if (i == lb.Length - 1 || lb.Length == 2)
                        AddUnique(ref FoundWires, GetPursuitMiniFit4S((short)(leftDistance + 210)), 1);

                    // Left distances advance by the same spans as the right side (S 160, L 320);
                    // End lenses add nothing.
                    if (i != pivot)
                    {
                        if (lb[k].sType == "S")
                        {
                            leftDistance += 160;
                        }
                        else if (lb[k].sType == "L")
                        {
                            leftDistance += 320;
                        }
                    }
                }
            }

            // The wire tallies are copied into bom through AddData, which quotes their
            // descriptions and merges with any wire lines already present, such as the 400 mm wire
            // added for a second controller.
            foreach (var item in FoundWires)
                AddData(ref bom, item.qty, item.part, item.desc);

            // alt counts M5x10 screws: 5 per end assembly plus one per built-in lower head.
            // Splitting "-,W,-" on '-' gives three parts, upper bound 2, so 3 − 2 = 1 extra.
            // "W,W,W" gives 3 extra and "-,-,-" gives 0.
            int alt = 0;
            // Ends
            string upperEnds =
                string.Join(",",
                    lowerPanelEndColour[0]);
            // GetPursuitEndID finds the end assembly whose description contains the joined slot
            // text.
            AddData(ref bom, 1, GetPursuitEndID(upperEnds), "ASSY,SUB,25 SER,LED,END," + upperEnds,
                6); // Fasteners included
            alt += 5;
            alt += 3 - upperEnds.Split(new char[] { '-' }).GetUpperBound(0);
            iScrewCount++;

            upperEnds =
                string.Join(",",
                    lowerPanelEndColour[1]);
            AddData(ref bom, 1, GetPursuitEndID(upperEnds), "ASSY,SUB,25 SER,LED,END," + upperEnds,
                6); // Fasteners included
            alt += 5;
            alt += 3 - upperEnds.Split(new char[] { '-' }).GetUpperBound(0);
            iScrewCount++;

            AddData(ref bom, alt, "323-0051-00", "SCREW,M5X10,M/T,PAN,PH,SS");

            // Converts the lens tallies. Type keys add the inner panel and lower lens, with End
            // also adding a label. They add M5x30 and K50 screws per lens: End 6 and 4, S 4 and 4,
            // L 6 and 6. Type-plus-colour keys add the matching upper lens.
            foreach (var item in upperPanelList)
            {
                switch (item.part)
                {
                    case "End":
                        AddData(ref bom, item.qty, "220-0602-01", "PANEL,25 SERIES,INNER,UPPER,END,WHITE");

                        iScrews += (short)(item.qty * 6);
                        iScrewCount += (short)(item.qty * 4);
                        AddData(ref bom, item.qty, "250-0343-03", "LENS,25 SER,END,LOWER,CLEAR", item.qty * 4);
                        AddData(ref bom, item.qty, "905-2117-00", "LABEL,PRODUCT,PURSUIT");
                        break;
                    case "S":
                        AddData(ref bom, item.qty, "220-0604-01", "PANEL,25 SERIES,INNER,UPPER,SHORT,WHITE");

                        iScrews += (short)(item.qty * 4);
                        iScrewCount += (short)(item.qty * 4);
                        AddData(ref bom, item.qty, "250-0344-03", "LENS,25 SER,MID,LOWER,SHORT,CLEAR", item.qty * 4);
                        break;
                    case "L":
                        AddData(ref bom, item.qty, "220-0603-01", "PANEL,25 SERIES,INNER,UPPER,LONG,WHITE");

                        iScrews += (short)(item.qty * 6);
                        iScrewCount += (short)(item.qty * 6);
                        AddData(ref bom, item.qty, "250-0345-03", "LENS,25 SER,MID,LOWER,LONG,CLEAR", item.qty * 6);
                        break;
                    case "Endamber":
                        AddData(ref bom, item.qty, "250-0340-02", "LENS,25 SER,END,UPPER,AMBER");
                        break;
                    case "Endclear":
                        AddData(ref bom, item.qty, "250-0589-03", "LENS,25 SER,END,UPPER,CLEAR");
                        break;
                    case "Endred":
                        AddData(ref bom, item.qty, "250-0589-04", "LENS,25 SER,END,UPPER,RED");
                        break;
                    case "Endblue":
                        AddData(ref bom, item.qty, "250-0589-23", "LENS,25 SER,END,UPPER,SIG BLUE");
                        break;
                    case "Enddarkblue":
                        AddData(ref bom, item.qty, "250-0340-22", "LENS,25 SER,END,UPPER,BLUE");
                        break;
                    case "Endsmoke":
                        AddData(ref bom, item.qty, "250-0589-31", "LENS,25 SER,END,UPPER,LTGREY");
                        break;
                    case "Samber":
                        AddData(ref bom, item.qty, "250-0341-02", "LENS,25 SER,MID,UPPER,SHORT,AMBER");
                        break;
                    case "Sclear":
                        AddData(ref bom, item.qty, "250-0590-03", "LENS,25 SER,MID,UPPER,SHORT,CLEAR");
                        break;
                    case "Sred":
                        AddData(ref bom, item.qty, "250-0590-04", "LENS,25 SER,MID,UPPER,SHORT,RED");
                        break;
                    case "Sblue":
                        AddData(ref bom, item.qty, "250-0590-23", "LENS,25 SER,MID,UPPER,SHORT,SIG BLUE");
                        break;
                    case "Sdarkblue":
                        AddData(ref bom, item.qty, "250-0341-22", "LENS,25 SER,MID,UPPER,SHORT,BLUE");
                        break;
                    case "Ssmoke":
                        AddData(ref bom, item.qty, "250-0590-31", "LENS,25 SER,MID,UPPER,SHORT,LTGREY");
                        break;
                    case "Lamber":
                        AddData(ref bom, item.qty, "250-0342-02", "LENS,25 SER,MID,UPPER,LONG,AMBER");
                        break;
                    case "Lclear":
                        AddData(ref bom, item.qty, "250-0591-03", "LENS,25 SER,MID,UPPER,LONG,CLEAR");
                        break;
                    case "Lred":
                        AddData(ref bom, item.qty, "250-0591-04", "LENS,25 SER,MID,UPPER,LONG,RED");
                        break;
                    case "Lblue":
                        AddData(ref bom, item.qty, "250-0591-23", "LENS,25 SER,MID,UPPER,LONG,SIG BLUE");
                        break;
                    case "Ldarkblue":
                        AddData(ref bom, item.qty, "250-0342-22", "LENS,25 SER,MID,UPPER,LONG,BLUE");
                        break;
                    case "Lsmoke":
                        AddData(ref bom, item.qty, "250-0591-31", "LENS,25 SER,MID,UPPER,LONG,LTGREY");
                        break;
                }
            }

            foreach (var item in upperHeadList)
            {
                // One K50 screw is added per upper head; the default cases below take it back for
                // colours that have no assembly.
                iScrewCount += (short)item.qty;
                // "3S".TrimEnd('S') gives "3", and Enum.Parse accepts the numeric text. TrimEnd
                // removes every trailing copy of the last character, which here is only the
                // suffix.
                var itemConverted =
                    (ucPursuit.pursuitUpperHeadColours)Enum.Parse(typeof(ucPursuit.pursuitUpperHeadColours),
                        item.part.TrimEnd(item.part[item.part.Length - 1]));
                // The S/R suffix is read at index 1, which assumes a one-digit colour value ahead
                // of it.
                if (item.part[1] == 'S')
                {
                    switch (itemConverted)
                    {
                        case ucPursuit.pursuitUpperHeadColours.amber:
                            AddData(ref bom, item.qty, "155-0420-00", "ASSY,SUB,25 SER,LED,UPPER,SAE,AMBER", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.blue:
                            AddData(ref bom, item.qty, "155-0420-22", "ASSY,SUB,25 SER,LED,UPPER,SAE,BLUE-C", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.white:
                            AddData(ref bom, item.qty, "155-0420-02", "ASSY,SUB,25 SER,LED,UPPER,SAE,WHITE", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.red:
                            AddData(ref bom, item.qty, "155-0420-04", "ASSY,SUB,25 SER,LED,UPPER,SAE,RED-A", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.green:
                            AddData(ref bom, item.qty, "155-0420-05", "ASSY,SUB,25 SER,LED,UPPER,SAE,GREEN", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.redblue:
                            AddData(ref bom, item.qty, "155-0565-30", "ASSY,SUB,25 SER,LED,UPPER,SAE,RED-BLUE", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.amberblue:
                            AddData(ref bom, item.qty, "155-0565-34", "ASSY,SUB,25 SER,LED,UPPER,2CH,SAE,B-A", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.amberred:
                            AddData(ref bom, item.qty, "155-0565-31", "ASSY,SUB,25 SER,LED,UPPER,2CH,SAE,R-A", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.amberwhite:
                            AddData(ref bom, item.qty, "155-0565-37", "ASSY,SUB,25 SER,LED,UPPER,2CH,SAE,A-W", item.qty);
                            break;
                        default:
                            iScrewCount -= (short)item.qty;
                            break;
                    }
                }
                else
                {
                    switch (itemConverted)
                    {
                        case ucPursuit.pursuitUpperHeadColours.amber:
                            AddData(ref bom, item.qty, "155-0440-00", "ASSY,SUB,25 SER,LED,UPPER,R65,AMBER", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.blue:
                            AddData(ref bom, item.qty, "155-0440-01", "ASSY,SUB,25 SER,LED,UPPER,R65,BLUE", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.white:
                            AddData(ref bom, item.qty, "155-0440-02", "ASSY,SUB,25 SER,LED,UPPER,R65,WHITE", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.red:
                            AddData(ref bom, item.qty, "155-0440-04", "ASSY,SUB,25 SER,LED,UPPER,R65,RED-A", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.green:
                            AddData(ref bom, item.qty, "155-0440-05", "ASSY,SUB,25 SER,LED,UPPER,R65,GREEN", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.redblue:
                            AddData(ref bom, item.qty, "155-0441-00", "ASSY,SUB,25 SER,LED,UPPER,R65,RED-BLUE", item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.amberblue:
                            AddData(ref bom, item.qty, "155-0441-01", "ASSY,SUB,25 SER,LED,UPPER,R65,BLUE-AMBER",
                                item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.amberred:
                            AddData(ref bom, item.qty, "155-0441-02", "ASSY,SUB,25 SER,LED,UPPER,R65,RED-AMBER",
                                item.qty);
                            break;
                        case ucPursuit.pursuitUpperHeadColours.amberwhite:
                            AddData(ref bom, item.qty, "155-0441-XX", "ASSY,SUB,25 SER,LED,UPPER,R65,AMBER-WHITE",
                                item.qty); // Special order-only item
                            break;
                        default:
                            iScrewCount -= (short)item.qty;
                            break;
                    }
                }
            }

            foreach (var item in lowerHeadList)
            {
                // Two K50 screws per lower head. The colour value is parsed from its numeric key,
                // and the default case subtracts the two screws again.
                iScrewCount += (short)(item.qty * 2);

                switch ((ucPursuit.pursuitLowerHeadColours)Enum.Parse(typeof(ucPursuit.pursuitLowerHeadColours), item.part))
                {
                    case ucPursuit.pursuitLowerHeadColours.White:
                        AddData(ref bom, item.qty, "155-0421-02", "ASSY,SUB,25 SER,LED,LOWER,1CH,WHITE", (item.qty * 2));
                        break;
                    case ucPursuit.pursuitLowerHeadColours.Amber:
                        AddData(ref bom, item.qty, "155-0421-00", "ASSY,SUB,25 SER,LED,LOWER,1CH,AMBER", (item.qty * 2));
                        break;
                    case ucPursuit.pursuitLowerHeadColours.Red:
                        AddData(ref bom, item.qty, "155-0421-04", "ASSY,SUB,25 SER,LED,LOWER,1CH,RED", (item.qty * 2));
                        break;
                    case ucPursuit.pursuitLowerHeadColours.Blue:
                        AddData(ref bom, item.qty, "155-0421-22", "ASSY,SUB,25 SER,LED,LOWER,1CH,BLUE", (item.qty * 2));
                        break;
                    case ucPursuit.pursuitLowerHeadColours.Green:
                        AddData(ref bom, item.qty, "155-0421-05", "ASSY,SUB,25 SER,LED,LOWER,1CH,GREEN", (item.qty * 2));
                        break;
                    default:
                        iScrewCount -= (short)(item.qty * 2);
                        break;
                }
            }

            // One sign board serves two sign heads, so the quantity is half the count. For
            // example, 3 sign heads give 1.5 boards through a string round trip to decimal.
            if (iSignCount > 0) // Copper boards have 2 male headers: (Right=VCC,L+COM,Left=VCC,R+COM) 4 LEDs x 2 sides = 8 pins => 8 points
            {
                iScrewCount += iSignCount;
                AddData(ref bom, Convert.ToDecimal((iSignCount/2d).ToString()), "155-0424-00", "ASSY,SUB,25 SER,LED,SIGN,LONG",
                    iSignCount);
            }

            // Each side that has a display adds a matrix and its cable through AddDisplay, so the
            // cable line merges to qty 2 when both sides are fitted. A dual mounting and a
            // splitter are added for two displays, and a single mounting for one.
            if (parentPursuitDesign.currentPursuit.MatrixRearType != Serialise.MatrixType.Off ||
                parentPursuitDesign.currentPursuit.MatrixFrontType != Serialise.MatrixType.Off)
            {
                if (parentPursuitDesign.currentPursuit.MatrixRearType != Serialise.MatrixType.Off)
                {
                    AddDisplay(ref bom, parentPursuitDesign.currentPursuit.MatrixRearType);
                }

                if (parentPursuitDesign.currentPursuit.MatrixFrontType != Serialise.MatrixType.Off)
                {
                    AddDisplay(ref bom, parentPursuitDesign.currentPursuit.MatrixFrontType);
                }

                if (parentPursuitDesign.currentPursuit.MatrixRearType != Serialise.MatrixType.Off &&
                    parentPursuitDesign.currentPursuit.MatrixFrontType != Serialise.MatrixType.Off)
                {
                    AddData(ref bom, 1, "155-0557-00", "ASSY,SUB,25S,DISPLAY MOUNTING,DUAL");
                    AddData(ref bom, 1, "690-0667-00", "ASSY,WIRE,HAZCAN,SPLITTER");
                }
                else
                {
                    AddData(ref bom, 1, "155-0556-00", "ASSY,SUB,25S,DISPLAY MOUNTING,SINGLE");
                }
            }

            // One bridge per joint between lenses, so n lenses need n − 1. The extrusion ID uses
            // the suffix chosen from the bar length.
            AddData(ref bom, Convert.ToDecimal((lb.Length - 1).ToString()), "155-0438-00", "ASSY,SUB,25 SER,BRIDGE+VENT");
            AddData(ref bom, 1, "220-0591-" + strAssy, "EXTRUSION,25 SERIES, FOR " +
                                                       NumericHelper.Val(parentPursuitDesign.cmbLightbars.Text)
                                                           .ToString() + "MM BAR");
            // Bars whose lens length is over 900 get the cable gland and gasket; others get a
            // grommet.
            if (NumericHelper.Val(parentPursuitDesign.currentPursuit.lensLength) > 900)
            {
                AddData(ref bom, 1, "400-0118-00", "GASKET,CABLE GLAND,FOAM");
                AddData(ref bom, 1, "250-0389-00", "CABLE GLAND,EXT LOOM,ANGLED", 4);
            }
            else
            {
                AddData(ref bom, 1, "420-0094-00", "GROMMET,KLIKSEAL,M20,4-10MM,BLACK");
            }

            iScrewCount += 4;
            AddData(ref bom, 1, "990-0023-00", "BAG,POLY,ZIPLOCK,9X12\", MIN SIZE");
            AddData(ref bom, 1, "920-0408-01", "MANUAL,INSTRUCTION,25 SER.,HAZARD");
            AddData(ref bom, 2, "400-0115-00", "GASKET,25 SERIES,EXTRUSION END");
            // A bar with no solar panels gets the 4-core loom and one extra screw. With solar
            // panels it gets the 6-core loom plus one panel and one 600 mm wire per panel, with
            // the junction board, the charger and 3 more screws.
            if (iSolarCount <= 0)
            {
                AddData(ref bom, 1, "690-0502-00", "ASSY,LOOM,25 SER.,4C", 1);
                iScrewCount++;
            }
            else
            {
                AddData(ref bom, 1, "690-0501-00", "ASSY,LOOM,25 SER.,6C", 1);
                AddData(ref bom, iSolarCount, "155-0442-00", "ASSY,SUB,25 SER,SOLAR PANEL");
                AddData(ref bom, 1, "155-0443-00", "ASSY,SUB,25 SER,SOLAR JUNCTION BOARD", 2);
                iScrewCount += 3;
                AddData(ref bom, 1, "155-0444-00", "ASSY,SUB,25 SER,SOLAR CHARGER");
                AddData(ref bom, iSolarCount, "670-0072-00", "ASSY,WIRE,INTERNAL,FIG8,600MM");
            }

            if (parentPursuitDesign.currentPursuit.HasGsync())
            {
                AddData(ref bom, 1, "140-2452-00", "GPS-SYNC MODULE,PURSUIT");
            }

            AddData(ref bom, 1, "LABH-1536", "LABEL,LIGHTBAR EMARK DATE STAMP");
            AddData(ref bom, 1, "LAB-HJ06", "LABEL,60x40mm,HIGHJUMP,QR,ESGAP,AUS");

            AddData(ref bom, 1, "920-0056-00", "SHEET,INSTRUCTION,LIGHTBAR WIRING");
            AddData(ref bom, iScrews, "323-0050-00", "SCREW,M5X30,S/C,S/S");
            // The +1 covers the foam.
            AddData(ref bom, iScrewCount + 1 /* 1 x foam */, "323-0066-00", "SCREW,K50X10,PH,TORX,SS");

            // Miscellaneous Items & Adjustments:
            foreach (string line in Regex.Split(MiscBOM, Environment.NewLine))
            {
                // An empty separator array splits on whitespace, into at most three tokens:
                // quantity, part ID and the rest as the description. For example, "+2 323-0050-00
                // spare screws" adds 2 to that screw line, and "-1 155-0438-00" removes one
                // bridge.
                string[] keyVal = line.Split(new char[] { }, 3, StringSplitOptions.RemoveEmptyEntries);
                // The quantity token must be a sign followed by one or two characters, such as
                // "+1" or "-12", and the part ID must be at least three characters long. Lines
                // that do not fit are ignored. A token that is not a number is ignored too.
                if (keyVal.Length >= 2 && keyVal[0].Length > 1 && keyVal[0].Length < 4 && keyVal[1].Length > 2 &&
                    (keyVal[0][0] == '+' || keyVal[0][0] == '-'))
                {
                    // The leading '+' is dropped, while a '-' is kept, so TryParse returns a
                    // negative quantity and AddData subtracts it from the existing line.
                    if (keyVal[0][0] == '+')
                    {
                        keyVal[0] = keyVal[0].Substring(1);
                    }
                    if (decimal.TryParse(keyVal[0], out decimal adjQty))
                        AddData(ref bom, adjQty, keyVal[1], (keyVal.Length > 2) ? keyVal[2] : "", 0);
                }
            }

            // The grid must be filled before the total is computed, because
            // InsertDataGridViewTotal sums the grid rows rather than the list.
            AddBOMFinishingTouches(ref bom, ref dgvBOM);

            SetLabourQuantity(parentPursuitDesign.nudLabour, parentPursuitDesign.lblLabourSrc, lb.Length);
            InsertDataGridViewTotal(dgvBOM);

            // The guard is cleared before ResumeLayout, so a layout-triggered refresh can run
            // again.
            RefreshingBOM = false;
            dgvBOM.ResumeLayout();
        }

        /// <summary>
        /// Returns the first MiniFit wire whose length, read from the fourth comma-separated field
        /// of its description through NumericHelper.Val, is at least search. For example, 810 gives
        /// the 1000 mm wire. Above 1200 it returns a fixed entry whose description starts with "*"
        /// and reads "1200MM+".
        /// </summary>
        private string[] GetPursuitMiniFit4S(short search)
        {
            List<string[]> haystack =
                new List<string[]>
                {
                    new string[] {"690-0508-01", "ASSY,WIRE,MINIFIT4S TO A2001,600MM"},
                    new string[] {"690-0508-02", "ASSY,WIRE,MINIFIT4S TO A2001,800MM"},
                    new string[] {"690-0508-03", "ASSY,WIRE,MINIFIT4S TO A2001,1000MM"},
                    new string[] {"690-0508-04", "ASSY,WIRE,MINIFIT4S TO A2001,1200MM"}
                };

            for (int i = 0; i < haystack.Count; i++)
                if (search <= NumericHelper.Val(haystack[i][1].Split(new char[] { ',' })[3])) return haystack[i];

            return new string[] { "690-0000-00", "* ASSY,WIRE,MINIFIT4S TO A2001,1200MM+" };
        }

        /// <summary>
        /// Only white and amber lower heads can be built into an end assembly, as "W" and "A".
        /// Every other value, including 0 for none, gives "-", and the caller then counts a set
        /// colour as a separate lower head.
        /// </summary>
        private string GetPursuitEndText(byte col)
        {
            switch ((ucPursuit.pursuitLowerHeadColours) col)
            {
                case ucPursuit.pursuitLowerHeadColours.White:
                    return "W";
                case ucPursuit.pursuitLowerHeadColours.Amber:
                    return "A";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Maps a three-slot pattern such as "W,-,A" to the end-assembly part whose description
        /// ends with that pattern. The lookup is done by GetID.
        /// </summary>
        private string GetPursuitEndID(string search)
        {
            List<string[]> haystack = new List<string[]>();
            haystack.Add(new string[] {"155-0437-00", "ASSY,SUB,25 SER,LED,END,-,-,-"});
            haystack.Add(new string[] {"155-0437-01", "ASSY,SUB,25 SER,LED,END,-,W,-"});
            haystack.Add(new string[] {"155-0437-02", "ASSY,SUB,25 SER,LED,END,W,W,-"});
            haystack.Add(new string[] {"155-0437-03", "ASSY,SUB,25 SER,LED,END,-,W,W"});
            haystack.Add(new string[] {"155-0437-04", "ASSY,SUB,25 SER,LED,END,W,-,W"});
            haystack.Add(new string[] {"155-0437-05", "ASSY,SUB,25 SER,LED,END,W,-,-"});
            haystack.Add(new string[] {"155-0437-06", "ASSY,SUB,25 SER,LED,END,-,-,W"});
            haystack.Add(new string[] {"155-0437-07", "ASSY,SUB,25 SER,LED,END,W,W,W"});
            haystack.Add(new string[] {"155-0437-08", "ASSY,SUB,25 SER,LED,END,-,A,-"});
            haystack.Add(new string[] {"155-0437-09", "ASSY,SUB,25 SER,LED,END,A,A,-"});
            haystack.Add(new string[] {"155-0437-10", "ASSY,SUB,25 SER,LED,END,-,A,A"});
            haystack.Add(new string[] {"155-0437-11", "ASSY,SUB,25 SER,LED,END,A,-,A"});
            haystack.Add(new string[] {"155-0437-12", "ASSY,SUB,25 SER,LED,END,A,-,-"});
            haystack.Add(new string[] {"155-0437-13", "ASSY,SUB,25 SER,LED,END,-,-,A"});
            haystack.Add(new string[] {"155-0437-14", "ASSY,SUB,25 SER,LED,END,A,A,A"});
            haystack.Add(new string[] {"155-0437-15", "ASSY,SUB,25 SER,LED,END,-,A,W"});
            haystack.Add(new string[] {"155-0437-16", "ASSY,SUB,25 SER,LED,END,-,W,A"});
            haystack.Add(new string[] {"155-0437-17", "ASSY,SUB,25 SER,LED,END,A,W,-"});
            haystack.Add(new string[] {"155-0437-18", "ASSY,SUB,25 SER,LED,END,W,A,-"});
            haystack.Add(new string[] {"155-0437-19", "ASSY,SUB,25 SER,LED,END,W,-,A"});
            haystack.Add(new string[] {"155-0437-20", "ASSY,SUB,25 SER,LED,END,A,-,W"});
            haystack.Add(new string[] {"155-0437-21", "ASSY,SUB,25 SER,LED,END,A,A,W"});
            haystack.Add(new string[] {"155-0437-22", "ASSY,SUB,25 SER,LED,END,A,W,A"});
            haystack.Add(new string[] {"155-0437-23", "ASSY,SUB,25 SER,LED,END,W,A,A"});
            haystack.Add(new string[] {"155-0437-24", "ASSY,SUB,25 SER,LED,END,W,W,A"});
            haystack.Add(new string[] {"155-0437-25", "ASSY,SUB,25 SER,LED,END,W,A,W"});
            haystack.Add(new string[] {"155-0437-26", "ASSY,SUB,25 SER,LED,END,A,W,W"});

            return GetID(search, haystack);
        }

        /// <summary>
        /// Returns the ID of the first entry whose description contains search. With no match it
        /// returns the first entry's ID, which for end assemblies is the "-,-,-" part.
        /// </summary>
        private string GetID(string search, List<string[]> haystack)
        {
            foreach (string[] keyVal in haystack)
                if (keyVal[1].Contains(search))
                    return keyVal[0];

            return haystack[0][0];
        }

        /// <summary>
        /// Counts occurrences of a key: an existing entry's qty is raised by 1, and a new key
        /// starts at 1 with an empty description.
        /// </summary>
        private void AddUnique(ref List<BomEntry> lc, string thisType)
        {
            bool found = false;
            for (int c_i = 0; c_i < lc.Count; c_i++)
            {
                if (lc[c_i].part == thisType)
                {
                    found = true;
                    lc[c_i].qty++;
                    break;
                }
            }

            if (!found)
            {
                lc.Add(new BomEntry(1, thisType, ""));
            }
        }

        /// <summary>
        /// Adds iCount wires of a given part. A new entry is created even when iCount is 0, and
        /// AddBOMFinishingTouches drops it later. thisPart must hold a part ID and a description.
        /// </summary>
        private void AddUnique(ref List<BomEntry> wireList, string[] thisPart, byte iCount = 1)
        {
            bool found = false;
            foreach (var item in wireList)
            {
                if (item.part == thisPart[0])
                {
                    found = true;
                    item.qty += iCount;
                    break;
                }
            }

            if (!found) wireList.Add(new BomEntry(iCount, thisPart[0], thisPart[1]));
        }

        /// <summary>
        /// Adds the matrix for the given type: amber and red have their own part, and any other
        /// type gets the "140-1255-XX" part. One matrix cable is added per call, so two displays
        /// give cable qty 2.
        /// </summary>
        private void AddDisplay(ref List<BomEntry> c, Serialise.MatrixType MatrixType)
        {
            switch (MatrixType)
            {
                case Serialise.MatrixType.Amber:
                    AddData(ref c, 1, "140-1255-06", "ASSY,MATRIX,FIXED,AMBER,PELMETRO,NETWORK");
                    break;
                case Serialise.MatrixType.Red:
                    AddData(ref c, 1, "140-1255-05", "ASSY,MATRIX,FIXED,RED,PELMETRO,NETWORK");
                    break;
                default:
                    AddData(ref c, 1, "140-1255-XX", "ASSY,MATRIX,FIXED,XXX,PELMETRO,NETWORK");
                    break;
            }

            AddData(ref c, 1, "155-0558-00", "ASSY,SUB,25S,MTC & EXT. CABLE");
        }


        /// <summary>
        /// Returns the two-digit colour suffix used in part IDs. LED heads and lenses use separate
        /// tables, since the same colour maps differently, for example white gives "03" for an LED
        /// and "09" for a lens. An unlisted colour gives "00", which RefreshVantageBOM also treats
        /// as an off head and skips.
        /// </summary>
        private string GetVantageColourCode(Utilities.LightbarColours colour, bool IsLED)
        {
            if (IsLED)
            {
                switch (colour)
                {
                    case Utilities.LightbarColours.amber:
                        return "02";
                    case Utilities.LightbarColours.white:
                        return "03";
                    case Utilities.LightbarColours.red:
                        return "04";
                    case Utilities.LightbarColours.green:
                        return "05";
                    case Utilities.LightbarColours.magenta:
                        return "06";
                    case Utilities.LightbarColours.blue:
                        return "22";
                    case Utilities.LightbarColours.redblue:
                        return "17";
                    case Utilities.LightbarColours.amberblue:
                        return "13";
                    case Utilities.LightbarColours.amberwhite:
                        return "14";
                    case Utilities.LightbarColours.redwhite:
                        return "18";
                    case Utilities.LightbarColours.bluewhite:
                        return "19";
                    case Utilities.LightbarColours.amberred:
                        return "24";
                    case Utilities.LightbarColours.amberamber:
                        return "26";
                    default:
                        return "00";
                }
            }
            else
            {
                switch (colour)
                {
                    case Utilities.LightbarColours.off:
                        return "00";
                    case Utilities.LightbarColours.amber:
                        return "02";
                    case Utilities.LightbarColours.clear:
                        return "03";
                    case Utilities.LightbarColours.red:
                        return "04";
                    case Utilities.LightbarColours.white:
                        return "09";
                    case Utilities.LightbarColours.blue:
                        return "23";
                    default:
                        return "00";
                }
            }
        }

        /// <summary>
        /// Hardware kinds that AddVantageWidget maps to part IDs.
        /// </summary>
        enum VantageWidgetType
        {
            Plastite,
            Taptite,
            Oring,
            Washer
        }

        /// <summary>
        /// Adds Qty of the hardware part through AddData. A negative Qty, such as the −1 washer per
        /// LED head, subtracts from the running line.
        /// </summary>
        private void AddVantageWidget(VantageWidgetType Type, int Qty)
        {
            switch (Type)
            {
                case VantageWidgetType.Plastite:
                    AddData(ref bom, Qty, "HDW-666", "SCREW,HEX/PHIL SS 6-19 PLASTITE 48-2");
                    break;
                case VantageWidgetType.Taptite:
                    AddData(ref bom, Qty, "325-5050-00", "SCREW,TAPTITE II,HEX/WASHER,8-32 X 1/2");
                    break;
                case VantageWidgetType.Oring:
                    AddData(ref bom, Qty, "400-0014-00", "O-RING,NEOPRENE,007,SUIT M4");
                    break;
                case VantageWidgetType.Washer:
                    AddData(ref bom, Qty, "340-0029-00", "WASHER,FLAT,M5,ZINC");
                    break;
            }
        }

        /// <summary>
        /// Colour word used in lens descriptions. Colours not listed give "###UNSUPPORTED###".
        /// </summary>
        private string GetFriendlyBOMColour(Utilities.LightbarColours colour)
        {
            switch (colour)
            {
                case Utilities.LightbarColours.clear:
                    return "CLEAR";
                case Utilities.LightbarColours.white:
                    return "WHITE";
                case Utilities.LightbarColours.red:
                    return "RED";
                case Utilities.LightbarColours.blue:
                    return "SKY BLUE";
                case Utilities.LightbarColours.amber:
                    return "AMBER";
                default:
                    return "###UNSUPPORTED###";
            }
        }

        //! Vantage BOM Generator
        internal void RefreshVantageBOM(vantageLensConfig[] lb, DataGridView dgvBOM)
        {
            if (RefreshingBOM)
                return;
            RefreshingBOM = true;

            string MiscBOM = parentVantageDesign.tbBOMadjust.Text;
            if (dgvBOM.Tag == null)
            {
                dgvBOM.CellFormatting += new DataGridViewCellFormattingEventHandler(DgvBOM_CellFormatting);
                dgvBOM.Tag = "";
            }

            // Only the lengths listed have an extrusion part; any other length adds the
            // unsupported line.
            int totalLightbarLength = parentVantageDesign.currentVantage.LensNumericalLength;
            switch (totalLightbarLength)
            {
                case 610:
                    AddData(ref bom, 1, "220-0505-05", "EXTRUSION,HEATSINK,AL,12-SERIES,610BAR");
                    break;
                case 760:
                    AddData(ref bom, 1, "220-0505-06", "EXTRUSION,HEATSINK,AL,12-SERIES,760BAR");
                    break;
                case 910:
                    AddData(ref bom, 1, "220-0505-07", "EXTRUSION,HEATSINK,AL,12-SERIES,910BAR");
                    break;
                case 1070:
                    AddData(ref bom, 1, "220-0505-08", "EXTRUSION,HEATSINK,AL,12-SERIES,1070BAR");
                    break;
                case 1220:
                    AddData(ref bom, 1, "220-0505-01", "EXTRUSION,HEATSINK,AL,12-SERIES,1220BAR");
                    break;
                case 1370:
                    AddData(ref bom, 1, "220-0505-02", "EXTRUSION,HEATSINK,AL,12-SERIES,1370BAR");
                    break;
                case 1470:
                    AddData(ref bom, 1, "220-0505-22", "EXTRUSION,HEATSINK,AL,12-SER,54\"BAR,HOLE");
                    break;
                case 1520:
                    AddData(ref bom, 1, "220-0505-03", "EXTRUSION,HEATSINK,AL,12-SERIES,1520BAR");
                    break;
                case 1830:
                    AddData(ref bom, 1, "220-0505-04", "EXTRUSION,HEATSINK,AL,12-SERIES,1830BAR");
                    break;
                default:
                    AddData(ref bom, 1, "220-0505-XX", "EXTRUSION,HEATSINK,AL,12-SERIES,###UNSUPPORTED###");
                    break;
            }

            // Running length of silicone rubber, rounded up at the end. For example, two long ends
            // (1.73 each) plus one short middle (1.5 + 0.87) give 5.83, which becomes 6.
            decimal totalLens = 0;
            for (int i = 0; i < lb.Length; i++)
            {
                string strAssy = GetVantageColourCode(lb[i].colour, false);
                bool isLong = (lb[i].sType == "L");
                bool isChevron = (lb[i].sType == "X");

                // The first and last lenses use end bases and lenses, and the ones in between use
                // middle parts. For a long end and a short middle, the clear lens code "03" is
                // replaced with "00" in the part ID.
                if (i == 0 || i == lb.Length - 1)
                {
                    if (isLong)
                    {
                        AddData(ref bom, 1, "252-5832-00", "BASE,12-SERIES,END,BLACK");
                        AddVantageWidget(VantageWidgetType.Taptite, 12);
                        totalLens += 1.73M; // Exact for 18"
                        AddVantageWidget(VantageWidgetType.Washer, 12);
                        if (strAssy == "03") strAssy = "00";
                        AddData(ref bom, 1, "250-5830-" + strAssy, "LENS,12-SERIES,END," + GetFriendlyBOMColour(lb[i].colour));
                        AddVantageWidget(VantageWidgetType.Plastite, 8);
                        AddVantageWidget(VantageWidgetType.Oring, 8);
                    }
                    else
                    {
                        AddData(ref bom, 1, "252-5835-00", "BASE,12-SERIES,END,12\"");
                        AddVantageWidget(VantageWidgetType.Taptite, 6);
                        totalLens += 1.12M; // Exact for 12"
                        AddVantageWidget(VantageWidgetType.Washer, 6);
                        AddData(ref bom, 1, "250-5833-" + strAssy, "LENS,12-SERIES,END,12\"," + GetFriendlyBOMColour(lb[i].colour));
                        AddVantageWidget(VantageWidgetType.Plastite, 4);
                        AddVantageWidget(VantageWidgetType.Oring, 4);
                    }
                }
                else
                {
                    if (lb[i].sType == "X")
                    {
                        AddVantageWidget(VantageWidgetType.Taptite, 8);
                        AddVantageWidget(VantageWidgetType.Washer, 8);
                        AddVantageWidget(VantageWidgetType.Plastite, 6);
                        AddVantageWidget(VantageWidgetType.Oring, 6);
                        totalLens += 1.5M; // Exact for 24"
                        AddData(ref bom, 1, "252-5837-00", "BASE,12-SERIES,MID,24\"");
                        AddData(ref bom, 1, "250-5835-" + strAssy, "LENS,12-SERIES,MID,24\"," + GetFriendlyBOMColour(lb[i].colour));
                    }
                    else if (isLong)
                    {
                        AddData(ref bom, 1, "252-5836-00", "BASE,12-SERIES,MID,18\"");
                        AddVantageWidget(VantageWidgetType.Taptite, 8);
                        totalLens += 1.5M; // Exact for 18"
                        AddVantageWidget(VantageWidgetType.Washer, 8);
                        AddData(ref bom, 1, "250-5834-" + strAssy, "LENS,12-SERIES,MID,18\"," + GetFriendlyBOMColour(lb[i].colour));
                        AddVantageWidget(VantageWidgetType.Plastite, 6);
                        AddVantageWidget(VantageWidgetType.Oring, 6);
                    }
                    else
                    {
                        AddData(ref bom, 1, "252-5833-00", "BASE,12-SERIES,MID,BLACK");
                        AddVantageWidget(VantageWidgetType.Taptite, 2);
                        totalLens += 1.5M; // Exact for 12"
                        AddVantageWidget(VantageWidgetType.Washer, 2);
                        if (strAssy == "03") strAssy = "00";
                        AddData(ref bom, 1, "250-5831-" + strAssy, "LENS,12-SERIES,MID," + GetFriendlyBOMColour(lb[i].colour));
                        AddVantageWidget(VantageWidgetType.Plastite, 4);
                        AddVantageWidget(VantageWidgetType.Oring, 4);
                        totalLens += 0.87M;
                    }
                }

                // Counts sign heads on this lens. Each counter-illumination board serves four of
                // them, so 6 sign heads give qty 1.5.
                short i_head = 0;
                foreach (vantageHeadConfig head in lb[i].heads)
                {
                    string strLED = GetVantageColourCode(head.colour, true);
                    // "00" means the head is off or its colour has no LED code, and such a head
                    // adds nothing.
                    if (strLED != "00")
                    {
                        if (head.bSignOn)
                        {
                            i_head++;
                        }
                        else if (head.LEDtype == vantageHeadConfig.VantageLEDtypes.Work &&
                                 head.colour == Utilities.LightbarColours.white)
                        {
                            AddData(ref bom, 1, "155-0602-00", "ASSY,SUB,12_SERIES,WORKLIGHT,WHITE");
                            if (head.bWork)
                            {
                                AddVantageWidget(VantageWidgetType.Plastite, 2);
                                AddVantageWidget(VantageWidgetType.Washer, -1);
                            }
                            else
                            {
                                AddVantageWidget(VantageWidgetType.Taptite, 1);
                            }
                        }
                        else
                        {
                            // Other LED heads use the assembly with the colour code suffix and one
                            // washer fewer. A head whose rotation in degrees is not a multiple of
                            // 90, for example π/4 giving 45, takes one extra plastite screw.
                            AddData(ref bom, 1, "155-0523-" + strLED,
                                "ASSY,12+ SER,3-LED,ICEOPTIC," + head.colour.ToString().ToUpper());
                            AddVantageWidget(VantageWidgetType.Washer, -1);
                            if ((head.rotation * 180 / 3.14159265358979M) % 90 != 0) AddVantageWidget(VantageWidgetType.Plastite, 1);
                        }
                    }
                }

                if (i_head > 0)
                {
                    AddData(ref bom, Convert.ToDecimal((i_head / 4.0).ToString()), "155-0596-03", "ASSY,SUB,12+SER,CNTR ILL,3LED,12/24V,WH");
                }
            }

            // These counts follow the lens loop: the rubber uses the rounded-up running length,
            // and there is one adhesive pad per joint, n − 1.
            AddData(ref bom, Math.Ceiling(totalLens), "210-0013-00", "RUBBER,SILICONE,EXTRUSION,BLACK");
            AddData(ref bom, lb.Length - 1, "405-0081-00", "PAD,ADHESIVE,2SIDED,VHB,LB-SECTION");
            AddData(ref bom, 1, "400-0018-00", "GASKET,CABLE COVER,PS ADHESIVE");
            AddData(ref bom, 1, "690-0332-00", "ASSY,CABLE,2-COND,BAR_POWER,15'");
            AddData(ref bom, 2, "350-0083-00", "CON,CR,QC63,1S,1.1-2.6MM,BLUE,FULLY INS");
            AddData(ref bom, 1, "690-0382-00", "ASSY,CABLE,6-COND,ADAPTER,6\"");
            AddData(ref bom, 1, "690-0414-00", "ASSY,CABLE,8-COND,BAR_CTRL,15FT");
            AddData(ref bom, 1, "690-0705-00", "ASSY,CABLE,TOUCHPAD,EXTENSION,177\"");
            AddData(ref bom, 2, "405-0014-00", "TIE,CABLE,190MM,BLACK");
            AddData(ref bom, 2, "970-0096-00", "PACKING,CARDBOARD,END CAP,10/12/15/20");
            AddData(ref bom, 2, "970-0090-00", "PACKING,CARDBOARD,PAD,21/27/DF/EX");
            // Bars up to 1220 get the smaller box, and bars of 1220 or more get 4 corner pads, so
            // a 1220 bar gets both.
            if (totalLightbarLength <= 1220)
                AddData(ref bom, 1, "965-0102-00", "BOX,PACKING,LIGHTBAR,410x265x1194");
            else
                AddData(ref bom, 1, "965-0103-00", "BOX,PACKING,LIGHTBAR,410x265x1778");

            if (totalLightbarLength >= 1220) AddData(ref bom, 4, "970-0098-00", "PACKING,CARDBOARD,PAD,270x270x35");
            AddData(ref bom, 1, "990-0023-00", "BAG,POLY,ZIPLOCK,9X12\", MIN SIZE");
            AddData(ref bom, 1, "990-0024-00", "BAG,POLY,ZIPLOCK,11X15\"");
            AddData(ref bom, 1, "LABH-1508", "LABEL,12 SERIES EMARK DATE STAMP");
            AddData(ref bom, 1, "LAB-HJ06", "LABEL,60x40mm,HIGHJUMP,QR,ESGAP,AUS");
            AddData(ref bom, 1, "920-0679-02", "SHEET,INSTRUCTION,12+SERIESLIGHTBARS,AP");
            AddData(ref bom, 1, "905-2559-00", "LABEL,PRODUCT,LIGHTBAR,12+-SERIES");
            AddData(ref bom, 1, "908-0062-00", "LABEL,DECAL,VANTAGE");

            // The short controller sits in the last lens. Otherwise the controller sits in the
            // last "L" lens; FindLastIndex returns −1 when there is none, so lb must contain an
            // "L" lens on that path.
            short controllerIndex = 0;
            if (parentVantageDesign.currentVantage.UseShortController == true)
            {
                AddData(ref bom, (parentVantageDesign.NeedsSecondController ? 2 : 1), "155-0635-00",
                    "ASSY,SUB,ECU,12+ DRIVER,12HEAD,ELNOLIX");
                controllerIndex = (short)(lb.Length - 1);
            }
            else
            {
                AddData(ref bom, parentVantageDesign.NeedsSecondController ? 2 : 1, "155-0623-00",
                    "ASSY,SUB,ECU,12+ DRIVER,20HEAD,ELNOLIX");
                controllerIndex = (short) Array.FindLastIndex(lb, lightbar => lightbar.sType == "L");
            }

            // Wire count
            List<BomEntry> FoundWires = new List<BomEntry>();
            // startDist is the running distance on the left side of the controller and startOffset
            // on the right side. A long controller lens at the end starts at 250 and 0, a long one
            // in the middle at 250 and 150, and any other lens at 200 and 0.
            short startDist = 0;
            short startOffset = 0;
            short rightIndex = 0;
            short leftIndex = 0;
            if (lb[controllerIndex].sType == "L")
            {
                if(controllerIndex == lb.Length - 1)
                {
                    startDist = END_LONG_EXIT_LEFT;
                    startOffset = 0;
                }
                else
                {
                    startDist = MID_LONG_EXIT_LEFT;
                    startOffset = MID_LONG_EXIT_RIGHT;
                }
            }
            else
            {
                startDist = END_SHORT_EXIT_LEFT;
                startOffset = 0; 
            }

            // This is the same mirror walk as the Pursuit tally: rightIndex = 2·controller −
            // leftIndex. When the controller is the last lens, every right index after the first
            // is out of range, so only the controller lens is measured on the right.
            for (leftIndex = controllerIndex; leftIndex >= 0; leftIndex--)
            {
                rightIndex = (short)(controllerIndex - (leftIndex - controllerIndex));
                if (rightIndex < lb.Length)
                {
                    // The controller lens uses fixed wires from GetVantageControllerLensWire, and
                    // every other lens uses wires sized by distance. The distance grows by 460 for
                    // each long lens passed and by 150 for any other type.
                    AddVantageWire(FoundWires, lb[rightIndex], startOffset, controllerIndex == rightIndex, rightIndex == lb.Length - 1);
                    if (rightIndex != controllerIndex)
                    {
                        startOffset += (short) (lb[rightIndex].sType == "L" ? MID_LONG_LENGTH : MID_SHORT_LENGTH);
                    }
                }

                // The controller lens was handled in the right-side branch, so the left side
                // starts with the lens next to it.
                if (rightIndex != controllerIndex)
                {
                    AddVantageWire(FoundWires, lb[leftIndex], startDist, false, leftIndex == 0);
                    startDist += (short) (lb[leftIndex].sType == "L" ? MID_LONG_LENGTH : MID_SHORT_LENGTH);
                }
            }

            foreach (var item in FoundWires) AddData(ref bom, item.qty, item.part, item.desc);
            // Each fitted display side adds a matrix and its cable, plus a dual or single
            // mounting. A network junction box is added when either side has a display.
            if (parentVantageDesign.currentVantage.MessageDisplayRearType != Serialise.MatrixType.Off ||
                parentVantageDesign.currentVantage.MessageDisplayFrontType != Serialise.MatrixType.Off)
            {
                if (parentVantageDesign.currentVantage.MessageDisplayRearType != Serialise.MatrixType.Off)
                    AddDisplay(ref bom, parentVantageDesign.currentVantage.MessageDisplayRearType);

                if (parentVantageDesign.currentVantage.MessageDisplayFrontType != Serialise.MatrixType.Off)
                    AddDisplay(ref bom, parentVantageDesign.currentVantage.MessageDisplayFrontType);

                if (parentVantageDesign.currentVantage.MessageDisplayRearType != Serialise.MatrixType.Off &&
                    parentVantageDesign.currentVantage.MessageDisplayFrontType != Serialise.MatrixType.Off)
                {
                    AddData(ref bom, 1, "155-0638-00", "ASSY,SUB,12S,DISPLAY MOUNTING,DUAL");
                    AddData(ref bom, 1, "690-0667-00", "ASSY,WIRE,HAZCAN,SPLITTER");
                }
                else
                {
                    AddData(ref bom, 1, "155-0637-00", "ASSY,SUB,12S,DISPLAY MOUNTING,SINGLE");
                }

                AddData(ref bom, 1, "JBOX-00001-C", "NETWORK JUNCTION BOX");
            }

            if (parentVantageDesign.tbMountingKit.Text != "")
            {
                string[] mountingKit = parentVantageDesign.tbMountingKit.Text.Split(new char[] { ' ' }, 2);
                AddData(ref bom, 1, mountingKit[0].Trim(), (mountingKit.Length > 1) ? mountingKit[1].Trim() : "", 0);
            }

            // Miscellaneous Items & Adjustments:
            foreach (string line in Regex.Split(MiscBOM, Environment.NewLine))
            {
                // Uses the same adjustment format as the Pursuit BOM: a sign and a number up to
                // three characters long, a part ID of at least three characters, and an optional
                // description.
                string[] keyVal = line.Split(new char[0], 3, StringSplitOptions.RemoveEmptyEntries);
                if (keyVal.Length >= 2 && keyVal[0].Length > 1 && keyVal[0].Length < 4 && keyVal[1].Length > 2 &&
                    (keyVal[0][0] == '+' || keyVal[0][0] == '-'))
                {
                    if (keyVal[0][0] == '+')
                    {
                        keyVal[0] = keyVal[0].Substring(1);
                    }
                    if (decimal.TryParse(keyVal[0], out decimal adjQty))
                        AddData(ref bom, adjQty, keyVal[1], (keyVal.Length > 2) ? keyVal[2] : "", 0);
                }
            }

            // Layout is suspended only around the grid fill here, and the total and labour updates
            // run before it resumes.
            dgvBOM.SuspendLayout();
            AddBOMFinishingTouches(ref bom, ref dgvBOM);

            SetLabourQuantity(parentVantageDesign.nudLabour, parentVantageDesign.lblLabourSrc, lb.Length);
            InsertDataGridViewTotal(dgvBOM);

            RefreshingBOM = false;
            dgvBOM.ResumeLayout();
        }

        /// <summary>
        /// Adds one wire tally for each head that is not off. A head gets one wire, or two when
        /// Utilities.IsSingleLens is false for its colour. Sign heads share wires: startIndex
        /// counts them, and a wire is added only at counts 2, 6, 10 and so on, one per four signs.
        /// A non-controller head's length is startingDistance + 150 + |index − 1|·100, minus 100
        /// when it is rotated to −90 degrees. For example, 250 with index 3 and rotation 0 gives
        /// 600, which selects the 600 mm wire.
        /// </summary>
        private void AddVantageWire(List<BomEntry> wireList, vantageLensConfig lens,
            int startingDistance, bool isControllerLens, bool isEndLens) {

            int startIndex = 0;
            foreach (vantageHeadConfig head in lens.heads)
            {
                if (head.colour != Utilities.LightbarColours.off)
                {
                    byte qtyCopperWires = 1;
                    if (head.bSignOn)
                    {
                        startIndex++; // Signs placed on odd indexes only
                    }
                    else if(!Utilities.IsSingleLens(head.colour))
                    {  
                        qtyCopperWires++;   
                    }

                    if (!head.bSignOn || head.bSignOn && (startIndex+2) % 4 == 0)
                    {
                        if (isControllerLens)
                        {
                            AddUnique(ref wireList, GetVantageControllerLensWire(head.index, lens.sType, isEndLens),
                                qtyCopperWires);
                        }
                        else
                        {
                            int compareDist = startingDistance + EDGE_TO_INDEX1
                                + (Math.Abs(head.index - 1)) * HEAD_PITCH
                                + (((head.rotation == 0) || Math.Round(head.rotation * 180 / 3.14159265358979M) != -90) ? 0 : ALLEY_ADJUSTMENT);

                            AddUnique(ref wireList, GetWireID((short)compareDist), qtyCopperWires);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fixed wire lengths inside the controller lens, chosen by |index|. For "S", up to 3 gives
        /// 230 and above that 400. For an end "L", up to 4 gives 230, up to 6 gives 400 and above
        /// that 600. For a middle "L", up to 2 gives 230 and above that 400. Any other lens type
        /// returns null.
        /// </summary>
        private string[] GetVantageControllerLensWire(int LEDindex, string LensType, bool isEnd) {

            int index = Math.Abs(LEDindex);
            if (LensType == "S")
            {
                if (index <= 3) return GetWireID(230);
                else return GetWireID(400);
            }
            else if (LensType == "L")
            {
                if (isEnd)
                {
                    if (index <= 4) return GetWireID(230);
                    else if (index <= 6)
                        return GetWireID(400);
                    else
                        return GetWireID(600);
                }
                else
                {
                    if (index <= 2) return GetWireID(230);
                    else return GetWireID(400);
                }

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        ///    Draws the engineering drawing sheet with its title block around the design image and optionally saves it as PNG.
        /// </summary>
        /// <param name="tag">Design file data shown in the title block</param>
        /// <param name="exportBMP">Image of the design</param>
        /// <param name="PNGfileName">File to save the sheet to, if given</param>
        /// <returns>The drawing sheet</returns>
        public Bitmap GenerateExportBMP(dynamic tag, Bitmap exportBMP, string PNGfileName = "")
        {
            // Layout arithmetic for the 2000×1408 sheet: topH = 1028 for the picture area; the
            // border is 1990×1398; column widths are 657, 438 and 896; smallH = 168 for the notes
            // strip; the lower block starts at yLower = 1196 and is remH = 207 high.
            Bitmap bmp = new Bitmap(2000, 1408);

            short topH = Convert.ToInt16(bmp.Height * 0.73);
            short width = (short) (bmp.Width - 10);
            short height = (short) (bmp.Height - 10);

            short leftW = Convert.ToInt16(width * 0.33);
            short midW = Convert.ToInt16(width * 0.22);
            short rightW = Convert.ToInt16(width * 0.45);
            short smallH = Convert.ToInt16(height * 0.12);

            short yLower = (short)(topH + smallH);
            int remH = height - smallH - topH + 5;

            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            // The string format and pen fields are replaced for this sheet, and DrawText reads
            // both. They are disposed before the method returns.
            stringFormat = new StringFormat {LineAlignment = StringAlignment.Center};
            blackPen = new Pen(Brushes.Black, 1);

            // The design image is scaled to the sheet width and, if that makes it taller than
            // topH, shrunk to topH while keeping its aspect. It is then centred in the top area.
            Rectangle picRect = new Rectangle(0, 0, bmp.Width - 50,
                Convert.ToInt32(((double)bmp.Width / exportBMP.Width) * exportBMP.Height));
            if (picRect.Height > topH)
            {
                picRect.Width = Convert.ToInt32(picRect.Width*((double) topH/picRect.Height));
                picRect.Height = topH;
            }

            picRect.X = Convert.ToInt32((bmp.Width - picRect.Width) / 2.0);
            picRect.Y = Convert.ToInt32((topH - picRect.Height) / 2.0);
            g.DrawImage(exportBMP, picRect);

            picRect = new Rectangle(5, 5, width, height);
            g.DrawRectangle(blackPen, picRect);
            // NOTES & COMMENTS
            float smallFontSize = (float) (topH/30.0);
            float assyFontSize = (float) (smallFontSize * 0.33);
            float infoFontSize = (float) (smallFontSize * 0.42);
            float breakFontSize = (float) (smallFontSize * 0.58);
            float labelFontSize = (float) (smallFontSize * 0.67);
            float normFontSize = (float) (smallFontSize * 0.83);
            float boldFontSize = (float) (smallFontSize * 1.0);
            float titleFontSize = (float) (smallFontSize * 1.5);
            
            string Notes = "";
            // Takes up to six lines that start with a digit from 1 to 6 and a dot, such as "1.
            // Mount level". "7. …" and unnumbered lines are skipped. With Multiline, ^ matches at
            // each line start, and each match is followed by a newline.
            MatchCollection noteLines = new Regex(@"^[1-6]\..*", RegexOptions.Multiline).Matches(tag.sNotes);
            for (int i = 0; i < 6; i++) {
                if (i < noteLines.Count) {
                    Notes += noteLines[i] + Environment.NewLine;
                }
            }

            // The label is drawn with the cell box. The notes are drawn into the same rectangle
            // without a box, after a blank first line, so they sit below the label.
            DrawText(ref g, "NOTES: ", new Rectangle(5, topH, leftW + midW, smallH), 5f , StringAlignment.Near, StringAlignment.Near, labelFontSize);
            DrawText(ref g, "  " + Environment.NewLine + Notes, new Rectangle(5, topH, leftW + midW, smallH), 5f,
                StringAlignment.Near, StringAlignment.Near, breakFontSize, false, false);
            picRect = new Rectangle(leftW + midW + 5, topH, rightW, smallH);
            g.DrawRectangle(blackPen, picRect);
            // The logo height is smallH − 10 and its width keeps the image aspect. It is centred
            // in the right-hand cell of the notes strip.
            picRect = new Rectangle(0, topH + 5,
                Convert.ToInt32(RenveLix.Properties.Resources.logo_ralrovo.Width /
                                (double) RenveLix.Properties.Resources.logo_ralrovo.Height *
                                (smallH - 10)), smallH - 10);
            picRect.X = Convert.ToInt32(leftW + midW + 5 + (rightW - 10 - picRect.Width) / 2.0);
            g.DrawImage(RenveLix.Properties.Resources.logo_ralrovo, picRect);

            // APPROVALS
            picRect = new Rectangle(5, yLower, leftW, Convert.ToInt32(remH / 2.0));
            DrawText(ref g, "APPROVALS:", picRect, 5f, StringAlignment.Near, StringAlignment.Near, labelFontSize);
            picRect.X += Convert.ToInt32(leftW / 4.0);
            picRect.Width -= Convert.ToInt32(leftW / 4.0);
            DrawText(ref g, "Engineering: " + Environment.NewLine + "Production: " + Environment.NewLine + "Sales: ", picRect, 5f,
                StringAlignment.Near, StringAlignment.Near, breakFontSize, true, true);
            picRect.X += Convert.ToInt32(leftW / 4.0 - 20);
            picRect.Width -= Convert.ToInt32(leftW / 4.0 + 20);
            DrawText(ref g, tag.sEngineering + Environment.NewLine + tag.sProduction + Environment.NewLine + tag.sSales + " ", picRect, 5,
                StringAlignment.Near, StringAlignment.Near, breakFontSize, true, true);
            picRect.X += Convert.ToInt32(leftW / 4.0 + 20);
            picRect.Width -= Convert.ToInt32(leftW / 4.0 - 20);
            DrawText(ref g, tag.dEngineering + Environment.NewLine + tag.dProduction + Environment.NewLine + tag.dSales, picRect, 5,
                StringAlignment.Near, StringAlignment.Near, breakFontSize, true, true);

            // NON DISCLOSURE
            picRect = new Rectangle(5, Convert.ToInt32(yLower + remH / 2.0), leftW, Convert.ToInt32(remH / 2.0));
            DrawText(ref g, "NON DISCLOSURE AGREEMENT" + Environment.NewLine + "THIS DRAWING AND THE DESIGN IT DISCLOSES ARE THE PRIVATE PROPERTY OF MIROVIO SAFETY GROUP AND IS ISSUED IN CONFIDENCE FOR ENGINEERING INFORMATION ONLY. THE DRAWING AND / OR DESIGN MAY NOT BE USED, COPIED, REPRODUCED, OR OTHERWISE DISCLOSED IN PART OR AS A WHOLE TO OUTSIDERS OR USED FOR ANY OTHER PURPOSE WITHOUT THE PRIOR WRITTEN CONSENT OF MIROVIO SAFETY GROUP. THE DRAWING IS SUBJECT TO RECALL AT ANY TIME. YOUR POSSESSION OF THIS DOCUMENT CONSTITUTES ACCEPTANCE OF THESE TERMS. © 2021 MIROVIO SAFETY GROUP ",
                picRect, 5f, StringAlignment.Near, StringAlignment.Center, assyFontSize);

            // MOUNTING INFORMATION
            string infoLabels = "";
            string[] infoValues = new string[6];
            // The information column depends on the runtime type of tag. dataHarness and
            // ctrlHarness hold values from the last AddBOMFinishingTouches, so a refresh should
            // run first. For any other type the labels stay empty and the values are null. The
            // mounting kit shows only its first token, the part ID, and is null when no kit is
            // set.
            object design = tag;
            if (design is Serialise.PursuitFileType pursuit)
            {
                infoLabels = "Mounting Kit:\nCable Harness:\nCable Exit:\nMax Avg Power\nSolar Panel Qty\nDisplays:";
                infoValues[0] = pursuit.sMountingKit?.Split(new char[] { ' ' })[0];
                infoValues[1] = dataHarness;
                infoValues[2] = pursuit.CableExitLeft ? "Left" : "Right";
                infoValues[3] = string.Format("{0}W", pursuit.getMaxAvePower());
                infoValues[4] = string.Format("{0} Panels{1}", pursuit.GetSolarCount(), pursuit.HasGsync() ? ", GPS-Sync" : "");
                infoValues[5] = Utilities.GetMessageDisplays(pursuit.MatrixFrontType, pursuit.MatrixRearType);
            }
            else if (design is Serialise.vantageFileType vantage)
            {
                infoLabels = "Mounting Kit:\nData Cable:\nControl Cable:\nCable Exit:\nMax Avg Power:\nDisplays:";
                infoValues[0] = vantage.sMountingKit?.Split(new char[] { ' ' })[0];
                infoValues[1] = dataHarness;
                infoValues[2] = ctrlHarness;
                infoValues[3] = vantage.CableExitLeft ? "Left" : "Right";
                infoValues[4] = string.Format("{0}W", vantage.getMaxAvePower());
                infoValues[5] = Utilities.GetMessageDisplays(vantage.MessageDisplayFrontType, vantage.MessageDisplayRearType);
            }
            else if (design is Serialise.S21FileType s21)
            {
                infoLabels = "Mounting Kit:\nCable Harness:\nCable Exit:\nMax Avg Power\nSolar Panel Qty\nDisplays:";
                infoValues[0] = s21.sMountingKit?.Split(new char[] { ' ' })[0];
                infoValues[1] = "Refer to BoM";
                infoValues[2] = s21.CableExitLeft ? "Left" : "Right";
                infoValues[3] = string.Format("{0}W", s21.getMaxAvePower());
                infoValues[4] = "N/A";
                infoValues[5] = "Refer to BoM";
            }

            // Labels are separated by "\n" because DrawText splits lines on that character. The
            // values column starts 35% into the cell, and both columns are spaced into six rows.
            picRect = new Rectangle(5 + leftW, yLower, midW, remH);
            DrawText(ref g, infoLabels, picRect, 5f, StringAlignment.Near, StringAlignment.Near, breakFontSize, false, true);
            picRect.X += Convert.ToInt32(midW * 0.35);
            picRect.Width -= Convert.ToInt32(midW * 0.35);
            DrawText(ref g, infoValues[0] + Environment.NewLine + infoValues[1] + Environment.NewLine + infoValues[2] +
                            Environment.NewLine + infoValues[3] + Environment.NewLine + infoValues[4] +
                            Environment.NewLine + infoValues[5],
                picRect, 5f, StringAlignment.Center, StringAlignment.Near, breakFontSize, true, true);


            // PART#
            picRect = new Rectangle(leftW + midW + 5, topH + smallH, rightW, Convert.ToInt32(remH / 3.0));
            DrawText(ref g, "PART NO.", picRect, 5f, StringAlignment.Near, StringAlignment.Center, labelFontSize);
            picRect.X += Convert.ToInt32(rightW/5.0);
            // The tab title is used both as the part number and, with the "AI-" prefix, as the
            // drawing number.
            string bomPart = tag.getTabTitle();
            DrawText(ref g, bomPart, picRect, 5f, StringAlignment.Near, StringAlignment.Center, titleFontSize, true);

            // DESCRIPTION & HEAD COUNT
            picRect = new Rectangle(leftW + midW + 5, Convert.ToInt32(topH + smallH + remH / 3.0), rightW, Convert.ToInt32(remH / 3.0));
            DrawText(ref g, "DESCRIPTION", picRect, 5f, StringAlignment.Near, StringAlignment.Center, labelFontSize);
            picRect.X += Convert.ToInt32(rightW/5.0);
            DrawText(ref g, tag.sDesc, picRect, 5, StringAlignment.Near, StringAlignment.Center, normFontSize, true);
            picRect = new Rectangle(leftW + midW + 5, Convert.ToInt32(topH + smallH + remH * 4 / 6.0), rightW, Convert.ToInt32(remH / 6.0));

            string strCount = "({0} heads)";
            DrawText(ref g, string.Format(strCount, (object)tag.getHeadCount()), picRect, 5f, StringAlignment.Near,
                StringAlignment.Center, infoFontSize);

            // OUTGOING
            picRect = new Rectangle(leftW + midW + 5, Convert.ToInt32(topH + smallH + remH * 5 / 6.0),
                Convert.ToInt32(rightW*0.4), Convert.ToInt32(remH / 6.0));
            DrawText(ref g, "DWG. NO:", picRect, 5f, StringAlignment.Near, StringAlignment.Center, infoFontSize);
            picRect.X += Convert.ToInt32(picRect.Width/4.0);
            picRect.Width -= Convert.ToInt32(picRect.Width/4.0);
            DrawText(ref g, "AI-" + bomPart, picRect, 5f, StringAlignment.Far, StringAlignment.Center, labelFontSize, true);

            picRect = new Rectangle(Convert.ToInt32(leftW + midW + 5 + rightW*0.4), Convert.ToInt32(topH + smallH + remH * 5 / 6.0),
                Convert.ToInt32(rightW*0.26), Convert.ToInt32(remH / 6.0));
            DrawText(ref g, "Release date:", picRect, 5f, StringAlignment.Near, StringAlignment.Center, infoFontSize);
            picRect.X += Convert.ToInt32(picRect.Width/3.0);
            picRect.Width -= Convert.ToInt32(picRect.Width/3.0);
            DrawText(ref g, tag.dRelease, picRect, 5, StringAlignment.Far, StringAlignment.Center, labelFontSize, true);

            picRect = new Rectangle(Convert.ToInt32(leftW + midW + 5 + rightW*0.66),
                Convert.ToInt32(topH + smallH + remH * 5 / 6.0), Convert.ToInt32(rightW*0.26), Convert.ToInt32(remH / 6.0));
            DrawText(ref g, "Revision date:", picRect, 5f, StringAlignment.Near, StringAlignment.Center,
                infoFontSize);
            picRect.X += Convert.ToInt32(picRect.Width/3.0);
            picRect.Width -= Convert.ToInt32(picRect.Width/3.0);
            DrawText(ref g, tag.dRevision, picRect, 5, StringAlignment.Far, StringAlignment.Center, labelFontSize, true);

            picRect = new Rectangle(Convert.ToInt32(leftW + midW + 5 + rightW*0.92), Convert.ToInt32(topH + smallH + remH * 2 / 3.0),
                Convert.ToInt32(rightW*0.08), Convert.ToInt32(remH / 3.0));
            DrawText(ref g, "REV" + Environment.NewLine + " ", picRect, 5f, StringAlignment.Center, StringAlignment.Center,
                infoFontSize);
            picRect.Y += Convert.ToInt32(remH / 6.0);
            picRect.Height -= Convert.ToInt32(remH / 6.0);
            DrawText(ref g, tag.sRevision, picRect, 5, StringAlignment.Center, StringAlignment.Center, normFontSize, true);

            // Save Image
            if (!string.IsNullOrEmpty(PNGfileName))
            {
                // Any existing file is deleted before the image is saved as PNG.
                if (File.Exists(PNGfileName))
                {
                    File.Delete(PNGfileName);
                }

                bmp.Save(PNGfileName, System.Drawing.Imaging.ImageFormat.Png);
            }

            // The returned bitmap belongs to the caller.
            blackPen.Dispose();
            stringFormat.Dispose();
            return bmp;
        }

        /// <summary>
        /// Draws str in bounds using the shared stringFormat and blackPen. The box is drawn unless
        /// bOmitBox is set, then the text is inset by margin on each side in a new Arial font of
        /// fontSize pixels. With bSpaceVertically, the text is split on '\n' and each line is drawn
        /// (height + margin) / lineCount lower. For example, six lines in a 197-high area step by
        /// 34.
        /// </summary>
        private void DrawText(ref Graphics g, string str, Rectangle bounds, float margin, StringAlignment align,
            StringAlignment valign, float fontSize, bool bOmitBox = false, bool bSpaceVertically = false)
        {
            stringFormat.Alignment = align;
            stringFormat.LineAlignment = valign;
            if (!bOmitBox)
            {
                g.DrawRectangle(blackPen, bounds);
            }

            bounds.X += Convert.ToInt32(margin);
            bounds.Width -= Convert.ToInt32(margin*2);
            bounds.Y += Convert.ToInt32(margin);
            bounds.Height -= Convert.ToInt32(margin*2);
            fntStyle = new Font("Arial", fontSize, FontStyle.Regular, GraphicsUnit.Pixel);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            if (bSpaceVertically)
            {
                float nextY = (bounds.Height + margin)/str.Split(new char[] {Convert.ToChar("\n")}).Length;
                foreach (string sTerm in str.Split(new char[] {Convert.ToChar("\n")}))
                {
                    // Each line is drawn into the whole remaining rectangle, and the Y step alone
                    // spaces the lines. Any "\r" left from Environment.NewLine is stripped.
                    g.DrawString(sTerm.Replace("\r", "").Replace("\n", ""), fntStyle, Brushes.Black, bounds, stringFormat);
                    bounds.Y += Convert.ToInt32(nextY);
                }
            }
            else
            {
                g.DrawString(str, fntStyle, Brushes.Black, bounds, stringFormat);
            }
        }

        /// <summary>
        /// One BOM line: a grid line number assigned after sorting, a quantity that may be
        /// fractional or negative, a part ID and a quoted description.
        /// </summary>
        private class BomEntry
        {
            public int line;
            public decimal qty;
            public string part;
            public string desc;

            public BomEntry(decimal Qty, string Part, string Desc)
            {
                qty = Qty;
                part = Part;
                desc = Desc;
            }

            /// <summary>
            /// True for the labour and total marker rows, which WriteTabDelimitedFile leaves out of
            /// the export.
            /// </summary>
            public bool IsSpecialEntry()
            {
                return (desc == LABOUR_DESCRIPTION || desc == TOTAL_DESCRIPTION);
            }

            /// <summary>
            /// The cost is qty times the unit price when the cost table is valid and lists the
            /// part; otherwise it is −1. InsertDataGridViewTotal treats that −1 as a marker that
            /// the total is invalid.
            /// </summary>
            public object[] ToArray()
            {
                decimal itemCost = -1;
                if ((Utilities.costs?.IsValid() ?? false) && Utilities.costs.costs.ContainsKey(part))
                {
                    itemCost = qty * Utilities.costs.costs[part];
                }

                return new object[] { line, qty, part, desc, itemCost };
            }
        }
        /// <summary>
        /// One row of the internal wire table: the length that GetWireID compares against, with its
        /// part ID and description.
        /// </summary>
        private class WireStruct
        {
            public int length;
            public string part;
            public string desc;

            public WireStruct(int Length, string PartNo, string Description)
            {
                length = Length;
                part = PartNo;
                desc = Description;
            }

            /// <summary>
            /// Returns the part ID and description in the order that AddUnique expects.
            /// </summary>
            public string[] WireArray()
            {
                return new string[] { part, desc };
            }
        }
    }
}
