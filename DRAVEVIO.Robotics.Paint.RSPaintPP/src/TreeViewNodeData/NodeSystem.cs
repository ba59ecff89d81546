/*
 * Represents one controller in the browser tree and builds its right-click menu. Assigning RsNode
 * sets the node up: the controller's text becomes SystemName, which sets the node text and tooltip
 * and registers the node in the shared registry under Name^Name. Menu items carry names that
 * cmd_Click switches on to run sync, position teaching, folder opening, or expand and collapse.
 * Refresh has its own handler that reloads controller data and rebuilds the browser.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    class NodeSystem : PaintSystemNode
    {
        private string _systemName;
        /// <summary>
        /// Holds the controller object; the RsNode setter accepts only an RsIrc5Controller.
        /// </summary>
        private ProjectObject rsController;

        // Keeps track of the selected image index, -1 means that a selected image index
        // has not been set.
        int _selectedImageIndex = -1;

        // Keeps track of the image index, -1 means that an unselected
        // image index has not been set.
        int _imageIndex = -1;

        /// <summary>
        /// Adds the controller icon to the shared image list once under its key, so later instances
        /// reuse the same index for both the selected and unselected image.
        /// </summary>
        public NodeSystem()
            : base()
        {
            if (PaintSystemNode.ImageList.Images.ContainsKey("Brw_Task") == false)
            {
                PaintSystemNode.ImageList.Images.Add("Brw_Task", RibbonImages.paint_controller_on16);
            }
            _imageIndex = PaintSystemNode.ImageList.Images.IndexOfKey("Brw_Task");
            _selectedImageIndex = _imageIndex;
        }

        #region Propeties
        /// <summary>
        /// Location: type of the System Node, returns NodeType.System
        /// </summary>
        internal override NodeType Type
        {
            get
            {
                return PaintSystemNode.NodeType.System;
            }
        }
        /// <summary>
        /// Location: sets/retrieves the System name
        /// </summary>
        internal override string SystemName
        {
            get
            {
                return _systemName;
            }
            set
            {
                // Null or empty names throw. _systemName is assigned before AddNewSystem because
                // Key is built from it; otherwise the node would be registered under a stale key.
                if (value != null && value != string.Empty)
                {
                    _systemName = value;
                    Text = _systemName;
                    AddNewSystem();
                    ToolTipText = Text;
                }
                else
                {
                    throw new Exception("Invalid System Name");
                }
            }
        }
        /// <summary>
        /// Location: retrieves the project object, robot studio native object
        /// </summary>
        internal override ProjectObject RsNode
        {
            get
            {
                return rsController;
            }
            set
            {
                // Anything other than a controller, including null, throws and keeps the previous
                // controller. Setting a controller also sets SystemName and so registers the node.
                if (value != null && value is RsIrc5Controller)
                {
                    rsController = value as RsIrc5Controller;
                    SystemName = (value as RsIrc5Controller).ToString();
                }
                else
                {
                    throw new Exception("Wrong Assignment : RsIrc5Controller object is not assigned to system node");
                }
            }
        }
        /// <summary>
        /// Location: retrieves the controller index present in the station
        /// </summary>
        internal override int ControllerIndex
        {
            get
            {
                // Counts the station's controllers in order until one equals this node's
                // controller; example: the third controller gives 2. When none matches, 0 is
                // returned, the same value as for the first controller.
                int index = 0;
                foreach (RsIrc5Controller controllerObj in (Project.ActiveProject as Station).Irc5Controllers)
                {
                    if (RsNode != null && controllerObj.Equals(RsNode as RsIrc5Controller))
                    {
                        return index;
                    }
                    index++;
                }
                return 0;
            }
        }

        internal static NodeTask ActiveTaskNode
        {
            get
            {
                return NodeTask.ActiveNodeTask;
            }
        }
        internal override string Key
        {
            get
            {
                // Controller keys repeat the name around a caret, for example Ctrl gives
                // Ctrl^Ctrl, the form GetSystemNode and RemoveSystem(string) rebuild.
                return SystemName + "^" + SystemName;
            }
        }
        internal override int TaskIndex
        {
            get
            {
                // A controller node always reports task index 0.
                return 0;
            }
        }
        #endregion

        #region Context Menu
        /// <summary>
        /// Location: Creates context menu for System
        /// </summary>
        /// <returns></returns>
        internal ArrayList CreateContextMenuItems()
        {
            // The fourth constructor argument of each item becomes its Name, which cmd_Click
            // switches on.
            ArrayList al = new ArrayList();
            ToolStripMenuItem item = new ToolStripMenuItem(ResManager.GetString("Open System folder"), null, new System.EventHandler(this.cmd_Click), "MENU_SYSTEM");
            item.ToolTipText = "Opens the controller filesystem folder";
            al.Add(item);
            al.Add(new ToolStripSeparator());

            item = new ToolStripMenuItem(ResManager.GetString("CMENU_SYNTOVC"), RibbonImages.rsSyncToVC, new System.EventHandler(this.cmd_Click), "MENU_SYNTOVC");
            item.ToolTipText = "For synchronizing virtual controller to an open station";
            al.Add(item);

            item = new ToolStripMenuItem(ResManager.GetString("Synchronize To Station"), RibbonImages.ControllerSyncToStation_Large, new System.EventHandler(this.cmd_Click), "MENU_SYNCTOSTATION");
            item.ToolTipText = "For synchronizing an open station to virtual controller";
            al.Add(item);

            item = new ToolStripMenuItem(ResManager.GetString("PosTeach"), RibbonImages.window_environment, new System.EventHandler(this.cmd_Click), "MENU_POSTEACH");
            item.ToolTipText = "For defining fixed utility positions on the system";
            al.Add(item);

            al.Add(new ToolStripSeparator());
            // Offers Expand All or Contract All depending on whether this node is currently
            // expanded, never both.
            if (!Helper.IsExpanded(this))
            {
                item = new ToolStripMenuItem(ResManager.GetString("CMENU_EXPANDALL"), null, new System.EventHandler(this.cmd_Click), "MENU_EXPAND");
                item.ToolTipText = "Expand all the instructions in the browser window";
                al.Add(item);
            }
            else
            {
                item = new ToolStripMenuItem(ResManager.GetString("Contract All"), null, new System.EventHandler(cmd_Click), "MENU_CONTRACT");
                item.ToolTipText = "Contract all the instructions in the browser window";
                al.Add(item);
            }

            al.Add(new ToolStripSeparator());
            // This overload takes a shortcut key instead of a name, so F5 triggers the item. It is
            // handled by RefreshMenu_Click instead of the name switch.
            item = new ToolStripMenuItem(ResManager.GetString("Refresh"), null, new System.EventHandler(RefreshMenu_Click), Keys.F5);
            item.ToolTipText = "Refreshes the browser and establishes correctness of instructions with respect to RobotStudio";

            al.Add(item);

            return al;
        }

        void RefreshMenu_Click(object sender, EventArgs e)
        {
            // Controller data is reloaded before the browser is rebuilt, so the rebuilt tree shows
            // the fresh data.
            PaintAddin.UpdateControllerData();
            PaintAddin.RefreshBrowser();
        }
        /// <summary>
        /// Event for Controller Context Menu Items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            // Names without a case, including an item with no name, reach default and do nothing.
            switch (item.Name)
            {
                case "MENU_SYNTOVC":
                    Helper.SyncToVC();
                    break;
                case "MENU_SYNCTOSTATION":
                    Helper.SyncToStation();
                    break;
                case "MENU_POSTEACH":
                    Helper.TeachPos();
                    break;
                case "MENU_SYSTEM":
                    Helper.OpenSystemFolder();
                    break;
                case "MENU_EXPAND":
                    // Expand and collapse act on the active tab's selected node, not necessarily
                    // on this node. BeginUpdate and EndUpdate stop the tree from redrawing once
                    // per node while it changes.
                    PaintAddin.browserWindow.tv.BeginUpdate();
                    PaintAddin.browserWindow.ActiveTabView.SelectedNode.ExpandAll();
                    PaintAddin.browserWindow.tv.EndUpdate();
                    break;
                case "MENU_CONTRACT":
                    PaintAddin.browserWindow.tv.BeginUpdate();
                    PaintAddin.browserWindow.ActiveTabView.SelectedNode.Collapse();
                    PaintAddin.browserWindow.tv.EndUpdate();
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
