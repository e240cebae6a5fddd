/*
 * Defines the IQ frame layout: a 6 byte node.vd.object address, a 16 bit flag set, the method
 * codes, and the version 2 header, which reads and writes itself along with optional error and
 * multipart fields. A frame pairs that header with a payload and keeps the payload length in the
 * header, so the header can give the total packet length. Version 1 headers and frames sit
 * alongside in a fixed 21 byte form. IQ232 builds frames from these types and sends header then
 * payload.
 */
using System;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// Address of a node, a virtual device in it and an object in that (24 bit). On the wire: node (2 bytes,
	/// network order), vd (1), object (3, network order).
	/// </summary>
	public class IQNetAddress
	{
		public ushort node;
		public byte   vd;
		public uint   Obj;

		public uint obj { get { return Obj; } set { Obj = value; } }

		public IQNetAddress() {}
		public IQNetAddress(ushort node) { this.node = node; }
		public IQNetAddress(ushort node, byte vd) { this.node = node; this.vd = vd; }
		public IQNetAddress(ushort node, byte vd, uint obj) { this.node = node; this.vd = vd; Obj = obj; }
		public IQNetAddress(IQNetAddress a) { node = a.node; vd = a.vd; Obj = a.Obj; }

		/// <summary>
		/// Reads six bytes at c and moves c past them; e.g. 12 34 05 0A 0B 0C gives node 0x1234, vd
		/// 5, Obj 0x0A0B0C.
		/// </summary>
		internal IQNetAddress(byte[] a, ref int c)
		{
			node = (ushort)(a[c] << 8 | a[c + 1]);
			vd   = a[c + 2];
			Obj  = (uint)(a[c + 3] << 16 | a[c + 4] << 8 | a[c + 5]);
			c += 6;
		}

		internal void Write(byte[] a, ref int c)
		{
			a[c++] = (byte)(node >> 8); a[c++] = (byte)node; a[c++] = vd;
			// Only the low 24 bits of Obj are written.
			a[c++] = (byte)(Obj >> 16); a[c++] = (byte)(Obj >> 8); a[c++] = (byte)Obj;
		}

		public override string ToString()
		{
			// For example node 1, vd 2, Obj 3 prints as 1.2.3.
			return String.Format("{0}.{1}.{2}", node, vd, Obj);
		}
	}

	/// <summary>
	/// Header flags: a ushort that also takes the int results of |, &amp; and ~ on FLAGS values.
	/// </summary>
	public struct IQFlags
	{
		private ushort _Value;

		/// <summary>
		/// Keeps the low 16 bits, so a negative int such as ~0x0008 (-9) becomes 0xFFF7.
		/// </summary>
		public IQFlags(int value) { _Value = (ushort)value; }

		/// <summary>
		/// Lets header flags meet FLAGS values in &amp; and | directly, as IQNetHeader's flag tests
		/// do.
		/// </summary>
		public static implicit operator ushort(IQFlags f) { return f._Value; }
		public static implicit operator IQFlags(int value) { return new IQFlags(value); }

		/// <summary>
		/// Four hex digits, e.g. 0x000C for INFORMATION with ERROR.
		/// </summary>
		public override string ToString() { return String.Format("0x{0:X4}", _Value); }
	}

	/// <summary>
	/// One bit per flag, so they combine with |.
	/// </summary>
	public class FLAGS
	{
		public static readonly ushort IQMSGFLAG_REQACK      = 0x0001;
		public static readonly ushort IQMSGFLAG_ACK         = 0x0002;
		public static readonly ushort IQMSGFLAG_INFORMATION = 0x0004;
		public static readonly ushort IQMSGFLAG_ERROR       = 0x0008;
		public static readonly ushort IQMSGFLAG_EVENT       = 0x0010;
		public static readonly ushort IQMSGFLAG_GUARANTEED  = 0x0020;
		public static readonly ushort IQMSGFLAG_MULTIPART   = 0x0040;
	}

	/// <summary>
	/// The high byte groups the codes: 0x00 network, 0x01 state variables and attributes, 0x02
	/// virtual devices and lists, 0x03 store, recall, venue table, locate and reset, 0x04 event
	/// log.
	/// </summary>
	public enum METHODS : ushort
	{
		DISCO = 0x0000, IQMSG_INFORMATION = 0x0001, GET_NETWORK_INFO = 0x0002, REQUEST_ADDRESS = 0x0003,
		ADDRESS_USED = 0x0004, SET_ADDRESS = 0x0005, SETPROXY = 0x0006, GOODBYE = 0x0007,
		IQMSG_KEEPALIVEREQREPLY = 0x0008, IQMSG_PREEVENT = 0x0009,

		MULTI_SV_SET = 0x0100, MULTI_OBJECT_SV_SET = 0x0101, MULTI_SV_SET_PERCENT = 0x0102, MULTI_SV_GET = 0x0103,
		MULTI_SV_GET_PERCENT = 0x0104, MULTI_SV_GET_VALUE_STRING = 0x0105, MULTI_SV_BUMP = 0x0106,
		MULTI_SV_BUMP_PERCENT = 0x0107, MULTI_SV_GET_ATTRIBUTES = 0x0108, MULTI_SV_SET_ATTRIBUTES = 0x0109,
		GET_ATTRIBUTES = 0x010A, SET_ATTRIBUTES = 0x010B, SV_SUBSCRIBE = 0x010C, SV_SUBSCRIBE_STRING = 0x010D,
		IQMSG_MULTISVSUBSCRIBEPERCENT = 0x010E, IQMSG_MULTISVUNSUBSCRIBE = 0x010F,
		IQMSG_SVSUBSCRIBEALL = 0x0110, IQMSG_SVUNSUBSCRIBEALL = 0x0111,

		/// <summary>
		/// MethodDescribeVd is a second name for the same value, 0x0202.
		/// </summary>
		IQMSG_CREATEVD = 0x0200, IQMSG_ENDCREATEVD = 0x0201, IQMSG_DESCRIBEVD = 0x0202, MethodDescribeVd = IQMSG_DESCRIBEVD,
		IQMSG_GETVDLIST = 0x0203, IQMSG_SETSVLIST = 0x0204, IQMSG_GETSVLIST = 0x0205, IQMSG_SETOBJECTLIST = 0x0206,
		IQMSG_GETOBJECTLIST = 0x0207, IQMSG_GETVDIOLIST = 0x0208, IQMSG_SETVDIOLIST = 0x0209,
		IQMSG_GETOBJIOLIST = 0x020A, IQMSG_SETOBJIOLIST = 0x020B,

		IQMSG_STORE = 0x0300, IQMSG_RECALL = 0x0301, IQMSG_GETVENUETABLE = 0x0302, IQMSG_SETVENUETABLE = 0x0303,
		IQMSG_LOCATE = 0x0304, IQMSG_RESET = 0x0305,

		IQMSG_SUBSCRIBEEVENTLOG = 0x0400, IQMSG_UNSUBSCRIBEEVENTLOG = 0x0401,
		IQMSG_EVENTLOGSUBSCRIPTIONDATA = 0x0402, IQMSG_REQUESTEVENTLOG = 0x0403
	}

	/// <summary>
	/// The same codes as ushort constants, comparable with IQNetHeader.Method without casts.
	/// </summary>
	public class CE_METHOD
	{
		public const ushort IQMSG_DISCO             = (ushort)METHODS.DISCO;
		public const ushort IQMSG_INFORMATION       = (ushort)METHODS.IQMSG_INFORMATION;
		public const ushort IQMSG_PREEVENT          = (ushort)METHODS.IQMSG_PREEVENT;
		public const ushort IQMSG_KEEPALIVEREQREPLY = (ushort)METHODS.IQMSG_KEEPALIVEREQREPLY;
		public const ushort IQMSG_GETATTRIBUTE      = (ushort)METHODS.GET_ATTRIBUTES;
		public const ushort IQMSG_SUBSCRIBEEVENTLOG = (ushort)METHODS.IQMSG_SUBSCRIBEEVENTLOG;
		public const ushort IQMSG_EVENTLOGDATA      = (ushort)METHODS.IQMSG_EVENTLOGSUBSCRIPTIONDATA;
	}

	/// <summary>
	/// Travels as one byte in DISCO and SETADDRESS payloads, where it also picks the interface
	/// description type.
	/// </summary>
	public enum NETWORK_ID : byte { NO_NETWORK_INFO = 0, TCPIP = 1, RS485 = 2, USB = 3, RS232 = 4 }

	public enum NetMsgTypes { Info, GTSend }

	public class GUID_BLOCK_TYPE
	{
		public byte[] Guid = new byte[16];
	}

	/// <summary>
	/// Frame header. Wire layout (multi-byte values in network order): Version (1), HeaderLen (1),
	/// TotalPacketLength (4), Src (6), Dest (6), Method (2), Flags (2), HopCount (1), SequenceNum (2);
	/// then ErrorCode (2) and ErrorString when the ERROR flag is set, then MultiStartSeq (2) and
	/// MultiBytesRemaining (4) when the MULTIPART flag is set.
	/// </summary>
	public class IQNetHeader : M_IQMESSAGE
	{
		public const byte HEADER_VERSION = 2;
		public const int  HEADER_LEN_DEFAULT = 25;

		public byte         Version = HEADER_VERSION;
		/// <summary>
		/// Payload bytes only; it is not written itself but added to HeaderLen to give
		/// TotalPacketLength.
		/// </summary>
		public uint         PayloadLen;
		public IQNetAddress Src = new IQNetAddress();
		public IQNetAddress Dest = new IQNetAddress();
		public ushort       Method;
		public IQFlags      Flags;
		public byte         HopCount;
		public ushort       SequenceNum;
		public ushort       ErrorCode;
		public string       ErrorString;
		public ushort       MultiStartSeq;
		public uint         MultiBytesRemaining;

		public IQNetHeader() {}

		/// <summary>
		/// New IQNetAddress copies let the copy's Src and Dest change on their own; the ErrorString
		/// reference is shared, as strings are immutable.
		/// </summary>
		public IQNetHeader(IQNetHeader h)
		{
			Version = h.Version; PayloadLen = h.PayloadLen; Src = new IQNetAddress(h.Src); Dest = new IQNetAddress(h.Dest);
			Method = h.Method; Flags = h.Flags; HopCount = h.HopCount; SequenceNum = h.SequenceNum;
			ErrorCode = h.ErrorCode; ErrorString = h.ErrorString; MultiStartSeq = h.MultiStartSeq; MultiBytesRemaining = h.MultiBytesRemaining;
		}

		/// <summary>Reads a header off the wire: its first two bytes and the rest of it.</summary>
		public IQNetHeader(byte version, byte headerLen, byte[] rest)
		{
			// rest begins at the total length field, the header's third byte, so c counts from
			// there.
			int c = 0;
			uint total = 0;
			ushort flags = 0;
			Version = version;
			FromByteArray(rest, ref total, ref c, true);
			Src = new IQNetAddress(rest, ref c);
			Dest = new IQNetAddress(rest, ref c);
			FromByteArray(rest, ref Method, ref c, true);
			FromByteArray(rest, ref flags, ref c, true);
			Flags = flags;
			FromByteArray(rest, ref HopCount, ref c);
			FromByteArray(rest, ref SequenceNum, ref c, true);
			if ((flags & FLAGS.IQMSGFLAG_ERROR) != 0)
			{
				FromByteArray(rest, ref ErrorCode, ref c, true);
				ErrorString = "";
				FromByteArray(rest, ref ErrorString, ref c);
			}
			if ((flags & FLAGS.IQMSGFLAG_MULTIPART) != 0)
			{
				FromByteArray(rest, ref MultiStartSeq, ref c, true);
				FromByteArray(rest, ref MultiBytesRemaining, ref c, true);
			}
			// Uses the wire header length: total 40 and header 25 give 15. A total below the
			// header length wraps round as a uint.
			PayloadLen = total - headerLen;
		}

		public int HeaderLen
		{
			get
			{
				// Worked out from the flags, not stored: 25 bytes, plus 2 for ErrorCode and 4 plus
				// 2 per character of ErrorString with ERROR, plus 6 with MULTIPART; ERROR with
				// "abc" gives 25+2+4+6 = 37.
				int len = HEADER_LEN_DEFAULT;
				if ((Flags & FLAGS.IQMSGFLAG_ERROR) != 0)
					len += 2 + 4 + 2 * (ErrorString == null ? 0 : ErrorString.Length);
				if ((Flags & FLAGS.IQMSGFLAG_MULTIPART) != 0)
					len += 6;
				return len;
			}
		}

		/// <summary>
		/// The value written in the header's third to sixth bytes.
		/// </summary>
		public uint TotalPacketLength { get { return (uint)HeaderLen + PayloadLen; } }

		public override int SizeOf() { return HeaderLen; }

		public override byte[] ToByteArray()
		{
			// The array is exactly HeaderLen bytes, so the fields fill it in wire order with no
			// gaps.
			byte[] a = new byte[HeaderLen];
			int c = 0;
			ToByteArray(a, Version, ref c);
			ToByteArray(a, (byte)HeaderLen, ref c);
			ToByteArray(a, TotalPacketLength, ref c, true);
			Src.Write(a, ref c);
			Dest.Write(a, ref c);
			ToByteArray(a, Method, ref c, true);
			ToByteArray(a, (ushort)Flags, ref c, true);
			ToByteArray(a, HopCount, ref c);
			ToByteArray(a, SequenceNum, ref c, true);
			if ((Flags & FLAGS.IQMSGFLAG_ERROR) != 0)
			{
				ToByteArray(a, ErrorCode, ref c, true);
				ToByteArray(a, ErrorString, ref c);
			}
			if ((Flags & FLAGS.IQMSGFLAG_MULTIPART) != 0)
			{
				ToByteArray(a, MultiStartSeq, ref c, true);
				ToByteArray(a, MultiBytesRemaining, ref c, true);
			}
			return a;
		}

		public override string ToString()
		{
			string s = String.Format("Version={0} HeaderLen={1} Length={2} Src={3} Dest={4} Method=0x{5:X4} ({6}) Flags={7} HopCount={8} SequenceNum={9}",
				Version, HeaderLen, TotalPacketLength, Src, Dest, Method, (METHODS)Method, Flags, HopCount, SequenceNum);
			if ((Flags & FLAGS.IQMSGFLAG_ERROR) != 0)
				s += String.Format(" ErrorCode=0x{0:X4} ErrorString={1}", ErrorCode, ErrorString);
			if ((Flags & FLAGS.IQMSGFLAG_MULTIPART) != 0)
				s += String.Format(" MultiStartSeq={0} MultiBytesRemaining={1}", MultiStartSeq, MultiBytesRemaining);
			return s;
		}
	}

	/// <summary>A header and its payload; setting the payload sets the header's payload length.</summary>
	public class IQFRAME
	{
		public IQNetHeader Header = new IQNetHeader();
		public bool doNotRoute;
		private byte[] _Payload;

		public IQFRAME() {}

		public IQFRAME(IQFRAME f)
		{
			Header = new IQNetHeader(f.Header);
			// Set through the field, so the copied header's PayloadLen stays as it was.
			_Payload = f._Payload == null ? null : (byte[])f._Payload.Clone();
			doNotRoute = f.doNotRoute;
		}

		public byte[] Payload
		{
			get { return _Payload; }
			set
			{
				_Payload = value;
				// Keeps PayloadLen, and so TotalPacketLength, in step with the payload; null
				// counts as an empty payload.
				Header.PayloadLen = value == null ? 0 : (uint)value.Length;
			}
		}
	}

	/// <summary>
	/// Version 1 header: Version (1), Length (1, whole frame), Src (6), Dest (6), Method (2), Flags (2),
	/// HopCount (1), SequenceNum (2). ToByteArray writes the numbers as they stand, so Twiddle first;
	/// the addresses are always written in network order.
	/// </summary>
	public class IQNetHeaderV1 : M_IQMESSAGE
	{
		public byte         Version = 1;
		/// <summary>
		/// 21 is a frame with no payload: 1+1+6+6+2+2+1+2 header bytes.
		/// </summary>
		public byte         Length = 21;
		public IQNetAddress Src = new IQNetAddress();
		public IQNetAddress Dest = new IQNetAddress();
		public ushort       Method;
		public IQFlags      Flags;
		public byte         HopCount;
		public ushort       SequenceNum;

		public IQNetHeaderV1() {}

		public IQNetHeaderV1(IQNetHeaderV1 h)
		{
			Version = h.Version; Length = h.Length; Src = new IQNetAddress(h.Src); Dest = new IQNetAddress(h.Dest);
			Method = h.Method; Flags = h.Flags; HopCount = h.HopCount; SequenceNum = h.SequenceNum;
		}

		/// <summary>
		/// Fixed size, since version 1 has no optional fields.
		/// </summary>
		public override int SizeOf() { return 21; }

		public override void Twiddle()
		{
			// IQFlags cannot be passed as a ref ushort, so its value is swapped in a local and
			// stored back.
			ushort flags = Flags;
			Twiddle(ref Method);
			Twiddle(ref flags);
			Flags = flags;
			Twiddle(ref SequenceNum);
		}

		public override byte[] ToByteArray()
		{
			byte[] a = new byte[21];
			int c = 0;
			ToByteArray(a, Version, ref c);
			ToByteArray(a, Length, ref c);
			Src.Write(a, ref c);
			Dest.Write(a, ref c);
			ToByteArray(a, Method, ref c);
			ToByteArray(a, (ushort)Flags, ref c);
			ToByteArray(a, HopCount, ref c);
			ToByteArray(a, SequenceNum, ref c);
			return a;
		}
	}

	public class IQFRAMEV1
	{
		public IQNetHeaderV1 Header = new IQNetHeaderV1();
		/// <summary>
		/// A plain field: unlike IQFRAME, setting it leaves Header.Length unchanged.
		/// </summary>
		public byte[] Payload;
		public bool doNotRoute;

		public IQFRAMEV1() {}

		public IQFRAMEV1(IQFRAMEV1 f)
		{
			// Deep copy of header and payload, as IQFRAME's copy constructor makes.
			Header = new IQNetHeaderV1(f.Header);
			Payload = f.Payload == null ? null : (byte[])f.Payload.Clone();
			doNotRoute = f.doNotRoute;
		}
	}
}
