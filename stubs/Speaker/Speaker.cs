/*
 * Stand-in for the loudspeaker, a USB device that cannot be attached to these machines. It simulates
 * the speaker on a pseudo-terminal and lists it in the device list file named by TELTANEX_USB_DEVICES
 * (stubs/UsbDeviceList.cs: "<vid> <pid> <hid|cdc> <path>") while it is attached, so that the project's
 * own USB code (USBPhy over the USBSharp stand-in, RS232Phy) finds and opens it. A "hid" device carries
 * 8-byte reports ([0] = 0, [1] = count, [2..] data), a "cdc" device the bytes as they are.
 * - Flash mode (FlashDevice.cs): the telvero flash protocol, as the flashers use it.
 * - IQ network mode (IQDevice.cs): an IQ network node, as TSeriesApp finds it after a flash.
 * After a completed flash, once the host has closed the device (the user's power cycle), it leaves
 * flash mode and comes back as the IQ network device, unless -x. It prints "speaker ready <line>" each
 * time it attaches a device and "speaker gone <line>" when it takes it away.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

internal static class Speaker
{
	private const string USAGE = @"usage: mono Speaker.exe [options]   (TELTANEX_USB_DEVICES names the device list file)
  -m flash|iq   mode to start in (flash)
  -k hid|cdc    USB kind in flash mode (hid)
  -v VID -p PID USB ids in flash mode, hex (12f0 0400)
  -s N          telvero station address of the identify (1)
  -n            never identify (the flashers' 'not responding' path)
  -o FILE       write the flashed image to FILE at each end of a download
  -x            stay in flash mode after a completed flash
  -V VID -P PID USB HID ids in IQ network mode, hex (1210 0400)
  -a N          IQ node address (16)
  -r TEXT       software version the NodeManager reports (1.0.0.0)
  -i            stop at the end of standard input (also stops on SIGTERM, SIGINT, SIGHUP)";

	public static volatile bool Stop;

	private static int Main(string[] args)
	{
		Dictionary<char, string> o = new Dictionary<char, string>();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i].Length != 2 || args[i][0] != '-' || "mkvpsnoxVPari".IndexOf(args[i][1]) < 0)
				return Fail("unknown option " + args[i]);
			bool flag = "nxi".IndexOf(args[i][1]) >= 0;
			if (!flag && i + 1 == args.Length)
				return Fail("option " + args[i] + " needs a value");
			o[args[i][1]] = flag ? "" : args[++i];
		}
		if (!"flash iq".Split().Contains(Get(o, 'm', "flash")) || !"hid cdc".Split().Contains(Get(o, 'k', "hid")))
			return Fail("-m takes flash or iq, -k hid or cdc");
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TELTANEX_USB_DEVICES")))
			return Fail("TELTANEX_USB_DEVICES is not set");

		Thread signals = new Thread(() =>
		{
			UnixSignal.WaitAny(new UnixSignal[] { new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGHUP) });
			Stop = true;
		});
		signals.IsBackground = true;
		signals.Start();
		if (o.ContainsKey('i'))
			new Thread(() => { while (Console.In.ReadLine() != null) { } Stop = true; }) { IsBackground = true }.Start();

		if (Get(o, 'm', "flash") == "flash")
		{
			using (Device d = new Device(Get(o, 'k', "hid"), Hex(o, 'v', "12f0"), Hex(o, 'p', "0400")))
				Run(d, new FlashDevice(d, (byte)Number(o, 's', "1"), !o.ContainsKey('n'), !o.ContainsKey('x'), Get(o, 'o', null)));
			if (Stop)
				return 0;
		}
		using (Device d = new Device("hid", Hex(o, 'V', "1210"), Hex(o, 'P', "0400")))
			Run(d, new IQDevice(d, (ushort)Number(o, 'a', "16"), Get(o, 'r', "1.0.0.0")));
		return 0;
	}

	/// <summary>Passes what the host sends to the mode until stopped or the mode is left.</summary>
	private static void Run(Device d, Mode m)
	{
		while (!Stop && !m.Left)
		{
			byte[] b = d.Receive(20);
			try
			{
				m.Receive(b);
				m.Tick();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("speaker: " + e.Message);
			}
		}
	}

	private static int Fail(string why)
	{
		Console.Error.WriteLine("speaker: " + why);
		Console.Error.WriteLine(USAGE);
		return 2;
	}

	private static string Get(Dictionary<char, string> o, char c, string dflt)
	{
		return o.ContainsKey(c) ? o[c] : dflt;
	}

	private static uint Hex(Dictionary<char, string> o, char c, string dflt)
	{
		return uint.Parse(Get(o, c, dflt), NumberStyles.HexNumber);
	}

	private static uint Number(Dictionary<char, string> o, char c, string dflt)
	{
		return uint.Parse(Get(o, c, dflt));
	}
}

/// <summary>What the speaker does in one mode: takes the host's bytes and acts on time.</summary>
internal abstract class Mode
{
	protected readonly Device Dev;
	/// <summary>Set when the speaker leaves this mode.</summary>
	public bool Left;

	protected Mode(Device dev)
	{
		Dev = dev;
	}

	public abstract void Receive(byte[] data);

	public abstract void Tick();
}

/// <summary>
/// The speaker's USB device: a pseudo-terminal in raw mode, listed in the device list while it exists.
/// The host has it open while the master does not see a hang-up; what the host left unread when it
/// closed the device is dropped, and nothing is sent while it is closed.
/// </summary>
internal class Device : IDisposable
{
	public readonly string Path;
	public bool HostOpen;
	private readonly bool _Hid;
	private readonly int _Master;
	private readonly string _Line;
	private readonly List<byte> _Reports = new List<byte>();

	public Device(string kind, uint vid, uint pid)
	{
		_Hid = kind == "hid";
		_Master = posix_openpt(O_RDWR | O_NOCTTY);
		grantpt(_Master);
		unlockpt(_Master);
		Path = Marshal.PtrToStringAnsi(ptsname(_Master));
		byte[] tio = new byte[256];
		tcgetattr(_Master, tio);
		cfmakeraw(tio);
		tcsetattr(_Master, 0, tio);
		_Line = String.Format("{0:x4} {1:x4} {2} {3}", vid, pid, kind, Path);
		Publish(true);
		Console.WriteLine("speaker ready " + _Line);
	}

	/// <summary>Waits up to ms for the host's bytes (a hid device's report data) and returns them.</summary>
	public byte[] Receive(int ms)
	{
		PollFd[] fds = { new PollFd { fd = _Master, events = POLLIN } };
		poll(fds, 1, ms);
		if ((fds[0].revents & POLLHUP) != 0)
		{
			if (HostOpen)
			{
				int slave = open(Path, O_RDWR | O_NOCTTY | O_NONBLOCK);
				tcflush(slave, TCIFLUSH);
				close(slave);
			}
			HostOpen = false;
			_Reports.Clear();
			Thread.Sleep(ms);
			return new byte[0];
		}
		HostOpen = true;
		byte[] b = new byte[4096];
		int n = (fds[0].revents & POLLIN) == 0 ? 0 : (int)read(_Master, b, (IntPtr)b.Length);
		Array.Resize(ref b, Math.Max(n, 0));
		if (!_Hid)
			return b;
		_Reports.AddRange(b);
		List<byte> data = new List<byte>();
		for (; _Reports.Count >= 8; _Reports.RemoveRange(0, 8))
			data.AddRange(_Reports.GetRange(2, Math.Min(_Reports[1] & 7, 6)));
		return data.ToArray();
	}

	/// <summary>Sends bytes to the host, a hid device in reports of up to 6 data bytes.</summary>
	public void Send(byte[] data)
	{
		if (!HostOpen)
			return;
		if (!_Hid)
		{
			Write(data);
			return;
		}
		for (int p = 0; p < data.Length; p += 6)
		{
			byte[] r = new byte[8];
			r[1] = (byte)Math.Min(6, data.Length - p);
			Buffer.BlockCopy(data, p, r, 2, r[1]);
			Write(r);
		}
	}

	public void Dispose()
	{
		Publish(false);
		close(_Master);
		Console.WriteLine("speaker gone " + _Line);
	}

	private void Write(byte[] b)
	{
		for (int done = 0, n; done < b.Length; done += n)
		{
			byte[] rest = new byte[b.Length - done];
			Buffer.BlockCopy(b, done, rest, 0, rest.Length);
			if ((n = (int)write(_Master, rest, (IntPtr)rest.Length)) <= 0)
				return;
		}
	}

	private void Publish(bool add)
	{
		string file = Environment.GetEnvironmentVariable("TELTANEX_USB_DEVICES");
		List<string> lines = File.Exists(file) ? new List<string>(File.ReadAllLines(file)) : new List<string>();
		lines.Remove(_Line);
		if (add)
			lines.Add(_Line);
		File.WriteAllLines(file, lines.ToArray());
	}

	private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, TCIFLUSH = 0;
	private const short POLLIN = 1, POLLHUP = 0x10;

	[StructLayout(LayoutKind.Sequential)]
	private struct PollFd { public int fd; public short events; public short revents; }

	[DllImport("libc")] private static extern int posix_openpt(int flags);
	[DllImport("libc")] private static extern int grantpt(int fd);
	[DllImport("libc")] private static extern int unlockpt(int fd);
	[DllImport("libc")] private static extern IntPtr ptsname(int fd);
	[DllImport("libc")] private static extern int open(string path, int flags);
	[DllImport("libc")] private static extern int close(int fd);
	[DllImport("libc")] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
	[DllImport("libc")] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
	[DllImport("libc")] private static extern int poll([In, Out] PollFd[] fds, int nfds, int timeout);
	[DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
	[DllImport("libc")] private static extern int tcsetattr(int fd, int actions, byte[] termios);
	[DllImport("libc")] private static extern int tcflush(int fd, int queue);
	[DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
}
