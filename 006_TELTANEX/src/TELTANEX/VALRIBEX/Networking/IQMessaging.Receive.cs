/*
 * Turns frames pulled from the GUI connection into events raised on the synchronizer form's
 * thread. DispatchInbound drains the connection and logs each frame to the trace window when one
 * is open. It then passes each frame through a chain: Dispatch for the known methods,
 * DeprecatedProcessExtendedMessages, the OnReceiveCustomHandler event, and finally
 * UndispatchedMessage. Dispatch decodes payloads through Read<T> by method and information flag.
 * Raise posts each subscriber with BeginInvoke and reports whether there was one.
 */
using System;

// IQMessaging.Receive.cs - this partial is the receive side: frames from the GUI connection become events

namespace TELTANEX.VALRIBEX.Networking
{
	public partial class IQMessaging
	{
		private DiscoTimeOutHandler ag { get { return DiscoTimeOut; } }

		/// <summary>
		/// Takes each frame the GUI connection has received and raises its event on the synchronizer's thread.
		/// A frame no subscribed event takes goes to DeprecatedProcessExtendedMessages, then to
		/// OnReceiveCustomHandler, else to UndispatchedMessage.
		/// </summary>
		private void DispatchInbound()
		{
			IQFRAME Frame;
			// Loops until ReceiveFrame returns null.
			while ((Frame = (IQFRAME)_GUIConnection.ReceiveFrame()) != null)
			{
				// The trace item is built for every frame, even with no window open, because it is
				// also passed to the deprecated and custom handlers below.
				IQTrace.IQTraceMessageItem ti = new IQTrace.IQTraceMessageItem();
				ti._Dir = IQTrace.IQDirection.RECEIVE;
				ti._sMessageName = MessageName(Frame.Header.Method);
				ti._nLength = Frame.Header.TotalPacketLength;
				ti._From = Frame.Header.Src;
				ti._To = Frame.Header.Dest;
				ti._frameHeader = Frame.Header;
				ti._sMessageData = "Header:\r\n" + Frame.Header.ToString() + "\r\n";
				// Payload bytes go through BitConverter with dashes replaced, so 0x01, 0xAB gives
				// "01 AB" with no trailing space. A null payload leaves an empty string after the
				// line break.
				ti._sFrameData = Frame.Header.ToBytes() + "\r\n" + (Frame.Payload == null ? "" : BitConverter.ToString(Frame.Payload).Replace('-', ' '));
				// Reading _TraceForm once into a local keeps the null check and the call on the
				// same object if the window is closed elsewhere in between.
				IQTrace trace = _TraceForm;
				if (trace != null)
				{
					trace.AddMessageItem(ti);
				}

				// Each stage is tried only when the one before returned false, so a frame reaches
				// UndispatchedMessage only when none of the three took it.
				if (!Dispatch(Frame) && !DeprecatedProcessExtendedMessages(Frame, ti) && !Raise(OnReceiveCustomHandler, Frame, ti))
				{
					UndispatchedMessage(Frame);
				}
			}
		}

