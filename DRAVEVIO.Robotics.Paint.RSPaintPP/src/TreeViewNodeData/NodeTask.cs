/*
 * Tree node for one controller task, linked to an RsTask through RsNode. Assigning RsNode stores
 * the task, then sets SystemName from the parent controller and TaskName from the task. Each
 * setter rejects null or empty text and calls AddNewSystem or AddNewTask. A static field remembers
 * the task node last made active by SetAsActive, which also sets the station's ActiveTask. The
 * context menu's items go through cmd_Click to the matching Helper method, passing this node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
	internal class NodeTask : PaintSystemNode
	{
        private string _systemName;
        private string _taskName;
        private ProjectObject rsTask;
        private bool isActive;
        /// <summary>
        /// Shared by all task nodes, so only one node is recorded as active at a time. It is set
        /// only on a successful SetAsActive and is never cleared here.
        /// </summary>
        private static NodeTask activeNodeTask;
        private int _selectedImageIndex = -1;
        private int _imageIndex = -1;

		/// <summary>
		/// The task icon is added to the shared ImageList only once, under the key "Brw_Task".
		/// Later nodes look up the same index, which is used for both the normal and the selected
		/// image.
		/// </summary>
		public NodeTask()
		{
            if (!ImageList.Images.ContainsKey("Brw_Task"))
            {
                ImageList.Images.Add("Brw_Task", Properties.RibbonImages.paint_controller_on16);
            }
            _imageIndex = ImageList.Images.IndexOfKey("Brw_Task");
            _selectedImageIndex = _imageIndex;
            this.ImageIndex = _imageIndex;
            this.SelectedImageIndex = _selectedImageIndex;
		}

        internal override NodeType Type
        {
            get { return NodeType.Task; }
        }

        internal override string SystemName
        {
            get { return _systemName; }
            set
            {
                // Null or empty names throw instead of being stored, so SystemName and Key never
                // hold an empty system part once assignment succeeds.
                if (value != null && value != string.Empty)
                {
                    _systemName = value;
                    AddNewSystem();
                    this.ToolTipText = _taskName;
                }
                else
                    throw new System.Exception("Invalid System Name");
            }
        }

        internal static NodeTask ActiveNodeTask
        {
            get
            {
                return NodeTask.activeNodeTask;
            }
        }
        internal NodeSystem SystemNode
        {
            get
            {
                return this.Parent as NodeSystem;
            }
        }

        internal string TaskName
        {
            get { return _taskName; }
            private set
            {
                if (value != null && value != string.Empty)
                {
                    _taskName = value;
                    this.Text = _taskName;
                    this.ToolTipText = _taskName;
                    AddNewTask();
                }
                else
                    throw new System.Exception("Invalid Task Name");
            }
        }

        internal override ProjectObject RsNode
        {
            get
            {
                return rsTask;
            }
            set
            {
                // Anything other than a non-null RsTask throws, and the node is left unchanged. On
                // success, the two setters that follow can also throw if the controller or task
                // text is empty.
                if (value != null && value is RsTask)
                {
                    rsTask = value;
                    // The parent is cast to RsIrc5Controller, and its ToString text becomes the
                    // system name.
                    SystemName = (((value as RsTask).Parent as RsIrc5Controller)).ToString();
                    TaskName = (value as RsTask).ToString();
                }
                else
                    throw new System.Exception("Wrong Assignment : RsTask object is not assigned to task node");
            }
        }

        /// <summary>
        /// Zero-based position of this task's controller in the station's controller list. For
        /// example, the third controller gives 2. Returns 0 when RsNode is null or no controller
        /// matches, which cannot be told apart from the first controller.
        /// </summary>
        internal override int ControllerIndex
        {
            get
            {
                int index = 0;
                foreach (RsIrc5Controller controller in (Project.ActiveProject as Station).Irc5Controllers)
                {
                    if (RsNode != null && controller.Equals((RsNode as RsTask).Parent as RsIrc5Controller))
                        return index;

                    ++index;
                }

                return 0;
            }
        }

        internal bool IsActive
        {
            get
            {
                return isActive;
            }
        }

        /// <summary>
        /// Zero-based position of this task among its controller's tasks. Unlike ControllerIndex, a
        /// null RsNode throws instead of returning 0; a task that is not found still gives 0.
        /// </summary>
        internal override int TaskIndex
        {
            get
            {
                int index = 0;
                if (RsNode != null)
                {
                    foreach (RsTask task in ((RsNode as RsTask).Parent as RsIrc5Controller).Tasks)
                    {
                        if (task.Equals(RsNode as RsTask))
                            return index;
                        ++index;
                    }
                }
                else
                    throw new System.Exception("Reference to an object does not exist : PaintTask linking to ControllerTask is not present");

                return 0;
            }
        }

        internal override string Key
        {
            get
            {
                // Joins the names with '^'. For example, system "Sys1" and task "T_ROB1" give
                // "Sys1^T_ROB1".
                return SystemName + '^' + TaskName;
            }
        }
        
        /// <summary>
        /// Adds the task's mechanism to the current selection without clearing it. Type always
        /// returns NodeType.Task in this class, so the false path is reached only if a subclass
        /// overrides Type.
        /// </summary>
        internal bool Highlight()
        {
            if (Type == NodeType.Task)
            {
                RsTask taskNode = RsNode as RsTask;
                Selection.SelectedObjects.Add(taskNode.Mechanism);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Makes this task the station's active task. Every task node in every system is then reset
        /// to image index 1, marked inactive and deselected, and this node gets image index 16 and
        /// becomes the static active node. Any exception, such as a missing station or tree, is
        /// caught and returns false with isActive cleared. Steps already done before the failure,
        /// like the station's ActiveTask or other nodes' icons, are not rolled back.
        /// </summary>
        internal bool SetAsActive()
        {            
            Station s = Project.ActiveProject as Station;
            RsTask task;            
            try
            {
                task = rsTask as RsTask;
                s.ActiveTask = task;


                List<PaintSystemNode> systemNodes = GetAllSystemsInCurrentStation();
                foreach (PaintSystemNode systemNode in systemNodes)
                {
                    List<PaintSystemNode> taskNodes = GetAllTasksBySytem(systemNode.Text);
                    foreach (PaintSystemNode taskNode in taskNodes)
                    {
                        if (taskNode.Type == NodeType.Task)
                        {
                            NodeTask task1 = taskNode as NodeTask;
                            task1.ImageIndex = 1;
                            task1.isActive = false;
                            task1.TreeView.SelectedNode = null;
                        }
                    }
                }
                this.ImageIndex = 16;

                activeNodeTask = this;
                TabControl tabControl = PaintAddin.browserWindow.TabCtrl;
                string systemName = this.Parent.Text;
                //check if the paintsystem node name matches with the tab name                
                TabControl.TabPageCollection tabPages = tabControl.TabPages;
                foreach (TabPage tbPage in tabPages)
                {
                    if (tbPage.Name != null)
                    {
                        if (tbPage.Name == systemName)
                        {
                            
                        }
                    }
                }
                
                TreeNode treeNode = this.TreeView.SelectedNode;
                // Setting SelectedNode to null and then back to the same node makes the TreeView
                // raise its selection events again.
                this.TreeView.SelectedNode = null;
                this.TreeView.SelectedNode = treeNode;

                this.isActive = true;

                return true;
            }
            catch
            {
                isActive = false;
                return false;
            }
        }

        /// <summary>
        /// Building this menu has a side effect: the global selection is replaced with this task's
        /// parent controller. Set As Active is disabled when the node is already active. Jump to
        /// Home and Joint Jog take their tooltip and image from the RobotStudio command bar buttons
        /// "JumpHome" and "ToolMechanismJointJog".
        /// </summary>
        internal ArrayList CreateContextMenuItems()
        {
            ArrayList menuItems = new ArrayList();
            ToolStripMenuItem item = new ToolStripMenuItem("Set As Active", null, new EventHandler(cmd_Click), "MENU_SETASACTIVE");
            item.ToolTipText = "Set the Task as active";

            ToolStripMenuItem jumpHome = new ToolStripMenuItem("Jump to Home", null, new EventHandler(cmd_Click), "MENU_JUMPHOME");
            ToolStripMenuItem jointJog = new ToolStripMenuItem("Joint Jog", null, new EventHandler(cmd_Click), "MENU_JOINTJOG");
            CommandBarButton jumpToHome = CommandBarButton.FromID("JumpHome");
            CommandBarButton jointMove = CommandBarButton.FromID("ToolMechanismJointJog");

            jumpHome.ToolTipText = jumpToHome.HelpText;
            jointJog.ToolTipText = jointMove.HelpText;

            if (this != null)
            {
                if (Type == NodeType.Task)
                {
                    RsTask task = RsNode as RsTask;
                    Selection.SelectedObjects.Clear();
                    Selection.SelectedObjects.Add(task.Parent);

                    item.Enabled = !IsActive;
                    jumpHome.Enabled = true;
                    jointJog.Enabled = true;
                    jumpHome.Image = jumpToHome.Image;
                    jointJog.Image = jointMove.Image;
                }
            }
            
            menuItems.Add(item);
            menuItems.Add(new ToolStripSeparator());
            menuItems.Add(jumpHome);
            menuItems.Add(jointJog);

            return menuItems;
        }

        /// <summary>
        /// Every command passes this node to its Helper method. Names with no matching case do
        /// nothing.
        /// </summary>
        private void cmd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            switch (item.Name)
	        {
                case "MENU_SETASACTIVE":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.SetActiveTask(this);
                    break;
                case "MENU_JUMPHOME":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.TaskJumpHome(this);
                    break;
                case "MENU_JOINTJOG":
                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.TaskJointJog(this);
                    break;
            }
        }
    }
}
