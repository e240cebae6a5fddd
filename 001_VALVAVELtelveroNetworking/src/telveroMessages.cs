/*
 * Lays out every protocol message as a class whose instance fields, packed in declaration order
 * with no padding, form its byte image, while static MessageID, MessageName, MinLength and
 * MaxLength describe the frame without being part of it. MessageTable gathers those four statics
 * from each class into T_MessageTableEntry records. Outgoing objects become bytes through
 * ToBytePtr, which keeps only the first N bytes of the marshalled image; for incoming buffers
 * TypeFromBytePtr reads the leading two-byte type and FromBytePtr fills a message object,
 * zero-padding frames shorter than the class. ToString overrides render the fields for debugging.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace VALVAVEL.telvero.Networking
{
    /// <summary>
    /// Serves only as a container with no members of its own: the table entry type, the helpers,
    /// every message class and the MSGS enum are nested inside it, so other code names them as
    /// telveroMessages.M_Something and reaches the helpers through
    /// telveroMessages.MessageHelpers.
    /// </summary>
    internal class telveroMessages
    {
        #region ===== MESSAGE TABLE =====
        /// <summary>
        /// Used to identify an entry in the device's message jump table
        /// </summary>
        internal class T_MessageTableEntry
        {
            /// <summary>
            /// Holds the same value as the owning message class's static MessageID. The wire type
            /// field is two bytes wide, so identifiers such as 0x2000 for the channel data messages
            /// fit here, where a single byte would not.
            /// </summary>
            public Int16 nMessageID;
            /// <summary>
            /// Starts as an empty string so an entry never holds null before construction finishes;
            /// the constructor then overwrites it with the class's MessageName text, which is
            /// spelled the same as the matching MSGS member.
            /// </summary>
            public string sMessageName = "";
            /// <summary>
            /// Smallest accepted frame in bytes, including the two-byte type field itself; a
            /// message with no payload, such as the ping, has 2 for both bounds.
            /// </summary>
            public Int16 nMinLength;
            /// <summary>
            /// Largest accepted frame in bytes. Variable-length messages report
            /// MessageHelpers.MaxFrameSize (256) here, while fixed-length ones repeat their
            /// MinLength, for example 18 and 18 for MSG_NETWORK_DID_CONFIG.
            /// </summary>
            public Int16 nMaxLength;
            /// <summary>
            /// Copies the four arguments as given with no checks, so the entry is only as correct
            /// as the statics passed in; every MessageTable row passes one class's MessageID,
            /// MessageName, MinLength and MaxLength in that order. The rows are grouped by topic
            /// rather than sorted by ID (0x24 follows 0x19, 0xA5 follows 0xC3), so an entry's
            /// position says nothing about its identifier and a lookup has to compare nMessageID.
            /// </summary>
            public T_MessageTableEntry(Int16 nID, String sName, Int16 nMin, Int16 nMax)
            {
                nMessageID = nID;
                sMessageName = sName;
                nMinLength = nMin;
                nMaxLength = nMax;
            }
        }
        #endregion
        #region ===== MESSAGE HELPERS =====
        /// <summary>
        /// Defines helper methods for working with messages.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class MessageHelpers
        {
            /// <summary>
            /// Defines the maximum size of a single message (256 bytes)
            /// </summary>
            internal static Int16 MaxFrameSize = 256;
            /// <summary>
            /// This message table is used to identify incoming messages by the CommHandler only
            /// </summary>
            internal static T_MessageTableEntry[] MessageTable = new T_MessageTableEntry[] 
            {
                #region ===== General Messages =====
                new T_MessageTableEntry(M_NetworkPing.MessageID, M_NetworkPing.MessageName, M_NetworkPing.MinLength, M_NetworkPing.MaxLength),
                new T_MessageTableEntry(M_NetworkDidConfig.MessageID, M_NetworkDidConfig.MessageName, M_NetworkDidConfig.MinLength, M_NetworkDidConfig.MaxLength),
                new T_MessageTableEntry(M_NetworkIdentify.MessageID, M_NetworkIdentify.MessageName, M_NetworkIdentify.MinLength, M_NetworkIdentify.MaxLength),
                new T_MessageTableEntry(M_GuiIdentify.MessageID, M_GuiIdentify.MessageName, M_GuiIdentify.MinLength, M_GuiIdentify.MaxLength),
                new T_MessageTableEntry(M_NetworkNowInactive.MessageID, M_NetworkNowInactive.MessageName, M_NetworkNowInactive.MinLength, M_NetworkNowInactive.MaxLength),
                new T_MessageTableEntry(M_NetworkNowActive.MessageID, M_NetworkNowActive.MessageName, M_NetworkNowActive.MinLength, M_NetworkNowActive.MaxLength),
                new T_MessageTableEntry(M_SystemDoSoftReset.MessageID, M_SystemDoSoftReset.MessageName, M_SystemDoSoftReset.MinLength, M_SystemDoSoftReset.MaxLength),
                new T_MessageTableEntry(M_SystemDoFactoryReset.MessageID, M_SystemDoFactoryReset.MessageName, M_SystemDoFactoryReset.MinLength, M_SystemDoFactoryReset.MaxLength),
                new T_MessageTableEntry(M_SystemDidPowerOnReset.MessageID, M_SystemDidPowerOnReset.MessageName, M_SystemDidPowerOnReset.MinLength, M_SystemDidPowerOnReset.MaxLength),
                new T_MessageTableEntry(M_SystemDidSoftReset.MessageID, M_SystemDidSoftReset.MessageName, M_SystemDidSoftReset.MinLength, M_SystemDidSoftReset.MaxLength),
                new T_MessageTableEntry(M_SystemDidFactoryReset.MessageID, M_SystemDidFactoryReset.MessageName, M_SystemDidFactoryReset.MinLength, M_SystemDidFactoryReset.MaxLength),
                new T_MessageTableEntry(M_SystemDoStartFlashDownload.MessageID, M_SystemDoStartFlashDownload.MessageName, M_SystemDoStartFlashDownload.MinLength, M_SystemDoStartFlashDownload.MaxLength),
                new T_MessageTableEntry(M_SystemDidStartFlashDownload.MessageID, M_SystemDidStartFlashDownload.MessageName, M_SystemDidStartFlashDownload.MinLength, M_SystemDidStartFlashDownload.MaxLength),
                new T_MessageTableEntry(M_SystemDoEndFlashDownload.MessageID, M_SystemDoEndFlashDownload.MessageName, M_SystemDoEndFlashDownload.MinLength, M_SystemDoEndFlashDownload.MaxLength),
                new T_MessageTableEntry(M_SystemDidEndFlashDownload.MessageID, M_SystemDidEndFlashDownload.MessageName, M_SystemDidEndFlashDownload.MinLength, M_SystemDidEndFlashDownload.MaxLength),
                new T_MessageTableEntry(M_SystemDoWriteFlash.MessageID, M_SystemDoWriteFlash.MessageName, M_SystemDoWriteFlash.MinLength, M_SystemDoWriteFlash.MaxLength),
                new T_MessageTableEntry(M_SystemDidWriteFlash.MessageID, M_SystemDidWriteFlash.MessageName, M_SystemDidWriteFlash.MinLength, M_SystemDidWriteFlash.MaxLength),
                new T_MessageTableEntry(M_SystemRequestDeviceData.MessageID, M_SystemRequestDeviceData.MessageName, M_SystemRequestDeviceData.MinLength, M_SystemRequestDeviceData.MaxLength),
                new T_MessageTableEntry(M_SystemReplyDeviceData.MessageID, M_SystemReplyDeviceData.MessageName, M_SystemReplyDeviceData.MinLength, M_SystemReplyDeviceData.MaxLength),
                new T_MessageTableEntry(M_SystemWriteDeviceName.MessageID, M_SystemWriteDeviceName.MessageName, M_SystemWriteDeviceName.MinLength, M_SystemWriteDeviceName.MaxLength),
                new T_MessageTableEntry(M_SystemRequestDeviceName.MessageID, M_SystemRequestDeviceName.MessageName, M_SystemRequestDeviceName.MinLength, M_SystemRequestDeviceName.MaxLength),
                new T_MessageTableEntry(M_SystemReplyDeviceName.MessageID, M_SystemReplyDeviceName.MessageName, M_SystemReplyDeviceName.MinLength, M_SystemReplyDeviceName.MaxLength),
                new T_MessageTableEntry(M_SystemDoAttach.MessageID, M_SystemDoAttach.MessageName, M_SystemDoAttach.MinLength, M_SystemDoAttach.MaxLength),
                new T_MessageTableEntry(M_SystemDoRelease.MessageID, M_SystemDoRelease.MessageName, M_SystemDoRelease.MinLength, M_SystemDoRelease.MaxLength),
                new T_MessageTableEntry(M_SystemRequestState.MessageID, M_SystemRequestState.MessageName, M_SystemRequestState.MinLength, M_SystemRequestState.MaxLength),
                new T_MessageTableEntry(M_SystemReplyState.MessageID, M_SystemReplyState.MessageName, M_SystemReplyState.MinLength, M_SystemReplyState.MaxLength),
                new T_MessageTableEntry(M_SystemWriteState.MessageID, M_SystemWriteState.MessageName, M_SystemWriteState.MinLength, M_SystemWriteState.MaxLength),
                new T_MessageTableEntry(M_ErrorInvalidMessage.MessageID, M_ErrorInvalidMessage.MessageName, M_ErrorInvalidMessage.MinLength, M_ErrorInvalidMessage.MaxLength),
                new T_MessageTableEntry(M_ErrorInvalidLength.MessageID, M_ErrorInvalidLength.MessageName, M_ErrorInvalidLength.MinLength, M_ErrorInvalidLength.MaxLength),
                new T_MessageTableEntry(M_ErrorInvalidParameter.MessageID, M_ErrorInvalidParameter.MessageName, M_ErrorInvalidParameter.MinLength, M_ErrorInvalidParameter.MaxLength),
                new T_MessageTableEntry(M_DebugWriteDSPMemory.MessageID, M_DebugWriteDSPMemory.MessageName, M_DebugWriteDSPMemory.MinLength, M_DebugWriteDSPMemory.MaxLength),
                new T_MessageTableEntry(M_DebugRequestDSPMemory.MessageID, M_DebugRequestDSPMemory.MessageName, M_DebugRequestDSPMemory.MinLength, M_DebugRequestDSPMemory.MaxLength),
                new T_MessageTableEntry(M_DebugReplyDSPMemory.MessageID, M_DebugReplyDSPMemory.MessageName, M_DebugReplyDSPMemory.MinLength, M_DebugReplyDSPMemory.MaxLength),
                #endregion
                #region ===== GPI Messages =====
                new T_MessageTableEntry(M_SysconRequestData.MessageID, M_SysconRequestData.MessageName, M_SysconRequestData.MinLength, M_SysconRequestData.MaxLength),
                new T_MessageTableEntry(M_SysconReplyData.MessageID, M_SysconReplyData.MessageName, M_SysconReplyData.MinLength, M_SysconReplyData.MaxLength),
                new T_MessageTableEntry(M_SysconRequestConfig.MessageID, M_SysconRequestConfig.MessageName, M_SysconRequestConfig.MinLength, M_SysconRequestConfig.MaxLength),
                new T_MessageTableEntry(M_SysconReplyConfig.MessageID, M_SysconReplyConfig.MessageName, M_SysconReplyConfig.MinLength, M_SysconReplyConfig.MaxLength),
                new T_MessageTableEntry(M_SysconReplyParam.MessageID, M_SysconReplyParam.MessageName, M_SysconReplyParam.MinLength, M_SysconReplyParam.MaxLength),
                new T_MessageTableEntry(M_SysconRequestGroupName.MessageID, M_SysconRequestGroupName.MessageName, M_SysconRequestGroupName.MinLength, M_SysconRequestGroupName.MaxLength),
                new T_MessageTableEntry(M_SysconReplyGroupName.MessageID, M_SysconReplyGroupName.MessageName, M_SysconReplyGroupName.MinLength, M_SysconReplyGroupName.MaxLength),
                new T_MessageTableEntry(M_SysconRequest.MessageID, M_SysconRequest.MessageName, M_SysconRequest.MinLength, M_SysconRequest.MaxLength),
                new T_MessageTableEntry(M_SysconReply.MessageID, M_SysconReply.MessageName, M_SysconReply.MinLength, M_SysconReply.MaxLength),
                new T_MessageTableEntry(M_SysconClear.MessageID, M_SysconClear.MessageName, M_SysconClear.MinLength, M_SysconClear.MaxLength),
                new T_MessageTableEntry(M_HotkeyRequest.MessageID, M_HotkeyRequest.MessageName, M_HotkeyRequest.MinLength, M_HotkeyRequest.MaxLength),
                new T_MessageTableEntry(M_HotkeyReply1.MessageID, M_HotkeyReply1.MessageName, M_HotkeyReply1.MinLength, M_HotkeyReply1.MaxLength),
                new T_MessageTableEntry(M_HotkeyReply2.MessageID, M_HotkeyReply2.MessageName, M_HotkeyReply2.MinLength, M_HotkeyReply2.MaxLength),
                #endregion
                #region ===== Program Messages =====
                new T_MessageTableEntry(M_ProgramRequestCurrent.MessageID, M_ProgramRequestCurrent.MessageName, M_ProgramRequestCurrent.MinLength, M_ProgramRequestCurrent.MaxLength),
                new T_MessageTableEntry(M_ProgramReplyCurrent.MessageID, M_ProgramReplyCurrent.MessageName, M_ProgramReplyCurrent.MinLength, M_ProgramReplyCurrent.MaxLength),
                new T_MessageTableEntry(M_ProgramRequestLoaded.MessageID, M_ProgramRequestLoaded.MessageName, M_ProgramRequestLoaded.MinLength, M_ProgramRequestLoaded.MaxLength),
                new T_MessageTableEntry(M_ProgramReplyLoaded.MessageID, M_ProgramReplyLoaded.MessageName, M_ProgramReplyLoaded.MinLength, M_ProgramReplyLoaded.MaxLength),
                new T_MessageTableEntry(M_ProgramRequestCurrentName.MessageID, M_ProgramRequestCurrentName.MessageName, M_ProgramRequestCurrentName.MinLength, M_ProgramRequestCurrentName.MaxLength),
                new T_MessageTableEntry(M_ProgramReplyCurrentName.MessageID, M_ProgramReplyCurrentName.MessageName, M_ProgramReplyCurrentName.MinLength, M_ProgramReplyCurrentName.MaxLength),
                new T_MessageTableEntry(M_ProgramRequestName.MessageID, M_ProgramRequestName.MessageName, M_ProgramRequestName.MinLength, M_ProgramRequestName.MaxLength),
                new T_MessageTableEntry(M_ProgramReplyName.MessageID, M_ProgramReplyName.MessageName, M_ProgramReplyName.MinLength, M_ProgramReplyName.MaxLength),
                new T_MessageTableEntry(M_ProgramDoStore.MessageID, M_ProgramDoStore.MessageName, M_ProgramDoStore.MinLength, M_ProgramDoStore.MaxLength),
                new T_MessageTableEntry(M_ProgramDidStore.MessageID, M_ProgramDidStore.MessageName, M_ProgramDidStore.MinLength, M_ProgramDidStore.MaxLength),
                new T_MessageTableEntry(M_ProgramDoRetrieve.MessageID, M_ProgramDoRetrieve.MessageName, M_ProgramDoRetrieve.MinLength, M_ProgramDoRetrieve.MaxLength),
                new T_MessageTableEntry(M_ProgramDidRetrieve.MessageID, M_ProgramDidRetrieve.MessageName, M_ProgramDidRetrieve.MinLength, M_ProgramDidRetrieve.MaxLength),
                new T_MessageTableEntry(M_ProgramDoLoad.MessageID, M_ProgramDoLoad.MessageName, M_ProgramDoLoad.MinLength, M_ProgramDoLoad.MaxLength),
                new T_MessageTableEntry(M_ProgramDidLoad.MessageID, M_ProgramDidLoad.MessageName, M_ProgramDidLoad.MinLength, M_ProgramDidLoad.MaxLength),
                new T_MessageTableEntry(M_ProgramRequest.MessageID, M_ProgramRequest.MessageName, M_ProgramRequest.MinLength, M_ProgramRequest.MaxLength),
                new T_MessageTableEntry(M_ProgramReplyUploadHeader.MessageID, M_ProgramReplyUploadHeader.MessageName, M_ProgramReplyUploadHeader.MinLength, M_ProgramReplyUploadHeader.MaxLength),
                new T_MessageTableEntry(M_ProgramReplyBulkData.MessageID, M_ProgramReplyBulkData.MessageName, M_ProgramReplyBulkData.MinLength, M_ProgramReplyBulkData.MaxLength),
                new T_MessageTableEntry(M_ProgramDoStartDownload.MessageID, M_ProgramDoStartDownload.MessageName, M_ProgramDoStartDownload.MinLength, M_ProgramDoStartDownload.MaxLength),
                new T_MessageTableEntry(M_ProgramWriteBulkData.MessageID, M_ProgramWriteBulkData.MessageName, M_ProgramWriteBulkData.MinLength, M_ProgramWriteBulkData.MaxLength),
                new T_MessageTableEntry(M_ProgramDoEndDownload.MessageID, M_ProgramDoEndDownload.MessageName, M_ProgramDoEndDownload.MinLength, M_ProgramDoEndDownload.MaxLength),
                new T_MessageTableEntry(M_ProgramDidEndDownload.MessageID, M_ProgramDidEndDownload.MessageName, M_ProgramDidEndDownload.MinLength, M_ProgramDidEndDownload.MaxLength),
                new T_MessageTableEntry(M_ProgramRequestFormat.MessageID, M_ProgramRequestFormat.MessageName, M_ProgramRequestFormat.MinLength, M_ProgramRequestFormat.MaxLength),
                new T_MessageTableEntry(M_ProgramReplyFormat.MessageID, M_ProgramReplyFormat.MessageName, M_ProgramReplyFormat.MinLength, M_ProgramReplyFormat.MaxLength),
                new T_MessageTableEntry(M_ProgramRequestGlobalData.MessageID, M_ProgramRequestGlobalData.MessageName, M_ProgramRequestGlobalData.MinLength, M_ProgramRequestGlobalData.MaxLength),
                new T_MessageTableEntry(M_ProgramReplyGlobalData.MessageID, M_ProgramReplyGlobalData.MessageName, M_ProgramReplyGlobalData.MinLength, M_ProgramReplyGlobalData.MaxLength),
                #endregion
                #region ===== Configuration Messages =====
                new T_MessageTableEntry(M_ConfigRequestAll.MessageID, M_ConfigRequestAll.MessageName, M_ConfigRequestAll.MinLength, M_ConfigRequestAll.MaxLength),
                new T_MessageTableEntry(M_ConfigDoStart.MessageID, M_ConfigDoStart.MessageName, M_ConfigDoStart.MinLength, M_ConfigDoStart.MaxLength),
                new T_MessageTableEntry(M_ConfigDoEnd.MessageID, M_ConfigDoEnd.MessageName, M_ConfigDoEnd.MinLength, M_ConfigDoEnd.MaxLength),
                new T_MessageTableEntry(M_ConfigWriteFXData.MessageID, M_ConfigWriteFXData.MessageName, M_ConfigWriteFXData.MinLength, M_ConfigWriteFXData.MaxLength),
                new T_MessageTableEntry(M_ConfigRequestFXData.MessageID, M_ConfigRequestFXData.MessageName, M_ConfigRequestFXData.MinLength, M_ConfigRequestFXData.MaxLength),
                new T_MessageTableEntry(M_ConfigReplyFXData.MessageID, M_ConfigReplyFXData.MessageName, M_ConfigReplyFXData.MinLength, M_ConfigReplyFXData.MaxLength),
                new T_MessageTableEntry(M_ConfigWriteNumberFX.MessageID, M_ConfigWriteNumberFX.MessageName, M_ConfigWriteNumberFX.MinLength, M_ConfigWriteNumberFX.MaxLength),
                new T_MessageTableEntry(M_ConfigRequestNumberFX.MessageID, M_ConfigRequestNumberFX.MessageName, M_ConfigRequestNumberFX.MinLength, M_ConfigRequestNumberFX.MaxLength),
                new T_MessageTableEntry(M_ConfigReplyNumberFX.MessageID, M_ConfigReplyNumberFX.MessageName, M_ConfigReplyNumberFX.MinLength, M_ConfigReplyNumberFX.MaxLength),
                new T_MessageTableEntry(M_ConfigRequestFXName.MessageID, M_ConfigRequestFXName.MessageName, M_ConfigRequestFXName.MinLength, M_ConfigRequestFXName.MaxLength),
                new T_MessageTableEntry(M_ConfigReplyFXName.MessageID, M_ConfigReplyFXName.MessageName, M_ConfigReplyFXName.MinLength, M_ConfigReplyFXName.MaxLength),
                new T_MessageTableEntry(M_ConfigRequestFXInOut.MessageID, M_ConfigRequestFXInOut.MessageName, M_ConfigRequestFXInOut.MinLength, M_ConfigRequestFXInOut.MaxLength),
                new T_MessageTableEntry(M_ConfigReplyFXInOut.MessageID, M_ConfigReplyFXInOut.MessageName, M_ConfigReplyFXInOut.MinLength, M_ConfigReplyFXInOut.MaxLength),
                new T_MessageTableEntry(M_ConfigRequestCurrentPreEQ31.MessageID, M_ConfigRequestCurrentPreEQ31.MessageName, M_ConfigRequestCurrentPreEQ31.MinLength, M_ConfigRequestCurrentPreEQ31.MaxLength),
                new T_MessageTableEntry(M_ConfigReplyCurrentPreEQ31.MessageID, M_ConfigReplyCurrentPreEQ31.MessageName, M_ConfigReplyCurrentPreEQ31.MinLength, M_ConfigReplyCurrentPreEQ31.MaxLength),
                new T_MessageTableEntry(M_ConfigRequestNumberParams.MessageID, M_ConfigRequestNumberParams.MessageName, M_ConfigRequestNumberParams.MinLength, M_ConfigRequestNumberParams.MaxLength),
                new T_MessageTableEntry(M_ConfigReplyNumberParams.MessageID, M_ConfigReplyNumberParams.MessageName, M_ConfigReplyNumberParams.MinLength, M_ConfigReplyNumberParams.MaxLength),
                new T_MessageTableEntry(M_ConfigRequestOutputNames.MessageID, M_ConfigRequestOutputNames.MessageName, M_ConfigRequestOutputNames.MinLength, M_ConfigRequestOutputNames.MaxLength),
                new T_MessageTableEntry(M_ConfigReplyOutputNames.MessageID, M_ConfigReplyOutputNames.MessageName, M_ConfigReplyOutputNames.MinLength, M_ConfigReplyOutputNames.MaxLength),
                new T_MessageTableEntry(M_ConfigRequestCurrentOutputNames.MessageID, M_ConfigRequestCurrentOutputNames.MessageName, M_ConfigRequestCurrentOutputNames.MinLength, M_ConfigRequestCurrentOutputNames.MaxLength),
                new T_MessageTableEntry(M_ConfigReplyCurrentOutputNames.MessageID, M_ConfigReplyCurrentOutputNames.MessageName, M_ConfigReplyCurrentOutputNames.MinLength, M_ConfigReplyCurrentOutputNames.MaxLength),
                #endregion
                #region ===== Parameter Messages =====
                new T_MessageTableEntry(M_ParamRequestAll.MessageID, M_ParamRequestAll.MessageName, M_ParamRequestAll.MinLength, M_ParamRequestAll.MaxLength),
                new T_MessageTableEntry(M_ParamWriteAllInFX.MessageID, M_ParamWriteAllInFX.MessageName, M_ParamWriteAllInFX.MinLength, M_ParamWriteAllInFX.MaxLength),
                new T_MessageTableEntry(M_ParamRequestAllInFX.MessageID, M_ParamRequestAllInFX.MessageName, M_ParamRequestAllInFX.MinLength, M_ParamRequestAllInFX.MaxLength),
                new T_MessageTableEntry(M_ParamReplyAllInFX.MessageID, M_ParamReplyAllInFX.MessageName, M_ParamReplyAllInFX.MinLength, M_ParamReplyAllInFX.MaxLength),
                new T_MessageTableEntry(M_ParamWrite.MessageID, M_ParamWrite.MessageName, M_ParamWrite.MinLength, M_ParamWrite.MaxLength),
                new T_MessageTableEntry(M_ParamRequest.MessageID, M_ParamRequest.MessageName, M_ParamRequest.MinLength, M_ParamRequest.MaxLength),
                new T_MessageTableEntry(M_ParamReply.MessageID, M_ParamReply.MessageName, M_ParamReply.MinLength, M_ParamReply.MaxLength),
                new T_MessageTableEntry(M_ParamRequestInputType.MessageID, M_ParamRequestInputType.MessageName, M_ParamRequestInputType.MinLength, M_ParamRequestInputType.MaxLength),
                new T_MessageTableEntry(M_ParamReplyInputType.MessageID, M_ParamReplyInputType.MessageName, M_ParamReplyInputType.MinLength, M_ParamReplyInputType.MaxLength),
                new T_MessageTableEntry(M_ParamRequestPromptString.MessageID, M_ParamRequestPromptString.MessageName, M_ParamRequestPromptString.MinLength, M_ParamRequestPromptString.MaxLength),
                new T_MessageTableEntry(M_ParamReplyPromptString.MessageID, M_ParamReplyPromptString.MessageName, M_ParamReplyPromptString.MinLength, M_ParamReplyPromptString.MaxLength),
                new T_MessageTableEntry(M_ParamRequestMaxSelect.MessageID, M_ParamRequestMaxSelect.MessageName, M_ParamRequestMaxSelect.MinLength, M_ParamRequestMaxSelect.MaxLength),
                new T_MessageTableEntry(M_ParamReplyMaxSelect.MessageID, M_ParamReplyMaxSelect.MessageName, M_ParamReplyMaxSelect.MinLength, M_ParamReplyMaxSelect.MaxLength),
                new T_MessageTableEntry(M_ButtonDoPress.MessageID, M_ButtonDoPress.MessageName, M_ButtonDoPress.MinLength, M_ButtonDoPress.MaxLength),
                new T_MessageTableEntry(M_ParamTypeRequestString.MessageID, M_ParamTypeRequestString.MessageName, M_ParamTypeRequestString.MinLength, M_ParamTypeRequestString.MaxLength),
                new T_MessageTableEntry(M_ParamTypeReplyString.MessageID, M_ParamTypeReplyString.MessageName, M_ParamTypeReplyString.MinLength, M_ParamTypeReplyString.MaxLength),
                new T_MessageTableEntry(M_ParamRequestString.MessageID, M_ParamRequestString.MessageName, M_ParamRequestString.MinLength, M_ParamRequestString.MaxLength),
                new T_MessageTableEntry(M_ParamReplyString.MessageID, M_ParamReplyString.MessageName, M_ParamReplyString.MinLength, M_ParamReplyString.MaxLength),
                #endregion
                #region ===== Miscellaneous UI Messages =====
                new T_MessageTableEntry(M_UIDoAttach.MessageID, M_UIDoAttach.MessageName, M_UIDoAttach.MinLength, M_UIDoAttach.MaxLength),
                new T_MessageTableEntry(M_UIDoRelease.MessageID, M_UIDoRelease.MessageName, M_UIDoRelease.MinLength, M_UIDoRelease.MaxLength),
                new T_MessageTableEntry(M_UIDoBundle.MessageID, M_UIDoBundle.MessageName, M_UIDoBundle.MinLength, M_UIDoBundle.MaxLength),
                #endregion
                #region ===== Mute Messages =====
                new T_MessageTableEntry(M_ConfigRequestMuteStatus.MessageID, M_ConfigRequestMuteStatus.MessageName, M_ConfigRequestMuteStatus.MinLength, M_ConfigRequestMuteStatus.MaxLength),
                new T_MessageTableEntry(M_ConfigReplyMuteStatus.MessageID, M_ConfigReplyMuteStatus.MessageName, M_ConfigReplyMuteStatus.MinLength, M_ConfigReplyMuteStatus.MaxLength),
                new T_MessageTableEntry(M_ConfigWriteSystemMute.MessageID, M_ConfigWriteSystemMute.MessageName, M_ConfigWriteSystemMute.MinLength, M_ConfigWriteSystemMute.MaxLength),
                new T_MessageTableEntry(M_ConfigReplySystemMute.MessageID, M_ConfigReplySystemMute.MessageName, M_ConfigReplySystemMute.MinLength, M_ConfigReplySystemMute.MaxLength),
                new T_MessageTableEntry(M_ConfigRequestSystemMute.MessageID, M_ConfigRequestSystemMute.MessageName, M_ConfigRequestSystemMute.MinLength, M_ConfigRequestSystemMute.MaxLength),
                new T_MessageTableEntry(M_ConfigWriteMuteStatus.MessageID, M_ConfigWriteMuteStatus.MessageName, M_ConfigWriteMuteStatus.MinLength, M_ConfigWriteMuteStatus.MaxLength),
                #endregion
                #region ===== Utility Messages =====
                new T_MessageTableEntry(M_UtilityRequest.MessageID, M_UtilityRequest.MessageName, M_UtilityRequest.MinLength, M_UtilityRequest.MaxLength),
                new T_MessageTableEntry(M_UtilityReply.MessageID, M_UtilityReply.MessageName, M_UtilityReply.MinLength, M_UtilityReply.MaxLength),
                new T_MessageTableEntry(M_AflRequest.MessageID, M_AflRequest.MessageName, M_AflRequest.MinLength, M_AflRequest.MaxLength),
                new T_MessageTableEntry(M_AflReply.MessageID, M_AflReply.MessageName, M_AflReply.MinLength, M_AflReply.MaxLength),
                new T_MessageTableEntry(M_AfsRequest.MessageID, M_AfsRequest.MessageName, M_AfsRequest.MinLength, M_AfsRequest.MaxLength),
                new T_MessageTableEntry(M_AfsReply.MessageID, M_AfsReply.MessageName, M_AfsReply.MinLength, M_AfsReply.MaxLength),
                new T_MessageTableEntry(M_UtilityRequest485FDProtocol.MessageID, M_UtilityRequest485FDProtocol.MessageName, M_UtilityRequest485FDProtocol.MinLength, M_UtilityRequest485FDProtocol.MaxLength),
                new T_MessageTableEntry(M_UtilityReply485FDProtocol.MessageID, M_UtilityReply485FDProtocol.MessageName, M_UtilityReply485FDProtocol.MinLength, M_UtilityReply485FDProtocol.MaxLength),
                #endregion
                #region ===== Channel Messages =====
                new T_MessageTableEntry(M_ChannelRequestConfig.MessageID, M_ChannelRequestConfig.MessageName, M_ChannelRequestConfig.MinLength, M_ChannelRequestConfig.MaxLength),
                new T_MessageTableEntry(M_ChannelReplyConfig.MessageID, M_ChannelReplyConfig.MessageName, M_ChannelReplyConfig.MinLength, M_ChannelReplyConfig.MaxLength),
                new T_MessageTableEntry(M_ChannelData0.MessageID, M_ChannelData0.MessageName, M_ChannelData0.MinLength, M_ChannelData0.MaxLength),
                new T_MessageTableEntry(M_ChannelData1.MessageID, M_ChannelData1.MessageName, M_ChannelData1.MinLength, M_ChannelData1.MaxLength),
                new T_MessageTableEntry(M_ChannelData2.MessageID, M_ChannelData2.MessageName, M_ChannelData2.MinLength, M_ChannelData2.MaxLength),
                new T_MessageTableEntry(M_ChannelData3.MessageID, M_ChannelData3.MessageName, M_ChannelData3.MinLength, M_ChannelData3.MaxLength)
                #endregion
            };

            #region ===== Buffer Marshalling Functions =====
            /// <summary>
            /// Converts an abitrary class to an array of bytes
            /// </summary>
            /// <param name="Src">Source class</param>
            /// <param name="nLength">Length field of the source class</param>
            /// <returns>Serialized data in byte array</returns>
            internal static byte[] ToBytePtr(object Src, Int16 nLength)
            {
                // Create destination serial buffer
                byte[] Dest = new byte[nLength];
                // Allocate IntPtr for source struct
                IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(Src));
                // Copy source to pointer
                Marshal.StructureToPtr(Src, p, true);
                // Copy pointed struct to byte buffer
                for (Int16 i = 0; i < nLength; i++)
                {
                    // The whole object was marshalled into a block of Marshal.SizeOf bytes, but
                    // only the first nLength bytes are copied, so the caller's length decides how
                    // much reaches the wire. Example: an M_ParamWrite with nCfx 3, nCparam 7 and
                    // nCval 300 and nLength 6 yields 94 00 03 07 2C 01, because Int16 fields are
                    // stored low byte first on the little-endian hosts .NET Framework runs on. A
                    // negative nLength throws when Dest is created, before any unmanaged memory is
                    // taken.
                    Dest[i] = Marshal.ReadByte(p, i);
                }
                // Free IntPtr
                Marshal.FreeHGlobal(p);
                // Return data
                return Dest;
            }
            /// <summary>
            /// Fills the destination class with data from the source byte array
            /// </summary>
            /// <param name="Dest">Destination class</param>
            /// <param name="Src">Source byte array</param>
            internal static void FromBytePtr(object Dest, byte[] Src)
            {
                // Determine size of source
                int nSize = Marshal.SizeOf(Dest);
                // Allocate IntPtr for destination struct (fixed length)
                IntPtr p = Marshal.AllocHGlobal(nSize);
                // Copy source to pointer, adding 0 if data is shorter than max length
                for (Int16 i = 0; i < nSize; i++)
                {
                    // Copies received bytes while the buffer lasts and pads the rest of the class
                    // image with zeros. A frame longer than the class is cut at nSize, and an
                    // empty buffer produces all zeros, including a type field of 0, which is
                    // MSG_NETWORK_PING's identifier. Example: a 2-byte MSG_NETWORK_IDENTIFY frame
                    // fills nMessageType, and nNetworkType in bytes 2 and 3 reads back as 0.
                    if (i < Src.Length)
                    {
                        // Byte i of the frame lands at offset i of the layout, so field offsets in
                        // the class must equal offsets on the wire; with Pack = 1 they are the
                        // running sum of the preceding field sizes.
                        Marshal.WriteByte(p, i, Src[i]);
                    }
                    else
                    {
                        // The padding matters for variable-length messages: bytes after a short
                        // name or data block read as 0, which is what the name-printing ToString
                        // loops use to stop, and counts of unused array elements show as 0 instead
                        // of leftover values from unmanaged memory.
                        Marshal.WriteByte(p, i, 0);
                    }
                }
                // Copy pointer to result structure
                Marshal.PtrToStructure(p, Dest);
                // Free IntPtr
                Marshal.FreeHGlobal(p);
            }
            /// <summary>
            /// Gets the message type from a Message class only
            /// </summary>
            /// <param name="Src"></param>
            /// <returns></returns>
            internal static MSGS TypeFromBytePtr(byte[] Src)
            {
                // Allocate IntPtr for destination struct (fixed length)
                IntPtr p = Marshal.AllocHGlobal(2);
                // Copy source to pointer, adding 0 if data is shorter than max length
                Marshal.WriteByte(p, 0, Src[0]);
                // Reads only the first two bytes, so Src must hold at least two; the payload is
                // never looked at. The two bytes are combined in host order, e.g. 01 20 gives
                // 0x2001, MSG_CHANNEL_DATA1. The cast to MSGS accepts any value, so an unknown
                // identifier comes back as an unnamed enum value rather than an error, and the
                // comparison against MessageTable has to happen after this call.
                Marshal.WriteByte(p, 1, Src[1]);
                // Copy pointer to result structure
                Int16 nResult = Marshal.ReadInt16(p);
                // Free IntPtr
                Marshal.FreeHGlobal(p);
                // Return the type
                return (MSGS)nResult;
            }
            #endregion
        }
        #endregion

        #region ===== System Status/Heartbeat Messages =====
        /// <summary>
        /// Message class for MSG_NETWORK_PING.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_NetworkPing
        {
            /// <summary>
            /// Static members are not marshalled, so MessageID and the three properties below add
            /// nothing to the byte image; only instance fields count toward Marshal.SizeOf. Each
            /// getter returns a literal, giving the same value on every call.
            /// </summary>
            public static Int16 MessageID { get { return 0x00; } }
            /// <summary>
            /// The returned text matches the MSGS member with the same value, so a name from this
            /// property and one from an MSGS cast agree in debug output.
            /// </summary>
            public static String MessageName { get { return "MSG_NETWORK_PING"; } }
            /// <summary>
            /// Both bounds are 2 because the frame is nothing but the type field.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            /// <summary>
            /// The initializer writes this class's own identifier into the first two bytes of every
            /// new instance, so ToBytePtr output starts with the right type without the caller
            /// setting it; FromBytePtr later overwrites the field with whatever type the received
            /// buffer carried.
            /// </summary>
            public Int16 nMessageType = M_NetworkPing.MessageID;

            public override string ToString()
            {
                // Payload-free messages return a fixed text, since the only field is the type
                // already shown by MessageName.
                return "No Data";
            }
        }
        #endregion
        #region ===== ID Exchange Messages =====
        /// <summary>
        /// Message class for MSG_NETWORK_DID_CONFIG.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_NetworkDidConfig
        {
            public static Int16 MessageID { get { return 0x01; } }
            public static String MessageName { get { return "MSG_NETWORK_DID_CONFIG"; } }
            /// <summary>
            /// 18 bytes is the 2-byte type plus the 16 one-byte Devices entries, with nothing
            /// optional, so the minimum and maximum are equal.
            /// </summary>
            public static Int16 MinLength { get { return 18; } }
            public static Int16 MaxLength { get { return 18; } }

            public Int16 nMessageType = M_NetworkDidConfig.MessageID;
            /// <summary>
            /// SizeConst fixes the marshalled array at 16 bytes regardless of the managed array;
            /// the initializer below creates the same 16 so both views agree.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Devices = new byte[16];

            public override string ToString()
            {
                String s = "";
                // Walks all 16 entries, one CR-LF terminated line each, such as "Devices[3] = 0".
                for (byte i = 0; i < 16; i++)
                {
                    s += "Devices[" + i + "] = " + Devices[i] + "\r\n";
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_NETWORK_IDENTIFY.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_NetworkIdentify
        {
            public static Int16 MessageID { get { return 0x02; } }
            public static String MessageName { get { return "MSG_NETWORK_IDENTIFY"; } }
            public static Int16 MinLength { get { return 2; } }
            /// <summary>
            /// The maximum of 4 leaves nNetworkType optional: a 2-byte frame is valid, and after
            /// FromBytePtr zero-pads it the field reads 0.
            /// </summary>
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_NetworkIdentify.MessageID;
            /// <summary>
            /// Two bytes at offset 2, stored low byte first like the type field.
            /// </summary>
            public Int16 nNetworkType;

            public override string ToString()
            {
                return "nNetworkType = " + nNetworkType;
            }
        }
        /// <summary>
        /// Message class for MSG_GUI_IDENTIFY.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_GuiIdentify
        {
            public static Int16 MessageID { get { return 0x03; } }
            public static String MessageName { get { return "MSG_GUI_IDENTIFY"; } }
            /// <summary>
            /// 4 bytes: the type field plus the Int16 nGuiVersion at offset 2; unlike the network
            /// identify message, the version is required.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_GuiIdentify.MessageID;
            public Int16 nGuiVersion;

            public override string ToString()
            {
                return "nGuiVersion = " + nGuiVersion;
            }
        }
        #endregion
        #region ===== Network State Messages =====
        /// <summary>
        /// Message class for MSG_NETWORK_NOW_INACTIVE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_NetworkNowInactive
        {
            /// <summary>
            /// Identifiers jump from 0x03 to 0x0E here, so IDs are not contiguous and cannot index
            /// MessageTable directly.
            /// </summary>
            public static Int16 MessageID { get { return 0x0E; } }
            public static String MessageName { get { return "MSG_NETWORK_NOW_INACTIVE"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_NetworkNowInactive.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_NETWORK_NOW_ACTIVE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_NetworkNowActive
        {
            /// <summary>
            /// Sits next to the inactive notice at 0x0E; both are type-only frames of 2 bytes.
            /// </summary>
            public static Int16 MessageID { get { return 0x0F; } }
            public static String MessageName { get { return "MSG_NETWORK_NOW_ACTIVE"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_NetworkNowActive.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        #endregion
        #region ===== System Control Messages =====
        /// <summary>
        /// Message class for MSG_SYSTEM_DO_SOFT_RESET.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDoSoftReset
        {
            /// <summary>
            /// The reset family occupies 0x10 to 0x14; the requesting messages 0x10 and 0x11 and
            /// the reports 0x12 to 0x14 all carry no payload.
            /// </summary>
            public static Int16 MessageID { get { return 0x10; } }
            public static String MessageName { get { return "MSG_SYSTEM_DO_SOFT_RESET"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemDoSoftReset.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DO_FACTORY_RESET.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDoFactoryReset
        {
            public static Int16 MessageID { get { return 0x11; } }
            public static String MessageName { get { return "MSG_SYSTEM_DO_FACTORY_RESET"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemDoFactoryReset.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DID_POWER_ON_RESET.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDidPowerOnReset
        {
            /// <summary>
            /// Has no matching request among the shown messages, unlike the soft and factory
            /// resets, which come in Do/Did pairs.
            /// </summary>
            public static Int16 MessageID { get { return 0x12; } }
            public static String MessageName { get { return "MSG_SYSTEM_DID_POWER_ON_RESET"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemDidPowerOnReset.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DID_SOFT_RESET.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDidSoftReset
        {
            public static Int16 MessageID { get { return 0x13; } }
            public static String MessageName { get { return "MSG_SYSTEM_DID_SOFT_RESET"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemDidSoftReset.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DID_FACTORY_RESET.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDidFactoryReset
        {
            public static Int16 MessageID { get { return 0x14; } }
            public static String MessageName { get { return "MSG_SYSTEM_DID_FACTORY_RESET"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemDidFactoryReset.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        #endregion
        #region ===== Flash Download Messages =====
        /// <summary>
        /// Message class for MSG_SYSTEM_DO_START_FLASH_DOWNLOAD.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDoStartFlashDownload
        {
            public static Int16 MessageID { get { return 0x15; } }
            public static String MessageName { get { return "MSG_SYSTEM_DO_START_FLASH_DOWNLOAD"; } }
            /// <summary>
            /// 3 bytes: the type field plus one byte of nMemorySpace. Pack = 1 keeps the odd total;
            /// without it the marshaller could pad the class to an even size.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_SystemDoStartFlashDownload.MessageID;
            /// <summary>
            /// A single byte at offset 2; the acknowledgement at 0x16 has the identical layout, so
            /// the two frames differ only in their type bytes.
            /// </summary>
            public byte nMemorySpace;

            public override string ToString()
            {
                return "nMemorySpace = " + nMemorySpace;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DID_START_FLASH_DOWNLOAD.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDidStartFlashDownload
        {
            public static Int16 MessageID { get { return 0x16; } }
            public static String MessageName { get { return "MSG_SYSTEM_DID_START_FLASH_DOWNLOAD"; } }
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_SystemDidStartFlashDownload.MessageID;
            public byte nMemorySpace;

            public override string ToString()
            {
                return "nMemorySpace = " + nMemorySpace;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DO_END_FLASH_DOWNLOAD.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDoEndFlashDownload
        {
            public static Int16 MessageID { get { return 0x17; } }
            public static String MessageName { get { return "MSG_SYSTEM_DO_END_FLASH_DOWNLOAD"; } }
            /// <summary>
            /// The end request carries no payload, while its acknowledgement at 0x18 reports three
            /// values.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemDoEndFlashDownload.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DID_END_FLASH_DOWNLOAD.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDidEndFlashDownload
        {
            public static Int16 MessageID { get { return 0x18; } }
            public static String MessageName { get { return "MSG_SYSTEM_DID_END_FLASH_DOWNLOAD"; } }
            /// <summary>
            /// 7 bytes: type (2) + nChecksum (2) + nNumberBlocks (2) + nMemorySpace (1).
            /// </summary>
            public static Int16 MinLength { get { return 7; } }
            public static Int16 MaxLength { get { return 7; } }

            public Int16 nMessageType = M_SystemDidEndFlashDownload.MessageID;
            /// <summary>
            /// Offsets follow from the packed layout: nChecksum at 2, nNumberBlocks at 4 and
            /// nMemorySpace at 6, each Int16 stored low byte first.
            /// </summary>
            public Int16 nChecksum;
            public Int16 nNumberBlocks;
            public byte nMemorySpace;

            public override string ToString()
            {
                // Prints the three fields on separate lines in decimal; the Int16 values print
                // signed, so a checksum of 0xFFFF shows as -1.
                return "nChecksum = " + nChecksum + "\r\nnNumberBlocks = " + nNumberBlocks + "\r\nnMemorySpace = " + nMemorySpace;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DO_WRITE_FLASH.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDoWriteFlash
        {
            /// <summary>
            /// Adds the fixed 8-byte header to the data count and casts to byte, so results above
            /// 255 wrap modulo 256. Example: Size(100) gives 108, the length to pass to ToBytePtr
            /// so only the used part of Data is sent.
            /// </summary>
            public byte Size(byte nNumberDataBytes)
            {
                return (byte)(M_SystemDoWriteFlash.MinLength + nNumberDataBytes);
            }
            /// <summary>
            /// Inverse of Size: DataSize(108) gives 100. Lengths under 8 go negative before the
            /// byte cast and wrap, e.g. DataSize(5) gives 253, so callers should check a frame
            /// against MinLength first.
            /// </summary>
            public byte DataSize(int nLength)
            {
                return (byte)(nLength - M_SystemDoWriteFlash.MinLength);
            }
            public static Int16 MessageID { get { return 0x19; } }
            public static String MessageName { get { return "MSG_SYSTEM_DO_WRITE_FLASH"; } }
            /// <summary>
            /// 8 bytes is the header before Data: type (2) + nBlockNumber (2) + nAddress (4), i.e.
            /// a frame with zero data bytes.
            /// </summary>
            public static Int16 MinLength { get { return 8; } }
            /// <summary>
            /// MaxFrameSize is a static field read on each call, so this bound and every array
            /// sized from it share one value, 256 in the code shown.
            /// </summary>
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_SystemDoWriteFlash.MessageID;
            /// <summary>
            /// Two bytes at offset 2; the acknowledgement at 0x24 carries an Int16 nBlockNumber at
            /// the same offset.
            /// </summary>
            public Int16 nBlockNumber;
            /// <summary>
            /// Four bytes at offset 4, printed as a signed decimal by ToString.
            /// </summary>
            public Int32 nAddress;
            /// <summary>
            /// SizeConst 247 equals MaxFrameSize - 9, the count the initializer below computes,
            /// keeping the managed array and its marshalled block the same length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 247)]
            public byte[] Data = new byte[MessageHelpers.MaxFrameSize - 9];

            public override string ToString()
            {
                String s;
                s = "nBlockNumber = " + nBlockNumber + "\r\nnAddress = " + nAddress + "\r\nData = \r\n";
                // Dumps all 247 Data bytes whatever the frame length, so after FromBytePtr the
                // bytes past the received data show as 00. Each value takes two hex digits and two
                // spaces.
                for (byte i = 0; i < Data.Length; i++)
                {
                    s += String.Format("{0:X2}  ", Data[i]);
                    // Breaks the line after every tenth byte (i = 9, 19, ...) and indents the next
                    // line by 15 spaces; 247 bytes give 24 full lines and a final line of 7.
                    if ((i + 1) % 10 == 0)
                    {
                        s += "\r\n               ";
                    }
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DID_WRITE_FLASH.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDidWriteFlash
        {
            /// <summary>
            /// The acknowledgement uses 0x24 rather than the next free number after 0x19, because
            /// 0x1A to 0x23 are taken by the device data and state messages; MSGS keeps this entry
            /// beside 0x19 despite the gap.
            /// </summary>
            public static Int16 MessageID { get { return 0x24; } }
            public static String MessageName { get { return "MSG_SYSTEM_DID_WRITE_FLASH"; } }
            /// <summary>
            /// 4 bytes: the type field and the Int16 nBlockNumber.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_SystemDidWriteFlash.MessageID;
            public Int16 nBlockNumber;

            public override string ToString()
            {
                return "nBlockNumber = " + nBlockNumber;
            }
        }
        #endregion
        #region ===== Device Data Messages =====
        /// <summary>
        /// Message class for MSG_SYSTEM_REQUEST_DEVICE_DATA.
        /// Response to this message will be:  System_ReplyDeviceData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemRequestDeviceData
        {
            /// <summary>
            /// Type-only request; the reply it names is the 10-byte message at 0x1B.
            /// </summary>
            public static Int16 MessageID { get { return 0x1A; } }
            public static String MessageName { get { return "MSG_SYSTEM_REQUEST_DEVICE_DATA"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemRequestDeviceData.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_REPLY_DEVICE_DATA.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemReplyDeviceData
        {
            public static Int16 MessageID { get { return 0x1B; } }
            public static String MessageName { get { return "MSG_SYSTEM_REPLY_DEVICE_DATA"; } }
            /// <summary>
            /// 10 bytes: the 2-byte type followed by eight single-byte fields.
            /// </summary>
            public static Int16 MinLength { get { return 10; } }
            public static Int16 MaxLength { get { return 10; } }

            public Int16 nMessageType = M_SystemReplyDeviceData.MessageID;
            /// <summary>
            /// The eight bytes sit at offsets 2 through 9 in declaration order; reordering them
            /// changes which wire byte each one reads.
            /// </summary>
            public byte nSpare;
            public byte nShippingVerNum;
            public byte nReleaseSubVerNum;
            public byte nSubVersionMSN;
            public byte nSubVersionLSN;
            public byte nDeviceID;
            public byte nHardwareVerMSN;
            public byte nHardwareVerLSN;

            public override string ToString()
            {
                // Prints each byte as an unsigned decimal on its own line.
                return "nSpare = " + nSpare + "\r\nnShippingVerNum = " + nShippingVerNum +
                    "\r\nnReleaseSubVerNum = " + nReleaseSubVerNum + "\r\nnSubVersionMSN = " + nSubVersionMSN +
                    "\r\nnSubVersionLSN = " + nSubVersionLSN + "\r\nnDeviceID = " + nDeviceID +
                    "\r\nnHardwareVerMSN = " + nHardwareVerMSN + "\r\nnHardwareVerLSN = " + nHardwareVerLSN;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_WRITE_DEVICE_NAME.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemWriteDeviceName
        {
            /// <summary>
            /// The name is one byte per character, so Size is MinLength plus the character count:
            /// Size(12) gives 14. Results over 255 wrap because of the byte cast.
            /// </summary>
            public byte Size(byte nNameSize)
            {
                return (byte)(M_SystemWriteDeviceName.MinLength + nNameSize);
            }
            /// <summary>
            /// Inverse of Size: NameSize(14) gives 12. The division by 1 keeps the same shape as
            /// the helpers for multi-byte elements and changes nothing.
            /// </summary>
            public byte NameSize(byte nSize)
            {
                return (byte)((nSize - M_SystemWriteDeviceName.MinLength) / 1);
            }
            public static Int16 MessageID { get { return 0x1C; } }
            public static String MessageName { get { return "MSG_SYSTEM_WRITE_DEVICE_NAME"; } }
            /// <summary>
            /// A minimum of 2 allows a frame with an empty name; FromBytePtr then zero-fills Name,
            /// so ToString prints nothing after "Name = ".
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_SystemWriteDeviceName.MessageID;
            /// <summary>
            /// 254 = MaxFrameSize - 2, so a full-length name fills a 256-byte frame exactly.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
            public byte[] Name = new byte[MessageHelpers.MaxFrameSize - 2];

            public override string ToString()
            {
                String s = "Name = ";
                byte i = 0;
                // Reads until the first zero byte, so it depends on a terminating zero inside the
                // 254 bytes; FromBytePtr's padding supplies one whenever the received name is
                // shorter than 254. Each byte becomes one char with the same code, so values above
                // 127 print as Latin-1 characters.
                while (Name[i] != 0)
                {
                    s += (char)Name[i++];
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_REQUEST_DEVICE_NAME.
        /// Response to this message will be:  System_ReplyDeviceName.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemRequestDeviceName
        {
            public static Int16 MessageID { get { return 0x1D; } }
            public static String MessageName { get { return "MSG_SYSTEM_REQUEST_DEVICE_NAME"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemRequestDeviceName.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_REPLY_DEVICE_NAME.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemReplyDeviceName
        {
            /// <summary>
            /// Same helpers and layout as the write message at 0x1C, so the two frames differ only
            /// in their type bytes.
            /// </summary>
            public byte Size(byte nNameSize)
            {
                return (byte)(M_SystemReplyDeviceName.MinLength + nNameSize);
            }
            public byte NameSize(byte nSize)
            {
                return (byte)((nSize - M_SystemReplyDeviceName.MinLength) / 1);
            }
            public static Int16 MessageID { get { return 0x1E; } }
            public static String MessageName { get { return "MSG_SYSTEM_REPLY_DEVICE_NAME"; } }
            public static Int16 MinLength { get { return 2; } }
            /// <summary>
            /// Variable length up to the full frame, matching the 254-byte Name array plus the type
            /// field.
            /// </summary>
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }
            
            public Int16 nMessageType = M_SystemReplyDeviceName.MessageID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
            public byte[] Name = new byte[MessageHelpers.MaxFrameSize - 2];

            public override string ToString()
            {
                String s = "Name = ";
                byte i = 0;
                while (Name[i] != 0)
                {
                    s += (char)Name[i++];
                }
                return s;
            }
        }
        #endregion
        #region ===== State Messages =====
        /// <summary>
        /// Message class for MSG_SYSTEM_DO_ATTACH.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDoAttach
        {
            /// <summary>
            /// Attach (0x1F) and release (0x20) are type-only frames of 2 bytes.
            /// </summary>
            public static Int16 MessageID { get { return 0x1F; } }
            public static String MessageName { get { return "MSG_SYSTEM_DO_ATTACH"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemDoAttach.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_DO_RELEASE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemDoRelease
        {
            public static Int16 MessageID { get { return 0x20; } }
            public static String MessageName { get { return "MSG_SYSTEM_DO_RELEASE"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemDoRelease.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_REQUEST_STATE.
        /// Response to this message will be:  System_ReplyState.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemRequestState
        {
            public static Int16 MessageID { get { return 0x21; } }
            public static String MessageName { get { return "MSG_SYSTEM_REQUEST_STATE"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SystemRequestState.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_REPLY_STATE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemReplyState
        {
            public static Int16 MessageID { get { return 0x22; } }
            public static String MessageName { get { return "MSG_SYSTEM_REPLY_STATE"; } }
            /// <summary>
            /// 5 bytes: type plus three single-byte fields.
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return 5; } }

            public Int16 nMessageType = M_SystemReplyState.MessageID;
            /// <summary>
            /// nCurrentLand, nCurrentPage and nCfx sit at offsets 2, 3 and 4; the write message at
            /// 0x23 uses the same order.
            /// </summary>
            public byte nCurrentLand;
            public byte nCurrentPage;
            public byte nCfx;

            public override string ToString()
            {
                return "nCurrentLand = " + nCurrentLand + "\r\nnCurrentPage = " + nCurrentPage + "\r\nnCfx = " + nCfx;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSTEM_WRITE_STATE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SystemWriteState
        {
            public static Int16 MessageID { get { return 0x23; } }
            public static String MessageName { get { return "MSG_SYSTEM_WRITE_STATE"; } }
            /// <summary>
            /// Same 5-byte layout as the reply at 0x22, so a reply's values can be copied field by
            /// field into this message.
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return 5; } }

            public Int16 nMessageType = M_SystemWriteState.MessageID;
            public byte nCurrentLand;
            public byte nCurrentPage;
            public byte nCfx;

            public override string ToString()
            {
                return "nCurrentLand = " + nCurrentLand + "\r\nnCurrentPage = " + nCurrentPage + "\r\nnCfx = " + nCfx;
            }
        }
        #endregion
        #region ===== Error Messages =====
        /// <summary>
        /// Message class for MSG_ERROR_INVALID_MESSAGE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ErrorInvalidMessage
        {
            public static Int16 MessageID { get { return 0x2D; } }
            public static String MessageName { get { return "MSG_ERROR_INVALID_MESSAGE"; } }
            /// <summary>
            /// 5 bytes: type (2) + nReceivedMsgType (2) + nReceivedLength (1).
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return 5; } }

            public Int16 nMessageType = M_ErrorInvalidMessage.MessageID;
            /// <summary>
            /// An Int16 at offset 2, as wide as the type field, so even a two-byte identifier such
            /// as 0x2000 fits.
            /// </summary>
            public Int16 nReceivedMsgType;
            /// <summary>
            /// One byte, so it can report lengths of 0 to 255.
            /// </summary>
            public byte nReceivedLength;

            public override string ToString()
            {
                return "nReceivedMsgType = " + nReceivedMsgType + "\r\nnReceivedLength = " + nReceivedLength;
            }
        }
        /// <summary>
        /// Message class for MSG_ERROR_INVALID_LENGTH.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ErrorInvalidLength
        {
            public static Int16 MessageID { get { return 0x2E; } }
            public static String MessageName { get { return "MSG_ERROR_INVALID_LENGTH"; } }
            /// <summary>
            /// Same 5-byte layout as the invalid-message report at 0x2D; only the type bytes tell
            /// the two apart.
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return 5; } }

            public Int16 nMessageType = M_ErrorInvalidLength.MessageID;
            public Int16 nReceivedMsgType;
            public byte nReceivedLength;

            public override string ToString()
            {
                return "nReceivedMsgType = " + nReceivedMsgType + "\r\nnReceivedLength = " + nReceivedLength;
            }
        }
        /// <summary>
        /// Message class for MSG_ERROR_INVALID_PARAMETER.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ErrorInvalidParameter
        {
            public static Int16 MessageID { get { return 0x2F; } }
            public static String MessageName { get { return "MSG_ERROR_INVALID_PARAMETER"; } }
            /// <summary>
            /// 10 bytes: the type plus four Int16 fields at offsets 2, 4, 6 and 8.
            /// </summary>
            public static Int16 MinLength { get { return 10; } }
            public static Int16 MaxLength { get { return 10; } }

            public Int16 nMessageType = M_ErrorInvalidParameter.MessageID;
            public Int16 nReceivedMsgType;
            public Int16 nParameterCode;
            public Int16 nOptionalData;
            public Int16 nOptionalData2;

            public override string ToString()
            {
                return "nReceivedMsgType = " + nReceivedMsgType + "\r\nnParameterCode = " + nParameterCode + "\r\nnOptionalData = " +
                    nOptionalData + "\r\nnOptionalData2 = " + nOptionalData2;
            }
        }
        #endregion
        #region ===== Debug Messages =====
        /// <summary>
        /// Message class for MSG_DEBUG_WRITE_DSP_MEMORY.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_DebugWriteDSPMemory
        {
            /// <summary>
            /// Each value is an Int32, so Size adds 4 bytes per value to the 8-byte header:
            /// Size(10) gives 48. The byte result holds only up to 61 values (252 bytes); 62 values
            /// make 256, which the cast turns into 0.
            /// </summary>
            public byte Size(byte nValuesSize)
            {
                return (byte)(M_DebugWriteDSPMemory.MinLength + (4 * nValuesSize));
            }
            /// <summary>
            /// Inverse of Size: ValuesSize(48) gives 10. Integer division drops a partial value, so
            /// 50 also gives 10.
            /// </summary>
            public byte ValuesSize(int nSize)
            {
                return (byte)((nSize - M_DebugWriteDSPMemory.MinLength) / 4);
            }
            public static Int16 MessageID { get { return 0x30; } }
            public static String MessageName { get { return "MSG_DEBUG_WRITE_DSP_MEMORY"; } }
            /// <summary>
            /// 8 bytes: type (2) + nChip (1) + nMemorySpace (1) + nAddress (4).
            /// </summary>
            public static Int16 MinLength { get { return 8; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_DebugWriteDSPMemory.MessageID;
            public byte nChip;
            public byte nMemorySpace;
            public Int32 nAddress;
            /// <summary>
            /// 62 Int32 values take 248 bytes, and with the 8-byte header the class marshals to
            /// exactly 256 bytes, the frame maximum.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 62)]
            public Int32[] Values = new Int32[62];

            public override string ToString()
            {
                String s = "nChip = " + nChip + "\r\nnMemorySpace = " + nMemorySpace + "\r\nnAddress = " + nAddress + "\r\n";
                // Prints all 62 values regardless of how many the frame carried; after FromBytePtr
                // the ones past the received data read 0.
                for (byte i = 0; i < 62; i++)
                {
                    s += "Values[" + i + "] = " + Values[i].ToString() + "\r\n";
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_DEBUG_REQUEST_DSP_MEMORY.
        /// Response to this message will be:  Debug_ReplyDSPMemory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_DebugRequestDSPMemory
        {
            public static Int16 MessageID { get { return 0x31; } }
            public static String MessageName { get { return "MSG_DEBUG_REQUEST_DSP_MEMORY"; } }
            /// <summary>
            /// 9 bytes: type (2) + nChip (1) + nMemorySpace (1) + nAddress (4) + nNumberValues (1).
            /// </summary>
            public static Int16 MinLength { get { return 9; } }
            public static Int16 MaxLength { get { return 9; } }

            public Int16 nMessageType = M_DebugRequestDSPMemory.MessageID;
            public byte nChip;
            public byte nMemorySpace;
            public Int32 nAddress;
            /// <summary>
            /// One byte at offset 8, so a single request can ask for at most 255 values.
            /// </summary>
            public byte nNumberValues;

            public override string ToString()
            {
                return "nChip = " + nChip + "\r\nnMemorySpace = " + nMemorySpace +   "\r\nnAddress = " + nAddress +
                    "\r\nnNumberValues = " + nNumberValues;
            }
        }
        /// <summary>
        /// Message class for MSG_DEBUG_REPLY_DSP_MEMORY.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_DebugReplyDSPMemory
        {
            public byte Size(byte nNumberShorts)
            {
                // Counts 4 bytes per element whatever the parameter name says, the same formula as
                // the write message: Size(10) gives 48, and 62 elements wrap to 0.
                return (byte)(M_DebugReplyDSPMemory.MinLength + 4 * nNumberShorts);
            }
            public byte ValuesSize(int nLength)
            {
                // Integer division by 4 drops trailing bytes that do not make a whole value.
                return (byte)((nLength - M_DebugReplyDSPMemory.MinLength) / 4);
            }
            public static Int16 MessageID { get { return 0x32; } }
            public static String MessageName { get { return "MSG_DEBUG_REPLY_DSP_MEMORY"; } }
            public static Int16 MinLength { get { return 8; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            /// <summary>
            /// Same layout as the write message at 0x30, so the header and the Values array start
            /// at the same offsets in both.
            /// </summary>
            public Int16 nMessageType = M_DebugReplyDSPMemory.MessageID;
            public byte nChip;
            public byte nMemorySpace;
            public Int32 nAddress;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 62)]
            public Int32[] Values = new Int32[62];

            public override string ToString()
            {
                String s = "nChip = " + nChip + "\r\nnMemorySpace = " + nMemorySpace + "\r\nnAddress = " + nAddress + "\r\n";
                for (byte i = 0; i < 62; i++)
                {
                    s += "Values[" + i + "] = " + Values[i].ToString() + "\r\n";
                }
                return s;
            }
        }
        #endregion
        #region ===== GPI Messages =====
        /// <summary>
        /// Message class for MSG_SYSCON_REQUEST_DATA.
        /// Response to this message will be:  SysconReplyData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconRequestData
        {
            public static Int16 MessageID { get { return 0x40; } }
            public static String MessageName { get { return "MSG_SYSCON_REQUEST_DATA"; } }
            /// <summary>
            /// GPI messages begin at 0x40; this request carries no payload.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SysconRequestData.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSCON_REPLY_DATA.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconReplyData
        {
            public static Int16 MessageID { get { return 0x41; } }
            public static String MessageName { get { return "MSG_SYSCON_REPLY_DATA"; } }
            /// <summary>
            /// 38 bytes: type (2) + nCfx (1) + nNumParams (1) + 34 CVals bytes.
            /// </summary>
            public static Int16 MinLength { get { return 38; } }
            public static Int16 MaxLength { get { return 38; } }

            public Int16 nMessageType = M_SysconReplyData.MessageID;
            public byte nCfx;
            public byte nNumParams;
            /// <summary>
            /// Fixed at 34 bytes; nNumParams is not used to size it, so all 34 are always
            /// marshalled and printed.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 34)]
            public byte[] CVals = new byte[34];

            public override string ToString()
            {
                String s = "nCfx = " + nCfx + "\r\nnNumParams = " + nNumParams;
                // Prints all 34 values, one per line.
                for (byte i = 0; i < 34; i++)
                {
                    s += "CVals[" + i + "] = " + CVals[i] + "\r\n";
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSCON_REQUEST_CONFIG.
        /// Response to this message will be:  SysconReplyConfig.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconRequestConfig
        {
            public static Int16 MessageID { get { return 0x42; } }
            public static String MessageName { get { return "MSG_SYSCON_REQUEST_CONFIG"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SysconRequestConfig.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Group assignments of a single zone.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct T_ZoneConfig
        {
            /// <summary>
            /// Eight group bytes per zone; the config reply counts four zones of these toward its
            /// 36 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Group;
        }
        /// <summary>
        /// Message class for MSG_SYSCON_REPLY_CONFIG.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconReplyConfig
        {
            public static Int16 MessageID { get { return 0x43; } }
            public static String MessageName { get { return "MSG_SYSCON_REPLY_CONFIG"; } }
            /// <summary>
            /// 36 bytes: type (2) + nBoxID (1) + nInputConfig (1) + 4 zones x 8 group bytes.
            /// </summary>
            public static Int16 MinLength { get { return 36; } }
            public static Int16 MaxLength { get { return 36; } }

            public Int16 nMessageType = M_SysconReplyConfig.MessageID;
            public byte nBoxID;
            public byte nInputConfig;
            /// <summary>
            /// ToString reads Zone[i].Group for every i, so all four groups must be set before it is
            /// called.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public T_ZoneConfig[] Zone = new T_ZoneConfig[4];

            public override string ToString()
            {
                String s = "nBoxID = " + nBoxID + "\r\nnInputConfig = " + nInputConfig + "\r\n";
                for (byte i = 0; i < 4; i++)
                {
                    // Nested loops give 4 x 8 = 32 lines, each naming both the zone and group
                    // index.
                    for (byte j = 0; j < 8; j++)
                    {
                        s += "Zone[" + i + "].Group[" + j + "] = " + Zone[i].Group[j] + "\r\n";
                    }
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSCON_REPLY_PARAM.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconReplyParam
        {
            public static Int16 MessageID { get { return 0x44; } }
            public static String MessageName { get { return "MSG_SYSCON_REPLY_PARAM"; } }
            /// <summary>
            /// 6 bytes: type (2) + nCfx (1) + nCparam (1) + nCval (2), the same layout as
            /// MSG_PARAM_WRITE at 0x94.
            /// </summary>
            public static Int16 MinLength { get { return 6; } }
            public static Int16 MaxLength { get { return 6; } }

            public Int16 nMessageType = M_SysconReplyParam.MessageID;
            public byte nCfx;
            public byte nCparam;
            /// <summary>
            /// Two bytes at offset 4, signed, so values from -32768 to 32767.
            /// </summary>
            public Int16 nCval;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnCparam = " + nCparam + "\r\nnCval = " + nCval;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSCON_REQUEST_GROUP_NAME.
        /// Response to this message will be:  SysconReplyGroupName.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconRequestGroupName
        {
            public static Int16 MessageID { get { return 0x45; } }
            public static String MessageName { get { return "MSG_SYSCON_REQUEST_GROUP_NAME"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SysconRequestGroupName.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSCON_REPLY_GROUP_NAME.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconReplyGroupName
        {
            public static Int16 MessageID { get { return 0x46; } }
            public static String MessageName { get { return "MSG_SYSCON_REPLY_GROUP_NAME"; } }
            /// <summary>
            /// 13 bytes: type (2) + nGroup (1) + a fixed 10-byte Name.
            /// </summary>
            public static Int16 MinLength { get { return 13; } }
            public static Int16 MaxLength { get { return 13; } }

            public Int16 nMessageType = M_SysconReplyGroupName.MessageID;
            public byte nGroup;
            /// <summary>
            /// The name always occupies 10 bytes on the wire; shorter names leave the remaining
            /// bytes as whatever the sender put there.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] Name = new byte[10];

            public override string ToString()
            {
                return "nGroup = " + nGroup + "\r\nName = " + Name.ToString();
            }
        }
        /// <summary>
        /// Message class for MSG_SYSCON_REQUEST.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconRequest
        {
            public static Int16 MessageID { get { return 0x47; } }
            public static String MessageName { get { return "MSG_SYSCON_REQUEST"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SysconRequest.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_SYSCON_REPLY.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconReply
        {
            public static Int16 MessageID { get { return 0x48; } }
            public static String MessageName { get { return "MSG_SYSCON_REPLY"; } }
            /// <summary>
            /// 3 bytes: the type plus one data byte.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_SysconReply.MessageID;
            public byte nData;

            public override string ToString()
            {
                return "nData = " + nData;
            }
        }
        /// <summary>
        /// Message class for MSG_SYSCON_CLEAR.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_SysconClear
        {
            public static Int16 MessageID { get { return 0x49; } }
            public static String MessageName { get { return "MSG_SYSCON_CLEAR"; } }
            /// <summary>
            /// Type-only message, 2 bytes in both bounds.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_SysconClear.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        #endregion
        #region ===== Hotkey Messages =====
        /// <summary>
        /// Message class for MSG_HOTKEY_REQUEST.
        /// Response to this message will be:  HotkeyReply1, then HotkeyReply2.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_HotkeyRequest
        {
            /// <summary>
            /// Type-only request; its two replies each carry 32 box entries.
            /// </summary>
            public static Int16 MessageID { get { return 0x4D; } }
            public static String MessageName { get { return "MSG_HOTKEY_REQUEST"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_HotkeyRequest.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Used to linking a CUE box to its current state
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct T_BoxState
        {
            /// <summary>
            /// Four one-byte fields, so each entry takes 4 bytes in the packed reply.
            /// </summary>
            public byte nBoxID;
            public byte nLand;
            public byte nFX;
            public byte nPage;
        }
        /// <summary>
        /// Message class for MSG_HOTKEY_REPLY1.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_HotkeyReply1
        {
            public static Int16 MessageID { get { return 0x4E; } }
            public static String MessageName { get { return "MSG_HOTKEY_REPLY1"; } }
            /// <summary>
            /// 130 bytes: type (2) + 32 entries x 4 bytes.
            /// </summary>
            public static Int16 MinLength { get { return 130; } }
            public static Int16 MaxLength { get { return 130; } }

            public Int16 nMessageType = M_HotkeyReply1.MessageID;
            /// <summary>
            /// The 32 entries are structs, so they start as zeros and marshal in place.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public T_BoxState[] Hotkey = new T_BoxState[32];

            public override string ToString()
            {
                String s = "";
                // Writes four lines per entry, 128 lines in all.
                for (byte i = 0; i < 32; i++)
                {
                    s += "Hotkey[" + i + "].nBoxID = " + Hotkey[i].nBoxID + "\r\n";
                    s += "Hotkey[" + i + "].nLand = " + Hotkey[i].nLand + "\r\n";
                    s += "Hotkey[" + i + "].nFX = " + Hotkey[i].nFX + "\r\n";
                    s += "Hotkey[" + i + "].nPage = " + Hotkey[i].nPage + "\r\n";
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_HOTKEY_REPLY2.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_HotkeyReply2
        {
            public static Int16 MessageID { get { return 0x4F; } }
            public static String MessageName { get { return "MSG_HOTKEY_REPLY2"; } }
            /// <summary>
            /// Same 130-byte layout as the first reply; the pair together carries 64 entries of 4
            /// bytes.
            /// </summary>
            public static Int16 MinLength { get { return 130; } }
            public static Int16 MaxLength { get { return 130; } }

            public Int16 nMessageType = M_HotkeyReply2.MessageID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public T_BoxState[] Hotkey = new T_BoxState[32];

            public override string ToString()
            {
                String s = "";
                for (byte i = 0; i < 32; i++)
                {
                    s += "Hotkey[" + i + "].nBoxID = " + Hotkey[i].nBoxID + "\r\n";
                    s += "Hotkey[" + i + "].nLand = " + Hotkey[i].nLand + "\r\n";
                    s += "Hotkey[" + i + "].nFX = " + Hotkey[i].nFX + "\r\n";
                    s += "Hotkey[" + i + "].nPage = " + Hotkey[i].nPage + "\r\n";
                }
                return s;
            }
        }
        #endregion
        #region ===== Program Messages =====
        /// <summary>
        /// Message class for MSG_PROGRAM_REQUEST_CURRENT.
        /// Response to this message will be:  ProgramReplyCurrent, then ConfigReplyCurrent.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramRequestCurrent
        {
            /// <summary>
            /// Program messages occupy 0x50 to 0x68; this request is type-only.
            /// </summary>
            public static Int16 MessageID { get { return 0x50; } }
            public static String MessageName { get { return "MSG_PROGRAM_REQUEST_CURRENT"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ProgramRequestCurrent.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REPLY_CURRENT.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramReplyCurrent
        {
            public static Int16 MessageID { get { return 0x51; } }
            public static String MessageName { get { return "MSG_PROGRAM_REPLY_CURRENT"; } }
            /// <summary>
            /// 3 bytes: the type and a single program number byte.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ProgramReplyCurrent.MessageID;
            /// <summary>
            /// One byte, so program numbers run 0 to 255.
            /// </summary>
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REQUEST_LOADED.
        /// Response to this message will be:  ProgramReplyLoaded, then ConfigReplyCurrent.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramRequestLoaded
        {
            public static Int16 MessageID { get { return 0x52; } }
            public static String MessageName { get { return "MSG_PROGRAM_REQUEST_LOADED"; } }
            /// <summary>
            /// Type-only request, like the current-program request at 0x50.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ProgramRequestLoaded.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REPLY_LOADED.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramReplyLoaded
        {
            public static Int16 MessageID { get { return 0x53; } }
            public static String MessageName { get { return "MSG_PROGRAM_REPLY_LOADED"; } }
            public static Int16 MinLength { get { return 3; } }
            /// <summary>
            /// Same 3-byte layout as the current-program reply at 0x51.
            /// </summary>
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ProgramReplyLoaded.MessageID;
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REQUEST_CURRENT_NAME.
        /// Response to this message will be:  ProgramReplyCurrentName.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramRequestCurrentName
        {
            public static Int16 MessageID { get { return 0x54; } }
            public static String MessageName { get { return "MSG_PROGRAM_REQUEST_CURRENT_NAME"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ProgramRequestCurrentName.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REPLY_CURRENT_NAME.
        /// Response to this message will be:  None.
        /// It is a variable length message.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramReplyCurrentName
        {
            public byte Size(byte nNameSize)
            {
                return (byte)(M_ProgramReplyCurrentName.MinLength + nNameSize);
            }
            public byte NameSize(byte nSize)
            {
                // The name follows the 2-byte type directly, so NameSize is the frame length minus
                // 2: a 10-byte frame holds 8 name bytes.
                return (byte)(nSize - M_ProgramReplyCurrentName.MinLength);
            }
            public static Int16 MessageID { get { return 0x55; } }
            public static String MessageName { get { return "MSG_PROGRAM_REPLY_CURRENT_NAME"; } }
            /// <summary>
            /// A 2-byte frame means an empty name; FromBytePtr's zero padding then makes ToString
            /// print nothing after "Name = ".
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ProgramReplyCurrentName.MessageID;
            /// <summary>
            /// 254 bytes fill the rest of a 256-byte frame.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
            public byte[] Name = new byte[MessageHelpers.MaxFrameSize - 2];

            public override string ToString()
            {
                String s = "Name = ";
                byte i = 0;
                // Stops at the first zero byte, relying on one inside the 254-byte array.
                while (Name[i] != 0)
                {
                    s += (char)Name[i++];
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REQUEST_NAME.
        /// Response to this message will be:  ProgramReplyName.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramRequestName
        {
            public static Int16 MessageID { get { return 0x56; } }
            public static String MessageName { get { return "MSG_PROGRAM_REQUEST_NAME"; } }
            /// <summary>
            /// 3 bytes: the type and the number of the program whose name is asked for.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ProgramRequestName.MessageID;
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REPLY_NAME.
        /// Response to this message will be:  None.
        /// 
        ///	variable length
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramReplyName
        {
            public byte Size(byte nNameSize)
            {
                // MinLength here includes the program number and the Fill byte, so Size(12) gives
                // 16.
                return (byte)(M_ProgramReplyName.MinLength + nNameSize);
            }
            public byte NameSize(byte nSize)
            {
                // Inverse of Size: a 16-byte frame holds 12 name bytes; lengths below 4 wrap
                // through the byte cast.
                return (byte)(nSize - M_ProgramReplyName.MinLength);
            }
            public static Int16 MessageID { get { return 0x57; } }
            public static String MessageName { get { return "MSG_PROGRAM_REPLY_NAME"; } }
            /// <summary>
            /// 4 bytes: type (2) + nProgramNumber (1) + Fill (1), i.e. an empty name.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ProgramReplyName.MessageID;
            public byte nProgramNumber;
            /// <summary>
            /// Counted in MinLength and in Size, so it is sent on the wire; its value is never read
            /// by the shown code.
            /// </summary>
            public byte Fill;																			// alignment byte
            /// <summary>
            /// 252 = MaxFrameSize - 4, the space left after the 4-byte header.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 252)]
            public byte[] Name = new byte[MessageHelpers.MaxFrameSize - 4];

            public override string ToString()
            {
                // Prints the program number, then the name up to its first zero byte.
                String s = "nProgramNumber = " + nProgramNumber + "\r\nName = ";
                byte i = 0;
                while (Name[i] != 0)
                {
                    s += (char)Name[i++];
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_DO_STORE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramDoStore
        {
            public byte Size(byte nNameSize)
            {
                // Header of 4 bytes plus one byte per name character: Size(12) gives 16.
                return (byte)(M_ProgramDoStore.MinLength + nNameSize);
            }
            public byte NameSize(byte nSize)
            {
                return (byte)((nSize - M_ProgramDoStore.MinLength) / 1);
            }
            public static Int16 MessageID { get { return 0x58; } }
            public static String MessageName { get { return "MSG_PROGRAM_DO_STORE"; } }
            /// <summary>
            /// 4 bytes: type, program number and insert mode, with an empty name.
            /// </summary>
            public static Int16 MinLength { get { return 4;} }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ProgramDoStore.MessageID;
            public byte nProgramNumber;
            /// <summary>
            /// Takes the slot that the name reply at 0x57 uses for Fill, so the name starts at
            /// offset 4 in both messages.
            /// </summary>
            public byte nInsertMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 252)]
            public byte[] Name = new byte[MessageHelpers.MaxFrameSize - 4];

            public override string ToString()
            {
                String s;
                s = "nProgramNumber = " + nProgramNumber + "\r\nnInsertMode = " + nInsertMode + "\r\nName = ";
                byte i = 0;
                while (Name[i] != 0)
                {
                    s += (char)Name[i++];
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_DID_STORE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramDidStore
        {
            public static Int16 MessageID { get { return 0x59; } }
            public static String MessageName { get { return "MSG_PROGRAM_DID_STORE"; } }
            /// <summary>
            /// Same first four bytes as the store request at 0x58, without the name.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_ProgramDidStore.MessageID;
            public byte nProgramNumber;
            public byte nInsertMode;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber + "\r\nnInsertMode = " + nInsertMode;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_DO_RETRIEVE.
        /// Response to this message will be:  ProgramDidRetrieve.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramDoRetrieve
        {
            public static Int16 MessageID { get { return 0x5A; } }
            public static String MessageName { get { return "MSG_PROGRAM_DO_RETRIEVE"; } }
            /// <summary>
            /// 3 bytes: type plus program number.
            /// </summary>
            public static Int16 MinLength { get { return 3;} }
            public static Int16 MaxLength { get { return 3;} }

            public Int16 nMessageType = M_ProgramDoRetrieve.MessageID;
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_DID_RETRIEVE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramDidRetrieve
        {
            public static Int16 MessageID { get { return 0x5B; } }
            public static String MessageName { get { return "MSG_PROGRAM_DID_RETRIEVE"; } }
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ProgramDidRetrieve.MessageID;
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_DO_LOAD.
        /// Response to this message will be:  ProgramDidLoad.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramDoLoad
        {
            public static Int16 MessageID { get { return 0x5C; } }
            public static String MessageName { get { return "MSG_PROGRAM_DO_LOAD"; } }
            /// <summary>
            /// Type-only request; the reply at 0x5D reports the loaded program.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ProgramDoLoad.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_DID_LOAD.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramDidLoad
        {
            public static Int16 MessageID { get { return 0x5D; } }
            public static String MessageName { get { return "MSG_PROGRAM_DID_LOAD"; } }
            /// <summary>
            /// 5 bytes: type plus three single-byte fields.
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return 5; } }

            public Int16 nMessageType = M_ProgramDidLoad.MessageID;
            public byte nProgramNumber;
            /// <summary>
            /// Both checksums are single bytes at offsets 3 and 4, printed as unsigned decimals.
            /// </summary>
            public byte nFXChecksum;
            public byte nParamChecksum;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber + "\r\nnFXChecksum = " + nFXChecksum + "\r\nnParamChecksum = " + nParamChecksum;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REQUEST.
        /// Response to this message will be:  ProgramReplyUploadHeader.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramRequest
        {
            public static Int16 MessageID { get { return 0x5E; } }
            public static String MessageName { get { return "MSG_PROGRAM_REQUEST"; } }
            /// <summary>
            /// 3 bytes: type plus the program number to upload.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ProgramRequest.MessageID;
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REPLY_UPLOAD_HEADER.
        /// Response to this message will be:  ProgramReplyBulkData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramReplyUploadHeader
        {
            public static Int16 MessageID { get { return 0x5F; } }
            public static String MessageName { get { return "MSG_PROGRAM_REPLY_UPLOAD_HEADER"; } }
            /// <summary>
            /// 6 bytes: type (2) + nProgramNumber (1) + nNumberBlocks (1) + nProgramDumpVer (2).
            /// </summary>
            public static Int16 MinLength { get { return 6; } }
            public static Int16 MaxLength { get { return 6; } }

            public Int16 nMessageType = M_ProgramReplyUploadHeader.MessageID;
            public byte nProgramNumber;
            public byte nNumberBlocks;
            /// <summary>
            /// Two bytes at offset 4; the start-download message at 0x61 uses the same 6-byte
            /// layout.
            /// </summary>
            public Int16 nProgramDumpVer;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber + "\r\nnNumberBlocks = " + nNumberBlocks + "\r\nnProgramDumpVer = " + nProgramDumpVer;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REPLY_BULK_DATA.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramReplyBulkData
        {
            public byte Size(byte nDataSize)
            {
                // Adds the 6-byte header to the data count: Size(100) gives 106. Results over 255
                // wrap, so Size(250) gives 0.
                return (byte)(M_ProgramReplyBulkData.MinLength + nDataSize);
            }
            public byte DataSize(int nSize)
            {
                // Inverse of Size: a 106-byte frame holds 100 data bytes.
                return (byte)((nSize - M_ProgramReplyBulkData.MinLength) / 1);
            }
            public static Int16 MessageID { get { return 0x60; } }
            public static String MessageName { get { return "MSG_PROGRAM_REPLY_BULK_DATA"; } }
            /// <summary>
            /// 6 bytes: type (2) + nProgramNumber (1) + nBlockNumber (1) + nBlockOffset (2).
            /// </summary>
            public static Int16 MinLength { get { return 6; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ProgramReplyBulkData.MessageID;
            public byte nProgramNumber;
            public byte nBlockNumber;
            /// <summary>
            /// Two bytes at offset 4, signed, so offsets above 32767 print as negative numbers.
            /// </summary>
            public Int16 nBlockOffset;
            /// <summary>
            /// 250 bytes fill the frame after the 6-byte header, matching the initializer's
            /// MaxFrameSize - 6.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
            public byte[] Data = new byte[MessageHelpers.MaxFrameSize - 6];					// 256-6 = 250

            public override string ToString()
            {
                String s;
                s = "nProgramNumber = " + nProgramNumber + "\r\nnBlockNumber = " + nBlockNumber + "\r\nnBlockOffset = " + nBlockOffset + "\r\nData = ";
                // Dumps all 250 bytes in two-digit hex, ten per line, whatever the frame length.
                for (byte i = 0; i < Data.Length; i++)
                {
                    s += String.Format("{0:X2}  ", Data[i]);
                    if ((i + 1) % 10 == 0)
                    {
                        s += "\r\n               ";
                    }
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_DO_START_DOWNLOAD.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramDoStartDownload
        {
            public static Int16 MessageID { get { return 0x61; } }
            public static String MessageName { get { return "MSG_PROGRAM_DO_START_DOWNLOAD"; } }
            /// <summary>
            /// Same 6-byte layout as the upload header at 0x5F, in the download direction.
            /// </summary>
            public static Int16 MinLength { get { return 6; } }
            public static Int16 MaxLength { get { return 6; } }

            public Int16 nMessageType = M_ProgramDoStartDownload.MessageID;
            public byte nProgramNumber;
            public byte nNumberBlocks;
            public Int16 nProgramDumpVer;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber + "\r\nnNumberBlocks = " + nNumberBlocks + "\r\nnProgramDumpVer = " + nProgramDumpVer;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_WRITE_BULK_DATA.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramWriteBulkData
        {
            public byte Size(byte nDataSize)
            {
                // Same helper formula and layout as the bulk-data reply at 0x60: Size(100) gives
                // 106.
                return (byte)(M_ProgramWriteBulkData.MinLength + nDataSize);
            }
            public byte DataSize(int nSize)
            {
                return (byte)((nSize - M_ProgramWriteBulkData.MinLength) / 1);
            }
            public static Int16 MessageID { get { return 0x62; } }
            public static String MessageName { get { return "MSG_PROGRAM_WRITE_BULK_DATA"; } }
            /// <summary>
            /// Header of 6 bytes; the bulk-data frames may carry 0 up to 250 data bytes.
            /// </summary>
            public static Int16 MinLength { get { return 6; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ProgramWriteBulkData.MessageID;
            public byte nProgramNumber;
            public byte nBlockNumber;
            public Int16 nBlockOffset;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
            public byte[] Data = new byte[MessageHelpers.MaxFrameSize - 6];

            public override string ToString()
            {
                String s;
                s = "nProgramNumber = " + nProgramNumber + "\r\nnBlockNumber = " + nBlockNumber + "\r\nnBlockOffset = " + nBlockOffset + "\r\nData = ";
                for (byte i = 0; i < Data.Length; i++)
                {
                    s += String.Format("{0:X2}  ", Data[i]);
                    if ((i + 1) % 10 == 0)
                    {
                        s += "\r\n               ";
                    }
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_DO_END_DOWNLOAD.
        /// Response to this message will be:  ProgramDidEndDownload.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramDoEndDownload
        {
            public static Int16 MessageID { get { return 0x63; } }
            public static String MessageName { get { return "MSG_PROGRAM_DO_END_DOWNLOAD"; } }
            /// <summary>
            /// 3 bytes: type plus program number; the acknowledgement at 0x64 has the same layout.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ProgramDoEndDownload.MessageID;
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_DID_END_DOWNLOAD.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramDidEndDownload
        {
            public static Int16 MessageID { get { return 0x64; } }
            public static String MessageName { get { return "MSG_PROGRAM_DID_END_DOWNLOAD"; } }
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ProgramDidEndDownload.MessageID;
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REQUEST_FORMAT.
        /// Response to this message will be:  ProgramReplyFormat.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramRequestFormat
        {
            public static Int16 MessageID { get { return 0x65; } }
            public static String MessageName { get { return "MSG_PROGRAM_REQUEST_FORMAT"; } }
            /// <summary>
            /// 3 bytes: type plus program number.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ProgramRequestFormat.MessageID;
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REPLY_FORMAT.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramReplyFormat
        {
            public static Int16 MessageID { get { return 0x66; } }
            public static String MessageName { get { return "MSG_PROGRAM_REPLY_FORMAT"; } }
            /// <summary>
            /// 24 bytes, the sum of the packed fields: 2+1+2+2+2+2+2+2+1+1+2+1+1+2+1.
            /// </summary>
            public static Int16 MinLength { get { return 24; } }
            public static Int16 MaxLength { get { return 24; } }

            public Int16 nMessageType = M_ProgramReplyFormat.MessageID;
            public byte nProgramNumber;
            /// <summary>
            /// Starts at offset 3, an odd address; Pack = 1 keeps it there, and the 24-byte total
            /// depends on no pad byte being inserted.
            /// </summary>
            public Int16 nProgramDumpVer;
            public Int16 nNameBase;
            public Int16 nPreEQModeBase;
            public Int16 nDynamicsModeBase;
            public Int16 nXoverModeBase;
            public Int16 nFXTableBase;
            /// <summary>
            /// The index and entry sizes are single bytes, so each ranges 0 to 255.
            /// </summary>
            public byte nFXTableIndexSize;
            public byte nFXTableEntrySize;
            public Int16 nCoefChangeBase;
            public byte nCoefTableIndexSize;
            public byte nCoefTableEntrySize;
            public Int16 nParamTableBase;
            /// <summary>
            /// The last field ends at offset 24, which is why MinLength and MaxLength are both 24.
            /// </summary>
            public byte nParamTableIndexSize;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber + "\r\nnProgramDumpVer = " + nProgramDumpVer + "\r\nnNameBase = " + nNameBase + "\r\nnPreEQModeBase = " + nPreEQModeBase +
                "\r\nnDynamicsModeBase = " + nDynamicsModeBase + "\r\nnXoverModeBase = " + nXoverModeBase + "\r\nnFXTableBase = " + nFXTableBase +
                "\r\nnFXTableIndexSize = " + nFXTableIndexSize + "\r\nnFXTableEntrySize = " + nFXTableEntrySize + "\r\nnCoefChangeBase = " + nCoefChangeBase +
                "\r\nnCoefTableIndexSize = " + nCoefTableIndexSize + "\r\nnCoefTableEntrySize = " + nCoefTableEntrySize +
                "\r\nnParamTableBase = " + nParamTableBase + "\r\nnParamTableIndexSize = " + nParamTableIndexSize;
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REQUEST_GLOBAL_DATA.
        /// Response to this message will be:  ProgramReplyGlobalData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramRequestGlobalData
        {
            public static Int16 MessageID { get { return 0x67; } }
            public static String MessageName { get { return "MSG_PROGRAM_REQUEST_GLOBAL_DATA"; } }
            /// <summary>
            /// Type-only request.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ProgramRequestGlobalData.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_PROGRAM_REPLY_GLOBAL_DATA.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ProgramReplyGlobalData
        {
            public static Int16 MessageID { get { return 0x68; } }
            public static String MessageName { get { return "MSG_PROGRAM_REPLY_GLOBAL_DATA"; } }
            /// <summary>
            /// 8 bytes: the type plus three Int16 fields at offsets 2, 4 and 6.
            /// </summary>
            public static Int16 MinLength { get { return 8; } }
            public static Int16 MaxLength { get { return 8; } }

            public Int16 nMessageType = M_ProgramReplyGlobalData.MessageID;
            public Int16 nNumUserPrograms;
            public Int16 nNumFactoryPrograms;
            public Int16 nProgramDumpVer;

            public override string ToString()
            {
                return "nNumUserPrograms = " + nNumUserPrograms + "\r\nnNumFactoryPrograms = " + nNumFactoryPrograms + "\r\nnProgramDumpVer = " + nProgramDumpVer;
            }
        }
        #endregion
        #region ===== Configuration Messages =====
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_ALL.
        /// Response to this message will be:  ParamRequestAllInFX.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestAll
        {
            public static Int16 MessageID { get { return 0x70; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_ALL"; } }
            /// <summary>
            /// 3 bytes: type plus program number.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigRequestAll.MessageID;
            public byte nProgramNumber;

            public override string ToString()
            {
                return "nProgramNumber = " + nProgramNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_DO_START.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigDoStart
        {
            public static Int16 MessageID { get { return 0x71; } }
            public static String MessageName { get { return "MSG_CONFIG_DO_START"; } }
            /// <summary>
            /// Start (0x71) and end (0x72) are type-only frames of 2 bytes.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ConfigDoStart.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_DO_END.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigDoEnd
        {
            public static Int16 MessageID { get { return 0x72; } }
            public static String MessageName { get { return "MSG_CONFIG_DO_END"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ConfigDoEnd.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_WRITE_FX_DATA.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigWriteFXData
        {
            public byte Size(byte nNumberParameters)
            {
                // Each parameter is an Int16, so Size adds 2 bytes per parameter to the 10-byte
                // header: Size(20) gives 50. The byte result holds up to 122 parameters; 123 make
                // 256, which wraps to 0.
                return (byte)(M_ConfigWriteFXData.MinLength + (nNumberParameters * 2));
            }
            public byte NumberParameters(int nSize)
            {
                // Inverse of Size: (50 - 10) / 2 gives 20; an odd leftover byte is dropped by
                // integer division.
                return (byte)((nSize - M_ConfigWriteFXData.MinLength) / 2);
            }
            public static Int16 MessageID { get { return 0x73; } }
            public static String MessageName { get { return "MSG_CONFIG_WRITE_FX_DATA"; } }
            /// <summary>
            /// 10 bytes: type (2) + eight single-byte fields, the last being Fill.
            /// </summary>
            public static Int16 MinLength { get { return 10; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ConfigWriteFXData.MessageID;
            public byte nCfx;
            public byte nFXNumber;
            public byte nInputChannel;
            public byte nOutputChannel;
            public byte nInputFX;
            public byte nOutputFX;
            public byte nFXPosition;
            /// <summary>
            /// Puts Parameters at offset 10, the value the helpers use as MinLength.
            /// </summary>
            public byte Fill;
            /// <summary>
            /// 123 = (256 - 10) / 2, and 10 + 123 x 2 = 256, so a full message fills the frame
            /// exactly.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 123)]
            public Int16[] Parameters = new Int16[(MessageHelpers.MaxFrameSize - 10) / 2];

            public override string ToString()
            {
                String s;
                s = "nCfx = " + nCfx + "\r\nnFXNumber = " + nFXNumber + "\r\nnInputChannel = " + nInputChannel + "\r\nnOutputChannel = " + nOutputChannel +
                    "\r\nnInputFX = " + nInputFX + "\r\nnOutputFX = " + nOutputFX + "\r\nnFXPosition = " + nFXPosition + "\r\nParameters = \r\n";
                // Prints all 123 entries regardless of how many the frame held; unsent ones show 0
                // after FromBytePtr.
                for (byte i = 0; i < Parameters.Length; i++)
                {
                    s += "Parameter[" + i + "] = " + Parameters[i] + "\r\n";
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_FX_DATA.
        /// Response to this message will be:  ConfigReplyFXData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestFXData
        {
            public static Int16 MessageID { get { return 0x74; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_FX_DATA"; } }
            /// <summary>
            /// 3 bytes: type plus nCfx.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigRequestFXData.MessageID;
            public byte nCfx;

            public override string ToString()
            {
                return "nCfx = " + nCfx;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_FX_DATA.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplyFXData
        {
            public static Int16 MessageID { get { return 0x75; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_FX_DATA"; } }
            /// <summary>
            /// 10 bytes, the same first nine bytes as the write message at 0x73, with nNumParams
            /// where the write has Fill.
            /// </summary>
            public static Int16 MinLength { get { return 10; } }
            public static Int16 MaxLength { get { return 10; } }

            public Int16 nMessageType = M_ConfigReplyFXData.MessageID;
            public byte nCfx;
            public byte nFXNumber;
            public byte nInputChannel;
            public byte nOutputChannel;
            public byte nInputFX;
            public byte nOutputFX;
            public byte nFXPosition;
            /// <summary>
            /// One byte at offset 9; the parameters themselves are not part of this message.
            /// </summary>
            public byte nNumParams;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnFXNumber = " + nFXNumber + "\r\nnInputChannel = " + nInputChannel + "\r\nnOutputChannel = " + nOutputChannel +
                    "\r\nnInputFX = " + nInputFX + "\r\nnOutputFX = " + nOutputFX + "\r\nnFXPosition = " + nFXPosition +
                    "\r\nNumParams = " + nNumParams;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_WRITE_NUMBER_FX.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigWriteNumberFX
        {
            public static Int16 MessageID { get { return 0x76; } }
            public static String MessageName { get { return "MSG_CONFIG_WRITE_NUMBER_FX"; } }
            /// <summary>
            /// 3 bytes: type plus a one-byte count, so 0 to 255.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigWriteNumberFX.MessageID;
            public byte nNumberFX;

            public override string ToString()
            {
                return "nNumberFX = " + nNumberFX;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_NUMBER_FX.
        /// Response to this message will be:  ConfigReplyNumberFX.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestNumberFX
        {
            public static Int16 MessageID { get { return 0x77; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_NUMBER_FX"; } }
            /// <summary>
            /// Type-only request; the reply at 0x78 has the same one-byte count layout as the write
            /// at 0x76.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ConfigRequestNumberFX.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_NUMBER_FX.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplyNumberFX
        {
            public static Int16 MessageID { get { return 0x78; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_NUMBER_FX"; } }
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigReplyNumberFX.MessageID;
            public byte nNumberFX;

            public override string ToString()
            {
                return "nNumberFX = " + nNumberFX;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_FX_NAME.
        /// Response to this message will be:  ConfigReplyFXName.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestFXName
        {
            public static Int16 MessageID { get { return 0x79; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_FX_NAME"; } }
            /// <summary>
            /// 3 bytes: type plus nFXNum.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigRequestFXName.MessageID;
            public byte nFXNum;

            public override string ToString()
            {
                return "nFXNum = " + nFXNum;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_FX_NAME.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplyFXName
        {
            public byte Size(byte nNameSize)
            {
                // Header of 4 bytes plus one byte per character: Size(8) gives 12.
                return (byte)(M_ConfigReplyFXName.MinLength + nNameSize);
            }
            public byte NameSize(byte nSize)
            {
                // Inverse of Size: a 12-byte frame holds 8 name bytes.
                return (byte)(nSize - M_ConfigReplyFXName.MinLength);
            }
            public static Int16 MessageID { get { return 0x7A; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_FX_NAME"; } }
            /// <summary>
            /// 4 bytes: type (2) + nFXNum (1) + Fill (1).
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ConfigReplyFXName.MessageID;
            public byte nFXNum;
            /// <summary>
            /// Makes the name start at offset 4, as in the program name reply at 0x57.
            /// </summary>
            public byte Fill;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 252)]
            public byte[] Name = new byte[MessageHelpers.MaxFrameSize - 4];

            public override string ToString()
            {
                String s = "nFXNum = " + nFXNum + "\r\nName = ";
                byte i = 0;
                // Reads until the first zero byte, relying on one inside the 252-byte Name.
                while (Name[i] != 0)
                {
                    s += (char)Name[i++];
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_FX_IN_OUT.
        /// Response to this message will be:  ConfigReplyFXInOut.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestFXInOut
        {
            public static Int16 MessageID { get { return 0x7B; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_FX_IN_OUT"; } }
            /// <summary>
            /// 3 bytes: type plus nFXNum.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigRequestFXInOut.MessageID;
            public byte nFXNum;

            public override string ToString()
            {
                return "nFXNum = " + nFXNum;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_FX_IN_OUT.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplyFXInOut
        {
            public static Int16 MessageID { get { return 0x7C; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_FX_IN_OUT"; } }
            /// <summary>
            /// 5 bytes: type plus three single-byte fields.
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return 5; } }

            public Int16 nMessageType = M_ConfigReplyFXInOut.MessageID;
            public byte nFXNum;
            public byte nNumberInputFX;
            public byte nNumberOutputFX;

            public override string ToString()
            {
                return "nFXNum = " + nFXNum + "\r\nnNumberInputFX = " + nNumberInputFX + "\r\nnNumberOutputFX = " + nNumberOutputFX;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_CURRENT_PRE_EQ_31.
        /// Response to this message will be:  ConfigReplyCurrentPreEQ31.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestCurrentPreEQ31
        {
            public static Int16 MessageID { get { return 0x7D; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_CURRENT_PRE_EQ_31"; } }
            /// <summary>
            /// Type-only request.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ConfigRequestCurrentPreEQ31.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_CURRENT_PRE_EQ_31.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplyCurrentPreEQ31
        {
            public static Int16 MessageID { get { return 0x7E; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_CURRENT_PRE_EQ_31"; } }
            /// <summary>
            /// 45 bytes: type (2) + four single-byte fields + 39 Levels bytes.
            /// </summary>
            public static Int16 MinLength { get { return 45; } }
            public static Int16 MaxLength { get { return 45; } }

            public Int16 nMessageType = M_ConfigReplyCurrentPreEQ31.MessageID;
            public byte nEQType;
            public byte nCfx;
            public byte nInChan;
            public byte nFirstCparam;
            /// <summary>
            /// Fixed at 39 bytes, so the frame is always 45 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 39)]
            public byte[] Levels = new byte[39];

            public override string ToString()
            {
                String s;
                // The header line is not followed by CR-LF, so the first Levels entry appears on
                // the same line as nFirstCparam.
                s = "nEQType = " + nEQType + "\r\nnCfx = " + nCfx + "\r\nnInChan = " + nInChan + "\r\nnFirstCparam = " + nFirstCparam;
                for (byte i = 0; i < Levels.Length; i++)
                {
                    s += "Levels[" + i + "] = " + Levels[i] + "\r\n";
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_NUMBER_PARAMS.
        /// Response to this message will be:  ConfigReplyNumberParams.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestNumberParams
        {
            public static Int16 MessageID { get { return 0x7F; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_NUMBER_PARAMS"; } }
            /// <summary>
            /// 3 bytes: type plus nFXNumber.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigRequestNumberParams.MessageID;
            public byte nFXNumber;

            public override string ToString()
            {
                return "nFXNumber = " + nFXNumber;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_NUMBER_PARAMS.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplyNumberParams
        {
            public static Int16 MessageID { get { return 0x80; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_NUMBER_PARAMS"; } }
            /// <summary>
            /// 4 bytes: type plus two single-byte fields.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_ConfigReplyNumberParams.MessageID;
            public byte nFXNumber;
            public byte nNumberParams;

            public override string ToString()
            {
                return "nFXNumber = " + nFXNumber + "\r\nnNumberParams = " + nNumberParams;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_OUTPUT_NAMES.
        /// Response to this message will be:  ConfigReplyOutputNames.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestOutputNames
        {
            /// <summary>
            /// Identifiers jump from 0x80 to 0x8C here.
            /// </summary>
            public static Int16 MessageID { get { return 0x8C; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_OUTPUT_NAMES"; } }
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigRequestOutputNames.MessageID;
            public byte nProgramNum;

            public override string ToString()
            {
                return "nProgramNum = " + nProgramNum;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_OUTPUT_NAMES.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplyOutputNames
        {
            public static Int16 MessageID { get { return 0x8D; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_OUTPUT_NAMES"; } }
            /// <summary>
            /// 69 bytes: type (2) + nProgramNum (1) + 6 x 11 name bytes.
            /// </summary>
            public static Int16 MinLength { get { return 69; } }
            public static Int16 MaxLength { get { return 69; } }

            public Int16 nMessageType = M_ConfigReplyOutputNames.MessageID;
            public byte nProgramNum;
            /// <summary>
            /// Six names of 11 bytes, one after another: name i starts at Names[i * 11].
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (6 * 11))]
            public byte[] Names = new byte[6 * 11];

            public override string ToString()
            {
                String s = "nProgramNum = " + nProgramNum;
                // Prints only the first byte of each name, as a number, with no line break between
                // names.
                for (byte i = 0; i < 6; i++)
                {
                    s += "Names[" + i + "] = " + Names[i * 11].ToString();
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_CURRENT_OUTPUT_NAMES.
        /// Response to this message will be:  ConfigReplyCurrentOutputNames.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestCurrentOutputNames
        {
            public static Int16 MessageID { get { return 0x8E; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_CURRENT_OUTPUT_NAMES"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ConfigRequestCurrentOutputNames.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_CURRENT_OUTPUT_NAMES.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplyCurrentOutputNames
        {
            public static Int16 MessageID { get { return 0x8F; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_CURRENT_OUTPUT_NAMES"; } }
            /// <summary>
            /// 68 bytes: type (2) + 66 name bytes; unlike 0x8D there is no program number byte.
            /// </summary>
            public static Int16 MinLength { get { return 68; } }
            public static Int16 MaxLength { get { return 68; } }

            public Int16 nMessageType = M_ConfigReplyCurrentOutputNames.MessageID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (6 * 11))]
            public byte[] Names = new byte[6 * 11];

            public override string ToString()
            {
                String s = "";
                for (byte i = 0; i < 6; i++)
                {
                    s += "Names[" + i + "] = " + Names[i * 11].ToString();
                }
                return s;
            }
        }
        #endregion
        #region ===== Paramter Messages =====
        /// <summary>
        /// Message class for MSG_PARAM_REQUEST_ALL.
        /// Response to this message will be:  ParamReplyAllInFX.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamRequestAll
        {
            /// <summary>
            /// Parameter messages start at 0x90; this request is type-only.
            /// </summary>
            public static Int16 MessageID { get { return 0x90; } }
            public static String MessageName { get { return "MSG_PARAM_REQUEST_ALL"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ParamRequestAll.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_WRITE_ALL_IN_FX.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamWriteAllInFX
        {
            public byte Size(byte nNumberParameters)
            {
                // Adds 2 bytes per Int16 parameter to the 4-byte header: Size(8) gives 20. Up to
                // 125 parameters fit the byte; 126 make 256, which wraps to 0.
                return (byte)(M_ParamWriteAllInFX.MinLength + (2 * nNumberParameters));
            }
            public byte NumberParameters(int nSize)
            {
                // Inverse of Size: (20 - 4) / 2 gives 8.
                return (byte)((nSize - M_ParamWriteAllInFX.MinLength) / 2);
            }
            public static Int16 MessageID { get { return 0x91; } }
            public static String MessageName { get { return "MSG_PARAM_WRITE_ALL_IN_FX"; } }
            /// <summary>
            /// 4 bytes: type (2) + nCfx (1) + Fill (1).
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ParamWriteAllInFX.MessageID;
            public byte nCfx;
            /// <summary>
            /// Puts Parameters at offset 4, the header size the helpers assume.
            /// </summary>
            public byte Fill;
            /// <summary>
            /// 126 = (256 - 4) / 2, and 4 + 252 = 256 fills the frame.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 126)]
            public Int16[] Parameters = new Int16[(MessageHelpers.MaxFrameSize - 4) / 2];

            public override string ToString()
            {
                String s = "nCfx = " + nCfx + "\r\n";
                for (byte i = 0; i < Parameters.Length; i++)
                {
                    s += "Parameter[" + i + "] = " + Parameters[i] + "\r\n";
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REQUEST_ALL_IN_FX.
        /// Response to this message will be:  ParamReplyAllInFX.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamRequestAllInFX
        {
            public static Int16 MessageID { get { return 0x92; } }
            public static String MessageName { get { return "MSG_PARAM_REQUEST_ALL_IN_FX"; } }
            /// <summary>
            /// 3 bytes: type plus nCfx.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ParamRequestAllInFX.MessageID;
            public byte nCfx;

            public override string ToString()
            {
                return "nCfx = " + nCfx;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REPLY_ALL_IN_FX.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamReplyAllInFX
        {
            public byte Size(byte nNumberParameters)
            {
                // The header here is 5 bytes: Size(10) gives 25.
                return (byte)(M_ParamReplyAllInFX.MinLength + (2 * nNumberParameters));
            }
            public byte NumberParameters(int nSize)
            {
                // Inverse of Size: (25 - 5) / 2 gives 10.
                return (byte)((nSize - M_ParamReplyAllInFX.MinLength) / 2);
            }
            public static Int16 MessageID { get { return 0x93; } }
            public static String MessageName { get { return "MSG_PARAM_REPLY_ALL_IN_FX"; } }
            /// <summary>
            /// 5 bytes: type (2) + nSrc (1) + nCfx (1) + Fill (1).
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ParamReplyAllInFX.MessageID;
            public byte nSrc;
            public byte nCfx;
            /// <summary>
            /// Leaves Parameters at offset 5, an odd address; Pack = 1 allows the unaligned Int16
            /// values.
            /// </summary>
            public byte Fill;
            /// <summary>
            /// 125 = (256 - 5) / 2 with integer division, so the full class marshals to 5 + 250 =
            /// 255 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 125)]
            public Int16[] Parameters = new Int16[(MessageHelpers.MaxFrameSize - 5) / 2];

            public override string ToString()
            {
                String s;
                s = "nSrc = " + nSrc + "\r\nnCfx = " + nCfx + "\r\n";
                for (byte i = 0; i < Parameters.Length; i++)
                {
                    s += "Parameter[" + i + "] = " + Parameters[i] + "\r\n";
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_WRITE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamWrite
        {
            public static Int16 MessageID { get { return 0x94; } }
            public static String MessageName { get { return "MSG_PARAM_WRITE"; } }
            /// <summary>
            /// 6 bytes: type (2) + nCfx (1) + nCparam (1) + nCval (2).
            /// </summary>
            public static Int16 MinLength { get { return 6; } }
            public static Int16 MaxLength { get { return 6; } }

            public Int16 nMessageType = M_ParamWrite.MessageID;
            public byte nCfx;
            public byte nCparam;
            /// <summary>
            /// Two bytes at offset 4, stored low byte first.
            /// </summary>
            public Int16 nCval;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnCparam = " + nCparam + "\r\nnCval = " + nCval;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REQUEST.
        /// Response to this message will be:  ParamReply.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamRequest
        {
            public static Int16 MessageID { get { return 0x95; } }
            public static String MessageName { get { return "MSG_PARAM_REQUEST"; } }
            /// <summary>
            /// 4 bytes: type plus nCfx and nCparam.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_ParamRequest.MessageID;
            public byte nCfx;
            public byte nCparam;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnCparam = " + nCparam;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REPLY.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamReply
        {
            public static Int16 MessageID { get { return 0x96; } }
            public static String MessageName { get { return "MSG_PARAM_REPLY"; } }
            /// <summary>
            /// 8 bytes: type (2) + nSrc + nCfx + nCparam + Fill (4 single bytes) + nCval (2).
            /// </summary>
            public static Int16 MinLength { get { return 8; } }
            public static Int16 MaxLength { get { return 8; } }

            public Int16 nMessageType = M_ParamReply.MessageID;
            public byte nSrc;
            public byte nCfx;
            public byte nCparam;
            /// <summary>
            /// Moves nCval to offset 6, two bytes later than in the write message at 0x94.
            /// </summary>
            public byte Fill;
            public Int16 nCval;

            public override string ToString()
            {
                return "nSrc = " + nSrc + "\r\nnCfx = " + nCfx + "\r\nnCparam = " + nCparam + "\r\nnCval = " + nCval;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REQUEST_INPUT_TYPE.
        /// Response to this message will be:  ParamReplyInputType.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamRequestInputType
        {
            public static Int16 MessageID { get { return 0x97; } }
            public static String MessageName { get { return "MSG_PARAM_REQUEST_INPUT_TYPE"; } }
            /// <summary>
            /// 4 bytes: type plus the two index bytes.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_ParamRequestInputType.MessageID;
            public byte nCfx;
            public byte nCparam;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnCparam = " + nCparam;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REPLY_INPUT_TYPE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamReplyInputType
        {
            public static Int16 MessageID { get { return 0x98; } }
            public static String MessageName { get { return "MSG_PARAM_REPLY_INPUT_TYPE"; } }
            /// <summary>
            /// 5 bytes: type plus nCfx, nCparam and nCtype.
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return 5; } }

            public Int16 nMessageType = M_ParamReplyInputType.MessageID;
            public byte nCfx;
            public byte nCparam;
            public byte nCtype;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnCparam = " + nCparam + "\r\nnCtype = " + nCtype;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REQUEST_PROMPT_STRING.
        /// Response to this message will be:  ParamReplyPromptString.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamRequestPromptString
        {
            public static Int16 MessageID { get { return 0x99; } }
            public static String MessageName { get { return "MSG_PARAM_REQUEST_PROMPT_STRING"; } }
            /// <summary>
            /// 4 bytes: type plus nCfx and nCparam.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_ParamRequestPromptString.MessageID;
            public byte nCfx;
            public byte nCparam;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnCparam = " + nCparam;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REPLY_PROMPT_STRING.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamReplyPromptString
        {
            public byte Size(byte nPromptSize)
            {
                // Header of 4 bytes plus one byte per prompt character: Size(10) gives 14.
                return (byte)(M_ParamReplyPromptString.MinLength + nPromptSize);
            }
            public byte PromptSize(byte nSize)
            {
                // Inverse of Size: a 14-byte frame holds 10 prompt bytes.
                return (byte)(nSize - M_ParamReplyPromptString.MinLength);
            }
            public static Int16 MessageID { get { return 0x9A; } }
            public static String MessageName { get { return "MSG_PARAM_REPLY_PROMPT_STRING"; } }
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ParamReplyPromptString.MessageID;
            public byte nCfx;
            public byte nCparam;
            /// <summary>
            /// 252 = MaxFrameSize - 4, the room after the 4-byte header.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 252)]
            public byte[] Prompt = new byte[MessageHelpers.MaxFrameSize - 4];

            public override string ToString()
            {
                String s;
                s = "nCfx = " + nCfx + "\r\nnCparam = " + nCparam + "\r\nPrompt = ";
                byte i = 0;
                // Stops at the first zero byte of Prompt, relying on one within the 252 bytes.
                while (Prompt[i] != 0)
                {
                    s += (char)Prompt[i++];
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REQUEST_MAX_SELECT.
        /// Response to this message will be:  ParamReplyMaxSelect.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamRequestMaxSelect
        {
            public static Int16 MessageID { get { return 0x9B; } }
            public static String MessageName { get { return "MSG_PARAM_REQUEST_MAX_SELECT"; } }
            /// <summary>
            /// 3 bytes: type plus nCtype.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ParamRequestMaxSelect.MessageID;
            public byte nCtype;

            public override string ToString()
            {
                return "nCtype = " + nCtype;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REPLY_MAX_SELECT.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamReplyMaxSelect
        {
            public static Int16 MessageID { get { return 0x9C; } }
            public static String MessageName { get { return "MSG_PARAM_REPLY_MAX_SELECT"; } }
            /// <summary>
            /// 5 bytes: type (2) + nCtype (1) + nMaxValue (2).
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return 5; } }

            public Int16 nMessageType = M_ParamReplyMaxSelect.MessageID;
            public byte nCtype;
            /// <summary>
            /// Starts at offset 3, an odd address kept by Pack = 1.
            /// </summary>
            public Int16 nMaxValue;

            public override string ToString()
            {
                return "nCtype = " + nCtype + "\r\nnMaxValue = " + nMaxValue;
            }
        }
        /// <summary>
        /// Message class for MSG_BUTTON_DO_PRESS.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ButtonDoPress
        {
            /// <summary>
            /// Identifiers continue at 0xA0 after 0x9C.
            /// </summary>
            public static Int16 MessageID { get { return 0xA0; } }
            public static String MessageName { get { return "MSG_BUTTON_DO_PRESS"; } }
            /// <summary>
            /// 4 bytes: type plus nKeyValue and nCount.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_ButtonDoPress.MessageID;
            public byte nKeyValue;
            public byte nCount;


            public override string ToString()
            {
                return "nKeyValue = " + nKeyValue + "\r\nnCount = " + nCount;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_TYPE_REQUEST_STRING.
        /// Response to this message will be:  ParamTypeReplyString.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamTypeRequestString
        {
            public static Int16 MessageID { get { return 0xA1; } }
            public static String MessageName { get { return "MSG_PARAM_TYPE_REQUEST_STRING"; } }
            /// <summary>
            /// 5 bytes: type (2) + nType (1) + nValue (2).
            /// </summary>
            public static Int16 MinLength { get { return 5; } }
            public static Int16 MaxLength { get { return 5; } }

            public Int16 nMessageType = M_ParamTypeRequestString.MessageID;
            public byte nType;
            public Int16 nValue;

            public override string ToString()
            {
                return "nType = " + nType + "\r\nnValue = " + nValue;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_TYPE_REPLY_STRING.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamTypeReplyString
        {
            public static Int16 MessageID { get { return 0xA2; } }
            public static String MessageName { get { return "MSG_PARAM_TYPE_REPLY_STRING"; } }
            /// <summary>
            /// 21 bytes: the same 5-byte header as the request at 0xA1 plus a 16-byte string.
            /// </summary>
            public static Int16 MinLength { get { return 21; } }
            public static Int16 MaxLength { get { return 21; } }

            public Int16 nMessageType = M_ParamTypeReplyString.MessageID;
            public byte nType;
            public Int16 nValue;
            /// <summary>
            /// Always 16 bytes on the wire.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] String = new byte[16];

            public override string ToString()
            {
                String s;
                s = "nType = " + nType + "\r\nnValue = " + nValue + "\r\nString = ";
                byte i = 0;
                // Reads the 16 bytes up to the first zero, relying on one inside the array.
                while (String[i] != 0)
                {
                    s += (char)String[i++];
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REQUEST_STRING.
        /// Response to this message will be:  ParamReplyString.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamRequestString
        {
            public static Int16 MessageID { get { return 0xA3; } }
            public static String MessageName { get { return "MSG_PARAM_REQUEST_STRING"; } }
            /// <summary>
            /// 4 bytes: type plus nCfx and nCparam.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_ParamRequestString.MessageID;
            public byte nCfx;
            public byte nCparam;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnCparam = " + nCparam;
            }
        }
        /// <summary>
        /// Message class for MSG_PARAM_REPLY_STRING.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ParamReplyString
        {
            public static Int16 MessageID { get { return 0xA4; } }
            public static String MessageName { get { return "MSG_PARAM_REPLY_STRING"; } }
            /// <summary>
            /// 20 bytes: type (2) + nCfx (1) + nCparam (1) + 16 string bytes.
            /// </summary>
            public static Int16 MinLength { get { return 20; } }
            public static Int16 MaxLength { get { return 20; } }

            public Int16 nMessageType = M_ParamReplyString.MessageID;
            public byte nCfx;
            public byte nCparam;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] String = new byte[16];

            public override string ToString()
            {
                String s;
                s = "nCfx = " + nCfx + "\r\nnCparam = " + nCparam + "\r\nString = ";
                byte i = 0;
                // Stops at the first zero byte of the 16.
                while (String[i] != 0)
                {
                    s += (char)String[i++];
                }
                return s;
            }
        }
        #endregion
        #region ===== Misc UI Messages =====
        /// <summary>
        /// Message class for MSG_UI_DO_ATTACH.
        /// Response to this message will be:  HotkeyRequest.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_UIDoAttach
        {
            /// <summary>
            /// UI messages start at 0xB0.
            /// </summary>
            public static Int16 MessageID { get { return 0xB0; } }
            public static String MessageName { get { return "MSG_UI_DO_ATTACH"; } }
            /// <summary>
            /// 3 bytes: type plus nDrawProgScreen.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_UIDoAttach.MessageID;
            public byte nDrawProgScreen;

            public override string ToString()
            {
                return "nDrawProgScreen = " + nDrawProgScreen;
            }
        }
        /// <summary>
        /// Message class for MSG_UI_DO_RELEASE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_UIDoRelease
        {
            public static Int16 MessageID { get { return 0xB1; } }
            public static String MessageName { get { return "MSG_UI_DO_RELEASE"; } }
            /// <summary>
            /// Type-only message, 2 bytes.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_UIDoRelease.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_UI_DO_BUNDLE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_UIDoBundle
        {
            public byte Size(byte nBundleSize)
            {
                // Adds the 4-byte header to the bundle length: Size(20) gives 24.
                return (byte)(M_UIDoBundle.MinLength + nBundleSize);
            }
            public byte BundleSize(int nSize)
            {
                // Inverse of Size: a 24-byte frame holds 20 bundle bytes.
                return (byte)((nSize - M_UIDoBundle.MinLength) / 1);
            }
            public static Int16 MessageID { get { return 0xB2; } }
            public static String MessageName { get { return "MSG_UI_DO_BUNDLE"; } }
            /// <summary>
            /// 4 bytes: type (2) + nBundleType (2), an empty bundle.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_UIDoBundle.MessageID;
            /// <summary>
            /// Two bytes at offset 2, so the bundle starts at offset 4.
            /// </summary>
            public Int16 nBundleType;
            /// <summary>
            /// 252 = MaxFrameSize - 4, filling the frame with the header.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 252)]
            public byte[] Bundle = new byte[MessageHelpers.MaxFrameSize - 4];

            public override string ToString()
            {
                String s = "nBundleType = " + nBundleType + "\r\nBundle = ";
                // Dumps all 252 bytes in two-digit hex, ten per line, whatever the frame length.
                for (byte i = 0; i < Bundle.Length; i++)
                {
                    s += String.Format("{0:X2}  ", Bundle[i]);
                    if ((i + 1) % 10 == 0)
                    {
                        s += "\r\n               ";
                    }
                }
                return s;
            }
        }
        #endregion
        #region ===== MUTE Messages =====
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_MUTE_STATUS.
        /// Response to this message will be:  ConfigReplyMuteStatus.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestMuteStatus
        {
            /// <summary>
            /// Type-only request; the reply at 0xB4 carries one status byte.
            /// </summary>
            public static Int16 MessageID { get { return 0xB3; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_MUTE_STATUS"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ConfigRequestMuteStatus.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_MUTE_STATUS.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplyMuteStatus
        {
            public static Int16 MessageID { get { return 0xB4; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_MUTE_STATUS"; } }
            /// <summary>
            /// 3 bytes: type plus one status byte.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigReplyMuteStatus.MessageID;
            public byte nMuteStatus;

            public override string ToString()
            {
                String s;
                // Prints the decimal value, then its eight bits in brackets, lowest bit first: 5
                // prints as "5 (10100000)".
                s = "nMuteStatus = " + nMuteStatus + " (";
                // The mask starts at bit 0 and doubles each pass, covering bits 0 to 7.
                UInt32 n = 1;
                for (byte i = 0; i < 8; i++)
                {
                    // A nonzero AND means that bit is set.
                    if ((nMuteStatus & n) != 0)
                    {
                        s += "1";
                    }
                    else
                    {
                        s += "0";
                    }
                    n *= 2;
                }
                s += ")\r\n";
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_WRITE_SYSTEM_MUTE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigWriteSystemMute
        {
            public static Int16 MessageID { get { return 0xB5; } }
            public static String MessageName { get { return "MSG_CONFIG_WRITE_SYSTEM_MUTE"; } }
            /// <summary>
            /// 3 bytes: type plus nSystemMute.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigWriteSystemMute.MessageID;
            public byte nSystemMute;

            public override string ToString()
            {
                String s;
                // Same bit rendering as the status reply: the value 1 prints as "1 (10000000)".
                s = "nSystemMute = " + nSystemMute + " (";
                UInt32 n = 1;
                for (byte i = 0; i < 8; i++)
                {
                    if ((nSystemMute & n) != 0)
                    {
                        s += "1";
                    }
                    else
                    {
                        s += "0";
                    }
                    n *= 2;
                }
                s += ")\r\n";
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REPLY_SYSTEM_MUTE.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigReplySystemMute
        {
            public static Int16 MessageID { get { return 0xB6; } }
            public static String MessageName { get { return "MSG_CONFIG_REPLY_SYSTEM_MUTE"; } }
            /// <summary>
            /// Same 3-byte layout as the write at 0xB5.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigReplySystemMute.MessageID;
            public byte nSystemMute;

            public override string ToString()
            {
                String s;
                // Bits are listed from bit 0 to bit 7, the reverse of the usual written order.
                s = "nSystemMute = " + nSystemMute + " (";
                UInt32 n = 1;
                for (byte i = 0; i < 8; i++)
                {
                    if ((nSystemMute & n) != 0)
                    {
                        s += "1";
                    }
                    else
                    {
                        s += "0";
                    }
                    n *= 2;
                }
                s += ")\r\n";
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_REQUEST_SYSTEM_MUTE.
        /// Response to this message will be:  ConfigReplySystemMute.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigRequestSystemMute
        {
            public static Int16 MessageID { get { return 0xB7; } }
            public static String MessageName { get { return "MSG_CONFIG_REQUEST_SYSTEM_MUTE"; } }
            /// <summary>
            /// Type-only request.
            /// </summary>
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_ConfigRequestSystemMute.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_CONFIG_WRITE_MUTE_STATUS.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ConfigWriteMuteStatus
        {
            public static Int16 MessageID { get { return 0xB8; } }
            public static String MessageName { get { return "MSG_CONFIG_WRITE_MUTE_STATUS"; } }
            /// <summary>
            /// Same 3-byte layout as the status reply at 0xB4.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_ConfigWriteMuteStatus.MessageID;
            public byte nMuteStatus;

            public override string ToString()
            {
                String s;
                // Bits print lowest first, e.g. 128 prints as "128 (00000001)".
                s = "nMuteStatus = " + nMuteStatus + " (";
                UInt32 n = 1;
                for (byte i = 0; i < 8; i++)
                {
                    if ((nMuteStatus & n) != 0)
                    {
                        s += "1";
                    }
                    else
                    {
                        s += "0";
                    }
                    n *= 2;
                }
                s += ")\r\n";
                return s;
            }
        }
        #endregion
        #region ===== Utility Messages =====
        /// <summary>
        /// Message class for MSG_UTILITY_REQUEST.
        /// Response to this message will be:  UtilityReply.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_UtilityRequest
        {
            /// <summary>
            /// Utility messages start at 0xC0; this request is type-only.
            /// </summary>
            public static Int16 MessageID { get { return 0xC0; } }
            public static String MessageName { get { return "MSG_UTILITY_REQUEST"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_UtilityRequest.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_UTILITY_REPLY.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_UtilityReply
        {
            public static Int16 MessageID { get { return 0xC1; } }
            public static String MessageName { get { return "MSG_UTILITY_REPLY"; } }
            public static Int16 MinLength { get { return 2; } }
            /// <summary>
            /// Variable length from a bare 2-byte type frame up to the full 256 bytes.
            /// </summary>
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_UtilityReply.MessageID;
            /// <summary>
            /// 254 bytes, the frame minus the type field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
            public byte[] Data = new byte[MessageHelpers.MaxFrameSize - 2];

            public override string ToString()
            {
                String s = "Data = ";
                // Dumps all 254 bytes in two-digit hex, ten per line.
                for (byte i = 0; i < Data.Length; i++)
                {
                    s += String.Format("{0:X2}  ", Data[i]);
                    if ((i + 1) % 10 == 0)
                    {
                        s += "\r\n               ";
                    }
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_AFL_REQUEST
        /// Response to this message will be:  Utilityrequest
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_AflRequest
        {
            /// <summary>
            /// Type-only request.
            /// </summary>
            public static Int16 MessageID { get { return 0xC2; } }
            public static String MessageName { get { return "MSG_AFL_REQUEST"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_AflRequest.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Identifies a cue box and its input channel for AFL replies.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct T_CueAflInfo
        {
            /// <summary>
            /// Two single-byte fields, so each entry takes 2 bytes in the reply.
            /// </summary>
            public byte nBoxID;
            public byte nInChan;
        }
        /// <summary>
        /// Message class for MSG_AFL_REPLY.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_AflReply
        {
            public static Int16 MessageID { get { return 0xC3; } }
            public static String MessageName { get { return "MSG_AFL_REPLY"; } }
            /// <summary>
            /// Both bounds equal the full frame, so this reply is always 256 bytes.
            /// </summary>
            public static Int16 MinLength { get { return MessageHelpers.MaxFrameSize; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_AflReply.MessageID;
            /// <summary>
            /// 127 = (256 - 2) / 2 entries of 2 bytes, filling the frame after the type field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 127)]
            public T_CueAflInfo[] Data = new T_CueAflInfo[(MessageHelpers.MaxFrameSize-2)/2];

            public override string ToString()
            {
                String s = "";
                // The loop bound uses the same expression as the array length, 127, and each
                // element must be non-null before it is read.
                for (byte i = 0; i < ((MessageHelpers.MaxFrameSize - 2) / 2); i++)
                {
                    s += "Data[" + i + "].nBoxID = " + Data[i].nBoxID + "\r\n";
                    s += "Data[" + i + "].nInChan = " + Data[i].nInChan + "\r\n";
                }
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_AFS_REQUEST
        /// Response to this message will be:  AfsReply.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_AfsRequest
        {
            /// <summary>
            /// 0xA5 lies numerically between 0xA4 and 0xB0 though it is grouped with the utility
            /// messages here and in MSGS.
            /// </summary>
            public static Int16 MessageID { get { return 0xA5; } }
            public static String MessageName { get { return "MSG_AFS_REQUEST"; } }
            /// <summary>
            /// 4 bytes: type plus nCfx and nFilter.
            /// </summary>
            public static Int16 MinLength { get { return 4; } }
            public static Int16 MaxLength { get { return 4; } }

            public Int16 nMessageType = M_AfsRequest.MessageID;
            public byte nCfx;
            public byte nFilter;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnFilter = " + nFilter;
            }
        }
        /// <summary>
        /// Message class for MSG_AFS_REPLY.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_AfsReply
        {
            public static Int16 MessageID { get { return 0xA6; } }
            public static String MessageName { get { return "MSG_AFS_REPLY"; } }
            /// <summary>
            /// 12 bytes: type (2) + nCfx (1) + nFilter (1) + bin (2) + nCutDepth (1) + nWidth (1) +
            /// P (4).
            /// </summary>
            public static Int16 MinLength { get { return 12; } }
            public static Int16 MaxLength { get { return 12; } }

            public Int16 nMessageType = M_AfsReply.MessageID;
            public byte nCfx;
            public byte nFilter;
            /// <summary>
            /// An unsigned 16-bit value at offset 4, so it prints as 0 to 65535.
            /// </summary>
            public UInt16 bin;
            public byte nCutDepth;
            public byte nWidth;
            /// <summary>
            /// A 4-byte single-precision float at offset 8, taken from the wire bytes as they are.
            /// </summary>
            public float P;

            public override string ToString()
            {
                return "nCfx = " + nCfx + "\r\nnFilter = " + nFilter + "\r\nbin = " + bin + "\r\nnCutDepth = " + nCutDepth +
                    "\r\nnWidth = " + nWidth + "\r\nP = " + P;
            }
        }
        /// <summary>
        /// Message class for MSG_UTILITY_REQUEST_485FD_PROTOCOL.
        /// Response to this message will be:  UtilityReply485FDProtocol.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_UtilityRequest485FDProtocol
        {
            /// <summary>
            /// 0xC4 follows the AFL pair at 0xC2 and 0xC3.
            /// </summary>
            public static Int16 MessageID { get { return 0xC4; } }
            public static String MessageName { get { return "MSG_UTILITY_REQUEST_485FD_PROTOCOL"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return 2; } }

            public Int16 nMessageType = M_UtilityRequest485FDProtocol.MessageID;

            public override string ToString()
            {
                return "No Data";
            }
        }
        /// <summary>
        /// Message class for MSG_UTILITY_REPLY_485FD_PROTOCOL.
        /// Response to this message will be:  None.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_UtilityReply485FDProtocol
        {
            public static Int16 MessageID { get { return 0xC5; } }
            public static String MessageName { get { return "MSG_UTILITY_REPLY_485FD_PROTOCOL"; } }
            /// <summary>
            /// 3 bytes: type plus one byte.
            /// </summary>
            public static Int16 MinLength { get { return 3; } }
            public static Int16 MaxLength { get { return 3; } }

            public Int16 nMessageType = M_UtilityReply485FDProtocol.MessageID;
            public byte nProtocol485FD;

            public override string ToString()
            {
                return "nProtocol485FD = " + nProtocol485FD;
            }
        }
        #endregion

        #region ===== Channel Messages =====
        /// <summary>
        /// Message class for MSG_CHANNEL_REQUEST_CONFIG.
        /// Response to this message will be:  ChannelReplyConfig.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ChannelRequestConfig
        {
            /// <summary>
            /// 0xd0 is the same value as MSG_CHANNEL_REQUEST_CONFIG, written 0xD0 in MSGS.
            /// </summary>
            public static Int16 MessageID { get { return 0xd0; } }
            public static String MessageName { get { return "MSG_CHANNEL_REQUEST_CONFIG"; } }
            /// <summary>
            /// 8 bytes: type (2) + six single-byte fields.
            /// </summary>
            public static Int16 MinLength { get { return 8; } }
            public static Int16 MaxLength { get { return 8; } }

            /// <summary>
            /// Nested enums are types, not fields, so FORMAT adds nothing to the marshalled layout.
            /// </summary>
            public enum FORMAT : int
            {
                /// <summary>
                /// The following members count up from here, so the list runs 0 through 8.
                /// </summary>
                NO_DATAX = 0,
                RTA2_DATA,
                RTA3_DATA,
                BOTH_RTA_DATA,
                METER_DATA,
                GR_METER_DATA,
                ALL_METER_DATA_RTA2,
                ALL_METER_DATA_RTA3,
                ALL_METER_DATA_BOTH_RTAS
            }

            public Int16 nMessageType = M_ChannelRequestConfig.MessageID;
            public byte nChannel;
            /// <summary>
            /// A plain byte; storing a FORMAT value here takes an explicit cast, and all listed
            /// values fit.
            /// </summary>
            public byte nFormat;
            public byte nUiDisplay;
            public byte nSize;
            public byte nSrcID;
            public byte nDestID;

            public override string ToString()
            {
                return "nChannel = " + nChannel + "\r\nnFormat = " + nFormat + "\r\nnUiDisplay = "
                    + nUiDisplay + "\r\nnSize = " + nSize + "\r\nnSrcID = " + nSrcID + "\r\nnDestID = " + nDestID;
            }
        }
        /// <summary>
        /// Message class for MSG_CHANNEL_REPLY_CONFIG
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ChannelReplyConfig
        {
            /// <summary>
            /// 0xd1 is the same value as MSG_CHANNEL_REPLY_CONFIG, written 0xD1 in MSGS.
            /// </summary>
            public static Int16 MessageID { get { return 0xd1; } }
            public static String MessageName { get { return "MSG_CHANNEL_REPLY_CONFIG"; } }
            public static Int16 MinLength { get { return 8; } }
            public static Int16 MaxLength { get { return 8; } }

            /// <summary>
            /// A separate enum type from the request's FORMAT, with the same names and values;
            /// converting between them takes a cast.
            /// </summary>
            public enum FORMAT : int
            {
                NO_DATAX = 0,
                RTA2_DATA,
                RTA3_DATA,
                BOTH_RTA_DATA,
                METER_DATA,
                GR_METER_DATA,
                ALL_METER_DATA_RTA2,
                ALL_METER_DATA_RTA3,
                ALL_METER_DATA_BOTH_RTAS
            }

            /// <summary>
            /// Same 8-byte layout as the request at 0xD0.
            /// </summary>
            public Int16 nMessageType = M_ChannelReplyConfig.MessageID;
            public byte nChannel;
            public byte nFormat;
            public byte nUiDisplay;
            public byte nSize;
            public byte nSrcID;
            public byte nDestID;

            public override string ToString()
            {
                return "nChannel = " + nChannel + "\r\nnFormat = " + nFormat + "\r\nnUiDisplay = "
                    + nUiDisplay + "\r\nnSize = " + nSize + "\r\nnSrcID = " + nSrcID + "\r\nnDestID = " + nDestID;
            }
        }
        /// <summary>
        /// Message class for MSG_CHANNEL_DATA0
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ChannelData0
        {
            /// <summary>
            /// The first identifier above one byte: its type field is 00 20 on the wire, low byte
            /// first, so readers must use both type bytes.
            /// </summary>
            public static Int16 MessageID { get { return 0x2000; } }
            public static String MessageName { get { return "MSG_CHANNEL_DATA0"; } }
            public static Int16 MinLength { get { return 2; } }
            /// <summary>
            /// Variable length from a bare 2-byte type frame up to 256 bytes.
            /// </summary>
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }
            
            public Int16 nMessageType = M_ChannelData0.MessageID;
            /// <summary>
            /// 254 bytes, the frame minus the type field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
            public byte[] Data = new byte[MessageHelpers.MaxFrameSize - 2];

            public override string ToString()
            {
                String s = "Data = \r\n";
                // Counts values on the current output line, reset after each tenth.
                byte d = 0;

                for (byte i = 0; i < Data.Length; i++)
                {
                    // Uses hex with no fixed width, so 10 prints as "A" and 255 as "FF", unlike
                    // the two-digit dumps elsewhere.
                    s += String.Format("{0:X} ", Data[i]);
                    d++;
                    if (d == 10)
                    {
                        s += "\r\n";
                        d = 0;
                    }
                }
                // Adds a final line break only after a partial line: 254 values make 25 full lines
                // and 4 more, so one is added.
                if (d != 0) s += "\r\n";
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CHANNEL_DATA1
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ChannelData1
        {
            /// <summary>
            /// 0x2001 on the wire is 01 20, low byte first.
            /// </summary>
            public static Int16 MessageID { get { return 0x2001; } }
            public static String MessageName { get { return "MSG_CHANNEL_DATA1"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ChannelData1.MessageID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
            public byte[] Data = new byte[MessageHelpers.MaxFrameSize - 2];

            public override string ToString()
            {
                String s = "Data = \r\n";
                byte d = 0;

                // Same ten-per-line hex dump as the first channel data message.
                for (byte i = 0; i < Data.Length; i++)
                {
                    s += String.Format("{0:X} ", Data[i]);
                    d++;
                    if (d == 10)
                    {
                        s += "\r\n";
                        d = 0;
                    }
                }
                if (d != 0) s += "\r\n";
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CHANNEL_DATA2
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ChannelData2
        {
            /// <summary>
            /// 0x2002 on the wire is 02 20, low byte first.
            /// </summary>
            public static Int16 MessageID { get { return 0x2002; } }
            public static String MessageName { get { return "MSG_CHANNEL_DATA2"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ChannelData2.MessageID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
            public byte[] Data = new byte[MessageHelpers.MaxFrameSize - 2];

            public override string ToString()
            {
                String s = "Data = \r\n";
                byte d = 0;
                // Same ten-per-line hex dump, covering all 254 bytes.
                for (byte i = 0; i < Data.Length; i++)
                {
                    s += String.Format("{0:X} ", Data[i]);
                    d++;
                    if (d == 10)
                    {
                        s += "\r\n";
                        d = 0;
                    }
                }
                if (d != 0) s += "\r\n";
                return s;
            }
        }
        /// <summary>
        /// Message class for MSG_CHANNEL_DATA3
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal class M_ChannelData3
        {
            /// <summary>
            /// 0x2003 on the wire is 03 20, low byte first.
            /// </summary>
            public static Int16 MessageID { get { return 0x2003; } }
            public static String MessageName { get { return "MSG_CHANNEL_DATA3"; } }
            public static Int16 MinLength { get { return 2; } }
            public static Int16 MaxLength { get { return MessageHelpers.MaxFrameSize; } }

            public Int16 nMessageType = M_ChannelData3.MessageID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
            public byte[] Data = new byte[MessageHelpers.MaxFrameSize - 2];

            public override string ToString()
            {
                String s = "Data = \r\n";
                byte d = 0;

                // Same ten-per-line hex dump, covering all 254 bytes.
                for (byte i = 0; i < Data.Length; i++)
                {
                    s += String.Format("{0:X} ", Data[i]);
                    d++;
                    if (d == 10)
                    {
                        s += "\r\n";
                        d = 0;
                    }
                }
                if (d != 0) s += "\r\n";
                return s;
            }
        }
        #endregion
        /// <summary>
        /// Message IDs as enumeration for reverse mapping to name strings
        /// </summary>
        internal enum MSGS : int
        {
            /// <summary>
            /// Each member's value equals the MessageID of the class of the same name, and the
            /// names match the MessageName strings, so a type from TypeFromBytePtr prints as the
            /// same text those properties return. The int base holds the two-byte type field's
            /// values.
            /// </summary>
            MSG_NETWORK_PING = 0x00,
            MSG_NETWORK_DID_CONFIG = 0x01,
            MSG_NETWORK_IDENTIFY = 0x02,
            MSG_GUI_IDENTIFY = 0x03,
            MSG_NETWORK_NOW_INACTIVE = 0x0E,
            MSG_NETWORK_NOW_ACTIVE = 0x0F,
            MSG_SYSTEM_DO_SOFT_RESET = 0x10,
            MSG_SYSTEM_DO_FACTORY_RESET = 0x11,
            MSG_SYSTEM_DID_POWER_ON_RESET = 0x12,
            MSG_SYSTEM_DID_SOFT_RESET = 0x13,
            MSG_SYSTEM_DID_FACTORY_RESET = 0x14,
            MSG_SYSTEM_DO_START_FLASH_DOWNLOAD = 0x15,
            MSG_SYSTEM_DID_START_FLASH_DOWNLOAD = 0x16,
            MSG_SYSTEM_DO_END_FLASH_DOWNLOAD = 0x17,
            MSG_SYSTEM_DID_END_FLASH_DOWNLOAD = 0x18,
            MSG_SYSTEM_DO_WRITE_FLASH = 0x19,
            /// <summary>
            /// Listed beside 0x19 rather than in numeric order; enum order has no effect on the
            /// values.
            /// </summary>
            MSG_SYSTEM_DID_WRITE_FLASH = 0x24,
            MSG_SYSTEM_REQUEST_DEVICE_DATA = 0x1A,
            MSG_SYSTEM_REPLY_DEVICE_DATA = 0x1B,
            MSG_SYSTEM_WRITE_DEVICE_NAME = 0x1C,
            MSG_SYSTEM_REQUEST_DEVICE_NAME = 0x1D,
            MSG_SYSTEM_REPLY_DEVICE_NAME = 0x1E,
            MSG_SYSTEM_DO_ATTACH = 0x1F,
            MSG_SYSTEM_DO_RELEASE = 0x20,
            MSG_SYSTEM_REQUEST_STATE = 0x21,
            MSG_SYSTEM_REPLY_STATE = 0x22,
            MSG_SYSTEM_WRITE_STATE = 0x23,
            MSG_ERROR_INVALID_MESSAGE = 0x2D,
            MSG_ERROR_INVALID_LENGTH = 0x2E,
            MSG_ERROR_INVALID_PARAMETER = 0x2F,
            MSG_DEBUG_WRITE_DSP_MEMORY = 0x30,
            MSG_DEBUG_REQUEST_DSP_MEMORY = 0x31,
            MSG_DEBUG_REPLY_DSP_MEMORY = 0x32,
            MSG_SYSCON_REQUEST_DATA = 0x40,
            MSG_SYSCON_REPLY_DATA = 0x41,
            MSG_SYSCON_REQUEST_CONFIG = 0x42,
            MSG_SYSCON_REPLY_CONFIG = 0x43,
            MSG_SYSCON_REPLY_PARAM = 0x44,
            MSG_SYSCON_REQUEST_GROUP_NAME = 0x45,
            MSG_SYSCON_REPLY_GROUP_NAME = 0x46,
            MSG_SYSCON_REQUEST = 0x47,
            MSG_SYSCON_REPLY = 0x48,
            MSG_SYSCON_CLEAR = 0x49,
            MSG_HOTKEY_REQUEST = 0x4D,
            MSG_HOTKEY_REPLY1 = 0x4E,
            MSG_HOTKEY_REPLY2 = 0x4F,
            MSG_PROGRAM_REQUEST_CURRENT = 0x50,
            MSG_PROGRAM_REPLY_CURRENT = 0x51,
            MSG_PROGRAM_REQUEST_LOADED = 0x52,
            MSG_PROGRAM_REPLY_LOADED = 0x53,
            MSG_PROGRAM_REQUEST_CURRENT_NAME = 0x54,
            MSG_PROGRAM_REPLY_CURRENT_NAME = 0x55,
            MSG_PROGRAM_REQUEST_NAME = 0x56,
            MSG_PROGRAM_REPLY_NAME = 0x57,
            MSG_PROGRAM_DO_STORE = 0x58,
            MSG_PROGRAM_DID_STORE = 0x59,
            MSG_PROGRAM_DO_RETRIEVE = 0x5A,
            MSG_PROGRAM_DID_RETRIEVE = 0x5B,
            MSG_PROGRAM_DO_LOAD = 0x5C,
            MSG_PROGRAM_DID_LOAD = 0x5D,
            MSG_PROGRAM_REQUEST = 0x5E,
            MSG_PROGRAM_REPLY_UPLOAD_HEADER = 0x5F,
            MSG_PROGRAM_REPLY_BULK_DATA = 0x60,
            MSG_PROGRAM_DO_START_DOWNLOAD = 0x61,
            MSG_PROGRAM_WRITE_BULK_DATA = 0x62,
            MSG_PROGRAM_DO_END_DOWNLOAD = 0x63,
            MSG_PROGRAM_DID_END_DOWNLOAD = 0x64,
            MSG_PROGRAM_REQUEST_FORMAT = 0x65,
            MSG_PROGRAM_REPLY_FORMAT = 0x66,
            MSG_PROGRAM_REQUEST_GLOBAL_DATA = 0x67,
            MSG_PROGRAM_REPLY_GLOBAL_DATA = 0x68,
            MSG_CONFIG_REQUEST_ALL = 0x70,
            MSG_CONFIG_DO_START = 0x71,
            MSG_CONFIG_DO_END = 0x72,
            MSG_CONFIG_WRITE_FX_DATA = 0x73,
            MSG_CONFIG_REQUEST_FX_DATA = 0x74,
            MSG_CONFIG_REPLY_FX_DATA = 0x75,
            MSG_CONFIG_WRITE_NUMBER_FX = 0x76,
            MSG_CONFIG_REQUEST_NUMBER_FX = 0x77,
            MSG_CONFIG_REPLY_NUMBER_FX = 0x78,
            MSG_CONFIG_REQUEST_FX_NAME = 0x79,
            MSG_CONFIG_REPLY_FX_NAME = 0x7A,
            MSG_CONFIG_REQUEST_FX_IN_OUT = 0x7B,
            MSG_CONFIG_REPLY_FX_IN_OUT = 0x7C,
            MSG_CONFIG_REQUEST_CURRENT_PRE_EQ_31 = 0x7D,
            MSG_CONFIG_REPLY_CURRENT_PRE_EQ_31 = 0x7E,
            MSG_CONFIG_REQUEST_NUMBER_PARAMS = 0x7F,
            MSG_CONFIG_REPLY_NUMBER_PARAMS = 0x80,
            MSG_CONFIG_REQUEST_OUTPUT_NAMES = 0x8C,
            MSG_CONFIG_REPLY_OUTPUT_NAMES = 0x8D,
            MSG_CONFIG_REQUEST_CURRENT_OUTPUT_NAMES = 0x8E,
            MSG_CONFIG_REPLY_CURRENT_OUTPUT_NAMES = 0x8F,
            MSG_PARAM_REQUEST_ALL = 0x90,
            MSG_PARAM_WRITE_ALL_IN_FX = 0x91,
            MSG_PARAM_REQUEST_ALL_IN_FX = 0x92,
            MSG_PARAM_REPLY_ALL_IN_FX = 0x93,
            MSG_PARAM_WRITE = 0x94,
            MSG_PARAM_REQUEST = 0x95,
            MSG_PARAM_REPLY = 0x96,
            MSG_PARAM_REQUEST_INPUT_TYPE = 0x97,
            MSG_PARAM_REPLY_INPUT_TYPE = 0x98,
            MSG_PARAM_REQUEST_PROMPT_STRING = 0x99,
            MSG_PARAM_REPLY_PROMPT_STRING = 0x9A,
            MSG_PARAM_REQUEST_MAX_SELECT = 0x9B,
            MSG_PARAM_REPLY_MAX_SELECT = 0x9C,
            MSG_BUTTON_DO_PRESS = 0xA0,
            MSG_PARAM_TYPE_REQUEST_STRING = 0xA1,
            MSG_PARAM_TYPE_REPLY_STRING = 0xA2,
            MSG_PARAM_REQUEST_STRING = 0xA3,
            MSG_PARAM_REPLY_STRING = 0xA4,
            MSG_UI_DO_ATTACH = 0xB0,
            MSG_UI_DO_RELEASE = 0xB1,
            MSG_UI_DO_BUNDLE = 0xB2,
            MSG_CONFIG_REQUEST_MUTE_STATUS = 0xB3,
            MSG_CONFIG_REPLY_MUTE_STATUS = 0xB4,
            MSG_CONFIG_WRITE_SYSTEM_MUTE = 0xB5,
            MSG_CONFIG_REPLY_SYSTEM_MUTE = 0xB6,
            MSG_CONFIG_REQUEST_SYSTEM_MUTE = 0xB7,
            MSG_CONFIG_WRITE_MUTE_STATUS = 0xB8,
            MSG_UTILITY_REQUEST = 0xC0,
            MSG_UTILITY_REPLY = 0xC1,
            MSG_AFL_REQUEST = 0xC2,
            MSG_AFL_REPLY = 0xC3,
            /// <summary>
            /// 0xA5 and 0xA6 sit among the 0xC0 values here, matching their place in the class
            /// list.
            /// </summary>
            MSG_AFS_REQUEST = 0xA5,
            MSG_AFS_REPLY = 0xA6,
            MSG_UTILITY_REQUEST_485FD_PROTOCOL = 0xC4,
            MSG_UTILITY_REPLY_485FD_PROTOCOL = 0xC5,
            MSG_CHANNEL_REQUEST_CONFIG = 0xD0,
            MSG_CHANNEL_REPLY_CONFIG = 0xD1,
            /// <summary>
            /// The channel data values need the type field's high byte; a reader that kept only the
            /// first byte would see 0x00, the ping's value.
            /// </summary>
            MSG_CHANNEL_DATA0 = 0x2000,
            MSG_CHANNEL_DATA1 = 0x2001,
            MSG_CHANNEL_DATA2 = 0x2002,
            MSG_CHANNEL_DATA3 = 0x2003
        }
    }
}
