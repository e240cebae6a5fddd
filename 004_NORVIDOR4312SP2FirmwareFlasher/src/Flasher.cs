/*
 * Flashes firmware to a speaker over USB from a Windows Forms dialog. The button's text chooses
 * the stage: "OK" or "Retry" connects through Network and telveroMessaging and waits for the device to
 * identify itself, while "Update" reads a text flash file into a Programmer and runs WriteData.
 * Every exchange with the device follows one pattern: reset the shared AutoResetEvent, send a
 * request, then block with a timeout until a Receive handler for the same source id stores the
 * reply and sets the event. For each memory space, WriteData runs start, chunked writes, end and a
 * block count check, and it disconnects on any failure. On success it sets flash_completed and
 * shows the closing instructions, after which the button hands off to a TSeriesApp.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using VALVAVEL.telvero.Networking;
using TELTANEX.DRADETIA.TSeries;

namespace NORVIDOR_4312SP_2.__Firmware_Flasher
{
   public partial class Flasher : Form
   {

      /// <summary>
      /// Memory space selectors for StartFlashDownload. WriteData's status switches label the same
      /// four values, and btnUpdate_Click only ever queues 0x00.
      /// </summary>
      const int MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_MAIN_MEM = 0x00;
            const int MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_UI_MEM = 0x01;
            const int MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_MAIN_LOADER_MEM = 0x02;
            const int MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_UI_LOADER_MEM = 0x03;
            /// <summary>
            /// Cap on bytes per write message. SendProgramData sizes each data buffer to it and
            /// never sends a run longer than it.
            /// </summary>
            uint MSGPARAM_SYSTEM_DO_WRITE_FLASH_MAX_DATA_LENGTH = 127;

         /// <summary>
         /// Count of acknowledged write blocks. StartFlashDownload zeroes it, ReceiveWriteFlash
         /// overwrites it with the device's block number, and SendProgramData then adds one, so
         /// after each reply it is one past the block the device confirmed.
         /// </summary>
         private int _BlockNum;
         /// <summary>
         /// Handshake signal shared by every request: senders Reset it, the Receive handlers Set
         /// it, and the sender's WaitOne timeout decides success or failure.
         /// </summary>
         private AutoResetEvent _event;
         /// <summary>
         /// Source address taken from the identify reply. Every request is addressed to it, and the
         /// other handlers ignore replies from any other source.
         /// </summary>
         private byte _id;
         private int _MemorySpace;
         private telveroMessaging _Messaging;
         /// <summary>
         /// Block count the device reports at the end of a download; WriteData compares it against
         /// _BlockNum.
         /// </summary>
         private int _NumBlocks;
         /// <summary>
         /// Parallel four-slot queue in which slot i pairs a Programmer with its memory space in
         /// _passSpace; WriteData processes slots in order until the first null entry.
         /// </summary>
         private Programmer[] _passMem;
         private byte[] _passSpace;
         private Network _Router;
         /// <summary>
         /// Set only after WriteData finishes every slot; it switches btnUpdate_Click from
         /// reconnecting to starting the TSeriesApp step.
         /// </summary>
         private bool flash_completed = false;
         private TSeriesApp t_series;

         public Flasher()
         {
            InitializeComponent();
            _passMem = new Programmer[4];
            _passSpace = new byte[4];
         }

         /// <summary>
         /// Tears down the TSeriesApp and the flashing connection before closing; Disconnect does
         /// nothing when no router is open.
         /// </summary>
         private void btnClose_Click(object sender, EventArgs e)
         {
            if (t_series != null)
            {
                t_series.DisconnectNetwork(false);
                t_series.Close();
            }
            Disconnect();
            Close();
         }

         private void btnUpdate_Click(object sender, EventArgs e)
         {
            // The button's text is the state: "Update" flashes, and "OK" or "Retry" connect, as
            // set by PrepareUser and Connect.
            if (btnUpdate.Text == "Update")
            {
               // Both buttons stay disabled during the flash; Disconnect or the file error path
               // re-enables Close.
               btnUpdate.Enabled = false;
               btnUpdate.ForeColor = Color.Gray;
               btnClose.Enabled = false;
               Programmer prog = new Programmer();

               Stream stream = null;
               // NORVIDOR4300.ini is tried first, and T-Series.ini only when it cannot be opened; both
               // relative paths resolve against the current working directory.
               try
               {
                  stream = new FileStream("NORVIDOR4300.ini", FileMode.Open, FileAccess.Read, FileShare.Read);
               }
               catch (Exception)
               {
                  try
                  {
                     stream = new FileStream("T-Series.ini", FileMode.Open, FileAccess.Read, FileShare.Read);
                  }
                  catch (Exception)
                  {
                     MessageBox.Show("Flash file not found.  Please consult users manual.");
                     btnUpdate.Enabled = false;
                     btnClose.Enabled = true;
                     return;
                  }
               }

               // The whole file is read into memory, and each byte is treated as one ASCII
               // character below.
               byte[] mybuf = new byte[stream.Length];
               stream.Read(mybuf, 0, (int)stream.Length);
               stream.Close();
               //count number of lines
               int count = -1;
               // count ends as the number of CR bytes minus one, and the parse loop loads that
               // many lines; a file with 3 CRs gives count 2 and two records.
               for (int i = 0; i < mybuf.Length; i++)
               {
                  if (mybuf[i] == 0x0d)
                  {
                     count++;
                  }
               }
               int counter = 0;
               int num_char = 0;
               int block_id = 0x0000;
               // hexline gathers a line's characters up to its first space; the rest of the line
               // goes to junk and is not loaded.
               string hexline = "";
               string junk = "";
               bool b_line = true;
               //build hex strings from text data of firmware file.
               while (counter < count)
               {
                  // At a CR the collected text becomes one record. num_char advances here and
                  // again at the loop end, so the byte after the CR (the LF in a CRLF file) is
                  // skipped.
                  if ((char)mybuf[num_char] == 0x0d)
                  {
                     //ascii line to hex
                     prog.Load_Hex_Record(hexline, block_id);
                     // Each record gets its own id, stepping by 0x10000: 0, 0x10000, 0x20000 and
                     // so on.
                     block_id += 0x00010000;
                     hexline = "";
                     junk = "";
                     b_line = true;

                     counter++;
                     num_char++;
                  }
                  else
                  {
                     // The first space switches collection to junk for the rest of the line, until
                     // the next CR resets b_line.
                     if ((char)mybuf[num_char] == 0x20)
                     {
                        b_line = false;
                        num_char++;
                        continue;
                     }
                     if (b_line)
                     {
                        hexline += (char)mybuf[num_char];
                     }
                     else
                     {
                        junk += (char)mybuf[num_char];
                     }
                  }
                  num_char++;
               }

               // Clears the queue and then fills only slot 0 with main memory space 0x00, so
               // WriteData makes a single pass.
               for (int i = 0; i < 4; i++)
               {
                  _passMem[i] = null;
                  _passSpace[i] = 0x00;
               }
               _passMem[0x00] = prog;
               _passSpace[0x00] = (0x00);
               // WriteData runs synchronously inside this click handler, so the form is blocked
               // until the whole flash ends or fails.
               WriteData();
            }
            else if ((btnUpdate.Text == "Retry") || (btnUpdate.Text == "OK"))
            {
               // Before a flash has completed, OK or Retry resets the dialog and tries to connect.
               // On failure Connect calls PrepareUser, which sets the button text back to OK or
               // Retry.
               if (!flash_completed)
               {
                   Flasher_Label.Text = "";
                   btnUpdate.Text = "Update";
                   btnUpdate.Enabled = false;
                   btnUpdate.ForeColor = Color.Gray;
                   Progress_Label.Update();
                   Connect();
               }
            }
            // This check reads the button text again, after Connect may have changed it.
            if ((btnUpdate.Text == "Retry") || (btnUpdate.Text == "OK"))
            {
               // After a completed flash, a new TSeriesApp replaces any previous one, and its
               // UpdateComplete event reports back through SpeakerFlashCompleted.
               if (flash_completed)
               {
                   if (t_series != null)
                   {
                       t_series.DisconnectNetwork(false);
                       t_series.Close();
                   }
                   t_series = new TSeriesApp(this);
                   t_series.UpdateComplete += new TSeriesApp.UpdateCompleteHandler(SpeakerFlashCompleted);
                   t_series.ConnectNetwork();
               }
            }
         }

         /// <summary>
         /// Opens USB, attaches the message handlers and waits up to 5 s for the device to identify
         /// itself; when _Router is already set it does nothing.
         /// </summary>
         private void Connect()
         {
            try
            {
               if (_Router == null)
               {
                  _Router = new Network();
                  _event = new AutoResetEvent(true);
                  // A return of -1 means no device was found; _Router is cleared so that the next
                  // Connect tries again.
                  if (_Router.OpenUSBConnection(Network.TransportProtocol.Unicast, 0x12F0, 0x400) != -1)
                  {
                     Status.Text = "NORVIDOR4300 Device found.  Connecting...";
                     Status.Update();
                  }
                  else
                  {
                     Status.Text = "NORVIDOR4300 Device not found.  Check your USB connections.";
                     Status.Update();
                     _Router = null;
                     // Pauses 2 s so the message stays visible before PrepareUser replaces the
                     // instructions.
                     Thread.Sleep(2000);
                     PrepareUser("Retry");
                     return;
                  }

                  // The handlers are attached before Start so that the identify reply is caught.
                  _Messaging = new telveroMessaging(_Router.OpenGUIConnection(Network.TransportProtocol.Unicast));
                  _Messaging.ReceiveNetworkIdentify += new telveroMessaging.ReceiveNetworkIdentifyHandler(ReceiveNetworkIdentify);
                  _Messaging.ReceiveSystemDidStartFlashDownload += new telveroMessaging.ReceiveSystemDidStartFlashDownloadHandler(ReceiveStartFlash);
                  _Messaging.ReceiveSystemDidEndFlashDownload += new telveroMessaging.ReceiveSystemDidEndFlashDownloadHandler(ReceiveEndFlash);
                  _Messaging.ReceiveSystemDidWriteFlash += new telveroMessaging.ReceiveSystemDidWriteFlashHandler(ReceiveWriteFlash);
                  // The event was created signaled, so it is reset here; otherwise WaitOne would
                  // return at once without any reply.
                  _event.Reset();
                  _Messaging.Start();
                  if (_event.WaitOne(5000, false))
                  { 
                     Status.Text = "NORVIDOR 4300 Device found 'Update' to start flash.";
                     Status.Update();
                     btnUpdate.ForeColor = Color.Black;
                     btnUpdate.Enabled = true;
                     //update progress bar //
                     Progress.Visible = true; Progress_Label.Visible = true;
                  }
                  else
                  {
                     Status.Text = "The Device is not responding.  Check connections.";
                     Status.Update();
                     Flasher_Label.Text = "Your speakers may not be in flash mode.  Please try step one again.\n";
                     Flasher_Label.Update();
                     // Holds the advice on screen for 10 s while blocking the form, then drops the
                     // connection and returns to step one.
                     Thread.Sleep(10000);
                     Disconnect();
                     PrepareUser("OK");
                  }
               }
            }
            catch (Exception ex)
            {
               // Any exception from the network classes is shown to the user and is not rethrown.
               MessageBox.Show(ex.ToString());
            }
         }

         /// <summary>
         /// Stops messaging, detaches the handlers, closes all router connections and clears both
         /// references, so a second call does nothing. It then re-enables Close but not Update.
         /// </summary>
         private void Disconnect()
         {
            if (_Router != null)
            {
                _Messaging.NetworkTrace = false;
                _Messaging.Stop();
                // Removing a newly built delegate works because delegates with the same target and
                // method compare equal.
                _Messaging.ReceiveNetworkIdentify -= new telveroMessaging.ReceiveNetworkIdentifyHandler(ReceiveNetworkIdentify);
                _Messaging.ReceiveSystemDidStartFlashDownload -= new telveroMessaging.ReceiveSystemDidStartFlashDownloadHandler(ReceiveStartFlash);
                _Messaging.ReceiveSystemDidEndFlashDownload -= new telveroMessaging.ReceiveSystemDidEndFlashDownloadHandler(ReceiveEndFlash);
                _Messaging.ReceiveSystemDidWriteFlash -= new telveroMessaging.ReceiveSystemDidWriteFlashHandler(ReceiveWriteFlash);
                _Messaging = null;
                _Router.CloseAllConnections();
                _Router = null;
                btnUpdate.Enabled = false;
                btnClose.Enabled = true;
            }
         }

         /// <summary>
         /// Asks the device to finish the download and waits up to 16 s; ReceiveEndFlash stores the
         /// reported block count before it signals.
         /// </summary>
         private bool EndFlashDownload()
         {
            _event.Reset();
            _Messaging.SendSystemDoEndFlashDownload(_id);
            return _event.WaitOne(16000, false);
         }

         /// <summary>
         /// Shows the step one instructions with an OK button, so the first click runs Connect.
         /// </summary>
         private void Flasher_Load(object sender, EventArgs e)
         {
             Progress.Visible = false; 
             Progress_Label.Visible = false;
             PrepareUser("OK");
             this.Show();
             this.Invalidate();
             this.Update();
         }

          /// <summary>
          /// Resets the instructions and enables the button with the given text, which selects the
          /// next branch in btnUpdate_Click.
          /// </summary>
          private void PrepareUser(string button_text)
         {
            Status.Text = "NORVIDOR4300 Flash Updater Version 2.2.1.0: Step 1";
            string t = "CAUTION: This flash updater is only for the NORVIDOR4312SP (12\") subwoofer. Do not use\n";
            t += "this flash updater with other NORVIDOR4300 models. Consult the Flash Updater Guide for more\ninformation. \n\nPlease prepare speaker for flash update:\n";
            t += "1. Disconnect the HiQnet (network) cables from the loudspeaker.\n";
            t += "2. Connect the USB cable from the loudspeaker to the computer.\n";
            t += "3. While holding the front power button, disconnect then reconnect the power cable.\n";
            t += "4. The speaker display should show 4 green LEDs blinking on/off. If not, repeat step 3.\n";
            t += "5. Click OK to continue.";
            Flasher_Label.Text = t;
            btnUpdate.Text = button_text;
            btnUpdate.ForeColor = Color.Black;
            btnUpdate.Enabled = true;
         }

         /// <summary>
         /// A reply whose source is not _id is ignored, so the waiting request times out instead of
         /// acting on it.
         /// </summary>
         private void ReceiveEndFlash(short nChecksum, short nNumberBlocks, byte nMemorySpace, byte nDestination, byte nSource, bool bGuaranteed)
         {
            if (nSource == _id)
            {
               _NumBlocks = (int)nNumberBlocks;
               _MemorySpace = (int)nMemorySpace;
               _event.Set();
            }
         }

         /// <summary>
         /// Accepts an identify from any source and takes its address as _id for all later
         /// requests.
         /// </summary>
         private void ReceiveNetworkIdentify(short nNetworkType, byte nDestination, byte nSource, bool bGuaranteed)
         {
            _event.Set();
            _id = nSource;
         }

         private void ReceiveStartFlash(byte nMemorySpace, byte nDestination, byte nSource, bool bGuaranteed)
         {
            if (nSource == _id)
            {
               _MemorySpace = (int)nMemorySpace;
               _event.Set();
            }
         }

         private void ReceiveWriteFlash(short nBlockNumber, byte nDestination, byte nSource, bool bGuaranteed)
         {
            if (nSource == _id)
            {
               _BlockNum = (int)nBlockNumber;
               _event.Set();
            }
         }

         /// <summary>
         /// Sends every defined address of Memory in runs of consecutive addresses, at most 127
         /// bytes each, with one acknowledged write per run. Returns false if any write is not
         /// acknowledged within 16 s, and true once no defined address remains.
         /// </summary>
         private bool SendProgramData(Memory Memory)
         {
            int bytesSent = 0;
            int nextUndefinedAddress = 0;
            int endAddress = 0;
            int startAddress = 0;
            while (true)
            {
               Thread.Sleep(1);
               // The search is asked from startAddress - 1; a result below startAddress means
               // nothing is left and ends the transfer.
               endAddress = nextUndefinedAddress = Memory.NextDefined(startAddress - 1);
               if (nextUndefinedAddress < startAddress)
               {
                  return true;
               }
               startAddress = nextUndefinedAddress;
               // The first byte of a run is already counted, so a run grows by at most 126 more.
               // With 256 consecutive defined addresses the runs are 127, 127 and 2 bytes, and
               // _BlockNum climbs by three.
               uint remaining = MSGPARAM_SYSTEM_DO_WRITE_FLASH_MAX_DATA_LENGTH - 1;
               while ((remaining != 0) && Memory.IsDefined(endAddress + 1))
               {
                  endAddress++;
                  remaining--;
               }
               if (endAddress < nextUndefinedAddress)
               {
                  endAddress = -1;
               }
               // The buffer is always full size; the length argument tells the device how many
               // leading bytes count.
               byte[] nData = new byte[MSGPARAM_SYSTEM_DO_WRITE_FLASH_MAX_DATA_LENGTH];
               int index = 0;
               // Copies the run and leaves startAddress one past its end, where the next search
               // resumes.
               while ((startAddress <= endAddress) && (startAddress >= nextUndefinedAddress))
               {
                  nData[index++] = Memory.Value(startAddress++);
               }
               // The event is reset before sending so that only this write's reply can release the
               // wait.
               _event.Reset();
               _Messaging.SendSystemDoWriteFlash(nextUndefinedAddress, (short)_BlockNum, (byte)((endAddress - nextUndefinedAddress) + 1), nData, _id);
               bytesSent += (endAddress - nextUndefinedAddress) + 1;
               if (!_event.WaitOne(16000, false))
               {
                  return false;
               }
               _BlockNum++;
               // Maps bytes sent onto the 0..79 bar with rounding: 127 of 256 bytes gives 79 ×
               // 0.496 + 0.5 = 39.7, so 39.
               int progressValue = (int)(79f * (((float)bytesSent) / ((float)Memory.NumberDefined())) + 0.5f);
               int currentValue = Progress.Value;
               // The form is repainted by hand here because this loop holds the UI thread.
               this.Refresh();
               if (progressValue != currentValue)
               {
                  Progress.Value = progressValue;
               }
            }
         }

         /// <summary>
         /// Acts on success only: hides Update, moves Close, shows the final instructions and
         /// closes any TSeriesApp, while false changes nothing. WriteData calls it directly, and it
         /// also serves as the TSeriesApp UpdateComplete handler.
         /// </summary>
         public void SpeakerFlashCompleted(bool success)
         {
             try
             {
                 if (success)
                 {
                     btnUpdate.Visible = false;
                     btnClose.Location = new System.Drawing.Point(209, 165);
                     Status.ForeColor = Color.Black;
                     //prepare user for next step
                     Status.Text = "NORVIDOR4300 Flash Updater: Completed";
                     string t = "• The speaker has been updated successfully.\n"; 
                     t += "• Set the DIP Switch to desired setting (Left, Right, Center, L Surround, R Surround, \n   C Surround, Left Extra, Right Extra).\n• Click Close and repeat the update process for each speaker in the system. \n";
                     t += "• Remember to use the correct flash updater for each NORVIDOR4300 model.\n";
                     t += "• After updating all speakers in the system, reconnect HiQnet cables and confirm\n   USB cable is connected to the LEFT speaker.";
                     Flasher_Label.Text = t;
                     Progress.Visible = false; Progress_Label.Visible = false;
                     btnUpdate.Enabled = false;
                     if (t_series != null)
                     {
                        t_series.DisconnectNetwork(false);
                        t_series.Close();
                     }
                 }
             }
             catch (Exception ex)
             {
                 MessageBox.Show(ex.ToString());
             }
         }

         /// <summary>
         /// Requests the erase and restarts _BlockNum at 0 for the new download, then waits up to
         /// 16 s for ReceiveStartFlash.
         /// </summary>
         private bool StartFlashDownload(byte MemorySpace)
         {
            _event.Reset();
            _Messaging.SendSystemDoStartFlashDownload(MemorySpace, _id);
            _BlockNum = 0;
            return _event.WaitOne(16000, false);
         }

         /// <summary>
         /// For each queued slot it starts (erases), sends the data, ends, and then requires the
         /// device's block count to equal the local count. Any failure shows an error, disconnects
         /// and returns with flash_completed still false.
         /// </summary>
         private void WriteData()
         {
            int i;
            for (i = 0; _passMem[i] != null; i++)
            {
               Programmer prog = _passMem[i];
               byte memoryspace = _passSpace[i];

               // The range 0..79 matches the scale SendProgramData uses for its progress value.
               Progress.Minimum = 0;
               Progress.Maximum = 79;
               Progress.Value = 0;
               switch (memoryspace)
               {
                  case 0x00:
                     Status.Text = "Erasing Digital Board Memory.";
                     break;
                  case 0x01:
                     Status.Text = "Erasing User Interface Memory.";
                     break;
                  case 0x02:
                     Status.Text = "Erasing Digital Board Flash Loader.";
                     break;
                  case 0x03:
                     Status.Text = "Erasing User Interface Flash Loader.";
                     break;
               }
               Status.Update();
               if (!StartFlashDownload(memoryspace))
               {
                  Status.Text = "Error Starting Download.";
                  Disconnect();
                  return;
               }

               switch (memoryspace)
               {
                  case 0x00:                    
                     Status.Text = "Updating Firmware.";
                     break;
                  case 0x01:
                     Status.Text = "Updating User Interface.";
                     break;
                  case 0x02:
                     Status.Text = "Updating Firmware Flash Loader.";
                     break;
                  case 0x03:
                     Status.Text = "Updating Firmware Flash Loader.";
                     break;
               }
               Status.Update();
               if (!SendProgramData(prog))
               {
                  Status.Text = "Error Sending Data.";
                  Disconnect();
                  return;
               }
               if (!EndFlashDownload())
               {
                  Status.Text = "Error Ending Download.";
                  Disconnect();
                  return;
               }
               // The count the device reports must equal the blocks acknowledged here; three
               // capped writes, for example, need a reported count of 3.
               if (_NumBlocks != _BlockNum)
               {
                  Status.Text = "Block Transfer Error.";
                  Disconnect();
                  return;
               }
               // The counters are cleared so that the next slot starts fresh.
               _NumBlocks = 0;
               _BlockNum = 0;
               _MemorySpace = 0;
            }
            // On success the connection is closed and the queue emptied before flash_completed is
            // set and completion is shown.
            Disconnect();
            for (i = 0; i < 4; i++)
            {
               _passMem[i] = null;
               _passSpace[i] = 0;
            }
            flash_completed = true;
            SpeakerFlashCompleted(true);
         }
    }
}
