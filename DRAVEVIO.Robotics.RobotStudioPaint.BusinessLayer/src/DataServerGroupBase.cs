namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	using System;

	/// <summary>
	/// Server Group Base which holds different Tags
	/// </summary>
	public abstract class DataServerGroupBase : IDataServerGroup
	{
		#region Protected properties

		/// <summary>
		/// Default polling interval in milliseconds, 200 ms. Zero switches the group to change-only
		/// notification in FireOnGroupDataUpdate.
		/// </summary>
		protected uint _updaterate = 200; //milliseconds
		protected bool _dataHasChanged = false;

		#endregion

		#region Constructors

		protected DataServerGroupBase()
		{
		}

		#endregion

		#region Events

		/// <summary>
		/// Event for Group Update
		/// </summary>
		public event GroupUpdateCallback OnGroupUpdate;

		#endregion

		#region Properties

		internal bool DataHasChanged
		{
			get => _dataHasChanged;
			set => _dataHasChanged = value;
		}

		#endregion

		#region Methods

		/// <summary>
		/// With an update rate of zero, listeners are only notified when data has changed. With any
		/// other rate they are notified on every call. The changed flag is cleared after each call
		/// that is not skipped.
		/// </summary>
		protected void FireOnGroupDataUpdate()
		{
			if (_updaterate == 0 && !_dataHasChanged)
				return;

			if (OnGroupUpdate != null)
			{
				OnGroupUpdate(this);
			}

			_dataHasChanged = false;
		}

		#region Abstract Methods
		/// <summary>
		/// Add Tag
		/// </summary>
		/// <param name="TagName"></param>
		/// <returns></returns>
		public abstract IDataServerTag AddTag(string TagName);
		/// <summary>
		/// Remove all tags
		/// </summary>
		/// <returns></returns>
		public abstract bool RemoveAllTags();
		/// <summary>
		/// Remove tag
		/// </summary>
		/// <param name="Tag"></param>
		/// <returns></returns>
		public abstract bool RemoveTag(IDataServerTag Tag);
		/// <summary>
		/// List of tags
		/// </summary>
		public abstract IDataServerTag[] TagList { get; }
		/// <summary>
		/// Group name
		/// </summary>
		public abstract string Name { get; }
		/// <summary>
		/// Update rate
		/// </summary>
		public abstract uint UpdateRate
		{
			get;
			set;
		}
		/// <summary>
		/// specifies if the server tag is active or not
		/// </summary>
		public abstract bool Active
		{
			get;
			set;
		}
		#endregion

		#endregion

		#region IDisposable members

		private bool _disposed = false;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the disposed flag is set here. A second call returns early, so derived overrides
		/// can rely on a single run.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_disposed)
				return;

			_disposed = true;
		}

		public bool IsDisposed
		{
			get { return _disposed; }
		}

		#endregion Dispose members
	}
}
