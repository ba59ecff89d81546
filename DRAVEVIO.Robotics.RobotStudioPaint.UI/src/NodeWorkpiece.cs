/*
 * Builds the browser tree node for one paint workpiece and its panels. The constructor links the
 * node to the workpiece and to the station object with the same unique id. For each panel it drops
 * part references that have no parent, adds a panel child node, and makes the panel's visibility
 * match its parts. Init runs last because the icon it picks depends on the component's visibility
 * or library state.
 */
using System;
using System.ComponentModel;
using System.Linq;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using System.Windows.Media.Imaging;
using Xceed.Wpf.Toolkit;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public sealed class NodeWorkpiece : PanelBrowserNode
    {
        private string uid;

        public NodeWorkpiece(PaintWorkpiece workpiece)
            : base()
        {
            base.Text = workpiece.Name;
            uid = workpiece.WorkPieceUniqueId;
            Tag = workpiece;
            // The Component setter ignores null, so if no station object has this id the node
            // keeps no component and UpdateTreeNodeImage falls back to the default icon.
            Component = StationHelper.GetStation().GetObjectFromUniqueId(workpiece.WorkPieceUniqueId);
            foreach (PaintPanel panel in workpiece.PanelRefs)
            {
                // Part references whose Parent is null are pruned before the panel node is built,
                // so the child sees only parts still attached in the station.
                foreach (GraphicComponent part in panel.PartRefs.Where(part => part.Parent == null))
                {
                    panel.RemovePartRef(part as Part);
                }
                Children.Add(new NodePanel(panel) { IsSelected = panel.IsSelected});
                // Visibility is forced only when all parts agree; a mix of visible and hidden
                // parts leaves panel.Visible unchanged. A panel with no parts matches All on the
                // first test and is set hidden.
                if (panel.PartRefs.All(x => !x.Visible))
                {
                    panel.Visible = false;
                }
                else if (panel.PartRefs.All(x => x.Visible))
                {
                    panel.Visible = true;
                }
            }
            // Init must follow the Component assignment because UpdateTreeNodeImage reads
            // Component.
            Init();
        }

        public override PanelNodeType Type
        {
            get { return PanelNodeType.Workpiece; }
        }

        internal override string UID
        {
            get { return uid; }
        }

        protected override void Init()
        {
            //calling base class initialization
            base.Init();

            ////call this to initialize DND properties
            InitDragDropProperties();

            // Update the image
            UpdateTreeNodeImage();
        }

        protected override void InitDragDropProperties()
        {
            Droppable = false;
            Draggable = false;
            LeafNode = false;
        }

        public override void UpdateTreeNodeImage()
        {
            Image = new BitmapImage(UIDef.ImageSource("CreateComponentGroup", ".png"));

            // A hidden graphic component gets the invisible icon; otherwise a group in a read-only
            // library gets the save icon; anything else keeps the default group icon.
            GraphicComponent graphicComponent = Component as GraphicComponent;
            if (graphicComponent != null)
            {
                if (!graphicComponent.Visible)
                {
                    Image = new BitmapImage(UIDef.ImageSource("CreateComponentGroup_Invisible", ".png"));
                }
            }
            else
            {
                // if graphic component group, change colour based on library state.
                GraphicComponentGroup group = Component as GraphicComponentGroup;
                if (group?.Library != null && group.Library.ReadOnly)
                {
                    Image = new BitmapImage(UIDef.ImageSource("CreateComponentGroup_Save", ".png"));
                }
            }
        }
    }
}
