/*
 * Represents a paint panel as a tree node under a workpiece node. It pairs its child part nodes
 * with a keyed collection of PaintPart entries, and that collection is also registered in the
 * parent workpiece's panel collection. Static helpers copy, move, merge and combine panels by
 * duplicating or reparenting station parts. Each time, a part's local matrix is set to the inverse
 * of the new parent's global matrix times the part's old global matrix, so the part keeps its
 * world position. Computing a filter size fuses a multi-part panel into one station part before
 * measuring it, so that call changes the station. The public constructor needs a workpiece parent
 * to create and register the collection, while the internal one builds a detached node.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell;
using Panel = DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.Panel1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Security.Principal;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData {
    [global::System.Serializable()]
    public sealed class NodePanel : PntPanel, System.ICloneable {
        
        /// <summary>
        /// Keyed by station part. Its Name must match the node's Name, because Edit looks the panel
        /// up in the parent workpiece's PanelCollection by the node's Name.
        /// </summary>
        private Panel _partsCollection;
        
        /// <summary>
        /// The copy and move helpers carry this value over unchanged, and no code here reads its
        /// content. The internal constructor sets it to an empty string, and the public one leaves
        /// it null.
        /// </summary>
        private string _faceBits;
        
        /// <summary>
        /// Carried unchanged to the new panel by CopyPanelintoWorkpiece and MovePanelintoWorkpiece;
        /// Clone does not copy it.
        /// </summary>
        private double _panelArea;

        public override DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel.PanelNodeType Type {
            get {
                return DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel.PanelNodeType.Panel;
            }
        }

        public Panel PartCollection {
            get {
                return this._partsCollection;
            }
        }

        /// <summary>
        /// Returns false for null or for a node that is already a child. Otherwise it attaches the
        /// node, mirrors the node's PaintPart into the keyed collection unless that same PaintPart
        /// object is already there (the check is by reference), and raises Changed.
        /// </summary>
        public bool Add(NodePart part) {
            if (((part != null) 
                        && (!base.Nodes.Contains(part)))) {
                // Item was Added into the TreeView
                base.Nodes.Add(part);
                // Item was Added into the KeyedCollection
                if ((!this._partsCollection.Contains(part.RsPart))) {
                    this.PartCollection.Add(part.RsPart);
                }
                this.OnChanged(System.EventArgs.Empty);
                return true;
            }
            // Item already contained in the collection.
            return false;
        }

        public string SelectedFacesBits {
            get {
                return this._faceBits;
            }
            set {
                this._faceBits = value;
            }
        }

        public double PaintPanelArea {
            get {
                return this._panelArea;
            }
            set {
                this._panelArea = value;
            }
        }

        /// <summary>
        /// Acts only when the parent is a workpiece node. It unregisters this panel's collection
        /// from the workpiece, detaches the node and raises Changed. The station parts themselves
        /// are not deleted, and a panel without a workpiece parent is left as it is.
        /// </summary>
        public void Remove() {
            if ((base.Parent is NodeWorkpiece)) {
                NodeWorkpiece parentWorkpiece = ((NodeWorkpiece)(base.Parent));
                parentWorkpiece.PanelCollection.Remove(this.PartCollection);
                base.Remove();
                this.OnChanged(System.EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// A name passes only if it is non-null, non-empty and accepted by RsTask.IsValidRapidName.
        /// Edit applies this check before renaming.
        /// </summary>
        public static bool ValidatePanelName(string panelName) {
            return ((panelName != null) 
                        && ((panelName != string.Empty) 
                        && RsTask.IsValidRapidName(panelName)));
        }
        
        /// <summary>
        /// Changes only the displayed Text. Name, the workpiece key and the collection's Name stay
        /// as they were. Empty or null text throws instead of returning false, so the method never
        /// returns false.
        /// </summary>
        public bool Rename(string text) {
            if (((text != null) 
                        && (text != string.Empty))) {
                this.Text = text;
                return true;
            }
            throw new System.Exception("Text can not be empty");
        }
        
        /// <summary>
        /// Adds one PaintPart per child of a component group, or a single one for a Part; null or
        /// any other object adds nothing. Because the collection is keyed by station part, adding a
        /// part that is already present throws.
        /// </summary>
        public void CreatePanelFromProjectObject(DRAVEVIO.Robotics.RobotStudio.ProjectObject projectObject) {
            if (((projectObject != null) 
                        && (projectObject is GraphicComponentGroup))) {
                GraphicComponentGroup ggroup = ((GraphicComponentGroup)(projectObject));
                foreach (GraphicComponent component in ggroup.GraphicComponents) {
                    this.PartCollection.Add(new PaintPart(component as Part));
                }
            }
            else {
                if (((projectObject != null) 
                            && (projectObject is Part))) {
                    this.PartCollection.Add(new PaintPart((projectObject as Part)));
                }
            }
        }
        
        /// <summary>
        /// The rename happens only when the new name is valid, differs from Name and is not already
        /// a panel key in the parent workpiece. In that case the workpiece's entry under the old
        /// name is removed, a new collection named editedName is added, and the node's Name and
        /// Text change.
        /// </summary>
        public void Edit(List<GraphicComponent> partsCollection, string editedName) {
            if (((partsCollection != null) 
                        && ((partsCollection.Count != 0) 
                        && ((editedName != null) 
                        && (editedName != string.Empty))))) {
                if ((base.Parent is NodeWorkpiece)) {
                    NodeWorkpiece parentWorkpiece = ((NodeWorkpiece)(base.Parent));
                    if ((ValidatePanelName(editedName) 
                                && ((base.Name != editedName) 
                                && (!parentWorkpiece.PanelCollection.Contains(editedName))))) {
                        Panel oldene = parentWorkpiece.PanelCollection[base.Name];
                        parentWorkpiece.PanelCollection.Remove(oldene);
                        Panel ene = new Panel();
                        ene.Name = editedName;
                        parentWorkpiece.PanelCollection.Add(ene);
                        this._partsCollection = ene;
                        base.Name = editedName;
                        base.Text = base.Name;
                    }
                }
                // Clearing first makes the list the complete new content of the panel. The key
                // check below skips a Part that appears twice in the list, which would otherwise
                // throw on the keyed add; components that are not a Part are skipped.
                this.PartCollection.Clear();
                foreach (GraphicComponent component in partsCollection) {
                    if (component is Part) {
                        Part part = ((Part)(component));
                        if ((!this.PartCollection.Contains(part))) {
                            this.PartCollection.Add(new PaintPart(part));
                        }
                    }
                }
            }
            else {
                if (((partsCollection != null) 
                            && ((partsCollection.Count == 0) 
                            && ((editedName != null) 
                            && (editedName == string.Empty))))) {
                    throw new System.Exception("Panel name can not be empty and panel must contain parts");
                }
                else if ((editedName != null) 
                            && (editedName == string.Empty)) {
                    throw new System.Exception("Panel name can not be empty");
                }
                else if ((partsCollection != null) 
                            && (partsCollection.Count == 0)) {
                    throw new System.Exception("Panel does not contain any part");
                }
            }
        }
        
        /// <summary>
        /// Scales each global bounding-box extent by DefaultFilterSize divided by 100. For example,
        /// a value of 10 and a box from (0,0,0) to (2,1,0.5) give (0.2,0.1,0.05). For a multi-part
        /// panel the box call first fuses the parts into one.
        /// </summary>
        internal DRAVEVIO.Robotics.Math.Vector3 GetPanelFilterSize() {
            double filterSize = ((DivideWorpiece.DefaultFilterSize / 100d));
            DRAVEVIO.Robotics.Math.Vector3 min = new DRAVEVIO.Robotics.Math.Vector3();
            DRAVEVIO.Robotics.Math.Vector3 max = new DRAVEVIO.Robotics.Math.Vector3();
            this.GetPanelBoundingBox(true, out min, out max);
            DRAVEVIO.Robotics.Math.Vector3 xyz = max - min;
            return new Math.Vector3() { x = xyz.x * filterSize, y = xyz.y * filterSize, z = xyz.z * filterSize };
        }
        
        /// <summary>
        /// When every part has at least one body and there is more than one part, all bodies move
        /// into a new Part in the first part's group, or in the station when that part sits there.
        /// The old parts are deleted, the collection is reduced to the united part, and that part
        /// is selected and measured. With one part, that part's box is used. If some part has no
        /// bodies and the panel holds several parts, min and max stay zero. An empty collection
        /// counts as having bodies and reaches index 0, so the panel must not be empty.
        /// </summary>
        private void GetPanelBoundingBox(bool global, out DRAVEVIO.Robotics.Math.Vector3 min, out DRAVEVIO.Robotics.Math.Vector3 max) {
            min = new DRAVEVIO.Robotics.Math.Vector3();
            max = new DRAVEVIO.Robotics.Math.Vector3();
            Project ActiveProject = Project.ActiveProject;
            IHasGraphicComponents componentGroup = null;
            var _componentGroupMatrix = new Matrix4();
            if (IsPartContainBodies(this.PartCollection)) {
                if (((this.PartCollection.Count > 1) 
                            && (componentGroup == null))) {
                    Part unitedPart = new Part();
                    var _unitedPartMatrix = new Matrix4();
                    _unitedPartMatrix = unitedPart.Transform.GlobalMatrix;
                    _unitedPartMatrix.InvertRigid();
                    foreach (PaintPart p in this.PartCollection) {
                        if (componentGroup == null) {
                            // The first part's parent group, or the station, becomes the home of
                            // the united part and supplies the inverse matrix used for every body,
                            // including bodies of parts from other groups. For the station that
                            // matrix is the identity.
                            componentGroup = (IHasGraphicComponents)p.RsPart.Parent;
                            unitedPart.Name = p.RsPart.Name;
                            _componentGroupMatrix = componentGroup is GraphicComponentGroup ? (componentGroup as GraphicComponentGroup).Transform.GlobalMatrix : Matrix4.Identity;
                            _componentGroupMatrix.InvertRigid();
                        }
                        // If any source part carries PaintMeshPartitioned, the united part gets
                        // that attribute too.
                        if (p.RsPart.Attributes.ContainsAttributeKey("PaintMeshPartitioned")) {
                            unitedPart.Attributes.Add("PaintMeshPartitioned", true);
                        }
                        foreach (Body body in p.RsPart.Bodies.Cast<Body>().ToList()) {
                            Matrix4 bodyMatrix = body.Transform.GlobalMatrix;
                            p.RsPart.Bodies.Remove(body);
                            unitedPart.Bodies.Add(body);
                            // Sets the body's matrix to the inverse of the group's global matrix
                            // times the body's earlier global matrix, which is its old world
                            // placement expressed relative to the group.
                            body.Transform.Matrix = (_componentGroupMatrix * bodyMatrix);
                        }
                        ((IHasGraphicComponents)(p.RsPart.Parent)).GraphicComponents.Remove(p.RsPart);
                        p.RsPart.DeleteGeometry();
                    }
                    // Removes the first entry once for each original entry; this empties the
                    // collection without modifying it while it is being enumerated.
                    for (int iter = 0, collectionCount = this.PartCollection.Count; 
                        (iter < collectionCount); iter++) {
                        if ((this.PartCollection.Count > 0)) {
                            this.PartCollection.RemoveAt(0);
                        }
                    }
                    // The united part is added to the group or station first. Its matrix is then
                    // set from its global matrix, premultiplied by the group's inverse matrix.
                    componentGroup.GraphicComponents.Add(unitedPart);
                    var unitedPartMatrix = unitedPart.Transform.GlobalMatrix;
                    unitedPart.Transform.Matrix = (_componentGroupMatrix * unitedPartMatrix);
                    this.PartCollection.Add(new PaintPart(unitedPart));
                    // The selection is replaced by the panel's only remaining part, which is the
                    // united part.
                    Selection.SelectedObjects.Clear();
                    foreach (PaintPart p in this.PartCollection) {
                        Selection.SelectedObjects.Add(p.RsPart);
                    }
                    min = unitedPart.GetBoundingBox(global).min;
                    max = unitedPart.GetBoundingBox(global).max;
                }
                else {
                    min = this.PartCollection[0].RsPart.GetBoundingBox(global).min;
                    max = this.PartCollection[0].RsPart.GetBoundingBox(global).max;
                }
            }
            else {
                if ((this.PartCollection.Count == 1)) {
                    min = this.PartCollection[0].RsPart.GetBoundingBox(global).min;
                    max = this.PartCollection[0].RsPart.GetBoundingBox(global).max;
                }
            }
        }
        
        /// <summary>
        /// For each source panel this duplicates every station part and drops the copy's UniqueId
        /// attribute. It places each copy under the destination component at the source part's
        /// world position, adds the copy to the destination group, then builds a new panel node
        /// with a name from GetValidPanelName, holding the copies, face bits and area. The sources
        /// stay unchanged. The destination component must be a group, because the copy is added
        /// through that cast.
        /// </summary>
        internal static void CopyPanelintoWorkpiece(List<PntPanel> dataNodeList, NodeWorkpiece DestinationNode) {
            var newPartList = new List<Part>();
            foreach (PntPanel source in dataNodeList) {
                // Cleared for each source, so each new panel receives only its own copies.
                newPartList.Clear();
                foreach (PaintPart r in (source as NodePanel).PartCollection) {
                    var splittedPart = r.RsPart.Copy() as Part;
                    if (splittedPart.Attributes.ContainsAttributeKey("UniqueId")) {
                        splittedPart.Attributes.Remove("UniqueId");
                    }
                    var destinationNodeParentMatrix = new DRAVEVIO.Robotics.Math.Matrix4();
                    var componentMatrix = r.RsPart.Transform.GlobalMatrix;

                    if (DestinationNode.Component is GraphicComponentGroup) {
                        destinationNodeParentMatrix = (DestinationNode.Component as GraphicComponentGroup).Transform.GlobalMatrix;
                    }
                    else if (DestinationNode.Component is Part) {
                        destinationNodeParentMatrix = (DestinationNode.Component as Part).Transform.GlobalMatrix;
                    }

                    // Example: if the destination's global origin is at x = 100 and the source
                    // part is at x = 150, the copy's local matrix translates by 50, which keeps it
                    // at x = 150.
                    destinationNodeParentMatrix.InvertRigid();
                    splittedPart.Transform.Matrix = (destinationNodeParentMatrix * 
                                                     componentMatrix);
                    (DestinationNode.Component as GraphicComponentGroup).GraphicComponents.Add(splittedPart);
                    newPartList.Add(splittedPart);
                }

                var dividedPanelName = DestinationNode.GetValidPanelName();
                NodePanel Copy = new NodePanel(DestinationNode, dividedPanelName);
                foreach (Part splitted_part in newPartList) {
                    Copy.PartCollection.Add(new PaintPart(splitted_part));
                }
                Copy.SelectedFacesBits = (source as NodePanel).SelectedFacesBits;
                Copy.PaintPanelArea = (source as NodePanel).PaintPanelArea;
                // Refreshes the destination's stored panel info after each new panel is built.
                DestinationNode.UpdatePanelInfoAsAttributes();
            }
            PaintAddin.UndoStepCLear();
        }
        
        /// <summary>
        /// Unlike the copy, this reparents the original station parts. Each part leaves its group
        /// or station, gets a local matrix that keeps its world placement under the destination
        /// component, and joins the destination group. A new panel node in the destination wraps
        /// the moved parts and receives the area and face bits, and then the source node is
        /// removed. The source node's parent must be a workpiece node.
        /// </summary>
        internal static void MovePanelintoWorkpiece(NodePanel dataNode, NodeWorkpiece DestinationNode) {
            List<Part> newPartList = new List<Part>();
            foreach (PaintPart r in dataNode.PartCollection) {
                var destinationNodeParentMatrix = new DRAVEVIO.Robotics.Math.Matrix4();
                // Read before the part is detached, while its global matrix still reflects the old
                // parent chain.
                var componentMatrix = r.RsPart.Transform.GlobalMatrix;
                if (r.RsPart.Parent is GraphicComponentGroup) {
                    GraphicComponentGroup rs_part_group = (GraphicComponentGroup)(r.RsPart.Parent);
                    rs_part_group.GraphicComponents.Remove(r.RsPart);
                }
                else {
                    if (r.RsPart.Parent is Station) {
                        Station rs_part_station = (Station)(r.RsPart.Parent);
                        rs_part_station.GraphicComponents.Remove(r.RsPart);
                    }
                }
                if (DestinationNode.Component is GraphicComponentGroup) {
                    destinationNodeParentMatrix = (DestinationNode.Component as GraphicComponentGroup).Transform.GlobalMatrix;
                }
                else if (DestinationNode.Component is Part) {
                    destinationNodeParentMatrix = (DestinationNode.Component as Part).Transform.GlobalMatrix;
                }
                destinationNodeParentMatrix.InvertRigid();
                r.RsPart.Transform.Matrix = (destinationNodeParentMatrix * 
                                             componentMatrix);
                (DestinationNode.Component as GraphicComponentGroup).GraphicComponents.Add(r.RsPart);
                newPartList.Add(r.RsPart);
            }
            // Captured before dataNode.Remove detaches the node, so the source workpiece can still
            // refresh its panel info afterwards.
            NodeWorkpiece SourceNode = ((NodeWorkpiece)(dataNode.Parent));
            string dividedPanelName = DestinationNode.GetValidPanelName();
            NodePanel Copy = new NodePanel(DestinationNode, dividedPanelName);
            foreach (Part part in newPartList) {
                Copy.PartCollection.Add(new PaintPart(part));
            }
            Copy.PaintPanelArea = dataNode.PaintPanelArea;
            Copy.SelectedFacesBits = dataNode.SelectedFacesBits;
            dataNode.Remove();
            SourceNode.UpdatePanelInfoAsAttributes();
            DestinationNode.UpdatePanelInfoAsAttributes();
            PaintAddin.UndoStepCLear();
            // An open panel area view is updated by the old panel's text with the movepanel
            // action.
            if (((PaintAddin.panelAreaUI != null) 
                        && PaintAddin.IsPanelAreaOpen)) {
                PaintAddin.panelAreaUI.updateTreeview(PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView, dataNode.Text, "movepanel");
            }
        }
        
        /// <summary>
        /// Adds to secondPanel every PaintPart of firstPanel whose station part is not already a
        /// key there. The PaintPart objects are shared, not duplicated, and no tree nodes or
        /// workpiece collections change.
        /// </summary>
        internal static void CopyPanel(NodePanel firstPanel, NodePanel secondPanel) {
            foreach (PaintPart part in firstPanel.PartCollection) {
                if ((!secondPanel.PartCollection.Contains(part.RsPart))) {
                    secondPanel.PartCollection.Add(part);
                }
            }
        }
        
        /// <summary>
        /// Works like CopyPanel for several sources into one destination. A station part found in
        /// two sources is added once, because the key check finds the first entry.
        /// </summary>
        internal static void CopyPanels(List<PntPanel> panelList, NodePanel destinationPanel) {
            foreach (PntPanel p in panelList) {
                foreach (PaintPart part in (p as NodePanel).PartCollection) {
                    if ((!destinationPanel.PartCollection.Contains(part.RsPart))) {
                        destinationPanel.PartCollection.Add(part);
                    }
                }
            }
        }
        
        /// <summary>
        /// Gives secondPanel the parts of firstPanel, then removes firstPanel from its workpiece
        /// and tree; the station parts stay where they are. Only secondPanel's workpiece, when it
        /// has one, refreshes its panel attributes.
        /// </summary>
        internal static void MergePanel(NodePanel firstPanel, NodePanel secondPanel) {
            NodePanel.CopyPanel(firstPanel, secondPanel);
            firstPanel.Remove();
            NodeWorkpiece parentWorkpiece = (secondPanel.Parent as NodeWorkpiece);
            if ((parentWorkpiece != null)) {
                parentWorkpiece.UpdatePanelInfoAsAttributes();
            }
        }
        
        /// <summary>
        /// Returns true when every part has at least one body, and also when the collection is null
        /// or empty. A COMException while reading bodies counts as false.
        /// </summary>
        private bool IsPartContainBodies(Panel partCollection) {
            try {
                if (((partCollection != null) 
                            && (partCollection.Count > 0))) {
                    foreach (PaintPart p in this.PartCollection) {
                        if ((p.RsPart.Bodies.Count == 0)) {
                            return false;
                        }
                    }
                    return true;
                }
                else {
                    return true;
                }
            }
            catch (System.Runtime.InteropServices.COMException ex) {
                return false;
            }
        }

        /// <summary>
        /// Returns null for a node without a parent. Otherwise it builds a detached panel with the
        /// same text and duplicates each station part without its UniqueId. Copies of parts under a
        /// group are placed at the original's world position and added to that group beside the
        /// original. Face bits and area are not copied, and the clone is not registered in any
        /// workpiece.
        /// </summary>
        public override object Clone() {
            if ((base.Parent != null)) {
                if ((base.Parent is NodeWorkpiece)) {
                    var parentWorkpiece = ((base.Parent as NodeWorkpiece));
                    parentWorkpiece.GetValidPanelName();
                }

                NodePanel Copy = new NodePanel(this.Text);
                if (((base.TreeView != null) 
                            && base.TreeView.ImageList.Images.ContainsKey("NEWPANEL"))) {
                    Copy.ImageIndex = base.TreeView.ImageList.Images.IndexOfKey("NEWPANEL");
                }
                if ((this.PartCollection.Count != 0)) {
                    foreach (PaintPart p in this.PartCollection) {
                        var splittedPart = (p.RsPart.Copy() as Part);
                        if (splittedPart.Attributes.ContainsAttributeKey("UniqueId")) {
                            splittedPart.Attributes.Remove("UniqueId");
                        }
                        var destinationNodeParentMatrix = new DRAVEVIO.Robotics.Math.Matrix4();
                        var componentMatrix = p.RsPart.Transform.GlobalMatrix;

                        if (p.RsPart.Parent is GraphicComponentGroup) {
                            destinationNodeParentMatrix = (p.RsPart.Parent as GraphicComponentGroup).Transform.GlobalMatrix;
                        }
                        else if (p.RsPart.Parent is Station) {
                            destinationNodeParentMatrix = DRAVEVIO.Robotics.Math.Matrix4.Identity;
                        }
                        destinationNodeParentMatrix.InvertRigid();
                        splittedPart.Transform.Matrix = (destinationNodeParentMatrix * 
                                                            componentMatrix);

                        if (p.RsPart.Parent is GraphicComponentGroup) {
                            (p.RsPart.Parent as GraphicComponentGroup).GraphicComponents.Add(splittedPart);
                        }
                        Copy.PartCollection.Add(new PaintPart(splittedPart));
                    }
                }

                return Copy;
            }
            return null;
        }
        
        /// <summary>
        /// Works only for a broken workpiece; any other node type gives null. It builds a detached
        /// panel with this node's text and fills it with the parts in the workpiece's group whose
        /// names match this panel's PaintPart names. A name that is not found, or that belongs to a
        /// non-Part component, is skipped. PaintPart.Name is the name recorded when the PaintPart
        /// was created.
        /// </summary>
        internal PntPanel CreateSimilarPanelFromWorkpiece(PntPanel workpieceNode) {
            if ((workpieceNode.Type == PntPanel.PanelNodeType.BreakedWorkpiece)) {
                NodePanel Copy = new NodePanel(this.Text);
                if (((base.TreeView != null) 
                            && base.TreeView.ImageList.Images.ContainsKey("NEWPANEL"))) {
                    Copy.ImageIndex = base.TreeView.ImageList.Images.IndexOfKey("NEWPANEL");
                }
                GraphicComponentGroup graphicComponent = ((workpieceNode as NodeWorkpiece).Component as GraphicComponentGroup);
                if ((this.PartCollection.Count != 0)) {
                    foreach (PaintPart p in this.PartCollection) {
                        GraphicComponent gc = null;
                        if (graphicComponent.GraphicComponents.TryGetGraphicComponent(p.Name, out gc)) {
                            if (gc is Part) {
                                Copy.PartCollection.Add(new PaintPart(gc as Part));
                            }
                        }
                    }
                }
                return Copy;
            }
            return null;
        }
        
        /// <summary>
        /// Does nothing unless parent is a workpiece node. The part collection is created and
        /// registered in the workpiece's panel collection only if the workpiece accepts the node;
        /// otherwise the collection stays null. The image is set after insertion because TreeView
        /// is null until the node is in a tree.
        /// </summary>
        public NodePanel(PntPanel parent, string name) {
            if (((parent != null) 
                        && (parent is NodeWorkpiece))) {
                this.Name = name;
                base.Text = this.Name;
                NodeWorkpiece parent_workpiece = (parent as NodeWorkpiece);
                // Item was successfulyl inserted into the tree.
                if (parent_workpiece.Add(this)) {
                    // Item was Added into the KeyedCollection
                    this._partsCollection = new Panel();
                    this._partsCollection.Name = base.Text;
                    parent_workpiece.PanelCollection.Add(this._partsCollection);
                    if (((base.TreeView != null) 
                                && base.TreeView.ImageList.Images.ContainsKey("NEWPANEL"))) {
                        this.ImageIndex = base.TreeView.ImageList.Images.IndexOfKey("NEWPANEL");
                    }
                }
            }
        }

        /// <summary>
        /// Builds a detached panel for Clone and CreateSimilarPanelFromWorkpiece, with an empty
        /// collection named like the node, empty face bits and no workpiece registration.
        /// </summary>
        internal NodePanel(string name) 
        {
            base.Name = name;
            base.Text = base.Name;
            this._partsCollection = new DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.Panel1();
            this._partsCollection.Name = base.Name;
            this._faceBits = "";
        }

    }
}
