using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.WorkpieceProgramsMapping;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for UCAssociateProcedure.xaml
    /// </summary>
    public partial class UCAssociateProcedure : UserControl, INotifyPropertyChanged
    {
        #region Public Properties

        /// <summary>
        /// Graphic component found from the workpiece's unique id; its attributes carry the
        /// serialized mapping under "COLLISION_SET_INFO". Null when the constructor returns early.
        /// </summary>
        public GraphicComponent WorkPieceGraphicalComponent { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the selected paint work piece.
        /// </summary>
        /// <value>
        /// The selected paint work piece.
        /// </value>
        public PaintWorkpiece SelectedPaintWorkPiece { get; set; }

        /// <summary>
        /// Gets or sets the controller infos.
        /// </summary>
        /// <value>
        /// The controller infos.
        /// </value>
        public List<ControllerInfo> ControllerInfos { get; set; }

        #region Bindable Properties

        /// <summary>
        /// Backs both the Apply button's CanExecute and the unsaved-changes check: true means the
        /// user changed a panel selection since the last build or save.
        /// </summary>
        private bool _isApplyEnabled;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UCAssociateProcedure"/> is applicable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if applicable; otherwise, <c>false</c>.
        /// </value>
        public bool IsApplyEnabled
        {
            get { return _isApplyEnabled; }
            set
            {
                _isApplyEnabled = value;
                OnPropertyChanged("IsApplyEnabled");
            }
        }

        private List<PaintController> mappedControllersList;
        /// <summary>
        /// Gets or sets the mapped controllers list.
        /// </summary>
        /// <value>
        /// The mapped controllers list.
        /// </value>
        private List<PaintController> MappedControllersList
        {
            get { return mappedControllersList; }
            set
            {
                mappedControllersList = value;
                OnPropertyChanged("MappedControllersList");
            }
        }

        private String _workPieceName;
        /// <summary>
        /// Gets or sets the name of the work piece.
        /// </summary>
        /// <value>
        /// The name of the work piece.
        /// </value>
        public String WorkPieceName
        {
            get { return _workPieceName; }
            set
            {
                _workPieceName = value;
                OnPropertyChanged("WorkPieceName");
            }
        }

        /// <summary>
        /// Gets the procedures text.
        /// </summary>
        /// <value>
        /// The procedures text.
        /// </value>
        public String ProceduresText
        { get { return ResManager.GetString("TXT_PROCEDURES"); } }

        /// <summary>
        /// Gets the panels text.
        /// </summary>
        /// <value>
        /// The panels text.
        /// </value>
        public String PanelsText
        { get { return ResManager.GetString("TXT_PANELS"); } }

        /// <summary>
        /// Gets the apply text.
        /// </summary>
        /// <value>
        /// The apply text.
        /// </value>
        public String ApplyText
        { get { return ResManager.GetString("BTN_APPLY"); } }

        /// <summary>
        /// Gets the close text.
        /// </summary>
        /// <value>
        /// The close text.
        /// </value>
        public String CloseText
        { get { return ResManager.GetString("BTN_CLOSE"); } }

        private ICommand applyCommand;
        /// <summary>
        /// Gets the apply command.
        /// </summary>
        /// <value>
        /// The apply command.
        /// </value>
        public ICommand ApplyCommand
        {
            get
            {
                if (applyCommand == null)
                {
                    // CanExecute reads IsApplyEnabled, so the button follows that flag whenever
                    // WPF requery runs.
                    applyCommand = new RelayCommand((param) => Save(),
                        (param) => { return IsApplyEnabled; });

                }

                return applyCommand;

            }
        }

        private ICommand closeCommand;
        /// <summary>
        /// Gets the close command.
        /// </summary>
        /// <value>
        /// The close command.
        /// </value>
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new RelayCommand((param) => OnClose(),
                        (param) => { return true; });
                }

                return closeCommand;
            }

        }

        #endregion

        private WorkpieceSetup workpieceSetup;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UCAssociateProcedure"/> class.
        /// </summary>
        /// <param name="nodeWorkpiece">The node workpiece.</param>
        public UCAssociateProcedure(PaintWorkpiece nodeWorkpiece)
        {
            InitializeComponent();
            //Step 1:get graphical component from workpiece
            var pathToWorkpiece = StationHelper.GetObjectFromUniqueId(nodeWorkpiece.WorkPieceUniqueId);
            // The first object on the path returned for the unique id is taken as the workpiece's
            // graphic component.
            WorkPieceGraphicalComponent = pathToWorkpiece?.FirstOrDefault() as GraphicComponent;
            if (WorkPieceGraphicalComponent == null)
            {
                // Returning here leaves the pane with no rows, no subscriptions and no
                // DataContext, so nothing on it is bound or refreshed.
                return;
            }

            //Step 2: set selected work piece obj
            SelectedPaintWorkPiece = nodeWorkpiece;

            //Step 3: Build UI
            BuildUi();

            // Building the rows sets combo box selections, which can raise selection events;
            // clearing the flag afterwards keeps a freshly built pane from counting as changed.
            IsApplyEnabled = false;

            this.Background = UIHelper.GetRSBackGroundColor();
            SubscribeEvents();
            // Set last, so bindings first read the properties once the rows are built.
            DataContext = this;
        }

        /// <summary>
        /// Subscribes the events.
        /// </summary>
        private void SubscribeEvents()
        {
            UIManager.Instance.ControllerAdded += this.Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved += this.Instance_ControllerRemoved;

            if (SelectedPaintWorkPiece != null)
            {
                SelectedPaintWorkPiece.PanelModified += this.SelectedPaintWorkPiece_PanelModified;
            }
        }

        /// <summary>
        /// Events fired on modifications of panels modified.
        /// </summary>
        /// <param name="projectObject">The project object.</param>
        private void SelectedPaintWorkPiece_PanelModified(ProjectObject projectObject)
        {
            //Need to update panels on UI. For eg: If the user deleted a panel from the selected blank, then the panel is not removed 
            //from the UI associate procedure expander. In order to fix this, below will ensure ui is synchronized with the latest updates.
            if (projectObject is PaintPanel || projectObject is PaintWorkpiece)
            {
                // Rows are rebuilt from the current combo box selections before they are cleared,
                // so choices the user has not yet applied survive the refresh; only panels that no
                // longer exist drop out.
                UpdateExpander(this.GetPanelProcedureMappingInfo());
            }
        }

        private UCAssociateProcedureExpander GetUcAssociateProcedureExpander(PaintController controller)
        {
            // Expanders are matched by controller name, so two controllers with the same name
            // would resolve to the first one.
            return spMain.Children.OfType<UCAssociateProcedureExpander>().FirstOrDefault(x => x.ControllerName == controller.Name);
        }

        private void UpdateExpander(List<ControllerInfo> mappingControllerInfos)
        {
            foreach (var controller in PaintStation.Instance.Controllers)
            {
                var ucApElement = GetUcAssociateProcedureExpander(controller);
                if (ucApElement == null)
                {
                    continue;
                }

                // InitUI clears and recreates the rows, so the mapping is reapplied right after to
                // restore the selections.
                ucApElement.InitUI();

                // Matched by controller ID rather than name, unlike the expander lookup above.
                var mapping =
                    mappingControllerInfos.FirstOrDefault(x => x.UniqueID == ((PaintProjectObject)controller).ID);

                if (mapping != null)
                {
                    ucApElement.InitMappedControllerUI(mapping);
                }
            }
        }

        /// <summary>
        /// Unsubscribes from events.
        /// </summary>
        private void UnsubscribeEvents()
        {
            UIManager.Instance.ControllerAdded -= this.Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved -= this.Instance_ControllerRemoved;

            if (SelectedPaintWorkPiece != null)
            {
                SelectedPaintWorkPiece.PanelModified -= this.SelectedPaintWorkPiece_PanelModified;
            }

            // After this the pane cannot be rebuilt or saved; spMain is also null, so later code
            // that walks the rows would throw.
            SelectedPaintWorkPiece = null;
            this.spMain = null;
        }

        /// <summary>
        /// Called when [controller removed].
        /// </summary>
        /// <param name="rsIrc5Controller">The rs irc5 controller.</param>
        private void Instance_ControllerRemoved(RsIrc5Controller rsIrc5Controller)
        {
            // The rows are rebuilt from the stored mapping, so unapplied selections are dropped
            // and nothing is left to save.
            IsApplyEnabled = false;
            if (PaintStation.Instance.Controllers.Count <= 0)
            {
                // With no controllers left, the pane runs the unsaved-data prompt and unsubscribes
                // instead of rebuilding.
                OnClosing();
                return;
            }
            BuildUi();
        }

        private void Instance_ControllerAdded(RsIrc5Controller rsIrc5Controller)
        {
            IsApplyEnabled = false;
            BuildUi();
        }
        #endregion

        #region UI Logic

        /// <summary>
        /// Builds the UI.
        /// </summary>
        private void BuildUi()
        {
            // Every rebuild starts from empty lists and no rows; the stored XML is the only source
            // of previous selections.
            ControllerInfos = new BaseObjectCollection<ControllerInfo>();
            MappedControllersList = new List<PaintController>();
            spMain.Children.Clear();

            // step 1: deserialize the workpice xml
            var workpieceSetupFound = false;
            // workpieceSetup is only replaced when the attribute exists, so without it the value
            // from an earlier build or save is used.
            if (WorkPieceGraphicalComponent.Attributes.ContainsAttributeKey("COLLISION_SET_INFO"))
            {
                var resultXml = WorkPieceGraphicalComponent.Attributes["COLLISION_SET_INFO"] as string;

                // Using serializer to deserialize from string
                workpieceSetup = (WorkPieceManager.DeserializeWorkpieceXML(resultXml));
            }

            //Set controllerinfo if already present.
            if (workpieceSetup != null && workpieceSetup.PaintCells != null && workpieceSetup.PaintCells.Count > 0)
            {
                // Only the cell whose id equals the current station's id supplies mappings; other
                // stations' cells are kept as they are.
                foreach (var cell in workpieceSetup.PaintCells)
                {
                    //Fetch controllerinfo of current cell alone. 
                    if (cell.UniqueId != null && cell.UniqueId.Equals(PaintStation.Instance.Station.UniqueId))
                    {
                        foreach (var controllerInfo in cell.ControllerInfo)
                        {
                            ControllerInfos.Add(controllerInfo);
                        }

                        workpieceSetupFound = true;
                    }
                }
            }

            //controllerInfo is not presnet, if it is first time user is opening this page for this workpiece.
            if (!workpieceSetupFound)
            {
                foreach (var controller in PaintStation.Instance.Controllers) //Create UI for each controller.
                {
                    var expandercontrol = this.CreateExpanderControl(controller);
                    spMain.Children.Add(expandercontrol);
                }
            }
            //if controllerinfo is present, select controller and tasks alone based on controllerinfo.
            else
            {
                foreach (var c in ControllerInfos)
                {
                    var controller = PaintStation.Instance.GetPaintController(c.UniqueID);
                    if (controller != null)
                    {
                        if (this.SelectedPaintWorkPiece == null)
                        {
                            // Stops the rebuild partway, leaving any expanders already added and
                            // none for the remaining controllers.
                            return;
                        }

                        // Stored controllers that are missing from the station get no row, and
                        // each one present is listed in MappedControllersList.
                        if (PaintStation.Instance.Controllers.Contains(controller))
                        {
                            MappedControllersList.Add(controller);

                            var expandercontrol = this.CreateExpanderControl(controller);
                            expandercontrol.InitMappedControllerUI(c);
                            spMain.Children.Add(expandercontrol);
                        }
                    }
                }

                // Controllers with no stored mapping still get an empty expander after the mapped
                // ones, so every station controller has a row.
                foreach (var controller in PaintStation.Instance.Controllers)
                {
                    if (!MappedControllersList.Contains(controller))
                    {
                        var expandercontrol = this.CreateExpanderControl(controller);
                        spMain.Children.Add(expandercontrol);
                    }
                }
            }
        }

        private UCAssociateProcedureExpander CreateExpanderControl(PaintController controller)
        {
            var ucApElement = new UCAssociateProcedureExpander(controller, this.SelectedPaintWorkPiece);
            ucApElement.InitUI();
            // Every expander raises this on any combo change; that is what marks the pane as
            // changed.
            ucApElement.OnPanelSelectionChanged += Expandercontrol_OnPanelSelectionChanged;
            ucApElement.Margin = new Thickness(0, 0, 0, 8);
            return ucApElement;
        }

        /// <summary>
        /// Method returns module tied to single controller based on module name, procedure name and panel name.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="procedureName"></param>
        /// <param name="panel"></param>
        /// <returns></returns>
        private ModuleInfo CreateModuleInfo(out ModuleInfo mInfo, out ProcedureInfo pInfo, string moduleName, string procedureName, PaintPanel panel)
        {
            mInfo = new ModuleInfo() { Name = moduleName };

            pInfo = new ProcedureInfo()
            {
                Name = procedureName,
                PanelName = panel.Name,
                PanelID = panel.UniqueId
            };

            //add procedure to module.
            mInfo.Procedures = new BaseObjectCollection<ProcedureInfo> { pInfo };
            return mInfo;
        }

        /// <summary>
        /// Handles the OnPanelSelectionChanged event of the Expandercontrol control.
        /// Enabling apply button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Expandercontrol_OnPanelSelectionChanged(object sender, EventArgs e)
        {
            // IsLoaded is false during construction, so selections made while the rows are first
            // filled do not mark the pane as changed.
            if (!this.IsApplyEnabled && this.IsLoaded)
            {
                this.IsApplyEnabled = true;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method called when Apply button is clicked.
        /// Save the mapping(procedure,panel) in controller module.
        /// </summary>
        public void Save()
        {
            if (Station.ActiveStation == null)
            {
                return;
            }
            var controllerInfos = this.GetPanelProcedureMappingInfo();

            // Reloads the setup from the component before writing, so only the current cell's
            // ControllerInfo is replaced and other cells keep what is stored.
            if (WorkPieceGraphicalComponent != null && WorkPieceGraphicalComponent.Attributes.ContainsAttributeKey("COLLISION_SET_INFO"))
            {
                workpieceSetup = WorkPieceManager.Instance.GetWorkpieceSetup(WorkPieceGraphicalComponent);
            }

            // A workpiece with no stored setup, or no cell for the current station, gets them here
            // so the chosen mappings have a cell to go into.
            if (workpieceSetup == null)
            {
                workpieceSetup = new WorkpieceSetup(WorkPieceGraphicalComponent?.Name);
            }
            if (workpieceSetup.PaintCells != null && workpieceSetup.GetPaintCellInfoByUniqueId(PaintStation.Instance.Station.UniqueId) == null)
            {
                workpieceSetup.PaintCells.Add(new PaintCellSetup(PaintStation.Instance.Name, PaintStation.Instance.Station.UniqueId));
            }

            //Add or Update controllerinfo based on whether controllerinfo already exist in selected workpiece
            if (workpieceSetup.PaintCells != null)
            {
                foreach (var cell in workpieceSetup.PaintCells)
                {
                    //SAVE controllerinfo alone for current cell. 
                    if (cell.UniqueId != null && cell.UniqueId.Equals(PaintStation.Instance.Station.UniqueId))
                    {
                        // Replaced as a whole: controllers with no panel chosen are not in the new
                        // list, so their old mapping is removed.
                        cell.ControllerInfo = controllerInfos;
                    }
                }
            }

            //Save workpiecesetup based on updated controller infos
            WorkPieceGraphicalComponent?.Attributes.Add("COLLISION_SET_INFO", WorkPieceManager.Serialize(workpieceSetup));
            // Cleared only after a save, so a save that returns early on the null ActiveStation
            // keeps the changes marked as unsaved.
            this.IsApplyEnabled = false;
        }

        /// <summary>
        /// Method will get controller mapping information by iterating through all the controllers configured with workpiece
        /// and retrieve procedure and panel info configured with the controllers.
        /// </summary>
        /// <returns></returns>
        private List<ControllerInfo> GetPanelProcedureMappingInfo()
        {
            var controllerInfos = new List<ControllerInfo>();
            // Iterate through application UI controls to retrieve panel procedure mapping info.
            foreach (UCAssociateProcedureExpander ucApEx in spMain.Children)
            {
                var cInfo = new ControllerInfo
                {
                    Name = ucApEx.ControllerName,
                    UniqueID = ((PaintProjectObject)ucApEx.SelectedController).ID,
                    Modules = new BaseObjectCollection<ModuleInfo>()
                };

                foreach (UCProcedurePanel ucPp in ucApEx.spExpander.Children)
                {
                    // Index 0 is the empty placeholder panel added at the top of each list, so
                    // only a real panel counts as a choice.
                    if (ucPp.cbPanels.SelectedIndex > 0)
                    {
                        ModuleInfo mInfo;
                        ProcedureInfo pInfo;
                        // ModuleName has the form "module/procedure"; a name such as "Main/Path1"
                        // gives module "Main" and procedure "Path1".
                        cInfo.Modules.Add(this.CreateModuleInfo(out mInfo, out pInfo, ucPp.ModuleName.Split('/')[0],
                            ucPp.ModuleName.Split('/')[1],
                            ucPp.cbPanels.SelectedItem as PaintPanel));
                    }
                }

                // Controllers without any assigned procedure are left out of the saved mapping.
                if (cInfo.Modules.Count > 0)
                {
                    controllerInfos.Add(cInfo);
                }
            }

            return controllerInfos;
        }

        public void OnClose()
        {
            // OnClosing returns true only when the user cancels; the pane then stays open.
            if (!OnClosing())
            {
                UIManager.Instance.CloseRightTWControl();
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Method checks if there is any unsaved data, if yes ask user to save the data.
        /// </summary>
        /// <returns></returns>
        private bool CheckForUnsavedData()
        {
            if (IsApplyEnabled)
            {
                // Cleared before the prompt so that Yes and No end with false; only Cancel sets it
                // back to true.
                this.IsApplyEnabled = false;
                switch (UIHelper.ShowPPPMessageBox(string.Format("{0} {1} ?",
                            ResManager.GetString("MESG_UNSAVED_DATA"),
                            this.WorkPieceName),
                        System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                        System.Windows.Forms.MessageBoxIcon.Question))
                {
                    case System.Windows.Forms.DialogResult.Yes:
                        // Save can return early when there is no active station, and then the
                        // prompt still ends with the flag cleared.
                        this.Save();
                        break;
                    case System.Windows.Forms.DialogResult.No:
                        break;
                    default:
                        this.IsApplyEnabled = true;
                        break;
                }
            }

            return this.IsApplyEnabled;
        }

        /// <summary>
        /// Method returns if any unsaved data is available or not
        /// </summary>
        /// <returns></returns>
        public bool OnClosing()
        {
            bool isApplyEnabled = this.CheckForUnsavedData();

            // Unsubscribes only when the pane will close; after Cancel it stays open and keeps
            // reacting to controller and panel changes.
            if (!isApplyEnabled)
            {
                this.UnsubscribeEvents();
            }

            return isApplyEnabled;
        }
        #endregion

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region PropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
