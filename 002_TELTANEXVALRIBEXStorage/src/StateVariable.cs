using System;
using System.Collections;
using System.Timers;
using System.Xml;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.AccessControl;
using eCtrlLaw = TELTANEX.VALRIBEX.Storage.eSvControlLaw;
namespace TELTANEX.VALRIBEX.Storage
{
/// <summary>
/// An abstract base class of all other SVs.
/// </summary>
public abstract class StateVariable : IDisposable
{
    public enum eStateVariableIcons { Rotary = 27 }

    public UInt16 ID;
    protected internal UInt16 _ClassID;
    protected internal string _Name;
    protected internal object _Min;
    protected internal object _Max;
    public object _Value;
    protected internal int _ControlLaw;
    protected internal object _DefaultVal;
    protected internal int _ControlPrimitive;	// e.g. encoder or pot
    protected internal int _ControlCoord;		// e.g. wheel or disk
    protected internal int _EncoderMode;		// direct or inferred
	private object _Parent;
    private bool _Disposed = false;
    private SvChangeHandler SingleNetDelegate = null;
    private System.Timers.Timer UpdateTimer = null;
    private object LastValueSent = null;
    /// <summary>
    /// This SVs access rights (for each user group)
    /// </summary>
    protected internal byte _AccessRights = 0;	// group0,groups12
    /// <summary>
    /// A flag indicating compatibility of this sv with the different kinds of controls.
    /// </summary>
    [System.ComponentModel.Browsable(false)] public eControlCompatibility ControlCompatibility; // numeric,slider,text
    /// <summary>
    /// This StateVariables change rate in milliseconds
    /// </summary>
    protected internal int _SVChangedRate = 1;
    /// <summary>
    /// A list of subscriptions
    /// </summary>
    protected System.Collections.ArrayList _Subscriptions = new System.Collections.ArrayList();
    /// <summary>
    /// SV Flags are sent across the net, so they need to be
    /// protected from being changed unknowingly (Readonly).
    /// the protected internal (_Flags) property allows us to allow it's access
    /// to derived classes.
    /// </summary>
	private TELTANEX.VALRIBEX.Networking.SVFLAGS __Flags;
    private string[] _UnitStrings;
    private eSvUnits _UnitType = eSvUnits.none;
    private eSvUnits _UnitsSet = eSvUnits.none;
    private EventHandlerCollection TransformHandlers = new EventHandlerCollection(2);
    private EventHandlerCollection ChangeHandlers = new EventHandlerCollection(0);
    private EventHandlerCollection AttachHandlers = new EventHandlerCollection(1);
    private EventHandlerCollection DetachHandlers = new EventHandlerCollection(1);
    private byte __DataType = 255;    
    // for LS/VFD
    /// <summary>
    /// IsSerializeable is just an internal flag that allow the string to 
    /// be not considered as data to be exchanged with the LS/VFD.
    /// </summary>
    private bool _IsSerializeable = true;

    private double[] _UnitValues;
    protected double[] _UnitLabels;
    protected string _UnitStringFormat = "0.##";

	#region Constructors...

    protected StateVariable(object o)
    {
    	_Parent=o;
    }
    
    protected StateVariable(StateVariable sv)
    {
        Assign(sv);
    }

	#endregion

    [Obsolete("This function will be removed from future Versions. Use 'Clone()' or the copy constructor and 'Assign()' instead", false)]
    public virtual StateVariable Copy()
    {
		return null;
    }

    public StateVariable Clone(Object NewParent)
    {	// a shallow copy of the sv
        StateVariable o = NewParent.StateVariableFactory(this.ClassID, this.ID);
        o.Assign(this);
        o.Parent = NewParent; 	// assign
        return o;
    }

    public virtual void Assign(StateVariable sv)
    {
        this._AccessRights = sv._AccessRights;
        this._ClassID = sv._ClassID;
        this._ControlCoord = sv._ControlCoord;
        this._ControlLaw = sv._ControlLaw;
        this._ControlPrimitive = sv._ControlPrimitive;
        this._DataType = sv._DataType;
        this._DefaultVal = sv._DefaultVal;
        this._EncoderMode = sv._EncoderMode;
        this._Flags = sv._Flags;
        this._Max = sv._Max;
        this._Min = sv._Min;
        this._Name = sv._Name;
        this._Parent = sv._Parent;
        
        // copy & reassign subscriptions
        foreach (object o in sv._Subscriptions)  
        {
           	this._Subscriptions.Add(this.CopySubscription(o));
        }
        this._SVChangedRate = sv._SVChangedRate;
        this._UnitLabels = sv._UnitLabels;
        this._UnitStringFormat = sv._UnitStringFormat;
        this._UnitType = sv._UnitType;
        this._UnitValues = sv._UnitValues;
        this._UnitStrings = sv._UnitStrings;
        if (IsSerializeable)
        {
        	// only copy values on serializeable entities
	        this._Value = sv._Value;
    	    this._Min = sv._Min;
        	this._Max = sv._Max;
        }
        this.ID = sv.ID;
        this.LastValueSent = sv.LastValueSent;
        this.UnitsSet = sv.UnitsSet;
    }

    protected virtual object CopySubscription(object o)
    {
        return o;
    }
    
    public virtual void ToXml(XmlTextWriter w)
    {
    	try
    	{
	        w.WriteStartElement("StateVariable");
	        w.WriteAttributeString("Name", this.Name);
	        w.WriteAttributeString("ID", this.ID.ToString());
	        w.WriteAttributeString("ClassID", this.ClassID.ToString());
	        byte[] ba;
	        if (!IsReadable || !IsWriteable)
	        {
	        	// byte array means can't marshal
	        	if (IsSerializeable)
	        	{ 
		        	if (_Value!=null) 
		        	{
		        		w.WriteStartElement("Data1");
		        		// marshal necessary to make sure to include terminator bytes
		        		ba = (byte[])Cast(eSvValueTypes.Byte_Array, _Value);
		    	    	w.WriteAttributeString("Len", ba.Length.ToString());
		    	    	w.WriteBase64(ba, 0, ba.Length);
		    	    	w.WriteEndElement(); // Data1
		        	}
		        	
		        	if (_Min!=null) 
		        	{
		        		w.WriteStartElement("Data2");
		        		// marshal necessary to make sure to include terminator bytes
		        		ba = (byte[])Cast(eSvValueTypes.Byte_Array, _Min);
		    	    	w.WriteAttributeString("Len", ba.Length.ToString());
		    	    	w.WriteBase64(ba, 0, ba.Length);
		    	    	w.WriteEndElement(); // Data2
		        	}
		        	
		        	if (_Max!=null) 
		        	{
		        		w.WriteStartElement("Data3");
		        		// marshal necessary to make sure to include terminator bytes
		        		ba = (byte[])Cast(eSvValueTypes.Byte_Array, _Max);
		    	    	w.WriteAttributeString("Len", ba.Length.ToString());
		    	    	w.WriteBase64(ba, 0, ba.Length);
		    	    	w.WriteEndElement(); // Data3
		        	}
	        	} // IsSerializeable
	        	
        		w.WriteStartElement("Data4");
        		ba = new byte[1];
        		ba[0] = this._AccessRights;
    	    	w.WriteAttributeString("Len", ba.Length.ToString());
    	    	w.WriteBase64(ba, 0, ba.Length);
    	    	w.WriteEndElement(); // Data4
	        }
	        else
	        {
		        // strings and blocks need special handling
	        	if (this.DataType==eSvValueTypes.Byte_Array)
	        	{
		        	if (!(this._Value.GetType()==typeof(System.Byte[])))
		        		throw new svException(this,"DataType("+this.DataType+") does not match Value's type("+this._Value.GetType().ToString()+") Blocks need to be byte[]");
		        	ba = (System.Byte[])this._Value;
		        	w.WriteStartElement("Block");
		    	    w.WriteAttributeString("Len", ba.Length.ToString());
		    	    w.WriteBase64(ba, 0, ba.Length);
		    	    w.WriteEndElement(); // Block
		    	}
	        	else if (IsSerializeable && _Value != null) w.WriteElementString("Value", this._Value.ToString());
	        	if (IsSerializeable && _Min != null) w.WriteElementString("Min", this._Min.ToString());
	        	if (IsSerializeable && _Max != null) w.WriteElementString("Max", this._Max.ToString());
        		w.WriteStartElement("Data4");
        		ba = new byte[1];
        		ba[0] = this._AccessRights;
    	    	w.WriteAttributeString("Len", ba.Length.ToString());
    	    	w.WriteBase64(ba, 0, ba.Length);
    	    	w.WriteEndElement(); // Data4
	        	
	        }
	        w.WriteEndElement(); // StateVariable

    	} // try
    	catch (Exception e)
    	{
    		TeltaNexLog.Log(e);
    		throw;
    	} // catch
    }
    
