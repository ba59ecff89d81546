using System.Globalization;


namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    #region Class IpsBrush
    // class IpsBrush

    /// <summary>
    /// Represents a brush 
    /// Describes a brush with all parameters
    /// </summary>
    /// <remarks>
    /// Documentation see the paintbrush_sp_brushspec.htm file
    /// </remarks>
    internal class IpsBrush : IBrush
    {
        #region Properties

        double[] m_Values;
        string _description;
        private BrushTable _table;
        /// <summary>
        /// Number format provider.This is used to convert between string and double
        /// </summary>
        private NumberFormatInfo m_FormatProvider = new NumberFormatInfo();


        /// <summary>
        /// owner must not be null, because both setters mark it dirty.
        /// </summary>
        internal IpsBrush(double[] values, BrushTable owner)
        {
            // A fixed "." decimal separator makes ToString output independent of the current
            // culture.
            m_FormatProvider = new NumberFormatInfo();
            m_FormatProvider.NumberDecimalSeparator = ".";
            m_Values = values;
            _table = owner;
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                //mark the table as dirty since it has changed
                _table.IsDirty = true;

            }
        }

        /// <summary>
        /// The values
        /// arry of values that together represents the brush channels
        /// </summary>
        public double[] Values
        {
            get
            {
                return m_Values;
            }
            set
            {
                // Only assigning a new array marks the table dirty. Changing elements in place
                // does not.
                m_Values = value;
                _table.IsDirty = true;

            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Converts the brush to string representation
        /// </summary>
        /// <returns>The string representation</returns>
        public override string ToString()
        {
            // Values are joined by commas, so {1.5, 20} gives "1.5,20" and an empty array gives
            // "". With "." as the decimal separator, the commas stay unambiguous.
            string tempString = "";
            foreach (double tempValue in m_Values)
            {
                if (tempString == "")
                {
                    tempString = tempValue.ToString(m_FormatProvider);
                }
                else
                {
                    tempString += "," + tempValue.ToString(m_FormatProvider);
                }
            }
            return tempString;

        }

        #endregion Methods

    } // class IpsBrush


    #endregion

    #region Class BrushChannel

    /// <summary>
    /// Represents a brush channel
    /// </summary>
    /// <remarks>
    /// See the brushspec in the PaintBrush package
    /// </remarks>
    public class BrushChannel :  IBrushChannel
    {
        #region Fields
        private int m_max;
        private int m_min;
        private string m_name = string.Empty;
        private string m_unit = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The name of the brush channel</param>
        /// <param name="unit">The unit of the brush channel</param>
        /// <param name="max">The maximum value of the brush channel</param>
        /// <param name="min">The minimum value of the brush channel</param>
        public BrushChannel(string name, string unit, int max, int min)
        {
            // The constructor takes max before min. Nothing here or in the setters checks that min
            // is not above max.
            m_name = name;
            m_unit = unit;
            m_max = max;
            m_min = min;
        }

        #endregion
        #region Properties

        /// <summary>
        /// The brush channel name
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// The unit of this brush channel
        /// </summary>
        public string Unit
        {
            get
            {
                return m_unit;
            }
            set
            {
                m_unit = value;
            }
        }

        /// <summary>
        /// The maximum value that can be assigned to this brush channel
        /// </summary>
        public int Max
        {
            get
            {
                return m_max;
            }
            set
            {
                m_max = value;
            }
        }

        /// <summary>
        /// The minimum value of this channel
        /// </summary>
        public int Min
        {
            get
            {
                return m_min;
            }
            set
            {
                m_min = value;
            }
        }

        #endregion

    } // class BrushChannel
    #endregion
}
