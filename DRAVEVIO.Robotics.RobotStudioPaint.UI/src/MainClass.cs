/*
 * Runs the painting add-in inside the host application. Activation checks licences, builds the
 * option pages, ribbon tabs and browsers, and wires up user authentication and the command
 * service; CloseAddIn undoes this on deactivation. Station setup runs at once if a station is
 * already open, and again on each active-project change. It initialises the paint station, the UI
 * (once per activation, guarded by _ppOpen), tree events, spray-cone components, workpieces, sinks
 * and the brush-table combo box. Handlers attached during setup and login are removed on station
 * close or on unload. State shared across calls is _stnSavedEventAdded, _ppOpen and the
 * quick-access button uasStatus.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xaml;
    using System.Windows.Media;
    using DRAVEVIO.Robotics.Math;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
    using DRAVEVIO.Robotics.RobotStudioPaint.Common;
    using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
    using DRAVEVIO.Robotics.RobotStudioPaint.UAS.BusinessLogic;
    using Severity = DRAVEVIO.Robotics.RobotStudioPaint.UAS.BusinessLogic.Severity;
    using System.Windows;
    using System.Collections.Generic;
    using DRAVEVIO.Robotics.RobotStudioPaint.UI.Simulation;
    using DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches;
    using System.Windows.Media.Media3D;
    using System.Windows.Controls;
    using System.IO;
    using System.Threading.Tasks;
    using System.Xml.Serialization;

    public class MainClass : HostedAddInBase
    {
        /// <summary>
        /// True while stn_Saving and stn_Saved are attached, so EnableStnSavedEvent does not
        /// subscribe twice; DisableStnSavedEvent clears it.
        /// </summary>
        private bool _stnSavedEventAdded;
        /// <summary>
        /// Set once UIManager.InitUI has run, so later station loads in the same activation skip
        /// it; cleared only at the end of CloseAddIn.
        /// </summary>
        private bool _ppOpen;
        /// <summary>
        /// Quick-access status button built by IntializeLoginPrompt; its image, help text and
        /// enabled state follow the login state, and UnLoadUAS removes it by Id. It stays null when
        /// StartCmdService starts the service instead.
        /// </summary>
        private CommandBarButton uasStatus;

        /// <summary>
        /// Returns true once LoadPowerpac returns; an exception thrown in LoadPowerpac is not
        /// caught here and reaches the caller.
        /// </summary>
        public override bool OnActivate()
        {
            LoadPowerpac();
            return true;
        }

        /// <summary>
        /// CloseAddIn logs its own exceptions, so this reports true even when cleanup stopped
        /// partway.
        /// </summary>
        public override bool OnDeactivate()
        {
            CloseAddIn();
            return true;
        }

        public override bool CanActivate(out string reason)
        {
            try
            {
                reason = string.Empty;
                return true;
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Instance_PPDeactiveEvent also asks this before calling Deactivate; because it always
        /// returns true, that handler always deactivates.
        /// </summary>
        public override bool CanDeactivate(out string reason)
        {
            reason = string.Empty;
            return true;
        }

        /// <summary>
        /// The two branches exclude each other: when the start-service state is set, the service
        /// starts and no login prompt or status button is created in this call.
        /// </summary>
        private void StartCmdService()
        {
            if (UIManager.Instance.GetStartServiceState())
            {
                CmdService.CmdControlServiceProcess.StartService();
            }
            else
            {
                IntializeLoginPrompt();
            }
        }

        private void LoadPowerpac()
        {
            // Each manager gets its own pair of validator calls rather than a copy of the other's
            // results.
            UIManager.Instance.RobotStudioLicenseValid = PaintLicenseValidator.IsLicenseValid("Premium", "RobotStudio");
            UIManager.Instance.PaintingLicenseValid = PaintLicenseValidator.IsLicenseValid("Painting_PowerPac", "Painting PowerPac");

            UASManager.Instance.RobotStudioLicenseValid = PaintLicenseValidator.IsLicenseValid("Premium", "RobotStudio");
            UASManager.Instance.PaintingLicenseValid = PaintLicenseValidator.IsLicenseValid("Painting_PowerPac", "Painting PowerPac");

            // A non-premium licence only produces a warning; loading continues with the same
            // steps.
            if (!UIManager.Instance.IsLicensePremium())
            {
                Helper.LogWarning(ResManager.GetString("PaintingPowerPacBasic"));
            }

            // The key check stops the same caption from being added again when the add-in is
            // activated a second time.
            if (!Logger.CategoryCaptions.ContainsKey("Painting PowerPac")) Logger.CategoryCaptions.Add("Painting PowerPac", "Painting PowerPac");

            RobotStudio.Selection.SelectedObjects.Clear();

            // Option pages, ribbon tabs and browsers come before any station setup, which
            // activates "PaintingTab" and subscribes to the path and panel browser trees.
            UIManager.Instance.AddOptionPages();
            UIManager.Instance.InitRibbonTabs();
            UIManager.Instance.InitBrowsers();

            // Reruns station setup whenever the active project changes; CloseAddIn removes this
            // subscription.
            Project.ActiveProjectChanged += OnStationLoad;
            // Points the file service at FileServicesProcess.exe in the configured directory
            // before the immediate station setup below runs.
            Dravevio.Robotics.Paint.Io.FileService.Settings.FileServicePath =
                Path.Combine(AppConfiguration.FileServiceDirectory, "FileServicesProcess.exe");
            // A station that is already open when the add-in activates does not raise
            // ActiveProjectChanged, so setup is called directly here.
            if (Station.ActiveStation != null)
            {
                InitializeShopFloorSimulation();
            }
            UIManager.Instance.CustomizeContextMenuCommands();
            // UAS setup comes before StartCmdService, because IntializeLoginPrompt reads
            // UASManager's model, which InitializeUAS initialises.
            InitializeUAS();
            StartCmdService();
            SetGraphicControlFocus();
            Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_ONLOAD"));
        }

        private void OnStationLoad(object sender, EventArgs e)
        {
            InitializeShopFloorSimulation();
        }

        /// <summary>
        /// Called on every active-project change, but does nothing unless the new active project is
        /// a Station.
        /// </summary>
        private void InitializeShopFloorSimulation()
        {
            Project project = Project.ActiveProject;
            if (project is Station)
            {
                // The paint station is initialised first, since the later steps read
                // PaintStation.Instance for its controllers, its station events and its active
                // controller.
                PaintStation.InitializePaintStation();

                // show the painting tab when a station loads up
                UIEnvironment.ActiveRibbonTab = UIEnvironment.RibbonTabs["PaintingTab"];

                // InitUI runs only on the first station load of an activation; later loads reuse
                // that UI and only subscribe the tree events again.
                if (!_ppOpen)
                {
                    UIManager.Instance.InitUI();
                    _ppOpen = true;
                }

                // Tree subscriptions are made on each station load; stn_Closed unsubscribes the
                // path tree and clears the workpiece tree when the station closes.
                UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree.SubscribeSelectionEvents();
                UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.SubscribeSelectionEvents();
                UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.SubscribeNodePropertyChanged();

                UIManager.Instance.ShowGraphicButtons("PaintingTab");
                
                // PopulateBrushTables reads the active controller, so it runs after
                // InitializeObjects has set up controllers and paint objects.
                SC_Helper.CreateSprayConeSmartComponents();
                InitializeObjects();
                PopulateBrushTables();

                UIManager.Instance.LoadWindowConfiguration();

            }
        }


        /// <summary>
        /// Init runs before the model's events are subscribed. UnLoadUAS detaches the same four
        /// handlers with new delegate instances, which works because delegate removal matches on
        /// target and method.
        /// </summary>
        private void InitializeUAS()
        {
            UASManager.Instance.Init();

            UASManager.Instance.Model.OnUASLogEvent += new UASBase.UASLogEvent(Model_OnUASLogEvent);
            UASManager.Instance.GUIClosedEvent += new UASManager.GUIClosed(Instance_GUIClosedEvent);
            UASManager.Instance.PPDeactiveEvent += new UASManager.DeactivatePP(Instance_PPDeactiveEvent);
            UASManager.Instance.Model.OnUserLoggedInEvent += new UASBase.UserLoggedInEvent(Model_OnUserLoggedInEvent);

            
        }

        /// <summary>
        /// When the logged user changes while any controller has pending work, this shows a
        /// login-status control, hides host tabs and File-tab features, marks unsaved changes and
        /// closes the batch tab. It does nothing when UAS is disabled, when there is no last logged
        /// user, or when no paint station exists.
        /// </summary>
        private void Model_OnUserLoggedInEvent(string userName)
        {
            if (UASManager.Instance.Model.UASEnabled && UASManager.Instance.Model.LastLoggedUser != null)
            {
                // An empty remote name falls back to the user's ToString, so the comparison below
                // always has a value for the last user.
                if (string.IsNullOrEmpty(UASManager.Instance.Model.LastLoggedUser.RemoteUser))
                {
                    UASManager.Instance.Model.LastLoggedUser.RemoteUser = UASManager.Instance.Model.LastLoggedUser.ToString();
                }

                if (UASManager.Instance.Model.LastLoggedUser.RemoteUser != UASManager.Instance.Model.CurrentUser.RemoteUser
                    && PaintStation.Instance != null)
                {
                    foreach (PaintController controller in PaintStation.Instance.Controllers)
                    {
                        // Pending work is any entry in the station's ChangedDictionary, any brush
                        // file, or any changed program, alias or index file. A null ChangedFiles
                        // is skipped, so a controller with an empty dictionary, zero brush files
                        // and null ChangedFiles makes the loop move to the next controller.
                        if (PaintStation.Instance.ChangedDictionary.Count > 0 ||
                            controller.DistributionObject.BrushFiles.Count > 0 ||
                            (controller.DistributionObject.ChangedFiles != null
                              && (controller.DistributionObject.ChangedFiles.ProgramFiles.Count > 0 ||
                              controller.DistributionObject.ChangedFiles.AliasFiles.Count > 0 ||
                              controller.DistributionObject.ChangedFiles.IndexFiles.Count > 0)))
                        {
                            CommandBarCustomControl commandBarControl = new CommandBarCustomControl("Login_Status", ResManager.GetString("LOGINSTATUS"), new UCLoginSuccess(UASManager.Instance.Model.CurrentUser.RemoteUser, UASManager.Instance.Model.LastLoggedUser.RemoteUser));
                            // Without an application menu the loop ends before any tabs are hidden
                            // or flags set, and the control built above is discarded.
                            if (UIEnvironment.ApplicationMenu == null)
                                break;

                            UASManager.Instance.Model.HideRobotStudioTabs();
                            UASManager.Instance.Model.HideFeaturesInFileTab();
                            UIHelper.CreateLoginStatusControl(commandBarControl);
                            UASManager.Instance.Model.unSavedChanges = true;

                            if (UIManager.Instance.TabPaintingPP.RibbonTabBatch != null)
                            {
                                UIManager.Instance.TabPaintingPP.CloseBatchTab();
                            }

                            // One status control is enough, so the loop stops at the first
                            // controller with pending work.
                            break;
                        }
                    }
                }
            }
        }

        private void Instance_PPDeactiveEvent()
        {
            string reason = string.Empty;

            if (CanDeactivate(out reason))
            {
                Deactivate();
            }
        }

        /// <summary>
        /// Closes the login document if it is open. Its hosted WPF content is detached and passed
        /// to HandleToUI before the ElementHost and its container are disposed. Exceptions are
        /// logged, not rethrown.
        /// </summary>
        private void Instance_GUIClosedEvent()
        {
            try
            {
                string guiDidCancel = "Rbn_Tools_UserAuthorization_ID";

                // The document is matched by comparing its Id string with the ribbon command id;
                // FirstOrDefault gives null when the document is not open, and then nothing
                // happens.
                IPaintDocument findLoginDocuemnt = UIManager.Instance.DocumentService.Documents.FirstOrDefault(doc => doc.Id.ToString() == guiDidCancel);

                if (findLoginDocuemnt != null)
                {
                    var ucBase = findLoginDocuemnt.Control as UCBase;
                    if (ucBase != null)
                    {
                        // Only the first child control is checked, and only when it is an
                        // ElementHost.
                        var elementHost = ucBase.Controls.Count > 0 ? ucBase.Controls[0] as System.Windows.Forms.Integration.ElementHost : null;

                        if (elementHost != null)
                        {
                            // The WPF child is detached first, so the ElementHost no longer
                            // parents it when HandleToUI runs and when the host is disposed.
                            elementHost.Child = null;

                            UASManager.Instance.HandleToUI();

                            elementHost.Dispose();
                        }

                        ucBase.Controls.Clear();
                        ucBase.Dispose();
                    }

                    // The document is closed even when its control was not a UCBase.
                    findLoginDocuemnt.Close();
                }
            }

            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }

        /// <summary>
        /// Maps UAS severities onto host log severities; Debug goes to the separate debug output,
        /// and any other value is dropped.
        /// </summary>
        private void Model_OnUASLogEvent(Severity severity, string msg)
        {
            switch (severity)
            {
                case Severity.Normal:
                    Helper.OutputLog(LogMessageSeverity.Information, msg);
                    break;
                case Severity.Warning:
                    Helper.OutputLog(LogMessageSeverity.Warning, msg);
                    break;
                case Severity.Error:
                    Helper.OutputLog(LogMessageSeverity.Error, msg);
                    break;
                case Severity.Debug:
                    Helper.OutputLogDebug(msg);
                    break;
                default:
                    break;
            }
        }

        private void IntializeLoginPrompt()
        {
            // The login prompt appears only with UAS enabled, but the status button below is
            // created in both cases.
            if (UASManager.Instance.Model.UASEnabled)
            {
                UASManager.Instance.PromptForLogin();
            }

            //Add UAS status in Robot Studio Quick Access toolbar
            uasStatus = new CommandBarButton("UAS_Status", "User Authentication");
            // The initial state set below lasts only until uasStatus_UpdateCommandUI next applies
            // the same rule.
            uasStatus.ExecuteCommand += uasStatus_ExecuteCommand;
            uasStatus.UpdateCommandUI+=uasStatus_UpdateCommandUI;
            // The button shows the user icon with the user's name and is enabled only when UAS is
            // enabled and a user is logged in; in every other case it shows the lock icon and the
            // disabled text and is disabled.
            if (UASManager.Instance.Model.UASEnabled)
            {
                if (UASManager.Instance.Model.CurrentUser != null)
                {
                    uasStatus.Image = Properties.Resources.User_Ok;
                    uasStatus.HelpText = String.Format(ResManager.GetString("UAS_ENABLED"), UASManager.Instance.Model.CurrentUser.Name);
                    uasStatus.DefaultEnabled=true;
                }
                else
                {
                    uasStatus.Image = Properties.Resources._lock;
                    uasStatus.HelpText = ResManager.GetString("UAS_DISABLED");
                    uasStatus.DefaultEnabled=false;
                }
            }
            else
            {
                uasStatus.Image = Properties.Resources._lock;
                uasStatus.HelpText = ResManager.GetString("UAS_DISABLED");
                uasStatus.DefaultEnabled=false;
            }
            // Any control already holding this Id is removed before the new button is added, so
            // repeated calls leave a single status button on the toolbar.
            var collection = UIEnvironment.QuickAccessToolBar.Controls;

            var control = collection.FirstOrDefault(c => c.Id == uasStatus.Id);

            if (control == null)
            {
                collection.Add(uasStatus);
            }
            else
            {
                collection.Remove(control);
                collection.Add(uasStatus);
            }
        }

        /// <summary>
        /// sender and e are not read, so the direct call with null arguments after logout works the
        /// same as a host update.
        /// </summary>
        private void uasStatus_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
        {
            if (UASManager.Instance.Model.UASEnabled && UASManager.Instance.Model.CurrentUser != null)
            {
                uasStatus.Image = Properties.Resources.User_Ok;
                uasStatus.HelpText = String.Format(ResManager.GetString("UAS_ENABLED"), UASManager.Instance.Model.CurrentUser.Name);
                uasStatus.DefaultEnabled = true;
            }
            else
            {
                uasStatus.Image = Properties.Resources._lock;
                uasStatus.HelpText = ResManager.GetString("UAS_DISABLED");
                uasStatus.DefaultEnabled = false;
            }
        }
        /// <summary>
        /// Acts only when a user is logged in. After a confirmed logout it prompts for login again
        /// and refreshes the button at once instead of waiting for the next update.
        /// </summary>
        private void uasStatus_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            if (UASManager.Instance.Model.UASEnabled && UASManager.Instance.Model.CurrentUser != null)
            {
                if (System.Windows.MessageBox.Show(String.Format(ResManager.GetString("UAS_LOGOUT"), UASManager.Instance.Model.CurrentUser.Name), "Logout", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    UASManager.Instance.Model.Logout();
                    UASManager.Instance.PromptForLogin();
                    uasStatus_UpdateCommandUI(null, null);

                    SetGraphicControlFocus();
                }
            }
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits, so the tab Id comparison runs only after the
        /// manager, its painting tab holder and the painting tab are known to be non-null. Focus is
        /// moved only when the painting tab is active and the graphics view does not already have
        /// it.
        /// </summary>
        private void SetGraphicControlFocus()
        {
            if (GraphicControl.ActiveGraphicControl != null && UIManager.Instance != null
                && UIManager.Instance.TabPaintingPP != null
                && UIManager.Instance.TabPaintingPP.RibbonTabPainting != null
                && UIManager.Instance.TabPaintingPP.RibbonTabPainting.Id == UIEnvironment.ActiveRibbonTab.Id
                && !GraphicControl.ActiveGraphicControl.Focused)
            {
                GraphicControl.ActiveGraphicControl.Focus();
                GraphicControl.ActiveGraphicControl.Select();
            }
        }

        /// <summary>
        /// Steps run in order inside one try. An exception is logged and skips the remaining steps;
        /// if LoadWorkpiece throws, for example, no station events or sinks are set up.
        /// </summary>
        private void InitializeObjects()
        {
            try
            {
                UIManager.Instance.InitControllersAndPaintObjects();

                UIManager.Instance.paintPathBrowser.LoadPathBrowser();
                // The workpiece tree root is emptied before LoadWorkpiece refills it, so nodes
                // from an earlier station do not remain.
                UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.TreeModel.Root.Children.Clear();
                WorkPieceManager.Instance.LoadWorkpiece();
                WorkPieceManager.Instance.LoadSprayFans();
                ViewToolAtTarget.Register();

                // These subscriptions feed the station teardown: stn_Closed is what later unhooks
                // Saving and Saved and clears the station's UI.
                EnableStnSavedEvent();
                EnableStnCloseEvent();

                PaintStationSinkManager.Initialize();
                PaintStationSinkManager.GetCurrentSink(true);
                // InitializeSinkState runs on a task started with Task.Factory.StartNew, so this
                // method returns without waiting, and exceptions inside that task are not caught
                // by this try block.
                Task.Factory.StartNew(PaintStationSinkManager.InitializeSinkState);

            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Tears down in order: save data, release licences, unload UAS, clear UI, detach events,
        /// restore buttons, menus and option pages, stop listening for project changes, then
        /// dispose managers and the paint station. Exceptions are logged; steps after the failing
        /// one are skipped, and _ppOpen then keeps its value.
        /// </summary>
        private void CloseAddIn()
        {
            try
            {
                // Data is saved to XML first, while the UI and station state still exist.
                UIManager.Instance.SaveDataToXML();

                PaintLicenseValidator.LicenseRelease("Painting_PowerPac");
                PaintLicenseValidator.LicenseRelease("Premium");

                // The licence flags on UIManager are cleared after the licences are released; the
                // flags on UASManager are left as they are.
                UIManager.Instance.RobotStudioLicenseValid = false;
                UIManager.Instance.PaintingLicenseValid = false;

                UnLoadUAS();

                UIManager.Instance.ClearUI();
                ViewToolAtTarget.UnRegister();
                DisableStnSavedEvent();
                // DisableStnCloseEvent reads PaintStation.Instance, so it runs before the paint
                // station is disposed further down.
                DisableStnCloseEvent();
                UIManager.Instance.RestoreGraphicButtons();
                UIManager.Instance.ResetContextMenuCommands();
                UIManager.Instance.RemoveOptionPages();

                Project.ActiveProjectChanged -= OnStationLoad;
                if (WorkPieceManager.Instance.WorkPieceSetups != null)
                {
                    WorkPieceManager.Instance.WorkPieceSetups.Clear();
                }
                SimulationManager.Instance.Dispose();
                BatchManager.Instance.Dispose();
                // The spray-pattern directory is removed only when a paint station exists, and
                // before that station is disposed.
                if (PaintStation.Instance != null)
                {
                    DeleteSprayFanFilesAndFolder(AppConfiguration.SprayPatternsStationNameDirectory);
                    PaintStation.Instance.Dispose();
                }

                //This is to make sure we will not have two workpieces when we load a saved station with workpieces:
                if (Station.ActiveStation != null)
                {
                    // Only the first PaintWorkpieces child is detached; when there is none, pw is
                    // null and ?. skips the call.
                    PaintWorkpieces pw = Station.ActiveStation.Children.OfType<PaintWorkpieces>().FirstOrDefault();
                    pw?.SetParent(null);
                }

                Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_ONDEACTIVATE_TRUE"));
                // Cleared so the next activation runs InitUI again.
                _ppOpen = false;
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }

        }

        /// <summary>
        /// Removes the status button and the login-status control from the quick-access toolbar by
        /// Id, then uninitialises the manager and detaches the four handlers. When the toolbar is
        /// null, only the control removal is skipped.
        /// </summary>
        private void UnLoadUAS()
        {
            //Remove UAS elements from RobotStudio
            if (UIEnvironment.QuickAccessToolBar != null)
            {
                var collection = UIEnvironment.QuickAccessToolBar.Controls;

                //Remove UAS status from Quick access toolbar in RobotStudio
                if (uasStatus != null)
                {

                    CommandBarControl control = collection.FirstOrDefault(c => c.Id == uasStatus.Id);
                    if (control != null)
                    {
                        collection.Remove(control);
                    }
                }

                //Remove login status from Quick access toolbar in RobotStudio
                CommandBarPopup ctrl = CommandBarPopup.FromID("Rbn_Configure_ID");
                // The login-status control is found through the popup registered as
                // "Rbn_Configure_ID"; when that popup does not exist, nothing is removed.
                if (ctrl != null)
                {
                    CommandBarControl loginstatusControl = collection.FirstOrDefault(c => c.Id == ctrl.Id);
                    if (loginstatusControl != null)
                    {
                        collection.Remove(loginstatusControl);
                    }
                }

            }
            UASManager.Instance.Uninit();

            UASManager.Instance.Model.OnUASLogEvent -= new UASBase.UASLogEvent(Model_OnUASLogEvent);
            UASManager.Instance.GUIClosedEvent -= new UASManager.GUIClosed(Instance_GUIClosedEvent);
            UASManager.Instance.PPDeactiveEvent -= new UASManager.DeactivatePP(Instance_PPDeactiveEvent);
            UASManager.Instance.Model.OnUserLoggedInEvent -= new UASBase.UserLoggedInEvent(Model_OnUserLoggedInEvent);
        }

        /// <summary>
        /// Subscribes Saving and Saved once. When no station is found the flag stays false, so a
        /// later call can try again.
        /// </summary>
        private void EnableStnSavedEvent()
        {
            if (!_stnSavedEventAdded)
            {
                Station stn = StationHelper.GetStation();
                if (stn != null)
                {
                    stn.Saving += stn_Saving;
                    stn.Saved += stn_Saved;
                    _stnSavedEventAdded = true;
                }
            }
        }

        private void DisableStnSavedEvent()
        {
            // The flag is cleared even when no station is found, so the next EnableStnSavedEvent
            // subscribes afresh.
            if (_stnSavedEventAdded)
            {
                Station stn = StationHelper.GetStation();
                if (stn != null)
                {
                    stn.Saving -= stn_Saving;
                    stn.Saved -= stn_Saved;
                }
                _stnSavedEventAdded = false;
            }
        }

        /// <summary>
        /// Attaches to the paint station's own Station; it is called from InitializeObjects, which
        /// runs after InitializePaintStation.
        /// </summary>
        private void EnableStnCloseEvent()
        {
            PaintStation.Instance.Station.Closed += stn_Closed;
        }

        private void DisableStnCloseEvent()
        {
            // Does nothing when no paint station exists.
            if (PaintStation.Instance != null)
            {
               PaintStation.Instance.Station.Closed -= stn_Closed;
            }
        }

        /// <summary>
        /// Clears everything tied to the closed station: spray-fan files, tree subscriptions, panel
        /// and batch tabs, loaded programs, UI contents and tool windows. It then disposes the
        /// paint station and exits the file service process. Exceptions are logged.
        /// </summary>
        private void stn_Closed(object sender, EventArgs e)
        {
            try
            {
                // The closed station's Saving and Saved handlers are let go, so the next station
                // load subscribes its own station again.
                DisableStnSavedEvent();
                #region Delete Spray fans on station closed
                // The folder is the paint station's name under SprayPatternsDirectory; a station
                // named Booth1 gives SprayPatternsDirectory\Booth1.
                string spayPatternsPath = Path.Combine(AppConfiguration.SprayPatternsDirectory, PaintStation.Instance.Name);
                DeleteSprayFanFilesAndFolder(spayPatternsPath); 
                #endregion
                if (UIManager.Instance != null)
                {
                    // Each link of the browser chain is checked before the tree is unsubscribed.
                    if (UIManager.Instance.paintPathBrowser != null && UIManager.Instance.paintPathBrowser.pathTreeView != null && UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree != null)
                    { 
                        UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree.UnsubscribeSelectionEvents();
                        UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree.UnsubscribeNodePropertyChanged();
                    }

                    if (UIManager.Instance.paintPanelBrowser != null && UIManager.Instance.paintPanelBrowser.PanelTreeView != null
                        && UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree != null)
                    {
                        UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.ClearObjects();

                        // The panel tab is removed only when the workpiece tree exists and has
                        // been cleared.
                        UIManager.Instance.TabPaintingPP.RemovePanelTab();
                    }
                    if(UIManager.Instance.TabPaintingPP.RibbonTabBatch != null)
                    {
                        UIManager.Instance.TabPaintingPP.CloseBatchTab();
                    }
                    SimulationManager.Instance.ClearPrograms();
                    UIManager.Instance.ClearUIContents();
                    UIManager.Instance.CloseToolWindows();
                }

                // The paint station is disposed after its Name was used for the spray-pattern path
                // above.
                PaintStation.Instance.Dispose();
                Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void Simulator_StateChanged(object sender, EventArgs e)
        {
            // Only a Reset state clears the last recorded name; other state changes leave it
            // unchanged.
            if (Simulator.State == SimulationState.Reset)
            {
                PaintStation.Instance.LastRecordedName = string.Empty;
            }
        }

        private void stn_Saving(object sender, SavingProjectEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void stn_Saved(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        
        /// <summary>
        /// Deletes the top-level files, then the directory recursively, which also removes
        /// subfolders. A missing directory is skipped; IO exceptions propagate to the caller's try
        /// block.
        /// </summary>
        private void DeleteSprayFanFilesAndFolder(string Path)
        {
            if (Directory.Exists(Path))
            {
                string[] files = Directory.GetFiles(Path);
                if (files.Any())
                {
                    foreach (string filePath in files)
                    {
                        File.Delete(filePath);
                    }
                }

                Directory.Delete(Path, true);
            }
        }

        /// <summary>
        /// Fills the "BrushTables" combo box from the active controller's active brush device and
        /// selects the table whose name is stored in the controller attribute "Active_&lt;device
        /// name&gt;". With no active controller or no brush devices, the box holds one "No Brush
        /// Table" item with a null value.
        /// </summary>
        private void PopulateBrushTables()
        {
            PaintController pController = PaintStation.Instance.ActiveController;
            string activeTable = string.Empty;
            if (pController != null && pController.IPS.BrushDevices.Count>0)
            { 
                // For a device named BD1, the attribute key is "Active_BD1"; when the attribute is
                // missing, activeTable stays empty.
                if (pController.Irc5Controller.Attributes.ContainsAttributeKey("Active_" + pController.IPS.ActiveBrushDevice.Name))
                    activeTable = ObjAttributes.ReadString(pController.Irc5Controller, "Active_" + pController.IPS.ActiveBrushDevice.Name);
                
                // An empty active table name leaves the combo box untouched, neither cleared nor
                // filled.
                if (activeTable != string.Empty)
                { 
                    CommandBarComboBox comboobx = CommandBarComboBox.FromID("BrushTables") as CommandBarComboBox;
                    if (comboobx != null)
                    {
                        comboobx.Items.Clear();
                        foreach (var table in pController.IPS.ActiveBrushDevice.BrushTables)
                        {
                            var item = new CommandBarComboBoxItem(table.Name, table);
                            comboobx.Items.Add(item);
                            // Each item holds its BrushTable as its value; when no table name
                            // matches, no item is selected.
                            if(table.Name== activeTable)
                                comboobx.SelectedItem = item;
                        }
                    }
                }

            }
            else
            {
                CommandBarComboBox comboobx = CommandBarComboBox.FromID("BrushTables") as CommandBarComboBox;
                if (comboobx != null)
                {
                    comboobx.Items.Clear();
                    var item = new CommandBarComboBoxItem("No Brush Table", null);
                    comboobx.Items.Add(item);
                }

            }

        }

    }
}
