/*
 * Wraps a path-call or action instruction as a sequence entry whose ID is the instruction's unique
 * ID, and places that instruction into a path procedure on demand.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Paint Sequence
    /// </summary>   
    public class PaintSequence : PaintProjectObject
    {
        /// <summary>
        /// The instruction to insert; the same object also goes to the base constructor and is read
        /// back as SequenceInstruction.
        /// </summary>
        private RsInstruction m_inst;

        public PaintSequence(RsPathCallInstruction inst):base(inst)
        {
            m_inst = inst;
        }

        public PaintSequence(RsActionInstruction inst):base(inst)
        {
            m_inst = inst;            
        }

        public RsInstruction SequenceInstruction
        {
            get { return ProjectObject as RsInstruction; }
        }

        #region public members
        /// <summary>
        /// gets the identity of sequence procedure
        /// </summary>
        public override string ID
        {
            // The ID is not stored; it is read from the wrapped instruction on each access.
            get { return ((SequenceInstruction)).UniqueId; }
        }
        /// <summary>
        /// adds sequence instruction to path procedurefs
        /// </summary>
        /// <param name="pathProcedure"></param>
        public void CreateSequenceInstruction(RsPathProcedure pathProcedure)
        {
            if (m_inst != null)
            {
                // An empty procedure simply receives the instruction.
                if (pathProcedure.Instructions.Count == 0)
                {
                    pathProcedure.Instructions.Add(m_inst);
                }
                else
                {
                    //inserting inbetwwn the inst and conveyor instruction
                    RsInstruction endConvInst = Helper.GetFirstEndConveyorInstruction(pathProcedure);
                    // Otherwise the instruction is added positioned by the first end-conveyor
                    // instruction that Helper finds, falling back to the procedure's last
                    // instruction when there is none.
                    if (endConvInst != null)
                    {
                        pathProcedure.Instructions.Add(m_inst, endConvInst);
                    }
                    else
                    {
                        pathProcedure.Instructions.Add(m_inst, pathProcedure.Instructions[pathProcedure.Instructions.Count - 1]);
                    }
                }
            }
        }
        #endregion
    }
}
