/*
 * Holds one animation step: joint values for a task's mechanism and, separately, for a mechanism
 * in a coordinated task. Each constructor fills only one side, and UpdateMainValues can set the
 * main side later.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public class AnimationPoint
    {
        /// <summary>
        /// Defaults to an empty string rather than null, so it stays empty when only the main side
        /// is set.
        /// </summary>
        public string CordinationdTaskName { get; set; } = string.Empty;

        public Mechanism TaskMechanism { get; set; }
        public double[] JointValues { get; set; }

        public Mechanism CordinationdMechanism { get; set; }
        public double[] CordinationdJointValues { get; set; }

        public AnimationPoint() { }
        public AnimationPoint(Mechanism TaskMechanism, double[] JointValues)
        {
            this.TaskMechanism = TaskMechanism;
            this.JointValues = JointValues;
        }
        /// <summary>
        /// Leaves TaskMechanism and JointValues null until UpdateMainValues is called.
        /// </summary>
        public AnimationPoint(string CordinationdTaskName, Mechanism CordinationdMechanism, double[] CordinationdJointValues)
        {
            this.CordinationdTaskName = CordinationdTaskName;
            this.CordinationdMechanism = CordinationdMechanism;
            this.CordinationdJointValues = CordinationdJointValues;
        }

        /// <summary>
        /// Replaces both main fields together and leaves the coordinated fields as they were.
        /// </summary>
        public void UpdateMainValues(Mechanism TaskMechanism, double[] JointValues)
        {
            this.TaskMechanism = TaskMechanism;
            this.JointValues = JointValues;
        }
    }    
}
