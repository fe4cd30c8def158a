// Stand-in for Telerik's RadControlSpyForm, on plain WinForms: the open forms' control trees, and the
// selected control's properties in a PropertyGrid.
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.RadControlSpy
{
    public class RadControlSpyForm : Form
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly PropertyGrid properties = new PropertyGrid { Dock = DockStyle.Fill };

        public RadControlSpyForm()
        {
            Text = "Control Spy";
            Size = new System.Drawing.Size(900, 600);
            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(tree);
            split.Panel2.Controls.Add(properties);
            Controls.Add(split);
            tree.AfterSelect += (s, e) => properties.SelectedObject = e.Node.Tag;
            Load += (s, e) => tree.Nodes.AddRange(Application.OpenForms.Cast<Form>().Where(f => f != this).Select(Node).ToArray());
        }

        /// <summary>
        /// Only the WinForms control tree is listed; Telerik's spy also shows each RadControl's
        /// element tree.
        /// </summary>
        private static TreeNode Node(Control control) =>
            new TreeNode(control.GetType().Name + " " + control.Name, control.Controls.Cast<Control>().Select(Node).ToArray()) { Tag = control };
    }
}
