/*
 * Abstract base for the nodes of a paint-path tree browser. Each node mirrors a paint program
 * object: it holds that object and refreshes its label and tooltip from it. One static collection,
 * keyed by each node's UID, lets any node be found by UID or by label text. AddNodeInHash
 * registers a node, Remove and RemoveNodeFromHash drop it, and DeInitailizeInstructionBase empties
 * the whole collection. Helper properties climb a fixed number of Parent steps, chosen by the
 * concrete node type, to reach a controller, task, program, procedure or stroke ancestor.
 * Context-menu code maps the selected nodes to station object types, then either builds a popup
 * through overridable factories or shows the menu the environment has registered for those types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using global::RobotStudio.API.Internal;

using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Subclasses supply UID and the wrapped paint object behind RefBaseObject. The base class
    /// reads both but never sets them.
    /// </summary>
    public abstract class PaintInstructionNode : WpfTreeNode
    {
        #region Member Variables
        /// <summary>
        /// One instance is shared by every node in the process. InstructionCollection,
        /// PaintNodeCollection, AddNodeInHash and RemoveNodeFromHash create it lazily.
        /// DeInitailizeInstructionBase only empties it and never sets it back to null.
        /// </summary>
        private static PaintNodeDataCollection _collectionAllPaintInstructions = null; //store the UID and its related node

        /// <summary>
        /// Key for the shared collection. AddNodeInHash skips registration while this is null, and
        /// FindPaintNode treats a null or empty key as not found.
        /// </summary>
        internal abstract string UID
        {
            get;
        }
        /// <summary>
        /// Protected so subclasses can set the key directly. Unlike Droppable, Draggable and
        /// LeafNode, the TreeNodeImageKey setter raises no property-change notification.
        /// </summary>
        protected string m_treeNodeImageKey;
        public string TreeNodeImageKey
        {
            get
            {
                return m_treeNodeImageKey;
            }
            set
            {
                m_treeNodeImageKey = value;
            }
        }
        /// <summary>
        /// The base returns null, so the visibility toggle, save-as-library and disconnect-library
        /// menu handlers do nothing for node types that do not override this.
        /// </summary>
        public virtual ProjectObject RsObject //RobStudio proejct object
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Stored as object and cast when read, so RefBaseObject yields null whenever the stored
        /// value is not a PaintProjectObject.
        /// </summary>
        protected object _refObject;
        private bool _isDraggable;
        private bool _isDroppable;
        private bool _isLeafNode;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves Text unset until a subclass assigns RefBaseObject or Text itself.
        /// </summary>
        protected PaintInstructionNode()
        {

        }

        /// <summary>
        /// Takes only the object's Name for the label and does not keep the object, so
        /// RefBaseObject stays null until it is assigned.
        /// </summary>
        public PaintInstructionNode(PaintProjectObject paintObject)
        {
            this.Text = paintObject.Name;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Assigning a value also runs UpdateTreeNode, so the label switches at once to the new
        /// object's ToString. Assigning null keeps the old label, because UpdateTreeNodeText
        /// returns early when the object is missing.
        /// </summary>
        internal virtual PaintProjectObject RefBaseObject
        {
            get
            {
                return _refObject as PaintProjectObject;
            }
            set
            {
                _refObject = value;
                this.UpdateTreeNode();
            }
        }

        /// <summary>
        /// Each drag/drop flag setter raises a property-change notification named after the flag.
        /// InitDragDropProperties bypasses these setters.
        /// </summary>
        internal bool Droppable
        {
            get
            {
                return _isDroppable;
            }
            set
            {
                _isDroppable = value;
                base.OnPropertyChanged("Droppable");
            }
        }

        internal bool LeafNode
        {
            get
            {
                return _isLeafNode;
            }
            set
            {
                _isLeafNode = value;
                // The notification is raised under the name IsLeafNode rather than LeafNode, so
                // anything listening must use that name.
                base.OnPropertyChanged("IsLeafNode");
            }
        }

        internal bool Draggable
        {
            get
            {
                return _isDraggable;
            }
            set
            {
                _isDraggable = value;
                base.OnPropertyChanged("Draggable");
            }
        }
        #endregion

        #region Virtuals / Overrides
        /// <summary>
        /// The base step only resets the drag/drop flags. Neither constructor here calls Init, so
        /// it runs only when a subclass or caller invokes it.
        /// </summary>
        protected virtual void Init()
        {
            InitDragDropProperties();
        }

        /// <summary>
        /// Writes the backing fields directly, so all three flags become false without firing any
        /// change notification.
        /// </summary>
        protected virtual void InitDragDropProperties()
        {
            this._isDroppable = false;
            this._isDraggable = false;
            this._isLeafNode = false;
        }

        /// <summary>
        /// The base refreshes only the label. Tooltip and image each need their own Update call
        /// after this.
        /// </summary>
        public virtual void UpdateTreeNode() //called when the underlying instruction changes
        {
            this.UpdateTreeNodeText();
        }

        /// <summary>
        /// The label becomes the wrapped object's ToString. With no wrapped object the current
        /// label stays as it is.
        /// </summary>
        public virtual void UpdateTreeNodeText()
        { //set the instruction label
            if (this.RefBaseObject == null)
                return;

            this.Text = this.RefBaseObject.ToString();
        }

        /// <summary>
        /// Copies the current label, so call it after UpdateTreeNodeText if the tooltip should
        /// match the refreshed text.
        /// </summary>
        public virtual void UpdateToolTipText()
        {
            this.ToolTip = this.Text;
        }

        public virtual void UpdateTreeNodeImage()
        {
        }

        public virtual void UpdateDataToUI(bool includeChildNodes)
        { //refresh the data to the UI, can be called when RAPID is uploaded when the containing module/instruction is changed etc
        }


        private void UpdateTreeNode(object sender, ChangeDataEventArgs changedDataArgs)
        {
        }

        /// <summary>
        /// A null label counts as a cancelled edit and is accepted. An empty string is rejected and
        /// errorMsg gets the localized message. Whitespace-only text such as "  " passes this
        /// check.
        /// </summary>
        private bool CheckLabelEdit(string newLabel, out string errorMsg)
        {
            errorMsg = string.Empty;

            if (newLabel == null) //user canceled the edit
                return true;

            if (newLabel == string.Empty)
            {
                errorMsg = ResManager.GetString("MSG_EMPTY_NAME");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the tooltip in one of two shapes, depending on whether the path browser is in
        /// target selection mode. Any exception is logged and the previous tooltip is kept.
        /// </summary>
        internal void UpdateMoveInstructionToolTipText(PaintMoveInstruction refMoveInst)
        {
            try
            {
                string toolTipText = string.Empty;

                // Instruction mode: the instruction name plus its formatted arguments, followed by
                // one extra line per warning.
                if (!UIManager.Instance.paintPathBrowser.IsTargetSelectionMode)
                {
                    if (refMoveInst.MoveInstruction != null)
                    {
                        if (refMoveInst.MoveInstruction is RsInstruction rsInstruction)
                        {

                            toolTipText = rsInstruction.Name;
                            // The tooltip is assigned only inside this block, so an instruction
                            // without arguments keeps whatever tooltip it had before.
                            if (rsInstruction.InstructionArguments != null)
                            {
                                toolTipText += " " + ArgumentListFormatter.GetFormattedArgumentList(rsInstruction, null);

                                // Adds at most one reachability line. Any state other than the two
                                // unreachable ones adds nothing.
                                switch (refMoveInst.MoveInstruction.Reachable)
                                {
                                    case ReachabilityState.UnreachableWithCurrentConfig:
                                        toolTipText += System.Environment.NewLine + ResManager.GetString("TOOL_TIP_TARGET_UNREACHABLE_WITH_CURRENT_CONFIG");
                                        break;
                                    case ReachabilityState.Unreachable:
                                        toolTipText += System.Environment.NewLine + ResManager.GetString("TOOL_TIP_TARGET_UNREACHABLE");
                                        break;
                                    default:
                                        break;
                                }

                                // The paint move instruction reports module and work-object status
                                // through out parameters. A true isModule adds a line formatted
                                // with moduleName, and a non-null wobjName adds a line formatted
                                // with that name. Example: a reachable instruction with isModule
                                // false and wobjName null gives just "<name> <arguments>" on one
                                // line.
                                refMoveInst.GetConfigurationAndModuleStatus(out var isModule, out var moduleName, out var wobjName);

                                if (isModule)
                                {
                                    toolTipText += System.Environment.NewLine + string.Format(ResManager.GetString("TOOLTIP_DIFFERENT_MODULE"), moduleName);
                                }

                                if (wobjName != null)
                                {
                                    toolTipText += System.Environment.NewLine + string.Format(ResManager.GetString("WORKOBJECT_NOT_FOUND"), wobjName);
                                }

                                ToolTip = toolTipText;
                            }
                        }
                    }
                }
                else
                {
                    // Target selection mode: the tooltip describes the instruction's target
                    // instead of the instruction.
                    if (refMoveInst.TargetObject != null)
                    {
                        RsTarget target = refMoveInst.TargetObject.Target;
                        if (target != null)
                        {
                            // When either the robtarget or the work object is missing, toolTipText
                            // stays empty, and the tooltip is cleared at the assignment below.
                            if (target.RobTarget != null && target.WorkObject != null)
                            {
                                ProjectObject path = target.Parent;
                                RsRobTarget rt = target.RobTarget;
                                RsWorkObject wobj = target.WorkObject;

                                if (rt != null && wobj != null)
                                {
                                    // Example: a local target "Target_10" whose robtarget parent
                                    // text is "T_ROB1", in module "Module1" and named "Target_10",
                                    // gives "LOCAL Target_10 <T_ROB1/Module1/Target_10". A
                                    // non-local target has no prefix.
                                    string local = (((RsDataDeclaration)rt).Local) ? "LOCAL " : string.Empty;
                                    toolTipText = string.Format("{0}{1} <{2}/{3}/{4}", local, target.Name, Convert.ToString(rt.Parent), ((RsDataDeclaration)rt).ModuleName, rt.Name);
                                    // When the work object's name is "wobj0" (ignoring case), only
                                    // that name is appended, giving "..., wobj0>". Any other work
                                    // object is appended as parent/module/name, for example ",
                                    // T_ROB1/Module1/wobjA>".
                                    if (string.Compare(wobj.Name, "wobj0", StringComparison.OrdinalIgnoreCase) == 0)
                                        toolTipText += string.Format(", {0}>", wobj.Name);
                                    else
                                        toolTipText += string.Format(", {0}/{1}/{2}>", wobj.Parent.ToString(), ((RsDataDeclaration)wobj).ModuleName, wobj.Name);
                                }
                                else
                                {
                                    toolTipText = (string.IsNullOrEmpty(path.DisplayName) ? string.Empty : path.DisplayName) + "/";
                                    toolTipText += target.DisplayName;
                                }
                            }

                            this.ToolTip = toolTipText;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here, so a failure in a resource lookup or argument
                // formatting leaves the tooltip unchanged.
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Overridable hook for validating a label after editing. The base applies only the general
        /// empty-name rule, so overrides can add their own checks once this returns true. errorMsg
        /// stays empty on success.
        /// </summary>
        public virtual bool CheckAfterLabelEdit(string newLabel, out string errorMsg)
        {
            if (CheckLabelEdit(newLabel, out errorMsg))
            { //general check is positive
                return true;
            }

            return false;
        }
        #endregion
        #region static Methods

        /// <summary>
        /// Returns the shared collection and creates it on first use. It returns the same instance
        /// as PaintNodeCollection.
        /// </summary>
        internal static PaintNodeDataCollection InstructionCollection
        {
            get
            {
                if (_collectionAllPaintInstructions == null)
                {
                    _collectionAllPaintInstructions = new PaintNodeDataCollection();
                }

                return _collectionAllPaintInstructions;
            }
        }

        /// <summary>
        /// Tests only whether some entry has this node's UID as its key. It does not check that the
        /// stored node is this instance, and it reads the field without creating it.
        /// </summary>
        internal bool IsUIDExists
        {
            get
            {
                if (!(_collectionAllPaintInstructions.Contains(this.UID)))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns null for a null or empty UID, for an unknown UID, or when the collection has
        /// never been created. This lookup does not create the collection.
        /// </summary>
        internal static PaintInstructionNode FindPaintNode(string UID)
        {
            if (_collectionAllPaintInstructions != null)
            {
                if (string.IsNullOrEmpty(UID) || !_collectionAllPaintInstructions.Contains(UID))
                    return null;

                return _collectionAllPaintInstructions[UID].PaintNode;
            }

            return null;
        }

        /// <summary>
        /// Matches labels case-insensitively with the invariant culture. Several nodes can share a
        /// label, so a list is returned. The list is empty when nothing matches, and the result is
        /// null when the collection has never been created.
        /// </summary>
        internal static List<PaintInstructionNode> FindPaintNodesFromName(string name)
        {
            if (_collectionAllPaintInstructions != null)
            {
                return _collectionAllPaintInstructions.Where(item => item.PaintNode.Text.Equals(name, StringComparison.InvariantCultureIgnoreCase)).Select(item => item.PaintNode).Cast<PaintInstructionNode>().ToList();
            }

            return null;
        }

        /// <summary>
        /// The first registration under a UID wins. A later node with the same UID is not added,
        /// and the earlier entry stays in place. A node whose UID is still null is skipped.
        /// </summary>
        internal void AddNodeInHash()
        {
            if (_collectionAllPaintInstructions == null)
                _collectionAllPaintInstructions = new PaintNodeDataCollection();

            if (this.UID != null && !_collectionAllPaintInstructions.Contains(this.UID))
            {
                _collectionAllPaintInstructions.Add(new PaintNodeData(this.UID, this));
            }
        }

        /// <summary>
        /// Removes whatever entry is stored under this node's UID, even if it belongs to another
        /// node with the same UID. The collection is created first so the Contains call has
        /// something to query.
        /// </summary>
        protected void RemoveNodeFromHash()
        {
            if (_collectionAllPaintInstructions == null)
                _collectionAllPaintInstructions = new PaintNodeDataCollection();

            if (_collectionAllPaintInstructions.Contains(this.UID))
            {
                _collectionAllPaintInstructions.Remove(this.UID);
            }
        }

        /// <summary>
        /// Same lazily created instance as InstructionCollection, exposed under a second name.
        /// </summary>
        internal static PaintNodeDataCollection PaintNodeCollection
        {
            get
            {
                if (_collectionAllPaintInstructions == null)
                {
                    _collectionAllPaintInstructions = new PaintNodeDataCollection();
                }
                return _collectionAllPaintInstructions;
            }
        }

        /// <summary>
        /// Detaches the node through the base tree node first, then drops this node's own UID
        /// entry. This method does not itself remove entries registered by descendants.
        /// </summary>
        internal virtual void Remove()
        {
            base.Remove();
            RemoveNodeFromHash();
        }

        /// <summary>
        /// Hides the base Text with internal access. Reads and writes go straight to the base
        /// property, so both names share one value.
        /// </summary>
        internal new string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Static form of the instance method below, for callers that hold the parent node.
        /// </summary>
        internal static List<PaintInstructionNode> GetAllNodeByType(PaintInstructionNode node, string nodeType)
        {
            return node.GetAllNodeByType(nodeType);
        }

        /// <summary>
        /// Collects direct children of this node whose runtime type name equals nodeType. It finds
        /// them by scanning the shared collection rather than the tree's child list, so only
        /// registered nodes are returned. Stroke nodes accept only NodePaintL or NodeSetBrush,
        /// procedures only NodeStroke, and programs only NodeProcedure. Any other request on these
        /// types, or asking any node for its own type, is logged and returns null.
        /// </summary>
        internal List<PaintInstructionNode> GetAllNodeByType(string nodeType)
        {
            List<PaintInstructionNode> nodeList = null;
            try
            {
                //Exception Handling
                if (this is NodeStroke && nodeType != typeof(NodePaintL).Name && nodeType != typeof(NodeSetBrush).Name)
                    throw new HierarchyMismatch();

                if (this is NodeProcedure && nodeType != typeof(NodeStroke).Name)
                    throw new HierarchyMismatch();

                if (this is NodeProgram && nodeType != typeof(NodeProcedure).Name)
                    throw new HierarchyMismatch();

                // Applies to every node type, including those not limited above. For example, a
                // NodeMove asked for "NodeMove" returns null.
                if (this.GetType().Name == nodeType)  //child node and return type are of same type
                    throw new HierarchyMismatch();

                // The list is created on the first type match, even when that node's parent is
                // another node. So the result is null when no registered node has the type at all,
                // and an empty list when some do but none is a child. Example: a procedure with
                // two registered strokes, only one of them its own, gets a list of one.
                foreach (PaintNodeData nodeData in _collectionAllPaintInstructions)
                {
                    if (nodeData.PaintNode.GetType().Name.Equals(nodeType))
                    {
                        if (nodeList == null)
                            nodeList = new List<PaintInstructionNode>();

                        // Compared by reference, so only nodes whose parent is this exact instance
                        // count.
                        if (nodeData.PaintNode.Parent != null && (object)nodeData.PaintNode.Parent == (object)this)
                        {
                            nodeList.Add((PaintInstructionNode)nodeData.PaintNode);
                        }
                    }
                }
            }
            catch (HierarchyMismatch e)
            {
                Helper.ErrorLog(e);
                return null;
            }
            return nodeList;
        }

        #endregion

        #region Helper Properties

        /// <summary>
        /// The ancestor distance is fixed per node type. NodePaintL, NodeSetBrush, NodeStroke,
        /// NodeSupportInstructions, NodeSequence, NodeAction and NodeMove look four levels up,
        /// NodeProcedure three, NodeProgram two and NodeTask one. A missing level, or a node at
        /// that depth that is not a NodeController, gives null, as does any other node type.
        /// </summary>
        internal PaintInstructionNode ControllerNode
        {
            get
            {

                if (this is NodePaintL || this is NodeSetBrush)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null || this.Parent.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent.Parent as NodeController;
                }
                else if (this is NodeStroke || this is NodeSupportInstructions)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null || this.Parent.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent.Parent as NodeController;
                }
                else if (this is NodeSequence)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null || this.Parent.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent.Parent as NodeController;
                }
                else if (this is NodeProcedure)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent as NodeController;
                }
                else if (this is NodeProgram)
                {
                    if (this.Parent == null || this.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent as NodeController;
                }
                else if (this is NodeTask)
                {
                    if (this.Parent == null)
                        return null;
                    return this.Parent as NodeController;
                }
                else if (this is NodeAction)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null || this.Parent.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent.Parent as NodeController;
                }
                else if (this is NodeMove)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null || this.Parent.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent.Parent as NodeController;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// NodePaintL, NodeSetBrush, NodeStroke, NodeSupportInstructions, NodeSequence, NodeAction
        /// and NodeMove look three levels up, NodeProcedure two and NodeProgram one. The node found
        /// there must be a NodeTask, or the result is null. A NodeTask or NodeController asking for
        /// itself also gets null.
        /// </summary>
        internal PaintInstructionNode TaskNode
        {
            get
            {
                if (this is NodePaintL || this is NodeSetBrush)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent as NodeTask;
                }
                else if (this is NodeStroke || this is NodeSupportInstructions)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent as NodeTask;
                }
                else if (this is NodeSequence)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent as NodeTask;
                }
                else if (this is NodeProcedure)
                {
                    if (this.Parent == null || this.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent as NodeTask;
                }
                else if (this is NodeProgram)
                {
                    if (this.Parent == null)
                        return null;

                    return this.Parent as NodeTask;
                }
                else if (this is NodeAction)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent as NodeTask;
                }
                else if (this is NodeMove)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent.Parent as NodeTask;
                }
                else
                    return null;
            }
        }


        /// <summary>
        /// Leaf and stroke-level types look two levels up, a procedure looks at its parent, and a
        /// program returns itself. The result is cast only to PaintInstructionNode, so whatever
        /// paint node sits at that depth is returned, whatever its concrete type.
        /// </summary>
        internal PaintInstructionNode ProgramNode
        {
            get
            {

                if (this is NodePaintL || this is NodeSetBrush)
                {
                    if (this.Parent == null || this.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent as PaintInstructionNode;
                }
                else if (this is NodeStroke || this is NodeSupportInstructions)
                {
                    if (this.Parent == null || this.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent as PaintInstructionNode;
                }
                else if (this is NodeSequence)
                {
                    if (this.Parent == null || this.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent as PaintInstructionNode;
                }
                else if (this is NodeProcedure)
                {

                    // No null check is needed here, because the as cast already turns a missing
                    // parent into null.
                    return this.Parent as PaintInstructionNode;
                }
                else if (this is NodeProgram)
                {

                    return this;
                }
                else if (this is NodeAction)
                {
                    if (this.Parent == null || this.Parent.Parent == null || this.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent as PaintInstructionNode;
                }
                else if (this is NodeMove)
                {
                    if (this.Parent == null || this.Parent.Parent == null)
                        return null;

                    return this.Parent.Parent as PaintInstructionNode;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Every listed child type returns its direct parent, and a procedure returns itself.
        /// Programs, tasks, controllers and unknown types get null. As above, the parent is not
        /// checked to be a NodeProcedure.
        /// </summary>
        internal PaintInstructionNode ProcedureNode
        {
            get
            {

                if (this is NodePaintL || this is NodeSetBrush)
                {
                    if (this.Parent == null)
                        return null;

                    return this.Parent as PaintInstructionNode;
                }
                else if (this is NodeStroke || this is NodeSupportInstructions)
                {
                    if (this.Parent == null)
                        return null;

                    return this.Parent as PaintInstructionNode;
                }
                else if (this is NodeSequence)
                {
                    if (this.Parent == null)
                        return null;

                    return this.Parent as PaintInstructionNode;
                }
                else if (this is NodeProcedure)
                {

                    return this;
                }
                else if (this is NodeAction)
                {
                    if (this.Parent == null)
                        return null;

                    return this.Parent as PaintInstructionNode;
                }
                else if (this is NodeMove)
                {
                    if (this.Parent == null)
                        return null;

                    return this.Parent as PaintInstructionNode;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// NodePaintL, NodeSetBrush, NodeAction and NodeMove return their parent, while NodeStroke
        /// and NodeSupportInstructions return themselves. NodeAction and NodeMove also require a
        /// grandparent before returning the parent. NodeSequence and every higher-level type get
        /// null.
        /// </summary>
        internal PaintInstructionNode PaintStrokeNode
        {
            get
            {

                if (this is NodePaintL || this is NodeSetBrush)
                {
                    if (this.Parent == null)
                        return null;

                    return this.Parent as PaintInstructionNode;
                }
                else if (this is NodeStroke || this is NodeSupportInstructions)
                {

                    return this;
                }
                else if (this is NodeAction)
                {
                    if (this.Parent == null || this.Parent.Parent == null)
                        return null;

                    return this.Parent as PaintInstructionNode;
                }
                else if (this is NodeMove)
                {
                    if (this.Parent == null || this.Parent.Parent == null)
                        return null;

                    return this.Parent as PaintInstructionNode;
                }
                else
                    return null;
            }
        }
        #endregion
        /// <summary>
        /// Empties the shared collection but keeps the instance. The nodes themselves stay in
        /// whatever tree holds them, and lookups by UID or name fail until the nodes register
        /// again.
        /// </summary>
        internal static void DeInitailizeInstructionBase()
        {
            if (_collectionAllPaintInstructions != null)
                _collectionAllPaintInstructions.Clear();
        }

        #region Context Menu Events
        /// <summary>
        /// Starts an in-place rename of whatever node is selected in the path browser tree, which
        /// is not necessarily this node. Failures are logged.
        /// </summary>
        public virtual void MenuRename_Click(Object sender, EventArgs e)
        {
            try
            {
                UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree._treeView.RenameSelectedNode();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public virtual void MenuExamine_Click(object sender, EventArgs e)
        {
            UIHelper.GetCmdBarViewExamine().Execute();
        }

        /// <summary>
        /// Wraps the toggle in one undo step labelled with the menu text and the node label, for
        /// example "Visible Path_10". An exception cancels the step, and EndUndoStep still runs in
        /// finally. Only GraphicComponent objects toggle. For anything else an empty undo step is
        /// opened and closed. The menu check mark then mirrors the new visibility.
        /// </summary>
        public virtual void MenuVisible_Click(object sender, EventArgs e)
        {
            string undoString = ((ToolStripMenuItem)sender).Text + " " + this.Text;
            Project.UndoContext.BeginUndoStep(undoString);
            try
            {
                GraphicComponent graphComp = this.RsObject as GraphicComponent;
                if (graphComp != null)
                {
                    graphComp.Visible = !(graphComp.Visible);
                    (sender as ToolStripMenuItem).Checked = graphComp.Visible;
                }
            }
            catch (Exception exp)
            {
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Active);
                Helper.ErrorLog(exp);
            }
            finally
            {
                Project.UndoContext.EndUndoStep();
            }
        }

        /// <summary>
        /// Empty hook, so the menu entry does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void Menu_AdjustPositionAndOrientation(Object sender, EventArgs e)
        { }

        /// <summary>
        /// Empty hook, so the menu entry does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void Menu_ModifySprayAngle(Object sender, EventArgs e)
        { }

        public virtual void MenuCopy_Click(Object sender, EventArgs e)
        {
            UIHelper.GetCmdBarEditCopy().Execute();
        }

        /// <summary>
        /// Fetches the paste command by its ID and runs it against the current selection, not
        /// against this node.
        /// </summary>
        public virtual void MenuPaste_Click(Object sender, EventArgs e)
        {
            CommandBarButton objPaste = CommandBarButton.FromID("EditPaste");
            objPaste.Execute();
        }

        /// <summary>
        /// Order matters: the delete command runs first, then targets left unused by the selected
        /// paint objects are removed, and last the project browser is redrawn to show both changes.
        /// </summary>
        public virtual void MenuRemove_Click(Object sender, EventArgs e)
        {
            UIHelper.GetCmdBarEditDelete().Execute();
            NodeHelper.DeleteUnusedTargets(UIManager.Instance.paintPathBrowser.SelectedPaintObjects);
            UIManager.Instance.RefreshProjectBrowser();

        }

        /// <summary>
        /// The station selection is set first, so the following command, which takes no arguments,
        /// runs with this node's object selected. Nodes without a station object do nothing.
        /// </summary>
        public virtual void MenuSaveAsLibrary_Click(object sender, EventArgs e)
        {
            if (RsObject == null)
                return;

            StationHelper.SetSelectionInStation(RsObject);
            UIHelper.GetCmdBarViewSaveAsLibrary().Execute();
        }

        /// <summary>
        /// Same pattern as save-as-library: select this node's object in the station, then run the
        /// disconnect command.
        /// </summary>
        public virtual void MenuDisconnectLibrary_Click(object sender, EventArgs e)
        {
            if (RsObject == null)
                return;

            StationHelper.SetSelectionInStation(RsObject);
            UIHelper.GetCmdBarViewDisconnectLibrary().Execute();
        }
        #endregion
        /// <summary>
        /// The typeof(object) marker appears only when a NodeProgram is selected, and it routes the
        /// menu to this class's overridable factories. Otherwise the station Selection decides
        /// between a special action-instruction menu, a path-procedure menu with one entry
        /// adjusted, or the environment's menu for the collected types.
        /// </summary>
        public void ShowContextMenuStrip(System.Windows.Point location, UCWpfTree browserTreeViewObj)
        {
            List<object> selectedObjectsCollection = GetMultiSelectedObjectsType(browserTreeViewObj);
            if (selectedObjectsCollection == null)
            {
                return;
            }
            object[] types = selectedObjectsCollection.ToArray();

            // With a program selected, a single selected node gets CreateContextMenuItems, and
            // several nodes all mapping to one type get CreateContextMenuItemsMultiNodes. Mixed
            // types show no menu. Both factories return null in the base, hence the
            // null-conditional Show.
            if (types.Contains(typeof(object)))
            {
                if (browserTreeViewObj != null)
                {
                    if ((from object node in browserTreeViewObj._treeView.TreeModel.GetSelectedObjects() select node).ToList().Count == 1 && types.Count() == 1)
                    {
                        CommandBarContextPopup popup = CreateContextMenuItems(selectedObjectsCollection);
                        popup?.Show((int)location.X, (int)location.Y);
                    }
                    else if ((from object node in browserTreeViewObj._treeView.TreeModel.GetSelectedObjects() select node).ToList().Count > 1 && types.Count() == 1)
                    {
                        CommandBarContextPopup multinodePopup = CreateContextMenuItemsMultiNodes(selectedObjectsCollection);
                        multinodePopup?.Show((int)location.X, (int)location.Y);
                    }
                }
            }
            else
            {
                if (Selection.SelectedObjects.Count == 0)
                    return;

                // Both counts must equal the selection size. Every selected station object must be
                // an action instruction, and the tree must hold the same number of selected
                // NodeSetBrush nodes.
                if (Selection.SelectedObjects.OfType<RsActionInstruction>().Count() == Selection.SelectedObjects.Count && (from object node in browserTreeViewObj._treeView.TreeModel.GetSelectedObjects() select node).ToList().OfType<NodeSetBrush>().Count() == Selection.SelectedObjects.Count)
                {
                    var mnuInstructionStripNew = (CommandBarPopup)UIEnvironment.GetContextMenu("RsActionInstructionWithGfx");
                    var actionInstructionStrip = mnuInstructionStripNew.Controls.FirstOrDefault(c => c.Id.Equals("CreateActionInstructionContextMenu")) as CommandBarPopup;
                    var moveInstructionStrip = mnuInstructionStripNew.Controls.FirstOrDefault(c => c.Id.Equals("CreateMoveInstructionContextMenu")) as CommandBarPopup;
                    var manualPaintPath = mnuInstructionStripNew.Controls.FirstOrDefault(c => c.Id.Equals("Rbn_Programming_ManualPaintPath_ID")) as CommandBarButton;
                    if (actionInstructionStrip != null)
                    {
                        // A single selection gets the NoChildren mode and two or more get
                        // Disabled. Move creation below follows the same rule, and the manual path
                        // button is enabled only for zero or one selected object.
                        actionInstructionStrip.Enabled = Selection.SelectedObjects.Count > 1 ? CommandBarPopupEnableMode.Disabled : CommandBarPopupEnableMode.NoChildren;
                    }
                    if (manualPaintPath != null)
                    {
                        manualPaintPath.DefaultEnabled = Selection.SelectedObjects.Count <= 1;
                    }
                    if (moveInstructionStrip != null)
                    {
                        moveInstructionStrip.Enabled = Selection.SelectedObjects.Count > 1 ? CommandBarPopupEnableMode.Disabled : CommandBarPopupEnableMode.NoChildren;
                    }

                    mnuInstructionStripNew.Show((int)location.X, (int)location.Y);
                }
                else if (Selection.SelectedObjects.OfType<RsPathProcedure>().Any() && Selection.SelectedObjects.Count > 1)
                {
                    var actionInstructionStrip = ((CommandBarPopup)UIEnvironment.GetContextMenu(typeof(RsPathProcedure))).Controls.FirstOrDefault(c => c.Id.Equals("CreateActionInstructionContextMenu")) as CommandBarButton;
                    if (actionInstructionStrip != null)
                    {
                        actionInstructionStrip.DefaultEnabled = Selection.SelectedObjects.Count <= 1;
                    }
                    UIEnvironment.ShowContextMenu(types, (int)location.X, (int)location.Y);
                }
                else
                {
                    #region item 832 of codereview.

                    UIEnvironment.ShowContextMenu(types, (int)location.X, (int)location.Y);
                    #endregion
                }
            }



        }

        /// <summary>
        /// Without a premium license, the action-instruction and move-instruction entries of the
        /// type's menu are disabled, each with the FeatureNotAvailable reason. The action entry is
        /// looked up both as a popup and as a button, and only the cast that matches its real
        /// control type is non-null.
        /// </summary>
        private static void UpdateContextMenuBasedOnLicense(object type)
        {
            var mnuInstructionStripNew = (CommandBarPopup)UIEnvironment.GetContextMenu(type);
            var actionInstructionStrip = mnuInstructionStripNew.Controls.FirstOrDefault(c => c.Id != null && c.Id.Equals("CreateActionInstructionContextMenu")) as CommandBarPopup;
            var moveInstructionStrip = mnuInstructionStripNew.Controls.FirstOrDefault(c => c.Id != null && c.Id.Equals("CreateMoveInstructionContextMenu")) as CommandBarPopup;
            var actionInst = mnuInstructionStripNew.Controls.FirstOrDefault(c => c.Id != null && c.Id.Equals("CreateActionInstructionContextMenu")) as CommandBarButton;

            if (!UIManager.Instance.IsLicensePremium())
            {
                if (actionInstructionStrip != null)
                {
                    TabPaintingPP.SetDisableReason(actionInstructionStrip.Id, ResManager.GetString("FeatureNotAvailable"));
                    actionInstructionStrip.Enabled = CommandBarPopupEnableMode.Disabled;
                }

                if (actionInst != null)
                {
                    TabPaintingPP.SetDisableReason(actionInst.Id, ResManager.GetString("FeatureNotAvailable"));
                    actionInst.DefaultEnabled = false;
                }

                if (moveInstructionStrip != null)
                {
                    TabPaintingPP.SetDisableReason(moveInstructionStrip.Id, ResManager.GetString("FeatureNotAvailable"));
                    moveInstructionStrip.Enabled = CommandBarPopupEnableMode.Disabled;
                }
            }
        }

        /// <summary>
        /// Maps each selected tree node to the station object type its menu should come from. The
        /// list is empty, never null, when nothing is selected. Apart from NodeTask, each branch
        /// adds a type only if the list does not already hold it.
        /// </summary>
        private List<object> GetMultiSelectedObjectsType(UCWpfTree browserTree)
        {
            List<object> selectedNodesTypes = new List<Object>();
            List<object> multiSelectedNodes = (from node in browserTree._treeView.TreeModel.GetSelectedObjects() select node).ToList();
            for (int counter = 0; counter < multiSelectedNodes.Count; counter++)
            {
                object node = multiSelectedNodes[counter];
                if (node is NodeTask)
                {
                    selectedNodesTypes.Add(typeof(RsTask));
                }

                // In target selection mode the menu comes from the move instruction's target type,
                // otherwise from the instruction's own type. Nodes whose project object is not an
                // RsMoveInstruction contribute nothing.
                if (node is NodePaintL || node is NodeMove)
                {
                    RsMoveInstruction instruction = (node as PaintInstructionNode).RefBaseObject.ProjectObject as RsMoveInstruction;
                    if (instruction != null)
                    {
                        if (browserTree.IsTargetSelectionMode)
                        {
                            var target = Helper.GetTargetByInstruction(instruction);
                            if (target != null && !selectedNodesTypes.Contains(target.GetType()))
                            {
                                selectedNodesTypes.Add(target.GetType());
                            }
                        }
                        else if (!selectedNodesTypes.Contains(instruction.GetType()))
                        {
                            selectedNodesTypes.Add(instruction.GetType());
                        }
                    }
                }

                if (node is NodeSetBrush)
                {
                    var instruction = (node as PaintInstructionNode);
                    if (!selectedNodesTypes.Contains(instruction.RefBaseObject.ProjectObject.GetType()))
                    {
                        selectedNodesTypes.Add(instruction.RefBaseObject.ProjectObject.GetType());
                    }
                }

                // A stroke node contributes the type of every instruction it contains, looked up
                // by ID. An empty stroke contributes nothing.
                if (node is NodeStroke)
                {
                    NodeStroke nodeStroke = node as NodeStroke;
                    if (nodeStroke.RefPathElement.PaintStrokeContents.Count > 0)
                    {
                        for (int i = 0; i < nodeStroke.RefPathElement.PaintStrokeContents.Count; i++)
                        {
                            var rsInstruction = NodeHelper.GetRsInstruction(nodeStroke.RefPathElement.PaintStrokeContents[i].ID);
                            if (!selectedNodesTypes.Contains(rsInstruction.GetType()))
                            {
                                selectedNodesTypes.Add(rsInstruction.GetType());
                            }
                        }
                    }
                }

                if (node is NodeProcedure)
                {
                    if (!selectedNodesTypes.Contains(typeof(RsPathProcedure)))
                    {
                        selectedNodesTypes.Add(typeof(RsPathProcedure));
                    }
                }

                // A program node has no station type of its own. Plain object is used as a marker,
                // which ShowContextMenuStrip checks to pick the node's own popup factories.
                if (node is NodeProgram)
                {
                    if (!selectedNodesTypes.Contains(typeof(object)))
                    {
                        selectedNodesTypes.Add(typeof(object));
                    }
                }

                if (node is NodeAction)
                {
                    var instruction = (node as PaintInstructionNode);
                    if (!selectedNodesTypes.Contains(instruction.RefBaseObject.ProjectObject.GetType()))
                    {
                        selectedNodesTypes.Add(instruction.RefBaseObject.ProjectObject.GetType());
                    }
                }

                if (node is NodeSupportInstructions)
                {
                    NodeSupportInstructions nodeStroke = node as NodeSupportInstructions;
                    if (nodeStroke.RefPathElement.PaintStrokeContents.Count > 0)
                    {
                        for (int i = 0; i < nodeStroke.RefPathElement.PaintStrokeContents.Count; i++)
                        {
                            var rsInstruction = NodeHelper.GetRsInstruction(nodeStroke.RefPathElement.PaintStrokeContents[i].ID);
                            if (!selectedNodesTypes.Contains(rsInstruction.GetType()))
                            {
                                selectedNodesTypes.Add(rsInstruction.GetType());
                            }
                        }
                    }
                }

                if (node is NodeSequence)
                {
                    if (!selectedNodesTypes.Contains(typeof(RsPathCallInstruction)))
                    {
                        selectedNodesTypes.Add(typeof(RsPathCallInstruction));
                    }
                }

            }
            return selectedNodesTypes;
        }

        /// <summary>
        /// Factory for a single-node popup. The base returns null, so no menu is shown unless a
        /// subclass overrides it.
        /// </summary>
        internal virtual CommandBarContextPopup CreateContextMenuItems(List<object> types)
        {
            return null;
        }

        /// <summary>
        /// Factory for a popup covering several nodes of one type. The base returns null.
        /// </summary>
        internal virtual CommandBarContextPopup CreateContextMenuItemsMultiNodes(List<object> types)
        {
            return null;
        }



        /// <summary>
        /// Replaces the station selection with this node's instruction and runs the
        /// edit-instruction command. For node types other than move, paint and action nodes, the
        /// added object is null.
        /// </summary>
        internal void ModifyInstruction()
        {
            RsInstruction inst = null;


            if (this is NodeMove)
                inst = (this as NodeMove).RefMoveInst.MoveInstruction;
            else if (this is NodePaintL)
                inst = (this as NodePaintL).RefMoveInst.MoveInstruction;
            else if (this is NodeAction)
                inst = (this as NodeAction).RefActionInst.ActionInstruction;

            Selection.SelectedObjects.Clear();
            Selection.SelectedObjects.Add(inst);
            CommandBarButton cmdEdit = CommandBarButton.FromID("ToolEditInstruction");
            if (cmdEdit != null)
            {
                cmdEdit.Execute();

                // The button is reached through fixed child indexes of the tool window's control.
                // Removing the handler before adding it means repeated calls leave exactly one
                // subscription.
                System.Windows.Forms.Control ctrl = UIEnvironment.Windows["ToolControlWindow"].Control;
                if (ctrl != null)
                {
                    System.Windows.Forms.Control ctrl1 = ctrl.Controls[0].Controls[0].Controls[1];
                    if (ctrl1 != null && ctrl1 is Button)
                    {
                        ctrl1.Click -= ctrl_Click;
                        ctrl1.Click += ctrl_Click;
                    }

                }


            }
        }

        /// <summary>
        /// Reads the instruction again at click time and copies its DisplayName into the node
        /// label, so the tree shows the name as edited.
        /// </summary>
        private void ctrl_Click(object sender, EventArgs e)
        {
            RsInstruction inst = null;


            if (this is NodeMove)
                inst = (this as NodeMove).RefMoveInst.MoveInstruction;
            else if (this is NodePaintL)
                inst = (this as NodePaintL).RefMoveInst.MoveInstruction;
            else if (this is NodeAction)
                inst = (this as NodeAction).RefActionInst.ActionInstruction;

            if (inst != null)
            {
                var Name = inst.Name;
                if (this != null)
                {
                    Text = inst.DisplayName;
                }

            }

        }
    }

}
