/*
 * Backs a WPF panel that edits one set-brush action instruction: where it triggers along the
 * following move, its brush table and brush number, its applicator and its conditional parameter.
 * The constructor and RefreshUI wrap the instruction in a PaintActionInstruction and record its
 * starting coordinate on the major axis. InitializeParameters then fills the controls through
 * InitUI and attaches the station, project and brush-device handlers. Edits in the position box,
 * the offset box and the slider are written back as instruction argument strings, and
 * Project_ProjectObjectChanged mirrors argument changes back into the controls. Code-driven value
 * changes are kept from writing back by detaching a control's handler around the write, or by the
 * UpdatingFlag on a numeric box's DoubleUpDownTag.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using Xceed.Wpf.Toolkit;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for UCModifyEvent.xaml
    /// </summary>
    public partial class UCModifyEvent : UserControl, INotifyPropertyChanged
    {
        #region fields

        private string setBrushName;
        /// <summary>
        /// Text put into an empty numeric box by SetMathExpression before its value is evaluated.
        /// </summary>
        private const string DEFAULT_TEXTVALUE = "0.0";
        /// <summary>
        /// Major-axis coordinate of the instruction as read by GetInitialValues. OffsetX is derived
        /// as PositionX minus this value, and PositionX is rebuilt as this value plus OffsetX; with
        /// 500 stored here and a position of 520, the offset is 20.
        /// </summary>
        private double _initialPositionValue;
        private ObservableCollection<RefComboItem> _itemCollection;
        private double _offsetX;
        private double _offsetY;
        private double _offsetZ;
        private string _PathName;
        private double _positionX;
        private double _positionY;
        private double _positionZ;
        /// <summary>
        /// Cleared by ShowHideErrorMessage while the trigger plane is outside the path or the path
        /// start is not set, so position edits then leave the slider where it is. The warning and
        /// valid states set it again.
        /// </summary>
        private bool b_UpdateSliderValue;
        private DataTable brushValues;
        private Axis initialMajorAxis;
        /// <summary>
        /// Length quantity whose active measuring unit converts the numeric boxes between display
        /// units and SI units, and supplies the number of edit decimals.
        /// </summary>
        private RobotStudio.Quantity objQuantity;
        /// <summary>
        /// Brush taken from the active table by LoadBrushData; its Values are indexed by the
        /// channel's position in the device's channel list.
        /// </summary>
        private IBrush selectedBrush;
        /// <summary>
        /// Wrapper around the instruction under edit, replaced by RefreshUI. The edits in this
        /// panel end up in its instruction arguments.
        /// </summary>
        private PaintActionInstruction selectedSetBrush;
        /// <summary>
        /// Combo entry for an empty applicator argument: selecting it writes an empty string, and
        /// InitUI selects it when the argument is empty.
        /// </summary>
        private const string ALL_APPLICATORS = "All Applicators";
        /// <summary>
        /// Key and value in RapidSymbols for an empty conditional parameter; choosing it writes an
        /// empty string and disables the argument.
        /// </summary>
        private const string DISABLED = "Disabled";
        private const string TRUE = "TRUE";
        private const string FALSE = "FALSE";
        /// <summary>
        /// Key in RapidSymbols whose value holds free-text conditional parameters that match no
        /// known symbol. The condition combo is editable only while this entry is selected.
        /// </summary>
        private const string EXPRESSION = "<EXPRESSION>";
        private const string STR_CONDITION = "Condition";
        private const string STR_ID_LBLCHANNELNAME = "lblChannelName";
        /// <summary>
        /// Prefix of each value label's name in the channel grid; LoadBrushData appends the channel
        /// name to it.
        /// </summary>
        private const string STR_ID_TXTCHANNELVALUE = "txtChannelValue";
        private const string URI_BRUSH_TABLE = @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/BrushEditor16.png";
        private const string URI_SETBRUSH_ERROR = @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Error.png";
        private const string URI_SETBRUSH_OK = @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/OK.png";
        private const string URI_SETBRUSH_WARNING = @"pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Warning.png";
        private Style errorRefFrameStyle = new Style();
        /// <summary>
        /// Association list for the panel. InitUI puts the move that follows the set-brush here,
        /// paired with its display name led by a space and a move icon.
        /// </summary>
        private ObservableCollection<Tuple<DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction, string, ImageSource>> paintLData = new ObservableCollection<Tuple<Robotics.RobotStudio.Stations.RsInstruction, string, ImageSource>>();
        /// <summary>
        /// Conditional-parameter choices keyed by display text. LoadCondParameter rebuilds it with
        /// four fixed entries followed by the Boolean symbols the task offers.
        /// </summary>
        private Dictionary<string, string> rapidSymbols;
        private Style refFrameStyle = new Style();
        private string selectedCondText;
        private KeyValuePair<string, string> selectedCondkey;
        /// <summary>
        /// Device whose OnBrushTableChanged event was subscribed, kept so UnsubscribeEvents
        /// detaches from that same device even after the active device has changed.
        /// </summary>
        private IBrushDevice subscribedBrushDevice;

        #endregion fields

        #region Properties

        /// <summary>
        /// These three read through the active controller on each access, so they follow a device
        /// or table switch at once. With no active controller or no active device, the member
        /// access throws.
        /// </summary>
        private IBrushDevice ActiveBrushDevice { get => PaintStation.Instance.ActiveController.IPS.ActiveBrushDevice; }
        private IBrushTable ActiveBrushTable { get => PaintStation.Instance.ActiveController.IPS.ActiveBrushDevice.ActiveBrushTable; }
        private string ActiveBrushDirectory { get => PaintStation.Instance.ActiveController.IPS.ActiveBrushDevice.ActiveBrushDirectory; }
        #endregion Properties

        #region constructor

        /// <summary>
        /// Sets itself as DataContext so the XAML bindings reach the properties of this class, then
        /// builds the controls and loads the given instruction.
        /// </summary>
        public UCModifyEvent(DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction setBrush)
        {
            DataContext = this;

            // The thread culture is set before InitializeComponent, so formatting by the controls
            // created there follows the resource culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = ResManager.CultureInfo;
            InitializeComponent();
            BrushValues = new DataTable();
            _itemCollection = new ObservableCollection<RefComboItem>();
            selectedSetBrush = new PaintActionInstruction(setBrush);
            RapidSymbols = new Dictionary<string, string>();
            SelectedCondKey = new KeyValuePair<string, string>();

            objQuantity = RobotStudio.Quantity.GetBuiltinQuantity(RobotStudio.BuiltinQuantity.Length);

            // Each numeric box gets a fresh DoubleUpDownTag before any handler runs, since the
            // ValueChanged handlers, SetMathExpression and GetValidateValue cast the Tag to that
            // type.
            InitTagObject(numPositionX);
            InitTagObject(numPositionY);
            InitTagObject(numPositionZ);
            InitTagObject(numOffsetX);
            InitTagObject(numOffsetY);
            InitTagObject(numOffsetZ);

            // Reads the starting major-axis coordinate before InitializeParameters, so the offset
            // arithmetic that follows edits has its base value.
            GetInitialValues();
            // Starts as true; ShowHideErrorMessage, called within InitializeParameters, may clear
            // it again.
            b_UpdateSliderValue = true;
            InitializeParameters();
            // SetControlText reads the parent name of the wrapped instruction, so it runs after
            // selectedSetBrush has been created.
            SetControlText();
            SetButtonState();
            SetComboBoxWidth();
        }

        #endregion constructor

        #region propeties

        /// <summary>
        /// LoadBrushData empties this table on each load; the channel rows themselves are placed in
        /// grdBrushParams.
        /// </summary>
        public DataTable BrushValues
        {
            get => brushValues;
            set { brushValues = value; OnPropertyChanged("BrushValues"); }
        }

        public Style ErrorRefFrameStyle { get => errorRefFrameStyle; set => errorRefFrameStyle = value; }

        public ObservableCollection<RefComboItem> ItemCollection { get { return _itemCollection; } set { _itemCollection = value; } }

        /// <summary>
        /// Stores and notifies only when the value differs at two decimals, so setting 1.001 over
        /// 1.004 does nothing because both round to 1.0.
        /// </summary>
        public double OffsetX
        {
            get => _offsetX;
            set
            {
                if (!System.Math.Round(_offsetX, 2).Equals(System.Math.Round(value, 2)))
                {
                    _offsetX = value;
                    OnPropertyChanged("OffsetX");
                }
            }
        }

        /// <summary>
        /// Unlike OffsetX, this setter stores and notifies on every assignment.
        /// </summary>
        public double OffsetY
        {
            get => _offsetY;
            set
            {
                _offsetY = value;
                OnPropertyChanged("OffsetY");
            }
        }

        public double OffsetZ
        {
            get => _offsetZ;
            set
            {
                _offsetZ = value;
                OnPropertyChanged("OffsetZ");
            }
        }

        public ObservableCollection<Tuple<DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction, string, ImageSource>> PaintLData
        {
            get => paintLData;
            set => paintLData = value;
        }

        public string PathName { get => _PathName; set => _PathName = value; }

        /// <summary>
        /// Holds the instruction's coordinate on its major axis, whichever of X, Y or Z that is.
        /// Like OffsetX, a new value that rounds to the same two decimals, such as 250.001 over
        /// 250.004, is neither stored nor announced.
        /// </summary>
        public double PositionX
        {
            get => _positionX;
            set
            {
                if (!System.Math.Round(_positionX, 2).Equals(System.Math.Round(value, 2)))
                {
                    _positionX = value;
                    OnPropertyChanged("PositionX");
                }
            }
        }

        public double PositionY
        {
            get => _positionY;
            set
            {
                _positionY = value;
                OnPropertyChanged("PositionY");
            }
        }

        public double PositionZ
        {
            get => _positionZ;
            set
            {
                _positionZ = value;
                OnPropertyChanged("PositionZ");
            }
        }

        public Style RefFrameStyle { get => refFrameStyle; set => refFrameStyle = value; }

        /// <summary>
        /// Reassigned after each argument write so the bound title shows the instruction's new
        /// display name; the setter notifies even when the text is unchanged.
        /// </summary>
        public string SetBrushName
        {
            get => setBrushName;
            set
            {
                setBrushName = value;
                OnPropertyChanged("SetBrushName");
            }
        }

        #endregion propeties

        #region internal member methods

        /// <summary>
        /// Switches the panel to another instruction: wraps it, reads its starting coordinate and
        /// runs InitializeParameters again.
        /// </summary>
        public void RefreshUI(DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction setBrush)
        {
            selectedSetBrush = new PaintActionInstruction(setBrush);
            GetInitialValues();
            InitializeParameters();
        }

        #endregion internal member methods

        #region private member methods

        /// <summary>
        /// A changed table file only reloads the channel grid; an added or removed file first
        /// rebuilds the folder and table lists so the combo and the grid agree. Other change types
        /// are ignored.
        /// </summary>
        private void ActiveBrushDevice_OnBrushTableChanged(DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.IBrushDevice sender, DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.IBrushTable brushTable, FileChangedType changeType)
        {
            if (changeType == FileChangedType.CHANGED)
            {
                LoadBrushData();
            }
            else if (changeType == FileChangedType.ADDED || changeType == FileChangedType.REMOVED)
            {
                PopulateBrushTables();
                LoadBrushData();
            }
        }

        private void ActiveStation_ActiveTaskChanged(object sender, RobotStudio.ProjectObjectPropertyChangedEventArgs e)
        {
            // The brush properties read through the active controller, so nothing is refreshed
            // without one.
            if (PaintStation.Instance.ActiveController == null)
            {
                return;
            }

            // Rebuilds the folder and table lists for the controller of the newly active task.
            PopulateBrushTables();

            // Active table needs to be set explicitly.
            cbBrushTable.SelectedItem = ActiveBrushTable?.Name;

            // Load BrushData
            LoadBrushData();
        }

        /// <summary>
        /// Handles a click on an association link. The link's Tag carries the instruction, which is
        /// looked up in paintLData by UniqueId; the station selection is replaced by it only when
        /// it is still the move directly after this set-brush. The path browser is asked to sync
        /// its selection whenever the entry is found.
        /// </summary>
        private void Association_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            try
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction selectedItem;
                // Senders that are not a Hyperlink, or links without a Tag, are ignored.
                if (!(sender is Hyperlink hyperLink))
                {
                    return;
                }

                if (hyperLink.Tag == null)
                {
                    return;
                }

                selectedItem = hyperLink.Tag as DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction;

                var list = paintLData.ToList();
                // Find returns null when nothing matches, since the list holds Tuple references.
                var result = list.Find(x => x.Item1.UniqueId.Equals(selectedItem.UniqueId));
                if (result != null)
                {
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction instruction = result.Item1;

                    if (instruction != null)
                    {
                        // The entry is compared against the current next move after this
                        // set-brush, by UniqueId and parent display name, so an outdated entry in
                        // paintLData leaves the selection alone.
                        var nextInstruction = Helper.GetNextPaintLInstruction(selectedSetBrush.ActionInstruction);
                        if (nextInstruction != null
                            && nextInstruction.UniqueId == instruction.UniqueId
                            && nextInstruction.Parent.DisplayName == instruction.Parent.DisplayName)
                        {
                            // Clearing first makes the move the only selected object.
                            RobotStudio.Selection.SelectedObjects.Clear();
                            RobotStudio.Selection.SelectedObjects.Add(nextInstruction);
                        }

                        UIManager.Instance.paintPathBrowser.SetInstructionSelection();
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Keeps the table combo on the active table's name; with no active table the selection
        /// stays as it is.
        /// </summary>
        private void BrushDevice_ActiveBrushTablechanged(object sender, EventArgs e)
        {
            if (ActiveBrushTable != null)
            {
                cbBrushTable.SelectedItem = ActiveBrushTable.Name;
            }
        }

        /// <summary>
        /// An empty or null active directory leaves the folder combo unchanged. Setting the
        /// selection raises cbBrushFolder_SelectionChanged, which writes the directory back and
        /// relists the tables.
        /// </summary>
        private void BrushDevice_ActiveBrushFolderchanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ActiveBrushDirectory))
            {
                cbBrushFolder.SelectedItem = ActiveBrushDirectory;
            }
        }
        /// <summary>
        /// Maps a distance along the segment into a point: the direction from the first target to
        /// the second is normalised, scaled by the distance and added to the first target. With
        /// targets (0,0,0) and (0,200,0) and a value of 50 the point is (0,50,0), and
        /// UpdateSetBrush writes 50 when Y is the major axis. Fewer than two targets make the
        /// indexing throw, which is logged.
        /// </summary>
        private void CalculatePositionValue(double value)
        {
            try
            {
                if (selectedSetBrush == null)
                {
                    return;
                }

                Vector3[] targets = null;
                targets = selectedSetBrush.GetTargets();
                if (targets != null)
                {
                    var targetsVector = targets[1].Subtract(targets[0]);
                    targetsVector.Normalize();
                    var modifiedsetBrush = targets[0].Add(targetsVector.Multiply(value));
                    UpdateSetBrush(modifiedsetBrush);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Straight-line distance from the first target to the point, or 0 when there are no
        /// targets. It is on the same scale as lblMax, so UpdateSliderValue can turn it into a
        /// percentage; a point at (0,30,0) with the first target at the origin gives 30. The
        /// distance is never negative, so a point before the first target also gives a positive
        /// value.
        /// </summary>
        private double CalculateSliderValue(Vector3 pt)
        {
            double distance = 0;
            var targets = selectedSetBrush.GetTargets();
            if (targets != null)
            {
                distance = targets[0].Distance(pt);
            }

            return distance;
        }

        /// <summary>
        /// The all-applicators entry is written as an empty argument and any other entry as its own
        /// text. The argument is written, and enabled, only when the text differs, so reselecting
        /// the current value leaves the instruction untouched. A null selection throws at ToString
        /// and is only logged.
        /// </summary>
        private void cbApplicator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var data = cbApplicator.SelectedItem.ToString();
                var value = data == ALL_APPLICATORS ? string.Empty : data;

                var instrArgs = selectedSetBrush.GetInstructionArgument((int)SetBrushArgument.Applicator);
                if (instrArgs != null && !instrArgs.Value.Equals(value))
                {
                    instrArgs.Value = value;
                    instrArgs.Enabled = true;
                    SetBrushName = selectedSetBrush.ActionInstruction.DisplayName;
                }

                SetComboBoxToolTip(cbApplicator);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void cbBrushTable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SetActiveBrushTable runs before LoadBrushData, which reads ActiveBrushTable to
                // fill the grid.
                SetActiveBrushTable();

                LoadBrushData();

                SetComboBoxToolTip(cbBrushTable);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void cbCondParameter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A default pair, whose Value is null, as left by LoadCondParameter, means nothing
                // is chosen and is ignored.
                if (SelectedCondKey.Value == null)
                {
                    return;
                }

                cbCondParameter.IsEditable = SelectedCondKey.Key == EXPRESSION;
                SetCondParameterValue();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Looks up the selected key in RapidSymbols for the text to write. The disabled entry
        /// writes an empty string and disables the argument; any other entry writes its value and
        /// enables it. For the expression entry that value is whatever SelectedCondText last
        /// stored. Nothing is written when the argument already holds the text.
        /// </summary>
        private void SetCondParameterValue()
        {
            var data = RapidSymbols.FirstOrDefault(x => x.Key == SelectedCondKey.Key);
            // FirstOrDefault over a dictionary yields a default pair with a null Key when no entry
            // matches.
            if (data.Key == null)
            {
                return;
            }

            var value = data.Value == DISABLED ? string.Empty : data.Value;

            var instrArgs = selectedSetBrush.GetInstructionArgument((int)SetBrushArgument.ConditionalParam);
            if (instrArgs != null && !instrArgs.Value.Equals(value))
            {
                instrArgs.Value = value;
                if (data.Value != DISABLED)
                {
                    instrArgs.Enabled = true;
                }
                else
                {
                    instrArgs.Enabled = false;
                }
                SetBrushName = selectedSetBrush.ActionInstruction.DisplayName;
            }

            SetComboBoxToolTip(cbCondParameter);
        }

        /// <summary>
        /// Returns the text starting two characters after the first colon, dropping a "prefix: "
        /// lead, so "Error: Plane outside path" gives "Plane outside path". Without a colon IndexOf
        /// gives -1 and the text from index 1 on is returned. A colon as the final character makes
        /// Substring throw.
        /// </summary>
        private string GetErrorMessage(string str)
        {
            var position = str.IndexOf(':');
            return str.Substring(position + 2);
        }

        /// <summary>
        /// Evaluates the major-axis argument through MathExpression instead of parsing a plain
        /// number, reading argument 1, 2 or 3 for X, Y or Z. With Axis.None, or when the argument
        /// is missing, the previous _initialPositionValue is kept.
        /// </summary>
        private void GetInitialValues()
        {
            var major = selectedSetBrush.GetMajorAxis();
            initialMajorAxis = major;
            switch (major)
            {
                case Axis.X:
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsInstructionArgument instrArgs = selectedSetBrush.GetInstructionArgument(1);
                    if (instrArgs != null)
                    {
                        var mathExp = new MathExpression(instrArgs.Value);
                        _initialPositionValue = mathExp.Evaluate();
                    }
                    break;

                case Axis.Y:
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsInstructionArgument instrArgs1 = selectedSetBrush.GetInstructionArgument(2);
                    if (instrArgs1 != null)
                    {
                        var mathExp = new MathExpression(instrArgs1.Value);
                        _initialPositionValue = mathExp.Evaluate();
                    }
                    break;

                case Axis.Z:
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsInstructionArgument instrArgs2 = selectedSetBrush.GetInstructionArgument(3);
                    if (instrArgs2 != null)
                    {
                        var mathExp = new MathExpression(instrArgs2.Value);
                        _initialPositionValue = mathExp.Evaluate();
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens the brush table editor as a document window, or focuses it if a document with that
        /// id is already open. In both cases the editor is pointed at the active controller and its
        /// table. The id is the same one SetButtonState reads from the ribbon.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                {
                    return;
                }
                string documentId = "Rbn_BrushTable_Edit_ID";
                //Check if the document is already open
                if (!UIManager.Instance.DocumentService.IsDocumentOpen(documentId))
                {
                    try
                    {
                        UCBrushEditor brushEditorObj = new UCBrushEditor();
                        IPaintDocument doc = UIManager.Instance.DocumentService.CreateDocumentWindow(documentId, brushEditorObj, ResManager.GetString("BRUSHTABLE"));
                        RobotStudio.Environment.UIEnvironment.Windows.Add(doc);
                        doc.Control.BackColor = UIHelper.GetBackGroundColor();
                        UIManager.Instance.DocumentService.Documents.Add(doc);
                        // A new editor starts with nothing to save, so it is marked not dirty with
                        // its save button disabled.
                        doc.DisplayAsDirty = false;
                        brushEditorObj.SetSaveButtonState(false);
                        UIManager.Instance.DocumentService.ShowWindow(documentId);
                        brushEditorObj.SelectActiveControllerAndTable(PaintStation.Instance.ActiveController);
                    }
                    catch (Exception ex)
                    {
                        Helper.ErrorLog(ex);
                    }
                }
                else
                {
                    //set focus to existing document
                    UIManager.Instance.DocumentService.SetDocumentFocus(documentId);
                    IPaintDocument doc = UIManager.Instance.DocumentService.Documents.FirstOrDefault(x => x.Id.Equals(documentId));
                    if (doc != null)
                    {
                        if (doc.Control is UCBrushEditor brushEdit)
                        {
                            brushEdit.SelectActiveControllerAndTable(PaintStation.Instance.ActiveController);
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
        /// Resets the offset to 0 and loads the position box from the major-axis argument while
        /// both boxes have UpdatingFlag set, so their ValueChanged handlers do not write back. The
        /// finally block clears both flags on the early return and on a failure too.
        /// </summary>
        private void InitPositionPathSegment()
        {
            try
            {
                ((DoubleUpDownTag)numOffsetX.Tag).UpdatingFlag = true;
                ((DoubleUpDownTag)numPositionX.Tag).UpdatingFlag = true;
                OffsetX = 0.00;
                numOffsetX.Value = OffsetX;

                var major = selectedSetBrush.GetMajorAxis();
                DRAVEVIO.Robotics.RobotStudio.Stations.RsInstructionArgument instrArgs = selectedSetBrush.GetInstructionArgument((int)major);
                if (instrArgs == null)
                {
                    return;
                }
                switch (major)
                {
                    case Axis.X:
                        // Parsed with the invariant culture, matching how UpdateSetBrush formats
                        // the argument. Text that is not a plain number, such as a variable name,
                        // throws FormatException, which is logged and leaves PositionX as it was.
                        PositionX = double.Parse(instrArgs.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case Axis.Y:
                        PositionX = double.Parse(instrArgs.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case Axis.Z:
                        PositionX = double.Parse(instrArgs.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case Axis.None:
                        PositionX = 0;
                        break;
                }
                numPositionX.Value = PositionX;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                ((DoubleUpDownTag)numOffsetX.Tag).UpdatingFlag = false;
                ((DoubleUpDownTag)numPositionX.Tag).UpdatingFlag = false;
            }
        }

        /// <summary>
        /// Turns PositionX into a point on the segment, measures its distance from the first target
        /// and shows it as a slider percentage of lblMax, which SetSliderMinMax must already have
        /// set.
        /// </summary>
        private void InitSliderValue()
        {
            try
            {
                Vector3 pt = new Vector3();
                if (selectedSetBrush != null)
                {
                    pt = selectedSetBrush.GetSetBrushPosition(PositionX);
                    var value = CalculateSliderValue(pt);
                    UpdateSliderValue(value);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void InitTagObject(DoubleUpDown control)
        {
            if (control == null)
            {
                return;
            }
            control.Tag = new DoubleUpDownTag
            {
                MathExpressionObject = null,
                EditingFlag = false,
                UpdatingFlag = false
            };
        }

        /// <summary>
        /// Rebuilds the whole panel for selectedSetBrush. The UI handlers are detached at the start
        /// and attached again at the end, so the values set in between do not write back into the
        /// instruction.
        /// </summary>
        private void InitUI()
        {
            try
            {
                UnSubscribeUIEvent();
                PopulateBrushTables();
                PopulateRefComboBox();

                // Must run before InitSliderValue, which scales by the lblMax set here.
                SetSliderMinMax();
                refFrameStyle = this.FindResource("RefFrameStyle") as Style;
                errorRefFrameStyle = this.FindResource("ErrorRefFrameStyle") as Style;
                // A brush number that is not a plain integer, such as a variable, leaves the brush
                // number box empty.
                var brushIndex = int.TryParse(selectedSetBrush.GetBrushNumber(), out var parsedBrushIndex) ? parsedBrushIndex : (int?)null;
                var applicator = selectedSetBrush.GetApplicatorNumber();
                // LoadBrushData reads this box to pick the brush, so the box is set first.
                numBrushNumber.Value = brushIndex;
                LoadBrushData();

                // A set-brush without a major axis has no direction to move along, so the slider
                // and both position boxes are disabled.
                if (selectedSetBrush.GetMajorAxis() == Axis.None)
                {
                    slRef.IsEnabled = false;
                    numPositionX.IsEnabled = numOffsetX.IsEnabled = false;
                }
                else
                {
                    slRef.IsEnabled = true;
                    numPositionX.IsEnabled = numOffsetX.IsEnabled = true;
                }

                // The position is loaded first, since InitSliderValue derives the slider from
                // PositionX and ShowHideErrorMessage then decides whether the slider may follow
                // later edits.
                InitPositionPathSegment();
                InitSliderValue();
                ShowHideErrorMessage();

                // The applicator choices are fixed: the all-applicators entry and 1 to 4. An empty
                // applicator argument selects the all-applicators entry.
                cbApplicator.ItemsSource = new List<string> { ALL_APPLICATORS, "1", "2", "3", "4" };
                cbApplicator.SelectedItem = applicator == string.Empty ? ALL_APPLICATORS : applicator;

                // After LoadCondParameter resets RapidSymbols, the current argument is matched:
                // empty selects the disabled entry, a known symbol selects itself, and any other
                // text becomes the value of the expression entry, which is selected. For example
                // an argument "di1 AND di2" not in the list makes EXPRESSION map to that text.
                LoadCondParameter();
                var currCondParam = selectedSetBrush.GetConditionalParameter();
                if (string.IsNullOrEmpty(currCondParam))
                {
                    SelectedCondKey = RapidSymbols.FirstOrDefault(x => x.Key == DISABLED);
                }
                else if (RapidSymbols.ContainsKey(currCondParam))
                {
                    SelectedCondKey = RapidSymbols.FirstOrDefault(x => x.Key == currCondParam);
                }
                else
                {
                    RapidSymbols[EXPRESSION] = currCondParam;
                    SelectedCondKey = RapidSymbols.FirstOrDefault(x => x.Key == EXPRESSION);
                }

                // With no following move, the association list keeps its earlier contents.
                var instruction = Helper.GetNextPaintLInstruction(selectedSetBrush.ActionInstruction);
                if (instruction != null)
                {
                    paintLData.Clear();
                    BitmapSource bmpSource = UCModifyInstruction.GetImageSourceFromBitmap(Properties.RibbonImages.RsMoveInstructionL);
                    paintLData.Add(new Tuple<DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction, string, ImageSource>(instruction, " " + instruction.DisplayName, bmpSource));
                }

                SetBrushName = selectedSetBrush.ActionInstruction.DisplayName;
                // The edit-brush link is hidden while no brush table is selected.
                if (cbBrushTable.SelectedItem == null)
                {
                    txtBlkInstruction.Visibility = Visibility.Collapsed;
                }
                else
                {
                    txtBlkInstruction.Visibility = Visibility.Visible;
                }

                SetComboBoxToolTip(cbBrushTable);
                SetComboBoxToolTip(cbApplicator);
                SetComboBoxToolTip(cbCondParameter);

                SubscribeUIEvent();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public Dictionary<string, string> RapidSymbols
        {
            get => rapidSymbols;
            set
            {
                rapidSymbols = value;
                OnPropertyChanged("RapidSymbols");
            }
        }

        /// <summary>
        /// Receives the combo's text. While the expression entry is selected, the text also becomes
        /// that entry's value in RapidSymbols, which SetCondParameterValue writes when Enter is
        /// pressed; with another entry selected only the text is kept.
        /// </summary>
        public string SelectedCondText
        {
            get => selectedCondText;
            set
            {
                selectedCondText = value;
                if (SelectedCondKey.Key == EXPRESSION)
                {
                    RapidSymbols[SelectedCondKey.Key] = value;
                }

                OnPropertyChanged("SelectedCondText");
            }
        }

        public KeyValuePair<string, string> SelectedCondKey
        {
            get => selectedCondkey;
            set
            {
                selectedCondkey = value;
                OnPropertyChanged("SelectedCondKey");
            }
        }

        /// <summary>
        /// Fixed entries come first, each mapping to itself: disabled, TRUE, FALSE and the
        /// expression placeholder. Then each Boolean parameter in the instruction's description
        /// adds the symbols Helper returns for its data type. Dictionary.Add throws on a key
        /// already present, and that exception reaches the caller.
        /// </summary>
        private void LoadCondParameter()
        {
            RapidSymbols.Clear();
            RapidSymbols.Add(DISABLED, DISABLED);
            RapidSymbols.Add(TRUE, TRUE);
            RapidSymbols.Add(FALSE, FALSE);
            RapidSymbols.Add(EXPRESSION, EXPRESSION);
            // The selection is reset to a default pair, which cbCondParameter_SelectionChanged
            // ignores until a real entry is chosen.
            SelectedCondKey = new KeyValuePair<string, string>();

            if (RobotStudio.Stations.Station.ActiveStation.ActiveTask.InstructionDescriptions.TryGetInstructionDescription(selectedSetBrush.ActionInstruction.Name, out RobotStudio.Stations.RsInstructionDescription rsInstructionDesc))
            {
                foreach (RobotStudio.Stations.RsInstructionParameterGroup paramGrp in rsInstructionDesc.InstructionParameterGroups)
                {
                    foreach (RobotStudio.Stations.RsInstructionParameter rsInsParam in paramGrp.InstructionParameters)
                    {
                        if (Helper.ConvertStringToEnum(rsInsParam.DataType) == RobotStudioPaint.Common.DataType.RapidBool)
                        {
                            Helper.GetRapidSymbols(rsInsParam.DataType, selectedSetBrush.ActionInstruction).ForEach(x => { RapidSymbols.Add(x, x); });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the channel grid for the brush number in the box, within the active table.
        /// Nothing is added when there is no active table or the device has no channels. An empty
        /// box counts as brush 0, which shows the invalid-number message with an error icon instead
        /// of channels.
        /// </summary>
        private void LoadBrushData()
        {
            try
            {
                BrushValues.Rows.Clear();
                BrushValues.Columns.Clear();

                grdBrushParams.Children.Clear();

                var brushNumber = numBrushNumber.Value ?? 0;
                if (ActiveBrushTable != null && ActiveBrushDevice.Channels.Count > 0)
                {
                    // Brush numbers are 1-based: number n reads Brushes[n - 1]. With 10 brushes, 1
                    // to 10 pass; 0 or 11 go to the message branch.
                    if ((ActiveBrushTable.Brushes.Count >= brushNumber) && (brushNumber > 0))
                    {
                        selectedBrush = ActiveBrushTable.Brushes[brushNumber - 1];
                        // One grid row per channel: the channel name in column 0 and the brush
                        // value at the same index in column 1. Channels beyond the brush's value
                        // count are skipped, so with 3 channels and a brush holding 2 values only
                        // two rows are filled.
                        for (var index = 0; index < ActiveBrushDevice.Channels.Count; index++)
                        {
                            var channel = ActiveBrushDevice.Channels[index];
                            var i = ActiveBrushDevice.Channels.IndexOf(channel);
                            if (i < selectedBrush.Values.Count())
                            {
                                var val = selectedBrush.Values[i].ToString();
                                // Add channel names and their values to the bottom grid.
                                var lblBrushChannel = new Label
                                {
                                    Name = STR_ID_LBLCHANNELNAME,
                                    Content = channel.Name,
                                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                                    VerticalAlignment = System.Windows.VerticalAlignment.Top,
                                    Margin = new System.Windows.Thickness(38, -7, 0, 0)
                                };
                                // The value label's name is the fixed prefix plus the channel
                                // name, and its Tag holds the channel index.
                                var tbBrushChannelValue = new Label
                                {
                                    Name = STR_ID_TXTCHANNELVALUE + channel.Name,
                                    Content = val,
                                    Tag = i,
                                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                                    VerticalAlignment = System.Windows.VerticalAlignment.Top,
                                    Margin = new System.Windows.Thickness(20, -7, 0, 0)
                                };
                                RowDefinition row = new RowDefinition();
                                row.Height = GridLength.Auto;
                                grdBrushParams.RowDefinitions.Add(row);
                                Grid.SetRow(lblBrushChannel, index);
                                Grid.SetRow(tbBrushChannelValue, index);
                                Grid.SetColumn(lblBrushChannel, 0);
                                Grid.SetColumn(tbBrushChannelValue, 1);
                                grdBrushParams.Children.Add(lblBrushChannel);
                                grdBrushParams.Children.Add(tbBrushChannelValue);
                            }
                        }
                        // The description block is moved up when channel rows are shown and down
                        // again under the invalid-number message.
                        gdDescription.Margin = new System.Windows.Thickness(0, 5, 27, 0);
                        txtDescription.Text = selectedBrush.Description;
                    }
                    else
                    {
                        //Not a valid brush number selected
                        var brushNoMessage = new TextBlock();
                        brushNoMessage.Text = ResManager.GetString("MSG_INVALID_BRUSH_NUMBER");
                        brushNoMessage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        brushNoMessage.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        brushNoMessage.Margin = new System.Windows.Thickness(10, 5, 0, 0);

                        var tbRedImage = new System.Windows.Controls.Image();
                        tbRedImage.Source = UIHelper.GetImage(URI_SETBRUSH_ERROR);
                        tbRedImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        tbRedImage.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        tbRedImage.Width = 16;
                        tbRedImage.Margin = new System.Windows.Thickness(38, 5, 0, 0);
                        RowDefinition row = new RowDefinition();
                        row.Height = GridLength.Auto;
                        grdBrushParams.RowDefinitions.Add(row);
                        Grid.SetRow(brushNoMessage, 0);
                        Grid.SetRow(tbRedImage, 0);
                        Grid.SetColumn(brushNoMessage, 1);
                        Grid.SetColumn(tbRedImage, 0);
                        grdBrushParams.Children.Add(brushNoMessage);
                        grdBrushParams.Children.Add(tbRedImage);
                        txtDescription.Text = string.Empty;
                        gdDescription.Margin = new System.Windows.Thickness(0, 10, 27, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Refuses any typed character that is not a digit, so the minus sign and decimal
        /// separators cannot be typed into the brush number.
        /// </summary>
        private void numBrushNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (!char.IsNumber(e.Text[0]))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes the box value as text to argument 0, the brush index, then reloads the grid for
        /// the new number. An unchanged value writes nothing, so setting the box from the argument
        /// leaves the instruction alone, and a cleared box writes nothing either.
        /// </summary>
        private void numBrushNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                if (numBrushNumber.Value != null && selectedSetBrush != null)
                {
                    var instrArg = selectedSetBrush.GetInstructionArgument(0);
                    if (instrArg != null)
                    {
                        if (!instrArg.Value.Equals(numBrushNumber.Value.Value.ToString()))
                        {
                            instrArg.Value = numBrushNumber.Value.Value.ToString();
                            LoadBrushData();
                            SetBrushName = selectedSetBrush.ActionInstruction.DisplayName;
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
        /// Lets through digits, the resource culture's negative sign, "." and ","; both separators
        /// are accepted whatever the culture. Empty input is not blocked.
        /// </summary>
        private void numOffset_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Text)
                && !char.IsNumber(e.Text[0])
                && !(e.Text.Equals(ResManager.CultureInfo.NumberFormat.NegativeSign))
                && (e.Text != ".")
                && (e.Text != ","))
            {
                e.Handled = true;
            }
        }

        private void numOffsetX_GotFocus(object sender, RoutedEventArgs e)
        {
            SetMathExpression(sender as DoubleUpDown);
        }

        /// <summary>
        /// An emptied offset box is treated as 0: the offset is reset, the position rebuilt from
        /// the initial value and written to the instruction, with this box's ValueChanged handler
        /// detached meanwhile.
        /// </summary>
        private void numOffsetX_LostFocus(object sender, RoutedEventArgs e)
        {
            if (numOffsetX.Value == null)
            {
                numOffsetX.ValueChanged -= numOffsetX_ValueChanged;
                OffsetX = 0.00;
                UpdatePositionUIValue();
                UpdateValues();
                numOffsetX.ValueChanged += numOffsetX_ValueChanged;
            }
        }

        /// <summary>
        /// A user edit of the offset: the expression is validated, PositionX is rebuilt as the
        /// initial value plus OffsetX, then the point and the slider are updated. With an initial
        /// 300 and an offset of 15, the point for 315 is written. Skipped while UpdatingFlag is
        /// set, which keeps code-driven changes out.
        /// </summary>
        private void numOffsetX_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }

                DoubleUpDown numControl = sender as DoubleUpDown;

                if (numControl.Tag == null)
                {
                    return;
                }

                DoubleUpDownTag tag = numControl.Tag as DoubleUpDownTag;

                if (tag != null && e.NewValue != null)
                {
                    if (!tag.UpdatingFlag)
                    {
                        ValidateSetPositionValue(sender as DoubleUpDown);
                        UpdatePositionUIValue();
                        UpdateValues();
                    }

                    // Clearing EditingFlag makes the next focus run SetMathExpression again.
                    tag.EditingFlag = false;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void numPositionX_GotFocus(object sender, RoutedEventArgs e)
        {
            SetMathExpression(sender as DoubleUpDown);
        }

        /// <summary>
        /// A user edit of the position: after validation, UpdateValues writes the point for the new
        /// PositionX and moves the slider.
        /// </summary>
        private void numPositionX_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }

                DoubleUpDown numControl = sender as DoubleUpDown;

                if (numControl == null && numControl.Tag == null)
                {
                    return;
                }

                DoubleUpDownTag tag = numControl.Tag as DoubleUpDownTag;

                if (tag != null && e.NewValue != null)
                {
                    if (!tag.UpdatingFlag)
                    {
                        ValidateSetPositionValue(sender as DoubleUpDown);
                        UpdateValues();
                    }

                    tag.EditingFlag = false;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Fills the folder combo, shown only for IsPaintWare607 controllers, and then the table
        /// combo for the active brush device. An empty folder list is refreshed from the device
        /// once before use. With no active controller or no brush devices neither combo is touched.
        /// </summary>
        private void PopulateBrushTables()
        {
            if (PaintStation.Instance.ActiveController != null)
            {
                var controller = PaintStation.Instance.ActiveController;
                var tableNames = new List<string>();
                spBrushFolder.Visibility = controller.IsPaintWare607 ? Visibility.Visible : Visibility.Collapsed;

                if (controller.IPS.BrushDevices.Count > 0)
                {
                    if (controller.IsPaintWare607)
                    {
                        cbBrushFolder.Items.Clear();
                        if (controller.IPS.ActiveBrushDevice.SubFolders.Count <= 0)
                        {
                            controller.IPS.ActiveBrushDevice.UpdateSubFolderList();
                        }
                        // Any earlier subscription is removed first, so repeated calls keep a
                        // single handler attached.
                        BrushDevice.ActiveBrushFolderchanged -= BrushDevice_ActiveBrushFolderchanged;
                        BrushDevice.ActiveBrushFolderchanged += BrushDevice_ActiveBrushFolderchanged;
                        (cbBrushFolder.Items).AddRange(controller.IPS.ActiveBrushDevice.SubFolders.OrderBy(x => NaturalSort(x)));
                        // The device's active directory is preferred; otherwise the first folder
                        // is selected.
                        if (!string.IsNullOrEmpty(controller.IPS.ActiveBrushDevice.ActiveBrushDirectory))
                        {
                            cbBrushFolder.SelectedItem = controller.IPS.ActiveBrushDevice.ActiveBrushDirectory;
                        }
                        else if (cbBrushFolder.Items.Count>0)
                        {
                            cbBrushFolder.SelectedItem = cbBrushFolder.Items.GetItemAt(0);
                        }

                    }
                    LoadBrushTable(controller, tableNames);
                }
            }
        }

        /// <summary>
        /// Builds a sort key by left-padding each run of digits to ten characters with zeros, so
        /// numbers compare by value in a string sort: "T2" becomes "T0000000002" and "T10" becomes
        /// "T0000000010". Runs longer than ten digits are left as they are, since PadLeft never
        /// shortens.
        /// </summary>
        public string NaturalSort(string input)
        {
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /// <summary>
        /// Makes the chosen folder the device's active directory and relists the tables found
        /// there.
        /// </summary>
        private void cbBrushFolder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var controller = PaintStation.Instance.ActiveController;
            var tableNames = new List<string>();
            controller.IPS.ActiveBrushDevice.ActiveBrushDirectory = cbBrushFolder.SelectedItem as string;
            LoadBrushTable(controller, tableNames);
        }

        /// <summary>
        /// Adds the active device's table names to the given list and binds it; with no tables the
        /// list holds only the select-table prompt. The selection prefers the active table's name,
        /// then the first entry, else null, and a changed selection raises
        /// cbBrushTable_SelectionChanged.
        /// </summary>
        private void LoadBrushTable(PaintController controller, List<string> brushTables)
        {
            foreach (var brushTable in controller.IPS.ActiveBrushDevice.BrushTables)
            {
                brushTables.Add(brushTable.Name);
            }
            if (controller.IPS.ActiveBrushDevice.BrushTables.Count == 0)
            {
                brushTables.Add(ResManager.GetString("MSG_SELECT_BRUSHTABLE"));
            }

            cbBrushTable.ItemsSource = brushTables;

            cbBrushTable.SelectedItem = (ActiveBrushTable != null &&
                                            cbBrushTable.Items.Contains(ActiveBrushTable.Name)) ?
                                            ActiveBrushTable.Name : cbBrushTable.Items.Count > 0 ?
                                            cbBrushTable.Items.GetItemAt(0) : null;
        }

        /// <summary>
        /// The reference combo has a single path-segment entry with id 0.
        /// </summary>
        private void PopulateRefComboBox()
        {
            _itemCollection.Clear();
            _itemCollection.Add(new RefComboItem(ResManager.GetString("TXT_PATH_SEGMENT"), 0));
        }

        /// <summary>
        /// Tells whether showing the value at the given decimals hides digits, by comparing a
        /// rounding to that many places with one to 14 places. For 1.2345 at 2 decimals, 1.23 and
        /// 1.2345 differ, so true; 1.5 gives false. Infinity returns false, and NaN or a value too
        /// large for decimal throws on the cast, which also returns false.
        /// </summary>
        private static bool DisplayValueIsRounded(double numericValue, int numDisplayDecimals)
        {
            if (Double.IsInfinity(numericValue))
            {
                return false;
            }

            try
            {
                decimal normalDecimal = System.Math.Round((decimal)numericValue, numDisplayDecimals);

                decimal preciseDecimal = System.Math.Round((decimal)numericValue, 14);

                decimal diff = System.Math.Abs(normalDecimal - preciseDecimal);

                return Convert.ToDouble(diff) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private string GetNonEditDisplayString(double val)
        {
            string str = objQuantity.ActiveMeasuringUnit.ConvertFromSIToDisplayString(val);
            DisplayValueIsRounded(objQuantity.ActiveMeasuringUnit.ConvertFromSI(val), objQuantity.ActiveMeasuringUnit.EditDecimals);

            return str;
        }

        /// <summary>
        /// Normalises the box by a round trip through SI: the text is evaluated, converted to SI
        /// and back, and cut to the unit's edit decimals, with the result stored as the tag's
        /// MathExpressionObject. Returns true only when the box value no longer matches the stored
        /// expression string and the rebuilt expression is valid. Callers check Value for null
        /// first.
        /// </summary>
        private bool GetValidateValue(DoubleUpDown ctrlObject)
        {
            bool retValue = false;
            double value = 0;
            MathExpression mathExp;
            DoubleUpDownTag tag = (DoubleUpDownTag)ctrlObject.Tag;
            // Runs only while the tag has no stored expression, as when the box changed without
            // first receiving focus.
            if (tag.MathExpressionObject == null)
            {
                tag.UpdatingFlag = true;
                mathExp = new MathExpression(ctrlObject.Value.ToString());
                value = objQuantity.ActiveMeasuringUnit.ConvertToSI(mathExp.Evaluate());
                ctrlObject.Value = value;

                mathExp = new MathExpression(objQuantity.ActiveMeasuringUnit.ConvertFromSI(value), objQuantity.ActiveMeasuringUnit.EditDecimals);
                tag.MathExpressionObject = mathExp;

                ctrlObject.Value = Convert.ToDouble(mathExp.ExpressionString);
                tag.UpdatingFlag = false;
            }

            if (tag.MathExpressionObject.ExpressionString != ctrlObject.Value.ToString())
            {
                mathExp = new MathExpression(ctrlObject.Value.ToString());
                value = objQuantity.ActiveMeasuringUnit.ConvertToSI(mathExp.Evaluate());

                tag.UpdatingFlag = true;
                mathExp = new MathExpression(objQuantity.ActiveMeasuringUnit.ConvertFromSI(value), objQuantity.ActiveMeasuringUnit.EditDecimals);
                tag.MathExpressionObject = mathExp;
                tag.UpdatingFlag = false;

                retValue = tag.MathExpressionObject.IsValid;
            }

            return retValue;
        }

        /// <summary>
        /// On the first focus of an edit (EditingFlag clear), fills an empty box with the default
        /// text and normalises its value in the same SI round trip as GetValidateValue, storing the
        /// expression on the tag. UpdatingFlag is held meanwhile so these value writes do not reach
        /// the instruction; EditingFlag stays set until the next ValueChanged clears it.
        /// </summary>
        private void SetMathExpression(DoubleUpDown ctrlObject)
        {
            try
            {
                DoubleUpDownTag tag = (DoubleUpDownTag)ctrlObject.Tag;

                if (tag == null)
                {
                    return;
                }

                if (!tag.EditingFlag)
                {
                    tag.EditingFlag = true;
                    tag.UpdatingFlag = true;

                    if (string.IsNullOrEmpty(ctrlObject.Text))
                    {
                        ctrlObject.Text = DEFAULT_TEXTVALUE;
                    }

                    MathExpression mathExp = new MathExpression(ctrlObject.Value.ToString());
                    double value = objQuantity.ActiveMeasuringUnit.ConvertToSI(mathExp.Evaluate());
                    ctrlObject.Value = value;

                    mathExp = new MathExpression(objQuantity.ActiveMeasuringUnit.ConvertFromSI(value), objQuantity.ActiveMeasuringUnit.EditDecimals);
                    tag.MathExpressionObject = mathExp;

                    ctrlObject.Value = Convert.ToDouble(mathExp.ExpressionString);
                    tag.UpdatingFlag = false;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// An empty box is skipped. Any exception from evaluating the expression is reported to the
        /// output log as an invalid math expression instead of being thrown.
        /// </summary>
        private void ValidateSetPositionValue(DoubleUpDown ctrlObject)
        {
            try
            {
                if (ctrlObject.Value == null)
                {
                    return;
                }

                DoubleUpDownTag tag = (DoubleUpDownTag)ctrlObject.Tag;

                if (GetValidateValue(ctrlObject))
                {
                    tag.UpdatingFlag = true;
                    tag.UpdatingFlag = false;
                }
            }
            catch
            {
                Helper.OutputLog(RobotStudio.LogMessageSeverity.Error, ResManager.GetString("MSG_INVALID_MATH_EXPRESSION"));
            }
        }

        /// <summary>
        /// A change to one of this instruction's arguments (the changed object's parent is a valid
        /// set-brush with the same UniqueId) is matched to a SetBrushArgument by display name and
        /// mirrored into the matching control, with that control's handler detached. A change to
        /// the instruction object itself only refreshes the validity message.
        /// </summary>
        private void Project_ProjectObjectChanged(object sender, RobotStudio.ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject.Parent is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction actInstruction;
                actInstruction = e.ChangedObject.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction;
                if (!Helper.IsValidSetbrush(actInstruction) || actInstruction.UniqueId != selectedSetBrush.ActionInstruction.UniqueId)
                {
                    return;
                }
                SetBrushArgument sBarg;
                // Arguments whose display name does not parse as a SetBrushArgument member are
                // ignored.
                if (!Enum.TryParse(e.ChangedObject.DisplayName, out sBarg))
                {
                    return;
                }
                switch (sBarg)
                {
                    case SetBrushArgument.X:
                    case SetBrushArgument.Y:
                    case SetBrushArgument.Z:
                        // Only the major-axis argument is read, whichever of X, Y or Z changed.
                        // With Axis.None the value stays NaN and nothing is updated.
                        double changedValue = double.NaN;
                        var major = selectedSetBrush.GetMajorAxis();
                        if (major == Axis.X)
                        {
                            double.TryParse(selectedSetBrush.GetInstructionArgument((int)SetBrushArgument.X).Value, System.Globalization.NumberStyles.Float,
                                System.Globalization.CultureInfo.InvariantCulture, out changedValue);
                        }
                        else if (major == Axis.Y)
                        {
                            double.TryParse(selectedSetBrush.GetInstructionArgument((int)SetBrushArgument.Y).Value, System.Globalization.NumberStyles.Float,
                                System.Globalization.CultureInfo.InvariantCulture, out changedValue);
                        }
                        else if (major == Axis.Z)
                        {
                            double.TryParse(selectedSetBrush.GetInstructionArgument((int)SetBrushArgument.Z).Value, System.Globalization.NumberStyles.Float,
                                System.Globalization.CultureInfo.InvariantCulture, out changedValue);
                        }
                        if (!double.IsNaN(changedValue))
                        {
                            if (selectedSetBrush == null)
                            {
                                return;
                            }
                            // The offset is recomputed from the new position, and
                            // ShowHideErrorMessage runs before the b_UpdateSliderValue check, so a
                            // trigger plane that has just moved outside the path keeps the slider
                            // from moving.
                            numPositionX.ValueChanged -= numPositionX_ValueChanged;
                            PositionX = changedValue;
                            Vector3 pt = selectedSetBrush.GetSetBrushPosition(PositionX);
                            UpdateOffsetValue();
                            ShowHideErrorMessage();
                            if (b_UpdateSliderValue)
                            {
                                var value = CalculateSliderValue(pt);
                                slRef.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
                                UpdateSliderValue(value);
                                slRef.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
                            }
                            numPositionX.ValueChanged += numPositionX_ValueChanged;
                        }
                        break;

                    case SetBrushArgument.BrushIndex:
                        numBrushNumber.ValueChanged -= numBrushNumber_ValueChanged;
                        // An argument that holds an expression rather than a plain integer leaves
                        // the brush number box empty.
                        numBrushNumber.Value = int.TryParse(selectedSetBrush.GetInstructionArgument((int)SetBrushArgument.BrushIndex).Value, out var changedBrushIndex) ? changedBrushIndex : (int?)null;
                        LoadBrushData();
                        numBrushNumber.ValueChanged += numBrushNumber_ValueChanged;
                        break;

                    case SetBrushArgument.Applicator:
                        cbApplicator.SelectionChanged -= cbApplicator_SelectionChanged;
                        // The raw argument text is selected with the handler detached, so this
                        // does not write back.
                        cbApplicator.SelectedItem = selectedSetBrush.GetApplicatorNumber();
                        cbApplicator.SelectionChanged += cbApplicator_SelectionChanged;
                        SetComboBoxToolTip(cbApplicator);
                        break;

                    case SetBrushArgument.ConditionalParam:
                        cbCondParameter.SelectionChanged -= cbCondParameter_SelectionChanged;
                        // The raw parameter string is mapped to its KeyValuePair entry in
                        // RapidSymbols, as in InitUI.
                        var condParam = selectedSetBrush.GetConditionalParameter();
                        if (string.IsNullOrEmpty(condParam))
                        {
                            condParam = DISABLED;
                        }
                        else if (!RapidSymbols.ContainsKey(condParam))
                        {
                            RapidSymbols[EXPRESSION] = condParam;
                            condParam = EXPRESSION;
                        }
                        SelectedCondKey = RapidSymbols.FirstOrDefault(x => x.Key == condParam);
                        cbCondParameter.SelectionChanged += cbCondParameter_SelectionChanged;
                        SetComboBoxToolTip(cbCondParameter);
                        break;
                }
                // The title is refreshed after any argument change, including names that matched
                // no case.
                SetBrushName = selectedSetBrush.ActionInstruction.DisplayName;
            }
            else if (e.ChangedObject is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
            {
                ShowHideErrorMessage();
            }
        }

        /// <summary>
        /// Makes the device table whose name equals the combo text active; no match, as with the
        /// prompt entry or no selection, leaves the active table as it was. The ribbon's table
        /// combo is then set to the item with the same text, or to null when none has it.
        /// </summary>
        private void SetActiveBrushTable()
        {
            var controller = PaintStation.Instance.ActiveController;
            var selectedBrushTableName = cbBrushTable.SelectedItem != null ? cbBrushTable.SelectedItem.ToString() : string.Empty;
            foreach (var brushTable in controller.IPS.ActiveBrushDevice.BrushTables)
            {
                if (brushTable.Name == selectedBrushTableName)
                {
                    controller.IPS.ActiveBrushDevice.ActiveBrushTable = brushTable;
                    break;
                }
            }

            // Set active Brush Table
            var comboBoxItem = RobotStudio.Environment.CommandBarComboBox.FromID("BrushTables");
            if (comboBoxItem != null)
            {
                comboBoxItem.SelectedItem = comboBoxItem.Items.FirstOrDefault(item => item.Text == selectedBrushTableName);
            }
        }

        /// <summary>
        /// The edit-brush link is enabled exactly when the ribbon's brush table edit command is
        /// enabled.
        /// </summary>
        private void SetButtonState()
        {
            var cmditem = RobotStudio.Environment.CommandBarButton.FromID("Rbn_BrushTable_Edit_ID");
            txtBlkInstruction.IsEnabled = cmditem.IsEnabled;
        }

        private void SetComboBoxToolTip(ComboBox control)
        {
            try
            {
                control.ToolTip = control == cbCondParameter ? (SelectedCondText == null ? string.Empty : SelectedCondText) : (control.SelectedItem == null ? string.Empty : control.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Width is 7 units per character of the select-table prompt, so a 20-character prompt
        /// gives 140. The table and applicator combos are fixed at that width, while the condition
        /// combo only gets it as its starting width.
        /// </summary>
        private void SetComboBoxWidth()
        {
            var width = ResManager.GetString("MSG_SELECT_BRUSHTABLE").Length * 7;
            cbBrushTable.MinWidth = width;
            cbBrushTable.Width = width;
            cbBrushTable.MaxWidth = width;

            cbApplicator.Width = width;
            cbApplicator.MaxWidth = width;
            cbApplicator.MinWidth = width;
            cbApplicator.Margin = new Thickness(23, 0, 0, 0);

            cbCondParameter.Width = width;
            cbCondParameter.Margin = new Thickness(23, 0, 0, 0);
        }

        private void SetControlText()
        {
            lblPositionHeader.Content = ResManager.GetString("POSITION_TEXT");
            lblOffsetHeader.Content = ResManager.GetString("OFFSET_TEXT");
            expBrush.Header = ResManager.GetString("BRUSH_HEADER_TEXT");
            lblBrushTable.Content = ResManager.GetString("TXT_BRUSHTABLE");
            lblBrushNumber.Content = ResManager.GetString("TXT_BRUSHNUMBER");
            expMisc.Header = ResManager.GetString("ADVANCED_HEADER_TEXT");
            lblApplicator.Content = ResManager.GetString("APPLICATOR_TEXT");
            lblCondParameter.Content = ResManager.GetString("CONDITIONAL_PARAMETER_TEXT");
            expAssociations.Header = ResManager.GetString("ASSOCIATIONS_HEADER_TEXT");

            // The path line names the parent of the instruction's project object.
            tbPath.Text = string.Format(ResManager.GetString("TXT_PATH"), selectedSetBrush.ProjectObject.Parent.Name);

            lblBrushParameters.Text = ResManager.GetString("LBL_BRUSH_PARAMETERS");
            // This second assignment is the header that remains on expBrush.
            expBrush.Header = ResManager.GetString("BRUSH_DETAILS_HEADER_TEXT");
            tbDescription.Text = ResManager.GetString("TXT_DESCRIPTION");
            tbEditBrush.Text = ResManager.GetString("TXT_EDITBRUSH");

            this.Background = UIHelper.GetRSBackGroundColor();
        }

        private void SetErrorIcon(ErrorCodes errorCode)
        {
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            if (errorCode == ErrorCodes.SUCCESS || errorCode == ErrorCodes.VALIDTARGETPOINT)
            {
                bitmap.UriSource = new Uri(URI_SETBRUSH_OK);
            }
            else if (errorCode == ErrorCodes.PAINT_OUTSIDE_PATH)
            {
                bitmap.UriSource = new Uri(URI_SETBRUSH_ERROR);
            }
            else
            {
                bitmap.UriSource = new Uri(URI_SETBRUSH_WARNING);
            }
            bitmap.EndInit();

        }

        /// <summary>
        /// The slider's value is treated as a percentage from 0 to 100, while lblMax shows the
        /// segment length between the two targets truncated to a whole number; slRef_ValueChanged
        /// and UpdateSliderValue read it back to scale. Targets 250.8 apart show 250.
        /// </summary>
        private void SetSliderMinMax()
        {
            try
            {
                if (selectedSetBrush == null)
                {
                    return;
                }
                Vector3[] targets = null;
                targets = selectedSetBrush.GetTargets();
                if (targets != null)
                {
                    var distance = targets[0].Distance(targets[1]);
                    lblMin.Content = "0";
                    lblMax.Content = ((int)distance).ToString();
                    slRef.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
                    // Reset to 0 with the handler detached so the reset does not move the
                    // instruction.
                    slRef.Value = 0;
                    slRef.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Picks the message by priority: outside-path or start-not-set shows the outside-path
        /// error text and stops slider updates, inside-zone shows a warning and allows them, and
        /// None hides the panel. Both error flags show the same outside-path message.
        /// </summary>
        private void ShowHideErrorMessage()
        {
            var actionInstruction = selectedSetBrush.ActionInstruction;
            if (actionInstruction.TrigValidity.HasFlag(RobotStudio.Stations.TrigValidity.TrigPlaneOutsidePath) ||
                actionInstruction.TrigValidity.HasFlag(RobotStudio.Stations.TrigValidity.PaintPathStartNotSet))
            {
                spError.Visibility = Visibility.Visible;
                imErrorImage.Source = UIHelper.GetImage(URI_SETBRUSH_ERROR);
                tbErrorMsg.Text = GetErrorMessage(ResManager.GetString("TrigPlaneOutsidePath"));
                b_UpdateSliderValue = false;
            }
            else if (actionInstruction.TrigValidity.HasFlag(RobotStudio.Stations.TrigValidity.TrigPlaneInsideZone))
            {
                spError.Visibility = Visibility.Visible;
                imErrorImage.Source = UIHelper.GetImage(URI_SETBRUSH_WARNING);
                tbErrorMsg.Text = GetErrorMessage(ResManager.GetString("TrigPlaneInsideZone"));
                b_UpdateSliderValue = true;
            }
            else if (actionInstruction.TrigValidity.HasFlag(RobotStudio.Stations.TrigValidity.None))
            {
                spError.Visibility = Visibility.Collapsed;
                b_UpdateSliderValue = true;
            }
        }

        /// <summary>
        /// Converts the slider percentage back to a distance along the segment: value / 100 times
        /// lblMax, rounded to two places. Slider 25 on a segment shown as 200 gives 50, which
        /// CalculatePositionValue places 50 units from the first target.
        /// </summary>
        private void slRef_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double max = Convert.ToDouble(lblMax.Content.ToString());
            double value;
            value = (slRef.Value / 100) * max;
            CalculatePositionValue(System.Math.Round(value, 2));
        }

        /// <summary>
        /// Attaches the brush, task and project handlers and remembers the device in
        /// subscribedBrushDevice for UnsubscribeEvents. It needs an active controller and an active
        /// station.
        /// </summary>
        private void SubscribeToEvents()
        {
            BrushDevice.ActiveBrushTablechanged += BrushDevice_ActiveBrushTablechanged;
            subscribedBrushDevice = PaintStation.Instance.ActiveController.IPS.ActiveBrushDevice;
            subscribedBrushDevice.OnBrushTableChanged += ActiveBrushDevice_OnBrushTableChanged;
            RobotStudio.Stations.Station.ActiveStation.ActiveTaskChanged += ActiveStation_ActiveTaskChanged;
            RobotStudio.ProjectObject.ProjectObjectChanged += Project_ProjectObjectChanged;
        }

        private void SubscribeUIEvent()
        {
            numPositionX.ValueChanged += new RoutedPropertyChangedEventHandler<object>(numPositionX_ValueChanged);
            numOffsetX.ValueChanged += new RoutedPropertyChangedEventHandler<object>(numOffsetX_ValueChanged);
            slRef.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
            numPositionX.GotFocus += numPositionX_GotFocus;
            numOffsetX.GotFocus += new RoutedEventHandler(numOffsetX_GotFocus);
            numOffsetX.LostFocus += new RoutedEventHandler(numOffsetX_LostFocus);
        }

        /// <summary>
        /// Removing a delegate that is not attached does nothing, so InitUI can call this before
        /// anything has been attached.
        /// </summary>
        private void UnSubscribeUIEvent()
        {
            numPositionX.ValueChanged -= new RoutedPropertyChangedEventHandler<object>(numPositionX_ValueChanged);
            numOffsetX.ValueChanged -= new RoutedPropertyChangedEventHandler<object>(numOffsetX_ValueChanged);
            slRef.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
            numPositionX.GotFocus -= new RoutedEventHandler(numPositionX_GotFocus);
            numOffsetX.GotFocus -= new RoutedEventHandler(numOffsetX_GotFocus);
            numOffsetX.LostFocus -= new RoutedEventHandler(numOffsetX_LostFocus);
        }

        /// <summary>
        /// Offset is position minus the initial coordinate: 320 against 300 gives 20.
        /// </summary>
        private void UpdateOffsetValue()
        {
            numOffsetX.ValueChanged -= numOffsetX_ValueChanged;
            OffsetX = PositionX - _initialPositionValue;
            numOffsetX.ValueChanged += numOffsetX_ValueChanged;
        }

        /// <summary>
        /// Rebuilds the position as the initial coordinate plus the offset, 300 + 20 giving 320;
        /// with Axis.None PositionX is left as it is.
        /// </summary>
        private void UpdatePositionUIValue()
        {
            try
            {
                numPositionX.ValueChanged -= numPositionX_ValueChanged;
                numOffsetX.ValueChanged -= numOffsetX_ValueChanged;
                var major = selectedSetBrush.GetMajorAxis();
                switch (major)
                {
                    case Axis.X:
                        PositionX = _initialPositionValue + OffsetX;
                        break;

                    case Axis.Y:
                        PositionX = _initialPositionValue + OffsetX;
                        break;

                    case Axis.Z:
                        PositionX = _initialPositionValue + OffsetX;
                        break;
                }

                numPositionX.ValueChanged += numPositionX_ValueChanged;
                numOffsetX.ValueChanged += numOffsetX_ValueChanged;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void UpdatePositionUIValue(Vector3 modifiedsetBrush)
        {
            try
            {
                numPositionX.ValueChanged -= numPositionX_ValueChanged;
                numOffsetX.ValueChanged -= numOffsetX_ValueChanged;
                var major = selectedSetBrush.GetMajorAxis();
                switch (major)
                {
                    case Axis.X:
                        PositionX = modifiedsetBrush.x;
                        break;

                    case Axis.Y:
                        PositionX = modifiedsetBrush.x;
                        break;

                    case Axis.Z:
                        PositionX = modifiedsetBrush.x;
                        break;
                }
                OffsetX = PositionX - _initialPositionValue;
                numPositionX.ValueChanged += numPositionX_ValueChanged;
                numOffsetX.ValueChanged += numOffsetX_ValueChanged;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes the point's coordinate on the major axis, rounded to two places and formatted
        /// with the invariant culture so InitPositionPathSegment can parse it back: 123.456 becomes
        /// "123.46". With Axis.None no value is written.
        /// </summary>
        private void UpdateSetBrush(Vector3 modifiedsetBrush)
        {
            try
            {
                var major = selectedSetBrush.GetMajorAxis();
                DRAVEVIO.Robotics.RobotStudio.Stations.RsInstructionArgument instrArgs = selectedSetBrush.GetInstructionArgument((int)major);
                if (instrArgs == null)
                {
                    return;
                }

                switch (major)
                {
                    case Axis.X:
                        instrArgs.Value = System.Math.Round(modifiedsetBrush.x, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case Axis.Y:
                        instrArgs.Value = System.Math.Round(modifiedsetBrush.y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case Axis.Z:
                        instrArgs.Value = System.Math.Round(modifiedsetBrush.z, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
                SetBrushName = selectedSetBrush.ActionInstruction.DisplayName;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes the same rounded, invariant major-axis coordinate as UpdateSetBrush, but without
        /// its exception handling, so a failure reaches the caller.
        /// </summary>
        private void UpdateSetBrushValue(Vector3 pt)
        {
            if (selectedSetBrush == null)
            {
                return;
            }
            DRAVEVIO.Robotics.RobotStudio.Stations.RsInstructionArgument instrArgs = selectedSetBrush.GetInstructionArgument((int)selectedSetBrush.GetMajorAxis());
            if (instrArgs == null)
            {
                return;
            }
            var major = selectedSetBrush.GetMajorAxis();
            switch (major)
            {
                case Axis.X:
                    instrArgs.Value = System.Math.Round(pt.x, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case Axis.Y:
                    instrArgs.Value = System.Math.Round(pt.y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case Axis.Z:
                    instrArgs.Value = System.Math.Round(pt.z, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
            }

            SetBrushName = selectedSetBrush.ActionInstruction.DisplayName;
        }

        /// <summary>
        /// Turns a distance into a slider percentage of the rounded lblMax, so 50 of 200 gives 25.
        /// When lblMax is 0 the division gives Infinity, which clamps to 100, or NaN for a distance
        /// of 0, which leaves the slider as it is.
        /// </summary>
        private void UpdateSliderValue(double value)
        {
            if (lblMax.Content != null)
            {
                var max = System.Math.Round(Convert.ToDouble(lblMax.Content));
                double currentValue = value / max * 100;
                ValidateSliderValue(slRef, currentValue);
            }
        }

        /// <summary>
        /// Write path for the numeric boxes: PositionX becomes a point on the segment, its
        /// major-axis coordinate is written to the instruction, and the slider follows unless
        /// b_UpdateSliderValue is cleared.
        /// </summary>
        private void UpdateValues()
        {
            if (selectedSetBrush == null)
            {
                return;
            }
            Vector3 pt = selectedSetBrush.GetSetBrushPosition(PositionX);
            UpdateSetBrushValue(pt);

            if (b_UpdateSliderValue)
            {
                var value = CalculateSliderValue(pt);
                slRef.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
                UpdateSliderValue(value);
                slRef.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
            }
        }

        private void Validate()
        {
            var errorCode = selectedSetBrush.ValidateEvent();
            selectedSetBrush.GetComputedMajorAxis(selectedSetBrush.ActionInstruction);
            SetErrorIcon(errorCode);
        }

        /// <summary>
        /// Clamps to 0 to 100 after rounding to two places, so 103.7 gives 100, -4 gives 0 and
        /// 33.3333 gives 33.33. NaN fails every comparison and leaves the value unchanged.
        /// slRef_ValueChanged is detached meanwhile so the change does not feed back into the
        /// instruction.
        /// </summary>
        private void ValidateSliderValue(Slider control, double currentValue)
        {
            slRef.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
            if (System.Math.Round(currentValue, 2) < 0)
            {
                control.Value = 0;
            }
            else if (System.Math.Round(currentValue, 2) > 100)
            {
                control.Value = 100;
            }
            else if (System.Math.Round(currentValue, 2) >= 0 && System.Math.Round(currentValue, 2) <= 100)
            {
                control.Value = System.Math.Round(currentValue, 2);
            }

            slRef.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slRef_ValueChanged);
        }

        /// <summary>
        /// InitUI fills the controls before SubscribeToEvents attaches the outside handlers. InitUI
        /// logs its own exceptions, so subscription follows even after a failed fill.
        /// </summary>
        internal void InitializeParameters()
        {
            try
            {
                InitUI();
                SubscribeToEvents();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Detaches the handlers added by SubscribeToEvents, PopulateBrushTables and
        /// SubscribeUIEvent. The task handler is removed only while a station is active.
        /// </summary>
        internal void UnsubscribeEvents()
        {
            BrushDevice.ActiveBrushTablechanged -= BrushDevice_ActiveBrushTablechanged;
            BrushDevice.ActiveBrushFolderchanged -= BrushDevice_ActiveBrushFolderchanged;
            if (subscribedBrushDevice != null)
            {
                // The brush-device handler is removed from the device it was attached to.
                subscribedBrushDevice.OnBrushTableChanged -= ActiveBrushDevice_OnBrushTableChanged;
                subscribedBrushDevice = null;
            }
            if (RobotStudio.Stations.Station.ActiveStation != null)
            {
                RobotStudio.Stations.Station.ActiveStation.ActiveTaskChanged -= ActiveStation_ActiveTaskChanged;
            }
            RobotStudio.ProjectObject.ProjectObjectChanged -= Project_ProjectObjectChanged;
            UnSubscribeUIEvent();
        }
        #endregion private member methods

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters pass their names explicitly; the caller-name default applies only when no name
        /// is given.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Enter commits typed expression text: SetCondParameterValue runs inside a single undo
        /// step, so the write can be undone as one unit. The live keyboard state is checked instead
        /// of the event's key.
        /// </summary>
        private void cbCondParameter_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Return))
            {
                RobotStudio.Project.UndoContext.BeginUndoStep("EDIT INSTRUCTION");
                SetCondParameterValue();
                RobotStudio.Project.UndoContext.EndUndoStep();
            }
        }

        private enum DirectionSequence
        {
            POSITIVE,
            NEGATIVE,
        }
    }
}
