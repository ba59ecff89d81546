/*
 * Holds the slider's layout sizes, covering height, minimum width, gripper and button dimensions,
 * as static fields shared by all sliders.
 */
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    public class Metrics
    {
        public Metrics()
        {
        }

        public static int SliderHeight = 18;
        public static int SliderMinWidth = 50;
        public static int SliderGripperWidth = 35;
        public static int SliderButtonWidth = 22;
        public static int SliderButtonHeight = 18;
    }
}
