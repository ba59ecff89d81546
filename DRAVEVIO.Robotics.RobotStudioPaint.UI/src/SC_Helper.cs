/*
 * Adds and removes one spray cone SmartComponent per controller in the active station. Each cone
 * carries the controller's unique id in an attribute and is found again through that attribute.
 * With no active station every call returns without a change.
 */
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// The spray cone smart component of each paint controller: one per controller, found by the
    /// controller's unique id in its attributes.
    /// </summary>
    internal static class SC_Helper
    {
        /// <summary>
        /// Attribute key that ties a component to a controller's unique id.
        /// </summary>
        private const string ControllerIdAttribute = "Painting.SprayCone.ControllerId";

        internal static void CreateSprayConeSmartComponents()
        {
            foreach (PaintController controller in PaintStation.Instance.Controllers)
                CreateSprayConeSmartComponents(controller.Irc5Controller);
        }

        internal static void CreateSprayConeSmartComponents(RsIrc5Controller controller)
        {
            Station station = Station.ActiveStation;
            // Returns early if the controller already has a cone, so repeated calls never add a
            // second one.
            if (station == null || controller == null || Find(station, controller.UniqueId) != null)
                return;
            // The name only carries the controller name; lookups go by the id attribute instead.
            var cone = new SmartComponent { Name = "SprayCone_" + controller.Name };
            cone.Attributes.Add(ControllerIdAttribute, controller.UniqueId);
            station.GraphicComponents.Add(cone);
        }

        internal static void RemoveSprayConeSmartComponents(string controllerId)
        {
            Station station = Station.ActiveStation;
            SmartComponent cone = station == null ? null : Find(station, controllerId);
            if (cone != null)
                station.GraphicComponents.Remove(cone);
        }

        /// <summary>
        /// Components without the attribute are skipped before it is read, and the first match
        /// wins.
        /// </summary>
        private static SmartComponent Find(Station station, string controllerId) =>
            station.GraphicComponents.OfType<SmartComponent>().FirstOrDefault(c => c.Attributes.ContainsAttributeKey(ControllerIdAttribute) && (string)c.Attributes[ControllerIdAttribute] == controllerId);
    }
}
