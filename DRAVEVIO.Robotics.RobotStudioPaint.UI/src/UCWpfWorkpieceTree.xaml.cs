/*
 * Shows the paint workpiece tree (workpieces, panels, spray fans) and keeps its node selection and
 * the station's graphics selection in step in both directions. Tree-driven changes go through
 * _treeModel_NodePropertyChanged into Selection.SelectedObjects. Graphics-driven changes come back
 * through Selection_ObjectRemoved and SelectedObjects_ObjectAdded. The flags _bSelectedFlag and
 * _bNotSelectedFromUI mute the opposite path while one side writes, so a change does not echo
 * back. Station object changes sync names between workpieces, panels and station objects and
 * refresh the tree, and node renames are wrapped in undo steps. Callers attach handlers with
 * SubscribeSelectionEvents and SubscribeNodePropertyChanged, and ClearObjects detaches both sets
 * before emptying the tree.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for UCWpfWorkpieceTree.xaml
    /// </summary>
    public partial class UCWpfWorkpieceTree : UserControl
    {
        #region Data members
        /// <summary>
        /// While false, selection changes on tree nodes are not pushed into the graphics selection;
        /// graphics-driven handlers clear it before setting IsSelected on nodes and restore it to
        /// true in a finally block.
        /// </summary>
        public bool _bSelectedFlag = true;
        /// <summary>
        /// Set to false only while SelectNodeInGraphics adds objects to the graphics selection, so
        /// that SelectedObjects_ObjectAdded skips those additions instead of reselecting tree nodes
        /// from them.
        /// </summary>
        public bool _bNotSelectedFromUI;
        /// <summary>
        /// Compared against PropertyChangedEventArgs.PropertyName in _treeModel_NodePropertyChanged
        /// to tell selection changes from text (rename) changes.
        /// </summary>
        private const string NODE_SELECT_PROPERTY   = "IsSelected";
        private const string NODE_TEXT_PROPERTY     = "Text";

        #endregion

        /// <summary>
        /// Raised after a panel rename passes CheckAfterLabelEdit and is applied, with the renamed
        /// node and its new text.
        /// </summary>
        public delegate void PanelNameChangedEventHandler(NodePanel sender, string panelName);
        public event PanelNameChangedEventHandler PanelNameChanged;

        /// <summary>
        /// Builds the model and view but subscribes to no events; the owner must call
        /// SubscribeSelectionEvents and SubscribeNodePropertyChanged before the tree reacts to
        /// anything.
        /// </summary>
        public UCWpfWorkpieceTree()
        {
            InitializeComponent();
            TreeModel = new WpfTreeWorkpieceCustomModel();
            // The same model instance backs both the TreeModel property and the view, so
            // selections read from TreeModel are the ones the user sees.
            _treeView.TreeModel = (TreeModel)TreeModel;
            _bNotSelectedFromUI = true;
        }
        public WpfTreeWorkpieceCustomModel TreeModel { get; }
        #region Methods
        #region SubscribeAndUnSubscriptionOfEvents   
        //Subscribe
        internal void SubscribeSelectionEvents()
        {
            // Each of these handlers must be removed exactly once by UnsubscribeSelectionEvents;
            // subscribing twice without unsubscribing makes every handler run twice per event.
            Selection.SelectedObjects.ObjectRemoved += new SelectionEventHandler(Selection_ObjectRemoved);
            Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(SelectedObjects_ObjectAdded);
            ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
        }

        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            switch (e.ChangeType)
            {
                // Set, Removed and Add share one path: names are synced between workpieces,
                // station objects and panels, then the tree is rebuilt.
                case ProjectObjectChangeType.Set:
                case ProjectObjectChangeType.Removed:
                case ProjectObjectChangeType.Add:
                    if (e.ChangedObject is GraphicComponent || e.ChangedObject is PaintWorkpiece
                        || e.ChangedObject is PaintPanel)
                    {
                        // Only the first paint workpieces collection of the active station is
                        // scanned. In each pass, a workpiece that references the changed object
                        // takes its name and ends the whole loop, so later workpieces are not
                        // visited and InvokeRequired is not called for that workpiece.
                        foreach (PaintWorkpiece item in Station.ActiveStation.PaintWorkpiecesExt().FirstOrDefault().WorkpieceRefs)
                        {
                            // Example: a station component with id X is renamed to "Door";
                            // workpiece A has WorkPieceUniqueId X, so A.Name becomes "Door" and
                            // the loop stops.
                            if (item.WorkPieceUniqueId == e.ChangedObject?.UniqueId)
                            {
                                item.Name = e.ChangedObject?.Name;
                                break;
                            }
                            // The changed object is this workpiece itself, so its name is copied
                            // the other way, onto the station object it references.
                            if (item.UniqueId == e.ChangedObject?.UniqueId)
                            {
                                ProjectObject pj = Station.ActiveStation.GetObjectFromUniqueId((e.ChangedObject as PaintWorkpiece)?.WorkPieceUniqueId);
                                // If the referenced station object cannot be found, the loop ends
                                // without touching the remaining workpieces or panels.
                                if (pj == null)
                                {
                                    break;
                                }

                                pj.Name = item.Name;
                            }
                            item.InvokeRequired(e.ChangedObject);
                            // Panels are matched by their own UniqueId, so a renamed panel object
                            // gets its new name in every workpiece that holds it.
                            foreach (PaintPanel item2 in item.PanelRefs.Where(x => x.UniqueId == e.ChangedObject?.UniqueId))
                            {
                                item2.Rename(e.ChangedObject?.Name);

                            }
                        }

                        // The tree is rebuilt after every qualifying change, whether or not any
                        // name matched.
                        NodeWorkpieces.Instance.RefreshTreeNode();
                        UIManager.Instance.ShowHideReload();
                    }
                    break;

                // Only Part objects are handled here; any other object type returns early without
                // refreshing the tree.
                case ProjectObjectChangeType.PartAddedRemoved:
                    if (!(e.ChangedObject is Part changedPart))
                    {
                        return;
                    }
                    foreach (PaintWorkpiece workpiece in Station.ActiveStation.PaintWorkpiecesExt().FirstOrDefault().WorkpieceRefs)
                    {
                        // A part with no parent is dropped from every panel that references it;
                        // parts that still have a parent keep their panel references.
                        if (changedPart.Parent == null)
                        {
                            foreach (PaintPanel item in workpiece.PanelRefs.Where(x => x.PartRefs.Contains(changedPart)))
                            {
                                item.RemovePartRef(changedPart);
                            }

                        }
                        // Called for every workpiece, whether or not a panel referenced the part.
                        workpiece.InvokeRequired(e.ChangedObject);
                    }
                    NodeWorkpieces.Instance.RefreshTreeNode();
                    UIManager.Instance.ShowHideReload();


                    break;

            }
        }

        private void _treeView_Loaded(object sender, RoutedEventArgs e)
        {
            bool noExpandedNodes = TreeModel.ExpandedNodes.Count == 0;
        }
        /// <summary>
        /// Only a right-button release opens a menu, and only for the first selected node when it
        /// is a PanelBrowserNode; the position is taken relative to the tree view and converted to
        /// screen coordinates.
        /// </summary>
        private void _treeView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Right)
                {
                    Point pt = e.GetPosition(_treeView);
                    if (TreeModel.SelectedNodes.ToList().Count != 0)
                    {
                        (TreeModel.SelectedNodes.First() as PanelBrowserNode)?.ShowContextMenuStrip(PointToScreen(pt), this);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        private void _treeView_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Delete:                      
                        // Delete removes a spray fan only when the first selected object is a
                        // NodeSprayFan and the matching node under the spray fans header is not
                        // being edited, so Delete pressed during an inline rename does not remove
                        // the fan. With nothing selected, ElementAt throws and the catch below
                        // logs it.
                        if ((TreeModel.GetSelectedObjects().ElementAt(0) is NodeSprayFan sprayFanNode) && TreeModel.ExpandedNodes.FirstOrDefault(x => x.Parent != null && x.Text == sprayFanNode.Text && x.Parent.Text == ResManager.GetString("MSG_SPRAY_FANS"))?.IsEditing != true)
                        {
                            sprayFanNode.DeleteSprayFan();
                        }
                        break;
                    case Key.F2:
                        // F2 acts only on a single selection: panels use the tree's inline rename,
                        // while spray fans run their own rename logic.
                        if (TreeModel.GetSelectedObjects().ToList().Count == 1)
                        {
                            if (TreeModel.GetSelectedObjects().ElementAt(0) is NodePanel)
                            {
                                _treeView.RenameSelectedNode();
                            }
                            if (TreeModel.GetSelectedObjects().ElementAt(0) is NodeSprayFan)
                            {
                                (TreeModel.GetSelectedObjects().ElementAt(0) as NodeSprayFan).RenameSprayFan();

                            }

                        }
                        break;
                    // Return hands off to StationHelper.Examine regardless of which node is
                    // selected.
                    case Key.Return:
                        StationHelper.Examine();
                        break;
                }

            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        internal void UnsubscribeSelectionEvents()
        {
            // Passing new delegate instances still removes the earlier handlers, because delegates
            // with the same target and method compare equal.
            Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(Selection_ObjectRemoved);
            Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(SelectedObjects_ObjectAdded);
            ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
        }
        private void _treeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

        }
        private void _treeView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Up:
                        break;
                    case Key.Down:
                        break;
                    case Key.Left:
                        break;
                    case Key.Right:
                        break;

                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        //When any property changed for the particular node
        private void _treeModel_NodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Handles selection and text changes raised by any node in the model; other
                // property names are ignored.
                switch (e.PropertyName)
                {
                    //Event for node selection in the treeview
                    case NODE_SELECT_PROPERTY:
                        {
                            // Skipped while a graphics-driven handler is setting IsSelected on
                            // nodes, so those node changes do not rewrite the graphics selection.
                            if (_bSelectedFlag)
                            {
                                // The graphics selection is rebuilt from scratch: it is cleared
                                // first and then refilled from every node still selected in the
                                // tree.
                                if (Selection.SelectedObjects.Count > 0)
                                {
                                    RemoveObject();
                                }
                                if (!(sender is WpfTreeNode curNode))
                                {
                                    return;
                                }
                                // Example: panels P1 and P2 are selected and the user ctrl-clicks
                                // P2 to deselect it; graphics are cleared, P1's parts are
                                // re-added, then P2's parts are removed below.
                                List<object> listSelectedNodes = TreeModel.GetSelectedObjects().ToList();
                                for (int iNode = 0; iNode < listSelectedNodes.Count; iNode++)
                                {
                                    if (listSelectedNodes[iNode] is WpfTreeNode)
                                    {
                                        // Marks these additions as tree-driven so
                                        // SelectedObjects_ObjectAdded does not reselect nodes in
                                        // response to them.
                                        _bNotSelectedFromUI = false;
                                        SelectNodeInGraphics(listSelectedNodes[iNode] as WpfTreeNode);
                                        _bNotSelectedFromUI = true;

                                    }
                                }
                                // The node that raised the event is only cleared from graphics
                                // when the change deselected it.
                                if (!curNode.IsSelected)
                                {
                                    ClearNodeFromSelection(curNode);
                                }
                            }
                        }
                        break;
                    //Event for node text(name of the node) change in the treeview
                    case NODE_TEXT_PROPERTY:
                        // Renames are only applied with exactly one node selected and a non-null
                        // text.
                        if (TreeModel.GetSelectedObjects().ToList().Count == 1)
                        {
                            if (!(sender is PanelBrowserNode renamingNode))
                            {
                                return;
                            }
                            if (renamingNode.Text != null)
                            {
                                // Rename changes are applied only while the painting ribbon tab is
                                // active; otherwise the node text changes without touching the
                                // panel or workpiece.
                                if (UIEnvironment.ActiveRibbonTab == UIManager.Instance.TabPaintingPP.RibbonTabPainting || UIEnvironment.ActiveNonContextualRibbonTab == UIManager.Instance.TabPaintingPP.RibbonTabPainting)
                                {
                                    if (renamingNode is NodePanel)
                                    {
                                        PaintPanel paintPanel = renamingNode.Tag as PaintPanel;

                                        // If the new label fails validation, the node text is
                                        // reset to the panel's current name and an error is
                                        // logged.
                                        if (renamingNode.CheckAfterLabelEdit(renamingNode.Text, out _ ))
                                        {                                       
                                            // The undo step is labelled with the name from before
                                            // the rename; the rename is skipped when the text
                                            // equals the current name, but the step is still
                                            // opened and closed.
                                            PPUndo.UndoStepStart(paintPanel.Name + "-Rename", false);
                                            if (paintPanel != null && paintPanel.Name != renamingNode.Text)
                                            {
                                                paintPanel.Rename(renamingNode.Text);
                                            }

                                            PPUndo.UndoStepEnd();
                                            // Stores the panel information as attributes again
                                            // after the rename.
                                            PanelXmlHelper.AddPanelInfoAsAttributes();

                                            // Listeners are told about the rename only after the
                                            // undo step has closed.
                                            PanelNameChanged?.Invoke(renamingNode as NodePanel, renamingNode.Text);
                                            renamingNode.HighlightNode(renamingNode.UID);  
                                        }
                                        else
                                        {
                                            CancelEditedValue(renamingNode);
                                            Helper.OutputLog(LogMessageSeverity.Error, ResManager.GetString("MSG_PANEL_INVALID"));
                                        }


                                    }
                                    else if (renamingNode is NodeWorkpiece)
                                    {
                                        PaintWorkpiece workpiece = renamingNode.Tag as PaintWorkpiece;

                                        // Workpieces follow the same validate, undo-wrap and
                                        // revert pattern as panels, but rebuild the tree instead
                                        // of raising PanelNameChanged.
                                        if(renamingNode.CheckAfterLabelEdit(renamingNode.Text, out _))                                                                                     
                                        {
                                            PPUndo.UndoStepStart(workpiece.Name + "-Rename", false);

                                            if (workpiece != null && workpiece.Name != renamingNode.Text)
                                            {
                                                workpiece.Name = renamingNode.Text;

                                            }

                                            PPUndo.UndoStepEnd();
                                            PanelXmlHelper.AddPanelInfoAsAttributes();
                                            NodeWorkpieces.Instance.RefreshTreeNode();                                      
                                        }
                                        else
                                        {
                                            CancelEditedValue(renamingNode);
                                            Helper.OutputLog(LogMessageSeverity.Error, ResManager.GetString("MSG_INVALID_WORKPIECE"));
                                        }
                                    }

                                }
                            }
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Resets a node's text to the name of its tagged panel or workpiece after a failed rename.
        /// </summary>
        private void CancelEditedValue(PanelBrowserNode editedNode)
        {
            try
            {
                // Setting Text here would raise the Text property change again and re-enter the
                // rename handler, so the handler is detached for the reset.
                UnsubscribeNodePropertyChanged();
                if (editedNode is NodePanel)
                {
                    PaintPanel changedPanel = editedNode.Tag as PaintPanel;

                    editedNode.Text = changedPanel.Name;

                }
                else if (editedNode is NodeWorkpiece)
                {
                    PaintWorkpiece changedWorkpiece = editedNode.Tag as PaintWorkpiece;

                    editedNode.Text = changedWorkpiece.Name;

                }
            }
            finally
            {
                // Reattached in finally so that a failure while resetting the text does not leave
                // the tree unable to handle later selections or renames.
                SubscribeNodePropertyChanged();
            }
        }
        /// <summary>
        /// Removes the subscribed eventhandler of property changed of node in the tree
        /// </summary>
        internal void UnsubscribeNodePropertyChanged()
        {
            // Detaches the model's node property change handler.
            TreeModel.NodePropertyChanged -= _treeModel_NodePropertyChanged;
        }

        /// <summary>
        /// Subscribes the eventhandler of property changed of node in the tree
        /// </summary>
        internal void SubscribeNodePropertyChanged()
        {
            // Each call adds one more handler, so calls must be paired with
            // UnsubscribeNodePropertyChanged.
            TreeModel.NodePropertyChanged += _treeModel_NodePropertyChanged;
        }
        /// <summary>
        /// Removes the graphics objects behind a node from the selection: for a workpiece node, the
        /// station object found by its WorkPieceUniqueId; for a panel node, each of its parts. A
        /// null node or any other node type changes nothing.
        /// </summary>
        internal void ClearNodeFromSelection(WpfTreeNode node)
        {
            if (node == null)
            {
                return;
            }
            if (node is NodeWorkpiece)
            {
                ProjectObject pj = StationHelper.GetObjectFromUniqueId((node.Tag as PaintWorkpiece)?.WorkPieceUniqueId)?.FirstOrDefault();
                if (pj != null)
                {
                    // Contains is checked first, so objects that are not selected are left alone;
                    // each removal raises ObjectRemoved, which Selection_ObjectRemoved handles.
                    if (Selection.SelectedObjects.Contains(pj))
                    {
                        Selection.SelectedObjects.Remove(pj);
                    }
                }
            }
            if (node is NodePanel)
            {
                if (node.Tag is PaintPanel panel
                && panel.PartRefs.ToList().Count > 0)
                {
                    foreach (Part item in panel.PartRefs)
                    {
                        if (item != null)
                        {
                            if (Selection.SelectedObjects.Contains(item))
                            {
                                Selection.SelectedObjects.Remove(item);
                            }
                        }
                    }
                }
            }



        }
        /// <summary>
        /// Mirror of ClearNodeFromSelection: adds a workpiece's station object, or every non-null
        /// part of a panel, to the graphics selection. Other node types are ignored, and errors are
        /// logged rather than thrown.
        /// </summary>
        internal void SelectNodeInGraphics(WpfTreeNode node)
        {
            try
            {
                if (node is NodeWorkpiece)
                {
                    ProjectObject pj = StationHelper.GetObjectFromUniqueId(((node as NodeWorkpiece).Tag as PaintWorkpiece)?.WorkPieceUniqueId)?.FirstOrDefault();
                    if (pj != null)
                    {
                        if (!Selection.SelectedObjects.Contains(pj))
                        {
                            Selection.SelectedObjects.Add(pj);
                        }
                    }
                }
                if (node is NodePanel)
                {
                    if (node.Tag is PaintPanel panel
                    && panel.PartRefs.ToList().Count > 0)
                    {
                        foreach (Part item in panel.PartRefs)
                        {
                            if (item != null)
                            {
                                // The Contains check keeps the same part from being added twice
                                // when several selected panels share it.
                                if (!Selection.SelectedObjects.Contains(item))
                                {
                                    Selection.SelectedObjects.Add(item);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {

                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Deselects every tree node tied to an object that left the graphics selection. NodeHelper
        /// supplies candidate nodes by unique id; panel nodes are deselected when their attributes
        /// hold the object's id, and workpiece nodes when their WorkPieceUniqueId matches.
        /// </summary>
        private void Selection_ObjectRemoved(object sender, SelectionEventArgs e)
        {
            try
            {
                // Selections that are not project objects leave the tree unchanged.
                if (!(e.SelectionObject is ProjectObject projObj))
                {
                    return;
                }
                // Suppresses the NODE_SELECT_PROPERTY handling while IsSelected is set below, so
                // the tree does not feed the change back into graphics.
                _bSelectedFlag = false;

                foreach (PanelBrowserNode panelNode in NodeHelper.GetPanelNodeFromUniqueId(projObj.UniqueId).Keys)
                {

                    if (panelNode.Tag is PaintPanel panel)
                    {
                        if (panel.Attributes.ContainsAttributeKey(projObj.UniqueId))
                        {
                            panelNode.IsSelected = false;
                        }
                    }

                    else if (panelNode.Tag is PaintWorkpiece workpiece)
                    {
                        if (workpiece.WorkPieceUniqueId == projObj.UniqueId)
                        {
                            panelNode.IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                // Restored in finally so an exception cannot leave tree-driven selection switched
                // off.
                _bSelectedFlag = true;
            }
        }

        //Expand node
        internal void ExpandNode(WpfTreeNode node)
        {
            // Expands the given node and each ancestor up to the root, so the node becomes
            // visible; a null node does nothing.
            while (node != null)
            {
                node.IsExpanded = true;
                node = node.Parent;
            }
        }
        //We want only one object to be selected in the graphics and the related nodes from the tree when we select a particular node
        private void RemoveObject()
        {
            try
            {
                // The removal handler is detached around Clear, so clearing graphics does not
                // deselect the tree nodes that the user is currently selecting.
                Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(Selection_ObjectRemoved);
                Selection.SelectedObjects.Clear();
                Selection.SelectedObjects.ObjectRemoved += new SelectionEventHandler(Selection_ObjectRemoved);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

        }

        //Event handler for the object added to the graphics in the station-also when we select an object in the graphics its related node gets selected
        private void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
            // Runs only for project objects that were selected outside the tree; additions made by
            // SelectNodeInGraphics are skipped through _bNotSelectedFromUI.
            if (e.SelectionObject is ProjectObject projObj && _bNotSelectedFromUI)
            {
                try
                {
                    // Setting IsSelected on nodes below must not start a new graphics selection
                    // pass, so tree-driven handling is switched off until the finally block.
                    _bSelectedFlag = false;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // The first child of the root is deselected before matching nodes are
                    // selected.
                    if (TreeModel.Root != null && TreeModel.Root.Children.Count > 0)
                    {
                        if ((TreeModel.Root.Children.ElementAt(0) is PanelBrowserNode noprogramNode))
                        {
                            noprogramNode.IsSelected = false;
                        }
                    }
                    // A panel node is selected when its attributes hold the object's id, and a
                    // workpiece node when its WorkPieceUniqueId matches, so one graphics object
                    // can select several nodes.
                    foreach (PanelBrowserNode panelNode in NodeHelper.GetPanelNodeFromUniqueId(projObj.UniqueId).Keys)
                    {
                        if (panelNode.Tag is PaintPanel panel)
                        {
                            if (panel.Attributes.ContainsAttributeKey(projObj.UniqueId))
                            {
                                panelNode.IsSelected = true;
                            }
                        }
                        else if (panelNode.Tag is PaintWorkpiece workpiece)
                        {
                            if (workpiece.WorkPieceUniqueId == projObj.UniqueId)
                            {
                                panelNode.IsSelected = true;
                            }
                        }
                    }
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                }
                finally { _bSelectedFlag = true; }
            }
        }


        #endregion
        #region Clear Objects
        /// <summary>
        /// Detaches both sets of handlers before clearing the root's children and the node
        /// singletons, so clearing the tree raises no selection or rename handling; handlers must
        /// be subscribed again before the tree is reused.
        /// </summary>
        internal void ClearObjects()
        {
            UnsubscribeNodePropertyChanged();
            UnsubscribeSelectionEvents();
            TreeModel.Root.Children.Clear();
            NodeWorkpieces.ClearInstance();
            NodeSprayFans.ClearInstance();
        }
        #endregion
        #endregion
    }
}
