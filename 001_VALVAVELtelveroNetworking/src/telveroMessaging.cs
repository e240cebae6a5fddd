/*
 * Holds the shared state and the subscription points of a messaging class: two station address
 * fields, fixed one-byte protocol addresses, a dispatch thread and GUI connection reference, trace
 * settings, and one public event per message kind named with a Receive prefix. The events fall
 * into named families (network, system, error, debug, syscon, hotkey, program, config, param, UI,
 * mute, utility, Afl, Afs and channel) and mostly follow a Request/Reply, Do/Did or Write naming
 * pattern. Callers attach handlers to the events they need, and the fields carry no logic beyond
 * their starting values.
 */
using System.Threading;
using System.Windows.Forms;

using GUIConnection = VALVAVEL.telvero.Networking.Network.GUIConnection;

namespace VALVAVEL.telvero.Networking
{	
  public partial class telveroMessaging
  {
    /// <summary>
    /// Until it is assigned, this byte holds 0, which equals NETWORK_API_MASTER_ADDRESS, so an
    /// unset value cannot be told apart from the master address by value alone.
    /// </summary>
    private byte _nThisStationAddress;
    /// <summary>
    /// Second station address, kept apart from _nThisStationAddress; both fit the 0 to 255 byte
    /// range that the address constants below use.
    /// </summary>
    private byte _nLocalStationAddress;

    /// <summary>
    /// These are const bytes, so every use reads the same value; 0x7D is 125, 0x77 is 119 and 0x7B
    /// is 123, all distinct and all below 0xFF.
    /// </summary>
    private const byte NETWORK_API_MASTER_ADDRESS = 0x00;     
    private const byte NETWORK_API_480R_ADDRESS = 0x7D;     
    private const byte NETWORK_API_LOCAL_PC_ADDRESS = 0x77;     
    private const byte NETWORK_API_REMOTE_PC_ADDRESS = 0x7B;     
    /// <summary>
    /// 0xFF is the largest byte value (255), so no other address in the byte range can exceed it.
    /// </summary>
    private const byte NETWORK_API_INVALID_ADDRESS = 0xFF;

    /// <summary>
    /// Shares the value 0xFF with NETWORK_API_INVALID_ADDRESS, so a source left at this default
    /// compares equal to the invalid address.
    /// </summary>
    private const byte NETWORK_API_DEFAULT_SOURCE = 0xFF;

    /// <summary>
    /// Null until a Thread is created and assigned to it; a .NET Thread can be started only once,
    /// so each run needs a new instance.
    /// </summary>
    private Thread _DispatchThread;
    /// <summary>
    /// Uses the GUIConnection alias from the using directive above and stays null until it is
    /// assigned.
    /// </summary>
    private GUIConnection _GUIConnection;

    /// <summary>
    /// Internal, so any code in the same assembly can set or read it; it starts as null, so every
    /// use has to check for null first.
    /// </summary>
    internal Trace _TraceForm = null;

    /// <summary>
    /// Defaults to false until it is set.
    /// </summary>
    private bool _bNetworkTrace;

    /// <summary>
    /// Field-like events: each one is null while no handler is attached, and code outside the class
    /// can only add or remove handlers with += and -=, never raise or clear them. Each event has
    /// its own handler type, so a subscriber must match that delegate's signature.
    /// </summary>
    public event ReceiveNetworkPingHandler ReceiveNetworkPing;
    public event ReceiveNetworkDidConfigHandler ReceiveNetworkDidConfig;
    public event ReceiveNetworkIdentifyHandler ReceiveNetworkIdentify;
    public event ReceiveGuiIdentifyHandler ReceiveGuiIdentify;
    public event ReceiveNetworkNowInactiveHandler ReceiveNetworkNowInactive;
    public event ReceiveNetworkNowActiveHandler ReceiveNetworkNowActive;

    /// <summary>
    /// Soft and factory reset each have a Do event here and a Did event below, while power-on reset
    /// appears only as a Did event.
    /// </summary>
    public event ReceiveSystemDoSoftResetHandler ReceiveSystemDoSoftReset;
    public event ReceiveSystemDoFactoryResetHandler ReceiveSystemDoFactoryReset;

    public event ReceiveSystemDidPowerOnResetHandler ReceiveSystemDidPowerOnReset;
    public event ReceiveSystemDidSoftResetHandler ReceiveSystemDidSoftReset;
    public event ReceiveSystemDidFactoryResetHandler ReceiveSystemDidFactoryReset;

