/*
 * Lets the user pick one clipping plane from the station's MeshModel_ClippingPlane group and move
 * or rotate it with six spinners. InitUI, or a click on the combo box, fills the list from the
 * station. Choosing an entry selects that plane in the scene, enables the spinners and places a
 * text label at the plane. Each spinner writes one transform component of the selected plane, and
 * the translation spinners also rebuild the label. indicatorObjects holds every label on screen,
 * so RemoveLabels runs before each CreateLabels to keep a single label, and Reset empties it.
 */
using DRAVEVIO.Robotics.Math;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality
{
    public partial class UCPlanes : UserControl
    {
        private const string meshModelClippingPlane = "MeshModel_ClippingPlane";
        /// <summary>
        /// Labels currently drawn in the scene; kept so they can be removed before new ones are
        /// made.
        /// </summary>
        readonly List<IndicatorObject> indicatorObjects = new List<IndicatorObject>();

        public UCPlanes()
        {
            InitializeComponent();
            BackColor = UIHelper.GetRSBackGroundColor();
        }

        public void InitUI(bool enabled)
        {
            cbSelectPlane.Items.Clear();
            // The prompt entry sits at index 0 until a real plane is chosen, at which point the
            // selection handler removes it.
            cbSelectPlane.Items.Add(ResManager.GetString("CB_SELECTPLANE"));
            GraphicComponentGroup gcg = GetGraphicComponentGroup();
            if (gcg != null)
                PopulatePlanes(gcg);
            cbSelectPlane.Enabled = enabled;
            lblRotate.Text = ResManager.GetString("LBL_ROTATE");
            lblTranslate.Text = ResManager.GetString("LBL_TRANSLATE");
            label1.Text = ResManager.GetString("LBL_ADJUSTPLANES");
        }

        private void numRotationX_ValueChanged(object sender, EventArgs e)
        {
            // The spinner's degrees are converted to radians unscaled. Nothing happens while
            // the prompt string or nothing is selected.
            if (cbSelectPlane.SelectedItem is GraphicComponent gc)
                gc.Transform.RX = Globals.DegToRad((double)numRotationX.Value);
        }

        private void numRotationY_ValueChanged(object sender, EventArgs e)
        {
            if (cbSelectPlane.SelectedItem as GraphicComponent is GraphicComponent gc)
                gc.Transform.RY = Globals.DegToRad((double)numRotationY.Value);
        }

        private void numRotationZ_ValueChanged(object sender, EventArgs e)
        {
            if (cbSelectPlane.SelectedItem as GraphicComponent is GraphicComponent gc)
                gc.Transform.RZ = Globals.DegToRad((double)numRotationZ.Value);
        }

        private void cbSelectPlane_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from the station on every click, so planes added or removed
            // since the last fill show up. No prompt entry is added here, so index 0 becomes the
            // first plane.
            object selected = cbSelectPlane.SelectedItem;
            cbSelectPlane.Items.Clear();
            GraphicComponentGroup gcg = GetGraphicComponentGroup();
            if (gcg != null)
                PopulatePlanes(gcg);
            if (selected is GraphicComponent && cbSelectPlane.Items.Contains(selected))
                cbSelectPlane.SelectedItem = selected;
        }

        private void CreateLabels(string text)
        {
            if (cbSelectPlane.SelectedItem is GraphicComponent gc)
            {
                // Each plane's vector array is looked up by matching its name against the combo
                // item's text. arrVectors[1] gives the label position, so the array must hold at
                // least two vectors.
                Dictionary<GraphicComponent, Vector3[]> dictGraphicComponents = DRAVEVIO.Robotics.RobotStudioPaint.Process.CommonFunctions.RetrieveClippingPlanes();
                foreach (GraphicComponent gc1 in dictGraphicComponents.Keys)
                {
                    if (gc1.Name == text)
                    {
                        Vector3[] arrVectors = dictGraphicComponents[gc1];
                        IndicatorObject indicatorObject = IndicatorObject.CreateIndicator_Text(new Matrix4(arrVectors[1]), text);
                        if (indicatorObjects.Contains(indicatorObject))
                        {
                            break;
                        }
                        else
                        {
                            indicatorObjects.Add(indicatorObject);
                            // Only the first plane with a matching name gets a label.
                            break;
                        }
                    }
                }
            }
        }

        private void RemoveLabels()
        {
            foreach (IndicatorObject io in indicatorObjects)
            {
                io.Remove();
            }
            indicatorObjects.Clear();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The prompt is dropped only when real planes follow it, so a list holding just the
            // prompt keeps it.
            if (cbSelectPlane.Items.Count > 1 && cbSelectPlane.Items[0].ToString().Equals(ResManager.GetString("CB_SELECTPLANE")))
            {
                cbSelectPlane.Items.RemoveAt(0);
            }
            // Replaces the scene selection with the chosen plane alone.
            Selection.SelectedObjects.Clear();
            Selection.SelectedObjects.Add(cbSelectPlane.SelectedItem);
            tableLayoutPanel3.Enabled = true;
            tableLayoutPanel4.Enabled = true;
            RemoveLabels();
            CreateLabels(cbSelectPlane.SelectedItem.ToString());
        }

        private void numTranslateX_ValueChanged(object sender, EventArgs e)
        {
            if (cbSelectPlane.SelectedItem is GraphicComponent gc)
            {
                // Scales the spinner value by 0.001, matching the Translate (mm) caption; 250
                // becomes 0.25. The label is then rebuilt so it follows the moved plane.
                gc.Transform.X = (double)numTranslateX.Value * 0.001;
                RemoveLabels();
                CreateLabels(cbSelectPlane.SelectedItem.ToString());
            }
        }

        private void numTranslateY_ValueChanged(object sender, EventArgs e)
        {
            if (cbSelectPlane.SelectedItem is GraphicComponent gc)
            {
                gc.Transform.Y = (double)numTranslateY.Value * 0.001;
                RemoveLabels();
                CreateLabels(cbSelectPlane.SelectedItem.ToString());
            }
        }

        private void numTranslateZ_ValueChanged(object sender, EventArgs e)
        {
            if (cbSelectPlane.SelectedItem is GraphicComponent gc)
            {
                gc.Transform.Z = (double)numTranslateZ.Value * 0.001;
                RemoveLabels();
                CreateLabels(cbSelectPlane.SelectedItem.ToString());
            }
        }

        private void PopulatePlanes(GraphicComponentGroup gcg)
        {

            foreach (object gc in gcg.GraphicComponents)
            {
                cbSelectPlane.Items.Add(gc);
            }
            //removing event handler so we won't trigger the event
            cbSelectPlane.SelectedIndexChanged -= new EventHandler(comboBox1_SelectedIndexChanged);
            cbSelectPlane.SelectedIndex = 0; //selecting the first element
            cbSelectPlane.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);

        }

        internal void Reset()
        {
            cbSelectPlane.Items.Clear();
            cbSelectPlane.Enabled = false;
            // These assignments raise ValueChanged. The list was cleared first, so no item is
            // selected and the handlers leave every plane's transform unchanged.
            numTranslateX.Value = numTranslateY.Value = numTranslateZ.Value = 0;
            numRotationX.Value = numRotationY.Value = numRotationZ.Value = 0;
            tableLayoutPanel3.Enabled = false;
            tableLayoutPanel4.Enabled = false;
            RemoveLabels();
        }

        /// <summary>
        /// Gets the clipping plane group from the active station.
        /// </summary>
        /// <returns> Returns the clipping plane group if present in the station and not empty, else returns null. </returns>
        private GraphicComponentGroup GetGraphicComponentGroup()
        {
            if (Station.ActiveStation.GraphicComponents.Contains(meshModelClippingPlane))
            {
                Station.ActiveStation.GraphicComponents.TryGetGraphicComponent(meshModelClippingPlane, out GraphicComponent gc);
                // A component of that name that is not a group is treated the same as no group.
                if (gc is GraphicComponentGroup gcg && gcg.GraphicComponents.Count > 0)
                {
                    return gcg;
                }
            }
            return null;
        }
    }
}
