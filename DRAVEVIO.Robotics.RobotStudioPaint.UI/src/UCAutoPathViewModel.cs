/*
 * View model for an automatic paint-path panel. It loads the first stored paint template into
 * bindable properties and lets the user pick a robot, an edge direction, a starting corner, pitch,
 * offset and brush numbers. GeneratePathAndCurve writes these choices back into the template and
 * asks PathProcess to build curves, points and a RAPID path procedure on the selected robot's
 * first task. Apply opens an undo step, creates a fresh cancellation source and shows a progress
 * dialog; DoWork and Cancel depend on that source, so they only work after Apply has run. Clear
 * removes the procedures and targets recorded in CommonFunctions' shared lists. Station, undo and
 * controller events keep the robot list and its tools, work objects and modules current, and
 * IsDirty decides whether Clear is offered.
 */
using DRAVEVIO.Robotics.Controllers.ConfigurationDomain;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;
using PaintTemplate = DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate;
using PaintingType = DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintingType;
using EnumEdgeType = DRAVEVIO.Robotics.RobotStudioPaint.Process.EnumEdgeType;
using PaintObjects = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintObjects;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Implements ICrudOperation through Apply, Cancel, Clear and Close, and each of them returns
    /// true.
    /// </summary>
    public class UCAutoPathViewModel : ViewBase, ICrudOperation
    {
        /// <summary>
        /// The station is taken once, when the instance is created; later code reads its ActiveTask
        /// at call time, so it sees whichever task is active then.
        /// </summary>
        private Station stn = Project.ActiveProject as Station;
        /// <summary>
        /// GeneratePathAndCurve maps the selected direction back to an edge type by comparing it
        /// with these same localized strings, so the combo entries and that comparison must both
        /// come from these fields.
        /// </summary>
        private readonly string alongLongPath = ResManager.GetString("ALONG_LONG_EDGE");
        private readonly string alongMiddlePath = ResManager.GetString("ALONG_MIDDLE_EDGE");
        private readonly string alongShortPath = ResManager.GetString("ALONG_SHORT_EDGE");
        private readonly string apply = ResManager.GetString("BTN_APPLY");
        private readonly string corner1 = ResManager.GetString("CORNER_1");
        private readonly string corner2 = ResManager.GetString("CORNER_2");
        private readonly string corner3 = ResManager.GetString("CORNER_3");
        private readonly string corner4 = ResManager.GetString("CORNER_4");
        private readonly string noPathCreated = ResManager.GetString("NO_PATH_CREATED");
        private readonly string pathCreated = ResManager.GetString("PATH_CREATED");
        private readonly string preview = ResManager.GetString("PREVIEW");

        /// <summary>
        /// The panel passed to the constructor; the command CanExecute checks read its PartRefs.
        /// </summary>
        private PaintPanel _panelNode;
        /// <summary>
        /// A new source is created on each Apply. DoWork, GeneratePathAndCurve, Cancel and
        /// CancelCommand all read it, so a cancel affects only the current run.
        /// </summary>
        private CancellationTokenSource cancellationToken;
        private List<string> nodeWorkpiece;
        private PaintTemplate paintTemplateInstance;
        private List<string> pathDirectionsCollection;
        /// <summary>
        /// Offset and pitch are stored as integers equal to the template value times 1000. For
        /// example, a template pitch of 0.025 is shown as 25 and divided back by 1000 on
        /// generation.
        /// </summary>
        private int pathOffset;
        private int pitch;
        private int _startSetBrush;
        private int _endSetBrush;
        private string progresReport;
        private bool radioButtonSprayGun;
        private bool radioButtonStateStayOn;
        private ObservableCollection<RobotInfo> robotInfoCollection;
        private int rotation;
        private RobotInfo selectdRobot;
        private string selectedNodeWorkpiece;
        private PaintPanel selectedPanel;
        private string selectedPathDirection;
        private string selectedStartingCorner;
        private List<string> startingCornerCollection;
        /// <summary>
        /// Holds copies of the selected parts that GetPanelSize adds to the station to measure a
        /// bounding box; Apply's finally block deletes it.
        /// </summary>
        private GraphicComponentGroup _tempGcg;
        /// <summary>
        /// Set by generation and by redo, cleared by undo and by Clear; ClearCommand is enabled
        /// only while it is true.
        /// </summary>
        public bool IsDirty { get; private set; }
        private IList<ProjectObject> partCollection { get; set; }
        /// <summary>
        /// Bounding-box extent of the selected parts, measured on the UI thread during generation
        /// and used to pick the edge length for the proportion check.
        /// </summary>
        private Vector3 size { get; set; }
        public List<string> NodeWorkpiece
        {
            get { return nodeWorkpiece; }
            set { nodeWorkpiece = value; NotifyPropertyChanged("NodeWorkpiece"); }
        }
        public PaintTemplate PaintTemplateInstance
        {
            get { return paintTemplateInstance; }
            set { paintTemplateInstance = value; NotifyPropertyChanged("PaintTemplateInstance"); }
        }
        public List<string> PathDirectionsCollection
        {
            get { return pathDirectionsCollection; }
            set { pathDirectionsCollection = value; NotifyPropertyChanged("PathDirectionsCollection"); }
        }
        public int PathOffset
        {
            get { return pathOffset; }
            set { pathOffset = value; NotifyPropertyChanged("PathOffset"); }
        }
        public int Pitch
        {
            get { return pitch; }
            set { pitch = value; NotifyPropertyChanged("Pitch"); }
        }
        public int StartSetBrush
        {
            get { return _startSetBrush; }
            set { _startSetBrush = value; NotifyPropertyChanged("StartSetBrush"); }
        }
        public int EndSetBrush
        {
            get { return _endSetBrush; }
            set { _endSetBrush = value; NotifyPropertyChanged("EndSetBrush"); }
        }
        public string ProgresReport
        {
            get { return progresReport; }
            set { progresReport = value; NotifyPropertyChanged("ProgresReport"); }
        }
        public bool RadioButtonSprayGun
        {
            get { return radioButtonSprayGun; }
            set { radioButtonSprayGun = value; NotifyPropertyChanged("RadioButtonSprayGun"); }
        }
        public bool RadioButtonStateStayOn
        {
            get { return radioButtonStateStayOn; }
            set { radioButtonStateStayOn = value; NotifyPropertyChanged("RadioButtonStateStayOn"); }
        }
        public ObservableCollection<RobotInfo> RobotInfoCollection
        {
            get { return robotInfoCollection; }
            set { robotInfoCollection = value; NotifyPropertyChanged("RobotInfoCollection"); }
        }
        public int Rotation
        {
            get { return rotation; }
            set { rotation = value; NotifyPropertyChanged("Rotation"); }
        }
        public RobotInfo SelectdRobot
        {
            get { return selectdRobot; }
            set { selectdRobot = value; NotifyPropertyChanged("SelectdRobot"); }
        }
        public string SelectedNodeWorkpiece
        {
            // The getter returns the localized workpiece label, a colon and the stored name, while
            // the setter stores the bare name, so a value written differs from the value read
            // back.
            get { return string.Format(ResManager.GetString("LBL_WORKPIECE") + ":" + selectedNodeWorkpiece); }
            set { selectedNodeWorkpiece = value; NotifyPropertyChanged("SelectedNodeWorkpiece"); }
        }
        public PaintPanel SelectedPanel
        {
            get { return selectedPanel; }
            set { selectedPanel = value; NotifyPropertyChanged("SelectedPanel"); }
        }
        public string SelectedPathDirection
        {
            get { return selectedPathDirection; }
            set { selectedPathDirection = value; NotifyPropertyChanged("SelectedPathDirection"); }
        }
        public string SelectedStartingCorner
        {
            get { return selectedStartingCorner; }
            set { selectedStartingCorner = value; NotifyPropertyChanged("SelectedStartingCorner"); }
        }
        public List<string> StartingCornerCollection
        {
            get { return startingCornerCollection; }
            set { startingCornerCollection = value; NotifyPropertyChanged("StartingCornerCollection"); }
        }
        /// <summary>
        /// Dispatcher captured at construction. Generation uses it to run selection and size
        /// measurement synchronously on the UI thread.
        /// </summary>
        private Dispatcher CurrentDispatcher { get; set; }

        /// <summary>
        /// Auto path view model constructor
        /// </summary>
        public UCAutoPathViewModel(PaintPanel selectedPanel, Dispatcher currentDispatcher)
        {
            CurrentDispatcher = currentDispatcher;
            // Removing this instance's handlers before adding them means each handler is attached
            // only once.
            UnSubscribeEvents();
            SubscribeEvents();
            ProgresReport = string.Empty;
            // With no panel, the view model stays mostly unset: the collections, template and
            // selections remain null, although the events are already subscribed.
            if (selectedPanel == null)
                return;
            RobotInfoCollection = new ObservableCollection<RobotInfo>();
            _panelNode = selectedPanel;
            // The first stored template supplies every initial value. It is written to the backing
            // field, so no change notification is raised for it.
            paintTemplateInstance = PaintStation.Instance.PpPreferences.Templates.PaintTemplatesList.FirstOrDefault().ToProcessTemplate();
            PaintStation.Instance.Controllers.ForEach(x => RobotInfoCollection.Add(new RobotInfo(x)));
            // LoadAndSelectPathDirection also creates StartingCornerCollection, so it must run
            // before LoadAndSelectStartingCorner.
            LoadAndSelectPathDirection();
            LoadAndSelectStartingCorner();
            SelectedPanel = selectedPanel;
            SelectedNodeWorkpiece = _panelNode?.Parent.Name;
            // Exactly one radio flag is set: SprayGun when the template uses the spray gun type,
            // otherwise StateStayOn.
            if (paintTemplateInstance != null && paintTemplateInstance.PaintingType == PaintingType.SprayGun)
            {
                RadioButtonSprayGun = true;
            }
            else
            {
                RadioButtonStateStayOn = true;
            }
            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Part;
            // Selects the robot whose controller name matches the parent of the station's active
            // task; this is null when no entry matches.
            SelectdRobot = RobotInfoCollection.FirstOrDefault(x => x.Controller.Name == stn.ActiveTask.Parent.Name);
        }

        /// <summary>
        /// This constructor leaves all state unset and subscribes to no events.
        /// </summary>
        public UCAutoPathViewModel()
        {
        }

        /// <summary>
        /// Create Path to workpiece
        /// </summary>
        public void DoWork()
        {
            // A cancellation ends generation quietly with an information log; any other exception
            // passes to the caller.
            try
            {
                GeneratePathAndCurve(false);
            }
            catch (OperationCanceledException ex)
            {
                Helper.OutputLog(LogMessageSeverity.Information, ex.Message);
            }
        }

        /// <summary>
        /// GeneratePathAndCurve
        /// </summary>
        public void GeneratePathAndCurve(bool createAtCenter)
        {
            PaintTemplate curvePathTemplateData = paintTemplateInstance;

            // The tool name is taken from the selected robot, so SelectdRobot must be non-null
            // here.
            curvePathTemplateData.PaintTool = SelectdRobot.SelectedPaintTool.Name;

            // Selected Path is along Long or Middle or short Edge
            curvePathTemplateData.StartingCorner = Convert.ToDouble(SelectedStartingCorner);
            // If the selected text matches none of the three labels, EnumAlongEdge keeps whatever
            // value the template already had.
            if (SelectedPathDirection == alongLongPath)
            {
                curvePathTemplateData.EnumAlongEdge = EnumEdgeType.LongEdge;
            }
            else if (SelectedPathDirection == alongMiddlePath)
            {
                curvePathTemplateData.EnumAlongEdge = EnumEdgeType.MiddleEdge;
            }
            else if (SelectedPathDirection == alongShortPath)
            {
                curvePathTemplateData.EnumAlongEdge = EnumEdgeType.ShortEdge;
            }
            // Converts the UI integers back to template units. For example, Pitch 25 becomes 0.025
            // and PathOffset 5 becomes 0.005.
            curvePathTemplateData.Pitch = Convert.ToDouble(Pitch) / 1000;
            curvePathTemplateData.OffsetPath = Convert.ToDouble(PathOffset) / 1000;
            curvePathTemplateData.PaintStartBrushNumber = StartSetBrush;
            curvePathTemplateData.PaintEndBrushNumber = EndSetBrush;
            // The painting type follows the radio flags, and StateStayOn is used whenever SprayGun
            // is false.
            if (RadioButtonSprayGun)
            {
                curvePathTemplateData.PaintingType = PaintingType.SprayGun;
            }
            else
            {
                curvePathTemplateData.PaintingType = PaintingType.StateStayOn;
            }
            double rotation = Convert.ToDouble(Rotation, CultureInfo.InvariantCulture);
            string validName = string.Empty;
            // Only the first task of the selected robot's controller is used. Without a task,
            // nothing is generated, but IsDirty is still set at the end.
            RsTask rsTask = SelectdRobot.Controller.Tasks.FirstOrDefault()?.Task;
            if (rsTask != null)
            {
                // The panel name becomes the procedure name when it is a valid RAPID name in the
                // task scope. Otherwise a name is generated from the prefix "Path" and shown in
                // the progress text.
                if (!rsTask.IsValidRapidNameInTaskScope(SelectedPanel.Name))
                {
                    validName = rsTask.GetValidRapidName("Path", "_", 10);
                    ProgresReport = string.Format("{0} : {1}", ResManager.GetString("GENERATING_PATH"), validName);
                }
                else
                {
                    validName = SelectedPanel.Name;
                }
                // An empty name ends the method before IsDirty is set.
                if (string.IsNullOrEmpty(validName))
                    return;
                // The selection has to be set first: GetPanelSize and
                // RetrievePartListFromSelection both read the current selection. Both Invoke calls
                // block until the UI thread has run them.
                CurrentDispatcher.Invoke(() => SelectPanel(SelectedPanel));
                size = CurrentDispatcher.Invoke(() => GetPanelSize());
                partCollection = CommonFunctions.RetrievePartListFromSelection();
                // Builds the curves from the selected parts with the rotation and template
                // settings; the token lets a Cancel interrupt the work.
                PathProcess.GenerateCurve(partCollection, rotation, curvePathTemplateData, createAtCenter, cancellationToken.Token);

                // Points are computed from a process-layer panel that wraps the same part list the
                // curves were built from.
                PaintPathPoints pathPoints = PathProcess.GeneratePoints(new Process.PaintPanel(new Collection<ProjectObject>(partCollection)), curvePathTemplateData.PaintingType, curvePathTemplateData, cancellationToken.Token);
                Axis xAxis = 0, yAxis = 0, zAxis = 0;
                // Fills three axes from the size. The branches below pair the first one with the
                // long edge, the second with the middle edge and the third with the short edge.
                PaintTemplate.GetEdgeLength(size, out xAxis, out yAxis, out zAxis);
                // This explicit check after the heavy calls throws OperationCanceledException,
                // which DoWork catches and logs.
                if (cancellationToken.Token.IsCancellationRequested)
                {
                    cancellationToken.Token.ThrowIfCancellationRequested();
                }

                // Length of the bounding box along the chosen edge; it stays 0 when no axis
                // matches.
                double edgeOfDrection = 0;

                if (curvePathTemplateData.EnumAlongEdge == EnumEdgeType.LongEdge)
                {
                    if (xAxis == Axis.X)
                    {
                        edgeOfDrection = size.x;
                    }
                    else if (xAxis == Axis.Y)
                    {
                        edgeOfDrection = size.y;
                    }
                    else if (xAxis == Axis.Z)
                    {
                        edgeOfDrection = size.z;
                    }
                }
                else if (curvePathTemplateData.EnumAlongEdge == EnumEdgeType.MiddleEdge)
                {
                    if (yAxis == Axis.X)
                    {
                        edgeOfDrection = size.x;
                    }
                    else if (yAxis == Axis.Y)
                    {
                        edgeOfDrection = size.y;
                    }
                    else if (yAxis == Axis.Z)
                    {
                        edgeOfDrection = size.z;
                    }
                }
                else if (curvePathTemplateData.EnumAlongEdge == EnumEdgeType.ShortEdge)
                {
                    if (zAxis == Axis.X)
                    {
                        edgeOfDrection = size.x;
                    }
                    else if (zAxis == Axis.Y)
                    {
                        edgeOfDrection = size.y;
                    }
                    else if (zAxis == Axis.Z)
                    {
                        edgeOfDrection = size.z;
                    }
                }

                // Worked example: pitch 0.025 plus offset 0.005 rounds to 0.03. With a 0.06 edge,
                // 0.33 × 0.06 = 0.0198, which rounds to 0.02. Since 0.03 > 0.02 and StateStayOn is
                // selected, a warning is logged. Generation continues regardless.
                var pitchAndOffset = System.Math.Round(curvePathTemplateData.Pitch + curvePathTemplateData.OffsetPath, 2);

                var Parameter2 = System.Math.Round(0.33 * edgeOfDrection, 2);

                if (pitchAndOffset > Parameter2 && RadioButtonStateStayOn)
                {
                    Helper.OutputLog(LogMessageSeverity.Warning, SelectdRobot.Controller.Name, ResManager.GetString("ADJUST_PATH_PARAMETER_VALUE_TOBE_PROPORTIONAL"));
                }

                if (pathPoints.Count >= 1)
                {
                    // These are static settings on PathProcess, reset before each creation: the
                    // SetBrush counter goes to 0 and targets are declared at module scope.
                    PathProcess.SetBrushInstruction = 0;
                    PathProcess.TargetsScope = TargetScope.Module;
                    // Creates the RAPID path in the robot's selected module with its selected work
                    // object and tool. The start and end brush numbers are passed as text.
                    PathProcess.CreatePaintPath(pathPoints, curvePathTemplateData.PaintingType, validName, SelectdRobot.SelectedModule, curvePathTemplateData, SelectdRobot.SelectedWorkObject, SelectdRobot.SelectedPaintTool.Name, curvePathTemplateData.PaintStartBrushNumber.ToString(), curvePathTemplateData.PaintEndBrushNumber.ToString(), cancellationToken.Token, rsTask);
                    RsPathProcedure rsPathProcedure = rsTask?.ActivePathProcedure;
                    // Walks the task's active path procedure. Each SetBrush action whose
                    // BrushNumber argument text equals EndSetBrush gets the integer attribute
                    // EndBrush = 1. For example, with EndSetBrush 3, every SetBrush with
                    // BrushNumber "3" is marked, including the start one when both numbers are 3.
                    foreach (var inst in rsPathProcedure.Instructions)
                    {
                        if (inst is RsActionInstruction)
                        {
                            if (inst.Name.Equals("SetBrush"))
                            {
                                var checkBrush = inst.InstructionArguments.FirstOrDefault(x => x.Name == "BrushNumber")?.Value;
                                if (checkBrush != null && checkBrush.Equals(EndSetBrush.ToString()))
                                {
                                    PaintObjects.PaintObjectsHandler.WriteIntAttribute(inst, "EndBrush", 1);
                                }
                            }
                        }
                    }
                    // pathCreated is used as a format string, with the procedure object as its
                    // argument.
                    Helper.OutputLog(LogMessageSeverity.Information, SelectdRobot.Controller.Name, string.Format(pathCreated, rsPathProcedure));
                }
                else
                {
                    // When no points were produced, the shared target list and SetBrush point list
                    // are emptied so that nothing from this run remains in them.
                    Helper.OutputLog(LogMessageSeverity.Information, SelectdRobot.Controller.Name, noPathCreated);
                    CommonFunctions.RobTargets.Clear();
                    if (CommonFunctions.SetBrushPointList != null)
                    {
                        CommonFunctions.SetBrushPointList.Clear();
                    }
                }
            }
            // Set whenever a task existed and a name was found, even if no points were produced.
            IsDirty = true;
        }

        /// <summary>
        /// Clear UI Elements
        /// </summary>
        private static void ClearUIElements()
        {
            // Empties the shared procedure and target lists and closes the current undo step
            // through PPUndo.
            CommonFunctions.PathProcedure.Clear();
            CommonFunctions.RobTargets.Clear();
            PPUndo.UndoStepEnd();
        }

        /// <summary>
        /// Clear back ground process
        /// </summary>
        public bool Cancel()
        {
            // Signals the running generation and rolls back the undo step opened by Apply. It
            // reads the source Apply created, so it must not run before Apply.
            ProgresReport = ResManager.GetString("CANCELING");
            cancellationToken.Cancel();
            PPUndo.UndoStepRollback();
            return true;
        }

        /// <summary>
        /// Clear paths
        /// </summary>
        public bool Clear()
        {
            // A failure is logged and the undo step rolled back. Either way, the finally block
            // empties the shared lists, resets both dirty flags and refreshes the browser.
            try
            {
                Helper.OutputLog(LogMessageSeverity.Information, SelectdRobot.Controller.Name, ResManager.GetString("PROCE_ASSOCIATE_TARGET_DELETED"));
                ClearAutoCreateTargetsList();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                PPUndo.UndoStepRollback();
            }
            finally
            {
                ClearUIElements();
                IsDirty = false;
                PaintStation.Instance.ActiveController.IsDirty = false;
                UIManager.Instance.RefreshProjectBrowser();
            }

            return true;
        }

        /// <summary>
        /// Clears both the Auto Create targets and Auto Created targets from recent changes list
        /// </summary>
        private void ClearAutoCreateTargetsList()
        {
            // Each recorded procedure is looked up in the active task by name and module and
            // removed if it is still there. Null entries are skipped.
            foreach (RsPathProcedure rsPathProcedure in CommonFunctions.PathProcedure)
            {
                if (rsPathProcedure != null)
                {
                    RsPathProcedure rsPath = stn.ActiveTask.FindPathProcedureFromModuleScope(rsPathProcedure.Name, rsPathProcedure.ModuleName);
                    if (rsPath != null)
                    {
                        stn.ActiveTask.PathProcedures.Remove(rsPath);
                    }
                }
            }
            // Walks backwards because targets are removed from the same collection while
            // iterating. Each target is compared with every recorded RobTarget by name and module;
            // a match removes both the data declaration and the target.
            for (int targetIndex = stn.ActiveTask.Targets.Count - 1; targetIndex >= 0; targetIndex--)
            {
                RsTarget target = stn.ActiveTask.Targets[targetIndex];
                foreach (RsRobTarget robTarget in CommonFunctions.RobTargets)
                {
                    if (robTarget.Name == target.Name && robTarget.ModuleName == target.RobTarget.ModuleName)
                    {
                        stn.ActiveTask.DataDeclarations.Remove(robTarget);
                        stn.ActiveTask.Targets.Remove(target);
                    }
                }
            }
        }

        /// <summary>
        /// Close UCAutoPath usercontrol
        /// </summary>
        public bool Close()
        {
            // Closes the right-hand tool window and detaches every event handler this instance
            // attached.
            UIManager.Instance.CloseRightTWControl();

            UnSubscribeEvents();
            return true;
        }

        /// <summary>
        /// Creating path
        /// </summary>
        public bool Apply()
        {
            try
            {
                ProgresReport = ResManager.GetString("ANALYZING_PANEL");
                // The undo step opened here is always ended in finally. On an exception or a
                // Cancel it is rolled back first.
                PPUndo.UndoStepStart(ResManager.GetString("GENERATE_PATH"), false);
                // A fresh source is created for each run, so an earlier cancel does not block this
                // one.
                cancellationToken = new CancellationTokenSource();
                UCProgressBar ucPB = new UCProgressBar(this);
                // ShowDialog blocks until the dialog closes, so the finally block runs only after
                // the work has finished or been cancelled.
                ucPB.ShowDialog();
            }
            catch (Exception ex)
            {
                Helper.OutputLog(LogMessageSeverity.Error, SelectdRobot.Controller.Name, ex.ToString());
                PPUndo.UndoStepRollback();
            }
            finally
            {
                PPUndo.UndoStepEnd();
                // Clears the panel-part selection that SelectPanel made during generation.
                Selection.SelectedObjects.Clear();
                UIManager.Instance.RefreshProjectBrowser();
                // Hands CommonFunctions the localized bounding box, clipping plane and clipping
                // curve group names with the flag set to true, on the stored dispatcher.
                CommonFunctions.RetrieveGraphicComponentGroup(ResManager.GetString("BOUNDING_BOX"), true, CurrentDispatcher);
                CommonFunctions.RetrieveGraphicComponentGroup(ResManager.GetString("CLIPPING_PLANE"), true, CurrentDispatcher);
                CommonFunctions.RetrieveGraphicComponentGroup(ResManager.GetString("CLIPPING_CURVE"), true, CurrentDispatcher);
                // The temporary measuring group is deleted only if GetPanelSize created it and it
                // is still in the station.
                if (_tempGcg != null && stn.GraphicComponents.Contains(_tempGcg))
                {
                    _tempGcg.DeleteGeometry();
                    stn.GraphicComponents.Remove(_tempGcg);
                }
                // After a successful run, the first task's active path procedure is selected so
                // the user sees the new path.
                if (!cancellationToken.IsCancellationRequested)
                {
                    var pathProc = selectdRobot?.Controller?.Tasks?.FirstOrDefault()?.Task?.ActivePathProcedure;
                    if (pathProc != null)
                    {
                        Selection.SelectedObjects.Add(pathProc);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the size of the panel.
        /// </summary>
        private Vector3 GetPanelSize()
        {
            // Returns a zero vector when nothing is selected. Otherwise it copies each selected
            // part into a new station group and returns the box extent. For example, min (0,0,0)
            // and max (1.2,0.5,0.02) give (1.2,0.5,0.02).
            var partCollection = CommonFunctions.RetrievePartListFromSelection();
            if (partCollection == null)
            {
                return new Vector3(0, 0, 0);
            }
            _tempGcg = new GraphicComponentGroup();
            stn.GraphicComponents.Add(_tempGcg);
            // Every selected item is treated as a Part, so the selection must hold parts only.
            foreach (Part p in partCollection)
            {
                _tempGcg.GraphicComponents.Add(p.Copy() as Part);
            }
            var minimum = _tempGcg.GetBoundingBox(false).min;
            var maximum = _tempGcg.GetBoundingBox(false).max;
            return maximum - minimum;
        }

        /// <summary>
        /// LoadAndSelectPathDirection
        /// </summary>
        private void LoadAndSelectPathDirection()
        {
            // Both lists are new, so each direction label is added once, in the order long,
            // middle, short. The Contains checks only matter if two labels share the same text.
            PathDirectionsCollection = new List<string>();
            StartingCornerCollection = new List<string>();
            if (!PathDirectionsCollection.Contains(alongLongPath))
            {
                PathDirectionsCollection.Add(alongLongPath);
            }
            if (!PathDirectionsCollection.Contains(alongMiddlePath))
            {
                PathDirectionsCollection.Add(alongMiddlePath);
            }
            if (!PathDirectionsCollection.Contains(alongShortPath))
            {
                PathDirectionsCollection.Add(alongShortPath);
            }
            // The selection follows the template's edge type. If none of the three matches,
            // SelectedPathDirection stays unset.
            if (PathDirectionsCollection.Contains(alongLongPath) && PaintTemplateInstance.EnumAlongEdge == EnumEdgeType.LongEdge)
            {
                SelectedPathDirection = alongLongPath;
            }
            if (PathDirectionsCollection.Contains(alongMiddlePath) && PaintTemplateInstance.EnumAlongEdge == EnumEdgeType.MiddleEdge)
            {
                SelectedPathDirection = alongMiddlePath;
            }
            if (PathDirectionsCollection.Contains(alongShortPath) && PaintTemplateInstance.EnumAlongEdge == EnumEdgeType.ShortEdge)
            {
                SelectedPathDirection = alongShortPath;
            }
        }

        /// <summary>
        /// LoadAndSelectStartingCorner
        /// </summary>
        private void LoadAndSelectStartingCorner()
        {
            if (!StartingCornerCollection.Contains(corner1))
            {
                StartingCornerCollection.Add(corner1);
            }
            if (!StartingCornerCollection.Contains(corner2))
            {
                StartingCornerCollection.Add(corner2);
            }
            if (!StartingCornerCollection.Contains(corner3))
            {
                StartingCornerCollection.Add(corner3);
            }
            if (!StartingCornerCollection.Contains(corner4))
            {
                StartingCornerCollection.Add(corner4);
            }
            // Selects the corner only when a label equals the template value's text. For example,
            // a StartingCorner of 2.0 gives "2", which must appear among the corner labels.
            if (StartingCornerCollection.Contains(paintTemplateInstance.StartingCorner.ToString()))
            {
                SelectedStartingCorner = Convert.ToInt32(paintTemplateInstance.StartingCorner).ToString();
            }
            // Scales the template values by 1000 into integers; Convert.ToInt32 rounds to the
            // nearest value, so 0.025 becomes 25.
            Pitch = Convert.ToInt32(paintTemplateInstance.Pitch * 1000);
            PathOffset = Convert.ToInt32(paintTemplateInstance.OffsetPath * 1000);
            StartSetBrush = paintTemplateInstance.PaintStartBrushNumber;
            EndSetBrush = paintTemplateInstance.PaintEndBrushNumber;
            // Rotation always starts at 0 and is not read from the template.
            Rotation = 0;
        }

        /// <summary>
        /// ProjectObjectChanged is a static event, so this handler receives changes from every
        /// project object. It does nothing while the active task has no parent.
        /// </summary>
        void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            if (stn.ActiveTask.Parent == null)
                return;

            switch (e.ChangeType)
            {
                case ProjectObjectChangeType.AddedToCollection:
                    // When items are added under the selected robot's controller, any tool, work object or module not
                    // already listed is added and becomes the selection. The last one found wins.
                    if (e.ChangedObject.Parent is RsIrc5Controller && SelectdRobot != null && SelectdRobot.Controller.ID == (e.ChangedObject.Parent as RsIrc5Controller).UniqueId)
                    {
                        // Scans every task of that controller, so objects that were already
                        // present are compared too, and only names not yet listed are added.
                        foreach (RsTask task in (e.ChangedObject.Parent as RsIrc5Controller).Tasks)
                        {
                            foreach (RsDataDeclaration data in task.DataDeclarations)
                            {
                                if (data is RsToolData&& !SelectdRobot.PaintToolCollection.Any(x => x.Name == data.Name))
                                {
                                    SelectdRobot.PaintToolCollection.Add((RsToolData)data);
                                    SelectdRobot.SelectedPaintTool = (RsToolData)data;
                                }
                                if(data is RsWorkObject && !SelectdRobot.WorkObjectCollection.Any(x => x.Name == data.Name))
                                {
                                    SelectdRobot.WorkObjectCollection.Add((RsWorkObject)data);
                                    SelectdRobot.SelectedWorkObject = (RsWorkObject)data;
                                }
                            }
                            foreach (RsPathProcedure proc in task.PathProcedures)
                            {
                                if (!SelectdRobot.ModuleCollection.Contains(proc.ModuleName))
                                {
                                    SelectdRobot.ModuleCollection.Add(proc.ModuleName);
                                    SelectdRobot.SelectedModule = proc.ModuleName;
                                }
                            }
                        }
                    }
                    break;
                case ProjectObjectChangeType.Renamed:
                    // On a rename, the module list of the matching robot entry is rebuilt from its
                    // task's procedures, and the last module added becomes selected. Changes whose
                    // parent is not a controller are ignored.
                    RsIrc5Controller controller = e.ChangedObject.Parent as RsIrc5Controller;
                    if (controller == null)
                        return;
                    foreach (RsTask task in controller.Tasks)
                    {
                        var robotInfo = RobotInfoCollection.FirstOrDefault(x => x.Controller.ID == task.Parent.UniqueId);
                        if (robotInfo != null)
                        {
                            robotInfo.ModuleCollection.Clear();
                            foreach (RsPathProcedure proc in task.PathProcedures)
                            {
                                if (!robotInfo.ModuleCollection.Contains(proc.ModuleName))
                                {
                                    robotInfo.ModuleCollection.Add(proc.ModuleName);
                                    robotInfo.SelectedModule = proc.ModuleName;
                                }
                            }
                        }
                    }
                    break;
                default:
                    // A path procedure with no parent has been removed, so its module name is
                    // dropped from the selected robot's list when no other procedure uses it.
                    if(e.ChangedObject is RsPathProcedure && e.ChangedObject.Parent == null)
                    {
                        RsPathProcedure pathProc = e.ChangedObject as RsPathProcedure;
                        // The module name is removed only when no task of the selected robot still
                        // has a procedure in that module.
                        if (SelectdRobot.ModuleCollection.Contains(pathProc.ModuleName) && !SelectdRobot.Controller.Tasks.Any(t => t.Task?.PathProcedures.Any(p => p.ModuleName == pathProc.ModuleName) == true))
                        {
                            SelectdRobot.ModuleCollection.Remove(pathProc.ModuleName);
                        }
                    }
                    break;
            }
        }

        void ActiveStation_ActiveTaskChanged(object sender, ProjectObjectPropertyChangedEventArgs e)
        {
            // Reselects the robot by matching controller name to the new active task's parent;
            // this is null when no entry matches.
            SelectdRobot = RobotInfoCollection.FirstOrDefault(x => x.Controller.Name == stn.ActiveTask.Parent.Name);
        }

        /// <summary>
        /// Select panel graphics
        /// </summary>
        private void SelectPanel(PaintPanel selectedPanel)
        {
            // Selects each part, once, of the panel in its parent workpiece whose UniqueId
            // matches. Parts with no parent are skipped. If the parent is not a PaintWorkpiece,
            // the selection is left empty.
            Selection.SelectedObjects.Clear();
            if (selectedPanel.Parent is PaintWorkpiece selectedWorkpieceItem)
            {
                foreach (PaintPanel panel in selectedWorkpieceItem.PanelRefs)
                {
                    if (panel.UniqueId == selectedPanel.UniqueId)
                    {
                        foreach (Part part in panel.PartRefs)
                        {
                            if (part.Parent != null && !Selection.SelectedObjects.Contains(part))
                            {
                                Selection.SelectedObjects.Add(part);
                            }
                        }
                    }
                }
            }
        }

        private void SubscribeEvents()
        {
            // These are static or singleton events, so the handlers stay attached until Close
            // removes them.
            Project.UndoContext.Undoing += UndoContext_Undoing;
            Project.UndoContext.Redoing += UndoContext_Redoing;
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
            UIManager.Instance.ControllerAdded += Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved += Instance_ControllerRemoved;
            Station.ActiveStation.ActiveTaskChanged += ActiveStation_ActiveTaskChanged;
        }

        /// <summary>
        /// UndoContext_Redoing
        /// </summary>
        private void UndoContext_Redoing(object sender, EventArgs e)
        {
            // A redo brings generated content back, so Clear becomes available again.
            IsDirty = true;
        }

        /// <summary>
        /// UndoContext_Undoing
        /// </summary>
        private void UndoContext_Undoing(object sender, EventArgs e)
        {
            // An undo is assumed to remove the generated content, so Clear is disabled.
            IsDirty = false;
        }

        private void UnSubscribeEvents()
        {
            Project.UndoContext.Undoing -= UndoContext_Undoing;
            Project.UndoContext.Redoing -= UndoContext_Redoing;
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
            UIManager.Instance.ControllerAdded -= Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved -= Instance_ControllerRemoved;
            Station.ActiveStation.ActiveTaskChanged -= ActiveStation_ActiveTaskChanged;
        }

        /// <summary>
        /// Instance_ControllerRemoved
        /// </summary>
        private void Instance_ControllerRemoved(RsIrc5Controller rsIrc5Controller)
        {
            // Removing the last controller closes the panel. Otherwise the matching entry is
            // dropped, and a robot is chosen from the active controller only when the selection is
            // already null.
            if (PaintStation.Instance.Controllers.Count <= 0)
            {
                Close();
                return;
            }
            var removeRobotInfo = RobotInfoCollection.FirstOrDefault(x => x.Controller.ID == rsIrc5Controller.UniqueId);
            if (removeRobotInfo != null)
                RobotInfoCollection.Remove(removeRobotInfo);
            if (SelectdRobot == null)
            {
                SelectdRobot = RobotInfoCollection.FirstOrDefault(x => x.Controller.ID == PaintStation.Instance.ActiveController.ID);
            }
        }

        /// <summary>
        /// Instance_ControllerAdded
        /// </summary>
        private void Instance_ControllerAdded(RsIrc5Controller rsIrc5Controller)
        {
            // Wraps the station's controller with the same ID. If none matches, RobotInfo is built
            // from null.
            var controller = PaintStation.Instance.Controllers.FirstOrDefault(x => x?.ID == rsIrc5Controller.UniqueId);
            RobotInfoCollection.Add(new RobotInfo(controller));
        }

        #region Command

        /// <summary>
        /// Commands are created lazily, on first access, and then reused.
        /// </summary>
        private ICommand cancelCommand;
        private ICommand clearCommand;
        private ICommand closeCommand;
        private ICommand createPath;
        /// <summary>
        /// gets the cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // Cancel stays enabled until the current source is cancelled. Its check reads
                    // the source Apply creates.
                    cancelCommand = new RelayCommand(param => Cancel(), param => !cancellationToken.IsCancellationRequested);
                }
                return cancelCommand;
            }
        }
        /// <summary>
        /// gets the clear command.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (clearCommand == null)
                {
                    // Clear requires generated content and a panel that has parts.
                    clearCommand = new RelayCommand(param => Clear(), param => IsDirty && _panelNode.PartRefs.ToList().Count > 0);
                }
                return clearCommand;
            }
        }
        /// <summary>
        /// gets the close command.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new RelayCommand(param => Close(), param => _panelNode.PartRefs.ToList().Count > 0);
                }
                return closeCommand;
            }
        }
        /// <summary>
        /// gets the create path.
        /// </summary>
        public ICommand CreatePath
        {
            get
            {
                if (createPath == null)
                {
                    // Creating a path requires a selected robot with a selected module and a panel
                    // that has parts; it runs Apply.
                    createPath = new RelayCommand(param => Apply(), param => selectdRobot != null && !string.IsNullOrEmpty(selectdRobot.SelectedModule) && _panelNode.PartRefs.ToList().Count > 0);
                }
                return createPath;
            }
        }

        #endregion Command
    }
}
