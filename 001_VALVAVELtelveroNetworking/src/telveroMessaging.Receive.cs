/*
 * Turns the frames that arrive on the GUI connection into typed receive events. DispatchInbound
 * drains the connection until ReceiveFrame returns null. It looks up each frame's type in the
 * message table and hands matched frames to Raise, then records every frame, matched or not, on
 * the trace form when one is set. Raise fills the message class for the type through Read, fires
 * the matching event only when it has subscribers, and returns the filled message so the trace can
 * show it as text. Part, Text and Names cut fixed or length-derived slices out of byte arrays,
 * padding short input with zeros so the arrays handed to events keep their requested length.
 */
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
			// The loop ends only when ReceiveFrame returns null, so one call handles every frame
			// the connection yields rather than just one. Events are invoked synchronously inside
			// this loop, so a slow handler delays the frames behind it, and an exception from a
			// handler leaves the loop before later frames are read.
			while ((f = _GUIConnection.ReceiveFrame()) != null)
			{
				// The entry stays null when the frame is shorter than two bytes or its type has no
				// table entry. A null entry means Raise is skipped and the trace names the frame
				// "unknown".
				M.T_MessageTableEntry entry = null;
				// Reading a type needs two bytes. This guard also means that whenever Raise runs,
				// f.Data.Length - 2 in its cases is zero or more.
				if (f.Data.Length >= 2)
				{
					M.MSGS type = M.MessageHelpers.TypeFromBytePtr(f.Data);
					// There is no break, so the whole table is scanned on every frame, and if two
					// entries shared an ID the later one would be kept.
					foreach (M.T_MessageTableEntry e in M.MessageHelpers.MessageTable)
					{
						// The enum value is cast to Int16 to match the type of nMessageID before
						// comparing.
						if (e.nMessageID == (Int16)type)
						{
							entry = e;
						}
					}
				}
				// The ID cast back from the entry equals the type just read. The delivery flag
				// becomes a bool that is true only for GUARANTEED. Message is null here for the
				// three types Raise reads straight from the bytes and for any table type Raise has
				// no case for.
				object Message = entry == null ? null : Raise((M.MSGS)entry.nMessageID, f, f.nDestination, f.nSource, f.Delivery == FRAME.DELIVER.GUARANTEED);

				// Copying the field into a local means the null check and the calls below see the
				// same form, even if _TraceForm is reassigned in between.
				Trace TraceForm = _TraceForm;
				if (TraceForm != null)
				{
					Trace.TraceMessageItem ti = new Trace.TraceMessageItem();
					ti._sMessageName = entry == null ? "unknown" : entry.sMessageName;
					// With no message object, the raw bytes are shown as hyphen-separated hex
					// pairs; for example {0x01, 0x2A} gives "01-2A". Otherwise the trace shows the
					// message's own ToString text.
					ti._sMessageData = Message == null ? BitConverter.ToString(f.Data) : Message.ToString();
					ti._Dir = Trace.Direction.RECEIVE;
					ti._nTo = f.nDestination;
					ti._nFrom = f.nSource;
					ti._nLength = f.Data.Length;
					ti._bGuaranteed = f.Delivery == FRAME.DELIVER.GUARANTEED;
					// Marks whether a table entry was found, and so whether Raise was called. It
					// is also true for a table type that Raise has no case for and returns null
					// on.
					ti._bDispatched = entry != null;
					TraceForm.AddMessageItem(ti);
				}
			}
		}

		/// <summary>
		/// Fills the message class of the frame and raises its event with the message's fields as the
		/// delegate lays them out, followed by the frame's destination d, source s and delivery g.
		/// Counts the message does not carry come from the frame length. Returns the filled message.
		/// The three messages that return null are read from the frame's bytes directly; the class of
		/// SysconReplyConfig holds an array of classes without a marshalled size, which the marshaller
		/// cannot fill.
		/// </summary>
		private object Raise(M.MSGS type, FRAME f, byte d, byte s, bool g)
		{
			// Every case follows one pattern. It reads the frame into its message class before
			// checking for subscribers, so a message exists for the trace even with no handler
			// attached. It then invokes the event with the message's fields and d, s, g, and
			// returns the message.
			switch (type)
			{
				// The ping event takes only destination and source; unlike the other events, it is
				// not given the delivery flag.
				case M.MSGS.MSG_NETWORK_PING: { M.M_NetworkPing m = Read<M.M_NetworkPing>(f); if (ReceiveNetworkPing != null) ReceiveNetworkPing(d, s); return m; }
				// The Devices field is passed as the marshaller filled it, with no trimming to the
				// frame length.
				case M.MSGS.MSG_NETWORK_DID_CONFIG: { M.M_NetworkDidConfig m = Read<M.M_NetworkDidConfig>(f); if (ReceiveNetworkDidConfig != null) ReceiveNetworkDidConfig(m.Devices, d, s, g); return m; }
				case M.MSGS.MSG_NETWORK_IDENTIFY: { M.M_NetworkIdentify m = Read<M.M_NetworkIdentify>(f); if (ReceiveNetworkIdentify != null) ReceiveNetworkIdentify(m.nNetworkType, d, s, g); return m; }
				case M.MSGS.MSG_GUI_IDENTIFY: { M.M_GuiIdentify m = Read<M.M_GuiIdentify>(f); if (ReceiveGuiIdentify != null) ReceiveGuiIdentify(m.nGuiVersion, d, s, g); return m; }
				case M.MSGS.MSG_NETWORK_NOW_INACTIVE: { M.M_NetworkNowInactive m = Read<M.M_NetworkNowInactive>(f); if (ReceiveNetworkNowInactive != null) ReceiveNetworkNowInactive(d, s, g); return m; }
				case M.MSGS.MSG_NETWORK_NOW_ACTIVE: { M.M_NetworkNowActive m = Read<M.M_NetworkNowActive>(f); if (ReceiveNetworkNowActive != null) ReceiveNetworkNowActive(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_SOFT_RESET: { M.M_SystemDoSoftReset m = Read<M.M_SystemDoSoftReset>(f); if (ReceiveSystemDoSoftReset != null) ReceiveSystemDoSoftReset(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_FACTORY_RESET: { M.M_SystemDoFactoryReset m = Read<M.M_SystemDoFactoryReset>(f); if (ReceiveSystemDoFactoryReset != null) ReceiveSystemDoFactoryReset(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_POWER_ON_RESET: { M.M_SystemDidPowerOnReset m = Read<M.M_SystemDidPowerOnReset>(f); if (ReceiveSystemDidPowerOnReset != null) ReceiveSystemDidPowerOnReset(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_SOFT_RESET: { M.M_SystemDidSoftReset m = Read<M.M_SystemDidSoftReset>(f); if (ReceiveSystemDidSoftReset != null) ReceiveSystemDidSoftReset(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_FACTORY_RESET: { M.M_SystemDidFactoryReset m = Read<M.M_SystemDidFactoryReset>(f); if (ReceiveSystemDidFactoryReset != null) ReceiveSystemDidFactoryReset(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_START_FLASH_DOWNLOAD: { M.M_SystemDoStartFlashDownload m = Read<M.M_SystemDoStartFlashDownload>(f); if (ReceiveSystemDoStartFlashDownload != null) ReceiveSystemDoStartFlashDownload(m.nMemorySpace, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_START_FLASH_DOWNLOAD: { M.M_SystemDidStartFlashDownload m = Read<M.M_SystemDidStartFlashDownload>(f); if (ReceiveSystemDidStartFlashDownload != null) ReceiveSystemDidStartFlashDownload(m.nMemorySpace, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_END_FLASH_DOWNLOAD: { M.M_SystemDoEndFlashDownload m = Read<M.M_SystemDoEndFlashDownload>(f); if (ReceiveSystemDoEndFlashDownload != null) ReceiveSystemDoEndFlashDownload(d, s, g); return m; }
				// The checksum, block count and memory space are passed in the order the delegate
				// lists them, which is not the order the other flash events use.
				case M.MSGS.MSG_SYSTEM_DID_END_FLASH_DOWNLOAD: { M.M_SystemDidEndFlashDownload m = Read<M.M_SystemDidEndFlashDownload>(f); if (ReceiveSystemDidEndFlashDownload != null) ReceiveSystemDidEndFlashDownload(m.nChecksum, m.nNumberBlocks, m.nMemorySpace, d, s, g); return m; }
				// DataSize derives the payload count from the frame length, since the message
				// carries no count of its own. It is called twice, once for the count argument and
				// once for Part. Part then pads the marshalled array with zeros up to that count,
				// or cuts it down to it.
				case M.MSGS.MSG_SYSTEM_DO_WRITE_FLASH: { M.M_SystemDoWriteFlash m = Read<M.M_SystemDoWriteFlash>(f); if (ReceiveSystemDoWriteFlash != null) ReceiveSystemDoWriteFlash(m.nAddress, m.nBlockNumber, m.DataSize(f.Data.Length), Part(m.Data, 0, m.DataSize(f.Data.Length)), d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DID_WRITE_FLASH: { M.M_SystemDidWriteFlash m = Read<M.M_SystemDidWriteFlash>(f); if (ReceiveSystemDidWriteFlash != null) ReceiveSystemDidWriteFlash(m.nBlockNumber, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REQUEST_DEVICE_DATA: { M.M_SystemRequestDeviceData m = Read<M.M_SystemRequestDeviceData>(f); if (ReceiveSystemRequestDeviceData != null) ReceiveSystemRequestDeviceData(d, s, g); return m; }
				// All eight version and device fields are passed unchanged, nSpare included, in
				// the delegate's order.
				case M.MSGS.MSG_SYSTEM_REPLY_DEVICE_DATA: { M.M_SystemReplyDeviceData m = Read<M.M_SystemReplyDeviceData>(f); if (ReceiveSystemReplyDeviceData != null) ReceiveSystemReplyDeviceData(m.nSpare, m.nShippingVerNum, m.nReleaseSubVerNum, m.nSubVersionMSN, m.nSubVersionLSN, m.nDeviceID, m.nHardwareVerMSN, m.nHardwareVerLSN, d, s, g); return m; }
				// Text keeps the name bytes up to the first zero byte, so a fixed-size name field
				// with padding turns into a shorter string.
				case M.MSGS.MSG_SYSTEM_WRITE_DEVICE_NAME: { M.M_SystemWriteDeviceName m = Read<M.M_SystemWriteDeviceName>(f); if (ReceiveSystemWriteDeviceName != null) ReceiveSystemWriteDeviceName(Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REQUEST_DEVICE_NAME: { M.M_SystemRequestDeviceName m = Read<M.M_SystemRequestDeviceName>(f); if (ReceiveSystemRequestDeviceName != null) ReceiveSystemRequestDeviceName(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REPLY_DEVICE_NAME: { M.M_SystemReplyDeviceName m = Read<M.M_SystemReplyDeviceName>(f); if (ReceiveSystemReplyDeviceName != null) ReceiveSystemReplyDeviceName(Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_ATTACH: { M.M_SystemDoAttach m = Read<M.M_SystemDoAttach>(f); if (ReceiveSystemDoAttach != null) ReceiveSystemDoAttach(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_DO_RELEASE: { M.M_SystemDoRelease m = Read<M.M_SystemDoRelease>(f); if (ReceiveSystemDoRelease != null) ReceiveSystemDoRelease(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REQUEST_STATE: { M.M_SystemRequestState m = Read<M.M_SystemRequestState>(f); if (ReceiveSystemRequestState != null) ReceiveSystemRequestState(d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_REPLY_STATE: { M.M_SystemReplyState m = Read<M.M_SystemReplyState>(f); if (ReceiveSystemReplyState != null) ReceiveSystemReplyState(m.nCurrentLand, m.nCurrentPage, m.nCfx, d, s, g); return m; }
				case M.MSGS.MSG_SYSTEM_WRITE_STATE: { M.M_SystemWriteState m = Read<M.M_SystemWriteState>(f); if (ReceiveSystemWriteState != null) ReceiveSystemWriteState(m.nCurrentLand, m.nCurrentPage, m.nCfx, d, s, g); return m; }
				// The error messages pass back the type and length, or the type and parameter
				// code, that the sender reported; nothing here checks them against the table.
				case M.MSGS.MSG_ERROR_INVALID_MESSAGE: { M.M_ErrorInvalidMessage m = Read<M.M_ErrorInvalidMessage>(f); if (ReceiveErrorInvalidMessage != null) ReceiveErrorInvalidMessage(m.nReceivedMsgType, m.nReceivedLength, d, s, g); return m; }
				case M.MSGS.MSG_ERROR_INVALID_LENGTH: { M.M_ErrorInvalidLength m = Read<M.M_ErrorInvalidLength>(f); if (ReceiveErrorInvalidLength != null) ReceiveErrorInvalidLength(m.nReceivedMsgType, m.nReceivedLength, d, s, g); return m; }
				case M.MSGS.MSG_ERROR_INVALID_PARAMETER: { M.M_ErrorInvalidParameter m = Read<M.M_ErrorInvalidParameter>(f); if (ReceiveErrorInvalidParameter != null) ReceiveErrorInvalidParameter(m.nReceivedMsgType, m.nParameterCode, m.nOptionalData, m.nOptionalData2, d, s, g); return m; }
				// Works the same way as the flash write: ValuesSize derives the value count from
				// the frame length, and Part fits the Values array to that count.
				case M.MSGS.MSG_DEBUG_WRITE_DSP_MEMORY: { M.M_DebugWriteDSPMemory m = Read<M.M_DebugWriteDSPMemory>(f); if (ReceiveDebugWriteDSPMemory != null) ReceiveDebugWriteDSPMemory(m.nChip, m.nMemorySpace, m.nAddress, m.ValuesSize(f.Data.Length), Part(m.Values, 0, m.ValuesSize(f.Data.Length)), d, s, g); return m; }
				case M.MSGS.MSG_DEBUG_REQUEST_DSP_MEMORY: { M.M_DebugRequestDSPMemory m = Read<M.M_DebugRequestDSPMemory>(f); if (ReceiveDebugRequestDSPMemory != null) ReceiveDebugRequestDSPMemory(m.nChip, m.nMemorySpace, m.nAddress, m.nNumberValues, d, s, g); return m; }
				case M.MSGS.MSG_DEBUG_REPLY_DSP_MEMORY: { M.M_DebugReplyDSPMemory m = Read<M.M_DebugReplyDSPMemory>(f); if (ReceiveDebugReplyDSPMemory != null) ReceiveDebugReplyDSPMemory(m.nChip, m.nMemorySpace, m.nAddress, m.ValuesSize(f.Data.Length), Part(m.Values, 0, m.ValuesSize(f.Data.Length)), d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REQUEST_DATA: { M.M_SysconRequestData m = Read<M.M_SysconRequestData>(f); if (ReceiveSysconRequestData != null) ReceiveSysconRequestData(d, s, g); return m; }
				// CVals is passed as marshalled, while the count beside it comes from nNumParams
				// in the message rather than from the frame length.
				case M.MSGS.MSG_SYSCON_REPLY_DATA: { M.M_SysconReplyData m = Read<M.M_SysconReplyData>(f); if (ReceiveSysconReplyData != null) ReceiveSysconReplyData(m.nCfx, m.nNumParams, m.CVals, d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REQUEST_CONFIG: { M.M_SysconRequestConfig m = Read<M.M_SysconRequestConfig>(f); if (ReceiveSysconRequestConfig != null) ReceiveSysconRequestConfig(d, s, g); return m; }
				// The first 36 bytes are taken with zero padding, so a short frame still yields
				// every field. Bytes 2 and 3 are the two single values. The four 8-byte arrays
				// start at 4, 12, 20 and 28, and 4 + 4 × 8 = 36 covers the whole slice.
				case M.MSGS.MSG_SYSCON_REPLY_CONFIG: { byte[] b = Part(f.Data, 0, 36); if (ReceiveSysconReplyConfig != null) ReceiveSysconReplyConfig(b[2], b[3], Part(b, 4, 8), Part(b, 12, 8), Part(b, 20, 8), Part(b, 28, 8), d, s, g); return null; }
				case M.MSGS.MSG_SYSCON_REPLY_PARAM: { M.M_SysconReplyParam m = Read<M.M_SysconReplyParam>(f); if (ReceiveSysconReplyParam != null) ReceiveSysconReplyParam(m.nCfx, m.nCparam, m.nCval, d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REQUEST_GROUP_NAME: { M.M_SysconRequestGroupName m = Read<M.M_SysconRequestGroupName>(f); if (ReceiveSysconRequestGroupName != null) ReceiveSysconRequestGroupName(d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REPLY_GROUP_NAME: { M.M_SysconReplyGroupName m = Read<M.M_SysconReplyGroupName>(f); if (ReceiveSysconReplyGroupName != null) ReceiveSysconReplyGroupName(m.nGroup, Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REQUEST: { M.M_SysconRequest m = Read<M.M_SysconRequest>(f); if (ReceiveSysconRequest != null) ReceiveSysconRequest(d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_REPLY: { M.M_SysconReply m = Read<M.M_SysconReply>(f); if (ReceiveSysconReply != null) ReceiveSysconReply(m.nData, d, s, g); return m; }
				case M.MSGS.MSG_SYSCON_CLEAR: { M.M_SysconClear m = Read<M.M_SysconClear>(f); if (ReceiveSysconClear != null) ReceiveSysconClear(d, s, g); return m; }
				case M.MSGS.MSG_HOTKEY_REQUEST: { M.M_HotkeyRequest m = Read<M.M_HotkeyRequest>(f); if (ReceiveHotkeyRequest != null) ReceiveHotkeyRequest(d, s, g); return m; }
				case M.MSGS.MSG_HOTKEY_REPLY1: { M.M_HotkeyReply1 m = Read<M.M_HotkeyReply1>(f); if (ReceiveHotkeyReply1 != null) ReceiveHotkeyReply1(d, s, g); return m; }
				case M.MSGS.MSG_HOTKEY_REPLY2: { M.M_HotkeyReply2 m = Read<M.M_HotkeyReply2>(f); if (ReceiveHotkeyReply2 != null) ReceiveHotkeyReply2(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_CURRENT: { M.M_ProgramRequestCurrent m = Read<M.M_ProgramRequestCurrent>(f); if (ReceiveProgramRequestCurrent != null) ReceiveProgramRequestCurrent(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_CURRENT: { M.M_ProgramReplyCurrent m = Read<M.M_ProgramReplyCurrent>(f); if (ReceiveProgramReplyCurrent != null) ReceiveProgramReplyCurrent(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_LOADED: { M.M_ProgramRequestLoaded m = Read<M.M_ProgramRequestLoaded>(f); if (ReceiveProgramRequestLoaded != null) ReceiveProgramRequestLoaded(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_LOADED: { M.M_ProgramReplyLoaded m = Read<M.M_ProgramReplyLoaded>(f); if (ReceiveProgramReplyLoaded != null) ReceiveProgramReplyLoaded(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_CURRENT_NAME: { M.M_ProgramRequestCurrentName m = Read<M.M_ProgramRequestCurrentName>(f); if (ReceiveProgramRequestCurrentName != null) ReceiveProgramRequestCurrentName(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_CURRENT_NAME: { M.M_ProgramReplyCurrentName m = Read<M.M_ProgramReplyCurrentName>(f); if (ReceiveProgramReplyCurrentName != null) ReceiveProgramReplyCurrentName(Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_NAME: { M.M_ProgramRequestName m = Read<M.M_ProgramRequestName>(f); if (ReceiveProgramRequestName != null) ReceiveProgramRequestName(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_NAME: { M.M_ProgramReplyName m = Read<M.M_ProgramReplyName>(f); if (ReceiveProgramReplyName != null) ReceiveProgramReplyName(m.nProgramNumber, Text(m.Name), d, s, g); return m; }
				// nInsertMode becomes a bool by testing for nonzero, so any value such as 1 or 2
				// gives true and only 0 gives false.
				case M.MSGS.MSG_PROGRAM_DO_STORE: { M.M_ProgramDoStore m = Read<M.M_ProgramDoStore>(f); if (ReceiveProgramDoStore != null) ReceiveProgramDoStore(m.nProgramNumber, Text(m.Name), m.nInsertMode != 0, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DID_STORE: { M.M_ProgramDidStore m = Read<M.M_ProgramDidStore>(f); if (ReceiveProgramDidStore != null) ReceiveProgramDidStore(m.nProgramNumber, m.nInsertMode != 0, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DO_RETRIEVE: { M.M_ProgramDoRetrieve m = Read<M.M_ProgramDoRetrieve>(f); if (ReceiveProgramDoRetrieve != null) ReceiveProgramDoRetrieve(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DID_RETRIEVE: { M.M_ProgramDidRetrieve m = Read<M.M_ProgramDidRetrieve>(f); if (ReceiveProgramDidRetrieve != null) ReceiveProgramDidRetrieve(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DO_LOAD: { M.M_ProgramDoLoad m = Read<M.M_ProgramDoLoad>(f); if (ReceiveProgramDoLoad != null) ReceiveProgramDoLoad(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DID_LOAD: { M.M_ProgramDidLoad m = Read<M.M_ProgramDidLoad>(f); if (ReceiveProgramDidLoad != null) ReceiveProgramDidLoad(m.nProgramNumber, m.nFXChecksum, m.nParamChecksum, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST: { M.M_ProgramRequest m = Read<M.M_ProgramRequest>(f); if (ReceiveProgramRequest != null) ReceiveProgramRequest(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_UPLOAD_HEADER: { M.M_ProgramReplyUploadHeader m = Read<M.M_ProgramReplyUploadHeader>(f); if (ReceiveProgramReplyUploadHeader != null) ReceiveProgramReplyUploadHeader(m.nProgramNumber, m.nProgramDumpVer, m.nNumberBlocks, d, s, g); return m; }
				// The derived data size sits between the block number and nBlockOffset because
				// that is the delegate's parameter order.
				case M.MSGS.MSG_PROGRAM_REPLY_BULK_DATA: { M.M_ProgramReplyBulkData m = Read<M.M_ProgramReplyBulkData>(f); if (ReceiveProgramReplyBulkData != null) ReceiveProgramReplyBulkData(m.nProgramNumber, m.nBlockNumber, m.DataSize(f.Data.Length), m.nBlockOffset, Part(m.Data, 0, m.DataSize(f.Data.Length)), d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DO_START_DOWNLOAD: { M.M_ProgramDoStartDownload m = Read<M.M_ProgramDoStartDownload>(f); if (ReceiveProgramDoStartDownload != null) ReceiveProgramDoStartDownload(m.nProgramNumber, m.nProgramDumpVer, m.nNumberBlocks, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_WRITE_BULK_DATA: { M.M_ProgramWriteBulkData m = Read<M.M_ProgramWriteBulkData>(f); if (ReceiveProgramWriteBulkData != null) ReceiveProgramWriteBulkData(m.nProgramNumber, m.nBlockNumber, m.DataSize(f.Data.Length), m.nBlockOffset, Part(m.Data, 0, m.DataSize(f.Data.Length)), d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DO_END_DOWNLOAD: { M.M_ProgramDoEndDownload m = Read<M.M_ProgramDoEndDownload>(f); if (ReceiveProgramDoEndDownload != null) ReceiveProgramDoEndDownload(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_DID_END_DOWNLOAD: { M.M_ProgramDidEndDownload m = Read<M.M_ProgramDidEndDownload>(f); if (ReceiveProgramDidEndDownload != null) ReceiveProgramDidEndDownload(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_FORMAT: { M.M_ProgramRequestFormat m = Read<M.M_ProgramRequestFormat>(f); if (ReceiveProgramRequestFormat != null) ReceiveProgramRequestFormat(m.nProgramNumber, d, s, g); return m; }
				// The fourteen format fields go to the event in the order the delegate declares,
				// with no conversion.
				case M.MSGS.MSG_PROGRAM_REPLY_FORMAT: { M.M_ProgramReplyFormat m = Read<M.M_ProgramReplyFormat>(f); if (ReceiveProgramReplyFormat != null) ReceiveProgramReplyFormat(m.nProgramNumber, m.nProgramDumpVer, m.nNameBase, m.nPreEQModeBase, m.nDynamicsModeBase, m.nXoverModeBase, m.nFXTableBase, m.nFXTableIndexSize, m.nFXTableEntrySize, m.nCoefChangeBase, m.nCoefTableIndexSize, m.nCoefTableEntrySize, m.nParamTableBase, m.nParamTableIndexSize, d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REQUEST_GLOBAL_DATA: { M.M_ProgramRequestGlobalData m = Read<M.M_ProgramRequestGlobalData>(f); if (ReceiveProgramRequestGlobalData != null) ReceiveProgramRequestGlobalData(d, s, g); return m; }
				case M.MSGS.MSG_PROGRAM_REPLY_GLOBAL_DATA: { M.M_ProgramReplyGlobalData m = Read<M.M_ProgramReplyGlobalData>(f); if (ReceiveProgramReplyGlobalData != null) ReceiveProgramReplyGlobalData(m.nNumUserPrograms, m.nNumFactoryPrograms, m.nProgramDumpVer, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_ALL: { M.M_ConfigRequestAll m = Read<M.M_ConfigRequestAll>(f); if (ReceiveConfigRequestAll != null) ReceiveConfigRequestAll(m.nProgramNumber, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_DO_START: { M.M_ConfigDoStart m = Read<M.M_ConfigDoStart>(f); if (ReceiveConfigDoStart != null) ReceiveConfigDoStart(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_DO_END: { M.M_ConfigDoEnd m = Read<M.M_ConfigDoEnd>(f); if (ReceiveConfigDoEnd != null) ReceiveConfigDoEnd(d, s, g); return m; }
				// NumberParameters derives the parameter count from the frame length, and Part
				// fits the Parameters array to it. The seven fields before it are passed
				// unchanged.
				case M.MSGS.MSG_CONFIG_WRITE_FX_DATA: { M.M_ConfigWriteFXData m = Read<M.M_ConfigWriteFXData>(f); if (ReceiveConfigWriteFXData != null) ReceiveConfigWriteFXData(m.nCfx, m.nFXNumber, m.nInputChannel, m.nOutputChannel, m.nInputFX, m.nOutputFX, m.nFXPosition, m.NumberParameters(f.Data.Length), Part(m.Parameters, 0, m.NumberParameters(f.Data.Length)), d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_FX_DATA: { M.M_ConfigRequestFXData m = Read<M.M_ConfigRequestFXData>(f); if (ReceiveConfigRequestFXData != null) ReceiveConfigRequestFXData(m.nCfx, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_FX_DATA: { M.M_ConfigReplyFXData m = Read<M.M_ConfigReplyFXData>(f); if (ReceiveConfigReplyFXData != null) ReceiveConfigReplyFXData(m.nCfx, m.nFXNumber, m.nInputChannel, m.nOutputChannel, m.nInputFX, m.nOutputFX, m.nFXPosition, m.nNumParams, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_WRITE_NUMBER_FX: { M.M_ConfigWriteNumberFX m = Read<M.M_ConfigWriteNumberFX>(f); if (ReceiveConfigWriteNumberFX != null) ReceiveConfigWriteNumberFX(m.nNumberFX, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_NUMBER_FX: { M.M_ConfigRequestNumberFX m = Read<M.M_ConfigRequestNumberFX>(f); if (ReceiveConfigRequestNumberFX != null) ReceiveConfigRequestNumberFX(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_NUMBER_FX: { M.M_ConfigReplyNumberFX m = Read<M.M_ConfigReplyNumberFX>(f); if (ReceiveConfigReplyNumberFX != null) ReceiveConfigReplyNumberFX(m.nNumberFX, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_FX_NAME: { M.M_ConfigRequestFXName m = Read<M.M_ConfigRequestFXName>(f); if (ReceiveConfigRequestFXName != null) ReceiveConfigRequestFXName(m.nFXNum, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_FX_NAME: { M.M_ConfigReplyFXName m = Read<M.M_ConfigReplyFXName>(f); if (ReceiveConfigReplyFXName != null) ReceiveConfigReplyFXName(m.nFXNum, Text(m.Name), d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_FX_IN_OUT: { M.M_ConfigRequestFXInOut m = Read<M.M_ConfigRequestFXInOut>(f); if (ReceiveConfigRequestFXInOut != null) ReceiveConfigRequestFXInOut(m.nFXNum, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_FX_IN_OUT: { M.M_ConfigReplyFXInOut m = Read<M.M_ConfigReplyFXInOut>(f); if (ReceiveConfigReplyFXInOut != null) ReceiveConfigReplyFXInOut(m.nFXNum, m.nNumberInputFX, m.nNumberOutputFX, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_CURRENT_PRE_EQ_31: { M.M_ConfigRequestCurrentPreEQ31 m = Read<M.M_ConfigRequestCurrentPreEQ31>(f); if (ReceiveConfigRequestCurrentPreEQ31 != null) ReceiveConfigRequestCurrentPreEQ31(d, s, g); return m; }
				// Levels is passed as the marshaller filled it, not cut to the frame length.
				case M.MSGS.MSG_CONFIG_REPLY_CURRENT_PRE_EQ_31: { M.M_ConfigReplyCurrentPreEQ31 m = Read<M.M_ConfigReplyCurrentPreEQ31>(f); if (ReceiveConfigReplyCurrentPreEQ31 != null) ReceiveConfigReplyCurrentPreEQ31(m.nEQType, m.nCfx, m.nInChan, m.nFirstCparam, m.Levels, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_NUMBER_PARAMS: { M.M_ConfigRequestNumberParams m = Read<M.M_ConfigRequestNumberParams>(f); if (ReceiveConfigRequestNumberParams != null) ReceiveConfigRequestNumberParams(m.nFXNumber, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_NUMBER_PARAMS: { M.M_ConfigReplyNumberParams m = Read<M.M_ConfigReplyNumberParams>(f); if (ReceiveConfigReplyNumberParams != null) ReceiveConfigReplyNumberParams(m.nFXNumber, m.nNumberParams, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_OUTPUT_NAMES: { M.M_ConfigRequestOutputNames m = Read<M.M_ConfigRequestOutputNames>(f); if (ReceiveConfigRequestOutputNames != null) ReceiveConfigRequestOutputNames(m.nProgramNum, d, s, g); return m; }
				// The first 69 bytes are taken with zero padding. Six 11-byte names start at
				// offset 3 and end at 3 + 66 = 69. Byte 2 is passed after the names, following the
				// delegate's order.
				case M.MSGS.MSG_CONFIG_REPLY_OUTPUT_NAMES: { byte[] b = Part(f.Data, 0, 69); if (ReceiveConfigReplyOutputNames != null) ReceiveConfigReplyOutputNames(Names(b, 3), b[2], d, s, g); return null; }
				case M.MSGS.MSG_CONFIG_REQUEST_CURRENT_OUTPUT_NAMES: { M.M_ConfigRequestCurrentOutputNames m = Read<M.M_ConfigRequestCurrentOutputNames>(f); if (ReceiveConfigRequestCurrentOutputNames != null) ReceiveConfigRequestCurrentOutputNames(d, s, g); return m; }
				// No message class is read for this type, so the case needs no braces for a local.
				// 68 bytes cover six 11-byte names starting at offset 2, since 2 + 66 = 68.
				case M.MSGS.MSG_CONFIG_REPLY_CURRENT_OUTPUT_NAMES: if (ReceiveConfigReplyCurrentOutputNames != null) ReceiveConfigReplyCurrentOutputNames(Names(Part(f.Data, 0, 68), 2), d, s, g); return null;
				case M.MSGS.MSG_PARAM_REQUEST_ALL: { M.M_ParamRequestAll m = Read<M.M_ParamRequestAll>(f); if (ReceiveParamRequestAll != null) ReceiveParamRequestAll(d, s, g); return m; }
				// The write and reply of all parameters in an effect both size their array from
				// the frame length through NumberParameters.
				case M.MSGS.MSG_PARAM_WRITE_ALL_IN_FX: { M.M_ParamWriteAllInFX m = Read<M.M_ParamWriteAllInFX>(f); if (ReceiveParamWriteAllInFX != null) ReceiveParamWriteAllInFX(m.nCfx, m.NumberParameters(f.Data.Length), Part(m.Parameters, 0, m.NumberParameters(f.Data.Length)), d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_ALL_IN_FX: { M.M_ParamRequestAllInFX m = Read<M.M_ParamRequestAllInFX>(f); if (ReceiveParamRequestAllInFX != null) ReceiveParamRequestAllInFX(m.nCfx, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_ALL_IN_FX: { M.M_ParamReplyAllInFX m = Read<M.M_ParamReplyAllInFX>(f); if (ReceiveParamReplyAllInFX != null) ReceiveParamReplyAllInFX(m.nCfx, m.NumberParameters(f.Data.Length), Part(m.Parameters, 0, m.NumberParameters(f.Data.Length)), d, s, g); return m; }
				case M.MSGS.MSG_PARAM_WRITE: { M.M_ParamWrite m = Read<M.M_ParamWrite>(f); if (ReceiveParamWrite != null) ReceiveParamWrite(m.nCfx, m.nCparam, m.nCval, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST: { M.M_ParamRequest m = Read<M.M_ParamRequest>(f); if (ReceiveParamRequest != null) ReceiveParamRequest(m.nCfx, m.nCparam, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY: { M.M_ParamReply m = Read<M.M_ParamReply>(f); if (ReceiveParamReply != null) ReceiveParamReply(m.nSrc, m.nCfx, m.nCparam, m.nCval, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_INPUT_TYPE: { M.M_ParamRequestInputType m = Read<M.M_ParamRequestInputType>(f); if (ReceiveParamRequestInputType != null) ReceiveParamRequestInputType(m.nCfx, m.nCparam, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_INPUT_TYPE: { M.M_ParamReplyInputType m = Read<M.M_ParamReplyInputType>(f); if (ReceiveParamReplyInputType != null) ReceiveParamReplyInputType(m.nCfx, m.nCparam, m.nCtype, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_PROMPT_STRING: { M.M_ParamRequestPromptString m = Read<M.M_ParamRequestPromptString>(f); if (ReceiveParamRequestPromptString != null) ReceiveParamRequestPromptString(m.nCfx, m.nCparam, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_PROMPT_STRING: { M.M_ParamReplyPromptString m = Read<M.M_ParamReplyPromptString>(f); if (ReceiveParamReplyPromptString != null) ReceiveParamReplyPromptString(m.nCfx, m.nCparam, Text(m.Prompt), d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_MAX_SELECT: { M.M_ParamRequestMaxSelect m = Read<M.M_ParamRequestMaxSelect>(f); if (ReceiveParamRequestMaxSelect != null) ReceiveParamRequestMaxSelect(m.nCtype, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_MAX_SELECT: { M.M_ParamReplyMaxSelect m = Read<M.M_ParamReplyMaxSelect>(f); if (ReceiveParamReplyMaxSelect != null) ReceiveParamReplyMaxSelect(m.nCtype, m.nMaxValue, d, s, g); return m; }
				case M.MSGS.MSG_BUTTON_DO_PRESS: { M.M_ButtonDoPress m = Read<M.M_ButtonDoPress>(f); if (ReceiveButtonDoPress != null) ReceiveButtonDoPress(m.nKeyValue, m.nCount, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_TYPE_REQUEST_STRING: { M.M_ParamTypeRequestString m = Read<M.M_ParamTypeRequestString>(f); if (ReceiveParamTypeRequestString != null) ReceiveParamTypeRequestString(m.nType, m.nValue, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_TYPE_REPLY_STRING: { M.M_ParamTypeReplyString m = Read<M.M_ParamTypeReplyString>(f); if (ReceiveParamTypeReplyString != null) ReceiveParamTypeReplyString(m.nType, m.nValue, Text(m.String), d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REQUEST_STRING: { M.M_ParamRequestString m = Read<M.M_ParamRequestString>(f); if (ReceiveParamRequestString != null) ReceiveParamRequestString(m.nCfx, m.nCparam, d, s, g); return m; }
				case M.MSGS.MSG_PARAM_REPLY_STRING: { M.M_ParamReplyString m = Read<M.M_ParamReplyString>(f); if (ReceiveParamReplyString != null) ReceiveParamReplyString(m.nCfx, m.nCparam, Text(m.String), d, s, g); return m; }
				case M.MSGS.MSG_UI_DO_ATTACH: { M.M_UIDoAttach m = Read<M.M_UIDoAttach>(f); if (ReceiveUIDoAttach != null) ReceiveUIDoAttach(m.nDrawProgScreen, d, s, g); return m; }
				case M.MSGS.MSG_UI_DO_RELEASE: { M.M_UIDoRelease m = Read<M.M_UIDoRelease>(f); if (ReceiveUIDoRelease != null) ReceiveUIDoRelease(d, s, g); return m; }
				// BundleSize derives the bundle length from the frame length, and Part fits Bundle
				// to it.
				case M.MSGS.MSG_UI_DO_BUNDLE: { M.M_UIDoBundle m = Read<M.M_UIDoBundle>(f); if (ReceiveUIDoBundle != null) ReceiveUIDoBundle(m.nBundleType, m.BundleSize(f.Data.Length), Part(m.Bundle, 0, m.BundleSize(f.Data.Length)), d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_MUTE_STATUS: { M.M_ConfigRequestMuteStatus m = Read<M.M_ConfigRequestMuteStatus>(f); if (ReceiveConfigRequestMuteStatus != null) ReceiveConfigRequestMuteStatus(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_MUTE_STATUS: { M.M_ConfigReplyMuteStatus m = Read<M.M_ConfigReplyMuteStatus>(f); if (ReceiveConfigReplyMuteStatus != null) ReceiveConfigReplyMuteStatus(m.nMuteStatus, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_WRITE_SYSTEM_MUTE: { M.M_ConfigWriteSystemMute m = Read<M.M_ConfigWriteSystemMute>(f); if (ReceiveConfigWriteSystemMute != null) ReceiveConfigWriteSystemMute(m.nSystemMute, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REPLY_SYSTEM_MUTE: { M.M_ConfigReplySystemMute m = Read<M.M_ConfigReplySystemMute>(f); if (ReceiveConfigReplySystemMute != null) ReceiveConfigReplySystemMute(m.nSystemMute, d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_REQUEST_SYSTEM_MUTE: { M.M_ConfigRequestSystemMute m = Read<M.M_ConfigRequestSystemMute>(f); if (ReceiveConfigRequestSystemMute != null) ReceiveConfigRequestSystemMute(d, s, g); return m; }
				case M.MSGS.MSG_CONFIG_WRITE_MUTE_STATUS: { M.M_ConfigWriteMuteStatus m = Read<M.M_ConfigWriteMuteStatus>(f); if (ReceiveConfigWriteMuteStatus != null) ReceiveConfigWriteMuteStatus(m.nMuteStatus, d, s, g); return m; }
				case M.MSGS.MSG_UTILITY_REQUEST: { M.M_UtilityRequest m = Read<M.M_UtilityRequest>(f); if (ReceiveUtilityRequest != null) ReceiveUtilityRequest(d, s, g); return m; }
				// The count is the frame length less two. For example, a 10-byte frame yields an
				// 8-byte array. The guard in DispatchInbound keeps this count at zero or more.
				case M.MSGS.MSG_UTILITY_REPLY: { M.M_UtilityReply m = Read<M.M_UtilityReply>(f); if (ReceiveUtilityReply != null) ReceiveUtilityReply(Part(m.Data, 0, f.Data.Length - 2), d, s, g); return m; }
				case M.MSGS.MSG_AFL_REQUEST: { M.M_AflRequest m = Read<M.M_AflRequest>(f); if (ReceiveAflRequest != null) ReceiveAflRequest(d, s, g); return m; }
				case M.MSGS.MSG_AFL_REPLY: { M.M_AflReply m = Read<M.M_AflReply>(f); if (ReceiveAflReply != null) ReceiveAflReply(d, s, g); return m; }
				case M.MSGS.MSG_AFS_REQUEST: { M.M_AfsRequest m = Read<M.M_AfsRequest>(f); if (ReceiveAfsRequest != null) ReceiveAfsRequest(m.nCfx, m.nFilter, d, s, g); return m; }
				// The reply's six fields, including bin and P, are passed as marshalled.
				case M.MSGS.MSG_AFS_REPLY: { M.M_AfsReply m = Read<M.M_AfsReply>(f); if (ReceiveAfsReply != null) ReceiveAfsReply(m.nCfx, m.nFilter, m.bin, m.nCutDepth, m.nWidth, m.P, d, s, g); return m; }
				case M.MSGS.MSG_UTILITY_REQUEST_485FD_PROTOCOL: { M.M_UtilityRequest485FDProtocol m = Read<M.M_UtilityRequest485FDProtocol>(f); if (ReceiveUtilityRequest485FDProtocol != null) ReceiveUtilityRequest485FDProtocol(d, s, g); return m; }
				case M.MSGS.MSG_UTILITY_REPLY_485FD_PROTOCOL: { M.M_UtilityReply485FDProtocol m = Read<M.M_UtilityReply485FDProtocol>(f); if (ReceiveUtilityReply485FDProtocol != null) ReceiveUtilityReply485FDProtocol(m.nProtocol485FD, d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_REQUEST_CONFIG: { M.M_ChannelRequestConfig m = Read<M.M_ChannelRequestConfig>(f); if (ReceiveChannelRequestConfig != null) ReceiveChannelRequestConfig(m.nChannel, m.nFormat, m.nUiDisplay, d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_REPLY_CONFIG: { M.M_ChannelReplyConfig m = Read<M.M_ChannelReplyConfig>(f); if (ReceiveChannelReplyConfig != null) ReceiveChannelReplyConfig(m.nChannel, m.nFormat, m.nUiDisplay, d, s, g); return m; }
				// All four channel data cases size their payload the same way: the frame length
				// less two, padded or cut by Part.
				case M.MSGS.MSG_CHANNEL_DATA0: { M.M_ChannelData0 m = Read<M.M_ChannelData0>(f); if (ReceiveChannelData0 != null) ReceiveChannelData0(Part(m.Data, 0, f.Data.Length - 2), d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_DATA1: { M.M_ChannelData1 m = Read<M.M_ChannelData1>(f); if (ReceiveChannelData1 != null) ReceiveChannelData1(Part(m.Data, 0, f.Data.Length - 2), d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_DATA2: { M.M_ChannelData2 m = Read<M.M_ChannelData2>(f); if (ReceiveChannelData2 != null) ReceiveChannelData2(Part(m.Data, 0, f.Data.Length - 2), d, s, g); return m; }
				case M.MSGS.MSG_CHANNEL_DATA3: { M.M_ChannelData3 m = Read<M.M_ChannelData3>(f); if (ReceiveChannelData3 != null) ReceiveChannelData3(Part(m.Data, 0, f.Data.Length - 2), d, s, g); return m; }
			}
			// Reached for a type that has a table entry but no case above. No event fires, and the
			// trace falls back to the hex dump.
			return null;
		}

		/// <summary>
		/// The new() constraint lets the method build an empty instance. FromBytePtr then fills its
		/// fields from the frame bytes in place before the instance is returned.
		/// </summary>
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
			// The result always has exactly nCount elements. Elements the copy below does not
			// reach keep their default value, which is zero for bytes.
			T[] r = new T[nCount];
			// The copy count is nCount cut down to what remains of a after nStart, with a floor of
			// zero. For example, with a.Length 10, nStart 4 and nCount 8, the count is min(8, 6) =
			// 6, so the last two elements stay zero. With nStart equal to a.Length, nothing is
			// copied.
			Array.Copy(a, nStart, r, 0, Math.Max(0, Math.Min(nCount, a.Length - nStart)));
			return r;
		}

		/// <summary>
		/// The characters of b up to the first 0.
		/// </summary>
		private static string Text(byte[] b)
		{
			// An empty array, or one that starts with a zero byte, gives an empty string.
			string s = "";
			// The scan stops at the first zero or at the end of the array, so a field with no zero
			// byte is read in full. For example, {0x41, 0x42, 0x00, 0x43} gives "AB".
			for (int i = 0; i < b.Length && b[i] != 0; i++)
			{
				// Each byte is cast straight to the char with the same code, 0 to 255, with no
				// text encoding applied.
				s += (char)b[i];
			}
			return s;
		}

		/// <summary>
		/// The six 11-byte output names starting at nStart.
		/// </summary>
		private static string[] Names(byte[] b, int nStart)
		{
			// The count of six names and the 11-byte field width are fixed here; the callers size
			// their slices to match.
			string[] names = new string[6];
			for (int i = 0; i < 6; i++)
			{
				// Name i starts at nStart + 11 × i, so with nStart 3 the offsets are 3, 14, 25,
				// 36, 47 and 58. Part pads each field with zeros, so a field past the end of b
				// gives an empty name instead of throwing. Text then stops at the first zero,
				// which allows up to 11 characters per name.
				names[i] = Text(Part(b, nStart + 11 * i, 11));
			}
			return names;
		}
	}
}
