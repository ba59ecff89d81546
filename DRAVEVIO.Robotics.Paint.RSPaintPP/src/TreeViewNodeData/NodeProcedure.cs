/*
 * Represents a path procedure in the paint tree, tying a TreeNode to an RsPathProcedure and
 * tracking which procedure is active. SetAsActive first makes the owning task active and points
 * its RsTask at this procedure. It then resets the font, image and active flag on every procedure
 * node it can find, marks itself, and re-selects the current tree selection. Context menu items
 * map to Helper operations, on the procedure or on selected targets, through the names that
 * cmd_Click switches on. The RsProcedure setter supplies uid and registers the node in the shared
 * hash, and Remove drops that entry.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using RobotStudio = DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    class NodeProcedure : PaintInstructionNode
    {

        private string uid;
        private static readonly Font RegularFont = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Regular);

        /// <summary>
        /// Backing path procedure; it becomes the task's ActivePathProcedure when SetAsActive runs.
        /// </summary>
        private RsPathProcedure rsProcedure;

        /// <summary>
        /// Set true only by a successful SetAsActive on this node. Every run of SetAsActive, on any
        /// procedure node, clears it on all procedure nodes it reaches.
        /// </summary>
        private bool isActive;
        internal bool IsActive
        {
            get
            {
                return isActive;
            }
        }
        /// <summary>
        /// The setter discards its value, so uid changes only through RsProcedure.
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
        internal override InstructionType Type
        {
            get
            {
                return InstructionType.Procedure;
            }
        }
        /// <summary>
        /// A non-null procedure supplies uid from its UniqueId, registers the node in the hash and
        /// sets the tooltip to its DisplayName. Assigning null only clears the field.
        /// </summary>
        internal RsPathProcedure RsProcedure
        {
            get
            {
                return rsProcedure;
            }
            set
            {
                rsProcedure = value;
                if(rsProcedure != null)
                {
                    uid = rsProcedure.UniqueId;
                    AddNodeInHash();
                    ToolTipText = rsProcedure.DisplayName;
                }
            }
        }
        /// <summary>
        /// The base removal runs first, then this node's hash entry is dropped.
        /// </summary>
        internal override void Remove()
        {
            base.Remove();
            RemoveNodeFromHash();
        }

        /// <summary>
        /// Returns true when the node was marked active inside a TreeView. It returns false when
        /// the node is not in a tree or when any step throws, and isActive is false in both cases.
        /// Example: a node with no TreeView still sets the task's ActivePathProcedure, yet returns
        /// false.
        /// </summary>
        internal bool SetAsActive()
        {
            try
            {
                // If TaskNode is a NodeTask, the task is activated when it is not already, and its
                // RsTask then gets this procedure as ActivePathProcedure. Otherwise both steps are
                // skipped.
                NodeTask taskNode = TaskNode as NodeTask;
                if(taskNode != null)
                {
                    if(!taskNode.IsActive)
                    {
                        taskNode.SetAsActive();
                    }
                    ((RsTask)taskNode.RsNode).ActivePathProcedure = rsProcedure;
                }

                // First reset pass: every procedure node of every paint system in the station gets
                // a regular 8.25 pt sans-serif font and image index 2.
                List<PaintSystemNode> systemNodeList = PaintSystemNode.GetAllSystemsInCurrentStation();
                foreach(PaintSystemNode systemNode in systemNodeList)
                {
                    List<PaintInstructionNode> procedures = PaintSystemNode.GetAllProcedure(systemNode);
                    foreach(PaintInstructionNode node in procedures)
                    {
                        node.NodeFont = RegularFont;
                        node.ImageIndex = 2;
                        // GetAllProcedure yields PaintInstructionNode values, so only
                        // Procedure-typed entries are cast to NodeProcedure before their flag is
                        // cleared.
                        if(node.Type == InstructionType.Procedure)
                        {
                            (node as NodeProcedure).isActive = false;
                        }
                    }

                    // Second reset pass, over the task nodes under the browser's root program
                    // node, runs only when the active project is a Station. It sits inside the
                    // system loop, so it repeats once per paint system and does not run at all
                    // when no systems are found.
                    RobotStudio.Stations.Station stn = RobotStudio.Project.ActiveProject as RobotStudio.Stations.Station;
                    if(stn != null)
                    {
                        foreach(TreeNode taskTn in PaintAddin.pPBrowserRootProgramNode.Nodes)
                        {
                            foreach(TreeNode procedureNode in taskTn.Nodes)
                            {
                                NodeProcedure procTN = procedureNode as NodeProcedure;
                                procTN.NodeFont = RegularFont;
                                procTN.ImageIndex = 2;
                                if(procTN.Type == InstructionType.Procedure)
                                {
                                    procTN.isActive = false;
                                }
                            }
                        }
                    }
                }
                // Image index 13 marks this node after all the others were reset to index 2.
                ImageIndex = 13;
                if(TreeView != null)
                {
                    // Setting SelectedNode to null and back re-runs the TreeView's selection
                    // handling for the node that was selected.
                    TreeNode currNode = TreeView.SelectedNode;
                    TreeView.SelectedNode = null;
                    TreeView.SelectedNode = currNode;
                    isActive = true;
                    return true;
                }
                isActive = false;
                return false;
            }
            catch
            {
                isActive = false;
                return false;
            }
        }
        #region Commands
        /// <summary>
        /// Builds the single-node menu. Each item's Name must match a case in cmd_Click, and
        /// separators group set-active, paste, the target orientation tools, delete and rename.
        /// </summary>
        internal ArrayList CreateContextMenuItems()
        {
            ArrayList menus = new ArrayList();

            ToolStripMenuItem setActiveProcedureToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_SETACTIVE"));
            setActiveProcedureToolStrip.Image = null;
            setActiveProcedureToolStrip.Click += new EventHandler(cmd_Click);
            setActiveProcedureToolStrip.Name = "MENU_SETACTIVE";
            setActiveProcedureToolStrip.ToolTipText = "Set the procedure as active";
            menus.Add(setActiveProcedureToolStrip);

            menus.Add(new ToolStripSeparator());

            ToolStripMenuItem pasteProcedureToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_PASTE"));
            pasteProcedureToolStrip.Image = RibbonImages.Paste_Paint;
            pasteProcedureToolStrip.Click += new EventHandler(cmd_Click);
            pasteProcedureToolStrip.Name = "MENU_PASTE";
            pasteProcedureToolStrip.ToolTipText = "For pasting the contents of the clipboard";
            menus.Add(pasteProcedureToolStrip);

            menus.Add(new ToolStripSeparator());

            // The spray-angle item passes this procedure to Helper. The flip and rotate items
            // below call Helper without a node argument, and per their tooltips they act on the
            // selected targets.
            ToolStripMenuItem ModifySprayAngleToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_MODSPRAYANG"));
            ModifySprayAngleToolStrip.Image = RibbonImages.spray_gun_angle;
            ModifySprayAngleToolStrip.Click += new EventHandler(cmd_Click);
            ModifySprayAngleToolStrip.Name = "MENU_MODSPRAYANG";
            ModifySprayAngleToolStrip.ToolTipText = "Specify the orientation of the target along the path direction";
            menus.Add(ModifySprayAngleToolStrip);

            ToolStripMenuItem flipUtilToolStrip = new ToolStripMenuItem(ResManager.GetString("Flip by 180"));
            flipUtilToolStrip.Image = RibbonImages.Flip;
            flipUtilToolStrip.Click += new EventHandler(cmd_Click);
            flipUtilToolStrip.Name = "MENU_FLIP180";
            flipUtilToolStrip.ToolTipText = "Flip the selected targets by 180 degrees";
            menus.Add(flipUtilToolStrip);

            ToolStripMenuItem rotateClockWiseToolStrip = new ToolStripMenuItem("Rotate Clockwise");
            rotateClockWiseToolStrip.Image = RibbonImages.AntiClockwise;
            rotateClockWiseToolStrip.Click += new EventHandler(cmd_Click);
            rotateClockWiseToolStrip.Name = "MENU_ROTATECLOCKWISE";
            rotateClockWiseToolStrip.ToolTipText = "Rotate the selected targets clockwise by 90 degrees";
            menus.Add(rotateClockWiseToolStrip);

            ToolStripMenuItem rotateCounterClockWiseToolStrip = new ToolStripMenuItem("Rotate Counter Clockwise");
            rotateCounterClockWiseToolStrip.Image = RibbonImages.Clockwise;
            rotateCounterClockWiseToolStrip.Click += new EventHandler(cmd_Click);
            rotateCounterClockWiseToolStrip.Name = "MENU_ROTATECOUNTERCLOCKWISE";
            rotateCounterClockWiseToolStrip.ToolTipText = "Rotate the selected targets counter clockwise by 90 degrees";
            menus.Add(rotateCounterClockWiseToolStrip);

            menus.Add(new ToolStripSeparator());
            ToolStripMenuItem deleteRSPaintProcedureToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_DELETEPROC"), RibbonImages.EditDelete);
            deleteRSPaintProcedureToolStrip.Image = RibbonImages.EditDelete;
            deleteRSPaintProcedureToolStrip.Click += new EventHandler(cmd_Click);
            deleteRSPaintProcedureToolStrip.Name = "MENU_DELETEPROC";
            deleteRSPaintProcedureToolStrip.ToolTipText = "For deleting the procedure";
            menus.Add(deleteRSPaintProcedureToolStrip);

            menus.Add(new ToolStripSeparator());
            ToolStripMenuItem renameToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_RENAME"));
            renameToolStrip.Image = null;
            renameToolStrip.Click += new EventHandler(cmd_Click);
            renameToolStrip.Name = "MENU_RENAME";
            renameToolStrip.ToolTipText = "For renaming the procedure";
            menus.Add(renameToolStrip);

            return menus;
        }
        #endregion
        #region Commands
        /// <summary>
        /// The multi-node menu adds copy and a generic delete. It omits set-active, paste, spray
        /// angle and rename.
        /// </summary>
        internal ArrayList CreateContextMenuItemsMultiNodes()
        {
            ArrayList menus = new ArrayList();

            ToolStripMenuItem copyToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), RibbonImages.Copy_Paint, new EventHandler(this.cmd_Click), "MENU_COPY");
            copyToolStrip.ToolTipText = "For copying the contents to the clipboard";
            menus.Add(copyToolStrip);

            menus.Add(new ToolStripSeparator());

            ToolStripMenuItem flipUtilToolStrip = new ToolStripMenuItem(ResManager.GetString("Flip by 180"));
            flipUtilToolStrip.Image = RibbonImages.Flip;
            flipUtilToolStrip.Click += new EventHandler(cmd_Click);
            flipUtilToolStrip.Name = "MENU_FLIP180";
            flipUtilToolStrip.ToolTipText = "Flip the selected targets by 180 degrees";
            menus.Add(flipUtilToolStrip);

            ToolStripMenuItem rotateClockWiseToolStrip = new ToolStripMenuItem("Rotate Clockwise");
            rotateClockWiseToolStrip.Image = RibbonImages.AntiClockwise;
            rotateClockWiseToolStrip.Click += new EventHandler(cmd_Click);
            rotateClockWiseToolStrip.Name = "MENU_ROTATECLOCKWISE";
            rotateClockWiseToolStrip.ToolTipText = "Rotate the selected targets clockwise by 90 degrees";
            menus.Add(rotateClockWiseToolStrip);

            ToolStripMenuItem rotateCounterClockWiseToolStrip = new ToolStripMenuItem("Rotate Counter Clockwise");
            rotateCounterClockWiseToolStrip.Image = RibbonImages.Clockwise;
            rotateCounterClockWiseToolStrip.Click += new EventHandler(cmd_Click);
            rotateCounterClockWiseToolStrip.Name = "MENU_ROTATECOUNTERCLOCKWISE";
            rotateCounterClockWiseToolStrip.ToolTipText = "Rotate the selected targets counter clockwise by 90 degrees";
            menus.Add(rotateCounterClockWiseToolStrip);

            menus.Add(new ToolStripSeparator());

            // The generic delete routes to Helper.DeleteCommon instead of DeleteProcedure, so it
            // does not act on this node alone.
            ToolStripMenuItem deleteToolStrip = new ToolStripMenuItem(ResManager.GetString("Delete"), RibbonImages.EditDelete, new EventHandler(this.cmd_Click), "MENU_DELETE");
            deleteToolStrip.ToolTipText = "For deleting the procedures";
            menus.Add(deleteToolStrip);
            return menus;
        }
        #endregion
        #region Events
        /// <summary>
        /// Switches on the menu item's Name. The sender must be a ToolStripMenuItem, and names with
        /// no case are ignored.
        /// </summary>
        private void cmd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            switch (menu.Name)
            {
                case "MENU_SETACTIVE":
                    Helper.SetActiveProcedure(this);
                    break;
                case "MENU_FLIP180":
                    Helper.Flip180();
                    break;
                case "MENU_ROTATECLOCKWISE":
                    Helper.RotateClockwise();
                    break;
                case "MENU_ROTATECOUNTERCLOCKWISE":
                    Helper.RotateCounterClockwise();
                    break;
                case "MENU_ADJUSTPOSE":
                    Helper.AdjustPositionAndOrientation(this);
                    break;
                case "MENU_DELETE":
                    Helper.DeleteCommon();
                    break;
                case "MENU_DELETEPROC":
                    Helper.DeleteProcedure(this);
                    break;
                case "MENU_RENAME":
                    Helper.ProcedureRename(this);
                    break;
                case "MENU_MODSPRAYANG":
                    Helper.ModifySprayAngle(this);
                    break;
                case "MENU_COPY":
                    Helper.Copy("cmd_Click");
                    break;
                case "MENU_PASTE":
                    Helper.Paste();
                    break;
                default:
                    break;
            }

        }
        #endregion
        /// <summary>
        /// Adds Begin and End sub-items under the given item, each wired to cmd_Click and named for
        /// dispatch by name.
        /// </summary>
        private void AddDropDownItemsConveyorSequence(ToolStripMenuItem toolStripMenuItemStop)
        {
            toolStripMenuItemStop.DropDownItems.Add(new ToolStripMenuItem("Begin", null, new EventHandler(cmd_Click), "MENU_BEGIN"));
            toolStripMenuItemStop.DropDownItems.Add(new ToolStripMenuItem("End", null, new EventHandler(cmd_Click), "MENU_END"));
        }
    }
}
