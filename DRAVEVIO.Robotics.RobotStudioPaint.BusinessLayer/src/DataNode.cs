/*
 * A tree node that holds a value and a list of child nodes. ToString writes a value that is itself
 * a list of nodes as a bracketed, comma-separated list, calling each node's ToString in turn, so
 * nested lists print recursively. Any other value prints through its own ToString.
 */
using System.Collections;
using System.Collections.Generic;

using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    internal class DataNode : IDataNode
    {
        private object m_Value;

        internal DataNode(object data) : this(data, null) { }
        private List<IDataNode> m_Children = new List<IDataNode>();
        /// <summary>
        /// The list is stored as given, so the one-argument constructor leaves Children null and
        /// the list from the field initializer is replaced.
        /// </summary>
        internal DataNode(object data, List<IDataNode> children)
        {
            m_Value = data;
            m_Children = children;
        }

        public IList<IDataNode> Children
        {
            get { return m_Children; }
        }
        public object Value
        {
            get { return m_Value; }
        }

        public override string ToString()
        {
            if (m_Value is IList<IDataNode>)
            {
                IList<IDataNode> children = m_Value as IList<IDataNode>;
                string s = "[";
                foreach (IDataNode n in children)
                {
                    // A comma is added only once something follows the opening bracket, so nodes 1
                    // and 2 give "[1,2]" and an empty list gives "[]".
                    if (s.Length > 1) s += ",";
                    s += n;
                }
                return s += "]";
            }
            else return m_Value.ToString();
        }
    }
}
