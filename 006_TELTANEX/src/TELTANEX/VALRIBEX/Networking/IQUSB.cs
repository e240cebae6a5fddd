namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// IQ network over USBPhy (a USB HID serial bridge): the IQ232 stream protocol on a USB link.
	/// </summary>
	internal class IQUSB : IQ232
	{
		public IQUSB(int connectNum, ushort nodeAddr) : base(connectNum, nodeAddr)
		{
		}

		public override INetInfo GetNetInfo(ushort nodeAddr)
		{
			return FindNode(nodeAddr) == null ? null : new USBNetInfo();
		}

		public override NETWORK_ID GetNetworkType()
		{
			return NETWORK_ID.USB;
		}
	}
}
