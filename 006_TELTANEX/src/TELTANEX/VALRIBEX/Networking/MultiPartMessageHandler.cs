using System;
using System.Collections.Generic;
using TELTANEX.VALRIBEX.AccessControl;

namespace TELTANEX.VALRIBEX.Networking
{
    /// <summary>
    /// Maintains state necessary for sending and receiving multipart messages
    /// </summary>
    public class MultiPartMessageHandler
    {
        /// <summary>
        /// Delegate to be supplied for sending messages
        /// </summary>
        public delegate Boolean MessagePutDelegate(IQFRAME Frame, ConnectionItem ci);

        #region Attributes
        MessagePutDelegate mpd;
        System.Collections.Hashtable nodeHash;
        #endregion
        
        #region Constructor
        /// <summary>
        /// Constructor - pass it a function to be called to send the messages
        /// </summary>
        /// <param name="mpdIn"></param>
        public MultiPartMessageHandler(MessagePutDelegate mpdIn)
        {
            mpd = mpdIn;
            nodeHash = new System.Collections.Hashtable();
        }
        #endregion
        
        #region Receiving
        /// <summary>
        /// Handle processing and sending acks for received multipart messages
        /// </summary>
        /// <param name="Frame"></param>
        /// <returns></returns>
        public Boolean HandleMessage(IQFRAME Frame, ConnectionItem ci)
        {
            Boolean returnResult = true;

            // Check to see if it is multipart
            if ((Frame.Header.Flags & FLAGS.IQMSGFLAG_MULTIPART) != 0)
            {
                // Ignore multipart acks since we won't be sending them
                if (((Frame.Header.Flags & FLAGS.IQMSGFLAG_ACK) == 0) &&
                    ((Frame.Header.Flags & FLAGS.IQMSGFLAG_ERROR) == 0))
                {

                    // First make sure we have state for the "pair" (src/dest)
                    NodeInstance ni = (NodeInstance)nodeHash[Frame.Header.Src.node];
                    if (ni != null && Frame.Header.SequenceNum == Frame.Header.MultiStartSeq)
                    {
                        // A new multipart message from this node replaces any unfinished one
                        nodeHash.Remove(Frame.Header.Src.node);
                        ni = null;
                    }
                    if (ni == null)
                    {
                        // If this starts starts mid-message, drop the frame so eventually a new node will 
                        // get created when the original gets resent
                        if (Frame.Header.SequenceNum == Frame.Header.MultiStartSeq)
                        {
                            ni = new NodeInstance(Frame.Header);
                            nodeHash.Add(Frame.Header.Src.node, ni);
                        }
                        else
                        {
                            throw new NetworkException(NetworkException.CODES.PHY_UNSUPPORTED);
                        }
                    }
                    ni.addDataToMessage(Frame);

                    // if there are no bytes remaining, process the data
                    if (ni.bytesRemaing == 0)
                    {
                        IQFRAME OriginalFrame = new IQFRAME();
                        OriginalFrame.Header = ni.firstHeader;
                        OriginalFrame.Header.Flags &= ~(FLAGS.IQMSGFLAG_MULTIPART);
                        OriginalFrame.Payload = ni.mpmData;

                        nodeHash.Remove(Frame.Header.Src.node);
                        returnResult = mpd(OriginalFrame, ci);
                    }
                }
                if ((Frame.Header.Flags & FLAGS.IQMSGFLAG_REQACK) != 0)
                {
                    // need to send an ack...
                    IQFRAME ackFrame = new IQFRAME();
                    ackFrame.Header = new IQNetHeader(Frame.Header);
                    ackFrame.Payload = null;
                    ackFrame.Header.Flags |= FLAGS.IQMSGFLAG_ACK;
                    ackFrame.Header.Flags &= ~(FLAGS.IQMSGFLAG_REQACK);
                    returnResult = mpd(ackFrame, ci);
                }
            }
            else
            {
                throw new NetworkException(NetworkException.CODES.PHY_UNSUPPORTED);
            }
            return returnResult;
        }
        #endregion

        #region Sending
        public Boolean SendMultipartMessage(Network net, IQFRAME Frame, ConnectionItem sendingCi)
        {
            IQFRAME NewFrame = new IQFRAME();
            NewFrame.Header = new IQNetHeader(Frame.Header);

            // Calculate the max payload size we can send
            // what is the max NET payload for the Dest?
            // Max message size minus the header size (which is the same on all messages)
            int MaxPayloadSize = (int)(net.GetNodeMaxPayload(Frame.Header.Dest.node));
            
            // Set up the header for a multipart message
            NewFrame.Header.Flags |= FLAGS.IQMSGFLAG_MULTIPART;
            NewFrame.Header.MultiBytesRemaining = (UInt32)(Frame.Payload.Length);
            NewFrame.Header.MultiStartSeq = NewFrame.Header.SequenceNum;
            MaxPayloadSize -= NewFrame.Header.HeaderLen;
            
            Boolean SendMsgResult;

            // Start sending chunks of the data
            for (int i = 0; i < Frame.Payload.Length; i += MaxPayloadSize)
            {
                int BytesToCopy = Math.Min(MaxPayloadSize, Frame.Payload.Length - i);

                // Copy data
                NewFrame.Payload = new byte[BytesToCopy];
                Buffer.BlockCopy(Frame.Payload, i, NewFrame.Payload, 0, BytesToCopy);

                // Send it, then increment the seq number
                SendMsgResult = mpd(NewFrame, sendingCi);
                NewFrame = new IQFRAME(NewFrame);
                NewFrame.Header.SequenceNum = IQMessaging.GetSequenceNum();
                
                // Update number of bytes remaining so the reader knows when to stop
                NewFrame.Header.MultiBytesRemaining -= (UInt32)BytesToCopy;

                // if the mpd call returns false, need to stop send, probably comm error...
                if (SendMsgResult == false)
                {
                    throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
                }
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Class to manage instance state of a single node
    /// </summary>
    public class NodeInstance
    {
        public IQNetHeader firstHeader;
        public byte[] mpmData;
        private int msgOffset;
        private long msgLength;

        #region Constructor
        /// <summary>
        /// Constructor is passed the header of the first frame received.
        /// </summary>
        /// <param name="firstHeaderIn"></param>
        public NodeInstance(IQNetHeader firstHeaderIn)
        {
            firstHeader = new IQNetHeader(firstHeaderIn);
            msgLength = (long)firstHeader.MultiBytesRemaining;
            if (msgLength > int.MaxValue)
            {
                throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
            }
            mpmData = new byte[0];
            msgOffset = 0;
        }

        #endregion
        #region Properties
        /// <summary>
        /// Readonly attribute returns the number of bytes remaining before the message is complete
        /// </summary>
        public int bytesRemaing
        {
            get {
                return (int)(msgLength - msgOffset);
            }
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Add the data portion of a message frame to the multipart message and increment internal pointer
        /// </summary>
        /// <param name="frame"></param>
        public void addDataToMessage(IQFRAME frame)
        {
            if ((msgLength - msgOffset) >= frame.Payload.Length)
            {
                int needed = msgOffset + frame.Payload.Length;
                if (needed > mpmData.Length)
                {
                    long grown = Math.Min(Math.Max((long)mpmData.Length * 2, needed), msgLength);
                    Array.Resize(ref mpmData, (int)grown);
                }
                Buffer.BlockCopy(frame.Payload, 0, mpmData, msgOffset, frame.Payload.Length);
                msgOffset += frame.Payload.Length;
            }
            else
            {
                throw new NetworkException(NetworkException.CODES.PHY_IO_ERROR);
            }
        }
        #endregion
    }
}
