/*
 * Updates the speaker's firmware over USB from a single form. The update button's caption selects
 * the next step. The flow goes from the preparation instructions, to connecting and waiting for
 * the device to identify itself, to reading the flash file and sending it in blocks, and finally
 * to a check run through TSeriesApp. Every device request follows one pattern: reset the shared
 * AutoResetEvent, send a message, then block in WaitOne until a receive handler sets it or a
 * timeout expires. The device id, the running block number and the parsed image pass between these
 * steps through fields.
 */
using System;
using System.Reflection;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection ;
using System.Windows.Forms;
using NORVIDOR_4312SP_2.__Firmware_Flasher;

namespace OBBERA.__Firmware_Flasher
{
    public class Flasher : Form
    {
        #region Constants

        /// <summary>
        /// Memory-space codes passed to StartFlashDownload; WriteData also switches on them to
        /// choose the erase and update status texts.
        /// </summary>
        const int MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_MAIN_MEM = 0;
        const int MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_UI_MEM = 1;
        const int MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_MAIN_LOADER_MEM = 2;
        const int MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_UI_LOADER_MEM = 3;

        /// <summary>
        /// Largest payload of one write message. SendProgramData sizes every buffer to this and
        /// never puts more than this many consecutive addresses in one block.
        /// </summary>
        const UInt32 MSGPARAM_SYSTEM_DO_WRITE_FLASH_MAX_DATA_LENGTH = 127;	// bytes

        #endregion

        #region vars

        /// <summary>
        /// Number of the next block to send. StartFlashDownload sets it to 0 and SendProgramData
        /// increments it after each acknowledged write.
        /// </summary>
        private int _BlockNum = 0;
        /// <summary>
        /// Handshake shared by every request and every receive handler; each request resets it
        /// before sending so an earlier Set cannot satisfy the new wait.
        /// </summary>
        private AutoResetEvent _event = null;
        /// <summary>
        /// Source address taken from the identify reply; the start, write and end handlers ignore
        /// replies from any other source.
        /// </summary>
        private Byte _id;
        private Int32 _MemorySpace = 0;
        private VALVAVEL.telvero.Networking.telveroMessaging _Messaging;
        /// <summary>
        /// Block count reported by the device's end-of-download reply, compared with _BlockNum to
        /// confirm nothing was lost.
        /// </summary>
        private Int32 _NumBlocks = 0;
        /// <summary>
        /// Memory-space code for each slot of _passMem, kept in step with it by index.
        /// </summary>
        private Byte[] _passSpace;
        /// <summary>
        /// Images to write, one per pass; WriteData stops at the first null slot.
        /// </summary>
        private Programmer[] _passMem;
        private VALVAVEL.telvero.Networking.Network _Router;
        /// <summary>
        /// Set only after every pass succeeds; it makes the next Retry or OK click start the
        /// TSeriesApp check instead of reconnecting over USB.
        /// </summary>
        private Boolean flash_completed = false;        
        private TELTANEX.DRADETIA.TSeries.TSeriesApp t_series;
        #endregion

        #region Controls

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.ProgressBar Progress;
        private System.Windows.Forms.Label Progress_Label;
        private System.Windows.Forms.Label Flasher_Label;
        private System.Windows.Forms.Label Status;
        private System.ComponentModel.IContainer components = null;

        #endregion

        public Flasher()
        {
            InitializeComponent();

            // Both tables get four slots, matching the four memory-space codes.
            _passMem = new Programmer[4];
            _passSpace = new Byte[4];
        }

        #region Methods and Functions

