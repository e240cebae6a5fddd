using System.Collections;
using System.Net.Sockets;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// The TCP connections still being opened. A protocol that stops closes them, so no connect
	/// outlives it.
	/// </summary>
	public class TcpClientOpened
	{
		private static ArrayList _Pending = new ArrayList();

		internal static void Add(Socket s)
		{
			lock (_Pending)
			{
				_Pending.Add(s);
			}
		}

		internal static void Remove(Socket s)
		{
			lock (_Pending)
			{
				_Pending.Remove(s);
			}
		}

		public static void CloseAllPendingConnections()
		{
			lock (_Pending)
			{
				foreach (Socket s in _Pending)
				{
					s.Close();
				}
				_Pending.Clear();
			}
		}
	}
}
