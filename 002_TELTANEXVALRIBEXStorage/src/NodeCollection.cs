/*
 * Keeps Node objects in a hashtable keyed by Address and VirtualDevice objects in a list keyed by
 * Index, and Add on either throws on a duplicate key. Both offer sorted views that are built
 * lazily: each enumeration copies the current items into a new list, sorts it with a name or
 * numeric comparer, and walks it by position. NodeCollection also records addresses in an
 * insertion list. Add appends to that list and any clear of the dictionary empties it, so its
 * insertion-ordered view returns nodes in the order they were added. Dispose on either collection
 * disposes every element before emptying the store.
 */
using System;
using System.Collections;

namespace TELTANEX.VALRIBEX.Storage
{
	/// <summary>
	/// NodeCollection is a Wrapper Class around a Hashtable that indexes Nodes by their ID
	/// </summary>
	public class NodeCollection : DictionaryBase, IDisposable
	{
		#region NestedClass NameOrderedCollectionClass
		public class NameOrderClass : IComparer 
		{
			/// <summary>
			/// String.Compare is culture-sensitive and ranks a null Name before any other name.
			/// </summary>
			int IComparer.Compare( object x, object y )  
			{
				return String.Compare( ((Node)x).Name, ((Node)y).Name );
			}
		}
		#endregion

		#region NestedClass IdOrderedCollectionClass
		public class IdOrderClass : IComparer 
		{
			int IComparer.Compare( object x, object y )  
			{
				int id1 = ((Node)x).Address;
				int id2 = ((Node)y).Address;
				// Subtracting the addresses gives the sign the sort needs: addresses 5 and 3 give
				// 2, so the node at 5 sorts after the node at 3.
				return (id1 - id2);
			}
		}
		#endregion
		
		#region NestedClass SortedList
		//nested class of Enumerator
		private class SortedList : IEnumerator
		{
			#region fields and constructor
			/// <summary>
			/// pos starts at -1, before the first element, so Current returns null until MoveNext
			/// has been called.
			/// </summary>
			private int pos = -1;
			ArrayList SortedNodes;

			/// <summary>
			/// The node set is captured and sorted here, once per enumerator, so nodes added after
			/// an enumeration starts are not seen by it.
			/// </summary>
			public SortedList(NodeCollection nodeCollection, SortOrder So)
			{
				SortedNodes = new ArrayList();
				if (So == SortOrder.Insertion)
				{
					// Insertion order comes from the addresses in InsertOrder, each looked up
					// through the indexer, and no sort is applied.
					foreach (ushort i in nodeCollection.InsertOrder)
					{
						SortedNodes.Add(nodeCollection[i]);
					}
				}
				else
				{
					foreach (Node n in nodeCollection.Collection)
					{
						SortedNodes.Add(n);
					}

					IComparer comp;
					switch (So)
					{
						case SortOrder.Name : comp = new NodeCollection.NameOrderClass(); break;
						case SortOrder.ID : comp = new NodeCollection.IdOrderClass(); break;
						default: comp = new NodeCollection.NameOrderClass(); break;
					}

					SortedNodes.Sort(comp);
				}
			}
			#endregion

			public void Reset()
			{ 
				pos = -1;
			}

			public object Current
			{
				get 
				{ 
					if (pos == -1)
					{
						return null;
					}
					else
					{
						return SortedNodes[pos]; 
					}
				}
			}

			/// <summary>
			/// MoveNext stops at the last element without moving past it, so after it returns false
			/// Current still returns the last item.
			/// </summary>
			public bool MoveNext()
			{ 
				if (pos + 1 < SortedNodes.Count)
				{
					pos ++;
					return true;
				}
				else return false;
			}
		}
		#endregion

		#region Nested Class SortedCollection
		//Private nested class of Collection
		private class SortedCollection : IEnumerable
		{
			NodeCollection _NodeCollection;
			SortOrder _So;

			public SortedCollection(NodeCollection nodeCollection, SortOrder so)
			{
				_NodeCollection = nodeCollection;
				_So = so;
			}

