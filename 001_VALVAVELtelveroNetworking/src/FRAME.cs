namespace VALVAVEL.telvero.Networking
{
	/// <summary>
	/// One telvero message with its addresses, as it passes between telveroMessaging and a
	/// Network.GUIConnection; Data holds the bytes of the message, nLength their count up to 255.
	/// </summary>
	public class FRAME
	{
		public enum DELIVER { GUARANTEED, NOT_GUARANTEED }

		public byte nDestination;
		public byte nSource;
		public byte nLength;
		public DELIVER Delivery;
		public byte[] Data;
	}
}
