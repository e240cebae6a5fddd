using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TELTANEX.DRADETIA.Npro;
using TELTANEX.VALRIBEX.Networking;
using GUIConnection = TELTANEX.VALRIBEX.Networking.Network.GUIConnection;
using TELTANEX.VALRIBEX.AccessControl;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.TSeries
{
	#region ObjectTS Class

	/// <summary>
	/// Create an enhanced object, specific to TS Series implementations;
	/// It encapsulates the idea of making user-defined input and output channels.
	/// </summary>
	public class ObjectTS : TELTANEX.VALRIBEX.Storage.Object
	{
		#region Private data

		private byte _InChan;
		private byte _OutChan;
		private byte _InObj;
		private byte _OutObj;
		private byte _Position;

		#endregion

		#region Constructor(s)

		/// <summary>
		/// Initialize a new instance of the Object class.
		/// </summary>
		/// <param name="classid">the NPRO id for this type of object</param>
		/// <param name="address">the location of the object within the target DSP</param>
		/// <param name="parent">the owner of this object</param>
		public ObjectTS (ushort classid, uint address, object parent):
			base (classid, address, parent)
		{
			// Create the associated state variable collection
			CreateStateVariables ();

			// Set the common name
			Name = InternalName ();
		}

		#endregion

		#region Public Properties

		public byte InChan
		{
			get{ return _InChan;}
			set{ _InChan = value;}
		}
		public byte OutChan
		{
			get{ return _OutChan;}
			set{ _OutChan = value;}
		}
		public byte InObj
		{
			get{ return _InObj;}
			set{ _InObj = value;}
		}
		public byte OutObj
		{
			get{ return _OutObj;}
			set{ _OutObj = value;}
		}
		public byte Position
		{
			get{ return _Position;}
			set{ _Position = value;}
		}

		#endregion

		#region Private fields

		/// <summary>
		/// Count the number fact params present within an object
		/// </summary>
		private short InternalParamCount
		{
			get
			{
				// If the class id is unknown, return no parameters
				if (ClassID >= FACT_PO_INDEXS.Length)
					return -1;
				// If there are no parameters, return
				int idx = FACT_PO_INDEXS[ClassID];
				if (idx == -1)
					return 0;
				// Return the number of params
				return FACT_PO_TBL[idx];
			}
		}

		/// <summary>
		/// This method fills the StateVariable collection of this object, according
		/// to strings in the factory product parameter table
		/// </summary>
		private void CreateStateVariables ()
		{
			// No state variables, yet
			StateVariables.Clear ();

			// Iterate through the parameter entries, adding state variables
			for (ushort i = 0; i < InternalParamCount; i++)
			{
				// Create the state variable		
				StateVariableTS sv = new StateVariableTS (this, TELTANEX.VALRIBEX.Networking.eSvValueTypes.sv8);

				// Set attributes
				sv.ID = i;
				sv.InputType = (byte) GetStateVariableType (i);	// Assert input type from FPT
				sv.Name = GetStateVariableName (i);					// Assert name from FPT
				sv.Min = (byte) 0;									// Assert minimum for this type
				sv.Max = sv.MaxSelect;								// Assert maximum for this type

				// Add the state variable to the collection
				StateVariables.Add (sv);
			}
		}
		public string InternalName ()
		{
			// If the classid is out of bounds, exit
			if (ClassID >= PO_NAME_IND.Length)
				return "";
			// Find the index to the string
			int idx = PO_NAME_IND [ClassID];
			// If the index is invalid, exit
			if (idx == 0xffff)
				return "";
			// Otherwise, get the string and return it
			string s = "";
			while (PO_NAME_STR [idx] != 0)
				s = s + PO_NAME_STR [idx++];
			return s;
		}
		public byte InternalNumIns ()
		{
			// If out of bounds, return default value
			if (ClassID >= PO_IN_OUT_TBL.Length)
				return 15;
			// Otherwise obtain and return from table
			byte v = PO_IN_OUT_TBL [ClassID];
			return (byte)(v >> 4);			
		}
		public byte InternalNumOuts ()
		{
			// If out of bounds, return default value
			if (ClassID >= PO_IN_OUT_TBL.Length)
				return 15;
			// Otherwise obtain and return from table
			byte v = PO_IN_OUT_TBL [ClassID];
			return (byte)(v & 0x0f);			
		}
		private int GetStateVariableType (ushort nParam)
		{
			// If out of bounds, return -1
			if (ClassID >= FACT_PO_INDEXS.Length)
				return -1;
			// Find the index to the parameter table entry
			int fpi = FACT_PO_INDEXS [ClassID];
			// If there were no parameter entries, abort
			if (fpi == -1)
				return -1;
			// Advance to the first type entry
			fpi += 1;
			// Get the indexed parameter type and return it
			return FACT_PO_TBL [fpi + nParam];
		}

		/// <summary>
		/// This method retrieves the name of a state variable from the table of 
		/// possible values provided by the Factory Product file
		/// </summary>
		/// <param name="nParam">Parameter come from object</param>
		/// <returns>string</returns>
		private string GetStateVariableName (ushort nParam)
		{
			// If out of bounds, return default value
			if (ClassID >= FACT_PO_INDEXS.Length)
				return "";
			// Find the index to the parameter table entry
			int fpi = FACT_PO_INDEXS [ClassID];
			// If there were no parameter entries, abort
			if (fpi == -1)
				return "";
			// Otherwise get the count, and skip the types
			short v = FACT_PO_TBL [fpi++];
			fpi += v;
			// Skip past the types (2 bytes worth each)
			fpi += (v * 2);
			// Cycle through to the indexed parameter
			string s = "";
			for (short i = 0; i <= nParam; i++)
			{
				short count = FACT_PO_TBL [fpi++];		// Get count
				// Skip past the min, max, increment
				fpi += (count * 3);
				// Copy the (potential) string, skipping past its terminator
				do
				{
					if ((i == nParam) && (FACT_PO_TBL [fpi] != 0x00))
						s = s + (char) FACT_PO_TBL [fpi];
				} while (FACT_PO_TBL [fpi++] != 0x00);
			}

			// If we got here, return the description as found
			return s;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Exchange a SetStateVariable message with the specified QNET destination
		/// </summary>
		public bool SendSetStateVariables (ushort addr)
		{
			// If we are not online, exit
			if (!Node.Online)
				return false;
			// Create a barrel of SV_DATA_VALs
			SV_DATA_VAL [] svs = new SV_DATA_VAL [StateVariables.Count];
			// Iterate through
			int count = 0;
			foreach (StateVariable sv in StateVariables.Collection)
				svs [count++] = new SV_DATA_VAL (sv.ID, sv.DataType, sv.Value);
			// Perform the transaction and return RC
			return this.Messaging.SendMultiSvSet (svs,
				new IQNetAddress (addr, VirtualDevice.Index, Address),
				new IQNetAddress (Messaging.MyNode, VirtualDevice.Index, Address));
		}
		public bool SendSetStateVariables (ushort addr, ushort [] ids)
		{
			// If we are not online, exit
			if (!Node.Online)
				return false;
			int count = 0;
			// Create a barrel of SV_DATA_VALs
			SV_DATA_VAL [] svs = new SV_DATA_VAL [ids.Length];
			// Iterate through
			foreach (ushort id in ids)
			{
				StateVariable sv = StateVariables [id];
				svs [count++] = new SV_DATA_VAL (sv.ID, sv.DataType, sv.Value);
			}
			// Perform the transaction and return RC
			return this.Messaging.SendMultiSvSet (svs,
				new IQNetAddress (addr, VirtualDevice.Index, Address),
				new IQNetAddress (Messaging.MyNode, VirtualDevice.Index, Address));
		}
		#endregion

		#region Factory Product Definitions
		private static int[] FACT_PO_INDEXS = 
			new int[]{
				0,		// 000 - INPUT MIXER
				224,	// 001 - RMC PRE PEQ
				596,	// 002 - 1x2 XOVER
				1033,	// 003 - POST PEQ
				1296,	// 004 - ST LIMITER
				1368,	// 005 - MONO DLY 2 MS
				1388,	// 006 - PEQ
				1432,	// 007 - PEQ
				1571,	// 008 - PEQ
				1610,	// 009 - OUTPUT CONTROL
				1739,	// 010 - Sub Filter
				1958,	// 011 - UTILITY
				2260	// 012 - LFE Filter
			};

		// Factory product table
		private static byte[] FACT_PO_TBL = 
			new byte[]{
				14, 22, 9, 48, 49, 59, 60, 61, 62, 61, 62, 65, 64, 66, 66, 0, 28, 0, 54, 0, 70, 0, 83, 0, 97, 0, 105, 0, 122, 0, 134, 0, 147, 0, 160, 0, 174, 0, 183, 0, 193, 0, 201,
				4, 2, 0, 32, 2, 0, 33, 2, 0, 34, 2, 0, 35, 73, 110, 112, 117, 116, 32, 83, 101, 108, 101, 99, 116, 0, 1, 2, 0, 36, 73, 110, 112, 117, 116, 32, 76, 101, 118, 101, 108, 0,
				1, 2, 1, 0, 82, 77, 67, 32, 84, 114, 105, 109, 0, 1, 2, 1, 1, 85, 115, 101, 114, 32, 84, 114, 105, 109, 0, 1, 1, 0, 1, 68, 105, 109, 0,
				1, 1, 0, 0, 66, 77, 47, 76, 70, 69, 32, 73, 110, 112, 117, 116, 0, 1, 1, 0, 7, 66, 77, 32, 77, 117, 116, 101, 0, 1, 1, 0, 6, 66, 77, 32, 76, 101, 118, 101, 108, 0,
				1, 1, 0, 9, 76, 70, 69, 32, 77, 117, 116, 101, 0, 1, 1, 0, 8, 76, 70, 69, 32, 76, 101, 118, 101, 108, 0, 0, 76, 70, 69, 32, 43, 49, 48, 0,
				0, 83, 117, 98, 32, 84, 114, 105, 109, 0, 1, 1, 0, 0, 67, 104, 65, 0, 1, 1, 0, 0, 67, 104, 66, 0,
				21, 6, 8, 11, 39, 17, 38, 29, 17, 30, 29, 17, 30, 29, 17, 30, 29, 17, 30, 29, 17, 30, 0, 42, 0, 53, 0, 73, 0, 75, 0, 106, 0, 115, 0, 120, 0, 151, 0, 160, 0, 166,
				0, 197, 0, 206, 0, 212, 0, 243, 0, 252, 1, 2, 1, 33, 1, 42, 1, 48, 1, 79, 1, 88, 2, 2, 1, 38, 2, 1, 39, 80, 69, 81, 0,
				6, 1, 0, 4, 1, 0, 7, 1, 0, 10, 1, 0, 13, 1, 0, 16, 1, 0, 19, 0, 0,
				0, 9, 1, 0, 1, 1, 0, 4, 1, 0, 5, 2, 1, 2, 2, 1, 3, 2, 1, 4, 2, 1, 5, 2, 1, 6, 2, 1, 7, 70, 49, 0, 2, 1, 0, 1, 1, 0, 3, 71, 0, 1, 1, 0, 3, 0,
				9, 1, 0, 1, 1, 0, 7, 1, 0, 8, 2, 1, 8, 2, 1, 9, 2, 1, 10, 2, 1, 11, 2, 1, 12, 2, 1, 13, 70, 50, 0, 2, 1, 0, 1, 1, 0, 6, 71, 0, 1, 1, 0, 6, 81, 0,
				9, 1, 0, 1, 1, 0, 10, 1, 0, 11, 2, 1, 14, 2, 1, 15, 2, 1, 16, 2, 1, 17, 2, 1, 18, 2, 1, 19, 70, 51, 0, 2, 1, 0, 1, 1, 0, 9, 71, 0, 1, 1, 0, 9, 81, 0,
				9, 1, 0, 1, 1, 0, 13, 1, 0, 14, 2, 1, 20, 2, 1, 21, 2, 1, 22, 2, 1, 23, 2, 1, 24, 2, 1, 25, 70, 52, 0, 2, 1, 0, 1, 1, 0, 12, 71, 0, 1, 1, 0, 12, 81, 0,
				9, 1, 0, 1, 1, 0, 16, 1, 0, 17, 2, 1, 26, 2, 1, 27, 2, 1, 28, 2, 1, 29, 2, 1, 30, 2, 1, 31, 70, 53, 0, 2, 1, 0, 1, 1, 0, 15, 71, 0, 1, 1, 0, 15, 81, 0,
				9, 1, 0, 1, 1, 0, 19, 1, 0, 20, 2, 1, 32, 2, 1, 33, 2, 1, 34, 2, 1, 35, 2, 1, 36, 2, 1, 37, 70, 54, 0, 2, 1, 0, 1, 1, 0, 18, 71, 0, 1, 1, 0, 18, 81, 0,
				10, 13, 31, 14, 32, 15, 13, 31, 14, 32, 15, 0, 20, 0, 113, 0, 123, 0, 204, 0, 214, 0, 223, 1, 60, 1, 70, 1, 151, 1, 161,
				29, 1, 0, 1, 2, 1, 157, 2, 1, 158, 2, 1, 159, 2, 1, 160, 2, 1, 161, 2, 1, 162, 2, 1, 163, 2, 1, 164, 2, 1, 165, 2, 1, 166, 2, 1, 167, 2, 1, 168, 2, 1, 169, 2, 1, 170,
				2, 1, 185, 2, 1, 186, 2, 1, 187, 2, 1, 188, 2, 1, 189, 2, 1, 190, 2, 1, 191, 2, 1, 192, 2, 1, 193, 2, 1, 194, 2, 1, 195, 2, 1, 196, 2, 1, 197, 2, 1, 198, 76, 80, 70, 99, 0,
				1, 1, 0, 0, 83, 108, 111, 112, 101, 0,
				25, 1, 0, 3, 2, 1, 107, 2, 1, 108, 2, 1, 109, 2, 1, 110, 2, 1, 111, 2, 1, 112, 2, 1, 113, 2, 1, 114, 2, 1, 115, 2, 1, 116, 2, 1, 117, 2, 1, 118, 2, 1, 119, 2, 1, 120,
				2, 1, 121, 2, 1, 122, 2, 1, 123, 2, 1, 124, 2, 1, 125, 2, 1, 126, 2, 1, 127, 2, 1, 128, 2, 1, 129, 2, 1, 130, 72, 80, 70, 99, 0,
				1, 1, 0, 2, 83, 108, 111, 112, 101, 0, 1, 2, 1, 131, 71, 97, 105, 110, 0,
				29, 1, 0, 6, 2, 1, 171, 2, 1, 172, 2, 1, 173, 2, 1, 174, 2, 1, 175, 2, 1, 176, 2, 1, 177, 2, 1, 178, 2, 1, 179, 2, 1, 180, 2, 1, 181, 2, 1, 182, 2, 1, 183, 2, 1, 184,
				2, 1, 199, 2, 1, 200, 2, 1, 201, 2, 1, 202, 2, 1, 203, 2, 1, 204, 2, 1, 205, 2, 1, 206, 2, 1, 207, 2, 1, 208, 2, 1, 209, 2, 1, 210, 2, 1, 211, 2, 1, 212, 76, 80, 70, 99, 0,
				1, 1, 0, 5, 83, 108, 111, 112, 101, 0,
				25, 1, 0, 8, 2, 1, 132, 2, 1, 133, 2, 1, 134, 2, 1, 135, 2, 1, 136, 2, 1, 137, 2, 1, 138, 2, 1, 139, 2, 1, 140, 2, 1, 141, 2, 1, 142, 2, 1, 143, 2, 1, 144, 2, 1, 145,
				2, 1, 146, 2, 1, 147, 2, 1, 148, 2, 1, 149, 2, 1, 150, 2, 1, 151, 2, 1, 152, 2, 1, 153, 2, 1, 154, 2, 1, 155, 72, 80, 70, 99, 0,
				1, 1, 0, 7, 83, 108, 111, 112, 101, 0, 1, 2, 1, 156, 71, 97, 105, 110, 0,
				15, 6, 8, 11, 16, 17, 10, 29, 17, 30, 29, 17, 30, 18, 17, 10, 0, 30, 0, 35, 0, 49, 0, 57, 0, 91, 0, 100, 0, 106, 0, 137, 0, 146, 0, 152, 0, 183, 0, 192, 0, 198, 0, 232, 0, 241,
				0, 80, 69, 81, 0, 4, 1, 0, 4, 1, 0, 7, 1, 0, 10, 1, 0, 13, 0, 2, 1, 0, 3, 1, 0, 12, 0,
				10, 1, 0, 1, 1, 0, 2, 1, 0, 4, 1, 0, 5, 2, 1, 213, 2, 1, 214, 2, 1, 215, 2, 1, 216, 2, 1, 217, 2, 1, 218, 70, 49, 0, 2, 1, 0, 1, 1, 0, 3, 71, 0, 1, 1, 0, 3, 81, 0,
				9, 1, 0, 1, 1, 0, 7, 1, 0, 8, 2, 1, 219, 2, 1, 220, 2, 1, 221, 2, 1, 222, 2, 1, 223, 2, 1, 224, 70, 50, 0, 2, 1, 0, 1, 1, 0, 6, 71, 0, 1, 1, 0, 6, 81, 0,
				9, 1, 0, 1, 1, 0, 10, 1, 0, 11, 2, 1, 225, 2, 1, 226, 2, 1, 227, 2, 1, 228, 2, 1, 229, 2, 1, 230, 70, 51, 0, 2, 1, 0, 1, 1, 0, 9, 71, 0, 1, 1, 0, 9, 81, 0,
				10, 1, 0, 1, 1, 0, 2, 1, 0, 13, 1, 0, 14, 2, 1, 231, 2, 1, 232, 2, 1, 233, 2, 1, 234, 2, 1, 235, 2, 1, 236, 70, 52, 0, 2, 1, 0, 1, 1, 0, 12, 71, 0, 1, 1, 0, 12, 81, 0,
				3, 0, 3, 19, 0, 6, 0, 17, 0, 48, 2, 1, 0, 1, 1, 0, 2, 76, 73, 77, 0,
				7, 1, 0, 0, 2, 2, 36, 2, 2, 37, 2, 2, 38, 2, 2, 39, 2, 2, 40, 2, 2, 41, 79, 118, 101, 114, 69, 97, 115, 121, 0,
				3, 1, 0, 0, 2, 2, 42, 2, 2, 35, 84, 104, 114, 101, 115, 104, 111, 108, 100, 0,
				2, 36, 4, 0, 4, 0, 12, 2, 1, 0, 1, 2, 2, 96, 0, 1, 1, 0, 1, 0,
				4, 7, 37, 35, 4, 0, 8, 0, 18, 0, 29, 0, 34, 1, 1, 0, 1, 68, 101, 108, 97, 121, 0, 3, 1, 0, 0, 1, 0, 2, 1, 0, 3, 0, 1, 1, 0, 1, 0, 1, 1, 0, 1, 0,
				9, 6, 8, 11, 50, 57, 38, 51, 58, 38, 0, 18, 0, 29, 0, 37, 0, 39, 0, 70, 0, 79, 0, 84, 0, 115, 0, 124,
				2, 2, 1, 52, 2, 1, 53, 80, 69, 81, 0, 2, 1, 0, 4, 1, 0, 7, 0, 0,
				0, 9, 1, 0, 1, 1, 0, 4, 1, 0, 5, 2, 1, 40, 2, 1, 41, 2, 1, 42, 2, 1, 43, 2, 1, 44, 2, 1, 45, 70, 49, 0, 2, 1, 0, 1, 1, 0, 3, 71, 0, 1, 1, 0, 3, 0,
				9, 1, 0, 1, 1, 0, 7, 1, 0, 8, 2, 1, 46, 2, 1, 47, 2, 1, 48, 2, 1, 49, 2, 1, 50, 2, 1, 51, 70, 57, 0, 2, 1, 0, 1, 1, 0, 6, 71, 0, 1, 1, 0, 6, 0,
				3, 7, 20, 4, 0, 6, 0, 22, 0, 30, 3, 1, 0, 1, 2, 2, 98, 2, 2, 99, 68, 101, 108, 97, 121, 0, 2, 1, 0, 1, 2, 2, 97, 0, 1, 1, 0, 1, 0,
				7, 23, 28, 15, 42, 46, 17, 10, 0, 14, 0, 27, 0, 48, 0, 66, 0, 78, 0, 109, 0, 115,
				2, 1, 0, 1, 2, 2, 9, 77, 117, 116, 101, 32, 0, 2, 1, 0, 0, 2, 2, 10, 80, 111, 108, 97, 114, 105, 116, 121, 32, 70, 108, 105, 112, 0,
				2, 1, 0, 0, 2, 2, 11, 76, 101, 118, 101, 108, 32, 84, 114, 105, 109, 0, 1, 1, 0, 4, 69, 81, 32, 84, 121, 112, 101, 0,
				9, 1, 0, 3, 1, 0, 5, 1, 0, 6, 2, 2, 12, 2, 2, 13, 2, 2, 14, 2, 2, 15, 2, 2, 16, 2, 2, 17, 70, 67, 0, 1, 1, 0, 4, 71, 0, 1, 1, 0, 4, 81, 0,
				4, 47, 43, 44, 45, 0, 8, 0, 19, 0, 38, 0, 204, 1, 2, 0, 1, 69, 110, 97, 98, 108, 101, 0, 2, 1, 0, 2, 2, 0, 1, 70, 105, 108, 116, 101, 114, 32, 84, 121, 112, 101, 0,
				54, 1, 0, 1, 1, 0, 3, 2, 1, 55, 2, 1, 56, 2, 1, 57, 2, 1, 58, 2, 1, 59, 2, 1, 60, 2, 1, 61, 2, 1, 62, 2, 1, 63, 2, 1, 64, 2, 1, 65, 2, 1, 66, 2, 1, 67, 2, 1, 68,
				2, 1, 69, 2, 1, 70, 2, 1, 71, 2, 1, 72, 2, 1, 73, 2, 1, 74, 2, 1, 75, 2, 1, 76, 2, 1, 77, 2, 1, 78, 2, 1, 79, 2, 1, 80, 2, 1, 81, 2, 1, 82, 2, 1, 83, 2, 1, 84,
				2, 1, 85, 2, 1, 86, 2, 1, 87, 2, 1, 88, 2, 1, 89, 2, 1, 90, 2, 1, 91, 2, 1, 92, 2, 1, 93, 2, 1, 94, 2, 1, 95, 2, 1, 96, 2, 1, 97, 2, 1, 98, 2, 1, 99, 2, 1, 100,
				2, 1, 101, 2, 1, 102, 2, 1, 103, 2, 1, 104, 2, 1, 105, 2, 1, 106, 70, 99, 0, 1, 1, 0, 2, 83, 108, 111, 112, 101, 0,
				18, 52, 53, 53, 53, 53, 53, 53, 53, 53, 53, 53, 54, 55, 56, 67, 67, 68, 69, 0, 36, 0, 83, 0, 94, 0, 105, 0, 116, 0, 127, 0, 138, 0, 149, 0, 160, 0, 171, 0, 182,
				0, 194, 0, 206, 0, 217, 0, 225, 0, 238, 0, 251, 1, 9,
				11, 1, 0, 1, 1, 0, 2, 1, 0, 3, 1, 0, 4, 1, 0, 5, 1, 0, 6, 1, 0, 7, 1, 0, 8, 1, 0, 9, 1, 0, 10, 2, 0, 37, 83, 112, 101, 97, 107, 101, 114, 32, 109, 117, 116, 101, 0,
				1, 1, 0, 0, 115, 111, 108, 111, 32, 49, 0, 1, 1, 0, 0, 115, 111, 108, 111, 32, 50, 0, 1, 1, 0, 0, 115, 111, 108, 111, 32, 51, 0,
				1, 1, 0, 0, 115, 111, 108, 111, 32, 52, 0, 1, 1, 0, 0, 115, 111, 108, 111, 32, 53, 0, 1, 1, 0, 0, 115, 111, 108, 111, 32, 54, 0,
				1, 1, 0, 0, 115, 111, 108, 111, 32, 55, 0, 1, 1, 0, 0, 115, 111, 108, 111, 32, 56, 0, 1, 1, 0, 0, 115, 111, 108, 111, 32, 57, 0,
				1, 1, 0, 0, 115, 111, 108, 111, 32, 49, 48, 0,
				0, 66, 114, 105, 103, 104, 116, 110, 101, 115, 115, 0, 0, 82, 77, 67, 32, 83, 116, 97, 116, 101, 0, 0, 80, 114, 101, 115, 101, 116, 0,
				0, 83, 117, 98, 49, 32, 83, 116, 97, 116, 117, 115, 0, 0, 83, 117, 98, 50, 32, 83, 116, 97, 116, 117, 115, 0,
				0, 83, 112, 101, 97, 107, 101, 114, 32, 116, 121, 112, 101, 0, 0, 115, 111, 102, 116, 119, 97, 114, 101, 32, 86, 101, 114, 115, 105, 111, 110, 0,
				4, 47, 43, 63, 45, 0, 8, 0, 16, 0, 32, 0, 42, 0, 69, 110, 97, 98, 108, 101, 0, 1, 1, 0, 2, 70, 105, 108, 116, 101, 114, 32, 84, 121, 112, 101, 0,
				2, 1, 0, 1, 1, 0, 3, 70, 99, 0, 1, 1, 0, 2, 83, 108, 111, 112, 101, 0
				};
		private static int[] PO_NAME_IND = new int[]{
					   0, 12, 24, 34, 43, 54, 68, 81, 94, 102, 117, 128, 136
				   };
		private static char [] PO_NAME_STR = new char[]
				   {
					   'I','N','P','U','T',' ','M','I','X','E','R',/*"INPUT MIXER"*/	  
					   '\0','R','M','C',' ','P','R','E',' ','P','E','Q',/* "RMC PRE PEQ"*/
					   '\0','1','x','2',' ','X','O','V','E','R',/* "1x2 XOVER"*/
					   '\0','P','O','S','T',' ','P','E','Q',/* "POST PEQ" */		   
					   '\0','S','T',' ','L','I','M','I','T','E','R',/*"ST LIMITER"*/
					   '\0','M','O','N','O',' ','D','L','Y',' ','2',' ','M','S',/*"MONO DLY 2 MS*/	  
					   '\0','M','O','N','O',' ','D','L','Y',' ','0',' ','S',/*"MONO DLY 0 S*/  
					   '\0','U','S','E','R',' ','P','R','E',' ','P','E','Q',/*"USER PRE PEQ"*/   
					   '\0','P','R','E',' ','D','L','Y',/* "PRE DLY"*/	
					   '\0','O','U','T','P','U','T',' ','C','O','N','T','R','O','L',/*"OUTPUT CONTROL"*/   
					   '\0','S','u','b',' ','F','i','l','t','e','r',/*"Sub Filter"*/
					   '\0','U','T','I','L','I','T','Y',/*"UTILITY"*/ 
					   '\0','L','F','E',' ','F','i','l','t','e','r',/*"LFE Filter"*/
					   '\0'
				   };
		// High nibble is the number of inputs, low nibble the number of outputs
		private static byte[] PO_IN_OUT_TBL = new byte[]
				   {
					   1, 17, 18, 17, 34, 17, 17, 17, 17, 17, 17, 0, 17, 0
				   };
		#endregion
	}
	#endregion

	#region QNET Messaging Extension for TSeries

	/// <summary>
	/// Define a class that will exchange messages for TS Series products.  This
	/// class inherits from IQMessaging, and includes all of those base methods.
	/// </summary>
	public class TSMessaging : IQMessaging
	{
		#region Public Enums

		/// <summary>
		/// Define the possible values for RMCButtonPress Messages.
		/// </summary>
		public enum RMCBUTTONPRESS_VALS : int
		{
			PROG_LAND = 0,
			RMC_CAL_BUTTON = 39
		};
		/// <summary>
		/// Define the possible states an RMC can be in.
		/// </summary>
		public enum RMC_STATES : int
		{
			RMC_NEEDS_CAL_STATE				= 0,
			RMC_PREPARE_STATE				= 1,
			RMC_RECORD_DELAY_STATE			= 2,	
			RMC_RECORD_EQ_STATE				= 3,
			RMC_MASTER_PLAY_DELAY_STATE		= 4,
			RMC_MASTER_RECORD_DELAY_STATE	= 5,
			RMC_MASTER_PLAY_EQ_STATE		= 6,
			RMC_MASTER_RECORD_EQ_STATE		= 7,
			RMC_MASTER_SYSTEM_ALIGN_STATE	= 8,
			RMC_MASTER_SEND_RESULTS_STATE	= 9,	
			RMC_SLAVE_PLAY_SWEEP_STATE		= 10,
			RMC_LOAD_SLAVE_STATE			= 11,
			RMC_EXIT_ERROR_STATE			= 12,
			RMC_TIMEOUT_STATE				= 13,
			RMC_ERROR_STATE					= 14,
			RMC_DONE						= 15,	
			RMC_WAIT						= 16,
			RMC_NUM_STATES
			
		};
		#endregion Public Enums
		#region Message Structures

		/// <summary>
		/// Define a structure to use for RMCButtonPress messages.
		/// </summary>
		[StructLayout (LayoutKind.Sequential, Pack=1)] internal class M_IQDATA_RMCBUTTONPRESS
			: M_IQMESSAGE
		{
			public byte key_pressed;
			public byte prev_state;

			public override int SizeOf ()
			{
				return 2;
			}
			public override void Twiddle ()
			{
			}
			public override byte[] ToByteArray ()
			{
				byte [] nBuf = new byte [SizeOf ()];
				int idx = 0;
				base.ToByteArray (nBuf, key_pressed, ref idx);
				base.ToByteArray (nBuf, prev_state, ref idx);
				return nBuf;
			}
			public override void FromByteArray (byte [] array)
			{
				int idx = 0;
				base.FromByteArray (array, ref key_pressed, ref idx);
				base.FromByteArray (array, ref prev_state, ref idx);
			}
			public override string ToString ()
			{
				string str = "";
				str += "key_pressed = " + key_pressed.ToString () + "\r\n";
				str += "prev_state = " + prev_state.ToString () + "\r\n";
				return str;
			}
		}
		[StructLayout (LayoutKind.Sequential, Pack=1)] internal class M_IQDATA_RMCSTATE
			: M_IQMESSAGE
		{
			public byte rmc_state;

			public override int SizeOf ()
			{
				return 1;
			}
			public override void Twiddle ()
			{
			}
			public override byte[] ToByteArray ()
			{
				byte [] nBuf = new byte [SizeOf ()];
				int idx = 0;
				base.ToByteArray (nBuf, rmc_state, ref idx);
				return nBuf;
			}
			public override void FromByteArray (byte [] array)
			{
				int idx = 0;
				base.FromByteArray (array, ref rmc_state, ref idx);
			}
			public override string ToString ()
			{
				string str = "";
				str += "rmc_state = " + rmc_state.ToString () + "\r\n";
				return str;
			}
		}
		#endregion Message Structures
		/// <summary>
		/// Initializes an instance of the TS messaging object.
		/// </summary>
		/// <param name="caller">the calling form</param>
		/// <param name="gc">the Connected GUI client</param>
		/// <param name="aci">the QNET Access Control</param>
		public TSMessaging (System.Windows.Forms.Form caller, GUIConnection gc, AccessControlInfo aci) : base (caller, gc, aci)
		{
		}
		#region Internal Methods

		/// <summary>
		/// Public routine to return name of message
		/// </summary>
		protected override string MessageName (ushort msg)
		{
			switch (msg)
			{
				case 0x900C:
					return "TSMSG_RMCBUTTONPRESS";
				case 0x900D:
					return "TSMSG_METER";
				case 0x900E:
					return "TSMSG_RMCSTATE";
				default:
					return base.MessageName (msg);
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Send an RMCButton press.
		/// </summary>
		/// <param name="key">the key that was pressed</param>
		/// <param name="prev_state">the state before the key press</param>
		/// <param name="Dest">the message recipient</param>
		/// <param name="Src">the message sender</param>
		/// <param name="Flags">the message flags</param>
		public bool SendRMCButtonPressed (byte key, byte prev_state, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = IQMessaging.CreateFrame ((ushort) 0x900C, Dest, Src, Flags);

			M_IQDATA_RMCBUTTONPRESS message = new M_IQDATA_RMCBUTTONPRESS ();
			message.key_pressed = key;			//		(byte) 39 or Land Thru button 0
			message.prev_state = prev_state;
			return SendFrame (frame, message);
		}
		/// <summary>
		/// Send an RMC State Message.
		/// </summary>
		/// <param name="state">the state to set</param>
		/// <param name="Dest">the message recipient</param>
		/// <param name="Src">the message sender</param>
		/// <param name="Flags">the message flags</param>
		public bool SendRMCState (byte state, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
		{
			IQFRAME frame = IQMessaging.CreateFrame ((ushort) 0x900E, Dest, Src, Flags);

			M_IQDATA_RMCSTATE message = new M_IQDATA_RMCSTATE ();
			message.rmc_state = state;

			return base.SendFrame (frame, message);
		}
		/// <summary>
		/// Determines whether or not the Info flag is present
		/// </summary>
		public bool isInfo (ushort flag)
		{
			return base.IsINFO (flag);
		}
		#endregion
	}
	#endregion
}
