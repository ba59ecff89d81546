/*
 * Holds one target's data as a mutable, XML-serializable record: three Matrix4 frames, text
 * identifiers, brush and C1 settings, timing, oval size and an index. Every property reads and
 * writes its backing field directly, with no checks, so null strings or any float value pass
 * straight through. Clone gives a shallow copy of the whole record.
 */
using DRAVEVIO.Robotics.Math;
using System;
using System.Xml.Serialization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    /// <summary>
    /// XmlSerializer writes this type under the given XML namespace, and the Serializable attribute
    /// lets binary formatters copy every field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "DRAVEVIO.Robotics.Math")]
    public class Target
    {
        #region Fields

        private Matrix4 m_tcp;
        private Matrix4 m_matrix;
        private Matrix4 m_source;
        /// <summary>
        /// The strings start empty rather than null, so a new Target returns "" for them until a
        /// caller sets something else.
        /// </summary>
        private String m_system = "";
        private String m_toolName = "";
        private String m_programName = "";
        private String m_brushValue = "";
        /// <summary>
        /// These booleans default to true, while the numeric fields start at zero.
        /// </summary>
        private bool m_brushOff = true;
        private bool m_c1Connected = true;
        private bool m_c1WaitWObj = true;
        private float m_c1Speed;
        private float m_time;
        private float m_ovalLength;
        private float m_ovalWidth;
        private int m_index;
        private bool m_dirPointIntoSurface = true;

        #endregion Fields

        #region Properties

        public bool DirPointIntoSurface
        {
            get { return m_dirPointIntoSurface; }
            set { m_dirPointIntoSurface = value; }
        }

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public Matrix4 Tcp
        {
            get { return m_tcp; }
            set { m_tcp = value; }
        }

        public Matrix4 Matrix
        {
            get { return m_matrix; }
            set { m_matrix = value; }
        }

        public Matrix4 Source
        {
            get { return m_source; }
            set { m_source = value; }
        }

        public string System
        {
            get { return m_system; }
            set { m_system = value; }
        }

        public string ProgramName
        {
            get { return m_programName; }
            set { m_programName = value; }
        }

        public string ToolName
        {
            get { return m_toolName; }
            set { m_toolName = value; }
        }

        public String BrushValue
        {
            get { return m_brushValue; }
            set { m_brushValue = value; }
        }

        public bool BrushOff
        {
            get { return m_brushOff; }
            set { m_brushOff = value; }
        }

        public bool C1Connected
        {
            get { return m_c1Connected; }
            set { m_c1Connected = value; }
        }

        public bool C1WaitWObj
        {
            get { return m_c1WaitWObj; }
            set { m_c1WaitWObj = value; }
        }

        public float C1Speed
        {
            get { return m_c1Speed; }
            set { m_c1Speed = value; }
        }

        public float Time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        public float OvalLength
        {
            get { return m_ovalLength; }
            set { m_ovalLength = value; }
        }

        public float OvalWidth
        {
            get { return m_ovalWidth; }
            set { m_ovalWidth = value; }
        }

        #endregion

        #region (un)load

        public Target Clone()
        {
            // MemberwiseClone copies each field. The copy shares the immutable strings, and each
            // Matrix4 field is copied by value if Matrix4 is a struct, or shares the same object
            // if it is a class.
            return MemberwiseClone() as Target;
        }

        #endregion
    }
}
