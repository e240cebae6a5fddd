using System;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;
using Xunit;

public class NetworkingTransportTests
{
	/// <summary>Waits for h while running the form's message loop, which raises IQMessaging's events.</summary>
	private static bool Wait(WaitHandle h, int ms)
	{
		for (DateTime end = DateTime.Now.AddMilliseconds(ms); !h.WaitOne(10); Application.DoEvents())
			if (DateTime.Now > end)
				return false;
		return true;
	}

	/// <summary>
	/// Two Networks (GUI nodes 1 and 2) joined by link; node 1 must see node 2 come up, then passes
	/// check, and node 2 must get node 1's Locate.
	/// </summary>
	private static void Exchange(Action<Network, Network> link, Action<Network> check = null)
	{
		Form f = new Form();
		f.Show();
		Network a = new Network(), b = new Network();
		IQMessaging ma = new IQMessaging(f, a.OpenGUIConnection(new IQNetAddress(1)), null);
		IQMessaging mb = new IQMessaging(f, b.OpenGUIConnection(new IQNetAddress(2)), null);
		ManualResetEvent active = new ManualResetEvent(false), located = new ManualResetEvent(false);
		a.NetworkConnectionActive += n => { if (n == 2) active.Set(); };
		mb.ReceiveLocate += (time, guid, dest, src, flags) => { if (time == 77 && src.node == 1) located.Set(); };
		try
		{
			link(a, b);
			ma.Start();
			mb.Start();
			Assert.True(Wait(active, 15000), "node 2 not active at node 1");
			if (check != null) check(a);
			ma.SendLocate(77, new GUID_BLOCK_TYPE(), new IQNetAddress(2));
			Assert.True(Wait(located, 5000), "Locate not received");
		}
		finally
		{
			ma.Stop();
			mb.Stop();
			a.CloseAllConnections();
			b.CloseAllConnections();
			f.Dispose();
		}
	}

	[Fact]
	public void Rs232LinkCarriesMessages()
	{
		using (Pty p1 = new Pty(), p2 = new Pty())
		using (ManualResetEvent stop = new ManualResetEvent(false))
		{
			Pty.Bridge(p1, p2, false, stop);
			Exchange((a, b) =>
			{
				a.OpenRS232Connection(p1.SlavePath, 115200, 1);
				b.OpenRS232Connection(p2.SlavePath, 115200, 2);
			}, a => Assert.Equal(115200u, ((RS232NetInfo)a.GetNetworkInfo(2, NETWORK_ID.RS232)).baud));
			stop.Set();
		}
	}

	[Fact]
	public void UsbDeviceCarriesMessages()
	{
		string list = Path.GetTempFileName();
		using (Pty usb = new Pty(), serial = new Pty())
		using (ManualResetEvent stop = new ManualResetEvent(false))
		{
			File.WriteAllText(list, "12f0 0400 hid " + usb.SlavePath + "\n");
			Environment.SetEnvironmentVariable("TELTANEX_USB_DEVICES", list);
			try
			{
				Assert.Throws<NetworkException>(() => new Network().OpenUSBConnection(0x12f0, 0x0401, 1));
				// the device: a USB HID serial bridge in front of node 2's serial port
				Pty.Bridge(usb, serial, true, stop);
				Exchange((a, b) =>
				{
					a.OpenUSBConnection(0x12f0, 0x0400, 1);
					b.OpenRS232Connection(serial.SlavePath, 57600, 2);
				});
			}
			finally
			{
				stop.Set();
				Environment.SetEnvironmentVariable("TELTANEX_USB_DEVICES", null);
				File.Delete(list);
			}
		}
	}

	private const string PeerSource = @"
using System; using System.Threading; using System.Windows.Forms; using TELTANEX.VALRIBEX.Networking;
class Peer {
	static bool Wait(WaitHandle h, int ms) {
		for (DateTime end = DateTime.Now.AddMilliseconds(ms); !h.WaitOne(10); Application.DoEvents()) if (DateTime.Now > end) return false;
		return true; }
	static int Main(string[] a) {
	ushort me = ushort.Parse(a[0]), far = ushort.Parse(a[1]);
	Form f = new Form(); f.Show();
	Network n = new Network();
	ManualResetEvent active = new ManualResetEvent(false), got = new ManualResetEvent(false);
	n.NetworkConnectionActive += id => { if (id == far) active.Set(); };
	n.OpenTCPConnection(3804, me, true, 5000, Guid.NewGuid().ToByteArray());
	IQMessaging m = new IQMessaging(f, n.OpenGUIConnection(new IQNetAddress(me)), null);
	m.ReceiveLocate += (t, g, d, s, fl) => { if (s.node == far) got.Set(); };
	m.Start();
	bool ok = Wait(active, 20000);
	for (int i = 0; i < 30 && !Wait(got, 500); i++) m.SendLocate(7, new GUID_BLOCK_TYPE(), new IQNetAddress(far));
	for (int i = 0; i < 6; i++) { m.SendLocate(7, new GUID_BLOCK_TYPE(), new IQNetAddress(far)); Thread.Sleep(500); }
	byte[] serial = null; bool connected = false; string info = null;
	n.GetNetworkInfoString(far, ref serial, ref connected, ref info);
	Console.WriteLine(""active="" + ok + "" locate="" + got.WaitOne(0) + "" "" + info);
	m.Stop(); n.CloseAllConnections();
	return 0; } }";

	private static string Run(string file, string args, string dir = null)
	{
		ProcessStartInfo si = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
		if (dir != null)
			si.WorkingDirectory = dir;
		using (Process p = Process.Start(si))
		{
			string o = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
			p.WaitForExit();
			return o;
		}
	}

