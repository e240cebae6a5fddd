/*
 * Represents one networked device in the designer: its address, online, locate and busy state, its
 * virtual devices, and per-product names and images read once from the ProductDefinitionNode
 * attribute on the concrete class. A node shares a messaging object with other nodes, hooks every
 * receive event when that object is assigned, drops each message whose source node differs from
 * its own address, and forwards the rest to the object found at the source address inside its
 * virtual devices. Device discovery runs as a chain: RequestData sends a virtual-device list
 * request, the reply rebuilds the collection and sends one describe per device, and each describe
 * acknowledgement counts down until the node stops being busy. The addressed constructors also
 * mark the node busy, and only the first Synchronize call releases that. User settings round-trip
 * through XML: SaveXml wraps ToXml, while FromXml rebuilds the virtual devices through
 * VirtualDeviceFactory.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;

using TELTANEX.VALRIBEX.AccessControl;
using TELTANEX.VALRIBEX.Networking;

namespace TELTANEX.VALRIBEX.Storage
{
	#region Node Abstract Class
	
	/// <summary>
	/// Abstract base for device nodes; derived classes supply the factories, the mute, solo and
	/// print behaviour, and virtual device 0, which must be a NodeManager for the members that
	/// reach NodeManager to work.
	/// </summary>
	public abstract class Node : IDisposable
	{
		#region Type Definations
		
		/// <summary>
		/// Apart from Normal (0), each value is a separate bit, so states can be OR-ed together;
		/// this class only stores the whole value and reports each assignment to the node manager.
		/// </summary>
		public enum enDeviceState : uint
		{
			Normal = 0,
			PaswordMismatch = 1,
			Clipping = 2,
			Fault = 4,
			Warning = 8
		}

		#endregion

		#region Events
		
		/// <summary>
		/// Raised by the Name setter only when the stored name actually changes.
		/// </summary>
		public delegate void NodeNameChangedHandler(Node node);
		public event NodeNameChangedHandler NodeNameChanged;
		
		/// <summary>
		/// Raised on every ProductIndex assignment, including the one made while loading XML, even
		/// if the value is the same.
		/// </summary>
		public delegate void NodeProductIndexChangedHandler(Node node);
		public event NodeProductIndexChangedHandler NodeProductIndexChanged;
		
		/// <summary>
		/// Raised on every Online assignment, whether or not the value changed.
		/// </summary>
		public delegate void NodeOnlineStatusChangedHandler(Node node);
		public event NodeOnlineStatusChangedHandler NodeOnlineStatusChanged;
		
		/// <summary>
		/// Raised on every Address assignment, including the one made inside each addressed
		/// constructor.
		/// </summary>
		public delegate void NodeAddressChangedHandler(Node node);
		public event NodeAddressChangedHandler NodeAddressChanged;
		
		/// <summary>
		/// Raised only when the busy count moves from 0 to 1 or from 1 back to 0, not on nested
		/// changes.
		/// </summary>
		public delegate void NodeBusyStatusChangedHandler(Node node);
		public event NodeBusyStatusChangedHandler NodeBusyStatusChanged;

        /// <summary>
        /// LoadXml hands the file name to this event instead of reading the file itself; a
        /// subscriber returns whether the load succeeded.
        /// </summary>
        public delegate bool NodeDeviceLoadRequestHandler(Node node, string Filename);
        public event NodeDeviceLoadRequestHandler NodeDeviceLoadEvent;

		#endregion

		#region Member Variables (Private)
		
		// network address
		private ushort _Address;

		// product index (mulit-product hardware, say like a console)
		private byte  _ProductIndex = 0;
		
		// last flags used to control some backwards compatiblity
		private ushort _LastFlags;

		// is this node connected to the network
		private bool _Online = false;
		
		// is locate active
		private bool _Locate = false;
       
		// pointer to the messaging interface
        private IQMessaging _Messaging = null;
        
        // what's going on in this node.
        private enDeviceState _CurrentState  = enDeviceState.Normal;

        /// <summary>
        /// Set by both addressed constructors so that the busy count they take is released exactly
        /// once, by the first Synchronize call.
        /// </summary>
        private bool _ConstructorSetBusy = false;
        
        #endregion
		
		#region Member Variables (Shared)
		
		/// <summary>
		/// Class name used only while there are no virtual devices; once any exist, the ClassName
		/// getter and the _ClassName setter go through virtual device 0 instead.
		/// </summary>
		private string __ClassName;
		
		/// <summary>
		/// These per-product arrays are indexed by ProductIndex and filled by Initalize; they stay
		/// null when the concrete class has no ProductDefinitionNode attribute or when the copy
		/// constructor is used.
		/// </summary>
		private string[]	 _ProductNames = null;
		private Image[]	 _ToolBoxImages = null;
		private Image[]	 _SystemViewImages = null;
		private Image[]	 _WireingImages = null;
		private Image[]	 _TreeViewImages = null;
		
		#endregion
		
		#region Member Variables (Protected)
		
        /// <summary>
        /// Stored and returned by the ACI property; no other member here reads it.
        /// </summary>
        private AccessControlInfo _aci = null;

		//shows busy icon when things are happening
		private ManualResetEvent _Busy = new ManualResetEvent(true);

		//collection of virtual devices within this device
		private VirtualDeviceCollection _VirtualDevices = new VirtualDeviceCollection();

		//icon position on system view page
		private Point _Location = new Point(-500,-500);

        //store the name of this device
		private string _Name = "";
		
		// busy counter
		private int	_busycount = 0;
		
        // VirutalDevice Counter for getVdList
        private int VDcounter = 0;

		#endregion

		#region Constructors, Static Constructors, and Basic Framework


        /// <summary>
        /// Copies only the raw address, online and locate fields through Assign; it runs neither
        /// Initalize nor any setter, so no events fire, no messaging or log handlers are hooked,
        /// and the product arrays stay null.
        /// </summary>
        public Node(Node node)
        {
            // Assign is virtual, so an override in a derived class runs here before that derived
            // class's own constructor body.
            Assign(node);
        }
        
		/// <summary>
		/// The order of steps matters: Messaging must be set before Online, because the Online
		/// setter sends an event-log subscription and that send does nothing while Messaging is
		/// still null.
		/// </summary>
		public Node(ushort address, bool online, IQMessaging msg)
		{
            //queue setting this NOT busy until after the configuartion round.
            this.Busy = true;

            //setup for our call to SetComplete
            this._ConstructorSetBusy = true;

			// Runs before any property is set so that the class name and the product arrays exist
			// before anything reads them.
			Initalize();

			Address = address;
			Messaging = msg;
			Online = online;

			// Subscribes to the global log so entries for this address reach NewLogEvent; Dispose
			// removes this handler again.
			TeltaNexLog.NewLogEvent += new NewLogEventDelegate(TeltaNexLog_NewLogEvent);
		}
		
		/// <summary>
		/// Same sequence as the other addressed constructor, followed by loading settings from the
		/// reader; FromXml compares the file's class name with the one Initalize just stored, so
		/// Initalize has to run first.
		/// </summary>
		public Node(ushort address, bool online, IQMessaging msg, XmlTextReader r)
		{
            //make busy until we start
            this.Busy = true;

            //queue up the SetComplete value
            this._ConstructorSetBusy = true;

			Initalize();

			Address = address;
			Messaging = msg;
			Online = online;
			// FromXml takes and releases its own busy count, so on a successful load the count is
			// back to the 1 taken above.
			FromXml(r);
			
			TeltaNexLog.NewLogEvent += new NewLogEventDelegate(TeltaNexLog_NewLogEvent);
		}
		
		[Obsolete("This function will be removed from future Versions. Use the copy constructor and 'Assign()' instead", false)]
		public virtual Node Copy()
		{
			return null;
		}
		
        /// <summary>
        /// Copies the fields directly rather than through their setters, so no change events fire
        /// and no messaging subscription is made.
        /// </summary>
        public virtual void Assign(Node node)
        {
            _Address = node._Address;
            _Online = node._Online;
            _Locate = node._Locate;
        }
        
        /// <summary>
        /// Reads ProductDefinitionNode attributes declared on the runtime type itself (inherited
        /// ones are excluded) and fills the class name, product names and the four image arrays
        /// from manifest resources scoped to that type's namespace.
        /// </summary>
        private void Initalize()
		{
			// load static device properties (only done once per device class type)
			
			// product name
			// toolbox image
			object[] attrs =  GetType().GetCustomAttributes(typeof(ProductDefinitionNode), false);
	        // When the class has no such attribute the loop body never runs, so the class name and
	        // every per-product array stay null.
	        foreach (ProductDefinitionNode pd in attrs)
	        {
	        	// get name of the Node Manager
	        	_ClassName = pd.NodeManagerClassName;

                // One stream variable is reused for every resource lookup in the four image loops
                // below.
                System.IO.Stream strm = null;

	        	// add all the prducts (for multi-product hardware)
                _ProductNames = new string[pd.Products.Length];
		       	// Names are copied in attribute order, so position i in _ProductNames matches
		       	// ProductIndex i.
		       	int i = 0;
		       	foreach(string s in pd.Products)
				{
	                _ProductNames[i++] = s;
				}
	
				// load all the toolbox images
                _ToolBoxImages = new Image[pd.ToolBoxImages.Length];
                // The counter advances only when a resource is found; for example, image names [a,
                // b, c] with b missing give [imageA, imageC, null].
                i = 0;
                foreach (string s in pd.ToolBoxImages)
                {
                    strm = this.GetType().Assembly.GetManifestResourceStream(this.GetType(), s);
                    if (strm != null)
                        _ToolBoxImages[i++] = Bitmap.FromStream(strm) as Bitmap;
                }

                // load all the SystemView images
                _SystemViewImages = new Image[pd.SystemViewImages.Length];
                i = 0;
                foreach (string s in pd.SystemViewImages)
                {
                    strm = this.GetType().Assembly.GetManifestResourceStream(this.GetType(), s);
                    if (strm != null)
                        _SystemViewImages[i++] = Bitmap.FromStream(strm) as Bitmap;
                }

                // load all the WireingImages images
                _WireingImages = new Image[pd.WireingImages.Length];
                i = 0;
                foreach (string s in pd.WireingImages)
                {
                    strm = this.GetType().Assembly.GetManifestResourceStream(this.GetType(), s);
                    if (strm != null)
                        _WireingImages[i++] = Bitmap.FromStream(strm) as Bitmap;
                }

                // load all the TreeViewImages images
                _TreeViewImages = new Image[pd.TreeViewImages.Length];
                i = 0;
                foreach (string s in pd.TreeViewImages)
                {
                    strm = this.GetType().Assembly.GetManifestResourceStream(this.GetType(), s);
                    if (strm != null)
                        _TreeViewImages[i++] = Bitmap.FromStream(strm) as Bitmap;
                }
           }
	     }
		
		#endregion
		
		#region Finding objects
		
		/// <summary>
		/// The vd part of the address selects the virtual device, and that device resolves the rest
		/// of the address; the result is null when the collection yields no device for that index.
		/// </summary>
		public Object FindObjectByAddress(IQNetAddress Addr)
		{
			VirtualDevice vd = VirtualDevices[Addr.vd];
			if (vd != null)
			{
				return vd.FindObjectByAddress(Addr);
			}
			return null;
		}
		
		#endregion
		
		#region XML Saving and Loading

		// this function stores user configurable settings of this device
		// current functions stores only the name and location, the rest if idientified
		// when the user puts the device online or uploads configuation from a device
		public virtual void ToXml(XmlTextWriter w)
		{
            // Writes a Node element with Name, ClassName and Address attributes, a ProductIndex
            // element, a Location element holding X and Y, and one VIRTUAL_DEVICE element per
            // virtual device carrying a VD_INDEX attribute around that device's own output.
            try
            {
                // start the device node
                w.WriteStartElement("Node");

                // node attributes
                w.WriteAttributeString("Name", this.Name);
                w.WriteAttributeString("ClassName", this.ClassName);
                w.WriteAttributeString("Address", this.Address.ToString());

                // node productid
                w.WriteElementString("ProductIndex", this.ProductIndex.ToString());

                // location element
                w.WriteStartElement("Location");
                w.WriteElementString("X", null, _Location.X.ToString());
                w.WriteElementString("Y", null, _Location.Y.ToString());
                w.WriteEndElement();

                // save vd information
                foreach (VirtualDevice vd in this.VirtualDevices.Collection)
                {
                    w.WriteStartElement("VIRTUAL_DEVICE");
                    w.WriteAttributeString("VD_INDEX", null, vd.Index.ToString());
                    vd.ToXml(w);
                    w.WriteEndElement();
                }

                // cleanup node element
                w.WriteEndElement();
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged; SaveXml is the caller that turns it into a
                // false return.
                throw;
            }
		}
        
		// this function loads user configurable settings of this device
		public virtual void FromXml(XmlTextReader r)
		{
			// Takes a busy count that both exit paths give back: the class-mismatch branch
			// releases it before throwing, and the finally block releases it otherwise.
			this.Busy = true;

            // SaveXml wraps the Node element in a NODE element; when the reader is positioned on
            // that wrapper, one Read moves it onward before the attributes are read.
            if (r.Name == "NODE")
            {
                r.Read();
            }

            // The file's class name has to equal this node's class name; otherwise the user sees a
            // message box and the load stops with an exception before anything is changed.
            if (_ClassName != r.GetAttribute("ClassName"))
            {
                this.Busy = false;
                MessageBox.Show("The file that you are trying to load does not match the destination device type.", "System Architect Load Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                throw new Exception("FromXml filed because the ClassName was different than the target.");
            }
            
            try
            {
                // The name is held back until virtual device 0 has been loaded, because the Name
                // getter reads it from that device.
                string name = r.GetAttribute("Name");
                // Setting Address here raises NodeAddressChanged before any virtual device is
                // rebuilt.
                this.Address = XmlConvert.ToUInt16(r.GetAttribute("Address"));

                // dispose/clear out the virtual devices
                this.VirtualDevices.Dispose();

				while (r.Read())
				{
					// Empty elements are skipped entirely, so a self-closing ProductIndex, X or Y
					// element leaves the current value unchanged.
					if (r.IsEmptyElement == false)
					{
						if (r.NodeType == XmlNodeType.Element)
						{
							switch (r.Name)
							{
								case "ProductIndex":
                                    // Goes through the ProductIndex setter, so
                                    // NodeProductIndexChanged fires while loading.
                                    this.ProductIndex = XmlConvert.ToByte(r.ReadString());
									break;
								case "X":
									// X and Y are parsed as 16-bit values, so a value outside
									// -32768 to 32767 makes XmlConvert throw.
									_Location.X = XmlConvert.ToInt16(r.ReadString());
									break;
								case "Y":
									_Location.Y = XmlConvert.ToInt16(r.ReadString());
									break;
                                // A device missing from the collection is created through
                                // VirtualDeviceFactory, then loaded from the reader by its own
                                // FromXml.
                                case "VIRTUAL_DEVICE":
                                    // get the vd index
                                    byte index = XmlConvert.ToByte(r.GetAttribute("VD_INDEX"));

                                    // see if we have a copy of it, if not, make an instance of it
                                    if (!this.VirtualDevices.Contains(index))
                                        this.VirtualDevices.Add(this.VirtualDeviceFactory(index));
									// load our setting
                                    this.VirtualDevices[index].FromXml(r);

                                    // if this is the first vd, set the name of our device to that
                                    if (index == 0)
                                        this.Name = name;

                                    // If the file contains no virtual device 0, the name read from
                                    // the file is never applied.
                                    break;
							}
						}
						else if (r.NodeType == XmlNodeType.EndElement)
						{
							// Reaching the end of a Node element ends the loop, leaving the reader
							// on that end tag.
							if (r.Name == "Node")
								break;
						}
					}
				}

			}
			finally
			{
				this.Busy = false;
			}
		}
		
		/// <summary>
		/// Setting Messaging to null unhooks every network handler; the log handler and the virtual
		/// devices are released after that.
		/// </summary>
		public virtual void Dispose()
		{
			Messaging = null;
			// Removing a newly created delegate works because delegate removal compares the target
			// and the method, not the delegate instance.
			TeltaNexLog.NewLogEvent -= new NewLogEventDelegate(TeltaNexLog_NewLogEvent);
			this._VirtualDevices.Dispose();
		}
		#endregion
		
		#region Execute Method & Helpers
		
		/// <summary>
		/// Writes an HTML report to Temp\Print.htm under the application folder and opens it with
		/// the shell; the current directory is switched to that folder so the JPEG files written
		/// during printing land beside the page and their relative img paths resolve.
		/// </summary>
		public void Print()
		{
			string path = Application.StartupPath + @"\Temp\";
			string current = System.IO.Directory.GetCurrentDirectory();
			if (!System.IO.Directory.Exists(path))
				System.IO.Directory.CreateDirectory(path);
			// The previous directory is restored in the outer finally block even if writing the
			// report fails.
			System.IO.Directory.SetCurrentDirectory(path);
			try
			{
				string printfilename = "Print.htm";
				StreamWriter printfile = File.CreateText(printfilename);
				try
				{
					object[] args = new object[]{printfile};
					// Runs the print command, which writes this node's section first and then each
					// virtual device's section in insertion order.
					this.Execute("print",args);
				}
				finally
				{
					printfile.Close();
				}
				
				// The file is opened only if it exists after the writer has closed it.
				FileInfo file = new FileInfo(printfilename);
				if (file.Exists)
					System.Diagnostics.Process.Start(file.FullName);
			}
			finally
			{
				System.IO.Directory.SetCurrentDirectory(current);
			}
		}
		
		/// <summary>
		/// Saves the system-view image for the current product as Image&lt;address&gt;.jpg in the
		/// current directory and writes a heading with a matching img tag; for address 5 the file
		/// is Image5.jpg.
		/// </summary>
		protected virtual void Print(StreamWriter s)
		{
			// make image
			string imagename = "Image" + this.Address + ".jpg";
			Image image = this.SystemViewImage;
			image.Save(imagename, System.Drawing.Imaging.ImageFormat.Jpeg);

			// output html
			s.Write(	
				"<p><font size=6>Device (" + this.Address + "): " + this.Name + "</font></p>" +
				"<img src=" + imagename + ">");
		}
		
		/// <summary>
		/// Dispatches a command matched case-insensitively; arguments are unboxed with exact casts,
		/// so each one must be boxed as exactly that type (an int passed where a byte is expected
		/// throws InvalidCastException), and an unknown command throws.
		/// </summary>
		public virtual bool Execute(string cmd, params object[] args)
		{
			bool ret = true;
			// execute the device command
			switch (cmd.ToLower())
			{
				case "print":
					this.Print((StreamWriter)args[0]);
					// Every virtual device gets the print command even after one reports false;
					// the overall result is false if any of them does.
					foreach(Object o in this.VirtualDevices.InsertOrderedCollection)
					{
						if (o.Execute(cmd, args) == false)
							ret = false;
					}
					break;
				
				case "locate":
					// Any argument other than on, in any letter case, switches locate off.
					if (((string)args[0]).ToLower() == "on")
						Locate(true);
					else
						Locate(false);
					break;
					
				case "unmuteall":
					this.UnMute();
					return true;
					
				case "muteall":
					this.Mute();
					return true;
					
				case "mute":
					// In this base class, mute, unmute and solo all return false unless a derived
					// class overrides them.
					return this.Mute( (int)args[0], (eChannelType) args[1] );
					
				case "unmute":
					return this.UnMute( (int) args[0], (eChannelType) args[1] );
					
				case "soloall":
					this.Solo();
					return true;
					
				case "solo":
					return this.Solo( (int) args[0], (eChannelType) args[1] );

					
				case "recallaction":
					// The configuration number defaults to 0 and is taken from a third argument
					// only when exactly three arguments are passed.
					byte confignum = 0x00;
					if (args.Length == 3)
						confignum = (byte)args[2];
					// Recalls are delegated to the node manager, which is virtual device 0.
					return this.NodeManager.SendRecall( (byte) args[0], (ushort) args[1], confignum);
					
				
				case "recallvenue":
					return this.NodeManager.SendVenueRecall( (UInt16) args[0] );

				default:
					throw new Exception("Unknown command:'" + cmd + "'");
			}
			
			return ret;
		}

		#endregion
		
		#region Locate
		
		/// <summary>
		/// Does nothing while offline or without messaging, and in that case the locate flag is
		/// left unchanged; otherwise it sends to the device's own address and then to address
		/// 0xffff, passing 0xffff as the first argument to switch on and 0x0000 to switch off.
		/// </summary>
		public virtual void Locate(bool on)
		{
			if (this.Online && _Messaging != null)
        	{
				if (on == true)
				{
                    // locate target device
					_Messaging.SendLocate(0xffff, _Messaging.FindGuidForNode(this.Address), this.IQAddress);
					// Sent a second time to address 0xffff, matching the off branch below.
					_Messaging.SendLocate(0xffff, _Messaging.FindGuidForNode(this.Address), new IQNetAddress(0xffff));
				}
				else
				{
					// stop locating target device
					_Messaging.SendLocate(0x0000, _Messaging.FindGuidForNode(this.Address), this.IQAddress);
					_Messaging.SendLocate(0x0000, _Messaging.FindGuidForNode(this.Address), new IQNetAddress(0xffff)); //to end locate on all system architects
				}
				// The flag is recorded only after the messages have been sent.
				_Locate = on;
			}
		}
		
		#endregion
		
		#region Solo
		
		/// <summary>
		/// The base solo, mute and unmute methods send nothing; derived classes override them to
		/// act on the device.
		/// </summary>
		public virtual void Solo()
		{
			if (_Messaging == null)
				return;
		}
		
		/// <summary>
		/// Returns false whether or not messaging is set.
		/// </summary>
		public virtual bool Solo(int Number, eChannelType Type)
		{
			if (_Messaging == null)
				return false;
			return false;
		}
		
		#endregion
		
		#region Mute
		
		/// <summary>
		/// The base version sends nothing.
		/// </summary>
		public virtual void Mute()
		{
			if (_Messaging == null)
				return;
		}
		
		/// <summary>
		/// Returns false whether or not messaging is set.
		/// </summary>
		public virtual bool UnMute(int Number, eChannelType Type)
		{
			if (_Messaging == null)
				return false;
			return false;
		}
		
		/// <summary>
		/// The base version sends nothing.
		/// </summary>
		public virtual void UnMute()
		{
			if (_Messaging == null)
				return;
		}
		
		/// <summary>
		/// Returns false whether or not messaging is set.
		/// </summary>
		public virtual bool Mute(int Number, eChannelType Type)
		{
			if (_Messaging == null)
				return false;
			return false;
		}
		
		#endregion
        
        #region Save/Load in Netwrok thread
        
        //This function will save the configruation of this device (and it's VirtualDevice Children)
        //in the local thread (so it's not prone the race conditions we had in v1.22
        public bool SaveXml(string filename)
        {
            // filename is limited to 259 total characters
            if (filename.Length > 259) 
            {
                // When the path is too long the user is told so and no file is created.
                MessageBox.Show(   
                                   "File was NOT saved. Invalid path and/or file name", 
                                   "Invalid file name",        
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Stop,
                                   MessageBoxDefaultButton.Button1,
                                   MessageBoxOptions.ServiceNotification
                               );
                return false;
            }

            // Produces a Device root holding a NODE element, which in turn holds the Node element
            // written by ToXml; FromXml steps over the NODE wrapper when it meets it.
            bool retVal = true;
            // open our file for writing..
            XmlTextWriter writer = new XmlTextWriter(filename, null);
            writer.Formatting = Formatting.Indented;

            try
            {
                // save DEVICE NODE
                writer.WriteStartElement("Device");
                writer.WriteStartElement("NODE");
                this.ToXml(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            catch (Exception exc)
            {
                // Write errors are logged and reported as false instead of propagating.
                retVal = false;
                TeltaNexLog.Log(exc);
            }
            finally
            {
                if (writer != null)
                {
                    // Closing the writer flushes whatever was written, so a failed save can still
                    // leave a partial file behind.
                    writer.Close();
                }
            }

            return retVal;
        }
        
        /// <summary>
        /// The load itself is left to subscribers of NodeDeviceLoadEvent; with several subscribers,
        /// Invoke returns the last one's result, and with none the result is false.
        /// </summary>
        public bool LoadXml(string filename)
        {
            bool success = false;
            if (this.NodeDeviceLoadEvent != null)
                success = this.NodeDeviceLoadEvent.Invoke(this, filename);

            return success;
        }

        #endregion

		#region Factory Methods
		
		/// <summary>
		/// The base factories return null; FromXml and ReceiveGetVdListInfo call
		/// VirtualDeviceFactory, and the object-list handler calls ObjectFactory, so derived
		/// classes must override these.
		/// </summary>
		public virtual VirtualDevice VirtualDeviceFactory(byte vdIndex)
		{
			return null;
		}
		
		/// <summary>
		/// Called with the address already masked to its low 24 bits and with the vd index taken
		/// from the message source.
		/// </summary>
		public virtual Object ObjectFactory(ushort ClassID, uint Address, byte vdIndex)
		{
			return null;
		}
		
		public virtual StateVariable StateVariableFactory(ushort ClassID, ushort Index, Object o)
		{
			return null;
		}
		
		public virtual FormProxy FormFactory(DeskTopCollection dc, FormId formId, FormTypes formType)
		{
			return null;
		}
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// A fixed value in the base class; derived classes may override it.
		/// </summary>
		[Browsable(false),XmlIgnore()]
		public virtual string ProductExtension
		{
			get
			{
				return "TeltaNex";
			}
		}

		/// <summary>
		/// Flags from the most recent message that came from this node and was accepted by one of
		/// the handlers below.
		/// </summary>
		[Browsable(false), XmlIgnore()]
		public ushort LastFlags
		{
			get
			{
				return _LastFlags;
			}
		}

		/// <summary>
		/// A direct cast of virtual device 0, so it throws if that device is not a NodeManager.
		/// </summary>
		[Browsable(false), XmlIgnore()]
		public NodeManager NodeManager
		{
			get
			{
				return (NodeManager)this.VirtualDevices[0];
			}
		}
		
		/// <summary>
		/// Unlike Name, this setter also tells the node manager about the change, so virtual device
		/// 0 must exist for it to work.
		/// </summary>
		[Description("The name of this device.")]
		[XmlIgnore()]
		public string DeviceName
		{
			get
			{
				return this.Name;
			}
			
			set
			{
				this.Name = value;
				this.NodeManager.FireChangeNotification(this, NodeManager.eConfigStateFlags.NameChange );
			}
		}
		
		/// <summary>
		/// Virtual device 0's name wins whenever any virtual device exists; the stored field is
		/// used only while the collection is empty.
		/// </summary>
		[Browsable(false)]
		public string Name
		{
			get
			{
				if (this.VirtualDevices.Count > 0)
					return this.VirtualDevices[0].Name;
			
				return _Name;
			}
	
			set
			{
				// The comparison is with the stored field, and the setter copies the new name into
				// virtual device 0 only when that device's name differs, then raises
				// NodeNameChanged.
				if (_Name != value)
				{
					_Name = value;
					if (this.VirtualDevices.Count > 0)
					{
						if (this.VirtualDevices[0].Name != _Name)
							this.VirtualDevices[0].Name = _Name;
					}
	
					if (NodeNameChanged != null)
						NodeNameChanged(this);
				}
			}
		}
		
		/// <summary>
		/// Writes go to virtual device 0 when one exists, otherwise to the field, mirroring how
		/// ClassName is read.
		/// </summary>
		protected internal string _ClassName
		{
			get
			{
				return ClassName;
			}
			
			set
			{
				if (this.VirtualDevices.Count > 0)
					this.VirtualDevices[0]._ClassName = value;
				else
					this.__ClassName = value;
			}
		}
		
		public string ClassName
		{
			get
			{
				if (this.VirtualDevices.Count > 0)
					return this.VirtualDevices[0].ClassName;
				
				return __ClassName; 
			}
		}
		
		[Browsable(false)]
		[Description("The location of the Device on System View.")]
		public Point Location
		{
			get
			{
				return _Location;
			}
			
			set
			{
				_Location = value;
			}
		}
		
		[Browsable(false)]
		public byte ProductIndex
		{
			get
			{
				return _ProductIndex;
			}
			
			// The value is not range-checked; it must be below the length of each per-product
			// array for ProductName and the image getters to work.
			set
			{
				_ProductIndex = value;

				if (NodeProductIndexChanged != null)
					NodeProductIndexChanged(this);
			}
		}
		
		[Browsable(false)]
		public string ProductName
		{
			get
			{
				return (this._ProductNames[this._ProductIndex]);
			}
		}
		
		[Browsable(false)]
		public Image ToolBoxImage
		{
			get
			{
				return (this._ToolBoxImages[this._ProductIndex]);
			}
		}
		
		[Browsable(false)]
		public Image SystemViewImage
		{
			get
			{
				return (this._SystemViewImages[this._ProductIndex]);
			}
		}
		
		[Browsable(false)]
		public Image WireingImage
		{
			get
			{
				return (this._WireingImages[this._ProductIndex]);
			}
		}
		
		[Browsable(false)]
		public Image TreeViewImage
		{
			get
			{
				return (this._TreeViewImages[this._ProductIndex]);
			}
		}

        [Browsable(false)]
        public AccessControlInfo ACI
        {
            get
            {
                return _aci;
            }

            set
            {
                _aci = value;
            }
        }

		/// <summary>
		/// The node's only link to the network; assigning it subscribes every receive handler
		/// below, and assigning null unsubscribes them.
		/// </summary>
		[Browsable(false)]
		public IQMessaging Messaging
		{
			get
			{
				return _Messaging;
			}
			
			set
			{
				// Assigning the same instance again, or null when already null, is a no-op, so
				// handlers are never subscribed twice.
				if (_Messaging == value)
					return;
				
				// hook up net events to local handlers
				if (value != null)
				{
					// Replacing one instance with another first runs the null branch through this
					// same setter, which unhooks the old instance before the new one is hooked.
					if (_Messaging != null)
						Messaging = null;
					_Messaging = value;
						
					// Subscriptions
	
					_Messaging.ReceiveMultiSvSet += new IQMessaging.ReceiveMultiSvSetHandler(NetworkReceive_MultiSvSet);
					_Messaging.ReceiveMultiObjectSvSet += new IQMessaging.ReceiveMultiObjectSvSetHandler(NetworkReceive_MultiObjectSvSet);
					_Messaging.ReceiveMultiSvSetPercent += new IQMessaging.ReceiveMultiSvSetPercentHandler(NetworkReceive_MultiSvSetPercent);
					_Messaging.ReceiveMultiSvGet += new IQMessaging.ReceiveMultiSvGetHandler(NetworkReceive_MultiSvGet);
					_Messaging.ReceiveMultiSvGetInfo += new IQMessaging.ReceiveMultiSvGetInfoHandler(NetworkReceive_MultiSvGetInfo);
					_Messaging.ReceiveMultiSvGetPercent += new IQMessaging.ReceiveMultiSvGetPercentHandler(NetworkReceive_MultiSvGetPercent);
					_Messaging.ReceiveMultiSvGetPercentInfo += new IQMessaging.ReceiveMultiSvGetPercentInfoHandler(NetworkReceive_MultiSvGetPercentInfo);
					_Messaging.ReceiveMultiSvGetValueString += new IQMessaging.ReceiveMultiSvGetValueStringHandler(NetworkReceive_MultiSvGetValueString);
					_Messaging.ReceiveMultiSvGetValueStringInfo += new IQMessaging.ReceiveMultiSvGetValueStringInfoHandler(NetworkReceive_MultiSvGetValueStringInfo);
					_Messaging.ReceiveMultiSvBump += new IQMessaging.ReceiveMultiSvBumpHandler(NetworkReceive_MultiSvBump);
					_Messaging.ReceiveMultiSvBumpPercent += new IQMessaging.ReceiveMultiSvBumpPercentHandler(NetworkReceive_MultiSvBumpPercent);
					_Messaging.ReceiveRequestAddress += new IQMessaging.ReceiveRequestAddressHandler(NetworkReceive_RequestAddress);
					_Messaging.ReceiveAddressUsed += new IQMessaging.ReceiveAddressUsedHandler(NetworkReceive_AddressUsed);

					_Messaging.ReceiveMultiSvGetAttributes += new IQMessaging.ReceiveMultiSvGetAttributesHandler(NetworkReceive_MultiSvGetAttributes);
					_Messaging.ReceiveMultiSvGetAttributesInfo += new IQMessaging.ReceiveMultiSvGetAttributesInfoHandler(NetworkReceive_MultiSvGetAttributesInfo);
					_Messaging.ReceiveMultiSvSetAttributes += new IQMessaging.ReceiveMultiSvSetAttributesHandler(NetworkReceive_MultiSvSetAttributes);
					_Messaging.ReceiveGetAttributes += new IQMessaging.ReceiveGetAttributesHandler(NetworkReceive_GetAttributes);
					_Messaging.ReceiveGetAttributesInfo += new IQMessaging.ReceiveGetAttributesInfoHandler(NetworkReceive_GetAttributesInfo);
					_Messaging.ReceiveSetAttributes += new IQMessaging.ReceiveSetAttributesHandler(NetworkReceive_SetAttributes);

					_Messaging.ReceiveMultiSvSubscribe += new IQMessaging.ReceiveMultiSvSubscribeHandler(NetworkReceive_MultiSvSubscribe);
					_Messaging.ReceiveMultiSvSubscribeString += new IQMessaging.ReceiveMultiSvSubscribeStringHandler(NetworkReceive_MultiSvSubscribeString);
					_Messaging.ReceiveMultiSvSubscribePercent += new IQMessaging.ReceiveMultiSvSubscribePercentHandler(NetworkReceive_MultiSvSubscribePercent);
					_Messaging.ReceiveMultiSvUnsubscribe += new IQMessaging.ReceiveMultiSvUnsubscribeHandler(NetworkReceive_MultiSvUnsubscribe);
					_Messaging.ReceiveSvSubscribeAll += new IQMessaging.ReceiveSvSubscribeAllHandler(NetworkReceive_SvSubscribeAll);
					_Messaging.ReceiveSvUnsubscribeAll += new IQMessaging.ReceiveSvUnsubscribeAllHandler(NetworkReceive_SvUnsubscribeAll);

					_Messaging.ReceiveSubscribeEventLog += new IQMessaging.ReceiveSubscribeEventLogHandler(NetworkReceive_SubscribeEventLog);
					_Messaging.ReceiveEventLogSubscriptionData += new IQMessaging.ReceiveEventLogSubscriptionDataHandler(NetworkReceive_EventLogSubscriptionData);
					
					// Virtual Devices
					_Messaging.ReceiveCreateVD += new IQMessaging.ReceiveCreateVDHandler(NetworkReceive_CreateVD);
					_Messaging.ReceiveEndCreateVD += new IQMessaging.ReceiveEndCreateVDHandler(NetworkReceive_EndCreateVD);
					_Messaging.ReceiveDescribeVD += new IQMessaging.ReceiveDescribeVDHandler(NetworkReceive_DescribeVD);
					_Messaging.ReceiveGetVdList += new IQMessaging.ReceiveGetVdListHandler(NetworkReceive_GetVdList);
					_Messaging.ReceiveGetVdListInfo += new IQMessaging.ReceiveGetVdListInfoHandler(NetworkReceive_GetVdListInfo);
					
					// Services
					_Messaging.ReceiveSetSvList += new IQMessaging.ReceiveSetSvListHandler(NetworkReceive_SetSvList);
					_Messaging.ReceiveGetSvList += new IQMessaging.ReceiveGetSvListHandler(NetworkReceive_GetSvList);
					_Messaging.ReceiveGetSvListInfo += new IQMessaging.ReceiveGetSvListInfoHandler(NetworkReceive_GetSvListInfo);
					
					// Objects
					_Messaging.ReceiveGetObjectList += new IQMessaging.ReceiveGetObjectListHandler(NetworkReceive_GetObjectList);
					_Messaging.ReceiveGetObjectListInfo += new IQMessaging.ReceiveGetObjectListInfoHandler(NetworkReceive_GetObjectListInfo);
					_Messaging.ReceiveSetObjectList += new IQMessaging.ReceiveSetObjectListHandler(NetworkReceive_SetObjectList);
					
					// IO
					_Messaging.ReceiveGetVdIoList += new IQMessaging.ReceiveGetVdIoListHandler(NetworkReceive_GetVdIoList);
					_Messaging.ReceiveGetVdIoListInfo += new IQMessaging.ReceiveGetVdIoListInfoHandler(NetworkReceive_GetVdIoListInfo);
					_Messaging.ReceiveSetVdIoList += new IQMessaging.ReceiveSetVdIoListHandler(NetworkReceive_SetVdIoList);
					
					// VenueServer Mappings
					_Messaging.ReceiveGetVenueTableInfo += new IQMessaging.ReceiveGetVenueTableInfoHandler(NetworkReceive_GetVenueTableInfo);
					
					//We need the ACK for DescribeVD()
					_Messaging.ReceiveACK += new IQMessaging.ReceiveACKHandler(NetworkReceive_ReceiveACK);
				}
				else
				{
					// unhook events
					_Messaging.ReceiveMultiSvSet -= new IQMessaging.ReceiveMultiSvSetHandler(NetworkReceive_MultiSvSet);
					_Messaging.ReceiveMultiObjectSvSet -= new IQMessaging.ReceiveMultiObjectSvSetHandler(NetworkReceive_MultiObjectSvSet);
					_Messaging.ReceiveMultiSvSetPercent -= new IQMessaging.ReceiveMultiSvSetPercentHandler(NetworkReceive_MultiSvSetPercent);
					_Messaging.ReceiveMultiSvGet -= new IQMessaging.ReceiveMultiSvGetHandler(NetworkReceive_MultiSvGet);
					_Messaging.ReceiveMultiSvGetInfo -= new IQMessaging.ReceiveMultiSvGetInfoHandler(NetworkReceive_MultiSvGetInfo);
					_Messaging.ReceiveMultiSvGetPercent -= new IQMessaging.ReceiveMultiSvGetPercentHandler(NetworkReceive_MultiSvGetPercent);
					_Messaging.ReceiveMultiSvGetPercentInfo -= new IQMessaging.ReceiveMultiSvGetPercentInfoHandler(NetworkReceive_MultiSvGetPercentInfo);
					_Messaging.ReceiveMultiSvGetValueString -= new IQMessaging.ReceiveMultiSvGetValueStringHandler(NetworkReceive_MultiSvGetValueString);
					_Messaging.ReceiveMultiSvGetValueStringInfo -= new IQMessaging.ReceiveMultiSvGetValueStringInfoHandler(NetworkReceive_MultiSvGetValueStringInfo);
					_Messaging.ReceiveMultiSvBump -= new IQMessaging.ReceiveMultiSvBumpHandler(NetworkReceive_MultiSvBump);
					_Messaging.ReceiveMultiSvBumpPercent -= new IQMessaging.ReceiveMultiSvBumpPercentHandler(NetworkReceive_MultiSvBumpPercent);
					_Messaging.ReceiveRequestAddress -= new IQMessaging.ReceiveRequestAddressHandler(NetworkReceive_RequestAddress);
					_Messaging.ReceiveAddressUsed -= new IQMessaging.ReceiveAddressUsedHandler(NetworkReceive_AddressUsed);
					
					_Messaging.ReceiveMultiSvGetAttributes -= new IQMessaging.ReceiveMultiSvGetAttributesHandler(NetworkReceive_MultiSvGetAttributes);
					_Messaging.ReceiveMultiSvGetAttributesInfo -= new IQMessaging.ReceiveMultiSvGetAttributesInfoHandler(NetworkReceive_MultiSvGetAttributesInfo);
					_Messaging.ReceiveMultiSvSetAttributes -= new IQMessaging.ReceiveMultiSvSetAttributesHandler(NetworkReceive_MultiSvSetAttributes);
					_Messaging.ReceiveGetAttributes -= new IQMessaging.ReceiveGetAttributesHandler(NetworkReceive_GetAttributes);
					_Messaging.ReceiveGetAttributesInfo -= new IQMessaging.ReceiveGetAttributesInfoHandler(NetworkReceive_GetAttributesInfo);
					_Messaging.ReceiveSetAttributes -= new IQMessaging.ReceiveSetAttributesHandler(NetworkReceive_SetAttributes);
					
					_Messaging.ReceiveMultiSvSubscribe -= new IQMessaging.ReceiveMultiSvSubscribeHandler(NetworkReceive_MultiSvSubscribe);
					_Messaging.ReceiveMultiSvSubscribeString -= new IQMessaging.ReceiveMultiSvSubscribeStringHandler(NetworkReceive_MultiSvSubscribeString);
					_Messaging.ReceiveMultiSvSubscribePercent -= new IQMessaging.ReceiveMultiSvSubscribePercentHandler(NetworkReceive_MultiSvSubscribePercent);
					_Messaging.ReceiveMultiSvUnsubscribe -= new IQMessaging.ReceiveMultiSvUnsubscribeHandler(NetworkReceive_MultiSvUnsubscribe);
					_Messaging.ReceiveSvSubscribeAll -= new IQMessaging.ReceiveSvSubscribeAllHandler(NetworkReceive_SvSubscribeAll);
					_Messaging.ReceiveSvUnsubscribeAll -= new IQMessaging.ReceiveSvUnsubscribeAllHandler(NetworkReceive_SvUnsubscribeAll);

					_Messaging.ReceiveSubscribeEventLog -= new IQMessaging.ReceiveSubscribeEventLogHandler(NetworkReceive_SubscribeEventLog);
					_Messaging.ReceiveEventLogSubscriptionData -= new IQMessaging.ReceiveEventLogSubscriptionDataHandler(NetworkReceive_EventLogSubscriptionData);

					_Messaging.ReceiveCreateVD -= new IQMessaging.ReceiveCreateVDHandler(NetworkReceive_CreateVD);
					_Messaging.ReceiveEndCreateVD -= new IQMessaging.ReceiveEndCreateVDHandler(NetworkReceive_EndCreateVD);
					_Messaging.ReceiveDescribeVD -= new IQMessaging.ReceiveDescribeVDHandler(NetworkReceive_DescribeVD);
					_Messaging.ReceiveGetVdList -= new IQMessaging.ReceiveGetVdListHandler(NetworkReceive_GetVdList);
					_Messaging.ReceiveGetVdListInfo -= new IQMessaging.ReceiveGetVdListInfoHandler(NetworkReceive_GetVdListInfo);
					
					_Messaging.ReceiveSetSvList -= new IQMessaging.ReceiveSetSvListHandler(NetworkReceive_SetSvList);
					_Messaging.ReceiveGetSvList -= new IQMessaging.ReceiveGetSvListHandler(NetworkReceive_GetSvList);
					_Messaging.ReceiveGetSvListInfo -= new IQMessaging.ReceiveGetSvListInfoHandler(NetworkReceive_GetSvListInfo);
					
					_Messaging.ReceiveGetObjectList -= new IQMessaging.ReceiveGetObjectListHandler(NetworkReceive_GetObjectList);
					_Messaging.ReceiveGetObjectListInfo -= new IQMessaging.ReceiveGetObjectListInfoHandler(NetworkReceive_GetObjectListInfo);
					_Messaging.ReceiveSetObjectList -= new IQMessaging.ReceiveSetObjectListHandler(NetworkReceive_SetObjectList);
					
					_Messaging.ReceiveGetVdIoList -= new IQMessaging.ReceiveGetVdIoListHandler(NetworkReceive_GetVdIoList);
					_Messaging.ReceiveGetVdIoListInfo -= new IQMessaging.ReceiveGetVdIoListInfoHandler(NetworkReceive_GetVdIoListInfo);
					_Messaging.ReceiveSetVdIoList -= new IQMessaging.ReceiveSetVdIoListHandler(NetworkReceive_SetVdIoList);
					
					_Messaging.ReceiveGetVenueTableInfo -= new IQMessaging.ReceiveGetVenueTableInfoHandler(NetworkReceive_GetVenueTableInfo);
					
					_Messaging.ReceiveACK -= new IQMessaging.ReceiveACKHandler(NetworkReceive_ReceiveACK);
					
					// Cleared only after every handler has been removed from the old instance.
					_Messaging = null;
				}
			}
		}
		
		[Browsable(false)]
		public IQNetAddress IQAddress
		{
			get
			{
				// A new address object is built from the node address on every read.
				return new IQNetAddress(Address);
			}
		}
		
		/// <summary>
		/// Shown read-only in the property grid; Address holds the same value but is hidden and
		/// settable.
		/// </summary>
		[Description("The HiQnet Network address of this device.")]
		public virtual ushort DeviceAddress
		{
			get
			{
				return _Address;
			}
		}
		
		[Browsable(false)]
		public virtual ushort Address
		{
			get
			{
				return _Address;
			}

			// No check against the current value is made, so every assignment raises
			// NodeAddressChanged.
			set
			{
				_Address = value;

				if (NodeAddressChanged != null)
					NodeAddressChanged(this);
			}
		}
		
		[Browsable(false)]
		public virtual VirtualDeviceCollection VirtualDevices
		{
			get
			{
				return this._VirtualDevices;
			}
			
			// Replaces the collection reference without disposing the previous one.
			set
			{
				_VirtualDevices = value;
			}
		}

		#endregion
		
		#region Methods
		
			#region SendData
			
		/// <summary>
		/// The base version ignores SendWithPresets and sends every virtual device, just as
		/// SendAllDataToDevice does.
		/// </summary>
		public virtual void SendData(bool SendWithPresets)
		{
            foreach (VirtualDevice vd in this.VirtualDevices.Collection)
				vd.SendVirtualDevice();
		} 
		
			#endregion
			
			#region RequestData
			
	    /// <summary>
	    /// Starts the discovery chain that rebuilds the virtual devices from the device.
	    /// </summary>
	    public virtual void RequestData()
	    {
	    	this.SendGetVirtualDevices();
	    }
	    
	    	#endregion
	    	
	    /// <summary>
	    /// The base version always reports a new configuration, so Synchronize acts whenever the
	    /// node is online.
	    /// </summary>
	    public virtual bool IsNewConfig(Byte[] LocalConfigState, Byte[] RemoteConfigState)
	    {
	    	return true;
	    }
	    	
	    	#region Synchronize & SyncType
	    	
	    /// <summary>
	    /// Applies the sync choice made by the callback, then releases the constructor's busy count
	    /// whether or not anything was sent. Example: construction leaves the count at 1; Receive
	    /// adds 1 through SendGetVirtualDevices, making 2; this release brings it to 1; the last
	    /// describe acknowledgement brings it to 0 and fires the busy event.
	    /// </summary>
	    public void Synchronize(GetSyncTypeFunc GetSyncType)
	    {
            // Reading NodeManager here requires virtual device 0 whenever the node is online.
            if (this.Online == true && IsNewConfig(this.NodeManager.ConfigState, this.NodeManager.RemoteConfigState) == true)
            {
                switch (GetSyncType(this))
                {
                    case SyncType.None:
                        break;
                    case SyncType.Receive:
                        this.RequestData();
                        break;
                    case SyncType.Send:
                        this.SendData(false);
                        break;
                    case SyncType.SendWithPresets:
                        this.SendData(true);
                        break;
                }
            }
            
            // The flag makes the release a one-time step, so later Synchronize calls do not lower
            // counts taken by other operations.
            if (this._ConstructorSetBusy)
            {
                this._ConstructorSetBusy = false;
                this.Busy = false;
            }
	    }
	    	#endregion
	    	
	    	#endregion

		#region Online & Locate State

		[XmlIgnore(), ReadOnly(true), Description("Indicates connection to a physical device.")]
		public virtual bool Online
		{
			get
			{
				return _Online;
			}

			set
			{
				// No comparison with the old value is made, so every true assignment sends a new
				// event-log subscription and every assignment raises NodeOnlineStatusChanged.
				_Online = value;

				// subscribe to the device's event log once it is connected
				if (_Online)
					this.SendSubscribeEventLog(0xFFFF, 7);

				if (NodeOnlineStatusChanged != null)
					NodeOnlineStatusChanged(this);
			}
		}

		[XmlIgnore(), Description("Indicates if the locate function is running on the physical device."), Browsable(false)]
		public virtual bool IsLocateOn
		{
			get
			{
				return _Locate;
			}

			set
			{
				_Locate = value;
			}
		}

		#endregion
	    	
	    #region Busy 
	    
		[Browsable(false), XmlIgnore()]
		public bool Busy
		{
			get
			{
				// Polls the event for up to 1 ms: a signalled event means not busy, so a read on a
				// busy node takes that millisecond.
				return !_Busy.WaitOne(1,false);
			}
			
			set
			{
                bool changed = false;
                // Example: true, true, false moves the count 0 to 1 (event reset, change raised),
                // then 1 to 2, then back to 1, and the node is still busy; only the next false at
                // 1 sets the event and raises the change again.
                if (value == true)
                {
                    if (_busycount == 0)
                    {
                        changed = true;
                        _Busy.Reset();
                    }
                    _busycount++;
                }
                else
                {
                    // A false request with the count already at zero is ignored, so extra releases
                    // cannot make the count negative.
                    if (_busycount > 0)
                    {
                        _busycount--;
                        if (_busycount == 0)
                        {
                            changed = true;
                            _Busy.Set();
                        }
                    }
                }

                if (changed == true && NodeBusyStatusChanged != null)
                    NodeBusyStatusChanged(this);

			}
		}
		
		/// <summary>
		/// Exposes the underlying event so callers can block until the node is no longer busy.
		/// </summary>
		[Browsable(false), XmlIgnore()]
		public ManualResetEvent BusyEvent
		{
			get
			{
				return _Busy;
			}
		}

		#endregion

		#region member function defs
		
		public virtual void SendAllDataToDevice()
		{
			foreach (VirtualDevice vd in this.VirtualDevices.Collection)
				vd.SendVirtualDevice();
		}

		/// <summary>
		/// In the base class this sends state variables rather than whole devices; each virtual
		/// device sends its own.
		/// </summary>
		public virtual void SendVirtualDevices()
		{
			this.SendAllStateVariables();
		}

		public virtual void SendAllStateVariables()
		{
			foreach (VirtualDevice vd in this.VirtualDevices.Collection)
				vd.SendAllStateVariables();
		}

		// these commands all originate from the device, so they don't include a device_address (the netAddress)
		// these commands take data in from a network device, and query it for information
	    public virtual bool SendGetVirtualDevices()
        {
            // This busy count is given back by ReceiveGetVdListInfo when the list is empty, or by
            // NetworkReceive_DescribeVD once the last describe has been acknowledged.
            this.Busy = true;
            // Messaging is used without a null check, so this must only be called once messaging
            // has been assigned.
            return this.Messaging.SendGetVDList("", this.IQAddress);
        }
        
		public virtual bool SendSvSubscribeAll(byte SubscribeType, UInt16 SensorRate)
		{
			// we send SubscribeAll with the destination device of!!! this device
			// and a vd of 0 which will tell it to "forward" ALL subscriptions to ALL vds. 
			return this.Messaging.SendSvSubscribeAll(new IQNetAddress(0), SubscribeType, SensorRate, true, this.IQAddress);
		}
		
		public virtual bool SendSvUnSubscribeAll(byte SubscribeType)
		{
			return this.Messaging.SendSvUnSubscribeAll(new IQNetAddress(0), SubscribeType , this.IQAddress);
		}
		
        public bool SendGetVdList(string WorkGroupPath)
        {
			return this.Messaging.SendGetVDList(WorkGroupPath, this.IQAddress);
        }
        
        /// <summary>
        /// Builds one (Index, ClassID) pair per virtual device in collection order and sends them
        /// to this node's address; ReceiveGetVdList calls it to answer a list request.
        /// </summary>
        public bool SendGetVdListInfo(string WorkgroupPath)
        {
            VD_DATA[] vds = new VD_DATA[this.VirtualDevices.Count];

            int counter = 0;
            foreach (VirtualDevice vd in this.VirtualDevices.Collection)
                vds[counter++] = new VD_DATA(vd.Index, vd.ClassID);

            return this.Messaging.SendGetVDListInfo(WorkgroupPath, vds, this.IQAddress);
		}
		
		/// <summary>
		/// Returns false without sending when no messaging is assigned; the Online setter relies on
		/// this check.
		/// </summary>
		public bool SendSubscribeEventLog(UInt16 MaxMessageLength, UInt32 InterestMask)
		{
			if (this.Messaging != null)
				return this.Messaging.SendSubscribeEventLog(MaxMessageLength, InterestMask, this.IQAddress);
			
			return false;
		}
			
		public bool SendUnsubscribeEventLog(UInt32 InterestMask)
		{
			if (this.Messaging != null)
				return this.Messaging.UnsubscribeEventLog(InterestMask, this.IQAddress);
            
            return false;
		}
		
		#endregion
		
		#region NetworkReceive Event Handlers
		
			#region Virtual Devices

			/// <summary>
			/// The base receive hooks from here on do nothing; derived classes override them, and
			/// the private handlers call them after filtering by source node.
			/// </summary>
			public virtual void ReceiveSvSubscribeAll(IQNetAddress Addr, byte Type, UInt16 Rate)
			{
			}
			
			public virtual void ReceiveSvUnsubscribeAll(IQNetAddress Addr, byte Type)
			{
			}
			
			public virtual void ReceiveSubscribeEventLog(UInt16 MaxMessageSize, UInt32 InterestMask)
			{
			}
			
			// map events to log type
			private logType MapEventToLogType(byte Priority)
			{
				// Critical maps to Error, Warning to Warning, and Information or any other
				// priority to Information.
				switch (Priority)
				{
					case IQEventLogPriority.Critical:
						return logType.Error;

					case IQEventLogPriority.Warning:
						return logType.Warning;

					case IQEventLogPriority.Information:
						return logType.Information;
				}

				return logType.Information;
			}
			
			/// <summary>
			/// Each entry is logged against this node's address with the local receive time, not a
			/// time supplied by the device.
			/// </summary>
			public virtual void ReceiveEventLogSubscriptionData(EventLogData[] Events)
			{
				foreach (EventLogData e in Events)
				{
					TeltaNexLog.Log(this.Address, MapEventToLogType(e.Priority), logCategory.User, logPriority.Low, DateTime.Now, "Subcribed Error Log Data", e.Info + "\r\nDetails:  " + e.ToString());
				}
			}
			
			#endregion
			
			#region Virtual Device
			
			public virtual void ReceiveCreateVD()
			{
			}
			
			public virtual void ReceiveEndCreateVD()
			{
			}
			
			public virtual void ReceiveGetVdList(string WorkgroupPath)
			{
				this.SendGetVdListInfo(WorkgroupPath);
			}
			
            // [note] the Busy is now set in the constructor
			public virtual void ReceiveACK(IQNetHeader Header)
			{
				// Only describe acknowledgements are passed on, together with the header flags,
				// which NetworkReceive_DescribeVD checks for the ACK bit.
				if (Header.Method == (ushort)METHODS.MethodDescribeVd )
		    	{
		        	this.NetworkReceive_DescribeVD(Header.Dest, Header.Src, Header.Flags);
		    	}
			}
			
			#endregion
			
			#region Virtual Devices & Subscription Comm Subhandlers

            /// <summary>
            /// Rebuilds the virtual devices from the reported list and asks each one to describe
            /// itself, adding one expected acknowledgement per device. Example: indexes 0, 1 and 2
            /// add 3 to VDcounter and send three describes, and the third acknowledgement clears
            /// the busy count taken by SendGetVirtualDevices.
            /// </summary>
            public virtual void ReceiveGetVdListInfo(string WorkgroupaPath, VD_DATA[] vds)
            {
                // dispose/clear device list
                VirtualDevices.Dispose();

                // An empty list means no acknowledgement will ever arrive, so the busy count is
                // released here instead.
                if (vds.Length == 0)
                {
                    Busy = false;
                }
                for (int i = 0; i < vds.Length; i++)
                {
                    this.VirtualDevices.Add(VirtualDeviceFactory(vds[i].Index));
                    VDcounter++;
                    // The collection is indexed by the device's own index, the same key
                    // FindObjectByAddress uses, not by list position.
                    this.VirtualDevices[vds[i].Index].SendDescribeVD();
                }
            }
			
			#endregion

		#endregion
		
		#region Device State
		
		[Browsable(false)]
		public virtual enDeviceState CurrentDeviceState
		{
			get
			{
				return _CurrentState;
			}
			
			// Every assignment notifies the node manager, even when the state has not changed.
			set
			{
				_CurrentState = value;
				NodeManager.FireChangeNotification(this, NodeManager.eConfigStateFlags.DeviceStateChange);
			}

		}
		
		#endregion
		
		#region NetworkReceive Handlers
		
		/// <summary>
		/// The messaging object is shared by every node, so each handler first drops messages whose
		/// source node is not this node's address, then records the flags; most then look up the
		/// target by the source address and forward the payload.
		/// </summary>
		private void NetworkReceive_RequestAddress(
			UInt16 Address, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			
			this._LastFlags = Flags;
			
		}

		private void NetworkReceive_AddressUsed(
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			
			this._LastFlags = Flags;
			
		}

		private void NetworkReceive_MultiSvSet(
			SV_DATA_VAL[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			// The lookup uses the source address, so the vd and object parts identify which object
			// on this device sent the message.
			Object findobject = this.FindObjectByAddress(Src);
			

			if (findobject != null)
				findobject.ReceiveMultiSvSet(SVs);
		}
		
		private void NetworkReceive_MultiObjectSvSet(
			OBJ_SV_LIST[] OsSvList,
			IQNetAddress Dest,
			IQNetAddress Src,
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			

			if (findobject != null)
				findobject.ReceiveMultiObjectSvSet(OsSvList);
		}

		private void NetworkReceive_MultiSvSetPercent(
			SV_DATA_PERCENT[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveMultiSvSetPercent(SVs);
		}

		private void NetworkReceive_MultiSvGet(
			UInt16[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
				findobject.ReceiveMultiSvGet(SVs);
		}
		
		private void NetworkReceive_MultiSvGetInfo(
			SV_DATA_VAL[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
				findobject.ReceiveMultiSvGetInfo(SVs);
		}
		
		private void NetworkReceive_MultiSvGetPercent(
			UInt16[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
				findobject.ReceiveMultiSvGetPercent(SVs);
		}
		
		private void NetworkReceive_MultiSvGetPercentInfo(
			SV_DATA_PERCENT[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
				findobject.ReceiveMultiSvGetPercentInfo(SVs);
		}
		
		private void NetworkReceive_MultiSvGetValueString(
			UInt16[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
				findobject.ReceiveMultiSvGetValueString(SVs);
		}
		
		private void NetworkReceive_MultiSvGetValueStringInfo(
			SV_DATA_STRING[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
				findobject.ReceiveMultiSvGetValueStringInfo(SVs);
		}
		
		private void NetworkReceive_MultiSvBump(
			SV_DATA_VAL[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
				findobject.ReceiveMultiSvBump(SVs);
		}
		
		private void NetworkReceive_MultiSvBumpPercent(
			SV_DATA_PERCENT[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
				findobject.ReceiveMultiSvBumpPercent(SVs);
		}
		
		private void NetworkReceive_MultiSvGetAttributes(
			MULTI_ATTRIB_LIST_DATA[] Attributes,
			IQNetAddress Dest,
			IQNetAddress Src,
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveMultiSvGetAttributes(Attributes);
		}
		
		private void NetworkReceive_MultiSvGetAttributesInfo(
			MULTI_ATTRIB_LIST_INFO[] Attributes,
			IQNetAddress Dest,
			IQNetAddress Src,
			UInt16 Flags
		)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveMultiSvGetAttributesInfo(Attributes);
		}
		
		private void NetworkReceive_MultiSvSetAttributes(
			MULTI_ATTRIB_LIST_INFO[] Attributes,
			IQNetAddress Dest,
			IQNetAddress Src,
			UInt16 Flags
		)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveMultiSvSetAttributes(Attributes);
		
        }

		private void NetworkReceive_GetAttributes(
			UInt16[] Attributes,
			IQNetAddress Dest,
			IQNetAddress Src,
			UInt16 Flags
		)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

		}
		
		private void NetworkReceive_GetAttributesInfo(
			ATTRIB_DATA[] Attributes,
			IQNetAddress Dest,
			IQNetAddress Src,
			UInt16 Flags
		)
		{
			if (Src.node != this.Address)
				return;
			// This handler additionally ignores replies while offline, and forwards the attribute
			// data through the same method used for set-attribute messages.
			if (this.Online == false) return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
				findobject.ReceiveSetAttributes(Attributes);
		}
		private void NetworkReceive_SetAttributes(
			ATTRIB_DATA[] Attributes,
			IQNetAddress Dest,
			IQNetAddress Src,
			UInt16 Flags
		)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveSetAttributes(Attributes);
		}

		private void NetworkReceive_MultiSvSubscribe(
			SUBSCRIBE_DATA[] List,
            IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveMultiSvSubscribe(List);
		}

		private void NetworkReceive_MultiSvSubscribeString(
			IQNetAddress Addr, 
			UInt16[] SubscriptionList, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveMultiSvSubscribeString(Addr, SubscriptionList);
		}

		private void NetworkReceive_MultiSvSubscribePercent(
			IQNetAddress Addr, 
			UInt16[] SubscriptionList, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveMultiSvSubscribePercent(Addr, SubscriptionList);
		}
		
		private void NetworkReceive_MultiSvUnsubscribe(
			IQNetAddress Addr, 
			UInt16[] SubscriptionList, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveMultiSvUnsubscribe(Addr, SubscriptionList);
		}

		private void NetworkReceive_SvSubscribeAll(
		    IQNetAddress Addr, 
			byte Type, 
			UInt16 Rate, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			// we actaully don't do anything with this info
			this.ReceiveSvSubscribeAll(Addr, Type , Rate);
		}
		
		private void NetworkReceive_SvUnsubscribeAll(
		    IQNetAddress Addr, 
		    byte Type, 
		    IQNetAddress Dest, 
		    IQNetAddress Src, 
		    UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			// this is handled in the virtual devices
			this.ReceiveSvUnsubscribeAll(Addr, Type);
		}

		private void NetworkReceive_SubscribeEventLog(
			UInt16 MaxMessageSize,
			UInt32 InterestMask, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			// this is handled in the virtual devices
			this.ReceiveSubscribeEventLog(MaxMessageSize, InterestMask);
		}

		private void NetworkReceive_EventLogSubscriptionData(
			EventLogData[] Events,
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			// this is handled in the virtual devices
			this.ReceiveEventLogSubscriptionData(Events);
		}
		
		
		private void NetworkReceive_CreateVD(
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags, 
			byte VdAddr, 
			UInt16 VdClassId, 
			byte StoreAction, 
			byte DataType, 
			UInt16 StoreId)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			this.ReceiveCreateVD();
		}

		private void NetworkReceive_EndCreateVD(
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags, 
			byte VdAddr)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			this.ReceiveEndCreateVD();
		}
		
		private void NetworkReceive_DescribeVD(
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			// acknowledgement of a describe request
			if ((Flags & FLAGS.IQMSGFLAG_ACK) == FLAGS.IQMSGFLAG_ACK)
			{
				this.VDcounter--;
				if (this.VDcounter == 0)
					this.Busy = false;
				return;
			}
    		Object findobject = this.FindObjectByAddress(Src);

			// Only virtual devices handle describe messages, so any other object found at that
			// address is ignored.
			if (findobject != null && findobject is VirtualDevice)
				((VirtualDevice)findobject).ReceiveDescribeVD();
		}
		
		private void NetworkReceive_GetVdList(
			string WorkgroupPath, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			this.ReceiveGetVdList(WorkgroupPath);
		}
		
		private void NetworkReceive_GetVdListInfo(
			string WorkgroupPath, 
			VD_DATA[] vds, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			this.ReceiveGetVdListInfo(WorkgroupPath, vds);
		}

		private void NetworkReceive_SetSvList(
			SV_LIST_DATA[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveSetSvList(SVs);
		}
		
		private void NetworkReceive_GetSvList(
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveGetSvList();
		}
		
		private void NetworkReceive_GetSvListInfo(
			SV_LIST_DATA[] SVs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;

            Object findobject = this.FindObjectByAddress(Src);

            if (findobject != null)
                findobject.ReceiveGetSvListInfo(SVs);
		}
		
		private void NetworkReceive_GetObjectList(
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveGetObjectList();
		}
		
		private void NetworkReceive_GetObjectListInfo(
			OBJ_DATA[] Objs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			// A null list is ignored before the source check, leaving the existing objects in
			// place.
			if (Objs == null) return;
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);
			
			if (findobject != null)
			{
				// The object's children are replaced rather than merged: old ones are disposed and
				// one new object is created per entry. The address keeps its low 24 bits, so
				// 0x12345678 becomes 0x00345678, and the vd index comes from the message source.
				findobject.Objects.Dispose();
				foreach (OBJ_DATA od in Objs)
					findobject.Objects.Add(this.ObjectFactory(od.ClassID, od.Address & 0x00FFFFFF, Src.vd));
			}
		}
		
		private void NetworkReceive_SetObjectList(
			OBJ_DATA[] objs, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (objs == null) return;
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);

			if (findobject != null)
				findobject.ReceiveSetObjectList(objs);
		}

		private void NetworkReceive_GetVdIoList(
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			// In the base class the I/O-list handlers only record the flags.
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);
			
		}
		
		private void NetworkReceive_GetVdIoListInfo(
			UInt16 SourceNode, 
			ROUTING_DATA_LIST_LIST[] VdList, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);
			
		}
		
		private void NetworkReceive_SetVdIoList(
			UInt16 SourceNode, 
			ROUTING_DATA_LIST_LIST[] VdList, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			Object findobject = this.FindObjectByAddress(Src);
			
		}
		
		private void NetworkReceive_GetVenueTableInfo(
			VenueMapping[]	mappings, 
			bool localRecallDataTypeIsString, 
			IQNetAddress Dest, 
			IQNetAddress Src, 
			UInt16 Flags)
		{			
			if (Src.node != this.Address)
				return;
			this._LastFlags = Flags;
			
			// Venue table replies are passed to the node manager when one exists.
			if ( NodeManager != null )
				NodeManager.ReceiveGetVenueTableInfo(mappings, localRecallDataTypeIsString);
				
		}
		
		#endregion
		
		#region EventLog Handlers
		
		public virtual void NewLogEvent(LogEntry le)
		{
		}
		
		/// <summary>
		/// The log event carries entries for every node; only entries tagged with this node's
		/// address reach NewLogEvent, which does nothing in the base class.
		/// </summary>
		private void TeltaNexLog_NewLogEvent(LogEntry le)
		{
			if (le.Node == this.Address)
				this.NewLogEvent(le);
		}
		
		#endregion		
		
		#region Acks
		
		private void NetworkReceive_ReceiveACK(IQNetHeader Header)
		{
			// Acknowledgements are filtered by the header's source node, like every other handler,
			// before ReceiveACK sees them.
			if (Header.Src.node != this.Address)
				return;
			
			this.ReceiveACK(Header);
		}
		
        #endregion
        
	}
	
	#endregion
}
