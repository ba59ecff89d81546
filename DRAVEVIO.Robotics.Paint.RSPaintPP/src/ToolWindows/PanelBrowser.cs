/*
 * Shows the processed workpieces and their paint panels in one tree and routes every context-menu
 * command to a setting editor, a tree-node method or an add-in handler. When the control is built,
 * the tree is filled from panel data serialized on graphic component groups under the "PanelInfo"
 * attribute. Only if no group holds that data does it fall back to the station-wide "PersistMesh"
 * attribute. A right mouse-up picks one of three context menus from the type of the first selected
 * node, and each menu's Opening handler enables items from the selection count and the copy lists.
 * Most commands close the current property editor before showing a new one through
 * FunctionToolEditor. Copy and paste share two static lists across all instances, and deletes and
 * renames notify ptsHandler and the panel-area UI after the tree and attributes have changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Data;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Controls;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;

using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows
{
    /// <summary>
    /// Summary description for Browser.
    /// </summary>
    public class PanelBrowser : System.Windows.Forms.UserControl
    {
        #region GUI Code

        /// <summary>
        /// Static, so every PanelBrowser instance shares the editor that was shown last.
        /// </summary>
        private static SettingEditor functionToolEditor = null;
        internal static SettingEditor FunctionToolEditor
        {
            get
            {
                return functionToolEditor;
            }

            // A null assignment is ignored, so the property keeps the last non-null editor;
            // ResetOnRename depends on it still referring to that editor after it was shown.
            set
            {
                if (value != null)
                {
                    functionToolEditor = value;
                }
            }
        }
        /// <summary>
        /// Exposes the designer-created tree; other parts of the add-in reach this browser's tree
        /// through PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView.
        /// </summary>
        internal PPPCustomTreeView PanelTreeView
        {
            get
            {
                if (_panelTreeView != null)
                {
                    return _panelTreeView;
                }
                return null;
            }
        }

        /// <summary>
        /// Set by the rename-panel command to the panel node whose label edit was started, so the
        /// editor reset can use its text.
        /// </summary>
        NodePanel selectedPanelNodeForEdit = null;
        /// <summary>
        /// Static copy buffer for workpieces, filled by the workpiece Copy command and read by
        /// Paste WorkPiece and by the workpieces menu's Opening handler. It holds the tree node
        /// objects themselves, not snapshots, so later changes to those nodes show through.
        /// </summary>
        private static List<PntPanel> copiedWorkpiecesReference = new List<PntPanel>();
        /// <summary>
        /// Static copy buffer for panels, filled by the panel Copy command and read by Paste Panel
        /// and by the workpiece menu's Opening handler to enable pasting.
        /// </summary>
        private static List<PntPanel> copiedPanelsReference = new List<PntPanel>();
        /// <summary>
        /// Image list shared by all instances; the first constructor creates it and later ones
        /// reuse it.
        /// </summary>
        internal static ImageList _imageList = null;
        /// <summary>
        /// Receives each clone made by Paste WorkPiece, so after a paste of several workpieces only
        /// the last clone is held here.
        /// </summary>
        private NodeWorkpiece _CopiedWorkpieceObject = null;

        #region designer fields

        private System.ComponentModel.IContainer components;
        private PPPCustomTreeView _panelTreeView;
        private System.Windows.Forms.ContextMenuStrip cntxtMenuWorkpieces;
        private System.Windows.Forms.ContextMenuStrip cntxtMenuWorkpiece;
        private System.Windows.Forms.ContextMenuStrip cntxtMenuPanel;
        private System.Windows.Forms.ToolStripMenuItem menuItem_CopyWorkpiece;
        private System.Windows.Forms.ToolStripMenuItem menuItem_PastPanel;
        private System.Windows.Forms.ToolStripMenuItem menuItem_DeleteWorkpiece;
        private System.Windows.Forms.ToolStripMenuItem menuItem_RenameWorkpiece;
        private System.Windows.Forms.ToolStripMenuItem menuItem_NewPanel;
        private System.Windows.Forms.ToolStripSeparator Separator1;
        private System.Windows.Forms.ToolStripSeparator Separator2;
        private System.Windows.Forms.ToolStripMenuItem menuItem_ImportWorkpiece;
        private System.Windows.Forms.ToolStripMenuItem menuItem_SelectFromStation;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuItem_EmptyWorkpiece;
        private System.Windows.Forms.ToolStripMenuItem menuItem_ShowBodies;
        private System.Windows.Forms.ToolStripMenuItem menuItem_PasteWorkpiece;
        private System.Windows.Forms.ToolStripMenuItem menuItem_GeneratePath;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuItem_ShowPart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuItem_CopyPanel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuItem_DeletePanel;
        private System.Windows.Forms.ToolStripMenuItem menuItem_RenamePanel;
        private System.Windows.Forms.ToolStripMenuItem menuItem_EditPanel;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Split;
        private System.Windows.Forms.ToolStripMenuItem menuItem_CuttingPlane;
        private System.Windows.Forms.ToolStripMenuItem menuItem_FreeHand;
        private System.Windows.Forms.ToolStripMenuItem menuItem_ExtractPanel;
        private System.Windows.Forms.ToolStripMenuItem menuItem_ExpandCotract;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem menuItem_MoveToWorkpiece;
        private System.Windows.Forms.ToolStripMenuItem menuItem_MergeWith;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Moveto_Dummy;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Mergewith_Dummy;
        private System.Windows.Forms.ToolStripMenuItem divideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem examineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wpDivideToolStripMenuItem;

        #endregion

        #region constructors
        /// <summary>
        /// The order matters: InitializeComponent must create the tree and menu items before
        /// AddIconInImageList sets the Examine image. The tree then gets the image list before
        /// InitalizeEdit adds nodes.
        /// </summary>
        public PanelBrowser()
        {
            InitializeComponent();
            AddIconInImageList();
            _panelTreeView.ImageList = _imageList;
            this.InitalizeEdit();
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        #endregion
        #region Panel Browser Methods

        /// <summary>
        /// Creates the shared list lazily and adds each image only when its key is missing, so
        /// building a second browser does not add duplicate images.
        /// </summary>
        private void AddIconInImageList()
        {
            if (_imageList == null)
            {
                _imageList = new ImageList();
            }

            if (!_imageList.Images.ContainsKey("WORKPIECES"))
            {
                _imageList.Images.Add("WORKPIECES", (Image)Properties.RibbonImages.MeshModel11);
            }
            if (!_imageList.Images.ContainsKey("BROKENWORKPIECE"))
            {
                _imageList.Images.Add("BROKENWORKPIECE", (Image)Properties.RibbonImages.CreateComponentGroup);
            }

            if (!_imageList.Images.ContainsKey("NEWPANEL"))
            {
                _imageList.Images.Add("NEWPANEL", (Image)Properties.RibbonImages.CreatePanel);
            }
            
            // Examine Menu Item
            examineToolStripMenuItem.Image = this.GetExamineMenuImage();
        }

        /// <summary>
        /// Initializes the edit
        /// </summary>
        private void InitalizeEdit()
        {
            // The "as" cast yields null when the active project is not a Station; the loop below
            // would then throw, and the catch only logs the error.
            Station st = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as Station;
            PanelSerialization serializeObject = new PanelSerialization();

            try
            {
                // Subscribes to a static event, which keeps this instance reachable until
                // DeinitizeEdit removes the handler. Removing it with a new delegate works because
                // delegates compare equal by target and method.
                PntPanel.Changed += new ChangedEventHandler(PaintPanel_Changed);

                // The tree is cleared first, so it ends up with exactly one root, the
                // NodeWorkpieces singleton, and loaded workpieces attach beneath it.
                _panelTreeView.Nodes.Clear();

                if (!_panelTreeView.Nodes.Contains(NodeWorkpieces.Instance))
                {
                    _panelTreeView.Nodes.Add(NodeWorkpieces.Instance);
                }

                // Records whether any group supplied panel data, which decides whether the
                // station-wide fallback below is used.
                bool dataLoaded = false;
                #region Load from group if we have the serialization data
                // Only top-level groups are searched, together with their nested groups;
                // components that are not groups are skipped entirely.
                foreach (GraphicComponent gc in st.GraphicComponents)
                {
                    if (gc is GraphicComponentGroup)
                    {
                        var groups = GetGroupsRecursively(gc);
                        if (groups.Count > 0)
                        {
                            foreach (var grp in groups)
                            {
                                // Every group that carries "PanelInfo" is loaded into the same
                                // tree. With two such groups, LoadProcessedWorkpiecesInformation
                                // runs twice and both sets of workpieces appear.
                                if (grp.Attributes.ContainsAttributeKey("PanelInfo"))
                                {
                                    string serializedSThree = grp.Attributes["PanelInfo"].ToString();
                                    SelectedWorkPieces selectedSThree = serializeObject.DeserializeObject(serializedSThree);
                                    serializeObject.LoadProcessedWorkpiecesInformation(_panelTreeView, selectedSThree);
                                    dataLoaded = true;
                                }
                            }
                        }
                    }
                }
                #endregion
                #region Added for increased speed after the serializtion method fell short

                // The station attribute is read only when no group had data, so group data takes
                // precedence and the two sources are never both loaded.
                if (!dataLoaded && st.Attributes.ContainsAttributeKey("PersistMesh"))
                {
                    SelectedWorkPieces selected = serializeObject.DeserializeObject(st.Attributes["PersistMesh"].ToString());
                    serializeObject.LoadProcessedWorkpiecesInformation(this._panelTreeView, selected);
                }

                #endregion
            }
            catch (Exception ex)
            {
                // A failure part-way leaves whatever was loaded so far in the tree; the error is
                // logged rather than rethrown.
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                // Runs even after an exception, so the "loaded" message appears whenever at least
                // one workpiece node exists, including after a partial load.
                if (NodeWorkpieces.Instance.GetNodeCount(false) > 0)
                {
                    PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("MSG_LOADED_PANELS"));
                }
            }
        }

        
        /// <summary>
        /// Collects groups depth-first in pre-order: the given component first if it is a group,
        /// then groups reached only through chains of group children. For group A holding group B,
        /// which holds group C, plus a part, the result is [A, B, C]; groups under a non-group
        /// child are not reached.
        /// </summary>
        private List<GraphicComponentGroup> GetGroupsRecursively(GraphicComponent gc)
        { 
            var groups = new List<GraphicComponentGroup>();

            if (gc is GraphicComponentGroup)
            {
                groups.Add(gc as GraphicComponentGroup);
            }

            // A null component or one with no children ends the recursion; a null argument yields
            // an empty list.
            if (gc == null || gc.Children == null || !gc.Children.Any())
            {
                return groups;
            }

            gc.Children.OfType<GraphicComponentGroup>().ToList().ForEach(child => groups.AddRange(GetGroupsRecursively(child)));

            return groups;
        }

        /// <summary>
        /// Deinitializes the edit
        /// </summary>
        /// 
        internal void DeinitizeEdit()
        {
            // Counterpart to InitalizeEdit: detaches the root node and drops the static event
            // subscription so this instance is no longer referenced through PntPanel.
            NodeWorkpieces.Instance.RemoveNode();
            PntPanel.Changed -= new ChangedEventHandler(PaintPanel_Changed);
        }

        /// <summary>
        /// Occurs when paint panel node get updated
        /// </summary>
        private void PaintPanel_Changed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads the panel browser.reloads the serialized mesh from the station attributes
        /// </summary>
        private void ReloadPanelBrowser(Station station, PanelSerialization serialization)
        {
            // Clear all the existing nodes from the treeview
            int totalBodyCount = NodeWorkpieces.Instance.GetNodeCount(false);
            // The count is taken before the loop, so the loop runs a fixed number of times while
            // the collection shrinks.
            if (totalBodyCount > 0)
            {
                for (int i = 0; i < totalBodyCount; i++)
                {
                    // Always takes index 0, because removing a node shifts the next one down. With
                    // three workpieces the loop removes Nodes[0] three times.
                    Object remove = ((NodeWorkpiece)NodeWorkpieces.Instance.Nodes[0]);
                    ((NodeWorkpiece)remove).Remove();
                }
            }

            //If station has persist mesh attribute then load treeview with the data in attribute
            if (station.Attributes.ContainsAttributeKey("PersistMesh"))
            {
                // When the station has no "PersistMesh" data, the tree keeps only the bare root,
                // which is re-added if it had been detached.
                SelectedWorkPieces selectedWorkPieces = serialization.DeserializeObject(station.Attributes["PersistMesh"].ToString());
                serialization.LoadProcessedWorkpiecesInformation(_panelTreeView, selectedWorkPieces);
            }
            else
            {
                if (!_panelTreeView.Nodes.Contains(NodeWorkpieces.Instance))
                {
                    _panelTreeView.Nodes.Add(NodeWorkpieces.Instance);
                }
            }
        }

        /// <summary>
        /// Handles the AfterSelect event of the _panelTreeView control.
        /// Sets the SelectedImageIndex of the selected node.
        /// Creates new override panel
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TreeViewEventArgs"/> instance containing the event data.</param>
        private void _panelTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Every node in this tree is cast to PntPanel. Copying ImageIndex into
            // SelectedImageIndex keeps a node's icon unchanged when it becomes selected.
            PntPanel pnode = (PntPanel)e.Node;
            pnode.SelectedImageIndex = pnode.ImageIndex;
            // ClearNewPanel is called with the panel's text only while the create-panel editor
            // exists and the new selection is a panel.
            if (DRAVEVIO.Robotics.Paint.RSPaintPP.PaintAddin.createPanelEditor != null && ((PntPanel)e.Node).Type == PntPanel.PanelNodeType.Panel)
            {
                PaintAddin.createPanelEditor.ClearNewPanel(e.Node.Text);
            }
        }

        /// <summary>
        /// Handles the MouseUp event of the _panelTreeView control.
        /// Shows the respective context menu
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void _panelTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            // The menu is chosen by the type of the first selected node only, so a mixed selection
            // gets the menu of whichever node is first. The point is in tree client coordinates,
            // which matches Show(_panelTreeView, point).
            PPPCustomTreeView _customTreeView = sender as PPPCustomTreeView;
            System.Drawing.Point point = new System.Drawing.Point(e.X, e.Y);

            if (_customTreeView.SelectionList.Count > 0)
            {
                if (_customTreeView.SelectionList[0].Type == PntPanel.PanelNodeType.WorkPieces && e.Button == MouseButtons.Right)
                {
                    cntxtMenuWorkpieces.Show(_panelTreeView, point);
                }

                else if (_customTreeView.SelectionList[0].Type == PntPanel.PanelNodeType.BreakedWorkpiece && e.Button == MouseButtons.Right)
                {
                    cntxtMenuWorkpiece.Show(_panelTreeView, point);
                }
                else if (_customTreeView.SelectionList[0].Type == PntPanel.PanelNodeType.Panel && e.Button == MouseButtons.Right)
                {
                    cntxtMenuPanel.Show(_panelTreeView, point);
                }
            }
        }
       

        /// <summary>
        /// Handles the GotFocus event of the _panelTreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _panelTreeView_GotFocus(object sender, EventArgs e)
        {
            if (_panelTreeView.SingleSelectedNode != null)
            {
                if (PaintAddin.createPanelEditor != null && _panelTreeView.SingleSelectedNode.Type == PntPanel.PanelNodeType.Panel)
                {
                    PaintAddin.createPanelEditor.ClearNewPanel(_panelTreeView.SingleSelectedNode.Text);
                }
            }
        }
        #endregion

        #region Ctx Menu Items

        #region workpiece context menu items
        /// <summary>
        /// Handles the Click event of the menuItem_ImportWorkpiece control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_ImportWorkpiece_Click(object sender, EventArgs e)
        {
            bool licenseExist = true;
            if (licenseExist)
            {
                try
                {
                    // Import runs against the task of the active tab. UndoStepCLear is in finally
                    // so it runs whether the import succeeds or throws.
                    LgTask task = PaintSystemNode.GetLgTaskFromActiveTab();
                    new ImportWorkPiece(task);
                }
                catch (Exception ex)
                {
                    PaintAddin.ErrorLog(ex);
                }
                finally
                {
                    PaintAddin.UndoStepCLear();
                }
            }
        }

        private void menuItem_SelectFromStation_Click(object sender, EventArgs e)
        {
            try
            {
                // This sequence recurs throughout: close the editor currently shown, create the
                // new one, store it in FunctionToolEditor, and show it at its own Size.
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                FunctionToolEditor = new SelectFromStation(true);
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(FunctionToolEditor, FunctionToolEditor.Size);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                PaintAddin.UndoStepCLear();
            }
        }

        /// <summary>
        /// Handles the Click event of the mnuItem_EmptyWorkpiece control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mnuItem_EmptyWorkpiece_Click(object sender, EventArgs e)
        {
            // The name comes from NodeWorkpieces before anything is created. The group is added to
            // the station before it gets its "PaintingMeshModel" attribute and name, and the node
            // receives the group as its Component.
            string workpieceName = string.Empty;
            // The whole creation is wrapped in one undo step; finally ends it and then calls
            // UndoStepCLear, whether creation succeeded or not.
            PaintAddin.UndoStepStart("Empty Workpiece", false);
            try
            {
                NodeWorkpieces nodeWorkpieces = NodeWorkpieces.Instance;
                workpieceName = nodeWorkpieces.GetValidEmptyWorkpieceName();

                var newGrp = new GraphicComponentGroup();
                Station station = (Station)DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject;
                station.GraphicComponents.Add(newGrp);
                newGrp.Attributes.Add("PaintingMeshModel", "true");
                newGrp.Name = workpieceName;

                NodeBreakedWorkpiece newWorkpiece = new NodeBreakedWorkpiece(nodeWorkpieces, workpieceName) { Component = newGrp };

                // The panel-area view is told about the new workpiece with the "newworkpiece" tag
                // only while it is open.
                if (DRAVEVIO.Robotics.Paint.RSPaintPP.PaintAddin.panelAreaUI != null && PaintAddin.IsPanelAreaOpen)
                { PaintAddin.panelAreaUI.updateTreeview(PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView, workpieceName, "newworkpiece"); }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, ex.Message, "");
            }
            finally
            {
                PaintAddin.UndoStepEnd();
                PaintAddin.UndoStepCLear();
            }
        }

        /// <summary>
        /// Handles the Click event of the menuItem_PasteWorkpiece control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_PasteWorkpiece_Click(object sender, EventArgs e)
        {
            if (copiedWorkpiecesReference != null)
            {
                string strUndoStepName = "Paste Workpiece";
                PaintAddin.UndoStepStart(strUndoStepName, false);

                try
                {
                    // Only entries of type BreakedWorkpiece are cloned; any other copied node is
                    // skipped without a message. One log line is written per clone.
                    foreach (PntPanel workpieceObj in copiedWorkpiecesReference)
                    {
                        if (workpieceObj.Type == PntPanel.PanelNodeType.BreakedWorkpiece)
                        {
                            _CopiedWorkpieceObject = (workpieceObj as NodeBreakedWorkpiece).Clone() as NodeBreakedWorkpiece;
                            PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, _CopiedWorkpieceObject.Text + " pasted successfully", "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    PaintAddin.ErrorLog(ex);
                }
                finally
                {
                    PaintAddin.UndoStepEnd();
                }
            }
        }

        #endregion

        #region Pane Context Menu Items
        /// <summary>
        /// Handles the Click event of the menuItem_NewPanel control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_NewPanel_Click(object sender, EventArgs e)
        {
            // Opens NewPanel on the selected workpiece with true, whereas Edit Panel passes a
            // panel node with false.
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PntPanel panel = _panelTreeView.SingleSelectedNode;
            FunctionToolEditor = new NewPanel(panel, true);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(FunctionToolEditor, FunctionToolEditor.Size);
        }

        /// <summary>
        /// Handles the Click event of the menuItem_CopyWorkpiece control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_CopyWorkpiece_Click(object sender, EventArgs e)
        {
            // Replaces the buffer rather than appending, so each Copy leaves exactly the current
            // selection, in selection order.
            copiedWorkpiecesReference.Clear();
            copiedWorkpiecesReference.AddRange(_panelTreeView.SelectionList);
        }

        /// <summary>
        /// Handles the Click event of the menuItem_PastPanel control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_PastPanel_Click(object sender, EventArgs e)
        {
            if (copiedPanelsReference != null)
            {
                // Paste acts only when the single selected node is a BreakedWorkpiece; for any
                // other selection nothing happens and nothing is logged.
                PntPanel panelReference = _panelTreeView.SingleSelectedNode;
                if (panelReference.Type == PntPanel.PanelNodeType.BreakedWorkpiece)
                {
                    NodeWorkpiece parentWorkpiece = panelReference as NodeWorkpiece;
                    // All buffered panels are copied into the target in one call. The ptsHandler
                    // is then notified of panel creation, a message is logged, and the open
                    // panel-area view refreshes with the "pastepanel" tag.
                    NodePanel.CopyPanelintoWorkpiece(copiedPanelsReference, parentWorkpiece);                    

                    if (PaintAddin.ptsHandler != null)
                    {
                        PaintAddin.ptsHandler.OnPanelCreation();
                    }

                    PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("MSG_PANEL_COPIEDTO") + " " + parentWorkpiece.Text);
                    if (DRAVEVIO.Robotics.Paint.RSPaintPP.PaintAddin.panelAreaUI != null && PaintAddin.IsPanelAreaOpen)
                    { PaintAddin.panelAreaUI.updateTreeview(PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView, parentWorkpiece.Text, "pastepanel"); }
                }                
            }
        }

        #endregion

        #region workpiece & Panel Context Menu Items
        /// <summary>
        /// Handles the Click event of the menuItem_DeleteWorkpiece control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_DeleteWorkpiece_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"),
                                                        ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"),
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                string strUndoStepName = "Delete Workpiece";
                PaintAddin.UndoStepStart(strUndoStepName, false);

                try
                {
                    List<PntPanel> selectedWorkpieceList = new List<PntPanel>();
                    // The selection is copied first because entries are removed from SelectionList
                    // inside the loop; enumerating SelectionList directly while removing from it
                    // would throw InvalidOperationException.
                    selectedWorkpieceList.AddRange(_panelTreeView.SelectionList);

                    if (selectedWorkpieceList.Count > 0)
                    {
                        foreach (PntPanel workpieceObj in selectedWorkpieceList)
                        {
                            (workpieceObj as NodeWorkpiece).Remove();
                            if (PanelTreeView.SelectionList.Contains(workpieceObj))
                            {
                                PanelTreeView.SelectionList.Remove(workpieceObj);
                            }
                            OnWorkpiecelDeletion(workpieceObj.Text);
                        }

                        PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("MSG_WORKPIECE_DELETED"));
                    }

                    // UndoStepEnd is reached on both the normal and the exception path, so the
                    // step opened above is always closed.
                    PaintAddin.UndoStepEnd();
                }
                catch
                {
                    PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString("MSG_WORKPIECE_DELETED_FAILED"));
                    PaintAddin.UndoStepEnd();
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the menuItem_RenameWorkpiece control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_RenameWorkpiece_Click(object sender, EventArgs e)
        {
            string strUndoStepName = "Rename Workpiece";
            PaintAddin.UndoStepStart(strUndoStepName, false);

            try
            {
                // Only starts in-place editing. The rename itself happens in
                // _panelTreeView_AfterLabelEdit, which opens its own undo step, so the step opened
                // here closes at once.
                NodeWorkpiece workpieceNode = _panelTreeView.SingleSelectedNode as NodeWorkpiece;
                workpieceNode.TreeView.LabelEdit = true;
                workpieceNode.BeginEdit();
                PaintAddin.UndoStepEnd();
            }
            catch
            {
                PaintAddin.UndoStepEnd();
            }
        }

        /// <summary>
        /// Handles the Click event of the menuItem_GeneratePath control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_GeneratePath_Click(object sender, EventArgs e)
        {
            Station linkStation = (Station)DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject;

            // The selected node is passed as a NodePanel (null when it is not a panel) together
            // with the root. The path-generation editor is shown without closing the previous
            // editor first.
            FunctionToolEditor = new AutoPaintStroke(_panelTreeView.SingleSelectedNode as NodePanel, NodeWorkpieces.Instance);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(FunctionToolEditor, FunctionToolEditor.Size);
        }

        private void menuItem_CopyPanel_Click(object sender, EventArgs e)
        {
            // Like workpiece Copy, this replaces the panel buffer with the current selection's
            // node objects.
            copiedPanelsReference.Clear();
            copiedPanelsReference.AddRange(_panelTreeView.SelectionList);
        }

        /// <summary>
        /// Handles the Click event of the menuItem_DeletePanel control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_DeletePanel_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"),
                                                            ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"),
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {

            
                List<PntPanel> selectedPanelsList = new List<PntPanel>();
                // A snapshot of the selection, for the same reason as in workpiece deletion:
                // entries are removed from SelectionList inside the loop.
                selectedPanelsList.AddRange(_panelTreeView.SelectionList);

                if (selectedPanelsList.Count > 0)
                {
                    foreach (PntPanel panelObj in selectedPanelsList)
                    {
                        // The parent and its name are read before Remove, while the panel is still
                        // attached, so the owning workpiece is known after the node is detached.
                        string workpieceName = panelObj.Parent.Text;
                        NodeWorkpiece workpieceObj = panelObj.Parent as NodeWorkpiece;
                        (panelObj as NodePanel).Remove();

                        if (PanelTreeView.SelectionList.Contains(panelObj))
                        {
                            PanelTreeView.SelectionList.Remove(panelObj);
                        }

                        if (workpieceObj != null)
                        {
                            // Rewrites the remaining panels into the workpiece's attributes so the
                            // saved data matches the tree; skipped when the parent is not a
                            // NodeWorkpiece.
                            workpieceObj.UpdatePanelInfoAsAttributes();
                        }

                       
                        // Notifications go out per panel, after the tree and attributes have been
                        // updated, using the workpiece name captured before removal.
                        OnPanelDeletion(workpieceName, panelObj.Text);
                        if (DRAVEVIO.Robotics.Paint.RSPaintPP.PaintAddin.panelAreaUI != null && PaintAddin.IsPanelAreaOpen)
                        { PaintAddin.panelAreaUI.updateTreeview(PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView, panelObj.Text, "deletepanel"); }
                    }

                    PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Information, ResManager.GetString("MSG_PANEL_DELETED"));
                }
            }
            else
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString("MSG_PANEL_DELETED_FAILED"));
            }

        }

        /// <summary>
        /// Forwards a panel deletion to ptsHandler only when one is registered.
        /// </summary>
        void OnPanelDeletion(string workpieceName, string panelName)
        {
            if (PaintAddin.ptsHandler != null)
            {
                PaintAddin.ptsHandler.OnPanelDeletion(workpieceName, panelName);
            }
        }

        /// <summary>
        /// Notifies ptsHandler and, when it is open, the panel-area view with the "deleteworkpiece"
        /// tag.
        /// </summary>
        void OnWorkpiecelDeletion(string workpieceName)
        {
            if (PaintAddin.ptsHandler != null)
            {
                PaintAddin.ptsHandler.OnWorkpieceDeletion(workpieceName);
            }
            if (DRAVEVIO.Robotics.Paint.RSPaintPP.PaintAddin.panelAreaUI != null && PaintAddin.IsPanelAreaOpen)
            { PaintAddin.panelAreaUI.updateTreeview(PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView, workpieceName, "deleteworkpiece"); }
        }

        /// <summary>
        /// Handles the Click event of the menuItem_RenamePanel control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_RenamePanel_Click(object sender, EventArgs e)
        {
            // The open panel area is saved for its current workpiece before editing begins, so its
            // state is stored under the name the panel still has.
            if (PaintAddin.panelAreaUI != null && PaintAddin.IsPanelAreaOpen)
            { PaintAddin.panelAreaUI.SavePanelArea(PaintAddin.panelAreaUI.GetCurrentWorkpiece); }
            selectedPanelNodeForEdit = _panelTreeView.SingleSelectedNode as NodePanel;
            selectedPanelNodeForEdit.TreeView.LabelEdit = true;
            selectedPanelNodeForEdit.BeginEdit();
            // Runs right after BeginEdit, while the node still shows its old name; only a Freehand
            // editor uses this text.
            ResetOnRename(FunctionToolEditor, selectedPanelNodeForEdit.Text);
        }

        /// <summary>
        /// Handles the Click event of the menuItem_EditPanel control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_EditPanel_Click(object sender, EventArgs e)
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PntPanel editPanel = _panelTreeView.SingleSelectedNode;
            // Reuses the NewPanel editor in edit mode, false, on the selected panel.
            FunctionToolEditor = new NewPanel(editPanel, false);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(FunctionToolEditor, FunctionToolEditor.Size);
        }

        #endregion

        /// <summary>
        /// Handles the AfterLabelEdit event of the _panelTreeview control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.NodeLabelEditEventArgs"/> instance containing the event data.</param>
        private void _panelTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            string strUndoStepName = "";

            // Panel and workpiece labels follow separate rules. Each branch opens its own undo
            // step and ends it on both the normal and the exception path.
            if (e.Node is NodePanel)
            {
                strUndoStepName = "Rename Panel";
                PaintAddin.UndoStepStart(strUndoStepName, false);

                try
                {
                    // An empty label cancels the edit. Any other label must pass
                    // ValidatePanelName, and a failure is logged with the label text and cancels
                    // the edit.
                    if (e.Label != string.Empty)
                    {
                        if (NodePanel.ValidatePanelName(e.Label))
                        {
                            try
                            {
                                // Names must be unique only within the parent workpiece's
                                // PanelCollection. A duplicate cancels the edit with a warning,
                                // and any exception during the lookup or replacement is reported
                                // the same way.
                                if (!(((NodePanel)e.Node).Parent as NodeWorkpiece).PanelCollection.Contains(e.Label))
                                {
                                    NodeWorkpiece parentWorkpieceNode = ((NodePanel)e.Node).Parent as NodeWorkpiece;
                                    string oldPanelName = e.Node.Name;

                                    // The collection is keyed by the node's Name, so the old entry
                                    // is fetched by Name before removal; it is kept to serve as
                                    // the before-state passed to OnPanelRename.
                                    Panel1 updatePanel = parentWorkpieceNode.PanelCollection[oldPanelName];
                                    parentWorkpieceNode.PanelCollection.Remove(oldPanelName);

                                    Panel1 renamePanel = new Panel1();
                                    renamePanel.Name = e.Label;
                                    parentWorkpieceNode.PanelCollection.Add(renamePanel);

                                    // Name and Text are both set, so later collection lookups by
                                    // Name use the new key that was just added.
                                    e.Node.Name = e.Label;
                                    e.Node.Text = e.Label;

                                    // Attributes are rewritten before handlers are notified, so
                                    // anything reacting to the rename sees the saved data already
                                    // updated.
                                    parentWorkpieceNode.UpdatePanelInfoAsAttributes();
                                    string str = (((NodePanel)e.Node).Parent as DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpiece).Text;
                                    OnPanelRename(str, updatePanel, renamePanel);
                                }
                                else
                                {
                                    //Panel name already exist in the workpiece...allow to renmae another node
                                    e.CancelEdit = true;
                                    PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_PANEL_NAMEEXIST"));
                                }
                            }
                            catch
                            {
                                e.CancelEdit = true;
                                PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_PANEL_NAMEEXIST"));
                            }
                        }
                        else
                        {
                            if (e.Label != null)
                            {
                                PaintAddin.OutputLog(LogMessageSeverity.Error, e.Label + " " + ResManager.GetString("MSG_PANEL_INVALIDNAME"));
                            }
                            e.CancelEdit = true; // invalid Panel name
                        }
                    }
                    else
                    {
                        e.CancelEdit = true;
                    }

                    PaintAddin.UndoStepEnd();
                }
                catch
                {
                    PaintAddin.UndoStepEnd();
                }
            }
            else if (e.Node is NodeWorkpiece)
            {
                strUndoStepName = "Rename Workpiece";
                PaintAddin.UndoStepStart(strUndoStepName, false);

                try
                {
                    // A null label means the edit ended without a new value; the workpiece then
                    // keeps its name and no message is logged.
                    if (e.Label != null)
                    {
                        if (e.Label != string.Empty)
                        {
                            try
                            {
                                // The old text is captured first so handlers receive an old/new
                                // pair. For example, renaming "WP1" to "Door" sends ("WP1",
                                // "Door").
                                string oldWPName = e.Node.Text;

                                e.Node.Name = e.Label;

                                // When the component already has the requested name, the edit is
                                // cancelled and nothing else changes.
                                if (!((NodeWorkpiece)e.Node).Component.Name.Equals(e.Label))
                                {
                                    ((NodeWorkpiece)e.Node).Component.Name = e.Label;
                                    this.Text = e.Label;
                                    e.Node.Text = e.Label;
                                    ((DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpiece)e.Node).UpdatePanelInfoAsAttributes();
                                    if (PaintAddin.ptsHandler != null)
                                    {
                                        PaintAddin.ptsHandler.OnWorkpieceRename(oldWPName, e.Label);
                                    }
                                    if(DRAVEVIO.Robotics.Paint.RSPaintPP.PaintAddin.panelAreaUI != null && PaintAddin.IsPanelAreaOpen)
                                    {
                                        PaintAddin.panelAreaUI.WorkpieceRename(oldWPName, e.Label);
                                    }
                                }
                                else
                                {
                                    e.CancelEdit = true;
                                }
                            }
                            catch
                            {
                                // Any exception while renaming the component or its node is
                                // reported as the workpiece name already existing, and the label
                                // edit is cancelled.
                                e.CancelEdit = true;
                                PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_WORKPIECE_NAMEEXIST"));
                            }
                        }
                        else
                        {
                            if (e.Label != null)
                            {
                                PaintAddin.OutputLog(LogMessageSeverity.Warning, e.Label + " " + ResManager.GetString("MSG_WORKPIECE_INVALIDNAME"));
                                e.CancelEdit = true; // invalid workpiece name
                            }
                        }
                    }
                    PaintAddin.UndoStepEnd();
                }
                catch
                {
                    PaintAddin.UndoStepEnd();
                }
            }
        }

        /// <summary>
        /// Passes both names to ptsHandler when one is registered and to the panel-area view when
        /// it is open.
        /// </summary>
        void OnPanelRename(string workpieceName, Panel1 panelBeforeRename, Panel1 panelAfterRename)
        {
            if (PaintAddin.ptsHandler != null)
            {
                PaintAddin.ptsHandler.OnPanelRename(workpieceName, panelBeforeRename.Name, panelAfterRename.Name);
            }
            if (DRAVEVIO.Robotics.Paint.RSPaintPP.PaintAddin.panelAreaUI != null && PaintAddin.IsPanelAreaOpen)
            {
                PaintAddin.panelAreaUI.PanelRename(panelBeforeRename.Name, panelAfterRename.Name);
            }
        }

        /// <summary>
        /// Handles the Click event of the menuItem_ExtractPanel control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuItem_ExtractPanel_Click(object sender, EventArgs e)
        {
            ExtractBody();
        }

        /// <summary>
        /// Internal so other parts of the add-in can start body extraction on the selected panel,
        /// just as the menu item does.
        /// </summary>
        internal void ExtractBody()
        {
            try
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                PntPanel panelExtract = _panelTreeView.SingleSelectedNode as NodePanel;
                FunctionToolEditor = new ExtractBodies(panelExtract);
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(FunctionToolEditor, FunctionToolEditor.Size);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Handles the Opening event of the cntxtMenuWorkpieces control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void cntxtMenuWorkpieces_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Paste WorkPiece is enabled only while the workpiece buffer is non-empty.
            // Expand/Contract shows "Contract All" when IsExpended reports the tree expanded; with
            // no workpieces it reads "Expand All" and is disabled.
            if (copiedWorkpiecesReference.Count > 0)
            {
                menuItem_PasteWorkpiece.Enabled = true;
            }
            else
            {
                menuItem_PasteWorkpiece.Enabled = false;
            }

            if (NodeWorkpieces.Instance.Nodes.Count != 0)
            {
                menuItem_ExpandCotract.Text = (NodeWorkpieces.Instance.IsExpended()) ? "Contract All" : "Expand All";
                menuItem_ExpandCotract.Enabled = true;
            }
            else
            {
                menuItem_ExpandCotract.Text = "Expand All";
                menuItem_ExpandCotract.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the Opening event of the cntxtMenuWorkpiece control.
        /// 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void cntxtMenuWorkpiece_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With one workpiece selected, Paste Panel follows the panel buffer and New Panel is
            // enabled only when the workpiece's component contains a part. With several selected,
            // all three single-node items are disabled.
            if (_panelTreeView.SelectionList.Count == 1)
            {
                PntPanel selectedNode = _panelTreeView.SelectionList[0];
                if (copiedPanelsReference.Count > 0)
                {
                    menuItem_PastPanel.Enabled = true;
                }
                else
                {
                    menuItem_PastPanel.Enabled = false;
                }
                if (selectedNode.Type == PntPanel.PanelNodeType.BreakedWorkpiece)
                {
                    NodeWorkpiece node = selectedNode as NodeBreakedWorkpiece;
                    menuItem_NewPanel.Enabled = node.IsComponentContainsPart();
                }
                menuItem_RenameWorkpiece.Enabled = true;
            }
            else if (_panelTreeView.SelectionList.Count > 1 && _panelTreeView.SelectionList.Count != 1)
            {
                menuItem_NewPanel.Enabled = false;
                menuItem_RenameWorkpiece.Enabled = false;
                menuItem_PastPanel.Enabled = false;
            }
        }

        private void menuItem_CuttingPlane_Click(object sender, EventArgs e)
        {
            CuttingPlanes();
        }

        /// <summary>
        /// Internal entry point for the cutting-plane editor on the selected panel; failures are
        /// logged.
        /// </summary>
        internal void CuttingPlanes()
        {
            try
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                NodePanel currentPanel = _panelTreeView.SingleSelectedNode as NodePanel;
                FunctionToolEditor = new UCCuttingPlane(currentPanel);
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(FunctionToolEditor, FunctionToolEditor.Size);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void menuItem_FreeHand_Click(object sender, EventArgs e)
        {
            Freehand();
        }

        /// <summary>
        /// Internal entry point for the freehand editor on the selected panel.
        /// </summary>
        internal void Freehand()
        {
            try
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                PntPanel currentPanel = _panelTreeView.SingleSelectedNode;
                FunctionToolEditor = new Freehand(currentPanel);
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(FunctionToolEditor, FunctionToolEditor.Size);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// The menu text itself acts as the state. It toggles only when ExpandAll reports success,
        /// so after a failed expand it still reads "Expand All".
        /// </summary>
        private void menuItem_ExpandCotract_Click(object sender, EventArgs e)
        {
            try
            {
                PntPanel node = _panelTreeView.SingleSelectedNode;
                if (menuItem_ExpandCotract.Text == "Expand All" && node.ExpandAll(true))
                {
                    menuItem_ExpandCotract.Text = "Contract All";
                }
                else if (menuItem_ExpandCotract.Text == "Contract All" && node.ExpandAll(false))
                {
                    menuItem_ExpandCotract.Text = "Expand All";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only a Freehand editor is updated; other editors and null are ignored.
        /// </summary>
        private void ResetOnRename(SettingEditor editor, string nodeText)
        {
            if (editor != null)
            {
                if (editor is Freehand)
                {
                    (editor as Freehand).ResetText(nodeText);
                }
            }
        }

        /// <summary>
        /// Remove all references of part that is created for panel
        /// </summary>
        /// <param name="originalPart"></param>
        internal static void RemoveAllReferencesOfPanel(Part originalPart)
        {
            // Pairs every panel with its workpiece, keeps the pairs whose PartCollection holds the
            // part, and removes the part from each. ToList materializes the pairs before any
            // removal. A part held by P1 in W1 and by P3 in W2 is removed from both panels.
            NodeWorkpieces workpieces = NodeWorkpieces.Instance;

            workpieces.Nodes.OfType<NodeWorkpiece>()
                           .SelectMany(workpiece => workpiece.Nodes.OfType<NodePanel>(), (workpiece, panel) => new { w = workpiece, p = panel })
                           .Where(wp => wp.p.PartCollection.Contains(originalPart)).ToList()
                           .ForEach(wp1 => wp1.p.PartCollection.Remove(originalPart));
        }

        private void _panelTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            PntPanel selectedNode = _panelTreeView.SingleSelectedNode;
        }

        private void cntxtMenuPanel_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Holds the live SelectionList, not a copy; it is only read here.
            List<PntPanel> selectedPanelsList = _panelTreeView.SelectionList;

            if (selectedPanelsList.Count == 1)
            {
                Station station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as Station;
                if (station.ActiveTask != null && station.ActiveTask.Parent != null && station.ActiveTask.Parent is RsIrc5Controller)
                {
                    RsIrc5Controller controller = station.ActiveTask.Parent as RsIrc5Controller;
                    // The registry key is the controller's string form twice, joined by "^". For a
                    // controller whose ToString is "C1", the key is "C1^C1".
                    string taskKey = controller.ToString() + "^" + controller.ToString();
                    if (PaintSystemNode.GetAllControllers.Contains(taskKey))
                    {
                        PaintSystemNode lgSysNode = PaintSystemNode.GetAllControllers[taskKey].SystemNode;
                        // Auto PaintStroke is enabled only when the active task's controller is
                        // registered and IsProgramExistInSystem holds for its system node.
                        menuItem_GeneratePath.Enabled = PaintSystemNode.IsProgramExistInSystem(lgSysNode);
                    }
                }
                else
                {
                    menuItem_GeneratePath.Enabled = false;
                }

                // Move to Workpiece needs at least one other workpiece: with one workpiece, 1 - 1
                // = 0 and the item is disabled.
                menuItem_MoveToWorkpiece.Enabled = NodeWorkpieces.Instance.GetNodeCount(false) - 1 > 0;

                PntPanel selectedPanel = selectedPanelsList[0];
                // Merge with needs at least one sibling panel in the same workpiece: with one
                // panel, 1 - 1 = 0 and the item is disabled.
                menuItem_MergeWith.Enabled = (selectedPanel.Parent as NodeWorkpiece).GetNodeCount(false) - 1 > 0;
                menuItem_EditPanel.Enabled = true;
                menuItem_Split.Enabled = true;
                menuItem_RenamePanel.Enabled = true;
            }
            else if (_panelTreeView.SelectionList.Count > 1 && _panelTreeView.SelectionList.Count != 1)
            {
                menuItem_GeneratePath.Enabled = false;
                menuItem_EditPanel.Enabled = false;
                menuItem_Split.Enabled = false;
                menuItem_RenamePanel.Enabled = false;
            }
        }

        /// <summary>
        /// The drop-down is rebuilt each time it opens, so it always reflects the current
        /// workpieces. The designer's "Dummy" child exists so the item shows as a submenu before
        /// the first rebuild.
        /// </summary>
        private void menuItem_MoveToWorkpiece_DropDownOpening(object sender, EventArgs e)
        {
            MoveToWorkpiece();
        }

        private void menuItem_MergeWith_DropDownOpening(object sender, EventArgs e)
        {
            MergeWithPanel(_panelTreeView.SelectionList);
        }

        private void MoveToWorkpiece()
        {
            try
            {
                NodePanel selectedPanel = _panelTreeView.SingleSelectedNode as NodePanel;
                if (selectedPanel != null && selectedPanel.Parent != null)
                {
                    ToolStripMenuItem mnuitem;
                    // Disposing a ToolStripItem removes it from its owner's items, so repeatedly
                    // disposing index 0 empties the list, including the placeholder.
                    while (this.menuItem_MoveToWorkpiece.DropDownItems.Count != 0)
                    {
                        this.menuItem_MoveToWorkpiece.DropDownItems[0].Dispose();
                    }
                    // One slot per workpiece other than the panel's parent. With workpieces W1, W2
                    // and W3 and the parent W2, the array holds two items, W1 and W3.
                    ToolStripItem[] arrMenuItems = new ToolStripItem[(NodeWorkpieces.Instance.GetNodeCount(false) - 1)];
                    NodeWorkpiece parent = selectedPanel.Parent as NodeWorkpiece;

                    int index = 0;
                    foreach (NodeWorkpiece workpiece in NodeWorkpieces.Instance.Nodes)
                    {
                        if (parent != null && !parent.Equals(workpiece))
                        {
                            mnuitem = new ToolStripMenuItem();
                            mnuitem.Text = workpiece.Text;
                            // The Tag carries the target workpiece node so the click handler needs
                            // no lookup by name.
                            mnuitem.Tag = workpiece;
                            arrMenuItems[index++] = mnuitem;
                            mnuitem.Click += new EventHandler(this.menuMoveTo_Click);
                        }
                    }

                    this.menuItem_MoveToWorkpiece.DropDownItems.AddRange(arrMenuItems);

                }
            }
            catch (Exception ex)
            {
                // An exception here, such as a root child that is not a NodeWorkpiece failing the
                // foreach cast, is logged and the submenu stays empty.
                PaintAddin.OutputLog(LogMessageSeverity.Error, ex.Message, "");
            }
        }

        private void MergeWithPanel(List<PntPanel> selectedPanelsList)
        {
            try
            {
                if (selectedPanelsList.Count > 0)
                {
                    List<PntPanel> ListOfPanels = new List<PntPanel>();
                    while (this.menuItem_MergeWith.DropDownItems.Count != 0)
                    {
                        this.menuItem_MergeWith.DropDownItems[0].Dispose();
                    }
                    PntPanel selectedPanel = selectedPanelsList[0];
                    NodeWorkpiece parent = selectedPanel.Parent as NodeWorkpiece;
                    // Slots equal the parent's panel count minus the number of selected panels.
                    // For panels P1 to P4 with P2 selected, there are three slots.
                    int nodeCount = parent.GetNodeCount(false) - selectedPanelsList.Count;
                    ToolStripItem[] arrMenuItems = new ToolStripItem[nodeCount];
                    int index = 0;
                    foreach (NodePanel panel in parent.Nodes)
                    {
                        // Skips the selected panels and any panel already listed, so each
                        // remaining sibling appears once, in tree order.
                        if (panel != null && !selectedPanelsList.Contains(panel) && !ListOfPanels.Contains(panel))
                        {
                            ListOfPanels.Add(panel);
                        }
                    }
                    foreach (PntPanel panel in ListOfPanels)
                    {
                        ToolStripMenuItem mnuitem = new ToolStripMenuItem();
                        mnuitem.Text = panel.Text;
                        // The Tag holds the target panel, which menuMergeWith_Click passes on to
                        // the tree's Merge.
                        mnuitem.Tag = panel as NodePanel;
                        arrMenuItems[index++] = mnuitem;
                        mnuitem.Click += new EventHandler(this.menuMergeWith_Click);
                    }

                    this.menuItem_MergeWith.DropDownItems.AddRange(arrMenuItems);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ex.Message, "");
            }
        }

        private void menuMoveTo_Click(object sender, EventArgs e)
        {
            // Move the selected panel(s) to another workpiece
            NodeWorkpiece workpiece = (sender as ToolStripMenuItem).Tag as NodeWorkpiece;
            // The target comes from the clicked item's Tag; which panels move is left to
            // _panelTreeView.MovePanel.
            _panelTreeView.MovePanel(workpiece);
        }

        private void menuMergeWith_Click(object sender, EventArgs e)
        {
            NodePanel NodePanel = (sender as ToolStripMenuItem).Tag as NodePanel;
            // The target panel comes from the item's Tag, and the merge itself is done by
            // _panelTreeView.Merge.
            _panelTreeView.Merge(NodePanel);
        }

        private void DivideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Both Divide menu items, on the workpiece menu and the panel menu, end here. The
                // editor takes no argument, so it opens the same way whatever is selected.
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                DivideWorkpieceNewUI frm = new DivideWorkpieceNewUI();                
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(frm, frm.Size);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private void examineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs the host's "ViewExamine" command; if it cannot be found or run, the error
                // is only logged.
                DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton exExamine = DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("ViewExamine");
                exExamine.Execute();
            }
            catch (Exception Ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, Ex.Message);              
            }
        }

        private Image GetExamineMenuImage()
        {
            Image img = null;
            try
            {
                // Returns the image of the same "ViewExamine" command, or null after logging when
                // the lookup fails.
                DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton cmb=(DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton)DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton.FromID("ViewExamine");
                img = cmb.Image;
           }
            catch (Exception Ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, Ex.Message);
            }
            return img;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the three context menus.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three context menus and the tree. The Move to and Merge with submenus start
        /// with a "Dummy" child that their DropDownOpening handlers replace, and Show Bodies and
        /// Show Part are created hidden and disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cntxtMenuWorkpieces = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_ImportWorkpiece = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_SelectFromStation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItem_EmptyWorkpiece = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_ShowBodies = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_PasteWorkpiece = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_ExpandCotract = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMenuWorkpiece = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_NewPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.examineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_CopyWorkpiece = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_PastPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_DeleteWorkpiece = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_RenameWorkpiece = new System.Windows.Forms.ToolStripMenuItem();
            this.divideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMenuPanel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_GeneratePath = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_EditPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Split = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_CuttingPlane = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_FreeHand = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_ExtractPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_ShowPart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_CopyPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_MoveToWorkpiece = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Moveto_Dummy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_MergeWith = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Mergewith_Dummy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_DeletePanel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_RenamePanel = new System.Windows.Forms.ToolStripMenuItem();
            this._panelTreeView = new PPPCustomTreeView();
            this.wpDivideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cntxtMenuWorkpieces.SuspendLayout();
            this.cntxtMenuWorkpiece.SuspendLayout();
            this.cntxtMenuPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cntxtMenuWorkpieces
            // 
            this.cntxtMenuWorkpieces.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cntxtMenuWorkpieces.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_ImportWorkpiece,
            this.menuItem_SelectFromStation,
            this.toolStripSeparator1,
            this.mnuItem_EmptyWorkpiece,
            this.menuItem_ShowBodies,
            this.menuItem_PasteWorkpiece,
            this.toolStripSeparator5,
            this.menuItem_ExpandCotract});
            this.cntxtMenuWorkpieces.Name = "cntxtMenuWorkpieces";
            this.cntxtMenuWorkpieces.Size = new System.Drawing.Size(190, 148);
            this.cntxtMenuWorkpieces.Opening += new System.ComponentModel.CancelEventHandler(this.cntxtMenuWorkpieces_Opening);
            // 
            // menuItem_ImportWorkpiece
            // 
            this.menuItem_ImportWorkpiece.Image = (System.Drawing.Image)Properties.RibbonImages.importworkpiece;
            this.menuItem_ImportWorkpiece.Name = "menuItem_ImportWorkpiece";
            this.menuItem_ImportWorkpiece.Size = new System.Drawing.Size(189, 22);
            this.menuItem_ImportWorkpiece.Text = "Import Workpiece";
            this.menuItem_ImportWorkpiece.Click += new System.EventHandler(this.menuItem_ImportWorkpiece_Click);
            // 
            // menuItem_SelectFromStation
            // 
            this.menuItem_SelectFromStation.Name = "menuItem_SelectFromStation";
            this.menuItem_SelectFromStation.Size = new System.Drawing.Size(189, 22);
            this.menuItem_SelectFromStation.Text = "Select from station";
            this.menuItem_SelectFromStation.Click += new System.EventHandler(this.menuItem_SelectFromStation_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuItem_EmptyWorkpiece
            // 
            this.mnuItem_EmptyWorkpiece.Image = (System.Drawing.Image)Properties.RibbonImages.CreateComponentGroup;
            this.mnuItem_EmptyWorkpiece.Name = "mnuItem_EmptyWorkpiece";
            this.mnuItem_EmptyWorkpiece.Size = new System.Drawing.Size(189, 22);
            this.mnuItem_EmptyWorkpiece.Text = "New Workpiece (Empty)";
            this.mnuItem_EmptyWorkpiece.Click += new System.EventHandler(this.mnuItem_EmptyWorkpiece_Click);
            // 
            // menuItem_ShowBodies
            // 
            this.menuItem_ShowBodies.Checked = true;
            this.menuItem_ShowBodies.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItem_ShowBodies.Enabled = false;
            this.menuItem_ShowBodies.Name = "menuItem_ShowBodies";
            this.menuItem_ShowBodies.Size = new System.Drawing.Size(189, 22);
            this.menuItem_ShowBodies.Text = "Show Bodies";
            this.menuItem_ShowBodies.Visible = false;
            // 
            // menuItem_PasteWorkpiece
            // 
            this.menuItem_PasteWorkpiece.AutoToolTip = true;
            this.menuItem_PasteWorkpiece.Image = (System.Drawing.Image)Properties.RibbonImages.Paste_Paint;
            this.menuItem_PasteWorkpiece.Name = "menuItem_PasteWorkpiece";
            this.menuItem_PasteWorkpiece.Size = new System.Drawing.Size(189, 22);
            this.menuItem_PasteWorkpiece.Text = "Paste WorkPiece";
            this.menuItem_PasteWorkpiece.Click += new System.EventHandler(this.menuItem_PasteWorkpiece_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(186, 6);
            // 
            // menuItem_ExpandCotract
            // 
            this.menuItem_ExpandCotract.Name = "menuItem_ExpandCotract";
            this.menuItem_ExpandCotract.Size = new System.Drawing.Size(189, 22);
            this.menuItem_ExpandCotract.Text = "Expand All";
            this.menuItem_ExpandCotract.Click += new System.EventHandler(this.menuItem_ExpandCotract_Click);
            // 
            // cntxtMenuWorkpiece
            // 
            this.cntxtMenuWorkpiece.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cntxtMenuWorkpiece.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wpDivideToolStripMenuItem,
            this.menuItem_NewPanel,
            this.examineToolStripMenuItem,
            this.Separator1,
            this.menuItem_CopyWorkpiece,
            this.menuItem_PastPanel,
            this.Separator2,
            this.menuItem_DeleteWorkpiece,
            this.menuItem_RenameWorkpiece});
            this.cntxtMenuWorkpiece.Name = "cntxtMenuWorkpiece";
            this.cntxtMenuWorkpiece.Size = new System.Drawing.Size(153, 192);
            this.cntxtMenuWorkpiece.Opening += new System.ComponentModel.CancelEventHandler(this.cntxtMenuWorkpiece_Opening);
            // 
            // menuItem_NewPanel
            // 
            this.menuItem_NewPanel.Name = "menuItem_NewPanel";
            this.menuItem_NewPanel.Size = new System.Drawing.Size(152, 22);
            this.menuItem_NewPanel.Text = "New Panel";
            this.menuItem_NewPanel.Click += new System.EventHandler(this.menuItem_NewPanel_Click);
            // 
            // examineToolStripMenuItem
            // 
            this.examineToolStripMenuItem.Name = "examineToolStripMenuItem";
            this.examineToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.examineToolStripMenuItem.Text = "Examine";
            this.examineToolStripMenuItem.Click += new System.EventHandler(this.examineToolStripMenuItem_Click);
            // 
            // Separator1
            // 
            this.Separator1.Name = "Separator1";
            this.Separator1.Size = new System.Drawing.Size(149, 6);
            // 
            // menuItem_CopyWorkpiece
            // 
            this.menuItem_CopyWorkpiece.Image = (System.Drawing.Image)Properties.RibbonImages.Copy_Paint;
            this.menuItem_CopyWorkpiece.Name = "menuItem_CopyWorkpiece";
            this.menuItem_CopyWorkpiece.Size = new System.Drawing.Size(152, 22);
            this.menuItem_CopyWorkpiece.Text = "Copy";
            this.menuItem_CopyWorkpiece.Click += new System.EventHandler(this.menuItem_CopyWorkpiece_Click);
            // 
            // menuItem_PastPanel
            // 
            this.menuItem_PastPanel.Image = (System.Drawing.Image)Properties.RibbonImages.Paste_Paint;
            this.menuItem_PastPanel.Name = "menuItem_PastPanel";
            this.menuItem_PastPanel.Size = new System.Drawing.Size(152, 22);
            this.menuItem_PastPanel.Text = "Paste Panel";
            this.menuItem_PastPanel.Click += new System.EventHandler(this.menuItem_PastPanel_Click);
            // 
            // Separator2
            // 
            this.Separator2.Name = "Separator2";
            this.Separator2.Size = new System.Drawing.Size(149, 6);
            // 
            // menuItem_DeleteWorkpiece
            // 
            this.menuItem_DeleteWorkpiece.Image = (System.Drawing.Image)Properties.RibbonImages.Delete_Paint;
            this.menuItem_DeleteWorkpiece.Name = "menuItem_DeleteWorkpiece";
            this.menuItem_DeleteWorkpiece.Size = new System.Drawing.Size(152, 22);
            this.menuItem_DeleteWorkpiece.Text = "Delete";
            this.menuItem_DeleteWorkpiece.Click += new System.EventHandler(this.menuItem_DeleteWorkpiece_Click);
            // 
            // menuItem_RenameWorkpiece
            // 
            this.menuItem_RenameWorkpiece.Name = "menuItem_RenameWorkpiece";
            this.menuItem_RenameWorkpiece.Size = new System.Drawing.Size(152, 22);
            this.menuItem_RenameWorkpiece.Text = "Rename";
            this.menuItem_RenameWorkpiece.Click += new System.EventHandler(this.menuItem_RenameWorkpiece_Click);
            // 
            // divideToolStripMenuItem
            // 
            this.divideToolStripMenuItem.Name = "divideToolStripMenuItem";
            this.divideToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.divideToolStripMenuItem.Text = "Divide";
            this.divideToolStripMenuItem.Click += new System.EventHandler(this.DivideToolStripMenuItem_Click);
            // 
            // cntxtMenuPanel
            // 
            this.cntxtMenuPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cntxtMenuPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.divideToolStripMenuItem,
            this.menuItem_GeneratePath,
            this.menuItem_EditPanel,
            this.menuItem_Split,
            this.toolStripSeparator2,
            this.menuItem_ShowPart,
            this.toolStripSeparator3,
            this.menuItem_CopyPanel,
            this.menuItem_MoveToWorkpiece,
            this.menuItem_MergeWith,
            this.toolStripSeparator4,
            this.menuItem_DeletePanel,
            this.menuItem_RenamePanel});
            this.cntxtMenuPanel.Name = "cntxtMenuPanel";
            this.cntxtMenuPanel.Size = new System.Drawing.Size(169, 242);
            this.cntxtMenuPanel.Opening += new System.ComponentModel.CancelEventHandler(this.cntxtMenuPanel_Opening);
            // 
            // menuItem_GeneratePath
            // 
            this.menuItem_GeneratePath.Name = "menuItem_GeneratePath";
            this.menuItem_GeneratePath.Size = new System.Drawing.Size(168, 22);
            this.menuItem_GeneratePath.Text = "Auto PaintStroke";
            this.menuItem_GeneratePath.Click += new System.EventHandler(this.menuItem_GeneratePath_Click);
            // 
            // menuItem_EditPanel
            // 
            this.menuItem_EditPanel.Name = "menuItem_EditPanel";
            this.menuItem_EditPanel.Size = new System.Drawing.Size(168, 22);
            this.menuItem_EditPanel.Text = "Edit Panel";
            this.menuItem_EditPanel.Click += new System.EventHandler(this.menuItem_EditPanel_Click);
            // 
            // menuItem_Split
            // 
            this.menuItem_Split.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_CuttingPlane,
            this.menuItem_FreeHand,
            this.menuItem_ExtractPanel});
            this.menuItem_Split.Name = "menuItem_Split";
            this.menuItem_Split.Size = new System.Drawing.Size(168, 22);
            this.menuItem_Split.Text = "Shape Panel";
            // 
            // menuItem_CuttingPlane
            // 
            this.menuItem_CuttingPlane.Image = (System.Drawing.Image)Properties.RibbonImages.cuttingPlanes;
            this.menuItem_CuttingPlane.Name = "menuItem_CuttingPlane";
            this.menuItem_CuttingPlane.Size = new System.Drawing.Size(142, 22);
            this.menuItem_CuttingPlane.Text = "Cutting Planes";
            this.menuItem_CuttingPlane.Click += new System.EventHandler(this.menuItem_CuttingPlane_Click);
            // 
            // menuItem_FreeHand
            // 
            this.menuItem_FreeHand.Image = (System.Drawing.Image)Properties.RibbonImages.Freehand;
            this.menuItem_FreeHand.Name = "menuItem_FreeHand";
            this.menuItem_FreeHand.Size = new System.Drawing.Size(142, 22);
            this.menuItem_FreeHand.Text = "Freehand";
            this.menuItem_FreeHand.Click += new System.EventHandler(this.menuItem_FreeHand_Click);
            // 
            // menuItem_ExtractPanel
            // 
            this.menuItem_ExtractPanel.Image = (System.Drawing.Image)Properties.RibbonImages.extrudeBody;
            this.menuItem_ExtractPanel.Name = "menuItem_ExtractPanel";
            this.menuItem_ExtractPanel.Size = new System.Drawing.Size(142, 22);
            this.menuItem_ExtractPanel.Text = "Extract body ";
            this.menuItem_ExtractPanel.Click += new System.EventHandler(this.menuItem_ExtractPanel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(165, 6);
            // 
            // menuItem_ShowPart
            // 
            this.menuItem_ShowPart.Enabled = false;
            this.menuItem_ShowPart.Name = "menuItem_ShowPart";
            this.menuItem_ShowPart.Size = new System.Drawing.Size(168, 22);
            this.menuItem_ShowPart.Text = "Show Part";
            this.menuItem_ShowPart.Visible = false;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(165, 6);
            this.toolStripSeparator3.Visible = false;
            // 
            // menuItem_CopyPanel
            // 
            this.menuItem_CopyPanel.Image = (System.Drawing.Image)Properties.RibbonImages.Copy_Paint;
            this.menuItem_CopyPanel.Name = "menuItem_CopyPanel";
            this.menuItem_CopyPanel.Size = new System.Drawing.Size(168, 22);
            this.menuItem_CopyPanel.Text = "Copy";
            this.menuItem_CopyPanel.Click += new System.EventHandler(this.menuItem_CopyPanel_Click);
            // 
            // menuItem_MoveToWorkpiece
            // 
            this.menuItem_MoveToWorkpiece.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Moveto_Dummy});
            this.menuItem_MoveToWorkpiece.Image = (System.Drawing.Image)Properties.RibbonImages.MoveToWorkpiece16;
            this.menuItem_MoveToWorkpiece.Name = "menuItem_MoveToWorkpiece";
            this.menuItem_MoveToWorkpiece.Size = new System.Drawing.Size(168, 22);
            this.menuItem_MoveToWorkpiece.Text = "Move to Workpiece";
            this.menuItem_MoveToWorkpiece.DropDownOpening += new System.EventHandler(this.menuItem_MoveToWorkpiece_DropDownOpening);
            // 
            // menuItem_Moveto_Dummy
            // 
            this.menuItem_Moveto_Dummy.Name = "menuItem_Moveto_Dummy";
            this.menuItem_Moveto_Dummy.Size = new System.Drawing.Size(109, 22);
            this.menuItem_Moveto_Dummy.Text = "Dummy";
            // 
            // menuItem_MergeWith
            // 
            this.menuItem_MergeWith.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Mergewith_Dummy});
            this.menuItem_MergeWith.Image = (System.Drawing.Image)Properties.RibbonImages.MergePanel16;
            this.menuItem_MergeWith.Name = "menuItem_MergeWith";
            this.menuItem_MergeWith.Size = new System.Drawing.Size(168, 22);
            this.menuItem_MergeWith.Text = "Merge with";
            this.menuItem_MergeWith.DropDownOpening += new System.EventHandler(this.menuItem_MergeWith_DropDownOpening);
            // 
            // menuItem_Mergewith_Dummy
            // 
            this.menuItem_Mergewith_Dummy.Name = "menuItem_Mergewith_Dummy";
            this.menuItem_Mergewith_Dummy.Size = new System.Drawing.Size(109, 22);
            this.menuItem_Mergewith_Dummy.Text = "Dummy";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(165, 6);
            // 
            // menuItem_DeletePanel
            // 
            this.menuItem_DeletePanel.Image = (System.Drawing.Image)Properties.RibbonImages.Delete_Paint;
            this.menuItem_DeletePanel.Name = "menuItem_DeletePanel";
            this.menuItem_DeletePanel.Size = new System.Drawing.Size(168, 22);
            this.menuItem_DeletePanel.Text = "Delete";
            this.menuItem_DeletePanel.Click += new System.EventHandler(this.menuItem_DeletePanel_Click);
            // 
            // menuItem_RenamePanel
            // 
            this.menuItem_RenamePanel.Name = "menuItem_RenamePanel";
            this.menuItem_RenamePanel.Size = new System.Drawing.Size(168, 22);
            this.menuItem_RenamePanel.Text = "Rename";
            this.menuItem_RenamePanel.Click += new System.EventHandler(this.menuItem_RenamePanel_Click);
            // 
            // _panelTreeView
            // 
            this._panelTreeView.AllowDrop = true;
            this._panelTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._panelTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._panelTreeView.FullRowSelect = true;
            this._panelTreeView.Location = new System.Drawing.Point(3, 3);
            this._panelTreeView.Name = "_panelTreeView";
            this._panelTreeView.ShowNodeToolTips = true;
            this._panelTreeView.Size = new System.Drawing.Size(295, 321);
            this._panelTreeView.TabIndex = 0;
            this._panelTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this._panelTreeView_AfterLabelEdit);
            this._panelTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._panelTreeView_AfterSelect);
            this._panelTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this._panelTreeView_MouseUp);
            // 
            // wpDivideToolStripMenuItem
            // 
            this.wpDivideToolStripMenuItem.Name = "wpDivideToolStripMenuItem";
            this.wpDivideToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.wpDivideToolStripMenuItem.Text = "Divide";
            this.wpDivideToolStripMenuItem.Click += new System.EventHandler(this.DivideToolStripMenuItem_Click);
            // 
            // PanelBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panelTreeView);
            this.Name = "PanelBrowser";
            this.Size = new System.Drawing.Size(301, 327);
            this.cntxtMenuWorkpieces.ResumeLayout(false);
            this.cntxtMenuWorkpiece.ResumeLayout(false);
            this.cntxtMenuPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

    }
}
