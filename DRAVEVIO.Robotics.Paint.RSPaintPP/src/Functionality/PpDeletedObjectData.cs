/*
 * Records a browser tree node that was removed, with the nodes it hung under and the node before
 * it, so that undo can insert it again. The constructors chain to the four-argument one, and each
 * adds the fields its kind of node needs.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality
{
    /// <summary>
    /// A browser node taken out of the tree, with the nodes it was under, so that undo can put it back.
    /// </summary>
    internal class PpDeletedObjectData
    {
        public string UID;
        public TreeNode DeletedNode;
        public TreeNode PaintStroke;
        public TreeNode Procedure;
        public TreeNode Program;
        public TreeNode PreviousNode;
        public IndicatorObject EventObject;
        /// <summary>
        /// Kept as a plain TreeNode, and Controller gives null when it is not a PaintSystemNode.
        /// </summary>
        private TreeNode _controller;
        public int Level;

        public PaintSystemNode Controller
        {
            get { return _controller as PaintSystemNode; }
        }

        /// <summary>
        /// Chains to the procedure constructor, then adds the paint stroke.
        /// </summary>
        public PpDeletedObjectData(string uid, TreeNode node, TreeNode paintStroke, TreeNode procedure, TreeNode program, TreeNode previous, TreeNode controller)
            : this(uid, node, procedure, program, previous, controller)
        {
            PaintStroke = paintStroke;
        }

        /// <summary>
        /// Chains through the stroke constructor, then adds the event's indicator object.
        /// </summary>
        public PpDeletedObjectData(string uid, TreeNode node, TreeNode paintStroke, TreeNode procedure, TreeNode program, TreeNode previous, IndicatorObject eventObject, TreeNode controller)
            : this(uid, node, paintStroke, procedure, program, previous, controller)
        {
            EventObject = eventObject;
        }

        public PpDeletedObjectData(string uid, TreeNode node, TreeNode procedure, TreeNode program, TreeNode previous, TreeNode controller)
            : this(uid, node, previous, controller)
        {
            Procedure = procedure;
            Program = program;
        }

        /// <summary>
        /// This overload keeps a given level, which overwrites the node's own level set by the base
        /// constructor.
        /// </summary>
        public PpDeletedObjectData(string uid, TreeNode node, TreeNode program, TreeNode previous, TreeNode controller, int level)
            : this(uid, node, previous, controller)
        {
            Program = program;
            Level = level;
        }

        public PpDeletedObjectData(string uid, TreeNode node, TreeNode previous, TreeNode controller)
        {
            UID = uid;
            DeletedNode = node;
            PreviousNode = previous;
            _controller = controller;
            // Reads the level from the node, so node must not be null.
            Level = node.Level;
        }
    }
}
