/*
 * Turns computed paint points into robot path procedures in the active station. GeneratePoints
 * runs a fixed pipeline: clipping curves give positions, which are smoothed, oriented, joined
 * across holes and re-oriented, and for interior paint they gain stay points and are flattened
 * into one path. The create methods then walk the three-level point structure (paths, segments,
 * points), make one rob target per point and one path procedure per segment, activate the first
 * procedure, rename its move instructions and may add SetBrush actions. They share the static
 * PathProcedure, RobTargets and SetBrushPointList lists in CommonFunctions, which each create call
 * clears first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Properties;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    internal static class PathGeneration
    {
        /// <summary>
        /// Step order matters: orientation is computed before hole segments are merged, so merged
        /// segments keep their per-point orientations, and interior stay points are added before
        /// flattening so they end up in the single path. Every exception, including cancellation,
        /// is rethrown to the caller.
        /// </summary>
        internal static PaintPathPoints GeneratePoints(PaintPanel partList, PaintingType type, PaintTemplate setting, CancellationToken token)
        {
            var pointList = new PaintPathPoints();
            try
            {
                // The clipping curves are the only geometric input; the token reaches only
                // CalculatePosition, so cancellation is observed there and not in the later steps
                // of this method.
                var clippingCurves = CommonFunctions.RetrieveClippingCurves();

                // Replaces the empty list created above, so the initial instance only matters if
                // this call throws.
                pointList = PathCalculation.CalculatePosition(clippingCurves, type, setting, token);
  
                PathCalculation.SmoothPosition(pointList, setting);
                
                PathCalculation.CalculateOrientation(partList, pointList, type, setting);
                
                // Joins segments split at holes; it changes the collections in place.
                MergePointList(pointList);
                
                PathCalculation.ChangeOrientation(pointList);
              
                if (type == PaintingType.InteriorPaint)
                {
                    PathCalculation.AddStayOnTurnPoint(partList, pointList, setting);
                    // Passed by ref because it replaces pointList with a new one-path, one-segment
                    // structure.
                    MakeItOnePath(ref pointList);
                }
            }
            catch (Exception)
            {
                throw;
            }
            
            return pointList;
        }

        /// <summary>
        /// Builds procedures on the active task with its active tool and work object, fixed brush
        /// numbers and move instructions named MoveL. Exceptions are swallowed and the current
        /// created flag is returned, so a failure after the procedures are built still reports
        /// true.
        /// </summary>
        public static bool CreatePath(PaintPathPoints pointList, PaintingType type, PaintTemplate pathParameters)
        {
            var created = false;
            var procedureSetActive = false;
            // Clearing the shared lists means they hold only this run's items;
            // CreateSetBrushInstruction relies on PathProcedure being filled by
            // SetProcedureAsActive during this call.
            CommonFunctions.PathProcedure.Clear();
            CommonFunctions.RobTargets.Clear();
            CommonFunctions.SetBrushPointList.Clear();
            try
            {

                if ((pointList != null) && (pathParameters != null))
                {
                    var activeStation = Project.ActiveProject as Station;
                    var paths = new List<RsPathProcedure>();
                    // The concatenation yields "Path_1"; the task may replace it with a unique
                    // variant below.
                    var pathName = "Path_" + 1;
                    
                    //Completing the Procedure creation
                    for (var i = 0; i < pointList.Count; i++)
                    {
                        // procedureSetActive turns true once the first routine exists, so the name
                        // is checked only until then and every later segment reuses the same name.
                        if (!procedureSetActive)
                        {
                            if ((activeStation != null) && !activeStation.ActiveTask.IsValidRapidNameInTaskScope(pathName))
                            {
                                pathName = activeStation.ActiveTask.GetValidRapidName(pathName, "_",  1);
                            }
                        }
                        var path = pointList[i];
                        for (var j = 0; j < path.Count; j++)
                        {
                            var segment = path[j];
                            var targets = new List<RsRobTarget>();
                            for (var k = 0; k < segment.Count; k++)
                            {
                                var frame = segment[k].Frame;
                                var paintPoint = segment[k];
                                var targetName = string.Empty;
                                if (PathProcess.TargetsScope == TargetScope.Local)
                                {
                                    // Local scope numbers targets from declarations in "Module1"
                                    // with base "p" and step 10; if TargetsScope is none of the
                                    // handled values, targetName stays empty.
                                    targetName = GetValidRapidNameInModuleScope("Module1", "p", "_", 10);
                                }
                                else if (PathProcess.TargetsScope == TargetScope.System || PathProcess.TargetsScope == TargetScope.Inline)
                                {
                                    // activeStation is not null-checked here; without an active
                                    // station this throws and the outer catch returns false.
                                    targetName = activeStation.ActiveTask.GetValidRapidName("p", "_",  10);
                                }

                                // The target is built from the frame's translation and rotation
                                // components.
                                var target = CommonFunctions.CreateTarget(targetName, frame.Transform.X, 
                                    frame.Transform.Y, frame.Transform.Z, frame.Transform.RX, frame.Transform.RY, frame.Transform.RZ);
                                targets.Add(target);
                                AddAttributes(paintPoint, target);
                                // RobTargets accumulates targets from all segments of this run.
                                CommonFunctions.RobTargets.Add(target);
                            }
                            // One routine per segment; a null result just skips that segment here,
                            // unlike CreatePaintPath, which aborts.
                            var routine = CommonFunctions.CreatePath(pathName,
                                targets.ToArray(), activeStation.ActiveTask.ActiveTool.Name,
                                activeStation.ActiveTask.ActiveWorkObject.Name,
                                pathParameters);
                            if (routine != null)
                            {
                                // The PaintPath attribute marks the routine; the key check avoids
                                // adding it twice.
                                if (!routine.Attributes.ContainsAttributeKey(Resource_en.PaintPath))
                                    routine.Attributes.Add(Resource_en.PaintPath, "true");
                                paths.Add(routine);
                                procedureSetActive = true;
                            }
                        }
                    }
                    //setting procedure as active.

                    SetProcedureAsActive(paths);
                    
                    // Only the first move instruction of each procedure is renamed, because of the
                    // break.
                    foreach (RsPathProcedure path in paths)
                    {
                        foreach (RsInstruction inst in path.Instructions)
                        {
                            if (inst is RsMoveInstruction mov)
                            {
                                mov.Name = "MoveL";
                                break;

                            }
                        }
                    }
                    created = true;
                    
                    if (PathProcess.SetBrushInstruction == SetBrushInstruction.Include)
                    {
                        // Brush numbers are fixed at "2" for start and "1" for end in this method.
                        if (!CreateSetBrushInstruction( pathParameters, type, "2", "1", paths))
                        {
                            Logger.AddMessage(new LogMessage("SetBrush Instruction cannot be created. Import the definition in Instruction Template Manager",
                                                             "Painting PowerPac", LogMessageSeverity.Warning));
                        }
                    }
                }


            }
            catch (Exception)
            {
            }    
            return created;
        }

        /// <summary>
        /// Overload with explicit work object, tool and brush numbers; task falls back to the
        /// active task when omitted. Cancellation is checked before each path and segment;
        /// ThrowIfCancellationRequested raises OperationCanceledException, which the catch below
        /// swallows, so cancelling returns false.
        /// </summary>
        public static bool CreatePaintPath(PaintPathPoints pointList, PaintingType type, string pathName,
                                           string associatedProgramName, PaintTemplate pathParameters, RsWorkObject workObject, string tool,
                                           string startBrushNumber, string endBrushNumber, CancellationToken token, [Optional] RsTask task)
        {
            var created = false;

            CommonFunctions.PathProcedure.Clear();
            CommonFunctions.RobTargets.Clear();
            CommonFunctions.SetBrushPointList.Clear();
            try
            {
                // Stays false until the first routine is created; it controls whether the work
                // object is redefined before a segment.
                var procedureSet = false;

                // Any missing argument skips all work and returns false, but the shared lists have
                // already been cleared.
                if ((pointList != null) && (!string.IsNullOrEmpty(pathName)) && (workObject != null) &&
                    (!string.IsNullOrEmpty(workObject.Name)) && (!string.IsNullOrEmpty(tool)) &&
                    (!string.IsNullOrEmpty(associatedProgramName)) && (pathParameters != null))
                {
                    var activeStation = Project.ActiveProject as Station;
                    if(task == null && activeStation != null)
                        task = activeStation.ActiveTask;
                    var paths = new List<RsPathProcedure>();
                    for (var i = 0; i < pointList.Count; i++)
                    {
                        if(token.IsCancellationRequested)
                            token.ThrowIfCancellationRequested();
                        var path = pointList[i];
                        for (var j = 0; j < path.Count; j++)
                        {
                            if(token.IsCancellationRequested)
                                token.ThrowIfCancellationRequested();
                            // DefineActiveWorkObject runs before each segment until a routine has
                            // been created.
                            if (!procedureSet)
                                CommonFunctions.DefineActiveWorkObject(workObject.Name, associatedProgramName, task);
                            
                            var segment = path[j];
                            // Targets for this segment are named, created in the work object and
                            // registered in RobTargets by AddTargets.
                            var targets = AddTargets(associatedProgramName, workObject, activeStation, segment, task);
                            var routine = CommonFunctions.CreatePath(pathName, targets, tool, workObject,
                                                                     associatedProgramName,
                                                                     startBrushNumber,
                                                                     endBrushNumber,
                                                                     pathParameters, task);
                            // A null routine ends the whole call with false; routines and targets
                            // made for earlier segments stay in place and in the shared lists.
                            if (routine == null)
                            {
                                return false;
                            }
                            procedureSet = true;
                            if(!routine.Attributes.ContainsAttributeKey(Resource_en.PaintPath))
                            {
                                routine.Attributes.Add(Resource_en.PaintPath, "true");
                            }
                            paths.Add(routine);
                        }
                    }
                    // Only paths[0] becomes the active procedure and is recorded in PathProcedure.
                    SetProcedureAsActive(paths, task);
                    // The first move instruction of each procedure becomes PaintL.
                    SetInstructionsAsPaint(paths);
                
                    created = true;
                    if (PathProcess.SetBrushInstruction == SetBrushInstruction.Include)
                    {
                        // SetBrush is attempted only after created is true, so its failure only
                        // logs a warning.
                        if (!CreateSetBrushInstruction(pathParameters, type, startBrushNumber, endBrushNumber, paths, task))
                        {
                            Logger.AddMessage(new LogMessage("SetBrush Instruction cannot be created. Import the definition in Instruction Template Manager",
                                                             "Painting PowerPac", LogMessageSeverity.Warning));
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return created;
        }

        /// <summary>
        /// Template-driven overload: tool and brush numbers come from pathParameters. Targets and
        /// the routine both use the given task's active work object, so it must be set.
        /// </summary>
        public static bool CreatePaintPath(PaintPathPoints pointList, PaintingType type, string pathName,
                                           string associatedProgramName, PaintTemplate pathParameters, RsTask task)
        {
            var created = false;
            CommonFunctions.PathProcedure.Clear();
            CommonFunctions.RobTargets.Clear();
            CommonFunctions.SetBrushPointList.Clear();
            try
            {
                var procedureSet = false;

                if ((pointList != null) && (!string.IsNullOrEmpty(pathName)) &&
                    (!string.IsNullOrEmpty(associatedProgramName)) && (pathParameters != null))
                {
                    // CheckTemplate inspects the active station's task, not the task argument,
                    // before anything is built.
                    var checkResult = CheckTemplate();
                    if (!string.IsNullOrEmpty(checkResult))
                    {
                        Logger.AddMessage(new LogMessage(checkResult, "", LogMessageSeverity.Warning));
                        return false;
                    }

                    var activeStation = Project.ActiveProject as Station;
                    var paths = new List<RsPathProcedure>();
                    for (var i = 0; i < pointList.Count; i++)
                    {
                        var path = pointList[i];
                        for (var j = 0; j < path.Count; j++)
                        {
                            if (!procedureSet)
                            {
                                // task is used without a null check; a null task throws and the
                                // catch returns false.
                                if (!task.IsValidRapidNameInTaskScope(pathName))
                                {
                                    pathName = task.GetValidRapidName(pathName, "_",1);
                                }
                            }
                            var segment = path[j];
                            // Targets are placed in the task's active work object, which must be
                            // set or AddTargets fails on workObject.Name.
                            var targets = AddTargets(associatedProgramName, task.ActiveWorkObject, activeStation, segment, task);
                            // Tool name and brush numbers come from the template through ToString.
                            var routine = CommonFunctions.CreatePath(pathName, targets, pathParameters.PaintTool.ToString(),
                                                                      task.ActiveWorkObject,
                                                                      associatedProgramName,
                                                                      pathParameters.PaintStartBrushNumber.ToString(),
                                                                      pathParameters.PaintEndBrushNumber.ToString(),
                                                                      pathParameters,  task);
                            // A null routine returns false without removing earlier routines.
                            if (routine == null)
                                return false;
                            procedureSet = true;
                            if (!routine.Attributes.ContainsAttributeKey(Resource_en.PaintPath))
                            {
                                routine.Attributes.Add(Resource_en.PaintPath, "true");
                            }
                            paths.Add(routine);
                        }
                    }
                    SetProcedureAsActive(paths, task);
                
                    SetInstructionsAsPaint(paths);
                    
                    created = true;
                    if (PathProcess.SetBrushInstruction == SetBrushInstruction.Include)
                    {
                        if (!CreateSetBrushInstruction(pathParameters, type, pathParameters.PaintStartBrushNumber.ToString(),  pathParameters.PaintEndBrushNumber.ToString(), paths, task))
                        {
                            Logger.AddMessage(new LogMessage("SetBrush Instruction cannot be created. Import the definition in Instruction Template Manager",
                                                             "Painting PowerPac", LogMessageSeverity.Warning));
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return created;
        }

        /// <summary>
        /// Returns an empty string when the paint process definition exists, when the instruction
        /// descriptions mention "paintl", or when there is no active station; otherwise it returns
        /// the warning text.
        /// </summary>
        private static string CheckTemplate()
        {
            var dName = "ProcessDefinitions_Paint_0";
            var checkResult = string.Empty;
            RsProcessDefinition curMoveProcDef = null;

            if (Project.ActiveProject is Station activeStation)
            {
                activeStation.ActiveTask.ProcessDefinitions.TryGetProcessDefinition(dName, out curMoveProcDef);
                // The search runs on the lowercased ToString text of the InstructionDescriptions
                // collection.
                if ((null == curMoveProcDef) && (!activeStation.ActiveTask.InstructionDescriptions.ToString().ToLower().Contains("paintl")))
                {
                   checkResult = "Paint Instruction cannot created. Import the definition in Instruction Template Manager";
                }
            }

            return checkResult;
        }

        /// <summary>
        /// Scans the module's data declarations and all task path procedures for names made of
        /// baseName, the separator and digits only (case-insensitive), then returns the highest
        /// suffix plus stepRate. Example with "Paint", "_", 10: Paint_10 and Paint_20 exist,
        /// Paint_x is skipped, max is 20, result "Paint_30"; with no match the result is
        /// "Paint_10". An invalid name is only logged and is still returned.
        /// </summary>
        public static string GetValidRapidNameInModuleScope(string moduleName, string baseName, string seperator, int stepRate, [Optional] RsTask task)
        {
            var activeStation = Project.ActiveProject as Station;
            if(task == null && activeStation != null)
                task = activeStation.ActiveTask;
            var name = string.Empty;
            var completeBaseName = baseName + seperator;
            // Validates only the prefix; a failure is logged and the method goes on.
            if (!task.IsValidRapidNameInModuleScope(moduleName, completeBaseName))
            {
                Logger.AddMessage(new LogMessage(completeBaseName + "is invalid rapid name", "", LogMessageSeverity.Error));
            }
            var max = 0;
            var subString = completeBaseName;
            var trimList = new[] { '0', '1', '2','3','4','5','6','7','8','9' };
            foreach (var rsDataDeclaration in task.DataDeclarations)
            {
                if (rsDataDeclaration.ModuleName != moduleName)
                    continue;
                
                if (rsDataDeclaration.Name.StartsWith(subString, StringComparison.OrdinalIgnoreCase))
                {
                    var remName = rsDataDeclaration.Name.Remove(0, subString.Length);
                    // TrimEnd with all digits leaves an empty string only when the remainder is
                    // purely numeric, so names like "p_1a" are ignored.
                    if (string.IsNullOrEmpty(remName) || remName.TrimEnd(trimList).Length != 0) continue;
                    // A digit suffix beyond the int range makes Convert.ToInt32 throw, and that
                    // exception reaches the caller.
                    var suffixNumber = Convert.ToInt32(remName);
                    if (suffixNumber > max)
                        max = suffixNumber;
                }
            }
            // Path procedures are not filtered by module, so routine names anywhere in the task
            // raise the maximum too.
            foreach (var pathProcedure in task.PathProcedures)
            {
                if (pathProcedure.Name.StartsWith(subString, StringComparison.OrdinalIgnoreCase))
                {
                    var remName = pathProcedure.Name.Remove(0, subString.Length);
                    if (string.IsNullOrEmpty(remName) || remName.TrimEnd(trimList).Length != 0) continue;
                    var suffixNumber = Convert.ToInt32(remName);
                    if (suffixNumber > max)
                        max = suffixNumber;
                }
            }
            name = $"{subString}{max + stepRate}";
            if (!task.IsValidRapidNameInModuleScope(moduleName, name))
            {
                Logger.AddMessage(new LogMessage(name + "is invalid rapid name", "", LogMessageSeverity.Error));
            }
            return name;
        }

        /// <summary>
        /// Starts all six external axis values at 9e+09 and replaces them only when the task's
        /// parent is an IRC5 controller in the Idle state that reports exactly six joint values.
        /// Exceptions are logged and the defaults are returned.
        /// </summary>
        public static ExternalAxisValues GetExternalAxisValues(RsTask task)
        {
            var externalAxisValues = new ExternalAxisValues();
            try
            {
                externalAxisValues.Eax_a = externalAxisValues.Eax_b = 
                externalAxisValues.Eax_c = externalAxisValues.Eax_d = externalAxisValues.Eax_e = externalAxisValues.Eax_f = 9e+09;
                var robcontrol = task.Parent as RsIrc5Controller;
                if ((robcontrol != null) && (robcontrol.SystemState == SystemState.Idle))
                {
                    var extAxis = task.GetExternalAxisJointValues();
                    if(extAxis.Length == 6)
                        ExternalAxisValues.SetAxisValues(ref externalAxisValues, extAxis);
                }

            }
            catch (Exception ex)
            {
                Logger.AddMessage(new LogMessage(ex.Message, LogMessageSeverity.Error));  
            }
            return externalAxisValues;
        }

        
        /// <summary>
        /// Maps each handled point type to one attribute key with value 0; point types not listed
        /// add nothing.
        /// </summary>
        private static void   AddAttributes(TargetPoint paintPoint, RsRobTarget robTarget)
        {
            if (paintPoint.Attribute == PointType.TriggerOn)
            {
                robTarget.Attributes.Add("TriggerOn", 0);
            }
            else if (paintPoint.Attribute == PointType.TriggerOff)
            {
                robTarget.Attributes.Add("TriggerOff", 0);
            }
            else if (paintPoint.Attribute == PointType.SharpTurnStarts)
            {
                robTarget.Attributes.Add("SharpTurnStart", 0);
            }
            else if (paintPoint.Attribute == PointType.SharpTurnEnds)
            {
                robTarget.Attributes.Add("SharpTurnEnd", 0);
            }
            else if (paintPoint.Attribute == PointType.InterOff)
            {
                robTarget.Attributes.Add("NormalBrushActivated", 0);
            }
            else if (paintPoint.Attribute == PointType.InterOn)
            {
                robTarget.Attributes.Add("ReducedFlowBrushActivated", 0);
            }
            else if (paintPoint.Attribute == PointType.ZoneB)
            {
                robTarget.Attributes.Add("ZoneB", 0);
            }
        }

        /// <summary>
        /// Renames only the first move instruction of each procedure to PaintL; other instructions
        /// keep their names.
        /// </summary>
        private static void SetInstructionsAsPaint(IList<RsPathProcedure> paths)
        {
            for (var i = 0; i < paths.Count; i++)
            {
                foreach (var rsInstr in paths[i].Instructions)
                {
                    if (!(rsInstr is RsMoveInstruction)) continue;
                    rsInstr.Name = "PaintL";
                    break;
                }
            }
        }
        /// <summary>
        /// Succeeds only when PathProcedure is non-empty (so SetProcedureAsActive must run first),
        /// parameters and paths exist, the include setting is on and the task knows "setbrush".
        /// Action instructions are added to the first procedure only.
        /// </summary>
        private static bool CreateSetBrushInstruction(PaintTemplate pathParameters, PaintingType type, 
            string startBrushNumber, string endBrushNumber, IList<RsPathProcedure> paths, [Optional] RsTask task)
        {
            var activeStation = Project.ActiveProject as Station;
            if (task == null && activeStation != null)
                task = activeStation.ActiveTask;
            var created = false;
            if ((CommonFunctions.PathProcedure.Count > 0) && pathParameters != null)
            {
                if (paths.Count > 0 &&
                    PathProcess.SetBrushInstruction == SetBrushInstruction.Include)
                {
                    if (task.InstructionDescriptions.Contains("setbrush"))
                    {
                        CommonFunctions.CreateActionInstructions(paths[0], startBrushNumber, endBrushNumber, type, pathParameters, task);
                        created = true;
                    }
                }
            }
            return created;
        }
       
        /// <summary>
        /// Registers and activates only the first procedure; if it is already in PathProcedure, the
        /// task's active procedure is not reassigned.
        /// </summary>
        private static void SetProcedureAsActive(IList<RsPathProcedure> paths, [Optional] RsTask task)
        {
            var activeStation = Project.ActiveProject as Station;
            if (task == null && activeStation != null) 
                task = activeStation.ActiveTask;
            //setting procedure as active.
            if (paths.Count > 0)
            {
                if (!CommonFunctions.PathProcedure.Contains(paths[0]))
                {
                    CommonFunctions.PathProcedure.Add(paths[0]);
                    task.ActivePathProcedure = paths[0];
                }
            }
        }
        
        /// <summary>
        /// Builds one target per point in the given work object and module, naming it by
        /// TargetsScope with base "Paint" and step 10. Targets in a work object whose user frame
        /// unit starts with "CNV" also get external axis values, if a conveyor exists. Each target
        /// gets its point attribute and is added to the shared RobTargets list.
        /// </summary>
        private static IList<RsRobTarget> AddTargets(string associatedProgramName,
                                             RsWorkObject workObject, Station stn,
                                             Collection<TargetPoint> frames, [Optional] RsTask task)
        {
            if (task == null && stn != null) 
                task = stn.ActiveTask;
            var targets = new List<RsRobTarget>();
            for (var i = 0; i < frames.Count; i++)
            {
                var frame = frames[i].Frame;
                var paintPoint = frames[i];
                var targetName = string.Empty;
                RsRobTarget target = null;
                RsWorkObject rapidObject = null;
                if (PathProcess.TargetsScope == TargetScope.Local)
                {
                    targetName = GetValidRapidNameInModuleScope(associatedProgramName, "Paint", "_", 10, task);
                }
                else if (PathProcess.TargetsScope == TargetScope.System || PathProcess.TargetsScope == TargetScope.Inline)
                {
                    targetName = task.GetValidRapidName("Paint", "_",  10);
                }
                target = CommonFunctions.CreateTarget(frame.Transform.X, frame.Transform.Y, frame.Transform.Z,
                                                       frame.Transform.RX, frame.Transform.RY, frame.Transform.RZ,
                                                       targetName, workObject, associatedProgramName, task);
                targets.Add(target);
                
                // The work object declaration is looked up again for every point, by name within
                // its module.
                rapidObject =task.FindDataDeclarationFromModuleScope(workObject.Name, workObject.ModuleName) as RsWorkObject;
                // The conveyor scan runs once per point, over all station graphic components.
                if (CheckIfConveyorPresent(task))
                {
                    if (rapidObject != null)
                    {
                        var wobjMechanicalUnitName = rapidObject.UserFrameMechanicalUnit;
                        if (!string.IsNullOrEmpty(wobjMechanicalUnitName))
                        {
                            if (wobjMechanicalUnitName.StartsWith("CNV", StringComparison.InvariantCulture))
                            {
                                // Uses the controller's current external axes or the 9e+09
                                // defaults from GetExternalAxisValues.
                                target.SetExternalAxes(GetExternalAxisValues(task), true);
                            }
                        }
                    }
                }
                AddAttributes(paintPoint, target);
                CommonFunctions.RobTargets.Add(target);
            }
            return targets;
        }
        /// <summary>
        /// Looks at Station.ActiveStation: true only when the first component whose runtime type
        /// name is "Conveyor" is also a Conveyor instance.
        /// </summary>
        private static bool CheckIfConveyorPresent(ProjectObject task)
        {
            var conveyorPresent = false;
            var conveyors = Station.ActiveStation.GraphicComponents.Where(mu => mu.GetType().Name.Equals("Conveyor"));
            var conveyorList = conveyors as IList<GraphicComponent> ?? conveyors.ToList();
            if (conveyorList.Any())
            {
                var firstConveyor = conveyorList.FirstOrDefault();
                if (firstConveyor is Conveyor)
                    conveyorPresent = true;
            }
            return conveyorPresent;
        }
        
        /// <summary>
        /// Copies every point, in path, segment and point order, into one segment of one path and
        /// swaps it in through ref. Empty input gives one path holding one empty segment. Because
        /// the assignment is the last step, an exception leaves the original list unchanged.
        /// </summary>
        private static void MakeItOnePath(ref PaintPathPoints pointList)
        {
            
            try
            {
                PaintPathPoints informationList = new PaintPathPoints();
                Collection<Collection<TargetPoint>> mergedPath = new Collection<Collection<TargetPoint>>();
                Collection<TargetPoint> mergedPoints = new Collection<TargetPoint>();
                mergedPath.Add(mergedPoints);
                informationList.Add(mergedPath);
                
                for (int i = 0; i < pointList.Count; i++)
                {
                    var path = pointList[i];
                    for (int j = 0; j < path.Count; j++)
                    {
                        var segment =path[j];
                        for (int k = 0; k < segment.Count; k++)
                        {
                            mergedPoints.Add(segment[k]);
                        }
                    }
                }
                pointList = informationList;
            }
            catch (Exception)
            {
            }
            
        } 
        /// <summary>
        /// Within each path, a segment ending in HoleStarts followed by one starting with HoleEnds
        /// is merged: the next segment's points are appended and it is removed. Decrementing j
        /// re-checks the grown segment against its new neighbour, so chains collapse;
        /// A(..HoleStarts), B(HoleEnds..HoleStarts), C(HoleEnds..) become one segment. An empty
        /// segment throws on indexing and the catch stops further merging.
        /// </summary>
        private static void MergePointList(PaintPathPoints pointList)
        {
            try
            {
                if (pointList != null)
                {
                    for (int i = 0; i < pointList.Count; i++)
                    {
                        var info = pointList[i];
                        // The bound is re-read each pass, so it shrinks as segments are removed.
                        for (int j = 0; j < info.Count - 1; j++)
                        {
                            var targets = info[j];
                            var nextTargets = info[j+1];
                            if (targets[targets.Count - 1].Attribute == PointType.HoleStarts && nextTargets[0].Attribute == PointType.HoleEnds) 
                            {
                                foreach (var pnt in nextTargets)
                                {
                                    targets.Add(pnt);

                                }
                                info.Remove(nextTargets);
                                j--;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

        }
        
    }
}
