/*
 * Lets the user view and edit the pose of one or more robot targets through WPF DoubleUpDown
 * fields, in a reference frame picked in a combo box, and pushes each edit back to the targets.
 * Initialize takes in the selection: a TargetTransformationRS for the first target drives
 * single-target editing, and globalMatrixMap holds one per target so offsets can be applied to all
 * of them. For one target the value fields hold absolute position in millimetres and ZYX rotation
 * in degrees, and the offset fields show the change reported by GetOffset. For several targets, or
 * in the Local frame, the value fields are read-only and only offsets move targets. Two guards
 * keep writes made by code from being applied as moves: b_ExecuteFlag covers the whole control and
 * each field's DoubleUpDownTag.UpdatingFlag covers that field, while outside changes arrive
 * through the static ProjectObjectChanged event.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using Xceed.Wpf.Toolkit;
using Application = System.Windows.Application;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    //// <summary>
    //// Shows the local coordinates of the selected target
    //// </summary>
    public partial class UCModifyTarget : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the six pose properties; they hold millimetres and degrees, the units
        /// shown in the fields, while the target matrices work in metres and radians, so every path
        /// between them multiplies or divides by 1e3 or converts angles.
        /// </summary>
        private double positionX;
        private double positionY;
        private double positionZ;
        private double rotationX;
        private double rotationY;
        private double rotationZ;

        /// <summary>
        /// Tool which is used in the instructions associated with the selected target
        /// </summary>
        private string associatedTool;

        /// <summary>
        /// Flag to enable or disable execution on change of Uptdown text
        /// </summary>
        private bool b_ExecuteFlag;
        /// <summary>
        /// Pose of the first selected target in the current reference frame, in metres and radians.
        /// SetCurrentDisplayMatrix, cbReference_SelectionChanged and UpdateMultipleOffsetValue
        /// replace it, UpdatePosition overwrites its translation and rotation after each edit, and
        /// GetOffset compares against it to fill the offset fields.
        /// </summary>
        private Matrix4 currentDisplayMatrix;
        private DRAVEVIO.Robotics.RobotStudio.Stations.Transform CurrentTransform;

        /// <summary>
        /// InitUI registers this and the three coordinate-system objects below in refCoordSys.
        /// </summary>
        private LocalRefCoordSys localRefCoordSys = new LocalRefCoordSys();

        private ParentRefCoordSys parentRefCoordSys = new ParentRefCoordSys();

        private RefFrameCoordSys refFrameCoordSys = new RefFrameCoordSys();

        /// <summary>
        /// To store taught instructions associated to RobTarget
        /// </summary>
        private ObservableCollection<Tuple<ProjectObject, string, ImageSource>> targetAssociations =
            new ObservableCollection<Tuple<ProjectObject, string, ImageSource>>();

        /// <summary>
        /// Tracks the user selected DoubleUpDown control.
        /// </summary>
        private DoubleUpDownHelper doubleUpDownHelperObj;

        /// <summary>
        /// One TargetTransformationRS per selected target, rebuilt by Initialize.
        /// ExecutePositional, ExecuteRotation and UpdateMultipleOffsetValue loop over these values,
        /// so every selected target receives the same offset.
        /// </summary>
        private Dictionary<RsTarget, TargetTransformationRS> globalMatrixMap;
        /// <summary>
        /// Task of the paint controller whose first task matches the task of the first selected
        /// target; Initialize must set it before SetActiveToolWorkObject runs, because the tool
        /// declaration lookup goes through pTask.Task.
        /// </summary>
        private PaintTask pTask;
        /// <summary>
        /// First selected target; ProjectObject_ProjectObjectChanged sets it to null when this very
        /// object is reported as deleted.
        /// </summary>
        private RsTarget selectedTarget;
        /// <summary>
        /// Snapshot of the current selection; its count decides between single and multi-target
        /// behaviour through SelectedMultipleTarget and SetControlStatus.
        /// </summary>
        private List<RsTarget> targets;
        /// <summary>
        /// Transformation of the first selected target, used for every single-target read and move.
        /// It is only replaced when Initialize receives at least one target, so an empty selection
        /// leaves the previous value in place.
        /// </summary>
        private TargetTransformationRS targetTransformation;

        /// <summary>
        /// The u c s ref coord sys
        /// </summary>
        private UcsRefCoordSys ucsRefCoordSys = new UcsRefCoordSys();

        private Style unselectedStyle = new Style();
        private WorldRefCoordSys worldRefCoordSys = new WorldRefCoordSys();

        #region Constants

        /// <summary>
        /// Indices into cbReference, in the order of the list built by PopulateCoordSystems: Local,
        /// World, Active work object, UCS. GetCurrentReferenceFrame and
        /// UIEnvironment_ExecutedCommand rely on that order.
        /// </summary>
        private const int ACTIVE_WORKOBJECT_COORD_SYSTEM = 2;
        private const int LOCAL_COORD_SYSTEM = 0;
        private const int UCS_COORD_SYSTEM = 3;
        private const int WORLD_COORD_SYSTEM = 1;

        /// <summary>
        /// ReferenceFrame used first time when control is instantiated.
        /// </summary>
        private const double LOCAL_REFERENCE_VALUE = 0.0;

        /// <summary>
        /// Accepted range of the value fields, checked by ValidateForMinMaxRange before unit
        /// conversion, so positions are bounded in millimetres and rotations in degrees.
        /// </summary>
        private const double MAX_POSITION = 999999999999.0;
        private const double MAX_ROTATION = 9999999999.0;
        private const double MIN_POSITION = -999999999999.0;
        private const double MIN_ROTATION = -9999999999.0;
        private const double ROTATION_INCREMENT = 10.0;
        private const double TRANSLATION_INCREMENT = 5.0;

        #endregion Constants

        /// <summary>
        /// Wraps the single target in a list and follows the same setup as the list constructor,
        /// but leaves the thread culture unchanged.
        /// </summary>
        public UCModifyTarget(RsTarget target)
        {
            InitUI();
            Initialize(new List<RsTarget> { target });
        }

        public UCModifyTarget(List<RsTarget> selectedTargets)
        {
            Thread.CurrentThread.CurrentCulture = ResManager.CultureInfo;
            InitUI();
            Initialize(selectedTargets);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Public Property

        /// <summary>
        /// The six pose setters only store the value and raise PropertyChanged under their own name
        /// through CallerMemberName; code that writes them raises b_ExecuteFlag or UpdatingFlag
        /// first, so any field change that follows is not applied as a user edit.
        /// </summary>
        public double PositionX
        {
            get { return positionX; }
            set
            {
                positionX = value;
                OnPropertyChanged();
            }
        }

        public double PositionY
        {
            get { return positionY; }
            set
            {
                positionY = value;
                OnPropertyChanged();
            }
        }

        public double PositionZ
        {
            get { return positionZ; }
            set
            {
                positionZ = value;
                OnPropertyChanged();
            }
        }

        public double RotationX
        {
            get { return rotationX; }
            set
            {
                rotationX = value;
                OnPropertyChanged();
            }
        }

        public double RotationY
        {
            get { return rotationY; }
            set
            {
                rotationY = value;
                OnPropertyChanged();
            }
        }

        public double RotationZ
        {
            get { return rotationZ; }
            set
            {
                rotationZ = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when more than one target is selected. targets is created in Initialize, so this
        /// can only be read after Initialize has run.
        /// </summary>
        public bool SelectedMultipleTarget => targets.Count > 1;

        private Style selectedStyle = new Style();

        public Style SelectedStyle
        {
            get { return selectedStyle; }
            set { selectedStyle = value; }
        }

        public ObservableCollection<Tuple<ProjectObject, string, ImageSource>> TargetAssociations
        {
            get { return targetAssociations; }
            set { targetAssociations = value; }
        }

        public Style UnselectedStyle
        {
            get { return unselectedStyle; }
            set { unselectedStyle = value; }
        }

        #endregion Public Property

        private RefCoordSys refCoordSys = new RefCoordSys();

        /// <summary>
        /// Recomputed from the combo box on every read, so it follows the selection at once; with
        /// no selection, index -1, it is Local.
        /// </summary>
        private ReferenceFrame CurrentReferenceFrame => GetCurrentReferenceFrame(cbReference.SelectedIndex);

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Raises the event only when someone is subscribed; the property name comes from the
            // calling setter.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void RefreshUI(List<RsTarget> selectedTargets)
        {
            // A null list leaves the control as it is.
            if (selectedTargets == null)
                return;

            // The value fields' handlers are detached while Initialize writes fresh values, so
            // filling them in is not treated as an edit that moves the target. The offset fields
            // stay attached; the reset methods lower b_ExecuteFlag while they zero those fields.
            numPositionX.ValueChanged -= numPositionX_ValueChanged;
            numPositionY.ValueChanged -= numPositionY_ValueChanged;
            numPositionZ.ValueChanged -= numPositionZ_ValueChanged;

            numRotationX.ValueChanged -= numRotationX_ValueChanged;
            numRotationY.ValueChanged -= numRotationY_ValueChanged;
            numRotationZ.ValueChanged -= numRotationZ_ValueChanged;

            Initialize(selectedTargets);

            numPositionX.ValueChanged += numPositionX_ValueChanged;
            numPositionY.ValueChanged += numPositionY_ValueChanged;
            numPositionZ.ValueChanged += numPositionZ_ValueChanged;

            numRotationX.ValueChanged += numRotationX_ValueChanged;
            numRotationY.ValueChanged += numRotationY_ValueChanged;
            numRotationZ.ValueChanged += numRotationZ_ValueChanged;
        }

        internal void UnsubscribeToProjectObject()
        {
            // The event is static, so this control stays subscribed until this runs. Removing a
            // handler that is not attached has no effect, so the method can be called repeatedly.
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
        }

        private static bool ValidateForMinMaxRange(double x, double y, double z, double rx, double ry, double rz)
        {
            // Returns false as soon as any position or rotation is outside its range, and callers
            // then drop the whole edit. Example: x = 1e12 mm is above MAX_POSITION, so
            // UpdatePosition returns without moving the target.
            if ((x > MAX_POSITION || y > MAX_POSITION || z > MAX_POSITION)
                || (x < MIN_POSITION || y < MIN_POSITION || z < MIN_POSITION))
            {
                return false;
            }

            if ((rx > MAX_ROTATION || ry > MAX_ROTATION || rz > MAX_ROTATION)
                || (rx < MIN_ROTATION || ry < MIN_ROTATION || rz < MIN_ROTATION))
            {
                return false;
            }

            return true;
        }

        #region Button Events

        private void btnResetRotation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passing true means the zeroed rotation offsets are applied to the target or
                // targets, not only cleared on screen; see ResetRotation.
                ResetRotation(true);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void btnResetTranslation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passing true means the zeroed translation offsets are applied to the target or
                // targets, not only cleared on screen; see ResetTranslation.
                ResetTranslation(true);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void btnRotation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as Button;
                var isPositiveIncrement = btn.Name == btnRotationXPositive.Name
                                          || btn.Name == btnRotationYPositive.Name
                                          || btn.Name == btnRotationZPositive.Name;

                if (btn.Name == btnRotationXPositive.Name || btn.Name == btnRotationXNegative.Name)
                {
                    // Example: an offset of 20 with a Negative click becomes 10. An empty field
                    // stays empty, because adding to a null nullable double yields null.
                    numRotationOffsetX.Value = isPositiveIncrement
                        ? numRotationOffsetX.Value + ROTATION_INCREMENT
                        : numRotationOffsetX.Value - ROTATION_INCREMENT;
                }
                else if (btn.Name == btnRotationYPositive.Name || btn.Name == btnRotationYNegative.Name)
                {
                    numRotationOffsetY.Value = isPositiveIncrement
                        ? numRotationOffsetY.Value + ROTATION_INCREMENT
                        : numRotationOffsetY.Value - ROTATION_INCREMENT;
                }
                else if (btn.Name == btnRotationZPositive.Name || btn.Name == btnRotationZNegative.Name)
                {
                    numRotationOffsetZ.Value = isPositiveIncrement
                        ? numRotationOffsetZ.Value + ROTATION_INCREMENT
                        : numRotationOffsetZ.Value - ROTATION_INCREMENT;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void btnTranslateX_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var btnClicked = sender as Button;
                // Shared by all six translation buttons and by UserControl_KeyDown, which passes
                // null event args; the button name alone selects the axis and the sign.
                var isPositiveIncrement = ((sender as Button).Name == btnTranslateXPositive.Name
                                           || (sender as Button).Name == btnTranslateYPositive.Name
                                           || (sender as Button).Name == btnTranslateZPositive.Name);

                if (btnClicked.Name == btnTranslateXPositive.Name || btnClicked.Name == btnTranslateXNegative.Name)
                {
                    // Example: an offset of 0 with a Positive click gives 5 mm. The ValueChanged
                    // raised on the offset field then moves the target by 5 mm through
                    // SetLanguageSpecifcValidValue.
                    numOffsetX.Value = isPositiveIncrement
                        ? numOffsetX.Value + TRANSLATION_INCREMENT
                        : numOffsetX.Value - TRANSLATION_INCREMENT;
                }
                else if (
                    btnClicked.Name == btnTranslateYPositive.Name
                    || btnClicked.Name == btnTranslateYNegative.Name)
                {
                    numOffsetY.Value =
                        isPositiveIncrement
                            ? numOffsetY.Value + TRANSLATION_INCREMENT
                            : numOffsetY.Value - TRANSLATION_INCREMENT;
                }
                else if (
                    btnClicked.Name == btnTranslateZPositive.Name
                    || btnClicked.Name == btnTranslateZNegative.Name)
                {
                    numOffsetZ.Value =
                        isPositiveIncrement
                            ? numOffsetZ.Value + TRANSLATION_INCREMENT
                            : numOffsetZ.Value - TRANSLATION_INCREMENT;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        #endregion Button Events

        private void ExecutePositional(double XoffsetValue, double YoffsetValue, double ZoffsetValue)
        {
            // Moves every selected target by the same offsets, which arrive in millimetres and are
            // divided by 1000 to match the matrices' metres. The current EulerZYX is passed back
            // unchanged, so only position changes. Example: XoffsetValue 10 on a target at x = 0.5
            // m gives x = 0.51 m.
            foreach (var transRS in globalMatrixMap.Values)
            {
                var transMatrix = transRS.GetAllValues();
                // These locals shadow the pose fields of the same name; the displayed properties
                // are not touched here.
                var positionX = transMatrix.Translation.x + XoffsetValue / 1000.0;
                var positionY = transMatrix.Translation.y + YoffsetValue / 1000.0;
                var positionZ = transMatrix.Translation.z + ZoffsetValue / 1000.0;

                var vec3Pos = new Vector3(positionX, positionY, positionZ);
                var vec3Rotation = transMatrix.EulerZYX;
                transRS.Execute(vec3Pos, vec3Rotation);
            }
        }

        private void ExecuteRotation(double rxOffsetValue, double ryOffsetValue, double rzOffsetValue)
        {
            // Offsets arrive in degrees and are converted to radians. The rotation matrix is given
            // each target's own current global matrix as the reference, so every target turns
            // about its own frame rather than about a shared one.
            foreach (var transRS in globalMatrixMap.Values)
            {
                var vec3Rotation = new Vector3(Globals.DegToRad(rxOffsetValue), Globals.DegToRad(ryOffsetValue),
                    Globals.DegToRad(rzOffsetValue));
                // keep position as is
                var matrixWithLocalRotation = new Matrix4(new Vector3(), vec3Rotation);
                transRS.Target.Transform.SetRelativeTransform(transRS.Target.Transform.GlobalMatrix,
                    matrixWithLocalRotation);
            }
        }

        /// <summary>
        /// Gets the instructions associated to target.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>List of RsMoveInstruction.</returns>
        private List<RsMoveInstruction> GetAssociatedInstructions(RsTarget target)
        {
            // Keeps only the move instructions among those referencing the target's robtarget
            // declaration; the cast expects RobTarget to be an RsDataDeclaration.
            return ((RsDataDeclaration)target.RobTarget).GetReferencingInstructions().OfType<RsMoveInstruction>().ToList();
        }

        private double GetValue(DoubleUpDown control)
        {
            if (control.Value != null)
            {
                return Convert.ToDouble(control.Value.ToString());
            }

            return 0;
        }

        private void Initialize(IEnumerable<RsTarget> selectedTargets)
        {
            // A null input is ignored. An empty one clears targets and globalMatrixMap and returns
            // before any field is touched.
            if (selectedTargets == null) return;
            var tempTargets = selectedTargets as IList<RsTarget> ?? selectedTargets.ToList();

            if (tempTargets.ToList().Count >= 1)
            {
                var selecteTargetTask = tempTargets.ToList()[0].Parent as RsTask;

                // Picks the controller whose first task ID equals the UniqueId of the first
                // target's task. First throws if none matches, which also happens when the parent
                // is not an RsTask, and nothing in this method catches it.
                var paintController = PaintStation.Instance.Controllers.First(c =>
                    selecteTargetTask != null && c.Tasks.First().ID == selecteTargetTask.UniqueId);
                pTask = paintController.Tasks.First();

                // pTask has just been set, which this call needs for its tool lookup.
                SetActiveToolWorkObject(tempTargets);
                // Single-target editing always works on the first target in the list, even when
                // several are selected.
                targetTransformation = new TargetTransformationRS(tempTargets.ToList()[0]);
            }

            targets = new List<RsTarget>();
            globalMatrixMap = new Dictionary<RsTarget, TargetTransformationRS>();
            // Stored the selected target and its transformation
            foreach (var i in tempTargets)
            {
                targets.Add(i);
                // Dictionary.Add throws if the same target appears twice in the input.
                globalMatrixMap.Add(i, new TargetTransformationRS(i));
            }

            if (targets.Count == 0) return;

            #region Set Header Text

            selectedTarget = targets.First();

            #endregion

            // Rebuilding the combo box can raise cbReference_SelectionChanged, which fills the
            // fields for the chosen frame, so targets, globalMatrixMap and targetTransformation
            // must already be set.
            PopulateCoordSystems();

            // The flag is raised before the resets; with false passed they only clear the offset
            // fields, lowering and raising the flag around each write, so no target moves.
            b_ExecuteFlag = true;
            ResetTranslation(false);
            ResetRotation(false);

            PopulateAssociatedPaths();

            // One target: the header shows its name and work object and the go-to button is
            // enabled. Several: a generic caption replaces them and the button is disabled.
            if (tempTargets.Count() == 1)
            {
                var targetName = selectedTarget.Name;
                txtBlkTargetName.Text = targetName;
                txtBlkWorkObject.Text = string.Format(ResManager.GetString("TXT_WORK_OBJECT_NAME"),
                    selectedTarget.WorkObject.DisplayName);
                btnRobotatTarget.IsEnabled = true;
            }

            if (tempTargets.Count() > 1)
            {
                txtBlkTargetName.Text = ResManager.GetString("PROPERTIES_MULTIPLE_SELECTION");
                txtBlkWorkObject.Text = string.Empty;
                btnRobotatTarget.IsEnabled = false;
                UnsubscribeToProjectObject();
            }

            SetControlStatus();

            txtBlkWorkObject.Visibility = Visibility.Visible;
            expAssociations.Visibility = Visibility.Visible;

            // Unsubscribing before subscribing keeps this control's handler attached only once,
            // however often Initialize runs through RefreshUI, and it also reattaches the handler
            // that the multi-target branch detached.
            UnsubscribeToProjectObject();
            SubscribeToProjectObject();
        }

        /// <summary>
        /// Every DoubleUpDown must get its tag here before any handler runs, because the handlers
        /// cast Tag to DoubleUpDownTag to read UpdatingFlag and EditingFlag.
        /// </summary>
        private void InitTagObject()
        {
            //initialise tag objects
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numPositionX);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numPositionY);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numPositionZ);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numOffsetX);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numOffsetY);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numOffsetZ);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numRotationX);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numRotationY);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numRotationZ);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numRotationOffsetX);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numRotationOffsetY);
            doubleUpDownHelperObj.InitialiseTagForEachDoubleUpDownControl(numRotationOffsetZ);
        }

        private void InitUI()
        {
            // DataContext is the control itself, so bindings in the markup resolve against this
            // control's properties.
            InitializeComponent();
            DataContext = this;
            // World is the initial current system; items are added as World, Parent, Local, UCS.
            refCoordSys.Current = worldRefCoordSys;
            refCoordSys.Items.Add(worldRefCoordSys);
            refCoordSys.Items.Add(parentRefCoordSys);
            refCoordSys.Items.Add(localRefCoordSys);
            refCoordSys.Items.Add(ucsRefCoordSys);
            // The helper must exist before InitTagObject uses it.
            doubleUpDownHelperObj = new DoubleUpDownHelper();
            InitTagObject();
            SetControlsText();

            // FindResource throws if either key is missing; a resource that is not a Style becomes
            // null through the as-cast.
            SelectedStyle = FindResource("SelectedRefFrameStyle") as Style;
            UnselectedStyle = FindResource("UnselectedRefFrameStyle") as Style;
        }

        private bool IsKeyBoardFocusOnControl()
        {
            // True while keyboard focus is inside any of the twelve numeric fields or on either
            // reset button. ProjectObject_ProjectObjectChanged checks it so it does not rewrite
            // fields while the user is working in them.
            return numPositionX.IsKeyboardFocusWithin || numPositionY.IsKeyboardFocusWithin ||
                   numPositionZ.IsKeyboardFocusWithin ||

                   numOffsetX.IsKeyboardFocusWithin || numOffsetY.IsKeyboardFocusWithin ||
                   numOffsetZ.IsKeyboardFocusWithin ||

                   numRotationX.IsKeyboardFocusWithin || numRotationY.IsKeyboardFocusWithin ||
                   numRotationZ.IsKeyboardFocusWithin ||

                   numRotationOffsetX.IsKeyboardFocusWithin || numRotationOffsetY.IsKeyboardFocusWithin ||
                   numRotationOffsetZ.IsKeyboardFocusWithin ||

                   btnResetRotation.IsFocused || btnResetTranslation.IsFocused;
        }

        #region NumericDownControl Events

        /// <summary>
        /// Gets the focus on doubleupdown control
        /// gets associated mathematical expression for currently focused
        /// doubleupdown control
        /// </summary>
        /// <param name="sender">doubleupdown control</param>
        /// <param name="e"></param>
        private void numOffset_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The focused field is handed to the helper; any failure is logged rather than
                // rethrown, so gaining focus cannot raise an exception.
                doubleUpDownHelperObj.SetMathExpression(sender as DoubleUpDown);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void numOffset_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                var numeric = sender as DoubleUpDown;
                // Shared by the three translation offset fields. The field's own UpdatingFlag is
                // set while code writes an offset, for example in UpdateOffsetValue or
                // SetValueAndOffset, and such writes are skipped. A field without a tag throws
                // here and the error is logged.
                var isUpdating = ((DoubleUpDownTag)numeric.Tag).UpdatingFlag;
                if (isUpdating == false)
                {
                    // Each offset field is paired with its value field and axis before the shared
                    // logic in SetLanguageSpecifcValidValue runs.
                    if (numeric.Name == numOffsetX.Name)
                    {
                        SetLanguageSpecifcValidValue(numPositionX, numOffsetX, e, Position.Tx);
                    }
                    else if (numeric.Name == numOffsetY.Name)
                    {
                        SetLanguageSpecifcValidValue(numPositionY, numOffsetY, e, Position.Ty);
                    }
                    else if (numeric.Name == numOffsetZ.Name)
                    {
                        SetLanguageSpecifcValidValue(numPositionZ, numOffsetZ, e, Position.Tz);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void numOffsetX_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same input filter as the value fields.
            ValidateInputChracter(e);
        }

        /// <summary>
        /// Gets the focus on doubleupdown control
        /// gets associated mathematical expression for currently focused
        /// doubleupdown control
        /// </summary>
        /// <param name="sender">doubleupdown control</param>
        /// <param name="e"></param>
        private void numRotationOffset_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                doubleUpDownHelperObj.SetMathExpression(sender as DoubleUpDown);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void numRotationOffset_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                var numeric = sender as DoubleUpDown;
                // Unlike the translation version, a sender that is not a DoubleUpDown or has no
                // tag is skipped without raising an error.
                if (numeric != null)
                {
                    var doubleUpDowntag = numeric.Tag as DoubleUpDownTag;
                    if (doubleUpDowntag != null && !doubleUpDowntag.UpdatingFlag)
                    {
                        if (numeric.Name == numRotationOffsetX.Name)
                        {
                            SetLanguageSpecifcValidValue(numRotationX, numRotationOffsetX, e, Position.Ox);
                        }
                        else if (numeric.Name == numRotationOffsetY.Name)
                        {
                            SetLanguageSpecifcValidValue(numRotationY, numRotationOffsetY, e, Position.Oy);
                        }
                        else if (numeric.Name == numRotationOffsetZ.Name)
                        {
                            SetLanguageSpecifcValidValue(numRotationZ, numRotationOffsetZ, e, Position.Oz);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        #endregion NumericDownControl Events

        /// <summary>
        /// Populates the instructions and targets associated with the selected target. Only done when a single target is selected.
        /// </summary>
        private void PopulateAssociatedPaths()
        {
            // Cleared first, so with several targets the list ends up empty.
            TargetAssociations.Clear();

            if (targets.Count == 1)
            {
                var associatedInstruction = GetAssociatedInstructions(targets.First());

                foreach (var movenstruction in associatedInstruction)
                {
                    var valueHyperlink = movenstruction.Name;
                    // The label starts as the instruction name and is rebuilt from the first word
                    // of the name plus the point arguments. Example: first word A and ToPoint T
                    // give "A T"; with a CirPoint C as well it becomes "A C T".
                    if (movenstruction.GetToPointArgument() != null)
                    {
                        valueHyperlink = string.Format("{0} {1}", movenstruction.Name.Split(' ')[0],
                            movenstruction.GetToPointArgument().Value);
                    }

                    if (movenstruction.GetCirPointArgument() != null)
                    {
                        valueHyperlink = string.Format("{0} {1} {2}", movenstruction.Name.Split(' ')[0],
                            movenstruction.GetCirPointArgument().Value, movenstruction.GetToPointArgument().Value);
                    }

                    // Each label gets a leading space and the move instruction icon.
                    var instructIcon = UCModifyInstruction.GetImageSourceFromBitmap(RibbonImages.RsMoveInstructionL);

                    // Instruction
                    TargetAssociations.Add(new Tuple<ProjectObject, string, ImageSource>(movenstruction,
                        string.Format(" {0}", valueHyperlink), instructIcon));

                    // This is circular move instruction
                    if (movenstruction.GetCirPointArgument() != null && movenstruction.GetToPointArgument() != null)
                    {
                        // Target Item 1
                        instructIcon = UCModifyInstruction.GetImageSourceFromBitmap(Properties.Resources.RsTarget);
                        // For circular moves the end-point target is listed after the instruction
                        // as well, but only when Helper can resolve it from the ToPoint argument.
                        var targetLinked = Helper.GetTargetFromArgument(movenstruction.GetToPointArgument(), movenstruction);
                        if (targetLinked != null)
                        {
                            TargetAssociations.Add(new Tuple<ProjectObject, string, ImageSource>(targetLinked,
                                string.Format(" {0}", movenstruction.GetToPointArgument().Value), instructIcon));
                        }
                    }
                }
            }
        }

        private void PopulateOffset()
        {
            // Offset of the first target relative to currentDisplayMatrix in the current frame;
            // Item1 holds translation in metres, Item2 rotation in radians.
            var currentDisplayMatrixs = targetTransformation.GetOffset(CurrentReferenceFrame, currentDisplayMatrix);

            PopulateOffset(currentDisplayMatrixs);
        }

        private void PopulateOffset(Tuple<Vector3, Vector3> values)
        {
            // Writes translation offsets first, then rotation offsets, each through
            // UpdateOffsetValue so the offset handlers ignore the writes.
            PopulatePositionOffset(values);
            PopulateRotationOffset(values);
        }

        private void PopulateOffsetMultipleTargets()
        {
            // Each transformation's offset is computed, but only the last non-null one is kept, so
            // the fields show the offset of the last target enumerated in globalMatrixMap. An
            // empty map leaves the fields unchanged.
            Tuple<Vector3, Vector3> offset = null;
            foreach (var baseobjSelected in globalMatrixMap.Values)
            {
                if (baseobjSelected != null)
                {
                    offset = baseobjSelected.GetOffset(CurrentReferenceFrame, currentDisplayMatrix);
                }
            }

            if (offset != null)
            {
                PopulateOffset(offset);
            }
        }

        /// <summary>
        /// Populates the position.
        /// </summary>
        private void PopulatePosition()
        {
            // With several targets each offset field's current value is sent to every target
            // through UpdateTargetValue. With one target the absolute pose from
            // currentDisplayMatrix is written, converted to millimetres and degrees; example:
            // translation x 0.25 m shows 250.
            if (SelectedMultipleTarget)
            {
                UpdateTargetValue(numOffsetX, Position.Tx);
                UpdateTargetValue(numOffsetY, Position.Ty);
                UpdateTargetValue(numOffsetZ, Position.Tz);

                UpdateTargetValue(numRotationOffsetX, Position.Ox);
                UpdateTargetValue(numRotationOffsetY, Position.Oy);
                UpdateTargetValue(numRotationOffsetZ, Position.Oz);
            }
            else
            {
                UpdateTranslationValue(numPositionX, numOffsetX, LocalAxis.X,
                    currentDisplayMatrix.Translation.x * 1e3);
                UpdateTranslationValue(numPositionY, numOffsetY, LocalAxis.Y,
                    currentDisplayMatrix.Translation.y * 1e3);
                UpdateTranslationValue(numPositionZ, numOffsetZ, LocalAxis.Z,
                    currentDisplayMatrix.Translation.z * 1e3);

                UpdateRotationValue(numRotationX, numRotationOffsetX, LocalAxis.X,
                    Globals.RadToDeg(currentDisplayMatrix.EulerZYX.x));
                UpdateRotationValue(numRotationY, numRotationOffsetY, LocalAxis.Y,
                    Globals.RadToDeg(currentDisplayMatrix.EulerZYX.y));
                UpdateRotationValue(numRotationZ, numRotationOffsetZ, LocalAxis.Z,
                    Globals.RadToDeg(currentDisplayMatrix.EulerZYX.z));
            }
        }

        /// <summary>
        /// Example: an offset Item1.x of 0.012 shows as 12 in numOffsetX.
        /// </summary>
        private void PopulatePositionOffset(Tuple<Vector3, Vector3> values)
        {
            //offset values
            // Multiplying with 1e3 to convert metres to mm
            UpdateOffsetValue(numOffsetX, numPositionX, values.Item1.x * 1e3);
            UpdateOffsetValue(numOffsetY, numPositionY, values.Item1.y * 1e3);
            UpdateOffsetValue(numOffsetZ, numPositionZ, values.Item1.z * 1e3);
        }

        private void PopulateRotationOffset(Tuple<Vector3, Vector3> values)
        {
            // Radians to degrees; example: 0.5236 rad shows about 30 in numRotationOffsetX.
            UpdateOffsetValue(numRotationOffsetX, numRotationX, Globals.RadToDeg(values.Item2.x));
            UpdateOffsetValue(numRotationOffsetY, numRotationY, Globals.RadToDeg(values.Item2.y));
            UpdateOffsetValue(numRotationOffsetZ, numRotationZ, Globals.RadToDeg(values.Item2.z));
        }

        /// <summary>
        /// Event raised when ProjectObject change event occurs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            var changedObj = e.ChangedObject;
            switch (e.ChangeType)
            {
                case ProjectObjectChangeType.AttributesUpdated:
                    try
                    {
                        // Only robtarget attribute updates are handled, and only when no field
                        // here has keyboard focus, so values the user is typing are not
                        // overwritten mid-edit.
                        var robTarget = changedObj as RsRobTarget;
                        if (robTarget != null)
                        {
                            if (!IsKeyBoardFocusOnControl())
                            {
                                var matrix = new Matrix4();
                                // This local shadows the targets field and holds the robtarget's
                                // parent task. A parent that is not an RsTask leads to an
                                // exception that the catch below logs.
                                var targets = robTarget.Parent as RsTask;
                                var matchedTarget = targets.FindTargetsByRobTarget(robTarget);
                                // Fields are refreshed only when exactly one target in the task
                                // uses the robtarget; a robtarget shared by several targets is
                                // ignored.
                                if (matchedTarget.Count() == 1)
                                {
                                    // Writes the absolute fields for the current frame and returns
                                    // the matrix used for the single-target offsets; with several
                                    // targets the offsets are recomputed from all transformations
                                    // instead.
                                    UpdatePositionValues(matchedTarget.First(), ref matrix);
                                    if (SelectedMultipleTarget)
                                    {
                                        UpdateMultipleOffsetValue();
                                    }
                                    else
                                    {
                                        UpdateOffsetValues(matrix);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Helper.ErrorLog(ex);
                    }

                    break;

                case ProjectObjectChangeType.Deleted:
                    // Only a deletion of the first selected target itself clears selectedTarget;
                    // other deletions are ignored.
                    if (changedObj == selectedTarget && e.ChangeType == ProjectObjectChangeType.Deleted)
                    {
                        selectedTarget = null;
                    }
                    break;
            }
        }

        private void UpdateMultipleOffsetValue()
        {
            //set active transform for each of the selected target
            foreach (var trs in globalMatrixMap.Values)
            {
                // Every transformation is switched to the current frame. currentDisplayMatrix ends
                // up holding the values of the last one enumerated, and
                // PopulateOffsetMultipleTargets then compares against it.
                if (trs != null)
                {
                    trs.SetActiveTransform(CurrentReferenceFrame);
                    currentDisplayMatrix = trs.GetAllValues();
                }
            }

            // Populate the offset based on the currentReferenceFrame and also the currentDispalyMatrix
            PopulateOffsetMultipleTargets();
        }

        /// <summary>
        /// Resets the rotation.
        /// </summary>
        private void ResetRotation(bool resetButtonClicked)
        {
            // Sets the currentDisplayMatrix based on Reference.
            SetCurrentDisplayMatrix();

            // Several targets: rotation fields are read-only and zero, and the "#.#" format shows
            // zero as an empty field. One target: the "F" fixed-point format is used; in Local the
            // fields are read-only and dimmed to half opacity, otherwise they show the absolute
            // rotation, written with b_ExecuteFlag off so nothing moves.
            if (SelectedMultipleTarget)
            {
                numRotationX.IsReadOnly = true;
                numRotationX.FormatString = "#.#";
                numRotationY.IsReadOnly = true;
                numRotationY.FormatString = "#.#";
                numRotationZ.IsReadOnly = true;
                numRotationZ.FormatString = "#.#";
                RotationX = 0;
                RotationY = 0;
                RotationZ = 0;
                numRotationX.Opacity = 1;
                numRotationY.Opacity = 1;
                numRotationZ.Opacity = 1;
            }
            else
            {
                numRotationX.FormatString = "F";
                numRotationY.FormatString = "F";
                numRotationZ.FormatString = "F";
                if (CurrentReferenceFrame == ReferenceFrame.Local)
                {
                    numRotationX.IsReadOnly = true;
                    numRotationY.IsReadOnly = true;
                    numRotationZ.IsReadOnly = true;
                    numRotationX.Opacity = 0.5;
                    numRotationY.Opacity = 0.5;
                    numRotationZ.Opacity = 0.5;
                }
                else
                {
                    numRotationX.IsReadOnly = false;
                    numRotationY.IsReadOnly = false;
                    numRotationZ.IsReadOnly = false;
                    numRotationX.Opacity = 1;
                    numRotationY.Opacity = 1;
                    numRotationZ.Opacity = 1;

                    b_ExecuteFlag = false;
                    RotationX = Globals.RadToDeg(currentDisplayMatrix.EulerZYX.x);
                    RotationY = Globals.RadToDeg(currentDisplayMatrix.EulerZYX.y);
                    RotationZ = Globals.RadToDeg(currentDisplayMatrix.EulerZYX.z);
                    b_ExecuteFlag = true;
                }
            }

            // On a click with several targets the offsets are zeroed with b_ExecuteFlag on, so
            // each offset handler takes 0 minus the old value and moves every target back.
            // Example: a rotation offset X of 30 becomes 0, which runs ExecuteRotation(-30, 0, 0).
            if (resetButtonClicked)
            {
                if (SelectedMultipleTarget)
                {
                    numRotationOffsetX.Value = numRotationOffsetY.Value = numRotationOffsetZ.Value = 0.0;
                }
                else
                {
                    // One target: the offsets are cleared without triggering a move, then the pose
                    // from the value fields is sent together with the frame and
                    // ControlType.Rotation.
                    b_ExecuteFlag = false;
                    numRotationOffsetX.Value = numRotationOffsetY.Value = numRotationOffsetZ.Value = 0.0;
                    b_ExecuteFlag = true;
                    UpdatePosition(true, ControlType.Rotation);
                }
            }
            else
            {
                // Without a click only the displayed offsets are cleared; no target moves.
                b_ExecuteFlag = false;
                numRotationOffsetX.Value = numRotationOffsetY.Value = numRotationOffsetZ.Value = 0.0;
                b_ExecuteFlag = true;
            }
        }

        /// <summary>
        /// Resets the translation.
        /// </summary>
        private void ResetTranslation(bool isButtonClicked)
        {
            // Sets the currentDisplayMatrix based on Reference.
            SetCurrentDisplayMatrix();

            // Same layout rules as ResetRotation applied to the position fields: read-only "#.#"
            // zeros for several targets, "F" format for one, dimmed read-only in Local and
            // absolute millimetres otherwise.
            if (SelectedMultipleTarget)
            {
                numPositionX.IsReadOnly = true;
                numPositionX.FormatString = "#.#";
                numPositionY.IsReadOnly = true;
                numPositionY.FormatString = "#.#";
                numPositionZ.IsReadOnly = true;
                numPositionZ.FormatString = "#.#";
                PositionX = 0;
                PositionY = 0;
                PositionZ = 0;
                numPositionX.Opacity = 1;
                numPositionY.Opacity = 1;
                numPositionZ.Opacity = 1;
            }
            else
            {
                numPositionX.FormatString = "F";
                numPositionY.FormatString = "F";
                numPositionZ.FormatString = "F";
                if (CurrentReferenceFrame == ReferenceFrame.Local)
                {
                    numPositionX.IsReadOnly = true;
                    numPositionY.IsReadOnly = true;
                    numPositionZ.IsReadOnly = true;
                    numPositionX.Opacity = 0.5;
                    numPositionY.Opacity = 0.5;
                    numPositionZ.Opacity = 0.5;
                }
                else
                {
                    numPositionX.IsReadOnly = false;
                    numPositionY.IsReadOnly = false;
                    numPositionZ.IsReadOnly = false;
                    numPositionX.Opacity = 1;
                    numPositionY.Opacity = 1;
                    numPositionZ.Opacity = 1;

                    b_ExecuteFlag = false;
                    PositionX = currentDisplayMatrix.Translation.x * 1e3;
                    PositionY = currentDisplayMatrix.Translation.y * 1e3;
                    PositionZ = currentDisplayMatrix.Translation.z * 1e3;
                    b_ExecuteFlag = true;
                }
            }


            // On a click with several targets zeroing each offset moves all targets back by it.
            // Example: numOffsetX at 15 becomes 0, giving a delta of -15 and
            // ExecutePositional(-15, 0, 0). With one target the pose is sent with the frame and
            // ControlType.Position.
            if (isButtonClicked)
            {
                if (SelectedMultipleTarget)
                {
                    numOffsetX.Value = numOffsetY.Value = numOffsetZ.Value = 0.0;
                }
                else
                {
                    // Since I have to rest all the value so assigning the value to zero
                    b_ExecuteFlag = false;
                    numOffsetX.Value = numOffsetY.Value = numOffsetZ.Value = 0.0;
                    b_ExecuteFlag = true;
                    UpdatePosition(true, ControlType.Position);
                }
            }
            else
            {
                // Since I have to rest all the value so assigning the value to zero
                b_ExecuteFlag = false;
                numOffsetX.Value = numOffsetY.Value = numOffsetZ.Value = 0.0;
                b_ExecuteFlag = true;
            }
        }

        /// <summary>
        /// Sets the active tool work object.
        /// </summary>
        /// <param name="selectedTargets">The selected targets.</param>
        private void SetActiveToolWorkObject(IEnumerable<RsTarget> selectedTargets)
        {
            try
            {
                // The first target's work object becomes the station's active work object. The
                // first referencing move instruction with a tool argument whose declaration is
                // found becomes the source of the active tool; if none qualifies the active tool
                // is left unchanged, and any error is logged.
                Station.ActiveStation.ActiveTask.ActiveWorkObject = selectedTargets.ToList()[0].WorkObject;
                var targetInstructions = GetAssociatedInstructions(selectedTargets.ToList()[0]);
                if (targetInstructions.Count > 0)
                {
                    foreach (var movenstruction in targetInstructions)
                    {
                        var instructionArgument = movenstruction.GetToolArgument();
                        if (instructionArgument != null)
                        {
                            // The tool declaration is looked up in the module of the procedure of
                            // the instruction that supplies the tool argument. The first
                            // declaration found wins.
                            var currentProc = movenstruction.Parent as RsPathProcedure;
                            if (currentProc != null)
                            {
                                var declared = pTask.Task.FindDataDeclarationFromModuleScope(instructionArgument.Value,
                                    currentProc.ModuleName);
                                if (declared != null)
                                {
                                    Station.ActiveStation.ActiveTask.ActiveTool = declared as RsToolData;
                                    break;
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

        private void SetActiveTransform(RsTarget target)
        {
            if (cbReference.SelectedItem == null || target == null)
                return;

            var selectedIndex = cbReference.SelectedIndex;
            switch (selectedIndex)
            {
                case LOCAL_COORD_SYSTEM:
                    // Local Coord System
                    CurrentTransform = target.Transform;
                    localRefCoordSys.Transform = target.Transform;
                    refCoordSys.Current = localRefCoordSys;
                    break;

                case WORLD_COORD_SYSTEM:
                    // World Coord System
                    CurrentTransform = Station.ActiveStation.Transform;
                    refCoordSys.Current = worldRefCoordSys;
                    break;

                case ACTIVE_WORKOBJECT_COORD_SYSTEM:
                    // Active Workobject Coord System
                    CurrentTransform = target.WorkObject.ObjectFrame;
                    parentRefCoordSys.Transform = CurrentTransform;
                    refCoordSys.Current = parentRefCoordSys;
                    break;

                case UCS_COORD_SYSTEM:
                    var station = Station.ActiveStation;
                    CurrentTransform = station.UCS;
                    refCoordSys.Current = ucsRefCoordSys;
                    break;
            }
        }

        /// <summary>
        /// Sets the control status.
        /// </summary>
        private void SetControlStatus()
        {
            // Associations are only enabled for a single target, which matches
            // PopulateAssociatedPaths filling the list only in that case.
            var status = (targets.Count == 1);
            expAssociations.IsEnabled = status;
        }

        /// <summary>
        /// Sets the controls text.
        /// </summary>
        private void SetControlsText()
        {
            expReference.Header = ResManager.GetString("REFERENCE_FRAME_HEADER_TEXT");
            expTranslation.Header = ResManager.GetString("TRANSLATION_HEADER_TEXT");
            expRotation.Header = ResManager.GetString("ROTATION_HEADER_TEXT");
            btnResetRotation.Content = ResManager.GetString("RESET_TEXT");
            btnResetTranslation.Content = ResManager.GetString("RESET_TEXT");
            expAssociations.Header = ResManager.GetString("ASSOCIATIONS_HEADER_TEXT");
            expVerify.Header = ResManager.GetString("HEADER_VIEW");
            Background = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Sets the current display matrix.
        /// </summary>
        private void SetCurrentDisplayMatrix()
        {
            // Local reads the transformation's own current values; each other frame reads the
            // matching reference matrix held by targetTransformation.
            switch (CurrentReferenceFrame)
            {
                case ReferenceFrame.Local:
                    currentDisplayMatrix = targetTransformation.GetAllValues();
                    break;

                case ReferenceFrame.Global:
                    currentDisplayMatrix = targetTransformation.RefGlobalMatrix;
                    break;

                case ReferenceFrame.Workobject:
                    currentDisplayMatrix = targetTransformation.RefWorkobjectMatrix;
                    break;

                case ReferenceFrame.Tool:
                    currentDisplayMatrix = targetTransformation.RefToolMatrix;
                    break;

                case ReferenceFrame.UCS:
                    currentDisplayMatrix = targetTransformation.RefUserDefinedMatrix;
                    break;
            }
        }

        /// <summary>
        /// Sets the identifier.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="offsetCtrl">The offset control.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}" /> instance containing the event data.</param>
        /// <param name="axis">The axis.</param>
        private void SetLanguageSpecifcValidValue(DoubleUpDown control, DoubleUpDown offsetCtrl,
            RoutedPropertyChangedEventArgs<object> e, Position axis)
        {
            // Applies a change in an offset field to the target or targets. control is the paired
            // value field, and its tag's UpdatingFlag guards re-entry from the writes made here.
            if (b_ExecuteFlag == false)
                return;//we don't need to execute as value change may be triggered from the backend

            try
            {
                var ctag = control.Tag as DoubleUpDownTag;
                var newValue = 0.0;
                if (control == null && offsetCtrl == null)
                    return;

                // Offset field going from empty to a value: the whole new value is the move.
                // Example: typing 8 into an empty X offset adds 8 to numPositionX and sends the
                // pose for one target, or runs ExecutePositional(8, 0, 0) for several.
                if ((e.NewValue != null) && (e.OldValue == null))
                {
                    if (offsetCtrl.Value != null)
                    {
                        newValue = Convert.ToDouble(offsetCtrl.Value);
                    }

                    if (SelectedMultipleTarget)
                    {
                        if (b_ExecuteFlag)
                        {
                            UpdateMultipleTargets(newValue, axis);
                        }
                    }
                    else
                    {
                        ctag.UpdatingFlag = true;
                        control.Value = control.Value + newValue;
                        ctag.UpdatingFlag = false;

                        UpdatePosition(false, ControlType.AllAxis);
                    }

                    return;
                }

                if (ctag != null)
                {
                    if (!ctag.UpdatingFlag)
                    {
                        // ValueChanged event is called when there is change in value.
                        if ((e.OldValue != null) && (e.NewValue != null))
                        {
                            // Delta between the new and old offset. Example: 5 to 15 gives 10,
                            // while clearing a field that held 15 takes the next branch and gives
                            // -15, which undoes it. Both values null leaves the delta at 0.
                            if (offsetCtrl.Value != null)
                            {
                                newValue =
                                    Convert.ToDouble(offsetCtrl.Value) -
                                    Convert.ToDouble(e.OldValue);
                            }
                        }
                        else if ((e.NewValue == null) && (e.OldValue != null))
                        {
                            newValue = 0 - Convert.ToDouble(e.OldValue);
                        }

                        if (SelectedMultipleTarget == false)
                        {
                            // In Local the value field briefly holds only the delta, so
                            // UpdatePosition sends that amount for this axis. In the other frames
                            // the delta is added to the absolute value already shown.
                            if (CurrentReferenceFrame == ReferenceFrame.Local)
                            {
                                // ValueChanged event called but while setting the value in
                                // the control so not update offset with DoubleUpDown.Value.
                                ctag.UpdatingFlag = true;
                                control.Value = newValue;
                                ctag.UpdatingFlag = false;
                            }
                            else
                            {
                                ctag.UpdatingFlag = true;
                                control.Value = control.Value + newValue;
                                ctag.UpdatingFlag = false;
                            }
                        }

                        // Several targets: the delta goes to every target through
                        // UpdateMultipleTargets as one undo step.
                        if (SelectedMultipleTarget)
                        {
                            //Check the flag before allowing to set the values
                            if (b_ExecuteFlag)
                            {
                                UpdateMultipleTargets(newValue, axis);
                            }
                        }
                        else
                        {
                            UpdatePosition(false, ControlType.AllAxis);
                        }

                        // In case of local ref frame there ValueChanged event with zero value.
                        if (!SelectedMultipleTarget && CurrentReferenceFrame == ReferenceFrame.Local)
                        {
                            // The value field returns to LOCAL_REFERENCE_VALUE so the next delta
                            // in Local starts from zero.
                            ctag.UpdatingFlag = true;
                            control.Value = LOCAL_REFERENCE_VALUE;
                            ctag.UpdatingFlag = false;
                        }
                    }

                    // EditingFlag is cleared once the change has been handled, whether or not a
                    // move was sent.
                    ctag.EditingFlag = false;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Subscribe To the ProjectObjectChanged event
        /// </summary>
        private void SubscribeToProjectObject()
        {
            // Called only from Initialize, straight after an unsubscribe.
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
        }

        /// <summary>
        /// Handles the ExecutedCommand event of the UIEnvironment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DRAVEVIO.Robotics.RobotStudio.Environment.ExecutedCommandEventArgs" /> instance containing the event data.</param>
        private void UIEnvironment_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            // Select local coordinate system in UCTarget Control
            if (e.Control.Id == UIHelper.GetCmdBarLocalCoordSystem().Id)
            {
                // Mirrors the ribbon's coordinate-system commands into the combo box using the
                // PopulateCoordSystems order. Setting SelectedIndex runs
                // cbReference_SelectionChanged, which detaches this handler while it executes the
                // matching command, so the two do not call each other in a loop.
                cbReference.SelectedIndex = 0;
            }
            else if (e.Control.Id == UIHelper.GetCmdBarWorldCoordSystem().Id)
            {
                cbReference.SelectedIndex = 1;
            }
            else if (e.Control.Id == UIHelper.GetCmdBarUCSCoordSystem().Id)
            {
                cbReference.SelectedIndex = 3;
            }
            else if (e.Control.Id == UIHelper.GetCmdBarWorkObjectCoordSystem().Id)
            {
                cbReference.SelectedIndex = 2;
            }
            else if (e.Control.Id == UIHelper.GetCmdBarToolCoordSystem().Id)
            {
            }
        }

        private void UpdateMultipleTargets(double offsetValue, Position axis)
        {
            try
            {
                // The whole multi-target edit forms one undo step, and the step is closed in
                // finally even if a move throws. Each axis becomes a call with the offset on that
                // axis only; example: Oy with 10 becomes ExecuteRotation(0, 10, 0).
                PPUndo.UndoStepStart("Property", false);
                switch (axis)
                {
                    case Position.Tx:
                        ExecutePositional(offsetValue, 0, 0);
                        break;

                    case Position.Ty:
                        ExecutePositional(0, offsetValue, 0);
                        break;

                    case Position.Tz:
                        ExecutePositional(0, 0, offsetValue);
                        break;

                    case Position.Ox:
                        ExecuteRotation(offsetValue, 0, 0);
                        break;

                    case Position.Oy:
                        ExecuteRotation(0, offsetValue, 0);
                        break;

                    case Position.Oz:
                        ExecuteRotation(0, 0, offsetValue);
                        break;
                }
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }

        /// <summary>
        /// Updates the offset value.
        /// </summary>
        /// <param name="offsetctrl">The offset control.</param>
        /// <param name="control">The value control.</param>
        /// <param name="ctrlValue">The control value.</param>
        private void UpdateOffsetValue(DoubleUpDown offsetctrl, DoubleUpDown control, double ctrlValue)
        {
            // Both tags are flagged while the offset is written, so the offset handlers skip it
            // and SetLanguageSpecifcValidValue does not treat it as an edit. A null tag returns
            // quietly; a tag of another type makes the direct cast throw.
            var offsetCtrlTag = (DoubleUpDownTag)offsetctrl.Tag;
            var controlTag = (DoubleUpDownTag)control.Tag;
            if (offsetCtrlTag == null || controlTag == null)
                return;
            controlTag.UpdatingFlag = true;
            offsetCtrlTag.UpdatingFlag = true;
            offsetctrl.Value = ctrlValue;
            offsetCtrlTag.UpdatingFlag = false;
            controlTag.UpdatingFlag = false;
        }

        private void UpdateOffsetValues(Matrix4 cuurentMatrix)
        {
            // Recomputes the offsets against the matrix passed in rather than
            // currentDisplayMatrix; nothing happens before a transformation exists.
            if (targetTransformation != null)
            {
                var currentDisplayMatrixs = targetTransformation.GetOffset(CurrentReferenceFrame,
                    cuurentMatrix);

                //Update the controls
                PopulateOffset(currentDisplayMatrixs);
            }
        }

        /// <summary>
        /// Updates the position of given target based on entered values from user.
        /// </summary>
        /// <param name="value">Value for target.</param>
        /// <param name="ctrlType">Axis.</param>
        private void UpdatePosition(double value, Position ctrlType)
        {
            // Does nothing while b_ExecuteFlag is off, which is how SetDefaultValue can refill an
            // empty field without moving the target.
            if (!b_ExecuteFlag)
                return;

            var targetPositionX = 0.0;
            var targetPositionY = 0.0;
            var targetPositionZ = 0.0;
            var targetRotationX = 0.0;
            var targetRotationY = 0.0;
            var targetRotationZ = 0.0;

            switch (ctrlType)
            {
                // The changed axis takes the value passed in and the other five come from the
                // fields. Example: Tx with 1500 and 30 in numRotationZ sends translation x 1.5 m
                // and rotation z about 0.5236 rad.
                case Position.Tx:
                    targetPositionX = value;
                    targetPositionY = GetValue(numPositionY);
                    targetPositionZ = GetValue(numPositionZ);
                    targetRotationX = GetValue(numRotationX);
                    targetRotationY = GetValue(numRotationY);
                    targetRotationZ = GetValue(numRotationZ);
                    break;

                case Position.Ty:
                    targetPositionX = GetValue(numPositionX);
                    targetPositionY = value;
                    targetPositionZ = GetValue(numPositionZ);
                    targetRotationX = GetValue(numRotationX);
                    targetRotationY = GetValue(numRotationY);
                    targetRotationZ = GetValue(numRotationZ);
                    break;

                case Position.Tz:
                    targetPositionX = GetValue(numPositionX);
                    targetPositionY = GetValue(numPositionY);
                    targetPositionZ = value;
                    targetRotationX = GetValue(numRotationX);
                    targetRotationY = GetValue(numRotationY);
                    targetRotationZ = GetValue(numRotationZ);
                    break;

                case Position.Ox:
                    targetPositionX = GetValue(numPositionX);
                    targetPositionY = GetValue(numPositionY);
                    targetPositionZ = GetValue(numPositionZ);
                    targetRotationX = value;
                    targetRotationY = GetValue(numRotationY);
                    targetRotationZ = GetValue(numRotationZ);
                    break;

                case Position.Oy:
                    targetPositionX = GetValue(numPositionX);
                    targetPositionY = GetValue(numPositionY);
                    targetPositionZ = GetValue(numPositionZ);
                    targetRotationX = GetValue(numRotationX);
                    targetRotationY = value;
                    targetRotationZ = GetValue(numRotationZ);
                    break;

                case Position.Oz:
                    targetPositionX = GetValue(numPositionX);
                    targetPositionY = GetValue(numPositionY);
                    targetPositionZ = GetValue(numPositionZ);
                    targetRotationX = GetValue(numRotationX);
                    targetRotationY = GetValue(numRotationY);
                    targetRotationZ = value;
                    break;
            }

            // Out-of-range values drop the edit silently; the target and currentDisplayMatrix stay
            // as they were.
            if (!ValidateForMinMaxRange(targetPositionX, targetPositionY, targetPositionZ, targetRotationX,
                targetRotationY, targetRotationZ))
            {
                return;
            }

            var vec3Pos = new Vector3(targetPositionX / 1e3, targetPositionY / 1e3, targetPositionZ / 1e3);
            var vec3Rotation = new Vector3(Globals.DegToRad(targetRotationX), Globals.DegToRad(targetRotationY),
                Globals.DegToRad(targetRotationZ));

            //Set the current matrix
            currentDisplayMatrix.Translation = vec3Pos;
            currentDisplayMatrix.EulerZYX = vec3Rotation;
            // currentDisplayMatrix has already been updated, so offsets computed afterwards
            // through GetOffset compare against the new pose.
            targetTransformation.Execute(vec3Pos, vec3Rotation);
        }

        private void UpdatePosition(bool resetClicked, ControlType controlType)
        {
            //Check flag before updating the position
            if (!b_ExecuteFlag)
                return;

            // Sends the full pose read from the six fields, so every axis is written at once;
            // empty fields count as 0 through GetValue.
            var targetPositionX = 0.0;
            var targetPositionY = 0.0;
            var targetPositionZ = 0.0;
            var targetRotationX = 0.0;
            var targetRotationY = 0.0;
            var targetRotationZ = 0.0;

            targetPositionX = GetValue(numPositionX);
            targetPositionY = GetValue(numPositionY);
            targetPositionZ = GetValue(numPositionZ);
            targetRotationX = GetValue(numRotationX);
            targetRotationY = GetValue(numRotationY);
            targetRotationZ = GetValue(numRotationZ);

            if (!ValidateForMinMaxRange(targetPositionX, targetPositionY, targetPositionZ, targetRotationX,
                targetRotationY, targetRotationZ))
            {
                return;
            }

            var vec3Pos = new Vector3(targetPositionX / 1e3, targetPositionY / 1e3, targetPositionZ / 1e3);
            var vec3Rotation = new Vector3(Globals.DegToRad(targetRotationX), Globals.DegToRad(targetRotationY),
                Globals.DegToRad(targetRotationZ));

            //Set the current matrix
            currentDisplayMatrix.Translation = vec3Pos;
            currentDisplayMatrix.EulerZYX = vec3Rotation;
            // After a reset the frame and control type are passed to the Execute overload that
            // takes them; ordinary edits use the plain overload with position and rotation only.
            if (resetClicked)
            {
                targetTransformation.Execute(vec3Pos, vec3Rotation, CurrentReferenceFrame, controlType);
            }
            else
            {
                targetTransformation.Execute(vec3Pos, vec3Rotation);
            }
        }

        private void UpdatePosition(Matrix4 currentMatrix)
        {
            // Writes a matrix into the absolute fields, converting metres to millimetres and
            // radians to degrees, through helpers that suppress the fields' own handlers.
            UpdateTranslationValue(numPositionX, numOffsetX, LocalAxis.X, currentMatrix.Translation.x * 1e3);
            UpdateTranslationValue(numPositionY, numOffsetY, LocalAxis.Y, currentMatrix.Translation.y * 1e3);
            UpdateTranslationValue(numPositionZ, numOffsetZ, LocalAxis.Z, currentMatrix.Translation.z * 1e3);

            UpdateRotationValue(numRotationX, numRotationOffsetX, LocalAxis.X,
                Globals.RadToDeg(currentMatrix.EulerZYX.x));
            UpdateRotationValue(numRotationY, numRotationOffsetY, LocalAxis.Y,
                Globals.RadToDeg(currentMatrix.EulerZYX.y));
            UpdateRotationValue(numRotationZ, numRotationOffsetZ, LocalAxis.Z,
                Globals.RadToDeg(currentMatrix.EulerZYX.z));
        }

        private void UpdatePositionValues(RsTarget targetObj, ref Matrix4 matrix)
        {
            if (targetObj == null)
                return;
            // Computes the target's pose relative to the frame chosen in the combo box and shows
            // it. Local has no case, so nothing is shown and the out matrix is a newly constructed
            // Matrix4.
            var curMatrix = new Matrix4();
            var activeStaion = Station.ActiveStation;
            switch (CurrentReferenceFrame)
            {
                case ReferenceFrame.Global:
                    curMatrix = targetObj.Transform.GlobalMatrix;
                    UpdatePosition(curMatrix);
                    break;
                case ReferenceFrame.Workobject:
                    curMatrix = targetObj.Transform.GetRelativeTransform(targetObj.WorkObject.ObjectFrame);
                    UpdatePosition(curMatrix);
                    break;
                case ReferenceFrame.Tool:
                    curMatrix = targetObj.Transform.GetRelativeTransform(activeStaion.ActiveTask.ActiveTool.Frame);
                    UpdatePosition(curMatrix);
                    break;
                case ReferenceFrame.UCS:
                    curMatrix =
                        targetObj.Transform.GetRelativeTransform(activeStaion.UCS);
                    UpdatePosition(curMatrix);
                    break;
            }

            // The caller uses this matrix to recompute the single-target offsets.
            matrix = curMatrix;
        }

        /// <summary>
        /// Updates the target value.
        /// </summary>
        /// <param name="offsetCtrl">The offset control.</param>
        /// <param name="axis">The axis.</param>
        private void UpdateTargetValue(DoubleUpDown offsetCtrl, Position axis)
        {
            // An empty offset field sends nothing; otherwise its value is applied to all targets
            // as an offset on that axis.
            if (offsetCtrl.Value != null)
                UpdateMultipleTargets(Convert.ToDouble(offsetCtrl.Value.Value), axis);
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.I || e.Key == Key.D)
            {
                if (numOffsetX.IsKeyboardFocusWithin)
                {
                    Button btn = e.Key == Key.I ? btnTranslateXPositive : btnTranslateXNegative;
                    btnTranslateX_Click(btn, null);
                }
                else if (numOffsetY.IsKeyboardFocusWithin)
                {
                    Button btn = e.Key == Key.I ? btnTranslateYPositive : btnTranslateYNegative;
                    btnTranslateX_Click(btn, null);
                }
                else if (numOffsetZ.IsKeyboardFocusWithin)
                {
                    Button btn = e.Key == Key.I ? btnTranslateZPositive : btnTranslateZNegative;
                    btnTranslateX_Click(btn, null);
                }
                else if (numRotationOffsetX.IsKeyboardFocusWithin)
                {
                    Button btn = e.Key == Key.I ? btnRotationXPositive : btnRotationXNegative;
                    btnRotation_Click(btn, null);
                }
                else if (numRotationOffsetY.IsKeyboardFocusWithin)
                {
                    Button btn = e.Key == Key.I ? btnRotationYPositive : btnRotationYNegative;
                    btnRotation_Click(btn, null);
                }
                else if (numRotationOffsetZ.IsKeyboardFocusWithin)
                {
                    Button btn = e.Key == Key.I ? btnRotationZPositive : btnRotationZNegative;
                    btnRotation_Click(btn, null);
                }
            }
        }

        /// <summary>
        /// Validate the keyboard keys pressed. TextCompositionEventArgs combination of all the key pressed. The option of
        ///             Key eventArgs was opted out because it wasn't able to return the e.Key if it is for 
        /// </summary>
        /// <param name="e">TextCompositionEventArgs</param>
        private void ValidateInputChracter(TextCompositionEventArgs e)
        {
            try
            {
                // Blocks typed text unless its first character is a digit, or the whole text is
                // the culture's negative sign, a point or a comma. Example: "a" is blocked, while
                // "7" and "-" pass when the culture's negative sign is "-".
                if (!string.IsNullOrEmpty(e.Text) && !char.IsNumber(e.Text[0])
                    && !e.Text.Equals(ResManager.CultureInfo.NumberFormat.NegativeSign)
                    && e.Text != "." && e.Text != ",") // allow negative sign and decimal seprator
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        #region Widgets Event

        /// <summary>
        /// Selection change of combo box - _referenceCmbo
        /// This combo box is responsible for different reference frames i.e
        /// LocalCoordinates, WorldCoordinates and WorkObjectCoordinates
        /// So, these cases need to be handled here. 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void cbReference_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                const int LocalCoordinateIndex = 0, GlobalCoordinateIndex = 1, ActiveWorkObjectndex = 2,
                    UCSCoordinateIndex = 3, ActiveToolCoordSystem = 4;
                if (cbReference.SelectedItem == null)
                    return;

                // The ExecutedCommand handler is detached while the matching ribbon command runs,
                // since that handler sets SelectedIndex and would re-enter this method. It is
                // attached again below, which is also where it is first attached.
                UIEnvironment.ExecutedCommand -= UIEnvironment_ExecutedCommand;
                string cmdID = null;
                switch (cbReference.SelectedIndex)
                {
                    case LocalCoordinateIndex:
                        // Local coordinate system
                        cmdID = UIHelper.GetCmdBarLocalCoordSystem().Id;

                        // For one target the offset fields are cleared when switching to Local.
                        if (!SelectedMultipleTarget) //for single selection code
                        {
                            PopulateOffset(new Tuple<Vector3, Vector3>(new Vector3(0, 0, 0), new Vector3(0, 0, 0)));
                        }

                        break;

                    case GlobalCoordinateIndex:
                        cmdID = UIHelper.GetCmdBarWorldCoordSystem().Id;
                        break;

                    case UCSCoordinateIndex:
                        cmdID = UIHelper.GetCmdBarUCSCoordSystem().Id;
                        break;

                    case ActiveWorkObjectndex:
                        cmdID = UIHelper.GetCmdBarWorkObjectCoordSystem().Id;
                        break;
                    case ActiveToolCoordSystem:
                        break;
                }

                if (cmdID != null)
                {
                    // Without authorisation for the command only a warning is logged and the
                    // command is not run; the fields below are still refreshed for the new frame.
                    if (!UASManager.Instance.IsAuthorised(cmdID))
                    {
                        Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("RBN_DISABLEDREASON_UAS"));
                    }
                    else
                    {
                        CommandBarButton.FromID(cmdID).Execute();
                    }
                }

                UIEnvironment.ExecutedCommand += UIEnvironment_ExecutedCommand;

                if (SelectedMultipleTarget)
                {
                    UpdateMultipleOffsetValue();
                }
                else
                {
                    // The transformation switches to the new frame, and currentDisplayMatrix takes
                    // its values in that frame.
                    targetTransformation?.SetActiveTransform(CurrentReferenceFrame);

                    currentDisplayMatrix = targetTransformation.GetAllValues();

                    // In Local the absolute fields are read-only and dimmed; in the other frames
                    // they become editable with the "F" format.
                    if (CurrentReferenceFrame == ReferenceFrame.Local)
                    {
                        numPositionX.IsReadOnly = true;
                        numPositionY.IsReadOnly = true;
                        numPositionZ.IsReadOnly = true;
                        numRotationX.IsReadOnly = true;
                        numRotationY.IsReadOnly = true;
                        numRotationZ.IsReadOnly = true;
                        numPositionX.Opacity = 0.5;
                        numPositionY.Opacity = 0.5;
                        numPositionZ.Opacity = 0.5;
                        numRotationX.Opacity = 0.5;
                        numRotationY.Opacity = 0.5;
                        numRotationZ.Opacity = 0.5;
                    }
                    else
                    {
                        numPositionX.Opacity = 1;
                        numPositionY.Opacity = 1;
                        numPositionZ.Opacity = 1;
                        numRotationX.Opacity = 1;
                        numRotationY.Opacity = 1;
                        numRotationZ.Opacity = 1;
                        numPositionX.IsReadOnly = false;
                        numPositionY.IsReadOnly = false;
                        numPositionZ.IsReadOnly = false;
                        numPositionX.FormatString = "F";
                        numPositionY.FormatString = "F";
                        numPositionZ.FormatString = "F";
                        numRotationX.IsReadOnly = false;
                        numRotationX.FormatString = "F";
                        numRotationY.IsReadOnly = false;
                        numRotationY.FormatString = "F";
                        numRotationZ.IsReadOnly = false;
                        numRotationZ.FormatString = "F";
                    }

                    // PopulatePosition writes the absolute values with b_ExecuteFlag off, so
                    // nothing moves; the offsets are filled after the flag is raised again.
                    b_ExecuteFlag = false;
                    PopulatePosition();
                    b_ExecuteFlag = true;
                    PopulateOffset();
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private ReferenceFrame GetCurrentReferenceFrame(int index)
        {
            // Any index not listed, including -1 for no selection, maps to Local.
            var currentFrame = ReferenceFrame.Local;

            switch (index)
            {
                case LOCAL_COORD_SYSTEM: // Local coordinate system
                    currentFrame = ReferenceFrame.Local;
                    break;

                case WORLD_COORD_SYSTEM: //Global
                    currentFrame = ReferenceFrame.Global;
                    break;

                case ACTIVE_WORKOBJECT_COORD_SYSTEM: //Workobject
                    currentFrame = ReferenceFrame.Workobject;
                    break;

                case UCS_COORD_SYSTEM: //UCS
                    currentFrame = ReferenceFrame.UCS;
                    break;
            }

            return currentFrame;
        }
        #endregion
        #region NumericDownControl Events

        /// <summary>
        /// Handles the RequestNavigate event of the Hyperlink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            try
            {
                var hyperLink = sender as Hyperlink;
                // The hyperlink's Tag carries the associated project object; without one nothing
                // happens.
                if ((hyperLink.Tag == null)) return;

                var selectedItem = hyperLink.Tag as ProjectObject;
                // The matching entry in targetAssociations is found by UniqueId.
                var selAssociate =
                    targetAssociations.ToList()
                        .Find(x => selectedItem != null && x.Item1.UniqueId.Equals(selectedItem.UniqueId));

                if (selAssociate != null)
                {
                    if (selAssociate.Item1 is RsInstruction)
                    {
                        var instr = selAssociate.Item1 as RsInstruction;
                        // The instruction is looked up again among the target's referencing move
                        // instructions, matched by UniqueId and parent display name, and made the
                        // only selected object; the path browser is then told to update its
                        // instruction selection.
                        var targetInstructions = GetAssociatedInstructions(targets.First());
                        foreach (var movenstruction in targetInstructions)
                        {
                            if ((movenstruction != null) && movenstruction.UniqueId == instr.UniqueId &&
                                movenstruction.Parent.DisplayName == instr.Parent.DisplayName)
                            {
                                Selection.SelectedObjects.Clear();
                                Selection.SelectedObjects.Add(movenstruction);
                            }
                        }
                        UIManager.Instance.paintPathBrowser.SetInstructionSelection();
                    }
                    else if (selAssociate.Item1 is RsTarget)
                    {
                        // A linked target simply becomes the only selected object.
                        var targetLinked = selAssociate.Item1 as RsTarget;
                        Selection.SelectedObjects.Clear();
                        Selection.SelectedObjects.Add(targetLinked);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Lost focus event for numericDown control. Decission was made to add this event since
        /// Lost focus event is more generic one and will work for both and English languages
        /// There was an issue with case of  finnish language when using numericDown_ValueChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftControl_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }

                // For one target an empty value field is refilled with 0 when it loses focus.
                // SetDefaultValue keeps b_ExecuteFlag off, so the ValueChanged this raises reaches
                // UpdatePosition, which returns at once; at most the offset fields are refreshed
                // and the target does not move.
                if (sender is DoubleUpDown)
                {
                    if (!SelectedMultipleTarget)
                        SetDefaultValue(sender as DoubleUpDown);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Selection changed event for associated instruction list. This event set this selected instruction instance
        /// to property associatedinstruction which is used in case of verify.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstBoxInstructions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The list items are Tuple<ProjectObject,...>, so they are cast to that type.
                var selectedTuple =
                    lstBoxInstructions.SelectedItem as Tuple<ProjectObject, string, ImageSource>;
                if (selectedTuple != null)
                {
                    {
                        if (selectedTuple.Item1 is RsMoveInstruction)
                        {
                            var instruction = selectedTuple.Item1 as RsMoveInstruction;
                            associatedTool = instruction.GetToolArgument().Value;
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
        /// Gets the focus on doubleupdown control
        /// gets associated mathematical expression for currently focused
        /// doubleupdown control
        /// </summary>
        /// <param name="sender">doubleupdown control</param>
        /// <param name="e"></param>
        private void numPositionX_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                doubleUpDownHelperObj.SetMathExpression(sender as DoubleUpDown);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void numPositionX_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ValidateInputChracter(e);
        }

        /// <summary>
        /// Handles the ValueChanged event of the numPositionX control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}" /> instance containing the event data.</param>
        private void numPositionX_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Each value field passes its paired offset field, its group and its axis to
            // SetValueAndOffset.
            SetValueAndOffset(sender as DoubleUpDown, numOffsetX, e, ControlType.Position, Position.Tx);
        }

        /// <summary>
        /// Handles the ValueChanged event of the numPositionY control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}" /> instance containing the event data.</param>
        private void numPositionY_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SetValueAndOffset(sender as DoubleUpDown, numOffsetY, e, ControlType.Position, Position.Ty);
        }

        /// <summary>
        /// Handles the ValueChanged event of the numPositionZ control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}" /> instance containing the event data.</param>
        private void numPositionZ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SetValueAndOffset(sender as DoubleUpDown, numOffsetZ, e, ControlType.Position, Position.Tz);
        }

        /// <summary>
        /// Gets the focus on doubleupdown control
        /// gets associated mathematical expression for currently focused
        /// doubleupdown control
        /// </summary>
        /// <param name="sender">doubleupdown control</param>
        /// <param name="e"></param>
        private void numRotationX_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                doubleUpDownHelperObj.SetMathExpression(sender as DoubleUpDown);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the numRotationX control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}" /> instance containing the event data.</param>
        private void numRotationX_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SetValueAndOffset(sender as DoubleUpDown, numRotationOffsetX, e, ControlType.Rotation, Position.Ox);
        }

        /// <summary>
        /// Gets the focus on doubleupdown control
        /// gets associated mathematical expression for currently focused
        /// doubleupdown control
        /// </summary>
        /// <param name="sender">doubleupdown control</param>
        /// <param name="e"></param>
        private void numRotationY_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                doubleUpDownHelperObj.SetMathExpression(sender as DoubleUpDown);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the numRotationY control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}" /> instance containing the event data.</param>
        private void numRotationY_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SetValueAndOffset(sender as DoubleUpDown, numRotationOffsetY, e, ControlType.Rotation, Position.Oy);
        }

        /// <summary>
        /// Gets the focus on doubleupdown control
        /// gets associated mathematical expression for currently focused
        /// doubleupdown control
        /// </summary>
        /// <param name="sender">doubleupdown control</param>
        /// <param name="e"></param>
        private void numRotationZ_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                doubleUpDownHelperObj.SetMathExpression(sender as DoubleUpDown);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the numRotationZ control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}" /> instance containing the event data.</param>
        private void numRotationZ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SetValueAndOffset(sender as DoubleUpDown, numRotationOffsetZ, e, ControlType.Rotation, Position.Oz);
        }

        /// <summary>
        /// Lost focus event for numericDown control. Decission was made to add this event since
        /// Lost focus event is more generic one and will work for both and English languages
        /// There was an issue with case of  finnish language when using numericDown_ValueChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Offset_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // An emptied offset field is refilled with 0 when it loses focus. Because
                // b_ExecuteFlag is off during the write, SetLanguageSpecifcValidValue returns at
                // once, and the target keeps the position reached when the field was cleared.
                if (sender != null && sender is DoubleUpDown)
                {
                    SetDefaultValue(sender as DoubleUpDown);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        #endregion NumericDownControl Events

        #region Private Methods

        /// <summary>
        /// Populates the controls for Coordinate System like Local,World and ActiveWorkobject Coordinates.
        /// </summary>
        private void PopulateCoordSystems()
        {
            // The handler is detached while the item list is replaced and attached again before
            // SetSelectedIndex, so the swap itself does not run it but the final index change
            // does.
            cbReference.SelectionChanged -= cbReference_SelectionChanged;
            List<string> coordSystemValues = new List<string>()
            {
                ResManager.GetString("TXT_LOCAL_COORDINATE_SYSTEM"),
                ResManager.GetString("TXT_WORLD_COORDINATE_SYSTEM"),
                ResManager.GetString("TXT_ACTIVEWORKOBJECT_COORDINATE_SYSTEM"),
                ResManager.GetString("TXT_UCS_COORDINATE_SYSTEM")
            };
            cbReference.ItemsSource = coordSystemValues;
            cbReference.SelectionChanged += cbReference_SelectionChanged;
            SetSelectedIndex();
        }

        private void SetDefaultValue(DoubleUpDown control)
        {
            // The flag is lowered around the write so the ValueChanged it raises moves nothing,
            // and it is raised again whether or not the field was empty.
            b_ExecuteFlag = false;
            if (control.Value == null)
            {
                control.Value = 0.0;
            }
            b_ExecuteFlag = true;
        }


        private void SetSelectedIndex()
        {
            // Maps the station's active transform index to a combo-box index: 0 to 2 keep their
            // value, 3 becomes 1 and 4 becomes 3. Any other value leaves the selection as it was.
            switch (PaintStation.Instance.ActiveTransformIndex)
            {
                case 0:
                case 1:
                case 2:
                    cbReference.SelectedIndex = PaintStation.Instance.ActiveTransformIndex;
                    break;
                case 3:
                    cbReference.SelectedIndex = 1;
                    break;
                case 4:
                    cbReference.SelectedIndex = 3;
                    break;
            }
        }

        /// <summary>
        /// Sets the identifier.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="offsetCtrl">The offset control.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}" /> instance containing the event data.</param>
        /// <param name="type">The type.</param>
        /// <param name="updownCtrl">The updown control.</param>
        private void SetValueAndOffset(DoubleUpDown control, DoubleUpDown offsetCtrl,
            RoutedPropertyChangedEventArgs<object> e, ControlType type, Position updownCtrl)
        {
            try
            {
                // Applies an edit of an absolute value field for a single target; with several
                // targets these fields are read-only and the call returns at once.
                if (SelectedMultipleTarget)
                    return;

                if ((control == null) && (offsetCtrl == null))
                    return;

                var ctag = control.Tag as DoubleUpDownTag;
                DoubleUpDownTag offsetCtag;
                // Field going from empty to a value, outside Local and after loading: that value
                // is sent for the axis, and the offsets of the same group, translation or
                // rotation, are recomputed.
                if ((ctag != null) && (e.NewValue != null) && (e.OldValue == null))
                {
                    if (control.Value != null && IsLoaded && CurrentReferenceFrame != ReferenceFrame.Local)
                    {
                        UpdatePosition(Convert.ToDouble(control.Value), updownCtrl);
                        var offset = targetTransformation.GetOffset(CurrentReferenceFrame,
                            currentDisplayMatrix);
                        if (type == ControlType.Rotation)
                        {
                            PopulateRotationOffset(offset);
                        }
                        else
                        {
                            PopulatePositionOffset(offset);
                        }

                        return;
                    }
                }

                if (ctag != null)
                {
                    if (!ctag.UpdatingFlag)
                    {
                        // ValueChanged event is called when there is change in value.
                        if (CurrentReferenceFrame == ReferenceFrame.Local)
                        {
                            // Example in Local: typing 20 over 0 in numPositionX sends 20 for Tx,
                            // the field returns to 0, and numOffsetX goes from 5 to 25, so the
                            // offset shows the running total.
                            if (e.NewValue != null)
                            {
                                UpdatePosition(Convert.ToDouble(e.NewValue.ToString()), updownCtrl);
                            }

                            //sets the value to 0 since we are in local and the position chaanges are only the offset values
                            ctag.UpdatingFlag = true;
                            control.Value = 0.0;
                            ctag.UpdatingFlag = false;

                            // Both tags are flagged while the offset and value fields are written,
                            // so neither write re-enters numOffset_ValueChanged or this method.
                            offsetCtag = (DoubleUpDownTag)offsetCtrl.Tag;
                            if (offsetCtag != null)
                            {
                                offsetCtag.UpdatingFlag = true;
                                // Updating the offset value by the difference between the new values and
                                // the old values.
                                if ((e.OldValue != null) && (e.NewValue != null))
                                {
                                    var value = Convert.ToDouble(e.NewValue.ToString()) -
                                                Convert.ToDouble(e.OldValue.ToString());

                                    offsetCtrl.Value = offsetCtrl.Value + value;
                                }
                                ctag.UpdatingFlag = true;
                                //Clear off the value since we need only offset values
                                control.Value = 0.0;

                                offsetCtag.UpdatingFlag = false;
                                ctag.UpdatingFlag = false;
                            }
                        }
                        else
                        {
                            // Outside Local the new field value becomes the absolute coordinate,
                            // and clearing the field sends 0 for that axis. The offsets of the
                            // group are then recomputed against currentDisplayMatrix.
                            if ((e.OldValue != null) && (e.NewValue != null))
                            {
                                if (control.Value != null)
                                {
                                    UpdatePosition(Convert.ToDouble(control.Value), updownCtrl);
                                }
                            }
                            else if ((e.NewValue == null) && (e.OldValue != null))
                            {
                                UpdatePosition(0, updownCtrl);
                            }

                            var currentDisplayMatrixs = targetTransformation.GetOffset(
                                CurrentReferenceFrame,
                                currentDisplayMatrix);

                            if (type == ControlType.Rotation)
                            {
                                PopulateRotationOffset(currentDisplayMatrixs);
                            }
                            else
                            {
                                PopulatePositionOffset(currentDisplayMatrixs);
                            }
                        }
                    }

                    ctag.EditingFlag = false;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Updates the rotation value.
        /// </summary>
        /// <param name="rotationCtrl">The rotation control.</param>
        /// <param name="offsetCtrl">The offset control.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="ctrlValue">The control value.</param>
        private void UpdateRotationValue(DoubleUpDown rotationCtrl, DoubleUpDown offsetCtrl, LocalAxis axis,
            double ctrlValue)
        {
            // Both fields' flags are raised around the property write, so any ValueChanged it
            // causes is ignored by the handlers that check UpdatingFlag. With several targets
            // nothing is written.
            var rotationCtrlTag = rotationCtrl.Tag as DoubleUpDownTag;
            var offsetCtrlTag = offsetCtrl.Tag as DoubleUpDownTag;

            if (rotationCtrlTag == null || offsetCtrlTag == null)
                return;

            rotationCtrlTag.UpdatingFlag = true;
            offsetCtrlTag.UpdatingFlag = true;

            if (SelectedMultipleTarget == false)
            {
                switch (axis)
                {
                    case LocalAxis.X:
                        RotationX = ctrlValue;
                        break;

                    case LocalAxis.Y:
                        RotationY = ctrlValue;
                        break;

                    case LocalAxis.Z:
                        RotationZ = ctrlValue;
                        break;
                }
            }

            offsetCtrlTag.UpdatingFlag = false;
            rotationCtrlTag.UpdatingFlag = false;
        }

        /// <summary>
        /// Updates the translation value.
        /// </summary>
        /// <param name="positionCtrl">The position control.</param>
        /// <param name="offsetCtrl">The offset control.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="ctrlValue">The control value.</param>
        private void UpdateTranslationValue(DoubleUpDown positionCtrl, DoubleUpDown offsetCtrl, LocalAxis axis,
            double ctrlValue)
        {
            // Same pattern as UpdateRotationValue, applied to the three position properties.
            var positionCtrlTag = positionCtrl.Tag as DoubleUpDownTag;
            var offsetCtrlTag = offsetCtrl.Tag as DoubleUpDownTag;

            if (positionCtrlTag == null || offsetCtrlTag == null)
                return;

            positionCtrlTag.UpdatingFlag = true;
            offsetCtrlTag.UpdatingFlag = true;

            if (SelectedMultipleTarget == false)
            {
                switch (axis)
                {
                    case LocalAxis.X:
                        PositionX = ctrlValue;
                        break;

                    case LocalAxis.Y:
                        PositionY = ctrlValue;
                        break;

                    case LocalAxis.Z:
                        PositionZ = ctrlValue;
                        break;
                }
            }

            offsetCtrlTag.UpdatingFlag = false;
            positionCtrlTag.UpdatingFlag = false;
        }

        private static HashSet<ProjectObject> movedObjects = new HashSet<ProjectObject>();

        #endregion


    }
}
