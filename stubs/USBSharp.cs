/*
 * Stand-in for USBSharp, the Windows HID API wrapper (setupapi, hid.dll, kernel32 file calls) that
 * USBPhy calls; only the CT_* members USBPhy uses. Devices are the "hid" entries of UsbDeviceList;
 * a device path is a pseudo-terminal put in raw mode. Reports are 8 bytes both ways and travel as
 * whole 8-byte chunks over the path. Feature reports are accepted and not written to the path.
 * Handles are file descriptors, -1 for none.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class USBSharp
{
	public struct HIDD_ATTRIBUTES
	{
		public int Size;
		public ushort VendorID;
		public ushort ProductID;
		public ushort VersionNumber;
	}

	public struct HIDP_CAPS
	{
		public short Usage;
		public short UsagePage;
		public short InputReportByteLength;
		public short OutputReportByteLength;
		public short FeatureReportByteLength;
	}

	private const int REPORT_LENGTH = 8;

	public HIDD_ATTRIBUTES myHIDD_ATTRIBUTES;
	public HIDP_CAPS myHIDP_CAPS;
	public Guid HidGuid;
	public string DevicePathName = "";
	public int HidHandle = -1;
	public int ReadHandle = -1;

	private List<UsbDeviceList.Device> _DeviceInfoSet;
	private int _Member = -1;
	private Dictionary<int, UsbDeviceList.Device> _Opened = new Dictionary<int, UsbDeviceList.Device>();
	private byte[] _Pending = new byte[REPORT_LENGTH];
	private int _PendingCount;

	public void CT_HidGuid()
	{
		HidGuid = new Guid("4d1e55b2-f16f-11cf-88cb-001111000030");
	}

	public int CT_SetupDiGetClassDevs()
	{
		_DeviceInfoSet = UsbDeviceList.Devices("hid");
		return 1;
	}

	public int CT_SetupDiEnumDeviceInterfaces(int memberIndex)
	{
		if (_DeviceInfoSet == null || memberIndex < 0 || memberIndex >= _DeviceInfoSet.Count)
			return 0;
		_Member = memberIndex;
		return 1;
	}

	/// <summary>Size query: reports the buffer size the detail needs and fails, as the API does with no buffer.</summary>
	public int CT_SetupDiGetDeviceInterfaceDetail(ref int RequiredSize, int DeviceInterfaceDetailDataSize)
	{
		RequiredSize = 4 + 2 * (_DeviceInfoSet[_Member].Path.Length + 1);
		return 0;
	}

	public int CT_SetupDiGetDeviceInterfaceDetailx(ref int RequiredSize, int DeviceInterfaceDetailDataSize)
	{
		DevicePathName = "";
		if (DeviceInterfaceDetailDataSize < 4 + 2 * (_DeviceInfoSet[_Member].Path.Length + 1))
			return 0;
		DevicePathName = _DeviceInfoSet[_Member].Path;
		return 1;
	}

	public int CT_SetupDiDestroyDeviceInfoList()
	{
		_DeviceInfoSet = null;
		return 1;
	}

	public int CT_CreateFile(string DeviceName)
	{
		HidHandle = Open(DeviceName);
		return HidHandle == -1 ? 0 : 1;
	}

	public int CT_CreateReadFile(string DeviceName)
	{
		ReadHandle = Open(DeviceName);
		_PendingCount = 0;
		return ReadHandle == -1 ? 0 : 1;
	}

	public int CT_HidD_GetAttributes(int hObject)
	{
		UsbDeviceList.Device d;
		if (!_Opened.TryGetValue(hObject, out d))
			return 0;
		// VersionNumber is never set here, unlike Windows HidD_GetAttributes, which reports the
		// device's version number.
		myHIDD_ATTRIBUTES.Size = Marshal.SizeOf(typeof(HIDD_ATTRIBUTES));
		myHIDD_ATTRIBUTES.VendorID = (ushort)d.VendorId;
		myHIDD_ATTRIBUTES.ProductID = (ushort)d.ProductId;
		return 1;
	}

	/// <summary>
	/// NumberBuffers is ignored here; on Windows HidD_SetNumInputBuffers sets how many input
	/// reports the driver queues.
	/// </summary>
	public int CT_HidD_SetNumInputBuffers(int hObject, int NumberBuffers)
	{
		return _Opened.ContainsKey(hObject) ? 1 : 0;
	}

	public int CT_HidD_GetPreparsedData(int hObject, ref int pPHIDP_PREPARSED_DATA)
	{
		if (!_Opened.ContainsKey(hObject))
			return 0;
		pPHIDP_PREPARSED_DATA = hObject;
		return 1;
	}

	/// <summary>
	/// Only the report lengths are filled in, and Usage and UsagePage keep their earlier values,
	/// unlike Windows HidP_GetCaps, which fills them from the device's report descriptor.
	/// </summary>
	public int CT_HidP_GetCaps(int pPreparsedData)
	{
		myHIDP_CAPS.InputReportByteLength = REPORT_LENGTH;
		myHIDP_CAPS.OutputReportByteLength = REPORT_LENGTH;
		myHIDP_CAPS.FeatureReportByteLength = REPORT_LENGTH;
		return _Opened.ContainsKey(pPreparsedData) ? 0x00110000 : 0;
	}

	/// <summary>
	/// Frees nothing and always succeeds, unlike Windows, where it releases the data
	/// HidD_GetPreparsedData allocated.
	/// </summary>
	public int CT_HidD_FreePreparsedData(int pPHIDP_PREPARSED_DATA)
	{
		return 1;
	}

	public int CT_HidD_SetFeature(int hObject, byte[] lpReportBuffer)
	{
		return _Opened.ContainsKey(hObject) ? 1 : 0;
	}

	public int CT_CloseHandle(int hObject)
	{
		if (hObject == HidHandle)
			HidHandle = -1;
		return Close(hObject);
	}

	public int CT_CloseReadHandle(int hObject)
	{
		if (hObject == ReadHandle)
			ReadHandle = -1;
		return Close(hObject);
	}

	/// <summary>Reads one whole report into lpBuffer, waiting up to timeout ms. Returns 1, or 0 on timeout.</summary>
	public int CT_ReadFile(byte[] lpBuffer, int nNumberOfBytesToRead, int timeout)
	{
		DateTime end = DateTime.Now.AddMilliseconds(timeout);
		while (_PendingCount < REPORT_LENGTH)
		{
			int wait = (int)Math.Max(0, (end - DateTime.Now).TotalMilliseconds);
			PollFd[] fds = { new PollFd { fd = ReadHandle, events = POLLIN } };
			if (poll(fds, 1, wait) <= 0)
				return 0;
			byte[] b = new byte[REPORT_LENGTH - _PendingCount];
			int n = (int)read(ReadHandle, b, (IntPtr)b.Length);
			if (n <= 0)
				return 0;
			Buffer.BlockCopy(b, 0, _Pending, _PendingCount, n);
			_PendingCount += n;
		}
		Buffer.BlockCopy(_Pending, 0, lpBuffer, 0, Math.Min(nNumberOfBytesToRead, REPORT_LENGTH));
		_PendingCount = 0;
		return 1;
	}

	public int CT_WriteFile(byte[] lpBuffer, int nNumberOfBytesToWrite)
	{
		int done = 0;
		while (done < nNumberOfBytesToWrite)
		{
			byte[] b = new byte[nNumberOfBytesToWrite - done];
			Buffer.BlockCopy(lpBuffer, done, b, 0, b.Length);
			int n = (int)write(HidHandle, b, (IntPtr)b.Length);
			if (n <= 0)
				return 0;
			done += n;
		}
		return 1;
	}

	private int Open(string path)
	{
		UsbDeviceList.Device dev = null;
		foreach (UsbDeviceList.Device d in UsbDeviceList.Devices("hid"))
			if (d.Path == path)
				dev = d;
		int fd = dev == null ? -1 : open(path, O_RDWR | O_NOCTTY);
		if (fd == -1)
			return -1;
		byte[] tio = new byte[256];
		if (tcgetattr(fd, tio) == 0)
		{
			cfmakeraw(tio);
			tcsetattr(fd, 0, tio);
		}
		_Opened[fd] = dev;
		return fd;
	}

	private int Close(int fd)
	{
		if (!_Opened.Remove(fd))
			return 0;
		return close(fd) == 0 ? 1 : 0;
	}

	private const int O_RDWR = 2;
	private const int O_NOCTTY = 0x100;
	private const short POLLIN = 1;

	[StructLayout(LayoutKind.Sequential)]
	private struct PollFd
	{
		public int fd;
		public short events;
		public short revents;
	}

	[DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
	[DllImport("libc", SetLastError = true)] private static extern int close(int fd);
	[DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
	[DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
	[DllImport("libc", SetLastError = true)] private static extern int poll([In, Out] PollFd[] fds, int nfds, int timeout);
	[DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
	[DllImport("libc")] private static extern int tcsetattr(int fd, int optional_actions, byte[] termios);
	[DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
}
