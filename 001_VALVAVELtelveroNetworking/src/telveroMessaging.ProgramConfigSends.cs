/*
 * Builds and sends the program, configuration and parameter messages, one method per message type,
 * each taking payload fields, two addresses and bGuaranteed. Each method fills a new
 * telveroMessages struct. Only while NetworkTrace is on does it create a Trace.TraceMessageItem
 * holding the message name and the struct's ToString text; otherwise it passes null. It returns
 * the bool from SendMessage, which receives the addresses, a payload length, the flag, the struct
 * and the trace item. Fixed-size messages take their length from Marshal.SizeOf. Messages with a
 * variable part use the struct's Size method with a count.
 */
using System;
using System.Collections.Generic;

namespace VALVAVEL.telvero.Networking
{
    public partial class telveroMessaging
    {
        //
        // Messages
        //

        //
        // Buffer Management and Downloading/System Management Messages
        //

        public bool SendProgramDoLoad(byte nDestination, byte nSource, bool bGuaranteed)
        {
            // No fields are set on M_ProgramDoLoad, so the message carries only what its struct
            // holds after construction.
            telveroMessages.M_ProgramDoLoad Message = new telveroMessages.M_ProgramDoLoad();

            // TraceItem stays null unless tracing is on, and SendMessage then receives null. As a
            // result, no trace text is built while the trace is off.
            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramDoLoad.MessageName;
                // ToString runs after all fields are filled and before sending, so the trace shows
                // the message exactly as sent. It is skipped entirely while tracing is off.
                TraceItem._sMessageData = Message.ToString();
            }

