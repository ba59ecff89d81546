/*
 * Provides the shared base for paint-layer wrappers of RobotStudio project objects, holding the
 * wrapped object with an ID, name and error code. It also supplies a List-based collection with ID
 * and name lookups and a case-insensitive name check. The collection's lookups cast each element
 * to PaintProjectObject. An element of another type gives null there, and the comparison throws.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public abstract class PaintProjectObject
    {
        /// <summary>
        /// RobotStudio project object
        /// </summary>
        private ProjectObject _projectObject;

        /// <summary>
        /// RobotStudio project object
        /// </summary>
        public ProjectObject ProjectObject
        {
            get { return _projectObject; }
        }

        #region Constructors

        /// <summary>
        /// Base constructor that should be used by all child classes.
        /// Sets the activeProjectObject variable
        /// </summary>
        /// <param name="po"></param>
        protected PaintProjectObject(ProjectObject po)
        {
            _projectObject = po;
            // Name is set through the virtual setter, so a derived override runs here before the
            // derived constructor body. A null object leaves Name null.
            this.Name = po == null ? null : po.DisplayName;
        }
        public PaintProjectObject()
        {
        }

        #endregion

        public override string ToString()
        {
            // Returns Name, which is null for objects built from a null project object.
            return Name;
        }

        /// <summary>
        /// Empty by default; PaintPath overrides ID, so paths do not read this field.
        /// </summary>
        protected string m_ID = String.Empty;
        public virtual string ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        protected string m_Name = String.Empty;
        /// <summary>
        /// Get or set the object name. 
        /// </summary>
        public virtual string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                if (m_Name != value)
                {
                    m_Name = value;
                }
            }
        }

        protected ErrorCodes m_ErrorCode;
        /// <summary>
        /// Error code
        /// </summary>
        public virtual ErrorCodes ErrorCode
        {
            get
            {
                return m_ErrorCode;
            }
            set
            {
                if (m_ErrorCode != value)
                {
                    m_ErrorCode = value;
                }
            }
        }
    }

    public class BaseObjectCollection<T> : List<T>
	{
		#region Constructor
		public BaseObjectCollection()
		{
		}
		#endregion

        #region Member Functions
        /// <summary>
        /// Returns the first element whose name is exactly equal, case-sensitive, or null.
        /// </summary>
        public PaintProjectObject GetBaseObjectByName(string name)
        {
            // Find the component with the given name
            foreach (T component in this)
                if ((component as PaintProjectObject).Name == name)
                    return component as PaintProjectObject;
            return null;
        }

        public PaintProjectObject GetBaseObjectByID(String id)
        {
            // Find the component with the given id
            foreach (T component in this)
                if ((component as PaintProjectObject).ID == id)
                    return component as PaintProjectObject;
            return null;
        }
        #endregion


        public bool NameIsValid(string name)
        {
            PaintProjectObject collidingObj;
            return NameIsValid(name, null, out collidingObj);
        }

        /// <summary>
        /// Compares lowercased names, so "Path1" clashes with "path1", and null or empty names are
        /// invalid. excludingObj is skipped by reference, so an object checked against its own
        /// current name does not clash with itself. collidingObj reports the first clash.
        /// </summary>
        public bool NameIsValid(string name, PaintProjectObject excludingObj, out PaintProjectObject collidingObj)
        {
            bool valid = true;
            collidingObj = null;
            if (string.IsNullOrEmpty(name))
                return false;
            foreach (T component in this)
			{
				PaintProjectObject projectObj = component as PaintProjectObject;
                if (projectObj != excludingObj && projectObj.Name.ToLower() == name.ToLower())
				{
                    valid = false;
                    collidingObj = projectObj;
                    break;
				}
			}
            return valid;
        }


        /// <summary>
        /// Static form over a base-object collection with the same first-match-or-null rule as the
        /// instance lookup.
        /// </summary>
        public static PaintProjectObject GetBaseObjectByID(BaseObjectCollection<PaintProjectObject> ic, String id)
        {
            // Find the component with the given id
            foreach (PaintProjectObject component in ic)
                if (component.ID == id)
                    return component;
            return null;
        }
    }
}
