/*
 * Builds protocol message frames and hands them to _GUIConnection for sending, and runs the
 * inbound loop that drives discovery and dispatch. Each send group has a full overload that calls
 * CreateFrame to stamp method, addresses, flags and a sequence number from a static counter shared
 * by all instances. It then fills a payload object and passes both to SendFrame, which serialises
 * the payload, sets the hop count, adds a trace entry when a trace window exists, checks the
 * length and sends. Shorter overloads only fill in defaults and forward. ProcessInbound loops
 * until _bQuitting is set: it repeats discovery broadcasts, dispatches received messages and every
 * ten seconds asks subscribed handlers to check discovery timeouts.
 */
using System;
using System.Diagnostics;
using System.Threading;
using TELTANEX.VALRIBEX.Networking;
using System.Windows.Forms;

namespace TELTANEX.VALRIBEX.Networking
{
    public partial class IQMessaging
    {
        #region "Public Send Functions"

        /// <summary>
        /// This group has no shorter overloads, so callers always give Src and Flags. Flags goes
        /// into the frame header, while Address and SubscriptionList go into the payload.
        /// </summary>
        public bool SendMultiSvSubscribePercent(IQNetAddress Address, ushort[] SubscriptionList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {

            // Every full send overload starts this way: CreateFrame takes a new sequence number,
            // so each call, even a repeated one, sends a frame with a different SequenceNum.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_MULTISVSUBSCRIBEPERCENT, Dest, Src, Flags);
            M_IQDATA_MULTISVSUBSCRIBEPERCENT Payload = new M_IQDATA_MULTISVSUBSCRIBEPERCENT();
            Payload.Address = new IQNetAddress(Address);
            // Array.Clone copies the array, so later edits to the caller's array do not change
            // what is serialised. A null SubscriptionList throws here, before any frame is sent.
            Payload.SubscriptionList = (ushort[])SubscriptionList.Clone();

            return SendFrame(Frame, Payload);
        }

        /// <summary>
        /// Shorter overloads set Src to MyAddress and Flags to zero, then forward to the full
        /// overload. The other groups that have short overloads follow the same pattern.
        /// </summary>
        public bool SendMultiSvUnSubscribe(IQNetAddress Address, ushort[] SubscriptionList, IQNetAddress Dest)
        {
            return SendMultiSvUnSubscribe(Address, SubscriptionList, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendMultiSvUnSubscribe(IQNetAddress Address, ushort[] SubscriptionList, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendMultiSvUnSubscribe(Address, SubscriptionList, Dest, Src, (ushort)0x0);
        }
        public bool SendMultiSvUnSubscribe(IQNetAddress Address, ushort[] SubscriptionList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_MULTISVUNSUBSCRIBE, Dest, Src, Flags);
            M_IQDATA_MULTISVUNSUBSCRIBE Payload = new M_IQDATA_MULTISVUNSUBSCRIBE();
            Payload.Address = new IQNetAddress(Address);
            Payload.SubscriptionList = (ushort[])SubscriptionList.Clone();
            return SendFrame(Frame, Payload);
        }
        public bool SendSvSubscribeAll(IQNetAddress Address,
                                       byte Type,
                                       ushort Rate,
                                       bool initialUpdate,
                                       IQNetAddress Dest)
        {
            return SendSvSubscribeAll(Address, Type, Rate, initialUpdate, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendSvSubscribeAll(IQNetAddress Address,
                                       byte Type,
                                       ushort Rate,
                                       bool initialUpdate,
                                       IQNetAddress Dest,
                                       IQNetAddress Src)
        {
            return SendSvSubscribeAll(Address, Type, Rate, initialUpdate, Dest, Src, (ushort)0x0);
        }
        public bool SendSvSubscribeAll(IQNetAddress Address,
                                       byte Type,
                                       ushort Rate,
                                       bool initialUpdate,
                                       IQNetAddress Dest,
                                       IQNetAddress Src,
                                       ushort Flags)
        {
            // Address and Type become the subscriber fields of the payload. The header Flags
            // argument is separate from the payload Flags set below.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_SVSUBSCRIBEALL, Dest, Src, Flags);
            M_IQDATA_SVSUBSCRIBEALL Payload = new M_IQDATA_SVSUBSCRIBEALL();
            Payload.SubscriberAddress = new IQNetAddress(Address);
            Payload.SubscriberType = Type;
            // Rates at or below the floor are raised to it, so 50 and 75 both send 75, while 76
            // and 200 are sent unchanged. No upper limit is applied.
            if (Rate > 75) // valid rate is greater than 75
            {
                Payload.Rate = Rate;
            }
            else
            {
                Payload.Rate = 75;
            }

            // The payload Flags is built only from initialUpdate, as 0x1 or 0x0. No other bit is
            // ever set here, whatever header Flags the caller passed.
            if (initialUpdate)
            {
                Payload.Flags = (ushort)0x1; // initial update of current values
            }
            else
            {
                Payload.Flags = (ushort)0x0;
            }

            return SendFrame(Frame, Payload);
        }
        public bool SendSvUnSubscribeAll(IQNetAddress Address, byte Type, IQNetAddress Dest)
        {
            return SendSvUnSubscribeAll(Address, Type, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendSvUnSubscribeAll(IQNetAddress Address,
                                         byte Type,
                                         IQNetAddress Dest,
                                         IQNetAddress Src)
        {
            return SendSvUnSubscribeAll(Address, Type, Dest, Src, (ushort)0x0);
        }
        public bool SendSvUnSubscribeAll(IQNetAddress Address,
                                         byte Type,
                                         IQNetAddress Dest,
                                         IQNetAddress Src,
                                         ushort Flags)
        {
            // Unlike the subscribe-all payload, this one carries only the subscriber address and
            // type, with no rate or flags.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_SVUNSUBSCRIBEALL, Dest, Src, Flags);
            M_IQDATA_SVUNSUBSCRIBEALL Payload = new M_IQDATA_SVUNSUBSCRIBEALL();
            Payload.SubscriberAddress = new IQNetAddress(Address);
            Payload.SubscriberType = Type;
            return SendFrame(Frame, Payload);
        }

        public bool SendSubscribeEventLog(ushort MaxMessageSize, UInt32 InterestMask, IQNetAddress Dest)
        {
            return SendSubscribeEventLog(MaxMessageSize, InterestMask, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendSubscribeEventLog(ushort MaxMessageSize, UInt32 InterestMask, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendSubscribeEventLog(MaxMessageSize, InterestMask, Dest, Src, (ushort)0x0);
        }
        public bool SendSubscribeEventLog(ushort MaxMessageSize,
                                          UInt32 InterestMask,
                                          IQNetAddress Dest,
                                          IQNetAddress Src,
                                          ushort Flags)
        {
            // MaxMessageSize and InterestMask are copied into the payload unchanged. Neither value
            // is range-checked.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_SUBSCRIBEEVENTLOG, Dest, Src, Flags);
            M_IQDATA_SUBSCRIBEEVENTLOG Payload = new M_IQDATA_SUBSCRIBEEVENTLOG();
            Payload.MaxMessageSize = MaxMessageSize;
            Payload.InterestMask = InterestMask;

            return SendFrame(Frame, Payload);
        }

        public bool SendEventLogSubscriptionData(EventLogData[] Events, IQNetAddress Dest)
        {
            return SendEventLogSubscriptionData(Events, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendEventLogSubscriptionData(EventLogData[] Events, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendEventLogSubscriptionData(Events, Dest, Src, (ushort)0x0);
        }
        public bool SendEventLogSubscriptionData(EventLogData[] Events, IQNetAddress Dest,
         IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_EVENTLOGSUBSCRIPTIONDATA, Dest, Src, Flags);
            M_IQDATA_EVENTLOGSUBSCRIPTIONDATA Payload = new M_IQDATA_EVENTLOGSUBSCRIPTIONDATA();
            // Unlike the list senders below, this array is assigned rather than cloned, so the
            // payload holds the caller's array itself until SendFrame serialises it.
            Payload.Events = Events;

            return SendFrame(Frame, Payload);
        }

        #region "Virtual Device"
        public bool SendCreateVD(IQNetAddress Dest, byte VdAddr, ushort VdClassId, byte StoreAction, byte DataType, ushort StoreId)
        {
            return SendCreateVD(Dest, MyAddress, (ushort)0x0, VdAddr, VdClassId, StoreAction, DataType, StoreId);
        }
        public bool SendCreateVD(IQNetAddress Dest, IQNetAddress Src, byte VdAddr, ushort VdClassId, byte StoreAction, byte DataType, ushort StoreId)
        {
            return SendCreateVD(Dest, Src, (ushort)0x0, VdAddr, VdClassId, StoreAction, DataType, StoreId);
        }
        /// <summary>
        /// In this group Flags comes third, before the virtual-device fields, rather than last as
        /// in most groups. Positional callers must follow that order.
        /// </summary>
        public bool SendCreateVD(IQNetAddress Dest, IQNetAddress Src, ushort Flags, byte VdAddr, ushort VdClassId, byte StoreAction, byte DataType, ushort StoreId)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_CREATEVD, Dest, Src, Flags);
            M_IQDATA_CREATEVD Payload = new M_IQDATA_CREATEVD();
            Payload.VdAddr = VdAddr;
            Payload.VdClassId = VdClassId;
            Payload.StoreAction = StoreAction;
            Payload.DataType = DataType;
            Payload.StoreId = StoreId;
            // WorkgroupPath and Scope are fixed here, so no overload of SendCreateVD lets a caller
            // set them.
            Payload.WorkgroupPath = "";
            Payload.Scope = 0;
            return SendFrame(Frame, Payload);
        }
        public bool SendEndCreateVD(IQNetAddress Dest, byte VdAddr)
        {
            return SendEndCreateVD(Dest, MyAddress, (ushort)0x0, VdAddr);
        }
        public bool SendEndCreateVD(IQNetAddress Dest, IQNetAddress Src, byte VdAddr)
        {
            return SendEndCreateVD(Dest, Src, (ushort)0x0, VdAddr);
        }
        public bool SendEndCreateVD(IQNetAddress Dest, IQNetAddress Src, ushort Flags, byte VdAddr)
        {
            // The end-of-creation frame carries only the virtual device address, which ties it to
            // the earlier SendCreateVD for the same VdAddr.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_ENDCREATEVD, Dest, Src, Flags);
            M_IQDATA_ENDCREATEVD Payload = new M_IQDATA_ENDCREATEVD();
            Payload.VdAddr = VdAddr;
            return SendFrame(Frame, Payload);
        }
        public bool SendDescribeVD(IQNetAddress Dest)
        {
            return SendDescribeVD(Dest, MyAddress, (ushort)0x0);
        }
        public bool SendDescribeVD(IQNetAddress Dest, IQNetAddress Src)
        {
            return SendDescribeVD(Dest, Src, (ushort)0x0);
        }
        public bool SendDescribeVD(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // Sends a request with no payload. SendFrame then sets PayloadLen to zero and the
            // length check counts only the header.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_DESCRIBEVD, Dest, Src, Flags);
            return SendFrame(Frame, null);
        }
        public bool SendGetVDList(string WorkgroupPath, IQNetAddress Dest)
        {
            return SendGetVDList(WorkgroupPath, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetVDList(string WorkgroupPath, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetVDList(WorkgroupPath, Dest, Src, (ushort)0x0);
        }
        public bool SendGetVDList(string WorkgroupPath, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // Only the workgroup path goes in the request payload. It is passed to the payload as
            // given.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETVDLIST, Dest, Src, Flags);
            M_IQDATA_GETVDLIST Payload = new M_IQDATA_GETVDLIST();
            Payload.WorkgroupPath = WorkgroupPath;
            return SendFrame(Frame, Payload);
        }
        public bool SendGetVDListInfo(string WorkgroupPath, VD_DATA[] VdList, IQNetAddress Dest)
        {
            return SendGetVDListInfo(WorkgroupPath, VdList, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetVDListInfo(string WorkgroupPath, VD_DATA[] VdList, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetVDListInfo(WorkgroupPath, VdList, Dest, Src, (ushort)0x0);
        }
        public bool SendGetVDListInfo(string WorkgroupPath, VD_DATA[] VdList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // This reply reuses the IQMSG_GETVDLIST method of the request. The information flag in
            // the header is what separates it from the request.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETVDLIST, Dest, Src, Flags);
            // Plain assignment replaces any Flags the caller passed. The object-list and IO-list
            // info senders instead OR the flag in and keep the caller's bits. Note the difference
            // before changing either one.
            Frame.Header.Flags = FLAGS.IQMSGFLAG_INFORMATION;
            M_IQINFO_GETVDLIST Payload = new M_IQINFO_GETVDLIST();
            Payload.WorkgroupPath = WorkgroupPath;
            // The list is cloned, as in the SV and object list senders. A null VdList throws
            // before any frame is built into a send.
            Payload.VdList = (VD_DATA[])VdList.Clone();
            return SendFrame(Frame, Payload);

        }
        #endregion "Virtual Device"

        #region "SV List"
        public bool SendSetSvList(SV_LIST_DATA[] SvList, IQNetAddress Dest)
        {
            return SendSetSvList(SvList, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendSetSvList(SV_LIST_DATA[] SvList, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendSetSvList(SvList, Dest, Src, (ushort)0x0);
        }
        public bool SendSetSvList(SV_LIST_DATA[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // Sets the list on the destination. The array is cloned so the caller can reuse it
            // right away.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_SETSVLIST, Dest, Src, Flags);
            M_IQDATA_SETSVLIST Payload = new M_IQDATA_SETSVLIST();
            Payload.SvList = (SV_LIST_DATA[])SvList.Clone();
            return SendFrame(Frame, Payload);
        }

        public bool SendGetSvList(IQNetAddress Dest)
        {
            return SendGetSvList(Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetSvList(IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetSvList(Dest, Src, (ushort)0x0);
        }
        public bool SendGetSvList(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // The SV list request carries no payload. The matching reply goes through
            // SendGetSvListInfo with the same method and the information flag.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETSVLIST, Dest, Src, Flags);
            return SendFrame(Frame, null);
        }
        public bool SendGetSvListInfo(SV_LIST_DATA[] SvList, IQNetAddress Dest)
        {
            return SendGetSvListInfo(SvList, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetSvListInfo(SV_LIST_DATA[] SvList, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetSvListInfo(SvList, Dest, Src, (ushort)0x0);
        }
        public bool SendGetSvListInfo(SV_LIST_DATA[] SvList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETSVLIST, Dest, Src, Flags);
            // As in SendGetVDListInfo, assignment drops the caller's Flags and leaves only the
            // information flag.
            Frame.Header.Flags = FLAGS.IQMSGFLAG_INFORMATION;
            M_IQINFO_GETSVLIST Payload = new M_IQINFO_GETSVLIST();
            Payload.SvList = (SV_LIST_DATA[])SvList.Clone();
            return SendFrame(Frame, Payload);
        }

        #endregion "SV List"

        #region "Object List"
        public bool SendSetObjectList(OBJ_DATA[] ObjList, IQNetAddress Dest)
        {
            return SendSetObjectList(ObjList, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendSetObjectList(OBJ_DATA[] ObjList, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendSetObjectList(ObjList, Dest, Src, (ushort)0x0);
        }
        public bool SendSetObjectList(OBJ_DATA[] ObjList, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // Uses IQMSG_SETOBJECTLIST with a cloned array. The request and reply below share the
            // IQMSG_GETOBJECTLIST method.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_SETOBJECTLIST, Dest, Src, Flags);
            M_IQDATA_SETOBJECTLIST Payload = new M_IQDATA_SETOBJECTLIST();
            Payload.ObjList = (OBJ_DATA[])ObjList.Clone();
            return SendFrame(Frame, Payload);
        }
        public bool SendGetObjectList(IQNetAddress Dest)
        {
            return SendGetObjectList(Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetObjectList(IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetObjectList(Dest, Src, (ushort)0x0);
        }
        public bool SendGetObjectList(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETOBJECTLIST, Dest, Src, Flags);
            return SendFrame(Frame, null);
        }
        public bool SendGetObjectListInfo(OBJ_DATA[] ObjList, IQNetAddress Dest)
        {
            return SendGetObjectListInfo(ObjList, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetObjectListInfo(OBJ_DATA[] ObjList, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetObjectListInfo(ObjList, Dest, Src, (ushort)0x0);
        }
        public bool SendGetObjectListInfo(OBJ_DATA[] ObjList, IQNetAddress Dest,
         IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETOBJECTLIST, Dest, Src, Flags);
            // ORing keeps any bits the caller gave in Flags. For example, caller flags 0x0 end up
            // as exactly the information flag.
            Frame.Header.Flags = Frame.Header.Flags | FLAGS.IQMSGFLAG_INFORMATION;
            M_IQINFO_GETOBJECTLIST Payload = new M_IQINFO_GETOBJECTLIST();
            Payload.ObjList = (OBJ_DATA[])ObjList.Clone();
            return SendFrame(Frame, Payload);
        }
        #endregion "Object List"

        #region "Get IO List"
        public bool SendGetVdIoList(IQNetAddress Dest)
        {
            return SendGetVdIoList(Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetVdIoList(IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetVdIoList(Dest, Src, (ushort)0x0);
        }
        public bool SendGetVdIoList(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // A request with no payload. The reply is built by SendGetVdIoListInfo under the same
            // method value.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETVDIOLIST, Dest, Src, Flags);
            return SendFrame(Frame, null);
        }
        public bool SendGetVdIoListInfo(UInt16 SourceNode, ROUTING_DATA_LIST_LIST[] VdList, IQNetAddress Dest)
        {
            return SendGetVdIoListInfo(SourceNode, VdList, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetVdIoListInfo(UInt16 SourceNode, ROUTING_DATA_LIST_LIST[] VdList, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetVdIoListInfo(SourceNode, VdList, Dest, Src, (ushort)0x0);
        }
        public bool SendGetVdIoListInfo(UInt16 SourceNode, ROUTING_DATA_LIST_LIST[] VdList, IQNetAddress Dest,
         IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETVDIOLIST, Dest, Src, Flags);
            // The information flag is ORed in, as for object lists, so caller flags are kept.
            // SourceNode and a clone of VdList make up the payload.
            Frame.Header.Flags = Frame.Header.Flags | FLAGS.IQMSGFLAG_INFORMATION;
            M_IQINFO_GETVDIOLIST Payload = new M_IQINFO_GETVDIOLIST();
            Payload.SourceNode = SourceNode;
            Payload.VdList = (ROUTING_DATA_LIST_LIST[])VdList.Clone();
            return SendFrame(Frame, Payload);
        }

        public bool SendSetVdIoList(UInt16 SourceNode, ROUTING_DATA_LIST_LIST[] VdList, IQNetAddress Dest)
        {
            return SendSetVdIoList(SourceNode, VdList, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendSetVdIoList(UInt16 SourceNode, ROUTING_DATA_LIST_LIST[] VdList, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendSetVdIoList(SourceNode, VdList, Dest, Src, (ushort)0x0);
        }
        public bool SendSetVdIoList(UInt16 SourceNode, ROUTING_DATA_LIST_LIST[] VdList, IQNetAddress Dest,
         IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_SETVDIOLIST, Dest, Src, Flags);
            // The set message reuses the info payload type M_IQINFO_GETVDIOLIST, so set and reply
            // share one payload layout. Only the method value and the information flag differ.
            M_IQINFO_GETVDIOLIST Payload = new M_IQINFO_GETVDIOLIST();
            Payload.SourceNode = SourceNode;
            Payload.VdList = (ROUTING_DATA_LIST_LIST[])VdList.Clone();
            return SendFrame(Frame, Payload);
        }

        public bool SendGetObjIoList(IQNetAddress Dest)
        {
            return SendGetObjIoList(Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetObjIoList(IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetObjIoList(Dest, Src, (ushort)0x0);
        }
        public bool SendGetObjIoList(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // A request with no payload for the object IO list.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETOBJIOLIST, Dest, Src, Flags);
            return SendFrame(Frame, null);
        }
        public bool SendGetObjIoListInfo(INPUT_ROUTING_DATA[] InputRoutingData, OUTPUT_ROUTING_DATA[] OutputRoutingData, IQNetAddress Dest)
        {
            return SendGetObjIoListInfo(InputRoutingData, OutputRoutingData, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetObjIoListInfo(INPUT_ROUTING_DATA[] InputRoutingData, 
                                         OUTPUT_ROUTING_DATA[] OutputRoutingData,
         IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetObjIoListInfo(InputRoutingData, OutputRoutingData, Dest, Src, (ushort)0x0);
        }
        public bool SendGetObjIoListInfo(INPUT_ROUTING_DATA[] InputRoutingData,
                                         OUTPUT_ROUTING_DATA[] OutputRoutingData,
         IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETOBJIOLIST, Dest, Src, Flags);
            Frame.Header.Flags = Frame.Header.Flags | FLAGS.IQMSGFLAG_INFORMATION;
            M_IQINFO_GETOBJIOLIST Payload = new M_IQINFO_GETOBJIOLIST();
            // Both routing arrays are cloned on their own. If either one is null, the method
            // throws before SendFrame is reached.
            Payload._inputRoutingData = (INPUT_ROUTING_DATA[])InputRoutingData.Clone();
            Payload._outputRoutingData = (OUTPUT_ROUTING_DATA[])OutputRoutingData.Clone();
            return SendFrame(Frame, Payload);
        }

        public bool SendSetObjIoList(INPUT_ROUTING_DATA[] InputRoutingData,
                                     OUTPUT_ROUTING_DATA[] OutputRoutingData, IQNetAddress Dest)
        {
            return SendSetObjIoList(InputRoutingData, OutputRoutingData, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendSetObjIoList(INPUT_ROUTING_DATA[] InputRoutingData,
                                     OUTPUT_ROUTING_DATA[] OutputRoutingData, 
                                     IQNetAddress Dest, IQNetAddress Src)
        {
            return SendSetObjIoList(InputRoutingData, OutputRoutingData, Dest, Src, (ushort)0x0);
        }
        public bool SendSetObjIoList(INPUT_ROUTING_DATA[] InputRoutingData,
                                     OUTPUT_ROUTING_DATA[] OutputRoutingData, IQNetAddress Dest,
         IQNetAddress Src, ushort Flags)
        {
            // The set message does not add the information flag, and it uses its own
            // M_IQINFO_SETOBJIOLIST payload type.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_SETOBJIOLIST, Dest, Src, Flags);
            M_IQINFO_SETOBJIOLIST Payload = new M_IQINFO_SETOBJIOLIST();
            Payload._inputRoutingData = (INPUT_ROUTING_DATA[])InputRoutingData.Clone();
            Payload._outputRoutingData = (OUTPUT_ROUTING_DATA[])OutputRoutingData.Clone();
            return SendFrame(Frame, Payload);
        }
        #endregion "Get IO List"

        #region "Store and Recall"
        public bool SendStore(byte action, ushort storeNumber, IQNetAddress Dest)
        {
            return SendStore(action, storeNumber, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendStore(byte action, ushort storeNumber, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendStore(action, storeNumber, Dest, Src, (ushort)0x0);
        }
        public bool SendStore(byte action, ushort storeNumber, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // action and storeNumber are copied into the payload unchanged. Their meaning is left
            // to the receiving side.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_STORE, Dest, Src, Flags);
            M_IQDATA_STORE Payload = new M_IQDATA_STORE();
            Payload.action = action;
            Payload.storeNumber = storeNumber;
            return SendFrame(Frame, Payload);
        }
        public bool SendRecall(byte action, ushort storeNumber, IQNetAddress Dest)
        {
            return SendRecall(action, storeNumber, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendRecall(byte action, ushort storeNumber, IQNetAddress Dest, IQNetAddress Src)
        {
            return SendRecall(action, storeNumber, Dest, Src, (ushort)0x0);
        }
        public bool SendRecall(byte action, ushort storeNumber, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_RECALL, Dest, Src, Flags);
            // Recall reuses the store payload type, so store and recall frames differ only in
            // their method value.
            M_IQDATA_STORE Payload = new M_IQDATA_STORE();
            Payload.action = action;
            Payload.storeNumber = storeNumber;
            return SendFrame(Frame, Payload);
        }
        #endregion "Store and Recall"

        #region "Venue Mapping"
        public bool SendGetVenueTable(IQNetAddress Dest)
        {
            return SendGetVenueTable(Dest, MyAddress, (ushort)0x0);
        }
        public bool SendGetVenueTable(IQNetAddress Dest, IQNetAddress Src)
        {
            return SendGetVenueTable(Dest, Src, (ushort)0x0);
        }
        public bool SendGetVenueTable(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // Asks for the venue table with no payload.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_GETVENUETABLE, Dest, Src, Flags);
            return SendFrame(Frame, null);
        }

        /// <summary>
        /// This group has no shorter overloads. The payload is built by its constructor from
        /// mappings and localRecallDataTypeIsString rather than by setting fields.
        /// </summary>
        public bool SendSetVenueTable(VenueMapping[] mappings,
                                      bool localRecallDataTypeIsString,
                                      IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_SETVENUETABLE, Dest, Src, Flags);
            M_IQDATA_SETVENUETABLE Payload = new M_IQDATA_SETVENUETABLE(mappings, localRecallDataTypeIsString);
            return SendFrame(Frame, Payload);

        }
        #endregion "Venue Mapping"

        #region "VFP Locating"
        public bool SendLocate(ushort time, GUID_BLOCK_TYPE guid, IQNetAddress Dest)
        {
            return SendLocate(time, guid, Dest, MyAddress, (ushort)0x0);
        }
        public bool SendLocate(ushort time, GUID_BLOCK_TYPE guid, IQNetAddress Dest,
         IQNetAddress Src)
        {
            return SendLocate(time, guid, Dest, Src, (ushort)0x0);
        }
        public bool SendLocate(ushort time, GUID_BLOCK_TYPE guid, IQNetAddress Dest,
         IQNetAddress Src, ushort Flags)
        {
            // time and guid are copied into the payload unchanged. The destination is chosen by
            // Dest.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_LOCATE, Dest, Src, Flags);
            M_IQDATA_LOCATE Payload = new M_IQDATA_LOCATE();
            Payload.time = time;
            Payload.Guid = guid;

            return SendFrame(Frame, Payload);
        }
        #endregion "VFP Locating"

        #region "VFP Resetting"
        public bool SendReset(IQNetAddress Dest, GUID_BLOCK_TYPE Guid)
        {
            return SendReset(Dest, MyAddress, Guid, (ushort)0x0);
        }
        public bool SendReset(IQNetAddress Dest, IQNetAddress Src, GUID_BLOCK_TYPE Guid)
        {
            return SendReset(Dest, Src, Guid, (ushort)0x0);
        }
        /// <summary>
        /// Here Guid sits between Src and Flags in the parameter list. The short overloads forward
        /// in that same order.
        /// </summary>
        public bool SendReset(IQNetAddress Dest, IQNetAddress Src, GUID_BLOCK_TYPE Guid, ushort Flags)
        {
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_RESET, Dest, Src, Flags);
            M_IQDATA_RESET Payload = new M_IQDATA_RESET();
            Payload.Guid = Guid;

            return SendFrame(Frame, Payload);
        }

        #endregion "VFP Resetting"

        #region "ASCII Logs"
        public bool UnsubscribeEventLog(UInt32 InterestMask, IQNetAddress Dest)
        {
            return UnsubscribeEventLog(InterestMask, Dest, MyAddress, (ushort)0x0);
        }
        public bool UnsubscribeEventLog(UInt32 InterestMask, IQNetAddress Dest, IQNetAddress Src)
        {
            return UnsubscribeEventLog(InterestMask, Dest, Src, (ushort)0x0);
        }
        public bool UnsubscribeEventLog(UInt32 InterestMask, IQNetAddress Dest,
         IQNetAddress Src, ushort Flags)
        {
            // Sends only InterestMask. No MaxMessageSize is sent here, unlike the subscribe call.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_UNSUBSCRIBEEVENTLOG, Dest, Src, Flags);
            M_IQDATA_UNSUBSCRIBEEVENTLOG Payload = new M_IQDATA_UNSUBSCRIBEEVENTLOG();
            Payload.InterestMask = InterestMask;
            return SendFrame(Frame, Payload);
        }
        #endregion "ASCII Logs"

        #region "Request EventLog"
        public bool SendRequestEventLog(IQNetAddress Dest)
        {
            return SendRequestEventLog(Dest, MyAddress, (ushort)0x0);
        }
        public bool SendRequestEventLog(IQNetAddress Dest, IQNetAddress Src)
        {
            return SendRequestEventLog(Dest, Src, (ushort)0x0);
        }
        public bool SendRequestEventLog(IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // A request with no payload.
            IQFRAME Frame = CreateFrame(METHODS.IQMSG_REQUESTEVENTLOG, Dest, Src, Flags);
            return SendFrame(Frame, null);
        }
        #endregion "Request EventLog"

        #endregion "Public Send Functions"

        #region "Protected Utility Functions"
        /// <summary>Returns the next sequence number of a frame</summary>
        /// <returns>The sequence number to use in a frame</returns>
        /// <remarks></remarks>
        public static ushort GetSequenceNum()
        {
            ushort result;

            // The lock makes the increment and the read one step across threads, so concurrent
            // frame builds never read the same value from one increment. Because result is a
            // ushort, the counter cycles through a fixed range rather than growing without bound.
            lock (seqNumLock)
            {
                // This is an atomic operation
                result = ++count;
            }
            return result;
        }

        /// <summary>Provides a template for the creation of a message frame</summary>
        /// <param name="Method">The method value of the frame</param>
        /// <param name="Dest">The destination address of the frame</param>
        /// <returns>An IQFrame object containing the template</returns>
        /// <remarks></remarks>
        protected IQFRAME CreateFrame(METHODS Method, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            // Builds fresh IQNetAddress objects from Src and Dest rather than keeping the caller's
            // references. It also takes a new sequence number, so each frame built gets its own
            // SequenceNum.
            IQFRAME Frame = new IQFRAME();
            Frame.Header.Method = (ushort)Method;
            Frame.Header.Src = new IQNetAddress(Src);
            Frame.Header.Dest = new IQNetAddress(Dest);
            Frame.Header.Flags = Flags;
            Frame.Header.SequenceNum = GetSequenceNum();
            return Frame;
        }

        /// <summary>
        /// This static overload takes the method as a raw ushort, so values outside METHODS can be
        /// framed. Otherwise it fills the header exactly as the instance overload does.
        /// </summary>
        public static IQFRAME CreateFrame(ushort Method, IQNetAddress Dest, IQNetAddress Src, ushort Flags)
        {
            IQFRAME Frame = new IQFRAME();
            Frame.Header.Method = Method;
            Frame.Header.Src = new IQNetAddress(Src);
            Frame.Header.Dest = new IQNetAddress(Dest);
            Frame.Header.Flags = Flags;
            Frame.Header.SequenceNum = GetSequenceNum();

            return Frame;
        }

        /// <summary>
        /// Formats the method value through the METHODS enum. A value with no matching member
        /// prints as its number, which keeps extended methods readable in the trace.
        /// </summary>
        protected virtual string MessageName(ushort msg)
        {
            return String.Format("{0}", (METHODS)msg);
        }

        /// <summary>Builds a trace item of the frame and sends it to the trace window 
        /// if the trace window exits</summary>
        /// <param name="Frame">The frame to build the trace item from</param>
        /// <remarks></remarks>
        protected void CreateTraceItem(IQFRAME Frame, M_IQMESSAGE Payload)
        {
            // Tracing is skipped entirely when no trace window is attached. Sending does not
            // depend on it.
            if (_TraceForm == null)
            {
                return;
            }
            TELTANEX.VALRIBEX.Networking.IQTrace.IQTraceMessageItem ti = new IQTrace.IQTraceMessageItem();

            ti._Dir = IQTrace.IQDirection.SEND;
            ti._sMessageName = MessageName(Frame.Header.Method);
            ti._nLength = Frame.Header.TotalPacketLength;
            ti._From = Frame.Header.Src;
            ti._To = Frame.Header.Dest;
            // The trace text starts with the header, and the payload text is appended below when a
            // payload exists.
            ti._sMessageData = "Header:\r\n" + Frame.Header.ToString() + "\r\n";
            ti._frameHeader = Frame.Header;
            // A copy of the header is turned into bytes for the raw-data view, so the trace item
            // keeps both the header object and its byte text.
            IQNetHeader header = new IQNetHeader(Frame.Header);
            ti._sFrameData = header.ToBytes() + "\r\n";
            if (Payload != null)
            {
                // SendFrame already called Twiddle and ToByteArray before this point. The trace
                // text and bytes are therefore taken from the payload after this second Twiddle
                // call, while Frame.Payload was serialised after the first.
                Payload.Twiddle();
                ti._sMessageData += "Payload:\r\n" + Payload.ToString() + "\r\n";
                ti._sFrameData += Payload.ToBytes();
            }
            _TraceForm.AddMessageItem(ti);
        }
        #endregion "Protected Utility Functions"

        #region "Protected Functions"

        /// <summary>Sends a message frame to the associated Network Server</summary>
        /// <param name="Frame">The frame to send</param>
        /// <returns>True if call succeed, False otherwise</returns>
        /// <remarks></remarks>
        protected bool SendFrame(IQFRAME Frame, M_IQMESSAGE Payload)
        {
            // The payload is prepared by Twiddle before ToByteArray serialises it into
            // Frame.Payload. With no payload, PayloadLen is set to zero so the header describes an
            // empty body.
            if (Payload != null)
            {
                Payload.Twiddle();
                Frame.Payload = Payload.ToByteArray();
            }
            else
            {
                Frame.Header.PayloadLen = 0;
            }

            // The hop count is set here for every outgoing frame, overriding whatever CreateFrame
            // left in the header.
            Frame.Header.HopCount = 5;
            // The trace entry is added before the length check, so a frame that then fails the
            // check still shows in the trace window.
            CreateTraceItem(Frame, Payload);
            // The header length plus the payload byte count must equal TotalPacketLength. For
            // example, a 20-byte header with a 12-byte payload needs TotalPacketLength 32, or the
            // exception below is thrown.
            UInt32 l = (UInt32)(Frame.Header.HeaderLen + (Frame.Payload == null ? 0 : Frame.Payload.Length));
            if (l != Frame.Header.TotalPacketLength)
            {
                // The frame is not sent on a mismatch. The exception reaches the caller along with
                // the header text.
                throw new Exception("Send: Frame.Header.Length != Header + Payload\r\n" + Frame.Header.ToString());
            }
            _GUIConnection.SendFrame(Frame);
            // The method returns true once the connection's SendFrame returns; there is no path
            // that returns false. Failure shows only as an exception.
            return true;
        }
        #endregion "Protected Functions"

        #region "Background Processing Functions"

        /// <summary>Starting point of background processing thread</summary>
        /// <remarks>This task blocks until a new messages is
        /// received by the Network Server</remarks>
        private void ProcessInbound()
        {
            //Block to retrieve available device information
            IQNetAddress dest = new IQNetAddress(Protocol.IQNETWORK_BROADCAST_NODE);
            // Each counter starts at five, and one send of each kind happens straight away,
            // leaving four of each for the loop.
            UInt32 numBroadCasts = 5;
            UInt32 numInfoBroadCasts = 5;
            // The information-flagged broadcast and the plain one are sent as a pair. These first
            // calls are outside the try block, so an exception here ends ProcessInbound.
            SendDisco(dest, MyAddress, Network.REQUESTED_KEEP_ALIVE_RATE, FLAGS.IQMSGFLAG_INFORMATION);
            numInfoBroadCasts--;

            SendDisco(dest, MyAddress, Network.REQUESTED_KEEP_ALIVE_RATE, 0);
            numBroadCasts--;

            // Both timers start from the moment of the first broadcasts.
            DateTime lastSendTime = DateTime.Now;
            DateTime lastDiscoTime = lastSendTime;

            while (!this._bQuitting)
            {
                try
                {
                    // Repeat broadcasts stop once both counters reach zero. Starting from four, a
                    // pair goes out after more than 2, 4, 6 and 8 seconds, and after that only
                    // dispatch and timeout checks run.
                    if (numInfoBroadCasts > 0 || numBroadCasts > 0)
                    {
                        // lastSendTime resets only after a pair is sent, so the gaps are at least
                        // two seconds and may be longer.
                        if (DateTime.Now > lastSendTime.AddSeconds(2))
                        {
                            if (numInfoBroadCasts > 0)
                            {
                                SendDisco(dest, MyAddress, Network.REQUESTED_KEEP_ALIVE_RATE, FLAGS.IQMSGFLAG_INFORMATION);
                                numInfoBroadCasts--;
                            }
                            if (numBroadCasts > 0)
                            {
                                SendDisco(dest, MyAddress, Network.REQUESTED_KEEP_ALIVE_RATE, 0);
                                numBroadCasts--;
                            }
                            lastSendTime = DateTime.Now;
                        }
                    }
                    // Inbound messages are dispatched on every pass, whether or not a broadcast
                    // was due.
                    DispatchInbound();
                    // The discovery timeout check runs at most once every ten seconds, timed from
                    // lastDiscoTime.
                    if (DateTime.Now > lastDiscoTime.AddSeconds(10))
                    {
                        DiscoTimeOutCheck();
                        lastDiscoTime = DateTime.Now;
                    }
                    
                    // A one-millisecond sleep keeps the loop from spinning flat out between
                    // passes.
                    Thread.Sleep(1);
                }
                catch(System.Exception e)
                {
                    // Any exception in one pass is logged and the loop goes on with the next pass.
                    // Only _bQuitting ends the loop.
                    TeltaNexLog.Log(MyNode, logType.Error, logCategory.Application, logPriority.Medium, DateTime.Now,
                        "Invalid Message", "System Architect received an error processing a HiQnet message.  Error details: " +
                        e.ToString());
                }
            }
        }
        private void DiscoTimeOutCheck()
        {
            DiscoTimeOutHandler DiscoTimeOutCheckHandler;
            // ag is null when no handler is subscribed, and then nothing is queued.
            if (ag == null) return;
            foreach (Delegate Instance in ag.GetInvocationList())
            {
                DiscoTimeOutCheckHandler = (DiscoTimeOutHandler)Instance;
                // Each subscribed handler is posted on its own through _Synchronizer.BeginInvoke,
                // with an argument array holding one null element. The result is not awaited, so
                // this loop does not wait for the handlers to run.
                _Synchronizer.BeginInvoke(DiscoTimeOutCheckHandler, new object[1]);
            }
        }

        /// <summary>
        /// The base version always returns false. A subclass can override it to return true for
        /// frames it handles itself.
        /// </summary>
        public virtual bool DeprecatedProcessExtendedMessages(IQFRAME Frame, IQTrace.IQTraceMessageItem ti)
        {
            return false;
        }

        #endregion "Background Processing Functions"
    }
}
