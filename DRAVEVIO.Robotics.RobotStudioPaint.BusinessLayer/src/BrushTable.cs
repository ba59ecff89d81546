/*
 * Holds one brush table, a text file in which each non-empty line is a brush: comma- or
 * semicolon-separated numbers with an optional description after '#'. Contents are read lazily on
 * the first access to Brushes or Channels, from an IFile when one was given and from the local
 * file path otherwise. Save writes them back in the same format with '.' as the decimal separator,
 * and Save(true) moves the file to the second path given at construction. Tables compare by the
 * number parsed from a "tableN" name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.Globalization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class BrushTable : IBrushTable, IComparable
    {
        /// <summary>
        /// Fixes '.' as the decimal separator, so reading and writing do not depend on the current
        /// culture.
        /// </summary>
        private NumberFormatInfo _formatProvider;
        private bool _isDirty;
        /// <summary>
        /// Set by a successful stream load or by opening a write stream. While it is false,
        /// Brushes, Channels, Save and AddBrush call Load first.
        /// </summary>
        private bool _loadedOnce;
        private string _filePath;
        /// <summary>
        /// Destination for Save(true); null when the single-path constructor was used.
        /// </summary>
        private string _homePath;
        private IFile _file;

        public BrushTable(string filePath)
            : this()
        {
            // Errors here are logged rather than thrown, so construction still returns a table for
            // the given path.
            try
            {
                _filePath = filePath;
                _name = Path.GetFileNameWithoutExtension(filePath);
                FindTableNumber();
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }

        public BrushTable(string filePath, string homePath)
            : this()
        {
            try
            {
                _filePath = filePath;
                _homePath = homePath;
                _name = Path.GetFileNameWithoutExtension(filePath);
                FindTableNumber();
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }

        /// <summary>
        /// This constructor has no try block, so a null file makes it throw.
        /// </summary>
        public BrushTable(IFile file)
            : this()
        {
            _file = file;
            _name = Path.GetFileNameWithoutExtension(file.Name);
            FindTableNumber();
        }

        private string _name = "";
        /// <summary>
        /// Stays -1 unless the name yields a nonzero table number.
        /// </summary>
        private int _number = -1;
        /// <summary>
        /// Placeholder count, kept until a load or AddBrush sets it.
        /// </summary>
        private int _channels = 3;
        private List<IBrush> _brushes = new List<IBrush>();

        private BrushTable()
        {
            _formatProvider = new NumberFormatInfo();
            _formatProvider.NumberDecimalSeparator = ".";
        }

        private void FindTableNumber()
        {
            // The prefix test ignores case. Example: "Table12" gives 12, while "table", "tableA"
            // and "table0" all end at 0, so the number stays -1.
            if (_name.ToLower().StartsWith("table"))
            {
                int tableNumber;
                int.TryParse(_name.Substring(5), out tableNumber);
                if (tableNumber != 0)
                {
                    _number = tableNumber;
                }
            }
        }

        #region IBrushTable Members

        public IList<IBrush> Brushes
        {
            get
            {
                LoadIfNotLoadedOnce();
                // A read-only view over the live list, so new brushes must go through AddBrush and
                // removals through Remove.
                return _brushes.AsReadOnly();
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        public ModuleType ModuleType { get; set; }

        public string Name
        {
            get { return _name; }
        }

        public int Number
        {
            get { return _number; }
        }

        public int Channels
        {
            get
            {
                LoadIfNotLoadedOnce();
                return _channels;
            }
        }

        /// <summary>
        /// Reads from the IFile when one is set, otherwise from the local path. A missing local
        /// file returns false and leaves the table unloaded, so the next access tries again.
        /// </summary>
        public bool Load()
        {
            bool returnValue = false;
            try
            {
                Stream stream = null;
                if (_file != null)
                    stream = _file.GetReadStream();
                else if (File.Exists(_filePath))
                    stream = File.Open(_filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                if (stream != null)
                {
                    returnValue = Load(stream);
                    // Load(stream) marks the table dirty; a load from the table's own source is
                    // reset to clean here.
                    _isDirty = false;
                }
            }
            catch (FileNotFoundException)
            {
                returnValue = false;
            }
            catch (IOException e)
            {
                Helper.ErrorLog(e);
                returnValue = false;
            }
            catch (UnauthorizedAccessException e)
            {
                Helper.ErrorLog(e);
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Parses lines into brushes, then closes both the reader and the given stream, so callers
        /// cannot reuse the stream afterwards.
        /// </summary>
        public bool Load(Stream stream)
        {
            string line;
            int brushes = 0;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(stream);
                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    if (line.Length > 0)
                    {
                        string description = "";
                        // Example: "10,20.5;30\t#wet" gives description "wet" and values 10, 20.5
                        // and 30. A line holding only a comment is skipped and adds no brush.
                        if (line.Contains("#"))
                        {
                            int hashStart = line.IndexOf("#");
                            description = line.Substring(hashStart + 1);
                            line = line.Substring(0, hashStart);
                            if (line.Length <= 0)
                                continue;
                        }
                        string[] values = line.Split(new char[] { ',', ';' });
                        if (values.Length > 0)
                        {
                            double[] convertedValues = ConvertValues(values);

                            // Existing brush objects are updated in place by position, so
                            // references held elsewhere see the new values. New objects are made
                            // only for positions not yet filled.
                            if (_brushes.Count <= brushes)
                            {
                                IpsBrush newBrush = new IpsBrush(convertedValues, this);
                                newBrush.Description = description;
                                _brushes.Add(newBrush);
                            }
                            else
                            {
                                if (_brushes[brushes] == null)
                                {
                                    IpsBrush newBrush = new IpsBrush(convertedValues, this);
                                    newBrush.Description = description;
                                    _brushes[brushes] = newBrush;
                                }
                                else
                                {
                                    ((IpsBrush)_brushes[brushes]).Values = convertedValues;
                                    ((IpsBrush)_brushes[brushes]).Description = description;
                                }
                            }
                            brushes++;
                        }
                        else
                        {
                            Helper.OutputLog(LogMessageSeverity.Error, "Values in line {0} has zero length", brushes.ToString());
                        }
                    }
                }

                // Brushes beyond the number of lines read are dropped.
                if (_brushes.Count > brushes)
                {
                    _brushes.RemoveRange(brushes, _brushes.Count - brushes);
                }

                if (_brushes.Count > 0)
                {
                    // The channel count follows the first brush; an empty file keeps the previous
                    // count.
                    _channels = _brushes[0].Values.Length;
                }

                // A direct stream load counts as an unsaved change.
                _isDirty = true;
                _loadedOnce = true;
                return true;
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
                return false;
            }
            finally
            {
                if (sr != null)
                    (sr).Close();
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Logs and returns false on any error, leaving IsDirty unchanged.
        /// </summary>
        public bool Save(bool toHomeFolder)
        {
            StreamWriter writer = null;

            try
            {
                // Loading must happen before the write stream truncates the file, or the brushes
                // would be read from an empty file.
                LoadIfNotLoadedOnce();
                if (toHomeFolder)
                {
                    // When moving, the current file is deleted first and later writes go to the
                    // home path. With no home path, the file is deleted and then rewritten in
                    // place.
                    if (_filePath != _homePath) //moving files
                    {
                        File.Delete(_filePath);
                        _filePath = _homePath != null ? _homePath : _filePath;
                    }
                }

                writer = new StreamWriter(GetWriteStream());
                // Example output: values 10 and 20.5 with description "wet" give the line
                // "10,20.5\t#wet", which Load reads back unchanged.
                foreach (IBrush brush in Brushes)
                {
                    for (int i = 0; i < brush.Values.Length; i++)
                    {
                        if (i != 0 && i != brush.Values.Length)
                            writer.Write(',');
                        writer.Write(brush.Values[i].ToString(_formatProvider));
                    }
                    if (!String.IsNullOrEmpty(brush.Description))
                    {
                        writer.Write("\t#" + brush.Description);
                    }
                    writer.WriteLine();
                }
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
                return false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                }
            }
            _isDirty = false;
            return true;
        }

        private Stream GetWriteStream()
        {
            // Marking the table as loaded stops the Brushes getter from reading the truncated file
            // while Save iterates it.
            _loadedOnce = true;
            if (_file != null)
                return _file.GetWriteStream();
            // Truncate empties the existing file, and Create makes a new one when none exists.
            return File.Exists(_filePath) ? File.Open(_filePath, FileMode.Truncate) : File.Create(_filePath);
        }

        #endregion IBrushTable Members

        /// <summary>
        /// Adds a brush to the brush table, with every channel set to its minimum value.
        /// </summary>
        /// <param name="ips">The IPS whose active brush device defines the channels.</param>
        /// <returns>Returns the added brush. To save it to the brush table, call BrushTable.Save().</returns>
        public IBrush AddBrush(IPS ips)
        {
            // Loading first makes the new brush follow the stored ones instead of being replaced
            // by a later load.
            LoadIfNotLoadedOnce();
            // Create a brush and fill it with some data.
            var channels = ips.ActiveBrushDevice.Channels;
            // The table's channel count is reset to the device's channel count, even when stored
            // brushes hold a different number of values.
            _channels = channels.Count;
            double[] values = new double[_channels];
            for(int i=0; i<channels.Count; i++)
            {
                values[i] = channels[i].Min;
            }
            IpsBrush brush = new IpsBrush(values, this);

            _brushes.Add(brush);
            _isDirty = true;
            return brush;
        }

        /// <summary>
        /// Removes the specified brush
        /// </summary>
        /// <param name="brush">A IBrush object</param>
        public void Remove(IBrush brush)
        {
            // Removal does not set IsDirty; callers save explicitly.
            if (_brushes.Contains(brush))
                _brushes.Remove(brush);
        }

        public override string ToString()
        {
            return Name;
        }


        #region IComparable Members

        /// <summary>
        /// Orders tables by number only. Anything that is not a BrushTable makes this method return
        /// 1, so that object sorts before this one.
        /// </summary>
        public int CompareTo(object obj)
        {
            BrushTable o = obj as BrushTable;
            if (o == null) return 1;//We don't know how to compare to this object

            if (this._number < o.Number) return -1;
            if (this._number == o.Number) return 0;
            if (this._number > o.Number) return 1;

            return 2;
        }

        #endregion

        #region private methods

        private void LoadIfNotLoadedOnce()
        {
            if (!_loadedOnce)
            {
                Load();
            }
        }

        /// <summary>
        /// Blank entries become 0. The first entry that fails to parse is logged, and it and every
        /// entry after it stay 0. Example: "1", "", "x", "4" gives 1, 0, 0, 0.
        /// </summary>
        private double[] ConvertValues(string[] values)
        {
            int length = values.Length;
            double[] doubles = new double[length];

            try
            {
                for (int i = 0; i < length; i++)
                {
                    string line = values[i];
                    if (!String.IsNullOrWhiteSpace(line))
                    {
                        doubles[i] = Convert.ToDouble(line, _formatProvider);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
           
            return doubles;
        }

        #endregion

        #region IBrushTable Members


        /// <summary>
        /// Writes the same format as Save to the given stream, flushing it but not closing it. The
        /// table and IsDirty are unchanged, and a null stream returns true without writing
        /// anything.
        /// </summary>
        public bool SaveAs(Stream stream)
        {
            if (stream != null)
            {
                StreamWriter writer = null;

                try
                {
                    writer = new StreamWriter(stream);
                    foreach (IBrush brush in Brushes)
                    {
                        for (int i = 0; i < brush.Values.Length; i++)
                        {
                            if (i != 0 && i != brush.Values.Length)
                                writer.Write(',');
                            writer.Write(brush.Values[i].ToString(_formatProvider));
                        }
                        if (!String.IsNullOrEmpty(brush.Description))
                        {
                            writer.Write("\t#" + brush.Description);
                        }
                        writer.WriteLine();
                    }
                }
                catch (Exception e)
                {
                    Helper.ErrorLog(e);
                    return false;
                }
                finally
                {
                    if (writer != null)
                        writer.Flush();
                }
            }
            return true;
        }

        #endregion
    }
}
