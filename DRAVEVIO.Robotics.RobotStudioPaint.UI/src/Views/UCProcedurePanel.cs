using System.Collections.ObjectModel;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// One row of the associate-procedure view: a procedure ("module/procedure") and the panel it
    /// paints, chosen from a combo box. Index 0 of the list is the blank "no panel" entry.
    /// </summary>
    public class UCProcedurePanel : UserControl
    {
        private readonly TextBlock txtModule = new TextBlock { Width = 160 };

        public UCProcedurePanel()
        {
            cbPanels = new ComboBox { ItemsSource = PanelList, DisplayMemberPath = "Name", Width = 140 };
            var row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(imageWarning);
            row.Children.Add(txtModule);
            row.Children.Add(cbPanels);
            Content = row;
        }

        public ObservableCollection<PaintPanel> PanelList { get; } = new ObservableCollection<PaintPanel>();

        public ComboBox cbPanels { get; }

        public Image imageWarning { get; } = new Image { Width = 16, Height = 16 };

        public PaintPanel SelectedPanel
        {
            get { return cbPanels.SelectedItem as PaintPanel; }
            set { cbPanels.SelectedItem = value; }
        }

        public string ModuleName
        {
            get { return txtModule.Text; }
            set { txtModule.Text = value; }
        }
    }
}
