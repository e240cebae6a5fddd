/*
 * Drives one serial port: Start opens it from the startup settings, both getStream overloads hand
 * back this same object, and the stream methods read and write the port directly. Receive keeps
 * bytes in _ReadQueue until nCount of them have arrived, so a read that times out leaves them for
 * the next call.
 */
using System;
using System.Collections;
using System.IO.Ports;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// A serial port (8 data bits, no parity, one stop bit, no flow control) as phy and stream.
	/// Start settings: "RS232Port" (port name or device path) and "RS232BaudRate" (string).
	/// </summary>
	internal class RS232Phy : IPhy, IPhyStream
	{
		private SerialPort _Port;
		private Queue _ReadQueue = new Queue();

		public RS232Phy() { }

		#region Implements IPhy
		public void Start(Hashtable startupParams)
		{
			SerialPty.Enable();
			// The SerialPort constructor and int.Parse run before the try, so their exceptions
			// pass on unchanged; only a failed Open becomes PHY_HANDLE_ERROR.
			_Port = new SerialPort((string)startupParams["RS232Port"], int.Parse((string)startupParams["RS232BaudRate"]), Parity.None, 8, StopBits.One);
			_Port.Handshake = Handshake.None;
			try
			{
				_Port.Open();
			}
			catch (Exception)
			{
				throw new NetworkException(NetworkException.CODES.PHY_HANDLE_ERROR);
			}
		}

		public void Stop()
		{
			if (_Port != null && _Port.IsOpen)
			{
				_Port.Close();
			}
		}

		public bool isActive()
		{
			return _Port != null && _Port.IsOpen;
		}

		public IPhyStream getStream(PhyAddress src, PhyAddress dest, int flags, int connectionTimeout)
		{
			// Addresses, flags and timeout are not used: every caller shares the one port.
			return this;
		}

		public IPhyStream getStream(PhyAddress src, PhyAddress dest, int flags, object protocolPrimative)
		{
			return this;
		}
		#endregion

		#region Implements IPhyStream
		public int BytesAvailable()
		{
			try
			{
				return _ReadQueue.Count + _Port.BytesToRead;
			}
			catch (Exception)
			{
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
		}

		public byte[] Receive(out PhyAddress sender, int nCount, int nTimeout)
		{
			DateTime timeout = DateTime.Now.AddMilliseconds(nTimeout);
			sender = new PhyAddress(_Port.PortName, 0);

			// Bytes read before a timeout stay queued for the next call.
			while (_ReadQueue.Count < nCount)
			{
				// The wait is recomputed each pass so all reads fit in nTimeout; e.g. nCount 10,
				// nTimeout 500: a first Read that gets 4 bytes after 100 ms leaves a second Read
				// for 6 bytes with about 400 ms.
				int wait = (int)(timeout - DateTime.Now).TotalMilliseconds;
				if (wait <= 0)
				{
					return null;
				}
				byte[] temp = new byte[nCount - _ReadQueue.Count];
				int n;
				try
				{
					_Port.ReadTimeout = wait;
					n = _Port.Read(temp, 0, temp.Length);
				}
				catch (TimeoutException)
				{
					return null;
				}
				catch (Exception)
				{
					throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
				}
				for (int i = 0; i < n; i++)
				{
					_ReadQueue.Enqueue(temp[i]);
				}
			}

			byte[] retVal = new byte[nCount];
			for (int i = 0; i < nCount; i++)
			{
				retVal[i] = (byte)_ReadQueue.Dequeue();
			}
			return retVal;
		}

		public byte[] Receive(int nCount, int nTimeout)
		{
			PhyAddress junk;
			return Receive(out junk, nCount, nTimeout);
		}

		public void Send(byte[] Buffer, int nCount, int nTimeout)
		{
			try
			{
				_Port.WriteTimeout = nTimeout;
				_Port.Write(Buffer, 0, nCount);
			}
			catch (Exception)
			{
				throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
			}
		}

		/// <summary>
		/// The port stays open; only Stop closes it.
		/// </summary>
		public void Close() {}
		#endregion
	}
}
