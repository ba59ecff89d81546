/*
 * Runs a four-step paint deposition workflow in a docked panel: it records robot program paths
 * during a station simulation, picks workpiece panels, assigns a spray fan to each controller,
 * runs the deposition and shows the resulting image. Per-run data lives in profiles loaded from
 * the station. Exactly one profile at a time is active in paintDepositionDetails, and most
 * handlers read or change that profile and then call ChangeIconOnStatusChange and UpdateControls
 * to redraw step icons and enable states. A profile's status moves from NoPathRecorded to
 * PathRecorded to SimulationCompleted, and panel or fan edits drop a completed profile back to
 * PathRecorded. Recording is tied to the simulator: StartRecording_Click starts it and hooks the
 * data recorder's text sink, and the simulator's Stopped event calls back in to finish. Profiles
 * are written to the station on every station save, and also when the right tool window is hidden,
 * which then unhooks the events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using View = System.Windows.Forms.View;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// PaintDeposition
    /// </summary>
    public class PaintDeposition : UCBase
    {
        /// <summary>
        /// Holds every profile stored in the station. Profile names act as keys: list items,
        /// deletion and copy naming all match profiles by name.
        /// </summary>
        private ProfileCollection profileCollection;
        /// <summary>
        /// Set only once recording or a simulation has begun. While it is non-null, a Stopped
        /// simulator state ends the recording (see Simulator_StateChanged).
        /// </summary>
        private DataRecorderTextSink textSink;

        /// <summary>
        /// A scratch reference that LoadBrushSpecifications reuses for the combo cell of the row it
        /// is filling. It carries no meaning between calls.
        /// </summary>
        private DataGridViewComboBoxCell comboBoxCell;

        /// <summary>
        /// Station attribute name for the stored thickness simulation data.
        /// </summary>
        private const string PTS_ATTRIBUTE = "PaintThicknessSimulation";
        /// <summary>
        /// Created lazily by the first recording or simulation run. Once it exists, every later
        /// profile switch pushes the active profile into it.
        /// </summary>
        private PTSAPI _api;

        /// <summary>
        /// These two indexes must match the key order in imageList1: 0 is "check.png" and 1 is
        /// "warning.png".
        /// </summary>
        private const int WarningIconIndex = 1;
        private const int CheckIconIndex = 0;

        /// <summary>
        /// InitializePTS replaces this with the station's spray fans. If that step throws, the
        /// initial empty list stays in place.
        /// </summary>
        List<NodeSprayFan> listSprayFan = new List<NodeSprayFan>();
        /// <summary>
        /// Captured once, when the control is created. Every station call here goes to that
        /// station, even if another project becomes active later.
        /// </summary>
        Station stn = Project.ActiveProject as Station;

        /// <summary>
        /// Together with lastRecordedProgram, this suppresses repeated ProgramChanged events for
        /// the same controller and program pair.
        /// </summary>
        private string lastRecordedController = string.Empty;
        private string lastRecordedProgram = string.Empty;
        /// <summary>
        /// Backing field for the private property below. The constructor assigns the field
        /// directly, and every other member goes through the property.
        /// </summary>
        private PaintDepositionDetails _paintDepositionDetails;
        private PaintDepositionDetails paintDepositionDetails
        {
            get { return _paintDepositionDetails; }
            set { _paintDepositionDetails = value; }
        }
        /// <summary>
        /// Both are held in fields so the editor built in EditBrush stays referenced after it is
        /// handed to the right tool window. Each Edit click replaces both with new instances.
        /// </summary>
        UCSprayFanDetails sprayfandetails; UcSprayFanHost sprayfanhost;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupRecordPath;
        private System.Windows.Forms.GroupBox grpProfiles;
        private System.Windows.Forms.ListView lvwProfiles;
        private System.Windows.Forms.Button btnStartRecording;
        private System.Windows.Forms.GroupBox groupSimulationSource;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.GroupBox groupRecordedProrgams;
        private System.Windows.Forms.DataGridView dgvRecordedPrograms;
        private System.Windows.Forms.GroupBox groupRunSimulation;
        private System.Windows.Forms.Button btnRunSimulation;
        private System.Windows.Forms.Button btnClearRecordings;
        private System.Windows.Forms.TextBox txtCurrentRecording;
        private System.Windows.Forms.Label lblCurrentRecording;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabControl tabSteps;
        private System.Windows.Forms.TabPage tpgRecordPath;
        private System.Windows.Forms.TabPage tpgRunSimulation;
        private System.Windows.Forms.TabPage tpgResults;
        private System.Windows.Forms.StatusStrip stsSimulation;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusMessage;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.GroupBox groupBrushParameters;
        private System.Windows.Forms.DataGridView dgvBrushParameters;
        private System.Windows.Forms.GroupBox groupDetails;
        private System.Windows.Forms.PictureBox picPaintDeposition;
        private System.Windows.Forms.Label lblRecordedData;
        private System.Windows.Forms.Button btnJumpTarget;
        private System.Windows.Forms.Button btnJumpHome;
        private System.Windows.Forms.RadioButton rbSimulationSetup;
        private System.Windows.Forms.Button btnDeleteProfile;
        private System.Windows.Forms.Button btnAddProfile;
        private System.Windows.Forms.Button btnSaveImage;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox gbBrushSpecification;
        private System.Windows.Forms.DataGridView dgvBrushSpecification;
        private System.Windows.Forms.CheckBox chkShowBrushParameters;
        private System.Windows.Forms.Button btnCopyProfile;
        private System.Windows.Forms.DataGridViewTextBoxColumn cWidth;
        private System.Windows.Forms.DataGridViewTextBoxColumn cLength;
        private System.Windows.Forms.DataGridViewTextBoxColumn cSprayDistance;
        private System.Windows.Forms.TabPage tpgSelectPanels;
        private System.Windows.Forms.GroupBox groupSelectPanels;
        private System.Windows.Forms.Button btnMoveAllLeft;
        private System.Windows.Forms.Button btnMoveAllRight;
        private System.Windows.Forms.Button btnMoveLeft;
        private System.Windows.Forms.Button btnMoveRight;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblExecutedDate;
        private System.Windows.Forms.GroupBox grpAvailablePanels;
        private System.Windows.Forms.DataGridView dgvAvailablePanels;
        private System.Windows.Forms.GroupBox grpSelectedPanels;
        private System.Windows.Forms.DataGridView dgvSelectedPanels;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAvailableWorkPieces;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAvailablePanels;
        private System.Windows.Forms.DataGridViewTextBoxColumn cSelectedWorkpieces;
        private System.Windows.Forms.DataGridViewTextBoxColumn cSelectedPanels;
        private System.Windows.Forms.DataGridViewTextBoxColumn cController;
        private System.Windows.Forms.DataGridViewTextBoxColumn cJobs;
        private System.Windows.Forms.DataGridViewTextBoxColumn controllerColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn bsColumn;
        private System.Windows.Forms.DataGridViewLinkColumn cEdit;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallIconToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeIconToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteProfileToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkShowOnWorkpiece;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblBrushspecValue;
        private System.Windows.Forms.Label lblBrushSpec;

        /// <summary>
        /// Finds the list item whose text equals the active profile name. It is null when there is
        /// no active profile or no item has that name, so callers that dereference it assume both
        /// exist.
        /// </summary>
        private ListViewItem CurrentNode
        {
            get
            {
                // The match uses item text rather than the Tag, so the lookup depends on the item
                // text staying equal to ProfileName. When two items share a name, the first one in
                // list order wins.
                return (from item in lvwProfiles.Items.Cast<ListViewItem>()
                        where (paintDepositionDetails.activeProfile != null && item.Text == paintDepositionDetails.activeProfile.ProfileName)
                        select item).FirstOrDefault();
            }
        }
        /// <summary>
        /// InitializeComponent must run before InitializePTS, because loading profiles fills the
        /// list view and grids it creates. The details object must exist before InitializePTS too,
        /// since everything reads the active profile through it.
        /// </summary>
        public PaintDeposition()
        {
            InitializeComponent();
            _paintDepositionDetails = new PaintDepositionDetails();
            // This hooks the simulator state event. The window and theme events below are removed
            // in DeInitalize.
            InitializePTS();
            // The background colours come from the current theme. VisualStyle_ThemeChanged repeats
            // the same three assignments whenever the theme changes.
            this.BackColor = UIHelper.GetBackGroundColor();
            tabSteps.BackColor = UIHelper.GetBackGroundColor();
            foreach (TabPage tab in tabSteps.TabPages)
                tab.BackColor = UIHelper.GetBackGroundColor();

            ((DRAVEVIO.Robotics.RobotStudio.Environment.Window)UIManager.Instance.rightPropertiesTW).VisibleChanged +=
                new EventHandler(RightPropertiesTW_VisibleChanged);
            UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);
            // Profile data is written back into the station every time the station is saved.
            stn.Saving += new DRAVEVIO.Robotics.RobotStudio.SavingProjectEventHandler(stn_Saving);
        }

        /// <summary>
        /// Any failure while reading panels, spray fans or profiles is only logged, so the panel
        /// can open with partial data.
        /// </summary>
        private void InitializePTS()
        {
            // The steps run in order inside one try, so the first failure stops the rest. For
            // example, if panel collection throws, no profiles are loaded and the simulator hook
            // is never added.
            try
            {
                // Collect the panels from the station
                paintDepositionDetails.GetAvailablePanels();
                // Colltect the spraypatterns from the station
                listSprayFan = paintDepositionDetails.GetSprayFans();
                // Collect and load the profiles from the station
                LoadProfilesFromStation();
                // Lets the simulator's own start and stop drive the recording button (see
                // Simulator_StateChanged).
                Simulator.StateChanged += new EventHandler(Simulator_StateChanged);
                // This must follow LoadProfilesFromStation, because UpdateControls reads
                // profileCollection's count. If GetProfiles threw, the null collection makes this
                // throw too, and the catch below logs it.
                UpdateControls();

            }
            catch (Exception applicationLoadException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "InitializePTS", applicationLoadException.Message.ToString());
            }
        }

        /// <summary>
        /// update the status icon whenever there is a status change
        /// </summary>
        private void ChangeIconOnStatusChange()
        {
            // Without an active profile all three steps show the warning icon. A completed
            // simulation marks every step as done, and otherwise each step is judged on its own.
            if (paintDepositionDetails.activeProfile == null)
                tpgRecordPath.ImageIndex = tpgSelectPanels.ImageIndex = tpgRunSimulation.ImageIndex
                    = WarningIconIndex;
            else
            {
                // The status is read once, so all three tab icons are judged from the same value.
                ProfileStatus status = paintDepositionDetails.activeProfile.Status;
                if (status == ProfileStatus.SimulationCompleted)
                {
                    // CurrentNode must resolve here, which holds as long as the list item text
                    // still equals the profile name.
                    CurrentNode.ImageIndex = CheckIconIndex;
                    tpgRecordPath.ImageIndex = CheckIconIndex;
                    tpgSelectPanels.ImageIndex = CheckIconIndex;
                    tpgRunSimulation.ImageIndex = CheckIconIndex;


                }
                else
                {
                    CurrentNode.ImageIndex = WarningIconIndex;
                    // Path recording counts as done for PathRecorded and SimulationCompleted. Only
                    // NoPathRecorded leaves the warning icon.
                    tpgRecordPath.ImageIndex = status == ProfileStatus.PathRecorded || status == ProfileStatus.SimulationCompleted ? CheckIconIndex : WarningIconIndex;
                    // The panel step counts as done as soon as one panel is selected, whatever the
                    // recording state is.
                    tpgSelectPanels.ImageIndex = paintDepositionDetails.activeProfile.SelectedPanels.Count > 0 ? CheckIconIndex : WarningIconIndex;
                    // Example: a PathRecorded profile with two selected panels shows check, check
                    // and warning on Record Path, Select Panels and Run Simulation.
                    tpgRunSimulation.ImageIndex = status == ProfileStatus.SimulationCompleted ? CheckIconIndex : WarningIconIndex;
                }

            }

        }

        /// <summary>
        /// loads the profiles from the station
        /// </summary>
        private void LoadProfilesFromStation()
        {
            // Each profile gets a list item tagged with the Profile object. The item's icon
            // reflects only whether the simulation completed.
            profileCollection = paintDepositionDetails.GetProfiles();
            // Items are appended to whatever the list view already holds, because nothing is
            // cleared first. Each item's Tag is the Profile object itself, which the selection
            // handler later reads back.
            foreach (Profile profile in profileCollection.Profiles)
            {
                ListViewItem node = new ListViewItem(profile.ProfileName);
                node.Tag = profile;

                node.ImageIndex = profile.Status == ProfileStatus.SimulationCompleted ? CheckIconIndex : WarningIconIndex;
                lvwProfiles.Items.Add(node);
                // Keeps the step icons in line when the profile status changes from elsewhere.
                profile.StatusChanged += Profile_StatusChanged;
            }
            // With no stored profiles nothing becomes active, so the step tabs stay disabled until
            // a profile is added or copied.
            if (profileCollection.Profiles.Count > 0)
            {
                // Restores the profile that was last selected. If that name no longer matches any
                // profile, the value is null and LoadProfileData clears the active profile instead
                // of picking one.
                Profile currentProfile = profileCollection.Profiles.Where(profile => profile.ProfileName.Equals(profileCollection.LastSelectedProfileName)).FirstOrDefault();
                LoadProfileData(currentProfile);
            }
        }

        /// <summary>
        /// Writes to the single label in the status strip. An empty string clears it, as
        /// TabSteps_SelectedIndexChanged does on each tab change.
        /// </summary>
        private void UpdateStatusMessage(string message)
        {
            toolStripStatusMessage.Text = message;
        }

        /// <summary>
        /// Makes the given profile active and refreshes every tab from it. Passing null clears the
        /// active profile, which disables the step tabs through UpdateControls.
        /// </summary>
        private void LoadProfileData(Profile profile)
        {
            if (profile == null)
            {
                paintDepositionDetails.activeProfile = null;
                // _api is null until the first recording or simulation, so there is nothing to
                // update yet. When PTSAPI is created later, it takes the active profile in its
                // constructor.
                if (_api != null)
                {
                    _api.ActiveProfile = paintDepositionDetails.activeProfile;
                }
            }
            else
            {
                paintDepositionDetails.activeProfile = profile;
                if (_api != null)
                {
                    _api.ActiveProfile = paintDepositionDetails.activeProfile;
                }

                // enabling simulation setup based on the job settings applied for the profile
                rbSimulationSetup.Checked = !paintDepositionDetails.activeProfile.IsJobQueueExection;

                // Each loader reads the active profile just set, so these calls must follow the
                // assignment above.
                LoadRecordedPrograms();
                LoadBrushSpecifications();
                LoadPanels();
                LoadResultsTab();
                ShowOnWorkpiece();
                // Stored in the collection so the same profile is reselected the next time the
                // station loads.
                profileCollection.LastSelectedProfileName = paintDepositionDetails.activeProfile.ProfileName;
                // Clearing the selection fires Profiles_SelectedIndexChanged with no items, which
                // only sets the button states. Setting Selected below fires it again, but that
                // handler returns early because the item's profile is already active.
                lvwProfiles.SelectedItems.Clear();
                ListViewItem node = CurrentNode;
                // Red text marks the active profile. Other code resets the previous item to black
                // before switching.
                node.ForeColor = Color.Red;
                node.Selected = true;
                node.EnsureVisible();
                lvwProfiles.EnsureVisible(node.Index);
            }
            // This runs for both branches, so a null profile also refreshes the icons to warnings
            // and disables the steps.
            ChangeIconOnStatusChange();
            UpdateControls();
        }

        /// <summary>
        /// The active profile is read without a null check. LoadProfileData and AddProf call this
        /// only after a profile has been made active.
        /// </summary>
        private void LoadResultsTab()
        {
            // When no image file exists yet, the built-in placeholder image is shown.
            if (File.Exists(paintDepositionDetails.activeProfile.ImageFilePath))
            {
                // PictureBox.Load reads the file from its path, so the picture shows whatever
                // image is on disk when the profile is loaded.
                picPaintDeposition.Load(paintDepositionDetails.activeProfile.ImageFilePath);
            }
            else
            {
                picPaintDeposition.Image = RibbonImages.picPaintDeposition_Image;
            }
            // Shows the stored run time as DateTime's default string in the current culture,
            // whether or not a simulation has run for this profile.
            lblExecutedDate.Text = paintDepositionDetails.activeProfile.DateTime.ToString();
            // Lists one brush name per controller map, in map order. For example, maps using FanA
            // and FanB show "FanA,FanB". A map with no brush adds an empty entry.
            List<String> brushSpecList = paintDepositionDetails.activeProfile.ControllerProgramsBrushMap.Select(item => item.BrushName).ToList();
            lblBrushspecValue.Text = string.Join(",", brushSpecList);
        }

        /// <summary>
        /// Maps the result image onto the parts of the selected panels. A null image is passed when
        /// the box is unchecked or no image exists, and that removes the texture.
        /// </summary>
        private void ShowOnWorkpiece()
        {
            if (paintDepositionDetails.activeProfile != null)
            {
                // The parts come from the active profile's selected panels. A null list means
                // there is nothing to texture, and the method does nothing.
                IList<ProjectObject> selectedPanel = paintDepositionDetails.GetPartsFromSelectedPanels();
                if (selectedPanel != null)
                { 
                    if (chkShowOnWorkpiece.Checked)
                {
                        // The using block disposes the bitmap as soon as MapImageToRS returns,
                        // which releases the file lock GDI+ holds on an image loaded from a path.
                        if (File.Exists(paintDepositionDetails.activeProfile.ImageFilePath))
                        {
                            //if png image generated in simulation folder
                            using (Bitmap image = new Bitmap(paintDepositionDetails.activeProfile.ImageFilePath))
                                TextureMapping.MapImageToRS(image, selectedPanel);
                        }
                        else
                        {
                            TextureMapping.MapImageToRS(null, selectedPanel);
                        }
                    }
                    else
                    {
                        TextureMapping.MapImageToRS(null, selectedPanel);
                    }
                }
            }
        }

        /// <summary>
        /// All step groups depend on having an active profile. A run is allowed once any path has
        /// been recorded.
        /// </summary>
        private void UpdateControls()
        {
            // One chained assignment gives the tab control and all four groups the same true or
            // false from the active-profile check.
            tabSteps.Enabled =
                groupRecordPath.Enabled = groupSelectPanels.Enabled = groupRunSimulation.Enabled = groupDetails.Enabled
                = paintDepositionDetails.activeProfile != null;

            // Without an active profile the Run button keeps its previous state, but it sits
            // inside the tab control that was just disabled.
            if (paintDepositionDetails.activeProfile != null)
                btnRunSimulation.Enabled = paintDepositionDetails.activeProfile.Status != ProfileStatus.NoPathRecorded;

            // Delete and copy are enabled from the profile count. Profiles_SelectedIndexChanged
            // later sets them from the list selection instead.
            btnDeleteProfile.Enabled = btnCopyProfile.Enabled = 
                profileCollection.Profiles.Count > 0;

            UpdateNavigationButtons();
        }

        void UpdateNavigationButtons()
        {
            // Example with the four tabs: index 0 disables Back, index 3 disables Next, and
            // indexes 1 and 2 enable both.
            int selectedTabIndex = tabSteps.SelectedIndex;
            btnBack.Enabled = (selectedTabIndex != 0);
            btnNext.Enabled = (selectedTabIndex < tabSteps.TabPages.Count - 1);

            // Tab index 3 is the Results page. Export is enabled when the profile has an image
            // path, whether or not the file exists.
            if (selectedTabIndex == 3)
            {
                // On every other tab this block is skipped, so the export button keeps whatever
                // state it had.
                if (paintDepositionDetails.activeProfile == null || paintDepositionDetails.activeProfile.ImageFilePath == null)
                    btnSaveImage.Enabled = false;
                else
                    btnSaveImage.Enabled = true;
            }


        }

        /// <summary>
        /// Update the Panel and Part status, if the selection is clicked and moved
        /// </summary>
        private void UpdateStatusOnPanelChange()
        {
            // A null active profile throws here. The exception is only logged, and the icons are
            // not refreshed in that case.
            try
            {
                // Changing panels makes an earlier result stale, so a completed profile drops back
                // to PathRecorded and has to be simulated again. The recorded paths are kept.
                if (paintDepositionDetails.activeProfile.Status == ProfileStatus.SimulationCompleted)
                    paintDepositionDetails.activeProfile.Status = ProfileStatus.PathRecorded;

                ChangeIconOnStatusChange();
            }
            catch (Exception applicationPanelException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "UpdateStatusOnPanelChange", applicationPanelException.Message.ToString());
            }

        }

        /// <summary>
        /// Every call marks the station as changed, whatever value is passed.
        /// </summary>
        private void SetWindowDirty(bool isDirty)
        {
            try
            {
                // The next station save raises Saving, and stn_Saving then writes the profiles
                // back through SaveProfileDataToStation.
                stn.IsDirty = true;
            }
            catch (Exception windowException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "SetWindowDirty", windowException.Message);
            }
        }

        /// <summary>
        /// Shared by the Add button and the context menu. It creates a new profile, makes it active
        /// and refreshes all tabs.
        /// </summary>
        private void AddProf()
        {
            try
            {
                // The outgoing item is set back to black before the active profile changes,
                // because CurrentNode finds the item by the active profile's name.
                if (paintDepositionDetails.activeProfile != null)
                    CurrentNode.ForeColor = Color.Black;

                // Unchecking this and calling ShowOnWorkpiece removes the old profile's texture
                // from its parts before the active profile changes.
                chkShowOnWorkpiece.Checked = false;
                ShowOnWorkpiece();
                // AddProfile replaces the active profile, so the API is pointed at the new one
                // right after.
                paintDepositionDetails.AddProfile();
                if (_api != null)
                {
                    _api.ActiveProfile = paintDepositionDetails.activeProfile;
                }
                // Clearing the selection fires Profiles_SelectedIndexChanged with no items, and
                // that handler only resets the profile buttons.
                lvwProfiles.SelectedItems.Clear();
                // The check icon given here is overwritten at once with the warning icon, because
                // a new profile has no result.
                var item = new ListViewItem(string.Format("{0}", paintDepositionDetails.activeProfile.ProfileName), CheckIconIndex);
                item.Tag = paintDepositionDetails.activeProfile;
                item.ImageIndex = WarningIconIndex;
                item.EnsureVisible();
                item.ForeColor = Color.Red;
                item.Selected = true;
                // Adding an already selected item can fire Profiles_SelectedIndexChanged. Its
                // profile is already active, so the handler returns without reloading.
                lvwProfiles.Items.Add(item);

                // New profiles need the same status subscription that loaded profiles get in
                // LoadProfilesFromStation.
                paintDepositionDetails.activeProfile.StatusChanged += Profile_StatusChanged;

                // These are the loader calls LoadProfileData makes, run here for the newly created
                // profile. Each one reads the active profile that AddProfile just set.
                LoadRecordedPrograms();
                LoadBrushSpecifications();
                LoadPanels();
                LoadResultsTab();
                ChangeIconOnStatusChange();
                UpdateControls();
                SetWindowDirty(true);
               
            }
            catch (Exception applicationException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "AddProfile_Click", applicationException.Message.ToString());
            }

        }

        /// <summary>
        /// Save the profile data into station
        /// </summary>
        public void SaveProfileDataToStation()
        {
            try
            {
                // Called from stn_Saving and from RightPropertiesTW_VisibleChanged. Failures are
                // logged and swallowed here, so neither caller ever sees the exception.
                paintDepositionDetails.SaveProfileData();
            }
            catch (Exception saveException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "SaveProfileDataToStation", saveException.Message.ToString());
            }

        }

        /// <summary>
        /// Load brush spec and change the date. 
        /// This is used by work object combo box and as well as NodeSprayFan's reset button to reset the date
        /// </summary>
        internal void OnBrushSpecificationChanged()
        {
            try
            {
                // The grid is rebuilt first so the values read below come from fresh rows. With no
                // rows, CurrentRow is null, and the resulting exception is logged.
                LoadBrushSpecifications();
                // When the fan cell holds an empty name, ReadFile skips it, so the parameter grid
                // stays empty after the clear below.
                String currentFileName = dgvBrushSpecification[bsColumn.Index, dgvBrushSpecification.CurrentRow.Index].Value.ToString();
                String controllerName = dgvBrushSpecification[controllerColumn.Index, dgvBrushSpecification.CurrentRow.Index].Value.ToString();
                // The parameter grid is cleared before reading, because ReadFile only appends
                // rows.
                dgvBrushParameters.Rows.Clear();
                ReadFile(currentFileName, controllerName);
                // The row headers are numbered once all rows exist, because ReadFile only adds
                // rows and does not number them.
                AddBrushNumbers();
            }
            catch (Exception brushspecException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "OnBrushSpecificationChanged", brushspecException.Message.ToString());
            }
        }

        /// <summary>
        /// Unsubscribing from events
        /// </summary>
        internal void DeInitalize()
        {
            // The steps run in order inside one try. A throw in any step skips the unsubscriptions
            // after it, and the empty catch logs nothing.
            try
            {
                // ClearSelection reads the active profile's panels, so it runs first, while that
                // profile is still set.
                ClearSelection();
                DeinitializeSelectionEvent();
                // Removing a freshly created delegate works because delegate equality compares the
                // target and the method, so it matches the one added in InitializePTS.
                Simulator.StateChanged -= new EventHandler(Simulator_StateChanged);
                stn.Saving -= new DRAVEVIO.Robotics.RobotStudio.SavingProjectEventHandler(stn_Saving);
                // textSink stays null if no recording or simulation ever started, and then there
                // is no sink subscription to remove.
                if (textSink != null)
                    textSink.ProgramChanged -= TextSink_ProgramChanged;
                ((DRAVEVIO.Robotics.RobotStudio.Environment.Window)UIManager.Instance.rightPropertiesTW).VisibleChanged -= 
                    new EventHandler(RightPropertiesTW_VisibleChanged);
                UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
            }
            catch { }
        }

        /// <summary>
        /// Read the brush file
        /// </summary>
        /// <param name="brushfileName">name of the file</param>
        private void ReadFile(String brushfileName, String controllerName)
        {
            try
            {
                // A null or empty name does nothing, not even a log entry. Callers clear the
                // parameter grid beforehand, so it is simply left empty.
                if (!String.IsNullOrEmpty(brushfileName))
                {
                    // The CSV is generated first, and the path attribute is written, before the
                    // file is opened, so the file exists to be read.
                    Helper.CreateSprayFanFile(brushfileName);
                    paintDepositionDetails.WritePathInfoAttribute(brushfileName);
                    // The path is the spray pattern directory, a backslash, the name and ".csv"; a
                    // brush named FanA is read as FanA.csv in that folder. FileMode.Open throws
                    // when the file is missing, and the outer catch logs it.
                    FileStream fs = new FileStream(AppConfiguration.SprayPatternsStationNameDirectory + "\\" + brushfileName + ".csv", FileMode.Open, FileAccess.Read);
                    // Disposing the reader also closes fs, so the file is released when this block
                    // ends, whether the loop finishes or the inner catch runs.
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        try
                        {
                            String line = sr.ReadLine();
                            // count numbers every non-blank line, whether or not it became a row,
                            // so the 999-row limit is counted against the file's content lines.
                            int count = 0;
                            while (line != null)
                            {
                                // Blank lines are skipped and do not count toward the row limit.
                                if (line != "")
                                {
                                    // Only the first three fields are used, so a line with more
                                    // fields loses the extra ones. Example: "10,20,150,x" becomes
                                    // a row 10, 20, 150.
                                    String[] arr = line.Split(',');
                                    // At most 999 non-blank lines become rows; the remaining lines
                                    // are read but not shown.
                                    if (count + 1 <= 999)
                                    {
                                        // Each line is read as width, length, then an integer
                                        // spray distance. A short line or a non-integer third
                                        // field throws, which stops reading and keeps the rows
                                        // added so far.
                                        dgvBrushParameters.Rows.Add(arr[0].ToString(), arr[1].ToString(), Convert.ToInt32(arr[2]));
                                    }
                                    count++;
                                }
                                line = sr.ReadLine();
                            }
                        }
                        catch
                        {
                            sr.Close();
                            fs.Close();
                        }
                    }

                    // Every row is deselected so that no parameter row looks chosen. The guard
                    // only skips the loop when the grid is empty.
                    if (dgvBrushParameters.Rows.Count > 0)
                    {
                        foreach (DataGridViewRow row in dgvBrushParameters.Rows)
                        {
                            // Rows start out unselected.
                            row.Selected = false;
                        }
                    }

                    // The generated spray fan files are deleted again, unless the spray fan view
                    // document is open and still using them.
                    if (!UIManager.Instance.DocumentService.IsDocumentOpen("RBN_VIEW_SPRAY_FAN"))
                    {
                        Helper.DeleteSprayFanFilesAndFolder();
                    }
                }
            }
            catch (Exception applicationException)
            {
                // Logged under the localised brush specification label, with the method name put
                // in front of the message.
                Helper.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "ReadFile : " + applicationException.Message);
            }
        }

        /// <summary>
        /// Populate the row numbers to the Brush dataview
        /// </summary>
        private void AddBrushNumbers()
        {
            try
            {
                // Numbers start at 1 and follow grid order, so three rows get the headers 1, 2 and
                // 3.
                int rowNumber = 1;
                foreach (DataGridViewRow row in dgvBrushParameters.Rows)
                {
                    if (rowNumber <= dgvBrushParameters.Rows.Count)
                    {
                        row.HeaderCell.Value = rowNumber.ToString();
                        rowNumber++;
                    }
                }
            }
            catch (Exception addException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "AddBrushNumbers : " + addException.Message);
            }
        }
        /// <summary>
        /// Load recorded programs (list of executed job pairs ) in Record path tab from profile object
        /// </summary>
        private void LoadRecordedPrograms()
        {
            // The grid is cleared even when no profile is active, so it shows nothing in that
            // case.
            dgvRecordedPrograms.Rows.Clear();
            if (paintDepositionDetails.activeProfile != null)
            {
                foreach (var map in paintDepositionDetails.activeProfile.ControllerProgramsBrushMap)
                {
                    //if no programs were recorded on particular controller, we'll not show them in the list of controllers
                    if(map.RecordedPrograms.Count > 0)
                    {
                        // Rows.Add returns the new row's index, which is used to fill the program
                        // column of that same row.
                        int index = dgvRecordedPrograms.Rows.Add(map.ControllerName);
                        dgvRecordedPrograms[cJobs.Index, index].Value = map.GetConcatenatedProgramNames(paintDepositionDetails.activeProfile.IsJobQueueExection);
                    }
                }
            }
            // The selection is cleared so that no row appears chosen after a reload.
            dgvRecordedPrograms.ClearSelection();
        }

        /// <summary>
        /// Load brush specifications for each controller
        /// </summary>
        private void LoadBrushSpecifications()
        {
            if (paintDepositionDetails.activeProfile == null)
                return;

            // index follows the grid row added in this iteration. One row is added per map, so
            // index equals the map's position in the list.
            int index = 0;
            dgvBrushSpecification.Rows.Clear();
            RsIrc5Controller irc5 = null;
            foreach (var brushMap in paintDepositionDetails.activeProfile.ControllerProgramsBrushMap)
            {
                // Adding a single value fills only the first column, the controller name. The fan
                // cell is set further down.
                dgvBrushSpecification.Rows.Add(brushMap.ControllerName);
                stn.Irc5Controllers.TryGetIrc5Controller(brushMap.ControllerName, out irc5);
              
                // The same option list is offered for every controller.
                List<string> optionlist = new List<string>();
                //Collect all the brushes used by the robot based on BrushBed
                optionlist = paintDepositionDetails.GetBrushSpecs();                
                // An option is added only if it is missing, so a name never appears twice in one
                // cell's list, even if GetBrushSpecs returns it twice.
                foreach (String option in optionlist)
                {
                    comboBoxCell = ((DataGridViewComboBoxCell)dgvBrushSpecification[bsColumn.Index, index]);
                    if (!comboBoxCell.Items.Contains(option))
                        comboBoxCell.Items.Add(option);
                }
                // If a stored brush is no longer among the available fans, its name is cleared.
                // Any completed result then drops back to PathRecorded, because it was produced
                // with that fan.
                if (!String.IsNullOrEmpty(brushMap.BrushName))
                {
                    if (!optionlist.Contains(brushMap.BrushName))
                    {
                        // Example: a map storing FanB when the options are FanA and FanC is reset
                        // to empty. RunSimulation_Click then reports a missing brush specification
                        // until a fan is chosen.
                        brushMap.BrushName = string.Empty;
                        if (paintDepositionDetails.activeProfile.Status == ProfileStatus.SimulationCompleted)
                        {
                            paintDepositionDetails.activeProfile.Status = ProfileStatus.PathRecorded;
                            ChangeIconOnStatusChange();
                            UpdateControls();
                        }
                    }
                }
                dgvBrushSpecification[bsColumn.Index, index].Value = brushMap.BrushName;
                // The row's Tag holds the map object, so Brush_SelectionChangeCommitted can write
                // the chosen fan straight back into the profile.
                dgvBrushSpecification.Rows[index].Tag = brushMap;
                index++;
            }
            if (dgvBrushSpecification.Rows.Count > 0)
                dgvBrushSpecification.Rows[0].Selected = true;
           
        }

        /// <summary>
        /// Load the panels in panel selection tab and also in result tab
        /// </summary>
        private void LoadPanels()
        {
            if (paintDepositionDetails.activeProfile == null)
                return;

            // The selected grid is rebuilt in the order the profile stores its panels. Each row is
            // tagged with its WorkpiecePanelPair, so the move buttons act on the object rather
            // than on cell text.
            dgvSelectedPanels.Rows.Clear();
            paintDepositionDetails.activeProfile.SelectedPanels.ForEach(panel =>
            {
                var index = dgvSelectedPanels.Rows.Add(panel.WorkpieceName, panel.PanelName);
                dgvSelectedPanels.Rows[index].Tag = panel;
            });

            dgvAvailablePanels.Rows.Clear();
            // A panel counts as selected when both the workpiece unique ID and the panel name
            // match. Workpiece names alone are not compared.
            paintDepositionDetails.lstAllPanels.Where(item => !paintDepositionDetails.activeProfile.SelectedPanels.Exists(
                    panel => panel.WorkpieceUniqueID == item.WorkpieceUniqueID && panel.PanelName == item.PanelName)).ToList().ForEach(
                panel =>
                {
                    // Rows are added only when the grid has columns, because DataGridView.Rows.Add
                    // with values throws when it has none.
                    if (dgvAvailablePanels.ColumnCount > 0)
                    {
                        var index = dgvAvailablePanels.Rows.Add(panel.WorkpieceName, panel.PanelName);
                        dgvAvailablePanels.Rows[index].Tag = panel;
                    }
                });


            // Both selections are cleared before row 0 is chosen below, so at most one row is
            // highlighted across the two grids.
            dgvAvailablePanels.ClearSelection();
            dgvSelectedPanels.ClearSelection();

            tpgSelectPanels.ImageIndex = paintDepositionDetails.activeProfile.SelectedPanels.Count > 0 ? CheckIconIndex : WarningIconIndex;

            // The first row is highlighted in the graphics, preferring the selected list over the
            // available one.
            if (dgvSelectedPanels.Rows.Count > 0)
            {
                dgvSelectedPanels.Rows[0].Selected = true;
                WorkpiecePanelPair selectedPanel = dgvSelectedPanels.Rows[0].Tag as WorkpiecePanelPair;
                if (selectedPanel != null)
                {
                    // The workpiece comes from the row's tag, while the panel name is read back
                    // from the grid cell.
                    paintDepositionDetails.HighlightPanelInGraphics(selectedPanel.WorkpieceUniqueID, dgvSelectedPanels[cSelectedPanels.Index, 0].Value.ToString());
                }
            }
            else if (dgvAvailablePanels.Rows.Count > 0)
            {
                dgvAvailablePanels.Rows[0].Selected = true;
                WorkpiecePanelPair selectedPanel = dgvAvailablePanels.Rows[0].Tag as WorkpiecePanelPair;
                if (selectedPanel != null)
                {
                    paintDepositionDetails.HighlightPanelInGraphics(selectedPanel.WorkpieceUniqueID, dgvAvailablePanels[cAvailablePanels.Index, 0].Value.ToString());
                }
            }
            // Each move button is enabled only when its source list has rows.
            btnMoveAllLeft.Enabled = btnMoveLeft.Enabled = (dgvSelectedPanels.RowCount > 0);
            btnMoveAllRight.Enabled = btnMoveRight.Enabled = (dgvAvailablePanels.RowCount > 0);
        }
        #region Profiles
        /// <summary>
        /// This runs only after the user confirms. Every profile with the active profile's name is
        /// removed, and the first remaining profile becomes active.
        /// </summary>
        private void DeleteProfile(string profileName)
        {
            // Button2 makes No the default answer, so pressing Enter cancels the deletion.
            if ((MessageBox.Show("Are you sure to delete " + profileName + " permanently?",
                "Delete Profile", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
            {

                // The removal matches on the active profile's name rather than the profileName
                // argument. Both callers pass that same name, so the two agree.
                profileCollection.Profiles.RemoveAll(item => item.ProfileName == paintDepositionDetails.activeProfile.ProfileName);
                // The list item must be removed while the deleted profile is still active, because
                // CurrentNode matches by that name.
                lvwProfiles.Items.Remove(CurrentNode);
                // When profiles remain, the first one in collection order becomes active, not the
                // neighbour of the deleted item.
                if (profileCollection.Profiles.Count > 0)
                {
                    LoadProfileData(profileCollection.Profiles[0]);
                }
                else
                {
                    // No profiles 
                    dgvRecordedPrograms.Rows.Clear();
                    dgvSelectedPanels.Rows.Clear();
                    dgvAvailablePanels.Rows.Clear();
                    dgvBrushSpecification.Rows.Clear();
                    // A resource manager is created here only to read the designer's picture box
                    // image back out of the resources.
                    ComponentResourceManager resources = new ComponentResourceManager(typeof(PaintDeposition));
                    // Restores the image set in the designer resources, because there is no
                    // profile to show.
                    picPaintDeposition.Image = ((System.Drawing.Image)(resources.GetObject("picPaintDeposition.Image")));
                    // LoadProfileData(null) clears the active profile and disables the steps.
                    LoadProfileData(null);
                }
                SetWindowDirty(true);
            }
        }
        #endregion
        /// <summary>
        /// Opens the spray fan editor in the right tool window. A null fan does nothing.
        /// </summary>
        private void EditBrush(NodeSprayFan sprayfan)
        {
            try
            {

                if (sprayfan != null)
                {
                    // Each call builds a new details control and host, with the host sized from
                    // the details control, and replaces both fields.
                    sprayfandetails = new UCSprayFanDetails(sprayfan);
                    sprayfanhost = new UcSprayFanHost(sprayfandetails, ResManager.GetString("MSG_SPRAY_FANS"), new System.Windows.Size(sprayfandetails.Width, sprayfandetails.Height));
                    UIManager.Instance.ShowUCIntoRightTW(sprayfanhost);
                }

            }
            catch (Exception editException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "btnEdit_Click", editException.Message.ToString());
            }
        }
        /// <summary>
        /// Removes the texture from the selected panels' parts, greys them and drops them from the
        /// graphics selection.
        /// </summary>
        public void ClearSelection()
        {
            Project project = Project.ActiveProject;
            // The parts come from the active profile's selected panels, so this must run before
            // the active profile changes.
            IList<ProjectObject> selection = paintDepositionDetails.GetPartsFromSelectedPanels();

            if (selection != null)
            {
                // The texture is removed before the parts are recoloured.
                RemoveTexture(selection);

                foreach (Part part in selection)
                {
                    // Each part is set to gray and removed from the graphics selection. The
                    // foreach cast to Part throws if a returned object is some other kind.
                    part.Color = Color.Gray;
                    Selection.SelectedObjects.Remove(part);
                }
            }
        }

        /// <summary>
        /// Empties the whole graphics selection, not only the parts this panel selected.
        /// </summary>
        internal void DeinitializeSelectionEvent()
        {
            Selection.SelectedObjects.Clear();
        }

        /// <summary>
        /// A null or empty list is skipped, so MapImageToRS is called only when there are parts to
        /// clear.
        /// </summary>
        public void RemoveTexture(IList<ProjectObject> selectedParts)
        {
            if (selectedParts != null && selectedParts.Count > 0)
                TextureMapping.MapImageToRS(null, selectedParts);
        }

        #region EventHandlers      
        /// <summary>
        /// Runs on every station save while subscribed. Errors go to Helper.ErrorLog instead of the
        /// output log used elsewhere.
        /// </summary>
        private void stn_Saving(object sender, SavingProjectEventArgs e)
        {
            try
            {
                // This check is always true inside an instance method, so the save always runs.
                if (this != null)
                {
                    SaveProfileDataToStation();
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Closing the right tool window saves the profiles and then unhooks the events, in that
        /// order. Saving first means edits are not lost before teardown.
        /// </summary>
        private void RightPropertiesTW_VisibleChanged(object sender, EventArgs e)
        {
            // Only the change to hidden does anything. Becoming visible again does nothing, and
            // the events removed by DeInitalize are not added back.
            if (!((DRAVEVIO.Robotics.RobotStudio.Environment.Window)UIManager.Instance.rightPropertiesTW).Visible)
            {
                // The static reference on TabPaintingPP gates both steps, so while it is null,
                // hiding the window neither saves nor unhooks.
                if (TabPaintingPP.paintdeposition != null)
                {
                    SaveProfileDataToStation();
                    DeInitalize();
                }
            }
        }

        /// <summary>
        /// Handles the event when theme is changed. 
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">EventArgs.</param>
        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            // These are the same three colour assignments as in the constructor, applied with the
            // new theme's colour.
            this.BackColor = UIHelper.GetBackGroundColor();
            tabSteps.BackColor = UIHelper.GetBackGroundColor();
            foreach (TabPage page in tabSteps.TabPages)
                page.BackColor = UIHelper.GetBackGroundColor();
        }

        /// <summary>
        /// Bound to every profile's StatusChanged. It refreshes the icons for the active profile
        /// only.
        /// </summary>
        private void Profile_StatusChanged()
        {
            ChangeIconOnStatusChange();
        }
        /// <summary>
        /// Fired by the combo box editing control in the brush grid. It stores the chosen fan on
        /// the row's controller map, reloads its parameters and invalidates any completed result.
        /// </summary>
        private void Brush_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // EditedFormattedValue is used because the cell value is not committed yet when
                // this event fires.
                var selectedItem = (dgvBrushSpecification[dgvBrushSpecification.CurrentCell.ColumnIndex, dgvBrushSpecification.CurrentCell.RowIndex] as DataGridViewComboBoxCell).EditedFormattedValue;
                // A null edited value means no item was chosen, and nothing changes.
                if (selectedItem != null)
                {
                    // LoadBrushSpecifications put the controller's map in this row's Tag.
                    ControllerProgramsBrushMap brushMap = dgvBrushSpecification.Rows[dgvBrushSpecification.CurrentCell.RowIndex].Tag as ControllerProgramsBrushMap;
                    brushMap.BrushName = selectedItem.ToString();
                    dgvBrushParameters.Rows.Clear();
                    String currentFileName = brushMap.BrushName + ".csv";
                    // ReadFile gets the bare fan name and adds the .csv extension itself.
                    ReadFile(brushMap.BrushName, brushMap.ControllerName);
                    AddBrushNumbers();
                    // Choosing another fan makes a finished result stale, just as
                    // LoadBrushSpecifications does when a stored fan disappears.
                    if (paintDepositionDetails.activeProfile.Status == ProfileStatus.SimulationCompleted)
                    {
                        paintDepositionDetails.activeProfile.Status = ProfileStatus.PathRecorded;
                        ChangeIconOnStatusChange();
                    }
                    SetWindowDirty(true);
                }
            }
            catch (Exception brushException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "Brush_SelectionChangeCommitted", brushException.Message.ToString());
            }
        }

        /// <summary>
        /// Adds each program reported during recording to its controller's map. A map is created
        /// for a controller seen for the first time.
        /// </summary>
        private void TextSink_ProgramChanged(string controllerName, string programName)
        {
            try
            {
                // Repeated events for the same controller and program are ignored. Only the
                // consecutive repeat is caught, so a program that runs again later is recorded
                // again.
                if ((programName == lastRecordedProgram && controllerName == lastRecordedController))
                    return;

                // In job queue mode the first character is replaced with "Program". For example,
                // "J12" is shown as "Program12". The raw name is still the one stored.
                var current = paintDepositionDetails.activeProfile.IsJobQueueExection
                    ? string.Format("Program{0}", programName.Substring(1))
                    : programName;
                txtCurrentRecording.Text = current;
                UpdateStatusMessage(string.Format("Recording Path... Current Recording : {0}", current));
                // The controller's map is found by name. If several maps share a name, the first
                // one is used.
                ControllerProgramsBrushMap controllerbrushMap = paintDepositionDetails.activeProfile.ControllerProgramsBrushMap
                    .Where(item => item.ControllerName == controllerName).FirstOrDefault();
                if (controllerbrushMap == null)
                {
                    controllerbrushMap = new ControllerProgramsBrushMap();
                    controllerbrushMap.ControllerName = controllerName;
                    paintDepositionDetails.activeProfile.ControllerProgramsBrushMap.Add(controllerbrushMap);

                }

                // Programs are added in arrival order. A controller that runs A, B, then A again
                // records all three, since only back-to-back repeats are filtered.
                controllerbrushMap.RecordedPrograms.Add(programName);
                // The repeat filter is updated only after a successful add, so an event that threw
                // is not treated as a repeat.
                lastRecordedProgram = programName;
                lastRecordedController = controllerName;
            }
            catch (Exception programException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "TextSink_ProgramChanged", programException.Message.ToString());
            }
        }


        /// <summary>
        /// Keeps the recording button in step with the simulator. A stop while the sink exists ends
        /// the recording, and a start from elsewhere begins one.
        /// </summary>
        private void Simulator_StateChanged(object sender, EventArgs e)
        {
            try
            {
                if (Simulator.State == SimulationState.Stopped && textSink != null)
                {
                    // Setting the tag to "Stop" forces StartRecording_Click into its stop branch,
                    // even if the button is already showing Stop.
                    btnStartRecording.Tag = "Stop";
                    StartRecording_Click(null, new EventArgs());
                }
                // Because the start branch sets the tag to "Stop" before StartAsync, the Running
                // event that follows does not start a second recording.
                if (Simulator.State == SimulationState.Running && btnStartRecording.Tag.ToString() == "Start")
                {
                    StartRecording_Click(null, new EventArgs());
                }
            }
            catch (Exception simulatorException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "Simulator_StateChanged", simulatorException.Message);
            }
        }

        /// <summary>
        /// Event handler for record path. To re-record controller names and program names.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">EventArgs.</param>
        private void StartRecording_Click(object sender, EventArgs e)
        {
            try
            {
                if (_api == null)
                {
                    // The API keeps the profile that was active when it was created, until a
                    // profile switch reassigns it.
                    _api = new PTSAPI(paintDepositionDetails.activeProfile, profileCollection.PaintViewParameters);
                }
                // The button's Tag, not its text, picks the branch. It holds "Start" or "Stop" and
                // is set in each branch below, in the catch, and by Simulator_StateChanged.
                if (btnStartRecording.Tag.ToString() == "Start")
                {
                    _api.SubscribeToControllers();             
                    // The text sink reports program changes during the run. IsRecordingSuccess is
                    // reset so that an interrupted run reads as a failure.
                    textSink = Simulator.DataRecorder.Sinks["RsPaintTextSink"] as DataRecorderTextSink;
                    // Removing before adding keeps exactly one subscription when recording is
                    // started several times on the same sink.
                    textSink.ProgramChanged -= TextSink_ProgramChanged;
                    textSink.ProgramChanged += TextSink_ProgramChanged;
                    textSink.IsRecordingSuccess = false;
                    UpdateStatusMessage("Initializing...");

                    // Resetting the repeat filter lets the first program of this run be recorded,
                    // even if it matches the last program of the previous run.
                    lastRecordedController = string.Empty; lastRecordedProgram = string.Empty;
                    dgvRecordedPrograms.Rows.Clear();
                    // Earlier recordings are cleared and the status is reset before the run, so a
                    // failed recording leaves no stale paths.
                    paintDepositionDetails.activeProfile.ControllerProgramsBrushMap.ForEach(item => item.RecordedPrograms.Clear());
                    
                    paintDepositionDetails.activeProfile.Status = ProfileStatus.NoPathRecorded;

                    ChangeIconOnStatusChange();
                    UpdateControls();

                    CommandBarButton btnSimulationPlay = CommandBarButton.FromID("SimulationPlay");
                    btnStartRecording.Text = "Stop Recording";
                    btnStartRecording.Tag = "Stop";
                    btnStartRecording.Image = Resources.Record_Stop;
                    // The source selection, the recorded list and the clear button stay disabled
                    // until the stop branch or the catch turns them back on.
                    groupRecordedProrgams.Enabled = false; groupSimulationSource.Enabled = false;
                    btnClearRecordings.Enabled = false;

                    // If the simulation is already running, for example when it was started
                    // elsewhere and brought us here, it is not started again.
                    if (Simulator.State != SimulationState.Running)
                        Simulator.StartAsync();
                }
                else
                {
                    // StopAsync returns before the stop completes. The Stopped state event then
                    // calls back in, and that call checks the result.
                    if (Simulator.State == SimulationState.Running)
                        Simulator.StopAsync();

                    // Can happen when simlation is force stopped or exception occurs during simulation
                    if (!textSink.IsRecordingSuccess && Simulator.State == SimulationState.Stopped)
                    {
                        txtCurrentRecording.Text = string.Empty;
                        MessageBox.Show("Error while recording path.", "Painting Powerpac", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        UpdateStatusMessage("Path Recording Failed.");
                    }
                    else if (textSink.IsRecordingSuccess)
                    {
                        // The grid is reloaded from the maps that TextSink_ProgramChanged filled
                        // during the run.
                        LoadRecordedPrograms();
                        txtCurrentRecording.Text = string.Empty;
                        // Success with no programs captured still leaves NoPathRecorded, which
                        // keeps Run Simulation disabled.
                        if ((paintDepositionDetails.activeProfile.ControllerProgramsBrushMap.Exists(item => item.RecordedPrograms.Count() > 0)))
                            paintDepositionDetails.activeProfile.Status = ProfileStatus.PathRecorded;
                        else
                            paintDepositionDetails.activeProfile.Status = ProfileStatus.NoPathRecorded;

                        UpdateStatusMessage("Paths recorded successfully.");
                    }


                    // When the user stops a running simulation, the state may still be Running
                    // here, so neither branch above matches and only the reset below happens. The
                    // later Stopped event then comes back in with Tag "Stop" and reports the
                    // result.
                    btnStartRecording.Text = "Start Recording";
                    btnStartRecording.Tag = "Start";
                    btnStartRecording.Image = Resources.Record_Start;
                    groupRecordedProrgams.Enabled = true; groupSimulationSource.Enabled = true;
                    btnClearRecordings.Enabled = true;
                }
                // This runs after both branches, so the icons and enable states follow the status
                // set above.
                ChangeIconOnStatusChange();
                UpdateControls();
                SetWindowDirty(true);
            }
            catch (Exception recordException)
            {
                // On any exception the button goes back to Start and the recording groups are
                // re-enabled.
                txtCurrentRecording.Text = string.Empty;
                MessageBox.Show("Error while recording path.", "Painting Powerpac", MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdateStatusMessage("Path Recording Failed.");
                btnStartRecording.Text = "Start Recording";
                btnStartRecording.Tag = "Start";
                btnStartRecording.Image = Resources.Record_Start;
                groupRecordedProrgams.Enabled = true;
                groupSimulationSource.Enabled = true;
                btnClearRecordings.Enabled = true;
                Helper.OutputLog(LogMessageSeverity.Error, "StartRecording_Click", recordException.Message.ToString());
            }
        }

        /// <summary>
        /// Checks the preconditions in order: recorded path, at least one panel, a brush for every
        /// controller, and parts in the panels. It then runs the deposition, maps the image and
        /// switches to Results.
        /// </summary>
        private void RunSimulation_Click(object sender, EventArgs e)
        {
            try
            {
                if (paintDepositionDetails.activeProfile.Status == ProfileStatus.NoPathRecorded)
                {
                    MessageBox.Show("No paths recorded. Please record path and try again.",
                        "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The null check covers a profile without a panel list, and either case stops
                // before any API work.
                if (paintDepositionDetails.activeProfile.SelectedPanels == null || paintDepositionDetails.activeProfile.SelectedPanels.Count == 0)
                {
                    MessageBox.Show("No Panels have been selected to start simulation. Please Select one or more panels. ",
                        "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;

                }
                // An empty map list fails too. There must be at least one controller map, and
                // every map needs a fan name.
                if (paintDepositionDetails.activeProfile.ControllerProgramsBrushMap.Count == 0 ||
                    paintDepositionDetails.activeProfile.ControllerProgramsBrushMap.Exists(item => String.IsNullOrEmpty(item.BrushName)))
                {
                    MessageBox.Show("Brush Specification not specified. Please select a brush specification for each controller. ",
                        "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                IList<ProjectObject> selectedParts = paintDepositionDetails.GetPartsFromSelectedPanels();
                // A null part list passes this check; only an empty list is rejected.
                if (selectedParts != null && selectedParts.Count == 0)
                {
                    MessageBox.Show("No Parts in selected panel(s). Please select panel which has atleast one part in it.",
                        "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                UpdateStatusMessage("Running simulation...");
                btnRunSimulation.Enabled = false;

                // A simulation without an earlier recording creates the API and hooks the sink
                // here.
                if (_api == null)
                {
                    _api = new PTSAPI(paintDepositionDetails.activeProfile, profileCollection.PaintViewParameters);
                    _api.SubscribeToControllers();

                    // Assigning textSink here means a later Stopped event from the simulator takes
                    // the recording stop path in Simulator_StateChanged.
                    textSink = Simulator.DataRecorder.Sinks["RsPaintTextSink"] as DataRecorderTextSink;
                    textSink.ProgramChanged += TextSink_ProgramChanged;
                }
                // These numbers are passed to the deposition API as they are, and this code gives
                // them no further meaning.
                _api.Da.SetData(0.1f, selectedParts);
                _api.Da.SetPhysicsEngineParameters(1f, 1f, -5f, 0.001f, 0.001f, _api.Da.UnitLength * 1f, 0f);

                _api.Da.SetSprayPattern(0f, 0f, null);
                // Simulate runs before the status changes, so if it throws, the profile keeps its
                // old status and the catch reports the failure.
                _api.Simulate();

                // Map the image on workpiece in the viewport
                ShowOnWorkpiece();

                //Fill necessary data on the activeProfile
                paintDepositionDetails.activeProfile.Status = ProfileStatus.SimulationCompleted;
                // The completion time is local time. It is shown below and shown again by
                // LoadResultsTab when the profile is reloaded.
                paintDepositionDetails.activeProfile.DateTime = DateTime.Now;

                //Load generated image in results tab
                if (File.Exists(paintDepositionDetails.activeProfile.ImageFilePath))
                {
                        // If no image file exists, the picture box keeps what it showed before the
                        // run.
                        picPaintDeposition.Load(paintDepositionDetails.activeProfile.ImageFilePath);
                }

                lblExecutedDate.Text = paintDepositionDetails.activeProfile.DateTime.ToString();
                // This builds the same label text as LoadResultsTab: one fan name per map, joined
                // with commas.
                List<String> brushSpecList = paintDepositionDetails.activeProfile.ControllerProgramsBrushMap.Select(item => item.BrushName).ToList();
                lblBrushspecValue.Text = string.Join(",", brushSpecList);
                // Switching tabs fires TabSteps_SelectedIndexChanged, which clears the status
                // label. The success message is therefore written after this line, or it would be
                // wiped.
                tabSteps.SelectedTab = tpgResults;
                UpdateStatusMessage("Simulation Completed Successfully.");
                SetWindowDirty(true);
            }
            catch (Exception simulationException)
            {
                UpdateStatusMessage("Simulation failed.");
                Helper.OutputLog(LogMessageSeverity.Error, "RunSimulation_Click", simulationException.Message.ToString());
            }
            finally
            {
                // This always runs, so the button is re-enabled even after a failed run.
                UpdateControls();
                ChangeIconOnStatusChange();
                // This is set after UpdateControls, so the button ends enabled even for a profile
                // that has no recorded path.
                btnRunSimulation.Enabled = true;

            }

        }

        /// <summary>
        /// A thin wrapper, because AddProf logs its own errors.
        /// </summary>
        private void AddProfile_Click(object sender, EventArgs e)
        {
            AddProf();
        }

        private void DeleteProfile_Click(object sender, EventArgs e)
        {
            try
            {

                // Only reachable when no profile is active, because the step controls are disabled
                // then.
                if (paintDepositionDetails.activeProfile == null)
                {
                    MessageBox.Show("Please select a profile to delete.", "Painting Powerpac",
                        MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    return;
                }
                // Errors from DeleteProfile are logged here, since it has no try block of its own.
                DeleteProfile(paintDepositionDetails.activeProfile.ProfileName);

            }
            catch (Exception deleteProfileException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "DeleteProfile_Click", deleteProfileException.Message.ToString());
            }

        }

        private void Next_Click(object sender, EventArgs e)
        {
            try
            {
                // On the last tab the index goes out of range. The exception is caught and logged,
                // and the selected tab stays the same.
                tabSteps.SelectedTab = tabSteps.TabPages[tabSteps.SelectedIndex + 1];
                UpdateNavigationButtons();
            }
            catch (Exception nextException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "Next_Click", nextException.Message.ToString());
            }

        }

        private void Back_Click(object sender, EventArgs e)
        {
            try
            {
                // On the first tab the index is -1, so TabPages throws. The exception is logged,
                // and the selected tab stays the same.
                tabSteps.SelectedTab = tabSteps.TabPages[tabSteps.SelectedIndex - 1];
                UpdateNavigationButtons();
            }
            catch (Exception backException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "Back_Click", backException.Message.ToString());
            }

        }

        private void Edit_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the job queue editor or the simulation setup, depending on how the profile
                // executes.
                if (paintDepositionDetails.activeProfile.IsJobQueueExection)
                {
                    // Each branch looks up a host command by its ID and executes it.
                    CommandBarButton btnSimulationJobQueue = CommandBarButton.FromID("Rbn_JobQueue_ID");
                    btnSimulationJobQueue.Execute();
                }
                else
                {
                    CommandBarButton btnSimulationSetup = CommandBarButton.FromID("SimulationSetup");
                    btnSimulationSetup.Execute();
                }
            }
            catch (Exception editException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "Edit_Click", editException.Message.ToString());
            }
        }


        /// <summary>
        /// On clear recording, we are clearing profile objects recorded paths and resetting the profile status
        /// </summary>
        private void ClearRecordings_Click(object sender, EventArgs e)
        {
            try
            {
                // The user is asked to confirm only when a result exists. Otherwise the recordings
                // are cleared straight away.
                if (paintDepositionDetails.activeProfile.Status == ProfileStatus.SimulationCompleted)
                {
                    if (MessageBox.Show("All Recorded programs will be cleared along with the simulation results. Do you want to continue?",
                        "Painting Powerpac",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        return;
                }

                // The maps are kept and only their program lists are emptied, so the chosen fans
                // survive a clear.
                dgvRecordedPrograms.Rows.Clear();
                paintDepositionDetails.activeProfile.ControllerProgramsBrushMap.ForEach(item =>
                    {
                        item.RecordedPrograms.Clear();
                    });

                // The status goes back to NoPathRecorded, and UpdateControls then disables Run
                // Simulation.
                paintDepositionDetails.activeProfile.Status = ProfileStatus.NoPathRecorded;
                ChangeIconOnStatusChange();
                UpdateControls();
                SetWindowDirty(true);
            }
            catch (Exception clearException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "ClearRecordings_Click", clearException.Message.ToString());
            }
        }

        /// <summary>
        /// Changing the list selection switches the active profile. Reselecting the active profile,
        /// or clearing the selection, does not reload anything.
        /// </summary>
        private void Profiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // MultiSelect is off in the designer, so the count is 0 or 1 and no other case is
                // needed.
                switch (lvwProfiles.SelectedItems.Count)
                {
                    case 0:
                        btnAddProfile.Enabled = true;
                        btnDeleteProfile.Enabled = false;
                        btnCopyProfile.Enabled = false;
                      break;
                    case 1:

                        btnAddProfile.Enabled = true;                       
                        btnDeleteProfile.Enabled = true;
                        btnCopyProfile.Enabled = true;
                        break;
                }

                // The Tag cast relies on every item holding a Profile, which is true for each item
                // this class adds.
                if (lvwProfiles.SelectedItems.Count == 0 ||
                    (paintDepositionDetails.activeProfile != null && paintDepositionDetails.activeProfile.ProfileName.Equals((lvwProfiles.SelectedItems[0].Tag as Profile).ProfileName)))
                    return;
                // Call for previous selected profile
                if (paintDepositionDetails.activeProfile != null)
                {
                    // The texture is removed from the outgoing profile's parts before it stops
                    // being active.
                    IList<ProjectObject> selectedParts = paintDepositionDetails.GetPartsFromSelectedPanels();
                    if (selectedParts != null)
                    {
                        TextureMapping.MapImageToRS(null, selectedParts);
                    }
                }
                // The old item is found before LoadProfileData changes the active profile, because
                // CurrentNode matches by the active name.
                ListViewItem node = CurrentNode;
                if (node != null)
                    node.ForeColor = Color.Black;

                LoadProfileData(lvwProfiles.SelectedItems[0].Tag as Profile);

                // ReadFile appends rows, so the parameters of every controller's brush end up
                // together in one grid.
                dgvBrushParameters.Rows.Clear();
                // Example: two controllers using FanA and FanB list FanA's rows followed by
                // FanB's. The row headers stay unnumbered, because AddBrushNumbers is not called
                // here.
                foreach (ControllerProgramsBrushMap map in paintDepositionDetails.activeProfile.ControllerProgramsBrushMap)
                {
                    if (map != null)
                    {
                        ReadFile(map.BrushName, map.ControllerName);
                    }
                }
                // Switching profiles marks the station dirty, so the new LastSelectedProfileName
                // is written on the next save.
                SetWindowDirty(true);
            }
            catch (Exception selectedException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "Profiles_SelectedIndexChanged", selectedException.Message.ToString());
            }
        }

        private void BrushSpecification_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // Only combo box editors are wired up. Editing controls from other columns are
                // ignored.
                ComboBox comboBoxSelection = e.Control as ComboBox;
                if (comboBoxSelection != null)
                {
                    // The editing combo box is reused between edits, so the handler is removed
                    // before it is added. This keeps exactly one subscription.
                    comboBoxSelection.SelectionChangeCommitted -= new EventHandler(Brush_SelectionChangeCommitted);

                    comboBoxSelection.SelectionChangeCommitted += new EventHandler(Brush_SelectionChangeCommitted);
                }
            }
            catch (Exception specException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "BrushSpecification_EditingControlShowing", specException.Message.ToString());
            }
        }

        /// <summary>
        /// Clones the active profile under the next free numbered name and makes the clone active.
        /// </summary>
        private void CopyProfile_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvwProfiles.SelectedItems.Count == 0)
                {
                    MessageBox.Show("Please select a profile to copy.", "Painting Powerpac", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
                // The clone is renamed below before it is added to the collection.
                Profile copiedProfile = paintDepositionDetails.activeProfile.CloneProfile();

                List<String> nextprofileNames = profileCollection.Profiles.Select(profile => profile.ProfileName).ToList();
                // Only names starting with "<active>_" are considered, and the highest numeric
                // suffix plus one is used. For example, with "P_1" and "P_3" the copy of "P"
                // becomes "P_4". If no suffix is numeric, it becomes "P_1".
                nextprofileNames = nextprofileNames.Where(name => name.StartsWith(paintDepositionDetails.activeProfile.ProfileName + "_")).ToList();
                if (nextprofileNames.Count == 0)
                {
                    copiedProfile.ProfileName = string.Format("{0}_1", paintDepositionDetails.activeProfile.ProfileName);
                }
                else
                {
                    int number;
                    int indexNumber = 0;
                    foreach (string name in nextprofileNames)
                    {
                        // Only the text after the last underscore is parsed. "P_x_2" counts as 2,
                        // and "P_x" is skipped.
                        if (int.TryParse(name.Split('_').Last(), out number))
                        {
                            if (number > indexNumber)
                                indexNumber = number;
                        }
                    }
                    indexNumber++;
                    copiedProfile.ProfileName = string.Format("{0}_{1}", paintDepositionDetails.activeProfile.ProfileName,
                        indexNumber.ToString());
                }
                // The clone is added to the collection and the list view before LoadProfileData
                // makes it active.
                profileCollection.Profiles.Add(copiedProfile);
                copiedProfile.StatusChanged += Profile_StatusChanged;
                // At this point CurrentNode is still the source profile's item, because the active
                // profile switches to the clone only below.
                CurrentNode.ForeColor = Color.Black;
                var imageIndex = copiedProfile.Status == ProfileStatus.SimulationCompleted ? CheckIconIndex : WarningIconIndex;
                var newItem = new ListViewItem(copiedProfile.ProfileName, imageIndex);
                newItem.Tag = copiedProfile;
                lvwProfiles.Items.Add(newItem);
                // LoadProfileData also selects the new item. The selection handler returns early
                // because the clone is already active.
                LoadProfileData(copiedProfile);
                SetWindowDirty(true);
            }
            catch (Exception copyException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "CopyProfile_Click", copyException.Message);
            }
        }
        private void BrushSpecification_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only clicks in the Edit link column open the editor. Clicks on other cells are
                // ignored.
                if (e.ColumnIndex == cEdit.Index)
                {
                    // The fan is found by comparing node text with cell 1, the fan column, of the
                    // current row. No match passes null, and EditBrush then does nothing.
                    NodeSprayFan sprayfan = (NodeSprayFan)NodeSprayFans.Instance.Children.FirstOrDefault(x =>
                                                            x.Text == dgvBrushSpecification.CurrentRow.Cells[1].Value.ToString());
                    EditBrush(sprayfan);
                }
            }
            catch (Exception sprayFanException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "BrushSpecification_CellContentClick", sprayFanException.Message.ToString());
            }
        }
        private void MoveRight_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, the lists are refreshed and the status is still updated.
                if (dgvAvailablePanels.SelectedRows.Count != 0)
                {
                    // MultiSelect is off, so at most one row is selected and only the first is
                    // used.
                    WorkpiecePanelPair workpiecePair = dgvAvailablePanels.SelectedRows[0].Tag as WorkpiecePanelPair;
                    // The available grid lists only panels that are not yet selected, so a pair
                    // normally arrives here once.
                    paintDepositionDetails.activeProfile.SelectedPanels.Add(workpiecePair);
                }
                LoadPanels();
                UpdateStatusOnPanelChange();
                SetWindowDirty(true);
            }
            catch (Exception moveException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "MoveRight_Click", moveException.Message.ToString());
            }

        }

        private void MoveLeft_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvSelectedPanels.SelectedRows.Count != 0)
                {
                    WorkpiecePanelPair workpiecePair = dgvSelectedPanels.SelectedRows[0].Tag as WorkpiecePanelPair;
                    // List.Remove matches with Equals, and the Tag is the very object LoadPanels
                    // took from SelectedPanels.
                    paintDepositionDetails.activeProfile.SelectedPanels.Remove(workpiecePair);

                }
                SetWindowDirty(true);
                LoadPanels();
                UpdateStatusOnPanelChange();
            }
            catch (Exception moveException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "MoveLeft_Click", moveException.Message.ToString());
            }

        }

        private void MoveAllRight_Click(object sender, EventArgs e)
        {
            try
            {
                paintDepositionDetails.activeProfile.SelectedPanels.Clear();
                // Adds every station panel. The list is cleared first so there are no duplicates.
                paintDepositionDetails.activeProfile.SelectedPanels.AddRange(paintDepositionDetails.lstAllPanels.ToArray());
                LoadPanels();
                UpdateStatusOnPanelChange();
                SetWindowDirty(true);
            }
            catch (Exception moveException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "MoveAllRight_Click", moveException.Message.ToString());
            }

        }

        private void MoveAllLeft_Click(object sender, EventArgs e)
        {
            try
            {
                // With the list emptied, the LoadPanels call below moves every panel back to the
                // available grid.
                paintDepositionDetails.activeProfile.SelectedPanels.Clear();
                LoadPanels();
                UpdateStatusOnPanelChange();
                SetWindowDirty(true);
            }
            catch (Exception moveException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "MoveAllLeft_Click", moveException.Message.ToString());
            }

        }

        private void ExportImage_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.AddExtension = true;
                saveFileDialog.AutoUpgradeEnabled = true;
                saveFileDialog.DefaultExt = "jpg";
                saveFileDialog.Filter = "Image Files (*.jpg)|*.jpg";

                // Cancelling the dialog leaves everything unchanged.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Copies the stored image file as it is, under the chosen name with a .jpg
                    // extension.
                    File.Copy(paintDepositionDetails.activeProfile.ImageFilePath, saveFileDialog.FileName, true);
                    MessageBox.Show("Image exported Successfully.", "Painting Powerpac", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exportException)
            {
                // A missing source file or a target that cannot be written is only logged. No
                // message box tells the user.
                Helper.OutputLog(LogMessageSeverity.Error, "ExportImage_Click", exportException.Message.ToString());
            }

        }

        /// <summary>
        /// Shared by both panel grids. Clicking one grid clears the selection in the other and
        /// highlights the clicked panel.
        /// </summary>
        private void AvailablePanels_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {

                // A negative row index is a header click, which has no panel.
                if (e.RowIndex < 0)
                    return;

                DataGridView dgv = sender as DataGridView;
                // Both grids are read with the available grid's column indexes. This works because
                // both grids put the workpiece first and the panel second.
                String workpieceName = dgv[cAvailableWorkPieces.Index, e.RowIndex].Value.ToString();
                String panelName = dgv[cAvailablePanels.Index, e.RowIndex].Value.ToString();
                // The two grids are told apart by their Name.
                if (dgv.Name == dgvAvailablePanels.Name)
                    dgvSelectedPanels.ClearSelection();
                else
                    dgvAvailablePanels.ClearSelection();

                WorkpiecePanelPair workpiecePair = dgv.CurrentRow.Tag as WorkpiecePanelPair;
                if (workpiecePair != null)
                    paintDepositionDetails.HighlightPanelInGraphics(workpiecePair.WorkpieceUniqueID, panelName);
            }
            catch (Exception panelException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "AvailablePanels_CellClick", panelException.Message.ToString());
            }

        }
        #endregion
        #region Tabcontrol


        private void TabSteps_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateNavigationButtons();
                // Tab 1 is Select Panels, and it is rebuilt each time it is shown.
                if (tabSteps.SelectedIndex == 1)
                    LoadPanels();
                // Every tab change clears the status message, including the switch
                // RunSimulation_Click makes to Results.
                UpdateStatusMessage(string.Empty);
            }
            catch (Exception tabException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "TabSteps_SelectedIndexChanged", tabException.Message.ToString());
            }
        }
        #endregion

        #region Result tab

        private void ShowOnWorkpiece_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // AddProf unchecks the box while a profile is still active, so this handler runs
                // then too, before AddProf's own ShowOnWorkpiece call.
                if (paintDepositionDetails.activeProfile != null)
                {
                    ShowOnWorkpiece();
                }

            }
            catch (Exception resultException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "ShowOnWorkpiece_CheckedChanged", resultException.Message.ToString());
            }

        }

        #endregion

        #region Menu Strip Events
        private void ViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedMenuItem = sender as ToolStripMenuItem;
                // Any menu item that none of the checks below match gives the Tile view.
                var viewType = View.Tile;
                // Items are matched by Name. The Tile item falls through to the default set above.
                if (selectedMenuItem.Name == largeIconToolStripMenuItem.Name)
                    viewType = View.LargeIcon;
                else if (selectedMenuItem.Name == smallIconToolStripMenuItem.Name)
                    viewType = View.SmallIcon;
                else if (selectedMenuItem.Name == listToolStripMenuItem.Name)
                    viewType = View.List;
                lvwProfiles.View = viewType;
            }
            catch (Exception contextException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "ViewToolStripMenuItem_Click", contextException.Message.ToString());
            }

        }

        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                deleteProfileToolStripMenuItem.Enabled = lvwProfiles.SelectedItems.Count == 1;
                // Add is offered only when nothing is selected, and Delete only when exactly one
                // item is selected.
                addProfileToolStripMenuItem.Enabled = lvwProfiles.SelectedItems.Count == 0;
            }
            catch (Exception contextException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "ViewToolStripMenuItem_Click", contextException.Message.ToString());
            }
        }

        private void AddProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                AddProf();

            }
            catch (Exception windowException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "AddProfileToolStripMenuItem_Click", windowException.Message.ToString());
            }
        }

        private void DeleteProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With no active profile this throws before any prompt, and the catch only logs
                // it.
                DeleteProfile(paintDepositionDetails.activeProfile.ProfileName);

            }
            catch (Exception contextMenuException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "DeleteProfileToolStripMenuItem_Click", contextMenuException.Message.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Shared hover handler for the three profile buttons. It picks the tooltip by button name.
        /// </summary>
        private void btnAddProfile_MouseHover(object sender, EventArgs e)
        {
            var button = sender as Button;
            // Buttons are matched by Name. Any other sender shows no tooltip.
            if (button.Name == btnAddProfile.Name)
                toolTip1.Show("Add New Profile", this);
            else if (button.Name == btnDeleteProfile.Name)
                toolTip1.Show("Delete Active Profile", this);
            else if (button.Name == btnCopyProfile.Name)
                toolTip1.Show("Copy Active Profile", this);
        }

        private void ShowBrushParameters_CheckedChanged(object sender, EventArgs e)
        {
            // Hides the parameters pane without unloading its rows.
            splitContainer1.Panel2Collapsed = !chkShowBrushParameters.Checked;
        }

        private void BrushSpecification_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A controller row without a chosen fan leaves the parameter grid unchanged.
                if (dgvBrushSpecification[bsColumn.Index, e.RowIndex].Value == null)
                    return;
                // e.RowIndex is the row being entered, so the parameters follow keyboard and mouse
                // moves alike.
                String currentFileName = dgvBrushSpecification[bsColumn.Index, e.RowIndex].Value.ToString();
                String fileName = currentFileName + ".csv";
                String controllerName = dgvBrushSpecification[controllerColumn.Index, e.RowIndex].Value.ToString();
                dgvBrushParameters.Rows.Clear();
                // Clearing and then reading shows only this row's fan, unlike a profile switch,
                // which lists every controller's fan together.
                ReadFile(currentFileName, controllerName);
                AddBrushNumbers();

            }
            catch (Exception rowException)
            {
                Helper.OutputLog(LogMessageSeverity.Error, "BrushSpecification_RowEnter", rowException.Message.ToString());
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container holds the image list, the context menu and the tooltip, which were
            // created with it. The child controls are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The code above relies on three designer settings: btnStartRecording's Tag "Start" for
        /// the recording branches, the image key order check then warning for the icon constants,
        /// and the tab order Record Path, Select Panels, Run Simulation, Results for tab indexes 1
        /// and 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ControlHeaderText = "Paint Deposition";
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaintDeposition));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.stsSimulation = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.tabSteps = new System.Windows.Forms.TabControl();
            this.tpgRecordPath = new System.Windows.Forms.TabPage();
            this.groupRecordPath = new System.Windows.Forms.GroupBox();
            this.btnJumpTarget = new System.Windows.Forms.Button();
            this.btnJumpHome = new System.Windows.Forms.Button();
            this.btnClearRecordings = new System.Windows.Forms.Button();
            this.txtCurrentRecording = new System.Windows.Forms.TextBox();
            this.lblCurrentRecording = new System.Windows.Forms.Label();
            this.groupRecordedProrgams = new System.Windows.Forms.GroupBox();
            this.dgvRecordedPrograms = new System.Windows.Forms.DataGridView();
            this.cController = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cJobs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnStartRecording = new System.Windows.Forms.Button();
            this.groupSimulationSource = new System.Windows.Forms.GroupBox();
            this.rbSimulationSetup = new System.Windows.Forms.RadioButton();
            this.btnEdit = new System.Windows.Forms.Button();
            this.tpgSelectPanels = new System.Windows.Forms.TabPage();
            this.groupSelectPanels = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnMoveRight = new System.Windows.Forms.Button();
            this.btnMoveAllLeft = new System.Windows.Forms.Button();
            this.btnMoveLeft = new System.Windows.Forms.Button();
            this.btnMoveAllRight = new System.Windows.Forms.Button();
            this.grpAvailablePanels = new System.Windows.Forms.GroupBox();
            this.dgvAvailablePanels = new System.Windows.Forms.DataGridView();
            this.cAvailableWorkPieces = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAvailablePanels = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpSelectedPanels = new System.Windows.Forms.GroupBox();
            this.dgvSelectedPanels = new System.Windows.Forms.DataGridView();
            this.cSelectedWorkpieces = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cSelectedPanels = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpgRunSimulation = new System.Windows.Forms.TabPage();
            this.groupRunSimulation = new System.Windows.Forms.GroupBox();
            this.btnRunSimulation = new System.Windows.Forms.Button();
            this.chkShowBrushParameters = new System.Windows.Forms.CheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbBrushSpecification = new System.Windows.Forms.GroupBox();
            this.dgvBrushSpecification = new System.Windows.Forms.DataGridView();
            this.controllerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cEdit = new System.Windows.Forms.DataGridViewLinkColumn();
            this.groupBrushParameters = new System.Windows.Forms.GroupBox();
            this.dgvBrushParameters = new System.Windows.Forms.DataGridView();
            this.cWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cSprayDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpgResults = new System.Windows.Forms.TabPage();
            this.groupDetails = new System.Windows.Forms.GroupBox();
            this.lblBrushspecValue = new System.Windows.Forms.Label();
            this.lblBrushSpec = new System.Windows.Forms.Label();
            this.chkShowOnWorkpiece = new System.Windows.Forms.CheckBox();
            this.lblExecutedDate = new System.Windows.Forms.Label();
            this.btnSaveImage = new System.Windows.Forms.Button();
            this.lblRecordedData = new System.Windows.Forms.Label();
            this.picPaintDeposition = new System.Windows.Forms.PictureBox();
            this.grpProfiles = new System.Windows.Forms.GroupBox();
            this.btnCopyProfile = new System.Windows.Forms.Button();
            this.btnDeleteProfile = new System.Windows.Forms.Button();
            this.btnAddProfile = new System.Windows.Forms.Button();
            this.lvwProfiles = new System.Windows.Forms.ListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.stsSimulation.SuspendLayout();
            this.tabSteps.SuspendLayout();
            this.tpgRecordPath.SuspendLayout();
            this.groupRecordPath.SuspendLayout();
            this.groupRecordedProrgams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecordedPrograms)).BeginInit();
            this.groupSimulationSource.SuspendLayout();
            this.tpgSelectPanels.SuspendLayout();
            this.groupSelectPanels.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpAvailablePanels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailablePanels)).BeginInit();
            this.grpSelectedPanels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectedPanels)).BeginInit();
            this.tpgRunSimulation.SuspendLayout();
            this.groupRunSimulation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbBrushSpecification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBrushSpecification)).BeginInit();
            this.groupBrushParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBrushParameters)).BeginInit();
            this.tpgResults.SuspendLayout();
            this.groupDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPaintDeposition)).BeginInit();
            this.grpProfiles.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "check.png");
            this.imageList1.Images.SetKeyName(1, "warning.png");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.stsSimulation);
            this.groupBox1.Controls.Add(this.btnBack);
            this.groupBox1.Controls.Add(this.btnNext);
            this.groupBox1.Controls.Add(this.tabSteps);
            this.groupBox1.Controls.Add(this.grpProfiles);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.MinimumSize = new System.Drawing.Size(527, 600);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(527, 718);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // stsSimulation
            // 
            this.stsSimulation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusMessage});
            this.stsSimulation.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.stsSimulation.Location = new System.Drawing.Point(3, 693);
            this.stsSimulation.Name = "stsSimulation";
            this.stsSimulation.Size = new System.Drawing.Size(521, 22);
            this.stsSimulation.TabIndex = 7;
            this.stsSimulation.Text = "statusStrip1";
            // 
            // toolStripStatusMessage
            // 
            this.toolStripStatusMessage.Name = "toolStripStatusMessage";
            this.toolStripStatusMessage.Size = new System.Drawing.Size(0, 17);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Image = RibbonImages.btnBack_Image;
            this.btnBack.Location = new System.Drawing.Point(407, 649);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(49, 41);
            this.btnBack.TabIndex = 6;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.Back_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Image = RibbonImages.btnNext_Image;
            this.btnNext.Location = new System.Drawing.Point(462, 649);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(49, 41);
            this.btnNext.TabIndex = 5;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.Next_Click);
            // 
            // tabSteps
            // 
            this.tabSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabSteps.Controls.Add(this.tpgRecordPath);
            this.tabSteps.Controls.Add(this.tpgSelectPanels);
            this.tabSteps.Controls.Add(this.tpgRunSimulation);
            this.tabSteps.Controls.Add(this.tpgResults);
            this.tabSteps.ImageList = this.imageList1;
            this.tabSteps.Location = new System.Drawing.Point(8, 157);
            this.tabSteps.Name = "tabSteps";
            this.tabSteps.SelectedIndex = 0;
            this.tabSteps.Size = new System.Drawing.Size(507, 486);
            this.tabSteps.TabIndex = 4;
            this.tabSteps.SelectedIndexChanged += new System.EventHandler(this.TabSteps_SelectedIndexChanged);
            // 
            // tpgRecordPath
            // 
            this.tpgRecordPath.Controls.Add(this.groupRecordPath);
            this.tpgRecordPath.Location = new System.Drawing.Point(4, 31);
            this.tpgRecordPath.Name = "tpgRecordPath";
            this.tpgRecordPath.Padding = new System.Windows.Forms.Padding(3);
            this.tpgRecordPath.Size = new System.Drawing.Size(499, 451);
            this.tpgRecordPath.TabIndex = 0;
            this.tpgRecordPath.Text = "Record Path";
            this.tpgRecordPath.UseVisualStyleBackColor = true;
            // 
            // groupRecordPath
            // 
            this.groupRecordPath.Controls.Add(this.btnJumpTarget);
            this.groupRecordPath.Controls.Add(this.btnJumpHome);
            this.groupRecordPath.Controls.Add(this.btnClearRecordings);
            this.groupRecordPath.Controls.Add(this.txtCurrentRecording);
            this.groupRecordPath.Controls.Add(this.lblCurrentRecording);
            this.groupRecordPath.Controls.Add(this.groupRecordedProrgams);
            this.groupRecordPath.Controls.Add(this.btnStartRecording);
            this.groupRecordPath.Controls.Add(this.groupSimulationSource);
            this.groupRecordPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupRecordPath.Location = new System.Drawing.Point(3, 3);
            this.groupRecordPath.Name = "groupRecordPath";
            this.groupRecordPath.Size = new System.Drawing.Size(493, 445);
            this.groupRecordPath.TabIndex = 1;
            this.groupRecordPath.TabStop = false;
            this.groupRecordPath.Text = "Step 1 : Record Path";
            // 
            // btnJumpTarget
            // 
            this.btnJumpTarget.Location = new System.Drawing.Point(196, 74);
            this.btnJumpTarget.Name = "btnJumpTarget";
            this.btnJumpTarget.Size = new System.Drawing.Size(29, 33);
            this.btnJumpTarget.TabIndex = 19;
            this.btnJumpTarget.UseVisualStyleBackColor = true;
            this.btnJumpTarget.Visible = false;
            // 
            // btnJumpHome
            // 
            this.btnJumpHome.Location = new System.Drawing.Point(196, 35);
            this.btnJumpHome.Name = "btnJumpHome";
            this.btnJumpHome.Size = new System.Drawing.Size(29, 33);
            this.btnJumpHome.TabIndex = 18;
            this.btnJumpHome.UseVisualStyleBackColor = true;
            this.btnJumpHome.Visible = false;
            // 
            // btnClearRecordings
            // 
            this.btnClearRecordings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearRecordings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClearRecordings.Location = new System.Drawing.Point(363, 402);
            this.btnClearRecordings.Name = "btnClearRecordings";
            this.btnClearRecordings.Size = new System.Drawing.Size(121, 23);
            this.btnClearRecordings.TabIndex = 16;
            this.btnClearRecordings.Text = "Clear Recordings";
            this.btnClearRecordings.UseVisualStyleBackColor = true;
            this.btnClearRecordings.Click += new System.EventHandler(this.ClearRecordings_Click);
            // 
            // txtCurrentRecording
            // 
            this.txtCurrentRecording.Location = new System.Drawing.Point(259, 125);
            this.txtCurrentRecording.Name = "txtCurrentRecording";
            this.txtCurrentRecording.ReadOnly = true;
            this.txtCurrentRecording.Size = new System.Drawing.Size(142, 21);
            this.txtCurrentRecording.TabIndex = 17;
            // 
            // lblCurrentRecording
            // 
            this.lblCurrentRecording.AutoSize = true;
            this.lblCurrentRecording.Location = new System.Drawing.Point(256, 106);
            this.lblCurrentRecording.Name = "lblCurrentRecording";
            this.lblCurrentRecording.Size = new System.Drawing.Size(110, 15);
            this.lblCurrentRecording.TabIndex = 16;
            this.lblCurrentRecording.Text = "Current Recording:";
            // 
            // groupRecordedProrgams
            // 
            this.groupRecordedProrgams.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupRecordedProrgams.Controls.Add(this.dgvRecordedPrograms);
            this.groupRecordedProrgams.Location = new System.Drawing.Point(6, 160);
            this.groupRecordedProrgams.Name = "groupRecordedProrgams";
            this.groupRecordedProrgams.Size = new System.Drawing.Size(481, 236);
            this.groupRecordedProrgams.TabIndex = 15;
            this.groupRecordedProrgams.TabStop = false;
            this.groupRecordedProrgams.Text = "Recorded Paths";
            // 
            // dgvRecordedPrograms
            // 
            this.dgvRecordedPrograms.AllowUserToAddRows = false;
            this.dgvRecordedPrograms.AllowUserToDeleteRows = false;
            this.dgvRecordedPrograms.AllowUserToResizeRows = false;
            this.dgvRecordedPrograms.BackgroundColor = System.Drawing.Color.White;
            this.dgvRecordedPrograms.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRecordedPrograms.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cController,
            this.cJobs});
            this.dgvRecordedPrograms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRecordedPrograms.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvRecordedPrograms.Location = new System.Drawing.Point(3, 17);
            this.dgvRecordedPrograms.Name = "dgvRecordedPrograms";
            this.dgvRecordedPrograms.RowHeadersVisible = false;
            this.dgvRecordedPrograms.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dgvRecordedPrograms.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.DodgerBlue;
            this.dgvRecordedPrograms.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvRecordedPrograms.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecordedPrograms.Size = new System.Drawing.Size(475, 216);
            this.dgvRecordedPrograms.TabIndex = 14;
            // 
            // cController
            // 
            this.cController.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cController.HeaderText = "Controller";
            this.cController.Name = "cController";
            this.cController.ReadOnly = true;
            this.cController.Width = 85;
            // 
            // cJobs
            // 
            this.cJobs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cJobs.HeaderText = "Path Procedure";
            this.cJobs.Name = "cJobs";
            this.cJobs.ReadOnly = true;
            // 
            // btnStartRecording
            // 
            this.btnStartRecording.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartRecording.Image = Resources.Record_Start;
            this.btnStartRecording.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartRecording.Location = new System.Drawing.Point(259, 35);
            this.btnStartRecording.Name = "btnStartRecording";
            this.btnStartRecording.Size = new System.Drawing.Size(174, 53);
            this.btnStartRecording.TabIndex = 13;
            this.btnStartRecording.Tag = "Start";
            this.btnStartRecording.Text = "Start Recording";
            this.btnStartRecording.UseVisualStyleBackColor = true;
            this.btnStartRecording.Click += new System.EventHandler(this.StartRecording_Click);
            // 
            // groupSimulationSource
            // 
            this.groupSimulationSource.Controls.Add(this.rbSimulationSetup);
            this.groupSimulationSource.Controls.Add(this.btnEdit);
            this.groupSimulationSource.Location = new System.Drawing.Point(6, 26);
            this.groupSimulationSource.Name = "groupSimulationSource";
            this.groupSimulationSource.Size = new System.Drawing.Size(184, 120);
            this.groupSimulationSource.TabIndex = 12;
            this.groupSimulationSource.TabStop = false;
            this.groupSimulationSource.Text = "Simulation Source";
            // 
            // rbSimulationSetup
            // 
            this.rbSimulationSetup.AutoSize = true;
            this.rbSimulationSetup.Location = new System.Drawing.Point(11, 23);
            this.rbSimulationSetup.Name = "rbSimulationSetup";
            this.rbSimulationSetup.Size = new System.Drawing.Size(119, 19);
            this.rbSimulationSetup.TabIndex = 12;
            this.rbSimulationSetup.Text = "Simulation Setup";
            this.rbSimulationSetup.UseVisualStyleBackColor = true;
            this.rbSimulationSetup.Checked = true;
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(55, 86);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 11;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.Edit_Click);
            // 
            // tpgSelectPanels
            // 
            this.tpgSelectPanels.Controls.Add(this.groupSelectPanels);
            this.tpgSelectPanels.Location = new System.Drawing.Point(4, 31);
            this.tpgSelectPanels.Name = "tpgSelectPanels";
            this.tpgSelectPanels.Padding = new System.Windows.Forms.Padding(3);
            this.tpgSelectPanels.Size = new System.Drawing.Size(499, 451);
            this.tpgSelectPanels.TabIndex = 4;
            this.tpgSelectPanels.Text = "Select Panels";
            this.tpgSelectPanels.UseVisualStyleBackColor = true;
            // 
            // groupSelectPanels
            // 
            this.groupSelectPanels.Controls.Add(this.tableLayoutPanel1);
            this.groupSelectPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupSelectPanels.Location = new System.Drawing.Point(3, 3);
            this.groupSelectPanels.Name = "groupSelectPanels";
            this.groupSelectPanels.Size = new System.Drawing.Size(493, 445);
            this.groupSelectPanels.TabIndex = 5;
            this.groupSelectPanels.TabStop = false;
            this.groupSelectPanels.Text = "Step 2 : Select Panel";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.grpAvailablePanels, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grpSelectedPanels, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 425F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(487, 425);
            this.tableLayoutPanel1.TabIndex = 30;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnMoveRight);
            this.panel1.Controls.Add(this.btnMoveAllLeft);
            this.panel1.Controls.Add(this.btnMoveLeft);
            this.panel1.Controls.Add(this.btnMoveAllRight);
            this.panel1.Location = new System.Drawing.Point(222, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(43, 419);
            this.panel1.TabIndex = 24;
            // 
            // btnMoveRight
            // 
            this.btnMoveRight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnMoveRight.Location = new System.Drawing.Point(1, 104);
            this.btnMoveRight.Name = "btnMoveRight";
            this.btnMoveRight.Size = new System.Drawing.Size(40, 46);
            this.btnMoveRight.TabIndex = 26;
            this.btnMoveRight.Text = ">";
            this.btnMoveRight.UseVisualStyleBackColor = true;
            this.btnMoveRight.Click += new System.EventHandler(this.MoveRight_Click);
            // 
            // btnMoveAllLeft
            // 
            this.btnMoveAllLeft.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnMoveAllLeft.Location = new System.Drawing.Point(1, 260);
            this.btnMoveAllLeft.Name = "btnMoveAllLeft";
            this.btnMoveAllLeft.Size = new System.Drawing.Size(40, 46);
            this.btnMoveAllLeft.TabIndex = 29;
            this.btnMoveAllLeft.Text = "<<";
            this.btnMoveAllLeft.UseVisualStyleBackColor = true;
            this.btnMoveAllLeft.Click += new System.EventHandler(this.MoveAllLeft_Click);
            // 
            // btnMoveLeft
            // 
            this.btnMoveLeft.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnMoveLeft.Location = new System.Drawing.Point(1, 156);
            this.btnMoveLeft.Name = "btnMoveLeft";
            this.btnMoveLeft.Size = new System.Drawing.Size(40, 46);
            this.btnMoveLeft.TabIndex = 27;
            this.btnMoveLeft.Text = "<";
            this.btnMoveLeft.UseVisualStyleBackColor = true;
            this.btnMoveLeft.Click += new System.EventHandler(this.MoveLeft_Click);
            // 
            // btnMoveAllRight
            // 
            this.btnMoveAllRight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnMoveAllRight.Location = new System.Drawing.Point(1, 208);
            this.btnMoveAllRight.Name = "btnMoveAllRight";
            this.btnMoveAllRight.Size = new System.Drawing.Size(40, 46);
            this.btnMoveAllRight.TabIndex = 28;
            this.btnMoveAllRight.Text = ">>";
            this.btnMoveAllRight.UseVisualStyleBackColor = true;
            this.btnMoveAllRight.Click += new System.EventHandler(this.MoveAllRight_Click);
            // 
            // grpAvailablePanels
            // 
            this.grpAvailablePanels.Controls.Add(this.dgvAvailablePanels);
            this.grpAvailablePanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpAvailablePanels.Location = new System.Drawing.Point(3, 3);
            this.grpAvailablePanels.Name = "grpAvailablePanels";
            this.grpAvailablePanels.Size = new System.Drawing.Size(213, 419);
            this.grpAvailablePanels.TabIndex = 27;
            this.grpAvailablePanels.TabStop = false;
            this.grpAvailablePanels.Text = "Available Panels";
            // 
            // dgvAvailablePanels
            // 
            this.dgvAvailablePanels.AllowUserToAddRows = false;
            this.dgvAvailablePanels.AllowUserToResizeRows = false;
            this.dgvAvailablePanels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAvailablePanels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cAvailableWorkPieces,
            this.cAvailablePanels});
            this.dgvAvailablePanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAvailablePanels.Location = new System.Drawing.Point(3, 17);
            this.dgvAvailablePanels.MultiSelect = false;
            this.dgvAvailablePanels.Name = "dgvAvailablePanels";
            this.dgvAvailablePanels.ReadOnly = true;
            this.dgvAvailablePanels.RowHeadersVisible = false;
            this.dgvAvailablePanels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAvailablePanels.Size = new System.Drawing.Size(207, 399);
            this.dgvAvailablePanels.TabIndex = 26;
            this.dgvAvailablePanels.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AvailablePanels_CellClick);
            // 
            // cAvailableWorkPieces
            // 
            this.cAvailableWorkPieces.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cAvailableWorkPieces.FillWeight = 50F;
            this.cAvailableWorkPieces.HeaderText = "Workpiece";
            this.cAvailableWorkPieces.Name = "cAvailableWorkPieces";
            this.cAvailableWorkPieces.ReadOnly = true;
            // 
            // cAvailablePanels
            // 
            this.cAvailablePanels.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cAvailablePanels.FillWeight = 50F;
            this.cAvailablePanels.HeaderText = "Panel";
            this.cAvailablePanels.Name = "cAvailablePanels";
            this.cAvailablePanels.ReadOnly = true;
            // 
            // grpSelectedPanels
            // 
            this.grpSelectedPanels.Controls.Add(this.dgvSelectedPanels);
            this.grpSelectedPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSelectedPanels.Location = new System.Drawing.Point(271, 3);
            this.grpSelectedPanels.Name = "grpSelectedPanels";
            this.grpSelectedPanels.Size = new System.Drawing.Size(213, 419);
            this.grpSelectedPanels.TabIndex = 28;
            this.grpSelectedPanels.TabStop = false;
            this.grpSelectedPanels.Text = "Selected Panels";
            // 
            // dgvSelectedPanels
            // 
            this.dgvSelectedPanels.AllowUserToAddRows = false;
            this.dgvSelectedPanels.AllowUserToResizeRows = false;
            this.dgvSelectedPanels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSelectedPanels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cSelectedWorkpieces,
            this.cSelectedPanels});
            this.dgvSelectedPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSelectedPanels.Location = new System.Drawing.Point(3, 17);
            this.dgvSelectedPanels.MultiSelect = false;
            this.dgvSelectedPanels.Name = "dgvSelectedPanels";
            this.dgvSelectedPanels.ReadOnly = true;
            this.dgvSelectedPanels.RowHeadersVisible = false;
            this.dgvSelectedPanels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSelectedPanels.Size = new System.Drawing.Size(207, 399);
            this.dgvSelectedPanels.TabIndex = 27;
            this.dgvSelectedPanels.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AvailablePanels_CellClick);
            // 
            // cSelectedWorkpieces
            // 
            this.cSelectedWorkpieces.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cSelectedWorkpieces.FillWeight = 50F;
            this.cSelectedWorkpieces.HeaderText = "Workpiece";
            this.cSelectedWorkpieces.Name = "cSelectedWorkpieces";
            this.cSelectedWorkpieces.ReadOnly = true;
            // 
            // cSelectedPanels
            // 
            this.cSelectedPanels.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cSelectedPanels.FillWeight = 50F;
            this.cSelectedPanels.HeaderText = "Panel";
            this.cSelectedPanels.Name = "cSelectedPanels";
            this.cSelectedPanels.ReadOnly = true;
            // 
            // tpgRunSimulation
            // 
            this.tpgRunSimulation.Controls.Add(this.groupRunSimulation);
            this.tpgRunSimulation.Location = new System.Drawing.Point(4, 31);
            this.tpgRunSimulation.Name = "tpgRunSimulation";
            this.tpgRunSimulation.Padding = new System.Windows.Forms.Padding(3);
            this.tpgRunSimulation.Size = new System.Drawing.Size(499, 451);
            this.tpgRunSimulation.TabIndex = 2;
            this.tpgRunSimulation.Text = "Run Simulation";
            this.tpgRunSimulation.UseVisualStyleBackColor = true;
            // 
            // groupRunSimulation
            // 
            this.groupRunSimulation.Controls.Add(this.btnRunSimulation);
            this.groupRunSimulation.Controls.Add(this.chkShowBrushParameters);
            this.groupRunSimulation.Controls.Add(this.splitContainer1);
            this.groupRunSimulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupRunSimulation.Location = new System.Drawing.Point(3, 3);
            this.groupRunSimulation.Name = "groupRunSimulation";
            this.groupRunSimulation.Size = new System.Drawing.Size(493, 445);
            this.groupRunSimulation.TabIndex = 3;
            this.groupRunSimulation.TabStop = false;
            this.groupRunSimulation.Text = "Step 3 : Run Simulation";
            // 
            // btnRunSimulation
            // 
            this.btnRunSimulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRunSimulation.Image = Resources.Record_Start;
            this.btnRunSimulation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRunSimulation.Location = new System.Drawing.Point(311, 387);
            this.btnRunSimulation.Name = "btnRunSimulation";
            this.btnRunSimulation.Size = new System.Drawing.Size(176, 55);
            this.btnRunSimulation.TabIndex = 14;
            this.btnRunSimulation.Text = "Run Simulation";
            this.btnRunSimulation.UseVisualStyleBackColor = true;
            this.btnRunSimulation.Click += new System.EventHandler(this.RunSimulation_Click);
            // 
            // chkShowBrushParameters
            // 
            this.chkShowBrushParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowBrushParameters.AutoSize = true;
            this.chkShowBrushParameters.Checked = true;
            this.chkShowBrushParameters.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowBrushParameters.Location = new System.Drawing.Point(9, 406);
            this.chkShowBrushParameters.Name = "chkShowBrushParameters";
            this.chkShowBrushParameters.Size = new System.Drawing.Size(159, 19);
            this.chkShowBrushParameters.TabIndex = 21;
            this.chkShowBrushParameters.Text = "Show Brush Parameters";
            this.chkShowBrushParameters.UseVisualStyleBackColor = true;
            this.chkShowBrushParameters.CheckedChanged += new System.EventHandler(this.ShowBrushParameters_CheckedChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(6, 20);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gbBrushSpecification);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBrushParameters);
            this.splitContainer1.Size = new System.Drawing.Size(481, 364);
            this.splitContainer1.SplitterDistance = 173;
            this.splitContainer1.TabIndex = 20;
            // 
            // gbBrushSpecification
            // 
            this.gbBrushSpecification.Controls.Add(this.dgvBrushSpecification);
            this.gbBrushSpecification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBrushSpecification.Location = new System.Drawing.Point(0, 0);
            this.gbBrushSpecification.Name = "gbBrushSpecification";
            this.gbBrushSpecification.Size = new System.Drawing.Size(481, 173);
            this.gbBrushSpecification.TabIndex = 0;
            this.gbBrushSpecification.TabStop = false;
            this.gbBrushSpecification.Text = "Spray Fan";
            // 
            // dgvBrushSpecification
            // 
            this.dgvBrushSpecification.AllowUserToAddRows = false;
            this.dgvBrushSpecification.AllowUserToResizeRows = false;
            this.dgvBrushSpecification.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBrushSpecification.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.controllerColumn,
            this.bsColumn,
            this.cEdit});
            this.dgvBrushSpecification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBrushSpecification.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvBrushSpecification.Location = new System.Drawing.Point(3, 17);
            this.dgvBrushSpecification.Name = "dgvBrushSpecification";
            this.dgvBrushSpecification.RowHeadersVisible = false;
            this.dgvBrushSpecification.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBrushSpecification.Size = new System.Drawing.Size(475, 153);
            this.dgvBrushSpecification.TabIndex = 0;
            this.dgvBrushSpecification.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.BrushSpecification_CellContentClick);
            this.dgvBrushSpecification.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.BrushSpecification_EditingControlShowing);
            this.dgvBrushSpecification.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.BrushSpecification_RowEnter);
            // 
            // controllerColumn
            // 
            this.controllerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.controllerColumn.HeaderText = "Controller";
            this.controllerColumn.Name = "controllerColumn";
            this.controllerColumn.ReadOnly = true;
            // 
            // bsColumn
            // 
            this.bsColumn.HeaderText = "Spray Fan";
            this.bsColumn.Name = "bsColumn";
            this.bsColumn.Width = 180;
            // 
            // cEdit
            // 
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Blue;
            this.cEdit.DefaultCellStyle = dataGridViewCellStyle1;
            this.cEdit.HeaderText = "";
            this.cEdit.Name = "cEdit";
            this.cEdit.Text = "Edit";
            this.cEdit.UseColumnTextForLinkValue = true;
            this.cEdit.Width = 75;
            // 
            // groupBrushParameters
            // 
            this.groupBrushParameters.Controls.Add(this.dgvBrushParameters);
            this.groupBrushParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBrushParameters.Location = new System.Drawing.Point(0, 0);
            this.groupBrushParameters.Name = "groupBrushParameters";
            this.groupBrushParameters.Size = new System.Drawing.Size(481, 187);
            this.groupBrushParameters.TabIndex = 16;
            this.groupBrushParameters.TabStop = false;
            this.groupBrushParameters.Text = "Spray Fan Parameters";
            // 
            // dgvBrushParameters
            // 
            this.dgvBrushParameters.AllowUserToAddRows = false;
            this.dgvBrushParameters.AllowUserToDeleteRows = false;
            this.dgvBrushParameters.AllowUserToResizeRows = false;
            this.dgvBrushParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBrushParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cWidth,
            this.cLength,
            this.cSprayDistance});
            this.dgvBrushParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBrushParameters.Location = new System.Drawing.Point(3, 17);
            this.dgvBrushParameters.Name = "dgvBrushParameters";
            this.dgvBrushParameters.ReadOnly = true;
            this.dgvBrushParameters.RowHeadersWidth = 53;
            this.dgvBrushParameters.Size = new System.Drawing.Size(475, 167);
            this.dgvBrushParameters.TabIndex = 15;
            // 
            // cWidth
            // 
            this.cWidth.HeaderText = "Width";
            this.cWidth.Name = "cWidth";
            this.cWidth.ReadOnly = true;
            // 
            // cLength
            // 
            this.cLength.HeaderText = "Length";
            this.cLength.Name = "cLength";
            this.cLength.ReadOnly = true;
            // 
            // cSprayDistance
            // 
            this.cSprayDistance.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.cSprayDistance.HeaderText = "Spray Distance";
            this.cSprayDistance.Name = "cSprayDistance";
            this.cSprayDistance.ReadOnly = true;
            this.cSprayDistance.Width = 120;
            // 
            // tpgResults
            // 
            this.tpgResults.Controls.Add(this.groupDetails);
            this.tpgResults.Location = new System.Drawing.Point(4, 31);
            this.tpgResults.Name = "tpgResults";
            this.tpgResults.Padding = new System.Windows.Forms.Padding(3);
            this.tpgResults.Size = new System.Drawing.Size(499, 451);
            this.tpgResults.TabIndex = 3;
            this.tpgResults.Text = "Results";
            this.tpgResults.UseVisualStyleBackColor = true;
            // 
            // groupDetails
            // 
            this.groupDetails.Controls.Add(this.lblBrushspecValue);
            this.groupDetails.Controls.Add(this.lblBrushSpec);
            this.groupDetails.Controls.Add(this.chkShowOnWorkpiece);
            this.groupDetails.Controls.Add(this.lblExecutedDate);
            this.groupDetails.Controls.Add(this.btnSaveImage);
            this.groupDetails.Controls.Add(this.lblRecordedData);
            this.groupDetails.Controls.Add(this.picPaintDeposition);
            this.groupDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupDetails.Location = new System.Drawing.Point(3, 3);
            this.groupDetails.Name = "groupDetails";
            this.groupDetails.Size = new System.Drawing.Size(493, 445);
            this.groupDetails.TabIndex = 0;
            this.groupDetails.TabStop = false;
            this.groupDetails.Text = "Paint Depostion Image";
            // 
            // lblBrushspecValue
            // 
            this.lblBrushspecValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBrushspecValue.AutoSize = true;
            this.lblBrushspecValue.Location = new System.Drawing.Point(163, 386);
            this.lblBrushspecValue.Name = "lblBrushspecValue";
            this.lblBrushspecValue.Size = new System.Drawing.Size(109, 15);
            this.lblBrushspecValue.TabIndex = 20;
            this.lblBrushspecValue.Text = "<<Brush1,Brush2>";
            // 
            // lblBrushSpec
            // 
            this.lblBrushSpec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBrushSpec.AutoSize = true;
            this.lblBrushSpec.Location = new System.Drawing.Point(6, 386);
            this.lblBrushSpec.Name = "lblBrushSpec";
            this.lblBrushSpec.Size = new System.Drawing.Size(151, 15);
            this.lblBrushSpec.TabIndex = 19;
            this.lblBrushSpec.Text = "Brush Specifications used:";
            // 
            // chkShowOnWorkpiece
            // 
            this.chkShowOnWorkpiece.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowOnWorkpiece.AutoSize = true;
            this.chkShowOnWorkpiece.Checked = true;
            this.chkShowOnWorkpiece.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowOnWorkpiece.Location = new System.Drawing.Point(9, 416);
            this.chkShowOnWorkpiece.Name = "chkShowOnWorkpiece";
            this.chkShowOnWorkpiece.Size = new System.Drawing.Size(173, 19);
            this.chkShowOnWorkpiece.TabIndex = 18;
            this.chkShowOnWorkpiece.Text = "Show Result on Workpiece";
            this.chkShowOnWorkpiece.UseVisualStyleBackColor = true;
            this.chkShowOnWorkpiece.CheckedChanged += new System.EventHandler(this.ShowOnWorkpiece_CheckedChanged);
            // 
            // lblExecutedDate
            // 
            this.lblExecutedDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblExecutedDate.AutoSize = true;
            this.lblExecutedDate.Location = new System.Drawing.Point(163, 359);
            this.lblExecutedDate.Name = "lblExecutedDate";
            this.lblExecutedDate.Size = new System.Drawing.Size(89, 15);
            this.lblExecutedDate.TabIndex = 9;
            this.lblExecutedDate.Text = "<<DateTime>>";
            // 
            // btnSaveImage
            // 
            this.btnSaveImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveImage.Location = new System.Drawing.Point(380, 406);
            this.btnSaveImage.Name = "btnSaveImage";
            this.btnSaveImage.Size = new System.Drawing.Size(107, 29);
            this.btnSaveImage.TabIndex = 8;
            this.btnSaveImage.Text = "Export Image";
            this.btnSaveImage.UseVisualStyleBackColor = true;
            this.btnSaveImage.Click += new System.EventHandler(this.ExportImage_Click);
            // 
            // lblRecordedData
            // 
            this.lblRecordedData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRecordedData.AutoSize = true;
            this.lblRecordedData.Location = new System.Drawing.Point(6, 359);
            this.lblRecordedData.Name = "lblRecordedData";
            this.lblRecordedData.Size = new System.Drawing.Size(145, 15);
            this.lblRecordedData.TabIndex = 7;
            this.lblRecordedData.Text = "Executed Date and Time:";
            // 
            // picPaintDeposition
            // 
            this.picPaintDeposition.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picPaintDeposition.Image = RibbonImages.picPaintDeposition_Image;
            this.picPaintDeposition.Location = new System.Drawing.Point(0, 20);
            this.picPaintDeposition.Name = "picPaintDeposition";
            this.picPaintDeposition.Size = new System.Drawing.Size(490, 319);
            this.picPaintDeposition.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPaintDeposition.TabIndex = 2;
            this.picPaintDeposition.TabStop = false;
            // 
            // grpProfiles
            // 
            this.grpProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpProfiles.Controls.Add(this.btnCopyProfile);
            this.grpProfiles.Controls.Add(this.btnDeleteProfile);
            this.grpProfiles.Controls.Add(this.btnAddProfile);
            this.grpProfiles.Controls.Add(this.lvwProfiles);
            this.grpProfiles.Location = new System.Drawing.Point(6, 10);
            this.grpProfiles.Name = "grpProfiles";
            this.grpProfiles.Size = new System.Drawing.Size(509, 141);
            this.grpProfiles.TabIndex = 0;
            this.grpProfiles.TabStop = false;
            this.grpProfiles.Text = "Profiles";
            // 
            // btnCopyProfile
            // 
            this.btnCopyProfile.Image = RibbonImages.btnCopyProfile_Image;
            this.btnCopyProfile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCopyProfile.Location = new System.Drawing.Point(2, 92);
            this.btnCopyProfile.Name = "btnCopyProfile";
            this.btnCopyProfile.Size = new System.Drawing.Size(32, 30);
            this.btnCopyProfile.TabIndex = 23;
            this.btnCopyProfile.UseVisualStyleBackColor = true;
            this.btnCopyProfile.Click += new System.EventHandler(this.CopyProfile_Click);
            this.btnCopyProfile.MouseHover += new System.EventHandler(this.btnAddProfile_MouseHover);
            // 
            // btnDeleteProfile
            // 
            this.btnDeleteProfile.Image = RibbonImages.btnDeleteProfile_Image;
            this.btnDeleteProfile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeleteProfile.Location = new System.Drawing.Point(2, 56);
            this.btnDeleteProfile.Name = "btnDeleteProfile";
            this.btnDeleteProfile.Size = new System.Drawing.Size(32, 30);
            this.btnDeleteProfile.TabIndex = 22;
            this.btnDeleteProfile.UseVisualStyleBackColor = true;
            this.btnDeleteProfile.Click += new System.EventHandler(this.DeleteProfile_Click);
            this.btnDeleteProfile.MouseHover += new System.EventHandler(this.btnAddProfile_MouseHover);
            // 
            // btnAddProfile
            // 
            this.btnAddProfile.Image = RibbonImages.btnAddProfile_Image;
            this.btnAddProfile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddProfile.Location = new System.Drawing.Point(2, 23);
            this.btnAddProfile.Name = "btnAddProfile";
            this.btnAddProfile.Size = new System.Drawing.Size(32, 30);
            this.btnAddProfile.TabIndex = 21;
            this.btnAddProfile.UseVisualStyleBackColor = true;
            this.btnAddProfile.Click += new System.EventHandler(this.AddProfile_Click);
            this.btnAddProfile.MouseHover += new System.EventHandler(this.btnAddProfile_MouseHover);
            // 
            // lvwProfiles
            // 
            this.lvwProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwProfiles.ContextMenuStrip = this.contextMenuStrip1;
            this.lvwProfiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvwProfiles.HideSelection = false;
            this.lvwProfiles.LargeImageList = this.imageList1;
            this.lvwProfiles.Location = new System.Drawing.Point(40, 20);
            this.lvwProfiles.Name = "lvwProfiles";
            this.lvwProfiles.Size = new System.Drawing.Size(465, 116);
            this.lvwProfiles.SmallImageList = this.imageList1;
            this.lvwProfiles.TabIndex = 4;
            this.lvwProfiles.TileSize = new System.Drawing.Size(184, 60);
            this.lvwProfiles.UseCompatibleStateImageBehavior = false;
            this.lvwProfiles.View = System.Windows.Forms.View.List;
            this.lvwProfiles.MultiSelect = false;
            this.lvwProfiles.SelectedIndexChanged += new System.EventHandler(this.Profiles_SelectedIndexChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.addProfileToolStripMenuItem,
            this.deleteProfileToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(145, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip_Opening);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tileToolStripMenuItem,
            this.listToolStripMenuItem,
            this.smallIconToolStripMenuItem,
            this.largeIconToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // tileToolStripMenuItem
            // 
            this.tileToolStripMenuItem.Name = "tileToolStripMenuItem";
            this.tileToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.tileToolStripMenuItem.Text = "Tile";
            this.tileToolStripMenuItem.Click += new System.EventHandler(this.ViewToolStripMenuItem_Click);
            // 
            // listToolStripMenuItem
            // 
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            this.listToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.listToolStripMenuItem.Text = "List";
            this.listToolStripMenuItem.Click += new System.EventHandler(this.ViewToolStripMenuItem_Click);
            // 
            // smallIconToolStripMenuItem
            // 
            this.smallIconToolStripMenuItem.Name = "smallIconToolStripMenuItem";
            this.smallIconToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.smallIconToolStripMenuItem.Text = "Small Icon";
            this.smallIconToolStripMenuItem.Click += new System.EventHandler(this.ViewToolStripMenuItem_Click);
            // 
            // largeIconToolStripMenuItem
            // 
            this.largeIconToolStripMenuItem.Name = "largeIconToolStripMenuItem";
            this.largeIconToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.largeIconToolStripMenuItem.Text = "Large Icon";
            this.largeIconToolStripMenuItem.Click += new System.EventHandler(this.ViewToolStripMenuItem_Click);
            // 
            // addProfileToolStripMenuItem
            // 
            this.addProfileToolStripMenuItem.Name = "addProfileToolStripMenuItem";
            this.addProfileToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.addProfileToolStripMenuItem.Text = "Add Profile";
            this.addProfileToolStripMenuItem.Click += new System.EventHandler(this.AddProfileToolStripMenuItem_Click);
            // 
            // deleteProfileToolStripMenuItem
            // 
            this.deleteProfileToolStripMenuItem.Name = "deleteProfileToolStripMenuItem";
            this.deleteProfileToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.deleteProfileToolStripMenuItem.Text = "Delete Profile";
            this.deleteProfileToolStripMenuItem.Click += new System.EventHandler(this.DeleteProfileToolStripMenuItem_Click);
            // 
            // PaintDeposition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(527, 600);
            this.Controls.Add(this.groupBox1);
            this.Name = "PaintDeposition";
            this.Size = new System.Drawing.Size(527, 718);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.stsSimulation.ResumeLayout(false);
            this.stsSimulation.PerformLayout();
            this.tabSteps.ResumeLayout(false);
            this.tpgRecordPath.ResumeLayout(false);
            this.groupRecordPath.ResumeLayout(false);
            this.groupRecordPath.PerformLayout();
            this.groupRecordedProrgams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecordedPrograms)).EndInit();
            this.groupSimulationSource.ResumeLayout(false);
            this.groupSimulationSource.PerformLayout();
            this.tpgSelectPanels.ResumeLayout(false);
            this.groupSelectPanels.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.grpAvailablePanels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailablePanels)).EndInit();
            this.grpSelectedPanels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectedPanels)).EndInit();
            this.tpgRunSimulation.ResumeLayout(false);
            this.groupRunSimulation.ResumeLayout(false);
            this.groupRunSimulation.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.gbBrushSpecification.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBrushSpecification)).EndInit();
            this.groupBrushParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBrushParameters)).EndInit();
            this.tpgResults.ResumeLayout(false);
            this.groupDetails.ResumeLayout(false);
            this.groupDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPaintDeposition)).EndInit();
            this.grpProfiles.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
