/*
 * Holds the descriptive data of a server, namely its type, protocol, node address, display name,
 * plant-structure location and image, and runs the shared part of disposal for derived servers.
 * The four-argument constructor stores node as IPAddress and name as Name. The location is set
 * only through SetPlantStructureLocation.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	using DRAVEVIO.Robotics.RobotStudio;
	using System;
	using System.Drawing;

	public abstract class ServerBase : IServer
	{
		#region Private Members

		private ServerTypes _serverType;
		private string _plantStructureLocation;
		private string _protocol;
		private string _IPAddress;
		private string _alias;
		private Image _image;

		#endregion Private Members

		#region Constructors

		public ServerBase()
		{
		}

		public ServerBase(ServerTypes serverType, string protocol, string name, string node)
		{
			this._serverType = serverType;
			this._protocol = protocol;
			this._IPAddress = node;
			this._alias = name;
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Plant Structure Location
		/// </summary>
		public string PlantStructureLocation
		{
			get { return _plantStructureLocation; }
		}

		/// <summary>
		/// Get/Set server type
		/// </summary>
		public ServerTypes ServerType { get => _serverType; set => _serverType = value; }

		/// <summary>
		/// Protocol
		/// </summary>
		public string Protocol { get => _protocol; }


		public PaintController ParentMachine { get; }

		/// <summary>
		/// IP Address
		/// </summary>
		public string IPAddress { get => _IPAddress; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get { return _alias; }
			set { _alias = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sets the plant structure location
		/// </summary>
		/// <param name="location"></param>
		public void SetPlantStructureLocation(string location)
		{
			this._plantStructureLocation = location;
		}

		#endregion

		#region Image

		/// <summary>
		/// Server Image
		/// </summary>
		public virtual Image Image
		{
			get { return _image; }
		}

		#endregion

		#region IDisposable members

		/// <summary>
		/// Derived servers release their own resources here; it is called with true on every
		/// Dispose() call, so it must tolerate repeated calls.
		/// </summary>
		public abstract void Dispose(bool disposing);

		public void Dispose()
		{
			// The image is disposed and nulled first, so a second Dispose() call does not dispose
			// it again.
			if (_image != null)
			{
				_image.Dispose();
				_image = null;
			}

			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

	}
}
