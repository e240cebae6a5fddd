/*
 * Abstract physical link: shut down, report activity, and read or write a byte count within a
 * timeout.
 */
namespace TELTANEX.VALRIBEX.Networking
{
	using System;

	internal abstract class PHY
	{
		public abstract bool Shutdown();
		public abstract bool Active();
		public abstract void Get(Byte[] Buffer, int nCount, Int32 nTimeout);
		public abstract void Put(Byte[] Buffer, int nCount, Int32 nTimeout);
	}
}
