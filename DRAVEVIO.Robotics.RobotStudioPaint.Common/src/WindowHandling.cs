/*
 * Moves the RobotStudio main window into or out of the always-on-top band through the Win32
 * SetWindowPos call, and closes the application through UIEnvironment.Exit. Both window methods
 * look the process up by name on each call and do nothing when none is found.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common;

public static class WindowHandling
{
    private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
    private static readonly IntPtr HWND_TOP = new IntPtr(0);
    private static readonly IntPtr HWND_NONTOPMOST = new IntPtr(-2);

    private const uint SWP_NOSIZE = 0x0001;
    private const uint SWP_NOMOVE = 0x0002;
    private const uint SWP_SHOWWINDOW = 0x0040;

    [DllImport("user32.dll")]
    private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
        int X, int Y, int cx, int cy, uint uFlags);

    public static void SetWindowTopMost()
    {
        var process = GetRobotStudioProcess();
        if (process != null)
        {
            // The zero position and size are ignored, since SWP_NOMOVE and SWP_NOSIZE keep the
            // window's current bounds.
            SetWindowPos(process.MainWindowHandle, HWND_TOPMOST, 0, 0, 0, 0,
                SWP_NOMOVE | SWP_NOSIZE | SWP_SHOWWINDOW);
        }
    }

    public static void SetWindowNonTopMost()
    {
        var process = GetRobotStudioProcess();
        if (process != null)
        {
            SetWindowPos(process.MainWindowHandle, HWND_NONTOPMOST, 0, 0, 0, 0,
                SWP_NOMOVE | SWP_NOSIZE | SWP_SHOWWINDOW);
        }
    }

    public static void CloseRobotStudio()
    {
        UIEnvironment.Exit();
    }

    private static Process GetRobotStudioProcess()
    {
        var processes = Process.GetProcessesByName("RobotStudio");
        // With several matching processes only the first returned is used, and null tells callers
        // none is running.
        return processes.Length > 0 ? processes[0] : null;
    }
}