    public virtual void FromXml(XmlTextReader r)
    {
    	r.Read(); // we're already on start of SV
        this.Name = r.GetAttribute("Name");
        this.ID = System.Convert.ToUInt16(r.GetAttribute("ID"));
        this._ClassID = System.Convert.ToUInt16(r.GetAttribute("ClassID"));
    	while (r.Read())
    	{
    		if (!r.IsEmptyElement && r.NodeType == XmlNodeType.Element)
    		{
    			int len;
    			byte[] ba;
    			switch (r.Name)
    			{
    				case "Data1": // Value
    					len = System.Convert.ToUInt16(r.GetAttribute("Len"));
    					ba = new byte[len];
    					r.ReadBase64(ba, 0, len);
    					if (IsSerializeable) this._Value = this.Cast(DataType, ba);
    					break;
    				case "Data2": // Min
    					len = System.Convert.ToUInt16(r.GetAttribute("Len"));
    					ba = new byte[len];
    					r.ReadBase64(ba, 0, len);
    					this._Min = this.Cast(DataType, ba);
    					break;
    				case "Data3": // Max
    					len = System.Convert.ToUInt16(r.GetAttribute("Len"));
    					ba = new byte[len];
    					r.ReadBase64(ba, 0, len);
    					this._Max = this.Cast(DataType, ba);
    					break;
    				case "Data4": // Access
    					len = System.Convert.ToUInt16(r.GetAttribute("Len"));
    					ba = new byte[len];
    					r.ReadBase64(ba, 0, len);
    					if (len > 0) this._AccessRights = ba[0];
    					break;
    				case "Block": // Block (always)
    					len = System.Convert.ToUInt16(r.GetAttribute("Len"));
    					ba = new byte[len];
    					r.ReadBase64(ba, 0, len);
    					this._Value = ba;
    					break;
    				case "Value": // String (always)
        				if (IsSerializeable) this._Value = this.Cast(DataType,r.ReadString());
    					break;
    				case "Min": // All others...
       					this._Min = this.Cast(DataType,r.ReadString());
       					break;
    				case "Max":
       					this._Max = this.Cast(DataType,r.ReadString());
       					break;
    			} // switch
    		} // if not empty
    		else if (r.NodeType==XmlNodeType.EndElement && r.Name=="StateVariable")
    			break;
    	} // while...
    }

    public void Dispose() // IDisposable
    {
        // notofication of Dispose before putting the SV in an 'invalid' state
        this.FireAppNotification(this, eSvChangeType.Disposed);
        this.SingleNetDelegate = null;
        this.ChangeHandlers.Dispose();
        this.AttachHandlers.Dispose();
        this.DetachHandlers.Dispose();
        this.TransformHandlers.Dispose();
        this._Disposed = true;
    }

    /// <summary>
    /// this event should be raised every time the state variable value changes
    /// This event is used by the application to set the State Variable Value
    /// </summary>
    /// <remarks>BE CAREFUL NO DEADLOCKS!</remarks>    
    public event SvValueTransformHandler ValueTransformEvent
    {
        add { this.TransformHandlers.Add(value); }
        remove { this.TransformHandlers.Remove(value); }
    }

    /// <summary>
    /// Sets the Only SV Delegate... this is a notification for anyone who
    /// may want to monitor the SV's activity
    /// </summary>
    /// <remarks>There can be only one 'subscriber'</remarks>
    protected internal void SetNetDelegate(SvChangeHandler nd)
    {
        this.SingleNetDelegate = nd;
    }
    
    /// <summary>
    /// this event should be raised every time the state variable value changes
    /// </summary>
    /// <remarks>BE CAREFUL NO DEADLOCKS!</remarks>
    public event SvChangeHandler SvChanged
    {
        add
        {
            if (_Disposed) return;
            this.ChangeHandlers.Add(value);
            this.AttachHandlers.MultiCast(value.Target, this, this.ChangeHandlers.Count);
        }
        remove
        {
            if (_Disposed) return;
            this.ChangeHandlers.Remove(value);
            this.DetachHandlers.MultiCast(value.Target, this, this.ChangeHandlers.Count);
        }
    }
    
    /// <summary>
    /// this event is called so that interested parties can register
    /// their interest in monitoring changes to this SV.
    /// </summary>
    /// <remarks>BE CAREFUL NO DEADLOCKS!</remarks>
    public event SvAttachHandler SvAttached
    {
        add { this.AttachHandlers.Add(value); }
        remove { this.AttachHandlers.Remove(value); }
    }

    /// <summary>
    /// this event is called so that interested parties can register
    /// their interest in monitoring changes to this SV.
    /// </summary>
    /// <remarks>BE CAREFUL NO DEADLOCKS!</remarks>
    public event SvAttachHandler SvDetached
    {
        add { this.DetachHandlers.Add(value); }
        remove { this.DetachHandlers.Remove(value); }
    }

    public void FireChangeNotification(object Sender, eSvChangeType type)
    {
        this.FireNetNotification(Sender, type);
        this.FireAppNotification(Sender, type);
    }

    public void FireAppNotification(object Sender, eSvChangeType type)
    {
        if (this._Disposed) return;
        this.ChangeHandlers.MultiCast(Sender, this, type);
    }

    private void FireNetNotification(object Sender, eSvChangeType type)
    {
        if (this._Disposed) return;
        // ignore if called from our only delegate
        if (this.SingleNetDelegate == null)  return;
        if (Sender == this.SingleNetDelegate.Target) return;
        this.SingleNetDelegate(Sender, this, type);
    }

    private void DoUpdate(object Sender)
    {
        LastValueSent = this._Value; // this should be the transfered value
        if (SingleNetDelegate != null) SingleNetDelegate(Sender, this, eSvChangeType.Value);
    }

    private void timer_Elapsed(object Sender, System.Timers.ElapsedEventArgs e)
    {
        if (! ValuesEqual(this._Value, LastValueSent))
            this.DoUpdate(Sender);
        // finish
        this.UpdateTimer.Close();
        this.UpdateTimer = null;
    }

    [System.ComponentModel.Browsable(false)]
    public bool IsWriteable
    {
        get
        {
			Node mom=((Object)this.Parent).Node;
        	if ((this.ControlCompatibility & eControlCompatibility.SPECIAL) == eControlCompatibility.SPECIAL)
        		return false;
        	if (mom.ACI != null)
        	{
        		// override for empty password
        		if (AccessControlInfo.CheckForEmptyPassword(mom.NodeManager.AdminPassword))
        			return true;
				return (!mom.ACI.IsDisabled(mom.Address,mom.NodeManager.DevFuncPerms) && (mom.CurrentDeviceState & Node.enDeviceState.PaswordMismatch) == 0 && (!IsDeveloperOnly) & mom.ACI.IsWritable(mom.Address,this._AccessRights));
        	}
        	return !IsDeveloperOnly;
        }
    }

    [System.ComponentModel.Browsable(false)]
    public bool IsReadable
    {
        get
        {
			Node mom=((Object)this.Parent).Node;
			if ((mom.CurrentDeviceState & Node.enDeviceState.PaswordMismatch) != 0)
				return false;
			if (mom.ACI != null)
        	{
        		// override for empty password
	        	if (!AccessControlInfo.CheckForEmptyPassword(mom.NodeManager.AdminPassword))
	        	{
	        		if (!mom.ACI.IsDisabled(mom.Address,mom.NodeManager.DevFuncPerms))
	        		{
	        			if (!mom.ACI.IsReadable(mom.Address,this._AccessRights)) return false;
	        		}
	        		else return false;
	        	}
        	}
        	return !IsDeveloperOnly;
        }
    }

