using System.ComponentModel;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Release mode type.
    /// </summary>
    public enum FeatureMode
    {
        /// <summary>
        /// Premium
        /// </summary>
        [Description("Premium")]
        Premium = 0,
        /// <summary>
        /// Basic
        /// </summary>
        [Description("Basic")]
        Basic = 1,
        /// <summary>
        /// Shopfloor
        /// </summary>
        [Description("Shopfloor")]
        ShopFloorSpecific = 2,
        /// <summary>
        /// Shopfloor Partial
        /// </summary>
        [Description("Shopfloor Partial")]
        ShopFloorPartial = 3
    }
}
