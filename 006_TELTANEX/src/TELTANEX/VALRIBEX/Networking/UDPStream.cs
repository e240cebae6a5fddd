/*
 * Sends datagrams to one destination, a broadcast address too, and reads incoming datagrams as a
 * single byte stream. _Datagram and _Pos hold the unread rest of the last datagram, so one
 * datagram can serve several Receive calls and one call can span datagrams; _Sender is whoever
 * sent the datagram last read from. On Unix the constructor ties the socket to the adapter through
 * setsockopt.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// A UDP socket on one adapter as an IPhyStream: sends datagrams to dest (a broadcast address
	/// too) and reads the datagrams that come in as one byte stream.
	/// </summary>
	public class UDPStream : IPhyStream
	{
		private Socket _Socket;
		private IPEndPoint _Dest;
		/// <summary>
		/// Empty at start, so the first Receive waits for a datagram.
		/// </summary>
		private byte[] _Datagram = new byte[0];
		private int _Pos;
		private PhyAddress _Sender;

		public UDPStream(PhyAddress src, PhyAddress dest)
		{
			_Dest = dest.GetEndPoint();
			IPEndPoint local = src.GetEndPoint();
			try
			{
				_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				// Without Broadcast, SendTo a broadcast address is refused.
				_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
				_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				// Linux hands broadcasts only to sockets bound to the wildcard address: bind to it and
				// tie the socket to the adapter, which is what binding to its address does on Windows.
				if (Environment.OSVersion.Platform == PlatformID.Unix && BindToDevice(local.Address))
					local = new IPEndPoint(IPAddress.Any, local.Port);
				_Socket.Bind(local);
			}
			catch (Exception)
			{
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
		}

		public int BytesAvailable()
		{
			try
			{
				return (_Datagram.Length - _Pos) + _Socket.Available;
			}
			catch (Exception)
			{
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
		}

		public byte[] Receive(out PhyAddress sender, int nCount, int nTimeout)
		{
			byte[] buf = new byte[nCount];
			int got = 0;
			try
			{
				while (got < nCount)
				{
					if (_Pos == _Datagram.Length)
					{
						// Poll takes microseconds; with nothing to read in time the call returns
						// null.
						if (!_Socket.Poll(nTimeout * 1000, SelectMode.SelectRead))
						{
							sender = _Sender;
							return null;
						}
						// 65536 bytes hold any UDP datagram, so none is cut short.
						byte[] d = new byte[65536];
						EndPoint from = new IPEndPoint(IPAddress.Any, 0);
						int len = _Socket.ReceiveFrom(d, ref from);
						_Datagram = new byte[len];
						System.Buffer.BlockCopy(d, 0, _Datagram, 0, len);
						_Pos = 0;
						_Sender = new PhyAddress((IPEndPoint)from);
					}
					// E.g. a 20-byte datagram and Receive(8): 8 bytes, _Pos 8; Receive(16) then
					// takes the other 12 and waits for a new datagram for the last 4.
					int n = Math.Min(nCount - got, _Datagram.Length - _Pos);
					System.Buffer.BlockCopy(_Datagram, _Pos, buf, got, n);
					_Pos += n;
					got += n;
				}
			}
			catch (Exception)
			{
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
			sender = _Sender;
			return buf;
		}

		public byte[] Receive(int nCount, int nTimeout)
		{
			PhyAddress sender;
			return Receive(out sender, nCount, nTimeout);
		}

		public void Send(byte[] Buffer, int nCount, int nTimeout)
		{
			try
			{
				_Socket.SendTimeout = nTimeout;
				_Socket.SendTo(Buffer, 0, nCount, SocketFlags.None, _Dest);
			}
			catch (Exception)
			{
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
		}

		public void Close()
		{
			_Socket.Close();
		}

		/// <summary>
		/// Finds the adapter that owns address and ties the socket to it by name; false when no
		/// adapter has the address or setsockopt fails, and then the socket binds to the address
		/// itself.
		/// </summary>
		private bool BindToDevice(IPAddress address)
		{
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			{
				foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
				{
					if (ua.Address.Equals(address))
					{
						byte[] name = System.Text.Encoding.ASCII.GetBytes(ni.Name + "\0");
						return setsockopt((int)_Socket.Handle, SOL_SOCKET, SO_BINDTODEVICE, name, name.Length) == 0;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Values of the Linux socket headers.
		/// </summary>
		private const int SOL_SOCKET = 1;
		private const int SO_BINDTODEVICE = 25;

		[DllImport("libc")]
		private static extern int setsockopt(int socket, int level, int optionName, byte[] optionValue, int optionLength);
	}
}