    [System.ComponentModel.Browsable(false)]
    public bool IsPaswordMismatch
    {
        get
        {
			Node mom=((Object)this.Parent).Node;
        	if (mom.ACI != null)
        	{
        		// override for empty password
        		if (AccessControlInfo.CheckForEmptyPassword(mom.NodeManager.AdminPassword))
        			return false;
				if ((mom.CurrentDeviceState & Node.enDeviceState.PaswordMismatch) != 0)
					return true;
        	}
        	return false;
        }
    }

    [System.ComponentModel.Browsable(false)]
    public byte AccessRights
    {
    	get { return this._AccessRights; }
    	set { this._AccessRights = value; }
    }

    [System.ComponentModel.Browsable(false)]
    public virtual eStateVariableIcons ExplorerIcon { get { return eStateVariableIcons.Rotary; } }
    [System.ComponentModel.Browsable(false)]
    public virtual bool ExplorerExclude { get { return false; } }
    [System.ComponentModel.Browsable(false)]
    public object Parent
    {
    	get { return _Parent; }
    	set { _Parent = value; }
    }
    protected internal byte _DataType {
        get { return __DataType;}
        set { 
            __DataType=value;

            if (DataType==eSvValueTypes.Byte_Array)
            	// override whatever is there, cause this is a non-copyable one...
            	this.ControlCompatibility = eControlCompatibility.None;
            else if (DataType == eSvValueTypes.UTF8_String)
            	this.ControlCompatibility = eControlCompatibility.Text;
            else
            	this.ControlCompatibility = eControlCompatibility.Numeric;
        }
    }
    [System.ComponentModel.Browsable(false)]
    public virtual TELTANEX.VALRIBEX.Networking.eSvValueTypes DataType { get { return (TELTANEX.VALRIBEX.Networking.eSvValueTypes)this._DataType; }}
    [System.ComponentModel.ReadOnly(true)]
    public virtual string Name { get { return this._Name; } set { this._Name = value; }  }
    [System.ComponentModel.Browsable(false)]
    public virtual object Value
    {
        get { return this._Value; }
        set 
        {
            if (this._Disposed) throw new svException(this, "Can't access disposed sv");
            if (this.TransformHandlers.Count > 0)
            {
                this._Value = this.Cast(this.DataType, this.TransformHandlers.Transform(value, this));
            }
            else
            {
                this._Value = this.Cast(this.DataType, value);	// just cast {noting more}
            }
        }
    }
    protected bool IsSerializeable
    {
    	get { return this._IsSerializeable; }
    	set { this._IsSerializeable = value; }
    }
    [System.ComponentModel.ReadOnly(true)]
    public virtual object Min { get { return this._Min; } set { this._Min = value; } }
    [System.ComponentModel.ReadOnly(true)]
    public virtual object Max { get { return this._Max; } set { this._Max = value; } }
    [System.ComponentModel.Browsable(false)]
    public virtual int ControlLaw { get { return this._ControlLaw; } }
    protected internal SVFLAGS _Flags {
            get { return __Flags;}
            set { 
                __Flags=value;
				if ((Flags & TELTANEX.VALRIBEX.Networking.SVFLAGS.SV_FLAG_READONLY) == TELTANEX.VALRIBEX.Networking.SVFLAGS.SV_FLAG_READONLY)
				{
					this.ControlCompatibility |= eControlCompatibility.SPECIAL;
					this.IsSerializeable = false;
				}
            }
    }
    [System.ComponentModel.Browsable(false)]
    public virtual TELTANEX.VALRIBEX.Networking.SVFLAGS Flags { get { return this._Flags; } }
    [System.ComponentModel.Browsable(false)]
    public virtual UInt16 ClassID { get { return this._ClassID; }}
    [System.ComponentModel.Browsable(false)]
    public virtual object DefaultVal { 
        get { return this._DefaultVal; } 
        set { this._DefaultVal = this.Cast(this.DataType, value); }
    }
    [System.ComponentModel.Browsable(false)]
    public virtual int ControlPrimitive { get { return this._ControlPrimitive; } set { this._ControlPrimitive = value; } }
    [System.ComponentModel.Browsable(false)]
    public virtual int ControlCoord { get { return this._ControlCoord; } set { this._ControlCoord = value; } }
    [System.ComponentModel.Browsable(false)]
    public virtual int EncoderMode { get { return this._EncoderMode; } set { this._EncoderMode = value; } }
    
    // Helpers that facilitate working with SVs values without 
    // casting objects but need the object for the arguments.
    // if you don't need to know argument types then use the basic handlers
    /// <summary>
    /// This property returns the value of this StateVariable as a string
    /// that can conveniently be passed as an argument in an application defined Stringhandler.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual string StringValue { get { return this._Value.ToString(); } set { this._Value = this.Checked(value); } }

    [System.ComponentModel.Browsable(false)]
    public bool IsDeveloperOnly { get { return (Flags & TELTANEX.VALRIBEX.Networking.SVFLAGS.SV_FLAG_DEVELOPERVIEW) == TELTANEX.VALRIBEX.Networking.SVFLAGS.SV_FLAG_DEVELOPERVIEW; } }


    private bool ValuesEqual(object val1, object val2)
    {	// Cast to the specific type
        switch (this.DataType)
        {
            case eSvValueTypes.Byte_Array: return false; // no comparisions for blocks
            case eSvValueTypes.UTF8_String: return string.Compare(val1.ToString(), val2.ToString())==0; // case sensitive comparison
            case eSvValueTypes.Float:
            case eSvValueTypes.Double:
                return System.Convert.ToDouble(val1) == System.Convert.ToDouble(val2);
            case eSvValueTypes.S8:
            case eSvValueTypes.S16:
            case eSvValueTypes.S32:
            case eSvValueTypes.U8:
            case eSvValueTypes.U16:
            case eSvValueTypes.U32:
            case eSvValueTypes.S64:
            case eSvValueTypes.U64:
                return System.Convert.ToInt64(val1) == System.Convert.ToInt64(val2);
            default: 
                return false;
        } // switch		
    }
    
    protected internal static System.Type svTypeToSystemType(StateVariable sv, eSvValueTypes type)
    {
        switch (type)
        {
            case eSvValueTypes.S8: return typeof(System.SByte);
            case eSvValueTypes.U8: return typeof(System.Byte);
            case eSvValueTypes.S16: return typeof(System.Int16);
            case eSvValueTypes.U16: return typeof(System.UInt16);
            case eSvValueTypes.S32: return typeof(System.Int32);
            case eSvValueTypes.U32: return typeof(System.UInt32);
            case eSvValueTypes.Float: return typeof(System.Single);
            case eSvValueTypes.Double: return typeof(System.Double);
            case eSvValueTypes.Byte_Array: return typeof(System.Byte[]);
            case eSvValueTypes.UTF8_String: return typeof(System.String);
            case eSvValueTypes.S64: return typeof(System.Int64);
            case eSvValueTypes.U64: return typeof(System.UInt64);
            default: 
                throw new svException(sv, "Invalid DataType");
        } // switch
    }
    
    protected internal static eSvValueTypes SystemTypeTosvType(StateVariable sv, System.Type type)
    {
        switch (System.Type.GetTypeCode(type))
        {
            case TypeCode.SByte: return eSvValueTypes.S8;
            case TypeCode.Byte: return eSvValueTypes.U8;
            case TypeCode.Int16: return eSvValueTypes.S16;
            case TypeCode.UInt16: return eSvValueTypes.U16;
            case TypeCode.Int32: return eSvValueTypes.S32;
            case TypeCode.UInt32: return eSvValueTypes.U32;
            case TypeCode.Single: return eSvValueTypes.Float;
            case TypeCode.Double: return eSvValueTypes.Double;
            case TypeCode.Object: return eSvValueTypes.Byte_Array;
            case TypeCode.String: return eSvValueTypes.UTF8_String;
            case TypeCode.Int64: return eSvValueTypes.S64;
            case TypeCode.UInt64: return eSvValueTypes.U64;
            default: 
                throw new svException(sv, "Invalid DataType");
        } // switch
    }
    
    protected internal virtual void _Bump(eSvValueTypes type, object val)
    {	// cast any value to current value+delta
        Double Delta = System.Convert.ToDouble(val);
        Double curr  = (Double)this.Cast(eSvValueTypes.Double, this._Value);
        this._Value = this.Cast(this.DataType, curr + Delta);
    }
    
    protected internal virtual ushort _Percent
    {
    	set 
    	{
    	}
    	get
    	{
    		return (ushort)this._Value;
    	}
    }
    protected internal virtual ushort _BumpPercent
    {
    	set
    	{
    	}
    }
    
