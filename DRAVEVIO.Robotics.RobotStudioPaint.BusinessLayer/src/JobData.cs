/*
 * Holds one job's program, material, option, quantity, ID and position, and resolves the program
 * and material numbers against the controller's paint mappings. For both numbers, -1 resolves to
 * null and 0 resolves to a new NoProgram or NoMaterial placeholder. Any other number returns the
 * first mapping with that Index, or null if none matches. Equals compares every field except
 * Position, which starts at -1 until it is set.
 */
using System;
using System.Linq;

using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    internal class JobData : IJobData
    {
        private int m_program;
        private int m_material;
        private int m_option;
        private int m_quantity = 1;
        private int m_id;
        private int m_position = -1;
        private PaintController _mController;

        internal JobData(PaintController controller, int program, int material, int option, int quantity, int id)
        {
            _mController = controller;
            m_program = program;
            m_material = material;
            m_option = option;
            m_quantity = quantity;
            m_id = id;
        }

        public int Program
        {
            get { return m_program; }
            set { m_program = value; }
        }

        public int Material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public int Option
        {
            get { return m_option; }
            set { m_option = value; }
        }

        public int Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        public int ID
        {
            get { return m_id; }
        }

        /// <summary>
        /// Position is not compared, so the same job at two queue positions compares equal; a null
        /// job throws.
        /// </summary>
        public bool Equals(IJobData job)
        {
            if (ID != job.ID)
                return false;
            if (Program != job.Program)
                return false;
            if (Material != job.Material)
                return false;
            if (Option != job.Option)
                return false;
            if (Quantity != job.Quantity)
                return false;

            return true;
        }

        public IProgram GetProgram()
        {
            // Example: program 5 returns the first mapped program with Index 5, or null; program 0
            // returns a fresh NoProgram on each call.
            if(m_program != -1)
            {
                if(m_program != 0)
                    return _mController.PaintMappings.Programs.FirstOrDefault(pgm => pgm.Index == m_program);
                else
                    return new NoProgram();
            }

            return null;
        }

        public IMaterial GetMaterial()
        {
            if(m_material != -1)
            {
                if(m_material != 0)
                    return _mController.PaintMappings.Materials.FirstOrDefault(mat => mat.Index == m_material);
                else
                    return new NoMaterial();
            }

            return null;
        }
        public int Position
        {
            get
            {
                return m_position;
            }
            set
            {
                m_position = value;
            }
        }
    }
}
