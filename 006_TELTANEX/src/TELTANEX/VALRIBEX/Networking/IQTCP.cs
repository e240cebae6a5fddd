/*
 * Carries IQ network frames over TCP/IP in one of two modes fixed by the constructor: direct mode
 * uses a broadcast stream and a TCP listener, and proxy mode routes discovery through a single
 * stream to a proxy host. Start opens the stream and launches up to four worker loops that poll
 * the shared running flag. udpThread reads frames from the broadcast or proxy stream, and
 * tcpServerThread hands the first frame of each accepted connection to HandleIncomingMessage.
 * nodeReceiveThread starts per-node readers, and keepAliveThread sends periodic discos and drops
 * silent nodes. HandleIncomingMessage builds and updates NodeList entries from disco payloads,
 * raises the connection events and queues the frame, while OutboundPut serializes outgoing frames
 * to the broadcast stream or to a node. NodeList is locked by every thread that walks or changes
 * it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Management;

namespace TELTANEX.VALRIBEX.Networking
{
	internal class IQTCP : Protocol
	{
		/// <summary>
		/// Used as milliseconds: it goes into the KeepAlivePeriod of outgoing discos, and
		/// keep-alive rates are applied with AddMilliseconds, so 10000 means one keep-alive disco
		/// every ten seconds.
		/// </summary>
		public static ushort REQUESTED_KEEP_ALIVE_RATE = 10000; // every 10 seconds
		/// <summary>
		/// Passed as the timeout argument of every stream Receive and Send call in this class.
		/// </summary>
		public static int TIMEOUT = 5000;
		/// <summary>
		/// When true, keepAliveThread still works out which nodes are due but sends them nothing;
		/// the 20-second silence removal is unaffected.
		/// </summary>
		public static bool SEND_KEEP_ALIVE_DISABLED = false;
        /// <summary>
        /// Incoming frames whose first byte differs from this are discarded, both by the
        /// first-message reader and by udpThread.
        /// </summary>
        public static byte IQNET_CURRENT_VERSION = IQNetHeader.HEADER_VERSION;
        
		/// <summary>
		/// Reads exactly one frame from a freshly accepted TCP connection on its own thread, then
		/// hands the frame and the still-open stream to HandleIncomingMessage so that a disco on it
		/// can become that node's connection.
		/// </summary>
		internal class TCPGetOneMessage
		{
			IPhyStream _stream;
			IQTCP _caller;

			public TCPGetOneMessage(IQTCP caller, IPhyStream stream)
			{
				_caller = caller;
				_stream = stream;
			}

			/// <summary>
			/// Every failure path closes the stream and returns, so a connection whose first frame
			/// is bad or cut short is dropped without creating a node.
			/// </summary>
			public void NodeGetFirstMessageThread()
			{
				IQFRAME frame = new IQFRAME();
				PhyAddress sender = null;
				//Get the first Header
				try
				{
					// The first two bytes are the header version and the full header length, which
					// counts these two bytes.
					byte[] rHdr = _stream.Receive((int)2, IQTCP.TIMEOUT);
					if (rHdr[0] != IQNET_CURRENT_VERSION) 
					{
						// bad packet, toss data from a previous version....
						Console.WriteLine("Dumping packet data due to bad version");
						_stream.Close();
						return;
					}
					// A header length below 2 would make the remaining byte count negative, so
					// such a connection is closed.
					if (rHdr[1] < 2)
					{
						_stream.Close();
						return;
					}
					// Reads the rest of the header: for a header length of 20 this is 18 more
					// bytes. The sender address comes from this receive.
					byte[] headerData = _stream.Receive(out sender, (int)(rHdr[1]-2), IQTCP.TIMEOUT);
					frame.Header = new IQNetHeader(rHdr[0], rHdr[1], headerData);
				}
				catch (NetworkException)
				{
					_stream.Close();
					return;
				}
				catch (Exception)
				{
					_stream.Close();
					return;
				}
				//Get the Payload
				try
				{
					// Example: TotalPacketLength 120 with HeaderLen 20 gives a 100-byte payload; a
					// total smaller than the header is treated as corrupt and the connection
					// closed.
					int payloadLength = (int)frame.Header.TotalPacketLength - (int)frame.Header.HeaderLen;
					if (payloadLength < 0)
					{
						_stream.Close();
						return;
					}
                    frame.Payload = _stream.Receive(out sender, payloadLength, TIMEOUT);
				}
				catch (NetworkException)
				{
					_stream.Close();
					return;
				}
				catch (Exception)
				{
					_stream.Close();
					return;
				}
				//parse the message fully and build
                _caller.HandleIncomingMessage(sender.Address, frame, _stream);
			}
		}


		/// <summary>
		/// When true, keepAliveThread no longer removes nodes that have been silent for 20 seconds;
		/// set through SetDeviceNoOffline.
		/// </summary>
		private bool DeviceNoOffline = false;

		/// <summary>
		/// A delegate that can be registered to receive notification that a new
		/// node has entered a network.
		/// </summary>
		public delegate bool ConnectionActiveHandler(Protocol proto, ushort NodeId, 
			ushort Cost, byte[] guid);
		/// <summary>
		/// The event delegate for registered ConnectionActiveHandlers.
		/// </summary>
		public event ConnectionActiveHandler ConnectionActive;
		/// <summary>
		/// A delegate that can be registered to receive notification that an active
		/// node has left the network.
		/// </summary>
		public delegate void ConnectionInactiveHandler(Protocol proto, ushort NodeId);
		/// <summary>
		/// The event delegate for registered ConnectionInactiveHandlers
		/// </summary>
		public event ConnectionInactiveHandler ConnectionInactive;
		/// <summary>
		/// A delegate that can be registered to receive notification that an active
		/// node has had its network address changed.
		/// </summary>
		public delegate void NodeAddressChangedHandler(Protocol proto, ushort AddressOld, 
			ushort AddressNew);
		/// <summary>
		/// The event delegate for registered NodeAddressChangedHandler.
		/// </summary>
		public event NodeAddressChangedHandler NodeAddressChanged;

		/// <summary>
		/// When true, a node newly learned from a disco is contacted at once with a disco, a
		/// config-state request and an event-log subscription.
		/// </summary>
		private bool connectOnDisco = false;

		/// <summary>
		/// The local adapter details below are filled by the constructors from the first adapter
		/// that matches. When none matches they keep these initial values, which are still written
		/// into every outgoing disco's network info.
		/// </summary>
		byte[] LocalMacAddr = new byte[6] {0,0,0,0,0,0,};
		IPAddress LocalIPAddr = System.Net.IPAddress.Any;
		IPAddress LocalSubnetMask = System.Net.IPAddress.Any;
		IPAddress LocalGateway = System.Net.IPAddress.Any;
		/// <summary>
		/// Discos carrying this GUID are ignored as our own, and AppendNetworkInfo writes it into
		/// every outgoing disco.
		/// </summary>
		byte[] AppGuid = new byte[16];
		/// <summary>
		/// Source node address of every frame built here and the Node value of outgoing discos.
		/// </summary>
		ushort myNodeAddress = 64000;

		/// <summary>
		/// Shared by all instances: Start adds the instance and Stop removes it.
		/// HandleIncomingMessage checks it to drop broadcasts that came from the adapter IP of any
		/// local instance.
		/// </summary>
		private static ArrayList ExtentSet = new ArrayList();

		/// <summary>
		/// Contains a list of all currently active nodes in the network.
		/// </summary>
		public ArrayList NodeList = null;

		/// <summary>
		/// In proxy mode, connectProxy dials this host and port. A node whose IP text equals
		/// proxyHost shares proxySocket and is skipped by nodeReceiveThread.
		/// </summary>
		private string proxyHost = "";
		private ushort proxyPort = 3804;
		/// <summary>
		/// Local port bound for the broadcast or proxy stream and, in direct mode, for the TCP
		/// listener.
		/// </summary>
		private ushort serverPort = 3804;
		bool LocalDHCP = false;
		
		/// <summary>
		/// Holds either the broadcast stream or the proxy connection. udpThread reads it under a
		/// lock, and it is replaced whenever it is reopened after an error.
		/// </summary>
		private IPhyStream udpStream;
		
		/// <summary>
		/// Polled by every worker loop; Start sets it just before launching them and Stop clears it
		/// so they exit on their next check.
		/// </summary>
		private bool running = false;

		// Thread handling for the udp connections.
		private Thread keepAliveT;
		private Thread udpT;
		private Thread nodeReceiveT;
		private Thread tcpServerT;

		//we now must have a proxy connection, ouch!
		private bool proxyConnection = false;
		/// <summary>
		/// When set, connectProxy first sends an information disco on a stream opened with
		/// getStream argument 1 and closes it, before opening the proxy connection.
		/// </summary>
		private bool proxyConnectionUDPConnect = false;
		/// <summary>
		/// Proxy connection socket: passed in by the proxy constructors, reused by
		/// connectProxy(true), replaced by connectProxy(false) and handed to the node whose IP
		/// equals proxyHost.
		/// </summary>
		private Socket proxySocket;
		/// <summary>
		/// Passed to getStream and to the IQNetNode constructors when connections are opened.
		/// </summary>
		private int connectionTimeout = 0;
		/// <summary>
		/// Proxy-mode constructor that finds the local adapter by MAC address.
		/// AdapterInfo.GetAdapters runs first so that AdapterInfo.Adapters is filled before the
		/// loop, and only the first matching adapter is used.
		/// </summary>
		public IQTCP(byte[] MACAddr, ushort localPort, ushort nodeAddress, 
			string proxyHost, ushort proxyPort, bool updConnect, Socket s, 
			bool connectOnDiscovery, int connectionTimeout, byte[] appGuid)
		{
			serverPort = localPort;
			connectOnDisco = connectOnDiscovery;
			NodeList = new ArrayList();
			NodeList = ArrayList.Synchronized(NodeList);
			myNodeAddress = nodeAddress;
			this.proxyHost = proxyHost;
			this.proxyPort = proxyPort;
			this.proxyConnection = true;
			this.proxyConnectionUDPConnect = updConnect;
			this.proxySocket = s;

			NodeList = new ArrayList();
			AdapterInfo.GetAdapters();
			this.connectionTimeout = connectionTimeout;
			foreach(IP_ADAPTER_INFO info in AdapterInfo.Adapters)
			{
				if(MacAddress.Equals(MACAddr, info.Address))
				{
					// The adapter's first listed IP, mask and gateway strings are parsed;
					// IPAddress.Parse throws FormatException on a string that is not an address.
					LocalIPAddr = System.Net.IPAddress.Parse(info.IpAddressList.IpAddress.String);
					LocalSubnetMask = System.Net.IPAddress.Parse(info.IpAddressList.IpMask.String);
					LocalGateway = System.Net.IPAddress.Parse(info.GatewayList.IpAddress.String);
					for(int i = 0; i < 6; i++)
					{
						LocalMacAddr[i] = info.Address[i];
					}
					// appGuid is stored only inside the match, so when no adapter matches, AppGuid
					// keeps its initial value.
					AppGuid = appGuid;
					// A DhcpEnabled value of 1 reads as enabled; any other value reads as
					// disabled.
					LocalDHCP = (info.DhcpEnabled == 1 ?  true : false);
					break;
				}
			}
		}

		/// <summary>
		/// Proxy-mode constructor that matches the adapter by comparing the text form of LocalIP
		/// with the adapter's first IP string.
		/// </summary>
		public IQTCP(IPAddress LocalIP, ushort localPort, ushort nodeAddress, 
			string proxyHost, ushort proxyPort, bool updConnect, Socket s, 
			bool connectOnDiscovery, int connectionTimeout, byte[] appGuid)
		{
			serverPort = localPort;
			connectOnDisco = connectOnDiscovery;
			NodeList = new ArrayList();
			myNodeAddress = nodeAddress;
			this.proxyHost = proxyHost;
			this.proxyPort = proxyPort;
			this.proxyConnection = true;
			this.proxyConnectionUDPConnect = updConnect;
			this.proxySocket = s;

			NodeList = new ArrayList();
			AdapterInfo.GetAdapters();
			this.connectionTimeout = connectionTimeout;
			foreach(IP_ADAPTER_INFO info in AdapterInfo.Adapters)
			{
				if(LocalIP.ToString() == info.IpAddressList.IpAddress.String)
				{
					LocalIPAddr = System.Net.IPAddress.Parse(info.IpAddressList.IpAddress.String);
					LocalSubnetMask = System.Net.IPAddress.Parse(info.IpAddressList.IpMask.String);
					LocalGateway = System.Net.IPAddress.Parse(info.GatewayList.IpAddress.String);
					for(int i = 0; i < 6; i++)
					{
						LocalMacAddr[i] = info.Address[i];
					}
					AppGuid = appGuid;
					LocalDHCP = (info.DhcpEnabled == 1 ?  true : false);
					break;
				}
			}
		}

		/// <summary>
		/// Direct-mode constructor that matches the adapter by name; proxyConnection stays false,
		/// so Start uses the broadcast stream and the TCP listener.
		/// </summary>
		public IQTCP(string AdapterName, ushort localPort, ushort nodeAddress, 
			bool connectOnDiscovery, int connectionTimeout, byte[] appGuid)
		{
			serverPort = localPort;
			connectOnDisco = connectOnDiscovery;
			myNodeAddress = nodeAddress;
			NodeList = new ArrayList();
			AdapterInfo.GetAdapters();
			this.connectionTimeout = connectionTimeout;
			foreach(IP_ADAPTER_INFO info in AdapterInfo.Adapters)
			{
				if(info.AdapterName.Equals(AdapterName))
				{
					LocalIPAddr = System.Net.IPAddress.Parse(info.IpAddressList.IpAddress.String);
					LocalSubnetMask = System.Net.IPAddress.Parse(info.IpAddressList.IpMask.String);
					LocalGateway = System.Net.IPAddress.Parse(info.GatewayList.IpAddress.String);
					for(int i = 0; i < 6; i++)
					{
						LocalMacAddr[i] = info.Address[i];
					}
					AppGuid = appGuid;
					LocalDHCP = (info.DhcpEnabled == 1 ?  true : false);
					break;
				}
			}

		}

		/// <summary>
		/// Direct-mode constructor that matches the adapter by MAC address.
		/// </summary>
		public IQTCP(byte[] MACAddr, ushort localPort, ushort nodeAddress, bool connectOnDiscovery, int connectionTimeout, byte[] appGuid)
		{
			serverPort = localPort;
			connectOnDisco = connectOnDiscovery;
			myNodeAddress = nodeAddress;
			NodeList = new ArrayList();
			AdapterInfo.GetAdapters();
			this.connectionTimeout = connectionTimeout;
			foreach(IP_ADAPTER_INFO info in AdapterInfo.Adapters)
			{
				if(MacAddress.Equals(MACAddr, info.Address))
				{
					LocalIPAddr = System.Net.IPAddress.Parse(info.IpAddressList.IpAddress.String);
					LocalSubnetMask = System.Net.IPAddress.Parse(info.IpAddressList.IpMask.String);
					LocalGateway = System.Net.IPAddress.Parse(info.GatewayList.IpAddress.String);
					for(int i = 0; i < 6; i++)
					{
						LocalMacAddr[i] = info.Address[i];
					}
					AppGuid = appGuid;
					LocalDHCP = (info.DhcpEnabled == 1 ?  true : false);
					break;
				}
			}
		}

		/// <summary>
		/// Direct-mode constructor that keeps LocalIP and appGuid even when no adapter matches. On
		/// a match, it fills mask, gateway, MAC and DHCP from that adapter.
		/// </summary>
		public IQTCP(IPAddress LocalIP, ushort localPort, ushort nodeAddress, bool connectOnDiscovery, int connectionTimeout, byte[] appGuid)
		{
			serverPort = localPort;
			connectOnDisco = connectOnDiscovery;
			myNodeAddress = nodeAddress;
			NodeList = new ArrayList();
			AdapterInfo.GetAdapters();
			LocalIPAddr = LocalIP;
			AppGuid = appGuid;
			this.connectionTimeout = connectionTimeout;
			foreach (IP_ADAPTER_INFO info in AdapterInfo.Adapters)
			{
				// Each adapter IP is parsed and compared by value with IPAddress.Equals rather
				// than by string.
				IPAddress parsedIp = System.Net.IPAddress.Parse(info.IpAddressList.IpAddress.String);
				if (this.LocalIPAddr.Equals(parsedIp))
				{
					LocalIPAddr = parsedIp;
					LocalSubnetMask = System.Net.IPAddress.Parse(info.IpAddressList.IpMask.String);
					LocalGateway = System.Net.IPAddress.Parse(info.GatewayList.IpAddress.String);
					for(int i = 0; i < 6; i++)
					{
						LocalMacAddr[i] = info.Address[i];
					}
					LocalDHCP = (info.DhcpEnabled == 1 ?  true : false);
					break;
				}
			}

		}

		~IQTCP()
		{

		}

		/// <summary>
		/// Gets the current ip address from the pc
		/// </summary>
		private string GetCurrentIPAddress()
		{
			// Queries WMI for IP-enabled adapter configurations and returns the first address of
			// the first result, or an empty string when the query yields none.
			ManagementObjectSearcher thisSearcher = 
			new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");

			ManagementObjectCollection theCollection = thisSearcher.Get();

			foreach (ManagementObject mo in theCollection)
			{
				string[] ipAddresses = (string[])mo["IPAddress"];
				string[] subnets = (string[])mo["IPSubnet"];
				string[] gateways = (string[])mo["DefaultIPGateway"];

				return ipAddresses[0];
			}
			return "";
		}

		/// <summary>
		/// Connects IQNetManager to the proxy server
		/// </summary>
		/// <param name="useProxySocket"></param>
		private void connectProxy(bool useProxySocket)
		{
			// Stops the existing physical layer first, so a reconnect from udpThread does not
			// leave the previous TCPPhy running.
			if(running && Phy != null)
				Phy.Stop();
			Phy = new TCPPhy();
			PhyAddress remoteEndPoint = new PhyAddress(proxyHost, proxyPort);
			PhyAddress anyAddress = new PhyAddress(LocalIPAddr, serverPort);

			Phy.Start(null);
			if(proxyConnectionUDPConnect)
			{
				// Sends an information broadcast disco on a short-lived stream and closes it after
				// 500 ms, before the lasting proxy stream is opened below.
				udpStream = Phy.getStream(anyAddress, remoteEndPoint, 1, connectionTimeout);
				SendDisco(IQNETWORK_BROADCAST_NODE, FLAGS.IQMSGFLAG_INFORMATION);
				Thread.Sleep(500);
				udpStream.Close();
			}
			//build our disco message
			if(useProxySocket)
			{
				// Start passes true to reuse the socket given to the constructor. udpThread
				// reconnects pass false, which opens a new connection and stores its socket for
				// the proxy node and later reconnects.
				udpStream = Phy.getStream(anyAddress, remoteEndPoint, 0, proxySocket);
			}
			else
			{
				udpStream = Phy.getStream(anyAddress, remoteEndPoint, 0, connectionTimeout);
				proxySocket = ((TCPStream)udpStream).GetSocket();
			}
			//send a disco to the proxy
			IQFRAME Frame = new IQFRAME();

			// This disco is built and sent straight on the proxy stream rather than through
			// OutboundPut, so the guaranteed-flag handling there does not apply to it.
			Frame.Header.Version = IQNET_CURRENT_VERSION;
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 0);
			Frame.Header.Dest = new IQNetAddress(IQNETWORK_BROADCAST_NODE, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_DISCO;
			Frame.Header.HopCount = 2;
			M_IQDATA_DISCO msg = new M_IQDATA_DISCO();
			msg.Node = myNodeAddress;
			msg.Twiddle();
			Frame.Payload = msg.ToByteArray();
            
			// Rewrites the disco fields with this instance's values and appends the local
			// TCPIPNetworkInfo block, making the payload the layout HandleIncomingMessage parses.
			AppendNetworkInfo(Frame);
   
			int payloadLen = (int)Frame.Header.TotalPacketLength;
			ushort destNode = Frame.Header.Dest.node;

			// The buffer holds the header bytes followed by the payload, TotalPacketLength bytes
			// in all; the payload part is that total minus HeaderLen.
			byte[] serializedFrame = new byte[payloadLen];
		
			System.Buffer.BlockCopy(Frame.Header.ToByteArray(), 0, serializedFrame, 0, (int)Frame.Header.HeaderLen);
			if (Frame.Payload != null)
				System.Buffer.BlockCopy(Frame.Payload, 0, serializedFrame, (int)Frame.Header.HeaderLen, payloadLen - Frame.Header.HeaderLen);
		
			udpStream.Send(serializedFrame, payloadLen, TIMEOUT);

			// The same buffer is sent again as a PREEVENT by rewriting only its header bytes; the
			// payload part stays the disco payload.
			Frame.Header.Method = CE_METHOD.IQMSG_PREEVENT;
			System.Buffer.BlockCopy(Frame.Header.ToByteArray(), 0, serializedFrame, 0, (int)Frame.Header.HeaderLen);
			udpStream.Send(serializedFrame, payloadLen, TIMEOUT);
            }
        
		/// <summary>
		/// Starts the threads
		/// </summary>
		/// <param name="startupParams"></param>
		/// <returns></returns>
		public override bool Start(Hashtable startupParams)
		{
			// Start on an instance that is already running returns false and changes nothing.
			if(running)
				return false;
			
			// Registered before any frame can arrive, so HandleIncomingMessage in other instances
			// already sees this adapter's IP.
			ExtentSet.Add(this);

			if(proxyConnection)
			{
				// Proxy mode reuses the socket passed to the constructor instead of opening a new
				// one.
				connectProxy(true);
			}
			else
			{
				Phy = new TCPPhy();
				// Direct mode sends and receives discovery on a broadcast stream to port 3804,
				// bound to the local adapter IP and serverPort.
				PhyAddress remoteEndPoint = new PhyAddress("255.255.255.255", 3804);
				PhyAddress anyAddress = new PhyAddress(LocalIPAddr, serverPort);

				Phy.Start(null);
				udpStream = Phy.getStream(anyAddress, remoteEndPoint, 1, connectionTimeout);
			}
			//start the threads
			ThreadStart udpReceiveThreadJob = new ThreadStart(udpThread);
			udpT = new Thread(udpReceiveThreadJob);
			udpT.Name = "IQTCPUDPHandlerThread";
			ThreadStart keepAliveThreadJob = new ThreadStart(keepAliveThread);
			keepAliveT = new Thread(keepAliveThreadJob);
			keepAliveT.Name = "IQTCPKeepAlive";
			keepAliveT.Priority = ThreadPriority.AboveNormal;
			ThreadStart nodeReceiveThreadJob = new ThreadStart(nodeReceiveThread);
			nodeReceiveT = new Thread(nodeReceiveThreadJob);
			nodeReceiveT.Name = "IQTCPNodeHandlerThread";

			// The TCP listener thread exists only in direct mode; in proxy mode every frame
			// arrives on the proxy stream or on node streams.
			if(!proxyConnection) 
			{
				ThreadStart tcpServerThreadJob = new ThreadStart(tcpServerThread);
				tcpServerT = new Thread(tcpServerThreadJob);
				tcpServerT.Name = "IQTCPServerThread";
			}

			// Must be set before the threads start, because each loop exits as soon as it reads
			// false.
			running = true;
			//start our threads
			udpT.Start(); //our udp handler
			nodeReceiveT.Start(); //the node thread all nodes open
			keepAliveT.Start(); //our keep alive thread
			if(!proxyConnection) 
				tcpServerT.Start(); //our tcp server thread
			return true;
		}

		public void InfoMessage(NetMsgTypes MsgType, string s)
		{
		}

		/// <summary>
		/// Stop the IQ TCP protocol instance
		/// </summary>
		/// <returns>Stop() fails if not running. returns true if successful</returns>
		public override bool Stop()
		{
			// Deregistration runs before the running check, so Stop on a stopped instance still
			// removes it from ExtentSet and then returns false.
			ExtentSet.Remove(this);

			InfoMessage(NetMsgTypes.Info, "Stopping TCP/IP protocol...");

			if(!running) 
			{
				return false;
			}

			running = false;

			InfoMessage(NetMsgTypes.Info, "Shutting down TCP...");
			//close our tcp links...so we can stop doing that
			lock(NodeList) 
			{
				// Disconnecting every node first lets their receive threads end on their own.
				foreach(IQNetNode n in NodeList) 
				{
					n.Disconnect();
				}
			}
			//close the tcp socket listener
			if(!proxyConnection) 
			{
				// Each Join waits at most 100 ms, so Stop can return while a worker is still
				// finishing its current pass; that worker ends on its next check of running.
				tcpServerT.Join(100);
			}

			//join the broadcast udp link
			udpT.Join(100);
			nodeReceiveT.Join(100);
			keepAliveT.Join(100);
			InfoMessage(NetMsgTypes.Info, "Shutting down UDP...");
			udpStream.Close();

			// Closes connections that were accepted but not yet attached to a node.
			TcpClientOpened.CloseAllPendingConnections();

			Phy.Stop();

			FreeAllQueues();

			return true;
		}

		/// <summary>
		/// Marks the frame doNotRoute before queuing, so if it is later handed to OutboundPut it is
		/// dropped instead of being sent back onto the network.
		/// </summary>
		public void PostIncomingMessage(IQFRAME Frame)
		{
			Frame.doNotRoute = true;
			InboundPut(Frame);
		}

		/// <summary>
		/// Compares two addresses byte by byte; addresses of different lengths, such as a 4-byte
		/// and a 16-byte one, are never equal.
		/// </summary>
		private bool CompareIPAddressHost(IPAddress a, IPAddress b) 
		{
			byte[] aA = a.GetAddressBytes();
			byte[] bA = b.GetAddressBytes();

			if (aA.Length == bA.Length) 
            {
				for (int i = 0; i < aA.Length; i++) 
                {
					if(aA[i] != bA[i]) 
					{
						return false;
					}
				}
				
				return true;
			}
 
			return false;
		}

		/// <summary>
		/// Receives every incoming frame, from udpThread with a null stream and from
		/// TCPGetOneMessage with the accepted stream. Disco and information frames update NodeList
		/// and raise events, and every frame that passes the early returns is queued through
		/// PostIncomingMessage.
		/// </summary>
		private void HandleIncomingMessage(string sender, IQFRAME Frame, IPhyStream stream)
		{
			InfoMessage(NetMsgTypes.Info, String.Format("HandleIncomingMessage src={0} dest={1}", Frame.Header.Src.node, Frame.Header.Dest.node));
            if (Frame.Header.Version != IQNetHeader.HEADER_VERSION)
            {
                InfoMessage(NetMsgTypes.Info, String.Format("HandleIncomingMessage: Invalid Version src={0} dest={1}", Frame.Header.Src.node, Frame.Header.Dest.node));
                //ignore packets with a bad version
                return;
            }

			// In direct mode only, broadcasts whose sender address equals the adapter IP of any
			// local instance are dropped, including this instance's own echoes.
			if(Frame.Header.Dest.node == IQNETWORK_BROADCAST_NODE && !proxyConnection)
			{	
				//we need to validate that our manager object is not in this adapter
				ArrayList sentSet = (ArrayList)ExtentSet.Clone();
				foreach(IQTCP t in sentSet)
				{
					if(sender.Equals(t.LocalIPAddr.ToString()))
					{
						return;
					}
				}
			}

			//update the node list marking updates for this node
			lock(NodeList) 
			{
				// Any frame from a known node refreshes LastReceived; keepAliveThread removes
				// nodes whose LastReceived is 20 seconds old.
				foreach(IQNetNode n in NodeList) 
				{
					if(Frame.Header.Src.node == n.NodeAddr) 
					{
						n.LastReceived = DateTime.Now;
						break;
					}
				}
			}

			//set up the disco handling.
			if(Frame.Header.Method == CE_METHOD.IQMSG_DISCO || Frame.Header.Method == CE_METHOD.IQMSG_INFORMATION) 
			{
				// Error-flagged discos skip all node handling but are still queued at the end.
				if((Frame.Header.Flags & FLAGS.IQMSGFLAG_ERROR) == 0) 
				{
					// We don't know who we have yet.
					bool foundit = false;
					bool changeAddr = false;
					M_IQINFO_DISCO discoData = new M_IQINFO_DISCO();
					IQNetNode node = null; 
					ushort nodeAddressOld = 0;
					lock(NodeList) 
					{
						//first make sure the buffer is large enough
						if(Frame.Payload == null || Frame.Payload.Length < discoData.SizeOf() + TCPIPNetworkInfo.Size)
						{
							Console.WriteLine("Reiceived invalid sized disco message");
							return;
						}
						byte[] firstResponse = new byte[discoData.SizeOf()];
						Buffer.BlockCopy(Frame.Payload, 0, firstResponse, 0, discoData.SizeOf());
						discoData.FromByteArray(firstResponse);
						discoData.Twiddle();
						byte[] networkInfo = new byte[TCPIPNetworkInfo.Size];
						Buffer.BlockCopy(Frame.Payload, discoData.SizeOf(), networkInfo, 0, TCPIPNetworkInfo.Size);
						
						TCPIPNetworkInfo ipInfo = new TCPIPNetworkInfo(networkInfo);

						bool GuidMatch = true;
						// All 16 GUID bytes are compared with AppGuid; a full match returns
						// without queuing the frame.
						for(int i = 0; i < 16; i++)
						{
							if(discoData.Guid.Guid[i] != AppGuid[i])
							{
								GuidMatch = false;
							}
						}
						if(GuidMatch) 
						{
							return; // ignore requests from ourselves!!!!
						}
						// Nodes are matched by GUID, not by address, so a device that changes its
						// node address is recognised and its entry renumbered. changeAddr and
						// nodeAddressOld feed the events raised after the lock.
						foreach(IQNetNode n in NodeList) 
						{
							GuidMatch = true;
							for(int j = 0; j < 16; j++)
							{
								if(discoData.Guid.Guid[j] != n.SerialNr[j])
								{
									GuidMatch = false;
									break;
								}
							}
							if(GuidMatch) 
							{
								if(discoData.Node != n.NodeAddr)
								{
									changeAddr = true;
									nodeAddressOld = n.NodeAddr;										
									n.NodeAddr = discoData.Node;
								}
								node = n;
								node.NodeAddr = discoData.Node;
								foundit = true; //OK, Found it!

								break;						
							}
						}
						// Nothing is created or updated when the advertised IP equals this
						// instance's own address.
						if(CompareIPAddressHost(LocalIPAddr, ipInfo.IPAddr) == false)
						{
							try
							{
								// A known GUID at a new IP gets a fresh entry: the old entry is
								// removed and foundit cleared, so the creation branch below runs.
								if(foundit && CompareIPAddressHost(node.DestIPAddr, ipInfo.IPAddr) == false) // this address changed.
								{
									lock(NodeList)
									{
										NodeList.Remove(node);
									}
									foundit = false;
								}

								if(foundit == false) // create the node
								{
									// The new node's connection is chosen in this order: the
									// shared proxy socket when the advertiser is the proxy host,
									// then the accepted stream when the frame came over TCP,
									// otherwise a new connection made by IQNetNode.
									if(this.proxyConnection && ipInfo.IPAddr.ToString() == this.proxyHost) 
									{
										node = new IQNetNode(LocalIPAddr, ipInfo.IPAddr, this, proxySocket, connectionTimeout);
									}
									else if(stream != null) 
									{
										node = new IQNetNode(LocalIPAddr, ipInfo.IPAddr, this, stream, connectionTimeout);
									}
									else 
									{
										node = new IQNetNode(LocalIPAddr, ipInfo.IPAddr, this, connectionTimeout);
									}
									// Rates below 250 ms are raised to 250. For example, an
									// advertised 100 becomes 250, while 10000 is kept.
									if(discoData.KeepAlivePeriod >= 250)
									{
										node.keepAliveRate = discoData.KeepAlivePeriod;
									}
									else
									{
										Console.WriteLine("Invalid keep alive rate of " + discoData.KeepAlivePeriod + " specified by node " + node.NodeAddr.ToString() + ".  Rate will be throttled to 250 ms");
										node.keepAliveRate = 250;
									}
									// This value is what GetMaxPayload later returns for the node.
									node.maxMessageSize = discoData.MaxMessageSize;
									
									lock(NodeList) 
									{
										NodeList.Add(node);
									}
								}
							
								// Common to both situations.
								if(node.NodeAddr != discoData.Node) 
								{
									node.NodeAddr = discoData.Node;
								}
								if(node.SubnetMask.Equals(ipInfo.SubnetMask) == false) 
								{
									node.SubnetMask = ipInfo.SubnetMask;
								}
								if(node.Gateway.Equals(ipInfo.Gateway) == false) 
								{
									node.Gateway = ipInfo.Gateway;
								}

								// Runs for new and existing nodes alike, so the stored DHCP flag,
								// MAC and serial always follow the latest disco.
								node.UseDHCP = ipInfo.UseDHCP;
								Buffer.BlockCopy(ipInfo.MacAddr, 0, node.MacAddr, 0, 6);
								Buffer.BlockCopy(discoData.Guid.Guid, 0, node.SerialNr, 0, 16);
							}
							catch(NetworkException e)
							{
								Console.WriteLine("Connect attempt to " + ipInfo.IPAddr.ToString() + " received network exception " + e.ToString());
							}
							catch(SocketException e)
							{
								Console.WriteLine("Connect attempt to " + ipInfo.IPAddr.ToString() + " received network exception " + e.ToString());
							}
							catch(Exception)
							{

							}
						}
					}//lock
					// Runs outside the NodeList lock, so these network calls do not hold up other
					// threads using the list. foundit is false here both for a brand-new node and
					// for one recreated after an IP change.
					if(foundit == false && connectOnDisco && node != null)	// We don't know this guy and we needed to add it to look for problems.
					{
						try
						{
							node.RecreateSocket();
							SendDisco(discoData.Node, FLAGS.IQMSGFLAG_GUARANTEED);
							SendGetConfigState(discoData.Node, FLAGS.IQMSGFLAG_GUARANTEED);
							SendSubscibeEventLog(discoData.Node, FLAGS.IQMSGFLAG_GUARANTEED);
						}
						catch(Exception e)
						{
							Console.WriteLine("Connect attempt to " + node.DestIPAddr.ToString() + " received exception " + e.ToString());
						}
					}
					// Now we need to tell the board that we've got a new ID.
					if(changeAddr) 
					{
						// The old address is first reported as changed and then as inactive, so
						// listeners see it go away before ConnectionActive announces the new
						// address below.
						if(NodeAddressChanged != null)
						{
							this.NodeAddressChanged(this, nodeAddressOld, (ushort)(discoData.Node));
						}
						if(ConnectionInactive != null) 
						{
							ConnectionInactive(this, nodeAddressOld);
						}
					}
					// The listener gets the advertised cost plus 1 in proxy mode or plus 2 in
					// direct mode; for example, an advertised cost of 1 is reported as 2 or 3. A
					// false return removes the node again by address.
					if(foundit == false || changeAddr) 
					{
						// Call back to the network manager
						if(ConnectionActive != null) 
						{
							if(proxyConnection) 
							{
								bool retVal = ConnectionActive(this, discoData.Node, (ushort)(discoData.Cost+1), discoData.Guid.Guid);
								if(retVal == false)	//they don't want this node added
								{
									RemoveNode(discoData.Node,discoData.Guid.Guid);
								}
							}
							else 
							{
								bool retVal = ConnectionActive(this, discoData.Node, (ushort)(discoData.Cost+2), discoData.Guid.Guid);
								if(retVal == false)	//they don't want this node added
								{
									RemoveNode(discoData.Node,discoData.Guid.Guid);
								}
							}
						}
					}

					
				}
			}
			// A GOODBYE raises ConnectionInactive and removes the node with the sender's address;
			// the frame is still queued afterwards.
			if(Frame.Header.Method == (ushort)METHODS.GOODBYE) 
			{
				foreach(IQNetNode n in NodeList) 
				{
					if(n.NodeAddr == Frame.Header.Src.node) 
					{
						FireConnectionInactive(n);
						break;
					}
				}
			}
			// Queue it up for whoever wants it.
			PostIncomingMessage(Frame);
		}

		/// <summary>
		/// Reads frames from udpStream while running and passes them to HandleIncomingMessage with
		/// a null stream. It also reopens the stream after network errors and discards frames for
		/// short periods when the processor is busy.
		/// </summary>
		private void udpThread() 
		{
			DateTime breakTime = new DateTime(0);
			int frameCount = 0;

			PerformanceCounter pc = null;
			// Looks up the machine-wide "% Processor Time" counter; if none is found, pc stays
			// null and frame skipping never starts.
			PerformanceCounterCategory pcc = new PerformanceCounterCategory("Processor");
			string[] instances = pcc.GetInstanceNames();
			PerformanceCounter[] per = pcc.GetCounters("_Total");
			for(int i = 0; i < per.Length; i++)
			{
				if(per[i].CounterName == "% Processor Time")
				{
					pc = per[i];
					break;
				}
			}
            
			bool skipFrames = false;
			DateTime frameSkipTimeStart = DateTime.MinValue;

			while(running) 
			{
				IQFRAME Frame = new IQFRAME();
				PhyAddress sender = null;
                
				// This data is available
				lock(udpStream) 
				{
					try 
					{
						// A read starts only once at least a default-length header's worth of
						// bytes is waiting; otherwise the loop sleeps 1 ms.
						if(udpStream.BytesAvailable() >= IQNetHeader.HEADER_LEN_DEFAULT) 
						{
							// Get the first Header
							byte[] rHdr = udpStream.Receive((int)2, TIMEOUT);
                            
							if (rHdr[0] != IQNET_CURRENT_VERSION) 
							{
								// bad packet, toss data from a previous version....
								Console.WriteLine("Dumping packet data due to bad version");
								// Drains everything currently buffered, because the frame boundary
								// is no longer known.
								udpStream.Receive(udpStream.BytesAvailable(), TIMEOUT);
								continue;
							}
							if (rHdr[1] < 2)
							{
								udpStream.Receive(udpStream.BytesAvailable(), TIMEOUT);
								continue;
							}

							byte[] headerData = udpStream.Receive(out sender, (int)(rHdr[1]-2), TIMEOUT);
							Frame.Header = new IQNetHeader(rHdr[0], rHdr[1], headerData);
						}
						else
						{
							Thread.Sleep(1); // no data available, chill out a bit
							continue;
						}
					}
					catch(NetworkException)
					{

						Thread.Sleep(100); // the socket were on is no longer valid cause it got killed
						udpStream.Close();
						//should reset the connection at this point in time
						if(!running)//we no longer care
							break;
						if(proxyConnection)
						{
							// In proxy mode, the first failure arms a three-second timer and a
							// later pass reconnects once it has expired. The timer is cleared
							// before the attempt, so a failed attempt re-arms it on the next
							// error.
							if(breakTime == new DateTime(0))
							{
								breakTime = DateTime.Now.AddSeconds(3);
							}
							if(DateTime.Now > breakTime)
							{
								breakTime = new DateTime(0);
								try
								{
									connectProxy(false);
								}
								catch(NetworkException)
								{
									continue;
								}
							}

						}
						else
						{
							// In direct mode, the broadcast stream is reopened at once on the same
							// local address and port.
							PhyAddress remoteEndPoint = new PhyAddress("255.255.255.255", 3804);
							PhyAddress anyAddress = new PhyAddress(LocalIPAddr, serverPort);

							udpStream = Phy.getStream(anyAddress, remoteEndPoint, 1, connectionTimeout);
						}
						continue;
					}
					catch(Exception)
					{
						continue;
					}

					// Now get the Payload
					int payloadLength = (int)Frame.Header.TotalPacketLength - (int)Frame.Header.HeaderLen;
					if (payloadLength < 0)
					{
						continue;
					}
					if (payloadLength > 0) 
					{
						try 
						{
							Frame.Payload = udpStream.Receive(out sender, payloadLength, TIMEOUT);
						}
						catch(NetworkException)
						{
							udpStream.Close();
							// After a payload read failure, the stream is reopened after a
							// three-second pause, without the timer used for header failures.
							Thread.Sleep(3000); // sleep 3 seconds. Not point in bombarding it
							if(proxyConnection)
							{
								try
								{
									connectProxy(false);
								}
								catch(NetworkException)
								{
								}
							}
							else
							{
								PhyAddress remoteEndPoint = new PhyAddress("255.255.255.255", 3804);
								PhyAddress anyAddress = new PhyAddress(LocalIPAddr, serverPort);
								udpStream = Phy.getStream(anyAddress, remoteEndPoint, 1, connectionTimeout);

							}
							continue;
						}
						catch(Exception) 
						{
							
							//
							// Thanks to UDP randomness, we don't want to quit getting network frames 
							// for a random error thats not a NetworkException.
							//
							continue;
						}
					}
				}

				// Once skipping starts, frames are still read but discarded for 100 ms. frameCount
				// grows only for handled frames, so while skipping the load check runs every pass
				// and the window restarts as long as the load stays above 90 percent.
				if(skipFrames)
				{
					if(DateTime.Now > frameSkipTimeStart.AddMilliseconds(100))
						skipFrames = false;
				}
				else
				{
					HandleIncomingMessage(sender.Address, Frame, null);
					frameCount++;
				}
				// The counter is sampled whenever frameCount is a multiple of 1000, which includes
				// 0 at startup and then every 1000 handled frames.
				if((frameCount % 1000 == 0) && (pc != null))
				{
					if(pc.NextValue() > 90)
					{
						frameSkipTimeStart = DateTime.Now;
						skipFrames = true;
					}
				}
			}
		}

		/// <summary>
		/// Rewrites a disco payload with this instance's values and appends a TCPIPNetworkInfo
		/// block with the local IP, mask, gateway, DHCP flag and MAC. This produces the layout that
		/// HandleIncomingMessage checks and parses.
		/// </summary>
		private void AppendNetworkInfo(IQFRAME Frame)
		{
			
			M_IQDATA_DISCO discoData = new M_IQDATA_DISCO();
			// Twiddle is applied after decoding and again before encoding, and the fields are
			// edited between the two calls.
			discoData.FromByteArray(Frame.Payload);
			discoData.Twiddle();
			discoData.Cost = 1;
			discoData.KeepAlivePeriod = REQUESTED_KEEP_ALIVE_RATE;
			discoData.Node = myNodeAddress;
			// 1048576 bytes, or 1 MiB, is advertised as the largest message this side accepts.
			discoData.MaxMessageSize = 1048576;
			Buffer.BlockCopy(AppGuid, 0, discoData.Guid.Guid, 0, 16);
			discoData.NetworkID = 1;
			discoData.Twiddle();
			Frame.Payload = discoData.ToByteArray();

			TCPIPNetworkInfo ipinfo = new TCPIPNetworkInfo();
			ipinfo.IPAddr = LocalIPAddr;
			ipinfo.SubnetMask = LocalSubnetMask;
			ipinfo.Gateway = LocalGateway;
			ipinfo.UseDHCP = LocalDHCP;

			Buffer.BlockCopy(LocalMacAddr, 0, ipinfo.MacAddr, 0, 6);
			byte[] inetinfo = ipinfo.ToByteArray();
			byte[] tempBuffer = new byte[Frame.Payload.Length + inetinfo.Length];
			Frame.Payload.CopyTo(tempBuffer, 0);
			inetinfo.CopyTo(tempBuffer, Frame.Payload.Length);
			Frame.Payload = tempBuffer;
		}

		/// <summary>
		/// Same as the overload above, except that the Node field is left as the caller set it.
		/// </summary>
		private void AppendNetworkInfo(IQFRAMEV1 Frame)
		{
			M_IQDATA_DISCO discoData = new M_IQDATA_DISCO();
			discoData.FromByteArray(Frame.Payload);
			discoData.Twiddle();
			discoData.Cost = 1;
			discoData.KeepAlivePeriod = REQUESTED_KEEP_ALIVE_RATE;
			discoData.MaxMessageSize = 1048576;
			Buffer.BlockCopy(AppGuid, 0, discoData.Guid.Guid, 0, 16);
			discoData.NetworkID = 1;
			discoData.Twiddle();
			Frame.Payload = discoData.ToByteArray();

			TCPIPNetworkInfo ipinfo = new TCPIPNetworkInfo();
			ipinfo.IPAddr = LocalIPAddr;
			ipinfo.SubnetMask = LocalSubnetMask;
			ipinfo.Gateway = LocalGateway;
			ipinfo.UseDHCP = LocalDHCP;

			Buffer.BlockCopy(LocalMacAddr, 0, ipinfo.MacAddr, 0, 6);
			byte[] inetinfo = ipinfo.ToByteArray();
			byte[] tempBuffer = new byte[Frame.Payload.Length + inetinfo.Length];
			Frame.Payload.CopyTo(tempBuffer, 0);
			inetinfo.CopyTo(tempBuffer, Frame.Payload.Length);
			Frame.Payload = tempBuffer;
		}

		/// <summary>
		/// Serializes a frame and sends it: broadcast frames go out on udpStream, and others go to
		/// the NodeList entry with the destination address. Frames flagged doNotRoute are dropped,
		/// and an unknown destination or a failed send ends without any report.
		/// </summary>
		protected override void OutboundPut(IQFRAME FrameIn)
		{
			//if twe are not to route this message, just return
			if(FrameIn.doNotRoute)
				return;

			// All changes below are made to a new IQFRAME built from FrameIn.
			IQFRAME Frame = new IQFRAME(FrameIn);

			// PREEVENT frames also get network info here, unlike in the V1 overload.
			if(Frame.Header.Method == CE_METHOD.IQMSG_DISCO ||
				Frame.Header.Method == CE_METHOD.IQMSG_INFORMATION ||
				Frame.Header.Method == CE_METHOD.IQMSG_PREEVENT)
			{
				AppendNetworkInfo(Frame);
			}

			
			// Broadcasts are always sent without the guaranteed flag, and unicast frames always
			// carry it, whatever the caller set.
			if(Frame.Header.Dest.node == IQNETWORK_BROADCAST_NODE) 
			{
				Frame.Header.Flags &= (ushort)~FLAGS.IQMSGFLAG_GUARANTEED; // clear the guaranteed bit.
			}
			else 
			{
				Frame.Header.Flags |= FLAGS.IQMSGFLAG_GUARANTEED; // set the guaranteed bit.
			}

			int payloadLen = (int)Frame.Header.TotalPacketLength;
			ushort destNode = Frame.Header.Dest.node;

			// The buffer holds TotalPacketLength bytes: the header and then the payload, whose
			// copied length is the total minus HeaderLen.
			byte[] serializedFrame = new byte[payloadLen];
		
			System.Buffer.BlockCopy(Frame.Header.ToByteArray(), 0, serializedFrame, 0, (int)Frame.Header.HeaderLen);
			if (Frame.Payload != null)
				System.Buffer.BlockCopy(Frame.Payload, 0, serializedFrame, (int)Frame.Header.HeaderLen, payloadLen - Frame.Header.HeaderLen);
		
			if (Frame.Header.Dest.node == IQNETWORK_BROADCAST_NODE) 
			{
				if(udpStream != null)
					udpStream.Send(serializedFrame, payloadLen, TIMEOUT);
			}
			else 
			{
				IQNetNode n = null;
				lock(NodeList) 
				{
					foreach(IQNetNode no in NodeList) 
					{
						if(no.NodeAddr == destNode) 
						{
							n = no;
							break;
						}
					}
				}
				if(n != null) 
				{
					// modify the frame for backward compatibility.
					try 
					{
						if(Frame.Header.Method == CE_METHOD.IQMSG_KEEPALIVEREQREPLY) 
						{
							// payload length cannot be a zero on old devices or
							// they'll freeze!  THIS BREAKS BACKWARD COMPATIBILITY
							// WITH UR2IP!
							serializedFrame[12] = 255;
							serializedFrame[13] = 255;
						}
						n.SendTheFrame(serializedFrame, payloadLen);
						// Set only after a successful send. keepAliveThread times the next
						// keep-alive from this value, and StartNodeConnectThread requires it to be
						// within the last 10 seconds.
						n.LastSent = DateTime.Now;

					}
					catch(Exception) 
					{
					}
				}
			}
		}

		/// <summary>
		/// Sends old-format frames with a fixed 21-byte header. Header.Length is the whole frame
		/// length, so the payload must be exactly Length minus 21 bytes; for example, Length 45
		/// needs a 24-byte payload.
		/// </summary>
		protected void OutboundPut(IQFRAMEV1 FrameIn)
		{
			//if twe are not to route this message, just return
			if(FrameIn.doNotRoute)
				return;
			if(FrameIn.Payload != null && FrameIn.Payload.Length != (FrameIn.Header.Length - 21))
			{
				Console.WriteLine("Invalid Frame received.");
				return;
			}//if we are sending anything other then what we have set up, we stop rigth here

			IQFRAMEV1 Frame = new IQFRAMEV1(FrameIn);

			if(Frame.Header.Method == CE_METHOD.IQMSG_DISCO ||
				Frame.Header.Method == CE_METHOD.IQMSG_INFORMATION)
			{
				AppendNetworkInfo(Frame);
			}

			

			int payloadLen = (int)Frame.Header.Length;
			ushort destNode = Frame.Header.Dest.node;

			byte[] serializedFrame = new byte[payloadLen];
			// Twiddle is applied to the header before its bytes are taken.
			Frame.Header.Twiddle();
			System.Buffer.BlockCopy(Frame.Header.ToByteArray(), 0, serializedFrame, 0, 21);
			if (Frame.Payload != null)
				System.Buffer.BlockCopy(Frame.Payload, 0, serializedFrame, 21, payloadLen - 21);
		
			if (Frame.Header.Dest.node == IQNETWORK_BROADCAST_NODE) 
			{
				if(udpStream != null)
					udpStream.Send(serializedFrame, payloadLen, TIMEOUT);
			}
			else 
			{
				// Failing nodes are collected and reported after the lock, because
				// FireConnectionInactive removes entries from NodeList, which would break the
				// enumeration here. LastSent is stamped whether or not the send succeeded.
				ArrayList DeadNodes = new ArrayList();;
				lock(NodeList) 
				{
					foreach(IQNetNode n in NodeList) 
					{
						if(n.NodeAddr == destNode) 
						{
							try 
							{
								n.SendTheFrame(serializedFrame, payloadLen);
							}
							catch(Exception) 
							{
								DeadNodes.Add(n);
							}
							n.LastSent = DateTime.Now;
							break;
						}
					}
				}
				foreach(IQNetNode n in DeadNodes)
				{
					FireConnectionInactive(n);
				}
			}
		}

		/// <summary>
		/// Gets the IP address for a device based on the node address.
		/// </summary>
		/// <param name="AnAddr">The network node address of the device.</param>
		/// <param name="ASerialNr">A byte array of the serial number of the device.
		/// The byte array is 16 bytes long.</param>
		/// <param name="Connected">True if the node is connected, false otherwise.</param>
		/// <param name="NetInfo">The TCPIPNetworkInfo.</param>
		public void GetNetworkInfo(ushort AnAddr, ref byte[] ASerialNr, ref bool Connected, 
			ref TCPIPNetworkInfo NetInfo)
		{
			// Address 0 describes this instance itself, using AppGuid, the local adapter values
			// and Connected false. An unknown address leaves all ref arguments unchanged.
			if(AnAddr == 0) 
			{
				ASerialNr = (byte[])AppGuid.Clone();
				Connected = false;
				NetInfo = new TCPIPNetworkInfo();
				NetInfo.UseDHCP = LocalDHCP;
				Buffer.BlockCopy(LocalMacAddr, 0, NetInfo.MacAddr, 0, 6);
				NetInfo.IPAddr = LocalIPAddr;
				NetInfo.SubnetMask = LocalSubnetMask;
				NetInfo.Gateway = LocalGateway;
				return;
			}
			lock(NodeList) 
			{
				foreach(IQNetNode n in NodeList) 
				{
					if(n.NodeAddr == AnAddr) 
					{
						ASerialNr = (byte[])n.SerialNr.Clone();
						Connected = n.Connected;
						NetInfo = new TCPIPNetworkInfo();
						NetInfo.UseDHCP = n.UseDHCP;
						Buffer.BlockCopy(n.MacAddr, 0, NetInfo.MacAddr, 0, 6);
						NetInfo.IPAddr = n.DestIPAddr;
						NetInfo.SubnetMask = n.SubnetMask;
						NetInfo.Gateway = n.Gateway;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Gets string based information about the node based on the node address.
		/// </summary>
		/// <param name="AnAddr">The network node address of the device.</param>
		/// <param name="ASerialNr">A byte array of the serial number of the device.
		/// The byte array is 16 bytes long.</param>
		/// <param name="Connected">True if the node is connected, false otherwise.</param>
		/// <param name="NetInfoSt">The TCPIPNetworkInfo.</param>
		public void GetNetworkInfoString(ushort AnAddr, ref byte[] ASerialNr, ref bool Connected, 
			ref string NetInfoSt)
		{
			// Produces text such as "DHCP=True,MAC=..,IP=..,Subnet=..,Gateway=..", with the MAC
			// bytes joined by '-'. Address 0 and unknown addresses are handled as in
			// GetNetworkInfo.
			if(AnAddr == 0) 
			{
				ASerialNr = (byte[])AppGuid.Clone();
				Connected = false;
				NetInfoSt = String.Format("DHCP={0},MAC={1},IP={2},Subnet={3},Gateway={4}", 
					LocalDHCP.ToString(), MacAddress.FormatMacAddress(LocalMacAddr, '-'), 
					LocalIPAddr.ToString(), LocalSubnetMask.ToString(), LocalGateway.ToString());
				return;
			}
			lock(NodeList) 
			{
				foreach(IQNetNode n in NodeList) 
				{
					if(n.NodeAddr == AnAddr) 
					{
						ASerialNr = (byte[])n.SerialNr.Clone();
						Connected = n.Connected;
						NetInfoSt = String.Format("DHCP={0},MAC={1},IP={2},Subnet={3},Gateway={4}", 
							n.UseDHCP.ToString(), MacAddress.FormatMacAddress(n.MacAddr, '-'), 
							n.DestIPAddr.ToString(), n.SubnetMask.ToString(), n.Gateway.ToString());
						return;
					}
				}
			}
		}
		/// <summary>
		/// Sends an error frame to the given node with the body being the given
		/// string.
		/// </summary>
		/// <param name="errorFrame">An incoming Frame that triggered the error.</param>
		/// <param name="message">The message to be sent back.</param>
		public void SendErrorFrame(IQFRAME errorFrame, string message)
		{
			// Reuses the incoming frame: it sets the current version, adds the error flag to the
			// flags and replaces the payload with the message as UTF-16 bytes (Encoding.Unicode)
			// before passing it to OutboundPut.
			errorFrame.Header.Version = IQNET_CURRENT_VERSION;
			errorFrame.Header.Flags += FLAGS.IQMSGFLAG_ERROR;

			errorFrame.Payload = System.Text.Encoding.Unicode.GetBytes(message.ToCharArray());
			OutboundPut(errorFrame);
		}
		/// <summary>
		/// Requests the configuration state of the given node.
		/// </summary>
		/// <param name="NodeAddr"></param>
		/// <param name="flags"></param>
		public void SendGetConfigState(ushort NodeAddr, ushort flags)
		{
			// Requests the single attribute ATTR_CONFIGSTATE. The source IQNetAddress here has 1
			// as its second value, while the other builders in this class use 0.
			IQFRAME Frame = new IQFRAME();

			Frame.Header.Version = IQNET_CURRENT_VERSION;
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 1);
			Frame.Header.Dest = new IQNetAddress(NodeAddr, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_GETATTRIBUTE;
			// Caller flags are added to the header's initial flags; OutboundPut then forces the
			// guaranteed bit according to the destination.
			Frame.Header.Flags += flags;
			M_IQDATA_GETATTRIBUTES msg = new M_IQDATA_GETATTRIBUTES();
			msg.AIDs = new ushort[1];
			msg.AIDs[0] = Attributes.ATTR_CONFIGSTATE;
			msg.Twiddle();
			Frame.Payload = msg.ToByteArray();
			OutboundPut(Frame);
		}

		/// <summary>
		/// Subscribes to the event log of the given node.
		/// </summary>
		/// <param name="NodeAddr"></param>
		/// <param name="flags"></param>
		public void SendSubscibeEventLog(ushort NodeAddr, ushort flags)
		{
			// Asks the node for event-log messages matching the three interest bits set below.
			IQFRAME Frame = new IQFRAME();

			Frame.Header.Version = IQNET_CURRENT_VERSION;
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 0);
			Frame.Header.Dest = new IQNetAddress(NodeAddr, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_SUBSCRIBEEVENTLOG;
			Frame.Header.Flags += flags;
			M_IQDATA_SUBSCRIBEEVENTLOG msg = new M_IQDATA_SUBSCRIBEEVENTLOG();
			msg.InterestMask = EventData.INT_HPRONNEVENT | EventData.INT_EVENTLOGFULL | EventData.INT_MESSAGEDEQUEUED;
			msg.MaxMessageSize = (ushort)65535;//irrelavant as this time
			msg.Twiddle();
			Frame.Payload = msg.ToByteArray();
			OutboundPut(Frame);
		}

		/// <summary>
		/// Sends a Disco about the network to the other nodes.
		/// </summary>
		/// <param name="NodeAddr"></param>
		/// <param name="flags"></param>
		public void SendDisco(ushort NodeAddr, ushort flags)
		{
			// Used for keep-alives by keepAliveThread and for first contact by
			// HandleIncomingMessage; OutboundPut appends the network info block before sending.
			InfoMessage(NetMsgTypes.Info, String.Format("SendDisco to {0}", NodeAddr));
			IQFRAME Frame = new IQFRAME();
			

			Frame.Header.Version = IQNET_CURRENT_VERSION;
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 0);
			Frame.Header.Dest = new IQNetAddress(NodeAddr, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_DISCO;
			Frame.Header.Flags += flags;
			M_IQDATA_DISCO msg = new M_IQDATA_DISCO();
			msg.Node = myNodeAddress;
			msg.KeepAlivePeriod = REQUESTED_KEEP_ALIVE_RATE;
			msg.Twiddle();
			Frame.Payload = msg.ToByteArray();
			OutboundPut(Frame);
		}

		public void SendDiscoFailsafe(ushort NodeAddr, ushort flags)
		{
			// Builds the same frame as SendDisco; keepAliveThread broadcasts it every 60 seconds.
			InfoMessage(NetMsgTypes.Info, String.Format("SendDiscoFailsafe to {0}", NodeAddr));
			IQFRAME Frame = new IQFRAME();
			Frame.Header.Version = IQNET_CURRENT_VERSION;
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 0);
			Frame.Header.Dest = new IQNetAddress(NodeAddr, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_DISCO;
			Frame.Header.Flags += flags;
			M_IQDATA_DISCO msg = new M_IQDATA_DISCO();
			msg.Node = myNodeAddress;
			msg.KeepAlivePeriod = REQUESTED_KEEP_ALIVE_RATE;
			msg.Twiddle();
			Frame.Payload = msg.ToByteArray();
			OutboundPut(Frame);
		}

		public void SendEventLogMessage(ushort NodeAddr, ushort flags)
		{
			// Sends one fixed sample event-log entry with set field values to the given node.
			InfoMessage(NetMsgTypes.Info, String.Format("SendTestEventLogMessage to {0}", NodeAddr));
			IQFRAME Frame = new IQFRAME();

			Frame.Header.Version = IQNET_CURRENT_VERSION;
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 0);
			Frame.Header.Dest = new IQNetAddress(NodeAddr, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_EVENTLOGDATA;
			Frame.Header.Flags += flags;

			EventLogData[] events = new EventLogData[1];
			events[0] = new EventLogData();
			events[0].Category = 17;
			events[0].Date = "test date";
			events[0].EventID = 34;
			events[0].Info = "test info";
			events[0].Priority = 51;
			events[0].SequenceNum = 68;
			events[0].Time = "test time";
			events[0].EventData = new byte[] {85,102};
   
			M_IQDATA_EVENTLOGSUBSCRIPTIONDATA msg = new M_IQDATA_EVENTLOGSUBSCRIPTIONDATA();
			msg.Events = events;
			msg.Twiddle();
			Frame.Payload = msg.ToByteArray();
			OutboundPut(Frame);
		}

		/// <summary>
		/// Header.Length starts at the 21-byte header and grows by the disco size, so the V1
		/// OutboundPut length check passes for this payload.
		/// </summary>
		public void SendDiscoV1(ushort NodeAddr)
		{
			InfoMessage(NetMsgTypes.Info, String.Format("SendDisco to {0}", NodeAddr));

			IQFRAMEV1 Frame = new IQFRAMEV1();
			
			Frame.Header.Version = 1;
			Frame.Header.Length = (byte)21; //size of an empty disco, no payload
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 0);
			Frame.Header.Dest = new IQNetAddress(NodeAddr, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_DISCO;
			Frame.Header.Flags += FLAGS.IQMSGFLAG_INFORMATION;
			Frame.Header.Flags |= (FLAGS.IQMSGFLAG_INFORMATION | FLAGS.IQMSGFLAG_ACK);
			M_IQDATA_DISCO msg = new M_IQDATA_DISCO();
			msg.Node = myNodeAddress;
			msg.Twiddle();
			Frame.Header.Length += (byte)msg.SizeOf();
			Frame.Payload = msg.ToByteArray();
			OutboundPut(Frame);
		}

		/// <summary>
		/// Broadcast disco; OutboundPut clears the guaranteed flag because the destination is the
		/// broadcast node.
		/// </summary>
		public void SendDiscoQuery()
		{
			InfoMessage(NetMsgTypes.Info, String.Format("SendDiscoQuery"));
			IQFRAME Frame = new IQFRAME();
			

			Frame.Header.Version = IQNET_CURRENT_VERSION;
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 0);
			Frame.Header.Dest = new IQNetAddress(IQNETWORK_BROADCAST_NODE, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_DISCO;
			M_IQDATA_DISCO msg = new M_IQDATA_DISCO();
			msg.Node = myNodeAddress;
			msg.KeepAlivePeriod = REQUESTED_KEEP_ALIVE_RATE;
			msg.Twiddle();
			Frame.Payload = msg.ToByteArray();
			OutboundPut(Frame);
		}

		/// <summary>
		/// Unlike SendDiscoV1, the flags are assigned outright rather than added to the header's
		/// initial value.
		/// </summary>
		public void SendDiscoQueryV1()
		{
			InfoMessage(NetMsgTypes.Info, String.Format("SendDiscoQuery"));
			IQFRAMEV1 Frame = new IQFRAMEV1();
			
			Frame.Header.Version = 1;
			Frame.Header.Length = (byte)21; //size of an empty disco, no payload
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 0);
			Frame.Header.Dest = new IQNetAddress(IQNETWORK_BROADCAST_NODE, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_DISCO;
			 Frame.Header.Flags = (FLAGS.IQMSGFLAG_INFORMATION | FLAGS.IQMSGFLAG_ACK);
			M_IQDATA_DISCO msg = new M_IQDATA_DISCO();
			msg.Node = myNodeAddress;
			msg.Twiddle();
			Frame.Header.Length += (byte)msg.SizeOf();
			Frame.Payload = msg.ToByteArray();
			OutboundPut(Frame);
		}

		/// <summary>
		/// Sends a broadcast failsafe disco every 60 seconds, sends due keep-alive discos to
		/// connected nodes and removes nodes that have been silent for 20 seconds. Each pass
		/// catches and logs its own exceptions, so one failure does not stop the loop.
		/// </summary>
		private void keepAliveThread() 
		{
			DateTime DiscoTimer = DateTime.Now;
			while(running) 
			{
				ArrayList DeadList = null;
				ArrayList WantFrames = null;
				DeadList = new ArrayList();
				WantFrames = new ArrayList();
				try 
				{
					// The 60-second timer starts when the thread starts, so the first failsafe
					// broadcast goes out a minute after Start.
					if(DateTime.Now > DiscoTimer.AddSeconds(60))
					{
						DiscoTimer = DateTime.Now;
						SendDiscoFailsafe(IQNETWORK_BROADCAST_NODE, 0);
					}
					lock(NodeList)
					{
						foreach(IQNetNode n in NodeList) 
						{
							// keep alive setup - if we haven't sent a 
							// keep alive at the point in time for the
							// node, then send it
							if(DateTime.Now >= n.LastSent.AddMilliseconds(n.keepAliveRate) && n.Connected) 
							{
								WantFrames.Add(n);
							}
							// A node is dead once 20 seconds pass with no frame received from it,
							// unless DeviceNoOffline is set.
							if(DateTime.Now >= n.LastReceived.AddSeconds(20) && !DeviceNoOffline) 
							{
								Console.WriteLine("Removing node " + n.NodeAddr.ToString() + 
									" from active list due to lack of response.");
								DeadList.Add(n);
							}
						}
					}
					// Only traverse the ArrayList once.
					if(!SEND_KEEP_ALIVE_DISABLED)
					{
						// Sends happen after the lock is released, so the list lock is not held
						// during network writes.
						foreach(IQNetNode n in WantFrames) 
						{
							try 
							{
								SendDisco(n.NodeAddr, FLAGS.IQMSGFLAG_INFORMATION);
							}
							catch(Exception)
							{
							}
						}
					}
					// Dead nodes raise ConnectionInactive and are then removed; this happens after
					// the scan, since RemoveNode changes NodeList.
					foreach(IQNetNode n in DeadList) 
					{
						if(ConnectionInactive != null) 
						{
							ConnectionInactive(this, n.NodeAddr);
						}
						RemoveNode(n.NodeAddr, n.SerialNr);
					}
				}
				catch(Exception e)
				{
					Console.WriteLine("Exception " + e.ToString() + " occurred in KeepAliveThread");
				}
				Thread.Sleep(1);
			}
		}

		/// <summary>
		/// Removes a node from the NodeList list.
		/// </summary>
		/// <param name="AnAddr">The network node address of the device.</param>
		/// <param name="ASerialNr">A byte array of the serial number for the device.</param>
		public void RemoveNode(ushort AnAddr, byte[] ASerialNr)
		{
			// Matches on address only; ASerialNr is not compared. The first match is disconnected
			// and removed, and the method returns at once so the enumeration stops over the
			// changed list. An unknown address does nothing.
			lock(NodeList) 
			{
				foreach(IQNetNode n in NodeList) 
				{
					if(n.NodeAddr == AnAddr) 
					{	// ok, found it...
						n.Disconnect();
						NodeList.Remove(n); 
						return;
					} // of if
				} // of foreach
			} // of lock
		}

		/// <summary>
		/// Checks each node on every pass. It starts a receive thread for a connected node with a
		/// header's worth of data waiting, and a connect attempt for a node that has no stream or
		/// is disconnected.
		/// </summary>
		public void nodeReceiveThread() 
		{
			while(running)
			{
				ArrayList deadNodes = new ArrayList();
				ArrayList localNodes;
				lock(NodeList)
				{
					// Works on a snapshot, so per-node work runs without holding the NodeList
					// lock.
					localNodes = new ArrayList(NodeList);
				}
				foreach(IQNetNode n in localNodes) 
				{
					try 
					{
                        

						if(n.stream != null) 
						{
							// The proxy node's socket is the one udpThread reads through
							// udpStream, so it is not read here.
							if(proxyConnection && 
								n.DestIPAddr.ToString() == proxyHost)
							{
								continue;
							}
							int bytesToRead=0;
							lock(n.stream)
							{
								bytesToRead = n.stream.BytesAvailable();
							}
							// handlingReceive is set before the thread starts, so a later pass
							// does not start a second reader for the same node.
							if(!n.handlingReceive && n.Connected && 
								bytesToRead >= IQNetHeader.HEADER_LEN_DEFAULT) {
								ThreadStart nodeRecThJob = new ThreadStart(n.tcpReceiveThread);
								Thread nodeRecTh = new Thread(nodeRecThJob);

								nodeRecTh.Name = "IQTCPNodeReceive";
								n.handlingReceive = true;
								nodeRecTh.Start();
							}
						}
						if(n.stream == null || !n.Connected) { // not connected or there is no stream
							StartNodeConnectThread(n);
						}
					}
					catch (NetworkException)
					{
					}
				}
				foreach(IQNetNode n in deadNodes)
				{
					if(ConnectionInactive != null) 
					{
						ConnectionInactive(this, n.NodeAddr);
					}
					RemoveNode(n.NodeAddr, n.SerialNr);
				}
				Thread.Sleep(1);
			}
		}//end of nodeProtocol

		/// <summary>
		/// Starts the node's tcpReceiveThread only when none is running for it and something was
		/// sent to it within the last 10 seconds; for example, a node last sent to 15 seconds ago
		/// gets no thread.
		/// </summary>
		internal void StartNodeConnectThread(IQNetNode node)
		{
			if(!node.handlingReceive && node.LastSent.AddSeconds(10) > DateTime.Now) 
			{
				ThreadStart nodeRecThJob = new ThreadStart(node.tcpReceiveThread);//also
				Thread nodeRecTh = new Thread(nodeRecThJob);

				nodeRecTh.Name = "IQTCPNodeConnect";
				node.handlingReceive = true;
				nodeRecTh.Start();
			}
		}

		/// <summary>
		/// Direct-mode TCP listener on the local IP and serverPort. Each accepted connection gets
		/// its own TCPGetOneMessage thread, which reads the first frame and passes the connection
		/// on.
		/// </summary>
		public void tcpServerThread()
		{
			try
			{
				TcpListener server = new TcpListener(LocalIPAddr, serverPort);
				server.Start();
				Socket socket;
				while(running) 
				{ //main loop control
					// Check for new client connections
					try
					{
						// Polls Pending and sleeps 5 ms instead of blocking in AcceptSocket, so
						// the loop notices when running turns false and then stops the listener.
						if(server.Pending()) 
						{
							// Connection is available, accept it
							socket = server.AcceptSocket();
							
							IPEndPoint clientEP = (IPEndPoint) socket.RemoteEndPoint;
							PhyAddress sender = new PhyAddress(clientEP);
							// The accepted socket is wrapped with the client's endpoint as its
							// address.
							TCPStream stream = new TCPStream(sender, socket);
							//what we got connected to the tcp stream, so we have to start a listening thread
							//that will wait till the first command if sent setting the disco data
							TCPGetOneMessage getOne = new TCPGetOneMessage(this, stream);
							ThreadStart threadjob = new ThreadStart(getOne.NodeGetFirstMessageThread);
							Thread nodeRecTh = new Thread(threadjob);
							nodeRecTh.Start();
							continue;
						}
					}
					catch(Exception) 
					{
					}
					Thread.Sleep(5);
				}
				server.Stop();
			}
			catch(Exception e) 
			{
				Console.WriteLine("Exception " + e.ToString() + " occurred in TCP server thread");
			}
		}

		/// <summary>
		/// Gets the network information based on the node address. Use this
		/// overload when you require a specific implementation of NetInfo not
		/// just an interface implementation (like in many protocols).
		/// </summary>
		/// <param name="nodeAddr">The network node address of the device.</param>
		public override INetInfo GetNetInfo(ushort nodeAddr)
		{
			// Returns null for an unknown address; otherwise it returns the TCPIPNetworkInfo that
			// GetNetworkInfo builds for the node.
			lock(NodeList)
			{
				foreach(IQNetNode n in NodeList) 
				{
					if(n.NodeAddr == nodeAddr) 
					{
						byte[] serial = null;
						bool connected = false;
						TCPIPNetworkInfo netInfo = null;
						GetNetworkInfo(nodeAddr, ref serial, ref connected, ref netInfo);
						return netInfo;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Raises ConnectionInactive, if anyone is subscribed, and then removes the node by its
		/// address.
		/// </summary>
		public void FireConnectionInactive(IQNetNode node) 
		{
			if(ConnectionInactive != null) 
			{
				ConnectionInactive(this, node.NodeAddr);
			}	
			RemoveNode(node.NodeAddr, node.SerialNr);
		}

		public override NETWORK_ID GetNetworkType()
		{
			return NETWORK_ID.TCPIP;
		}

		public override uint GetMaxPayload(ushort nodeAddress)
		{
			// A broadcast destination gives 65535 and a known node gives the maxMessageSize from
			// its disco. Any other address gives 1024.
			ArrayList localNodes = new ArrayList(NodeList);
			if(nodeAddress == IQNETWORK_BROADCAST_NODE)
				return 65535;
			foreach(IQNetNode n in localNodes)
			{
				if(n.NodeAddr == nodeAddress)
				{
					return n.maxMessageSize;
				}
			}
			return 1024;
		}

		/// <summary>
		/// Returns a GUID block holding the node's SerialNr, or null when no node has the address.
		/// </summary>
		public override GUID_BLOCK_TYPE GetGuidForNode(ushort nodeAddress)
		{
			ArrayList localNodes = new ArrayList(this.NodeList);
			foreach(IQNetNode n in localNodes)
			{
				if(n.NodeAddr == nodeAddress)
				{
					GUID_BLOCK_TYPE theGuid = new GUID_BLOCK_TYPE();
					theGuid.Guid = n.SerialNr;
					return theGuid;
				}
			}
			return null;
		}

		public override void SetDeviceNoOffline(bool enabled)
		{
			// Setting true stops keepAliveThread from removing nodes for silence.
			DeviceNoOffline = enabled;
		}
	}
}