		/// <summary>Raises the event of the frame's method and flags; false when it has no subscriber.</summary>
		private bool Dispatch(IQFRAME Frame)
		{
			IQNetAddress d = Frame.Header.Dest, s = Frame.Header.Src;
			ushort f = Frame.Header.Flags;
			bool info = IsINFO(f);

			// ACK is tested first, so an ACK frame raises ReceiveACK with only its header and is
			// never decoded by method. If ReceiveACK has no subscriber, it falls through to the
			// later stages.
			if (IsACK(f)) return Raise(ReceiveACK, Frame.Header);
			// Error frames are not decoded here; returning false hands them to the later stages in
			// DispatchInbound.
			if (IsERROR(f)) return false;

			switch ((METHODS)Frame.Header.Method)
			{
				case METHODS.DISCO:
				case METHODS.SETPROXY:
				{
					M_IQDATA_DISCO m = Read<M_IQDATA_DISCO>(Frame);
					// The network info is read from the payload starting right after the fixed
					// DISCO fields, at the offset SizeOf gives. Its type is chosen by the decoded
					// NetworkID.
					int c = m.SizeOf();
					INetInfo ni = M_IQPAYLOAD.GetNetInfo(Frame.Payload, m.NetworkID, ref c);
					// SETPROXY always goes to ReceiveSetProxy. For DISCO, a zero keep-alive period
					// selects the fail-safe pair and the information flag the Info member. So an
					// information DISCO with KeepAlivePeriod 0 raises ReceiveDiscoInfoFailSafe.
					ReceiveDiscoHandler h = Frame.Header.Method == (ushort)METHODS.SETPROXY ? ReceiveSetProxy
						: m.KeepAlivePeriod == 0 ? (info ? ReceiveDiscoInfoFailSafe : ReceiveDiscoFailSafe)
						: (info ? ReceiveDiscoInfo : ReceiveDisco);
					return Raise(h, m.Node, m.Cost, m.Guid, m.MaxMessageSize, m.NetworkID, d, s, f, ni);
				}
				case METHODS.GET_NETWORK_INFO:
				{
					// Requests carry only a GUID; the information reply also carries the interface
					// list.
					if (!info) return Raise(ReceiveGetNetworkInfoRequest, Read<M_IQDATA_GETNETWORKINFO>(Frame).Guid, d, s, f);
					M_IQINFO_GETNETWORKINFO m = Read<M_IQINFO_GETNETWORKINFO>(Frame);
					return Raise(ReceiveGetNetworkInfo, m.Guid, m.networkInfoInterfaces, d, s, f);
				}
				case METHODS.REQUEST_ADDRESS: return Raise(ReceiveRequestAddress, Read<M_IQDATA_REQUESTADDRESS>(Frame).Address, d, s, f);
				case METHODS.ADDRESS_USED: return Raise(ReceiveAddressUsed, d, s, f);
				case METHODS.SET_ADDRESS:
				{
					M_IQDATA_SETADDRESS m = Read<M_IQDATA_SETADDRESS>(Frame);
					return Raise(ReceiveSetAddress, m.SerialNumber, m.Node, m.NetworkID, m.NetInfo, d, s, f);
				}
				// The goodbye payload is not decoded; subscribers get only addresses and flags.
				case METHODS.GOODBYE: return Raise(ReceiveGoodbye, d, s, f);

				case METHODS.MULTI_SV_SET: return Raise(ReceiveMultiSvSet, Read<M_IQDATA_MULTISVSET>(Frame).SvList, d, s, f);
				case METHODS.MULTI_OBJECT_SV_SET: return Raise(ReceiveMultiObjectSvSet, Read<M_IQDATA_MULTIOBJECTSVSET>(Frame).ObjSvList, d, s, f);
				case METHODS.MULTI_SV_SET_PERCENT: return Raise(ReceiveMultiSvSetPercent, Read<M_IQDATA_MULTISVSETPERCENT>(Frame).SvList, d, s, f);
				case METHODS.MULTI_SV_GET:
					return info ? Raise(ReceiveMultiSvGetInfo, Read<M_IQINFO_MULTISVGET>(Frame).SvList, d, s, f)
						: Raise(ReceiveMultiSvGet, Read<M_IQDATA_MULTISVGET>(Frame).SvList, d, s, f);
				case METHODS.MULTI_SV_GET_PERCENT:
					return info ? Raise(ReceiveMultiSvGetPercentInfo, Read<M_IQINFO_MULTISVGETPERCENT>(Frame).SvList, d, s, f)
						: Raise(ReceiveMultiSvGetPercent, Read<M_IQDATA_MULTISVGETPERCENT>(Frame).SvList, d, s, f);
				// Requests use the percent-get payload type, matching what
				// SendMultiSvGetValueString sends.
				case METHODS.MULTI_SV_GET_VALUE_STRING:
					return info ? Raise(ReceiveMultiSvGetValueStringInfo, Read<M_IQINFO_MULTISVGETVALUESTRING>(Frame).SvList, d, s, f)
						: Raise(ReceiveMultiSvGetValueString, Read<M_IQDATA_MULTISVGETPERCENT>(Frame).SvList, d, s, f);
				case METHODS.MULTI_SV_BUMP: return Raise(ReceiveMultiSvBump, Read<M_IQDATA_MULTISVBUMP>(Frame).SvList, d, s, f);
				case METHODS.MULTI_SV_BUMP_PERCENT: return Raise(ReceiveMultiSvBumpPercent, Read<M_IQDATA_MULTISVBUMPPERCENT>(Frame).SvList, d, s, f);
				case METHODS.MULTI_SV_GET_ATTRIBUTES:
					return info ? Raise(ReceiveMultiSvGetAttributesInfo, Read<M_IQINFO_MULTISVGETATTRIBUTES>(Frame).Attributes, d, s, f)
						: Raise(ReceiveMultiSvGetAttributes, Read<M_IQDATA_MULTISVGETATTRIBUTES>(Frame).Attributes, d, s, f);
				case METHODS.MULTI_SV_SET_ATTRIBUTES: return Raise(ReceiveMultiSvSetAttributes, Read<M_IQDATA_MULTISVSETATTRIBUTES>(Frame).Attributes, d, s, f);
				case METHODS.GET_ATTRIBUTES:
					return info ? Raise(ReceiveGetAttributesInfo, Read<M_IQINFO_GETATTRIBUTES>(Frame).Attributes, d, s, f)
						: Raise(ReceiveGetAttributes, Read<M_IQDATA_GETATTRIBUTES>(Frame).AIDs, d, s, f);
				case METHODS.SET_ATTRIBUTES: return Raise(ReceiveSetAttributes, Read<M_IQDATA_SETATTRIBUTES>(Frame).Attributes, d, s, f);

				case METHODS.SV_SUBSCRIBE: return Raise(ReceiveMultiSvSubscribe, Read<M_IQDATA_MULTISVSUBSCRIBE>(Frame).SubList, d, s, f);
				case METHODS.SV_SUBSCRIBE_STRING:
				case METHODS.IQMSG_MULTISVSUBSCRIBEPERCENT:
				case METHODS.IQMSG_MULTISVUNSUBSCRIBE:
				{
					// These three methods share one payload layout. The inner switch picks the
					// event, and its default can only be IQMSG_MULTISVUNSUBSCRIBE, because the
					// outer cases admit no other method.
					M_IQDATA_MULTISVSUBSCRIBESTRING m = Read<M_IQDATA_MULTISVSUBSCRIBESTRING>(Frame);
					switch ((METHODS)Frame.Header.Method)
					{
						case METHODS.SV_SUBSCRIBE_STRING: return Raise(ReceiveMultiSvSubscribeString, m.Address, m.SubscriptionList, d, s, f);
						case METHODS.IQMSG_MULTISVSUBSCRIBEPERCENT: return Raise(ReceiveMultiSvSubscribePercent, m.Address, m.SubscriptionList, d, s, f);
						default: return Raise(ReceiveMultiSvUnsubscribe, m.Address, m.SubscriptionList, d, s, f);
					}
				}
				case METHODS.IQMSG_SVSUBSCRIBEALL:
				{
					M_IQDATA_SVSUBSCRIBEALL m = Read<M_IQDATA_SVSUBSCRIBEALL>(Frame);
					return Raise(ReceiveSvSubscribeAll, m.SubscriberAddress, m.SubscriberType, m.Rate, d, s, f);
				}
				case METHODS.IQMSG_SVUNSUBSCRIBEALL:
				{
					M_IQDATA_SVUNSUBSCRIBEALL m = Read<M_IQDATA_SVUNSUBSCRIBEALL>(Frame);
					return Raise(ReceiveSvUnsubscribeAll, m.SubscriberAddress, m.SubscriberType, d, s, f);
				}
				case METHODS.IQMSG_SUBSCRIBEEVENTLOG:
				{
					M_IQDATA_SUBSCRIBEEVENTLOG m = Read<M_IQDATA_SUBSCRIBEEVENTLOG>(Frame);
					return Raise(ReceiveSubscribeEventLog, m.MaxMessageSize, m.InterestMask, d, s, f);
				}
				case METHODS.IQMSG_UNSUBSCRIBEEVENTLOG: return Raise(ReceiveUnsubscribeEventLog, Read<M_IQDATA_UNSUBSCRIBEEVENTLOG>(Frame).InterestMask, d, s, f);
				case METHODS.IQMSG_EVENTLOGSUBSCRIPTIONDATA: return Raise(ReceiveEventLogSubscriptionData, Read<M_IQDATA_EVENTLOGSUBSCRIPTIONDATA>(Frame).Events, d, s, f);
				case METHODS.IQMSG_REQUESTEVENTLOG:
					// The information form reuses the subscription-data payload for its event
					// list; no payload is decoded for the request.
					return info ? Raise(ReceiveRequestEventLogInfo, Read<M_IQDATA_EVENTLOGSUBSCRIPTIONDATA>(Frame).Events, d, s, f)
						: Raise(ReceiveRequestEventLog, d, s, f);

				case METHODS.IQMSG_CREATEVD:
				{
					M_IQDATA_CREATEVD m = Read<M_IQDATA_CREATEVD>(Frame);
					return Raise(ReceiveCreateVD, d, s, f, m.VdAddr, m.VdClassId, m.StoreAction, m.DataType, m.StoreId);
				}
				case METHODS.IQMSG_ENDCREATEVD: return Raise(ReceiveEndCreateVD, d, s, f, Read<M_IQDATA_ENDCREATEVD>(Frame).VdAddr);
				case METHODS.IQMSG_DESCRIBEVD: return Raise(ReceiveDescribeVD, d, s, f);
				case METHODS.IQMSG_GETVDLIST:
				{
					if (!info) return Raise(ReceiveGetVdList, Read<M_IQDATA_GETVDLIST>(Frame).WorkgroupPath, d, s, f);
					M_IQINFO_GETVDLIST m = Read<M_IQINFO_GETVDLIST>(Frame);
					return Raise(ReceiveGetVdListInfo, m.WorkgroupPath, m.VdList, d, s, f);
				}
				case METHODS.IQMSG_SETSVLIST: return Raise(ReceiveSetSvList, Read<M_IQDATA_SETSVLIST>(Frame).SvList, d, s, f);
				case METHODS.IQMSG_GETSVLIST:
					return info ? Raise(ReceiveGetSvListInfo, Read<M_IQINFO_GETSVLIST>(Frame).SvList, d, s, f) : Raise(ReceiveGetSvList, d, s, f);
				case METHODS.IQMSG_SETOBJECTLIST: return Raise(ReceiveSetObjectList, Read<M_IQDATA_SETOBJECTLIST>(Frame).ObjList, d, s, f);
				case METHODS.IQMSG_GETOBJECTLIST:
					return info ? Raise(ReceiveGetObjectListInfo, Read<M_IQINFO_GETOBJECTLIST>(Frame).ObjList, d, s, f) : Raise(ReceiveGetObjectList, d, s, f);
				case METHODS.IQMSG_GETVDIOLIST:
				case METHODS.IQMSG_SETVDIOLIST:
				{
					// Only a GET without the information flag is a bare request. A SET, with or
					// without the flag, and a GET information reply decode the same list payload.
					// The cast to Delegate gives the conditional one type, since the two events
					// have different delegate types.
					if (!info && Frame.Header.Method == (ushort)METHODS.IQMSG_GETVDIOLIST) return Raise(ReceiveGetVdIoList, d, s, f);
					M_IQINFO_GETVDIOLIST m = Read<M_IQINFO_GETVDIOLIST>(Frame);
					return Raise(Frame.Header.Method == (ushort)METHODS.IQMSG_SETVDIOLIST ? (Delegate)ReceiveSetVdIoList : ReceiveGetVdIoListInfo, m.SourceNode, m.VdList, d, s, f);
				}
				case METHODS.IQMSG_GETOBJIOLIST:
				case METHODS.IQMSG_SETOBJIOLIST:
				{
					if (!info && Frame.Header.Method == (ushort)METHODS.IQMSG_GETOBJIOLIST) return Raise(ReceiveGetObjIOList, d, s, f);
					M_IQINFO_GETOBJIOLIST m = Read<M_IQINFO_GETOBJIOLIST>(Frame);
					return Raise(Frame.Header.Method == (ushort)METHODS.IQMSG_SETOBJIOLIST ? (Delegate)ReceiveSetObjIOList : ReceiveGetObjIOListInfo, m._inputRoutingData, m._outputRoutingData, d, s, f);
				}

				case METHODS.IQMSG_STORE:
				case METHODS.IQMSG_RECALL:
				{
					M_IQDATA_STORE m = Read<M_IQDATA_STORE>(Frame);
					return Raise(Frame.Header.Method == (ushort)METHODS.IQMSG_STORE ? (Delegate)ReceiveStoreVenue : ReceiveRecallVenue, m.action, m.storeNumber, m.WorkgroupPath, m.Scope, d, s, f);
				}
				case METHODS.IQMSG_GETVENUETABLE:
				{
					// The information reply is decoded with the SETVENUETABLE payload type.
					if (!info) return Raise(ReceiveGetVenueTable, d, s, f);
					M_IQDATA_SETVENUETABLE m = Read<M_IQDATA_SETVENUETABLE>(Frame);
					return Raise(ReceiveGetVenueTableInfo, m.Mappings, m.LocalRecallDataTypeIsString, d, s, f);
				}
				case METHODS.IQMSG_LOCATE:
				{
					M_IQDATA_LOCATE m = Read<M_IQDATA_LOCATE>(Frame);
					return Raise(ReceiveLocate, m.time, m.Guid, d, s, f);
				}
				case METHODS.IQMSG_RESET: return Raise(ReceiveReset, d, s, f);
			}
			// Reached for any method not listed above.
			return false;
		}

		private static T Read<T>(IQFRAME Frame) where T : M_IQMESSAGE, new()
		{
			// Every payload this switch decodes goes through here: a fresh instance is filled from
			// the whole payload, then Twiddle runs on it before it is returned.
			T m = new T();
			m.FromByteArray(Frame.Payload);
			m.Twiddle();
			return m;
		}

		/// <summary>Invokes each subscriber of the event on the synchronizer's thread; false when there is none.</summary>
		private bool Raise(Delegate handler, params object[] args)
		{
			// No subscriber means false, which lets DispatchInbound try its next stage.
			if (handler == null)
			{
				return false;
			}
			// Each subscriber is posted separately with BeginInvoke, so this returns without
			// waiting. True means only that something was subscribed, not that a handler ran or
			// succeeded. All posts share the same args array.
			foreach (Delegate Instance in handler.GetInvocationList())
			{
				_Synchronizer.BeginInvoke(Instance, args);
			}
			return true;
		}
	}
}