            // Marshal.SizeOf gives the unmanaged size of the struct, and the cast to byte keeps
            // only its low eight bits. A 20-byte struct gives 20, but a 300-byte one would give
            // 44, so every fixed-size message must stay at or below 255 bytes.
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);

        }

        public bool SendProgramDidLoad(byte nProgramNumber, byte nFXChecksum, byte nParameterChecksum,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramDidLoad Message = new telveroMessages.M_ProgramDidLoad();

            // The three bytes are copied as given, with no check, and nParameterChecksum goes into
            // the field named nParamChecksum.
            Message.nProgramNumber = nProgramNumber;
            Message.nFXChecksum = nFXChecksum;
            Message.nParamChecksum = nParameterChecksum;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramDidLoad.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendProgramRequest(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramRequest Message = new telveroMessages.M_ProgramRequest();

            // Only the program number is set. The bool returned is SendMessage's result for this
            // request, not data from the device.
            Message.nProgramNumber = nProgramNumber;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramRequest.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendProgramReplyUploadHeader(byte nProgramNumber, short nProgramDumpVersion,
            byte nNumberBlocks, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramReplyUploadHeader Message =
                new telveroMessages.M_ProgramReplyUploadHeader();

            // nProgramDumpVersion lands in nProgramDumpVer. SendProgramDoStartDownload sets the
            // same three fields in the same order, so a header reply and a download start carry
            // matching data.
            Message.nProgramNumber = nProgramNumber;
            Message.nProgramDumpVer = nProgramDumpVersion;
            Message.nNumberBlocks = nNumberBlocks;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramReplyUploadHeader.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);

        }

        public bool SendProgramReplyBulkData(byte nProgramNumber, byte nBlockNumber,
            byte nBlockSize, short nBlockOffset, byte[] Data,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramReplyBulkData Message = new telveroMessages.M_ProgramReplyBulkData();

            // nBlockSize is not written into any field. It only sets the length passed to
            // SendMessage below.
            Message.nProgramNumber = nProgramNumber;
            Message.nBlockNumber = nBlockNumber;
            Message.nBlockOffset = nBlockOffset;
            // CopyTo writes from index 0 of Message.Data and throws ArgumentException when Data is
            // longer than Message.Data. A shorter Data leaves the rest of the buffer untouched,
            // and a null Data throws before anything is sent.
            Data.CopyTo(Message.Data, 0);

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramReplyBulkData.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            // The length comes from Message.Size(nBlockSize) rather than the full struct size, so
            // it follows the block size the caller states. Data.Length is never consulted.
            return SendMessage(nDestination, nSource, Message.Size(nBlockSize), bGuaranteed, Message, TraceItem);

        }

        public bool SendProgramDoStartDownload(byte nProgramNumber, short nProgramDumpVersion,
            byte nNumberBlocks, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramDoStartDownload Message = new telveroMessages.M_ProgramDoStartDownload();

            // Starts a download with the same three values the upload header reply carries:
            // program number, dump version and block count.
            Message.nProgramNumber = nProgramNumber;
            Message.nProgramDumpVer = nProgramDumpVersion;
            Message.nNumberBlocks = nNumberBlocks;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramDoStartDownload.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendProgramWriteBulkData(byte nProgramNumber, byte nBlockNumber, 
            byte nBlockSize, short nBlockOffset, byte[] Data,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            // Follows the same steps as SendProgramReplyBulkData; only the struct type and trace
            // name differ. A change to one bulk method should be matched in the other.
            telveroMessages.M_ProgramWriteBulkData Message = new telveroMessages.M_ProgramWriteBulkData();

            Message.nProgramNumber = nProgramNumber;
            Message.nBlockNumber = nBlockNumber;
            Message.nBlockOffset = nBlockOffset;
            // The same CopyTo rule applies here: Data must not be null and must fit Message.Data,
            // starting at index 0.
            Data.CopyTo(Message.Data, 0);

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramWriteBulkData.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            // The length again follows nBlockSize through Message.Size, so a caller that passes a
            // block size larger than the copied data still gets that larger length.
            return SendMessage(nDestination, nSource, Message.Size(nBlockSize),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendProgramDoEndDownload(byte nProgramNumber,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramDoEndDownload Message = new telveroMessages.M_ProgramDoEndDownload();

            // The end-of-download command and the Did reply below both carry only the program
            // number and differ only in struct type and trace name.
            Message.nProgramNumber = nProgramNumber;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramDoEndDownload.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);

        }

        public bool SendProgramDidEndDownload(byte nProgramNumber,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramDidEndDownload Message = new telveroMessages.M_ProgramDidEndDownload();

            Message.nProgramNumber = nProgramNumber;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramDidEndDownload.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendProgramRequestFormat(byte nProgramNumber,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramRequestFormat Message = new telveroMessages.M_ProgramRequestFormat();

            // The format request names one program. SendProgramReplyFormat below carries the
            // layout values for it.
            Message.nProgramNumber = nProgramNumber;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramRequestFormat.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);

        }

        public bool SendProgramReplyFormat(byte nProgramNumber, short nProgramDumpVersion, short nNameBase,
            short nPreEQModeBase, short nDynamicsModeBase, short nXoverModeBase, short nFXTableBase,
            byte nFXTableIndexSize, byte nFXTableEntrySize, 
            short nCoefChangeBase, byte nCoefTableIndexSize, byte nCoefTableEntrySize, short nParameterTableBase, byte nParameterTableIndexSize, 
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramReplyFormat Message = new telveroMessages.M_ProgramReplyFormat();

            // Fourteen values are copied one to one. Three parameter names differ from their
            // fields: nProgramDumpVersion becomes nProgramDumpVer, nParameterTableBase becomes
            // nParamTableBase, and nParameterTableIndexSize becomes nParamTableIndexSize.
            Message.nProgramNumber = nProgramNumber;
            Message.nProgramDumpVer = nProgramDumpVersion;
            Message.nNameBase = nNameBase;
            Message.nPreEQModeBase = nPreEQModeBase;
            Message.nDynamicsModeBase = nDynamicsModeBase;
            Message.nXoverModeBase = nXoverModeBase;
            Message.nFXTableBase = nFXTableBase;
            Message.nFXTableIndexSize = nFXTableIndexSize;
            Message.nFXTableEntrySize = nFXTableEntrySize;
            Message.nCoefChangeBase = nCoefChangeBase;
            Message.nCoefTableIndexSize = nCoefTableIndexSize;
            Message.nCoefTableEntrySize = nCoefTableEntrySize;
            Message.nParamTableBase = nParameterTableBase;
            Message.nParamTableIndexSize = nParameterTableIndexSize;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramReplyFormat.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            // Shorts and bytes are mixed in this struct, and Marshal.SizeOf includes any padding
            // the struct's layout adds. The length sent can therefore exceed the sum of the field
            // sizes.
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);

        }

        public bool SendProgramRequestGlobalData(byte nDestination, byte nSource, bool bGuaranteed)
        {
            // The global data request has no payload fields, like SendProgramDoLoad.
            telveroMessages.M_ProgramRequestGlobalData Message = new telveroMessages.M_ProgramRequestGlobalData();

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramRequestGlobalData.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);

        }

        public bool SendProgramReplyGlobalData(short nNumberUserPrograms, short nNumberFactoryPrograms,
            short nProgramDumpVersion, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramReplyGlobalData Message = new telveroMessages.M_ProgramReplyGlobalData();

            // The user and factory program counts are shorts, so the type limits each to at most
            // 32767.
            Message.nNumUserPrograms = nNumberUserPrograms;
            Message.nNumFactoryPrograms = nNumberFactoryPrograms;
            Message.nProgramDumpVer = nProgramDumpVersion;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ProgramReplyGlobalData.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);

        }

        //
        // Configuration Messages
        //

        public bool SendConfigRequestAll(byte nProgramNumber,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigRequestAll Message = new telveroMessages.M_ConfigRequestAll();

            // This request names a program, while SendConfigDoStart and SendConfigDoEnd below
            // carry no payload fields at all.
            Message.nProgramNumber = nProgramNumber;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigRequestAll.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigDoStart(byte nDestination, byte nSource, bool bGuaranteed)
        {
            // SendConfigDoStart and SendConfigDoEnd differ only in the struct type and trace name
            // they use.
            telveroMessages.M_ConfigDoStart Message = new telveroMessages.M_ConfigDoStart();

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigDoStart.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigDoEnd(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigDoEnd Message = new telveroMessages.M_ConfigDoEnd();

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigDoEnd.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigWriteFXData(byte nCfx, byte nFXNumber, byte nInputChannel,
            byte nOutputChannel, byte nInputFX, byte nOutputFX, byte nFXPosition,
            byte nNumberParams, short[] Parameters, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigWriteFXData Message = new telveroMessages.M_ConfigWriteFXData();

            // Seven single-byte fields are copied as given. The parameter values follow in the
            // loop below.
            Message.nCfx = nCfx;
            Message.nFXNumber = nFXNumber;
            Message.nInputChannel = nInputChannel;
            Message.nOutputChannel = nOutputChannel;
            Message.nInputFX = nInputFX;
            Message.nOutputFX = nOutputFX;
            Message.nFXPosition = nFXPosition;

            int i;
            // The loop copies Parameters[0] to Parameters[nNumberParams - 1] into the same slots;
            // with nNumberParams 3 that is indices 0, 1 and 2. It throws IndexOutOfRangeException
            // if either array is shorter than nNumberParams, and with 0 it copies nothing.
            for (i = 0; i < nNumberParams; i++)
            {
                Message.Parameters[i] = Parameters[i];
            }

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigWriteFXData.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            // The length is Message.Size(nNumberParams), so the count controls both how many
            // values are copied and how much is sent. The count itself is not written into a field
            // of this message.
            return SendMessage(nDestination, nSource, Message.Size(nNumberParams), bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigRequestFXData(byte nCfx, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigRequestFXData Message = new telveroMessages.M_ConfigRequestFXData();

            Message.nCfx = nCfx;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigRequestFXData.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigReplyFXData(byte nCfx, byte nFXNumber, byte nInputChannel,
            byte nOutputChannel, byte nInputFX, byte nOutputFX, byte nFXPosition, byte nNumberParams,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigReplyFXData Message = new telveroMessages.M_ConfigReplyFXData();

            Message.nCfx = nCfx;
            Message.nFXNumber = nFXNumber;
            Message.nInputChannel = nInputChannel;
            Message.nOutputChannel = nOutputChannel;
            Message.nInputFX = nInputFX;
            Message.nOutputFX = nOutputFX;
            Message.nFXPosition = nFXPosition;
            // Unlike the write form, the reply stores the count in nNumParams, carries no
            // parameter values and sends the full struct size.
            Message.nNumParams = nNumberParams;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigReplyFXData.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigWriteNumberFX(byte nNumberFX, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigWriteNumberFX Message = new telveroMessages.M_ConfigWriteNumberFX();

            // The write and reply forms of the FX count each set the single field nNumberFX and
            // differ only in struct type.
            Message.nNumberFX = nNumberFX;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigWriteNumberFX.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);

        }

        public bool SendConfigRequestNumberFX(byte nDestination, byte nSource, bool bGuaranteed)
        {
            // The FX count request has no fields; the count comes back as a separate message.
            telveroMessages.M_ConfigRequestNumberFX Message = new telveroMessages.M_ConfigRequestNumberFX();

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigRequestNumberFX.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigReplyNumberFX(byte nNumberFX, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigReplyNumberFX Message = new telveroMessages.M_ConfigReplyNumberFX();

            Message.nNumberFX = nNumberFX;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigReplyNumberFX.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigRequestFXName(byte nFXNum, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigRequestFXName Message = new telveroMessages.M_ConfigRequestFXName();

            // The FX name request carries only nFXNum, the same field the name reply below sets.
            Message.nFXNum = nFXNum;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigRequestFXName.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigReplyFXName(byte nFXNum, string sName, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigReplyFXName Message = new telveroMessages.M_ConfigReplyFXName();

            Message.nFXNum = nFXNum;
            // ASCII encoding turns each character outside ASCII into '?'. CopyTo throws when the
            // encoded name is longer than Message.Name, and a null sName throws before anything is
            // sent.
            System.Text.Encoding.ASCII.GetBytes(sName).CopyTo(Message.Name, 0);

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigReplyFXName.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            // The character count equals the byte count because ASCII gives one byte per
            // character, so a name of "Chorus" gives Size(6). The cast to byte wraps lengths above
            // 255.
            return SendMessage(nDestination, nSource, Message.Size((byte)sName.Length),
                bGuaranteed, Message, TraceItem);

        }

        public bool SendConfigRequestFXInOut(byte nFXNum, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigRequestFXInOut Message = new telveroMessages.M_ConfigRequestFXInOut();

            Message.nFXNum = nFXNum;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigRequestFXInOut.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigReplyFXInOut(byte nFXNum, byte nNumberInputFX, byte nNumberOutputFX,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigReplyFXInOut Message = new telveroMessages.M_ConfigReplyFXInOut();

            // The FX number and the two counts are copied as given, with no check against each
            // other.
            Message.nFXNum = nFXNum;
            Message.nNumberInputFX = nNumberInputFX;
            Message.nNumberOutputFX = nNumberOutputFX;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigReplyFXInOut.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigRequestCurrentPreEQ31(byte nDestination, byte nSource, bool bGuaranteed)
        {
            // The current pre-EQ request has no payload fields.
            telveroMessages.M_ConfigRequestCurrentPreEQ31 Message = 
                new telveroMessages.M_ConfigRequestCurrentPreEQ31();

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigRequestCurrentPreEQ31.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigReplyCurrentPreEQ31(byte nEQType, byte nCfx, byte nInChan,
            byte nFirstCparam, byte[] Levels, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigReplyCurrentPreEQ31 Message =
                new telveroMessages.M_ConfigReplyCurrentPreEQ31();

            // The four header bytes are set first, then the level bytes follow.
            Message.nEQType = nEQType;
            Message.nCfx = nCfx;
            Message.nInChan = nInChan;
            Message.nFirstCparam = nFirstCparam;
            // Levels is copied whole from index 0, and CopyTo throws if it is longer than
            // Message.Levels. The length sent is the full struct size regardless of how many
            // levels are given.
            Levels.CopyTo(Message.Levels, 0);

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigReplyCurrentPreEQ31.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigRequestNumberParams(byte nFXNumber, 
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigRequestNumberParams Message 
                = new telveroMessages.M_ConfigRequestNumberParams();

            // Asks for the parameter count of one FX. SendConfigReplyNumberParams below answers
            // with nFXNumber and nNumberParams.
            Message.nFXNumber = nFXNumber;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigRequestNumberParams.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigReplyNumberParams(byte nFXNumber, byte nNumberParams,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ConfigReplyNumberParams Message
                = new telveroMessages.M_ConfigReplyNumberParams();

            Message.nFXNumber = nFXNumber;
            Message.nNumberParams = nNumberParams;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ConfigReplyNumberParams.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigRequestOutputNames(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed)
        {
          telveroMessages.M_ConfigRequestOutputNames Message = new telveroMessages.M_ConfigRequestOutputNames();
            // nProgramNumber is stored in the field nProgramNum.
            Message.nProgramNum = nProgramNumber;

          Trace.TraceMessageItem TraceItem = null;
          if (NetworkTrace)
          {
            TraceItem = new Trace.TraceMessageItem();
            TraceItem._sMessageName = telveroMessages.M_ConfigRequestOutputNames.MessageName;
            TraceItem._sMessageData = Message.ToString();
          }

          return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
            bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigReplyOutputNames(string[] sNames, byte nProgramNum, byte nDestination, byte nSource, bool bGuaranteed)
        {
          // Exactly six names are required. Any other count returns false without building or
          // sending anything, so a false from here does not come from SendMessage.
          if (sNames.Length != 6)
            return false;

          telveroMessages.M_ConfigReplyOutputNames Message = new telveroMessages.M_ConfigReplyOutputNames();
          Message.nProgramNum = nProgramNum;

          // Each name gets an 11-byte slot starting at i * 11, so name 2 fills Names[22] onward.
          // Characters past the eleventh are dropped, and a shorter name leaves the rest of its
          // slot as it was.
          for (byte i = 0; i < 6; i++)
          {
            // A null entry in sNames throws NullReferenceException here, after the count check has
            // passed.
            int nLength = sNames[i].Length;
            char[] chars = new char[nLength];
            sNames[i].ToCharArray().CopyTo(chars, 0);
            // (byte)chars[j] keeps only the low eight bits of each UTF-16 character, so a
            // character above 255 turns into an unrelated byte.
            for (byte j = 0; j < (nLength > 11 ? 11 : nLength); j++)
              Message.Names[i * 11 + j] = (byte)chars[j];
          }

          Trace.TraceMessageItem TraceItem = null;
          if (NetworkTrace)
          {
            TraceItem = new Trace.TraceMessageItem();
            TraceItem._sMessageName = telveroMessages.M_ConfigReplyOutputNames.MessageName;
            TraceItem._sMessageData = Message.ToString();
          }

          // The whole struct is sent whatever the name lengths, so all six slots go out, filled or
          // not.
          return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                        bGuaranteed, Message, TraceItem);

        }

        public bool SendConfigRequestCurrentOutputNames(byte nDestination, byte nSource, bool bGuaranteed)
        {
          // The current output names request has no fields, unlike SendConfigRequestOutputNames,
          // which names a program.
          telveroMessages.M_ConfigRequestCurrentOutputNames Message = new telveroMessages.M_ConfigRequestCurrentOutputNames();

          Trace.TraceMessageItem TraceItem = null;
          if (NetworkTrace)
          {
            TraceItem = new Trace.TraceMessageItem();
            TraceItem._sMessageName = telveroMessages.M_ConfigRequestCurrentOutputNames.MessageName;
            TraceItem._sMessageData = Message.ToString();
          }

          return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
            bGuaranteed, Message, TraceItem);
        }

        public bool SendConfigReplyCurrentOutputNames(string[] sNames, byte nDestination, byte nSource, bool bGuaranteed)
        {
          if (sNames.Length != 6)
            return false;

          telveroMessages.M_ConfigReplyCurrentOutputNames Message = new telveroMessages.M_ConfigReplyCurrentOutputNames();

          // Uses the same six-slot, 11-character packing and byte truncation as
          // SendConfigReplyOutputNames, but without a program number field.
          for (byte i = 0; i < 6; i++)
          {
            int nLength = sNames[i].Length;
            char[] chars = new char[nLength];
            sNames[i].ToCharArray().CopyTo(chars, 0);

            for (byte j = 0; j < (nLength > 11 ? 11 : nLength); j++)
              Message.Names[i * 11 + j] = (byte)chars[j];
          }

          Trace.TraceMessageItem TraceItem = null;
          if (NetworkTrace)
          {
            TraceItem = new Trace.TraceMessageItem();
            TraceItem._sMessageName = telveroMessages.M_ConfigReplyCurrentOutputNames.MessageName;
            TraceItem._sMessageData = Message.ToString();
          }

          return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                        bGuaranteed, Message, TraceItem);
        }

        //
        // Parameter Messages
        //

        public bool SendParamRequestAll(byte nDestination, byte nSource, bool bGuaranteed)
        {
            // The request for all parameters has no payload fields.
            telveroMessages.M_ParamRequestAll Message = new telveroMessages.M_ParamRequestAll();

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ParamRequestAll.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendParamWriteAllInFX(byte nCfx, byte nNumberParams,
            short[] Parameters, byte nDestination, byte nSource, bool bGuaranteed)
        {

            telveroMessages.M_ParamWriteAllInFX Message = new telveroMessages.M_ParamWriteAllInFX();

            Message.nCfx = nCfx;
            // Parameters is copied whole, not limited to nNumberParams, and CopyTo throws if it is
            // longer than Message.Parameters.
            Parameters.CopyTo(Message.Parameters, 0);

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ParamWriteAllInFX.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            // nNumberParams is used only for Message.Size, not for the copy above, so the count
            // and the copied array can disagree.
            return SendMessage(nDestination, nSource, Message.Size(nNumberParams), bGuaranteed, Message, TraceItem);

        }

        public bool SendParamRequestAllInFX(byte nCfx, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamRequestAllInFX Message = new telveroMessages.M_ParamRequestAllInFX();

            // Only nCfx is set; the values come back in a SendParamReplyAllInFX-style message.
            Message.nCfx = nCfx;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ParamRequestAllInFX.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);

        }

        public bool SendParamReplyAllInFX(byte nSourceID, byte nCfx,
        byte nNumberParams, short[] Parameters, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamReplyAllInFX Message = new telveroMessages.M_ParamReplyAllInFX();

            // nSourceID goes into the payload field nSrc. It is separate from nSource, the frame's
            // source address passed to SendMessage.
            Message.nSrc = nSourceID;
            Message.nCfx = nCfx;
            // As in SendParamWriteAllInFX, the whole Parameters array is copied, while
            // nNumberParams sets only the length.
            Parameters.CopyTo(Message.Parameters, 0);

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ParamReplyAllInFX.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, Message.Size(nNumberParams), bGuaranteed, Message, TraceItem);
        }

        public bool SendParamWrite(byte nCfx, byte nCparam, short nCval, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ParamWrite Message = new telveroMessages.M_ParamWrite();

            // nCval is a signed short, so a single parameter value ranges from -32768 to 32767.
            Message.nCfx = nCfx;
            Message.nCparam = nCparam;
            Message.nCval = nCval;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ParamWrite.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

        public bool SendParamRequest(byte nCfx, byte nCparam, byte nDestination, byte nSource, bool bGuaranteed)
        {
            // Names a single parameter by nCfx and nCparam. Unlike SendParamWrite, no value field
            // is set.
            telveroMessages.M_ParamRequest Message = new telveroMessages.M_ParamRequest();

            Message.nCfx = nCfx;
            Message.nCparam = nCparam;

            Trace.TraceMessageItem TraceItem = null;
            if (NetworkTrace)
            {
                TraceItem = new Trace.TraceMessageItem();
                TraceItem._sMessageName = telveroMessages.M_ParamRequest.MessageName;
                TraceItem._sMessageData = Message.ToString();
            }

            // Like every fixed-size message here, the length is the struct size cast to byte, and
            // the result is SendMessage's bool.
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(Message),
                bGuaranteed, Message, TraceItem);
        }

    } // telveroMessaging
} // namespace VALVAVEL.telvero.Networking
