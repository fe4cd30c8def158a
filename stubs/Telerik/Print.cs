// Stand-in for Telerik UI for WinForms printing and forms (RadForm, RadPrintDocument, RadPrintPreviewDialog,
// PrintSettingsDialog), on plain WinForms printing (PrintDocument, PrintPreviewControl).
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using Telerik.WinForms.Documents.Model;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Prints and previews an editor's document by laying it out into pages. Each page is scaled to
    /// the paper and printed in landscape when it is wider than tall. The preview dialog offers
    /// print, settings and page stepping, and the settings dialog picks a printer and a number of
    /// copies.
    /// </summary>
    public class RadForm : Form
    {
        /// <summary>
        /// ThemeName is only stored and no theme is applied, unlike Telerik, where it sets the
        /// form's theme.
        /// </summary>
        public string ThemeName { get; set; }
    }

    // Prints the pages of its associated editor's document, each scaled to the paper.
    public class RadPrintDocument : PrintDocument
    {
        List<DocumentPage> pages;
        int next;

        public RadRichTextEditor AssociatedObject { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            pages = DocumentLayout.Pages(AssociatedObject.Document);
            next = 0;
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            base.OnQueryPageSettings(e);
            if (next < pages.Count) e.PageSettings.Landscape = pages[next].Size.Width > pages[next].Size.Height;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (pages.Count == 0) return;
            DocumentPage page = pages[next++];
            float scale = Math.Min(e.PageBounds.Width / page.Size.Width, e.PageBounds.Height / page.Size.Height);
            e.Graphics.ScaleTransform(scale, scale);
            page.Paint(new GdiPainter(e.Graphics));
            e.HasMorePages = next < pages.Count;
        }
    }

    public class RadPrintPreviewDialog : RadForm
    {
        protected PrintPreviewControl printPreviewControl;
        readonly ToolStripLabel pageCount = new ToolStripLabel();

        public RadPrintPreviewDialog(RadPrintDocument document)
        {
            Document = document;
            Text = "Print Preview";
            Size = new System.Drawing.Size(800, 900);
            printPreviewControl = new PrintPreviewControl { Dock = DockStyle.Fill, Document = document, AutoZoom = true };
            var bar = new ToolStrip();
            bar.Items.Add("Print", null, (s, e) =>
            {
                using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // Mono's preview leaves its own (preview) controller on the document, so it would print
                        // to the preview again: the job goes through the standard controller there.
                        if (Type.GetType("Mono.Runtime") != null) document.PrintController = new StandardPrintController();
                        document.Print();
                    }
            });
            bar.Items.Add("Settings", null, (s, e) => OnShowPrintSettingsDialog());
            bar.Items.Add("<", null, (s, e) => printPreviewControl.StartPage = Math.Max(0, printPreviewControl.StartPage - 1));
            bar.Items.Add(">", null, (s, e) => printPreviewControl.StartPage++);
            bar.Items.Add(pageCount);
            Controls.Add(printPreviewControl);
            Controls.Add(bar);
            UpdatePageCount();
        }

        public RadPrintDocument Document { get; }

        protected virtual void OnShowPrintSettingsDialog()
        {
            using (PrintSettingsDialog dialog = Document.AssociatedObject.GetSettingsDialog(Document))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    printPreviewControl.InvalidatePreview();
                    UpdatePageCount();
                }
            }
        }

        void UpdatePageCount() => pageCount.Text = DocumentLayout.Pages(Document.AssociatedObject.Document).Count + " page(s)";
    }

    // Chooses the printer and the number of copies.
    public class PrintSettingsDialog : RadForm
    {
        public PrintSettingsDialog(RadPrintDocument document)
        {
            Text = "Print Settings";
            Size = new System.Drawing.Size(360, 220);
            var printers = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (string printer in PrinterSettings.InstalledPrinters) printers.Items.Add(printer);
            printers.SelectedItem = document.PrinterSettings.PrinterName;
            var copies = new NumericUpDown { Dock = DockStyle.Top, Minimum = 1, Maximum = 999, Value = Math.Max((short)1, document.PrinterSettings.Copies) };
            var page = new RadPageViewPage { Text = "Printer" };
            page.Controls.Add(copies);
            page.Controls.Add(printers);
            PageView.Pages.Add(page);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                if (printers.SelectedItem != null) document.PrinterSettings.PrinterName = (string)printers.SelectedItem;
                document.PrinterSettings.Copies = (short)copies.Value;
            };
            Controls.Add(PageView);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public RadPageView PageView { get; } = new RadPageView { Dock = DockStyle.Fill };
    }
}
