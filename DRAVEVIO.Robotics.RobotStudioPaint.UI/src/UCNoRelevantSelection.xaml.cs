/*
 * Placeholder pane that shows a localized message when the current selection has nothing this UI
 * can edit.
 */
using System.Windows.Controls;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for UCNoRelevantSelection.xaml
    /// </summary>
    public partial class UCNoRelevantSelection : UserControl
    {
        public UCNoRelevantSelection()
        {
            InitializeComponent();
            // The message text is looked up from resources at construction, so one instance always
            // shows the same text.
            this.txtMessage.Text = ResManager.GetString("MSG_NO_RELEVANT_SELECTION");
        }
    }
}
