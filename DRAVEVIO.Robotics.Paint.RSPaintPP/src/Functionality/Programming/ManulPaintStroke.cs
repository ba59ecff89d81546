using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming
{
    /// <summary>
    /// The ribbon's manual paint stroke: picks on the surface make a new stroke after the selected
    /// stroke, or after the last stroke of the active tab's program; without a stroke, the first
    /// stroke of the selected procedure, or of the active one.
    /// </summary>
    public class ManulPaintStroke : InsertManualPaintStroke
    {
        public ManulPaintStroke(SettingCtrl settingCtrl)
            : base(PaintSystemNode.GetLgTaskFromActiveTab(), settingCtrl, StrokeToFollow())
        {
        }

        public void Unsubscribe()
        {
            UnSubscribe();
        }

        private static TreeNode StrokeToFollow()
        {
            TreeNode selected = PaintAddin.browserWindow.ActiveTabView.SelectedNode;
            if (selected is NodeStroke)
                return selected;
            return Descendants(PaintAddin.browserWindow.ActiveTabView.Nodes).LastOrDefault(n => n is NodeStroke)
                ?? (selected as NodeProcedure ?? Helper.GetNodeFromUniqueId(PaintSystemNode.GetLgTaskFromActiveTab().Task.ActivePathProcedure.UniqueId));
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Descendants(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Descendants(node.Nodes))
                    yield return child;
            }
        }
    }
}
