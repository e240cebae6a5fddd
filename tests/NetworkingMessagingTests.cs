/*
 * Tests IQMessaging end to end on one Network router. Each test opens messaging objects on GUI
 * connections for nodes 1 and 2, and sometimes a raw connection for node 3. Handlers store what
 * arrives, the test sends, and then it runs the form's message loop until the records appear.
 * Dispose stops every messaging object, turns tracing off and closes all router connections, so
 * later tests don't see these nodes. The split test changes a static payload limit by reflection
 * and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;
using Xunit;

/// <summary>
/// 006 IQMessaging: two messaging objects on two GUI connections of one router exchange messages and
/// raise their events; large frames are split and joined again by the router.
/// </summary>
public class NetworkingMessagingTests : IDisposable
{
	private readonly string _Cwd = Directory.GetCurrentDirectory();
	/// <summary>
	/// Shown in the constructor and passed to every IQMessaging; WaitFor runs its message loop, and
	/// that loop raises their events.
	/// </summary>
	private readonly Form _Form = new Form();
	private readonly Network _Net = new Network();
	private readonly List<IQMessaging> _Messagings = new List<IQMessaging>();

	public NetworkingMessagingTests()
	{
		_Form.Show();
	}

	public void Dispose()
	{
		foreach (IQMessaging m in _Messagings)
		{
			m.Stop();
			m.NetworkTrace = false;
		}
		_Net.CloseAllConnections();
		_Form.Close();
		Directory.SetCurrentDirectory(_Cwd);
	}

	/// <summary>
	/// Every object opened here is listed, so Dispose stops it even when an assertion fails partway
	/// through a test.
	/// </summary>
	private IQMessaging Open(ushort node, bool start)
	{
		IQMessaging m = new IQMessaging(_Form, _Net.OpenGUIConnection(new IQNetAddress(node)), null);
		_Messagings.Add(m);
		if (start) m.Start();
		return m;
	}

	/// <summary>
	/// Checks done for up to 10 seconds, calling Application.DoEvents with 5 ms sleeps between
	/// checks. It then asserts once more, so a timeout fails the test instead of hanging it.
	/// </summary>
	private static void WaitFor(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		while (!done() && DateTime.Now < end)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(5);
		}
		Assert.True(done());
	}

	[Fact]
	public void DiscoverySvSetGetAttributesAndVdListRaiseTheirEvents()
	{
		// Node 1 sends the requests and node 2 answers from its handlers. Each handler stores
		// under its own keys: disco, set, setDest, getInfo, attrInfo, attrSet, vdInfo, wg, ack,
		// netInfo and vdIoSet, which makes the 11 that the wait below counts.
		IQMessaging a = Open(1, true), b = Open(2, true);
		a.NetworkTrace = true;
		// Node 2, VD 1, object 0x10203; 0x10203 is 66051 in decimal, hence the "2.1.66051"
		// expected for the set's destination.
		IQNetAddress dev = new IQNetAddress(2, 1, 0x10203);
		var got = new Dictionary<string, object>();

		// No discovery is sent explicitly; the test expects b to receive one from node 1 once both
		// are started.
		b.ReceiveDisco += delegate(ushort node, byte cost, GUID_BLOCK_TYPE g, uint max, byte id, IQNetAddress d, IQNetAddress s, ushort f, INetInfo ni) { got["disco"] = node; };
		b.ReceiveMultiSvSet += delegate(SV_DATA_VAL[] svs, IQNetAddress d, IQNetAddress s, ushort f) { got["set"] = svs; got["setDest"] = d; };
		// b answers with a U64 holding 1 << 40, which is wider than 32 bits, so the check below
		// proves 64-bit values survive the round trip.
		b.ReceiveMultiSvGet += delegate(ushort[] ids, IQNetAddress d, IQNetAddress s, ushort f)
			{ b.SendMultiSvGetInfo(new SV_DATA_VAL[] { new SV_DATA_VAL(ids[0], eSvValueTypes.U64, 1UL << 40) }, s); };
		a.ReceiveMultiSvGetInfo += delegate(SV_DATA_VAL[] svs, IQNetAddress d, IQNetAddress s, ushort f) { got["getInfo"] = svs; };
		b.ReceiveGetAttributes += delegate(ushort[] ids, IQNetAddress d, IQNetAddress s, ushort f)
		{
			ATTRIB_DATA ad = new ATTRIB_DATA();
			ad.ID = ids[0]; ad.Type = eSvValueTypes.vtString; ad.Val = "1.2.3";
			b.SendGetAttributesInfo(new ATTRIB_DATA[] { ad }, s);
		};
		a.ReceiveGetAttributesInfo += delegate(ATTRIB_DATA[] at, IQNetAddress d, IQNetAddress s, ushort f) { got["attrInfo"] = at; };
		b.ReceiveSetAttributes += delegate(ATTRIB_DATA[] at, IQNetAddress d, IQNetAddress s, ushort f) { got["attrSet"] = at; };
		// Appending "!" shows that the work group string was carried to b and back again.
		b.ReceiveGetVdList += delegate(string wg, IQNetAddress d, IQNetAddress s, ushort f)
			{ b.SendGetVDListInfo(wg + "!", new VD_DATA[] { new VD_DATA(0, 100), new VD_DATA(3, 300) }, s); };
		a.ReceiveGetVdListInfo += delegate(string wg, VD_DATA[] list, IQNetAddress d, IQNetAddress s, ushort f) { got["vdInfo"] = list; got["wg"] = wg; };
		a.ReceiveACK += delegate(IQNetHeader h) { got["ack"] = h.Method; };
		b.ReceiveGetNetworkInfoRequest += delegate(GUID_BLOCK_TYPE g, IQNetAddress d, IQNetAddress s, ushort f)
		{
			USBNetInfo usb = new USBNetInfo((byte)NETWORK_ID.USB, 115200, 0, 1, 8, 0);
			b.SendGetNetworkInfo(g, new System.Collections.ArrayList { new NetworkInfoInteraceData(512, (byte)NETWORK_ID.USB, usb) }, s);
		};
		a.ReceiveGetNetworkInfo += delegate(GUID_BLOCK_TYPE g, System.Collections.ArrayList list, IQNetAddress d, IQNetAddress s, ushort f) { got["netInfo"] = list[0]; };
		b.ReceiveSetVdIoList += delegate(ushort node, ROUTING_DATA_LIST_LIST[] list, IQNetAddress d, IQNetAddress s, ushort f) { got["vdIoSet"] = f; };

		// One SV each of S16, UTF8 string, Float and UShort; the read-only flag is expected to
		// arrive as the ushort 1.
		a.SendMultiSvSet(new SV_DATA_VAL[] { new SV_DATA_VAL(7, eSvValueTypes.S16, (short)-5), new SV_DATA_VAL(8, eSvValueTypes.UTF8_String, "gain"),
			new SV_DATA_VAL(9, eSvValueTypes.Float, 1.5f), new SV_DATA_VAL(10, eSvValueTypes.UShort, SVFLAGS.SV_FLAG_READONLY) }, dev);
		a.SendMultiSvGet(new ushort[] { 7 }, dev);
		a.SendGetAttributes(new ushort[] { 4 }, dev);
		ATTRIB_DATA perms = new ATTRIB_DATA();
		perms.ID = 18; perms.Type = eSvValueTypes.vtStFlags32; perms.Val = 0x15u;
		a.SendSetAttributes(new ATTRIB_DATA[] { perms }, dev);
		a.SendGetVDList("wg", dev);
		a.SendDescribeVD(dev, a.MyAddress, FLAGS.IQMSGFLAG_REQACK);   // nobody handles it at b: b acknowledges it
		a.SendGetNetworkInfoRequest(new GUID_BLOCK_TYPE(), dev);
		a.SendSetVdIoList(1, new ROUTING_DATA_LIST_LIST[0], dev);
		WaitFor(() => got.Count == 11);

		Assert.Equal((ushort)1, got["disco"]);
		SV_DATA_VAL[] set = (SV_DATA_VAL[])got["set"];
		Assert.Equal(new object[] { (short)-5, "gain", 1.5f, (ushort)1 }, Array.ConvertAll(set, v => v.Val));
		Assert.Equal(eSvValueTypes.Float, set[2].Type);
		Assert.Equal("2.1.66051", got["setDest"].ToString());
		SV_DATA_VAL info = ((SV_DATA_VAL[])got["getInfo"])[0];
		Assert.Equal(7, info.ID);
		Assert.Equal(1UL << 40, info.Val);
		Assert.Equal("1.2.3", ((ATTRIB_DATA[])got["attrInfo"])[0].Val);
		Assert.Equal(0x15u, ((ATTRIB_DATA[])got["attrSet"])[0].Val);
		VD_DATA[] vds = (VD_DATA[])got["vdInfo"];
		Assert.Equal("wg!", got["wg"]);
		Assert.Equal(new ushort[] { 100, 300 }, Array.ConvertAll(vds, v => v.ClassID));
		Assert.Equal((byte)3, vds[1].Index);
		Assert.Equal((ushort)METHODS.IQMSG_DESCRIBEVD, got["ack"]);
		NetworkInfoInteraceData iface = (NetworkInfoInteraceData)got["netInfo"];
		Assert.Equal(512u, iface.MaxMessageSize);
		Assert.Equal(115200u, ((USBNetInfo)iface.NetInfo).baud);
		Assert.Equal(0, (ushort)got["vdIoSet"] & FLAGS.IQMSGFLAG_INFORMATION);	// a request, not a reply
		// Tracing was turned on for a only; its trace window's first control is a ListBox holding
		// the traced lines.
		string trace = string.Join("\n", ((ListBox)a.TraceForm.Controls[0]).Items.Cast<object>());
		Assert.Contains("SEND    MULTI_SV_SET", trace);
		Assert.Contains("RECEIVE IQMSG_GETVDLIST", trace);
	}

	[Fact]
	public void FrameLargerThanRoutePayloadIsSplitAndReassembled()
	{
		// MAX_PAYLOAD is a static field of an internal type, so it is reached by reflection.
		// Lowering it to 100 forces the 40-SV frame into several parts. The finally block puts the
		// old value back so other tests keep the normal limit.
		System.Reflection.FieldInfo maxPayload = typeof(Network).Assembly.GetType("TELTANEX.VALRIBEX.Networking.GUIProtocol").GetField("MAX_PAYLOAD");
		object max = maxPayload.GetValue(null);
		maxPayload.SetValue(null, 100u);
		try
		{
			IQMessaging a = Open(1, false), b = Open(2, true);
			// A raw GUI connection for node 3. ReceiveFrame returns null while nothing is waiting,
			// so the test polls it for the parts the router made.
			Network.GUIConnection relay = _Net.OpenGUIConnection(new IQNetAddress(3));
			SV_DATA_VAL[] svs = new SV_DATA_VAL[40];
			for (int i = 0; i < svs.Length; i++) svs[i] = new SV_DATA_VAL((ushort)i, eSvValueTypes.S32, i * 1000);
			SV_DATA_VAL[] got = null;
			b.ReceiveMultiSvSet += delegate(SV_DATA_VAL[] v, IQNetAddress d, IQNetAddress s, ushort f) { got = v; };

			a.SendMultiSvSet(svs, new IQNetAddress(3));
			List<IQFRAME> parts = new List<IQFRAME>();
			WaitFor(() =>
			{
				IQFRAME f = (IQFRAME)relay.ReceiveFrame();
				if (f != null && (f.Header.Flags & FLAGS.IQMSGFLAG_MULTIPART) != 0) parts.Add(f);
				// Done once the latest part's MultiBytesRemaining equals its own payload length,
				// meaning no bytes follow it; frames without the multipart flag are dropped.
				return parts.Count > 0 && parts[parts.Count - 1].Header.MultiBytesRemaining == parts[parts.Count - 1].Payload.Length;
			});
			Assert.True(parts.Count > 2);
			Assert.All(parts, p => Assert.True(p.Header.TotalPacketLength <= 100));

			foreach (IQFRAME p in parts)   // the relay passes the parts on to node 2; the router joins them
			{
				// Only the destination changes; each part keeps its multipart header, and the
				// parts are sent in the order they were received.
				p.Header.Dest = new IQNetAddress(2);
				relay.SendFrame(p);
			}
			WaitFor(() => got != null);
			Assert.Equal(Array.ConvertAll(svs, v => v.Val), Array.ConvertAll(got, v => v.Val));
		}
		finally
		{
			maxPayload.SetValue(null, max);
		}
	}
}
