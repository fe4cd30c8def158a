/*
 * Adds Ctrl+mouse-wheel zoom to a Telerik list view by rebuilding its font at a new size, clamped
 * to 6–30 points, and shows the zoom as a percentage of 9.75 points in a short-lived tooltip.
 * Ctrl+middle-click resets the size to 9.75. Outside code can set or read the size through the
 * internal accessors. Each size change also best-fits columns in details view and resynchronizes
 * the visual items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;


namespace RenveLix
{
    public class TextSizableRadListView : RadListView
    {
        /// <summary>
        /// A value of 0 means no size has been chosen yet, and checkInitialFont then takes the
        /// control's current font size.
        /// </summary>
        private float fontSize = 0;
        private readonly float DEFLTSIZE = 9.75f;
        private Font f;
        private readonly RadToolTip toolTip = new RadToolTip();

        public override string ThemeClassName
        {
            get
            {
                // Returns the base RadListView name, so this subclass is styled by the list view
                // theme.
                return typeof(RadListView).FullName;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // This requires exactly Control, so Ctrl+Shift with the wheel falls through to normal
            // wheel handling.
            if (ModifierKeys == Keys.Control)
            {
                HandledMouseEventArgs handled = e as HandledMouseEventArgs;
                if (handled != null)
                {
                    handled.Handled = true;
                }

                checkInitialFont();
                // Each wheel event moves the size by one point, however large Delta is.
                if (e.Delta > 0)
                {
                    fontSize++;
                }
                else
                {
                    fontSize--;
                }

                applyFontSize();
                displayFontZoom();
            }
            else
            {
                base.OnMouseWheel(e);
            }
        }

        private void displayFontZoom()
        {
            // The value is rounded to the nearest 10%, for example 12 / 9.75 * 10 = 12.3, which
            // rounds to 12 and shows as "Zoom 120%".
            toolTip.Show(string.Format("Zoom {0}%", Math.Round(fontSize / DEFLTSIZE * 10f) * 10d), 500);
        }

        private void checkInitialFont()
        {
            if (f == null)
            {
                // A size already stored by setNewFontSize is kept, and only a 0 is replaced by the
                // current font size.
                fontSize = fontSize == 0 ? Font.Size : fontSize;
                f = new Font(Font.FontFamily, fontSize, Font.Style);
            }
        }

        internal void setNewFontSize(float NewSize)
        {
            // Passing 0 resets the size to the default.
            if (NewSize == 0f) NewSize = DEFLTSIZE;
            fontSize = NewSize;
            applyFontSize();
        }

        internal float getFontSize()
        {
            return fontSize;
        }

        private void applyFontSize()
        {
            checkInitialFont();
            // This clamps the size, so 31 becomes 30 and 4 becomes 6.
            fontSize = Math.Max(6f, Math.Min(30f, fontSize));

            f = new Font(f.FontFamily, Math.Max(6f, fontSize), f.Style);
            // The stored size is read back from the Font that was actually created.
            fontSize = f.Size;

            this.Font = f;
            AdjustColumnsWidth();
            ListViewElement.SynchronizeVisualItems();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle && ModifierKeys == Keys.Control)
            {
                HandledMouseEventArgs handled = e as HandledMouseEventArgs;
                if (handled != null)
                {
                    handled.Handled = true;
                }

                fontSize = DEFLTSIZE;
                applyFontSize();
                displayFontZoom();
            }

            // The base handler still runs after a reset.
            base.OnMouseClick(e);
        }

        private void AdjustColumnsWidth()
        {
            // Rows may change height to fit the new font, and BestFitColumns runs only when the
            // view is a details view.
            AllowArbitraryItemHeight = true;
            DetailListViewElement detailsElement = ListViewElement.ViewElement as DetailListViewElement;
            detailsElement?.BestFitColumns();
           
        }
    }
}
