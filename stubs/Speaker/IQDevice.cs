/*
 * The speaker stand-in (Speaker.cs) in IQ network mode: an IQ network node on USB HID, as TSeriesApp
 * finds it after a flash. Frames follow each other on the byte stream as IQUSB writes them (README,
 * IQ frames on a byte stream). The node makes itself known with DISCO (its node address, a Guid of
 * this run): to all nodes when the host opens the device and every 5 s until the host is heard, in
 * answer to a DISCO request, and as keep-alive at the rate the host asks for. Its NodeManager (virtual
 * device 0, object 0) answers GET_ATTRIBUTES with the values it holds and takes SET_ATTRIBUTES.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TELTANEX.VALRIBEX.Networking;

internal class IQDevice : Mode
{
	private const ushort BROADCAST = 65535;
	private readonly ushort _Node;
	private readonly byte[] _Guid = Guid.NewGuid().ToByteArray();
	private readonly Dictionary<ushort, ATTRIB_DATA> _Attributes = new Dictionary<ushort, ATTRIB_DATA>();
	private readonly List<byte> _In = new List<byte>();
	private ushort _Host = BROADCAST;
	private int _HostRate;
	private DateTime _NextDisco = DateTime.MinValue;
	private ushort _Sequence;

	public IQDevice(Device dev, ushort node, string version) : base(dev)
	{
		_Node = node;
		Set(1, eSvValueTypes.vtString, "Speaker");
		Set(2, eSvValueTypes.vtStFlags16, (ushort)0);
		Set(3, eSvValueTypes.vtOpaqueLargeMem, Encoding.ASCII.GetBytes("SPK" + node.ToString("X4")));
		Set(4, eSvValueTypes.vtString, version);
		Set(5, eSvValueTypes.vtStFlags16, (ushort)0);
		Set(6, eSvValueTypes.vtUInt8, (byte)0);
		Set(7, eSvValueTypes.vtUInt8, (byte)0);
		for (ushort id = 8; id <= 11; id++)
			Set(id, eSvValueTypes.vtString, "");
		foreach (ushort id in new ushort[] { 12, 13, 14, 15, 17, 22 })
			Set(id, eSvValueTypes.vtOpaqueLargeMem, new byte[0]);
		for (ushort id = 18; id <= 21; id++)
			Set(id, eSvValueTypes.vtStFlags32, 0u);
	}

	/// <summary>Takes whole frames off the stream; a byte that cannot start a header is dropped.</summary>
	public override void Receive(byte[] data)
	{
		_In.AddRange(data);
		while (_In.Count >= 2)
		{
			int headerLen = _In[1];
			if (_In[0] != IQNetHeader.HEADER_VERSION || headerLen < IQNetHeader.HEADER_LEN_DEFAULT)
			{
				_In.RemoveAt(0);
				continue;
			}
			if (_In.Count < headerLen)
				return;
			IQFRAME f = new IQFRAME();
			f.Header = new IQNetHeader(_In[0], _In[1], _In.GetRange(2, headerLen - 2).ToArray());
			int total = headerLen + (int)f.Header.PayloadLen;
			if (_In.Count < total)
				return;
			f.Payload = _In.GetRange(headerLen, total - headerLen).ToArray();
			_In.RemoveRange(0, total);
			Handle(f);
		}
	}

	public override void Tick()
	{
		if (!Dev.HostOpen)
		{
			_Host = BROADCAST;
			_In.Clear();
			_NextDisco = DateTime.MinValue;
		}
		else if (DateTime.Now >= _NextDisco)
			SendDisco(_Host, _Host == BROADCAST ? (ushort)0 : FLAGS.IQMSGFLAG_INFORMATION);
	}

	private void Handle(IQFRAME f)
	{
		IQNetHeader h = f.Header;
		ushort flags = h.Flags;
		bool info = (flags & FLAGS.IQMSGFLAG_INFORMATION) != 0;
		if ((h.Dest.node != _Node && h.Dest.node != BROADCAST) || (flags & (FLAGS.IQMSGFLAG_ACK | FLAGS.IQMSGFLAG_ERROR)) != 0)
			return;
		IQNetAddress me = new IQNetAddress(_Node, h.Dest.vd, h.Dest.obj);
		bool nodeManager = h.Dest.vd == 0 && h.Dest.obj == 0;
		switch (h.Method)
		{
			case CE_METHOD.IQMSG_DISCO:
			case CE_METHOD.IQMSG_INFORMATION:
				M_IQDATA_DISCO d = Read<M_IQDATA_DISCO>(f);
				_Host = h.Src.node;
				_HostRate = Math.Max((int)d.KeepAlivePeriod, 250);
				if (h.Method == CE_METHOD.IQMSG_DISCO && !info)
					SendDisco(_Host, FLAGS.IQMSGFLAG_INFORMATION);
				else if (_NextDisco > DateTime.Now.AddMilliseconds(_HostRate))
					_NextDisco = DateTime.Now.AddMilliseconds(_HostRate);
				break;
			case (ushort)METHODS.GOODBYE:
				_Host = BROADCAST;
				break;
			case (ushort)METHODS.GET_ATTRIBUTES:
				if (info || !nodeManager)
					break;
				M_IQINFO_GETATTRIBUTES reply = new M_IQINFO_GETATTRIBUTES();
				reply.Attributes = Array.ConvertAll(Array.FindAll(Read<M_IQDATA_GETATTRIBUTES>(f).AIDs, _Attributes.ContainsKey), id => _Attributes[id]);
				Send((ushort)METHODS.GET_ATTRIBUTES, h.Src, me, FLAGS.IQMSGFLAG_INFORMATION, reply);
				break;
			case (ushort)METHODS.SET_ATTRIBUTES:
				if (nodeManager)
					foreach (ATTRIB_DATA a in Read<M_IQDATA_SETATTRIBUTES>(f).Attributes)
						_Attributes[a.ID] = a;
				break;
		}
	}

	private void Set(ushort id, eSvValueTypes type, object val)
	{
		ATTRIB_DATA a = new ATTRIB_DATA();
		a.ID = id;
		a.Type = type;
		a.Val = val;
		_Attributes[id] = a;
	}

	/// <summary>This node's DISCO; the next goes after the host's keep-alive rate, or 5 s while the host is unknown.</summary>
	private void SendDisco(ushort dest, ushort flags)
	{
		M_IQDATA_DISCO d = new M_IQDATA_DISCO();
		d.Node = _Node;
		d.Guid.Guid = _Guid;
		d.MaxMessageSize = 1024;
		d.NetworkID = (byte)NETWORK_ID.USB;
		d.KeepAlivePeriod = 10000;
		Send(CE_METHOD.IQMSG_DISCO, new IQNetAddress(dest), new IQNetAddress(_Node), flags, d);
		_NextDisco = DateTime.Now.AddMilliseconds(dest == BROADCAST ? 5000 : _HostRate);
	}

	private void Send(ushort method, IQNetAddress dest, IQNetAddress src, ushort flags, M_IQMESSAGE payload)
	{
		IQFRAME f = new IQFRAME();
		f.Header.Method = method;
		f.Header.Dest = dest;
		f.Header.Src = src;
		f.Header.Flags = flags;
		f.Header.HopCount = 5;
		f.Header.SequenceNum = _Sequence++;
		payload.Twiddle();
		f.Payload = payload.ToByteArray();
		byte[] b = new byte[f.Header.TotalPacketLength];
		Buffer.BlockCopy(f.Header.ToByteArray(), 0, b, 0, f.Header.HeaderLen);
		Buffer.BlockCopy(f.Payload, 0, b, f.Header.HeaderLen, f.Payload.Length);
		Dev.Send(b);
	}

	private static T Read<T>(IQFRAME f) where T : M_IQMESSAGE, new()
	{
		T m = new T();
		m.FromByteArray(f.Payload);
		m.Twiddle();
		return m;
	}
}
