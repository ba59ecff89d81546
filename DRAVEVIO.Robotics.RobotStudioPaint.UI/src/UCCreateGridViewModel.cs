/*
 * Tracks which parts the user has selected in the active station and builds or removes a
 * clipping-curve grid over them. Selection add and remove events are turned into a list of unique
 * owning-part names, whether the user picked a part, a face or a body. Apply opens an undo step,
 * clears any earlier grid and shows a modal progress window that is given this view model. DoWork
 * builds the grid through ClippingCurveGrids and keeps the created groups in lstGCGAlongXYZ, which
 * ClearGrid later removes. Apply must run before DoWork or Cancel, because it creates the
 * cancellation token source they both use.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;


namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// ViewModel Class for UC_Create_Grid 
    /// </summary>
    /// 
    public class UCCreateGridViewModel : ViewBase, ICrudOperation
    {

        #region Constuctor
        /// <summary>
        /// Initialize runs first, so the edge setters call ChangeGridVisibility and show any grid
        /// groups in the station whose names match.
        /// </summary>
        public UCCreateGridViewModel()
        {
            //Initialize all the property here
            Initialize();

            UnSubscribe();
            _progressReport = string.Empty;

            Selection.SelectedObjects.ObjectAdded += SelectedObjects_ObjectAdded;
            Selection.SelectedObjects.ObjectRemoved += SelectedObjects_ObjectRemoved;
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
            // Object selection mode makes clicks in the graphics view select whole objects.
            if (GraphicControl.ActiveGraphicControl != null && GraphicControl.ActiveGraphicControl.Picker != null)
            {
                Picker picker = GraphicControl.ActiveGraphicControl.Picker;
                picker.SelectionMode = SelectionModes.Object;
            }
        }

        #endregion


        #region Methods
        /// <summary>
        /// Subscribed the ProjectObjectChanged event to instance the ClearGrid()
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            // Only a Mapping change clears the grid, and only while the painting ribbon tab is
            // null.
            if (e.ChangeType == ProjectObjectChangeType.Mapping)
            {
                if (UIManager.Instance.TabPaintingPP.RibbonTabPainting is null)
                {
                    ClearGrid();
                }
            }
        }

        /// <summary>
        /// Turns each newly selected object into the name of the part that owns it and adds that
        /// name once. For example, selecting a part and then one of its faces leaves a single
        /// entry.
        /// </summary>
        private void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
            ProjectObject selectionObj = e.SelectionObject as ProjectObject;

            if (selectionObj is Part part)
            {
                if (!SelectionPartsList.Contains(part.Name))
                {
                    SelectionPartsList.Add(part.Name);
                }
            }

            if (selectionObj is Face face)
            {
                // The owning part of a face is taken as its third ancestor.
                if (!SelectionPartsList.Contains(face.Parent.Parent.Parent.Name))
                {
                    SelectionPartsList.Add(face.Parent.Parent.Parent.Name);
                }
            }

            if (selectionObj is Body body)
            {
                // The owning part of a body is taken as its direct parent.
                if (!SelectionPartsList.Contains(body.Parent.Name))
                {
                    SelectionPartsList.Add(body.Parent.Name);
                }
            }
        }


        /// <summary>
        /// Deselecting a part or a body removes its name at once. Only deselecting a face checks
        /// IsPartStillSelected first.
        /// </summary>
        private void SelectedObjects_ObjectRemoved(object sender, SelectionEventArgs e)
        {
            ProjectObject selectionObj = e.SelectionObject as ProjectObject;

            if (selectionObj is Part part)
            {
                if (SelectionPartsList.Contains(part.Name))
                {
                    SelectionPartsList.Remove(part.Name);
                }
            }

            if (selectionObj is Face face)
            {
                // Names are shared between part, face and body selections. Deselecting a face of
                // a part removes that part's name only when nothing else of it is still selected.
                if (SelectionPartsList.Contains(face.Parent.Parent.Parent.Name) && !IsPartStillSelected(face.Parent.Parent.Parent.Name, face))
                {
                    SelectionPartsList.Remove(face.Parent.Parent.Parent.Name);
                }
            }

            if (selectionObj is Body body)
            {
                if (SelectionPartsList.Contains(body.Parent.Name))
                {
                    SelectionPartsList.Remove(body.Parent.Name);
                }
            }
        }

        /// <summary>
        /// Scans the current station selection for anything else that maps to partName. The removed
        /// object is skipped by reference in case it is still in the collection when the event
        /// fires.
        /// </summary>
        private bool IsPartStillSelected(string partName, ProjectObject removed)
        {
            foreach (var obj in Selection.SelectedObjects)
            {
                if (ReferenceEquals(obj, removed)) continue;
                if (obj is Part p && p.Name == partName) return true;
                if (obj is Face f && f.Parent.Parent.Parent.Name == partName) return true;
                if (obj is Body b && b.Parent.Name == partName) return true;
            }
            return false;
        }

        /// <summary>
        /// Initialize all parameters when UI is loaded
        /// </summary>
        private void Initialize()
        {
            // _pitch is static, so this reset to 100 changes the pitch for every instance.
            pitch = 100;
            xRotationAngleInt = 0;
            yRotationAngleInt = 0;
            zRotationAngleInt = 0;
            LongEdge = true;
            MiddleEdge = true;
            ShortEdge = true;
        }

        /// <summary>
        /// Method to clear all Clipping Curve Grids Group from Station GraphicComponent
        /// </summary>

        public void ClearGrid()
        {
            try
            {
                // The clear is recorded as its own undo step, which can sit inside the step Apply
                // has already opened.
                PPUndo.UndoStepStart("Clear Grid", false);

                foreach (GraphicComponentGroup gCG in lstGCGAlongXYZ)
                {
                    // Null entries are skipped. Only groups this view model created are removed,
                    // not other groups with matching names.
                    if(gCG!=null)
                    ((Station)Project.ActiveProject).GraphicComponents.Remove(gCG);
                }
                // Emptying the list means a second call removes nothing.
                lstGCGAlongXYZ.Clear();

                // isGridCreated makes sure "Grid Cleared" is logged once per built grid, not on
                // every call.
                if (gridObj != null && gridObj.isGridCreated)
                {
                    Helper.OutputLog(LogMessageSeverity.Information, "Grid Cleared");
                    gridObj.isGridCreated = false;
                }
            }
            catch (Exception ex)
            {
                Helper.OutputLog(LogMessageSeverity.Error, ex.Message);
                PPUndo.UndoStepRollback();
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
        }



        

        /// <summary>
        /// To unsubscribed events
        /// </summary>
        public void UnSubscribe()
        {
            Selection.SelectedObjects.ObjectAdded -= SelectedObjects_ObjectAdded;
            Selection.SelectedObjects.ObjectRemoved -= SelectedObjects_ObjectRemoved;
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
        }

        /// <summary>
        /// To return true if grid exist in station GraphicComponents otherwise false
        /// </summary>
        /// <returns></returns>
        private bool GridState()
        {
            // The three axis groups are found by name in the active station's graphic components.
            // The result is the Clear command's CanExecute.
            var stnXClip = ((Station)(DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject)).GraphicComponents?.FirstOrDefault(x => x.Name == RSNames.XClippingCurve);

            var stnYClip = ((Station)(DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject)).GraphicComponents?.FirstOrDefault(x => x.Name == RSNames.YClippingCurve);

            var stnZClip = ((Station)(DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject)).GraphicComponents?.FirstOrDefault(x => x.Name == RSNames.ZClippingCurve);

            //So if any Clip curve group exists in station Graphic Component colleciton, Clear button will enables
            if (stnXClip != null || stnYClip != null || stnZClip != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// To clear the exisiting grid component
        /// </summary>
        private void OnClear()
        {
            // Unchecking the three edges after the clear runs ChangeGridVisibility, which hides
            // any leftover groups with matching names.
            ClearGrid();
            pitch = 100;
            LongEdge = false;
            MiddleEdge = false;
            ShortEdge = false;
        }




        /// <summary>
        /// Calls the grid logic to complete the grid
        /// </summary>
        public void DoWork()
        {
            try
            {
                // The rotations are reset to zero before every build, so CreateGrid is always
                // called with zero rotation.
                xRotationAngleInt = 0;
                yRotationAngleInt = 0;
                zRotationAngleInt = 0;
                // Nothing is built when gridObj is null. The out argument replaces lstGCGAlongXYZ
                // with the groups this build created.
                gridObj?.CreateGrid(ShortEdge, LongEdge, MiddleEdge,xRotationAngleInt,yRotationAngleInt,zRotationAngleInt, Convert.ToDouble(pitch), cancellationtoken.Token, out lstGCGAlongXYZ);
            }
            catch(OperationCanceledException oex)
            {
                // A cancellation is logged as information only, because Cancel has already rolled
                // back the undo step.
                Helper.OutputLog(LogMessageSeverity.Information, oex.Message);
            }
            catch (Exception ex)
            {
                Helper.OutputLog(LogMessageSeverity.Error, ex.Message);
                PPUndo.UndoStepRollback();
            }
            finally
            {
                // The token source is disposed after every run. The next Apply creates a new one.
                cancellationtoken.Dispose();
            }
        }


        /// <summary>
        /// Shows or hides each group that carries the ClipCurve attribute and whose name is the
        /// axis prefix plus that resource string. For example, ShortEdge passes "X_", so the group
        /// named "X_" followed by the ClipCurve string is toggled.
        /// </summary>
        private void ChangeGridVisibility(bool state, string checkedAxis)
        {
            foreach (var v in ((DRAVEVIO.Robotics.RobotStudio.Stations.Station)(DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject)).GraphicComponents)
            {
                if (v is GraphicComponentGroup && v.Attributes.ContainsAttributeKey(ResManager.GetString("ClipCurve")) && v.Name == checkedAxis + ResManager.GetString("ClipCurve"))
                {
                    v.Visible = state;
                }
            }
        }


        /// <summary>
        /// Cancel the operation 
        /// </summary>
        /// <returns></returns>
        public bool Cancel()
        {
            // Signals the token that was passed to CreateGrid, then rolls back the open undo step.
            // It always returns true.
            ProgresReport = ResManager.GetString("MSG_CANCEL");
            cancellationtoken.Cancel();
            PPUndo.UndoStepRollback();
            return true;
        }


        /// <summary>
        /// Close window
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            // Handlers are detached before the selection is cleared, so removal events from that
            // clear no longer reach SelectionPartsList.
            ClearGrid();
            UnSubscribe();
            Selection.SelectedObjects.Clear();
            return true;
        }

        /// <summary>
        /// Call when user clicks on "Create" button
        /// </summary>
        /// <returns></returns>
        public bool Apply()
        {
            try
            {
                // Building requires at least one selected object. Otherwise the method only logs a
                // message.
                if (Selection.SelectedObjects.Count() > 0)
                {
                    //Make all the edges visible
                    LongEdge = true;
                    // All three axes are checked before the build so their groups are visible when
                    // they are created.
                    MiddleEdge = true;
                    ShortEdge = true;
                    cancellationtoken = new CancellationTokenSource();

                    PPUndo.UndoStepStart(ResManager.GetString("CREATE_GRID"), false);
                    // A fresh ClippingCurveGrids is created for each Create, so isGridCreated
                    // starts from its initial value.
                    gridObj = new ClippingCurveGrids();
                    //First Clear if there is grid already built
                    ClearGrid();
                    //Provide grid building information to the UI
                    ProgresReport = ResManager.GetString("MSG_CREATING_GRID");
                    //Create progress bar window
                    uCProgressWindow = new UCProgressBar(this);
                    //Open the progress UI bar
                    uCProgressWindow.ShowDialog();
                }
                else
                {
                    Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_NO_SELECTION"));
                }
            }
            catch (Exception ex)
            {
                Helper.OutputLog(LogMessageSeverity.Information, ex.Message);
                PPUndo.UndoStepRollback();
            }
            finally
            {
                PPUndo.UndoStepEnd();
                // Clearing the station selection and the parts list means each Create uses up the
                // current selection.
                Selection.SelectedObjects.Clear();
                SelectionPartsList.Clear();
            }
            // Returns true whether the grid was built, nothing was selected or an exception was
            // caught.
            return true;
        }
        #endregion


        #region Properties
        /// <summary>
        /// Static, so every instance of this view model shares one pitch value.
        /// </summary>
        private static double? _pitch;


        private bool _longEdge;

        private bool _middleEdge;

        private bool _shortEdge;

        /// <summary>
        /// Created in Apply, passed to CreateGrid in DoWork, signalled by Cancel and disposed when
        /// DoWork finishes.
        /// </summary>
        CancellationTokenSource cancellationtoken;

        /// <summary>
        /// Set in Apply. It carries the isGridCreated flag that ClearGrid reads and resets.
        /// </summary>
        ClippingCurveGrids gridObj;
        private string _progressReport;

        private int xRotationAngleInt;

        private int yRotationAngleInt;

        private int zRotationAngleInt;

        private bool _checkvisibility;

        /// <summary>
        /// Holds the groups returned by the most recent CreateGrid. ClearGrid removes them from the
        /// station and then empties the list.
        /// </summary>
        private List<GraphicComponentGroup> lstGCGAlongXYZ = new List<GraphicComponentGroup>();

        public bool doubleclickpressed=false;

        UCProgressBar uCProgressWindow;

        public bool LongEdge
        {
            get
            {
                return _longEdge;
            }
            set
            {
                _longEdge = value;
                NotifyPropertyChanged(nameof(LongEdge));
                // LongEdge controls the groups with the "Y_" prefix.
                ChangeGridVisibility(value, "Y_");
            }
        }

        public bool MiddleEdge
        {
            get
            {
                return _middleEdge;
            }
            set
            {
                _middleEdge = value;
                NotifyPropertyChanged(nameof(MiddleEdge));
                // MiddleEdge controls the groups with the "Z_" prefix.
                ChangeGridVisibility(value, "Z_");
            }
        }

        public bool ShortEdge
        {
            get
            {
                return _shortEdge;
            }
            set
            {
                _shortEdge = value;
                NotifyPropertyChanged(nameof(ShortEdge));
                // ShortEdge controls the groups with the "X_" prefix.
                ChangeGridVisibility(value, "X_");
            }
        }

        public bool checkvisibility
        {
            get
            {
                return _checkvisibility;
            }
            set
            {
                _checkvisibility = value;
                NotifyPropertyChanged(nameof(checkvisibility));
            }
        }

        public double? pitch
        {
            get
            {
                return _pitch;
            }
            set
            {
                _pitch = value;
                NotifyPropertyChanged(nameof(pitch));
            }
        }

        public string ProgresReport
        {
            get
            {
                return _progressReport;
            }
            set
            {
                _progressReport = value;
                NotifyPropertyChanged(nameof(ProgresReport));
            }
        }

        private ObservableCollection<string> _selectionPartsList = new ObservableCollection<string>();
        /// <summary>
        /// Holds unique owning-part names, kept by the selection handlers and emptied after each
        /// Apply.
        /// </summary>
        public ObservableCollection<string> SelectionPartsList
        {
            get
            {
                return _selectionPartsList;
            }
            set
            {
                _selectionPartsList = value;
                NotifyPropertyChanged(nameof(SelectionPartsList));
            }
        }

        private ICommand _createCommand;

        public ICommand CreateCommand
        {
            get
            {
                if (_createCommand == null)
                {
                    // Create is enabled only while pitch has a value. DoWork converts that value
                    // to double for CreateGrid.
                    _createCommand = new RelayCommand(param => Apply(), param => pitch.HasValue);
                }
                return _createCommand;
            }
        }

        private ICommand _clearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_clearCommand == null)
                {
                    // Clear is enabled whenever the station holds any X, Y or Z clip-curve group,
                    // even one this instance did not create.
                    _clearCommand = new RelayCommand(param => OnClear(), param => GridState());
                }

                return _clearCommand;
            }
        }
        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // Cancel stays enabled until cancellation has been requested on the current
                    // token source.
                    cancelCommand = new RelayCommand(param => Cancel(), param => !cancellationtoken.IsCancellationRequested);
                }

                return cancelCommand;
            }
        }
        #endregion
    }
}
