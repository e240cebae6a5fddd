/*
 * Gives every telvero message a shorter send method that takes the payload fields and the
 * destination and source addresses, and always asks for guaranteed delivery. Each method here
 * returns the result of the same-named overload that takes one more argument, bGuaranteed, and
 * passes true for it. Callers that want a non-guaranteed send call that longer overload directly.
 * The longer overloads for the program, config and parameter messages fill a telveroMessages
 * struct, attach a trace item while NetworkTrace is on, and return what SendMessage reports.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace VALVAVEL.telvero.Networking
{
public partial class telveroMessaging
{

	/// <summary>
	/// Like every method below, it keeps the longer overload's argument order, with nDestination
	/// and nSource last, and appends true for bGuaranteed. The bool it returns is that overload's
	/// result, unchanged.
	/// </summary>
	public bool SendNetworkDidConfig(byte[] DeviceList, byte nDestination, byte nSource)
	{
		return(SendNetworkDidConfig(DeviceList, nDestination, nSource, true));
	}

	/// <summary>
	/// nNetworkType is forwarded as one byte with no range check at this level, so any value from 0
	/// to 255 reaches the longer overload.
	/// </summary>
	public bool SendNetworkIdentify(byte nNetworkType, byte nDestination, byte nSource)
	{
		return(SendNetworkIdentify(nNetworkType, nDestination, nSource, true));
	}

	/// <summary>
	/// nVersionNumber is a signed short, so the type alone limits the version sent to the range
	/// -32768 to 32767.
	/// </summary>
	public bool SendGuiIdentify(short nVersionNumber, byte nDestination, byte nSource)
	{
		return(SendGuiIdentify(nVersionNumber, nDestination, nSource, true));
	}

	/// <summary>
	/// The reset commands carry no payload of their own here. Only the two addresses are passed,
	/// plus the delivery flag.
	/// </summary>
	public bool SendSystemDoSoftReset(byte nDestination, byte nSource)
	{
		return(SendSystemDoSoftReset(nDestination, nSource, true));
	}

	public bool SendSystemDoFactoryReset(byte nDestination, byte nSource)
	{
		return(SendSystemDoFactoryReset(nDestination, nSource, true));
	}

	/// <summary>
	/// The Did reset forms have the same two-address shape as the Do forms above them and differ
	/// only in the overload they call.
	/// </summary>
	public bool SendSystemDidPowerOnReset(byte nDestination, byte nSource)
	{
		return(SendSystemDidPowerOnReset(nDestination, nSource, true));
	}

	public bool SendSystemDidSoftReset(byte nDestination, byte nSource)
	{
		return(SendSystemDidSoftReset(nDestination, nSource, true));
	}

	public bool SendSystemDidFactoryReset(byte nDestination, byte nSource)
	{
		return(SendSystemDidFactoryReset(nDestination, nSource, true));
	}

	/// <summary>
	/// nMemorySpace is passed through as given. The same single byte also appears in
	/// SendSystemDidStartFlashDownload and SendSystemDidEndFlashDownload.
	/// </summary>
	public bool SendSystemDoStartFlashDownload(byte nMemorySpace, byte nDestination, byte nSource)
	{
		return(SendSystemDoStartFlashDownload(nMemorySpace, nDestination, nSource, true));
	}

	public bool SendSystemDidStartFlashDownload(byte nMemorySpace, byte nDestination, byte nSource)
	{
		return(SendSystemDidStartFlashDownload(nMemorySpace, nDestination, nSource, true));
	}

	public bool SendSystemDoEndFlashDownload(byte nDestination, byte nSource)
	{
		return(SendSystemDoEndFlashDownload(nDestination, nSource, true));
	}

	/// <summary>
	/// nChecksum and nNumberBlocks are both shorts, so swapping them would still compile. Keep the
	/// checksum first, as the longer overload expects.
	/// </summary>
	public bool SendSystemDidEndFlashDownload(short nChecksum, short nNumberBlocks, byte nMemorySpace, byte nDestination, byte nSource)
	{
		return(SendSystemDidEndFlashDownload(nChecksum, nNumberBlocks, nMemorySpace, nDestination, nSource, true));
	}

	/// <summary>
	/// nByteCount travels beside Data rather than being taken from Data.Length, so nothing here
	/// keeps the two in agreement. nAddress is a full int and nBlockNumber a short.
	/// </summary>
	public bool SendSystemDoWriteFlash(int nAddress, short nBlockNumber, byte nByteCount, byte[] Data, byte nDestination, byte nSource)
	{
		return(SendSystemDoWriteFlash(nAddress, nBlockNumber, nByteCount, Data, nDestination, nSource, true));
	}

	public bool SendSystemDidWriteFlash(short nBlockNumber, byte nDestination, byte nSource)
	{
		return(SendSystemDidWriteFlash(nBlockNumber, nDestination, nSource, true));
	}

	public bool SendSystemRequestDeviceData(byte nDestination, byte nSource)
	{
		return(SendSystemRequestDeviceData(nDestination, nSource, true));
	}

	/// <summary>
	/// All ten arguments are bytes, so an argument in the wrong position still compiles. The eight
	/// payload bytes come first, in the same order as the longer overload's parameters.
	/// </summary>
	public bool SendSystemReplyDeviceData(byte nSpare, byte nShippingVersionNumber, byte nReleaseSubVersionNumber, byte nSubVersionMSN, byte nSubVersionLSN, byte nDeviceID, byte nHardwareVersionMSN, byte nHardwareVersionLSN, byte nDestination, byte nSource)
	{
		return(SendSystemReplyDeviceData(nSpare, nShippingVersionNumber, nReleaseSubVersionNumber, nSubVersionMSN, nSubVersionLSN, nDeviceID, nHardwareVersionMSN, nHardwareVersionLSN, nDestination, nSource, true));
	}

	/// <summary>
	/// sName is passed on as a string, and no encoding to message bytes happens in this method.
	/// </summary>
	public bool SendSystemWriteDeviceName(string sName, byte nDestination, byte nSource)
	{
		return(SendSystemWriteDeviceName(sName, nDestination, nSource, true));
	}

	public bool SendSystemRequestDeviceName(byte nDestination, byte nSource)
	{
		return(SendSystemRequestDeviceName(nDestination, nSource, true));
	}

	public bool SendSystemReplyDeviceName(string sName, byte nDestination, byte nSource)
	{
		return(SendSystemReplyDeviceName(sName, nDestination, nSource, true));
	}

	/// <summary>
	/// SendSystemDoAttach and SendSystemDoRelease take only the two addresses, whereas
	/// SendUIDoAttach further down adds the byte nDrawProgScreen.
	/// </summary>
	public bool SendSystemDoAttach(byte nDestination, byte nSource)
	{
		return(SendSystemDoAttach(nDestination, nSource, true));
	}

	public bool SendSystemDoRelease(byte nDestination, byte nSource)
	{
		return(SendSystemDoRelease(nDestination, nSource, true));
	}

	public bool SendSystemRequestState(byte nDestination, byte nSource)
	{
		return(SendSystemRequestState(nDestination, nSource, true));
	}

	/// <summary>
	/// The Reply and Write state forms take the same three bytes in the same order (nCurrentLand,
	/// nCurrentPage, nCfx), so one set of values can be sent either way.
	/// </summary>
	public bool SendSystemReplyState(byte nCurrentLand, byte nCurrentPage, byte nCfx, byte nDestination, byte nSource)
	{
		return(SendSystemReplyState(nCurrentLand, nCurrentPage, nCfx, nDestination, nSource, true));
	}

	public bool SendSystemWriteState(byte nCurrentLand, byte nCurrentPage, byte nCfx, byte nDestination, byte nSource)
	{
		return(SendSystemWriteState(nCurrentLand, nCurrentPage, nCfx, nDestination, nSource, true));
	}

	/// <summary>
	/// The received message type and length are passed through unchanged. SendErrorInvalidLength
	/// below has the identical parameter list and differs only in the overload it calls.
	/// </summary>
	public bool SendErrorInvalidMessage(short nReceivedMessageType, byte nReceivedLength, byte nDestination, byte nSource)
	{
		return(SendErrorInvalidMessage(nReceivedMessageType, nReceivedLength, nDestination, nSource, true));
	}

	public bool SendErrorInvalidLength(short nReceivedMessageType, byte nReceivedLength, byte nDestination, byte nSource)
	{
		return(SendErrorInvalidLength(nReceivedMessageType, nReceivedLength, nDestination, nSource, true));
	}

	/// <summary>
	/// Four shorts precede the addresses, and like every argument here they are forwarded without
	/// any check.
	/// </summary>
	public bool SendErrorInvalidParameter(short nReceivedMessageType, short nParameterCode, short nOptional1, short nOptional2, byte nDestination, byte nSource)
	{
		return(SendErrorInvalidParameter(nReceivedMessageType, nParameterCode, nOptional1, nOptional2, nDestination, nSource, true));
	}

	/// <summary>
	/// The write form takes no count argument, only the Values array, while the request form below
	/// states its count in nNumberValues.
	/// </summary>
	public bool SendDebugWriteDSPMemory(byte nChip, byte nMemory, int nAddress, int[] Values, byte nDestination, byte nSource)
	{
		return(SendDebugWriteDSPMemory(nChip, nMemory, nAddress, Values, nDestination, nSource, true));
	}

	/// <summary>
	/// nNumberValues is a byte, so one request names at most 255 values. nAddress is a full int.
	/// </summary>
	public bool SendDebugRequestDSPMemory(byte nChip, byte nMemory, int nAddress, byte nNumberValues, byte nDestination, byte nSource)
	{
		return(SendDebugRequestDSPMemory(nChip, nMemory, nAddress, nNumberValues, nDestination, nSource, true));
	}

	public bool SendDebugReplyDSPMemory(byte nChip, byte nMemory, int nAddress, byte nNumberValues, int[] Values, byte nDestination, byte nSource)
	{
		return(SendDebugReplyDSPMemory(nChip, nMemory, nAddress, Values, nDestination, nSource, true));
	}

	public bool SendSysconRequestData(byte nDestination, byte nSource)
	{
		return(SendSysconRequestData(nDestination, nSource, true));
	}

	/// <summary>
	/// nNumParams and CVals are forwarded separately, so the count is not derived from CVals.Length
	/// at this level.
	/// </summary>
	public bool SendSysconReplyData(byte nCfx, byte nNumParams, byte[] CVals, byte nDestination, byte nSource)
	{
		return(SendSysconReplyData(nCfx, nNumParams, CVals, nDestination, nSource, true));
	}

	public bool SendSysconRequestConfig(byte nDestination, byte nSource)
	{
		return(SendSysconRequestConfig(nDestination, nSource, true));
	}

	/// <summary>
	/// The four zone arrays are passed as separate arguments, Zone0 to Zone3 in order, each as the
	/// same array reference the caller gave.
	/// </summary>
	public bool SendSysconReplyConfig(byte nBoxID, byte nInputConfig, byte[] Zone0, byte[] Zone1, byte[] Zone2, byte[] Zone3, byte nDestination, byte nSource)
	{
		return(SendSysconReplyConfig(nBoxID, nInputConfig, Zone0, Zone1, Zone2, Zone3, nDestination, nSource, true));
	}

	/// <summary>
	/// Takes the same three fields, with the same types and order, as SendParamWrite: nCfx, nCparam
	/// and a short nCval.
	/// </summary>
	public bool SendSysconReplyParam(byte nCfx, byte nCparam, short nCval, byte nDestination, byte nSource)
	{
		return(SendSysconReplyParam(nCfx, nCparam, nCval, nDestination, nSource, true));
	}

	public bool SendSysconRequestGroupName(byte nDestination, byte nSource)
	{
		return(SendSysconRequestGroupName(nDestination, nSource, true));
	}

	/// <summary>
	/// nGroup comes before sName, and both are forwarded unchanged.
	/// </summary>
	public bool SendSysconReplyGroupName(byte nGroup, string sName, byte nDestination, byte nSource)
	{
		return(SendSysconReplyGroupName(nGroup, sName, nDestination, nSource, true));
	}

	public bool SendSysconRequest(byte nDestination, byte nSource)
	{
		return(SendSysconRequest(nDestination, nSource, true));
	}

	public bool SendSysconReply(byte nData, byte nDestination, byte nSource)
	{
		return(SendSysconReply(nData, nDestination, nSource, true));
	}

	public bool SendSysconClear(byte nDestination, byte nSource)
	{
		return(SendSysconClear(nDestination, nSource, true));
	}

	/// <summary>
	/// The hotkey request and both numbered replies carry no payload arguments. The two replies
	/// differ only in the overload they call.
	/// </summary>
	public bool SendHotkeyRequest(byte nDestination, byte nSource)
	{
		return(SendHotkeyRequest(nDestination, nSource, true));
	}

	public bool SendHotkeyReply1(byte nDestination, byte nSource)
	{
		return(SendHotkeyReply1(nDestination, nSource, true));
	}

	public bool SendHotkeyReply2(byte nDestination, byte nSource)
	{
		return(SendHotkeyReply2(nDestination, nSource, true));
	}

	public bool SendProgramRequestCurrent(byte nDestination, byte nSource)
	{
		return(SendProgramRequestCurrent(nDestination, nSource, true));
	}

	/// <summary>
	/// The current and loaded program replies each carry one program number byte and differ only in
	/// the overload they call.
	/// </summary>
	public bool SendProgramReplyCurrent(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendProgramReplyCurrent(nProgramNumber, nDestination, nSource, true));
	}

	public bool SendProgramRequestLoaded(byte nDestination, byte nSource)
	{
		return(SendProgramRequestLoaded(nDestination, nSource, true));
	}

	public bool SendProgramReplyLoaded(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendProgramReplyLoaded(nProgramNumber, nDestination, nSource, true));
	}

	public bool SendProgramRequestCurrentName(byte nDestination, byte nSource)
	{
		return(SendProgramRequestCurrentName(nDestination, nSource, true));
	}

	public bool SendProgramReplyCurrentName(string sName, byte nDestination, byte nSource)
	{
		return(SendProgramReplyCurrentName(sName, nDestination, nSource, true));
	}

	public bool SendProgramRequestName(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendProgramRequestName(nProgramNumber, nDestination, nSource, true));
	}

	public bool SendProgramReplyName(byte nProgramNumber, string sName, byte nDestination, byte nSource)
	{
		return(SendProgramReplyName(nProgramNumber, sName, nDestination, nSource, true));
	}

	/// <summary>
	/// bInsertMode is forwarded as a bool. SendProgramDidStore below takes the same flag and
	/// program number, but not the name.
	/// </summary>
	public bool SendProgramDoStore(byte nProgramNumber, string sName, bool bInsertMode, byte nDestination, byte nSource)
	{
		return(SendProgramDoStore(nProgramNumber, sName, bInsertMode, nDestination, nSource, true));
	}

	public bool SendProgramDidStore(byte nProgramNumber, bool bInsertMode, byte nDestination, byte nSource)
	{
		return(SendProgramDidStore(nProgramNumber, bInsertMode, nDestination, nSource, true));
	}

	public bool SendProgramDoRetrieve(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendProgramDoRetrieve(nProgramNumber, nDestination, nSource, true));
	}

	public bool SendProgramDidRetrieve(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendProgramDidRetrieve(nProgramNumber, nDestination, nSource, true));
	}

	/// <summary>
	/// The longer overload sends an M_ProgramDoLoad with no fields set and takes its length from
	/// Marshal.SizeOf.
	/// </summary>
	public bool SendProgramDoLoad(byte nDestination, byte nSource)
	{
		return(SendProgramDoLoad(nDestination, nSource, true));
	}

	/// <summary>
	/// The longer overload stores the three bytes in nProgramNumber, nFXChecksum and nParamChecksum
	/// of M_ProgramDidLoad.
	/// </summary>
	public bool SendProgramDidLoad(byte nProgramNumber, byte nFXChecksum, byte nParameterChecksum, byte nDestination, byte nSource)
	{
		return(SendProgramDidLoad(nProgramNumber, nFXChecksum, nParameterChecksum, nDestination, nSource, true));
	}

	public bool SendProgramRequest(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendProgramRequest(nProgramNumber, nDestination, nSource, true));
	}

	/// <summary>
	/// SendProgramReplyUploadHeader and SendProgramDoStartDownload take the same three fields in
	/// the same order, and their longer overloads fill them the same way.
	/// </summary>
	public bool SendProgramReplyUploadHeader(byte nProgramNumber, short nProgramDumpVersion, byte nNumberBlocks, byte nDestination, byte nSource)
	{
		return(SendProgramReplyUploadHeader(nProgramNumber, nProgramDumpVersion, nNumberBlocks, nDestination, nSource, true));
	}

	/// <summary>
	/// nBlockSize sets the length sent, through Message.Size, while Data is copied from index 0
	/// into the message buffer. The longer overload throws if Data does not fit.
	/// </summary>
	public bool SendProgramReplyBulkData(byte nProgramNumber, byte nBlockNumber, byte nBlockSize, short nBlockOffset, byte[] Data, byte nDestination, byte nSource)
	{
		return(SendProgramReplyBulkData(nProgramNumber, nBlockNumber, nBlockSize, nBlockOffset, Data, nDestination, nSource, true));
	}

	public bool SendProgramDoStartDownload(byte nProgramNumber, short nProgramDumpVersion, byte nNumberBlocks, byte nDestination, byte nSource)
	{
		return(SendProgramDoStartDownload(nProgramNumber, nProgramDumpVersion, nNumberBlocks, nDestination, nSource, true));
	}

	/// <summary>
	/// Has the same argument list as SendProgramReplyBulkData. Its longer overload differs only in
	/// the struct it fills and the trace name.
	/// </summary>
	public bool SendProgramWriteBulkData(byte nProgramNumber, byte nBlockNumber, byte nBlockSize, short nBlockOffset, byte[] Data, byte nDestination, byte nSource)
	{
		return(SendProgramWriteBulkData(nProgramNumber, nBlockNumber, nBlockSize, nBlockOffset, Data, nDestination, nSource, true));
	}

	public bool SendProgramDoEndDownload(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendProgramDoEndDownload(nProgramNumber, nDestination, nSource, true));
	}

	public bool SendProgramDidEndDownload(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendProgramDidEndDownload(nProgramNumber, nDestination, nSource, true));
	}

	public bool SendProgramRequestFormat(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendProgramRequestFormat(nProgramNumber, nDestination, nSource, true));
	}

	/// <summary>
	/// Fourteen payload values precede the addresses, eight of them shorts and six bytes. Each one
	/// lands in the matching field of M_ProgramReplyFormat, in parameter order.
	/// </summary>
	public bool SendProgramReplyFormat(byte nProgramNumber, short nProgramDumpVersion, short nNameBase, short nPreEQModeBase, short nDynamicsModeBase, short nXoverModeBase, short nFXTableBase, byte nFXTableIndexSize, byte nFXTableEntrySize, short nCoefChangeBase, byte nCoefTableIndexSize, byte nCoefTableEntrySize, short nParameterTableBase, byte nParameterTableIndexSize, byte nDestination, byte nSource)
	{
		return(SendProgramReplyFormat(nProgramNumber, nProgramDumpVersion, nNameBase, nPreEQModeBase, nDynamicsModeBase, nXoverModeBase, nFXTableBase, nFXTableIndexSize, nFXTableEntrySize, nCoefChangeBase, nCoefTableIndexSize, nCoefTableEntrySize, nParameterTableBase, nParameterTableIndexSize, nDestination, nSource, true));
	}

	public bool SendProgramRequestGlobalData(byte nDestination, byte nSource)
	{
		return(SendProgramRequestGlobalData(nDestination, nSource, true));
	}

	/// <summary>
	/// The three counts are shorts and are stored as nNumUserPrograms, nNumFactoryPrograms and
	/// nProgramDumpVer.
	/// </summary>
	public bool SendProgramReplyGlobalData(short nNumberUserPrograms, short nNumberFactoryPrograms, short nProgramDumpVersion, byte nDestination, byte nSource)
	{
		return(SendProgramReplyGlobalData(nNumberUserPrograms, nNumberFactoryPrograms, nProgramDumpVersion, nDestination, nSource, true));
	}

	public bool SendConfigRequestAll(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendConfigRequestAll(nProgramNumber, nDestination, nSource, true));
	}

	public bool SendConfigDoStart(byte nDestination, byte nSource)
	{
		return(SendConfigDoStart(nDestination, nSource, true));
	}

	public bool SendConfigDoEnd(byte nDestination, byte nSource)
	{
		return(SendConfigDoEnd(nDestination, nSource, true));
	}

	/// <summary>
	/// Only the first nNumberParams entries of Parameters are copied and counted in the length, so
	/// Parameters may be longer than that but never shorter.
	/// </summary>
	public bool SendConfigWriteFXData(byte nCfx, byte nFXNumber, byte nInputChannel, byte nOutputChannel, byte nInputFX, byte nOutputFX, byte nFXPosition, byte nNumberParams, short[] Parameters, byte nDestination, byte nSource)
	{
		return(SendConfigWriteFXData(nCfx, nFXNumber, nInputChannel, nOutputChannel, nInputFX, nOutputFX, nFXPosition, nNumberParams, Parameters, nDestination, nSource, true));
	}

	public bool SendConfigRequestFXData(byte nCfx, byte nDestination, byte nSource)
	{
		return(SendConfigRequestFXData(nCfx, nDestination, nSource, true));
	}

	/// <summary>
	/// The reply takes a count but no parameter values. The longer overload stores the count as
	/// nNumParams and sends the full struct.
	/// </summary>
	public bool SendConfigReplyFXData(byte nCfx, byte nFXNumber, byte nInputChannel, byte nOutputChannel, byte nInputFX, byte nOutputFX, byte nFXPosition, byte nNumberParams, byte nDestination, byte nSource)
	{
		return(SendConfigReplyFXData(nCfx, nFXNumber, nInputChannel, nOutputChannel, nInputFX, nOutputFX, nFXPosition, nNumberParams, nDestination, nSource, true));
	}

	public bool SendConfigWriteNumberFX(byte nNumberFX, byte nDestination, byte nSource)
	{
		return(SendConfigWriteNumberFX(nNumberFX, nDestination, nSource, true));
	}

	public bool SendConfigRequestNumberFX(byte nDestination, byte nSource)
	{
		return(SendConfigRequestNumberFX(nDestination, nSource, true));
	}

	public bool SendConfigReplyNumberFX(byte nNumberFX, byte nDestination, byte nSource)
	{
		return(SendConfigReplyNumberFX(nNumberFX, nDestination, nSource, true));
	}

	public bool SendConfigRequestFXName(byte nFXNum, byte nDestination, byte nSource)
	{
		return(SendConfigRequestFXName(nFXNum, nDestination, nSource, true));
	}

	/// <summary>
	/// The longer overload ASCII-encodes sName into the Name buffer and sizes the message from
	/// sName.Length.
	/// </summary>
	public bool SendConfigReplyFXName(byte nFXNum, string sName, byte nDestination, byte nSource)
	{
		return(SendConfigReplyFXName(nFXNum, sName, nDestination, nSource, true));
	}

	public bool SendConfigRequestFXInOut(byte nFXNum, byte nDestination, byte nSource)
	{
		return(SendConfigRequestFXInOut(nFXNum, nDestination, nSource, true));
	}

	public bool SendConfigReplyFXInOut(byte nFXNum, byte nNumberInputFX, byte nNumberOutputFX, byte nDestination, byte nSource)
	{
		return(SendConfigReplyFXInOut(nFXNum, nNumberInputFX, nNumberOutputFX, nDestination, nSource, true));
	}

	public bool SendConfigRequestCurrentPreEQ31(byte nDestination, byte nSource)
	{
		return(SendConfigRequestCurrentPreEQ31(nDestination, nSource, true));
	}

	/// <summary>
	/// The longer overload copies Levels whole into the message and always sends the full struct
	/// size, whatever Levels.Length is.
	/// </summary>
	public bool SendConfigReplyCurrentPreEQ31(byte nEQType, byte nCfx, byte nInChan, byte nFirstCparam, byte[] Levels, byte nDestination, byte nSource)
	{
		return(SendConfigReplyCurrentPreEQ31(nEQType, nCfx, nInChan, nFirstCparam, Levels, nDestination, nSource, true));
	}

	public bool SendConfigRequestNumberParams(byte nFXNumber, byte nDestination, byte nSource)
	{
		return(SendConfigRequestNumberParams(nFXNumber, nDestination, nSource, true));
	}

	public bool SendConfigReplyNumberParams(byte nFXNumber, byte nNumberParams, byte nDestination, byte nSource)
	{
		return(SendConfigReplyNumberParams(nFXNumber, nNumberParams, nDestination, nSource, true));
	}

	public bool SendConfigRequestOutputNames(byte nProgramNumber, byte nDestination, byte nSource)
	{
		return(SendConfigRequestOutputNames(nProgramNumber, nDestination, nSource, true));
	}

	/// <summary>
	/// sNames must hold exactly six names, or the longer overload returns false without sending.
	/// Each name is cut to 11 characters.
	/// </summary>
	public bool SendConfigReplyOutputNames(string[] sNames, byte nProgramNum, byte nDestination, byte nSource)
	{
		return(SendConfigReplyOutputNames(sNames, nProgramNum, nDestination, nSource, true));
	}

	public bool SendConfigRequestCurrentOutputNames(byte nDestination, byte nSource)
	{
		return(SendConfigRequestCurrentOutputNames(nDestination, nSource, true));
	}

	/// <summary>
	/// Follows the same six-name rule as SendConfigReplyOutputNames, but has no program number.
	/// </summary>
	public bool SendConfigReplyCurrentOutputNames(string[] sNames, byte nDestination, byte nSource)
	{
		return(SendConfigReplyCurrentOutputNames(sNames, nDestination, nSource, true));
	}

	public bool SendParamRequestAll(byte nDestination, byte nSource)
	{
		return(SendParamRequestAll(nDestination, nSource, true));
	}

	/// <summary>
	/// The longer overload copies Parameters whole, while nNumberParams only sets the length, so
	/// the two are not tied together.
	/// </summary>
	public bool SendParamWriteAllInFX(byte nCfx, byte nNumberParams, short[] Parameters, byte nDestination, byte nSource)
	{
		return(SendParamWriteAllInFX(nCfx, nNumberParams, Parameters, nDestination, nSource, true));
	}

	public bool SendParamRequestAllInFX(byte nCfx, byte nDestination, byte nSource)
	{
		return(SendParamRequestAllInFX(nCfx, nDestination, nSource, true));
	}

	/// <summary>
	/// nSourceID is a payload byte stored as nSrc. It is separate from the nSource address at the
	/// end of the argument list.
	/// </summary>
	public bool SendParamReplyAllInFX(byte nSourceID, byte nCfx, byte nNumberParams, short[] Parameters, byte nDestination, byte nSource)
	{
		return(SendParamReplyAllInFX(nSourceID, nCfx, nNumberParams, Parameters, nDestination, nSource, true));
	}

	/// <summary>
	/// nCval is a signed short, forwarded without any range check.
	/// </summary>
	public bool SendParamWrite(byte nCfx, byte nCparam, short nCval, byte nDestination, byte nSource)
	{
		return(SendParamWrite(nCfx, nCparam, nCval, nDestination, nSource, true));
	}

	public bool SendParamRequest(byte nCfx, byte nCparam, byte nDestination, byte nSource)
	{
		return(SendParamRequest(nCfx, nCparam, nDestination, nSource, true));
	}

	public bool SendParamReply(byte nSourceID, byte nCfx, byte nCparam, short nCval, byte nDestination, byte nSource)
	{
		return(SendParamReply(nSourceID, nCfx, nCparam, nCval, nDestination, nSource, true));
	}

	/// <summary>
	/// The parameter type, prompt and max-select sends that follow forward their byte and short
	/// fields in the same way.
	/// </summary>
	public bool SendParamRequestInputType(byte nCfx, byte nCparam, byte nDestination, byte nSource)
	{
		return(SendParamRequestInputType(nCfx, nCparam, nDestination, nSource, true));
	}

	public bool SendParamReplyInputType(byte nCfx, byte nCparam, byte nCtype, byte nDestination, byte nSource)
	{
		return(SendParamReplyInputType(nCfx, nCparam, nCtype, nDestination, nSource, true));
	}

	public bool SendParamRequestPromptString(byte nCfx, byte nCparam, byte nDestination, byte nSource)
	{
		return(SendParamRequestPromptString(nCfx, nCparam, nDestination, nSource, true));
	}

	public bool SendParamReplyPromptString(byte nCfx, byte nCparam, string sPrompt, byte nDestination, byte nSource)
	{
		return(SendParamReplyPromptString(nCfx, nCparam, sPrompt, nDestination, nSource, true));
	}

	public bool SendParamRequestMaxSelect(byte nCtype, byte nDestination, byte nSource)
	{
		return(SendParamRequestMaxSelect(nCtype, nDestination, nSource, true));
	}

	public bool SendParamReplyMaxSelect(byte nCtype, short nMaxValue, byte nDestination, byte nSource)
	{
		return(SendParamReplyMaxSelect(nCtype, nMaxValue, nDestination, nSource, true));
	}

	public bool SendButtonDoPress(byte nKeyValue, byte nCount, byte nDestination, byte nSource)
	{
		return(SendButtonDoPress(nKeyValue, nCount, nDestination, nSource, true));
	}

	/// <summary>
	/// nValue is a short here, while the string sends next to it identify a parameter by nCfx and
	/// nCparam.
	/// </summary>
	public bool SendParamTypeRequestString(byte nType, short nValue, byte nDestination, byte nSource)
	{
		return(SendParamTypeRequestString(nType, nValue, nDestination, nSource, true));
	}

	public bool SendParamTypeReplyString(byte nType, short nValue, string sString, byte nDestination, byte nSource)
	{
		return(SendParamTypeReplyString(nType, nValue, sString, nDestination, nSource, true));
	}

	public bool SendParamRequestString(byte nCfx, byte nCparam, byte nDestination, byte nSource)
	{
		return(SendParamRequestString(nCfx, nCparam, nDestination, nSource, true));
	}

	public bool SendParamReplyString(byte nCfx, byte nCparam, string sString, byte nDestination, byte nSource)
	{
		return(SendParamReplyString(nCfx, nCparam, sString, nDestination, nSource, true));
	}

	public bool SendUIDoAttach(byte nDrawProgScreen, byte nDestination, byte nSource)
	{
		return(SendUIDoAttach(nDrawProgScreen, nDestination, nSource, true));
	}

	public bool SendUIDoRelease(byte nDestination, byte nSource)
	{
		return(SendUIDoRelease(nDestination, nSource, true));
	}

	/// <summary>
	/// nBundleSize is passed beside Bundle rather than read from Bundle.Length, and nBundleType is
	/// a short.
	/// </summary>
	public bool SendUIDoBundle(short nBundleType, byte nBundleSize, byte[] Bundle, byte nDestination, byte nSource)
	{
		return(SendUIDoBundle(nBundleType, nBundleSize, Bundle, nDestination, nSource, true));
	}

	/// <summary>
	/// Mute status and system mute each come in request, reply and write forms. The reply and write
	/// forms take one byte.
	/// </summary>
	public bool SendConfigRequestMuteStatus(byte nDestination, byte nSource)
	{
		return(SendConfigRequestMuteStatus(nDestination, nSource, true));
	}

	public bool SendConfigReplyMuteStatus(byte nMuteStatus, byte nDestination, byte nSource)
	{
		return(SendConfigReplyMuteStatus(nMuteStatus, nDestination, nSource, true));
	}

	public bool SendConfigWriteSystemMute(byte nSystemMute, byte nDestination, byte nSource)
	{
		return(SendConfigWriteSystemMute(nSystemMute, nDestination, nSource, true));
	}

	public bool SendConfigReplySystemMute(byte nSystemMute, byte nDestination, byte nSource)
	{
		return(SendConfigReplySystemMute(nSystemMute, nDestination, nSource, true));
	}

	public bool SendConfigRequestSystemMute(byte nDestination, byte nSource)
	{
		return(SendConfigRequestSystemMute(nDestination, nSource, true));
	}

	public bool SendConfigWriteMuteStatus(byte nMuteStatus, byte nDestination, byte nSource)
	{
		return(SendConfigWriteMuteStatus(nMuteStatus, nDestination, nSource, true));
	}

	public bool SendUtilityRequest(byte nDestination, byte nSource)
	{
		return(SendUtilityRequest(nDestination, nSource, true));
	}

	/// <summary>
	/// Data is forwarded as the caller's array, with no separate count.
	/// </summary>
	public bool SendUtilityReply(byte[] Data, byte nDestination, byte nSource)
	{
		return(SendUtilityReply(Data, nDestination, nSource, true));
	}

	public bool SendAflRequest(byte nDestination, byte nSource)
	{
		return(SendAflRequest(nDestination, nSource, true));
	}

	public bool SendAflReply(byte nDestination, byte nSource)
	{
		return(SendAflReply(nDestination, nSource, true));
	}

	/// <summary>
	/// nCfx and nFilter are the only payload bytes. As in every method here, true is appended for
	/// bGuaranteed.
	/// </summary>
	public bool SendAfsRequest(byte nCfx, byte nFilter, byte nDestination, byte nSource)
	{
		return(SendAfsRequest(nCfx, nFilter, nDestination, nSource, true));
	}
}
}
