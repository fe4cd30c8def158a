using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.VisualBasic.CompilerServices;

namespace RenveLix
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Component Designer generated code

        internal System.Windows.Forms.ImageList ilTabImages;
        internal System.Windows.Forms.ToolStripMenuItem CloseProjectToolStripMenuItem;
        internal System.Windows.Forms.ContextMenuStrip cmsTabRightClick;
        private Telerik.WinControls.UI.RadPageView tcLightbar;
        private System.Windows.Forms.ToolStripMenuItem selectBackgroundImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectBackgroundOpacityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDeviceAddressesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDeviceNamesToolStripMenuItem;
        #endregion
    }
}
