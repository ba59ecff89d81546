// Stand-in for the host program's API (DRAVEVIO RobotStudio): a robot without a joint model jumps by its tool, and its controller's robot follows.
using System;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Mechanism
    {
        /// <summary>The tool's frame goes to the target, the task's controller gets the pose in the base frame (mm), and the joints report a change.</summary>
        internal bool JumpTool(RsTarget target, RsToolData tool)
        {
            tool.Frame.GlobalMatrix = target.Transform.GlobalMatrix;
            var m = Transform.GlobalMatrix.Inverse() * tool.Frame.GlobalMatrix;
            var q = m.Quaternion;
            if (Guid.TryParse((target.FindParent<RsTask>()?.Parent as RsIrc5Controller)?.SystemId, out var id))
                global::DRAVEVIO.Robotics.Controllers.ControllerSystem.MoveRobot(id, new[] { m.t.x * 1000, m.t.y * 1000, m.t.z * 1000, q.q1, q.q2, q.q3, q.q4 });
            return SetJointValues(GetJointValues(), true);
        }
    }
}
