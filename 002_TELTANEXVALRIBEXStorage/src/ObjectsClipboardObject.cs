/*
 * Carries an ArrayList on the clipboard under the single format name "SystemNodeArrayList".
 * SetData stores only an ArrayList given under that name and ignores anything else. GetDataPresent
 * is true only once a list is stored, and GetData returns the stored list or null.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace TELTANEX.VALRIBEX.Storage
{
	/// <summary>
	/// Summary description for ObjectsClipboardObject.
	/// </summary>
	[Serializable]
	public class ObjectsClipboardObject : DataObject
	{
		private ArrayList objs = null;

		#region Data Support Interface
		
		public override string[] GetFormats()
		{
			String[] list = new String[1];
			list[0]= "SystemNodeArrayList";

			return list;
		}

		public override bool GetDataPresent(string format)
		{
			if ( format == "SystemNodeArrayList"  && ( objs != null ) )
				return true;
			else
				return false;
		}

		public override void SetData(string format, object data)
		{
			if ( format == "SystemNodeArrayList" && data is ArrayList )
			{
				objs = (ArrayList)data;
			}
		}

		public override object GetData(string format)
		{
			if ( format == "SystemNodeArrayList" )
				return (object)objs;
			else
				return null;
		}
		#endregion		
	
	}
}
