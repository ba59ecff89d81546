/*
 * Extension methods on RsPathProcedure that store process settings as attributes on the path and
 * walk its instruction list to find moves. The attribute helpers go through ObjAttributes under
 * three fixed keys, so a value written by a setter is read back by the matching getter. The search
 * methods tell move and action instructions apart by TypeDisplayName before casting, and they
 * classify moves by GetInstructionType. GetProcessPath combines the smaller lookups (prior move,
 * next move, executed start) to cut one start-via-end process segment out of the sequence, with
 * optional approach and depart moves. Nothing is cached, so every call rescans Instructions.
 */
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public static class RsPathProcedurePPExtensions
    {
        /// <summary>
        /// Attribute keys stored on the path procedure
        /// </summary>
        private const string cKeyPathProcedureType = "ppKeyPathType";
        /// <summary>
        /// Key under which SetMarkUpGroupInfo writes a GraphicComponentGroup and GetMarkUpGroupInfo
        /// reads it back.
        /// </summary>
        private const string cKeyMarkUpGroup = "ppKeyMarkUpGroup";
        /// <summary>
        /// Key for the part component name, which is stored and read as a plain string.
        /// </summary>
        private const string cKeyPartComponent = "ppKeyPartComponent";

        /// <summary>
        /// Get the procedure type stored on the path
        /// </summary>
        public static PpPathProcedureType GetPathProcedureType(this RsPathProcedure path)
        {
            // Delegates to CheckProcedureType, so a missing or unreadable attribute yields
            // ServicePath.
            return CheckProcedureType(path);
        }

        /// <summary>
        /// Reads the procedure type attribute. It accepts either an int, which is how
        /// SetPathProcedureType writes it, or a string holding an enum member name. ServicePath is
        /// the fallback in every other case.
        /// </summary>
        public static PpPathProcedureType CheckProcedureType(RsPathProcedure pathProc)
        {
            try
            {
                if (pathProc.Attributes.ContainsAttributeKey(cKeyPathProcedureType))
                {
                    object val = pathProc.Attributes[cKeyPathProcedureType];
                    if (val != null)
                    {
                        switch (val)
                        {
                            // Integer storage: a value of -1 from ReadInt counts as no value and
                            // falls through to ServicePath. Any other number is cast to the enum.
                            case int:
                                {
                                    int intValue = ObjAttributes.ReadInt(pathProc, cKeyPathProcedureType);
                                    if (intValue != -1)
                                    {
                                        return (PpPathProcedureType)intValue;
                                    }
                                }
                                break;
                            // String storage: the text must name an enum member exactly, because
                            // this Enum.Parse overload is case-sensitive. An unknown name throws
                            // and ends in the catch below.
                            case string:
                                {
                                    string strValue = ObjAttributes.ReadString(pathProc, cKeyPathProcedureType);
                                    if (!string.IsNullOrEmpty(strValue))
                                    {
                                        return (PpPathProcedureType)Enum.Parse(typeof(PpPathProcedureType), strValue);
                                    }
                                }
                                break;
                        }
                    }

                }
            }
            catch (Exception)
            {
                // Every exception, including a failed Enum.Parse, is swallowed and reported as
                // ServicePath.
                return PpPathProcedureType.ServicePath;
            }
            

            // Reached when the key is absent, or when its value is null, of another type, -1 or an
            // empty string.
            return PpPathProcedureType.ServicePath;
        }
        public static void SetPathProcedureType(this RsPathProcedure path, PpPathProcedureType ProcedureType)
        {
            // Always stored as an int, which CheckProcedureType reads through its int branch.
            ObjAttributes.WriteInt(path, cKeyPathProcedureType, (int)ProcedureType);
        }

        public static string GetPartComponent(this RsPathProcedure path)
        {
            return ObjAttributes.ReadString(path, cKeyPartComponent);
        }

        public static void SetPartComponent(this RsPathProcedure path, string partComponent)
        {
            ObjAttributes.WriteString(path, cKeyPartComponent, partComponent);
        }

        public static void SetMarkUpGroupInfo(this RsPathProcedure path, GraphicComponentGroup gc)
        {
            ObjAttributes.WriteGCG(path, cKeyMarkUpGroup, gc);
        }
        /// <summary>
        /// The return type is nullable, so callers must handle a null group.
        /// </summary>
        public static GraphicComponentGroup? GetMarkUpGroupInfo(this RsPathProcedure path)
        {
            return ObjAttributes.ReadGCG(path, cKeyMarkUpGroup);
        }

        /// <summary>
        /// Finds a move inside the multi-move section named SyncIdentName. With an ID of 0 or more,
        /// it returns the first move after the matching SyncMoveOn whose enabled ID argument parses
        /// to ID, or null if there is none. With a negative ID, it returns the last move before the
        /// matching WaitSyncTask, or the last move in the path when no WaitSyncTask matches.
        /// </summary>
        public static RsMoveInstruction? GetMultiMoveMoveInstruction(this RsPathProcedure path, string SyncIdentName, int ID)
        {
            RsMoveInstruction? PriorMoveInstr = null;
            if (ID >= 0)
            {
                // Moves are considered only after a SyncMoveOn with this SyncID has been seen.
                // From then on, action instructions are no longer examined.
                bool FoundSyncOn = false;
                for (int i = 0; i < path.Instructions.Count; i++)
                {
                    if (FoundSyncOn && path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        // A disabled ID argument, or ID text that is not an integer, skips the
                        // move.
                        RsInstructionArgument id = ((RsMoveInstruction)path.Instructions[i]).InstructionArguments["ID"];
                        if (id != null && id.Enabled)
                        {
                            int idNo = 0;
                            if (int.TryParse(id.Value, out idNo))
                            {
                                if (idNo == ID)
                                {
                                    return (RsMoveInstruction)path.Instructions[i];
                                }
                            }
                        }
                    }
                    else if (!FoundSyncOn && path.Instructions[i].TypeDisplayName == "RsActionInstruction")
                    {
                        RsActionInstruction instrAction = (RsActionInstruction)path.Instructions[i];
                        // The action name is lower-cased, so SyncMoveOn matches in any casing. The
                        // SyncID value must equal SyncIdentName exactly.
                        if (instrAction.Name.ToLower() == "syncmoveon" && instrAction.InstructionArguments["SyncID"].Value == SyncIdentName)
                        {
                            FoundSyncOn = true;
                        }
                    }
                }
            }
            else
            {
                // Tracks the most recent move so it can be returned when the WaitSyncTask is
                // reached. Example: for [MoveL a, MoveL b, WaitSyncTask sync1, MoveL c] with
                // SyncIdentName sync1, the result is b.
                for (int i = 0; i < path.Instructions.Count; i++)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        PriorMoveInstr = (RsMoveInstruction)path.Instructions[i];
                    }
                    else if (path.Instructions[i].TypeDisplayName == "RsActionInstruction")
                    {
                        RsActionInstruction instrAction = (RsActionInstruction)path.Instructions[i];
                        if (instrAction.Name.ToLower() == "waitsynctask" && instrAction.InstructionArguments["SyncID"].Value == SyncIdentName)
                        {
                            return PriorMoveInstr;
                        }
                    }
                }
            }

            return PriorMoveInstr;
        }

        /// <summary>
        /// Compares p with the instruction's nearest RsPathProcedure parent. Any exception during
        /// the lookup gives false.
        /// </summary>
        public static bool IsChild(this RsPathProcedure p, RsInstruction Instruction)
        {
            bool result = false;
            try
            {
                var path = Instruction.GetInternalParentOfType<DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure>();
                result = p.Equals(path);
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Get the index of an instruction in the path procedure
        /// </summary>
        public static int GetPathInstructionIndex(this RsPathProcedure path, RsInstruction instr)
        {
            // Stays -1 when path is null or instr is not found. The index counts all instructions,
            // not only moves.
            int index = -1;
            if (path != null)
            {
                for (int i = 0; i < path.Instructions.Count; i++)
                {
                    if (path.Instructions[i].Equals(instr))
                    {
                        index = i;
                        break;
                    }
                }
            }

            return index;
        }
        /// <summary>
        /// Get the index of a move instruction in the path procedure, -1 if not part of the procedure
        /// </summary>
        public static int GetPathMoveInstructionIndex(this RsPathProcedure path, RsMoveInstruction instr)
        {
            // Only moves are compared, but the index is still the position in the full instruction
            // list.
            int index = -1;
            if (path != null)
            {
                for (int i = 0; i < path.Instructions.Count; i++)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        if (((RsMoveInstruction)path.Instructions[i]).Equals(instr))
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }

            return index;
        }
        /// <summary>
        /// IsFirstMoveInstruction starts true and becomes false at the first other move passed
        /// over. If instr is missing, index stays -1, and the flag is false when the path has any
        /// move and true when it has none.
        /// </summary>
        public static int GetPathMoveInstructionIndex(this RsPathProcedure path, RsMoveInstruction instr, out bool IsFirstMoveInstruction)
        {
            int index = -1;
            IsFirstMoveInstruction = true;
            for (int i = 0; i < path.Instructions.Count; i++)
            {
                if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                {
                    if (((RsMoveInstruction)path.Instructions[i]).Equals(instr))
                    {
                        index = i;
                        break;
                    }
                    else
                    {
                        IsFirstMoveInstruction = false;
                    }
                }
            }

            return index;
        }
        public static int GetPathFirstMoveInstructionIndex(this RsPathProcedure path)
        {
            // Position of the first move within Instructions, or -1 when the path has no move.
            int index = -1;
            for (int i = 0; i < path.Instructions.Count; i++)
            {
                if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Returns one process segment: a ProcStart, the ProcVia moves after it and the closing
        /// ProcEnd. Approach moves can be added before it and a Depart move after it. StartIndex
        /// must point at a move instruction, because that entry is cast directly.
        /// </summary>
        public static RsMoveInstruction[] GetProcessPath(this RsPathProcedure path, int StartIndex, bool IncludeApproach, bool IncludeDepart, bool StartWithExecutedOrJoint)
        {
            bool FoundStart = false;
            int ResultStartIndex = StartIndex;

            RsMoveInstruction mi = (RsMoveInstruction)path.Instructions[ResultStartIndex];
            PpInstructionType instrType = mi.GetInstructionType();
            // A ProcVia or ProcEnd move searches backwards for the nearest ProcStart, starting at
            // StartIndex itself. Any other move type leaves FoundStart false and the result empty.
            if (instrType == PpInstructionType.ProcStart)
            {
                FoundStart = true;
            }
            else if (instrType == PpInstructionType.ProcVia || instrType == PpInstructionType.ProcEnd)
            {
                //Find start of process
                for (int i = StartIndex; i >= 0; i--)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        mi = (RsMoveInstruction)path.Instructions[i];
                        if (mi.GetInstructionType() == PpInstructionType.ProcStart)
                        {
                            FoundStart = true;
                            ResultStartIndex = i;
                            break;
                        }
                    }
                }
            }

            var PathInstr = new List<RsMoveInstruction>();
            // Approach handling needs a found start and at least one instruction after it. With
            // StartWithExecutedOrJoint, the moves from the nearest executed-configuration or joint
            // move up to the prior move are added. Otherwise only the prior move is added, and
            // only when its type is Approach.
            if (IncludeApproach && FoundStart && path.Instructions.Count > ResultStartIndex + 1)
            {
                int PriorIndex = 0;
                RsMoveInstruction? PriorMoveInstr = path.GetPriorMoveInstruction(ResultStartIndex, out PriorIndex);
                if (PriorMoveInstr != null)
                {
                    if (StartWithExecutedOrJoint)
                    {
                        var ExecMoveInstr = path.GetPathFromExecutedInstruction(PriorIndex);
                        if (ExecMoveInstr.Length > 0)
                        {
                            for (int i = 0; i < ExecMoveInstr.Length; i++)
                            {
                                PathInstr.Add(ExecMoveInstr[i]);
                            }
                        }
                    }
                    else if (PriorMoveInstr.GetInstructionType() == PpInstructionType.Approach)
                    {
                        PathInstr.Add(PriorMoveInstr);
                    }
                }


            }


            // mi still holds the ProcStart move found above. Vias are appended until the ProcEnd,
            // and after it the next move is added when IncludeDepart is set and that move is a
            // Depart.
            if (FoundStart && path.Instructions.Count > ResultStartIndex + 1)
            {
                PathInstr.Add(mi);
                for (int i = ResultStartIndex + 1; i < path.Instructions.Count; i++)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        mi = (RsMoveInstruction)path.Instructions[i];
                        instrType = mi.GetInstructionType();
                        if (instrType == PpInstructionType.ProcVia)
                        {
                            PathInstr.Add(mi);
                        }
                        else if (instrType == PpInstructionType.ProcEnd)
                        {
                            PathInstr.Add(mi);
                            if (IncludeDepart)
                            {
                                RsMoveInstruction? DepartMoveInstr = path.GetNextMoveInstruction(i);
                                if (DepartMoveInstr != null && DepartMoveInstr.GetInstructionType() == PpInstructionType.Depart)
                                {
                                    PathInstr.Add(DepartMoveInstr);
                                }
                            }

                            break;

                        }
                        else
                        {
                            // Any other move type inside the segment discards everything
                            // collected, approach moves included. If the instructions run out
                            // before a ProcEnd, the partial list is returned instead.
                            PathInstr.Clear();
                            break;
                        }

                    }
                }
            }
            // Example: moves [Approach, ProcStart, ProcVia, ProcEnd, Depart] at indices 0 to 4,
            // with StartIndex 2, IncludeApproach and IncludeDepart true, and
            // StartWithExecutedOrJoint false. The start is found at 1, index 0 is added as the
            // approach, then 1, 2 and 3, then the Depart at 4, giving five moves.
            return PathInstr.ToArray();

        }
        /// <summary>
        /// Collects moves from the nearest preceding move with executed configuration or joint
        /// motion up to StartIndex inclusive. Falls back to index 0 when none is found, and returns
        /// an empty result when StartIndex is less than 0.
        /// </summary>
        public static RsMoveInstruction[] GetPathFromExecutedInstruction(this RsPathProcedure path, int StartIndex)
        {
            List<RsMoveInstruction> TmpInstrArr = new List<RsMoveInstruction>();

            int iStart = 0;
            //Find start move with Executed or Joint motion
            if (StartIndex >= 0)
            {
                // StartIndex must be below Instructions.Count. Executed configuration is checked
                // before joint motion, and either one ends the search. Example: moves at 0 to 4
                // where only move 2 is joint, with StartIndex 4, yield moves 2, 3 and 4.
                for (int i = StartIndex; i >= 0; i--)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        RsMoveInstruction mi = (RsMoveInstruction)path.Instructions[i];
                        if (mi.GetToRobTargetConfigurationStatus() == ConfigurationStatus.Executed)
                        {
                            iStart = i;
                            break;
                        }
                        else if (mi.GetMotionType() == MotionType.Joint)
                        {
                            iStart = i;
                            break;
                        }
                    }
                }

                for (int i = iStart; i <= StartIndex; i++)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        RsMoveInstruction mi = (RsMoveInstruction)path.Instructions[i];
                        TmpInstrArr.Add(mi);
                    }

                }
            }
            return TmpInstrArr.ToArray();

        }
        /// <summary>
        /// Searches backwards from StartIndex - 1. FoundIndex stays equal to StartIndex when
        /// StartIndex is 0 or less or no earlier move exists, so the null return, not FoundIndex,
        /// shows that nothing was found.
        /// </summary>
        public static RsMoveInstruction? GetPriorMoveInstruction(this RsPathProcedure path, int StartIndex, out int FoundIndex)
        {
            FoundIndex = StartIndex;
            RsMoveInstruction? TmpInstr = null;

            if (StartIndex > 0)
            {
                for (int i = StartIndex - 1; i >= 0; i--)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        FoundIndex = i;
                        TmpInstr = (RsMoveInstruction)path.Instructions[i];
                        break;
                    }
                }
            }

            return TmpInstr;
        }
        /// <summary>
        /// Searches forward from StartIndex + 1, so StartIndex itself is never returned. Returns
        /// null when there is no later move.
        /// </summary>
        public static RsMoveInstruction? GetNextMoveInstruction(this RsPathProcedure path, int StartIndex)
        {
            RsMoveInstruction? TmpInstr = null;

            if (StartIndex + 1 < path.Instructions.Count)
            {
                for (int i = StartIndex + 1; i < path.Instructions.Count; i++)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        TmpInstr = (RsMoveInstruction)path.Instructions[i];
                        break;
                    }
                }
            }

            return TmpInstr;
        }
        public static RsMoveInstruction? GetFirstMoveInstruction(this RsPathProcedure path)
        {
            RsMoveInstruction? TmpInstr = null;
            if (path.Instructions.Count > 0)
            {
                for (int i = 0; i < path.Instructions.Count; i++)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        TmpInstr = (RsMoveInstruction)path.Instructions[i];
                        break;
                    }
                }
            }

            return TmpInstr;
        }
        /// <summary>
        /// Scans from the end, so it returns the last move in list order, or null when there is
        /// none.
        /// </summary>
        public static RsMoveInstruction? GetLastMoveInstruction(this RsPathProcedure path)
        {
            RsMoveInstruction? TmpInstr = null;
            if (path.Instructions.Count > 0)
            {
                for (int i = path.Instructions.Count - 1; i >= 0; i--)
                {
                    if (path.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                    {
                        TmpInstr = (RsMoveInstruction)path.Instructions[i];
                        break;
                    }
                }
            }

            return TmpInstr;
        }
        
        /// <summary>
        /// Starts from the owning task's active tool and work object names. If no move has a
        /// to-point argument, these are returned unchanged. Otherwise every move is scanned, and
        /// each tool other than tool0 and each work object other than wobj0 overrides the result,
        /// so the last such move wins. Example: moves using toolA and then tool0 give toolA.
        /// </summary>
        public static void GetUsedToolAndWObjNames(this RsPathProcedure Path, out string ToolName, out string WorkObjectName){
            // The path must sit inside an RsTask, because its ActiveTool and ActiveWorkObject are
            // read directly.
            RsTask TaskToUse = Path.GetInternalParentOfType<DRAVEVIO.Robotics.RobotStudio.Stations.RsTask>();
            ToolName = TaskToUse.ActiveTool.Name;
            WorkObjectName = TaskToUse.ActiveWorkObject.Name;
            if(Path.Instructions.OfType<RsMoveInstruction>().Count(mi=>(mi.GetToPointArgument() != null))==0)
            {
                return;
            }
            for(int ii=0; ii<Path.Instructions.Count;ii++)
            {
                if(Path.Instructions[ii] is DRAVEVIO.Robotics.RobotStudio.Stations.RsMoveInstruction)
                {
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsMoveInstruction mi = (DRAVEVIO.Robotics.RobotStudio.Stations.RsMoveInstruction)Path.Instructions[ii];
                    RsInstructionArgument iaTool = mi.GetToolArgument();
                    if(iaTool.Value != "tool0")
                    {
                        ToolName = iaTool.Value;
                    }
                    RsInstructionArgument iaWObj = mi.GetWObjArgument();
                    if (iaWObj.Value != "wobj0")
                    {
                        WorkObjectName = iaWObj.Value;
                    }
                }
            }

        }
    }
}
