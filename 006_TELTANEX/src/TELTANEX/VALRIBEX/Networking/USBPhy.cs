/*
 * Drives a USB HID device as a byte-stream physical layer. Start opens the first device interface
 * whose vendor and product IDs match, reads its capabilities, opens a read handle and sends a
 * feature report; if nothing matches, it throws. Send splits a buffer into output reports. Receive
 * gathers payload bytes from input reports into a queue that is kept between calls. Both getStream
 * overloads return this object, so every stream shares one handle and one read queue.
 */
using System;
using System.Collections;

namespace TELTANEX.VALRIBEX.Networking
{
	internal class USBPhy : IPhy, IPhyStream
	{
		private USBSharp myUSB = new USBSharp();
		private Queue _ReadQueue = new Queue();

		public USBPhy() { }

		#region Implements IPhy
		public void Start(Hashtable startupParams)
		{
			// startupParams must hold VendorID and ProductID boxed as uint; a missing key or a
			// value of another type makes the unboxing cast throw.
			uint vendorID        = (uint)startupParams["VendorID"];
			uint productID       = (uint)startupParams["ProductID"];

			myUSB.CT_HidGuid();  //Use a series of API calls to find a HID with a specified Vendor IF and Product ID.
			myUSB.CT_SetupDiGetClassDevs();
			int success  = 0;
			int deviceno = 0;

			// Loops while an interface exists at index deviceno; each candidate that fails a check
			// has its handle closed before the next index is tried.
			for (; myUSB.CT_SetupDiEnumDeviceInterfaces(deviceno) != 0; deviceno++)
			{
				success = myUSB.CT_SetupDiEnumDeviceInterfaces(deviceno);
				int dwReqSize=0;
				int ptrBuf=0;
				success = myUSB.CT_SetupDiGetDeviceInterfaceDetail(ref dwReqSize,ptrBuf);
				ptrBuf=dwReqSize;
				// The size that the first call returned through dwReqSize is passed as the buffer
				// size to this second call.
				success = myUSB.CT_SetupDiGetDeviceInterfaceDetailx(ref dwReqSize,ptrBuf);

				if (myUSB.DevicePathName != "")
				{
					success = myUSB.CT_SetupDiEnumDeviceInterfaces(deviceno);
					success = myUSB.CT_CreateFile(myUSB.DevicePathName);

					if (success!=0)
					{
						success = myUSB.CT_HidD_GetAttributes(myUSB.HidHandle);
						if (success!=0)
						{
							if ((myUSB.myHIDD_ATTRIBUTES.VendorID ==vendorID ) &&
								(myUSB.myHIDD_ATTRIBUTES.ProductID == productID))
							{
								myUSB.CT_SetupDiDestroyDeviceInfoList();
								myUSB.CT_HidD_SetNumInputBuffers(myUSB.HidHandle,200);
								Int32 pp=-1;
								success=myUSB.CT_HidD_GetPreparsedData(myUSB.HidHandle,ref pp);
								if (success!=0)
								{
									success=myUSB.CT_HidP_GetCaps(pp);
									success=myUSB.CT_HidD_FreePreparsedData(pp);
									success=myUSB.CT_CreateReadFile(myUSB.DevicePathName);
									if (success!=0)
									{
										byte[] INFO= new byte[] {0x00,0x80,0x25,0x00,0x00,0x03}; //ON, 9600 baud (?),no parity, stop 1, data 8, none flow control
										success=myUSB.CT_HidD_SetFeature(myUSB.HidHandle,INFO);
										// Returns on the first full match and leaves the write and
										// read handles open for Stop to close.
										return;
									}
									else
									{
										success=myUSB.CT_CloseHandle(myUSB.HidHandle);
									}
								}
								else
								{
									success=myUSB.CT_CloseHandle(myUSB.HidHandle); 
								}
							}				
							else
							{
								success=myUSB.CT_CloseHandle(myUSB.HidHandle);
							}
						}
						else
						{
							success=myUSB.CT_CloseHandle(myUSB.HidHandle); 
						}
					}
				}
			}
			myUSB.CT_SetupDiDestroyDeviceInfoList();
			throw new NetworkException(NetworkException.CODES.NETWORK_USB_DEVICENOTFOUND);
		}

