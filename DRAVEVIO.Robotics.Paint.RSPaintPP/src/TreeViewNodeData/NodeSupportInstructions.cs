/*
 * Supplies the context menu for a support-instruction node in the paint program tree and carries
 * out its commands. Menu items are routed by their Name to cmd_Click. That handler either passes
 * copy and delete to Helper, or picks an insertion anchor with SelectRSNode, starts a move or
 * action insert through Helper and hooks buttons in the tool control window. When no instruction
 * comes before the node, SelectRSNode puts a placeholder at the front of the procedure.
 * CreateInstruction_Click later removes that placeholder and makes the targets recorded by
 * Add_Click local to the path procedure's module. Sequence calls are built directly and placed by
 * InsertSequenceInstruction, which uses the same positioning rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudio.UI;

using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using static DRAVEVIO.Robotics.RobotStudio.Project;
using static DRAVEVIO.Robotics.RobotStudio.Selection;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    #region NODE-SUPPORT INSTRUCTIONS
    internal sealed class NodeSupportInstructions : PaintInstructionNode
    {
        /// <summary>
        /// Key under which the node is registered in the node hash; it is set through the UID
        /// property.
        /// </summary>
        string uid = null;
        /// <summary>
        /// True only while SelectRSNode has put a placeholder instruction at the front of the
        /// procedure that RemoveTempInstruction must take out again.
        /// </summary>
        bool tempInstAdded = false;
        #region static variables

        /// <summary>
        /// Static, so every support node shares one list of target names recorded during the
        /// current move insert; SubscribeEventsForMoveInsert clears it and CreateInstruction_Click
        /// reads it.
        /// </summary>
        static readonly List<string> DefaultTargetNames = new List<string>();
        static string defaultTargetName;
        /// <summary>
        /// Numeric suffix for the next recorded target name; it grows by 10 on each Add_Click and
        /// is shared by all instances.
        /// </summary>
        static int targetNumber;
        #endregion static variables

        #region PROPERTIES
        internal override string UID
        {
            get
            {
                return this.uid;
            }
            // A non-null value registers the node in the hash; assigning null only clears the
            // field and leaves any earlier registration in place.
            set
            {
                this.uid = value;
                if (this.uid != null)
                {
                    this.AddNodeInHash();
                }
            }
        }

        internal override InstructionType Type
        {
            get { return InstructionType.SupportInst; }
        }
        #endregion PROPERTIES

        /// <summary>
        /// The base removal runs first, then the node drops its own hash entry, the reverse of the
        /// UID setter.
        /// </summary>
        internal override void Remove()
        {
            // Perform necessary function(e.g. release reource held)
            base.Remove();
            this.RemoveNodeFromHash();
        }

        #region CONTEXTUAL MENU FUNCTIONS
        /// <summary>
        /// Builds the items for a single selected node and returns them as an ArrayList of
        /// ToolStripItems; each item's Name is the key cmd_Click switches on. The parent must be a
        /// NodeProcedure whose RsProcedure belongs to an RsTask, because the sequence submenu is
        /// filled from that task.
        /// </summary>
        internal ArrayList CreateContextMenuItems()
        {
            ArrayList alMenuTemp = new ArrayList();
            ToolStripMenuItem tsmiInsert = new ToolStripMenuItem("Insert Move Instruction", RibbonImages.RsMoveInstructionL);
            tsmiInsert.DropDownItems.Add(new ToolStripMenuItem("MoveL", RibbonImages.RsMoveInstructionL, new EventHandler(cmd_Click), "MENU_INSERT_MOVE_L"));
            tsmiInsert.DropDownItems.Add(new ToolStripMenuItem("MoveJ", RibbonImages.RsMoveInstructionJ, new EventHandler(cmd_Click), "MENU_INSERT_MOVE_J"));
            tsmiInsert.DropDownItems.Add(new ToolStripMenuItem("MoveAbsJ", RibbonImages.RsMoveInstructionJ, new EventHandler(cmd_Click), "MENU_INSERT_MOVE_ABS_J"));

            ToolStripMenuItem cmd_InsertAction = new ToolStripMenuItem("Insert Action Instruction", RibbonImages.RsActionInstruction, new EventHandler(cmd_Click), "MENU_INSERT_ACTION");
            ToolStripMenuItem cmd_InsertSequence = new ToolStripMenuItem("Insert Sequence Instruction", RibbonImages.RsPathProcedureCall, new EventHandler(cmd_Click), "MENU_INSERT_SEQUENCE");
            RsTask rsTask = (((this.Parent as NodeProcedure).RsProcedure).Parent as RsTask);
            // Only non-local path procedures are offered as call targets. Each item's Text is the
            // display name that Insert_Sequence_Click passes on to build the call, and its click
            // goes to Insert_Sequence_Click, not cmd_Click.
            foreach (RsPathProcedure pathProc in rsTask.PathProcedures)
            {
                if (pathProc.Local == false)
                {
                    cmd_InsertSequence.DropDownItems.Add(new ToolStripMenuItem(pathProc.DisplayName, null, new EventHandler(Insert_Sequence_Click), "MENU_INSERT_MOVE_L"));
                }
            }
            alMenuTemp.Add(tsmiInsert);
            alMenuTemp.Add(cmd_InsertAction);
            alMenuTemp.Add(cmd_InsertSequence);

            alMenuTemp.Add(new ToolStripSeparator());

            ToolStripMenuItem cmd_Copy = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), RibbonImages.Copy_Paint, new EventHandler(cmd_Click), "MENU_COPY");
            cmd_Copy.ToolTipText = "For copying the contents to the clipboard";
            alMenuTemp.Add(cmd_Copy);
          
            alMenuTemp.Add(new ToolStripSeparator());

            ToolStripMenuItem tsmiDelete = new ToolStripMenuItem("Delete", RibbonImages.EditDelete, new EventHandler(cmd_Click), "MENU_DELETE");
            tsmiDelete.ToolTipText = "For deleting support instruction";
            alMenuTemp.Add(tsmiDelete);
            return alMenuTemp;
        }

        /// <summary>
        /// With several nodes selected, only copy and delete are offered, and both still go through
        /// cmd_Click.
        /// </summary>
        internal ArrayList CreateContextMenuItemsMultiNodes()
        {
            ArrayList alMenuTemp = new ArrayList();

            ToolStripMenuItem cmd_Copy = new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"), RibbonImages.Copy_Paint, new EventHandler(cmd_Click), "MENU_COPY");
            cmd_Copy.ToolTipText = "For copying the contents to the clipboard";
            alMenuTemp.Add(cmd_Copy);

            alMenuTemp.Add(new ToolStripSeparator());

            ToolStripMenuItem tsmiDelete = new ToolStripMenuItem("Delete", RibbonImages.EditDelete, new EventHandler(cmd_Click), "MENU_DELETE");
            tsmiDelete.ToolTipText = "For deleting support instructions";
            alMenuTemp.Add(tsmiDelete);
            return alMenuTemp;
        }

        /// <summary>
        /// Wraps the creation and placement of one procedure call in a single undo step named "Add
        /// Sequence Instruction"; the browser is refreshed before the step closes.
        /// </summary>
        private void Insert_Sequence_Click(Object sender, EventArgs e)
        {
            PaintAddin.UndoStepStart("Add Sequence Instruction", false);

            ToolStripMenuItem sendermenu = sender as ToolStripMenuItem;
            RsTask rsTask = (((this.Parent as NodeProcedure).RsProcedure).Parent as RsTask);
            RsPathProcedure rsproc = (this.Parent as NodeProcedure).RsProcedure;
            LgTask lgTask = new LgTask(rsTask);
            // The clicked submenu item's Text, the path procedure's display name, is the name
            // given to the new call instruction.
            RsActionInstruction instr = lgTask.CreateProcedureCallInstruction(sendermenu.Text);
            InsertSequenceInstruction(instr);
            PaintAddin.RefreshBrowser();

            PaintAddin.UndoStepEnd();
        }

        /// <summary>
        /// Places inst at the position this support node stands for. When the node has children,
        /// inst goes after the instruction of the last child. Otherwise its place is worked out
        /// from the neighbouring sibling nodes, the same way SelectRSNode picks its anchor.
        /// </summary>
        private void InsertSequenceInstruction(RsActionInstruction inst)
        {
            NodeProcedure nodeProc = this.Parent as NodeProcedure;
            RsPathProcedure rsPathProc = Helper.GetRsPathProcedure(nodeProc);
            if (this.Nodes.Count > 0)
            {
                RsInstruction rsInst = Helper.GetRsInstruction(this.LastNode as PaintInstructionNode);
                rsPathProc.Instructions.Add(inst, rsInst);
            }
            else
            {
                RsTask rsTask = (ActiveProject as Station).ActiveTask;

                // The first instruction is read before the branches below, because each branch
                // that must put inst at the very front needs it; an empty procedure has none.
                RsInstruction firstRsInst = rsPathProc.Instructions.Count > 0 ? rsPathProc.Instructions[0] : null;
                if (nodeProc.RsProcedure.Instructions.Count == 0)
                {
                    // An empty procedure simply receives inst.
                    rsPathProc.Instructions.Add(inst);
                }

                else if (this.Index == this.Parent.Nodes.Count - 1)
                {
                    PaintInstructionNode prevNode = this.Parent.Nodes[this.Index - 1].LastNode as PaintInstructionNode;
                    RsInstruction rsInst = Helper.GetRsInstruction(prevNode);
                    if (rsInst == null)
                    {
                        // With Add inserting after its reference, these three steps move inst ahead
                        // of the first instruction: [A,B] becomes [A,inst,B], then [inst,B], then
                        // [inst,A,B].
                        rsPathProc.Instructions.Add(inst, firstRsInst);
                        rsPathProc.Instructions.Remove(firstRsInst);
                        rsPathProc.Instructions.Add(firstRsInst, inst);
                    }
                    else
                        rsPathProc.Instructions.Add(inst, rsInst);
                }
                else
                {
                    // Otherwise inst goes just before the first instruction of the next sibling.
                    // When nothing comes before that instruction, inst is moved to the front
                    // instead.
                    PaintInstructionNode lastNode = this.Parent.Nodes[this.Index + 1].FirstNode as PaintInstructionNode;
                    RsInstruction rsCurr = Helper.GetRsInstruction(lastNode);
                    RsInstruction rsInst = Helper.GetPrevRsInstruction(rsCurr);

                    if (rsInst == null)
                    {
                        rsPathProc.Instructions.Add(inst, firstRsInst);
                        rsPathProc.Instructions.Remove(firstRsInst);
                        rsPathProc.Instructions.Add(firstRsInst, inst);
                    }
                    else
                        rsPathProc.Instructions.Add(inst, rsInst);
                }
            }
        }

        /// <summary>
        /// eventhandling for support instruction menu 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cmd_Click(Object sender, EventArgs e)
        {
            // Every shared menu item is told apart by its Name, not its Text, so the Name strings
            // here must match those given in the menu builders.
            string str;
            ToolStripMenuItem sendermenu = sender as ToolStripMenuItem;
            str = sendermenu.Name;
            switch (str)
            {
                case "MENU_DELETE":
                    Helper.DeleteCommon();
                    break;
                case "MENU_COPY":
                    Helper.Copy("cmd_Click");
                    break;
                case "MENU_PASTE":
                    Helper.Paste();
                    break;
                // Chooses the "Move" process definition with linear motion, selects the anchor,
                // starts the insert and then hooks the tool window's buttons so that finishing the
                // insert runs CreateInstruction_Click.
                case "MENU_INSERT_MOVE_L":
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"];
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Linear;
                    this.SelectRSNode();
                    Helper.InsertRSMove();
                    this.RemoveTempInstruction();
                    this.SubscribeEventsForMoveInsert();
                    break;
                // Same sequence as MoveL, but with joint motion.
                case "MENU_INSERT_MOVE_J":
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["Move"];
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate.ActiveMotionType = MotionType.Joint;
                    this.SelectRSNode();
                    Helper.InsertRSMove();
                    this.RemoveTempInstruction();
                    this.SubscribeEventsForMoveInsert();
                    break;

                // Makes the owning procedure active, then chooses the "MoveAbs" definition with
                // its first template. Its create button is found by the action lookup at index 1,
                // not the move lookup at index 0.
                case "MENU_INSERT_MOVE_ABS_J":
                    (this.ProcedureNode as NodeProcedure).SetAsActive();
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition = Station.ActiveStation.ActiveTask.ProcessDefinitions["MoveAbs"];
                    Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ActiveProcessTemplate = Station.ActiveStation.ActiveTask.ActiveProcessDefinition.ProcessTemplates[0]; 
                    this.SelectRSNode();
                    Helper.InsertRSMoveAbsJ();
                    this.RemoveTempInstruction();
                    this.SubscribeEventsForAction();
                    break;

                // Action inserts use the same anchor selection and create-button hook as MoveAbsJ.
                case "MENU_INSERT_ACTION":
                    this.SelectRSNode();
                    Helper.InsertRSAction();
                    this.RemoveTempInstruction();
                    this.SubscribeEventsForAction();
                    break;

                default:
                    break;

            }
        }


        /// <summary>
        /// Walks the tool control window as window control, then first child, then first child of
        /// that, and hooks the second control there when it is a Button. Removing the handler
        /// before adding it keeps a single subscription when the menu is used again. Any failure in
        /// the walk, such as a missing window or a too-short collection, is swallowed and leaves
        /// nothing hooked.
        /// </summary>
        private void SubscribeEventsForAction()
        {
            try
            {
                Control ctrl = UIEnvironment.Windows["ToolControlWindow"].Control;
                if (ctrl != null && ctrl.Controls.Count > 0)
                {
                    Control.ControlCollection cc = ctrl.Controls[0].Controls;
                    if (cc.Count > 0)
                    {
                        Control.ControlCollection ccAdd = cc[0].Controls;
                        if (ccAdd.Count > 0)
                        {
                            Control btn = ccAdd[1];
                            if (btn != null && btn is Button)
                            {
                                btn.Click -= CreateInstruction_Click;
                                btn.Click += CreateInstruction_Click;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //hack... the exceptions can be ignored... if we are able to alter the controls, we are
                //ok with it else just skip
            }
        }

        /// <summary>
        /// Discards the placeholder, if one was added, when the tool window is closed without
        /// creating.
        /// </summary>
        void Close_Click(Object sender, EventArgs e)
        {
            this.RemoveTempInstruction();
        }

        /// <summary>
        /// Removes the first instruction of the parent procedure, which is where SelectRSNode put
        /// the placeholder. It does nothing unless tempInstAdded is set, and clears it, so the
        /// placeholder is removed only once.
        /// </summary>
        private void RemoveTempInstruction()
        {
            if (tempInstAdded)
            {
                NodeProcedure nodeproc = this.Parent as NodeProcedure;
                RsInstruction rsInst = nodeproc.RsProcedure.Instructions[0];
                nodeproc.RsProcedure.Instructions.Remove(rsInst);
                tempInstAdded = false;
            }
        }


        /// <summary>
        /// For moves, the create button is the first control at cc[0]. The target Add button is the
        /// first child of the fourth control in the second group, and it is hooked to Add_Click,
        /// which records names from the prefix and number of the window's next target name.
        /// The shared name list is cleared first, so only targets added during this insert are made
        /// local. If only one group exists, ccAdd still points at cc[0] and the fourth-control
        /// lookup runs there.
        /// </summary>
        private void SubscribeEventsForMoveInsert()
        {
            try
            {
                Control ctrl = UIEnvironment.Windows["ToolControlWindow"].Control;
                if (ctrl != null && ctrl.Controls.Count > 0)
                {
                    Control.ControlCollection cc = ctrl.Controls[0].Controls;
                    if (cc.Count > 0)
                    {
                        Control.ControlCollection ccAdd = cc[0].Controls; ;
                        if (ccAdd.Count > 0)
                        {
                            Control btn = ccAdd[0];
                            if (btn != null && btn is Button)
                            {
                                btn.Click -= CreateInstruction_Click;
                                btn.Click += CreateInstruction_Click;
                            }
                        }
                        DefaultTargetNames.Clear();
                        if (cc.Count > 1)
                            ccAdd = cc[1].Controls;
                        if (ccAdd.Count > 3)
                        {
                            Control.ControlCollection ccBtn = ccAdd[3].Controls;
                            if (ccBtn.Count > 0)
                            {
                                Control btn = ccBtn[0];
                                if (btn != null && btn is Button)
                                {
                                    btn.Click -= Add_Click;
                                    btn.Click += Add_Click;
                                    // The window names the next target in the seventh control of
                                    // this group's first child, for example "Target_20": prefix
                                    // "Target_" and number 20.
                                    targetNumber = Helper.SplitTargetName(ccAdd[0].Controls[6].Text, out defaultTargetName);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception)
            {
                //hack... the exceptions can be ignored... if we are able to alter the controls, we are
                //ok with it else just skip
            }
        }

        /// <summary>
        /// Records the name the next added target is expected to get, then moves the counter on
        /// whether or not a name was recorded. For example, prefix P and counter 10 record P10 and
        /// leave the counter at 20.
        /// </summary>
        private void Add_Click(Object sender, EventArgs e)
        {
            if (defaultTargetName != null && DefaultTargetNames != null)
            {
                DefaultTargetNames.Add(defaultTargetName + targetNumber);
            }

            targetNumber += 10;
        }

        /// <summary>
        /// Finishes a move or action insert. Each recorded target found in the active path
        /// procedure's module scope is made local to that module, then the placeholder is removed,
        /// the browser refreshed and the tool window hidden.
        /// </summary>
        private void CreateInstruction_Click(Object sender, EventArgs e)
        {
            RsPathProcedure rsPath = Station.ActiveStation.ActiveTask.ActivePathProcedure;
            //Update DataDeclaration as Local
            foreach (string name in DefaultTargetNames)
            {
                RsDataDeclaration rsdatadecl = Station.ActiveStation.ActiveTask.FindDataDeclarationFromModuleScope(name, rsPath.ModuleName);
                if (rsdatadecl != null)
                {
                    rsdatadecl.Local = true;
                    rsdatadecl.ModuleName = rsPath.ModuleName;
                }
            }
            this.RemoveTempInstruction();
            PaintAddin.RefreshBrowser();

            UIEnvironment.Windows["ToolControlWindow"].Visible = false;
        }

        /// <summary>
        /// Sets the selection to the object that new instructions should follow, and resets
        /// tempInstAdded first so that only a placeholder made in this call is later removed. With
        /// children present, the last child's instruction is chosen. In an empty procedure, the
        /// path procedure itself is chosen.
        /// </summary>
        private void SelectRSNode()
        {
            tempInstAdded = false;
            SelectedObjects.Clear();
            if (this.Nodes.Count > 0)
            {
                RsInstruction rsInst = Helper.GetRsInstruction(this.LastNode as PaintInstructionNode);
                SelectedObjects.Add(rsInst);

            }
            else if (this.Parent is NodeProcedure)
            {
                NodeProcedure nodeProc = this.Parent as NodeProcedure;

                if (((NodeProcedure)this.Parent).RsProcedure.Instructions.Count == 0)
                {
                    RsPathProcedure rsPathProc = Helper.GetRsPathProcedure(nodeProc);
                    SelectedObjects.Add(rsPathProc);
                }
                else if (this.Index == this.Parent.Nodes.Count - 1)
                {
                    PaintInstructionNode prevNode = this.Parent.Nodes[this.Index - 1].LastNode as PaintInstructionNode;
                    RsInstruction rsInst = Helper.GetRsInstruction(prevNode);
                    if (rsInst == null)
                    {
                        RsPathProcedure rsPathProc = Helper.GetRsPathProcedure(nodeProc);
                        Station station = ActiveProject as Station;
                        RsInstruction firstRsInst = rsPathProc.Instructions[0];
                        RsActionInstruction rsNewInst = new RsActionInstruction(station.ActiveTask, "", "");
                        rsPathProc.Instructions.Add(rsNewInst, firstRsInst);
                        rsPathProc.Instructions.Remove(firstRsInst);
                        rsPathProc.Instructions.Add(firstRsInst, rsNewInst);
                        tempInstAdded = true;
                        SelectedObjects.Add(rsNewInst);
                    }
                    else
                        SelectedObjects.Add(rsInst);
                }
                else
                {
                    // Otherwise the anchor is the instruction before the next sibling's first
                    // instruction. When none exists, an ActUnit/Default action placeholder is
                    // moved to the front and selected, and tempInstAdded marks it for removal.
                    PaintInstructionNode lastNode = this.Parent.Nodes[this.Index + 1].FirstNode as PaintInstructionNode;
                    RsInstruction rsCurr = Helper.GetRsInstruction(lastNode);
                    RsInstruction rsInst = Helper.GetPrevRsInstruction(rsCurr);

                    if (rsInst == null)
                    {
                        RsPathProcedure rsPathProc = Helper.GetRsPathProcedure(nodeProc);
                        Station station = ActiveProject as Station;
                        RsInstruction firstRsInst = rsPathProc.Instructions[0];
                        RsActionInstruction rsNewInst = new RsActionInstruction(station.ActiveTask, "ActUnit", "Default");
                        rsPathProc.Instructions.Add(rsNewInst, firstRsInst);
                        rsPathProc.Instructions.Remove(firstRsInst);
                        rsPathProc.Instructions.Add(firstRsInst, rsNewInst);
                        tempInstAdded = true;
                        SelectedObjects.Add(rsNewInst);

                    }
                    else
                        SelectedObjects.Add(rsInst);
                }
            }
        }
        #endregion CONTEXTUAL MENU FUNCTIONS

    }
    #endregion NODE-SUPPORT INSTRUCTIONS
}
