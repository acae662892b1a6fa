/*
 * Holds a flat list of named attributes plus a list of groups, each group owning its own
 * container, so containers nest into a tree. Clear empties every group's contents before dropping
 * the groups. AsString walks the tree depth-first and adds two spaces of indent per level.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Ignytion.Math;

namespace Autodesk.CVE.Data.TwelveD {
    /// <summary>
    /// Named attribute store
    /// </summary>
    public class NamedAttributeContainer {

        /// <summary>
        /// Store attributes
        /// </summary>
        private readonly List<NamedAttribute> _attributes = new ();

        /// <summary>
        /// Store groups
        /// </summary>
        private readonly List<NamedAttributeGroup> _groups = new ();


        /// <summary>
        /// Attributes
        /// </summary>
        public IList<NamedAttribute> Attributes => _attributes;

        /// <summary>
        /// Groups
        /// </summary>
        public IList<NamedAttributeGroup> Groups => _groups;

        /// <summary>
        /// True if container is empty
        /// </summary>
        public bool IsEmpty => (_attributes.Count == 0 && _groups.Count == 0);


        /// <summary>
        /// Clear container
        /// </summary>
        public void Clear () {
            _attributes.Clear ();
            // Each group's contents are emptied before the list is cleared, so any other reference
            // to these group objects also sees them empty.
            foreach (NamedAttributeGroup group in _groups) {
                group.Clear ();
            }
            _groups.Clear ();
        }

        /// <summary>
        /// String without indent
        /// </summary>
        /// <returns></returns>
        public string AsString () {
            return AsString (0);
        }

        /// <summary>
        /// String with indent
        /// </summary>
        /// <param name="pad"></param>
        /// <returns></returns>
        public string AsString (int pad) {
            // With pad 0 this gives "Attributes\n", then lines like "  Integer, 'n', 5\n", then "
            // Group 'g'\n" followed by that group's own "    Attributes" block.
            StringBuilder builder = new ();
            builder.AppendFormat ("{0}Attributes\n", "".PadLeft (pad));
            foreach (NamedAttribute attribute in _attributes) {
                // Only the four listed attribute types are printed; any other AttributeType value
                // matches no case and is skipped.
                switch (attribute.AttributeType) {
                    case NamedAttributeType.Text:
                        builder.AppendFormat ("{0}\n", ((NamedAttributeText)attribute).AsString (pad + 2));
                        break;
                    case NamedAttributeType.Real:
                        builder.AppendFormat ("{0}\n", ((NamedAttributeReal)attribute).AsString (pad + 2));
                        break;
                    case NamedAttributeType.Integer:
                        builder.AppendFormat ("{0}\n", ((NamedAttributeInteger)attribute).AsString (pad + 2));
                        break;
                    case NamedAttributeType.Uid:
                        builder.AppendFormat ("{0}\n", ((NamedAttributeUid)attribute).AsString (pad + 2));
                        break;
                }
            }
            foreach (NamedAttributeGroup group in _groups) {
                // No newline is added here, because the group's output already ends with the
                // newline from its container's header or last line.
                builder.Append (group.AsString (pad + 2));
            }
            return builder.ToString ();
        }

    }
}
