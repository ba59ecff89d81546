/*
 * Represents a brush-change event in the paint tree. It carries the brush and applicator numbers,
 * a conditional parameter, axis positions, the linked PaintL node, an indicator object and the
 * event's pose. GetPosition places the event between two neighbouring target positions: it reads
 * whichever X, Y or Z coordinate the instruction carries and hands it to Helper for interpolation.
 * Assigning RsInstruction supplies uid and registers the node in the shared hash, and Remove drops
 * that entry. Menu items carry Names that cmd_Click maps to Helper operations.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using RobotStudio = DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    sealed class NodeSetBrush : PaintInstructionNode
    {
        /// <summary>
        /// Indicator object for this event, set and read through AssociatedEventObject.
        /// </summary>
        IndicatorObject setBrushEvent;
        /// <summary>
        /// PaintL instruction node the brush change belongs to. It stays null when the
        /// parameterless constructor is used and nothing is assigned afterwards.
        /// </summary>
        NodePaintL associatedPaintLInstruction;
        int intBrushNo;
        int intApplicator;
        private string uid;
        /// <summary>
        /// Pose of the event, exposed as EventPosition; nothing in this class computes it.
        /// </summary>
        Matrix4 setBrushPosition;
        private RsActionInstruction rsInstruction;

        string conditionalParamter;

        /// <summary>
        /// The setter discards its value, so uid changes only through RsInstruction.
        /// </summary>
        internal override string UID
        {
            get
            {
                return uid;
            }
            set
            {
            }
        }

        /// <summary>
        /// The three axis properties read and write _xPosition, _yPosition and _zPosition as
        /// decimals.
        /// </summary>
        public decimal XMajorAxis { get { return this._xPosition; } set { this._xPosition = value; } }

        public decimal YMajorAxis { get { return this._yPosition; } set { this._yPosition = value; } }

        public decimal ZMajorAxis { get { return this._zPosition; } set { this._zPosition = value; } }

        public int BrushNumber { get { return this.intBrushNo; } set { this.intBrushNo = value; } }

        public int ApplicatorNumber { get { return this.intApplicator; } set { this.intApplicator = value; } }

        public string ConditionalParamter { get { return conditionalParamter; } set { conditionalParamter = value; } }


        public NodeSetBrush()
        {
        }
        public NodeSetBrush(NodePaintL paintInstruction)
        {
            associatedPaintLInstruction = paintInstruction;
        }
        public NodePaintL AssociatedPaintLInstruction
        {
            get
            {
                return associatedPaintLInstruction;
            }
            set
            {
                associatedPaintLInstruction = value;
            }
        }
        public IndicatorObject AssociatedEventObject
        {
            get
            {
                return setBrushEvent;
            }
            set
            {
                setBrushEvent = value;
            }
        }
        public Matrix4 EventPosition
        {
            get
            {
                return setBrushPosition;
            }
            set
            {
                setBrushPosition = value;
            }
        }

        internal override InstructionType Type
        {
            get
            {
                return InstructionType.SetBrush;
            }
        }
        /// <summary>
        /// A non-null instruction supplies uid from its UniqueId, registers the node in the hash
        /// and sets the tooltip to its DisplayName. Assigning null only clears the field.
        /// </summary>
        internal RsActionInstruction RsInstruction
        {
            get
            {
                return rsInstruction;
            }
            set
            {
                rsInstruction = value;
                if (rsInstruction != null)
                {
                    uid = rsInstruction.UniqueId;
                    AddNodeInHash();
                    ToolTipText = rsInstruction.DisplayName;
                }
            }
        }
        #region RemoveNode
        /// <summary>
        /// The base removal runs first, then this node's hash entry is dropped.
        /// </summary>
        internal override void Remove()
        {
            base.Remove();
            RemoveNodeFromHash();
        }
        #endregion
        /// <summary>
        /// Requires rsInstruction to be set. The first of the X, Y and Z arguments that exists and
        /// parses as a double picks the axis. Its value is divided by 1000 and paired with the same
        /// coordinate of both neighbour vectors. Example: X = "250" with prev.x 0.1 and next.x 0.4
        /// gives position 0.25, startPos 0.1 and endPos 0.4. If no argument qualifies, axis X is
        /// used with position, startPos and endPos all 0.
        /// </summary>
        internal Vector3 GetPosition(Vector3 prevNodeVector, Vector3 nextNodeVector)
        {
            NodeSetBrush setBrushNode = this;
            RsActionInstruction actInstruction = setBrushNode.rsInstruction;
            RsInstructionArgument temp = null;
            double position = 0.0;
            double startPos = 0.0;
            double endPos = 0.0;
            DRAVEVIO.Robotics.Math.Axis currentAxis = Axis.X;
            // X is checked before Y, and Y before Z, so an instruction carrying several numeric
            // coordinates is placed along the first of them in that order.
            if (actInstruction.InstructionArguments.TryGetInstructionArgument("X", out temp) &&
               Helper.IsDouble(temp.Value))
            {
                currentAxis = Axis.X;
                position = Convert.ToDouble(temp.Value) / 1000;
                startPos = prevNodeVector.x;
                endPos = nextNodeVector.x;
            }
            else if (actInstruction.InstructionArguments.TryGetInstructionArgument("Y", out temp) &&
                     Helper.IsDouble(temp.Value))
            {
                currentAxis = Axis.Y;
                position = Convert.ToDouble(temp.Value) / 1000;
                startPos = prevNodeVector.y;
                endPos = nextNodeVector.y;
            }
            else if (actInstruction.InstructionArguments.TryGetInstructionArgument("Z", out temp) &&
                     Helper.IsDouble(temp.Value))
            {
                currentAxis = Axis.Z;
                position = Convert.ToDouble(temp.Value) / 1000;
                startPos = prevNodeVector.z;
                endPos = nextNodeVector.z;
            }
            // The slope derived from the coordinate and the two neighbour values is passed, with
            // the axis name "X", "Y" or "Z", to Helper.GetEventPosition, which returns the event
            // point.
            double slope = Helper.CalculateSlope(position, startPos, endPos);
            Vector3 eventPos = Helper.GetEventPosition(prevNodeVector, nextNodeVector, position, slope, currentAxis.ToString());
            return eventPos;
        }
        #region Commands
        /// <summary>
        /// The single-node menu offers copy, paste, modify and delete. Each Name must match a case
        /// in cmd_Click.
        /// </summary>
        internal ArrayList CreateContextMenuItems()
        {
            ArrayList menus = new ArrayList();

            ToolStripMenuItem copyToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), RibbonImages.Copy_Paint, new EventHandler(this.cmd_Click), "MENU_COPY");
            copyToolStrip.ToolTipText = "For copying the contents to the clipboard";
            menus.Add(copyToolStrip);

            ToolStripMenuItem pasteToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_PASTE"), RibbonImages.Paste_Paint, new EventHandler(this.cmd_Click), "MENU_PASTE");
            pasteToolStrip.ToolTipText = "For pasting the contents from the clipboard";
            menus.Add(pasteToolStrip);

            menus.Add(new ToolStripSeparator());

            ToolStripMenuItem modifyEventToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_MODIFYEVENT"));
            modifyEventToolStrip.Image = null;
            modifyEventToolStrip.Click += new EventHandler(cmd_Click);
            modifyEventToolStrip.Name = "MENU_MODIFYEVENT";
            modifyEventToolStrip.ToolTipText = "For modifying the event parameters";
            menus.Add(modifyEventToolStrip);

            menus.Add(new ToolStripSeparator());
            ToolStripMenuItem deleteEventToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_DELETEEVENT"), RibbonImages.EditDelete);
            deleteEventToolStrip.Image = RibbonImages.EditDelete;
            deleteEventToolStrip.Click += new EventHandler(cmd_Click);
            deleteEventToolStrip.Name = "MENU_DELETEEVENT";
            deleteEventToolStrip.ToolTipText = "For deleting setbrush instruction";
            menus.Add(deleteEventToolStrip);

            return menus;
        }
        #endregion
        #region Commands
        /// <summary>
        /// The multi-node menu offers only copy and a generic delete, which routes to
        /// Helper.DeleteCommon.
        /// </summary>
        internal ArrayList CreateContextMenuItemsMultiNodes()
        {
            ArrayList menus = new ArrayList();

            ToolStripMenuItem copyToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), RibbonImages.Copy_Paint, new EventHandler(this.cmd_Click), "MENU_COPY");
            copyToolStrip.ToolTipText = "For copying the contents to the clipboard";
            menus.Add(copyToolStrip);

            menus.Add(new ToolStripSeparator());

            ToolStripMenuItem deleteToolStrip = new ToolStripMenuItem(ResManager.GetString("Delete"), RibbonImages.EditDelete, new EventHandler(this.cmd_Click), "MENU_DELETE");
            deleteToolStrip.ToolTipText = "For deleting setbrush instructions";
            menus.Add(deleteToolStrip);
            return menus;
        }
        #endregion
        #region Events
        /// <summary>
        /// Switches on the menu item's Name. The sender must be a ToolStripMenuItem, and unknown
        /// names are ignored.
        /// </summary>
        private void cmd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            switch (menu.Name)
            {
                case "MENU_MODIFYEVENT":
                    // Modify and delete pass this node to Helper, while copy, paste and the
                    // generic delete call Helper without a node argument.
                    Helper.ModifyEvent(this);
                    break;
                case "MENU_DELETEEVENT":
                    Helper.DeleteEvent(this);
                    break;
                case "MENU_COPY":
                    Helper.Copy("cmd_Click");
                    break;
                case "MENU_PASTE":
                    Helper.Paste();
                    break;
                case "MENU_DELETE":
                    Helper.DeleteCommon();
                    break;
                default:
                    break;
            }

        }
        #endregion
    }
}
