/*
 * Defines the tree nodes that tie a workpiece in the paint-programming tree to a station component
 * and to a WorkPiece panel collection. Adding a panel does three things in order: it puts the
 * panel node under this node, puts its PartCollection into PanelCollection, and then raises
 * OnChanged. PanelCollection.ProjectComponent is kept pointing at whatever component is stored,
 * and NodeBreakedWorkpiece wraps a bare Part in a new station group first. Removal detaches the
 * component and the collection before the tree node goes, and Clone copies the component and then
 * writes the new node's layout as a "PanelInfo" XML attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    /// <summary>
    /// Base class for NodeWorkpiece. 
    /// Panels can be added to the object.
    /// A null rs component is ignored.
    /// </summary>
    [Serializable]
    abstract public class NodeWorkpiece : PntPanel
    {
        public abstract override PanelNodeType Type
        {
            get;
        }

        public event EventHandler ValidatePart;

        /// <summary>
        /// Raises ValidatePart only when a handler is subscribed, so a node with no listeners can
        /// call this without a null reference.
        /// </summary>
        internal void OnPartValidated(EventArgs e)
        {
            if (ValidatePart != null)
                ValidatePart(this, e);
        }

        /// <summary>
        /// gets a valid panel name as "Panel_[number]"
        /// </summary>
        /// <returns>a panelname as "panel_[number]"</returns>
        public string GetValidPanelName()
        {
            // Holds the highest panel number seen, so the result is one past the maximum rather
            // than one past the count. For example, panels Panel_2 and Panel_7 give Panel_8, and a
            // null or empty collection gives Panel_1.
            int _num = 0;
            if (null != PanelCollection)
            {
                foreach (Panel1 p in PanelCollection)
                {
                    // The character classes accept "panel" in any letter case followed by an
                    // underscore and digits, and the pattern is unanchored, so it also matches
                    // inside a longer name.
                    if (System.Text.RegularExpressions.Regex.Match(p.Name, @"[P|p][A|a][N|n][E|e][L|l][_][0-9]+").Success)
                    {
                        // The number is taken from the piece after the first underscore; for
                        // "panel_12" the pieces are "panel" and "12", giving 12.
                        string[] strSplit = p.Name.Split(new char[] { '_' });
                        int n2 = 0;
                        if (strSplit.Length >= 2)
                            int.TryParse(strSplit[1], out n2);
                        
                        if (n2 > _num) _num = n2;
                    }
                }

                return string.Format("Panel_{0}", _num + 1);
            }

            return string.Format("Panel_{0}", _num + 1);
        }

        /// <summary>
        /// Collection of panels. It also determines the mechanism structure of the workpiece.
        /// Each panel structure is fixed and cannot be changed according to the design.
        /// </summary>
        protected WorkPiece _panelCollection;
        /// <summary>
        /// Read-only; the derived constructor creates it, and only when the parent accepts the
        /// node, so it stays null otherwise.
        /// </summary>
        public WorkPiece PanelCollection
        {
            get { return _panelCollection; }
        }
        /// <summary>
        /// The RobotStudio project component corresponding to this node.
        /// This component is directly dominated by current station.
        /// </summary>
        protected ProjectObject _projectObject;
        /// <summary>
        /// Null is ignored, so a component cannot be cleared through the setter; a non-null value
        /// also becomes PanelCollection's ProjectComponent, which requires PanelCollection to exist
        /// already.
        /// </summary>
        public virtual ProjectObject Component
        {
            get { return _projectObject; }
            set
            {
                if (value != null)
                {
                    _projectObject = value;
                    PanelCollection.ProjectComponent = _projectObject;
                }
            }
        }
        /// <summary>
        /// if the panel can be successfully added and the component to be manipulated add the corresponding panelcollection object.
        /// </summary>
        /// <param name="panel"></param>
        /// <returns></returns>
        internal bool Add(NodePanel panel)
        {
            // Find searches the whole subtree for nodes whose Name key equals the panel's Text; a
            // match rejects the panel and changes nothing.
            if (null != panel  && Nodes.Find(panel.Text, true).Length == 0)
            {
                Nodes.Add(panel);
                if (null != panel.PartCollection)
                {
                    PanelCollection.Add(panel.PartCollection);
                }
                OnChanged(EventArgs.Empty);
                return true;
            }

            return false;
        }
        /// <summary>
        /// if the panel can be successfully added and the component to be manipulated add the corresponding panelcollection object.
        /// </summary>
        /// <param name="panel"></param>
        /// <returns></returns>
        public bool AddPanel(NodePanel panel)
        {
            // Contains checks direct children only; the panel's existing text is discarded in
            // favour of the next free "Panel_n" name.
            if (null != panel && !Nodes.Contains(panel))
            {
                string panelName = GetValidPanelName();
                if (panelName != string.Empty)
                {
                    //add new panel
                    panel.Text = panelName;
                    // The panel's Name key is set to this workpiece's text, not the panel name, so
                    // a key lookup by the workpiece text finds its panels.
                    panel.Name = this.Text;
                    Nodes.Add(panel);
                    if (null != panel.PartCollection)
                    {
                        // Keeps the part collection's name equal to the panel node text before
                        // adding it to the workpiece collection.
                        panel.PartCollection.Name = panelName;
                        PanelCollection.Add(panel.PartCollection);
                    }
                    OnChanged(EventArgs.Empty);
                    return true;
                }

                return false;
            }

            return false;
        }
        /// <summary>
        /// Can the workpiece be renamed. Workpiece can be rename only when text is not null or empty.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool Rename(string text)
        {
            // Invalid text throws instead of returning false, so callers only ever see true or an
            // exception; Component must be set, because its name is renamed too.
            if (null != text && text != string.Empty)
            {
                Text = text;
                Component.Name = text;
                return true;
            }
            else
            {
                throw new Exception("Text can not be empty");
            }
        }
        /// <summary>
        /// The panelNode has been returned from the active station and the PanelCollecion is removed from the parent node.
        /// </summary>
        new public void Remove()
        {
            // Assumes the parent is a NodeWorkpieces; the station and collection cleanup below
            // runs only while the parent still holds this PanelCollection.
            NodeWorkpieces tmpParent = Parent as NodeWorkpieces;
            //remove PanelCollection first because PanelNode need this component to continue operation after OnChanged event.
            if (tmpParent.ComponentCollection.Contains(PanelCollection))
            {
                // The group is removed from the active station only when the station still lists
                // it by name and it has a parent, so a component already gone is left alone.
                if ((Component != null)
                  && (Component.ContainingProject != null) && Project.ActiveProject is Station
                  && (Project.ActiveProject as Station).GraphicComponents.Contains(Component.Name) 
                  && (Component.Parent != null))
                {
                    (Project.ActiveProject as Station).GraphicComponents.Remove(Component as GraphicComponent);
                }
                tmpParent.ComponentCollection.Remove(PanelCollection);
            }

            // Records this node once in the shared delete list; a repeated Remove does not add a
            // duplicate entry.
            if (!NodeWorkpieces.Instance.DeleteChildNodeList.Contains(this))
            {
                NodeWorkpieces.Instance.DeleteChildNodeList.Add(this);
            }
            // Detaches the tree node, and OnChanged is raised only after the station and
            // collection state is already updated.
            base.Remove();
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// True only for a broken workpiece whose component is a group that holds a Part at any
        /// nesting depth; every other case is false.
        /// </summary>
        internal bool IsComponentContainsPart()
        {
            if ((this.Type == PanelNodeType.BreakedWorkpiece))
            {
                NodeBreakedWorkpiece _node = (this as NodeBreakedWorkpiece);

                if ((_node.Component != null) && (_node.Component is GraphicComponentGroup))
                {
                    GraphicComponentGroup group = (_node.Component as GraphicComponentGroup);
                    return CheckWhetherContainsPart(group);
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Depth-first search that stops at the first Part. For example, group A holding only group
        /// B, which holds a Part, has no direct Part, so the search recurses into B and returns
        /// true.
        /// </summary>
        private bool CheckWhetherContainsPart(GraphicComponentGroup group)
        {
            bool _has = false;
            if (group == null) return false;
            if ((from p in @group.GraphicComponents.OfType<Part>()
                 select p).Any()) 
            { 
                _has = true;
            }
            else
            {
                foreach (GraphicComponent component in group.GraphicComponents)
                {
                    if (component is GraphicComponentGroup && CheckWhetherContainsPart(component as GraphicComponentGroup))
                    {
                        _has = true;
                        break;
                    }
                }
            }
            return _has; 
        }

        /// <summary>
        /// Unlike the recursive check, this looks only at direct children, so a Part inside a
        /// nested group is not found; a Part passed in directly also gives false.
        /// </summary>
        public static bool IsComponentContainsPart(GraphicComponent component)
        {
            if (component is GraphicComponentGroup)
            {
                GraphicComponentGroup _group = (component as GraphicComponentGroup);
                int count = 0;
                foreach (GraphicComponent gComp in _group.GraphicComponents)
                {
                    if (gComp is Part)
                    {
                        count++;
                        break;
                    }
                }

                if (count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null workpiece or component gives false, and a component that is not a
        /// GraphicComponent becomes null through the cast and also gives false.
        /// </summary>
        public static bool IsComponentContainsPart(NodeWorkpiece workpiece)
        {
            return ((null != workpiece) && (null != workpiece.Component) && (NodeWorkpiece.IsComponentContainsPart(workpiece.Component as GraphicComponent)));
        }

        /// <summary>
        /// Removing before adding replaces any earlier "PanelInfo" value, so exactly one current
        /// layout is stored; Component must be non-null. XML that could not be written leaves the
        /// earlier value.
        /// </summary>
        public void UpdatePanelInfoAsAttributes()
        {
            PanelSerialization ps = new PanelSerialization();
            string strXml = ps.SaveInXml(this);
            if (strXml == string.Empty)
            {
                return;
            }
            if (Component.Attributes.ContainsAttributeKey("PanelInfo"))
            {
                Component.Attributes.Remove("PanelInfo");
            }

            Component.Attributes.Add("PanelInfo", strXml);
        }
    }

    /// <summary>
    /// A panel node stands for a bright panel
    /// at least one PanelCollection and one panelCollection needed.
    /// </summary>
    [Serializable]
    public sealed class NodeBreakedWorkpiece : NodeWorkpiece, ICloneable
    {
        /// <summary>
        /// PanelNode Type as Type.BreakedWorkpiece.
        /// </summary>
        public override PanelNodeType Type
        {
            get { return PanelNodeType.BreakedWorkpiece; }
        }

        public override ProjectObject Component
        {
            get { return _projectObject; }
            set
            {
                // Values that are neither a group nor a Part are ignored entirely, leaving the
                // previous component and ProjectComponent unchanged.
                if (value != null)
                {
                    //if value is not group then this part need to be added in a group
                    if ((value is GraphicComponentGroup) || (value is Part))
                    {
                        if (value is Part)
                        {
                            Station station = Project.ActiveProject as Station;
                            Part part = value as Part;
                            // The world pose is captured before the part is detached from its old
                            // parent, so it can be restored inside the new group.
                            Matrix4 refCompGlobalMatrix = part.Transform.GlobalMatrix;
                            if (part.Parent != null && part.Parent is GraphicComponentGroup)
                            {
                                (part.Parent as GraphicComponentGroup).GraphicComponents.Remove(part);
                            }
                            else if (station.GraphicComponents.Contains(part.Name))
                            {
                                station.GraphicComponents.Remove(part);
                            }
                            GraphicComponentGroup group = new GraphicComponentGroup();
                            // The group takes the part's name, falling back to "PaintWorkpiece"
                            // when that name is empty.
                            group.Name = part.Name != string.Empty ? part.Name : "PaintWorkpiece";
                            group.GraphicComponents.Add(part);
                            Matrix4 tmpMatrix4 = new Matrix4();
                            Matrix4 refMatrix = refCompGlobalMatrix;
                            //bring the part to coordinate origin
                            tmpMatrix4 = group.Transform.GlobalMatrix;
                            tmpMatrix4.InvertRigid();
                            // Sets the local matrix to the inverse of the group's global matrix
                            // times the old global matrix, so the part keeps its world pose. With
                            // an identity group transform, the local matrix equals the old global
                            // matrix.
                            part.Transform.Matrix = tmpMatrix4 * refMatrix;
                            station.GraphicComponents.Add(group);
                            _projectObject = group;
                        }
                        //for compatabilities with old version
                        else if (value is GraphicComponentGroup)
                        {
                            _projectObject = value as GraphicComponentGroup;
                        }

                        // Runs for both branches, so the panel collection always follows the
                        // component actually stored, which is the new group when a Part was given.
                        PanelCollection.ProjectComponent = _projectObject;
                    }
                }
            }
        }

        public override object Clone()
        {
            if (null != Component)
            {
                // The name comes from the shared workpieces node, and the new node's constructor
                // registers it under that node.
                string name = NodeWorkpieces.Instance.GetValidNameBasedOnString(Component.Name);
                NodeBreakedWorkpiece n2 = new NodeBreakedWorkpiece(NodeWorkpieces.Instance, name);
                GraphicComponent copy = null;
                if (Component is GraphicComponentGroup)
                {
                    copy = (Component as GraphicComponentGroup).Copy() as GraphicComponentGroup;
                }
                else if (Component is Part)
                {
                    copy = (Component as Part).Copy() as Part;
                }

                copy.Name = name;
                (Project.ActiveProject as Station).GraphicComponents.Add(copy);
                n2.Component = copy;
                foreach (NodePanel refPanel in Nodes.OfType<NodePanel>())
                {
                    n2.Add(refPanel.CreateSimilarPanelFromWorkpiece(n2) as NodePanel);
                }
                // Writes the new node's own layout onto the copied component, replacing any
                // "PanelInfo" value already on it.
                n2.UpdatePanelInfoAsAttributes();
                return n2;
            }

            return null;
        }

        private NodePanel CreateNewPanelBasedOnRefPanel(NodePanel refPanel, PntPanel workpieceNode)
        {
            if (workpieceNode.Type == PanelNodeType.BreakedWorkpiece)
            {
                // Builds a panel with the reference panel's text and a fresh PaintPart for each
                // referenced RobotStudio part; it returns null for any node that is not a broken
                // workpiece.
                NodePanel np = new NodePanel(refPanel.Text);
                // The icon is set only when the node belongs to a tree view whose image list has
                // the key; a detached node keeps its default image.
                if (null != TreeView && TreeView.ImageList.Images.ContainsKey("NEWPANEL"))
                {
                    np.ImageIndex = TreeView.ImageList.Images.IndexOfKey("NEWPANEL");
                }
                NodeWorkpiece nbw = (workpieceNode as NodeWorkpiece);

                if (refPanel.PartCollection.Count > 0)
                {
                    foreach (PaintPart part in refPanel.PartCollection)
                    {
                        np.PartCollection.Add(new PaintPart(part.RsPart));
                    }
                }
                return np;
            }
            return null;
        }

        /// <summary>
        /// Can new Workpiece.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        public NodeBreakedWorkpiece(PntPanel parent, string name)
        {
            // Only a Workpieces parent is accepted; any other parent leaves the node without text,
            // tree parent or PanelCollection.
            if (parent.Type == PanelNodeType.WorkPieces)
            {
                // Text is set before the parent's Add, so the parent sees the name when it decides
                // whether to accept the node.
                Text = name;
                NodeWorkpieces tmpParent = parent as NodeWorkpieces;
                if (tmpParent.Add(this))
                {
                    // The collection is created and registered with the parent only after the
                    // parent accepts the node, keeping the tree and ComponentCollection in step.
                    _panelCollection = new WorkPiece();
                    tmpParent.ComponentCollection.Add(_panelCollection);
                    if (null !=TreeView && TreeView.ImageList.Images.ContainsKey("BROKENWORKPIECE"))
                    {
                        ImageIndex = TreeView.ImageList.Images.IndexOfKey("BROKENWORKPIECE");
                    }
                }
            }
        }
    }
}