    protected internal System.Collections.ArrayList Subscriptions 
    { 
        get { return this._Subscriptions; } 
    }
    
    public double UnitBumpToUnitValue(double Val)
    {
		object retVal;
    	// Mimic Writelsv BUMP behavior
		if (this._ControlLaw == (int)eCtrlLaw.E || this._ControlLaw == (int)eCtrlLaw.F)
    	{	// (value)n+1 -> value + val
    		int xVal = System.Convert.ToInt32(this._Value);
    		xVal += (int)Val;
    		retVal= this.Cast(this.DataType, xVal);
    	}
    	else if (this._ControlLaw == (int)eCtrlLaw.C || this._ControlLaw == (int)eCtrlLaw.D)
    	{	// (UV)n+1 -> ((UP)n + val) = Calc V then UV
	    	// ~ will work for V, OHZ, RPM ...
    		double pos = this.UnitPosition;
    		pos += 1.0/100.0 * Val;
    		retVal= this.UnitValueToValue(UnitPosToVal(pos));
    	}
    	else
    	{	// (UV)n+1 -> (UV)n + val
    		double cVal = this.UnitValue;
    		cVal += Val;
    		retVal= this.UnitValueToValue(cVal);
    	}
    	return this.ValueToUnitValue(retVal);
    } // BumpUnitValueToUnitValue()
    [System.ComponentModel.Browsable(false)]
    public virtual double UnitBump
    {	// can be used to Bump Enumerated Values viamax,min,unitvallabels
    	set
    	{
    		lock(this)
    		{
    			double val = UnitBumpToUnitValue(value);
    			this.UnitValue = val;
    		}
    	}
    }
    
    [System.ComponentModel.Browsable(false)]
    public string[] UnitStrings 
    { 
    	get { return this._UnitStrings; }
    	set { this._UnitStrings = value; }
    }
    /// <summary>
    /// this property sets the unit type for a certain value.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public eSvUnits UnitType
    {
    	set
    	{	// set's a valid units set
    		if (value.ToString().IndexOf(",")!=-1) throw new svException(this, "Only single unit type allowed here");
    		this._UnitType = value;
    		this.UnitsSet |= this._UnitType;
    	}
    	get {	return this._UnitType; }
    }
    [System.ComponentModel.Browsable(false)]
    public eSvUnits UnitsSet
    {	// a comma-delimited list of allowable units for a certain value
    	set { this._UnitsSet=value;	}
    	get { return this._UnitsSet; }
    }
    public string Units
    {
    	get { 
    		return SvConstants.Conversions[this.UnitType].Name;
    	}
    }
    // translates a Val in (from) to another value in (to)
    public virtual double UnitConvert(double dVal, eSvUnits from, eSvUnits to)
    {
		if (SvConstants.Conversions.Contains(from,to))
			// conversion is possible
			return SvConstants.Conversions.Convert(dVal,from, to);
		else
			throw new svException(this, "No converstion from "+from+" to "+to);
    } // UnitConvert()

	private bool IsInUnitsSet(string sFrom, ref eSvUnits eFrom)
	{	// Checks enumerated variable unit Conversions
		// Returns the new types and data assumes value is already base unit
		string[] arrSet = this.UnitsSet.ToString().Split(',');
		string sType="";
		foreach (string s in arrSet)
		{	// we have a conversion point...
			eSvUnits etyp = (eSvUnits)Enum.Parse(typeof(eSvUnits), s);
			sType = SvConstants.Conversions[etyp].Name;
			if (string.Compare(sFrom.Trim(),sType,true)==0)
			{
				eFrom = (eSvUnits)Enum.Parse(typeof(eSvUnits), s);
				return true;
			}
		}
		return false; // not recognizable
	}
	private eSvUnits FindUnit(string sAttr)
	{	// changes the attribute to the longest possible unit from Units
		// this is needed to recognize 'Volts' from 'V'
		char[] arrAttr = sAttr.ToCharArray();
		int iOrg = arrAttr.Length;
		string sType="";
		eSvUnits eFrom=eSvUnits.none;
		bool recognized=false;
		for (int i=iOrg - 1 ; i >= 0; i--)
		{
			sType = new string(arrAttr,i,iOrg-i);
			if (this.IsInUnitsSet(sType, ref eFrom))
			{
				recognized=true;
				break;
			}
		} // for each Value Unit Set
		if (recognized) return eFrom;
		throw new svException(this, "Unknown unit type");
	}
    private bool IsInPowerSets(char mult)
    {
        // case insensitive enumeration of multipliers
        foreach (PowerSet a in SvConstants.PowerSets) { 
        if (Char.ToLower(mult) == Char.ToLower(a.Symbol)) return true;
        }
        return false;
    }

    private void ExtractParts(string str, ref string num, ref string sMultUnit)
    {	// extract num and mult from num str
        int iLen = str.Length;
        int iNumEnd = iLen;
        char[] ba = str.ToCharArray();
        // get decimal separator
        char s = System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
        for (int i = iLen - 1; i >= 0; i--)
        {
            // catch culture specific decimal separator
            if (ba[i] == '.' && s == ',')
                throw new svException(this, "expecting(',') got('.')");
            if (ba[i] == ',' && s == '.')
                throw new svException(this, "expecting('.') got(',')");
            // mult is part of Attribute.. be carefull no conflicts
            if (Char.IsDigit(ba[i]) || (ba[i] == s))
                break;
            iNumEnd--;
            sMultUnit = new string(ba, i, iLen - i);
        } // for each char
        sMultUnit = sMultUnit.Trim();
        num = new string(ba, 0, iNumEnd);
    }    

    private double Expand(double dVal, char mult, eSvUnits unit, bool IgnoreCase)
    {
        if (IgnoreCase)
        {	// just like select case.. no break.. and affects unit.
            mult = Char.ToUpper(mult);
            if (mult == 'M' && (unit == eSvUnits.m || unit == eSvUnits.s || unit == eSvUnits.W || unit == eSvUnits.V)) 
                mult = 'm';
            else if (mult == 'K' || mult == 'N' || mult == 'P' || mult == 'U')
                mult = Char.ToLower(mult);
        } // is by defauult case sensitive
        foreach (PowerSet ps in SvConstants.PowerSets)
            if (ps.Symbol == mult) { dVal *= ps.Pow(); break; }
        return dVal;
    }

	private bool ParseAttribute(ref double dVal, ref eSvUnits from, string Attribute)
	{	// assume Attribute has no whitespaces
		// end components are only the unit... m + s = ms ! 
		// {convinience}
		bool bFoundAttribute = false;
		char[] arrAttr = Attribute.ToCharArray();
		int i;
		int iAttrLen = arrAttr.Length;
		string sType="";
		eSvUnits eLast = from; // assumes base Value... but converted
		for (i=iAttrLen - 1 ; i >= 0; i--)
		{	// extract all valid units from our extraction
			sType = new string(arrAttr,i,iAttrLen-i);
			if (this.IsInUnitsSet(sType, ref from))
			{
				if (eLast!=from) {from=eLast;break;}
				bFoundAttribute=true;
				break;
			}
		} // for each Value Unit Set
		if (bFoundAttribute)
		{	// everything after the unit has to be a mutlipliers
			if (i > 0) 
			{	// precceding char must be a mutliplier or we have a bogus unit
           		int iMulEnd = iAttrLen - sType.Length;
           		for (int j = 0; j < iMulEnd; j++)
           		{
		            if (this.IsInPowerSets(arrAttr[j]))
        		        dVal = this.Expand(dVal,arrAttr[j],from,true);
        		    else throw new svException(this, "Unrecognizable multiplier '"+arrAttr[j]+"' in '" + Attribute + "'");
   		        }
			}
		}
		else
		{	// could have only multipliers set.. --k2,Hz2,-k2V
   				for (int i2 = 0; i2 < iAttrLen; i2++)
           		{
           			if (this.IsInPowerSets(arrAttr[i2]))
        		        dVal = this.Expand(dVal,arrAttr[i2],from,true);
        		    else throw new svException(this, "Unrecognizable multiplier '"+arrAttr[i2]+"' in '" + Attribute + "'");
   		        }
		} // else examin all as if digits if not return false
		return true;
	} // ParseAttribute()

