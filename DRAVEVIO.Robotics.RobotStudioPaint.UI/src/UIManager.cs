/*
 * Builds, shows and tears down the painting add-in's user interface in the host through one shared
 * instance: docked tool windows, output tabs, document and secondary graphics windows, browsers, a
 * ribbon tab, option pages and graphic buttons. Setup depends on order: InitRibbonTabs and
 * InitBrowsers must run before InitUI, and InitControllers must run before InitOthers. ClearUI
 * removes what was built, while ClearUIContents only deactivates and unsubscribes. Every hosted
 * UCBase follows one pattern: DataChanged toggles a trailing "*" on its window caption, with the
 * window's Tag as the dirty flag, and close paths prompt to apply or discard changes.
 * GetFeatureMode grades licenses and controller keys, and that grade gates file fetches from
 * controllers.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using System.Security.Policy;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Workpiece;
using Helper = DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper;
using System.Configuration;
using WpfUIControls;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Simulation;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintObjects;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Process-wide singleton reached through Instance; the constructor is private, so every caller
    /// shares the same windows, browsers and subscriptions. Many methods read members through
    /// Instance instead of this, which is the same object once it has been created.
    /// </summary>
    public class UIManager
    {
        /// <summary>
        /// RightTW Indentifier
        /// </summary>
        private const string rightTW_ID = "Painting_RightTW_ID";

        /// <summary>
        /// Window id for the second right-docked tool window, the one that hosts property panes;
        /// InitRightPropertiesTW passes it to the ToolWindow constructor.
        /// </summary>
        private const string rightPropertiesTW_ID = "Painting_RightPropertiesTW_ID";

        /// <summary>
        /// LeftTW Identifier
        /// </summary>
        private const string leftTW_ID = "Painting_LeftTW_ID";

        /// <summary>
        /// Created by InitLeftTW and docked above the path browser's tool window. It is set back to
        /// null only by RemoveLeftTW, and only when the host's window list still contained it. Most
        /// of its handlers dereference it directly, so they assume InitLeftTW has run.
        /// </summary>
        private ToolWindow? leftTW;

#pragma warning disable S3887 // This shared mutable state should be 'readonly'​
        /// <summary>
        /// Backing store for Instance, filled on the first read and never reset by the code shown
        /// here, so tear-down methods such as ClearUI leave the same object in place for later Init
        /// calls.
        /// </summary>
        private static UIManager? uiManager;

        /// <summary>
        /// Does nothing; every window, handler and subscription is created later by the Init
        /// methods, in the order their comments describe.
        /// </summary>
        private UIManager()
        {

        }

        /// <summary>
        /// Any code that needs the shared UI state goes through this getter; there is no other way
        /// to construct the class from outside.
        /// </summary>
        public static UIManager Instance
        {
            get
            {
                // if the instance is null create an instance of UIManager class
                uiManager ??= new UIManager();

                return uiManager;
            }
        }

        /// <summary>
        /// Creates the left, right and right-properties tool windows in that order. InitLeftTW
        /// reads paintPathBrowser, so InitBrowsers must have run, and all three read TabPaintingPP,
        /// so InitRibbonTabs must have run. An exception is only logged, and it stops the windows
        /// after it from being created; for example, a failure in InitLeftTW leaves RightTW null.
        /// </summary>
        public void InitUI()
        {
            try
            {
                InitLeftTW();
                InitRightTW();
                InitRightPropertiesTW();
            }
            catch (Exception argEx)
            {
                Helper.ErrorLog(argEx);
            }
        }

        /// <summary>
        /// Each call builds a new ToolWindow whose id is the hosted control's header text and
        /// stores it in OutputTW, replacing the previous reference; older output windows stay known
        /// only through their ids in outputTWList. The window is not docked here, because
        /// ShowUCIntoOutputTW tabs it next to the host's Output window.
        /// </summary>
        private void InitOutputTW(string outputTW_ID)
        {
            OutputTW = new ToolWindow(outputTW_ID, new System.Windows.Forms.Control(), STRTOOLWINDOW);
            OutputTW.Control.Controls.Clear();
            OutputTW.VisibleChanged += new System.EventHandler(this.OutputTW_VisibleChanged);
            // Hidden after the handler is attached. If this raises VisibleChanged, the handler
            // finds a plain Control rather than a UCBase and returns without doing anything.
            OutputTW.Visible = false;

            // The window is visible only on the painting and modify ribbon tabs, because
            // DefaultTabVisibility is false for every other tab.
            OutputTW.SetTabVisibility(TabPaintingPP!.RibbonTabPainting.Id, true);
            OutputTW.SetTabVisibility(TabPaintingPP!.RibbonTabModify.Id, true);
            OutputTW.DefaultTabVisibility = false;
        }

        /// <summary>
        /// Runs on each visibility change of the current output window but acts only on hiding: it
        /// deactivates the hosted UCBase, if there is one, and hides the window from the Home and
        /// Modeling tabs.
        /// </summary>
        private void OutputTW_VisibleChanged(object? sender, EventArgs e)
        {
            if (OutputTW is { Visible: false })
            {
                UCBase? uc = OutputTW.Control as UCBase;
                if (uc == null)
                {
                    return;
                }
                uc.DeactivateControl();

                Instance.OutputTW.SetTabVisibility("Home", false);
                Instance.OutputTW.SetTabVisibility("Modeling", false);
            }
        }

        /// <summary>
        /// Tears down a controller's painting state in a fixed order: sink state, path browser
        /// node, marking its batch item group as errored by UniqueId, removal from the controller
        /// manager with a reset of the active task, then the ControllerRemoved event, and last its
        /// spray cone smart components. Subscribers to ControllerRemoved therefore run after the
        /// manager has already dropped the controller.
        /// </summary>
        public void RemoveController(RsIrc5Controller rsIrc5Controller)
        {
            PaintStationSinkManager.DeInitializeSinkStateForController(rsIrc5Controller);
            Instance.paintPathBrowser.RemoveControllerFromPathBrowser(rsIrc5Controller);
            PaintStation.Instance.BatchInfo.SetErrorStateForBatchItemGroup(rsIrc5Controller.UniqueId, true);
            controllerManager?.RemoveController(rsIrc5Controller.UniqueId);
            controllerManager?.SetDefaultActiveTask();

            ControllerRemoved?.Invoke(rsIrc5Controller);
            SC_Helper.RemoveSprayConeSmartComponents(rsIrc5Controller.UniqueId);
        }

        /// <summary>
        /// If the station already knows a paint controller with this UniqueId, it is only selected
        /// in the path browser, so a repeated add never registers it twice. Otherwise it is
        /// registered with the manager, its sink state and browser node are created,
        /// ControllerAdded is raised, and spray cone smart components are built last.
        /// </summary>
        public void AddController(RsIrc5Controller rsIrc5Controller)
        {
            if (PaintStation.Instance.GetPaintController(rsIrc5Controller.UniqueId) != null)
            {
                Instance.paintPathBrowser.SelectController(rsIrc5Controller);
                return;
            }

            controllerManager?.AddController(rsIrc5Controller);
            PaintStationSinkManager.InitializeSinkStateForController(rsIrc5Controller);
            Instance.paintPathBrowser.AddControllerToLoadPathBrowser(rsIrc5Controller);

            ControllerAdded?.Invoke(rsIrc5Controller);
            SC_Helper.CreateSprayConeSmartComponents(rsIrc5Controller);
        }

        /// <summary>
        /// A new active task whose parent is a controller adds that controller; AddController only
        /// selects it when it is already known. Only when the new value is not such a task is the
        /// old task's controller removed. For example, switching from a task of controller A to a
        /// task of controller B calls only AddController(B), so A stays; switching from A's task to
        /// no task calls RemoveController(A). The finally block restores the cursor even after the
        /// early return or an exception.
        /// </summary>
        private void ActiveStation_ActiveTaskChanged(object sender, ProjectObjectPropertyChangedEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (e.NewValue is RsTask { Parent: RsIrc5Controller newController })
                {
                    AddController(newController);
                }
                else
                {
                    if (e.OldValue is not RsTask { Parent: RsIrc5Controller oldController })
                    {
                        return;
                    }

                    RemoveController(oldController);
                }
            }
            catch (Exception exc)
            {
                Helper.ErrorLog(exc);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Replaces any earlier handler with a new one on every call and initializes it straight
        /// away.
        /// </summary>
        internal void InitPaintObjects()
        {
            paintObjectsHandler = new PaintObjectsHandler();
            paintObjectsHandler.InitializePaintObjects();
        }
        public void CustomizeContextMenuCommands()
        {
            MenuHandler.CustomizeContextMenu();
        }

        public void ResetContextMenuCommands()
        {
            MenuHandler.ResetContextMenu();
        }

        /// <summary>
        /// Returns true only when the right window hosts a UCBase with unsaved data and the user
        /// chose Cancel in CheckForSaveChanges, so callers can abort. After Yes, which applies, or
        /// No, which discards, the control is deactivated and the window is hidden and emptied. No
        /// data change, or no UCBase, returns false with the window untouched.
        /// </summary>
        internal bool CheckForPendingOperations()
        {

            bool status = false;
            if (RightTW.Control != null)
            {
                UCBase? control = RightTW.Control as UCBase;
                if (control != null && control.UcDataChanged)
                {
                    status = CheckForSaveChanges(RightTW.Control as UCBase);
                    if (!status)
                    {
                        control!.DeactivateControl();
                        RightTW.Tag = null;
                        RightTW.Visible = false;
                        // Swapping in an empty Control is how this class clears every window;
                        // afterwards the "as UCBase" checks in the handlers fail and do nothing.
                        RightTW.Control = new System.Windows.Forms.Control();
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Forwards a controller change to the control in the right window; it does nothing when
        /// that control is not a UCBase.
        /// </summary>
        internal void UpdateUCOnControllerChange()
        {
            if (RightTW.Control != null)
            {
                UCBase? control = RightTW.Control as UCBase;
                if (control != null)
                {
                    control.ControllerChanged();
                }
            }
        }

        /// <summary>
        /// Runs the host's edit-delete command on the current selection first, then deletes targets
        /// that the given objects leave unused, and refreshes the path browser last so the tree
        /// reflects both deletions.
        /// </summary>
        internal void DeleteSelectedPaintObjects(List<PaintProjectObject>? paintObjects)
        {
            UIHelper.GetCmdBarEditDelete().Execute();

            NodeHelper.DeleteUnusedTargets(paintObjects);

            Instance.RefreshProjectBrowser();
        }

        /// <summary>
        /// Acts only while the right window hosts UCShowHidePanels. With no imported workpiece its
        /// panels are removed; otherwise a fresh panel control replaces it through ShowHideReload.
        /// </summary>
        internal void UpdateShowHideUI()
        {
            if (RightTW != null && RightTW.Control != null && RightTW.Control is UCShowHidePanels ucShowHide)
            {
                if (WorkPieceManager.Instance.ImportedWorkpiece == null)
                {
                    ucShowHide.RemovePanels();
                }
                else
                {
                    ShowHideReload();
                }
            }
        }

        /// <summary>
        /// Rebuilds the panels by showing a new UCShowHidePanels instance. ShowUCIntoRightTW
        /// deactivates the old instance before the new one is hosted.
        /// </summary>
        internal void ShowHideReload()
        {
            if (RightTW != null && RightTW.Control != null && RightTW.Control is UCShowHidePanels)
            {
                UCShowHidePanels? ucShowHide = new UCShowHidePanels();
                ShowUCIntoRightTW(ucShowHide);
            }
        }

        /// <summary>
        /// Restores the host's window layout from ShopFloorLayout.xml in the local application data
        /// folder. When the file does not exist, the current layout is left unchanged. The file is
        /// written by SaveWindowConfiguration.
        /// </summary>
        internal void LoadWindowConfiguration()
        {
            string file = System.IO.Path.Combine(AppConfiguration.LocalAppDataDirectory, "ShopFloorLayout.xml");
            if (File.Exists(file))
            {
                using (TextReader reader = File.OpenText(file))
                {
                    UIEnvironment.LoadWindowConfiguration(reader);
                }
            }
        }
        /// <summary>
        /// Hides the left, right and right-properties windows before the layout is written;
        /// OutputTW is not hidden. Hiding the left window runs leftTW_VisibleChanged, which can
        /// prompt about unsaved data and, on Cancel, show the window again before the layout is
        /// saved.
        /// </summary>
        internal void SaveWindowConfiguration()
        {
            if (rightPropertiesTW != null)
                rightPropertiesTW.Visible = false;

            if (leftTW != null)
                leftTW.Visible = false;

            if (RightTW != null)
                RightTW.Visible = false;

            // File.CreateText overwrites any existing ShopFloorLayout.xml, so only the latest
            // layout is kept.
            using (TextWriter writer = File.CreateText(System.IO.Path.Combine(AppConfiguration.LocalAppDataDirectory, "ShopFloorLayout.xml")))
            {
                UIEnvironment.SaveWindowConfiguration(writer);
            }
        }

        /// <summary>
        /// Affects only RightTW and only the Home and Modeling tabs; the painting tabs keep the
        /// visibility set in InitRightTW.
        /// </summary>
        internal void SetTabVisibilty(bool value)
        {
            Instance.RightTW.SetTabVisibility("Home", value);
            Instance.RightTW.SetTabVisibility("Modeling", value);
        }

        /// <summary>
        /// Registers the four painting option pages with the host, then writes their default values
        /// through the Helper methods.
        /// </summary>
        public void AddOptionPages()
        {
            UIEnvironment.ApplicationMenu.OptionsPages.Add(typeof(UCSettingsPage));
            UIEnvironment.ApplicationMenu.OptionsPages.Add(typeof(UCConnectionPage));
            UIEnvironment.ApplicationMenu.OptionsPages.Add(typeof(UCBrushTablePage));
            UIEnvironment.ApplicationMenu.OptionsPages.Add(typeof(UCSimulationPage));

            Helper.SetDefaultSettingsOption();
            Helper.SetDefaultConnectionOptions();
            Helper.SetDefaultSimulationOptions();
            Helper.SetDefaultBrushTableOptions();
        }

        /// <summary>
        /// Removes every option page whose GroupCaption starts with "Painting", so the pages added
        /// by AddOptionPages are removed only if they carry that caption prefix.
        /// </summary>
        public void RemoveOptionPages()
        {
            // ToList takes a snapshot of the matches first, so the loop does not enumerate the
            // collection it removes items from.
            foreach (var page in UIEnvironment.ApplicationMenu.OptionsPages.Where(page => page.GroupCaption.StartsWith("Painting")).ToList())
            {
                UIEnvironment.ApplicationMenu.OptionsPages.Remove(page);
            }
        }

        /// <summary>
        /// Pulls brush tables, then programs, then alias files from the controller, logging each
        /// step. The file watcher events are off while this runs and are turned back on in finally.
        /// An exception in any step skips the remaining steps and is only logged.
        /// </summary>
        private void FetchFilesFromRC(PaintController controller)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                controller.DisableFileWatcherEvents();
                Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_CONNECT_SUCCESS"), controller.Name));

                Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_FETCH_BRUSHFILES"));
                controller.LoadBrushTables();

                Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_FETCH_PROGRAMFILES"));
                controller.LoadPrograms();

                Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_FETCH_ALIASFILES"));
                controller.PaintMappings.GetAliasFilesFromRC();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                controller.EnableFileWatcherEvents();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// True only when both license flags are set; both start as false.
        /// </summary>
        public bool IsLicensePremium()
        {
            if (RobotStudioLicenseValid && PaintingLicenseValid)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the controller's VirtualKey passes IsKeyValid and
        /// IsShopfloorPPPEnabledInVirtual is set; a null controller gives false. The local variable
        /// is named realKeyStatus, but the key it checks is VirtualKey.
        /// </summary>
        private bool IsShopFloorPartialFeature(PaintController controller)
        {
            if (controller == null)
            {
                return false;
            }

            bool realKeyStatus = IsKeyValid(controller.VirtualKey);
            bool isShopfloorPPPEnabledInVirtual = controller.IsShopfloorPPPEnabledInVirtual;

            if (realKeyStatus && isShopfloorPPPEnabledInVirtual)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for an online controller whose keys match and whose option flags agree; a null
        /// controller gives false.
        /// </summary>
        private bool IsShopFloorSpecificFeature(PaintController controller)
        {
            if (controller == null)
            {
                return false;
            }

            if (controller.IsOnline && AreKeysEqual(controller) && AreOptionsPresent(controller))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the virtual and real keys ignoring case: "ab12" and "AB12" match. A null
        /// VirtualKey gives false, and so does a null RealKey, because string.Equals returns false
        /// for a null argument.
        /// </summary>
        private bool AreKeysEqual(PaintController controller)
        {
            if (controller.VirtualKey != null && controller.VirtualKey.Equals(controller.RealKey, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the virtual and real option flags agree. Offline, the real flag counts
        /// as false, so an offline controller with the virtual flag false passes and one with it
        /// true does not. The only caller here checks IsOnline first.
        /// </summary>
        private bool AreOptionsPresent(PaintController controller)
        {
            var isShopfloorPPPEnabledInVirtual = controller.IsShopfloorPPPEnabledInVirtual;
            bool isShopfloorPPPEnabledInReal = false;

            if (controller.IsOnline)
            {
                isShopfloorPPPEnabledInReal = controller.IsShopfloorPPPEnabledInReal;
            }

            if (isShopfloorPPPEnabledInVirtual.Equals(isShopfloorPPPEnabledInReal))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Premium licensing returns at once. Otherwise the partial check runs first, and the
        /// specific check can then raise the result. Example: a controller that is online, has
        /// equal keys and agreeing flags, and also has a valid virtual key with the virtual flag
        /// set ends as ShopFloorSpecific, not ShopFloorPartial. A null controller yields Basic
        /// unless both licenses are valid.
        /// </summary>
        public FeatureMode GetFeatureMode(PaintController controller)
        {
            FeatureMode mode = FeatureMode.Basic;

            if (IsLicensePremium())
            {
                return FeatureMode.Premium;
            }

            if (IsShopFloorPartialFeature(controller))
            {
                mode = FeatureMode.ShopFloorPartial;
            }

            if (IsShopFloorSpecificFeature(controller))
            {
                mode = FeatureMode.ShopFloorSpecific;
            }

            return mode;
        }

        /// <summary>
        /// A key is valid when it is neither null nor empty and is not exactly "VIRTUAL_USE"; the
        /// comparison is ordinal and case-sensitive, so "virtual_use" counts as valid.
        /// </summary>
        private bool IsKeyValid(string key)
        {
            if (!string.IsNullOrEmpty(key) && !key.Equals("VIRTUAL_USE"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the most recent graphics pick in the public pickedPosition and pickedObject
        /// fields; ActiveGraphicControl_Leave resets both.
        /// </summary>
        private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            pickedPosition = e.PickedPosition;
            pickedObject = e.PickedObject;
        }

        /// <summary>
        /// Creates the controller manager only on the first call, but loads controllers on every
        /// call.
        /// </summary>
        internal void InitControllers()
        {
            controllerManager ??= new ControllerOperation();
            controllerManager.LoadControllers();
        }

        /// <summary>
        /// The order matters: InitOthers calls controllerManager.SubscribeToControllerEvents, so
        /// InitControllers must come first, and SubscribeToControllerStateChange attaches handlers
        /// only to the controllers the station holds by then.
        /// </summary>
        internal void InitControllersAndPaintObjects()
        {
            InitControllers();
            InitPaintObjects();
            InitOthers();
            InitBatchObjects();
            SubscribeToControllerStateChange();
        }

        private void InitBatchObjects()
        {
            BatchManager.Instance.InitializeBatches();
        }

        /// <summary>
        /// Full tear-down in this order: ribbon tab, browsers (which also unsubscribes controller
        /// events), the left, right, output and right-properties windows, and then the selection,
        /// undo, theme and document cleanup in ClearOthers. DeactivateRightPropertiesTWControl
        /// still reads TabPaintingPP after UninitTab, because the property is not cleared here.
        /// </summary>
        public void ClearUI()
        {
            RemoveRibbonTabs();
            RemoveBrowsers();
            RemoveLeftTW();
            RemoveRightTW();
            RemoveOutputTW();
            RemoveRightPropertiesTW();
            ClearOthers();
        }

        /// <summary>
        /// Removes only the window currently held in OutputTW, after deactivating its control. The
        /// reference is cleared only when the host still listed the window.
        /// </summary>
        private void RemoveOutputTW()
        {
            if (OutputTW == null)
            {
                return;
            }

            DeactivateOutputTWControl();

            if (UIEnvironment.Windows.Contains(OutputTW))
            {
                UIEnvironment.Windows.Remove(OutputTW);
                OutputTW = null;
            }
        }

        /// <summary>
        /// Does nothing when there is no output window or when it does not host a UCBase.
        /// </summary>
        private void DeactivateOutputTWControl()
        {
            if (OutputTW != null)
            {
                (OutputTW.Control as UCBase)?.DeactivateControl();
            }
        }

        /// <summary>
        /// Asks the control in each window to close; the tool windows themselves stay registered
        /// with the host.
        /// </summary>
        public void CloseToolWindows()
        {
            CloseLeftTWControl();
            CloseRightTWControl();
            CloseOutputTWControl();
            CloseRightPropertiesTWControl();
        }

        /// <summary>
        /// Walks outputTWList backwards so that RemoveAt does not shift the entries still to be
        /// visited. Each id is looked up among the host's windows and removed only if found.
        /// OutputTW is cleared only once the list is empty. Example: with ids [a, b, c] where b is
        /// not found, the list ends as [b] and OutputTW is kept.
        /// </summary>
        private void CloseOutputTWControl()
        {
            if (OutputTW == null)
            {
                return;
            }

            DeactivateOutputTWControl();
            if (outputTWList != null && outputTWList.Count > 0)
            {
                for (int index = outputTWList.Count - 1; index >= 0; index--)
                {

                    if (outputTWList[index] != null)
                    {
                        // Windows are matched by casting their Id to string and comparing it with
                        // the stored id.
                        Window? window = UIEnvironment.Windows.FindWindows(x => (string)x.Id == outputTWList[index]).FirstOrDefault();
                        if (UIEnvironment.Windows.Contains(window))
                        {
                            UIEnvironment.Windows.Remove(window);
                            outputTWList.RemoveAt(index);
                        }
                    }
                }
            }

            if (outputTWList != null && outputTWList.Count == 0)
            {
                OutputTW = null;
            }
        }

        /// <summary>
        /// Cleanup when a station closes: disposes workpiece data, empties both browsers,
        /// deactivates the controls in all four windows and drops the event subscriptions. Unlike
        /// ClearUI, it leaves the windows and browsers registered so they can be reused.
        /// </summary>
        internal void ClearUIContents()
        {
            WorkPieceManager.Instance.DisposeOnStationClose();
            TabPaintingPP!.DisposeSelectedSetbrushReference();
            paintPathBrowser.Clear();
            paintPanelBrowser.Clear();

            DeactivateLeftTWControl();
            DeactivateRightTWControl();
            DeactivateOutputTWControl();
            DeactivateRightPropertiesTWControl();
            ClearOthers();

            // controllerManager is dereferenced without a null check, so InitControllers must have
            // run.
            controllerManager.UnsubscribeControllerEvents();
        }

        /// <summary>
        /// Runs only when there is an active graphics control. It strips the simulation play and
        /// stop buttons, then swaps out existing PaintPickPane status panes before
        /// PaintPickPane.Init runs, and makes every status pane visible on tabId except the
        /// instruction breadcrumb bar.
        /// </summary>
        public void ShowGraphicButtons(string tabId)
        {
            if (GraphicControl.ActiveGraphicControl is not null)
            {
                RemoveGraphicButtons();

                StatusBarPaneCollection panes = UIEnvironment.StatusBar.Panes;
                List<StatusBarPane> paneList = new List<StatusBarPane>();
                // Matching panes are collected first and removed in the second loop, so the pane
                // collection is not changed while it is being enumerated. Panes are matched by
                // their control's full type name string.
                foreach (StatusBarPane statusBarPane in panes)
                {
                    if (statusBarPane.Control is not null && statusBarPane.Control.GetType().ToString() == "DRAVEVIO.Robotics.RobotStudioPaint.UI.PaintPickPane")
                    {
                        paneList.Add(statusBarPane);
                    }
                }
                foreach (StatusBarPane statusBarPane in paneList)
                {
                    UIEnvironment.StatusBar.Panes.Remove(statusBarPane);
                }

                PaintPickPane.Init();

                foreach (StatusBarPane statusBarPane in UIEnvironment.StatusBar.Panes)
                {
                    statusBarPane.SetTabVisibility(tabId, true);

                    // The breadcrumb pane is first made visible and then hidden again, so its net
                    // state on tabId is hidden.
                    if (statusBarPane.Control != null && statusBarPane.Control.GetType().ToString() == "DRAVEVIOInternal.ElementCommands.InstructionBreadCrumbBar")
                    {
                        statusBarPane.SetTabVisibility(tabId, false);
                    }
                }
            }
        }


        /// <summary>
        /// Reads StartCmdControlService from the host's exe config file in the bin directory. A
        /// missing key, an empty value or an unparsable value leaves the result false.
        /// bool.TryParse accepts only true or false, ignoring case and surrounding spaces, so
        /// "True" yields true and "yes" yields false.
        /// </summary>
        public bool GetStartServiceState()
        {
            bool value = false;
            string binPath = AppConfiguration.BinDirectory;
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(binPath, @"RobotStudio.exe.config") }, ConfigurationUserLevel.None);
            if (config.AppSettings.Settings.AllKeys.Contains("StartCmdControlService"))
            {
                string? settingValue = config.AppSettings.Settings["StartCmdControlService"].Value;
                if (settingValue != string.Empty)
                {
                    bool.TryParse(settingValue, out value);
                }
            }
            return value;
        }

        /// <summary>
        /// Copies every current button into tempList, including play and stop, before removing
        /// those two, so that RestoreGraphicButtons can rebuild the full set.
        /// </summary>
        private void RemoveGraphicButtons()
        {
            int horcoodinate = 20;
            int verchoodinate = 20;
            GraphicControl? paintActiveGraphics = GraphicControl.ActiveGraphicControl;
            List<GraphicButton> ButtonList = new List<GraphicButton> { };
            // remove the simulation play and stop buttons
            tempList = new List<GraphicButton>(paintActiveGraphics!.Buttons);
            // tempList is overwritten on each call, so a second call before RestoreGraphicButtons
            // captures a list that no longer holds the play and stop buttons.
            foreach (GraphicButton button in tempList)
            {
                string id = button.Id;
                if (id == "SimulationPlay" || id == "SimulationStop")
                {
                    paintActiveGraphics.Buttons.Remove(button);
                }
            }
            foreach (GraphicButton button in ButtonList)
            {
                CommandBarButton buttonControl = CommandBarButton.FromID(button.Id);
                paintActiveGraphics.Buttons.Add(button.Id, horcoodinate, verchoodinate, new Bitmap(buttonControl.Image));
                horcoodinate += 26;
            }

        }

        /// <summary>
        /// Rebuilds the graphics buttons from the tempList snapshot in its order, placing them left
        /// to right 26 pixels apart. The first row starts at (20,20), and SimulationPlay starts a
        /// second row at (20,46). Example: [A, B, SimulationPlay, SimulationStop] are placed at A
        /// (20,20), B (46,20), Play (20,46) and Stop (46,46). Each image is fetched again from the
        /// command bar button with the same id.
        /// </summary>
        public void RestoreGraphicButtons()
        {
            if (GraphicControl.ActiveGraphicControl is null)
            {
                return;
            }

            int horcoodinate = 20;
            int verchoodinate = 20;
            // Clear the Buttons to removed all the buttons, even if they are added across the plugin activities
            GraphicControl.ActiveGraphicControl.Buttons.Clear();
            // Re-add the original buttons that were present in the menu
            foreach (GraphicButton button in tempList)
            {
                if (button.Id == "SimulationPlay")
                {
                    horcoodinate = 20;
                    verchoodinate = 46;
                }
                CommandBarButton buttonControl = CommandBarButton.FromID(button.Id);
                GraphicControl.ActiveGraphicControl.Buttons.Add(button.Id, horcoodinate, verchoodinate, new Bitmap(buttonControl.Image));
                horcoodinate += 26;
            }
        }

        /// <summary>
        /// Must run before InitUI and before any window or document setup, because those read
        /// TabPaintingPP's ribbon tab ids.
        /// </summary>
        internal void InitRibbonTabs()
        {
            TabPaintingPP = new TabPaintingPP();
            TabPaintingPP.InitTab();
        }

        /// <summary>
        /// Creates and shows the path and panel browsers and a new document service, and clears the
        /// NodeWorkpieces and NodeSprayFans instances. InitLeftTW docks relative to
        /// paintPathBrowser's tool window, so this must run before InitUI.
        /// </summary>
        internal void InitBrowsers()
        {
            paintPathBrowser = new UCWPFPathBrowser();
            paintPathBrowser.Show();

            paintPanelBrowser = new UCPanelBrowser();
            paintPanelBrowser.Show();

            DocumentService = new DocumentWindowService();

            NodeWorkpieces.ClearInstance();
            NodeSprayFans.ClearInstance();
        }

        /// <summary>
        /// The batch browser is created once and shown on every call; RemoveBrowsers clears it, so
        /// the next call after that builds a new one.
        /// </summary>
        internal void InitBatchSimulationBrowser()
        {
            paintBatchBrowser ??= new UCBatchBrowser();
            paintBatchBrowser.Show();
        }


        /// <summary>
        /// Returns the control of the first host window, in collection order, that is a
        /// DocumentWindow hosting a GraphicControl; it returns null when none does.
        /// </summary>
        public GraphicControl? GetGraphicControl()
        {
            foreach (Window window in UIEnvironment.Windows)
            {
                if (window.Control is GraphicControl && window is DocumentWindow)
                {
                    return (GraphicControl)window.Control;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the right window hidden and docks it on the right. Visible is set to false again
        /// after docking, so the window starts hidden whatever the docking step did. It shows only
        /// on the painting and modify tabs.
        /// </summary>
        private void InitRightTW()
        {
            RightTW = new ToolWindow(rightTW_ID, new System.Windows.Forms.Control(), STRTOOLWINDOW);
            RightTW.Control.Controls.Clear();
            RightTW.Visible = false;
            RightTW.VisibleChanged += new System.EventHandler(this.rightTW_VisibleChanged);
            UIEnvironment.Windows.AddDocked(RightTW, DockStyle.Right);
            RightTW.Visible = false;
            RightTW.SetTabVisibility(TabPaintingPP!.RibbonTabPainting.Id, true);
            RightTW.SetTabVisibility(TabPaintingPP.RibbonTabModify.Id, true);
            RightTW.DefaultTabVisibility = false;
        }

        /// <summary>
        /// Same setup as the right window, with its own id and handlers; both windows are docked on
        /// the right.
        /// </summary>
        private void InitRightPropertiesTW()
        {
            rightPropertiesTW = new ToolWindow(rightPropertiesTW_ID, new System.Windows.Forms.Control(), STRTOOLWINDOW)
            {
                Visible = false
            };

            rightPropertiesTW.Control.Controls.Clear();
            rightPropertiesTW.VisibleChanged += new System.EventHandler(this.rightPropertiesTW_VisibleChanged);
            UIEnvironment.Windows.AddDocked(rightPropertiesTW, DockStyle.Right);
            rightPropertiesTW.Visible = false;
            rightPropertiesTW.SetTabVisibility(TabPaintingPP!.RibbonTabPainting.Id, true);
            rightPropertiesTW.SetTabVisibility(TabPaintingPP.RibbonTabModify.Id, true);
            rightPropertiesTW.DefaultTabVisibility = false;
        }

        /// <summary>
        /// Docks the left window at the top of the path browser's tool window, so paintPathBrowser
        /// must already exist. Unlike the two right windows, it is visible only on the painting
        /// tab.
        /// </summary>
        private void InitLeftTW()
        {
            leftTW = new ToolWindow(leftTW_ID, new System.Windows.Forms.Control(), STRTOOLWINDOW);
            leftTW.Control.Controls.Clear();
            leftTW.VisibleChanged += new System.EventHandler(this.leftTW_VisibleChanged);
            UIEnvironment.Windows.AddDocked(leftTW, DockStyle.Top, paintPathBrowser.BrowserToolWindow);
            leftTW.Visible = false;
            leftTW.SetTabVisibility(TabPaintingPP!.RibbonTabPainting.Id, true);
            leftTW.DefaultTabVisibility = false;
        }

        /// <summary>
        /// ActiveTaskChanged is attached only when a station is active at the time of the call;
        /// UnSubscribeEvents detaches from whichever station is active when it runs.
        /// </summary>
        private void SubscribeEvents()
        {
            Selection.SelectedObjects.ObjectAdded += this.Selection_ObjectChanged;
            Selection.SelectedObjects.ObjectRemoved += this.Selection_ObjectChanged;
            GraphicPicker.GraphicPick += GraphicPicker_GraphicPick;
            if (Station.ActiveStation != null)
            {
                Station.ActiveStation.ActiveTaskChanged += ActiveStation_ActiveTaskChanged;
            }

        }
        private void UnSubscribeEvents()
        {
            Selection.SelectedObjects.ObjectAdded -= this.Selection_ObjectChanged;
            Selection.SelectedObjects.ObjectRemoved -= this.Selection_ObjectChanged;
            GraphicPicker.GraphicPick -= GraphicPicker_GraphicPick;
            if (Station.ActiveStation != null)
            {
                Station.ActiveStation.ActiveTaskChanged -= ActiveStation_ActiveTaskChanged;
            }
        }

        /// <summary>
        /// Order: workpiece panel handler, paint templates, selection and pick events, the graphics
        /// Leave handler, undo and redo, controller events (needs controllerManager from
        /// InitControllers), simulation init, the theme handler, and validation of station data
        /// last.
        /// </summary>
        private void InitOthers()
        {
            WorkrpiecePanelHandler = new WorkpiecePanelHandler();
            PaintStation.Instance.LoadPaintTemplates();

            SubscribeEvents();
            if (GraphicControl.ActiveGraphicControl != null)
            {
                GraphicControl.ActiveGraphicControl.Leave += ActiveGraphicControl_Leave;
            }

            Project.UndoContext.Redone += UndoContext_Redone;
            Project.UndoContext.Undone += UndoContext_Undone;

            controllerManager.SubscribeToControllerEvents();
            SimulationManager.Instance.Init();

            UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(this.VisualStyle_ThemeChanged);
            PaintStation.Instance.ValidateData();
        }

        /// <summary>
        /// Losing focus on the graphics view resets the last pick to the origin with no object.
        /// </summary>
        private void ActiveGraphicControl_Leave(object sender, EventArgs e)
        {
            pickedPosition = new Vector3(0.0, 0.0, 0.0);
            pickedObject = null;
        }

        /// <summary>
        /// Only the left window's control is recoloured on a theme change.
        /// </summary>
        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            if (this.leftTW.Control != null)
            {
                this.leftTW.Control.BackColor = UIHelper.GetBackGroundColor();
            }
        }

        /// <summary>
        /// Refreshes the path browser only when IsInUndoStep is false.
        /// </summary>
        private void UndoContext_Undone(object sender, EventArgs e)
        {
            if (!Project.UndoContext.IsInUndoStep)
            {
                RefreshProjectBrowser();
            }
        }

        private void UndoContext_Redone(object sender, EventArgs e)
        {
            if (!Project.UndoContext.IsInUndoStep)
            {
                RefreshProjectBrowser();
            }
        }

        /// <summary>
        /// Any addition to or removal from the selection updates the context-menu item states.
        /// </summary>
        private void Selection_ObjectChanged(object sender, SelectionEventArgs e)
        {
            EnableDisableContextMenuItems();
        }

        /// <summary>
        /// Uses the context menu for the type of the first selected object. With several objects
        /// selected, the move and action instruction popups and the manual paint path button are
        /// disabled; with exactly one, they are enabled again. An empty selection changes nothing.
        /// </summary>
        private void EnableDisableContextMenuItems()
        {
            if (Selection.SelectedObjects.Count > 0)
            {
                CommandBarPopup popup = UIEnvironment.GetContextMenu((Selection.SelectedObjects.First()).GetType());
                if (Selection.SelectedObjects.Count > 1)
                {
                    if (popup.Controls.Contains("CreateMoveInstructionContextMenu"))
                    {
                        CommandBarPopup? ControlPopUp = popup.Controls["CreateMoveInstructionContextMenu"] as CommandBarPopup;
                        if (ControlPopUp != null)
                        {
                            ControlPopUp.Enabled = CommandBarPopupEnableMode.FalseAtRuntime;
                        }
                    }

                    if (popup.Controls.Contains("CreateActionInstructionContextMenu"))
                    {
                        CommandBarPopup? ControlPopUp = popup.Controls["CreateActionInstructionContextMenu"] as CommandBarPopup;
                        if (ControlPopUp != null)
                        {
                            ControlPopUp.Enabled = CommandBarPopupEnableMode.FalseAtRuntime;
                        }
                    }

                    if (popup.Controls.Contains("Rbn_Programming_ManualPaintPath_ID"))
                    {
                        CommandBarButton? button = popup.Controls["Rbn_Programming_ManualPaintPath_ID"] as CommandBarButton;
                        if (button != null)
                        {
                            button.DefaultEnabled = false;
                        }
                    }
                }
                else if (Selection.SelectedObjects.Count == 1)
                {
                    if (popup.Controls.Contains("Rbn_Programming_ManualPaintPath_ID"))
                    {
                        CommandBarButton? button = popup.Controls["Rbn_Programming_ManualPaintPath_ID"] as CommandBarButton;
                        if (button != null)
                        {
                            button.DefaultEnabled = true;
                        }
                    }

                    if (popup.Controls.Contains("CreateMoveInstructionContextMenu"))
                    {
                        CommandBarPopup? ControlPopUp = popup.Controls["CreateMoveInstructionContextMenu"] as CommandBarPopup;
                        if (ControlPopUp != null)
                        {
                            ControlPopUp.Enabled = CommandBarPopupEnableMode.TrueAtRuntime;
                        }
                    }

                    // With a single selection the action instruction entry can be either a button
                    // or a popup, and each form is enabled in its own way.
                    if (popup.Controls.Contains("CreateActionInstructionContextMenu"))
                    {
                        if (popup.Controls["CreateActionInstructionContextMenu"] is CommandBarButton)
                            (popup.Controls["CreateActionInstructionContextMenu"] as CommandBarButton)!.DefaultEnabled = true;
                        else if (popup.Controls["CreateActionInstructionContextMenu"] is CommandBarPopup)
                            (popup.Controls["CreateActionInstructionContextMenu"] as CommandBarPopup)!.Enabled = CommandBarPopupEnableMode.TrueAtRuntime;
                    }
                }
            }
        }

        private void RemoveRibbonTabs()
        {
            TabPaintingPP?.UninitTab();
        }

        /// <summary>
        /// For each browser that exists: detach its events, remove its tool window if the host
        /// still lists it, then clear the field; the panel browser is also emptied first.
        /// Controller event and state-change subscriptions are dropped last.
        /// </summary>
        private void RemoveBrowsers()
        {
            if (paintPathBrowser != null)
            {
                paintPathBrowser.UnsubscribeSelectionEvents();

                if (UIEnvironment.Windows.Contains(paintPathBrowser.BrowserToolWindow))
                {
                    UIEnvironment.Windows.Remove(paintPathBrowser.BrowserToolWindow);
                }

                paintPathBrowser = null;
            }

            if (paintPanelBrowser != null)
            {
                paintPanelBrowser.UnsubscribeSelectionEvents();
                if (UIEnvironment.Windows.Contains(paintPanelBrowser.PanelBrowserToolWindow))
                {
                    UIEnvironment.Windows.Remove(paintPanelBrowser.PanelBrowserToolWindow);
                }

                paintPanelBrowser.Clear();
                paintPanelBrowser = null;
            }

            if (paintBatchBrowser != null)
            {
                paintBatchBrowser.UnsubscribeEvents();
                if (UIEnvironment.Windows.Contains(paintBatchBrowser.BatchToolWindow))
                {
                    UIEnvironment.Windows.Remove(paintBatchBrowser.BatchToolWindow);
                }

                paintBatchBrowser = null;
            }

            controllerManager?.UnsubscribeControllerEvents();
            UnSubscribeToControllerStateChange();
        }
        /// <summary>
        /// Attaches the handlers only to the controllers in PaintStation.Instance.Controllers at
        /// call time; a controller added later gets none from here.
        /// </summary>
        private void SubscribeToControllerStateChange()
        {
            if (PaintStation.Instance != null)
            {
                foreach (var controller in PaintStation.Instance.Controllers)
                {
                    controller.InitilizeFileService += Controller_InitilizeFileService;
                    controller.FetchRcChangedData += controller_FetchChangedData;
                }
            }
        }

        /// <summary>
        /// On connect, starts the sender's file service. The premium flag comes from the feature
        /// mode of the station's active controller, not of the sender, and is true for Premium or
        /// ShopFloorSpecific. A disconnect or a null sender does nothing. Being async void, the
        /// awaited call returns nothing to the raiser of the event.
        /// </summary>
        private async void Controller_InitilizeFileService(PaintController? sender, bool isConnected)
        {
            if (sender == null)
            {
                return;
            }

            if (isConnected)
            {
                bool isPremium = Instance.GetFeatureMode(PaintStation.Instance.ActiveController!).Equals(FeatureMode.Premium) || Instance.GetFeatureMode(PaintStation.Instance.ActiveController!).Equals(FeatureMode.ShopFloorSpecific);
                await sender.InitializeFileService(isPremium);
            }
        }

        private void UnSubscribeToControllerStateChange()
        {
            if (PaintStation.Instance != null)
            {
                foreach (var controller in PaintStation.Instance.Controllers)
                {
                    controller.InitilizeFileService -= Controller_InitilizeFileService;
                    controller.FetchRcChangedData -= controller_FetchChangedData;
                }
            }
        }

        /// <summary>
        /// Fetches files only when the event reports a connection, the sender is online and its own
        /// feature mode is Premium or ShopFloorSpecific.
        /// </summary>
        private void controller_FetchChangedData(PaintController sender, bool isConnected)
        {
            if (sender == null)
            {
                return;
            }

            //disable fetching from robotcontroller in basic mode
            var premiumOrSpecific = Instance.GetFeatureMode(sender).Equals(FeatureMode.Premium) || Instance.GetFeatureMode(sender).Equals(FeatureMode.ShopFloorSpecific);

            if (isConnected && sender.IsOnline && premiumOrSpecific)
            {
                FetchFilesFromRC(sender);
            }
        }

        /// <summary>
        /// Deactivates the hosted control and removes the window; RightTW is cleared only when the
        /// host still listed the window.
        /// </summary>
        private void RemoveRightTW()
        {
            if (RightTW == null)
            {
                return;
            }

            DeactivateRightTWControl();

            if (UIEnvironment.Windows.Contains(RightTW))
            {
                UIEnvironment.Windows.Remove(RightTW);
                RightTW = null;
            }
        }

        /// <summary>
        /// Reads RightTW without a null check, so InitRightTW must have run; a control that is not
        /// a UCBase is skipped.
        /// </summary>
        internal void DeactivateRightTWControl()
        {
            System.Windows.Forms.Control? control = RightTW.Control;
            if (control != null)
            {
                UCBase? rightUCBase = control as UCBase;
                rightUCBase?.DeactivateControl();
            }
        }

        private void RemoveRightPropertiesTW()
        {
            if (rightPropertiesTW == null)
            {
                return;
            }

            DeactivateRightPropertiesTWControl();

            if (UIEnvironment.Windows.Contains(rightPropertiesTW))
            {
                UIEnvironment.Windows.Remove(rightPropertiesTW);
                rightPropertiesTW = null;
            }
        }

        /// <summary>
        /// Drops the property pane first: detaches its selection events, unchecks the
        /// Rbn_Target_Modify_ID ribbon button and clears the reference. It then deactivates the
        /// hosted control. TabPaintingPP and rightPropertiesTW must both be set.
        /// </summary>
        private void DeactivateRightPropertiesTWControl()
        {
            if (TabPaintingPP!.PropertyPane is not null)
            {
                TabPaintingPP.PropertyPane.UnsubscribeSelectionEvents();

                CommandBarButton? propertiesButton = CommandBarButton.FromID("Rbn_Target_Modify_ID");
                if (propertiesButton is not null)
                {
                    propertiesButton.DefaultChecked = false;
                }
                TabPaintingPP.PropertyPane = null;
            }

            UCBase? rightPropertiesUCBase = rightPropertiesTW!.Control as UCBase;
            rightPropertiesUCBase?.DeactivateControl();
        }

        private void RemoveLeftTW()
        {
            if (leftTW == null)
            {
                return;
            }

            DeactivateLeftTWControl();

            if (UIEnvironment.Windows.Contains(leftTW))
            {
                UIEnvironment.Windows.Remove(leftTW);
                leftTW = null;
            }
        }

        private void DeactivateLeftTWControl()
        {
            UCBase? lefttUCBase = leftTW!.Control as UCBase;
            lefttUCBase?.DeactivateControl();
        }

        /// <summary>
        /// Reverses the subscriptions made by InitOthers except the controller events, and closes
        /// every painting document window. Removing the theme handler through a new delegate works
        /// because C# delegates compare equal by target and method.
        /// </summary>
        private void ClearOthers()
        {
            UnSubscribeEvents();

            if (GraphicControl.ActiveGraphicControl != null)
            {
                GraphicControl.ActiveGraphicControl.Leave -= ActiveGraphicControl_Leave;
            }

            Project.UndoContext.Redone -= UndoContext_Redone;
            Project.UndoContext.Undone -= UndoContext_Undone;
            UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(this.VisualStyle_ThemeChanged);

            //Closing all controller specific documents
            Instance.DocumentService?.CloseAllPaintDocumentWindows();

        }

        /// <summary>
        /// Tabs WindowToAdd onto the window with id ToObjectId and returns true only when that
        /// succeeds. A null lookup result returns false. An exception, such as a failed cast, leads
        /// to an attempt to remove WindowToAdd from the host, with any failure of that removal only
        /// logged, and then returns false.
        /// </summary>
        private bool AddToTabbedTW(String ToObjectId, ToolWindow WindowToAdd)
        {
            bool status = true;
            try
            {
                //Navigate through the RS Windows Object, and locate the Objct to which we have to add the Tabbed toolwindow to.
                ToolWindow? TargetWindowToAddTo = (ToolWindow)UIEnvironment.Windows[ToObjectId];
                if (TargetWindowToAddTo != null)
                {
                    UIEnvironment.Windows.AddTabbed(WindowToAdd, TargetWindowToAddTo);
                }
                else
                {
                    status = false;
                }
            }
            catch
            {
                try
                {
                    UIEnvironment.Windows.Remove(WindowToAdd);
                }
                catch (Exception e)
                {
                    Helper.ErrorLog(e);
                }

                status = false;
            }

            return status;
        }

        /// <summary>
        /// Does nothing after RemoveBrowsers has cleared the path browser.
        /// </summary>
        public void RefreshProjectBrowser()
        {
            if (paintPathBrowser != null)
            {
                paintPathBrowser.RefreshProjectTreeNodes();
            }
        }

        /// <summary>
        /// Only asks the hosted UCBase to close; the window and its visibility are left to the
        /// control.
        /// </summary>
        public void CloseLeftTWControl()
        {
            if (leftTW == null)
            {
                return;
            }

            var control = leftTW.Control as UCBase;

            if (control != null)
            {
                control.CloseWindow();
            }
        }

        public void CloseRightTWControl()
        {
            if (RightTW == null)
            {
                return;
            }

            var control = RightTW.Control as UCBase;

            control?.CloseWindow();

            // The topmost toggle runs only when a UCBase was actually asked to close.
            if (control != null)
            {
                WindowHandling.SetWindowTopMost();
                WindowHandling.SetWindowNonTopMost();
            }
        }

        public void CloseRightPropertiesTWControl()
        {
            if (rightPropertiesTW == null)
            {
                return;
            }

            var control = rightPropertiesTW.Control as UCBase;

            if (control != null)
            {
                control.CloseWindow();
            }
        }

        /// <summary>
        /// Each call builds a new output window whose id is the control's header text, tabs it onto
        /// the host's window with id "Output" and records the id in outputTWList for
        /// CloseOutputTWControl. The control's events are wired to the output handlers, the window
        /// is sized and shown with the control, and the control is activated before the window
        /// becomes active. A null control does nothing; errors are logged.
        /// </summary>
        internal void ShowUCIntoOutputTW(UCHost? uc)
        {
            try
            {
                if (uc == null)
                {
                    return;
                }

                InitOutputTW(uc.ControlHeaderText);

                UIEnvironment.Windows.AddTabbed(OutputTW, (ToolWindow)UIEnvironment.Windows["Output"]);
                outputTWList.Add(OutputTW.Id.ToString());

                uc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                uc.ParentObject = OutputTW;
                uc.DataChanged += OutputTW_DataChanged;
                uc.ControlHeaderTextChanged += OutputTW_ControlHeaderTextChanged;
                uc.CancelPressed += ToolWindow_CancelPressed;
                uc.ClosePressed += OutputTW_ClosePressed;

                OutputTW.PreferredSize = uc.Size;
                OutputTW.Visible = true;
                OutputTW.Control = uc;
                OutputTW.Caption = uc.ControlHeaderText;

                uc.ActivateControl();

                Window.ActiveWindow = OutputTW;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Hides and empties the window currently held in OutputTW without prompting. Hiding it
        /// runs OutputTW_VisibleChanged, which deactivates the control before it is replaced.
        /// </summary>
        private void OutputTW_ClosePressed(object? sender, EventArgs e)
        {
            try
            {
                if (OutputTW == null)
                {
                    return;
                }

                OutputTW.Tag = null;
                OutputTW.Visible = false;
                OutputTW.Control = new System.Windows.Forms.Control();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void OutputTW_ControlHeaderTextChanged(object? sender, EventArgs e)
        {
            if (sender is not UCBase uc)
            {
                return;
            }

            if (OutputTW is not null)
            {
                OutputTW.Caption = uc.ControlHeaderText;
            }
        }

        /// <summary>
        /// The window Tag holds the dirty flag, so the "*" is added or removed only once per
        /// change. Example: caption "Brush" becomes "Brush*" with Tag true on the first true; a
        /// repeated true changes nothing; false trims back to "Brush" and sets Tag false.
        /// </summary>
        private void OutputTW_DataChanged(object sender, bool e)
        {
            if (e)
            {
                if (OutputTW.Tag == null || !(bool)OutputTW.Tag)
                {
                    OutputTW.Caption += "*";
                    OutputTW.Tag = true;
                }
            }
            else
            {
                if (OutputTW.Tag != null && (bool)OutputTW.Tag)
                {
                    OutputTW.Caption = OutputTW.Caption.Substring(0,
                        OutputTW.Caption.Length - 1);
                    OutputTW.Tag = false;
                }
            }
        }

        private void leftTW_ControlHeaderTextChanged(object sender, EventArgs e)
        {
            if (sender is not UCBase uc)
            {
                return;
            }

            leftTW.Caption = uc.ControlHeaderText;
        }

        /// <summary>
        /// On hide with unsaved data the user is prompted; Cancel shows the window again and keeps
        /// the control active. After Yes or No, or when nothing is pending, the control is
        /// deactivated.
        /// </summary>
        private void leftTW_VisibleChanged(object sender, EventArgs e)
        {
            if (!leftTW.Visible)
            {
                var control = leftTW.Control as UCBase;
                if (control != null)
                {
                    if (control.UcDataChanged && CheckForSaveChanges(control))
                    {
                        // undo the visibility
                        leftTW.Visible = true;
                        return;
                    }

                    control.DeactivateControl();
                }
            }
        }

        /// <summary>
        /// Unsaved data and a Cancel answer leave the window as it is; otherwise the dirty flag is
        /// cleared and the window is hidden and emptied.
        /// </summary>
        private void leftTW_ClosePressed(object sender, EventArgs e)
        {
            var control = leftTW.Control as UCBase;
            if (control != null && control.UcDataChanged && CheckForSaveChanges(control))
            {
                return;
            }

            // hide the tool window
            leftTW.Tag = null;
            leftTW.Visible = false;
            leftTW.Control = new System.Windows.Forms.Control();
        }


        /// <summary>
        /// Shared cancel handler for controls in the right, properties and output windows. With
        /// pending changes: Yes applies and closes, No closes without applying, Cancel keeps
        /// everything. With no changes it closes straight away. Closing deactivates the control and
        /// hides and empties its parent ToolWindow, if it has one.
        /// </summary>
        private void ToolWindow_CancelPressed(object sender, EventArgs e)
        {
            if (sender is not UCBase uc)
                return;

            var parentWindow = uc.ParentObject as ToolWindow;
            bool overwrite = true;
            if (uc.UcDataChanged)
            {
                // The prompt names the window; its caption falls back to the left window's when
                // the control's parent is not a ToolWindow.
                string caption = parentWindow != null ? parentWindow.Caption : leftTW.Caption;
                if (parentWindow?.Tag != null && (bool)parentWindow.Tag)
                {
                    // Drops the dirty "*" from the caption for the message: with Tag true,
                    // "Paths*" becomes "Paths".
                    caption = caption.Substring(0, caption.Length - 1);
                }

                DialogResult result = UIHelper.ConfirmClose(string.Format(ResManager.GetString("MSG_CONFIRMSAVINGCHANGESFOR"), caption));

                if (result == DialogResult.Yes)
                {
                    uc.Apply();
                    overwrite = true;
                }
                else if (result == DialogResult.Cancel)
                {
                    overwrite = false;
                }
            }

            if (overwrite)
            {
                uc.DeactivateControl();
                if (parentWindow != null)
                {
                    parentWindow.Tag = null;
                    parentWindow.Visible = false;
                    parentWindow.Control = new System.Windows.Forms.Control();
                }
            }
        }

        /// <summary>
        /// Same caption and Tag dirty-marker logic as the other windows, applied to the left
        /// window.
        /// </summary>
        private void leftTW_DataChanged(object sender, bool e)
        {
            if (e)
            {
                if (leftTW.Tag == null || !(bool)leftTW.Tag)
                {
                    leftTW.Caption += "*";
                    leftTW.Tag = true;
                }
            }
            else
            {
                if (leftTW.Tag != null && (bool)leftTW.Tag)
                {
                    leftTW.Caption = leftTW.Caption.Substring(0, leftTW.Caption.Length - 1);
                    leftTW.Tag = false;
                }
            }
        }

        /// <summary>
        /// Replaces whatever the right window shows: the old control is deactivated, and the new
        /// one is anchored on all sides, linked to RightTW, wired to the right-window handlers,
        /// sized and shown. It is activated before the window is made active. A null control leaves
        /// the window unchanged.
        /// </summary>
        public void ShowUCIntoRightTW(UCBase? uc)
        {
            if (uc == null)
            {
                return;
            }

            // deactivate the current control
            var control = RightTW.Control as UCBase;
            control?.DeactivateControl();

            uc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            uc.ParentObject = RightTW;
            uc.DataChanged += rightTW_DataChanged;
            uc.ControlHeaderTextChanged += rightTW_ControlHeaderTextChanged;
            uc.CancelPressed += ToolWindow_CancelPressed;
            uc.ClosePressed += uc_ClosePressed;

            RightTW.PreferredSize = uc.Size;
            RightTW.Visible = true;
            RightTW.Control = uc;
            RightTW.Caption = uc.ControlHeaderText;
            uc.ActivateControl();
            Window.ActiveWindow = RightTW;
        }

        /// <summary>
        /// Same sequence as ShowUCIntoRightTW, for the properties window. The close button appears
        /// only on the selected tab, and the control's width is set to the window's preferred width
        /// plus one pixel before it is activated.
        /// </summary>
        public void ShowUCIntoRightPropertiesTW(UCBase? ucProperties)
        {
            if (ucProperties == null)
            {
                return;
            }

            // deactivate the current control
            var control = rightPropertiesTW!.Control as UCBase;
            control?.DeactivateControl();

            ucProperties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ucProperties.ParentObject = rightPropertiesTW;
            ucProperties.DataChanged += rightPropertiesTW_DataChanged;
            ucProperties.ControlHeaderTextChanged += rightPropertiesTW_ControlHeaderTextChanged;
            ucProperties.CancelPressed += ToolWindow_CancelPressed;
            ucProperties.ClosePressed += ucProperties_ClosePressed;

            rightPropertiesTW.PreferredSize = ucProperties.Size;
            rightPropertiesTW.Visible = true;
            rightPropertiesTW.Control = ucProperties;
            rightPropertiesTW.Caption = ucProperties.ControlHeaderText;
            rightPropertiesTW.CloseButtonBehavior = CloseButtonBehavior.ShowOnSelectedTab;
            ucProperties.Size = new Size(rightPropertiesTW.PreferredSize.Width + 1, rightPropertiesTW.PreferredSize.Height);
            ucProperties.ActivateControl();
            Window.ActiveWindow = rightPropertiesTW;
        }

        /// <summary>
        /// With unsaved data, CheckForSaveChanges decides what follows and the window is not hidden
        /// here. Without pending data, the window is hidden, its dirty flag cleared and its control
        /// replaced.
        /// </summary>
        private void uc_ClosePressed(object sender, EventArgs e)
        {
            if (RightTW is not null)
            {
                var control = RightTW.Control as UCBase;
                if (control is not null && control.UcDataChanged)
                {
                    CheckForSaveChanges(control);
                }
                else
                {
                    try
                    {
                        // A failure while hiding is ignored, so the Tag and Control reset still
                        // run.
                        if (RightTW.Visible)
                            RightTW.Visible = false;
                    }
                    catch
                    {
                        // do nothing
                    }
                    RightTW.Tag = null;
                    RightTW.Control = new System.Windows.Forms.Control();
                }
            }

        }

        /// <summary>
        /// Same close logic as uc_ClosePressed, applied to the properties window.
        /// </summary>
        private void ucProperties_ClosePressed(object sender, EventArgs e)
        {
            if (rightPropertiesTW is not null)
            {
                var control = rightPropertiesTW.Control as UCBase;
                if (control is not null && control.UcDataChanged)
                {
                    CheckForSaveChanges(control);
                }
                else
                {
                    // hide the tool window
                    rightPropertiesTW.Tag = null;
                    rightPropertiesTW.Visible = false;
                    rightPropertiesTW.Control = new System.Windows.Forms.Control();
                }
            }
        }

        /// <summary>
        /// Keeps the right window's caption equal to the control's header text; a sender that is
        /// not a UCBase is ignored.
        /// </summary>
        private void rightTW_ControlHeaderTextChanged(object sender, EventArgs e)
        {
            if (sender is not UCBase uc)
            {
                return;
            }

            if (RightTW is not null)
            {
                RightTW.Caption = uc.ControlHeaderText;
            }
        }

        private void rightPropertiesTW_ControlHeaderTextChanged(object sender, EventArgs e)
        {
            if (sender is not UCBase uc)
            {
                return;
            }

            if (rightPropertiesTW is not null)
            {
                rightPropertiesTW.Caption = uc.ControlHeaderText;
            }
        }

        /// <summary>
        /// Same caption and Tag dirty-marker logic as OutputTW_DataChanged, applied to the right
        /// window.
        /// </summary>
        private void rightTW_DataChanged(object sender, bool e)
        {
            if (e)
            {
                if (RightTW.Tag == null || !(bool)RightTW.Tag)
                {
                    RightTW.Caption += "*";
                    RightTW.Tag = true;
                }
            }
            else
            {
                if (RightTW.Tag != null && (bool)RightTW.Tag)
                {
                    RightTW.Caption = RightTW.Caption.Substring(0, RightTW.Caption.Length - 1);
                    RightTW.Tag = false;
                }
            }
        }

        /// <summary>
        /// Same caption and Tag dirty-marker logic, applied to the properties window.
        /// </summary>
        private void rightPropertiesTW_DataChanged(object sender, bool e)
        {
            if (e)
            {
                if (rightPropertiesTW.Tag == null || !(bool)rightPropertiesTW.Tag)
                {
                    rightPropertiesTW.Caption += "*";
                    rightPropertiesTW.Tag = true;
                }
            }
            else
            {
                if (rightPropertiesTW.Tag != null && (bool)rightPropertiesTW.Tag)
                {
                    rightPropertiesTW.Caption = rightPropertiesTW.Caption.Substring(0, rightPropertiesTW.Caption.Length - 1);
                    rightPropertiesTW.Tag = false;
                }
            }
        }

        /// <summary>
        /// Returns true only when the user picks neither Yes nor No, meaning the close should stop.
        /// Yes applies the changes. No sends a data-changed false and then a close-pressed signal
        /// from the control. Both return false.
        /// </summary>
        private bool CheckForSaveChanges(UCBase? control)
        {
            bool status = false;
            DialogResult result = UIHelper.ConfirmClose(ResManager.GetString("MSG_CONFIRMSAVINGCHANGESFOR"));

            if (result == DialogResult.Yes)
            {
                control.Apply();
            }
            else if (result == DialogResult.No)
            {
                control.SendDataChanged(false);
                control.SendClosePressed();
            }
            else
            {
                status = true;
            }

            return status;
        }

        /// <summary>
        /// On hide, deactivates the hosted UCBase and hides the window from the Home and Modeling
        /// tabs; with no UCBase hosted, it does neither.
        /// </summary>
        private void rightTW_VisibleChanged(object sender, EventArgs e)
        {
            if (RightTW is not null && !RightTW.Visible)
            {
                var control = RightTW.Control as UCBase;
                if (control is not null)
                {
                    control.DeactivateControl();
                    Instance.RightTW.SetTabVisibility("Home", false);
                    Instance.RightTW.SetTabVisibility("Modeling", false);
                }
            }
        }

        /// <summary>
        /// On hide, deactivates the hosted UCBase; there is no tab change here, unlike the right
        /// window.
        /// </summary>
        private void rightPropertiesTW_VisibleChanged(object sender, EventArgs e)
        {
            if (rightPropertiesTW is not null && !rightPropertiesTW.Visible)
            {
                var control = rightPropertiesTW.Control as UCBase;
                if (control is not null)
                {
                    control.DeactivateControl();
                }
            }
        }

        /// <summary>
        /// Does nothing for a null control or an id already open. The caption is "&lt;active
        /// controller name&gt; : &lt;control name&gt;", so an active controller is required. The
        /// window is registered with the host and the document service, shown clean and wired for
        /// the close prompt. It is visible only on the painting tab, and the control is activated
        /// and tracked for dirty state.
        /// </summary>
        public void ShowUCIntoDocumentWindow(UCBase? uc, string id)
        {
            if (uc == null || DocumentService.IsDocumentOpen(id))
            {
                return;
            }

            uc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            var targetWindow = Instance.DocumentService.CreateDocumentWindow(id, uc,
                ((PaintProjectObject)DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintStation.Instance.ActiveController!).Name + " : " + uc.Name);
            UIEnvironment.Windows.Add((Window)targetWindow);

            targetWindow.Control.BackColor = UIHelper.GetBackGroundColor();

            Instance.DocumentService.Documents.Add(targetWindow);
            targetWindow.DisplayAsDirty = false;
            Instance.DocumentService.ShowWindow(id);

            DocumentWindow? topWindow = targetWindow as DocumentWindow;
            topWindow!.Closing += docWindow_Closing;
            topWindow.SetTabVisibility(TabPaintingPP.RibbonTabPainting, true);
            topWindow.DefaultTabVisibility = false;
            uc.ParentObject = topWindow;
            uc.ActivateControl();
            uc.DataChanged += uc_DataChanged;
        }

        /// <summary>
        /// Same as the two-argument overload, except that showController false drops the controller
        /// prefix: for a controller "IRC_1" and a control named "Brushes", the caption is "IRC_1 :
        /// Brushes" or just "Brushes".
        /// </summary>
        public void ShowUCIntoDocumentWindow(UCBase? uc, string id, bool showController)
        {
            if (uc == null || DocumentService.IsDocumentOpen(id))
            {
                return;
            }

            uc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            IPaintDocument targetWindow;
            if (showController)
            {
                targetWindow = Instance.DocumentService.CreateDocumentWindow(id, uc,
                ((PaintProjectObject)DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintStation.Instance.ActiveController!).Name + " : " + uc.Name);
            }
            else
            {
                targetWindow = Instance.DocumentService.CreateDocumentWindow(id, uc, uc.Name);
            }

            UIEnvironment.Windows.Add((Window)targetWindow);

            targetWindow.Control.BackColor = UIHelper.GetBackGroundColor();

            Instance.DocumentService.Documents.Add(targetWindow);
            targetWindow.DisplayAsDirty = false;
            Instance.DocumentService.ShowWindow(id);

            DocumentWindow? topWindow = targetWindow as DocumentWindow;
            topWindow!.Closing += docWindow_Closing;
            topWindow.SetTabVisibility(TabPaintingPP.RibbonTabPainting, true);
            topWindow.DefaultTabVisibility = false;
            uc.ParentObject = topWindow;
            uc.ActivateControl();
            uc.DataChanged += uc_DataChanged;
        }

        /// <summary>
        /// Opens a new wireframe view rooted at rootObject: the active graphics control's settings
        /// are copied, then the floor is turned off and advanced lighting turned on. The linked
        /// control is kept in the view's Tag. Each call uses a new Guid id, so every call opens a
        /// new window, and only the latest is kept in secondarygraphicsWindow.
        /// </summary>
        internal void ShowSecondaryGraphics(ProjectObject? rootObject, string title, UCBase? linkedControl)
        {
            GraphicControl? graphicControl = new GraphicControl();
            graphicControl.RootObject = rootObject!;
            GraphicControl.CopySettings(GraphicControl.ActiveGraphicControl!, graphicControl);
            graphicControl.ShowFloor = false;
            graphicControl.AdvancedLighting = true;
            graphicControl.DetailLevel = GraphicDetailLevel.Wireframe;
            graphicControl.Tag = linkedControl;
            string guid = Guid.NewGuid().ToString();
            secondarygraphicsWindow = Instance.DocumentService.CreateDocumentWindow(guid, graphicControl, title);
            UIEnvironment.Windows.Add(secondarygraphicsWindow as Window);
            Instance.DocumentService.Documents.Add(secondarygraphicsWindow);
            Instance.DocumentService.ShowWindow(guid);
        }

        internal void ShowSecondaryGraphics(List<GraphicComponent> objectsToShow, string title, UCBase? linkedControl)
        {

        }

        /// <summary>
        /// Closes the latest secondary graphics window, if there is one; the field still refers to
        /// it afterwards.
        /// </summary>
        internal void CloseSecondaryGraphics()
        {
            if (secondarygraphicsWindow != null)
            {
                secondarygraphicsWindow.Close();
            }
        }

        /// <summary>
        /// Forces the latest secondary view to repaint through the standard WinForms Update,
        /// Refresh and Invalidate calls.
        /// </summary>
        internal void UpdateSecondaryGraphics()
        {
            if (secondarygraphicsWindow != null)
            {
                secondarygraphicsWindow.Control.Update();
                secondarygraphicsWindow.Control.Refresh();
                secondarygraphicsWindow.Control.Invalidate();
            }
        }

        /// <summary>
        /// Sets the same DisplayAsDirty flag as SetSecondaryGraphicsDirty.
        /// </summary>
        internal void SaveSecondaryGraphicsChanges(bool isDirty)
        {
            if (secondarygraphicsWindow != null)
            {
                secondarygraphicsWindow.DisplayAsDirty = isDirty;
            }
        }

        internal void SetSecondaryGraphicsDirty(bool isDirty)
        {
            if (secondarygraphicsWindow != null)
            {
                secondarygraphicsWindow.DisplayAsDirty = isDirty;
            }
        }

        /// <summary>
        /// Closes every painting document whose hosted control is this exact instance, matched by
        /// reference.
        /// </summary>
        public void CloseDocumentWindow(UCBase? documentControl)
        {
            foreach (var window in DocumentService.Documents)
            {
                if (window.Control == documentControl)
                {
                    window.Close();
                }
            }
        }

        /// <summary>
        /// Closes the document window that hosts the sender; a sender that is not a UCBase, or a
        /// parent that is not a DocumentWindow, does nothing.
        /// </summary>
        private static void uc_OKPressed(object? sender, EventArgs e)
        {
            if (sender is not UCBase uc)
            {
                return;
            }

            DocumentWindow? window = uc.ParentObject as DocumentWindow;

            if (window != null)
            {
                window.Close();
            }
        }

        private static void uc_CancelPressed(object? sender, EventArgs e)
        {
            if (sender is not UCBase uc)
            {
                return;
            }

            DocumentWindow? window = uc.ParentObject as DocumentWindow;

            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Same caption and Tag dirty-marker logic, applied to the document window that hosts the
        /// sender; the sender must be a UCBase placed in a DocumentWindow.
        /// </summary>
        private static void uc_DataChanged(object sender, bool e)
        {
            DocumentWindow? window = (sender as UCBase)!.ParentObject as DocumentWindow;

            if (e)
            {
                if (window!.Tag == null || !(bool)window.Tag)
                {
                    window.Caption += "*";
                    window.Tag = true;
                }
            }
            else
            {
                if (window!.Tag != null && (bool)window.Tag)
                {
                    window.Caption = window.Caption.Substring(0,
                        window.Caption.Length - 1);
                    window.Tag = false;
                }
            }
        }
        /// <summary>
        /// A window without a UCBase, or with no pending data, closes without a prompt. With
        /// pending data: Yes applies, No discards, and Cancel sets e.Cancel so the window stays
        /// open. After Yes or No, the control is deactivated and the window's Tag and Control are
        /// reset.
        /// </summary>
        private static void docWindow_Closing(object? sender, CancelEventArgs e)
        {
            DocumentWindow? window = sender as DocumentWindow;
            var control = window!.Control as UCBase;

            if (control == null)
            {
                return;
            }

            if (control.UcDataChanged)
            {
                DialogResult result = UIHelper.ConfirmClose(ResManager.GetString("MSG_CONFIRMSAVINGCHANGESFOR"));

                if (result == DialogResult.Yes)
                {
                    control.Apply();
                }
                else if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }

                control.DeactivateControl();
                window.Tag = null;
                window.Control = new System.Windows.Forms.Control();
            }
        }

        /// <summary>
        /// Climbs the parent chain to the first Form and hides it; the control must sit inside a
        /// Form.
        /// </summary>
        public static void HideParentForm(UCBase ucB)
        {
            Control? parent = ucB.Parent;
            while (parent is not Form)
            {
                parent = parent.Parent;
            }
            parent.Visible = false;
        }
        /// <summary>
        /// Same walk as HideParentForm, making the form visible again.
        /// </summary>
        public static void ShowParentForm(UCBase ucB)
        {
            Control? parent = ucB.Parent;
            while (parent is not Form)
            {
                parent = parent.Parent;
            }
            parent.Visible = true;
        }

        public static System.Version AssemblyVersion => Assembly.GetExecutingAssembly().GetName().Version;

        /// <summary>
        /// Returns an empty string when this assembly has no description attribute.
        /// </summary>
        public static string AssemblyDescription
        {
            get
            {
                object[]? attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                return attributes.Length == 0 ? "" : ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public ContextMenuHandler MenuHandler { get; } = new();


        public WorkpiecePanelHandler? WorkrpiecePanelHandler { get; set; }

        /// <summary>
        /// Set by InitRightTW and cleared by RemoveRightTW; the visibility and data handlers assume
        /// it is set.
        /// </summary>
        public ToolWindow? RightTW { get; private set; }

        public ToolWindow? OutputTW { get; private set; }

        /// <summary>
        /// Set by InitRightPropertiesTW and cleared by RemoveRightPropertiesTW.
        /// </summary>
        public ToolWindow? rightPropertiesTW { get; private set; }

        /// <summary>
        /// Created by InitBrowsers; ShowUCIntoDocumentWindow and ShowSecondaryGraphics need it.
        /// </summary>
        public DocumentWindowService? DocumentService { get; private set; }

        public TabPaintingPP? TabPaintingPP { get; private set; }

        public delegate void ControllerAddedEventHandler(RsIrc5Controller rsIrc5Controller);

        /// <summary>
        /// Raised by AddController after the controller has been registered and its browser node
        /// added.
        /// </summary>
        public event ControllerAddedEventHandler? ControllerAdded;

        public delegate void ControllerRemoveEventHandler(RsIrc5Controller rsIrc5Controller);

        /// <summary>
        /// Raised by RemoveController after the manager has dropped the controller, before its
        /// spray cone components are removed.
        /// </summary>
        public event ControllerRemoveEventHandler? ControllerRemoved;

        /// <summary>
        /// Created by InitBrowsers and set to null by RemoveBrowsers.
        /// </summary>
        internal UCWPFPathBrowser? paintPathBrowser;

        internal UCPanelBrowser? paintPanelBrowser;

        internal UCBatchBrowser? paintBatchBrowser;

        /// <summary>
        /// Snapshot of the graphics buttons taken by RemoveGraphicButtons and replayed by
        /// RestoreGraphicButtons.
        /// </summary>
        private List<GraphicButton> tempList = new List<GraphicButton>();

#pragma warning restore S3887 // This shared mutable state should be 'readonly'​
        private ControllerOperation? controllerManager;
        private PaintObjectsHandler? paintObjectsHandler;

        public string LastSelectedTool = string.Empty;

        /// <summary>
        /// The origin together with a null pickedObject means nothing has been picked since the
        /// graphics view last lost focus.
        /// </summary>
        public Vector3 pickedPosition =
            new Vector3(0.0, 0.0, 0.0);

        public DRAVEVIO.Robotics.RobotStudio.ProjectObject? pickedObject = null;

        /// <summary>
        /// Third constructor argument passed to every tool window this class creates.
        /// </summary>
        private const string STRTOOLWINDOW = "Tool Window";
        private const string STRSTAR = "*";

        /// <summary>
        /// Both flags start false, so IsLicensePremium stays false until code in the same assembly
        /// sets them.
        /// </summary>
        internal bool RobotStudioLicenseValid = false;
        internal bool PaintingLicenseValid = false;

        /// <summary>
        /// Ids of the output windows created by ShowUCIntoOutputTW; CloseOutputTWControl removes
        /// the entries it finds.
        /// </summary>
        List<string> outputTWList = new List<string>();
        /// <summary>
        /// Only the most recently opened secondary graphics window; earlier ones are no longer
        /// referenced here.
        /// </summary>
        private IPaintDocument? secondarygraphicsWindow;

        /// <summary>
        /// Filters the station's changed objects before generating XML; when there is no station
        /// instance, both calls are skipped.
        /// </summary>
        public void SaveDataToXML()
        {
            PaintStation.Instance?.FilterChangedObjects();

            PaintStation.Instance?.CreateXml();
        }
    }
}
