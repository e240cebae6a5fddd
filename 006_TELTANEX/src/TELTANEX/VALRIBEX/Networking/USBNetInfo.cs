/*
 * Holds the settings of a serial line (network id, baud, parity, stop bits, data bits and flow
 * control) and converts them to and from a packed byte layout using the inherited field helpers.
 * The fields are laid out in sequence with no padding. FromByteArray and ToByteArray walk the
 * fields in the same order and advance a shared cursor, so each reads back what the other writes.
 * Twiddle swaps only baud, the one multi-byte field.
 */
using System;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// USBNetInfo Info class for USB NET
	/// Inherits from M_IQMESSAGE for serialization
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)] 
	public class USBNetInfo : M_IQMESSAGE, INetInfo
	{
		public byte   netId;
		public UInt32 baud;
		public byte   parity;
		public byte   stopBits;
		public byte   dataBits;
		public byte   flowControl;

		public USBNetInfo()
		{
			netId       = 0;
			baud        = 57600;
			parity      = (byte)0; //NOPARITY;
			stopBits    = 1; //ONESTOPBIT;
			dataBits    = 8;
			flowControl = 0; //NOFLOW;
		}

		/// <summary>
		/// Reads the fields from offset 0 of the array; the local cursor is then dropped, so the
		/// caller does not learn how many bytes were consumed.
		/// </summary>
		public USBNetInfo(byte[] array)
		{
			int pos = 0;
			FromByteArray(array, ref pos);
		}

		public USBNetInfo(byte netId, UInt32 baud, byte parity, byte stopBits, byte dataBits, byte flowControl)
		{
			this.netId       = netId;
			this.baud        = baud;
			this.parity      = parity;
			this.stopBits    = stopBits;
			this.dataBits    = dataBits;
			this.flowControl = flowControl;
		}

		#region INetInfo Members

		/// <summary>
		/// Reports the RS232 network type, not a separate USB type.
		/// </summary>
		public ushort netType
		{
			get { return Network.NET_TYPE_RS232;  }
		}

		public static ushort Size
		{
			// 1 + 4 + 4 = 9 bytes, which matches the six fields that ToByteArray writes.
			get { return sizeof(byte) + sizeof(UInt32) + (4*sizeof(byte)); }
		}

		ushort INetInfo.SizeOf()
		{
			return USBNetInfo.Size;
		}

		#endregion

		#region IQUEUE_MESSAGE Members

		// Fix Endian issues with unaligned values
		public override void Twiddle()
		{
			Twiddle(ref baud);
		}

		public void FromByteArray(byte[] array, ref int c)
		{
			// Each call advances c past the field it reads; this order must match ToByteArray.
			FromByteArray(array, ref netId,       ref c);
			FromByteArray(array, ref baud,        ref c);
			FromByteArray(array, ref parity,      ref c);
			FromByteArray(array, ref stopBits,    ref c);
			FromByteArray(array, ref dataBits,    ref c);
			FromByteArray(array, ref flowControl, ref c);
		}

		public void ToByteArray(byte[] array, ref int c)
		{
			ToByteArray(array, netId,       ref c);
			ToByteArray(array, baud,        ref c);
			ToByteArray(array, parity,      ref c);
			ToByteArray(array, stopBits,    ref c);
			ToByteArray(array, dataBits,    ref c);
			ToByteArray(array, flowControl, ref c);
		}

		#endregion
	}	//end: public class USBNetInfo : M_IQMESSAGE, INetInfo
}	//end: namespace TELTANEX.VALRIBEX.Networking
