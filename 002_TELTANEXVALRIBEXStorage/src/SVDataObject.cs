/*
 * Wraps one StateVariable as drag-and-drop data that offers a single format, named
 * "StateVariable".
 */
using System;
using System.Windows.Forms;

namespace TELTANEX.VALRIBEX.Storage
{
    /// <summary>
    /// Data object that carries a StateVariable during drag and drop.
    /// </summary>
    public class SVDataObject : DataObject
    {
        private StateVariable sv;
        public SVDataObject(StateVariable sv)
        {
            this.sv = sv;
        }

        public override string[] GetFormats()
        {
            return new string[] { "StateVariable" };
        }

        public override bool GetDataPresent(string format)
        {
            // Only an exact, case-sensitive match on that name counts as present.
            return format == "StateVariable";
        }

        public override void SetData(object data)
        {
            // Replaces the carried variable, and any other object, null included, throws.
            if (data is StateVariable)
            {
                sv = (StateVariable)data;
            }
            else
            {
                throw new Exception("Data is an unknown data type.  Cannot convert to StateVariable representation. ");
            }
        }

        public override object GetData(string format)
        {
            if (format == "StateVariable")
            {
                return this.sv;
            }
            else
            {
                // Any other format returns null instead of throwing.
                return null;
            }
        }
    }
}
