/*
 * Extensions on a ListBox item collection keep each listed GraphicComponent's color in step with
 * whether it is listed. Added components turn blue and removed or cleared ones return to gray.
 * Components whose name contains Envelope get half opacity instead, blue while listed and green
 * otherwise. The picker extension takes no action.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece
{
    public static class Extensions
    {
        /// <summary>
        /// These colors are shared by every list that uses these extensions: blue marks a listed
        /// component, and gray is the look it returns to.
        /// </summary>
        private static Color _newAppliedColor = Color.Blue;
        private static Color _defColor = Color.Gray;
        private static Color NewSelectionColor { get { return _newAppliedColor; } }

        public static void CustomAdd(this ListBox.ObjectCollection obj, GraphicComponent component)
        {
            obj.Add(component);
            component.Color = NewSelectionColor;
            if(component.Name.Contains("Envelope"))
            {
                component.Color = NewSelectionColor;
                component.Opacity = 0.5;
            }
        }

        public static void CustomRemove(this ListBox.ObjectCollection obj, GraphicComponent component)
        {
            component.Color = _defColor;
            obj.Remove(component);
            // Envelope components are reset to green at half opacity, replacing the gray set
            // above.
            if(component.Name.Contains("Envelope"))
            {
                component.Color = Color.Green;
                component.Opacity = 0.5;
            }
        }

        public static void CustomClear(this ListBox.ObjectCollection obj)
        {
            // Save the components into a separate list in order to be able to set color after we call obj.Clear()
            var list = obj.OfType<GraphicComponent>().ToList();

            // Restore color settings to default for all elements
            foreach (var component in list)
            {
                // Same envelope rule as CustomRemove: green at half opacity, and every other
                // component gray.
                if(component.Name.Contains("Envelope"))
                {
                    component.Color = Color.Green;
                    component.Opacity = 0.5;
                }
                else
                {
                    component.Color = _defColor;
                }
            }
            
            // Clear list
            obj.Clear();
        }

        public static void EnableSelectionHighlight(this GraphicPicker picker, bool enable)
        {
        }

    }
}
