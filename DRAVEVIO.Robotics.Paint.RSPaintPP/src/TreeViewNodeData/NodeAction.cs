/*
 * Builds the right-click menus for an action instruction in the paint program tree and carries out
 * the chosen command on the station's active task. Menu clicks go to cmd_Click, which picks a
 * process definition and motion type, starts an insert through Helper, and then hooks buttons in
 * the tool window so later clicks reach this node. The static DefaultTargetNames,
 * defaultTargetName and targetNumber are shared by every NodeAction. SubscribeEventsForMoveInsert
 * clears the list, Add_Click fills it, and CreateInstruction_Click reads it, so the subscribe step
 * must run before the tool window's buttons are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.Controllers.ConfigurationDomain;
using DRAVEVIO.Robotics.Controllers.Discovery;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    #region Node Action
    /// <summary>
    /// Tree node wrapping one RsActionInstruction; the node's text, tooltip and menu actions all
    /// work on that instruction.
    /// </summary>
    internal sealed class NodeAction : PaintInstructionNode
    {
        #region dEFINES
        string uid;
        RsActionInstruction rsInstruction;
        #endregion

        #region Constructor

        public NodeAction()
            : base()
        {
        }

        #endregion

        #region Properties

        internal override string UID
        {
            get { return uid; }
            set { uid = value; }
        }

        internal override InstructionType Type
        {
            get { return InstructionType.Action; }
        }

        internal RsActionInstruction RsInstruction
        {
            get { return rsInstruction; }

            // The uid is copied from the instruction's UniqueId before AddNodeInHash is called. A
            // null value clears the instruction but leaves uid and the tooltip as they were.
            set
            {
                rsInstruction = value;

                if (rsInstruction != null)
                {
                    uid = rsInstruction.UniqueId;
                    AddNodeInHash();

                    this.ToolTipText = rsInstruction.DisplayName;
                }
            }
        }
        #endregion

        #region Creating Context Menu

        /// <summary>
        /// Creates the context menu 
        /// </summary>
        /// <returns></returns>
        internal ArrayList CreateContextMenuItems()
        {
            ArrayList menuItemsColl;

            menuItemsColl = new ArrayList();

            // Each insert item carries a Name that cmd_Click switches on, so a renamed item no
            // longer reaches its branch.
            ToolStripMenuItem insertContextMenu = new ToolStripMenuItem("Insert Move Instruction", RibbonImages.RsMoveInstructionL);
            insertContextMenu.DropDownItems.Add(new ToolStripMenuItem(ResManager.GetString("PaintLDO"), RibbonImages.RsMoveInstructionL, new EventHandler(cmd_Click), "MENU_INSERT_PAINTLDO"));
            insertContextMenu.DropDownItems.Add(new ToolStripMenuItem("MoveL", RibbonImages.RsMoveInstructionL, new EventHandler(cmd_Click), "MENU_INSERT_MOVE_L"));
            insertContextMenu.DropDownItems.Add(new ToolStripMenuItem("MoveJ", RibbonImages.RsMoveInstructionJ, new EventHandler(cmd_Click), "MENU_INSERT_MOVE_J"));
            insertContextMenu.DropDownItems.Add(new ToolStripMenuItem("MoveAbsJ", RibbonImages.RsMoveInstructionJ, new EventHandler(cmd_Click), "MENU_INSERT_MOVE_ABS_J"));
            ToolStripMenuItem insertActionContextMenu = new ToolStripMenuItem("Insert Action Instruction", RibbonImages.RsActionInstruction, new EventHandler(cmd_Click), "MENU_INSERT_ACTION");
            ToolStripMenuItem insertSeqInstructionContextMenu = new ToolStripMenuItem("Insert Sequence Instruction", RibbonImages.RsPathProcedureCall, new EventHandler(cmd_Click), "MENU_INSERT_SEQUENCE");
            // The grandparent node must be a NodeProcedure whose procedure belongs to an RsTask;
            // the owning task supplies the list of procedures that can be called.
            RsTask task = ((Parent.Parent as NodeProcedure).RsProcedure.Parent) as RsTask;
            // Only non-local path procedures are offered, one submenu item each. The item's Text
            // is the procedure name that Insert_Sequence_Click later uses to build the call.
            foreach (RsPathProcedure pathProcedure in task.PathProcedures)
            {
                if (!pathProcedure.Local)
                    insertSeqInstructionContextMenu.DropDownItems.Add(new ToolStripMenuItem(pathProcedure.DisplayName, null, new EventHandler(Insert_Sequence_Click), "MENU_INSERT_MOVE_L"));
            }

            menuItemsColl.Add(insertContextMenu);
            menuItemsColl.Add(insertActionContextMenu);
            menuItemsColl.Add(insertSeqInstructionContextMenu);
            menuItemsColl.Add(new ToolStripSeparator());

            ToolStripMenuItem copyContextMenu = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), RibbonImages.Copy_Paint, new EventHandler(cmd_Click), "MENU_COPY");
            copyContextMenu.ToolTipText = "For copying the contents to the clipboard";
            menuItemsColl.Add(copyContextMenu);

            ToolStripMenuItem pasteContextMenu = new ToolStripMenuItem(ResManager.GetString("CMENU_PASTE"), RibbonImages.Paste_Paint, new EventHandler(cmd_Click), "MENU_PASTE");
            pasteContextMenu.ToolTipText = "For pasting the contents of the clipboard";
            menuItemsColl.Add(pasteContextMenu);

            menuItemsColl.Add(new ToolStripSeparator());

            ToolStripMenuItem modifyInstructionContextMenu = new ToolStripMenuItem(ResManager.GetString("CMENU_MODIFYPAINTL"), null, new EventHandler(cmd_Click), "MENU_MODIFYINST");
            modifyInstructionContextMenu.ToolTipText = "For modifying the instruction parameters";
            menuItemsColl.Add(modifyInstructionContextMenu);

            menuItemsColl.Add(new ToolStripSeparator());

            ToolStripMenuItem deleteContextMenu = new ToolStripMenuItem("Delete Instruction", RibbonImages.EditDelete, new EventHandler(cmd_Click), "MENU_DELETE");
            deleteContextMenu.ToolTipText = "For deleting instruction";
            menuItemsColl.Add(deleteContextMenu);

            return menuItemsColl;
        }

        /// <summary>
        /// Creates the context menu 
        /// </summary>
        /// <returns></returns>
        internal ArrayList CreateContextMenuItemsMultiNodes()
        {
            ArrayList menuItemsColl;

            menuItemsColl = new ArrayList();

            ToolStripMenuItem copyContextMenu = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), RibbonImages.Copy_Paint, new EventHandler(cmd_Click), "MENU_COPY");
            copyContextMenu.ToolTipText = "For copying the contents to the clipboard";
            menuItemsColl.Add(copyContextMenu);

            menuItemsColl.Add(new ToolStripSeparator());

            ToolStripMenuItem deleteContextMenu = new ToolStripMenuItem("Delete Instruction", RibbonImages.EditDelete, new EventHandler(cmd_Click), "MENU_DELETE");
            deleteContextMenu.ToolTipText = "For deleting instructions";
            menuItemsColl.Add(deleteContextMenu);

            return menuItemsColl;
        }

        /// <summary>
        /// Creates a call to the procedure named by the clicked submenu item and adds it to this
        /// node's procedure, with this node's instruction passed as the reference. The browser is
        /// refreshed inside the undo step, so the whole insert is undone as one step.
        /// </summary>
        private void Insert_Sequence_Click(object sender, EventArgs e)
        {
            PaintAddin.UndoStepStart("Add Sequence Instruction", false);

            ToolStripMenuItem selectedItem = (sender as ToolStripMenuItem);

            RsTask rsTask = ((Parent.Parent as NodeProcedure).RsProcedure.Parent) as RsTask;
            RsPathProcedure rsProcedure = (Parent.Parent as NodeProcedure).RsProcedure as RsPathProcedure;

            LgTask lgTask = new LgTask(rsTask);
            RsActionInstruction instruction = lgTask.CreateProcedureCallInstruction(selectedItem.Text);
            rsProcedure.Instructions.Add(instruction, RsInstruction);

            PaintAddin.RefreshBrowser();
            PaintAddin.UndoStepEnd();
        }

        void cmd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem selectedItem = sender as ToolStripMenuItem;
            // Dispatches on the menu item's Name set in CreateContextMenuItems. A name matching no
            // case does nothing.
            switch (selectedItem.Name)
            {
                case "MENU_MODIFYINST":

                    ModifyInstruction();
                    break;

                case "MENU_DELETE":

                    Helper.DeleteCommon();
                    break;

                case "MENU_COPY":
                    Helper.Copy("cmd_Click");
                    break;

                case "MENU_PASTE":

                    Helper.Paste();
                    break;

                case "MENU_INSERT_MOVE_L":

                    // MoveL and MoveJ use the same "Move" definition and differ only in the motion
                    // type set before InsertRSMove reads the active template.
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"]; //Set active Process definition as Move
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;               //Select L (Cartesian Motion)
                    Helper.InsertRSMove();
                    SubscribeEventsForMoveInsert();

                    break;

                case "MENU_INSERT_MOVE_J":

                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"]; //Set active Process definition as Move
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Joint;               //Select J (Joint Motion)
                    Helper.InsertRSMove();
                    SubscribeEventsForMoveInsert();

                    break;

                case "MENU_INSERT_MOVE_ABS_J":
                    (ProcedureNode as NodeProcedure).SetAsActive();
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["MoveAbs"]; //Set active Process definition as MoveAbsJ
                    Helper.InsertRSMoveAbsJ();
                    SubscribeEventsForAction();

                    break;

                case "MENU_INSERT_PAINTLDO":

                    // PaintLDO is inserted as a linear move under its own definition, always using
                    // that definition's first template.
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["ProcessDefinitions_PaintDO_0"];  //Set active Process definition as PaintDO
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate = Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ProcessTemplates[0];
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;
                    Helper.InsertRSMove();  //Insert a new MoveL
                    SubscribeEventsForMoveInsert();

                    break;

                case "MENU_INSERT_ACTION":

                    Helper.InsertRSAction();
                    SubscribeEventsForAction();

                    break;
            }
        }

        /// <summary>
        /// Attaches CreateInstruction_Click to the button at the fixed control path
        /// Controls[0].Controls[0].Controls[1] in the tool window. Any exception raised while
        /// looking up the window or its controls is discarded, so the insert still opens without
        /// the hook.
        /// </summary>
        private void SubscribeEventsForAction()
        {
            try
            {
                Control toolControlWin = UIEnvironment.Windows["ToolControlWindow"].Control;
                if (toolControlWin != null)
                {
                    if (toolControlWin.Controls.Count > 0)
                    {
                        if (toolControlWin.Controls[0].Controls.Count > 0)
                        {
                            if (toolControlWin.Controls[0].Controls[0].Controls.Count > 0)
                            {
                                Control toolControl = toolControlWin.Controls[0].Controls[0].Controls[1];

                                if (toolControl != null && toolControl is Button)
                                {

                                    // Removing the handler before adding it keeps one subscription
                                    // even when the menu is used many times. Delegates for the
                                    // same method on the same node compare equal, so the removal
                                    // matches.
                                    toolControl.Click -= new EventHandler(CreateInstruction_Click);
                                    toolControl.Click += new EventHandler(CreateInstruction_Click);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the standard instruction editor on this node's instruction. It closes the
        /// properties editor, makes the instruction the only selected object, and executes the
        /// ToolEditInstruction command, which acts on the selection.
        /// </summary>
        private void ModifyInstruction()
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();

            RsInstruction rsInstruction = null;
            rsInstruction = this.RsInstruction;

            Selection.SelectedObjects.Clear();
            Selection.SelectedObjects.Add(rsInstruction);

            CommandBarButton command = CommandBarButton.FromID("ToolEditInstruction");
            if (command != null)
            {
                command.Execute();

                WindowCollection windows = UIEnvironment.Windows;
                Control toolControlWin = UIEnvironment.Windows["ToolControlWindow"].Control;
                if (toolControlWin != null)
                {
                    // The editor's button at Controls[0].Controls[0].Controls[1] gets ctrl_Click,
                    // so this node's text is refreshed when the edit is applied.
                    Control toolControl = toolControlWin.Controls[0].Controls[0].Controls[1];

                    if (toolControl != null && toolControl is Button)
                    {

                        toolControl.Click -= new EventHandler(ctrl_Click);
                        toolControl.Click += new EventHandler(ctrl_Click);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by all NodeAction instances. It holds the target names recorded by Add_Click
        /// while one move insert is open.
        /// </summary>
        private static readonly List<string> DefaultTargetNames = new List<string>();
        private static string defaultTargetName = null;
        /// <summary>
        /// Suffix for the next recorded target name. It grows by 10 on every Add click and is taken
        /// anew from the tool window on each move insert.
        /// </summary>
        private static int targetNumber = 0;
        /// <summary>
        /// Hooks the move-insert tool window in two places: the create button, first child of the
        /// first panel, and the add button inside the fourth child of the second panel, and takes
        /// the base name and number of the window's next target name. Exceptions are discarded
        /// here as well.
        /// </summary>
        private void SubscribeEventsForMoveInsert()
        {
            try
            {
                Control toolControlWin = UIEnvironment.Windows["ToolControlWindow"].Control;
                if (toolControlWin != null)
                {
                    if (toolControlWin.Controls.Count > 0)
                    {
                        Control.ControlCollection panelControls = toolControlWin.Controls[0].Controls;
                        if (panelControls.Count > 0)
                        {
                            Control.ControlCollection innerControls = panelControls[0].Controls;
                            if (innerControls.Count > 0)
                            {
                                Control toolControl = innerControls[0];
                                if (toolControl != null && toolControl is Button)
                                {
                                    toolControl.Click -= new EventHandler(CreateInstruction_Click);
                                    toolControl.Click += new EventHandler(CreateInstruction_Click);
                                }
                            }

                            // Names recorded during an earlier insert are dropped, so only targets
                            // added from this window are made local later.
                            DefaultTargetNames.Clear();

                            // With a single panel, innerControls still points to the first panel's
                            // children, and the add button is looked up there instead.
                            if (panelControls.Count > 1)
                            {
                                innerControls = panelControls[1].Controls;
                            }
                            if (innerControls.Count > 3)
                            {
                                if (innerControls[3].Controls.Count > 0)
                                {
                                    Control ctrl = innerControls[3].Controls[0];
                                    if (ctrl != null && ctrl is Button)
                                    {
                                        ctrl.Click -= new EventHandler(Add_Click);
                                        ctrl.Click += new EventHandler(Add_Click);
                                        // The window names the next target in the seventh control of
                                        // this panel's first child, for example "Target_20": base
                                        // name "Target_" and number 20.
                                        targetNumber = Helper.SplitTargetName(innerControls[0].Controls[6].Text, out defaultTargetName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Records a default target name for each add click when a base name is set. For example,
        /// base "T" with targetNumber 20 records "T20" and sets targetNumber to 30. Without a base
        /// name, only the counter advances.
        /// </summary>
        private void Add_Click(object sender, EventArgs e)
        {
            if (defaultTargetName != null && DefaultTargetNames != null)
            {
                DefaultTargetNames.Add(defaultTargetName + targetNumber);
            }
            targetNumber += 10;
        }

        /// <summary>
        /// Runs when the tool window creates the instruction. Each recorded target name is looked
        /// up in the module scope of the active path procedure.
        /// </summary>
        void CreateInstruction_Click(object sender, EventArgs e)
        {
            RsPathProcedure rsPathProcedure = Station.ActiveStation.ActiveTask.ActivePathProcedure;

            //Declare existing Default TargetNames as Local in the created Path.

            foreach (string defaultTargetName in DefaultTargetNames)
            {
                // Names with no matching declaration are skipped. A found declaration is made
                // local and moved into the path's module, so the target stays private to that
                // module.
                RsDataDeclaration dd = Station.ActiveStation.ActiveTask.FindDataDeclarationFromModuleScope(defaultTargetName, rsPathProcedure.ModuleName);
                if (dd != null)
                {
                    dd.Local = true;
                    dd.ModuleName = rsPathProcedure.ModuleName;
                }
            }
            PaintAddin.RefreshBrowser();
            // The tool window is hidden after the targets are adjusted, which ends the insert from
            // this node's side.
            UIEnvironment.Windows["ToolControlWindow"].Visible = false;
        }
        /// <summary>
        /// Handler added by ModifyInstruction. It copies the instruction's possibly changed
        /// DisplayName into the node text and tooltip, and does nothing when the node has no
        /// instruction.
        /// </summary>
        void ctrl_Click(object sender, EventArgs e)
        {
            RsInstruction rsInstruction = this.RsInstruction;
            if (rsInstruction != null)
            {
                this.Text = rsInstruction.DisplayName;
                this.ToolTipText = rsInstruction.DisplayName;
            }
        }
        #endregion
    }
    #endregion
}
