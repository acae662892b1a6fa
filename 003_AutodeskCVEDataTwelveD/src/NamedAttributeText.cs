using System.Diagnostics;
using System.Windows.Forms;

using Ignytion.Math;

namespace Autodesk.CVE.Data.TwelveD {
    /// <summary>
    /// Named string attribute
    /// </summary>
    [DebuggerDisplay("Value={Value}, AttributeType={AttributeType}", Name = "{Name}")]
    public class NamedAttributeText : NamedAttribute {

        /// <summary>
        /// Value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// AttributeType
        /// </summary>
        public override NamedAttributeType AttributeType => NamedAttributeType.Text;

        /// <summary>
        /// Constructor
        /// </summary>
        public NamedAttributeText (string name, string value) : base (name) {
            Value = value;
        }

        /// <summary>
        /// Make string
        /// </summary>
        /// <returns></returns>
        public string AsString () {
            return AsString (0);
        }

        /// <summary>
        /// Make indented string
        /// </summary>
        /// <returns></returns>
        public string AsString (int pad) {
            string s = "{0}{1}, '{2}', '{3}'";
            object[] values = [ "".PadLeft (pad), AttributeType, Name, Value ];
            return string.Format (s, values);
        }

    }
}
