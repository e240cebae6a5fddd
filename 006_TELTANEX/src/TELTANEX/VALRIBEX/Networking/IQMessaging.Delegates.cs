#undef _DEBUG

using System;
using System.Threading;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Permissions;
using IQExceptions;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// Base IQNet message handler. This implementation will generate requests and fill in the frame. 
	/// It will also handle receiving frames. It is up to the derived class implementation to actually decide
	/// what to do with the data in the received frames. There are two choices to handle receiving messages. The 
	/// only function where you have to change the flags in the frame is the events function to ADD the event flag.  You should
	/// not call the functions inside this implementation if you want to handle events. Instead call the corresponding
	/// function in the IQEvents[derived] class.
	//  Choice #1)  Derive from the IQMessaging class and override the methods that you are interested in.<br>
	//	   Example:   You want to override the function <pre>public void ReceiveSetAddress(byte[] , ushort , byte , uint , IQNetAddress , IQNetAddress , ushort );<br>
	//	   
	//	   
	//	   	   Method Description:
	//		   ushort ushort NodeAddress := Unique Node address
	//		   byte[] SerialNumber		 := Unique Serial Number
	//		   byte   NetworkID			 := Network ID - 1 = Standard Local Network ID
	//		   uint   MaxMsgSize		 := Max Message Size for this device.
	//		   IQNetAddress Dest
	//		   IQNetAddress Src
	//		   ushort Flags</pre>
	//	   when the class gets this frame, the function called is </pre>protected public void ReceiveSetAddress.</pre><br>
	//	   You want to handle this in your own handler.  To do so you need to :
	//	   <ul>
	//	   <li>ALERT: you must also call the SendFrame command yourself when you detect an unhandled message.  This include a SendGetConfigState() message.</li>
	//	   <li>override the method </pre>protected public void ReceiveSetAddress<pre></li>
	//	   <li> add the code to do what you want to do.</li>
	//	   <li> perform the other two requirements. (SEND Set Address Reply and Get Config State Message)</li>
	//	   </ul>
	//	   At this point, we are done. You should call the method SendSetAddressReply to send the "ACK" message.  
	/// <br>
	/// <br>Choice #2) Use the by passing all message methods as described in the Example Below.
	/// </br>
	/// <br>
	/// This is a simple delegate example.  In this example, we pass in a function where we override the Receive Message functions.
	/// </br>
	/// <code>
    /// using System;
    /// using IQNet;
    /// namespace BypassReceiveExample
    ///{
    ///    public class Class1
    ///    {
    ///
    ///       static IQTCP myCompl;
    ///
    ///        static void PassThroughMessages(IQNet.IQFRAME Frame)
    ///       {
    ///           int i = 3;
    ///           switch( Frame.Header.Method )
    ///           {
    ///           case (ushort)METHODS.Metname.ACK:
    ///               myCompl.BreakSend(Frame.Header.Src.node);
    ///               break;
    ///           case (ushort)METHODS.Metname.AddressUsed:
    ///               Frame.Header.Method = (ushort)METHODS.Metname.Goodbye;
    ///               myCompl.SendFrame( Frame , null );
    ///               myCompl.SendRequestAddress( new IQNet.IQNetAddress( Frame.Header.Src.node) , myCompl.Node );
    ///               break;
    ///           case (ushort)METHODS.Metname.Disco:
    ///               myCompl.SendErrorMessage( Frame , 0x1111 , "Some description" );
    ///               break;
    ///           case (ushort)METHODS.Metname.Goodbye:
    ///               myCompl.BreakSend( Frame.Header.Src.node );
    ///               myCompl.SendSetAddress(Frame.Header.Src.node, myCompl.myNetInfo.serial_number, myCompl.network_id, (uint) Configure.MaxSocketMsgSize, Frame.Header.Src);
    ///               break;
    ///           case (ushort)METHODS.Metname.RequestAddress:
    ///               Frame.Header.Method = (ushort)METHODS.Metname.Goodbye;
    ///               myCompl.SendFrame( Frame , null );
    ///               myCompl.SendRequestAddress( Frame.Header.Src , myCompl.Node );
    ///               break;
    ///           case (ushort)METHODS.Metname.SetAddress:
    ///               myCompl.BreakSend( Frame.Header.Src.node );
    ///               myCompl.SendFrame( Frame , null );
    ///               myCompl.SendGetConfigState(Frame.Header.Dest);
    ///               break;
    ///           default:
    ///               break;
    ///           }
    ///       }
    ///
    ///       [STAThread]
    ///       static void Main(string[] args)
    ///       {
    ///           IQTCP.IQMessageProtocol.ReceiveCustomMessage myMethod;
    ///           myMethod = new IQNet.IQTCP.IQMessageProtocol.ReceiveCustomMessage(PassThroughMessages);
    /// 
    ///           myCompl = new IQTCP(myMethod);
    ///           myCompl.BroadcastAndListenTo();
    ///
    ///           while( true )
    ///               Thread.Sleep(10);  // we will be operating off the receive thread.
    ///       }
    ///    }
    ///}
    /// </code></remarks>
    
    public partial class IQMessaging
	{
		/// <summary>
		/// This delegate/method is called when an attribute set command is received.  Attributes are one or more system information parameter such as screen text.
		/// </summary>
		public delegate void ReceiveSetAttributesHandler(ATTRIB_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This is called if this node wishes to receive messages that did not get handled elsewhere. The correct return is usually a 
		/// ACK (Acknowledge) or an  ERROR if a request does not have a correct method implemented to handle it.
		/// </summary>
		public delegate void HandleCustomMessageHandler(IQFRAME Frame, IQTrace.IQTraceMessageItem ti);
		/// <summary>
		/// Get or set the virtual device attribute command.
		/// </summary>
		public delegate void ReceiveGetAttributesHandler(ushort[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Virtual device attribute list names.
		/// </summary>
		public delegate void ReceiveGetAttributesInfoHandler(ATTRIB_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is used to create a virtual device.
		/// </summary>
		public delegate void ReceiveCreateVDHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags, byte VdAddr, ushort VdClassId, byte StoreAction, byte DataType, ushort StoreId);
		/// <summary>
		/// This method is called when the object nodes given object address needs to be set.
		/// </summary>
		public delegate void ReceiveSetSvListHandler(SV_LIST_DATA[] vds, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is sent to all system architect devices on the network.
		/// </summary>
		public delegate void ReceiveDiscoHandler(ushort Node, byte Cost, GUID_BLOCK_TYPE Guid, uint MaxMessageSize, byte gNetworkID, IQNetAddress Dest, IQNetAddress Src, ushort Flags, INetInfo netInfo);
		/// <summary>
		/// This method is called when a locate command is received.
		/// </summary>
		public delegate void ReceiveLocateHandler(ushort Time, GUID_BLOCK_TYPE Guid, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Get request for the SV list.
		/// </summary>
		public delegate void ReceiveGetSvListHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when the virtual device list is sent from NetCfg.
		/// </summary>
		public delegate void ReceiveGetSvListInfoHandler(SV_LIST_DATA[]vds, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is used to reset a device
		/// </summary>
		public delegate void ReceiveResetHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Get/read the virtual device list.
		/// </summary>
		public delegate void ReceiveGetVdListInfoHandler(string WorkgroupPath, VD_DATA[] vds, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Get/read the virtual device list.
		/// </summary>
		public delegate void ReceiveGetVdListHandler(string WorkgroupPath, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is used to describe a virtual device.
		/// </summary>
		public delegate void ReceiveDescribeVDHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when the virtual device list is sent from NetCfg.
		/// </summary>
		public delegate void ReceiveSetVdIoListHandler(ushort SourceNode, ROUTING_DATA_LIST_LIST[]VdList, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Get request for the virtual device IO list.
		/// </summary>
		public delegate void ReceiveGetVdIoListHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when the virtual device list is sent from NetCfg.
		/// </summary>
		public delegate void ReceiveGetVdIoListInfoHandler(ushort SourceNode, ROUTING_DATA_LIST_LIST[]VdList, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when the object IO list needs to be sent.  Object IO List is sent after the 
		/// virtual device list.
		/// </summary>
		public delegate void ReceiveSetObjIOListHandler(INPUT_ROUTING_DATA[] InputRoutingData, OUTPUT_ROUTING_DATA[] OutputRoutingData, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Get request for the object IO list.
		/// </summary>
		public delegate void ReceiveGetObjIOListHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Get response carrying the object IO list.
		/// </summary>
		public delegate void ReceiveGetObjIOListInfoHandler(INPUT_ROUTING_DATA[] InputRoutingData, OUTPUT_ROUTING_DATA[] OutputRoutingData, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when the address is change (due to address conflicts or the address is set by NetCfg).
		/// </summary>
		public delegate void ReceiveSetAddressHandler(byte[] SerialNumber, ushort NodeAddress, byte NetworkID, INetInfo NetInfo, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when the object list is set.
		/// </summary>
		public delegate void ReceiveSetObjectListHandler(OBJ_DATA[] Objs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
        /// <summary>
		/// Get request coresponding to ReceiveGetObjectListInfoHandler.  This is called when the Net Configurator
		/// wants to read back the object configuration that is currently stored.
		/// </summary>
		public delegate void ReceiveGetObjectListHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Get response the system configuration tool is sending back all of the object configuration.
		/// </summary>
		public delegate void ReceiveGetObjectListInfoHandler(OBJ_DATA[]Objs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when the address is discovered to be wrong (IrisNet believed the node was this address but
		/// it does seem it does not.
		/// </summary>
		public delegate void ReceiveRequestAddressHandler(ushort Address, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when an address is in use (generated by user inputting an address that a node already has.
		/// </summary>
		public delegate void ReceiveAddressUsedHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when IQNet wants the host to tell it to go away.
		/// </summary>
		public delegate void ReceiveGoodbyeHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This method is called when an ACK Command is received.
		/// </summary>
		public delegate void ReceiveACKHandler(IQNetHeader Header);
		/// <summary>
		/// Create the virtual device command.
		/// </summary>
		public delegate void ReceiveEndCreateVDHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags, byte VdAddr);
		/// <summary>
		/// Store a venue command.  Store this virtual device configuration in the file system.
		/// </summary>
		public delegate void ReceiveStoreVenueHandler(byte StoreAction, ushort StoreNumber, string WorkgroupPath, byte Scope, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Recall a venue command.  Recall the virtual device configuration from the file system.
		/// </summary>
		public delegate void ReceiveRecallVenueHandler(byte StoreAction, ushort StoreNumber, string WorkgroupPath, byte Scope, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Get venue table. Read back mapping from venue numbers to venue names.
		/// </summary>
		public delegate void ReceiveGetVenueTableHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// This is the response to IQGetVenueTableRequest().  
		/// Venue numbers and venue names are sent together in one list. 
		/// Venue numbers are written as 6-digit strings, including preceding zeroes. 
		/// This list does not contain venue IDs which have no venue names.
		/// NetCfg should display the recall venue type as a decimal number or string, as determined by type LocalRecallDataTypeIsString
		/// </summary>
		public delegate void ReceiveGetVenueTableInfoHandler(VenueMapping[] mappings, bool localRecallDataTypeIsString, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive a multi virtual device set command.
		/// </summary>
		public delegate void ReceiveMultiSvSetHandler(SV_DATA_VAL[]SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive a multi virtual device set percent command.
		/// </summary>
		public delegate void ReceiveMultiSvSetPercentHandler(SV_DATA_PERCENT[]SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive a multi virtual device get request.
		/// </summary>
		public delegate void ReceiveMultiSvGetHandler(ushort[]SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive a multi virtual device get percent request.
		/// </summary>
		public delegate void ReceiveMultiSvGetPercentHandler(ushort[]SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive a multi virtual device subscription on command.
		/// </summary>
		public delegate void ReceiveMultiSvSubscribeHandler(SUBSCRIBE_DATA[]List, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive a multi virtual device subscription off command.
		/// </summary>
		public delegate void ReceiveMultiSvUnsubscribeHandler(IQNetAddress Address, ushort[]SubscriptionList, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive a ramping headroom update command.
		/// </summary>
		public delegate void ReceiveMultiSvBumpHandler(SV_DATA_VAL[]SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive update command.
		/// </summary>
		public delegate void ReceiveMultiSvBumpPercentHandler(SV_DATA_PERCENT[]SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive set virtual device attributes command.
		/// </summary>
		public delegate void ReceiveMultiSvSetAttributesHandler(MULTI_ATTRIB_LIST_INFO[]Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive get virual device attributes command.
		/// </summary>
		public delegate void ReceiveMultiSvGetAttributesHandler(MULTI_ATTRIB_LIST_DATA[]Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive attributes from a multi get virtual device attributes command..
		/// </summary>
		public delegate void ReceiveMultiSvGetAttributesInfoHandler(MULTI_ATTRIB_LIST_INFO[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive values from multi virtual device get request.
		/// </summary>
		public delegate void ReceiveMultiSvGetInfoHandler(SV_DATA_VAL[] SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Receive values from multi virtual device get percent request.
		/// </summary>
		public delegate void ReceiveMultiSvGetPercentInfoHandler(SV_DATA_PERCENT[] SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Support for system configuration tool.  Virtual device configuration data.
		/// </summary>
		public delegate void ReceiveGetNetworkInfoHandler(GUID_BLOCK_TYPE Guid, System.Collections.ArrayList NetworkInfoData, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Support for system configuration tool.  Virtual device configuration data.
		/// </summary>
		public delegate void ReceiveGetNetworkInfoRequestHandler(GUID_BLOCK_TYPE Guid, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Subscription on command.  System architect will need tell the virtual device
		/// to subscribe to it.
		/// </summary>
		public delegate void ReceiveSvSubscribeAllHandler(IQNetAddress Address, byte Type, ushort Rate, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Subscription off command.  System architect will need tell the virtual device
		/// to remove it's subscription to it.
		/// </summary>
		public delegate void ReceiveSvUnsubscribeAllHandler(IQNetAddress Address, byte Type, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		/// <summary>
		/// Discovery timeout.  This method is called when all of the disco responses have been 
		/// received.
		/// </summary>
		public delegate void DiscoTimeOutHandler(System.EventArgs e);
		/// <summary>
		/// Receive a multi virtual device get value string request.
		/// </summary>
		public delegate void ReceiveMultiSvGetValueStringHandler(ushort[] SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		public delegate void ReceiveMultiSvGetValueStringInfoHandler(SV_DATA_STRING[]SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		public delegate void ReceiveMultiSvSubscribeStringHandler(IQNetAddress Address, ushort[] SubscriptionList, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		public delegate void ReceiveMultiSvSubscribePercentHandler(IQNetAddress Address, ushort[] SubscriptionList, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
		public delegate void ReceiveMultiObjectSvSetHandler(OBJ_SV_LIST[] SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
        public delegate void ReceiveSubscribeEventLogHandler(ushort MaxMessageSize, uint InterestMask, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
        public delegate void ReceiveUnsubscribeEventLogHandler(uint InterestMask, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
        public delegate void ReceiveRequestEventLogHandler(IQNetAddress Dest, IQNetAddress Src, ushort Flags);
        public delegate void ReceiveRequestEventLogInfoHandler(EventLogData[] Entries, IQNetAddress Dest, IQNetAddress Src, ushort Flags);
        public delegate void ReceiveEventLogSubscriptionDataHandler(EventLogData[] Events, IQNetAddress Dest, IQNetAddress Src, ushort Flags);

		protected void SendErrorMessage(IQFRAME Frame, ushort ErrorCode, string ErrorString, bool swapSrcDst)
		{
			IQNetAddress tmp;
			IQFRAME msg = new IQFRAME(Frame);

            if (swapSrcDst)
            {
                tmp = (IQNetAddress)msg.Header.Src;
			    msg.Header.Src = msg.Header.Dest;
			    msg.Header.Dest = tmp;
            }
			msg.Header.Flags |= FLAGS.IQMSGFLAG_ERROR;
			msg.Header.ErrorCode = ErrorCode;
			msg.Header.ErrorString = ErrorString;
			SendFrame(msg, null);

			TeltaNexLog.Log( msg.Header.Dest.node, logType.Error, logCategory.All, logPriority.High, System.DateTime.Now, "Sending Error Message",
				"System Architect had an error while communication with a device.  Error details:  " + 
					"Header=" + Frame.Header.ToString() +
					"    Code=" + ErrorCode +
					"    Description=" + ErrorString);
		}

		
        
		static private string seqNumLock = "";
		static ushort count = 0;

		protected void UndispatchedMessage(IQFRAME Frame)
		{
			if( ( Frame.Header.Flags & FLAGS.IQMSGFLAG_REQACK ) != 0x0000 )
			{
				IQFRAME pFrame = CreateFrame( (METHODS)Frame.Header.Method, new IQNetAddress(Frame.Header.Src), new IQNetAddress(Frame.Header.Dest), Frame.Header.Flags );
				pFrame.Header.Flags |= FLAGS.IQMSGFLAG_ACK;
				pFrame.Header.Flags &= (ushort)~FLAGS.IQMSGFLAG_REQACK;
				this.SendFrame( pFrame, null );
			}
		}

		public GUID_BLOCK_TYPE FindGuidForNode( ushort nodeAddress )
		{
			Network net = Network.GlobalNetwork;
			return net.GetGuidForNode( nodeAddress );
		}

		/// <summary>
		/// Test for REQACK flag set.
		/// </summary>
		/// <param name="flag">2 byte flag</param>
		/// <returns>True if set, false if not.</returns>
		protected bool IsREQACK( ushort flag )
		{
			return !( ( flag & FLAGS.IQMSGFLAG_REQACK ) == 0 );
		}

		/// <summary>
		/// Test for ACK flag set.
		/// </summary>
		/// <param name="flag">2 byte flag</param>
		/// <returns>True if set, false if not.</returns>
		protected bool IsACK( ushort flag )
		{
			return !( ( flag & FLAGS.IQMSGFLAG_ACK ) == 0 );
		}

		/// <summary>
		/// Test for INFO flag set.
		/// </summary>
		/// <param name="flag">2 byte flag</param>
		/// <returns>True if set, false if not.</returns>
		protected bool IsINFO( ushort flag )
		{
			return !( ( flag & FLAGS.IQMSGFLAG_INFORMATION ) == 0 );
		}

		/// <summary>
		/// Test for ERROR flag set.
		/// </summary>
		/// <param name="flag">2 byte flag</param>
		/// <returns>True if set, false if not.</returns>
		protected bool IsERROR( ushort flag )
		{
			return !( ( flag & FLAGS.IQMSGFLAG_ERROR ) == 0 );
		}

		/// <summary>
		/// Test for EVENT flag set
		/// </summary>
		/// <param name="flag">2 byte flag</param>
		/// <returns>True if set, false if not.</returns>
		protected bool IsEVENT( ushort flag )
		{
			return !( ( flag & FLAGS.IQMSGFLAG_EVENT ) == 0 );
		}

		/// <summary>
		/// Test for GUARANTEED flag set
		/// </summary>
		/// <param name="flag">2 byte flag</param>
		/// <returns>True if set, false if not.</returns>
		protected bool IsGUARANTEED( ushort flag )
		{
			return !( ( flag & FLAGS.IQMSGFLAG_GUARANTEED ) == 0 );
		}
		
		/// <summary>
		/// Add the request ack flag to an IQ message frame.
		/// </summary>
		/// <param name="flag">Flag byte value of iqframe header.</param>
		/// <returns>New value of flag byte.</returns>
		protected ushort AddREQACK( ushort flag )
		{
			return flag |= FLAGS.IQMSGFLAG_REQACK;
		}

		/// <summary>
		/// Add the ack flag to an IQ message frame.
		/// </summary>
		/// <param name="flag">Flag byte value of iqframe header.</param>
		/// <returns>New value of flag byte.</returns>
		protected ushort AddACK( ushort flag )
		{
			return flag |= FLAGS.IQMSGFLAG_ACK;
		}

		/// <summary>
		/// Add the information flag to an IQ message frame.
		/// </summary>
		/// <param name="flag">Flag byte value of iqframe header.</param>
		/// <returns>New value of flag byte.</returns>
		protected ushort AddINFO( ushort flag )
		{
			return flag |= FLAGS.IQMSGFLAG_INFORMATION;
		}

		/// <summary>
		/// Add the error flag to an IQ message frame.
		/// </summary>
		/// <param name="flag">Flag byte value of iqframe header.</param>
		/// <returns>New value of flag byte.</returns>
		protected ushort AddERROR( ushort flag )
		{
			return flag |= FLAGS.IQMSGFLAG_ERROR;
		}

		/// <summary>
		/// Add the event flag to an IQ message frame.
		/// </summary>
		/// <param name="flag">Flag byte value of iqframe header.</param>
		/// <returns>New value of flag byte.</returns>
		protected ushort AddEVENT( ushort flag )
		{
			return flag |= FLAGS.IQMSGFLAG_EVENT;
		}

		/// <summary>
		/// Add the guaranteed flag
		/// </summary>
		/// <param name="flag">2 byte flag</param>
		/// <returns></returns>
		protected ushort AddGUARANTEED( ushort flag )
		{
			return flag |= FLAGS.IQMSGFLAG_GUARANTEED;
		}
	}
}
