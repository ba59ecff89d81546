/*
 * Collects the robot-side choices for painting: the controller, plus the modules, tool data and
 * work objects gathered from every task of that controller, with a selected value for each. Every
 * property setter raises NotifyPropertyChanged with the property's own name, so bound views
 * refresh whenever a value is replaced. The constructor fills the collections and then sets the
 * selections.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    //RobotInfo: Robot Info input parameters
    public class RobotInfo : ViewBase
    {
        private PaintController controller;
        private ObservableCollection<string> moduleCollection;
        private ObservableCollection<RsToolData> paintToolCollection;
        private string selectedModule;
        private RsToolData selectedPaintTool;
        private RsWorkObject selectedWorkObject;
        private ObservableCollection<RsWorkObject> workObjectCollection;
        public PaintController Controller
        {
            get { return controller; }
            set
            {
                // The strings passed to NotifyPropertyChanged must match the property names
                // exactly for bindings to notice the change.
                controller = value; NotifyPropertyChanged("Controller");
            }
        }

        public ObservableCollection<string> ModuleCollection
        {
            get { return moduleCollection; }
            set { moduleCollection = value; NotifyPropertyChanged("ModuleCollection"); }
        }

        public ObservableCollection<RsToolData> PaintToolCollection
        {
            get
            {
                return paintToolCollection;
            }
            set
            {
                paintToolCollection = value;
                NotifyPropertyChanged("PaintToolCollection");
            }
        }

        public string SelectedModule
        {
            get { return selectedModule; }
            set { selectedModule = value; NotifyPropertyChanged("SelectedModule"); }
        }

        public RsToolData SelectedPaintTool
        {
            get
            {
                return selectedPaintTool;
            }
            set
            {
                selectedPaintTool = value;
                NotifyPropertyChanged("SelectedPaintTool");
            }
        }

        public RsWorkObject SelectedWorkObject
        {
            get
            {
                return selectedWorkObject;
            }
            set
            {
                selectedWorkObject = value;
                NotifyPropertyChanged("SelectedWorkObject");
            }
        }

        public ObservableCollection<RsWorkObject> WorkObjectCollection
        {
            get
            {
                return workObjectCollection;
            }
            set
            {
                workObjectCollection = value;
                NotifyPropertyChanged("WorkObjectCollection");
            }
        }

        public RobotInfo(PaintController controller)
        {
            Controller = controller;
            // The collections are assigned through the setters, so views are notified of the new
            // empty collections before the loop fills them.
            PaintToolCollection = new ObservableCollection<RsToolData>();
            ModuleCollection = new ObservableCollection<string>();
            WorkObjectCollection = new ObservableCollection<RsWorkObject>();
            // Collections accumulate across tasks, but the selections are overwritten on each
            // pass. With tasks T1 and T2, the lists hold entries from both, while SelectedModule,
            // SelectedPaintTool and SelectedWorkObject come from T2.
            foreach (PaintTask task in controller.Tasks)
            {
                task.GetTaskWobjs().ForEach(x => WorkObjectCollection.Add(x));
                task.GetTaskToolData().ForEach(x => PaintToolCollection.Add(x));
                task.GetModuleNamesInTask(false).ForEach(x => ModuleCollection.Add(x));
                if (task.Task.ActivePathProcedure == null)
                {
                    // FirstOrDefault returns null when no module exists. For a later task it
                    // returns the first module gathered overall, which may belong to an earlier
                    // task.
                    SelectedModule = ModuleCollection.FirstOrDefault();
                }
                else
                {
                    // The module of the active path procedure is preferred over the first listed
                    // module.
                    SelectedModule = task.Task.ActivePathProcedure.ModuleName;
                }
                SelectedPaintTool = task.Task.ActiveTool;
                SelectedWorkObject = task.Task.ActiveWorkObject;
            }
        }
    }
}