	public virtual double UnitStringToValueAttributed(string sVal, eSvUnits unit)
	{	// fail on first invalid input
		double retVal;
		lock(this)
		{
			if (this.DataType == eSvValueTypes.UTF8_String) return 0;
			else if (this._ControlLaw == (int)eCtrlLaw.F)
				return this.StringToIndex(sVal); // case in-sensitive match
			// check to make sure to only access built-in Conversions
			bool bFound=false;
			if (unit.ToString().IndexOf(",")==-1 && (this.UnitsSet & unit)==unit) // must have only 1
				bFound=true;
			if (!bFound) 
				throw new svException(this, "'" + unit.ToString() + "' not part of UnitsSet '" + this.UnitsSet.ToString() + "'");
			if (string.Compare(sVal,0,"-inf",0,4,true)==0)
			{
				retVal = this.ValueToUnitValue(this._Min);
			}
			else if (string.Compare(sVal,0,"inf",0,3,true)==0)
			{
				retVal = this.ValueToUnitValue(this._Max);
			}
			else
			{	// string formation has to be the same any value
				string sNumber="";
				string sMultUnit="";
				eSvUnits eType=eSvUnits.none;
				eSvUnits eFrom=eSvUnits.none;
				this.ExtractParts(sVal, ref sNumber, ref sMultUnit); // only uses mults
				if (sNumber.Length==0) sNumber="0";
				try { retVal = System.Convert.ToDouble(sNumber); }
				catch { throw new svException(this, "Unrecognizable input format"); }
				eType = UnitType;
				eFrom = unit;
				if (sMultUnit.Length!=0 && !ParseAttribute(ref retVal, ref eFrom, sMultUnit)) // empties just skip 
					// parse the attribute the unit and multiplier according to leading elements
					throw new svException(this, "Can't Parse String Attribute'" + sMultUnit + "'");
				retVal = UnitConvert(retVal, eFrom, eType); // returns raw value (not converted back)
				// some inputs out of settings need to be clipped
				retVal = this.ValueToUnitValue(this.UnitValueToValue(retVal));
			} // not normalized value -4,5e..
		}
		return retVal;
	} // UnitStringToValueAttributed

    protected virtual int StringToIndex(string sVal)
    {
        int i;
        int iLen = this.UnitStrings.Length;
        bool bFound = false;
        for (i = 0; i < iLen; i++)
        {
            if (string.Compare(sVal, 0, this.UnitStrings[i], 0, sVal.Length, true) == 0)
            {
                bFound = true;
                break;
            }
        }
        if (!bFound)
            throw new svException(this, "Unknown Value: '" + sVal + "'");
        return i;
    }
        
	public virtual void SetUnitString(eSvUnits unit, string sVal)
	{	// Val is in unit... 123mV,k-1mA/V
		lock(this)
		{
			if (this._ControlLaw == (int)eCtrlLaw.F)
			{
				int endval = this.StringToIndex(sVal); // case in-sensitive match
                if (1 < this.UnitStrings.Length) // can happen when no units are defined
    				this.Value = endval;
    			return;
			}
			else if (this.DataType== eSvValueTypes.UTF8_String)
			{
					this.Value = sVal;
				return;
			}
			this.UnitValue = this.UnitStringToValueAttributed(sVal,unit);
		} // lock
	}
	
    private void Reduce(ref double dVal, ref char mult, eCollapseType Collapsible)
    {
        foreach (PowerSet p in SvConstants.PowerSets)
            switch (Collapsible)
            {
                case eCollapseType.Both:
                    if (System.Math.Abs(dVal) >= p.Pow())
                    {
                        if (p.Symbol == '\0') { mult = '\0'; return; }
                       	dVal = dVal / p.Pow();
                        mult = p.Symbol;
                        return;
                    }
                    break;
                case eCollapseType.DnOnly:
                    if (p.Power < 0 && Math.Abs(dVal) >= p.Pow())
                    {
                        if (p.Symbol == '\0') { mult = '\0'; return; }
                     	dVal /= p.Pow();
                        mult = p.Symbol;
                        return;
                    }
                    break;
                case eCollapseType.UpOnly:
                    if (p.Power > 0 && Math.Abs(dVal) >= p.Pow())
                    {
                        if (p.Symbol == '\0') { mult = '\0'; return; }
                      	dVal /= p.Pow();
                        mult = p.Symbol;
                        return;
                    }
                    break;
            }
    }
    private string Collapse(double dVal, eSvUnits unit, string Format, eCollapseType Collapsible)
    {
        {	// literal qualifiers k,M,m,u... may be attached to the units Hz,N,m,W..
            char mult = '\0';
            eSvUnits toUnit = unit;
            // get the new value and unit multiplier
            // example dVal = 30,000 dVal = 30; mult = 'k';
            this.Reduce(ref dVal, ref mult, Collapsible);
            if (mult != 0)
            {	// not just V
            	char sus1;
            	sus1 = unit.ToString()[0];
                if (IsInPowerSets(sus1))
                    if (unit.ToString().Length > 1)
                    {	// we must go to the index two 'VV' not ... 'k V', kW -> W
                        toUnit = (eSvUnits)Enum.Parse(typeof(eSvUnits),
                            (char.ToString(unit.ToString()[1])));
                        dVal = this.Expand(dVal, mult, toUnit, false);
                        dVal = this.Expand(dVal, sus1, toUnit, false);
                        this.Reduce(ref dVal, ref mult, Collapsible);
                    }	// we need to truncate which means we may have values to adjust!
            }
   			string sRetVal = dVal.ToString(Format);
            if (mult != '\0') sRetVal += mult;
            sRetVal += SvConstants.Conversions[toUnit].Name;
            return sRetVal;
        }
    }
	public virtual string UnitConvertToString(double dVal, eSvUnits unit, string Format, bool AppendAttribute)
	{
		string sRetVal="";
		if (unit == 0) sRetVal = dVal.ToString(Format);
		else if (Double.IsInfinity(dVal)) sRetVal = dVal.ToString(Format);
		else if (SvConstants.Conversions[unit].Collapsible != eCollapseType.NoCollapse)
			sRetVal = this.Collapse(dVal, unit, Format, SvConstants.Conversions[unit].Collapsible);
		else
		{
			if (sRetVal == "") sRetVal = dVal.ToString(Format);
			if (AppendAttribute) sRetVal += SvConstants.Conversions[unit].Name;		
		}
		return sRetVal;
	}
	
	// The number format on the UnitStrings can only be
	// a 'G'.This is the ONLY GENERAL NUMERIC FORMAT THAT 
	// WORKS REGARDLESS OF INT OR FLOAT. It only 
	// works for positive numbers
	
	public virtual string ValueToUnitStringAttributed(double dVal, eSvUnits unit, string Format, bool AppendAttribute)
	{
		lock(this)
		{
			if (this._ControlLaw == (int)eCtrlLaw.F)
				return this.UnitStrings[System.Convert.ToUInt64(dVal)];
			// strings and blocks shouldn't be converted...
			if (this.DataType == eSvValueTypes.UTF8_String) return this._Value.ToString();
			dVal = this.ValueToUnitValue(this.UnitValueToValue(dVal));
			dVal = this.UnitConvert(dVal, this.UnitType, unit);
			return this.UnitConvertToString(dVal, unit, Format, AppendAttribute);
		}
	} // ValueToUnitStringAttributed
	
	public virtual string GetUnitString(eSvUnits unit, string UnitStringFormat, bool AppendAttribute)
	{	// prevent from changing values or being changed...
		lock(this)
		{
            // index sized elements
			if (this._ControlLaw == (int)eCtrlLaw.F)
				return this.UnitStrings[System.Convert.ToUInt64(this._Value)];
			if (this.DataType == eSvValueTypes.UTF8_String) return this.Value.ToString();
			if (unit.ToString().IndexOf(",")==-1 && (this.UnitsSet & unit) == unit)
				return ValueToUnitStringAttributed(this.UnitValue, unit, UnitStringFormat, AppendAttribute);
			return "NaN";
		}
	} // GetUnitString()

