using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Lists the panels of the imported workpiece with a check box each; unticking a panel hides
    /// its parts in the station.
    /// </summary>
    public class UCShowHidePanels : UCBase
    {
        private readonly CheckedListBox lstPanels = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public UCShowHidePanels()
        {
            Controls.Add(lstPanels);
            if (NodeWorkpieces.Instance != null)
                foreach (PaintWorkpiece workpiece in NodeWorkpieces.Instance.Children.Select(n => n.Tag).OfType<PaintWorkpiece>())
                    foreach (PaintPanel panel in workpiece.PanelRefs)
                        lstPanels.Items.Add(panel, panel.PartRefs.OfType<GraphicComponent>().All(p => p.Visible));
            lstPanels.ItemCheck += (s, e) => SetVisible((PaintPanel)lstPanels.Items[e.Index], e.NewValue == CheckState.Checked);
        }

        internal static void SetVisible(PaintPanel panel, bool visible)
        {
            foreach (GraphicComponent part in panel.PartRefs.OfType<GraphicComponent>())
                part.Visible = visible;
        }

        internal void RemovePanels() => lstPanels.Items.Clear();
    }
}
