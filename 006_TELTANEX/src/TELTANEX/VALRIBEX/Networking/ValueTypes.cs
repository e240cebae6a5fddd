/*
 * Gives 2-, 4- and 8-byte numbers a byte view, so a value can be built or taken apart one byte at
 * a time and have its byte order reversed in place. It also defines the one-byte codes for
 * state-variable value types, the state-variable flags and two exception types. In each struct
 * every field starts at offset 0, so assigning val, uval, fval or dval rewrites the bytes seen
 * through b0..b3 or the indexer, and writing a byte changes the whole value.
 */
using System;
using System.Runtime.InteropServices;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>Byte overlays of 2, 4 and 8 byte values; [0]/b0 is the first byte in memory, Twiddle reverses them.</summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct TwoByte
	{
		[FieldOffset(0)] public short  val;
		[FieldOffset(0)] public ushort uval;
		[FieldOffset(0)] public byte   b0;
		[FieldOffset(1)] public byte   b1;

		public TwoByte(short v) : this() { val = v; }
		public TwoByte(ushort v) : this() { uval = v; }

		public byte this[int i]
		{
			// Any index other than 0 selects b1.
			get { return i == 0 ? b0 : b1; }
			set { if (i == 0) b0 = value; else b1 = value; }
		}

		public void Twiddle() { byte t = b0; b0 = b1; b1 = t; }
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct FourByte
	{
		[FieldOffset(0)] public int   val;
		[FieldOffset(0)] public uint  uval;
		[FieldOffset(0)] public float fval;
		[FieldOffset(0)] public byte  b0;
		[FieldOffset(1)] public byte  b1;
		[FieldOffset(2)] public byte  b2;
		[FieldOffset(3)] public byte  b3;

		public FourByte(int v) : this() { val = v; }
		public FourByte(uint v) : this() { uval = v; }
		public FourByte(float v) : this() { fval = v; }

		public byte this[int i]
		{
			// Shifts uval, so [i] is bits 8i..8i+7 whatever the machine's byte order: uval
			// 0x11223344 gives [0] = 0x44, which is b0 only on a little-endian machine.
			get { return (byte)(uval >> (8 * i)); }
			// Masks out byte i and ORs the new byte in: setting [1] = 0xAB on 0x11223344 gives
			// 0x1122AB44.
			set { uval = (uval & ~(0xFFu << (8 * i))) | ((uint)value << (8 * i)); }
		}

		/// <summary>
		/// Swaps b0 with b3 and b1 with b2, so on a little-endian machine 0x11223344 becomes
		/// 0x44332211.
		/// </summary>
		public void Twiddle() { byte t = b0; b0 = b3; b3 = t; t = b1; b1 = b2; b2 = t; }
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct EightByte
	{
		[FieldOffset(0)] public long   val;
		[FieldOffset(0)] public ulong  uval;
		[FieldOffset(0)] public double dval;

		public EightByte(ulong v) : this() { uval = v; }
		public EightByte(double v) : this() { dval = v; }

		public byte this[int i]
		{
			get { return (byte)(uval >> (8 * i)); }
			set { uval = (uval & ~(0xFFUL << (8 * i))) | ((ulong)value << (8 * i)); }
		}

		public void Twiddle()
		{
			ulong r = 0;
			// Moves byte i to position 7 - i through the shift-based indexer: 0x0102030405060708
			// becomes 0x0807060504030201.
			for (int i = 0; i < 8; i++) r |= (ulong)this[i] << (8 * (7 - i));
			uval = r;
		}
	}

	/// <summary>
	/// State variable / attribute value types, one byte on the wire. Value n is the n-th of sbyte, byte, short,
	/// ushort, int, uint, float, double, byte[], string, long, ulong; the parts name them in several ways.
	/// </summary>
	public enum eSvValueTypes : byte
	{
		/// <summary>
		/// Names that share a number are equal values, so comparing against any one of them matches
		/// all of its aliases.
		/// </summary>
		Byte = 0, S8 = 0,
		UByte = 1, U8 = 1, vtUInt8 = 1, sv8 = 1,
		Word = 2, S16 = 2,
		UWord = 3, U16 = 3, UShort = 3, UInt = 3, vtStFlags16 = 3, SVALTYPE_USHORT = 3,
		Long = 4, S32 = 4, Int = 4,
		ULong = 5, U32 = 5, vtStFlags32 = 5,
		Float = 6,
		Dfloat = 7, Double = 7,
		Block = 8, Byte_Array = 8, vtOpaqueLargeMem = 8,
		String = 9, UTF8_String = 9, vtString = 9, SVALTYPE_STRING = 9, CountedByteArray = 9,
		Long64 = 10, S64 = 10,
		ULong64 = 11, U64 = 11
	}

	[Flags]
	public enum SVFLAGS : ushort
	{
		SV_FLAG_READONLY = 0x0001,
		SV_FLAG_DEVELOPERVIEW = 0x0004
	}
}

namespace IQExceptions
{
	public class InvalidTypeException : Exception
	{
		public InvalidTypeException(string message) : base(message) {}
	}

	public class ArrayOverrunException : Exception
	{
		public ArrayOverrunException(string message) : base(message) {}
	}
}
