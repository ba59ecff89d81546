/*
 * A user control that lists the children of the active station's "MeshModel_ClippingPlane" group
 * in a drop-down and shows a text indicator for the chosen one. InitUI refills the list with a
 * localized placeholder followed by those children, then selects the placeholder without running
 * the selection handler. Picking a component makes it the only selected station object and places
 * a text label at the second point stored for it by CommonFunctions.RetrieveClippingPlanes.
 * Picking the placeholder clears the selection instead. The indicatorObjects list holds the shown
 * labels so that RemoveLabels and Reset can remove them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using Station = DRAVEVIO.Robotics.RobotStudio.Stations.Station;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public class UCPlanes : UCBase
	{

        #region Local fields

        /// <summary>
        /// The name of the graphic component group of objects
        /// that may be used for clipping.
        /// </summary>
        private const string meshModelClippingPlane = "MeshModel_ClippingPlane";

        #region Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbSelectPlane;
        private System.Windows.Forms.Label label1;

        #endregion

        /// <summary>
        /// Labels currently shown for the selected plane. RemoveLabels empties it so that earlier
        /// labels do not stay visible.
        /// </summary>
        private readonly List<IndicatorObject> indicatorObjects = new List<IndicatorObject>();

        #endregion
        
        public UCPlanes()
		{
			InitializeComponent();
            // Replaces the designer's fixed caption with the localized resource string.
            label1.Text = ResManager.GetString("LBL_ADJUSTPLANES");
		}

		/// <summary>
		/// The placeholder is always at index 0. When no usable group exists, it is the only entry.
		/// </summary>
		public void InitUI(bool enabled)
		{
			cbSelectPlane.Items.Clear();
			cbSelectPlane.Items.Add(ResManager.GetString("CB_SELECTPLANE"));

            var gcg = GetGraphicComponentGroup();

		    if (gcg != null)
                PopulatePlanes(gcg);

		    cbSelectPlane.Enabled = enabled;
		}
		/// <summary>
		/// Does nothing unless the selection is a component. It searches the stored clipping-plane
		/// data by name, uses only the first match, and anchors the label at index 1 of that
		/// component's Vector3 array.
		/// </summary>
		private void CreateLabels(string text)
		{
			if (cbSelectPlane.SelectedItem is GraphicComponent)
			{
				Dictionary<GraphicComponent, Vector3[]> originData = CommonFunctions.RetrieveClippingPlanes();

				if (originData.Keys.Any(comp => comp.Name == text))
					foreach (GraphicComponent comp in originData.Keys)
					{
						if (comp.Name != text)
							continue;

						IndicatorObject textLabel = IndicatorObject.CreateIndicator_Text(new Matrix4(originData[comp][1]),
																						 text);
						if (indicatorObjects.Contains(textLabel))
							break;

						indicatorObjects.Add(textLabel);
						break;
					}
			}
		}

		private void RemoveLabels()
		{
			foreach (IndicatorObject label in indicatorObjects)
			{
				label.Remove();
			}
			indicatorObjects.Clear();
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The placeholder is recognized by comparing its text with the resource string, not by
			// its index.
			if (cbSelectPlane.SelectedItem.ToString().Equals(ResManager.GetString("CB_SELECTPLANE")))
			{
                Selection.SelectedObjects.Clear();
				RemoveLabels();
				return;
			}
            Selection.SelectedObjects.Clear();
            Selection.SelectedObjects.Add(cbSelectPlane.SelectedItem);
			// Old labels are removed before a new one is made, so each selection shows at most one
			// label.
			RemoveLabels();
			CreateLabels(cbSelectPlane.SelectedItem.ToString());
		}

		private void PopulatePlanes(GraphicComponentGroup gcg)
		{
            foreach (var item in gcg.GraphicComponents)
            {
                cbSelectPlane.Items.Add(item);
            }

			// Detaching the handler while index 0 is set keeps the refill from clearing the
			// station selection and removing labels.
			cbSelectPlane.SelectedIndexChanged -= comboBox1_SelectedIndexChanged;
			cbSelectPlane.SelectedIndex = 0;
			cbSelectPlane.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
		}

		/// <summary>
		/// Unlike InitUI, this leaves the drop-down empty and disabled, with no placeholder.
		/// </summary>
		internal void Reset()
		{
			cbSelectPlane.Items.Clear();
			cbSelectPlane.Enabled = false;
			RemoveLabels();
		}

        /// <summary>
        /// Retrieves the applicable graphic component group.
        /// </summary>
        /// <returns>The group found, or <c>null</c>.</returns>
        private GraphicComponentGroup GetGraphicComponentGroup()
        {
            // Returns null when the named component is missing, is not a group, or has no
            // children. InitUI then shows only the placeholder.
            if (Station.ActiveStation.GraphicComponents.Contains(meshModelClippingPlane))
            {
                GraphicComponent component;
                Station.ActiveStation.GraphicComponents.TryGetGraphicComponent(meshModelClippingPlane, out component);

                var gcg = component as GraphicComponentGroup;
                if (gcg != null && gcg.GraphicComponents.Count > 0)
                {
                    return gcg;
                }
            }

            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbSelectPlane = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbSelectPlane
            // 
            this.cbSelectPlane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSelectPlane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectPlane.FormattingEnabled = true;
            this.cbSelectPlane.Location = new System.Drawing.Point(8, 21);
            this.cbSelectPlane.Name = "cbSelectPlane";
            this.cbSelectPlane.Size = new System.Drawing.Size(242, 21);
            this.cbSelectPlane.TabIndex = 56;
            this.cbSelectPlane.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 15);
            this.label1.TabIndex = 57;
            this.label1.Text = "Adjust Planes";
            // 
            // UCPlanes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbSelectPlane);
            this.Controls.Add(this.label1);
            this.Name = "UCPlanes";
            this.Size = new System.Drawing.Size(263, 48);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
