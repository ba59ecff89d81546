/*
 * Copies selected paint-program tree nodes as lists of robot instructions and pastes them back
 * into the tree and the station. CopyNodes turns a selection of strokes, support groups, loose
 * PaintL/SetBrush instructions or whole procedures into a dictionary of source instructions, keyed
 * by source node UID, or by procedure for procedure copies. CreateNewNodeInBrowser takes that
 * dictionary and a drop node, copies the instructions and inserts them after an anchor instruction
 * in the destination procedure. It builds the matching tree nodes through CreateBrowerNode and
 * calls CreateLocalRsTargetInModule so each move instruction has a robtarget in the destination
 * module. The runtime type of the dictionary decides which paste path runs, and the key "DummyUID"
 * marks instructions that belong to no group node.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Compute
{
    /// <summary>
    /// Holds no state of its own; everything lives in the passed dictionaries, the tree nodes, the
    /// RobotStudio tasks and the controller names read from PaintAddin.
    /// </summary>
    internal static class CopyInstruction
    {
        /// <summary>
        /// Returns a Dictionary&lt;string, IList&lt;RsInstruction&gt;&gt; for group or
        /// loose-instruction selections, or the procedure-keyed dictionary from
        /// CopyProcInstructionReferences for anything else. The lists hold the source instructions
        /// themselves, so the paste side must duplicate them.
        /// </summary>
        public static IDictionary CopyNodes(IList<PaintInstructionNode> nodesCollection)
        {
            Dictionary<string, IList<RsInstruction>> _CopiedInstructions = new Dictionary<string, IList<RsInstruction>>();
            List<NodeStroke> _SelectedNodesCollection = nodesCollection.OfType<NodeStroke>().ToList();
            RsPathProcedure _RsProcedure;
            List<NodeProcAID> nodeProcAIDCollection = nodesCollection.OfType<NodeProcAID>().ToList();
            List<NodeSupportInstructions> _SelectedSupportnodeCollection = nodesCollection.OfType<NodeSupportInstructions>().ToList();
            // PaintL and SetBrush nodes are gathered together; comparing their count with the
            // selection size sends any mixed selection on to the procedure branch.
            List<PaintInstructionNode> _SelectedInstructionCollection = nodesCollection.OfType<NodePaintL>().Cast<PaintInstructionNode>().Concat(nodesCollection.OfType<NodeSetBrush>().Cast<PaintInstructionNode>()).ToList();
            RsInstruction _FirstInstruction;
            RsInstruction _LastInstruction;

            // Group copy applies when the selection holds only strokes, or only strokes, ProcAID
            // and support nodes; ProcAID nodes pass this test but add no entries. An empty
            // selection also matches and yields an empty dictionary.
            if (_SelectedNodesCollection.Count() == nodesCollection.Count || _SelectedNodesCollection.Count() + nodeProcAIDCollection.Count() + _SelectedSupportnodeCollection.Count() == nodesCollection.Count)
            {
                foreach (NodeSupportInstructions _NodeSupportInstructions in _SelectedSupportnodeCollection)
                {
                    // The group's first and last child instructions bound the slice, and the
                    // procedure owning the first one is the list that gets sliced.
                    GetFirstInstruction(_NodeSupportInstructions, out _FirstInstruction);
                    GetLastInstruction(_NodeSupportInstructions, out _LastInstruction);
                    _RsProcedure = _FirstInstruction.Parent as RsPathProcedure;
                    // Inclusive slice: for A,B,C,D with first B and last D, SkipWhile gives B,C,D,
                    // TakeWhile stops before D giving B,C, and Concat adds D back, giving B,C,D.
                    // Adding the same UID twice throws ArgumentException.
                    _CopiedInstructions.Add(_NodeSupportInstructions.UID, _RsProcedure.Instructions.SkipWhile(inst => inst != _FirstInstruction).TakeWhile(inst1 => inst1 != _LastInstruction).Concat(_RsProcedure.Instructions.Where(inst3 => inst3 == _LastInstruction)).ToList());
                }

                foreach (NodeStroke _NodeStroke in _SelectedNodesCollection)
                {
                    GetFirstInstruction(_NodeStroke, out _FirstInstruction);
                    GetLastInstruction(_NodeStroke, out _LastInstruction);
                    _RsProcedure = _FirstInstruction.Parent as RsPathProcedure;
                    _CopiedInstructions.Add(_NodeStroke.UID, _RsProcedure.Instructions.SkipWhile(inst => inst != _FirstInstruction).TakeWhile(inst1 => inst1 != _LastInstruction).Concat(_RsProcedure.Instructions.Where(inst3 => inst3 == _LastInstruction)).ToList());
                }


            }
            else if (_SelectedInstructionCollection.Count() == nodesCollection.Count)
            {
                // Only the first selected node is inspected, to find the procedure that owns the
                // selection; if it is not a NodePaintL it is taken as a NodeSetBrush.
                NodePaintL _NodePaintSelected = nodesCollection.FirstOrDefault() as NodePaintL;
                NodeSetBrush _NodeSetBrushSelected = nodesCollection.FirstOrDefault() as NodeSetBrush;
                RsInstruction _InstructionSelected = _NodePaintSelected == null ? _NodeSetBrushSelected.RsInstruction : _NodePaintSelected.RsInstruction;

                if (_InstructionSelected != null)
                {
                    RsPathProcedure _RsSelectedProcedure = _InstructionSelected.Parent as RsPathProcedure;
                    List<RsInstruction> _ListInstructionsTypePaintL = _SelectedInstructionCollection.OfType<NodePaintL>().Select(node => (RsInstruction)node.RsInstruction).ToList();
                    List<RsInstruction> _ListInstructionsTypeSetBrush = _SelectedInstructionCollection.OfType<NodeSetBrush>().Select(node => (RsInstruction)node.RsInstruction).ToList();
                    List<RsInstruction> _ListSelectedInstructions = _ListInstructionsTypePaintL.Concat(_ListInstructionsTypeSetBrush).ToList();
                    // Intersect walks the procedure's instruction list and keeps those present in
                    // the selection, so the copy follows program order and drops duplicates as
                    // CompareRsInstruction judges them: selecting C then A from A,B,C yields A,C.
                    // The list is stored under "DummyUID", which paste reads as instructions
                    // without a group node.
                    _CopiedInstructions.Add("DummyUID", _RsSelectedProcedure.Instructions.Intersect(_ListSelectedInstructions, new CompareRsInstruction()).ToList());
                }
            }
            //Copy based on procedure
            else
            {
                // Any other mix is tried as a set of procedures; a null result means the later
                // paste does nothing.
                return CopyProcInstructionReferences(nodesCollection);
            }



            return _CopiedInstructions;
        }

        /// <summary>
        /// Reads the RsInstruction of the group's last child for the four node kinds that carry
        /// one; any other child type, or no child, leaves the out value null.
        /// </summary>
        static void GetLastInstruction(PaintInstructionNode node, out RsInstruction lInstruction)
        {
            NodePaintL _PaintLNode = null;
            NodeSetBrush _SetBrushNode = null;
            NodeAction _ActionNode = null;
            NodeMove _MoveLNode = null;

            lInstruction = null;

            if (node.LastNode is NodePaintL)
            {
                _PaintLNode = node.LastNode as NodePaintL;
                lInstruction = _PaintLNode.RsInstruction;
            }
            else if (node.LastNode is NodeSetBrush)
            {
                _SetBrushNode = node.LastNode as NodeSetBrush;
                lInstruction = _SetBrushNode.RsInstruction;
            }
            else if (node.LastNode is NodeAction)
            {
                _ActionNode = node.LastNode as NodeAction;
                lInstruction = _ActionNode.RsInstruction;
            }
            else if (node.LastNode is NodeMove)
            {
                _MoveLNode = node.LastNode as NodeMove;
                lInstruction = _MoveLNode.RsInstruction;
            }
        }

        /// <summary>
        /// Same dispatch as GetLastInstruction, but on the group's first child.
        /// </summary>
        static void GetFirstInstruction(PaintInstructionNode node, out RsInstruction fInstruction)
        {
            NodePaintL _PaintLNode = null;
            NodeSetBrush _SetBrushNode = null;
            NodeAction _ActionNode = null;
            NodeMove _MoveLNode = null;

            fInstruction = null;

            if (node.FirstNode is NodePaintL)
            {
                _PaintLNode = node.FirstNode as NodePaintL;
                fInstruction = _PaintLNode.RsInstruction;
            }
            else if (node.FirstNode is NodeSetBrush)
            {
                _SetBrushNode = node.FirstNode as NodeSetBrush;
                fInstruction = _SetBrushNode.RsInstruction;
            }
            else if (node.FirstNode is NodeAction)
            {
                _ActionNode = node.FirstNode as NodeAction;
                fInstruction = _ActionNode.RsInstruction;
            }
            else if (node.FirstNode is NodeMove)
            {
                _MoveLNode = node.FirstNode as NodeMove;
                fInstruction = _MoveLNode.RsInstruction;
            }
        }

        /// <summary>
        /// Copies each selected procedure by running CopyNodes on its children and grouping the
        /// resulting entries under the source RsPathProcedure; the result is null unless every
        /// selected node is a NodeProcedure.
        /// </summary>
        public static Dictionary<RsPathProcedure, Dictionary<string, IList<RsInstruction>>> CopyProcInstructionReferences(IList<PaintInstructionNode> nodesCollection)
        {
            List<NodeProcedure> selectedProcNodesCollection = nodesCollection.OfType<NodeProcedure>().ToList();

            if (selectedProcNodesCollection.Count() == nodesCollection.Count)
            {
                Dictionary<RsPathProcedure, Dictionary<string, IList<RsInstruction>>> ProcNodesStrokeCollection = new System.Collections.Generic.Dictionary<RsPathProcedure, Dictionary<string, IList<RsInstruction>>>();

                try
                {
                    // SelectMany flattens each procedure's child dictionary into key/value pairs,
                    // each paired with its procedure node. It is lazy, so the CopyNodes calls
                    // actually run inside the foreach below and therefore inside the try.
                    var ProcStrokeCollection = selectedProcNodesCollection.SelectMany(nodeProc => CopyNodes(nodeProc.Nodes.Cast<PaintInstructionNode>().ToList()) as Dictionary<string, IList<RsInstruction>>, (nodeProc, strokeCollection) => new { nodeProc, strokeCollection });

                    foreach (var node in ProcStrokeCollection)
                    {
                        RsPathProcedure _NodeRsProcedure = node.nodeProc.RsProcedure;

                        // Procedure nodes that share one RsProcedure merge into a single inner
                        // dictionary; a repeated group UID there throws ArgumentException, which
                        // the catch below does not handle.
                        if (!ProcNodesStrokeCollection.ContainsKey(_NodeRsProcedure))
                        {
                            ProcNodesStrokeCollection.Add(_NodeRsProcedure, new Dictionary<string, IList<RsInstruction>>());
                            ProcNodesStrokeCollection[_NodeRsProcedure].Add(node.strokeCollection.Key, node.strokeCollection.Value);
                        }
                        else
                        {
                            ProcNodesStrokeCollection[_NodeRsProcedure].Add(node.strokeCollection.Key, node.strokeCollection.Value);
                        }
                    }
                    return ProcNodesStrokeCollection;
                }
                catch (NullReferenceException)
                {
                    // If a procedure's children do not form a group selection, the inner CopyNodes
                    // result casts to null, enumerating it throws NullReferenceException, and the
                    // entries gathered up to that point are returned.
                    return ProcNodesStrokeCollection;
                }
            }
            // Mixed or non-procedure selections give null, which CreateNewNodeInBrowser treats as
            // nothing to paste.
            return null;
        }

        /// <summary>
        /// Calls Copy on every instruction and keeps each source key, so paste works on new
        /// instruction objects; the input must be the string-keyed dictionary, since the as cast
        /// otherwise yields null and the foreach throws.
        /// </summary>
        static Dictionary<string, IList<RsInstruction>> CreateNewStrokeCollection(IDictionary copiedInstructions)
        {
            Dictionary<string, IList<RsInstruction>> _CreatedInstructions = new Dictionary<string, IList<RsInstruction>>();

            foreach (KeyValuePair<string, IList<RsInstruction>> item in copiedInstructions as Dictionary<string, IList<RsInstruction>>)
            {
                _CreatedInstructions.Add(item.Key, item.Value.Select(inst => inst.Copy()).Cast<RsInstruction>().ToList());
            }
            return _CreatedInstructions;
        }

        /// <summary>
        /// Creates an RsPathProcedure whose name comes from the base "Path" through the destination
        /// task's GetValidRapidName, and stores it with copies of the entries in Collection. The
        /// procedure is not yet added to the task; the caller does that after fetching it as the
        /// last key.
        /// </summary>
        static void CreateNewProcedureCollection(RsPathProcedure procedure, Dictionary<string, IList<RsInstruction>> copiedInstructions, ref Dictionary<RsPathProcedure, Dictionary<string, IList<RsInstruction>>> Collection)
        {
            RsTask _DesRSTask = procedure.Parent as RsTask;
            RsPathProcedure _RsProcedure = new RsPathProcedure(_DesRSTask.GetValidRapidName("Path", "_", 10));

            Collection.Add(_RsProcedure, CreateNewStrokeCollection(copiedInstructions));
        }

        /// <summary>
        /// Pastes a copied dictionary at node. A procedure-keyed dictionary creates new procedures
        /// after the target procedure and fills them by recursion; a string-keyed one inserts
        /// instruction groups after an anchor in one procedure. sourceTask is the task searched for
        /// robtargets, and IsProcedureCopy marks the recursive call, whose instructions are already
        /// copies and whose first entry is already placed.
        /// </summary>
        public static void CreateNewNodeInBrowser(PaintInstructionNode node, IDictionary copiedInstructions, RsTask sourceTask = null, bool IsProcedureCopy = false)
        {
            if (copiedInstructions == null || node == null)
                return;

            //Copying multiple Procedures
            if (copiedInstructions.GetType() == typeof(Dictionary<RsPathProcedure, Dictionary<string, IList<RsInstruction>>>))
            {
                NodeProcedure nodeProcedure = node as NodeProcedure;
                NodeProgram nodeProgram = node as NodeProgram;
                if (nodeProcedure == null && nodeProgram == null)
                    return;
                // Dropping on a program node pastes after its last procedure, which must then be a
                // NodeProcedure.
                if (nodeProgram != null)
                {
                    nodeProcedure = nodeProgram.LastNode as NodeProcedure;
                    if (nodeProcedure == null)
                        return;
                }
                RsPathProcedure _RsParentProcedure = nodeProcedure.RsProcedure;
                int _InsertIndex = nodeProcedure.Index;
                NodeProgram _NodeProgram = nodeProcedure.ProgramNode as NodeProgram;
                RsTask _DestiTask = _RsParentProcedure.Parent as RsTask;
                Dictionary<RsPathProcedure, Dictionary<string, IList<RsInstruction>>> _CopiedProc = new Dictionary<RsPathProcedure, Dictionary<string, IList<RsInstruction>>>();

                foreach (var item in copiedInstructions.Keys)
                {
                    CreateNewProcedureCollection(_RsParentProcedure, copiedInstructions[item] as Dictionary<string, IList<RsInstruction>>, ref _CopiedProc);
                    // _CopiedProc gains one key per pass, so its last key is the procedure created
                    // just above.
                    RsPathProcedure _RsCopiedProcedure = _CopiedProc.Keys.LastOrDefault();
                    RsPathProcedure _RsNodeProcdure = item as RsPathProcedure;
                    // PathInfo is rebuilt as the destination module name, "@", then the source
                    // PathInfo after its first '@': source "ModA@Rest" pasted into module ModB
                    // gives "ModB@Rest", and a source with no '@' gives just "ModB@".
                    _RsCopiedProcedure.Attributes.Add("PathInfo", new StringBuilder().Append(_RsParentProcedure.ModuleName).Append("@").Append(_RsNodeProcdure.Attributes["PathInfo"].ToString().SkipWhile(ch => ch != '@').Skip(1).ToArray()).ToString());
                    _DestiTask.PathProcedures.Add(_RsCopiedProcedure);
                    _RsCopiedProcedure.ModuleName = _RsParentProcedure.ModuleName;
                    //Create New browser nodes for each
                    NodeProcedure _ProcedureNode = new NodeProcedure
                    {
                        RsProcedure = _RsCopiedProcedure,
                        Text = _RsCopiedProcedure.Name,
                        ImageIndex = 2
                    };
                    // The new procedure node goes right after the target procedure node; the
                    // increment places the next pasted procedure after this one, so source order
                    // is kept.
                    _NodeProgram.Nodes.Insert(_InsertIndex + 1, _ProcedureNode);
                    _InsertIndex++;
                    // Robtargets for this procedure are looked up in the task that owns the source
                    // procedure, which may differ from the destination task.
                    RsTask _NodeTask = (_RsNodeProcdure as RsPathProcedure).Parent as RsTask;
                    // The first entry fills the empty new procedure; the recursive call then
                    // pastes the remaining entries after it, skipping the first and using the
                    // copies as they are.
                    CreateFirstStrokeinEmptyProc(_ProcedureNode, _CopiedProc[_RsCopiedProcedure], _NodeTask);
                    CreateNewNodeInBrowser(_ProcedureNode, _CopiedProc[_RsCopiedProcedure], _NodeTask, true);
                }
            }

            NodeStroke _NewStrokeNode;
            NodeSupportInstructions _NewSupportInstructionNode;
            // The browser control supplies the image list used for support-instruction nodes.
            PpBrowser PpBrowser = PaintAddin.BrowserToolWindow.Control.Controls[0] as PpBrowser;
            PaintInstructionNode _NewInstructionNode;

            if (copiedInstructions.GetType() == typeof(Dictionary<string, IList<RsInstruction>>))
            {
                // Only the top-level paste makes copies here; the recursive procedure paste passes
                // instructions already copied by CreateNewStrokeCollection.
                Dictionary<string, IList<RsInstruction>> _CreatedInstructions = IsProcedureCopy == true ? copiedInstructions as Dictionary<string, IList<RsInstruction>> : CreateNewStrokeCollection(copiedInstructions);
                PaintInstructionNode newStrokeNode = (node is NodeProcedure || node is NodeSetBrush || node is NodePaintL) ? null : node;
                NodeProcedure nodeProcedure = node as NodeProcedure;
                NodeSetBrush nodeSetBrush = node as NodeSetBrush;
                NodePaintL nodePaintL = node as NodePaintL;
                string _InsModuleName = null;
                bool _InstructionDraging = false;
                int _InsertIndex = -1;
                RsInstruction InsInstruction = null;
                // When pasting onto a procedure, its last stroke or support group becomes the
                // anchor, so new groups and instructions go after it.
                if (nodeProcedure != null)
                {
                    if (nodeProcedure.LastNode is NodeStroke)
                    {
                        newStrokeNode = nodeProcedure.LastNode as NodeStroke;
                    }
                    else if (nodeProcedure.LastNode is NodeSupportInstructions)
                    {
                        newStrokeNode = nodeProcedure.LastNode as NodeSupportInstructions;
                    }
                }
                if (newStrokeNode == null)
                {
                    if (nodeSetBrush != null)
                    {
                        newStrokeNode = nodeSetBrush.PaintStrokeNode as NodeStroke;
                        _InstructionDraging = true;
                        _InsertIndex = nodeSetBrush.Index;
                    }
                    else if (nodePaintL != null)
                    {
                        newStrokeNode = nodePaintL.PaintStrokeNode as NodeStroke;
                        _InstructionDraging = true;
                        _InsertIndex = nodePaintL.Index;
                    }
                    else
                    {
                        //whether it is copy paste or drag drop paste, if there is no procedure in newmodule!
                        CreateFirstStrokeinEmptyProc(nodeProcedure, _CreatedInstructions);
                        return;
                    }
                }
                // The anchor's last instruction becomes the insertion point, so pasted
                // instructions follow it in the procedure; when it stays null the first
                // instruction is appended at the procedure's end.
                if (newStrokeNode.LastNode != null)
                {
                    GetLastInstruction(newStrokeNode, out InsInstruction);
                }

                // The anchor's procedure node, its RsProcedure, task and module are the
                // destination for instructions, tree nodes and robtargets.
                NodeProcedure _InsertedNodeProcedure = newStrokeNode.ProcedureNode as NodeProcedure;
                RsPathProcedure procedure = _InsertedNodeProcedure.RsProcedure;
                RsTask _InsRsTask = procedure.Parent as RsTask;
                _InsModuleName = procedure.ModuleName;
                int _StrokeInsertIndex = newStrokeNode.Index;
                if (_InstructionDraging == true)
                {
                    if (nodeSetBrush != null)
                        InsInstruction = (nodeSetBrush).RsInstruction;
                    else if (nodePaintL != null)
                        InsInstruction = nodePaintL.RsInstruction;
                }

                foreach (var item in _CreatedInstructions)
                {
                    if (IsProcedureCopy == true)
                    {
                        // KeyValuePair equality compares key and list reference, so only the first
                        // entry matches and is skipped, since CreateFirstStrokeinEmptyProc already
                        // placed it.
                        if (_CreatedInstructions.FirstOrDefault().Equals(item))
                            continue;
                    }
                    _NewStrokeNode = null;
                    _NewSupportInstructionNode = null;
                    // A real key is the UID of the source group node, whose Type decides whether a
                    // new stroke or support group is created.
                    if (item.Key != "DummyUID")
                    {
                        PaintInstructionNode nodeitem = Common.Helper.GetNodeFromUniqueId(item.Key.ToString());
                        if (nodeitem.Type == InstructionType.PaintStroke)
                        {
                            // The stroke name counts from GetLastPaintLcount of the procedure
                            // node: a count of 3 gives PaintStroke_4.
                            _NewStrokeNode = new NodeStroke { UID = Guid.NewGuid().ToString(), Text = new StringBuilder().AppendFormat("PaintStroke_{0}", (Common.Helper.GetLastPaintLcount(newStrokeNode.ProcedureNode) + 1).ToString()).ToString(), ImageIndex = 8 };
                            // Each new group goes after the previous one: three copied strokes
                            // after an anchor at index 2 land at 3, 4 and 5.
                            _InsertedNodeProcedure.Nodes.Insert(_StrokeInsertIndex + 1, _NewStrokeNode);
                            _StrokeInsertIndex++;
                        }
                        else if (nodeitem.Type == InstructionType.SupportInst)
                        {
                            _NewSupportInstructionNode = new NodeSupportInstructions { UID = Guid.NewGuid().ToString(), Text = "Support Instructions", ImageIndex = PpBrowser.tv.ImageList.Images.IndexOfKey("SUPPORTINST") };
                            _InsertedNodeProcedure.Nodes.Insert(_StrokeInsertIndex + 1, _NewSupportInstructionNode);
                            _StrokeInsertIndex++;
                        }
                    }
                    for (int i = 0; i < item.Value.Count; i++)
                    {
                        RsInstruction _NewInstruction = item.Value[i];
                        // Targets are resolved before the instruction is added, from whatever
                        // PaintStroke attribute it already holds; the new attribute is only set at
                        // the end of this loop.
                        CreateLocalRsTargetInModule(_InsModuleName, _InsRsTask, _NewInstruction, sourceTask);
                        // Each instruction is added after the previous one, chaining from the
                        // anchor: with anchor X and copies a, b the procedure reads X, a, b.
                        if (InsInstruction != null)
                            procedure.Instructions.Add(_NewInstruction, InsInstruction);
                        else
                            procedure.Instructions.Add(_NewInstruction);
                        InsInstruction = _NewInstruction;
                        string attributes = string.Empty;
                        if (item.Key != "DummyUID")
                        {
                            _NewInstructionNode = Common.Helper.GetNodeFromUniqueId(item.Key.ToString());
                            if (_NewInstructionNode.Type == InstructionType.PaintStroke)
                            {
                                CreateBrowerNode(_NewStrokeNode, _NewInstruction);
                                // The PaintStroke attribute has the form
                                // "stroke@procedure@module", for example
                                // "PaintStroke_4@Path_10@ModB"; CreateLocalRsTargetInModule takes
                                // its last part as the instruction's module. Support instructions
                                // get an empty value.
                                attributes = new StringBuilder().AppendFormat("{0}@{1}@{2}", _NewStrokeNode.Text, procedure.Name, _InsModuleName).ToString();
                            }
                            else if (_NewInstructionNode.Type == InstructionType.SupportInst)
                            {
                                CreateBrowerNode(_NewSupportInstructionNode, _NewInstruction);
                            }
                        }
                        else
                        {

                            // Loose instructions go into the anchor node itself; when a position
                            // is known it advances so they keep their order, while -1 means
                            // append.
                            CreateBrowerNode(newStrokeNode, _NewInstruction, _InsertIndex);
                            if (_InsertIndex != -1)
                            {
                                _InsertIndex++;
                            }
                            attributes = new StringBuilder().AppendFormat("{0}@{1}@{2}", newStrokeNode.Text, procedure.Name, _InsModuleName).ToString();
                        }
                        _NewInstruction.Attributes.Add("PaintStroke", attributes);
                    }
                }
            }
        }

        /// <summary>
        /// Gives a pasted move instruction a robtarget in the destination module. Instructions from
        /// another module, or from the same module when the controllers are not the same, get a new
        /// or copied robtarget; the same module on the same controller keeps the existing target.
        /// Other instruction types are ignored.
        /// </summary>
        static void CreateLocalRsTargetInModule(string newModuleName, RsTask destinationTask, RsInstruction instruction, RsTask sourceTask = null)
        {
            // Exact type match, so subclasses of RsMoveInstruction are skipped.
            if (instruction.GetType() == typeof(RsMoveInstruction))
            {
                RsMoveInstruction moveInstruction = instruction as RsMoveInstruction;
                string _Info = null;
                string insModuleName = null;
                if (moveInstruction.Attributes.TryGetValue("PaintStroke", out _Info))
                {
                    // Without the attribute insModuleName stays null, which passes both tests
                    // below and is handled as a different module.
                    insModuleName = _Info.Split('@').LastOrDefault();
                }
                // Lookups use the source task when one is given, so procedure copies find targets
                // in the task they came from.
                RsTask _RsTask = sourceTask != null ? sourceTask : destinationTask;
                // Example: attribute "PaintStroke_2@Path_10@ModA" pasted into ModB yields ModA,
                // which differs from ModB and takes this branch.
                if (insModuleName != string.Empty && insModuleName != newModuleName)
                {
                    string strToPoint = moveInstruction.InstructionArguments["ToPoint"].Value.ToString();
                    IEnumerable<RsRobTarget> _Targets = _RsTask.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>();
                    // Only a robtarget with the ToPoint name in the source module counts; a
                    // same-named one in another module is ignored.
                    RsRobTarget _RsRobTarget = _Targets.Where(target => target.ModuleName == insModuleName).Where(target1 => target1.Name == strToPoint).FirstOrDefault();

                    if (object.ReferenceEquals(_RsRobTarget, null))
                    {
                        // Single requires exactly one wobj0 declaration in the lookup task; none
                        // or several throw InvalidOperationException.
                        RsWorkObject srcWorkObject = _RsTask.FindDataDeclarationsByType("wobjdata").Cast<RsWorkObject>().Where(wo => wo.Name == "wobj0").Single();

                        // With no source robtarget, a local one of the same name is declared in
                        // the destination module with default data and bound to wobj0, so the
                        // instruction's ToPoint resolves there.
                        RsRobTarget _RsNewRobTarget = new RsRobTarget();
                        _RsNewRobTarget.Name = strToPoint;
                        _RsNewRobTarget.Local = true;
                        _RsNewRobTarget.ModuleName = newModuleName;
                        RsTarget target = new RsTarget(srcWorkObject, _RsNewRobTarget);
                        target.Name = strToPoint;
                        RsTarget target1 = target;
                        destinationTask.DataDeclarations.Add(target1.RobTarget);
                        destinationTask.Targets.Add(target1);
                        instruction.InstructionArguments["ToPoint"].Value = strToPoint;

                    }
                    else
                    {
                        RsTarget _RsTarget = _RsTask.Targets.Where(target => target.RobTarget == _RsRobTarget).FirstOrDefault();
                        // Within one task the source target's work object is kept; across tasks
                        // the destination's wobj0 is used.
                        RsWorkObject _RsWorkObject = sourceTask == null ? _RsTarget.WorkObject : destinationTask.FindDataDeclarationsByType("wobjdata").Cast<RsWorkObject>().Where(wo => wo.Name == "wobj0").Single();

                        RsRobTarget copiedRobTarget = _RsRobTarget.Copy() as RsRobTarget;
                        copiedRobTarget.ModuleName = newModuleName;
                        // Checks whether the destination module already declares this name; if it
                        // does, GetValidRapidName builds a free name from it with "_", and ToPoint
                        // is updated to match.
                        string newCopiedRobTargetName1 = destinationTask.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>().Where(target => target.ModuleName == newModuleName).Select(target1 => target1.Name).Where(tName => tName == copiedRobTarget.Name).SingleOrDefault();
                        if (newCopiedRobTargetName1 != null)
                        {
                            string newCopiedRobTargetName = destinationTask.GetValidRapidName(copiedRobTarget.Name, "_", 1);
                            copiedRobTarget.Name = newCopiedRobTargetName;
                            instruction.InstructionArguments["ToPoint"].Value = newCopiedRobTargetName;
                        }
                        // The copy is declared in the destination task and wrapped in an RsTarget
                        // of the same name, so it also appears among the task's targets.
                        destinationTask.DataDeclarations.Add(copiedRobTarget);
                        RsTarget target = new RsTarget(_RsWorkObject, copiedRobTarget);
                        target.Name = copiedRobTarget.Name;
                        destinationTask.Targets.Add(target);

                    }
                }
                else if (insModuleName != string.Empty && insModuleName == newModuleName && !CheckForController())
                {
                    string strToPoint = moveInstruction.InstructionArguments["ToPoint"].Value.ToString();
                    IEnumerable<RsRobTarget> _Targets = _RsTask.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>();
                    RsRobTarget _RsRobTarget = _Targets.Where(target => target.ModuleName == insModuleName).Where(target1 => target1.Name == strToPoint).FirstOrDefault();

                    if (object.ReferenceEquals(_RsRobTarget, null))
                    {
                        RsWorkObject srcWorkObject = _RsTask.FindDataDeclarationsByType("wobjdata").Cast<RsWorkObject>().Where(wo => wo.Name == "wobj0").Single();

                        RsRobTarget _RsNewRobTarget = new RsRobTarget();
                        _RsNewRobTarget.Name = strToPoint;
                        _RsNewRobTarget.Local = true;
                            _RsNewRobTarget.ModuleName = newModuleName;

                        RsTarget target = new RsTarget(srcWorkObject, _RsNewRobTarget);
                        target.Name = strToPoint;
                        RsTarget target1 = target;
                        destinationTask.DataDeclarations.Add(target1.RobTarget);
                        destinationTask.Targets.Add(target1);
                        instruction.InstructionArguments["ToPoint"].Value = strToPoint;

                    }
                    else
                    {
                        RsTarget _RsTarget = _RsTask.Targets.Where(target => target.RobTarget == _RsRobTarget).FirstOrDefault();
                        RsWorkObject _RsWorkObject = sourceTask == null ? _RsTarget.WorkObject : destinationTask.FindDataDeclarationsByType("wobjdata").Cast<RsWorkObject>().Where(wo => wo.Name == "wobj0").Single();

                        RsRobTarget copiedRobTarget = _RsRobTarget.Copy() as RsRobTarget;
                        copiedRobTarget.ModuleName = newModuleName;
                        string newCopiedRobTargetName1 = destinationTask.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>().Where(target => target.ModuleName == newModuleName).Select(target1 => target1.Name).Where(tName => tName == copiedRobTarget.Name).SingleOrDefault();
                        if (newCopiedRobTargetName1 != null)
                        {
                            string newCopiedRobTargetName = destinationTask.GetValidRapidName(copiedRobTarget.Name, "_", 1);
                            copiedRobTarget.Name = newCopiedRobTargetName;
                            instruction.InstructionArguments["ToPoint"].Value = newCopiedRobTargetName;
                        }
                        destinationTask.DataDeclarations.Add(copiedRobTarget);
                        RsTarget target = new RsTarget(_RsWorkObject, copiedRobTarget);
                        target.Name = copiedRobTarget.Name;
                        destinationTask.Targets.Add(target);

                    }

                }
            }
        }
        /// <summary>
        /// True only when both recorded controller names are non-empty and equal; a null or empty
        /// name counts as a different controller.
        /// </summary>
        private static bool CheckForController()
        {
            if (PaintAddin.copiedControllerName != null && PaintAddin.copiedControllerName != string.Empty && PaintAddin.pastingControllername != null && PaintAddin.pastingControllername != string.Empty)
            {
                if (PaintAddin.copiedControllerName == PaintAddin.pastingControllername)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;

        }

        /// <summary>
        /// Fills a procedure node from the first dictionary entry only and then returns, leaving
        /// the rest to CreateNewNodeInBrowser, which skips that entry under IsProcedureCopy. The
        /// group node is appended to the procedure node and the instructions to the end of its
        /// RsProcedure.
        /// </summary>
        static void CreateFirstStrokeinEmptyProc(PaintInstructionNode node, Dictionary<string, IList<RsInstruction>> CreatedInstructions, RsTask sourceTask = null)
        {
            NodeProcedure nodeProcedure = node as NodeProcedure;
            PaintSystemNode _NodeController = nodeProcedure.ControllerNode;
            PaintInstructionNode _NewStrokeNode = null;
            PpBrowser PpBrowser = PaintAddin.BrowserToolWindow.Control.Controls[0] as PpBrowser;

            if (nodeProcedure == null)
                return;

            foreach (var item in CreatedInstructions)
            {
                // A DummyUID entry gets no group node, so CreateBrowerNode receives null and adds
                // no tree nodes, while the instructions still go into the procedure.
                if (item.Key != "DummyUID")
                {
                    PaintInstructionNode item1 = Common.Helper.GetNodeFromUniqueId(item.Key.ToString());
                    if (item1 != null)
                    {
                        if (item1.Type == InstructionType.PaintStroke)
                        {
                            // Numbered as in the main paste: a count of 0 gives PaintStroke_1.
                            _NewStrokeNode = new NodeStroke { UID = Guid.NewGuid().ToString(), Text = new StringBuilder().AppendFormat("PaintStroke_{0}", (Common.Helper.GetLastPaintLcount(nodeProcedure) + 1)).ToString(), ImageIndex = 8 };
                            nodeProcedure.Nodes.Add(_NewStrokeNode);
                        }
                        else if (item1.Type == InstructionType.SupportInst)
                        {
                            _NewStrokeNode = new NodeSupportInstructions { UID = Guid.NewGuid().ToString(), Text = "Support Instructions", ImageIndex = PpBrowser.tv.ImageList.Images.IndexOfKey("SUPPORTINST") };
                            nodeProcedure.Nodes.Add(_NewStrokeNode);
                        }
                    }
                }

                for (int i = 0; i < item.Value.Count; i++)
                {
                    RsInstruction newInstruction = item.Value[i];
                    CreateLocalRsTargetInModule(nodeProcedure.RsProcedure.ModuleName, nodeProcedure.RsProcedure.Parent as RsTask, newInstruction, sourceTask);
                    nodeProcedure.RsProcedure.Instructions.Add(newInstruction);
                    CreateBrowerNode(_NewStrokeNode, newInstruction);
                }
                return;
            }
        }

        /// <summary>
        /// Builds the tree node for one instruction under newStrokeNode, chosen by exact type and
        /// instruction name; names not listed produce no node. InsertIndex -1 appends, and any
        /// other value inserts just after that child index.
        /// </summary>
        static void CreateBrowerNode(PaintInstructionNode newStrokeNode, RsInstruction instruction, int InsertIndex = -1)
        {
            if (newStrokeNode == null)
                return;
            if (instruction.GetType() == typeof(RsMoveInstruction))
            {
                RsMoveInstruction moveInstruction = instruction as RsMoveInstruction;
                switch (moveInstruction.Name)
                {
                    case "PaintL":
                    case "PaintC":
                    case "PaintLDO":
                        {
                            // Speed, zone and work object come from the fixed argument positions
                            // 2, 3 and 5, so the instruction must have that argument layout.
                            NodePaintL paintLNode = new NodePaintL
                            {
                                RsInstruction = moveInstruction,
                                Tool = moveInstruction.GetToolArgument().Value,
                                Speed = moveInstruction.InstructionArguments[2].Value,
                                Zone = moveInstruction.InstructionArguments[3].Value,
                                WorkObject = moveInstruction.InstructionArguments[5].Value,
                                Text = moveInstruction.GetToPointArgument().Value
                            };
                            // PaintC gets the circular icon; PaintL and PaintLDO get the linear
                            // one.
                            if (moveInstruction.DisplayName.StartsWith("PaintC"))
                            {
                                paintLNode.ImageKey = "CIRCULARTARGETS";
                                paintLNode.SelectedImageKey = "CIRCULARTARGETS";
                            }
                            else
                            {
                                paintLNode.ImageKey = "TARGETS";
                                paintLNode.SelectedImageKey = "TARGETS";
                            }

                            // Under a stroke the node is placed by InsertIndex; when newStrokeNode
                            // is itself a child of a stroke, the node goes right after it, or at
                            // the end if it is the last child. In any other case no paint node is
                            // added.
                            if (newStrokeNode is NodeStroke)
                            {
                                if (InsertIndex == -1)
                                {
                                    newStrokeNode.Nodes.Add(paintLNode);
                                }
                                else
                                {
                                    newStrokeNode.Nodes.Insert(InsertIndex + 1, paintLNode);
                                }
                            }
                            else if (newStrokeNode.Parent as NodeStroke != null)
                            {
                                NodeStroke strokeNode = newStrokeNode.Parent as NodeStroke;
                                if (newStrokeNode.Index == strokeNode.Nodes.Count - 1)
                                {
                                    strokeNode.Nodes.Add(paintLNode);
                                }
                                else
                                {
                                    strokeNode.Nodes.Insert(newStrokeNode.Index + 1, paintLNode);
                                }
                            }

                        }
                        break;
                    case "MoveL":
                        {
                            NodeMove moveNodeL = new NodeMove();
                            moveNodeL.Text = moveInstruction.DisplayName;
                            moveNodeL.ImageKey = "TARGETS";
                            moveNodeL.SelectedImageKey = "TARGETS";
                            moveNodeL.UID = moveInstruction.UniqueId;
                            moveNodeL.RsInstruction = moveInstruction;
                            // Move nodes take the instruction's UniqueId as UID and register
                            // through AddNodeInHash; the paint nodes above do neither here.
                            moveNodeL.AddNodeInHash();
                            if (InsertIndex == -1)
                            {
                                newStrokeNode.Nodes.Add(moveNodeL);
                            }
                            else
                            {
                                newStrokeNode.Nodes.Insert(InsertIndex + 1, moveNodeL);
                            }
                        }
                        break;
                    case "MoveJ":
                    case "MoveAbsJ":
                        {
                            NodeMove moveNodeJ = new NodeMove();
                            moveNodeJ.Text = moveInstruction.DisplayName;
                            moveNodeJ.ImageKey = "JOINTTARGETS";
                            moveNodeJ.SelectedImageKey = "JOINTTARGETS";
                            moveNodeJ.UID = moveInstruction.UniqueId;
                            moveNodeJ.RsInstruction = moveInstruction;
                            moveNodeJ.AddNodeInHash();
                            if (InsertIndex == -1)
                            {
                                newStrokeNode.Nodes.Add(moveNodeJ);
                            }
                            else
                            {
                                newStrokeNode.Nodes.Insert(InsertIndex + 1, moveNodeJ);
                            }
                        }
                        break;
                    case "MoveC":
                        {
                            NodeMove moveNodeC = new NodeMove();
                            moveNodeC.Text = moveInstruction.DisplayName;
                            moveNodeC.ImageKey = "CIRCULARTARGETS";
                            moveNodeC.SelectedImageKey = "CIRCULARTARGETS";
                            moveNodeC.UID = moveInstruction.UniqueId;
                            moveNodeC.RsInstruction = moveInstruction;
                            moveNodeC.AddNodeInHash();
                            if (InsertIndex == -1)
                            {
                                newStrokeNode.Nodes.Add(moveNodeC);
                            }
                            else
                            {
                                newStrokeNode.Nodes.Insert(InsertIndex + 1, moveNodeC);
                            }
                        }
                        break;
                }
            }
            else if (instruction.GetType() == typeof(RsActionInstruction))
            {
                RsActionInstruction actionInstruction = instruction as RsActionInstruction;
                switch (actionInstruction.Name)
                {
                    case "SetBrush":
                        NodeSetBrush setBrushNode = new NodeSetBrush
                        {
                            RsInstruction = actionInstruction,
                            ImageIndex = 7
                        };

                        RsInstructionArgument[] allArgs = actionInstruction.InstructionArguments.ToArray();
                        // The SetBrush instruction needs at least five arguments; an empty fifth
                        // one sets ApplicatorNumber to -99.
                        if (allArgs[4].Value == string.Empty)
                        {
                            setBrushNode.ApplicatorNumber = -99;
                        }
                        setBrushNode.Text = actionInstruction.DisplayName;
                        if (InsertIndex == -1)
                        {
                            newStrokeNode.Nodes.Add(setBrushNode);
                        }
                        else
                        {
                            newStrokeNode.Nodes.Insert(InsertIndex + 1, setBrushNode);
                        }
                        break;
                    case "ActUnit":
                    case "DeactUnit":
                    case "WaitWObj":
                    case "DropWObj":
                    case "SetDO":
                    case "ConvSync":
                        // These action instructions share one node type and the SETBRUSH icon, and
                        // register through AddNodeInHash like the move nodes.
                        NodeAction nodeAction = new NodeAction();
                        nodeAction.ImageKey = "SETBRUSH";
                        nodeAction.SelectedImageKey = "SETBRUSH";
                        nodeAction.Text = actionInstruction.DisplayName;
                        nodeAction.UID = actionInstruction.UniqueId;
                        nodeAction.RsInstruction = actionInstruction;
                        nodeAction.AddNodeInHash();
                        if (InsertIndex == -1)
                        {
                            newStrokeNode.Nodes.Add(nodeAction);
                        }
                        else
                        {
                            newStrokeNode.Nodes.Insert(InsertIndex + 1, nodeAction);
                        }
                        break;
                }
            }
        }
    }
}
