/*
 * Shows a paint move instruction as a draggable leaf node whose label and icon depend on whether
 * the browser is in target selection mode. In that mode the node names the target (circle point
 * and end point, or a joint target); otherwise it shows the instruction keyword with its targets
 * and a linear, joint or circular move icon with a reachability overlay. UpdateTreeNodeText picks
 * the icon key and keeps it in imageID, and UpdateImageKey later reads it, so the icon reflects
 * the instruction's current state only after the text has been refreshed. Selected move
 * instructions can also be gathered into a collection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIOInternal.GUISupport;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class NodeMove : PaintInstructionNode
    {
        /// <summary>
        /// Icon key passed from UpdateTreeNodeText to UpdateImageKey. It starts as the plain target
        /// icon and keeps its previous value whenever a text refresh matches none of the branches.
        /// </summary>
        private string imageID = "RsTarget";

        private string uid;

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

        internal override string UID
        {
            get
            {
                return this.uid;
            }
        }

        public NodeMove(PaintMoveInstruction moveInstruction)
            : base((PaintProjectObject)moveInstruction)
        {
            this.RefMoveInst = moveInstruction;
            // The UID is fixed to the instruction's ID at construction and is already set when
            // Init runs.
            this.uid = moveInstruction.ID;

            this.Init();
        }

        protected override void Init()
        {
            base.Init();
            this.AddNodeInHash();
            this.InitDragDropProperties();
            this.UpdateTreeNode();
        }

        public override void UpdateTreeNodeText()
        {
            base.UpdateTreeNodeText();
            if (this.RefMoveInst == null) { return; }

            if (UIManager.Instance.paintPathBrowser.IsTargetSelectionMode)
            {
                // In target mode a named end point takes precedence over a joint target. With a
                // circle point the label is both names, e.g. CirPoint "Target_10" and ToPointName
                // "Target_20" give "Target_10 Target_20"; both cases use the target icon.
                if (!string.IsNullOrEmpty(this.RefMoveInst.ToPointName))
                {
                    this.Text = RefMoveInst.ToPointName;
                    this.imageID = "RsTarget";

                    if (this.RefMoveInst.CirPoint != null)
                    {
                        this.Text = string.Format("{0} {1}", this.RefMoveInst.CirPoint.Name, this.RefMoveInst.ToPointName);
                        this.imageID = "RsTarget";
                    }
                }
                else if (this.RefMoveInst.ToJointTarget != null)
                {
                    // Only a joint target: the label is its DisplayName with the joint-target
                    // icon. With neither target present, the label and imageID are left as they
                    // were.
                    this.Text = this.RefMoveInst.ToJointTarget.DisplayName;
                    this.imageID = "RsJointTarget";
                }
            }
            else
            {
                this.Text = this.RefMoveInst.Name;

                if (!string.IsNullOrEmpty(this.RefMoveInst.ToPointName))
                {
                    // In instruction mode the icon starts as a linear move, becomes a joint move
                    // if the name starts with "MoveJ" in any case, and becomes circular when there
                    // is a circle point; each choice has an invisible variant selected by
                    // MoveInstruction.Visible.
                    this.imageID = this.RefMoveInst.MoveInstruction.Visible ? "RsMoveInstructionL" : "RsMoveInstructionL_Invisible";
                    // Only the first space-separated word of Name is kept, e.g. Name "MoveL
                    // Target_10 v500 z10 tool0" with ToPointName "Target_10" gives "MoveL
                    // Target_10".
                    this.Text = string.Format("{0} {1}", this.RefMoveInst.Name.Split(' ')[0], this.RefMoveInst.ToPointName);

                    if (this.RefMoveInst.Name.StartsWith("MoveJ", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.imageID = this.RefMoveInst.MoveInstruction.Visible ? "RsMoveInstructionJ" : "RsMoveInstructionJ_Invisible";
                    }

                    if (this.RefMoveInst.CirPoint != null)
                    {
                        // With a circle point the label gains a middle part, e.g. "MoveC Target_10
                        // Target_20" for circle point Target_10 and end point Target_20.
                        this.Text = string.Format("{0} {1} {2}", this.RefMoveInst.Name.Split(' ')[0], this.RefMoveInst.CirPoint.Name, this.RefMoveInst.ToPointName);
                        this.imageID = this.RefMoveInst.MoveInstruction.Visible ? "RsMoveInstructionC" : "RsMoveInstructionC_Invisible";
                    }
                }
                else if (this.RefMoveInst.ToJointTarget != null)
                {
                    // With only a joint target the label stays the full instruction name, and only
                    // the icon changes to the joint move.
                    this.imageID = this.RefMoveInst.MoveInstruction.Visible ? "RsMoveInstructionJ" : "RsMoveInstructionJ_Invisible";
                }
            }

            UpdateToolTipText();
        }

        /// <summary>
        /// Tooltip formatting is delegated to the base helper, which NodePaintL also uses for its
        /// move instructions.
        /// </summary>
        public override void UpdateToolTipText()
        { UpdateMoveInstructionToolTipText(this.RefMoveInst); }

        public override void UpdateTreeNode()
        {
            base.UpdateTreeNode();
            this.UpdateImageKey();
        }

        protected override void InitDragDropProperties()
        {
            this.Droppable = true;
            this.Draggable = true;
            this.LeafNode = true;
        }

        private void UpdateImageKey()
        {
            if (UIManager.Instance.paintPathBrowser.IsTargetSelectionMode)
            {
                // In target mode a visible end point or a visible joint target shows the stored
                // imageID; otherwise the hidden end point is checked before the hidden joint
                // target for an invisible icon, and with no target at all the stored key is used.
                if ((this.RefMoveInst.ToPoint != null && this.RefMoveInst.ToPoint.Visible) || (this.RefMoveInst.ToJointTarget != null && this.RefMoveInst.ToJointTarget.Visible))
                {
                    this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource(this.imageID, ".png"));
                    return;
                }

                if (this.RefMoveInst.ToPoint != null && !this.RefMoveInst.ToPoint.Visible)
                {
                    this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsTarget_Invisible", ".png"));
                    return;
                }

                if (this.RefMoveInst.ToJointTarget != null && !this.RefMoveInst.ToJointTarget.Visible)
                {
                    this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource("RsJointTarget_Invisible", ".png"));
                    return;
                }

                this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource(this.imageID, ".png"));
                return;
            }

            // Outside target mode, visibility is already encoded in imageID and reachability only
            // adds an overlay: Reachable gets Running_8x16, TemporarilyUnreachable gets
            // CheckForErrorRob, and any other state gets the plain icon.
            switch (this.RefMoveInst.MoveInstruction.Reachable)
            {
                case ReachabilityState.Reachable:
                    this.Image = TreeImageHelper.AddOverlay(new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource(this.imageID, ".png")), TreeImageOverlay.Running_8x16);
                    break;

                case ReachabilityState.TemporarilyUnreachable:
                    this.Image = TreeImageHelper.AddOverlay(new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource(this.imageID, ".png")), TreeImageOverlay.CheckForErrorRob);
                    break;

                default:
                    this.Image = new System.Windows.Media.Imaging.BitmapImage(UIDef.ImageSource(this.imageID, ".png"));
                    break;
            }
        }

        /// <summary>
        /// Collects the move instructions in the browser's whole current selection, in the order
        /// the selection enumerates them, and skips objects of other types; an empty selection
        /// yields an empty collection.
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
    }
}
