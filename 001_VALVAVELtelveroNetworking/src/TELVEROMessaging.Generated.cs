/*
 * Turns typed protocol requests and replies into fixed-layout message structs and sends them as
 * frames. Each public Send method copies its arguments into a new message, builds a trace record
 * only while NetworkTrace is on, and passes the message with its byte length to SendMessage.
 * SendMessage fills a FRAME with destination, source, length, delivery mode and the serialized
 * message bytes, logs the trace record if a trace form exists, and hands the frame to
 * _GUIConnection. The receive side declares one handler delegate signature per inbound message
 * type, plus a loop that polls DispatchInbound every millisecond.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using VALVAVEL.telvero.Networking;

namespace VALVAVEL.telvero.Networking
{
    public partial class telveroMessaging
    {
        #region Send Messages
        /// <summary>
        /// The payload carries its own source id in nSrc, separate from the frame's nSource; the
        /// two can differ, since nSourceID is written to the payload as given while nSource may
        /// later be replaced in SendMessage.
        /// </summary>
        public bool SendParamReply(byte nSourceID, byte nCfx, byte nCparam, Int16 nCval, byte nDestination, byte nSource, bool bGuaranteed)
        {
            // Every field the caller does not set keeps the value the message type's constructor
            // gives it.
            telveroMessages.M_ParamReply Message = new telveroMessages.M_ParamReply();
            Message.nSrc = nSourceID;
            Message.nCfx = nCfx;
            Message.nCparam = nCparam;
            Message.nCval = nCval;

            // Stays null when tracing is off, which is how SendMessage knows to skip trace
            // logging.
            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamReply.MessageName;
                // ToString runs only when tracing is on, so formatting cost is not paid on the
                // normal send path.
                ti._sMessageData = Message.ToString();
            }
            // The length is the marshaled size of the whole struct, cast to byte so that only its
            // low 8 bits are kept; a 300-byte layout would be sent with a length of 44. The result
            // is whatever SendMessage returns.
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Request counterpart of SendParamReplyInputType: it carries only the effect and parameter
        /// numbers that identify the value being asked about.
        /// </summary>
        public bool SendParamRequestInputType(byte nCfx, byte nCparam, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamRequestInputType Message = new telveroMessages.M_ParamRequestInputType();
            Message.nCfx = nCfx;
            Message.nCparam = nCparam;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamRequestInputType.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Adds nCtype to the same effect/parameter pair that SendParamRequestInputType sends, and
        /// sends the full struct size.
        /// </summary>
        public bool SendParamReplyInputType(byte nCfx, byte nCparam, byte nCtype, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamReplyInputType Message = new telveroMessages.M_ParamReplyInputType();
            Message.nCfx = nCfx;
            Message.nCparam = nCparam;
            Message.nCtype = nCtype;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamReplyInputType.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Sends only the effect and parameter numbers; the prompt text comes back in a reply built
        /// by SendParamReplyPromptString.
        /// </summary>
        public bool SendParamRequestPromptString(byte nCfx, byte nCparam, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamRequestPromptString Message = new telveroMessages.M_ParamRequestPromptString();
            Message.nCfx = nCfx;
            Message.nCparam = nCparam;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamRequestPromptString.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Unlike most senders here, the frame length follows the prompt's length rather than the
        /// full struct size, so a short prompt gives a short frame.
        /// </summary>
        public bool SendParamReplyPromptString(byte nCfx, byte nCparam, string sPrompt, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamReplyPromptString Message = new telveroMessages.M_ParamReplyPromptString();
            Message.nCfx = nCfx;
            Message.nCparam = nCparam;

            // ASCII encoding writes '?' for any character outside 7-bit ASCII and gives one byte
            // per character. CopyTo throws if the encoded text is longer than the Prompt array and
            // GetBytes throws on a null string, so the message is never sent in either case. Bytes
            // past the end of the text are not written here.
            System.Text.Encoding.ASCII.GetBytes(sPrompt).CopyTo(Message.Prompt, 0);
            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamReplyPromptString.MessageName;
                ti._sMessageData = Message.ToString();
            }
            // sPrompt.Length equals the encoded byte count because ASCII yields one byte per
            // character. The cast to byte keeps only the low 8 bits, so a 260-character prompt
            // would be passed to Size as 4.
            return this.SendMessage(nDestination, nSource, Message.Size((byte)sPrompt.Length), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// The only field is nCtype; the matching reply from SendParamReplyMaxSelect pairs it with
        /// an Int16 maximum value.
        /// </summary>
        public bool SendParamRequestMaxSelect(byte nCtype, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamRequestMaxSelect Message = new telveroMessages.M_ParamRequestMaxSelect();
            Message.nCtype = nCtype;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamRequestMaxSelect.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// nMaxValue is signed 16-bit, so maximums above 32767 cannot be sent.
        /// </summary>
        public bool SendParamReplyMaxSelect(byte nCtype, Int16 nMaxValue, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamReplyMaxSelect Message = new telveroMessages.M_ParamReplyMaxSelect();
            Message.nCtype = nCtype;
            Message.nMaxValue = nMaxValue;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamReplyMaxSelect.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Sends a key value together with a repeat count as one message rather than one message
        /// per press.
        /// </summary>
        public bool SendButtonDoPress(byte nKeyValue, byte nCount, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ButtonDoPress Message = new telveroMessages.M_ButtonDoPress();
            Message.nKeyValue = nKeyValue;
            Message.nCount = nCount;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ButtonDoPress.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Identifies the wanted string by a type byte and a signed 16-bit value, not by effect and
        /// parameter numbers.
        /// </summary>
        public bool SendParamTypeRequestString(byte nType, Int16 nValue, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamTypeRequestString Message = new telveroMessages.M_ParamTypeRequestString();
            Message.nType = nType;
            Message.nValue = nValue;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamTypeRequestString.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// The reply echoes nType and nValue so the receiver can match it to its request.
        /// </summary>
        public bool SendParamTypeReplyString(byte nType, Int16 nValue, string sString, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamTypeReplyString Message = new telveroMessages.M_ParamTypeReplyString();
            Message.nType = nType;
            Message.nValue = nValue;

            // Same encoding and overflow behaviour as the prompt copy above, but the frame length
            // below is the full struct size, so every unused byte of the String field is sent as
            // well.
            System.Text.Encoding.ASCII.GetBytes(sString).CopyTo(Message.String, 0);
            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamTypeReplyString.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Request side of SendParamReplyString, addressed by effect and parameter numbers.
        /// </summary>
        public bool SendParamRequestString(byte nCfx, byte nCparam, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamRequestString Message = new telveroMessages.M_ParamRequestString();
            Message.nCfx = nCfx;
            Message.nCparam = nCparam;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamRequestString.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Sends the full struct regardless of string length; a longer string than the String field
        /// holds throws in CopyTo before anything is sent.
        /// </summary>
        public bool SendParamReplyString(byte nCfx, byte nCparam, string sString, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamReplyString Message = new telveroMessages.M_ParamReplyString();
            Message.nCfx = nCfx;
            Message.nCparam = nCparam;

            // A null sString throws here, so no frame is sent.
            System.Text.Encoding.ASCII.GetBytes(sString).CopyTo(Message.String, 0);
            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ParamReplyString.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// nDrawProgScreen is passed through unchanged; this code gives no meaning to its values.
        /// </summary>
        public bool SendUIDoAttach(byte nDrawProgScreen, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_UIDoAttach Message = new telveroMessages.M_UIDoAttach();
            Message.nDrawProgScreen = nDrawProgScreen;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_UIDoAttach.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Carries no payload fields; the message type alone conveys the request, and its size is
        /// whatever the empty struct marshals to.
        /// </summary>
        public bool SendUIDoRelease(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_UIDoRelease Message = new telveroMessages.M_UIDoRelease();

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_UIDoRelease.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// nBundleSize sets only the frame length; the copy below always copies the whole Bundle
        /// array, so a Bundle longer than nBundleSize still fills the field but only
        /// Size(nBundleSize) bytes go out.
        /// </summary>
        public bool SendUIDoBundle(Int16 nBundleType, byte nBundleSize, byte[] Bundle, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_UIDoBundle Message = new telveroMessages.M_UIDoBundle();
            Message.nBundleType = nBundleType;

            // Throws ArgumentNullException when Bundle is null and ArgumentException when Bundle
            // is longer than Message.Bundle, and nothing is sent in either case.
            Bundle.CopyTo(Message.Bundle, 0);

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_UIDoBundle.MessageName;
                ti._sMessageData = Message.ToString();
            }
            // The length comes from the message's own Size method given the caller's bundle size,
            // not from Bundle.Length.
            return this.SendMessage(nDestination, nSource, Message.Size(nBundleSize), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Request/reply/write mute messages come in two families here: MuteStatus and SystemMute,
        /// each with its own request, reply and write message type.
        /// </summary>
        public bool SendConfigRequestMuteStatus(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigRequestMuteStatus Message = new telveroMessages.M_ConfigRequestMuteStatus();

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ConfigRequestMuteStatus.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Reply to SendConfigRequestMuteStatus, carrying one status byte.
        /// </summary>
        public bool SendConfigReplyMuteStatus(byte nMuteStatus, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigReplyMuteStatus Message = new telveroMessages.M_ConfigReplyMuteStatus();
            Message.nMuteStatus = nMuteStatus;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ConfigReplyMuteStatus.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Write form of the system mute; the same single byte is carried by the reply built in
        /// SendConfigReplySystemMute.
        /// </summary>
        public bool SendConfigWriteSystemMute(byte nSystemMute, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigWriteSystemMute Message = new telveroMessages.M_ConfigWriteSystemMute();
            Message.nSystemMute = nSystemMute;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ConfigWriteSystemMute.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        public bool SendConfigReplySystemMute(byte nSystemMute, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigReplySystemMute Message = new telveroMessages.M_ConfigReplySystemMute();
            Message.nSystemMute = nSystemMute;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ConfigReplySystemMute.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Payload-free request; the receiving side answers with a ConfigReplySystemMute message.
        /// </summary>
        public bool SendConfigRequestSystemMute(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigRequestSystemMute Message = new telveroMessages.M_ConfigRequestSystemMute();

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ConfigRequestSystemMute.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Write form of the mute status, laid out like SendConfigReplyMuteStatus but sent as a
        /// different message type.
        /// </summary>
        public bool SendConfigWriteMuteStatus(byte nMuteStatus, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigWriteMuteStatus Message = new telveroMessages.M_ConfigWriteMuteStatus();
            Message.nMuteStatus = nMuteStatus;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ConfigWriteMuteStatus.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Empty request whose reply, built by SendUtilityReply, carries a variable amount of raw
        /// data.
        /// </summary>
        public bool SendUtilityRequest(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_UtilityRequest Message = new telveroMessages.M_UtilityRequest();

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_UtilityRequest.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Variable-length reply: the frame length grows with Data, so no fixed struct size is
        /// used.
        /// </summary>
        public bool SendUtilityReply(byte[] Data, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_UtilityReply Message = new telveroMessages.M_UtilityReply();

            // Throws on a null Data or on one longer than Message.Data, and nothing is sent in
            // either case.
            Data.CopyTo(Message.Data, 0);

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_UtilityReply.MessageName;
                ti._sMessageData = Message.ToString();
            }
            // Length is MinLength plus the data byte count, then cast to byte; with 10 data bytes
            // the frame is MinLength + 10 bytes long, and a total above 255 wraps to its low 8
            // bits.
            return this.SendMessage(nDestination, nSource, (byte)(telveroMessages.M_UtilityReply.MinLength + Data.Length), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Payload-free request; SendAflReply below is equally empty, so the two differ only in
        /// message type.
        /// </summary>
        public bool SendAflRequest(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_AflRequest Message = new telveroMessages.M_AflRequest();

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_AflRequest.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        public bool SendAflReply(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_AflReply Message = new telveroMessages.M_AflReply();

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_AflReply.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Asks about one filter of one effect; the reply from SendAfsReply echoes both numbers.
        /// </summary>
        public bool SendAfsRequest(byte nCfx, byte nFilter, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_AfsRequest Message = new telveroMessages.M_AfsRequest();
            Message.nCfx = nCfx;
            Message.nFilter = nFilter;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_AfsRequest.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// bin is unsigned 16-bit and P is a 32-bit float; the others are single bytes, and all six
        /// go into the struct unchanged.
        /// </summary>
        public bool SendAfsReply(byte nCfx, byte nFilter, UInt16 bin, byte nCutDepth, byte nWidth, float P, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_AfsReply Message = new telveroMessages.M_AfsReply();
            Message.nCfx = nCfx;
            Message.nFilter = nFilter;
            Message.bin = bin;
            Message.nCutDepth = nCutDepth;
            Message.nWidth = nWidth;
            Message.P = P;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_AfsReply.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Empty request; the answer is the single protocol byte sent by
        /// SendUtilityReply485FDProtocol.
        /// </summary>
        public bool SendUtilityRequest485FDProtocol(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_UtilityRequest485FDProtocol Message = new telveroMessages.M_UtilityRequest485FDProtocol();

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_UtilityRequest485FDProtocol.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// nProtocol485FD is copied through unchanged; this code gives no meaning to its values.
        /// </summary>
        public bool SendUtilityReply485FDProtocol(byte nProtocol485FD, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_UtilityReply485FDProtocol Message = new telveroMessages.M_UtilityReply485FDProtocol();
            Message.nProtocol485FD = nProtocol485FD;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_UtilityReply485FDProtocol.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Channel config messages also carry their size and addressing inside the payload, in
        /// addition to the frame header set by SendMessage.
        /// </summary>
        public bool SendChannelRequestConfig(byte nChannel, byte nFormat, byte nUiDisplay, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ChannelRequestConfig Message = new telveroMessages.M_ChannelRequestConfig();
            Message.nChannel = nChannel;
            Message.nFormat = nFormat;
            Message.nUiDisplay = nUiDisplay;
            // nSize is the struct size minus 2, so a 9-byte layout records 7; it is computed from
            // the marshaled layout, not from the arguments.
            Message.nSize = (byte)(Marshal.SizeOf(Message) - 2);
            // Copied before SendMessage can replace a source of 255, so in that case the payload
            // keeps 255 while the frame header gets this station's address.
            Message.nSrcID = nSource;
            Message.nDestID = nDestination;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ChannelRequestConfig.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }
        /// <summary>
        /// Same layout and field order as the request above, differing only in message type and
        /// trace name.
        /// </summary>
        public bool SendChannelReplyConfig(byte nChannel, byte nFormat, byte nUiDisplay, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ChannelReplyConfig Message = new telveroMessages.M_ChannelReplyConfig();
            Message.nChannel = nChannel;
            Message.nFormat = nFormat;
            Message.nUiDisplay = nUiDisplay;
            // Computed the same way as in SendChannelRequestConfig, so both messages report the
            // same nSize when their layouts match.
            Message.nSize = (byte)(Marshal.SizeOf(Message) - 2);
            Message.nSrcID = nSource;
            Message.nDestID = nDestination;

            Trace.TraceMessageItem ti = null;
            if (NetworkTrace)
            {
                ti = new Trace.TraceMessageItem();
                ti._sMessageName = telveroMessages.M_ChannelReplyConfig.MessageName;
                ti._sMessageData = Message.ToString();
            }
            return this.SendMessage(nDestination, nSource, (byte)Marshal.SizeOf(Message), bGuaranteed, Message, ti);
        }

        /// <summary>
        /// Single exit point for every sender above: it builds the frame, records the trace entry
        /// if any, and passes the frame to the GUI connection.
        /// </summary>
        private bool SendMessage(byte nDestination, byte nSource, byte nLength, bool bGuaranteed, object Message, Trace.TraceMessageItem ti)
        {
            // A source of 255 means "this station", so callers can pass 255 instead of knowing
            // _nThisStationAddress.
            if (nSource == 255)
            {
                nSource = _nThisStationAddress;
            }

            FRAME Frame = new FRAME();
            Frame.nDestination = nDestination;
            Frame.nSource = nSource;
            Frame.nLength = nLength;
            // The caller's flag picks the delivery mode; what each mode does happens inside the
            // connection.
            Frame.Delivery = bGuaranteed ? FRAME.DELIVER.GUARANTEED : FRAME.DELIVER.NOT_GUARANTEED;
            // Only nLength bytes of the message are taken, which is how the variable-length
            // senders trim unused trailing space from their structs.
            Frame.Data = telveroMessages.MessageHelpers.ToBytePtr(Message, nLength);

            // Tracing needs both a trace item, made only when NetworkTrace was on at build time,
            // and a trace form; if either is missing the send goes on without a log entry.
            if (ti != null && _TraceForm != null)
            {
                ti._Dir = Trace.Direction.SEND;
                ti._nTo = nDestination;
                // Records the resolved source, so a caller's 255 shows up as the real station
                // address in the trace.
                ti._nFrom = nSource;
                ti._nLength = nLength;
                ti._bGuaranteed = bGuaranteed;
                // Marked as dispatched and added to the form before SendFrame runs, so the entry
                // appears even if SendFrame then throws.
                ti._bDispatched = true;
                _TraceForm.AddMessageItem(ti);
            }

            // The method returns true after SendFrame returns; an exception from SendFrame
            // propagates to the sender instead.
            _GUIConnection.SendFrame(Frame);
            return true;
        }
        #endregion

        #region Receive Messages
        /// <summary>
        /// Loops forever with no exit condition, so a call never returns and it is only useful as
        /// the body of a thread of its own. Each pass calls DispatchInbound and then sleeps 1 ms so
        /// the loop does not spin a CPU core between messages.
        /// </summary>
        private void ProcessInbound()
        {
            while (true)
            {
                DispatchInbound();
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// One handler signature per inbound message type: the message's own fields first, then the
        /// frame's destination, source and delivery flag, in the same order the Send methods take
        /// them.
        /// </summary>
        public delegate void ReceiveAflReplyHandler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveAflRequestHandler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveAfsReplyHandler(byte nCfx, byte nFilter, UInt16 bin, byte nCutDepth, byte nWidth, float P, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveAfsRequestHandler(byte nCfx, byte nFilter, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveButtonDoPressHandler(byte nKeyValue, byte nCount, byte nDestination, byte nSource, bool bGuaranteed);
        /// <summary>
        /// The four ChannelData signatures are identical, taking the raw payload bytes with no
        /// decoding into fields.
        /// </summary>
        public delegate void ReceiveChannelData0Handler(byte[] Data, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveChannelData1Handler(byte[] Data, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveChannelData2Handler(byte[] Data, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveChannelData3Handler(byte[] Data, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveChannelReplyConfigHandler(byte nChannel, byte nFormat, byte nUiDisplay, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveChannelRequestConfigHandler(byte nChannel, byte nFormat, byte nUiDisplay, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigDoEndHandler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigDoStartHandler(byte nDestination, byte nSource, bool bGuaranteed);
        /// <summary>
        /// Name lists arrive as string arrays; the OutputNames form below adds a program number
        /// after the names.
        /// </summary>
        public delegate void ReceiveConfigReplyCurrentOutputNamesHandler(string[] sNames, byte nDestination, byte nSource, bool bGuaranteed);
        /// <summary>
        /// Levels is a raw byte array starting at nFirstCparam.
        /// </summary>
        public delegate void ReceiveConfigReplyCurrentPreEQ31Handler(byte nEQType, byte nCfx, byte nInChan, byte nFirstCparam, byte[] Levels, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigReplyFXDataHandler(byte nCfx, byte nFXNumber, byte nInputChannel, byte nOutputChannel, byte nInputFX, byte nOutputFX, byte nFXPosition, byte nNumberParams, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigReplyFXInOutHandler(byte nFXNum, byte nNumberInputFX, byte nNumberOutputFX, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigReplyFXNameHandler(byte nFXNum, string sName, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigReplyMuteStatusHandler(byte nMuteStatus, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigReplyNumberFXHandler(byte nNumberFX, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigReplyNumberParamsHandler(byte nFXNumber, byte nNumberParams, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigReplyOutputNamesHandler(string[] sNames, byte nProgramNum, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigReplySystemMuteHandler(byte nSystemMute, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestAllHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestCurrentOutputNamesHandler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestCurrentPreEQ31Handler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestFXDataHandler(byte nCfx, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestFXInOutHandler(byte nFXNum, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestFXNameHandler(byte nFXNum, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestMuteStatusHandler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestNumberFXHandler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestNumberParamsHandler(byte nFXNumber, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestOutputNamesHandler(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigRequestSystemMuteHandler(byte nDestination, byte nSource, bool bGuaranteed);
        /// <summary>
        /// Unlike the FXData reply, the write form also carries the parameter values as a signed
        /// 16-bit array after nNumberParams.
        /// </summary>
        public delegate void ReceiveConfigWriteFXDataHandler(byte nCfx, byte nFXNumber, byte nInputChannel, byte nOutputChannel, byte nInputFX, byte nOutputFX, byte nFXPosition, byte nNumberParams, Int16[] Parameters, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigWriteMuteStatusHandler(byte nMuteStatus, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigWriteNumberFXHandler(byte nNumberFX, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveConfigWriteSystemMuteHandler(byte nSystemMute, byte nDestination, byte nSource, bool bGuaranteed);
        /// <summary>
        /// DSP memory values are signed 32-bit words; the request form carries only the address and
        /// count, and the reply and write forms add the Values array.
        /// </summary>
        public delegate void ReceiveDebugReplyDSPMemoryHandler(byte nChip, byte nMemory, Int32 nAddress, byte nNumberValues, Int32[] Values, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveDebugRequestDSPMemoryHandler(byte nChip, byte nMemory, Int32 nAddress, byte nNumberValues, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveDebugWriteDSPMemoryHandler(byte nChip, byte nMemory, Int32 nAddress, byte nNumberValues, Int32[] Values, byte nDestination, byte nSource, bool bGuaranteed);
        /// <summary>
        /// The error signatures echo the type of the message that was rejected, so a handler can
        /// tell which send went wrong.
        /// </summary>
        public delegate void ReceiveErrorInvalidLengthHandler(Int16 nReceivedMessageType, byte nReceivedLength, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveErrorInvalidMessageHandler(Int16 nReceivedMessageType, byte nReceivedLength, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveErrorInvalidParameterHandler(Int16 nReceivedMessageType, Int16 nParameterCode, Int16 nOptional1, Int16 nOptional2, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveGuiIdentifyHandler(Int16 nVersionNumber, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveHotkeyReply1Handler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveHotkeyReply2Handler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveHotkeyRequestHandler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveNetworkDidConfigHandler(byte[] DeviceList, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveNetworkIdentifyHandler(Int16 nNetworkType, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveNetworkNowActiveHandler(byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveNetworkNowInactiveHandler(byte nDestination, byte nSource, bool bGuaranteed);
        /// <summary>
        /// The only signature here without a delivery flag; a ping handler gets just the
        /// destination and source.
        /// </summary>
        public delegate void ReceiveNetworkPingHandler(byte nDestination, byte nSource);
        public delegate void ReceiveParamReplyAllInFXHandler(byte nCfx, byte nNumberParams, Int16[] Parameters, byte nDestination, byte nSource, bool bGuaranteed);
        /// <summary>
        /// Mirrors SendParamReply: the payload's nSourceID is delivered apart from the frame's
        /// nSource.
        /// </summary>
        public delegate void ReceiveParamReplyHandler(byte nSourceID, byte nCfx, byte nCparam, Int16 nCval, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveParamReplyInputTypeHandler(byte nCfx, byte nCparam, byte nCtype, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveParamReplyMaxSelectHandler(byte nCtype, Int16 nMaxValue, byte nDestination, byte nSource, bool bGuaranteed);
        /// <summary>
        /// The prompt and string replies are delivered as .NET strings, whereas the senders take a
        /// string and write ASCII bytes into a fixed array.
        /// </summary>
        public delegate void ReceiveParamReplyPromptStringHandler(byte nCfx, byte nCparam, string sPrompt, byte nDestination, byte nSource, bool bGuaranteed);
        public delegate void ReceiveParamReplyStringHandler(byte nCfx, byte nCparam, string sString, byte nDestination, byte nSource, bool bGuaranteed);
        #endregion
    }
}
