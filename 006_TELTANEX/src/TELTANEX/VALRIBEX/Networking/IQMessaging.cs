using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using TELTANEX.VALRIBEX.Utility;
using System.Threading;

// IQnet.Messaging.cs - this partial is the Messaging functions

namespace TELTANEX.VALRIBEX.Networking
{
    public partial class IQMessaging
    {
        // _DispatchThread is the Thread that handles dispatching messages and events
        private Thread _DispatchThread;

        // _GUIConnection is the Connection the GUI uses to display data
        private Network.GUIConnection _GUIConnection;

        // _TraceForm is the Trace Form that displays all the network messages
        public IQTrace _TraceForm;
        // _bNetworkTrace toggles whether or not the network is traced
        private bool _bNetworkTrace = false;

        // _bQuitting indicates whether or not we are quitting so we can force the DispatchLoop to exit
        private bool _bQuitting = false;

        // This is the Synchronization Object that is used during Events
        public ISynchronizeInvoke _Synchronizer;

        // Events for various incoming messages/packets

        public delegate void ReceiveDiscoHandler(object sender, string strIPAddress, byte VOMDeviceType, byte bPollForResponses, byte bNoResponse);
        public event ReceiveDiscoHandler ReceiveDisco;
        public event ReceiveDiscoHandler ReceiveDiscoInfo;
        public event ReceiveDiscoHandler ReceiveDiscoFailSafe;
        public event ReceiveDiscoHandler ReceiveDiscoInfoFailSafe;
        public event ReceiveDiscoHandler ReceiveSetProxy;
        public delegate void DiscoTimeOutHandler(object sender, byte forType, ref IPAddress Address);
        public event DiscoTimeOutHandler DiscoTimeOut;

        public delegate void ReceiveGetNetworkInfoHandler(object sender, string strIPAddress, DockerSystemInfo info);
        public event ReceiveGetNetworkInfoHandler ReceiveGetNetworkInfo;

        public delegate void ReceiveGetNetworkInfoRequestHandler(object sender, ref string strIPAddress, ref DockerSystemInfo info);
        public event ReceiveGetNetworkInfoRequestHandler ReceiveGetNetworkInfoRequest;

        public delegate void ReceiveGoodbyeHandler(object sender, string strIPAddress);
        public event ReceiveGoodbyeHandler ReceiveGoodbye;

        public delegate void ReceiveResetHandler(object sender, string strIPAddress);
        public event ReceiveResetHandler ReceiveReset;

        public delegate void ReceiveLocateHandler(object sender, string strIPAddress);
        public event ReceiveLocateHandler ReceiveLocate;

        public delegate void ReceiveMultiSvSetHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, ushort[] arrValues);
        public event ReceiveMultiSvSetHandler ReceiveMultiSvSet;
        public delegate void ReceiveMultiObjectSvSetHandler(object sender, string strIPAddress, int iNumValues, int[] arrObjects, int[] arrSvs, ushort[] arrValues);
        public event ReceiveMultiObjectSvSetHandler ReceiveMultiObjectSvSet;
        public delegate void ReceiveMultiSvSetPercentHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, float[] arrPercents);
        public event ReceiveMultiSvSetPercentHandler ReceiveMultiSvSetPercent;

        public delegate void ReceiveMultiSvGetHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, ushort[] arrValues);
        public event ReceiveMultiSvGetHandler ReceiveMultiSvGet;
        public delegate void ReceiveMultiSvGetInfoHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, ushort[] arrValues);
        public event ReceiveMultiSvGetInfoHandler ReceiveMultiSvGetInfo;
        public delegate void ReceiveMultiSvGetPercentHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, float[] arrPercents);
        public event ReceiveMultiSvGetPercentHandler ReceiveMultiSvGetPercent;
        public delegate void ReceiveMultiSvGetPercentInfoHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, float[] arrPercents);
        public event ReceiveMultiSvGetPercentInfoHandler ReceiveMultiSvGetPercentInfo;
        public delegate void ReceiveMultiSvGetValueStringHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs);
        public event ReceiveMultiSvGetValueStringHandler ReceiveMultiSvGetValueString;
        public delegate void ReceiveMultiSvGetValueStringInfoHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, string[] arrStrings);
        public event ReceiveMultiSvGetValueStringInfoHandler ReceiveMultiSvGetValueStringInfo;

        public delegate void ReceiveMultiSvBumpHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, ushort[] arrValues);
        public event ReceiveMultiSvBumpHandler ReceiveMultiSvBump;
        public delegate void ReceiveMultiSvBumpPercentHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, float[] arrPercents);
        public event ReceiveMultiSvBumpPercentHandler ReceiveMultiSvBumpPercent;
        public delegate void ReceiveRequestAddressHandler(object sender, string strIPAddress, string strFileName);
        public event ReceiveRequestAddressHandler ReceiveRequestAddress;
        //Add Session ID 
        public delegate void ReceiveAddressUsedHandler(object sender, string strIPAddress, ref string strFileName, ref ulong VDAddress, ref uint VDAddressSessionID, ref byte DesignNumSpiUnits);
        public event ReceiveAddressUsedHandler ReceiveAddressUsed;
        //Add Session ID
        public delegate void ReceiveSetAddressHandler(object sender, string strIPAddress, ref string strFileName, ref ulong VDAddressbase, ref uint VDAddressSessionID, ref byte DesignSpiUnits);
        public event ReceiveSetAddressHandler ReceiveSetAddress;

        public delegate void ReceiveMultiSvGetAttributesHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, byte[] arrAttributes);
        public event ReceiveMultiSvGetAttributesHandler ReceiveMultiSvGetAttributes;
        public delegate void ReceiveMultiSvGetAttributesInfoHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, byte[] arrAttributes);
        public event ReceiveMultiSvGetAttributesInfoHandler ReceiveMultiSvGetAttributesInfo;
        public delegate void ReceiveMultiSvSetAttributesHandler(object sender, string strIPAddress, int iNumValues, int[] arrSvs, byte[] arrAttributes);
        public event ReceiveMultiSvSetAttributesHandler ReceiveMultiSvSetAttributes;

        public delegate void ReceiveGetAttributesHandler(object sender, string strIPAddress, int iSvNumber);
        public event ReceiveGetAttributesHandler ReceiveGetAttributes;
        public delegate void ReceiveGetAttributesInfoHandler(object sender, string strIPAddress, int iSvNumber, byte bAttributes);
        public event ReceiveGetAttributesInfoHandler ReceiveGetAttributesInfo;
        public delegate void ReceiveSetAttributesHandler(object sender, string strIPAddress, int iSvNumber, byte bAttributes);
        public event ReceiveSetAttributesHandler ReceiveSetAttributes;

        public delegate void ReceiveMultiSvSubscribeHandler(object sender, string udpAddress, int iNumSVs, int[] arrSubscribedSVs, uint Mysid);
        public event ReceiveMultiSvSubscribeHandler ReceiveMultiSvSubscribe;
        public delegate void ReceiveMultiSvSubscribeStringHandler(object sender, string udpAddress, int iNumSVs, int[] arrSubscribedSVs, uint Mysid);
        public event ReceiveMultiSvSubscribeStringHandler ReceiveMultiSvSubscribeString;
        public delegate void ReceiveMultiSvSubscribePercentHandler(object sender, string udpAddress, int iNumSVs, int[] arrSubscribedSVs, uint Mysid);
        public event ReceiveMultiSvSubscribePercentHandler ReceiveMultiSvSubscribePercent;
        public delegate void ReceiveMultiSvUnsubscribeHandler(object sender, string udpAddress, int iNumSVs, int[] arrSubscribedSVs, uint Mysid);
        public event ReceiveMultiSvUnsubscribeHandler ReceiveMultiSvUnsubscribe;

        public delegate void ReceiveSvSubscribeAllHandler(object sender, string udpAddress, int iNumSVs, int[] arrSubscribedSVs);
        public event ReceiveSvSubscribeAllHandler ReceiveSvSubscribeAll;
        public delegate void ReceiveSvUnsubscribeAllHandler(object sender, string udpAddress, int iNumSVs, int[] arrSubscribedSVs);
        public event ReceiveSvUnsubscribeAllHandler ReceiveSvUnsubscribeAll;

        public delegate void ReceiveSubscribeEventLogHandler(object sender, string udpAddress);
        public event ReceiveSubscribeEventLogHandler ReceiveSubscribeEventLog;
        public delegate void ReceiveEventLogSubscriptionDataHandler(object sender, string udpAddress, DockerEvent evt, bool bOutstandingEvent, int iBod, int iMOD, int irealSequence, long lTimeStamp);
        public event ReceiveEventLogSubscriptionDataHandler ReceiveEventLogSubscriptionData;

        public delegate void ReceiveCreateVDHandler(object sender, string strIPAddress, UInt16 iVdNumber, Byte[] arrDescription, UInt16 iBackgroundNode);
        public event ReceiveCreateVDHandler ReceiveCreateVD;
        public delegate void ReceiveEndCreateVDHandler(object sender, string strIPAddress);
        public event ReceiveEndCreateVDHandler ReceiveEndCreateVD;
        public delegate void ReceiveDescribeVDHandler(object sender, string strIPAddress, UInt16 iVdNumber, Byte procNum);
        public event ReceiveDescribeVDHandler ReceiveDescribeVD;
        public delegate void ReceiveGetVdListHandler(object sender, string strIPAddress);
        public event ReceiveGetVdListHandler ReceiveGetVdList;
        public delegate void ReceiveGetVdListInfoHandler(object sender, string strIPAddress, int iNumberOfDescriptions, IQranetVDInfo[] arrInfos);
        public event ReceiveGetVdListInfoHandler ReceiveGetVdListInfo;
        public delegate void ReceiveSetSvListHandler(object sender, string strIPAddress, int iNumberOfSVs, IQranetSVInfo[] arrInfos);
        public event ReceiveSetSvListHandler ReceiveSetSvList;
        public delegate void ReceiveGetSvListHandler(object sender, string strIPAddress, int iNodeNumber);
        public event ReceiveGetSvListHandler ReceiveGetSvList;
        public delegate void ReceiveGetSvListInfoHandler(object sender, string strIPAddress, int iNumberOfSVs, IQranetSVInfo[] arrInfos);
        public event ReceiveGetSvListInfoHandler ReceiveGetSvListInfo;


        public delegate void ReceiveGetObjectListHandler(object sender, string strIPAddress, int iNodeNumber);
        public event ReceiveGetObjectListHandler ReceiveGetObjectList;
        public delegate void ReceiveGetObjectListInfoHandler(object sender, string strIPAddress, int iNumberOfObjects, IQranetOBJInfo[] arrObjInfos);
        public event ReceiveGetObjectListInfoHandler ReceiveGetObjectListInfo;
        public delegate void ReceiveSetObjectListHandler(object sender, string strIPAddress, int iNumberOfObjects, IQranetOBJInfo[] arrObjInfos);
        public event ReceiveSetObjectListHandler ReceiveSetObjectList;


        public delegate void ReceiveGetVdIoListHandler(object sender, string strIPAddress, int iNodeNumber);
        public event ReceiveGetVdIoListHandler ReceiveGetVdIoList;
        public delegate void ReceiveGetVdIoListInfoHandler(object sender, string strIPAddress, int iNumberOfInputs, int iNumberOfOutputs, int iNumberOfFeedback, int iNumberOfStatus);
        public event ReceiveGetVdIoListInfoHandler ReceiveGetVdIoListInfo;
        public delegate void ReceiveSetVdIoListHandler(object sender, string strIPAddress, int iNumberOfInputs, int iNumberOfOutputs, int iNumberOfFeedbacks, int iNumberOfStatus, IQranetIOInfo[] arrInfos);
        public event ReceiveSetVdIoListHandler ReceiveSetVdIoList;

        public delegate void ReceiveGetObjIOListHandler(object sender, string strIPAddress, int iObjNumber);
        public event ReceiveGetObjIOListHandler ReceiveGetObjIOList;
        public delegate void ReceiveGetObjIOListInfoHandler(object sender, string strIPAddress, int iObjNumber, int iNumberOfInputs, int iNumberOfOutputs, int iNumberOfFeedbacks, int iNumberOfStatus);
        public event ReceiveGetObjIOListInfoHandler ReceiveGetObjIOListInfo;
        public delegate void ReceiveSetObjIOListHandler(object sender, string strIPAddress, int iObjNumber, int iNumberOfInputs, int iNumberOfOutputs, int iNumberOfFeedbacks, int iNumberOfStatus, IQranetIOInfo[] arrInfos);
        public event ReceiveSetObjIOListHandler ReceiveSetObjIOList;

        public delegate void ReceiveStoreVenueHandler(object sender, string strIPAddress, string strVenueName);
        public event ReceiveStoreVenueHandler ReceiveStoreVenue;
        public delegate void ReceiveRecallVenueHandler(object sender, string strIPAddress, string strVenueName);
        public event ReceiveRecallVenueHandler ReceiveRecallVenue;
        public delegate void ReceiveGetVenueTableHandler(object sender, string strIPAddress);
        public event ReceiveGetVenueTableHandler ReceiveGetVenueTable;
        public delegate void ReceiveGetVenueTableInfoHandler(object sender, string strIPAddress, int iNumberOfVenues, string strVenueName);
        public event ReceiveGetVenueTableInfoHandler ReceiveGetVenueTableInfo;

        public delegate void ReceiveUnsubscribeEventLogHandler(object sender, string udpAddress);
        public event ReceiveUnsubscribeEventLogHandler ReceiveUnsubscribeEventLog;

        public delegate void ReceiveRequestEventLogHandler(object sender, string udpAddress, int iNumOfEvents);
        public event ReceiveRequestEventLogHandler ReceiveRequestEventLog;
        public delegate void ReceiveRequestEventLogInfoHandler(object sender, string udpAddress, DockerEvent evt, bool bOutstandingEvent,
                    int iBod, int iMOD, int irealSequence, long lTimeStamp);
        public event ReceiveRequestEventLogInfoHandler ReceiveRequestEventLogInfo;

        public delegate void HandleCustomMessageHandler(
            IDMessaging msgInfo,
            ref IDataBufferReadable buf);
        public event HandleCustomMessageHandler OnReceiveCustomHandler;

        public delegate void ReceiveACKHandler(object sender, string strIPAddress, DockerMessageTypes messageType);
        public event ReceiveACKHandler ReceiveACK;
    }
}
