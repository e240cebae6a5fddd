/*
 * Exception tied to a StateVariable, whose Message adds that variable's runtime type name, in
 * parentheses, after the supplied text.
 */
using System;

namespace TELTANEX.VALRIBEX.Storage
{
	#region exceptions

	//Basic Exception structure
	public class svException : Exception
	{
		public string Type;
		public string _Message;
		public StateVariable sv;

		public svException(StateVariable Sv,string message)
		{
			// A null Sv throws here, at GetType.
			Type=Sv.GetType().ToString();
			_Message=message;
			sv=Sv;
		}

		public override string Message
		{
			get
			{
				string msg = _Message + " (" + this.Type + ")";
				return msg;
			}
		}
	}
	#endregion
}
