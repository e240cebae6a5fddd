using System.Collections;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// A physical layer: started with its settings, it hands out the streams a protocol talks through.
	/// </summary>
	public interface IPhy
	{
		void Start(Hashtable startupParams);
		void Stop();
		bool isActive();
		IPhyStream getStream(PhyAddress src, PhyAddress dest, int flags, int connectionTimeout);
		IPhyStream getStream(PhyAddress src, PhyAddress dest, int flags, object protocolPrimative);
	}
}
