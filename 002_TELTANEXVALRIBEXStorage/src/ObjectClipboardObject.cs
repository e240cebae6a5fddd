using System;
using System.Windows.Forms;
using System.IO;

namespace TELTANEX.VALRIBEX.Storage
{
	/// <summary>
	/// Summary description for ObjectClipboardObject.
	/// </summary>
	[Serializable]
	public class ObjectClipboardClass
	{
		// These should really be private with accessors but they aren't
		// for speed.  Don't access them outside this class.
		public MemoryStream stream;
		public uint id;
	}


	[Serializable]
	public class ObjectClipboardObject : DataObject
	{
		private ObjectClipboardClass obj = null;

		#region Data Support Interface
		
		public override string[] GetFormats()
		{
			String[] list = new String[1];
			list[0]= "ObjectClipboardObject";

			return list;
		}

		public override bool GetDataPresent(string format)
		{
			if ( format == "ObjectClipboardObject"  && ( obj != null ) )
				return true;
			else
				return false;
		}

		public override void SetData(string format, object data)
		{
			if ( format == "ObjectClipboardObject" && data is ObjectClipboardClass )
			{
				obj = (ObjectClipboardClass)data;
			}
		}

		public override object GetData(string format)
		{
			if ( format == "ObjectClipboardObject" )
				return (object)obj;
			else
				return null;
		}
		#endregion		
	}
}
