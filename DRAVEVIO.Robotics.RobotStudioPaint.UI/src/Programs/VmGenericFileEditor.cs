/*
 * View model shared by the generic file editor window: it keeps the list of paint controllers from
 * PaintStation, tracks the selected one through a collection view, and passes Apply, Cancel, Close
 * and controller changes on to the loaded Editor. Station events for added or removed controllers
 * discard pending edits and rebuild the list. Each path that would lose unsaved edits, switching
 * controller or closing, goes through a Yes/No/Cancel prompt: Yes saves, No discards, Cancel keeps
 * the editor as it is. OnClosing reports whether that prompt was cancelled, and both OnClose and
 * the hosting control act on that result.
 */
using System; 
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Input;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs
{
    public class VmGenericFileEditor: INotifyPropertyChanged
    {
       
        /// <summary>
        /// The editor content that all commands delegate to; the owning control sets it after
        /// construction.
        /// </summary>
        public FileEditorBase Editor { get; set; }
        private ObservableCollection<PaintController> controllers { get; set; }
        public ObservableCollection<PaintController> Controllers
        {
            get { return controllers; }
            set
            {
                controllers = value;
                OnPropertyChanged("Controllers");
            }
        }
        //This property is used to track the controller selection
        public CollectionView controllerView
        {
            get;
            private set;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private ICommand applyCommand;
        public ICommand ApplyCommand
        {
            get
            {
                // Created once on first read; Apply and Cancel are enabled only while the editor
                // reports unsaved changes, and Close is always enabled.
                if (applyCommand == null)
                {
                    applyCommand = new RelayCommand(param => this.OnSave(), 
                        param => this.Editor.IsDirty);
                }
                return applyCommand;
            }
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(param => this.OnCancel(), 
                        param => this.Editor.IsDirty);
                }
                return cancelCommand;
            }
        }

        private ICommand closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new RelayCommand(param => this.OnClose(), 
                        param => true);
                }
                return closeCommand;
            }
        }

        private PaintController selectedController;
        public PaintController SelectedController
        {
            get { return selectedController; }
            set
            {
                selectedController = value;
                OnPropertyChanged(nameof(SelectedController));
            }
        }

        public VmGenericFileEditor()
        {
            // Removing before adding means this instance's handlers are attached at most once.
            UnsubscribeEvents();
            SubscribeEvents();
            PopulateControllers();
            // Assigned to the field directly, so no PropertyChanged is raised during construction.
            selectedController = PaintStation.Instance.ActiveController;
        }

        private void SubscribeEvents()
        {
            UIManager.Instance.ControllerAdded += Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved += Instance_ControllerRemoved;
        }

        private void UnsubscribeEvents()
        {
            UIManager.Instance.ControllerAdded -= Instance_ControllerAdded;
            UIManager.Instance.ControllerRemoved -= Instance_ControllerRemoved;
        }

        private void Instance_ControllerRemoved(RsIrc5Controller rsIrc5Controller)
        {
            // Pending edits are discarded before the list is rebuilt; when the last controller is
            // gone, the editor closes instead.
            OnCancel();
            if (PaintStation.Instance.Controllers.Count > 0)
            {
                PopulateControllers();
                selectedController = PaintStation.Instance.ActiveController;
                Editor.OnControllerSelectionChanged(selectedController);
            }
            else
                OnClose();
        }

        private void Instance_ControllerAdded(RsIrc5Controller rsIrc5Controller)
        {
            OnCancel();
            PopulateControllers();
            selectedController = PaintStation.Instance.ActiveController;
            Editor.OnControllerSelectionChanged(selectedController);
        }

        private void PopulateControllers()
        {
            // A new collection gets a new default view, so the selection handlers are attached to
            // that view each time the list is rebuilt.
            this.Controllers = new ObservableCollection<PaintController>(PaintStation.Instance.Controllers);
            controllerView = CollectionViewSource.GetDefaultView(this.Controllers) as CollectionView;

            if (controllerView != null)
            {
                controllerView.CurrentChanging += ControllerView_CurrentChanging;
                // Each change of the current controller passes the newly current item to the
                // editor; CurrentChanging runs first and can veto the change.
                controllerView.CurrentChanged += (sender, args) =>
                    Editor.OnControllerSelectionChanged(controllerView.CurrentItem as PaintController);
            }
        }

        private void ControllerView_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            // During CurrentChanging the view's CurrentItem is still the controller being left, so
            // the prompt names the controller whose edits would be lost. Setting Cancel keeps the
            // view on it.
            if (this.Editor.IsDirty)
            {
                var newController = controllerView.CurrentItem as PaintController;
                if (newController != null)
                {
                    var confirm = ConfirmClose(newController);
                    if (confirm == System.Windows.Forms.DialogResult.Yes)
                        Editor.OnSave();
                    else if (confirm == System.Windows.Forms.DialogResult.No)
                        Editor.OnCancel();
                    else
                    {
                        e.Cancel = true;
                        this.selectedController = newController;
                    }
                }
            }
        }

        private static DialogResult ConfirmClose(PaintController currentController)
        {
            // The resource text is a format string whose first placeholder receives the controller
            // name.
            return UIHelper.ShowPPPMessageBox(string.Format(ResManager.GetString("MSG_SAVE_PROGRAM_CHANGES"),
                currentController.Name),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void OnSave()
        {
            this.Editor.OnSave();
        }

        public void OnCancel()
        {
            this.Editor.OnCancel();
        }
        
        public void OnClose()
        {
            // Events are detached while the prompt may be open and attached again only if closing
            // was cancelled, so an editor that stays open still reacts to controller changes.
            UnsubscribeEvents();
            if (!OnClosing())
            {
                UIManager.Instance.CloseRightTWControl();
            }
            else
            {
                SubscribeEvents();
            }
        }

        public bool OnClosing()
        {
            var isDialogCancelled = false;
            // With no controllers left, edits are discarded first, before the dirty check.
            if (DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintStation.Instance.Controllers.Count <= 0)
            {
                this.OnCancel();
            }
            if (this.Editor.IsDirty)
            {
                var confirm = ConfirmClose(selectedController);
                if (confirm == System.Windows.Forms.DialogResult.Yes)
                    this.Editor.OnSave();
                else if (confirm == System.Windows.Forms.DialogResult.No)
                    this.Editor.OnCancel();
                else
                    isDialogCancelled = true;
            }
            // True only when the user chose Cancel; an editor with no unsaved changes returns
            // false without prompting.
            return isDialogCancelled;
        }
    }
}
