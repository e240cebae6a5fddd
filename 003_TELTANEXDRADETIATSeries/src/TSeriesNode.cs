/*
 * Supplies the T-Series types for a node's parts: virtual device 0 as a NodeManager and plain
 * virtual devices for other indices, ObjectTS objects placed in the virtual device at the given
 * index, and one-byte state variables ranging from 0 to their own MaxSelect.
 */
using TELTANEX.DRADETIA.Npro;
using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// A T-Series speaker on the IQ network: its NodeManager is virtual device 0, its objects are ObjectTS.
	/// </summary>
	[ProductDefinitionNode (0, "TSeries", "T-Series", "T-Series", "TSeriesNode.png", "TSeriesNode.png", "TSeriesNode.png", "TSeriesNode.png")]
	public class TSeriesNode : Node
	{
		public TSeriesNode (ushort address, bool online, IQMessaging msg) : base (address, online, msg)
		{
			VirtualDevices.Add (VirtualDeviceFactory (0));
		}

		public override VirtualDevice VirtualDeviceFactory (byte vdIndex)
		{
			if (vdIndex == 0)
				return new NodeManager (0, this);
			return new VirtualDevice (0, vdIndex, this);
		}

		public override Object ObjectFactory (ushort ClassID, uint Address, byte vdIndex)
		{
			// The new object belongs to the virtual device at vdIndex in this node's
			// VirtualDevices.
			return new ObjectTS (ClassID, Address, VirtualDevices [vdIndex]);
		}

		public override StateVariable StateVariableFactory (ushort ClassID, ushort Index, Object o)
		{
			// Index becomes the ID; every state variable made here is an sv8.
			StateVariableTS sv = new StateVariableTS (o, eSvValueTypes.sv8);
			sv.ID = Index;
			sv.Min = (byte) 0;
			sv.Max = sv.MaxSelect;
			return sv;
		}
	}
}
