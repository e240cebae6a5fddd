/*
 * Keeps arbitrary values under string names. Adding or setting an existing name overwrites its
 * value instead of throwing. The copy constructor copies each entry of another collection into a
 * new dictionary, so both refer to the same value objects.
 */
using System;
using System.Collections;

namespace TELTANEX.VALRIBEX.Storage
{
	/// <summary>
	/// Summary description for DeskTopCollection.
	/// </summary>
	public class DeskTopCollection : DictionaryBase
	{
		public DeskTopCollection()
		{
			Dictionary.Clear();
		}

		public DeskTopCollection(DeskTopCollection dc)
		{
			Dictionary.Clear();
			foreach( DictionaryEntry de in dc)
				Dictionary[(string)de.Key] = de.Value;
		}

		public bool Contains( string name )
		{
			return ( Dictionary.Contains( name ) );
		}

		public void Add( string name, object o )
		{
			Dictionary[name] = o;
		}
		public object this[string name]
		{
			get
			{
				return Dictionary[name];
			}
			set
			{
				Dictionary[name] = value;
			}
		}

		public ICollection Collection
		{
			get
			{
				return Dictionary.Values;
			}
		}
	}
}
