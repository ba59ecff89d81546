/*
 * Drives a four-step paint deposition panel: recording robot programs, choosing workpiece panels,
 * choosing a brush specification per controller, and viewing the simulated result. Profiles are
 * kept in a ProfileCollection that is read from and written back to an XML string in a station
 * attribute. Every step reads and writes the single activeProfile. LoadProfileData switches that
 * profile and refreshes every tab, and ChangeIconOnStatusChange mirrors its Status on the tab and
 * list icons. Recording starts the simulator and collects program names from the text sink's
 * ProgramChanged event until the user presses the button again or the simulator stops. Profiles
 * persist only if SaveProfileDataToStation runs before the station is saved.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintThickness
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;
  using System.Xml;
  using System.Xml.Serialization;

  using DRAVEVIO.Robotics.Controllers;
  using DRAVEVIO.Robotics.Controllers.Discovery;
  using DRAVEVIO.Robotics.Controllers.RapidDomain;
  using String = System.String;
  using View = System.Windows.Forms.View;
  using DRAVEVIO.Robotics.RobotStudio;
  using DRAVEVIO.Robotics.RobotStudio.Environment;
  using DRAVEVIO.Robotics.RobotStudio.Stations;
  using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
  using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
  using DRAVEVIO.Robotics.RobotStudioPaint.Process;
  using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;

  /// <summary>
  /// Implementated the UI and functionality of Paint Deposition step in Process
  /// </summary>
  public class PaintDeposition : DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl.SettingEditor
  {
    /// <summary>
    /// Created lazily by the first recording or simulation run, with the active profile at that
    /// moment. Later profile switches push the new profile into it through ActiveProfile so it
    /// never works on a stale profile.
    /// </summary>
    private PTSAPI _api;
    /// <summary>
    /// The profile that every tab edits. It is null when no profile exists or none matched the
    /// saved name, and UpdateControls then disables the step tabs.
    /// </summary>
    private Profile activeProfile;
    /// <summary>
    /// All profiles, the last selected profile name and the paint view parameters handed to PTSAPI.
    /// It is deserialized from and serialized back to the station attribute.
    /// </summary>
    private ProfileCollection profileCollection;
    /// <summary>
    /// Fetched from the simulator's data recorder under the sink name "RsPaintTextSink". Its
    /// IsRecordingSuccess flag decides whether a stop counts as a successful recording, and its
    /// ProgramChanged event feeds TextSink_ProgramChanged.
    /// </summary>
    private DataRecorderTextSink textSink;
    
    /// <summary>
    /// Used to Validate whether to Stop Recording
    /// </summary>
    private bool blnRecordingStarted;
    /// <summary>
    /// Key of the station attribute that holds the serialized ProfileCollection, shared by
    /// LoadProfilesFromStation and SaveProfileDataToStation.
    /// </summary>
    private const string PTS_ATTRIBUTE = "PaintThicknessSimulation";
    /// <summary>
    /// Every workpiece/panel pair in the station tree, rebuilt by GetAvailablePanels and edited in
    /// place by the rename and deletion handlers. LoadPanels subtracts the active profile's
    /// selection from it to fill the available grid.
    /// </summary>
    List<WorkpiecePanelPair> lstAllPanels = new List<WorkpiecePanelPair>();
    /// <summary>
    /// Controller/program pair last reported by the sink. A repeated event with the same pair is
    /// ignored, and both fields are cleared at the start of every recording.
    /// </summary>
    string lastRecordedProgram = string.Empty;
    string lastRecordedController = string.Empty;
    /// <summary>
    /// Indexes into imageList1, whose designer key names are the check image at 0 and the warning
    /// image at 1. They are shared by the tab pages and the profile list items.
    /// </summary>
    private const int WarningIconIndex = 1;
    private const int CheckIconIndex = 0;

    /// <summary>
    /// Designer container that owns the image list, context menu and tooltip. Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupRecordPath;
    private System.Windows.Forms.GroupBox grpProfiles;
    private System.Windows.Forms.ListView lvwProfiles;
    private System.Windows.Forms.Button btnStartRecording;
    private System.Windows.Forms.GroupBox groupSimulationSource;
    private System.Windows.Forms.Button btnEdit;
    private System.Windows.Forms.RadioButton rbJobQueue;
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
    private System.Windows.Forms.DataGridViewTextBoxColumn cPitch;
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
    /// InitializeComponent must run first because InitializePTS fills the list view and grids it
    /// creates. The theme subscription keeps this panel referenced until Unsubscribe removes it.
    /// </summary>
    public PaintDeposition()
    {
      InitializeComponent();
      this.InitializePTS();
      this.BackColor = UIHelper.GetRSBackGroundColor();
      this.tabSteps.BackColor = UIHelper.GetRSBackGroundColor();
      foreach (TabPage item in tabSteps.TabPages)
      {
        item.BackColor = UIHelper.GetRSBackGroundColor();
      }
      UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
    }

    /// <summary>
    /// ThemeChange event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void VisualStyle_ThemeChanged(object sender, EventArgs e)
    {
      // Each tab page carries its own BackColor, so pages are recoloured one by one along with the
      // panel and tab control.
      this.BackColor = UIHelper.GetRSBackGroundColor();
      this.tabSteps.BackColor = UIHelper.GetRSBackGroundColor();
      foreach (TabPage item in tabSteps.TabPages)
      {
        item.BackColor = UIHelper.GetRSBackGroundColor();
      }
    }

    /// <summary>
    /// Called to unsubcribe from events
    /// </summary>
    public void Unsubscribe()
    {
      // Counterpart of the subscription made in the constructor. Call it when the panel is
      // discarded so theme changes stop reaching it.
      UIEnvironment.VisualStyle.ThemeChanged -= VisualStyle_ThemeChanged;
    }

    /// <summary>
    /// Initializes the UI based on the active profile.
    /// </summary>
    private void InitializePTS()
    {
      // Panels are gathered before profiles are loaded because LoadProfilesFromStation calls
      // LoadProfileData, whose LoadPanels needs lstAllPanels. The profile collection is only built
      // when none exists yet.
      try
      {
        this.GetAvailablePanels();
        if (this.profileCollection == null)
        {
          this.profileCollection = new ProfileCollection();
          this.LoadProfilesFromStation();
        }

        // Lets Simulator_StateChanged close an open recording when the simulation stops by itself.
        // DeInitalize removes this handler; the two separately constructed delegates compare equal
        // because they share target and method.
        Simulator.StateChanged += new EventHandler(Simulator_StateChanged);
        // The jump buttons borrow their images from the ribbon commands with these IDs; the
        // designer keeps both buttons hidden.
        CommandBarButton jumpHome = CommandBarButton.FromID("JumpHome");
        CommandBarButton jumpToTarget = CommandBarButton.FromID("JumpToTarget");
        this.btnJumpHome.Image = jumpHome.Image;
        this.btnJumpTarget.Image = jumpToTarget.Image;
        // UpdateControls reads profileCollection.Profiles.Count, so it has to follow the load
        // above.
        this.UpdateControls();
      }
      catch (Exception ex)
      {
        // Failures are only logged. The panel keeps whatever was loaded before the exception.
        PaintAddin.OutputLog(LogMessageSeverity.Error, "InitializePTS", ex.Message.ToString());        
      }
    }

    /// <summary>
    /// StateChanged Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Simulator_StateChanged(object sender, EventArgs e)
    {
      try
      {
        // Triggered when the simulation is stopping while a recording is open and the sink has not
        // reported success. Setting Tag to "Stop" and calling the click handler directly runs its
        // stop branch, which resets the button and reports the failed recording. A successful run
        // does not enter here, so the button keeps reading "Stop Recording" until pressed.
        if (this.blnRecordingStarted && Simulator.State == SimulationState.Stopping && textSink != null && !textSink.IsRecordingSuccess)
        {
          this.btnStartRecording.Tag = "Stop";
          this.StartRecording_Click(null, new EventArgs());
        }
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "Simulator_StateChanged", ex.Message);       
      }
    }

    /// <summary>
    /// Loads the list of profiles available in the current station.
    /// </summary>
    private void LoadProfilesFromStation()
    {
      // Assumes the active project is a Station. A missing attribute yields an empty collection;
      // otherwise the stored string is parsed back with the same XmlSerializer type that
      // SaveProfileDataToStation writes.
      Station station = Project.ActiveProject as Station;
      object profileData;
      station.Attributes.TryGetValue(PTS_ATTRIBUTE, out profileData);
      if (profileData == null)
        this.profileCollection = new ProfileCollection();
      else
      {
        XmlSerializer serializer = new XmlSerializer(typeof(ProfileCollection));
        XmlTextReader reader = new XmlTextReader(new StringReader(profileData.ToString()));
        this.profileCollection = serializer.Deserialize(reader) as ProfileCollection;
      }
      foreach (Profile profile in this.profileCollection.Profiles)
      {
        ListViewItem item = new ListViewItem(profile.ProfileName);
        item.Tag = profile;
        // Only an Executed profile gets the check icon. Recorded and None profiles show the
        // warning icon.
        item.ImageIndex = profile.Status == ProfileStatus.Executed ? CheckIconIndex:WarningIconIndex;
        this.lvwProfiles.Items.Add(item);
        // Each loaded profile's StatusChanged is hooked so icons follow any later change to
        // Status, including those made by PTSAPI.
        profile.StatusChanged+= new Profile.StatusChangeNotifierEventHandler(Profile_StatusChanged);
      }
      // The profile whose name equals the saved LastSelectedProfileName becomes active. If no name
      // matches, FirstOrDefault yields null and LoadProfileData(null) leaves the panel without an
      // active profile.
      if (profileCollection.Profiles.Count > 0)
      {
        Profile selectedProfile = profileCollection.Profiles.Where(profile => profile.ProfileName.Equals(this.profileCollection.LastSelectedProfileName)).FirstOrDefault();
        this.LoadProfileData(selectedProfile);
      }
    }

    /// <summary>
    /// Changes the icon displayed on the tab pages of Paint Deposition
    /// </summary>
    private void ChangeIconOnStatusChange()
    {
      // With no active profile all three step tabs warn. The Results tab icon is never changed.
      if (activeProfile == null)
      {
        this.tpgRecordPath.ImageIndex = WarningIconIndex;
        this.tpgSelectPanels.ImageIndex = WarningIconIndex;
        this.tpgRunSimulation.ImageIndex = WarningIconIndex;
        return;
      }

      ProfileStatus status = this.activeProfile.Status;
      // Executed means every step is done, so the list item and all step tabs show the check icon.
      if (status == ProfileStatus.Executed)
      {
        this.CurrentNode.ImageIndex = CheckIconIndex;
        this.tpgRecordPath.ImageIndex = CheckIconIndex;
        this.tpgSelectPanels.ImageIndex = CheckIconIndex;
        this.tpgRunSimulation.ImageIndex = CheckIconIndex;
        return;
      }

      // Otherwise the list item warns and each tab reflects its own step. For example, a Recorded
      // profile with two selected panels gives: Record Path check, Select Panels check, Run
      // Simulation warning.
      this.CurrentNode.ImageIndex = WarningIconIndex;
      this.tpgRecordPath.ImageIndex = status == ProfileStatus.Recorded || status == ProfileStatus.Executed ? CheckIconIndex:WarningIconIndex;
      this.tpgSelectPanels.ImageIndex = activeProfile.SelectedPanels.Count > 0 ? CheckIconIndex : WarningIconIndex;
      this.tpgRunSimulation.ImageIndex = status == ProfileStatus.Executed ? CheckIconIndex:WarningIconIndex;
    }

    /// <summary>
    /// Gets the current selected node in Profiles list view.
    /// </summary>
    private ListViewItem CurrentNode
    {
      get
      {
        // Matches the list item by its text against the active profile's name, not by its Tag.
        // Profile names must therefore be unique in the list. The result is null when there is no
        // active profile or no item matches.
        return this.lvwProfiles.Items.Cast<ListViewItem>().Where(item => this.activeProfile != null && item.Text == this.activeProfile.ProfileName).FirstOrDefault();
      }
    }
  
    /// <summary>
    /// Adds a new profile to the profiles list
    /// </summary>     
    private void AddProfile()
    {
      // The red fore colour marks the active profile's item, so the previous item turns black
      // before the new profile takes over.
      if (activeProfile != null)
        this.CurrentNode.ForeColor = Color.Black;
      Profile profile = new Profile();
      // The date is set to today, and LoadResultsTab later shows it as the executed date until a
      // simulation replaces it.
      profile.ProfileName = GetDefaultProfileName();
      profile.DateTime = DateTime.Today;
      Station station = Project.ActiveProject as Station;
      // Creates one brush map per virtual controller, each starting as "DefaultBrush".
      // LoadBrushSpecifications blanks that name if the controller has no matching .bs file.
      foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsControllerInfo controller in PaintAddin.myVc.RsVirtControllers.List)
      {
        ControllerProgramsBrushMap controllerProgramsBrushMap = new ControllerProgramsBrushMap();
        controllerProgramsBrushMap.ControllerName = controller.ShortName;
        controllerProgramsBrushMap.BrushName = "DefaultBrush";
        profile.ControllerProgramsBrushMap.Add(controllerProgramsBrushMap);
      }
      // LastSelectedProfileName is updated so that this profile is reselected after the station is
      // reloaded.
      this.profileCollection.Profiles.Add(profile);
      this.profileCollection.LastSelectedProfileName = profile.ProfileName;
      // activeProfile is set before the list item is added. Profiles_SelectedIndexChanged
      // therefore sees the selected name equal to the active one and returns without reloading.
      this.activeProfile = profile;
      profile.StatusChanged += new Profile.StatusChangeNotifierEventHandler(Profile_StatusChanged);
      if (this._api != null)
        _api.ActiveProfile = activeProfile;
      // Clearing the selection first leaves the new item as the only selected entry.
      this.lvwProfiles.SelectedItems.Clear();
      ListViewItem newItem = new ListViewItem(string.Format("{0}", this.activeProfile.ProfileName), 0);
      newItem.Tag = profile;
      newItem.ImageIndex = WarningIconIndex;
      newItem.EnsureVisible();
      newItem.ForeColor = Color.Red;
      newItem.Selected = true;
      lvwProfiles.Items.Add(newItem);
      // Syncs the source radio buttons with the new profile. SimulationSource_CheckedChanged
      // returns early because the value already matches.
      rbJobQueue.Checked = this.activeProfile.IsJobQueueExection;
      // Refreshes the record, brush and panel grids for the empty profile, then sets the icons and
      // control states. Marks the station dirty so the new profile is saved.
      this.LoadRecordedPrograms();
      this.LoadBrushSpecifications();
      this.LoadPanels();
      this.ChangeIconOnStatusChange();
      this.UpdateControls();
      this.SetWindowDirty(true);     
    }

    /// <summary>
    /// ProfileStatus Changed
    /// </summary>
    private void Profile_StatusChanged()
    {
      ChangeIconOnStatusChange();
    }

    /// <summary>
    /// Deletes the specified profile from the profiles list
    /// </summary>
    /// <param name="profileName">The name of the profile to be deleted</param>
    private void DeleteProfile(string profileName)
    {
      // No is the default button, so pressing Enter does not delete.
      DialogResult result = (MessageBox.Show("Are you sure to delete " + profileName + " permanently?", "Delete Profile",
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2));
      if (result == DialogResult.No)
        return;
      // Removes by the active profile's name. Both callers pass that same name.
      profileCollection.Profiles.RemoveAll(item => item.ProfileName == activeProfile.ProfileName);
      // The list item is removed before the active profile changes, because CurrentNode finds it
      // through the active profile's name.
      this.lvwProfiles.Items.Remove(this.CurrentNode);
      // The first remaining profile in collection order becomes active.
      if (profileCollection.Profiles.Count > 0)
      {
        this.LoadProfileData(profileCollection.Profiles[0]);
      }
      else
      {
        // With no profiles left, the grids are cleared by hand and the designer placeholder image
        // is restored from resources. LoadProfileData(null) does neither of these itself.
        this.dgvRecordedPrograms.Rows.Clear();
        this.dgvSelectedPanels.Rows.Clear();
        this.dgvAvailablePanels.Rows.Clear();
        this.dgvBrushSpecification.Rows.Clear();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(Functionality.PaintThickness.PaintDeposition));
        picPaintDeposition.Image = ((System.Drawing.Image)(resources.GetObject("picPaintDeposition.Image")));
        this.LoadProfileData(null);
      }
      SetWindowDirty(true);
    }

    /// <summary>
    /// Update the statusmessage
    /// </summary>
    /// <param name="message">Status Message</param>
    private void UpdateStatusMessage(string message)
    {
      this.toolStripStatusMessage.Text = message;
    }

    /// <summary>
    /// Empty method
    /// </summary>
    /// <param name="style">ProgressbarStyle</param>
    private void UpdateProgressBar(ProgressBarStyle style)
    {
    }

    /// <summary>
    /// Loads profile data based on the selected profile
    /// </summary>
    /// <param name="profile">Profile</param>
    private void LoadProfileData(Profile profile)
    {
      // A null profile only detaches the API and updates icons and controls. Grids keep their
      // rows, which is why DeleteProfile clears them before passing null.
      if (profile == null)
      {
        this.activeProfile = null;
        if (this._api != null)
          _api.ActiveProfile = activeProfile;
      }
      else
      {
        this.activeProfile = profile;
        if (this._api != null)
          _api.ActiveProfile = activeProfile;
        // Both radio buttons are set explicitly. The CheckedChanged events this raises find the
        // flag already matching and do nothing.
        rbJobQueue.Checked = this.activeProfile.IsJobQueueExection;
        rbSimulationSetup.Checked = !this.activeProfile.IsJobQueueExection;
        // Every tab is rebuilt from the new profile: recorded programs, brush specifications,
        // panels, results image, and finally the texture on its parts.
        this.LoadRecordedPrograms();
        this.LoadBrushSpecifications();
        this.LoadPanels();
        this.LoadResultsTab();
        this.ShowOnWorkpiece();
        // Saves the choice so LoadProfilesFromStation reselects this profile next time.
        this.profileCollection.LastSelectedProfileName = activeProfile.ProfileName;
        // Selection is cleared and then reapplied to the item found by name, which is coloured red
        // and scrolled into view.
        this.lvwProfiles.SelectedItems.Clear();
        ListViewItem item = CurrentNode;
        item.ForeColor = Color.Red;
        item.Selected = true;
        item.EnsureVisible();
        this.lvwProfiles.EnsureVisible(item.Index);
      }
      this.ChangeIconOnStatusChange();
      this.UpdateControls();
    }

    /// <summary>
    /// loads the results in results tab
    /// </summary>
    private void LoadResultsTab()
    {
      // File.Exists is false for a missing or null path, so a profile that never ran a simulation
      // shows the designer placeholder image.
      if (File.Exists(activeProfile.ImageFilePath))
      {
          picPaintDeposition.Load(activeProfile.ImageFilePath);
      }
      else
      {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(Functionality.PaintThickness.PaintDeposition));
        picPaintDeposition.Image = ((System.Drawing.Image)(resources.GetObject("picPaintDeposition.Image")));
      }
      // Shows the profile's DateTime, which AddProfile sets to today and RunSimulation_Click sets
      // to the moment the run finished.
      lblExecutedDate.Text = activeProfile.DateTime.ToString();
      // Brush names are comma-joined; an empty name leaves an empty slot, e.g. maps "A" and ""
      // give "A,".
      List<string> brushList = activeProfile.ControllerProgramsBrushMap.Select(item => item.BrushName).ToList();
      lblBrushspecValue.Text = string.Join(",",brushList);
    }

    /// <summary>
    /// Update the controls based on the active profile
    /// </summary>
    private void UpdateControls()
    {
      // One chained assignment enables the tab control, the four step groups and the results group
      // only when a profile is active.
      this.tabSteps.Enabled = this.groupRecordPath.Enabled = this.groupSelectPanels.Enabled = this.groupRunSimulation.Enabled=this.groupDetails.Enabled = this.activeProfile != null;
      if (this.activeProfile != null)
      {
        // Run Simulation needs at least a recording, i.e. any status other than None. Without an
        // active profile the button keeps its last state inside the disabled tabs.
        this.btnRunSimulation.Enabled = this.activeProfile.Status != ProfileStatus.None;
      }
      // Copy and Delete need at least one profile in the collection.
      this.btnCopyProfile.Enabled = this.btnDeleteProfile.Enabled = this.profileCollection.Profiles.Count > 0;
      // UpdateNavigationButtons dereferences activeProfile when the Results tab is shown.
      this.UpdateNavigationButtons();
    }

    /// <summary>
    /// Enabled/Disables Panel based on the Events from Paint Program. 
    /// </summary>
    /// <param name="connected"></param>
    public void OnControllerStatusChanged(bool connected)
    {
      // Disables the whole panel while the controller is disconnected, and re-enables it on
      // reconnection.
      this.Enabled = connected;
    }

    /// <summary>
    /// Event handler called when Add Profile is clicked
    /// </summary>
    /// <param name="sender">Add Profile Button</param>
    /// <param name="e">EventArgs</param>
    private void AddProfile_Click(object sender, EventArgs e)
    {
      try
      {
        AddProfile();
      }
      catch(Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "AddProfile_Click", ex.Message.ToString());        
      }
    }

    /// <summary>
    /// Generates a new profile name based on the last profile name in the collection
    /// </summary>
    /// <returns></returns>
    private string GetDefaultProfileName()
    {
      // Takes the integer after the last underscore of every profile name and adds one to the
      // largest. For example, Profile_1, Profile_3 and Profile_1_2 give 1, 3 and 2, so the result
      // is Profile_4. A non-numeric suffix counts as 0.
      string profileName = "Profile_1";
      if (this.profileCollection.Profiles != null && this.profileCollection.Profiles.Count > 0)
      {
        int max = this.profileCollection.Profiles.Select(prof => { int n; return int.TryParse(prof.ProfileName.Substring(prof.ProfileName.LastIndexOf('_') + 1), out n) ? n : 0; }).ToList().Max();
        max++;
        profileName = "Profile_" + max.ToString();
      }
      return profileName;
    }

    /// <summary>
    /// Click event handler for Start Recording
    /// </summary>
    /// <param name="sender">Record Button</param>
    /// <param name="e">EventArgs</param>
    private void StartRecording_Click(object sender, EventArgs e)
    {
      try
      {
        // The API is built on first use with the current profile. Later profile changes reach it
        // through ActiveProfile.
        if (this._api == null)
          this._api = new PTSAPI(this.activeProfile,this.profileCollection.PaintViewParameters);

        Station station = Project.ActiveProject as Station;
        // The button's Tag holds the toggle state. The designer starts it at "Start", and the stop
        // branch and the catch block set it back.
        if (btnStartRecording.Tag.ToString() == "Start")
        {
          this.blnRecordingStarted = true;
          // Subscribes the API to the controllers and hooks the recorder's text sink so each
          // program switch reaches TextSink_ProgramChanged.
          this._api.SubscribeToControllers();
          this.textSink = (DataRecorderTextSink)Simulator.DataRecorder.Sinks["RsPaintTextSink"];
          this.textSink.ProgramChanged -= new DataRecorderTextSink.ProgramChangedEventHandler(TextSink_ProgramChanged);
          this.textSink.ProgramChanged += new DataRecorderTextSink.ProgramChangedEventHandler(TextSink_ProgramChanged);
          // In job-queue mode recording is refused unless some controller reports queued jobs.
          if (this.activeProfile.IsJobQueueExection)
          {
            // Iterate through each controller checking to see if there are any jobs in the queue.
            if (IsJobsPresent() == false)
            {
              MessageBox.Show("No programs to record. Please add programs using Job Queue or Simulation Setup.", "Record Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            // For every connected virtual controller, takes RAPID mastership and resets the first
            // task's program pointer to routine "main" in module "mainloop" whenever the entry
            // point is not "main". Controller errors are swallowed so one controller cannot stop
            // the others. The using block releases mastership.
            foreach (RsIrc5Controller rsController in station.Irc5Controllers)
            {
              DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsControllerInfo lCtrl = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(rsController);
              if (lCtrl != null && lCtrl.VirtController != null && lCtrl.VirtController.Connected)
              {
                using (Mastership m = Mastership.Request(lCtrl.VirtController.Rapid))
                {
                  try
                  {
                    // setProgram pointer of the task again, to synchronise with present program name.
                    if (rsController.Tasks[0].EntryPoint.ToString() != "main")
                    {
                      lCtrl.VirtController.Rapid.GetTask(rsController.Tasks[0].ToString()).SetProgramPointer("mainloop", "main");
                    }
                  }
                  catch (GenericControllerException)
                  {
                  }
                }
              }
            }
            
          }
          // Clears the success flag so only this run can mark the recording as successful.
          this.textSink.IsRecordingSuccess = false;
          UpdateProgressBar(ProgressBarStyle.Marquee);
          UpdateStatusMessage("Initializing...");
          // Clearing the last pair makes the first program of the new run get recorded even if it
          // equals the last one of the previous run.
          this.lastRecordedController = string.Empty;
          this.lastRecordedProgram = string.Empty;
          // A new recording replaces the old one: grid rows and every controller's program list
          // are emptied. The status drops to None even if the profile had been executed.
          this.dgvRecordedPrograms.Rows.Clear();
          activeProfile.ControllerProgramsBrushMap.ForEach(item => { item.RecordedPrograms.Clear(); });
          this.activeProfile.Status = ProfileStatus.None;
          this.ChangeIconOnStatusChange();
          this.UpdateControls();
          CommandBarButton playCommandBarButton = CommandBarButton.FromID("SimulationPlay");
          // Turns the button into Stop and locks the source and recorded-program controls while
          // the simulation runs.
          this.btnStartRecording.Text = "Stop Recording";
          this.btnStartRecording.Tag = "Stop";
          this.btnStartRecording.Image = Properties.Resources.Record_Stop;
          this.groupRecordedProrgams.Enabled = false;
          this.groupSimulationSource.Enabled = false;
          this.btnClearRecordings.Enabled = false;         
          // Program changes now arrive through TextSink_ProgramChanged until the user presses Stop
          // or the simulator stops on its own.
          Simulator.Start();

        }
        else
        {
          // The simulator is only stopped when still running. When this branch is entered from
          // Simulator_StateChanged the state is already Stopping, so Stop is not called again.
          this.blnRecordingStarted = false;
          this.textSink.ProgramChanged -= new DataRecorderTextSink.ProgramChangedEventHandler(TextSink_ProgramChanged);
          CommandBarButton stopSimulationCommand = CommandBarButton.FromID("SimulationStop");
          if (Simulator.State == SimulationState.Running)
          {
            Simulator.Stop();
          }
          // On failure the program names gathered so far stay in the brush maps but are not shown.
          // The status stays None from the start branch.
          if (!this.textSink.IsRecordingSuccess)
          {
            this.txtCurrentRecording.Text = string.Empty;
            MessageBox.Show("Error while recording path.", "Painting Powerpac", MessageBoxButtons.OK, MessageBoxIcon.Error);
            UpdateStatusMessage("Path Recording Failed.");
          }
          else
          {
            LoadRecordedPrograms();
            this.txtCurrentRecording.Text = string.Empty;
            // Recorded is set only if at least one controller received a program. A run without
            // program changes leaves None, which keeps Run Simulation disabled.
            if (this.activeProfile.ControllerProgramsBrushMap.Exists(item => item.RecordedPrograms.Count() > 0))
            {
              activeProfile.Status = ProfileStatus.Recorded;
            }
            else
            {
              activeProfile.Status = ProfileStatus.None;
            }
            UpdateStatusMessage("Paths recorded successfully.");
          }

          // Restores the Start state of the button and unlocks the controls locked during
          // recording.
          this.btnStartRecording.Text = "Start Recording";
          this.btnStartRecording.Tag = "Start";
          this.btnStartRecording.Image = Properties.Resources.Record_Start;
          this.groupRecordedProrgams.Enabled = true;
          this.groupSimulationSource.Enabled = true;
          this.btnClearRecordings.Enabled = true;
          UpdateProgressBar(ProgressBarStyle.Blocks);
        }
        // Common tail for both branches: refresh icons and controls and mark the station dirty.
        this.ChangeIconOnStatusChange();
        this.UpdateControls();
        this.SetWindowDirty(true);

      }
      catch (Exception ex)
      {
        // Any exception resets the button to its Start state and reports failure. The cleared
        // recordings and the None status set before the exception remain.
        this.txtCurrentRecording.Text = string.Empty;
        MessageBox.Show("Error while recording path.", "Painting Powerpac", MessageBoxButtons.OK, MessageBoxIcon.Error);
        UpdateStatusMessage("Path Recording Failed.");
        this.btnStartRecording.Text = "Start Recording";
        this.btnStartRecording.Tag = "Start";
        this.btnStartRecording.Image = Properties.Resources.Record_Start;
        this.groupRecordedProrgams.Enabled = true;
        this.groupSimulationSource.Enabled = true;
        this.btnClearRecordings.Enabled = true;
        UpdateProgressBar(ProgressBarStyle.Blocks);
        PaintAddin.OutputLog(LogMessageSeverity.Error, "StartRecording_Click", ex.Message.ToString());        
      }
    }
    
    /// <summary>
    /// Called when a program is changed to record the paths
    /// </summary>
    /// <param name="controllerName"></param>
    /// <param name="programName"></param>
    private void TextSink_ProgramChanged(string controllerName, string programName)
    {
      try
      {
        // Consecutive duplicates are skipped, but a program that returns later is recorded again.
        // For example, A, A, B, A on one controller records A, B, A.
        if (programName == lastRecordedProgram && controllerName == lastRecordedController)
          return;
        // In job-queue mode the displayed name is "Program" followed by the name minus its first
        // character, e.g. "J12" shows as "Program12". The stored name keeps the raw form.
        string programDisplayName = this.activeProfile.IsJobQueueExection == true ? string.Format("Program{0}", programName.Substring(1)) : programName;
        this.txtCurrentRecording.Text = programDisplayName;
        UpdateStatusMessage(string.Format("Recording Path... Current Recording : {0}", programDisplayName));
        // A controller that is not yet in the profile gets a new map with no brush name.
        // RunSimulation_Click then refuses to run until a brush is chosen for it.
        ControllerProgramsBrushMap map = activeProfile.ControllerProgramsBrushMap.Where(item => item.ControllerName == controllerName).FirstOrDefault();
        if (map == null)
        {
          map = new ControllerProgramsBrushMap();
          map.ControllerName = controllerName;
          activeProfile.ControllerProgramsBrushMap.Add(map);
        }
        map.RecordedPrograms.Add(programName);
        lastRecordedProgram = programName;
        lastRecordedController = controllerName;
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "TextSink_ProgramChanged", ex.Message.ToString());       
      }
    }

    /// <summary>
    /// Event handler called when Next button is clicked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Next_Click(object sender, EventArgs e)
    {
      try
      {
        // Next is disabled on the last tab by UpdateNavigationButtons. An index past the end would
        // throw, and the exception is only logged.
        tabSteps.SelectedTab = tabSteps.TabPages[tabSteps.SelectedIndex + 1];
        UpdateNavigationButtons();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "Next_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Event handler called when Back Button is clicked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Back_Click(object sender, EventArgs e)
    {
      try
      {
        // Back is disabled on the first tab, so the index stays at zero or above in normal use.
        tabSteps.SelectedTab = tabSteps.TabPages[tabSteps.SelectedIndex - 1];
        UpdateNavigationButtons();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "Back_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Enables/Distabled next and back buttons
    /// </summary>
    private void UpdateNavigationButtons()
    {
      // The four tabs are indexed 0 to 3. Back is disabled at 0 and Next at the last index.
      int index = tabSteps.SelectedIndex;
      this.btnBack.Enabled = index != 0;
      this.btnNext.Enabled = index < tabSteps.TabPages.Count - 1;

      // Index 3 is the Results tab. Export is enabled whenever the profile holds an image path.
      if (index == 3)
      {
        if (this.activeProfile == null || this.activeProfile.ImageFilePath == null)
        {
          this.btnSaveImage.Enabled = false;
        }
        else
        {
          this.btnSaveImage.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Event handler called when simulation source is changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SimulationSource_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        // Both radio buttons share this handler, and each switch raises it once per button. The
        // handler reads rbJobQueue.Checked every time, so whichever event comes second finds the
        // flag already set and returns; the same happens when LoadProfileData sets the buttons.
        if (this.activeProfile.IsJobQueueExection == rbJobQueue.Checked)
          return;
        this.activeProfile.IsJobQueueExection = rbJobQueue.Checked;
        ChangeIconOnStatusChange();
        this.UpdateControls();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "SimulationSource_CheckedChanged", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Runs the Job Queue/Simulation Setup command based on simulation source.
    /// </summary>
    /// <param name="sender">Edit Button</param>
    /// <param name="e">EventArgs</param>
    private void Edit_Click(object sender, EventArgs e)
    {
      try
      {
        // Opens the ribbon command matching the profile's source, where the user edits the jobs or
        // the simulation setup that the next recording will run.
        if (this.activeProfile.IsJobQueueExection)
        {
          CommandBarButton jobQueueCommand = CommandBarButton.FromID("Rbn_Production_JobQueue_ID");
          jobQueueCommand.Execute();
        }
        else
        {
          CommandBarButton simulationSetupCommand = CommandBarButton.FromID("SimulationSetup");
          simulationSetupCommand.Execute();
        }
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "Edit_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Clears recordings in the current profile
    /// </summary>
    /// <param name="sender">Clear Button</param>
    /// <param name="e">EventArgs</param>
    private void ClearRecordings_Click(object sender, EventArgs e)
    {
      try
      {
        // Confirmation is asked only when simulation results exist. Otherwise the recordings are
        // cleared straight away.
        if (this.activeProfile.Status == ProfileStatus.Executed)
        {
          DialogResult result = MessageBox.Show("All Recorded programs will be cleared along with the simulation results. Do you want to continue?", "Painting Powerpac", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
          if (result == DialogResult.No)
            return;
        }
        // Clears the grid and every controller's program list. Status None then disables Run
        // Simulation via UpdateControls.
        this.dgvRecordedPrograms.Rows.Clear();
        activeProfile.ControllerProgramsBrushMap.ForEach(item => { item.RecordedPrograms.Clear(); });
        this.activeProfile.Status = ProfileStatus.None;
        this.ChangeIconOnStatusChange();
        this.UpdateControls();
        SetWindowDirty(true);
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "ClearRecordings_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// deletes the currently selected profile
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteProfile_Click(object sender, EventArgs e)
    {
      try
      {
        // Without an active profile nothing is deleted; the user is only told to pick one.
        if (this.activeProfile == null)
        {
          MessageBox.Show("Please select a profile to delete.", "Painting Powerpac", MessageBoxButtons.OK,
            MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
        }
        else
        {
          this.DeleteProfile(this.activeProfile.ProfileName);
        }
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "DeleteProfile_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Reloads the programs in the programs group based on the current simulation source
    /// </summary>
    private void LoadRecordedPrograms()
    {
      // Only controllers with at least one recorded program get a row. The program cell text comes
      // from the map, which is told whether job-queue naming applies.
      this.dgvRecordedPrograms.Rows.Clear();
      if (activeProfile != null)
      {

        foreach (var item in activeProfile.ControllerProgramsBrushMap)
        {
          if (item.RecordedPrograms.Count > 0)
          {
            int index = this.dgvRecordedPrograms.Rows.Add(new object[] { item.ControllerName });
            this.dgvRecordedPrograms[this.cJobs.Index, index].Value = item.GetConcatenatedProgramNames(activeProfile.IsJobQueueExection);
          }
        }
      }
      this.dgvRecordedPrograms.ClearSelection();
    }

    /// <summary>
    /// Loads the brush specifications using the current controller
    /// </summary>
    private void LoadBrushSpecifications()
    {
      if (activeProfile == null)
        return;
      // Builds one row per brush map. Each row's combo lists the .bs files in that controller's
      // BrushSpecification folder under its base directory.
      Station station = Project.ActiveProject as Station;
      int index = 0;
      this.dgvBrushSpecification.Rows.Clear();
      foreach (var item in activeProfile.ControllerProgramsBrushMap)
      {
        this.dgvBrushSpecification.Rows.Add(new object[] { item.ControllerName });
        RsIrc5Controller rsController;
        station.Irc5Controllers.TryGetIrc5Controller(item.ControllerName, out rsController);
        DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsControllerInfo ctrl = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(rsController);
        string[] lFiles = Directory.GetFiles(ctrl.BaseDirectory + "\\BrushSpecification");
        List<string> brushList = new List<string>();

        foreach (string path in lFiles)
        {
          // The file name is the last backslash-separated segment with ".bs" removed, e.g.
          // "...\BrushSpecification\Wide.bs" becomes "Wide".
          string[] pathArray = path.Split('\\', '/');
          string fileName = pathArray[pathArray.Length - 1];
          if (fileName.EndsWith(".bs"))
            fileName = fileName.Replace(".bs", "");
          // Combo items belong to each cell, so they are added per row and duplicates are skipped.
          DataGridViewComboBoxCell brushCell = (DataGridViewComboBoxCell)this.dgvBrushSpecification[bsColumn.Index, index];
          if (brushCell.Items.Contains(fileName) == false)
            brushCell.Items.Add(fileName);
          // brushList collects this controller's file names so the saved brush name can be checked
          // against them below.
          brushList.Add(fileName);
        }
        // A saved brush with no file left is blanked. An Executed profile drops to Recorded
        // because its result no longer matches the settings, and the empty name blocks Run
        // Simulation until a brush is chosen.
        if (!string.IsNullOrEmpty(item.BrushName))
        {
          if (brushList.Contains(item.BrushName) == false)
          {
            item.BrushName = string.Empty;
            if (activeProfile.Status == ProfileStatus.Executed)
            {
              activeProfile.Status = ProfileStatus.Recorded;
              ChangeIconOnStatusChange();
              UpdateControls();
            }
          }
        }
        // The row Tag holds the map so Brush_SelectionChangeCommitted can write the chosen name
        // straight back into the profile.
        this.dgvBrushSpecification[bsColumn.Index, index].Value = item.BrushName;
        this.dgvBrushSpecification.Rows[index].Tag = item;
        index++;
      }
      // Selects the first row, which raises RowEnter and shows that brush's parameters.
      if (this.dgvBrushSpecification.Rows.Count > 0)
        this.dgvBrushSpecification.Rows[0].Selected = true;
    }

    /// <summary>
    /// When Profile is Selected in Profiles Group, active profile is changed and 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Profiles_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // Returns when the selection is empty, which happens while the list view moves its
        // selection, and when the clicked item is already the active profile.
        if (this.lvwProfiles.SelectedItems.Count == 0 || (activeProfile != null && activeProfile.ProfileName.Equals((this.lvwProfiles.SelectedItems[0].Tag as Profile).ProfileName)))
          return;
        ListViewItem currentNode = this.CurrentNode;
        // The previously active item loses its red colour before LoadProfileData paints the new
        // one.
        if (currentNode != null)
          currentNode.ForeColor = Color.Black;
        this.LoadProfileData(this.lvwProfiles.SelectedItems[0].Tag as Profile);
        this.SetWindowDirty(true);
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "Profiles_SelectedIndexChanged", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Gets the available panels in the station
    /// </summary>
    private void GetAvailablePanels()
    {
      // Rebuilt from the workpiece tree. Each pair is keyed by the component's UniqueId plus the
      // panel name, and also keeps the display name that the rename and deletion handlers match
      // on.
      this.lstAllPanels.Clear();
      foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeBreakedWorkpiece workpieceNode in DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpieces.Instance.Nodes)
      {
        foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.Panel1 panel in workpieceNode.PanelCollection)
        {
          WorkpiecePanelPair pair = new WorkpiecePanelPair(workpieceNode.Component.UniqueId, workpieceNode.Component.DisplayName, panel.Name);
          this.lstAllPanels.Add(pair);
        }
      }      
    }

    /// <summary>
    /// Loads the available panels and selected panels in the selectp panels datagridview's 
    /// </summary>
    private void LoadPanels()
    {
      // The selected grid lists the profile's pairs in stored order. The available grid gets all
      // pairs not selected, matched by unique id and panel name rather than object identity,
      // because pairs read from the station XML are separate objects.
      if (activeProfile == null)
        return;
      this.dgvSelectedPanels.Rows.Clear();
      this.activeProfile.SelectedPanels.ForEach(panel =>
      {
        int rowIndex = this.dgvSelectedPanels.Rows.Add(new object[] { panel.WorkpieceName,panel.PanelName });
        this.dgvSelectedPanels.Rows[rowIndex].Tag = panel;
      });

      this.dgvAvailablePanels.Rows.Clear();
      List<WorkpiecePanelPair> availablePanels = lstAllPanels.Where(item => !this.activeProfile.SelectedPanels.Exists(panel => panel.WorkpieceUniqueID == item.WorkpieceUniqueID && panel.PanelName == item.PanelName)).ToList();
      availablePanels.ForEach(panel =>
      {
        // Rows are only added while the grid has columns.
        if (this.dgvAvailablePanels.ColumnCount > 0)
        {
          int rowIndex = this.dgvAvailablePanels.Rows.Add(new object[] { panel.WorkpieceName, panel.PanelName });
          this.dgvAvailablePanels.Rows[rowIndex].Tag = panel;
        }
      });
      this.dgvAvailablePanels.ClearSelection();
      this.dgvSelectedPanels.ClearSelection();

      // The tab icon is updated here directly because LoadPanels runs on its own when the tab is
      // shown.
      this.tpgSelectPanels.ImageIndex = this.activeProfile.SelectedPanels.Count > 0 ? CheckIconIndex : WarningIconIndex;
      // The first selected pair is highlighted in the graphics, or the first available pair when
      // nothing is selected.
      if (this.dgvSelectedPanels.Rows.Count > 0)
      {
        this.dgvSelectedPanels.Rows[0].Selected = true;
        WorkpiecePanelPair pair = this.dgvSelectedPanels.Rows[0].Tag as WorkpiecePanelPair;
        if (pair!=null)
          HighlightPanelInGraphics(pair.WorkpieceUniqueID, this.dgvSelectedPanels[cSelectedPanels.Index, 0].Value.ToString());
      }
      else if (this.dgvAvailablePanels.Rows.Count > 0)
      {
        this.dgvAvailablePanels.Rows[0].Selected = true;
        WorkpiecePanelPair pair = this.dgvAvailablePanels.Rows[0].Tag as WorkpiecePanelPair;
        if (pair != null)
          HighlightPanelInGraphics(pair.WorkpieceUniqueID, this.dgvAvailablePanels[cAvailablePanels.Index, 0].Value.ToString());
      }
      // Move-left buttons need selected rows and move-right buttons need available rows.
      this.btnMoveAllLeft.Enabled = this.btnMoveLeft.Enabled = this.dgvSelectedPanels.RowCount > 0;
      this.btnMoveAllRight.Enabled = this.btnMoveRight.Enabled = this.dgvAvailablePanels.RowCount > 0;
    }

    private void EditBrushSpecification_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Checks whether atleast on job is present in job queue
    /// </summary>
    /// <returns></returns>
    private bool IsJobsPresent()
    {
      // Returns true at the first controller whose RAPID variable nJobQueueSize in module qdata of
      // task pnttask is above zero. Controllers without a virtual controller are skipped.
      bool isJobsPresent = false;
      Station rsStation = Project.ActiveProject as Station;
      foreach (RsIrc5Controller controller in rsStation.Irc5Controllers)
      {
        DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsControllerInfo ctrl = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(controller);
        
        if (ctrl != null && ctrl.VirtController != null)
        {
          RapidData rd = ctrl.VirtController.Rapid.GetTask("pnttask").GetModule("qdata").GetRapidData("nJobQueueSize");
          int jobQueueSize = Convert.ToInt32(rd.StringValue);
          if (jobQueueSize > 0)
          {
            isJobsPresent = true;
            break;
          }
        }
      }
      return isJobsPresent;
    }

    /// <summary>
    /// Attach event handler for combo box drop down event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BrushSpecification_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      try
      {
        // The grid reuses its combo editing control, so removing the handler before adding it
        // keeps exactly one subscription.
        ComboBox combo = e.Control as ComboBox;
        if (combo != null)
        {
          combo.SelectionChangeCommitted -= Brush_SelectionChangeCommitted;
          combo.SelectionChangeCommitted += Brush_SelectionChangeCommitted;
        }
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "BrushSpecification_EditingControlShowing", ex.Message.ToString());        
      }
    }

    /// <summary>
    /// Brush change event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Brush_SelectionChangeCommitted(object sender, EventArgs e)
    {
      try
      {
        // EditedFormattedValue is read because the cell's Value is not yet committed when
        // SelectionChangeCommitted fires.
        DataGridViewComboBoxCell brushCell = this.dgvBrushSpecification[this.dgvBrushSpecification.CurrentCell.ColumnIndex, this.dgvBrushSpecification.CurrentCell.RowIndex] as DataGridViewComboBoxCell;
        object eic = brushCell.EditedFormattedValue;
        if (eic != null)
        {
          ControllerProgramsBrushMap brushMap = this.dgvBrushSpecification.Rows[this.dgvBrushSpecification.CurrentCell.RowIndex].Tag as ControllerProgramsBrushMap;
          // The chosen name goes into the row's map, and the parameter grid is rebuilt from that
          // brush's file and numbered.
          brushMap.BrushName = eic.ToString();
          this.dgvBrushParameters.Rows.Clear();
          string temp = brushMap.BrushName + ".bs";
          ReadFile(temp, brushMap.ControllerName);
          AddBrushNumbers();
          // A brush change makes an existing result out of date, so Executed drops to Recorded.
          if (activeProfile.Status == ProfileStatus.Executed)
          {
            activeProfile.Status = ProfileStatus.Recorded;
            ChangeIconOnStatusChange();
          }
          SetWindowDirty(true);
        }
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "Brush_SelectionChangeCommitted", ex.Message.ToString());       
      }
    }

    /// <summary>
    /// Shows/Hides the brush parameters in results tab
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ShowBrushParameters_CheckedChanged(object sender, EventArgs e)
    {
      // Collapsing the lower split panel hides the brush parameter grid while the specification
      // grid keeps its space.
      this.splitContainer1.Panel2Collapsed = !this.chkShowBrushParameters.Checked;
    }

    /// <summary>
    /// Loads the brush parameters when a new controller is selected in the brush specification datagridview.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BrushSpecification_RowEnter(object sender, DataGridViewCellEventArgs e)
    {
      try
      {
        // Skips rows with no brush chosen. The brush column value plus ".bs" is the file name, and
        // the controller column selects the folder.
        if (dgvBrushSpecification[bsColumn.Index, e.RowIndex].Value == null)
          return;
        string controllerName = dgvBrushSpecification[bsColumn.Index, e.RowIndex].Value.ToString();
        string brushName = controllerName + ".bs";
        string controller = dgvBrushSpecification[controllerColumn.Index, e.RowIndex].Value.ToString();
        this.dgvBrushParameters.Rows.Clear();
        ReadFile(brushName, controller);
        AddBrushNumbers();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "BrushSpecification_RowEnter", ex.Message.ToString());       
      }
    }

    /// <summary>
    /// Reads the Brush spec file for each controller to display the brush parameters
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="controllerName"></param>
    private void ReadFile(string fileName, string controllerName)
    {
      try
      {
        // An empty brush name produces ".bs", for which there is nothing to read.
        if (fileName != ".bs")
        {
          Station station = Project.ActiveProject as Station;
          #region get system directory
          RsIrc5Controller rsController;
          station.Irc5Controllers.TryGetIrc5Controller(controllerName, out rsController);
          DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsControllerInfo fromCtrl = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(rsController);
          
          // The file is read from <controller base directory>\BrushSpecification\<brush>.bs.
          string ctrlDir = fromCtrl.BaseDirectory;
          #endregion

          FileStream fs_source = new FileStream(ctrlDir + "\\BrushSpecification\\" + fileName, FileMode.Open, FileAccess.Read);
          StreamReader sr_source = new StreamReader(fs_source);
          try
          {

          // Fallback pitch comes from the template named "PaintDefaultTemplate". If no such
          // template exists, First throws and the catch below logs it.
          double brushPitch = PaintAddin.PpPreferences.Templates.PaintTemplatesList.Where(item => item.PaintTemplateName == "PaintDefaultTemplate")
              .Select(item => item.Pitch).First();
          string line = sr_source.ReadLine();
          int index = 0;
          int pitch = 0;
          int sprayDistance = 100;
          // Each non-empty line is split on commas. The first two fields fill the Width and Length
          // columns.
          while (line != null)
          {
            if (line != "")
            {
              string[] lineStringArray = line.Split(',');
              // Only the first 999 non-empty lines become rows; index counts the non-empty lines.
              if (index + 1 <= 999)
              {
                // Pitch is the fifth field when a line has more than four fields; otherwise the
                // template pitch times 1000, rounded, e.g. 0.025 gives 25.
                if (lineStringArray.Length > 3 && lineStringArray.Length > 4)
                {
                  pitch = Convert.ToInt32(lineStringArray[4]);
                }
                else
                {
                  pitch = Convert.ToInt32(brushPitch * 1000);
                }
                // Spray distance is the sixth field when present; otherwise GetSprayDistance,
                // which rescans the station tool data for each such line.
                if (lineStringArray.Length > 3 && lineStringArray.Length > 4 && lineStringArray.Length > 5)
                {
                  sprayDistance = Convert.ToInt32(lineStringArray[5]);
                }
                else
                {
                  sprayDistance = GetSprayDistance();
                }
                dgvBrushParameters.Rows.Add(new object[]{
                lineStringArray[0].ToString(), 
                lineStringArray[1].ToString(),
                pitch,
                sprayDistance});
              }
              index++;
            }
            line = sr_source.ReadLine();
          }
          }
          finally
          {
            sr_source.Close();
            fs_source.Close();
          }
          // Clears the row selection so no parameter row appears highlighted.
          if (this.dgvBrushParameters.Rows.Count > 0)
          {
            foreach (DataGridViewRow row in dgvBrushParameters.Rows)
            {
              row.Selected = false;
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are logged under the brush specification label, and rows read before the failure
        // stay in the grid.
        PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "ReadFile : " + ex.Message);
      }
    }

    /// <summary>
    /// Retirves the spray distance from tool data
    /// </summary>
    /// <returns></returns>
    private int GetSprayDistance()
    {
      // Walks the active task's data declarations, and each tool data overwrites the result, so
      // the last one wins. tool0 or a name without an underscore gives 100. A name whose last
      // underscore segment is all digits gives that number, e.g. "tGun_250" gives 250. A name like
      // "tGun_a" leaves the previous value, and with no tool data the result is 0.
      int sprayDistance = 0;
      Station station = Project.ActiveProject as Station;
      foreach (var item in station.ActiveTask.DataDeclarations)
      {
        if (item is RsToolData && (item as RsToolData).Name.ToLower() != "tool0")
        {
          RsToolData toolData = (item as RsToolData);
          if (toolData.Name.Contains("_"))
          {
            string[] arr = toolData.Name.Split('_');
            if (System.Text.RegularExpressions.Regex.Match(arr[arr.Length - 1], "^[0-9]+$").Success)
            {
              sprayDistance = Convert.ToInt32(arr[arr.Length - 1]);
            }
          }
          else
          {
            sprayDistance = 100;
          }
        }
        else if (item is RsToolData && (item as RsToolData).Name.ToLower() =="tool0")
        {
          sprayDistance = 100;
        }
      }
      return sprayDistance;
    }

    /// <summary>
    /// Adds the brush parameter numbers to the rows
    /// </summary>
    private void AddBrushNumbers()
    {
      try
      {
        // Writes 1-based row numbers into the row header cells, which the designer sizes to 53
        // pixels wide.
        int iNumberIndex = 1;
        foreach (DataGridViewRow row in dgvBrushParameters.Rows)
        {
          if (iNumberIndex <= this.dgvBrushParameters.Rows.Count)
          {
            row.HeaderCell.Value = iNumberIndex.ToString();
            iNumberIndex++;
          }
        }
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, ResManager.GetString("L_BRUSHSPECIFICATION"), "AddBrushNumbers : " + ex.Message);
      }
    }

    /// <summary>
    /// Copies a profile with all control mappigs and panel mappings
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CopyProfile_Click(object sender, EventArgs e)
    {
      try
      {
        // Copying needs a list selection, and the clone is taken from activeProfile.
        if (this.lvwProfiles.SelectedItems.Count == 0)
        {
          MessageBox.Show("Please select a profile to copy.", "Painting Powerpac", MessageBoxButtons.OK,
            MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
          return;
        }
        Profile newProfile = this.activeProfile.CloneProfile();
        //Get previous max count
        List<string> splitList = profileCollection.Profiles.Select(profile => profile.ProfileName).ToList();
        splitList = splitList.Where(name => name.StartsWith(activeProfile.ProfileName + "_")).ToList();
        if (splitList.Count == 0)
        {
          newProfile.ProfileName = string.Format("{0}_{1}", this.activeProfile.ProfileName, 1);
        }
        else
        {
          int max = 0;
          foreach (string str in splitList)
          {
            int temp;
            bool empty = Int32.TryParse(str.Split('_').Last(), out temp);
            if (empty == true && temp > max)
            {
              max = temp;
            }
          }
          max = max + 1;
          newProfile.ProfileName = string.Format("{0}_{1}", this.activeProfile.ProfileName, max.ToString());
        }
        // The list icon follows the clone's status, and LoadProfileData makes the copy active,
        // finding its item by name.
        profileCollection.Profiles.Add(newProfile);
        newProfile.StatusChanged += new Profile.StatusChangeNotifierEventHandler(Profile_StatusChanged);
        this.CurrentNode.ForeColor = Color.Black;
        int imageIndex = newProfile.Status == ProfileStatus.Executed ? CheckIconIndex : WarningIconIndex;
        ListViewItem newItem = new ListViewItem(newProfile.ProfileName, imageIndex);
        newItem.Tag = newProfile;
        lvwProfiles.Items.Add(newItem);
        LoadProfileData(newProfile);
        SetWindowDirty(true);       
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "CopyProfile_Click", ex.Message);        
      }
    }

    /// <summary>
    /// Checks whether the edit button is clicked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BrushSpecification_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      try
      {
        // Only the Edit link column opens the editor; clicks on other cells do nothing here.
        if (e.ColumnIndex == this.cEdit.Index)
        {
          EditBrush();
        }
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "BrushSpecification_CellContentClick", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Opens the brush specification window to edit the selected controller brush specification
    /// </summary>
    private void EditBrush()
    {
      try
      {
        Station station = Project.ActiveProject as Station;
        RsIrc5Controller controller = null;
        // Controller comes from column 0 of the current row and brush from column 1. A document
        // window is built on every call but registered only when no window with that title is
        // open. ShowWindow then shows the window under that title, and SelectBS picks the row's
        // brush in the new control.
        station.Irc5Controllers.TryGetIrc5Controller(this.dgvBrushSpecification.CurrentRow.Cells[0].Value.ToString(), out controller);
        DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsControllerInfo fromCtrl = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(controller);
        DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic.LgTask logicTask = new DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic.LgTask(controller.Tasks[0]);
        string title = fromCtrl.ShortName + "_BrushSpecification";
        DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification.BrushSpecification brushSpecControl = new DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.BrushSpecification.BrushSpecification(logicTask);
        IPaintDocument docWindow = PaintAddin.service.CreateDocumentWindow(title, brushSpecControl, "BrushSpecification_" + fromCtrl.ShortName);
        if (!PaintAddin.service.IsDocumentOpen(title))
        {
          UIEnvironment.Windows.Add((Window)docWindow);
          PaintAddin.service.Documents.Add(docWindow);
          docWindow.DisplayAsDirty = false;
        }
        docWindow.Control.BackColor = UIEnvironment.VisualStyle.GetThemeColor(ThemeColor.DockedFormBackColor);
        PaintAddin.service.ShowWindow(title);
        brushSpecControl.SelectBS(this.dgvBrushSpecification.CurrentRow.Cells[1].Value.ToString());
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "btnEdit_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Moves a single panle to selected panels
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MoveRight_Click(object sender, EventArgs e)
    {
      try
      {
        // Adds the pair object held in the row Tag. With no selection the grids are still rebuilt.
        if (this.dgvAvailablePanels.SelectedRows.Count != 0)
        {
          WorkpiecePanelPair panel = this.dgvAvailablePanels.SelectedRows[0].Tag as WorkpiecePanelPair;
          activeProfile.SelectedPanels.Add(panel);
        }
        LoadPanels();
        UpdateStatusOnPanelChange();
        SetWindowDirty(true);
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "MoveRight_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Changes status and icon if a panel is removeved or added to selected panels list
    /// </summary>
    private void UpdateStatusOnPanelChange()
    {
      try
      {
        // Any panel change makes a result out of date: Executed drops to Recorded, and other
        // statuses stay as they are.
        if (this.activeProfile.Status == ProfileStatus.Executed)
        {
          this.activeProfile.Status = ProfileStatus.Recorded;
        }
        ChangeIconOnStatusChange();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "UpdateStatusOnPanelChange", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Moves a panel from selected panels to available panels
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MoveLeft_Click(object sender, EventArgs e)
    {
      try
      {
        // Removal is by reference. That works because LoadPanels tags selected rows with the very
        // objects in SelectedPanels.
        if (this.dgvSelectedPanels.SelectedRows.Count != 0)
        {
          WorkpiecePanelPair panel = this.dgvSelectedPanels.SelectedRows[0].Tag as WorkpiecePanelPair;
          activeProfile.SelectedPanels.Remove(panel);
        }
          // The station is marked dirty before the grids reload.
          SetWindowDirty(true);
          LoadPanels();
          UpdateStatusOnPanelChange();    
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "MoveLeft_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Moves all the panels to selected panels
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MoveAllRight_Click(object sender, EventArgs e)
    {
      try
      {
        // Replaces the selection with every pair in lstAllPanels, so the profile and the master
        // list share those objects.
        activeProfile.SelectedPanels.Clear();
        activeProfile.SelectedPanels.AddRange(this.lstAllPanels.ToArray());
        LoadPanels();
        UpdateStatusOnPanelChange();
        SetWindowDirty(true);
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "MoveAllRight_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Moves all panels to available panels
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MoveAllLeft_Click(object sender, EventArgs e)
    {
      try
      {
        activeProfile.SelectedPanels.Clear();
        LoadPanels();
        UpdateStatusOnPanelChange();
        SetWindowDirty(true);
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "MoveAllLeft_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Starts the simulation using the current profile.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RunSimulation_Click(object sender, EventArgs e)
    {
      try
      {
        Station station = Project.ActiveProject as Station;
        // Three checks run in order, each showing a message and returning: a recording exists,
        // panels are selected, and every controller map has a brush name.
        if (this.activeProfile.Status == ProfileStatus.None)
        {
          MessageBox.Show("No paths recorded. Please record path and try again.", "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (this.activeProfile.SelectedPanels == null || this.activeProfile.SelectedPanels.Count == 0)
        {
          MessageBox.Show("No Panels have been selected to start simulation. Please Select one or more panels. ", "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (this.activeProfile.ControllerProgramsBrushMap.Count == 0 || this.activeProfile.ControllerProgramsBrushMap.Exists(item => String.IsNullOrEmpty(item.BrushName)))
        {
          MessageBox.Show("Brush Specification not specified. Please select a brush specification for each controller. ", "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        IList<ProjectObject> selectedParts = new List<ProjectObject>();
        // Collects the parts of each panel node whose text matches a selected panel of the same
        // workpiece unique id. Each panel's parts are added in reverse order.
        foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeBreakedWorkpiece workpieceNode in DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpieces.Instance.Nodes)
        {
          WorkpiecePanelPair pair = this.activeProfile.SelectedPanels.Where(item => item.WorkpieceUniqueID == workpieceNode.Component.UniqueId).FirstOrDefault();
          foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodePanel panel in workpieceNode.Nodes)
          {
            if (this.activeProfile.SelectedPanels.Exists(item => item.WorkpieceUniqueID == workpieceNode.Component.UniqueId && panel.Text == item.PanelName))
            {
              for (int partIndex = panel.PartCollection.Count - 1; partIndex >= 0; partIndex--)
              {
                DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PaintPart paintPartItem = panel.PartCollection[partIndex];
                selectedParts.Add(paintPartItem.RsPart);
              }
            }
          }
        }       
        // A selection whose panels hold no parts is refused before the API is touched.
        if (selectedParts.Count == 0)
        {
          MessageBox.Show("No Parts in selected panel(s). Please select panel which has atleast one part in it.", "Painting PowerPac", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        this.UpdateStatusMessage("Running simulation...");
        this.UpdateProgressBar(ProgressBarStyle.Marquee);
        // The button stays disabled for the run; the finally block re-enables it.
        this.btnRunSimulation.Enabled = false;
        // When no recording happened in this session, the API is created and subscribed here and
        // the sink is hooked, as in StartRecording_Click.
        if (this._api == null)
        {
          this._api = new PTSAPI(this.activeProfile, this.profileCollection.PaintViewParameters);
          _api.SubscribeToControllers();
          textSink = (DataRecorderTextSink) Simulator.DataRecorder.Sinks["RsPaintTextSink"];
          textSink.ProgramChanged += new DataRecorderTextSink.ProgramChangedEventHandler(TextSink_ProgramChanged);
        }
        // The collected parts and the fixed numeric settings are passed to the deposition object
        // before Simulate runs.
        _api.Da.SetData(0.1f, selectedParts);
        _api.Da.SetPhysicsEngineParameters(1f, 1f, -5f, 0.001f, 0.001f, _api.Da.UnitLength * 1f, 0);
        _api.Da.SetSprayPattern(0f, 0f, null);
        _api.Simulate();
        // After Simulate returns, the texture is mapped from the profile's image path and the
        // status becomes Executed. An exception leaves the status unchanged.
        this.ShowOnWorkpiece();
        activeProfile.Status = ProfileStatus.Executed;
        this.activeProfile.DateTime = DateTime.Now;
        if (File.Exists(activeProfile.ImageFilePath))
        {
          picPaintDeposition.Load(activeProfile.ImageFilePath);
        }
        lblExecutedDate.Text = activeProfile.DateTime.ToString();
        List<string> brushList =activeProfile.ControllerProgramsBrushMap.Select(item => item.BrushName).ToList();
        lblBrushspecValue.Text = string.Join(",",brushList);
        // A successful run switches to the Results tab, whose date and brush labels were just
        // refreshed.
        this.tabSteps.SelectedTab = tpgResults;
        this.UpdateStatusMessage("Simulation Completed Successfully.");
        SetWindowDirty(true);
      }
      catch (Exception ex)
      {
        UpdateStatusMessage("Simulation failed.");
        PaintAddin.OutputLog(LogMessageSeverity.Error, "RunSimulation_Click", ex.Message.ToString());
      }
      finally
      {
        // Returns from the validation checks inside the try also run this block, so the button is
        // always re-enabled and the icons refreshed.
        this.UpdateControls();
        this.ChangeIconOnStatusChange();
        this.UpdateProgressBar(ProgressBarStyle.Blocks);
        this.btnRunSimulation.Enabled = true;
      }
    }

    /// <summary>
    /// Maps the paint deposition image on the selected panels
    /// </summary>
    private void ShowOnWorkpiece()
    {
      // When the box is checked and the image exists, the bitmap is mapped onto the selected
      // parts; when unchecked, null removes the texture. Checked with no image file changes
      // nothing.
      if (activeProfile != null)
      {
        IList<ProjectObject> selectedParts = this.GetPartsFromSelectedPanels();

        if (this.chkShowOnWorkpiece.Checked == true)
        {
          if (File.Exists(activeProfile.ImageFilePath))
          {
            using (Bitmap tImage = new Bitmap(activeProfile.ImageFilePath))
            {
              TextureMapping.MapImageToRS(tImage, selectedParts);
            }
          }
        }
        else
        {
          TextureMapping.MapImageToRS(null, selectedParts);
        }
      }
    }

    /// <summary>
    /// Gets the parts in the selected parts
    /// </summary>
    /// <returns></returns>
    private IList<ProjectObject> GetPartsFromSelectedPanels()
    {
      // Matches panels by name and workpiece unique id, like RunSimulation_Click, but walks
      // PanelCollection and returns parts in enumeration order.
      IList<ProjectObject> selectedParts = new List<ProjectObject>();

      foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeBreakedWorkpiece workPiece in DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpieces.Instance.Nodes)
      {
        foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.Panel1 panel in workPiece.PanelCollection)
        {
          if (activeProfile.SelectedPanels.Exists(p => ((p.PanelName == panel.Name) && (p.WorkpieceUniqueID == workPiece.Component.UniqueId))))
          {
            foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PaintPart paintPart in panel)
            {
              selectedParts.Add(paintPart.RsPart);
            }
          }
        }
      }

      return selectedParts;
    }

    /// <summary>
    /// Exportss the paint deposition image to a file
    /// </summary>
    private void ExportImage_Click(object sender, EventArgs e)
    {
      try
      {
        // The existing image file is copied byte for byte with overwrite; the dialog only supplies
        // the .jpg filter and default extension.
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.AddExtension = true;
        saveFileDialog.AutoUpgradeEnabled = true;
        saveFileDialog.DefaultExt = "jpg";
        saveFileDialog.Filter = "Image Files (*.jpg)|*.jpg";
        System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog();
        if (result == System.Windows.Forms.DialogResult.OK)
        {
          File.Copy(activeProfile.ImageFilePath, saveFileDialog.FileName, true);
          MessageBox.Show("Image exported Successfully.", "Painting Powerpac", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "ExportImage_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Event handler called when a panel is clicked in available panels datagridview
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void AvailablePanels_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      try
      {
        // A click on the header row gives index -1 and is ignored.
        if (e.RowIndex < 0)
          return;
        DataGridView dgv = sender as DataGridView;
        // Both grids use this handler. Their columns are in the same order (workpiece, panel), so
        // the available grid's column indexes also work for the selected grid.
        string workpiece = dgv[this.cAvailableWorkPieces.Index, e.RowIndex].Value.ToString();
        string panel = dgv[this.cAvailablePanels.Index, e.RowIndex].Value.ToString();
        // Clearing the other grid leaves one highlighted row across both, matching the
        // SelectedRows read by the move buttons.
        if (dgv.Name == dgvAvailablePanels.Name)
          this.dgvSelectedPanels.ClearSelection();
        else
          this.dgvAvailablePanels.ClearSelection();
        WorkpiecePanelPair pair = dgv.CurrentRow.Tag as WorkpiecePanelPair;
        if(pair!=null)
          HighlightPanelInGraphics(pair.WorkpieceUniqueID, panel);
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "AvailablePanels_CellClick", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Highlights the panel in RS Graphics area
    /// </summary>
    /// <param name="workpieceUniqueID"></param>
    /// <param name="panelName"></param>
    private void HighlightPanelInGraphics(string workpieceUniqueID, string panelName)
    {
      Project rsProject = Project.ActiveProject as Project;
      // Replaces the current selection with the parts of the named panel. Parts with no parent are
      // skipped, and Contains prevents adding a part twice.
      Selection.SelectedObjects.Clear();
      foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeBreakedWorkpiece workpieceNode in DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeWorkpieces.Instance.Nodes)
      {
        if (workpieceNode.Component.UniqueId == workpieceUniqueID)
        {
          DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.WorkPiece panelCollection = workpieceNode.PanelCollection;
          DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.Panel1 panel = panelCollection.Where(item => item.Name == panelName).FirstOrDefault();
          if (panel != null)
          {
            foreach (DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PaintPart paintPart in panel)
            {
              if (paintPart.RsPart.Parent != null && !Selection.SelectedObjects.Contains(paintPart.RsPart))
                Selection.SelectedObjects.Add(paintPart.RsPart);
            }
          }
        }
      }
    }

    /// <summary>
    /// Event handler called when step is changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TabSteps_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        this.UpdateNavigationButtons();
        // Index 1 is Select Panels. It is reloaded each time it is shown, which picks up panel
        // changes and highlights the first row.
        if (this.tabSteps.SelectedIndex == 1)
        {
          this.LoadPanels();
        }
        this.UpdateStatusMessage(string.Empty);
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "TabSteps_SelectedIndexChanged", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Shows/Hide save icon in Station Tab to save dirty Deposition steps
    /// </summary>
    private void SetWindowDirty(bool isDirty)
    {
      try
      {
        // Marks the station dirty so the station reports unsaved changes.
        Station station = Project.ActiveProject as Station;
        station.IsDirty = true;
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "SetWindowDirty", ex.Message);
      }
    }

    /// <summary>
    /// Event handler called when checked/unchecked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ShowOnWorkpiece_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (activeProfile != null)
          this.ShowOnWorkpiece();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "ShowOnWorkpiece_CheckedChanged", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Event handler called when clicked on view->Tile or List or Large Icon
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ViewToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        ToolStripMenuItem item = sender as ToolStripMenuItem;
        // Tile is used when the clicked item is the Tile entry, or any item not matched below.
        View view = View.Tile;
        if (item.Name == this.largeIconToolStripMenuItem.Name)
        {
          view = View.LargeIcon;
        }
        else if (item.Name == this.smallIconToolStripMenuItem.Name)
        {
          view = View.SmallIcon;
        }
        else if (item.Name == this.listToolStripMenuItem.Name)
        {
          view = View.List;
        }
        this.lvwProfiles.View = view;
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "ViewToolStripMenuItem_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Event handler called when context menu is opening
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      try
      {
        // Delete is offered only with a selection, and Add only without one.
        this.deleteProfileToolStripMenuItem.Enabled = this.lvwProfiles.SelectedItems.Count > 0;
        this.addProfileToolStripMenuItem.Enabled = this.lvwProfiles.SelectedItems.Count == 0;
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "ViewToolStripMenuItem_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Event handler called when add profile is clicked in context menu
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void AddProfileToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        AddProfile();
      }
      catch(Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "AddProfileToolStripMenuItem_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// event handler called when delete profile is cliked in context menu
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DeleteProfileToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        // The menu item is enabled only when a list item is selected, which LoadProfileData keeps
        // on the active profile.
        this.DeleteProfile(this.activeProfile.ProfileName);
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "DeleteProfileToolStripMenuItem_Click", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Saves profile data to station before saving the station
    /// </summary>
    public void SaveProfileDataToStation()
    {
      try
      {
        Station station = Project.ActiveProject as Station;
        if (station != null)
        {
          // Serializes the whole collection into one XML string under PTS_ATTRIBUTE, the form
          // LoadProfilesFromStation parses back.
          XmlSerializer serializer = new XmlSerializer(typeof(ProfileCollection));
          using (StringWriter writer = new StringWriter())
          {
            serializer.Serialize(writer, this.profileCollection);
            station.Attributes.Add(PTS_ATTRIBUTE, writer.ToString());
          }
        }
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "SaveProfileDataToStation", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Handles the BrushSPecification Changed event.
    /// </summary>
    internal void OnBrushSpecificationChanged()
    {
      try
      {
        // Rebuilds the combos first, since files may have been added or removed, then reloads the
        // parameters for the current row's brush.
        this.LoadBrushSpecifications();
        string controllerName = this.dgvBrushSpecification[bsColumn.Index, this.dgvBrushSpecification.CurrentRow.Index].Value.ToString();
        string brushName = controllerName + ".bs";
        string controller = dgvBrushSpecification[controllerColumn.Index, this.dgvBrushSpecification.CurrentRow.Index].Value.ToString();
        this.dgvBrushParameters.Rows.Clear();
        ReadFile(brushName, controller);
        AddBrushNumbers();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "OnBrushSpecificationChanged", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Gets the available panels and loads them in the UI when a new panel is added
    /// </summary>
    internal void OnPanelCreation()
    {
      try
      {
        // Rebuilds the master pair list from the tree before refreshing the grids, so the new
        // panel appears as available.
        this.GetAvailablePanels();
        this.LoadPanels();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "OnPanelCreation", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Changes the panel name if panel is renamed in station.
    /// </summary>
    /// <param name="workpieceName"></param>
    /// <param name="panelBeforeRename"></param>
    /// <param name="panelAfterRename"></param>
    internal void OnPanelRename(string workpieceName, string panelBeforeRename, string panelAfterRename)
    {
      try
      {
        // Matches by workpiece display name and old panel name in every profile and in the master
        // list. Pairs on any workpiece sharing that display name are renamed.
        this.profileCollection.Profiles.ForEach(profile =>
        {
          profile.SelectedPanels.Where(panel => panel.WorkpieceName == workpieceName && panel.PanelName == panelBeforeRename).ToList().ForEach(panel =>
            {
              panel.PanelName = panelAfterRename;
            });
        });

        this.lstAllPanels.Where(panel => panel.WorkpieceName == workpieceName && panel.PanelName == panelBeforeRename).ToList().ForEach(panel =>
          {
            panel.PanelName = panelAfterRename;
          });
        this.LoadPanels();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "OnPanelRename", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Changes workpiece name in panels of profiles
    /// </summary>
    internal void OnWorkpieceRename(string nameBeforeEdit, string nameAfterEdit)
    {
      try
      {
        // Renames the workpiece on every matching pair in all profiles and in the master list,
        // then reloads the grids.
        this.profileCollection.Profiles.ForEach(profile =>
        {
          profile.SelectedPanels.Where(item => item.WorkpieceName == nameBeforeEdit).ToList().ForEach(item =>
              {
                item.WorkpieceName = nameAfterEdit;
              });
        });
        this.lstAllPanels.Where(panel => panel.WorkpieceName == nameBeforeEdit).ToList().ForEach(panel =>
          {
            panel.WorkpieceName = nameAfterEdit;
          });
        this.LoadPanels();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "OnWorkpieceRename", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Deletes a panel from profile and refreshes the UI
    /// </summary>
    /// <param name="workpieceName"></param>
    /// <param name="panelName"></param>
    internal void OnPanelDeletion(string workpieceName, string panelName)
    {
      try
      {
        // Removes the panel from every profile's selection and from the master list. Profile
        // statuses are not touched.
        this.profileCollection.Profiles.ForEach(profile =>
        {
          profile.SelectedPanels.RemoveAll(item => item.PanelName == panelName && item.WorkpieceName == workpieceName);
        });
        this.lstAllPanels.RemoveAll(panel => panel.WorkpieceName == workpieceName && panel.PanelName == panelName);
        this.LoadPanels();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "OnPanelDeletion", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Deletes the panels of a workpiece from profiles and refreshes the UI
    /// </summary>
    /// <param name="workpieceName"></param>
    internal void OnWorkpieceDeletion(string workpieceName)
    {
      try
      {
        // Drops every pair of the workpiece from all profiles and the master list by display name.
        this.profileCollection.Profiles.ForEach(profile =>
        {
          profile.SelectedPanels.RemoveAll(item => item.WorkpieceName == workpieceName);
        });
        this.lstAllPanels.RemoveAll(panel => panel.WorkpieceName == workpieceName);
        this.LoadPanels();
      }
      catch (Exception ex)
      {
        PaintAddin.OutputLog(LogMessageSeverity.Error, "OnWorkpieceDeletion", ex.Message.ToString());
      }
    }

    /// <summary>
    /// Clears textures and selection, then unhooks the simulator handler added in InitializePTS.
    /// Any exception is swallowed.
    /// </summary>
    internal void DeInitalize()
    {
      try
      {
        this.ClearSelection();
        this.DeinitializeSelectionEvent();
        Simulator.StateChanged -= new EventHandler(Simulator_StateChanged);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Removes the texture from selected objects adn clears selected parts
    /// </summary>
    public void ClearSelection()
    {
      Station rsStation = Project.ActiveProject as Station;
      // The selected parts lose their texture, are recoloured gray and are removed from the
      // graphics selection.
      IList<ProjectObject> selectedParts = this.GetPartsFromSelectedPanels();
      this.RemoveTexture(selectedParts);
      foreach (Part part in selectedParts)
      {
        part.Color = Color.Gray;
        Selection.SelectedObjects.Remove(part);
      }
    }

    /// <summary>
    /// Clears selection
    /// </summary>
    internal void DeinitializeSelectionEvent()
    {
      Station rsStation = Project.ActiveProject as Station;
      // Empties the graphics selection that HighlightPanelInGraphics filled.
      Selection.SelectedObjects.Clear();
    }

    /// <summary>
    /// Removes the texture from the given parts
    /// </summary>
    /// <param name="selectedParts"></param>
    public void RemoveTexture(IList<ProjectObject> selectedParts)
    {
      // A null or empty list is skipped; otherwise null texture is mapped to remove any image.
      if (selectedParts != null && selectedParts.Count > 0)
      {
        TextureMapping.MapImageToRS(null, selectedParts);
      }
    }

    private void btnJumpHome_Click(object sender, EventArgs e)
    {
    }

    private void btnJumpTarget_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Tooltip for the buttons
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAddProfile_MouseHover(object sender, EventArgs e)
    {
      // Shared by the add, delete and copy buttons; the tooltip text is chosen by the hovered
      // button's name.
      Button button = sender as Button;
      if (button.Name == btnAddProfile.Name)
      {
        toolTip1.Show("Add New Profile", this);
      }
      else if (button.Name == btnDeleteProfile.Name)
      {
        toolTip1.Show("Delete Active Profile", this);
      }
      else if (button.Name == btnCopyProfile.Name)
      {
        toolTip1.Show("Copy Active Profile", this);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components owns the image list, context menu and tooltip created in InitializeComponent.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the controls of the panel.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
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
      this.rbJobQueue = new System.Windows.Forms.RadioButton();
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
      this.cPitch = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
      this.btnBack.Image = ((System.Drawing.Image)(resources.GetObject("btnBack.Image")));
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
      this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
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
      this.btnJumpTarget.Click += new System.EventHandler(this.btnJumpTarget_Click);
      // 
      // btnJumpHome
      // 
      this.btnJumpHome.Location = new System.Drawing.Point(196, 35);
      this.btnJumpHome.Name = "btnJumpHome";
      this.btnJumpHome.Size = new System.Drawing.Size(29, 33);
      this.btnJumpHome.TabIndex = 18;
      this.btnJumpHome.UseVisualStyleBackColor = true;
      this.btnJumpHome.Visible = false;
      this.btnJumpHome.Click += new System.EventHandler(this.btnJumpHome_Click);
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
      this.cJobs.HeaderText = "Program";
      this.cJobs.Name = "cJobs";
      this.cJobs.ReadOnly = true;
      // 
      // btnStartRecording
      // 
      this.btnStartRecording.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnStartRecording.Image = global::DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.Resources.Record_Start;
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
      this.groupSimulationSource.Controls.Add(this.rbJobQueue);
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
      this.rbSimulationSetup.CheckedChanged += new System.EventHandler(this.SimulationSource_CheckedChanged);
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
      // rbJobQueue
      // 
      this.rbJobQueue.AutoSize = true;
      this.rbJobQueue.Checked = true;
      this.rbJobQueue.Location = new System.Drawing.Point(11, 48);
      this.rbJobQueue.Name = "rbJobQueue";
      this.rbJobQueue.Size = new System.Drawing.Size(85, 19);
      this.rbJobQueue.TabIndex = 9;
      this.rbJobQueue.TabStop = true;
      this.rbJobQueue.Text = "Job Queue";
      this.rbJobQueue.UseVisualStyleBackColor = true;
      this.rbJobQueue.CheckedChanged += new System.EventHandler(this.SimulationSource_CheckedChanged);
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
      this.btnRunSimulation.Image = global::DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.Resources.Record_Start;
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
      this.gbBrushSpecification.Text = "Brush Specification";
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
      this.bsColumn.HeaderText = "Brush Specification";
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
      this.groupBrushParameters.Text = "Brush Parameters";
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
            this.cPitch,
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
      // cPitch
      // 
      this.cPitch.HeaderText = "Pitch";
      this.cPitch.Name = "cPitch";
      this.cPitch.ReadOnly = true;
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
      this.picPaintDeposition.Image = ((System.Drawing.Image)(resources.GetObject("picPaintDeposition.Image")));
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
      this.btnCopyProfile.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyProfile.Image")));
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
      this.btnDeleteProfile.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteProfile.Image")));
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
      this.btnAddProfile.Image = ((System.Drawing.Image)(resources.GetObject("btnAddProfile.Image")));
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
      this.Title = "Paint Deposition";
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
  }
}
