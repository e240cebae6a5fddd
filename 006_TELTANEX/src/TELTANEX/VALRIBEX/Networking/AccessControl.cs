using System;

namespace TELTANEX.VALRIBEX.AccessControl
{
	/// <summary>Device functions a user role may be granted; a device keeps one set per role A..D.</summary>
	[Flags]
	public enum eNmPermissions : uint
	{
		Edit        = 0x01,
		Recall      = 0x02,
		Store       = 0x04,
		EditAddress = 0x08,
		EditName    = 0x10,
		Disable     = 0x20
	}

	/// <summary>
	/// The access role (0..3 for A..D) the user works in. A state variable's access rights byte holds two
	/// bits per role: bit 2*role allows reading, bit 2*role+1 allows writing.
	/// </summary>
	public class AccessControlInfo
	{
		private int _Role;

		public AccessControlInfo(int role)
		{
			_Role = role;
		}

		public static bool CheckForEmptyPassword(byte[] password)
		{
			if (password != null)
				foreach (byte b in password)
					if (b != 0)
						return false;
			return true;
		}

		public static bool isEnmPermissionsSet(eNmPermissions permissions, eNmPermissions permission)
		{
			return (permissions & permission) == permission;
		}

		public bool IsDisabled(ushort nodeAddress, eNmPermissions[] permissions)
		{
			return isEnmPermissionsSet(permissions[_Role], eNmPermissions.Disable);
		}

		public bool IsDoable(ushort nodeAddress, eNmPermissions desired, eNmPermissions[] permissions)
		{
			return isEnmPermissionsSet(permissions[_Role], desired);
		}

		public bool IsReadable(ushort nodeAddress, byte accessRights)
		{
			return (accessRights & (1 << (2 * _Role))) != 0;
		}

		public bool IsWritable(ushort nodeAddress, byte accessRights)
		{
			return (accessRights & (2 << (2 * _Role))) != 0;
		}
	}

	public class AccessControlDeviceFunctionInfo
	{
		public string name;
		public bool isAccessRole1;
		public bool isAccessRole2;
		public bool isAccessRole3;
		public bool isAccessRole4;
		public eNmPermissions tag;

		public AccessControlDeviceFunctionInfo(string name, bool role1, bool role2, bool role3, bool role4, eNmPermissions tag)
		{
			this.name = name;
			isAccessRole1 = role1;
			isAccessRole2 = role2;
			isAccessRole3 = role3;
			isAccessRole4 = role4;
			this.tag = tag;
		}
	}
}

namespace AccessControl
{
}

namespace TELTANEX.VALRIBEX.Utility
{
}
