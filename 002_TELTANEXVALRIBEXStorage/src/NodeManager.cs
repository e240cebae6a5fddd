/*
 * Holds a networked node's management object: its identity values, four user name, password and
 * permission slots plus an admin password, a venue recall table and related collections. It keeps
 * these in step with the device and with an XML store. ToXml and FromXml save most of this state
 * after the base VirtualDevice data, in an element order that the reader relies on. Outgoing
 * traffic goes through Messaging to IQAddress: the SendGet and SendSet methods name attribute IDs,
 * and SendSetAttributes and SendGetAttributesInfo turn each ID into a typed value taken from the
 * current properties. Replies arrive through ReceiveSetAttributes and ReceiveGetVenueTableInfo,
 * which overwrite local state, while IsDoable and the device-function methods read and edit the
 * per-role permission bitmasks.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.AccessControl;

namespace TELTANEX.VALRIBEX.Storage
{
	/// <summary>
	/// Methods that talk to the device use the owning Node's Online and Busy flags and the
	/// inherited IQAddress; the constructor passes 0 as the second base argument and the node as
	/// owner.
	/// </summary>
	public class NodeManager:VirtualDevice
	{
		// change types Node fires through its NodeManager
		public static class eConfigStateFlags
		{
			/// <summary>
			/// Each constant is the matching eObjectChangeType value widened to ulong, so it can be
			/// passed straight as the ulong Type argument of the notification methods.
			/// </summary>
			public const ulong NameChange = (ulong)eObjectChangeType.Name;
			public const ulong DeviceStateChange = (ulong)eObjectChangeType.CurrentDeviceState;
		}

		//PROPERTIES*****************************
		private ushort _DeveloperAccessRights = 0;
		/// <summary>
		/// Starts as an empty array rather than null, so ToXml skips the SerialNumber element until
		/// a value is received, loaded or set.
		/// </summary>
		private byte[]  _SerialNumber=new byte[0];
		private string _SoftwareVersion="";
		private byte _HopCount=0;
		private uint _VenueTableSize=0;
		private string _UserNameA="";
		private string _UserNameB="";
		private string _UserNameC="";
		private string _UserNameD="";
		/// <summary>
		/// Each password slot starts as a 16-byte array, but ToXml writes whatever length the array
		/// holds and FromXml sizes it from the stored Len, so a loaded or received password can
		/// have another length.
		/// </summary>
		private byte[] _UserPasswordA=new byte[16];
		private byte[] _UserPasswordB=new byte[16];
		private byte[] _UserPasswordC=new byte[16];
		private byte[] _UserPasswordD=new byte[16];
		private byte[] _AdminPassword=new byte[16];

		/// <summary>
		/// One permission bitmask per role, A to D; the bits are eNmPermissions values that
		/// SetACDeviceFunctions sets and clears and that GetACDeviceFunctions, DevFuncPerms and
		/// IsDoable read.
		/// </summary>
		private uint _DevFuncPermsA = 0;
		private uint _DevFuncPermsB = 0;
		private uint _DevFuncPermsC = 0;
		private uint _DevFuncPermsD = 0;
		/// <summary>
		/// Null until a config-state attribute arrives or ConfigState is set; Assign does not copy
		/// it and ToXml does not write it.
		/// </summary>
		private byte[] _ConfigState;	//10 bytes
		public byte[] RemoteConfigState;

		/// <summary>
		/// Lookup that ReceiveGetVenueTableInfo uses to turn received local recall keys into Action
		/// objects; a key missing from it is logged and dropped.
		/// </summary>
		public ActionCollection PossibleVenueActions=new ActionCollection();
		/// <summary>
		/// FromXml and ReceiveGetVenueTableInfo replace this with a new collection object, so code
		/// holding a reference to the old one will not see the new contents.
		/// </summary>
		public VenueRecallCollection VenueTable=new VenueRecallCollection();
		public ChannelCollection ChannelTable=new ChannelCollection();

		//METHODS***************************************************
		/// <summary>
		/// Constructor
		/// </summary>
		public NodeManager(ushort classID,Node node):base(classID,0,node)
		{
			// Copies the class name from the owning node so the manager reports the same ClassName
			// as its node.
			_ClassName=node.ClassName;
		}
		public NodeManager(NodeManager nm):base(nm)
		{
			// All field copying goes through Assign, so copy construction and later reassignment
			// follow the same path.
			Assign(nm);
		}
		/// <summary>
		/// Scalars and strings are copied; the serial number and the five password arrays are
		/// shared by reference with nm, so changing bytes in place affects both objects. The three
		/// collections are rebuilt with their copy constructors. ConfigState, RemoteConfigState and
		/// VenueActionsAsString are left as they were.
		/// </summary>
		public virtual void Assign(NodeManager nm)
		{
			base.Assign(nm);
			_SerialNumber=nm._SerialNumber;
			_SoftwareVersion=nm._SoftwareVersion;
			_DeveloperAccessRights=nm._DeveloperAccessRights;
			_HopCount=nm._HopCount;
			_VenueTableSize=nm._VenueTableSize;
			_UserNameA=nm._UserNameA;
			_UserNameB=nm._UserNameB;
			_UserNameC=nm._UserNameC;
			_UserNameD=nm._UserNameD;
			_UserPasswordA=nm._UserPasswordA;
			_UserPasswordB=nm._UserPasswordB;
			_UserPasswordC=nm._UserPasswordC;
			_UserPasswordD=nm._UserPasswordD;
			_AdminPassword=nm._AdminPassword;
			_DevFuncPermsA=nm._DevFuncPermsA;
			_DevFuncPermsB=nm._DevFuncPermsB;
			_DevFuncPermsC=nm._DevFuncPermsC;
			_DevFuncPermsD=nm._DevFuncPermsD;
			// New collection objects mean that adding or removing entries here does not change
			// nm's collections.
			PossibleVenueActions=new ActionCollection(nm.PossibleVenueActions);
			VenueTable=new VenueRecallCollection(nm.VenueTable);
			ChannelTable=new ChannelCollection(nm.ChannelTable);
		}

		public override void ToXml(XmlTextWriter w)
		{
			try
			{
                // The base data is written first and this element follows it. FromXml calls
                // base.FromXml and then expects the very next node to be NodeManager, so the two
                // orders must stay matched.
                base.ToXml(w);
                w.WriteStartElement("NodeManager");

                // Numbers are written as decimal text and user names as they are; FromXml reads
                // them back with Convert, which gives 0 for a missing numeric attribute.
                w.WriteAttributeString("SoftwareVersion", _SoftwareVersion.ToString());
                w.WriteAttributeString("DeveloperAccessRights", _DeveloperAccessRights.ToString());
                w.WriteAttributeString("HopCount", _HopCount.ToString());
                w.WriteAttributeString("VenueTableSize", _VenueTableSize.ToString());
                w.WriteAttributeString("UserNameA", _UserNameA);
                w.WriteAttributeString("UserNameB", _UserNameB);
                w.WriteAttributeString("UserNameC", _UserNameC);
                w.WriteAttributeString("UserNameD", _UserNameD);
                w.WriteAttributeString("DevFuncPermsA", _DevFuncPermsA.ToString());
                w.WriteAttributeString("DevFuncPermsB", _DevFuncPermsB.ToString());
                w.WriteAttributeString("DevFuncPermsC", _DevFuncPermsC.ToString());
                w.WriteAttributeString("DevFuncPermsD", _DevFuncPermsD.ToString());
                

                
                // Written only when there are bytes; without this element, FromXml leaves
                // _SerialNumber at whatever it already held.
                if (_SerialNumber != null && _SerialNumber.Length > 0)
                {
                    w.WriteStartElement("SerialNumber");
                    byte[] binParam = _SerialNumber;
                    // Len records the byte count so FromXml can size the buffer before ReadBase64.
                    // FromXml parses it as UInt16, so an array longer than 65535 bytes makes
                    // loading throw.
                    w.WriteAttributeString("Len", binParam.Length.ToString());
                    w.WriteBase64(binParam, 0, binParam.Length);
                    w.WriteEndElement();
                }

                // Password elements are always written, in the order A, B, C, D, then admin;
                // FromXml matches them by element name, so reading does not depend on this order.
                w.WriteStartElement("UserPasswordA");
                byte[] bin1 = _UserPasswordA;
                w.WriteAttributeString("Len", bin1.Length.ToString());
                w.WriteBase64(bin1, 0, bin1.Length);
                w.WriteEndElement();

                w.WriteStartElement("UserPasswordB");
                byte[] bin2 = _UserPasswordB;
                w.WriteAttributeString("Len", bin2.Length.ToString());
                w.WriteBase64(bin2, 0, bin2.Length);
                w.WriteEndElement();

                w.WriteStartElement("UserPasswordC");
                byte[] bin3 = _UserPasswordC;
                w.WriteAttributeString("Len", bin3.Length.ToString());
                w.WriteBase64(bin3, 0, bin3.Length);
                w.WriteEndElement();

                

                w.WriteStartElement("UserPasswordD");
                byte[] bin4 = _UserPasswordD;
                w.WriteAttributeString("Len", bin4.Length.ToString());
                w.WriteBase64(bin4, 0, bin4.Length);
                w.WriteEndElement();

                w.WriteStartElement("AdminPassword");
                byte[] bin5 = _AdminPassword;
                w.WriteAttributeString("Len", bin5.Length.ToString());
                w.WriteBase64(bin5, 0, bin5.Length);
                w.WriteEndElement();

              
                
                // The venue table goes inside the NodeManager element, just before it is closed.
                // ChannelTable and PossibleVenueActions are not written.
                VenueTable.ToXml(w);
                w.WriteEndElement();
			}
			catch(Exception)
			{
				throw;
			}
		}

		public override void FromXml(XmlTextReader r)
		{
			// The base reader consumes its own part first. Read then advances exactly one node,
			// and only if that node is named NodeManager is anything below loaded; otherwise the
			// method returns with only the base state read.
			base.FromXml(r);
			r.Read();
			
			if(r.Name=="NodeManager")
			{
				// A missing attribute gives null for the strings and 0 for the numbers. A present
				// but non-numeric value throws FormatException, and an out-of-range one throws
				// OverflowException, part way through loading.
				_SoftwareVersion=r.GetAttribute("SoftwareVersion");
				_DeveloperAccessRights=Convert.ToUInt16(r.GetAttribute("DeveloperAccessRights"));
				_HopCount=Convert.ToByte(r.GetAttribute("HopCount"));
				_VenueTableSize=Convert.ToUInt32(r.GetAttribute("VenueTableSize"));
				_UserNameA=r.GetAttribute("UserNameA");
				_UserNameB=r.GetAttribute("UserNameB");
				_UserNameC=r.GetAttribute("UserNameC");
				_UserNameD=r.GetAttribute("UserNameD");
                _DevFuncPermsA = Convert.ToUInt32(r.GetAttribute("DevFuncPermsA"));
                _DevFuncPermsB = Convert.ToUInt32(r.GetAttribute("DevFuncPermsB"));
                _DevFuncPermsC = Convert.ToUInt32(r.GetAttribute("DevFuncPermsC"));
                _DevFuncPermsD = Convert.ToUInt32(r.GetAttribute("DevFuncPermsD"));

				// Walks forward node by node until the closing NodeManager tag; running out of
				// input also ends the loop.
				while(r.Read())
				{
                   
					// Self-closed elements are skipped, so a matching field keeps its earlier
					// value when its element has no content.
					if(!r.IsEmptyElement && r.NodeType==XmlNodeType.Element)
					{
						switch(r.Name)
						{
                            case "SerialNumber":
                                // Len sizes the buffer exactly. ReadBase64 fills at most that many
                                // bytes, so if the content decodes to fewer, the rest of the array
                                // stays zero.
                                int lenSerNum = Convert.ToUInt16(r.GetAttribute("Len"));
                                byte[] readBinSerialNum = new byte[lenSerNum];
                                r.ReadBase64(readBinSerialNum, 0, lenSerNum);
                                _SerialNumber = readBinSerialNum;
                                
                                break;

                            case "UserPasswordA":
                                int lenA = Convert.ToUInt16(r.GetAttribute("Len"));
                                byte[] readBinA = new byte[lenA];
                                r.ReadBase64(readBinA, 0, lenA);

                                _UserPasswordA = readBinA;
                                break;
                                
                            case "UserPasswordB":
                                int lenB = Convert.ToUInt16(r.GetAttribute("Len"));
                                byte[] readBinB = new byte[lenB];
                                r.ReadBase64(readBinB, 0, lenB);

                                _UserPasswordB = readBinB;
                                break;
                                
                            case "UserPasswordC":
                                int lenC = Convert.ToUInt16(r.GetAttribute("Len"));
                                byte[] readBinC = new byte[lenC];
                                r.ReadBase64(readBinC, 0, lenC);

                                _UserPasswordC = readBinC;
                                break;
                                
                            case "UserPasswordD":
                                int lenD = Convert.ToUInt16(r.GetAttribute("Len"));
                                byte[] readBinD = new byte[lenD];
                                r.ReadBase64(readBinD, 0, lenD);

                                _UserPasswordD = readBinD;
                                break;
                                
                            case "AdminPassword":
                                int lenAdmin = Convert.ToUInt16(r.GetAttribute("Len"));
                                byte[] readBinAdmin = new byte[lenAdmin];
                                r.ReadBase64(readBinAdmin, 0, lenAdmin);

                                // Goes through the virtual AdminPassword setter, unlike the user
                                // password slots, which write their fields directly, so an
                                // override of that property runs during loading.
                                AdminPassword = readBinAdmin;
                                break;

							// A fresh collection reads from the current position, the
							// VenueRecallCollection start tag, and replaces any earlier table.
							case "VenueRecallCollection":
								   VenueTable = new VenueRecallCollection();
								   VenueTable.FromXml(r);
												   break;
						}
						
					}
					// This end check runs after the switch, so it also sees the node that a nested
					// FromXml call leaves the reader on.
					if(r.NodeType==XmlNodeType.EndElement && r.Name=="NodeManager") break;
				}
            }

        }

		//Change-notification handlers

		public override void FireNetNotification(object	Sender, ulong Type)
		{
			// Type is reinterpreted as an eNodeManagerChangeType. Only defined values that have a
			// case are handled here, each by pushing one group of settings to the device and
			// returning. Any other value, including a defined one with no case, goes to the base
			// handler. Example: (ulong)eNodeManagerChangeType.Passwords sends the four user
			// passwords and the admin password in one message.
			eNodeManagerChangeType netType=(eNodeManagerChangeType)Type;
			if(Enum.IsDefined(typeof(eNodeManagerChangeType),netType))
			{
				switch((eNodeManagerChangeType)netType)
				{
					case eNodeManagerChangeType.Names :
						SendSetAccessRightsNames();
						return;
					case eNodeManagerChangeType.Functions :
						SendSetAccessRightsFunctions();
						return;
					case eNodeManagerChangeType.Passwords :
						SendSetAccessRightsPasswords();
						return;
					case eNodeManagerChangeType.edCfgStatus :
						SendSetConfigState();
						return;

				}
			}
			base.FireNetNotification (Sender, Type);
		}

		/// <summary>
		/// Grants permission in three stages. With no access-control info on the node, everything
		/// is allowed. If AccessControlInfo.CheckForEmptyPassword reports the admin password empty,
		/// everything is allowed. Otherwise all three checks in the return must pass.
		/// </summary>
		public virtual bool IsDoable(eNmPermissions DesiredPermission)
		{
			if(Node.ACI==null)
				return true;
            
                
            if (AccessControlInfo.CheckForEmptyPassword(AdminPassword)) 
                { 
                    return true; 
                }

            
            // Fails if the node's device state has the password-mismatch bit set, if ACI reports
            // the node's address as disabled for the current role masks, or if ACI does not grant
            // DesiredPermission. DevFuncPerms builds a fresh four-element array for each of its
            // two uses.
            return (((Node.CurrentDeviceState & Node.enDeviceState.PaswordMismatch)==0)
				&& !Node.ACI.IsDisabled(Node.Address,DevFuncPerms) 
				&& Node.ACI.IsDoable(Node.Address,DesiredPermission,DevFuncPerms));
            
            
		}

        

		/// <summary>
		/// Each entry's tag is a bit mask applied to all four role masks: set where that role's
		/// flag is true, cleared where it is false. Example: tag 0x4 with DevFuncPermsA 0x1 and
		/// isAccessRole1 true gives 0x5; with false, 0x1 &amp; ~0x4 stays 0x1. Bits outside every
		/// tag are untouched, and a null array throws before any change.
		/// </summary>
		public virtual void SetACDeviceFunctions(AccessControlDeviceFunctionInfo[] funcInfos)
		{
            foreach(AccessControlDeviceFunctionInfo inum in funcInfos)
            {
                uint itag = (uint)inum.tag;
                if(inum.isAccessRole1)
                    DevFuncPermsA |= itag;
                else 
                    DevFuncPermsA &= ~itag;

                if(inum.isAccessRole2)
                    DevFuncPermsB |= itag;
                else 
                    DevFuncPermsB &= ~itag;

                if(inum.isAccessRole3)
                    DevFuncPermsC |= itag;
                else 
                    DevFuncPermsC &= ~itag;

                if(inum.isAccessRole4)
                    DevFuncPermsD |= itag;
                else 
                    DevFuncPermsD &= ~itag;
            }

			// One notification is fired after all entries are applied, even for an empty array.
			// Functions is the same value that FireNetNotification maps to
			// SendSetAccessRightsFunctions.
			FireChangeNotification(this,(ulong)eNodeManagerChangeType.Functions);
		}

		public virtual AccessControlDeviceFunctionInfo[] GetACDeviceFunctions()
		{
			// Builds exactly six entries in a fixed order: edit, recall, store, edit address, edit
			// name, disable. Each entry reports, for roles A to D, whether that permission bit is
			// set in the role's mask, and also carries the permission value itself.
			AccessControlDeviceFunctionInfo[] funcs = new AccessControlDeviceFunctionInfo[6];
			funcs[0]= new AccessControlDeviceFunctionInfo("Edit Configuration",
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsA,eNmPermissions.Edit),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsB,eNmPermissions.Edit),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsC,eNmPermissions.Edit),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsD,eNmPermissions.Edit),
				eNmPermissions.Edit);
			funcs[1]= new AccessControlDeviceFunctionInfo("Recall Presets",
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsA,eNmPermissions.Recall),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsB,eNmPermissions.Recall),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsC,eNmPermissions.Recall),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsD,eNmPermissions.Recall),
				eNmPermissions.Recall);
			funcs[2]= new AccessControlDeviceFunctionInfo("Store Presets",
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsA,eNmPermissions.Store),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsB,eNmPermissions.Store),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsC,eNmPermissions.Store),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsD,eNmPermissions.Store),
				eNmPermissions.Store);      
			funcs[3]= new AccessControlDeviceFunctionInfo("Edit Device Addresses",
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsA,eNmPermissions.EditAddress),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsB,eNmPermissions.EditAddress),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsC,eNmPermissions.EditAddress),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsD,eNmPermissions.EditAddress),
				eNmPermissions.EditAddress);
			funcs[4]= new AccessControlDeviceFunctionInfo("Edit Device Name",
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsA,eNmPermissions.EditName),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsB,eNmPermissions.EditName),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsC,eNmPermissions.EditName),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsD,eNmPermissions.EditName),
				eNmPermissions.EditName);
			funcs[5]= new AccessControlDeviceFunctionInfo("Disable All Access",
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsA,eNmPermissions.Disable),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsB,eNmPermissions.Disable),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsC,eNmPermissions.Disable),
				AccessControlInfo.isEnmPermissionsSet((eNmPermissions)DevFuncPermsD,eNmPermissions.Disable),
				eNmPermissions.Disable);
			return funcs;
		}

		/// <summary>
		/// Returns null in this class, so callers must handle a missing form; the method is virtual
		/// so that a subtype can supply one.
		/// </summary>
		public virtual Form GetAccessControlDeviceFunctionForm()
		{
			return null;
		}

		// PROPERTIES ***************************************************
		[System.ComponentModel.Description("The devices serial number.")]
		[System.ComponentModel.Browsable(false)]
		public virtual byte[] SerialNumber
		{
			get{return _SerialNumber;}
			set{_SerialNumber=value;}
		}
		[System.ComponentModel.Description("The version of the software in the device.")]
		[System.ComponentModel.Browsable(false)]
		public virtual string SoftwareVersion
		{
			get{return _SoftwareVersion;}
			set{_SoftwareVersion=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual ushort DeveloperAccessRights
		{
			get{return _DeveloperAccessRights;}
			set{_DeveloperAccessRights=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual byte HopCount
		{
			get{return _HopCount;}
			set{_HopCount=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual uint VenueTableSize
		{
			get{return _VenueTableSize;}
			set{_VenueTableSize=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual string UserNameA
		{
			get{return _UserNameA;}
			set{_UserNameA=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual string UserNameB
		{
			get{return _UserNameB;}
			set{_UserNameB=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual string UserNameC
		{
			get{return _UserNameC;}
			set{_UserNameC=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual string UserNameD
		{
			get{return _UserNameD;}
			set{_UserNameD=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual byte[] UserPasswordA
		{
			get{return _UserPasswordA;}
			set{_UserPasswordA=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual byte[] UserPasswordB
		{
			get{return _UserPasswordB;}
			set{_UserPasswordB=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual byte[] UserPasswordC
		{
			get{return _UserPasswordC;}
			set{_UserPasswordC=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual byte[] UserPasswordD
		{
			get{return _UserPasswordD;}
			set{_UserPasswordD=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual byte[] AdminPassword
		{
			get{return _AdminPassword;}
			set{_AdminPassword=value;}
		}

		/// <summary>
		/// The getter returns a new array ordered A, B, C, D on each call, so writing into it does
		/// not change the masks. The setter reads indices 0 to 3, throws on a shorter array and
		/// ignores any extra elements.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public eNmPermissions[] DevFuncPerms
		{
			get
			{
				eNmPermissions[] perms=new eNmPermissions[4];
				perms[0]=(eNmPermissions)_DevFuncPermsA;
				perms[1]=(eNmPermissions)_DevFuncPermsB;
				perms[2]=(eNmPermissions)_DevFuncPermsC;
				perms[3]=(eNmPermissions)_DevFuncPermsD;
				return perms;
			}
			set
			{
				_DevFuncPermsA=(uint)value[0];
				_DevFuncPermsB=(uint)value[1];
				_DevFuncPermsC=(uint)value[2];
				_DevFuncPermsD=(uint)value[3];
			}
		}
		/// <summary>
		/// These setters raise no notification; SetACDeviceFunctions and ReceiveSetAttributes write
		/// through them.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public virtual uint DevFuncPermsA
		{
            get { return _DevFuncPermsA; }
			set{_DevFuncPermsA=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual uint DevFuncPermsB
		{
            get { return _DevFuncPermsB; }
			set{_DevFuncPermsB=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual uint DevFuncPermsC
		{
            get { return _DevFuncPermsC; }
			set{_DevFuncPermsC=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual uint DevFuncPermsD
		{
            get { return _DevFuncPermsD; }
			set{_DevFuncPermsD=value;}
		}
		[System.ComponentModel.Browsable(false)]
		public virtual byte[] ConfigState
		{
			get{return _ConfigState;}
			set{_ConfigState=value;}
		}

		[System.ComponentModel.Browsable(false)]
		public override Object.eObjectIcons ExplorerIcon
		{
			get
			{
				return Object.eObjectIcons.NodeManager;
			}
		}
		// PROPERTIES ***************************************************
		//Attribute Sending functions
		public bool SendGetSerialNumber()
		{
			// Each request names fixed attribute IDs and leaves the sending, and any online check,
			// to the inherited SendGetAttributes.
			ushort[] attribs=new ushort[]{3};
			return SendGetAttributes(attribs);
		}
		public bool SendGetSoftwareVersion()
		{	
			ushort[] attribs=new ushort[]{4};
			return SendGetAttributes(attribs);
					}
		public bool SendGetDeveloperAccessRights()
		{
			ushort[] attribs=new ushort[]{5};
			return SendGetAttributes(attribs);
					}
		/// <summary>
		/// Requests ID 6, the same ID that SendSetHotCount sends.
		/// </summary>
		public bool SendGetHotCount()
		{
			
			ushort[] attribs=new ushort[]{6};
			return SendGetAttributes(attribs);
					}
		public bool SendGetVenueTableSize()
		{
			ushort[] attribs=new ushort[]{7};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserNameA()
		{
			ushort[] attribs=new ushort[]{8};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserNameB()
		{
			ushort[] attribs=new ushort[]{9};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserNameC()
		{
			ushort[] attribs=new ushort[]{10};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserNameD()
		{
			ushort[] attribs=new ushort[]{11};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserNames()
		{
			// Requests IDs 8 to 11 in one message; SendSetAccessRightsNames writes these IDs with
			// UserNameA to UserNameD.
			ushort[] attribs=new ushort[]{8,9,10,11};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserPasswordA()
		{
			ushort[] attribs=new ushort[]{12};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserPasswordB()
		{
			ushort[] attribs=new ushort[]{13};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserPasswordC()
		{
			ushort[] attribs=new ushort[]{14};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserPasswordD()
		{
			ushort[] attribs=new ushort[]{15};
			return SendGetAttributes(attribs);
					}
		public bool SendGetUserPasswords()
		{
			// Includes 17 together with 12 to 15, the same five IDs that
			// SendSetAccessRightsPasswords sends, so the admin password is fetched along with the
			// user passwords.
			ushort[] attribs=new ushort[]{12,13,14,15,17};
			return SendGetAttributes(attribs);
		}
		public bool SendGetAdminPassword()
		{
			ushort[] attribs=new ushort[]{17};
			return SendGetAttributes(attribs);
		}
		public bool SendGetDevFuncPermsA()
		{
			ushort[] attribs=new ushort[]{18};
			return SendGetAttributes(attribs);
		}
		public bool SendGetDevFuncPermsB()
		{
			ushort[] attribs=new ushort[]{19};
			return SendGetAttributes(attribs);
		}
		public bool SendGetDevFuncPermsC()
		{
			ushort[] attribs=new ushort[]{20};
			return SendGetAttributes(attribs);
		}
		public bool SendGetDevFuncPermsD()
		{
			ushort[] attribs=new ushort[]{21};
			return SendGetAttributes(attribs);
		}

		public bool SendGetDeviceFunctionPermissions()
		{
			// IDs 18 to 21 are the four masks that SendSetAccessRightsFunctions writes.
			ushort[] attribs=new ushort[]{18,19,20,21};
			return SendGetAttributes(attribs);
		}



		//set Attributes
		public void SendSetAccessRightsNames()
		{
			// Returns silently while the node is offline, and nothing is kept to send later; the
			// four names go out as strings under IDs 8 to 11 in a single message.
			if(!Node.Online)return ;
			ATTRIB_DATA adA=new ATTRIB_DATA();
			adA.ID=8;adA.Type=eSvValueTypes.vtString;adA.Val=UserNameA;
			ATTRIB_DATA adB=new ATTRIB_DATA();
			adB.ID=9;adB.Type=eSvValueTypes.vtString;adB.Val=UserNameB;
			ATTRIB_DATA adC=new ATTRIB_DATA();
			adC.ID=10;adC.Type=eSvValueTypes.vtString;adC.Val=UserNameC;
			ATTRIB_DATA adD=new ATTRIB_DATA();
			adD.ID=11;adD.Type=eSvValueTypes.vtString;adD.Val=UserNameD;
			ATTRIB_DATA[] adl=new ATTRIB_DATA[]{adA,adB,adC,adD};
			Messaging.SendSetAttributes(adl,IQAddress);
		}
		public void SendSetAccessRightsFunctions()
		{
			// The masks go out as 32-bit flag values under IDs 18 to 21, read through the
			// DevFuncPerms properties at send time.
			if(!Node.Online)return ;
			ATTRIB_DATA adA=new ATTRIB_DATA();
			adA.ID=18;adA.Type=eSvValueTypes.vtStFlags32;adA.Val=DevFuncPermsA;
			ATTRIB_DATA adB=new ATTRIB_DATA();
			adB.ID=19;adB.Type=eSvValueTypes.vtStFlags32;adB.Val=DevFuncPermsB;
			ATTRIB_DATA adC=new ATTRIB_DATA();
			adC.ID=20;adC.Type=eSvValueTypes.vtStFlags32;adC.Val=DevFuncPermsC;
			ATTRIB_DATA adD=new ATTRIB_DATA();
			adD.ID=21;adD.Type=eSvValueTypes.vtStFlags32;adD.Val=DevFuncPermsD;
			ATTRIB_DATA[] adl=new ATTRIB_DATA[]{adA,adB,adC,adD};
			Messaging.SendSetAttributes(adl,IQAddress);
		}
		public void SendSetAccessRightsPasswords()
		{
			// Passwords A to D and the admin password go out as opaque byte blocks, each as long
			// as its array.
			if(!Node.Online)return ;
			ATTRIB_DATA adA=new ATTRIB_DATA();
			adA.ID=12;adA.Type=eSvValueTypes.vtOpaqueLargeMem;adA.Val=UserPasswordA;
			ATTRIB_DATA adB=new ATTRIB_DATA();
			adB.ID=13;adB.Type=eSvValueTypes.vtOpaqueLargeMem;adB.Val=UserPasswordB;
			ATTRIB_DATA adC=new ATTRIB_DATA();
			adC.ID=14;adC.Type=eSvValueTypes.vtOpaqueLargeMem;adC.Val=UserPasswordC;
			ATTRIB_DATA adD=new ATTRIB_DATA();
			adD.ID=15;adD.Type=eSvValueTypes.vtOpaqueLargeMem;adD.Val=UserPasswordD;
			ATTRIB_DATA adE=new ATTRIB_DATA();
			adE.ID=17;adE.Type=eSvValueTypes.vtOpaqueLargeMem;adE.Val=AdminPassword;
			ATTRIB_DATA[] adl=new ATTRIB_DATA[]{adA,adB,adC,adD,adE};
			Messaging.SendSetAttributes(adl,IQAddress);
		}
		public void SendSetConfigState()
		{
			// Sends ConfigState as it stands, which is null if nothing has been received or set.
			if(!Node.Online)return ;
			ATTRIB_DATA adA=new ATTRIB_DATA();
			adA.ID=22;adA.Type=eSvValueTypes.vtOpaqueLargeMem;adA.Val=ConfigState;
			Messaging.SendSetAttributes(new ATTRIB_DATA[1]{adA},IQAddress);
		}
		/// <summary>
		/// Turns each requested ID into an ATTRIB_DATA whose Type and Val come from the current
		/// property values. An ID with no branch keeps the defaults of a new ATTRIB_DATA but still
		/// takes its slot, so the array length always equals Attribs.Length. Returns false without
		/// sending while offline. SendSetAttributes repeats this chain branch for branch, so a new
		/// attribute has to be added to both and to ReceiveSetAttributes.
		/// </summary>
		public override bool SendGetAttributesInfo(ushort[] Attribs)
		{
			if(!Node.Online)return false;
			ATTRIB_DATA[] adl=new ATTRIB_DATA[Attribs.Length];
			int i=0;
			foreach(ushort cur in Attribs)
			{
				ATTRIB_DATA ad=new ATTRIB_DATA();
				ad.ID=cur;
				if((eSvObjectAttrib)cur==eSvObjectAttrib.oaName)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=Name;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaFlags) 
				{	ad.Type= eSvValueTypes.vtStFlags16; ad.Val=Flags;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaSerialNumber)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=SerialNumber;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaSoftwareVersion)
				{	ad.Type=eSvValueTypes.vtString; ad.Val=SoftwareVersion;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDeveloperAccessRights)
				{	ad.Type=eSvValueTypes.vtStFlags16; ad.Val=DeveloperAccessRights;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaHopCount)
				{	ad.Type=eSvValueTypes.vtUInt8; ad.Val=HopCount;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserNameA)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=UserNameA;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserNameB)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=UserNameB;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserNameC)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=UserNameC;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserNameD)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=UserNameD;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserPasswordA)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=UserPasswordA;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserPasswordB)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=UserPasswordB;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserPasswordC)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=UserPasswordC;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserPasswordD)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=UserPasswordD;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaAdminPassword)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=AdminPassword;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDevFuncPermsA)
				{	ad.Type=eSvValueTypes.vtStFlags32;ad.Val=DevFuncPermsA;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDevFuncPermsB)
				{	ad.Type=eSvValueTypes.vtStFlags32;ad.Val=DevFuncPermsB;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDevFuncPermsC)
				{	ad.Type=eSvValueTypes.vtStFlags32;ad.Val=DevFuncPermsC;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDevFuncPermsD)
				{	ad.Type=eSvValueTypes.vtStFlags32;ad.Val=DevFuncPermsD;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaConfigState)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=ConfigState;}
				// i only ever advances, so entries keep the order of Attribs, duplicates included.
				adl[i++]=ad;
			}
			return Messaging.SendGetAttributesInfo(adl,IQAddress);
		}

		/// <summary>
		/// Uses the same ID-to-value mapping as SendGetAttributesInfo, but the list goes out
		/// through Messaging.SendSetAttributes to push local values to the device. Example: {8, 18}
		/// gives two entries, UserNameA as a string and DevFuncPermsA as 32-bit flags.
		/// </summary>
		public override bool SendSetAttributes(ushort[] Attribs)
		{
			if(!Node.Online)return false;
			ATTRIB_DATA[] adl=new ATTRIB_DATA[Attribs.Length];
			int i=0;
			foreach(ushort cur in Attribs)
			{
				ATTRIB_DATA ad=new ATTRIB_DATA();
				ad.ID=cur;
				if((eSvObjectAttrib)cur==eSvObjectAttrib.oaName)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=Name;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaFlags) 
				{	ad.Type= eSvValueTypes.vtStFlags16; ad.Val=Flags;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaSerialNumber)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=SerialNumber;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaSoftwareVersion)
				{	ad.Type=eSvValueTypes.vtString; ad.Val=SoftwareVersion;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDeveloperAccessRights)
				{	ad.Type=eSvValueTypes.vtStFlags16; ad.Val=DeveloperAccessRights;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaHopCount)
				{	ad.Type=eSvValueTypes.vtUInt8; ad.Val=HopCount;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserNameA)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=UserNameA;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserNameB)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=UserNameB;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserNameC)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=UserNameC;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserNameD)
				{	ad.Type=eSvValueTypes.vtString;ad.Val=UserNameD;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserPasswordA)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=UserPasswordA;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserPasswordB)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=UserPasswordB;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserPasswordC)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=UserPasswordC;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaUserPasswordD)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=UserPasswordD;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaAdminPassword)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=AdminPassword;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDevFuncPermsA)
				{	ad.Type=eSvValueTypes.vtStFlags32;ad.Val=DevFuncPermsA;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDevFuncPermsB)
				{	ad.Type=eSvValueTypes.vtStFlags32;ad.Val=DevFuncPermsB;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDevFuncPermsC)
				{	ad.Type=eSvValueTypes.vtStFlags32;ad.Val=DevFuncPermsC;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaDevFuncPermsD)
				{	ad.Type=eSvValueTypes.vtStFlags32;ad.Val=DevFuncPermsD;}
				else if((eSvObjectAttrib)cur==eSvObjectAttrib.oaConfigState)
				{	ad.Type=eSvValueTypes.vtOpaqueLargeMem;ad.Val=ConfigState;}
				adl[i++]=ad;
			}
			return Messaging.SendSetAttributes(adl,IQAddress);
		}
		/// <summary>
		/// Sends the current SerialNumber property value under ID 3.
		/// </summary>
		public bool SendSetSerialNumber(byte[] serialnum)
		{
			return SendSetAttributes(new ushort[]{3});
		}
		/// <summary>
		/// Sends the current SoftwareVersion property value under ID 4.
		/// </summary>
		public bool SendSetSoftwareVersion(string version)
		{
			return SendSetAttributes(new ushort[]{4});
		}
		public bool SendSetDeveloperAccessRights(ushort rights)
		{
			return SendSetAttributes(new ushort[]{5});
		}
		public bool SendSetHotCount(byte hopcount)
		{
			return SendSetAttributes(new ushort[]{6});
		}
		/// <summary>
		/// Sends the current UserNameA value under ID 8 through SendSetAttributes.
		/// </summary>
		public bool SendGetUserNameA(string name)
		{
			return SendSetAttributes(new ushort[]{8});
		}
		public bool SendGetUserNameB(string name)
		{
			return SendSetAttributes(new ushort[]{9});
		}
		public bool SendGetUserNameC(string name)
		{
			return SendSetAttributes(new ushort[]{10});
		}
		public bool SendGetUserNameD(string name)
		{
			return SendSetAttributes(new ushort[]{11});
		}
		/// <summary>
		/// Sends the current UserPasswordA bytes under ID 12 through SendSetAttributes.
		/// </summary>
		public bool SendGetUserPasswordA(string password)
		{
			return SendSetAttributes(new ushort[]{12});
		}
		public bool SendGetUserPasswordB(string password)
		{
			return SendSetAttributes(new ushort[]{13});
		}
		public bool SendGetUserPasswordC(string password)
		{
			return SendSetAttributes(new ushort[]{14});
		}
		public bool SendGetUserPasswordD(string password)
		{
			return SendSetAttributes(new ushort[]{15});
		}

		public virtual bool SendStore(byte action, byte storenum)
		{
			// storenum is widened to ushort for the messaging call.
			return(Messaging.SendStore(action,(ushort)storenum,IQAddress));
		}

		/// <summary>
		/// Returns false while offline; otherwise sends action and RecallNum to this manager's
		/// address.
		/// </summary>
		public virtual bool SendRecall(byte action, ushort RecallNum, byte VdIndex)
		{
			if(!Node.Online)return false;
			return(Messaging.SendRecall(action,RecallNum,IQAddress));	
		}
		
		/// <summary>
		/// Chooses the form of local recalls in SendSetVenueTable: false sends each action's
		/// numeric uLocalRecall, true sends its string sLocalRecall.
		/// </summary>
		bool _VenueActionsAsString=false;
		[System.ComponentModel.Browsable(false)]
		public bool VenueActionsAsString
		{
			get{return _VenueActionsAsString;}
			set{_VenueActionsAsString=value;}
		}

					   
		/// <summary>
		/// Flattens VenueTable into VenueMapping records, one per venue recall in collection order.
		/// Each record holds one VenueAction per Action, with its local recall, VdIndex and
		/// LocalAction as a byte. The same string-or-number choice goes with every mapping and with
		/// the send call. Returns false while offline.
		/// </summary>
		public bool SendSetVenueTable()
		{
			if(!Node.Online)return false;
     		VenueMapping[] vml=new VenueMapping[VenueTable.Count];
			int j=0;
			foreach(VenueRecall cur in VenueTable.Collection)
			{
				int recalls=cur.Actions.Count;
				VenueAction[] va=new VenueAction[recalls];
				int k=0;
				foreach(Action act in cur.Actions.Collection)
				{
					if(VenueActionsAsString)
						va[k++]=new VenueAction(act.sLocalRecall,act.VdIndex,(byte)act.LocalAction);
					else
						va[k++]=new VenueAction(act.uLocalRecall,act.VdIndex,(byte)act.LocalAction);
				}
				vml[j++]=new VenueMapping(cur.uVenueRecall,va,VenueActionsAsString);
			}
			return(Messaging.SendSetVenueTable(vml,VenueActionsAsString,IQAddress,IQAddress,0));
		}

		public virtual bool SendGetVenuTable()
		{
			if(!Node.Online)return false;
			// Busy is set before sending; ReceiveGetVenueTableInfo clears it once the reply's
			// table has been built.
			Node.Busy=true;
			return(Messaging.SendGetVenueTable(IQAddress));
		}
		/// <summary>
		/// Online, the whole venue recall is a single device request with action 5 and the venue
		/// number. Offline, it runs the stored actions for that number in order through the virtual
		/// SendRecall and stops with false at the first one that fails. A number not in VenueTable,
		/// or one with no actions, returns true. In this class SendRecall returns false while
		/// offline, so the offline path ends at its first action unless a subclass overrides
		/// SendRecall.
		/// </summary>
		public virtual bool SendVenueRecall(ushort uVenueRecall)
		{
			if(Node.Online)return SendRecall(5,uVenueRecall,0);
			else
			{
				if(VenueTable.Contains(uVenueRecall))
				{
					foreach(Action act in VenueTable[uVenueRecall].Actions.Collection)
					{
						if(!SendRecall((byte)act.LocalAction,act.uLocalRecall,act.VdIndex))
							return false;
					}
				}
			}
			return true;
		}

		//incoming attribs
		public override void ReceiveSetAttributes(ATTRIB_DATA[] AttributeList)
		{
			// A null list is ignored. Each entry is matched by ID and stored only if its value's
			// runtime type is exactly the expected one, so a value of another type, such as an int
			// for a ushort attribute, is dropped; unknown IDs are ignored as well.
			if(AttributeList==null)return;
			foreach(ATTRIB_DATA id in AttributeList)
			{
				if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaName)
				{
					// A name change notifies the application only while the node is online,
					// whereas a flags change notifies in every case.
					if(id.Val.GetType()==typeof(string))
					{
						Name=(string)id.Val;
						if(Node.Online)
							FireAppNotification(this,1);
					}
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaFlags)
				{
					if(id.Val.GetType()==typeof(ushort))
					{
						Flags=(ushort)id.Val;
						FireAppNotification(this,2);
					}
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaSerialNumber)
				{
					if(id.Val.GetType()==typeof(byte[]))
						SerialNumber=(byte[])id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaSoftwareVersion)
				{
					if(id.Val.GetType()==typeof(string))
						SoftwareVersion=(string)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaDeveloperAccessRights)
				{
					if(id.Val.GetType()==typeof(ushort))
						DeveloperAccessRights=(ushort)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaHopCount)
				{
					if(id.Val.GetType()==typeof(byte))
						HopCount=(byte)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaVenueTableSize)
				{
					// Accepted only as a byte, then widened into the uint property.
					if(id.Val.GetType()==typeof(byte))
						VenueTableSize=(byte)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaUserNameA)
				{
					// User names and user passwords A to D are written straight to their fields,
					// bypassing the virtual setters, while the serial number, admin password and
					// permission masks go through their properties.
					if(id.Val.GetType()==typeof(string))
						_UserNameA=(string)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaUserNameB)
				{
					if(id.Val.GetType()==typeof(string))
						_UserNameB=(string)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaUserNameC)
				{
					if(id.Val.GetType()==typeof(string))
						_UserNameC=(string)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaUserNameD)
				{
					if(id.Val.GetType()==typeof(string))
						_UserNameD=(string)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaUserPasswordA)
				{
					if(id.Val.GetType()==typeof(byte[]))
						_UserPasswordA=(byte[])id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaUserPasswordB)
				{
					if(id.Val.GetType()==typeof(byte[]))
						_UserPasswordB=(byte[])id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaUserPasswordC)
				{
					if(id.Val.GetType()==typeof(byte[]))
						_UserPasswordC=(byte[])id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaUserPasswordD)
				{
					if(id.Val.GetType()==typeof(byte[]))
						_UserPasswordD=(byte[])id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaAdminPassword)
				{
					if(id.Val.GetType()==typeof(byte[]))
						AdminPassword=(byte[])id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaDevFuncPermsA)
				{
					if(id.Val.GetType()==typeof(uint))
						DevFuncPermsA=(uint)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaDevFuncPermsB)
				{
					if(id.Val.GetType()==typeof(uint))
						DevFuncPermsB=(uint)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaDevFuncPermsC)
				{
					if(id.Val.GetType()==typeof(uint))
						DevFuncPermsC=(uint)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaDevFuncPermsD)
				{
					if(id.Val.GetType()==typeof(uint))
						DevFuncPermsD=(uint)id.Val;
				}
				else if((eSvObjectAttrib)(id.ID)==eSvObjectAttrib.oaConfigState)
				{
					if(id.Val.GetType()==typeof(byte[]))
					{
						// Config state is the only access-related value that raises an application
						// notification here, using the edCfgStatus type.
						ConfigState=(byte[])id.Val;
						FireAppNotification(this,(ulong)eNodeManagerChangeType.edCfgStatus);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds VenueTable from a device reply. Each mapping becomes one VenueRecall whose
		/// actions are looked up in PossibleVenueActions, by string or by number depending on each
		/// action's own _lrIsString flag. Null actions are skipped, and keys not found are logged
		/// for developers and left out, so a venue recall can end up with no actions. A null
		/// mappings array throws.
		/// </summary>
		public virtual void ReceiveGetVenueTableInfo(VenueMapping[] mappings, bool localRecallDataTypeIsString)
		{
			// The old table is discarded before reading, so an exception part way through leaves a
			// partly built table with Node.Busy still set.
			VenueTable=new VenueRecallCollection();
			foreach(VenueMapping vm in mappings)
			{
				ActionCollection ac=new ActionCollection();
				foreach(VenueAction va in vm._actions)
				{
					if(va!=null)
					{
						if(va._lrIsString)
						{
							if(PossibleVenueActions.Contains(va._localRecallString))
								ac.Add(PossibleVenueActions[va._localRecallString]);
							else TeltaNexLog.Log(Node.Address,TELTANEX.VALRIBEX.Networking.logType.DeveloperOnly,TELTANEX.VALRIBEX.Networking.logCategory.Protocol,TELTANEX.VALRIBEX.Networking.logPriority.Normal,DateTime.Now , "Invalid Recall", "Received an invalid action recall "+va._localRecallString);
						}
						else
						{
							if(PossibleVenueActions.Contains(va._localRecallUWord))
								ac.Add(PossibleVenueActions[va._localRecallUWord]);
							else TeltaNexLog.Log(Node.Address,TELTANEX.VALRIBEX.Networking.logType.DeveloperOnly,TELTANEX.VALRIBEX.Networking.logCategory.Protocol,TELTANEX.VALRIBEX.Networking.logPriority.Normal,DateTime.Now , "Invalid Recall", "Received an invalid action recall "+va._localRecallUWord.ToString());
						}
					}
				}
				// Venue recalls are added in the order the mappings arrive.
				VenueTable.Add(new VenueRecall(vm._venueRecall,ac));
			}
			// Clears the busy flag that SendGetVenuTable set before requesting the table.
			Node.Busy=false;
		}
		
	}

}