    [System.ComponentModel.Browsable(false)]
    public string UnitStringFormat
    {
        get { return this._UnitStringFormat;  }
        set { this._UnitStringFormat = value; }
    }
    //###################Helpers###################
    public string ConvertUnitStringTo(string sVal, eSvUnits toUnit, string sFormat)
    {	// putting membership in the state variable data model
    	// all messages are unit string based for lcd
        if (this.DataType == eSvValueTypes.Byte_Array)
            throw new svException(this, "Invalid string for block");
    	else if (this.DataType == eSvValueTypes.UTF8_String)
    	{
    		int cval = System.Convert.ToInt32(this._Max);
    		if (sVal.Length > cval)
    			return sVal.Substring(0,cval);
    		return sVal;
    	}
		string sType = "";
		string sNumber = "";
		eSvUnits eFrom = toUnit;
        this.ExtractParts(sVal, ref sNumber, ref sType);
        if (sType.Length > 0) eFrom = this.FindUnit(sType);
        return this.ValueToUnitStringAttributed(this.UnitStringToValueAttributed(sVal, eFrom), toUnit, sFormat, true);
    }
    
    public string ValidateUnitString(string sVal, eSvUnits toUnit, string sFormat)
    {	// a cleanup method {inverse to convert}
        if (this.DataType == eSvValueTypes.Byte_Array)
            throw new svException(this, "Invalid string for block");
    	else if (this.DataType == eSvValueTypes.UTF8_String)
    	{
    		int cval = System.Convert.ToInt32(this._Max);
    		if (sVal.Length > cval)
    			return sVal.Substring(0,cval);
    		return sVal;
    	}
        return this.ValueToUnitStringAttributed(this.UnitStringToValueAttributed(sVal, toUnit), toUnit, sFormat, true);
    }
    
    // returns an actual value from an input unit/multiplier
    public virtual double UnitStringToValue(string sVal)
    {
		lock(this)
		{
			if (this._ControlLaw == (int)eCtrlLaw.F)
				return this.StringToIndex(sVal);
			return this.UnitStringToValueAttributed(sVal, this.UnitType);
		}
    } // UnitStringToValue()

	public virtual double UnitStringToPosition(string sVal, eSvUnits unit)
    {   
		int iRetVal;  
		lock(this)
		{
			if (this._ControlLaw == (int)eCtrlLaw.F)
			{
				iRetVal = this.StringToIndex(sVal);
				if (iRetVal==0) return 0;
				++iRetVal;
				return (double)iRetVal/(double)this._UnitStrings.Length;
			}
			return UnitValToPos(this.UnitStringToValueAttributed(sVal,unit));
		}
    } //UnitStringToPosition()
    
    // takes a value returns a unitstring
    public virtual string ValueToUnitString(double dVal)
    {
        lock(this)
        {
            return this.ValueToUnitStringAttributed(dVal, this.UnitType, this.UnitStringFormat, true);
        }
    } // ValueToUnitString
    
    [Obsolete("This function will be removed from future Versions. Use 'GetUnitString(...)' or 'SetUnitString(...)'", false)]
    [System.ComponentModel.Browsable(false)]
    public virtual string UnitString
    { get { lock(this)
            {
                return this.GetUnitString(this.UnitType, this.UnitStringFormat, true);
            }
        }
        set
        {
            lock(this)
            {
                this.SetUnitString(this.UnitType, value);    // supress index
            }
        }
    } //  UnitString
    
    /// <summary>
    /// A formated display string that describes this SV
    /// </summary>
    public string ParameterValue { get { return this.ValueToUnitStringAttributed(this.ValueToUnitValue(this.Value), this.UnitType, this.UnitStringFormat, true); } }
    /// <summary>
    /// A formated display string that describes this SV's Max
    /// </summary>
    public string ParameterMax { get { return this.ValueToUnitStringAttributed(this.ValueToUnitValue(this.Max), this.UnitType, this.UnitStringFormat, true); } }
    /// <summary>
    /// A formated display string that describes this SV's Min
    /// </summary>
    public string ParameterMin { get { return this.ValueToUnitStringAttributed(this.ValueToUnitValue(this.Min), this.UnitType, this.UnitStringFormat, true); } }

    [System.ComponentModel.Browsable(false)]
    public double[] UnitValues 
	{ 
		get { return this._UnitValues; }  
		set { this._UnitValues=value; }
	}

    protected virtual int ValueToIndex(double val)
    {	// this function determines closes index match for value
        int i, iRetVal;
        double dRange = 0.5, dDiff = double.PositiveInfinity;
        if (this._UnitValues[0] < this._UnitValues[1])
        {	// dealing with a set that increases...
            if (val < this._UnitValues[0]) iRetVal = 0;
            else if (val > this._UnitValues[this._UnitValues.Length - 1]) iRetVal = this._UnitValues.Length - 1;
            else
            {
            	int iValLen = this._UnitValues.Length;
            	iRetVal = iValLen + 1;
                for (i = 0; i < iValLen; i++)
                {
					if (this._UnitValues[i] == val) {iRetVal = i; break;} // match pass through
                    if (i + 1 < iValLen)
                        dRange = this._UnitValues[i + 1] - this._UnitValues[i];
                    double l = Math.Abs(this._UnitValues[i] - val);
                    if (l <= dRange)
                    {
                        if (l < dDiff)
                        {
                            iRetVal = i;
                            dDiff = l;
                        }
                    }
                }
            }
        }
        else
        {	// when UnitValues are opposite like OHZ,WPM,RPM,PSI,IN
            if (val > this._UnitValues[0]) iRetVal = 0;
            else if (val < this._UnitValues[this._UnitValues.Length - 1]) iRetVal = this._UnitValues.Length - 1;
            else
            {
                int iVallen = _UnitValues.Length-1;
                iRetVal = (int)-1;
                for (i = iVallen; i >= 0; i--)
                {
                    if (_UnitValues[i] == val) {iRetVal=i; break;}
                    if (i - 1 >= 0)
                        dRange = _UnitValues[i-1] - _UnitValues[i];
                    double l = Math.Abs(_UnitValues[i] - val);
                    if (l <= dRange)
                    {
                        if (l < dDiff)
                        {
                            iRetVal = i;
                            dDiff = l;
                        }
                    }
                }
            } 
        }
        int min = System.Convert.ToInt32(this._Min);
        int max = System.Convert.ToInt32(this._Max);
        if (iRetVal<min)	iRetVal = min;
        if (iRetVal>max)	iRetVal = max;
        return iRetVal;
    } // 

    public virtual double ValueToUnitValue(object Val)
    {	// converts from value to unitvalue based on index
		lock(this)
		{	// no ~ strings or blocks
			if (this.DataType == eSvValueTypes.UTF8_String || this.DataType == eSvValueTypes.Byte_Array) return 0;
			if (this._ControlLaw == (int)eCtrlLaw.E)
			{
				int min = System.Convert.ToInt32(this._Min);
				int max = System.Convert.ToInt32(this._Max);
				int val = System.Convert.ToInt32(Val);
				if (val<min) val=min;
				else if (val>max) val=max;
				return this._UnitValues[val]; // new
			}
			else
			{
				double dVal = System.Convert.ToDouble(Val);
				// if is float round to significant places
				if (this._Value is Single)
					dVal = System.Math.Round(dVal, this.GetRoundDigits(dVal));
				return dVal;
			}
		} // lock
    }

    public virtual object UnitValueToValue(double Val)
    {
    	lock(this)
    	{
    		object retVal=null;
    		
    		if (this.DataType == eSvValueTypes.UTF8_String || this.DataType == eSvValueTypes.Byte_Array) return null;
    		if (this._ControlLaw == (int)eCtrlLaw.E)
    		{	// value to 
        		retVal = this.Cast(this.DataType, this.ValueToIndex(Val));
    		}
    		else
    		{
    			retVal = this.Cast(this.DataType, Val);
    		}
    		return retVal;
    	}
    }
    [System.ComponentModel.Browsable(false)]
    public virtual double UnitValue 
    {
        get 
        {
            double retVal;
            lock(this)
            {
                retVal = this.ValueToUnitValue(this._Value);
            }
            return retVal;
        }
        set
        {
            lock(this)
            {
                this.Value = this.UnitValueToValue(value);
            }
        }
    }

