using System;

namespace VALVAVEL.telvero.Networking
{
    public partial class telveroMessaging
    {
        #region send

        /// <summary>
        /// Telegram 3: Analysis Filter Set The control surface instructs 
        /// a designated channel strip to apply a spectral profile to the 
        /// audio stream for processing.
        /// </summary>
        /// <param name="nCfx">Analysis Filter Set Index Valid range = 0 to 7</param>
        /// <param name="nFilter">Filter Enable 0 = Set Filter OFF 1 = Set Filter ON</param>
        /// <param name="bin">RTA Bin Parameter 48 valid values: 0 – Select 20 Hz band 1 – Select 25 Hz band 2 – Select 31.5 Hz band 3 – Select 40 Hz band 4 – Select 50 Hz band 5 – Select 63 Hz band 6 – Select 80 Hz band 7 – Select 100 Hz band 8 – Select 125 Hz band 9 – Select 160 Hz band 10 – Select 200 Hz band 11 – Select 250 Hz band 12 – Select 315 Hz band 13 – Select 400 Hz band 14 – Select 500 Hz band 15 – Select 630 Hz band 16 – Select 800 Hz band 17 – Select 1 kHz band 18 – Select 1.25 kHz band
        /// 19 – Select 1.6 kHz band 20 – Select 2 kHz band 21 – Select 2.5 kHz band 22 – Select 3.15 kHz band 23 – Select 4 kHz band 24 – Select 5 kHz band 25 – Select 6.3 kHz band 26 – Select 8 kHz  band 27 – Select 8 KHz band 28 – Select 10 KHz band 29 – Select 12.5 KHz band 30 – Select 16 KHz band 31 – Select 20 KHz band 32 – Select 25 KHz band 33 – Custom band 1 34 – Custom band 2 35 – Custom band 3 36 – Custom band 4 37 – Custom band 5 38 – Custom band 6 39 – Custom band 7 40 – Custom band 8 41 – Custom band 9 42 – Custom band 10 43 – Custom band 11 44 – Custom band 12 45 – Custom band 13 46 – Custom band 14 47 – Custom band 15</param>
        /// <param name="nCutDepth">Cut Depth UINT8: Valid range = 0 to 72 (0 to 36 dB  in 0.5 dB steps)</param>
        /// <param name="nWidth">Width UINT8: Valid range = 1 to 72 (1/12 to 6 octaves  in 1/12 octave steps)</param>
        /// <param name="P">Unused Parameter FLOAT32: Reserved for future use</param>
        /// <param name="nDestination">Destination Station Address  UINT8: 0 to 255, valid addresses.</param>
        /// <param name="nSource">Source Station Address UINT8: 0 to 255, valid addresses.</param>
        /// <returns>0K / Failed</returns>
        public bool SendAfsReply(byte nCfx, byte nFilter, ushort bin, byte nCutDepth, byte nWidth, float P, byte nDestination, byte nSource)
        {
            return SendAfsReply(nCfx, nFilter, bin, nCutDepth, nWidth, P, nDestination, nSource, true);
        }
        /// <summary>
        /// Telegram 136: 485FD Control 
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <param name="nSource">Source ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendUtilityRequest485FDProtocol(byte nDestination, byte nSource)
        {
            return SendUtilityRequest485FDProtocol(nDestination, nSource, true);
        }
        /// <summary>
        /// Telegram 136: 485FD Control 
        /// The device is telling the PC what 485FD control is.
        /// </summary>
        /// <param name="nProtocol485FD">485FD Control</param>
        /// <param name="nDestination">Destination ID</param>
        /// <param name="nSource">Source ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendUtilityReply485FDProtocol(byte nProtocol485FD, byte nDestination, byte nSource)
        {
            return SendUtilityReply485FDProtocol(nProtocol485FD, nDestination, nSource, true);
        }
        /// <summary>
        /// Telegram 177: Channel Request Config 
        /// Description:  The PC is requesting a Channel Config from the 
        /// device.
        /// </summary>
        /// <param name="nChannel">Channel Number</param>
        /// <param name="nFormat">Channel Format (telveroNetPgmConfigurationXt.ChannelFormats)</param>
        /// <param name="nUiDisplay">Channel UI Display (telveroNetPgmConfigurationXt.ChannelUiDisplays)</param>
        /// <param name="nDestination">Destination ID</param>
        /// <param name="nSource">Source ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendChannelRequestConfig(byte nChannel, byte nFormat, byte nUiDisplay, byte nDestination, byte nSource)
        {
            return SendChannelRequestConfig(nChannel, nFormat, nUiDisplay, nDestination, nSource, true);
        }
        /// <summary>
        /// Telegram 178: Channel Reply Config 
        /// Description:  The device is reporting its Channel Config to 
        /// the PC.
        /// </summary>
        /// <param name="nChannel">Channel Number</param>
        /// <param name="nFormat">Channel Format (telveroNetPgmConfigurationXt.ChannelFormats)</param>
        /// <param name="nUiDisplay">Channel UI Display (telveroNetPgmConfigurationXt.ChannelUiDisplayS)</param>
        /// <param name="nDestination">Destination ID</param>
        /// <param name="nSource">Source ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendChannelReplyConfig(byte nChannel, byte nFormat, byte nUiDisplay, byte nDestination, byte nSource)
        {
            return SendChannelReplyConfig(nChannel, nFormat, nUiDisplay, nDestination, nSource, true);
        }

