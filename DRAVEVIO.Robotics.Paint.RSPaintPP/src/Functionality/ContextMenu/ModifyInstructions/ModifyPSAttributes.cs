/*
 * Holds the editable values of one paint-stroke instruction for a property grid, and supplies the
 * drop-down choices for speed, zone and tool. ModifyPSAttributes is a plain value holder: a caller
 * fills it through one of the AssignAttributes overloads, then the grid reads and writes it
 * through its properties. The grid calls the three converters each time it needs choices, and each
 * converter reads the active station's active task at that moment, so the lists follow whichever
 * task is active then. Speed and zone lists come from Helper through an LgTask wrapper, while tool
 * names are collected directly from the task's tool data declarations. NullPaintLException writes
 * a warning to the add-in log as soon as it is constructed.
 */
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions
{    
	/// <summary>
	/// The grid looks up the default property by this exact name, spelling included, so renaming
	/// the PaintStoke property without changing this string leaves the grid with no default
	/// property.
	/// </summary>
	[DefaultProperty("PaintStoke")]
    public class ModifyPSAttributes
    {
        # region "Fields"
        /// <summary>
        /// Offsets along X, Y and Z in millimetres, per the Category attribute; decimal keeps typed
        /// values exact, so 0.1 stays 0.1.
        /// </summary>
        private decimal _xPosition = 0;
        private decimal _yPosition = 0;
        private decimal _zPosition = 0;
        /// <summary>
        /// DefaultValue attributes on the properties only tell the grid which value counts as
        /// unchanged and what Reset restores. They never initialise these fields, so the strings
        /// stay null until AssignAttributes runs.
        /// </summary>
        private string _strSpeed;
        private string _strZone;
        private string _strTool;
        private string _strPaintStoke;
        /// <summary>
        /// These start at 0 even though the Approach and Depart properties carry DefaultValue(100),
        /// for the same reason: the attribute does not write the field.
        /// </summary>
        private double _approachOffset = 0;
        private double _departOffset = 0;
        #endregion

        # region "Proprties"

        [Description("")]
        [Category("Translation(mm)")]
        [DefaultValue(0)]
        public decimal X
        {
            get
            {
                return this._xPosition;
            }
            set
            {
                this._xPosition = value;
            }
        }

        [DefaultValue(0)]
        [Description("")]
        [Category("Translation(mm)")]
        public decimal Y
        {
            get
            {
                return this._yPosition;
            }
            set
            {
                this._yPosition = value;
            }
        }

        [Category("Translation(mm)")]
        [DefaultValue(0)]
        [Description("")]
        public decimal Z
        {
            get
            {
                return this._zPosition;
            }
            set
            {
                this._zPosition = value;
            }
        }

        /// <summary>
        /// The grid shows the stroke name but offers no editing; only code sets it, through
        /// AssignAttributes.
        /// </summary>
        [ReadOnly(true)]
        public string PaintStoke
        {
            get
            {
                return this._strPaintStoke;
            }
            set
            {
                this._strPaintStoke = value;
            }
        }

        /// <summary>
        /// SpeedConverter gives this property its drop-down; because that converter reports its
        /// values as exclusive, the grid shows a fixed list and does not accept typed text.
        /// </summary>
        [TypeConverterAttribute(typeof(SpeedConverter))]
        [DefaultValue("v100")]
        [Description("The speed of the TCP")]
        public string Speed
        {
            get
            {
                return this._strSpeed;
            }
            set
            {
                this._strSpeed = value;
            }
        }

        [TypeConverterAttribute(typeof(ToolConverter))]
        [DefaultValue("tool0")]
        [Description("The TCP of the tool is the point moved to the specified" +
            " destination position")]
        public string Tool
        {
            get
            {
                return this._strTool;
            }
            set
            {
                this._strTool = value;
            }
        }

        [TypeConverterAttribute(typeof(ZoneConverter))]
        [DefaultValue("z10")]
        [Description("Zone data define how close the TCP must be to the programmed"
            + " position before it starts moving towards the next position")]
        public string Zone
        {
            get
            {
                return this._strZone;
            }
            set
            {
                this._strZone = value;
            }
        }

        /// <summary>
        /// No range check is made, so a negative or zero offset is stored as given.
        /// </summary>
        [DefaultValue(100)]
        [Description("")]
        [Category("Offset(mm)")]
        public double Approach
        {
            get
            {
                return this._approachOffset;
            }
            set
            {
                this._approachOffset = value;
            }
        }

        [Category("Offset(mm)")]
        [DefaultValue(100)]
        [Description("")]
        public double Depart
        {
            get
            {
                return this._departOffset;
            }
            set
            {
                this._departOffset = value;
            }
        }
        #endregion

        /// <summary>
        /// Sets all nine values in property order; each setter only stores its argument, so the
        /// order has no effect on the result.
        /// </summary>
        public void AssignAttributes(decimal _xPositionVal, decimal _yPositionVal,
            decimal _zPositionVal, string strSpeedVal, string strZoneVal, 
            string strToolVal, string strPaintStroke, double approachOffset,
            double departOffset)
        {
            this.X = _xPositionVal;
            this.Y = _yPositionVal;
            this.Z = _zPositionVal;
            this.Speed = strSpeedVal;
            this.Zone = strZoneVal;
            this.Tool = strToolVal;
            this.PaintStoke = strPaintStroke;
            this.Approach = approachOffset;
            this.Depart = departOffset;
        }
        /// <summary>
        /// Leaves X, Y and Z untouched. For example, after the nine-argument call with X = 5, this
        /// overload keeps X at 5; on a fresh object X stays 0.
        /// </summary>
        public void AssignAttributes(string strSpeedVal, string strZoneVal,
            string strToolVal, string strPaintStroke, double approachOffset,
            double departOffset)
        {
            this.Speed = strSpeedVal;
            this.Zone = strZoneVal;
            this.Tool = strToolVal;
            this.PaintStoke = strPaintStroke;
            this.Approach = approachOffset;
            this.Depart = departOffset;
        }
    }
    /// <summary>
    /// Custom collection for the speeddata
    /// </summary>
    public class SpeedConverter : StringConverter
    {
        /// <summary>
        /// Overwritten on every GetStandardValues call and read nowhere else, so nothing carries
        /// over between calls.
        /// </summary>
        RsTask rsTask;
        Station station;
        /// <summary>
        /// Returns true if this object supports a standard set of values
        /// that can be picked from a list.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Returns a collection of standard values for the data type this 
        /// validator is designed for when provided with the specified context.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                // This empty list is replaced by the one Helper returns.
                ArrayList myValues = new ArrayList();
                // If the active project is not a Station, the cast yields null and the next line
                // throws. The catch below logs it and the grid receives null instead of a
                // collection.
                station = Project.ActiveProject as Station;
                rsTask = station.ActiveTask;
                LgTask lgTask = new LgTask(rsTask);
                myValues = new ArrayList(Helper.GetSpeedData(lgTask));
                // Wraps the helper's list in the collection type the grid expects, keeping the
                // order the helper produced.
                return new TypeConverter.StandardValuesCollection(myValues);
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns true if the collection returned from GetStandardValues is an 
        /// exhaustive list of possible values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // True makes the grid offer only the listed values and refuse free text.
            return true;
        }
    }
    /// <summary>
    /// Custom collection for the zonedata
    /// </summary>
    public class ZoneConverter : StringConverter
    {
        RsTask rsTask;
        Station station;
        /// <summary>
        /// Returns true if this object supports a standard set of values
        /// that can be picked from a list.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Returns a collection of standard values for the data type this 
        /// validator is designed for when provided with the specified
        /// context.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                // Same sequence as SpeedConverter, but the list comes from Helper.GetZoneData.
                ArrayList myValues = new ArrayList();
                station = Project.ActiveProject as Station;
                rsTask = station.ActiveTask;
                LgTask lgTask = new LgTask(rsTask);
                myValues = new ArrayList(Helper.GetZoneData(lgTask));
                return new TypeConverter.StandardValuesCollection(myValues);
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                // A failure in any step above, such as no active task, is logged and yields null
                // rather than a partial list.
                return null;
            }
        }
        /// <summary>
        /// Returns true if the collection returned from GetStandardValues is an 
        /// exhaustive list of possible values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }
    /// <summary>
    /// Custom collection for the tooldata
    /// </summary>
    public class ToolConverter : StringConverter
    {
        RsTask rsTask;
        /// <summary>
        /// Recreated on each call, so names from a previous task never remain in the list.
        /// </summary>
        ArrayList arrTool;
        Station station;
        /// <summary>
        /// Returns true if this object supports a standard set of values 
        /// that can be picked from a list.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns a collection of standard values for the data type this
        /// validator is designed for when provided with the specified context.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
        public override TypeConverter.StandardValuesCollection 
            GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                arrTool = new ArrayList();
                station = Project.ActiveProject as Station;
                rsTask = station.ActiveTask;
                // Walks every data declaration of the active task and keeps only tool data, in
                // declaration order; if the task has no tool data, an empty list is returned
                // rather than null.
                foreach (RsDataDeclaration dataDec in rsTask.DataDeclarations)
                {
                    if (dataDec is RsToolData)
                    {
                        // RsToolData is cast to ProjectObject only to read its Name, which becomes
                        // the drop-down text.
                        arrTool.Add((dataDec as ProjectObject).Name.ToString());
                    }
                }
                return new TypeConverter.StandardValuesCollection(arrTool);
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns true if the collection returned from GetStandardValues is 
        /// an exhaustive list of possible values.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // As with speed and zone, only names found in the task can be chosen.
            return true;
        }
    }
    /// <summary>
    /// Custom exception class for PaintL instruction is missing
    /// </summary>
    class NullPaintLException : ApplicationException
    {
        /// <summary>
        ///  Constructor 
        /// </summary>
        /// <param name="strMessage">Exception as string</param>
        public NullPaintLException(string strMessage) : base(strMessage)
        {
            // The warning is written when the exception is constructed, so it is logged even if
            // the object is never thrown. The message is appended with no separator: " at stroke
            // 3" gives "PaintL is missing at stroke 3".
            PaintAddin.OutputLog(LogMessageSeverity.Warning,
                "PaintL is missing" + strMessage);
        }
    }
}