    /// <summary>
    /// Flash download start, end and write each come as a Do and Did pair.
    /// </summary>
    public event ReceiveSystemDoStartFlashDownloadHandler ReceiveSystemDoStartFlashDownload;
    public event ReceiveSystemDidStartFlashDownloadHandler ReceiveSystemDidStartFlashDownload;

    public event ReceiveSystemDoEndFlashDownloadHandler ReceiveSystemDoEndFlashDownload;
    public event ReceiveSystemDidEndFlashDownloadHandler ReceiveSystemDidEndFlashDownload;

    public event ReceiveSystemDoWriteFlashHandler ReceiveSystemDoWriteFlash;
    public event ReceiveSystemDidWriteFlashHandler ReceiveSystemDidWriteFlash;

    /// <summary>
    /// Device data is a Request/Reply pair, and device name adds a Write event beside its own
    /// Request/Reply pair.
    /// </summary>
    public event ReceiveSystemRequestDeviceDataHandler ReceiveSystemRequestDeviceData;
    public event ReceiveSystemReplyDeviceDataHandler ReceiveSystemReplyDeviceData;

    public event ReceiveSystemWriteDeviceNameHandler ReceiveSystemWriteDeviceName;
    public event ReceiveSystemRequestDeviceNameHandler ReceiveSystemRequestDeviceName;
    public event ReceiveSystemReplyDeviceNameHandler ReceiveSystemReplyDeviceName;

    /// <summary>
    /// Attach and release are single Do events, while state has Request, Reply and Write forms.
    /// </summary>
    public event ReceiveSystemDoAttachHandler ReceiveSystemDoAttach;
    public event ReceiveSystemDoReleaseHandler ReceiveSystemDoRelease;
    public event ReceiveSystemRequestStateHandler ReceiveSystemRequestState;
    public event ReceiveSystemReplyStateHandler ReceiveSystemReplyState;
    public event ReceiveSystemWriteStateHandler ReceiveSystemWriteState;

    /// <summary>
    /// The three error events stand alone, with no Request or Reply partner.
    /// </summary>
    public event ReceiveErrorInvalidMessageHandler ReceiveErrorInvalidMessage;
    public event ReceiveErrorInvalidLengthHandler ReceiveErrorInvalidLength;
    public event ReceiveErrorInvalidParameterHandler ReceiveErrorInvalidParameter;

    /// <summary>
    /// DSP memory uses a Write, Request and Reply trio.
    /// </summary>
    public event ReceiveDebugWriteDSPMemoryHandler ReceiveDebugWriteDSPMemory;
    public event ReceiveDebugRequestDSPMemoryHandler ReceiveDebugRequestDSPMemory;
    public event ReceiveDebugReplyDSPMemoryHandler ReceiveDebugReplyDSPMemory;

    public event ReceiveSysconRequestDataHandler ReceiveSysconRequestData;
    public event ReceiveSysconReplyDataHandler ReceiveSysconReplyData;

    /// <summary>
    /// Syscon config, group name and the plain request each have a Reply partner, param has only a
    /// Reply event, and Clear has no partner.
    /// </summary>
    public event ReceiveSysconRequestConfigHandler ReceiveSysconRequestConfig;
    public event ReceiveSysconReplyConfigHandler ReceiveSysconReplyConfig;
    public event ReceiveSysconReplyParamHandler ReceiveSysconReplyParam;
    public event ReceiveSysconRequestGroupNameHandler ReceiveSysconRequestGroupName;
    public event ReceiveSysconReplyGroupNameHandler ReceiveSysconReplyGroupName;
    public event ReceiveSysconRequestHandler ReceiveSysconRequest;
    public event ReceiveSysconReplyHandler ReceiveSysconReply;
    public event ReceiveSysconClearHandler ReceiveSysconClear;

    /// <summary>
    /// A single hotkey request has two reply events, Reply1 and Reply2.
    /// </summary>
    public event ReceiveHotkeyRequestHandler ReceiveHotkeyRequest;
    public event ReceiveHotkeyReply1Handler ReceiveHotkeyReply1;
    public event ReceiveHotkeyReply2Handler ReceiveHotkeyReply2;

