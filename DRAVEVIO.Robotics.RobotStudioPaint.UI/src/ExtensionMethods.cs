/*
 * Sets a ListView's DoubleBuffered property through reflection, because that property is not
 * public on WinForms controls.
 */
using System.Reflection;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public static class ExtensionMethods
    {

        public static void DoubleBuffered(this ListView dgv, bool setting)
        {
            dgv.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dgv, setting);
        }
    }
}
