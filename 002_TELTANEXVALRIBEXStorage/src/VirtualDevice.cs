/*
 * Represents a virtual device as an Object subclass whose Index is kept in the b3 field of a
 * FourByte view over the inherited _Address, so changing Index changes Address. Assign, Clone and
 * the XML methods add Index on top of the base data. The messaging methods address the device
 * through its node address and Index. Most of them return false without sending when the node is
 * offline.
 */
using System;
using System.Xml;
using TELTANEX.VALRIBEX.Networking;
using System.ComponentModel;

namespace TELTANEX.VALRIBEX.Storage
{
	public class VirtualDevice : Object
    {

		#region Constructors
		public VirtualDevice( ushort classID, byte index, Node node ) : base( classID, 0, node )
		{
			Index = index;
		}

		public VirtualDevice( VirtualDevice vd ) : base ( vd as Object )
		{
			Assign( vd );
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public byte Index
		{
			get
			{
				FourByte fb = new FourByte( _Address );
				return fb.b3;
			}
			// The FourByte view is rebuilt from _Address on every access, so Index always reflects
			// the current address.
			set
			{
				FourByte fb = new FourByte( _Address );
				fb.b3 = value;
				_Address = fb.uval; // make sure changes persist
			}
		}
		#endregion
	
		#region Serialization/Deserialization

		/// <summary>
		/// Starts from the device the node factory builds for this Index and copies this device's
		/// data into it. It then disposes and clears the factory's children. Each child of this
		/// device is either cloned with the new device as parent, or, when its address is already
		/// present, has its values copied and its parent reset.
		/// </summary>
		public VirtualDevice Clone()
		{
			// Get an empty VD
			VirtualDevice vd = Node.VirtualDeviceFactory( Index );
			vd.Assign( this );
			
			// Dispose the objects within the new virtual device
			vd.Objects.Dispose();

			// Clone child objects
			foreach( Object o in Objects.Collection )
			{
				// If the object isn't already a child
				if (!vd.Objects.Contains( o.Address ) )
				{
					// We need to clone it
					Object newObj = o.Clone( vd );
					vd.Objects.Add( newObj );
				}
				else
				{
					// We want to copy it's values
					vd.Objects[o.Address].Assign( o );	// copy the object we cloned over
					vd.Objects[o.Address].Parent = vd;	// reset the parent
				}
			}

			return vd;
		}

		public virtual void Assign( VirtualDevice v )
		{
			Index = v.Index;
			base.Assign(v);
		}

		/// <summary>
		/// The base data is written first, then a VirtualDevice element holding only Index. FromXml
		/// reads in that same order.
		/// </summary>
		public override void ToXml( XmlTextWriter w )
		{
			try
			{
				base.ToXml(w);

				w.WriteStartElement( "VirtualDevice" );

				w.WriteAttributeString( "Index", Index.ToString() );

				w.WriteEndElement();
			}
			catch (Exception){ throw; }
		}

		public override void FromXml( XmlTextReader r )
		{
			base.FromXml(r);
			// One Read moves past the base data. If the next node isn't a VirtualDevice element,
			// Index keeps its current value. A missing Index attribute converts to 0, and a value
			// above 255 throws.
			r.Read();
			if ( r.Name == "VirtualDevice" )
			{
				Index = Convert.ToByte( r.GetAttribute("Index") );
			}
		}

		#endregion

		#region Messaging Helper Fuctions
		[Browsable(false)]
		public IQNetAddress IQAddress
		{
			get
			{
				// Object number 0 marks the device itself, as FindObjectByAddress below shows.
				return new IQNetAddress( Node.Address, Index, 0 );
			}
		}


		public override Object FindObjectByAddress( IQNetAddress Addr )
		{
			if ( Addr.Obj == 0 )
				return this;

			// Returns the first child match, or null when no child recognises the address.
			foreach( Object o in Objects.Collection)
			{
				Object retVal = o.FindObjectByAddress( Addr );
				if ( retVal != null )
					return retVal;
			}
			return null;
		}

		/// <summary>
		/// Sends in this order: create, the object list, each child's state variables, this
		/// device's own state variables, and finally an end message that requests acknowledgement.
		/// Items with no state variables are skipped.
		/// </summary>
		public void SendVirtualDevice( )
		{
			Messaging.SendCreateVD( IQAddress, Messaging.MyAddress, Index, ClassID, 0, 0, 0 );

			SendSetObjectList( );

			foreach( Object o in Objects.Collection )
			{
				if ( o.StateVariables.Count > 0 )
				{
					o.SendAllStateVariables( );
				}
			}

			if ( this.StateVariables.Count > 0 )
			{
				this.SendAllStateVariables( );
			}		
	
			Messaging.SendEndCreateVD( IQAddress, Messaging.MyAddress, FLAGS.IQMSGFLAG_REQACK, Index );	
		}
		/// <summary>
		/// Builds one entry per requested ID, in the same order. Only the name ID (string) and the
		/// flags ID (ushort) get a type and value; any other ID is sent with its ID alone.
		/// </summary>
		public override bool SendGetAttributesInfo( ushort[] Attribs )
		{
			if (!Node.Online)
				return false;
			// create the ATTRIB_DATA array of the appropriate size
			ATTRIB_DATA[] list = new ATTRIB_DATA[Attribs.Length];
			// put each attribute into the list
			int i=0;
			foreach ( ushort id in Attribs )
			{
				list[i] = new ATTRIB_DATA();
				list[i].ID = id;
				if ( id == (ushort)eVDAttributes.vA_VD_NAME)
				{
					list[i].Type = eSvValueTypes.SVALTYPE_STRING; 
					list[i].Val = Name;
				}
				else if ( id == (ushort)eVDAttributes.vA_VD_FLAGS )
				{
					list[i].Type = eSvValueTypes.SVALTYPE_USHORT; 
					list[i].Val = Flags;
				}
				i++;
			}
			return Messaging.SendGetAttributesInfo( list, IQAddress );
		}

		public override bool SendSetAttributes( ushort[] Attribs )
		{
			if (!Node.Online)
				return false;
			// create the ATTRIB_DATA array of the appropriate size
			ATTRIB_DATA[] list = new ATTRIB_DATA[Attribs.Length];
			// put each attribute into the list
			int i=0;
			foreach ( ushort id in Attribs )
			{
				list[i] = new ATTRIB_DATA();
				list[i].ID = id;
				if ( id == (ushort)eVDAttributes.vA_VD_NAME)
				{
					list[i].Type = eSvValueTypes.SVALTYPE_STRING; 
					list[i].Val = Name;
				}
				else if ( id == (ushort)eVDAttributes.vA_VD_FLAGS )
				{
					list[i].Type = eSvValueTypes.SVALTYPE_USHORT; 
					list[i].Val = Flags;
				}
				i++;
			}
			return Messaging.SendSetAttributes( list, IQAddress );
		}
		public bool SendCreateVD( )
		{
			if ( !Node.Online )
				return false;
			return Messaging.SendCreateVD( IQAddress, 0, 0, 0, 0, 0 );
		}

		public bool SendEndCreateVD( )
		{
			if ( !Node.Online )
				return false;
			return Messaging.SendEndCreateVD( IQAddress, 0 );
		}

		public bool SendDescribeVD( )
		{
			if ( !Node.Online )
				return false;
			return Messaging.SendDescribeVD( IQAddress, Messaging.MyAddress, FLAGS.IQMSGFLAG_REQACK );
		}

		public bool SendGetVdIoList( )
		{
			if ( !Node.Online )
				return false;
			return false;
		}

		public bool SendGetVdIoListInfo( )
		{
			if ( !Node.Online )
				return false;
			return false;
		}

		public bool SendSetVdIoList( )
		{
			if ( !Node.Online )
				return false;
			return false;
		}

		public override void ReceiveSetAttributes( ATTRIB_DATA[] AttributeList )
		{
			if ( AttributeList == null )
				return;

			foreach( ATTRIB_DATA attrib in AttributeList )
			{
				// A value is applied only when its runtime type is exactly String for the name or
				// UInt16 for the flags. Other IDs and other types are ignored.
				if ( attrib.ID == (ushort)eVDAttributes.vA_VD_NAME )
				{
					if ( attrib.Val.GetType() == typeof(System.String) )
						Name = (string)attrib.Val;
				}
				else  if ( attrib.ID == (ushort)eVDAttributes.vA_VD_FLAGS )
				{
					if ( attrib.Val.GetType() == typeof(System.UInt16) )
						Flags = (ushort)attrib.Val;
				}
			}
		}

		public virtual void ReceiveDescribeVD( )
		{
		}

		#endregion
		[Browsable(false)]
		public override Object.eObjectIcons ExplorerIcon
		{
			get
			{
				return eObjectIcons.VD;
			}
		}

	}

}
