using System.Net;
using System.Net.Sockets;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// Address of one end of a stream: a host name or IP address and a port.
	/// </summary>
	public class PhyAddress
	{
		private string _Address;
		private int _Port;

		public PhyAddress(string address, int port)
		{
			_Address = address;
			_Port = port;
		}

		public PhyAddress(IPAddress address, int port) : this(address.ToString(), port)
		{
		}

		public PhyAddress(IPEndPoint endPoint) : this(endPoint.Address, endPoint.Port)
		{
		}

		public string Address
		{
			get { return _Address; }
		}

		public int Port
		{
			get { return _Port; }
		}

		/// <summary>
		/// The IPv4 end point, looking the host name up when it is not an address.
		/// </summary>
		internal IPEndPoint GetEndPoint()
		{
			IPAddress ip;
			if (!IPAddress.TryParse(_Address, out ip))
			{
				foreach (IPAddress a in Dns.GetHostAddresses(_Address))
				{
					if (a.AddressFamily == AddressFamily.InterNetwork)
					{
						ip = a;
						break;
					}
				}
			}
			return new IPEndPoint(ip, _Port);
		}

		public override string ToString()
		{
			return _Address + ":" + _Port;
		}
	}
}
