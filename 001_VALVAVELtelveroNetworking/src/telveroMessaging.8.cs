using System;
using M = VALVAVEL.telvero.Networking.telveroMessages;

namespace VALVAVEL.telvero.Networking
{
	public partial class telveroMessaging
	{
		/// <summary>
		/// Raises the Receive event of each frame waiting on the GUI connection, and traces it when
		/// tracing is on. A frame whose type is not in the MessageTable raises nothing.
		/// </summary>
		private void DispatchInbound()
		{
			FRAME f;
			while ((f = _GUIConnection.ReceiveFrame()) != null)
			{
				M.T_MessageTableEntry entry = null;
				if (f.Data.Length >= 2)
				{
					M.MSGS type = M.MessageHelpers.TypeFromBytePtr(f.Data);
					foreach (M.T_MessageTableEntry e in M.MessageHelpers.MessageTable)
					{
						if (e.nMessageID == (Int16)type)
						{
							entry = e;
						}
					}
				}
				object Message = entry == null ? null : Raise((M.MSGS)entry.nMessageID, f, f.nDestination, f.nSource, f.Delivery == FRAME.DELIVER.GUARANTEED);

				Trace TraceForm = _TraceForm;
				if (TraceForm != null)
				{
					Trace.TraceMessageItem ti = new Trace.TraceMessageItem();
					ti._sMessageName = entry == null ? "unknown" : entry.sMessageName;
					ti._sMessageData = Message == null ? BitConverter.ToString(f.Data) : Message.ToString();
					ti._Dir = Trace.Direction.RECEIVE;
					ti._nTo = f.nDestination;
					ti._nFrom = f.nSource;
					ti._nLength = f.nLength;
					ti._bGuaranteed = f.Delivery == FRAME.DELIVER.GUARANTEED;
					ti._bDispatched = entry != null;
					TraceForm.AddMessageItem(ti);
				}
			}
		}

