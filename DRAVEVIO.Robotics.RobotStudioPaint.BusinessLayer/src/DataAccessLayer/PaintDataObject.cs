using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer
{
    /// <summary>
    /// Reads and writes the paint data files of a controller system: map and index files
    /// ("index,text" lines), brush specifications (.csv), brush tables (.bt) and RAPID system files.
    /// </summary>
    public class PaintDataObject
    {
        public Stream GetReadStream(string path)
        {
            return File.OpenRead(path);
        }

        /// <summary>Each line "key,text" becomes one entry; lines without a numeric key are skipped.</summary>
        public Dictionary<int, string> GetMappingdata(string path)
        {
            var map = new Dictionary<int, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int comma = line.IndexOf(',');
                int key;
                if (comma > 0 && int.TryParse(line.Substring(0, comma).Trim(), out key) && !map.ContainsKey(key))
                    map.Add(key, line.Substring(comma + 1).Trim());
            }
            return map;
        }

        public List<int> ReadProgramMap(string path)
        {
            return GetMappingdata(path).Keys.ToList();
        }

        /// <summary>Adds a program module named m&lt;number&gt; to program.map and segments.ndx when it is not there yet.</summary>
        public void WriteToFile(string moduleName, string baseDirectory)
        {
            Match match = Regex.Match(moduleName, "^m([0-9]+)$");
            if (!match.Success) return;
            int number = int.Parse(match.Groups[1].Value);
            AddMapLine(Path.Combine(baseDirectory, "HOME", "alias", "program.map"), number, "Program" + number);
            AddMapLine(Path.Combine(baseDirectory, "HOME", "programs", "segments.ndx"), number, moduleName);
        }

        private void AddMapLine(string path, int key, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (!File.Exists(path) || !GetMappingdata(path).ContainsKey(key))
                File.AppendAllText(path, key + "," + text + Environment.NewLine);
        }

        /// <summary>Writes a brush specification with one "width,length,distance" line per brush, all zero.</summary>
        public void CreateNewBrushSpecification(string directory, string fileName, int brushNumber)
        {
            Directory.CreateDirectory(directory);
            File.WriteAllLines(Path.Combine(directory, fileName), Enumerable.Repeat("0,0,0", brushNumber));
        }

        public string[] GetExistingBrushSpecifications(string directory)
        {
            return Directory.Exists(directory) ? Directory.GetFiles(directory, "*.csv").Select(Path.GetFileName).ToArray() : new string[0];
        }

        /// <summary>Brush number (from 1) to the line of the brush specification.</summary>
        public Dictionary<int, string> GetBrushValues(string directory, string brushSpecification)
        {
            string path = Path.Combine(directory, Path.HasExtension(brushSpecification) ? brushSpecification : brushSpecification + ".csv");
            var values = new Dictionary<int, string>();
            foreach (string line in File.ReadAllLines(path).Where(l => l.Trim().Length > 0))
                values.Add(values.Count + 1, line.Trim());
            return values;
        }

        public void CreateBrushTable(string directory, string name)
        {
            Directory.CreateDirectory(directory);
            using (File.Create(Path.Combine(directory, name + PaintFileExtension.BrushTable))) { }
        }

        /// <summary>Copies source to destination and closes both.</summary>
        public void ReadWriteStream(Stream source, Stream destination)
        {
            using (source)
            using (destination)
                source.CopyTo(destination);
        }

        public static void GetSpeedFromFile(string systemPath, string robwarePath, out List<string> speeds)
        {
            speeds = GetDataNames(systemPath, robwarePath, "speeddata", "v");
        }

        /// <summary>Zones of base_shared.sys and robdata.sys; "fine" comes first.</summary>
        public static void GetZoneFromFile(string systemPath, string robwarePath, out List<string> zones)
        {
            zones = GetDataNames(systemPath, robwarePath, "zonedata", "z");
            if (!string.IsNullOrEmpty(robwarePath) && ReadDeclarations(Path.Combine(robwarePath, "system", "base_shared.sys"), "zonedata").Contains("fine"))
                zones.Insert(0, "fine");
        }

        /// <summary>Names of the RAPID declarations of a data type starting with prefix, in file order without duplicates.</summary>
        private static List<string> GetDataNames(string systemPath, string robwarePath, string dataType, string prefix)
        {
            var names = new List<string>();
            if (!string.IsNullOrEmpty(robwarePath)) names.AddRange(ReadDeclarations(Path.Combine(robwarePath, "system", "base_shared.sys"), dataType));
            if (!string.IsNullOrEmpty(systemPath)) names.AddRange(ReadDeclarations(Path.Combine(systemPath, "HOME", "robdata", "robdata.sys"), dataType));
            return names.Where(n => n.StartsWith(prefix)).Distinct().ToList();
        }

        private static IEnumerable<string> ReadDeclarations(string file, string dataType)
        {
            if (!File.Exists(file)) return new string[0];
            return File.ReadAllLines(file).Select(l => Regex.Match(l, @"\b" + dataType + @"\s+(\w+)")).Where(m => m.Success).Select(m => m.Groups[1].Value).ToList();
        }
    }
}
