/*
 * Serializes message payloads by reflection. Each payload class declares its wire fields, and
 * M_IQPAYLOAD walks them in declaration order, writing, counting or reading each by its type and
 * recursing into nested structs and arrays. SizeOf runs the writer with no array to count bytes,
 * ToByteArray sizes the buffer from that count and then writes, and FromByteArray reads back into
 * the same fields. Classes holding ArrayList or INetInfo fields, which the walk skips, override
 * Put and Get to handle those after the rest. The other classes are field lists, some sharing a
 * layout by deriving with no fields of their own.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// Base of the message payloads. The public fields go on the wire in declaration order: numbers in
	/// network byte order (so Twiddle has nothing left to swap), bool and eSvValueTypes as one byte,
	/// strings and byte arrays as M_IQMESSAGE writes them, a GUID as a counted byte array, an address as
	/// IQNetAddress writes it, other arrays as a 2 byte count and their elements, structs and classes as
	/// their fields, and an object field in the type named by the eSvValueTypes field before it.
	/// </summary>
	public class M_IQPAYLOAD : M_IQMESSAGE
	{
		/// <summary>
		/// Indexed by an eSvValueTypes value: an object field takes the type at that index, e.g. 1
		/// gives byte, 3 ushort and 9 string.
		/// </summary>
		static readonly Type[] ValueTypes = { typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
			typeof(float), typeof(double), typeof(byte[]), typeof(string), typeof(long), typeof(ulong) };

		public override int SizeOf()
		{
			// Counting pass: Put with a null array only advances c.
			int c = 0;
			Put(null, ref c);
			return c;
		}

		public override byte[] ToByteArray()
		{
			// The counting pass runs first, so the written bytes fill the array exactly.
			byte[] a = new byte[SizeOf()];
			int c = 0;
			Put(a, ref c);
			return a;
		}

		public override void FromByteArray(byte[] array)
		{
			// Reads from the start of array; any trailing bytes beyond the fields are left unread.
			int c = 0;
			Get(array, ref c);
		}

		/// <summary>Writes the payload at c, or with a null array only counts its bytes.</summary>
		protected virtual void Put(byte[] a, ref int c) { PutFields(a, this, ref c); }

		protected virtual void Get(byte[] a, ref int c) { GetFields(a, this, ref c); }

		/// <summary>The public fields in declaration order, less those the class writes itself (ArrayList, INetInfo).</summary>
		static FieldInfo[] Fields(Type t)
		{
			// ArrayList and INetInfo fields have no generic wire form, so subclasses handle them
			// in their own Put and Get.
			FieldInfo[] f = Array.FindAll(t.GetFields(BindingFlags.Public | BindingFlags.Instance),
				delegate(FieldInfo x) { return x.FieldType != typeof(ArrayList) && x.FieldType != typeof(INetInfo); });
			// Sorting by metadata token restores declaration order, which GetFields does not
			// promise.
			Array.Sort(f, delegate(FieldInfo x, FieldInfo y) { return x.MetadataToken.CompareTo(y.MetadataToken); });
			return f;
		}

		static object Blank(Type t)
		{
			// Null strings and byte arrays go out empty; other types get a default instance,
			// non-public constructors allowed, both for null values to write and for Get to fill.
			return t == typeof(string) ? "" : t == typeof(byte[]) ? new byte[0] : Activator.CreateInstance(t, true);
		}

		void PutFields(byte[] a, object o, ref int c)
		{
			// The last eSvValueTypes value seen; it names the wire type of the next object field.
			object type = null;
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				object v = f.GetValue(o);
				// An object field is converted to that type before writing, e.g. an int value
				// after a type of 3 goes out as a ushort.
				Put(a, f.FieldType == typeof(object) ? ValueTypes[(byte)type] : f.FieldType, v, ref c);
				if (v is eSvValueTypes) type = v;
			}
		}

		void GetFields(byte[] a, object o, ref int c)
		{
			object type = null;
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				// Reading follows the same rule, so a type field must be declared before the value
				// it describes.
				object v = Get(a, f.FieldType == typeof(object) ? ValueTypes[(byte)type] : f.FieldType, ref c);
				f.SetValue(o, v);
				if (v is eSvValueTypes) type = v;
			}
		}

		protected void Put(byte[] a, Type t, object v, ref int c)
		{
			// A value of another IConvertible type is converted first; Convert.ChangeType throws
			// if it does not fit, e.g. 70000 into ushort.
			if (v == null) v = Blank(t);
			else if (v.GetType() != t && v is IConvertible) v = Convert.ChangeType(v, t);

			// bool goes out as one byte, 1 or 0; long goes out as the same 64 bits unsigned, so -1
			// becomes eight 0xFF bytes.
			if (t == typeof(bool)) Put(a, typeof(byte), (bool)v ? (byte)1 : (byte)0, ref c);
			else if (t == typeof(long)) Put(a, typeof(ulong), unchecked((ulong)(long)v), ref c);
			else if (t == typeof(GUID_BLOCK_TYPE)) Put(a, typeof(byte[]), ((GUID_BLOCK_TYPE)v).Guid, ref c);
			else if (t == typeof(IQNetAddress))
			{
				if (a == null) c += 6;
				else ((IQNetAddress)v).Write(a, ref c);
			}
			else if (t.IsArray && t != typeof(byte[]))
			{
				Array arr = (Array)v;
				// The count is a ushort; e.g. ushort[] {5, 6} takes 2+2+2 = 6 bytes.
				Put(a, typeof(ushort), (ushort)arr.Length, ref c);
				foreach (object e in arr) Put(a, t.GetElementType(), e, ref c);
			}
			else if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(byte[]))
			{
				// When counting, a string takes 4 bytes plus 2 per character, a byte array 2 plus
				// its length, and other primitives and enums their marshalled size.
				if (a != null) ToByteArray(a, v, ref c, true);
				else if (t == typeof(string)) c += 4 + 2 * ((string)v).Length;
				else if (t == typeof(byte[])) c += 2 + ((byte[])v).Length;
				else c += Marshal.SizeOf(t.IsEnum ? Enum.GetUnderlyingType(t) : t);
			}
			else PutFields(a, v, ref c);
		}

		protected object Get(byte[] a, Type t, ref int c)
		{
			// Each branch matches one in Put; any nonzero byte reads as true.
			if (t == typeof(bool)) return (byte)Get(a, typeof(byte), ref c) != 0;
			if (t == typeof(GUID_BLOCK_TYPE))
			{
				GUID_BLOCK_TYPE g = new GUID_BLOCK_TYPE();
				g.Guid = (byte[])Get(a, typeof(byte[]), ref c);
				return g;
			}
			if (t == typeof(IQNetAddress)) return new IQNetAddress(a, ref c);
			if (t.IsArray && t != typeof(byte[]))
			{
				Array arr = Array.CreateInstance(t.GetElementType(), (ushort)Get(a, typeof(ushort), ref c));
				for (int i = 0; i < arr.Length; i++) arr.SetValue(Get(a, t.GetElementType(), ref c), i);
				return arr;
			}
			// Both read 8 bytes; long takes the bit pattern back, so -1 round-trips.
			if (t == typeof(long) || t == typeof(ulong))
			{
				ulong u = 0;
				FromByteArray(a, ref u, ref c, true);
				return t == typeof(long) ? (object)unchecked((long)u) : u;
			}
			// Every enum is read as one byte.
			if (t.IsEnum) return Enum.ToObject(t, (byte)Get(a, typeof(byte), ref c));
			// For a struct, Blank gives a boxed instance; GetFields sets the fields inside that
			// box, which is then returned.
			object v = Blank(t);
			if (t.IsPrimitive || t == typeof(string) || t == typeof(byte[])) FromByteArray(a, ref v, ref c, true);
			else GetFields(a, v, ref c);
			return v;
		}

		/// <summary>Writes (or counts) an interface description in network byte order.</summary>
		protected static void PutNetInfo(byte[] a, INetInfo n, ref int c)
		{
			// Null writes and counts nothing.
			if (n == null) return;
			if (a == null) { c += n.SizeOf(); return; }
			// Swapped for writing and swapped back afterwards, leaving the caller's object as it
			// was.
			n.Twiddle();
			n.ToByteArray(a, ref c);
			n.Twiddle();
		}

		/// <summary>Reads the interface description of the given network, or null when it has none.</summary>
		internal static INetInfo GetNetInfo(byte[] a, byte networkID, ref int c)
		{
			INetInfo n;
			switch ((NETWORK_ID)networkID)
			{
				case NETWORK_ID.TCPIP: n = new TCPIPNetworkInfo(); break;
				case NETWORK_ID.RS232: n = new RS232NetInfo(); break;
				case NETWORK_ID.USB: n = new USBNetInfo(); break;
				// RS485 and NO_NETWORK_INFO have no description type.
				default: return null;
			}
			// Also null when fewer bytes remain than a description needs, so a message without one
			// still reads.
			if (a == null || c + n.SizeOf() > a.Length) return null;
			n.FromByteArray(a, ref c);
			n.Twiddle();
			return n;
		}
	}

	#region Discovery and addressing
	/// <summary>Discovery; always the same size, an interface description may follow it in the frame.</summary>
	public class M_IQDATA_DISCO : M_IQPAYLOAD
	{
		/// <summary>
		/// 28 bytes on the wire: 2+1+(2+16)+4+1+2, the guid written as a counted byte array.
		/// </summary>
		public ushort Node;
		public byte Cost;
		public GUID_BLOCK_TYPE Guid = new GUID_BLOCK_TYPE();
		public uint MaxMessageSize;
		public byte NetworkID;
		public ushort KeepAlivePeriod;
	}
	public class M_IQINFO_DISCO : M_IQDATA_DISCO {}

	public class M_IQDATA_GETNETWORKINFO : M_IQPAYLOAD
	{
		public GUID_BLOCK_TYPE Guid = new GUID_BLOCK_TYPE();
	}

	/// <summary>The GUID, then a count and that many NetworkInfoInteraceData.</summary>
	public class M_IQINFO_GETNETWORKINFO : M_IQPAYLOAD
	{
		public GUID_BLOCK_TYPE Guid = new GUID_BLOCK_TYPE();
		public ArrayList networkInfoInterfaces = new ArrayList();

		protected override void Put(byte[] a, ref int c)
		{
			base.Put(a, ref c);
			// After the Guid comes a 2 byte count, then each interface description in wire order.
			Put(a, typeof(ushort), (ushort)networkInfoInterfaces.Count, ref c);
			foreach (NetworkInfoInteraceData d in networkInfoInterfaces)
			{
				// Counting uses each entry's own SizeOf.
				if (a == null) { c += d.SizeOf(); continue; }
				d.Twiddle();
				d.ToByteArray(a, ref c);
				d.Twiddle();
			}
		}

		protected override void Get(byte[] a, ref int c)
		{
			base.Get(a, ref c);
			// Replaces the list rather than appending, so reading twice does not duplicate
			// entries.
			networkInfoInterfaces = new ArrayList();
			for (int n = (ushort)Get(a, typeof(ushort), ref c); n > 0; n--)
			{
				NetworkInfoInteraceData d = new NetworkInfoInteraceData();
				d.FromByteArray(a, ref c);
				d.Twiddle();
				networkInfoInterfaces.Add(d);
			}
		}
	}

	public class M_IQDATA_REQUESTADDRESS : M_IQPAYLOAD { public ushort Address; }

	/// <summary>Serial number, node, network id, then the interface description of that network.</summary>
	public class M_IQDATA_SETADDRESS : M_IQPAYLOAD
	{
		public byte[] SerialNumber;
		public ushort Node;
		public byte NetworkID;
		public INetInfo NetInfo;

		protected override void Put(byte[] a, ref int c)
		{
			base.Put(a, ref c);
			// Written after NetworkID, the last field the reflection walk handles.
			PutNetInfo(a, NetInfo, ref c);
		}

		protected override void Get(byte[] a, ref int c)
		{
			base.Get(a, ref c);
			// base.Get has just read NetworkID, which picks the description type; e.g. 4 reads an
			// RS232NetInfo.
			NetInfo = GetNetInfo(a, NetworkID, ref c);
		}
	}

	public class M_IQDATA_GOODBYE : M_IQPAYLOAD { public ushort address; }
	public class M_IQDATA_LOCATE : M_IQPAYLOAD { public ushort time; public GUID_BLOCK_TYPE Guid = new GUID_BLOCK_TYPE(); }
	public class M_IQDATA_RESET : M_IQPAYLOAD { public GUID_BLOCK_TYPE Guid = new GUID_BLOCK_TYPE(); }
	#endregion

	#region State variables and attributes
	/// <summary>
	/// A 2 byte count, then each SV_DATA_VAL; the two classes below share this layout.
	/// </summary>
	public class M_IQDATA_MULTISVSET : M_IQPAYLOAD { public SV_DATA_VAL[] SvList = new SV_DATA_VAL[0]; }
	public class M_IQINFO_MULTISVGET : M_IQDATA_MULTISVSET {}
	public class M_IQDATA_MULTISVBUMP : M_IQDATA_MULTISVSET {}

	public class M_IQDATA_MULTIOBJECTSVSET : M_IQPAYLOAD { public OBJ_SV_LIST[] ObjSvList = new OBJ_SV_LIST[0]; }

	public class M_IQDATA_MULTISVSETPERCENT : M_IQPAYLOAD { public SV_DATA_PERCENT[] SvList = new SV_DATA_PERCENT[0]; }
	public class M_IQINFO_MULTISVGETPERCENT : M_IQDATA_MULTISVSETPERCENT {}
	public class M_IQDATA_MULTISVBUMPPERCENT : M_IQDATA_MULTISVSETPERCENT {}

	/// <summary>
	/// An empty list writes only its count, two zero bytes.
	/// </summary>
	public class M_IQDATA_MULTISVGET : M_IQPAYLOAD { public ushort[] SvList = new ushort[0]; }
	public class M_IQDATA_MULTISVGETPERCENT : M_IQDATA_MULTISVGET {}

	public class M_IQINFO_MULTISVGETVALUESTRING : M_IQPAYLOAD { public SV_DATA_STRING[] SvList = new SV_DATA_STRING[0]; }

	public class M_IQDATA_MULTISVGETATTRIBUTES : M_IQPAYLOAD { public MULTI_ATTRIB_LIST_DATA[] Attributes = new MULTI_ATTRIB_LIST_DATA[0]; }
	public class M_IQINFO_MULTISVGETATTRIBUTES : M_IQPAYLOAD { public MULTI_ATTRIB_LIST_INFO[] Attributes = new MULTI_ATTRIB_LIST_INFO[0]; }
	/// <summary>
	/// A set request uses the same layout as the get reply.
	/// </summary>
	public class M_IQDATA_MULTISVSETATTRIBUTES : M_IQINFO_MULTISVGETATTRIBUTES {}

	public class M_IQDATA_GETATTRIBUTES : M_IQPAYLOAD { public ushort[] AIDs = new ushort[0]; }
	public class M_IQINFO_GETATTRIBUTES : M_IQPAYLOAD { public ATTRIB_DATA[] Attributes = new ATTRIB_DATA[0]; }
	public class M_IQDATA_SETATTRIBUTES : M_IQINFO_GETATTRIBUTES {}
	#endregion

	#region Subscriptions and event log
	public class M_IQDATA_MULTISVSUBSCRIBE : M_IQPAYLOAD { public SUBSCRIBE_DATA[] SubList = new SUBSCRIBE_DATA[0]; }

	public class M_IQDATA_MULTISVSUBSCRIBESTRING : M_IQPAYLOAD
	{
		/// <summary>
		/// Six address bytes come first, then the counted list.
		/// </summary>
		public IQNetAddress Address = new IQNetAddress();
		public ushort[] SubscriptionList = new ushort[0];
	}
	public class M_IQDATA_MULTISVSUBSCRIBEPERCENT : M_IQDATA_MULTISVSUBSCRIBESTRING {}
	public class M_IQDATA_MULTISVUNSUBSCRIBE : M_IQDATA_MULTISVSUBSCRIBESTRING {}

	public class M_IQDATA_SVSUBSCRIBEALL : M_IQPAYLOAD
	{
		/// <summary>
		/// 11 bytes: address 6, type 1, rate 2, flags 2.
		/// </summary>
		public IQNetAddress SubscriberAddress = new IQNetAddress();
		public byte SubscriberType;
		public ushort Rate;
		public ushort Flags;
	}

	public class M_IQDATA_SVUNSUBSCRIBEALL : M_IQPAYLOAD
	{
		public IQNetAddress SubscriberAddress = new IQNetAddress();
		public byte SubscriberType;
	}

	public class M_IQDATA_SUBSCRIBEEVENTLOG : M_IQPAYLOAD { public ushort MaxMessageSize; public uint InterestMask; }
	public class M_IQDATA_UNSUBSCRIBEEVENTLOG : M_IQPAYLOAD { public uint InterestMask; }
	public class M_IQDATA_EVENTLOGSUBSCRIPTIONDATA : M_IQPAYLOAD { public EventLogData[] Events = new EventLogData[0]; }
	#endregion

	#region Virtual devices, lists, venues
	public class M_IQDATA_CREATEVD : M_IQPAYLOAD
	{
		public byte VdAddr;
		public ushort VdClassId;
		public byte StoreAction;
		public byte DataType;
		public ushort StoreId;
		/// <summary>
		/// A null path goes out as an empty string of 4 bytes, which makes the whole message 12
		/// bytes.
		/// </summary>
		public string WorkgroupPath;
		public byte Scope;
	}

	public class M_IQDATA_ENDCREATEVD : M_IQPAYLOAD { public byte VdAddr; }

	public class M_IQDATA_GETVDLIST : M_IQPAYLOAD { public string WorkgroupPath; }
	public class M_IQINFO_GETVDLIST : M_IQPAYLOAD { public string WorkgroupPath; public VD_DATA[] VdList = new VD_DATA[0]; }

	public class M_IQDATA_SETSVLIST : M_IQPAYLOAD { public SV_LIST_DATA[] SvList = new SV_LIST_DATA[0]; }
	public class M_IQINFO_GETSVLIST : M_IQDATA_SETSVLIST {}

	public class M_IQDATA_SETOBJECTLIST : M_IQPAYLOAD { public OBJ_DATA[] ObjList = new OBJ_DATA[0]; }
	public class M_IQINFO_GETOBJECTLIST : M_IQDATA_SETOBJECTLIST {}

	public class M_IQINFO_GETVDIOLIST : M_IQPAYLOAD { public ushort SourceNode; public ROUTING_DATA_LIST_LIST[] VdList = new ROUTING_DATA_LIST_LIST[0]; }

	public class M_IQINFO_GETOBJIOLIST : M_IQPAYLOAD
	{
		/// <summary>
		/// Two counted arrays back to back, inputs first.
		/// </summary>
		public INPUT_ROUTING_DATA[] _inputRoutingData = new INPUT_ROUTING_DATA[0];
		public OUTPUT_ROUTING_DATA[] _outputRoutingData = new OUTPUT_ROUTING_DATA[0];
	}
	public class M_IQINFO_SETOBJIOLIST : M_IQINFO_GETOBJIOLIST {}

	public class M_IQDATA_STORE : M_IQPAYLOAD
	{
		public byte action;
		public ushort storeNumber;
		/// <summary>
		/// Sits between storeNumber and Scope, so its length decides where Scope falls.
		/// </summary>
		public string WorkgroupPath;
		public byte Scope;
	}

	public class M_IQDATA_SETVENUETABLE : M_IQPAYLOAD
	{
		public VenueMapping[] Mappings = new VenueMapping[0];
		/// <summary>
		/// One byte after the counted mappings.
		/// </summary>
		public bool LocalRecallDataTypeIsString;

		/// <summary>
		/// Gives an empty table, e.g. for FromByteArray to fill.
		/// </summary>
		public M_IQDATA_SETVENUETABLE() {}

		public M_IQDATA_SETVENUETABLE(VenueMapping[] mappings, bool localRecallDataTypeIsString)
		{
			Mappings = mappings;
			LocalRecallDataTypeIsString = localRecallDataTypeIsString;
		}
	}
	#endregion
}