	/// <summary>Compiles source against Networking.dll into dir and returns "mono exe" with MONO_PATH set.</summary>
	private static string Program(string dir, string source)
	{
		string bin = AppDomain.CurrentDomain.BaseDirectory;
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "p.cs"), source);
		Run("mcs", "-out:" + dir + "/p.exe -r:" + bin + "/Networking.dll -r:System.Windows.Forms " + dir + "/p.cs");
		Environment.SetEnvironmentVariable("MONO_PATH", bin);
		return "mono " + dir + "/p.exe";
	}

	/// <summary>
	/// IQTCP broadcasts on every adapter, so both ends run as their own process in a network
	/// namespace made here, joined by a veth pair; nothing reaches this machine's interfaces.
	/// (Mono's Windows Forms needs the namespace's loopback.)
	/// </summary>
	[Fact]
	public void TcpBetweenNamespacesCarriesMessages()
	{
		Network bad = new Network();
		Assert.Throws<FormatException>(() => bad.OpenTCPConnection("no address", 3804, 1, true, 5000, new byte[16]));
		bad.CloseAllConnections();
		if (Environment.UserName != "root" || !File.Exists("/usr/sbin/ip") && !File.Exists("/sbin/ip"))
			return;
		string dir = Path.Combine(Path.GetTempPath(), "iqtcp" + Process.GetCurrentProcess().Id), ns = "iqt" + Process.GetCurrentProcess().Id;
		try
		{
			string peer = Program(dir, PeerSource);
			foreach (string c in new[] { "netns add {0}a", "netns add {0}b", "link add {0}x type veth peer name {0}y",
				"link set {0}x netns {0}a", "link set {0}y netns {0}b", "-n {0}a addr add 10.213.0.1/24 dev {0}x",
				"-n {0}b addr add 10.213.0.2/24 dev {0}y", "-n {0}a link set {0}x up", "-n {0}b link set {0}y up",
				"-n {0}a link set lo up", "-n {0}b link set lo up" })
				Run("ip", string.Format(c, ns));
			string outA = null;
			Thread t = new Thread(() => outA = Run("ip", "netns exec " + ns + "a " + peer + " 1 2"));
			t.Start();
			// node 1 is up first, as a device is before the program starts: IQTCP loses nodes whose
			// discoveries cross (each keeps its own connection and never reads the other's)
			Thread.Sleep(1000);
			string outB = Run("ip", "netns exec " + ns + "b " + peer + " 2 1");
			t.Join();
			Assert.Contains("active=True locate=True", outA);
			Assert.Contains("active=True locate=True", outB);
			Assert.Contains("IP=10.213.0.2,", outA);
		}
		finally
		{
			Environment.SetEnvironmentVariable("MONO_PATH", null);
			Run("ip", "netns del " + ns + "a");
			Run("ip", "netns del " + ns + "b");
			Run("rm", "-rf " + dir);
		}
	}

	[Fact]
	public void TesterListsThisMachinesAdapters()
	{
		StringWriter w = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(w);
		try
		{
			Tester.Main();
		}
		finally
		{
			Console.SetOut(old);
		}
		foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet && ni.GetPhysicalAddress().GetAddressBytes().Length == 6)
				foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
					if (ua.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
						Assert.Contains("IP Address . . . . : " + ua.Address, w.ToString());
		Assert.StartsWith("------- Adapters -------", w.ToString());
	}

	/// <summary>
	/// Without a database (no Jet OLE DB provider under Mono) a log entry still reaches NewLogEvent
	/// and the process lives on, and a handler that throws leaves the log to other threads: run apart, as the test host forgives what would end a program
	/// (an exception in a finalizer).
	/// </summary>
	[Fact]
	public void LogWithoutDatabaseReturns()
	{
		string dir = Path.Combine(Path.GetTempPath(), "iqlog" + Process.GetCurrentProcess().Id);
		try
		{
			string[] p = Program(dir, @"
using System; using TELTANEX.VALRIBEX.Networking;
class L { static void Main() {
	TeltaNexLog.NewLogEvent += e => Console.WriteLine(""event "" + e.EventName);
	TeltaNexLog.Log(5, logType.Error, logCategory.Application, logPriority.High, DateTime.Now, ""no database"", ""here"");
	TeltaNexLog.NewLogEvent += e => { if (e.EventName == ""throws"") throw new InvalidOperationException(); };
	try { TeltaNexLog.Log(5, logType.Error, logCategory.Application, logPriority.High, DateTime.Now, ""throws"", """"); } catch (InvalidOperationException) {}
	System.Threading.Thread t = new System.Threading.Thread(() => TeltaNexLog.Log(5, logType.Info, logCategory.Application, logPriority.Low, DateTime.Now, ""other thread"", """"));
	t.IsBackground = true; t.Start();
	Console.WriteLine(t.Join(5000) ? ""logged after a handler threw"" : ""blocked"");
	GC.Collect(); GC.WaitForPendingFinalizers();
	Console.WriteLine(""process alive""); } }").Split(new[] { ' ' }, 2);
			string o = Run(p[0], p[1], dir);
			Assert.Contains("event no database", o);
			Assert.Contains("event other thread", o);
			Assert.Contains("logged after a handler threw", o);
			Assert.Contains("process alive", o);
		}
		finally
		{
			Environment.SetEnvironmentVariable("MONO_PATH", null);
			Run("rm", "-rf " + dir);
		}
	}
}
