namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
	/// <summary>
	/// Structure of clipping plane number
	/// </summary>
	public struct ClippingNumber
	{
        /// <summary>
        /// X axis clipping plane number
        /// </summary>
		public int XClippingPlanes
		{
			// Negative counts are clamped to zero, so a stored count is never below zero.
			set { if (value < 0) x = 0; else x = value; }
			get { return x; }
		}

        /// <summary>
        /// Y axis clipping plane number
        /// </summary>
		public int YClippingPlanes
		{
			set { if (value < 0) y = 0; else y = value; }
			get { return y; }
		}

        /// <summary>
        /// Z axis clipping plane number
        /// </summary>
		public int ZClippingPlanes
		{
			set { if (value < 0) z = 0; else z = value; }
			get { return z; }
		}

		/// <summary>
		/// Backing fields are written only through the clamping setters or by default
		/// initialization, so each stays at zero or above.
		/// </summary>
		int x, y, z;

		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="xClippingPlanes">X axis clipping plane number</param>
        /// <param name="yClippingPlanes">Y axis clipping plane number</param>
        /// <param name="zClippingPlanes">Z axis clipping plane number</param>
		public ClippingNumber(int xClippingPlanes, int yClippingPlanes, int zClippingPlanes)
			: this()
		{
			XClippingPlanes = xClippingPlanes;
			YClippingPlanes = yClippingPlanes;
			ZClippingPlanes = zClippingPlanes;
		}

		/// <summary>
		/// Check whether all clipping plane numbers are zero
		/// </summary>
		public bool IsZero()
		{
			// A struct built with the default constructor also reports zero, since all three
			// fields start at zero.
			return (x == 0 && y == 0 && z == 0);
		}

		/// <summary>
		/// Chcek whether any calculated clipping plane number is negative 
		/// </summary>
		public bool IsNegative()
		{
			// Because the setters clamp negatives to zero, this returns false for any value set
			// through the properties.
			return (x < 0 || y < 0 || z < 0);
		}


		/// <summary>
		/// Define whether two clipping plane numbers are equal
		/// </summary>
		public static bool operator == (ClippingNumber operand1, ClippingNumber operand2)
		{
			// Compares the three counts field by field; != below is its exact negation.
			return (operand1.x == operand2.x && operand1.y == operand2.y && operand1.z == operand2.z);
		}

		/// <summary>
        /// Define whether two clipping plane numbers are not equal
        /// </summary>
		public static bool operator != (ClippingNumber operand1, ClippingNumber operand2)
		{
			return !(operand1.x == operand2.x && operand1.y == operand2.y && operand1.z == operand2.z);
		}


		#region implemented abstract members of ValueType

		/// <summary>
		/// Overrides Object.Equals(). 
		/// </summary>
		/// <remarks>
		/// Returns we not implement while there is no need to use.
		/// </remarks>
		public override bool Equals(object obj)
		{
			// Equals ignores its argument and GetHashCode is constant, so these give no real
			// comparison; use == and != instead.
			return true;
		}

		/// <summary>
		/// Overrides Object.GetHashCode(). 
		/// </summary>
		/// <remarks>
		/// Returns we not implement while there is no need to use.
		/// </remarks>
		public override int GetHashCode()
		{
			return 0;
		}

		#endregion
	}
}
