using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Properties;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Class that expose common and some useful functions related to the capability of the Paint Process.
    /// </summary>
    public static class CommonFunctions
    {
        static IList<RsPathProcedure> _pathProcedure = new Collection<RsPathProcedure>();
        static IList<RsRobTarget> _robtargets = new Collection<RsRobTarget>();

        static Hashtable _setBrushPointList = new Hashtable();
        /// <summary>
        /// List of paths synchronized with Download Path button.
        /// </summary>
        [CLSCompliant(false)]
        public static IList<RsPathProcedure> PathProcedure { get { return _pathProcedure; } }

        /// <summary>
        /// List of robot targets synchronized with Download Path button.
        /// </summary>
        [CLSCompliant(false)]
        public static IList<RsRobTarget> RobTargets {
            get {
                return _robtargets;
            }}

        /// <summary>
        /// List of instructions MoveL / PaintL when SetBrush must be created.
        /// </summary>
        public static Hashtable SetBrushPointList
        {
            get { return _setBrushPointList; }
        }

        /// <summary>
        /// Create a target robot at specified location.
        /// </summary>
        /// <param name="name">The name of the new target.</param>
        /// <param name="positionX">The X coordinate where the target must be created.</param>
        /// <param name="positionY">The Y coordinate where the target must be created.</param>
        /// <param name="positionZ">The Z coordinate where the target must be created.</param>
        /// <param name="rx">The RX component of the target quaternion.</param>
        /// <param name="ry">The RY component of the target quaternion.</param>
        /// <param name="rz">The RZ component of the target quaternion.</param>
        /// <returns>A new RobTarget including position and quaternion.</returns>
        internal static RsRobTarget CreateTarget(string name, double positionX, double positionY, double positionZ,
            double rx, double ry, double rz)
        {
            RsRobTarget target = null;

            try
            {

                Station activeStation = Project.ActiveProject as Station;

                if (activeStation != null)
                {

                    RsWorkObject activeWorkObject = activeStation.ActiveTask.ActiveWorkObject;

                    target = new RsRobTarget();
                    target.Name = name;
                    target.ModuleName = "Module1";

                    // Global makes a module-level declaration, Local makes a module-local one, and
                    // any other scope makes the target inline in the instruction.
                    if (PathProcess.TargetsScope == TargetScope.Global)
                    {
                        target.Local = false;
                        target.IsInline = false;
                    }
                    else if (PathProcess.TargetsScope == TargetScope.Local)
                    {
                        target.Local = true;
                        target.IsInline = false;
                    }
                    else
                    {
                        target.Local = false;
                        target.IsInline = true;
                    }

                    // The robtarget is declared before the RsTarget wraps it. The global matrix is
                    // set only after the target is in the task, so the position applies within the
                    // station.
                    activeStation.ActiveTask.DataDeclarations.Add(target);

                    RsTarget newTarget = new RsTarget(activeWorkObject, target);
                    activeStation.ActiveTask.Targets.Add(newTarget);
                    newTarget.Transform.GlobalMatrix = new Matrix4(new Vector3(positionX, positionY, positionZ),
                        new Vector3(rx, ry, rz));
                }
            }
            catch (Exception E)
            {
                throw;
            }

            return target;
        }

        /// <summary>
        /// Creates a path procedure in the active station including the targets that are specified as a parameter.
        /// </summary>
        /// <param name="pathName">The name of the new path.</param>
        /// <param name="targets">The list of targets that are to be added to the Path procedure.</param>
        /// <param name="toolName">The tool in use.</param>
        /// <param name="wobj">Workobject that must be used in the Path.</param>
        /// <param name="programName">Name of the Program module where the target must be created.</param>
        /// <param name="startBrushNumber">Start Brush Logic Program Number.</param>
        /// <param name="endBrushNumber">End Brush Logic Program Number.</param>
        /// <param name="pathParameter">Paint Path setting</param>
        /// <param name="task">Task object where the new paths are to be written to RAPID environment, optional parameter, 
        /// if it is not passed then the path procedures can be written to only active tasks in active stations.</param>
        /// <remarks>
        /// parameters can be extended for wobj, speeddata and zonedata.
        /// </remarks>
        internal static RsPathProcedure CreatePath(string pathName, IList<RsRobTarget> targets, string toolName,
            RsWorkObject wobj, string programName, string startBrushNumber, string endBrushNumber, PaintTemplate pathParameter,
            [Optional] RsTask task)
        {
            // A null wobj passes this check, but the wobj name is needed when the instructions are
            // built.
            if (string.IsNullOrEmpty(pathName) || (wobj != null && string.IsNullOrEmpty(wobj.Name)) ||
                string.IsNullOrEmpty(toolName) || targets == null ||
                string.IsNullOrEmpty(programName) || string.IsNullOrEmpty(startBrushNumber) ||
                string.IsNullOrEmpty(endBrushNumber))
            {
                return null;
            }

            RsPathProcedure pathProcedure = null;
            Station activeStation = Project.ActiveProject as Station;
            //Check if the optional parameter is used.
            if (task == null && activeStation != null)
                task = activeStation.ActiveTask;

            try
            {
                // Paint instructions can only be built when the task has the "paintl" instruction
                // description. Otherwise a warning is logged and null is returned.
                if (task.InstructionDescriptions.Contains("paintl"))
                {

                    string processDefinitionName = "Paint";
                    string processTemplatesName = "Default";
                    RsPathProcedure newPath = null;
                    // An existing path with the same name in the module is reused, and the new
                    // instructions are appended after its current ones.
                    RsPathProcedure oldPath = task.FindPathProcedureFromModuleScope(pathName, programName);
                    if (oldPath == null)
                    {
                        newPath = new RsPathProcedure(pathName);
                        task.PathProcedures.Add(newPath);
                        newPath.Name = pathName;
                        pathProcedure = newPath;
                        newPath.ModuleName = programName;

                    }
                    else
                    {
                        newPath = oldPath;
                        newPath.Name = pathName;
                        pathProcedure = newPath;
                        newPath.ModuleName = programName;
                    }

                    MotionType motionType;
                    motionType = MotionType.Linear;

                    //Instructions   
                    for (int i = 0; i < targets.Count; i++)
                    {
                        RsRobTarget target = targets[i];
                        if (target != null)
                        {   //define the template name that a new ProcessTemplates is to be created for new instructions
                            // Each target is moved into the path's module so the instruction and
                            // the robtarget resolve in the same scope.
                            target.ModuleName = newPath.ModuleName;
                            RsMoveInstruction instruction = new RsMoveInstruction(task, processDefinitionName, processTemplatesName, motionType, wobj.Name, target.Name, toolName);
                            newPath.Instructions.Add(instruction);
                            // The speed and zone arguments are found by data type, so they can be
                            // set for any instruction layout that declares them.
                            RsInstructionArgument speedDataArg = GetSpeedDataInstArg(instruction);
                            if (speedDataArg != null) speedDataArg.Value = pathParameter.PaintSpeed;

                            RsInstructionArgument zonedataArg = GetZoneDataInstArg(instruction);
                            if (zonedataArg != null) zonedataArg.Value = pathParameter.PaintZone;
                        }
                    }
                }
                else
                {
                    Logger.AddMessage(new LogMessage("PaintL Instruction cannot be created. Import the definition in Instruction Template Manager", "Painting PowerPac", LogMessageSeverity.Warning));
                }
            }
            catch (Exception E)
            { throw; }
            return pathProcedure;
        }


        /// <summary>
        /// Create a target robot at specified TCP location on the active work object.
        /// </summary>        
        /// <param name="x">X coordinate of the location.</param>        
        /// <param name="y">Y Coordinate of the location.</param>
        /// <param name="z">Z Coordinate of the location.</param>
        /// <param name="rx">RX quaternion component.</param>
        /// <param name="ry">RY quaternion component.</param>
        /// <param name="rz">RZ quaternion component.</param>
        /// <param name="name">The name of the target to be created.</param>
        /// <param name="workObject">The workobject the target refers to</param>
        /// <param name="programName">The program (module) the target is defined in</param>
        /// <param name="task">The task in which the targets are to be defined</param>
        /// <returns>A RobTarget instance with the created data.</returns>
        internal static RsRobTarget CreateTarget(double x, double y, double z, double rx, double ry, double rz,
            string name, RsWorkObject workObject, string programName, [Optional] RsTask task)
        {
            RsRobTarget robTarget = null;
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                //Check if the optional parameter is used.
                if (task == null && activeStation != null)
                    task = activeStation.ActiveTask;

                RsWorkObject wobj = task.ActiveWorkObject;
                foreach (RsDataDeclaration dataDec in task.DataDeclarations)
                {
                    // The given work object is used only if it is declared in the task. Otherwise
                    // the task's active work object is used.
                    if (dataDec is RsWorkObject && dataDec.Equals(workObject))
                    {
                        wobj = (RsWorkObject)dataDec;
                        break;
                    }
                }

                //new robtarget 
                RsRobTarget tempRobTarget = new RsRobTarget()
                {
                    Name = name,
                    ModuleName = programName
                };

                robTarget = tempRobTarget;

                if (PathProcess.TargetsScope == TargetScope.Global)
                {
                    robTarget.Local = false;
                    robTarget.IsInline = false;
                }
                else if (PathProcess.TargetsScope == TargetScope.Local)
                {
                    robTarget.Local = true;
                    robTarget.IsInline = false;
                }
                else
                {
                    robTarget.Local = false;
                    robTarget.IsInline = true;
                }

                task.DataDeclarations.Add(robTarget);

                //Create target robot
                RsTarget tempTarget = new RsTarget(wobj, robTarget)
                {
                    Name = robTarget.Name
                };

                RsTarget target = tempTarget;
                target.RobTarget.ModuleName = programName;
                // Adding the RsTarget also creates the RAPID target, so the transform is applied
                // afterwards.
                task.Targets.Add(target); //Automatically a new Rapid Target is created.
                target.Transform.GlobalMatrix = new Matrix4(new Vector3(x, y, z), new Vector3(rx, ry, rz));
            }
            catch (Exception ex)
            {
                throw;
            }
            return robTarget;
        }

        /// <summary>
        /// Creates a path procedure in the active station including the targets that are specified as a parameter.
        /// </summary>
        /// <param name="pathName">The name of the new path.</param>
        /// <param name="targets">The list of targets that are to be added to the Path procedure.</param>
        /// <param name="toolName">The tool in use.</param>
        internal static RsPathProcedure CreatePath(string pathName, RsRobTarget[] targets, string toolName,
            string workObjectName, PaintTemplate pathParameter)
        {
            RsPathProcedure pathProcedure = null;
            try
            {
                if (string.IsNullOrEmpty(pathName) || targets == null || string.IsNullOrEmpty(toolName)
                    || string.IsNullOrEmpty(workObjectName) )
                {
                    return null;
                }

                Station activeStation = Project.ActiveProject as Station;
                if (activeStation != null)
                {
                    RsPathProcedure newPath = null;
                    // This overload always writes to "Module1" of the active task.
                    string moduleName = "Module1";
                    RsPathProcedure oldPath = activeStation.ActiveTask.FindPathProcedureFromModuleScope(pathName, moduleName);
                    if (oldPath == null)
                    {
                        newPath = new RsPathProcedure(pathName);
                        activeStation.ActiveTask.PathProcedures.Add(newPath);
                        newPath.Name = pathName;
                        pathProcedure = newPath;
                        newPath.ModuleName = moduleName;

                    }
                    else
                    {
                        newPath = oldPath;
                        newPath.Name = pathName;
                        pathProcedure = newPath;
                        newPath.ModuleName = moduleName;
                    }
                    pathProcedure = newPath;


                    // The first process definition and its first template are used for every
                    // instruction in the path.
                    string processDefinitionName = activeStation.ActiveTask.ProcessDefinitions[0].Name;
                    string processTemplatesName = activeStation.ActiveTask.ProcessDefinitions[0].ProcessTemplates[0].Name;
                    MotionType motionType = MotionType.Linear;

                    //Instructions   
                    for (int i = 0; i < targets.GetLength(0); i++)
                    {
                        RsRobTarget target = targets[i];
                        if (target != null)
                        {   //define the template name that a new ProcessTemplates is to be created for new instructions
                            target.ModuleName = (pathProcedure as RsPathProcedure).ModuleName;

                            RsMoveInstruction instruction = new RsMoveInstruction(activeStation.ActiveTask, processDefinitionName, processTemplatesName, motionType,
                                workObjectName, target.Name, toolName);
                            // As in the other overload, the instruction is added to the path
                            // before its arguments are filled. GetSpeedDataInstArg needs the task
                            // as the instruction's grandparent.
                            pathProcedure.Instructions.Add(instruction);

                            RsInstructionArgument speedDataArg = GetSpeedDataInstArg(instruction);
                            if (speedDataArg != null) speedDataArg.Value = pathParameter.PaintSpeed;

                            RsInstructionArgument zonedataArg = GetZoneDataInstArg(instruction);
                            if (zonedataArg != null) zonedataArg.Value = pathParameter.PaintZone;

                        }
                    }
                }
            }
            catch (Exception E)
            { throw; }
            return pathProcedure;
        }

        /// <summary>
        /// The function will create actiions instructions on specified Path procedure, this instructions 
        /// will set the start and stop of paint atomizer.
        /// </summary>
        /// <param name="path">The path procedure in where the instructions will be added to.</param>
        /// <param name="startBrushNumber">Start brush number of Painting.</param>
        /// <param name="endBrushNumber">End brush number activated after Painting.</param>
        /// <param name="type">The type of painting MoveL or PaintL</param>
        /// <param name="setting">Paint Path setting</param>
        internal static void CreateActionInstructions(RsPathProcedure path, string startBrushNumber,
            string endBrushNumber, PaintingType type, PaintTemplate setting,  [Optional] RsTask task)
        {
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                //Check if the optional parameter is used.
                if (task == null && activeStation != null)
                    task = activeStation.ActiveTask;

                IList<RsTarget> allRsTargetsList = new Collection<RsTarget>();
                // Only robtargets in the shared RobTargets list are considered, and only those in
                // the active path's module.
                allRsTargetsList = GetAllRsTargets(RobTargets, task);

                Hashtable targetsOutFinalList = new Hashtable();
                List<RsTarget> stayOnTargets = new List<RsTarget>();
                bool isStartBrushCreated = false;
                foreach (RsTarget target in allRsTargetsList)
                {
                    // For PaintL, each TriggerOn target gets a start and each TriggerOff target
                    // gets a stop. A target is recorded only once, even if it appears more than
                    // once in the list.
                    if (type == PaintingType.PaintL)
                    {
                        #region Create Action Instruction "SetBrushPorts" before and after a Target
                        if (target.RobTarget.Attributes.ContainsAttributeKey("TriggerOn"))
                        {
                            if (!targetsOutFinalList.ContainsKey(target))
                            {
                                targetsOutFinalList.Add(target, "start");
                            }
                        }
                        else if (target.RobTarget.Attributes.ContainsAttributeKey("TriggerOff"))
                        {
                            if (!targetsOutFinalList.ContainsKey(target))
                            {
                                targetsOutFinalList.Add(target, "stop");
                            }
                        }
                        #endregion
                    }
                    else if (type == PaintingType.MoveL)
                    {
                        #region Create Action Instruction "SetBrushPorts" before a Target
                        if (target.RobTarget.Attributes.ContainsAttributeKey("TriggerOn"))
                        {
                            // For MoveL, only the first TriggerOn target gets a start. Later
                            // TriggerOn and TriggerOff targets are collected, and a single stop is
                            // placed at the last TriggerOff found.
                            if (!targetsOutFinalList.ContainsKey(target) && !isStartBrushCreated)
                            {
                                targetsOutFinalList.Add(target, "start");
                                isStartBrushCreated = true;
                            }
                            stayOnTargets.Add(target);
                        }
                        else if (target.RobTarget.Attributes.ContainsAttributeKey("TriggerOff"))
                        {
                            stayOnTargets.Add(target);
                        }
                        else
                        {
                            // Targets without trigger attributes still get a start for
                            // NormalBrushActivated, or a reduced-flow entry for
                            // ReducedFlowBrushActivated. This lets the flow change in the middle
                            // of a path.
                            if (target.RobTarget.Attributes.ContainsAttributeKey("NormalBrushActivated"))
                            {
                                if (!targetsOutFinalList.ContainsKey(target))
                                {
                                    targetsOutFinalList.Add(target, "start");
                                }
                            }
                            else if (target.RobTarget.Attributes.ContainsAttributeKey("ReducedFlowBrushActivated"))
                            {
                                if (!targetsOutFinalList.ContainsKey(target))
                                {
                                    targetsOutFinalList.Add(target, "reducedFlow");
                                }
                            }
                        }
                        #endregion
                    }
                }

                if (type == PaintingType.MoveL)
                {
                    RsTarget lastTargetWithTriggerOff = GetLastTargetWithTriggerOff(stayOnTargets);
                    if (lastTargetWithTriggerOff != null)
                    {
                        // This uses Add rather than a ContainsKey check. A target already recorded
                        // under another key would throw here.
                        targetsOutFinalList.Add(lastTargetWithTriggerOff, "stop");
                    }
                }

                //Iterate targetsOutFinalList list to attach an instruction in the database to 
                foreach (DictionaryEntry item in targetsOutFinalList)
                {
                    RsTarget SetBrushPointList = item.Key as RsTarget;
                    RsInstruction instruction = GetRsInstruction(SetBrushPointList.WorkObject, SetBrushPointList, task);

                    if (item.Value.ToString() == "start" || item.Value.ToString() == "reducedFlow")
                    {
                        #region Get the prev MoveL Target to compute the tool direction
                        RsInstruction prevInstruction = GetPrevPaintLInstruction(instruction);
                        RsTarget prevTarget = GetTargetFromInstruction(prevInstruction as RsMoveInstruction);
                        #endregion
                        
                        #region Get the next MoveL Target to compute the tool direction
                        RsInstruction nextInstruction = GetNextPaintLInstruction(instruction);
                        RsTarget nextTarget = GetTargetFromInstruction(nextInstruction as RsMoveInstruction);
                        #endregion

                        #region Create Action Instruction before currentTarget
                        // The axis is taken from the movement between the previous move target, or
                        // the next one when none precedes, and this one. The brush event is then
                        // triggered by the coordinate along the axis with the largest travel.
                        Vector3 refPoint = prevTarget != null ? prevTarget.RobTarget.Frame.Translation
                            : (nextTarget != null ? nextTarget.RobTarget.Frame.Translation : SetBrushPointList.RobTarget.Frame.Translation);
                        string majorAxis = ComputeMajorAxis(SetBrushPointList.RobTarget.Frame.Translation, refPoint);
                        RsActionInstruction setBrushInstruction = new RsActionInstruction(task, "SetBrush", majorAxis);

                        RsInstructionArgument[] arguments = setBrushInstruction.InstructionArguments.ToArray();
                        if (item.Value.ToString() == "reducedFlow")
                        {
                            // Reduced-flow targets use the brush number from the template instead
                            // of startBrushNumber.
                            arguments[0].Value = setting.ReducedFlowBrushNumber.ToString();
                        }
                        else
                        {
                            arguments[0].Value = startBrushNumber;
                        }
                        if (majorAxis == "X")
                        {
                            // Frame values are in metres and are written in millimetres rounded to
                            // two decimals. For example, x = 1.234567 m becomes "1234.57".
                            arguments[1].Value = System.Math.Round(Convert.ToDecimal(SetBrushPointList.RobTarget.Frame.Translation.x * 1000), 2).ToString(CultureInfo.InvariantCulture);
                        }
                        else
                            arguments[1].Enabled = false;
                        if (majorAxis == "Y")
                        {
                            arguments[2].Value = System.Math.Round(Convert.ToDecimal(SetBrushPointList.RobTarget.Frame.Translation.y * 1000), 2).ToString(CultureInfo.InvariantCulture);
                        }
                        else
                            arguments[2].Enabled = false;

                        if (majorAxis == "Z")
                        {
                            arguments[3].Value = System.Math.Round(Convert.ToDecimal(SetBrushPointList.RobTarget.Frame.Translation.z * 1000), 2).ToString(CultureInfo.InvariantCulture);
                        }
                        else
                            arguments[3].Enabled = false;

                        // Argument 5 is set to "True" for both start and stop instructions.
                        arguments[5].Value = "True";

                        path.Instructions.Add(setBrushInstruction, instruction);
                        #endregion
                    }
                    else
                    {
                        RsInstruction nextInstruction = GetNextPaintLInstruction(instruction);
                        RsTarget nextTarget = GetTargetFromInstruction(nextInstruction as RsMoveInstruction);
                        if (nextTarget != null)
                        {
                            // A stop uses the segment toward the next move target. If there is no
                            // next move instruction, no stop SetBrush is inserted.
                            string majorAxis = ComputeMajorAxis(SetBrushPointList.RobTarget.Frame.Translation, nextTarget.RobTarget.Frame.Translation);
                            RsActionInstruction setBrushInstruction = new RsActionInstruction(task, "SetBrush", majorAxis);

                            RsInstructionArgument[] arguments = setBrushInstruction.InstructionArguments.ToArray();
                            arguments[0].Value = endBrushNumber;
                            arguments[5].Value = "True";

                            if (majorAxis == "X")
                            {
                                arguments[1].Value = System.Math.Round(Convert.ToDecimal(SetBrushPointList.RobTarget.Frame.Translation.x * 1000), 2).ToString(CultureInfo.InvariantCulture);
                            }
                            else
                                arguments[1].Enabled = false;
                            if (majorAxis == "Y")
                            {
                                arguments[2].Value = System.Math.Round(Convert.ToDecimal(SetBrushPointList.RobTarget.Frame.Translation.y * 1000), 2).ToString(CultureInfo.InvariantCulture);
                            }
                            else
                                arguments[2].Enabled = false;

                            if (majorAxis == "Z")
                            {
                                arguments[3].Value = System.Math.Round(Convert.ToDecimal(SetBrushPointList.RobTarget.Frame.Translation.z * 1000), 2).ToString(CultureInfo.InvariantCulture);
                            }
                            else
                                arguments[3].Enabled = false;

                            path.Instructions.Add(setBrushInstruction, instruction);
                        }
                    }
                }
                //Remove the legacy SetBrushPointList
                foreach (DictionaryEntry item in targetsOutFinalList)
                {
                    RsTarget SetBrushPointList = item.Key as RsTarget;
                    RsInstruction instruction = GetRsInstruction(SetBrushPointList.WorkObject, SetBrushPointList, task);
                    // The legacy move instructions are removed only after every SetBrush has been
                    // inserted. Each insertion is positioned relative to that instruction, so
                    // removing it first would leave no anchor. GetRsInstruction is called again
                    // here because the lookup is by name and work object, and that lookup still
                    // matches until the removal.
                    path.Instructions.Remove(instruction);
                }

                // The loop runs backwards so that removing an entry does not shift the indices
                // still to be visited. The robtarget declaration is removed together with its
                // target, so no orphan data remains in the module.
                for (int i = task.Targets.Count - 1; i >= 0; i--)
                {
                    RsTarget target = task.Targets[i];
                    if (targetsOutFinalList.ContainsKey(target))
                    {
                        task.DataDeclarations.Remove(target.RobTarget);
                        task.Targets.Remove(target);
                    }
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Computing the major axis of the difference between input vector positions.
        /// </summary>
        /// <param name="vec3Point1">First position.</param>
        /// <param name="vec3Point2">Second position.</param>
        /// <returns>X, Y, Z depending the major axis, if result not possible, returns X by default.</returns>
        internal static string ComputeMajorAxis(Vector3 vec3Point1, Vector3 vec3Point2)
        {
            double currentx, currenty, currentz, nextx, nexty, nextz;

            currentx = vec3Point1.x;
            currenty = vec3Point1.y;
            currentz = vec3Point1.z;
            nextx = vec3Point2.x;
            nexty = vec3Point2.y;
            nextz = vec3Point2.z;

            double diffx = System.Math.Abs((nextx - currentx));
            double diffy = System.Math.Abs((nexty - currenty));
            double diffz = System.Math.Abs((nextz - currentz));
            // When all differences are equal, including two identical points, the result falls
            // back to "X".
            int result = isGreater(diffx, diffy, diffz);

            if (result == -1)
                return diffx < diffy ? "Y" : "X";

            switch (result)
            {
                case 0: return "X";
                case 1: return "Y";
                case 2: return "Z";
                default: return "X";
            }
        }

        internal static int isGreater(double diffX, double diffY, double diffZ)
        {
            // Comparisons are strict, so a tie for the largest value returns -1. For example, (5,
            // 5, 1) gives -1, which ComputeMajorAxis maps to "X".
            if (diffX > diffY && diffX > diffZ)
            {
                return 0; //x
            }
            else if (diffY > diffZ && diffY > diffX)
            {
                return 1; //y
            }
            else if (diffZ > diffX && diffZ > diffY)
            {
                return 2; // z
            }
            else
                return -1; //no result
        }

        /// <summary>
        /// Gets the instruction container the specified target.
        /// </summary>
        /// <param name="workObj">Work object to be checked.</param>
        /// <param name="target">Target to be checked.</param>
        /// <param name="task">Task object where instruction will be searched, use null for current active task</param>
        /// <returns>The instruction that is referred to the Target/Robtarget and the workobject that are passed as parameters.</returns>
        internal static RsInstruction GetRsInstruction(RsWorkObject workObj, RsTarget target, [Optional] RsTask task)
        {
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                if (task == null && activeStation != null)
                    task = activeStation.ActiveTask;

                if (task.PathProcedures.Count != 0)
                {
                    foreach (RsPathProcedure trajectory in task.PathProcedures)
                    {
                        // The array copy lets the search run over a stable snapshot of the
                        // instruction list.
                        RsInstruction[] allInstructionArray = trajectory.Instructions.ToArray();
                        foreach (RsInstruction instruction in allInstructionArray)
                        {
                            if (instruction is RsMoveInstruction)
                            {
                                if (instruction.InstructionArguments.Count > 0)
                                {
                                    if (instruction.DisplayName.StartsWith("PaintL", StringComparison.InvariantCulture))
                                    {
                                        #region OPTION A
                                        // For PaintL, the robtarget name is argument 0 and the
                                        // work object is argument 6. For MoveL, they are arguments
                                        // 1 and 10. The module must also match, so a target with
                                        // the same name in another module is not picked.
                                        if (target.Name == instruction.InstructionArguments[0].Value
                                            && instruction.InstructionArguments[6].Value == workObj.Name
                                            && target.RobTarget.ModuleName == trajectory.ModuleName)
                                        {
                                            return instruction;
                                        }
                                        #endregion
                                    }
                                    else if (instruction.DisplayName.StartsWith("MoveL", StringComparison.InvariantCulture))
                                    {
                                        if (target.RobTarget.Name == instruction.InstructionArguments[1].Value
                                            && instruction.InstructionArguments[10].Value == workObj.Name
                                            && target.RobTarget.ModuleName == trajectory.ModuleName)
                                        {
                                            return instruction;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return null;
        }

        /// <summary>
        /// Get next instruction MoveL or PaintL that belongs to a Paint Path Procedure
        /// </summary>
        /// <param name="instruction">Provide the instruction holding the current target.</param>        
        /// <returns>If exists return next instruction (MoveL or PaintL) holding the target.</returns>
        internal static RsInstruction GetNextPaintLInstruction(RsInstruction instruction)
        {
            RsInstruction nextInstruction = null;
            try
            {
                if (instruction != null && (instruction.Parent != null))
                {
                    RsInstruction[] allInstructions = (instruction.Parent as RsPathProcedure).Instructions.ToArray();
                    int total = allInstructions.Length;
                    int currentIndex = Array.IndexOf(allInstructions, instruction);
                    int nextIndex = currentIndex;
                    if (++nextIndex < total)
                    {
                        nextInstruction = allInstructions[nextIndex];
                        // Non-move instructions, such as SetBrush actions, are skipped, so the
                        // result is the nearest MoveL or PaintL after the given instruction. The
                        // result is null when none follows.
                        while (nextIndex < total && !nextInstruction.Name.StartsWith("PaintL") && !nextInstruction.Name.StartsWith("MoveL"))
                        {
                            //If is not a MoveL or PaintL
                            if (++nextIndex > (total - 1))
                                return null;
                            else
                                nextInstruction = allInstructions[nextIndex];
                        }
                        if (nextInstruction is RsMoveInstruction && (nextInstruction.Name.StartsWith("PaintL") || nextInstruction.Name.StartsWith("MoveL")))
                            return nextInstruction;
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return null;
        }

        /// <summary>
        /// Get previous instruction MoveL or PaintL that belongs to a Paint Path Procedure
        /// </summary>
        /// <param name="instruction">Provide the instruction holding the current target.</param>        
        /// <returns>If exists return next instruction (MoveL or PaintL) holding the target.</returns>
        internal static RsInstruction GetPrevPaintLInstruction(RsInstruction instruction)
        {

            RsInstruction prevInstruction = null;
            try
            {
                if (instruction != null && (instruction.Parent != null))
                {
                    RsInstruction[] allInstructions = (instruction.Parent as RsPathProcedure).Instructions.ToArray();                    
                    int currentIndex = Array.IndexOf(allInstructions, instruction);
                    int prevIndex = currentIndex;
                    if (--prevIndex >= 0)
                    {
                        prevInstruction = allInstructions[prevIndex];
                        // This mirrors GetNextPaintLInstruction backwards. It returns the nearest
                        // preceding MoveL or PaintL, or null when none precedes.
                        while (prevIndex >= 0 && prevInstruction != null &&
                            !prevInstruction.Name.StartsWith("PaintL") && !prevInstruction.Name.StartsWith("MoveL"))
                        {
                            //If is not a MoveL or PaintL
                            if (--prevIndex < 0)
                                return null;
                            else
                                prevInstruction = allInstructions[prevIndex];
                        }
                        if (prevInstruction is RsMoveInstruction && (prevInstruction.Name.StartsWith("PaintL") || prevInstruction.Name.StartsWith("MoveL")))
                            return prevInstruction;
                        
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return null;        
        }

        /// <summary>
        /// Gets the Target object referred to by a instruction.
        /// </summary>
        /// <param name="instruction">A RsInstruction object.</param>
        /// <returns>The target tha contains the RobTarget, Workobject and TCP referred in the instruction.</returns>
        internal static RsTarget GetTargetFromInstruction(RsInstruction instruction)
        {
            try
            {
                if (instruction != null && instruction is RsMoveInstruction)
                {
                    if (instruction.Parent != null && instruction.Parent.Parent != null
                        && instruction.Parent.Parent is RsTask)
                    {
                        RsMoveInstruction moveInstruction = instruction as RsMoveInstruction;
                        RsPathProcedure path = moveInstruction.Parent as RsPathProcedure;
                        RsTask parentTask = moveInstruction.Parent.Parent as RsTask;
                        string wobjName = moveInstruction.GetWObjArgument().Value;
                        // PaintL holds the robtarget name in argument 0, while MoveL holds it in
                        // argument 1.
                        string robtName = (instruction.Name.StartsWith("PaintL")) ? instruction.InstructionArguments[0].Value : instruction.InstructionArguments[1].Value;

                        // The work object is looked up in the path's module scope, and a target
                        // matches only if its robtarget lives in that same module.
                        RsWorkObject rsWObj = parentTask.FindDataDeclarationFromModuleScope(wobjName, path.ModuleName) as RsWorkObject;
                        RsTarget[] rsTargetArray = parentTask.FindTargetsByWorkObject(rsWObj);
                        foreach (RsTarget target in rsTargetArray)
                        {
                            if (target.RobTarget.Name == robtName && target.RobTarget.ModuleName == (moveInstruction.Parent as RsPathProcedure).ModuleName)
                                return target;
                        }
                    }
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                throw;
            }
            return null;
        }

        /// <summary>
        /// Return the last target that contains the attribute TriggerOff
        /// </summary>
        /// <param name="stayOnTargets">Targets to be checked</param>
        /// <returns>A RsTarget</returns>
        private static RsTarget GetLastTargetWithTriggerOff(IList<RsTarget> stayOnTargets)
        {
            // The loop scans from the end, so the last TriggerOff in list order wins. An empty
            // list returns null.
            for (int i = stayOnTargets.Count; i > 0; i--)
            {
                if (stayOnTargets[i - 1].RobTarget.Attributes.ContainsAttributeKey("TriggerOff"))
                {
                    RsTarget lastTarget = stayOnTargets[i - 1];
                    return lastTarget;
                }
            }
            return null;
        }

        /// <summary>
        /// Get RsTargets with AllRobTargets in the robTargets collection, if RsTask is
        /// NOT specified, RsTargets will be fetched from the active task of the active station.
        /// </summary>
        /// <param name="robTargets">Collection of RobTargets</param>
        /// <param name="task">Task object where the RsTargets collection is to be made from, use null for current active task
        /// in the active station</param>
        /// <returns>IList<RsTarget></returns>
        private static IList<RsTarget> GetAllRsTargets(IList<RsRobTarget> robTargets, [Optional]RsTask task)
        {
            Station activeStation = Project.ActiveProject as Station;
            if (task == null && activeStation != null)
                task = activeStation.ActiveTask;

            IList<RsTarget> allRsTargetsList = new Collection<RsTarget>();
            foreach (RsRobTarget robTarget in robTargets)
            {
                RsTarget[] tmpArray = task?.FindTargetsByRobTarget(robTarget);
                foreach (RsTarget target in tmpArray)
                {
                    // Targets whose robtarget is in a module other than the active path's module
                    // are left out. This keeps same-named targets from other modules out of the
                    // result.
                    if (target.RobTarget.ModuleName == task?.ActivePathProcedure.ModuleName)
                    {
                        allRsTargetsList.Add(target);
                    }
                }
            }
            return allRsTargetsList;
        }

        /// <summary>
        /// Display Clipping Plane in 3D graphics.
        /// </summary>
        /// <param name="planeCornerVerticesList">List of Clipping Planes vertices.</param>
        /// <param name="myClippingPlanesGroup">Output Selected Parts</param>
        /// <param name="Ct">Cancelation token used to stop displaying plane on shape.</param>
        [CLSCompliant(false)]
        public static void CreateClippingPlane(IList<Vector3[]> planeCornerVerticesList,
            GraphicComponentGroup myClippingPlanesGroup, [Optional]CancellationToken Ct)
        {
            try
            {
                if (planeCornerVerticesList != null)
                {
                    for (int k = 0; k < planeCornerVerticesList.Count; k++)
                    {
                        // The token is checked before each plane is built, so cancelling keeps the
                        // planes already added.
                        Ct.ThrowIfCancellationRequested();
                        try
                        {
                            Vector3[] planePoints = planeCornerVerticesList[k]; //Get the vertices of the plane
                            // The name carries the list index, so it is unique only within one
                            // call.
                            Part plane = new Part() { Name = "Plane_" + k };
                            Body surface = Body.CreateSurfacePolygon(planePoints);
                            plane.Bodies.Add(surface);
                            plane.Color = Color.DarkRed;
                            plane.Opacity = 0.9;
                            plane.PickingEnabled = true;
                            // This builds the MeshModel attribute string read back by
                            // RetrieveClippingPlanes. Every coordinate is followed by '@',
                            // including the last one.
                            string coordinates = planePoints.Aggregate("", (current, v) => current + (v.x + "@" + v.y + "@" + v.z + "@"));
                            plane.Attributes.Add(Resource_en.MeshModel, coordinates); 
                            myClippingPlanesGroup.GraphicComponents.Add(plane);
                        }
                        catch (Exception E)
                        {
                            throw;
                        }
                    }
                }
            }
            catch (Exception E)
            {
                throw;
            }
        }

        /// <summary>
        /// computer a unique name for the Display plane
        /// </summary>
        /// <param name="group">Provides the group which has the objects</param>
        /// <param name="prefix">Provides the prefix that the name should start with</param>
        internal static string CreateUniqueName(GraphicComponentGroup group, string prefix)
        {
            string name = "";
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                if (activeStation != null)
                {
                    bool isFound = false;
                    int startIndex = 0;
                    // Names tried are prefix, then prefix_0, prefix_1, and so on. The loop ends at
                    // the first name not present in the group. If there is no active station, ""
                    // is returned.
                    for (string tempName = prefix; !isFound; tempName = prefix + "_" + startIndex, startIndex++)
                    {
                        GraphicComponent foundComp = null;

                        group.GraphicComponents.TryGetGraphicComponent(tempName, out foundComp);
                        if (foundComp == null)
                        {
                            name = tempName;
                            isFound = true;
                            return name;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return name;
        }

        /// <summary>
        /// Display Clipping Curves in 3D graphics.
        /// </summary>
        /// <param name="curves">Provides List of Clipping Curves.</param>
        /// <param name="groupName">Provides the group name to store the curves</param>
        /// <param name="token">Provides the context for cancelling the operation</param>
        [CLSCompliant(false)]
        public static void DisplayClippingCurve(IList<Wire[]> curves, string groupName, [Optional]CancellationToken token)
        {
            try
            {                
                if (curves != null && curves.Count > 0)
                {
                    // One cancellation check is made before drawing; once the curves are being
                    // added, the loop is not interrupted.
                    if (token.IsCancellationRequested)
                        token.ThrowIfCancellationRequested();

                    GraphicComponentGroup currentPartGroup = RetrieveGraphicComponentGroup(groupName , false);
                    foreach (Wire[] wiresArray in curves)
                    {
                        Part part = new Part();
                        currentPartGroup.GraphicComponents.Add(part);
                        foreach (Wire wire in wiresArray)
                        {
                            part.Bodies.Add(wire.Body);
                            wire.Body.Color = Color.Yellow;
                        }                        
                    }
                }
            }
            catch (Exception E)
            {
                throw;
            }
        }

        /// <summary>
        /// Property set or get the current selection mode.
        /// </summary>
        [CLSCompliant(false)]
        public static SelectionModes ModeSelection
        {
            get
            {
                // The first document window that holds a graphic control supplies the mode. With
                // no such window, the enum default is returned.
                foreach (Window window in UIEnvironment.Windows)
                {
                    if (window is DocumentWindow && window.Control is GraphicControl)
                    {
                        GraphicControl gc = window.Control as GraphicControl;
                        if (gc != null)
                            return gc.Picker.SelectionMode;
                    }
                }
                return default(SelectionModes);
            }
            set
            {
                try
                {
                    // The setter applies the mode to every graphic window, not only the first one.
                    foreach (Window window in UIEnvironment.Windows)
                    {
                        if (window is DocumentWindow && window.Control is GraphicControl)
                        {
                            GraphicControl gc = window.Control as GraphicControl;
                            if (gc != null)
                                gc.Picker.SelectionMode = value;
                        }
                    }
                }
                catch (Exception E)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Change the active work object with the specified input
        /// </summary>
        /// <param name="workObjectName">Name of the work object in the station to be set as active work object</param>
        /// <param name="moduleName">Name of the module.</param>
        internal static void DefineActiveWorkObject(string workObjectName, string moduleName, [Optional] RsTask task)
        {
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                if (activeStation != null)
                {
                    //Check if the optional parameter is used.
                    if (task == null)
                        task = activeStation.ActiveTask;

                    RsDataDeclaration workObj = task.FindDataDeclarationFromModuleScope(workObjectName, moduleName);
                    if (workObj != null)
                    {
                        task.ActiveWorkObject = workObj as RsWorkObject;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Retrieve graphic component group from the station.
        /// </summary>
        /// <param name="name">Name of the graphic component group.</param>
        /// <param name="removeAll">If is true, remove all component inside retrieved graphic component group.</param>
        /// <returns>Returns graphic componnet group.</returns>
        [CLSCompliant(false)]
        public static GraphicComponentGroup RetrieveGraphicComponentGroup(string name, bool removeAll = false, Dispatcher currentDispatcher = null)
        {
            GraphicComponentGroup myGCGroup = null;
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                if (activeStation == null) return myGCGroup;
                // A missing group is created empty. An existing one is found by exact type and
                // name.
                if (!activeStation.GraphicComponents.Contains(name))
                {
                    myGCGroup = new GraphicComponentGroup { Name = name };
                    activeStation.GraphicComponents.Add(myGCGroup);
                }
                else
                {
                    foreach (object cObj in activeStation.GraphicComponents)
                    {
                        if (cObj.GetType() == typeof(GraphicComponentGroup) && ((GraphicComponentGroup)cObj).Name == name)
                        {
                            myGCGroup = (GraphicComponentGroup)cObj;
                            if (myGCGroup.Name == name)
                            {
                                if (removeAll)
                                {
                                    // Components are removed only when a dispatcher is passed. The
                                    // removal runs synchronously on that dispatcher's thread, and
                                    // the loop goes backwards so the indices stay valid.
                                    currentDispatcher?.Invoke(DispatcherPriority.Send, new Action(() =>
                                    {
                                        for (int i = myGCGroup.GraphicComponents.Count - 1; i >= 0; i--)
                                        {
                                            myGCGroup.GraphicComponents.Remove(myGCGroup.GraphicComponents[i]);
                                        }
                                    }));
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                throw;
            }

            return myGCGroup;
        }

        /// <summary>
        /// Retrieve from a Selected group, if it exists, list of parts
        /// </summary>
        /// <returns>List of parts if it exists</returns>
        [CLSCompliant(false)]
        public static IList<ProjectObject> RetrievePartListFromSelection()
        {
            Collection<ProjectObject> objList = null;
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                if (activeStation != null)
                {                    
                    foreach (ProjectObject rootObj in Selection.SelectedObjects)
                    {
                        if (rootObj is Part)
                        {                            
                            // The result stays null when nothing qualifies. Groups are expanded
                            // one level only.
                            if (objList == null)
                                objList = new Collection<ProjectObject>();
                            objList.Add(rootObj);
                        }
                        else if (rootObj is GraphicComponentGroup)
                        {
                            GraphicComponentGroup rootGcGroup = rootObj as GraphicComponentGroup;
                            foreach (GraphicComponent myObj in rootGcGroup.GraphicComponents)
                            {
                                if (myObj is Part)
                                {
                                    if (objList == null)
                                        objList = new Collection<ProjectObject>();
                                    objList.Add(myObj);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                throw;
            }
            return objList;
        }

        /// <summary>
        /// Retrieve from Selection, if it exists, list of Part
        /// </summary>
        /// <returns>List of Parts selected in tree</returns>
        [CLSCompliant(false)]
        public static IList<Part> RetrievePartSelection()
        {
            IList<Part> myParts = new Collection<Part>();
            try
            {
                if (Selection.SelectedObjects != null && Selection.SelectedObjects.Count > 0)
                {
                    Object[] selectedObjects = Selection.SelectedObjects.ToArray();
                    for (int i = 0; i < selectedObjects.GetLength(0); i++)
                    {
                        // A non-Part selection adds a null entry, so the list always has one entry
                        // per selected object.
                        Part tempPart = selectedObjects[i] as Part;                        
                        myParts.Add(tempPart);                        
                    }
                }
            }
            catch (Exception E)
            {
                throw;
            }
            return myParts;
        }

        public static RsInstructionArgument GetSpeedDataInstArg(RsMoveInstruction inst)
        {
            try
            {
                RsTask task = inst.Parent.Parent as RsTask;
                RsInstructionDescription instSpec = task.InstructionDescriptions[inst.Name];
                if (instSpec == null) return null;

                foreach (var group in instSpec.InstructionParameterGroups)
                {
                    foreach (var param in group.InstructionParameters)
                    {
                        // The data type match is case-insensitive. The first parameter of type
                        // speeddata in any group is returned. Any failure, including a missing
                        // task, yields null.
                        if (param.DataType.ToLower(CultureInfo.InvariantCulture) == "speeddata")
                            return inst.InstructionArguments[param.Name];
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        public static RsInstructionArgument GetZoneDataInstArg(RsMoveInstruction inst)
        {
            try
            {
                RsTask task = inst.Parent.Parent as RsTask;
                RsInstructionDescription instSpec = task.InstructionDescriptions[inst.Name];
                if (instSpec == null) return null;

                foreach (var group in instSpec.InstructionParameterGroups)
                {
                    foreach (var param in group.InstructionParameters)
                    {
                        // The same rule as for speeddata applies: the first zonedata parameter is
                        // returned, and any failure yields null.
                        if (param.DataType.ToLower(CultureInfo.InvariantCulture) == "zonedata")
                            return inst.InstructionArguments[param.Name];
                    }
                }
            }
            catch
            {
            }

            return null;
        }
        /// <summary>
        /// Validate that the selected objects is from the same station.
        /// </summary>
        /// <param name="parts">Collection of objects.</param>
        /// <returns>There are objects from different stations.</returns>
        internal static bool ValidateSelection(IList<ProjectObject> parts)
        {
            String tempId = null;
            foreach (ProjectObject obj in parts)
            {
                // Every entry must be a Part with a parent, and all parents must share one unique
                // id. An empty list returns true.
                if (obj is Part && obj.Parent != null)
                {
                    if (tempId == null)
                        tempId = obj.Parent.UniqueId;
                    if (!obj.Parent.UniqueId.Equals(tempId, StringComparison.InvariantCulture))
                        return false;
                }
                else
                    return false;
            }

            return true;
        }

         /// <summary>
        /// Validate that the selection is not empty and check if it contains only part groups and parts.
        /// </summary>
        /// <param name="partList">Collection of objects.</param>
        /// <returns>True if validation is successfull and False otherwise.</returns>
        internal static bool ValidatePartsCollection(IList<GraphicComponent> partList)
        {
            foreach (GraphicComponent part in partList)
            {
                // Only parts and part groups are allowed. An empty list returns true.
                if (!(part is GraphicComponentGroup) && !(part is Part))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Retrieve from Selection, if it exists, a face
        /// </summary>
        /// <returns>List of Surfaces selected in tree</returns>
        [CLSCompliant(false)]
        public static IList<Face> RetrieveSurfaceSelection()
        {
            IList<Face> myList = new Collection<Face>();
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                if (activeStation != null && Selection.SelectedObjects != null && Selection.SelectedObjects.Count > 0)
                {
                    Object[] selectedObjects = Selection.SelectedObjects.ToArray();
                    for (int i = 0; i < selectedObjects.GetLength(0); i++)
                    {
                        // Non-face selections are skipped, so the list may be empty.
                        Face tempFace = selectedObjects[i] as Face;
                        if (tempFace != null)
                        {
                            myList.Add(tempFace);
                        }
                    }
                }
            }
            catch (Exception E)
            {
                throw;
            }
            return myList;
        }

        /// <summary>
        /// Retrieve from Selection, if it exists, a entity
        /// </summary>
        /// <returns>List of Surfaces selected in tree</returns>
        [CLSCompliant(false)]
        public static IList<Body> RetrieveEntitySelection()
        {
            IList<Body> myList = new Collection<Body>();
            try
            {
                Station activeStation = Project.ActiveProject as Station;
                if (activeStation != null && Selection.SelectedObjects != null && Selection.SelectedObjects.Count > 0)
                {
                    Object[] selectedObjects = Selection.SelectedObjects.ToArray();
                    for (int i = 0; i < selectedObjects.GetLength(0); i++)
                    {
                        Body tempFace = selectedObjects[i] as Body;
                        if (tempFace != null)
                        {
                            myList.Add(tempFace);
                        }
                    }
                }
            }
            catch (Exception E)
            {
                throw;
            }
            return myList;
        }

        /// <summary>
        /// Retrieve from Station, if it exists, list of ClippingPlane
        /// </summary>
        /// <returns>List of ClippingPlane if it exists</returns>
        [CLSCompliant(false)]
        public static Dictionary<GraphicComponent,Vector3[]> RetrieveClippingPlanes()
        {
            Dictionary<GraphicComponent, Vector3[]> clippingPlanes = new Dictionary<GraphicComponent, Vector3[]>();
            GraphicComponentGroup myClippingPlanesGC = RetrieveGraphicComponentGroup(Resource_en.ClippingPlane, false);
            // The loop variable is typed as Part, so any non-Part component in this group causes
            // an InvalidCastException.
            foreach (Part graphicComponent in myClippingPlanesGC.GraphicComponents)
            {
                if (graphicComponent.Attributes.ContainsAttributeKey(Resource_en.MeshModel))
                {
                    // The attribute string is written by CreateClippingPlane, which builds it from
                    // the vertex values before any transform is applied.
                    string mesh = graphicComponent.Attributes[Resource_en.MeshModel].ToString();
                    string[] coordinates = mesh.Split('@');
                    // Each plane vertex is stored as "x@y@z@", so four vertices give 12 numbers
                    // plus one empty entry after the final '@'. Splitting therefore yields exactly
                    // 13 parts, for example "0@0@0@1@0@0@1@1@0@0@1@0@" gives 12 values and a
                    // trailing "". Planes with any other vertex count are skipped here.
                    if (coordinates.GetLength(0) == 13)
                    {
                        Vector3[] polygon = new Vector3[4];
                        polygon[0].x = double.Parse(coordinates[0]);
                        polygon[0].y = double.Parse(coordinates[1]);
                        polygon[0].z = double.Parse(coordinates[2]);

                        polygon[1].x = double.Parse(coordinates[3]);
                        polygon[1].y = double.Parse(coordinates[4]);
                        polygon[1].z = double.Parse(coordinates[5]);

                        polygon[2].x = double.Parse(coordinates[6]);
                        polygon[2].y = double.Parse(coordinates[7]);
                        polygon[2].z = double.Parse(coordinates[8]);

                        polygon[3].x = double.Parse(coordinates[9]);
                        polygon[3].y = double.Parse(coordinates[10]);
                        polygon[3].z = double.Parse(coordinates[11]);

                        for (int i = 0; i < 4; i++)
                        {
                            // The stored vertices are the ones the plane was built from, so the
                            // part's current global matrix is applied. This reports a plane that
                            // was moved after creation at its present location.
                            polygon[i] = graphicComponent.Transform.GlobalMatrix.MultiplyPoint(polygon[i]);
                        }
                        clippingPlanes.Add(graphicComponent, polygon);
                    }
                }
            }
            return clippingPlanes;
        }

        /// <summary>
        /// Retrieve from Station, if it exists, list of ClippingCurve
        /// </summary>
        /// <returns>List of Wires of ClippingCurves if it exists</returns>
        [CLSCompliant(false)]
        public static IList<Wire[]> RetrieveClippingCurves()
        {
            IList<Wire[]> clippingCurves = new Collection<Wire[]>();
            GraphicComponentGroup myClippingCurveGC = RetrieveGraphicComponentGroup(Resource_en.ClippingCurve, false);
            foreach (Part graphicComponent in myClippingCurveGC.GraphicComponents)
            {
                List<Wire> tempWire = new List<Wire>();
                foreach (Body body in graphicComponent.Bodies)
                {
                    // Only the first wire of the first shell of each body is taken. Each body is
                    // expected to be a single curve, as DisplayClippingCurve adds them.
                    tempWire.Add(body.Shells[0].Wires[0]);
                }
                clippingCurves.Add(tempWire.ToArray());
            }
            return clippingCurves;
        }

        private static void RetrieveMemorySize(ref double freeRAMinMB, ref double totalRAMinMB)
        {
            try
            {
                ManagementScope scope = new ManagementScope(@"\\localhost\root\cimv2");
                ObjectQuery query = new ObjectQuery("Select * FROM Win32_OperatingSystem");
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query))
                using (ManagementObjectCollection queryCollection = searcher.Get())
                {
                    foreach (ManagementObject m in queryCollection)
                    {
                        using (m)
                        {
                            // WMI reports these values in kilobytes, and dividing by 1024 gives megabytes.
                            // For example, 8388608 KB becomes 8192 MB. Win32_OperatingSystem has one
                            // instance, so the loop sets each value once.
                            totalRAMinMB = double.Parse(m["TotalVisibleMemorySize"].ToString(),
                                                         CultureInfo.CurrentCulture) / 1024;
                            freeRAMinMB = double.Parse(m["FreePhysicalMemory"].ToString(),
                                                         CultureInfo.CurrentCulture) / 1024;
                        }
                    }
                }
            }
            catch (Exception E)
            {
                throw;
            }
        }
        /// <summary>
        /// Check memory : At least 500 MB free
        /// </summary>
        internal static bool CheckMemory()
        {
            try
            {
                double availableMemory = 0;
                double totalMemory = 0;
                RetrieveMemorySize(ref availableMemory, ref totalMemory);

                bool result = true;
                //FreeRAM equal to 500 MB
                double fmemory = 500;
                // The check passes only when at least 500 MB of physical memory is free. The total
                // is read but not used here.
                if (availableMemory < fmemory)
                {
                    result = false;
                }

                return result;
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI, so the free memory cannot be read there.
                return true;
            }
            catch (Exception E)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Add a message on RobotStudio's logger
        /// </summary>
        public static void AddLog(string message)
        {
            try
            {
                // The category caption is registered once before the first message in that
                // category is logged.
                if (!Logger.CategoryCaptions.ContainsKey(Resource_en.PaintPath))
                {
                    Logger.CategoryCaptions.Add(Resource_en.PaintPath, null);
                }
                Logger.AddMessage(new LogMessage(message, Resource_en.PaintPath));
            }
            catch (Exception E)
            {
                throw;
            }
        }

        internal static Body CreateTriangleSurface(Vector3[] triangle)
        {
            Body surface=null;
            //Verify non-degenerated triangles
            double aY_bY_aX_bX_aZ_bZ_Square = (triangle[0].x - triangle[1].x) * (triangle[0].x - triangle[1].x) +
                (triangle[0].y - triangle[1].y) * (triangle[0].y - triangle[1].y) +
                (triangle[0].z - triangle[1].z) * (triangle[0].z - triangle[1].z);
            double cY_bY_cX_bX_cZ_bZ_Square = (triangle[2].x - triangle[1].x) * (triangle[2].x - triangle[1].x) +
                (triangle[2].y - triangle[1].y) * (triangle[2].y - triangle[1].y) +
                (triangle[2].z - triangle[1].z) * (triangle[2].z - triangle[1].z);
            double aY_cY_aX_cX_aZ_cZ_Square = (triangle[0].x - triangle[2].x) * (triangle[0].x - triangle[2].x) +
                (triangle[0].y - triangle[2].y) * (triangle[0].y - triangle[2].y) +
                (triangle[0].z - triangle[2].z) * (triangle[0].z - triangle[2].z);
            // Each squared edge length must exceed 1e-9, which means an edge longer than about
            // 3.2e-5 units. This rejects triangles with coincident vertices, but not three
            // distinct collinear points. A failed surface build also returns null.
            if (aY_bY_aX_bX_aZ_bZ_Square > 1e-9 && cY_bY_cX_bX_cZ_bZ_Square > 1e-9 && aY_cY_aX_cX_aZ_cZ_Square > 1e-9)
            {
                try
                {
                    //To remove triangle created only from a Polygon
                    surface = Body.CreateSurfacePolygon(triangle);
                }
                catch
                {
                    surface = null;
                }
            }
            else
                surface = null;

            return surface;
        }

        /// <summary>
        /// Get all objects from Station active
        /// </summary>
        [CLSCompliant(false)]
        public static IList<ProjectObject> GetProjectObjectsFromStation
        {
            get
            {
                var objList = new List<ProjectObject>();
                Station stn= Project.ActiveProject as Station;
                // Only top-level parts and groups of the active station are listed. Nested
                // components are not included.
                foreach (GraphicComponent lObj in stn.GraphicComponents)
                    if (lObj is Part || lObj is GraphicComponentGroup)
                        objList.Add(lObj);                
                return objList;
}
        }

    }
}
