/*
 * Decodes a byte of flags saying which form layouts are available, and pairs a form with its id,
 * those flags and its type.
 */
using System.Windows.Forms;

namespace TELTANEX.VALRIBEX.Storage
{
    public class FormsAvailable
    {
        public const byte TypeNormal = 1;//0x00000001
        public const byte TypeTablet = 2;//0x00000002
        public const byte TypeSimple = 4;//0x00000004
        public FormsAvailable(byte formsAvailable)
        {
            _FormTypes = formsAvailable;
        }

        public bool IsNormal
        {
            get
            {
                // Each property tests its own bit, so a value of 5 makes IsNormal and IsSimple
                // true and IsTablet false.
                return ((_FormTypes & TypeNormal) == TypeNormal);
            }
        }

        public bool IsTablet
        {
            get
            {
                return ((_FormTypes & TypeTablet) == TypeTablet);
            }
        }

        public bool IsSimple
        {
            get
            {
                return ((_FormTypes & TypeSimple) == TypeSimple);
            }
        }
        public override string ToString()
        {
            // Gives the raw byte in decimal, for example "5", not the flag names.
            return _FormTypes.ToString();
        }

        private byte _FormTypes;
    }

    public class FormProxy
    {
        public System.Windows.Forms.Form Form;
        public FormId FormId;
        public FormsAvailable FormsAvailable;
        public FormTypes FormType;
        /// <summary>
        /// Stores the four arguments as given, with no checks.
        /// </summary>
        public FormProxy(Form form, FormId formId, FormsAvailable formsAvailable, FormTypes formType)
        {
            this.Form = form;
            this.FormId = formId;
            this.FormsAvailable = formsAvailable;
            this.FormType = formType;
        }
    }
}
