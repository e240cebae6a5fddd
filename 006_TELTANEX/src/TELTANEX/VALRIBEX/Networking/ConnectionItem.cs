using System.Collections;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// A connection over a protocol, with the list of node cost items 
	/// kept for it during routing
	/// </summary>
	public class ConnectionItem
	{
		public bool Active { get { return _Protocol.Phy.isActive(); } }
		public ArrayList NodeCostItemList = new ArrayList();

		public ConnectionItem() {}

		internal Protocol _Protocol;
	}
}
