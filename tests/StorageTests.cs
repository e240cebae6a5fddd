/*
 * Tests the T-Series device model against a live peer. TSeriesPeers joins a host (TSMessaging,
 * node 1) and a device (IQMessaging, node 2) on one Network. Each test scripts the device's
 * answers in handlers, drives a TSeriesNode through the host, and runs the message loop until the
 * model shows the result. Other tests build a node with no messaging at all and check SV value and
 * unit conversion, XML save and load, clipboard copy, HTML printing and access control. Dispose
 * stops both peers, closes the router and restores the working directory, which the print test
 * changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using TELTANEX.DRADETIA.Npro;
using TELTANEX.DRADETIA.TSeries;
using TELTANEX.VALRIBEX.AccessControl;
using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.Storage;
using Xunit;
using Action = TELTANEX.VALRIBEX.Storage.Action;
using Object = TELTANEX.VALRIBEX.Storage.Object;

/// <summary>
/// A host (node 1, TSMessaging) and a device (node 2, IQMessaging answered by the test) on two GUI
/// connections of one router; the host models the device with the T-Series node.
/// </summary>
public abstract class TSeriesPeers : IDisposable
{
	/// <summary>
	/// Restored in Dispose because the print test makes a temporary folder the working directory.
	/// </summary>
	private readonly string _Cwd = Directory.GetCurrentDirectory();
	protected readonly Form Form = new Form();
	protected readonly Network Net = new Network();
	protected readonly TSMessaging Host;
	protected readonly IQMessaging Device;

	protected TSeriesPeers()
	{
		Form.Show();
		// Both peers sit on the same router, so every frame between node 1 and node 2 passes
		// through it.
		Host = new TSMessaging(Form, Net.OpenGUIConnection(new IQNetAddress(1)), null);
		Device = new IQMessaging(Form, Net.OpenGUIConnection(new IQNetAddress(2)), null);
		Host.Start();
		Device.Start();
	}

	public void Dispose()
	{
		Host.Stop();
		Device.Stop();
		Net.CloseAllConnections();
		Form.Close();
		Directory.SetCurrentDirectory(_Cwd);
	}

	/// <summary>
	/// Same loop as in the messaging tests: up to 10 seconds of DoEvents with 5 ms sleeps, then one
	/// more assertion.
	/// </summary>
	protected static void WaitFor(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		while (!done() && DateTime.Now < end)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(5);
		}
		Assert.True(done());
	}

	/// <summary>A T-Series node for device 2 holding VD 1 with a UTILITY (class 11) object at 0x101.</summary>
	protected static TSeriesNode NodeWithObject(IQMessaging msg, out ObjectTS o)
	{
		// The tests pass null when the node never sends, and then the second argument is false.
		TSeriesNode node = new TSeriesNode(2, msg != null, msg);
		node.VirtualDevices.Add(node.VirtualDeviceFactory(1));
		// Class 11 at address 0x101 in VD 1; the save test expects this object to be named
		// UTILITY.
		o = (ObjectTS)node.ObjectFactory(11, 0x101, 1);
		node.VirtualDevices[1].Objects.Add(o);
		return node;
	}
}

/// <summary>002 Storage: the device model through the T-Series node.</summary>
public class StorageTests : TSeriesPeers
{
	[Fact]
	public void NodeSynchronisesVdsObjectsAndSvsFromADeviceAndFollowsBusyAndOnline()
	{
		// VD 0 has class 0x100 and VD 1 has class 0x101; the test expects VD 0 to become the
		// node's NodeManager.
		Device.ReceiveGetVdList += (wg, d, s, f) =>
			Device.SendGetVDListInfo(wg, new VD_DATA[] { new VD_DATA(0, 0x100), new VD_DATA(1, 0x101) }, s);
		Device.ReceiveDescribeVD += (d, s, f) =>
		{
			// Only VD 1 has objects: 0x101 of class 11 and 0x102 of class 0, with SV 0 of 0x101
			// set to 7. Every describe, for either VD, is then answered with an ACK.
			if (d.vd == 1)
			{
				Device.SendSetObjectList(new OBJ_DATA[] { new OBJ_DATA(0x101, 11), new OBJ_DATA(0x102, 0) }, s, d);
				Device.SendMultiSvSet(new SV_DATA_VAL[] { new SV_DATA_VAL(0, eSvValueTypes.sv8, (byte)7) }, s, new IQNetAddress(2, 1, 0x101));
			}
			Device.SendDescribeVD(s, d, FLAGS.IQMSGFLAG_ACK);
		};
		Device.ReceiveGetAttributes += (ids, d, s, f) =>
		{
			ATTRIB_DATA ad = new ATTRIB_DATA();
			ad.ID = ids[0]; ad.Type = eSvValueTypes.vtString; ad.Val = "2.01";
			Device.SendGetAttributesInfo(new ATTRIB_DATA[] { ad }, s);
		};

		TSeriesNode node = new TSeriesNode(2, true, Host);
		List<bool> busy = new List<bool>();
		List<bool> online = new List<bool>();
		node.NodeBusyStatusChanged += n => busy.Add(n.Busy);
		node.NodeOnlineStatusChanged += n => online.Add(n.Online);
		// The node is busy from construction until synchronisation ends, so the busy list should
		// record exactly one change, to false.
		Assert.True(node.Busy);
		// The callback chooses Receive for the node, so the model is filled from the device.
		node.Synchronize(n => SyncType.Receive);
		WaitFor(() => !node.Busy);

		Assert.Equal(new[] { false }, busy.ToArray());
		Assert.IsType<NodeManager>(node.VirtualDevices[0]);
		Object utility = node.VirtualDevices[1].Objects[0x101];
		Assert.Equal("UTILITY", utility.Name);
		Assert.Equal((byte)7, utility.StateVariables[0].Value);
		Assert.Equal("INPUT MIXER", node.VirtualDevices[1].Objects[0x102].Name);

		// Answered by the GetAttributes handler with the string "2.01".
		node.NodeManager.SendGetSoftwareVersion();
		WaitFor(() => node.NodeManager.SoftwareVersion == "2.01");

		// the device's SV list replaces the object's SVs: they print, take a value in range, and a
		// bump from the device is added as it came and sent back in the SV's type
		IQNetAddress host = new IQNetAddress(1), device = new IQNetAddress(2, 1, 0x101);
		// SVs 5 and 6 replace the object's SVs, so SV 0 must disappear and SV 6 appear.
		Device.SendSetSvList(new SV_LIST_DATA[] { new SV_LIST_DATA(5, 0), new SV_LIST_DATA(6, 0) }, host, device);
		WaitFor(() => utility.StateVariables.Contains(6) && !utility.StateVariables.Contains(0));
		using (StreamWriter s = new StreamWriter(Path.Combine(Path.GetTempPath(), "StorageTests-svlist.htm")))
			Assert.True(node.Execute("print", s));
		utility.StateVariables[5].Value = 50;
		Assert.Equal((byte)50, utility.StateVariables[5].Value);
		// 50 plus the S8 bump of -4 gives 46, which is stored as a byte.
		Device.SendMultiSvBump(new SV_DATA_VAL[] { new SV_DATA_VAL(5, eSvValueTypes.S8, (sbyte)-4) }, host, device);
		WaitFor(() => ((byte)46).Equals(utility.StateVariables[5].Value));
		SV_DATA_VAL[] sent = null;
		Device.ReceiveMultiSvSet += (svs, d, s, f) => sent = svs;
		Assert.True(utility.SendSetStateVariables());
		WaitFor(() => sent != null);
		Assert.Contains(sent, v => v.ID == 5 && ((byte)46).Equals(v.Val));

		// Going offline raises one online change, and after it SendSetStateVariables returns
		// false.
		node.Online = false;
		Assert.Equal(new[] { false }, online.ToArray());
		Assert.False(utility.SendSetStateVariables());
		node.Dispose();
	}

	[Fact]
	public void VdSendsAndReceivesTheSvsOfItsObjectsAsAMultiObjectSvSet()
	{
		List<OBJ_SV_LIST[]> got = new List<OBJ_SV_LIST[]>();
		Device.ReceiveMultiObjectSvSet += (list, d, s, f) => got.Add(list);
		ObjectTS o;
		TSeriesNode node = NodeWithObject(Host, out o);
		o.StateVariables[2].Value = 33;
		// SV 2 of object 0x101 with value 33; the device receives it in a list keyed by the
		// object's address.
		Assert.True(node.VirtualDevices[1].SendMultiObjectSvSet(new Object[] { o }, new ushort[][] { new ushort[] { 2 } }));
		WaitFor(() => got.Count == 1);
		Assert.Equal(0x101u, got[0][0].ObjAddress);
		Assert.Equal((byte)33, got[0][0].SvList[0].Val);

		got[0][0].SvList[0].Val = (byte)44;
		// The value comes back as 44 from source (2,1,0). The object inside the list names 0x101,
		// and that object is the one expected to change.
		Device.SendMultiObjectSvSet(got[0], new IQNetAddress(1), new IQNetAddress(2, 1, 0));
		WaitFor(() => (byte)o.StateVariables[2].Value == 44);
		node.Dispose();
	}

	[Fact]
	public void VenueTableComesFromTheDeviceAndAVenueRecallReachesIt()
	{
		// Venue 3 maps preset 4 and scene 9; only preset 4 is made a possible action of the node
		// below.
		VenueAction[] actions = { new VenueAction(4, 1, (byte)eAction.Preset), new VenueAction(9, 1, (byte)eAction.Scene) };
		Device.ReceiveGetVenueTable += (d, s, f) =>
		{
			// The reply is built by hand: a GETVENUETABLE frame with the INFORMATION flag,
			// carrying the table serialized by M_IQDATA_SETVENUETABLE.
			IQFRAME info = IQMessaging.CreateFrame((ushort)METHODS.IQMSG_GETVENUETABLE, s, d, FLAGS.IQMSGFLAG_INFORMATION);
			info.Payload = new M_IQDATA_SETVENUETABLE(new VenueMapping[] { new VenueMapping(3, actions, false) }, false).ToByteArray();
			Device.SendCustomMessage(info);
		};
		List<string> recalls = new List<string>();
		// Each recall is stored as action:number@destination.
		Device.ReceiveRecallVenue += (action, number, wg, scope, d, s, f) => recalls.Add(action + ":" + number + "@" + d);

		TSeriesNode node = new TSeriesNode(2, true, Host);
		NodeManager nm = node.NodeManager;
		nm.PossibleVenueActions.Add(new Action("Preset 4", 4, 1, eAction.Preset));
		Assert.True(nm.SendGetVenuTable());
		WaitFor(() => nm.VenueTable.Count == 1);
		// action 9 is no possible action of this node: it is logged and left out
		Assert.Equal(1, nm.VenueTable[3].Actions.Count);
		Assert.Equal(eAction.Preset, nm.VenueTable[3].Actions[(ushort)4].LocalAction);

		Assert.True(node.Execute("recallvenue", (ushort)3));
		WaitFor(() => recalls.Count == 1);
		// Action 5 and venue 3 are expected to reach node 2 at VD 0, object 0.
		Assert.Equal("5:3@2.0.0", recalls[0]);
		node.Dispose();
	}

	[Fact]
	public void SvPositionAndValueConvertBothWaysInEachControlLaw()
	{
		// A Float SV with no owner over 0..100. Linear puts 25 at 0.25, Log puts 10 at 0.5, and
		// InvLog puts 50 at 0.1, each checked both ways to 9 decimals.
		StateVariableTS sv = new StateVariableTS(null, eSvValueTypes.Float);
		sv.Min = 0f; sv.Max = 100f;
		double[] vals = { 25, 10, 50 }, poss = { 0.25, 0.5, 0.1 };
		eSvControlLaw[] laws = { eSvControlLaw.Linear, eSvControlLaw.Log, eSvControlLaw.InvLog };
		for (int i = 0; i < laws.Length; i++)
		{
			sv._ControlLaw = (int)laws[i];
			Assert.Equal(poss[i], sv.UnitValToPos(vals[i]), 9);
			Assert.Equal(vals[i], sv.UnitPosToVal(poss[i]), 9);
		}

		StateVariableTS en = new StateVariableTS(null, eSvValueTypes.sv8);
		en._ControlLaw = (int)eSvControlLaw.Enumerated;
		// Four entries over positions 0..1: unit value 2 is index 2, which is position 2/3.
		// Position 1 is index 3, so the value is 3 and the unit value is 4.
		en.UnitValues = new double[] { 0.5, 1, 2, 4 };
		en.Min = (byte)0; en.Max = (byte)3;
		Assert.Equal(2.0 / 3, en.UnitValToPos(2.0), 9);
		Assert.Equal(2.0, en.UnitPosToVal(2.0 / 3));
		en.UnitPosition = 1;
		Assert.Equal((byte)3, en.Value);
		Assert.Equal(4.0, en.UnitValue);
		// unit values that fall: the nearest entry, the first one included
		StateVariableTS down = new StateVariableTS(null, eSvValueTypes.sv8);
		down._ControlLaw = (int)eSvControlLaw.Enumerated;
		// Unit value 1.1 is nearest 1 (index 2), and 3.5 is nearest 4 (index 0).
		down.UnitValues = new double[] { 4, 2, 1, 0.5 };
		down.Min = (byte)0; down.Max = (byte)3;
		down.UnitValue = 1.1;
		Assert.Equal((byte)2, down.Value);
		down.UnitValue = 3.5;
		Assert.Equal((byte)0, down.Value);

		StateVariableTS es = new StateVariableTS(null, eSvValueTypes.sv8);
		es._ControlLaw = (int)eSvControlLaw.EnumeratedString;
		es.UnitStrings = new string[] { "Off", "Low", "High" };
		es.Min = (byte)0; es.Max = (byte)2;
		// "hi" is expected to choose "High", index 2, which is position 2/2 = 1. Position 0.5 is
		// index 1, "Low".
		es.SetUnitString(eSvUnits.none, "hi");
		Assert.Equal((byte)2, es.Value);
		Assert.Equal(1.0, es.UnitPosition);
		es.UnitPosition = 0.5;
		Assert.Equal("Low", es.GetUnitString(eSvUnits.none, "0", true));
		StateVariableTS esf = new StateVariableTS(null, eSvValueTypes.Float);
		esf._ControlLaw = (int)eSvControlLaw.EnumeratedString;
		esf.UnitStrings = es.UnitStrings;
		// No Min or Max is set; with three strings, 7 is expected to end up at 2, the last index.
		esf.Value = 7;
		Assert.Equal(2f, esf.Value);
	}

	[Fact]
	public void SvValuesAreCastAndNormalizedAndUnitStringsCarrySiMultipliersAndConversions()
	{
		StateVariableTS b = new StateVariableTS(null, eSvValueTypes.sv8);
		b.Min = (byte)10; b.Max = (byte)200;
		// 300 is clamped to Max 200, and -4.0 to Min 10.
		b.Value = 300;
		Assert.Equal((byte)200, b.Value);
		b.Value = -4.0;
		Assert.Equal((byte)10, b.Value);
		StateVariableTS w = new StateVariableTS(null, eSvValueTypes.S16);
		w.Min = (short)-1000; w.Max = (short)30000;
		// Two bytes low-first: 0x34, 0x12 give 0x1234.
		w.Value = new byte[] { 0x34, 0x12 };
		Assert.Equal((short)0x1234, w.Value);
		StateVariableTS block = new StateVariableTS(null, eSvValueTypes.Byte_Array);
		block.Value = "AB";
		// Expected: the 8 at the start equals the block's length, then A and B as UTF-16 and a
		// zero code unit.
		Assert.Equal(new byte[] { 8, 0, 65, 0, 66, 0, 0, 0 }, (byte[])block.Value);

		StateVariableTS hz = new StateVariableTS(null, eSvValueTypes.Float);
		hz.Min = 20f; hz.Max = 20000f; hz.UnitType = eSvUnits.Hz;
		// "1.5k" means 1500 Hz. "90k" is clamped to Max 20000, and an unknown suffix such as "3x"
		// throws svException.
		hz.SetUnitString(eSvUnits.Hz, "1.5k");
		Assert.Equal(1500f, hz.Value);
		Assert.Equal("1.5kHz", hz.GetUnitString(eSvUnits.Hz, "0.##", true));
		Assert.Equal(2000.0, hz.UnitStringToValue("2kHz"));
		hz.SetUnitString(eSvUnits.Hz, "90k");
		Assert.Equal(20000f, hz.Value);
		Assert.Throws<svException>(() => hz.SetUnitString(eSvUnits.Hz, "3x"));

		StateVariableTS len = new StateVariableTS(null, eSvValueTypes.Float);
		len.Min = 0f; len.Max = 100f; len.UnitsSet = eSvUnits.ft; len.UnitType = eSvUnits.m;
		// 10 ft is 3.048 m, formatted to three decimals.
		Assert.Equal("3.048m", len.ConvertUnitStringTo("10ft", eSvUnits.m, "0.###"));

		// F <-> C are conversions ToUnit compiles at run time
		StateVariableTS temp = new StateVariableTS(null, eSvValueTypes.Float);
		temp.Min = -50f; temp.Max = 150f; temp.UnitsSet = eSvUnits.F; temp.UnitType = eSvUnits.C;
		// 212 F becomes 100 C, written with the unit text "CEL"; 100 C prints back as 212F.
		Assert.Equal("100CEL", temp.ConvertUnitStringTo("212F", eSvUnits.C, "0.#"));
		temp.Value = 100f;
		Assert.Equal("212F", temp.GetUnitString(eSvUnits.F, "0.#", true));
	}

	[Fact]
	public void NodeIsSavedToXmlAndLoadedBack()
	{
		ObjectTS o;
		TSeriesNode node = NodeWithObject(null, out o);
		node.Name = "Stage Left";
		o.StateVariables[1].Value = 42;
		node.NodeManager.SoftwareVersion = "3.10";
		// Venue 3 holds one scene action and venue 4 holds none; the second save checks that the
		// empty one survives.
		node.NodeManager.VenueTable.Add(new VenueRecall(3, new ActionCollection(new Action("Scene 2", 2, 1, eAction.Scene))));
		node.NodeManager.VenueTable.Add(new VenueRecall(4, new ActionCollection()));
		string file = Path.Combine(Path.GetTempPath(), "StorageTests-node.xml");
		Assert.True(node.SaveXml(file));

		TSeriesNode loaded = new TSeriesNode(2, false, null);
		using (XmlTextReader r = new XmlTextReader(file))
		{
			r.WhitespaceHandling = WhitespaceHandling.None;
			// FromXml expects the reader to be positioned on the NODE element.
			r.ReadToFollowing("NODE");
			loaded.FromXml(r);
		}
		// a venue recall without actions is saved again as it was loaded
		Assert.True(loaded.SaveXml(file));
		Assert.Contains("<VenueRecall uVenueRecall=\"4\">", File.ReadAllText(file));
		Assert.Equal("Stage Left", loaded.Name);
		Assert.Equal((byte)42, loaded.VirtualDevices[1].Objects[0x101].StateVariables[1].Value);
		Assert.Equal("UTILITY", loaded.VirtualDevices[1].Objects[0x101].Name);
		Assert.Equal("3.10", loaded.NodeManager.SoftwareVersion);
		Assert.Equal(eAction.Scene, loaded.NodeManager.VenueTable[3].Actions[(ushort)2].LocalAction);

		// a string that may not be written is saved in binary form and loaded back as it was
		StateVariableTS name = new StateVariableTS(o, eSvValueTypes.UTF8_String);
		name.Value = "Left";
		name.ControlCompatibility = eControlCompatibility.SPECIAL;
		StringWriter xml = new StringWriter();
		name.ToXml(new XmlTextWriter(xml));
		StateVariableTS back = new StateVariableTS(o, eSvValueTypes.UTF8_String);
		back.FromXml(new XmlTextReader(new StringReader(xml.ToString())));
		Assert.Equal("Left", back.Value);

		// a state variable that can't be written fails the save
		StateVariableTS block = new StateVariableTS(o, eSvValueTypes.Byte_Array);
		// It has an ID but no value was ever set.
		block.ID = 99;
		o.StateVariables.Add(block);
		Assert.False(node.SaveXml(file));
	}

	[Fact]
	public void ObjectIsCopiedToTheClipboardAndPastedOntoAnother()
	{
		ObjectTS o;
		TSeriesNode node = NodeWithObject(null, out o);
		ObjectTS other = (ObjectTS)node.ObjectFactory(11, 0x102, 1);
		node.VirtualDevices[1].Objects.Add(other);
		o.StateVariables[0].Value = 9;
		o.StateVariables[3].Value = 200;

		// 42 is stored as the clipboard format and read back. Paste copies SVs 0 and 3 but keeps
		// the target's own address, 0x102.
		o.CopyToClipboard(42);
		Assert.Equal(42u, Object.GetClipboardFormat());
		other.PasteFromClipboard();
		Assert.Equal((byte)9, other.StateVariables[0].Value);
		Assert.Equal((byte)200, other.StateVariables[3].Value);
		Assert.Equal(0x102u, other.Address);
	}

	[Fact]
	public void NodePrintsItsVdsObjectsAndReadableSvsToHtml()
	{
		ObjectTS o;
		TSeriesNode node = NodeWithObject(null, out o);
		node.Name = "Stage Left";
		o.StateVariables[0].Value = 5;
		o.StateVariables[0].AccessRights = 0x01;	// role 0 reads this one only
		node.ACI = new AccessControlInfo(0);
		// With role 0 and an admin password set, the print is expected to show SV 0 and leave out
		// SV 1, which has no rights for role 0.
		node.NodeManager.AdminPassword = new byte[] { 1 };
		string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "StorageTests-print")).FullName;
		// Printing writes Image2.jpg into the working directory, so that directory is a temporary
		// folder here; Dispose restores the old one.
		Directory.SetCurrentDirectory(dir);
		using (StreamWriter s = new StreamWriter(Path.Combine(dir, "Print.htm")))
			Assert.True(node.Execute("print", s));
		string text = File.ReadAllText(Path.Combine(dir, "Print.htm"));

		Assert.Contains("Device (2): Stage Left", text);
		Assert.Contains("<img src=Image2.jpg>", text);
		Assert.True(File.Exists(Path.Combine(dir, "Image2.jpg")));
		Assert.Contains("NodeManager: Stage Left", text);
		Assert.Contains("VirtualDevice(1)", text);
		// 257 is 0x101, the UTILITY object's address in decimal.
		Assert.Contains("Object(257): UTILITY", text);
		Assert.Contains(o.StateVariables[0].Name + " = <strong>5</strong>", text);
		Assert.DoesNotContain(o.StateVariables[1].Name + " = ", text);
	}

	[Fact]
	public void AccessControlGrantsFunctionsPerRoleAndSvRights()
	{
		ObjectTS o;
		TSeriesNode node = NodeWithObject(null, out o);
		NodeManager nm = node.NodeManager;
		// Role 1 with a password set. The function grants Recall to the second flag's role only,
		// and the test reads its entry at index 1.
		node.ACI = new AccessControlInfo(1);
		nm.AdminPassword = new byte[] { 1, 2 };
		nm.SetACDeviceFunctions(new AccessControlDeviceFunctionInfo[] {
			new AccessControlDeviceFunctionInfo("Recall Presets", false, true, false, false, eNmPermissions.Recall) });

		Assert.True(nm.GetACDeviceFunctions()[1].isAccessRole2);
		Assert.False(nm.GetACDeviceFunctions()[1].isAccessRole1);
		Assert.True(nm.IsDoable(eNmPermissions.Recall));
		Assert.False(nm.IsDoable(eNmPermissions.Store));

		StateVariable sv = o.StateVariables[0];
		sv.AccessRights = 0x04;		// role 1 reads, may not write
		Assert.True(sv.IsReadable);
		Assert.False(sv.IsWriteable);

		// A password mismatch blocks Recall and makes the SV unreadable.
		node.CurrentDeviceState = Node.enDeviceState.PaswordMismatch;
		Assert.False(nm.IsDoable(eNmPermissions.Recall));
		Assert.True(sv.IsPaswordMismatch);
		Assert.False(sv.IsReadable);

		node.CurrentDeviceState = Node.enDeviceState.Normal;
		// Setting the Disable bit in DevFuncPermsB blocks Recall, although role 1 still holds it.
		nm.DevFuncPermsB |= (uint)eNmPermissions.Disable;
		Assert.False(nm.IsDoable(eNmPermissions.Recall));
		nm.AdminPassword = new byte[16];
		Assert.True(nm.IsDoable(eNmPermissions.Recall));
		Assert.True(sv.IsWriteable);
	}
}
