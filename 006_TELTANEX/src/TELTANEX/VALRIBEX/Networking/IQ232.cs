/*
 * Runs the IQ protocol over one byte stream using two threads. The receive thread rebuilds frames
 * from raw bytes, updates the node list from DISCO, INFORMATION and GOODBYE frames and passes
 * every complete frame to InboundPut. The keep-alive thread sends periodic DISCO frames and drops
 * nodes that go quiet. OutboundPut writes frames under a lock and stamps each node's last-sent
 * time, which paces the keep-alives. The node list is shared by both threads and all senders;
 * until Start runs, OutboundPut discards frames.
 */
using System;
using System.Collections;
using System.Threading;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// IQ network over a byte-stream phy (a serial port here; IQUSB uses the same over USB). Frames
	/// go as IQTCP writes them to TCP, header then payload, back to back; the nodes on the far side
	/// become known from their DISCO frames and are kept alive the way IQTCP keeps its nodes.
	/// </summary>
	internal class IQ232 : Protocol
	{
		/// <summary>
		/// Milliseconds; offered to peers in outgoing DISCO payloads and used as a new node's
		/// starting period.
		/// </summary>
		public static ushort REQUESTED_KEEP_ALIVE_RATE = 10000;
		public static bool SEND_KEEP_ALIVE_DISABLED = false;
		/// <summary>
		/// Milliseconds allowed for the rest of a frame to arrive and for each send.
		/// </summary>
		public static int TIMEOUT = 5000;
		public static uint MAX_PAYLOAD = 1024;

		/// <summary>
		/// A false result takes a newly seen or readdressed node back out of the list.
		/// </summary>
		public delegate bool ConnectionActiveHandler(Protocol proto, ushort NodeId, ushort Cost, byte[] guid);
		public event ConnectionActiveHandler ConnectionActive;
		public delegate void ConnectionInactiveHandler(Protocol proto, ushort NodeId);
		public event ConnectionInactiveHandler ConnectionInactive;
		public delegate void NodeAddressChangedHandler(Protocol proto, ushort AddressOld, ushort AddressNew);
		public event NodeAddressChangedHandler NodeAddressChanged;

		/// <summary>
		/// A node heard on the link.
		/// </summary>
		internal class LinkNode
		{
			public ushort NodeAddr;
			public byte[] Guid = new byte[16];
			public uint maxMessageSize = MAX_PAYLOAD;
			public int keepAliveRate = REQUESTED_KEEP_ALIVE_RATE;
			/// <summary>
			/// Both stamps start at creation, so a new node gets a full 20 seconds before timing
			/// out and a full period before its first keep-alive.
			/// </summary>
			public DateTime LastSent = DateTime.Now;
			public DateTime LastReceived = DateTime.Now;
		}

		private ushort myNodeAddress;
		/// <summary>
		/// A fresh identity per instance, written into every outgoing DISCO payload.
		/// </summary>
		private byte[] myGuid = Guid.NewGuid().ToByteArray();
		/// <summary>
		/// Readers iterate a ToArray snapshot; HandleDisco locks SyncRoot so its search and add
		/// happen as one step.
		/// </summary>
		private ArrayList NodeList = ArrayList.Synchronized(new ArrayList());
		private bool DeviceNoOffline = false;
		private bool running = false;
		private Thread receiveT;
		private Thread keepAliveT;
		private object sendLock = new object();
		private Hashtable startSettings;

		public IQ232(int connectNum, ushort nodeAddr)
		{
			myNodeAddress = nodeAddr;
		}

		public override bool Start(Hashtable startupParams)
		{
			if (running)
				return false;
			// The settings are kept for GetNetInfo.
			Phy.Start(startupParams);
			startSettings = startupParams;
			running = true;
			receiveT = new Thread(new ThreadStart(receiveThread));
			receiveT.Name = GetType().Name + "Receive";
			receiveT.Start();
			keepAliveT = new Thread(new ThreadStart(keepAliveThread));
			keepAliveT.Name = GetType().Name + "KeepAlive";
			keepAliveT.Start();
			return true;
		}

		public override bool Stop()
		{
			if (!running)
				return false;
			running = false;
			// Each join waits at most a second; Phy.Stop follows whether or not the thread has
			// ended.
			receiveT.Join(1000);
			keepAliveT.Join(1000);
			Phy.Stop();
			FreeAllQueues();
			return true;
		}

		/// <summary>
		/// Reads frames off the stream. A byte that cannot start a header is dropped, so the reader
		/// finds the next frame after noise; a frame not complete within TIMEOUT is dropped.
		/// </summary>
		private void receiveThread()
		{
			byte[] start = null;
			while (running)
			{
				try
				{
					if (start == null)
					{
						start = PhyStream.Receive(2, 100);
						continue;
					}
					// A version 2 header is at least 25 bytes, so a smaller length byte cannot
					// start a frame.
					if (start[0] != IQNetHeader.HEADER_VERSION || start[1] < IQNetHeader.HEADER_LEN_DEFAULT)
					{
						byte[] next = PhyStream.Receive(1, 100);
						// Slides the window one byte: for example 07 02 followed by 19 becomes 02
						// 19, a valid start.
						start = next == null ? null : new byte[] { start[1], next[0] };
						continue;
					}
					IQFRAME Frame = new IQFRAME();
					// With a header length of 25 this reads the remaining 23 bytes.
					byte[] rest = PhyStream.Receive(start[1] - 2, TIMEOUT);
					if (rest != null)
					{
						Frame.Header = new IQNetHeader(start[0], start[1], rest);
						// Equals PayloadLen: wire total minus wire header length, e.g. total 40
						// and header 25 give 15.
						int payloadLength = (int)Frame.Header.TotalPacketLength - (int)Frame.Header.HeaderLen;
						if (payloadLength > 0 && payloadLength <= 1048576)
							Frame.Payload = PhyStream.Receive(payloadLength, TIMEOUT);
						// A zero-length frame is delivered at once; a negative length or one above
						// 1048576 leaves Payload null, so the frame is dropped.
						if (payloadLength == 0 || Frame.Payload != null)
							HandleIncomingMessage(Frame);
					}
					start = null;
				}
				catch (Exception e)
				{
					// Any exception discards the partial frame and pauses 100 ms before reading
					// again.
					start = null;
					Console.WriteLine("Exception " + e.ToString() + " occurred in " + GetType().Name + " receive thread");
					Thread.Sleep(100);
				}
			}
		}

		private void HandleIncomingMessage(IQFRAME Frame)
		{
			// Any frame from a known node counts as a sign of life for the 20 second timeout.
			LinkNode node = FindNode(Frame.Header.Src.node);
			if (node != null)
				node.LastReceived = DateTime.Now;

			// Keep-alives are DISCO frames with the INFORMATION flag, so they pass too; error
			// replies never count as discovery.
			if ((Frame.Header.Method == CE_METHOD.IQMSG_DISCO || Frame.Header.Method == CE_METHOD.IQMSG_INFORMATION)
				&& (Frame.Header.Flags & FLAGS.IQMSGFLAG_ERROR) == 0)
			{
				M_IQDATA_DISCO disco = new M_IQDATA_DISCO();
				// A new M_IQDATA_DISCO counts 28 bytes, so shorter payloads are ignored.
				if (Frame.Payload != null && Frame.Payload.Length >= disco.SizeOf())
				{
					disco.FromByteArray(Frame.Payload);
					disco.Twiddle();
					HandleDisco(disco);
				}
			}
			if (Frame.Header.Method == (ushort)METHODS.GOODBYE && node != null)
			{
				NodeList.Remove(node);
				if (ConnectionInactive != null)
					ConnectionInactive(this, node.NodeAddr);
			}
			// Every frame, DISCO and GOODBYE included, is passed on after this bookkeeping.
			InboundPut(Frame);
		}

		private void HandleDisco(M_IQDATA_DISCO disco)
		{
			LinkNode node = null;
			ushort oldAddr = 0;
			bool known = false;
			lock (NodeList.SyncRoot)
			{
				// Matching by guid rather than address lets a node that changed address still be
				// recognised.
				foreach (LinkNode n in NodeList)
				{
					if (Network.memcmp(n.Guid, disco.Guid.Guid, 16))
					{
						node = n;
						known = true;
						break;
					}
				}
				if (node == null)
				{
					node = new LinkNode();
					Buffer.BlockCopy(disco.Guid.Guid, 0, node.Guid, 0, 16);
					node.NodeAddr = disco.Node;
					NodeList.Add(node);
				}
				// For a new node oldAddr already equals disco.Node, so only a known node can
				// report a change.
				oldAddr = node.NodeAddr;
				node.NodeAddr = disco.Node;
				node.LastReceived = DateTime.Now;
				// Never below 250 ms: a requested 100 becomes 250, while 10000 stays.
				node.keepAliveRate = Math.Max((int)disco.KeepAlivePeriod, 250);
				// Zero names no limit, so the previous value, 1024 for a new node, stands.
				if (disco.MaxMessageSize != 0)
					node.maxMessageSize = disco.MaxMessageSize;
			}
			// An address change is reported as the old address going inactive, then the new one
			// becoming active.
			bool changed = known && oldAddr != disco.Node;
			if (changed)
			{
				if (NodeAddressChanged != null)
					NodeAddressChanged(this, oldAddr, disco.Node);
				if (ConnectionInactive != null)
					ConnectionInactive(this, oldAddr);
			}
			if ((!known || changed) && ConnectionActive != null)
			{
				// Cost is one more than the peer reported, counting this link.
				if (!ConnectionActive(this, disco.Node, (ushort)(disco.Cost + 1), node.Guid))
					NodeList.Remove(node);
			}
		}

		private void keepAliveThread()
		{
			DateTime DiscoTimer = DateTime.Now;
			while (running)
			{
				try
				{
					// The first broadcast goes out a minute after the thread starts, then once a
					// minute.
					if (DateTime.Now > DiscoTimer.AddSeconds(60))
					{
						DiscoTimer = DateTime.Now;
						SendDisco(IQNETWORK_BROADCAST_NODE, 0);
					}
					foreach (LinkNode n in NodeList.ToArray())
					{
						// Any frame sent to the node resets LastSent, so with a 10000 ms period a
						// link that sends to it at least every 10 s sends no keep-alives.
						if (!SEND_KEEP_ALIVE_DISABLED && DateTime.Now >= n.LastSent.AddMilliseconds(n.keepAliveRate))
						{
							SendDisco(n.NodeAddr, FLAGS.IQMSGFLAG_INFORMATION);
						}
						// Twenty seconds with nothing heard removes the node unless
						// DeviceNoOffline is set.
						if (DateTime.Now >= n.LastReceived.AddSeconds(20) && !DeviceNoOffline)
						{
							Console.WriteLine("Removing node " + n.NodeAddr.ToString() + " from active list due to lack of response.");
							NodeList.Remove(n);
							if (ConnectionInactive != null)
								ConnectionInactive(this, n.NodeAddr);
						}
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("Exception " + e.ToString() + " occurred in " + GetType().Name + " keep alive thread");
				}
				Thread.Sleep(10);
			}
		}

		public void SendDisco(ushort NodeAddr, ushort flags)
		{
			IQFRAME Frame = new IQFRAME();
			Frame.Header.Version = IQNetHeader.HEADER_VERSION;
			Frame.Header.Src = new IQNetAddress(myNodeAddress, 0);
			Frame.Header.Dest = new IQNetAddress(NodeAddr, 0);
			Frame.Header.Method = CE_METHOD.IQMSG_DISCO;
			// Flags starts at zero, so adding sets exactly the given bits.
			Frame.Header.Flags += flags;
			M_IQDATA_DISCO msg = new M_IQDATA_DISCO();
			msg.Node = myNodeAddress;
			msg.Twiddle();
			// Only Node is set here; OutboundPut fills the rest of the DISCO fields before
			// sending.
			Frame.Payload = msg.ToByteArray();
			OutboundPut(Frame);
		}

		/// <summary>
		/// Writes the frame to the stream. DISCO and INFORMATION frames leave with this end's node,
		/// guid, cost, keep-alive rate and largest frame in their DISCO payload, as IQTCP sends them.
		/// </summary>
		protected override void OutboundPut(IQFRAME FrameIn)
		{
			if (!running)
				return;
			// Works on a copy, so the caller's frame and payload are left unchanged.
			IQFRAME Frame = new IQFRAME(FrameIn);
			if (Frame.Header.Method == CE_METHOD.IQMSG_DISCO || Frame.Header.Method == CE_METHOD.IQMSG_INFORMATION)
			{
				M_IQDATA_DISCO disco = new M_IQDATA_DISCO();
				if (Frame.Payload != null && Frame.Payload.Length >= disco.SizeOf())
				{
					disco.FromByteArray(Frame.Payload);
					disco.Twiddle();
					disco.Node = myNodeAddress;
					disco.Cost = 1;
					disco.KeepAlivePeriod = REQUESTED_KEEP_ALIVE_RATE;
					disco.MaxMessageSize = MAX_PAYLOAD;
					disco.NetworkID = (byte)GetNetworkType();
					Buffer.BlockCopy(myGuid, 0, disco.Guid.Guid, 0, 16);
					disco.Twiddle();
					byte[] head = disco.ToByteArray();
					// Only the leading DISCO bytes are replaced; anything after them, such as an
					// interface description, goes out unchanged.
					byte[] payload = (byte[])Frame.Payload.Clone();
					Buffer.BlockCopy(head, 0, payload, 0, head.Length);
					Frame.Payload = payload;
				}
			}

			int len = (int)Frame.Header.TotalPacketLength;
			byte[] serializedFrame = new byte[len];
			Buffer.BlockCopy(Frame.Header.ToByteArray(), 0, serializedFrame, 0, (int)Frame.Header.HeaderLen);
			if (Frame.Payload != null)
				Buffer.BlockCopy(Frame.Payload, 0, serializedFrame, (int)Frame.Header.HeaderLen, len - (int)Frame.Header.HeaderLen);
			// Keeps frames from the keep-alive thread and other senders from interleaving on the
			// stream.
			lock (sendLock)
			{
				PhyStream.Send(serializedFrame, len, TIMEOUT);
			}
			// Sending to a node pushes back its next keep-alive.
			LinkNode n = FindNode(Frame.Header.Dest.node);
			if (n != null)
				n.LastSent = DateTime.Now;
		}

		protected LinkNode FindNode(ushort nodeAddr)
		{
			// Uses a snapshot, so it can run while other threads add or remove nodes.
			foreach (LinkNode n in NodeList.ToArray())
			{
				if (n.NodeAddr == nodeAddr)
					return n;
			}
			return null;
		}

		public override INetInfo GetNetInfo(ushort nodeAddr)
		{
			if (FindNode(nodeAddr) == null)
				return null;
			RS232NetInfo info = new RS232NetInfo();
			// RS232BaudRate must be in the start settings as a decimal string, or uint.Parse
			// throws.
			info.baud = uint.Parse((string)startSettings["RS232BaudRate"]);
			return info;
		}

		public override NETWORK_ID GetNetworkType()
		{
			return NETWORK_ID.RS232;
		}

		public override uint GetMaxPayload(ushort nodeAddress)
		{
			LinkNode n = FindNode(nodeAddress);
			return n == null ? MAX_PAYLOAD : n.maxMessageSize;
		}

		public override GUID_BLOCK_TYPE GetGuidForNode(ushort nodeAddress)
		{
			LinkNode n = FindNode(nodeAddress);
			if (n == null)
				return null;
			GUID_BLOCK_TYPE theGuid = new GUID_BLOCK_TYPE();
			// Returns a clone, so the caller cannot change the stored guid.
			theGuid.Guid = (byte[])n.Guid.Clone();
			return theGuid;
		}

		public override void SetDeviceNoOffline(bool enabled)
		{
			DeviceNoOffline = enabled;
		}
	}
}
