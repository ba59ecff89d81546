namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Controllers;
    using global::RobotStudio.API.Internal;

    /// <summary>
    /// Contains methods for handling DataRecorder sinks.
    /// </summary>
    public static class OnlinePaintSinkManager
    {
        /// <summary>
        /// The database sink.
        /// </summary>
        private static RecorderDbSink _dbSink;

        private const string SinkName = "PaintSink";
        private const string DBSinkFileName = "PaintRecordings.sdf";

        /// <summary>
        /// Gets the database sink file path.
        /// </summary>
        /// <value>
        /// The database sink file path.
        /// </value>
        private static string DBSinkFilePath
        {
            get
            {
                return Path.Combine(ApiConfiguration.LocalAppDataDirectory, "PaintRecordings", DBSinkFileName);
            }
        }

        /// <summary>
        /// Gets the database sink.
        /// </summary>
        /// <param name="create">if set to <c>true</c> [create].</param>
        /// <returns>The database sink.</returns>
        public static RecorderDbSink GetDbSink(bool create)
        {
            // The sink is created once and cached in a static field. Later calls return the same
            // sink and never add it to the recorder again. With create false and no sink yet, null
            // is returned.
            if (_dbSink == null && create)
            {
                IList<DataRecorderSignal> signals = new List<DataRecorderSignal>();

                // Create folder
                if (!Directory.Exists(Path.GetDirectoryName(DBSinkFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(DBSinkFilePath));
                }

                _dbSink = new RecorderDbSink(SinkName, DBSinkFilePath, signals, string.Empty);
                _dbSink.UIVisible = true;
                _dbSink.DisplayName = "Paint DB";
                _dbSink.Enabled = true;

                ControllerManager.DataRecorder.Sinks.Add(_dbSink);
            }

            return _dbSink;
        }

        /// <summary>
        /// Checks the database sink file size and logs a warning if the file size
        /// is 3GB or larger.
        /// </summary>
        public static void CheckDbSinkFileSize()
        {
            // FileInfo.Length throws FileNotFoundException when the file does not exist, so call
            // this only after the sink file has been written.
            var fisource = new FileInfo(DBSinkFilePath);

            var filesize = fisource.Length;
            // 3 * 2^30 = 3,221,225,472 bytes. A file length is never negative, so the cast to
            // ulong keeps its value.
            var warningsize = 3 * (ulong)Math.Pow(2, 30);
            if ((ulong)filesize >= warningsize)
            {
                Logger.AddMessage(new LogMessage("Paint DB Size Warning", LogMessageSeverity.Warning), true);
            }
        }
    }
}
