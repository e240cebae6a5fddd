using System.Net.Sockets;
using System.Collections;
using System.Security.Permissions;
using System.IO;


namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// Base implementation of a PHY layer that uses TCP connections.  If you want to derive a PHY from TCPPhy
	/// you must override the Phy.GetStream( PhyAddress, PhyAddress, int, int ) method.
	/// </summary>

	public class TCPPhy : IPhy
	{

		private Hashtable startupParams;
		private bool running;

		#region TCPPhy constructor

		/// <summary>
		/// Construct a TCPPhy object.
		/// </summary>

		public TCPPhy()
		{
			running = false;
		}

		#endregion

		#region Device initialization and de-initialization

		#region Phy.Start()

		/// <summary>
		/// Sets up the PHY and prepares it to send and receive messages.  This must be called by
		/// a PHY before starting protocol operations.  It detects devices, cleans up old network
		/// state, or does a variety of PHY-specific setup operations.
		/// 
		/// The startupParams HashTable contains startup parameters.
		/// The object details can be found in the Help File or in the NetResources.cs file in type "eIQConfig"
		/// </summary>
		/// <param name="startupParams">Hashtable of parameters.</param>

		public void Start(Hashtable startupParams)
		{
			this.startupParams = startupParams;
			running = true;
		}

		#endregion

		#region Phy.Stop()

		/// <summary>
		/// Unloads the PHY's resource and detaches from hardware devices.  isActive() returns 
		/// false after this method is called.
		/// </summary>

		public void Stop()
		{
			running = false;
		}

		#endregion

		#region Phy.isActive()

		/// <summary>
		/// Reports on whether or not the interface is alive.
		/// </summary>
		/// <returns>True if the phy is active. False if it is not.</returns>

		public bool isActive()
		{
			return running;
		}

		#endregion

		#endregion

		#region Communications calls

		/// <summary>
		///  getStream - use an array of three addresses to create 
		///  a new stream object on behalf of the Protocol.  This includes the
		///  from, to, and the packet address (if necessary)
		/// </summary>
		/// <param name="src">Source Address</param>
		/// <param name="dest">Destination Address</param>
		/// <param name="flags">Special handling flags, e.g. TCP_STREAM or UDP_STREAM (defined in PhyStreamFlags)</param>
		/// <param name="connectionTimeout">Amount of time, in milliseconds, to wait for a connection to be established</param>
		/// <returns>The construct stream.</returns>

		public IPhyStream getStream( PhyAddress src, PhyAddress dest, int flags, int connectionTimeout )
		{
			if( flags == PhyStreamFlags.TCP_STREAM )
			{
				return new TCPStream( dest, connectionTimeout );
			}
			else if( flags == PhyStreamFlags.UDP_STREAM )
			{
				return new UDPStream(src, dest);
			}
			else
			{
				throw new NetworkException( NetworkException.CODES.PHY_HANDLE_ERROR );
			}
		}

		/// <summary>
		/// Retrieve a tcp stream with this overloaded version of getStream.  This will be proxy connection.
		/// </summary>
		/// <param name="src">Source Address.</param>
		/// <param name="dest">Destination Address.</param>
		/// <param name="flags">Same as PhyStreamFlags.TCP_STREAM flag (see getStream method).</param>
		/// <param name="protocolPrimative">This is a socket.</param>
		/// <returns></returns>
		public IPhyStream getStream( PhyAddress src, PhyAddress dest, int flags, object protocolPrimative )
		{
			IPhyStream ret = new TCPStream( dest, (Socket) protocolPrimative );
			return ret;
		}

		#endregion
	}
}
