using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Lists the panels of the station's workpieces with a check box each; unticking a panel hides
    /// its parts in the station.
    /// </summary>
    public class UCShowHidePanels : UCBase
    {
        private readonly CheckedListBox lstPanels = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public UCShowHidePanels()
        {
            Controls.Add(lstPanels);
            if (WorkPieceManager.Instance.WorkPieceCollection != null)
                foreach (PaintWorkpiece workpiece in WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs)
                    foreach (PaintPanel panel in workpiece.PanelRefs)
                        lstPanels.Items.Add(panel, panel.Visible);
            lstPanels.ItemCheck += (s, e) => ((PaintPanel)lstPanels.Items[e.Index]).Visible = e.NewValue == CheckState.Checked;
        }

        internal void RemovePanels() => lstPanels.Items.Clear();
    }
}
