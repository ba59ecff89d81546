/*
 * Represents a program node in the paint tree and offers menus for adding procedures and deleting
 * programs. Unlike the instruction-backed nodes, it receives its key directly through the UID
 * setter, which also registers it in the shared hash. Remove drops that entry again. Every menu
 * item carries a Name that cmd_Click switches on to choose the Helper operation.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using RobotStudio = DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using System.Drawing;
using System.Drawing.Drawing2D;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    sealed class NodeProgram : PaintInstructionNode
    {
        private string uid;
        /// <summary>
        /// A non-null value is stored and the node is registered in the hash. Null is stored but
        /// not registered. Setting a value again calls AddNodeInHash again.
        /// </summary>
        internal override string UID
        {
            get
            {
                return uid;
            }
            set
            {
                uid = value;
                if (uid != null)
                    AddNodeInHash();
            }
        }
        public NodeProgram()
        {
        }
        internal override InstructionType Type
        {
            get
            {
                return InstructionType.Program;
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
        #region Commands
        /// <summary>
        /// Builds the single-node menu: add procedure, a separator, then delete program. The
        /// separator has no click handler.
        /// </summary>
        internal ArrayList CreateContextMenuItems()
        {
            ArrayList menus = new ArrayList();

            ToolStripMenuItem addRSPaintProcedureToolStrip = new ToolStripMenuItem(ResManager.GetString("CMENU_ADDPROC"));
            addRSPaintProcedureToolStrip.Image = null;
            addRSPaintProcedureToolStrip.Click += new EventHandler(cmd_Click);
            addRSPaintProcedureToolStrip.Name = "MENU_ADDPROC";
            addRSPaintProcedureToolStrip.ToolTipText = "For adding new procedures";
            menus.Add(addRSPaintProcedureToolStrip);

            menus.Add(new ToolStripSeparator());
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(ResManager.GetString("CMENU_DELETEPROG"));
            toolStripMenuItem.Image = RibbonImages.EditDelete;
            toolStripMenuItem.Click += new EventHandler(cmd_Click);
            toolStripMenuItem.Name = "MENU_DELETEPROG";
            toolStripMenuItem.ToolTipText = "For deleting the program";
            menus.Add(toolStripMenuItem);

            return menus;
        }
        #endregion
        #region Commands
        /// <summary>
        /// With several nodes selected, only a generic delete is offered. It routes to
        /// Helper.DeleteCommon rather than Helper.DeleteProgram.
        /// </summary>
        internal ArrayList CreateContextMenuItemsMultiNodes()
        {
            ArrayList multinodeListMenu = new ArrayList();

            ToolStripMenuItem deleteToolStrip = new ToolStripMenuItem(ResManager.GetString("Delete"), RibbonImages.EditDelete, new EventHandler(this.cmd_Click), "MENU_DELETE");
            deleteToolStrip.ToolTipText = "For deleting programs";
            multinodeListMenu.Add(deleteToolStrip);
            return multinodeListMenu;
        }
        #endregion
        #region Events
        /// <summary>
        /// Switches on the menu item's Name. The sender must be a ToolStripMenuItem, and
        /// unrecognised names fall through to the default branch and do nothing.
        /// </summary>
        private void cmd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            switch (menu.Name)
            {
                case "MENU_ADDPROC":
                    // Helper receives this program node as the target of the new procedure.
                    Helper.AddProcedure(this);
                    break;
                case "MENU_DELETEPROG":
                    Helper.DeleteProgram(this);
                    break;
                case "MENU_DELETE":
                    Helper.DeleteCommon();
                    break;
                case "MENU_PASTE":
                    Helper.Paste();
                    break;
                default:
                    break;
            }

        }
        #endregion

    }
}
