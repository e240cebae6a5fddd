/*
 * Provides the abstract base for items in a device tree; an item can itself be a VirtualDevice or
 * NodeManager. Each item holds a 24-bit address, a class ID, a name, flags, a state variable
 * collection and a child object collection. Parent links lead up to the owning VirtualDevice and
 * from there to the Node, whose Messaging sends all outgoing requests and whose factories build
 * state variables and children. Send methods pack local state into network records addressed by
 * IQAddress and return false while the node is offline. Receive methods either apply incoming data
 * or answer a Get by calling the paired Info sender. The tree can also be saved and loaded as
 * nested XML, copied through the Windows clipboard and printed as HTML, and changes reach
 * listeners through ObjectChanged.
 */
using System;
using TELTANEX.VALRIBEX.Networking;
using System.IO;
using System.Xml;

namespace TELTANEX.VALRIBEX.Storage
{
	public abstract class Object : IDisposable
	{
		#region Internal Type Storage
		/// <summary>
		/// Icon codes for an explorer view. Numbering starts at 4 and each following member adds
		/// one, so VD is 5, NodeManager 6, Input 7 and Output 26.
		/// </summary>
		public enum eObjectIcons : int
		{
			Object = 4,
			VD,
			NodeManager,
			Input,
			GEQ,
			PEQ,
			Notch,
			Delay,
			Compressor,
			Limiter,
			Gate,
			AGC,
			AFS,
			SubharmonicSynth,
			Autowarmth,
			BPF,
			XOver,
			Deesser,
			Mixer,
			Router,
			Meters,
			RTA,
			Output
		}


		/// <summary>
		/// Lookup table indexed by the numeric value of an attribute's Type in
		/// ReceiveMultiSvSetAttributes. An incoming value is applied only when its runtime type
		/// equals the entry at that index, so this order must stay aligned with the numbering of
		/// eSvValueTypes.
		/// </summary>
		public static Type[] InternalTypes = new Type[] {
															typeof(sbyte),
															typeof(byte),
															typeof(short),
															typeof(ushort),
															typeof(int),
															typeof(uint),
															typeof(float),
															typeof(double),
															typeof(byte[]),
															typeof(string)
														};
		#endregion

		#region Internal Variable Declarations
		ushort _ClassID;
		protected internal string _ClassName = "";
		/// <summary>
		/// Raw address word. The public Address exposes only its low 24 bits, and the setter keeps
		/// the b3 byte already stored here. The constructor stores only the low 24 bits, but Assign
		/// copies the whole word from the source.
		/// </summary>
		internal uint _Address;
		private string _Name = "";
		ushort _Flags;
		/// <summary>
		/// Untyped parent link that the VirtualDevice and Node getters cast. A VirtualDevice's
		/// Parent is read as its Node.
		/// </summary>
		object _Parent;

		/// <summary>
		/// Each object owns both collections, and Dispose disposes both.
		/// </summary>
		private StateVariableCollection _StateVariables = new StateVariableCollection();
		private ObjectCollection _Objects = new ObjectCollection();
		#endregion

