using System;

namespace VALVAVEL.telvero.Networking
{
    /// <summary>
    /// Class to provide telvero message encoding, decoding, and sorting. 
    /// </summary>
    public partial class telveroMessaging
    {

        #region >>>> System Message Sends <<<<

        /// <summary>
        /// Sends a System did end flash download message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemDidEndFlashDownload(short nChecksum, short nNumberBlocks, byte nMemorySpace, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemDidEndFlashDownload dbxmessage = new telveroMessages.M_SystemDidEndFlashDownload();

            dbxmessage.nChecksum = nChecksum;
            dbxmessage.nNumberBlocks = nNumberBlocks;
            dbxmessage.nMemorySpace = nMemorySpace;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemDidEndFlashDownload.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        
        /// <summary>
        /// Sends a System Do Write Flash message.
        /// </summary>
        /// <param name="nAddress">32 bit flash address</param>
        /// <param name="nByteCount">Length of data in bytes.</param>
        /// <param name="Data">16-bit data.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemDoWriteFlash(int nAddress, short nBlockNumber, byte nByteCount, byte[] Data, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemDoWriteFlash dbxmessage = new telveroMessages.M_SystemDoWriteFlash();

            dbxmessage.nAddress = nAddress;
            dbxmessage.nBlockNumber = nBlockNumber;

            Data.CopyTo(dbxmessage.Data,0);

            //Trace Stuff
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemDoWriteFlash.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }


            return SendMessage(nDestination, nSource, (byte)(nByteCount+telveroMessages.M_SystemDoWriteFlash.MinLength), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a System did write flash message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemDidWriteFlash(short nBlockNumber, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemDidWriteFlash dbxmessage = new telveroMessages.M_SystemDidWriteFlash();

            dbxmessage.nBlockNumber = nBlockNumber;

            //Trace Stuff
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemDidWriteFlash.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a System: Request Device Data message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemRequestDeviceData(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemRequestDeviceData dbxmessage = new telveroMessages.M_SystemRequestDeviceData();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                    tmItemLocal._sMessageName = telveroMessages.M_SystemRequestDeviceData.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a System: Reply Device Data message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemReplyDeviceData(byte nSpare, byte nShippingVersionNumber, byte nReleaseSubVersionNumber, 
            byte nSubVersionMSN, byte nSubVersionLSN, byte nDeviceID, byte nHardwareVersionMSN, byte nHardwareVersionLSN,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemReplyDeviceData dbxmessage = new telveroMessages.M_SystemReplyDeviceData();
            dbxmessage.nSpare = nSpare;
            dbxmessage.nShippingVerNum = nShippingVersionNumber;
            dbxmessage.nReleaseSubVerNum = nReleaseSubVersionNumber;
            dbxmessage.nSubVersionMSN = nSubVersionMSN;
            dbxmessage.nSubVersionLSN = nSubVersionLSN;
            dbxmessage.nDeviceID = nDeviceID;
            dbxmessage.nHardwareVerMSN = nHardwareVersionMSN;
            dbxmessage.nHardwareVerLSN = nHardwareVersionLSN;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemReplyDeviceData.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }
            
        /// <summary>
        /// Sends a System: Write Device Name message.
        /// </summary>
        /// <param name="sName">String of length 20 or less with device name.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemWriteDeviceName(string sName, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemWriteDeviceName dbxmessage = new telveroMessages.M_SystemWriteDeviceName();

            byte cnt;
            for (cnt = 0; cnt < sName.Length; cnt++)
                dbxmessage.Name[cnt] = (byte)sName[cnt];

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemWriteDeviceName.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)dbxmessage.Size((byte)sName.Length), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a System request device name message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemRequestDeviceName(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemRequestDeviceName dbxmessage = new telveroMessages.M_SystemRequestDeviceName();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemRequestDeviceName.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a System reply device name message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemReplyDeviceName(string sName, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemReplyDeviceName dbxmessage = new telveroMessages.M_SystemReplyDeviceName();

            byte cnt;
            for (cnt = 0; cnt < sName.Length; cnt++)
                dbxmessage.Name[cnt] = (byte)sName[cnt];

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemReplyDeviceName.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)dbxmessage.Size((byte)sName.Length), bGuaranteed, dbxmessage, tmItemLocal);
        }




        /// <summary>
        /// Sends a System will do attach message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemDoAttach(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemDoAttach dbxmessage = new telveroMessages.M_SystemDoAttach();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemDoAttach.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a System will do release message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemDoRelease(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemDoRelease dbxmessage = new telveroMessages.M_SystemDoRelease();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemDoRelease.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a System request state message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemRequestState(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemRequestState dbxmessage = new telveroMessages.M_SystemRequestState();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemRequestState.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a System reply state message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemReplyState(byte nCurrentLand, byte nCurrentPage, byte nCfx, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SystemReplyState dbxmessage = new telveroMessages.M_SystemReplyState();

            dbxmessage.nCurrentLand = nCurrentLand;
            dbxmessage.nCurrentPage = nCurrentPage;
            dbxmessage.nCfx = nCfx;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemReplyState.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }


