using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.Npro
{
	/// <summary>
	/// A state variable of a T-Series object: its value type, and the input type
	/// the factory product table gives the parameter.
	/// </summary>
	public class StateVariableTS : StateVariable
	{
		private byte _InputType;

		public StateVariableTS(object parent, eSvValueTypes type) : base(parent)
		{
			_DataType = (byte)type;
		}

		public byte InputType
		{
			get { return _InputType; }
			set { _InputType = value; }
		}

		/// <summary>
		/// The largest selection of this parameter: the device reports it per input type
		/// over telvero (ParamReplyMaxSelect); here the full 8-bit range.
		/// </summary>
		public byte MaxSelect
		{
			get { return byte.MaxValue; }
		}
	}
}
