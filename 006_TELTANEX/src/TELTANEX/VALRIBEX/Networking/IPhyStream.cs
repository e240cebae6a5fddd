namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// A byte stream between this node and another. Receive returns null when the bytes asked for
	/// have not all come within the timeout (milliseconds); link failures throw NetworkException.
	/// </summary>
	public interface IPhyStream
	{
		int BytesAvailable();
		byte[] Receive(out PhyAddress sender, int nCount, int nTimeout);
		byte[] Receive(int nCount, int nTimeout);
		void Send(byte[] Buffer, int nCount, int nTimeout);
		void Close();
	}

	/// <summary>
	/// Kinds of stream for IPhy.getStream's flags.
	/// </summary>
	public static class PhyStreamFlags
	{
		public const int TCP_STREAM = 0;
		public const int UDP_STREAM = 1;
	}
}
