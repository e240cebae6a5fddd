/*
 * Describes channels, each with a name, number and type plus five ChannelSV slots that pair a
 * state variable with a name and a link mode. ChannelCollection keeps channels in an ArrayList in
 * which the pair of Number and Type identifies a channel. Add throws on a repeated pair, Replace
 * throws on a missing one, and AddOrReplace chooses between them. SetChannelSV finds a stored
 * channel and assigns one of its slots in place. Name-based members remain alongside these and
 * match the first channel with that name.
 */
using System;
using System.Collections;

namespace TELTANEX.VALRIBEX.Storage
{
	public class ChannelSV
	{
		public string		Name;
		public StateVariable Sv;
		public eLinkMode	LinkMode;


		public ChannelSV(string name, StateVariable sv, eLinkMode linkMode)
		{
			Name = name;
			Sv = sv;
			LinkMode = linkMode;
		}
	}

	public class Channel
	{
		public string			Name;
		public int				Number;
		public eChannelType	Type;

		public ChannelSV Gain;
		public ChannelSV Meter;
		public ChannelSV Mute;
		public ChannelSV Solo;
		public ChannelSV Delay;

		/// <summary>
		/// Leaves all five slots null until they are set here or through SetChannelSV.
		/// </summary>
		public Channel(string name, int number, eChannelType type)
		{
			Name = name;
			Number = number;
			Type = type;
		}

		public Channel(string name, int number, eChannelType type, 
			ChannelSV gain, ChannelSV meter, ChannelSV mute, ChannelSV solo, ChannelSV delay)
		{
			Name = name;
			Number = number;
			Type = type;

			Gain = gain;
			Meter = meter;
			Mute = mute;
			Solo = solo;
			Delay = delay;
		}
	}

	public class ChannelCollection
	{
		private ArrayList _Collection;
		
		public ChannelCollection()
		{
			this._Collection = new ArrayList();
		}

		/// <summary>
		/// Shares the Channel objects with the source, so a slot changed on one is seen through
		/// both collections.
		/// </summary>
		public ChannelCollection(ChannelCollection cc)
		{
			this._Collection	= new ArrayList();

			foreach(Channel c in cc.Collection)
			{
				Add(c);
			}
		}

		public void Clear()
		{
			_Collection.Clear();
		}
		
		public int Count
		{
			get
			{
				return _Collection.Count;
			}
		}

		[Obsolete("This function will be removed from future Versions. Use 'Contains(int Number, eChannelType)' instead",false )]
		public bool Contains(string Name)
		{
			foreach(Channel c in _Collection)
			{
				if(c.Name == Name)
				{
					return true;
				}
			}
			return false;

		}

		public bool Contains(int Number, eChannelType Type)
		{
			foreach(Channel c in _Collection)
			{
				if(c.Number == Number && c.Type == Type)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches by Number and Type, not by reference, and does nothing when no channel matches.
		/// iRemove counts the channels passed before the match, which gives the match's list index.
		/// </summary>
		public void Remove(Channel rc)
		{
			int iRemove = 0;
			bool Removed = false;

			foreach(Channel c in _Collection)
			{
				if(rc.Number == c.Number && rc.Type == c.Type)
				{
					Removed = true;
					break;
				}
				iRemove++;
			}
			if(Removed == true)
				_Collection.RemoveAt(iRemove);
		}

		/// <summary>
		/// Removes the stored channel and appends the new one, which moves it to the end: with
		/// [(1,T), (2,T)], replacing (1,T) leaves [(2,T), new (1,T)].
		/// </summary>
		public void Replace(Channel c)
		{
			if(!Contains(c.Number, c.Type))
			{
				throw new Exception("Can't replace nonexsistant Channel");
			}
			Remove(c);
			Add(c);
		}

		public void Add(Channel c)
		{
			if(Contains(c.Number, c.Type))
			{
				throw new Exception("Can't add duplicate Channel");
			}
			_Collection.Add(c);
		}

		public void AddOrReplace(Channel c)
		{
			if(Contains(c.Number, c.Type))
			{
				Replace(c);
			}
			else
			{
				Add(c);
			}
			
		}


		[Obsolete("This function will be removed from future Versions. Use 'SetChannelSV(int Number, eChannelType ChType, eChannelSvType SvType, ChannelSV Csv)' instead",false )]
		public void SetChannelSV(string Name, eChannelSvType Type, ChannelSV Csv)
		{
			if(!Contains(Name))
				throw new Exception("Channel must exist");

			Channel c = this[Name];

			SetIt(Type, Csv, c);
		}

		public void SetChannelSV(int Number, eChannelType ChType, eChannelSvType SvType, ChannelSV Csv)
		{
			if(!Contains(Number, ChType))
				throw new Exception("Channel must exist");

			Channel c = this[Number, ChType];

			SetIt(SvType, Csv, c);
		}

		/// <summary>
		/// An eChannelSvType value with no case here leaves the channel unchanged.
		/// </summary>
		private void SetIt(eChannelSvType Type, ChannelSV Csv, Channel c)
		{
			switch(Type)
			{
				case eChannelSvType.Gain:
					c.Gain = Csv;
					break;
				case eChannelSvType.Meter:
					c.Meter = Csv;
					break;
				case eChannelSvType.Mute:
					c.Mute = Csv;
					break;
				case eChannelSvType.Solo:
					c.Solo = Csv;
					break;
				case eChannelSvType.Delay:
					c.Delay = Csv;
					break;
			}
		}


		public Channel this[int Number, eChannelType Type]
		{
			get
			{
				foreach(Channel c in _Collection)
				{
					if(c.Number == Number && c.Type == Type)
					{
						return c;
					}
				}
				return null;

			}
		}

		[Obsolete("This function will be removed from future Versions. Use '[int Number, eChannelType ChType]' instead",false )]
		public Channel this[string Name]
		{
			get
			{
				foreach(Channel c in _Collection)
				{
					if(c.Name == Name)
					{
						return c;
					}
				}
				return null;

			}
		}


		public ArrayList Collection
		{
			get
			{
				return _Collection;
			}
		}

		/// <summary>
		/// Lets foreach run directly over a ChannelCollection.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return (IEnumerator)_Collection.GetEnumerator();
		}

	}
}
