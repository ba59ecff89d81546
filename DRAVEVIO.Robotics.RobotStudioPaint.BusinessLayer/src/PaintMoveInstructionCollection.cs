using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Collection of paint move instructions
    /// </summary>
    public class PaintMoveInstructionCollection : BaseObjectCollection<PaintMoveInstruction>
    {
        #region constructor
        public PaintMoveInstructionCollection()
        {
        }
        #endregion

        #region public members
        /// <summary>
        /// gets or sets paint move instruction
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PaintMoveInstruction this[string id]
        {
            // Returns null both when no element has this id and when the element found is not a
            // PaintMoveInstruction.
            get { return GetBaseObjectByID(id) as PaintMoveInstruction; }
        }

        /// <summary>
        /// flips move instruction by 180 degree
        /// </summary>
        public void Flip180()
        {
            foreach (PaintMoveInstruction instruction in this)
            {
                instruction.Flip180();
            }
        }
        /// <summary>
        /// rotates move instruction in clock wise direction
        /// </summary>
        public void RotateClockwise()
        {
            foreach (PaintMoveInstruction instruction in this)
            {
                instruction.RotateClockwise();
            }
        }
        /// <summary>
        /// rotates move instruction in counter clock wise direction
        /// </summary>
        public void RotateCounterClockwise()
        {
            foreach (PaintMoveInstruction instruction in this)
            {
                instruction.RotateCounterClockwise();
            }
        }
        /// <summary>
        /// Deletes  target associated with instruction
        /// </summary>
        public void DeleteTargets()
        {
            foreach (PaintMoveInstruction instruction in this)
            {
                instruction.DeleteTarget();
            }
        }
        #endregion
    }
}
