/*
 * Describes a network interface in the byte layout of discovery and address messages.
 * TCPIPNetworkInfo writes and reads its 19 bytes at a running offset c, so it can sit inside a
 * larger message; the array methods without c start at offset 0.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>Description of one network interface as carried in discovery and address messages.</summary>
	public interface INetInfo
	{
		ushort netType { get; }
		ushort SizeOf();
		void Twiddle();
		void FromByteArray(byte[] array, ref int c);
		byte[] ToByteArray();
		void ToByteArray(byte[] array, ref int c);
	}

	/// <summary>TCP/IP interface: IP address, subnet mask, gateway (4 bytes each), DHCP (1), MAC address (6).</summary>
	public class TCPIPNetworkInfo : M_IQMESSAGE, INetInfo
	{
		public IPAddress IPAddr = IPAddress.Any;
		public IPAddress SubnetMask = IPAddress.Any;
		public IPAddress Gateway = IPAddress.Any;
		public bool UseDHCP;
		public byte[] MacAddr = new byte[6];

		public TCPIPNetworkInfo() {}

		public TCPIPNetworkInfo(byte[] array)
		{
			int c = 0;
			FromByteArray(array, ref c);
		}

		public ushort netType { get { return Network.NET_TYPE_TCP; } }

		/// <summary>
		/// 3 addresses of 4 bytes, 1 DHCP byte and a 6-byte MAC make 19; ToByteArray and
		/// FromByteArray must keep this order, e.g. IPAddr at 0-3, the DHCP flag at 12, the MAC at
		/// 13-18.
		/// </summary>
		public static ushort Size { get { return 3 * 4 + 1 + 6; } }

		/// <summary>
		/// The interface needs a ushort and the base class an int, so both return the same Size.
		/// </summary>
		ushort INetInfo.SizeOf() { return Size; }

		public override int SizeOf() { return Size; }

		public override byte[] ToByteArray()
		{
			byte[] a = new byte[Size];
			int c = 0;
			ToByteArray(a, ref c);
			return a;
		}

		public void ToByteArray(byte[] array, ref int c)
		{
			foreach (IPAddress ip in new IPAddress[] { IPAddr, SubnetMask, Gateway })
			{
				Buffer.BlockCopy(ip.GetAddressBytes(), 0, array, c, 4);
				c += 4;
			}
			ToByteArray(array, (byte)(UseDHCP ? 1 : 0), ref c);
			Buffer.BlockCopy(MacAddr, 0, array, c, 6);
			c += 6;
		}

		public override void FromByteArray(byte[] array)
		{
			int c = 0;
			FromByteArray(array, ref c);
		}

		public void FromByteArray(byte[] array, ref int c)
		{
			IPAddress[] ip = new IPAddress[3];
			for (int i = 0; i < 3; i++, c += 4)
			{
				byte[] b = new byte[4];
				Buffer.BlockCopy(array, c, b, 0, 4);
				ip[i] = new IPAddress(b);
			}
			IPAddr = ip[0]; SubnetMask = ip[1]; Gateway = ip[2];
			UseDHCP = array[c++] != 0;
			// A fresh array is made so a MacAddr array shared with the caller is not overwritten.
			MacAddr = new byte[6];
			Buffer.BlockCopy(array, c, MacAddr, 0, 6);
			c += 6;
		}
	}

	/// <summary>RS-232 interface; the same serial settings as USBNetInfo.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public class RS232NetInfo : USBNetInfo
	{
	}
}
