/*
 * A placeholder for "no program". Index always reads 0 and Alias always reads "No Program"; the
 * setters only store into their backing fields. CompareTo orders this against any IProgram by
 * Index, so it sorts before programs with a positive index, and throws ArgumentException for any
 * other object.
 */
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class NoProgram : IProgram, IComparable
    {
        private int index = 0;
        private string alias = null;
        private readonly string NO_PROGRAM_STRING = "No Program";

        public int Index
        {
            get { return 0; }
            set { index = value; }
        }
        public string Alias
        {
            get { return NO_PROGRAM_STRING; }
            set { alias = value; }
        }
        public override string ToString()
        {
            // Prints the stored index field, which is 0 unless the Index setter ran, followed by
            // the fixed alias, for example "0,No Program".
            return String.Format("{0},{1}", index, Alias);
        }
        public int CompareTo(object obj)
        {
            IProgram prog = obj as IProgram;

            if (prog != null)
            {
                if(Index > prog.Index)
                    return 1;
                else if (Index < prog.Index)
                    return -1;
                else
                    return 0;
            }
            else
                throw new ArgumentException("object is not a Program");
        }
    }
}