		public void Stop()
		{
			// A HidHandle of -1 means no device is open; isActive uses the same test.
			if(myUSB.HidHandle!=-1)
			{
				myUSB.CT_CloseHandle(myUSB.HidHandle);
				myUSB.CT_CloseReadHandle(myUSB.ReadHandle); 
			}
		}

		public bool isActive()
		{
			return (myUSB.HidHandle != -1);
		}

		public void Close() {}

		public IPhyStream getStream(PhyAddress src, PhyAddress dest, int flags, int connectionTimeout)
		{
			return this;
		}

		public IPhyStream getStream(PhyAddress src, PhyAddress dest, int flags, object protocolPrimative)
		{
			return this;
		}
		#endregion



		#region Implements IPhyStream
		public int BytesAvailable() 
		{
			throw new NetworkException(NetworkException.CODES.PHY_UNSUPPORTED);
		}

		public byte[] Receive(out PhyAddress sender, int nCount, int nTimeout)
		{
			// The deadline is checked only before each report read.
			DateTime timeout = DateTime.Now.AddMilliseconds(nTimeout);
			byte[] retVal = new byte[nCount];
			sender = new PhyAddress("",0);

			// Read All Data into the queue until nCount bytes are available
			while (_ReadQueue.Count < nCount)
			{
				if (DateTime.Now > timeout)
				{
					// Returning null leaves any bytes already queued in _ReadQueue for the next
					// call.
					return null;
				}

				// Read the next report of data in
				byte[] temp = new byte[myUSB.myHIDP_CAPS.InputReportByteLength];
				myUSB.CT_ReadFile(temp, temp.Length, nTimeout);

				// Push any data bytes onto the queue
				if ((temp[1] & 0x07) != 0)
				{
					int u = 0;
					int p = 2;

					while (u < (temp[1] & 0x07)) 
					{
						_ReadQueue.Enqueue(temp[p++]);
						u++;
					}
				}

			}

			// Dequeue the Data
			for (int i = 0; i < nCount; i++)
			{
				retVal[i] = (byte)_ReadQueue.Dequeue();
			}

			return retVal;
		}

		public byte[] Receive(int nCount, int nTimeout)
		{
			PhyAddress junk;
			return Receive(out junk, nCount, nTimeout);
		}

		public void Send(byte[] Buffer, int nCount, int nTimeout)
		{
			int p = 0;
			while (nCount != 0)
			{
				byte[] temp = new byte[myUSB.myHIDP_CAPS.OutputReportByteLength];

				// Each report starts with a zero byte and a count byte, followed by up to
				// OutputReportByteLength-2 payload bytes. For example, with a 9-byte report and
				// nCount 10, the first report carries 7 bytes and the second carries 3, and the
				// rest of the second report stays zero.
				if (nCount >= (myUSB.myHIDP_CAPS.OutputReportByteLength-2))
				{
					temp[0] = 0x00;
					temp[1] = (byte)(myUSB.myHIDP_CAPS.OutputReportByteLength-2);

					for (int i = 2; i < myUSB.myHIDP_CAPS.OutputReportByteLength; i++)
					{
						temp[i] = Buffer[p++];
					}

					nCount = nCount - (myUSB.myHIDP_CAPS.OutputReportByteLength-2);
					myUSB.CT_WriteFile(temp, temp.Length);
				}
				else
				{
					temp[0] = 0x00;
					temp[1] = (byte)nCount;

					for (int i = 2; i < (nCount+2); i++)
					{
						temp[i] = Buffer[p++];
					}

					nCount = 0;
					myUSB.CT_WriteFile(temp, temp.Length);
				}
			}
		}
		#endregion

	}	// internal class USBPhy : IPhy, IPhyStream
}	// namespace TELTANEX.VALRIBEX.Networking
