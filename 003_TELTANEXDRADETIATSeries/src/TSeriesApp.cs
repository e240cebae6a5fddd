using System;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;

namespace TELTANEX.DRADETIA.TSeries
{
	/// <summary>
	/// The check after a flash: finds the speaker on the IQ network over its USB cable and reports,
	/// once and on the form's thread, whether its NodeManager gave its software version in time.
	/// </summary>
	public class TSeriesApp
	{
		#region Constants

		public const uint USB_VENDOR_ID = 0x1210;
		public const uint USB_PRODUCT_ID = 0x0400;
		public const ushort PC_NODE_ADDRESS = 0xFF00;
		private const int TIMEOUT = 15000;

		#endregion

		#region Events

		public delegate void UpdateCompleteHandler (bool success);
		public event UpdateCompleteHandler UpdateComplete;

		#endregion

		#region Private data

		private Form _Caller;
		private Network _Network;
		private TSMessaging _Messaging;
		private TSeriesNode _Speaker;
		private Timer _Timer = new Timer ();
		private bool _Done;

		#endregion

		public TSeriesApp (Form caller)
		{
			_Caller = caller;
			_Timer.Interval = TIMEOUT;
			_Timer.Tick += delegate { Finish (false); };
		}

		#region Public Methods

		public void ConnectNetwork ()
		{
			_Network = new Network ();
			try
			{
				_Network.OpenUSBConnection (USB_VENDOR_ID, USB_PRODUCT_ID, PC_NODE_ADDRESS);
			}
			catch (NetworkException)
			{
				Finish (false);
				return;
			}
			_Messaging = new TSMessaging (_Caller, _Network.OpenGUIConnection (new IQNetAddress (PC_NODE_ADDRESS)), null);
			_Messaging.ReceiveDisco += new IQMessaging.ReceiveDiscoHandler (ReceiveDisco);
			_Messaging.ReceiveDiscoInfo += new IQMessaging.ReceiveDiscoHandler (ReceiveDisco);
			_Timer.Start ();
			_Messaging.Start ();
		}

		/// <summary>
		/// Closes the network; raises UpdateComplete(false) first when notify is set and no result came yet.
		/// </summary>
		public void DisconnectNetwork (bool notify)
		{
			if (notify)
				Finish (false);
			_Done = true;
			_Timer.Stop ();
			if (_Speaker != null)
				_Speaker.Dispose ();
			if (_Messaging != null)
				_Messaging.Stop ();
			if (_Network != null)
				_Network.CloseAllConnections ();
			_Speaker = null;
			_Messaging = null;
			_Network = null;
		}

		public void Close ()
		{
			DisconnectNetwork (false);
			_Timer.Dispose ();
		}

		#endregion

		#region Private Methods

		private void ReceiveDisco (ushort Node, byte Cost, GUID_BLOCK_TYPE Guid, uint MaxMessageSize, byte NetworkID, IQNetAddress Dest, IQNetAddress Src, ushort Flags, INetInfo netInfo)
		{
			if (_Done || Node == PC_NODE_ADDRESS || (_Speaker != null && Node != _Speaker.Address))
				return;
			if (_Speaker == null)
			{
				_Speaker = new TSeriesNode (Node, true, _Messaging);
				// subscribed after the node's own handler, which stores the version in its NodeManager
				_Messaging.ReceiveGetAttributesInfo += new IQMessaging.ReceiveGetAttributesInfoHandler (ReceiveGetAttributesInfo);
			}
			_Speaker.NodeManager.SendGetSoftwareVersion ();
		}

		private void ReceiveGetAttributesInfo (ATTRIB_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			if (!_Done && _Speaker != null && _Speaker.NodeManager.SoftwareVersion != "")
				Finish (true);
		}

		private void Finish (bool success)
		{
			if (_Done)
				return;
			_Done = true;
			_Timer.Stop ();
			if (UpdateComplete != null)
				UpdateComplete (success);
		}

		#endregion
	}
}
