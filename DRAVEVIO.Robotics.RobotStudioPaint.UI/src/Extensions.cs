/*
 * Keeps the highlight of graphic components in step with a ListBox's items. Adding an item
 * highlights it, removing an item clears its highlight, and clearing the box un-highlights every
 * listed component before the items are dropped.
 */
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using RobotStudio.API.Internal;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	public static class Extensions
	{
		public static void CustomAdd(this ListBox.ObjectCollection obj, GraphicComponent component)
		{
			obj.Add(component);
			UIHelper.Highlight(component, true);
		}
		public static void CustomRemove(this ListBox.ObjectCollection obj, GraphicComponent component)
		{
			obj.Remove(component);
			UIHelper.Highlight(component, false);
		}
		public static void CustomClear(this ListBox.ObjectCollection obj)
		{
			// ToList takes a snapshot of the items before highlights change. Items that are not
			// GraphicComponent get no highlight call and are simply cleared.
			foreach (GraphicComponent comp in obj.OfType<GraphicComponent>().ToList())
				UIHelper.Highlight(comp, false);
			obj.Clear();
		}

		public static void EnableSelectionHighlight(this GraphicPicker picker, bool enable)
		{
		}
	}
}
