/*
 * Declares the void delegate types nested in the partial telveroMessaging class, one handler
 * signature for each message kind named in the type names, grouped into utility, parameter,
 * program, system, syscon and UI regions. Every signature ends with the same three parameters: the
 * nDestination and nSource bytes and the bGuaranteed flag, which come after the message's own
 * fields. Outside the class these types are named through it, for example
 * telveroMessaging.ReceiveParamWriteHandler. The using directive is what lets the UI delegate
 * spell its types as Int16 and Byte.
 */
using System;

namespace VALVAVEL.telvero.Networking {
  public partial class telveroMessaging {

    #region Messaging Delegates

    /// <summary>
    /// The reply carries its payload as a raw byte array with no separate length, so a handler
    /// takes its size from Data.Length, while the request on the next line carries only the three
    /// shared fields.
    /// </summary>
    public delegate void ReceiveUtilityReplyHandler(byte[] Data, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveUtilityRequestHandler(byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// Only the reply form carries nProtocol485FD, and the matching request carries no fields of
    /// its own.
    /// </summary>
    public delegate void ReceiveUtilityReply485FDProtocolHandler(byte nProtocol485FD, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveUtilityRequest485FDProtocolHandler(byte nDestination, byte nSource, bool bGuaranteed);

    #region Param Messaging Delegates

    /// <summary>
    /// A parameter is addressed by the nCfx and nCparam bytes, and its value travels as a signed
    /// short, so a written value ranges from -32768 to 32767; the request variants below carry the
    /// same two address bytes without a value.
    /// </summary>
    public delegate void ReceiveParamWriteHandler(byte nCfx, byte nCparam, short nCval, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveParamRequestHandler(byte nCfx, byte nCparam, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveParamRequestStringHandler(byte nCfx, byte nCparam, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveParamRequestPromptStringHandler(byte nCfx, byte nCparam, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveParamRequestInputTypeHandler(byte nCfx, byte nCparam, byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// Unlike its neighbours, this request is keyed by the single nCtype byte rather than an nCfx
    /// and nCparam pair.
    /// </summary>
    public delegate void ReceiveParamRequestMaxSelectHandler(byte nCtype, byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// The type-string request and reply share the nType and nValue key, and the reply adds
    /// sString, so the two can be matched by comparing those two fields.
    /// </summary>
    public delegate void ReceiveParamTypeRequestStringHandler(byte nType, short nValue, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveParamTypeReplyStringHandler(byte nType, short nValue, string sString, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveParamRequestAllInFXHandler(byte nCfx, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveParamRequestAllHandler(byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// nNumberParams and Parameters arrive as separate arguments, and nothing in this signature
    /// makes them agree. A loop that runs to an nNumberParams of 12 over an array of 10 values
    /// would throw IndexOutOfRangeException, which bounding it by Parameters.Length as well avoids.
    /// </summary>
    public delegate void ReceiveParamWriteAllInFXHandler(byte nCfx, byte nNumberParams, short[] Parameters, byte nDestination, byte nSource, bool bGuaranteed);

    #endregion Param Messaging Delegates

    #region Program Messaging Delegates

    public delegate void ReceiveProgramRequestHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramRequestNameHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramRequestFormatHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramRequestCurrentHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramRequestCurrentNameHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramRequestGlobalDataHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramRequestLoadedHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramReplyNameHandler(byte nProgramNumber, string sName, byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// The format reply describes a program dump layout as base offsets in shorts and as index and
    /// entry sizes in bytes; the FX and coefficient tables have a base, an index size and an entry
    /// size, while the parameter table has a base and an index size.
    /// </summary>
    public delegate void ReceiveProgramReplyFormatHandler(byte nProgramNumber, short nProgramDumpVersion, short nNameBase, short nPreEQModeBase, short nDynamicsModeBase, short nXoverModeBase, short nFXTableBase, byte nFXTableIndexSize, byte nFXTableEntrySize, short nCoefChangeBase, byte nCoefTableIndexSize, byte nCoefTableEntrySize, short nParameterTableBase, byte nParameterTableIndexSize, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramReplyCurrentHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramReplyCurrentNameHandler(string sName, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramReplyGlobalDataHandler(short nNumberUserPrograms, short nNumberFactoryPrograms, short nProgramDumpVersion, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramReplyLoadedHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// The upload header gives nNumberBlocks as a byte, so one header can announce at most 255
    /// blocks, and each bulk data message carries its own nBlockNumber.
    /// </summary>
    public delegate void ReceiveProgramReplyUploadHeaderHandler(byte nProgramNumber, short nProgramDumpVersion, byte nNumberBlocks, byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// Each bulk block gives its number, size and byte offset; nBlockOffset is a signed short, so
    /// offsets above 32767 cannot be expressed, and nBlockSize is a byte, so a block's size field
    /// tops out at 255. The reply and write forms have identical signatures but are distinct types,
    /// so one method fits either, yet an instance of one cannot be assigned to the other.
    /// </summary>
    public delegate void ReceiveProgramReplyBulkDataHandler(byte nProgramNumber, byte nBlockNumber, byte nBlockSize, short nBlockOffset, Byte[] Data, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramWriteBulkDataHandler(byte nProgramNumber, byte nBlockNumber, byte nBlockSize, short nBlockOffset, Byte[] Data, byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// The download start carries the same program number, dump version and block count as the
    /// upload header, while the end and did-end forms carry the program number alone.
    /// </summary>
    public delegate void ReceiveProgramDoStartDownloadHandler(byte nProgramNumber, short nProgramDumpVersion, byte nNumberBlocks, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramDoEndDownloadHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramDidEndDownloadHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramDoLoadHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramDidLoadHandler(byte nProgramNumber, byte nFXChecksum, byte nParameterChecksum, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramDoRetrieveHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramDidRetrieveHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// The store request carries the name and the bInsertMode flag; the Did form repeats the
    /// program number and bInsertMode but not the name.
    /// </summary>
    public delegate void ReceiveProgramDoStoreHandler(byte nProgramNumber, string sName, bool bInsertMode, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveProgramDidStoreHandler(byte nProgramNumber, bool bInsertMode, byte nDestination, byte nSource, bool bGuaranteed);

    #endregion

    #region System Messaging Delegates

    public delegate void ReceiveSystemRequestStateHandler(byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// Write and reply share the nCurrentLand, nCurrentPage and nCfx layout, while the request
    /// above carries no state fields.
    /// </summary>
    public delegate void ReceiveSystemWriteStateHandler(byte nCurrentLand, byte nCurrentPage, byte nCfx, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemReplyStateHandler(byte nCurrentLand, byte nCurrentPage, byte nCfx, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemRequestDeviceNameHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemWriteDeviceNameHandler(string sName, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemReplyDeviceNameHandler(string sName, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemRequestDeviceDataHandler(byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// Device data arrives already split into single-byte fields, several in MSN and LSN pairs, so
    /// any combined value has to be built by the handler.
    /// </summary>
    public delegate void ReceiveSystemReplyDeviceDataHandler(byte nSpare, byte nShippingVersionNumber, byte nReleaseSubVersionNumber, byte nSubVersionMSN, byte nSubVersionLSN, byte nDeviceID, byte nHardwareVersionMSN, byte nHardwareVersionLSN, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDoAttachHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDoReleaseHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDoFactoryResetHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDidFactoryResetHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDoSoftResetHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDidSoftResetHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDoStartFlashDownloadHandler(byte nMemorySpace, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDidStartFlashDownloadHandler(byte nMemorySpace, byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// The flash write carries an int address, a short block number and a byte count next to the
    /// data array, so the count field can state at most 255 bytes; the Did reply echoes only
    /// nBlockNumber, the one field the two share.
    /// </summary>
    public delegate void ReceiveSystemDoWriteFlashHandler(int nAddress, short nBlockNumber, byte nByteCount, byte[] Data, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDidWriteFlashHandler(short nBlockNumber, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDoEndFlashDownloadHandler( byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// The end-of-flash reply reports nChecksum and nNumberBlocks as shorts and repeats
    /// nMemorySpace from the start messages.
    /// </summary>
    public delegate void ReceiveSystemDidEndFlashDownloadHandler(short nChecksum, short nNumberBlocks, byte nMemorySpace, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSystemDidPowerOnResetHandler(byte nDestination, byte nSource, bool bGuaranteed);

    #endregion System Messaging Delegates

    #region Syscon Messaging Delegates

    public delegate void ReceiveSysconClearHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSysconRequestConfigHandler(byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// The config reply passes four zone arrays separately with no length arguments, so each zone's
    /// size comes from its own array.
    /// </summary>
    public delegate void ReceiveSysconReplyConfigHandler(byte nBoxID, byte nInputConfig, byte[] Zone0, byte[] Zone1, byte[] Zone2, byte[] Zone3, byte nDestination, byte nSource, bool bGuaranteed);

    public delegate void ReceiveSysconRequestGroupNameHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSysconReplyGroupNameHandler(byte nGroup, string sName, byte nDestination, byte nSource, bool bGuaranteed);

    public delegate void ReceiveSysconRequestHandler(byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveSysconReplyHandler(byte nData, byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// This reply uses the same nCfx, nCparam and nCval layout as ReceiveParamWriteHandler but is a
    /// separate delegate type, so an instance of one is not assignable to the other.
    /// </summary>
    public delegate void ReceiveSysconReplyParamHandler(byte nCfx, byte nCparam, short nCval, byte nDestination, byte nSource, bool bGuaranteed);

    public delegate void ReceiveSysconRequestDataHandler(byte nDestination, byte nSource, bool bGuaranteed);
    /// <summary>
    /// CVals is a byte array, although the param messages carry values as shorts, and its count
    /// arrives separately in nNumParams.
    /// </summary>
    public delegate void ReceiveSysconReplyDataHandler(byte nCfx, byte nNumParams, byte[] CVals, byte nDestination, byte nSource, bool bGuaranteed);

    #endregion

    #region UI Messaging Delegates

    /// <summary>
    /// Int16 and Byte are the System names for short and byte, so this matches the types used
    /// elsewhere; the bundle's length is given both by nBundleSize, at most 255, and by
    /// Bundle.Length.
    /// </summary>
    public delegate void ReceiveUIDoBundleHandler(Int16 nBundleType, byte nBundleSize, Byte[] Bundle, byte nDestination, byte nSource, bool bGuaranteed);

    /// <summary>
    /// Of the two UI handlers, only attach carries a payload, the nDrawProgScreen byte, and release
    /// has the shared fields alone.
    /// </summary>
    public delegate void ReceiveUIDoAttachHandler(byte nDrawProgScreen, byte nDestination, byte nSource, bool bGuaranteed);
    public delegate void ReceiveUIDoReleaseHandler(byte nDestination, byte nSource, bool bGuaranteed);

    #endregion  UI Messaging Delegates

    #endregion  Messaging Delegates
  }
}
