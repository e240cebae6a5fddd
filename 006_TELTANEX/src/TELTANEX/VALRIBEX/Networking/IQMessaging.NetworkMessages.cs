/*
 * Builds and sends network frames for a fixed set of message methods, and runs an optional trace
 * window that lists what is sent. Most messages have three overloads. The shortest fills in
 * MyAddress as source and zero flags, the middle one takes a source, and the full one calls
 * CreateFrame with the method, copies the caller's data into a typed message object and hands both
 * to SendFrame. Info variants send the same method with IQMSGFLAG_INFORMATION set, and the receive
 * side uses that flag to pick its Info events. The start/stop methods, the NetworkTrace property
 * and the trace helpers all share _TraceForm, and nothing is traced while it is null.
 */
namespace TELTANEX.VALRIBEX.Networking
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using System.Collections;
	using TELTANEX.VALRIBEX.AccessControl;


	public partial class IQMessaging
	{
		/// <summary>
		/// Keeps the connection used for every send and for MyAddress, and the caller form whose
		/// BeginInvoke Raise uses to deliver received events on that form's thread.
		/// </summary>
		public IQMessaging(Form caller, Network.GUIConnection gc, AccessControlInfo aci)
		{
			_GUIConnection			= gc;
			_Synchronizer			= caller;
		}

		/// <summary>
		/// Opens the trace window owned by form. A second call while tracing is already on returns
		/// without opening another window.
		/// </summary>
		public void StartNetworkTrace(Form form)
		{
			if (_bNetworkTrace) 
			{
				return;
			}
      
			_bNetworkTrace = true;
      
			_TraceForm = new IQTrace();
			_TraceForm.Owner = form;
			_TraceForm.Show();
		}
    
		/// <summary>
		/// Closes the window and clears the reference, so AddTraceItem and AddTraceString stop
		/// writing to it. Calling it with tracing off does nothing.
		/// </summary>
		public void StopNetworkTrace()
		{
			if (! _bNetworkTrace) 
			{
				return;
			}
    
			_TraceForm.Close();
			_TraceForm = null;
			_bNetworkTrace = false;
		}

		/// <summary>
		/// Records an outgoing frame as SEND, and is skipped entirely when no window is open. The
		/// frame data text is the header bytes from IQNetHeader.ToBytes, then each payload byte as
		/// two hex digits plus a space, so a payload of 0x01, 0xAB gives "01 AB ".
		/// </summary>
		public void AddTraceItem(IQFRAME Frame)
		{
			IQTrace.IQTraceMessageItem iqTraceMessage = null;
			if(_TraceForm!=null)
			{
				iqTraceMessage = new IQTrace.IQTraceMessageItem();
				iqTraceMessage._Dir = IQTrace.IQDirection.SEND;
				iqTraceMessage._sMessageName = MessageName(Frame.Header.Method);
				iqTraceMessage._nLength = Frame.Header.TotalPacketLength;
				iqTraceMessage._From = Frame.Header.Src;
				iqTraceMessage._To = Frame.Header.Dest;
				iqTraceMessage._frameHeader = Frame.Header;
				iqTraceMessage._sMessageData = "Header:\r\n" + Frame.Header.ToString() + "\r\n";

				IQNetHeader NetInfo = new IQNetHeader(Frame.Header);
				iqTraceMessage._sFrameData = NetInfo.ToBytes();
				// A null payload leaves only the header bytes; the line break is added only when
				// there is a payload to follow it.
				if(Frame.Payload!=null)
				{
					iqTraceMessage._sFrameData += "\r\n";
					foreach (byte b in Frame.Payload)
					{
						iqTraceMessage._sFrameData += System.String.Format("{0:X2} ", b);
					}
				}
				_TraceForm.AddMessageItem(iqTraceMessage);
			}
		}

		/// <summary>
		/// Free text for the window; it is dropped while tracing is off.
		/// </summary>
		public void AddTraceString(string Message)
		{
			if(_TraceForm!=null)
			{
				_TraceForm.AddString(Message);
			}
		}


		/// <summary>
		/// Setting the value it already has does nothing, so a second window is never made.
		/// </summary>
		public bool NetworkTrace
		{
			get { return _bNetworkTrace; }
			set
			{
				if (_bNetworkTrace == value)
				{
					return;
				}
      
				_bNetworkTrace = value;
      
				if (value)
				{
					// Opens the window like StartNetworkTrace but with no owner form.
					_TraceForm = new IQTrace();
					_TraceForm.Show();
				}
				else
				{
					// Closes the window whichever path opened it, since StartNetworkTrace and this
					// property share _TraceForm.
					_TraceForm.Close();				
					_TraceForm = null;
				}
      
			}
		}

		public IQTrace TraceForm
		{
			get { return _TraceForm; }
		}

	
		public void Start()
		{
			// Cleared even when a dispatch thread already exists, in which case the method returns
			// without starting another.
			_bQuitting = false;

			if (_DispatchThread != null)
			{
				return;
			}

			// A single dedicated thread runs ProcessInbound; it is created only when no thread is
			// held.
			_DispatchThread = new Thread(new ThreadStart(ProcessInbound));
			_DispatchThread.Name = "DispatchThread";
			_DispatchThread.Start();
		}

		public void Stop()
		{
			if (_DispatchThread == null)
			{
				return;
			}


			// Sets the quit flag, then waits at most 1000 ms for the thread. The reference is
			// cleared whether or not the thread ended in that time, so a following Start creates a
			// new thread.
			_bQuitting = true;
			_DispatchThread.Join(1000);
			_DispatchThread = null;
		}

		/// <summary>
		/// Each read builds a new address from the connection's node at index 0, with 0 as the
		/// second part; MyNode returns that same node number.
		/// </summary>
		public IQNetAddress MyAddress		{ get { return new IQNetAddress(_GUIConnection[0], 0); } }
		public ushort       MyNode		{ get { return _GUIConnection[0];}}

		#region Outbound messages
		/// <summary>
		/// SendCustomMessage is used for developers to build a frame based on their own customer requirements.
		/// </summary>
		/// <param name="Frame"></param>
		public void SendCustomMessage(IQFRAME Frame)
		{
			// PayloadLen is always recomputed from the payload, overwriting whatever the caller
			// set: a null payload gives 0, a 12-byte payload gives 12.
			if (Frame.Payload == null)
			{
				Frame.Header.PayloadLen = 0;
			}
			else
			{
				Frame.Header.PayloadLen = (uint)Frame.Payload.Length;				
			}

			// A frame over 64000 bytes only produces a console warning; it is still traced and
			// sent.
			if(Frame.Header.TotalPacketLength > 64000)
			{
				Console.WriteLine("Custom Message is sending a frame with Header Len > 64000");
			}

			// Unlike the typed senders, this traces and then goes straight to the connection,
			// without SendFrame or a typed message object.
			AddTraceItem(Frame);
			_GUIConnection.SendFrame(Frame);
		}


		#region IQMessage messages
		/// <summary>
		/// Shortest form of each message: the source defaults to MyAddress and the flags to 0. The
		/// longer forms let a caller send with another source address.
		/// </summary>
		public bool SendDisco(IQNetAddress Dest, ushort RequestedKeepAliveRate)
		{
			return SendDisco(Dest, MyAddress, RequestedKeepAliveRate, 0);
		}

		public bool SendDisco(IQNetAddress Dest, IQNetAddress Src, ushort RequestedKeepAliveRate)
		{
			return SendDisco(Dest, Src, RequestedKeepAliveRate, 0);
		}

		/// <summary>
		/// Carries the source node and the requested keep-alive period. Dispatch treats a received
		/// DISCO whose KeepAlivePeriod is 0 as fail-safe, so passing 0 here is received as
		/// ReceiveDiscoFailSafe rather than ReceiveDisco.
		/// </summary>
		public bool SendDisco(IQNetAddress Dest, IQNetAddress Src, ushort RequestedKeepAliveRate, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.DISCO, Dest, Src, Flags);

			M_IQDATA_DISCO m = new M_IQDATA_DISCO();
			m.Node = Src.node;
			m.KeepAlivePeriod = RequestedKeepAliveRate;

			return SendFrame(frame, m);
		}

		public bool SendDiscoInfo(IQNetAddress Dest, ushort RequestedKeepAliveRate)
		{
			return SendDiscoInfo(Dest, MyAddress, RequestedKeepAliveRate, 0);
		}

		/// <summary>
		/// Argument order here is Dest, rate, Src, unlike the matching SendDisco overload, which
		/// takes Src before the rate.
		/// </summary>
		public bool SendDiscoInfo(IQNetAddress Dest, ushort RequestedKeepAliveRate, IQNetAddress Src)
		{
			return SendDiscoInfo(Dest, Src, RequestedKeepAliveRate, 0);
		}

		/// <summary>
		/// Only ORs IQMSGFLAG_INFORMATION into the caller's flags and reuses SendDisco, so the
		/// frame keeps the DISCO method and payload.
		/// </summary>
		public bool SendDiscoInfo(IQNetAddress Dest, IQNetAddress Src, ushort RequestedKeepAliveRate, ushort Flags)
		{ 
			return SendDisco(Dest, Src, RequestedKeepAliveRate, (ushort)(Flags | FLAGS.IQMSGFLAG_INFORMATION));
		}

		public bool SendDiscoFailSafe(IQNetAddress Dest)
		{
			return SendDiscoFailSafe(Dest, MyAddress, 0);
		}

		public bool SendDiscoFailSafe(IQNetAddress Dest, IQNetAddress Src)
		{
			return SendDiscoFailSafe(Dest, Src, 0);
		}

		/// <summary>
		/// Same frame as SendDisco, except that KeepAlivePeriod is left as the new message object
		/// holds it. Dispatch routes a DISCO with a zero keep-alive period to the fail-safe events.
		/// </summary>
		public bool SendDiscoFailSafe(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.DISCO, Dest, Src, Flags);

			M_IQDATA_DISCO m = new M_IQDATA_DISCO();
			m.Node = Src.node;

			return SendFrame(frame, m);
		}

		public bool SendDiscoFailSafeInfo(IQNetAddress Dest)
		{
			return SendDiscoFailSafeInfo(Dest, MyAddress, 0);
		}

		public bool SendDiscoFailSafeInfo(IQNetAddress Dest, IQNetAddress Src)
		{
			return SendDiscoFailSafeInfo(Dest, Src, 0);
		}

		public bool SendDiscoFailSafeInfo(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			// Fail-safe DISCO with the information flag; Dispatch raises ReceiveDiscoInfoFailSafe
			// for it when the keep-alive period arrives as 0.
			return SendDiscoFailSafe(Dest, Src, (ushort)(Flags | FLAGS.IQMSGFLAG_INFORMATION));
		}

		public bool SendGetNetworkInfoRequest(GUID_BLOCK_TYPE Guid, IQNetAddress Dest)
		{
			return SendGetNetworkInfoRequest(Guid, Dest, MyAddress, 0);
		}

		public bool SendGetNetworkInfoRequest(GUID_BLOCK_TYPE Guid, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendGetNetworkInfoRequest(Guid, Dest, Src, 0);
		}

		public bool SendGetNetworkInfoRequest(GUID_BLOCK_TYPE Guid, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			// The request carries only the GUID; the reply uses the same method with the
			// information flag set.
			IQFRAME frame = CreateFrame(METHODS.GET_NETWORK_INFO, Dest, Src, Flags);

			M_IQDATA_GETNETWORKINFO m = new M_IQDATA_GETNETWORKINFO();
			m.Guid = Guid;

			return SendFrame(frame, m);
		}

		public bool SendGetNetworkInfo(GUID_BLOCK_TYPE Guid, ArrayList NetworkInfoData, IQNetAddress Dest)
		{
			return this.SendGetNetworkInfo(Guid, NetworkInfoData, Dest, MyAddress, 0);
		}

		public bool SendGetNetworkInfo(GUID_BLOCK_TYPE Guid, ArrayList NetworkInfoData, IQNetAddress Dest, IQNetAddress Src)
		{
			return this.SendGetNetworkInfo(Guid, NetworkInfoData, Dest, Src, 0);
		}

		public bool SendGetNetworkInfo(GUID_BLOCK_TYPE Guid, ArrayList NetworkInfoData, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.GET_NETWORK_INFO, Dest, Src, Flags);
			// Forced on after CreateFrame, so the frame is marked as information even when Flags
			// lacks the bit.
			frame.Header.Flags |= FLAGS.IQMSGFLAG_INFORMATION;

			M_IQINFO_GETNETWORKINFO m = new M_IQINFO_GETNETWORKINFO();
			m.Guid = Guid;
			// The ArrayList is stored by reference, not cloned like the arrays in the other
			// senders.
			m.networkInfoInterfaces = NetworkInfoData;

			return SendFrame(frame, m);
		}

		public bool SendSetProxy(IQNetAddress Dest)
		{
			return SendSetProxy(Dest, MyAddress, 0);
		}

		public bool SendSetProxy(IQNetAddress Dest, IQNetAddress Src)
		{
			return SendSetProxy(Dest, Src, 0);
		}

		public bool SendSetProxy(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.SETPROXY, Dest, Src, Flags);

			// SETPROXY reuses the DISCO payload layout with only the node set; Dispatch decodes
			// both methods with M_IQDATA_DISCO.
			M_IQDATA_DISCO m = new M_IQDATA_DISCO();
			m.Node = Src.node;

			return SendFrame(frame, m);
		}

		public bool SendRequestAddress(ushort Address, IQNetAddress Dest)
		{
			return SendRequestAddress(Address, Dest, MyAddress, 0);
		}

		public bool SendRequestAddress(ushort Address, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendRequestAddress(Address, Dest, Src, 0);
		}

		public bool SendRequestAddress(ushort Address, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.REQUEST_ADDRESS, Dest, Src, Flags);

			M_IQDATA_REQUESTADDRESS m = new M_IQDATA_REQUESTADDRESS();
			// The requested address travels in the payload; Dispatch passes it to
			// ReceiveRequestAddress.
			m.Address = Address;

			return SendFrame(frame, m);
		}

		public bool SendAddressUsed(IQNetAddress Dest)
		{
			return SendAddressUsed(Dest, MyAddress, 0);
		}

		public bool SendAddressUsed(IQNetAddress Dest, IQNetAddress Src)
		{
			return SendAddressUsed(Dest, Src, 0);
		}

		public bool SendAddressUsed(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.ADDRESS_USED, Dest, Src, Flags);

			// ADDRESS_USED carries no payload, so null is passed as the message.
			return SendFrame(frame, null);
		}

		[Obsolete("Use 'SendSetAddress(byte[] SerialNr, ushort NewNode, NETWORK_ID NetID, INetInfo NetInfo, IQNetAddress Dest)'", false)]
		public bool SendSetAddressTCPIP(byte[] SerialNr, ushort NewNode, NETWORK_ID NetID, INetInfo NetInfo, IQNetAddress Dest)
		{
			// Always sends NETWORK_ID.TCPIP; the NetID argument is not used.
			return SendSetAddress(SerialNr, NewNode, NETWORK_ID.TCPIP, NetInfo, Dest);
		}


		public bool SendSetAddress(byte[] SerialNr, ushort NewNode, NETWORK_ID NetID, INetInfo NetInfo, IQNetAddress Dest)
		{
			return SendSetAddress(SerialNr, NewNode, NetID, NetInfo, Dest, MyAddress, 0);
		}

		public bool SendSetAddress(byte[] SerialNr, ushort NewNode, NETWORK_ID NetID, INetInfo NetInfo, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.SET_ADDRESS, Dest, Src, Flags);

			M_IQDATA_SETADDRESS m = new M_IQDATA_SETADDRESS();
			// The serial number array is cloned, so SerialNr must not be null. The NetID enum is
			// narrowed to a byte for the message.
			m.SerialNumber = (byte[])SerialNr.Clone();
			m.Node = NewNode;
			m.NetworkID = (byte)NetID;
			m.NetInfo = NetInfo;

			return SendFrame(frame, m);
		}


		public bool SendGoodbye(IQNetAddress Dest)
		{
			return SendGoodbye(Dest, MyAddress, 0);
		}

		public bool SendGoodbye(IQNetAddress Dest, IQNetAddress Src)
		{
			return SendGoodbye(Dest, Src, 0);
		}

		public bool SendGoodbye(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.GOODBYE, Dest, Src, Flags);

			M_IQDATA_GOODBYE m = new M_IQDATA_GOODBYE();
			// Src.node goes in the payload, but Dispatch raises ReceiveGoodbye with only the
			// addresses and flags.
			m.address = Src.node;

			return SendFrame(frame, m);
		}


		public bool SendMultiSvSet(SV_DATA_VAL[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvSet(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvSet(SV_DATA_VAL[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvSet(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvSet(SV_DATA_VAL[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_SET, Dest, Src, Flags);

			M_IQDATA_MULTISVSET m = new M_IQDATA_MULTISVSET();
			// Clone makes a shallow copy, so adding or replacing entries in the caller's array
			// afterwards does not affect the message. A null list throws here before anything is
			// sent.
			m.SvList = (SV_DATA_VAL[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiObjectSvSet(OBJ_SV_LIST[] ObjSvList, IQNetAddress Dest)
		{
			return SendMultiObjectSvSet(ObjSvList, Dest, MyAddress, 0);
		}

		public bool SendMultiObjectSvSet(OBJ_SV_LIST[] ObjSvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiObjectSvSet(ObjSvList, Dest, Src, 0);
		}

		public bool SendMultiObjectSvSet(OBJ_SV_LIST[] ObjSvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_OBJECT_SV_SET, Dest, Src, Flags);

			M_IQDATA_MULTIOBJECTSVSET m = new M_IQDATA_MULTIOBJECTSVSET();
			m.ObjSvList = (OBJ_SV_LIST[])ObjSvList.Clone();

			return SendFrame(frame, m);
		}

		public bool SendMultiSvSetPercent(SV_DATA_PERCENT[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvSetPercent(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvSetPercent(SV_DATA_PERCENT[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvSetPercent(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvSetPercent(SV_DATA_PERCENT[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_SET_PERCENT, Dest, Src, Flags);

			M_IQDATA_MULTISVSETPERCENT m = new M_IQDATA_MULTISVSETPERCENT();
			m.SvList = (SV_DATA_PERCENT[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvGet(ushort[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvGet(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvGet(ushort[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvGet(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvGet(ushort[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_GET, Dest, Src, Flags);

			M_IQDATA_MULTISVGET m = new M_IQDATA_MULTISVGET();
			// Requests carry plain ids; the information form of the same method carries
			// SV_DATA_VAL entries.
			m.SvList = (ushort[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvGetInfo(SV_DATA_VAL[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvGetInfo(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvGetInfo(SV_DATA_VAL[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvGetInfo(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvGetInfo(SV_DATA_VAL[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_GET, Dest, Src, Flags);
			// Forced after CreateFrame, as in the other Info senders, so the bit is set even when
			// Flags omits it.
			frame.Header.Flags |= FLAGS.IQMSGFLAG_INFORMATION;

			M_IQINFO_MULTISVGET m = new M_IQINFO_MULTISVGET();
			m.SvList = (SV_DATA_VAL[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvGetPercent(ushort[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvGetPercent(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvGetPercent(ushort[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvGetPercent(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvGetPercent(ushort[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_GET_PERCENT, Dest, Src, Flags);

			M_IQDATA_MULTISVGETPERCENT m = new M_IQDATA_MULTISVGETPERCENT();
			m.SvList = (ushort[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvGetPercentInfo(SV_DATA_PERCENT[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvGetPercentInfo(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvGetPercentInfo(SV_DATA_PERCENT[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvGetPercentInfo(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvGetPercentInfo(SV_DATA_PERCENT[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_GET_PERCENT, Dest, Src, Flags);
			frame.Header.Flags |= FLAGS.IQMSGFLAG_INFORMATION;

			M_IQINFO_MULTISVGETPERCENT m = new M_IQINFO_MULTISVGETPERCENT();
			m.SvList = (SV_DATA_PERCENT[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvGetValueString(ushort[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvGetValueString(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvGetValueString(ushort[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvGetValueString(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvGetValueString(ushort[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_GET_VALUE_STRING, Dest, Src, Flags);

			// Uses the percent-get payload type with MULTI_SV_GET_VALUE_STRING. Dispatch decodes
			// requests of this method with the same type, so sender and receiver must change
			// together.
			M_IQDATA_MULTISVGETPERCENT m = new M_IQDATA_MULTISVGETPERCENT();
			m.SvList = (ushort[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvGetValueStringInfo(SV_DATA_STRING[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvGetValueStringInfo(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvGetValueStringInfo(SV_DATA_STRING[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvGetValueStringInfo(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvGetValueStringInfo(SV_DATA_STRING[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			// The information form switches to M_IQINFO_MULTISVGETVALUESTRING with SV_DATA_STRING
			// entries.
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_GET_VALUE_STRING, Dest, Src, Flags);
			frame.Header.Flags |= FLAGS.IQMSGFLAG_INFORMATION;

			M_IQINFO_MULTISVGETVALUESTRING m = new M_IQINFO_MULTISVGETVALUESTRING();
			m.SvList = (SV_DATA_STRING[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvBump(SV_DATA_VAL[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvBump(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvBump(SV_DATA_VAL[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvBump(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvBump(SV_DATA_VAL[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_BUMP, Dest, Src, Flags);

			M_IQDATA_MULTISVBUMP m = new M_IQDATA_MULTISVBUMP();
			m.SvList = (SV_DATA_VAL[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvBumpPercent(SV_DATA_PERCENT[] SvList, IQNetAddress Dest)
		{
			return SendMultiSvBumpPercent(SvList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvBumpPercent(SV_DATA_PERCENT[] SvList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvBumpPercent(SvList, Dest, Src, 0);
		}

		public bool SendMultiSvBumpPercent(SV_DATA_PERCENT[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_BUMP_PERCENT, Dest, Src, Flags);

			M_IQDATA_MULTISVBUMPPERCENT m = new M_IQDATA_MULTISVBUMPPERCENT();
			m.SvList = (SV_DATA_PERCENT[])SvList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvGetAttributes(MULTI_ATTRIB_LIST_DATA[] Attributes, IQNetAddress Dest)
		{
			return SendMultiSvGetAttributes(Attributes, Dest, MyAddress, 0);
		}

		public bool SendMultiSvGetAttributes(MULTI_ATTRIB_LIST_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvGetAttributes(Attributes, Dest, Src, 0);
		}

		public bool SendMultiSvGetAttributes(MULTI_ATTRIB_LIST_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_GET_ATTRIBUTES, Dest, Src, Flags);

			M_IQDATA_MULTISVGETATTRIBUTES m = new M_IQDATA_MULTISVGETATTRIBUTES();
			m.Attributes = (MULTI_ATTRIB_LIST_DATA[])Attributes.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvGetAttributesInfo(MULTI_ATTRIB_LIST_INFO[] attributes, IQNetAddress Dest)
		{
			return SendMultiSvGetAttributesInfo(attributes, Dest, MyAddress, 0);
		}

		public bool SendMultiSvGetAttributesInfo(MULTI_ATTRIB_LIST_INFO[] attributes, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvGetAttributesInfo(attributes, Dest, Src, 0);
		}

		public bool SendMultiSvGetAttributesInfo(MULTI_ATTRIB_LIST_INFO[] attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_GET_ATTRIBUTES, Dest, Src, Flags);
			// As in every Info sender, this is set after CreateFrame, so the caller's Flags cannot
			// leave it out.
			frame.Header.Flags |= FLAGS.IQMSGFLAG_INFORMATION;

			M_IQINFO_MULTISVGETATTRIBUTES m = new M_IQINFO_MULTISVGETATTRIBUTES();
			m.Attributes = (MULTI_ATTRIB_LIST_INFO[])attributes.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvSetAttributes(MULTI_ATTRIB_LIST_INFO[] Attributes, IQNetAddress Dest)
		{
			return SendMultiSvSetAttributes(Attributes, Dest, MyAddress, 0);
		}

		public bool SendMultiSvSetAttributes(MULTI_ATTRIB_LIST_INFO[] Attributes, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvSetAttributes(Attributes, Dest, Src, 0);
		}

		public bool SendMultiSvSetAttributes(MULTI_ATTRIB_LIST_INFO[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.MULTI_SV_SET_ATTRIBUTES, Dest, Src, Flags);

			M_IQDATA_MULTISVSETATTRIBUTES m = new M_IQDATA_MULTISVSETATTRIBUTES();
			m.Attributes = (MULTI_ATTRIB_LIST_INFO[])Attributes.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendGetAttributes(ushort[] Attributes, IQNetAddress Dest)
		{
			return SendGetAttributes(Attributes, Dest, MyAddress, 0);
		}

		public bool SendGetAttributes(ushort[] Attributes, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendGetAttributes(Attributes, Dest, Src, 0);
		}

		public bool SendGetAttributes(ushort[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.GET_ATTRIBUTES, Dest, Src, Flags);

			M_IQDATA_GETATTRIBUTES m = new M_IQDATA_GETATTRIBUTES();
			// The ids go into the AIDs field, which Dispatch passes on to ReceiveGetAttributes.
			m.AIDs = (ushort[])Attributes.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendGetAttributesInfo(ATTRIB_DATA[] Attributes, IQNetAddress Dest)
		{
			return SendGetAttributesInfo(Attributes, Dest, MyAddress, 0);
		}

		public bool SendGetAttributesInfo(ATTRIB_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendGetAttributesInfo(Attributes, Dest, Src, 0);
		}

		public bool SendGetAttributesInfo(ATTRIB_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.GET_ATTRIBUTES, Dest, Src, Flags);
			frame.Header.Flags |= FLAGS.IQMSGFLAG_INFORMATION;

			M_IQINFO_GETATTRIBUTES m = new M_IQINFO_GETATTRIBUTES();
			m.Attributes = (ATTRIB_DATA[])Attributes.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendSetAttributes(ATTRIB_DATA[] Attributes, IQNetAddress Dest)
		{
			return SendSetAttributes(Attributes, Dest, MyAddress, 0);
		}

		public bool SendSetAttributes(ATTRIB_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendSetAttributes(Attributes, Dest, Src, 0);
		}

		public bool SendSetAttributes(ATTRIB_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.SET_ATTRIBUTES, Dest, Src, Flags);

			M_IQDATA_SETATTRIBUTES m = new M_IQDATA_SETATTRIBUTES();
			m.Attributes = (ATTRIB_DATA[])Attributes.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvSubscribe(SUBSCRIBE_DATA[] SubscriptionsList, IQNetAddress Dest)
		{
			return SendMultiSvSubscribe(SubscriptionsList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvSubscribe(SUBSCRIBE_DATA[] SubscriptionsList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvSubscribe(SubscriptionsList, Dest, Src, 0);
		}

		public bool SendMultiSvSubscribe(SUBSCRIBE_DATA[] SubscriptionsList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			// Uses the SV_SUBSCRIBE method with SUBSCRIBE_DATA entries. This differs from the
			// string subscription, whose payload type Dispatch also uses for the percent and
			// unsubscribe methods.
			IQFRAME frame = CreateFrame(METHODS.SV_SUBSCRIBE, Dest, Src, Flags);

			M_IQDATA_MULTISVSUBSCRIBE m = new M_IQDATA_MULTISVSUBSCRIBE();
			m.SubList = (SUBSCRIBE_DATA[])SubscriptionsList.Clone();
			
			return SendFrame(frame, m);
		}

		public bool SendMultiSvSubscribeString(IQNetAddress Address, ushort[] SubscriptionsList, IQNetAddress Dest)
		{
			return SendMultiSvSubscribeString(Address, SubscriptionsList, Dest, MyAddress, 0);
		}

		public bool SendMultiSvSubscribeString(IQNetAddress Address, ushort[] SubscriptionsList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvSubscribeString(Address, SubscriptionsList, Dest, Src, 0);
		}

		public bool SendMultiSvSubscribeString(IQNetAddress Address, ushort[] SubscriptionsList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = CreateFrame(METHODS.SV_SUBSCRIBE_STRING, Dest, Src, Flags);

			M_IQDATA_MULTISVSUBSCRIBESTRING m = new M_IQDATA_MULTISVSUBSCRIBESTRING();
			// Address goes into the payload as a new IQNetAddress built from the argument. It is
			// separate from Dest, which addresses the frame.
			m.Address = new IQNetAddress(Address);
			m.SubscriptionList = (ushort[])SubscriptionsList.Clone();
			
			return SendFrame(frame, m);
		}

		/// <summary>
		/// Forwards to the next overload with MyAddress as source, which in turn adds zero flags.
		/// </summary>
		public bool SendMultiSvSubscribePercent(IQNetAddress Address, ushort[] SubscriptionList, IQNetAddress Dest)
		{
			return SendMultiSvSubscribePercent(Address, SubscriptionList, Dest, MyAddress, 0);
		}
		public bool SendMultiSvSubscribePercent(IQNetAddress Address, ushort[] SubscriptionList, IQNetAddress Dest, IQNetAddress Src)
		{
			return SendMultiSvSubscribePercent(Address, SubscriptionList, Dest, Src, 0);
		}
		#endregion
		#endregion
	}
}
