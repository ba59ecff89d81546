/*
 * Holds a workpiece's paint cells and finds one by name; only the named constructor creates the
 * PaintCells list, and lookup returns null when the list is empty or nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    [Serializable]
    public class WorkpieceInfo : BaseObject
    {
        public List<PaintCellInfo> PaintCells { get; set; }

        public WorkpieceInfo()
        {
        }

        public PaintCellInfo GetPaintCellInfo(string name)
        {
            if (PaintCells.Count > 0)
                return PaintCells.Where(wp => wp.Name == name).FirstOrDefault();
            else
                return null;
        }


        public WorkpieceInfo(string name)
            : base(name)
        {
            PaintCells = new List<PaintCellInfo>();
        }
    }
}
