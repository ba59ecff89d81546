using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.PropertyPanes
{
    /// <summary>
    /// The joint target that the modify pane edits.
    /// </summary>
    public class UCModifyJointTargetViewModel : ViewBase
    {
        public UCModifyJointTargetViewModel(RsJointTarget jointTarget)
        {
            JointTarget = jointTarget;
        }

        public RsJointTarget JointTarget { get; }
    }
}
