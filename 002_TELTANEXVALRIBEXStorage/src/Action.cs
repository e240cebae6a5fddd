/*
 * Stores recall actions, each a string recall name, a numeric recall number, a VdIndex byte and an
 * eAction value, and writes them to and reads them from XML. ActionCollection keeps the actions in
 * an ArrayList keyed by the numeric recall number: Add throws on a repeated number, and every
 * lookup scans the list in order. Its ToXml wraps each Action's element in an ActionCollection
 * element. Its FromXml reads Action elements back until it reaches that element's end tag.
 */
using System;
using System.Collections;
using System.Xml;

namespace TELTANEX.VALRIBEX.Storage
{
	public class Action
	{
		public Action()
		{
		}

		public Action(string slocalRecall,ushort ulocalRecall,byte vdIndex, eAction localAction)
		{
			sLocalRecall = slocalRecall;
			uLocalRecall = ulocalRecall;
			VdIndex = vdIndex;
			LocalAction = localAction;
		}

		public string sLocalRecall;
		public ushort uLocalRecall;
		public byte VdIndex;
		public eAction LocalAction;

		public void ToXml(XmlTextWriter w)
		{
			w.WriteStartElement("Action");
			w.WriteAttributeString("sLocalRecall", sLocalRecall);
			w.WriteAttributeString("uLocalRecall", uLocalRecall.ToString());
			w.WriteAttributeString("VdIndex", VdIndex.ToString());
			// The enum is stored as its byte value, and FromXml casts the parsed byte back, so an
			// attribute holding 7 becomes (eAction)7.
			w.WriteAttributeString("LocalAction", ((byte)LocalAction).ToString());
			w.WriteEndElement();
		}

		/// <summary>
		/// Expects the reader on an Action element. A missing numeric attribute gives null, which
		/// the Parse calls reject with an exception.
		/// </summary>
		public void FromXml(XmlTextReader r)
		{
			sLocalRecall = r.GetAttribute("sLocalRecall");
			uLocalRecall = UInt16.Parse(r.GetAttribute("uLocalRecall"));
			VdIndex = Byte.Parse(r.GetAttribute("VdIndex"));
			LocalAction = (eAction)Byte.Parse(r.GetAttribute("LocalAction"));
		}
	}

	public class ActionCollection
	{
		private ArrayList _Collection;
		
		public ActionCollection()
		{
			this._Collection = new ArrayList();
		}

		public ActionCollection(Action a)
		{
			this._Collection = new ArrayList();
			Add(a);
		}

		/// <summary>
		/// Copies the list but not the actions, so both collections hold the same Action objects.
		/// </summary>
		public ActionCollection(ActionCollection ac)
		{
			this._Collection	= new ArrayList();

			foreach(Action a in ac.Collection)
			{
				Add(a);
			}
		}



		public void ToXml(XmlTextWriter w)
		{
			w.WriteStartElement("ActionCollection");

			foreach(Action a in _Collection)
			{
				a.ToXml(w);
			}

			w.WriteEndElement();
		}

		/// <summary>
		/// Call this with the reader on the ActionCollection start tag. Each Action element found
		/// goes through Add, so a repeated uLocalRecall in the XML throws.
		/// </summary>
		public void FromXml(XmlTextReader r)
		{
			while(r.Read())
			{
				if(r.NodeType == XmlNodeType.Element)
				{
					switch(r.Name)
					{
						case "Action":
							Action a = new Action();
							a.FromXml(r);
										
							Add(a);
							break;
					}
				}
				else if(r.NodeType == XmlNodeType.EndElement && r.Name == "ActionCollection")
				{
					break;
				}
			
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

		public bool Contains(ushort uLocalRecall)
		{
			foreach(Action a in _Collection)
			{
				if(a.uLocalRecall == uLocalRecall)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only uLocalRecall is kept unique, so several actions can share a name; this method and
		/// the string indexer match the first one in list order.
		/// </summary>
		public bool Contains(string sLocalRecall)
		{
			foreach(Action a in _Collection)
			{
				if(a.sLocalRecall == sLocalRecall)
				{
					return true;
				}
			}
			return false;
		}

		public void Add(Action a)
		{
			if(Contains(a.uLocalRecall) )
			{
				throw new Exception("Can't add duplicate Action");
			}
			_Collection.Add(a);
		}


		public Action ByIndex(int i)
		{
			return (Action)_Collection[i];
		}

		public Action this[string sLocalRecall]
		{
			get
			{
				foreach(Action a in _Collection)
				{
					if(a.sLocalRecall == sLocalRecall)
					{
						return a;
					}
				}
				return null;

			}
		}

		public Action this[ushort uLocalRecall]
		{
			get
			{
				foreach(Action a in _Collection)
				{
					if(a.uLocalRecall == uLocalRecall)
					{
						return a;
					}
				}
				return null;

			}
		}


		/// <summary>
		/// Returns the live list, so items added through it skip the duplicate check in Add.
		/// </summary>
		public ArrayList Collection
		{
			get
			{
				return _Collection;
			}
		}

	}
}
