/*
 * Adds conveyor-tracking support to paint procedures, working on the paint program tree and the
 * matching instruction lists in the station's tasks. CreateBeginEndSequence is the entry point: it
 * reads the begin or end sequence from a task attribute, stores it in the static fields, and calls
 * CreateInstructions. CreateInstructions adds a "Support Instructions" node next to or inside the
 * chosen node and can chain WaitWObj and DropWObj action instructions into the procedure.
 * InsertWobj then places one wait or drop under the first child of the node. The other methods
 * create move instructions with new targets, find the station conveyor and remove tracking
 * graphics, and all of them share the static procedure and argument fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Conveyor
{
    /// <summary>
    /// All state is static, so every caller shares one current procedure, work object and pair of
    /// sequences. A method that reads procedure or the argument properties depends on an earlier
    /// call having set them.
    /// </summary>
    internal static class ConveyorFunctions
    {
        #region Public Methods
        
        /// <summary>
        /// Written into the first argument of ActUnit and DeactUnit instructions by
        /// CreateActionInstruction.
        /// </summary>
        public static string MechanicalUnit { get; set; }

        /// <summary>
        /// Set by CreateInstructions and InsertWobj just before an action is built, and read by
        /// CreateActionInstruction as the first argument of WaitWObj and DropWObj.
        /// </summary>
        public static string WorkObject { get; set; }

        private static RsTask rsTaskInfo;
        /// <summary>
        /// The procedure that the insert and create helpers act on. CreateInstructions and
        /// CreateSupportInstNode set it from the tree node's UID, and InsertMoveInstruction,
        /// InsertActionInstruction, InsertLastStartActionInstruction and CreateActionInstruction
        /// read it.
        /// </summary>
        private static RsPathProcedure procedure;
        public static RsTask TaskInfo
        {
            get
            {
                return rsTaskInfo;
            }
            set
            {
                rsTaskInfo = value;
            }
        }

        public static string ProgramName { get; set; }

        public static RsPathProcedure Procedure { get; set; }

        /// <summary>
        /// The begin sequence built by CreateBeginEndSequence: the first two attribute entries,
        /// then every entry marked "Checked".
        /// </summary>
        public static List<string> StartSequence { get; set; }

        /// <summary>
        /// The end sequence, built the same way from the "EndCT" attribute.
        /// </summary>
        public static List<string> StopSequence { get; set; }

        /// <summary>
        /// The last node passed to CreateInstructions or CreateSupportInstNode.
        /// </summary>
        public static PaintInstructionNode PaintStrokeNode { get; set; }
        /// <summary>
        /// The task whose active work object is used when the sequence's first entry is the
        /// "&lt;Select Workobject&gt;" placeholder. CreateBeginEndSequence assigns it before it
        /// calls CreateInstructions.
        /// </summary>
        public static LgTask lgTask { get; set; }
                
        #region Support Instructions

        /// <summary>
        /// Creates a support node in the tree for sequence "Start" or any other value, which is
        /// treated as stop. It then finds an anchor instruction and, when allowInsert is true and
        /// the node is a procedure, chains the sequence's WaitWObj and DropWObj actions into the
        /// procedure. When allowInsert is false, as in every call from CreateBeginEndSequence, only
        /// the tree node is added.
        /// </summary>
        internal static void CreateInstructions(string sequence, PaintInstructionNode paintStrokeNode, bool allowInsert)
        {
            PaintStrokeNode = paintStrokeNode;
            // The browser's first child control is expected to be a PpBrowser, and its image list
            // supplies the icon indices. IndexOfKey gives -1 for a key that is not in the list.
            var browser = PaintAddin.BrowserToolWindow.Control.Controls[0] as PpBrowser;
            int nodeIndexBegCT = browser.tv.ImageList.Images.IndexOfKey("BeginCT");
            int nodeIndexEndCT = browser.tv.ImageList.Images.IndexOfKey("EndCT");
            int nodeIndexSupportInst = browser.tv.ImageList.Images.IndexOfKey("SUPPORTINST");
            string undoStep = null;
            if (undoStep == null)
            {
                undoStep = "Add Conveyor Instructions";
                // All tree and instruction edits below form one undo step, and the finally block
                // ends that step on both success and exception.
                PaintAddin.UndoStepStart(undoStep, false);
            }
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                List<string> instList = new List<string>();
                RsInstruction currentInstruction = null;
                RsInstruction parentInstruction = null;
                NodeAction node = null;
                PaintInstructionNode prevNode = null;
                PaintInstructionNode parentNode = null;               
                int listCount = 0;
                PaintInstructionNode nodeToInsertAfter = null;
                // This branch handles a stroke whose parent is a procedure node: the support node
                // becomes a sibling of the stroke, not a child.
                if (paintStrokeNode.Parent is NodeProcedure)
                {
                    var tnProcedureNode = paintStrokeNode.Parent as NodeProcedure;
                    procedure = Helper.GetRsPathProcedure(tnProcedureNode.UID);
                    if (sequence == "Start")
                    {
                        instList = StartSequence;
                        if (paintStrokeNode != null)
                        {
                            nodeToInsertAfter = paintStrokeNode.FirstNode as PaintInstructionNode;
                            prevNode = nodeToInsertAfter;
                            var tnNodeInst = new NodeSupportInstructions()
                            {
                                Text = "Support Instructions",
                                UID = Guid.NewGuid().ToString()
                            };
                            tnNodeInst.AddNodeInHash();
                            tnNodeInst.ImageIndex = nodeIndexSupportInst;
                            tnNodeInst.ImageKey = "SUPPORTINST";
                            tnNodeInst.SelectedImageIndex = nodeIndexSupportInst;
                            tnNodeInst.SelectedImageKey = "SUPPORTINST";
                            parentNode = tnNodeInst;
                            // Inserting at the stroke's own index puts the support node before the
                            // stroke. For example, a stroke at index 2 leaves the new node at 2
                            // and moves the stroke to 3.
                            int strokeNodeIndex = paintStrokeNode.Index;
                            tnProcedureNode.Nodes.Insert(strokeNodeIndex, tnNodeInst);
                        }
                       
                    }
                    else
                    {
                        instList = StopSequence;
                        if (paintStrokeNode != null)
                        {
                            nodeToInsertAfter = paintStrokeNode.LastNode as PaintInstructionNode;
                            prevNode = nodeToInsertAfter;
                            var tnNodeInst = new NodeSupportInstructions()
                            {
                                Text = "Support Instructions",
                                UID = Guid.NewGuid().ToString()
                            };
                            tnNodeInst.AddNodeInHash();
                            tnNodeInst.ImageIndex = nodeIndexSupportInst;
                            tnNodeInst.ImageKey = "SUPPORTINST";
                            tnNodeInst.SelectedImageIndex = nodeIndexSupportInst;
                            tnNodeInst.SelectedImageKey = "SUPPORTINST";
                            parentNode = tnNodeInst;
                            int strokeNodeIndex = paintStrokeNode.Index;
                            // Index + 1 places the stop support node directly after the stroke.
                            // For a stroke at index 2, the new node lands at 3.
                            tnProcedureNode.Nodes.Insert(strokeNodeIndex+1, tnNodeInst);
                        }
                       
                    }
                }
                else if (paintStrokeNode is NodeProcedure)
                {
                    var procedureNode = paintStrokeNode as NodeProcedure;
                    procedure = Helper.GetRsPathProcedure(procedureNode.UID);

                    if (sequence == "Start")
                    {
                        instList = StartSequence;
                        if (paintStrokeNode.Nodes.Count > 0)
                        {
                            // A node is only created when the first child is a stroke, a support
                            // node or a ProcAID node. Otherwise no support node is made and
                            // parentNode stays null.
                            if (paintStrokeNode.FirstNode != null &&
                                (paintStrokeNode.FirstNode is NodeStroke ||
                                paintStrokeNode.FirstNode is NodeSupportInstructions || paintStrokeNode.FirstNode is NodeProcAID))
                            {
                                nodeToInsertAfter = paintStrokeNode.FirstNode as PaintInstructionNode;
                                prevNode = nodeToInsertAfter;
                                var tnNodeInst = new NodeSupportInstructions()
                                {
                                    Text = "Support Instructions",
                                    UID = Guid.NewGuid().ToString()
                                };
                                tnNodeInst.AddNodeInHash();
                                tnNodeInst.ImageIndex = nodeIndexSupportInst;
                                tnNodeInst.ImageKey = "SUPPORTINST";
                                tnNodeInst.SelectedImageIndex = nodeIndexSupportInst;
                                tnNodeInst.SelectedImageKey = "SUPPORTINST";
                                parentNode = tnNodeInst;
                                // prevNode is the first child, so its index is 0 and the support
                                // node becomes the new first child.
                                int strokeNodeIndex = prevNode.Index;
                                procedureNode.Nodes.Insert(strokeNodeIndex, tnNodeInst);
                            }
                            
                        }
                        else
                        {
                            // An empty procedure simply gets the support node as its only child.
                            var tnNodeInst = new NodeSupportInstructions()
                            {
                                Text = "Support Instructions",
                                UID = Guid.NewGuid().ToString()
                            };
                            tnNodeInst.AddNodeInHash();
                            tnNodeInst.ImageIndex = nodeIndexSupportInst;
                            tnNodeInst.ImageKey = "SUPPORTINST";
                            tnNodeInst.SelectedImageIndex = nodeIndexSupportInst;
                            tnNodeInst.SelectedImageKey = "SUPPORTINST";
                            procedureNode.Nodes.Add(tnNodeInst);
                            parentNode = tnNodeInst;
                        }

                    }
                    else
                    {
                        instList = StopSequence;
                        if (paintStrokeNode.Nodes.Count > 0)
                        {
                            // In the stop case the last child is tested with the same three node
                            // types as the start case.
                            if (paintStrokeNode.LastNode != null &&
                                (paintStrokeNode.LastNode is NodeStroke ||
                                paintStrokeNode.LastNode is NodeSupportInstructions || paintStrokeNode.LastNode is NodeProcAID))
                            {
                                nodeToInsertAfter = paintStrokeNode.LastNode as PaintInstructionNode;
                                prevNode = nodeToInsertAfter;
                                var tnNodeInst = new NodeSupportInstructions()
                                {
                                    Text = "Support Instructions",
                                    UID = Guid.NewGuid().ToString()
                                };
                                tnNodeInst.AddNodeInHash();
                                tnNodeInst.ImageIndex = nodeIndexSupportInst;
                                tnNodeInst.ImageKey = "SUPPORTINST";
                                tnNodeInst.SelectedImageIndex = nodeIndexSupportInst;
                                tnNodeInst.SelectedImageKey = "SUPPORTINST";
                                parentNode = tnNodeInst;
                                int strokeNodeIndex = prevNode.Index;
                                // For the stop sequence the support node is appended, so it
                                // follows the last child.
                                procedureNode.Nodes.Add(tnNodeInst);
                            }
                            
                        }
                        else
                        {
                            var tnNodeInst = new NodeSupportInstructions()
                            {
                                Text = "Support Instructions",
                                UID = Guid.NewGuid().ToString()
                            };
                            tnNodeInst.AddNodeInHash();
                            tnNodeInst.ImageIndex = nodeIndexSupportInst;
                            tnNodeInst.ImageKey = "SUPPORTINST";
                            tnNodeInst.SelectedImageIndex = nodeIndexSupportInst;
                            tnNodeInst.SelectedImageKey = "SUPPORTINST";
                            parentNode = tnNodeInst;
                            procedureNode.Nodes.Add(tnNodeInst);
                        }
                    }
                }
                else if (paintStrokeNode is NodePaintL || paintStrokeNode is NodeAction)
                {
                    // For a PaintL or Action node, the node itself is both the anchor and the
                    // parent, and the procedure comes from its ProcedureNode.
                    parentNode = prevNode = paintStrokeNode;
                    procedure = Helper.GetRsPathProcedure(prevNode.ProcedureNode.UID);
                }

                if (prevNode != null)
                {
                    // For container nodes the anchor instruction is taken from the first child for
                    // a start sequence and from the last child for a stop sequence. A container
                    // with no children yields a null anchor.
                    if (prevNode is NodeSupportInstructions || prevNode is NodeStroke || prevNode is NodeProcAID)
                    {
                        
                        if (sequence == "Start")
                        {
                            currentInstruction = parentInstruction = Helper.GetRsInstruction(prevNode.FirstNode as PaintInstructionNode);
                        }
                        else
                        {
                            currentInstruction = parentInstruction = Helper.GetRsInstruction(prevNode.LastNode as PaintInstructionNode);
                        }
                    }
                }

                if (prevNode is NodePaintL || prevNode is NodeSetBrush)
                {
                    // PaintL and SetBrush nodes carry their own instruction, which becomes the
                    // anchor directly.
                    currentInstruction = parentInstruction = Helper.GetRsInstruction(prevNode);
                }

                instList = sequence == "Start" ? StartSequence : StopSequence;

                // Instructions are only inserted when the caller allows it and the node is a
                // procedure. This requires parentNode and the procedure field set above.
                if (allowInsert && (paintStrokeNode is NodeProcedure))
                {
                    RsActionInstruction actionInst = null;

                    // With an anchor, each new action is added after the previous one, so the
                    // actions follow the order of the list. parentInstruction keeps the original
                    // anchor for the final start step.
                    if (currentInstruction != null)
                    {
                        foreach (string str in instList)
                        {
                            switch (str.ToString())
                            {
                                case "WaitWObj":
                                case "DropWObj":
                                    {
                                        node = new NodeAction();
                                        // The first entry chooses the work object. Any value other
                                        // than the placeholder means entry 1 is used as the name.
                                        // The placeholder means the task's active work object is
                                        // used instead.
                                        if (instList[0] != "<Select Workobject>")
                                        {
                                            WorkObject = instList[1].ToString();
                                        }
                                        else
                                        {
                                            WorkObject = lgTask.Task.ActiveWorkObject.ToString();
                                        }

                                        node.ImageKey = "SETBRUSH";
                                        node.SelectedImageKey = "SETBRUSH";
                                        if (str.ToString() == "WaitWObj")
                                        {
                                            actionInst = CreateActionInstruction(("WaitWObj"), "Default");
                                        }
                                        else
                                        {
                                            actionInst = CreateActionInstruction(("DropWObj"), "Default");
                                        }
                                        // listCount counts every entry, not only the actions. For
                                        // example, with StartSequence ["w", "t", "WaitWObj"],
                                        // WaitWObj is at 2 == Count - 1, so it takes the
                                        // last-start path, which also moves the original anchor
                                        // behind it.
                                        if ((listCount == instList.Count - 1) && sequence == "Start")
                                        {
                                            InsertLastStartActionInstruction(currentInstruction, actionInst,
                                                parentInstruction, node, parentNode);
                                        }
                                        else
                                        {
                                            InsertActionInstruction(currentInstruction, actionInst, node, parentNode);
                                        }
                                        // The new action becomes the anchor for the next entry,
                                        // which keeps the chain in list order.
                                        currentInstruction = actionInst;
                                        node.RsInstruction = actionInst;
                                        node.Text = actionInst.DisplayName;
                                        break;
                                    }
                                default:
                                    break;
                            }

                            // This increment runs for non-action entries as well, so listCount
                            // always matches the item's position in instList.
                            listCount++;
                        }
                    }
                    else
                    {
                        // Without an anchor, each action is appended to the end of the procedure
                        // and its node to parentNode, so the order still follows the list.
                        foreach (string str in instList)
                        {
                            switch (str.ToString())
                            {
                                case "WaitWObj":
                                case"DropWObj":
                                    {
                                        node = new NodeAction();
                                        if (instList[0] != ("<Select Workobject>"))
                                        {
                                            WorkObject = instList[1].ToString();
                                        }
                                        else
                                        {
                                            WorkObject = lgTask.Task.ActiveWorkObject.ToString();
                                        }

                                        node.ImageKey = "SETBRUSH";
                                        node.SelectedImageKey = "SETBRUSH";
                                        if (str.ToString() == "WaitWObj")
                                        {
                                            actionInst = CreateActionInstruction(("WaitWObj"), "Default");
                                        }
                                        else
                                        {
                                            actionInst = CreateActionInstruction(("DropWObj"),"Default");
                                        }

                                        procedure.Instructions.Add(actionInst);
                                        // The node's UID is the instruction's UniqueId, which
                                        // registers it in the node hash and links the tree entry
                                        // to the instruction.
                                        node.UID = actionInst.UniqueId;
                                        node.AddNodeInHash();
                                        parentNode.Nodes.Add(node);
                                        currentInstruction = actionInst;
                                        node.RsInstruction = actionInst;
                                        node.Text = actionInst.DisplayName;

                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is only logged. Tree nodes or instructions added before the
                // failure stay in place and are closed into the same undo step.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:CreateInstructions", ex.Message);
            }
            finally
            {
                if (undoStep != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoStep = null;
                }
            }
        }

        /// <summary>
        /// Adds a "Support Instructions" node before a stroke that sits directly under a procedure
        /// node, and also sets the shared procedure field. For any other node it does nothing. No
        /// undo step is opened here.
        /// </summary>
        internal static void CreateSupportInstNode(PaintInstructionNode paintStrokeNode)
        {
            PaintStrokeNode = paintStrokeNode;
            var browser = PaintAddin.BrowserToolWindow.Control.Controls[0] as PpBrowser;
            int nodeIndexSupportInst = browser.tv.ImageList.Images.IndexOfKey("SUPPORTINST");
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                List<string> instList = new List<string>();
                
                PaintInstructionNode nodeToInsertAfter = null;
                if (paintStrokeNode.Parent is NodeProcedure)
                {
                    var tnProcedureNode = paintStrokeNode.Parent as NodeProcedure;
                    procedure = Helper.GetRsPathProcedure(tnProcedureNode.UID);
                    if (paintStrokeNode != null)
                    {
                        nodeToInsertAfter = paintStrokeNode.FirstNode as PaintInstructionNode;
                        var tnNodeInst = new NodeSupportInstructions()
                        {
                            Text = "Support Instructions",
                            UID = Guid.NewGuid().ToString()
                        };
                        tnNodeInst.AddNodeInHash();
                        tnNodeInst.ImageIndex = nodeIndexSupportInst;
                        tnNodeInst.ImageKey = "SUPPORTINST";
                        tnNodeInst.SelectedImageIndex = nodeIndexSupportInst;
                        tnNodeInst.SelectedImageKey = "SUPPORTINST";
                        int strokeNodeIndex = paintStrokeNode.Index;
                        // Inserting at the stroke's index places the new node just ahead of it, as
                        // in the start case of CreateInstructions.
                        tnProcedureNode.Nodes.Insert(strokeNodeIndex, tnNodeInst);
                    }                       
                }
                
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:CreateSupportInstNode", ex.Message);
            }
        }

        /// <summary>
        /// Builds a WaitWObj or DropWObj action for the procedure of the given node and adds its
        /// tree node under that node's first child for a wait, or its last child for a drop. Any other instType leaves actionInst null, so
        /// the DisplayName read below throws and the exception is logged.
        /// </summary>
        internal static void InsertWobj(List<string> currentSequence, PaintInstructionNode node, string instType)
        {
            try
            {
                NodeAction tnNodeInst = new NodeAction();
                // This local variable comes from the node and hides the shared procedure field.
                // CreateActionInstruction still reads the field, so the field must already point
                // to a procedure.
                var procedure = Helper.GetRsPathProcedure(node);
                RsInstruction firstInst = null;
                if (procedure.Instructions.Count > 0)
                {
                    firstInst = procedure.Instructions[0];
                }
                PaintInstructionNode tnNodeSupport = node.FirstNode as PaintInstructionNode;
                // The same work object rule as in CreateInstructions: entry 1 unless entry 0 is
                // the placeholder, in which case the active work object of lgTask is used.
                if (currentSequence[0] != "<Select Workobject>")
                {
                    WorkObject = currentSequence[1].ToString();
                }
                else
                {
                    WorkObject = lgTask.Task.ActiveWorkObject.ToString();
                }

                tnNodeInst.ImageKey = "SETBRUSH";
                tnNodeInst.SelectedImageKey = "SETBRUSH";
                RsActionInstruction actionInst = null;
                if (instType == "WaitWObj")
                {
                    actionInst = CreateActionInstruction("WaitWObj","Default");
                    if (firstInst != null)
                    {
                        // The wait is added anchored on the first instruction. firstInst is then
                        // removed and added again anchored on the wait, the same remove and re-add
                        // pattern that InsertLastStartActionInstruction uses to put the new action
                        // ahead of the old first instruction.
                        procedure.Instructions.Add(actionInst,firstInst);
                        procedure.Instructions.Remove(firstInst);
                        procedure.Instructions.Add(firstInst,actionInst);
                    }
                    else
                    {
                        procedure.Instructions.Add(actionInst);
                    }
                    
                }
                else if (instType == "DropWObj")
                {
                    actionInst = CreateActionInstruction("DropWObj","Default");
                    tnNodeSupport = node.LastNode as PaintInstructionNode;
                    if (firstInst != null)
                    {
                        // The drop is appended after the last instruction, with no reordering.
                        procedure.Instructions.Add(actionInst);
                        
                    }
                    else
                    {
                        procedure.Instructions.Add(actionInst);
                    }
                }
                tnNodeInst.RsInstruction = actionInst;
                tnNodeInst.Text = actionInst.DisplayName;
                // The action node goes under the node's first child, or its last child for a drop.
                // That child must be a PaintInstructionNode, because a null child throws here.
                tnNodeSupport.Nodes.Add(tnNodeInst);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:InsertWaitWobj", ex.Message);
            }
        }

        /// <summary>
        /// Writes four labels into the station's temporary graphics, all at the same fixed
        /// position.
        /// </summary>
        internal static void DrawText()
        {
            try
            {
                var station = Project.ActiveProject as Station;

                station.TemporaryGraphics.DrawText(new Vector3(0, 1, 0.6), "Maximum Distance");
                station.TemporaryGraphics.DrawText(new Vector3(0, 1, 0.6), "Minimum Distance");
                station.TemporaryGraphics.DrawText(new Vector3(0, 1, 0.6), "Synchronization Offset");
                station.TemporaryGraphics.DrawText(new Vector3(0, 1, 0.6), "Start Window Width");
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:DrawText", ex.Message);
            }
        }

        /// <summary>
        /// Returns the highest number found after the first '_' in the text of support nodes, or 0
        /// when none match or type isn't "Support". For example, "S_3" and "S_7" give 7. Text with
        /// no '_' or a non-numeric part throws, which is logged, and the largest value found so far
        /// is returned.
        /// </summary>
        internal static int GetLastSupportNodeCount(System.Windows.Forms.TreeNode tnProcedureNode, string type)
        {
            int result = 0;
            try
            {
                foreach (System.Windows.Forms.TreeNode node in tnProcedureNode.Nodes)
                {
                    if (node is NodeSupportInstructions && type == "Support")
                    {
                        string[] strName = node.Text.ToString().Split('_');
                        // The first parsed value seeds the result. Later values replace it only if
                        // they are greater than or equal to it.
                        if (result == 0)
                        {
                            result = int.Parse(strName[1]);
                        }
                        if (int.Parse(strName[1]) >= result)
                        {
                            result = int.Parse(strName[1]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:GetLastSupportNodeCount", ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Inserts a node into nodeToInsertAfter's children: at position 0 when prevNode is null
        /// and the shared procedure has instructions, otherwise at prevNode's index.
        /// </summary>
        private static void InsertConveyorNode(PaintInstructionNode prevNode, PaintInstructionNode nodeToInsertAfter, PaintInstructionNode node)
        {
            try
            {
                
                if (prevNode == null)
                {
                    if (procedure.Instructions.Count > 0)
                    {
                        nodeToInsertAfter.Nodes.Insert(0, node);
                    }
                }
                else
                {
                    
                    nodeToInsertAfter.Nodes.Insert(prevNode.Index, node);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:InsertConveyorNode", ex.Message);
            }
        }

        #region Work Object Instructions
        /// <summary>
        /// Adds moveInst to the shared procedure after prevInst. With a null prevInst it adds the
        /// move with a null anchor, then removes the old first instruction and adds it again
        /// anchored on the move. An empty procedure with a null prevInst gets nothing added.
        /// </summary>
        public static void InsertMoveInstruction(RsInstruction prevInst, RsMoveInstruction moveInst)
        {
            try
            {
                if (prevInst == null)
                {
                    RsInstruction firstInst = null;
                    if (procedure.Instructions.Count > 0)
                    {
                        firstInst = procedure.Instructions[0];
                        procedure.Instructions.Remove(firstInst);
                        procedure.Instructions.Add(moveInst, prevInst);
                        procedure.Instructions.Add(firstInst, moveInst);
                    }
                }
                else
                {
                    procedure.Instructions.Add(moveInst, prevInst);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:InsertMoveInstruction", ex.Message);
            }
        }

        /// <summary>
        /// Declares a new joint target in the procedure's module and returns a MoveAbs instruction
        /// that refers to it by name, or null after logging if any step throws.
        /// </summary>
        public static RsMoveInstruction CreateMoveAbsInstruction(LgTask task, RsPathProcedure procedure)
        {
            RsMoveInstruction retMoveInst = null;
            try
            {
                RsJointTarget jointTarget = new RsJointTarget();

                // The name is made unique within the procedure's module by the task helper, with
                // "Paint" as the base.
                jointTarget.Name = task.GetValidRapidNameInModuleScope(procedure.ModuleName, "Paint", "_", 10);
                jointTarget.ModuleName = procedure.ModuleName;
                task.Task.DataDeclarations.Add(jointTarget);
                // External axes are copied from the task's current values before the fixed robot
                // axis values are set.
                jointTarget.SetExternalAxes(Helper.GetExternalAxisValues(task.Task), true);
                Station activeStation = Project.ActiveProject as Station;
                jointTarget.GetRobotAxes(true);
                RobotAxisValues axisVals = new RobotAxisValues();
                // These six fixed joint values become the target's robot axes, whatever the
                // robot's current pose.
                axisVals.Rax_1 = 70;
                axisVals.Rax_2 = -30;
                axisVals.Rax_3 = 30;
                axisVals.Rax_4 = -55.0000000000001;
                axisVals.Rax_5 = 40;
                axisVals.Rax_6 = 10;
                jointTarget.SetRobotAxes(axisVals, false);
                // The instruction refers to the target only by name, so the declaration added
                // above has to exist in the task.
                retMoveInst = new RsMoveInstruction(task.Task, "MoveAbs", "Default", jointTarget.Name);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:CreateMoveAnsInstruction", ex.Message);
            }
            return retMoveInst;
        }

        /// <summary>
        /// Declares a local robot target at the active tool's current pose in the procedure's
        /// module and returns a linear Move to it, or null after logging if any step throws.
        /// </summary>
        public static RsMoveInstruction CreateMoveLinearInstruction(LgTask task, RsPathProcedure procedure)
        {
            RsMoveInstruction retMoveInst = null;
            try
            {
                RsRobTarget robTarget = new RsRobTarget();
                robTarget.Name = task.GetValidRapidNameInModuleScope(procedure.ModuleName, "Paint", "_", 10);
                robTarget.Local = true;
                robTarget.ModuleName = procedure.ModuleName;
                // The target takes the tool's global frame, so it records where the tool is right
                // now.
                robTarget.Frame.GlobalMatrix = task.Task.ActiveTool.Frame.GlobalMatrix;
                task.Task.DataDeclarations.Add(robTarget);
                robTarget.SetExternalAxes(Helper.GetExternalAxisValues(task.Task), true);

                // A target with the same name, under the active work object, is added to the
                // task's targets so that configurations can be computed against that work object.
                RsTarget workTarget = new RsTarget(task.Task.ActiveWorkObject, robTarget);
                workTarget.Name = robTarget.Name;
                task.Task.Targets.Add(workTarget);

                bool closestConfig = true;

                // With closestConfig true the first returned configuration is used. When none is
                // found, the status is set to None and no configuration data is assigned.
                ConfigurationData[] configurations = task.Task.Mechanism.GetAllConfigurations(workTarget, task.Task.ActiveTool, closestConfig);

                if (configurations.Length > 0)
                {
                    robTarget.ConfigurationData = configurations[0];
                    robTarget.ConfigurationStatus = ConfigurationStatus.Specified;
                }
                else
                {
                    robTarget.ConfigurationStatus = ConfigurationStatus.None;
                }

                // The instruction refers to the work object, target and tool by name, all taken
                // from the task's active settings.
                retMoveInst = new RsMoveInstruction(task.Task, "Move", "Default", MotionType.Linear,
                    task.Task.ActiveWorkObject.Name, robTarget.Name, task.Task.ActiveTool.Name);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:CreateMoveLInstruction", ex.Message);
            }
            return retMoveInst;
        }

        /// <summary>
        /// Same steps as CreateMoveLinearInstruction, but the returned Move uses joint motion.
        /// </summary>
        public static RsMoveInstruction CreateMoveJointInstruction(LgTask task, RsPathProcedure procedure)
        {
            RsMoveInstruction retMoveInst = null;
            try
            {
                RsRobTarget robTarget = new RsRobTarget();

                robTarget.Name = task.GetValidRapidNameInModuleScope(procedure.ModuleName, "Paint", "_", 10);
                robTarget.Local = true;
                robTarget.ModuleName = procedure.ModuleName;
                robTarget.Frame.GlobalMatrix = task.Task.ActiveTool.Frame.GlobalMatrix;
                task.Task.DataDeclarations.Add(robTarget);
                robTarget.SetExternalAxes(Helper.GetExternalAxisValues(task.Task), true);

                RsTarget workTarget = new RsTarget(task.Task.ActiveWorkObject, robTarget);
                workTarget.Name = robTarget.Name;
                task.Task.Targets.Add(workTarget);

                var closestConfig = true;

                ConfigurationData[] configurations = task.Task.Mechanism.GetAllConfigurations(workTarget, task.Task.ActiveTool, closestConfig);

                if (configurations.Length > 0)
                {
                    robTarget.ConfigurationData = configurations[0];
                    robTarget.ConfigurationStatus = ConfigurationStatus.Specified;
                }
                else
                {
                    robTarget.ConfigurationStatus = ConfigurationStatus.None;
                }

                retMoveInst = new RsMoveInstruction(task.Task, "Move", "Default", MotionType.Joint,
                    task.Task.ActiveWorkObject.Name, robTarget.Name, task.Task.ActiveTool.Name);
                
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:CreateMoveJInstruction", ex.Message);
            }
            return retMoveInst;
        }

        /// <summary>
        /// Adds actionInst after currentInstruction, places its tree node, then removes
        /// firstInstruction and adds it again anchored on the action, so the original anchor
        /// follows the new action.
        /// </summary>
        public static void InsertLastStartActionInstruction(RsInstruction currentInstruction, RsActionInstruction actionInst, RsInstruction firstInstruction, PaintInstructionNode node, PaintInstructionNode parentNode)
        {
            try
            {
                procedure.Instructions.Add(actionInst, currentInstruction);
                // Under a PaintL or Action parent, the node is inserted into the grandparent at
                // the parent's index, which puts it before the parent. Any other parent takes the
                // node as a child.
                if (parentNode is NodePaintL || parentNode is NodeAction)
                {
                    var parentPaintNode = parentNode.Parent as PaintInstructionNode;
                    parentPaintNode.Nodes.Insert(parentNode.Index, node);
                }
                else
                {
                    parentNode.Nodes.Add(node);
                }
                node.UID = actionInst.UniqueId;
                node.AddNodeInHash();

                // This only changes the parameter's local copy. CreateInstructions sets its own
                // currentInstruction to actionInst after the call.
                currentInstruction = actionInst;
                procedure.Instructions.Remove(firstInstruction);
                procedure.Instructions.Add(firstInstruction, currentInstruction);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error,
                    "ConveyorFunctions:InsertLastStartActionInstruction", ex.Message);
            }
        }

        /// <summary>
        /// Adds the action after currentInstruction in the shared procedure, links the node to it
        /// by UniqueId, registers the node and appends it to parentNode.
        /// </summary>
        public static void InsertActionInstruction(RsInstruction currentInstruction, RsActionInstruction actionInst, PaintInstructionNode node, PaintInstructionNode parentNode)
        {
            try
            {
                procedure.Instructions.Add(actionInst, currentInstruction);
                node.UID = actionInst.UniqueId;
                node.AddNodeInHash();
                parentNode.Nodes.Add(node);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:InsertActionInstruction", ex.Message);
            }
        }

        /// <summary>
        /// Builds an action instruction for the task that owns the shared procedure and fills its
        /// arguments by position according to instName. On failure it returns null after logging.
        /// </summary>
        public static RsActionInstruction CreateActionInstruction(string instName, string instructionTemplateName)
        {
            RsActionInstruction retActInst = null;
            try
            {
                // procedure.Parent must be an RsTask. If it is not, the task passed here is null.
                retActInst = new RsActionInstruction(procedure.Parent as RsTask,
                    instName, instructionTemplateName);
      
                switch (instName.ToString())
                {
                    case "ActUnit":
                        retActInst.InstructionArguments[0].Value = MechanicalUnit;
                        break;
                    case "DeactUnit":
                        retActInst.InstructionArguments[0].Value = MechanicalUnit;
                        break;
                    case "WaitWObj":
                        // WaitWObj takes four arguments, taken in order from WorkObject,
                        // RelDistance, MaxTime and TimeFlag, so those properties should be set
                        // before the call.
                        retActInst.InstructionArguments[0].Value = WorkObject;
                        retActInst.InstructionArguments[1].Value = RelDistance;
                        retActInst.InstructionArguments[2].Value = MaxTime;
                        retActInst.InstructionArguments[3].Value = TimeFlag;
                        break;
                    case "DropWObj":
                        retActInst.InstructionArguments[0].Value = WorkObject;
                        break;
                    case "SetDO":
                        // SetDO gets fixed values: the first two arguments empty, a "doSignal"
                        // signal name and the value "1".
                        retActInst.InstructionArguments[0].Value = "";
                        retActInst.InstructionArguments[1].Value = "";
                        retActInst.InstructionArguments[2].Value = "doSignal";
                        retActInst.InstructionArguments[3].Value = "1";
                        break;
                    // Other instruction names keep the template's default argument values.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:CreateActionInstruction", ex.Message);
            }
            return retActInst;
        }
        #endregion
        #endregion
       
       
        
        /// <summary>
        /// Returns the first station graphic component whose runtime type name is exactly
        /// "Conveyor", cast to Conveyor, or null when there is none. A subtype with a different
        /// name is not matched.
        /// </summary>
        public static DRAVEVIO.Robotics.RobotStudio.Stations.Conveyor GetConveyor()
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.Conveyor conveyor = null;
            var graphicComponents = Station.ActiveStation.GraphicComponents.Where(mu => mu.GetType().Name.Equals("Conveyor"));


            // The filtered sequence is made into a list only when it is not one already, so it is
            // not enumerated twice by Any and FirstOrDefault.
            var enumerable = graphicComponents as IList<GraphicComponent> ?? graphicComponents.ToList();
            if (enumerable.Any())
            {
                var conv = enumerable.FirstOrDefault();
                conveyor = conv as DRAVEVIO.Robotics.RobotStudio.Stations.Conveyor;
            }

            return conveyor;
        }

        /// <summary>
        /// Returns the first open paint document that the service reports as focused, or null when
        /// none is focused or enumeration throws.
        /// </summary>
        private static IPaintDocument GetDocument()
        {
            try
            {
                foreach (IPaintDocument doc in PaintAddin.service.Documents)
                {
                    if (PaintAddin.service.IsDocumentFocused(doc.Id))
                    {
                        return doc;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:GetDocument : ", ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Removes every station graphic component whose name starts with "TrackingDistanceUI". A
        /// non-station active project is left untouched.
        /// </summary>
        internal static void DeleteTemporaryGraphics()
        {
            try
            {
                var station = Project.ActiveProject as Station;
                if (station != null)
                {
                    GraphicComponent gc = null;
                    // Matches are collected first and removed afterwards, so the station's
                    // collection is not changed while it is being enumerated.
                    List<GraphicComponent> compToDelete = new List<GraphicComponent>();
                    foreach (GraphicComponent ge in station.GraphicComponents)
                    {
                        if (ge.Name.StartsWith("TrackingDistanceUI"))
                        {
                            gc = ge;
                            compToDelete.Add(gc);
                        }
                    }
                    foreach (var grComponent in compToDelete)
                    {

                        station.GraphicComponents.Remove(grComponent);
                    }
                }

            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:DeleteTemporaryGraphics : ", ex.Message);
            }
        }

        /// <summary>
        /// Written into the second argument of WaitWObj.
        /// </summary>
        public static string RelDistance { get; set; }

        /// <summary>
        /// Written into the third argument of WaitWObj.
        /// </summary>
        public static string MaxTime { get; set; }

        /// <summary>
        /// Written into the fourth argument of WaitWObj.
        /// </summary>
        public static string TimeFlag { get; set; }
               
        #endregion

        /// <summary>
        /// Builds a begin (isStart) or end sequence from the active tab's task attribute and stores
        /// it in StartSequence or StopSequence. It then adds a support node through
        /// CreateInstructions and, when withInst is true, adds one WaitWObj or DropWObj through
        /// InsertWobj.
        /// </summary>
        internal static void CreateBeginEndSequence(PaintInstructionNode node, bool isStart, bool withInst)
        {
            try
            {
                // This local variable hides the static lgTask property, so the property is only
                // set by the explicit assignment further down.
                var lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
                string attributeKey = "BeginCT";
                if (!isStart)
                {
                    attributeKey = "EndCT";
                }

                if (lgTask.Task.Attributes.ContainsAttributeKey(attributeKey))
                {
                    var str = lgTask.Task.Attributes[attributeKey].ToString();
                    // The attribute is a ';'-separated list. For "A;B;WaitWObj@Checked;X@No", the
                    // sequence becomes ["A", "B", "WaitWObj"]: the first two entries are taken as
                    // they are, then each "name@Checked" entry is reduced to its name.
                    string[] arrTagsAndWobj = str.Split(';');
                    List<string> sequence = new List<string>();
                    // With fewer than two entries nothing is taken as is, so the sequence holds
                    // only the checked names.
                    if (arrTagsAndWobj.Length >= 2)
                    {
                        sequence.Add(arrTagsAndWobj[0].ToString());
                        sequence.Add(arrTagsAndWobj[1].ToString());
                    }
                    for (int i = 0; i <= arrTagsAndWobj.Length - 1; i++)
                    {
                        string[] checkedAttr = arrTagsAndWobj[i].ToString().Split('@');
                        if (checkedAttr.Length == 2)
                        {
                            if (checkedAttr[1].ToString() == "Checked")
                            {
                                sequence.Add(checkedAttr[0].ToString());
                            }
                        }
                    }
                    ConveyorFunctions.lgTask = lgTask;
                    if (isStart)
                    {
                        ConveyorFunctions.StartSequence = sequence;
                        // allowInsert is false, so only the support node is created here. The
                        // actual wait or drop comes from InsertWobj.
                        ConveyorFunctions.CreateInstructions("Start", node, false);
                        if (withInst)
                        {
                            // InsertWobj adds its instruction node under the node's first child,
                            // which is the support node just created when the node is a procedure
                            // with a valid first child.
                            ConveyorFunctions.InsertWobj(sequence, node, "WaitWObj");
                        }

                    }
                    else
                    {
                        ConveyorFunctions.StopSequence = sequence;
                        ConveyorFunctions.CreateInstructions("Stop", node, false);
                        if (withInst)
                        {
                            ConveyorFunctions.InsertWobj(sequence, node, "DropWObj");
                        }
                    }

                }
                else
                {
                    // Without the attribute no sequence is stored, and only the support node is
                    // created.
                    if (isStart)
                    {
                        ConveyorFunctions.CreateInstructions("Start", node, false);

                    }
                    else
                    {
                        ConveyorFunctions.CreateInstructions("Stop", node, false);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures are logged only, and nodes or instructions already added stay in place.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ConveyorFunctions:CreateBeginEndSequence", ex.Message);
            }
        }
    }
}
