/*
 * Shows a progress dialog that loads the selected modules of one numbered program into the first
 * task of a paint controller. OnLoad starts a background worker whose DoWork runs
 * LoadModulesToTask, which fills modulesToBeLoaded with the program's modules that were selected
 * and have a .mod file in the programs directory. When the worker completes, the completion
 * handler runs on the UI thread and, for each module, may copy files between the cache, programs
 * and baseline directories, syncs the module to the station and refreshes the views. The Cancel
 * button sets a flag that is checked before each module and after the loop; when it is seen, the
 * modules recorded in loadedModulesInfo have their procedures and targets deleted and the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Common
{
  public partial class ProgramLoader : Form
  {
    List<ModuleInfo> modulesToBeLoaded = new List<ModuleInfo>();
    readonly List<ModuleInfo> loadedModulesInfo = new List<ModuleInfo>();
    readonly PaintController paintController;
    readonly List<ModuleData> selectedModules;
    readonly int selectedProgramNumber;
    readonly int totalModulesCount;
    bool cancelRequested;

    /// <summary>
    /// Copies the caller's selection so later changes to the caller's list do not affect this load.
    /// The bar's maximum is set to the selection count here but is reset in the completion handler.
    /// </summary>
    public ProgramLoader(PaintController selectedController, int selectedProgramNumber, List<ModuleData> selectedModules)
    {
      InitializeComponent();

      this.paintController = selectedController;
      this.selectedProgramNumber = selectedProgramNumber;
      this.selectedModules = new List<ModuleData>(selectedModules);
      this.progressBar.Minimum = 0;
      this.progressBar.Step = 1;
      this.progressBar.Maximum = selectedModules.Count;
      this.totalModulesCount = selectedModules.Count;
    }

    /// <summary>
    /// Set only by DeleteProgramsOnCancel, so the caller can read it after the dialog closes to
    /// tell a cancelled load from a finished one.
    /// </summary>
    public bool IsProgramLoadCancelled { get; private set; }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Both worker flags must be set before RunWorkerAsync; the completion handler is wired here
      // rather than in InitializeComponent.
      this.programLoader.WorkerReportsProgress = true;
      this.programLoader.WorkerSupportsCancellation = true;
      this.btnCancel.Text = ResManager.GetString("BTN_CANCEL");
      this.lblStatus.Text = ResManager.GetString("STATUS_LOAD_PROGRAM_INITIALIZING");
      this.lblRemainingPrograms.Text = string.Empty;
      this.programLoader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.programLoader_RunWorkerCompleted);
      this.programLoader.RunWorkerAsync();
    }

    /// <summary>
    /// As an async void handler, each await on SyncToStationAsync hands control back to the message
    /// loop, so Cancel can be clicked between modules and the loop picks it up at its next check.
    /// </summary>
    private async void programLoader_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
      if (this.CheckForPendingCancellation())
      {
        return;
      }

      this.progressBar.Value = 0;
      // Each module advances the bar twice, once before and once after the sync, so three modules
      // give a maximum of 6; a module rejected by the path check advances it only once.
      this.progressBar.Maximum = this.modulesToBeLoaded.Count * 2;
      WorkPieceManager.Instance.ModuleNamesMap = new Dictionary<string, string>();
      int successCount = 0;
      int index = 0;
      foreach (ModuleInfo module in this.modulesToBeLoaded)
      {
        if (this.CheckForPendingCancellation())
        {
          return;
        }

        this.progressBar.Value++;
        string moduleName = module.Name;
        this.lblStatus.Text = string.Format(ResManager.GetString("STATUS_LOADING_PROGRAM"), module.Name);
        Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("STATUS_LOADING_PROGRAM"), module.Name));
        // The pre-increment makes index count the modules started so far: with 3 modules the label
        // shows 2, then 1, then is cleared for the last.
        this.lblRemainingPrograms.Text = this.modulesToBeLoaded.Count - (++index) == 0 ? string.Empty : string.Format(ResManager.GetString("STATUS_REMAINING_PROGRAMS"), this.modulesToBeLoaded.Count - index);

        string vcPath = Path.Combine(paintController.ProgramsDirectory, module.Name + ".mod");
        string cachePath = Path.Combine(paintController.CacheProgramsDirectory, module.Name + ".mod");
        string vcBaselinePath = Path.Combine(paintController.BaselineProgramsDirectory, module.Name + ".mod");

        // Matching is case-insensitive; the matched entry's Action decides whether the cached file
        // overwrites the one in the programs directory.
        var existingModule = this.selectedModules.FirstOrDefault(m => m.ModuleName.Equals(module.Name, StringComparison.InvariantCultureIgnoreCase));
        if (existingModule != null)
        {
          if (existingModule.Action == LoadAction.Overwrite || existingModule.Action == LoadAction.OverwriteAndReload)
          {
            if (this.IsShopFloorSpecificLicenceAvaiable)
            {
              File.Copy(cachePath, vcPath, true);
            }
          }
        }

        if (!paintController.CheckIfPathExists(module.Name))
        {
          string errorMessage = string.Format(ResManager.GetString("MSG_UNABLE_TO_LOAD_MODULE"), module.Name);
          Helper.OutputLog(LogMessageSeverity.Error, errorMessage);
          continue;
        }
        // The file at vcPath is synchronized into the controller's first task.
        RapidSyncResult result = await this.paintController.Tasks[0].SyncToStationAsync(Path.Combine(this.paintController.ProgramsDirectory, moduleName + ".mod"), new List<string>());

        this.progressBar.Value++;

        // A sync counts as successful only if it reports at least one synchronized path procedure.
        if (result.Success && result.SynchronizedPathProcedures.Count > 0)
        {
          // After a non-Reload load, the programs file becomes the new baseline; like the cache
          // copy, this only happens in Premium or ShopFloorSpecific mode.
          if (existingModule.Action != LoadAction.Reload && this.IsShopFloorSpecificLicenceAvaiable)
          {
            File.Copy(vcPath, vcBaselinePath, true);
          }
          // Only modules recorded here are undone by DeleteProgramsOnCancel; the Contains check
          // keeps each module listed once.
          if (!this.loadedModulesInfo.Contains(module))
          {
            this.loadedModulesInfo.Add(module);
          }
          successCount++;
          UIManager.Instance.InitPaintObjects();
          GraphicControl.ActiveGraphicControl.Update();
          
          // The path browser is reloaded only when this controller is the station's active one.
          if(paintController.ID == PaintStation.Instance.ActiveController.ID)
            UIManager.Instance.paintPathBrowser.LoadControllerData(this.paintController);
        }
        else
        {
          string errorMessage = string.Format(ResManager.GetString("MSG_UNABLE_TO_LOAD_MODULE"), module.Name);
          Helper.OutputLog(LogMessageSeverity.Error, errorMessage);
        }
      }

      if (this.CheckForPendingCancellation())
      {
        return;
      }

      // successCount is compared with the number of selected modules, not with modulesToBeLoaded,
      // so a selected module skipped for a missing file makes the result partial: 4 selected and 3
      // loaded logs a warning.
      if (successCount > 0)
      {
        if (successCount == this.totalModulesCount)
        {
          Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_LOADED_PROGRAMS"));
        }
        else
        {
          Helper.OutputLog(LogMessageSeverity.Warning, string.Format(ResManager.GetString("MSG_PARTIALLY_LOADED_PROGRAMS"), successCount, totalModulesCount));
        }
      }
      else
      {
        Helper.OutputLog(LogMessageSeverity.Error, ResManager.GetString("MSG_PROGRAMS_NOT_LOADED"));
      }

      this.Close();
    }

    /// <summary>
    /// Returns true after rolling back and closing the form; every caller returns at once on true.
    /// </summary>
    bool CheckForPendingCancellation()
    {
      if (this.cancelRequested)
      {
        this.DeleteProgramsOnCancel();
        this.Close();
        return true;
      }

      return false;
    }

    /// <summary>
    /// Reads the module name from the file itself; if the first task already holds a module of that
    /// name mapped to another path, the user is asked, and Yes removes the old module and its map
    /// entry while No returns false.
    /// </summary>
    bool ValidateModule(PaintController controller, string moduleName)
    {
      bool exists = true;
      string vcModulePath = System.IO.Path.Combine(controller.ProgramsDirectory, moduleName + ".mod");
      string module = BusinessLayer.PaintProgram.GetModuleNameFromFile(vcModulePath);
      if (controller.Tasks[0].Programs.Any(mod => mod.Name.Equals(module)))
      {
        if (Programs.ProgramManager.ModulePathMap[module] != vcModulePath)
        {
          if (UIHelper.ShowPPPMessageBox(string.Format("Module with the name {0} is already loaded. Do you want to overwrite existing module?", module), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
          {
            controller.Tasks.First().Programs.RemoveAll(pgm => pgm.Name.Equals(module));

            Programs.ProgramManager.ModulePathMap.Remove(module);
          }
          else
          {
            exists = false;
          }
        }
      }

      return exists;
    }

    /// <summary>
    /// Finds each recorded module in the first task by exact name and deletes its procedures and
    /// targets, stepping the bar back once per module but never below zero. Afterwards, robtarget
    /// and jointtarget declarations that are no longer used are removed.
    /// </summary>
    void DeleteProgramsOnCancel()
    {
      foreach (var module in this.loadedModulesInfo)
      {
        BusinessLayer.PaintProgram program = null;
        program = this.paintController.Tasks[0].Programs.FirstOrDefault(pgm => pgm.Name == module.Name);

        if (program != null)
        {
          program.DeleteAllProcedures();
          program.DeletTargets();
        }

        if (progressBar.Value > 0)
        {
          progressBar.Value--;
        }
      }

      this.paintController.Tasks[0].Task.RemoveUnusedDataDeclarations(new string[] { "robtarget", "jointtarget" });

      this.IsProgramLoadCancelled = true;
      UIManager.Instance.RefreshProjectBrowser();
      Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("STATUS_LOAD_PROGRAM_CANCELLED"));
    }
    
    /// <summary>
    /// Runs on a worker thread. Clearing the flag here means a load always starts out not
    /// cancelled.
    /// </summary>
    void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      this.cancelRequested = false;
      this.LoadModulesToTask();
    }

    
    /// <summary>
    /// Takes the bar value and the status text from the reported progress and its UserState.
    /// </summary>
    void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
      this.progressBar.Value = e.ProgressPercentage;
      this.lblStatus.Text = e.UserState.ToString();
    }
    
    /// <summary>
    /// True when the controller's feature mode is Premium or ShopFloorSpecific; the file copies in
    /// the completion handler depend on it.
    /// </summary>
    public bool IsShopFloorSpecificLicenceAvaiable
    {
      get
      {
        if (UIManager.Instance.GetFeatureMode(this.paintController).Equals(FeatureMode.Premium) || UIManager.Instance.GetFeatureMode(this.paintController).Equals(FeatureMode.ShopFloorSpecific))
          return true;
        else
          return false;
      }
    }

    /// <summary>
    /// Rebuilds both lists on each run. If no program has the selected number, the list stays empty
    /// and the completion handler logs that no programs were loaded.
    /// </summary>
    internal void LoadModulesToTask()
    {
      this.modulesToBeLoaded.Clear();
      this.loadedModulesInfo.Clear();

      BusinessLayer.Program programToBeLoaded = this.paintController.Programs.FirstOrDefault(pgm => pgm.Number == this.selectedProgramNumber);
      if (programToBeLoaded != null)
      {
        // ShopFloor Licence
        if (!IsShopFloorSpecificLicenceAvaiable)
        {
          Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_LOCAL_MODULE_IS_LOADED"));
          Helper.OutputLog(LogMessageSeverity.Warning, string.Format(string.Format("{0},{1}", ResManager.GetString("MSG_FEATURE_DISABLE"), ResManager.GetString("MSG_SHOPFLOOR_FULL_FEATURES_NOT_AVAILABLE"))));
        }
        else
        {
          Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_FETCH_MODULES_FROM_RC"));
        }
        foreach (ModuleInfo moduleInfo in programToBeLoaded.Modules)
        {
          // CancellationPending is set by CancelAsync in btnCancel_Click; returning early leaves a
          // partial list, and the completion handler then sees cancelRequested.
          if (programLoader.CancellationPending)
          {
            return;
          }

          if (this.selectedModules.Exists(module => module.ModuleName.Equals(moduleInfo.Name, StringComparison.InvariantCultureIgnoreCase)))
          {
            if (!System.IO.File.Exists(System.IO.Path.Combine(paintController.ProgramsDirectory, moduleInfo.Name + ".mod")))
            {
              Helper.OutputLog(LogMessageSeverity.Error, string.Format(ResManager.GetString("MSG_MODULE_NOT_FOUND_IN_VC"), moduleInfo.Name));
              continue;
            }

            if (!this.modulesToBeLoaded.Contains(moduleInfo))
            {
              this.modulesToBeLoaded.Add(moduleInfo);
            }
          }
        }
      }
    }

    /// <summary>
    /// CancelAsync stops the worker loop, while cancelRequested stops the loop in the completion
    /// handler. The button is disabled so cancel runs only once.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      this.programLoader.CancelAsync();
      this.cancelRequested = true;
      this.btnCancel.Enabled = false;
      Helper.ExitFileServiceProcess();
    }
  }
}
