/*
 * Wraps one paint move instruction as a program tree node. The node holds an RsMoveInstruction and
 * reads and writes its speed, zone, tool and work object directly from the instruction's argument
 * list, picking argument slots by how many arguments there are. A node gets its values either from
 * a paint template whose name matches a file name or from explicit arguments, and assigning
 * RsInstruction registers the node under the instruction's unique id. Context menus are built from
 * named items, and a single click dispatcher uses those names to hand most actions to
 * Common.Helper. Insert commands set the active task's process definition, then hook buttons of
 * the tool control window by position, and record added target names in a static list that the
 * create button later turns into module-local declarations.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

using System.Windows.Forms;

using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    /// <summary>
    /// The instruction is the only store for speed, zone, tool and work object, while orientation
    /// and brush number live in this node's own fields.
    /// </summary>
    sealed class NodePaintL : PaintInstructionNode
    {
        /// <summary>
        /// When true, AddAtributesToNodePaintL skips the template lookup in ReadPaintDefault.
        /// </summary>
        private bool _onLoad;
        private string _strPaintDefaultXmlfile = String.Empty;

        /// <summary>
        /// Orientation values are zeroed by the position-and-brush attribute path and otherwise
        /// keep whatever was last assigned.
        /// </summary>
        private int _xcordOrientation, _ycordOrientation, _zcordOrientation;

        /// <summary>
        /// This name is matched against paint template names in ReadPaintDefault, and only the
        /// file-name constructor assigns it.
        /// </summary>
        private string strInternalFileName = String.Empty;
        private string _brushNumber = String.Empty;
        // Unique id of the underlying instruction, used to reference the node after removal.
        private string uid;

        /// <summary>
        /// Sets the brush number to "2" and attaches no instruction, so every argument-based
        /// property reads empty until RsInstruction is assigned.
        /// </summary>
        public NodePaintL()
        {
            PaintBrushNumber = "2";
        }

        /// <summary>
        /// strInternalFileName and OnLoad are assigned before AddAtributesToNodePaintL because that
        /// method reads OnLoad and, when it is false, ReadPaintDefault looks templates up by
        /// strInternalFileName; reversing the order would look up the template with the previous
        /// name.
        /// </summary>
        public NodePaintL(String workObject, decimal locationX, decimal locationY, decimal locationZ, String strFileName, String brushNumber, bool ONLOAD)
        {
            strInternalFileName = strFileName;
            OnLoad = ONLOAD;
            AddAtributesToNodePaintL(workObject, locationX, locationY, locationZ, brushNumber);
        }

        /// <summary>
        /// Speed, zone and tool are passed in explicitly, so no template lookup happens, and the
        /// brush number is assigned after the attributes.
        /// </summary>
        public NodePaintL(String workObject, String Speed, String Zone, String Tool, String BrushNumber, decimal locationX, decimal locationY, decimal locationZ, bool ONLOAD)
        {
            OnLoad = ONLOAD;
            AddAtributesToNodePaintL(workObject, Speed, Zone, Tool, locationX, locationY, locationZ);
            PaintBrushNumber = BrushNumber;
        }

        internal override InstructionType Type
        {
            // Fixed kind reported for every node of this class.
            get { return InstructionType.PaintL; }
        }

        /// <summary>
        /// To perform additional clean up when a paintL node is removed.
        /// </summary>
        internal override void Remove()
        {
            // Base removal runs first, then the node leaves the hash by UID, which is kept in the
            // uid field so it remains readable after removal.
            base.Remove();
            this.RemoveNodeFromHash();
        }

        #region Private methods
        /// <summary>
        /// Takes position, work object and brush from the caller and resets all three orientation
        /// values to zero before deciding whether to read template defaults.
        /// </summary>
        private void AddAtributesToNodePaintL(String workObject, decimal locationX, decimal locationY, decimal locationZ, String brushNumber)
        {
            this.XPosition = locationX; this.YPosition = locationY; this.ZPosition = locationZ; this.WorkObject = workObject; this.PaintBrushNumber = brushNumber;
            this.XCordOrientation = 0; this.YCordOrientation = 0; this.ZCordOrientation = 0;
            // A fixed placeholder label; the move commands later replace it with the instruction's
            // display name.
            this.Text = "node";
            if (!OnLoad)
            {
                // Template defaults for tool, speed and zone are read only when OnLoad is false.
                ReadPaintDefault();
            }
        }

        /// <summary>
        /// Unlike the other overload, it leaves orientation, brush number and Text as they were and
        /// never consults templates.
        /// </summary>
        private void AddAtributesToNodePaintL(String workObject, String Speed, String Zone, String Tool, decimal locationX, decimal locationY, decimal locationZ)
        {
            this.XPosition = locationX; this.YPosition = locationY; this.ZPosition = locationZ; this.WorkObject = workObject;
            this.Speed = Speed; this.Zone = Zone; this.Tool = Tool;
        }

        private void ReadPaintDefault()
        {
            try
            {
                // Scans every template without stopping at the first match, so if several share
                // strInternalFileName the last one in the list decides tool, speed and zone; with
                // no match the values stay unchanged.
                foreach (DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate pTemplate in PaintAddin.PpPreferences.Templates.PaintTemplatesList)
                {
                    if (pTemplate.PaintTemplateName == strInternalFileName)
                    {
                        Tool = pTemplate.PaintTool;
                        Speed = pTemplate.PaintSpeed;
                        Zone = pTemplate.PaintZone;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during the scan, including reading preferences, is logged as an
                // error under this method's name and not rethrown, so construction continues.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "NodePaintL:ReadPaintDefault", ex.Message);
            }
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Assignments are ignored, and the value changes only when RsInstruction is set to a
        /// non-null instruction.
        /// </summary>
        internal override string UID
        {
            get { return this.uid; }
            set { }
        }

        public string StringPaintDefaultXml
        {
            get
            {
                return _strPaintDefaultXmlfile;
            }
            set
            {
                _strPaintDefaultXmlfile = value;
            }
        }

        public int XCordOrientation
        {
            get { return _xcordOrientation; }
            set { _xcordOrientation = value; }
        }

        public int YCordOrientation
        {
            get { return _ycordOrientation; }
            set { _ycordOrientation = value; }
        }

        public int ZCordOrientation
        {
            get { return _zcordOrientation; }
            set { _zcordOrientation = value; }
        }

        public string PaintBrushNumber
        {
            get { return _brushNumber; }
            set { _brushNumber = value; }
        }

        /// <summary>
        /// Set by the constructors before attributes are applied, since AddAtributesToNodePaintL
        /// reads it.
        /// </summary>
        public bool OnLoad
        {
            get { return _onLoad; }
            set { _onLoad = value; }
        }

        internal RsMoveInstruction RsInstruction
        {
            get { return rsInstruction; }
            // A non-null instruction has its UniqueId copied into uid, the node is registered in
            // the hash under that id, and the tooltip is refreshed; assigning null only clears the
            // link and leaves uid and the hash entry from before.
            set
            {
                rsInstruction = value;
                if (rsInstruction != null)
                {
                    this.uid = rsInstruction.UniqueId;
                    this.AddNodeInHash();
                    UpdateMoveInstructionToolTipText(rsInstruction);
                }
            }
        }

        /// <summary>
        /// Speed is always argument index 2 whatever the argument count; with no attached
        /// instruction the getter returns an empty string and the setter does nothing.
        /// </summary>
        internal string Speed
        {
            get
            {
                if (rsInstruction != null)
                {
                    return rsInstruction.InstructionArguments[2].Value;
                }
                return string.Empty;
            }
            set
            {
                if (rsInstruction != null)
                {
                    rsInstruction.InstructionArguments[2].Value = value;
                }
            }
        }

        internal string Zone
        {
            get
            {
                if (rsInstruction != null)
                {
                    // Zone, Tool and WorkObject share one layout rule: with more than six
                    // arguments they sit at indexes 4, 5 and 6, otherwise at 3, 4 and 5. For
                    // example, seven arguments put Zone at index 4, while six put it at index 3.
                    if (rsInstruction.InstructionArguments.Count > 6)
                    {
                        return rsInstruction.InstructionArguments[4].Value;
                    }
                    else
                    {
                        return rsInstruction.InstructionArguments[3].Value;
                    }
                }
                return string.Empty;
            }

            set
            {
                if (rsInstruction != null)
                {
                    // The setter must use the same count test as the getter so a value written is
                    // read back from the same slot.
                    if (rsInstruction.InstructionArguments.Count > 6)
                    {
                        rsInstruction.InstructionArguments[4].Value = value;
                    }
                    else
                    {
                        rsInstruction.InstructionArguments[3].Value = value;
                    }
                }
            }
        }

        internal string WorkObject
        {
            get
            {
                if (rsInstruction != null)
                {
                    // Same rule as Zone: index 6 above six arguments, index 5 otherwise.
                    if (rsInstruction.InstructionArguments.Count > 6)
                    {
                        return rsInstruction.InstructionArguments[6].Value;
                    }
                    else
                    {
                        return rsInstruction.InstructionArguments[5].Value;
                    }
                }
                return string.Empty;
            }
            set
            {
                if (rsInstruction != null)
                {
                    if (rsInstruction.InstructionArguments.Count > 6)
                    {
                        rsInstruction.InstructionArguments[6].Value = value;
                    }
                    else
                    {
                        rsInstruction.InstructionArguments[5].Value = value;
                    }
                }
            }
        }

        internal string Tool
        {
            get
            {
                if (rsInstruction != null)
                {
                    // Index 5 above six arguments, index 4 otherwise, so it always sits between
                    // Zone and WorkObject.
                    if (rsInstruction.InstructionArguments.Count > 6)
                    {
                        return rsInstruction.InstructionArguments[5].Value;
                    }
                    else
                    {
                        return rsInstruction.InstructionArguments[4].Value;
                    }
                }
                return string.Empty;
            }
            set
            {
                if (rsInstruction != null)
                {
                    if (rsInstruction.InstructionArguments.Count > 6)
                    {
                        rsInstruction.InstructionArguments[5].Value = value;
                    }
                    else
                    {
                        rsInstruction.InstructionArguments[4].Value = value;
                    }
                }
            }
        }

        internal RsPathProcedure RsProcedure
        {
            // Resolved through the instruction's parent; yields null when that parent is not an
            // RsPathProcedure, and needs an attached instruction.
            get { return this.rsInstruction.Parent as RsPathProcedure; }
        }

        #endregion Internal properties


        /// <summary>
        /// Builds the single-node menu. Each item's Name is the key cmd_Click switches on, so
        /// changing a key here without the matching case drops that action; the action and sequence
        /// parents carry names with no case and serve as submenu holders.
        /// </summary>
        internal ArrayList CreateContextMenuItems()
        {
            ArrayList myArrayList = new ArrayList();

            // Each submenu entry selects a process definition in cmd_Click before inserting; the
            // PaintL entry instead goes through Helper.InsertPaintL with this node.
            ToolStripMenuItem menuItemInsert = new ToolStripMenuItem("Insert Move Instruction", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.RsMoveInstructionL);
            menuItemInsert.DropDownItems.Add(new ToolStripMenuItem("PaintL", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.RsMoveInstructionL, cmd_Click, "MENU_INSERTPAINTL"));
            menuItemInsert.DropDownItems.Add(new ToolStripMenuItem(ResManager.GetString("PaintLDO"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.RsMoveInstructionL, cmd_Click, "MENU_INSERT_PAINTLDO"));
            menuItemInsert.DropDownItems.Add(new ToolStripMenuItem("MoveL", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.RsMoveInstructionL, cmd_Click, "MENU_INSERT_MOVE_L"));
            menuItemInsert.DropDownItems.Add(new ToolStripMenuItem("MoveJ", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.RsMoveInstructionJ, cmd_Click, "MENU_INSERT_MOVE_J"));
            menuItemInsert.DropDownItems.Add(new ToolStripMenuItem("MoveAbsJ", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.RsMoveInstructionJ, cmd_Click, "MENU_INSERT_MOVE_ABS_J"));

            // Holds the event and generic action entries; its own name has no case in cmd_Click,
            // so clicking it alone does nothing.
            ToolStripMenuItem actionInsert = new ToolStripMenuItem("Insert Action Instruction", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.RsActionInstruction, cmd_Click, "MENU_INSERT_ACTION_ALL");
            actionInsert.DropDownItems.Add(new ToolStripMenuItem(ResManager.GetString("Event (SetBrush)"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.insertEvent16, cmd_Click, "MENU_INSERTEVENT"));
            actionInsert.DropDownItems.Add(new ToolStripMenuItem(ResManager.GetString("Other"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.RsActionInstruction, cmd_Click, "MENU_INSERT_ACTION"));

            ToolStripMenuItem sequenceInsert = new ToolStripMenuItem("Insert Sequence Instruction", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.RsPathProcedureCall, cmd_Click, "MENU_INSERT_SEQUENCE");
            // Requires the grandparent tree node to be a NodeProcedure, otherwise the cast throws;
            // the task is the parent of that procedure.
            RsTask task = ((NodeProcedure)this.Parent.Parent).RsProcedure.Parent as RsTask;
            foreach (RsPathProcedure procedure in task.PathProcedures)
            {
                // Only non-local procedures are offered. Their items go to Insert_Sequence_Click,
                // which uses the item's Text, so the display name identifies the called procedure
                // and the item name plays no part.
                if (!procedure.Local)
                    sequenceInsert.DropDownItems.Add(new ToolStripMenuItem(procedure.DisplayName, null, Insert_Sequence_Click, "MENU_INSERT_MOVE_L"));
            }

            // Insert submenus come first, then separators split the clipboard, modify, pose and
            // orientation, and delete groups in the order they are added.
            myArrayList.Add(menuItemInsert);
            myArrayList.Add(actionInsert);
            myArrayList.Add(sequenceInsert);
            myArrayList.Add(new ToolStripSeparator());

            ToolStripMenuItem menuItemCopy = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.Copy_Paint, cmd_Click, "MENU_COPY");
            menuItemCopy.ToolTipText = "For copying the contents to the clipboard";
            myArrayList.Add(menuItemCopy);

            menuItemCopy = new ToolStripMenuItem(ResManager.GetString("CMENU_PASTE"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.Paste_Paint, cmd_Click, "MENU_PASTE");
            menuItemCopy.ToolTipText = "For pasting the contents of the clipboard";
            myArrayList.Add(menuItemCopy);

            myArrayList.Add(new ToolStripSeparator());

            menuItemCopy = new ToolStripMenuItem(ResManager.GetString("CMENU_MODIFYPAINTL"), null, cmd_Click, "MENU_MODIFYPAINTL");
            menuItemCopy.ToolTipText = "For modifying the instruction parameters";
            myArrayList.Add(menuItemCopy);

            myArrayList.Add(new ToolStripSeparator());

            // Adjust Pose is the only pose command in this menu that passes this node to the
            // helper; flip and rotate helpers take no node.
            menuItemCopy = new ToolStripMenuItem(ResManager.GetString("Adjust Pose"), null, cmd_Click, "MENU_ADJUSTPOSE");
            menuItemCopy.ToolTipText = "Modify the position and orientation of target(s)";
            myArrayList.Add(menuItemCopy);

            menuItemCopy = new ToolStripMenuItem(ResManager.GetString("CMENU_MODSPRAYANG"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.spray_gun_angle, cmd_Click, "MENU_MODSPRAYANG");
            menuItemCopy.ToolTipText = "Specify the orientation of the target along the path direction";
            myArrayList.Add(menuItemCopy);

            menuItemCopy = new ToolStripMenuItem(ResManager.GetString("Flip by 180"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.Flip, cmd_Click, "MENU_FLIP180");
            menuItemCopy.ToolTipText = "Flip the selected targets by 180 degrees";
            myArrayList.Add(menuItemCopy);

            menuItemCopy = new ToolStripMenuItem("Rotate Clockwise", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.AntiClockwise, cmd_Click, "MENU_ROTATECLOCKWISE");
            menuItemCopy.ToolTipText = "Rotate the selected targets clockwise by 90 degrees";
            myArrayList.Add(menuItemCopy);

            menuItemCopy = new ToolStripMenuItem("Rotate Counter Clockwise", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.Clockwise, cmd_Click, "MENU_ROTATECOUNTERCLOCKWISE");
            menuItemCopy.ToolTipText = "Rotate the selected targets counter clockwise by 90 degrees";
            myArrayList.Add(menuItemCopy);

            myArrayList.Add(new ToolStripSeparator());

            // Single-node delete uses MENU_DELETEINST, which hands this node to the helper, unlike
            // MENU_DELETE in the multi-node menu.
            menuItemCopy = new ToolStripMenuItem(ResManager.GetString("CMENU_DELETETARGET"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.EditDelete, cmd_Click, "MENU_DELETEINST");
            menuItemCopy.ToolTipText = "For deleting instruction";
            myArrayList.Add(menuItemCopy);

            return myArrayList;
        }

        /// <summary>
        /// Multi-selection menu offers copy plus the commands whose helpers take no node argument,
        /// since no single node is the target.
        /// </summary>
        internal ArrayList CreateContextMenuItemsMultiNodes()
        {
            ArrayList myArrayList = new ArrayList();

            ToolStripMenuItem menuItemCopy = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.Copy_Paint, cmd_Click, "MENU_COPY");
            menuItemCopy.ToolTipText = "For copying the contents to the clipboard";
            myArrayList.Add(menuItemCopy);

            myArrayList.Add(new ToolStripSeparator());

            menuItemCopy = new ToolStripMenuItem(ResManager.GetString("Flip by 180"), DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.Flip, cmd_Click, "MENU_FLIP180");
            menuItemCopy.ToolTipText = "Flip the selected targets by 180 degrees";
            myArrayList.Add(menuItemCopy);

            menuItemCopy = new ToolStripMenuItem("Rotate Clockwise", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.AntiClockwise,  cmd_Click, "MENU_ROTATECLOCKWISE");
            menuItemCopy.ToolTipText = "Rotate the selected targets clockwise by 90 degrees";
            myArrayList.Add(menuItemCopy);

            menuItemCopy = new ToolStripMenuItem("Rotate Counter Clockwise", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.Clockwise, cmd_Click, "MENU_ROTATECOUNTERCLOCKWISE");
            menuItemCopy.ToolTipText = "Rotate the selected targets counter clockwise by 90 degrees";
            myArrayList.Add(menuItemCopy);

            myArrayList.Add(new ToolStripSeparator());

            menuItemCopy = new ToolStripMenuItem("Delete", DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.EditDelete, cmd_Click, "MENU_DELETE");
            menuItemCopy.ToolTipText = "For deleting instructions";
            myArrayList.Add(menuItemCopy);

            return myArrayList;
        }

       
        void cmd_Click(object sender, System.EventArgs e)
        {
            // The sender must be a ToolStripMenuItem, otherwise menuItem is null and reading Name
            // throws; names with no case fall through and do nothing.
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            switch (menuItem.Name)
            {
                case "MENU_MODIFYPAINTL": ModifyInstruction(); break;

                case "MENU_FLIP180": Common.Helper.Flip180(); break;

                case "MENU_ROTATECLOCKWISE": Common.Helper.RotateClockwise(); break;

                case "MENU_ROTATECOUNTERCLOCKWISE": Common.Helper.RotateCounterClockwise(); break;

                case "MENU_ADJUSTPOSE": Common.Helper.AdjustPositionAndOrientation(this); break;

                case "MENU_DELETE": Common.Helper.DeleteCommon(); break;

                case "MENU_DELETEINST": Common.Helper.DeleteInstruction(this); break;

                case "MENU_INSERTPAINTL": Common.Helper.InsertPaintL(this); break;

                case "MENU_INSERTEVENT": Common.Helper.InsertEvent(this); break;

                case "MENU_MODSPRAYANG": Common.Helper.ModifySprayAngle(this); break;

                case "MENU_COPY": Common.Helper.Copy("cmd_Click"); break;

                case "MENU_PASTE": Common.Helper.Paste(); break;

                case "MENU_INSERT_MOVE_L":
                    {
                        // The process definition and motion type are set on the active task before
                        // InsertRSMove, and the dialog buttons are hooked after it, so the
                        // handlers attach to the controls present once the insert has run.
                        Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"];
                        Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;
                        Common.Helper.InsertRSMove();
                        SubscribeEventsForMoveInsert();
                    }

                    break;

                case "MENU_INSERT_MOVE_J":

                    // Same sequence as MoveL but with joint motion selected.
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"];
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Joint;
                    Common.Helper.InsertRSMove();
                    SubscribeEventsForMoveInsert();
                    break;

                case "MENU_INSERT_MOVE_ABS_J":

                    (this.ProcedureNode as NodeProcedure).SetAsActive();
                    // The owning procedure node is made active before the MoveAbs definition is
                    // chosen, and the buttons are hooked the action way, so no Add button is
                    // hooked and DefaultTargetNames is not cleared.
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["MoveAbs"];
                    Common.Helper.InsertRSMoveAbsJ();
                    SubscribeEventsForAction();
                    break;

                case "MENU_INSERT_PAINTLDO":

                    // Picks the paint DO definition by key, forces its first template active with
                    // linear motion, then follows the MoveL insert path.
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["ProcessDefinitions_PaintDO_0"];
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate = Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ProcessTemplates[0];
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;
                    Common.Helper.InsertRSMove();
                    SubscribeEventsForMoveInsert();
                    break;

                case "MENU_INSERT_ACTION":

                    // A generic action insert, hooked like MoveAbsJ through
                    // SubscribeEventsForAction.
                    Common.Helper.InsertRSAction();
                    SubscribeEventsForAction();
                    break;
            }
        }

        private void ModifyInstruction()
        {
            // Closes the properties editor before the edit-instruction command runs.
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            RsInstruction myInstruction = null;
            myInstruction = this.RsInstruction;
            // The selection is cleared first so this instruction is the only selected object when
            // the command runs.
            Selection.SelectedObjects.Clear();
            Selection.SelectedObjects.Add(myInstruction);
            // If the command button is not found, nothing else happens and no handler is hooked.
            CommandBarButton inst = CommandBarButton.FromID("ToolEditInstruction");
            if (inst != null)
            {
                inst.Execute();
                DRAVEVIO.Robotics.RobotStudio.Environment.Window a = DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows["ToolControlWindow"];
                Control ctl = a.Control;
                if (ctl != null)
                {
                    // The button is reached by fixed child positions (first, first, second) in the
                    // tool control window.
                    Control btnOkCancel = ctl.Controls[0].Controls[0].Controls[1];
                    if (btnOkCancel != null)
                    {
                        if (btnOkCancel is System.Windows.Forms.Button)
                        {
                            btnOkCancel.Click -= new System.EventHandler(ctrl_Click);
                            // Removing before adding keeps exactly one ctrl_Click subscription per
                            // node, even when the editor is opened repeatedly.
                            btnOkCancel.Click += new System.EventHandler(ctrl_Click);
                        }
                    }
                }
            }
        }

        void ctrl_Click(object sender, System.EventArgs e)
        {

            // Refreshes the node label and tooltip from the instruction, but only for the names
            // MoveL, MoveJ and MoveAbsJ; any other name leaves both as they were.
            RsInstruction inst = this.RsInstruction;
            if (inst != null && this != null)
            {

                switch (inst.Name)
                {
                    case "MoveL":
                    case "MoveJ":
                    case "MoveAbsJ":
                        this.Text = inst.DisplayName;
                        this.UpdateMoveInstructionToolTipText(inst);
                        break;
                    default:
                        break;
                }

            }
        }

        private void SubscribeEventsForAction()
        {
            try
            {
                // Walks the window's first child and then its first child, and hooks
                // CreateInstruction_Click to the control at index 1 there if it is a Button.
                DRAVEVIO.Robotics.RobotStudio.Environment.Window a = DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows["ToolControlWindow"];
                Control ctl = a.Control;
                if ((ctl != null) && (ctl.Controls.Count > 0))
                {
                    Control.ControlCollection cc1 = (ctl.Controls[0].Controls);
                    if (cc1.Count > 0)
                    {
                        Control.ControlCollection cc2 = (cc1[0].Controls);
                        if (cc2.Count > 0)
                        {
                            Control btnOkCancel = cc2[1];
                            if (btnOkCancel != null)
                            {
                                if (btnOkCancel is System.Windows.Forms.Button)
                                {
                                    btnOkCancel.Click -= new System.EventHandler(CreateInstruction_Click);
                                    // The handler is detached before it is attached, so repeated
                                    // inserts never stack duplicate CreateInstruction_Click calls.
                                    btnOkCancel.Click += new System.EventHandler(CreateInstruction_Click);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shared by all instances: filled by Add_Click, cleared each time a move insert is hooked,
        /// and read by CreateInstruction_Click to decide which declarations become local.
        /// </summary>
        static readonly System.Collections.Generic.List<string> DefaultTargetNames = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Hooks two buttons: the control at index 0 of the first inner collection gets
        /// CreateInstruction_Click, and the first control of the fourth tab page gets Add_Click,
        /// which records names from the prefix and number of the window's next target name.
        /// </summary>
        void SubscribeEventsForMoveInsert()
        {
            try
            {
                DRAVEVIO.Robotics.RobotStudio.Environment.Window a = DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows["ToolControlWindow"];
                Control ctl = a.Control;
                if ((ctl != null) && (ctl.Controls.Count > 0))
                {
                    Control.ControlCollection cc1 = (ctl.Controls[0].Controls);
                    if (cc1.Count > 0)
                    {
                        Control.ControlCollection cc2 = (cc1[0].Controls);
                        if (cc2.Count > 0)
                        {
                            Control btnOkCancel = cc2[0];
                            if (btnOkCancel != null)
                            {
                                if (btnOkCancel is System.Windows.Forms.Button)
                                {
                                    btnOkCancel.Click -= new System.EventHandler(CreateInstruction_Click);
                                    btnOkCancel.Click += new System.EventHandler(CreateInstruction_Click);
                                }
                            }
                        }

                        // Resetting here keeps names recorded for an earlier insert from being
                        // made local by this one.
                        DefaultTargetNames.Clear();
                        if (cc1.Count > 1)
                        {
                            // When a second inner container exists its controls are searched for
                            // the tab pages; otherwise the first container's controls are reused.
                            cc2 = (cc1[1].Controls);
                        }
                        
                        // Tab three of move, then the Add button
                        if (cc2.Count > 3)
                        {
                            Control.ControlCollection cc3 = (cc2[3].Controls);
                            if (cc3.Count > 0)
                            {
                                Control btnAdd = cc3[0];
                                if (btnAdd != null)
                                {
                                    if (btnAdd is System.Windows.Forms.Button)
                                    {

                                        btnAdd.Click -= new System.EventHandler(Add_Click);
                                        // Detach-then-attach keeps Add_Click from firing twice per
                                        // click after repeated inserts.
                                        btnAdd.Click += new System.EventHandler(Add_Click);
                                        // The window names the next target in the seventh control of
                                        // the first tab page, for example "Target_20": prefix
                                        // "Target_" and number 20.
                                        targetNumber = Helper.SplitTargetName(cc2[0].Controls[6].Text, out defaultTargetName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        private void Add_Click(object sender, EventArgs e)
        {
            // remember this one
            if (defaultTargetName!=null && DefaultTargetNames!=null)
            {
                // The suffix is the counter before it advances, so with targetNumber at 20 the
                // recorded name ends in 20.
                DefaultTargetNames.Add(defaultTargetName+ targetNumber);
            }

            // The counter moves in steps of 10 on every Add click, even when no name was recorded:
            // 20 becomes 30. Each move insert takes it anew from the tool window.
            targetNumber += 10;
        }

        void CreateInstruction_Click(object sender, System.EventArgs e)
        {
            // Set all the XXX-target names to local
            RsPathProcedure pp = Station.ActiveStation.ActiveTask.ActivePathProcedure;

            // Each recorded name is looked up in the active path procedure's module scope; found
            // declarations are made local and moved into that module, and names that are not found
            // are skipped.
            foreach (string targetName in DefaultTargetNames)
            {
                RsDataDeclaration dataDeclaration = Station.ActiveStation.ActiveTask.FindDataDeclarationFromModuleScope(targetName, pp.ModuleName);
                if (dataDeclaration != null)
                {
                    dataDeclaration.Local = true;
                    dataDeclaration.ModuleName = pp.ModuleName;
                }
            }

            // The browser is refreshed to show the changed declarations before the tool control
            // window is hidden.
            PaintAddin.RefreshBrowser();
            UIEnvironment.Windows["ToolControlWindow"].Visible = false;
        }

        void Insert_Sequence_Click(object sender, System.EventArgs e)
        {
            
            // Opens an undo step so the inserted call can be undone as one step; it is closed
            // after the browser refresh.
            PaintAddin.UndoStepStart("Add Sequence Instruction", false);

            ToolStripMenuItem tmp = (sender as ToolStripMenuItem);
            // The task and target procedure come from the grandparent NodeProcedure, the same way
            // CreateContextMenuItems resolves them.
            RsTask task = ((NodeProcedure)this.Parent.Parent).RsProcedure.Parent as RsTask;
            RsPathProcedure procedure = ((NodeProcedure)this.Parent.Parent).RsProcedure;
            DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic.LgTask logicalTask = new DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic.LgTask(task);
            // The procedure to call is named by the clicked item's Text, which is the procedure's
            // display name.
            RsActionInstruction call = logicalTask.CreateProcedureCallInstruction(tmp.Text);
            // The new call goes into the procedure's instructions with this node's instruction
            // passed as the second argument of Add.
            procedure.Instructions.Add(call, this.RsInstruction);
            PaintAddin.RefreshBrowser();

            PaintAddin.UndoStepEnd();
        }

        /// <summary>
        /// Backing field for RsInstruction; it is null until an instruction is attached, and every
        /// argument-based property checks it.
        /// </summary>
        private RsMoveInstruction rsInstruction;
        /// <summary>
        /// Static and so shared by all nodes; set by each move insert from the tool window, and
        /// Add_Click records names only while it is non-null.
        /// </summary>
        static string defaultTargetName = null;
        /// <summary>
        /// Static counter appended to the recorded target names in Add_Click.
        /// </summary>
        static int targetNumber=0;
    }
}
