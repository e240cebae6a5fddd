/*
 * An in-process protocol for the user interface with no physical link behind it: starting and
 * stopping always succeed, and it passes its inherited inbound and outbound queues to each GUI
 * connection it creates. Its network info, network type, payload limit and node identifier are
 * fixed answers that ignore the node address.
 */
namespace TELTANEX.VALRIBEX.Networking
{
	using System.Collections;

	internal class GUIProtocol : Protocol
	{
		public static uint MAX_PAYLOAD = 500000;

		public GUIProtocol() : base()
		{
		}


		public override bool Start(Hashtable startupParams)
		{
			return true;
		}

		public override bool Stop()
		{
			return true;
		}

		/// <summary>
		/// Every connection built here gets references to the same two queue objects, not new
		/// queues.
		/// </summary>
		public Network.GUIConnection CreateGUIConnection( ArrayList ci )
		{
			return new Network.GUIConnection( _InboundQ, _OutboundQ, ci );
		}

		public override INetInfo GetNetInfo(ushort nodeAddr)
		{
			return new GUINetInfo();
		}

		public override NETWORK_ID GetNetworkType()
		{
			return NETWORK_ID.NO_NETWORK_INFO;
		}

		public override uint GetMaxPayload(ushort nodeAddress)
		{
			return MAX_PAYLOAD;
		}

		/// <summary>
		/// Callers get null, so no node identifier exists for this protocol.
		/// </summary>
		public override GUID_BLOCK_TYPE GetGuidForNode(ushort nodeAddress)
		{
			return null;
		}


		public override void SetDeviceNoOffline(bool enabled)
		{
		}



		protected class GUINetInfo : INetInfo
		{
			public GUINetInfo() : base()
			{
			}


			public ushort netType
			{
				get
				{
					return TELTANEX.VALRIBEX.Networking.Network.NET_TYPE_GUI;
				}
			}

			public static ushort Size
			{
				get
				{
					// Two bytes, the width of the single netType value.
					return sizeof( ushort );
				}
			}

			public ushort SizeOf()
			{
				return Size;
			}

			public void Twiddle()
			{
			}

			public void FromByteArray(byte[] array, ref int c)
			{
			}

			public byte[] ToByteArray()
			{
				return null;
			}

			public void ToByteArray(byte[] array, ref int c)
			{
			}
		}
	}
}
