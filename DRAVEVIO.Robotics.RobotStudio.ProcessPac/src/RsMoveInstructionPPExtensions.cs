/*
 * Extension methods for move instructions in a process-path layer. Each instruction is tagged with
 * a process type, stored as an integer attribute on its target and read back from there. The
 * methods walk to the neighbouring move instructions in the parent path and collect the
 * instruction's targets. They switch the motion template while carrying argument values across,
 * read and write the seam-name and sync arguments, and turn an Offs or RelTool to-point expression
 * into a new copied target. The type getters and setters need the instruction to sit in a path
 * procedure that sits in a task, because GetTask throws otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;

using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public static class RsMoveInstructionPPExtensions
    {

        #region Attributes
        /// <summary>
        /// Key of the integer attribute that holds the process instruction type. It is stored on
        /// the target that FindTargets returns for the instruction's work object and to-robtarget,
        /// not on the instruction. Any instructions that resolve to the same first target therefore
        /// read and write the same type.
        /// </summary>
        private const string cKeyInstructionType = "ppInstructionType"; // ProjectObject.Attributes

        #endregion


        #region Basic Instruction Attributes

        /// <summary>
        /// Applies one visibility flag to the instruction and to every target it drives. A
        /// robtarget move also gets its circular and via targets set when they exist. Any other
        /// move, or one whose to-robtarget lookup threw, is treated as a joint-target move.
        /// </summary>
        public static void SetInstructionVisibility(this RsMoveInstruction instr, bool Visible)
        {
            instr.Visible = Visible;

            if (HasToRobTarget(instr))
            {
                instr.GetToTarget().Visible = Visible;

                RsTarget cirTarget = instr.GetCirTarget();
                if(cirTarget != null)
                {
                    cirTarget.Visible = Visible;
                }

                RsTarget via = instr.GetViaTarget();
                if (via != null)
                {
                    via.Visible = Visible;
                }
            }
            else
            {
                instr.GetToJointTarget().Visible = Visible;
            }
        }


        /// <summary>
        /// Reads the stored type through the instruction's first matching target. GetTask runs
        /// first, so an instruction outside a path or task throws InvalidOperationException before
        /// any lookup. A move with no robtarget or no work object counts as Air. When FindTargets
        /// finds nothing, ReadIntAttribute gets null, and its catch returns the default, the enum
        /// value 1.
        /// </summary>
        public static PpInstructionType GetInstructionType(this RsMoveInstruction instr)
        {
            RsTask myTask = GetTask(instr, true);

            RsRobTarget rt = instr.GetToRobTarget();
            RsWorkObject wo = instr.GetWorkObject();

            if (rt == null || wo == null)
                return PpInstructionType.Air;

            return (PpInstructionType)ReadIntAttribute(myTask.FindTargets(wo, rt).FirstOrDefault(), cKeyInstructionType, 1);
        }

        /// <summary>
        /// Mirror of GetInstructionType. It does nothing for moves without a robtarget or work
        /// object, and WriteIntAttribute swallows any failure, such as no matching target.
        /// </summary>
        public static void SetInstructionType(this RsMoveInstruction instr, PpInstructionType InstructionType)
        {
            RsTask myTask = GetTask(instr, true);

            RsRobTarget rt = instr.GetToRobTarget();
            RsWorkObject wo = instr.GetWorkObject();

            if (rt == null || wo == null)
                return;

            WriteIntAttribute(myTask.FindTargets(wo, rt).FirstOrDefault(), cKeyInstructionType, (int)InstructionType);
        }
        /// <summary>
        /// Returns None when there is no earlier move instruction in the path, and Air when that
        /// move has no robtarget or work object. Otherwise it reads the attribute on the earlier
        /// move's target, with 1 as the default.
        /// </summary>
        public static PpInstructionType GetInstructionTypePrior(this RsMoveInstruction instr)
        {
            PpInstructionType iRet = PpInstructionType.None;

            var PriorMoveInstruction = instr.GetPriorMoveInstruction();
            if (PriorMoveInstruction != null)
            {
                RsTask myTask = GetTask(PriorMoveInstruction, true);

                RsRobTarget rt = PriorMoveInstruction.GetToRobTarget();
                RsWorkObject wo = PriorMoveInstruction.GetWorkObject();

                if (rt == null || wo == null)
                    iRet = PpInstructionType.Air;
                else
                    iRet = (PpInstructionType)ReadIntAttribute(myTask.FindTargets(wo, rt).FirstOrDefault(), cKeyInstructionType, 1);
            }
            return iRet;
        }

        /// <summary>
        /// Same as GetInstructionTypePrior, but for the following move instruction in the path.
        /// </summary>
        public static PpInstructionType GetInstructionTypeNext(this RsMoveInstruction instr)
        {
            PpInstructionType iRet = PpInstructionType.None;

            var NextMoveInstruction = instr.GetNextMoveInstruction();
            if (NextMoveInstruction != null)
            {
                RsTask myTask = GetTask(NextMoveInstruction, true);

                RsRobTarget rt = NextMoveInstruction.GetToRobTarget();
                RsWorkObject wo = NextMoveInstruction.GetWorkObject();

                if (rt == null || wo == null)
                    iRet = PpInstructionType.Air;
                else
                    iRet = (PpInstructionType)ReadIntAttribute(myTask.FindTargets(wo, rt).FirstOrDefault(), cKeyInstructionType, 1);
            }
            return iRet;
        }
        /// <summary>
        /// True only for ProcStart, ProcVia and ProcEnd. Every other type, including Air and None,
        /// gives false.
        /// </summary>
        public static bool IsProcessPath(this RsMoveInstruction instr)
        {
            bool bRet = false;

            switch (instr.GetInstructionType())
            {
                case PpInstructionType.ProcStart:
                case PpInstructionType.ProcVia:
                case PpInstructionType.ProcEnd:
                    bRet = true;
                    break;
                default:
                    bRet = false;
                    break;
            }
            return bRet;
        }
        /// <summary>
        /// Returns false for a null instruction and also when GetToRobTarget throws. Callers such
        /// as SetInstructionVisibility use false to mean a joint-target move.
        /// </summary>
        public static bool HasToRobTarget(this RsMoveInstruction instr)
        {
            if (instr == null)
                return false;
            try
            {
                if (instr.GetToRobTarget() != null)
                    return true;
            }
            catch
            {   // can throw invalid cast exception
            }
            return false;
        }
        /// <summary>
        /// Decides whether the to-robtarget needs new configuration data. A differing status or
        /// differing ConfigurationData text gives true at once. Otherwise the joint values are
        /// compared one by one with a tolerance of 0.001. For example, 90.0000 against 90.0005
        /// counts as equal, while 90.000 against 90.002 gives true. Arrays of unequal or zero
        /// length skip the joint check, and a missing to-robtarget gives false.
        /// </summary>
        public static bool ConfigurationAndOrStatusNeedToBeUpdated(this RsMoveInstruction instr, ConfigurationData NewConfigData, ConfigurationStatus NewStatus)
        {
            bool bRet = false;

            var to = instr.GetToRobTarget();
            if (to != null)
            {
                if (to.ConfigurationStatus != NewStatus || to.ConfigurationData.ToString() != NewConfigData.ToString())
                    return true;

                // Check axis position
                double[] oldConfigAxis = to.ConfigurationData.GetJointValues();
                double[] Newdata = NewConfigData.GetJointValues();

                if (oldConfigAxis.Length > 0 && oldConfigAxis.Length == Newdata.Length)
                {
                    for (int t = 0; t < Newdata.Length; t++)
                    {
                        if (System.Math.Abs(oldConfigAxis[t] - Newdata[t]) > 0.001)
                            return true;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Gives the enum's default value when the instruction has no to-robtarget.
        /// </summary>
        public static ConfigurationStatus GetToRobTargetConfigurationStatus(this RsMoveInstruction instr)
        {
            ConfigurationStatus eRet = default(ConfigurationStatus);

            var to = instr.GetToRobTarget();
            if (to != null)
            {
                eRet = to.ConfigurationStatus;
            }
            return eRet;
        }
        /// <summary>
        /// Maps reachability to a colour with alpha 150. OutOfReach gives red and
        /// ReachableBySkipping gives yellow. Reachable gives green only when the to-robtarget's
        /// configuration status is Verified, and yellow otherwise. NotApplicable and any other
        /// state give white.
        /// </summary>
        public static System.Drawing.Color GetToRobTargetConfigurationColor(this RsMoveInstruction instr)
        {
            Color retColor = Color.FromArgb(175, Color.White);

            ReachabilityState reachability = instr.Reachable;
            switch (reachability)
            {
                case ReachabilityState.NotApplicable:
                    {
                        retColor = Color.FromArgb(150, Color.White);
                    }
                    break;
                case ReachabilityState.OutOfReach:
                    {
                        retColor = Color.FromArgb(150, Color.Red);
                    }
                    break;
                case ReachabilityState.Reachable:
                    {
                        retColor = Color.FromArgb(150, Color.Yellow);
                        var to = instr.GetToRobTarget();
                        if (to != null && to.ConfigurationStatus == ConfigurationStatus.Verified)
                        {
                            retColor = Color.FromArgb(150, Color.Green);
                        }
                    }
                    break;
                case ReachabilityState.ReachableBySkipping:
                    {
                        retColor = Color.FromArgb(150, Color.Yellow);
                    }
                    break;
                default:
                    {
                        retColor = Color.FromArgb(150, Color.White);
                    }
                    break;
            }
            return retColor;
        }
        /// <summary>
        /// Finds the first argument of the given data type whose name matches, ignoring case
        /// through ToLower. It returns null when there is none.
        /// </summary>
        public static RsInstructionArgument GetArgumentsByDataTypeAndName(this RsMoveInstruction instr, string dataType, string ArgumentName)
        {
            RsInstructionArgument Arg = null;

            foreach (var arg in instr.GetArgumentsByDataType(dataType))
            {
                if (arg.Name.ToLower() == ArgumentName.ToLower())
                {
                    Arg = arg;
                    break;
                }
            }
            return Arg;
        }
        /// <summary>
        /// Returns the targets in motion order. A joint move yields only its to-target. A circular
        /// move yields the circle point first, then the to-target. Any other motion type yields the
        /// via target, if present, and then the to-target. Missing targets are left out, so the
        /// list can be empty.
        /// </summary>
        public static List<DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget> GetAllTargets(this RsMoveInstruction instr)
        {
            List<RsTarget> targets = new List<RsTarget>();
            MotionType motionType = instr.GetMotionType();

            switch (motionType)
            {
                case MotionType.Joint:
                    {
                        var joint = instr.GetToTarget();
                        if (joint != null)
                            targets.Add(joint);
                        break;
                    }
                case MotionType.Circular:
                    {
                        var via = instr.GetCirTarget();
                        if (via != null)
                            targets.Add(via);

                        var to = instr.GetToTarget();
                        if (to != null)
                            targets.Add(to);

                        break;
                    }
                default:
                    {
                        var via = instr.GetViaTarget();
                        if (via != null)
                            targets.Add(via);

                        var to = instr.GetToTarget();
                        if (to != null)
                            targets.Add(to);

                        break;
                    }
            }

            return targets;
        }

        /// <summary>
        /// Same order as the other overload, with a parallel list giving a motion type per target,
        /// so index i in both lists belongs together. Every motion type other than Joint and
        /// Circular is reported as Linear. GetTask with throwOnFail true makes this overload throw
        /// for an instruction that is not in a path inside a task.
        /// </summary>
        public static List<RsTarget> GetAllTargets(this RsMoveInstruction instr, out List<MotionType> MotionTypes)
        {
            List<RsTarget> targets = new List<RsTarget>();


            RsTask myTask = GetTask(instr, true);

            MotionType motionType = instr.GetMotionType();

            MotionTypes = new List<MotionType>();

            switch (motionType)
            {
                case MotionType.Joint:
                    {
                        var joint = instr.GetToTarget();
                        if (joint != null)
                        {
                            targets.Add(joint);
                            MotionTypes.Add(MotionType.Joint);
                        }

                        break;
                    }
                case MotionType.Circular:
                    {
                        var via = instr.GetCirTarget();
                        if (via != null)
                        {
                            targets.Add(via);
                            MotionTypes.Add(MotionType.Circular);
                        }

                        var to = instr.GetToTarget();
                        if (to != null)
                        {
                            targets.Add(to);
                            MotionTypes.Add(MotionType.Circular);
                        }

                        break;
                    }
                default:
                    {
                        var via = instr.GetViaTarget();
                        if (via != null)
                        {
                            targets.Add(via);
                            MotionTypes.Add(MotionType.Linear);
                        }

                        var to = instr.GetToTarget();
                        if (to != null)
                        {
                            targets.Add(to);
                            MotionTypes.Add(MotionType.Linear);
                        }

                        break;
                    }
            }

            return targets;
        }

        /// <summary>
        /// Resolves the via robtarget to its target object by the same work-object-plus-robtarget
        /// lookup used for the type attribute. It returns null when either is missing or nothing
        /// matches, and throws through GetTask when the instruction is not placed in a path in a
        /// task.
        /// </summary>
        public  static RsTarget GetViaTarget(this RsMoveInstruction instr)
        {
            RsTask myTask = GetTask(instr, true);

            RsRobTarget rt = instr.GetViaRobTarget();
            RsWorkObject wo = instr.GetWorkObject();

            if (rt == null || wo == null)
                return null;

            return myTask.FindTargets(wo, rt).FirstOrDefault();
        }
        /// <summary>
        /// Walks exactly two levels up: the direct Parent must be an RsPathProcedure and its Parent
        /// an RsTask. With throwOnFail false, a missing level yields null instead of an exception.
        /// </summary>
        private static RsTask GetTask(this RsMoveInstruction instr, bool throwOnFail)
        {
            var path = instr.Parent as RsPathProcedure;
            if (path == null && throwOnFail)
                throw new System.InvalidOperationException("Instruction is not added to a path");

            var task = path?.Parent as RsTask;
            if (task == null && throwOnFail)
                throw new System.InvalidOperationException("Path is not added to a task");

            return task;
        }

        /// <summary>
        /// Locates this move's index among the path's move instructions, then asks the path for the
        /// move before it. The out index is discarded.
        /// </summary>
        public static RsMoveInstruction GetPriorMoveInstruction(this RsMoveInstruction instr)
        {
            int InstructionIndex = instr.GetPathMoveInstructionIndex();
            DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure path = instr.GetInternalParentOfType<DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure>();

            int PriorInstructionIndex = 0;
            return path.GetPriorMoveInstruction(InstructionIndex, out PriorInstructionIndex);
        }

        /// <summary>
        /// Like GetPriorMoveInstruction, but returns the following move from the path.
        /// </summary>
        public static RsMoveInstruction GetNextMoveInstruction(this RsMoveInstruction instr)
        {
            int InstructionIndex = instr.GetPathMoveInstructionIndex();
            DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure path = instr.GetInternalParentOfType<DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure>();
            return path.GetNextMoveInstruction(InstructionIndex);
        }

        /// <summary>
        /// Passes the move index and the approach and depart flags to the path's GetProcessPath,
        /// always with true as the last argument.
        /// </summary>
        public  static RsMoveInstruction[] GetProcessPath(this RsMoveInstruction instr, bool IncludeApproach, bool IncludeDepart)
        {
            int InstructionIndex = instr.GetPathMoveInstructionIndex();
            DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure path = instr.GetInternalParentOfType<DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure>();
            return path.GetProcessPath(InstructionIndex, IncludeApproach, IncludeDepart, true);
        }

        /// <summary>
        /// The index counts move instructions in the enclosing path procedure, found with
        /// GetInternalParentOfType rather than the direct Parent.
        /// </summary>
        public static int GetPathMoveInstructionIndex(this RsMoveInstruction instr)
        {
            return
                instr.GetInternalParentOfType<DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure>()
                     .GetPathMoveInstructionIndex(instr);
        }
        public static int GetPathMoveInstructionIndex(this RsMoveInstruction instr, out bool IsFirstMoveInstruction)
        {
            return
                instr.GetInternalParentOfType<DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure>()
                     .GetPathMoveInstructionIndex(instr, out IsFirstMoveInstruction);
        }
        public static int GetPathFirstMoveInstructionIndex(this RsMoveInstruction instr)
        {
            return
            instr.GetInternalParentOfType<DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure>().GetPathFirstMoveInstructionIndex();
        }
        /// <summary>
        /// True when the instruction's process template defines a template for the given motion
        /// type.
        /// </summary>
        public static bool HasTemplate(this RsMoveInstruction instr, MotionType MotionType)
        {
            var tplt = instr.GetProcessTemplate().GetTemplate(MotionType);
            if (tplt != null)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Leaves the instruction unchanged when the process template has no template for the
        /// requested motion type.
        /// </summary>
        public static void SetMotionType(this RsMoveInstruction instr, MotionType NewMotionType)
        {
            if (!instr.HasTemplate(NewMotionType))
                return;
            var newTemplate =  instr.GetNewMotionType(NewMotionType);
            instr.SetInstructionTemplate(newTemplate);
        }
        /// <summary>
        /// Builds the replacement template by copying argument state by name from the current
        /// instruction. Enabled arguments pass their value, disabled ones only turn the template
        /// argument off, and arguments the template lacks are skipped. A missing template or any
        /// exception gives null.
        /// </summary>
        private static RsInstructionTemplate GetNewMotionType(this RsMoveInstruction instr, MotionType NewType)
        {
            var newTemplate = new RsInstructionTemplate();
            try
            {
                newTemplate = instr.GetProcessTemplate().GetTemplate(NewType);
                if (newTemplate != null)
                {
                    for (int t = 0; t < instr.InstructionArguments.Count; t++)
                    {
                        var cArg = instr.InstructionArguments[t];
                        var tplArg = newTemplate.InstructionArguments[cArg.Name];
                        if (tplArg != null)
                        {
                            if (cArg.Enabled)
                            {
                                tplArg.Enabled = true;
                                tplArg.Value = cArg.Value;
                            }
                            else
                            {
                                tplArg.Enabled = false;
                            }
                        }
                    }
                }
                else
                    newTemplate = null;
            }
            catch
            {
                newTemplate = null;
            }
            return newTemplate;
        }
        /// <summary>
        /// Builds a multi-line description. The header comes first and gets a newline only if it is
        /// non-empty. If the entry just before this move's index is an action instruction, its text
        /// follows on its own line. The last line holds the move index, the instruction text and
        /// the enabled tool and work object values. For example, index 3 with tool t1 and work
        /// object w1 ends in "(3) " + instruction + " t1 w1".
        /// </summary>
        public static string GetVrInformationString(this RsMoveInstruction instr, string Header)
        {
            string strRet = Header;
            if (strRet.Length > 0)
                strRet += System.Environment.NewLine;

            var path = instr.GetInternalParentOfType<RsPathProcedure>();
            int pathIndex = path.GetPathMoveInstructionIndex(instr);
            if (pathIndex > 0)
            {
                // The move index is used to look one step back in the full Instructions list, and
                // only at index 1 or higher, so the first move never gets an action line.
                if (path.Instructions[pathIndex - 1].TypeDisplayName == "RsActionInstruction")
                {
                    var actionInstruction = (RsActionInstruction)path.Instructions[pathIndex - 1];
                    strRet += actionInstruction + System.Environment.NewLine;
                }
            }
            string sToolAndWobj = " ";
            var toolArg = instr.GetToolArgument();
            if (toolArg != null)
            {
                if (toolArg.Enabled)
                {
                    sToolAndWobj += toolArg.Value;
                }
            }
            var wobjArg = instr.GetWObjArgument();
            if (wobjArg != null)
            {
                if (wobjArg.Enabled)
                {
                    sToolAndWobj += " " + wobjArg.Value;
                }
            }

            return strRet + "(" + pathIndex.ToString() + ") " + instr.ToString() + sToolAndWobj;
        }
        /// <summary>
        /// Reads the string argument named seamname and returns an empty string when it is missing.
        /// When StringHelper recognises the value as a RAPID string, the quotes are removed and
        /// IsRapidString is set. Otherwise the raw value is returned with the flag false.
        /// </summary>
        public static string GetSeamName(this RsMoveInstruction instr, out bool IsRapidString)
        {
            string strRet = string.Empty;

            IsRapidString = false;
            var SeamArg = instr.GetArgumentsByDataTypeAndName("string", "seamname");
            if (SeamArg != null)
            {
                if (StringHelper.IsRapidString(SeamArg.Value))
                {
                    strRet = StringHelper.RemoveDoubleQuotes(SeamArg.Value);
                    IsRapidString = true;
                }
                else
                {
                    strRet = SeamArg.Value;
                }

            }
            return strRet;
        }

        /// <summary>
        /// An empty name changes nothing. Otherwise the seamname argument is enabled if needed and
        /// given the name in RAPID string form through StringHelper.RapidStringValue.
        /// </summary>
        public static void SetSeamName(this RsMoveInstruction instr, string SeamName)
        {
            if (SeamName.Length > 0)
            {
                var SeamArg = instr.GetArgumentsByDataTypeAndName("string", "seamname");
                if (SeamArg != null)
                {
                    if (!SeamArg.Enabled)
                        SeamArg.Enabled = true;
                    SeamArg.Value = StringHelper.RapidStringValue(SeamName);
                }
            }
        }

        /// <summary>
        /// Does nothing when no argument has that data type and name, matched ignoring case.
        /// </summary>
        public static void SetInstructionArgument(this RsMoveInstruction instr, string DataType, string ArgumentName, bool Enabled, string Value)
        {
            var Arg = instr.GetArgumentsByDataTypeAndName(DataType, ArgumentName);
            if (Arg != null)
            {
                Arg.Enabled = Enabled;
                Arg.Value = Value;
            }
        }

        /// <summary>
        /// Finds the task names this move synchronises with. When the move has an enabled ID that
        /// parses as an integer, it searches backward from the move for a SyncMoveOn action. When
        /// the ID is absent or disabled, it searches forward for a WaitSyncTask action. An enabled
        /// but non-numeric ID searches nothing. The TaskList value of the action found names a
        /// tasks declaration, which is looked up in the task first and then awaited from the
        /// controller.
        /// </summary>
        public static async Task<List<string>> GetSyncTasksList(this RsMoveInstruction instr)
        {
            List<string> SyIDTasksList = new List<string>();

            string SyncTaskList = string.Empty;

            int indexOfInstr;

            var path = instr.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure;
            if (path == null)
                return SyIDTasksList;


            // This is the index in the full instruction list, action instructions included, which
            // both loops below step through.
            indexOfInstr = instr.GetPathInstructionIndex();

            var id_arg = instr.InstructionArguments["ID"];
            int thisID = 0;
            if (id_arg != null && id_arg.Enabled)
            {

                if (int.TryParse(id_arg.Value, out thisID))
                {
                    for (int t = indexOfInstr; t >= 0; t--)
                    {
                        if (path.Instructions[t] is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
                        {
                            var AItask = (DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)path.Instructions[t];
                            {
                                if (AItask.Name.ToLower() == "syncmoveon")
                                {
                                    var TaskList = AItask.InstructionArguments["TaskList"];
                                    if (TaskList == null)
                                        break;
                                    SyncTaskList = TaskList.Value;
                                    break;
                                }
                            }

                        }

                    }
                }
            }
            else
            {
                for (int t = indexOfInstr; t < path.Instructions.Count; t++)
                {
                    if (path.Instructions[t] is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
                    {
                        var AItask = (DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)path.Instructions[t];
                        {
                            if (AItask.Name.ToLower() == "waitsynctask")
                            {
                                var TaskList = AItask.InstructionArguments["TaskList"];
                                if (TaskList == null)
                                    break;
                                SyncTaskList = TaskList.Value;
                                break;
                            }
                        }
                    }

                }
            }
            if (SyncTaskList.Length > 0)
            {
                var cTask = instr.GetInternalParentOfType<DRAVEVIO.Robotics.RobotStudio.Stations.RsTask>();
                var cData = cTask.FindGenericDataDeclarationsByTypeAndName("tasks", SyncTaskList);
                if (cData == null)
                {
                    cData = await cTask.GetControllerDataByNameAndDataType("tasks", SyncTaskList);
                }
                if (cData != null)
                {
                    {
                        // Only declarations whose first dimension is above 1 are read, so a
                        // one-element tasks array gives an empty list.
                        if (cData.GetDimensions()[0] > 1)
                        {
                            // Each comma piece that holds exactly two double quotes adds the text
                            // between them. For example, {"Left" splits into {, Left and an empty
                            // string, three parts, so Left is added. A piece with no quotes gives
                            // one part and is skipped.
                            var toParts = cData.InitialExpression.Split(',');
                            foreach (var sTgtRef in toParts)
                            {
                                var parts = sTgtRef.Split('"');
                                if (parts.Length == 3)
                                {
                                    SyIDTasksList.Add(parts[1]);
                                }
                            }
                        }
                    }

                }
            }
            return SyIDTasksList;
        }
        /// <summary>
        /// Uses the same backward SyncMoveOn or forward WaitSyncTask search as GetSyncTasksList,
        /// but returns that action's SyncID argument value. It returns an empty string when nothing
        /// is found. ID stays -1 unless the move's enabled ID argument parses, so the forward
        /// search always reports -1.
        /// </summary>
        public static string GetSyncIdentName(this RsMoveInstruction instr, out int ID)
        {
            // Find ID of this
            ID = -1;

            DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure path = instr.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure;
            int indexOfInstr = instr.GetPathInstructionIndex();
            var id_arg = instr.InstructionArguments["ID"];
            int thisID = 0;
            if (id_arg != null && id_arg.Enabled)
            {



                if (int.TryParse(id_arg.Value, out thisID))
                {
                    ID = thisID;


                    for (int t = indexOfInstr; t >= 0; t--)
                    {
                        if (path.Instructions[t] is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
                        {
                            var AItask = (DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)path.Instructions[t];
                            {
                                if (AItask.Name.ToLower() == "syncmoveon")
                                {
                                    return AItask.InstructionArguments["SyncID"].Value;
                                }
                            }

                        }

                    }
                }
            }
            else
            {
                for (int t = indexOfInstr; t < path.Instructions.Count; t++)
                {
                    if (path.Instructions[t] is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
                    {
                        var AItask = (DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)path.Instructions[t];
                        {
                            if (AItask.Name.ToLower() == "waitsynctask")
                            {
                                return AItask.InstructionArguments["SyncID"].Value;
                            }
                        }
                    }

                }
            }
            return string.Empty;
        }

        #endregion
        #region Target Functions
        /// <summary>
        /// Parses the to-point argument as a function call. For example, Offs(p10,0,0,100) gives
        /// the function name Offs, the parameter text p10,0,0,100 and the target name p10. The name
        /// p10 is then looked up among the targets of the instruction's work object, and the first
        /// target with that exact name supplies the unique id. It returns null when the value is
        /// not a recognised function or no target has that name.
        /// </summary>
        public static RsTargetFunction GetToTargetFunction(this RsMoveInstruction instr)
        {
            RsTargetFunction Offs = null;

            string TargetName = string.Empty;
            string FuncName = string.Empty;
            // Get functoin
            var tArg = instr.GetToPointArgument();
            var Task = instr.GetInternalParentOfType<RsTask>();
            if (tArg != null && IsTgtNameEmbedInFunction(tArg.Value, out FuncName))
            {
                string OffsString = string.Empty;
                TargetName = GetTgtNameFromFunction(tArg.Value, FuncName, out OffsString);

                if (FuncName != string.Empty && TargetName != string.Empty)
                {
                    var tgts = Task.FindTargetsByWorkObject(instr.GetWorkObject());
                    for (int i = 0; i < tgts.Length; i++)
                    {
                        if (tgts[i].Name == TargetName)
                        {
                            var refTgt = tgts[i];
                            Offs = new RsTargetFunction(FuncName, OffsString, refTgt.UniqueId);
                            break;
                        }
                    }
                }
            }
            return Offs;
        }


        /// <summary>
        /// Turns a recorded function back into a concrete target. For Offs it copies the referenced
        /// target and adds the offset vector to the copy's robtarget translation. For RelTool it
        /// copies the target and sets the copy's global matrix to the original's matrix multiplied
        /// by the offset matrix. The to-point argument then names the copy, and the copy stores the
        /// function properties. Other function names, such as calcrobt, create nothing and leave
        /// the argument as it was.
        /// </summary>
        public static void ConvertTargetFunctionToTarget(this RsMoveInstruction instr, RsTargetFunction TargetFunction)
        {
            var targets = instr.GetInternalParentOfType<RsTask>().FindTargetsByWorkObject(instr.GetWorkObject());
            DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget target = null;

            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i].UniqueId == TargetFunction.TargetUniqueId)
                {
                    target = targets[i];
                    break;
                }
            }
            if (target != null)
            {
                var tArg = instr.GetToPointArgument();
                if (tArg != null)
                {
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget NewTarget = null;

                    if (TargetFunction.Name == "Offs")
                    {
                        NewTarget = target.CreateCopy("of");
                        RsTargetOffsFunction TargetFunc = new RsTargetOffsFunction(TargetFunction);

                        Vector3 v = TargetFunc.GetOffset(true);

                        Vector3 o = NewTarget.RobTarget.Frame.Translation;
                        Vector3 n = o.Add(v);

                        NewTarget.RobTarget.Frame.Translation = n;
                    }
                    else if (TargetFunction.Name == "RelTool")
                    {
                        NewTarget = target.CreateCopy("rt");
                        RsTargetRelToolFunction TargetFunc = new RsTargetRelToolFunction(TargetFunction);
                        NewTarget.Transform.GlobalMatrix = target.Transform.GlobalMatrix.Multiply(TargetFunc.GetOffset(true));
                    }
                    if (NewTarget != null)
                    {
                        tArg.Value = NewTarget.Name;
                        NewTarget.SetRsTargetFunctionProperties(TargetFunction);
                    }
                }
            }
        }

        /// <summary>
        /// Requires a "(" at index 1 or later in the trimmed text and a ")" somewhere after it. For
        /// example, (p10) fails because its only "(" is at index 0. The calcrobt match reports its
        /// name in lower case, unlike the other two.
        /// </summary>
        private static bool IsTgtNameEmbedInFunction(string funcNameWithPara, out string functionName)
        {
            functionName = "";
            string sBracket = funcNameWithPara.Trim();
            int openPos = sBracket.Length > 1 ? sBracket.IndexOf("(", 1) : -1;
            if (openPos < 0 || sBracket.IndexOf(")", openPos) < 0)
                return false;
            // The order of these checks matters. "reltool" is tested before "offs", so any string
            // that holds both names is taken as RelTool. The match is a substring match on the
            // lower-cased text, so any bracketed value that holds these letters anywhere counts
            // as a function.
            if (funcNameWithPara.ToLower().Contains("reltool"))
            {
                functionName = "RelTool";
                return true;
            }
            if (funcNameWithPara.ToLower().Contains("offs"))
            {
                functionName = "Offs";
                return true;
            }
            if (funcNameWithPara.ToLower().Contains("calcrobt"))
            {
                functionName = "calcrobt";
                return true;
            }
            return false;
        }
        /// <summary>
        /// Expects the bracket layout that IsTgtNameEmbedInFunction checks. It returns the first
        /// comma-separated parameter, trimmed, as the target name, and sets OriginalString to all
        /// the trimmed text between the first "(" past index 0 and the first ")" after it.
        /// </summary>
        public static string GetTgtNameFromFunction(string funcNameWithPara, string functionName, out string OriginalString)
        {
            string sSelect = funcNameWithPara.Trim();

            int StartContentPos = sSelect.IndexOf("(", 1);  // Ignore the first character in case it is a "("
            int EndContentPos = sSelect.IndexOf(")", StartContentPos);   // find ")" behind "("
            OriginalString = sSelect.Substring(StartContentPos + 1, EndContentPos - 1 - StartContentPos).Trim();
            return OriginalString.Split(',')[0].Trim();
        }

        #endregion
        #region Attribute Methods
        /// <summary>
        /// Writes only when the key is new or the stored value differs from the new one. The
        /// comparison uses the two-argument ReadIntAttribute, which reads a missing or unreadable
        /// value as 0. Every exception is swallowed, including a null object when no target was
        /// found.
        /// </summary>
        public static void WriteIntAttribute(this ProjectObject Obj, string Key, int value)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    if (value != ReadIntAttribute(Obj, Key))
                        Obj.Attributes.Add(Key, value);
                }
                else
                {
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch { }
        }

        /// <summary>
        /// Any exception, from a null object or from casting a stored value that is not an int,
        /// returns Default, just as a missing key does.
        /// </summary>
        public static int ReadIntAttribute(this ProjectObject Obj, string Key, int Default)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                    return (int)Obj.Attributes[Key];
                else
                    return Default;
            }
            catch
            {
                return Default;
            }
        }

        /// <summary>
        /// Same as the overload with a default, fixed at 0. WriteIntAttribute uses it for its
        /// change check.
        /// </summary>
        public static int ReadIntAttribute(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                    return (int)Obj.Attributes[Key];
                else
                    return 0;
            }
            catch
            {
                return 0;
            }
        }

        #endregion
    }
}
