using System.Linq;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.JobQueue
{
    /// <summary>
    /// The job queue of each paint controller, as read from the controller, above the editor that
    /// adds and edits jobs.
    /// </summary>
    public class UcJobQueueControl : UserControl
    {
        public UcJobQueueControl()
        {
            Width = 400;
            Height = 500;
            var panel = new StackPanel();
            Jobs = new ListBox { Height = 250 };
            panel.Children.Add(Jobs);
            panel.Children.Add(new UcJobQueueEditor());
            Content = panel;
            Refresh();
        }

        internal ListBox Jobs { get; }

        internal void Refresh()
        {
            Jobs.Items.Clear();
            foreach (PaintController controller in PaintStation.Instance.Controllers)
                foreach (IJobData job in controller.JobQueue?.Queue ?? new IJobData[0])
                    Jobs.Items.Add(controller.Name + ": " + job);
        }
    }
}