        /// <summary>
        /// Telegram 180: Network Ping
        /// Description:  The PC is asking a device to identify itself.
        /// </summary>
        /// <param name="nDestination">Destination ID</param>        
        /// <returns>0K / Failed</returns>
        public bool SendNetworkPing(byte nDestination)
        {
            return SendNetworkPing(nDestination, _nThisStationAddress);
        }
        /// <summary>
        /// Telegram 181: Network Response Config
        /// Description:  A device is telling the host that there are 
        /// devices on this system and how they are configured.  It is sent 
        /// by the device as a response to 181: Network Request Config or 
        /// when the device is added or removed from the daisy chain.
        /// </summary>
        /// <param name="DeviceList">N x 10 Array containing Node info</param>
        /// <param name="nDestination">Destination ID</param>        
        /// <returns>0K / Failed</returns>
        public bool SendNetworkDidConfig(byte[] DeviceList, byte nDestination)
        {
            return SendNetworkDidConfig(DeviceList, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 182: Network Identify
        /// Description:  A device is identifying itself to the host.  It 
        /// is sent by the device in response to 180: Network Ping.
        /// </summary>
        /// <param name="nNetworkType">Network Type</param>
        /// <param name="nDestination">Destination ID</param>        
        /// <returns>0K / Failed</returns>
        public bool SendNetworkIdentify(byte nNetworkType, byte nDestination)
        {
            return SendNetworkIdentify(nNetworkType, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 188: GUI Identify
        /// Description:  The device is telling the host what protocol it 
        /// currently uses.  This is also the first message that the device 
        /// sends when it initializes to provide state information about 
        /// itself.  It is sent:  When a device is added to the chain.  In 
        /// response to 180: Network Ping.  When a network is powered up.  
        /// When point-to-point communication is initiated.
        /// </summary>
        /// <param name="nVersionNumber">GUI Version Number</param>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendGuiIdentify(short nVersionNumber, byte nDestination)
        {
            return SendGuiIdentify(nVersionNumber, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 189: System DO Soft Reset
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDoSoftReset(byte nDestination)
        {
            return SendSystemDoSoftReset(nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 191: System DO Factory Reset
        /// Perform a factory reset, which causes all memory, including 
        /// user memory, to reset.
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDoFactoryReset(byte nDestination)
        {
            return SendSystemDoFactoryReset(nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 192: System DID Power On Reset
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDidPowerOnReset(byte nDestination)
        {
            return SendSystemDidPowerOnReset(nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 193: System DID Soft Reset
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDidSoftReset(byte nDestination)
        {
            return SendSystemDidSoftReset(nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 195: System DID Factory Reset
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDidFactoryReset(byte nDestination)
        {
            return SendSystemDidFactoryReset(nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 196: System DO Start Flash Download
        /// Description: This message tells the device that a new memory 
        /// image will be streamed to the device's flash memory.
        /// </summary>
        /// <param name="nMemorySpace">Memory Space to Write to (telveroNetProtocolConstantsXt.nXnetSpaceFlash0,telveroNetProtocolConstantsXt.nXnetSpaceFlash1)</param>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDoStartFlashDownload(byte nMemorySpace, byte nDestination)
        {
            return SendSystemDoStartFlashDownload(nMemorySpace, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 197: System DID Start Flash Download
        /// Description: This message is sent by the device to the PC in 
        /// response to a DO Start Flash Download ("start flash") 
        /// message completion.  This message tells the PC that the 
        /// device is ready to begin the flash download.
        /// </summary>
        /// <param name="nMemorySpace">Memory Space to Write to (telveroNetProtocolConstantsXt.nXnetSpaceFlash0,telveroNetProtocolConstantsXt.nXnetSpaceFlash1)</param>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDidStartFlashDownload(byte nMemorySpace, byte nDestination)
        {
            return SendSystemDidStartFlashDownload(nMemorySpace, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 198: System DO End Flash Download
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDoEndFlashDownload(byte nDestination)
        {
            return SendSystemDoEndFlashDownload(nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 199: System DID End Flash Download
        /// </summary>
        /// <param name="nChecksum">nChecksum</param>
        /// <param name="nNumberBlocks">nNumberBlocks</param>
        /// <param name="nMemorySpace">nMemorySpace</param>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDidEndFlashDownload(short nChecksum, short nNumberBlocks, byte nMemorySpace, byte nDestination)
        {
            return SendSystemDidEndFlashDownload(nChecksum, nNumberBlocks, nMemorySpace, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 200: System DO Write Flash
        /// Description:  The host is sending flash data.
        /// </summary>
        /// <param name="nAddress">Flash Write Address</param>
        /// <param name="nBlockNumber">Block Number</param>
        /// <param name="nByteCount">Byte Count (should be set to 256)</param>
        /// <param name="Data">Data</param>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDoWriteFlash(int nAddress, short nBlockNumber, byte nByteCount, byte[] Data, byte nDestination)
        {
            return SendSystemDoWriteFlash(nAddress, nBlockNumber, nByteCount, Data, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 201: System DID Write Flash
        /// Description:  This message acknowledges that the flash data 
        /// has been received.
        /// </summary>
        /// <param name="nBlockNumber">Block Number</param>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDidWriteFlash(short nBlockNumber, byte nDestination)
        {
            return SendSystemDidWriteFlash(nBlockNumber, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 229: System Request Device Data
        /// Description:  The PC is requesting that the device identify 
        /// itself.
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemRequestDeviceData(byte nDestination)
        {
            return SendSystemRequestDeviceData(nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 230: System Reply Device Data
        /// Description:  The device is telling the host what kind of 
        /// device it is.  The host uses this information to display the 
        /// correct panel graphics.
        /// </summary>
        /// <param name="nSpare">Spare</param>
        /// <param name="nShippingVersionNumber">Shipping Version Number</param>
        /// <param name="nReleaseSubVersionNumber">Release/Sub Version Number</param>
        /// <param name="nSubVersionMSN">Sub Version MSN</param>
        /// <param name="nSubVersionLSN">Sub Version LSN</param>
        /// <param name="nDeviceID">Device ID</param>
        /// <param name="nHardwareVersionMSN">Hardware Version MSN</param>
        /// <param name="nHardwareVersionLSN">Hardware Version LSN</param>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemReplyDeviceData(byte nSpare, byte nShippingVersionNumber, byte nReleaseSubVersionNumber, byte nSubVersionMSN, byte nSubVersionLSN, byte nDeviceID, byte nHardwareVersionMSN, byte nHardwareVersionLSN, byte nDestination)
        {
            return SendSystemReplyDeviceData(nSpare, nShippingVersionNumber, nReleaseSubVersionNumber, nSubVersionMSN, nSubVersionLSN, nDeviceID, nHardwareVersionMSN, nHardwareVersionLSN, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 231: System Write Device Name
        /// Description:  The host is sending a 15-character name to the 
        /// device that will be stored in flash memory.
        /// </summary>
        /// <param name="sName">Device Name</param>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemWriteDeviceName(string sName, byte nDestination)
        {
            return SendSystemWriteDeviceName(sName, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 232: System Request Device Name
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemRequestDeviceName(byte nDestination)
        {
            return SendSystemRequestDeviceName(nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 232: System Reply Device Name
        /// Description:  The device is telling the host its name.
        /// </summary>
        /// <param name="sName">Device Name</param>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemReplyDeviceName(string sName, byte nDestination)
        {
            return SendSystemReplyDeviceName(sName, nDestination, _nThisStationAddress, true);
        }
        /// <summary>
        /// Telegram 234: System DO Attach
        /// Description:  The user has selected a U87 and would like to 
        /// communicate directly with it.  All unidirectional, time-varying 
        /// data (metering and feedback update messages, etc.) and message 
        /// responses will be re-routed to the PC rather than to the ARC-1.  
        /// A Keyboard Edit message must be sent before any control 
        /// changes can take place to develop a TREE of user inputs from 
        /// the attached device.
        /// </summary>
        /// <param name="nDestination">Destination ID</param>
        /// <returns>0K / Failed</returns>
        public bool SendSystemDoAttach(byte nDestination)
        {
            return SendSystemDoAttach(nDestination, _nThisStationAddress, true);
        }
        public bool SendSystemDoRelease(byte nDestination)
        {
            return SendSystemDoRelease(nDestination, _nThisStationAddress, true);
        }
        public bool SendSystemRequestState(byte nDestination)
        {
            return SendSystemRequestState(nDestination, _nThisStationAddress, true);
        }
        public bool SendSystemReplyState(byte nCurrentLand, byte nCurrentPage, byte nCfx, byte nDestination)
        {
            return SendSystemReplyState(nCurrentLand, nCurrentPage, nCfx, nDestination, _nThisStationAddress, true);
        }
        public bool SendSystemWriteState(byte nCurrentLand, byte nCurrentPage, byte nCfx, byte nDestination)
        {
            return SendSystemWriteState(nCurrentLand, nCurrentPage, nCfx, nDestination, _nThisStationAddress, true);
        }
        public bool SendErrorInvalidMessage(short nReceivedMessageType, byte nReceivedLength, byte nDestination)
        {
            return SendErrorInvalidMessage(nReceivedMessageType, nReceivedLength, nDestination, _nThisStationAddress, true);
        }
        public bool SendErrorInvalidLength(short nReceivedMessageType, byte nReceivedLength, byte nDestination)
        {
            return SendErrorInvalidLength(nReceivedMessageType, nReceivedLength, nDestination, _nThisStationAddress, true);
        }
        public bool SendErrorInvalidParameter(short nReceivedMessageType, short nParameterCode, short nOptional1, short nOptional2, byte nDestination)
        {
            return SendErrorInvalidParameter(nReceivedMessageType, nParameterCode, nOptional1, nOptional2, nDestination, _nThisStationAddress, true);
        }
        public bool SendDebugWriteDSPMemory(byte nChip, byte nMemory, int nAddress, int[] Values, byte nDestination)
        {
            return SendDebugWriteDSPMemory(nChip, nMemory, nAddress, Values, nDestination, _nThisStationAddress, true);
        }
        public bool SendDebugRequestDSPMemory(byte nChip, byte nMemory, int nAddress, byte nNumberValues, byte nDestination)
        {
            return SendDebugRequestDSPMemory(nChip, nMemory, nAddress, nNumberValues, nDestination, _nThisStationAddress, true);
        }
        public bool SendDebugReplyDSPMemory(byte nChip, byte nMemory, int nAddress, byte nNumberValues, int[] Values, byte nDestination)
        {
            return SendDebugReplyDSPMemory(nChip, nMemory, nAddress, Values, nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconRequestData(byte nDestination)
        {
            return SendSysconRequestData(nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconReplyData(byte nCfx, byte nNumParams, byte[] CVals, byte nDestination)
        {
            return SendSysconReplyData(nCfx, nNumParams, CVals, nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconRequestConfig(byte nDestination)
        {
            return SendSysconRequestConfig(nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconReplyConfig(byte nBoxID, byte nInputConfig, byte[] Zone0, byte[] Zone1, byte[] Zone2, byte[] Zone3, byte nDestination)
        {
            return SendSysconReplyConfig(nBoxID, nInputConfig, Zone0, Zone1, Zone2, Zone3, nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconReplyParam(byte nCfx, byte nCparam, short nCval, byte nDestination)
        {
            return SendSysconReplyParam(nCfx, nCparam, nCval, nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconRequestGroupName(byte nDestination)
        {
            return SendSysconRequestGroupName(nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconReplyGroupName(byte nGroup, string sName, byte nDestination)
        {
            return SendSysconReplyGroupName(nGroup, sName, nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconRequest(byte nDestination)
        {
            return SendSysconRequest(nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconReply(byte nData, byte nDestination)
        {
            return SendSysconReply(nData, nDestination, _nThisStationAddress, true);
        }
        public bool SendSysconClear(byte nDestination)
        {
            return SendSysconClear(nDestination, _nThisStationAddress, true);
        }
        public bool SendHotkeyRequest(byte nDestination)
        {
            return SendHotkeyRequest(nDestination, _nThisStationAddress, true);
        }
        public bool SendHotkeyReply1(byte nDestination)
        {
            return SendHotkeyReply1(nDestination, _nThisStationAddress, true);
        }
        public bool SendHotkeyReply2(byte nDestination)
        {
            return SendHotkeyReply2(nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramRequestCurrent(byte nDestination)
        {
            return SendProgramRequestCurrent(nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramReplyCurrent(byte nProgramNumber, byte nDestination)
        {
            return SendProgramReplyCurrent(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramRequestLoaded(byte nDestination)
        {
            return SendProgramRequestLoaded(nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramReplyLoaded(byte nProgramNumber, byte nDestination)
        {
            return SendProgramReplyLoaded(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramRequestCurrentName(byte nDestination)
        {
            return SendProgramRequestCurrentName(nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramReplyCurrentName(string sName, byte nDestination)
        {
            return SendProgramReplyCurrentName(sName, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramRequestName(byte nProgramNumber, byte nDestination)
        {
            return SendProgramRequestName(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramReplyName(byte nProgramNumber, string sName, byte nDestination)
        {
            return SendProgramReplyName(nProgramNumber, sName, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramDoStore(byte nProgramNumber, string sName, bool bInsertMode, byte nDestination)
        {
            return SendProgramDoStore(nProgramNumber, sName, bInsertMode, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramDidStore(byte nProgramNumber, bool bInsertMode, byte nDestination)
        {
            return SendProgramDidStore(nProgramNumber, bInsertMode, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramDoRetrieve(byte nProgramNumber, byte nDestination)
        {
            return SendProgramDoRetrieve(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramDidRetrieve(byte nProgramNumber, byte nDestination)
        {
            return SendProgramDidRetrieve(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramDoLoad(byte nDestination)
        {
            return SendProgramDoLoad(nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramDidLoad(byte nProgramNumber, byte nFXChecksum, byte nParameterChecksum, byte nDestination)
        {
            return SendProgramDidLoad(nProgramNumber, nFXChecksum, nParameterChecksum, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramRequest(byte nProgramNumber, byte nDestination)
        {
            return SendProgramRequest(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramReplyUploadHeader(byte nProgramNumber, short nProgramDumpVersion, byte nNumberBlocks, byte nDestination)
        {
            return SendProgramReplyUploadHeader(nProgramNumber, nProgramDumpVersion, nNumberBlocks, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramReplyBulkData(byte nProgramNumber, byte nBlockNumber, byte nBlockSize, short nBlockOffset, byte[] Data, byte nDestination)
        {
            return SendProgramReplyBulkData(nProgramNumber, nBlockNumber, nBlockSize, nBlockOffset, Data, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramDoStartDownload(byte nProgramNumber, short nProgramDumpVersion, byte nNumberBlocks, byte nDestination)
        {
            return SendProgramDoStartDownload(nProgramNumber, nProgramDumpVersion, nNumberBlocks, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramWriteBulkData(byte nProgramNumber, byte nBlockNumber, byte nBlockSize, short nBlockOffset, byte[] Data, byte nDestination)
        {
            return SendProgramWriteBulkData(nProgramNumber, nBlockNumber, nBlockSize, nBlockOffset, Data, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramDoEndDownload(byte nProgramNumber, byte nDestination)
        {
            return SendProgramDoEndDownload(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramDidEndDownload(byte nProgramNumber, byte nDestination)
        {
            return SendProgramDidEndDownload(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramRequestFormat(byte nProgramNumber, byte nDestination)
        {
            return SendProgramRequestFormat(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramReplyFormat(byte nProgramNumber, short nProgramDumpVersion, short nNameBase, short nPreEQModeBase, short nDynamicsModeBase, short nXoverModeBase, short nFXTableBase, byte nFXTableIndexSize, byte nFXTableEntrySize, short nCoefChangeBase, byte nCoefTableIndexSize, byte nCoefTableEntrySize, short nParameterTableBase, byte nParameterTableIndexSize, byte nDestination)
        {
            return SendProgramReplyFormat(nProgramNumber, nProgramDumpVersion, nNameBase, nPreEQModeBase, nDynamicsModeBase, nXoverModeBase, nFXTableBase, nFXTableIndexSize, nFXTableEntrySize, nCoefChangeBase, nCoefTableIndexSize, nCoefTableEntrySize, nParameterTableBase, nParameterTableIndexSize, nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramRequestGlobalData(byte nDestination)
        {
            return SendProgramRequestGlobalData(nDestination, _nThisStationAddress, true);
        }
        public bool SendProgramReplyGlobalData(short nNumberUserPrograms, short nNumberFactoryPrograms, short nProgramDumpVersion, byte nDestination)
        {
            return SendProgramReplyGlobalData(nNumberUserPrograms, nNumberFactoryPrograms, nProgramDumpVersion, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestAll(byte nProgramNumber, byte nDestination)
        {
            return SendConfigRequestAll(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigDoStart(byte nDestination)
        {
            return SendConfigDoStart(nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigDoEnd(byte nDestination)
        {
            return SendConfigDoEnd(nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigWriteFXData(byte nCfx, byte nFXNumber, byte nInputChannel, byte nOutputChannel, byte nInputFX, byte nOutputFX, byte nFXPosition, byte nNumberParams, short[] Parameters, byte nDestination)
        {
            return SendConfigWriteFXData(nCfx, nFXNumber, nInputChannel, nOutputChannel, nInputFX, nOutputFX, nFXPosition, nNumberParams, Parameters, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestFXData(byte nCfx, byte nDestination)
        {
            return SendConfigRequestFXData(nCfx, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplyFXData(byte nCfx, byte nFXNumber, byte nInputChannel, byte nOutputChannel, byte nInputFX, byte nOutputFX, byte nFXPosition, byte nNumberParams, byte nDestination)
        {
            return SendConfigReplyFXData(nCfx, nFXNumber, nInputChannel, nOutputChannel, nInputFX, nOutputFX, nFXPosition, nNumberParams, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigWriteNumberFX(byte nNumberFX, byte nDestination)
        {
            return SendConfigWriteNumberFX(nNumberFX, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestNumberFX(byte nDestination)
        {
            return SendConfigRequestNumberFX(nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplyNumberFX(byte nNumberFX, byte nDestination)
        {
            return SendConfigReplyNumberFX(nNumberFX, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestFXName(byte nFXNum, byte nDestination)
        {
            return SendConfigRequestFXName(nFXNum, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplyFXName(byte nFXNum, string sName, byte nDestination)
        {
            return SendConfigReplyFXName(nFXNum, sName, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestFXInOut(byte nFXNum, byte nDestination)
        {
            return SendConfigRequestFXInOut(nFXNum, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplyFXInOut(byte nFXNum, byte nNumberInputFX, byte nNumberOutputFX, byte nDestination)
        {
            return SendConfigReplyFXInOut(nFXNum, nNumberInputFX, nNumberOutputFX, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestCurrentPreEQ31(byte nDestination)
        {
            return SendConfigRequestCurrentPreEQ31(nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplyCurrentPreEQ31(byte nEQType, byte nCfx, byte nInChan, byte nFirstCparam, byte[] Levels, byte nDestination)
        {
            return SendConfigReplyCurrentPreEQ31(nEQType, nCfx, nInChan, nFirstCparam, Levels, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestNumberParams(byte nFXNumber, byte nDestination)
        {
            return SendConfigRequestNumberParams(nFXNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplyNumberParams(byte nFXNumber, byte nNumberParams, byte nDestination)
        {
            return SendConfigReplyNumberParams(nFXNumber, nNumberParams, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestOutputNames(byte nProgramNumber, byte nDestination)
        {
            return SendConfigRequestOutputNames(nProgramNumber, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplyOutputNames(string[] sNames, byte nProgramNum, byte nDestination)
        {
            return SendConfigReplyOutputNames(sNames, nProgramNum, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestCurrentOutputNames(byte nDestination)
        {
            return SendConfigRequestCurrentOutputNames(nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplyCurrentOutputNames(string[] sNames, byte nDestination)
        {
            return SendConfigReplyCurrentOutputNames(sNames, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamRequestAll(byte nDestination)
        {
            return SendParamRequestAll(nDestination, _nThisStationAddress, true);
        }
        public bool SendParamWriteAllInFX(byte nCfx, byte nNumberParams, short[] Parameters, byte nDestination)
        {
            return SendParamWriteAllInFX(nCfx, nNumberParams, Parameters, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamRequestAllInFX(byte nCfx, byte nDestination)
        {
            return SendParamRequestAllInFX(nCfx, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamReplyAllInFX(byte nSourceID, byte nCfx, byte nNumberParams, short[] Parameters, byte nDestination)
        {
            return SendParamReplyAllInFX(nSourceID, nCfx, nNumberParams, Parameters, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamWrite(byte nCfx, byte nCparam, short nCval, byte nDestination)
        {
            return SendParamWrite(nCfx, nCparam, nCval, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamRequest(byte nCfx, byte nCparam, byte nDestination)
        {
            return SendParamRequest(nCfx, nCparam, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamReply(byte nSourceID, byte nCfx, byte nCparam, short nCval, byte nDestination)
        {
            return SendParamReply(nSourceID, nCfx, nCparam, nCval, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamRequestInputType(byte nCfx, byte nCparam, byte nDestination)
        {
            return SendParamRequestInputType(nCfx, nCparam, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamReplyInputType(byte nCfx, byte nCparam, byte nCtype, byte nDestination)
        {
            return SendParamReplyInputType(nCfx, nCparam, nCtype, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamRequestPromptString(byte nCfx, byte nCparam, byte nDestination)
        {
            return SendParamRequestPromptString(nCfx, nCparam, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamReplyPromptString(byte nCfx, byte nCparam, string sPrompt, byte nDestination)
        {
            return SendParamReplyPromptString(nCfx, nCparam, sPrompt, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamRequestMaxSelect(byte nCtype, byte nDestination)
        {
            return SendParamRequestMaxSelect(nCtype, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamReplyMaxSelect(byte nCtype, short nMaxValue, byte nDestination)
        {
            return SendParamReplyMaxSelect(nCtype, nMaxValue, nDestination, _nThisStationAddress, true);
        }
        public bool SendButtonDoPress(byte nKeyValue, byte nCount, byte nDestination)
        {
            return SendButtonDoPress(nKeyValue, nCount, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamTypeRequestString(byte nType, short nValue, byte nDestination)
        {
            return SendParamTypeRequestString(nType, nValue, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamTypeReplyString(byte nType, short nValue, string sString, byte nDestination)
        {
            return SendParamTypeReplyString(nType, nValue, sString, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamRequestString(byte nCfx, byte nCparam, byte nDestination)
        {
            return SendParamRequestString(nCfx, nCparam, nDestination, _nThisStationAddress, true);
        }
        public bool SendParamReplyString(byte nCfx, byte nCparam, string sString, byte nDestination)
        {
            return SendParamReplyString(nCfx, nCparam, sString, nDestination, _nThisStationAddress, true);
        }
        public bool SendUIDoAttach(byte nDrawProgScreen, byte nDestination)
        {
            return SendUIDoAttach(nDrawProgScreen, nDestination, _nThisStationAddress, true);
        }
        public bool SendUIDoRelease(byte nDestination)
        {
            return SendUIDoRelease(nDestination, _nThisStationAddress, true);
        }
        public bool SendUIDoBundle(short nBundleType, byte nBundleSize, byte[] Bundle, byte nDestination)
        {
            return SendUIDoBundle(nBundleType, nBundleSize, Bundle, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestMuteStatus(byte nDestination)
        {
            return SendConfigRequestMuteStatus(nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplyMuteStatus(byte nMuteStatus, byte nDestination)
        {
            return SendConfigReplyMuteStatus(nMuteStatus, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigWriteSystemMute(byte nSystemMute, byte nDestination)
        {
            return SendConfigWriteSystemMute(nSystemMute, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigReplySystemMute(byte nSystemMute, byte nDestination)
        {
            return SendConfigReplySystemMute(nSystemMute, nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigRequestSystemMute(byte nDestination)
        {
            return SendConfigRequestSystemMute(nDestination, _nThisStationAddress, true);
        }
        public bool SendConfigWriteMuteStatus(byte nMuteStatus, byte nDestination)
        {
            return SendConfigWriteMuteStatus(nMuteStatus, nDestination, _nThisStationAddress, true);
        }
        public bool SendUtilityRequest(byte nDestination)
        {
            return SendUtilityRequest(nDestination, _nThisStationAddress, true);
        }
        public bool SendUtilityReply(byte[] Data, byte nDestination)
        {
            return SendUtilityReply(Data, nDestination, _nThisStationAddress, true);
        }
        public bool SendAflRequest(byte nDestination)
        {
            return SendAflRequest(nDestination, _nThisStationAddress, true);
        }
        public bool SendAflReply(byte nDestination)
        {
            return SendAflReply(nDestination, _nThisStationAddress, true);
        }
        public bool SendAfsRequest(byte nCfx, byte nFilter, byte nDestination)
        {
            return SendAfsRequest(nCfx, nFilter, nDestination, _nThisStationAddress, true);
        }
        public bool SendAfsReply(byte nCfx, byte nFilter, ushort bin, byte nCutDepth, byte nWidth, float P, byte nDestination)
        {
            return SendAfsReply(nCfx, nFilter, bin, nCutDepth, nWidth, P, nDestination, _nThisStationAddress, true);
        }
        public bool SendUtilityRequest485FDProtocol(byte nDestination)
        {
            return SendUtilityRequest485FDProtocol(nDestination, _nThisStationAddress, true);
        }
        public bool SendUtilityReply485FDProtocol(byte nProtocol485FD, byte nDestination)
        {
            return SendUtilityReply485FDProtocol(nProtocol485FD, nDestination, _nThisStationAddress, true);
        }
        public bool SendChannelRequestConfig(byte nChannel, byte nFormat, byte nUiDisplay, byte nDestination)
        {
            return SendChannelRequestConfig(nChannel, nFormat, nUiDisplay, nDestination, _nThisStationAddress, true);
        }
        public bool SendChannelReplyConfig(byte nChannel, byte nFormat, byte nUiDisplay, byte nDestination)
        {
            return SendChannelReplyConfig(nChannel, nFormat, nUiDisplay, nDestination, _nThisStationAddress, true);
        }
        public bool SendNetworkPing()
        {
            return SendNetworkPing(_nLocalStationAddress, _nThisStationAddress);
        }
        public bool SendNetworkDidConfig(byte[] DeviceList)
        {
            return SendNetworkDidConfig(DeviceList, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendNetworkIdentify(byte nNetworkType)
        {
            return SendNetworkIdentify(nNetworkType, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendGuiIdentify(short nVersionNumber)
        {
            return SendGuiIdentify(nVersionNumber, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDoSoftReset()
        {
            return SendSystemDoSoftReset(_nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDoFactoryReset()
        {
            return SendSystemDoFactoryReset(_nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDidPowerOnReset()
        {
            return SendSystemDidPowerOnReset(_nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDidSoftReset()
        {
            return SendSystemDidSoftReset(_nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDidFactoryReset()
        {
            return SendSystemDidFactoryReset(_nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDoStartFlashDownload(byte nMemorySpace)
        {
            return SendSystemDoStartFlashDownload(nMemorySpace, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDidStartFlashDownload(byte nMemorySpace)
        {
            return SendSystemDidStartFlashDownload(nMemorySpace, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDoEndFlashDownload()
        {
            return SendSystemDoEndFlashDownload(_nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDidEndFlashDownload(short nChecksum, short nNumberBlocks, byte nMemorySpace)
        {
            return SendSystemDidEndFlashDownload(nChecksum, nNumberBlocks, nMemorySpace, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDoWriteFlash(int nAddress, short nBlockNumber, byte nByteCount, byte[] Data)
        {
            return SendSystemDoWriteFlash(nAddress, nBlockNumber, nByteCount, Data, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDidWriteFlash(short nBlockNumber)
        {
            return SendSystemDidWriteFlash(nBlockNumber, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemRequestDeviceData()
        {
            return SendSystemRequestDeviceData(_nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemReplyDeviceData(byte nSpare, byte nShippingVersionNumber, byte nReleaseSubVersionNumber, byte nSubVersionMSN, byte nSubVersionLSN, byte nDeviceID, byte nHardwareVersionMSN, byte nHardwareVersionLSN)
        {
            return SendSystemReplyDeviceData(nSpare, nShippingVersionNumber, nReleaseSubVersionNumber, nSubVersionMSN, nSubVersionLSN, nDeviceID, nHardwareVersionMSN, nHardwareVersionLSN, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemWriteDeviceName(string sName)
        {
            return SendSystemWriteDeviceName(sName, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemRequestDeviceName()
        {
            return SendSystemRequestDeviceName(_nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemReplyDeviceName(string sName)
        {
            return SendSystemReplyDeviceName(sName, _nLocalStationAddress, _nThisStationAddress, true);
        }
        public bool SendSystemDoAttach()
        {
            return SendSystemDoAttach(_nLocalStationAddress, _nThisStationAddress, true);
        }
        #endregion
    }
}
