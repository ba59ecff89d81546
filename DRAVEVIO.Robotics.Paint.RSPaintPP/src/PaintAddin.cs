/*
 * Runs the paint add-in's lifecycle inside RobotStudio. OnLoad registers a log category, and
 * CanActivate admits only stations whose RobotStudio controllers have all started. OnActivate
 * checks the license and opens the process pac, then restores templates, paint specifications,
 * cycle-time reports and brush tables from station and project attributes before it builds the
 * panel window and loads the paint program. Tool windows and shared state sit in static fields, so
 * event handlers and the other partial-class files reach the same instances. The ribbon-tab
 * handler shows or hides the windows as the user enters or leaves the three painting tabs, and
 * ClosePowerPac tears activation down both on deactivation and on a forced close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.PaintPreference;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using Logger = DRAVEVIO.Robotics.RobotStudio.Logger;
using Microsoft.Win32;
using Environment = DRAVEVIO.Robotics.RobotStudio.Environment;
using System.ComponentModel;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using System.Xml.Serialization;


namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    public partial class PaintAddin : HostedAddInBase
    {

        /// <summary>
        /// Passed as pLicenseVersionNumber to pvLicenseValid during activation; if the check fails
        /// for this value, activation aborts and the license feature is released again.
        /// </summary>
        private const string cLicenseVersionNumber = "2008";

        /// <summary>
        ///   Flags that this add-in supports undo
        ///   This property defaults to <c>true</c>.
        ///   If set to <c>false</c>, RobotStudio will disable the automatic undo handling.
        /// </summary>
        public const bool SupportUndo = false;

        /// <summary>
        /// Tool Window for Paint Browser control
        /// </summary>
        public static ToolWindow BrowserToolWindow = null;

        public static ToolWindow PathViewToolWindow = null;

        /// <summary>
        /// Created by AddPanelToolWindow and docked tabbed with the browser window. It is null
        /// until that runs, which is why the ribbon-tab handler null-checks every use.
        /// </summary>
        public static ToolWindow PanelToolWindow = null;

        public static ToolWindow PathTargetViewToolWindow = null;

        public static NewProgram createPaintProgram;

        /// <summary>
        /// Tool Window to Show Data in property grids
        /// </summary>
        public static PropertiesToolWindow PropertiesToolWindow = null;

        /// <summary>
        /// Tool Window to Show Data in Advance property grids
        /// </summary>
        public static PropertiesToolWindow AdvancePropertiesToolWindow = null;
        /// <summary>
        /// Instance of PanelBrowser for Dispose the Panel Browser Events
        /// </summary>
        internal static PanelBrowser _panelBrower = null;

        internal static string procedureToRefresh;

        private static System.Windows.Forms.Timer _TimerClosePP;

        private static System.Windows.Forms.Timer _TimerDoRefreshOperations;

        public static AppSettings AppSettings;

        /// <summary>
        /// Set by AddBrowserViews to the PpBrowser hosted in BrowserToolWindow. OnActivate and
        /// UndoStepCLear read its ActiveTabView, so the browser view must already exist when they
        /// run.
        /// </summary>
        public static PpBrowser browserWindow;

        /// <summary>
        /// object for store the object data that are deleted
        /// </summary>
        public static PpObjectChangedDatas _ObjectChangedDatas;

        /// <summary>
        /// Its List is emptied by UndoStepCLear together with the deleted-object store, so
        /// modification records are dropped whenever the RobotStudio undo history is cleared.
        /// </summary>
        public static PpModifiedDatas _ModifyDatas;

        public static bool IsDivideWorkpieceOpen = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public PaintAddin()
        {
        }

        public static System.Windows.Forms.TreeNode selectednode;
        private static RibbonTab ribbonTabFPanel = null;
        /// <summary>
        /// Compared in the ribbon-tab handler to decide whether the project-object change handler
        /// is attached or detached. Only a move between a painting tab and a non-painting tab
        /// changes the subscription.
        /// </summary>
        private static string lastActiveRibbonTabID = string.Empty;

        /// <summary>
        /// Called once when the add-in is loaded in RobotStudio. 
        /// Guaranteed to run before OnStartup(), on RobotStudio startup.
        /// Use this method to register event handlers, i.e. ActiveProjectChanged.
        /// </summary>
        public override void OnLoad()
        {
            // Adds a caption entry keyed by the MSG_PP_NAME resource string, so messages logged
            // under that category show a caption.
            if (!Logger.CategoryCaptions.ContainsKey(ResManager.GetString("MSG_PP_NAME")))
            {
                Logger.CategoryCaptions.Add(ResManager.GetString("MSG_PP_NAME"), ResManager.GetString("MSG_PP_NAME"));
            }
        }

        /// <summary>
        /// Called each time the add-in is activated. This happens automatically each time
        /// a RobotStudio Station is opend, and if the add-in is activated through the add-in manager,
        /// when you want to activate/deactivate add-ins manually.
        /// </summary>
        /// <returns></returns>
        public override bool OnActivate()
        {
            // Starts true and is cleared only in the outer catch, so exceptions raised inside the
            // inner try are logged while activation is still reported as successful.
            bool success = true;

            // Reset on every activation because these static flags keep their values from a
            // previous station session.
            eventHandlersAssigned = false;
            invokeProjectObjectChange = false;

            // Two nested try blocks. License and process-pac failures reach the outer catch, which
            // releases the license and returns false. Failures while loading data reach the inner
            // catch, which only logs.
            try
            {
                // A fresh brush-table store named after the active project. It is replaced below
                // when the project carries persisted brush tables.
                BTStationObj = new BrushTableStation();

                BTStationObj.StationName = Project.ActiveProject.Name;
                // Created before LoadPaintTemplates runs, so its empty template list can be seeded
                // when the station has no stored preferences.
                PpPreferences = new PaintPreferences();
                stationObject = Helper.GetStation();
                // The finally block stops the progress bar, so it is cleared on success, on logged
                // load errors and on a failed license check alike.
                ThreadedProgressPane.StartProgressBar();
                // With pDisplayErrorMessage set to true, the check reports its own error to the
                // user. The throw only routes control to the outer catch for cleanup.
                if (!pvLicenseValid(Feature: "Painting_PowerPac", Version: cLicenseVersionNumber, Keep: true))
                {
                    throw new System.Exception("License check failed.");
                }
                if (!OpenProcessPac())
                {
                    throw new System.Exception("Painting Powerpac Activation failed.");
                }
                try
                {
                    // Templates load first, then specifications and cycle-time reports. Each reads
                    // a station or project attribute and falls back to a default when that
                    // attribute is missing.
                    LoadPaintTemplates();
                    LoadDefaultPaintSpecification();
                    // Starts empty, so a missing CycleTime attribute, an empty one, or one that
                    // cannot be read still leaves a usable collection.
                    _cycleTimeReportCollection = new CycleTimeStationReportCollection();
                    if (stationObject.Attributes.ContainsAttributeKey("CycleTime"))
                    {
                        string cycletimedata = stationObject.Attributes["CycleTime"].ToString();
                        if (!cycletimedata.Equals(string.Empty, StringComparison.InvariantCulture))
                        {
                            // A null result means the stored text could not be turned into
                            // reports, and the empty collection is kept.
                            CycleTimeStationReportCollection response = CycleTimePersistence.DeserializeCycleTimeReportsCollection(cycletimedata);
                            if (response != null)
                                _cycleTimeReportCollection = response;
                        }
                    }

                    // Read from the project's attributes rather than the station's. The
                    // deserialized object replaces the store built above.
                    if (Project.ActiveProject.Attributes.ContainsAttributeKey("BrushTablePersistance"))
                    {
                        BrushTableStation response = Persist.DeserializeObject(Project.ActiveProject.Attributes["BrushTablePersistance"].ToString());
                        BTStationObj = response;

                    }

                    // The panel window is tabbed with BrowserToolWindow, so the browser window has
                    // to exist before this call.
                    AddPanelToolWindow();
                    tabPaintingPP.InitAdditionalTabs();
                    // Loading runs module-load data supervision and then clears the undo history,
                    // so the load itself cannot be undone.
                    LoadPaintProgramIfExists();
                    // Selects the first node of the active tab when it has any, so TabEnter starts
                    // with a selection.
                    if (browserWindow.ActiveTabView != null && browserWindow.ActiveTabView.Nodes.Count > 0)
                        browserWindow.ActiveTabView.SelectedNode = browserWindow.ActiveTabView.Nodes[0];
                    browserWindow.TabEnter();
                    OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_ONLOAD"));
                }
                catch (Exception ex)
                {
                    // Only logged. The outer success flag stays true, and the add-in stays active
                    // with whatever data loaded before the failure.
                    OutputLog(LogMessageSeverity.Error, ex.Message + ",Error occurred when activating PowerPac");
                }
            }
            catch
            {
                // Cleanup for a failed license or process-pac check: the license feature is
                // released, the process pac is closed and the virtual controller reference is
                // dropped.
                LicenseRelease(Feature: "Painting_PowerPac");
                CloseProcessPac();
                OutputLog(LogMessageSeverity.Error, ResManager.GetString("MSG_ONACTIVATE_FALSE"));
                success = false;
                myVc = null;
            }
            finally
            {
                ThreadedProgressPane.StopProgressBar();
            }
            return success;
        }

        /// <summary>
        /// Builds a new specification set. When that set is empty, a default specification is
        /// added, and a persisted PaintSpecification project attribute, if present, then replaces
        /// the whole set, default included.
        /// </summary>
        private static void LoadDefaultPaintSpecification()
        {
            RetreivePaintSpecification retpaintspec = new RetreivePaintSpecification();
            paintSpecificationObj = new PaintSpecifications();
            if (paintSpecificationObj.ListPaintSpecification.Count == 0)
            {
                PaintSpecification defaultPSpec = new PaintSpecification(true);
                paintSpecificationObj.AddPaintSpecification(defaultPSpec);
                if (Project.ActiveProject.Attributes.ContainsAttributeKey("PaintSpecification"))
                {
                    string data = Project.ActiveProject.Attributes["PaintSpecification"].ToString();
                    // The deserialized set replaces the one holding the default. The default only
                    // survives when the project has no stored specification.
                    paintSpecificationObj = retpaintspec.DeserializeObject(data);
                }


            }
        }

        /// <summary>
        /// Restores PpPreferences from the station's Preferences attribute. Without that attribute,
        /// it seeds one default template and writes the serialized preferences back, so the next
        /// activation takes the first branch.
        /// </summary>
        private static void LoadPaintTemplates()
        {
            XmlObjectSerialization paintSerilization = new XmlObjectSerialization();
            // This local shadows the static stationObject and is simply the active project cast to
            // a station.
            Station stationObject = Project.ActiveProject as Station;
            if (stationObject.Attributes.ContainsAttributeKey("Preferences"))
            {
                string data = stationObject.Attributes["Preferences"].ToString();
                PpPreferences = paintSerilization.DeserializeObject(data);
            }
            else
            {
                // Seeding happens only when the preferences created in OnActivate hold no
                // templates, which is the case for a freshly constructed PaintPreferences.
                if (PpPreferences.Templates.Count == 0)
                {
                    DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate Template = new DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate();
                    PpPreferences.Templates.Clear();
                    PpPreferences.Templates.PaintTemplatesList.Add(Template);
                    // Get the new Preferences XML string
                    string xmlString = paintSerilization.SerializeObject(PpPreferences);
                    // Update the station's attribute
                    if (xmlString != null)
                    {
                        // Add is used because this branch runs only when the Preferences attribute
                        // is absent.
                        stationObject.Attributes.Add("Preferences", xmlString);
                    }
                }
            }
        }

        /// <summary>
        /// Must run after the tool windows exist, because the undo clear at the end touches the
        /// browser's active tab view.
        /// </summary>
        internal void LoadPaintProgramIfExists()
        {
            Helper.LoadProgram();
            ActDataChangeSupervision(DATA_CHANGE_SUPERVISION_ACTIVITY.MODULE_LOAD);
            UndoStepCLear();
        }

        /// <summary>
        /// Called each time the add-in is deactivated. This happens automatically each time
        /// a Station is closed, and if the add-in is deactivated through the add-in manager,
        /// when you want to activate/deactivate add-ins manually. 
        /// </summary>
        /// <returns></returns>
        public override bool OnDeactivate()
        {
            // Deactivation reports whatever ClosePowerPac returns; any exception during teardown
            // yields false.
            bool success = ClosePowerPac();
            return success;
        }

        /// <summary>
        /// Shared teardown used by OnDeactivate and by the ribbon-tab handler when the station has
        /// no controllers or the user declines to continue.
        /// </summary>
        internal static bool ClosePowerPac()
        {
            bool success;
            try
            {
                // The license is released first, so it is freed even if a later step throws. Steps
                // after a throwing step are skipped, and the catch logs the failure and returns
                // false.
                LicenseRelease(Feature: "Painting_PowerPac");
                CloseProcessPac();
                UndoStepCLear();
                PaintInstructionNode.DeInitailizeInstructionBase();
                PaintSystemNode.DeInitailizeSystemBase();
                // Relies on _panelBrower having been set by AddPanelToolWindow. A null reference
                // here lands in the catch, and the close is reported as failed.
                _panelBrower.DeinitizeEdit();
                Logger.AddMessage(new LogMessage(ResManager.GetString("MSG_ONDEACTIVATE_TRUE"), ResManager.GetString("MSG_PP_NAME"), LogMessageSeverity.Information));
                success = true;
            }
            catch
            {
                Logger.AddMessage(new LogMessage(ResManager.GetString("MSG_ONDEACTIVATE_FALSE"),
                            ResManager.GetString("MSG_PP_NAME"), LogMessageSeverity.Error));
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Called to see if the add-in can be activated. The add-in can fail to be activated
        /// when RobotStudio fails to activate several add-ins.
        /// </summary>
        public override bool CanActivate(out string reason)
        {
            //The 'reason' passed will be a tooltip for the check box in the AddIn browser
            try
            {
                // Any other project type, or a station whose controllers have not all started,
                // gives the same tooltip reason.
                if (Project.ActiveProject is Station)
                {
                    if (AllRsControllersStarted())
                    {
                        reason = string.Empty;
                        return true;
                    }
                    else
                    {
                        reason = "Requires a station with Paint system";
                        return false;
                    }
                }
                else
                {
                    reason = "Requires a station with Paint system";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // The exception message becomes the tooltip shown in the add-in browser.
                reason = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Called to see if the add-in can be deactivated. The add-in can fail to be deactivated
        /// when RobotStudio fails to deactivate several add-ins.
        /// </summary>
        public override bool CanDeactivate(out string reason)
        {
            //The 'reason' passed will be a tooltip for the check box in the AddIn browser
            reason = "";
            // Deactivation is never refused.
            return true;
        }

        /// <summary>
        /// Clear the UndoStep 
        /// </summary>
        public static void UndoStepCLear()
        {
            // Clears RobotStudio's undo history. The add-in's own deleted-object and modification
            // records are cleared with it, so none of them refer to steps that no longer exist.
            Project.UndoContext.Clear();

            Station station = Project.ActiveProject as Station;
            if (station != null)
            {
                // Removes selection highlighting from the active tree view, only while a station
                // is open and the browser has an active tab.
                if (browserWindow.ActiveTabView != null)
                    browserWindow.ActiveTabView.UnPaintAllSelectedNode();
            }

            PpDeletedObj.Clear();
            _ModifyDatas.List.Clear();
        }

        /// <summary>
        /// Gets the panel browser instance
        /// </summary>
        internal static PanelBrowser ProcessedWorkpiecesBrowser { get { return _panelBrower; } }

        /// <summary>
        /// Cancels/Rollbacks the active undo step
        /// </summary>
        public static void UndoStepRollback()
        {
            // Cancels the step that is open now and rolls back the changes recorded in it.
            Project.UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);
        }





        /// <summary>
        /// Event handler which check the ribbontab has change or not
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void UIEnvironment_ActiveRibbonTabChanged(object sender, EventArgs e)
        {
            // True only when the newly active tab is none of the three painting tabs. Each tab id
            // is mapped through ResManager before it is compared with the painting tab ids.
            invokeProjectObjectChange = !(ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) == tabPaintingPP.RibbonTabPainting.Id || ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) == tabPaintingPP.RibbonTabPaintPath.Id || ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) == tabPaintingPP.RibbonTabPaintPanel.Id);

            Station station = (Project.ActiveProject as Station);
            // Entering a painting tab shows the browser and panel windows, checks controller
            // state, then sets which windows are visible on that tab.
            if (ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) == tabPaintingPP.RibbonTabPainting.Id
                || ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) == tabPaintingPP.RibbonTabPaintPath.Id
                || ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) == tabPaintingPP.RibbonTabPaintPanel.Id)
            {
                if (BrowserToolWindow != null)
                    BrowserToolWindow.Visible = true;
                if (PanelToolWindow != null)
                    PanelToolWindow.Visible = true;
                // Assumes the first child of the browser window's control is the PpBrowser added
                // by AddBrowserViews.
                PpBrowser pp = BrowserToolWindow.Control.Controls[0] as PpBrowser;
                pp.CheckControllerComplete();

                // On the path tab the browser is shown and the panel hidden; on the panel tab it
                // is the reverse. Both properties windows stay visible on either tab.
                if (ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) == tabPaintingPP.RibbonTabPaintPath.Id)
                {
                    if (BrowserToolWindow != null)
                        BrowserToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPath.Id, visible: true);
                    if (PanelToolWindow != null)
                        PanelToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPath.Id, visible: false);
                    if (PropertiesToolWindow != null)
                        PropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPath.Id, visible: true);
                    if (AdvancePropertiesToolWindow != null)
                        AdvancePropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPath.Id, visible: true);
                }
                else if (ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) == tabPaintingPP.RibbonTabPaintPanel.Id)
                {
                    if (BrowserToolWindow != null)
                        BrowserToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPanel.Id, visible: false);
                    if (PanelToolWindow != null)
                        PanelToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPanel.Id, visible: true);
                    if (PropertiesToolWindow != null)
                        PropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPanel.Id, visible: true);
                    if (AdvancePropertiesToolWindow != null)
                        AdvancePropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPanel.Id, visible: true);
                }

                // When arriving from a non-painting tab, the project-object handler is detached
                // while painting tabs are active. The else branch reattaches it when the user
                // leaves them.
                if (lastActiveRibbonTabID != tabPaintingPP.RibbonTabPainting.Id && lastActiveRibbonTabID != tabPaintingPP.RibbonTabPaintPanel.Id && lastActiveRibbonTabID != tabPaintingPP.RibbonTabPaintPath.Id)
                {
                    ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
                }

                // refreshNeeded defers the controller and browser refresh until a painting tab is
                // next entered. It is reset before the controller checks, so each pending refresh
                // prompts only once.
                if (refreshNeeded)
                {
                    UpdateControllerData();
                    RefreshBrowser();
                    refreshNeeded = false;

                    // With no IRC5 controllers in the station, the only choice offered is OK,
                    // after which the add-in is closed and the handler returns.
                    if (station.Irc5Controllers.Count == 0)
                    {
                        DialogResult decision = System.Windows.Forms.MessageBox.Show("There are no controller(s) in station.\nPowerPac shall be closed.", "Painting", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        if (decision == DialogResult.OK)
                        {
                            ClosePowerPac();
                            return;
                        }
                    }
                    // Controllers exist but the virtual controller list is empty. The user may
                    // keep the add-in open with limited function; answering No closes it.
                    if (myVc.RsVirtControllers.List.Count == 0)
                    {

                        DialogResult decision = System.Windows.Forms.MessageBox.Show("There are no active controller(s) in station.\nAll the functions in PowerPac will not work.\nDo you wish to continue working with the PowerPac ?", "Painting", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (decision == DialogResult.No)
                        {
                            ClosePowerPac();
                            return;
                        }
                    }

                }
            }
            else
            {
                // Leaving the painting tabs hides both windows. A temporary graphic tagged
                // AddInstruction is removed from the station and its tag cleared, so a later tab
                // change does not remove it again.
                if (BrowserToolWindow != null)
                    BrowserToolWindow.Visible = false;
                if (PanelToolWindow != null)
                    PanelToolWindow.Visible = false;
                if (graphic != null)
                {
                    if (BrowserToolWindow != null)
                        BrowserToolWindow.Visible = false;
                    if (PanelToolWindow != null)
                        PanelToolWindow.Visible = false;
                    if (graphic != null && graphic.Tag != null && graphic.Tag.ToString() == "AddInstruction")
                    {
                        station.TemporaryGraphics.Remove(graphic);
                        graphic.Tag = null;
                    }
                }

                // Reattaches the project-object handler only on the move from a painting tab to a
                // non-painting one, matching the detach above.
                if (lastActiveRibbonTabID == tabPaintingPP.RibbonTabPainting.Id || lastActiveRibbonTabID == tabPaintingPP.RibbonTabPaintPanel.Id || lastActiveRibbonTabID == tabPaintingPP.RibbonTabPaintPath.Id)
                {
                    ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
                }
            }
        }

        /// <summary>
        /// Resolves the task from the system tab that is active in the browser, for stations with
        /// several systems.
        /// </summary>
        public static LgTask GetActiveTaskInMultiSystem()
        {
            LgTask task = PaintSystemNode.GetLgTaskFromActiveTab();
            return task;
        }
        /// <summary>
        /// Event Handler with RS Undo Action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void UndoContext_Undone(object sender, EventArgs e)
        {
            try
            {
                // Acts only once no undo step is open. The flags tell the browser refresh that the
                // change came from an undo and that the program tree must be rebuilt.
                if (!Project.UndoContext.IsInUndoStep)
                {
                    _ObjectChangedDatas.UnReDone = true;
                    _ObjectChangedDatas.RefreshProgTree = true;
                    RefreshBrowser();
                }
            }
            catch (Exception ex)
            {
                ErrorLog(ex);
            }
        }
        /// <summary>
        /// Event Handler with RS redone action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void UndoContext_Redone(object sender, EventArgs e)

        {
            try
            {
                // Same handling as an undo: the flags mark a redone change and ask for a
                // program-tree rebuild before the browser refresh.
                if (!Project.UndoContext.IsInUndoStep)
                {
                    _ObjectChangedDatas.UnReDone = true;
                    _ObjectChangedDatas.RefreshProgTree = true;
                    RefreshBrowser();
                }
            }
            catch (Exception ex)
            {
                ErrorLog(ex);
            }

        }

        /// <summary>
        ///    If color change is configured , the colorchange.prg , Color_N.def  and a1bTabNdx file has been checked
        /// </summary>
        internal static void CheckColorChange()
        {
            // Only when color change is enabled: ensures the IPS folder exists under the
            // controller's base directory and creates the file at a1btabNdxFileLoc if it is
            // absent.
            if (RsControllerInformation != null && RsControllerInformation.CCEnable)
            {
                string fileName = RsControllerInformation.BaseDirectory + a1btabNdxFileLoc;
                FileInfo fileInfo = new FileInfo(fileName);
                if (!Directory.Exists(RsControllerInformation.BaseDirectory + "\\IPS"))
                {
                    Directory.CreateDirectory(RsControllerInformation.BaseDirectory + "\\IPS");
                }
                if (!fileInfo.Exists)
                {
                    // Creates a zero-length file. The writer is closed at once so the file handle
                    // is released.
                    StreamWriter streamWriter = fileInfo.CreateText();
                    streamWriter.Close();
                }
            }
        }

        /// <summary>
        /// Adds the PP Browser view in to Explorer Group.
        /// </summary>
        private static void AddBrowserViews()
        {
            // remove any existing views
            RemoveBrowserView();

            // Any earlier browser window is removed first, so repeated calls leave one window.
            // Docking tries the element browser, then the object browser, and falls back to
            // docking on the left.
            BrowserToolWindow = new ToolWindow("TW_TITLE_PAINT_BROWSER",
                           new EmptyControl(), ResManager.GetString("Paint Path"));
            BrowserToolWindow.Control.Controls.Clear();
            BrowserToolWindow.Control.BackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ControlBackground);

            if (!AddToTabbedToolWindow("ElementBrowser", BrowserToolWindow) && // try to dock with element browser
                !AddToTabbedToolWindow("ObjectBrowser", BrowserToolWindow)) // try to dock with controller browser
                UIEnvironment.Windows.AddDocked(
                    BrowserToolWindow, DockStyle.Left);
            BrowserToolWindow.Visible = true;


            // Stored in browserWindow, which activation, the tab handler and the undo-clear code
            // read.
            PpBrowser brows_window = new PpBrowser();
            brows_window.Name = "PAINT_RIBBON_TAB_NAME";
            browserWindow = brows_window;
            BrowserToolWindow.Control.Controls.Add(brows_window);
            brows_window.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Add the Panel Tool Window
        /// </summary>
        public static void AddPanelToolWindow()
        {
            // remove any existing Panel tool windows
            RemovePanelToolWindow();

            // Any existing panel window is disposed first. The new one joins the properties view
            // if that exists, otherwise it fills the browser window's area, and it is then tabbed
            // with the browser window.
            PanelBrowser panelbrowser = new PanelBrowser();
            // create a new tool window for the panel browser control
            PanelToolWindow = new ToolWindow("TW_TITLE_PANEL",
                            new EmptyControl(), ResManager.GetString("PAINT_PANEL"));
            PanelToolWindow.Control.Controls.Add(panelbrowser);
            panelbrowser.Dock = DockStyle.Fill;
            PanelToolWindow.Control.BackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ControlBackground);
            PanelToolWindow.Control.Dock = DockStyle.Fill;

            if (!AddToTabbedToolWindow("Propertiesview", PanelToolWindow)) // try to dock with properties view
            {
                UIEnvironment.Windows.AddDocked(PanelToolWindow, DockStyle.Fill, BrowserToolWindow);
            }

            PanelToolWindow.DockTabbed(BrowserToolWindow);

            // Visible by default only on the painting tab. The tab-change handler sets its
            // visibility for the path and panel tabs.
            PanelToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPainting.Id, visible: true);
            PanelToolWindow.DefaultTabVisibility = false;
            PanelToolWindow.VisibleLocked = false;
            PanelToolWindow.ActiveTab = true;
            PanelToolWindow.Visible = true;
            // Kept for ClosePowerPac, which calls DeinitizeEdit on it during teardown.
            _panelBrower = panelbrowser;
        }

        /// <summary>
        /// Returns true when the named window exists and the new window was tabbed with it. If
        /// adding throws, the half-added window is removed, any second failure is ignored, and
        /// false lets the caller dock elsewhere.
        /// </summary>
        private static bool AddToTabbedToolWindow(string ToObjectId, ToolWindow WindowToAdd)
        {
            bool success = true;
            try
            {
                // The cast throws when the id maps to a window that is not a ToolWindow, and that
                // case also goes to the catch.
                ToolWindow TabbedWin = (ToolWindow)UIEnvironment.Windows[ToObjectId];
                if (TabbedWin != null)
                    UIEnvironment.Windows.AddTabbed(WindowToAdd, TabbedWin);
                else
                    success = false;
            }
            catch
            {
                try
                {
                    UIEnvironment.Windows.Remove(WindowToAdd);
                }
                catch (Exception)
                {

                }
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Resets the PpBrowser if the window's control is one, then removes the window and clears
        /// the field so AddBrowserViews can build a new one.
        /// </summary>
        private static void RemoveBrowserView()
        {
            if (BrowserToolWindow != null)
            {
                PpBrowser control = BrowserToolWindow.Control as PpBrowser;

                if (control != null)
                {
                    control.ResetControl();
                }

                UIEnvironment.Windows.Remove(BrowserToolWindow);
                BrowserToolWindow = null;
            }
        }

        /// <summary>
        /// Disposes the hosted control, hides the window, removes it from the environment only if
        /// it is still registered, then disposes the window itself.
        /// </summary>
        private static void RemovePanelToolWindow()
        {
            if (PanelToolWindow != null)
            {
                // access the control 
                System.Windows.Forms.UserControl control = PanelToolWindow.Control as UserControl;

                if (control != null)
                {
                    // free the control
                    control.Dispose();
                }

                PanelToolWindow.Visible = false;
                if (UIEnvironment.Windows.Contains(PanelToolWindow))
                {
                    UIEnvironment.Windows.Remove(PanelToolWindow);
                }
                PanelToolWindow.Dispose();
                PanelToolWindow = null;
            }
        }

        /// <summary>
        /// Add and show the properties tool window
        /// </summary>
        public static void AddPropertiesToolWindow()
        {
            // remove any existing tool windows
            RemovePropertiesToolWindow();
            // Joins the built-in properties view when that exists, otherwise docks on top of the
            // browser window. It is shown on all three painting tabs and hidden by default on
            // other tabs.
            PropertiesToolWindow = new PropertiesToolWindow("TW_TITLE_PROPERTIES_VIEW",
                           new EmptyControl(), ResManager.GetString("Paint Properties View"));
            PropertiesToolWindow.Control.BackColor =
                UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ControlBackground);
            PropertiesToolWindow.Control.Dock = DockStyle.Fill;
            PropertiesToolWindow.Visible = true;
            if (!AddToTabbedToolWindow("Propertiesview", PropertiesToolWindow)) // try to dock with properties view
            {
                UIEnvironment.Windows.AddDocked(
                    PropertiesToolWindow, DockStyle.Top, BrowserToolWindow); // dock top
            }

            PropertiesToolWindow.DefaultTabVisibility = false;
            PropertiesToolWindow.VisibleLocked = true;

            PropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPainting.Id, visible: true);
            PropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPath.Id, visible: true);
            PropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPanel.Id, visible: true);
        }

        /// <summary>
        /// Add and show the AdvanceProperties tool window
        /// </summary>
        public static void AddAdvancePropertiesToolWindow()
        {
            // remove any existing tool windows
            RemoveAdvancePropertiesToolWindow();

            // Joins an advanced properties view when one exists, otherwise docks on the right
            // side. It starts hidden, even on painting tabs, until something sets Visible.
            AdvancePropertiesToolWindow = new PropertiesToolWindow("TW_TITLE_ADVANCE_PROPERTIES_VIEW",
                           new EmptyControl(), ResManager.GetString("Paint Advance Properties View"));
            AdvancePropertiesToolWindow.Control.BackColor =
                UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.ControlBackground);
            AdvancePropertiesToolWindow.Control.Dock = DockStyle.Fill;

            if (!AddToTabbedToolWindow("AdvancePropertiesview", AdvancePropertiesToolWindow)) // try to dock with advance properties view
            {
                UIEnvironment.Windows.AddDocked(
                    AdvancePropertiesToolWindow, DockStyle.Right); // dock Right
            }

            AdvancePropertiesToolWindow.Visible = false;
            AdvancePropertiesToolWindow.DefaultTabVisibility = false;
            AdvancePropertiesToolWindow.VisibleLocked = true;

            AdvancePropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPainting.Id, visible: true);
            AdvancePropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPath.Id, visible: true);
            AdvancePropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPaintPanel.Id, visible: true);
        }
    }
}
