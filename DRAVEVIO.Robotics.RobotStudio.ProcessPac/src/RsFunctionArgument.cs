/*
 * Holds one function argument as text, defaulting to "0", not optional and enabled.
 */
namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public class RsFunctionArgument
    {
        public string Value { get; set; } = "0";
        public bool Optional { get; set; } = false;
        public bool Enabled { get; set; } = true;
        public RsFunctionArgument()
        {
            
        }
    }
}
