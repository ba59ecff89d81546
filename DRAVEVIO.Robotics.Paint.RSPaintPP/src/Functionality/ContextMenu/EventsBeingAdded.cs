/*
 * Holds the values that describe one event while it is being added: an indicator object, a 3D
 * position, a brush number, and an applicator number and condition kept as strings. Each property
 * reads and writes its own backing field with no checks, so null or default values pass through
 * unchanged.
 */
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu
{
	internal class EventsBeingAdded
	{
		private IndicatorObject eventObject;

		private Vector3 eventPosition;

		private int eventBrushNumber;

		private string eventApplicatorNumber;

		private string eventCondition;

		public IndicatorObject EventObject
		{
			get
			{
				return this.eventObject;
			}
			set
			{
				this.eventObject = value;
			}
		}

		public Vector3 EventPosition
		{
			get
			{
				return this.eventPosition;
			}
			set
			{
				this.eventPosition = value;
			}
		}

		public int EventBrushNumber
		{
			get
			{
				return this.eventBrushNumber;
			}
			set
			{
				this.eventBrushNumber = value;
			}
		}

		public string EventApplicatorNumber
		{
			get
			{
				return this.eventApplicatorNumber;
			}
			set
			{
				this.eventApplicatorNumber = value;
			}
		}

		/// <summary>
		/// The property name differs from its backing field, eventCondition.
		/// </summary>
		public string ConditionalParameter
		{
			get
			{
				return this.eventCondition;
			}
			set
			{
				this.eventCondition = value;
			}
		}
	}
}
