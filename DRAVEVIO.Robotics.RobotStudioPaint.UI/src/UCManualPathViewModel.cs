/*
 * Lets a user build a paint path by picking points in the 3D view. When the task has a "Paint"
 * process definition, each pick in Target selection mode creates a robtarget, a target and a
 * linear Paint move instruction in the selected path procedure. The selection present at
 * construction decides where the moves go: after the procedure's existing instructions, or between
 * a selected instruction and the one that followed it. Those boundary instructions are kept in
 * tempInstructions. Start subscribes to graphic picks and swaps the shared button to Finish.
 * Finish sets transport data, shifts the first and last new targets by template offsets and
 * inserts SetBrush events, while Clear, or Close during a session, deletes the new targets again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintObjects;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using PaintTemplate = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintTemplate;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// View model for the manual path panel. Because it implements ICrudOperation, a host's close
    /// request takes the same confirmation path as the Close button.
    /// </summary>
    public class UCManualPathViewModel : ViewBase, ICrudOperation
    {
        #region Variables

        /// <summary>
        /// Filled by CreateInstructionList at Finish with up to four boundary moves of the new
        /// segment: the first, second, second-to-last and last. AddApproachDepart and
        /// GetTargetVectorsForSetBrush read only these entries.
        /// </summary>
        private List<RsInstruction> instructionList = new List<RsInstruction>();
        /// <summary>
        /// Segment boundaries. Index 0 is the instruction the new moves follow: either a selected
        /// instruction or the procedure's last instruction at Start. Index 1 is the instruction
        /// that followed a selected instruction at Start. Both stay null when a procedure was
        /// selected while it had no instructions.
        /// </summary>
        private RsInstruction[] tempInstructions = new RsInstruction[2];
        private PaintTemplate _paintTemplateInstance;
        private RobotInfo _selectedRobot;
        private bool _isStarted;
        private PaintTask _paintTask;
        private RsRobTarget _robTarget;
        private RsTarget _target;
        /// <summary>
        /// Inverted in place during each pick, so multiplying a world matrix by it gives
        /// coordinates in the work object's frame.
        /// </summary>
        private Matrix4 _workObjectGlobalMatrix;
        public Vector3 pickedPosition;
        private bool _isManualPathActive = true;
        /// <summary>
        /// Work object name read once in InitializeEdit and passed to every new move instruction.
        /// </summary>
        private string workObject;
        private Station station;
        private RsTask rsTask;
        private string _speedData;
        private string _zoneData;
        /// <summary>
        /// Set at Start. Picks create targets only when the task has a process definition named
        /// exactly "Paint".
        /// </summary>
        private bool _isProcessDefinitionAvailable;
        private RsPathProcedure _pathProcedure;
        private readonly ManualPathHelper _manualPathHelper;
        private string _transportSpeedData;
        private string _transportZoneData;
        private int _startBrushNumber;
        private int _endBrushNumber;
        /// <summary>
        /// Number of targets created in the current session. It gates Start (must be zero), Clear
        /// (more than zero) and Finish (at least two).
        /// </summary>
        private int _clickCount;
        private bool _isStayOn;
        private SelectionType _selectionType;
        private string _selectedObject;
        private string _txtStrtFinishprop = "Start";
        private UCCreateGridViewModel _creategrid;
        #endregion Variables

        /// <summary>
        /// Order matters here. UpdateSelectedObject fills SelectedRobot and the procedure before
        /// InitializeEdit reads the robot's work object. The template clone must also exist before
        /// InitializeEdit copies its speed, zone and brush values.
        /// </summary>
        public UCManualPathViewModel()
        {
            UnSubscribeEvents();
            SubscribeEvents();
            UpdateSelectedObject();
            // This is null when no paint template exists. The clone keeps edits to the template out
            // of the shared preferences.
            _paintTemplateInstance = PaintStation.Instance.PpPreferences.Templates.PaintTemplatesList.FirstOrDefault()?.DeepClone();
            InitializeEdit();
            _manualPathHelper = new ManualPathHelper();
            _creategrid = new UCCreateGridViewModel();
            // station is read only when picks arrive, so it is fetched last.
            InitializeObjects();
        }

        #region Properties

        public event EventHandler ChangeHeaderText;

        public bool IsStayOn
        {
            get
            {
                return _isStayOn;
            }
            set
            {
                _isStayOn = value;
                NotifyPropertyChanged("IsStayOn");
            }
        }

        public UCCreateGridViewModel CreateGrid
        {
            get
            {
                return _creategrid;
            }
            set
            {
                if (_creategrid == null)
                    _creategrid = new UCCreateGridViewModel();
                _creategrid = value;
                NotifyPropertyChanged("CreateGrid");
            }
        }

        public bool IsManualPathActive
        {
            get
            {
                return _isManualPathActive;
            }

            set
            {
                _isManualPathActive = value;
                NotifyPropertyChanged("IsManualPathActive");
            }
        }

        public string SelectedObject
        {
            get
            {
                return _selectedObject;
            }
            set
            {
                _selectedObject = value;
                NotifyPropertyChanged("SelectedObject");
            }
        }

        public RobotInfo SelectedRobot
        {
            get
            {
                return _selectedRobot;
            }
            set
            {
                _selectedRobot = value;
                NotifyPropertyChanged("SelectedRobot");
            }
        }

        public PaintTemplate PaintTemplateInstance
        {
            get
            {
                return _paintTemplateInstance;
            }
            set
            {
                _paintTemplateInstance = value;
                NotifyPropertyChanged("PaintTemplateInstance");
            }
        }

        public bool IsStarted
        {
            get
            {
                return _isStarted;
            }
            set
            {
                _isStarted = value;
                // InvalidateRequerySuggested makes WPF re-query every command's CanExecute, so
                // Start, Clear and Finish change state as soon as the session starts or stops.
                CommandManager.InvalidateRequerySuggested();
                NotifyPropertyChanged("IsStarted");
            }
        }

        public int ClickCount
        {
            get
            {
                return _clickCount;
            }
            set
            {
                _clickCount = value;
                // Re-querying here lets a pick change command state at once; for example, the
                // second pick enables Finish.
                CommandManager.InvalidateRequerySuggested();
                NotifyPropertyChanged("ClickCount");
            }
        }

        public int StartBrushNumber
        {
            get
            {
                return _startBrushNumber;
            }
            set
            {
                _startBrushNumber = value;
                NotifyPropertyChanged("StartBrushNumber");
            }
        }

        public int EndBrushNumber
        {
            get
            {
                return _endBrushNumber;
            }
            set
            {
                _endBrushNumber = value;
                NotifyPropertyChanged("EndBrushNumber");
            }
        }

        public string txtStrtFinishprop
        {
            get
            {
                // If null was assigned through the setter, the next read falls back to "Start" and
                // stores it.
                return _txtStrtFinishprop ?? (_txtStrtFinishprop = "Start");
            }
            set
            {
                _txtStrtFinishprop = value;
                NotifyPropertyChanged("txtStrtFinishprop");
            }
        }

        private ICommand _startCommand;

        /// <summary>
        /// Gets the start command.
        /// </summary>
        /// <value>The start command.</value>
        public ICommand StartCommand
        {
            get
            {
                if (_startCommand == null)
                {
                    _startCommand = new RelayCommand(
                        param =>
                        {
                            OnStart();
                        },
                        param => !IsStarted && ClickCount == 0 && Validate());
                }
                return _startCommand;
            }
        }

        private ICommand _startFinishCommand;

        /// <summary>
        /// Gets /sets the start finish command
        /// </summary>
        /// <value>The start finish command.</value>
        public ICommand StartFinishCommand
        {
            get
            {
                // The button bound here shows StartCommand until OnStart swaps in FinishCommand,
                // and OnFinish and OnClear swap StartCommand back. On the first read it falls back
                // to StartCommand.
                return _startFinishCommand ?? (_startFinishCommand = StartCommand);
            }
            set
            {
                _startFinishCommand = value;
                NotifyPropertyChanged("StartFinishCommand");
            }
        }

        private ICommand _clearCommand;

        /// <summary>
        /// Gets the clear command.
        /// </summary>
        /// <value>The clear command.</value>
        public ICommand ClearCommand
        {
            get
            {
                if (_clearCommand == null)
                {
                    _clearCommand = new RelayCommand(
                        param =>
                        {
                            OnClear();
                        },
                        param => IsStarted && ClickCount > 0 && _pathProcedure != null && SelectedObject != null);
                }
                return _clearCommand;
            }
        }

        private ICommand _finishCommand;

        /// <summary>
        /// Gets the finish command.
        /// </summary>
        /// <value>The finish command.</value>
        public ICommand FinishCommand
        {
            get
            {
                if (_finishCommand == null)
                {
                    _finishCommand = new RelayCommand(
                        param =>
                        {
                            OnFinish();
                        },
                        param => IsStarted && ClickCount >= 2 && _pathProcedure != null && SelectedObject != null);
                }
                return _finishCommand;
            }
        }

        private ICommand _closeCommand;

        public ICommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                {
                    _closeCommand = new RelayCommand(
                        param =>
                        {
                            // The bool returned by OnClose is dropped here, so a No answer simply
                            // leaves the panel open.
                            OnCloseCommand();
                        }
                        );
                }
                return _closeCommand;
            }
        }

        private ICommand _switchGridManualPathCommand;

        public ICommand SwitchGridManualPathCommand
        {
            get
            {
                if (_switchGridManualPathCommand == null)
                {
                    _switchGridManualPathCommand = new RelayCommand(
                        param =>
                        {
                            OnSwitch();
                        }
                        );
                }
                return _switchGridManualPathCommand;
            }
        }

        private void OnSwitch()
        {
            // Manual picking uses Target selection mode and grid creation uses Feature selection
            // mode. Switching also raises ChangeHeaderText so the host can retitle the panel.
            if (IsManualPathActive)
            {
                IsManualPathActive = false;
                Helper.SetSelectionMode(SelectionModes.Feature);
            }
            else
            {
                IsManualPathActive = true;
                Helper.SetSelectionMode(SelectionModes.Target);
            }
            OnChangeHeaderText();
        }

        public void OnChangeHeaderText()
        {
            // Nothing is raised when no handler is attached; handlers receive EventArgs.Empty.
            if (ChangeHeaderText != null)
            {
                ChangeHeaderText(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Validate all the values associated with the generate Path.
        /// </summary>
        private bool Validate()
        {
            // All conditions must hold: a module name on the robot, at least one paint tool, at
            // least one work object, a path procedure and a selected object. With a null
            // SelectedRobot the first check already fails.
            if (!string.IsNullOrEmpty(SelectedRobot?.SelectedModule))
            {
                if (SelectedRobot?.PaintToolCollection.Count > 0)
                {
                    if (SelectedRobot?.WorkObjectCollection.Count > 0
                        && _pathProcedure != null && SelectedObject != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Setting initial values for the manual paths and subscribing to events.
        /// </summary>

        private void OnStart()
        {
            try
            {
                // Set first so the Start command disables at once through the IsStarted setter.
                IsStarted = true;
                instructionList.Clear();
                // Fixes the segment boundaries from the current selection before any pick arrives,
                // because CreateTargetAndInstruction and CreateInstructionList depend on them.
                UpdateInitialValues();
                // Removing before adding keeps a single handler attached when Start runs again.
                GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
                GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
                if (GraphicControl.ActiveGraphicControl != null && GraphicControl.ActiveGraphicControl.Picker != null)
                {
                    GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Target;
                }
                // Only the controller's first task is used. When there is none, rsTask keeps
                // whatever value it already had.
                _paintTask = _selectedRobot.Controller.Tasks.FirstOrDefault();
                if (_paintTask != null)
                {
                    rsTask = _paintTask.Task;
                }
                _isProcessDefinitionAvailable = CheckIfProcessDefinitionIsAvailable(rsTask);
                txtStrtFinishprop = "Finish";
                // Swaps the shared button to Finish; from now on its CanExecute requires two
                // picks.
                StartFinishCommand = FinishCommand;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Handling the graphic picker events.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GraphicPickEventArgs"/> instance containing the event data.</param>
        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            string desc = ResManager.GetString("GENERATE_PATH");
            try
            {
                // Freehand picking is turned off before each pick is handled.
                DiableFreehand();
                // The undo step opens before the null check. The early return still passes through
                // finally, so UndoStepEnd closes the step on every path.
                PPUndo.UndoStepStart(desc, false);
                if (GraphicControl.ActiveGraphicControl == null || GraphicControl.ActiveGraphicControl.Picker == null)
                {
                    return;
                }
                // Only picks made in Target selection mode create targets, and only when the task
                // has a "Paint" process definition and a procedure is selected. ClickCount is
                // raised once the target is built.
                if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Target
                    && _isProcessDefinitionAvailable && _pathProcedure != null)
                {
                    bool isDifferent = false;
                    var rsTask = this.rsTask;
                    // Both angles are π radians, that is 180 degrees. They are applied only when
                    // the helper reports isDifferent.
                    double elbow = System.Math.PI;
                    double shoulder = System.Math.PI;
                    RsWorkObject wobj = SelectedRobot.SelectedWorkObject;
                    // The active task and procedure are set before the instruction is created, so
                    // the new move belongs to this task's procedure.
                    station.ActiveTask = _paintTask.Task;
                    // Asks the task for a RAPID name with the "Paint" prefix that is unique within
                    // the selected module.
                    string strValidName = PaintStation.Instance.ActiveTask.GetValidRapidNameInModuleScope(SelectedRobot.SelectedModule, "Paint", "_", 10);
                    station.ActiveTask.ActivePathProcedure = _pathProcedure;

                    // Registers the robtarget and target in the task and inserts the move, which
                    // is stored in the helper's TrgInstr field.
                    CreateTargetAndInstruction(wobj, strValidName, out _robTarget, out _target, out _manualPathHelper.TrgInstr);
                    var pickedPositionMatrix = new Matrix4(e.PickedPosition);
                    Matrix4 matrix;
                    matrix = new Matrix4();
                    station.ActiveTask.ActiveWorkObject = _target.WorkObject;
                    // The target's work object frame is copied and then inverted. Multiplying by
                    // the result maps world coordinates into work object coordinates.
                    _workObjectGlobalMatrix = _target.WorkObject.ObjectFrame.GlobalMatrix;
                    _workObjectGlobalMatrix.InvertRigid();
                    matrix = pickedPositionMatrix;
                    // Copies the task's current external axis values into the new robtarget.
                    _robTarget.SetExternalAxes(rsTask.GetExternalAxisValues(), true);
                    // ClickCount + 1 is the number of this pick, for example 1 for the first
                    // target. The helper may adjust the robtarget and set isDifferent.
                    matrix = _manualPathHelper.GenerateFinalmatrix(e, pickedPositionMatrix,
                    matrix, rsTask, IsStayOn, _workObjectGlobalMatrix, ClickCount + 1, ref isDifferent, ref _robTarget);
                    if (isDifferent)
                    {
                        // When isDifferent is set, the picked position is used directly with RY
                        // and RZ forced to π, and that frame replaces the helper's matrix.
                        _robTarget.Frame.Matrix = pickedPositionMatrix;
                        _robTarget.Frame.RY = elbow;
                        _robTarget.Frame.RZ = shoulder;
                        matrix = _robTarget.Frame.Matrix;
                    }
                    // Converts the world-space matrix into the work object frame before it is
                    // stored on the robtarget.
                    _robTarget.Frame.Matrix = _workObjectGlobalMatrix * matrix;
                    // The rounded copy returned by Helper replaces the frame, with 5 passed as the
                    // precision argument.
                    Matrix4 roundedTargetMatrix = Helper.RoundingOffTargetMatrix(_robTarget.Frame.Matrix, 5);
                    _robTarget.Frame.Matrix = roundedTargetMatrix;
                    // Makes this path procedure the task's entry point.
                    rsTask.EntryPoint = _pathProcedure.Name;
                    UIManager.Instance.RefreshProjectBrowser();
                    // Counted only after every step succeeds. An exception skips this line, so
                    // ClickCount is unchanged and the undo step is rolled back.
                    ClickCount++;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                // Rollback undoes the target, robtarget and instruction already added during this
                // pick.
                PPUndo.UndoStepRollback();
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }

        /// <summary>
        /// Creates one robtarget and its target in the task, builds a linear Paint move that names
        /// the robtarget, fills its arguments and inserts it by selection mode. The out values are
        /// used by the pick handler to position the target.
        /// </summary>
        private void CreateTargetAndInstruction(RsWorkObject wobj, string strValidName, out RsRobTarget robTarget, out RsTarget target, out RsMoveInstruction trgInstr)
        {
            robTarget = new RsRobTarget();
            robTarget.Name = strValidName;
            robTarget.Local = true;
            robTarget.ModuleName = SelectedRobot.SelectedModule;
            // The robtarget goes into the task's data declarations and the target into its
            // Targets. ClearTargetsAndRobTargets removes both together.
            rsTask.DataDeclarations.Add(robTarget);
            target = new RsTarget(wobj, robTarget);
            rsTask.Targets.Add(target);
            target.Name = robTarget.Name;
            target.RobTarget.ModuleName = SelectedRobot.SelectedModule;
            trgInstr = new RsMoveInstruction(rsTask, "Paint", "Default", MotionType.Linear, workObject, robTarget.Name, _selectedRobot.SelectedPaintTool.ToString());

            // Without a procedure the target and robtarget stay in the task, no move is inserted
            // and further picks are no longer handled.
            if (_pathProcedure == null)
            {
                GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
                return;
            }
            // Argument positions used: 2 speed, 4 zone, 5 tool and 6 work object. The length
            // checks skip positions the instruction does not have.
            RsInstructionArgument[] instructionArguments = trgInstr.InstructionArguments.ToArray();
            if (instructionArguments.Length > 2)
                instructionArguments[2].Value = _speedData;
            if (instructionArguments.Length > 4)
                instructionArguments[4].Value = _zoneData;
            if (instructionArguments.Length > 5)
                instructionArguments[5].Value = _selectedRobot.SelectedPaintTool.ToString();
            if (instructionArguments.Length > 6)
                instructionArguments[6].Value = _selectedRobot.SelectedWorkObject.ToString();

            if (_pathProcedure.Instructions.Count == 0)
            {
                // An empty procedure just receives the move, whatever the selection mode.
                _pathProcedure.Instructions.Add(trgInstr);
            }
            else
            {
                if (_selectionType == SelectionType.SelectedProcedure)
                {
                    // In whole-procedure mode, the procedure's current last instruction is passed
                    // as the reference position.
                    _pathProcedure.Instructions.Add(trgInstr, _pathProcedure.Instructions[_pathProcedure.Instructions.Count - 1]);
                }

                else
                {
                    // In instruction mode, the reference is the instruction just before the end
                    // boundary tempInstructions[1]. For example, a boundary at index 5 gives a
                    // reference at index 4. When there is no end boundary because the selected
                    // instruction was last, the move is added plainly.
                    int indexValue = 0;
                    if (tempInstructions[1] != null)
                    {
                        indexValue = _pathProcedure.Instructions.IndexOf(tempInstructions[1]) - 1;
                        if (_pathProcedure.Instructions.Count > indexValue)
                            _pathProcedure.Instructions.Add(trgInstr, _pathProcedure.Instructions[indexValue]);
                    }
                    else
                        _pathProcedure.Instructions.Add(trgInstr);
                }
            }
        }

        private void OnFinish()
        {
            // Resets the helper's isAxisDOF flag and detaches the pick handler, so picks after
            // Finish are ignored.
            _manualPathHelper.isAxisDOF = false;
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
            try
            {
                PPUndo.UndoStepStart(ResManager.GetString("GENERATE_PATH"));
                // The order matters. CreateInstructionList must fill the boundary list before it
                // is read. SetBrush positions are taken before AddApproachDepart moves the first
                // and last targets, so SetBrush uses the unshifted picked points.
                UpdateRsInstructionWithTransportSpeedZoneData();
                CreateInstructionList();
                Vector3[] pos = GetTargetVectorsForSetBrush();
                AddApproachDepart();
                if (ClickCount >= 2)
                {
                    // SetBrush instructions are inserted at the two positions with the start and
                    // end brush numbers only when at least two targets exist.
                    InsertEventMethods.InsertSetBrushInstruction(_pathProcedure, instructionList, pos, StartBrushNumber, EndBrushNumber);
                }

                // Returns the panel to idle: no picks, not started, and the button back on Start.
                ClickCount = 0;
                IsStarted = false;
                instructionList.Clear();
                txtStrtFinishprop = "Start";
                StartFinishCommand = StartCommand;

                // Every SetBrush whose BrushNumber argument equals EndBrushNumber as text gets the
                // EndBrush attribute set to 1. For example, EndBrushNumber 3 matches the argument
                // "3".
                foreach (RsInstruction instruction in _pathProcedure.Instructions)
                {
                    if (instruction is RsActionInstruction && instruction.Name.Equals("SetBrush"))
                    {
                        if (instruction?.InstructionArguments?.FirstOrDefault(x => x.Name == "BrushNumber")?.Value is string value && value.Equals(EndBrushNumber.ToString()))
                        {
                            PaintObjectsHandler.WriteIntAttribute(instruction, "EndBrush", 1);
                        }
                    }
                }
                UIManager.Instance.RefreshProjectBrowser();
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings, and the undo step rolls back the whole Finish.
                Helper.OutputLog(LogMessageSeverity.Warning, ex.Message);
                PPUndo.UndoStepRollback();
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }

        /// <summary>
        /// Collects up to four moves of the new segment, namely the first, second, second-to-last
        /// and last. The segment is chosen by which boundaries in tempInstructions are set.
        /// </summary>
        private void CreateInstructionList()
        {
            instructionList.Clear();
            if (tempInstructions[0] == null && tempInstructions[1] == null)
            {
                // With no boundaries the segment is the whole procedure. For example, 5 moves give
                // indices 0, 1, 3, 4, and 2 moves give 0, 1, 0, 1.
                instructionList.Add(_pathProcedure.Instructions.FirstOrDefault());
                instructionList.Add(_pathProcedure.Instructions[1]);
                instructionList.Add(_pathProcedure.Instructions[_pathProcedure.Instructions.Count - 2]);
                instructionList.Add(_pathProcedure.Instructions.LastOrDefault());
            }

            else if (tempInstructions[0] != null && tempInstructions[1] != null)
            {
                // With both boundaries the segment lies strictly between them. For example,
                // boundaries at 2 and 7 give firstTarget 3 and lastTarget 6, so indices 3, 4, 5, 6
                // are collected.
                int firstTarget = _pathProcedure.Instructions.IndexOf(tempInstructions[0]) + 1;
                int lastTarget = _pathProcedure.Instructions.IndexOf(tempInstructions[1]) - 1;
                if (_pathProcedure.Instructions.Count > firstTarget && _pathProcedure.Instructions.Count > lastTarget - 1)
                {
                    instructionList.Add(_pathProcedure.Instructions[firstTarget]);
                    instructionList.Add(_pathProcedure.Instructions[firstTarget + 1]);
                    instructionList.Add(_pathProcedure.Instructions[lastTarget - 1]);
                    instructionList.Add(_pathProcedure.Instructions[lastTarget]);
                }
            }
            else if (tempInstructions[0] != null)
            {
                if (tempInstructions.Length != 0)
                {
                    // With only a start boundary the segment runs from after it to the end. For
                    // example, the boundary at 1 with 6 instructions gives indices 2, 3, 4, 5.
                    int firstTarget = _pathProcedure.Instructions.IndexOf(tempInstructions[0]) + 1;
                    if (_pathProcedure.Instructions.Count > firstTarget && _pathProcedure.Instructions.Count > firstTarget + 1)
                    {
                        instructionList.Add(_pathProcedure.Instructions[firstTarget]);
                        instructionList.Add(_pathProcedure.Instructions[firstTarget + 1]);
                    }
                }
                if (_pathProcedure.Instructions.Count > _pathProcedure.Instructions.Count - 2)
                {
                    instructionList.Add(_pathProcedure.Instructions[_pathProcedure.Instructions.Count - 2]);
                }
                instructionList.Add(_pathProcedure.Instructions.LastOrDefault());
            }
        }

        /// <summary>
        /// If the clear oprerarion occurs then the targets corresponding to the process definition gets deleted.
        /// </summary>
        private void ClearTargetsAndRobTargets()
        {
            // Acts only while the procedure still belongs to the task.
            if (_pathProcedure != null && rsTask.PathProcedures.Contains(_pathProcedure))
            {
                // With no boundaries, every target and robtarget referenced by any instruction is
                // removed from the task, and then the procedure is emptied.
                if (tempInstructions[0] == null && tempInstructions[1] == null)
                {
                    foreach (object instruction in _pathProcedure.Instructions)
                    {
                        RsTarget target = Helper.GetTargetFromInstruction((RsInstruction)instruction);
                        if (target != null)
                        {
                            rsTask.Targets.Remove(target);
                            rsTask.DataDeclarations?.Remove(target.RobTarget);
                        }
                    }
                    _pathProcedure.Instructions.Clear();
                }

                else if (tempInstructions[0] != null && tempInstructions[1] != null)
                {
                    // Both boundaries set: removedInstruction is the end boundary itself. Because
                    // i-- and i++ cancel, the index stays at firstTarget. Each pass removes the
                    // instruction there, so the next one slides down, until the end boundary
                    // reaches that index. For example, boundaries at 2 and 6 remove the old
                    // indices 3, 4 and 5. The loop body runs only when firstTarget <= lastTarget.
                    int firstTarget = _pathProcedure.Instructions.IndexOf(tempInstructions[0]) + 1;
                    int lastTarget = _pathProcedure.Instructions.IndexOf(tempInstructions[1]) - 1;
                    RsInstruction removedInstruction = _pathProcedure.Instructions[lastTarget + 1];
                    for (int i = firstTarget; i <= lastTarget; i--, i++)
                    {
                        if (removedInstruction == _pathProcedure.Instructions[i])
                            break;
                        RsTarget tempTarget = Helper.GetTargetFromInstruction(_pathProcedure.Instructions[i]);
                        rsTask.Targets.Remove(tempTarget);
                        rsTask.DataDeclarations?.Remove(tempTarget.RobTarget);
                        _pathProcedure.Instructions.Remove(_pathProcedure.Instructions[i]);
                    }
                }
                else if (tempInstructions[0] != null)
                {
                    // Only a start boundary: the loop runs Count - firstTarget times and each pass
                    // deletes the current last instruction with its target. For example, the
                    // boundary at 1 with 5 instructions gives 3 removals.
                    int firstTarget = _pathProcedure.Instructions.IndexOf(tempInstructions[0]) + 1;
                    for (int i = _pathProcedure.Instructions.Count - 1; i >= firstTarget; i--)
                    {
                        RsTarget tempTarget = Helper.GetTargetFromInstruction(_pathProcedure.Instructions.LastOrDefault());
                        rsTask.DataDeclarations?.Remove(tempTarget.RobTarget);
                        rsTask.Targets.Remove(tempTarget);
                        _pathProcedure.Instructions.Remove(_pathProcedure.Instructions.LastOrDefault());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the positions of the segment's first and last targets scaled by 1000, for
        /// example 0.25 becomes 250. This is the same scale AddApproachDepart uses before
        /// RobTargetShifting scales back by 0.001.
        /// </summary>
        private Vector3[] GetTargetVectorsForSetBrush()
        {
            RsTarget firstTarget = Helper.GetTargetFromInstruction(instructionList[0]);
            RsTarget lastTarget = Helper.GetTargetFromInstruction(instructionList.LastOrDefault());
            var Vector1 = new Vector3(1000d * firstTarget.Transform.Translation.x, 1000d * firstTarget.Transform.Translation.y, 1000d * firstTarget.Transform.Translation.z);
            var Vector2 = new Vector3(1000d * lastTarget.Transform.Translation.x, 1000d * lastTarget.Transform.Translation.y, 1000d * lastTarget.Transform.Translation.z);
            return new Vector3[] { Vector1, Vector2 };
        }

        private void UpdateRsInstructionWithTransportSpeedZoneData()
        {
            // Transport speed and zone go into argument positions 2 and 3 of the procedure's first
            // instruction only. When there is no procedure or instruction, nothing changes.
            RsInstructionArgument[] namedArguments = _pathProcedure?.Instructions?.FirstOrDefault()?.InstructionArguments?.ToArray();
            if (namedArguments != null)
            {
                if (namedArguments.Length > 2)
                    namedArguments[2].Value = _transportSpeedData;
                if (namedArguments.Length > 3)
                    namedArguments[3].Value = _transportZoneData;
            }
        }

        /// <summary>
        /// Moves the segment's first target by the template approach offset, computed from the
        /// first and second points. It moves the last target by the depart offset, computed from
        /// the second-to-last and last points. A missing target leaves its point at the zero
        /// vector.
        /// </summary>
        private void AddApproachDepart()
        {
            Vector3 FirstPoint = new Vector3();
            Vector3 SecondPoint = new Vector3();
            Vector3 SecondLastPoint = new Vector3();
            Vector3 LastPoint = new Vector3();

            RsTarget target1 = Helper.GetTargetFromInstruction(instructionList[0]);
            RsTarget target2 = Helper.GetTargetFromInstruction(instructionList[1]);
            RsTarget target5 = Helper.GetTargetFromInstruction(instructionList[instructionList.Count - 1]);
            RsTarget target6 = Helper.GetTargetFromInstruction(instructionList[instructionList.Count - 2]);

            if (target1 != null)
            {
                FirstPoint = new Vector3(target1.Transform.X * 1000, target1.Transform.Y * 1000, target1.Transform.Z * 1000);
            }

            if (target2 != null)
            {
                SecondPoint = new Vector3(target2.Transform.X * 1000, target2.Transform.Y * 1000, target2.Transform.Z * 1000);
            }

            if (target5 != null)
            {
                LastPoint = new Vector3(target5.Transform.X * 1000, target5.Transform.Y * 1000, target5.Transform.Z * 1000);
            }

            if (target6 != null)
            {
                SecondLastPoint = new Vector3(target6.Transform.X * 1000, target6.Transform.Y * 1000, target6.Transform.Z * 1000);
            }

            Vector3 vec3ApproachOffset0 = Helper.CalOffsetAxis(FirstPoint, SecondPoint, PaintTemplateInstance.PaintApproachingOffset);
            Vector3 vec3DepartOffset0 = Helper.CalOffsetAxis(SecondLastPoint, LastPoint, PaintTemplateInstance.PaintDepartingOffset);

            RobTargetShifting(target1, vec3ApproachOffset0);
            RobTargetShifting(target5, vec3DepartOffset0);
        }

        /// <summary>
        /// Keeps the target's rotation axes and replaces its translation with the offset vector
        /// scaled by 0.001. For example, (100, 0, 50) becomes (0.1, 0, 0.05).
        /// </summary>
        private void RobTargetShifting(RsTarget target, Vector3 vec3DepartOffset0)
        {
            Matrix4 targetMatrix = target.Transform.Matrix;

            Vector3 ScaleMillimeterTOMeter = new Vector3(
            vec3DepartOffset0.x * 0.001,
            vec3DepartOffset0.y * 0.001,
            vec3DepartOffset0.z * 0.001);
            Matrix4 m4 = new Matrix4(ScaleMillimeterTOMeter);
            target.Transform.Matrix = new Matrix4(targetMatrix.x, targetMatrix.y, targetMatrix.z, m4.t);
        }

        private void OnClear()
        {
            try
            {
                // Ends the session and deletes its targets in one undo step.
                PPUndo.UndoStepStart(ResManager.GetString("GENERATE_PATH"));
                // Resets the state before deleting, so the command states update even if the
                // deletion throws.
                ClickCount = 0;
                IsStarted = false;
                ClearTargetsAndRobTargets();
                StartFinishCommand = StartCommand;
                txtStrtFinishprop = "Start";
                UIManager.Instance.RefreshProjectBrowser();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                // Detached in finally so picks stop even when clearing fails.
                GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
                PPUndo.UndoStepEnd();
            }
        }

        private void OnCloseCommand()
        {
            OnClose();
        }

        /// <summary>
        /// Returns true when the panel was closed and false when the user declined. The question is
        /// asked only when a started session already has picks and a selected object.
        /// </summary>
        public bool OnClose()
        {
            if (ClickCount > 0 && IsStarted && SelectedObject != null)
            {
                if (UIHelper.ShowPPPMessageBox(ResManager.GetString("DELETE_MANUAL_PATH_TARGETS"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                Close();
                return true;
            }
        }

        private void Instance_ControllerRemoved(RsIrc5Controller rsIrc5Controller)
        {
            // Closes the panel when no controllers remain or the selected robot's controller is
            // gone.
            if (PaintStation.Instance.Controllers.Count <= 0 || !PaintStation.Instance.Controllers.Contains(SelectedRobot.Controller))
            {
                Close();
            }
        }

        private void Close()
        {
            // ClickCount is cleared first. Targets are deleted only for a started session with a
            // selected object, and all handlers are detached before the grid and the right-hand
            // window close.
            ClickCount = 0;
            if (IsStarted && SelectedObject != null)
            {
                ClearTargetsAndRobTargets();
            }
            UnSubscribeEvents();
            CreateGrid.Close();
            UIManager.Instance.RefreshProjectBrowser();
            UIManager.Instance.CloseRightTWControl();
        }

        private static void DiableFreehand()
        {
            // Turns off freehand picking on the active graphic control.
            GraphicControl.ActiveGraphicControl.Picker.FreehandMode = FreehandMode.None;
        }

        private void InitializeEdit()
        {
            // Resets the session state. Transport values start empty and are overwritten by
            // LoadPaintTemplatesToGUI when a template exists. _clickCount is set through its
            // field, so no change notification is raised.
            IsStayOn = false;
            _transportSpeedData = string.Empty;
            _transportZoneData = string.Empty;
            IsStarted = false;
            _clickCount = 0;
            LoadPaintTemplatesToGUI();
            workObject = SelectedRobot?.SelectedWorkObject?.ToString();
        }

        /// <summary>
        /// From the selected Template Load the Template Name, Speed , Zone and Transport Speed
        /// and Transport Zone Values gets Loaded in the GUI.
        /// </summary>
        private void LoadPaintTemplatesToGUI()
        {
            // Without a template, speed and zone stay null, and the brush numbers keep their
            // current values.
            if (_paintTemplateInstance == null)
                return;
            _speedData = _paintTemplateInstance.PaintSpeed;
            _zoneData = _paintTemplateInstance.PaintZone;
            _transportSpeedData = _paintTemplateInstance.PaintTransportSpeed;
            _transportZoneData = _paintTemplateInstance.PaintTransportZone;
            _startBrushNumber = _paintTemplateInstance.PaintStartBrushNumber;
            _endBrushNumber = _paintTemplateInstance.PaintEndBrushNumber;
        }

        /// <summary>
        /// Method to initialize the values required
        /// </summary>
        private void InitializeObjects()
        {
            // station is null when the active project is not a Station.
            station = Project.ActiveProject as Station;
        }

        /// <summary>
        /// Check if the process definition is available in the robot taskes
        /// </summary>
        private bool CheckIfProcessDefinitionIsAvailable(RsTask rsTask)
        {
            // Compares names exactly and case-sensitively with "Paint".
            foreach (RsProcessDefinition tempTaskProcessDef in rsTask.ProcessDefinitions)
            {
                if (tempTaskProcessDef != null && tempTaskProcessDef.Name != null && tempTaskProcessDef.Name == "Paint")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Subscribe events for various phases.
        /// </summary>
        private void SubscribeEvents()
        {
            // Both are static events; UnSubscribeEvents detaches them again.
            UIManager.Instance.ControllerRemoved += Instance_ControllerRemoved;
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
        }

        public bool Apply()
        {
            // Apply and Cancel always return false; only Close does work, through OnClose.
            return false;
        }

        bool ICrudOperation.Close()
        {
            return OnClose();
        }

        public bool Cancel()
        {
            return false;
        }

        /// <summary>
        /// Project Object changed event is handled here for various scenariors.
        /// </summary>
        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            // Changes are ignored until the station has an active task that has a parent.
            if (station?.ActiveTask?.Parent == null)
            {
                return;
            }
            if (e.ChangeType == ProjectObjectChangeType.Inserted)
            {
                // When an object is inserted under a controller, any tool data and work objects in
                // its tasks that are not yet listed by name are added and selected. With several
                // new items, the last one added ends up selected.
                if (e.ChangedObject.Parent is RsIrc5Controller)
                {
                    foreach (RsTask tempTask in ((RsIrc5Controller)e.ChangedObject.Parent).Tasks)
                    {
                        foreach (RsDataDeclaration data in tempTask.DataDeclarations)
                        {
                            if (data is RsToolData && !SelectedRobot.PaintToolCollection.Any(x => x.Name == data.Name))
                            {
                                SelectedRobot.PaintToolCollection.Add((RsToolData)data);
                                SelectedRobot.SelectedPaintTool = (RsToolData)data;
                            }
                            if (data is RsWorkObject && !SelectedRobot.WorkObjectCollection.Any(x => x.Name == data.Name))
                            {
                                SelectedRobot.WorkObjectCollection.Add((RsWorkObject)data);
                                SelectedRobot.SelectedWorkObject = (RsWorkObject)data;
                            }
                        }
                    }
                }
            }

            else if (e.ChangeType == ProjectObjectChangeType.Deleted)
            {
                // Deletions during a session recount ClickCount from the boundaries. For example,
                // boundaries at 2 and 6 give 6 - 2 - 1 = 3.
                if (_pathProcedure != null && _pathProcedure.Instructions != null && IsStarted)
                {
                    if (tempInstructions[1] != null && tempInstructions[0] != null)
                    {
                        int indexOfSecondTarget = _pathProcedure.Instructions.IndexOf(tempInstructions[1]);
                        int indexOfFirstTarget = _pathProcedure.Instructions.IndexOf(tempInstructions[0]);
                        ClickCount = indexOfSecondTarget - indexOfFirstTarget - 1;
                    }
                    else if (tempInstructions[1] == null && tempInstructions[0] == null)
                    {
                        // In whole-procedure mode with no boundaries, every instruction counts.
                        ClickCount = _pathProcedure.Instructions.Count;
                    }
                    else
                    {
                        int indexOfFirstTargetDeleted = _pathProcedure.Instructions.IndexOf(tempInstructions[0]);
                        // With only a start boundary, the instructions after it count. For
                        // example, the boundary at 2 with 6 instructions gives 3.
                        ClickCount = _pathProcedure.Instructions.Count - indexOfFirstTargetDeleted - 1;
                    }
                }
            }
            else if (e.ChangedObject is RsPathProcedure)
            {
                if (e.ChangedObject.Parent == null)
                {
                    // A detached procedure that is not in the active task drops the selection,
                    // which disables Start, Clear and Finish.
                    if (!Station.ActiveStation.ActiveTask.PathProcedures.Contains(_pathProcedure))
                    {
                        SelectedObject = null;
                        _pathProcedure = null;
                    }
                }
            }
            else if (e.ChangedObject is RsActionInstruction || e.ChangedObject is RsMoveInstruction)
            {
                if (_pathProcedure?.Instructions != null && tempInstructions != null)
                {
                    // If either boundary instruction is no longer in the procedure, SelectedObject
                    // is cleared, which disables Clear and Finish.
                    if (((tempInstructions[0] != null && _pathProcedure.Instructions.IndexOf(tempInstructions[0]) == -1)
                        || (tempInstructions[1] != null && _pathProcedure.Instructions.IndexOf(tempInstructions[1]) == -1)))
                    {
                        SelectedObject = null;
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribe the subscribed events here.
        /// </summary>
        public void UnSubscribeEvents()
        {
            // Removing a handler that was never attached does nothing, so this can run at any
            // time.
            UIManager.Instance.ControllerRemoved -= Instance_ControllerRemoved;
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
            GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
        }

        /// <summary>
        /// On Selection Change event make the required Variable Set.
        /// </summary>
        private void UpdateSelectedObject()
        {
            // A selected procedure takes priority over selected instructions.
            if (Selection.SelectedObjects.Count > 0)
            {
                if (Selection.SelectedObjects.OfType<RsPathProcedure>().Any())
                {
                    // The first selected object that is a procedure is used.
                    _pathProcedure = Selection.SelectedObjects.OfType<RsPathProcedure>().FirstOrDefault();
                    _selectionType = SelectionType.SelectedProcedure;
                    SelectedObject = _pathProcedure.DisplayName;
                }
                else if (Selection.SelectedObjects.OfType<RsActionInstruction>().Any() || Selection.SelectedObjects.OfType<RsMoveInstruction>().Any())
                {
                    // The first selected instruction becomes the start boundary, and its parent is
                    // taken as the path procedure.
                    tempInstructions[0] = Selection.SelectedObjects.OfType<RsInstruction>().FirstOrDefault();
                    if (tempInstructions[0] != null)
                    {
                        SelectedObject = tempInstructions[0].DisplayName;
                        _pathProcedure = (RsPathProcedure)tempInstructions[0].Parent;
                        _selectionType = SelectionType.SelectedInstruction;
                    }
                }

                if (_pathProcedure != null)
                {
                    // The procedure's grandparent is expected to be the controller. SelectedRobot
                    // is rebuilt from that controller's paint controller and takes the procedure's
                    // module.
                    RsIrc5Controller tempController = _pathProcedure.Parent.Parent as RsIrc5Controller;
                    if (tempController != null)
                    {
                        PaintController paintController = PaintStation.Instance.GetPaintController(tempController.UniqueId);
                        SelectedRobot = new RobotInfo(paintController);
                    }
                    SelectedRobot.SelectedModule = _pathProcedure.ModuleName;
                }
            }
        }

        private void UpdateInitialValues()
        {
            // In procedure mode, the last existing instruction becomes the start boundary, so a
            // later Clear removes only moves added after it. In instruction mode, the instruction
            // after the selected one becomes the end boundary. For example, a selection at index 1
            // of 3 makes index 2 the end boundary, while a last selected instruction leaves the
            // boundary unset.
            if (_selectionType == SelectionType.SelectedProcedure)
            {
                if (_pathProcedure != null && _pathProcedure.Instructions.Count > 0)
                {
                    tempInstructions[0] = _pathProcedure.Instructions.LastOrDefault();
                }
            }
            else if (_selectionType == SelectionType.SelectedInstruction)
            {
                int firstTargetInstruction = _pathProcedure.Instructions.IndexOf(tempInstructions[0]);
                if (_pathProcedure.Instructions.Count > firstTargetInstruction + 1)
                {
                    tempInstructions[1] = _pathProcedure.Instructions[firstTargetInstruction + 1];
                }
            }
        }

        #endregion Methods
    }
}
