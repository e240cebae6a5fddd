#undef _DEBUG

using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using IQExceptions;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// A node on the IQ network, reached over a communications stream.
	/// </summary>
	public class IQNetNode
	{
		private bool   connected;

		public bool UseDHCP;
		public System.Net.IPAddress SrcIPAddr = System.Net.IPAddress.None;
        public System.Net.IPAddress DestIPAddr = System.Net.IPAddress.None;
        public System.Net.IPAddress SubnetMask = System.Net.IPAddress.None;
        public System.Net.IPAddress Gateway = System.Net.IPAddress.None;
        public byte[] MacAddr = new byte[6];
        public byte[] SerialNr = new byte[16];

		/// <summary>
		/// Communications stream.  This object represents some kind of communication stream
		/// between this node and the destination.  It relies on a PHY module to create and manage
		/// the stream.
		/// </summary>
		public IPhyStream stream;

		/// <summary>
		/// Node address. 0x0000 is broadcast, 0xffff is this node, 0xfffe is the router
		/// </summary>
		public ushort NodeAddr;

        internal IQTCP protocol;
		
		/// <summary>
		/// Set while the receive thread handles stream reads.
		/// </summary>
		public bool handlingReceive;

		/// <summary>
		/// Info variable
		/// </summary>
		internal DateTime LastSent = DateTime.Now;

		/// <summary>
		/// Info variable
		/// </summary>
		internal DateTime LastReceived = DateTime.Now;
		public uint maxMessageSize = 1024;

		public bool ProxyChild;
		public int keepAliveRate;

		private ushort dstIPPort;
		private ushort srcIPPort;
		private int connectionTimeout = 20 * 1000;

		public IQNetNode( IPAddress src, IPAddress dest, object caller, int connectionTimeout)
		{
			this.SrcIPAddr				= src;
			this.DestIPAddr				= dest;
			this.protocol				= (IQTCP)caller;
			this.stream					= null;
			this.connected				= false;
			this.ProxyChild				= false;
			this.dstIPPort				= 3804;
			this.srcIPPort				= 3804;
			this.connectionTimeout		= connectionTimeout;
		}

		public IQNetNode( IPAddress src, IPAddress dest, object caller, IPhyStream s, int connectionTimeout )
		{
			this.SrcIPAddr				= src;
			this.DestIPAddr				= dest;
			this.protocol				= (IQTCP)caller;
			this.stream					= s;
			this.connected				= true;
			this.ProxyChild				= false;
			this.dstIPPort				= 3804;
			this.srcIPPort				= 3804;
			this.connectionTimeout		= connectionTimeout;
		}

		public IQNetNode( IPAddress src, IPAddress dest, object caller, Socket s, int connectionTimeout )
		{
			this.SrcIPAddr				= src;
			this.DestIPAddr				= dest;
			this.protocol				= (IQTCP)caller;
			IPEndPoint ep				= (IPEndPoint)s.RemoteEndPoint;
			IPEndPoint ep2				= (IPEndPoint)s.LocalEndPoint;
			this.dstIPPort				= (ushort)ep.Port;
			this.srcIPPort				= (ushort)ep2.Port;
			PhyAddress destination		= new PhyAddress( dest, dstIPPort );
			PhyAddress source			= new PhyAddress( src, srcIPPort );

			stream						= protocol.Phy.getStream( source, destination, PhyStreamFlags.TCP_STREAM, s );

			connected					= true;
			ProxyChild					= true;
			this.connectionTimeout		= connectionTimeout;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RecreateSocket()
		{
			if( !connected )
			{
				if( stream != null )
				{
					stream.Close();
				}
				PhyAddress src		= new PhyAddress( this.SrcIPAddr, this.srcIPPort );
				PhyAddress dest		= new PhyAddress( DestIPAddr, dstIPPort );
				this.stream			= protocol.Phy.getStream( src, dest, PhyStreamFlags.TCP_STREAM, connectionTimeout );
				connected			= true;
			}
		}

		public void InfoMessage(NetMsgTypes MsgType, string s)
		{
		}

		public void tcpReceiveThread()
		{
			try
			{
				//--------------------------------------
				//	if we are not connected, 
				if( stream == null || !connected )
				{
					LastSent		= DateTime.Now;
					
					RecreateSocket();
					protocol.SendDisco( NodeAddr, FLAGS.IQMSGFLAG_GUARANTEED );
					protocol.SendGetConfigState( NodeAddr, FLAGS.IQMSGFLAG_GUARANTEED );
					protocol.SendSubscibeEventLog( NodeAddr, FLAGS.IQMSGFLAG_GUARANTEED );
				}
				else
				{
					while( true )
					{
						
						IQFRAME f				= new IQFRAME();

						lock( stream )
						{
							if( stream.BytesAvailable() < IQNetHeader.HEADER_LEN_DEFAULT )
							{
								Thread.Sleep( 10 );
							}
							if( stream.BytesAvailable() < IQNetHeader.HEADER_LEN_DEFAULT )
							{
								break;
							}

							byte[] b			= stream.Receive( 0x02, IQTCP.TIMEOUT );
							if( b == null || b.Length < 0x02 || b[1] < 0x02 )
							{
								break;
							}
							byte[] bytes		= stream.Receive( (ushort)b[1]-0x02, IQTCP.TIMEOUT );

							f.Header			= new IQNetHeader( b[0], b[1], bytes );
							
							if( f.Header.Version == IQTCP.IQNET_CURRENT_VERSION )
							{
								int len = (int)f.Header.TotalPacketLength - (int) b[1];
								if( len > 0 )
								{
									PhyAddress destination;
									f.Payload	= stream.Receive( out destination, len, IQTCP.TIMEOUT );
																
								}
							}
						}
						
						if( f.Header.Version != IQTCP.IQNET_CURRENT_VERSION )
						{
							break;
						}

						//	application finished, close the socket
						if( f.Header.Method == (ushort)METHODS.GOODBYE )
						{
							protocol.FireConnectionInactive(this);						
						}
						LastReceived = DateTime.Now;
						protocol.PostIncomingMessage( f );
							
					} // while
				} // if current state is connected
			}
			catch( NetworkException ne )
			{
				int code = (int) ne.Code;
				connected = false;
				handlingReceive = false;
			}
			catch( System.Exception )
			{
				connected = false;
				handlingReceive = false;
			}
			finally
			{
				handlingReceive = false;
			}
		}

		public void Disconnect()
		{
			connected		= false;
			if( stream != null )
			{
				stream.Close();
			}
		}

		public bool Connected
		{
			get
			{
				return connected;
			}
		}

		public void SendTheFrame( byte[] buf, int len )
		{
			InfoMessage(NetMsgTypes.GTSend, string.Format( "TCP Send {0} bytes to {1}", len, DestIPAddr.ToString() ) );
			if( connected )
			{
				if( stream == null )
				{
					return;
				}

				try
				{
					stream.Send( buf, len, IQTCP.TIMEOUT );
				}
				catch( System.Exception )
				{
					//	if we get here, we could not send the data.  The
					//	socket has been disconnected.
					//	Since we are disconnected, we want to restart
					//	the communications with the lower transport layer.
					connected = false;
					RecreateSocket();
				}
			}
		}
	}
}
