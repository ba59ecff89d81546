namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// This class stores names highly related to RobotStudio.
    /// </summary>
    public static class RSNames
    {
        /// <summary>
        /// Name used in RobotStudio Outlook.
        /// </summary>
        /// <remarks>This kind of name is reserved for future usage.</remarks>
        public static readonly string XClippingCurve; 
        /// <summary>
        /// Name used in RobotStudio Outlook.
        /// </summary>
        /// <remarks>This kind of name is reserved for future usage.</remarks>
        public static readonly string YClippingCurve;
        /// <summary>
        /// Name used in RobotStudio Outlook.
        /// </summary>
        /// <remarks>This kind of name is reserved for future usage.</remarks>
        public static readonly string ZClippingCurve;

        /// <summary>
        /// Static constructor runs once before first use, so these names are fixed for the process
        /// lifetime.
        /// </summary>
        static RSNames()
        {
            // These names become the wire group names that Grid uses when an axis produces curves.
            XClippingCurve = "X_ClipCurve";
            YClippingCurve = "Y_ClipCurve";
            ZClippingCurve = "Z_ClipCurve";
        }
    }
}
