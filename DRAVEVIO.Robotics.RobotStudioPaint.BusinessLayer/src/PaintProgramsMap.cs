/*
 * Holds a named list of paint programs and finds one by name; only the named constructor creates
 * the list.
 */
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PaintProgramsMap : BaseObject
    {
        public PaintProgramsMap()
        {

        }

        public PaintProgramsMap(string name)
            : base(name)
        {
            Programs = new List<Program>();
        }

        public List<Program> Programs { get; set; }

        public Program this[string name]
        {
            get
            {
                // Returns the first program whose name matches exactly, or null if none does.
                return Programs.FirstOrDefault(program => program.Name == name);
            }
        }
    }
}
