/*
 * Loads a user-chosen RAPID module file into the active paint task. If paths from a module of the
 * same name are already in the task, the user must confirm replacing them; those paths are then
 * removed and their targets pruned when nothing references them anymore. The file is then
 * synchronized to the station asynchronously, and the outcome is written to the log.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Windows;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs
{
    public class ProgramManager
    {
        public static Dictionary<string, string> ModulePathMap = new Dictionary<string, string>();

        /// <summary>
        /// Returns silently when there is no station, no active controller, or the file dialog
        /// yields no file.
        /// </summary>
        internal async void LoadModuleFromFileSystem()
        {
            if (PaintStation.Instance == null) { return; }
            if (PaintStation.Instance.ActiveController == null) { return; }
            string moduleFilename = FileOperation.SelectRapidModuleFile(PaintStation.Instance.ActiveController.ProgramsDirectory);
            if (moduleFilename == null) { return; }
            string modName = PaintProgram.GetModuleNameFromFile(moduleFilename);
            PaintTask task = PaintStation.Instance.ActiveTask;
            if (task != null)
            {
                List<RsPathProcedure> paths = task.GetPathsBasedOnModuleNameInTask(modName);
                List<RsTarget> targets = task.GetTargetsBasedOnModuleNameInTask(modName);
                // Only existing paths trigger the prompt; if the module matched targets but no
                // paths, those targets are left in place.
                if (paths.Any())
                {
                    DialogResult diaRes = UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_SELECTED_MODULE_ALREADY_LOADED"),
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (diaRes == DialogResult.Yes)
                    {
                        foreach (RsPathProcedure path in paths)
                        {
                            task.Task.PathProcedures.Remove(path);
                        }

                        // Runs after the paths are removed, so instructions in the removed paths
                        // no longer count as references to these targets.
                        DeleteUnusedTargets(targets);
                    }
                    else
                    {
                        return;
                    }
                }
            }

            Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("STATUS_LOADING_PROGRAM"), Path.GetFileNameWithoutExtension(moduleFilename)));

            var result = await PaintStation.Instance.ActiveTask.SyncToStationAsync(moduleFilename, new List<string>());

            // Counts as a failure unless at least one path procedure was synchronized, even when
            // the sync itself succeeded.
            if (result.Success && result.SynchronizedPathProcedures.Count > 0)
            {
                UIManager.Instance.RefreshProjectBrowser();
                Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("STATUS_LOAD_MODULE_SUCCESS"), modName));
            }
            else
            {
                Helper.OutputLog(LogMessageSeverity.Error,string.Format(ResManager.GetString("STATUS_LOAD_MODULE_FAILED"), modName));
            }
        }

        private void DeleteUnusedTargets(List<RsTarget> targets)
        {
            // An exception stops pruning at the current target, leaving later ones in place, and
            // is logged instead of thrown.
            try
            {
                foreach (RsTarget target in targets)
                {
                    // A target is kept while any instruction still uses it; otherwise both its
                    // data declaration and the target are removed.
                    if (target.RobTarget.GetReferencingInstructions().Length == 0)
                    {
                        PaintStation.Instance.ActiveTask.Task.DataDeclarations.Remove(target.RobTarget);
                        PaintStation.Instance.ActiveTask.Task.Targets.Remove(target);
                    }
                }
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }
    }
}
