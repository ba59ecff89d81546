using System;

using OpenTK;

using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    /// <summary>
    /// Static grid settings shared by the whole deposition process. LL, MM and NN must be set
    /// before an Engine is built, because the field arrays are sized from them.
    /// </summary>
    class Grids
    {
        private static int _ll;
        private static int _mm;
        private static int _nn;

        /// <summary>
        /// These buffers are padding cells added around the path, with a default of 6 per axis.
        /// </summary>
        private static int _bufferX = 6;
        private static int _bufferY = 6;
        private static int _bufferZ1 = 6;
        private static DRAVEVIO.Robotics.Math.Vector3 _boundingBoxPosition;
        private static DRAVEVIO.Robotics.Math.Vector3 _boundingBoxOrientation;
        private static OpenTK.Vector3 _boundingBoxSize;

        /// <summary>
        /// Get/Set - Position of the bounding box
        /// </summary>
        public static DRAVEVIO.Robotics.Math.Vector3 BoundingBoxPosition
        {
            get { return _boundingBoxPosition; }
            set { _boundingBoxPosition = value; }
        }

        /// <summary>
        /// Get/Set - Orientation of the bounding box
        /// </summary>
        public static DRAVEVIO.Robotics.Math.Vector3 BoundingBoxOrientation
        {
            get { return _boundingBoxOrientation; }
            set { _boundingBoxOrientation = value; }
        }

        /// <summary>
        /// Get/Set - Size of the bounding box
        /// </summary>
        public static OpenTK.Vector3 BoundingBoxSize
        {
            get { return _boundingBoxSize; }
            set { _boundingBoxSize = value; }
        }

        /// <summary>
        /// Get/Set LL - Number of cells in x axis.
        /// </summary>
        public static int LL
        {
            get { return _ll; }
            set { _ll = value; }
        }

        /// <summary>
        /// Get/Set MM - Number of cells in y axis.
        /// </summary>
        public static int MM
        {
            get { return _mm; }
            set { _mm = value; }
        }

        /// <summary>
        /// Get/Set NN - Number of cells in z axis.
        /// </summary>
        public static int NN
        {
            get { return _nn; }
            set { _nn = value; }
        }

        /// <summary>
        /// Get/Set BufferX - cell count in x direction outside cubespath.
        /// </summary>
        public static int BufferX
        {
            get { return _bufferX; }
            set { _bufferX = value; }
        }

        /// <summary>
        /// Get/Set BufferY - cell count in y direction outside cubespath.
        /// </summary>
        public static int BufferY
        {
            get { return _bufferY; }
            set { _bufferY = value; }
        }

        /// <summary>
        /// Get/Set BufferZ1 - cell count in z direction outside cubespath.
        /// </summary>
        public static int BufferZ1
        {
            get { return _bufferZ1; }
            set { _bufferZ1 = value; }
        }

        /// <summary>
        /// Default Constructors - prevents default constructor creation
        /// </summary>
        Grids() { }
    }
}
