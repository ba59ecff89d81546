/*
 * Shows a paint path element as a tree node and handles the context menu commands that act on the
 * selected paint strokes. The constructor stores the element and its ID, then Init registers the
 * node, sets drag and drop, and refreshes text and icon. Each menu command runs inside one undo
 * step. Align, flip and rotate go to a PathElementsCollection built from the browser's selection,
 * while delete, copy and paste go to the base node handlers. Show and hide toggle the menu item's
 * caption, set each selected stroke's Hidden flag and pass the visibility to NodeHelper. A checked
 * tool menu item shows its tool at the target and is remembered as the last selected tool.
 */
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.Math;
using System.Data;
using System.Data.SqlServerCe;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
      internal sealed class NodeStroke : PaintInstructionNode
    {
        #region _fields
        private string uid;
        private double sprayAngleValue;
        /// <summary>
        /// Read by UpdateImageKey and set by ShowHidePaintStrokes.
        /// </summary>
        private bool hidden;
        
        #endregion

        #region properties
        internal override string UID
        {
            get { return uid; }
        }

        public PaintPathElement RefPathElement
        {
            get
            {
                return RefBaseObject as PaintPathElement;
            }
            private set
            {
                RefBaseObject = value;
            }
        }

        public double SprayAngleValue
        {
            get
            {
                return sprayAngleValue;
            }
            set
            {
                sprayAngleValue = value;
            }
        }

        public bool Hidden
        {
            get
            {
                return hidden;
            }
            set
            {
                hidden = value;
            }
        }
        #endregion

        #region [Constructor Method]
        /// <summary>
        /// uid is taken from the element's ID before Init, so UID holds a value by the time the
        /// node is registered.
        /// </summary>
        public NodeStroke(PaintPathElement paintStroke)
            : base(paintStroke)
        {
            RefPathElement = paintStroke;
            uid = paintStroke.ID;
            Init();
        }
      
        protected override void Init()
        {
            base.Init();
            AddNodeInHash();
            InitDragDropProperties();
            UpdateTreeNode();
        }
        private void UpdateImageKey()
        {
            base.Image = new BitmapImage(UIDef.ImageSource("NodeStrokeImage", ".png"));
            if (Hidden)
            {
                base.Image = new BitmapImage(UIDef.ImageSource("NodeStrokeImage", ".png"));
            }
        }
        #endregion

        #region [Class methods]
        public override void UpdateTreeNodeText()
        {
            base.UpdateTreeNodeText();
            // The node text follows the element's name and replaces whatever the base text update
            // set.
            Text = RefPathElement.Name;
         }

        public override void UpdateTreeNode()
        {
            base.UpdateTreeNode();
            UpdateImageKey();
        }
        /// <summary>
        /// Base removal first, then the node leaves the hash it joined in Init.
        /// </summary>
        internal override void Remove()
        {
            base.Remove();
            RemoveNodeFromHash();
        }

        #endregion

        #region EventHandlers
        /// <summary>
        /// Shows or hides the tool held in the menu item's Tag at the target, according to the
        /// check state. When the painting tab exists, LastSelectedTool becomes the item's name if
        /// checked and an empty string if unchecked.
        /// </summary>
        private void ToolName_CheckedChanged(object sender, EventArgs e)
        {
            //Based on check and uncheck operation it will show or hide the tools at target.

            System.Windows.Forms.ToolStripMenuItem tool = sender as System.Windows.Forms.ToolStripMenuItem;
            ViewToolAtTarget.Execute(tool.Tag as ToolInfo, tool.Checked);

            if (UIManager.Instance.TabPaintingPP != null)
            {
                var checkedButton = UIManager.Instance.TabPaintingPP.RibbonTabPainting.Groups["Rbn_EngineeringToolGroup_ID"].Controls["MenuToolAtTarget"];

                if (tool != null)
                {
                    UIManager.Instance.LastSelectedTool = tool.Checked == true ? tool.Name : string.Empty;
                }
            }
        }

        /// <summary>
        /// Every command runs in one undo step named after the menu item's text. On an exception
        /// the step is rolled back and the error logged, and UndoStepEnd runs in the finally block
        /// whether or not a rollback happened. Names that match no case still open and close an
        /// empty step.
        /// </summary>
        private void cmd_Click(object sender, EventArgs e)
        {
            //Records undo
            System.Windows.Forms.ToolStripMenuItem toolStripItem = sender as System.Windows.Forms.ToolStripMenuItem;
            // The selected strokes are gathered before the switch, so align, flip and rotate act
            // on the selection as it stood when the menu was clicked.
            PathElementsCollection  lstPaintStrokes = GetPathElementsCollection();
            PPUndo.UndoStepStart(toolStripItem.Text, false);
            try
            {
                switch (toolStripItem.Name)
                {
                    // Both delete names use the base remove handler.
                    case "MENU_DELETEPS":
                    case "MENU_DELETE":
                        MenuRemove_Click(sender, e);
                        break;
                   
                    case "MENU_ALIGNORIENTATION":
                        lstPaintStrokes.AlignPaintStroke();
                        break;

                    case "MENU_FLIP180":
                        lstPaintStrokes.Flip180();
                        break;

                    case "MENU_ROTATECLOCKWISE":
                        lstPaintStrokes.RotateClockwise();
                        break;

                    case "MENU_ROTATECOUNTERCLOCKWISE":
                        lstPaintStrokes.RotateCounterClockwise();
                        break;

                    // Show and hide share one handler, which decides the direction from the item's
                    // current caption, not its name.
                    case "MENU_SHOW":
                    case "MENU_HIDE":
                        ShowHidePaintStrokes(toolStripItem);
                        break;

                    case "MENU_COPY":
                        MenuCopy_Click(sender, e);
                        break;

                    case "MENU_PASTE":
                        MenuPaste_Click(sender, e);
                        break;
                }
            }
            catch (Exception ex)
            {
                PPUndo.UndoStepRollback();
                Helper.ErrorLog(ex);
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }
      
        /// <summary>
        /// The current caption decides the action. If it reads the hide label, the caption switches
        /// to the show label and strokes are hidden (visibility false). Otherwise the caption
        /// switches to the hide label and strokes are shown. For example, clicking an item that
        /// reads the hide text hides every selected stroke and leaves the item offering show.
        /// </summary>
        private void ShowHidePaintStrokes(System.Windows.Forms.ToolStripMenuItem toolStripItem)
        {
            bool visibility = false;
            if (toolStripItem.Text == ResManager.GetString("CMENU_HIDEPS"))
            {
                toolStripItem.Text = ResManager.GetString("CMENU_SHOWPS");
                visibility = false;
            }
            else
            {
                toolStripItem.Text = ResManager.GetString("CMENU_HIDEPS");
                visibility = true;
            }
            // Only selected tree nodes that are NodeStroke instances are changed; other selected
            // nodes are skipped.
            foreach (WpfTreeNode paintNode in UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree.TreeModel.GetSelectedObjects().Cast<WpfTreeNode>())
            {
                if (paintNode is PaintInstructionNode && paintNode is NodeStroke)
                {
                    PaintInstructionNode eNode = paintNode as PaintInstructionNode;
                    // Hidden is set to the opposite of visibility, so a hide sets it true and a
                    // show sets it false.
                    if (eNode != null)
                    {
                        //Visibility and Icon OverLay
                        var nodeStroke = eNode as NodeStroke;
                        // The Hidden flag of each node follows the visibility value sent to
                        // NodeHelper.
                        nodeStroke.Hidden = !visibility;
                        // The icon is refreshed after Hidden changes, so UpdateImageKey reads the
                        // new value.
                        nodeStroke.UpdateImageKey();
                        NodeHelper.ShowHidePaintStroke(eNode, visibility);
                    }
                }
            }
        }

        /// <summary>
        ///  Get all the selected paint strokes in a collection
        /// </summary>
        /// <returns>PathElementsCollection</returns>
        private PathElementsCollection GetPathElementsCollection()
        {
            // Keeps only selected objects that are PaintPathElement instances with IsPaintStroke
            // true. An empty selection gives an empty collection.
            PathElementsCollection paintStrokes = new PathElementsCollection();
            foreach (PaintProjectObject paintObject in UIManager.Instance.paintPathBrowser.SelectedPaintObjects)
            {
                if (paintObject is PaintPathElement)
                {
                    PaintPathElement paintStroke = paintObject as PaintPathElement;
                    if (paintStroke.IsPaintStroke)
                    {
                        paintStrokes.Add(paintStroke);
                    }
                }
            }
            return paintStrokes;
        }
      
        #endregion
    }

}
