/*
 * Hosts the tree of workpieces and their paint panels in a dockable tool window and carries out
 * the browser's load, copy, paste and delete actions. Loading takes a station graphic component
 * and rebuilds its PaintWorkpiece from the stored panel XML. It then moves procedure-to-panel
 * mappings from the panels' saved ids to their current ids and wraps a plain Part in a new group
 * of the same name before the XML is written back. _workPieceGraphicalComponent and
 * _workpieceSetup carry state between these steps, so GetControllerInfo must run before
 * UpdateAssociateProcedureMapping. Copy and paste share a list of panel nodes held by the UI
 * manager, and each panel change is saved by re-serializing the PanelInfo attribute of every
 * workpiece.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using WorkpieceProgramsMapping = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.WorkpieceProgramsMapping;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Browser showing the workpieces and their paint panels.
    /// </summary>
    public class UCPanelBrowser : UCBase
    {
        #region Private Field

        /// <summary>
        /// Title of the tool window, read from resources when the control is created.
        /// </summary>
        private String STRPANEL_BROWSER = ResManager.GetString("TITLE_BROWSER_NON_PROGRAMMING");
        /// <summary>
        /// Station component of the workpiece being loaded; set in CreateWorkpieceNode and read by
        /// GetControllerInfo and UpdateAssociateProcedureMapping.
        /// </summary>
        private GraphicComponent _workPieceGraphicalComponent;
        /// <summary>
        /// Replaced by GetControllerInfo with the setup deserialized from the component's
        /// COLLISION_SET_INFO attribute and serialized back by UpdateAssociateProcedureMapping;
        /// until the first replacement it holds a newly constructed setup.
        /// </summary>
        private WorkpieceSetup _workpieceSetup = new WorkpieceSetup();
        #endregion

        /// <summary>
        /// Identifier passed to the ToolWindow constructor for this browser's window.
        /// </summary>
        const string Panel_Browser_PropertyTW_ID = "Panel_BrowserTW_ID";

        private DRAVEVIO.Robotics.RobotStudio.Environment.ToolWindow panelBrowserToolWindow;

        public DRAVEVIO.Robotics.RobotStudio.Environment.ToolWindow PanelBrowserToolWindow
        {
            get { return panelBrowserToolWindow; }
        }
        private System.ComponentModel.IContainer components;
        private GroupBox gbPanelBrowser;
        private UCWorkpieceTreeHost panelTreeView;

        /// <summary>
        /// Gets the tree view control to be used in this class.
        /// </summary>
        public UCWorkpieceTreeHost PanelTreeView => this.panelTreeView;

        /// <summary>
        /// property to return list of panels selected on the device browser
        /// </summary>
        public List<PanelBrowserNode> PaintPanelObjects
        {
            get
            {
                // Each selected tree object is cast with as, so any object that is not a
                // PanelBrowserNode appears in the list as null; callers filter the list with
                // OfType.
                return
                    this.panelTreeView.WorkpieceTree.TreeModel.GetSelectedObjects()
                        .Select(node => node as PanelBrowserNode).ToList();
            }
        }

        public PanelBrowserNode SingleSelectedNode
        {
            get
            {
                // Returns the first selected object, or null if nothing is selected or the first
                // object is not a PanelBrowserNode.
                return
                    this.panelTreeView.WorkpieceTree.TreeModel.GetSelectedObjects()
                        .Select(node => node as PanelBrowserNode).FirstOrDefault();
            }
        }

        public UCPanelBrowser()
        {
            // InitializeComponent must run first, because InitToolWindow copies this.Size, 348 by
            // 683 after designer setup, into the window's preferred size.
            InitializeComponent();
            InitToolWindow();
        }

        /// <summary>
        /// Initialize the ToolWindow
        /// </summary>
        private void InitToolWindow()
        {
            // Create new tool window and insert usercontrol into it
            panelBrowserToolWindow = new ToolWindow(Panel_Browser_PropertyTW_ID, this, STRPANEL_BROWSER);
            panelBrowserToolWindow.PreferredSize = this.Size;
            // The window is shown on the painting ribbon tab, hidden on the modify tab, and hidden
            // by default on every other tab.
            panelBrowserToolWindow.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabPainting.Id, true);
            panelBrowserToolWindow.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabModify.Id, false);
            panelBrowserToolWindow.DefaultTabVisibility = false;
        }

        internal PaintWorkpiece LoadPanelBrowser(GraphicComponent workpiece)
        {
            // Stays null if CreateWorkpieceNode throws, because the error is logged and not
            // rethrown.
            PaintWorkpiece selectedWorkpiece = null;
            try
            {
                selectedWorkpiece = CreateWorkpieceNode(workpiece);
                // expand first node
                if (panelTreeView.WorkpieceTree.TreeModel.Root.Children.Count > 0)
                {
                    panelTreeView.WorkpieceTree.ExpandNode(panelTreeView.WorkpieceTree.TreeModel.Root.Children.First());
                }

                return selectedWorkpiece;
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
            return selectedWorkpiece;
        }

        /// <summary>
        /// Create workpices from graphical component
        /// </summary>
        /// <param name="workpiece"></param>
        internal PaintWorkpiece CreateWorkpieceNode(GraphicComponent workpiece)
        {
            PaintWorkpiece paintWorkpiece = null;
            // A component with neither attribute is not treated as a workpiece, and null is
            // returned without any change.
            if (workpiece.Attributes.ContainsAttributeKey("PanelInfo") ||
                workpiece.Attributes.ContainsAttributeKey("PaintWorkpiece"))
            {
                // The component becomes the only selected object before it is processed.
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(workpiece);
                if (!workpiece.Attributes.ContainsAttributeKey("PanelInfo"))
                {
                    // Missing attributes are added with defaults, an empty PanelInfo and
                    // PaintWorkpiece set to false, so the reads of both keys below find a value.
                    workpiece.Attributes.Add("PanelInfo", string.Empty);
                }
                var panelInfo = workpiece.Attributes["PanelInfo"].ToString();

                if (!workpiece.Attributes.ContainsAttributeKey("PaintWorkpiece"))
                {
                    workpiece.Attributes.Add("PaintWorkpiece", false);
                }
                var identifyAsWorkpiece =
                    Boolean.Parse(workpiece.Attributes["PaintWorkpiece"].ToString());
                // The non-short-circuit | evaluates both operands, which here only reads values;
                // the library command runs when there is panel data or the component is marked as
                // a workpiece.
                if (!(String.IsNullOrEmpty(panelInfo)) | identifyAsWorkpiece)
                {
                    UIHelper.GetCmdBarViewDisconnectLibrary().Execute();
                }
                paintWorkpiece = PanelXmlHelper.CreateWorkpieces(workpiece, identifyAsWorkpiece);
                if (paintWorkpiece != null)
                {
                    _workPieceGraphicalComponent =
                        Station.ActiveStation.GetObjectFromUniqueId(paintWorkpiece.WorkPieceUniqueId) as GraphicComponent;

                    // Mappings are updated only when the workpiece component still exists and at
                    // least one panel was rebuilt.
                    if (_workPieceGraphicalComponent != null && paintWorkpiece.PanelRefs != null && paintWorkpiece.PanelRefs.Any())
                    {
                        var controllerInfo = GetControllerInfo();

                        // GetControllerInfo returns a list in every case; the list is empty when
                        // no paint cell of the current station matches.
                        if (controllerInfo != null)
                        {
                            foreach (PaintPanel paintPanel in paintWorkpiece.PanelRefs)
                            {
                                // Each panel's saved id from the XML is mapped to its current id.
                                UpdateAssociateProcedureMapping(paintPanel.OldId, paintPanel.UniqueId, controllerInfo);
                            }
                        }
                    }
                }
                // If workpiece is Part then convert
                if (workpiece is Part part && paintWorkpiece != null)
                {
                    Station station = Project.ActiveProject as Station;

                    // Get the global transform for the part before we remove it
                    Matrix4 oldMat = part.Transform.GlobalMatrix;

                    // Remove the part from the station
                    GraphicComponentGroup oldParent = part.Parent as GraphicComponentGroup;
                    // The part is removed from its parent group if it has one; otherwise it is
                    // removed from the station's top level if a component with its name is there.
                    if (oldParent != null)
                    {
                        oldParent.GraphicComponents.Remove(part);

                    }
                    else if (station != null && station.GraphicComponents.Contains(part.Name))
                    {
                        station.GraphicComponents.Remove(part);

                    }

                    // Create wrapping graphic component group
                    GraphicComponentGroup ground = new GraphicComponentGroup
                    {
                        Name = part.Name
                    };

                    // Copy the attributes of the part to the group
                    foreach (string k in part.Attributes.GetAttributeKeys())
                    {
                       ground.Attributes.Add(k, part.Attributes[k]);
                    }

                    // Add the graphic to the ground group
                    ground.GraphicComponents.Add(part);

                    // Compute the inverse of the new parent's (ground) transform
                    Matrix4 oldMatGround = ground.Transform.GlobalMatrix;
                    // New local matrix = inverse(group global) × old part global, so group global
                    // × local equals the old global and the part stays in place; for example, with
                    // the group at x = 100 and the part at x = 250, the part's local offset
                    // becomes x = 150.
                    oldMatGround.InvertRigid();

                    // Keep the part at its original location relative to its new parent
                    part.Transform.Matrix = oldMatGround * oldMat;

                    // If the station is enabled, add the graphic to the station.
                    if (!(station == null))
                    {
                        station.GraphicComponents.Add(ground);
                    }
                    // The workpiece now refers to the group, so later lookups by WorkPieceUniqueId
                    // find the group rather than the part.
                    paintWorkpiece.WorkPieceUniqueId = ground.UniqueId;

                }
                // Re-serializes PanelInfo for every workpiece in the manager's collection, so the
                // stored XML carries the panels' current unique ids.
                PanelXmlHelper.AddPanelInfoAsAttributes();
            }


            return paintWorkpiece;
        }

        private void UpdateAssociateProcedureMapping(string oldId, string newId, List<WorkpieceProgramsMapping.ControllerInfo> controllerInfos)
        {
            foreach (WorkpieceProgramsMapping.ControllerInfo controllerInfo in controllerInfos)
            {
                PaintController paintController =
                    PaintStation.Instance.GetPaintController(controllerInfo.UniqueID);
                if (paintController == null)
                    continue;
                if (PaintStation.Instance.Controllers.Contains(paintController))
                {
                    foreach (ModuleInfo moduleInfo in controllerInfo.Modules)
                    {
                        if (moduleInfo.Procedures.Count > 0)
                        {
                            foreach (ProcedureInfo procedureInfo in moduleInfo.Procedures)
                            {
                                // A procedure already on the new id also matches and keeps it; for
                                // example, with old id A and new id B, procedures on A or on B all
                                // end up on B.
                                if (procedureInfo.PanelID.Equals(oldId) || procedureInfo.PanelID.Equals(newId))
                                {
                                    procedureInfo.PanelID = newId;
                                }
                            }
                        }
                    }
                }
            }

            // Writes the current _workpieceSetup back to the component on each call, which means
            // once per panel during loading.
            _workPieceGraphicalComponent?.Attributes.Add("COLLISION_SET_INFO", WorkPieceManager.Serialize(_workpieceSetup));
        }

        private List<WorkpieceProgramsMapping.ControllerInfo> GetControllerInfo()
        {
            List<WorkpieceProgramsMapping.ControllerInfo> controllerInfos =
                new BaseObjectCollection<WorkpieceProgramsMapping.ControllerInfo>();
            // The stored setup replaces _workpieceSetup only when the attribute exists; otherwise
            // the setup from an earlier load, or the initial one, is used.
            if (_workPieceGraphicalComponent.Attributes.ContainsAttributeKey("COLLISION_SET_INFO"))
            {
                var serializedString =
                    _workPieceGraphicalComponent.Attributes["COLLISION_SET_INFO"] as string;
                _workpieceSetup = WorkPieceManager.DeserializeWorkpieceXML(serializedString);

            }

            if (_workpieceSetup?.PaintCells != null && _workpieceSetup.PaintCells.Count > 0)
            {
                foreach (PaintCellSetup paintCellSetup in _workpieceSetup.PaintCells)
                {
                    // Only paint cells that belong to the current paint station contribute their
                    // controllers.
                    if (paintCellSetup.UniqueId != null &&
                        paintCellSetup.UniqueId.Equals(PaintStation.Instance.Station.UniqueId))
                    {
                        foreach (WorkpieceProgramsMapping.ControllerInfo t in paintCellSetup.ControllerInfo)
                        {
                            controllerInfos.Add(t);
                        }
                    }
                }
            }

            return controllerInfos;
        }
        /// <summary>
        /// Show the panel browser
        /// </summary>
        internal void Show()
        {
            // Dock the tool window in station browser area if it isn't already there
            if (!(UIEnvironment.Windows.Contains(PanelBrowserToolWindow)))
            {
                // The window is added as a tab next to the paint path browser's window only the
                // first time; later calls just make it visible.
                UIEnvironment.Windows.AddTabbed(PanelBrowserToolWindow, UIManager.Instance.paintPathBrowser.BrowserToolWindow);
            }
            // Show the panel browser
            PanelBrowserToolWindow.Visible = true;

        }


        internal void UnsubscribeSelectionEvents()
        {
            this.panelTreeView.WorkpieceTree.UnsubscribeSelectionEvents();
            this.panelTreeView.WorkpieceTree.UnsubscribeNodePropertyChanged();
        }

        internal void PastePanel()
        {
            // Pasting needs a selected workpiece node. Nothing is pasted if the selection has none.
            if (UIManager.Instance.WorkrpiecePanelHandler.copiedPanelsReference != null)
            {
                // Only the first selected workpiece node receives the copied panels.
                NodeWorkpiece nodeWorkpiece = this.PaintPanelObjects.OfType<NodeWorkpiece>().FirstOrDefault();
                if (nodeWorkpiece != null && nodeWorkpiece.Type == PanelBrowserNode.PanelNodeType.Workpiece)
                {
                    var wobjPanel = nodeWorkpiece as NodeWorkpiece;
                    PanelHelper.CopyPanelintoWorkpiece(UIManager.Instance.WorkrpiecePanelHandler.copiedPanelsReference, wobjPanel);
                    // Save it as panel info attribute value
                    PanelXmlHelper.AddPanelInfoAsAttributes();
                    // The copy list is emptied after a paste, so copied panels can be pasted only
                    // once.
                    UIManager.Instance.WorkrpiecePanelHandler.copiedPanelsReference.Clear();
                    wobjPanel.IsExpanded = true;
                    NodeWorkpieces.Instance.RefreshTreeNode();
                }

            }
        }

        internal void CopyPanel()
        {
            // The copy list is replaced, not extended, and keeps only the panel nodes from the
            // selection, dropping workpiece nodes and nulls.
            UIManager.Instance.WorkrpiecePanelHandler.copiedPanelsReference.Clear();
            UIManager.Instance.WorkrpiecePanelHandler.copiedPanelsReference.AddRange(this.PaintPanelObjects.OfType<NodePanel>());
        }

        internal void DeletePanel()
        {

            if (RobotStudioPaint.Common.UIHelper.ShowPPPMessageBox(
                ResManager.GetString("MSG_REMOVE_CONFIRMATION"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                List<PanelBrowserNode> panelList = new List<PanelBrowserNode>();
                // Panels are collected from the browser instance registered in the UI manager.
                panelList.AddRange(UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>());
                if (panelList.Count > 0)
                {
                    foreach (var item in panelList)
                    {
                        (item.Parent.Tag as PaintWorkpiece)?.RemovePanelRef(item.Tag as PaintPanel);
                        // The XML is rewritten after every single removal, so deleting N selected
                        // panels causes N full rewrites.
                        PanelXmlHelper.AddPanelInfoAsAttributes();
                    }
                    UIManager.Instance.ShowHideReload();
                    RobotStudioPaint.Common.Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_PANEL_DELETED"));
                }
                else
                {
                    RobotStudioPaint.Common.Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString(Constants.RES_CANT_REMOVE_PANEL_FROM_WORKPIECE));
                }
            }
            else
            {
                // Declining the confirmation logs the deletion-failed message at error severity.
                RobotStudioPaint.Common.Helper.OutputLog(LogMessageSeverity.Error, ResManager.GetString("MSG_PANEL_DELETED_FAILED"));
            }
            // The tree is refreshed whichever branch ran.
            NodeWorkpieces.Instance.RefreshTreeNode();
        }

        internal void DeleteWorkpiece(GraphicComponent importedWorkpiece, bool removeFromStation)
        {
            // Only the first workpiece whose WorkPieceUniqueId matches the component is removed;
            // if none matches, nothing happens.
            var workpiece = WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs.
                FirstOrDefault(x => x.WorkPieceUniqueId == importedWorkpiece.UniqueId);
            if (workpiece != null)
            {
                WorkPieceManager.Instance.WorkPieceCollection.RemoveWorkpieceRef(workpiece.UniqueId);
            }
        }

        /// <summary>
        /// Clears the selected workpieces.
        /// </summary>
        internal void Clear()
        {
            // Clears the tree's top level and resets the workpiece and spray-fan node singletons.
            this.panelTreeView.WorkpieceTree.TreeModel.Root.Children.Clear();
            NodeWorkpieces.ClearInstance();
            NodeSprayFans.ClearInstance();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbPanelBrowser = new System.Windows.Forms.GroupBox();
            this.panelTreeView = new UCWorkpieceTreeHost();
            this.gbPanelBrowser.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPanelBrowser
            // 
            this.gbPanelBrowser.Controls.Add(this.panelTreeView);
            this.gbPanelBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPanelBrowser.Location = new System.Drawing.Point(0, 0);
            this.gbPanelBrowser.Name = "gbPanelBrowser";
            this.gbPanelBrowser.Size = new System.Drawing.Size(348, 683);
            this.gbPanelBrowser.TabIndex = 0;
            this.gbPanelBrowser.TabStop = false;
            // 
            // panelTreeView
            // 
            this.panelTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTreeView.Location = new System.Drawing.Point(3, 19);
            this.panelTreeView.Name = "panelTreeView";
            this.panelTreeView.Size = new System.Drawing.Size(342, 661);
            this.panelTreeView.TabIndex = 0;
            // 
            // UCPanelBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbPanelBrowser);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UCPanelBrowser";
            this.Size = new System.Drawing.Size(348, 683);
            this.gbPanelBrowser.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
