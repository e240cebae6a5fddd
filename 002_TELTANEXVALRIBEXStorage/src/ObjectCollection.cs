/*
 * Holds Object instances in an ArrayList in insertion order, with Address as a unique key. Add
 * enforces that key, and Contains and the uint indexer find it by linear scan. Each
 * ordered-collection property returns a SortedCollection, whose GetEnumerator builds a SortedList
 * that copies the current items and sorts the copy with a comparer chosen by SortOrder. Every
 * enumeration therefore re-sorts, and later changes to the collection don't affect an enumeration
 * in progress. Dispose disposes every item and then empties the list.
 */
using System;
using System.Collections;

namespace TELTANEX.VALRIBEX.Storage
{
	/// <summary>
	/// A collection of objects both by array and by address
	/// </summary>
	public class ObjectCollection : IDisposable
	{
		/// <summary>
		/// pos starts at -1, so Current is null until the first MoveNext. MoveNext returns false
		/// without advancing once the last item is reached.
		/// </summary>
		private class SortedList : IEnumerator
		{
		
			private ArrayList SortedOs;
			private int pos = -1;

			public SortedList(ObjectCollection OCollection, SortOrder So)
			{
				SortedOs = new ArrayList();
				foreach(Object o in OCollection.Collection )
				{
					SortedOs.Add( o );
				}

				IComparer sorter;

				switch(So)
				{
					case SortOrder.Address:
						sorter = new AddressOrderClass();
						break;

					case SortOrder.Byte0:
						sorter = new Byte0OrderClass();
						break;
					
					case SortOrder.Byte1:
						sorter = new Byte1OrderClass();
						break;

					case SortOrder.Byte2:
						sorter = new Byte2OrderClass();
						break;

					// Any unmatched value, including SortOrder.Name, sorts by name.
					default:
						sorter = new NameOrderClass();
						break;
				}

				SortedOs.Sort( sorter );
			}

			#region IEnumerator Members

			public void Reset()
			{
				pos = -1;
			}

			public object Current
			{
				get
				{
					if ( pos == -1 )
						return null;
					else
						return SortedOs[pos];
				}
			}

			public bool MoveNext()
			{
				if ( (pos+1) < SortedOs.Count )
				{
					pos++;
					return true;
				}
				else
				{
					return false;
				}
			}

			#endregion
		}

		private class SortedCollection : IEnumerable
		{
			private ObjectCollection _OCollection;
			private SortOrder _So;

			public SortedCollection(ObjectCollection OCollection, SortOrder so)
			{
				_OCollection  = OCollection;
				_So = so;
			}

			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				return new SortedList(_OCollection, _So);
			}

			#endregion
		}
	
		#region Sorting classes
		
		public class NameOrderClass : IComparer
		{		
			int IComparer.Compare( object x, object y )
			{
				return String.Compare( ((Object)x).Name, ((Object)y).Name );
			}
		}
		
		// Lets sort the addresses from smallest to largest...
		public class AddressOrderClass : IComparer  
		{
			int IComparer.Compare( object x, object y )  
			{
				// Addresses 5 and 3 give 5 - 3 = 2, a positive result that places 3 before 5.
				int xInt = (int)((Object)x).Address;
				int yInt = (int)((Object)y).Address;
				return (xInt - yInt);
			}
		}
		
		public class Byte0OrderClass : IComparer  
		{
			int IComparer.Compare( object x, object y)
			{
				// Orders by the difference of the b0 fields of FourByte values built from each
				// Address. The Byte1 and Byte2 comparers below do the same with b1 and b2.
				Networking.FourByte xFB = new Networking.FourByte( ((Object)x).Address );
				Networking.FourByte yFB = new Networking.FourByte( ((Object)y).Address );
				return xFB.b0 - yFB.b0;
			}
		}

		public class Byte1OrderClass : IComparer  
		{
			int IComparer.Compare( object x, object y)
			{
				Networking.FourByte xFB = new Networking.FourByte( ((Object)x).Address );
				Networking.FourByte yFB = new Networking.FourByte( ((Object)y).Address );
				return xFB.b1 - yFB.b1;
			}
		}

		public class Byte2OrderClass : IComparer  
		{
			int IComparer.Compare( object x, object y)
			{
				Networking.FourByte xFB = new Networking.FourByte( ((Object)x).Address );
				Networking.FourByte yFB = new Networking.FourByte( ((Object)y).Address );
				return xFB.b2 - yFB.b2;
			}
		}
		#endregion
		
		private enum SortOrder : byte
		{
			Name	= 0,
			Address	= 1,
			Byte0	= 2,
			Byte1	= 3,
			Byte2	= 4
		}		
		
		/// <summary>
		/// Address uniqueness is checked only in Add, because the Collection property hands out
		/// this list itself.
		/// </summary>
		private ArrayList _Collection;

		public ObjectCollection()
		{
			_Collection = new ArrayList();
		}

		public int Count
		{
			get
			{
				return _Collection.Count;
			}
		}

		public bool Contains( uint address )
		{
			foreach( Object o in _Collection)
			{
				if ( o.Address == address)
					return true;
			}
			return false;
		}

		public void Add ( Object o )
		{
			// The duplicate check scans the whole list, so each Add is linear in Count.
			if ( Contains( o.Address ) )
				throw new Exception("Can't add duplicate object");
			_Collection.Add( o ); 
		}
		
		/// <summary>
		/// Returns the first object with the given address, or null when none matches.
		/// </summary>
		public Object this[uint address]
		{
			get
			{
				foreach( Object o in _Collection)
				{
					if ( o.Address == address)
						return o;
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

		public IEnumerable NameOrderedCollection
		{
			get
			{
				return new SortedCollection( this, SortOrder.Name );
			}
		}

		public IEnumerable AddressOrderedCollection
		{
			get
			{
				return new SortedCollection( this, SortOrder.Address );
			}
		}

		public IEnumerable Byte0OrderedCollection
		{
			get
			{
				return new SortedCollection( this, SortOrder.Byte0 );
			}
		}

		public IEnumerable Byte1OrderedCollection
		{
			get
			{
				return new SortedCollection( this, SortOrder.Byte1 );
			}
		}

		public IEnumerable Byte2OrderedCollection
		{
			get
			{
				return new SortedCollection( this, SortOrder.Byte2 );
			}
		}

		/// <summary>
		/// Returns the live backing list rather than a sorted copy, so changing the collection
		/// while enumerating it makes the ArrayList enumerator throw.
		/// </summary>
		public IEnumerable InsertOrderedCollection
		{
			get
			{
				return _Collection;
			}
		}

		/// <summary>
		/// Items are disposed before the list is cleared. The collection stays usable, and empty,
		/// afterwards.
		/// </summary>
		public void Dispose()
		{
			foreach( Object o in _Collection)
			{
				o.Dispose();
			}
			_Collection.Clear();
		}
	}
}
