/*
 * Declares the Windows messages, flags, structures and imports that an extended common file dialog
 * uses. The hook delegate, the dialog structure and the notification structure go together: the
 * dialog calls the hook, and a notification's lParam points to an OFNOTIFY whose lpOFN points back
 * to the dialog structure. The registry imports create, override, write and close keys.
 */
using System;
using System.Runtime.InteropServices;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Compute
{
    /// <summary>Windows API calls of the extended file dialog (common dialog, windows, registry).</summary>
    internal static class Win32
    {
        /// <summary>
        /// Message numbers that a file dialog hook procedure receives.
        /// </summary>
        public const int WM_NOTIFY = 0x004E, WM_COMMAND = 0x0111;
        /// <summary>
        /// Common dialog messages sent to the dialog window with SendMessage.
        /// </summary>
        public const uint CDM_GETSPEC = 0x0464, CDM_GETFOLDERPATH = 0x0466, CDM_SETCONTROLTEXT = 0x0468, CDM_HIDECONTROL = 0x0469;
        /// <summary>
        /// SetWindowPos flags; combined, they keep a window's size, position, z-order or activation
        /// as they are.
        /// </summary>
        public const uint SWP_NOSIZE = 0x0001, SWP_NOMOVE = 0x0002, SWP_NOZORDER = 0x0004, SWP_NOACTIVATE = 0x0010;
        /// <summary>
        /// Value types passed as the type argument of RegSetValueEx.
        /// </summary>
        public const int REG_SZ = 1, REG_DWORD = 4;

        /// <summary>
        /// The callback set in lpfnHook. The delegate has to stay referenced while the dialog runs,
        /// or the garbage collector can free it while native code still calls it.
        /// </summary>
        public delegate IntPtr FileDlgHookProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// A class, not a struct, so it is marshalled by reference. The fields follow the native
        /// layout in order. With CharSet.Auto, the strings go as Unicode on current Windows.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class OPENFILENAME
        {
            /// <summary>
            /// Set this to the marshalled size of the structure before the call.
            /// </summary>
            public int lStructSize;
            public IntPtr hwndOwner;
            public IntPtr hInstance;
            public string lpstrFilter;
            public IntPtr lpstrCustomFilter;
            public int nMaxCustFilter;
            public int nFilterIndex;
            /// <summary>
            /// A buffer the caller allocates and frees, of nMaxFile characters, which receives the
            /// chosen path.
            /// </summary>
            public IntPtr lpstrFile;
            public int nMaxFile;
            public IntPtr lpstrFileTitle;
            public int nMaxFileTitle;
            public string lpstrInitialDir;
            public string lpstrTitle;
            public int Flags;
            public short nFileOffset;
            public short nFileExtension;
            public string lpstrDefExt;
            public IntPtr lCustData;
            public FileDlgHookProc lpfnHook;
            public string lpTemplateName;
            public IntPtr pvReserved;
            public int dwReserved;
            public int FlagsEx;
        }

        /// <summary>
        /// Holds the NMHDR header fields in flattened form, followed by the pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct OFNOTIFY
        {
            public IntPtr hdr_hwndFrom;
            public IntPtr hdr_idFrom;
            public int hdr_code;
            public IntPtr lpOFN;
            public IntPtr pszFile;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left, top, right, bottom;
            /// <summary>
            /// Sets all four edges at once.
            /// </summary>
            public RECT(int left, int top, int right, int bottom) { this.left = left; this.top = top; this.right = right; this.bottom = bottom; }
        }

        [DllImport("comdlg32.dll", CharSet = CharSet.Auto)] public static extern bool GetOpenFileName([In, Out] OPENFILENAME ofn);
        [DllImport("comdlg32.dll", CharSet = CharSet.Auto)] public static extern bool GetSaveFileName([In, Out] OPENFILENAME ofn);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)] public static extern IntPtr GetModuleHandle(string moduleName);
        [DllImport("user32.dll")] public static extern IntPtr GetParent(IntPtr hWnd);
        [DllImport("user32.dll")] public static extern IntPtr SetParent(IntPtr child, IntPtr newParent);
        [DllImport("user32.dll")] public static extern IntPtr GetDlgItem(IntPtr hDlg, int id);
        [DllImport("user32.dll")] public static extern bool GetClientRect(IntPtr hWnd, ref RECT rect);
        [DllImport("user32.dll")] public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);
        [DllImport("user32.dll")] public static extern bool SetWindowPos(IntPtr hWnd, IntPtr after, int x, int y, int cx, int cy, uint flags);
        [DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)] public static extern int RegCreateKey(IntPtr hKey, string subKey, ref IntPtr result);
        [DllImport("advapi32.dll")] public static extern int RegOverridePredefKey(IntPtr hKey, IntPtr newKey);
        /// <summary>
        /// The size is in bytes, including the ending null of the string.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)] public static extern int RegSetValueEx(IntPtr hKey, string name, int reserved, int type, string data, int size);
        /// <summary>
        /// The overload for REG_DWORD values. The size is the byte count of the array data.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)] public static extern int RegSetValueEx(IntPtr hKey, string name, int reserved, int type, int[] data, int size);
        [DllImport("advapi32.dll")] public static extern int RegCloseKey(IntPtr hKey);
    }
}
