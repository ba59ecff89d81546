/*
 * Keeps comma- or semicolon-separated text as rows of fields, loaded from a stream and read by
 * column and row.
 */
using System.Collections.Generic;
using System.IO;

namespace DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer
{
    /// <summary>Comma-separated values read from a stream; Get(column, row).</summary>
    public class CSV
    {
        private readonly List<string[]> _rows = new List<string[]>();

        public int RowCount => _rows.Count;

        public void Load(Stream stream)
        {
            // Loading replaces the earlier rows.
            _rows.Clear();
            var reader = new StreamReader(stream);
            string line;
            while ((line = reader.ReadLine()) != null)
                if (line.Trim().Length > 0)
                    _rows.Add(line.Split(',', ';'));
        }

        public string Get(int column, int row)
        {
            // Both indexes start at 0 and count only non-blank lines; an index out of range
            // throws.
            return _rows[row][column].Trim();
        }
    }
}
