/*
 * Holds one mechanism with a list of joint-value arrays. The two-argument constructor seeds that
 * list with a single array, and further arrays can be appended directly through the public list
 * field.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public class AnimationMechanismPathSegment
    {
        public bool TaskMechanism { get; }
        public string TaskName { get; } = string.Empty;
        public Mechanism Mechanism { get; }
        public List<double[]> AxesValueList = new List<double[]>();

        public AnimationMechanismPathSegment()
        {

        }
        public AnimationMechanismPathSegment(Mechanism Mechanism, double[] AxesValues) 
        {
            this.Mechanism = Mechanism;
            AxesValueList.Add(AxesValues);
        }
    }
}
