/*
 * Wraps one RobotStudio move instruction for the paint layer and resolves the names in its
 * argument list into the targets, joint targets, tool data and work objects they refer to. Most
 * lookups go from the instruction to its parent path procedure, then to the owning task, and
 * search data declarations in the procedure's module scope. A missing parent or an
 * InvalidOperationException gives null, an empty string or false. The constructors resolve one
 * point once and keep it as a PaintTarget, which the rotate and delete methods act on. Speed,
 * zone, tool and work object arguments are found by scanning the instruction description for a
 * parameter of the matching data type. Further methods carry arguments across a template change,
 * set module names and sync flags before transfer, build new instructions and targets, and report
 * configuration and module status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Xml.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Holds the wrapped instruction twice. The base class keeps it as ProjectObject, which
    /// MoveInstruction reads back, and m_inst keeps it for most members to use directly. Both come
    /// from the same constructor argument.
    /// </summary>
    public class PaintMoveInstruction : PaintProjectObject
    {

        /// <summary>
        /// Set by the constructors: the first takes it from the caller and the other two fix it to
        /// Move. Nothing in this class reads it.
        /// </summary>
        public MoveInstructionType Type { get; set; }
        /// <summary>
        /// Starts as MSG_VALID and changes only through the ErrorCode setter.
        /// </summary>
        ErrorCodes m_errorCode = ErrorCodes.MSG_VALID;
        /// <summary>
        /// Resolved once in a constructor and never refreshed. It stays null when no point could be
        /// resolved, and it does not follow later argument changes such as a template override.
        /// </summary>
        private PaintTarget m_target;
        /// <summary>
        /// Null when the object is built by the one-argument constructor, which is the constructor
        /// GetPreviousInstruction uses.
        /// </summary>
        private PaintPath m_path;
        RsMoveInstruction m_inst;

        /// <summary>
        /// Chooses the point strictly by HasToPoint. When the To argument is a plain name, only
        /// ToPoint is tried, so a name that resolves to no target leaves m_target null with no
        /// fallback. Otherwise the circular point is tried before the joint target. m_inst must be
        /// assigned before HasToPoint runs, because every point property reads it.
        /// </summary>
        public PaintMoveInstruction(RsMoveInstruction rmi, MoveInstructionType type, PaintPath path)
            : base(rmi)
        {
            Type = type;
            m_inst = rmi;
            m_path = path;
            if (HasToPoint)
            {
                if (ToPoint != null)
                {
                    m_target = new PaintTarget(ToPoint);
                }
            }
            else
            {
                if (CirPoint != null)
                {
                    m_target = new PaintTarget(CirPoint);
                }
                else if (ToJointTarget != null)
                {
                    m_target = new PaintTarget(ToJointTarget);
                }
            }
        }

        /// <summary>
        /// Unlike the three-argument constructor, this one falls back to the circular point and
        /// then to the joint target when a To name is present but resolves to no target.
        /// </summary>
        public PaintMoveInstruction(RsMoveInstruction rmi, PaintPath path)
            : base(rmi)
        {
            Type = MoveInstructionType.Move;
            m_inst = rmi;
            m_path = path;
            if (HasToPoint && ToPoint != null)
            {
                m_target = new PaintTarget(ToPoint);
            }
            else if (CirPoint != null)
            {
                m_target = new PaintTarget(CirPoint);
            }
            else if (ToJointTarget != null)
            {
                m_target = new PaintTarget(ToJointTarget);
            }
        }

        /// <summary>
        /// Uses the same point choice as the two-argument constructor but leaves Path null.
        /// </summary>
        public PaintMoveInstruction(RsMoveInstruction rmi)
            : base(rmi)
        {
            Type = MoveInstructionType.Move;
            m_inst = rmi;
            if (HasToPoint && ToPoint != null)
            {
                m_target = new PaintTarget(ToPoint);
            }
            else if (CirPoint != null)
            {
                m_target = new PaintTarget(CirPoint);
            }
            else if (ToJointTarget != null)
            {
                m_target = new PaintTarget(ToJointTarget);
            }
        }

        /// <summary>
        /// Null when no point was resolved during construction; the rotate methods need it to be
        /// set.
        /// </summary>
        public PaintTarget TargetObject { get { return m_target; } }

        /// <summary>
        /// Casts the base class's project object, so the result is null when that object is not an
        /// RsMoveInstruction. ID and Name read through it.
        /// </summary>
        public RsMoveInstruction MoveInstruction { get { return this.ProjectObject as RsMoveInstruction; } }

        /// <summary>
        /// It identifies uniquely every paint project object
        /// Returns the unique ID part of the corresponding RobotStudio project object
        /// </summary>
        public override string ID
        {
            get { return MoveInstruction.UniqueId; }
        }

        /// <summary>
        /// Returns the path passed to the constructor; DeleteTarget reaches the task through it.
        /// </summary>
        public PaintPath Path { get { return m_path; } }

        /// <summary>
        /// It defines the name of this paint project object
        /// Returns the name of the corresponding RobotStudio project object
        /// </summary>
        public override string Name
        {
            get { return MoveInstruction.DisplayName; }
        }

        /// <summary>
        /// The error code data member is set somewhere in paint inst collection and move inst targets
        /// validations to set an error code in case there has been a errors
        /// While saving the program, it will save the error code found here to the paint database
        /// </summary>

        public override ErrorCodes ErrorCode
        {
            get { return m_errorCode; }
            set { m_errorCode = value; }
        }

       

        /// <summary>
        /// Looks up the instruction's description in the owning task by instruction name and
        /// returns Undefined when there is none. The parent is the path procedure and the
        /// grandparent is cast to RsTask, so a grandparent of another type fails that cast. A
        /// missing parent raises the ArgumentNullException instead.
        /// </summary>
        public MotionType MotionType
        {
            get
            {
                if (MoveInstruction.Parent == null)
                    throw new ArgumentNullException("This move instruction's parent can't be null.");

                RsTask task = (RsTask)m_inst.Parent.Parent;
                RsMoveInstructionDescription desc =
                (RsMoveInstructionDescription)task.InstructionDescriptions[m_inst.Name];
                return desc != null ? desc.MotionType : MotionType.Undefined;
            }
        }

        /// <summary>
        /// Gets the circular point.
        /// </summary>
        /// <value>The circular point.</value>
        public RsTarget CirPoint
        {
            // Resolves the circular argument's text to a declaration visible from the procedure's
            // module, then asks the task for the targets built on that robtarget and returns the
            // first. The result is null when the instruction is not in a procedure under a task,
            // has no circular argument, names nothing, or no target uses it. An
            // InvalidOperationException from the lookups also gives null.
            get
            {
                try
                {
                    if (m_inst.Parent == null || m_inst.Parent.Parent == null)
                        return null;
                    var task = (RsTask)m_inst.Parent.Parent;
                    RsInstructionArgument instArg = m_inst.GetCirPointArgument();
                    if (instArg == null)
                        return null;
                    var dataDeclation = task.FindDataDeclarationFromModuleScope(instArg.Value,
                        ((RsPathProcedure)m_inst.Parent).ModuleName);
                    if (dataDeclation == null)
                        return null;
                    RsTarget[] targetArray = task.FindTargetsByRobTarget(dataDeclation as RsRobTarget);
                    return (targetArray != null && targetArray.Length > 0) ? targetArray[0] : null;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the To point.
        /// </summary>
        /// <value>The To point.</value>
        public RsTarget ToPoint
        {
            // Resolves the To point argument the same way CirPoint resolves the circular one:
            // module-scope declaration, then its targets, then the first target or null at any
            // missing step.
            get
            {
                try
                {
                    if (m_inst.Parent == null || m_inst.Parent.Parent == null)
                        return null;
                    var task = (RsTask)m_inst.Parent.Parent;
                    RsInstructionArgument instArg = m_inst.GetToPointArgument();
                    if (instArg == null)
                        return null;
                    RsTarget[] targetArray = null;
                    var dataDeclation = task.FindDataDeclarationFromModuleScope(instArg.Value,
                        ((RsPathProcedure)m_inst.Parent).ModuleName);
                    if (dataDeclation != null)
                        targetArray = task.FindTargetsByRobTarget(dataDeclation as RsRobTarget);
                    return (targetArray != null && targetArray.Length > 0) ? targetArray[0] : null;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Resolves the via argument like ToPoint. It passes the declaration on to
        /// FindTargetsByRobTarget even when the module-scope lookup found nothing.
        /// </summary>
        public RsTarget ViaPoint
        {
            get
            {
                try
                {
                    if (m_inst.Parent == null || m_inst.Parent.Parent == null)
                        return null;
                    var task = (RsTask)m_inst.Parent.Parent;
                    RsInstructionArgument instArg = m_inst.GetViaPointArgument();
                    if (instArg == null)
                        return null;
                    var dataDeclation = task.FindDataDeclarationFromModuleScope(instArg.Value,
                        ((RsPathProcedure)m_inst.Parent).ModuleName);
                    RsTarget[] targetArray = task.FindTargetsByRobTarget(dataDeclation as RsRobTarget);
                    return (targetArray != null && targetArray.Length > 0) ? targetArray[0] : null;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the declaration itself rather than a target, cast to RsJointTarget. A name that
        /// resolves to another data type gives null, just as a missing name does.
        /// </summary>
        public RsJointTarget ToJointTarget
        {
            get
            {
                try
                {
                    if (m_inst.Parent == null || m_inst.Parent.Parent == null)
                        return null;
                    var task = (RsTask)m_inst.Parent.Parent;
                    RsInstructionArgument instArg = m_inst.GetToJointPosArgument();
                    if (instArg != null)
                        return task.FindDataDeclarationFromModuleScope(instArg.Value,
                            ((RsPathProcedure)m_inst.Parent).ModuleName) as RsJointTarget;
                    return null;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Reads the same via argument as ViaPoint, but keeps the declaration only when it is an
        /// RsJointTarget.
        /// </summary>
        public RsJointTarget ViaJointTarget
        {
            get
            {
                try
                {
                    if (m_inst.Parent == null || m_inst.Parent.Parent == null)
                        return null;
                    var task = (RsTask)m_inst.Parent.Parent;
                    RsInstructionArgument instArg = m_inst.GetViaPointArgument();
                    if (instArg != null)
                        return task.FindDataDeclarationFromModuleScope(instArg.Value,
                            ((RsPathProcedure)m_inst.Parent).ModuleName) as RsJointTarget;
                    return null;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Resolves the tool argument in the procedure's module scope. The result is null when the
        /// name is missing or refers to data that is not tool data.
        /// </summary>
        public RsToolData ToolData
        {
            get
            {
                try
                {
                    if (m_inst.Parent == null || m_inst.Parent.Parent == null)
                        return null;
                    var task = (RsTask)m_inst.Parent.Parent;
                    RsInstructionArgument instArg = m_inst.GetToolArgument();
                    if (instArg != null)
                        return task.FindDataDeclarationFromModuleScope(instArg.Value,
                            ((RsPathProcedure)m_inst.Parent).ModuleName) as RsToolData;
                    return null;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same lookup as ToolData, applied to the work object argument and keeping only an
        /// RsWorkObject.
        /// </summary>
        public RsWorkObject WorkObject
        {
            get
            {
                try
                {
                    if (m_inst.Parent == null || m_inst.Parent.Parent == null)
                        return null;
                    var task = (RsTask)m_inst.Parent.Parent;
                    RsInstructionArgument instArg = m_inst.GetWObjArgument();
                    if (instArg != null)
                        return task.FindDataDeclarationFromModuleScope(instArg.Value,
                            ((RsPathProcedure)m_inst.Parent).ModuleName) as RsWorkObject;
                    return null;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the targets config status.
        /// </summary>
        /// <value>The targets config status.</value>
        public ConfigurationStatus TargetsConfigStatus
        {
            // Keeps the lowest ConfigurationStatus enum value among the circular, To and via
            // robtargets, starting from ValidButNotChecked. Each point is resolved again through
            // its property. A status whose value is above ValidButNotChecked never replaces it, so
            // with no resolvable point the result stays ValidButNotChecked.
            get
            {
                var finalStatus = ConfigurationStatus.ValidButNotChecked;
                RsTarget target = null;
                target = this.CirPoint;
                if (target != null && finalStatus > target.RobTarget.ConfigurationStatus)
                    finalStatus = target.RobTarget.ConfigurationStatus;
                target = this.ToPoint;
                if (target != null && finalStatus > target.RobTarget.ConfigurationStatus)
                    finalStatus = target.RobTarget.ConfigurationStatus;
                target = this.ViaPoint;
                if (target != null && finalStatus > target.RobTarget.ConfigurationStatus)
                    finalStatus = target.RobTarget.ConfigurationStatus;
                return finalStatus;
            }
        }

        /// <summary>
        /// Determines whether this instance has via point.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance has via point; otherwise, <c>false</c>.
        /// </returns>
        public bool HasViaPoint
        {
            // True only when the via argument exists and its text contains no opening parenthesis.
            // An instruction without a parent, or any exception, gives false. Only the text is
            // checked, so a name that resolves to nothing still counts.
            get
            {
                try
                {
                    if (m_inst.Parent == null) return false;
                    RsInstructionArgument instArg = m_inst.GetViaPointArgument();
                    if (instArg != null)
                    {
                        return !instArg.Value.Contains("(");
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Determines whether this instance has To point.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance has To point; otherwise, <c>false</c>.
        /// </returns>
        public bool HasToPoint
        {
            // Applies the HasViaPoint text test to the To argument; for example p10 passes, while
            // any value containing ( counts as no To point. The first constructor and
            // UpdateSyncReferences use it to decide whether to resolve ToPoint.
            get
            {
                try
                {
                    if (m_inst.Parent == null) return false;
                    RsInstructionArgument instArg = m_inst.GetToPointArgument();
                    if (instArg != null)
                    {
                        return !instArg.Value.Contains("(");
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Determines whether this instance has joint point.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance has joint point; otherwise, <c>false</c>.
        /// </returns>
        public bool HasToJointPos
        {
            // Applies the same parenthesis test to the joint position argument.
            get
            {
                try
                {
                    if (m_inst.Parent == null) return false;
                    RsInstructionArgument instArg = m_inst.GetToJointPosArgument();
                    if (instArg != null)
                    {
                        return !instArg.Value.Contains("(");
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the raw argument text, including values that HasViaPoint rejects. The result is
        /// empty when there is no parent, no argument, or the read throws.
        /// </summary>
        public string ViaPointName
        {
            get
            {
                try
                {
                    if (m_inst.Parent == null) return string.Empty;
                    RsInstructionArgument instArg = m_inst.GetViaPointArgument();
                    if (instArg != null)
                        return instArg.Value;
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Raw text of the To argument, with the same empty-string fallbacks as ViaPointName.
        /// </summary>
        public string ToPointName
        {
            get
            {
                try
                {
                    if (m_inst.Parent == null) return string.Empty;
                    RsInstructionArgument instArg = m_inst.GetToPointArgument();
                    if (instArg != null)
                        return instArg.Value;
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads through MoveInstruction rather than m_inst, though both come from the constructor
        /// argument. The result is empty for a missing parent, a missing argument or any exception.
        /// </summary>
        public string ToJointPosName
        {
            get
            {
                try
                {
                    if (MoveInstruction.Parent == null) return string.Empty;
                    RsInstructionArgument instArg = MoveInstruction.GetToJointPosArgument();
                    if (instArg != null)
                        return instArg.Value;
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Unlike the other name properties, this one reads the tool argument without checking for
        /// a parent first. Any exception still ends in an empty string.
        /// </summary>
        public string ToolName
        {
            get
            {
                try
                {
                    RsInstructionArgument instArg = m_inst.GetToolArgument();
                    if (instArg != null)
                        return instArg.Value;
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Finds the tool argument by scanning the instruction description for a tooldata parameter
        /// rather than calling GetToolArgument. It counts the argument only when its text is
        /// non-empty. A missing parent or task makes the cast or access throw, and the catch turns
        /// that into false.
        /// </summary>
        public bool HasToolData()
        {
            try
            {
                RsTask task = (RsTask)m_inst.Parent.Parent;
                RsInstructionArgument toolArg = GetToolDataInstArg(task, MoveInstruction);
                if (toolArg == null)
                {
                    return false;
                }
                else
                {
                    if (toolArg.Value.Length > 0)
                        return true;
                    else
                        return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the work object argument text, or an empty string when there is none. Exceptions
        /// are not caught here.
        /// </summary>
        public string WObjName
        {
            get
            {
                RsInstructionArgument instArg = m_inst.GetWObjArgument();
                if (instArg != null)
                    return instArg.Value;
                return string.Empty;
            }
        }

        /// <summary>
        /// Description-based counterpart of WObjName: true only when the argument of the wobjdata
        /// parameter has non-empty text.
        /// </summary>
        public bool HasWobjData()
        {
            RsTask task = (RsTask)m_inst.Parent.Parent;
            RsInstructionArgument wObjArg = GetWobjDataInstArg(task, m_inst);
            if (wObjArg == null)
            {
                return false;
            }
            else
            {
                if (wObjArg.Value.Length > 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// The getter finds the speed argument through its speeddata parameter type. The setter
        /// writes whatever argument is at index 2 of the argument collection, without consulting
        /// the description.
        /// </summary>
        public string SpeedName
        {
            get
            {
                return GetSpeedArgumentValue();
            }
            set
            {

                if (MoveInstruction != null)
                {
                    MoveInstruction.InstructionArguments[2].Value = value;
                }
            }
        }

        /// <summary>
        /// The setter picks the zone position from the argument count: index 4 when there are more
        /// than six arguments, index 3 otherwise. For example, seven arguments write index 4 and
        /// five write index 3. The getter uses the zonedata parameter lookup instead.
        /// </summary>
        public string ZoneName
        {
            get
            {
                return GetZoneArgumentValue();
            }
            set
            {
                if (MoveInstruction.InstructionArguments.Count > 6)
                    MoveInstruction.InstructionArguments[4].Value = value;
                else
                    MoveInstruction.InstructionArguments[3].Value = value;
            }
        }

        /// <summary>
        /// Drops one leading character per call until the rest parses as an Int32 or nothing is
        /// left. For z10, z10 fails and 10 parses, so the result is 10. For fine, every shorter
        /// suffix fails down to the empty string, where TryParse has set the out value to 0, so the
        /// result is 0. Recursion depth grows with the number of leading characters that block
        /// parsing.
        /// </summary>
        public int GetNumericzoneValue(string zoneName)
        {
            int numericValue;
            if (Int32.TryParse(zoneName, out numericValue) || zoneName.Length == 0)
            {
                return numericValue;
            }
            return GetNumericzoneValue(zoneName.Substring(1));
        }

        /// <summary>
        /// True only when a speeddata argument exists and its text is non-empty.
        /// GetSpeedDataInstArg already turns lookup failures into null.
        /// </summary>
        public bool HasSpeedData()
        {
            RsInstructionArgument speedArg = GetSpeedDataInstArg();
            if (speedArg == null)
            {
                return false;
            }
            else
            {
                if (speedArg.Value.Length > 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Zone counterpart of HasSpeedData, based on the zonedata argument.
        /// </summary>
        public bool HasZoneData()
        {
            RsInstructionArgument zoneArg = GetZoneDataInstArg();
            if (zoneArg == null)
            {
                return false;
            }
            else
            {
                if (zoneArg.Value.Length > 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the speed argument text, or an empty string when the argument is missing or
        /// empty. The SpeedName getter reads through here.
        /// </summary>
        public string GetSpeedArgumentValue()
        {
            RsInstructionArgument speedArg = GetSpeedDataInstArg();
            if (speedArg != null)
            {
                if (speedArg.Value.Length > 0)
                {
                    return speedArg.Value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the zone argument text, or an empty string when it is missing or empty; the
        /// ZoneName getter uses it.
        /// </summary>
        public string GetZoneArgumentValue()
        {
            RsInstructionArgument zoneArg = GetZoneDataInstArg();
            if (zoneArg != null)
            {
                if (zoneArg.Value.Length > 0)
                {
                    return zoneArg.Value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Saves the six point, tool and work object argument values, swaps the template, then
        /// fetches the arguments again because the new template can have a different set. A saved
        /// value is written back only when it was non-empty and the new template still has that
        /// argument. For example, if To p10 and tool t1 were saved and the new template keeps To
        /// but has no tool argument, the result has To p10 and no tool. Speed and zone are not
        /// saved here, and m_target is not resolved again.
        /// </summary>
        public void OverrideWithNewInstTemplate(RsInstructionTemplate newTemplate)
        {
            RsMoveInstruction oldInstruction = this.m_inst;
            if (oldInstruction == null || newTemplate == null)
                return;

            var oldToPointValue = string.Empty;
            RsInstructionArgument toPointArg = oldInstruction.GetToPointArgument();
            if (toPointArg != null)
            {
                oldToPointValue = toPointArg.Value;
            }

            var oldToJointPosValue = string.Empty;
            RsInstructionArgument toJointPosArg = oldInstruction.GetToJointPosArgument();
            if (toJointPosArg != null)
            {
                oldToJointPosValue = toJointPosArg.Value;
            }

            var oldCircPointValue = string.Empty;
            RsInstructionArgument circPointArg = oldInstruction.GetCirPointArgument();
            if (circPointArg != null)
            {
                oldCircPointValue = circPointArg.Value;
            }

            var oldViaPointValue = string.Empty;
            RsInstructionArgument viaPointArg = oldInstruction.GetViaPointArgument();
            if (viaPointArg != null)
            {
                oldViaPointValue = viaPointArg.Value;
            }

            var oldToolArg = string.Empty;
            RsInstructionArgument toolArg = oldInstruction.GetToolArgument();
            if (toolArg != null)
            {
                oldToolArg = toolArg.Value;
            }

            var oldWObjArg = string.Empty;
            RsInstructionArgument wObjArg = oldInstruction.GetWObjArgument();
            if (wObjArg != null)
            {
                oldWObjArg = wObjArg.Value;
            }

            // Every old value is read before this call and every argument is fetched fresh after
            // it; argument objects from before the swap are not reused.
            oldInstruction.SetInstructionTemplate(newTemplate);

            RsInstructionArgument toPointArgument = oldInstruction.GetToPointArgument();
            RsInstructionArgument toJointPosPointArgument = oldInstruction.GetToJointPosArgument();
            RsInstructionArgument cirPointArgument = oldInstruction.GetCirPointArgument();
            RsInstructionArgument viaPointArgument = oldInstruction.GetViaPointArgument();
            RsInstructionArgument toolArgument = oldInstruction.GetToolArgument();
            RsInstructionArgument wObjArgument = oldInstruction.GetWObjArgument();

            if (oldToPointValue != string.Empty && toPointArgument != null) toPointArgument.Value = oldToPointValue;
            if (oldToJointPosValue != string.Empty && toJointPosPointArgument != null) toJointPosPointArgument.Value = oldToJointPosValue;
            if (oldCircPointValue != string.Empty && cirPointArgument != null) cirPointArgument.Value = oldCircPointValue;
            if (oldViaPointValue != string.Empty && viaPointArgument != null) viaPointArgument.Value = oldViaPointValue;
            if (oldToolArg != string.Empty && toolArgument != null) toolArgument.Value = oldToolArg;
            if (oldWObjArg != string.Empty && wObjArgument != null) wObjArgument.Value = oldWObjArg;


        }

        /// <summary>
        /// Walks the parameter groups in order and returns the argument whose parameter data type
        /// is tooldata, compared in lower case with the invariant culture; the first match wins. A
        /// missing description, no matching parameter, or any exception gives null.
        /// </summary>
        private RsInstructionArgument GetToolDataInstArg(RsTask Task, RsMoveInstruction Instruction)
        {
            try
            {
                RsInstructionDescription description =
                    (RsInstructionDescription)Task.InstructionDescriptions[Instruction.Name];

                if (description == null)
                    return null;

                foreach (RsInstructionParameterGroup grp in description.InstructionParameterGroups)
                {
                    foreach (RsInstructionParameter param in grp.InstructionParameters)
                    {
                        if (param.DataType.ToLower(System.Globalization.CultureInfo.InvariantCulture) == "tooldata")
                        {

                            return Instruction.InstructionArguments[param.Name];
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Same scan as GetToolDataInstArg, matching the wobjdata data type instead.
        /// </summary>
        private RsInstructionArgument GetWobjDataInstArg(RsTask Task, RsMoveInstruction Instruction)
        {
            try
            {
                RsInstructionDescription description =
                    (RsInstructionDescription)Task.InstructionDescriptions[Instruction.Name];

                if (description == null)
                    return null;

                foreach (RsInstructionParameterGroup grp in description.InstructionParameterGroups)
                {
                    foreach (RsInstructionParameter param in grp.InstructionParameters)
                    {
                        if (param.DataType.ToLower(System.Globalization.CultureInfo.InvariantCulture) == "wobjdata")
                        {
                            return Instruction.InstructionArguments[param.Name];
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Takes the task from the instruction's grandparent with as. A grandparent that is not an
        /// RsTask makes the next access throw, and the empty catch turns that into null like every
        /// other failure.
        /// </summary>
        public RsInstructionArgument GetSpeedDataInstArg()
        {
            try
            {
                RsInstructionDescription description =
                    (RsInstructionDescription)(m_inst.Parent.Parent as RsTask).InstructionDescriptions[m_inst.Name];

                if (description == null)
                    return null;

                foreach (RsInstructionParameterGroup grp in description.InstructionParameterGroups)
                {
                    foreach (RsInstructionParameter param in grp.InstructionParameters)
                    {
                        if (param.DataType.ToLower(System.Globalization.CultureInfo.InvariantCulture) == "speeddata")
                        {

                            return m_inst.InstructionArguments[param.Name];
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Same scan as GetSpeedDataInstArg for the zonedata parameter; the ZoneName getter and
        /// HasZoneData go through it.
        /// </summary>
        public RsInstructionArgument GetZoneDataInstArg()
        {
            try
            {
                RsInstructionDescription description =
                    (RsInstructionDescription)(m_inst.Parent.Parent as RsTask).InstructionDescriptions[m_inst.Name];

                if (description == null)
                    return null;

                foreach (RsInstructionParameterGroup grp in description.InstructionParameterGroups)
                {
                    foreach (RsInstructionParameter param in grp.InstructionParameters)
                    {
                        if (param.DataType.ToLower(System.Globalization.CultureInfo.InvariantCulture) == "zonedata")
                        {
                            return m_inst.InstructionArguments[param.Name];
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Matches on point type instead of data type and returns the argument of the first
        /// parameter declared as RobTargetAsVariableOrInlined.
        /// </summary>
        private RsInstructionArgument GetViaPointInstArg(RsTask Task, RsMoveInstruction Instruction)
        {
            try
            {
                RsInstructionDescription description =
                    (RsInstructionDescription)Task.InstructionDescriptions[Instruction.Name];

                if (description == null)
                    return null;

                foreach (RsInstructionParameterGroup grp in description.InstructionParameterGroups)
                {
                    foreach (RsInstructionParameter param in grp.InstructionParameters)
                    {
                        if (param.PointType == RsPointType.RobTargetAsVariableOrInlined)
                        {
                            return Instruction.InstructionArguments[param.Name];
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }


        /// <summary>
        /// Collects the SetBrush instructions between this instruction and the nearest earlier
        /// PaintL in the same procedure, nearest first. Example: with PaintL p1, SetBrush A,
        /// SetBrush B, PaintL p2 and this being p2, the result is B then A. Errors are logged and
        /// the list is returned empty.
        /// </summary>
        public List<RsInstruction> GetAllAssociatedSetBrushInstructions()
        {
            var rsInstlist = new List<RsInstruction>();
            try
            {
                if (this.MoveInstruction != null)
                {
                    var matchingInst = GetPrevSetBrushInstruction(this.MoveInstruction);
                    if (matchingInst != null)
                    {
                        rsInstlist.AddRange(matchingInst);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return rsInstlist;
        }

        /// <summary>
        /// Takes everything before the given instruction in its procedure, reverses it and keeps
        /// the first element, so the result is the instruction just before it. TakeWhile also stops
        /// at the first null entry, in which case the result is the last instruction before that
        /// null. The result is null when the instruction is first or has no parent.
        /// </summary>
        private RsInstruction GetPrevRsInstruction(RsInstruction instruction)
        {
            if (instruction == null || instruction.Parent == null)
                return null;
            return ((RsPathProcedure)instruction.Parent).Instructions.TakeWhile(inst => inst != null && instruction != inst).
                Reverse().Where(inst => inst != null).FirstOrDefault();
        }

        /// <summary>
        /// The name tests lower-case each instruction name, so PaintL and SetBrush match in any
        /// letter case and also match longer names that begin with them. The result is null only
        /// for a null instruction or one without a parent.
        /// </summary>
        private List<RsInstruction> GetPrevSetBrushInstruction(RsInstruction instruction)
        {
            if (instruction == null || instruction.Parent == null)
                return null;
            var setbrushinstlist =
                ((RsPathProcedure)instruction.Parent).Instructions.TakeWhile(inst => inst != null && instruction != inst)
                                                       .Reverse()
                                                       .TakeWhile(
                                                           inst => !(inst.Name.ToLower().StartsWith("paintl"))).
                                                       Where(
                                                           inst => (inst.Name.ToLower().StartsWith("setbrush"))).
                                                       ToList();

            return setbrushinstlist;
        }

        /// <summary>
        /// Assigns controller module names and sync flags before transfer. The tool always goes to
        /// "GRIPPER". The work object goes to "CalibData" because gripperModuleName stays empty.
        /// Target robtargets go to programModuleName. Every exception is logged and ends the
        /// update, so a partial update is possible.
        /// </summary>
        public void UpdateSyncReferences(string programModuleName, bool realControllerMode, Hashtable updatedData)
        {
            try
            {
                // Wraps the owning task to get NeedToSynchronizeData, which decides each
                // Synchronize flag from the data's type display name, its name, the controller
                // mode and updatedData.
                PaintTask paintTask = new PaintTask((RsTask)MoveInstruction.Parent.Parent);
                string procDataModuleName = "ProcessData";
                string calibModuleName = "CalibData";
                string gripperModuleName = string.Empty;

                // ToolData and WorkObject each resolve through the module scope again, and a null
                // result skips its block.
                RsToolData toolData = ToolData;
                if (toolData != null)
                {
                    toolData.ModuleName = "GRIPPER";
                    toolData.Synchronize = paintTask.NeedToSynchronizeData(toolData.TypeDisplayName, toolData.Name,
                                                                           realControllerMode, updatedData);
                }
                RsWorkObject workobj = this.WorkObject;
                if (workobj != null)
                {
                    if (!string.IsNullOrEmpty(gripperModuleName))
                    {
                        workobj.ModuleName = gripperModuleName;
                    }
                    else
                    {
                        workobj.ModuleName = calibModuleName;
                    }
                    workobj.Synchronize = paintTask.NeedToSynchronizeData(workobj.TypeDisplayName, workobj.Name,
                                                                          realControllerMode, updatedData);
                }

                // The via point is handled only inside the To branch, so an instruction without a
                // plain To name updates neither. ToPoint and ViaPoint are resolved again on each
                // access here. A name that resolves to no target ends in an exception when its
                // RobTarget is read, and the catch logs it.
                if (HasToPoint)
                {
                    PaintTarget toPointTarget = new PaintTarget(ToPoint);
                    pvUpdateModuleName(toPointTarget, programModuleName, procDataModuleName, calibModuleName);

                    ToPoint.RobTarget.Synchronize = paintTask.NeedToSynchronizeData(ToPoint.RobTarget.TypeDisplayName,
                                                                                    ToPoint.Name, realControllerMode,
                                                                                    updatedData);
                    if (HasViaPoint)
                    {
                        PaintTarget viaTarget = new PaintTarget(ViaPoint);
                        pvUpdateModuleName(viaTarget, programModuleName, procDataModuleName, calibModuleName);
                        ViaPoint.RobTarget.Synchronize = paintTask.NeedToSynchronizeData
                                                            (ViaPoint.RobTarget.TypeDisplayName, ViaPoint.Name,
                                                             realControllerMode,
                                                             updatedData);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Reaches the robtarget through PaintTarget.Target, so the wrapper passed in must hold a
        /// target.
        /// </summary>
        private void pvUpdateModuleName(PaintTarget lgTarget, string programModuleName, string procDataModuleName,
                                        string calibDataModuleName)
        {
            //always update programModuleName

            lgTarget.Target.RobTarget.ModuleName = programModuleName;
        }

        /// <summary>
        /// Flips 180.
        /// </summary>
        public void Flip180()
        {
            // Converts the Rotate enum member to its integer value and rotates the target resolved
            // at construction about Z by that amount. m_target must be non-null here.
            int flipDegree = Convert.ToInt32(Rotate.FLIP180);
            m_target.RotateTargetAroundZ(flipDegree);
        }

        public void RotateClockwise()
        {
            // Same as Flip180 but with the CLOCKWISE member.
            int clockwiseDegree = Convert.ToInt32(Rotate.CLOCKWISE);
            m_target.RotateTargetAroundZ(clockwiseDegree);
        }

        public void RotateCounterClockwise()
        {
            // Same as Flip180 but with the COUNTERCLOCKWISE member.
            int counterClockwiseDegree = Convert.ToInt32(Rotate.COUNTERCLOCKWISE);
            m_target.RotateTargetAroundZ(counterClockwiseDegree);
        }

        public void DeleteTarget()
        {
            try
            {
                // Removes the resolved target from the task reached through Path, then removes its
                // robtarget declaration if the task still declares it. Any exception, including
                // one from a null Path, is logged, and removals already made stay in place.
                if (m_target != null && m_target.Target != null)
                {
                    this.Path.Program.Task.Task.Targets.Remove(m_target.Target);
                    if (this.Path.Program.Task.Task.DataDeclarations.Contains(m_target.Target.RobTarget))
                        this.Path.Program.Task.Task.DataDeclarations.Remove(m_target.Target.RobTarget);
                }
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }

        public PaintMoveInstruction GetPreviousInstruction()
        {
            // Returns a path-less wrapper, so DeleteTarget on it only logs. A missing previous
            // PaintL instruction gives null.
            var prevInst = Helper.GetPrevPaintLInstruction(MoveInstruction) as RsMoveInstruction;
            if (prevInst == null)
                return null;
            // The one-argument constructor resolves the previous instruction's own point, so
            // rotate calls on the result act on that target.
            return new PaintMoveInstruction(prevInst);
        }

        /// <summary>
        /// Creates the move instruction.
        /// </summary>
        /// <param name="moveInst">The move inst.</param>
        /// <param name="newTarget">The new target.</param>
        /// <returns></returns>
        public RsMoveInstruction CreateCircularMoveInstruction(RsMoveInstruction moveInst, RsTarget circularTarget,
                                                               RsTarget newTarget)
        {
            // Builds an instruction in the same task using the original's process definition and
            // template, the circular target's work object, the circular and end target names, and
            // the original's tool argument text. The result is null when any argument is null.
            if (moveInst != null && circularTarget != null && newTarget != null)
            {

                return new RsMoveInstruction(moveInst.GetInternalParentOfType<RsTask>(),
                                             moveInst.ProcessDefinitionName, moveInst.ProcessTemplateName,
                                             circularTarget.WorkObject.Name, circularTarget.Name,
                                             newTarget.Name, moveInst.GetToolArgument().Value);
            }
            return null;
        }

        /// <summary>
        /// Creates the move instruction.
        /// </summary>
        /// <param name="moveInst">The move inst.</param>
        /// <param name="jointtarget">The jointTarget.</param>
        /// <returns></returns>
        public RsMoveInstruction CreateJointInstruction(RsMoveInstruction moveInst, RsJointTarget jointtarget)
        {
            if (moveInst != null && jointtarget != null)
            {
                // Copies the process definition and template names and refers to the joint target
                // by name only; no work object or tool is passed.
                return new RsMoveInstruction(moveInst.GetInternalParentOfType<RsTask>(),
                                             moveInst.ProcessDefinitionName, moveInst.ProcessTemplateName, jointtarget.Name);
            }
            return null;
        }

        public RsMoveInstruction CreateMoveInstruction(RsMoveInstruction moveInst, RsTarget newTarget)
        {
            if (moveInst != null && newTarget != null)
            {
                // Unlike the other two builders, fixes the process definition to Paint, the
                // template to Default and the motion to linear, and takes only the task and the
                // tool argument from moveInst.
                return new RsMoveInstruction(moveInst.GetInternalParentOfType<RsTask>(),
                                             "Paint", "Default", MotionType.Linear,
                                             newTarget.WorkObject.Name, newTarget.Name, moveInst.GetToolArgument().Value);
            }
            return null;
        }

        public RsTarget CreateRsTarget(RsPathProcedure proc, RsTarget currentTarget, RsWorkObject workObject)
        {
            if (proc != null && currentTarget != null && workObject != null)
            {
                // Copies the local, inline and configuration settings from currentTarget into a
                // new robtarget in the procedure's module. Its name is derived by
                // GetValidRapidNameInModuleScope from currentTarget's name, given _ and 1.
                var robTarget = new RsRobTarget
                                    {
                                        ModuleName = proc.ModuleName,
                                        Local = currentTarget.RobTarget.Local,
                                        IsInline = currentTarget.RobTarget.IsInline,
                                        ConfigurationData = currentTarget.RobTarget.ConfigurationData,
                                        ConfigurationStatus = currentTarget.RobTarget.ConfigurationStatus,
                                        Name = PaintStation.Instance.ActiveTask.GetValidRapidNameInModuleScope(
                                            proc.ModuleName, currentTarget.Name, "_", 1)
                                    };
                // The declaration goes to the active task of PaintStation, not to a task derived
                // from proc. The new target gets the given work object and the same global matrix
                // and visibility as currentTarget.
                PaintStation.Instance.ActiveTask.Task.DataDeclarations.Add(robTarget);

                var newTarget =
                    new RsTarget(workObject, robTarget)
                        {
                            Transform = { GlobalMatrix = currentTarget.Transform.GlobalMatrix },
                            Visible = currentTarget.Visible
                        };
                return newTarget;
            }

            return null;
        }

        /// <summary>
        /// Reports the To robtarget's configuration status, or NotApplicable for a joint-position
        /// instruction. It also reports whether the point name and the work object name can be
        /// found from the procedure's module. The outputs start as false, empty and null with
        /// status at its default, and an instruction outside a procedure under a task returns those
        /// defaults.
        /// </summary>
        public ConfigurationStatus GetConfigurationAndModuleStatus(out bool wrongModule, out string argName,
                                                                   out string wobjNotFound)
        {
            wrongModule = false;
            wobjNotFound = null;
            argName = string.Empty;
            ConfigurationStatus status = default(ConfigurationStatus);
            var proc = MoveInstruction.Parent as RsPathProcedure;
            if (proc?.Parent == null)
            {
                return status;
            }
            // A parent that is not an RsTask leaves el null, so the first lookup throws and the
            // error is logged.
            var el = proc.Parent as RsTask;
            try
            {
                // The To point wins, and the joint position argument is read only when there is no
                // To argument. A name that resolves to a declaration other than a robtarget leaves
                // the status at its default and does not set wrongModule.
                RsInstructionArgument toPointArg = MoveInstruction.GetToPointArgument();
                RsInstructionArgument toJointPosArg;
                if (toPointArg != null)
                {
                    argName = toPointArg.Value;
                    var dataDcl = el.FindDataDeclarationFromModuleScope(argName, proc.ModuleName);
                    if (dataDcl != null)
                    {
                        var robTarget = dataDcl as RsRobTarget;
                        if (robTarget != null)
                        {
                            status = robTarget.ConfigurationStatus;
                        }
                    }
                    else
                    {
                        wrongModule = true;
                    }
                }
                else if ((toJointPosArg = MoveInstruction.GetToJointPosArgument()) != null)
                {
                    argName = toJointPosArg.Value;
                    status = ConfigurationStatus.NotApplicable;
                    if (el.FindDataDeclarationFromModuleScope(argName, proc.ModuleName) == null)
                    {
                        wrongModule = true;
                    }
                }

                // Checked independently of the point: wobjNotFound gets the work object name only
                // when that name is non-empty and unresolved, and stays null otherwise. On an
                // exception, whatever was set before it is returned.
                RsInstructionArgument wobjArg = MoveInstruction.GetWObjArgument();
                if (wobjArg != null)
                {
                    if (!string.IsNullOrEmpty(wobjArg.Value))
                    {
                        if (el.FindDataDeclarationFromModuleScope(wobjArg.Value, proc.ModuleName) == null)
                        {
                            wobjNotFound = wobjArg.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return status;
        }
    }
}
