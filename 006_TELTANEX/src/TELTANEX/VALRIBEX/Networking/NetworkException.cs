/*
 * Carries a numeric network error code in an exception whose message is only the code's enum name.
 * Codes are grouped by layer in blocks of one hundred: physical link 1100s, transport 1200s,
 * network API 1300s and USB 1400.
 */
namespace TELTANEX.VALRIBEX.Networking
{
	using System;

	public class NetworkException : Exception
	{
		public enum CODES
		{
			PHY_ERROR_BASE				= 1100,
			PHY_GENERAL_ERROR			= 1101,
			PHY_UNINITIALIZED			= 1102,
			PHY_HANDLE_ERROR			= 1103,
			PHY_IO_ERROR				= 1104,
			PHY_TIMEOUT					= 1105,
			PHY_UNSUPPORTED				= 1106,
			PHY_ALREADY_IN_USE			= 1107,

			TRANSPORT_ERROR_BASE		= 1200,
			TRANSPORT_GENERAL_ERROR		= 1201,
			TRANSPORT_HANDLE_ERROR		= 1202,
			TRANSPORT_INSUFFICIENT_MEMORY = 1203,
			TRANSPORT_QUEUE_ERROR		= 1204,

			NETWORK_API_INSUFFICIENT_MEMORY	= 1300,
			NETWORK_API_INVALID_SOURCE		= 1301,

			NETWORK_USB_DEVICENOTFOUND		= 1400,
			}

		private CODES _Code;

		/// <summary>
		/// Internal, so only this assembly can raise it, and no message or inner exception reaches
		/// the base class.
		/// </summary>
		internal NetworkException(CODES code)
		{
			_Code = code;
		}

		public CODES Code
		{
			get { return _Code; }
		}

		public override string Message
		{
			get
			{
				// For example, PHY_TIMEOUT gives "PHY_TIMEOUT Was thrown".
				string msg = Code.ToString()+" Was thrown";

				return msg;
			}
		}
	}
}
