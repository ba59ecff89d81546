using System;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.JobQueue
{
    /// <summary>
    /// What a click in the job queue editor sends: the button, the job (null on Cancel), the kind
    /// of edit and whether the job goes to all controllers.
    /// </summary>
    public class JobQueueEditorEventArgs : EventArgs
    {
        public JobQueueEditorEventArgs(UcJobQueueEditor.ClickedButton button, IJobData job, EditType editType, bool appendToAllControllers)
        {
            Button = button;
            Job = job;
            EditType = editType;
            AppendToAllControllers = appendToAllControllers;
        }

        public UcJobQueueEditor.ClickedButton Button { get; }

        public IJobData Job { get; }

        public EditType EditType { get; }

        public bool AppendToAllControllers { get; }
    }
}
