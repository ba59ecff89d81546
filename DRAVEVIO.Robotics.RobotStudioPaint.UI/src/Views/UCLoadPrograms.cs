/*
 * Builds a WPF view for loading program modules. It holds a combo box of the active controller's
 * programs, a check box for each .mod file in the controller's programs folder, and a load button.
 * Both lists are filled once, when the view is made. Load passes the ticked module names, each
 * with the reload action, and the chosen program's number to the workpiece manager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Lists the programs and the program modules of the active controller, a check box each module,
    /// and loads the ticked modules of the picked program into its task through the program loader.
    /// </summary>
    public class UCLoadPrograms : UserControl
    {
        private readonly ComboBox cmbPrograms = new ComboBox { DisplayMemberPath = "Name" };
        private readonly ListBox lstModules = new ListBox { Height = 300 };

        public UCLoadPrograms()
        {
            Width = 300;
            Height = 360;
            var load = new Button { Content = ResManager.GetString("RIBBON_LOAD_PROGRAMS") };
            load.Click += (s, e) => Load();
            var panel = new StackPanel();
            panel.Children.Add(cmbPrograms);
            panel.Children.Add(lstModules);
            panel.Children.Add(load);
            Content = panel;
            PaintController controller = PaintStation.Instance?.ActiveController;
            cmbPrograms.ItemsSource = controller?.Programs;
            // Picks the first program; with no programs nothing is selected and Load does nothing.
            cmbPrograms.SelectedIndex = 0;
            // A missing folder leaves the module list empty. Each check box shows the file name
            // without .mod, which is also the module name passed on.
            if (controller != null && System.IO.Directory.Exists(controller.ProgramsDirectory))
                foreach (string file in System.IO.Directory.GetFiles(controller.ProgramsDirectory, "*.mod"))
                    lstModules.Items.Add(new CheckBox { Content = System.IO.Path.GetFileNameWithoutExtension(file) });
        }

        /// <summary>
        /// Each read builds a new list from the current ticks.
        /// </summary>
        internal List<ModuleData> SelectedModules =>
            lstModules.Items.OfType<CheckBox>().Where(c => c.IsChecked == true).Select(c => new ModuleData { ModuleName = (string)c.Content, Action = LoadAction.Reload }).ToList();

        private void Load()
        {
            PaintController controller = PaintStation.Instance?.ActiveController;
            if (controller != null && cmbPrograms.SelectedItem is BusinessLayer.Program program && SelectedModules.Count > 0)
                WorkPieceManager.Instance.LoadModules(controller, program.Number, SelectedModules);
        }
    }
}
