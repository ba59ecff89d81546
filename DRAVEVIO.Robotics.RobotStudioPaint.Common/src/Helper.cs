namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    #region References to other namespace (if any)

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Xml;

    using DRAVEVIO.Robotics.Math;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Controllers;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
    using DRAVEVIO.Robotics.RobotStudio.UI;
    using DRAVEVIO.Robotics.RobotStudio.ProcessPac;

    using global::RobotStudio.API.Internal;
    using global::RobotStudio.Services.RobApi;

    #endregion

    /// <summary>
    /// Helper Functions used to get the desired behavior of the Application
    /// </summary>
    public class Helper
    {
        #region /*............ Delegate Functions ............ */

        #endregion

        #region /*............ Member Variables ............... */

        private static bool doNotShowDialog = false;
        #endregion

        internal static bool DoNotShowDialog
        {
            get
            {
                return doNotShowDialog;
            }
            set
            {
                doNotShowDialog = value;
            }
        }


        #region /*............ Interface Declarations ......... */

        #endregion

        #region /*...........//methods\\....................... */

        /// <summary>
        /// Returns simulation status
        /// </summary>
        /// <returns></returns>
        public static bool IsRobotStudioSimulationRunning()
        {
            if (Simulator.State == SimulationState.Running)
                return true;

            return false;
        }

        /// <summary>
        /// Type for Referencing
        /// </summary>
        public static Type CopiedNodeType { get; set; }

        /// <summary>
        /// Checks if the Required Directory Exists, if not, try to auto-create it.
        /// </summary>
        /// <param name="filePath">File Path</param>
        /// <param name="autoCreate">True - When the Directory doesn't exist, then try to create the directory path
        ///                          False - Donot create the directory path</param>
        /// <returns>Success Status</returns>
        public static bool CheckDirectoryExisting(string filePath, bool autoCreate)
        {
            var directoryName = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directoryName))
            {
                if (autoCreate)
                    Directory.CreateDirectory(directoryName);
            }

            return Directory.Exists(directoryName);
        }
        /// <summary>
        /// Message Displayed As Warning when part is disappeared after any operation
        /// </summary>
        public static string MessageOnPartDisappear
        {
            get
            {
                StringBuilder strbuilder = new StringBuilder();
                strbuilder.AppendLine("If any part is getting disappeared after {0} operation, there might be some issues in the topology of the part.");
                strbuilder.AppendLine("Please perform following actions.");
                strbuilder.AppendLine("- Close window and Perform Undo.");
                strbuilder.AppendLine("- Right-click on that part in graphics and Click Export Geometry.");
                strbuilder.AppendLine("- Export that part to .rsgfx format.");
                strbuilder.AppendLine("- Delete the original part which was getting disappeared.");
                strbuilder.AppendLine("- Import the exported file into Painting Powerpac.");
                return strbuilder.ToString();
            }
        }

        /// <summary>
        /// Get the ExternalAxisValues as Float
        /// </summary>
        /// <param name="task">RsTask</param>
        /// <returns>ExternalAxisValues in float</returns>
        public static ExternalAxisValues GetExternalAxisValues(RsTask task)
        {
            ExternalAxisValues axis_vals = new ExternalAxisValues();
            // NOT_USED is the default for all six axes when no live values can be read.
            axis_vals.Eax_a = axis_vals.Eax_b = axis_vals.Eax_c = axis_vals.Eax_d = axis_vals.Eax_e = axis_vals.Eax_f = ExternalAxisValues.NOT_USED;
            RsIrc5Controller ctrl = task.Parent as RsIrc5Controller;
            if (ctrl != null && ctrl.SystemState == SystemState.Running)
            {
                // Get the active external axis values
                double[] External_axis = task.GetExternalAxisJointValues();

                // Set AMAXA1 data and AMAXA2 data from the Robot controller
                // This is to move the external axis with proper offsets.
                if (External_axis.Length == 6)
                    ExternalAxisValues.SetAxisValues(ref axis_vals, External_axis);
            }
            return axis_vals;
        }

        /// <summary>
        /// Rounding off Targetmatrix to 6 values
        /// </summary>
        /// <param name="matrixRobTarget"></param>
        /// <returns></returns>
        public static Matrix4 RoundingOffTargetMatrix(Matrix4 matrixRobTarget, int roundOffValue)
        {
            // Only the translation is rounded. The rotation is rebuilt from its ZYX Euler angles,
            // which can differ slightly from the input matrix.
            return new Matrix4(new Vector3(Math.Round(matrixRobTarget.Translation.x, roundOffValue),
                                           Math.Round(matrixRobTarget.Translation.y, roundOffValue),
                                           Math.Round(matrixRobTarget.Translation.z, roundOffValue)),
                                           matrixRobTarget.EulerZYX);
        }

        /// <summary>
        /// Returns the Normalized and Aligned matrix based on two axis(alignment and lock axis).
        /// </summary>
        /// <param name="FinalMatrix"></param>
        /// <param name="PrevTargetPos"></param>
        /// <param name="alignMat"></param>
        /// <param name="objMat"></param>
        /// <param name="aAxis"></param>
        /// <param name="lAxis"></param>
        /// <returns></returns>
        public static void AlignLockMatrix(ref Matrix4 FinalMatrix, ref Matrix4 PrevTargetPos, out Matrix4 alignMat, out Matrix4 objMat, string aAxis, string lAxis)
        {
            string InitialAlignmentAxis = aAxis;
            string LockAxis = lAxis;
            alignMat = PrevTargetPos;

            objMat = FinalMatrix;

            Vector3 vRefAlign = GetVectorByStringID(alignMat, InitialAlignmentAxis);
            Vector3 vObjAlign = GetVectorByStringID(objMat, InitialAlignmentAxis);
            Vector3 vObjLock = GetVectorByStringID(objMat, LockAxis);


            // This is a plane through the origin with the lock axis as its normal. Projecting onto
            // it removes the lock-axis component from the reference alignment axis, so the rebuilt
            // frame keeps the object's lock axis exactly.
            Plane planeLock = new Plane(vObjLock, new Vector3(0, 0, 0));

            Vector3 vRefAlignProject = planeLock.ProjectPoint(vRefAlign);
            // The projection is zero if the reference alignment axis is parallel to the lock axis,
            // and the normalised result is then not usable.
            vRefAlignProject.Normalize();

            // The lock axis is passed first and the alignment axis second, which matches the
            // parameter order of CreateRightHandedMatrixFromTwoAxis. The translation of the object
            // matrix is kept.
            objMat = CreateRightHandedMatrixFromTwoAxis(vObjLock, vRefAlignProject, objMat.t, LockAxis, InitialAlignmentAxis);
        }

        /// <summary>
        /// Method to Reset culture to English culture
        /// </summary>
        /// <param name="_ci"></param>
        public static void ResetEnglishCulture(CultureInfo _ci)
        {
            // The argument is replaced and never returned, so the caller's CultureInfo is
            // unchanged. Only the thread culture is set: the option's language with invariant
            // number formatting.
            _ci = new CultureInfo(Options.Language.ToLower());
            _ci.NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
            _ci.NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
            Thread.CurrentThread.CurrentCulture = _ci;
            Thread.CurrentThread.CurrentUICulture = _ci;
        }

        /// <summary>
        /// Method to Set English culture
        /// </summary>
        public static CultureInfo SetEnglishCulture()
        {
            // The en-US culture is given invariant number formatting so that decimal text parses
            // with "." on every thread that calls this.
            CultureInfo ci = new CultureInfo("en-US");
            ci.NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
            ci.NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            return ci;
        }

        /// <summary>
        /// Converts Color to Hex string
        /// </summary>
        /// <param name="c">The color to convert</param>
        /// <returns>The hex representation of the color</returns>
        public static string HexConverter(Color c)
        {
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        /// <summary>
        /// Converts UTF8 XML string to a Byte Array
        /// </summary>
        /// <param name="xmlString">XML string to convert into UTF8 encoded byte array</param>
        /// <returns>UTF8 encoded byte array</returns>
        public static byte[] StringToUTF8ByteArray(string xmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(xmlString);
        }

        /// <summary>
        /// Converts UTF8 encoded Byte Array into a string
        /// </summary>
        /// <param name="characters">UTF8 encoded Byte Array</param>
        /// <returns>UTF8 decoded string</returns>
        public static string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);
        }

        /// <summary>
        /// To exit FileServiceProcess if the process doesn't exit automatically
        /// This should be called before deleting the Project file from the App Data Folder
        /// </summary>
        public static void ExitFileServiceProcess()
        {
            //get all the process that start with FileServicesProcess
            var fileServicesProcess = Process.GetProcesses().Where(p => p.ProcessName.StartsWith("FileServicesProcess"));
            // Every process whose name starts with FileServicesProcess is killed, whichever
            // session or owner it belongs to.
            IList<Process> fileServicesProcessList = fileServicesProcess as IList<Process> ?? fileServicesProcess.ToList();
            //kill it if found
            if (fileServicesProcessList.Any())
            {
                foreach (var p in fileServicesProcessList)
                {
                    p.Kill();
                }
            }
        }

        /// <summary>
        /// This method is used to delete the files and folder related to spray fan.
        /// </summary>
        public static void DeleteSprayFanFilesAndFolder()
        {
            if (System.IO.Directory.Exists(AppConfiguration.SprayPatternsStationNameDirectory))
            {
                var files = System.IO.Directory.GetFiles(AppConfiguration.SprayPatternsStationNameDirectory);
                if (files.Count() != 0)
                {
                    foreach (var f in files)
                    {
                        System.IO.File.Delete(f);
                    }
                }
                // Directory.Delete without recursion throws if any subdirectory remains.
                System.IO.Directory.Delete(AppConfiguration.SprayPatternsStationNameDirectory);
            }
        }

        public static void ChangeFilePermissions(string changeLogLocationPath)
        {
            try
            {
                if (File.Exists(changeLogLocationPath))
                {
                    File.SetAttributes(changeLogLocationPath, FileAttributes.Normal);
                }
            }
            catch
            {
                // ignored
            }
        }

        public static void ChangeDirectoryPermissions(string changeLogLocation)
        {
            try
            {
                if (Directory.Exists(changeLogLocation))
                {
                    DirectoryInfo dir = new DirectoryInfo(changeLogLocation);
                    dir.Attributes &= ~(FileAttributes.ReadOnly);
                }
            }
            catch
            {
                // ignored
            }
        }

        public static void ChangeFilePermissionsRecursively(string directoryPath)
        {

            try
            {
                if (!Directory.Exists(directoryPath))
                {
                    return;
                }
                DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
                foreach (FileInfo file in directoryInfo.GetFiles("*", System.IO.SearchOption.AllDirectories))
                {
                    file.Attributes &= ~(FileAttributes.ReadOnly);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public static bool CheckNumberValidity(ref string cellValue)
        {
            bool isValueValid = false;

            try
            {
                if (cellValue != String.Empty)
                {
                    int val = 0;
                    // Values from 0 to 9999 are accepted as they are, and anything above 9999 is
                    // rejected. A non-integer makes Convert throw, and the catch turns that into
                    // false.
                    if (!cellValue.StartsWith("-"))
                    {
                        val = Convert.ToInt32(cellValue);
                        if (val >= 0 && val <= 9999)
                            isValueValid = true;
                    }

                    //When Value is '-'. We allow as we allow -999
                    else if (cellValue != "-") //When Value is '-'. We allow as we allow -999
                    {
                        //Value is Negative Number (2wc)
                        val = Convert.ToInt32(cellValue);
                        // -9, -99 and -999 are kept negative. Any other negative value is stored
                        // back into cellValue as its absolute value, so the caller's string
                        // changes. For example, "-42" becomes "42".
                        if (val == -9 || val == -99 || val == -999)
                        {
                            isValueValid = true;
                        }
                        else
                        {
                            //Value is Negative Number (1wc). So convert it to a positive number
                            val *= -1;
                            cellValue = val.ToString();
                            isValueValid = true; //Mark the value as false, if you didn't want to allow number to send in 1wc negative format.
                        }
                    }
                    else
                    {
                        // A lone "-" is accepted as valid input while typing.
                        isValueValid = true; //Mark the value as false, if you didn't want to allow number to send in 1wc negative format.
                    }
                }
            }
            catch (Exception)
            {
                isValueValid = false;
            }

            return isValueValid;
        }
        /// <summary>
        /// Sets default value for Brushtable options
        /// </summary>
        public static void SetDefaultBrushTableOptions()
        {
            if (Options.GetDefaultValue("RobotStudio", "Painting.BrushTables.GraphicalEditing") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.BrushTables.GraphicalEditing", true);

            if (Options.GetDefaultValue("RobotStudio", "Painting.BrushTables.BrushTableRows") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.BrushTables.BrushTableRows", 10);
            
            if (Options.GetDefaultValue("RobotStudio", "Painting.SprayFanTables.TableRows") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.SprayFanTables.TableRows", 15);
            
            if (Options.GetDefaultValue("RobotStudio", "Painting.SprayFanTables.Name") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.SprayFanTables.Name", "Fan_");
        }

        /// <summary>
        /// Sets default value for Simulation options
        /// </summary>
        public static void SetDefaultSimulationOptions()
        {
            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.OverrideBaseSimulationTime") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.OverrideBaseSimulationTime", false);
            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.ResetConveyor") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.ResetConveyor", true);

            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.BaseSimulationTime") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.BaseSimulationTime", 0);

            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.DefaultMaterial") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.DefaultMaterial", "NO MC");

            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.DefaultOption") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.DefaultOption", "1");

            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.DefaultQuantity") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.DefaultQuantity", "1");

            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.StopSimOnQueueEmpty") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.StopSimOnQueueEmpty", false);

            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.ClearQueueBeforeSim") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.ClearQueueBeforeSim", true);

            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.FirstProgram") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.FirstProgram", "-1");

            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.LastProgram") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.LastProgram", "-1");

            if (Options.GetDefaultValue("RobotStudio", "Painting.Simulation.ShowSprayFan") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Simulation.ShowSprayFan", true);
        }

        /// <summary>
        /// Sets default value for Connection options and settings
        /// </summary>
        public static void SetDefaultConnectionOptions()
        {
            if (Options.GetDefaultValue("RobotStudio", "Painting.Connection.UpdateWobjValues") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Connection.UpdateWobjValues", true);

            if (Options.GetDefaultValue("RobotStudio", "DefaultUserName") == null)
                Options.SetDefaultValue("RobotStudio", "DefaultUserName", 
                    "Default User");

            if (Options.GetDefaultValue("RobotStudio", "DefaultPassword") == null)
                Options.SetDefaultValue("RobotStudio", "DefaultPassword",
                    "robotics");
        }

        /// <summary>
        /// Sets default value for General settings options 
        /// </summary>
        public static void SetDefaultSettingsOption()
        {
            if (Options.GetDefaultValue("RobotStudio", "Painting.Settings.ViewPaintStrokes") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Settings.ViewPaintStrokes", false);
            
            if (Options.GetDefaultValue("RobotStudio", "Painting.Settings.DuringProgramming") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Settings.DuringProgramming", false);

            if (Options.GetDefaultValue("RobotStudio", "Painting.Settings.WorkpieceLocation") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Settings.WorkpieceLocation", @"C:\ProgramData\DRAVEVIO\Painting\Workpieces");

            if (Options.GetDefaultValue("RobotStudio", "Painting.Settings.MoveToSpeed") == null)
                Options.SetDefaultValue("RobotStudio", "Painting.Settings.MoveToSpeed", "Medium");
        }

        /// <summary>
        /// Gets specified brush specific data from file
        /// </summary>
        /// <param name="baseDirectory"> Directory name </param>
        /// <param name="fileName"> A2BrushTable </param>
        /// <returns Type="BrushData">Returns the collection of Brushdata containing Width, Length ,BackColor, SprayDistance parameters </returns>
        public static List<BrushData> GetBrushSpecificationValues(string baseDirectory, string fileName, BrushColorCollection colorCollection)
        {
            List<BrushData> lstBrushData = new List<BrushData>();
            if (fileName != "")
            {
                // A parse error in any row throws out of this method. The file is closed either way.
                var t = new FileStream(Path.Combine(baseDirectory, fileName), FileMode.Open, FileAccess.Read);
                var colSR = new StreamReader(t);
                try
                {
                var strRow = colSR.ReadLine();
                var index = 0;
                while (strRow != null)
                {
                    if (strRow != "")
                    {
                        index++;
                        var mBrushData = new BrushData();
                        // The colour index cycles through 1..199. Row 200 gives 0, which is moved
                        // to 1, so rows 1 and 200 share a colour. The colour collection must hold
                        // at least 200 entries.
                        var i = index % 200;
                        if (i == 0)
                            i++;
                        string[] tokens = strRow.Split(',');
                        mBrushData.Width = Convert.ToInt32(tokens[0]);
                        mBrushData.Length = Convert.ToInt32(tokens[1]);
                        var color = System.Windows.Media.Color.FromArgb(colorCollection[i].A, colorCollection[i].R,
                            colorCollection[i].G, colorCollection[i].B);

                        mBrushData.BackColor = new System.Windows.Media.SolidColorBrush(color);

                        // A six-column row takes the spray distance from column 5. Any other
                        // layout takes it from column 2, so every row needs at least three
                        // comma-separated integers or Convert throws.
                        if (tokens.Length == 6) //(4WC data)
                        {
                            mBrushData.SprayDistance = Convert.ToInt32(tokens[5]);
                        }
                        else
                        {
                            mBrushData.SprayDistance = Convert.ToInt32(tokens[2]);
                        }
                        lstBrushData.Add(mBrushData);
                    }
                    strRow = colSR.ReadLine();
                }
                }
                finally
                {
                    colSR.Close();
                    t.Close();
                }
            }
            return lstBrushData;
        }

        /// <summary>
        /// Utility method to create right-handed matrix from two-axis
        /// </summary>
        /// <param name="lockVec"></param>
        /// <param name="alignVec"></param>
        /// <param name="translation"></param>
        /// <param name="lockAxis"></param>
        /// <param name="alignAxis"></param>
        /// <returns></returns>
        public static Matrix4 CreateRightHandedMatrixFromTwoAxis(Vector3 lockVec, Vector3 alignVec, Vector4 translation, string lockAxis, string alignAxis)
        {
            // Each branch builds the third axis with a cross product, ordered so that X×Y=Z holds.
            // For example, lock Z with align X gives Y = Z×X. Only the derived axis is normalised,
            // so the two inputs must already be unit length and perpendicular. A lock axis other
            // than "X", "Y" or "Z" returns the identity matrix.
            Matrix4 tempMatrix = Matrix4.Identity;

            if (lockAxis == "X")
            {
                if (alignAxis == "Y")
                {
                    Vector3 tempvector = lockVec.Cross(alignVec);
                    tempvector.Normalize();
                    tempMatrix = new Matrix4(new Vector4(lockVec, 0.0), new Vector4(alignVec, 0.0), new Vector4(tempvector, 0.0), translation);
                }
                else
                {
                    Vector3 tempvector = alignVec.Cross(lockVec);
                    tempvector.Normalize();
                    tempMatrix = new Matrix4(new Vector4(lockVec, 0.0), new Vector4(tempvector, 0.0), new Vector4(alignVec, 0.0), translation);

                }
            }
            else if (lockAxis == "Y")
            {
                if (alignAxis == "X")
                {
                    Vector3 tempvector = alignVec.Cross(lockVec);
                    tempvector.Normalize();
                    tempMatrix = new Matrix4(new Vector4(alignVec, 0.0), new Vector4(lockVec, 0.0), new Vector4(tempvector, 0.0), translation);
                }
                else
                {
                    Vector3 tempvector = lockVec.Cross(alignVec);
                    tempvector.Normalize();
                    tempMatrix = new Matrix4(new Vector4(tempvector, 0.0), new Vector4(lockVec, 0.0), new Vector4(alignVec, 0.0), translation);

                }
            }
            else if (lockAxis == "Z")
            {
                if (alignAxis == "X")
                {
                    Vector3 tempvector = lockVec.Cross(alignVec);
                    tempvector.Normalize();
                    tempMatrix = new Matrix4(new Vector4(alignVec, 0.0), new Vector4(tempvector, 0.0), new Vector4(lockVec, 0.0), translation);
                }
                else
                {
                    Vector3 tempvector = alignVec.Cross(lockVec);
                    tempvector.Normalize();
                    tempMatrix = new Matrix4(new Vector4(tempvector, 0.0), new Vector4(alignVec, 0.0), new Vector4(lockVec, 0.0), translation);
                }
            }

            return tempMatrix;
        }

        /// <summary>
        /// Returns the Vector 3 based on Name(X,Y,Z)
        /// </summary>
        /// <param name="mat"></param>
        /// <param name="axisID"></param>
        /// <returns></returns>
        public static Vector3 GetVectorByStringID(Matrix4 mat, string axisID)
        {
            // Any axisID other than "X" or "Y", including null or lower case, returns the Z
            // column.
            if (axisID == "X")
            {
                return new Vector3(mat.x);
            }
            else if (axisID == "Y")
            {
                return new Vector3(mat.y);
            }
            else
            {
                return new Vector3(mat.z);
            }
        }

        /// <summary>
        /// Returns Target for the selected instruction.
        /// </summary>
        /// <param name="instruction"></param>
        /// <returns></returns>
        public static RsTarget GetTargetFromInstruction(RsInstruction instruction)
        {
            try
            {
                RsPathProcedure proc = instruction.Parent as RsPathProcedure;
                if (proc == null)
                    return null;
                RsTask task = proc.Parent as RsTask;
                if (task == null)
                    return null;

                RsRobTarget robTarget = null;

                // MoveAbsJ names its target in ToJointPos, while other moves use ToPoint. Either
                // way only robtarget declarations are searched, so a jointtarget gives null.
                if (instruction.Name != "MoveAbsJ")
                {
                    robTarget = task.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>()
                        .Where((RsRobTarget robtarget) => robtarget.Name == instruction.InstructionArguments["ToPoint"].Value.ToString()).FirstOrDefault(); ;
                }
                else
                {
                    robTarget = task.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>()
                        .Where((RsRobTarget robtarget) => robtarget.Name == instruction.InstructionArguments["ToJointPos"].Value.ToString()).FirstOrDefault(); ;
                }



                if (robTarget == null)
                    return null;

                RsTarget target = task.FindTargetsByRobTarget(robTarget).FirstOrDefault();
                return target;
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
            return null;
        }
        /// <summary>
        /// Update all the IO connections that were saved in the IO connections file
        /// </summary>
        public static void UpdateIoConnectionsFromXml()
        {
            try
            {
                var ioConnectionFile = Path.Combine(AppConfiguration.IoConnectionsDirectory,
                  "IOConnections.xml");

                //File exists, load the data from it
                if (File.Exists(ioConnectionFile))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    // A null resolver prevents the document from fetching external entities or
                    // DTDs while loading.
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(ioConnectionFile);
                    // For each tasks
                    XmlNodeList connectionsNodes = xmldoc.SelectNodes("Connections");
                    if (connectionsNodes!=null)
                    {
                        var connectionNodeList = XmlHelper.FindChildNodes(connectionsNodes.Item(0), "Connection");
                        foreach (XmlNode connectionNode in connectionNodeList)
                        {
                            ProjectObject source = null;
                            ProjectObject target = null;
                            
                            string sourceName = XmlHelper.ReadAttributeString(connectionNode,
                                "SourceName");
                            string sourceSignal = XmlHelper.ReadAttributeString(connectionNode,
                                "SourceSignal");
                            
                            //Get the source if it is found
                            if (GetObjectFromType(
                                    XmlHelper.ReadAttributeString(connectionNode,"SourceType"), 
                                    sourceName, 
                                    ref source))
                            {
                                string targetName = XmlHelper.ReadAttributeString(
                                    connectionNode, "TargetName");
                                string targetSignal = XmlHelper.ReadAttributeString(
                                    connectionNode, "TargetSignal");
                                //Get the target if it is found
                                if (GetObjectFromType(
                                        XmlHelper.ReadAttributeString(connectionNode,
                                            "TargetType"),
                                        targetName,
                                        ref target))
                                {
                                    //Add IO connection between the objects
                                    SC_Helper.AddIOConnection(StationHelper.GetStation(), source, sourceSignal,
                                        target, targetSignal);
                                }
                            }
                        }
                    }

                }

            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }

        /// <summary>
        /// Get a project object (SC, GC, Controller) based on the type requested
        /// </summary>
        /// <param name="objectType">The type of the object requested</param>
        /// <param name="objectName">The name of the object requested</param>
        /// <param name="projectObject"></param>
        /// <returns></returns>
        private static bool GetObjectFromType(string objectType, string objectName, ref ProjectObject projectObject)
        {
            if (string.IsNullOrEmpty(objectType))
            {
                return false;
            }
            //If the object is a smart component
            switch (objectType)
            {
                case "SmartComponent":
                    {

                        var scNamesFromXml = objectName.Split(new[] {'/'}).ToList();
                        var gc =
                            StationHelper.GetGcFromStation(
                                scNamesFromXml[0],
                                StationHelper.GetStation().GraphicComponents
                                    .ToList());


                        if (gc == null)
                        {
                            return false;
                        }

                        // A name with one part refers to the graphic component itself. "A/B/C"
                        // names a smart component nested under component A.
                        projectObject = scNamesFromXml.Count == 1
                            ? gc
                            : StationHelper.GetScFromStation(scNamesFromXml, gc.ChildInstances.ToList());

                        break;
                    }
                case "StationSignal":
                    if (StationHelper.GetStation().Name.Equals(objectName))
                    {
                        projectObject = StationHelper.GetStation();
                    }
                    break;
                case "Controller":
                {
                    //Get controller
                    if (StationHelper.GetStation().Irc5Controllers.Count>0)
                    {
                        projectObject =
                                    StationHelper.GetStation()
                                        .Irc5Controllers.FirstOrDefault(
                                            controller => controller.Name.Equals(objectName));
                    }
                        break;
                }
            }
            // This returns false when no matching object was found, including for unknown types.
            return projectObject != null;
        }
        /// <summary>
        /// Gets the EndConveyor instruction from the selected Path
        /// </summary>
        /// <param name="myPath">Path to search</param>
        public static RsInstruction GetFirstEndConveyorInstruction(RsPathProcedure myPath)
        {
            RsInstruction endConveyorInstruction = null;
            bool isEndConveyorInstructionFound = false;
            for (int i = 0; i <= myPath.Instructions.Count - 1; i++)
            {
                RsInstruction instruction = (RsInstruction)myPath.Instructions[i];

                ///the endconveyor instruction might have either EndConveyor or ActEndConveyor name, but in case of "ActEndConveyor" 
                ///a new Atrribute will be added to instruction as "ParentUID".

                if (!instruction.Attributes.ContainsAttributeKey("ParentUID"))
                {
                    endConveyorInstruction = instruction;
                    isEndConveyorInstructionFound = true;
                }
            }

            ///When End Conveyor is disabled
            if (!isEndConveyorInstructionFound)
            {
                // If every instruction carries ParentUID and the path holds exactly two
                // instructions, the first one is taken.
                if (myPath.Instructions.Count == 2)
                {
                    endConveyorInstruction = myPath.Instructions[0];
                }
            }

            return endConveyorInstruction;
        }


        /// <summary>
        /// Gets the previous PaintL instruction based on given instruction
        /// </summary>
        /// <param name="instruction">Instruction to search</param>
        /// <returns>PaintL Instruction if found, otherwise null</returns>
        public static RsInstruction GetPrevPaintLInstruction(RsInstruction instruction)
        {
            RsInstruction prevPaintLInstruction = null;
            
            if (instruction != null && instruction.Parent != null)
            {
                // TakeWhile stops at the given instruction, and Reverse makes the nearest
                // preceding instruction come first. If the instruction is not in the list, the
                // whole path is searched from its end. The parent must be an RsPathProcedure, or
                // the cast throws.
                prevPaintLInstruction = ((RsPathProcedure) instruction.Parent).Instructions.TakeWhile(
                    (inst) => inst != instruction).Reverse().Where((inst) => inst.Name.StartsWith("PaintL")).FirstOrDefault();
            }

            return prevPaintLInstruction;
        }

        /// <summary>
        /// Gets the next PaintL instruction based on given instruction
        /// </summary>
        /// <param name="instruction">Instruction to search</param>
        /// <returns>PaintL Instruction if found, otherwise null</returns>
        public static RsInstruction GetNextPaintLInstruction(RsInstruction instruction)
        {
            RsInstruction nextPaintLInstruction = null;

            if (instruction != null && instruction.Parent != null)
            {
                // SkipWhile plus Skip(1) starts just after the given instruction. If the
                // instruction is absent, nothing remains and the result is null.
                nextPaintLInstruction = ((RsPathProcedure) instruction.Parent).Instructions.SkipWhile(
                    (inst) => inst != instruction).Skip(1).Where((inst) => inst.Name.StartsWith("PaintL")).FirstOrDefault();
            }

            return nextPaintLInstruction;
        }

        /// <summary>
        /// Gets the previous RsInstruction based on given RsInstruction
        /// </summary>
        /// <param name="instruction">Instruction to search</param>
        /// <returns>RsInstruction Instruction if found, otherwise null</returns>
        public static RsInstruction GetPrevRsInstruction(RsInstruction instruction)
        {
            if (instruction == null || instruction.Parent == null) return null;
            // TakeWhile also stops at the first null entry, so an earlier null cuts the search
            // short.
            return ((RsPathProcedure)instruction.Parent).Instructions.TakeWhile(
                (inst) => inst != null && inst != instruction).Reverse().Where((inst) => inst != null).FirstOrDefault();
        }

        /// <summary>
        /// Checks if the previous move instruction is PaintL 
        /// </summary>
        /// <param name="instruction">Instruction to search from</param>
        /// <returns>True - if Previous Move Instruction is PaintL, else false</returns>
        public static bool IsPrevMoveInstructionPaintL(RsInstruction instruction)
        {
            Station station = (Station)Project.ActiveProject;
            try
            {
                if (instruction != null && instruction.Parent != null)
                {
                    RsInstruction[] ArrayData = ((RsPathProcedure)instruction.Parent).Instructions.ToArray();

                    int size = (ArrayData.Length);

                    // IndexOf gives -1 when the instruction is missing. After the decrement below
                    // the index is -2 and the loop ends with false.
                    int index = Array.IndexOf(ArrayData, instruction);


                    index--;

                    while (index >= 0)
                    {
                        if (ArrayData[index].Name.StartsWith("PaintL"))
                            break;
                        index--;
                    }
                    if (index < 0)
                        return false;
                    if (ArrayData[index].Name.StartsWith("PaintL"))
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception exception)
            {
                ErrorLog(exception);
            }
            return false;
        }

        /// <summary>
        /// Get all the associated SetBrush instructions from currently selected instruction
        /// </summary>
        /// <param name="instruction">Instruction to search from</param>
        /// <returns>List of SetBrush instructions</returns>
        public static ArrayList GetAllAssociatedSetBrusheInstructions(RsInstruction instruction)
        {
            ArrayList arrInstructions;
            try
            {
                if (instruction != null)
                {
                    arrInstructions = null;
                    RsInstruction tempInstruction = GetPrevRsInstruction(instruction);
                    if (tempInstruction != null)
                    {
                        // This walks backwards through consecutive valid SetBrush action
                        // instructions, nearest first, and stops at the first instruction that
                        // does not match.
                        while (tempInstruction is RsActionInstruction && tempInstruction.Name.StartsWith("SetBrush") && IsValidSetbrush(tempInstruction))
                        {
                            if (arrInstructions == null)
                            {
                                arrInstructions = new ArrayList();
                            }
                            arrInstructions.Add(tempInstruction);
                            tempInstruction = GetPrevRsInstruction(tempInstruction);
                        }
                    }

                    // The result is null, not an empty list, when no SetBrush precedes the
                    // instruction. Callers must check for null.
                    return arrInstructions;
                }
                return null;
            }
            catch (Exception exception)
            {
                ErrorLog(exception);
                return null;
            }
        }
        public static DataType ConvertStringToEnum(String dataType)
        {
            DataType myDatatype = DataType.None;
            Enum.TryParse(dataType, out myDatatype);
            return myDatatype;
        }
        public static List<string> GetRapidSymbols(string dataType, RsInstruction instruction)
        {
            List<string> symbols = new List<string>();
            RsIrc5Controller ctrl = instruction.Parent.Parent.Parent as RsIrc5Controller;
            if (ctrl != null)
            {
                symbols.AddRange(GetDataNamesByDataType(ctrl.Tasks[0], String.Empty, String.Empty, dataType, true));
                symbols.Sort(UIServices.NaturalOrderSorter);
            }
            return symbols;
        }

        public static string[] GetDataNamesByDataType(RsTask task, string moduleName,
                                                  string procedureName, string dataType, bool bUseBuiltInDataTypes)
        {
            RsIrc5Controller ctrl = task.Parent as RsIrc5Controller;
            if (ctrl == null || ctrl.SystemState != SystemState.Running)
            {
                // Without a running controller, only the fixed speeddata and zonedata lists are
                // offered. Any other type yields an empty array.
                return GetBuiltInDataNamesByDataType(dataType);
            }

            return GetDataNamesByDataType(ctrl, task, moduleName,
                                     procedureName, dataType, bUseBuiltInDataTypes);
        }
        public static string[] GetBuiltInDataNamesByDataType(string dataType)
        {
            List<string> ret = new List<string>();

            // The type name is compared case-insensitively, so "SpeedData" also matches.
            if (String.Compare("speeddata", dataType, true) == 0)
            {
                string[] speeddata = {
                "v5",
                "v10",
                "v20",
                "v30",
                "v40",
                "v50",
                "v60",
                "v80",
                "v100",
                "v150",
                "v200",
                "v300",
                "v400",
                "v500",
                "v600",
                "v800",
                "v1000",
                "v1500",
                "v2000",
                "v2500",
                "v3000",
                "v4000",
                "v5000",
                "vmax",
                "v6000",
                "v7000"
            };

                ret.AddRange(speeddata);
            }
            else if (String.Compare("zonedata", dataType, true) == 0)
            {
                string[] zonedata = {
                "fine",
                "z1",
                "z5",
                "z10",
                "z15",
                "z20",
                "z30",
                "z40",
                "z50",
                "z60",
                "z80",
                "z100",
                "z150",
                "z200"
            };

                ret.AddRange(zonedata);
            }

            return ret.ToArray<string>();
        }

        public static string[] GetDataNamesByDataType(RsIrc5Controller ctrl, RsTask task, string moduleName,
                                                  string procedureName, string dataType, bool bUseBuiltInDataTypes)
        {
            // The indexer is read with no existence check, so a controller missing from
            // ControllerReferences throws here, outside the try.
            RobControllerConnection robCtrl = ControllerManager.ControllerReferences[ctrl.SystemId].RobControllerConnection;
            if (robCtrl == null || !robCtrl.IsConnected)
            {
                return new string[0];
            }

            string builtInDataType = dataType;
            try
            {
                string taskName = task.Name;
                string taskResUrl = String.Format("RAPID/{0}", taskName);
                string moduleResUrl = String.IsNullOrEmpty(moduleName) ?
                                      String.Empty : String.Format("{0}/{1}", taskResUrl, moduleName);
                string procResUrl = String.IsNullOrEmpty(moduleResUrl) || String.IsNullOrEmpty(procedureName) ?
                                    String.Empty : String.Format("{0}/{1}", moduleResUrl, procedureName);
                // Because procResUrl is empty whenever moduleResUrl is empty, this expression is
                // always false, and the local-data block below never runs.
                bool isGlobalModule = String.IsNullOrEmpty(moduleResUrl) && !String.IsNullOrEmpty(procResUrl);

                // Check if datatype is a built-in data type, first.
                RobSymbolSearchProperties searchProps = new RobSymbolSearchProperties();
                searchProps.Recursive = true;
                searchProps.BlockUrl = taskResUrl;
                searchProps.SymbolTypes = RobSymbolType.TypeStructure;
                searchProps.RegEx = dataType;
                Task<RobSymbol[]> symbolsTask = robCtrl.Rapid.SearchSymbols(searchProps);
                // Wait gives up after three seconds; a search that does not end in time, or a
                // faulted search, throws into the catch, which turns it into the built-in name
                // list.
                if (!symbolsTask.Wait(3000))
                    throw new TimeoutException();
                RobSymbol[] dtSymbols = symbolsTask.Result;

                bool isBuiltInDataType = false;
                if (dtSymbols.Length > 0)
                {
                    // A matching type replaces the type name with its URL, so the next search
                    // filters by that URL. A built-in type also skips the controller-wide "RAPID"
                    // search.
                    dataType = dtSymbols[0].Url;
                    isBuiltInDataType = true; // it is a built-in data type
                }

                // Check for data symbols by data type
                searchProps = new RobSymbolSearchProperties();
                searchProps.Recursive = true;
                searchProps.BlockUrl = taskResUrl;
                searchProps.DataType = dataType;
                searchProps.SymbolTypes = RobSymbolType.VarConst | RobSymbolType.Persistent;
                symbolsTask = robCtrl.Rapid.SearchSymbols(searchProps);
                if (!symbolsTask.Wait(3000))
                    throw new TimeoutException();
                RobSymbol[] dataSymbols = symbolsTask.Result;

                RobSymbol[] dataSymbolsGlobal = new RobSymbol[0];
                if (!isBuiltInDataType)
                {
                    searchProps = new RobSymbolSearchProperties();
                    searchProps.BlockUrl = "RAPID";
                    searchProps.Recursive = true;
                    searchProps.SymbolTypes = RobSymbolType.VarConst | RobSymbolType.Persistent;
                    searchProps.DataType = dataType;
                    Task<RobSymbol[]> gSymbolsTask = robCtrl.Rapid.SearchSymbols(searchProps);
                    if (!gSymbolsTask.Wait(3000))
                        throw new TimeoutException();
                    dataSymbolsGlobal = gSymbolsTask.Result;
                }

                // Get data names
                RobSymbol[] resultSym = new RobSymbol[dataSymbols.Length + dataSymbolsGlobal.Length];
                List<string> names = new List<string>();
                dataSymbols.CopyTo(resultSym, 0);
                dataSymbolsGlobal.CopyTo(resultSym, dataSymbols.Length);
                for (int i = 0; i < resultSym.Length; ++i)
                {
                    RobSymbolDataDeclaration symDD = (RobSymbolDataDeclaration)resultSym[i];
                    // No need to check for arrays
                    if (symDD.Dimensions == null || symDD.Dimensions.Length == 0)
                    {
                        // Check if it is a system task
                        bool toAdd = false;
                        // Symbols in a system task that is not the current one are marked toAdd,
                        // which then excludes them from the result list. toAdd here means skip,
                        // not include.
                        if (symDD.Url.IndexOf("#SYS") != (-1) && symDD.Url.IndexOf(taskName) == (-1))
                            toAdd = true;

                        // Data is local
                        if (isGlobalModule && !toAdd && symDD.Local)
                        {
                            // check local in module
                            toAdd = true;

                            if (String.Equals(symDD.Url, String.Format("RAPID/{0}", symDD.Name)))
                                toAdd = false;
                            else if (!String.IsNullOrEmpty(moduleResUrl) && symDD.Url.IndexOf(String.Format("{0}/{1}", moduleResUrl, symDD.Name)) != (-1))
                                toAdd = false;
                            else if (!String.IsNullOrEmpty(procResUrl) && symDD.Url.IndexOf(String.Format("{0}/{1}", procResUrl, symDD.Name)) != (-1))
                                toAdd = false;
                        }

                        // Add
                        if (!toAdd && !names.Contains(symDD.Name))
                            names.Add(symDD.Name);
                    }
                }

                return names.ToArray();
            }
            catch (Exception e)
            {
                OutputLog(LogMessageSeverity.Error, e.Message);
                return GetBuiltInDataNamesByDataType(builtInDataType);
            }
        }

        /// <summary>
        /// Resetting the conveyorobject
        /// </summary>
        /// <param name="cnv">Selected Conveyor</param>
        /// <returns>the selected conveyor</returns>
        public static ConveyorObject ResetConveyorObject(Conveyor cnv)
        {
            try
            {
                // The undo step is started before the null check, so the early return still
                // reaches UndoStepEnd in finally. A null cnv then throws on the final line,
                // outside the try.
                PPUndo.UndoStepStart("Reset", false);
                if (cnv == null || cnv.Layout.ObjectSource.ConveyorObjectsPrototypesReadonly.Count == 0)
                {
                    return null;
                }

                foreach (var cnveyr in cnv.ConveyorObjects)
                {
                    // Jogging each object to position 0 puts it back at the start of the conveyor.
                    cnv.Layout.JogObjectTo(cnveyr, 0);
                }
            }
            catch (Exception)
            {
                PPUndo.UndoStepRollback();
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }
            return cnv.ConveyorObjects.Count == 0 ? null : cnv.ConveyorObjects[0];
        }

        /// <summary>
        /// Checks whether the passed SetBrush instruction's argument Values are are valid
        /// </summary>
        /// <param name="inst">Instruction to check against</param>
        /// <returns>if TRUE, inst !=null & SetBrush & its args are valid</returns>
        public static bool IsValidSetbrush(RsInstruction inst)
        {
            int intColor;
            double doubData;
            bool bRet = true;

            if (inst is RsActionInstruction && inst.Name.Equals("SetBrush", StringComparison.InvariantCultureIgnoreCase))
            {
                if (inst.InstructionArguments.Count > 0)
                {
                    // Argument 0 must be an integer. Arguments 1–3, when enabled and non-empty,
                    // must be invariant-culture numbers. Argument 4, when enabled and non-empty,
                    // must be "1", "2", "3" or "4".
                    if (!int.TryParse(inst.InstructionArguments[0].Value, out intColor)
                        || (inst.InstructionArguments.Count > 1 && inst.InstructionArguments[1].Enabled && inst.InstructionArguments[1].Value != string.Empty
                            && !double.TryParse(inst.InstructionArguments[1].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out doubData))
                        || (inst.InstructionArguments.Count > 2 && inst.InstructionArguments[2].Enabled && inst.InstructionArguments[2].Value != string.Empty
                            && !double.TryParse(inst.InstructionArguments[2].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out doubData))
                        || (inst.InstructionArguments.Count > 3 && inst.InstructionArguments[3].Enabled && inst.InstructionArguments[3].Value != string.Empty
                            && !double.TryParse(inst.InstructionArguments[3].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out doubData))
                        || (inst.InstructionArguments.Count > 4 && inst.InstructionArguments[4].Enabled &&
                        inst.InstructionArguments[4].Value != string.Empty &&
                        inst.InstructionArguments[4].Value != "1" && inst.InstructionArguments[4].Value != "2" &&
                                inst.InstructionArguments[4].Value != "3" && inst.InstructionArguments[4].Value != "4"))
                    {
                        bRet = false;
                    }
                }
                else
                {
                    bRet = false;
                }

            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Verifies whether the selected item is PaintL Instruction
        /// </summary>
        /// <param name="instruction">Item to Check Against</param>
        /// <returns>True - if it is PaintL, False - if not</returns>
        public static bool IsNextMoveInstructionPaintL(RsInstruction instruction)
        {
            Station station = (Station)Project.ActiveProject;
            try
            {
                if (instruction != null && instruction.Parent != null)
                {
                    RsInstruction[] ArrayData = ((RsPathProcedure)instruction.Parent).Instructions.ToArray();
                    int size = (ArrayData.Length);

                    // A missing instruction gives -1, so the scan then starts at index 0 and
                    // checks the whole path.
                    int index = Array.IndexOf(ArrayData, instruction);

                    index++;

                    while (index <= size - 1)
                    {
                        if (ArrayData[index].Name.StartsWith("PaintL"))
                            break;
                        index++;
                    }
                    if (index > size - 1)
                        return false;
                    if (ArrayData[index].Name.StartsWith("PaintL"))
                        return true;
                    else
                        return false;


                }
            }
            catch (Exception exception)
            {
                ErrorLog(exception);
            }

            return false;
        }

        /// <summary>
        /// Gets the Work Object used in an instruction
        /// </summary>
        /// <param name="workObj">the Robot movements invoked to paint the workobject</param>
        /// <param name="target">Target of the instruction</param>
        public static RsInstruction GetRsInstruction(RsWorkObject workObj, RsTarget target)
        {
            try
            {
                Station station = Project.ActiveProject as Station;
                // Arguments 0 and 6 are read positionally as the target and work object names. A
                // move instruction with fewer than seven arguments throws, and the catch returns
                // null.
                return station.ActiveTask.PathProcedures.SelectMany(p => p.Instructions.OfType<RsMoveInstruction>(), (p, p1) => new { p, p1 })
                        .Where(
                        pp1 => pp1.p1.InstructionArguments[0].Value == target.Name &&
                            pp1.p1.InstructionArguments[6].Value == workObj.Name &&
                            target.RobTarget.ModuleName == pp1.p.ModuleName).Select(pp2 => pp2.p1).FirstOrDefault();
            }
            catch (Exception exception)
            {
                ErrorLog(exception);
            }
            return null;
        }

        public static RsInstruction[] GetRsInstructionsfromWorkObject(RsWorkObject workObj)
        {
            return workObj.GetReferencingInstructions();
        }


        /// <summary>
        /// GetRsInstruction methods takes only the Target.. so it gets specific instructions containing the given Target
        /// </summary>
        /// <param name="target">Target of the instruction</param>
        /// <returns>List of Rs Instructions using the given workobject</returns>
        public static ArrayList GetRsInstruction(RsTarget target)
        {
            ArrayList GetRsInstructionList = new ArrayList();
            try
            {
                if (target != null && target.Parent != null)
                {
                    var task = target.Parent as RsTask;
                    if (task != null)
                    {
                        GetRsInstructionList.AddRange(
                            task.PathProcedures.SelectMany(
                                pathProc => pathProc.Instructions.OfType<RsMoveInstruction>(),
                                (pathProc, inst) => new { pathProc, inst }).Where(
                                    pathProc_inst =>
                                    (target.Name == pathProc_inst.inst.InstructionArguments[0].Value ||
                                     target.Name == pathProc_inst.inst.InstructionArguments[1].Value) &&
                                    target.RobTarget.ModuleName == pathProc_inst.pathProc.ModuleName).Select(pathProc_inst => pathProc_inst.inst).ToList());
                    }
                }
                return GetRsInstructionList;
            }
            catch (Exception exception)
            {
                ErrorLog(exception);
                return GetRsInstructionList;
            }
        }


        /// <summary>
        /// Finds the RsMoveInstruction by Travelsing back from the selected instruction
        /// </summary>
        /// <param name="instruction">Instruction to Search From</param>
        /// <returns>Instruction, which is a RsMoveInstruction</returns>
        public static RsMoveInstruction GetPrevRsMoveInstruction(RsActionInstruction instruction)
        {
            return ((RsPathProcedure)instruction.Parent).Instructions.TakeWhile(
                     (inst) => inst != null && inst != instruction).Reverse().OfType<RsMoveInstruction>().Where(
                     (movInst) => movInst != null).FirstOrDefault();
        }

        /// <summary>
        /// Returns the Robot Position in (x,y,z) of the last move instruction from the selected instruction
        /// </summary>
        /// <param name="paintInst">Selected PaintL Instruction</param>
        /// <returns>Next RobotPosition, Current RobotPosition</returns>
        public static Vector3[] GetOffsetValues(RsInstruction paintInst)
        {
            Vector3[] positions = new Vector3[2];
            RsInstruction inst = paintInst as RsInstruction;
            if (inst != null)
            {
                RsInstruction prevPaintLInstruction = GetPrevPaintLInstruction(inst);

                RsInstruction nextPaintLInstruction = GetNextPaintLInstruction(inst);

                if (prevPaintLInstruction != null && nextPaintLInstruction != null)
                {
                    RsMoveInstruction prevMoveInstruction = (RsMoveInstruction)prevPaintLInstruction;
                    RsMoveInstruction nextMoveInstruction = (RsMoveInstruction)nextPaintLInstruction;

                    RsTarget prevGPTarget = Helper.GetTargetFromInstruction(prevMoveInstruction);
                    RsTarget nextGPTarget = Helper.GetTargetFromInstruction(nextMoveInstruction);
                    if (prevGPTarget != null && nextGPTarget != null)
                    {
                        // Translations are scaled by 1000, from metres to millimetres. If either
                        // neighbouring PaintL or its target is missing, both entries stay zero
                        // vectors.
                        positions[0] = new Vector3(prevGPTarget.Transform.Translation.x * 1000, prevGPTarget.Transform.Translation.y * 1000, prevGPTarget.Transform.Translation.z * 1000);
                        positions[1] = new Vector3(nextGPTarget.Transform.Translation.x * 1000, nextGPTarget.Transform.Translation.y * 1000, nextGPTarget.Transform.Translation.z * 1000);
                    }
                }
            }
            return positions;
        }

        /// <summary>
        /// Sets the Selection Mode of the RobotStudio
        /// </summary>
        /// <param name="mode">SelectionModes</param>
        /// <returns>True if successfully changed to selected mode</returns>
        public static bool SetSelectionMode(SelectionModes mode)
        {
            try
            {
                foreach (Window window in UIEnvironment.Windows)
                {
                    if (window is DocumentWindow && window.Control is DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl)
                    {
                        DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl control = window.Control as DRAVEVIO.Robotics.RobotStudio.Stations.Forms.GraphicControl;
                        if (control != null)
                        {
                            control.Picker.SelectionMode = mode;
                            return true;
                        }
                    }
                }
            }
            catch (Exception exeption)
            {
                ErrorLog(exeption);
            }
            return false;
        }

        /// <summary>
        /// Gets the Target from the selected Instruction
        /// </summary>
        /// <param name="instruction">Item to Check Against</param>
        /// <returns>Target of selected instruction</returns>
        public static ProjectObject GetTargetByInstruction(RsMoveInstruction instruction)
        {
            ProjectObject currentTarget = null;
            var toPoint = instruction.GetToPointArgument();
            var cirPoint = instruction.GetCirPointArgument();
            var toJointPos = instruction.GetToJointPosArgument();
            if (toPoint != null)
            {
                var pathProc = instruction.Parent as RsPathProcedure;
                if (pathProc != null)
                {
                    var currentMacroTarget = Station.ActiveStation.ActiveTask.FindDataDeclarationFromModuleScope(toPoint.Value, pathProc.ModuleName);
                    if (currentMacroTarget != null)
                    {
                        RsTarget[] targets = Station.ActiveStation.ActiveTask.FindTargetsByRobTarget(currentMacroTarget as RsRobTarget);
                        if (targets.Any())
                        {
                            currentTarget = targets.First();
                        }
                    }
                }

            }
            
            // The checks run in order ToPoint, CirPoint, ToJointPos, and each found value
            // overwrites the earlier one. A circular move therefore returns its CirPoint target.
            if (cirPoint != null)
            {
                var pathProc = instruction.Parent as RsPathProcedure;
                if (pathProc != null)
                {
                    var currentMacroTarget = Station.ActiveStation.ActiveTask.FindDataDeclarationFromModuleScope(cirPoint.Value, pathProc.ModuleName);
                    if (currentMacroTarget != null)
                    {
                        RsTarget[] targets = Station.ActiveStation.ActiveTask.FindTargetsByRobTarget(currentMacroTarget as RsRobTarget);
                        if (targets.Any())
                        {
                            currentTarget = targets.First();
                        }
                    }
                }
            }
            if (toJointPos!=null)
            {
                var pathProc = instruction.Parent as RsPathProcedure;
                if (pathProc != null)
                {
                    var currentJointTarget = Station.ActiveStation.ActiveTask.FindDataDeclarationFromModuleScope(toJointPos.Value, pathProc.ModuleName);
                    if (currentJointTarget != null)
                    {
                        currentTarget = currentJointTarget as RsJointTarget;
                    }
                }
            }
            return currentTarget;
        }

        /// <summary>
        /// Computes the Folder name based on Table Number or source file name
        /// </summary>
        /// <param name="fileName">Source P&A Filename</param>
        /// <returns>Computed FileName</returns>
        public static string ComputeFolderName(string fileName, int tableNumber = 0)
        {
            if (!String.IsNullOrEmpty(fileName))
            {
                // The regex takes letters followed by digits, and group 2 holds the digits. For
                // example, "A2Brush345.csv" gives 2, because the first match is "A2". If nothing
                // matches, the group value is empty, TryParse fails and tableNumber becomes 0,
                // which overwrites any value the caller passed.
                Int32.TryParse(re.Match(Path.GetFileName(fileName)).Groups[2].Value, out tableNumber);
            }

            //500 /100 => 5, 400 / 100 => 4
            int groupInMultipleHundred = tableNumber / 100;

            //Table Number less than 100 are considered as A1Brushes
            return groupInMultipleHundred == 0 ? "A1Brush" : (groupInMultipleHundred * 100).ToString();
        }

        /// <summary>
        /// Gets Target From Instruction Argument
        /// </summary>
        /// <param name="instArg">Target Instruction to search from</param>
        /// <returns>Target if found, else null</returns>
        public static RsTarget GetTargetFromArgument(RsInstructionArgument instArg, RsMoveInstruction m_inst)
        {
            if (instArg != null)
            {
                RsTarget[] targets = null; ;
                var pathProc=m_inst.Parent as RsPathProcedure;
                if (pathProc!=null)
                {
                    var dataDeclaration =Station.ActiveStation.ActiveTask.FindDataDeclarationFromModuleScope(instArg.Value, pathProc.ModuleName);
                    if (dataDeclaration != null)
                    {
                        targets = (Station.ActiveStation.ActiveTask.FindTargetsByRobTarget((dataDeclaration as RsRobTarget)));
                    }
                }

                return targets != null && targets.Length != 0 ? targets[0] : null;
            }
            return null;
        }

        /// <summary>
        /// Gets all the RAPID Symbols based on specified Datatype from that controller
        /// </summary>
        /// <param name="dataType">DataType to query</param>
        /// <param name="irc5Controller">controller to search from</param>
        /// <returns>List of RAPID Symbols</returns>
        public static List<string> GetRapidSymbols(string dataType, RsIrc5Controller irc5Controller)
        {
            List<string> symbols = new List<string>();
            if (irc5Controller != null)
            {
                symbols.AddRange(GetDataNamesByDataType(irc5Controller.Tasks[0], String.Empty, String.Empty, dataType, true));
                symbols.Sort(UIServices.NaturalOrderSorter);
            }
            return symbols;
        }


        /// <summary>
        /// Returns the items of the first set that are missing in the second set.
        /// </summary>
        /// <param name="set1"></param>
        /// <param name="set2"></param>
        /// <returns></returns>
        private static List<T> Difference<T>(List<T> set1, List<T> set2)
        {
            var difference = new List<T>();
            foreach (T item in set1)
            {
                if (!set2.Contains(item))
                {
                    difference.Add(item);
                }
            }
            return difference;
        }
        /// <summary>
        /// To find the instruction description that are missing in the target task when compared with the source task.
        /// </summary>
        /// <param name="sourceDescriptions"></param>
        /// <param name="targetTask"></param>
        /// <returns></returns>
        public static List<string> FindMissingInstructionDescriptions(List<string> sourceDescriptions, RsTask targetTask)
        {
            List<string> targetDescriptions = new List<string>();
            foreach (RsInstructionDescription targetDescription in targetTask.InstructionDescriptions)
            {
                targetDescriptions.Add(targetDescription.Name);
            }
            return Helper.Difference(sourceDescriptions, targetDescriptions);
        }

        /// <summary>
        /// Method to Output in Rs Logger
        /// </summary>
        /// <param name="Severity"></param>
        /// <param name="controllerName"></param>
        /// <param name="message"></param>
        public static void OutputLog(LogMessageSeverity Severity, string controllerName, string message)
        {
            // Null or empty controller names or messages are dropped silently, with nothing
            // logged.
            if (!(controllerName != null && controllerName != string.Empty && message != null && message != string.Empty)) return;
            Logger.AddMessage(new LogMessage(controllerName + ": " + message, UIHelper.ApplicationFullName, Severity));
        }

        public static void ErrorLog(Exception exception)
        {
            Logger.AddMessage(new ExceptionLogMessage("Exception has occurred : DoubleClick to find more details", UIHelper.ApplicationFullName, exception));
        }

        /// <summary>
        /// Method to Output in RS Logger
        /// </summary>
        /// <param name="Severity"></param>
        /// <param name="message"></param>
        public static void OutputLog(LogMessageSeverity Severity, string message)
        {
            if (!(message != null && message != string.Empty)) return;
            Logger.AddMessage(new LogMessage(message, UIHelper.ApplicationFullName, Severity));
        }

        /// <summary>
        /// Methods to output the RsLogger Debug mode
        /// </summary>
        /// <param name="Text"></param>
        public static void OutputLogDebug(string Text)
        {
        }

        public static void OutputLogDebug(string Header, string Text)
        {
        }

        /// <summary>
        /// Logs a warning in the output
        /// </summary>
        /// <param name="warningMessage">Message to be logged</param>
        public static void LogWarning(string warningMessage)
        {
            OutputLog(LogMessageSeverity.Warning, warningMessage);
        }
        /// <summary>
        /// To hold the uniqueId of the last instruction.
        /// </summary>
        public static string LastInstructionUniqueID { get; set; }

        /// <summary>
        /// Checks for variable type
        /// </summary>
        /// <param name="value">Value to check against</param>
        /// <returns>Status</returns>
        public static bool IsInt(string value)
        {
            int numVal;
            return int.TryParse(value, out numVal);
        }

        /// <summary>
        /// Adds the Rs Move Instruction
        /// </summary>
        public static void InsertRSMove()
        {
            UIHelper.GetCmdBarCreateMoveInst().Execute();
        }

        /// <summary>
        /// Adds the Rs MoveAbsJ Instruction
        /// </summary>
        public static void InsertRSMoveAbsJ()
        {
            UIHelper.GetCmdBarCreateMoveAbsJInst().Execute();
        }

        /// <summary>
        ///  to get the actioninstruction's instructiontemplate based on given instructiontype
        /// </summary>
        /// <param name="instructionType">RsActionInstTemplate Type</param>
        /// <returns>Instruction Template</returns>
        public static RsInstructionTemplate GetRsInstructionTemplate(string instructionType)
        {
            RsInstructionDescription instructionDescription = new RsActionInstructionDescription(instructionType);
            Station.ActiveStation.ActiveTask.InstructionDescriptions.TryGetInstructionDescription(instructionType, out instructionDescription);
            // If the lookup fails, the out value is null and the result is null. The ?. only
            // guards that case, and an empty template list throws.
            return ((RsActionInstructionDescription)instructionDescription)?.InstructionTemplates[0];
        }

        /// <summary>
        /// calculate mid point between two targets to get a point which is approximately on the covered traject etpath
        /// meaning saved moveJ or moveL instruction
        /// </summary>
        /// <param name="prevTargetVector">previous target vector</param>
        /// <param name="currenttargetVector">current target vector</param>
        /// <returns>mid point</returns>
        public static Vector3 CalculateMidPoint(Vector3 prevTargetVector, Vector3 currenttargetVector)
        {
            double x;
            double y;
            double z;

            x = (prevTargetVector.x + currenttargetVector.x) / 2;
            y = (prevTargetVector.y + currenttargetVector.y) / 2;
            z = (prevTargetVector.z + currenttargetVector.z) / 2;

            return new Vector3(x, y, z);
        }

        /// <summary>
        /// get  major axis data based on its input of x,y or z.
        /// </summary>
        /// <param name="midPointVector">coordinate of the position in vecter3 form</param>
        /// <param name="majorAxis">x,y or z</param>
        /// <returns>coordinate of passed major axis</returns>
        public static double GetMajorAxisValue(Vector3 midPointVector, Axis majorAxis)
        {
            switch (majorAxis)
            {
                case Axis.X:
                    return midPointVector.x;
                case Axis.Y:
                    return midPointVector.y;
                case Axis.Z:
                    return midPointVector.z;
                default:
                    // -1 is also a valid coordinate, so callers cannot tell it apart from this
                    // fallback.
                    return -1;
            }
        }

        /// <summary>
        /// Method to get the modules from the file system
        /// </summary>
        /// <param name="modulePath"></param>
        /// <returns></returns>
        public static string[] GetModuleContentFromFile(string modulePath)
        {
            List<string> tempfileLines = new List<string>();
            try
            {
                using (StreamReader file = new StreamReader(modulePath, Encoding.GetEncoding(1252)))
                {
                    string line;
                    while ((line = file.ReadLine()) != null)
                    {
                        //Skip so that no duplicate Module name inside Module
                        if (!line.Split(new[] { ' ', '\t', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList().Any(word => word.ToUpper().Equals("MODULE")))
                            tempfileLines.Add(line);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorLog(e);
            }
            return tempfileLines.ToArray();
        }

        /// <summary>
        ///  to insert the Rapid data declarations from the module to the existing program
        /// </summary>
        /// <param name="path">path</param>
        /// <param name="moduleContent">modulecontent</param>
        public static void InsertLinesInFile(string path, string[] moduleContent)
        {
            string[] fileLines = File.ReadAllLines(path);

            using (StreamWriter writer = new StreamWriter(path, false, Encoding.GetEncoding(1252)))
            {
                // To write the module header line in the new file
                foreach (string headerWord in fileLines)
                {
                    // Only the first line containing MODULE is kept from the existing file, and
                    // everything after it is replaced by moduleContent. Code page 1252 matches the
                    // reader above.
                    if (headerWord.ToUpper(CultureInfo.InvariantCulture).Contains("MODULE"))
                    {
                        writer.WriteLine(headerWord);
                        break;
                    }
                }
                foreach (string data in moduleContent)
                {
                    writer.WriteLine(data);
                }
                writer.Close();
            }
        }

        public static Vector3 CalOffsetAxis(Vector3 vecPoint1, Vector3 vecPoint2, double doubOffset)
        {
            try
            {
                double doubDistance = vecPoint1.Distance(vecPoint2);
                // Coincident points have no direction, so point2 is returned unchanged to avoid
                // dividing by zero.
                if (doubDistance != 0)
                {
                    double doubNewDistance = doubDistance + doubOffset;
                    double doubDistX = CalDistBw2Point(vecPoint1.x, vecPoint2.x);
                    // This moves point2 along the point1→point2 direction by the offset. For
                    // example, with p1=(0,0,0), p2=(10,0,0) and offset 5: dist=10, newDist=15, x =
                    // 10 - 10*15/10 = -5. The result lies beyond p1 by the offset, measured from
                    // p2 toward p1.
                    double doubPoint2X = vecPoint2.x - (doubDistX * doubNewDistance) / doubDistance;

                    double doubDistY = CalDistBw2Point(vecPoint1.y, vecPoint2.y);
                    double doubPoint2Y = vecPoint2.y - (doubDistY * doubNewDistance) / doubDistance;

                    double doubDistZ = CalDistBw2Point(vecPoint1.z, vecPoint2.z);
                    double doubPoint2Z = vecPoint2.z - ((doubDistZ * doubNewDistance) / doubDistance);

                    return new Vector3(doubPoint2X, doubPoint2Y, doubPoint2Z);
                }
                return vecPoint2;
            }
            catch (Exception e)
            {
                ErrorLog(e);
                return Vector3.ZeroVector;
            }

        }

        /// <summary>
        /// Returns the Difference 
        /// </summary>
        /// <param name="doublePoint1"></param>
        /// <param name="doublePoint2"></param>
        /// <returns></returns>
        private static double CalDistBw2Point(double doublePoint1, double doublePoint2)
        {
            return (doublePoint2 - doublePoint1);
        }

        /// <summary>
        /// Get the type of movement of the target instruction
        /// </summary>
        /// <param name="inst">Target Instruction</param>
        /// <returns>Movement Type</returns>
        public static MotionType GetMotionType(RsMoveInstruction inst)
        {
            // This assumes the instruction's grandparent is an RsTask. A name missing from the
            // descriptions gives Joint.
            RsMoveInstructionDescription instructionAccuracy = (RsMoveInstructionDescription)((RsTask)inst.Parent.Parent).InstructionDescriptions[inst.Name];
            if (instructionAccuracy != null)
            {
                return instructionAccuracy.MotionType;
            }

            return MotionType.Joint; //Should never happen
            
        }

        /// <summary>
        /// This method is used to create sprayfan files in temp flolder , when importing the .pp file to another controller
        /// </summary>
        /// <param name="sprayfanname"></param>
        public static void CreateSprayFanFile(string sprayfanname)
        {
            if (!System.IO.Directory.Exists(AppConfiguration.SprayPatternsStationNameDirectory))
            {
                System.IO.Directory.CreateDirectory(AppConfiguration.SprayPatternsStationNameDirectory);
            }

            foreach (var document in Station.ActiveStation.Documents)
            {
                // The match is ordinal and case-sensitive on the ".csv" extension and on the full
                // file name.
                if (Path.GetExtension(document.Name).Equals(".csv") && document.Type == DRAVEVIO.Robotics.RobotStudio.ProjectDocumentType.Data && document.Name.Equals(sprayfanname + ".csv"))
                {
                    var filePath = Path.Combine(AppConfiguration.SprayPatternsStationNameDirectory,
                                document.Name);
                    // Existing files are never overwritten, so a stale copy stays in place.
                    if (!File.Exists(filePath))
                    {
                        File.WriteAllBytes(filePath, document.GetData());
                    }
                }
            }
        }

        #endregion

        #region /*...........//properties\\..................... */
        #endregion

        #region /*...........//fields\\.......................... */
        // regex to get the tablenumber from paintAndAdjust filename
        private static Regex re = new Regex(@"([a-zA-Z]+)(\d+)");

        #endregion

        public Helper()
        {
        }
    }
}
