/*
 * Captures display details of a move instruction at construction so it can be shown as a row of
 * data. The constructor reads the path name from the instruction's parent, the instruction's own
 * name, and its tool and work-object argument values. Instruction and Path can be changed later,
 * but Tool and WorkObject keep the values read at construction.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class TargetAssociation
    {
        private RsInstruction associatedInstruction;
        private string instruction;
        private string path;
        private string tool;
        private string workObject;

        /// <summary>
        /// The instruction must be an RsMoveInstruction, because both argument reads go through an
        /// `as` cast that yields null for any other instruction type.
        /// </summary>
        public TargetAssociation(RsInstruction inst)
        {
            this.associatedInstruction = inst;
            // The path name is the display name of the instruction's parent object, not of the
            // instruction itself.
            this.path = ((ProjectObject)inst).Parent.DisplayName;
            this.instruction = ((ProjectObject)inst).DisplayName;
            // Tool and work object are copied once as strings, so later edits to the instruction's
            // arguments are not reflected here.
            this.tool = ((object)inst as RsMoveInstruction).GetToolArgument().Value;
            this.workObject = ((object)inst as RsMoveInstruction).GetWObjArgument().Value;
        }

        public RsInstruction AssociatedInstruction
        {
            get { return this.associatedInstruction; }
            set { this.associatedInstruction = value; }
        }

        public string Instruction
        {
            get { return this.instruction; }
            set { this.instruction = value; }
        }

        public string Path
        {
            get { return this.path; }
            set { this.path = value; }
        }

        public string Tool
        {
            get { return this.tool; }
        }

        public string WorkObject
        {
            get { return this.workObject; }
        }
    }
}
