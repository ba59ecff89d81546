/*
 * Wraps the Win32 GetOpenFileName and GetSaveFileName calls with an explorer-style hook so that
 * Windows Forms code can show open or save dialogs with extra panels. ShowDialog fills an
 * OPENFILENAME from the properties and temporarily redirects a predefined registry key so the
 * places bar reads custom entries. It then runs the dialog, parses the returned character buffer
 * into FileNames and undoes the registry change. While the dialog is open, HookProc lays out the
 * extension controls on its first call, recenters the window, raises FileOk, FileNameChanged and
 * FilterIndexChanged, and in folder mode accepts a folder directly. The sealed subclasses only
 * change option flags, and FileDialogPlace describes one places bar entry, either by path or by
 * CSIDL.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using DRAVEVIO.Robotics.RobotStudio.Environment;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Compute
{
	/// <summary>
	/// Base class for file dialogs.
	/// </summary>
	public abstract class ExtendedFileDialog
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtendedFileDialog"/> class. 
		/// </summary>
		/// <param name="openFileDialog">Determines whether the dialog is openfile or savefile.</param>
		public ExtendedFileDialog(bool openFileDialog)
		{
			// The hook and explorer flags are always set, because HookProc does all the layout and
			// event work. The filter index starts at 1 because the dialog counts filters from 1.
			m_options = (int) (OFN_HIDEREADONLY | OFN_ENABLEHOOK | OFN_EXPLORER | OFN_ENABLESIZING);
			m_openFileDialog = openFileDialog;
			m_filterIndex = 1;
		}

		/// <summary>
		/// Runs a File dialog box.
		/// </summary>
		/// <returns>One of the System.Windows.Forms.DialogResult values.</returns>
		public DialogResult ShowDialog()
		{
			// Uses the application's main window as the owner, so the dialog stays modal to it.
			return ShowDialog(UIEnvironment.MainWindow.Handle);
		}

		/// <summary>
		/// Runs a File dialog box.
		/// </summary>
		/// <param name="win32Window">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box.</param>
		/// <returns>One of the System.Windows.Forms.DialogResult values.</returns>
		public DialogResult ShowDialog(IWin32Window win32Window)
		{
			return ShowDialog(win32Window.Handle);
		}

		/// <summary>
		/// Runs a FileDialog with a specific owner window.
		/// </summary>
		/// <param name="hWndOwner">A window to own the dialog. null will bring up the dialog on the desktop.</param>
		/// <returns>DialogResult.OK if the User selected a file, otherwise Cancel.</returns>
		public DialogResult ShowDialog(IntPtr hWndOwner)
		{
			// Places must be written to the registry before the dialog opens, because the dialog
			// reads the places bar when it is created. RestorePlaces below undoes this after the
			// dialog closes.
			InitPlaces();
			m_bRemoveFileSpec = false;
			Win32.OPENFILENAME ofn = new Win32.OPENFILENAME();
			// 8192 bytes hold 4096 UTF-16 characters, which matches nMaxFile below and the
			// 4096-character copies made in UpdateFileNames.
			m_fileStringBuf = Marshal.AllocCoTaskMem(8192);
			if (m_fileNames != null && m_fileNames.Length > 0)
			{
				string strFileName = m_fileNames[0];
				strFileName = strFileName + '\0';
				// Only the first name is used to seed the dialog. The added terminator ends the
				// string the dialog reads.
				Marshal.Copy(strFileName.ToCharArray(), 0, m_fileStringBuf, strFileName.Length);
			}
			else
			{
				// A zero first character makes the dialog start with an empty file name box.
				Marshal.WriteInt16(m_fileStringBuf, 0);
			}
			ofn.lStructSize = Marshal.SizeOf(typeof(Win32.OPENFILENAME));
			ofn.hwndOwner = hWndOwner;
			ofn.hInstance = Win32.GetModuleHandle(null);
			ofn.lpstrFilter = MakeFilterString(m_filter);
			ofn.nFilterIndex = m_filterIndex;
			ofn.lpstrFile = m_fileStringBuf;
			ofn.nMaxFile = 4096;
			ofn.lpstrInitialDir = m_initialDir;
			ofn.lpstrTitle = m_title;
			ofn.lpstrDefExt = m_defaultExt;
			ofn.Flags = m_options;
			ofn.lpfnHook = new Win32.FileDlgHookProc(HookProc);
			ofn.FlagsEx = 16777216;
			bool res;
			if (m_openFileDialog)
				res = Win32.GetOpenFileName(ofn);
			else
				res = Win32.GetSaveFileName(ofn);
			// The buffer is parsed only on success, and always before it is freed two lines later.
			// On cancel, FileNames keeps its earlier value.
			if (res)
				UpdateFileNames(m_fileStringBuf, true);
			Marshal.FreeCoTaskMem(m_fileStringBuf);
			m_fileStringBuf = IntPtr.Zero;
			// The filter index is copied back even on cancel, so the next ShowDialog reopens with
			// the filter the user last chose.
			m_filterIndex = ofn.nFilterIndex;
			RestorePlaces();
			// Resetting the handle makes HookProc redo its one-time layout the next time the
			// dialog is shown.
			m_hWndDialog = IntPtr.Zero;
			if (!res)
				return DialogResult.Cancel;
			return DialogResult.OK;
		}

		/// <summary>
		/// The extension on the bottom of the dialog box. Reparents it and resizes it!!
		/// </summary>
		public Control BottomExtension
		{
			set { m_bottomExtension = value; }
			get { return m_bottomExtension; }
		}

		/// <summary>
		/// The extension on the right of the dialog box. Reparents it and resizes it!!
		/// </summary>
		public Control RightExtension
		{
			set { m_rightExtension = value; }
			get { return m_rightExtension; }
		}

		/// <summary>
		/// Gets or sets the default file extension.
		/// </summary>
		/// <remarks>No dot should proceed this extension. For example "txt" and "xml" are valid, NOT ".txt"</remarks>
		public string DefaultExt
		{
			set { m_defaultExt = value; }
			get { return m_defaultExt; }
		}

		/// <summary>
		/// Gets or sets then pattern to list files with.
		/// </summary>
		/// <remarks>Vertical bars must seperate label and extension. | filter1 | filter1 ext | filter2 | filter2 ext | filter3 | ...</remarks>
		public string Filter
		{
			set { m_filter = value; }
			get { return m_filter; }
		}

		/// <summary>
		/// Gets or sets the index in the filter that is currently selected.
		/// </summary>
		public int FilterIndex
		{
			set { m_filterIndex = value; }
			get { return m_filterIndex; }
		}

		/// <summary>
		/// Gets or sets the current filename in the dialog.
		/// </summary>
		public string FileName
		{
			set
			{
				if (value == null)
					m_fileNames = null;
				else
					m_fileNames = new string[] {value};
			}
			get
			{
				if (m_fileNames == null)
					return "";
				if (m_fileNames.Length == 0)
					return "";
				return m_fileNames[0];
			}
		}

		/// <summary>
		/// Gets or sets the current filenames selected.
		/// </summary>
		public string[] FileNames
		{
			set { m_fileNames = value; }
			get { return m_fileNames; }
		}

		/// <summary>
		/// Gets or sets the initial starting directory.
		/// </summary>
		public string InitialDirectory
		{
			set { m_initialDir = value; }
			get { return m_initialDir; }
		}

		/// <summary>
		/// Gets or sets the title of the dialog box.
		/// </summary>
		public string Title
		{
			set { m_title = value; }
			get { return m_title; }
		}

		/// <summary>
		/// Gets or sets the array of safe FileDirectoryPlace to put in the places bar.
		/// </summary>
		public FileDialogPlace[] Places
		{
			set
			{
				// Arrays with more than five entries are rejected with ArgumentException.
				if (value.Length > 5)
					throw new ArgumentException();
				m_places = value;
			}
			get { return m_places; }
		}

		/// <summary>
		/// Event that fires after the user selects OK.
		/// </summary>
		public event EventHandler FileOk;

		/// <summary>
		/// Event that fires when user changes the filename.
		/// </summary>
		public event EventHandler FileNameChanged;

		/// <summary>
		/// Event that fires when the user changes the filter index.
		/// </summary>
		public event EventHandler FilterIndexChanged;

		/// <summary>
		/// Rebuilds m_fileNames from a dialog buffer. Single-select mode keeps the text up to the
		/// first null. When folder mode has flagged m_bRemoveFileSpec, the last path segment is cut
		/// off, so "C:\Data\Jobs\Jobs" becomes "C:\Data\Jobs". Multi-select mode delegates to
		/// GetMultiSelectFiles; nullSeparated is true for the final result and false for the live
		/// selection text.
		/// </summary>
		private void UpdateFileNames(IntPtr fileStringBuf, bool nullSeparated)
		{
			char[] charBuffer = new char[4096];
			Marshal.Copy(fileStringBuf, charBuffer, 0, 4096);
			if ((m_options & (int) OFN_ALLOWMULTISELECT) == 0)
			{
				string result = GetCharBufString(charBuffer);
				if (m_bRemoveFileSpec)
				{
					result = result.Substring(0, result.LastIndexOf('\\'));
				}
				m_fileNames = new string[] { result };                
			}
			else
			{
				m_fileNames = GetMultiSelectFiles(charBuffer, nullSeparated);
			}
		}
		protected IntPtr HookProc(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lParam)
		{
			// m_hWndDialog is zero only until the first hook message of each ShowDialog. The hook
			// gets a child window, so its parent is the real dialog that gets resized.
			if (m_hWndDialog == IntPtr.Zero)
			{
				m_hWndDialog = Win32.GetParent(hWnd);
				Win32.RECT rect = new Win32.RECT(0, 0, 0, 0);
				Win32.GetClientRect(m_hWndDialog, ref rect);
				int width = rect.right - rect.left;
				int height = rect.bottom - rect.top;
				int diff = 15;
				if (m_rightExtension != null || m_bottomExtension != null)
				{
					Win32.RECT rcForm = new Win32.RECT(0, 0, 0, 0);
					Win32.GetWindowRect(m_hWndDialog, ref rcForm);
					int nRightSizing = m_rightExtension != null ? m_rightExtension.Width : 0;
					int nBottomSizing = m_bottomExtension != null ? m_bottomExtension.Height : 0;
					if (m_rightExtension != null)
					{
						// Example: client height 400 with no bottom panel and a right panel 500
						// high. Since 500 > 400 + 0 - 15 = 385, nBottomSizing becomes 500 + 15 -
						// 400 = 115. The window then grows by 115 and height becomes 515.
						if (m_rightExtension.Height > (height + nBottomSizing - diff))
							nBottomSizing = m_rightExtension.Height + diff - height;
					}
					Win32.SetWindowPos(m_hWndDialog, IntPtr.Zero, 0, 0,
						rcForm.right - rcForm.left + nRightSizing, rcForm.bottom - rcForm.top + nBottomSizing,
						Win32.SWP_NOMOVE);
					// The height now includes the added bottom space, so the right panel below
					// spans the enlarged client area. In the example, it gets 515 - 15 - 1 = 499.
					height += nBottomSizing;
				}
				if (m_rightExtension != null)
				{
					Win32.SetParent(m_rightExtension.Handle, m_hWndDialog);
					// The panel is placed at the old client right edge, which is the area just
					// added by the resize.
					m_rightExtension.Location = new Point(rect.right, 0);
					m_rightExtension.Height = height - diff - 1;
				}
				if (m_bottomExtension != null)
				{
					int xStart = 100;
					Win32.SetParent(m_bottomExtension.Handle, m_hWndDialog);
					// The bottom panel starts 100 pixels in and at the old client bottom. Its
					// width is the client width minus the 15-pixel margin and that offset.
					m_bottomExtension.Location = new Point(xStart, rect.bottom);
					m_bottomExtension.Width = width - diff - xStart;
				}
				IntPtr rbHandle = Win32.GetDlgItem(m_hWndDialog, ctl1);
				if (rbHandle != IntPtr.Zero)
				{
					Win32.RECT childRect = new Win32.RECT(0, 0, 0, 0);
					Win32.GetClientRect(rbHandle, ref childRect);
					// The control with ID ctl1 keeps its client width and gets 20 more pixels of
					// height.
					Win32.SetWindowPos(rbHandle, IntPtr.Zero, 0, 0, childRect.right, childRect.bottom + 20,
						798u);
				}
			}
			if (msg == Win32.WM_NOTIFY)
			{
				Win32.OFNOTIFY notify = (Win32.OFNOTIFY)Marshal.PtrToStructure(lParam, typeof(Win32.OFNOTIFY));
				if (notify.hdr_code == CDN_INITDONE)
				{
					Win32.RECT rcForm = new Win32.RECT();
					Win32.GetWindowRect(m_hWndDialog, ref rcForm);
					Rectangle currentDisplay = Screen.GetWorkingArea(System.Windows.Forms.Control.MousePosition);
					// The dialog is centered horizontally in the working area of the screen under
					// the mouse, and placed one third of the way down the spare height. Example:
					// width 1920 and dialog width 600 give xLeft = X + 660.
					int xLeft = currentDisplay.X + ((currentDisplay.Width - rcForm.right + rcForm.left) / 2);
					int yTop = currentDisplay.Y + ((currentDisplay.Height - rcForm.bottom + rcForm.top) / 3);
					Win32.SetWindowPos(m_hWndDialog, IntPtr.Zero, xLeft, yTop, 0, 0,
						Win32.SWP_NOSIZE | Win32.SWP_NOZORDER | Win32.SWP_NOACTIVATE);

					if (acceptDirectory)
					{
						// Modify the file name label to give a better prompt
						char[] sTextMsg = ("Folder:" + '\0').ToCharArray();
						IntPtr textMsgBuf = Marshal.AllocCoTaskMem(256);
						Marshal.Copy((char[])sTextMsg, 0, textMsgBuf, sTextMsg.Length);
						// The control IDs passed here and below come from the common dialog
						// template. They relabel the name box and hide the file type row, so only
						// a folder name is asked for.
						Win32.SendMessage(m_hWndDialog, Win32.CDM_SETCONTROLTEXT, (IntPtr)1090, textMsgBuf);
						Marshal.FreeCoTaskMem(textMsgBuf);

						// Hide the file type label
						Win32.SendMessage(m_hWndDialog, Win32.CDM_HIDECONTROL, (IntPtr)1089, (IntPtr)0);

						// Hide the file type drop-down
						Win32.SendMessage(m_hWndDialog, Win32.CDM_HIDECONTROL, (IntPtr)1136, (IntPtr)0);
					}
				}
				else if (notify.hdr_code == CDN_FILEOK)
				{
					// Raised while the dialog is still open. The hook returns 0, so handlers
					// cannot keep the dialog from closing.
					if (FileOk != null)
						FileOk(this, EventArgs.Empty);
				}
				else if (notify.hdr_code == CDN_SELCHANGE)
				{
					if (FileNameChanged != null)
					{
						IntPtr selectedFileBuffer = Marshal.AllocCoTaskMem(8192);
						// A nonzero result means the current selection text was copied into the
						// buffer. It is parsed in the quoted, space-separated form.
						if (Win32.SendMessage(m_hWndDialog, 1125u, (IntPtr)1000, selectedFileBuffer) != IntPtr.Zero)
						{
							UpdateFileNames(selectedFileBuffer, false);
							FileNameChanged(this, EventArgs.Empty);
						}
						Marshal.FreeCoTaskMem(selectedFileBuffer);
					}
				}
				else if (notify.hdr_code == CDN_TYPECHANGE)
				{
					if (FilterIndexChanged != null)
					{
						// The notification points at the dialog's own OPENFILENAME, so FilterIndex
						// already holds the new choice when handlers run.
						Win32.OPENFILENAME of = (Win32.OPENFILENAME)Marshal.PtrToStructure(notify.lpOFN, typeof(Win32.OPENFILENAME));
						m_filterIndex = of.nFilterIndex;
						FilterIndexChanged(this, EventArgs.Empty);
					}
				}
				else if (notify.hdr_code == CDN_FOLDERCHANGE)
				{
					if (acceptDirectory)
					{
						IntPtr selectedFileBuffer = Marshal.AllocCoTaskMem(8192);
						Win32.SendMessage(m_hWndDialog, Win32.CDM_GETFOLDERPATH, (IntPtr)1000, selectedFileBuffer);
						char[] charBuffer = new char[4096];
						Marshal.Copy(selectedFileBuffer, charBuffer, 0, 4096);
						string strFolderPath = GetCharBufString(charBuffer);
						// Keeps only the last segment of the current folder path. For example,
						// "C:\Data\Jobs" gives "Jobs".
						strFolderPath = strFolderPath.Substring(strFolderPath.LastIndexOf('\\') + 1);
						Win32.SendMessage(m_hWndDialog, Win32.CDM_GETSPEC, (IntPtr)1000, selectedFileBuffer);
						Marshal.Copy(selectedFileBuffer, charBuffer, 0, 4096);
						string strFIleName = GetCharBufString(charBuffer);
						if (strFIleName != "")
						{
							// When the typed name matches the current folder's own name, ignoring
							// case, the name is flagged for trimming. A posted OK then closes the
							// dialog with that folder as the result.
							if (strFIleName.ToUpper() == strFolderPath.ToUpper())
							{
								m_bRemoveFileSpec = true;
								Win32.PostMessage(m_hWndDialog, Win32.WM_COMMAND, (IntPtr)1 /*IDOK*/, (IntPtr)0);
							}
						}
						Marshal.FreeCoTaskMem(selectedFileBuffer);
					}
				}
			}
			// Returning 0 lets the dialog carry on with its default handling of every message.
			return (IntPtr)0;
		}
		/// <summary>
		/// Turns the bar-separated filter into the double-null list the dialog expects. Example:
		/// "Text|*.txt" (10 characters) becomes a 12-character buffer "Text\0*.txt\0\0". The new
		/// array is already zero-filled, so both trailing nulls exist. A null filter is passed
		/// through as null.
		/// </summary>
		private static string MakeFilterString(String s)
		{
			if (s == null)
				return null;

			int len = s.Length;
			char[] filterBuffer = new char[len + 2];
			s.CopyTo(0, filterBuffer, 0, len);

			// strFilter might be formatted as .txt text files|Plain text files|.jpg image files|Image Files
			// We need to change every | with a \0
			for (int i = 0; i < len; i++)
			{
				if (filterBuffer[i] == '|')
					filterBuffer[i] = '\0';
			}

			// And we need double null termination to signify the end
			filterBuffer[len + 1] = '\0';
			return new string(filterBuffer);
		}
		/// <summary>
		/// Null-separated example: "C:\dir\0a.txt\0b.txt\0\0" yields "C:\dir\a.txt" and
		/// "C:\dir\b.txt". In the quoted form, splitting on quotes leaves entries that are only
		/// spaces, and these are dropped. A single entry is returned unchanged. With more entries,
		/// the first one is always treated as the directory for the rest.
		/// </summary>
		private string[] GetMultiSelectFiles(char[] charBuffer, bool nullSeparated)
		{
			ArrayList strList = new ArrayList();
			if (nullSeparated)
			{
				int current = 0;
				while (current < charBuffer.Length)
				{
					if (charBuffer[current] == '\0') break;
					// extract the next string
					int nextNull = current;
					while (charBuffer[nextNull] != '\0') nextNull++;
					string fileName = new String(charBuffer, current, nextNull - current);
					strList.Add(fileName);

					current = nextNull + 1;
				}
			}
			else // space separated
			{
				string[] fileSpecs = GetCharBufString(
					charBuffer).Split(new char[] {'"'}, StringSplitOptions.RemoveEmptyEntries);

				foreach (string it in fileSpecs)
				{
					if (it.Trim().Length > 0)
						strList.Add(it);
				}
			}
			if (strList.Count == 0)
				return new string[0];

			if (strList.Count == 1)
				return new string[] {strList[0] as string};

			{
				string[] files = new string[strList.Count - 1];
				string path = strList[0] as string;
				{
					for (int i = 0; i < strList.Count - 1; i++)
					{
						string file = strList[i + 1] as string;
						files[i] = Path.Combine(path, file);
					}
					return files;
				}
			}
		}
		/// <summary>
		/// Reads characters up to the first null, or to the end of the array when there is none.
		/// </summary>
		private string GetCharBufString(char[] buf)
		{
			int strLen = 0;
			while (strLen < buf.Length && buf[strLen] != '\0') strLen++;
			string ret = new String(buf, 0, strLen);
			if (strLen < buf.Length) strLen++;
			return ret;
		}
		void InitPlaces()
		{
			if (m_places == null)
				return;

            // The registry key handle values used here and in RestorePlaces must stay the same.
            // RegOverridePredefKey makes that predefined key point at a private subkey while the
            // dialog reads its places bar policy.
            IntPtr baseRegKey = new IntPtr(0);
            IntPtr hKey = new IntPtr(-2147483647);
			Win32.RegCreateKey(hKey, "Software\\" + 
                AppConfiguration.RelativeLocation + "\\DRAVEVIO_Robotics_FileDialog", ref baseRegKey);
			Win32.RegOverridePredefKey(hKey, baseRegKey);

			IntPtr placeBarKey = IntPtr.Zero;
			Win32.RegCreateKey(baseRegKey, "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\ComDlg32\\Placesbar", ref placeBarKey);

			// position advances only when a value is written. Places whose directory is missing
			// therefore leave no gap in the Place0, Place1 and following value names.
			int position = 0;
			for (int nIndex = 0; nIndex < m_places.Length; nIndex++)
			{
				string path = m_places[nIndex].m_path;
				if (path != null)
				{
					if (Directory.Exists(path))
					{
						// The byte count is two bytes per UTF-16 character of the path.
						Win32.RegSetValueEx(placeBarKey, "Place" + position.ToString(), 0, Win32.REG_SZ, path, path.Length * 2);
						position++;
					}
					else
					{
						// directory doesn't exists
						Trace.WriteLine("FileDialogEx - Places path does not exist: " + path);
					}
				}
				else
				{
					// A null path means the entry stores a CSIDL, which is written as a 4-byte
					// DWORD.
					int[] csidl = new int[] {m_places[nIndex].m_csidl};
					Win32.RegSetValueEx(placeBarKey, "Place" + position.ToString(), 0, Win32.REG_DWORD, csidl, csidl.Length * 4);
					position++;
				}
			}

			Win32.RegCloseKey(placeBarKey);
			Win32.RegCloseKey(baseRegKey);
		}
		void RestorePlaces()
		{
			if (m_places == null)
				return;
            try
            {
                IntPtr hKey = new IntPtr(-2147483647);
                // The override is removed before the private subtree is deleted. Any failure
                // during cleanup is ignored so that ShowDialog still returns its result.
                Win32.RegOverridePredefKey(hKey, IntPtr.Zero);
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Software\\" +
                    AppConfiguration.RelativeLocation + "\\DRAVEVIO_Robotics_FileDialog");
            }
            catch
            {
            }
		}
		/// <summary>
		/// Bit flags combined into m_options and passed as OPENFILENAME.Flags.
		/// </summary>
		protected const int OFN_READONLY = 0x00000001;
		protected const int OFN_OVERWRITEPROMPT = 0x00000002;
		protected const int OFN_HIDEREADONLY = 0x00000004;
		protected const int OFN_ALLOWMULTISELECT = 0x00000200;
		protected const int OFN_PATHMUSTEXIST = 0x00000800;
		protected const int OFN_ENABLEHOOK = 0x00000020;
		protected const int OFN_EXPLORER = 0x00080000;
		protected const int OFN_ENABLESIZING = 0x00800000;

		// vals for hook proc
		protected const int CDN_FIRST = (0-601);
		/// <summary>
		/// Notification codes compared with OFNOTIFY.hdr_code in HookProc.
		/// </summary>
		protected const int CDN_INITDONE = (0-601);
		protected const int CDN_SELCHANGE = (0-602);
		protected const int CDN_FOLDERCHANGE = (0-603);
		protected const int CDN_FILEOK = (0-606);
		protected const int CDN_TYPECHANGE = (0-607);
		protected const int ctl1 = 0x000004A0;
		/// <summary>
		/// Flags shared by the base class and the subclasses. They are read when ShowDialog builds
		/// the OPENFILENAME and when UpdateFileNames picks how to parse.
		/// </summary>
		protected int m_options;
		IntPtr m_fileStringBuf;
		string m_initialDir;
		string m_title;
		string m_filter;
		int m_filterIndex;
		/// <summary>
		/// Zero until HookProc's first call in each ShowDialog, and reset to zero afterwards.
		/// </summary>
		IntPtr m_hWndDialog;
		string m_defaultExt;
		Control m_bottomExtension;
		Control m_rightExtension;
		FileDialogPlace[] m_places;
		string[] m_fileNames;
		bool m_openFileDialog;
		protected bool acceptDirectory = false;
		/// <summary>
		/// Set by HookProc in folder mode. It makes UpdateFileNames cut the final segment from the
		/// returned path.
		/// </summary>
		bool m_bRemoveFileSpec;
	}

	/// <summary>
	/// Represents an open file dialog. A general dialog allowing the selection of a file.
	/// </summary>
	public sealed class ExtendedOpenFileDialog : ExtendedFileDialog
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtendedOpenFileDialog"/> class.
		/// </summary>
		public ExtendedOpenFileDialog() : base(true)
		{
			// Open dialogs also require the chosen path to exist.
			m_options |= OFN_PATHMUSTEXIST;
 		}
		/// <summary>
		/// Determines whether you can select multiple files.
		/// </summary>
		public bool MultiSelect
		{
			get { return (m_options & OFN_ALLOWMULTISELECT) != 0; }
			// Clears the bit first, then sets it again if needed. This also switches
			// UpdateFileNames to multi-file parsing.
			set { m_options = (m_options & (~OFN_ALLOWMULTISELECT)) | (value ? OFN_ALLOWMULTISELECT : 0); }
		}
	}
	/// <summary>
	/// A dialog allowing the selection of a save file.
	/// </summary>
	public sealed class ExtendedSaveFileDialog : ExtendedFileDialog
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtendedSaveFileDialog"/> class.
		/// </summary>
		public ExtendedSaveFileDialog() : base(false)
		{
		}

		/// <summary>
		/// Determines whether we can create or save the file to accept directories instead.
		/// </summary>
		public bool AcceptDirectory
		{
			get { return acceptDirectory; }
			// When set, HookProc relabels the name box, hides the file type controls and accepts a
			// typed folder name as the result.
			set { acceptDirectory = value; }
		}
		/// <summary>
		/// Determines whether we need to confirm overwriting the file.
		/// </summary>
		public bool OverwritePrompt
		{
			get { return (m_options & OFN_OVERWRITEPROMPT) != 0; }
			// Sets or clears only the overwrite bit, leaving the other options as they are.
			set { m_options = value ? (m_options | OFN_OVERWRITEPROMPT) : (m_options & (~OFN_OVERWRITEPROMPT)); }
		}
	}
	/// <summary>
	/// A class to contain a single place item in the places bar.
	/// </summary>
	public class FileDialogPlace
	{
		/// <summary>
		/// When m_path is non-null, InitPlaces writes it as a string place. When it is null,
		/// InitPlaces writes m_csidl instead.
		/// </summary>
		internal string m_path;
		internal int m_csidl;

		/// <summary>
		/// Initializes a new instance of the FileDialogPlaces class.
		/// </summary>
		/// <param name="path">The path to add to the places bar.</param>
		public FileDialogPlace(string path)
		{
			m_path = path;
		}

		/// <summary>
		/// Initializes a new instance of the FileDialogPlaces class.
		/// </summary>
		/// <param name="specialFolder">A value for the safe special folder to add to the places bar.</param>
		/// <remarks>If the folder doesn't exist (on Windows 9x for example) then no place is added.</remarks>
		public FileDialogPlace(Environment.SpecialFolder specialFolder)
		{
			m_path = Environment.GetFolderPath(specialFolder);
			// If the resolved folder is missing, the entry falls back to the special folder's
			// numeric value as a CSIDL.
			if (!Directory.Exists(m_path))
			{
				// special folder does not exist, attempt to use csidl, neither exists so there will be
				// no path added.
				m_csidl = (int)specialFolder;
				m_path = null;
			}
		}

		/// <summary>
		/// Initializes a new instance of the FileDialogPlaces class.
		/// </summary>
		/// <param name="csidl">The CSIDL to add to the places bar.</param>
		public FileDialogPlace(int csidl)
		{
			m_csidl = csidl;
		}
	}
}
