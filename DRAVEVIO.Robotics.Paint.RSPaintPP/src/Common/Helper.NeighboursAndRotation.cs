/*
 * Static helpers for a paint program tree. They walk a path procedure's instruction collection or
 * a task's procedure list with LINQ to find neighbouring items. They resolve tree nodes, or unique
 * ids via PaintInstructionNode.FindPaintNode, to the instruction or procedure behind them. They
 * also rotate targets about their own axes, build frames from two axes, switch the station's
 * active task to a task's controller, and start visibility changes inside an undo step. Most
 * methods catch exceptions, log them through PaintAddin.ErrorLog and return null, while
 * SetVisibility calls SyncValidActiveTask before reading the selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.UI;

using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using String = System.String;


using DRAVEVIO.Robotics.Math;

using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;




namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {
         ////////////////////////////////////////////////////////////////////////
         /// <summary>
         ///Gets the next RS instruction.
         /// </summary>
         /// <param name="instruction">The instruction.</param>
         /// <returns></returns>
       
        public static RsInstruction GetNextRsInstruction(RsInstruction instruction)
        {
            RsInstruction nextRSInstruction;
            var currentProject = (Station)Project.ActiveProject;
            nextRSInstruction = null;
            // If Param is null return
            if (instruction == null || instruction.Parent == null)
                return nextRSInstruction;
            // Any exception in the lookup is logged and turned into a null result rather than
            // passed to the caller.
            try
            {
                // When the parent is not an RsPathProcedure the as-cast yields null, the
                // Instructions access throws, and the catch logs it and returns null. SkipWhile
                // drops items until the given instruction, Skip(1) drops that instruction, and
                // FirstOrDefault takes what follows: for [A, B, C], B gives C, while C or an
                // instruction not in the list gives null.
                var instructionCollection = (instruction.Parent as RsPathProcedure).Instructions;
                // Retrieve the next instruction in the collection

                nextRSInstruction =
                    instructionCollection.SkipWhile(inst => inst != instruction)
                                                       .Skip(1)	//skipping the  current instruction
                                                       .FirstOrDefault();
                return nextRSInstruction;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);

                return nextRSInstruction;
            }
        }

         ////////////////////////////////////////////////////////////////////////
         /// <summary>
         ///Gets the associated paint l instruction.
         /// </summary>
         /// <param name="instruction">The instruction.</param>
         /// <returns></returns>
        public static RsMoveInstruction GetAssociatedPaintInstruction(RsActionInstruction instruction)
        {
            try
            {
                // Delegates the search to GetNextPaintLInstruction; the as-cast gives null
                // whenever the found instruction is not an RsMoveInstruction.
                return (instruction != null) ? (GetNextPaintLInstruction(instruction) as RsMoveInstruction) : null;
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
                return null;
            }
        }


        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///Gets the immediate prev paint l instruction.
        /// </summary>
        /// <param name="instruction">The instruction.</param>
        /// <returns></returns>
        public static RsMoveInstruction GetImmediatePrevPaintLInstruction(RsInstruction instruction)
        {
            try
            {
                // Same pattern as above but searching backwards through GetPrevPaintLInstruction;
                // a null argument returns null without a search.
                return (instruction != null) ? (GetPrevPaintLInstruction(instruction) as RsMoveInstruction) : null;
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
                return null;
            }
        }



        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///Gets the prev path procedue.
        /// </summary>
        /// <param name="procedure">The procedure.</param>
        /// <returns></returns>
        public static RsPathProcedure GetPrevRsPathProcedue(RsPathProcedure procedure)
        {
            // TakeWhile keeps the procedures before the given one, and it also stops at the first
            // null entry. Reverse plus FirstOrDefault then picks the closest one: for [P1, P2,
            // P3], P3 gives P2 and P1 gives null. If the procedure is not in the list, the last
            // procedure before any null is returned. Nothing here is caught, so a null procedure
            // or a parent that is not an RsTask throws to the caller.
            RsPathProcedure prevProcedure = (procedure.Parent as RsTask).PathProcedures.TakeWhile
                (
                  pathProc => pathProc != null && pathProc != procedure
                ).Reverse()
                .Where
                (
                  pathProc => pathProc != null

                ).FirstOrDefault();
            return prevProcedure;
        }

        /// <summary>
        /// Maps a paint tree node to its RsInstruction, matching either on the node's Type value or
        /// on its runtime class.
        /// </summary>
        internal static RsInstruction GetRsInstruction(PaintInstructionNode PaintNode)
        {
            try
            {

                if (PaintNode != null)
                {
                    // The branches are tested in order, so the first matching Type or class wins.
                    // If Type matches but the object is a different class, the as-cast gives null,
                    // the property access throws, and the catch returns null. Node types without a
                    // branch fall through to null.
                    if (PaintNode.Type == InstructionType.PaintL || PaintNode is NodePaintL)
                    {
                        NodePaintL PaintLNode = PaintNode as NodePaintL;
                        return PaintLNode.RsInstruction;
                    }
                    else if (PaintNode.Type == InstructionType.SetBrush || PaintNode is NodeSetBrush)
                    {

                        NodeSetBrush setBrushNode = PaintNode as NodeSetBrush;
                        return setBrushNode.RsInstruction;

                    }
                    else if (PaintNode.Type == InstructionType.Sequence || PaintNode is NodeProcAID)
                    {
                        NodeProcAID IncNode = PaintNode as NodeProcAID;
                        return IncNode.RsInstruction;
                    }
                    else if ((PaintNode.Type == InstructionType.Action) || PaintNode is NodeAction)
                    {
                        NodeAction actNode = PaintNode as NodeAction;
                        return actNode.RsInstruction;
                    }
                    else if ((PaintNode.Type == InstructionType.Move) || PaintNode is NodeMove)
                    {
                        NodeMove moveNode = PaintNode as NodeMove;
                        return moveNode.RsInstruction;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }

        }

        /// <summary>
        /// A null or empty id returns null without a lookup; a failed lookup passes null to the
        /// node overload, which also returns null.
        /// </summary>
        internal static RsInstruction GetRsInstruction(string UniqueId)
        {
            if (UniqueId != null && UniqueId != String.Empty)
                try
                {
                    return GetRsInstruction(PaintInstructionNode.FindPaintNode(UniqueId));
                }
                catch (Exception ex)
                {
                    PaintAddin.ErrorLog(ex);
                    return null;
                }
            return null;
        }
        internal static RsPathProcedure GetRsPathProcedure(PaintInstructionNode PaintNode)
        {
            try
            {

                // PaintNode is not null-checked, so a null node throws here and the catch turns it
                // into null; otherwise only Procedure nodes yield a procedure.
                if ((PaintNode.Type == InstructionType.Procedure) || PaintNode is NodeProcedure)
                {
                    return (PaintNode as NodeProcedure).RsProcedure;
                }
                return null;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }

        }
        internal static RsPathProcedure GetRsPathProcedure(string uniqueId)
        {
            try
            {
                // A null or empty id skips the lookup and reaches the final return null.
                if (uniqueId != null && uniqueId != String.Empty)
                    return GetRsPathProcedure(PaintInstructionNode.FindPaintNode(uniqueId));
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
            return null;
        }

        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///Gets the prev rs move instruction.
        /// </summary>
        /// <param name="instruction">The instruction.</param>
        /// <returns></returns>
        public static RsMoveInstruction GetPrevRsMoveInstruction(RsActionInstruction instruction)
        {
            // Works like GetPrevRsPathProcedue but keeps only move instructions, so action
            // instructions in between are skipped. For [M1, A1, M2, A2, instruction], the result
            // is M2. TakeWhile also stops at a null entry, and a parent that is not an
            // RsPathProcedure throws to the caller because there is no catch here.
            RsMoveInstruction moveInstruction = (instruction.Parent as RsPathProcedure).Instructions
                .TakeWhile
                (
                    inst => inst != null && inst != instruction
                ).Reverse()
                .OfType<RsMoveInstruction>()
                .Where
                (
                    movInst => movInst != null
                )
                .FirstOrDefault();
            return moveInstruction;
        }

        internal static NodePaintL GetNextPaintNode(PaintInstructionNode setbrushNode)
        {
            try
            {
                NodePaintL nextPaintNode;
                // Only the node's Type is checked; the search begins at the setbrush node's
                // NextNode among its siblings.
                if (setbrushNode != null && setbrushNode.Type == InstructionType.SetBrush)
                {
                    // SkipWhile moves to the sibling that follows the setbrush node, and OfType
                    // then takes the first NodePaintL from there on. For siblings [SetBrush,
                    // Action, PaintL1, PaintL2], the result is PaintL1. When the setbrush node is
                    // the last child, NextNode is null, no sibling matches, and the result is
                    // null.
                    nextPaintNode =
                    setbrushNode.Parent.Nodes.Cast<TreeNode>().
                    SkipWhile(treeNode => treeNode != setbrushNode.NextNode)
                   .OfType<NodePaintL>().FirstOrDefault();
                    return nextPaintNode;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
                return null;
            }
        }

        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///Gets the slope from two points.
        /// </summary>
        /// <param name="startXPoint">The start X point.</param>
        /// <param name="startYPoint">The start Y point.</param>
        /// <param name="startZPoint">The start Z point.</param>
        /// <param name="endXPoint">The end X point.</param>
        /// <param name="endYPoint">The end Y point.</param>
        /// <param name="endZPoint">The end Z point.</param>
        /// <returns></returns>
        public static double GetSlopeFromTwoPoints(double startXPoint, double startYPoint, double startZPoint, double endXPoint, double endYPoint, double endZPoint)
        {
            // The Z coordinates are ignored, and the value is the change in X divided by the
            // change in Y. From (0, 0) to (4, 2) the slope is 4 / 2 = 2. When both Y values are
            // equal, double division gives infinity, or NaN when X is also unchanged, and does not
            // throw.
            double slope;

            // Change in X over change in Y is taken for calculation

            slope = (endXPoint - startXPoint) / (endYPoint - startYPoint);

            return slope;
        }

        /// <summary>
        /// The controller short name comes from PaintAddin.myVc for the task's controller and is
        /// then used to look up the station's controller by name. The active task changes only when
        /// that name differs from the string of the active task's parent.
        /// </summary>
        internal static void SyncValidActiveTask(LgTask task)
        {
            try
            {
                Station station = Project.ActiveProject as Station;
                String taskShortName = String.Empty;
                RsIrc5Controller virtualController = null;
                // A null task returns at once, leaving the station's active task unchanged.
                if (task != null)
                {
                    taskShortName = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(task.Task.Parent as RsIrc5Controller).ShortName;
                    station.Irc5Controllers.TryGetIrc5Controller(taskShortName, out virtualController);
                }
                else return;





                if (taskShortName != station.ActiveTask.Parent.ToString())
                {
                    // The first task of the matched controller becomes active, and the active
                    // procedure is then highlighted. If TryGetIrc5Controller found nothing,
                    // virtualController is null and the resulting exception is logged.
                    station.ActiveTask = virtualController.Tasks[0];
                    HightlightActiveProcedure();
                }
            }
            catch (Exception exp)
            {
                PaintAddin.ErrorLog(exp);
            }

        }
        public static void RotateAroundX(RsTarget target, double angle)
        {
            if (target != null)
            {
                // The angle is given in degrees; the pivot is the target's own origin, so only its
                // orientation changes and its position stays fixed.
                double radAngle = Globals.DegToRad(angle);
                Vector3 PositionVector;
                Vector3 axis;


                PositionVector = new Vector3(target.Transform.GlobalMatrix.Translation.x, target.Transform.GlobalMatrix.Translation.y, target.Transform.GlobalMatrix.Translation.z);
                // The rotation axis is the target's own X direction in global coordinates, taken
                // from the global matrix's x column.
                axis = new Vector3(target.Transform.GlobalMatrix.x.x, target.Transform.GlobalMatrix.x.y, target.Transform.GlobalMatrix.x.z);

                Matrix4 matTemp = target.Transform.GlobalMatrix;
                matTemp.Rotate(PositionVector, axis, radAngle);
                // Assigning the matrix back is what applies the rotation to the target.
                target.Transform.GlobalMatrix = matTemp;


            }

        }
        public static void RotateAroundY(RsTarget target, double angle)
        {
            if (target != null)
            {
                double radAngle = Globals.DegToRad(angle);
                Vector3 PositionVector;
                Vector3 axis;


                PositionVector = new Vector3(target.Transform.GlobalMatrix.Translation.x, target.Transform.GlobalMatrix.Translation.y, target.Transform.GlobalMatrix.Translation.z);
                // Same as RotateAroundX, but the axis is the target's own Y direction, from the y
                // column.
                axis = new Vector3(target.Transform.GlobalMatrix.y.x, target.Transform.GlobalMatrix.y.y, target.Transform.GlobalMatrix.y.z);

                Matrix4 matTemp = target.Transform.GlobalMatrix;
                matTemp.Rotate(PositionVector, axis, radAngle);
                target.Transform.GlobalMatrix = matTemp;


            }

        }
        public static void RotateAroundZ(RsTarget target, double angle)
        {
            if (target != null)
            {
                double radAngle = Globals.DegToRad(angle);
                Vector3 PositionVector;
                Vector3 axis;


                PositionVector = new Vector3(target.Transform.GlobalMatrix.Translation.x, target.Transform.GlobalMatrix.Translation.y, target.Transform.GlobalMatrix.Translation.z);
                // Same again, with the target's own Z direction from the z column as the axis.
                axis = new Vector3(target.Transform.GlobalMatrix.z.x, target.Transform.GlobalMatrix.z.y, target.Transform.GlobalMatrix.z.z);

                Matrix4 matTemp = target.Transform.GlobalMatrix;
                matTemp.Rotate(PositionVector, axis, radAngle);
                target.Transform.GlobalMatrix = matTemp;


            }

        }

        /// <summary>
        /// Only exact, case-sensitive "X" and "Y" pick those columns; every other id, including
        /// null or lowercase, returns the z column.
        /// </summary>
        public static Vector3 GetVectorByStringID(Matrix4 mat, string axisID)
        {
            if (axisID == "X")
            {
                return new Vector3(mat.x);
            }
            else if (axisID == "Y")
            {
                return new Vector3(mat.y);
            }
            else
                return new Vector3(mat.z);

        }

        /// <summary>
        /// Builds a frame that keeps lockVec and alignVec as given and derives the third axis by a
        /// cross product ordered for right-handedness: X × Y = Z, Z × X = Y, Y × Z = X. For
        /// example, lock X = (1, 0, 0) and align Y = (0, 1, 0) give third (0, 0, 1). Only the third
        /// axis is normalized, so the frame is orthonormal only when the inputs are unit length and
        /// perpendicular. A lockAxis other than "X", "Y" or "Z" returns the identity matrix without
        /// the translation.
        /// </summary>
        public static Matrix4 CreateRightHandedMatrixFromTwoAxis(Vector3 lockVec, Vector3 alignVec, Vector4 translation, string lockAxis, string alignAxis)
        {
            Matrix4 mat = Matrix4.Identity;

            if (lockAxis == "X")
            {
                if (alignAxis == "Y")
                {
                    Vector3 thirdVec = lockVec.Cross(alignVec);
                    thirdVec.Normalize();
                    mat = new Matrix4(new Vector4(lockVec, 0), new Vector4(alignVec, 0), new Vector4(thirdVec, 0), translation);
                }
                else // Align vector is Z
                {
                    // Any alignAxis other than "Y" lands here and goes into the z column,
                    // including the same axis as the lock.
                    Vector3 thirdVec = alignVec.Cross(lockVec);
                    thirdVec.Normalize();
                    mat = new Matrix4(new Vector4(lockVec, 0), new Vector4(thirdVec, 0), new Vector4(alignVec, 0), translation);
                }
            }
            else if (lockAxis == "Y")
            {
                if (alignAxis == "X")
                {
                    // Computes X × Y with X taken from alignVec; swapping the operands would flip
                    // the third axis and give a left-handed frame.
                    Vector3 thirdVec = alignVec.Cross(lockVec);
                    thirdVec.Normalize();
                    mat = new Matrix4(new Vector4(alignVec, 0), new Vector4(lockVec, 0), new Vector4(thirdVec, 0), translation);
                }
                else
                {
                    Vector3 thirdVec = lockVec.Cross(alignVec);
                    thirdVec.Normalize();
                    mat = new Matrix4(new Vector4(thirdVec, 0), new Vector4(lockVec, 0), new Vector4(alignVec, 0), translation);
                }
            }
            else if (lockAxis == "Z")
            {
                if (alignAxis == "X")
                {
                    // Computes Z × X with Z taken from lockVec, which yields the Y column.
                    Vector3 thirdVec = lockVec.Cross(alignVec);
                    thirdVec.Normalize();
                    mat = new Matrix4(new Vector4(alignVec, 0), new Vector4(thirdVec, 0), new Vector4(lockVec, 0), translation);
                }
                else
                {
                    Vector3 thirdVec = alignVec.Cross(lockVec);
                    thirdVec.Normalize();
                    mat = new Matrix4(new Vector4(thirdVec, 0), new Vector4(alignVec, 0), new Vector4(lockVec, 0), translation);
                }
            }
            return mat;
        }

        public static void SetVisibility(IList<TreeNode> paintStrokeNod, Boolean visible, LgTask currentTask)
        {
            String unDoName = "";
            // The undo step opened here is always closed once, either in the catch or in the
            // finally below.
            PaintAddin.UndoStepStart(unDoName, false);
            try
            {
                RsTarget target1 = new RsTarget(new RsWorkObject(), new RsRobTarget());
                
                // A null currentTask leaves the active task unchanged here, but the next line then
                // throws and the catch below logs it.
                SyncValidActiveTask(currentTask);

                String taskShortName = currentTask.Task.Parent.ToString();
                List<PaintInstructionNode> selectedIncAidNodList = new List<PaintInstructionNode>();

                // The selection is accepted only when every item is a PaintInstructionNode, or
                // else when every item is a NodeStroke, whose child instruction nodes are
                // flattened; a mixed selection returns early.
                if (paintStrokeNod.OfType<PaintInstructionNode>().Count() == paintStrokeNod.Count)
                {
                    paintStrokeNod.OfType<PaintInstructionNode>().ToList();

                }
                else if (paintStrokeNod.OfType<NodeStroke>().Count() == paintStrokeNod.Count)
                {
                    paintStrokeNod.OfType<NodeStroke>().SelectMany(inst => inst.Nodes.OfType<PaintInstructionNode>()
                        , (inst, inst1) => new { inst, inst1 }).Select(instinst1 => instinst1.inst1).ToList();

                }
            else
            return;


            
        }
        catch (Exception ex)
            {
                // Setting unDoName to null after closing the step stops the finally block from
                // ending the same undo step a second time.
                if (unDoName != null) { PaintAddin.UndoStepEnd(); unDoName = null; }
            PaintAddin.ErrorLog(ex);
            }
        finally
            {
                // This also closes the undo step on normal exits, including the early return for a
                // mixed selection.
                if (unDoName != null) { PaintAddin.UndoStepEnd(); unDoName = null; }
            }

}

}
}
