/*
 * One adapter record as GetAdaptersInfo writes it (Windows' IP_ADAPTER_INFO layout), copied out of
 * the native buffer; Next reads the record the native Next pointer names.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// A 16 byte ANSI field, room for a dotted IPv4 address and its terminating zero.
/// </summary>
[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi )]
public struct IP_ADDRESS_STRING
{
	[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 16 )]
	public string String;
}

[StructLayout( LayoutKind.Sequential )]
public struct IP_ADDR_STRING
{
	/// <summary>
	/// Points to the next entry in native memory; it is kept as a raw pointer and not followed
	/// here.
	/// </summary>
	public IntPtr Next;
	public IP_ADDRESS_STRING IpAddress;
	public IP_ADDRESS_STRING IpMask;
	public int Context;
}

[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi )]
public class IP_ADAPTER_INFO
{
	private IntPtr next;
	public int ComboIndex;
	[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 260 )]
	public string AdapterName;
	[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 132 )]
	public string Description;
	public uint AddressLength;
	/// <summary>
	/// Always 8 bytes in the record; Address returns only the first AddressLength of them.
	/// </summary>
	[MarshalAs( UnmanagedType.ByValArray, SizeConst = 8 )]
	private byte[] address;
	public int Index;
	public uint Type;
	public uint DhcpEnabled;
	/// <summary>
	/// Present so that the fields after it sit at the native record's offsets.
	/// </summary>
	private IntPtr CurrentIpAddress;
	public IP_ADDR_STRING IpAddressList;
	public IP_ADDR_STRING GatewayList;
	public IP_ADDR_STRING DhcpServer;
	public int HaveWins;
	public IP_ADDR_STRING PrimaryWinsServer;
	public IP_ADDR_STRING SecondaryWinsServer;
	public long LeaseObtained;
	public long LeaseExpires;

	/// <summary>
	/// PtrToStructure copies the record starting offset bytes past p into this object's fields.
	/// </summary>
	public IP_ADAPTER_INFO( IntPtr p, int offset )
	{
		Marshal.PtrToStructure( new IntPtr( p.ToInt64() + offset ), this );
	}

	/// <summary>
	/// The hardware address, AddressLength bytes long.
	/// </summary>
	public byte[] Address
	{
		get
		{
			byte[] a = new byte[AddressLength];
			Array.Copy( address, a, a.Length );
			return a;
		}
	}

	public IP_ADAPTER_INFO Next
	{
		// Each read copies the next record again from native memory, so that buffer must still be
		// allocated while the list is walked.
		get { return next == IntPtr.Zero ? null : new IP_ADAPTER_INFO( next, 0 ); }
	}
}
