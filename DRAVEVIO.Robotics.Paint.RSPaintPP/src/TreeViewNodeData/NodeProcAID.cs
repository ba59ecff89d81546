/*
 * Represents one procedure-call sequence step under a procedure in the paint tree, linking a
 * TreeNode to an RsActionInstruction. Three constructors cover three cases: wrapping an existing
 * instruction, creating a new call inside an undo step, and inserting a pasted copy at a given
 * index. Assigning RsInstruction copies the instruction's UniqueId into uid and registers the node
 * in the shared hash. Remove undoes that registration, so a node that gained an instruction should
 * leave the tree through Remove. The context menus offer only deletion, which is handed to
 * Helper.DeleteSequenceNode.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using RobotStudio = DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Runtime.InteropServices;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Properties;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    class NodeProcAID : PaintInstructionNode
    {
        /// <summary>
        /// Key under which the node is registered in the hash; it is assigned only from the
        /// instruction's UniqueId in the RsInstruction setter.
        /// </summary>
        private string uid;
        private RsActionInstruction rsInstruction;

        public NodeProcAID()
        {
        }
        #region Generator
        /// <summary>
        /// Wraps an instruction that already exists in the station. The procedure argument is not
        /// read, and setting RsInstruction registers the node.
        /// </summary>
        internal NodeProcAID(RobotStudio.Stations.RsInstruction inst, NodeProcedure procedure)
        {
            Name = inst.Name;
            Text = inst.Name;
            ImageIndex = PaintAddin.browserWindow.tv.ImageList.Images.IndexOfKey("ProcExecutionSequence");
            RsInstruction = inst as RsActionInstruction;
        }
        #endregion
        #region Generator
        /// <summary>
        /// Creates a new call to the named procedure. The tree node is placed first, then the
        /// station instruction is created and inserted into the path procedure, all within one undo
        /// step.
        /// </summary>
        internal NodeProcAID(string procedure, TreeNode ProcedureParent)
        {
            // The undo step opened here is closed in the finally block, so it is closed even when
            // creation throws.
            PaintAddin.UndoStepStart("Sequence Instruction : " + procedure, false);
            try
            {
                Name = procedure;
                Text = procedure;
                // The new instruction shoud go in the last Procedure Sequence "SupportInstruction" node
                if (ProcedureParent.LastNode != null && ProcedureParent.LastNode as NodeSupportInstructions != null)
                {
                    //The last node is "SupportInstruction"
                    ProcedureParent.LastNode.Nodes.Add(this);
                }
                else
                {
                    //The last node is not "SupportInstruction Node so create it then add node to the hash table
                    NodeSupportInstructions nodeSupIns = new NodeSupportInstructions();
                    // A newly created Support Instructions group gets its own GUID and is appended
                    // as the last child. The next call to this constructor finds it through
                    // LastNode and reuses it.
                    int ind = PaintAddin.browserWindow.tv.ImageList.Images.IndexOfKey("SUPPORTINST");
                    nodeSupIns.ImageIndex = ind;
                    nodeSupIns.ImageKey = "SUPPORTINST";
                    nodeSupIns.SelectedImageIndex = ind;
                    nodeSupIns.SelectedImageKey = "SUPPORTINST";
                    nodeSupIns.Name = "SUPPORTINST";
                    nodeSupIns.Text = "Support Instructions";
                    nodeSupIns.UID = Guid.NewGuid().ToString();
                    ProcedureParent.Nodes.Add(nodeSupIns);
                    nodeSupIns.Nodes.Add(this);
                }
                ProcedureParent.Expand();
                // Use to show the custom icon for the paintlsin instructions
                ImageIndex = PaintAddin.browserWindow.tv.ImageList.Images.IndexOfKey("ProcExecutionSequence");
                UID = Guid.NewGuid().ToString();
                PaintInstructionNode p = ProcedureParent as PaintInstructionNode;
                // Resolves the RsPathProcedure behind the parent node; when none is found, the
                // tree node stays added without an instruction.
                RsPathProcedure procNode = Helper.GetRsPathProcedure(p);
                // Adding RsProcAIDSupInstruction
                if (procNode != null)
                {
                    // The call instruction is built through an LgTask wrapper around the
                    // procedure's owning RsTask.
                    LgTask _lgTask = new LgTask(procNode.Parent as RsTask);
                    RsActionInstruction rsProcSeqIns = _lgTask.CreateProcedureCallInstruction(procedure);
                    if (rsProcSeqIns != null)
                    {
                        RsInstruction = rsProcSeqIns;
                        // An empty procedure simply receives the call. Otherwise the call is
                        // positioned relative to the first end-conveyor instruction, or relative
                        // to the last instruction when no such instruction exists.
                        if (procNode.Instructions.Count == 0)
                        {
                            procNode.Instructions.Add(rsProcSeqIns);
                        }
                        else
                        {
                            RsInstruction firstEndConveyor = Helper.GetFirstEndConveyorInstruction(procNode);
                            if (firstEndConveyor != null)
                            {
                                procNode.Instructions.Add(rsProcSeqIns, firstEndConveyor);
                            }
                            else
                            {
                                procNode.Instructions.Add(rsProcSeqIns, procNode.Instructions[procNode.Instructions.Count - 1]);
                            }
                        }
                    }
                }
            }
            catch (Exception _generalException)
            {
                // Failures are logged and the tree node already added is taken out again.
                PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, _generalException.Message);
                if (Parent != null)
                {
                    if (rsInstruction != null)
                    {
                        Remove();
                    }
                    else
                    {
                        base.Remove();
                    }
                }
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
        }
        #endregion
        #region Generator
        /// <summary>
        /// Inserts directly into procedure.Nodes rather than under a Support Instructions group,
        /// and state must be non-null because Equals is called on it. Example: with index 2, state
        /// "next" gives position 2, and any other state gives position 3.
        /// </summary>
        internal NodeProcAID(RobotStudio.Stations.RsInstruction inst, NodeProcedure procedure, string UID, int index, string state)
        {
            Name = inst.Name;
            Text = inst.Name;


            if (state.Equals("next"))// While performing the copy and paste in next, only it will insert the respective no. of items before the selected item in process sequence
            {
                procedure.Nodes.Insert(index, this);
            }
            else// Otherwise it will insert the respective no. of items after the selected item in process sequence
            {
                procedure.Nodes.Insert(index + 1, this);
            }

            ImageIndex = PaintAddin.browserWindow.tv.ImageList.Images.IndexOfKey("ProcExecutionSequence");

            this.UID = UID;
            // Assigning the instruction sets uid from its UniqueId and registers the node in the
            // hash.
            RsInstruction = inst as RsActionInstruction;
        }
        #endregion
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
        internal override InstructionType Type
        {
            get
            {
                return InstructionType.Sequence;
            }
        }
        /// <summary>
        /// A non-null instruction puts its UniqueId into uid and adds the node to the hash.
        /// Assigning null clears the field but leaves uid and the hash entry as they were.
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
                }
            }
        }
        #region RemoveNode
        /// <summary>
        /// The base removal runs first, then this node's hash entry is dropped, so lookups by uid
        /// no longer find it.
        /// </summary>
        internal override void Remove()
        {
            base.Remove();
            RemoveNodeFromHash();
        }
        #endregion
        #region Commands
        /// <summary>
        /// The single item is named MENU_DELETE so that cmd_Click can route it by name.
        /// </summary>
        internal ArrayList CreateContextMenuItems()
        {
            ArrayList menus = new ArrayList();

            menus.Add(new ToolStripMenuItem(ResManager.GetString("Delete Instruction"), RibbonImages.EditDelete, new EventHandler(this.cmd_Click), "MENU_DELETE"));
            return menus;
        }
        #endregion
        #region Commands
        /// <summary>
        /// Uses the same MENU_DELETE name as the single-node menu, so both menus reach the same
        /// branch in cmd_Click.
        /// </summary>
        internal ArrayList CreateContextMenuItemsMultiNodes()
        {
            ArrayList menus = new ArrayList();

            ToolStripMenuItem deleteToolStrip = new ToolStripMenuItem(ResManager.GetString("Delete"), RibbonImages.EditDelete, new EventHandler(this.cmd_Click), "MENU_DELETE");
            deleteToolStrip.ToolTipText = "For deleting sequence instructions";
            menus.Add(deleteToolStrip);
            return menus;
        }
        #endregion
        #region Events
        /// <summary>
        /// Dispatches on the Name given to the menu item. The sender must be a ToolStripMenuItem,
        /// and names without a case are ignored.
        /// </summary>
        private void cmd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            switch (menu.Name)
            {
                case "MENU_DELETE":
                    // Deletion is handed to Helper with this node as its target.
                    Helper.DeleteSequenceNode(this);
                    break;
                default:
                    break;
            }

        }
        #endregion

    }
}
