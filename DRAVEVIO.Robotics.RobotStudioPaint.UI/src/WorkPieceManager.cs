/*
 * Manages paint workpieces in the active station through one shared instance. A workpiece library
 * is loaded with a loader dialog, registered in the panel browser, and placed using the reference
 * work object of a controller program that lists that library. Per-workpiece setups are kept in
 * WorkPieceSetups and stored as XML strings in the component attribute COLLISION_SET_INFO. Those
 * setups drive the creation of station collision sets, and configuration files drive the relinking
 * of smart component properties. Panel splitting runs an analysis through a progress dialog; the
 * analysis fills selectedParts and PanelCollection, which CreatePanels and part removal then read.
 * Spray fan nodes are rebuilt from the station's CSV documents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Simulation;
using ContextMenu = System.Windows.Controls.ContextMenu;
using Cursor = System.Windows.Forms.Cursor;
using MenuItem = System.Windows.Controls.MenuItem;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;
using TaskScheduler = System.Threading.Tasks.TaskScheduler;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Contains methods to manage workpieces.
    /// </summary>
    public class WorkPieceManager
    {
        #region Private Fields

        /// <summary>
        /// Instance of WorkPieceManager Class.
        /// </summary>
        private static WorkPieceManager wpManager;

        /// <summary>
        /// Scheduler captured from the UI synchronization context in SplitPanelByMechanism. DoWork
        /// starts its analysis task on it, so that task runs on the UI thread and not on the thread
        /// pool. It holds a usable value only after SplitPanelByMechanism has set it.
        /// </summary>
        private TaskScheduler uiContext;

        /// <summary>
        /// Collection of selected Parts.
        /// </summary>
        private IList<ProjectObject> selectedParts;

        /// <summary>
        /// Collection of paint workpieces of the active station.
        /// </summary>
        public PaintWorkpieces WorkPieceCollection;

        /// <summary>
        /// Result of the last split analysis. DoWork resets it to null at the start and assigns it
        /// only when both parts and clipping planes were found. A null or empty collection
        /// therefore means there is nothing to split.
        /// </summary>
        private PaintPanelCollection PanelCollection { get; set; }

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Prevents creation of instances other than the singleton instance.
        /// </summary>
        private WorkPieceManager()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets the imported workpiece.
        /// </summary>
        public GraphicComponent ImportedWorkpiece { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the component is being loaded.
        /// </summary>
        public bool WorkpieceLoading { get; private set; }

        /// <summary>
        /// Gets Singleton Instance of WorkPieceManager Class.
        /// </summary>
        public static WorkPieceManager Instance
        {
            // Created on the first read of Instance and reused afterwards. The private constructor
            // makes this the only way to obtain the object.
            get { return wpManager ?? (wpManager = new WorkPieceManager()); }
        }

        /// <summary>
        /// Gets information about the workpiece generated as part of mapping report .
        /// </summary>
        public WorkpieceInfo WorkPieceInfo { get; private set; }

        /// <summary>
        /// Gets or sets the list of workpiece configuration read from xml file.
        /// </summary>
        public List<WorkpieceSetup> WorkPieceSetups { get; set; }

        /// <summary>
        /// Gets or sets the path of the workpiece.
        /// </summary>
        public static string WorkPiecePath { get; set; }

        /// <summary>
        /// Gets or sets the imported graphical component count
        /// </summary>
        public int GraphicalComponentCount { get; set; }

        /// <summary>
        /// Gets a value indicating whether the ImportGeometry is in progress.
        /// </summary>
        public bool ImportCADInProgress { get; private set; }

        /// <summary>
        ///  Mapping the GraphicObject Id to sets the event Id and the Output parameters
        /// </summary>
        internal Dictionary<string, string> ModuleNamesMap { get; set; }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Loads the workpiece into the station.
        /// </summary>
        internal void LoadWorkPieceIntoStation()
        {
            // Get the user selected library.
            var libFile = FileOperation.SelectLibraryModel();

            // Nothing is loaded when the library selection returns null or an empty string.
            if (!string.IsNullOrEmpty(libFile))
            {
                // Uses the overload that positions the workpiece with the paint station's active
                // controller.
                LoadWorkpieceGeometry(libFile);
            }
        }

        /// <summary>
        /// Get the workpiece setup based on the component.
        /// </summary>
        /// <param name="component">Graphical component</param>
        /// <returns>Workpiece setup object</returns>
        internal WorkpieceSetup GetWorkpieceSetup(GraphicComponent component)
        {
            // The list is created here when missing, so the lookup below works on an empty list
            // instead of a null reference. This step runs even when component is null.
            if (this.WorkPieceSetups == null)
            {
                this.WorkPieceSetups = new List<WorkpieceSetup>();
            }

            if (component == null)
            {
                return null;
            }

            // Matching is case-insensitive on UniqueId and skips setups that have no id, so a
            // setup id "AB12" matches a component id "ab12". When several setups share an id, the
            // first one in list order is returned.
            return
                this.WorkPieceSetups.FirstOrDefault(
                    workpieceSetup =>
                    workpieceSetup.UniqueId != null
                    && workpieceSetup.UniqueId.Equals(component.UniqueId, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Gets the workpiece setups and their components that use the given collision set.
        /// </summary>
        /// <param name="collisionSet">Collision set to look for.</param>
        /// <returns>Workpiece setups mapped to their graphic components.</returns>
        internal Dictionary<WorkpieceSetup, GraphicComponent> GetWorkpieceSetups(CollisionSet collisionSet)
        {
            // Each setup is a key, so it appears at most once even if several of its paint cells
            // or collision setups point to the same set. The component stored with it is the first
            // one found in the station order.
            var workpieceSetups = new Dictionary<WorkpieceSetup, GraphicComponent>();

            // Component groups and plain Parts are checked, as both can be loaded as workpieces.
            foreach (GraphicComponent component in Station.ActiveStation.GraphicComponents)
            {
                if (!(component is GraphicComponentGroup || component is Part))
                {
                    continue;
                }

                // Goes through the singleton, which is this same object, so the lazy list creation
                // in GetWorkpieceSetup applies here as well.
                var workpieceSetup = Instance.GetWorkpieceSetup(component);
                if (workpieceSetup == null)
                {
                    continue;
                }

                foreach (var paintCell in workpieceSetup.PaintCells)
                {
                    foreach (var col in paintCell.CollisionSetups)
                    {
                        // CollisionUniqueId is compared with case-sensitive Equals, unlike the
                        // case-insensitive UniqueId match in GetWorkpieceSetup. The ContainsKey
                        // test keeps Dictionary.Add from throwing on a duplicate key.
                        if (col.CollisionUniqueId != null
                            && col.CollisionUniqueId.Equals(collisionSet.UniqueId)
                            && !workpieceSetups.ContainsKey(workpieceSetup))
                        {
                            workpieceSetups.Add(workpieceSetup, component);
                        }
                    }
                }
            }

            return workpieceSetups;
        }

        /// <summary>
        /// Loads the workpiece geometry.
        /// </summary>
        /// <param name="libraryFilePath">Library file path</param>
        internal void LoadWorkpieceGeometry(string libraryFilePath)
        {
            // Reads the controller that is active in the paint station at the moment of the call.
            this.LoadWorkpiece(libraryFilePath, PaintStation.Instance.ActiveController);
        }

        /// <summary>
        /// Loads the workpiece geometry for the given controller.
        /// </summary>
        internal void LoadWorkpieceGeometry(string libraryFilePath, PaintController controller)
        {
            this.LoadWorkpiece(libraryFilePath, controller);
        }

        /// <summary>
        /// Loads the workpiece library into the station and positions it.
        /// </summary>
        /// <param name="libraryFilePath">Library file path</param>
        /// <param name="controller">Controller whose programs position the workpiece.</param>
        private void LoadWorkpiece(string libraryFilePath, PaintController controller)
        {
            // A missing file is reported in a message box and returns before the cursor, the
            // loading flag or the stored path are changed.
            if (!File.Exists(libraryFilePath))
            {
                UIHelper.ShowPPPMessageBox(
                    ResManager.GetString("MSG_WORKPIECE_LIBRARY_NOT_FOUND"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // WorkpieceLoading stays true until the finally block. ImportedWorkpiece and
                // WorkPiecePath are cleared first, so an exception inside the loader leaves no
                // values from an earlier load.
                this.WorkpieceLoading = true;
                this.ImportedWorkpiece = null;
                WorkPiecePath = string.Empty;

                Helper.OutputLog(
                    LogMessageSeverity.Information,
                    string.Format(ResManager.GetString("MSG_LOADING_WORKPIECE"), Path.GetFileNameWithoutExtension(libraryFilePath)));

                var workpieceLoader = new WorkpieceLoader(libraryFilePath, true);
                // ShowDialog blocks until the loader window closes, and only then is its
                // GraphicComponent read. A null result is logged below instead of being added to
                // the station.
                workpieceLoader.ShowDialog();

                this.ImportedWorkpiece = workpieceLoader.GraphicComponent;
                // The path is stored even when no component came back. Serialize and Deserialize
                // later build the folder of the _Configuration directory from it.
                WorkPiecePath = libraryFilePath;

                if (this.ImportedWorkpiece != null)
                {
                    // The component is registered first, which adds its setup and panel browser
                    // entry. PositionWorkpiece runs afterwards and uses ImportedWorkpiece's name
                    // and transform.
                    this.AddWorkpiece(this.ImportedWorkpiece);

                    if (this.WorkPieceSetups == null)
                    {
                        this.WorkPieceSetups = new List<WorkpieceSetup>();
                    }

                    this.PositionWorkpiece(controller);
                }
                else
                {
                    Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_LOADING_WORKPIECE_FAILED"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown. The finally block still restores the
                // default cursor and clears the loading flag.
                Helper.ErrorLog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                this.WorkpieceLoading = false;
            }
        }

        /// <summary>
        /// Creates the Collision Sets.
        /// </summary>
        /// <param name="gc">Selected component.</param>
        internal void UpdateWorkpieceBasedOnConfiguration(GraphicComponent gc)
        {
            // A component without the attribute is marked as not being a paint workpiece.
            // AddWorkpiece sets the attribute to true before it reaches this method for loaded
            // libraries, so this default applies to other components, such as those walked through
            // at station load.
            if (!gc.Attributes.ContainsAttributeKey("PaintWorkpiece"))
            {
                gc.Attributes.Add("PaintWorkpiece", false);
            }

            WorkpieceSetup workpieceSetup = null;
            // A stored setup is restored from the XML string in COLLISION_SET_INFO. When
            // DeserializeWorkpieceXML gives null, a new setup named after the component is created
            // below.
            if (gc.Attributes.ContainsKey("COLLISION_SET_INFO"))
            {
                workpieceSetup = DeserializeWorkpieceXML(gc.Attributes["COLLISION_SET_INFO"] as string);
            }

            // Components that are not in the station stop here. The attribute default has already
            // been written, but no setup is registered for them.
            if (!StationHelper.GetStation().GraphicComponents.Contains(gc))
            {
                return;
            }

            if (workpieceSetup == null)
            {
                workpieceSetup = new WorkpieceSetup(gc.Name);
            }

            // A setup holds one paint cell entry per station, keyed by the station's UniqueId. A
            // missing entry is added for the current paint station with its name and id.
            var paintCellInfo = workpieceSetup.GetPaintCellInfoByUniqueId(PaintStation.Instance.Station.UniqueId);

            if (paintCellInfo == null)
            {
                paintCellInfo = new PaintCellSetup(PaintStation.Instance.Name, PaintStation.Instance.Station.UniqueId);
                workpieceSetup.PaintCells.Add(paintCellInfo);
            }

            if (this.WorkPieceSetups == null)
            {
                this.WorkPieceSetups = new List<WorkpieceSetup>();
            }

            // Only a setup not yet in the list receives the component's UniqueId and is added.
            // That id is what GetWorkpieceSetup later matches on.
            if (!this.WorkPieceSetups.Contains(workpieceSetup))
            {
                workpieceSetup.UniqueId = gc.UniqueId;
                this.WorkPieceSetups.Add(workpieceSetup);
            }

            // bool.Parse reads the attribute's string form, so "True" and "False" parse and any
            // other text throws FormatException. Only paint workpieces get collision sets built
            // and the setup written back to the attribute.
            if (bool.Parse(gc.Attributes["PaintWorkpiece"].ToString()))
            {
                this.CreateCollisionSetRobotStudioObjects(workpieceSetup);
                // Serialized after CreateCollisionSetRobotStudioObjects, so the stored XML
                // contains the CollisionUniqueId values that step assigned.
                gc.Attributes.Add("COLLISION_SET_INFO", Serialize(workpieceSetup));
            }
        }

        /// <summary>
        /// Changes the smart component links from original workpiece to slice workpiece
        /// </summary>
        /// <param name="graphicComponent"></param>
        internal void ConnectSmartComponents(GraphicComponent graphicComponent)
        {
            // All link changes form a single undo step. An exception rolls the step back and is
            // logged. UndoStepEnd runs in finally on every path, including the early return when
            // no configuration exists.
            PPUndo.UndoStepStart("ConnectSmartComponents");
            try
            {
                WorkpieceSetup workpieceSetup = null;

                // The configuration is looked up as
                // WorkpieceDirectory/name/name_Configuration.xml, so a component named Door reads
                // Door/Door_Configuration.xml.
                string path = Path.Combine(
                    AppConfiguration.WorkpieceDirectory,
                    graphicComponent.Name,
                    graphicComponent.Name + "_Configuration.xml");

                if (File.Exists(path))
                {
                    workpieceSetup = this.ReadConfiguration(path);
                }

                if (workpieceSetup == null)
                {
                    return;
                }

                foreach (var paintCellinfo in workpieceSetup.PaintCells)
                {
                    // Paint cells are matched here by station name, whereas the collision code in
                    // this class matches them by station UniqueId.
                    if (paintCellinfo.Name != Station.ActiveStation.Name)
                    {
                        continue;
                    }

                    foreach (var parentSc in paintCellinfo.AdditionalLibraries)
                    {
                        // Library names are slash-separated and are split into a list of segments,
                        // which GetScFromStation resolves among the workpiece's child instances.
                        var rootSmartComponent = 
                          StationHelper.GetScFromStation(parentSc.Name.Split('/').ToList(), graphicComponent.ChildInstances.ToList());

                        if (rootSmartComponent == null)
                        {
                            continue;
                        }

                        foreach (var childSC in parentSc.ChildSC)
                        {
                            // Child names are resolved only inside the root component's own
                            // children. The cast expects the root result to be a GraphicComponent.
                            var parentSmartComponent = StationHelper.GetScFromStation(childSC.Name, ((GraphicComponent)rootSmartComponent).ChildInstances.ToList());

                            if (parentSmartComponent == null)
                            {
                                continue;
                            }

                            // Only links of type SmartComponent are applied. The target is
                            // searched among all station components and assigned to the named
                            // property of the parent. Any other link type only logs a warning.
                            if (childSC.Links.Type == "SmartComponent")
                            {
                               
                                var childSmartComponent =
                                StationHelper.GetScFromStation(childSC.Links.Value, PaintStation.Instance.Station.GraphicComponents.ToList());
                                var smProperty = parentSmartComponent.Properties[childSC.Links.Property];

                                // When either the property or the target is not found, the link is
                                // skipped without a log entry.
                                if (smProperty != null && childSmartComponent != null)
                                    smProperty.TrySetValue(childSmartComponent);
                            }
                            else
                            {
                                Helper.OutputLog(
                                    LogMessageSeverity.Warning,
                                    string.Format(ResManager.GetString("MSG_LINKTYPE_NOTSUPPORTED"), childSC.Links.Type));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PPUndo.UndoStepRollback();
                Helper.ErrorLog(ex);
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }

        /// <summary>
        /// Imports geometry for the loaded workpiece.
        /// </summary>
        internal void ImportCADModel()
        {
            // Start the undo.
            PPUndo.UndoStepStart("Import&Break");

            // Get the current station graphic component count.
            GraphicalComponentCount = Station.ActiveStation.GraphicComponents.Count;
            // The flag is raised here and is not cleared anywhere in this class.
            // GraphicalComponentCount holds the station's component count from just before the
            // import command runs.
            ImportCADInProgress = true;

            // Call the Import geometry command.
            UIHelper.GetCmdBarFileImportGeometry().Execute();

            PPUndo.UndoStepEnd();
            PPUndo.UndoStepClear();
        }

        /// <summary>
        /// Sets the imported workpiece.
        /// </summary>
        /// <param name="component">Selected Component.</param>
        public void SetImportedWorpiece(GraphicComponent component)
        {
            this.ImportedWorkpiece = component;
        }

        /// <summary>
        /// Disposes the imported workpiece when station is refreshed.
        /// </summary>
        public void DisposeImportedWorkpiece()
        {
            this.ImportedWorkpiece = null;
        }

        /// <summary>
        /// This method is called after we create a new station.
        /// This method reloads the stored workpieces and assosciated panels within the station.
        /// </summary>
        internal void LoadWorkpiece()
        {
            // Rebuilds the workpiece collection and the panel browser tree for the active station.
            // Any exception is logged, and the rebuild then stops wherever it was.
            try
            {
                //Register PaintWorkpieces for serializing it in StationFile.
                CustomProjectObject.RegisterType<PaintWorkpieces>("PaintWorkpieces");

                // A new collection replaces any previous one and is parented to the active
                // station. It must exist before AddToPanelBrowser runs, because that method calls
                // AddWorkpieceRef on it.
                WorkPieceCollection = new PaintWorkpieces() { Name = "PaintWorkpieces" };

                WorkPieceCollection.SetParent(Station.ActiveStation);

                // The workpieces root node is added only when it is absent, so repeated station
                // loads do not duplicate it.
                if (
                  !UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.TreeModel.Root.Children.Contains(
                    NodeWorkpieces.Instance))
                {
                    UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.TreeModel.Root.Children.Add(
                      NodeWorkpieces.Instance);
                }

                // Get all the workpieces of the current station.
                for (int idx = Station.ActiveStation.GraphicComponents.Count - 1; idx >= 0; idx--)
                {
                    // The loop walks from the last component down to index 0, reading each element
                    // of the live collection by position.
                    var gc = Station.ActiveStation.GraphicComponents[idx];
                    if (gc is GraphicComponentGroup || gc is Part)
                    {
                        // Every group or part is loaded into the panel browser. Only those flagged
                        // IdentifyAsWorkpiece are added to the collection, but all of them go
                        // through the setup update.
                        PaintWorkpiece wPiece = UIManager.Instance.paintPanelBrowser.LoadPanelBrowser(gc);
                        if ((wPiece != null) && wPiece.IdentifyAsWorkpiece)
                        {
                            WorkPieceCollection.AddWorkpieceRef(wPiece);
                        }

                        // ImportedWorkpiece ends up as the last component handled. Because the
                        // loop runs in reverse, that is the first group or part in the station's
                        // list.
                        Instance.SetImportedWorpiece(gc);
                        Instance.UpdateWorkpieceBasedOnConfiguration(gc);
                    }
                }

                NodeWorkpieces.Instance.RefreshTreeNode();

                UIManager.Instance.paintPanelBrowser.PanelBrowserToolWindow.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabPainting.Id, true);

                // Cleared at the end so the reload leaves nothing selected.
                Selection.SelectedObjects.Clear();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// This method is called when station is loaded.
        /// This method reloads the stored sprayfan within the station.
        /// </summary>
        internal void LoadSprayFans()
        {
            // On the first load the SprayFans root node is added. On later loads its children are
            // removed first. Both paths end with one node per CSV document, and the node is then
            // expanded.
            if (!UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.TreeModel.Root.Children.Contains(NodeSprayFans.Instance))
            {
                UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.TreeModel.Root.Children.Add(NodeSprayFans.Instance);
                CreateNodeSprayFan();
            }
            else
            {
                // The children are copied into a separate list before removal, because removing
                // items from the collection being enumerated would invalidate its enumerator.
                List<NodeSprayFan> lstNode = new List<NodeSprayFan>();
                foreach (NodeSprayFan node in NodeSprayFans.Instance.Children)
                {
                    lstNode.Add(node);
                }
                foreach (NodeSprayFan node in lstNode)
                {
                    NodeSprayFans.Instance.Children.Remove(node);
                }
                CreateNodeSprayFan();
            }
            UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.ExpandNode(NodeSprayFans.Instance);
        }

        private static void CreateNodeSprayFan()
        {
            // Only generic C# documents with a .csv extension become spray fan nodes. The
            // extension test ignores case through ToUpper, so fan1.Csv gives a node titled fan1
            // that carries the document's UniqueId.
            foreach (ProjectDocument projDoc in Station.ActiveStation.Documents)
            {
                // Skip docs which are not user documents
                if (projDoc.Type != ProjectDocumentType.GenericCSharpDocument)
                {
                    continue;
                }

                string extension = Path.GetExtension(projDoc.Name);
                if (extension != null && extension.ToUpper().Equals(".CSV"))
                {
                    string name = Path.GetFileNameWithoutExtension(projDoc.Name);
                    NodeSprayFan eachNode = new NodeSprayFan();
                    eachNode.DocumentID = projDoc.UniqueId;
                    eachNode.Text = name;
                    NodeSprayFans.Instance.Add(eachNode);
                }
            }
        }

        /// <summary>
        /// Adds a workpiece to the panel browser.
        /// </summary>
        /// <param name="gc">Graphical component which is added to the station</param>
        private void AddWorkpiece(GraphicComponent gc)
        {
            try
            {
                // An existing attribute is kept, so a component already marked false stays false.
                // A component without the attribute is marked as a paint workpiece.
                if (!gc.Attributes.ContainsAttributeKey("PaintWorkpiece"))
                {
                    gc.Attributes.Add("PaintWorkpiece", true);
                }

                this.AddToPanelBrowser(gc);

                // This message is logged whenever AddToPanelBrowser returns without throwing,
                // including when the component is neither a Part nor a group and nothing was
                // added.
                Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_LOADED_WPORKPIECE_SUCCESSFULLY"));
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Returns true when any child of the workpieces root node has children of its own, meaning
        /// at least one workpiece node holds panels. It returns false when the root is null or has
        /// no children. The loop visits every matching node instead of stopping at the first.
        /// </summary>
        public bool CheckAtleastOneWorkpieceWithPanels()
        {
            bool found = false;
            if (NodeWorkpieces.Instance != null && NodeWorkpieces.Instance.Children.Count > 0)
            {
                foreach (PanelBrowserNode wPiece in
                    NodeWorkpieces.Instance.Children.Cast<PanelBrowserNode>()
                    .Where(nodes => nodes.Children.Count > 0))
                {
                    found = true;
                }
            }

            return found;
        }

        /// <summary>
        /// Removes the workpieceSetup object from worpieceSetups list with the specific gc
        /// </summary>
        /// <param name="gc">Graphical component which is removed</param>
        private void RemoveWorkpieceSetup(GraphicComponent gc)
        {
            // Uses the project undo context directly. Unlike the PPUndo-based methods, it rethrows
            // after rolling back. EndUndoStep still runs in finally, also on the early return when
            // no setup exists.
            Project.UndoContext.BeginUndoStep("CollisionDetection");
            try
            {
                var workpieceSetup = this.GetWorkpieceSetup(gc);
                if (workpieceSetup == null)
                {
                    return;
                }

                // Only collision sets recorded for the active station's paint cell are removed.
                // The setup itself stays in WorkPieceSetups.
                foreach (var paintCell in workpieceSetup.PaintCells)
                {
                    if (paintCell.UniqueId != Station.ActiveStation.UniqueId)
                    {
                        continue;
                    }

                    foreach (var col in paintCell.CollisionSetups)
                    {
                        // CollSetObject is assigned only when CreateCollisionSetRobotStudioObjects
                        // creates a new set, not when it matches an existing set by name.
                        Station.ActiveStation.CollisionSets.Remove(col.CollSetObject);
                    }
                }
            }
            catch
            {
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);
                throw;
            }
            finally
            {
                Project.UndoContext.EndUndoStep();
            }
        }

        /// <summary>
        /// Method to dispose the imported objects when the station is closed.
        /// </summary>
        public void DisposeOnStationClose()
        {
            this.ImportedWorkpiece = null;
        }

        /// <summary>
        /// Creates the Collision Set on the workpiece within the Robot Studio.
        /// </summary>
        /// <param name="workpieceSetup"> Has the Collision pair detail.</param>
        private void CreateCollisionSetRobotStudioObjects(WorkpieceSetup workpieceSetup)
        {
            // The whole creation is one undo step. Exceptions roll it back and are logged, not
            // thrown, so UpdateWorkpieceBasedOnConfiguration still stores the setup afterwards.
            PPUndo.UndoStepStart("CollisionDetection");
            try
            {
                foreach (var paintCell in workpieceSetup.PaintCells)
                {
                    if (paintCell.UniqueId != Station.ActiveStation.UniqueId)
                    {
                        continue;
                    }

                    // Candidate objects are gathered once per matching paint cell: station
                    // components, mechanism tools, robot arms and smart component data.
                    var graphicComList = StationHelper.GetGCFromStation();
                    var mechTools = StationHelper.GetMechToolsFromStation();
                    var mechList = StationHelper.GetMechFromStation(MechanismType.RobotArm);
                    var smDataList = StationHelper.GetDataFromSmartComponent();

                    var collisionSets = Station.ActiveStation.CollisionSets;

                    foreach (var col in paintCell.CollisionSetups)
                    {
                        bool isAlreadyCollisionSet = false;
                        // Existing sets are matched by name. A match only records its UniqueId;
                        // the set's groups and properties are left untouched.
                        foreach (var collisionSet in collisionSets)
                        {
                            if (collisionSet.Name != col.Name)
                            {
                                continue;
                            }

                            isAlreadyCollisionSet = true;
                            col.CollisionUniqueId = collisionSet.UniqueId;
                            break;
                        }

                        if (!isAlreadyCollisionSet)
                        {
                            var collSetObj = new CollisionSet { Name = col.Name };
                            col.CollSetObject = collSetObj;
                            // Without Properties the new set keeps the CollisionSet defaults. With
                            // them, Highlight is always turned on regardless of the setup.
                            if (col.Properties != null)
                            {
                                collSetObj.NearMissDistance = col.Properties.NearMiss;
                                collSetObj.Active = col.Properties.Active;
                                collSetObj.Highlight = true;
                                collSetObj.ShowMarkup = col.Properties.ShowMarkup;
                                collSetObj.IncludeInvisible = col.Properties.InvisibleObjects;
                            }

                            Station.ActiveStation.CollisionSets.Add(collSetObj);

                            // Groups are filled only when there are exactly two collision object
                            // lists: index 0 feeds FirstGroup and index 1 feeds SecondGroup. Any
                            // other count gives a set with empty groups.
                            if (col.CollisionObjects.Count == 2)
                            {
                                foreach (var cobject in col.CollisionObjects[0].CObject)
                                {
                                    // Each name is tried against all four candidate lists. An
                                    // object whose name matches in two lists is added once from
                                    // each, and its GraphicObject ends up pointing at the match
                                    // from the later list.
                                    AddToCollisionSet(graphicComList, collSetObj, cobject, true);
                                    AddToCollisionSet(mechTools, collSetObj, cobject, true);
                                    AddToCollisionSet(mechList, collSetObj, cobject, true);
                                    AddToCollisionSet(smDataList, collSetObj, cobject, true);
                                }

                                foreach (var cobject in col.CollisionObjects[1].CObject)
                                {
                                    AddToCollisionSet(graphicComList, collSetObj, cobject, false);
                                    AddToCollisionSet(mechTools, collSetObj, cobject, false);
                                    AddToCollisionSet(mechList, collSetObj, cobject, false);
                                    AddToCollisionSet(smDataList, collSetObj, cobject, false);
                                }
                            }

                            // The new set's UniqueId is written back so that GetWorkpieceSetups
                            // and the serialized setup can find the set later.
                            col.CollisionUniqueId = collSetObj.UniqueId;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PPUndo.UndoStepRollback();
                Helper.ErrorLog(ex);
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }

        /// <summary>
        /// Method to add the first matching item which was get from the station
        /// </summary>
        /// <param name="mech">List of mechanism</param>
        /// <param name="cs">Collision Set</param>
        /// <param name="obj">Cobject</param>
        /// <param name="firstGroup">bool type to indicate that the item is
        /// either firstgroup or second group</param>
        private static void AddToCollisionSet(
            List<Mechanism> mech, CollisionSet cs, CObject obj, bool firstGroup)
        {
            // Names compare case-sensitively. Only the first matching mechanism is added to the
            // chosen group and linked through obj.GraphicObject; later matches are ignored. With
            // no match, both obj and the set stay unchanged.
            foreach (var mechanism in mech)
            {
                if (!mechanism.Name.Equals(obj.Name))
                {
                    continue;
                }

                obj.GraphicObject = mechanism;
                if (firstGroup)
                {
                    cs.FirstGroup.Add(mechanism);
                }
                else
                {
                    cs.SecondGroup.Add(mechanism);
                }

                return;
            }
        }

        /// <summary>
        /// Method to add the first matching item which was get from the station
        /// </summary>
        /// <param name="gc">List of GraphicComponent</param>
        /// <param name="cs">Collision Set</param>
        /// <param name="obj">Cobject</param> 
        private static void AddToCollisionSet(
            List<ProjectObject> gc, CollisionSet cs, CObject obj, bool firstGroup)
        {
            // Same first-match rule as the mechanism overload. The foreach casts each
            // ProjectObject to GraphicComponent, so an element of another type throws
            // InvalidCastException.
            foreach (GraphicComponent _gc in gc)
            {
                if (!_gc.Name.Equals(obj.Name))
                {
                    continue;
                }

                obj.GraphicObject = _gc;
                if (firstGroup)
                {
                    cs.FirstGroup.Add(_gc);
                }
                else
                {
                    cs.SecondGroup.Add(_gc);
                }

                return;
            }
        }

        /// <summary>
        /// Reads the configuration from XML file.
        /// </summary>
        /// <param name="path">Path of the XML file.</param>
        /// <returns>SetupInformaion contianed in the XML file.</returns>
        internal WorkpieceSetup ReadConfiguration(string path)
        {
            // Returns null when the file is missing or cannot be deserialized. Errors are logged,
            // not thrown.
            WorkpieceSetup workpieceSetup = null;
            if (File.Exists(path))
            {
                try
                {
                    var myXmlSerializer = new XmlSerializer(typeof(WorkpieceSetup));

                    using (var reader = new StreamReader(path))
                    {
                        workpieceSetup = (WorkpieceSetup)myXmlSerializer.Deserialize(reader);
                    }
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                }
            }

            return workpieceSetup;
        }

        /// <summary>
        /// Saves the configuration to XML file.
        /// </summary>
        /// <param name="config">Configurarion which is saved.</param>
        /// <param name="path">Path of the XML file.</param>
        internal void SaveConfigurationToFile(WorkpieceSetup config, string path)
        {
            // A null config writes nothing. StreamWriter overwrites an existing file, and any
            // error is only logged.
            if (config != null)
            {
                try
                {
                    var xmlSerializer = new XmlSerializer(typeof(WorkpieceSetup));

                    using (var writer = new StreamWriter(path))
                    {
                        xmlSerializer.Serialize(writer, config);
                    }
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                }
            }
        }

        /// <summary>
        /// Writes WorkPieceInfo to name_Mapping.xml in the name_Configuration folder beside
        /// WorkPiecePath, and only if that folder already exists. For example, W/Door.rslib with
        /// name Door writes W/Door_Configuration/Door_Mapping.xml. Any exception only logs the
        /// write-failed warning.
        /// </summary>
        public void Serialize(string workpieceName)
        {
            try
            {
                string fileDirectory = Path.Combine(Path.GetDirectoryName(WorkPiecePath), workpieceName + "_Configuration");
                if (Directory.Exists(fileDirectory))
                {
                    string mappingFilePath = Path.Combine(fileDirectory, workpieceName + "_Mapping.xml");
                    var myXmlSerializer = new XmlSerializer(typeof(WorkpieceInfo));
                    using (TextWriter tw = new StreamWriter(mappingFilePath))
                    {
                        myXmlSerializer.Serialize(tw, WorkPieceInfo);
                    }
                }
            }
            catch (Exception)
            {
                Helper.OutputLog(
                    LogMessageSeverity.Warning, 
                    ResManager.GetString("MSG_XML_WRITE_FAILED"));
            }
        }

        /// <summary>
        /// Loads WorkPieceInfo from the mapping file. Without a mapping file, a new info is created
        /// with a paint cell for the active station. An existing info that lacks the active
        /// station's cell gets one added, together with a warning that programs were not found.
        /// </summary>
        private void LoadModules(string workpieceName)
        {
            try
            {
                this.WorkPieceInfo = this.Deserialize(workpieceName);
                if (this.WorkPieceInfo == null)
                {
                    this.WorkPieceInfo = new WorkpieceInfo(workpieceName);

                    var paintCellInfo = new PaintCellInfo(Station.ActiveStation.Name);

                    this.WorkPieceInfo.PaintCells.Add(paintCellInfo);
                    return;
                }

                if (this.WorkPieceInfo.GetPaintCellInfo(Station.ActiveStation.Name) == null)
                {
                    var paintCellInfo = new PaintCellInfo(Station.ActiveStation.Name);
                    this.WorkPieceInfo.PaintCells.Add(paintCellInfo);

                    Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_PROGRAMS_NOT_FOUND"));
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Produces the XML string stored in the COLLISION_SET_INFO attribute, and returns null for
        /// null input. The output is not indented and keeps the XML declaration. With a TextWriter
        /// target, the XmlWriter takes the encoding from the writer, which for StringWriter is
        /// UTF-16.
        /// </summary>
        public static string Serialize(WorkpieceSetup value)
        {
            if (value == null)
            {
                return null;
            }

            var xmlserializer = new XmlSerializer(typeof(WorkpieceSetup));

            var settings = new XmlWriterSettings
            {
                Encoding = new UnicodeEncoding(false, false),
                Indent = false,
                OmitXmlDeclaration = false
            };

            using (var textWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    xmlserializer.Serialize(xmlWriter, value);
                }

                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Null input returns null without a warning. Malformed XML logs a warning that includes
        /// the XML text and returns null. The reader is closed in finally on both paths.
        /// </summary>
        public static WorkpieceSetup DeserializeWorkpieceXML(string workpieceXML)
        {
            WorkpieceSetup workpieceData = null;
            StringReader stringReader = null;
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(WorkpieceSetup));
                if (workpieceXML == null)
                {
                    return workpieceData;
                }

                stringReader = new StringReader(workpieceXML);

                workpieceData = (WorkpieceSetup)xmlSerializer.Deserialize(stringReader);
            }
            catch
            {
                Helper.OutputLog(
                    LogMessageSeverity.Warning,
                    string.Format(ResManager.GetString("MSG_INVALID_WORKPIECE_MAPPING_FILE"), workpieceXML));
            }
            finally
            {
                if (stringReader != null)
                {
                    stringReader.Close();
                }
            }

            return workpieceData;
        }

        /// <summary>
        /// Reads the mapped data from the XML.
        /// </summary>
        /// <param name="workpieceName">Workpiece name by which moduel wise information is fetched.</param>
        /// <returns>Object of workpiece info.</returns>
        public WorkpieceInfo Deserialize(string workpieceName)
        {
            // When WorkPiecePath is null, the default library WorkpieceDirectory/name/name.rslib
            // is tried and stored in the static property if it exists. If it does not exist, null
            // is returned with no log entry.
            WorkpieceInfo workpieceData = null;

            if (WorkPiecePath == null)
            {
                string path = Path.Combine(AppConfiguration.WorkpieceDirectory, workpieceName, workpieceName + ".rslib");
                if (File.Exists(path))
                {
                    WorkPiecePath = path;
                }
                else
                {
                    return workpieceData;
                }
            }

            // A missing folder or mapping file logs two warnings, the second pointing to the
            // mapping editor. Unreadable XML logs one warning. Each of these paths returns null.
            string fileDirectory = Path.Combine(Path.GetDirectoryName(WorkPiecePath), workpieceName + "_Configuration");
            if (Directory.Exists(fileDirectory))
            {
                string mappingFilePath = Path.Combine(fileDirectory, workpieceName + "_Mapping.xml");
                if (File.Exists(mappingFilePath))
                {
                    StreamReader stReader = null;
                    try
                    {
                        var myXmlSerializer = new XmlSerializer(typeof(WorkpieceInfo));
                        stReader = new StreamReader(mappingFilePath);
                        workpieceData = (WorkpieceInfo)myXmlSerializer.Deserialize(stReader);
                    }
                    catch
                    {
                        Helper.OutputLog(
                            LogMessageSeverity.Warning,
                            string.Format(ResManager.GetString("MSG_INVALID_WORKPIECE_MAPPING_FILE"), workpieceName));
                    }
                    finally
                    {
                        if (stReader != null)
                        {
                            stReader.Close();
                        }
                    }
                }
                else
                {
                    Helper.OutputLog(
                        LogMessageSeverity.Warning,
                        string.Format(ResManager.GetString("MSG_WORKPIECE_MAPPING_NOT_FOUND"), workpieceName));

                    Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_USE_MAPPING_EDITOR"));
                }
            }
            else
            {
                Helper.OutputLog(
                    LogMessageSeverity.Warning,
                    string.Format(ResManager.GetString("MSG_WORKPIECE_MAPPING_NOT_FOUND"), workpieceName));
                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_USE_MAPPING_EDITOR"));
            }

            return workpieceData;
        }

        /// <summary>
        /// Position the workpiece based on reference position present in the module.
        /// </summary>
        private void PositionWorkpiece(PaintController controller)
        {
            try
            {
                // Picks the program whose Libraries include the workpiece name plus ".rslib",
                // compared case-insensitively, so a workpiece Door matches a library DOOR.RSLIB.
                // The loop keeps assigning, so when several programs match, the last one wins.
                if (controller != null && controller.Programs != null)
                {
                    Program selectedProgram = null;

                    // Get the workpiece name from the program.
                    foreach (
                        var program in
                            controller.Programs.Where(
                                program =>
                                program.Libraries.Any(
                                    lib =>
                                    !string.IsNullOrEmpty(lib.Name)
                                    && lib.Name.Equals(
                                        this.ImportedWorkpiece.Name + ".rslib",
                                        StringComparison.InvariantCultureIgnoreCase))))
                    {
                        selectedProgram = program;
                    }

                    // Without a matching program, the workpiece is neither attached to a conveyor
                    // nor moved.
                    if (selectedProgram == null)
                    {
                        return;
                    }

                    // Attach Workpiece to Conveyor if exists.
                    this.AttachPartToConveyor();

                    // Load the module.
                    WorkObject selectedWorkObj = null;
                    // Work objects whose IsReferencePosition reads "true" in any case are
                    // candidates. As with programs, the last one in list order is used.
                    foreach (var workObject in selectedProgram.WorkObjects)
                    {
                        if (workObject.Name != null && workObject.IsReferencePosition != null
                            && workObject.IsReferencePosition.ToUpper().Equals("TRUE"))
                        {
                            selectedWorkObj = workObject;
                        }
                    }

                    if (selectedWorkObj == null)
                    {
                        return;
                    }

                    // Sync the data to Simulation controller.
                    RsTask selectedTask = controller.Tasks.First().Task;
                    // Only the controller's first task is consulted for the work object data.
                    if (selectedTask != null)
                    {
                        // The work object is looked up in its module's scope. If it is absent,
                        // SyncWorkObjectData is called for it and the lookup is repeated.
                        var dataDeclaration = selectedTask.FindDataDeclarationFromModuleScope(selectedWorkObj.Name, selectedWorkObj.ModuleName);
                        try
                        {
                            if (dataDeclaration == null)
                            {
                                // Load the modules.
                                controller.Tasks.First().SyncWorkObjectData(selectedWorkObj.Name, selectedWorkObj.ModuleName);
                            }

                            dataDeclaration = selectedTask.FindDataDeclarationFromModuleScope(selectedWorkObj.Name, selectedWorkObj.ModuleName);
                            if (dataDeclaration != null)
                            {
                                var workObjectData = dataDeclaration as RsWorkObject;

                                // The workpiece takes the work object's object frame as its global
                                // transform. A declaration of another type still logs success
                                // without moving the workpiece.
                                if (workObjectData != null)
                                {
                                    this.ImportedWorkpiece.Transform.GlobalMatrix =
                                        workObjectData.ObjectFrame.GlobalMatrix;
                                }
                                Helper.OutputLog(LogMessageSeverity.Information, controller.Name, ResManager.GetString("MSG_POSITION_WORKPIECE_SUCCESS"));
                            }
                            else
                            {
                                Helper.OutputLog(LogMessageSeverity.Warning, controller.Name, ResManager.GetString("MSG_POSITION_WORKPIECE_FAILED"));
                            }
                        }
                        catch (Exception)
                        {
                            // Failures inside this block log a positioning warning; failures
                            // outside it are logged as errors by the outer catch.
                            Helper.OutputLog(LogMessageSeverity.Warning, controller.Name, ResManager.GetString("MSG_POSITION_WORKPIECE_FAILED"));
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
        /// Attach the workpeice to Conveyor if exists
        /// </summary>
        private void AttachPartToConveyor()
        {
            // Conveyors are found by the exact runtime type name "Conveyor". Only the first match
            // is used, and the method returns if that match is not a Conveyor.
            var selectConveyor =
                 PaintStation.Instance.Station.GraphicComponents.Where(
                     mu => mu.GetType().Name.Equals("Conveyor"));

            // A Where query is not an IList, so this materializes it once, and the later Any and
            // FirstOrDefault read the list instead of re-running the query.
            IList<GraphicComponent> conveyorCollection = selectConveyor as IList<GraphicComponent>
                                                ?? selectConveyor.ToList();

            if (!conveyorCollection.Any())
            {
                return;
            }

            var conveyor = conveyorCollection.FirstOrDefault() as Conveyor;

            if (conveyor == null)
            {
                return;                
            }

            var layout = conveyor.Layout.ObjectSource;

            // The method returns when the layout has no object prototypes.
            if (layout.ConveyorObjectsPrototypesReadonly == null ||
                 layout.ConveyorObjectsPrototypesReadonly.Count == 0)
            {
                return;
            }

            // Only the first prototype is used, and only when it is a Part. Attach is called on it
            // with the imported workpiece and the workpiece's current global matrix.
            var part = layout.ConveyorObjectsPrototypesReadonly[0] as Part;
            part?.Attach(ImportedWorkpiece, true, ImportedWorkpiece.Transform.GlobalMatrix);
        }

        /// <summary>
        /// Load modules.
        /// </summary>
        /// <param name="selectedController">Selected controller over which the module are loaded.</param>
        /// <param name="programNumber">Program number being used.</param>
        /// <param name="selectedModules">Selected module information.</param>
        /// <returns>Flag to indicate whether load operation is cancelled or not.</returns>
        internal bool LoadModules(
                                             PaintController selectedController,
                                             int programNumber,
                                             List<ModuleData> selectedModules)
        {
            // Returns the loader's IsProgramLoadCancelled after the modal dialog closes.
            var programLoader = new ProgramLoader(selectedController, programNumber, selectedModules);

            programLoader.ShowDialog();
            return programLoader.IsProgramLoadCancelled;
        }

        #region Splitting panels Code

        /// <summary>
        /// Splits the passed panel by mechanism.
        /// </summary>
        /// <param name="panelNode">Node that has to be splitted.</param>
        internal void SplitPanelByMechanism(PanelBrowserNode panelNode)
        {
            try
            {
                // Only panel nodes are split. For any other node type the method goes straight to
                // the finally block, which resets the selection mode, refreshes graphics, stops
                // the progress pane and calls UndoStepEnd.
                if (panelNode.Type == PanelBrowserNode.PanelNodeType.Panel)
                {
                    PPUndo.UndoStepStart(ResManager.GetString("RIBBON_CUTTINGPLANES") + "-" + panelNode.Text);
                    ThreadedProgressPane.StartProgressBar();

                    var node = panelNode as NodePanel;
                    try
                    {
                        // Captured here on the calling UI thread, before the progress dialog
                        // invokes DoWork, which schedules its analysis on this scheduler.
                        uiContext = TaskScheduler.FromCurrentSynchronizationContext();
                        // The progress dialog runs DoWork. PanelCollection and selectedParts,
                        // which DoWork assigns, are read right after StartProgressBar returns.
                        ProgressDialog.Instance.StartProgressBar(this.DoWork);

                        ProgressDialog.Instance.allowCancel = false;

                        this.CreatePanels(node, this.PanelCollection);
                        // A null selectedParts ends the split, which then still passes through the
                        // finally block.
                        if (this.selectedParts == null)
                            return;

                        // The parts are copied into a new list before removal. The original parts
                        // are removed only when at least one new panel was produced.
                        var partsToBeDeleted = new List<ProjectObject>();
                        partsToBeDeleted.AddRange(this.selectedParts);

                        if (partsToBeDeleted.Count > 0 && PanelCollection != null && PanelCollection.Count > 0)
                        {
                            PartSeparation.RemoveOriginalPart(partsToBeDeleted);
                        }
                    }
                    catch (RobotStudioLicenseException e)
                    {
                        // This inner handler only logs a warning. It does not roll back the undo
                        // step, unlike the outer license handler, which rolls back and logs an
                        // error.
                        Helper.OutputLog(
                                     LogMessageSeverity.Warning, e.Message);

                    }
                }
            }
            catch (OutOfMemoryException ex_outofmem)
            {
                
                // The outer handlers roll back the undo step. Out-of-memory is reported as a
                // warning, while license and other failures are reported as errors.
                PPUndo.UndoStepRollback();
                Helper.OutputLog(
                    LogMessageSeverity.Warning, ex_outofmem.Message);
            }
            catch (RobotStudioLicenseException ex_ROLicense)
            {
                PPUndo.UndoStepRollback();
                Helper.OutputLog(
                    LogMessageSeverity.Error, ex_ROLicense.Message);
            }
            catch (Exception ex)
            {
                PPUndo.UndoStepRollback();
                Helper.OutputLog(
                    LogMessageSeverity.Error, ex.Message);
            }
            finally
            {
                CommonFunctions.ModeSelection = SelectionModes.Part;
                Station.ActiveStation.UpdateGraphics(true);
                ThreadedProgressPane.StopProgressBar();
                PPUndo.UndoStepEnd();
            }
        }

        public async Task DoWork(IProgress<string> progressIndicator, CancellationTokenSource cts)
        {
            try
            {
                // PanelCollection is cleared first so that a failed or empty analysis leaves
                // nothing for CreatePanels. A cancellation that was already requested throws here
                // and is caught and logged below.
                this.PanelCollection = null;
                cts.Token.ThrowIfCancellationRequested();

                progressIndicator.Report(ResManager.GetString("ANALYZING"));

                // Passing uiContext runs the analysis on the UI synchronization context captured
                // in SplitPanelByMechanism. The same token is also handed to SplitWorkpiece.
                var analyzeTask = Task.Factory.StartNew(() =>
                {
                    this.selectedParts = CommonFunctions.RetrievePartListFromSelection();

                    if (this.selectedParts == null)
                        return;

                    var clippingPlanes = CommonFunctions.RetrieveClippingPlanes();

                    if (clippingPlanes == null || clippingPlanes.Count == 0)
                        return;

                    // The panel collection is set only when parts and clipping planes are both
                    // found; otherwise it stays empty.
                    this.PanelCollection = PartProcess.SplitWorkpiece(this.selectedParts, clippingPlanes, cts.Token);
                }, cts.Token, TaskCreationOptions.None, uiContext);

                // WhenAll on a single task simply awaits it. A fault or cancellation surfaces here
                // and is logged as a warning, not rethrown.
                await Task.WhenAll(analyzeTask);
            }
            catch (Exception ex)
            {
                Helper.OutputLog(
                    LogMessageSeverity.Warning, ex.Message);
            }
        }

        /// <summary>
        /// Creates new panels.
        /// </summary>
        /// <param name="panelNode">Panel to be splitted.</param>
        /// <param name="panelCollection">Panel Collection.</param>
        private void CreatePanels(NodePanel panelNode, PaintPanelCollection panelCollection)
        {
            // Does nothing unless a node is given and the analysis produced at least one panel.
            // The node's parent must also be a workpiece node.
            if (panelCollection != null && panelCollection.Count > 0 && panelNode != null)
            {
                var parentWorkpiece = (panelNode?.Parent as NodeWorkpiece);
                if (parentWorkpiece == null)
                {
                    return;
                }

                var originalPanel = panelNode.Tag as PaintPanel;
                var parentPaintWorkpiece = (originalPanel?.Parent as PaintWorkpiece);

                // The original panel reference is removed before the new panels are made. Each new
                // name is derived from the original node text and the parent workpiece's existing
                // panels.
                parentPaintWorkpiece.RemovePanelRef(originalPanel);

                foreach (var panel in panelCollection)
                {
                    string newPanelName = parentWorkpiece.GetValidPanelNameBasedOnExisting(
                        panelNode.Text,
                        parentPaintWorkpiece);

                    var newPanel = parentPaintWorkpiece.CreatePanel(newPanelName);

                    // Each part is referenced by the new panel and added to the workpiece group
                    // looked up by the node's UID. If that object is not a group, the panel still
                    // keeps the part.
                    foreach (var part in panel)
                    {
                        newPanel.AddPartRef(part);
                        var workpiece =
                            Station.ActiveStation.GetObjectFromUniqueId(parentWorkpiece.UID) as GraphicComponentGroup;
                        workpiece?.GraphicComponents.Add(part);
                    }

                    Helper.OutputLog(
                        LogMessageSeverity.Information,
                        string.Format(ResManager.GetString("MSG_NEWPANEL_CREATED"), newPanel.Name));
                }

                // For example, a node Panel1 split into three panels logs "Panel1 is split into 3
                // Panel(s)".
                if (panelCollection.Count > 0)
                {
                    int panelCount = panelCollection.Count;
                    Helper.OutputLog(
                        LogMessageSeverity.Information,
                        panelNode.Text + " " + "is split into" + " " + panelCount + " " + "Panel(s)");
                }
            }
        }

        #endregion Splitting panels Code

        /// <summary>
        /// Adds the workpiece and expand the same in the basic user ui
        /// </summary>
        /// <param name="workpiece">Selected workpice</param>        
        internal void AddToPanelBrowser(GraphicComponent workpiece)
        {
            // Add any action if a new component has been added
            if (workpiece is Part || workpiece is GraphicComponentGroup)
            {
                // Add attribute to the graphic component group to identify panels and spray tools.
                if (!workpiece.Attributes.ContainsAttributeKey("PanelInfo"))
                {
                    // An empty PanelInfo attribute is added only when it is absent, so existing
                    // panel data is kept.
                    workpiece.Attributes.Add("PanelInfo", string.Empty);
                }

                // ImportedWorkpiece is set to this component whether or not the panel browser
                // returned a workpiece.
                var selectPan = UIManager.Instance.paintPanelBrowser.LoadPanelBrowser(workpiece);
                ImportedWorkpiece = workpiece;

                if (selectPan != null)
                {
                    // Requires WorkPieceCollection to have been created by the parameterless
                    // LoadWorkpiece.
                    Instance.WorkPieceCollection.AddWorkpieceRef(selectPan);
                }

                // The setup and collision sets are handled first, then smart component links from
                // the configuration file, then IO connections and the show/hide UI refresh.
                Instance.UpdateWorkpieceBasedOnConfiguration(workpiece);
                Instance.ConnectSmartComponents(workpiece);
                Helper.UpdateIoConnectionsFromXml();
                UIManager.Instance.UpdateShowHideUI();
            }
        }

        internal void Expand()
        {
        }

        internal void Divide()
        {
        }

        public void SplitPart(SplitLevel splitLevel)
        {
            try
            {
                // The modal progress form carries out the split for the given level. Exceptions
                // thrown while creating or showing it are logged.
                FrmSplitPartProgress splitPartProgress = new FrmSplitPartProgress(splitLevel);
                splitPartProgress.ShowDialog();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        #endregion Public Methods and Operators
    }
}
