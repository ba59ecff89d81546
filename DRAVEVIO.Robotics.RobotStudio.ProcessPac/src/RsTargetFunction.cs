/*
 * Base form of a target function call: a function name, its argument text and the unique id of the
 * target it applies to.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public class RsTargetFunction
    {
        public string Name { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public string TargetUniqueId { get; set; } = string.Empty;

        public RsTargetFunction()
        {

        }
        public RsTargetFunction(string Name, string Text, string TargetUniqueId)
        {
            this.Name = Name;
            this.Text = Text;
            this.TargetUniqueId = TargetUniqueId;
        }

        public string GetFunctionAsString()
        {
            // For Name Offs and Text "p10,0,0,5" this yields "Offs(p10,0,0,5)".
            return $"{Name}({Text})";
        }
        public RsTargetFunction CleanCopy()
        {
            // Always returns a plain RsTargetFunction holding only the three strings.
            return new RsTargetFunction(Name, Text, TargetUniqueId);
        }
    }
}
