/*
 * A placeholder for "no material". Index always reads 0 and Alias always reads "No MC", whatever
 * is assigned; the setters only store into their backing fields. CompareTo orders this against any
 * IMaterial by Index, so it sorts before materials with a positive index, and throws
 * ArgumentException for any other object.
 */
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class NoMaterial : IMaterial, IComparable
    {
        private int index = 0;
        private string alias = null;
        private readonly string NO_MATERIAL_STRING = "No MC";

        public int Index
        {
            get { return 0; }
            set { index = value; }
        }
        public string Alias
        {
            get { return NO_MATERIAL_STRING; }
            set { alias = value; }
        }

        public int CompareTo(object obj)
        {
            IMaterial mat = obj as IMaterial;

            if (mat != null)
            {
                if(Index > mat.Index)
                    return 1;
                else if (Index < mat.Index)
                    return -1;
                else
                    return 0;
            }
            else
                throw new ArgumentException("object is not a Material");

        }

        public override string ToString()
        {
            // Prints the stored index field, which is 0 unless the Index setter ran, followed by
            // the fixed alias, for example "0,No MC".
            return String.Format("{0},{1}", index, Alias);
        }
    }
}