        /// <summary>
        /// Sends a System write state message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSystemWriteState(byte nCurrentLand, byte nCurrentPage, byte nCfx, byte nDestination, byte nSource, bool bGuaranteed)
        {

            telveroMessages.M_SystemWriteState dbxmessage = new telveroMessages.M_SystemWriteState();

            dbxmessage.nCurrentLand = nCurrentLand;
            dbxmessage.nCurrentPage = nCurrentPage;
            dbxmessage.nCfx = nCfx;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SystemWriteState.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        #endregion

        #region >>>> Error Message Sends <<<<

        /// <summary>
        /// Sends a Invalid message received.
        /// </summary>
        /// <param name="nReceivedMessageType">Received message type.</param>
        /// <param name="nReceivedLength">Received length.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendErrorInvalidMessage(short nReceivedMessageType, byte nReceivedLength, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ErrorInvalidMessage dbxmessage = new telveroMessages.M_ErrorInvalidMessage();
            dbxmessage.nReceivedMsgType = nReceivedMessageType;
            dbxmessage.nReceivedLength = nReceivedLength;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ErrorInvalidMessage.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a Invalid length received.
        /// </summary>
        /// <param name="nReceivedMessageType">Received message type.</param>
        /// <param name="nReceivedLength">Received length.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendErrorInvalidLength(short nReceivedMessageType, byte nReceivedLength, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ErrorInvalidLength dbxmessage = new telveroMessages.M_ErrorInvalidLength();
            dbxmessage.nReceivedMsgType = nReceivedMessageType;
            dbxmessage.nReceivedLength = nReceivedLength;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ErrorInvalidLength.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a Invalid message received with parameter not acceptable.
        /// </summary>
        /// <param name="nReceivedMessageType">Received message type.</param>
        /// <param name="nParameterCode">Parameter code.</param>
        /// <param name="nOptional1">Optional error data.</param>
        /// <param name="nOptional2">Optional error data.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendErrorInvalidParameter(short nReceivedMessageType, short nParameterCode, short nOptional1, short nOptional2, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ErrorInvalidParameter dbxmessage = new telveroMessages.M_ErrorInvalidParameter();
            dbxmessage.nReceivedMsgType = nReceivedMessageType;
            dbxmessage.nParameterCode = nParameterCode;
            dbxmessage.nOptionalData = nOptional1;
            dbxmessage.nOptionalData2 = nOptional2;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ErrorInvalidParameter.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        #endregion

        #region >>>> Debug Message Sends<<<<

        /// <summary>
        /// Sends a Debug Write DSP Memory Message
        /// </summary>
        /// <param name="nChip">DSP Chip Number</param>
        /// <param name="nMemory">DSP Memory Spase (X,Y,P)</param>
        /// <param name="nAddress">DSP Starting Address</param>
        /// <param name="Values">24-bit values to be sent to DSP</param>
        /// <param name="nDestination">Destination Network Address</param>
        /// <param name="nSource">Source Network Address</param>
        /// <param name="bGuaranteed">Indicates Guaranteed Delivery</param>
        /// <returns>Status (true: Sucess, false: Error)</returns>
        public bool SendDebugWriteDSPMemory(byte nChip, byte nMemory, int nAddress, int[] Values,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_DebugWriteDSPMemory dbxmessage = new telveroMessages.M_DebugWriteDSPMemory();

            dbxmessage.nChip = nChip;
            dbxmessage.nMemorySpace = nMemory;
            dbxmessage.nAddress = nAddress;

            byte cnt;
            for (cnt = 0; cnt < Values.Length; cnt++)
                dbxmessage.Values[cnt] = Values[cnt];

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_DebugWriteDSPMemory.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)dbxmessage.Size((byte)Values.Length), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a Debug Request DSP Memory Message.
        /// </summary>
        /// <param name="nChip">DSP Number</param>
        /// <param name="nMemory">Memory Space (X,Y,P)</param>
        /// <param name="nAddress">DSP Address</param>
        /// <param name="nNumberValues">Number to request, Maximum 53</param>
        /// <param name="nDestination">Destination Network Address</param>
        /// <param name="nSource">Source Network Address</param>
        /// <param name="bGuaranteed">Indicates Guaranteed Delivery</param>
        /// <returns>Status (true: Sucess, false: Error)</returns>
        public bool SendDebugRequestDSPMemory(byte nChip, byte nMemory, int nAddress, byte nNumberValues,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_DebugRequestDSPMemory dbxmessage = new telveroMessages.M_DebugRequestDSPMemory();

            dbxmessage.nChip = nChip;
            dbxmessage.nMemorySpace = nMemory;
            dbxmessage.nAddress = nAddress;
            dbxmessage.nNumberValues = nNumberValues;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_DebugRequestDSPMemory.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);

        }

