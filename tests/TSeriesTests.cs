/*
 * Checks T-Series objects made by the node's object factory, their state-variable sends as
 * multi-SV sets, and RMC button and state messages. Each test listens on Device events, sends
 * through Host or a node from NodeWithObject, and waits with WaitFor until the expected count
 * arrives.
 */
using System.Collections.Generic;
using TELTANEX.DRADETIA.Npro;
using TELTANEX.DRADETIA.TSeries;
using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.Storage;
using Xunit;

/// <summary>003 T-Series: ObjectTS state variables from the factory tables, sent as a multi-SV set; RMC messages.</summary>
public class TSeriesTests : TSeriesPeers
{
	[Fact]
	public void ObjectTSBuildsItsStateVariablesFromTheFactoryTables()
	{
		ObjectTS mixer;
		// The out object is replaced on the next line by a fresh one from the factory, so only the
		// node from this call is used.
		TSeriesNode node = NodeWithObject(null, out mixer);
		mixer = (ObjectTS)node.ObjectFactory(0, 0x200, 1);
		Assert.Equal("INPUT MIXER", mixer.Name);
		Assert.Equal(14, mixer.StateVariables.Count);
		StateVariableTS sv = (StateVariableTS)mixer.StateVariables[0];
		Assert.Equal(22, sv.InputType);
		Assert.Equal(eSvValueTypes.sv8, sv.DataType);
		Assert.Equal((byte)0, sv.Min);
		Assert.Equal(sv.MaxSelect, sv.Max);
		Assert.NotEmpty(sv.Name);

		ObjectTS xover = (ObjectTS)node.ObjectFactory(2, 0x201, 1);
		Assert.Equal("1x2 XOVER", xover.Name);
		Assert.Equal(1, xover.InternalNumIns());
		Assert.Equal(2, xover.InternalNumOuts());
		// The first factory argument picks the object type, as 0 and 2 above show; each of the
		// codes 0 to 12 must give an object with a name.
		for (ushort c = 0; c < 13; c++)
			Assert.NotEmpty(((ObjectTS)node.ObjectFactory(c, 0x300u + c, 1)).Name);
	}

	[Fact]
	public void ObjectTSSendsItsStateVariablesAsAMultiSvSet()
	{
		List<SV_DATA_VAL[]> sets = new List<SV_DATA_VAL[]>();
		List<string> dests = new List<string>();
		// Records each set with its destination and source joined as d<s, keeping arrival order
		// for the asserts below.
		Device.ReceiveMultiSvSet += (svs, d, s, f) => { sets.Add(svs); dests.Add(d + "<" + s); };
		ObjectTS o;
		TSeriesNode node = NodeWithObject(Host, out o);
		o.StateVariables[0].Value = 3;
		o.StateVariables[2].Value = 250;

		// The first send carries only state variables 0 and 2 with the values set above; the
		// second, without a list, carries every one.
		Assert.True(o.SendSetStateVariables(2, new ushort[] { 0, 2 }));
		Assert.True(o.SendSetStateVariables(2));
		WaitFor(() => sets.Count == 2);
		Assert.Equal("2.1.257<1.1.257", dests[0]);
		Assert.Equal(new ushort[] { 0, 2 }, new ushort[] { sets[0][0].ID, sets[0][1].ID });
		Assert.Equal((byte)3, sets[0][0].Val);
		Assert.Equal((byte)250, sets[0][1].Val);
		Assert.Equal(o.StateVariables.Count, sets[1].Length);

		// Once the node is offline the send returns false.
		node.Online = false;
		Assert.False(o.SendSetStateVariables(2));
		node.Dispose();
	}

	[Fact]
	public void TSMessagingSendsRmcButtonAndStateMessages()
	{
		List<IQFRAME> frames = new List<IQFRAME>();
		// Keeps only frames whose method is 0x9000 or above, so other traffic on the shared Device
		// handler does not shift the indexes.
		Device.OnReceiveCustomHandler += (frame, ti) => { if (frame.Header.Method >= 0x9000) frames.Add(frame); };
		IQNetAddress speaker = new IQNetAddress(2);
		Assert.True(Host.SendRMCButtonPressed((byte)TSMessaging.RMCBUTTONPRESS_VALS.RMC_CAL_BUTTON, (byte)TSMessaging.RMC_STATES.RMC_WAIT, speaker, Host.MyAddress, 0));
		Assert.True(Host.SendRMCState((byte)TSMessaging.RMC_STATES.RMC_DONE, speaker, Host.MyAddress, FLAGS.IQMSGFLAG_INFORMATION));
		WaitFor(() => frames.Count == 2);

		Assert.Equal(0x900C, frames[0].Header.Method);
		Assert.Equal(new byte[] { 39, 16 }, frames[0].Payload);
		Assert.Equal(0x900E, frames[1].Header.Method);
		Assert.Equal(new byte[] { 15 }, frames[1].Payload);
		// Only the state message was sent with the information flag, so only its header tests as
		// info.
		Assert.True(Host.isInfo(frames[1].Header.Flags));
		Assert.False(Host.isInfo(frames[0].Header.Flags));
	}
}
