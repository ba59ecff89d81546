using System;
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Holds the brush devices of one controller and resolves its working folders beneath the
    /// controller's base, cache and baseline directories.
    /// </summary>
    public class IPS
    {
        PaintController m_controller;


        private readonly List<IBrushDevice> m_brushDevices = new List<IBrushDevice>();
        private readonly string m_name = string.Empty;
        private string m_path = string.Empty;
        private string m_cachePath = string.Empty;
        private string m_baselinePath = string.Empty;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller"></param>
        public IPS(PaintController controller)
        {
            m_controller = controller;
            // The list always holds at least one device from here on, so ActiveBrushDevice can
            // index it without a count check.
            CreateDefaultBrushDevice();
        }


        public String Path
        {
            get
            {
                // Recomputed on every read, so a changed controller base directory is picked up;
                // the folder is created on demand as a side effect of reading.
                m_path = System.IO.Path.Combine(m_controller.BaseDirectory, "home/Paint/IPS");
                if(!Directory.Exists(m_path))
                {
                    Directory.CreateDirectory(m_path);
                }
                return m_path;
            }
        }
        /// <summary>
        /// Get the controller of this IPS object
        /// </summary>
        public PaintController Controller
        {
            get { return m_controller; }
        }


        /// <summary>
        /// Get the cache path for this IPS object
        /// </summary>
        public string CachePath
        {
            get
            {
                // Same pattern as Path: combined fresh from the controller's cache directory and
                // created if absent on each read.
                m_cachePath = System.IO.Path.Combine(m_controller.CacheDirectory, "IPS");
                if (!Directory.Exists(m_cachePath))
                {
                    Directory.CreateDirectory(m_cachePath);
                }
                return m_cachePath;
            }
        }

        public string BaselinePath
        {
            get
            {
                // Combined fresh from the controller's baseline directory and created if absent on
                // each read.
                m_baselinePath = System.IO.Path.Combine(m_controller.BaselineDirectory, "IPS");
                if (!Directory.Exists(m_baselinePath))
                {
                    Directory.CreateDirectory(m_baselinePath);
                }
                return m_baselinePath;
            }
        }

        /// <summary>
        /// Get the active Brushdevice (the first at the moment).
        /// </summary>
        public IBrushDevice ActiveBrushDevice
        {
            get
            {
                // Throws if the list is emptied through BrushDevices, since that getter hands out
                // the live list.
                return m_brushDevices[0];
            }
        }


        /// <summary>
        /// Get all brushdevices, in collection.
        /// </summary>
        public IList<IBrushDevice> BrushDevices
        {
            get
            {
                return m_brushDevices;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public IBrushTableIndexMapping BrushTableIndexMapping
        {
            get
            {
                // Returns a new mapping object on every read; callers keep the instance if they
                // need the same one.
                return GetBrushTableIndexMapping();
            }
        }

        /// <summary>
        /// Every IPS need exactly one Brushing device, which is 
        /// also the master of the table in a two robot system. This function is called once,
        /// and creates a device with a reference to this IPS.
        /// </summary>
        private void CreateDefaultBrushDevice()
        {
            BrushDevice brushDevice = new BrushDevice(this);
            m_brushDevices.Add(brushDevice);
        }

        private IBrushTableIndexMapping GetBrushTableIndexMapping()
        {
            return new BrushTableIndexMapping(this);
        }

        public bool BrushTablesLoaded { get; set; }
    }
}