    public double UnitValToPos(double dVal)
    {
		lock(this)
		{
					double dRetVal;
		if ((this._ControlLaw == (int)eCtrlLaw.E))
		{	// special enumeration law
			int min = this.ValueToIndex(this.ValueToUnitValue(this._Min));
			int max = this.ValueToIndex(this.ValueToUnitValue(this._Max));
			int val = this.ValueToIndex(dVal)-min; // overly accurate required to 'prune'
			if (val <= 0) return 0;
			double Pos = (double)val/(double)(max-min);
			if (Pos >1)	Pos = 1;
			dRetVal = Pos;
		}
		else
		{			
			double min = this.ValueToUnitValue(this._Min);
			double max = this.ValueToUnitValue(this._Max);
			if (dVal == min) { dRetVal = 0; return dRetVal;}
			if (dVal == max) { dRetVal = 1; return dRetVal;}
			double retVal = (dVal - min)/(max - min);
			if ((this._ControlLaw == (int)eCtrlLaw.D))
				retVal = System.Math.Pow(100,retVal)/100.0;
			if ((this._ControlLaw == (int)eCtrlLaw.C))
				retVal = System.Math.Log((retVal*100),100);
			if (retVal<0) retVal = 0;
			if (retVal>1) retVal = 1;
			dRetVal = retVal;
		}
		return dRetVal;
		}
    }

    public double UnitPosToVal(double pos)
    {
		lock(this)
		{
		double dVal;
    	if ((this._ControlLaw == (int)eCtrlLaw.E))
		{	// special enumeration law
			ulong min = (ulong)this.ValueToIndex(this.ValueToUnitValue(this._Min));
			ulong max = (ulong)this.ValueToIndex(this.ValueToUnitValue(this._Max));
			ulong retVal;
			if (pos==0)	retVal = min;
			else if (pos + 0.001 >= 1) retVal = max;
			else retVal = System.Convert.ToUInt64(pos*(max-min)+min);
			dVal = this._UnitValues[retVal];
		}
		else
		{
			double val = pos;
			double min = this.ValueToUnitValue(this._Min); // min
			double max = this.ValueToUnitValue(this._Max);
			if (pos==0) val = min;
			else if (pos==1) val = max;
			else
			{	// limit proximity, k*(max-min)+min
				if ((this._ControlLaw == (int)eCtrlLaw.D))
					val = System.Math.Log((val*100),100);
				if ((this._ControlLaw == (int)eCtrlLaw.C))
					val = System.Math.Pow(100,val)/100.0;
				val = val * (max - min) + min; // all need invert, mult and translate
			}
			dVal = val;
		}
		return dVal;
		}
    }

    // Should Account for maximum resolution of the positional control
    public virtual string UnitPosToString(double pos, eSvUnits unit, string Format, bool AppendAttribute)
    {
		lock(this)
		{
			if (this.DataType == eSvValueTypes.UTF8_String)	return this.Value.ToString();
			if (this.DataType == eSvValueTypes.Byte_Array)	return "";
			if ((this._ControlLaw == (int)eCtrlLaw.F))
			{
				ulong index = Convert.ToUInt64(System.Math.Floor(pos*(this._UnitStrings.Length-1)));
   				return this._UnitStrings[index];
			}
			return this.ValueToUnitStringAttributed(this.UnitPosToVal(pos), unit, Format, AppendAttribute);
		}
    }

	// - used to prevenet changes from occuring so that messages can be examined as they are a transaction
	//   individual sets are always synchronous but multiple instructions are prone to interference
	//   this way you know what you changed and what you meat to change never gets overwritten.
    [System.ComponentModel.Browsable(false)]
    public virtual double UnitPosition
    {
        get 
        {
            double retVal;
            lock(this)
            {
	        	// value to UnitValue
				if (this.DataType == eSvValueTypes.UTF8_String || this.DataType == eSvValueTypes.Byte_Array) return 0;
				if (this._ControlLaw == (int)eCtrlLaw.F)
				{
					double val = System.Convert. ToDouble(System.Convert.ToUInt64(this._Value))/ 
									     System.Convert.ToDouble(this._UnitStrings.Length-1);
					retVal = val;
				}
				else retVal = this.UnitValToPos(this.ValueToUnitValue(this._Value));// normalized
            }
            return retVal;
        }
        set
        {
            lock(this)
            {
				if (this.DataType == eSvValueTypes.UTF8_String || this.DataType == eSvValueTypes.Byte_Array) return;
				if (this._ControlLaw == (int)eCtrlLaw.F)
				{	// this is not clipped like others to allow Setting a value outside range
					int val = System.Convert.ToInt32((Math.Floor(value*(this._UnitStrings.Length-1))));
					this.Value = val;	// this will 'clip' serverside.
				}
				else if (value<=0) 
				{
					if ((this._ControlLaw == (int)eCtrlLaw.E))
						this.Value = 0;
					// signed types min?
					else
						this.Value = this._Min;
				}
				else if (value>=1) 
				{
					if ((this._ControlLaw == (int)eCtrlLaw.E))
						this.Value = this._UnitValues.Length-1; // are indices (for display...)
					// signed types.. 100% == max
					else
						this.Value = this._Max;
				}
				else
					this.Value = this.UnitValueToValue(this.UnitPosToVal(value));
            }
        }
    }
    public virtual StringData[] GetList()
    {	// fix for correct display of units and unitstrings
		StringData[] retVal;
		if ((this._ControlLaw == (int)eCtrlLaw.F))
		{	// This Parameter takes index inputs from a Unit String Array
			int min = System.Convert.ToInt32(this._Min);
			int max = System.Convert.ToInt32(this._Max);
			retVal = new StringData[max - min + 1];	// forbids inversion
			int i=0;
			for (int j = min; j <= max; j++)
				retVal[i++] = new StringData(this.UnitStrings[j],this.UnitStrings[j]);
		}
		else if ((this._ControlLaw == (int)eCtrlLaw.E))
		{	// This Parameter can accept a value to a certain unit string array
			int min = System.Convert.ToInt32(this._Min);
			int max = System.Convert.ToInt32(this._Max);
			retVal = new StringData[max - min + 1];	// forbids inversion
			int i=0;
			for (int j = min; j <= max; j++)
				retVal[i++] = new StringData(this.ValueToUnitStringAttributed(this.UnitValues[j],this.UnitType,this.UnitStringFormat,true),
				                             this.ValueToUnitStringAttributed(this.UnitValues[j],this.UnitType,this.UnitStringFormat,true));
		}
		else if (this.DataType == eSvValueTypes.UTF8_String)
		{
            retVal = new StringData[1];
			retVal[0] = new StringData(this.Value.ToString(),this.Value.ToString());
		}
		else
		{	// This Parameter can be computed at an arbitrary interval and set...
			int len = 11;
			retVal = new StringData[len];	// forbids inversion
			for (int i=0;i<len;i++)
			{
				double pos = (double)i/((double)len-1);
				double val = this.UnitPosToVal(pos);
				string label = this.ValueToUnitStringAttributed(val,this.UnitType, this.UnitStringFormat, true);
				retVal[i] = new StringData(label, label);
			}
		}
		return retVal;
    }
    // GET TIC MARKS OR LABELS
	[Obsolete("This function will be removed from future Versions. Use 'TickData(int major, int minor, double min, double max)' instead", false)]
    public virtual TickData[] UnitTics(int major, int minor)
    {
        return this.UnitTics(major,minor,this.ValueToUnitValue(this.Min), this.ValueToUnitValue(this.Max));
    }
    public virtual TickData[] UnitTics(int major, int minor, double min, double max)
    {
        lock (this)
        {
            TickData[] retVal;
        	if ((this._ControlLaw == (int)eCtrlLaw.E) && this._UnitLabels != null && major == 0)
        	{	// This Parameter has major and minor tics and a ticmarks array
        		retVal = new TickData[this._UnitLabels.Length];
        		int iResi=retVal.Length;
        		for (int i = 0; i < iResi; i++)
				{
					retVal[i].position = this.UnitValToPos(this._UnitLabels[i]);
					retVal[i].label = this.ValueToUnitStringAttributed(this._UnitLabels[i],this.UnitType, this.UnitStringFormat, true);
					retVal[i].major = true;
				}
        	}
        	else
        	{	// enumerated labels
            	if ((this._ControlLaw == (int)eCtrlLaw.F))
            	{	// This Parameter has a number of units tics ...
                    int pts = 10; // dummy value for default tics
		            int iMin = System.Convert.ToInt32(this._Min);
		            int iMax = System.Convert.ToInt32(this._Max);
		            pts = iMax - iMin + 1;
		            retVal = new TickData[pts];	// forbids inversion
		            int i=0;
		            // since it is always equal intervals it is easier to just give the index
		            // as dynamic label
		            for (int j = iMin; j <= iMax; j++)
		            {
		                retVal[i].position = (double)j/(pts-1);
		                retVal[i].label = this._UnitStrings[j];
		                retVal[i].major = true;
		                i++;
		            }
				}
				else
				{	// Equal marks on the whole range
            		if (major < 2) major = 2;
            		retVal = new TickData[major];
            		int len = retVal.Length;
		            double rangeMax = UnitValToPos(max);
		            double rangeMin = UnitValToPos(min);
		            double deltaU = (rangeMax - rangeMin) / (major-1);
		            double posU = rangeMin;
		            for (int i=0;i<len;i++)	
		            {
		                double pos = (double)i/((double)len-1);
		                retVal[i].position = pos; // control of position is here!
		                retVal[i].label = this.UnitPosToString(posU, this.UnitType, this.UnitStringFormat, true);
		                retVal[i].major = true;
		                posU += deltaU;
		            }
				}
			}
			return retVal;
        }
    }
    
