/*
 * Wraps a TCP socket as an IPhyStream, either connecting it with a time limit or taking one
 * already made. Receive and Send loop until all nCount bytes have moved, and socket failures
 * become NetworkException codes; a timed-out Receive returns null.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// A TCP connection as an IPhyStream.
	/// </summary>
	public class TCPStream : IPhyStream
	{
		private Socket _Socket;
		private PhyAddress _Dest;

		/// <summary>
		/// Connects to dest, waiting up to connectionTimeout ms (0 or less: no limit).
		/// </summary>
		public TCPStream(PhyAddress dest, int connectionTimeout)
		{
			_Dest = dest;
			_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// While connecting, the socket is listed in TcpClientOpened so
			// CloseAllPendingConnections can close it; the finally block removes it on every path.
			TcpClientOpened.Add(_Socket);
			try
			{
				IAsyncResult ar = _Socket.BeginConnect(dest.GetEndPoint(), null, null);
				if (!ar.AsyncWaitHandle.WaitOne(connectionTimeout > 0 ? connectionTimeout : Timeout.Infinite))
				{
					_Socket.Close();
					throw new NetworkException(NetworkException.CODES.PHY_TIMEOUT);
				}
				_Socket.EndConnect(ar);
			}
			catch (NetworkException)
			{
				// Rethrown as is so a timeout keeps PHY_TIMEOUT instead of becoming PHY_IO_ERROR.
				throw;
			}
			catch (Exception)
			{
				_Socket.Close();
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
			finally
			{
				TcpClientOpened.Remove(_Socket);
			}
		}

		public TCPStream(PhyAddress dest, Socket socket)
		{
			_Dest = dest;
			_Socket = socket;
		}

		public Socket GetSocket()
		{
			return _Socket;
		}

		public int BytesAvailable()
		{
			try
			{
				return _Socket.Available;
			}
			catch (Exception)
			{
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
		}

		public byte[] Receive(out PhyAddress sender, int nCount, int nTimeout)
		{
			sender = _Dest;
			byte[] buf = new byte[nCount];
			int got = 0;
			try
			{
				// 0 means no limit; the timeout applies to each Socket.Receive call, so a read in
				// several pieces can take longer than nTimeout in all.
				_Socket.ReceiveTimeout = nTimeout;
				while (got < nCount)
				{
					int n = _Socket.Receive(buf, got, nCount - got, SocketFlags.None);
					// Zero bytes means the peer closed the connection.
					if (n == 0)
						throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
					got += n;
				}
			}
			catch (SocketException e)
			{
				if (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.WouldBlock)
					return null;
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
			catch (ObjectDisposedException)
			{
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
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
				int sent = 0;
				while (sent < nCount)
				{
					// Send can take fewer bytes than asked, so the loop sends the rest from offset
					// sent.
					sent += _Socket.Send(Buffer, sent, nCount - sent, SocketFlags.None);
				}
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
	}
}
