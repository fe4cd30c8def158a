/*
 * Check box that paints normally, then, only in the Indeterminate state, draws a cross image from
 * the project resources at (2, 4) over the result.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
namespace RenveLix
{
    public class crossCheckBox : CheckBox
    {
        public crossCheckBox() : base()
        {
        }

        protected override void OnPaint(PaintEventArgs pEvent)
        {
            base.OnPaint(pEvent);
            if (CheckState == CheckState.Indeterminate)
            {
                pEvent.Graphics.DrawImage(Properties.Resources.crossCheckBox, new Point(2, 4));
            }
        }
    }
}
