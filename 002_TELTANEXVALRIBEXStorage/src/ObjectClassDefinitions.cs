/*
 * Defines the change codes and sync modes used by node and object change notification.
 */
using System;


namespace TELTANEX.VALRIBEX.Storage
{
    #region Enumerations

    /// <summary>
    /// Manager change codes run from 400 upward, clear of eObjectChangeType's 1 to 4, and the
    /// shorter names are aliases for the same values.
    /// </summary>
    public enum eNodeManagerChangeType : ulong
    {
        AccessRightsNames = 400,
        AccessRightsFunctions = 401,
        AccessRightsPasswords = 402,
        ConfigState = 403,
        SaveableState = 404,
        Configuration = 405,
        Names = AccessRightsNames,
        Functions = AccessRightsFunctions,
        Passwords = AccessRightsPasswords,
        edCfgStatus = ConfigState
    }

    public enum eObjectChangeType : ulong
    {
        Name = 1,
        Flags = 2,
        Disposed = 3,
        CurrentDeviceState = 4
    }

    public enum SyncType : int
    {
        None = 0,
        Send = 1,
        SendWithPresets = 2,
        Receive = 3
    }
    #endregion
}
