using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.WorkpieceProgramsMapping;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for UCAssociateProcedureExpander.xaml
    /// </summary>
    public partial class UCAssociateProcedureExpander : UserControl, INotifyPropertyChanged
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the selected controller.
        /// </summary>
        /// <value>
        /// The selected controller.
        /// </value>
        public PaintController SelectedController { get; set; }

        private string _controllerName;
        /// <summary>
        /// Gets or sets the name of the controller.
        /// </summary>
        /// <value>
        /// The name of the controller.
        /// </value>
        public string ControllerName
        {
            get { return _controllerName; }
            set
            {
                _controllerName = value;
                OnPropertyChanged("ControllerName");
            }
        }

        /// <summary>
        /// Gets or sets the workpiece.
        /// </summary>
        /// <value>
        /// The workpiece.
        /// </value>
        public PaintWorkpiece Workpiece { get; set; }

        #endregion

        #region Events
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public delegate void PanelSelectionChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Occurs when [on panel selection changed].
        /// </summary>
        public event PanelSelectionChangedHandler OnPanelSelectionChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UCAssociateProcedureExpander"/> class.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <param name="workpiece">The work piece.</param>
        public UCAssociateProcedureExpander(PaintController controller, PaintWorkpiece workpiece)
        {
            InitializeComponent();
            DataContext = this;

            SelectedController = controller;
            ControllerName = controller.Name;
            Workpiece = workpiece;
        }

        #endregion

        #region UI logic

        /// <summary>
        /// Initialize the UI, which is normal procedure generation.
        /// </summary>
        public void InitUI()
        {
            this.spExpander.Children.Clear();

            // One row per path procedure in every task of the controller, in task order.
            foreach (var paintTask in SelectedController.Tasks)
            {
                //Run the procedure per task.
                foreach (var pathProc in paintTask.Task.PathProcedures)
                {
                    var procedurepanel = new UCProcedurePanel();
                    //Force to register PaintPanel type
                    CustomProjectObject.RegisterType<PaintPanel>(string.Empty);
                    // A blank panel at index 0 means "no panel"; selections below index 1 are not
                    // saved.
                    procedurepanel.PanelList.Add(new PaintPanel());

                    foreach (var panel in Workpiece.PanelRefs)
                    {
                        procedurepanel.PanelList.Add(panel);
                    }

                    // Attached before any selection is set, so later programmatic selections also
                    // raise OnPanelSelectionChanged.
                    procedurepanel.cbPanels.SelectionChanged += Panels_SelectionChanged;
                    // The "module/procedure" key that saving splits and mapping lookups compare
                    // against.
                    procedurepanel.ModuleName = pathProc.ModuleName + "/" + pathProc.Name;
                    this.spExpander.Children.Add(procedurepanel);
                }
            }
        }

        /// <summary>
        /// Initializes the mapped controller UI.
        /// </summary>
        /// <param name="cInfo">The controller information.</param>
        public void InitMappedControllerUI(ControllerInfo cInfo)
        {
            bool isModuleFound = false;
            //Create UI rows for all modules and procedures configured with specified controller.
            foreach (var m in cInfo.Modules)
            {
                foreach (var p in m.Procedures)
                {
                    string moduleName = m.Name + "/" + p.Name;

                    //Find UI row with specified module name
                    var procedurePanelRow =
                        this.spExpander.Children.OfType<UCProcedurePanel>()
                            .FirstOrDefault(x => x.ModuleName == moduleName);

                    //Check if row is created for specified module
                    if (procedurePanelRow != null)
                    {
                        // A procedure stored with no panel name leaves its row on the placeholder.
                        if (!string.IsNullOrEmpty(p.PanelName))
                        {
                            //Set panel info in the UI row, identify panel by panel name and unique id.
                            foreach (var pan in Workpiece.PanelRefs)
                            {
                                // Also matches the panel's OldId, so a mapping saved under an
                                // earlier panel id still finds the panel. With several matches,
                                // the last one wins.
                                if (pan.UniqueId.Equals(p.PanelID) || (!string.IsNullOrEmpty(pan.OldId) && pan.OldId.Equals(p.PanelID)))
                                {
                                    procedurePanelRow.SelectedPanel = pan;
                                }
                            }
                        }

                        //Find whether any modules are missing when a controller is re-connected to the workpiece/station.
                        isModuleFound = false;
                        // Throws if the controller id no longer resolves; callers only pass
                        // mappings for controllers present in the station.
                        foreach (var task in PaintStation.Instance.GetPaintController(cInfo.UniqueID).Tasks)
                        {
                            foreach (var pathProc in task.Task.PathProcedures)
                            {
                                //If module is found on controller and the UI, enable UI for selecting the panel.
                                if (procedurePanelRow.ModuleName == pathProc.ModuleName + "/" + pathProc.Name)
                                {
                                    isModuleFound = true;
                                    break;
                                }
                            }

                            if (isModuleFound)
                            {
                                break;
                            }
                        }

                        //If module is not found either return/center/final/lance procedures.
                        //If user madfe any changes connected the missing procedures manually, and moved to another page then came back. The modules will not found.
                        if (!isModuleFound)
                        {
                            var bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            // Pack URI into this assembly's resources; the image must be built as
                            // a Resource.
                            bitmapImage.UriSource = new Uri("pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Warning.png");
                            bitmapImage.EndInit();

                            procedurePanelRow.imageWarning.Source = bitmapImage;
                            procedurePanelRow.imageWarning.ToolTip = ResManager.GetString("ASSOCIATE_PROCEDURE_MODULE_MISSING");
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Handles the SelectionChanged event of the Panels control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void Panels_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            //Call the event to refresh the associate procedure control
            OnPanelSelectionChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
