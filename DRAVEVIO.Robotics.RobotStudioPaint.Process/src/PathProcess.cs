using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Threading;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Class exposes Public methods to create paint path
    /// for the part with the curve as well as strategy
    /// </summary>
    public static class PathProcess
    {
        /// <summary>
        /// Private member _setBrushOrder for setting PathGeneration.SetBrushInstruction status.
        /// This property indicate to include SetBrushInstruction or not in program.
        /// </summary>
        static SetBrushInstruction _setBrushOrder = SetBrushInstruction.Include;

        /// <summary>
        /// Private member _targetScope for getting/setting PathGeneration.TargetsScope.
        /// This property indicat the targets scope to be local or at base level.
        /// </summary>
        static TargetScope _targetScope = TargetScope.Local;

        static PathProcess()
        {
            
        }
        #region Private methods

        /// <summary>
        /// Check for RobotStudio license
        /// </summary>        
        static void Check_License()
        {
            if (License._check == License.LicenseCheck.INVALID)
            {
                throw new
                        PaintingPowerPacLicenseException(License.message);
            }
        }
        #endregion

        #region Public methods

        #region Properties
        /// <summary>
        /// This property get/set for target scope i.e local or base
        /// </summary>
        [CLSCompliant(false)]
        public static TargetScope TargetsScope
        {
            get
            {
                // Even reading the setting needs a licence, so without one the getter throws
                // instead of returning the default.
                Check_License();
                return _targetScope;
            }
            set
            {
                // The value is static and shared by every later path generation in the process.
                Check_License();
                _targetScope = value;
            }
        }

        /// <summary>
        /// Set the brush instruction to be inclued or exclude while generating
        /// path
        /// </summary>
        [CLSCompliant(false)]
        public static SetBrushInstruction SetBrushInstruction
        {
            get
            {
                // The getter throws when no licence is present, as the setter does.
                Check_License();
                return _setBrushOrder;
            }
            set
            {
                Check_License();
                // Kept in a static field, so the choice applies to every later path generation
                // until it is changed again.
                _setBrushOrder = value;
            }
        }
        #endregion

        /// <summary>
        /// Method to create the painting path after targets are generated
        /// </summary>
        /// <param name="pointList">List of positional points</param>
        /// <param name="type">Path tye either Horizontal or verticval</param>
        /// <param name="pathName">Path name</param>
        /// <param name="associatedProgramName">Associated program name</param>
        /// <param name="pathParameters">Path setting</param>
        /// <param name="task">Robot Studio task</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static bool CreatePaintPath(PaintPathPoints pointList,
                                    PaintingType type,
                                    string pathName,
                                    string associatedProgramName,
                                    PaintTemplate pathParameters,
                                    RsTask task = null)
        {
            // The task falls back to the active station's active task only when none is given;
            // without an active station it stays null.
            Station activeStation = Project.ActiveProject as Station;
            if (task == null && activeStation != null) task = activeStation.ActiveTask;
            // The task fallback runs before the licence check, so reading the active project
            // happens even without a licence.
            Check_License();
            return PathGeneration.CreatePaintPath(
                pointList, type, pathName, associatedProgramName
                , pathParameters, task);
        }


        /// <summary>
        /// Method to create the painting path after position are generated
        /// </summary>
        /// <param name="pointList">List of positional points</param>
        /// <param name="type">Path tye either Horizontal or verticval</param>
        /// <param name="pathName">Path name</param>
        /// <param name="associatedProgramName">Associated program name</param>
        /// <param name="pathParameters">Path setting</param>
        /// <param name="workObject">Wobj to use for targets</param>
        /// <param name="tool">Tool to use for targets</param>
        /// <param name="startBrushNumber">Brush to be used at the start of path</param>
        /// <param name="endBrushNumber">Brush to be used at the end of path</param>
        /// <param name="token">General cancellation token</param>
        /// <param name="task">Robot Studio task</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static bool CreatePaintPath(PaintPathPoints pointList,
                                    PaintingType type,
                                    string pathName,
                                    string associatedProgramName,
                                    PaintTemplate pathParameters,
                                    RsWorkObject workObject,
                                    string tool,
                                    string startBrushNumber,
                                    string endBrushNumber,
                                    CancellationToken token,
                                    RsTask task = null)
        {
            // Same fallback as the shorter overload: a given task always takes priority over the
            // station's active task.
            Station activeStation = Project.ActiveProject as Station;
            if (task == null && activeStation != null) task = activeStation.ActiveTask;
            Check_License();
            return PathGeneration.CreatePaintPath(
                pointList, type, pathName, associatedProgramName
                , pathParameters, workObject, tool,
                startBrushNumber, endBrushNumber, token, task);
        }

        /// <summary>
        /// Method to generate the painting points. 
        /// This function does not create paint path but only generate list
        /// pf painting points.
        /// </summary>
        /// <param name="partList">List of paint panel to generation paint points</param>
        /// <param name="type">Paint type either horizontal or vertical</param>
        /// <param name="setting">User setting to consider during generation of path
        /// points</param>
        /// <param name="token">Cancellation token to cancel the path generation</param>
        /// <returns>List of painting points</returns>
        [CLSCompliant(false)]
        public static PaintPathPoints GeneratePoints(PaintPanel partList,
                PaintingType type,
                PaintTemplate setting, CancellationToken token)
        {
            // Only points are produced here; they are turned into a path separately through
            // CreatePaintPath or CreatePath.
            Check_License();
            return PathGeneration.GeneratePoints(
                partList, type, setting, token);

        }

        /// <summary>
        /// Method to create the painting path
        /// </summary>
        /// <param name="pointList">List of painting points subjected to create
        /// painting path</param>
        /// <param name="type">Paint type either horizontal or vertical</param>
        /// <param name="setting">User setting to consider during generation of path
        /// points</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static bool CreatePath(PaintPathPoints pointList,
                                   PaintingType type, PaintTemplate setting)
        {
            Check_License();
            return PathGeneration.CreatePath(pointList, type, setting);

        }


        /// <summary>
        /// Method to generate the curve not less than passed angle
        /// cummulative collection of all part from center of
        /// object edge bounding box.
        /// </summary>
        /// <param name="partList">List of part from which curve needs to generate</param>
        /// <param name="angle">Minimum angle passed</param>
        /// <param name="setting">Paint setting of part.</param>
        /// <param name="createAtCenter">TRUE OR False</param>
        /// <param name="token"></param>
        /// <returns>returns true if sucessfully generated the curve,
        /// else false</returns>
        [CLSCompliant(false)]
        public static bool GenerateCurve(IList<ProjectObject> partList,
                                          double angle,
                                          PaintTemplate setting,
                                          Boolean createAtCenter,
                                          CancellationToken token = default
                                         )
        {
            // The angle and the centre flag are passed through unchanged; the token defaults to
            // none.
            Check_License();
            return PartPartition.GenerateCurve(partList, angle, setting, createAtCenter, token);
        }
        #endregion

    }
}