		#region Public Properties
		[System.ComponentModel.BrowsableAttribute(false)]
		public object Parent {get{return _Parent;} set{_Parent = value;}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual Node Node {get {return (Node)this.VirtualDevice.Parent;}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual VirtualDevice VirtualDevice
		{
			get
			{
				// Recursion stops at the first VirtualDevice. For an object whose Parent is a
				// VirtualDevice, the parent's getter returns itself, so that parent is the answer.
				// For any non-VirtualDevice object, Parent must therefore be a VirtualDevice, or
				// the cast throws.
				if(this is VirtualDevice) return (VirtualDevice)this;
				else return ((VirtualDevice)Parent).VirtualDevice;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public IQMessaging Messaging {get {return this.Node.Messaging;}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public IQNetAddress IQAddress {get{return new IQNetAddress(this.Node.Address, this.VirtualDevice.Index, Address);}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual ushort ClassID {get {return _ClassID;} set {_ClassID = value;}}
		/// <summary>
		/// Formats the address as dotted bytes from b2 down to b0, leaving b3 out. With b2=1, b1=2
		/// and b0=3 the result is "1.2.3".
		/// </summary>
		public virtual string ObjectAddress {get	{
			FourByte address = new FourByte();
			address.uval = Address;
			return address.b2+"."+address.b1+"."+address.b0;						}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual uint Address{get{return _Address & 0xFFFFFF;}set {
			FourByte temp = new FourByte(_Address);
			byte tb = temp.b3;
			temp = new FourByte(value);
			temp.b3 = tb;
			_Address = temp.uval;											}}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual string ClassName{get{return _ClassName;}}
		[System.ComponentModel.ReadOnlyAttribute(true)]
		public virtual string Name{get {
			if(_Name == "")
				return _ClassName;
			else
				return _Name;					}set {
													if(_Name != value)
													{
														_Name = value;
														if(Node != null && this is NodeManager && Node.Name != _Name) Node.Name = _Name;
													}
												}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual ushort Flags{get {return _Flags;}set{_Flags = value;}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual StateVariableCollection StateVariables{get{return _StateVariables;}set{_StateVariables = value;}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual ObjectCollection Objects{get {return _Objects;} set {_Objects = value;}}

		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual eObjectIcons ExplorerIcon{get{return eObjectIcons.Object;}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual bool ExplorerLaunchPanels {get{return true;}}
		[System.ComponentModel.BrowsableAttribute(false)]
		public virtual bool ExplorerExclude { get { return false; } }
		#endregion

		#region Constructors/Copy Functions
		/// <summary>
		/// Only the low 24 bits of address are stored. The state variable and child collections
		/// start empty.
		/// </summary>
		public Object(ushort classid, uint address, object parent)
		{
			_ClassID = classid;
			_Address = address & 0xFFFFFF;
			_Parent = parent;
		}
		/// <summary>
		/// Copies only the scalar fields and the Parent reference through Assign. State variables
		/// and children are not copied here; Clone handles them.
		/// </summary>
		public Object(Object o)
		{
			Assign(o);
		}
		[Obsolete("This function will be removed from future Versions. Use 'Clone()' or the copy constructor and 'Assign()' instead", false)]
		public virtual Object Copy()
		{
			return null;
		}
		/// <summary>
		/// Creates the copy through the factory of NewParent's Node, keyed by this object's class
		/// ID, address and virtual device index, so the result is whatever concrete type that
		/// factory returns. Assign copies the scalar fields, and Parent is then replaced with
		/// NewParent.
		/// </summary>
		public Object Clone(Object NewParent)
		{
			Object o = NewParent.Node.ObjectFactory(this.ClassID, this.Address, this.VirtualDevice.Index);
			o.Assign(this);
			o.Parent = NewParent;

			// The factory may already have created some state variables. An ID that already exists
			// receives this object's values through Assign and is reparented to the copy; a
			// missing ID is cloned onto it. This keeps each ID in the collection once.
			foreach(StateVariable s in this.StateVariables.Collection)
			{
				if(!o.StateVariables.Contains(s.ID))
				{
					StateVariable t = s.Clone(o);
					o.StateVariables.Add(t);
				}
				else
				{
					o.StateVariables[s.ID].Assign(s);
					o.StateVariables[s.ID].Parent = o;
				}
			}

			// Children are matched by address in the same way. Each child copy gets NewParent as
			// its parent, not the new copy o.
			foreach(Object os in this.Objects.Collection)
			{
				if(!o.Objects.Contains(os.Address))
				{
					Object t = os.Clone(NewParent);
					o.Objects.Add(t);
				}
				else
				{
					o.Objects[os.Address].Assign(os);
					o.Objects[os.Address].Parent = NewParent;
				}
			}

			return o;
		}
		/// <summary>
		/// Copies the raw _Address (including b3), class ID, class name, flags, name and the Parent
		/// reference. The collections are untouched and no notification is raised.
		/// </summary>
		public virtual void Assign(Object o)
		{
			_Address = o._Address;
			_ClassID = o._ClassID;
			_ClassName = o._ClassName;
			_Flags = o._Flags;
			_Name = o._Name;
			_Parent = o._Parent;
		}
		#endregion

		#region Utility Functions
		/// <summary>
		/// Depth-first search that compares only the Obj part of Addr with Address; the node and
		/// virtual device parts are ignored. It returns the first match in this subtree, or null
		/// when there is none.
		/// </summary>
		public virtual Object FindObjectByAddress(IQNetAddress Addr)
		{
			//This will only work if the virtual device object address is unique to the node.
			if(Address == Addr.Obj) return this;
			else
			{
				foreach(Object o in Objects.Collection)
				{
					Object t = o.FindObjectByAddress(Addr);
					if(t != null) return t;
				}
			}
			return null;
		}
		#endregion

		#region XML
		/// <summary>
		/// Writes an Object element carrying Name, Address and ClassID. Each state variable is
		/// wrapped in STATE_VARIABLE and each child in OBJECT, and each wrapper carries the class
		/// ID and ID or address that FromXml needs to create a missing entry before reading its
		/// content. Children recurse, so the output nests as deep as the tree.
		/// </summary>
		public virtual void ToXml(XmlTextWriter w)
		{
			try
			{
				w.WriteStartElement("Object");
				w.WriteAttributeString("Name", Name);
				w.WriteAttributeString("Address", Address.ToString());
				w.WriteAttributeString("ClassID", ClassID.ToString());
				foreach(StateVariable s in this.StateVariables.Collection)
				{
					w.WriteStartElement("STATE_VARIABLE");
					w.WriteAttributeString("SV_CLASSID",s.ClassID.ToString());
					w.WriteAttributeString("SV_ID", s.ID.ToString());
					s.ToXml(w);
					w.WriteEndElement();
				}
				foreach(Object o in this.Objects.Collection)
				{
					w.WriteStartElement("OBJECT");
					w.WriteAttributeString("OBJ_CLASSID", o.ClassID.ToString());
					w.WriteAttributeString("OBJ_ADDR", o.Address.ToString());
					o.ToXml(w);
					w.WriteEndElement();
				}
				w.WriteEndElement(); // Object
			}
			catch(Exception){ throw; }
		}
		/// <summary>
		/// The first Read must land on the Object element. Its attributes replace Name, Address and
		/// ClassID, and Address goes through the setter, so the stored b3 survives. An empty Object
		/// element ends reading at that point.
		/// </summary>
		public virtual void FromXml(XmlTextReader r)
		{
			r.Read();
			Name = r.GetAttribute("Name");
			Address = Convert.ToUInt32(r.GetAttribute("Address"));
			ClassID = Convert.ToUInt16(r.GetAttribute("ClassID"));
			if(r.IsEmptyElement) return;

			// Reads until the closing Object tag. Element names are case-sensitive, so a child's
			// inner Object end tag is consumed by the child's own call. The outer OBJECT and
			// STATE_VARIABLE end tags simply pass through this loop.
			while(r.Read())
			{
				// An empty STATE_VARIABLE or OBJECT wrapper has no content to parse, so it is
				// skipped without creating anything.
				if(r.IsEmptyElement == true) continue;

				if(r.NodeType == XmlNodeType.Element)
				{
					switch(r.Name)
					{
						case "STATE_VARIABLE":
							ushort sv_index = XmlConvert.ToUInt16(r.GetAttribute("SV_ID"));
							ushort sv_classid = XmlConvert.ToUInt16(r.GetAttribute("SV_CLASSID"));
							// A state variable that is not yet present is built from the wrapper's
							// class ID and ID through StateVariableFactory. The reader is then
							// handed to that variable.
							if(StateVariables.Contains(sv_index) == false) StateVariables.Add(this.StateVariableFactory(sv_classid, sv_index));
							StateVariables[sv_index].FromXml(r);
						break;
						case "OBJECT":
							uint o_addr = XmlConvert.ToUInt32(r.GetAttribute("OBJ_ADDR"));
							ushort o_classid = XmlConvert.ToUInt16(r.GetAttribute("OBJ_CLASSID"));
							// A missing child is built by the node's ObjectFactory. The child's
							// FromXml then makes its first Read onto the nested Object element
							// inside this wrapper.
							if(Objects.Contains(o_addr) == false) Objects.Add(this.Node.ObjectFactory(o_classid,o_addr, this.VirtualDevice.Index));
							Objects[o_addr].FromXml(r);
						break;
					}
				}
				else if(r.NodeType == XmlNodeType.EndElement)
				{
					if(r.Name == "Object") return;
				}
			}
		}
		#endregion

		/// <summary>
		/// Disposes the state variable and child collections first, then raises ObjectChanged with
		/// change type 3. No network message is sent.
		/// </summary>
		public void Dispose()
		{
			_StateVariables.Dispose();
			_Objects.Dispose();
			FireAppNotification(this, 3);
		}

		#region Change Notification
		public event ObjectChangeHandler ObjectChanged;

		public void FireChangeNotification(object Sender, UInt64 Type)
		{
			//This isn't really a net notification, but we need to get state variable updates
			//to all the listening sockets, i.e. udp listening sockets which aren't in the 
			//node manager
			FireNetNotification(Sender, Type);
			// Application listeners run only after any network message for this change has been
			// sent.
			FireAppNotification(Sender, Type);
		}

		/// <summary>
		/// Passes Sender through and names this object as the changed item. With no subscribers,
		/// nothing happens.
		/// </summary>
		public void FireAppNotification(object Sender, UInt64 Type)
		{
			if(ObjectChanged != null) 
				ObjectChanged(Sender, this, Type);
		}
		/// <summary>
		/// Only Name and Flags changes produce a message, and each sends the current field value.
		/// All other change types are ignored here.
		/// </summary>
		public virtual void FireNetNotification(object Sender, UInt64 Type)
		{
			switch((eObjectChangeType)Type)
			{
				case eObjectChangeType.Name:
					SendSetName(_Name);
				break;
				case eObjectChangeType.Flags:
					SendSetFlags(_Flags);
				break;
			}
		}
		#endregion

		#region GUI Editors
		/// <summary>
		/// The base class has no editor and returns null; subclasses may override this.
		/// </summary>
		public virtual FormProxy Edit(DeskTopCollection dc, FormTypes formType)
		{
			return null;
		}
		#endregion

		#region StateVariable Factory
		/// <summary>
		/// Delegates to the node's factory and passes this object as the owner.
		/// </summary>
		public virtual StateVariable StateVariableFactory(ushort ClassID, ushort Index)
		{
			return this.Node.StateVariableFactory(ClassID, Index, this);
		}
		#endregion

		#region Inter-Processor Communication Functions
		/// <summary>
		/// Serialises this object into a memory stream inside a VIRTUAL_DEVICE or OBJECT wrapper,
		/// the same shape ToXml uses for children. The stream is placed on the clipboard together
		/// with ID, so that GetClipboardFormat can report it.
		/// </summary>
		public void CopyToClipboard(uint ID)
		{
			MemoryStream ms = new MemoryStream();
			XmlTextWriter w = new XmlTextWriter(ms,null);
			// With no indentation, the stream holds no whitespace text nodes between elements for
			// FromXml to step over.
			w.Formatting = Formatting.None;
			if(this is VirtualDevice)
			{
				w.WriteStartElement("VIRTUAL_DEVICE");
				w.WriteAttributeString("VD_INDEX", ((VirtualDevice)this).Index.ToString());
			}
			else
			{
				w.WriteStartElement("OBJECT");
				w.WriteAttributeString("OBJ_CLASSID", this.ClassID.ToString());
				w.WriteAttributeString("OBJ_ADDR", this.Address.ToString());
			}
			
			ToXml(w);

			w.WriteEndElement();
			// Flush moves the buffered output into ms. The writer is not closed, so the stream
			// stays usable for PasteFromClipboard, which rewinds it.
			w.Flush();

			ObjectClipboardClass oc = new ObjectClipboardClass();
			oc.id = ID;
			oc.stream = ms;
			ObjectClipboardObject clipobj = new ObjectClipboardObject();
			clipobj.SetData("ObjectClipboardObject",oc);
			System.Windows.Forms.Clipboard.SetDataObject(clipobj);
		}

		/// <summary>
		/// Returns the ID stored by CopyToClipboard. It returns UInt32.MaxValue when no such entry
		/// is present or when its data is not an ObjectClipboardClass.
		/// </summary>
		public static uint GetClipboardFormat()
		{
			System.Windows.Forms.IDataObject clipobj = System.Windows.Forms.Clipboard.GetDataObject();
			if(clipobj.GetDataPresent("ObjectClipboardObject"))
			{
				object o = clipobj.GetData("ObjectClipboardObject");
				if(o is ObjectClipboardClass)
				{
					return ((ObjectClipboardClass)o).id;
				}
			}
			return UInt32.MaxValue;
		}

		public void PasteFromClipboard()
		{
			System.Windows.Forms.IDataObject clipobj = System.Windows.Forms.Clipboard.GetDataObject();
			if(clipobj.GetDataPresent("ObjectClipboardObject"))
			{
				ObjectClipboardClass oc = (ObjectClipboardClass)clipobj.GetData("ObjectClipboardObject");
				MemoryStream ms = oc.stream;

				// Rewinds the stream, because writing left its position at the end.
				ms.Position = 0;
				XmlTextReader r = new XmlTextReader(ms);

				// FromXml replaces the address, name and class ID from the first element it reads,
				// which here is the clipboard wrapper. Saving these raw fields and writing them
				// back afterwards lets the pasted state variables and children apply while this
				// object keeps its identity. The writes go straight to the fields, so no setter
				// logic runs for them.
				uint temp_addr = _Address;
				string temp_name = _Name;
				ushort temp_classid = _ClassID;

				FromXml(r);

				_Address = temp_addr;
				_Name = temp_name;
				_ClassID = temp_classid;
			}
		}


		/// <summary>
		/// Sends the full value set for this object, then recurses into each child, so each
		/// descendant is sent to its own IQAddress. The results are discarded.
		/// </summary>
		public void SendAllStateVariables()
		{
			SendSetStateVariables();
			foreach(Object o in Objects.Collection) o.SendAllStateVariables();
		}
		/// <summary>
		/// Sends each state variable's ID, type and current value in one multi-set. Unlike the get
		/// below, it still sends when the collection is empty.
		/// </summary>
		public bool SendSetStateVariables()
		{
			if(Node.Online == false) return false;
			SV_DATA_VAL[] svs = new SV_DATA_VAL[this.StateVariables.Count];
			Int32 c = 0;
			foreach(StateVariable s in this.StateVariables.Collection)
			{
				svs[c++] = new SV_DATA_VAL( s.ID, s.DataType, s.Value);
			}
			return Messaging.SendMultiSvSet(svs, IQAddress);
		}
		/// <summary>
		/// Asks the device for all current values by ID. It returns false when offline or when
		/// there are no state variables, so an empty request is never sent.
		/// </summary>
		public bool SendGetStateVariables()
		{
			if(Node.Online == false) return false;
			if(this.StateVariables.Count == 0) return false;
			UInt16[] svs = new UInt16[this.StateVariables.Count];
			Int32 c = 0;
			foreach(StateVariable s in this.StateVariables.Collection)
			{
				svs[c++] = s.ID;
			}
			return Messaging.SendMultiSvGet(svs, IQAddress);
		}
		/// <summary>
		/// Same as the overload above, but src is passed to Messaging as an extra address.
		/// </summary>
		public bool SendGetStateVariables(IQNetAddress src)
		{
			if(Node.Online == false) return false;
			if(this.StateVariables.Count == 0) return false;
			UInt16[] svs = new UInt16[this.StateVariables.Count];
			Int32 c = 0;
			foreach(StateVariable s in this.StateVariables.Collection)
			{
				svs[c++] = s.ID;
			}
			return Messaging.SendMultiSvGet(svs, IQAddress, src);
		}
		/// <summary>
		/// Sends the chosen IDs with their local values, from Messaging.MyAddress and with the
		/// guaranteed flag set. Each ID is checked while packing, so an unknown ID throws before
		/// anything is sent.
		/// </summary>
		public bool SendMultiSvSet(UInt16[] SVs)
		{
			if(Node.Online == false) return false;
			SV_DATA_VAL[] svs = new SV_DATA_VAL[SVs.Length];
			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i) == false) throw new Exception("State Variable id not valid");
				svs[c++] = new SV_DATA_VAL(i, StateVariables[i].DataType, StateVariables[i].Value);
			}
			return Messaging.SendMultiSvSet(svs, IQAddress, Messaging.MyAddress, FLAGS.IQMSGFLAG_GUARANTEED);
		}
		/// <summary>
		/// objs and SVs are parallel arrays: SVs[c] lists the IDs for objs[c]. For example, two
		/// objects with SVs {{1,2},{5}} produce two entries with NumSVs 2 and 1, each carrying its
		/// object's address. The whole batch goes to this object's IQAddress.
		/// </summary>
		public bool SendMultiObjectSvSet(Object[] objs, UInt16[][] SVs)
		{
			if(Node.Online == false) return false;
			if(objs.Length != SVs.Length) throw new Exception("Parameter lengths do not match");
			OBJ_SV_LIST[] obj_svs = new OBJ_SV_LIST[objs.Length];
			Int32 c = 0;
			foreach(Object o in objs)
			{
				obj_svs[c] = new OBJ_SV_LIST(); 
				obj_svs[c].NumSVs = (ushort)SVs[c].Length;
				obj_svs[c].ObjAddress = o.Address;
				Int32 d = 0;
				foreach(ushort i in SVs[c])
				{
					if(o.StateVariables.Contains(i) == false) throw new Exception("State Variable id not valid");
					obj_svs[c].SvList[d++] = new SV_DATA_VAL(i, o.StateVariables[i].DataType, o.StateVariables[i].Value);
				}
				c++;
			}
			return Messaging.SendMultiObjectSvSet(obj_svs, this.IQAddress);
		}
		/// <summary>
		/// Sends each ID with its current percent value. Any unknown ID throws before sending.
		/// </summary>
		public bool SendMultiSvSetPercent(UInt16[] SVs)
		{
			if(Node.Online == false) return false;
			SV_DATA_PERCENT[] svs = new SV_DATA_PERCENT[SVs.Length];
			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i) == false) throw new Exception("State Variable id not valid");
				svs[c++] = new SV_DATA_PERCENT(i, StateVariables[i]._Percent);
			}
			return Messaging.SendMultiSvSetPercent(svs, IQAddress);
		}
		public bool SendMultiSvGet(UInt16[] SVs)
		{
			if(Node.Online == false) return false;
			return Messaging.SendMultiSvGet(SVs, IQAddress);
		}
		/// <summary>
		/// Answers a value get by packing the local type and value of each requested ID. The
		/// percent and string Info senders below work the same way.
		/// </summary>
		public bool SendMultiSvGetInfo(UInt16[] SVs)
		{
			if(Node.Online == false) return false;
			SV_DATA_VAL[] _SVInfo = new SV_DATA_VAL[SVs.Length];

			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i) == false) throw new Exception("State Variable id not valid");
				_SVInfo[c++] = new SV_DATA_VAL(i, StateVariables[i].DataType, StateVariables[i].Value);
			}
			return Messaging.SendMultiSvGetInfo(_SVInfo, IQAddress);
		}
		public bool SendMultiSvGetPercent(UInt16[] SVs)
		{
			if(Node.Online == false) return false;
			return Messaging.SendMultiSvGetPercent(SVs, IQAddress);
		}
		public bool SendMultiSvGetPercentInfo(UInt16[] SVs)
		{
			if(Node.Online == false) return false;
			SV_DATA_PERCENT[] svs = new SV_DATA_PERCENT[SVs.Length];
			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i) == false) throw new Exception("State Variable id not valid");
				svs[c++] = new SV_DATA_PERCENT(i, StateVariables[i]._Percent);
			}
			return Messaging.SendMultiSvGetPercentInfo(svs, IQAddress);
		}
		public bool SendMultiSvGetValueString(ushort[] svs)
		{
			if(Node.Online == false) return false;
			return Messaging.SendMultiSvGetValueString(svs, IQAddress);
		}
		public bool SendMultiSvGetValueStringInfo(UInt16[] SVs)
		{
			if(Node.Online == false) return false;
			SV_DATA_STRING[] svs = new SV_DATA_STRING[SVs.Length];
			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i) == false) throw new Exception("State Variable id not valid");
				svs[c++] = new SV_DATA_STRING(i, StateVariables[i].StringValue);
			}
			return Messaging.SendMultiSvGetValueStringInfo(svs, IQAddress);
		}
		/// <summary>
		/// SVs and bumps are parallel arrays. Each bump is tagged with its state variable's
		/// DataType. Mismatched lengths or unknown IDs throw before anything is sent.
		/// </summary>
		public bool SendMultiSvBump(UInt16[] SVs, object[] bumps)
		{
			if(Node.Online == false) return false;
			if(SVs.Length != bumps.Length) throw new Exception("Parameter length do not match");
			SV_DATA_VAL[] svs = new SV_DATA_VAL[SVs.Length];
			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i) == false) throw new Exception("State Variable id not valid");
				svs[c] = new SV_DATA_VAL(i, this.StateVariables[i].DataType, bumps[c]);
				c++;
			}
			return Messaging.SendMultiSvBump(svs, IQAddress);
		}
		/// <summary>
		/// Each entry carries 0 as its percent.
		/// </summary>
		public bool SendMultiSvBumpPercent(UInt16[] SVs)
		{
			if(Node.Online == false) return false;
			SV_DATA_PERCENT[] svs = new SV_DATA_PERCENT[SVs.Length];
			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i) == false) throw new Exception("State Variable id not valid");
				svs[c++] = new SV_DATA_PERCENT(i, (ushort)0);
			}
			return Messaging.SendMultiSvBumpPercent(svs, IQAddress);
		}
		/// <summary>
		/// Attribs[c] lists the attribute IDs requested for SVs[c], and the inner arrays are passed
		/// on as given.
		/// </summary>
		public bool SendMultiSvGetAttributes(UInt16[] SVs, UInt16[][] Attribs)
		{
			if(Node.Online == false) return false;
			if(SVs.Length != Attribs.Length) throw new Exception("Parameter lengths do not match");
			MULTI_ATTRIB_LIST_DATA[] mal = new MULTI_ATTRIB_LIST_DATA[SVs.Length];
			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i)==false) throw new Exception("State Variable id not valid");
				mal[c] = new MULTI_ATTRIB_LIST_DATA();
				mal[c].ID = i;
				mal[c].NumAIDs = (ushort)Attribs[c].Length;
				mal[c].AIDs = Attribs[c];
				c++;
			}
			return Messaging.SendMultiSvGetAttributes(mal, IQAddress);
		}
		/// <summary>
		/// The single-attribute shorthands below use IDs 0 to 9. SendMultiSvGetAttributesInfo maps
		/// these to type, name, min, max, control law, flags, default value, control primitive,
		/// control coordinates and encoder mode.
		/// </summary>
		public bool SendGetSvType(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{0}});
		}
		public bool SendGetSvName(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{1}});
		}
		public bool SendGetSvMin(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{2}});
		}
		public bool SendGetSvMax(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{3}});
		}
		public bool SendGetSvControlLaw(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{4}});
		}
		public bool SendGetSvFlags(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{5}});
		}
		public bool SendGetSvDefaultValue(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{6}});
		}
		public bool SendGetSvControlPrimitive(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{7}});
		}
		public bool SendGetSvControlCoordinates(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{8}});
		}
		public bool SendGetSvEncoderMode(ushort SV)
		{
			return SendMultiSvGetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{9}});
		}
		/// <summary>
		/// Builds the reply by filling each requested attribute from the local state variable. Type
		/// is set to the variable's DataType on each entry, and an ID above 10 leaves Val unset.
		/// </summary>
		public bool SendMultiSvGetAttributesInfo(UInt16[] SVs, UInt16[][] Attribs)
		{
			if(Node.Online == false) return false;
			if(SVs.Length != Attribs.Length) throw new Exception("Parameter lengths do not match");
			MULTI_ATTRIB_LIST_INFO[] mal = new MULTI_ATTRIB_LIST_INFO[SVs.Length];
			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i)==false) throw new Exception("State Variable id not valid");
				mal[c] = new MULTI_ATTRIB_LIST_INFO();
				mal[c].ID = i;
				mal[c].NumAIDs = (ushort)Attribs[c].Length;
				Int32 d = 0;
				foreach(ushort j in Attribs[c])
				{
					mal[c].AIDs[d].ID = j;
					mal[c].AIDs[d].Type = StateVariables[i].DataType;
					if(j == 0) mal[c].AIDs[d].Val = (byte)StateVariables[i].DataType;
					else if(j == 1) mal[c].AIDs[d].Val = StateVariables[i].Name;
					else if(j == 2) mal[c].AIDs[d].Val = StateVariables[i].Min;
					else if(j == 3) mal[c].AIDs[d].Val = StateVariables[i].Max;
					else if(j == 4) mal[c].AIDs[d].Val = StateVariables[i].ControlLaw;
					else if(j == 5) mal[c].AIDs[d].Val = StateVariables[i].Flags;
					else if(j == 6) mal[c].AIDs[d].Val = StateVariables[i].DefaultVal;
					else if(j == 7) mal[c].AIDs[d].Val = StateVariables[i].ControlPrimitive;
					else if(j == 8) mal[c].AIDs[d].Val = StateVariables[i].ControlCoord;
					else if(j == 9) mal[c].AIDs[d].Val = StateVariables[i].EncoderMode;
					else if(j == 10) mal[c].AIDs[d].Val = StateVariables[i].AccessRights;
					d++;
				}
				c++;
			}
			return Messaging.SendMultiSvGetAttributesInfo(mal, IQAddress);
		}
		/// <summary>
		/// Unlike the Info reply, each attribute gets its own wire type. Type and access rights go
		/// as byte, name as counted byte array, and min, max and default as the variable's
		/// DataType. Control law, primitive, coordinates and encoder mode go as int, and flags as
		/// ushort.
		/// </summary>
		public bool SendMultiSvSetAttributes(UInt16[] SVs, UInt16[][] Attribs)
		{
			if(Node.Online == false) return false;
			if(SVs.Length != Attribs.Length) throw new Exception("Parameter lengths do not match");
			MULTI_ATTRIB_LIST_INFO[] mal = new MULTI_ATTRIB_LIST_INFO[SVs.Length];
			Int32 c = 0;
			foreach(ushort i in SVs)
			{
				if(this.StateVariables.Contains(i)==false) throw new Exception("State Variable id not valid");
				mal[c] = new MULTI_ATTRIB_LIST_INFO();
				mal[c].ID = i;
				mal[c].NumAIDs = (ushort)Attribs[c].Length;
				Int32 d = 0;
				foreach(ushort j in Attribs[c])
				{
					mal[c].AIDs[d].ID = j;
					if(j == 0)
					{
						mal[c].AIDs[d].Type = eSvValueTypes.Byte;
						mal[c].AIDs[d].Val = (byte)StateVariables[i].DataType;
					}
					else if(j == 1)
					{
						mal[c].AIDs[d].Type = eSvValueTypes.CountedByteArray;
						mal[c].AIDs[d].Val = StateVariables[i].Name;
					}
					else if(j == 2)
					{
						mal[c].AIDs[d].Type = StateVariables[i].DataType;
						mal[c].AIDs[d].Val = StateVariables[i].Min;
					}
					else if(j == 3)
					{
						mal[c].AIDs[d].Type = StateVariables[i].DataType;
						mal[c].AIDs[d].Val = StateVariables[i].Max;
					}
					else if(j == 4)
					{
						mal[c].AIDs[d].Type = eSvValueTypes.Int;
						mal[c].AIDs[d].Val = StateVariables[i].ControlLaw;
					}
					else if(j == 5)
					{
						mal[c].AIDs[d].Type = eSvValueTypes.UShort;
						mal[c].AIDs[d].Val = StateVariables[i].Flags;
					}
					else if(j == 6)
					{
						mal[c].AIDs[d].Type = StateVariables[i].DataType;
						mal[c].AIDs[d].Val = StateVariables[i].DefaultVal;
					}
					else if(j == 7)
					{
						mal[c].AIDs[d].Type = eSvValueTypes.Int;
						mal[c].AIDs[d].Val = StateVariables[i].ControlPrimitive;
					}
					else if(j == 8)
					{
						mal[c].AIDs[d].Type = eSvValueTypes.Int;
						mal[c].AIDs[d].Val = StateVariables[i].ControlCoord;
					}
					else if(j == 9)
					{
						mal[c].AIDs[d].Type = eSvValueTypes.Int;
						mal[c].AIDs[d].Val = StateVariables[i].EncoderMode;
					}
					else if(j == 10)
					{
						mal[c].AIDs[d].Type = eSvValueTypes.Byte;
						mal[c].AIDs[d].Val = StateVariables[i].AccessRights;
					}
					d++;
				}
				c++;
			}
			return Messaging.SendMultiSvSetAttributes(mal, IQAddress);
		}
		/// <summary>
		/// The set shorthands use the same IDs as the get shorthands, plus 10 for access rights.
		/// There is no set shorthand for control law (4) or flags (5).
		/// </summary>
		public bool SendSetSvType(ushort SV)
		{
			return SendMultiSvSetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{0}});
		}
		public bool SendSetSvName(ushort SV)
		{
			return SendMultiSvSetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{1}});
		}
		public bool SendSetSvMin(ushort SV)
		{
			return SendMultiSvSetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{2}});
		}
		public bool SendSetSvMax(ushort SV)
		{
			return SendMultiSvSetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{3}});
		}
		public bool SendSetSvDefaultValue(ushort SV)
		{
			return SendMultiSvSetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{6}});
		}
		public bool SendSetSvControlPrimitive(ushort SV)
		{
			return SendMultiSvSetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{7}});
		}
		public bool SendSetSvControlCoordinates(ushort SV)
		{
			return SendMultiSvSetAttributes(new ushort[] { SV }, new ushort[][] { new ushort[] { 8 } });
		}
		public bool SendSetSvEncoderMode(ushort SV)
		{
			return SendMultiSvSetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{9}});
		}
		public bool SendSetSvAccessRights(ushort SV)
		{
			return SendMultiSvSetAttributes(new ushort[] {SV}, new ushort[][]{new ushort[]{10}});
		}
		/// <summary>
		/// Requests object-level attributes. The shorthands below use 0 for class name, 1 for name
		/// and 2 for flags.
		/// </summary>
		public bool SendGetAttributes(UInt16[] Attribs)
		{
			if(Node.Online == false) return false;
			return Messaging.SendGetAttributes(Attribs, IQAddress);
		}
		public bool SendGetClassName()
		{
			return SendGetAttributes(new UInt16[]{0});
		}
		public bool SendGetName()
		{
			return SendGetAttributes(new UInt16[]{1});
		}
		public bool SendGetFlags()
		{
			return SendGetAttributes(new UInt16[]{2});
		}
		/// <summary>
		/// Only IDs 1 and 2 carry data: the name as a counted byte array and the flags as UInt. Any
		/// other ID is sent as an ATTRIB_DATA with only its ID set.
		/// </summary>
		public virtual bool SendGetAttributesInfo(UInt16[] Attribs)
		{
			if(Node.Online == false) return false;
			ATTRIB_DATA[] _Attributes = new ATTRIB_DATA[Attribs.Length];
			Int32 c = 0; 
			foreach(ushort i in Attribs)
			{
				_Attributes[c] = new ATTRIB_DATA();
				_Attributes[c].ID = i;
				if(i == 1) 
				{
					_Attributes[c].Type = eSvValueTypes.CountedByteArray; 
					_Attributes[c].Val = this.Name;
				}
				else if(i == 2)
				{
					_Attributes[c].Type = eSvValueTypes.UInt;
					_Attributes[c].Val = this.Flags;
				}
				c++;
			}
			return Messaging.SendGetAttributesInfo(_Attributes, IQAddress);
		}
		/// <summary>
		/// Uses the same packing as SendGetAttributesInfo but sends it as a set.
		/// </summary>
		public virtual bool SendSetAttributes(UInt16[] Attribs)
		{
			if(Node.Online == false) return false;
			ATTRIB_DATA[] _Attributes = new ATTRIB_DATA[Attribs.Length];
			Int32 c = 0; 
			foreach(ushort i in Attribs)
			{
				_Attributes[c] = new ATTRIB_DATA();
				_Attributes[c].ID = i;
				if(i == 1) 
				{
					_Attributes[c].Type = eSvValueTypes.CountedByteArray; 
					_Attributes[c].Val = this.Name;
				}
				else if(i == 2)
				{
					_Attributes[c].Type = eSvValueTypes.UInt;
					_Attributes[c].Val = this.Flags;
				}
				c++;
			}
			return Messaging.SendSetAttributes(_Attributes, IQAddress);
		}
		/// <summary>
		/// Sends the current Name property through attribute 1.
		/// </summary>
		public bool SendSetName(String name)
		{
			return SendSetAttributes(new UInt16[]{1});
		}
		/// <summary>
		/// Sends the current Flags property through attribute 2.
		/// </summary>
		public bool SendSetFlags(UInt32 flags)
		{
			return SendSetAttributes(new UInt16[]{2});
		}
		public bool SendMultiSvSubscribe()
		{
			if (Node.Online == false) return false;
			SUBSCRIBE_DATA[] blank = new SUBSCRIBE_DATA[1]; 
			return Messaging.SendMultiSvSubscribe(blank, IQAddress);
		}
		public bool SendMultiSvSubscribeString(UInt16[] SubscriptionList)
		{
			if(Node.Online == false) return false;
			return Messaging.SendMultiSvSubscribeString(IQAddress,SubscriptionList, IQAddress);
		}
		public bool SendMultiSvSubscribePercent(UInt16[] SubscriptionList)
		{
			if(Node.Online == false) return false;
			return Messaging.SendMultiSvSubscribePercent(IQAddress, SubscriptionList, IQAddress);
		}
		public bool SendMultiSvUnSubscribe(UInt16[] SubscriptionList)
		{
			if(Node.Online == false) return false;
			return Messaging.SendMultiSvUnSubscribe(IQAddress, SubscriptionList,IQAddress);
		}
		/// <summary>
		/// Publishes each state variable's ID and class ID, which ReceiveSetSvList on the other
		/// side uses to rebuild the list.
		/// </summary>
		public bool SendSetSvList()
		{
			if(Node.Online == false) return false;
			SV_LIST_DATA[] array = new SV_LIST_DATA[this.StateVariables.Count];
			Int32 c = 0;
			foreach(StateVariable s in this.StateVariables.Collection)
			{
				array[c++] = new SV_LIST_DATA(s.ID, s.ClassID);
			}
			return Messaging.SendSetSvList(array, IQAddress);
		}
		public bool SendGetSvList()
		{
			if(Node.Online == false) return false;
			return Messaging.SendGetSvList(IQAddress);
		}
		public bool SendGetSvListInfo()
		{
			if(Node.Online == false) return false;
			SV_LIST_DATA[] array = new SV_LIST_DATA[this.StateVariables.Count];
			Int32 c = 0;
			foreach(StateVariable s in this.StateVariables.Collection)
			{
				array[c++] = new SV_LIST_DATA(s.ID, s.ClassID);
			}
			return Messaging.SendGetSvListInfo(array, IQAddress);
		}
		/// <summary>
		/// Lists each child's address and class ID. With no children it sends nothing and reports
		/// success.
		/// </summary>
		public bool SendSetObjectList()
		{
			if(Node.Online == false) return false;
			OBJ_DATA[] array = new OBJ_DATA[this.Objects.Count];
			Int32 c = 0;
			foreach(Object o in this.Objects.Collection)
			{
				array[c++] = new OBJ_DATA(o.Address,o.ClassID);
			}
			if(c>0)
				return Messaging.SendSetObjectList(array, IQAddress);
			else
				return true;
		}
		public bool SendGetObjectList()
		{
			if(Node.Online == false) return false;
			return Messaging.SendGetObjectList(IQAddress);
		}
		public bool SendGetObjectListInfo()
		{
			if(Node.Online == false) return false;
			OBJ_DATA[] array = new OBJ_DATA[this.Objects.Count];
			Int32 c = 0;
			foreach(Object o in this.Objects.Collection)
			{
				array[c++] = new OBJ_DATA(o.Address,o.ClassID);
			}
			return Messaging.SendGetObjectListInfo(array, IQAddress);
		}
		/// <summary>
		/// Unknown IDs are skipped without error. When a variable's _Flags has the bit with value 2
		/// set, the value is stored and notified only if Compare reports a difference. Otherwise
		/// each incoming value is stored and notified, even when unchanged. _Value is written
		/// directly, bypassing any Value setter.
		/// </summary>
		public virtual void ReceiveMultiSvSet(SV_DATA_VAL[] SVs)
		{
			foreach(SV_DATA_VAL val in SVs)
			{
				if(this.StateVariables.Contains(val.ID)==true)
				{
					if(((int)this.StateVariables[val.ID]._Flags & 2) == 2) 
					{
						if(this.StateVariables[val.ID].Compare(val.Val) != eSvCompare.EqualTo)
						{
							this.StateVariables[val.ID]._Value = val.Val;
							this.StateVariables[val.ID].FireChangeNotification(this, eSvChangeType.Value);
						}
					}
					else
					{
						this.StateVariables[val.ID]._Value = val.Val;
						this.StateVariables[val.ID].FireChangeNotification(this, eSvChangeType.Value);
					}
				}
			}
		}
		public virtual void ReceiveMultiObjectSvSet(OBJ_SV_LIST[] ObjSVs)
		{
			foreach(OBJ_SV_LIST val in ObjSVs)
			{
				// Looks up each entry's object by address within this subtree. Entries whose
				// address is not found are dropped.
				Object o =FindObjectByAddress(new IQNetAddress(this.Node.Address, this.VirtualDevice.Index, val.ObjAddress));
				if(o != null) o.ReceiveMultiSvSet(val.SvList);
			}
		}
		/// <summary>
		/// Unlike ReceiveMultiSvSet, an unknown ID throws here. Entries before it have already been
		/// applied and notified.
		/// </summary>
		public virtual void ReceiveMultiSvSetPercent(SV_DATA_PERCENT[] SVs)
		{
			foreach(SV_DATA_PERCENT val in SVs)
			{
				if(this.StateVariables.Contains(val.ID) == false) throw new Exception("State Variable id not valid");
				this.StateVariables[val.ID]._Percent = val.Val;
				this.StateVariables[val.ID].FireChangeNotification(this, eSvChangeType.Value);
			}
		}
		/// <summary>
		/// Answers a get by sending the local values back as an Info reply. The percent and string
		/// variants below follow the same request-to-reply pattern.
		/// </summary>
		public virtual void ReceiveMultiSvGet(UInt16[] SVs)
		{
			SendMultiSvGetInfo(SVs);
		}
		/// <summary>
		/// A value reply is applied exactly like an incoming set.
		/// </summary>
		public virtual void ReceiveMultiSvGetInfo(SV_DATA_VAL[] SVs)
		{
			ReceiveMultiSvSet(SVs);
		}
		public virtual void ReceiveMultiSvGetPercent(UInt16[] SVs)
		{
			SendMultiSvGetPercentInfo(SVs);
		}
		public virtual void ReceiveMultiSvGetPercentInfo(SV_DATA_PERCENT[] SVs)
		{
			ReceiveMultiSvSetPercent(SVs);
		}
		public virtual void ReceiveMultiSvGetValueString(UInt16[] SVs)
		{
			SendMultiSvGetValueStringInfo(SVs);
		}
		public virtual void ReceiveMultiSvGetValueStringInfo(SV_DATA_STRING[] SVs)
		{
			foreach(SV_DATA_STRING val in SVs)
			{
				if(this.StateVariables.Contains(val.ID) == false) throw new Exception("State Variable id not valid");
				this.StateVariables[val.ID].StringValue = val.Val;
				this.StateVariables[val.ID].FireChangeNotification(this, eSvChangeType.Value);
			}
		}
		/// <summary>
		/// _Bump receives the wire type and the delta. How the delta is combined with the current
		/// value is left to StateVariable.
		/// </summary>
		public virtual void ReceiveMultiSvBump(SV_DATA_VAL[] SVs)
		{
			foreach(SV_DATA_VAL val in SVs)
			{
				if(this.StateVariables.Contains(val.ID) == false) throw new Exception("State Variable id not valid");
				this.StateVariables[val.ID]._Bump(val.Type, val.Val);
				this.StateVariables[val.ID].FireChangeNotification(this, eSvChangeType.Value);
			}
		}
		public virtual void ReceiveMultiSvBumpPercent(SV_DATA_PERCENT[] SVs)
		{
			foreach(SV_DATA_PERCENT val in SVs)
			{
				if(this.StateVariables.Contains(val.ID) == false) throw new Exception("State Variable id not valid");
				this.StateVariables[val.ID]._BumpPercent = val.Val;
				this.StateVariables[val.ID].FireChangeNotification(this, eSvChangeType.Value);
			}
		}
		/// <summary>
		/// Unpacks the request into parallel ID and attribute arrays and answers through
		/// SendMultiSvGetAttributesInfo, which throws if any ID is unknown.
		/// </summary>
		public virtual void ReceiveMultiSvGetAttributes(MULTI_ATTRIB_LIST_DATA[] AttributeList)
		{
			ushort[] SVs = new ushort[AttributeList.Length];
			ushort[][] AIDs = new ushort[AttributeList.Length][];
			int c = 0;
			foreach(MULTI_ATTRIB_LIST_DATA m in AttributeList)
			{
				SVs[c] = m.ID;
				AIDs[c] = m.AIDs;
				c++;
			}
			SendMultiSvGetAttributesInfo(SVs, AIDs);
		}
		public virtual void ReceiveMultiSvGetAttributesInfo(MULTI_ATTRIB_LIST_INFO[] AttributeList)
		{
			ReceiveMultiSvSetAttributes(AttributeList);
		}
		/// <summary>
		/// An unknown state variable ID throws before any of that variable's attributes are
		/// applied. IDs 0, 4 and 5 have no branch and are ignored.
		/// </summary>
		public virtual void ReceiveMultiSvSetAttributes(MULTI_ATTRIB_LIST_INFO[] AttributeList)
		{
			foreach(MULTI_ATTRIB_LIST_INFO m in AttributeList)
			{
				if(this.StateVariables.Contains(m.ID) == false) throw new Exception("State Variable ID not valid");
				foreach(ATTRIB_DATA att in m.AIDs)
				{
					// A value whose runtime type does not match is skipped without error. For
					// example, a Type whose numeric value is 9 only accepts a string value, and
					// one of 4 only accepts an int.
					if(att.Val.GetType() == InternalTypes[(int)att.Type])
					{
						if(att.ID == 1)
						{
							this.StateVariables[m.ID]._Name = (string)att.Val;
							this.StateVariables[m.ID].FireChangeNotification(this, eSvChangeType.Name);
						}
						else if(att.ID == 2)
						{
							this.StateVariables[m.ID]._Min = att.Val;
							this.StateVariables[m.ID].FireChangeNotification(this, eSvChangeType.Value);
						}
						else if(att.ID == 3)
						{
							this.StateVariables[m.ID]._Max = att.Val;
							this.StateVariables[m.ID].FireChangeNotification(this, eSvChangeType.Max);
						}
						else if(att.ID == 6)
						{
							this.StateVariables[m.ID]._DefaultVal = att.Val;
							this.StateVariables[m.ID].FireChangeNotification(this, eSvChangeType.DefaultValue);
						}
						else if(att.ID == 7)
						{
							this.StateVariables[m.ID]._ControlPrimitive = (int)att.Val;
							this.StateVariables[m.ID].FireChangeNotification(this, eSvChangeType.ControlPrimitive);
						}
						else if(att.ID == 8)
						{
							this.StateVariables[m.ID]._ControlCoord = (int)att.Val;
							this.StateVariables[m.ID].FireChangeNotification(this, eSvChangeType.ControlCoordinates);
						}
						else if(att.ID == 9)
						{
							this.StateVariables[m.ID]._EncoderMode = (int)att.Val;
							this.StateVariables[m.ID].FireChangeNotification(this, eSvChangeType.EncoderMode);
						}
						else if(att.ID == 10)
						{
							this.StateVariables[m.ID]._AccessRights = (byte)att.Val;
							this.StateVariables[m.ID].FireChangeNotification(this, eSvChangeType.AccessRights);
						}
					}
				}
			}
		}
		/// <summary>
		/// Answers with the local name and flags.
		/// </summary>
		public virtual void ReceiveGetAttributes(ushort[] Attributes)
		{
			SendGetAttributesInfo(Attributes);
		}
		public virtual void ReceiveGetAttributesInfo(ATTRIB_DATA[] Attributes)
		{
			ReceiveSetAttributes(Attributes);
		}
		/// <summary>
		/// A null list is ignored. Name is applied only from a string and flags only from a UInt16.
		/// Each raises only the application event, so applying a remote change does not send it
		/// back through FireNetNotification.
		/// </summary>
		public virtual void ReceiveSetAttributes(ATTRIB_DATA[] AttributeList)
		{
			if(AttributeList==null) return;
			foreach(ATTRIB_DATA data in AttributeList)
			{
				if(data.ID == 1)
				{
					if(data.Val.GetType() == typeof(string))
					{
						Name = (string)data.Val;
						FireAppNotification(this, (UInt64)eObjectChangeType.Name);
					}				
				}
				else if(data.ID == 2)
				{
					if(data.Val.GetType() == typeof(UInt16))
					{
						Flags = (UInt16)data.Val;
						FireAppNotification(this, (UInt64)eObjectChangeType.Flags);
					}
				}
			}
		}
		/// <summary>
		/// The base class accepts subscription requests and ignores them.
		/// </summary>
		public virtual void ReceiveMultiSvSubscribe(SUBSCRIBE_DATA[] List) {}
		public virtual void ReceiveMultiSvSubscribeString(IQNetAddress Addr, UInt16[] SubscriptionList) {}
		public virtual void ReceiveMultiSvSubscribePercent(IQNetAddress Addr, UInt16[] SubscriptionList) {}
		public virtual void ReceiveMultiSvUnsubscribe(IQNetAddress Addr, UInt16[] SubscriptionList) {}
		/// <summary>
		/// Replaces the whole state variable set. The collection is cleared and one factory-built
		/// variable is added per entry, so earlier values are lost and the new variables start with
		/// whatever the factory gives them.
		/// </summary>
		public virtual void ReceiveSetSvList(SV_LIST_DATA[] SVs)
		{
			this.StateVariables.Clear();
			foreach(SV_LIST_DATA s in SVs)
			{
				this.StateVariables.Add(this.StateVariableFactory(s.ClassID,s.Index));
			}
		}
		public virtual void ReceiveGetSvList() 
		{
			SendGetSvListInfo();
		}
		public virtual void ReceiveGetSvListInfo(SV_LIST_DATA[] SVs) 
		{
			ReceiveSetSvList(SVs);
		}
		/// <summary>
		/// Disposes the current children, then adds one factory-built child per entry, with its
		/// address cut to 24 bits.
		/// </summary>
		public virtual void ReceiveSetObjectList(OBJ_DATA[] objs)
		{
			Objects.Dispose();
			foreach(OBJ_DATA o in objs)
			{
				this.Objects.Add(this.Node.ObjectFactory(o.ClassID, o.Address & 0xFFFFFF, this.VirtualDevice.Index));
			}
		}
		public virtual void ReceiveGetObjectList()
		{
			SendGetObjectListInfo();
		}
		public virtual void ReceiveGetObjectListInfo(OBJ_DATA[] od)
		{
			ReceiveSetObjectList(od);
		}
		#endregion

		#region SVCommunications for GUI Editors
		/// <summary>
		/// Forwards local state variable edits to the device by mapping each change type to its set
		/// request. A value change sends a single-ID guaranteed multi-set. Data type, control law,
		/// flags and default value changes send nothing.
		/// </summary>
		public void SvChanged(object sender, StateVariable s, eSvChangeType type)
		{
			switch(type)
			{
				case eSvChangeType.Name:
					SendSetSvName(s.ID);
					break;
				case eSvChangeType.Min:
					SendSetSvMin(s.ID);
					break;
				case eSvChangeType.Max:
					SendSetSvMax(s.ID);
					break;
				case eSvChangeType.ControlPrimitive:
					SendSetSvControlPrimitive(s.ID);
					break;
				case eSvChangeType.ControlCoordinates:
					SendSetSvControlCoordinates(s.ID);
					break;
				case eSvChangeType.EncoderMode:
					SendSetSvEncoderMode(s.ID);
					break;
				case eSvChangeType.AccessRights:
					SendSetSvAccessRights(s.ID);
					break;
				case eSvChangeType.Value:
					SendMultiSvSet(new UInt16[]{s.ID});
					break;
				case eSvChangeType.DataType:
				case eSvChangeType.ControlLaw:
				case eSvChangeType.Flags:
				case eSvChangeType.DefaultValue:
				default:
					break;
			}
		}
		#endregion

		#region Generic XML style command implementations
		/// <summary>
		/// Writes an HTML heading that depends on the object's kind. It then writes each readable
		/// state variable as a "name = unit string" cell, six per row, in insertion order.
		/// </summary>
		public virtual void Print(StreamWriter s)
		{
			if(this is NodeManager)
			{
				s.Write("<p><font Size=4>NodeManager: "+this.Name+"</font></p>");
			}
			else if(this is VirtualDevice)
			{
				s.Write("<p><font Size=4>VirtualDevice("+((VirtualDevice)this).Index+"): "+this.Name+"</font></p>");
			}
			else
			{
				s.Write("<br><font Size=3>Object("+this.Address+"): "+this.Name+"</font>");
			}
			// counter counts cells in the open row, and lines counts completed rows. new_table
			// stays true until the first readable variable, so an object with none writes no
			// table.
			int counter = 0;
			int lines = 0;
			bool need_end_tr = false;
			bool new_table = true;
			foreach(StateVariable sv in StateVariables.InsertOrderedCollection)
			{
				if(sv.IsReadable)
				{
					if(counter == 0)
					{
						if(new_table)
						{
							s.Write("<table border=1>");
							new_table = false;
						}
						s.Write("<tr>");
						need_end_tr = false;
					}
					s.Write("<td>");
					s.Write("<font size=2>"+sv.Name+ " = <strong>" + sv.GetUnitString(sv.UnitType, sv.UnitStringFormat, true) + "</strong></font>");
					s.Write("</td>");
					// The row closes after its sixth cell. For example, eight readable variables
					// give one full row and then a row of two cells, which the code below pads
					// with four empty cells.
					if (++counter > 5)
					{
						s.Write("</tr>");
						need_end_tr = true;
						counter = 0;
						++lines;
					}
				}
			}

			// need_end_tr is true when the last row has already been closed. A partial row is
			// padded only when a full row came before it, so a single row of three cells stays
			// three cells wide.
			if(!new_table)
			{
				if (!need_end_tr)
				{
					if (lines > 0)
					{
						for (int i = counter; i < 6; i++)
						{
							s.Write("<td>&nbsp;</td>");
						}
					}
					s.Write("</tr>");
				}
				s.Write("</table>");
			}
		}

		/// <summary>
		/// "print" writes this object, then its direct children through Print rather than Execute,
		/// so deeper descendants are not printed by this call. "bom", "mute" and "solo" are
		/// forwarded to each child. Any other command returns false.
		/// </summary>
		public virtual bool Execute(string cmd, params object[] args)
		{
			bool retval = true;
			switch(cmd)
			{
				case "print":
					StreamWriter s = (StreamWriter)args[0];
					Print(s);
					foreach(Object o in this.Objects.InsertOrderedCollection)
					{
						o.Print(s);
					}
				break;
				case "bom":
				case "mute":
				case "solo":
					foreach(Object o in this.Objects.Collection)
					{
						if(o.Execute(cmd, args) == false) retval = false;
					}
					retval = false;
				break;
				default:
					retval = false;
				break;
			}

			return retval;
		}

		#endregion
	}
}