    /// <summary>
    /// Program events mix Request/Reply pairs, Do/Did pairs and bulk data events; start download
    /// has only a Do event, while end download has both Do and Did.
    /// </summary>
    public event ReceiveProgramRequestCurrentHandler ReceiveProgramRequestCurrent;
    public event ReceiveProgramReplyCurrentHandler ReceiveProgramReplyCurrent;
    public event ReceiveProgramRequestLoadedHandler ReceiveProgramRequestLoaded;
    public event ReceiveProgramReplyLoadedHandler ReceiveProgramReplyLoaded;
    public event ReceiveProgramRequestCurrentNameHandler ReceiveProgramRequestCurrentName;
    public event ReceiveProgramReplyCurrentNameHandler ReceiveProgramReplyCurrentName;
    public event ReceiveProgramRequestNameHandler ReceiveProgramRequestName;
    public event ReceiveProgramReplyNameHandler ReceiveProgramReplyName;
    public event ReceiveProgramDoStoreHandler ReceiveProgramDoStore;
    public event ReceiveProgramDidStoreHandler ReceiveProgramDidStore;
    public event ReceiveProgramDoRetrieveHandler ReceiveProgramDoRetrieve;
    public event ReceiveProgramDidRetrieveHandler ReceiveProgramDidRetrieve;
    public event ReceiveProgramDoLoadHandler ReceiveProgramDoLoad;
    public event ReceiveProgramDidLoadHandler ReceiveProgramDidLoad;
    public event ReceiveProgramRequestHandler ReceiveProgramRequest;
    public event ReceiveProgramReplyUploadHeaderHandler ReceiveProgramReplyUploadHeader;
    public event ReceiveProgramReplyBulkDataHandler ReceiveProgramReplyBulkData;
    public event ReceiveProgramDoStartDownloadHandler ReceiveProgramDoStartDownload;
    public event ReceiveProgramWriteBulkDataHandler ReceiveProgramWriteBulkData;
    public event ReceiveProgramDoEndDownloadHandler ReceiveProgramDoEndDownload;
    public event ReceiveProgramDidEndDownloadHandler ReceiveProgramDidEndDownload;
    public event ReceiveProgramRequestFormatHandler ReceiveProgramRequestFormat;
    public event ReceiveProgramReplyFormatHandler ReceiveProgramReplyFormat;
    public event ReceiveProgramRequestGlobalDataHandler ReceiveProgramRequestGlobalData;
    public event ReceiveProgramReplyGlobalDataHandler ReceiveProgramReplyGlobalData;

    /// <summary>
    /// Config events are mostly Request/Reply pairs, and FX data and the FX number also have Write
    /// forms.
    /// </summary>
    public event ReceiveConfigRequestAllHandler ReceiveConfigRequestAll;
    public event ReceiveConfigDoStartHandler ReceiveConfigDoStart;
    public event ReceiveConfigDoEndHandler ReceiveConfigDoEnd;
    public event ReceiveConfigWriteFXDataHandler ReceiveConfigWriteFXData;
    public event ReceiveConfigRequestFXDataHandler ReceiveConfigRequestFXData;
    public event ReceiveConfigReplyFXDataHandler ReceiveConfigReplyFXData;
    public event ReceiveConfigWriteNumberFXHandler ReceiveConfigWriteNumberFX;
    public event ReceiveConfigRequestNumberFXHandler ReceiveConfigRequestNumberFX;
    public event ReceiveConfigReplyNumberFXHandler ReceiveConfigReplyNumberFX;
    public event ReceiveConfigRequestFXNameHandler ReceiveConfigRequestFXName;
    public event ReceiveConfigReplyFXNameHandler ReceiveConfigReplyFXName;
    public event ReceiveConfigRequestFXInOutHandler ReceiveConfigRequestFXInOut;
    public event ReceiveConfigReplyFXInOutHandler ReceiveConfigReplyFXInOut;
    public event ReceiveConfigRequestCurrentPreEQ31Handler ReceiveConfigRequestCurrentPreEQ31;
    public event ReceiveConfigReplyCurrentPreEQ31Handler ReceiveConfigReplyCurrentPreEQ31;
    public event ReceiveConfigRequestNumberParamsHandler ReceiveConfigRequestNumberParams;
    public event ReceiveConfigReplyNumberParamsHandler ReceiveConfigReplyNumberParams;
    public event ReceiveConfigRequestOutputNamesHandler ReceiveConfigRequestOutputNames;
    public event ReceiveConfigReplyOutputNamesHandler ReceiveConfigReplyOutputNames;
    public event ReceiveConfigRequestCurrentOutputNamesHandler ReceiveConfigRequestCurrentOutputNames;
    public event ReceiveConfigReplyCurrentOutputNamesHandler ReceiveConfigReplyCurrentOutputNames;

