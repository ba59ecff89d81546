/*
 * Base for the workpiece browser's tree nodes: each subclass reports one PanelNodeType, and all of
 * them raise a single static Changed event when nodes are added or removed.
 */
using System;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    public abstract class PntPanel : TreeNode
    {
        public enum PanelNodeType
        {
            WorkPieces,
            BreakedWorkpiece,
            Panel,
            Part,
            Body
        }

        /// <summary>
        /// Location: type of the panel node
        /// </summary>
        public abstract PanelNodeType Type
        {
            get;
        }

        /// <summary>
        /// Event which gets triggered when any node has been added or removed from the tree view by calling OnChanged method
        /// </summary>
        public static event ChangedEventHandler Changed;

        /// <summary>
        /// The event is static, so subscribers get changes from every panel node and tell them
        /// apart by sender.
        /// </summary>
        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }

        /// <summary>
        /// Location: Expands or collapses the node
        /// </summary>
        /// <param name="expand"></param>
        /// <returns></returns>
        public bool ExpandAll(bool expand)
        {
            // Always returns true; Collapse(false) also collapses the node's descendants.
            if (expand)
            {
                base.ExpandAll();
                return true;
            }
            Collapse(false);
            return true;
        }
    }
}
