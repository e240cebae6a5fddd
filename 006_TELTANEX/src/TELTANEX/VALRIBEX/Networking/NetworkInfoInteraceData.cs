/*
 * Carries a maximum message size, a network ID byte and optional per-network info. It serialises
 * them by hand as 4 bytes, then 1 byte, then whatever the info writes, with the size left
 * untwiddled. On reading, the ID byte taken from the buffer decides which INetInfo type is created
 * to read the rest.
 */
using System;
using System.Linq;

namespace TELTANEX.VALRIBEX.Networking
{
    public class NetworkInfoInteraceData : M_IQMESSAGE
    {
        public UInt32 MaxMessageSize;
        public byte NetworkID;
        public INetInfo NetInfo;

        public NetworkInfoInteraceData()
        {
            MaxMessageSize = 0;
            NetworkID = 0;
            NetInfo = null;
        }
        public NetworkInfoInteraceData( UInt32 MaxMessageSizeIn, byte NetworkIDIn, INetInfo NetInfoIn )
        {
            MaxMessageSize = MaxMessageSizeIn;
            NetworkID = NetworkIDIn;
            NetInfo = NetInfoIn;
        }
        public override int SizeOf()
        {
            // With NetInfo null this is exactly 5, matching the bytes ToByteArray writes.
            return 5 + ( NetInfo != null ? NetInfo.SizeOf() : 0 ); // the five comes from 4 bytes for MaxMessageSize and 1 byte for NetworkID
        }
        public override byte[] ToByteArray()
        {
            byte[] tempArray = new byte[SizeOf()];
            int c = 0;

            ToByteArray( tempArray, MaxMessageSize, ref c );
            ToByteArray( tempArray, NetworkID, ref c );
            if ( NetInfo != null ) NetInfo.ToByteArray( tempArray, ref c );

            return tempArray;
        }

        /// <summary>
        /// Writes the same fields as ToByteArray but into a caller's buffer at c, so this object
        /// can be embedded in a larger message.
        /// </summary>
        public void ToByteArray( byte[] array, ref int c )
        {
            ToByteArray( array, MaxMessageSize, ref c );
            ToByteArray( array, NetworkID, ref c );
            if ( NetInfo != null ) NetInfo.ToByteArray( array, ref c );
        }

        public override void Twiddle()
        {
            // NetworkID is a single byte, so only the size and the info need twiddling.
            Twiddle( ref MaxMessageSize );
            if ( NetInfo != null ) NetInfo.Twiddle();
        }
        public void FromByteArray( byte[] array, ref int c )
        {
            FromByteArray( array, ref MaxMessageSize, ref c );
            FromByteArray( array, ref NetworkID, ref c );
            // For RS485, NO_NETWORK_INFO or any unknown ID, the method returns without touching
            // NetInfo, so an earlier value stays and c stops after the five fixed bytes.
            switch ( (NETWORK_ID)NetworkID )
            {
                case NETWORK_ID.TCPIP:
                    NetInfo = new TCPIPNetworkInfo();
                break;
                case NETWORK_ID.RS232:
                    NetInfo = new RS232NetInfo();
                    break;
                case NETWORK_ID.USB:
                    NetInfo = new USBNetInfo();
                    break;
                case NETWORK_ID.RS485:
                case NETWORK_ID.NO_NETWORK_INFO:
                    return;
                default:
                    return;
            }
            NetInfo.FromByteArray( array, ref c );
        }
    }
}