	private int GetRoundDigits(double val)
	{	// value has to be round...
		string fVal = val.ToString();
		int fValLenDecimals = fVal.Length;
		int deci = 1;
		// search for our separator (part of universal computation)
		int index = fVal.IndexOf(Application.CurrentCulture.NumberFormat.NumberDecimalSeparator);
		if (index > -1)
		{	// decimal point IS THERE
			fValLenDecimals--;	// decimal place found don't count it.
			deci = Math.Max(7 - index,1);
		}
		return deci;
	}
	
    public eSvCompare Compare(object Val)
    {	// this is used to only move to where necessary SETVAL
        try
        {
			// this is all that needs to be done after computing
			double oVal = System.Convert.ToDouble(Val);
			double cVal = System.Convert.ToDouble(this._Value);
			// if is float round to significant places
			if (this._Value is Single)
				cVal = System.Math.Round(cVal,this.GetRoundDigits(cVal));
			if (oVal == cVal) return eSvCompare.EqualTo;
			else if (oVal < cVal) return eSvCompare.LessThan;
			else return eSvCompare.GreaterThan;
        }
        catch(Exception)
        {
            return eSvCompare.NotComparable;
        }
    }

    private object Checked(object val)
    {	// verification, checking
    	if (!(val.GetType()==StateVariable.svTypeToSystemType(this, this.DataType)))
    		throw new svException(this, "Invalid DataType");
    	return val;
    }
    private object Normalize(object val, Type t)
    {	// takes object of an anonomous type and casts it to a
    	// type given an exceptable range of values
    	if (System.Type.GetTypeCode(t)==System.TypeCode.Double || System.Type.GetTypeCode(t)==System.TypeCode.Single)
    		return NormalizeDec(val, t);
    	else
    		return NormalizeInt(val, t);
    } // Normalize()
    private object NormalizeDec(object val, Type t)
    {
		double dVal = System.Convert.ToDouble(val);
		double min,max;
		if ((this._ControlLaw == (int)eCtrlLaw.F))
		{	// normalize to our enumerations by taking advantage of index
			min = 0;
			if (this.UnitStrings==null) throw new svException(this,"EnumeratedString SV's need UnitStrings array");
			max = this.UnitStrings.Length-1;
		}
		else if ((this._ControlLaw == (int)eCtrlLaw.E))
		{
			min = 0;
			if (this.UnitValues==null) throw new svException(this,"Enumerated SV's need UnitValues array");
			max = this.UnitValues.Length-1;
		}
		else
		{
			min = System.Convert.ToDouble(this._Min);
			max = System.Convert.ToDouble(this._Max);
		}
		if (dVal < min) dVal=min;
		else if (dVal > max) dVal=max;
		object retVal = System.Convert.ChangeType(dVal,t);
		return retVal;
    } // Normalize()
    private object NormalizeInt(object val, Type t)
    {	// Converting non-floating point types has to be done
    	// human sensable stateVariables don't get casted andaren't here
    	// converts to double first...
    	object iVal = System.Convert.ChangeType(val,typeof(System.Double));
		Int64 lVal = System.Convert.ToInt64(iVal);
		Int64 min, max;
		if ((this._ControlLaw == (int)eCtrlLaw.F))
		{	// normalize to our enumerations by taking advantage of index
			min = 0;
			if (this.UnitStrings==null) throw new svException(this,"EnumeratedString SV's need UnitStrings array");
			max = (this.UnitStrings.Length-1);
		}
		else if ((this._ControlLaw == (int)eCtrlLaw.E))
		{
			min = 0;
			if (this.UnitValues==null) throw new svException(this,"Enumerated SV's need UnitValues array");
			max = this.UnitValues.Length-1;
		}
		else
		{
			min = System.Convert.ToInt64(this._Min);
			max = System.Convert.ToInt64(this._Max);
		}
		if (lVal < min) lVal=min;
		else if (lVal > max) lVal=max;
		return System.Convert.ChangeType(lVal,t);
    } // Normalize
    
    private object Cast(TELTANEX.VALRIBEX.Networking.eSvValueTypes type, object val)
    {
        if (val.GetType() == typeof(System.Byte[]))
        {	// marshal simple types using structure to ptr
            int iSize = ((System.Byte[])val).Length;
            if (type != eSvValueTypes.UTF8_String && type != eSvValueTypes.Byte_Array
                && iSize < System.Runtime.InteropServices.Marshal.SizeOf(svTypeToSystemType(this, type)))
                throw new svException(this, "Data too short for DataType");
            System.IntPtr pObject = System.Runtime.InteropServices.Marshal.AllocHGlobal(iSize);
            System.Runtime.InteropServices.Marshal.Copy((System.Byte[])val, 0, pObject, iSize);
            object newVal;
            if (type != eSvValueTypes.UTF8_String && type != eSvValueTypes.Byte_Array)
            {
                newVal = System.Runtime.InteropServices.Marshal.PtrToStructure(pObject, svTypeToSystemType(this, type));
            }
            else if (type == eSvValueTypes.Byte_Array)
            {
                newVal = val;
            }
            else
            {	// as Cast to Byte_Array writes it: length word, each character and a 0, then the 0,0 terminator
            	int iStrLen = (((System.Byte[])val).Length - 4) / 2;
            	char[] arrChars = new char[iStrLen];
            	for (int i = 0; i < iStrLen; i++)
            		arrChars[i] = (char)((System.Byte[])val)[2 + i * 2];
            	string newString = new string(arrChars);
                newVal = newString;
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pObject);
            return newVal;
        }
        else
        {
        	if (type==eSvValueTypes.Byte_Array)
        	{
                if (val.GetType()==typeof(string))
                {
                	int iLen = ((string)val).Length;
                	int iArrLen = (iLen+1)*2 + 2; // length word=.. {len-byte LenPlus2,0,Val[0],0...,Val[N-1],0,0} last = 0,0
                	byte[] retVal = new byte[iArrLen];
                	byte[] ba;
                	ba = (byte[])Cast(eSvValueTypes.Byte_Array, (Int16)iArrLen);
                	retVal[0] = ba[0];
                	retVal[1] = ba[1];
                	int j=2;
                	for (int i=0;i<iLen;i++)
                	{
                		retVal[j++] = (byte)((string)val)[i];
                		retVal[j++] = 0;
                	}
                	retVal[j++] = 0;
                	retVal[j++] = 0;
                	return retVal;
                }
                else
                {
				    int iStrctSize = System.Runtime.InteropServices.Marshal.SizeOf(val);
				    byte[] baRet = new byte[iStrctSize];
				    System.IntPtr pdata = System.Runtime.InteropServices.Marshal.AllocHGlobal(iStrctSize);
				    System.Runtime.InteropServices.Marshal.StructureToPtr(val, pdata, true);
				    for (Int16 i = 0; i < iStrctSize; i++)
				    {
					    baRet[i] = System.Runtime.InteropServices.Marshal.ReadByte(pdata, i);
				    } 
				    System.Runtime.InteropServices.Marshal.FreeHGlobal(pdata);
				    return baRet;
                } // not UTF8 string
            } // Byte_Array
            else if (type == eSvValueTypes.UTF8_String)
            {
            	return System.Convert.ToString(val);
            }
            return Normalize(val, svTypeToSystemType(this, type));
        } // else not block
    }
   
} // StateVariable
}
