/*
 * Works out the add-in's folder paths into public static fields and creates the per-user folders
 * on disk. The constructor first runs GetFilesDirectoryName, which builds each path from the local
 * application-data folder, the user RobotStudio folder, an install folder found through the
 * Program Files environment variables, and names from ResManager. Only after that does it create
 * the folders. The static fields are shared by all instances and stay null until the first
 * construction. Each later construction recomputes them.
 */
using System;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport
{
	public class AppSettings
	{
		/// <summary>
		/// Separator for the paths built by string concatenation rather than Path.Combine.
		/// </summary>
		static public char cBackSlash = '\\';
		static public string cUserProcessPacDirectory;
		static public string cProcTemplateDirectory;
		static public string cProductAppDataDirectory;
		static public string cMediaPoolDirectory;
		static public string cRoboticsITDirectory;
		static public string cDefaultProcTemplateDirectory;
		static public string cDefaultProcDefinitionsDirectory;
		static public string cDefaultActionInstructionDirectory;
		static public string cDefaultMoveInstructionDirectory;
		static public string cDefaultProcessDefinitionsDirectory;
		static public string cBrushColorCollectionDirectory;
		static public string cConveyorLibraries;

		/// <summary>
		/// Order matters: the CreateDir calls below read static fields that stay null until
		/// GetFilesDirectoryName has set them.
		/// </summary>
		public AppSettings()
		{
			// Initiates the Compute directory names
			GetFilesDirectoryName();

			// Create Directories if they don't exist
			CreateDir(Compute.AppConfiguration.LocalAppDataDirectory + ResManager.GetString("DIR_NAME_ADDINS"));
			// Directory.CreateDirectory does nothing for a folder that already exists, so running
			// these on every construction leaves existing folders as they are.
			CreateDir(Compute.AppConfiguration.LocalAppDataDirectory + ResManager.GetString("DIR_NAME_ADDINS") + cBackSlash +
				ResManager.GetString("DIR_NAME_MACHINING"));
			CreateDir(cUserProcessPacDirectory);
			CreateDir(cProcTemplateDirectory);
		}


		private static string GetMediaPoolDir()
		{
			//
			// Format of 64 bit system = C:\Program Files (x86)\DRAVEVIO Industrial IT\Robotics IT\Mediapool
			// Format of 32 bit system = C:\Program Files\DRAVEVIO Industrial IT\Robotics IT\Mediapool
			//
			string strDirName = "C:\\Program Files\\DRAVEVIO Industrial IT\\Robotics IT\\Mediapool";

			try
			{
				System.Collections.IDictionary envVar = System.Environment.GetEnvironmentVariables();

				// ProgramFiles(x86) is defined on 64-bit Windows and is preferred; without it the
				// lookup falls back to ProgramFiles.
				if (envVar.Contains("ProgramFiles(x86)"))
				{
					strDirName = (string)envVar["ProgramFiles(x86)"] + cBackSlash +
						@"DRAVEVIO Industrial IT\Robotics IT\Mediapool";
				}
				else
				{
					strDirName = (string)envVar["ProgramFiles"] + cBackSlash +
						@"DRAVEVIO Industrial IT\Robotics IT\Mediapool";
				}
			}
			catch
			{
				// Just return the default string;
			}

			return strDirName;
		}

		private static string GetRoboticsITDir()
		{
			//
			// Format of 64 bit system = C:\Program Files (x86)\DRAVEVIO Industrial IT\Robotics IT
			// Format of 32 bit system = C:\Program Files\DRAVEVIO Industrial IT\Robotics IT
			//
			string strDirName = "C:\\Program Files\\DRAVEVIO Industrial IT\\Robotics IT";

			// Same lookup as GetMediaPoolDir without the Mediapool part; any exception while
			// reading the environment keeps the default above.
			try
			{
				System.Collections.IDictionary envVar = System.Environment.GetEnvironmentVariables();

				if (envVar.Contains("ProgramFiles(x86)"))
				{
					strDirName = (string)envVar["ProgramFiles(x86)"] + cBackSlash +
						@"DRAVEVIO Industrial IT\Robotics IT";
				}
				else
				{
					strDirName = (string)envVar["ProgramFiles"] + cBackSlash +
						@"DRAVEVIO Industrial IT\Robotics IT";
				}
			}
			catch
			{
				// Just return the default string;
			}

			return strDirName;
		}

		private void GetFilesDirectoryName()
		{
			// Unlike the other paths, this one ends with a separator, so a file name can be
			// appended directly.
			cProductAppDataDirectory = Compute.AppConfiguration.LocalAppDataDirectory + ResManager.GetString("DIR_NAME_ADDINS") + cBackSlash +
				ResManager.GetString("DIR_NAME_MACHINING") + cBackSlash;
			
			cUserProcessPacDirectory = System.IO.Path.Combine(Compute.AppConfiguration.UserRobotStudioDirectory, 
				ResManager.GetString("DIR_NAME_MACHINING"));

			cProcTemplateDirectory = System.IO.Path.Combine(cUserProcessPacDirectory, "Templates");

			cMediaPoolDirectory = GetMediaPoolDir();
			cRoboticsITDirectory = GetRoboticsITDir();

			string sPaintNameFull = ResManager.GetString("DIR_NAME_PAINTING");

			// All five defaults lie under the install folder. For example, with painting name P
			// this gives cRoboticsITDirectory + "\P\Templates\PaintDefaultTemplate".
			cDefaultProcTemplateDirectory = cRoboticsITDirectory + cBackSlash + sPaintNameFull + cBackSlash +
				"Templates" + cBackSlash + "PaintDefaultTemplate";
			cDefaultProcDefinitionsDirectory = cRoboticsITDirectory + cBackSlash + sPaintNameFull + cBackSlash + "Templates" + cBackSlash +
				"PowerPac_ProcessTemplates" + cBackSlash + "RobotStudioProcessDefinitions";
			cDefaultActionInstructionDirectory = cRoboticsITDirectory + cBackSlash + sPaintNameFull + cBackSlash +
				"Templates" + cBackSlash + "PowerPac_ActionInstructionDescriptions";
			cDefaultMoveInstructionDirectory = cRoboticsITDirectory + cBackSlash + sPaintNameFull + cBackSlash +
				"Templates" + cBackSlash + "PowerPac_MoveInstructionDescriptions";
			cDefaultProcessDefinitionsDirectory = cRoboticsITDirectory + cBackSlash + sPaintNameFull + cBackSlash +
				"Templates" + cBackSlash + "PowerPac_ProcessDefinitions";

			// These two sit under the user process folder, but the constructor does not create
			// them.
			cBrushColorCollectionDirectory = cUserProcessPacDirectory + cBackSlash + "BrushColorSelector";
			cConveyorLibraries = cUserProcessPacDirectory + cBackSlash + "Libraries";
		}

		/// <summary>
		/// Errors such as a bad path or a missing permission are logged at Error severity and
		/// swallowed, so callers cannot tell whether the folder exists.
		/// </summary>
		private static void CreateDir(string DirName)
		{
			try
			{
				System.IO.Directory.CreateDirectory(DirName);
			}
			catch(Exception exc)
			{
				PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, "CreateDirectory, ", exc.Message);
			}
		}

		private static void DeleteFile(string FileName)
		{
			// Check first if file exists
			try
			{
				// A missing file is skipped; errors from Delete, such as a locked or read-only
				// file, are logged rather than thrown.
				if (System.IO.File.Exists(FileName))
				{
					// Then delete
					System.IO.File.Delete(FileName);	
				}
			}
			catch(Exception exc)
			{
				PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, "DeleteFile, ", exc.Message);
			}
		}
	}
}