			/// <summary>
			/// Each call builds a new SortedList, so every foreach gets a fresh, freshly sorted
			/// snapshot.
			/// </summary>
			public IEnumerator GetEnumerator()
			{
				return new SortedList(_NodeCollection, _So);
			}
		}
		#endregion

		#region enums
		private enum SortOrder : byte
		{
			Name,
			ID,
			Insertion
		}
		#endregion

		#region private declarations
		/// <summary>
		/// Holds addresses in the order Add stored them, and OnClearComplete keeps it in step with
		/// the dictionary when the dictionary is cleared.
		/// </summary>
		internal ArrayList InsertOrder;
		#endregion

		#region property Contains
		public bool Contains(UInt16 index)
		{
			return Dictionary.Contains(index);
		}
		#endregion

		#region NodeCollection constructor
		public NodeCollection()
		{
			// InsertOrder must exist before Dictionary.Clear runs, because the clear calls
			// OnClearComplete, which empties InsertOrder.
			InsertOrder = new ArrayList();
			Dictionary.Clear();
		}
		#endregion

		#region Add()
		public void Add(Node n)
		{
			// A second node with an address that is already present throws instead of overwriting,
			// so InsertOrder never lists an address twice.
			if (Contains(n.Address))
			{
				throw new Exception("Can't add duplicate Node");
			}
			Dictionary[n.Address] = n;
			InsertOrder.Add(n.Address);
		}
		#endregion

		#region default index property (Item)
		public Node this[UInt16 ID]
		{
			get 
			{
				// Returns null when no node has that address, because a Hashtable lookup of a
				// missing key gives null.
				return (Node)Dictionary[ID];
			}
		}
		#endregion

		#region ICollection property Collection
		public ICollection Collection
		{
			get { return Dictionary.Values; }
		}
		#endregion

		#region sorted collections (IEnumerable)
		//sorted collections
		public IEnumerable NameOrderedCollection
		{
			get { return new SortedCollection(this, SortOrder.Name); }
		}

		public IEnumerable IDOrderedCollection
		{
			get { return new SortedCollection(this, SortOrder.ID); }
		}

		public IEnumerable InsertOrderedCollection
		{
			get { return new SortedCollection(this, SortOrder.Insertion); }
		}
		#endregion
		
		/// <summary>
		/// Dispose method (called on disposal and clears table)
		/// </summary>
		public void Dispose()
		{
			//call dispose method on each element
			foreach (Node n in Collection)
			{
				n.Dispose();
			}
			// Clearing after the disposals also empties InsertOrder through OnClearComplete.
			Dictionary.Clear();
		}

		protected override void OnClearComplete()
		{
			InsertOrder.Clear();
		}
	}

	#region VirtualDeviceCollection

	/// <summary>
	/// Devices are kept in a plain list, so every lookup by Index scans the list from the front.
	/// </summary>
	public class VirtualDeviceCollection : IDisposable
	{
		#region nested class NameOrderedCollection
		public class NameOrderClass : IComparer 
		{
			int IComparer.Compare( object x, object y )  
			{
				return String.Compare( ((VirtualDevice)x).Name, ((VirtualDevice)y).Name );
			}
		}
		#endregion

		#region nested class IndexOrderedCollection
		public class IndexOrderClass : IComparer 
		{
			int IComparer.Compare( object x, object y )  
			{
				int id1 = ((VirtualDevice)x).Index;
				int id2 = ((VirtualDevice)y).Index;
				// Same subtraction rule as the node comparer: indexes 2 and 7 give -5, so index 2
				// sorts first.
				return (id1 - id2);
			}
		}
		#endregion

		#region nested class SortedList
		//nested class of Enumerator
		private class SortedList : IEnumerator
		{
			#region fields and constructor
			private int pos = -1;
			ArrayList SortedVDs;

