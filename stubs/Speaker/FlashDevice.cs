/*
 * The speaker stand-in (Speaker.cs) in flash mode: the telvero flash protocol as the flashers use it,
 * in the packets 001's telvero Network writes on the wire (telvero wire format, README): destination,
 * source, flags (0x01 guaranteed, 0x80 more packets of the message follow), count, up to 60 message
 * bytes. Messages are a 2-byte type and packed fields, little-endian. From a fixed station address it
 * sends NetworkIdentify every second while the host has the device open until a download starts, and in
 * answer to NetworkPing (never with -n). It answers SystemDoStartFlashDownload (erasing that memory
 * space), each SystemDoWriteFlash (echoing the block number, keeping the bytes at their addresses in
 * the memory space of the download) and SystemDoEndFlashDownload (the count of writes and the 16-bit
 * sum of their data bytes since the start).
 * Image file (-o), written at each end of a download: for each memory space and each run of
 * consecutive addresses, lines "<space> <address, 8 hex digits>: <up to 16 bytes as 2 hex digits,
 * space-separated>", in order of space and address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal class FlashDevice : Mode
{
	private const byte GUARANTEED = 0x01, MORE = 0x80;
	private const byte PING = 0x00, IDENTIFY = 0x02, DO_START = 0x15, DID_START = 0x16, DO_END = 0x17, DID_END = 0x18, DO_WRITE = 0x19, DID_WRITE = 0x24;
	private readonly byte _Station;
	private readonly bool _Identify;
	private readonly bool _Leave;
	private readonly string _ImageFile;
	private readonly SortedDictionary<long, byte> _Image = new SortedDictionary<long, byte>();
	private readonly List<byte> _In = new List<byte>();
	private readonly List<byte> _Message = new List<byte>();
	private bool _Started;
	private bool _Completed;
	private byte _Space;
	private short _Blocks;
	private short _Checksum;
	private byte _Host;
	private DateTime _NextIdentify = DateTime.MinValue;

	public FlashDevice(Device dev, byte station, bool identify, bool leave, string imageFile) : base(dev)
	{
		_Station = station;
		_Identify = identify;
		_Leave = leave;
		_ImageFile = imageFile;
	}

	/// <summary>Joins the packets of each message; the packet without MORE completes it.</summary>
	public override void Receive(byte[] data)
	{
		_In.AddRange(data);
		while (_In.Count >= 4 && _In.Count >= 4 + _In[3])
		{
			_Message.AddRange(_In.GetRange(4, _In[3]));
			byte src = _In[1], flags = _In[2];
			_In.RemoveRange(0, 4 + _In[3]);
			if ((flags & MORE) == 0)
			{
				byte[] m = _Message.ToArray();
				_Message.Clear();
				Handle(src, m);
			}
		}
	}

	/// <summary>While the host has the device closed, a new session waits; after a completed flash the mode is left.</summary>
	public override void Tick()
	{
		if (!Dev.HostOpen)
		{
			Left = _Completed && _Leave;
			_Started = false;
			_In.Clear();
			_Message.Clear();
		}
		else if (_Identify && !_Started && DateTime.Now >= _NextIdentify)
		{
			SendMessage(_Host, new byte[] { IDENTIFY, 0, 0, 0 });
			_NextIdentify = DateTime.Now.AddSeconds(1);
		}
	}

	/// <summary>One message from the host's station src.</summary>
	private void Handle(byte src, byte[] m)
	{
		short type = BitConverter.ToInt16(m, 0);
		_Host = src;
		if (type == PING && _Identify)
			SendMessage(src, new byte[] { IDENTIFY, 0, 0, 0 });
		else if (type == DO_START)
		{
			_Started = true;
			_Space = m[2];
			foreach (long a in new List<long>(_Image.Keys))
				if (a >> 32 == _Space)
					_Image.Remove(a);
			_Blocks = 0;
			_Checksum = 0;
			SendMessage(src, new byte[] { DID_START, 0, _Space });
		}
		else if (type == DO_WRITE)
		{
			long address = ((long)_Space << 32) + BitConverter.ToUInt32(m, 4);
			for (int i = 8; i < m.Length; i++)
			{
				_Image[address + i - 8] = m[i];
				_Checksum += m[i];
			}
			_Blocks++;
			SendMessage(src, new byte[] { DID_WRITE, 0, m[2], m[3] });
		}
		else if (type == DO_END)
		{
			List<byte> r = new List<byte>(new byte[] { DID_END, 0 });
			r.AddRange(BitConverter.GetBytes(_Checksum));
			r.AddRange(BitConverter.GetBytes(_Blocks));
			r.Add(_Space);
			if (_ImageFile != null)
				WriteImage();
			_Completed = true;
			SendMessage(src, r.ToArray());
		}
	}

	private void SendMessage(byte dest, byte[] m)
	{
		for (int p = 0; p < m.Length; p += 60)
		{
			int n = Math.Min(60, m.Length - p);
			byte[] packet = new byte[4 + n];
			packet[0] = dest;
			packet[1] = _Station;
			packet[2] = (byte)(GUARANTEED | (p + n < m.Length ? MORE : 0));
			packet[3] = (byte)n;
			Buffer.BlockCopy(m, p, packet, 4, n);
			Dev.Send(packet);
		}
	}

	private void WriteImage()
	{
		StringBuilder s = new StringBuilder();
		long next = -1;
		int onLine = 0;
		foreach (KeyValuePair<long, byte> b in _Image)
		{
			if (b.Key != next || onLine == 16)
			{
				s.AppendFormat(next < 0 ? "{0} {1:x8}:" : "\n{0} {1:x8}:", b.Key >> 32, b.Key & 0xFFFFFFFF);
				onLine = 0;
			}
			s.AppendFormat(" {0:x2}", b.Value);
			next = b.Key + 1;
			onLine++;
		}
		File.WriteAllText(_ImageFile, s.Length == 0 ? "" : s.Append('\n').ToString());
	}
}
