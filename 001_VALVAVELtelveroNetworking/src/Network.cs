using System;
using System.Collections;
using System.IO;
using System.Threading;
using TELTANEX.VALRIBEX.Networking;

namespace VALVAVEL.telvero.Networking
{
	/// <summary>
	/// Carries FRAMEs between the GUI connections and a USB device: Unicast over the USB HID link
	/// (USBPhy), UsbCdc over the USB CDC serial link (RS232Phy). On the link a frame travels as
	/// packets of at most 64 bytes, each: destination, source, flags (FLAG_GUARANTEED,
	/// FLAG_MORE when more packets of the frame follow), count, count bytes of the message;
	/// the receiver joins the packets back into one frame (see the README, "Wire formats").
	/// </summary>
	public class Network
	{
		public enum TransportProtocol { Unicast, UsbCdc }

		private const int PACKET_SIZE = 64;
		private const int HEADER_SIZE = 4;
		private const byte FLAG_GUARANTEED = 0x01;
		private const byte FLAG_MORE = 0x80;

		private class USBConnection
		{
			public TransportProtocol Protocol;
			public IPhy Phy;
			public IPhyStream Stream;
			public Thread Thread;
			public volatile bool Quit;
		}

		public class GUIConnection
		{
			private Network _Network;
			private Queue _Receive = new Queue();
			internal TransportProtocol Protocol;

			internal GUIConnection(Network network, TransportProtocol protocol)
			{
				_Network = network;
				Protocol = protocol;
			}

			public void SendFrame(FRAME Frame)
			{
				_Network.Send(Protocol, Frame);
			}

			/// <summary>
			/// The next frame received, or null when none waits.
			/// </summary>
			public FRAME ReceiveFrame()
			{
				lock (_Receive)
				{
					return _Receive.Count != 0 ? (FRAME)_Receive.Dequeue() : null;
				}
			}

			internal void Put(FRAME Frame)
			{
				lock (_Receive)
				{
					_Receive.Enqueue(Frame);
				}
			}
		}

		private ArrayList _Connections = new ArrayList();
		private ArrayList _GUIConnections = new ArrayList();

		/// <summary>
		/// Opens the USB device with these ids and starts reading frames from it.
		/// </summary>
		/// <returns>the connection number, or -1 when no such device is attached</returns>
		public int OpenUSBConnection(TransportProtocol protocol, int vendorId, int productId)
		{
			USBConnection c = new USBConnection();
			Hashtable settings = new Hashtable();
			c.Protocol = protocol;
			if (protocol == TransportProtocol.Unicast)
			{
				c.Phy = new USBPhy();
				settings.Add("VendorID", (uint)vendorId);
				settings.Add("ProductID", (uint)productId);
			}
			else
			{
				string port = UsbDeviceList.Find("cdc", (uint)vendorId, (uint)productId);
				if (port == null)
				{
					return -1;
				}
				c.Phy = new RS232Phy();
				settings.Add("RS232Port", port);
				settings.Add("RS232BaudRate", "9600");
			}
			try
			{
				c.Phy.Start(settings);
			}
			catch (NetworkException)
			{
				return -1;
			}
			c.Stream = c.Phy.getStream(null, null, 0, 0);
			c.Thread = new Thread(delegate() { ReceivePackets(c); });
			c.Thread.Name = "USBReceiveThread";
			c.Thread.IsBackground = true;
			c.Thread.Start();
			lock (_Connections)
			{
				return _Connections.Add(c);
			}
		}

		/// <summary>
		/// A connection that sends frames to, and receives the frames from, the USB device opened
		/// with the same protocol.
		/// </summary>
		public GUIConnection OpenGUIConnection(TransportProtocol protocol)
		{
			GUIConnection g = new GUIConnection(this, protocol);
			lock (_GUIConnections)
			{
				_GUIConnections.Add(g);
			}
			return g;
		}

		public void CloseAllConnections()
		{
			lock (_Connections)
			{
				foreach (USBConnection c in _Connections)
				{
					c.Quit = true;
					c.Thread.Join(1000);
					c.Phy.Stop();
				}
				_Connections.Clear();
			}
			lock (_GUIConnections)
			{
				_GUIConnections.Clear();
			}
		}

		private void Send(TransportProtocol protocol, FRAME Frame)
		{
			USBConnection c = null;
			lock (_Connections)
			{
				foreach (USBConnection u in _Connections)
				{
					if (u.Protocol == protocol)
					{
						c = u;
					}
				}
			}
			lock (c)
			{
				int p = 0;
				do
				{
					int n = Math.Min(Frame.Data.Length - p, PACKET_SIZE - HEADER_SIZE);
					byte[] packet = new byte[HEADER_SIZE + n];
					packet[0] = Frame.nDestination;
					packet[1] = Frame.nSource;
					packet[2] = (byte)((Frame.Delivery == FRAME.DELIVER.GUARANTEED ? FLAG_GUARANTEED : 0) | (p + n < Frame.Data.Length ? FLAG_MORE : 0));
					packet[3] = (byte)n;
					Array.Copy(Frame.Data, p, packet, HEADER_SIZE, n);
					c.Stream.Send(packet, packet.Length, 1000);
					p += n;
				} while (p < Frame.Data.Length);
			}
		}

		private void ReceivePackets(USBConnection c)
		{
			MemoryStream message = new MemoryStream();
			try
			{
				while (!c.Quit)
				{
					byte[] header = c.Stream.Receive(HEADER_SIZE, 100);
					if (header == null)
					{
						continue;
					}
					byte[] data = new byte[0];
					while (header[3] != 0 && (data = c.Stream.Receive(header[3], 100)) == null)
					{
						if (c.Quit)
						{
							return;
						}
					}
					message.Write(data, 0, data.Length);
					if ((header[2] & FLAG_MORE) == 0)
					{
						FRAME f = new FRAME();
						f.nDestination = header[0];
						f.nSource = header[1];
						f.Delivery = (header[2] & FLAG_GUARANTEED) != 0 ? FRAME.DELIVER.GUARANTEED : FRAME.DELIVER.NOT_GUARANTEED;
						f.Data = message.ToArray();
						f.nLength = (byte)f.Data.Length;
						message.SetLength(0);
						lock (_GUIConnections)
						{
							foreach (GUIConnection g in _GUIConnections)
							{
								if (g.Protocol == c.Protocol)
								{
									g.Put(f);
								}
							}
						}
					}
				}
			}
			catch (NetworkException)
			{
				// the link is gone; CloseAllConnections ends the connection
			}
		}
	}
}