			public SortedList(VirtualDeviceCollection VDCollection, SortOrder So)
			{
				SortedVDs = new ArrayList();
				// Unlike NodeCollection there is no insertion branch here, so every view built by
				// this enumerator is sorted.
				foreach (VirtualDevice n in VDCollection.Collection)
				{
					SortedVDs.Add(n);
				}

				IComparer comp;
				switch (So)
				{
					case SortOrder.Name : comp = new VirtualDeviceCollection.NameOrderClass(); break;
					case SortOrder.Index : comp = new VirtualDeviceCollection.IndexOrderClass(); break;
					default: comp = new VirtualDeviceCollection.NameOrderClass(); break;
				}

				SortedVDs.Sort(comp);
			}
			#endregion

			public void Reset()
			{ 
				pos = -1;
			}

			public object Current
			{
				get 
				{ 
					if (pos == -1)
					{
						return null;
					}
					else
					{
						return SortedVDs[pos]; 
					}
				}
			}

			public bool MoveNext()
			{ 
				if (pos + 1 < SortedVDs.Count)
				{
					pos ++;
					return true;
				}
				else return false;
			}
		}
		#endregion

		#region nested class SortedCollection
		//nested class of Collection
		private class SortedCollection : IEnumerable
		{
			VirtualDeviceCollection _VDCollection;
			SortOrder _So;

			public SortedCollection(VirtualDeviceCollection VDCollection, SortOrder so)
			{
				_VDCollection = VDCollection;
				_So = so;
			}

			public IEnumerator GetEnumerator()
			{
				return new SortedList(_VDCollection, _So);
			}
		}
		#endregion

		#region enums
		private enum SortOrder : byte
		{
			Name,
			Index
		}
		#endregion

		#region private declarations
		private ArrayList _Collection;
		#endregion

		public VirtualDeviceCollection()
		{
			_Collection=new ArrayList();
		}

		#region count, contains, indexing
		
		public int Count
		{
			get{return _Collection.Count;}
		}

		//Use to determine if a VD obj is in the VirtualDrives Collection
		public bool Contains(Byte index)
		{
			// Returns at the first device whose Index matches, or false after a full scan.
			foreach(VirtualDevice vd in _Collection)
			{
				if(vd.Index == index)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Add()
		//Add a new VD into the collection
		//should not add null or vd (if a duplicate already exists)
		public void Add(VirtualDevice v)
		{
			// A device whose Index is already present throws, and the list is left unchanged.
			if(Contains(v.Index))
			{
				throw new Exception("Can't add duplicate VirtualDevice");
			}
			else
			{
				_Collection.Add(v);
			}
		}
		#endregion

		#region indexing this
		public VirtualDevice this [Byte index]
		{
			get 
			{
				// Returns the first device with that Index, or null if none has it.
				foreach(VirtualDevice vd in _Collection)
				{
					if(vd.Index == index)
					{
						return vd;
					}
				}
				return null;
			}
			set
			{
				// The setter has no duplicate check: it replaces the first device whose Index
				// matches and keeps its list position, or appends the value when nothing matches.
				for(int i = 0; i < _Collection.Count; i++)
				{
					if(((VirtualDevice)_Collection[i]).Index == index)
					{
						_Collection[i] = value;
						return;
					}
				}
				_Collection.Add(value);
			}
		}
		#endregion
		
		#region property Collection
		/// <summary>
		/// Returns the internal list itself, not a copy, and items added through it are not checked
		/// by Add.
		/// </summary>
		public ArrayList Collection
		{
			get{return _Collection;}
		}

		#region sorted collections (IEnumerable)
		//sorted collections
		public IEnumerable NameOrderedCollection
		{
			get { return new SortedCollection(this, SortOrder.Name); }
		}

		public IEnumerable IndexOrderedCollection
		{
			get { return new SortedCollection(this, SortOrder.Index); }
		}

		public IEnumerable InsertOrderedCollection
		{
			// The list is already in insertion order, so it is returned without sorting or
			// copying.
			get { return this._Collection; }
		}
		#endregion

		#endregion
		//call Dispose method on each element
		public void Dispose()
		{
			//for all SVs,
			foreach(VirtualDevice vd in _Collection)
			{
				//call dispose method on each element.
				vd.Dispose();
			}
			
			//clear collection
			_Collection.Clear();
		}

	}

	#endregion
}
