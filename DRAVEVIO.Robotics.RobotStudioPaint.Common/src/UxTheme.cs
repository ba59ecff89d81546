using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
	public class UxTheme
	{
		/// <summary>
		/// Are visual syles enabled
		/// </summary>
		private static bool m_useThemes = false;
		public static bool UseThemes
		{
			get { return m_useThemes; }
		}

		/// <summary>
		/// Theme handle
		/// </summary>
		private static IntPtr m_hThemeButton = (IntPtr)0;
		private static IntPtr m_hThemeEdit = (IntPtr)0;
		private static IntPtr m_hThemeScrollBar = (IntPtr)0;

		/// <summary>
		/// Is this a system we can use themes on?
		/// </summary>
		static UxTheme()
		{
			// only for Xp and higher platforms
			Version minOSVersion = new Version(5, 1);
			if (Environment.OSVersion.Version < minOSVersion)
			{
				m_useThemes = false;
				return;
			}

			// Check if theming is applied to the current app and get a theme handle if so
			if (Win32.IsAppThemed() != 0)
			{
				m_hThemeButton = Win32.OpenThemeData(IntPtr.Zero, "BUTTON");
			}
			// Themes count as available only if a button theme handle was actually opened.
			if (m_hThemeButton != IntPtr.Zero)
			{
				m_useThemes = true;
			}
			if (m_useThemes)
			{
				m_hThemeEdit = Win32.OpenThemeData(IntPtr.Zero, "EDIT");
				m_hThemeScrollBar = Win32.OpenThemeData(IntPtr.Zero, "SCROLLBAR");
			}
		}

		/// <summary>
		/// Draw a correct thumb button using visual styles.
		/// </summary>
		public static void DrawScrollBarThumbButton(Graphics g, Rectangle rect, bool showGripper, bool bHot, bool bPressed)
		{
			if (UxTheme.UseThemes)
			{
				// The device context must be released before the Graphics is used again, so every
				// themed path ends with ReleaseHdc.
				IntPtr hdc = g.GetHdc();
				Win32.RECT r = new Win32.RECT(rect);
				Int32 state = bHot ? Win32.SCRBS_HOT : Win32.SCRBS_NORMAL;
				// In this control bPressed is passed the focus state, so a focused slider draws
				// its thumb as pressed.
				if (bPressed)
				{
					state = Win32.SCRBS_PRESSED;
				}
				Win32.DrawThemeBackground(m_hThemeScrollBar, hdc, Win32.SBP_THUMBBTNHORZ, state, ref r, ref r);
				if (showGripper)
				{
					Win32.DrawThemeBackground(m_hThemeScrollBar, hdc, Win32.SBP_GRIPPERHORZ, state, ref r, ref r);
				}
				g.ReleaseHdc(hdc);	
				return;
			}

			ControlPaint.DrawButton(g, rect, System.Windows.Forms.ButtonState.Normal);
		}
	}
}
