using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.JobQueue
{
    /// <summary>
    /// The job queue of each paint controller, as read from the controller and read again when it
    /// changes, above the editor that adds jobs and edits the selected one.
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
            Editor = new UcJobQueueEditor();
            panel.Children.Add(Editor);
            Content = panel;
            Jobs.SelectionChanged += (s, e) => BindEditor();
            Editor.OnButtonClicked += Editor_OnButtonClicked;
            // The queues re-read the controller only while they have a QueueChanged subscriber.
            foreach (PaintController controller in PaintStation.Instance.Controllers.Where(c => c.JobQueue != null))
                controller.JobQueue.QueueChanged += JobQueue_QueueChanged;
            Unloaded += (s, e) => PaintStation.Instance.Controllers.Where(c => c.JobQueue != null).ToList().ForEach(c => c.JobQueue.QueueChanged -= JobQueue_QueueChanged);
            Refresh();
        }

        internal ListBox Jobs { get; }

        internal UcJobQueueEditor Editor { get; }

        private KeyValuePair<PaintController, IJobData>? Selected => (Jobs.SelectedItem as ListBoxItem)?.Tag as KeyValuePair<PaintController, IJobData>?;

        /// <summary>The selected job's controller; with no job selected, the active controller.</summary>
        private PaintController SelectedController => Selected?.Key ?? PaintStation.Instance.ActiveController;

        internal void Refresh()
        {
            Jobs.Items.Clear();
            foreach (PaintController controller in PaintStation.Instance.Controllers)
                foreach (IJobData job in controller.JobQueue?.Queue ?? new IJobData[0])
                    Jobs.Items.Add(new ListBoxItem { Content = controller.Name + ": " + job, Tag = new KeyValuePair<PaintController, IJobData>(controller, job) });
            BindEditor();
        }

        private void JobQueue_QueueChanged(object sender, IList<IJobData> queue)
        {
            Dispatcher.BeginInvoke(new Action(Refresh));
        }

        private void BindEditor()
        {
            // With no job selected the editor makes a new job for the active controller.
            PaintController controller = SelectedController;
            if (controller?.JobQueue != null)
                Editor.DataBind(controller, Selected?.Value, Selected == null ? -1 : controller.JobQueue.Queue.IndexOf(Selected.Value.Value), Selected == null ? EditType.New : EditType.Edit);
        }

        private void Editor_OnButtonClicked(object sender, JobQueueEditorEventArgs e)
        {
            if (e.Button != UcJobQueueEditor.ClickedButton.OK) return;
            foreach (PaintController target in e.AppendToAllControllers ? PaintStation.Instance.Controllers.Where(c => c.JobQueue != null).ToList() : new List<PaintController> { SelectedController })
                if (e.EditType == EditType.Edit) target.JobQueue.ModifyJob(e.Job);
                else target.JobQueue.Append(e.Job);
        }
    }
}
