using System.Windows.Forms;


namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Stores all the keyboard Shortcuts defined for the Paint Studio.
    /// </summary>
    public static class KeyboardShortcuts
    {
        /// <summary>
        /// Browse Workpiece is pressed
        /// </summary>
        public static Keys[] BrowseWorkpiece => new Keys[] { Keys.Control | Keys.W };
        /// <summary>
        /// Run Full simulation is pressed
        /// </summary>
        public static Keys[] FullSimulation => new Keys[] { Keys.Control | Keys.E };

        /// <summary>
        /// Jog Conveyor button is pressed .
        /// </summary>
        public static Keys[] JogConveyor => new Keys[] { Keys.Control | Keys.I };
        /// <summary>
        /// UnExamine current working right is pressed.
        /// </summary>
        public static Keys[] UnExamine => new Keys[] { Keys.Control | Keys.N };
        /// <summary>
        /// Show/Hide OLP Panel is pressed.
        /// </summary>
        public static Keys[] ShowHidePanels => new Keys[] { Keys.Control | Keys.P };
        /// <summary>
        /// Property Pane is pressed.
        /// </summary>
        public static Keys[] PropertyPane => new Keys[] { Keys.Alt | Keys.Back | Keys.MButton | Keys.LButton };
        /// <summary>
        /// Check Trigonometry error .
        /// </summary>
        public static Keys[] CheckTrigError => new Keys[] { Keys.Control | Keys.T };
        /// <summary>
        /// Check reachability button is pressed.
        /// </summary>
        public static Keys[] Reachability => new Keys[] { Keys.Control | Keys.J };
        /// <summary>
        /// Brush Table Button is pressed.
        /// </summary>
        public static Keys[] BrushTable => new Keys[] { Keys.Control | Keys.B };
        /// <summary>
        /// Load Programs button is pressed..
        /// </summary>
        public static Keys[] LoadPrograms => new Keys[] { Keys.Control | Keys.L };
        /// <summary>
        /// Load Modules button is pressed.
        /// </summary>
        public static Keys[] LoadModule => new Keys[] { Keys.Control | Keys.Q };
        /// <summary>
        /// New Program butoon is pressed.
        /// </summary>
        public static Keys[] NewProgram => new Keys[] { Keys.Control | Keys.N };
        /// <summary>
        /// Refresh button is pressed.
        /// </summary>
        public static Keys[] Refresh => new Keys[] { Keys.F5 };
        /// <summary>
        /// Check programs Button is pressed.
        /// </summary>
        public static Keys[] CheckProgram => new Keys[] { Keys.Control | Keys.G };
        /// <summary>
        /// Distribute Button is pressed.
        /// </summary>
        public static Keys[] Distribute => new Keys[] { Keys.Control | Keys.D };
        /// <summary>
        ///  Mapping Button is pressed.
        /// </summary>
        public static Keys[] Mapping => new Keys[] { Keys.Control | Keys.M };
        /// <summary>
        /// Help Button is pressed.
        /// </summary>
        public static Keys[] Help => new Keys[] { Keys.Control | Keys.F1 };
        /// <summary>
        /// About Button is pressed.
        /// </summary>
        public static Keys[] About => new Keys[] { Keys.Control | Keys.A };
        /// <summary>
        /// UAS Button is pressed.
        /// </summary>
        public static Keys[] UAS => new Keys[] { Keys.Control | Keys.U };

    }
}
