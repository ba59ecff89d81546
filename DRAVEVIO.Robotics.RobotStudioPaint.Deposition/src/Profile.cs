/*
 * Defines the serializable data behind paint deposition profiles and the recorded robot targets
 * they replay. A ProfileCollection keeps the profiles, the last selected name and view settings.
 * Each Profile holds its status, file paths, controller–program–brush map, chosen workpiece panels
 * and a Record. Record works on its target list: GetBrushValue resolves each target's spray size
 * from the brush CSV named in the controller's path procedures, and RelocateTarget moves each
 * target into the bounding-box frame before deriving its source pose. Both read _targetList
 * directly, so it must be assigned before either is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections;
using System.Windows.Forms;

using Matrix4 = DRAVEVIO.Robotics.Math.Matrix4;
using Vector3 = DRAVEVIO.Robotics.Math.Vector3;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using RSP = DRAVEVIO.Robotics.RobotStudio.Stations;

using QuickFont;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    [Serializable]
    public class Profile
    {

        public delegate void StatusChangeNotifierEventHandler();
        /// <summary>
        /// Raised only by the Status setter.
        /// </summary>
        public event StatusChangeNotifierEventHandler StatusChanged;


        private string strProfileName;
        private ProfileStatus status;
        private DateTime dateTime;

        List<ControllerProgramsBrushMap> controllerProgramsBrushMap;

        Record recordedData;

        List<WorkpiecePanelPair> lstSelectedPanels;

        bool blnJobQueueExection;

        string strThicknessFilePath;
        string strImageFilePath;

        public ProfileStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;

                // Fires on every assignment, even when the value is unchanged; the null check
                // skips the call when no handler is attached.
                if (StatusChanged != null)
                {
                    StatusChanged();
                }

            }
        }

        public DateTime DateTime
        {
            get
            {
                return dateTime;
            }
            set
            {
                dateTime = value;
            }
        }
        public string ImageFilePath
        {
            get
            {
                return strImageFilePath;
            }
            set
            {
                strImageFilePath = value;
            }
        }
        public string ProfileName
        {
            get
            {
                return strProfileName;
            }
            set
            {
                strProfileName = value;
            }
        }
        public string ThicknessFilePath
        {
            get
            {
                return strThicknessFilePath;
            }
            set
            {
                strThicknessFilePath = value;
            }
        }

        public bool IsJobQueueExection
        {
            get
            {
                return blnJobQueueExection;
            }
            set
            {
                blnJobQueueExection = value;
            }
        }
        public Record RecordedData
        {
            get
            {
                return recordedData;
            }
            set
            {
                recordedData = value;
            }
        }
        public List<ControllerProgramsBrushMap> ControllerProgramsBrushMap
        {
            get
            {
                return controllerProgramsBrushMap;
            }
            set
            {
                controllerProgramsBrushMap = value;
            }
        }
        public List<WorkpiecePanelPair> SelectedPanels
        {
            get
            {
                return lstSelectedPanels;
            }
            set
            {
                lstSelectedPanels = value;
            }
        }
        public void RenameProfile(string newName)
        {
            this.strProfileName = newName;
        }
        public Profile()
        {
            IsJobQueueExection = false;
            // Lists and Record start non-null so callers can add to them at once; XmlSerializer
            // also runs this constructor before filling properties during CloneProfile.
            recordedData = new Record();
            this.ControllerProgramsBrushMap = new List<ControllerProgramsBrushMap>();
            this.SelectedPanels = new List<WorkpiecePanelPair>();

            // Writes the field rather than Status, so construction raises no StatusChanged.
            status = ProfileStatus.Empty;
        }

        /// <summary>
        /// Deep copy through an in-memory XML round trip. Serialize writes the public read/write
        /// state, the stream is rewound to position 0 so Deserialize reads from the start, and a
        /// new object graph is built. Event handlers are not serialized, so the copy has no
        /// StatusChanged subscribers.
        /// </summary>
        public Profile CloneProfile()
        {
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Profile));
            System.IO.Stream xmlStream = new System.IO.MemoryStream();
            xmlSerializer.Serialize(xmlStream, this);
            xmlStream.Seek(0, System.IO.SeekOrigin.Begin);
            return (Profile)xmlSerializer.Deserialize(xmlStream);

        }


    }




    [Serializable]
    public class ControllerProgramsBrushMap
    {
        /// <summary>
        /// Store RecordedPrograms for that IRC5 controller which is selected by user for HQ simulation
        /// </summary>
        List<string> lstRecordedPrograms = new List<string>();


        /// <summary>
        /// Name of the controller which is present in Irc5Controllers and which is selected by user for recording
        /// </summary>
        string strControllerName;


        /// <summary>
        /// Name of the brush selected for simulation executed against this controller.
        /// </summary>
        string strBrushName;



        /// <summary>
        /// In job-queue mode each program name loses its first character and gets a "Program"
        /// prefix and ';' ("T1","T2" becomes "Program1;Program2" after the final trim). Otherwise
        /// the entry point of the first task of the controller named ControllerName is appended
        /// once per recorded program with no separator. Nothing is appended when that controller is
        /// not found.
        /// </summary>
        public string GetConcatenatedProgramNames(bool isJobQueueExecution)
        {
            StringBuilder sb = new StringBuilder();
            string renamedProgName;
            RSP.RsIrc5Controller ir5controller = null;
            foreach (string progName in RecordedPrograms)
            {
                renamedProgName = progName;

                if (isJobQueueExecution)
                {
                    // Substring(1) throws on an empty program name.
                    renamedProgName = String.Format("Program{0}", progName.Substring(1));
                    sb.Append(String.Format("{0};",renamedProgName));
                }
                else 
                {
                    (DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as RSP.Station).Irc5Controllers.TryGetIrc5Controller(ControllerName, out ir5controller);
                    // TryGetIrc5Controller leaves the variable null when no controller matches. If
                    // the active project is not a Station, the 'as' cast yields null and the call
                    // throws.
                    if (ir5controller != null)
                    {
                        sb.Append(ir5controller.Tasks[0].EntryPoint.ToString());
                    }
                }

            }

            // Removes only trailing separators, so the job-queue list ends without ';'.
            return sb.ToString().TrimEnd(';');
        }

        /// <summary>
        /// Store RecordedPrograms for that IRC5 controller which is selected by user for HQ simulation
        /// </summary>
        public List<string> RecordedPrograms
        {
            // Getter only, so callers edit the list in place; XmlSerializer fills such a
            // collection through its Add method.
            get
            {
                return lstRecordedPrograms;
            }
        }
        /// <summary>
        /// Name of the controller which is present in Irc5Controllers and which is selected by user for recording
        /// </summary>
        public string ControllerName
        {
            get
            {
                return strControllerName;
            }
            set
            {
                strControllerName = value;
            }
        }
        /// <summary>
        /// Name of the brush selected for simulation executed against this controller.
        /// </summary>
        public string BrushName
        {
            get
            {
                return strBrushName;
            }
            set
            {
                strBrushName = value;
            }
        }

    }

    [Serializable]
    public class WorkpiecePanelPair
    {
        string strWorkpieceName;
        string strPanelName;
        string workpieceUniqueID;


        public string WorkpieceUniqueID
        {
            get
            {
                return workpieceUniqueID;
            }
            set
            {
                workpieceUniqueID = value;
            }
        }
        public string WorkpieceName
        {
            get
            {
                return strWorkpieceName;
            }
            set
            {
                strWorkpieceName = value;
            }
        }

        public string PanelName
        {
            get
            {
                return strPanelName;
            }
            set
            {
                strPanelName = value;
            }
        }
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild SelectedPanels during
        /// CloneProfile.
        /// </summary>
        public WorkpiecePanelPair() { }
        public WorkpiecePanelPair(string workpieceUniqueID, string workpieceName, string panelName) { this.workpieceUniqueID = workpieceUniqueID; this.strWorkpieceName = workpieceName; this.PanelName= panelName; }
    }

    [Serializable]
    public class ProfileCollection
    {

        List<Profile> lstPaintDepostionProfiles;
        string strlastSelectedProfileName;
        private PaintViewParameters paintViewParameters;


        public PaintViewParameters PaintViewParameters
        {
            get
            {
                return paintViewParameters;
            }
            set
            {
                paintViewParameters = value;
            }
        }
        public string LastSelectedProfileName
        {
            get { return strlastSelectedProfileName; }
            set
            {
                strlastSelectedProfileName = value;
            }

        }
        public List<Profile> Profiles
        {
            get
            {
                return lstPaintDepostionProfiles;
            }
            set
            {
                lstPaintDepostionProfiles = value;
            }

        }
        /// <summary>
        /// Starts with an empty profile list and default view parameters, so a new collection can
        /// be used and serialized at once.
        /// </summary>
        public ProfileCollection()
        {
            this.Profiles = new List<Profile>();
            paintViewParameters = new PaintViewParameters();
        }
    }




    [Serializable]
    public class Record
    {

        /// <summary>
        /// Each Target carries its TCP, timing, program, system and brush value, and receives the
        /// oval size and poses computed below.
        /// </summary>
        List<Target> _targetList;


        List<List<OpenTK.Vector3>> _emitterPositions;
        int _totalSystems;





        public List<List<OpenTK.Vector3>> EmitterPositions
        {
            get
            {
                return _emitterPositions;
            }
            set
            {
                _emitterPositions = value;
            }
        }
        public int TotalSystems
        {
            get
            {
                return _totalSystems;
            }
            set
            {
                _totalSystems = value;
            }
        }
        public List<Target> TargetList
        {
            get
            {
                return _targetList;
            }
            set
            {
                _targetList = value;
            }

        }



        /// <summary>
        /// Copies only the target list, cloning each Target through Target.Clone; EmitterPositions
        /// and TotalSystems stay at the new Record's defaults, and a null TargetList stays null.
        /// </summary>
        internal Record Clone()
        {
            Record r = new Record();
            if (this.TargetList != null)
            {
                r.TargetList = new List<Target>();
                foreach (Target target in this.TargetList)
                {
                    r.TargetList.Add(target.Clone());
                }
            }

            return r;

        }


        /// <summary>
        /// Matches each target to the controller whose SystemId equals target.System. The brush
        /// specification name comes from the first path procedure in that controller's first task
        /// whose PathInfo attribute, split on '@', starts with the target's program name
        /// ("Path_10@Fan1" gives "Fan1"). Targets with no matching controller are left unchanged.
        /// </summary>
        internal void GetBrushValue()
        {
            RSP.Station station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as RSP.Station;
            foreach (Target targetDetails in _targetList)
            {
                foreach (RSP.RsIrc5Controller ir5Controller in station.Irc5Controllers)
                {
                    if (ir5Controller.SystemId == targetDetails.System)
                    {
                        // Stays empty when no procedure matches; GetAllBrushes then returns an
                        // empty table and the 900 × 900 default applies.
                        string brushSpecification = "";

                        foreach (RSP.RsPathProcedure pathProcedure in ir5Controller.Tasks[0].PathProcedures)
                        {
                            if (pathProcedure.Attributes.Count > 0 && pathProcedure.Attributes.ContainsAttributeKey("PathInfo")
                                && pathProcedure.Attributes["PathInfo"].ToString().Split('@')[0] == targetDetails.ProgramName)
                            {
                                brushSpecification = pathProcedure.Attributes["PathInfo"].ToString().Split('@')[1];
                                break;
                            }

                        }

                        string[] arr = GetBrush(brushSpecification, targetDetails.BrushValue);
                        float brushValue = 0;
                        // An empty brush value counts as 0 and so switches the brush off below;
                        // other non-numeric text makes float.Parse throw.
                        if (targetDetails.BrushValue != "")
                        {
                            brushValue = float.Parse(targetDetails.BrushValue);
                        }

                        // Values outside (0, 99] switch the brush off with a zero oval size; break
                        // leaves the controller loop and moves on to the next target.
                        if (brushValue <= 0 || brushValue > 99)
                        {
                            targetDetails.BrushOff = true;
                            targetDetails.OvalLength = 0;
                            targetDetails.OvalWidth = 0;
                            break;
                        }
                        if (!(brushValue <= 0 || brushValue > 99) && !(arr == null))
                        {
                            // A size of "0","0" also means brush off.
                            if ((arr[0] == "0") && (arr[1] == "0"))
                            {
                                targetDetails.BrushOff = true;
                                targetDetails.OvalLength = 0;
                                targetDetails.OvalWidth = 0;
                                break;
                            }


                            targetDetails.BrushOff = false;

                            // Example: brush value "5" picks the fifth non-empty CSV line; if that
                            // line reads "300,150", the length becomes 300 and the width 150.
                            targetDetails.OvalLength = float.Parse(arr[0]);
                            targetDetails.OvalWidth = float.Parse(arr[1]);

                        }


                        // Stops searching controllers once the matching one has been handled; if
                        // GetBrush returned null, the target keeps its previous values.
                        break;

                    }

                }





            }

        }




        /// <summary>
        /// Reads the spray brush file(xls/csv). Reads the Hashtable by calling GetAllBrushes. 
        /// Returns spray pattern length and width(string array) based on the entered brushvalue. 
        /// If the entered brushvalue is not found, a default spray pattern length and width of 900 is used.
        /// </summary>
        private string[] GetBrush(string brushSpecification, string brushValue)
        {
            string[] brush = null;

            try
            {
                // GetAllBrushes rereads the CSV on every call, so the file is read once per
                // target.
                foreach (DictionaryEntry entry in GetAllBrushes(brushSpecification))
                {
                    if (entry.Key.ToString() == brushValue)
                    {
                        // Splits the matching line on commas; the caller reads index 0 as length
                        // and index 1 as width.
                        brush = entry.Value.ToString().Split(',');

                        return brush;
                    }
                }


                // No line matched, so the size falls back to 900 by 900.
                if (brush == null)
                {
                    brush = new string[2];
                    brush[0] = "900";
                    brush[1] = "900";

                }

                // Keys start at 1, so "0" never matches a line and always reaches this branch,
                // which gives a 0 × 0 brush.
                if (brushValue == "0")
                {
                    brush = new string[2];
                    brush[0] = "0";
                    brush[1] = "0";
                }

            }
            catch (Exception ex)
            {
                // The error is shown in a message box and brush is returned as it stood, which is
                // null if the failure came before any assignment.
                MessageBox.Show(ex.Message.ToString(), "GetBrush");

            }
            return brush;
        }




        /// <summary>
        /// Reads the spray brush file(csv). Returns a hashtable with key = line number; value = line text.
        /// </summary>
        private Hashtable GetAllBrushes(string brushSpecificationName)
        {
            // Runs first on every call, even for an empty name.
            Helper.CreateSprayFanFile(brushSpecificationName);

            // An empty name, a missing directory or a missing file skips reading, and the empty
            // table is returned.
            Hashtable hashtable = new Hashtable();
            string brushSpecificationPath = AppConfiguration.SprayPatternsStationNameDirectory;
            int key = 0;
            //read all lines of the csv file
            if (System.IO.Directory.Exists(brushSpecificationPath) && brushSpecificationName != "" && System.IO.File.Exists(brushSpecificationPath + '\\' + brushSpecificationName + ".csv"))
            {
                using (System.IO.StreamReader myFile = System.IO.File.OpenText(brushSpecificationPath + '\\' + brushSpecificationName + ".csv"))
                {
                    string strCurrentLine = myFile.ReadLine();

                    while (strCurrentLine != null)
                    {
                        // Only non-empty lines get a key, counted from 1, so blank lines do not
                        // shift brush numbers.
                        if (strCurrentLine != "")
                        {
                            key += 1;
                            hashtable.Add(key, strCurrentLine);
                        }
                        strCurrentLine = myFile.ReadLine();
                    }
                }
            }

            return hashtable;
        }






        /// <summary>
        /// Finds the position of virtual application point for the given program(based on the stand off distance)
        /// </summary>
        internal void RelocateTarget(float offsetZ, float offsetPathToSource)
        {
            // An exception shows a message box and stops the loop, leaving targets already
            // processed moved and the rest untouched.
            try
            {
                // The inverse of the box pose maps station coordinates into the box frame, so m4
                // below is the target's TCP relative to the box.
                Matrix4 boundingBoxTransform = new Matrix4(Grids.BoundingBoxPosition, Grids.BoundingBoxOrientation);
                Matrix4 toBoundingBoxCoord = boundingBoxTransform.Inverse();

                foreach (Target target in _targetList)
                {
                    // Moves back along the box x axis by the distance covered in the target's
                    // time: Time 0.5 at C1Speed 200 gives offsetX = -100.
                    float offsetX = -target.Time * target.C1Speed;
                    Matrix4 m4 = toBoundingBoxCoord.Multiply(target.Tcp);

                    // Shifts x and y by half the box size, adds offsetX and the stand-off offsetZ,
                    // and rebuilds the pose with the same ZYX Euler angles.
                    m4 = new Matrix4(new Vector3((float)(m4.Translation.x - Grids.BoundingBoxSize.X / 2 + offsetX), (float)(m4.Translation.y - Grids.BoundingBoxSize.Y / 2), m4.Translation.z + offsetZ),
                        new Vector3((float)m4.EulerZYX.x, (float)m4.EulerZYX.y, (float)m4.EulerZYX.z));

                    target.Matrix = m4;
                    // Must follow the Matrix assignment, because the source pose is derived from
                    // Matrix.
                    CalculateSourcePosition(target, offsetPathToSource);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "RelocateTarget");

            }

        }

        /// <summary>
        /// Places the source offsetPathToSource along the target's local Z axis and copies the
        /// orientation from Matrix. Example: translation (0,0,10), Z axis (0,0,1) and offset 5 give
        /// (0,0,15), or (0,0,5) when DirPointIntoSurface flips the sign.
        /// </summary>
        private void CalculateSourcePosition(Target t, float offsetPathToSource)
        {

            Vector3 unitX = t.Matrix.GetAxisVector(DRAVEVIO.Robotics.Math.Axis.X);
            Vector3 unitY = t.Matrix.GetAxisVector(DRAVEVIO.Robotics.Math.Axis.Y);
            Vector3 unitZ = t.Matrix.GetAxisVector(DRAVEVIO.Robotics.Math.Axis.Z);
            Vector3 translation = t.Matrix.Translation;

            

            if (t.DirPointIntoSurface)
            {
                // The parameter is a value copy, so the sign flip affects only this call.
                offsetPathToSource = -offsetPathToSource;
            }

            t.Source = new Matrix4(
                    new Vector3(
                        translation.x + unitZ.x * offsetPathToSource,
                        translation.y + unitZ.y * offsetPathToSource,
                         translation.z + unitZ.z * offsetPathToSource

                    ),
                   new Vector3((float)t.Matrix.EulerZYX.x, (float)t.Matrix.EulerZYX.y, (float)t.Matrix.EulerZYX.z)
                );
        }
    }

}
