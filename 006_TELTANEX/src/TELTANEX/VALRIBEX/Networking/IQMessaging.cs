/*
 * Holds the shared state of the IQMessaging class and its public events, with no methods or logic
 * of its own. The fields keep a dispatch thread reference, a GUI connection, a trace form with an
 * on/off flag, a quit flag and an ISynchronizeInvoke synchronizer. The events number one or more
 * per kind of received message, and each is declared with field-like syntax, so subscribers attach
 * with += and detach with -=.
 */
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

        public event ReceiveDiscoHandler ReceiveDisco;
        /// <summary>
        /// Shares the ReceiveDiscoHandler delegate type with ReceiveDisco, the two fail-safe events
        /// and ReceiveSetProxy, so one method with that signature can be attached to any of these
        /// five events.
        /// </summary>
        public event ReceiveDiscoHandler ReceiveDiscoInfo;
        public event ReceiveDiscoHandler ReceiveDiscoFailSafe;
        public event ReceiveDiscoHandler ReceiveDiscoInfoFailSafe;
        public event ReceiveDiscoHandler ReceiveSetProxy;
        /// <summary>
        /// Has its own delegate type, unlike the five discovery events above, so a discovery
        /// handler cannot be attached here unless its signature also matches DiscoTimeOutHandler.
        /// </summary>
        public event DiscoTimeOutHandler DiscoTimeOut;

        /// <summary>
        /// Uses a different delegate type from ReceiveGetNetworkInfoRequest below, so each of these
        /// two events needs a handler with its own signature.
        /// </summary>
        public event ReceiveGetNetworkInfoHandler ReceiveGetNetworkInfo;

        public event ReceiveGetNetworkInfoRequestHandler ReceiveGetNetworkInfoRequest;

        public event ReceiveGoodbyeHandler ReceiveGoodbye;

        public event ReceiveResetHandler ReceiveReset;

        public event ReceiveLocateHandler ReceiveLocate;

        /// <summary>
        /// Each set, get and bump variant in this group has its own delegate type, so one handler
        /// method fits only one of these events unless two of the types share a signature.
        /// </summary>
        public event ReceiveMultiSvSetHandler ReceiveMultiSvSet;
        public event ReceiveMultiObjectSvSetHandler ReceiveMultiObjectSvSet;
        public event ReceiveMultiSvSetPercentHandler ReceiveMultiSvSetPercent;

        public event ReceiveMultiSvGetHandler ReceiveMultiSvGet;
        public event ReceiveMultiSvGetInfoHandler ReceiveMultiSvGetInfo;
        public event ReceiveMultiSvGetPercentHandler ReceiveMultiSvGetPercent;
        public event ReceiveMultiSvGetPercentInfoHandler ReceiveMultiSvGetPercentInfo;
        public event ReceiveMultiSvGetValueStringHandler ReceiveMultiSvGetValueString;
        public event ReceiveMultiSvGetValueStringInfoHandler ReceiveMultiSvGetValueStringInfo;

        public event ReceiveMultiSvBumpHandler ReceiveMultiSvBump;
        public event ReceiveMultiSvBumpPercentHandler ReceiveMultiSvBumpPercent;
        public event ReceiveRequestAddressHandler ReceiveRequestAddress;
        //Add Session ID 
        public event ReceiveAddressUsedHandler ReceiveAddressUsed;
        //Add Session ID
        public event ReceiveSetAddressHandler ReceiveSetAddress;

        /// <summary>
        /// The attribute events come in two families, this multi form and the single form below,
        /// each with separate get, get-info and set delegate types.
        /// </summary>
        public event ReceiveMultiSvGetAttributesHandler ReceiveMultiSvGetAttributes;
        public event ReceiveMultiSvGetAttributesInfoHandler ReceiveMultiSvGetAttributesInfo;
        public event ReceiveMultiSvSetAttributesHandler ReceiveMultiSvSetAttributes;

        public event ReceiveGetAttributesHandler ReceiveGetAttributes;
        public event ReceiveGetAttributesInfoHandler ReceiveGetAttributesInfo;
        public event ReceiveSetAttributesHandler ReceiveSetAttributes;

        /// <summary>
        /// The subscribe, subscribe-string and subscribe-percent variants each need their own
        /// handler, and unsubscribe has a separate type again.
        /// </summary>
        public event ReceiveMultiSvSubscribeHandler ReceiveMultiSvSubscribe;
        public event ReceiveMultiSvSubscribeStringHandler ReceiveMultiSvSubscribeString;
        public event ReceiveMultiSvSubscribePercentHandler ReceiveMultiSvSubscribePercent;
        public event ReceiveMultiSvUnsubscribeHandler ReceiveMultiSvUnsubscribe;

        public event ReceiveSvSubscribeAllHandler ReceiveSvSubscribeAll;
        public event ReceiveSvUnsubscribeAllHandler ReceiveSvUnsubscribeAll;

        public event ReceiveSubscribeEventLogHandler ReceiveSubscribeEventLog;
        public event ReceiveEventLogSubscriptionDataHandler ReceiveEventLogSubscriptionData;

        /// <summary>
        /// The virtual-device events use separate get and get-info delegate types for each list,
        /// and the object, VD IO and object IO lists below follow the same pattern.
        /// </summary>
        public event ReceiveCreateVDHandler ReceiveCreateVD;
        public event ReceiveEndCreateVDHandler ReceiveEndCreateVD;
        public event ReceiveDescribeVDHandler ReceiveDescribeVD;
        public event ReceiveGetVdListHandler ReceiveGetVdList;
        public event ReceiveGetVdListInfoHandler ReceiveGetVdListInfo;
        public event ReceiveSetSvListHandler ReceiveSetSvList;
        public event ReceiveGetSvListHandler ReceiveGetSvList;
        public event ReceiveGetSvListInfoHandler ReceiveGetSvListInfo;


        public event ReceiveGetObjectListHandler ReceiveGetObjectList;
        public event ReceiveGetObjectListInfoHandler ReceiveGetObjectListInfo;
        public event ReceiveSetObjectListHandler ReceiveSetObjectList;


        public event ReceiveGetVdIoListHandler ReceiveGetVdIoList;
        public event ReceiveGetVdIoListInfoHandler ReceiveGetVdIoListInfo;
        public event ReceiveSetVdIoListHandler ReceiveSetVdIoList;

        public event ReceiveGetObjIOListHandler ReceiveGetObjIOList;
        public event ReceiveGetObjIOListInfoHandler ReceiveGetObjIOListInfo;
        public event ReceiveSetObjIOListHandler ReceiveSetObjIOList;

        /// <summary>
        /// Store and recall each have their own delegate type, and the venue table has separate get
        /// and get-info types.
        /// </summary>
        public event ReceiveStoreVenueHandler ReceiveStoreVenue;
        public event ReceiveRecallVenueHandler ReceiveRecallVenue;
        public event ReceiveGetVenueTableHandler ReceiveGetVenueTable;
        public event ReceiveGetVenueTableInfoHandler ReceiveGetVenueTableInfo;

        public event ReceiveUnsubscribeEventLogHandler ReceiveUnsubscribeEventLog;

        public event ReceiveRequestEventLogHandler ReceiveRequestEventLog;
        public event ReceiveRequestEventLogInfoHandler ReceiveRequestEventLogInfo;

        /// <summary>
        /// Although its name starts with On, this is an event like the others: because of the event
        /// keyword, code outside IQMessaging can only add or remove handlers and cannot invoke it
        /// or replace its handler list.
        /// </summary>
        public event HandleCustomMessageHandler OnReceiveCustomHandler;

        /// <summary>
        /// Like every event here, it holds no handler until one is added.
        /// </summary>
        public event ReceiveACKHandler ReceiveACK;
    }
}
