using System;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>A state variable value; Val goes on the wire as the type named by Type.</summary>
	public struct SV_DATA_VAL
	{
		public ushort ID;
		public eSvValueTypes Type;
		public object Val;

		public SV_DATA_VAL(ushort ID, eSvValueTypes Type, object Val) { this.ID = ID; this.Type = Type; this.Val = Val; }
	}

	public struct SV_DATA_PERCENT
	{
		public ushort ID;
		public ushort Val;

		public SV_DATA_PERCENT(ushort ID, ushort Val) { this.ID = ID; this.Val = Val; }
	}

	public struct SV_DATA_STRING
	{
		public ushort ID;
		public string Val;

		public SV_DATA_STRING(ushort ID, string Val) { this.ID = ID; this.Val = Val; }
	}

	public struct SV_LIST_DATA
	{
		public ushort Index;
		public ushort ClassID;

		public SV_LIST_DATA(ushort Index, ushort ClassID) { this.Index = Index; this.ClassID = ClassID; }
	}

	public struct OBJ_DATA
	{
		public uint Address;
		public ushort ClassID;

		public OBJ_DATA(uint Address, ushort ClassID) { this.Address = Address; this.ClassID = ClassID; }
	}

	public struct VD_DATA
	{
		public byte Index;
		public ushort ClassID;

		public VD_DATA(byte Index, ushort ClassID) { this.Index = Index; this.ClassID = ClassID; }
	}

	/// <summary>State variables of one object; setting NumSVs creates SvList.</summary>
	public struct OBJ_SV_LIST
	{
		public uint ObjAddress;
		public SV_DATA_VAL[] SvList;

		public ushort NumSVs
		{
			get { return (ushort)(SvList == null ? 0 : SvList.Length); }
			set { SvList = new SV_DATA_VAL[value]; }
		}
	}

	/// <summary>An attribute; Val goes on the wire as the type named by Type.</summary>
	public struct ATTRIB_DATA
	{
		public ushort ID;
		public eSvValueTypes Type;
		public object Val;
	}

	/// <summary>Attribute ids wanted of one state variable; setting NumAIDs creates AIDs.</summary>
	public struct MULTI_ATTRIB_LIST_DATA
	{
		public ushort ID;
		public ushort[] AIDs;

		public ushort NumAIDs
		{
			get { return (ushort)(AIDs == null ? 0 : AIDs.Length); }
			set { AIDs = new ushort[value]; }
		}
	}

	/// <summary>Attributes of one state variable; setting NumAIDs creates AIDs.</summary>
	public struct MULTI_ATTRIB_LIST_INFO
	{
		public ushort ID;
		public ATTRIB_DATA[] AIDs;

		public ushort NumAIDs
		{
			get { return (ushort)(AIDs == null ? 0 : AIDs.Length); }
			set { AIDs = new ATTRIB_DATA[value]; }
		}
	}

	/// <summary>A subscription of Address to state variable ID, of a type and at a rate (ms).</summary>
	public struct SUBSCRIBE_DATA
	{
		public ushort ID;
		public IQNetAddress Address;
		public byte Type;
		public ushort Rate;
	}

	/// <summary>An input of an object and the output that feeds it.</summary>
	public struct INPUT_ROUTING_DATA
	{
		public ushort Input;
		public IQNetAddress Source;
		public ushort SourceOutput;
	}

	/// <summary>An output of an object and the input it feeds.</summary>
	public struct OUTPUT_ROUTING_DATA
	{
		public ushort Output;
		public IQNetAddress Destination;
		public ushort DestinationInput;
	}

	/// <summary>The routing of one virtual device.</summary>
	public struct ROUTING_DATA_LIST_LIST
	{
		public byte VdIndex;
		public INPUT_ROUTING_DATA[] Inputs;
		public OUTPUT_ROUTING_DATA[] Outputs;
	}

	/// <summary>A local recall, by name or number, of an action on a virtual device.</summary>
	public class VenueAction
	{
		public bool _lrIsString;
		public string _localRecallString;
		public ushort _localRecallUWord;
		public byte _vd;
		public byte _action;

		private VenueAction() {}

		public VenueAction(string localRecall, byte vd, byte action)
		{
			_lrIsString = true; _localRecallString = localRecall; _vd = vd; _action = action;
		}

		public VenueAction(ushort localRecall, byte vd, byte action)
		{
			_localRecallUWord = localRecall; _vd = vd; _action = action;
		}
	}

	/// <summary>The actions a venue number recalls.</summary>
	public class VenueMapping
	{
		public ushort _venueRecall;
		public VenueAction[] _actions;
		public bool _asString;

		private VenueMapping() {}

		public VenueMapping(ushort venueRecall, VenueAction[] actions, bool asString)
		{
			_venueRecall = venueRecall; _actions = actions; _asString = asString;
		}
	}

	public class EventLogData
	{
		public ushort EventID;
		public byte Priority;
		public byte Category;
		public uint SequenceNum;
		public string Date;
		public string Time;
		public string Info;
		public byte[] EventData;

		public override string ToString()
		{
			return String.Format("Event {0} Priority={1} Category={2} Sequence={3} {4} {5} {6}",
				EventID, Priority, Category, SequenceNum, Date, Time, Info);
		}
	}

	public class Attributes
	{
		public const ushort ATTR_CONFIGSTATE = 22;
	}

	/// <summary>Event log interest mask bits.</summary>
	public class EventData
	{
		public const uint INT_HPRONNEVENT     = 0x01;
		public const uint INT_EVENTLOGFULL    = 0x02;
		public const uint INT_MESSAGEDEQUEUED = 0x04;
	}
}
