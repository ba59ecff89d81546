/*
 * Shows a paint move instruction as a draggable leaf node whose icon is always the linear move
 * icon, or the target icon in target selection mode. Init registers the node and refreshes it, and
 * Remove unregisters it again after the base removal. The label combines the instruction keyword
 * and end point name, and read-only properties expose the instruction's speed, zone, work object
 * and tool names for display. A context-menu handler applies flip, rotate, pose adjustment,
 * delete, copy or paste inside one undo step, and the flip and rotate commands act on every move
 * instruction selected in the browser.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIOInternal.GUISupport;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    #region NodePaintL Node
    internal sealed class NodePaintL : PaintInstructionNode
    {
        #region Fields
        private string uid;
        #endregion

        #region Properties

        /// <summary>
        /// Typed view of RefBaseObject; it is null when the base object is not a
        /// PaintMoveInstruction, and the four name properties below then return an empty string.
        /// </summary>
        public PaintMoveInstruction RefMoveInst
        {
            get
            {
                return RefBaseObject as PaintMoveInstruction;
            }
            set
            {
                this.RefBaseObject = value;
            }
        }
        #endregion

        #region Construction
        public NodePaintL(PaintMoveInstruction paintInstruction)
            : base(paintInstruction)
        {
            RefMoveInst = paintInstruction;
            // uid is taken once from the instruction's ID and is already set when Init registers
            // the node.
            uid = paintInstruction.ID;

            this.Init();
        }
        #endregion

        #region Private Methods

        protected override void Init()
        {
            base.Init();
            InitDragDropProperties();
            AddNodeInHash();
            this.UpdateTreeNode();
        }

        public override void UpdateTreeNode()
        {
            base.UpdateTreeNode();
            this.UpdateImageKey();
        }

        protected override void InitDragDropProperties()
        {
            this.Draggable = true;
            this.Droppable = true;
            this.LeafNode = true;
        }

        public override void UpdateTreeNodeText()
        {
            base.UpdateTreeNodeText();

            if (this.RefMoveInst == null) { return; }

            if (UIManager.Instance.paintPathBrowser.IsTargetSelectionMode)
            {
                // In target mode the label changes only when ToPointName is non-null; an empty
                // name is applied as an empty label, and a null name leaves the label set by the
                // base method.
                if (this.RefMoveInst.ToPointName != null)
                {
                    Text = this.RefMoveInst.ToPointName;
                }
            }
            else
            {
                // The first word of Name plus the end point name, e.g. "MoveL Target_10 v500 z10
                // tool0" gives "MoveL Target_10"; a null ToPointName concatenates as empty,
                // leaving "MoveL " with a trailing space.
                Text = RefMoveInst.Name.Split(' ')[0] + " " + RefMoveInst.ToPointName;
            }

            UpdateToolTipText();
        }

        public override void UpdateToolTipText()
        {
            UpdateMoveInstructionToolTipText(RefMoveInst);
        }

        public void UpdateImageKey()
        {
            if (UIManager.Instance.paintPathBrowser.IsTargetSelectionMode)
            {
                // Target mode ignores reachability: a visible end point gets the target icon,
                // while a hidden or missing end point gets the invisible target icon.
                if (this.RefMoveInst.ToPoint != null && this.RefMoveInst.ToPoint.Visible)
                {
                    this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsTarget", ".png"));
                }
                else
                {
                    this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsTarget_Invisible", ".png"));
                }
            }
            else
            {
                // In instruction mode the move instruction's visibility picks the normal or
                // invisible linear icon, and reachability then adds an overlay: Reachable gets
                // Running_8x16, TemporarilyUnreachable gets CheckForErrorRob, and any other state
                // gets none.
                if (RefMoveInst.MoveInstruction.Visible)
                {
                    switch (RefMoveInst.MoveInstruction.Reachable)
                    {
                        case ReachabilityState.Reachable:
                            this.Image = TreeImageHelper.AddOverlay(new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsMoveInstructionL", ".png")), TreeImageOverlay.Running_8x16);
                            break;

                        case ReachabilityState.TemporarilyUnreachable:
                            this.Image = TreeImageHelper.AddOverlay(new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsMoveInstructionL", ".png")), TreeImageOverlay.CheckForErrorRob);
                            break;

                        default:
                            this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsMoveInstructionL", ".png"));
                            break;
                    }
                }
                else
                {
                    switch (RefMoveInst.MoveInstruction.Reachable)
                    {
                        case ReachabilityState.Reachable:
                            this.Image = TreeImageHelper.AddOverlay(new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsMoveInstructionL_Invisible", ".png")), TreeImageOverlay.Running_8x16);
                            break;

                        case ReachabilityState.TemporarilyUnreachable:
                            this.Image = TreeImageHelper.AddOverlay(new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsMoveInstructionL_Invisible", ".png")), TreeImageOverlay.CheckForErrorRob);
                            break;

                        default:
                            this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsMoveInstructionL_Invisible", ".png"));
                            break;

                    }
                }
            }
        }



        /// <summary>
        /// Unregisters after the base removal, undoing the AddNodeInHash call made in Init.
        /// </summary>
        internal override void Remove()
        {
            base.Remove();
            RemoveNodeFromHash();
        }
        #endregion

        #region Internal Properties

        internal override string UID
        {
            get { return this.uid; }
        }


        /// <summary>
        /// Each of these four name properties is a pass-through from the move instruction, with an
        /// empty string instead of null when the node has no move instruction.
        /// </summary>
        internal string Speed
        {
            get
            {
                if (RefMoveInst != null)
                {
                    return RefMoveInst.SpeedName;
                }

                return string.Empty;
            }
        }

         internal string Zone
        {
            get
            {
                if (RefMoveInst != null)
                {
                    return RefMoveInst.ZoneName;
                }

                return string.Empty;
            }
        }

         internal string WorkObject
         {
             get
             {
                 if (RefMoveInst != null)
                 {
                     return RefMoveInst.WObjName;
                 }

                 return string.Empty;
             }
         }

         internal string Tool
         {
             get
             {
                 if (RefMoveInst != null)
                 {
                     return RefMoveInst.ToolName;
                 }

                 return string.Empty;
             }
         }
         #endregion

        #region Callbacks

        private void cmd_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem menu = sender as System.Windows.Forms.ToolStripMenuItem;
            // The collection is built from the browser's whole selection before the undo step
            // opens, so flip and rotate change every selected move instruction, not only the one
            // behind this node.
            PaintMoveInstructionCollection col = GetPaintMoveInstructionCollection();

            // The finally closes the step opened here; when a command throws, the step is rolled
            // back before the error is logged.
            PPUndo.UndoStepStart(menu.Text, false);

            PaintTask paintTask = (this.TaskNode as NodeTask).RefTask;
            try
            {
                switch (menu.Name)
                {
                    case "MENU_FLIP180":
                        col.Flip180();
                        break;

                    case "MENU_ROTATECLOCKWISE":
                        col.RotateClockwise();
                        break;

                    case "MENU_ROTATECOUNTERCLOCKWISE":
                        col.RotateCounterClockwise();
                        break;

                    case "MENU_ADJUSTPOSE":
                        this.Menu_AdjustPositionAndOrientation(sender, e);
                        break;

                    case "MENU_DELETE":
                    // Both delete menu names lead to the same removal handler.
                    case "MENU_DELETEINST":
                        this.MenuRemove_Click(sender, e);
                        break;

                    case "MENU_COPY":
                        this.MenuCopy_Click(sender, e);
                        break;

                    case "MENU_PASTE":
                        this.MenuPaste_Click(sender, e);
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
        #endregion

        #region Auxiliary

        /// <summary>
        /// Same filter as in NodeMove: only PaintMoveInstruction objects from the browser's current
        /// selection, in enumeration order, and an empty collection when none are selected.
        /// </summary>
        private PaintMoveInstructionCollection GetPaintMoveInstructionCollection()
        {
            PaintMoveInstructionCollection coll = new PaintMoveInstructionCollection();
            foreach (var obj in UIManager.Instance.paintPathBrowser.SelectedPaintObjects)
            {
                if (obj is PaintMoveInstruction)
                {
                    PaintMoveInstruction item = obj as PaintMoveInstruction;
                    coll.Add(item);
                }
            }

            return coll;
        }
        #endregion

    }
    #endregion
}
