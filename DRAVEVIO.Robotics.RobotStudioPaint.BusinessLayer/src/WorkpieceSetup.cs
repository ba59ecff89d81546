/*
 * Describes a workpiece's paint cell setup for XML, with Name written as an attribute and UniqueId
 * left out, and finds a cell by name or unique id; only the named constructor creates PaintCells.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class WorkpieceSetup
    {
        public List<PaintCellSetup> PaintCells { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlIgnore]
        public string UniqueId { get; set; }


        public WorkpieceSetup()
        {
        }

        public PaintCellSetup GetPaintCellInfo(string name)
        {
            return PaintCells.FirstOrDefault(ps => ps.Name == name);
        }

        /// <summary>
        /// Returns the first cell whose UniqueId matches, or null.
        /// </summary>
        public PaintCellSetup GetPaintCellInfoByUniqueId(string uniqueId)
        {
            return PaintCells.FirstOrDefault(ps => ps.UniqueId == uniqueId);
        }

        public WorkpieceSetup(string name)
        {
            Name = name;
            PaintCells = new List<PaintCellSetup>();
        }
    }
}
