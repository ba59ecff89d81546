/*
 * Central static store of folder paths and persisted user choices. The static constructor works
 * out per-user, all-users and Documents folder paths and a data directory, and registers default
 * RobotStudio options; the properties then return those paths. Most folders are created on first
 * access through EnsureDirectory. Project subfolders hang off UserProjectDirectory, which is
 * re-read from options on every access, and are created only when the CreateFolders option is
 * true. Recently used lists share one option layout: "LastUsedFiles.{tag}List" holds a string of
 * one-character aliases, most recent first, and each alias maps to its own
 * "LastUsedFiles.{tag}{alias}" entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using RobotStudio.API.Internal;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Compute
{
  /// <summary>
  /// Application configuration and directories, partly wrapping RobotStudio.API.Internal.ApiConfiguration.
  /// </summary>
  public static class AppConfiguration
  {
     #region Constructor / Destructor

    /// <summary>
    /// Runs once before any member is used. The defaults must be registered here before
    /// UserProjectDirectory or AutoCreateProjectFolders read those options; the bool cast in
    /// AutoCreateProjectFolders depends on the CreateFolders default.
    /// </summary>
    static AppConfiguration()
    {
       // application and user setup
       string personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
       // m_relativeLocation ends in a backslash, so the stored product paths also end with a
       // separator.
       m_productLocalAppData = Path.Combine(personalFolder, m_relativeLocation);
       personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
       m_productCommonAppData = Path.Combine(personalFolder, m_relativeLocation);
       personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
       m_userRobotStudioDir = Path.Combine(personalFolder, "RobotStudio");

       // add RS defaults
       Options.SetDefaultValue("RobotStudio", "Directories.UserProjects", m_userRobotStudioDir);
       Options.SetDefaultValue("RobotStudio", "Directories.CreateFolders", true);

       // default data directory
       m_dataDirectory = Path.GetFullPath(Path.Combine(BinDirectory, @"..\..\..\..\Deploy\Components\Data"));
       if (!Directory.Exists(m_dataDirectory))
          m_dataDirectory = Path.GetFullPath(Path.Combine(BinDirectory, @".."));

       // Derived once from whichever data directory was chosen and never created by this class.
       m_dravevioLibraryDir = Path.Combine(m_dataDirectory, "DRAVEVIO Library");
    }

    #endregion

    #region Localized resource management

    /// <summary>
    /// Splits a full path for the two-argument overload, e.g. "C:\Data\help.pdf" becomes "C:\Data"
    /// and "help.pdf".
    /// </summary>
    public static string FindLocalizedFile(string basePath)
    {
       return FindLocalizedFile(Path.GetDirectoryName(basePath), Path.GetFileName(basePath));
    }

    public static string FindLocalizedFile(string baseDir, string fileName)
    {
       return ApiConfiguration.FindLocalizedFile(baseDir, fileName);
    }

    #endregion

    #region Most Recently Used files list management

    /// <summary>
    /// Values are matched case-insensitively. A match only moves its alias to the front and returns
    /// without Options.Save. A new item takes the lowest unused letter from 'a' while the list is
    /// shorter than maxItems; otherwise it recycles the alias at position maxItems-1, so the list
    /// never ends longer than maxItems.
    /// </summary>
    public static void AddMRUItem(string tag, string item, int maxItems)
    {
       string listTag = string.Format("LastUsedFiles.{0}List", tag);
       string aliasList = Options.GetValue("RobotStudio", listTag) as string;
       if (aliasList == null)
          aliasList = "";
       int i;
       for (i=0; i<aliasList.Length; i++)
       {
          string tempTag = string.Format("LastUsedFiles.{0}{1}", tag, aliasList[i]);
          string value = (string)Options.GetValue("RobotStudio", tempTag);
          if (string.Compare(value, item, true) == 0)
          {   // item already in the list
             // Example: list "bca" with a match at i=2 becomes 'a' + "bc" = "abc".
             aliasList = aliasList[i] + aliasList.Remove(i, 1); // move alias to the front
             Options.SetValue("RobotStudio", listTag, aliasList);
             return;
          }
       }

       char alias = 'a'; // first alias
       if (aliasList.Length < maxItems)
       {
		   // Example: list "ba" skips 'a' and 'b' and picks 'c'.
		   while (aliasList.IndexOf(alias) != -1)
			   alias++; // next unused alias
       }
       else
       {
          alias = aliasList[maxItems - 1]; // reuse last alias
          aliasList = aliasList.Substring(0, maxItems - 1);
       }
       Options.SetValue("RobotStudio", string.Format("LastUsedFiles.{0}{1}", tag, alias), item);
       Options.SetValue("RobotStudio", listTag, alias + aliasList);
       // Only a newly added item saves the options to storage.
       Options.Save();
    }

    /// <summary>
    /// Removes every alias whose value matches case-insensitively. The per-alias values stay in the
    /// options but become unreachable, and nothing is saved to storage here.
    /// </summary>
    public static void RemoveMRUItem(string tag, string item)
    {
       string listTag = string.Format("LastUsedFiles.{0}List", tag);
       string aliasList = (string)Options.GetValue("RobotStudio", listTag);
       if (aliasList == null)
          aliasList = "";
       for (int i=0; i<aliasList.Length; i++)
       {
          string tempTag = string.Format("LastUsedFiles.{0}{1}", tag, aliasList[i]);
          string value = (string)Options.GetValue("RobotStudio", tempTag);
          if (string.Compare(value, item, true) == 0)
          {   // item in the list
             aliasList = aliasList.Remove(i, 1); // Remove alias
             // Steps back so the character that slid into position i is also checked on the next
             // pass.
             i--;
          }
       }
       Options.SetValue("RobotStudio", listTag, aliasList);
    }

    /// <summary>
    /// Replaces the whole list, assigning aliases 'a', 'b', 'c'... in enumeration order, so the
    /// first item becomes the most recent. Older value entries beyond the new length remain stored
    /// but are no longer listed. There is no item limit here, and nothing is saved.
    /// </summary>
    public static void SetMRUList(string tag, IEnumerable<string> items)
    {
       char alias = 'a';
       string aliasList = "";
       foreach (string item in items)
       {
          Options.SetValue("RobotStudio", string.Format("LastUsedFiles.{0}{1}", tag, alias), item);
          aliasList += alias;
          alias++;
       }
       Options.SetValue("RobotStudio", string.Format("LastUsedFiles.{0}List", tag), aliasList);
    }

    #endregion

    #region Application information

    public static string ApplicationName
    {
       get { return "DRAVEVIO RobotStudio"; }
    }
    public static string FriendlyVersion
    {
       get { return "5.15.01"; }
    }
    public static string ServicePack
    {
       get { return ""; }
    }
    public static string FullVersion
    {
       // Version of the assembly that contains this class.
       get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
    }
    public static FeatureLevel FeatureLevel
    {
       get { return m_featureLevel; }
    }
    public static bool InternalUse
    {
       get { return m_internalUse; }
    }

    #endregion

    #region Directories

    public static string Bin32Directory
    {
       get { return ApiConfiguration.Bin32Directory; }
    }
    public static string BinDirectory
    {
       get { return ApiConfiguration.BinDirectory; }
    }
    public static string DataDirectory
    {
       get { return m_dataDirectory; }
    }

    /// <summary>
    /// Prefers the 32-bit Common Files folder and falls back to the plain Common Files folder when
    /// the first is empty. The version text is appended directly because RelativeLocation already
    /// ends in a backslash, giving "...\RobotStudio\5.15".
    /// </summary>
    public static string SdkDirectory
    {
       get
       {
          string CommonProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
          if (string.IsNullOrEmpty(CommonProgramFiles))
             CommonProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
          return Path.Combine(CommonProgramFiles, RelativeLocation + @"5.15");
       }
    }
    public static string RelativeLocation
    {
       get { return m_relativeLocation; }
    }
    public static string LocalAppDataDirectory
    {
       get
       {
          // Created on demand with default permissions, unlike CommonAppDataDirectory, which adds
          // inheritable full control for the users group.
          EnsureDirectory(m_productLocalAppData, false);
          return m_productLocalAppData;
       }
    }
    public static string CommonAppDataDirectory
    {
       get
       {
          EnsureDirectory(m_productCommonAppData, true);
          return m_productCommonAppData;
       }
    }
    public static string DRAVEVIOLibraryDirectory
    {
       get { return m_dravevioLibraryDir; }
    }

    // user directories
    public static string UserRobotStudioDirectory
    {
       get
       {
          EnsureDirectory(m_userRobotStudioDir, false);
          return m_userRobotStudioDir;
       }
    }
    public static string UserProjectDirectory
    {
       get
       {
          // Read on every access, so a changed option takes effect at once; the default is the
          // Documents RobotStudio folder.
          string dir = (string)Options.GetValue("RobotStudio", "Directories.UserProjects");
          if (Directory.Exists(Directory.GetDirectoryRoot(dir)))
             EnsureDirectory(dir, false);
          if (!Directory.Exists(dir))
             dir = UserRobotStudioDirectory;
          else if (m_InitProjectFolder)
          { // init project folder icon the first time we need to use the folder
             // Cleared before the attempt, so the folder is marked at most once per process, even
             // when marking fails.
             m_InitProjectFolder = false;
             string desktopIni = Path.Combine(dir, @"desktop.ini");
             string iconPath = Path.Combine(Bin32Directory, @"RSFolder.ico");
             if (AutoCreateProjectFolders && File.Exists(iconPath))
             {
                try
                {
                   if (File.Exists(desktopIni))
                      File.SetAttributes(desktopIni, File.GetAttributes(desktopIni) & ~(FileAttributes.Hidden | FileAttributes.System));
                   WritePrivateProfileString(".ShellClassInfo", "IconFile", iconPath, desktopIni);
                   WritePrivateProfileString(".ShellClassInfo", "IconIndex", "0", desktopIni);
                   // Windows Explorer applies a folder's desktop.ini only when the file is hidden
                   // and system and the folder carries the System attribute. Any failure here is
                   // swallowed by the empty catch.
                   File.SetAttributes(desktopIni, File.GetAttributes(desktopIni) | FileAttributes.Hidden | FileAttributes.System);
                   File.SetAttributes(dir, File.GetAttributes(dir) | FileAttributes.System);
                }
                catch { } // system attributes may not be supported
             }
          }
          return dir;
       }
    }
    public static bool AutoCreateProjectFolders
    {
       // Cast to bool; the static constructor registers the default, so the option has a value
       // even when none was set.
       get { return (bool)Options.GetValue("RobotStudio", "Directories.CreateFolders"); }
    }
    public static string UserStationsDirectory
    {
       get
       {
          string dir = Path.Combine(UserProjectDirectory, @"Stations");
          // When the option is false, the returned path may not exist.
          if (AutoCreateProjectFolders)
             EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserLibraryDirectory
    {
       get
       {
          string dir = Path.Combine(UserProjectDirectory, @"Libraries");
          if (AutoCreateProjectFolders)
             EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserSystemsDirectory
    {
       get
       {
          string dir = Path.Combine(UserProjectDirectory, @"Systems");
          if (AutoCreateProjectFolders)
             EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserBackupsDirectory
    {
       get
       {
          // Nested under Systems, so reading this property also ensures the Systems folder when
          // the option is true.
          string dir = Path.Combine(UserSystemsDirectory, @"Backups");
          if (AutoCreateProjectFolders)
             EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserGeometryDirectory
    {
       get
       {
          string dir = Path.Combine(UserProjectDirectory, @"Geometry");
          if (AutoCreateProjectFolders)
             EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserRAPIDDirectory
    {
       get
       {
          string dir = Path.Combine(UserProjectDirectory, @"RAPID Programs");
          if (AutoCreateProjectFolders)
             EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserVSTADirectory
    {
       get
       {
          // Folders under the Documents RobotStudio folder are always created, regardless of the
          // CreateFolders option.
          string dir = Path.Combine(UserRobotStudioDirectory, @"VSTA");
          EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserCodeSnippetDirectory
    {
       get
       {
          string dir = Path.Combine(UserRobotStudioDirectory, @"Code Snippets");
          EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserInstructionTemplatesDirectory
    {
       get
       {
          string dir = Path.Combine(UserRobotStudioDirectory, @"Instruction Templates");
          EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserOnlineDirectory
    {
       get
       {
          string dir = Path.Combine(UserProjectDirectory, @"Online");
          if (AutoCreateProjectFolders)
             EnsureDirectory(dir, false);
          return dir;
       }
    }
    public static string UserRapidModuleTemplatesDirectory
    {
       get
       {
          string dir = Path.Combine(UserRobotStudioDirectory, @"RapidModule Templates");
          EnsureDirectory(dir, false);
          return dir;
       }
    }
    /// <summary>
    /// Lazy iterator; the paths are neither checked nor created. Order: Bin\Addins, the 32-bit
    /// Bin\Addins in a 64-bit process, then the developer release folder or the Common Files
    /// product folder.
    /// </summary>
    public static IEnumerable<string> AddinDirectories
    {
       get
       {
          // check bin/Addins folder
          yield return Path.Combine(AppConfiguration.BinDirectory, "Addins");

          // check bin/Addins folder in 32-bit Bin for 64-bit process
          if (Environment.Is64BitProcess)
             yield return Path.Combine(AppConfiguration.Bin32Directory, "Addins");

          // check developer or common folder
          if (ApiConfiguration.BuildTag == "Developer")
             yield return Path.GetFullPath(Path.Combine(AppConfiguration.BinDirectory, @"..\..\..\..\Addins\Bin\Release"));
          else
          {
             string CommonProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);
             if (string.IsNullOrEmpty(CommonProgramFiles))
                CommonProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
             yield return Path.Combine(CommonProgramFiles, m_relativeLocation, "Addins");
          }
       }
    }
    #endregion

    #region User directory and file handling

    /// <summary>
    /// Returns early for an existing folder, so access rules are added only when this call creates
    /// the folder. Every exception is swallowed, so callers can get back a path that does not
    /// exist.
    /// </summary>
    static void EnsureDirectory(string path, bool allowAllUserAccess)
    {
       try
       {
          if (Directory.Exists(path))
             return;
          Directory.CreateDirectory(path);
          if (allowAllUserAccess)
          {
             // modify access rights
             DirectorySecurity sec = Directory.GetAccessControl(path);
             sec.AddAccessRule(new FileSystemAccessRule(@"users", FileSystemRights.FullControl, InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
             sec.AddAccessRule(new FileSystemAccessRule(@"users", FileSystemRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
             Directory.SetAccessControl(path, sec);
          }
       }
       catch
       { // no security settings in file system
       }
    }

    public static DateTime BuildDate
    {
       get { return m_buildDate; }
    }

    #endregion

    #region LastUsedPath

    /// <summary>Gets the last used path from the options for the specified file type.</summary>
    /// <param name="fileType">The type of file that the path should apply to. This is used as a part of the option identification.</param>
    /// <param name="defaultDir">The directory to return when no path has been stored.</param>
    public static string GetLastUsedPath(string fileType, string defaultDir = null)
    {
       // The "as" cast turns a stored non-string into null. Fallback order: stored path, then
       // defaultDir, then the Documents RobotStudio folder, which is created. Example: nothing
       // stored and defaultDir null gives UserRobotStudioDirectory.
       string path = Options.GetValue("RobotStudio", "LastUsedPath." + fileType) as string;
       return path ?? defaultDir ?? UserRobotStudioDirectory;
    }

    /// <summary>Sets the last used path in the options for the specified file type.</summary>
    /// <param name="fileType">The type of file that the path should apply to. This is used as a part of the option identification.</param>
    /// <param name="path">The path to set.</param>
    public static void SetLastUsedPath(string fileType, string path)
    {
       // Not saved to storage here.
       Options.SetValue("RobotStudio", "LastUsedPath." + fileType, path);
    }
    #endregion

    /// <summary>
    /// Yields values lazily from front to back, most recent first, skipping aliases whose entry is
    /// missing or not a string.
    /// </summary>
    public static IEnumerable<string> GetMRUList(string tag)
    {
       string aliasList = DRAVEVIO.Robotics.RobotStudio.Options.GetValue("RobotStudio", string.Format("LastUsedFiles.{0}List", tag)) as string;
       int aliasCount = (aliasList != null) ? aliasList.Length : 0;
       for (int i = 0; i < aliasCount; i++)
       {
          string tempTag = string.Format("LastUsedFiles.{0}{1}", tag, aliasList[i]);
          string value = DRAVEVIO.Robotics.RobotStudio.Options.GetValue("RobotStudio", tempTag) as string;
          if (value != null)
             yield return value;
       }
    }
       
     #region Private member variables

    /// <summary>
    /// Assigned once in the static constructor; the getters may create this folder on demand.
    /// </summary>
    private static string m_productLocalAppData;
    private static string m_productCommonAppData;
    private static string m_dravevioLibraryDir;
    private static string m_userRobotStudioDir;
    private static string m_dataDirectory;
    private static FeatureLevel m_featureLevel = FeatureLevel.Free;
    private static bool m_internalUse = false;
    private static DateTime m_buildDate = DateTime.MinValue;
    /// <summary>
    /// Set to false after the first attempt to mark the project folder.
    /// </summary>
    private static bool m_InitProjectFolder = true;

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

    /// <summary>
    /// The trailing backslash matters: SdkDirectory appends its version text directly to this
    /// value.
    /// </summary>
    private const string m_relativeLocation = @"DRAVEVIO Industrial IT\Robotics IT\RobotStudio\";
    private const string m_registryHive = @"SOFTWARE\DRAVEVIO\Robotics IT\Applications\RobotStudio 6.02";

    #endregion
  }
}
