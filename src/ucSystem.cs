/*
 * Runs the system view of a multi-device project. A diagram shows each device page as a movable
 * thumbnail over a vehicle picture. Right-hand tabs hold a connectors document, a combined
 * flash-pattern list, and per-page notes with attached PDF files. InitialiseSystemTab must run
 * first: it takes a snapshot of the pages, builds the background and device shapes, the notes
 * editors and the connectors document, and binds the pattern list. GetDocument builds all report
 * content from those same pages and refills the shared pinConnectorsCollection and singleLightbar
 * fields; the connectors tab, Print and Export each load its result. Shape, notes and document
 * edits raise SomethingChanged, and temp copies of opened PDFs are deleted when the control is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Diagrams;
using Telerik.WinForms.Documents.FormatProviders.Html;
using Telerik.WinForms.Documents.FormatProviders.OpenXml.Docx;
using Telerik.WinForms.Documents.FormatProviders.Pdf;
using Telerik.WinForms.Documents.Model;
using Telerik.Windows.Diagrams.Core;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace RenveLix
{
    /// <summary>
    /// The control expects to sit on a frmMain. InitialiseSystemTab casts ParentForm to that type
    /// and stores it, and later handlers read parentForm, Pages and _Background. So
    /// InitialiseSystemTab must be called after the control is placed on that form and before any
    /// right-click, print or export.
    /// </summary>
    public class ucSystem : UserControl
    {
        /// <summary>
        /// Grid step in diagram units. SnapNumber rounds every position and size to a multiple of
        /// it, the diagram's own snapping uses it, and the notes panel reuses it as a side margin
        /// and minimum height.
        /// </summary>
        private const int DRAWING_GRID_SIZE = 10;
        private const double NORMALFONTSIZE = 14d;
        private const float OBJECTFONTSIZE = 12f;
        /// <summary>
        /// Margin on every side of each report section. RedoTableSizing subtracts it twice from the
        /// page width so tables span the space between the margins.
        /// </summary>
        private const int PAGEMARGIN = 8;
        /// <summary>
        /// Target width in pixels for device pictures placed beside pin tables.
        /// GetStandardWidthImage scales the height by the same factor, so a 654x200 bitmap becomes
        /// 327x100.
        /// </summary>
        private const int STANDARD_IMAGE_WIDTH = 327;
        /// <summary>
        /// Step added to or taken from the connectors editor's scale factor by its context menu, so
        /// three zoom-ins from 1.0 give 1.6.
        /// </summary>
        private const float ZOOMFACTOR = 0.2f;
        private const int OBJECT_BORDER_WIDTH = 1;
        /// <summary>
        /// Border width used only while more than one shape is selected; see
        /// RdVehicle_SelectionChanged.
        /// </summary>
        private const int SELECT_BORDER_WIDTH = 3;

        /// <summary>
        /// Paths of PDF copies written to the temp folder by OpenStoredItem. ucDisposed tries to
        /// delete each one. Opening the same item twice adds its path twice.
        /// </summary>
        private readonly List<string> tempFileList;
        /// <summary>
        /// Pattern rows of every page joined for the Patterns list, with a marker row before each
        /// page that has patterns. Rebuilt by InitialiseSystemTab and rebound by RefreshPatterns.
        /// </summary>
        private BindingList<PatternData> combinedData;
        /// <summary>
        /// Snapshot of the host page view's pages taken by InitialiseSystemTab. Pages[0] is read as
        /// the system project, and Print and Export reuse this list, so pages added later are only
        /// seen after the tab is initialised again.
        /// </summary>
        private List<RadPageViewPage> Pages;
        /// <summary>
        /// Flat list of connector rows, replaced on each GetDocument call. For each device it holds
        /// a title row (Index -2), a heading row (-1), then one row per pin. The CSV export writes
        /// whatever the last call left here.
        /// </summary>
        private BindingList<PinConnector> pinConnectorsCollection;
        /// <summary>
        /// Last picture given to ChangeBackground, kept so that a call with null redraws the same
        /// picture.
        /// </summary>
        private Image _backgroundImage;
        /// <summary>
        /// Cache behind SizeA4. The type's default value means it has not been worked out yet.
        /// </summary>
        private Telerik.WinControls.RichTextEditor.UI.Size _SizeA4;
        private frmMain parentForm;

        private Telerik.WinControls.UI.SplitPanel SplitPanel15;
        private Telerik.WinControls.UI.SplitPanel SplitPanel16;
        protected internal Telerik.WinControls.UI.RadListView rlvPatterns;
        protected internal Telerik.WinControls.UI.RadSplitContainer rscContainerSystem;
        protected internal Telerik.WinControls.UI.RadDiagram rdVehicle;
        private Telerik.WinControls.UI.RadPageView rpvRHS;
        private Telerik.WinControls.UI.RadPageViewPage rpvpTable;
        private Telerik.WinControls.UI.RadPageViewPage rpvpDocuments;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer1;
        private Telerik.WinControls.UI.SplitPanel spLHSpanel;
        private Telerik.WinControls.UI.SplitPanel spRHSpanel;
        private System.Windows.Forms.Button btRemoveDocument;
        private System.Windows.Forms.Button btAddDocument;
        private System.Windows.Forms.ListView LvwDocs;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btOpenDocument;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ContextMenuStrip cmsImage;
        private System.Windows.Forms.ToolStripMenuItem zoomToFitToolStripMenuItem;
        private Telerik.WinControls.UI.RadPageViewPage rpvConnectors;
        private System.Windows.Forms.ContextMenuStrip cmsConnectors;
        private System.Windows.Forms.ToolStripMenuItem resetZoomLevelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
        private System.Windows.Forms.Panel panNotes;
        private System.Windows.Forms.ToolStripMenuItem addLEDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;

        /// <summary>
        /// A4 page size used for every report section. It is the first A4 paper listed by the
        /// default printer, or the editor's built-in A4 size when the printer lists none. The value
        /// is worked out once and cached, so a later change of printer is not picked up.
        /// </summary>
        private Telerik.WinControls.RichTextEditor.UI.Size SizeA4
        {
            get
            {
                // A non-default cached value is returned at once; only the first call queries the
                // printer settings.
                if (_SizeA4 != default(Telerik.WinControls.RichTextEditor.UI.Size)) return _SizeA4;

                PrinterSettings printSettings = new PrinterSettings();
                PaperSize printerPaperSize = printSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(size => size.Kind == PaperKind.A4);
                if (printerPaperSize == null)
                    _SizeA4 = PaperTypeConverter.ToSize(PaperTypes.A4);
                else
                    _SizeA4 = new Telerik.WinControls.RichTextEditor.UI.Size(printerPaperSize.Width, printerPaperSize.Height);
                return _SizeA4;
            }
        }

        /// <summary>
        /// Set at the very end of InitialiseSystemTab, so it tells other code whether the tab has
        /// been loaded.
        /// </summary>
        public bool initialised = false;
        /// <summary>
        /// Six labels matching the six PinConnector text fields in order. Only the CSV output uses
        /// them, because GetTableRow writes its own heading cells. The empty third entry leaves the
        /// first mode column unlabelled, giving "Pin,Name,,Mode,Function,Comments".
        /// </summary>
        private readonly string[] headings = new string[] { "Pin", "Name", "", "Mode", "Function", "Comments" };
        /// <summary>
        /// Read-only editor created in code and docked into the Connectors page. It shows the
        /// connections document. Print and Export also borrow it: they swap in their own document
        /// and put the shown one back afterwards.
        /// </summary>
        private readonly RadRichTextEditor rteConnectors = new RadRichTextEditor();
        /// <summary>
        /// Prefix of every heading written by GetImageParagraph. InitialiseSystemTab and Print
        /// refresh it from the page view's Tag.
        /// </summary>
        private string projectTitle = "";
        /// <summary>
        /// Written by every GetDocument call. It is true only when one lightbar page is printed on
        /// its own, which turns that page landscape and stops its picture being rotated. Print
        /// reads it after GetDocument to choose landscape paper.
        /// </summary>
        private bool singleLightbar = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wires designer controls to their handlers and prepares the parts that need no project
        /// data; project data is loaded later by InitialiseSystemTab.
        /// </summary>
        public ucSystem()
        {
            InitializeComponent();

            // Replaces the first entry of the diagram's tool list with CustomPanningTool, so a
            // drag that starts on the background picture still pans the view. Index 0 is taken to
            // be the panning tool.
            if (rdVehicle.ServiceLocator.GetService<IToolService>() is ToolService tool)
                tool.ToolList[0] = new CustomPanningTool();

            rteConnectors.Parent = rpvConnectors;
            rteConnectors.Dock = DockStyle.Fill;
            rteConnectors.ContextMenuStrip = cmsConnectors;

            rteConnectors.ShowItemToolTips = false;
            rteConnectors.EnableAnalytics = false;
            rteConnectors.Focusable = true;
            rteConnectors.IsContextMenuEnabled = false;
            // The document is generated output, so editing and the editor's own menus are turned
            // off; the only context menu is cmsConnectors, for zooming.
            rteConnectors.IsReadOnly = true;
            rteConnectors.IsSelectionMiniToolBarEnabled = false;
            rteConnectors.DocumentInheritsDefaultStyleSettings = true;
            rteConnectors.Click += RteConnectors_Click;
            // Any resize of the editor re-applies the table column widths through RedoTableSizing.
            rteConnectors.Resize += RteConnectors_Resize;
            btAddDocument.Click += BtnAddDocument_Click;
            btRemoveDocument.Click += BtnRemoveDocument_Click;
            deleteToolStripMenuItem.Click += DeleteToolStripMenuItem_Click;
            rdVehicle.ShapeDoubleClicked += RdVehicle_ShapeDoubleClicked;
            rdVehicle.ShapeClicked += RdVehicle_ShapeClicked;
            rdVehicle.MouseDown += RdVehicle_MouseDown;
            rdVehicle.ZoomChanged += RdVehicle_ZoomChanged;
            rdVehicle.SelectionChanged += RdVehicle_SelectionChanged;
            LvwDocs.AllowDrop = true;
            LvwDocs.DragDrop += LvwDocs_DragDrop;
            LvwDocs.DragEnter += LvwDocs_DragEnter;
            LvwDocs.MouseDoubleClick += LvwDocs_MouseDoubleClick;
            LvwDocs.SelectedIndexChanged += LvwDocs_SelectedIndexChanged;
            panNotes.Resize += PanNotes_Resize;
            btOpenDocument.Click += BtnOpenDocument_Click;

            // Hidden text box inside the diagram that shows the zoom percentage.
            // RdVehicle_ZoomChanged shows it and restarts ZoomTimer. The timer callback runs on a
            // pool thread and hides the box through Invoke about one second after the last zoom
            // change.
            TextBox tb = new TextBox
            {
                Visible = false
            };
            tb.Parent = rdVehicle;
            ZoomTextBox = tb;
            ZoomTimer = new System.Threading.Timer(_ =>
            {
                if (ZoomTextBox.InvokeRequired)
                    ZoomTextBox.Invoke(new Action(() => ZoomTextBox.Visible = false));
            });

            // Every plain menu item of cmsConnectors is sent to one handler, which tells the items
            // apart by reference.
            foreach (var item in cmsConnectors.Items)
            {
                if (item is ToolStripMenuItem tsmi)
                    tsmi.Click += ConnectorsContextMenuItem_Click;
            }

            Disposed += ucDisposed;
            tempFileList = new List<string>();

            // Adds one "Add LED" sub-item per LED colour, skipping the value 0, which
            // AddCustomObject treats as text. The leading & makes the first letter the item's
            // keyboard shortcut, and the Tag carries the colour back to NewLEDMenuItem_Click.
            foreach (var LED in Enum.GetValues(typeof(Serialise.SystemFileType.LEDColours)))
            {
                if ((int)(Serialise.SystemFileType.LEDColours)LED != 0)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem
                    {
                        Text = "&" + LED.ToString(),
                        Tag = LED
                    };
                    item.Click += NewLEDMenuItem_Click;
                    addLEDToolStripMenuItem.DropDownItems.Add(item);
                }
            }
            addTextToolStripMenuItem.Click += AddTextToolStripMenuItem_Click;
            // Overrides the designer's choice of the Notes page, so the first page, Connectors, is
            // shown at start.
            rpvRHS.SelectedPage = rpvRHS.Pages[0];
        }

        /// <summary>
        /// Resize and rotate handles are allowed only when exactly one item is selected. Every
        /// shape except the background is then restyled. Selected shapes in a multiple selection
        /// get a thick yellow border; all others get a black border that is 1 px on white-filled
        /// shapes and 0 px otherwise.
        /// </summary>
        private void RdVehicle_SelectionChanged(object sender, EventArgs e)
        {
            rdVehicle.IsResizingEnabled = rdVehicle.SelectedItems.Count() == 1;
            rdVehicle.IsRotationEnabled = rdVehicle.SelectedItems.Count() == 1;

            rdVehicle.Shapes.ToList().ForEach(x =>
            {
                if (x is RadDiagramShape y && !y.Equals(_Background))
                {
                    if (y.IsSelected && rdVehicle.SelectedItems.Count() > 1)
                    {
                        y.BorderBrush = Brushes.Yellow;
                        y.BorderThickness = new Padding(SELECT_BORDER_WIDTH);
                        y.DrawBorder = false; // because it doesn't work around the corners
                    }
                    else
                    {
                        y.BorderBrush = Brushes.Black;
                        y.BorderThickness = y.BackColor == Color.White ? new Padding(OBJECT_BORDER_WIDTH) : new Padding(0);
                        y.DrawBorder = false;
                    }
                }
            });
        }

        /// <summary>
        /// Rounds the zoom to one decimal before showing it. For example, three steps of the 1.1
        /// scale factor give 1.331, which is set to 1.3 and shown as "Zoom: 130%".
        /// </summary>
        private void RdVehicle_ZoomChanged(object sender, DiagramZoomEventArgs e)
        {
            rdVehicle.Zoom = Math.Round(rdVehicle.Zoom, 1);
            ZoomTextBox.Text = $"Zoom: {rdVehicle.Zoom * 100:0}%";
            ZoomTextBox.Visible = true;
            RestartZoomTimer();
        }

        private readonly TextBox ZoomTextBox;
        private readonly System.Threading.Timer ZoomTimer;
        /// <summary>
        /// Change with a one-second due time moves the next callback to a full second after the
        /// latest zoom, so the label stays visible while zooming goes on.
        /// </summary>
        private void RestartZoomTimer()
        {
            ZoomTimer.Change(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Raised for each user edit: moving or resizing a thumbnail, adding or deleting objects,
        /// notes text, entering text edit mode, and adding or removing attached documents. The
        /// handlers invoke it directly, so a subscriber must be attached before the user can edit.
        /// </summary>
        public event EventHandler SomethingChanged;
        /// <summary>
        /// Fixed shape holding the vehicle picture. It is added to the diagram before any other
        /// shape, so it sits at index 0. Restyling, caption updates and panning hit tests all skip
        /// it.
        /// </summary>
        private RadDiagramShape _Background;
        #region "Public functions"
        /// <summary>
        /// Fits the picture into a 680x971 area inside an 800x1142 white canvas, 60 px from the
        /// left and 85 px from the top, and sets that canvas as the background shape's image.
        /// Pictures wider than 0.7 of their height are fitted to 680 wide, others to 971 high. For
        /// 1600x1200: scale 0.425 gives 680x510, offsets 0 and 230, drawn at (60,315). For
        /// 600x1000: scale 0.971 gives 582x971, drawn at (109,85). A null argument reuses the
        /// previous picture, and the method does nothing until InitialiseSystemTab has created the
        /// shape.
        /// </summary>
        public void ChangeBackground(Image bg)
        {
            if (_Background == null) return;
            if (bg != null) _backgroundImage = bg;

            // the following scales the image to a standard size for printing purposes
            // vehicle images are always 680mm wide
            // keypad images are different, but always portrait (which seems odd)
            // 71 px is approximately 6 inches and is the same pixels per mm from the vehicle images (@327px for 27.25in)
            float scaleFactor = _backgroundImage.Width / ((float)_backgroundImage.Height) > 0.7f ? 680 / (float)_backgroundImage.Width : 971 / (float)_backgroundImage.Height;
            int resizedWidth = (int)(_backgroundImage.Width * scaleFactor);
            int resizedHeight = (int)(_backgroundImage.Height * scaleFactor);

            int offsetX = (680 - resizedWidth) / 2;
            int offsetY = (971 - resizedHeight) / 2;

            Bitmap printableImage = new Bitmap(800, 1142); // canvas is 10 px bigger because 5px margins
            Rectangle destinationRect = new Rectangle(60 + offsetX, 85 + offsetY, resizedWidth,resizedHeight);
            using (var graphicsPath = Graphics.FromImage(printableImage))
            {
                graphicsPath.FillRectangle(Brushes.White, 0, 0, printableImage.Width, printableImage.Height); // fill white

                // SourceCopy writes the picture's pixels unchanged, alpha included, over the white
                // fill inside the destination rectangle.
                graphicsPath.CompositingMode = CompositingMode.SourceCopy;
                graphicsPath.CompositingQuality = CompositingQuality.HighQuality;
                graphicsPath.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphicsPath.SmoothingMode = SmoothingMode.HighQuality;
                graphicsPath.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (ImageAttributes wrapMode = new ImageAttributes())
                {
                    // TileFlipXY mirrors the edge pixels for the bicubic filter, so sampling past
                    // the picture's edge does not draw a faint border around it.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphicsPath.DrawImage(_backgroundImage, destinationRect, 0, 0, _backgroundImage.Width, _backgroundImage.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }
            _Background.DiagramShapeElement.Image = printableImage;
            _Background.Width = 800;
            _Background.Height = 1142;
            _Background.DrawBorder = true;
        }

        /// <summary>
        /// Takes a percentage and stores a 0 to 1 fraction, so 50 becomes 0.5. GetOpacity returns
        /// the fraction, not the percentage.
        /// </summary>
        public void ChangeBackgroundOpacity(double newOpacity)
        {
            _Background.DiagramShapeElement.ImageOpacity = newOpacity / 100;
        }

        public double GetOpacity()
        {
            return _Background.DiagramShapeElement.ImageOpacity;
        }

        /// <summary>
        /// Current width of the left (diagram) panel. InitialiseSystemTab restores this width from
        /// the project's splitterDistance.
        /// </summary>
        public int GetSplitterDistance()
        {
            return rscContainerSystem.SplitPanels[0].SizeInfo.AbsoluteSize.Width;
        }

        /// <summary>
        /// Takes the file name held in the page view's Tag without folder or extension, so a tag
        /// ending in "Fleet.sys" gives "Fleet". A missing tag gives an empty name, which becomes
        /// "New Project".
        /// </summary>
        private string GetProjectTitle(RadPageView PagesControl)
        {
            string Title = Path.GetFileNameWithoutExtension(Convert.ToString(PagesControl.Tag));
            if (String.IsNullOrEmpty(Title)) Title = "New Project";
            return Title;
        }

        /// <summary>
        /// Loads a project into the control; PagesControl.Pages[0] must carry the SystemFileType.
        /// The steps run in this order: the PDF list, diagram settings, the background shape, the
        /// split sizes, one thumbnail per page, custom LEDs and text, the notes editors, the
        /// connectors document and the pattern list. The background is added first so it stays
        /// underneath at index 0. The delete rule in RdVehicle_ShapeClicked depends on this order
        /// of adding shapes.
        /// </summary>
        public void InitialiseSystemTab(RadPageView PagesControl, Image BackgroundImage)
        {
            Pages = PagesControl.Pages.ToList();
            projectTitle = GetProjectTitle(PagesControl);
            Serialise.SystemFileType systemProject = Pages[0].Tag as Serialise.SystemFileType;
            parentForm = (frmMain)ParentForm;

            // Sets the parent form's toolbar for this view and hides its guide and arrow-channel
            // buttons.
            parentForm.adjustContextButtonVisibility(false, true, false, true);
            parentForm.tsbGuide.Visible = false;
            parentForm.tsbArrowChannels.Visible = false;

            // In read-only mode the Documents page is disabled, and diagram editing and selection
            // are turned off below.
            rpvpDocuments.Enabled = !parentForm.IsReadOnlyMode;

            LvwDocs.Items.Clear();
            foreach (Serialise.SystemFileType.PDFDocument document in systemProject.PDFDocuments)
            {
                ListViewItem item = new ListViewItem(document.Title)
                {
                    Tag = document.Data
                };
                LvwDocs.Items.Add(item);
            }

            // Clearing the diagram drops the shapes of any earlier load, so repeated calls do not
            // stack copies.
            rdVehicle.Items.Clear();
            rdVehicle.DiagramElement.IsBackgroundSurfaceVisible = false;
            rdVehicle.DiagramElement.IsSettingsPaneEnabled = false;
            rdVehicle.IsSnapToGridEnabled = true;
            rdVehicle.IsSnapToItemsEnabled = false;
            rdVehicle.IsInformationAdornerVisible = true;
            rdVehicle.SnapX = rdVehicle.SnapY = DRAWING_GRID_SIZE;
            rdVehicle.IsEditable = !parentForm.IsReadOnlyMode;
            rdVehicle.SelectionMode = parentForm.IsReadOnlyMode ? Telerik.Windows.Diagrams.Core.SelectionMode.None : Telerik.Windows.Diagrams.Core.SelectionMode.Extended;
            
            rdVehicle.BackgroundPageGrid.Visibility = ElementVisibility.Hidden;
            rdVehicle.ActiveTool = MouseTool.PanTool;

            // DiagramConstants is set through its type, so these rotation and zoom limits apply to
            // every diagram in the process, not just this one.
            DiagramConstants.RotationAngleSnap = 15;
            DiagramConstants.MinimumZoom = 0.5;
            DiagramConstants.MaximumZoom = 2.5;
            DiagramConstants.ZoomScaleFactor = 1.1f;

            // The background cannot be moved, resized, rotated, focused or hit, so clicks and
            // drags reach the diagram instead. CustomPanningTool recognises it by its Name.
            _Background = new RadDiagramShape() {
                Name = "BackgroundImage",
                IsConnectorsManipulationEnabled = false,
                IsRotationEnabled = false,
                IsResizingEnabled = false,
                IsDraggingEnabled = false,
                CaptureOnMouseDown = false,
                IsEnabled = false,
                IsFocusable = false,
                IsHitTestVisible = false,
                ShouldHandleMouseInput = false,
                Shape = new RoundRectShape(0)
            };
            // ChangeBackground runs before AddShape, so the shape already has its 800x1142 size.
            // CreateNewImageObject then uses that size as the largest a device thumbnail may be.
            ChangeBackground(BackgroundImage);
            // The project stores opacity as a fraction while ChangeBackgroundOpacity takes a
            // percentage, hence the multiplication by 100.
            ChangeBackgroundOpacity(systemProject.VehicleOpacity * 100);
            rdVehicle.AddShape(_Background);

            // Caps the restored left panel at two thirds of the container using integer
            // arithmetic. A width of 1049 gives 1049*2/3 = 699, so a saved 800 becomes 699 and is
            // written back to the project.
            if (systemProject.splitterDistance > rscContainerSystem.Width * 2/3) systemProject.splitterDistance = rscContainerSystem.Width * 2/3;
            rscContainerSystem.SplitPanels[0].SizeInfo.AbsoluteSize = new Size(systemProject.splitterDistance, 0);
            AdjustButtonEnableds();
            this.spRHSpanel.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.spRHSpanel.SizeInfo.AbsoluteSize = new Size(250, 0);

            // PerformClick runs ZoomToFitToolStripMenuItem_Click as if it were chosen from the
            // menu. The zoom label this raises is hidden on the next line.
            zoomToFitToolStripMenuItem.PerformClick();

            ZoomTextBox.Visible = false;

            // Each page with patterns adds a marker row, with the page title as FunctionString and
            // 65535 as FunctionID, followed by its own pattern rows, so the list reads as one
            // block per page.
            combinedData = new BindingList<PatternData>();

            panNotes.Controls.Clear();
            Pages.ForEach(page =>
            {
                Serialise.BaseFileType targetObject = page.Tag as Serialise.BaseFileType;
                CreateNewImageObject(targetObject, page.Text);
                if (targetObject.sessionPatternData?.Count > 0)
                {
                    combinedData.Add(new PatternData() { FunctionString = page.Text, FunctionID = 65535 });
                    combinedData.AddRange(targetObject.sessionPatternData);
                }
            });
            // Custom objects are added after every page thumbnail, so their diagram indices come
            // after the thumbnails'; RdVehicle_ShapeClicked relies on this.
            systemProject.CustomLEDs.ForEach(cl => AddCustomObject(cl));

            // Pages are visited last to first because each notes pair is docked to the top.
            // WinForms docks the most recently added control first, so the first page ends up at
            // the top of the panel.
            for (int i = Pages.Count - 1; i >= 0; i--)
            {
                CreatePageNotes(Pages[i]);
            }

            //use the pin configs from all the bars to create connectors
            rteConnectors.Document = GetDocument(Pages, false, false, true, false, false, false, false);

            rlvPatterns.Items.Clear();
            rlvPatterns.DataSource = combinedData;

            // Column widths are applied through an editor that holds the document, so sizing must
            // come after the document is assigned.
            this.RedoTableSizing(rteConnectors);
            // Runs the handler directly so the order button matches the shown page. When the
            // constructor selected the page, ParentForm was still null and the handler did
            // nothing.
            RpvRHS_SelectedPageChanged(new object(), EventArgs.Empty);
            initialised = true;
        }

        /// <summary>
        /// Scales src to fit inside maxWidth x maxHeight, keeping its aspect ratio by using the
        /// smaller of the two ratios. Without enlarge, the limits are first cut down to the source
        /// size, so pictures never grow. For example, 1000x500 into 300x300 uses min(0.3, 0.6) and
        /// gives 300x150, while 200x100 into 300x300 stays 200x100.
        /// </summary>
        public Telerik.WinControls.RichTextEditor.UI.Size ResizeKeepAspect(System.Drawing.Size src, int maxWidth, int maxHeight, bool enlarge = false)
        {
            maxWidth = enlarge ? maxWidth : Math.Min(maxWidth, src.Width);
            maxHeight = enlarge ? maxHeight : Math.Min(maxHeight, src.Height);

            decimal rnd = Math.Min(maxWidth / (decimal)src.Width, maxHeight / (decimal)src.Height);
            return new Telerik.WinControls.RichTextEditor.UI.Size((int)Math.Round(src.Width * rnd), (int)Math.Round(src.Height * rnd));
        }

        /// <summary>
        /// Each temp file is deleted inside its own try, so one locked file, such as a PDF still
        /// open in a viewer, does not stop the others. Failures are only written to the console.
        /// </summary>
        public void ucDisposed(object sender, EventArgs e)
        {
            foreach (string fileName in tempFileList)
            {
                try
                {
                    if (File.Exists(fileName))
                        File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Rebuilds each thumbnail's caption from the title kept in its element Tag. The first
        /// three characters are taken as the address and the text from index 4 on as the name. For
        /// "1A2 Roof", both flags give "1A2 Roof", address only gives "1A2", and name only gives "
        /// Roof". Titles starting "000", which CreateNewImageObject gives to S21 bars, never show
        /// an address. Shapes whose element Tag is empty keep their text.
        /// </summary>
        public void UpdateThumbnailText(bool ShowAddress, bool ShowName)
        {
            rdVehicle.Shapes.ToList().ForEach(x =>
            {
                if (x is RadDiagramShape y && !y.Equals(_Background))
                {
                    RadItem item = y.DiagramShapeElement;
                     
                    string oldText = item.Tag?.ToString();
                    if (!string.IsNullOrEmpty(oldText))
                    {
                        item.Text = (ShowAddress && !oldText.StartsWith("000") ? oldText.Substring(0, 3) : "") + (ShowName ? " " : "");
                        if (ShowName) item.Text += oldText.Substring(4);
                    }
                }
            });
        }

        /// <summary>
        /// Builds a report from the given pages in a fixed section order: the vehicle layout, one
        /// section per lightbar picture, then a closing section with connections, patterns, notes
        /// and signature boxes. The closing section is left out when it is empty. Callers also rely
        /// on two side effects. pinConnectorsCollection is rebuilt from the pages' pin
        /// configurations even when connections are not included. singleLightbar is recalculated,
        /// and Print reads it afterwards to choose landscape.
        /// </summary>
        internal RadDocument GetDocument(List<RadPageViewPage> Pages, bool includeVehicle, bool includeLightbars, bool includeConnections, bool includePatterns, bool includeKeypadPatterns, bool includeSignatures, bool includeNotes)
        {
            //rebuild the connectors
            pinConnectorsCollection = new BindingList<PinConnector>();
            List<Block> lightbarParagraphs = new List<Block>();
            bool reducedSPLWarning = false;

            // singleLightbar is true only for one lightbar page with vehicle, connections,
            // patterns and notes all off; keypad patterns and signatures do not affect it.
            RadDocument document = new RadDocument();

            // only want single page per pattern
            singleLightbar = includeLightbars && Pages.Count == 1 && !includeVehicle && !includeConnections && !includePatterns && !includeNotes;

            //find pin configs for bar pages, pattern table data for all pages
            foreach (RadPageViewPage p in Pages)
            {
                Serialise.BaseFileType targetObject = p.Tag as Serialise.BaseFileType;
                // Device types add different content. Pursuit and S21 bars add only a picture.
                // Vantage bars add a picture and pins. Keypads add pins with their keypad image.
                // Sirens and switches add pins with no picture. Any other type adds pins only when
                // it has some. Each bar picture is drawn by creating that device's own control,
                // loading the page data into it and taking its print drawing.
                switch (targetObject.FileType)
                {
                    case "v2pursuit":
                        if (!includeLightbars) break;
                        using (ucPursuit thisPursuit = new ucPursuit())
                        {
                            thisPursuit.initVals(frmMain.defaultPursuitSettings, targetObject as Serialise.PursuitFileType);
                            using (Bitmap BarImg = new Bitmap(thisPursuit.getPrintDrawing()))
                            {
                                // A lone lightbar fills a landscape page, so the page size is
                                // passed with height and width swapped. In a larger report the
                                // drawing is turned 90 degrees to fit a portrait page instead. Its
                                // heading is the HCID in three hex digits followed by the tab
                                // title, so HCID 26 gives "01A".
                                if(singleLightbar)
                                    lightbarParagraphs.Add(GetImageParagraph("", new Telerik.WinControls.RichTextEditor.UI.Size(SizeA4.Height, SizeA4.Width), BarImg));
                                else
                                {
                                    BarImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                    lightbarParagraphs.Add(GetImageParagraph(string.Format("{0:X3} {1}", ((Serialise.PursuitFileType)targetObject).HCID, targetObject.getTabTitle()), default, BarImg));
                                }
                            }
                        }
                        break;
                    case "v2vantage":
                        if (includeLightbars)
                        {
                            using (ucVantage thisVantage = new ucVantage())
                            {
                                thisVantage.initVals(frmMain.defaultVantageSettings, targetObject as Serialise.vantageFileType);
                                using (Bitmap BarImg = new Bitmap(thisVantage.getPrintDrawing()))
                                {
                                    if (singleLightbar)
                                        lightbarParagraphs.Add(GetImageParagraph("", new Telerik.WinControls.RichTextEditor.UI.Size(SizeA4.Height, SizeA4.Width), BarImg));
                                    else
                                    {
                                        BarImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        lightbarParagraphs.Add(GetImageParagraph(string.Format("{0:X3} {1}", ((Serialise.vantageFileType)targetObject).hcid, targetObject.getTabTitle()), default, BarImg));
                                    }
                                }
                            }
                        }
                        // The vantage connector picture is the stored system thumbnail, turned 270
                        // degrees and scaled to the standard width.
                        AddNewPinCollection(p.Text, targetObject.PinConfiguration, GetStandardWidthImage(targetObject.systemThumbnailBitmap, RotateFlipType.Rotate270FlipNone));
                        break;
                    case "v2s21":
                        if (!includeLightbars) break;
                        using (ucS21 thisS21 = new ucS21())
                        {
                            thisS21.initVals(targetObject as Serialise.S21FileType, frmMain.defaultS21Settings);
                            using (Bitmap BarImg = new Bitmap(thisS21.getPrintDrawing()))
                            {
                                if (singleLightbar)
                                    lightbarParagraphs.Add(GetImageParagraph("", new Telerik.WinControls.RichTextEditor.UI.Size(SizeA4.Height, SizeA4.Width), BarImg));
                                else
                                {
                                    BarImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                    lightbarParagraphs.Add(GetImageParagraph(string.Format("{0:X3} {1}", ((Serialise.S21FileType)targetObject).hcid, targetObject.getTabTitle()), default, BarImg));
                                }
                            }
                        }
                        break;
                    case "v2keypad":
                        AddNewPinCollection(p.Text, targetObject.PinConfiguration, GetStandardWidthImage(((Serialise.KeypadFileType)targetObject).SelectedKeypadStyle().GetImage()));
                        break;
                    case "v2siren":
                        AddNewPinCollection(p.Text, targetObject.PinConfiguration, null);
                        // One siren with the flag is enough to add the reduced SPL notice after
                        // the signature boxes.
                        if (((Serialise.SirenFileType)targetObject).reducedSPLWarning) reducedSPLWarning = true;
                        break;
                    case "v2switch":
                        AddNewPinCollection(p.Text, targetObject.PinConfiguration, null);
                        break;
                    default: //all the other types have hardwired pins, so pass null as the image
                        if (targetObject.PinConfiguration?.Count > 0) AddNewPinCollection(p.Text, targetObject.PinConfiguration, null);
                        break;
                }
            }

            // Preface is filled below but only added to the document at the end, so it always
            // follows the vehicle and lightbar sections even though it is created first.
            Section Preface = new Section()
            {
                PageSize = SizeA4,
                PageOrientation = PageOrientation.Rotate0,
                PageMargin = new Telerik.WinForms.Documents.Layout.Padding(PAGEMARGIN)
            };

            if (includeVehicle)
            {
                using (Section Vehicle = new Section())
                {
                    Vehicle.PageSize = SizeA4;
                    Vehicle.PageOrientation = PageOrientation.Rotate0;
                    Vehicle.PageMargin = new Telerik.WinForms.Documents.Layout.Padding(PAGEMARGIN);
                    // The layout image is rendered from the live diagram, so it shows the shapes
                    // where they currently sit on screen.
                    Vehicle.Blocks.Add(GetImageParagraph("System Layout", default, new Bitmap(ExportToImage(this.rdVehicle.DiagramElement))));
                    document.Sections.Add(Vehicle);
                }
            }

            if (includeLightbars)
            {
                //Paper Width A4 = 210 but portrait images only work to 160 so centre them
                //Paper Height A4 = 297 but landscape images only work to 252 so centre them
                lightbarParagraphs.ForEach(lightbarParagraph => {
                    using (Section BarSection = new Section())
                    {
                        BarSection.PageSize = SizeA4;
                        BarSection.PageOrientation = singleLightbar ? PageOrientation.Rotate90 : PageOrientation.Rotate0;
                        BarSection.Blocks.Add(lightbarParagraph);
                        document.Sections.Add(BarSection);
                        document.MeasureAndArrangeInDefaultSize();
                        double topMargin = ((singleLightbar ? SizeA4.Width : SizeA4.Height) - lightbarParagraph.FirstLayoutBox.ControlBoundingRectangle.Height) / 2;
                        BarSection.PageMargin = new Telerik.WinForms.Documents.Layout.Padding(PAGEMARGIN, (int)topMargin, PAGEMARGIN, PAGEMARGIN);
                    }
                });
            }

            if (includeConnections)
            {
                Preface.Blocks.Add(GetImageParagraph("Connections"));

                Preface.Blocks.Add(GetImageParagraph("", default, Properties.Resources.C_colour_key));

                //Now write the table

                Table table = new Table()
                {
                    HorizontalAlignment = Telerik.WinForms.Documents.Layout.RadHorizontalAlignment.Center,
                    Tag = "conn",
                    LayoutMode = TableLayoutMode.Fixed,
                    StyleName = RadDocumentDefaultStyles.DefaultTableGridStyleName,
                    CellPadding = new Telerik.WinForms.Documents.Layout.Padding(0),
                    Borders = new TableBorders(new Border(Telerik.WinForms.Documents.Model.BorderStyle.None, Color.Red))
                };

                // Splits the rows into one table per device. Each title row (-2) closes the
                // current table if it has rows and starts a new one with a break row (-3). For two
                // devices with 3 and 2 pins, the first title finds an empty table, so the result
                // is two tables of 6 and 5 rows: break, title, heading, then the pins.
                for (int j = 0; j < pinConnectorsCollection.Count; j++)
                {
                    if (pinConnectorsCollection[j].Index == -2)
                    {
                        if (table.Rows.Count > 0) Preface.Blocks.Add(table);

                        table = new Table()
                        {
                            HorizontalAlignment = Telerik.WinForms.Documents.Layout.RadHorizontalAlignment.Center,
                            Tag = "conn",
                            LayoutMode = TableLayoutMode.Fixed,
                            StyleName = RadDocumentDefaultStyles.DefaultTableGridStyleName,
                            CellPadding = new Telerik.WinForms.Documents.Layout.Padding(0),
                            Borders = new TableBorders(new Border(Telerik.WinForms.Documents.Model.BorderStyle.None, Color.Red))
                        };
                        // stick a 'break' in between sections of the table and its headings
                        table.Rows.Add(new PinConnector("", -3).GetTableRow());
                    }
                    table.Rows.Add(pinConnectorsCollection[j].GetTableRow());
                }
                if (table.Rows.Count > 0) Preface.Blocks.Add(table);

                Preface.Blocks.Add(GetImageParagraph(""));
            }

            if (includePatterns)
            {
                Preface.Blocks.Add(GetImageParagraph("Flash Patterns"));

                Table table = new Table()
                {
                    HorizontalAlignment = Telerik.WinForms.Documents.Layout.RadHorizontalAlignment.Center,
                    Tag = "pattern",
                    StyleName = RadDocumentDefaultStyles.DefaultTableGridStyleName,
                    CellPadding = new Telerik.WinForms.Documents.Layout.Padding(0),
                    Borders = new TableBorders(new Border(Telerik.WinForms.Documents.Model.BorderStyle.None, Color.Red))
                };

                Pages.ForEach(p => {
                    // Pages of the listed file types add their patterns only when keypad patterns
                    // are requested; every other page always adds its patterns.
                    bool isMasterPanel = new string[] { "v2trio", "v2knob", "v2mic", "v2slic", "v2keypad", "v2stc" }.Contains(((Serialise.BaseFileType)p.Tag).FileType);
                    if (!isMasterPanel || (isMasterPanel && includeKeypadPatterns)) table.Rows.AddRange(GetPatternTable(p));
                });

                // catch for where patterns are selected, but only for bar types that don't have patterns, therefore the table is empty
                if (table.Rows.Count > 0)
                {
                    table.LayoutMode = TableLayoutMode.Fixed;
                    Preface.Blocks.Add(table);
                }
            }

            Preface.PageSize = SizeA4;
            Preface.PageOrientation = PageOrientation.Rotate0;
            Preface.PageMargin = new Telerik.WinForms.Documents.Layout.Padding(PAGEMARGIN);

            if (includeNotes)
            {
                try
                {
                    Preface.Blocks.Add(GetImageParagraph((Pages.Count == 1 ? "Device" : "System") + " Notes"));
                    // Only the first page's notes are printed. With one page that is the device,
                    // and the heading then says "Device"; otherwise it says "System".
                    String Notes = (Pages[0].Tag as Serialise.BaseFileType).notes;
                    if (Notes?.Length > 0) Preface.Blocks.Add(GetTextParagraph(Notes));
                }
                catch (Exception e) { Console.WriteLine(e); }
            }

            if (includeSignatures)
            {
                Preface.Blocks.Add(GetImageParagraph("", default, Properties.Resources.sign_boxes));

                if (reducedSPLWarning)
                {
                    Preface.Blocks.Add(GetImageParagraph("", default, Properties.Resources.reduced_SPL));
                }
            }

            // A closing section with no blocks is dropped, so a report without connections,
            // patterns, notes or signatures has no trailing blank page.
            if (Preface.Blocks.Count > 0) document.Sections.Add(Preface);
            return document;
        }
        /// <summary>
        /// Shows the print options dialog and acts on the result. OK with box labels ticked asks
        /// the parent form to print labels. OK without it builds a document and opens a print
        /// preview on A4 portrait paper. Yes exports to a file. Any other result does nothing.
        /// System projects are previewed in rteConnectors, with its shown document restored
        /// afterwards; other types are previewed from a temporary editor holding only the selected
        /// page.
        /// </summary>
        internal void Print(string currentType, RadPageView tcLightbar)
        {
            projectTitle = GetProjectTitle(tcLightbar);
            using (FrmPrint printWindow = new FrmPrint
            {
                fileType = currentType,
                projectTitle = projectTitle,
                pages = tcLightbar
            })
            {
                switch (printWindow.ShowDialog())
                {
                    case DialogResult.OK:
                        if (printWindow.cbBoxLabels.Checked)
                        {
                            ((frmMain)tcLightbar.Parent).InitiatePrintBoxLabel();
                        }
                        else
                        {
                            try
                            {
                                PrinterSettings printSettings = new PrinterSettings();
                                RadPrintDocument printDocument = new RadPrintDocument();

                                //for new install of win10, the default was an A5 page format for this document, so this logic is sound, albeit a bit artificial
                                PaperSize printerPaperSize = printSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(size => size.Kind == PaperKind.A4);
                                // Uses the printer's own A4 entry when it lists one, otherwise a
                                // custom paper size taken from SizeA4.
                                printDocument.DefaultPageSettings.PaperSize = printerPaperSize ?? new PaperSize("Custom A4", (int)SizeA4.Width, (int)SizeA4.Height);
                                printDocument.DefaultPageSettings.Landscape = false;
                                if (currentType == "SYSTEM") //could be v1 or v2
                                {
                                    // The editor's document is swapped out and back, so the
                                    // on-screen connectors view is the same after the preview. The
                                    // editor is hidden while it holds the print document.
                                    RadDocument oldDocument = rteConnectors.Document;
                                    rteConnectors.Visible = false;
                                    rteConnectors.Document = GetDocument(Pages, printWindow.cbVehicle.Checked, printWindow.cbLightbar.Checked, printWindow.cbConnection.Checked, printWindow.cbPatterns.Checked, printWindow.cbKeypadPatterns.Checked, printWindow.cbSignatureBoxes.Checked, printWindow.cbNotes.Checked);
                                    this.RedoTableSizing(rteConnectors);
                                    rteConnectors.PrintPreview(printDocument);
                                    rteConnectors.Document = oldDocument;
                                    rteConnectors.Visible = true;
                                }
                                else
                                {
                                    Cursor.Current = Cursors.WaitCursor;
                                    using (RadRichTextEditor tempEditor = new RadRichTextEditor())
                                    {
                                        List<RadPageViewPage> p = new List<RadPageViewPage>();
                                        p.Add(tcLightbar.SelectedPage);
                                        using (RadDocument doc = GetDocument(p, printWindow.cbVehicle.Checked, printWindow.cbLightbar.Checked, printWindow.cbConnection.Checked, printWindow.cbPatterns.Checked, printWindow.cbKeypadPatterns.Checked, printWindow.cbSignatureBoxes.Checked, printWindow.cbNotes.Checked))
                                        {
                                            tcLightbar.Parent.Controls.Add(tempEditor);
                                            tempEditor.Document = doc;
                                            this.RedoTableSizing(tempEditor);
                                            Cursor.Current = Cursors.Default;
                                            // Landscape follows singleLightbar, which the
                                            // GetDocument call above has just set for this one
                                            // page.
                                            printDocument.DefaultPageSettings.Landscape = singleLightbar;
                                            tempEditor.PrintPreview(printDocument);
                                        }
                                    }
                                }
                            }
                            catch (InvalidPrinterException)
                            {
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show("The system appears to have invalid printer settings. Please check you have a default printer set and configured correctly. ", "Print Preview Invalid Printer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (Exception ex)
                            {
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show($"An error occurred preparing the print preview: {ex}", "Print Preview Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        break;
                    case DialogResult.Yes: //hijacked as a more appropriate signal to export
                        Export(printWindow);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets each table to the page width less both margins, then sizes its columns. Five-column
        /// pattern tables get 46, 30, 8, 8 and 8 percent; a width of 800 less 16 gives 360.64,
        /// 235.2 and then 62.72 each. Six-column tables get fixed widths that sum to 787, applied
        /// through the editor. Tables with any other column count keep only the overall width.
        /// </summary>
        internal void RedoTableSizing(RadRichTextEditor rte)
        {
            var tables = rte.Document.Sections.SelectMany(s => s.EnumerateChildrenOfType<Table>().ToList());
            if (!tables.Any()) return;

            foreach (Table table in tables)
            {
                double width = rte.Document.SectionDefaultPageSize.Width - 2 * PAGEMARGIN;
                table.PreferredWidth = new TableWidthUnit(width);
                if (table.Tag == "pattern")
                {
                    float[] ratios = new float[] { 46, 30, 8, 8, 8 };
                    if (table.Grid.Columns.Count == ratios.Length)
                    {
                        for (int i = 0; i < ratios.Length; i++)
                        {
                            float gridWidth = (float)Math.Round(ratios[i] * width / 100, 2);
                            table.Grid.Columns[i].PreferredWidth = new TableWidthUnit(gridWidth);
                            table.Grid.Columns[i].Width = gridWidth;
                        }
                    }
                }
                else
                {
                    float[] widthRatios = new float[] { 85, 70, 170, 40, 72, 350 };
                    if (table.Grid.Columns.Count == widthRatios.Length)
                    {
                        for (int i = 0; i < widthRatios.Length; i++)
                        {
                            float gridWidth = widthRatios[i];
                            TableWidthUnit tableWidth = new TableWidthUnit(gridWidth);
                            rte.ChangeTableGridColumnWidth(table, i, tableWidth);
                            table.Grid.Columns[i].PreferredWidth = tableWidth;
                            table.Grid.Columns[i].Width = gridWidth;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing and reassigning the source makes the list rebuild every row from combinedData.
        /// </summary>
        internal void RefreshPatterns()
        {
            rlvPatterns.DataSource = null;
            rlvPatterns.DataSource = combinedData; //to refresh read only correctly (I think it's down to the fact that the function id bits are DEC and the rest is hex)
        }

        /// <summary>
        /// Builds the saved attachment list from the list view. Each item's Tag holds the file
        /// bytes read when it was added or loaded.
        /// </summary>
        internal List<Serialise.SystemFileType.PDFDocument> GetPDFdocuments()
        {
            List<Serialise.SystemFileType.PDFDocument> documents = new List<Serialise.SystemFileType.PDFDocument>();
            foreach (ListViewItem item in LvwDocs.Items)
            {
                documents.Add(new Serialise.SystemFileType.PDFDocument(item.Text, (byte[])item.Tag));
            }
            return documents;
        }
        #endregion

        #region "Private Functions"

        /// <summary>
        /// Creates a diagram shape from a saved custom object. A non-zero colour gives a filled LED
        /// coloured from LEDColourRefs; colour 0 gives transparent text drawn above other shapes.
        /// Position and minimum size are snapped to the grid, while the saved size and rotation are
        /// used as they are. The saved object stays in Tag for copying, and the shape is returned
        /// so pasting can select it.
        /// </summary>
        private RadDiagramShape AddCustomObject(Serialise.SystemFileType.CustomDiagramObject obj)
        {
            RadDiagramShape newCustomObject = new RadDiagramShape()
            {
                BorderBrush = Brushes.Black,
                DrawBorder = false,
                Font = new Font(rteConnectors.Font.FontFamily, OBJECTFONTSIZE, FontStyle.Regular),
                ForeColor = Color.Black,
                IsConnectorsManipulationEnabled = false,
                IsEditable = !String.IsNullOrEmpty(obj.Label), //if no label then is a photo LED, therefore no reason to edit
                IsResizingEnabled = true,
                IsRotationEnabled = true,
                MinSize = SnapSize(20, 20),
                Position = SnapPoint(obj.VehicleImagePosn.X, obj.VehicleImagePosn.Y),
                RotationAngle = obj.VehicleImageRotation,
                Size = obj.VehicleImageSize,
                Shape = new RoundRectShape(0),//stretch the whole shape to the image size, defeating rotations
                Tag = obj
            };
            if ((int)obj.Colour != 0)
            {
                newCustomObject.BackColor = Serialise.SystemFileType.LEDColourRefs[obj.Colour].Value;
            }
            else//it's text
            {
                newCustomObject.BackColor = Color.Transparent;
                newCustomObject.ZIndex = 1; //push the text to the front
                newCustomObject.DiagramShapeElement.TextChanged += DiagramShapeElement_TextChanged;
                newCustomObject.ShapeText = obj.Label;
            }
            // Only white shapes get a 1 px border, the same rule RdVehicle_SelectionChanged
            // applies.
            newCustomObject.BorderThickness = newCustomObject.BackColor == Color.White ? new Padding(OBJECT_BORDER_WIDTH) : new Padding(0);

            rdVehicle.AddShape(newCustomObject);
            return newCustomObject;
        }

        /// <summary>
        /// Aligns text shapes by spaces the user types. A trailing space aligns left ("Left "), a
        /// leading one aligns right (" Right"), and no edge space centres the text. Text with both
        /// is aligned left, because the trailing check comes first.
        /// </summary>
        private void DiagramShapeElement_TextChanged(object sender, EventArgs e)
        {
            if (sender is LightVisualElement y && y.Parent is RadDiagramShape x)
            {
                if (x.ShapeText.EndsWith(" ")) x.DiagramShapeElement.TextAlignment = ContentAlignment.MiddleLeft;
                else if (x.ShapeText.StartsWith(" ")) x.DiagramShapeElement.TextAlignment = ContentAlignment.MiddleRight;
                else x.DiagramShapeElement.TextAlignment = ContentAlignment.MiddleCenter;
            }
        }

        /// <summary>
        /// Adds a "Text" label of the default label size at the snapped point saved by the last
        /// right-click in RdVehicle_MouseDown.
        /// </summary>
        private void AddTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Serialise.SystemFileType.CustomDiagramObject newObj = new Serialise.SystemFileType.CustomDiagramObject()
            {
                Label = "Text",
                Colour = Serialise.SystemFileType.LEDColours.None,
                VehicleImagePosn = (Point)addLEDToolStripMenuItem.Tag,
                VehicleImageRotation = 0,
                VehicleImageSize = new Size(Serialise.SystemFileType.DefaultCustomLabelSize.Width, Serialise.SystemFileType.DefaultCustomLabelSize.Height)
            };
            AddCustomObject(newObj);
            SomethingChanged(this, e);
        }

        /// <summary>
        /// Zooms the read-only connectors view. Reset sets the scale to 1; in and out add or take
        /// ZOOMFACTOR from the current width factor and apply the result to both axes.
        /// </summary>
        private void ConnectorsContextMenuItem_Click(object sender, EventArgs e)
        {
            if (sender.Equals(resetZoomLevelToolStripMenuItem))
            {
                rteConnectors.ScaleFactor = new SizeF(1, 1);
            }
            else if (sender.Equals(zoomInToolStripMenuItem))
            {
                rteConnectors.ScaleFactor = new SizeF(rteConnectors.ScaleFactor.Width + ZOOMFACTOR, rteConnectors.ScaleFactor.Width + ZOOMFACTOR);
            }
            else if (sender.Equals(zoomOutToolStripMenuItem))
            {
                rteConnectors.ScaleFactor = new SizeF(rteConnectors.ScaleFactor.Width - ZOOMFACTOR, rteConnectors.ScaleFactor.Width - ZOOMFACTOR);
            }
        }

        /// <summary>
        /// Adds one thumbnail shape for a device page. Lightbar types use their stored system
        /// thumbnail and are skipped when none is stored; other types use a fixed picture or their
        /// keypad style's image. Each shape is limited to the background's size and snapped to the
        /// grid. It is also wired so that moves are confined and size or position changes are
        /// reported.
        /// </summary>
        private void CreateNewImageObject(Serialise.BaseFileType targetObject, string Title)
        {
            if (targetObject.FileType == "SYSTEM") return;

            Bitmap thumbnail = new Bitmap(1, 1);
            if (new[] { "v2pursuit", "v2vantage", "v2s21" }.Contains(targetObject.FileType))
            {
                if (targetObject.systemThumbnail == null) return;
                thumbnail = new Bitmap(targetObject.systemThumbnailBitmap);
                // Crops 150 px from the top for pursuit bars and 140 px for the others. The "000 "
                // prefix added to S21 titles is what UpdateThumbnailText checks to hide the
                // address.
                int crop = targetObject.FileType == "v2pursuit" ? 150 : 140;
                thumbnail = thumbnail.Clone(new Rectangle(new Point(0, crop), new Size(thumbnail.Width, thumbnail.Height - crop)), thumbnail.PixelFormat);
                //done to be able to tell the difference
                if (targetObject.FileType == "v2s21") Title = "000 " + Title;
            }

            Point pos = targetObject.VehicleImagePosn;
            Size size = targetObject.VehicleImageSize;
            double rotation = targetObject.VehicleImageRotation;

            RadDiagramShape thisShape = new RadDiagramShape()
            {
                BackColor = Color.Transparent,
                ForeColor = Color.Black,
                IsConnectorsManipulationEnabled = false,
                IsEditable = false, //dragging mouse while in textedit mode creates multiple copies of this shape as you move around off it
                IsResizingEnabled = true,
                IsRotationEnabled = true,
                RotationAngle = rotation,
                Shape = new RoundRectShape(0), //good for selecting shapes that have rotated bounding box exceeding border square
                Tag = Size.Empty
            };
            thisShape.DiagramShapeElement.TextAlignment = ContentAlignment.BottomCenter;
            thisShape.DiagramShapeElement.Font = new Font(rteConnectors.Font.FontFamily, OBJECTFONTSIZE);
            thisShape.DiagramShapeElement.Padding = new Padding(5);
            thisShape.DiagramShapeElement.ImageAlignment = ContentAlignment.TopCenter;
            thisShape.DiagramShapeElement.ImageLayout = ImageLayout.Zoom;
            thisShape.DiagramShapeElement.TextImageRelation = TextImageRelation.ImageAboveText;
            thisShape.DiagramShapeElement.TextWrap = false;
            // The caption source is kept in the element's Tag, and UpdateThumbnailText rebuilds
            // the visible text from it.
            thisShape.DiagramShapeElement.Tag = Title;
            thisShape.MaxWidth = _Background.Width;
            thisShape.MaxHeight = _Background.Height;

            switch (targetObject.FileType)
            {
                case "v2pursuit":
                case "v2vantage":
                case "v2s21":
                    thisShape.DiagramShapeElement.Image = thumbnail;
                    break;
                case "v2jbox":
                case "v2jbox2":
                    thisShape.DiagramShapeElement.Image = Properties.Resources.devJbox;
                    break;
                case "v2keypad":
                    thisShape.DiagramShapeElement.Image = ((Serialise.KeypadFileType)targetObject).SelectedKeypadStyle().GetImage();
                    break;
                case "v2siren":
                    thisShape.DiagramShapeElement.Image = Properties.Resources.devSiren;
                    break;
                case "v2switch":
                    thisShape.DiagramShapeElement.Image = Properties.Resources.devSwitch;
                    break;
                case "v2touch":
                    thisShape.DiagramShapeElement.Image = Properties.Resources.devTouch;
                    break;
                case "v2matrix":
                    thisShape.DiagramShapeElement.Image = Properties.Resources.p_matrixRear;
                    break;
            }
            // A saved width of 0 means the shape was never laid out, so a size is derived from the
            // picture. The shape is 300 wide and tall enough for the picture plus 30 for the
            // caption. If that height exceeds 300, it becomes 330 high and is narrowed to keep the
            // ratio. A 600x200 picture gives 300x130; a 200x600 picture would need 930, so it
            // becomes 100x330.
            if (size.Width == 0)
            {
                // to create thumbnail images if it's the standard size from the database
                thisShape.Width = 300;
                thisShape.Height = (300 * thisShape.DiagramShapeElement.Image.Height / thisShape.DiagramShapeElement.Image.Width) + 30;
                if (thisShape.Height > 300)
                {
                    thisShape.Height = 330;
                    thisShape.Width = (300 * thisShape.DiagramShapeElement.Image.Width / thisShape.DiagramShapeElement.Image.Height);
                }
            }
            else
            {
                thisShape.Width = size.Width;
                thisShape.Height = size.Height;
            }

            thisShape.Size = SnapSize(thisShape.Size.Width, thisShape.Size.Height);

            thisShape.Position = SnapPoint(pos.X, pos.Y);
            rdVehicle.AddShape(thisShape);
            // Handlers are attached only after the shape is added and placed, so its first
            // placement is neither checked against the move limits nor reported as a change.
            thisShape.RadPropertyChanging += Shape_PropertyChanging;
            thisShape.PropertyChanged += Shape_PropertyChanged;
        }

        /// <summary>
        /// Adds a bold title label and a borderless multi-line notes editor for one page. The
        /// editor's Tag is the page's file object, so NotesTB_TextChanged can store edits straight
        /// into it.
        /// </summary>
        private void CreatePageNotes(RadPageViewPage page)
        {
            Label title = new Label()
            {
                Text = page.Text,
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleLeft,
                BackColor = SystemColors.Control,
                ForeColor = Color.Black,
                Dock = DockStyle.Top,
                Font = new Font("Segoe UI", OBJECTFONTSIZE, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)))
            };

            RadTextBoxControl text = new RadTextBoxControl()
            {
                Text = (page.Tag as Serialise.BaseFileType).notes,
                AutoSize = true,
                BackColor = Color.Transparent,
                Multiline = true,
                AcceptsReturn = true,
                Dock = DockStyle.Top,
                Tag = page.Tag,
                NullText = "Type notes here...",
                MinimumSize = new Size(310, 10)
            };
            text.TextBoxElement.BorderWidth = 0;

            // Both controls dock to the top, and the title, added later, docks first, so it sits
            // above its notes.
            panNotes.Controls.Add(text); //stack backwards
            panNotes.Controls.Add(title);

            text.TextChanged += NotesTB_TextChanged;
        }

        /// <summary>
        /// Removes the shape recorded by RdVehicle_ShapeClicked at the last right-click on a shape.
        /// </summary>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RadDiagramShape newObj = (RadDiagramShape)deleteToolStripMenuItem.Tag;
            rdVehicle.RemoveShape(newObj);
            SomethingChanged(this, e);
        }

        /// <summary>
        /// Writes the report in the format picked by the save dialog's filter: 1 Word, 2 CSV, 3
        /// HTML, 4 PDF. Any other index writes nothing but still shows the completion prompt. Word
        /// and PDF borrow rteConnectors so RedoTableSizing can size the tables before export, then
        /// put back the shown document. HTML is exported without that sizing. CSV builds no new
        /// document: it writes pinConnectorsCollection as the last GetDocument call left it, one
        /// line per row from PinConnector.ToString.
        /// </summary>
        private void Export(FrmPrint p)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                switch (p.dialog.FilterIndex)
                {
                    case 1: //docx/word, backed by the document editor
                        DocxFormatProvider docxProvider = new DocxFormatProvider();
                        using (Stream output = File.Create(p.dialog.FileName))
                        {
                            RadDocument oldDocument = rteConnectors.Document;
                            rteConnectors.Document = GetDocument(Pages, p.cbVehicle.Checked, p.cbLightbar.Checked, p.cbConnection.Checked, p.cbPatterns.Checked, p.cbKeypadPatterns.Checked, p.cbSignatureBoxes.Checked, p.cbNotes.Checked);
                            this.RedoTableSizing(rteConnectors);
                            docxProvider.Export(rteConnectors.Document, output);
                            rteConnectors.Document = oldDocument;
                        }
                        break;
                    case 2: //comma separated values; currently only connections
                        string csvExport = "";
                        foreach (PinConnector conn in pinConnectorsCollection)
                            csvExport += conn.ToString() + "\r\n";
                        using (StreamWriter stw = new StreamWriter(new FileStream(p.dialog.FileName, FileMode.Create), Encoding.UTF8))
                        {
                            stw.WriteLine(csvExport);
                        }
                        break;
                    case 3: //html
                        HtmlFormatProvider htmlProvider = new HtmlFormatProvider();
                        using (Stream output = File.Create(p.dialog.FileName))
                        {
                            htmlProvider.Export(GetDocument(Pages, p.cbVehicle.Checked, p.cbLightbar.Checked, p.cbConnection.Checked, p.cbPatterns.Checked, p.cbKeypadPatterns.Checked, p.cbSignatureBoxes.Checked, p.cbNotes.Checked), output);
                        }
                        break;
                    case 4: //pdf, backed by the document editor
                        PdfFormatProvider pdfProvider = new PdfFormatProvider();
                        using (Stream output = File.Create(p.dialog.FileName))
                        {
                            RadDocument oldDocument = rteConnectors.Document;
                            rteConnectors.Document = GetDocument(Pages, p.cbVehicle.Checked, p.cbLightbar.Checked, p.cbConnection.Checked, p.cbPatterns.Checked, p.cbKeypadPatterns.Checked, p.cbSignatureBoxes.Checked, p.cbNotes.Checked);
                            this.RedoTableSizing(rteConnectors);
                            pdfProvider.Export(rteConnectors.Document, output);
                            rteConnectors.Document = oldDocument;
                        }
                        break;
                }

                Cursor.Current = Cursors.Default;
                if (MessageBox.Show("Export complete. Would you like to open the file in your default editor?", "Export Complete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Process.Start(p.dialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred saving the file.\r\n{ex}", "Error Saving", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Draws every diagram item, in z-order, onto a new bitmap filled with the diagram's back
        /// colour, with the background's border hidden during the draw. The bitmap spans the
        /// absolute extents of the enclosing bounds plus 7 px. Each item is painted with a clip
        /// rectangle covering almost the whole integer range, so nothing is cut off. A clone is
        /// returned because the using block disposes the bitmap itself.
        /// </summary>
        private Image ExportToImage(RadDiagramElement diagram)
        {
            _Background.DrawBorder = false;
            Rect enclosingBounds = diagram.CalculateEnclosingBoundsWithoutTransform();
            using (Bitmap bitmap = new Bitmap((int)(Math.Abs(enclosingBounds.Right) + 7 + Math.Abs(enclosingBounds.Left)), (int)(Math.Abs(enclosingBounds.Bottom) + 7 + Math.Abs(enclosingBounds.Top))))
            {
                Graphics graphics = Graphics.FromImage(bitmap);
                //fill background
                graphics.FillRectangle(new SolidBrush(diagram.ElementTree.RootElement.BackColor), 0, 0, bitmap.Width, bitmap.Height);

                Telerik.WinControls.Paint.RadGdiGraphics radGdiGraphics = new Telerik.WinControls.Paint.RadGdiGraphics(graphics);
                foreach (var item in diagram.ItemsHost.GetChildren(ChildrenListOptions.ZOrdered))
                {
                    item.Paint(radGdiGraphics, new Rectangle(int.MinValue / 2, int.MinValue / 2, int.MaxValue, int.MaxValue), 0, new SizeF(1, 1), true);
                }
                Image result = (Image)bitmap.Clone();

                graphics.Dispose();
                radGdiGraphics.Dispose();
                _Background.DrawBorder = true;
                return result;
            }
        }

        /// <summary>
        /// Builds a centred paragraph with an optional heading and an optional picture. Any suffix
        /// other than "" adds a heading: "projectTitle -- suffix", or the title alone for null.
        /// "System Layout" also gets a line break before its picture. The picture is saved as PNG
        /// and shrunk to fit the target size less 40 each way. With no size given it uses
        /// rteConnectors' current default page size, so that editor must already hold a document.
        /// </summary>
        private Paragraph GetImageParagraph(string suffix, Telerik.WinControls.RichTextEditor.UI.Size overrideSize = default, Bitmap img = null)
        {
            Paragraph paragraph = new Paragraph()
            {
                TextAlignment = Telerik.WinForms.Documents.Layout.RadTextAlignment.Center
            };

            //write the prefix which buckets subsequent images
            if (suffix != "")
            {
                string prefix = string.IsNullOrEmpty(suffix) ? projectTitle : projectTitle + " -- " + suffix;
                paragraph.Inlines.Add(new Span() { Text = prefix });
                if (suffix == "System Layout") paragraph.Inlines.Add(new Telerik.WinForms.Documents.Model.Break(BreakType.LineBreak));
            }

            if (img != null)
            {
                System.IO.Stream imageStream = new System.IO.MemoryStream();
                img.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);

                //get the size of the image...and its doc page size to see what override it requires
                if (overrideSize == default) overrideSize = rteConnectors.Document.SectionDefaultPageSize;
                var image_size = ResizeKeepAspect(img.Size, (int)overrideSize.Width - 40, (int)overrideSize.Height - 40, false);

                paragraph.Inlines.Add(new ImageInline(imageStream, image_size, "png"));
            }

            return paragraph;
        }

        /// <summary>
        /// Provides TableRow for the Patterns tab.
        /// </summary>
        /// <param name="p">RadPageView of the Tab</param>
        /// <returns></returns>
        private List<TableRow> GetPatternTable(RadPageViewPage p)
        {
            // Uses the page's session patterns, or its double-head configuration when the session
            // list is null. It emits two title rows built from the first pattern, only the first
            // naming the page, then one row per pattern. A page with no patterns adds nothing.
            Serialise.BaseFileType targetObject = p.Tag as Serialise.BaseFileType;
            List<TableRow> TableList = new List<TableRow>();
            BindingList<PatternData> patterns = targetObject.sessionPatternData ?? targetObject.DoubleHeadConfig;

            if (patterns?.Count > 0)
            {
                TableList.Add(patterns[0].getPatternTitleRow(p.Text));
                TableList.Add(patterns[0].getPatternTitleRow());
                patterns.ForEach(pat => TableList.Add(pat.getPatternRow()));
            }

            return TableList;
        }

        /// <summary>
        /// Scales a bitmap to STANDARD_IMAGE_WIDTH wide, keeping its ratio, after an optional
        /// rotation. result refers to the same object as FullSizeBitmap, so the rotation changes
        /// the passed bitmap, and the height is computed from the rotated dimensions. For example,
        /// a 200x654 bitmap turned 270 degrees becomes 654x200 and is scaled to 327x100.
        /// </summary>
        private Bitmap GetStandardWidthImage(Bitmap FullSizeBitmap, RotateFlipType rotateOrFlip = RotateFlipType.RotateNoneFlipNone)
        {
            Image result = FullSizeBitmap;
            if (rotateOrFlip != RotateFlipType.RotateNoneFlipNone) result.RotateFlip(rotateOrFlip);
            return Utilities.createNewThumbImage((Bitmap)result, new Size(STANDARD_IMAGE_WIDTH, FullSizeBitmap.Height * STANDARD_IMAGE_WIDTH / FullSizeBitmap.Width));
        }

        /// <summary>
        /// Notes paragraph in 14 pt Consolas with 0.75 line spacing; empty text gives an empty
        /// paragraph.
        /// </summary>
        private Paragraph GetTextParagraph(string Content)
        {
            Paragraph paragraph = new Paragraph()
            {
                LineSpacing = 0.75
            };
            if (!String.IsNullOrEmpty(Content))
            {
                Span LabelSpan = new Span
                {
                    Text = Content,
                    FontFamily = new Telerik.WinControls.RichTextEditor.UI.FontFamily("Consolas"),
                    FontSize = NORMALFONTSIZE
                };
                paragraph.Inlines.Add(LabelSpan);
            }
            return paragraph;
        }

        /// <summary>
        /// Adds an LED of the colour stored in the clicked sub-item's Tag, at the point saved by
        /// the last right-click and with the default LED size. AddCustomObject snaps it to the
        /// grid.
        /// </summary>
        private void NewLEDMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem item)
            {
                Serialise.SystemFileType.CustomDiagramObject newObj = new Serialise.SystemFileType.CustomDiagramObject()
                {
                    Colour = (Serialise.SystemFileType.LEDColours)item.Tag,
                    VehicleImagePosn = (Point)addLEDToolStripMenuItem.Tag,
                    VehicleImageRotation = 0,
                    VehicleImageSize = Serialise.SystemFileType.DefaultCustomLEDSize
                };
                AddCustomObject(newObj);
                SomethingChanged(this, e);
            }
        }

        /// <summary>
        /// The box's Tag is the page's file object, so the notes in the project data are updated on
        /// every keystroke.
        /// </summary>
        private void NotesTB_TextChanged(object sender, EventArgs e)
        {
            RadTextBoxControl textbox = (RadTextBoxControl)sender;
            ((Serialise.BaseFileType)textbox.Tag).notes = textbox.Text;
            SomethingChanged(this, e);
        }

        /// <summary>
        /// Keeps each notes box at least as wide as the panel less one grid step, with a 10 px
        /// minimum height, so the boxes follow the panel's width.
        /// </summary>
        private void PanNotes_Resize(object sender, EventArgs e)
        {
            panNotes.Controls?.OfType<RadTextBoxControl>()?.ForEach(rtbc => rtbc.MinimumSize = new Size(panNotes.Width - DRAWING_GRID_SIZE, DRAWING_GRID_SIZE));
        }

        /// <summary>
        /// On a right-click outside read-only mode, records where a new LED or text should go and
        /// opens the diagram menu. The screen point is converted into the diagram panel's
        /// coordinates, divided by the zoom to undo it, and snapped. At zoom 2, a panel point of
        /// (305, 121) becomes (152.5, 60.5) and then (150, 60). Delete starts disabled;
        /// RdVehicle_ShapeClicked enables it for custom objects.
        /// </summary>
        private void RdVehicle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && !parentForm.IsReadOnlyMode)
            {
                deleteToolStripMenuItem.Enabled = false;

                Point MouseScaledPoint = rdVehicle.DiagramElement.MainPanel.PointFromScreen(PointToScreen(e.Location));
                addLEDToolStripMenuItem.Tag = SnapPoint(MouseScaledPoint.X / rdVehicle.Zoom, MouseScaledPoint.Y / rdVehicle.Zoom);
                cmsImage.Show(PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// A right-click on a shape records it for Delete. Delete is enabled only for shapes at or
        /// after index Pages.Count. With the background at 0 and one thumbnail per non-system page,
        /// those are exactly the custom objects added afterwards. A left click clears any selection
        /// of the background.
        /// </summary>
        private void RdVehicle_ShapeClicked(object sender, Telerik.WinControls.UI.Diagrams.ShapeRoutedEventArgs e)
        {
            if (((MouseEventArgs)e.OriginalEventArgs).Button == MouseButtons.Right)
            {
                deleteToolStripMenuItem.Enabled = rdVehicle.Shapes.IndexOf(e.Shape) >= Pages.Count;
                deleteToolStripMenuItem.Tag = e.Shape;
            }
            else if (((MouseEventArgs)e.OriginalEventArgs).Button == MouseButtons.Left)
            {
                _Background.IsSelected = false;
            }
        }

        /// <summary>
        /// Only shapes with a label, the custom text objects, enter text edit mode;
        /// SomethingChanged is raised as editing starts.
        /// </summary>
        private void RdVehicle_ShapeDoubleClicked(object sender, Telerik.WinControls.UI.Diagrams.ShapeRoutedEventArgs e)
        {
            if (e.Shape.IsEditable)
            {
                e.Shape.IsInEditMode = true;
                SomethingChanged(this, (EventArgs)e);
            }
        }

        /// <summary>
        /// The order toolbar button is available only while the Patterns page is shown.
        /// </summary>
        private void RpvRHS_SelectedPageChanged(object sender, EventArgs e)
        {
            if (ParentForm != null) ((frmMain)ParentForm).tsbOrder.Available = rpvRHS.SelectedPage.Equals(rpvpTable);
        }

        /// <summary>
        /// Sets the caret width to 0 after a click in web layout, so no text cursor is drawn in the
        /// read-only view.
        /// </summary>
        private void RteConnectors_Click(object sender, EventArgs e)
        {
            if (rteConnectors.RichTextBoxElement.ActiveEditorPresenter is Telerik.WinControls.RichTextEditor.UI.DocumentWebLayoutPresenter dwlp) dwlp.Caret.Width = 0;
        }

        private void RteConnectors_Resize(object sender, EventArgs e)
        {
            RedoTableSizing(rteConnectors);
        }

        private void Shape_PropertyChanged(object sender, PropertyEventArgs e)
        {
            // Only bounds changes, from moving or resizing a thumbnail, count as edits.
            if (e.PropertyName == "Bounds")
            {
                SomethingChanged(this, e);
            }
        }

        /// <summary>
        /// Cancels any thumbnail move that would leave a box around the background. The box starts
        /// half the background's width left of and above the origin, is twice that width across,
        /// and is its height plus its width down. For an 800x1142 background the box runs from
        /// (-400,-400) to (1200,1542), so a 300-wide thumbnail cannot start right of x=900. Only
        /// device thumbnails have this handler.
        /// </summary>
        private void Shape_PropertyChanging(object sender, RadPropertyChangingEventArgs e)
        {
            if (e.Property.Name == "Position")
            {
                Rectangle Vehicle = new Rectangle((int)-_Background.Bounds.Width / 2, (int)-_Background.Bounds.Width / 2, (int)_Background.Bounds.Width * 2, (int)(_Background.Bounds.Height + _Background.Bounds.Width));
                RadDiagramShape Thumbnail = (RadDiagramShape)sender;
                Telerik.Windows.Diagrams.Core.Point newPosition = (Telerik.Windows.Diagrams.Core.Point)e.NewValue;
                if ((newPosition.X < Vehicle.X) || (newPosition.Y < Vehicle.Y) || (newPosition.X + Thumbnail.Width > Vehicle.Right) || (newPosition.Y + Thumbnail.Height > Vehicle.Bottom))
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Panning tool that ignores the background shape as a hit item, so a drag on the vehicle
        /// picture pans the view. It matches the Name set in InitialiseSystemTab.
        /// </summary>
        public class CustomPanningTool : PanningTool
        {
            public override bool MouseMove(PointerArgs e)
            {
                if (IsActive && HitItem?.Name == "BackgroundImage")
                {
                    HitItem = null;
                }

                return base.MouseMove(e);
            }

        }

        private Point SnapPoint(double X, double Y)
        {
            return new Point(SnapNumber(X), SnapNumber(Y));
        }
        private Size SnapSize(double Width, double Height)
        {
            return new Size(SnapNumber(Width), SnapNumber(Height));
        }

        /// <summary>
        /// Rounds to the nearest multiple of DRAWING_GRID_SIZE, with halves going to the even
        /// multiple: 123 gives 120, 25 gives 20 and 35 gives 40.
        /// </summary>
        private int SnapNumber(double Number)
        {
            return (int)(Math.Round(Number / (double)DRAWING_GRID_SIZE, MidpointRounding.ToEven) * DRAWING_GRID_SIZE);
        }
        private void TxtNotes_TextChanged(object sender, EventArgs e)
        {
            SomethingChanged(this, e);
        }

        /// <summary>
        /// First brings the untransformed bounds of all items into view. It then divides a second
        /// bounds measure by those bounds on each axis and zooms the whole diagram element by the
        /// smaller ratio.
        /// </summary>
        private void ZoomToFitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var bounds = this.rdVehicle.DiagramElement.CalculateEnclosingBoundsWithoutTransform();
            this.rdVehicle.DiagramElement.BringIntoView(bounds, false);

            var bounds2 = rdVehicle.DiagramElement.CalculateEnclosingBounds(true, true, false);
            double w = bounds2.Width / bounds.Width;
            double h = bounds2.Height / bounds.Height;
            rdVehicle.DiagramElement.BringIntoView(rdVehicle.DiagramElement, Math.Min(w, h), true);
        }

        /// <summary>
        /// Appends one device's rows: a title row (-2), a heading row (-1) carrying the six
        /// headings, then a row per pin. Each pin row gets its index and the device's pin count,
        /// which keypad rows use as their picture's row span.
        /// </summary>
        private void AddNewPinCollection(string title, BindingList<Serialise.PinConfig> pins, Bitmap CustomImage)
        {
            pinConnectorsCollection.Add(new PinConnector(title, -2));
            pinConnectorsCollection.Add(new PinConnector(title, -1, headings));
            List<PinConnector> connectors = new List<PinConnector>();
            for (int i = 0; i < pins.Count; i++)
            {
                connectors.Add(new PinConnector(title, i, pins[i], CustomImage, pins.Count));
            }
            connectors.ForEach(p => pinConnectorsCollection.Add(p));
        }

        /// <summary>
        /// Reads the whole file into memory and keeps it in the item's Tag; the item shows only the
        /// file name.
        /// </summary>
        private void AddNewDocument(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            ListViewItem item = new ListViewItem(Path.GetFileName(path))
            {
                Tag = data
            };
            LvwDocs.Items.Add(item);
        }

        /// <summary>
        /// Adds every path, then selects and focuses the last new item and reports one change for
        /// the whole batch.
        /// </summary>
        private void AddNewDocuments(string[] paths)
        {
            foreach (string path in paths)
            {
                AddNewDocument(path);
            }
            LvwDocs.SelectedItems.Clear();
            LvwDocs.Focus();
            LvwDocs.Items[LvwDocs.Items.Count - 1].Selected = true;
            SomethingChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Remove works on any selection; Open needs exactly one item.
        /// </summary>
        private void AdjustButtonEnableds()
        {
            btRemoveDocument.Enabled = LvwDocs.SelectedItems.Count > 0;
            btOpenDocument.Enabled = LvwDocs.SelectedItems.Count == 1;
        }

        private void BtnAddDocument_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "pdf files (*.pdf)|*.pdf|All files (*.*)|*.*",
                Title = "Select a PDF file",
                Multiselect = true
            })
            {
                if (dialog.ShowDialog() == DialogResult.OK) AddNewDocuments(dialog.FileNames);
            }
        }

        private void BtnOpenDocument_Click(object sender, EventArgs e)
        {
            if (LvwDocs.SelectedItems.Count > 0) OpenStoredItem(LvwDocs.SelectedItems[0]);
        }

        /// <summary>
        /// Walks the selection backwards because each removal also drops the item from
        /// SelectedItems, which keeps the lower indices valid.
        /// </summary>
        private void BtnRemoveDocument_Click(object sender, EventArgs e)
        {
            if (LvwDocs.SelectedItems.Count > 0)
            {
                for (int i = LvwDocs.SelectedItems.Count - 1; i >= 0; i--)
                {
                    LvwDocs.Items.Remove(LvwDocs.SelectedItems[i]);
                }
                SomethingChanged(this, EventArgs.Empty);
            }
        }

        private void LvwDocs_DragDrop(object sender, DragEventArgs e)
        {
            // Only file drops are taken; any other dropped data is ignored.
            if (e.Data.GetData(DataFormats.FileDrop, false) is string[] files) AddNewDocuments(files);
        }

        private void LvwDocs_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void LvwDocs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OpenStoredItem(LvwDocs.HitTest(e.Location).Item);
        }

        private void LvwDocs_SelectedIndexChanged(object sender, EventArgs e)
        {
            AdjustButtonEnableds();
        }

        /// <summary>
        /// Writes the stored bytes to a file with the item's name in the temp folder and opens it
        /// with the program registered for its type. Path.GetFileName keeps only the last part of
        /// the item text, so the file lands directly in the temp folder. The path is recorded
        /// before writing so ucDisposed can remove it later. An existing copy is replaced first,
        /// and an IOException, as when that copy is still open, gets its own message.
        /// </summary>
        private void OpenStoredItem(ListViewItem selectedItem)
        {
            if (selectedItem != null)
            {
                string fileName = Path.Combine(Path.GetTempPath(), Path.GetFileName(selectedItem.Text));
                tempFileList.Add(fileName);
                try
                {
                    if (File.Exists(fileName)) File.Delete(fileName);
                    using (MemoryStream data = new MemoryStream((byte[])selectedItem.Tag))
                    {
                        using (FileStream output = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                        {
                            data.CopyTo(output);
                        }
                        Process.Start(fileName);
                    }
                }
                catch (IOException)
                {
                    MessageBox.Show($"An error occurred opening the PDF file at '{fileName}'. Is the file already open?", "IO Error Opening PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"An error occurred opening the PDF file at '{fileName}'.\r\n\r\n{ex}", "Error Opening PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Ctrl+C copies selected custom objects and Ctrl+V pastes them. Each copy takes the
        /// shape's current position, rotation and size, plus its text for colourless objects only.
        /// Thumbnails are dropped because their Tag holds no custom object. A single text object
        /// also goes on the clipboard as plain text. Pasting clears the selection and leaves every
        /// pasted object selected.
        /// </summary>
        private void rdVehicle_KeyDown(object sender, KeyEventArgs e)
        {
            if (rdVehicle.SelectedItems.Any() && e.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    Clipboard.Clear();
                    List<Serialise.SystemFileType.CustomDiagramObject> copied = rdVehicle.SelectedItems.Select(item =>
                    {
                        RadDiagramShape shape = (RadDiagramShape)item;
                        if (!(shape.Tag is Serialise.SystemFileType.CustomDiagramObject source)) return null;
                        return new Serialise.SystemFileType.CustomDiagramObject()
                        {
                            Colour = source.Colour,
                            Label = source.Colour == Serialise.SystemFileType.LEDColours.None ? shape.Text : null,
                            VehicleImagePosn = new Point((int)shape.X, (int)shape.Y),
                            VehicleImageRotation = shape.RotationAngle,
                            VehicleImageSize = shape.Size
                        };
                    }).Where(item => item != null).ToList();

                    if (copied.Count > 0)
                    {
                        DataObject data = new DataObject();
                        data.SetData(copied);
                        if (copied.Count == 1 && !string.IsNullOrEmpty(copied[0].Label)) data.SetText(copied[0].Label);
                        Clipboard.SetDataObject(data, true);
                        e.SuppressKeyPress = true;
                    }
                }
                if (e.KeyCode == Keys.V)
                {
                    DataObject data = (DataObject)Clipboard.GetDataObject();
                    if (data.GetDataPresent(typeof(List<Serialise.SystemFileType.CustomDiagramObject>)))
                    {
                        List<Serialise.SystemFileType.CustomDiagramObject> pasted = data.GetData(typeof(List<Serialise.SystemFileType.CustomDiagramObject>)) as List<Serialise.SystemFileType.CustomDiagramObject>;
                        rdVehicle.DeselectAll();
                        pasted.ForEach(PasteCustomObject);
                        e.SuppressKeyPress = true;
                    }
                }
            }
        }

        /// <summary>
        /// Each pasted object goes through AddCustomObject, which snaps its position, and is left
        /// selected.
        /// </summary>
        private void PasteCustomObject(Serialise.SystemFileType.CustomDiagramObject item)
        {
            item.VehicleImagePosn.Offset(20, 20);
            RadDiagramShape shape = AddCustomObject(item);
            shape.IsSelected = true;
        }

        /// <summary>
        /// Print preview dialog whose settings button opens the settings dialog on its first page
        /// with this dialog's theme. After OK it sets the print range to all pages and redraws the
        /// preview. The page count is then refreshed through reflection, because UpdatePageCount is
        /// not public on the base class, so this depends on the library keeping a non-public method
        /// of that name.
        /// </summary>
        internal class CustomRadPrintPreviewDialog : RadPrintPreviewDialog
        {
            public CustomRadPrintPreviewDialog(RadPrintDocument document) : base(document)
            {
            }

            protected override void OnShowPrintSettingsDialog()
            {
                if (this.Document == null)
                {
                    return;
                }

                PrintSettingsDialog dialog = this.Document.AssociatedObject.GetSettingsDialog(this.Document) as PrintSettingsDialog;

                dialog.PageView.SelectedPage = dialog.PageView.Pages[0];
                dialog.Shown += new EventHandler(this.SettingsDialog_Shown);
                if (dialog is RadForm)
                {
                    (dialog as RadForm).ThemeName = this.ThemeName;
                }

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.Document.PrinterSettings.PrintRange = PrintRange.AllPages;
                    this.printPreviewControl.InvalidatePreview();

                    MethodInfo dynMethod = typeof(RadPrintPreviewDialog).GetMethod("UpdatePageCount", BindingFlags.NonPublic | BindingFlags.Instance);
                    dynMethod.Invoke(this, new object[] { });
                }
            }

            /// <summary>
            /// Selects the first page again once the dialog is on screen.
            /// </summary>
            private void SettingsDialog_Shown(object sender, EventArgs e)
            {
                PrintSettingsDialog settingsDialog = (PrintSettingsDialog)sender;
                
                settingsDialog.PageView.SelectedPage = settingsDialog.PageView.Pages[0];
            }
        }

        #region "Connectors Table RHS"
        /// <summary>
        /// One row of the connections report and CSV export. Index decides which kind of row it is
        /// and how GetTableRow lays it out.
        /// </summary>
        public class PinConnector : INotifyPropertyChanged
        {
            /// <summary>
            /// 0 to 253 for normal; -1 for headings; -2 for connector title; -3 for a break
            /// </summary>
            public int Index = 0;

            public event PropertyChangedEventHandler PropertyChanged;

            public string Comments { get; set; }
            public Bitmap CustomImage { get; set; }
            public string Function { get; set; }
            public string ModeA { get; set; }
            public string ModeB { get; set; }
            public string Name { get; set; }
            public string Pin { get; set; }
            public string Title { get; set; }
            public int PinCount { get; set; }

            public PinConnector() { } //needed for XML serialisation

            public PinConnector(string title, int index)
            {
                Index = index;
                Title = title;
                Pin = "";
                Name = "";
                ModeA = "";
                ModeB = "";
                Function = "";
                Comments = "";
            }

            public PinConnector(string title, int index, string[] headings)
            {
                if (headings.Length == 6)
                {
                    Index = index;
                    Title = title;
                    Pin = headings[0];
                    Name = headings[1];
                    ModeA = headings[2];
                    ModeB = headings[3];
                    Function = headings[4];
                    Comments = headings[5];
                }
            }

            private readonly Regex replaceCharsRegEx = new Regex("[a-z]", RegexOptions.IgnoreCase);
            /// <summary>
            /// A title counts as a keypad when its first two characters begin the HCID string of
            /// some known keypad; titles shorter than two characters never match.
            /// </summary>
            private bool IsKeypadHCID(string HCID)
            {
                return (HCID.Length >= 2 && frmMain.Keypads.FirstOrDefault(k => k.HcidString.StartsWith(HCID.Substring(0,2))) != null);
            }
            /// <summary>
            /// Builds a pin row from a pin configuration. Keypad pins keep their name; others
            /// become "address.connector.pin". Letters are stripped from the pin name, and if no
            /// dot remains, connector 1 is assumed. With title "22A Rear", "LED 3" becomes
            /// "22A.1.3" and "b2.5" becomes "22A.2.5". Output pins show their current limit in the
            /// first mode column instead of the mode text. Each literal backslash-r or backslash-n
            /// in the comment becomes a real line break.
            /// </summary>
            public PinConnector(string title, int index, Serialise.PinConfig config, Bitmap CustomImage, int pinCount)
            {
                Index = index;
                Title = title;
                if (IsKeypadHCID(title))
                {
                    Pin = config.PinName;
                }
                else //need to work out where the n is because b and e are used for pin names!
                {
                    string LEDName = replaceCharsRegEx.Replace(config.PinName, "").Trim();
                    Pin = title.Substring(0, 3) + "." + (LEDName.Contains(".") ? LEDName : "1." + LEDName);
                }
                PinCount = pinCount;
                Name = config.UserName;
                if (config.isOutputMode()) //ignore the output symbol
                    ModeA = config.getAmpLimitString();
                else
                    ModeA = config.ModeM2Text;
                ModeB = config.ModeText;
                Function = config.FunctionTitle;
                Comments = config.Comment == null ? "" : Regex.Replace(config.Comment, @"\\[rn]", "\r\n");//call encoded to keep xml happy
                if (CustomImage != null) this.CustomImage = CustomImage;
            }

            /// <summary>
            /// Thin light grey single rule drawn under the last row of a pin block.
            /// </summary>
            private readonly Border underRule = new Border(1, Telerik.WinForms.Documents.Model.BorderStyle.Single, Telerik.WinControls.RichTextEditor.UI.Color.FromRgb(0xD3, 0xD3, 0xD3));
            /// <summary>
            /// Creates the table row of pattern data. This needs the bitmap undertext (or LED names) and the title to be the same for both.
            /// </summary>
            /// <returns></returns>
            public TableRow GetTableRow()
            {
                TableRow tr = new TableRow();
                TableCellBorders tcbBottomBorder = new TableCellBorders();
                TableCellBorders tcbNoBorder = new TableCellBorders();
                // Special rows. A break row (-3) is an empty cell plus the title spanning 5
                // columns. A title row (-2) puts the title across 3 columns and adds three blank
                // cells. A heading row (-1) holds six fixed labels.
                if (Index == -3)
                {
                    tr.Cells.Add(GetTableCell("", 'L', 0, 0, null, tcbNoBorder));
                    tr.Cells.Add(GetTableCell(Title, 'L', 5, 0, null, tcbNoBorder));

                    return tr;
                }
                else if (Index == -2)
                {
                    tr.Cells.Add(GetTableCell(Title, 'L', 3, 0, null, tcbNoBorder));
                    tr.Cells.Add(GetTableCell(" ", 'L', 0, 0, null, tcbNoBorder));
                    tr.Cells.Add(GetTableCell(" ", 'L', 0, 0, null, tcbNoBorder));
                    tr.Cells.Add(GetTableCell(" ", 'L', 0, 0, null, tcbNoBorder));
                    return tr;
                }
                else if (Index == -1)
                {
                    tr.Cells.Add(GetTableCell(" ", 'L', 0, 0, null, tcbNoBorder));
                    tr.Cells.Add(GetTableCell("Pin", 'L', 0, 0, null, tcbNoBorder));
                    tr.Cells.Add(GetTableCell("Name", 'L', 0, 0, null, tcbNoBorder));
                    tr.Cells.Add(GetTableCell(" ", 'C', 0, 0, null, tcbNoBorder));
                    tr.Cells.Add(GetTableCell("Mode", 'L', 0, 0, null, tcbNoBorder));
                    tr.Cells.Add(GetTableCell("Comments", 'L', 0, 0, null, tcbNoBorder));
                    return tr;
                }

                // Picks the picture cell and its row span from the title. Keypads span all their
                // pins, with the keypad image on pin 0. Titles starting "22" have one picture over
                // pins 0-7 and another over 8-13, with a rule below pin 7. "23" has pictures at
                // pins 0 and 12, each spanning 12 rows, with a rule below pin 11. "32" spans 9
                // rows with the device picture, and "50" spans 16. Rows inside a span get no
                // picture cell, because the spanning cell fills that column.
                int rowSpan = 0;
                Image image = null;
                if (IsKeypadHCID(Title))
                {
                    rowSpan = PinCount;
                    if (Index == 0) image = CustomImage;
                }
                else
                {
                    // Padding to two characters lets a one-character or empty title still yield
                    // two characters for the switch.
                    switch (Title.PadRight(2).Substring(0, 2))
                    {
                        case "22":
                            if (Index == 0)
                            {
                                rowSpan = 8;
                                image = Properties.Resources.C_22X_2;
                                tcbBottomBorder = new TableCellBorders().SetBottom(underRule);
                            }

                            if (Index == 7) { tcbNoBorder = new TableCellBorders().SetBottom(underRule); }

                            if (Index == 8)
                            {
                                rowSpan = 6;
                                image = Properties.Resources.C_22X_1;
                            }
                            break;
                        case "23":
                            rowSpan = 12;
                            if (Index == 0) image = Properties.Resources.C_23X_1;
                            if (Index == 12) image = Properties.Resources.C_23X_2;
                            if (Index == 0) tcbBottomBorder = new TableCellBorders().SetBottom(underRule);
                            if (Index == 11) { tcbNoBorder = new TableCellBorders().SetBottom(underRule); }
                            break;
                        case "32":
                            rowSpan = 9;
                            if (Index == 0) image = CustomImage;
                            break;
                        case "50":
                            rowSpan = 16;
                            if (Index == 0) image = Properties.Resources.C_50X_1;
                            break;
                    }
                }

                string function = Function;
                if (function.Length > 4) function = function.Remove(function.Length - 4);

                if (image != null) tr.Cells.Add(GetTableCell("", 'L', 0, rowSpan, image, tcbBottomBorder));
                tr.Cells.Add(GetTableCell(Pin, 'L', 0, 0, null, tcbNoBorder));
                tr.Cells.Add(GetTableCell(Name, 'L', 0, 0, null, tcbNoBorder));
                // The first mode is padded to at least 4 characters and centred. The second is cut
                // or padded to exactly 8, so "ON" becomes "ON" plus six spaces and "FLASHING1"
                // becomes "FLASHING".
                tr.Cells.Add(GetTableCell(ModeA.PadLeft(4), 'C', 0, 0, null, tcbNoBorder));
                tr.Cells.Add(GetTableCell(ModeB.PadRight(8).Substring(0, 8), 'L', 0, 0, null, tcbNoBorder));
                tr.Cells.Add(GetTableCell(Comments, 'L', 0, 0, null, tcbNoBorder));

                return tr;
            }

            /// <summary>
            /// CSV line of six fields joined by commas. Device title rows give the title followed
            /// by five empty fields. Every other row gives pin, name, both modes, function and
            /// comments, so heading rows print the six headings.
            /// </summary>
            public override string ToString()
            {
                string[] emptyRow = Enumerable.Repeat(string.Empty, 6).ToArray();
                if (Index == -2)
                {
                    emptyRow[0] = Title;
                }
                else
                {
                    emptyRow[0] = Pin;
                    emptyRow[1] = Name;
                    emptyRow[2] = ModeA;
                    emptyRow[3] = ModeB;
                    emptyRow[4] = Function;
                    emptyRow[5] = Comments;
                }

                return String.Join(",", emptyRow);
            }

            /// <summary>
            /// Builds one cell. Spans are set only when positive. Title and heading rows get a grey
            /// background. Spanned cells are centred vertically and others are top-aligned. 'L',
            /// 'C', 'J' and 'R' choose the text alignment, and any other letter keeps the default.
            /// Text is 14 pt Consolas, and a picture is inserted at a quarter of its pixel size, so
            /// 400x800 appears as 100x200.
            /// </summary>
            private TableCell GetTableCell(string Content, char alignment = 'L', int colSpan = 0, int rowSpan = 0, Image image = null, TableCellBorders borders = null)
            {
                TableCell tc = new TableCell();
                if (colSpan > 0) tc.ColumnSpan = colSpan;
                if (rowSpan > 0) tc.RowSpan = rowSpan;
                //only background the pattern table
                if (Index == -2 || Index == -1) tc.Background = Color.LightGray;
                if(borders != null) tc.Borders = borders;
                tc.VerticalAlignment = rowSpan > 0 ? Telerik.WinForms.Documents.Layout.RadVerticalAlignment.Center : Telerik.WinForms.Documents.Layout.RadVerticalAlignment.Top;

                if (alignment == 'L') tc.TextAlignment = Telerik.WinForms.Documents.Layout.RadTextAlignment.Left;
                else if (alignment == 'C') tc.TextAlignment = Telerik.WinForms.Documents.Layout.RadTextAlignment.Center;
                else if (alignment == 'J') tc.TextAlignment = Telerik.WinForms.Documents.Layout.RadTextAlignment.Justify;
                else if (alignment == 'R') tc.TextAlignment = Telerik.WinForms.Documents.Layout.RadTextAlignment.Right;

                Paragraph para = new Paragraph();
                if (!String.IsNullOrEmpty(Content))
                {
                    Span text = new Span
                    {
                        Text = Content,
                        FontFamily = new Telerik.WinControls.RichTextEditor.UI.FontFamily("Consolas"),
                        FontSize = NORMALFONTSIZE
                    };
                    para.Inlines.Add(text);
                }
                if (image != null)
                {
                    using (System.IO.MemoryStream imageStream = new System.IO.MemoryStream())
                    {
                        image.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
                        para.Inlines.Add(new ImageInline(imageStream, new Telerik.WinControls.RichTextEditor.UI.Size(image.Size.Width / 4, image.Size.Height / 4), "png"));
                    }
                }
                tc.Blocks.Add(para);

                return tc;
            }
        }
        #endregion
        #endregion

        #region "Component Designer generated code"
        /// <summary>
        /// Disposes the designer's component container, which owns both context menus, before the
        /// base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The diagram fills the left panel; the right holds a page view with
        /// bottom tabs for Connectors, Patterns and Notes. The Notes page is split into the notes
        /// editors and the attached-document list with its Add, Remove and Open buttons. This
        /// method wires the diagram's KeyDown, the page-change handler and Zoom to fit; the
        /// constructor attaches the other handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rscContainerSystem = new Telerik.WinControls.UI.RadSplitContainer();
            this.SplitPanel15 = new Telerik.WinControls.UI.SplitPanel();
            this.rdVehicle = new Telerik.WinControls.UI.RadDiagram();
            this.SplitPanel16 = new Telerik.WinControls.UI.SplitPanel();
            this.rpvRHS = new Telerik.WinControls.UI.RadPageView();
            this.rpvConnectors = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvpTable = new Telerik.WinControls.UI.RadPageViewPage();
            this.rlvPatterns = new Telerik.WinControls.UI.RadListView();
            this.rpvpDocuments = new Telerik.WinControls.UI.RadPageViewPage();
            this.radSplitContainer1 = new Telerik.WinControls.UI.RadSplitContainer();
            this.spLHSpanel = new Telerik.WinControls.UI.SplitPanel();
            this.panNotes = new System.Windows.Forms.Panel();
            this.spRHSpanel = new Telerik.WinControls.UI.SplitPanel();
            this.LvwDocs = new System.Windows.Forms.ListView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btRemoveDocument = new System.Windows.Forms.Button();
            this.btAddDocument = new System.Windows.Forms.Button();
            this.btOpenDocument = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cmsImage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomToFitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLEDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsConnectors = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetZoomLevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.rscContainerSystem)).BeginInit();
            this.rscContainerSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPanel15)).BeginInit();
            this.SplitPanel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdVehicle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPanel16)).BeginInit();
            this.SplitPanel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvRHS)).BeginInit();
            this.rpvRHS.SuspendLayout();
            this.rpvpTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rlvPatterns)).BeginInit();
            this.rpvpDocuments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).BeginInit();
            this.radSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spLHSpanel)).BeginInit();
            this.spLHSpanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spRHSpanel)).BeginInit();
            this.spRHSpanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.cmsImage.SuspendLayout();
            this.cmsConnectors.SuspendLayout();
            this.SuspendLayout();
            // 
            // rscContainerSystem
            // 
            this.rscContainerSystem.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rscContainerSystem.Controls.Add(this.SplitPanel15);
            this.rscContainerSystem.Controls.Add(this.SplitPanel16);
            this.rscContainerSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rscContainerSystem.Location = new System.Drawing.Point(0, 0);
            this.rscContainerSystem.Name = "rscContainerSystem";
            this.rscContainerSystem.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.rscContainerSystem.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.rscContainerSystem.Size = new System.Drawing.Size(1049, 621);
            this.rscContainerSystem.SplitterWidth = 6;
            this.rscContainerSystem.TabIndex = 1;
            this.rscContainerSystem.TabStop = false;
            // 
            // SplitPanel15
            // 
            this.SplitPanel15.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.SplitPanel15.Controls.Add(this.rdVehicle);
            this.SplitPanel15.Location = new System.Drawing.Point(0, 0);
            this.SplitPanel15.Name = "SplitPanel15";
            this.SplitPanel15.Padding = new System.Windows.Forms.Padding(3);
            this.SplitPanel15.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 200);
            this.SplitPanel15.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.SplitPanel15.Size = new System.Drawing.Size(319, 621);
            this.SplitPanel15.SizeInfo.AbsoluteSize = new System.Drawing.Size(319, 200);
            this.SplitPanel15.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.SplitPanel15.SizeInfo.SplitterCorrection = new System.Drawing.Size(31, 0);
            this.SplitPanel15.TabIndex = 0;
            this.SplitPanel15.TabStop = false;
            this.SplitPanel15.Text = "SplitPanel15";
            // 
            // rdVehicle
            // 
            this.rdVehicle.AllowCopy = false;
            this.rdVehicle.AllowCut = false;
            this.rdVehicle.AllowPaste = false;
            this.rdVehicle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rdVehicle.EnableAnalytics = false;
            this.rdVehicle.HorizontalScrollbarVisibility = Telerik.WinControls.UI.Diagrams.ScrollBarVisibility.Hidden;
            this.rdVehicle.IsBackgroundSurfaceVisible = false;
            this.rdVehicle.IsInformationAdornerVisible = false;
            this.rdVehicle.IsSettingsPaneEnabled = false;
            this.rdVehicle.IsSnapToGridEnabled = false;
            this.rdVehicle.IsSnapToItemsEnabled = false;
            this.rdVehicle.Location = new System.Drawing.Point(3, 3);
            this.rdVehicle.Name = "rdVehicle";
            this.rdVehicle.SelectionMode = Telerik.Windows.Diagrams.Core.SelectionMode.Extended;
            this.rdVehicle.Size = new System.Drawing.Size(313, 615);
            this.rdVehicle.TabIndex = 0;
            this.rdVehicle.Text = "radDiagram1";
            this.rdVehicle.VerticalScrollbarVisibility = Telerik.WinControls.UI.Diagrams.ScrollBarVisibility.Hidden;
            this.rdVehicle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rdVehicle_KeyDown);
            // 
            // SplitPanel16
            // 
            this.SplitPanel16.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.SplitPanel16.Controls.Add(this.rpvRHS);
            this.SplitPanel16.Location = new System.Drawing.Point(325, 0);
            this.SplitPanel16.Name = "SplitPanel16";
            this.SplitPanel16.Padding = new System.Windows.Forms.Padding(3);
            this.SplitPanel16.RootElement.ControlBounds = new System.Drawing.Rectangle(325, 0, 200, 200);
            this.SplitPanel16.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.SplitPanel16.Size = new System.Drawing.Size(724, 621);
            this.SplitPanel16.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.03129447F, 0F);
            this.SplitPanel16.SizeInfo.SplitterCorrection = new System.Drawing.Size(-31, 0);
            this.SplitPanel16.TabIndex = 1;
            this.SplitPanel16.TabStop = false;
            this.SplitPanel16.Text = "SplitPanel16";
            // 
            // rpvRHS
            // 
            this.rpvRHS.Controls.Add(this.rpvConnectors);
            this.rpvRHS.Controls.Add(this.rpvpTable);
            this.rpvRHS.Controls.Add(this.rpvpDocuments);
            this.rpvRHS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvRHS.Location = new System.Drawing.Point(3, 3);
            this.rpvRHS.Name = "rpvRHS";
            this.rpvRHS.SelectedPage = this.rpvpDocuments;
            this.rpvRHS.Size = new System.Drawing.Size(718, 615);
            this.rpvRHS.TabIndex = 0;
            this.rpvRHS.SelectedPageChanged += new System.EventHandler(this.RpvRHS_SelectedPageChanged);
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).ItemAlignment = Telerik.WinControls.UI.StripViewItemAlignment.Near;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Bottom;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.rpvRHS.GetChildAt(0))).BackColor = System.Drawing.SystemColors.MenuBar;
            // 
            // rpvConnectors
            // 
            this.rpvConnectors.ItemSize = new System.Drawing.SizeF(73F, 28F);
            this.rpvConnectors.Location = new System.Drawing.Point(10, 10);
            this.rpvConnectors.Name = "rpvConnectors";
            this.rpvConnectors.Size = new System.Drawing.Size(697, 567);
            this.rpvConnectors.Text = "Connectors";
            // 
            // rpvpTable
            // 
            this.rpvpTable.Controls.Add(this.rlvPatterns);
            this.rpvpTable.ItemSize = new System.Drawing.SizeF(57F, 28F);
            this.rpvpTable.Location = new System.Drawing.Point(10, 10);
            this.rpvpTable.Name = "rpvpTable";
            this.rpvpTable.Size = new System.Drawing.Size(697, 567);
            this.rpvpTable.Text = "Patterns";
            // 
            // rlvPatterns
            // 
            this.rlvPatterns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rlvPatterns.ItemSpacing = -1;
            this.rlvPatterns.Location = new System.Drawing.Point(0, 0);
            this.rlvPatterns.Name = "rlvPatterns";
            this.rlvPatterns.Size = new System.Drawing.Size(697, 567);
            this.rlvPatterns.TabIndex = 0;
            this.rlvPatterns.ThemeName = "Office2013Light";
            this.rlvPatterns.ViewType = Telerik.WinControls.UI.ListViewType.DetailsView;
            // 
            // rpvpDocuments
            // 
            this.rpvpDocuments.Controls.Add(this.radSplitContainer1);
            this.rpvpDocuments.ItemSize = new System.Drawing.SizeF(46F, 28F);
            this.rpvpDocuments.Location = new System.Drawing.Point(10, 10);
            this.rpvpDocuments.Name = "rpvpDocuments";
            this.rpvpDocuments.Padding = new System.Windows.Forms.Padding(10);
            this.rpvpDocuments.Size = new System.Drawing.Size(697, 567);
            this.rpvpDocuments.Text = "Notes";
            // 
            // radSplitContainer1
            // 
            this.radSplitContainer1.Controls.Add(this.spLHSpanel);
            this.radSplitContainer1.Controls.Add(this.spRHSpanel);
            this.radSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer1.Location = new System.Drawing.Point(10, 10);
            this.radSplitContainer1.Name = "radSplitContainer1";
            this.radSplitContainer1.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.radSplitContainer1.Size = new System.Drawing.Size(677, 547);
            this.radSplitContainer1.TabIndex = 0;
            this.radSplitContainer1.TabStop = false;
            // 
            // spLHSpanel
            // 
            this.spLHSpanel.Controls.Add(this.panNotes);
            this.spLHSpanel.Location = new System.Drawing.Point(0, 0);
            this.spLHSpanel.Name = "spLHSpanel";
            this.spLHSpanel.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spLHSpanel.Size = new System.Drawing.Size(427, 547);
            this.spLHSpanel.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.1350148F, 0F);
            this.spLHSpanel.SizeInfo.SplitterCorrection = new System.Drawing.Size(95, 0);
            this.spLHSpanel.TabIndex = 0;
            this.spLHSpanel.TabStop = false;
            this.spLHSpanel.Text = "splitPanel1";
            // 
            // panNotes
            // 
            this.panNotes.AutoScroll = true;
            this.panNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panNotes.Location = new System.Drawing.Point(0, 0);
            this.panNotes.Name = "panNotes";
            this.panNotes.Size = new System.Drawing.Size(427, 547);
            this.panNotes.TabIndex = 0;
            // 
            // spRHSpanel
            // 
            this.spRHSpanel.Controls.Add(this.LvwDocs);
            this.spRHSpanel.Controls.Add(this.tableLayoutPanel1);
            this.spRHSpanel.Controls.Add(this.label2);
            this.spRHSpanel.Location = new System.Drawing.Point(431, 0);
            this.spRHSpanel.Name = "spRHSpanel";
            this.spRHSpanel.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spRHSpanel.Size = new System.Drawing.Size(246, 547);
            this.spRHSpanel.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.1350148F, 0F);
            this.spRHSpanel.SizeInfo.MinimumSize = new System.Drawing.Size(245, 0);
            this.spRHSpanel.SizeInfo.SplitterCorrection = new System.Drawing.Size(-95, 0);
            this.spRHSpanel.TabIndex = 1;
            this.spRHSpanel.TabStop = false;
            this.spRHSpanel.Text = "splitPanel2";
            // 
            // LvwDocs
            // 
            this.LvwDocs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LvwDocs.HideSelection = false;
            this.LvwDocs.Location = new System.Drawing.Point(0, 19);
            this.LvwDocs.Name = "LvwDocs";
            this.LvwDocs.Size = new System.Drawing.Size(246, 497);
            this.LvwDocs.TabIndex = 1;
            this.LvwDocs.UseCompatibleStateImageBehavior = false;
            this.LvwDocs.View = System.Windows.Forms.View.List;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel1.Controls.Add(this.btRemoveDocument, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btAddDocument, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btOpenDocument, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 516);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(246, 31);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // btRemoveDocument
            // 
            this.btRemoveDocument.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btRemoveDocument.Location = new System.Drawing.Point(85, 3);
            this.btRemoveDocument.Name = "btRemoveDocument";
            this.btRemoveDocument.Size = new System.Drawing.Size(75, 23);
            this.btRemoveDocument.TabIndex = 1;
            this.btRemoveDocument.Text = "Remove";
            this.btRemoveDocument.UseVisualStyleBackColor = true;
            // 
            // btAddDocument
            // 
            this.btAddDocument.Location = new System.Drawing.Point(0, 3);
            this.btAddDocument.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btAddDocument.Name = "btAddDocument";
            this.btAddDocument.Size = new System.Drawing.Size(75, 23);
            this.btAddDocument.TabIndex = 0;
            this.btAddDocument.Text = "Add";
            this.btAddDocument.UseVisualStyleBackColor = true;
            // 
            // btOpenDocument
            // 
            this.btOpenDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOpenDocument.Location = new System.Drawing.Point(171, 3);
            this.btOpenDocument.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btOpenDocument.Name = "btOpenDocument";
            this.btOpenDocument.Size = new System.Drawing.Size(75, 23);
            this.btOpenDocument.TabIndex = 2;
            this.btOpenDocument.Text = "&Open";
            this.btOpenDocument.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.label2.Size = new System.Drawing.Size(114, 19);
            this.label2.TabIndex = 4;
            this.label2.Text = "Attached Documents";
            // 
            // cmsImage
            // 
            this.cmsImage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomToFitToolStripMenuItem,
            this.addLEDToolStripMenuItem,
            this.addTextToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.cmsImage.Name = "cmsImage";
            this.cmsImage.Size = new System.Drawing.Size(135, 92);
            // 
            // zoomToFitToolStripMenuItem
            // 
            this.zoomToFitToolStripMenuItem.Name = "zoomToFitToolStripMenuItem";
            this.zoomToFitToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.zoomToFitToolStripMenuItem.Text = "Zoom to fit";
            this.zoomToFitToolStripMenuItem.Click += new System.EventHandler(this.ZoomToFitToolStripMenuItem_Click);
            // 
            // addLEDToolStripMenuItem
            // 
            this.addLEDToolStripMenuItem.Name = "addLEDToolStripMenuItem";
            this.addLEDToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.addLEDToolStripMenuItem.Text = "Add LED";
            // 
            // addTextToolStripMenuItem
            // 
            this.addTextToolStripMenuItem.Name = "addTextToolStripMenuItem";
            this.addTextToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.addTextToolStripMenuItem.Text = "Add Text";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            // 
            // cmsConnectors
            // 
            this.cmsConnectors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetZoomLevelToolStripMenuItem,
            this.zoomInToolStripMenuItem,
            this.zoomOutToolStripMenuItem});
            this.cmsConnectors.Name = "cmsConnectors";
            this.cmsConnectors.Size = new System.Drawing.Size(168, 70);
            // 
            // resetZoomLevelToolStripMenuItem
            // 
            this.resetZoomLevelToolStripMenuItem.Name = "resetZoomLevelToolStripMenuItem";
            this.resetZoomLevelToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.resetZoomLevelToolStripMenuItem.Text = "Reset &Zoom Level";
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.zoomInToolStripMenuItem.Text = "Zoom &In";
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.zoomOutToolStripMenuItem.Text = "Zoom &Out";
            // 
            // ucSystem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rscContainerSystem);
            this.Name = "ucSystem";
            this.Size = new System.Drawing.Size(1049, 621);
            ((System.ComponentModel.ISupportInitialize)(this.rscContainerSystem)).EndInit();
            this.rscContainerSystem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitPanel15)).EndInit();
            this.SplitPanel15.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdVehicle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SplitPanel16)).EndInit();
            this.SplitPanel16.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rpvRHS)).EndInit();
            this.rpvRHS.ResumeLayout(false);
            this.rpvpTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rlvPatterns)).EndInit();
            this.rpvpDocuments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).EndInit();
            this.radSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spLHSpanel)).EndInit();
            this.spLHSpanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spRHSpanel)).EndInit();
            this.spRHSpanel.ResumeLayout(false);
            this.spRHSpanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.cmsImage.ResumeLayout(false);
            this.cmsConnectors.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
