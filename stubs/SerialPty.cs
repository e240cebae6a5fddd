/*
 * Stand-in for the modem lines a pseudo-terminal lacks, so that System.IO.Ports.SerialPort can open
 * the ptys that stand in for serial and USB CDC devices here (see stubs/native/serialpty.c): Enable
 * points Mono's P/Invokes of MonoPosixHelper at libserialpty.so beside this assembly, which has its
 * own set_signal and finds the other functions in the real library it is linked with.
 * Call it before the first port is opened; RS232Phy.Start calls it. Does nothing outside Mono.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

public static class SerialPty
{
	private static bool _Enabled;

	public static void Enable()
	{
		lock (typeof(SerialPty))
		{
			if (_Enabled || Type.GetType("Mono.Runtime") == null)
				return;
			string lib = Path.Combine(Path.GetDirectoryName(typeof(SerialPty).Assembly.Location), "libserialpty.so");
			mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", null, lib, null);
			_Enabled = true;
		}
	}

	[DllImport("__Internal")]
	private static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);
}
