/*
 * Routes frames between link protocols (TCP, serial, USB and an in-process GUI tunnel) that are
 * kept as ConnectionItem slots in _Connections. Open* methods claim a slot through OpenConnection,
 * attach a protocol, subscribe to its route events and start it, and most of them then call Start
 * to launch the router thread. ConnectionActive and ConnectionInactive keep each slot's
 * NodeCostItemList of reachable nodes and their costs. DoRouter drains every protocol and forwards
 * each frame through SendFrame, which picks the cheapest route. Most access to _Connections is
 * under a lock on that list, and public events are raised asynchronously with BeginInvoke.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Management;
using AccessControl;

namespace TELTANEX.VALRIBEX.Networking
{
	public class Network
	{
		#region Global Declarations
		/// <summary>
		/// One route entry: a node reachable through the owning connection, what it costs to reach
		/// it, and the node's guid bytes, which SameGuidCheck compares.
		/// </summary>
		internal class NodeCostItem
		{
			public ushort		nodeId;
			public ushort		cost;
			/// <summary>
			/// Starts as an empty array, but the constructor always replaces it with the argument
			/// it is given.
			/// </summary>
			public byte[]      	guid = new byte[0];

			
			public NodeCostItem(ushort nodeIdIn, ushort costIn, byte[] guid)
			{
				nodeId = nodeIdIn;
				cost = costIn;
				this.guid = guid;
			}
			
		};

		/// <summary>
		/// Handle given to a GUI client that moves frames through a pair of queues supplied by the
		/// GUI protocol, and exposes the node ids of that connection's route list.
		/// </summary>
		public class GUIConnection
		{
			private Queue		_Send;
			private Queue		_Receive;
			private int			_ID;
			private ArrayList	NodeCostItemList;

			internal GUIConnection(Queue s, Queue r, ArrayList ci)
			{
				_Send = s;
				_Receive = r;
				// Keeps a reference to the list it is handed, so later changes to that list show
				// through the indexer.
				NodeCostItemList = ci;
			}

			/// <summary>
			/// Set by OpenGUIConnection to the slot index in _Connections, which is the number
			/// CloseConnection takes.
			/// </summary>
			public int ID
			{
				get
				{
					return _ID;
				}
				set
				{
					_ID = value;
				}
			}

			/// <summary>
			/// Returns the node id of the i-th route entry; an index outside the list throws
			/// ArgumentOutOfRangeException from ArrayList.
			/// </summary>
			public ushort this[int i]
			{
				get
				{
					NodeCostItem nci = (NodeCostItem)NodeCostItemList[i];
					return nci.nodeId;
				}
			}

			public void SendFrame(object Frame)
			{
				if (_Send == null) throw new Exception("Send queue reference not set");
				// Locks the queue object itself, so the producer and the consumer on the other
				// side must lock the same object for the Queue to stay consistent.
				lock(_Send)
				{
					_Send.Enqueue(Frame);
				}
			}

			/// <summary>
			/// Non-blocking: returns the oldest queued frame, or null when the queue is empty, so
			/// callers have to poll.
			/// </summary>
			public object ReceiveFrame()
			{
				if (_Receive == null) throw new Exception("Receive queue reference not set");
				lock(_Receive)
				{
					if (_Receive.Count != 0)
					{
						return _Receive.Dequeue();
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Set by the constructor, so it refers to the most recently constructed Network.
		/// </summary>
		public static Network GlobalNetwork = null;
		public static ushort NET_TYPE_TCP = 1;
		public static ushort NET_TYPE_RS485 = 2;
		public static ushort NET_TYPE_USB = 3;
		public static ushort NET_TYPE_RS232 = 4;
		public static ushort NET_TYPE_GUI = 3841;
		public Thread _Thread;
		/// <summary>
		/// Static, so a Stop on any instance sets it and ends the router loop of every instance.
		/// </summary>
		private static bool quitting = false;
		/// <summary>
		/// Default rate that the REQUESTED_KEEP_ALIVE_RATE setter copies to the TCP, RS232 and USB
		/// protocol classes.
		/// </summary>
		private static ushort _REQUESTED_KEEP_ALIVE_RATE = 10000;
		/// <summary>
		/// Created lazily in Start; DoRouter uses it for frames flagged multipart and for frames
		/// larger than the destination's payload limit.
		/// </summary>
		private MultiPartMessageHandler mph;

		private NetworkConnectionActiveHandler		networkConnectActiveHandlers;
		private NetworkConnectionInactiveHandler	networkConnectInactiveHandlers;
		private NetworkNodeAddressChangedHandler	networkNodeAddrChangedHandlers;
		private ProxyConnectionCompletedHandler		proxyCompletedHandlers;

		/// <summary>
		/// Slot table indexed by connection number; closed slots are set to null instead of
		/// removed, so the numbers of other connections stay the same.
		/// </summary>
		public ArrayList _Connections = new ArrayList();
		#endregion

		#region constructor/destructor

		public Network()
		{
			// A later Network replaces the earlier one here; the earlier object keeps working, it
			// is only no longer reachable through this field.
			GlobalNetwork = this;
		}
		
		~Network()
		{
			
		}
		#endregion


		//helper routine to setup if we should start a priority with the networking code
		#region startup/shutdown

	    private void Start()
		{
			// Create Thread
			if (_Thread != null) return;

			// Runs only while no router thread exists, so repeated Open calls do not repeat this
			// setup.
			string path,file;
			path = Path.GetDirectoryName(Application.ExecutablePath);
			// Makes relative paths in the rest of the process resolve against the executable's
			// folder.
			Directory.SetCurrentDirectory(path);
			IniFile wspcfg = new IniFile(path + "\\wspcfg.ini");
			file = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
			// Writes "disable" = "1" under a section named after the executable, in wspcfg.ini
			// beside it.
			wspcfg.IniWriteValue(file, "disable", "1");

			if (mph == null)
			{
				// Gives the multipart handler this class's SendFrame as its output, so pieces it
				// produces go out through the same routing code.
				MultiPartMessageHandler.MessagePutDelegate mpd = new MultiPartMessageHandler.MessagePutDelegate(this.SendFrame);
				mph = new MultiPartMessageHandler(mpd);
			}

			// Cleared before the thread starts, because DoRouter exits at once while this flag is
			// true.
			quitting = false;

			// Create the thread object. This does not start the thread.
			_Thread = new Thread(new ThreadStart(this.DoRouter));
			_Thread.Name = "RouterThread";
			// Start the thread.
			_Thread.Start();
			// Raising the process priority is optional; if it fails, a message is printed and the
			// router keeps running.
			try
			{
				Process myself;
				myself = Process.GetCurrentProcess();
				myself.PriorityClass = System.Diagnostics.ProcessPriorityClass.AboveNormal;
			}
			catch (Exception e)
			{
				Console.WriteLine("Unable to set process priority to above normal");
			}
		}

		private void Stop()
		{
			if (_Thread != null)
			{
				quitting = true;
				// Waits at most one second for DoRouter to see the flag; the reference is cleared
				// either way, so a later Start creates a fresh thread.
				_Thread.Join(1000);
				_Thread = null;
				try
				{
					Process myself;
					myself = Process.GetCurrentProcess();
					myself.PriorityClass = System.Diagnostics.ProcessPriorityClass.Normal;
				}
				catch (Exception e)
				{
					Console.WriteLine("Unable to set process priority to above normal");
				}
			}
		}

		#endregion	REQUESTED_KEEP_ALIVE_RATE

		/// <summary>
		/// Setting this changes the static keep-alive rate of the TCP, RS232 and USB protocol
		/// classes at once; the GUI protocol is not touched.
		/// </summary>
		public static ushort REQUESTED_KEEP_ALIVE_RATE
		{
			set
			{
				_REQUESTED_KEEP_ALIVE_RATE = value;
				IQTCP.REQUESTED_KEEP_ALIVE_RATE = _REQUESTED_KEEP_ALIVE_RATE;
				IQ232.REQUESTED_KEEP_ALIVE_RATE = _REQUESTED_KEEP_ALIVE_RATE;
				IQUSB.REQUESTED_KEEP_ALIVE_RATE = _REQUESTED_KEEP_ALIVE_RATE;
			}

			get
			{
				return _REQUESTED_KEEP_ALIVE_RATE;
			}
		}

		/// <summary>
		/// Sets a static flag in each of the three protocol classes, so it affects every open and
		/// future connection of those kinds.
		/// </summary>
		public static void DisableKeepAlives()
		{
			IQTCP.SEND_KEEP_ALIVE_DISABLED = true;
			IQ232.SEND_KEEP_ALIVE_DISABLED = true;
			IQUSB.SEND_KEEP_ALIVE_DISABLED = true;
		}
		public static void EnableKeepAlives()
		{
			IQTCP.SEND_KEEP_ALIVE_DISABLED = false;
			IQ232.SEND_KEEP_ALIVE_DISABLED = false;
			IQUSB.SEND_KEEP_ALIVE_DISABLED = false;
		}

		//Opens a ConnectionItem of type GUI. This connection type does
		//not really open any type of network connection.  It just simulates
		//an ethernet tunnel for use between the server and GUI.
		public GUIConnection OpenGUIConnection(params object[] IDs)
		{
			// The lock covers claiming the slot, filling its route list and calling Start, so the
			// router thread cannot see a half-built entry.
			lock(_Connections){
				int connectNum = this.OpenConnection();
				ConnectionItem	ci;
				ci = (ConnectionItem)this._Connections[connectNum];
			
				ci._Protocol = new GUIProtocol();
				
				// Each element must be an IQNetAddress; foreach casts it, and any other type
				// throws InvalidCastException.
				foreach(IQNetAddress s in IDs){
					//guid not used for gui network
					Guid g= Guid.NewGuid();
					// Every listed node becomes a cost-0 route on this connection; the random guid
					// only fills the field, because the GUI path does not use it.
					NodeCostItem nci = new NodeCostItem(s.node, 0, g.ToByteArray());
					ci.NodeCostItemList.Add(nci);
				}
				Start();
				GUIConnection guic;
				// The GUIConnection is built from the same route list, so its indexer follows the
				// entries added above.
				guic = ((GUIProtocol)ci._Protocol).CreateGUIConnection(ci.NodeCostItemList);
				guic.ID = connectNum;
				return guic;
			}
		}

		//Opens a ConnectionItem of type RS232
		public int OpenRS232Connection(string Port, uint BaudRate, ushort nodeAddr, params object[] IDs)
		{
			lock(_Connections){
				int connectNum = this.OpenConnection();
				ConnectionItem	ci;

				ci = (ConnectionItem)this._Connections[connectNum];
				// The slot index doubles as the protocol's connection number.
				ci._Protocol = new IQ232(connectNum, nodeAddr);
				((IQ232)ci._Protocol).ConnectionActive			+= new IQ232.ConnectionActiveHandler(this.ConnectionActive);
				((IQ232)ci._Protocol).ConnectionInactive		+= new IQ232.ConnectionInactiveHandler(this.ConnectionInactive);
				((IQ232)ci._Protocol).NodeAddressChanged		+= new IQ232.NodeAddressChangedHandler(this.Network_NodeAddressChanged);
				//build this list in ConnectionActive

				//user may ask for address's to be pregenerated so they know what they are.
				if (IDs != null)
				{
					// The IDs given here are added up front as cost-0 routes, before the link
					// reports any nodes itself.
					foreach (IQNetAddress s in IDs){
						//guid not used for RS232 network
						Guid g= Guid.NewGuid();
						NodeCostItem nci = new NodeCostItem(s.node, 0, g.ToByteArray());
						ci.NodeCostItemList.Add(nci);
					}
				}
				// String-keyed settings that the protocol's Start reads; the baud rate is passed
				// as text.
				Hashtable portSettings = new Hashtable();
				portSettings.Add((object)"RS232Port", Port);
				portSettings.Add((object)"RS232BaudRate", BaudRate.ToString());

				ci._Protocol.Phy = new RS232Phy();

				// The physical layer and its stream are attached before Start, which receives only
				// the settings table.
				ci._Protocol.PhyStream = ci._Protocol.Phy.getStream(null,null, 0,10000);

				ci._Protocol.Start(portSettings);

				// This number identifies the connection for CloseConnection.
				return connectNum;
			}
		}

		//Opens a ConnectionItem of type USB
		public int OpenUSBConnection(uint VendorID, uint ProductID, ushort nodeAddr, params object[] IDs) 
		{
			lock(_Connections){
				int connectNum = this.OpenConnection();
				ConnectionItem	ci;

				ci = (ConnectionItem)this._Connections[connectNum];
				ci._Protocol = new IQUSB(connectNum, nodeAddr);
				((IQUSB)ci._Protocol).ConnectionActive			+= new IQUSB.ConnectionActiveHandler(this.ConnectionActive);
				((IQUSB)ci._Protocol).ConnectionInactive		+= new IQUSB.ConnectionInactiveHandler(this.ConnectionInactive);
				((IQUSB)ci._Protocol).NodeAddressChanged		+= new IQUSB.NodeAddressChangedHandler(this.Network_NodeAddressChanged);
			
				//these are done as the data shows up on the bus now.

				//user may ask for address's to be pregenerated so they know what they are.
				if (IDs != null)
				{
					foreach (IQNetAddress s in IDs){
						//guid not used for USB network
						Guid g= Guid.NewGuid();
						NodeCostItem nci = new NodeCostItem(s.node, 0, g.ToByteArray());
						ci.NodeCostItemList.Add(nci);
					}
				}
				// Unlike the RS232 settings, the vendor and product ids are stored as boxed uint
				// values, not strings.
				Hashtable usbSettings = new Hashtable();
				usbSettings.Add((object)"VendorID", VendorID);
				usbSettings.Add((object)"ProductID", ProductID);

				ci._Protocol.Phy = new USBPhy();

				ci._Protocol.PhyStream = ci._Protocol.Phy.getStream(null, null, 0, 10000);

				ci._Protocol.Start(usbSettings);

				return connectNum;
			}
		}

		//Opens a ConnectionItem of type TCP
		public void OpenTCPConnection(ushort serverPort,ushort nodeAddr, bool connectOnDiscovery, int connectionTimeout, byte[] appGuid)
		{
			// Refreshes the adapter table, then iterates over a copy so that a later refresh
			// cannot change the list during the loop.
			AdapterInfo.GetAdapters();
			ArrayList adpters = (ArrayList)AdapterInfo.Adapters.Clone();
			foreach(IP_ADAPTER_INFO CAI in adpters)
			{
				// Adapters without an assigned address are skipped; each remaining adapter gets
				// its own connection slot and IQTCP instance.
				if (CAI.IpAddressList.IpAddress.String != "0.0.0.0")
				{
					lock(this._Connections)
					{
						int connectNum = this.OpenConnection();
						ConnectionItem	ci = (ConnectionItem)this._Connections[connectNum];

						ci._Protocol = new IQTCP(CAI.AdapterName,serverPort, nodeAddr, connectOnDiscovery, connectionTimeout, appGuid);
						((IQTCP)ci._Protocol).ConnectionActive		+= new IQTCP.ConnectionActiveHandler(this.ConnectionActive);
						((IQTCP)ci._Protocol).ConnectionInactive		+= new IQTCP.ConnectionInactiveHandler(this.ConnectionInactive);
						((IQTCP)ci._Protocol).NodeAddressChanged		+= new IQTCP.NodeAddressChangedHandler(this.Network_NodeAddressChanged);
						// Each adapter's protocol starts while the lock is held; the router thread
						// is started once after the loop.
						ci._Protocol.Start(null);
					}
				}

			}
			Start();
		}

		//Opens a ConnectionItem of type TCP
		public void OpenTCPConnection(byte[] MacAddr, ushort serverPort, ushort nodeAddr, bool connectOnDiscovery, int connectionTimeout, byte[] appGuid)
		{
			// This overload binds by adapter MAC address, so a null address is rejected before a
			// slot is claimed.
			if (MacAddr == null) throw new Exception("The call OpenTCPConnection was passed a null MacAddr.  This parameter must be set for this call.");
			lock(this._Connections)
			{
				int connectNum = this.OpenConnection();
				ConnectionItem	ci = (ConnectionItem)this._Connections[connectNum];

				ci._Protocol = new IQTCP(MacAddr, serverPort, nodeAddr, connectOnDiscovery, connectionTimeout, appGuid);
				((IQTCP)ci._Protocol).ConnectionActive		+= new IQTCP.ConnectionActiveHandler(this.ConnectionActive);
				((IQTCP)ci._Protocol).ConnectionInactive		+= new IQTCP.ConnectionInactiveHandler(this.ConnectionInactive);
				((IQTCP)ci._Protocol).NodeAddressChanged		+= new IQTCP.NodeAddressChangedHandler(this.Network_NodeAddressChanged);
			
				ci._Protocol.Start(null);
			}
			Start();
		}

		//Opens a ConnectionItem of type TCP
		public void OpenTCPConnection(string ipAddr, ushort serverPort, ushort nodeAddr, bool connectOnDiscovery, int connectionTimeout, byte[] appGuid)
		{
			if (ipAddr == null || ipAddr == "") throw new Exception("The call OpenTCPConnection was passed an empty ipAddr.  This parameter must be set for this call.");
			// A malformed address makes IPAddress.Parse throw FormatException here, before any
			// slot is claimed.
			IPAddress localAddr = IPAddress.Parse(ipAddr);
			lock(this._Connections)
			{
				int connectNum = this.OpenConnection();
				ConnectionItem	ci = (ConnectionItem)this._Connections[connectNum];

				ci._Protocol = new IQTCP(localAddr, serverPort, nodeAddr, connectOnDiscovery, connectionTimeout, appGuid);
				((IQTCP)ci._Protocol).ConnectionActive		+= new IQTCP.ConnectionActiveHandler(this.ConnectionActive);
				((IQTCP)ci._Protocol).ConnectionInactive		+= new IQTCP.ConnectionInactiveHandler(this.ConnectionInactive);
				((IQTCP)ci._Protocol).NodeAddressChanged		+= new IQTCP.NodeAddressChangedHandler(this.Network_NodeAddressChanged);
			
				ci._Protocol.Start(null);
			}
			Start();
		}

		//common utility functions to deal with expanding the linked list if the pre allocated
		//connection numbers run out.  also used for 232 and 485 connections as well.
		private int OpenConnection()
		{
			// Monitor locks are reentrant, so the Open methods that already hold this lock can
			// call in here safely.
			lock(this._Connections)
			{
				// Reuses the lowest free slot. For example, with slots [A, null, C], a new
				// connection gets number 1.
				for (int i = 0; i < this._Connections.Count; i++)
				{
					if (this._Connections[i] == null)
					{
						this._Connections[i] = new ConnectionItem();
						return i;
					}
				}
				// ArrayList.Add returns the index of the new element, which becomes the connection
				// number.
				return this._Connections.Add(new ConnectionItem());
			}
		}

		public void CloseAllConnections()
		{
			lock(this._Connections)
			{
				// Slots are nulled but not removed, so Count stays fixed during the loop;
				// CloseConnection skips slots that are already closed.
				for (int i = 0; i < this._Connections.Count; i++) 
				{
					CloseConnection(i);
				}
			}
			// The router thread is stopped only after every protocol has been stopped.
			Stop();
		}

		/// <summary>
		/// Passes the setting on to every open protocol; closed slots are skipped.
		/// </summary>
		public void SetDeviceNoOffline(bool enabled)
		{
			lock(this._Connections)
			{
				for (int i = 0; i < this._Connections.Count; i++)
				{
					if (this._Connections[i] != null)
					{
						ConnectionItem ci = (ConnectionItem)this._Connections[i];
						ci._Protocol.SetDeviceNoOffline(enabled);
					}
				}
			}
		}

		public void CloseConnection(int n)
		{
			lock(this._Connections)
			{
				// Only numbers that never existed are rejected; closing a slot that is already
				// closed does nothing.
				if (n < 0 || n >= this._Connections.Count)
					throw new Exception("Invalid Connection ID");

				if (this._Connections[n] == null)
					return;
			
				ConnectionItem	ci = (ConnectionItem)this._Connections[n];
				// The protocol is stopped before the slot is freed, so OpenConnection cannot hand
				// the slot out while the old link is still running.
				ci._Protocol.Stop();
				this._Connections[n] = null;
			}
		}

		/// <summary>
		/// Returns at once; the connection is made on a separate below-normal-priority thread, and
		/// the outcome arrives through the ProxyConnectionCompleted event.
		/// </summary>
		public void AttemptTCPProxyConnection(ushort serverPort,ushort nodeAddr, string IpAddr, ushort Port, bool connectOnDiscovery,
											int connectionTimeout, byte[] appGuid)
		{
			OpenProxyStateThread ostate = new OpenProxyStateThread(this, serverPort, nodeAddr, IpAddr, Port, connectOnDiscovery,
																	connectionTimeout, appGuid);
			ThreadStart ts = new ThreadStart(ostate.openProxy);
			Thread propenThread = new Thread(ts);
			propenThread.Name = "OpenProxyConnection";
			propenThread.Priority = ThreadPriority.BelowNormal;
			propenThread.Start();
		}



		/// <summary>
		/// Holds the arguments of one AttemptTCPProxyConnection call, so the worker thread's
		/// parameterless openProxy can use them.
		/// </summary>
		internal class OpenProxyStateThread
		{
			private Network 	network;
			private ushort		nodeAddr;
			private string		IpAddr;
			private ushort		Port;
			private bool		connectOnDiscovery;
			private ushort		serverPort;
			private byte[]		appGuid;
			private int			connectionTimeout;

			public OpenProxyStateThread(Network networkIn, ushort serverPortIn, ushort nodeAddrIn, 
										string IpAddrIn, ushort PortIn, bool connectOnDiscoveryIn,
										int connectionTimeout, byte[] appGuid)
			{
				serverPort = serverPortIn;
				network = networkIn;
				nodeAddr = nodeAddrIn;
				IpAddr = IpAddrIn;
				Port = PortIn;
				this.appGuid = appGuid;
				connectOnDiscovery = connectOnDiscoveryIn;
				this.connectionTimeout = connectionTimeout;
			}

			public void openProxy()
			{
				// The name is misleading: this becomes false only after a failure has been
				// reported, so a true value at the end means the success event is raised.
				bool failed = true;
				try
				{
					// A port of 0 selects 3804.
					if (Port == 0)
						Port = 3804;
					Socket soc = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					// The send and receive timeouts come from IQTCP.TIMEOUT, so blocking socket
					// calls cannot wait forever.
					soc.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)IQTCP.TIMEOUT);
					soc.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)IQTCP.TIMEOUT);
					IPAddress ipaddr = null;
					try
					{
						// Literal addresses are parsed directly; if parsing throws, the text is
						// treated as a host name and the first DNS result is used.
						ipaddr = IPAddress.Parse(IpAddr);
					}
					catch (System.Exception)
					{
						IPHostEntry ihe = Dns.GetHostEntry(IpAddr);
						ipaddr = ihe.AddressList[0];
					}
					// The TCP connect happens before any slot is claimed, so a failed connect
					// leaves _Connections unchanged.
					soc.Connect(new IPEndPoint(ipaddr, Port));
					
					lock(network._Connections)
					{
						int connectNum = network.OpenConnection();
						ConnectionItem	ci = (ConnectionItem)network._Connections[connectNum];

						// The already connected socket and its local address go to the IQTCP proxy
						// constructor, which takes over the socket.
						ci._Protocol = new IQTCP(((IPEndPoint)soc.LocalEndPoint).Address,serverPort, nodeAddr, ipaddr.ToString(), Port, false, soc, connectOnDiscovery,connectionTimeout, appGuid);
						((IQTCP)ci._Protocol).ConnectionActive		+= new IQTCP.ConnectionActiveHandler(network.ConnectionActive);
						((IQTCP)ci._Protocol).ConnectionInactive		+= new IQTCP.ConnectionInactiveHandler(network.ConnectionInactive);
						((IQTCP)ci._Protocol).NodeAddressChanged		+= new IQTCP.NodeAddressChangedHandler(network.Network_NodeAddressChanged);
						ci._Protocol.Start(null);
						// Starts the router thread if it is not already running.
						network.Start();
					}
				}
				catch (NetworkException e)
				{
					// Transport errors from the network layer are passed to the handlers
					// unchanged.
					if (network.proxyCompletedHandlers != null)
					{
						failed = false;
						network.proxyCompletedHandlers(false, IpAddr, e);
					}
				}
				catch (System.Exception)
				{
					// Any other exception, such as a DNS or connect failure, is reported as a
					// general transport error.
					if (network.proxyCompletedHandlers != null)
					{
						failed = false;
						network.proxyCompletedHandlers(false, IpAddr, new NetworkException(NetworkException.CODES.TRANSPORT_GENERAL_ERROR));
					}
				}
				// Reached after a failed attempt only when no handler was subscribed, and in that
				// case nothing is raised.
				if (failed)
				{
					if (network.proxyCompletedHandlers != null)
						network.proxyCompletedHandlers(true, IpAddr, null);
				}
			}
		}


		/* returns the INetInfo for the network type, if it is found
		 */
		public INetInfo GetNetworkInfo(ushort nodeAddr,NETWORK_ID netType)
		{
			// Returns the info from the first connection of the requested type that lists the
			// node, or null if none does.
			lock(this._Connections)
			{
				foreach(ConnectionItem ci in this._Connections)
				{
					if (ci != null)
					{
						if (ci._Protocol.GetNetworkType() == netType)
						{
							foreach(NodeCostItem nci in ci.NodeCostItemList)
							{
								if (nci.nodeId == nodeAddr)
								{
									return ci._Protocol.GetNetInfo(nodeAddr);
								}
							}
						}
					}
				}
				return null;
			}
		}

		/* GetNodeMaxPayload - returns the payload information for the path that would be used
		 * to communicte with this node.
		 */
		public uint GetNodeMaxPayload(ushort nodeAddr)
		{
			// 1024 is the result when no route to the node is known.
			uint maxPayload = 1024;
			// Starts above any ushort cost, so the first matching entry is always taken.
			uint cost = uint.MaxValue;
			lock(this._Connections)
			{
				foreach(ConnectionItem ci in this._Connections)
				{
					if (ci != null)
					{
						foreach(NodeCostItem nci in ci.NodeCostItemList)
						{
							// A strict less-than keeps the first route on a tie. For example,
							// costs 2 on slot 0 and 2 on slot 3 use slot 0's payload.
							if (nci.nodeId == nodeAddr && nci.cost < cost)
							{
								cost = nci.cost;
								maxPayload = ci._Protocol.GetMaxPayload(nodeAddr);
							}
						}
					}
				}
			}
			return maxPayload;
		}

		/* returns the GUID_BLOCK for the network type, if it is found
		 */
		public GUID_BLOCK_TYPE GetGuidForNode(ushort nodeAddr)
		{
			// Checks connections of every type and returns the guid from the first one that lists
			// the node, or null.
			lock(this._Connections)
			{
				foreach(ConnectionItem ci in this._Connections)
				{
					if (ci != null)
					{
							foreach(NodeCostItem nci in ci.NodeCostItemList)
							{
								if (nci.nodeId == nodeAddr)
								{
									return ci._Protocol.GetGuidForNode(nodeAddr);
								}
							}
					}
				}
				return null;
			}
		}


		/// <summary>
		/// Router loop: repeatedly drains every protocol's receive side and dispatches each frame
		/// until quitting is set.
		/// </summary>
		private void DoRouter()
		{
			while (!quitting)
				{
				try
				{
					// The lock is held for a whole pass, so connections cannot be opened or closed
					// while frames are forwarded; nested locks in the called methods are
					// reentrant.
					lock (_Connections)
					{
						foreach(ConnectionItem ci in this._Connections)
						{
							if (ci != null)
							{
								IQFRAME f;
								while (true)
								{
									// Keeps reading until the protocol returns null, so one busy
									// link is fully drained before the next is read.
									f = ci._Protocol.ReceiveFrame();
									if (f == null)
									{
										break;
									}

									new IQNetAddress(f.Header.Src);

									// Frames that are already marked multipart go to the multipart
									// handler, not straight to SendFrame.
									if ((f.Header.Flags & FLAGS.IQMSGFLAG_MULTIPART) != 0)
									{
										mph.HandleMessage(f, ci);
									}
									//determine if the packet is larger than the MTU of the destination.  If so we need
									//to use the multipart IQNet protocol to pass the messages through the router in smaller packets.
									//routers cannot aggregate frames at this time (in addition to receiving the information from each
									//node, unpacking it, repacking it and the resending it, means that the callback would see the messages
									//out of order).
									else if (f.Header.TotalPacketLength > this.GetNodeMaxPayload(f.Header.Dest.node))
									{
										// For example, a 3000-byte frame to a node whose cheapest
										// route allows 1024 bytes goes to SendMultipartMessage.
										mph.SendMultipartMessage(this, f, ci);
									}
									else
									{
									
										// A false result means there was no route or the hop count
										// ran out; the frame is then dropped.
										if (SendFrame(f, ci) == false)
										{
											if (f.Header.Src.node == 65535)
											{
												continue;
											}
											else
											{
												//The packet is resolved locally and intended to go to a device, not
												//an ethernet bridge.  This should not actully happen, but if it does
												//we can detect it and discard the packet here by catching it up here
												//if the packet is not intended for a multicast address.
											}
										}
									}
								}
							}
						}
					}
				}
				catch (NetworkException e)
				{
					// Exceptions are printed and the loop continues, so one bad frame or link does
					// not end the router thread.
					Console.WriteLine("Exception " + e.ToString() + " received in DoRouter thread");
				}
				catch (System.Exception e)
				{
					Console.WriteLine("Exception " + e.ToString() + " occured in the DoRouter thread");
				}
				// Yields for about a millisecond between passes, so polling empty links does not
				// take a full core.
				Thread.Sleep(1);
				}

		}

		/* returns true if the frame is sent
		 */
		private bool SendFrame(IQFRAME Frame, ConnectionItem Sendci)
		{
			ushort nodeId = Frame.Header.Dest.node;
			ConnectionItem	sendThrough = null;
		
			bool frameSent = false;
		
		
			// Starts at the highest ushort, so a route whose cost is 65535 is never chosen.
			ushort cost = 65535;

			// A frame whose hop count is exactly 1 is dropped and never forwarded.
			if (Frame.Header.HopCount == 1)
			{
				Console.WriteLine("Dropping packet due to hop count limit");
				return false;
			}

			lock(this._Connections)
			{
				// The connection the frame came in on is skipped, so a frame is never sent back
				// out the way it arrived.
				foreach(ConnectionItem t in this._Connections)
				{
					//not null, not sender
					if (t != null && t != Sendci)
					{

						//send all protocols a multicast address		
						if (nodeId == Protocol.IQNETWORK_BROADCAST_NODE)
						{
							// A broadcast goes to every other open connection, and frameSent is
							// set so that the unicast step below is skipped.
							t._Protocol.SendFrame(Frame);
							frameSent = true;
						}
						else
						{
							//send on the lowest cost virtual _Protocol
							foreach(NodeCostItem nci in t.NodeCostItemList)
							{
								if (nci.nodeId == nodeId)
								{
									// Only a strictly lower cost replaces the current choice. For
									// example, routes costing 5 on slot 0 and 2 on slot 1 send
									// through slot 1.
									if (nci.cost < cost)
									{
										sendThrough = t;
										cost = nci.cost;
									}
									// Only the first entry for the node in each connection's list
									// is considered.
									break;
								}
							}
						}

					}
				}
			
				//if we have a route, send through the cheapest transport
				if (sendThrough != null && frameSent == false)
				{
				
					// Unicast frames go out through exactly one connection, the cheapest one
					// found.
					sendThrough._Protocol.SendFrame(Frame);
					frameSent = true;
				}
			}
			return frameSent;
		}

		/// <summary>
		/// Compares the first len bytes of a and b; it returns false when either array is shorter
		/// than len, and true when len is 0.
		/// </summary>
		public static bool memcmp(byte[] a, byte[] b, int len)
		{
			return memcmp(a, b, (uint)len);
		}

		public static bool memcmp(byte[] a, byte[] b, uint len)
		{
			if (a.Length < len || b.Length < len) return false;
			for (int i=0;i<len;i++)
			{
				if (a[i] != b[i])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true when every route entry already held for the node starts with the same bytes
		/// as guid, and also when no entry exists yet.
		/// </summary>
		private bool SameGuidCheck(byte[] guid, ushort node)
		{
			foreach(ConnectionItem ci in this._Connections)
			{
				if (ci != null)
				{
					foreach(NodeCostItem cost in ci.NodeCostItemList)
					{
						if (cost.nodeId == node)
						{
							// The length comes from the new guid, so a stored guid shorter than it
							// counts as a mismatch.
							if (memcmp(guid, cost.guid, guid.Length) == false)
							{
								return false;
							}
						}
					}
				}					
			}

			return true;
		}

		#region ProtoHandlers
		/// <summary>
		/// Handler for a protocol reporting a reachable node. It adds the route to that protocol's
		/// slot when the guid agrees with any routes already known, and returns false when it does
		/// not.
		/// </summary>
		private bool ConnectionActive(Protocol proto, ushort nodeId, ushort cost, byte[] guid)
		{
			bool retVal = true;

			// The route count is taken before the new entry is added; 0 here means this is the
			// node's first route.
			ushort prevroutes = getNumRoutes(nodeId);

			lock(this._Connections)
			{
				foreach(ConnectionItem ci in this._Connections)
				{
					if (ci != null && ci._Protocol == proto)
					{
						NodeCostItem ncostitem = new NodeCostItem(nodeId, cost, guid);
						
						// When prevroutes is 0 there are no stored entries for the node, so this
						// check passes and the route is always added.
						if (SameGuidCheck(guid, nodeId))
						{
							ci.NodeCostItemList.Add(ncostitem);
							retVal = true;
						}
						else
						{
							retVal = false;
						}
					}
				}
			}

			// Only notify about a bonifide device if this is the first route found
			if ((this.networkConnectActiveHandlers != null) && (prevroutes == 0))
			{
				// Each subscriber is invoked on its own with BeginInvoke, so handlers run on
				// thread-pool threads and a slow one does not hold up the protocol's thread.
				foreach(NetworkConnectionActiveHandler ncah in this.networkConnectActiveHandlers.GetInvocationList())
				{
					ncah.BeginInvoke(nodeId, new AsyncCallback (this.NetworkConnectionActiveResult), ncah);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Counts route entries for the node across all open connections; a node listed on two
		/// links counts as 2.
		/// </summary>
		private ushort getNumRoutes(ushort nodeId)
		{
			ushort ret = 0;
			lock (this._Connections)
			{
				foreach(ConnectionItem ci in this._Connections)
				{
					if (ci != null)
					{
						foreach(NodeCostItem nci in ci.NodeCostItemList)
						{
							if(nodeId == nci.nodeId)
							{
								ret += 1;
							}
						}
					}

				}
			}
			return ret;
		}

		/// <summary>
		/// Handler for a protocol losing a node: it removes that protocol's entry for the node,
		/// then notifies subscribers only if no other connection still lists the node.
		/// </summary>
		private void ConnectionInactive(Protocol proto, ushort nodeId)
		{
			ushort routes = 0;

			lock(this._Connections)
			{
				foreach(ConnectionItem ci in this._Connections)
				{
					if (ci != null && ci._Protocol == proto)
					{
						foreach (NodeCostItem nci in ci.NodeCostItemList)
						{
							if(nodeId == nci.nodeId)
							{
								ci.NodeCostItemList.Remove(nci);
								// Stopping right after Remove avoids going on with the ArrayList
								// enumerator after the list has changed, which would throw.
								break;
							}
						}
					}
				}
			}

			// Counted after the lock is released, so routes added or removed in between are
			// included.
			routes = getNumRoutes(nodeId);

			// Only notify about completely removing a route if that route was the last remaining route
			if ((routes == 0) && (this.networkConnectInactiveHandlers != null))
			{
				foreach(NetworkConnectionInactiveHandler ncih in this.networkConnectInactiveHandlers.GetInvocationList())
				{
					ncih.BeginInvoke(nodeId, new AsyncCallback (this.NetworkConnectionInactiveResult), ncih);
				}
			}
		}

		/* This method is a bridge that is used when we need to get network
		address specific stuff like max udp size, routing info, or guids.
		Multiple copies of the library can exists in applications now, but
		the calls that interface to the IP network only exist in the managed
		ipnetwork.
		*/
		public void GetNetworkInfo(ushort AnAddr,
			ref byte[] ASerialNr,
			ref bool Connected,
			ref TCPIPNetworkInfo NetInfo)
		{
			lock(this._Connections)
			{
				foreach(ConnectionItem ci in this._Connections)
				{
					if (ci != null)
					{
						if (ci._Protocol != null)
						{
							// Only the first connection running IQTCP is asked; if there is none,
							// the ref arguments are left unchanged.
							if (ci._Protocol is IQTCP)
							{
								(ci._Protocol as IQTCP).GetNetworkInfo(AnAddr, ref ASerialNr, ref Connected, ref NetInfo);
								return;
							}
						}
					}
				}
			}
		}
		public void GetNetworkInfoString(ushort AnAddr,
			ref byte[] ASerialNr,
			ref bool Connected,
			ref string NetInfoSt)
		{
			lock(this._Connections)
			{
				foreach(ConnectionItem ci in this._Connections)
				{
					// Same lookup as GetNetworkInfo, but the details come back as a string.
					if (ci != null && ci._Protocol as IQTCP != null)
					{
						(ci._Protocol as IQTCP).GetNetworkInfoString(AnAddr, ref ASerialNr, ref Connected, ref NetInfoSt);
						return;
					}
				}
			}
		}

		/* This method is used to remove the offline devices from the protocol.
		 */
		public void RemoveNode(ushort AnAddr, byte[] ASerialNr)
		{
			lock (this._Connections)
			{
				foreach(ConnectionItem ci in this._Connections)
				{
					// Only the first IQTCP connection is affected; routes to this node through
					// other connections stay in place.
					if (ci != null && ci._Protocol as IQTCP != null)
					{
						(ci._Protocol as IQTCP).RemoveNode(AnAddr, ASerialNr);
						//remove node cost itemsthat match since we've removed the last route 
						//to a node.
						foreach(NodeCostItem nci in ci.NodeCostItemList)
						{
							if (AnAddr == nci.nodeId)
							{
								// Removes a single matching entry and then stops, for the same
								// enumerator reason as in ConnectionInactive.
								ci.NodeCostItemList.Remove(nci);
								break;
							}
						}
						return;
					}
				}
			}
		}

		#endregion
		#region Async event handlers
		/// <summary>
		/// Completion callback for BeginInvoke; EndInvoke finishes the call and rethrows here any
		/// exception the handler threw.
		/// </summary>
		private void NetworkConnectionActiveResult(IAsyncResult ar)
		{
			NetworkConnectionActiveHandler connectionActiveHandler = (NetworkConnectionActiveHandler)ar.AsyncState;
			connectionActiveHandler.EndInvoke(ar);
		}

		private void NetworkConnectionInactiveResult(IAsyncResult ar)
		{
			NetworkConnectionInactiveHandler connectionInactiveHandler = (NetworkConnectionInactiveHandler)ar.AsyncState;
			connectionInactiveHandler.EndInvoke(ar);
		}

		/// <summary>
		/// Passes a protocol's address change on to subscribers asynchronously; the route lists are
		/// not changed here.
		/// </summary>
		private void Network_NodeAddressChanged(Protocol proto, ushort AddressOld, ushort AddressNew)
		{
			if (this.networkNodeAddrChangedHandlers != null)
			{
				foreach(NetworkNodeAddressChangedHandler nnach in this.networkNodeAddrChangedHandlers.GetInvocationList())
				{
					nnach.BeginInvoke(AddressOld, AddressNew, new AsyncCallback (this.NodeAddressChangedResult), nnach);
				}
			}
		}

		private void NodeAddressChangedResult(IAsyncResult ar)
		{
			NetworkNodeAddressChangedHandler nnach = (NetworkNodeAddressChangedHandler)ar.AsyncState;
			nnach.EndInvoke(ar);
		}
		#endregion
		#region Event caller interface methods
		public event NetworkConnectionActiveHandler NetworkConnectionActive
		{
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// cannot lose each other's changes to the delegate field.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add 
			{
				this.networkConnectActiveHandlers   += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				this.networkConnectActiveHandlers   -= value;
			}
		}

		public event NetworkConnectionInactiveHandler NetworkConnectionInactive
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add 
			{
				this.networkConnectInactiveHandlers   += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				this.networkConnectInactiveHandlers   -= value;
			}
		}

		public event NetworkNodeAddressChangedHandler NetworkNodeAddressChanged
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add 
			{
				this.networkNodeAddrChangedHandlers   += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				this.networkNodeAddrChangedHandlers   -= value;
			}
		}
		public event ProxyConnectionCompletedHandler ProxyConnectionCompleted
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add 
			{
				this.proxyCompletedHandlers   += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				this.proxyCompletedHandlers   -= value;
			}
		}

		#endregion

		/// <summary>
		/// ConnectionActive passes a node address as this argument, not a connection number.
		/// </summary>
		public delegate void NetworkConnectionActiveHandler(ushort ConnectionNum);
		public delegate void NetworkConnectionInactiveHandler(ushort ConnectionNum);
		public delegate void NetworkNodeAddressChangedHandler(ushort AddressOld, ushort AddressNew);
		/// <summary>
		/// success is true with no reason when the proxy link was started, and false with a
		/// NetworkException when it failed.
		/// </summary>
		public delegate void ProxyConnectionCompletedHandler(bool success, string proxyName, NetworkException failureReason);
	}
}
