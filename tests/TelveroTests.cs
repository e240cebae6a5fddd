/*
 * Runs telvero messaging between a host and a speaker over two pseudo-terminals bridged like a
 * cable, with a temporary device list pointing the USB lookups at their slave paths. One test
 * sends each typed message one way or the other and reads the raised event back through a blocking
 * queue, then writes raw 256-byte frames from the speaker's connection. Another checks the -1
 * result with no device list, and the last checks the trace window's rows.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VALVAVEL.telvero.Networking;
using Xunit;

public class TelveroTests
{
	/// <summary>
	/// A host telveroMessaging (USB HID 12f0/0400, Unicast) and a speaker one (USB CDC 1210/0400,
	/// UsbCdc), each on its own Network, on two ptys joined like a cable.
	/// </summary>
	private static void Link(Action<telveroMessaging, telveroMessaging> test)
	{
		Pty a = new Pty(), b = new Pty();
		ManualResetEvent stop = new ManualResetEvent(false);
		Thread bridge = Pty.Bridge(a, b, true, stop);
		string list = Path.GetTempFileName();
		// Each line gives vendor id, product id, kind and path, so the HID host ids and the CDC
		// speaker ids used below open the matching pty.
		File.WriteAllText(list, "12f0 0400 hid " + a.SlavePath + "\n1210 0400 cdc " + b.SlavePath + "\n");
		Environment.SetEnvironmentVariable("TELTANEX_USB_DEVICES", list);
		Network host = new Network(), speaker = new Network();
		try
		{
			Assert.NotEqual(-1, host.OpenUSBConnection(Network.TransportProtocol.Unicast, 0x12F0, 0x400));
			Assert.NotEqual(-1, speaker.OpenUSBConnection(Network.TransportProtocol.UsbCdc, 0x1210, 0x400));
			telveroMessaging h = new telveroMessaging(host.OpenGUIConnection(Network.TransportProtocol.Unicast));
			telveroMessaging s = new telveroMessaging(speaker.OpenGUIConnection(Network.TransportProtocol.UsbCdc));
			h.Start();
			s.Start();
			try
			{
				test(h, s);
			}
			finally
			{
				// Messaging is stopped before its Networks close their connections in the outer
				// finally.
				h.Stop();
				s.Stop();
			}
		}
		finally
		{
			host.CloseAllConnections();
			speaker.CloseAllConnections();
			// The bridge is told to stop and is joined before the ptys it uses are disposed. The
			// variable is then cleared so later tests see no device list.
			stop.Set();
			bridge.Join();
			a.Dispose();
			b.Dispose();
			Environment.SetEnvironmentVariable("TELTANEX_USB_DEVICES", null);
			File.Delete(list);
		}
	}

	private static string Next(BlockingCollection<string> got)
	{
		string s;
		// Waits up to 5 seconds and yields "nothing" on timeout, so a missing event shows as a
		// readable assert mismatch instead of an exception.
		return got.TryTake(out s, 5000) ? s : "nothing";
	}

	[Fact]
	public void MessagesCrossTheUsbLinkAndRaiseTheirEvents()
	{
		Link((h, s) =>
		{
			BlockingCollection<string> got = new BlockingCollection<string>();
			s.ReceiveSystemDoStartFlashDownload += (space, d, src, g) => got.Add("start " + space + " " + d + " " + src + " " + g);
			s.ReceiveSystemDoWriteFlash += (addr, block, n, bytes, d, src, g) => got.Add("write " + addr.ToString("X") + " " + block + " " + n + " " + bytes.Sum(x => x) + " " + bytes.Length);
			s.ReceiveSystemDoEndFlashDownload += (d, src, g) => got.Add("end " + d + " " + src);
			s.ReceiveProgramReplyName += (prog, name, d, src, g) => got.Add("name " + prog + " " + name + " " + d + " " + src + " " + g);
			s.ReceiveConfigWriteFXData += (cfx, fx, ic, oc, ifx, ofx, pos, n, p, d, src, g) => got.Add("fx " + cfx + " " + pos + " " + n + " " + string.Join(",", p));
			h.ReceiveNetworkIdentify += (type, d, src, g) => got.Add("identify " + type + " " + d + " " + src);
			h.ReceiveSystemDidWriteFlash += (block, d, src, g) => got.Add("did write " + block);
			h.ReceiveSystemDidEndFlashDownload += (chk, n, space, d, src, g) => got.Add("did end " + chk + " " + n + " " + space);

			// Each step sends one message and reads exactly one line, so the queue stays in step
			// with the sends.
			s.SendNetworkIdentify(5, 0, 1);
			Assert.Equal("identify 5 0 1", Next(got));
			h.SendSystemDoStartFlashDownload(2, 1);
			Assert.Equal("start 2 1 0 True", Next(got));
			byte[] data = Enumerable.Range(0, 127).Select(i => (byte)i).ToArray();
			h.SendSystemDoWriteFlash(0x12345, 3, 127, data, 1);
			// The 127 bytes 0 to 126 sum to 126 × 127 / 2 = 8001, so this line checks that the
			// whole payload arrived; the address prints in hex.
			Assert.Equal("write 12345 3 127 8001 127", Next(got));
			s.SendSystemDidWriteFlash(3, 0, 1);
			Assert.Equal("did write 3", Next(got));
			h.SendSystemDoEndFlashDownload(1);
			Assert.Equal("end 1 0", Next(got));
			s.SendSystemDidEndFlashDownload(-2, 4, 2, 0, 1);
			Assert.Equal("did end -2 4 2", Next(got));
			h.SendProgramReplyName(7, "Venue", 1, 9, false);
			Assert.Equal("name 7 Venue 1 9 False", Next(got));
			h.SendConfigWriteFXData(1, 2, 3, 4, 5, 6, 7, 3, new short[] { -1, 300, 5 }, 1);
			Assert.Equal("fx 1 7 3 -1,300,5", Next(got));
			// z0[7] is the last byte of zone, 8, and z3 is a fresh zeroed array, so the expected
			// line is config 4 5 8 0.
			s.ReceiveSysconReplyConfig += (box, cfg, z0, z1, z2, z3, d, src, g) => got.Add("config " + box + " " + cfg + " " + z0[7] + " " + z3[0]);
			s.ReceiveUtilityReply += (bytes, d, src, g) => got.Add("utility " + string.Join(",", bytes));
			byte[] zone = { 1, 2, 3, 4, 5, 6, 7, 8 };
			h.SendSysconReplyConfig(4, 5, zone, zone, zone, new byte[8], 1);
			Assert.Equal("config 4 5 8 0", Next(got));
			h.SendUtilityReply(new byte[] { 9, 8, 7 }, 1);
			Assert.Equal("utility 9,8,7", Next(got));

			// 256 bytes, the most a frame holds, from the device: every value and byte arrives
			h.ReceiveDebugReplyDSPMemory += (chip, mem, addr, n, values, d, src, g) => got.Add("dsp " + n + " " + values.Length + " " + values[61]);
			h.ReceiveUtilityReply += (bytes, d, src, g) => got.Add("long utility " + bytes.Length + " " + bytes[253]);
			// The speaker's private connection is read by reflection so raw frames can be written
			// without the typed senders.
			Network.GUIConnection device = (Network.GUIConnection)typeof(telveroMessaging).GetField("_GUIConnection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
			byte[] dsp = new byte[256];
			dsp[0] = 0x32;
			// 62 values are expected, the last one equal to 61, the value placed in byte 252.
			dsp[252] = 61;
			device.SendFrame(new FRAME { nDestination = 0, nSource = 1, Data = dsp });
			Assert.Equal("dsp 62 62 61", Next(got));
			byte[] utility = new byte[256];
			utility[0] = 0xC1;
			utility[255] = 99;
			// The reply carries 254 bytes, so the frame's last byte, 99, lands at index 253.
			device.SendFrame(new FRAME { nDestination = 0, nSource = 1, Data = utility });
			Assert.Equal("long utility 254 99", Next(got));
		});
	}

	[Fact]
	public void OpenUSBConnectionWithoutTheDeviceReturnsMinusOne()
	{
		// With no device list set, neither the HID nor the CDC lookup finds a device, and both
		// return -1.
		Environment.SetEnvironmentVariable("TELTANEX_USB_DEVICES", null);
		Network n = new Network();
		Assert.Equal(-1, n.OpenUSBConnection(Network.TransportProtocol.Unicast, 0x12F0, 0x400));
		Assert.Equal(-1, n.OpenUSBConnection(Network.TransportProtocol.UsbCdc, 0x1210, 0x400));
	}

	[Fact]
	public void TraceWindowListsSentAndReceivedMessages()
	{
		Link((h, s) =>
		{
			// The speaker answers a start request with the matching did-start reply, swapping
			// source and destination, so the trace gets one sent row and one received row.
			s.ReceiveSystemDoStartFlashDownload += (space, d, src, g) => s.SendSystemDidStartFlashDownload(space, src, d);
			h.NetworkTrace = true;
			Form trace = (Form)typeof(telveroMessaging).GetField("_TraceForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(h);
			ListView list = (ListView)trace.Controls[0];
			h.SendSystemDoStartFlashDownload(0, 1);
			// Pumps the message loop so the form can process updates, until both rows appear or 5
			// seconds pass.
			for (DateTime end = DateTime.Now.AddSeconds(5); list.Items.Count < 2 && DateTime.Now < end; Thread.Sleep(10))
				Application.DoEvents();
			Assert.Equal(new[] { "SEND MSG_SYSTEM_DO_START_FLASH_DOWNLOAD 0 1", "RECEIVE MSG_SYSTEM_DID_START_FLASH_DOWNLOAD 1 0" },
				list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text + " " + i.SubItems[3].Text + " " + i.SubItems[4].Text));
			// Column 2, which holds the message name, must be wide enough for a long message name
			// in the list's font.
			Assert.True(TextRenderer.MeasureText("MSG_CONFIG_REQUEST_CURRENT_OUTPUT_NAMES", list.Font).Width <= list.Columns[2].Width);
			h.NetworkTrace = false;
			// Switching tracing off disposes the trace form.
			Assert.True(trace.IsDisposed);
		});
	}
}
