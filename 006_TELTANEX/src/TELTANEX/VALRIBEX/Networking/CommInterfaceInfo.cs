/*
 * Holds one interface's maximum message size, network identifier byte and network info, all
 * publicly writable after construction.
 */
namespace TELTANEX.VALRIBEX.Networking
{
	public class CommInterfaceInfo
	{
		public CommInterfaceInfo(uint MaxMessageSize, byte NetworkID, INetInfo NetworkInfo)
		{
			_MaxMessageSize = MaxMessageSize;
			_NetworkID = NetworkID;
			_NetworkInfo = NetworkInfo;
		}
		public uint _MaxMessageSize;
		public byte _NetworkID;
		public INetInfo _NetworkInfo;
	}
}