        private void btnClose_Click(object sender, EventArgs e)
        {
            // On the close path the TSeriesApp connection is dropped first, then the USB
            // connection, before the form closes.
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
            // The caption decides the step. "Update" flashes; "Retry" or "OK" either reconnects
            // over USB or, once flash_completed is true, starts the TSeriesApp check.
            if (btnUpdate.Text == "Update")
            {
                // Both buttons stay disabled while flashing, because the UI thread is held in
                // blocking waits until WriteData returns.
                btnUpdate.Enabled = false;
                btnUpdate.ForeColor = System.Drawing.Color.Gray;
                btnClose.Enabled = false;

                /////read the file
                Programmer prog = new Programmer();
                Stream my_stream = null;
                try
                {
                    // Looks for NORVIDOR4300.ini first and falls back to T-Series.ini; if neither
                    // opens, the update button stays disabled and only Close remains usable.
                    my_stream = new FileStream("NORVIDOR4300.ini", FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (Exception)
                {
                    try
                    {
                        my_stream = new FileStream("T-Series.ini", FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("Flash file not found.  Please consult users manual.");
                        btnUpdate.Enabled = false;
                        btnClose.Enabled = true;
                        return;
                    }
                }
                Byte[] streamBuffer = new Byte[my_stream.Length];
                my_stream.Read(streamBuffer, 0, (int)my_stream.Length);
                my_stream.Close();
                // Starts at -1, so the loop below handles one line fewer than the number of
                // carriage returns. For example, three CR-terminated lines give totalLines 2, and
                // only the first two are loaded.
                int totalLines = -1;

                for (int i = 0; i < streamBuffer.Length; i++)
                    if (streamBuffer[i] == 0x0D) totalLines++;


                int readLines = 0, index = 0, base_addr = 0;
                string data = "", addr = "";
                bool data_state = true;

                // Each line is collected character by character. The text before the first space
                // goes to data and the rest to addr.
                while (readLines < totalLines)
                {
                    if (streamBuffer[index] == 0x0D)
                    {
                        // Every completed line is loaded at a base 0x10000 higher than the one
                        // before: 0 for the first line, 0x10000 for the second, 0x20000 for the
                        // third.
                        prog.Load_Hex_Record(data, base_addr);
                        base_addr += 0x10000; 
                        data = "";
                        addr = "";
                        data_state = true;
                        readLines++;
                        // This increment plus the one at the bottom of the loop steps over the CR
                        // and the byte after it, which is the LF of a CRLF line ending.
                        index++;
                    }
                    else
                    {
                        if (streamBuffer[index] == 0x20)
                        {
                            data_state = false;
                            // The space itself is skipped; the character after it is read on the
                            // next pass, so a line break right after the space still ends the line.
                            index++;
                            continue;
                        }
                        if (data_state)
                            data += (char)streamBuffer[index];
                        else
                            addr += (char)streamBuffer[index];
                    }
                    index++;
                }

                // Clears every slot so that WriteData, which stops at the first null, runs only
                // the single pass filled in below.
                for (int i = 0; i < 4; i++)
                {
                    _passMem[i] = null;
                    _passSpace[i] = 0;
                }

                // Only slot 0 is used: the whole file goes to memory space 0, the main memory
                // code.
                _passMem[0] = prog;
                _passSpace[0] = 0;

                WriteData();
            }
            else if ((btnUpdate.Text == "Retry" || btnUpdate.Text == "OK") && flash_completed == false)
            {
                Flasher_Label.Text = "";
                btnUpdate.Text = "Update";
                btnUpdate.Enabled = false;
                btnUpdate.ForeColor = System.Drawing.Color.Gray;
                // Repaints before Connect, which blocks the UI thread for up to several seconds.
                Progress_Label.Update();
                this.Connect();
            }
            else if ((btnUpdate.Text == "Retry" || btnUpdate.Text == "OK") && flash_completed == true)
            {
                if (t_series != null)
                {
                    t_series.DisconnectNetwork(false);
                    t_series.Close();
                }
                // A new TSeriesApp is built for each attempt, and its result arrives through
                // SpeakerFlashCompleted.
                t_series = new TELTANEX.DRADETIA.TSeries.TSeriesApp(this);
                t_series.UpdateComplete += new TELTANEX.DRADETIA.TSeries.TSeriesApp.UpdateCompleteHandler(SpeakerFlashCompleted);
                t_series.ConnectNetwork();
            }
        }

        private void Connect()
        {
            try
            {
                // Does nothing while a router already exists; Disconnect or a failed open sets it
                // back to null so a later click can connect again.
                if (_Router == null)
                {
                    /////create the network
                    _Router = new VALVAVEL.telvero.Networking.Network();

                    // Created signalled, but the Reset before the identify wait clears that
                    // initial state.
                    _event = new AutoResetEvent(true);

                    int result = _Router.OpenUSBConnection(VALVAVEL.telvero.Networking.Network.TransportProtocol.UsbCdc, 0x1210, 0x0400);

                    // -1 from OpenUSBConnection is the only value treated as failure; any other
                    // value is taken to mean the device was found.
                    if (result != -1)
                    {
                        Status.Text = "NORVIDOR4300 Device found.  Connecting...";
                        Status.Update();
                    }
                    else
                    {
                        Status.Text = "NORVIDOR4300 Device not found.  Check your USB connections.";
                        Status.Update();
                        _Router = null;
                        // Keeps the not-found message visible for two seconds before PrepareUser
                        // replaces the instructions.
                        Thread.Sleep(2000);
                        this.PrepareUser("Retry");
                        return;
                    }
                    _Messaging = new VALVAVEL.telvero.Networking.telveroMessaging(_Router.OpenGUIConnection(VALVAVEL.telvero.Networking.Network.TransportProtocol.UsbCdc));
                    _Messaging.ReceiveNetworkIdentify += new VALVAVEL.telvero.Networking.telveroMessaging.ReceiveNetworkIdentifyHandler(ReceiveNetworkIdentify);
                    _Messaging.ReceiveSystemDidStartFlashDownload += new VALVAVEL.telvero.Networking.telveroMessaging.ReceiveSystemDidStartFlashDownloadHandler(ReceiveStartFlash);
                    _Messaging.ReceiveSystemDidEndFlashDownload += new VALVAVEL.telvero.Networking.telveroMessaging.ReceiveSystemDidEndFlashDownloadHandler(ReceiveEndFlash);
                    _Messaging.ReceiveSystemDidWriteFlash += new VALVAVEL.telvero.Networking.telveroMessaging.ReceiveSystemDidWriteFlashHandler(ReceiveWriteFlash);

                    // Reset before Start, so only an identify reply to this Start ends the wait,
                    // however quickly it comes.
                    _event.Reset();
                    _Messaging.Start();

                    // Waits up to 5 seconds for ReceiveNetworkIdentify, which also records _id.
                    // With no reply the speaker is assumed not to be in flash mode.
                    if (_event.WaitOne(5000, false))
                    {
                        Status.Text = "NORVIDOR 4300 Device found 'Update' to start flash.";
                        Status.Update();
                        btnUpdate.ForeColor = System.Drawing.Color.Black;
                        btnUpdate.Enabled = true;
                        Progress.Visible = true;
                        Progress_Label.Visible = true;
                    }
                    else
                    {
                        Status.Text = "The Device is not responding.  Check connections.";
                        Status.Update();

                        Flasher_Label.Text = "Your speakers may not be in flash mode.  Please try step one again.\n";
                        Flasher_Label.Update();

                        // Leaves the warning on screen for 10 seconds while the UI thread is
                        // blocked, then tears the connection down and restores step 1.
                        Thread.Sleep(10000);
                        Disconnect();
                        this.PrepareUser("OK");
                    }
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.ToString());
            }
        }

        private void Disconnect()
        {
            // The router and the messaging object are created together in Connect, so a non-null
            // _Router also means _Messaging is set.
            if (_Router != null)
            {
                _Messaging.NetworkTrace = false;
                _Messaging.Stop();

                // Removal works with a fresh delegate because delegates compare equal by target
                // and method.
                _Messaging.ReceiveNetworkIdentify -= new VALVAVEL.telvero.Networking.telveroMessaging.ReceiveNetworkIdentifyHandler(ReceiveNetworkIdentify);
                _Messaging.ReceiveSystemDidStartFlashDownload -= new VALVAVEL.telvero.Networking.telveroMessaging.ReceiveSystemDidStartFlashDownloadHandler(ReceiveStartFlash);
                _Messaging.ReceiveSystemDidEndFlashDownload -= new VALVAVEL.telvero.Networking.telveroMessaging.ReceiveSystemDidEndFlashDownloadHandler(ReceiveEndFlash);
                _Messaging.ReceiveSystemDidWriteFlash -= new VALVAVEL.telvero.Networking.telveroMessaging.ReceiveSystemDidWriteFlashHandler(ReceiveWriteFlash);

                _Messaging = null;
                _Router.CloseAllConnections();
                _Router = null;
                btnUpdate.Enabled = false;
                btnClose.Enabled = true;
            }
        }

        /// <summary>
        /// Asks the device to finish the download and waits up to 16 seconds. ReceiveEndFlash
        /// stores the device's block count in _NumBlocks before setting the event.
        /// </summary>
        private Boolean EndFlashDownload()
        {
            _event.Reset();
            _Messaging.SendSystemDoEndFlashDownload(_id);
            return (_event.WaitOne(16000, false));
        }

        private void Flasher_Load(object sender, EventArgs e)
        {
            Progress.Visible = false;
            Progress_Label.Visible = false;
            // Shows step 1 with an "OK" caption; since flash_completed is still false, the first
            // click runs Connect.
            this.PrepareUser("OK");
            
            // Forces the form to paint now, before any later click blocks the UI thread.
            this.Show();
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Resets the step 1 instructions and re-enables the button with the given caption, which
        /// chooses what the next click does.
        /// </summary>
        private void PrepareUser(string button_text)
        {
            Status.Text = "NORVIDOR4300 Flash Updater Version 2.5.0.0: Step 1";
            string user_text = "CAUTION: This flash updater is only for the NORVIDOR4328P (8\") loudspeaker. Do not use\n";
            user_text += "this flash updater with other NORVIDOR4300 models. Consult the Flash Updater Guide for more\ninformation. \n\nPlease prepare speaker for flash update:\n";
            user_text += "1. Disconnect the HiQnet (network) cables from the loudspeaker.\n";
            user_text += "2. Connect the USB cable from the loudspeaker to the computer.\n";
            user_text += "3. While holding the front power button, disconnect then reconnect the power cable.\n";
            user_text += "4. The speaker display should show 4 green LEDs blinking on/off. If not, repeat step 3.\n";
            user_text += "5. Click OK to continue.";
            Flasher_Label.Text = user_text;
            btnUpdate.Text = button_text;
            btnUpdate.ForeColor = System.Drawing.Color.Black;
            btnUpdate.Enabled = true;
        }

        private void ReceiveEndFlash(Int16 nChecksum, Int16 nNumberBlocks, Byte nMemorySpace, Byte nDestination, Byte nSource, bool bGuaranteed)
        {
            // Replies from any other source are ignored, so the waiting request keeps waiting
            // until it times out.
            if (nSource == _id)
            {
                _NumBlocks = nNumberBlocks;
                _MemorySpace = nMemorySpace;
                _event.Set();
            }
        }

        private void ReceiveNetworkIdentify( Int16 nNetworkType, Byte nDestination, Byte nSource, bool bGuaranteed )
        {
            // Unlike the other handlers this one does not filter by source; any identify reply
            // ends Connect's wait and replaces _id.
            _event.Set();
            _id = nSource;
        }

        private void ReceiveStartFlash(Byte nMemorySpace, Byte nDestination, Byte nSource, bool bGuaranteed)
        {
            if ( nSource == _id )
            {
                _MemorySpace = nMemorySpace;
                _event.Set();
            }
        }

        private void ReceiveWriteFlash(Int16 nBlockNumber, Byte nDestination, Byte nSource, bool bGuaranteed)
        {
            if (nSource == _id)
            {
                // Stores the device's block number; SendProgramData then increments it, so after
                // each acknowledgement _BlockNum is one past the acknowledged block.
                _BlockNum = nBlockNumber;
                _event.Set();
            }
        }


        /// <summary>
        /// Sends every defined address of the image as runs of consecutive addresses. Each run
        /// waits for its acknowledgement before the next is sent, and the method returns false on
        /// the first one that takes longer than 16 seconds.
        /// </summary>
        private Boolean SendProgramData(Memory Memory)
        {
            int nSent = 0;
            int Start;
            int End;
            int FirstUndefined = 0;

            while(true)
            {
                // Yields briefly between blocks.
                Thread.Sleep( 1 );

                // Starts from FirstUndefined - 1 so that an address equal to FirstUndefined can be
                // returned. A result below FirstUndefined means no defined addresses remain and
                // the transfer is complete.
                Start = Memory.NextDefined( FirstUndefined - 1 );
                if (Start < FirstUndefined)
                    return true;

                FirstUndefined = Start;
                End = Start;

                // One address is already in the block, so at most 126 more are added. With
                // addresses 0 to 299 defined, the blocks are 0–126, 127–253 and 254–299, carrying
                // 127, 127 and 46 bytes.
                int Size = (int)(MSGPARAM_SYSTEM_DO_WRITE_FLASH_MAX_DATA_LENGTH - 1);
                while((Size > 0) && (Memory.IsDefined(End + 1) == true) )
                {
                    End++;
                    Size--;
                }
                if( End < Start )
                    End = -1;

                Byte[] Buffer = new Byte[MSGPARAM_SYSTEM_DO_WRITE_FLASH_MAX_DATA_LENGTH];
                int BufferOffset = 0;
                // Copies the run into the buffer and leaves FirstUndefined at End + 1, where the
                // next search begins. The buffer is always 127 bytes; only the first (End-Start)+1
                // are counted in the message length.
                while( ( FirstUndefined <= End ) & ( FirstUndefined >= Start ) )
                    Buffer[BufferOffset++] = Memory.Value(FirstUndefined++);

                _event.Reset();
                _Messaging.SendSystemDoWriteFlash(Start, (Int16)_BlockNum, (Byte)((End-Start)+1), Buffer, _id);
                nSent += (End - Start) + 1;
                
                bool ok = _event.WaitOne(16*1000, false);

                if (!ok)
                {
                    return false;
                }
                
                _BlockNum++;

                // Scales the progress bar to the 0–79 range set in WriteData. For example, 254 of
                // 508 defined bytes sent gives 0.5 × 79 + 0.5 = 40.
                int NewProgress = (int)(((((float)nSent) / ((float)(Memory.NumberDefined()))) * 79) + 0.5f);
                int OldProgress = Progress.Value;
                // The UI thread is busy in this loop, so an explicit Refresh is the only way the
                // form repaints during the transfer.
                this.Refresh();
                if (NewProgress != OldProgress)
                {
                    Progress.Value = NewProgress;
                }
            }
        }

        // <summary>
        // Callback to inform GUI of flash completion
        // </summary>
        public void SpeakerFlashCompleted(bool success)
        {
            // Either way the TSeriesApp connection is closed. On failure the caption becomes
            // "Retry", and because flash_completed remains true the next click repeats only the
            // TSeriesApp check, not the flash.
            if (success) // update was complete and successful!
            {
                btnUpdate.Visible = false;
                btnClose.Location = new Point( 209,165);
                this.Status.ForeColor = System.Drawing.Color.Black;
                Status.Text = "NORVIDOR4300 Flash Updater: Completed";
                string user_text = "• The speaker has been updated successfully.\n";
                user_text += "• Set the DIP Switch to desired setting (Left, Right, Center, L Surround, R Surround, \n   C Surround, Left Extra, Right Extra).\n";
                user_text += "• Click Close and repeat the update process for each speaker in the system. \n";
                user_text += "• Remember to use the correct flash updater for each NORVIDOR4300 model.";
                user_text += "\n• After updating all speakers in the system, reconnect HiQnet cables and confirm\n   USB cable is connected to the LEFT speaker.";
                Flasher_Label.Text = user_text;
                if (t_series != null) t_series.DisconnectNetwork(false);
                t_series.Close();
                btnUpdate.Enabled = false;
            }
            else // update did not work!
            {
                this.Status.ForeColor = System.Drawing.Color.Red;
                this.Status.Text = "There Was An Error - Please Review Steps";
                this.btnUpdate.Text = "Retry";
                string user_text = "1. Disconnect the power cord.\n";
                user_text += "2. Make sure the loudspeaker DIP switch for ‘Left’ is up and all others down.\n";
                user_text += "3. Reconnect the power cord. The loudspeaker display will show an LED pattern, then\n    automatically turn off.";
                user_text += "\n4. When the display has turned off, press the front power button.\n5. Click OK to continue.";
                Flasher_Label.Text = user_text;
                if (t_series != null) t_series.DisconnectNetwork(false);
                t_series.Close();
                this.btnUpdate.ForeColor = System.Drawing.Color.Black;
                this.btnUpdate.Enabled = true;
            }
        }


        private Boolean StartFlashDownload(Byte MemorySpace)
        {
            _event.Reset();
            _Messaging.SendSystemDoStartFlashDownload(MemorySpace, _id);
            // The block counter is reset for each memory space, so the block numbers of every pass
            // begin at 0.
            _BlockNum = 0;
            return _event.WaitOne(16000, false);
        }


        /// <summary>
        /// Shows step 2 with an "OK" caption. Since WriteData sets flash_completed before calling
        /// this, the next click starts the TSeriesApp check.
        /// </summary>
        private void UpdateSpeakerType()
        {
            Progress.Visible = false;
            Progress_Label.Visible = false;
            Status.Text = "NORVIDOR4300 Flash Updater: Step 2";
            btnUpdate.Text = "OK";
            string user_text = "1. Disconnect the power cord.\n";
            user_text += "2. Make sure the loudspeaker DIP switch for ‘Left’ is up and all others down.\n";
            user_text += "3. Reconnect the power cord. The loudspeaker display will show an LED pattern, then\n    automatically turn off.";
            user_text += "\n4. When the display has turned off, press the front power button.\n5. Click OK to continue.";
            Flasher_Label.Text = user_text;
            btnUpdate.ForeColor = System.Drawing.Color.Black;
            btnUpdate.Enabled = true;
        }

        /// <summary>
        /// Runs one pass per filled slot: erase and start, send the data, end, then compare the
        /// block counts. Any failure sets an error status, disconnects and returns with
        /// flash_completed still false.
        /// </summary>
        private void WriteData()
        {
            for (int i = 0; _passMem[i] != null; i++)
            {
                Programmer passMem = _passMem[i];
                Byte passSpace = _passSpace[i];

                // Range 0–79 matches the scaling in SendProgramData.
                Progress.Minimum = 0;
                Progress.Maximum = 79;
                Progress.Value = 0;
                switch (passSpace)
                {
                    case MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_MAIN_MEM:
                        Status.Text = "Erasing Digital Board Memory.";
                        break;

                    case MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_UI_MEM:
                        Status.Text = "Erasing User Interface Memory.";
                        break;

                    case MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_MAIN_LOADER_MEM:
                        Status.Text = "Erasing Digital Board Flash Loader.";
                        break;

                    case MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_UI_LOADER_MEM:
                        Status.Text = "Erasing User Interface Flash Loader.";
                        break;
                }
                Status.Update();

                // The device erases the selected memory space as part of starting the download,
                // which is why the erase message is shown before this call.
                if (!StartFlashDownload(passSpace))
                {
                    Status.Text = "Error Starting Download.";
                    Disconnect();
                    return;
                }

                switch (passSpace)
                {
                    case MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_MAIN_MEM:
                        Status.Text = "Updating Firmware.";
                        break;

                    case MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_UI_MEM:
                        Status.Text = "Updating User Interface.";
                        break;

                    case MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_MAIN_LOADER_MEM:
                        Status.Text = "Updating Firmware Flash Loader.";
                        break;

                    case MSGPARAM_SYSTEM_DO_START_FLASH_DOWNLOAD_UI_LOADER_MEM:
                        Status.Text = "Updating Firmware Flash Loader.";
                        break;
                }
                Status.Update();

                if (!SendProgramData(passMem))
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
                // The device's count of received blocks must equal the number acknowledged here,
                // or the pass is rejected.
                if (_NumBlocks != _BlockNum)
                {
                    Status.Text = "Block Transfer Error.";
                    Disconnect();
                    return;
                }

                // Cleared so the next pass starts from clean counters.
                _NumBlocks = 0;
                _BlockNum = 0;
                _MemorySpace = 0;
            }

            // The USB connection is closed after the last pass, before the speaker is set up again
            // in step 2.
            Disconnect();

            for (int i = 0; i < 4; i++)
            {
                _passMem[i] = null;
                _passSpace[i] = 0;
            }
            flash_completed = true;
            UpdateSpeakerType();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed-size form without a control box, so the Close button is the usual way out
        /// and runs the network teardown in btnClose_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Flasher));
            this.Progress = new System.Windows.Forms.ProgressBar();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.Status = new System.Windows.Forms.Label();
            this.Progress_Label = new System.Windows.Forms.Label();
            this.Flasher_Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Progress
            // 
            this.Progress.Location = new System.Drawing.Point(159, 166);
            this.Progress.Name = "Progress";
            this.Progress.Size = new System.Drawing.Size(237, 17);
            this.Progress.TabIndex = 6;
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnUpdate.Enabled = false;
            this.btnUpdate.ForeColor = System.Drawing.Color.Black;
            this.btnUpdate.Location = new System.Drawing.Point(159, 189);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 22);
            this.btnUpdate.TabIndex = 7;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnClose.ForeColor = System.Drawing.Color.Black;
            this.btnClose.Location = new System.Drawing.Point(245, 189);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 22);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Status
            // 
            this.Status.BackColor = System.Drawing.Color.Transparent;
            this.Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Status.ForeColor = System.Drawing.Color.Black;
            this.Status.Location = new System.Drawing.Point(12, 6);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(454, 22);
            this.Status.TabIndex = 10;
            this.Status.Text = "NORVIDOR 4300 Flash Update Application";
            this.Status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Progress_Label
            // 
            this.Progress_Label.BackColor = System.Drawing.Color.Transparent;
            this.Progress_Label.ForeColor = System.Drawing.Color.Black;
            this.Progress_Label.Location = new System.Drawing.Point(102, 167);
            this.Progress_Label.Name = "Progress_Label";
            this.Progress_Label.Size = new System.Drawing.Size(55, 16);
            this.Progress_Label.TabIndex = 14;
            this.Progress_Label.Text = "Progress:";
            this.Progress_Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Flasher_Label
            // 
            this.Flasher_Label.BackColor = System.Drawing.Color.Transparent;
            this.Flasher_Label.Location = new System.Drawing.Point(14, 33);
            this.Flasher_Label.Name = "Flasher_Label";
            this.Flasher_Label.Size = new System.Drawing.Size(451, 128);
            this.Flasher_Label.TabIndex = 15;
            // 
            // Flasher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(479, 225);
            this.ControlBox = false;
            this.Controls.Add(this.Flasher_Label);
            this.Controls.Add(this.Progress_Label);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.Progress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Flasher";
            this.Text = "NORVIDOR 4328 2.5 Firmware Flasher";
            this.Load += new System.EventHandler(this.Flasher_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
