/*
 * Declares the uxtheme.dll visual-style calls and the part and state ids used to draw a themed
 * horizontal scroll-bar thumb and gripper. The theme check returns 0 on platforms other than
 * Windows NT, so the native library is not called there.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    /// <summary>
    /// The visual style (uxtheme) calls that UxTheme draws the slider with.
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// Part and state ids of the scroll-bar theme class, passed to DrawThemeBackground.
        /// </summary>
        public const int SBP_THUMBBTNHORZ = 2;
        public const int SBP_GRIPPERHORZ = 8;
        public const int SCRBS_NORMAL = 1;
        public const int SCRBS_HOT = 2;
        public const int SCRBS_PRESSED = 3;

        /// <summary>
        /// Sequential layout with four ints matches the native RECT passed by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left, Top, Right, Bottom;
            /// <summary>
            /// Right and Bottom are the exclusive edges of the Rectangle, as in a native RECT.
            /// </summary>
            public RECT(Rectangle r) { Left = r.Left; Top = r.Top; Right = r.Right; Bottom = r.Bottom; }
        }

        /// <summary>Visual styles exist only on Windows; elsewhere no theme is applied.</summary>
        public static int IsAppThemed()
        {
            // The platform is checked before the call, so uxtheme.dll is only loaded on Windows
            // NT.
            return Environment.OSVersion.Platform == PlatformID.Win32NT ? NativeIsAppThemed() : 0;
        }

        [DllImport("uxtheme.dll", EntryPoint = "IsAppThemed")]
        private static extern int NativeIsAppThemed();

        /// <summary>
        /// Unicode marshals the class list as a UTF-16 string; the call returns a theme handle.
        /// </summary>
        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr OpenThemeData(IntPtr hwnd, string classList);

        [DllImport("uxtheme.dll")]
        public static extern int DrawThemeBackground(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT rect, ref RECT clipRect);
    }
}
