/*
 * Gives ushort ids to the attributes of IQ network objects; a second enum reuses two of these ids.
 */
namespace TELTANEX.VALRIBEX.Storage
{
	// attribute ids of objects and the NodeManager on the IQ network
	public enum eSvObjectAttrib : ushort
	{
		oaName = 1,
		oaFlags = 2,
		oaSerialNumber = 3,
		oaSoftwareVersion = 4,
		oaDeveloperAccessRights = 5,
		oaHopCount = 6,
		oaVenueTableSize = 7,
		oaUserNameA = 8,
		oaUserNameB = 9,
		oaUserNameC = 10,
		oaUserNameD = 11,
		oaUserPasswordA = 12,
		oaUserPasswordB = 13,
		oaUserPasswordC = 14,
		oaUserPasswordD = 15,
		oaAdminPassword = 17,
		oaDevFuncPermsA = 18,
		oaDevFuncPermsB = 19,
		oaDevFuncPermsC = 20,
		oaDevFuncPermsD = 21,
		oaConfigState = 22
	}

	/// <summary>
	/// Members take their values from eSvObjectAttrib, so vA_VD_NAME is 1 and vA_VD_FLAGS is 2, and
	/// they follow any change there.
	/// </summary>
	public enum eVDAttributes : ushort
	{
		vA_VD_NAME = eSvObjectAttrib.oaName,
		vA_VD_FLAGS = eSvObjectAttrib.oaFlags
	}
}