		/// <summary>
		/// Fills the message class of the frame and raises its event with the message's fields as the
		/// delegate lays them out, followed by the frame's destination d, source s and delivery g.
		/// Counts the message does not carry come from the frame length. Returns the filled message.
		/// The three messages that return null are read from the frame's bytes directly: their classes
		/// hold an array of classes without a marshalled size, or a two-dimensional array, which the
		/// marshaller cannot fill.
		/// </summary>
		private object Raise(M.MSGS type, FRAME f, byte d, byte s, bool g)
		{
			switch (type)
			{
				case M.MSGS.MSG_NETWORK_PING: { var m = Read<M.M_NetworkPing>(f); ReceiveNetworkPing?.Invoke(d, s); return m; }
				case M.MSGS.MSG_NETWORK_DID_CONFIG: { var m = Read<M.M_NetworkDidConfig>(f); ReceiveNetworkDidConfig?.Invoke(m.Devices, d, s, g); return m; }
				case M.MSGS.MSG_NETWORK_IDENTIFY: { var m = Read<M.M_NetworkIdentify>(f); ReceiveNetworkIdentify?.Invoke(m.nNetworkType, d, s, g); return m; }
				case M.MSGS.MSG_GUI_IDENTIFY: { var m = Read<M.M_GuiIdentify>(f); ReceiveGuiIdentify?.Invoke(m.nGuiVersion, d, s, g); return m; }
				case M.MSGS.MSG_NETWORK_NOW_INACTIVE: { var m = Read<M.M_NetworkNowInactive>(f); ReceiveNetworkNowInactive?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_NETWORK_NOW_ACTIVE: { var m = Read<M.M_NetworkNowActive>(f); ReceiveNetworkNowActive?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_SOFT_RESET: { var m = Read<M.M_SystemDoSoftReset>(f); ReceiveSystemDoSoftReset?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_FACTORY_RESET: { var m = Read<M.M_SystemDoFactoryReset>(f); ReceiveSystemDoFactoryReset?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_POWER_ON_RESET: { var m = Read<M.M_SystemDidPowerOnReset>(f); ReceiveSystemDidPowerOnReset?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_SOFT_RESET: { var m = Read<M.M_SystemDidSoftReset>(f); ReceiveSystemDidSoftReset?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_FACTORY_RESET: { var m = Read<M.M_SystemDidFactoryReset>(f); ReceiveSystemDidFactoryReset?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_START_FLASH_DOWNLOAD: { var m = Read<M.M_SystemDoStartFlashDownload>(f); ReceiveSystemDoStartFlashDownload?.Invoke(m.nMemorySpace, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_START_FLASH_DOWNLOAD: { var m = Read<M.M_SystemDidStartFlashDownload>(f); ReceiveSystemDidStartFlashDownload?.Invoke(m.nMemorySpace, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_END_FLASH_DOWNLOAD: { var m = Read<M.M_SystemDoEndFlashDownload>(f); ReceiveSystemDoEndFlashDownload?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_END_FLASH_DOWNLOAD: { var m = Read<M.M_SystemDidEndFlashDownload>(f); ReceiveSystemDidEndFlashDownload?.Invoke(m.nChecksum, m.nNumberBlocks, m.nMemorySpace, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_WRITE_FLASH: { var m = Read<M.M_SystemDoWriteFlash>(f); ReceiveSystemDoWriteFlash?.Invoke(m.nAddress, m.nBlockNumber, m.DataSize(f.nLength), Part(m.Data, 0, m.DataSize(f.nLength)), d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_WRITE_FLASH: { var m = Read<M.M_SystemDidWriteFlash>(f); ReceiveSystemDidWriteFlash?.Invoke(m.nBlockNumber, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REQUEST_DEVICE_DATA: { var m = Read<M.M_SystemRequestDeviceData>(f); ReceiveSystemRequestDeviceData?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REPLY_DEVICE_DATA: { var m = Read<M.M_SystemReplyDeviceData>(f); ReceiveSystemReplyDeviceData?.Invoke(m.nSpare, m.nShippingVerNum, m.nReleaseSubVerNum, m.nSubVersionMSN, m.nSubVersionLSN, m.nDeviceID, m.nHardwareVerMSN, m.nHardwareVerLSN, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_WRITE_DEVICE_NAME: { var m = Read<M.M_SystemWriteDeviceName>(f); ReceiveSystemWriteDeviceName?.Invoke(Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REQUEST_DEVICE_NAME: { var m = Read<M.M_SystemRequestDeviceName>(f); ReceiveSystemRequestDeviceName?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REPLY_DEVICE_NAME: { var m = Read<M.M_SystemReplyDeviceName>(f); ReceiveSystemReplyDeviceName?.Invoke(Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_ATTACH: { var m = Read<M.M_SystemDoAttach>(f); ReceiveSystemDoAttach?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_RELEASE: { var m = Read<M.M_SystemDoRelease>(f); ReceiveSystemDoRelease?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REQUEST_STATE: { var m = Read<M.M_SystemRequestState>(f); ReceiveSystemRequestState?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REPLY_STATE: { var m = Read<M.M_SystemReplyState>(f); ReceiveSystemReplyState?.Invoke(m.nCurrentLand, m.nCurrentPage, m.nCfx, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_WRITE_STATE: { var m = Read<M.M_SystemWriteState>(f); ReceiveSystemWriteState?.Invoke(m.nCurrentLand, m.nCurrentPage, m.nCfx, d, s, g); return m; }
				case M.MSGS.MSG_ERROR_INVALID_MESSAGE: { var m = Read<M.M_ErrorInvalidMessage>(f); ReceiveErrorInvalidMessage?.Invoke(m.nReceivedMsgType, m.nReceivedLength, d, s, g); return m; }
				case M.MSGS.MSG_ERROR_INVALID_LENGTH: { var m = Read<M.M_ErrorInvalidLength>(f); ReceiveErrorInvalidLength?.Invoke(m.nReceivedMsgType, m.nReceivedLength, d, s, g); return m; }
				case M.MSGS.MSG_ERROR_INVALID_PARAMETER: { var m = Read<M.M_ErrorInvalidParameter>(f); ReceiveErrorInvalidParameter?.Invoke(m.nReceivedMsgType, m.nParameterCode, m.nOptionalData, m.nOptionalData2, d, s, g); return m; }
				case M.MSGS.MSG_DEBUG_WRITE_DSP_MEMORY: { var m = Read<M.M_DebugWriteDSPMemory>(f); ReceiveDebugWriteDSPMemory?.Invoke(m.nChip, m.nMemorySpace, m.nAddress, m.ValuesSize(f.nLength), Part(m.Values, 0, m.ValuesSize(f.nLength)), d, s, g); return m; }
				case M.MSGS.MSG_DEBUG_REQUEST_DSP_MEMORY: { var m = Read<M.M_DebugRequestDSPMemory>(f); ReceiveDebugRequestDSPMemory?.Invoke(m.nChip, m.nMemorySpace, m.nAddress, m.nNumberValues, d, s, g); return m; }
				case M.MSGS.MSG_DEBUG_REPLY_DSP_MEMORY: { var m = Read<M.M_DebugReplyDSPMemory>(f); ReceiveDebugReplyDSPMemory?.Invoke(m.nChip, m.nMemorySpace, m.nAddress, m.ValuesSize(f.nLength), Part(m.Values, 0, m.ValuesSize(f.nLength)), d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REQUEST_DATA: { var m = Read<M.M_SysconRequestData>(f); ReceiveSysconRequestData?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REPLY_DATA: { var m = Read<M.M_SysconReplyData>(f); ReceiveSysconReplyData?.Invoke(m.nCfx, m.nNumParams, m.CVals, d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REQUEST_CONFIG: { var m = Read<M.M_SysconRequestConfig>(f); ReceiveSysconRequestConfig?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REPLY_CONFIG: { byte[] b = Part(f.Data, 0, 36); ReceiveSysconReplyConfig?.Invoke(b[2], b[3], Part(b, 4, 8), Part(b, 12, 8), Part(b, 20, 8), Part(b, 28, 8), d, s, g); return null; }
				case M.MSGS.MSG_SYSCON_REPLY_PARAM: { var m = Read<M.M_SysconReplyParam>(f); ReceiveSysconReplyParam?.Invoke(m.nCfx, m.nCparam, m.nCval, d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REQUEST_GROUP_NAME: { var m = Read<M.M_SysconRequestGroupName>(f); ReceiveSysconRequestGroupName?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REPLY_GROUP_NAME: { var m = Read<M.M_SysconReplyGroupName>(f); ReceiveSysconReplyGroupName?.Invoke(m.nGroup, Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REQUEST: { var m = Read<M.M_SysconRequest>(f); ReceiveSysconRequest?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REPLY: { var m = Read<M.M_SysconReply>(f); ReceiveSysconReply?.Invoke(m.nData, d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_CLEAR: { var m = Read<M.M_SysconClear>(f); ReceiveSysconClear?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_HOTKEY_REQUEST: { var m = Read<M.M_HotkeyRequest>(f); ReceiveHotkeyRequest?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_HOTKEY_REPLY1: { var m = Read<M.M_HotkeyReply1>(f); ReceiveHotkeyReply1?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_HOTKEY_REPLY2: { var m = Read<M.M_HotkeyReply2>(f); ReceiveHotkeyReply2?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_CURRENT: { var m = Read<M.M_ProgramRequestCurrent>(f); ReceiveProgramRequestCurrent?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_CURRENT: { var m = Read<M.M_ProgramReplyCurrent>(f); ReceiveProgramReplyCurrent?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_LOADED: { var m = Read<M.M_ProgramRequestLoaded>(f); ReceiveProgramRequestLoaded?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_LOADED: { var m = Read<M.M_ProgramReplyLoaded>(f); ReceiveProgramReplyLoaded?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_CURRENT_NAME: { var m = Read<M.M_ProgramRequestCurrentName>(f); ReceiveProgramRequestCurrentName?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_CURRENT_NAME: { var m = Read<M.M_ProgramReplyCurrentName>(f); ReceiveProgramReplyCurrentName?.Invoke(Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_NAME: { var m = Read<M.M_ProgramRequestName>(f); ReceiveProgramRequestName?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_NAME: { var m = Read<M.M_ProgramReplyName>(f); ReceiveProgramReplyName?.Invoke(m.nProgramNumber, Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DO_STORE: { var m = Read<M.M_ProgramDoStore>(f); ReceiveProgramDoStore?.Invoke(m.nProgramNumber, Text(m.Name), m.nInsertMode != 0, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DID_STORE: { var m = Read<M.M_ProgramDidStore>(f); ReceiveProgramDidStore?.Invoke(m.nProgramNumber, m.nInsertMode != 0, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DO_RETRIEVE: { var m = Read<M.M_ProgramDoRetrieve>(f); ReceiveProgramDoRetrieve?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DID_RETRIEVE: { var m = Read<M.M_ProgramDidRetrieve>(f); ReceiveProgramDidRetrieve?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DO_LOAD: { var m = Read<M.M_ProgramDoLoad>(f); ReceiveProgramDoLoad?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DID_LOAD: { var m = Read<M.M_ProgramDidLoad>(f); ReceiveProgramDidLoad?.Invoke(m.nProgramNumber, m.nFXChecksum, m.nParamChecksum, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST: { var m = Read<M.M_ProgramRequest>(f); ReceiveProgramRequest?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_UPLOAD_HEADER: { var m = Read<M.M_ProgramReplyUploadHeader>(f); ReceiveProgramReplyUploadHeader?.Invoke(m.nProgramNumber, m.nProgramDumpVer, m.nNumberBlocks, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_BULK_DATA: { var m = Read<M.M_ProgramReplyBulkData>(f); ReceiveProgramReplyBulkData?.Invoke(m.nProgramNumber, m.nBlockNumber, m.DataSize(f.nLength), m.nBlockOffset, Part(m.Data, 0, m.DataSize(f.nLength)), d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DO_START_DOWNLOAD: { var m = Read<M.M_ProgramDoStartDownload>(f); ReceiveProgramDoStartDownload?.Invoke(m.nProgramNumber, m.nProgramDumpVer, m.nNumberBlocks, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_WRITE_BULK_DATA: { var m = Read<M.M_ProgramWriteBulkData>(f); ReceiveProgramWriteBulkData?.Invoke(m.nProgramNumber, m.nBlockNumber, m.DataSize(f.nLength), m.nBlockOffset, Part(m.Data, 0, m.DataSize(f.nLength)), d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DO_END_DOWNLOAD: { var m = Read<M.M_ProgramDoEndDownload>(f); ReceiveProgramDoEndDownload?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DID_END_DOWNLOAD: { var m = Read<M.M_ProgramDidEndDownload>(f); ReceiveProgramDidEndDownload?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_FORMAT: { var m = Read<M.M_ProgramRequestFormat>(f); ReceiveProgramRequestFormat?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_FORMAT: { var m = Read<M.M_ProgramReplyFormat>(f); ReceiveProgramReplyFormat?.Invoke(m.nProgramNumber, m.nProgramDumpVer, m.nNameBase, m.nPreEQModeBase, m.nDynamicsModeBase, m.nXoverModeBase, m.nFXTableBase, m.nFXTableIndexSize, m.nFXTableEntrySize, m.nCoefChangeBase, m.nCoefTableIndexSize, m.nCoefTableEntrySize, m.nParamTableBase, m.nParamTableIndexSize, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_GLOBAL_DATA: { var m = Read<M.M_ProgramRequestGlobalData>(f); ReceiveProgramRequestGlobalData?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_GLOBAL_DATA: { var m = Read<M.M_ProgramReplyGlobalData>(f); ReceiveProgramReplyGlobalData?.Invoke(m.nNumUserPrograms, m.nNumFactoryPrograms, m.nProgramDumpVer, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_ALL: { var m = Read<M.M_ConfigRequestAll>(f); ReceiveConfigRequestAll?.Invoke(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_DO_START: { var m = Read<M.M_ConfigDoStart>(f); ReceiveConfigDoStart?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_DO_END: { var m = Read<M.M_ConfigDoEnd>(f); ReceiveConfigDoEnd?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_WRITE_FX_DATA: { var m = Read<M.M_ConfigWriteFXData>(f); ReceiveConfigWriteFXData?.Invoke(m.nCfx, m.nFXNumber, m.nInputChannel, m.nOutputChannel, m.nInputFX, m.nOutputFX, m.nFXPosition, m.NumberParameters(f.nLength), Part(m.Parameters, 0, m.NumberParameters(f.nLength)), d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_FX_DATA: { var m = Read<M.M_ConfigRequestFXData>(f); ReceiveConfigRequestFXData?.Invoke(m.nCfx, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_FX_DATA: { var m = Read<M.M_ConfigReplyFXData>(f); ReceiveConfigReplyFXData?.Invoke(m.nCfx, m.nFXNumber, m.nInputChannel, m.nOutputChannel, m.nInputFX, m.nOutputFX, m.nFXPosition, m.nNumParams, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_WRITE_NUMBER_FX: { var m = Read<M.M_ConfigWriteNumberFX>(f); ReceiveConfigWriteNumberFX?.Invoke(m.nNumberFX, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_NUMBER_FX: { var m = Read<M.M_ConfigRequestNumberFX>(f); ReceiveConfigRequestNumberFX?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_NUMBER_FX: { var m = Read<M.M_ConfigReplyNumberFX>(f); ReceiveConfigReplyNumberFX?.Invoke(m.nNumberFX, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_FX_NAME: { var m = Read<M.M_ConfigRequestFXName>(f); ReceiveConfigRequestFXName?.Invoke(m.nFXNum, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_FX_NAME: { var m = Read<M.M_ConfigReplyFXName>(f); ReceiveConfigReplyFXName?.Invoke(m.nFXNum, Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_FX_IN_OUT: { var m = Read<M.M_ConfigRequestFXInOut>(f); ReceiveConfigRequestFXInOut?.Invoke(m.nFXNum, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_FX_IN_OUT: { var m = Read<M.M_ConfigReplyFXInOut>(f); ReceiveConfigReplyFXInOut?.Invoke(m.nFXNum, m.nNumberInputFX, m.nNumberOutputFX, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_CURRENT_PRE_EQ_31: { var m = Read<M.M_ConfigRequestCurrentPreEQ31>(f); ReceiveConfigRequestCurrentPreEQ31?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_CURRENT_PRE_EQ_31: { var m = Read<M.M_ConfigReplyCurrentPreEQ31>(f); ReceiveConfigReplyCurrentPreEQ31?.Invoke(m.nEQType, m.nCfx, m.nInChan, m.nFirstCparam, m.Levels, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_NUMBER_PARAMS: { var m = Read<M.M_ConfigRequestNumberParams>(f); ReceiveConfigRequestNumberParams?.Invoke(m.nFXNumber, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_NUMBER_PARAMS: { var m = Read<M.M_ConfigReplyNumberParams>(f); ReceiveConfigReplyNumberParams?.Invoke(m.nFXNumber, m.nNumberParams, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_OUTPUT_NAMES: { var m = Read<M.M_ConfigRequestOutputNames>(f); ReceiveConfigRequestOutputNames?.Invoke(m.nProgramNum, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_OUTPUT_NAMES: { byte[] b = Part(f.Data, 0, 69); ReceiveConfigReplyOutputNames?.Invoke(Names(b, 3), b[2], d, s, g); return null; }
				case M.MSGS.MSG_CONFIG_REQUEST_CURRENT_OUTPUT_NAMES: { var m = Read<M.M_ConfigRequestCurrentOutputNames>(f); ReceiveConfigRequestCurrentOutputNames?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_CURRENT_OUTPUT_NAMES: ReceiveConfigReplyCurrentOutputNames?.Invoke(Names(Part(f.Data, 0, 68), 2), d, s, g); return null;
				case M.MSGS.MSG_PARAM_REQUEST_ALL: { var m = Read<M.M_ParamRequestAll>(f); ReceiveParamRequestAll?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_PARAM_WRITE_ALL_IN_FX: { var m = Read<M.M_ParamWriteAllInFX>(f); ReceiveParamWriteAllInFX?.Invoke(m.nCfx, m.NumberParameters(f.nLength), Part(m.Parameters, 0, m.NumberParameters(f.nLength)), d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_ALL_IN_FX: { var m = Read<M.M_ParamRequestAllInFX>(f); ReceiveParamRequestAllInFX?.Invoke(m.nCfx, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_ALL_IN_FX: { var m = Read<M.M_ParamReplyAllInFX>(f); ReceiveParamReplyAllInFX?.Invoke(m.nCfx, m.NumberParameters(f.nLength), Part(m.Parameters, 0, m.NumberParameters(f.nLength)), d, s, g); return m; }
				case M.MSGS.MSG_PARAM_WRITE: { var m = Read<M.M_ParamWrite>(f); ReceiveParamWrite?.Invoke(m.nCfx, m.nCparam, m.nCval, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST: { var m = Read<M.M_ParamRequest>(f); ReceiveParamRequest?.Invoke(m.nCfx, m.nCparam, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY: { var m = Read<M.M_ParamReply>(f); ReceiveParamReply?.Invoke(m.nSrc, m.nCfx, m.nCparam, m.nCval, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_INPUT_TYPE: { var m = Read<M.M_ParamRequestInputType>(f); ReceiveParamRequestInputType?.Invoke(m.nCfx, m.nCparam, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_INPUT_TYPE: { var m = Read<M.M_ParamReplyInputType>(f); ReceiveParamReplyInputType?.Invoke(m.nCfx, m.nCparam, m.nCtype, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_PROMPT_STRING: { var m = Read<M.M_ParamRequestPromptString>(f); ReceiveParamRequestPromptString?.Invoke(m.nCfx, m.nCparam, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_PROMPT_STRING: { var m = Read<M.M_ParamReplyPromptString>(f); ReceiveParamReplyPromptString?.Invoke(m.nCfx, m.nCparam, Text(m.Prompt), d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_MAX_SELECT: { var m = Read<M.M_ParamRequestMaxSelect>(f); ReceiveParamRequestMaxSelect?.Invoke(m.nCtype, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_MAX_SELECT: { var m = Read<M.M_ParamReplyMaxSelect>(f); ReceiveParamReplyMaxSelect?.Invoke(m.nCtype, m.nMaxValue, d, s, g); return m; }
				case M.MSGS.MSG_BUTTON_DO_PRESS: { var m = Read<M.M_ButtonDoPress>(f); ReceiveButtonDoPress?.Invoke(m.nKeyValue, m.nCount, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_TYPE_REQUEST_STRING: { var m = Read<M.M_ParamTypeRequestString>(f); ReceiveParamTypeRequestString?.Invoke(m.nType, m.nValue, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_TYPE_REPLY_STRING: { var m = Read<M.M_ParamTypeReplyString>(f); ReceiveParamTypeReplyString?.Invoke(m.nType, m.nValue, Text(m.String), d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_STRING: { var m = Read<M.M_ParamRequestString>(f); ReceiveParamRequestString?.Invoke(m.nCfx, m.nCparam, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_STRING: { var m = Read<M.M_ParamReplyString>(f); ReceiveParamReplyString?.Invoke(m.nCfx, m.nCparam, Text(m.String), d, s, g); return m; }
				case M.MSGS.MSG_UI_DO_ATTACH: { var m = Read<M.M_UIDoAttach>(f); ReceiveUIDoAttach?.Invoke(m.nDrawProgScreen, d, s, g); return m; }
				case M.MSGS.MSG_UI_DO_RELEASE: { var m = Read<M.M_UIDoRelease>(f); ReceiveUIDoRelease?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_UI_DO_BUNDLE: { var m = Read<M.M_UIDoBundle>(f); ReceiveUIDoBundle?.Invoke(m.nBundleType, m.BundleSize(f.nLength), Part(m.Bundle, 0, m.BundleSize(f.nLength)), d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_MUTE_STATUS: { var m = Read<M.M_ConfigRequestMuteStatus>(f); ReceiveConfigRequestMuteStatus?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_MUTE_STATUS: { var m = Read<M.M_ConfigReplyMuteStatus>(f); ReceiveConfigReplyMuteStatus?.Invoke(m.nMuteStatus, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_WRITE_SYSTEM_MUTE: { var m = Read<M.M_ConfigWriteSystemMute>(f); ReceiveConfigWriteSystemMute?.Invoke(m.nSystemMute, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_SYSTEM_MUTE: { var m = Read<M.M_ConfigReplySystemMute>(f); ReceiveConfigReplySystemMute?.Invoke(m.nSystemMute, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_SYSTEM_MUTE: { var m = Read<M.M_ConfigRequestSystemMute>(f); ReceiveConfigRequestSystemMute?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_WRITE_MUTE_STATUS: { var m = Read<M.M_ConfigWriteMuteStatus>(f); ReceiveConfigWriteMuteStatus?.Invoke(m.nMuteStatus, d, s, g); return m; }
				case M.MSGS.MSG_UTILITY_REQUEST: { var m = Read<M.M_UtilityRequest>(f); ReceiveUtilityRequest?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_UTILITY_REPLY: { var m = Read<M.M_UtilityReply>(f); ReceiveUtilityReply?.Invoke(Part(m.Data, 0, f.nLength - 2), d, s, g); return m; }
				case M.MSGS.MSG_AFL_REQUEST: { var m = Read<M.M_AflRequest>(f); ReceiveAflRequest?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_AFL_REPLY: { var m = Read<M.M_AflReply>(f); ReceiveAflReply?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_AFS_REQUEST: { var m = Read<M.M_AfsRequest>(f); ReceiveAfsRequest?.Invoke(m.nCfx, m.nFilter, d, s, g); return m; }
				case M.MSGS.MSG_AFS_REPLY: { var m = Read<M.M_AfsReply>(f); ReceiveAfsReply?.Invoke(m.nCfx, m.nFilter, m.bin, m.nCutDepth, m.nWidth, m.P, d, s, g); return m; }
				case M.MSGS.MSG_UTILITY_REQUEST_485FD_PROTOCOL: { var m = Read<M.M_UtilityRequest485FDProtocol>(f); ReceiveUtilityRequest485FDProtocol?.Invoke(d, s, g); return m; }
				case M.MSGS.MSG_UTILITY_REPLY_485FD_PROTOCOL: { var m = Read<M.M_UtilityReply485FDProtocol>(f); ReceiveUtilityReply485FDProtocol?.Invoke(m.nProtocol485FD, d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_REQUEST_CONFIG: { var m = Read<M.M_ChannelRequestConfig>(f); ReceiveChannelRequestConfig?.Invoke(m.nChannel, m.nFormat, m.nUiDisplay, d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_REPLY_CONFIG: { var m = Read<M.M_ChannelReplyConfig>(f); ReceiveChannelReplyConfig?.Invoke(m.nChannel, m.nFormat, m.nUiDisplay, d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_DATA0: { var m = Read<M.M_ChannelData0>(f); ReceiveChannelData0?.Invoke(Part(m.Data, 0, f.nLength - 2), d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_DATA1: { var m = Read<M.M_ChannelData1>(f); ReceiveChannelData1?.Invoke(Part(m.Data, 0, f.nLength - 2), d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_DATA2: { var m = Read<M.M_ChannelData2>(f); ReceiveChannelData2?.Invoke(Part(m.Data, 0, f.nLength - 2), d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_DATA3: { var m = Read<M.M_ChannelData3>(f); ReceiveChannelData3?.Invoke(Part(m.Data, 0, f.nLength - 2), d, s, g); return m; }
			}
			return null;
		}

		private static T Read<T>(FRAME f) where T : new()
		{
			T m = new T();
			M.MessageHelpers.FromBytePtr(m, f.Data);
			return m;
		}

		/// <summary>
		/// nCount elements of a from nStart, padded with zeros past the end of a.
		/// </summary>
		private static T[] Part<T>(T[] a, int nStart, int nCount)
		{
			T[] r = new T[nCount];
			Array.Copy(a, nStart, r, 0, Math.Max(0, Math.Min(nCount, a.Length - nStart)));
			return r;
		}

		/// <summary>
		/// The characters of b up to the first 0.
		/// </summary>
		private static string Text(byte[] b)
		{
			string s = "";
			for (int i = 0; i < b.Length && b[i] != 0; i++)
			{
				s += (char)b[i];
			}
			return s;
		}

		/// <summary>
		/// The six 11-byte output names starting at nStart.
		/// </summary>
		private static string[] Names(byte[] b, int nStart)
		{
			string[] names = new string[6];
			for (int i = 0; i < 6; i++)
			{
				names[i] = Text(Part(b, nStart + 11 * i, 11));
			}
			return names;
		}
	}
}
