/*
 * Gives tests a serial line without hardware. Each Pty opens a pseudo-terminal pair and puts the
 * slave side into raw mode. The program under test opens SlavePath, while the test polls, reads
 * and writes the master. Bridge starts a background thread that copies bytes between two masters,
 * either unchanged or packed into 8-byte reports for a HID side.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// A pseudo-terminal in raw mode: the program opens SlavePath, the test works the master.
/// Bridge joins two of them like a cable; a HID side carries 8-byte reports ([1] = count, [2..] data).
/// </summary>
internal sealed class Pty : IDisposable
{
	public readonly int Master;
	public readonly string SlavePath;
	private readonly int _Slave;

	public Pty()
	{
		// Linux's O_RDWR and O_NOCTTY, so the terminal never becomes this process's controlling
		// terminal.
		Master = posix_openpt(2 | 0x100);
		grantpt(Master);
		unlockpt(Master);
		SlavePath = Marshal.PtrToStringAnsi(ptsname(Master));
		// Kept open until Dispose; raw mode (no echo, no line editing, no byte translation) is set
		// through it, in a buffer larger than termios.
		_Slave = open(SlavePath, 2 | 0x100);
		byte[] tio = new byte[256];
		tcgetattr(_Slave, tio);
		cfmakeraw(tio);
		tcsetattr(_Slave, 0, tio);
	}

	public byte[] Read(int timeoutMs)
	{
		PollFd[] fds = { new PollFd { fd = Master, events = 1 } };
		// events 1 is POLLIN; on timeout or poll error an empty array comes back, and a failed
		// read is clamped to length 0.
		if (poll(fds, 1, timeoutMs) <= 0)
			return new byte[0];
		byte[] b = new byte[4096];
		int n = (int)read(Master, b, (IntPtr)b.Length);
		Array.Resize(ref b, Math.Max(n, 0));
		return b;
	}

	public void Write(byte[] b)
	{
		write(Master, b, (IntPtr)b.Length);
	}

	public void Dispose()
	{
		close(_Slave);
		close(Master);
	}

	/// <summary>Copies bytes both ways until stop is set; hid makes side a speak 8-byte reports.</summary>
	public static Thread Bridge(Pty a, Pty b, bool hid, ManualResetEvent stop)
	{
		Thread t = new Thread(() =>
		{
			List<byte> reports = new List<byte>();
			while (!stop.WaitOne(0))
			{
				byte[] fromA = a.Read(20), fromB = b.Read(20);
				if (!hid)
					b.Write(fromA);
				else
				{
					reports.AddRange(fromA);
					// Byte 1's low three bits give the count, data starts at byte 2:
					// {0,3,x,y,z,0,0,0} forwards x, y, z. A partial report waits for more bytes.
					for (; reports.Count >= 8; reports.RemoveRange(0, 8))
						b.Write(reports.GetRange(2, reports[1] & 7).ToArray());
				}
				// Toward a HID side, data is cut into reports of up to 6 bytes: 14 bytes give
				// counts 6, 6 and 2. A plain side gets the whole block at once.
				for (int p = 0; p < fromB.Length; p += 6)
				{
					if (!hid)
					{
						a.Write(fromB);
						break;
					}
					byte[] r = new byte[8];
					r[1] = (byte)Math.Min(6, fromB.Length - p);
					Array.Copy(fromB, p, r, 2, r[1]);
					a.Write(r);
				}
			}
		});
		t.IsBackground = true;
		t.Start();
		return t;
	}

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
	[DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
}
