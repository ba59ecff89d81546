/*
 * Lets the user choose a program, material, option and quantity for a paint controller's job
 * queue, and raises an event that carries the resulting job. DataBind stores the controller, job,
 * index and edit type. It then fills Programs and Materials: a NoProgram/NoMaterial entry goes
 * first, followed by either station-wide entries or the controller's own mappings, de-duplicated
 * by Index. Finally it preselects items from the edited job, the last created job, or the first
 * entries. The OK command runs Apply, which validates the input; CreateJob then builds or updates
 * the job and remembers it before OnButtonClicked fires. Selection setters re-queue themselves on
 * the UI dispatcher when called from another thread.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using Xceed.Wpf.Toolkit.Primitives;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.JobQueue
{
    public partial class UcJobQueueEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing delegate for OnButtonClicked; the custom add accessor keeps the same handler
        /// from being subscribed twice.
        /// </summary>
        private EventHandler<JobQueueEditorEventArgs> _onButtonClicked;

        /// <summary>
        /// Null until DataBind supplies it; while null, list population and controller changes do
        /// nothing and the OK command cannot execute.
        /// </summary>
        private PaintController selectedController;

        public UcJobQueueEditor()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            DataContext = this;

            SetControlsText();
        }

        private void SetControlsText()
        {
            rbCurrentController.Content = ResManager.GetString("TXT_CURRENT_CONTORLLER");
            rbAllControllers.Content = ResManager.GetString("TXT_ALL_CONTORLLERS");
            txtProgramHeader.Text = ResManager.GetString("TXT_PROGRAM_HEADER");
            txtMaterialHeader.Text = ResManager.GetString("TXT_MATERIAL_HEADER");
            txtOptionHeader.Text = ResManager.GetString("TXT_OPTION_HEADER");
            txtQuantityHeader.Text = ResManager.GetString("TXT_QUANTITY_HEADER");
            btnOK.Content = ResManager.GetString("BTN_OK");
            btnCancel.Content = ResManager.GetString("BTN_CANCEL");

        }

        #region bindableproperties

        /// <summary>
        /// When true, the lists are filled from the whole PaintStation instead of the selected
        /// controller's mappings; the value is also passed out in the event args.
        /// </summary>
        private bool appendToAllControllers;

        /// <summary>
        /// The setter raises PropertyChanged so a replaced collection is re-bound; Clear and Add on
        /// the existing collection are reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<IProgram> Programs
        {
            get { return _programs; }
            set
            {
                _programs = value;
                FirePropertyChanged("Programs");
            }
        }

        public ObservableCollection<IMaterial> Materials
        {
            get { return _materials; }
            set
            {
                _materials = value;
                FirePropertyChanged("Materials");
            }
        }

        /// <summary>
        /// The job being edited, or the job produced by the last OK.
        /// </summary>
        private IJobData _job;
        /// <summary>
        /// Set by CreateJob and used to preselect the previous choices the next time the editor is
        /// bound outside Edit mode.
        /// </summary>
        private IJobData _lastJob;
        private ObservableCollection<IProgram> _programs;
        private ObservableCollection<IMaterial> _materials;
        /// <summary>
        /// Position given to a job created in Insert mode.
        /// </summary>
        private int _jobIndex;
        private EditType _editType;

        public bool AppendToAllControllers
        {
            get { return appendToAllControllers; }
            set
            {
                appendToAllControllers = value;
                FirePropertyChanged("AppendToAllControllers");
            }
        }

        private bool isAppendOperation;

        public bool IsAppendOperation
        {
            get { return isAppendOperation; }
            set
            {
                isAppendOperation = value;
                FirePropertyChanged("IsAppendOperation");
            }
        }

        #endregion bindableproperties

        #region publicevents

        public event EventHandler<JobQueueEditorEventArgs> OnButtonClicked
        {
            add
            {
                // Delegate equality means the same method on the same target is added only once,
                // so it fires once per click.
                if (_onButtonClicked == null || !_onButtonClicked.GetInvocationList().Contains(value))
                {
                    _onButtonClicked += value;
                }
            }
            remove { _onButtonClicked -= value; }
        }

        #endregion publicevents

        #region publicmethods

        /// <summary>
        /// The fields are stored first because population and selection both read them.
        /// </summary>
        internal void DataBind(PaintController selectedController, IJobData job, int index, EditType editType)
        {
            this.selectedController = selectedController;
            _editType = editType;
            _job = job;
            _jobIndex = index;
            PopulateProgramsAndMaterials();
            SetSelectedItems();
        }

        private void PopulateProgramsAndMaterials()
        {
            if (selectedController == null) { return; }

            // Existing collections are cleared rather than replaced, so the bound lists keep the
            // same source; new collections are created only on the first call.
            if (Programs == null) { Programs = new ObservableCollection<IProgram>(); }
            else { Programs.Clear(); }
            if (Materials == null) { Materials = new ObservableCollection<IMaterial>(); }
            else { Materials.Clear(); }

            // Because de-duplication compares Index, any later entry whose Index equals the
            // NoProgram/NoMaterial entry's Index is skipped.
            Programs.Insert(0, new NoProgram());
            Materials.Insert(0, new NoMaterial());

            if (AppendToAllControllers)
            {
                // Only the first item per Index is kept: if the returned list holds two programs
                // with Index 3, only the first is added.
                PaintStation.Instance.PopulateIPrograms().ForEach(x =>
                {
                    if (!Programs.Any(y => y.Index == x.Index))
                    {
                        Programs.Add(x);
                    }
                });
                PaintStation.Instance.PopulateMaterials().ForEach(x =>
                {
                    if (!Materials.Any(y => y.Index == x.Index))
                    {
                        Materials.Add(x);
                    }
                });
            }
            else
            {
                // The same first-per-Index rule applies to the selected controller's own mappings.
                selectedController.PaintMappings.Programs.ForEach(x =>
                {
                    if (!Programs.Any(y => y.Index == x.Index))
                    {
                        Programs.Add(x);
                    }
                });
                selectedController.PaintMappings.Materials.ForEach(x =>
                {
                    if (!Materials.Any(y => y.Index == x.Index))
                    {
                        Materials.Add(x);
                    }
                });
            }
        }

        /// <summary>
        /// Ignored before a controller is bound or when the ID is unchanged; only the lists are
        /// refilled, and no selection is reapplied here.
        /// </summary>
        internal void SelectedControllerChange(PaintController controller)
        {
            if (selectedController == null) { return; }
            if (this.selectedController.ID == controller.ID) { return; }

            this.selectedController = controller;
            PopulateProgramsAndMaterials();
        }

        /// <summary>
        /// Priority order: the given job in Edit mode, then the last created job (so a new job
        /// starts with the previous choices), then the given job, then the first list entries.
        /// </summary>
        private void SetSelectedItems()
        {
            if (_job != null && _editType == EditType.Edit)
            {
                SetSelectedFromJob(_job);
            }
            else if (_lastJob != null)
            {
                SetSelectedFromJob(_lastJob);
            }
            else if (_job != null)
            {
                SetSelectedFromJob(_job);
            }
            else
            {
                SelectFirst();
            }
        }

        private void SelectFirst()
        {
            // When the lists are populated, the first entries are the NoProgram and NoMaterial
            // items.
            SetSelectedProgram(Programs.FirstOrDefault());
            SetSelectedMaterial(Materials.FirstOrDefault());
        }

        private void SetSelectedFromJob(IJobData job)
        {
            IProgram program = job.GetProgram();
            // A null program or material leaves that list's selection as it was, while option and
            // quantity are always set.
            if (program != null)
            {
                SetSelectedProgram(program);
            }
            IMaterial material = job.GetMaterial();
            if (material != null)
            {
                SetSelectedMaterial(material);
            }
            SetSelectedValues(job.Option, job.Quantity);
        }

        private delegate void InvokeMethodDelegate();

        private delegate void SetSelectedMaterialDelegate(IMaterial material);

        private void SetSelectedMaterial(IMaterial material)
        {
            // Off the UI thread, the same method is queued on the dispatcher and this call
            // returns; the queued call passes the check and applies the selection asynchronously.
            if (!lstViewMaterials.Dispatcher.CheckAccess())
            {
                lstViewMaterials.Dispatcher.BeginInvoke(new SetSelectedMaterialDelegate(SetSelectedMaterial),
                                                        material);
                return;
            }

            if (material != null)
            {
                // Matching is by Index, not by reference. If nothing matches, FirstOrDefault gives
                // null, IndexOf returns -1, and the selection is cleared.
                lstViewMaterials.SelectedIndex =
                    Materials.IndexOf(Materials.Where(x => x.Index == material.Index).FirstOrDefault());
            }
        }

        private delegate void SetSelectedProgramDelegate(IProgram program);

        private void SetSelectedProgram(IProgram program)
        {
            if (!lstViewPrograms.Dispatcher.CheckAccess())
            {
                lstViewPrograms.Dispatcher.BeginInvoke(new SetSelectedProgramDelegate(SetSelectedProgram), program);
                return;
            }

            if (program != null)
            {
                // Same Index matching as for materials: an unmatched program gives -1 and clears
                // the selection.
                lstViewPrograms.SelectedIndex =
                    Programs.IndexOf(Programs.Where(x => x.Index == program.Index).FirstOrDefault());
            }
        }

        private System.Windows.Input.ICommand okCommand;

        /// <summary>
        /// Created lazily once. CanExecute requires a bound controller that reports IsPaintSystem,
        /// so any command source bound here is disabled otherwise.
        /// </summary>
        public System.Windows.Input.ICommand OkCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(param =>
                    {
                        Apply();
                    },
                    (param => selectedController != null && selectedController.IsPaintSystem));
                }
                return okCommand;
            }
        }

        #endregion publicmethods        

        #region nonpublicmethods

        private delegate void SetSelectedValuesDelegate(int option, int quantity);

        /// <summary>
        /// Uses the same dispatcher pattern as the selection setters, with mainBorder's dispatcher.
        /// </summary>
        private void SetSelectedValues(int option, int quantity)
        {
            if (!mainBorder.Dispatcher.CheckAccess())
            {
                mainBorder.Dispatcher.BeginInvoke(new SetSelectedValuesDelegate(SetSelectedValues), option,
                                                  quantity);
                return;
            }
            optionBox.Value = option;
            quantityBox.Value = quantity;
        }


        /// <summary>
        /// Precondition: Apply has confirmed that both list selections are non-null.
        /// </summary>
        private void CreateJob()
        {
            IProgram iPro = lstViewPrograms.SelectedItem as IProgram;
            IMaterial iMat = lstViewMaterials.SelectedItem as IMaterial;
            // Value is a nullable int; Apply only calls this when both up-down boxes hold a value.
            int option = optionBox.Value.Value;
            int quantity = quantityBox.Value.Value;
            // Create job or edit job
            if (_job == null || _editType != EditType.Edit)
            {
                _job = selectedController.JobQueue.CreateJobData(iPro.Index, iMat.Index, option,
                                                                quantity);
                // Only Insert mode positions the job, using the index passed to DataBind.
                if (_editType == EditType.Insert) { _job.Position = _jobIndex; }
            }
            else
            {
                _job.Program = iPro.Index;
                _job.Material = iMat.Index;
                _job.Option = option;
                _job.Quantity = quantity;
            }

            // Remembered so that a later bind outside Edit mode preselects these choices.
            _lastJob = _job;
        }

        internal void RefreshLists()
        {
            // Rebinds with the stored state, refilling the lists and re-running selection.
            DataBind(selectedController, _job, _jobIndex, _editType);
        }

        public enum ClickedButton
        {
            OK,
            Cancel
        }

        private void Apply()
        {
            // When the controller cannot execute commands, an error naming the controller is
            // logged and no event is raised.
            if (!selectedController.CanExecuteCommand())
            {
                Helper.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error,
                    string.Format(ResManager.GetString("MSG_JOB_CREATION"), selectedController.Name));
                return;
            }

            // Both up-down boxes must also hold values, because CreateJob reads them through
            // .Value.
            if (ProgramAndMaterialSelected() && optionBox.Value.HasValue && quantityBox.Value.HasValue)
            {
                CreateJob();
                FireOnButtonClicked(ClickedButton.OK, _job, _editType);
            }
            else
            {
                Helper.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString("MSG_PGM_MAT_MISSING"));
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel always reports a null job and EditType.New, whatever the current mode.
            FireOnButtonClicked(ClickedButton.Cancel, null, EditType.New);
        }

        private void FireOnButtonClicked(ClickedButton button, IJobData job, EditType editType)
        {
            if (_onButtonClicked != null)
            {
                // AppendToAllControllers travels with the event so the handler knows which scope
                // was chosen.
                _onButtonClicked(this, new JobQueueEditorEventArgs(button, job, editType, AppendToAllControllers));
            }
        }

        private bool ProgramAndMaterialSelected()
        {
            var selectedProgram = lstViewPrograms.SelectedItem as IProgram;
            var selectedMaterial = lstViewMaterials.SelectedItem as IMaterial;

            return selectedProgram != null && selectedMaterial != null;
        }
        #endregion nonpublicmethods

        /// <summary>
        /// Rebuilds the lists from AppendToAllControllers' current value; previous selections are
        /// not reapplied.
        /// </summary>
        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            PopulateProgramsAndMaterials();
        }

        #region propertychanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given property name when anything is subscribed.
        /// </summary>
        private void FirePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion propertychanged
    }
}
