/*
 * Loads a two-column table of integers from a CSV file in the index folder under the _ips object's
 * Path and answers lookups that translate one integer index into another. The constructor runs
 * LoadIndexMapping, which calls LoadFile to resolve the file name into the path field and set
 * _file, then CreateMappingList, which reads the CSV through a PaintDataObject stream and turns
 * each row into an IndexMap. The path field is shared state: LoadCSVFile reads it, so LoadFile or
 * the path property must set it first. Lookups fall back to the requested index when no row
 * matches, so a missing or unreadable file leaves every index mapped to itself.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;
using System.IO;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class BrushTableIndexMapping : IBrushTableIndexMapping
    {
        #region Fields

        private readonly IPS _ips;
        /// <summary>
        /// Pairs in file row order. Rows that fail to parse are skipped, so this list can be
        /// shorter than the CSV.
        /// </summary>
        private readonly List<IndexMap> _mapping;
        /// <summary>
        /// Last loaded table. LoadCSVFile replaces it only while _file is set, so without a file it
        /// stays null and CreateMappingList logs a warning.
        /// </summary>
        private CSV _csv;
        /// <summary>
        /// Set only when the file existed at LoadFile time; LoadCSVFile reads nothing while it is
        /// null.
        /// </summary>
        private FileInfo _file;
        #endregion

        /// <summary>
        /// Written by the path property getter and by LoadFile, read by LoadCSVFile when it opens
        /// the stream.
        /// </summary>
        string path;
        #region Constructor

        internal BrushTableIndexMapping(IPS ips)
        {

            // Created before loading so the indexer still works, returning its input, if loading
            // fails.
            _mapping = new List<IndexMap>();
            _ips = ips;

            LoadIndexMapping();
        }

        #endregion

        public string BrushTabeIndexMappingPath
        {
            get
            {
                // Recomputed on every get and stored in the path field, so reading the property
                // also changes what LoadCSVFile opens.
                path = System.IO.Path.Combine(_ips.Path, @"index\A1BTab.ndx");
                return path;
            }
        }

        /// <summary>
        /// Linear scan in row order, so with duplicate source indices the first row wins: rows
        /// (3,7) and (3,9) give this[3] = 7, and this[5] = 5 when no row has 5.
        /// </summary>
        public int this[int index]
        {
            get
            {
                foreach (IndexMap map in _mapping)
                {
                    if (map.Index == index)
                        return map.MapsTo;
                }
                return index;
            }
        }

        #region Privates

        private void LoadIndexMapping()
        {
            // Failures are logged rather than thrown, so a bad file does not break construction;
            // the mapping stays empty and lookups return their input.
            try
            {
                LoadFile();
                CreateMappingList();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void CreateMappingList()
        {
            LoadCSVFile();
            if (_csv == null)
            {
                Helper.OutputLog(LogMessageSeverity.Warning, _ips.Name, "Unable to create BrushTable Index Mappiing");
                return;
            }

            // fill List<IndexMap> with IndexMap(atoi(col0), atoi(col1))
            try
            {
                // Cleared before refilling so a reload replaces the previous pairs instead of
                // appending to them.
                _mapping.Clear();
                for (int row = 0; row < _csv.RowCount; row++)
                {
                    // Per-row try: a row whose first two columns fail Convert.ToInt32 is logged
                    // and skipped, and the rows after it still load.
                    try
                    {
                        string idxStr = _csv.Get(0, row);
                        string mapsTostr = _csv.Get(1, row);
                        _mapping.Add(new IndexMap(Convert.ToInt32(idxStr), Convert.ToInt32(mapsTostr)));
                    }
                    catch (Exception ex)
                    {
                        Helper.ErrorLog(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private CSV LoadCSVFile()
        {
            Stream s = null;
            try
            {
                if (_file != null)
                {
                    _csv = new CSV();
                    // Opens the file named by the path field, not _file, so LoadFile must already
                    // have resolved it.
                    s = new PaintDataObject().GetReadStream(path);
                    _csv.Load(s);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                // Runs in finally so the stream is closed whether or not parsing succeeded; a
                // failure while closing is logged instead of thrown.
                try
                {
                    if (s != null)
                        s.Close();
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                }

            }
            // CreateMappingList does not use this return value; it checks the _csv field directly.
            return _csv;
        }

        private void LoadFile()
        {
            try
            {
                // Goes through the property so the path field holds the resolved name before the
                // existence check and before LoadCSVFile runs.
                path = BrushTabeIndexMappingPath;
                if (File.Exists(path))
                {
                    _file = new FileInfo(path);
                    if (_file == null)
                    {
                        Helper.OutputLog(LogMessageSeverity.Warning, _ips.Name,
                           string.Format("Unable to find index\\A1BTab.ndx"));
                    }
                }
                else
                {
                    Helper.OutputLog(LogMessageSeverity.Warning, _ips.Name,
                         string.Format("Unable to find index\\A1BTab.ndx"));
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Only a Changed notification rebuilds the list from the file; other change types return
        /// at once.
        /// </summary>
        private void _file_FileChanged(object sender, FileChangedEventArgs e)
        {
            try
            {
                if (e.FileChangeType != FileChangedType.Changed)
                    return;
                CreateMappingList();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        #endregion
        /// <summary>
        /// Pair of a source index and the index it translates to; both fields are readonly once
        /// constructed.
        /// </summary>
        private struct IndexMap
        {
            public readonly int Index;
            public readonly int MapsTo;

            public IndexMap(int idx, int mapsTo)
            {
                Index = idx;
                MapsTo = mapsTo;
            }
        }
    }
}
