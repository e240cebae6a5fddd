/*
 * Stores venue recalls, each a recall number with its ActionCollection, and writes them to and
 * reads them from XML, with an ActionCollection element nested inside each VenueRecall element.
 * VenueRecallCollection keeps the recalls in an ArrayList that is unique by number, and its
 * Collection getter sorts the list by number before returning it. On reading, the collection
 * builds one VenueRecall per element. Each VenueRecall hands the reader to
 * ActionCollection.FromXml, and each level stops at its own end tag.
 */
using System;
using System.Collections;
using System.Xml;

namespace TELTANEX.VALRIBEX.Storage
{
	public class VenueRecall : IDisposable
	{
		private ushort _uVenueRecall;
		private ActionCollection _Actions;

		public VenueRecall()
		{
		}

		public VenueRecall(ushort uVenueRecall, ActionCollection Actions)
		{
			_uVenueRecall = uVenueRecall;
			_Actions = Actions;
		}

		/// <summary>
		/// Actions must be set before this call, because the parameterless constructor leaves it
		/// null and this line dereferences it.
		/// </summary>
		public void ToXml(XmlTextWriter w)
		{
			w.WriteStartElement("VenueRecall");
			w.WriteAttributeString("uVenueRecall", _uVenueRecall.ToString());
			_Actions.ToXml(w);
			w.WriteEndElement();
		}

		public void FromXml(XmlTextReader r)
		{
			uVenueRecall = UInt16.Parse(r.GetAttribute("uVenueRecall"));
			// Starts with an empty collection, so a missing or self-closing ActionCollection
			// element still leaves Actions non-null; the IsEmptyElement check skips self-closing
			// elements.
			Actions = new ActionCollection();

			while(r.Read())
			{
				if(!r.IsEmptyElement)
				{
					if(r.NodeType == XmlNodeType.Element)
					{
						switch(r.Name)
						{
							case "ActionCollection":
								Actions = new ActionCollection();
								Actions.FromXml(r);
								break;
						}
					}
					else if(r.NodeType == XmlNodeType.EndElement && r.Name == "VenueRecall")
					{
						break;
					}
				}
			}
		}

		public ushort uVenueRecall
		{
			get
			{
				return _uVenueRecall;
			}
			set
			{
				_uVenueRecall = value;
			}
		}
		
		public ActionCollection Actions
		{
			set
			{
				this._Actions = value;
			}
			get
			{
				return this._Actions;
			}
		}

		public void Dispose()
		{
		}
	}


	public class VenueRecallCollection : IDisposable
	{
		#region Sort Order
			public class uVenueRecallOrder: IComparer
			{
				int IComparer.Compare(object x, object y) 
				{
					int sRecallX = ((VenueRecall)x).uVenueRecall;
					int sRecallY = ((VenueRecall)y).uVenueRecall;

					// Both numbers lie between 0 and 65535, so their difference fits in an int.
					// For example, 3 and 10 give -7, which places recall 3 first.
					return (sRecallX - sRecallY);
				}
			}
		#endregion


		private ArrayList _Collection;
		
		public VenueRecallCollection()
		{
			this._Collection = new ArrayList();
		}

		/// <summary>
		/// Reads the source's private list directly, which avoids the sort in its Collection
		/// getter. The VenueRecall objects are shared between the two collections.
		/// </summary>
		public VenueRecallCollection(VenueRecallCollection vrc)
		{
			this._Collection	= new ArrayList();

			foreach(VenueRecall v in vrc._Collection)
			{
				Add(v);
			}
		}

		public void ToXml(XmlTextWriter w)
		{
			w.WriteStartElement("VenueRecallCollection");

			foreach(VenueRecall a in _Collection)
			{
				a.ToXml(w);
			}

			w.WriteEndElement();
		}

		public void FromXml(XmlTextReader r)
		{
			while(r.Read())
			{
				if(!r.IsEmptyElement)
				{
					if(r.NodeType == XmlNodeType.Element)
					{
						switch(r.Name)
						{
							case "VenueRecall":
								VenueRecall v = new VenueRecall();
								v.FromXml(r);
										
								Add(v);
								break;
						}
					}
					else if(r.NodeType == XmlNodeType.EndElement && r.Name == "VenueRecallCollection")
						break;
				}
			}
		}

		public void Clear()
		{
			_Collection.Clear();
		}

		/// <summary>
		/// Breaks right after removing, because advancing the foreach after the ArrayList has
		/// changed would throw.
		/// </summary>
		public void Remove(ushort uVenueRecall)
		{
			foreach(VenueRecall v in _Collection)
			{
				if(v.uVenueRecall == uVenueRecall)
				{
					_Collection.Remove(v);
					break;
				}
			}
		}
		
		public int Count
		{
			get
			{
				return _Collection.Count;
			}
		}

		public bool Contains(ushort uVenueRecall)
		{
			foreach(VenueRecall v in _Collection)
			{
				if(v.uVenueRecall == uVenueRecall)
				{
					return true;
				}
			}
			return false;
		}
		public void Add(VenueRecall v)
		{
			if(Contains(v.uVenueRecall))
			{
				throw new Exception("Can't add duplicate VenueRecall");
			}
			_Collection.Add(v);
		}

		public VenueRecall this[ushort uVenueRecall]
		{
			get
			{
				foreach(VenueRecall v in _Collection)
				{
					if(v.uVenueRecall == uVenueRecall)
					{
						return v;
					}
				}
				return null;
			}
		}


		/// <summary>
		/// Returns the list of VenueRecalls
		/// ordered by Venue.
		/// </summary>
		public ArrayList Collection
		{
			// Sorts the stored list in place on every read and returns the live list, so the
			// collection stays ordered by number afterward.
			get
			{
				_Collection.Sort(new uVenueRecallOrder());
				return _Collection;
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Calls Dispose on each recall and then empties the list.
		/// </summary>
		public void Dispose()
		{
			foreach(VenueRecall vr in _Collection)
			{
				vr.Dispose();
			}
			_Collection.Clear();
		}

		#endregion
	}


}
