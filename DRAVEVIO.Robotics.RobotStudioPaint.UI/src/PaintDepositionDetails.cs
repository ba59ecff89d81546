using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Class that has controls over Panels, Profiles and Brush
    /// </summary>
    class PaintDepositionDetails
    {
        #region Variables
        /// <summary>
        /// Loaded from the station attribute by GetProfiles and written back by SaveProfileData;
        /// AddProfile appends to it, so it must be non-null before AddProfile runs.
        /// </summary>
        internal ProfileCollection profileCollection;
        internal Profile activeProfile { get; set; }

        /// <summary>
        /// Station attribute key that holds the XML-serialized profile collection; GetProfiles and
        /// SaveProfileData must use the same key or saved profiles will not be found again.
        /// </summary>
        private const string PTS_ATTRIBUTE = "PaintThicknessSimulation";

        private List<PaintPanel> _panelcollection;
        internal List<PaintPanel> panelcollection
        {
            get
            {
                return _panelcollection;
            }

            set
            {
                _panelcollection = value;
            }

        }
        
        /// <summary>
        /// Appended to on every GetAvailablePanels call and never cleared here, so calling it twice
        /// lists each panel twice.
        /// </summary>
        internal List<WorkpiecePanelPair> lstAllPanels = new List<WorkpiecePanelPair>();
        /// <summary>
        /// Captured once when this object is built, so a station opened later is not seen by this
        /// instance.
        /// </summary>
        private Station stn = Project.ActiveProject as Station;
        private List<string> brushspecs = new List<string>();
        string lastRecordedController = string.Empty;
        string lastRecordedProgram = string.Empty;
        #endregion
        #region PaintDepositionDetails
        /// <summary>
        /// Class constructor
        /// </summary>
        public PaintDepositionDetails()
        {

            // Fields are still at their defaults in the constructor, so these checks always pass
            // and both collections always start empty.
            if (profileCollection == null)
            {
                profileCollection = new ProfileCollection();
            }

            if (panelcollection == null)
            {
                panelcollection = new List<PaintPanel>();
            }
        }
        #endregion
        #region GetAvailablePanels
        /// <summary>
        /// Method which gets the collection of panels from workspacs
        /// </summary>
        internal void GetAvailablePanels()
        {
            // Only items marked as workpieces contribute panels; each non-null panel becomes a
            // workpiece-id/workpiece-name/panel-name pair.
            foreach (PaintWorkpiece workpieces in WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs)
            {
                if (workpieces.IdentifyAsWorkpiece)
                {
                    foreach (PaintPanel panels in workpieces.PanelRefs)
                    {
                        if (null != panels)
                        {
                            WorkpiecePanelPair pair = new WorkpiecePanelPair(workpieces.WorkPieceUniqueId, workpieces.Name, panels.Name);
                            lstAllPanels.Add(pair);
                        }
                    }
                    // The non-null panels of PanelRefs are added, like the pairs built above;
                    // repeated calls add duplicates.
                    panelcollection.AddRange(workpieces.PanelRefs.Where(p => null != p));
                }
            }
        }
        #endregion
        #region GetSprayFans
        /// <summary>
        /// Method which gets the sprayfans from the station
        /// </summary>
        internal List<NodeSprayFan> GetSprayFans()
        {
            List<NodeSprayFan> sprayfans = new List<NodeSprayFan>();
            // An empty station yields an empty list, never null.
            if (NodeSprayFans.Instance.Children.Count > 0)
            {
                foreach (NodeSprayFan sprayFan in NodeSprayFans.Instance.Children)
                {
                    sprayfans.Add(sprayFan);
                }
            }
            return sprayfans;

        }
        #endregion
        #region GetProfiles
        /// <summary>
        /// Method which gets the profiles
        /// </summary>
        internal ProfileCollection GetProfiles()
        {
            object data;
            // A missing attribute leaves data null, which gives a fresh empty collection instead
            // of an error.
            stn.Attributes.TryGetValue(PTS_ATTRIBUTE, out data);

            if (data == null)
            {
                profileCollection = new ProfileCollection();
            }
            else
            {
                XmlSerializer deserializeProfileCollection = new XmlSerializer(typeof(ProfileCollection));
                XmlTextReader r = new XmlTextReader(new StringReader(data.ToString()));
                // DTD processing is prohibited so the stored XML cannot pull in document type
                // definitions while being read.
                r.DtdProcessing = DtdProcessing.Prohibit;
                // The "as" cast gives null if the stored XML holds some other root type, so
                // callers may receive null here.
                profileCollection = deserializeProfileCollection.Deserialize(r) as ProfileCollection;
            }
            return profileCollection;
        }
        #endregion
        #region SaveProfileData
        /// <summary>
        /// Method called whenever a profile has been added
        /// </summary>
        internal void SaveProfileData()
        {
            try
            {
                if (null != stn)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ProfileCollection));
                    using (StringWriter textWriter = new StringWriter())
                    {
                        xmlSerializer.Serialize(textWriter, profileCollection);
                        // Holds the whole collection as one XML string under PTS_ATTRIBUTE;
                        // GetProfiles reads it back with the same serializer type.
                        stn.Attributes[PTS_ATTRIBUTE] = textWriter.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the caller gets no sign that the profiles were not
                // stored.
                Helper.OutputLog(LogMessageSeverity.Error, "SaveProfileDataToStation", ex.Message.ToString());
            }
        }
        #endregion
        #region GetDefaultProfileName
        /// <summary>
        /// Method which generates the default profile name whenever new profile is added
        /// </summary>
        private string GetDefaultProfileName()
        {
            string newProfilename = "Profile_1";
            if (null != profileCollection.Profiles && profileCollection.Profiles.Count > 0)
            {
                // Takes the number after the last underscore in every name and uses the highest.
                // For "Profile_1" and "Profile_4" it gives 5, so the new name is "Profile_5". A
                // name whose suffix is not an integer counts as 0.
                int profileCounter = (profileCollection.Profiles.ToList().Select(prof => { int n; return int.TryParse(prof.ProfileName.Substring(prof.ProfileName.LastIndexOf('_') + 1), out n) ? n : 0; })).ToList().Max();
                profileCounter = profileCounter + 1;
                newProfilename = "Profile_" + profileCounter;
            }

            return newProfilename;
        }
        #endregion
        #region AddProfile
        /// <summary>
        /// Method to add a profile
        /// </summary>
        internal void AddProfile()
        {
            NodeSprayFan sprayfan = null;
            Profile newprofile = new Profile();
            newprofile.ProfileName = GetDefaultProfileName();
            newprofile.DateTime = DateTime.Today;
            // The new profile defaults to the first spray fan; with no fans, each controller is
            // mapped to an empty brush name.
            if (NodeSprayFans.Instance.Children.Count > 0)
            {
                sprayfan = (NodeSprayFan)NodeSprayFans.Instance?.Children?.First();
            }
            // Adds one brush map per controller, so profile.ControllerProgramsBrushMap follows the
            // station's controller order.
            foreach (RsIrc5Controller controller in stn.Irc5Controllers)
            {
                ControllerProgramsBrushMap brushmap = new ControllerProgramsBrushMap();
                // check a fan exist or not
                if (null != sprayfan)
                {
                    brushmap.ControllerName = controller.DisplayName;
                    brushmap.BrushName = sprayfan.Text;
                }
                else
                {
                    brushmap.ControllerName = controller.DisplayName;
                    brushmap.BrushName = "";
                }
                newprofile.ControllerProgramsBrushMap.Add(brushmap);
            }

            profileCollection.Profiles.Add(newprofile);
            // The new profile becomes both the remembered selection and the active profile.
            profileCollection.LastSelectedProfileName = newprofile.ProfileName;
            activeProfile = newprofile;
        }
        #endregion
        #region GetBrushSpecs
        /// <summary>
        /// Method which gets the available brush sepcs
        /// </summary>
        internal List<string> GetBrushSpecs()
        {
            // The same list instance is cleared and refilled on every call, so a list returned
            // earlier changes too.
            brushspecs.Clear();
            List<NodeSprayFan> lstsrpayfans = GetSprayFans();
            foreach (NodeSprayFan fan in lstsrpayfans)
            {
                brushspecs.Add(fan.Text);
            }
            return brushspecs;
        }
        #endregion
        #region HighlightPanelInGraphics
        /// <summary>
        /// Method used to select the comboitem
        /// </summary>
        internal void HighlightPanelInGraphics(string workpieceUniqueID, string panelName)
        {
            // Replaces the current selection; if nothing matches, the selection ends up empty.
            Selection.SelectedObjects.Clear();
            foreach (PaintWorkpiece selectedworkpiece in WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs)
            {
                if (selectedworkpiece.WorkPieceUniqueId == workpieceUniqueID)
                {
                    // The panel is looked up by name among the panels of the matching workpiece
                    // only, so a panel with the same name in another workpiece is not used.
                    PaintPanel paintpanel = selectedworkpiece.PanelRefs.FirstOrDefault(item => null != item && panelName == item.Name);
                    if (null != paintpanel)
                    {
                        foreach (GraphicComponent child in paintpanel.PartRefs)
                        {
                            if (!Selection.SelectedObjects.Contains(child))
                            {
                                Selection.SelectedObjects.Add(child);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region GetPartsFromSelectdPanels
        /// <summary>
        /// Method used to get the parts in the selected panels
        /// </summary>
        /// <returns>List of ProjectObjects</returns>
        internal IList<ProjectObject> GetPartsFromSelectedPanels()
        {
            IList<ProjectObject> ProjectObjects = new List<ProjectObject>();
            //Foreach workpiece
            foreach (PaintWorkpiece components in WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs)
            {
                foreach (PaintPanel panel in components.PanelRefs)
                {
                    // A panel counts only when both its name and its workpiece id match, because
                    // panel names alone can repeat across workpieces. With no active profile the
                    // result is empty.
                    if (activeProfile != null && activeProfile.SelectedPanels.Exists(p => p.PanelName == panel.Name && p.WorkpieceUniqueID == components.WorkPieceUniqueId))
                    {
                        foreach (GraphicComponent childPart in panel.PartRefs)
                        {
                            ProjectObjects.Add(childPart);
                        }
                    }
                }
            }
            return ProjectObjects;
        }
        #endregion
        #region WritePathInfoAttribute
        /// <summary>
        /// Method used to write path information as object attribute
        /// </summary>
        /// <param name="brushfileName">brushfilename</param>
        internal void WritePathInfoAttribute(string brushfileName)
        {
            // Tags only the path procedures of each controller's first task, with the value
            // "module@brushfile".
            foreach (RsIrc5Controller controller in stn.Irc5Controllers)
            {
                foreach (RsPathProcedure procedure in controller.Tasks[0].PathProcedures)
                {
                    ObjAttributes.WriteString(procedure, "PathInfo", procedure.ModuleName + "@" + brushfileName);
                }
            }
        }
        #endregion
    }
}
