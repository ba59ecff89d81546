/*
 * Holds the paint programs of a task and derives a program number from their names, with 4 as the
 * fallback. ProgramNumber recomputes on every read: it copies the names into an index-keyed
 * dictionary and scans it. DeleteTargets passes target deletion to each program.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Paint program collection 
    /// </summary>
    public class PaintProgramCollection : BaseObjectCollection<PaintProgram>
    {
        /// <summary>
        /// Result of the most recent ProgramNumber read; overwritten on each read.
        /// </summary>
        int m_programNumber;
        private const int defaultProgramNumber = 4;
        #region constructor
        public PaintProgramCollection()
        {
        }
       
        #endregion
        #region public members
        /// <summary>
        /// Gets a paint program
        /// </summary>
        /// <param name="id">program identity</param>
        /// <returns>returns program</returns>
        public PaintProgram this[string id]
        {
            get { return GetBaseObjectByID(id) as PaintProgram; }
        }

        /// <summary>
        /// Gets the program number derived from the names of the programs in the collection
        /// </summary>
        /// <returns></returns>
        public int ProgramNumber
        {
            get
            {
                Dictionary<int, string> existingProgramNames = ReadFromPaintObjects();
                GetProgramNumber(existingProgramNames);
                return m_programNumber;
            }
        }

        private void GetProgramNumber(Dictionary<int, string> existingProgramNames)
        {
            //Program name has to start from m4
            bool isNewProgram = false;
            // After the loop, the value is the number from the last name that matches m followed
            // by digits, or 4 if no name matches; for example, names m4, m5, Door give 5, and Door
            // alone gives 4.
            if (existingProgramNames.Count > 0)
            {
                m_programNumber = existingProgramNames.Count + 1;
                for (int i = 0; i < existingProgramNames.Count; i++)
                {
                    string nameWithOutm = existingProgramNames[i].ToString();
                    if (Regex.Match(nameWithOutm, "^[m][0-9]+$").Success && (nameWithOutm.Length >= 1))
                    {
                        // Substring(1) drops the leading m; a digit run too long for int makes
                        // Convert.ToInt32 throw OverflowException.
                        m_programNumber = Convert.ToInt32(nameWithOutm.Substring(1));
                        isNewProgram = true;
                    }
                    if (!isNewProgram) m_programNumber =  defaultProgramNumber;
                }
            }
            else
                m_programNumber = defaultProgramNumber;
        }

        private Dictionary<int, string> ReadFromPaintObjects()
        {
            // Keys run from 0 to n-1 in enumeration order, so GetProgramNumber can index by
            // position.
            Dictionary<int, string> len = new Dictionary<int, string>();
            int i = 0;
            foreach (PaintProgram prog in this)
            {
                len.Add(i, prog.Name);
                i++;
            }
            return len;
        }       
      /// <summary>
      /// deletes targets
      /// </summary>
        public void DeleteTargets()
        {
            foreach (PaintProgram program in this)
            {
                program.DeletTargets();
            }
        }
        #endregion
    }
}
