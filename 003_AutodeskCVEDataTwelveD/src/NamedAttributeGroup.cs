using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using Ignytion.Math;

namespace Autodesk.CVE.Data.TwelveD {
    /// <summary>
    /// Named group of attributes
    /// </summary>
    [DebuggerDisplay("NamedAttributeContainer", Name = "{Name}")]
    public class NamedAttributeGroup {

        /// <summary>
        /// Attributes
        /// </summary>
        private NamedAttributeContainer _attributeContainer = new ();

        /// <summary>
        /// Name of this group
        /// </summary>
        public string Name { get; set; }


        /// <summary>
        /// AttributeContainer
        /// </summary>
        public NamedAttributeContainer AttributeContainer {
            get => _attributeContainer;
            set => _attributeContainer = value;
        }


        /// <summary>
        /// Clear attributes
        /// </summary>
        public void Clear () {
            _attributeContainer.Clear ();
        }

        /// <summary>
        /// String no indent
        /// </summary>
        /// <returns></returns>
        public string AsString () {
            return AsString (0);
        }

        /// <summary>
        /// String with indent
        /// </summary>
        /// <returns></returns>
        public string AsString (int pad) {
            StringBuilder builder = new ();
            builder.AppendFormat ("{0}Group '{1}'\n", "".PadLeft (pad), Name);
            builder.Append (_attributeContainer.AsString (pad + 2));
            return builder.ToString ();
        }

    }
}
