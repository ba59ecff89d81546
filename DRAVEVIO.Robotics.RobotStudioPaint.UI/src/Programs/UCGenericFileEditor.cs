/*
 * WPF shell for a file editor: it creates the shared view model, loads the editor content chosen
 * by type into a placeholder grid, sets localized button texts and binds itself to the view model.
 * The view model's Editor and the child control's DataContext are the same VmManagePrograms
 * instance, so Apply, Cancel and Close act on exactly what the child shows.
 */
using System.Text;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs.Manage_Programs;
using System.Windows;
using System.Windows.Controls;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs
{
    /// <summary>
    /// Interaction logic for UCGenericFileEditor.xaml
    /// </summary>
    public partial class UCGenericFileEditor : UserControl
    {
        private readonly VmGenericFileEditor vmGenericEditor;

        public VmGenericFileEditor VmGenericEditor
        {
            get { return vmGenericEditor; }
        }

        public UCGenericFileEditor(FileEditorType editorType)
        {
            InitializeComponent();
            // Created before LoadEditor, which assigns this object's Editor property.
            vmGenericEditor = new VmGenericFileEditor();
            LoadEditor(editorType);
            SetControlsText();
            Background = UIHelper.GetRSBackGroundColor();
            DataContext = vmGenericEditor;
        }

        private void LoadEditor(FileEditorType editorType)
        {
            // Only Programs loads an editor. Any other type leaves the placeholder empty and
            // Editor unassigned.
            switch (editorType)
            {
                case FileEditorType.Programs:
                    vmGenericEditor.Editor = new VmManagePrograms();
                    // The child gets the same instance stored in Editor, not a new one.
                    var managePrograms = new UCManagePrograms(vmGenericEditor.Editor as VmManagePrograms);
                    gridPlaceHolder.Children.Clear();
                    gridPlaceHolder.Children.Add(managePrograms);
                    break;
                default:
                    break;
            }
        }
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the combo box on the view's current controller; if the view did not move, for
            // example because the change was cancelled at the save prompt, the combo box selection
            // is put back.
            if (vmGenericEditor.controllerView.CurrentPosition != cbRobot.SelectedIndex)
                cbRobot.SelectedIndex = vmGenericEditor.controllerView.CurrentPosition;
        }
        private void SetControlsText()
        {
            this.txtRobot.Text = ResManager.GetString("ROBOT_TEXT");
            this.btnApply.Content = ResManager.GetString("BTN_APPLY");
            this.btnCancel.Content = ResManager.GetString("BTN_CANCEL");
            this.btnClose.Content = ResManager.GetString("BTN_CLOSE");
        }
    }
}
