namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
	/// <summary>
	/// Structure of the patch filter size
	/// </summary>
	public struct FilterSize
	{
        /// <summary>
        /// X axis length filter percent of the bounding box
        /// </summary>
		public decimal XPercent
		{
			set 
            { 
                // Only values in (0, 100] are kept; zero, negatives and anything above 100 all
                // become 0, e.g. 150 is stored as 0.
                if (value > 0 && value <= 100)
                {
                    xPercent = value;
                }
                else 
                    xPercent = 0; 
            }
			get { return xPercent; }
		}

        /// <summary>
        /// Y axis length filter percent of the bounding box
        /// </summary>
		public decimal YPercent
		{
			set 
            { 
                if (value > 0 && value <= 100)
                {
                    yPercent = value; 
                }
                else
                    yPercent = 0;            
            }
			get { return yPercent; }
		}

        /// <summary>
        /// Z axis length filter percent of the bounding box
        /// </summary>
		public decimal ZPercent
		{
			set 
            { 
                if (value > 0 && value <= 100)
                {
                    zPercent = value;
                }
                else
                zPercent = 0; 
            }
			get { return zPercent; }
		}

		/// <summary>
		/// Zero in any field means no filter percent is set for that axis.
		/// </summary>
		decimal xPercent, yPercent, zPercent;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xPercent">X axis length filter percent of the bounding box</param>
		/// <param name="yPercent">Y axis length filter percent of the bounding box</param>
		/// <param name="zPercent">Z axis length filter percent of the bounding box</param>
		public FilterSize(decimal xPercent, decimal yPercent, decimal zPercent)
			: this()
		{
			// Assigning through the properties applies the range check to constructor arguments as
			// well.
			XPercent = xPercent;
			YPercent = yPercent;
			ZPercent = zPercent;
		}
	}
}