        /// <summary>
        /// Sends a Debug Reply DSP Memory Message.
        /// </summary>
        /// <param name="nChip">DSP Chip Number</param>
        /// <param name="nMemory">DSP Memrory Space (X,Y,P)</param>
        /// <param name="nAddress">DSP Starting Address</param>
        /// <param name="Values">Array of values to be returned.</param>
        /// <param name="nDestination">Destination Network Address</param>
        /// <param name="nSource">Source Network Address</param>
        /// <param name="bGuaranteed">Indicates Guaranteed Delivery</param>
        /// <returns>Status (true: Sucess, false: Error)</returns>
        public bool SendDebugReplyDSPMemory(byte nChip, byte nMemory, int nAddress, int[] Values, 
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_DebugReplyDSPMemory dbxmessage = new telveroMessages.M_DebugReplyDSPMemory();

            dbxmessage.nChip = nChip;
            dbxmessage.nMemorySpace = nMemory;
            dbxmessage.nAddress = nAddress;

            byte cnt;
            for (cnt = 0; cnt < Values.Length; cnt++)
                dbxmessage.Values[cnt] = Values[cnt];

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_DebugReplyDSPMemory.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)dbxmessage.Size((byte)Values.Length), bGuaranteed, dbxmessage, tmItemLocal);
                        
        }
        #endregion

        #region >>>> Syscon Message Sends <<<<

        /// <summary>
        /// Sends a Syscon Request Data message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSysconRequestData(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SysconRequestData dbxmessage = new telveroMessages.M_SysconRequestData();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconRequestData.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a Syscon Reply Data message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSysconReplyData(byte nCfx, byte nNumParams, byte[] CVals, byte nDestination, byte nSource, bool bGuaranteed)
        {
            if (nNumParams > 34)
                return false;

            telveroMessages.M_SysconReplyData dbxmessage = new telveroMessages.M_SysconReplyData();
            dbxmessage.nCfx = nCfx;
            dbxmessage.nNumParams = nNumParams;

            byte cnt;
            for (cnt = 0; cnt < nNumParams; cnt++)
                dbxmessage.CVals[cnt] = CVals[cnt];

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconReplyData.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a Syscon Request Config message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSysconRequestConfig(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SysconRequestConfig dbxmessage = new telveroMessages.M_SysconRequestConfig();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconRequestConfig.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a Syscon Reply Config message.
        /// </summary>
        /// <param name="Zone0">Array of length 8 with zone name information.</param>
        /// <param name="Zone1">Array of length 8 with zone name information.</param>
        /// <param name="Zone2">Array of length 8 with zone name information.</param>
        /// <param name="Zone3">Array of length 8 with zone name information.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSysconReplyConfig(byte nBoxID, byte nInputConfig, byte[] Zone0, byte[] Zone1, byte[] Zone2, byte[] Zone3,
            byte nDestination, byte nSource, bool bGuaranteed)
        {
            if (Zone0.Length != 8
                || Zone1.Length != 8
                || Zone2.Length != 8
                || Zone3.Length != 8)
                return false;
         
            telveroMessages.M_SysconReplyConfig dbxmessage = new telveroMessages.M_SysconReplyConfig();
            dbxmessage.nBoxID = nBoxID;
            dbxmessage.nInputConfig = nInputConfig;

            dbxmessage.Zone[0].Group = Zone0;
            dbxmessage.Zone[1].Group = Zone1;
            dbxmessage.Zone[2].Group = Zone2;
            dbxmessage.Zone[3].Group = Zone3;



            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconReplyConfig.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a Syscon Reply Param message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSysconReplyParam(byte nCfx, byte nCparam, short nCval, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SysconReplyParam dbxmessage = new telveroMessages.M_SysconReplyParam();

            dbxmessage.nCfx = nCfx;
            dbxmessage.nCparam = nCparam;
            dbxmessage.nCval = nCval;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconReplyParam.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }


        /// <summary>
        /// Sends a Syscon Request Group Name Message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSysconRequestGroupName(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SysconRequestGroupName dbxmessage = new telveroMessages.M_SysconRequestGroupName();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconRequestGroupName.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        /// <summary>
        /// Sends a Syscon Reply Group Name Message.
        /// </summary>
        /// <param name="nGroup">Group reference number.  Typically 0-7.</param>
        /// <param name="sName">String with the requested group name up to 10 characters.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendSysconReplyGroupName(byte nGroup, string sName, byte nDestination, byte nSource, bool bGuaranteed)
        {
            if (sName.Length > 10)
                return false;

            telveroMessages.M_SysconReplyGroupName dbxmessage = new telveroMessages.M_SysconReplyGroupName();

            dbxmessage.nGroup = nGroup;
            System.Text.Encoding.ASCII.GetBytes(sName).CopyTo(dbxmessage.Name, 0);

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconReplyGroupName.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }

        public bool SendSysconRequest(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SysconRequest dbxmessage = new telveroMessages.M_SysconRequest();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconRequest.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
            

        }

                public bool SendSysconReply(byte nData, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SysconReply dbxmessage = new telveroMessages.M_SysconReply();

            dbxmessage.nData = nData;
            
                        //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconReply.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
            


        }

                public bool SendSysconClear(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_SysconClear dbxmessage = new telveroMessages.M_SysconClear();

            
 

                        //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_SysconClear.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
            


        }

        #endregion

        #region >>>> Hotkey Message Sends <<<<

        /// <summary>
        /// Sends a Hotkey request message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendHotkeyRequest(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_HotkeyRequest dbxmessage = new telveroMessages.M_HotkeyRequest();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_HotkeyRequest.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
        }
     
        public bool SendHotkeyReply1(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_HotkeyReply1 dbxmessage = new telveroMessages.M_HotkeyReply1();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_HotkeyReply1.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
            
  
        }

        public bool SendHotkeyReply2(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_HotkeyReply2 dbxmessage = new telveroMessages.M_HotkeyReply2();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_HotkeyReply2.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
            
        

        }
        #endregion


        #region >>>> Program Message Sends <<<<

        /// <summary>
        /// Sends a Program Request Current Message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramRequestCurrent(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramRequestCurrent dbxmessage = new telveroMessages.M_ProgramRequestCurrent();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramRequestCurrent.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);

        }

        /// <summary>
        /// Sends the Program Reply Current Message.
        /// </summary>
        /// <param name="nProgramNumber">Currently loaded program number.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramReplyCurrent(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramReplyCurrent dbxmessage = new telveroMessages.M_ProgramReplyCurrent();

            dbxmessage.nProgramNumber = nProgramNumber;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramReplyCurrent.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
            

        }


        /// <summary>
        /// Sends a Program Request Loaded Message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramRequestLoaded(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramRequestLoaded dbxmessage = new telveroMessages.M_ProgramRequestLoaded();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramRequestLoaded.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);


        }

        /// <summary>
        /// Sends the Program Reply Loaded Message.
        /// </summary>
        /// <param name="nProgramNumber">Currently loaded program number.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramReplyLoaded(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramReplyLoaded dbxmessage = new telveroMessages.M_ProgramReplyLoaded();

            dbxmessage.nProgramNumber = nProgramNumber;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramReplyLoaded.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);


        }
        

        /// <summary>
        /// Sends a Program Request Current Name Message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramRequestCurrentName(byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramRequestCurrentName dbxmessage = new telveroMessages.M_ProgramRequestCurrentName();

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramRequestCurrentName.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);


        }

        /// <summary>
        /// Sends the Program Reply Current Name Message.
        /// </summary>
        /// <param name="sName">String of length 20 or less with program name. (no carriage return)</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramReplyCurrentName(string sName, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramReplyCurrentName dbxmessage = new telveroMessages.M_ProgramReplyCurrentName();

            System.Text.Encoding.ASCII.GetBytes(sName).CopyTo(dbxmessage.Name, 0);

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramReplyCurrentName.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)dbxmessage.Size((byte)sName.Length), bGuaranteed, dbxmessage, tmItemLocal);
            

        }

        /// <summary>
        /// Sends a Program Request Name Message.
        /// </summary>
        /// <param name="nProgramNumber">Program number to get name for.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramRequestName(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramRequestName dbxmessage = new telveroMessages.M_ProgramRequestName();

            dbxmessage.nProgramNumber = nProgramNumber;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramRequestName.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);


        }
        
        /// <summary>
        /// Sends the Program Reply Name Message.
        /// </summary>
        /// <param name="nProgramNumber">Program number to get name for.</param>
        /// <param name="sName">String of length 20 or less with program name. (no carriage return)</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramReplyName(byte nProgramNumber, string sName, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramReplyName dbxmessage = new telveroMessages.M_ProgramReplyName();

            dbxmessage.nProgramNumber = nProgramNumber;
            System.Text.Encoding.ASCII.GetBytes(sName).CopyTo(dbxmessage.Name, 0);

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramReplyName.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)dbxmessage.Size((byte)sName.Length), bGuaranteed, dbxmessage, tmItemLocal);
            

        }


        /// <summary>
        /// Sends a Program Do Store Message.
        /// </summary>
        /// <param name="nProgramNumber">Program number to store current program as.</param>
        /// <param name="sName">String of length 20 or less with program name. (no carriage return)</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramDoStore(byte nProgramNumber, string sName, bool bInsertMode, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramDoStore dbxmessage = new telveroMessages.M_ProgramDoStore();

            dbxmessage.nProgramNumber = nProgramNumber;
            dbxmessage.nInsertMode = (byte)(bInsertMode ? 0xFF : 0x00);
            System.Text.Encoding.ASCII.GetBytes(sName).CopyTo(dbxmessage.Name, 0);

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramDoStore.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }
            return SendMessage(nDestination, nSource, (byte)dbxmessage.Size((byte)sName.Length), bGuaranteed, dbxmessage, tmItemLocal);

        }


        /// <summary>
        /// Sends the Program Did Store Message.
        /// </summary>
        /// <param name="nProgramNumber">Program number to store current program as.</param>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramDidStore(byte nProgramNumber, bool bInsertMode, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramDidStore dbxmessage = new telveroMessages.M_ProgramDidStore();

            dbxmessage.nProgramNumber = nProgramNumber;
            dbxmessage.nInsertMode = (byte)(bInsertMode ? 0xFF : 0x00);

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramDidStore.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
            
        }


        /// <summary>
        /// Sends a Program Do Retrieve Message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramDoRetrieve(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramDoRetrieve dbxmessage = new telveroMessages.M_ProgramDoRetrieve();

            dbxmessage.nProgramNumber = nProgramNumber;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramDoRetrieve.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
            


        }

        /// <summary>
        /// Sends the Program Did Retrieve Message.
        /// </summary>
        /// <param name="nDestination">Address this message is being sent to.</param>
        /// <param name="nSource">Address sending this message.</param>
        /// <param name="bGuaranteed">If guaranteed, expecting a B reply.</param>
        /// <returns>true if sucessfully sent, false if error or fail.</returns>
        public bool SendProgramDidRetrieve(byte nProgramNumber, byte nDestination, byte nSource, bool bGuaranteed)
        {
            telveroMessages.M_ProgramDidRetrieve dbxmessage = new telveroMessages.M_ProgramDidRetrieve();

            dbxmessage.nProgramNumber = nProgramNumber;

            //Trace Data
            Trace.TraceMessageItem tmItemLocal = null;
            if (NetworkTrace)
            {
                tmItemLocal = new Trace.TraceMessageItem();
                tmItemLocal._sMessageName = telveroMessages.M_ProgramDidRetrieve.MessageName;
                tmItemLocal._sMessageData = dbxmessage.ToString();
            }

            return SendMessage(nDestination, nSource, (byte)System.Runtime.InteropServices.Marshal.SizeOf(dbxmessage), bGuaranteed, dbxmessage, tmItemLocal);
            

        }
        #endregion

    }
}
