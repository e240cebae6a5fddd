namespace VALVAVEL
{
namespace telvero
{
namespace Networking
{
    using System;
    using System.Threading;
    
    using Marshal = System.Runtime.InteropServices.Marshal;

    /// <summary>
    /// 	This class implements the TELVERO Networking Protocol and provides message
    /// parsing routines, and the functions to queue up messages that get sent to
    /// the TELVERO hardware on the network.  Also included is a list of message
    /// recipients and a protocol stack that implements the fragmenting and 
    /// re-assembly of messages that exceed the capacity of one 64-byte packet.
    /// </summary>
    public partial class telveroMessaging
    {
		/// <summary>
		/// Sends the System_DoRelease message to release UI control at the end of
		/// attached time. 
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendSystemDoRelease()
		{
			return SendSystemDoRelease(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_RequestState message. Request information about the host
		/// device's current operating state.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendSystemRequestState()
		{
			return SendSystemRequestState(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_ReplyState message. Send a reply to a request for information
		/// about the host device's current operating state.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCurrentLand">current landscape setting</param>
		/// <param name="nCurrentPage">current page setting</param>
		/// <param name="nCfx">current effect</param>
		public bool SendSystemReplyState(byte nCurrentLand, byte nCurrentPage, byte nCfx)
		{
			return SendSystemReplyState(nCurrentLand, nCurrentPage, nCfx, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_WriteState message. This tellss the host device to switch
		/// to a new operating state, landscape, page or effect.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCurrentLand">current landscape setting</param>
		/// <param name="nCurrentPage">current page setting</param>
		/// <param name="nCfx">current effect</param>
		public bool SendSystemWriteState(byte nCurrentLand, byte nCurrentPage, byte nCfx)
		{
			return SendSystemWriteState(nCurrentLand, nCurrentPage, nCfx,
										_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Error_InvalidMessage10 message. This message indicates host did not
		/// understand a received message.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nReceivedMessageType">type of message which was not understood</param>
		/// <param name="nReceivedLength">length of message which was not understood</param>
		public bool SendErrorInvalidMessage(
			short nReceivedMessageType,
			byte nReceivedLength)
		{
			return SendErrorInvalidMessage(nReceivedMessageType, nReceivedLength,
										   _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Error_InvalidLength message. Will get this if we send the
		/// wrong sized package to a device. watch those length fields and
		/// Marshal.SizeOf().
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nReceivedMessageType">Correct message type in wrong length packet</param>
		/// <param name="nReceivedLength">Length of incorrect packet received</param>
		public bool SendErrorInvalidLength(	short nReceivedMessageType,
											byte nReceivedLength)
		{
			return SendErrorInvalidLength(nReceivedMessageType, nReceivedLength, _nLocalStationAddress, _nThisStationAddress,
											true);
		}

		/// <summary>
		/// Sends the Error_InvalidParameter10 message.	Device received an invalid
		/// combination of parameters. 
		/// </summary>
		/// <param name="nReceivedMessageType">Message that received a parameter error</param>
		/// <param name="nParameterCode">Type of parameter error</param>
		/// <param name="nOptional1">Optional additional data relevant to the error</param>
		/// <param name="nOptional2">Optional additional data relevant to the error</param>
		/// <returns> true, if send was successful </returns>
		public bool SendErrorInvalidParameter(
			short nReceivedMessageType,
			short nParameterCode,
			short nOptional1,
			short nOptional2)
		{
			return SendErrorInvalidParameter(nReceivedMessageType, nParameterCode, 
											 nOptional1, nOptional2, 
											 _nLocalStationAddress, _nThisStationAddress, 
											 true);
		}

		/// <summary>
		/// Sends the Debug_WriteDSPMemory message. Sends 32 bits to the DSP at precisely what DSP
		/// is specified, what chip, and what memory bank.  Allows the highest level of control, but
		/// puts the heaviest demand on the programmer.
		/// </summary>
		/// <param name="nChip"> DSP number : 0..11 </param>
		/// <param name="nMemory"> : 1 = Coefficient, 2 = Fx_State, 4 = Fx_Program, 5 = System_Control, 6 = System_ADC, 7 = System_DAC</param>
		/// <param name="nAddress"> Starting address of Data to be written</param>
		/// <param name="Values"> 32 bit array of Data to be written</param>
		/// <returns> true, if send was successful </returns>
		public bool SendDebugWriteDSPMemory(byte nChip, byte nMemory, int nAddress, int[] Values)
		{
			return SendDebugWriteDSPMemory(nChip, nMemory, nAddress, Values, _nLocalStationAddress, _nThisStationAddress, true);
		}
		
		/// <summary>
		/// Sends the Debug_RequestDSPMemory message. Sends 32 bits to the DSP at precisely what DSP
		/// is specified, what chip, and what memory bank.  Allows the highest level of control, but
		/// puts the heaviest demand on the programmer.
		/// </summary>
		/// <param name="nChip"> DSP number : 0..11 </param>
		/// <param name="nMemory"> : 1 = Coefficient, 2 = Fx_State, 4 = Fx_Program, 5 = System_Control, 6 = System_ADC, 7 = System_DAC</param>
		/// <param name="nAddress"> Starting address of Data to be written</param>
		/// <param name="nNumberValues"> 32 bit array of Data to be written</param>
		/// <returns> true, if send was successful </returns>
		public bool SendDebugRequestDSPMemory(byte nChip, byte nMemory, int nAddress, byte nNumberValues)
		{
			return SendDebugRequestDSPMemory(nChip, nMemory, nAddress, nNumberValues, _nLocalStationAddress, _nThisStationAddress, true);
		}
		
		/// <summary>
		/// Sends the Debug_ReplyDSPMemory message. Sends 32 bits to the DSP at precisely what DSP
		/// is specified, what chip, and what memory bank.  Allows the highest level of control, but
		/// puts the heaviest demand on the programmer.
		/// </summary>
		/// <param name="nChip"> DSP number : 0..11 </param>
		/// <param name="nMemory"> : 1 = Coefficient, 2 = Fx_State, 4 = Fx_Program, 5 = System_Control, 6 = System_ADC, 7 = System_DAC</param>
		/// <param name="nAddress"> Starting address of Data to be written</param>
		/// <param name="nNumberValues"> 32 bit array of Data to be written</param>
		/// <returns> true, if send was successful </returns>
		public bool SendDebugReplyDSPMemory(byte nChip, byte nMemory, int nAddress, byte nNumberValues, int[] Values)
		{
			return SendDebugReplyDSPMemory(nChip, nMemory, nAddress, Values, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_RequestData_Syscon message. Results in a System_ReplyData_Syscon message
		/// from HOST, which returns the incoming DOM header sync information.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendSysconRequestData()
		{
			return SendSysconRequestData(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_ReplyData_Syscon message. Returns Syscon DOM header information.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">FX address</param>
		/// <param name="nNumParams">number of parameters</param>
		/// <param name="CVals">parameters</param>
		public bool SendSysconReplyData(byte nCfx, byte nNumParams, byte[] CVals)
		{
			return SendSysconReplyData(nCfx, nNumParams, CVals, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_RequestConfig_Syscon. Causes a reply containing the syscon device's
		/// current card type and input configuration.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendSysconRequestConfig()
		{
			return SendSysconRequestConfig(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends System_ReplyConfig_Syscon message.  Returns the syscon device's
		/// current card type and input configuration.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nBoxID">type of box    ( BOX_TYPE_xxx )         </param>
		/// <param name="nInputConfig">input configuration ( INPUT_CONFIG_xxx ) </param>
		public bool SendSysconReplyConfig(	byte nBoxID,
											byte nInputConfig,
											byte[] Zone0,
											byte[] Zone1,
											byte[] Zone2,
											byte[] Zone3)
		{
			return SendSysconReplyConfig(nBoxID, nInputConfig, Zone0, Zone1, Zone2, Zone3,
										_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_ReplyParam_Syscon message. Report motor parameter read.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">FX address    </param>
		/// <param name="nCparam">Parameter #    </param>
		/// <param name="nCval">setting      </param>
		public bool SendSysconReplyParam(byte nCfx, byte nCparam, short nCval)
		{
			return SendSysconReplyParam(nCfx, nCparam, nCval, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_RequestGroupName_Syscon message. Retrieve the name of a controller group.  Devices
		/// support eight groups of faders plus one master. The group name is displayed or printed for legends.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendSysconRequestGroupName()
		{
			return SendSysconRequestGroupName(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_ReplyGroupName_Syscon message. Used to relay the name of a fader group.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nGroup">Group number</param>
		/// <param name="sName">Group name</param>
		public bool SendSysconReplyGroupName(byte nGroup, string sName)
		{
			return SendSysconReplyGroupName(nGroup, sName, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_Request_Syscon message.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendSysconRequest()
		{
			return SendSysconRequest(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_Reply_Syscon message. Forwards received message, Does not restore
		/// onto internal buffer.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nData">chunk of reply data</param>
		public bool SendSysconReply(byte nData)
		{
			return SendSysconReply(nData, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_Clear_Syscon message.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendSysconClear()
		{
			return SendSysconClear(_nLocalStationAddress, _nThisStationAddress, true);
		}

		// hotkey messages******************************

		/// <summary>
		/// Sends the System_RequestHotkeyConfig message. For compaitibility with 480 Tablet Application.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendHotkeyRequest()
		{
			return SendHotkeyRequest(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_ReplyHotkeyConfigPart1 message. For compaitibility with 480 Tablet Application.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendHotkeyReply1()
		{
			return SendHotkeyReply1(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the System_ReplyHotkeyConfigPart2 message. For compaitibility with 480 Tablet Application.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendHotkeyReply2()
		{
			return SendHotkeyReply2(_nLocalStationAddress, _nThisStationAddress, true);
		}

		// Networking program messages *****************************

		/// <summary>
		/// Sends the Program_RequestCurrent message. Requests the number of the currently
		/// loaded program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramRequestCurrent()
		{
			return SendProgramRequestCurrent(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_ReplyCurrent message. Reports the number of the currently
		/// loaded program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber">program number</param>
		public bool SendProgramReplyCurrent(byte nProgramNumber)
		{
			return SendProgramReplyCurrent(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_RequestLoaded message. Requests the number of the last-loaded program on another device.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramRequestLoaded()
		{
			return SendProgramRequestLoaded(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_ReplyLoaded message. Report the number of the last-loaded program on another device.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber">program number</param>
		public bool SendProgramReplyLoaded(byte nProgramNumber)
		{
			return SendProgramReplyLoaded(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_RequestCurrentName message. Requests the name of the currently
		/// loaded program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramRequestCurrentName()
		{
			return SendProgramRequestCurrentName(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_ReplyCurrentName message. Reports the name of the currently
		/// loaded program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramReplyCurrentName(string sName)
		{
			return SendProgramReplyCurrentName(sName, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_RequestName message. Requests the name of the specified program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramRequestName(byte nProgramNumber)
		{
			return SendProgramRequestName(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}
		
		/// <summary>
		/// Sends the Program_ReplyName message. Reports the name of the specified program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramReplyName(byte nProgramNumber, string sName)
		{
			return SendProgramReplyName(nProgramNumber, sName, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_DoStore message. Stores the current config/parameters into the indicated program
		/// number and name.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber"> : 6 = target program number</param>
		/// <param name="sName"> : "INIT VOICE"  = target program name</param>
		/// <param name="bInsertMode"> : TRUE:  insert current program into target program number (shift others)</param>
		public bool SendProgramDoStore(byte nProgramNumber,
										string sName,
										bool bInsertMode)
		{
			return SendProgramDoStore(nProgramNumber, sName, bInsertMode,
									  _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_DidStore message. Confirms Program_DoStore.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber"> : 6 = target program number</param>
		/// <param name="bInsertMode"> : TRUE:  insert current program into target program number (shift others)</param>
		public bool SendProgramDidStore(byte nProgramNumber, bool bInsertMode)
		{
			return SendProgramDidStore(nProgramNumber, bInsertMode, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_DoRetrieve message. Load Config and update  all local parameters with target program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber"> : 6,  0..255 = program index to retrieve</param>
		public bool SendProgramDoRetrieve(byte nProgramNumber)
		{
			return SendProgramDoRetrieve(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_DidRetrieve message. Confirms Program_DoRetrieve.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber">: 6,  0..255 = program index to retrieve</param>
		public bool SendProgramDidRetrieve(byte nProgramNumber)
		{
			return SendProgramDidRetrieve(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_DoLoad message. Load the current program configuration to the DSPs, set the Flash
		/// parameters to match RAM parameters.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramDoLoad()
		{
			return SendProgramDoLoad(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_DidLoad message. Confirms Program_DoLoad.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber"> : 6, current program</param>
		/// <param name="nFXChecksum"> 5, current checksum info</param>
		/// <param name="nParameterChecksum"> 1, current checksum info</param>
		public bool SendProgramDidLoad(byte nProgramNumber, byte nFXChecksum, byte nParameterChecksum)
		{
			return SendProgramDidLoad(nProgramNumber, nFXChecksum, nParameterChecksum,
									  _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_Request message. Requests the entire contents of the program in the Flash
		/// memory.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramRequest(byte nProgramNumber)
		{
			return SendProgramRequest(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_ReplyUploadHeader message. Header HOST sends to confirm a Program_Request.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramDumpVersion">internal structure version #</param>
		/// <param name="nNumberBlocks">parts of the memory dump that will follow (usually 2)</param>
		public bool SendProgramReplyUploadHeader(	byte nProgramNumber,
													short nProgramDumpVersion,
													byte nNumberBlocks)
		{
			return SendProgramReplyUploadHeader(nProgramNumber, nProgramDumpVersion, nNumberBlocks, 
												_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_ReplyBulkData message. HOST dumps this after a Program_Request to requesting device.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramReplyBulkData(byte nProgramNumber,		// program which is being dumped
											byte nBlockNumber,			// which piece of the memory dump this is
											byte nBlockSize,			// how many bytes of the memory dump this block
											short nBlockOffset,		// where in the memory dump this block begins
											byte[] Data)				// memory dump contents
		{
			return SendProgramReplyBulkData(nProgramNumber, nBlockNumber, nBlockSize, nBlockOffset, Data, _nLocalStationAddress,
											_nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_DoStartDownload message. This message tells HOST we're going to send it a new program.
		/// This will result in a Program_DidStartDownload message back from HOST.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber">program we're sending</param>
		/// <param name="nProgramDumpVersion">version of internal Flash structure</param>
		/// <param name="nNumberBlocks">number of blocks in data transfer</param>
		public bool SendProgramDoStartDownload(	byte nProgramNumber,
												short nProgramDumpVersion,
												byte nNumberBlocks)
		{
			return SendProgramDoStartDownload(nProgramNumber, nProgramDumpVersion, nNumberBlocks,
											  _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_WriteBulkData message. After receiving a Program_DidStartDownload from HOST, this is
		/// the message we send to HOST to send it a new program.  This writes a chunk of the memory dump structure.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber">number of program being updated</param>
		/// <param name="nBlockNumber">block in the data stream we will be sending</param>
		/// <param name="nBlockSize">size (in bytes) of block being sent</param>
		/// <param name="nBlockOffset">byte location in data structure for this data</param>
		/// <param name="Data">the actual data, some chunk of a memory dump structure</param>
		public bool SendProgramWriteBulkData(	byte nProgramNumber,
												byte nBlockNumber,
												byte nBlockSize,
												short nBlockOffset,
												byte[] Data)
		{
			return SendProgramWriteBulkData(nProgramNumber, nBlockNumber, nBlockSize, nBlockOffset, Data,
											_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_DoEndDownload message. This tells HOST the data transfer is complete. HOST will eventually
		/// respond with a Program_DidEndDownload.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber">program number being sent</param>
		public bool SendProgramDoEndDownload(byte nProgramNumber)
		{
			return SendProgramDoEndDownload(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_DidEndDownload message. This acknowledges the Program_DoEndDownload message.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber">Program number acknowledged</param>
		public bool SendProgramDidEndDownload(byte nProgramNumber)
		{
			return SendProgramDidEndDownload(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_RequestFormat message. Request the memory map for Program memory requrested.
		/// HOST sends a Program_ReplyFormat message back as a response.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramRequestFormat(byte nProgramNumber)
		{
			return SendProgramRequestFormat(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_ReplyFormat message. Gives memory bank structures so parameters within those memory
		/// banks may be edited or created.  In this way, additional modes may be added to existing processors
		/// simply by updating program memory in the field without making a change to the software.
		/// </summary>
		/// <returns> true, if send was successful </returns>	
		public bool SendProgramReplyFormat(
			byte nProgramNumber,		// program # we will be modifying, = PROTOCOL_PROGRAM_ALL for all
			short nProgramDumpVersion,	// version of protocol to use. use PROTOCOL_VERSION_NUMBER
			short nNameBase,			// the offset into the API prog record struct where the asciiz program name begins
			short nPreEQModeBase,		// API prog record struct where the preEQ mode bank begins
			short nDynamicsModeBase,	// API prog record struct where the dynamics mode bank begins
			short nXoverModeBase,		// API prog record struct where the x_over mode bank begins
			short nFXTableBase,			// offset into program struct where FX index bank begins
			byte nFXTableIndexSize,		// size of the FX index bank, in bytes each
			byte nFXTableEntrySize,		// How much data each FX index represents in a FX table
			short nCoefChangeBase,		// Base of Coefficient change table
			byte nCoefTableIndexSize,	// Index size of coefficient change table in bytes
			byte nCoefTableEntrySize,	// Size of each entry in a coefficient table
			short nParameterTableBase,	// API Program record struct, where the parameters begin
			byte nParameterTableIndexSize // Size of the parameter index table. 
			)
		{
			return SendProgramReplyFormat(
				nProgramNumber, nProgramDumpVersion, nNameBase, nPreEQModeBase, nDynamicsModeBase, nXoverModeBase,
				nFXTableBase, nFXTableIndexSize, nFXTableEntrySize, nCoefChangeBase, nCoefTableIndexSize, nCoefTableEntrySize,
				nParameterTableBase, nParameterTableIndexSize,
				_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_RequestGlobalData message. Get some general information from the host.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendProgramRequestGlobalData()
		{
			return SendProgramRequestGlobalData(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Program_ReplyGlobalData message. Host sends this as a reply to Program_RequestGlobalData.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nNumberUserPrograms">number num programs stored in each memory (user editable) bank</param>
		/// <param name="nNumberFactoryPrograms">number of programs stored in each memory (factory editable) bank</param>
		/// <param name="nProgramDumpVersion"> version of programming structure that host device uses</param>
		public bool SendProgramReplyGlobalData(	short nNumberUserPrograms,
												short nNumberFactoryPrograms,
												short nProgramDumpVersion)
		{
			return SendProgramReplyGlobalData(nNumberUserPrograms, nNumberFactoryPrograms, nProgramDumpVersion,
											  _nLocalStationAddress, _nThisStationAddress, true);
		}

		// Networking config messages *****************************

		/// <summary>	
		/// Sends the Config_RequestAll message. Request current programs's input, output, fx chain architecture, fx and
		/// coefficients. This will be returned with each fx architecuter entry one message per, followed by a 
		/// plethora of messages relaying input assignments, fx messages, coefficient messages, and finally a
		/// Config_ReplyConfig message, which acts as a signal that the data transfer is over.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendConfigRequestAll(byte nProgramNumber)
		{
			return SendConfigRequestAll(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_DoStart message. First step writing config changes to the DSPs.  Guaranteed. Resends until acknowledge received.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendConfigDoStart()
		{
			return SendConfigDoStart(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_DoEnd message. Last step writing changes to DSPs. Resends until acknowledge received. Atomically accepts changes
		/// to DSPs from earlier do starts messages.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendConfigDoEnd()
		{
			return SendConfigDoEnd(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_WriteFXData message. Calls either Dsp_Write_Action or FX_RT_Redefine. Sometimes can
		/// direct DSPs which are removed from the signal path, where Fx_RT_Redefine doesn't allow DSPs to be removed
		/// from the chain, and Dsp_Write_Action does. Typically, FX_RT_Redefine is more efficient.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">fx chain position address we're writing to</param>
		/// <param name="nFXNumber">effect number this fx slot is going to contain</param>
		/// <param name="nInputChannel">input channel to this effect</param>
		/// <param name="nOutputChannel">output channel this effect is fed into</param>
		/// <param name="nInputFX">actual input source to this effect</param>
		/// <param name="nOutputFX">actual destination for this effect</param>
		/// <param name="nFXPosition">this FX's position in the FX chain</param>
		/// <param name="nNumberParams">number of parameters we're going to initialize with</param>
		/// <param name="Parameters">actual values, sometimes 16 bit, sometimes but rarely 32 bit</param>
		public bool SendConfigWriteFXData(
			byte nCfx,
			byte nFXNumber,
			byte nInputChannel,
			byte nOutputChannel,
			byte nInputFX,
			byte nOutputFX,
			byte nFXPosition,
			byte nNumberParams,
			short [] Parameters)
		{
			return SendConfigWriteFXData(nCfx, nFXNumber, nInputChannel, nOutputChannel, nInputFX, nOutputFX,
				nFXPosition, nNumberParams, Parameters, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_RequestFXData message. Request information on current fx chain for given fx position address.
		/// Sends back a Config_ReplyFXData.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">Fx chain index we're interested in</param>
		public bool SendConfigRequestFXData(byte nCfx)
		{
			return SendConfigRequestFXData(nCfx, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_ReplyFXData message. Tells how the current fx chain is constructed.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">FX index this reply is for</param>
		/// <param name="nFXNumber">effect =1..?</param>
		/// <param name="nInputChannel">input channel</param>
		/// <param name="nOutputChannel">output channel</param>
		/// <param name="nInputFX">previous FX source</param>
		/// <param name="nOutputFX">next FX sink</param>
		/// <param name="nFXPosition">position in the FX chain</param>
		/// <param name="nNumberParams">number of parameters for this FX</param>
		public bool SendConfigReplyFXData(
			byte nCfx,
			byte nFXNumber,
			byte nInputChannel,
			byte nOutputChannel,
			byte nInputFX,
			byte nOutputFX,
			byte nFXPosition,
			byte nNumberParams)
		{
			return SendConfigReplyFXData(nCfx, nFXNumber, nInputChannel, nOutputChannel, nInputFX, nOutputFX,
				nFXPosition, nNumberParams, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_WriteNumberFX message. Sets number of fx chain positions between input and outputs. Calls
		/// SetNumberFX, sets an internal variable within the Fx_Config_dsp, and calls FX_RT_Set_Number_FX.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nNumberFX">total number of fx chain positions (between input and output)</param>
		public bool SendConfigWriteNumberFX(byte nNumberFX)
		{
			return SendConfigWriteNumberFX(nNumberFX, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_RequestNumberFX message. Request the total number of fx chain positions. This is a little
		/// bit deceiving, and effectively asking for the total number of fx chain positions MINUS 2 (because typically
		/// there are two of them, hard configured between the inputs and outputs, which aren't programmable).
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendConfigRequestNumberFX()
		{
			return SendConfigRequestNumberFX(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_ReplyNumberFX message. Gives total number of fx chain positions. This is a little
		/// bit deceiving, and effectively asking for the total number of fx chain positions MINUS 2 (because typically
		/// there are two of them, hard configured between the inputs and outputs, which aren't programmable).
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nNumberFX">total number of fx chain positions</param>
		public bool SendConfigReplyNumberFX(byte nNumberFX)
		{
			return SendConfigReplyNumberFX(nNumberFX, _nLocalStationAddress, _nThisStationAddress, true);
		}
		
		/// <summary>
		/// Sends the Config_RequestFXName message. HOST sends back the name of this effect.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nFXNum">fx sequence number of effect</param>
		public bool SendConfigRequestFXName(byte nFXNum)
		{
			return SendConfigRequestFXName(nFXNum, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_ReplyFXName message. HOST gives us the name of the effect living at this fx chain
		/// position.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nFXNum">fx chain sequence position</param>
		/// <param name="sName">name of effect at this position</param>
		public bool SendConfigReplyFXName(byte nFXNum, string sName)
		{
			return SendConfigReplyFXName(nFXNum, sName, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_RequestFXInOut message. Send this to some device with a syscon connected.
		/// Requests how a syscon device is wired into the effects chain.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nFXNum">fx chain sequence index</param>
		public bool SendConfigRequestFXInOut(byte nFXNum)
		{
			return SendConfigRequestFXInOut(nFXNum, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_ReplyFXInOut message. Visa versa to request. Tells how a syscon device is inserted into
		/// the effects chain.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nFXNum">fx chain sequence index</param>
		/// <param name="nNumberInputFX">number of effects that feed INT the syscon device</param>
		/// <param name="nNumberOutputFX">output of the syscon device, number of effects that it feeds OUT OF</param>
		public bool SendConfigReplyFXInOut(byte nFXNum, byte nNumberInputFX, byte nNumberOutputFX)
		{
			return SendConfigReplyFXInOut(nFXNum, nNumberInputFX, nNumberOutputFX, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_RequestCurrentPreEQ31 message. Usually a control surface will just use the
		/// Config_RequestAll messages to determine the status of controls, but this may be faster, requesting
		/// the 31 band EQ's state.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendConfigRequestCurrentPreEQ31()	// get current 31 band eq config
		{
			return SendConfigRequestCurrentPreEQ31(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_ReplyCurrentPreEQ31 message. Tell 31 band EQ's status.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nEQType">which EQ is this relating to?</param>
		/// <param name="nCfx">irrelevant</param>
		/// <param name="nInChan">input channel of EQ of interest</param>
		/// <param name="nFirstCparam">offset into parameter table for first level of this group</param>
		/// <param name="Levels">EQ band levels</param>
		public bool SendConfigReplyCurrentPreEQ31(
			byte nEQType,
			byte nCfx,
			byte nInChan,
			byte nFirstCparam,
			byte[] Levels)
		{
			return SendConfigReplyCurrentPreEQ31(nEQType, nCfx, nInChan, nFirstCparam, Levels, 
									_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_RequestNumberParams message. HOST sends back how many parameters a given fx has. Useful
		/// for udpating.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nFXNumber">requested effect</param>
		public bool SendConfigRequestNumberParams(byte nFXNumber)
		{
			return SendConfigRequestNumberParams(nFXNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}
		
		/// <summary>
		/// Sends the Config_ReplyNumberParams message. HOST relays requested fx's supported parameter count.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nFXNumber">effect number relaying</param>
		/// <param name="nNumberParams">number params</param>
		public bool SendConfigReplyNumberParams(byte nFXNumber, byte nNumberParams)
		{
			 return SendConfigReplyNumberParams(nFXNumber, nNumberParams, _nLocalStationAddress, _nThisStationAddress, true); 
		}

		/// <summary>
		/// Sends the Config_RequestOutputNames message.  Retrieves the user-defined names for the 16 output channels
		/// in the requested program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nProgramNumber">which program we wish to know the names for</param>
		public bool SendConfigRequestOutputNames(byte nProgramNumber)
		{
			return SendConfigRequestOutputNames(nProgramNumber, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_ReplyOutputNamese message.  Retrieves the user-defined output names in the currently loaded program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="sNames"> such as:  { "ANALOG 1", "ANALOG 2", "ANALOG 3", "ANALOG 4", "ANALOG R", "DIG R/L",
		///								   "HEADPHONE", "TO 3100", "AFL", "PFL", "MONO", "USER 1", "USER 2",
		///								   "USER 3", "USER 4"};</param>
		/// <param name="nProgramNum"> program these names are currently saved in.</param>
		public bool SendConfigReplyOutputNames(string[] sNames, byte nProgramNum)
		{
			return SendConfigReplyOutputNames(sNames, nProgramNum, _nLocalStationAddress, _nThisStationAddress, true);
		}
		
		/// <summary>
		/// Sends the Config_RequestCurrentOutputNames  message.  Retrieves the user-defined names for the 16 output
		/// channels in the currently loaded program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendConfigRequestCurrentOutputNames()
		{
			return SendConfigRequestCurrentOutputNames(_nLocalStationAddress, _nThisStationAddress, true);
		}

			/// <summary>
		/// Sends the Config_ReplyCurrentOutputNames message.  Retrieves the user-defined output names in the currently loaded program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="sNames"> such as:  { "ANALOG 1", "ANALOG 2", "ANALOG 3", "ANALOG 4", "ANALOG R", "DIG R/L",
		///								   "HEADPHONE", "TO 3100", "AFL", "PFL", "MONO", "USER 1", "USER 2",
		///								   "USER 3", "USER 4"};</param>
		public bool SendConfigReplyCurrentOutputNames(string[] sNames)
		{
			return SendConfigReplyCurrentOutputNames(sNames, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_RequestAll message. Get all fx parameters for current program. This will get as many
		/// bulk transfer messages as it takes to encompass all of the parameters for all of the fx in the current
		/// program.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendParamRequestAll()
		{
			return SendParamRequestAll(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_WriteAllInFX message. Tells HOST to inject all of the parameters included in the
		/// included fx param table. Overwrites what we have in that fx param table with what's coming out of
		/// the DSPs. From then until we move another FX or change program, that fx param table is frozen
		/// unless we call Parameter_Write
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">FX we're writing all parameters to</param>
		/// <param name="nNumberParams">number parameters we're writing to this fx</param>
		/// <param name="Parameters">thos actual parameters</param>
		public bool SendParamWriteAllInFX(byte nCfx, byte nNumberParams, short[] Parameters)
		{
			return SendParamWriteAllInFX(nCfx, nNumberParams, Parameters, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_RequestAllInFX message. Get all parameters attached to a given fx. Now that me've
		/// given them their own program class, they can get parameters for an fx that doesn't live in the
		/// current program. They'll get these parameters in response.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">Fx index asking for its paramters</param>
		public bool SendParamRequestAllInFX(byte nCfx)
		{
			return SendParamRequestAllInFX(nCfx, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_ReplyAllInFX message. Relays all of the fx parameters attached to the
		/// fx index requested.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nSourceID">which DSP is telling us this</param>
		/// <param name="nCfx">fx index of those parameters</param>
		/// <param name="nNumberParams">total number parameters for this fx</param>
		/// <param name="Parameters">actual parameters</param>
		public bool SendParamReplyAllInFX(
			byte nSourceID,
			byte nCfx,
			byte nNumberParams,
			short [] Parameters)
		{
			return SendParamReplyAllInFX(nSourceID, nCfx, nNumberParams, Parameters, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_Write message. Send parameter value to HOST device, so that it will inject it into the
		/// DSP. Stores setting.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">Fx index we're writing parameter for</param>
		/// <param name="nCparam">parameter index to write to</param>
		/// <param name="nCval">value to write at parameter index</param>
		public bool SendParamWrite(	byte nCfx,
									byte nCparam,
									short nCval)
		{
			return SendParamWrite(nCfx, nCparam, nCval, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Paramter_Request message. Request the current setting of a given fx parameter. Will result in 
		/// HOST returning Parameter_Reply.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">Fx address of parameter we're looking for</param>
		/// <param name="nCparam">index of parameter for that fx</param>
		public bool SendParamRequest(byte nCfx, byte nCparam)
		{
			return SendParamRequest(nCfx, nCparam, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_Reply message.  Relay the current setting of a given fx parameter.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nSourceID">where is this particular packet coming from</param>
		/// <param name="nCfx">Fx address of parameter we're looking for</param>
		/// <param name="nCparam">parameter index of fx param we're looking for</param>
		/// <param name="nCval">actual value of fx param</param>
		public bool SendParamReply(byte nSourceID, byte nCfx, byte nCparam, short nCval)
		{
			return SendParamReply(nSourceID, nCfx, nCparam, nCval, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_RequestInputType message. For a given fx parameter, get some useful
		/// display information, like what string to show on a line display, what type of parameter
		/// it is, for instance threshold, ratio, level, etc, and possibly the label string to show
		/// on a touch screen GUI for it.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">fx index</param>
		/// <param name="nCparam">parameter index</param>
		public bool SendParamRequestInputType(byte nCfx, byte nCparam)
		{
			return SendParamRequestInputType(nCfx, nCparam, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_ReplyInputType message. Relay some useful display information for a given fx parameter.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">fx index param we're setting</param>
		/// <param name="nCparam">parameter index</param>
		/// <param name="nCtype">what type of parameter, such as ratio, threshold, level</param>
		public bool SendParamReplyInputType(	byte nCfx,	byte nCparam, byte nCtype)
		{
			return SendParamReplyInputType(nCfx, nCparam, nCtype, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_RequestPromptString message. Ask HOST for a prompt string for a given fx parameter.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">fx index</param>
		/// <param name="nCparam">parameter index</param>
		public bool SendParamRequestPromptString(byte nCfx, byte nCparam)
		{
			return SendParamRequestPromptString(nCfx, nCparam, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_ReplyPromptString message. Return to requesting device a prompt string to use for a
		/// given fx parameter.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">fx index parameter we're replying for</param>
		/// <param name="nCparam">parameter index</param>
		/// <param name="sPrompt">prompt string we suggest to use</param>
		public bool SendParamReplyPromptString(byte nCfx, byte nCparam, string sPrompt)
		{
			return SendParamReplyPromptString(nCfx, nCparam, sPrompt, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_RequestMaxSelect message.  Primarily used when a computer control device is parsing
		/// a program, and needs to know how many states a particular type of control can represent.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCtype">Control type of interest; Level, ratio, etc</param>
		public bool SendParamRequestMaxSelect(byte nCtype)
		{
			return SendParamRequestMaxSelect(nCtype, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_ReplyMaxSelect message. Return number of useable states for a given type of parameter, such
		/// as ratio or threshold or level.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCtype">Control type we're prepareing to relay # states for</param>
		/// <param name="nMaxValue">Number of states this class of control can represent.</param>
		public bool SendParamReplyMaxSelect(byte nCtype, short nMaxValue)
		{
			return SendParamReplyMaxSelect(nCtype, nMaxValue, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Button_DoPress message.  This allows a control surface to invoke an FP3 hotkey without it
		/// needing to know what function that hotkey currently happens to invoke.  For instance, a UI control unit
		/// should be aware of the fact that button 2 has a number 2 printed next to it, and allow the TELVERO GUI 
		/// software to drive it's own user interface with regard to what those buttons do.  If the control surface
		/// is also concerned with driving a GUI, it should listen as if it were the host device for incoming button
		/// press messages, and interpret them for itself.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nKeyValue">which key is being pressed (which button, or host device)</param>
		/// <param name="nCount">if 5, it's repeated five times for a simple press, it means the button was pressed
		///	and held now repeated five times after intial press event
		///  if 1, not button held, repeating it's just getting more presses to same key</param>
		public bool SendButtonDoPress(byte nKeyValue, byte nCount)
		{
			return SendButtonDoPress(nKeyValue, nCount, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the ParamType_RequestString message. Request the string equivalent of a given fx parameter type
		/// to display, such as on a line display.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nType">The fx parameter type being queried (such as ratio or threshold)</param>
		/// <param name="nValue">The state we're interested in, 0..32767  (such as 2:1 or 17 DB or INF)</param>
		public bool SendParamTypeRequestString(byte nType, short nValue)
		{
			return SendParamTypeRequestString(nType, nValue, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the ParamType_ReplyString message. Relay the string equivalent of a given parameter type and
		/// setting.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendParamTypeReplyString(byte nType, short nValue, string sString)
		{
			return SendParamTypeReplyString(nType, nValue, sString, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Paramter_RequestString message.  Request the string equivalent of a state of a given
		/// parameter on a given fx.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">fx index</param>
		/// <param name="nCparam">parameter index</param>
		public bool SendParamRequestString(byte nCfx, byte nCparam)
		{
			return SendParamRequestString(nCfx, nCparam, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Parameter_ReplyString message. Relays the string equivalent of a state of a given
		/// parameter on a given fx.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">fx index for parameter</param>
		/// <param name="nCparam">parameter index</param>
		/// <param name="sString">equivalent string value for parameter, for instane 'INF"</param>
		public bool SendParamReplyString(byte nCfx, byte nCparam, string sString)
		{
			return SendParamReplyString(nCfx, nCparam, sString, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the UI_DoAttach. This message gets sent only to the FP3-PRO. It tells the FP3 that the surface device
		/// is about to start talking to it.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendUIDoAttach(byte nDrawProgScreen)
		{
			return SendUIDoAttach(nDrawProgScreen, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the UI_DoRelease. Release control of the hardware back to the FP3.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendUIDoRelease()
		{
			return SendUIDoRelease(_nLocalStationAddress, _nThisStationAddress, true);
		}

		 /// <summary>
		 /// Sends an arbitrary set of messages as efficiently as it can to an arbitrary set of
		 /// recipients, all within one message structure.
		 /// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nBundleType">Type of message bundle. 'Live' now by convention</param>
		/// <param name="nBundleSize">Actual byte size of the data structure we're sending</param>
		/// <param name="Bundle">The actual contents of the messageBundle</param>
		public bool SendUIDoBundle(short nBundleType, byte nBundleSize, byte[] Bundle)
		{
			return SendUIDoBundle(nBundleType, nBundleSize, Bundle, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_RequestMuteStatus message.  Get mute status of 16 mutable channels.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendConfigRequestMuteStatus()
		{
			return SendConfigRequestMuteStatus(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_ReplyMuteStatus message. Bitfield of current mute status of 16 mutable
		/// channels (A/B outputs, ADAT outputs, Guitar in and MIDI in of FP3-PRO).
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nMuteStatus">bit oriented (16) channel mute state</param>
		public bool SendConfigReplyMuteStatus(byte nMuteStatus)
		{
			return SendConfigReplyMuteStatus(nMuteStatus, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_WriteSystemMute message.  Uses a storage location for
		/// FP3-PRO specific hardware.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nSystemMute">from 0 to 4 as appropriate, none, output muted, input muted, both
		///	MIDI muted. (5, MIDI out muted, reserved for future implementation)</param>
		public bool SendConfigWriteSystemMute(byte nSystemMute)
		{
			return SendConfigWriteSystemMute(nSystemMute, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_ReplySystemMute message. Sort of a response
		/// for use on FP3-PRO to WriteSystemMute message.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nSystemMute">current settings balance of 16 channels, not real system mute settings made for FP3-PRO</param>
		public bool SendConfigReplySystemMute(byte nSystemMute)
		{
			return SendConfigReplySystemMute(nSystemMute, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_RequestSystemMute message. Get the FP3's System_Mute, which is
		/// the total of the 16 current mute settings of the mutable channels. Made for FP3-PRO.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendConfigRequestSystemMute()
		{
			return SendConfigRequestSystemMute(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Config_WriteMuteStatus message.  Set the whole panoply of 16 channels all at once.
		/// Subsequent calls without a DoEnd won't do anything.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nMuteStatus">Bitfield of 16 channel mute states.</param>
		public bool SendConfigWriteMuteStatus(byte nMuteStatus)
		{
			return SendConfigWriteMuteStatus(nMuteStatus, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Utility_Request message.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendUtilityRequest()
		{
			return SendUtilityRequest(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Utility_Reply message.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendUtilityReply(byte[] Data)
		{
			return SendUtilityReply(Data, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Utility_RequestAFL message. Request AFS band properties -- fixed center freq, width adjust,
		/// and percent cut (small, medium, large).
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendAflRequest()
		{
			return SendAflRequest(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Utility_ReplyAFL message. Returns AFS band properties -- fixed center freq, width adjust,
		/// and percent cut (small, medium, large).
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendAflReply()
		{
			return SendAflReply(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Utility_RequestAFS message. Ask HOST for the parameters of an individual AFS band. Though we
		/// ask for an individual one, we'll get all 24 of them.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">fx index for the AFS fx processor parameter space</param>
		/// <param name="nFilter">band # we want</param>
		public bool SendAfsRequest(byte nCfx, byte nFilter)
		{
			return SendAfsRequest(nCfx, nFilter, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Utility_ReplyAFS message. Relays AFS band attenuation. See Utility_RequestAFS message.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nCfx">fx index of item we're storing data about</param>
		/// <param name="nFilter">filter also known as band</param>
		/// <param name="bin">AFS table index</param>
		/// <param name="nCutDepth">Cut Depth, example: 28=small, 20=med, 15=large</param>
		/// <param name="nWidth">bandwidth</param>
		public bool SendAfsReply(	byte nCfx,
									byte nFilter,
									ushort bin,
									byte nCutDepth,
									byte nWidth,
									float P)
		{
			return SendAfsReply(nCfx, nFilter, bin, nCutDepth, nWidth, P,
								_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Utility_Request485FDProtocol message. FDD2 software remnant.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendUtilityRequest485FDProtocol()
		{
			return SendUtilityRequest485FDProtocol(_nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Utility_Reply485FDProtocol message. FDD2 software remnant.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		public bool SendUtilityReply485FDProtocol(byte nProtocol485FD)
		{
			return SendUtilityReply485FDProtocol(nProtocol485FD, _nLocalStationAddress, _nThisStationAddress, true);
		}
		
		/// <summary>
		/// Sends the Channel_RequestConfig message. This is to enable a method of associating two aspects of channel operation. The FP3-PRO
		/// device can use these associations to store unbound aspects of channel parameter storage, such as metering and bargraphing changes.
		///	Many of the personalities of bound entities function in this way, such as channel selection, flipping, metering, input channel
		///	selection. The unbound personalities, such as analog versus digital or left versus right, are managed by the host device directly
		///	without the need for the Channel_RequestConfigMessage.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nChannel">channel, 0..255</param>
		/// <param name="nFormat">0 1 ch analog, 1 2 ch analog (fdd2),(l/r seems unused) 2 4 ch ADAT, 3 2ch SPDIF, 4 Guitar hex (unused), 5 MIDI</param>
		/// <param name="nUiDisplay">AES=0,ADAT=1,SPDIF (2 and 3)=2,Analog(4567)=3,Tab(8-B)=4,Guitar(c)=5,MIDI=6,Null minus control=7,
		/// case of unknown channel=255</param>
		public bool SendChannelRequestConfig(	byte nChannel,
												byte nFormat,
												byte nUiDisplay)
		{
			return SendChannelRequestConfig(nChannel, nFormat, nUiDisplay, _nLocalStationAddress, _nThisStationAddress, true);
		}

		/// <summary>
		/// Sends the Channel_ReplyConfig message. Relays group metering data that used to be generated in the Channel_WriteAnalog and the
		///	Channel_WriteDigital messages. This is to enable a method of associating media type with space allocation within the meters. These
		/// fields are not traditionally part of the messages, they have been added as associative data and act as a history book. For example
		/// if surface implements change-behavior (see API 4.17) based on this message, it will not pick up on changes of input channel type
		/// (written via Config_WriteFXData messages), only on changes via Channel_RequestConfig.
		/// </summary>
		/// <returns> true, if send was successful </returns>
		/// <param name="nChannel">channel, 0..255</param>
		/// <param name="nFormat">0 1 ch analog, 1 2 ch analog (fdd2),(l/r seems unused) 2 4 ch ADAT, 3 2ch SPDIF, 4 Guitar hex (unused), 5 MIDI</param>
		/// <param name="nUiDisplay">AES=0,ADAT=1,SPDIF (2 and 3)=2,Analog(4567)=3,Tab(8-B)=4,Guitar(c)=5,MIDI=6,Null minus control=7,
		/// case of unknown channel=255</param>
		public bool SendChannelReplyConfig(byte nChannel,
											byte nFormat,
											byte nUiDisplay)
		{
			return SendChannelReplyConfig(nChannel, nFormat, nUiDisplay, 
				_nLocalStationAddress, _nThisStationAddress, true);
		}
        
        public telveroMessaging(Network.GUIConnection gc)
        {
            _GUIConnection = gc;
        }
        /// <summary>
        /// NetworkTrace toggles on and off the network message trace. This is useful
        /// for debugging system startup problems, and for making visual sense of the
        /// system at a macro level.
        /// </summary>
        public bool NetworkTrace
        {
			get
			{
				return _bNetworkTrace;
			}

            set
            {
				if (_bNetworkTrace != value)
				{
					_bNetworkTrace = value;

					if (value)
					{
						_TraceForm = new Trace();
						_TraceForm.Show();
					}
					else
					{
						_TraceForm.Close();
						_TraceForm = null;
					}
				}
            }
        }

		/// <summary>
		/// Starts the processing of a middle-layer TELVERO protocol.  The MessageProcessing 
		/// thread parses all inbound messages and handles all of the complicated control
		/// logic associated with handling them.
		/// </summary>
		public void Start()
		{
			if(_DispatchThread == null)
			{
				_DispatchThread = new Thread(new ThreadStart(ProcessInbound));
				_DispatchThread.Name = "DispatchThread";
				_DispatchThread.Priority = ThreadPriority.BelowNormal;
				_DispatchThread.Start();
			}
		}

		/// <summary>
		/// Stops the MessageProcessing thread.
		/// </summary>
		public void Stop()
		{
			if(_DispatchThread != null)
			{
				_DispatchThread.Abort();
				_DispatchThread = null;
			}
		}

        /// <summary>
        /// My address in the Hardware chain of devices.
        /// </summary>
        public byte LocalStation
        {
            get
            {
                return _nLocalStationAddress;
            }
        }

        /// <summary>
        /// My virtual address within the network packet I encapsulate.
        /// </summary>
        public byte MyAddress
        {
			get
			{
				return _nThisStationAddress;
			}
        }

		// simple message send methods
        /// <summary>
		/// Sends a simple network 'do you hear me' message of the form
		/// 00 00 cmd L S .. .. M_NETWORK_PING L S .. 00...
		/// 0 1  2   3 4 5  6  7  8               9 A B  C...
        /// </summary>
        public bool SendNetworkPing(byte nDestination, byte nSource) // rarely routed (0,0)
        {
            telveroMessages.M_NetworkPing msg = new telveroMessages.M_NetworkPing();

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_NetworkPing.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(	nDestination,
										nSource,
										(byte) Marshal.SizeOf(msg),
										true,
										msg,
										ti);
        }

		/*****************************************************************************
        * SendNetworkDidConfig
        *
        * Parameters :	DeviceList				a device list of 16 entries
        *				nDestination			Address of destination
        *				nSource					Address of source
        *				bGuaranteed				Need to guarantee?
        *
        * Returns    : bool			True if send was successful.
        * Description: Send a M_NETWORK_DID_CONFIG message.
        ****************************************************************************/  
		public bool SendNetworkDidConfig(byte[] DeviceList, byte nDestination, byte nSource, bool bGuaranteed)
		{
			if(DeviceList.Length != 16)
			{
				return false;
			}
			telveroMessages.M_NetworkDidConfig msg = new telveroMessages.M_NetworkDidConfig();
			DeviceList.CopyTo(msg.Devices, 0);
			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_NetworkDidConfig.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}

		/*****************************************************************************
		* SendNetworkIdentify
		*
		* Parameters :	nNetworkType			network sub code
		*				nDestination			Address of destination
		*				nSource					Address of source
		*				bGuaranteed				Need to guarantee?
		*
		* Returns    : bool			True if send was successful.
		* Description: Send a M_NETWORK_IDENTIFY message.
		****************************************************************************/
		public bool SendNetworkIdentify(byte nNetworkType, byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_NetworkIdentify msg = new telveroMessages.M_NetworkIdentify();
			msg.nNetworkType = nNetworkType;
			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_NetworkIdentify.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}

		/// <summary>
		/// Sends the M_GUI_IDENTIFY message.
		/// </summary>
		/// <param name="nVersionNumber">in X.XX format.</param>
		/// <param name="nDestination">Address of destination.</param>
		/// <param name="nSource">Address of source.</param>
		/// <param name="bGuaranteed">Need to guarantee?</param>
		/// <returns>TRUE if the message was sent successfully.</returns>
		public bool SendGuiIdentify(short nVersionNumber, byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_GuiIdentify msg = new telveroMessages.M_GuiIdentify();
			msg.nGuiVersion = nVersionNumber;

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_GuiIdentify.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}
		
		// System_
		public bool SendSystemDoSoftReset(byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_SystemDoSoftReset msg = new telveroMessages.M_SystemDoSoftReset();

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_SystemDoSoftReset.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}

		public bool SendSystemDoFactoryReset(byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_SystemDoFactoryReset msg = new telveroMessages.M_SystemDoFactoryReset();

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_SystemDoFactoryReset.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}

		public bool SendSystemDidPowerOnReset(byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_SystemDidPowerOnReset msg = new telveroMessages.M_SystemDidPowerOnReset();

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_SystemDidPowerOnReset.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}

		public bool SendSystemDidSoftReset(byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_SystemDidSoftReset msg = new telveroMessages.M_SystemDidSoftReset();

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_SystemDidSoftReset.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}

		public bool SendSystemDidFactoryReset(byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_SystemDidFactoryReset msg = new telveroMessages.M_SystemDidFactoryReset();

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_SystemDidFactoryReset.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}

		public bool SendSystemDoStartFlashDownload(byte nMemorySpace, byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_SystemDoStartFlashDownload msg = new telveroMessages.M_SystemDoStartFlashDownload();
			msg.nMemorySpace = nMemorySpace;

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_SystemDoStartFlashDownload.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}

		public bool SendSystemDidStartFlashDownload(byte nMemorySpace, byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_SystemDidStartFlashDownload msg = new telveroMessages.M_SystemDidStartFlashDownload();
			msg.nMemorySpace = nMemorySpace;

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_SystemDidStartFlashDownload.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}

		public bool SendSystemDoEndFlashDownload(byte nDestination, byte nSource, bool bGuaranteed)
		{
			telveroMessages.M_SystemDoEndFlashDownload msg = new telveroMessages.M_SystemDoEndFlashDownload();

			Trace.TraceMessageItem ti = null;
			if(NetworkTrace)
			{
				ti = new Trace.TraceMessageItem();
				ti._sMessageName = telveroMessages.M_SystemDoEndFlashDownload.MessageName;
				ti._sMessageData = msg.ToString();
			}
			return this.SendMessage(nDestination, nSource, (byte) Marshal.SizeOf(msg), bGuaranteed, msg, ti);
		}
    }
}
}
}
