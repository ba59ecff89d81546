/*
 * Wraps a station action instruction, a SetBrush-style event placed between two PaintL moves, and
 * reads and writes its arguments: brush at index 0, X/Y/Z offsets at 1–3, applicator at 4,
 * conditional parameter at 5. The geometric methods fetch the neighbouring PaintL moves through
 * Helper and take their target translations. GetTargetVectors and GetTargets scale these by 1000,
 * and CalculateEventPosition uses the global translation unscaled. From these it interpolates the
 * event's 3D position along the segment, or decides which instruction a new SetBrush should
 * follow. ModifyEvent writes new argument values and then runs ValidateEvent, which stores its
 * result in the shared m_errorCode field so later calls can read it through ErrorCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.Windows;


namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
   /// <summary>
   /// Holds no geometry of its own: every position is recomputed from the wrapped instruction and
   /// its neighbouring PaintL moves on each call, so results follow any edit made to the station.
   /// </summary>
   public class PaintActionInstruction : PaintProjectObject
   {
      #region Private String Literals

      
      private const string MSG_MAJOR_AXIS_OUTOFREACH = "MSG_MAJOR_AXIS_OUTOFREACH";
      private const string MSG_MAJOR_AXIS_REACHABLE = "MSG_MAJOR_AXIS_REACHABLE";
      private const string MSG_VALID = "MSG_VALID";

      #endregion Private String Literals
      #region Private Declaration

      /// <summary>
      /// Starts as MSG_VALID and is overwritten by ValidateTrigPosition or the ErrorCode setter;
      /// ValidateEvent returns it unchanged when the event has no PaintL move on both sides, so the
      /// last stored result is what callers then see.
      /// </summary>
      private ErrorCodes m_errorCode = ErrorCodes.MSG_VALID;

      #endregion Private Declaration

      #region Get Set

      /// <summary>
      /// The "as" cast yields null when the wrapped project object is not an RsActionInstruction,
      /// and every member below that dereferences it then fails, so this wrapper relies on being
      /// built around an action instruction.
      /// </summary>
      public RsActionInstruction ActionInstruction
      {
         get
         {
            return this.ProjectObject as RsActionInstruction;
         }
      }

      /// <summary>
      /// Identity comes from the station object, so two wrappers around the same instruction report
      /// the same ID.
      /// </summary>
      public override string ID
      {
         get
         {
            return this.ActionInstruction.UniqueId;
         }
      }

      public override string Name
      {
         get
         {
            return this.ActionInstruction.DisplayName;
         }
      }

      /// <summary>
      /// Set only by the constructors; the single-argument constructor leaves it as
      /// ActionInstructionType.Other.
      /// </summary>
      public ActionInstructionType Type
      {
         get;
         set;
      }

      /// <summary>
      /// Overrides the base error code with the value held in m_errorCode, so ValidateEvent and
      /// this property share one state.
      /// </summary>
      public override ErrorCodes ErrorCode
      {
         get
         {
            return this.m_errorCode;
         }
         set
         {
            this.m_errorCode = value;
         }
      }

      /// <summary>
      /// True only for an instruction that sits at least two levels deep (it has a parent and a
      /// grandparent) and carries no arguments at all; any argument, or a missing ancestor, gives
      /// false.
      /// </summary>
      public bool IsPathProcedureCall
      {
         get
         {
            // Checked first so the argument count is never read for an instruction that is not
            // nested inside a procedure.
            if (this.ActionInstruction.Parent == null || this.ActionInstruction.Parent.Parent == null)
               return false;

            if (this.ActionInstruction.InstructionArguments.Count == 0)
               return true;
            else
               return false;
         }
      }

      /// <summary>
      /// Recomputed on every read through CalculateEventPosition, so it returns Matrix4.Identity
      /// whenever the position cannot be resolved.
      /// </summary>
      public Matrix4 EventPosition
      {
         get
         {
            return this.CalculateEventPosition(this.ActionInstruction);
         }
      }

      #endregion Get Set
      /// <summary>
      /// Null when the single-argument constructor is used; only the three-argument constructor
      /// sets the owning path.
      /// </summary>
      private PaintPath m_path;

      #region Constructor
      /// <summary>
      /// Binds the instruction to a known event type and its owning path.
      /// </summary>
      public PaintActionInstruction(RsActionInstruction ins, ActionInstructionType type, PaintPath path)
         : base(ins)
      {
         this.Type = type;
         this.m_path = path;
      }

      /// <summary>
      /// Used for temporary wrappers, as in GetPrevRsInstructionBasedonMajorAxis, where only the
      /// arguments are read and no path is needed.
      /// </summary>
      public PaintActionInstruction(RsActionInstruction ins)
         : base(ins)
      {
         this.Type = ActionInstructionType.Other;
      }


      #endregion Constructor

      /// <summary>
      /// Returns whatever path was passed in; it is not looked up from the instruction.
      /// </summary>
      public PaintPath Path
      {
         get
         {
            return this.m_path;
         }
      }

      /// <summary>
      /// Argument 0 holds the brush number; an absent or empty argument gives string.Empty rather
      /// than null, so callers can compare the result directly.
      /// </summary>
      public string GetBrushNumber()
      {
         RsInstructionArgument brushNumber = this.GetInstructionArgument(0);

         if (brushNumber != null && brushNumber.Value.Length > 0 && brushNumber.Value != string.Empty)
         {
            return brushNumber.Value;
         }
         return string.Empty;
      }

      /// <summary>
      /// Starts from the display name and appends at most one reason on a new line; the flags are
      /// tested in the order outside path, inside zone, unfit axis, and only the first one set is
      /// reported even if several are present.
      /// </summary>
      public string GetTrigValidtityMessage()
      {

         string errMsg = this.ActionInstruction.DisplayName;
         TrigValidity trigValidity = this.ActionInstruction.TrigValidity;
         // HasFlag tests one bit of the TrigValidity flags, so a value combining several flags
         // still matches here.
         if (trigValidity.HasFlag(TrigValidity.TrigPlaneOutsidePath))
         {
            errMsg = errMsg + Environment.NewLine + "TrigPlaneOutsidePath";
         
         }
         else if (trigValidity.HasFlag(TrigValidity.TrigPlaneInsideZone))
         {
            errMsg = errMsg + Environment.NewLine + "TrigPlaneInsideZone";

         }
         else if (trigValidity.HasFlag(TrigValidity.TrigPlaneUnfitAxis))
         {
            errMsg = errMsg + Environment.NewLine + "TrigPlaneUnfitAxis";
         }

         return errMsg;

      }

      /// <summary>
      /// Argument 4 holds the applicator; UpdateInstructionArguments writes an empty string there
      /// for "All Applicators", so an empty result from this getter stands for that choice.
      /// </summary>
      public string GetApplicatorNumber()
      {
         RsInstructionArgument appNumber = this.GetInstructionArgument(4);

         if (appNumber != null && appNumber.Value.Length > 0 && appNumber.Value != string.Empty)
         {
            return appNumber.Value;
         }
         return string.Empty;
      }

      /// <summary>
      /// The major axis is read from the arguments, not from the geometry: the first of arguments
      /// 1, 2, 3 that exists, is enabled and is non-empty decides X, Y or Z in that order.
      /// </summary>
      public Axis GetMajorAxis()
      {

         RsInstructionArgument xaxis = this.GetInstructionArgument(1);
         RsInstructionArgument yaxis = this.GetInstructionArgument(2);
         RsInstructionArgument zaxis = this.GetInstructionArgument(3);

         // X wins whenever its argument is enabled and filled in, even if Y or Z are also filled
         // in.
         if (xaxis != null && xaxis.Enabled && xaxis.Value != string.Empty)
            return Axis.X;
         if (yaxis != null && yaxis.Enabled && yaxis.Value != string.Empty)
            return Axis.Y;
         if (zaxis != null && zaxis.Enabled && zaxis.Value != string.Empty)
            return Axis.Z;

         // Axis.None when the instruction has fewer than two arguments or none of the three axis
         // arguments is enabled and filled in.
         return Axis.None;        
      }

      /// <summary>
      /// Applies the same X, Y, Z priority as GetMajorAxis, so both methods always refer to the
      /// same argument; the text is parsed as an invariant-culture number and divided by 1000, for
      /// example "250" gives 0.25.
      /// </summary>
      public double GetMajorAxisValue()
      {
         RsInstructionArgument xaxis = this.GetInstructionArgument(1);
         RsInstructionArgument yaxis = this.GetInstructionArgument(2);
         RsInstructionArgument zaxis = this.GetInstructionArgument(3);

         // double.Parse throws a FormatException for non-numeric text, and nothing here catches
         // it, so a malformed offset reaches the caller.
         if (xaxis != null && xaxis.Enabled && xaxis.Value != string.Empty)
            return double.Parse(xaxis.Value, CultureInfo.InvariantCulture) / 1000;
         if (yaxis != null && yaxis.Enabled && yaxis.Value != string.Empty)
            return double.Parse(yaxis.Value, CultureInfo.InvariantCulture) / 1000;
         if (zaxis != null && zaxis.Enabled && zaxis.Value != string.Empty)
            return double.Parse(zaxis.Value, CultureInfo.InvariantCulture) / 1000;
         // Zero is returned both for a missing axis and for a real offset of zero; call
         // GetMajorAxis to tell them apart.
         return 0;
      }

      /// <summary>
      /// Argument 5 exists only on six-argument instructions; shorter ones make
      /// GetInstructionArgument return null and this returns string.Empty.
      /// </summary>
      public string GetConditionalParameter()
      {
         RsInstructionArgument conditionalParam = this.GetInstructionArgument(5);

         if (conditionalParam != null && conditionalParam.Value.Length > 0 && conditionalParam.Value != string.Empty)
         {
            return conditionalParam.Value;
         }
         return string.Empty;
      }

      /// <summary>
      /// Returns null instead of throwing when the index is at or beyond the argument count, which
      /// lets the getters above treat missing trailing arguments as empty.
      /// </summary>
      public RsInstructionArgument GetInstructionArgument(int argumentIndex)
      {
         RsInstructionArgument instructionArgument = null;
         // The bound check covers only the upper end of the range; the index is used as given.
         if (this.ActionInstruction.InstructionArguments.Count > argumentIndex)
         {
            instructionArgument = this.ActionInstruction.InstructionArguments[argumentIndex];
         }
         return instructionArgument;
      }

      /// <summary>
      /// Same lookup as the integer overload, with the SetBrushArgument enum value cast to its
      /// underlying integer as the position.
      /// </summary>
      public RsInstructionArgument GetInstructionArgument(SetBrushArgument argument)
      {
         int argumentIndex = (int)argument;
         RsInstructionArgument instructionArgument = null;
         if (this.ActionInstruction.InstructionArguments.Count > argumentIndex)
         {
            instructionArgument = this.ActionInstruction.InstructionArguments[argumentIndex];
         }
         return instructionArgument;
      }

      /// <summary>
      /// Calculates the slope value
      /// </summary>
      /// <param name="coordinateValue"></param>
      /// <param name="axisCoordinateValueCurrent"></param>
      /// <param name="axisCoordinateValueNext"></param>
      /// <returns></returns>
      private double CalculateSlope(double coordinateValue, double axisCoordinateValueCurrent, double axisCoordinateValueNext)
      {
         // Returns how far coordinateValue lies along the segment as a fraction: current 0.1, next
         // 0.5, value 0.3 gives 0.2 / 0.4 = 0.5; values outside the segment give fractions below 0
         // or above 1, and equal ends divide by zero, which for doubles yields infinity or NaN
         // rather than an exception.
         double slope;
         slope = (coordinateValue - axisCoordinateValueCurrent) / (axisCoordinateValueNext - axisCoordinateValueCurrent);
         return slope;
      }

      /// <summary>
      /// Gets the event position
      /// </summary>
      /// <param name="currentVector"></param>
      /// <param name="nextVector"></param>
      /// <param name="axisPosition"></param>
      /// <param name="slope"></param>
      /// <param name="axis"></param>
      /// <returns></returns>
      private Vector3 GetEventPosition(Vector3 currentVector, Vector3 nextVector, double axisPosition, double slope, Axis axis)
      {
         // Stays the default-constructed vector when axis is Axis.None, because none of the
         // branches below runs.
         Vector3 currentPosition=new Vector3();

         // The major-axis coordinate is taken as given and the other two are interpolated linearly
         // with the same fraction; for example slope 0.5 between y 0 and y 2 gives y 1.
         if (axis == Axis.X)
         {
            double coordinateY = currentVector.y + slope * (nextVector.y - currentVector.y);
            double coordinateZ = currentVector.z + slope * (nextVector.z - currentVector.z);
            currentPosition = new Vector3(axisPosition, coordinateY, coordinateZ);
         }
         else if (axis == Axis.Y)
         {
            double coordinateX = currentVector.x + slope * (nextVector.x - currentVector.x);
            double coordinateZ = currentVector.z + slope * (nextVector.z - currentVector.z);
            currentPosition = new Vector3(coordinateX, axisPosition, coordinateZ);
         }
         else if (axis == Axis.Z)
         {
            double coordinateX = currentVector.x + slope * (nextVector.x - currentVector.x);
            double coordinateY = currentVector.y + slope * (nextVector.y - currentVector.y);
            currentPosition = new Vector3(coordinateX, coordinateY, axisPosition);
         }
         return currentPosition;

      }

      /// <summary>
      /// Returns the two values of the chosen axis from vectorArr[0] and vectorArr[1] sorted as
      /// {min, max}, so callers get an ordered range whichever way the path runs.
      /// </summary>
      public double[] GetOffsetLimits(Axis axis, Vector3[] vectorArr)
      {
         // Both limits stay 0 for Axis.None, and also when the array is too short, because the
         // resulting exception is logged and the untouched array is returned.
         double[] dOffsetLimits = new double[2];

         try
         {
            if (axis == Axis.X)
            {
               if (vectorArr[1].x < vectorArr[0].x)
               {
                  dOffsetLimits[0] = vectorArr[1].x;
                  dOffsetLimits[1] = vectorArr[0].x;
               }
               else
               {
                  dOffsetLimits[0] = vectorArr[0].x;
                  dOffsetLimits[1] = vectorArr[1].x;
               }

            }
            else if (axis == Axis.Y)
            {
               if (vectorArr[1].y < vectorArr[0].y)
               {
                  dOffsetLimits[0] = vectorArr[1].y;
                  dOffsetLimits[1] = vectorArr[0].y;
               }
               else
               {
                  dOffsetLimits[0] = vectorArr[0].y;
                  dOffsetLimits[1] = vectorArr[1].y;
               }

            }
            else if (axis == Axis.Z)
            {
               if (vectorArr[1].z < vectorArr[0].z)
               {
                  dOffsetLimits[0] = vectorArr[1].z;
                  dOffsetLimits[1] = vectorArr[0].z;
               }
               else
               {
                  dOffsetLimits[0] = vectorArr[0].z;
                  dOffsetLimits[1] = vectorArr[1].z;
               }
            }
         }
         catch (Exception ex)
         {
            Helper.ErrorLog(ex);
         }
         return dOffsetLimits;
      }

      /// <summary>
      /// Moves along the line from vecPoint2 through vecPoint1 to a point doubOffset beyond
      /// vecPoint1: with point1 (0,0,0), point2 (10,0,0) and offset 2, the length is 12 and x = 10
      /// − 10·12/10 = −2; a negative offset stops short of vecPoint1 instead.
      /// </summary>
      public static Vector3 CalOffsetAxis(Vector3 vecPoint1, Vector3 vecPoint2, double doubOffset)
      {
         try
         {
            double doubDistanceBetweenPoint = vecPoint1.Distance(vecPoint2);

            // Coincident points give no direction to follow, so vecPoint2 is returned unchanged
            // rather than dividing by zero.
            if (doubDistanceBetweenPoint != 0)
            {
               // Total distance measured from vecPoint2 to the result, used below to scale each
               // coordinate difference.
               double doubLength = doubDistanceBetweenPoint + doubOffset;

               double doubDiffPoint1 = CalDistBw2Point(vecPoint1.x, vecPoint2.x);
               // Each coordinate is scaled the same way, so the result stays on the line through
               // both points.
               double doubx = (vecPoint2.x - ((doubDiffPoint1 * doubLength) / doubDistanceBetweenPoint));


               double doubDiffPoint2 = CalDistBw2Point(vecPoint1.y, vecPoint2.y);
               double douby = (vecPoint2.y - ((doubDiffPoint2 * doubLength) / doubDistanceBetweenPoint));

               double doubDiffPoint3 = CalDistBw2Point(vecPoint1.z, vecPoint2.z);
               double doubz = (vecPoint2.z - ((doubDiffPoint3 * doubLength) / doubDistanceBetweenPoint));

               return new Vector3(doubx, douby, doubz);
            }
            return vecPoint2;
         }
         catch (Exception ex)
         {
            // On any exception the error is logged and the zero vector is returned, which callers
            // cannot tell apart from a real point at the origin.
            Helper.ErrorLog(ex);
            return Vector3.ZeroVector;
         }
      }

      /// <summary>
      /// Order matters: the arguments are written first so that ValidateEvent reads the new offset
      /// through GetMajorAxis and GetMajorAxisValue; the returned code is also stored in
      /// m_errorCode.
      /// </summary>
      public ErrorCodes ModifyEvent(double offsetValue, bool axisCheckedState, string brush, string conditionalParameter, string applicatorNumber, Axis axis)
      {
         this.UpdateInstructionArguments(offsetValue, brush, conditionalParameter, applicatorNumber, axis);
         return this.ValidateEvent();
      }

      /// <summary>
      /// Derives the axis from geometry, the largest coordinate change between the PaintL moves
      /// before and after the given instruction, unlike GetMajorAxis, which reads the arguments.
      /// </summary>
      public Axis GetComputedMajorAxis(RsInstruction rssetbrush)
      {
         Axis axis = Axis.None;

         // Without a PaintL move on both sides there is no segment to measure, and Axis.None is
         // returned.
         if (Helper.IsPrevMoveInstructionPaintL(rssetbrush) && Helper.IsNextMoveInstructionPaintL(rssetbrush))
         {
            RsInstruction rsPaintTargetInstructionPrev = Helper.GetPrevPaintLInstruction(rssetbrush);
            RsInstruction rsPaintTargetInstructionLateral = Helper.GetNextPaintLInstruction(rssetbrush);


            if (rsPaintTargetInstructionPrev != null && rsPaintTargetInstructionLateral != null)
            {
               RsMoveInstruction movePrev = (RsMoveInstruction)rsPaintTargetInstructionPrev;
               RsMoveInstruction moveLat = (RsMoveInstruction)rsPaintTargetInstructionLateral;


               RsTarget targetMovePrev = Helper.GetTargetFromInstruction(movePrev);
               RsTarget targetMoveLat = Helper.GetTargetFromInstruction(moveLat);

               if (targetMovePrev != null && targetMoveLat != null)
               {
                  // Translations are multiplied by 1000, the same scaling GetTargetVectors uses,
                  // so the compared differences are in the same units as the other scaled vectors
                  // here.
                  Vector3 prevPoint = new Vector3(1000 * targetMovePrev.Transform.Translation.x, 1000 * targetMovePrev.Transform.Translation.y, 1000 * targetMovePrev.Transform.Translation.z);
                  Vector3 nextPoint = new Vector3(1000 * targetMoveLat.Transform.Translation.x, 1000 * targetMoveLat.Transform.Translation.y, 1000 * targetMoveLat.Transform.Translation.z);

                  // Ties between the largest coordinate changes give Axis.None through GetAxis.
                  axis = this.ComputeMajorAxis(prevPoint, nextPoint);
               }
            }
         }

         return axis;
      }

      /// <summary>
      /// To validate event dragged by user whether it is in range or not
      /// </summary>
      /// <returns></returns>
      public ErrorCodes ValidateEvent()
      {
         // These are placeholders only; ValidateTrigPosition recomputes both limits from the
         // target coordinates and zone values.
         double zoneMinLimit = 0;
         double zoneMaxLimit = 0;

         RsInstruction ins = this.ActionInstruction;


         // An event without PaintL moves on both sides skips validation and keeps whatever code
         // was stored before.
         if (ins != null && (Helper.IsPrevMoveInstructionPaintL(ins) && Helper.IsNextMoveInstructionPaintL(ins)))
         {
            RsInstruction rsPaintTargetInstructionPrev = Helper.GetPrevPaintLInstruction(ins);
            RsInstruction rsPaintTargetInstructionLateral = Helper.GetNextPaintLInstruction(ins);

            if (rsPaintTargetInstructionPrev != null && rsPaintTargetInstructionLateral != null)
            {
               RsMoveInstruction movePrev = (RsMoveInstruction)rsPaintTargetInstructionPrev;
               RsMoveInstruction moveLat = (RsMoveInstruction)rsPaintTargetInstructionLateral;

               PaintMoveInstruction paintMovePrevInst = new PaintMoveInstruction(movePrev);
               PaintMoveInstruction paintMoveLatInst = new PaintMoveInstruction(moveLat);

               //get the target vectors from the prev and next move instructions
               Vector3[] targetVectors = this.GetTargetVectors(movePrev, moveLat);
               // The axis comes from the event's own arguments, so validation checks the offset
               // along the axis the user chose; Axis.None makes both coordinates below 0, which
               // ValidateTrigPosition treats as equal and reports as MSG_VALID.
               Axis majorAxis = GetMajorAxis();
               //multiplication with 1000 because most of the transforms are calculated in meters
               double majorAxisValue = GetMajorAxisValue() * 1000;
               // Both start at 0 and are replaced with the chosen coordinate of the scaled
               // previous and next targets.
               double axisPreviousValue = 0;
               double axisNextValue = 0;

               // Keeps the target coordinates in path order, so each zone stays paired with its
               // own end in ValidateTrigPosition.
               axisPreviousValue = GetAxisCoordinate(majorAxis, targetVectors[0]);
               axisNextValue = GetAxisCoordinate(majorAxis, targetVectors[1]);

               this.ComputeMajorAxis(targetVectors[0], targetVectors[1]);

               // Each neighbour's zone name is turned into a number by PaintMoveInstruction,
               // giving the zone value around that target along the axis.
               double zonePrevValue = paintMovePrevInst.GetNumericzoneValue(paintMovePrevInst.ZoneName);
               double zoneNextValue = paintMoveLatInst.GetNumericzoneValue(paintMoveLatInst.ZoneName);

               // GetMajorAxisValue divided the argument by 1000 and the line above multiplied it
               // back, so majorAxisValue equals the raw argument number, compared against target
               // coordinates scaled by 1000.
               return this.ValidateTrigPosition(zoneMinLimit, zoneMaxLimit, majorAxisValue, axisPreviousValue, axisNextValue, zonePrevValue, zoneNextValue);
            }

         }
         return this.m_errorCode;
      }

      /// <summary>
      /// Returns {previous, next} translations multiplied by 1000; a target that cannot be resolved
      /// leaves its slot as the default-constructed vector instead of null, so the array always has
      /// two entries.
      /// </summary>
      public Vector3[] GetTargetVectors(RsMoveInstruction movePrev, RsMoveInstruction moveLat)
      {
         RsTarget targetMovePrev = Helper.GetTargetFromInstruction(movePrev);
         RsTarget targetMoveLat = Helper.GetTargetFromInstruction(moveLat);

         Vector3 vecPrevMove = new Vector3();
         Vector3 vecLatMove = new Vector3();
         // Each target is checked on its own, so one missing target does not discard the other.
         if (targetMovePrev != null)
         {
            vecPrevMove = new Vector3(1000 * targetMovePrev.Transform.Translation.x, 1000 * targetMovePrev.Transform.Translation.y, 1000 * targetMovePrev.Transform.Translation.z);
         }
         if (targetMoveLat != null)
         {
            vecLatMove = new Vector3(1000 * targetMoveLat.Transform.Translation.x, 1000 * targetMoveLat.Transform.Translation.y, 1000 * targetMoveLat.Transform.Translation.z);
         }

         return new Vector3[] { vecPrevMove, vecLatMove };
      }

      /// <summary>
      /// POSITIVE when the coordinate on the given axis grows from the previous to the current
      /// target; equal coordinates give NEGATIVE, and Axis.None leaves the default POSITIVE.
      /// </summary>
      public DirectionSequence SetDirectionSequence(Axis majorAxis, Vector3 prevTargetVector, Vector3 currenttargetVector)
      {
         DirectionSequence directionSequence = DirectionSequence.POSITIVE;
         if (majorAxis == Axis.X)
         {
            // The comparison is strict: equal x values fall to NEGATIVE.
            directionSequence = prevTargetVector.x < currenttargetVector.x ? DirectionSequence.POSITIVE : DirectionSequence.NEGATIVE;
         }
         else if (majorAxis == Axis.Y)
         {
            directionSequence = prevTargetVector.y < currenttargetVector.y ? DirectionSequence.POSITIVE : DirectionSequence.NEGATIVE;
         }
         else if (majorAxis == Axis.Z)
         {
            directionSequence = prevTargetVector.z < currenttargetVector.z ? DirectionSequence.POSITIVE : DirectionSequence.NEGATIVE;
         }

         return directionSequence;
      }

      /// <summary>
      /// To validate whether the event dragged is valid between points.
      /// </summary>
      /// <param name="zoneMinLimit"></param>
      /// <param name="zoneMaxLimit"></param>
      /// <param name="majorAxisValue"></param>
      /// <param name="axisPreviousValue"></param>
      /// <param name="axisNextValue"></param>
      /// <param name="zonePrevValue"></param>
      /// <param name="zoneNextValue"></param>
      /// <returns>The resulting error code</returns>
      private ErrorCodes ValidateTrigPosition(double zoneMinLimit, double zoneMaxLimit, double majorAxisValue, double axisPreviousValue, double axisNextValue, double zonePrevValue, double zoneNextValue)
      {

         // Builds the zone-free interval on the major axis by moving in from each end by that
         // end's zone value, toward the other end, so the arithmetic depends on the path
         // direction.
         if (axisNextValue > axisPreviousValue)
         {
            // Increasing path, for example previous 100, next 500, zones 10 and 20: max = 480, min
            // = 110.
            zoneMaxLimit = axisNextValue - zoneNextValue;
            zoneMinLimit = axisPreviousValue + zonePrevValue;

         }
         else if (axisNextValue < axisPreviousValue)
         {
            // Decreasing path, for example previous 500, next 100, zones 10 and 20: max = 120, min
            // = 490, so max is below min here.
            zoneMaxLimit = axisNextValue + zoneNextValue;
            zoneMinLimit = axisPreviousValue - zonePrevValue;
         }
         else if (axisNextValue == axisPreviousValue)
         {
            // A segment with no extent on this axis is always reported as MSG_VALID, whatever the
            // offset value.
            this.m_errorCode = ErrorCodes.MSG_VALID;
            return this.m_errorCode;
         }

         // Repeats the direction test so that each branch uses the matching comparison order.
         if (axisNextValue - axisPreviousValue > 0)
         {
            // An offset outside the segment, for example 600 with ends 100 and 500, skips the zone
            // checks and returns MSG_VALID below.
            if (majorAxisValue <= axisNextValue && majorAxisValue >= axisPreviousValue)
            {
               // With a positive interval width, an offset inside [min, max] returns MSG_NOT_VALID
               // and one inside the segment but within a zone returns MSG_OUT_OF_RANGE; for
               // example 300 with [110, 480] gives MSG_NOT_VALID and 105 gives MSG_OUT_OF_RANGE.
               if (zoneMaxLimit - zoneMinLimit > 0)
               {
                  if (majorAxisValue <= zoneMaxLimit && majorAxisValue >= zoneMinLimit)
                  {
                     this.m_errorCode = ErrorCodes.MSG_NOT_VALID;
                     return this.m_errorCode;
                  }
                  else
                  {
                     this.m_errorCode = ErrorCodes.MSG_OUT_OF_RANGE;
                     return this.m_errorCode;
                  }
               }
               else if (zoneMaxLimit - zoneMinLimit < 0)
               {
                  // Zones that overlap, so that min exceeds max, make any in-segment offset
                  // MSG_OUT_OF_RANGE.
                  this.m_errorCode = ErrorCodes.MSG_OUT_OF_RANGE;
                  return this.m_errorCode;
               }
            }
            else
            {
               this.m_errorCode = ErrorCodes.MSG_VALID;
               return this.m_errorCode;
            }
         }
         else if (axisNextValue - axisPreviousValue < 0)
         {
            // Mirror of the increasing case with comparisons flipped, since here the zone-free
            // interval runs from max (lower) to min (higher).
            if (majorAxisValue >= axisNextValue && majorAxisValue <= axisPreviousValue)
            {
               // For example ends 500 and 100 with max 120 and min 490: an offset of 300 returns
               // MSG_NOT_VALID and one of 110 returns MSG_OUT_OF_RANGE.
               if (zoneMaxLimit - zoneMinLimit < 0)
               {
                  if (majorAxisValue >= zoneMaxLimit && majorAxisValue <= zoneMinLimit)
                  {
                     this.m_errorCode = ErrorCodes.MSG_NOT_VALID;
                     return this.m_errorCode;
                  }
                  else
                  {
                     this.m_errorCode = ErrorCodes.MSG_OUT_OF_RANGE;
                     return this.m_errorCode;
                  }
               }
               else if (zoneMaxLimit - zoneMinLimit > 0)
               {
                  this.m_errorCode = ErrorCodes.MSG_OUT_OF_RANGE;
                  return this.m_errorCode;
               }
            }
            else
            {
               // An offset outside the decreasing segment skips the zone checks and returns
               // MSG_VALID.
               this.m_errorCode = ErrorCodes.MSG_VALID;
               return this.m_errorCode;
            }
         }

         // Reached when max equals min, because neither width test matches; the previously stored
         // code is then returned unchanged.
         return this.m_errorCode;
      }

      /// <summary>
      /// Updates the selected instruction with the input provided to the argument.
      /// </summary>
      /// <param name="offsetValue"></param>
      /// <param name="brush"></param>
      /// <param name="conditionalParameter"></param>
      /// <param name="applicatorNumber"></param>
      /// <param name="axis"></param>
      private void UpdateInstructionArguments(double offsetValue, string brush, string conditionalParameter, string applicatorNumber, Axis axis)
      {
         // Indexes 0 to 4 are written without a length check, so the instruction needs at least
         // five arguments; index 5 is written only when exactly six exist.
         RsInstructionArgument[] instructionArgumentList = this.ActionInstruction.InstructionArguments.ToArray();
         //update the brush number
         instructionArgumentList[0].Value = brush;

         // The offset is written only into the argument for the given axis; the other axis
         // arguments keep their values, and GetMajorAxis still picks X before Y before Z.
         if (axis == Axis.X)
         {
            instructionArgumentList[1].Value = offsetValue.ToString(CultureInfo.InvariantCulture);
         }
         else if (axis == Axis.Y)
         {
            instructionArgumentList[2].Value = offsetValue.ToString(CultureInfo.InvariantCulture);
         }
         else if (axis == Axis.Z)
         {
            instructionArgumentList[3].Value = offsetValue.ToString(CultureInfo.InvariantCulture);
         }
         // Instructions with more or fewer than six arguments keep their conditional parameter as
         // it is.
         if (instructionArgumentList.Length == 6)
         {
            //changing the cmpcon data idx instruction argument value to "" which shows value as "Default Signal" but the actual value is null
            if (conditionalParameter == "Disabled")
            {
               // The UI label "Disabled" is stored as an empty value, which is shown as the
               // default signal.
               conditionalParameter = "";
            }
            instructionArgumentList[5].Value = conditionalParameter;
         }

         //saving  applicator number in arg4 based on the selection made in the event info window

         if (applicatorNumber == "All Applicators")
         {
            // The "All Applicators" choice is stored as an empty argument, and any other text is
            // stored as given.
            instructionArgumentList[4].Value = "";
         }
         else
         {
            instructionArgumentList[4].Value = applicatorNumber;
         }
      }

      /// <summary>
      /// Calculates the distance between two points
      /// </summary>
      /// <param name="doublePoint1"></param>
      /// <param name="doublePoint2"></param>
      /// <returns></returns>
      private static double CalDistBw2Point(double doublePoint1, double doublePoint2)
      {
         // Despite its summary, this returns the signed difference (second minus first), not a
         // distance; CalOffsetAxis relies on that sign to keep the direction.
         return doublePoint2 - doublePoint1;
      }

      /// <summary>
      /// Picks one coordinate of the vector; Axis.None yields 0, which ValidateEvent then sees as
      /// equal coordinates at both ends.
      /// </summary>
      private static double GetAxisCoordinate(Axis axis, Vector3 vector)
      {
         if (axis == Axis.X)
            return vector.x;
         if (axis == Axis.Y)
            return vector.y;
         if (axis == Axis.Z)
            return vector.z;
         return 0;
      }

      /// <summary>
      /// Calculates the position of the event in the majority axis value provided by the user
      /// based on the direction of sequence 
      /// </summary>
      /// <returns></returns>
      public Matrix4 CalculateEventPosition(RsActionInstruction instruction)
      {
         // Works in the targets' global translations without the ×1000 scaling, which is why the
         // offsets below are multiplied by 0.001; every failure or unmatched case returns
         // Matrix4.Identity.
         try
         {
            // Both neighbours are fetched before the PaintL checks so the condition below can test
            // them for null.
            RsInstruction rsPaintTargetInstructionPrev = Helper.GetPrevPaintLInstruction(instruction);
            RsInstruction rsPaintTargetInstructionLateral = Helper.GetNextPaintLInstruction(instruction);
            Vector3 prevPoint = new Vector3();
            Vector3 nextPoint = new Vector3();
            //Get the point with the Transform property
            if (Helper.IsPrevMoveInstructionPaintL(instruction) && Helper.IsNextMoveInstructionPaintL(instruction) && rsPaintTargetInstructionPrev != null && rsPaintTargetInstructionLateral != null)
            {
               RsTarget targetMovePrev = Helper.GetTargetFromInstruction((RsMoveInstruction)rsPaintTargetInstructionPrev);
               RsTarget targetMoveLat = Helper.GetTargetFromInstruction((RsMoveInstruction)rsPaintTargetInstructionLateral);
               if (targetMovePrev != null && targetMoveLat != null)
               {
                  // Global translations place the event in world coordinates regardless of the
                  // targets' reference frames.
                  prevPoint = targetMovePrev.Transform.GlobalMatrix.Translation;
                  nextPoint = targetMoveLat.Transform.GlobalMatrix.Translation;

                  // The axis used for placement is the one with the largest coordinate change
                  // between the two targets, not the one set in the arguments.
                  Axis majorAxis = this.ComputeMajorAxis(prevPoint, nextPoint);

                  double slope = 0;
                  Vector3 currentPosition = new Vector3();
                  double axisPosition = 0;

                  // Only the associated SetBrush that matches the given instruction is used.
                  ArrayList arraySetbrush = Helper.GetAllAssociatedSetBrusheInstructions(rsPaintTargetInstructionLateral);
                  // The SetBrush instructions attached to the following PaintL move are searched,
                  // and only the one equal to the given instruction is used; if it is not among
                  // them, the loop ends and Identity is returned.
                  if (arraySetbrush != null && arraySetbrush.Count > 0)
                  {

                     foreach (RsInstruction instructionArgument in arraySetbrush)
                     {
                        // object.Equals compares the two references unless the type overrides
                        // Equals, in which case that override decides.
                        if (!object.Equals(instructionArgument, instruction))
                           continue;
                        double axisOffsetX, axisOffsetY, axisOffsetZ;
                        // Each filled axis argument that parses overwrites slope, so when several
                        // are set the last of X, Y, Z wins; for example prev x 0.1, next x 0.5 and
                        // "300" give 0.3 and slope 0.5.
                        if (instructionArgument.InstructionArguments[1].Value != "" && double.TryParse(instructionArgument.InstructionArguments[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out axisOffsetX))
                        {
                           //Sets the slope value
                           slope = CalculateSlope(axisOffsetX * 0.001, prevPoint.x, nextPoint.x);
                        }
                        if (instructionArgument.InstructionArguments[2].Value != "" && double.TryParse(instructionArgument.InstructionArguments[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out axisOffsetY))
                        {
                           //Sets the slope value
                           slope = CalculateSlope(axisOffsetY * 0.001, prevPoint.y, nextPoint.y);
                        }
                        if (instructionArgument.InstructionArguments[3].Value != "" && double.TryParse(instructionArgument.InstructionArguments[3].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out axisOffsetZ))
                        {
                           //Sets the slope value
                           slope = CalculateSlope(axisOffsetZ * 0.001, prevPoint.z, nextPoint.z);
                        }


                        // The slope from the argument is reapplied along the geometric major axis:
                        // slope 0.5 between x 0.1 and 0.5 gives axisPosition 0.3.
                        if (majorAxis == Axis.X)
                        {
                           //Calculates the value of the major axis and sets it as the value for axisPosition.
                           axisPosition = prevPoint.x + slope * (nextPoint.x - prevPoint.x);
                           // The first test accepts a position inside an increasing segment
                           // including both ends; the second accepts one strictly inside a
                           // decreasing segment, so on a decreasing segment a position exactly at
                           // an end falls to prevPoint.
                           if ((prevPoint.x <= axisPosition && nextPoint.x >= axisPosition) || (prevPoint.x > axisPosition && nextPoint.x < axisPosition))
                           {
                              currentPosition = this.GetEventPosition(prevPoint, nextPoint, axisPosition, slope, majorAxis);
                           }
                           else
                           {
                              // A position outside the segment is not extrapolated; the event is
                              // drawn at the previous target instead.
                              currentPosition = prevPoint;
                           }
                           return new Matrix4(currentPosition);

                        }
                        else if (majorAxis == Axis.Y)
                        {
                           //Calculates the value of the major axis and sets it as the value for axisPosition.
                           axisPosition = prevPoint.y + slope * (nextPoint.y - prevPoint.y);
                           if ((prevPoint.y <= axisPosition && nextPoint.y >= axisPosition) || (prevPoint.y > axisPosition && nextPoint.y < axisPosition))
                           {
                              currentPosition = this.GetEventPosition(prevPoint, nextPoint, axisPosition, slope, majorAxis);
                           }
                           else
                           {
                              currentPosition = prevPoint;
                           }
                           return new Matrix4(currentPosition);

                        }
                        else if (majorAxis == Axis.Z)
                        {
                           //Calculates the value of the major axis and sets it as the value for axisPosition.
                           axisPosition = prevPoint.z + slope * (nextPoint.z - prevPoint.z);
                           if ((prevPoint.z <= axisPosition && nextPoint.z >= axisPosition) || (prevPoint.z > axisPosition && nextPoint.z < axisPosition))
                           {
                              currentPosition = this.GetEventPosition(prevPoint, nextPoint, axisPosition, slope, majorAxis);
                           }
                           else
                           {
                              currentPosition = prevPoint;
                           }
                           return new Matrix4(currentPosition);
                        }


                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            Helper.ErrorLog(ex);
            // Exceptions, such as a missing argument at index 1 to 3, are logged and produce the
            // identity matrix.
            return Matrix4.Identity;
         }
         // Also reached when the instruction lacks PaintL neighbours, when a target is missing, or
         // when the geometric major axis is None.
         return Matrix4.Identity;
      }

      /// <summary>
      /// Computes the major axis between the two given points.
      /// </summary>
      /// <param name="vec3Point1"></param>
      /// <param name="vec3Point2"></param>
      /// <returns></returns>
      public Axis ComputeMajorAxis(Vector3 vec3Point1, Vector3 vec3Point2)
      {
         //Get point 1 coordinates
         double xcoordinate1 = vec3Point1.x;
         double ycoordinate1 = vec3Point1.y;
         double zcoordinate1 = vec3Point1.z;

         //get point 2 coordinates
         double xcoordinate2 = vec3Point2.x;
         double ycoordinate2 = vec3Point2.y;
         double zcoordinate2 = vec3Point2.z;


         //get the absolute value of the difference between the x coordinates
         double diffX = System.Math.Abs(xcoordinate2 - xcoordinate1);

         //get the absolute value of the difference between the y coordinates
         double diffY = System.Math.Abs(ycoordinate2 - ycoordinate1);

         //get the absolute value of the difference between the z coordinates
         double diffZ = System.Math.Abs(zcoordinate2 - zcoordinate1);

         // Only the absolute change per axis matters, so the direction of travel does not affect
         // the result.
         return GetAxis(diffX, diffY, diffZ);
      }

      /// <summary>
      /// An axis wins only when its change is strictly greater than both others; any tie for the
      /// largest, such as (5, 5, 1), returns Axis.None.
      /// </summary>
      internal static Axis GetAxis(double diffX, double diffY, double diffZ)
      {
         //find and return the major axis
         if (diffX > diffY && diffX > diffZ)
         {
            return Axis.X;
         }
         if (diffY > diffZ && diffY > diffX)
         {
            return Axis.Y;
         }
         if (diffZ > diffX && diffZ > diffY)
         {
            return Axis.Z;
         }

         return Axis.None;
      }

      /// <summary>
      /// Looks up the action description by name in the wrapped task and then returns its template
      /// with exactly the same name, or null when no template name matches.
      /// </summary>
      public RsInstructionTemplate GetRsInstructionTemplate(DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task, string instName)
      {
         PaintTask PaintTask = new PaintTask(task);

         RsActionInstructionDescription actionDesp = PaintTask.FindActionInstructionDescription(instName);

         // Template names are compared with ordinal, case-sensitive string equality.
         for (int i = 0; i < actionDesp.InstructionTemplates.Count; i++)
         {
            if (actionDesp.InstructionTemplates[i].Name == instName)
            {
               return actionDesp.InstructionTemplates[i];
            }

         }
         return null;

      }

      /// <summary>
      /// Moves the given target's robtarget into the named program module.
      /// </summary>
      private void UpdateModuleName(PaintTarget lgTarget, string programModuleName)
      {
         lgTarget.Target.RobTarget.ModuleName = programModuleName;

      }

      /// <summary>
      /// Positions the set brush instruction in its proper location based on the new Major Axis Value.
      /// </summary>
      /// <param name="newSetBrush"></param>
      /// <param name="dirSequence"></param>
      /// <param name="axis"></param>
      /// <param name="selectedInstruction"></param>
      /// <returns></returns>
      public RsInstruction GetPrevRsInstructionBasedonMajorAxis(Vector3 newSetBrush,  DirectionSequence dirSequence, Axis axis, RsInstruction selectedInstruction)
      {
         // Returns the instruction that precedes the new SetBrush position along the axis: the
         // previous PaintL move, or one of the SetBrush instructions attached to the following
         // move; any exception is logged and gives null.
         try
         {
            // Becomes true only if at least one SetBrush was collected and every collected one has
            // the given major axis; an empty collection leaves it false.
            bool allMajorAxisSame = false;
            List<RsActionInstruction> prevrsInstructionList = new List<RsActionInstruction>();
            List<string> axisList = new List<string>();
            RsInstruction rsLateralPaintLInst = null;
            RsTarget rsLateralTarget = null;
            RsInstruction rsPrevPaintLInst = null;
            RsTarget rsPrevTarget = null;

            // A selected move instruction is itself the lateral move; a selected action
            // instruction uses the next PaintL after it.
            if (selectedInstruction is DRAVEVIO.Robotics.RobotStudio.Stations.RsMoveInstruction)
            {
               rsLateralPaintLInst = selectedInstruction as DRAVEVIO.Robotics.RobotStudio.Stations.RsMoveInstruction;

            }
            else if (selectedInstruction is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
            {
               rsLateralPaintLInst = Helper.GetNextPaintLInstruction(selectedInstruction);
            }

            if (rsLateralPaintLInst != null)
            {
               // Walks backwards from the selected instruction, collecting SetBrush actions until
               // the first move instruction, so only events since the previous move are
               // considered.
               var prevInstr = Helper.GetPrevRsInstruction(selectedInstruction);

               while (prevInstr != null)
               {
                  if (prevInstr is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
                  {
                     // Action instructions whose names do not start with "SetBrush" are passed
                     // over and the walk continues.
                     if ((prevInstr as RsActionInstruction).Name.StartsWith("SetBrush"))
                     {
                        DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction rsPrevSetBrushInstr = prevInstr as DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction;
                        prevrsInstructionList.Add(rsPrevSetBrushInstr);
                     }
                  }
                  else if (prevInstr is DRAVEVIO.Robotics.RobotStudio.Stations.RsMoveInstruction)
                  {
                     break;
                  }
                  prevInstr = Helper.GetPrevRsInstruction(prevInstr);
               }

               // A temporary wrapper reads each collected instruction's major axis from its own
               // arguments.
               foreach (RsActionInstruction eachAction in prevrsInstructionList)
               {
                  if (eachAction != null)
                  {
                     PaintActionInstruction actionInstr = new PaintActionInstruction(eachAction);
                     axisList.Add(actionInstr.GetMajorAxis().ToString());
                  }
               }

            }

            // Stays null when there is no lateral move, which later sends the method down the
            // fallback that returns the previous PaintL.
            ArrayList arlistAssocSetbrush = null;
            if (rsLateralPaintLInst != null)
            {
               arlistAssocSetbrush = Helper.GetAllAssociatedSetBrusheInstructions(rsLateralPaintLInst);
               if (arlistAssocSetbrush != null)
               {
                  // Reversed in place before searching, so the helpers walk the list in the
                  // opposite order from the one Helper returns.
                  arlistAssocSetbrush.Reverse();
               }
               rsPrevPaintLInst = Helper.GetPrevPaintLInstruction(rsLateralPaintLInst);
               if (rsPrevPaintLInst != null)
               {
                  rsPrevTarget = Helper.GetTargetFromInstruction((RsMoveInstruction)rsPrevPaintLInst);
                  rsLateralTarget = Helper.GetTargetFromInstruction((RsMoveInstruction)rsLateralPaintLInst);

                  // Either target missing stops the search with null, since the comparisons need
                  // both target coordinates.
                  if (rsPrevTarget == null || rsLateralTarget == null)
                  {
                     return null;
                  }
               }
            }

            // Compared as names ignoring case, matching the strings collected in axisList.
            string tempAxis = axis.ToString();
            foreach (string axisValue in axisList)
            {
               if (!axisValue.Equals(tempAxis, StringComparison.InvariantCultureIgnoreCase))
               {
                  allMajorAxisSame = false;
                  break;
               }
               else
                  allMajorAxisSame = true;
            }

            // When the existing SetBrush events use a different axis, or there are none before the
            // selection, no ordering along the axis is attempted and the previous PaintL is
            // returned.
            if (allMajorAxisSame)
            {
               // Without attached SetBrush instructions or a previous target there is nothing to
               // order against, so the previous PaintL move is returned.
               if (arlistAssocSetbrush != null && (arlistAssocSetbrush.Count != 0 && rsPrevTarget != null))
               {
                  if (dirSequence == DirectionSequence.POSITIVE)
                  {

                     switch (axis)
                     {
                        case Axis.X:

                           RsInstruction rsInstruction1;
                           // Argument index 1 holds the X offset; if the helper finds no interval
                           // containing the value, the previous PaintL move is used instead.
                           PrevRsInstructionPositive(newSetBrush.x, arlistAssocSetbrush, rsPrevTarget.Transform.X, rsPrevPaintLInst, rsLateralTarget.Transform.X, 1, out rsInstruction1);
                           if (rsInstruction1 != null)
                           {
                              return rsInstruction1;
                           }
                           return rsPrevPaintLInst;

                        case Axis.Y:
                           RsInstruction rsInstruction2;
                           PrevRsInstructionPositive(newSetBrush.y, arlistAssocSetbrush, rsPrevTarget.Transform.Y, rsPrevPaintLInst, rsLateralTarget.Transform.Y, 2, out rsInstruction2);
                           if (rsInstruction2 != null)
                           {
                              return rsInstruction2;
                           }
                           return rsPrevPaintLInst;

                        case Axis.Z:
                           RsInstruction rsInstruction3;
                           PrevRsInstructionPositive(newSetBrush.z, arlistAssocSetbrush, rsPrevTarget.Transform.Z, rsPrevPaintLInst, rsLateralTarget.Transform.Z, 3, out rsInstruction3);
                           if (rsInstruction3 != null)
                           {
                              return rsInstruction3;
                           }
                           return rsPrevPaintLInst;
                     }
                  }
                  else if (dirSequence == DirectionSequence.NEGATIVE)
                  {

                     switch (axis)
                     {
                        case Axis.X:

                           RsInstruction rsInstruction1;
                           PrevRsInstructionNegative(newSetBrush.x, arlistAssocSetbrush, rsPrevTarget.Transform.X, rsPrevPaintLInst, rsLateralTarget.Transform.X, 1, out rsInstruction1);
                           if (rsInstruction1 != null)
                           {
                              return rsInstruction1;
                           }
                           return rsPrevPaintLInst;
                        case Axis.Y:
                           RsInstruction rsInstruction2;
                           PrevRsInstructionNegative(newSetBrush.y, arlistAssocSetbrush, rsPrevTarget.Transform.Y, rsPrevPaintLInst, rsLateralTarget.Transform.Y, 2, out rsInstruction2);
                           if (rsInstruction2 != null)
                           {
                              return rsInstruction2;
                           }
                           return rsPrevPaintLInst;
                        case Axis.Z:
                           RsInstruction rsInstruction3;
                           PrevRsInstructionNegative(newSetBrush.z, arlistAssocSetbrush, rsPrevTarget.Transform.Z, rsPrevPaintLInst, rsLateralTarget.Transform.Z, 3, out rsInstruction3);

                           if (rsInstruction3 != null)
                           {
                              return rsInstruction3;
                           }
                           return rsPrevPaintLInst;
                     }

                  }
                  // Reached for Axis.None or a direction that is neither POSITIVE nor NEGATIVE; no
                  // instruction is chosen.
                  return null;
               }
               // Also returns null when no lateral move was found, because rsPrevPaintLInst is
               // never assigned in that case.
               return rsPrevPaintLInst;
            }
            else
            {
               // The same fallback applies when the axes differ; this too is null if no previous
               // PaintL was located.
               return rsPrevPaintLInst;
            }
         }
         catch (Exception ex)
         {

            Helper.ErrorLog(ex);
         }
         // Only reached after an exception has been logged.
         return null;
      }

      /// <summary>
      /// Searches along an increasing axis for the interval holding the new value and returns,
      /// through rsInstruction, the instruction at its start, or null when no interval contains it.
      /// </summary>
      private void PrevRsInstructionPositive(double vecAxisSetBrush, System.Collections.ArrayList arrlistAssociatedSetbrush, double prevTargetTransform, RsInstruction rsPrevPaintLInst, double nextTargetTransform, int axisIndex, out RsInstruction rsInstruction)
      {
         rsInstruction = null;
         // The caller's coordinate is divided by 1000 so it can be compared with argument offsets,
         // which are also divided by 1000, and with target transform values.
         vecAxisSetBrush = vecAxisSetBrush / 1000;
         double EdgesetBrush = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[0]).InstructionArguments[axisIndex].Value, CultureInfo.InvariantCulture) / 1000;
         //check if set brush is before the first instruction
         if (prevTargetTransform <= vecAxisSetBrush && vecAxisSetBrush <= EdgesetBrush)
         {
            rsInstruction = rsPrevPaintLInst;
            return;
         }

         // Checks each adjacent pair, for example SetBrush values 0.2 and 0.35 with a new value
         // 0.3: the pair matches and the first of the two is returned.
         for (int i = 0; i < arrlistAssociatedSetbrush.Count - 1; i++)
         {
            RsInstruction instruction = arrlistAssociatedSetbrush[i] as RsInstruction;
            RsInstruction instructionNext = arrlistAssociatedSetbrush[i + 1] as RsInstruction;
            if (instruction != null && instructionNext != null)
            {
               double axisSetBrushInstrValuePrev = Convert.ToDouble(instruction.InstructionArguments[axisIndex].Value, CultureInfo.InvariantCulture) / 1000;
               double axisSetBrushInstrValueNext = Convert.ToDouble(instructionNext.InstructionArguments[axisIndex].Value, CultureInfo.InvariantCulture) / 1000;

               // Bounds are inclusive, so a value equal to a shared boundary is claimed by the
               // first interval that contains it.
               if (axisSetBrushInstrValuePrev <= vecAxisSetBrush && vecAxisSetBrush <= axisSetBrushInstrValueNext)
               {
                  rsInstruction = instruction;
                  return;
               }
            }
         }

         // Last chance: between the final SetBrush and the following target; a value beyond even
         // that leaves rsInstruction null.
         double lastsetBrushValueinSequence = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - 1]).InstructionArguments[axisIndex].Value, CultureInfo.InvariantCulture) / 1000;
         //check if set brush is between the last set brush instruction and the lateral move instruction
         //if its between, set rsInstruction to the last set brush instruction
         if (lastsetBrushValueinSequence <= vecAxisSetBrush && vecAxisSetBrush <= nextTargetTransform)
         {
            rsInstruction = (RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - 1];
         }
      }

      /// <summary>
      /// Same search as PrevRsInstructionPositive for a decreasing axis, with every comparison
      /// reversed so each interval runs from a higher to a lower value.
      /// </summary>
      private void PrevRsInstructionNegative(double vecAxisSetBrush, System.Collections.ArrayList arrlistAssociatedSetbrush, double prevTargetTransform, RsInstruction rsPrevPaintLInst, double nextTargetTransform, int axisIndex, out RsInstruction rsInstruction)
      {
         rsInstruction = null;

         vecAxisSetBrush = vecAxisSetBrush / 1000;
         double EdgesetBrush = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[0]).InstructionArguments[axisIndex].Value, CultureInfo.InvariantCulture) / 1000;

         // For example previous target 0.5, first SetBrush 0.4 and a new value 0.45: the value
         // falls before the first event and the previous PaintL move is returned.
         if (prevTargetTransform >= vecAxisSetBrush && vecAxisSetBrush >= EdgesetBrush)
         {
            rsInstruction = rsPrevPaintLInst;
            return;
         }
         for (int i = 0; i < arrlistAssociatedSetbrush.Count - 1; i++)
         {
            RsInstruction instruction = arrlistAssociatedSetbrush[i] as RsInstruction;
            RsInstruction instructionNext = arrlistAssociatedSetbrush[i + 1] as RsInstruction;
            if (instruction != null && instructionNext != null)
            {
               double axisSetBrushInstrValuePrev = Convert.ToDouble(((RsInstruction)instruction).InstructionArguments[axisIndex].Value, CultureInfo.InvariantCulture) / 1000;
               double axisSetBrushInstrValueNext = Convert.ToDouble(((RsInstruction)instructionNext).InstructionArguments[axisIndex].Value, CultureInfo.InvariantCulture) / 1000;

               // On a decreasing axis, values 0.4 and 0.2 with a new value 0.3 match this pair and
               // return the first of the two.
               if (axisSetBrushInstrValuePrev >= vecAxisSetBrush && vecAxisSetBrush >= axisSetBrushInstrValueNext)
               {
                  rsInstruction = instruction;
                  return;
               }

            }
         }

         double lastsetBrushValueinSequence = Convert.ToDouble(((RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - 1]).InstructionArguments[axisIndex].Value, CultureInfo.InvariantCulture) / 1000;

         //check if set brush is between the last set brush instruction and the lateral move instruction
         //if its between, set rsInstruction to the last set brush instruction
         if (lastsetBrushValueinSequence >= vecAxisSetBrush && vecAxisSetBrush >= nextTargetTransform)
         {
            // Chosen only when the value lies between the last SetBrush and the next target.
            rsInstruction = (RsInstruction)arrlistAssociatedSetbrush[arrlistAssociatedSetbrush.Count - 1];
         }
      }

      /// <summary>
      /// Computing a 3D position for a positon in the path of one pair of PaintL instruction according the value if corresponding axis.
      /// </summary>
      /// <param name="value"></param>
      /// <returns></returns>
      public Vector3 GetSetBrushPosition(double value)
      {
         // Stays the default-constructed vector if the targets cannot be resolved or the argument
         // axis is Axis.None.
         Vector3 position = new Vector3();

         // The targets are in the ×1000-scaled units of GetTargetVectors, so value must be given
         // in the same units.
         Vector3[] arrTarget = this.GetTargets();
         if (arrTarget != null)
         {
            // The axis comes from this instruction's arguments, not from the geometry of the
            // segment.
            Axis majorAxis = this.GetMajorAxis();

            switch (majorAxis)
            {
               case Axis.X:
                  position.x = value;
                  // Fraction along the segment on the major axis; for example targets (0,0,0) and
                  // (100,50,0) with x = 40 give slope 0.4 and y = 20; equal end coordinates divide
                  // by zero and give non-finite values.
                  double slope = (position.x - arrTarget[0].x) / (arrTarget[1].x - arrTarget[0].x);
                  position.y = (slope * (arrTarget[1].y - arrTarget[0].y)) + arrTarget[0].y;
                  position.z = (slope * (arrTarget[1].z - arrTarget[0].z)) + arrTarget[0].z;
                  break;

               case Axis.Y:
                  position.y = value;
                  slope = (position.y - arrTarget[0].y) / (arrTarget[1].y - arrTarget[0].y);
                  position.x = (slope * (arrTarget[1].x - arrTarget[0].x)) + arrTarget[0].x;
                  position.z = (slope * (arrTarget[1].z - arrTarget[0].z)) + arrTarget[0].z;
                  break;

               case Axis.Z:
                  position.z = value;
                  slope = (position.z - arrTarget[0].z) / (arrTarget[1].z - arrTarget[0].z);
                  position.x = (slope * (arrTarget[1].x - arrTarget[0].x)) + arrTarget[0].x;
                  position.y = (slope * (arrTarget[1].y - arrTarget[0].y)) + arrTarget[0].y;
                  break;
               // Axis.None sets nothing, so all three coordinates keep their default values.
               default:
                  break;
            }
         }

         return position;
      }

      /// <summary>
      /// Getting the positions of the two coresponding targets of the action instruction.
      /// </summary>
      /// <returns>An array contaning the position of the start target ([0]) and end target ([1])</returns>
      public Vector3[] GetTargets()
      {
         // Stays null unless both neighbouring moves are found, which GetSetBrushPosition checks
         // for.
         Vector3[] EventTargetVectors = null;
         try
         {
            // The direct cast throws if the previous PaintL instruction is not a move instruction;
            // the catch below then returns null.
            RsMoveInstruction movePrev = (RsMoveInstruction)Helper.GetPrevPaintLInstruction(this.ProjectObject as DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction);
            RsMoveInstruction moveLat = null;
            // An action instruction looks ahead to its next PaintL; a move instruction serves as
            // its own end target.
            if (this.ProjectObject is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
            {
               moveLat = Helper.GetNextPaintLInstruction(this.ProjectObject as DRAVEVIO.Robotics.RobotStudio.Stations.RsInstruction) as RsMoveInstruction;

            }
            else if (this.ProjectObject is DRAVEVIO.Robotics.RobotStudio.Stations.RsMoveInstruction)
            {
               moveLat = (RsMoveInstruction)this.ProjectObject;
            }
            // Either neighbour missing leaves the result null instead of a half-filled array.
            if (movePrev != null && moveLat != null)
            {
               EventTargetVectors = GetTargetVectors(movePrev, moveLat);
            }

            return EventTargetVectors;
         }
         catch (Exception ex)
         {
            // Logged and answered with the current value, which is null unless the failure came
            // after the vectors were assigned.
            Helper.ErrorLog(ex);
            return EventTargetVectors;
         }

      }
   }
}