    public event ReceiveParamRequestAllHandler ReceiveParamRequestAll;
    public event ReceiveParamWriteAllInFXHandler ReceiveParamWriteAllInFX;
    public event ReceiveParamRequestAllInFXHandler ReceiveParamRequestAllInFX;
    public event ReceiveParamReplyAllInFXHandler ReceiveParamReplyAllInFX;
    public event ReceiveParamWriteHandler ReceiveParamWrite;
    public event ReceiveParamRequestHandler ReceiveParamRequest;
    public event ReceiveParamReplyHandler ReceiveParamReply;
    public event ReceiveParamRequestInputTypeHandler ReceiveParamRequestInputType;
    public event ReceiveParamReplyInputTypeHandler ReceiveParamReplyInputType;
    public event ReceiveParamRequestPromptStringHandler ReceiveParamRequestPromptString;
    public event ReceiveParamReplyPromptStringHandler ReceiveParamReplyPromptString;
    public event ReceiveParamRequestMaxSelectHandler ReceiveParamRequestMaxSelect;
    public event ReceiveParamReplyMaxSelectHandler ReceiveParamReplyMaxSelect;
    /// <summary>
    /// Declared among the param events despite its Button prefix; the order of event declarations
    /// has no effect on behavior.
    /// </summary>
    public event ReceiveButtonDoPressHandler ReceiveButtonDoPress;
    public event ReceiveParamTypeRequestStringHandler ReceiveParamTypeRequestString;
    public event ReceiveParamTypeReplyStringHandler ReceiveParamTypeReplyString;
    public event ReceiveParamRequestStringHandler ReceiveParamRequestString;
    public event ReceiveParamReplyStringHandler ReceiveParamReplyString;

    /// <summary>
    /// UI attach, release and bundle are Do events with no Did partners in this class.
    /// </summary>
    public event ReceiveUIDoAttachHandler ReceiveUIDoAttach;
    public event ReceiveUIDoReleaseHandler ReceiveUIDoRelease;
    public event ReceiveUIDoBundleHandler ReceiveUIDoBundle;

    /// <summary>
    /// These six mute events carry the Config prefix but are declared apart from the other config
    /// events; system mute and mute status each have Request, Reply and Write forms.
    /// </summary>
    public event ReceiveConfigRequestMuteStatusHandler ReceiveConfigRequestMuteStatus;
    public event ReceiveConfigReplyMuteStatusHandler ReceiveConfigReplyMuteStatus;
    public event ReceiveConfigWriteSystemMuteHandler ReceiveConfigWriteSystemMute;
    public event ReceiveConfigReplySystemMuteHandler ReceiveConfigReplySystemMute;
    public event ReceiveConfigRequestSystemMuteHandler ReceiveConfigRequestSystemMute;
    public event ReceiveConfigWriteMuteStatusHandler ReceiveConfigWriteMuteStatus;

    /// <summary>
    /// Utility, Afl, Afs and the 485FD protocol utility each expose one Request/Reply pair.
    /// </summary>
    public event ReceiveUtilityRequestHandler ReceiveUtilityRequest;
    public event ReceiveUtilityReplyHandler ReceiveUtilityReply;

    public event ReceiveAflRequestHandler ReceiveAflRequest;
    public event ReceiveAflReplyHandler ReceiveAflReply;

    public event ReceiveAfsRequestHandler ReceiveAfsRequest;
    public event ReceiveAfsReplyHandler ReceiveAfsReply;

    public event ReceiveUtilityRequest485FDProtocolHandler ReceiveUtilityRequest485FDProtocol;
    public event ReceiveUtilityReply485FDProtocolHandler ReceiveUtilityReply485FDProtocol;

    /// <summary>
    /// Channel config follows the same Request/Reply pattern as the families above.
    /// </summary>
    public event ReceiveChannelRequestConfigHandler ReceiveChannelRequestConfig;
    public event ReceiveChannelReplyConfigHandler ReceiveChannelReplyConfig;

    /// <summary>
    /// Four numbered channel data events, 0 through 3, with no Request or Reply pairing; each one
    /// has its own handler type.
    /// </summary>
    public event ReceiveChannelData0Handler ReceiveChannelData0;
    public event ReceiveChannelData1Handler ReceiveChannelData1;
    public event ReceiveChannelData2Handler ReceiveChannelData2;
    public event ReceiveChannelData3Handler ReceiveChannelData3;
    }
}
