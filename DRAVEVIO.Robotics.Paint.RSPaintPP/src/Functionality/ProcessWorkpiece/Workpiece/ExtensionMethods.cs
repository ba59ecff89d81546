/*
 * Extension that turns the protected DoubleBuffered property of a ListView on or off through
 * reflection, because the property is not public.
 */
using System.Reflection;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece
{
    public static class ExtensionMethods
    {
        public static void DoubleBuffered(this ListView dgv, bool setting)
        {
            var dgvType = dgv.GetType();
            var pi = dgvType.GetProperty("DoubleBuffered",
                BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
}
