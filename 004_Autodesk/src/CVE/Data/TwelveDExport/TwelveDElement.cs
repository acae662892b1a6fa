/*
 * Base type for elements written to an export file: it holds an option object, a selection flag, a
 * list-view item, comment lines and a breakline type. Overridable members supply defaults for
 * writing, record count, closure, boundary and coordinates. Derived element types replace these
 * defaults. Name and Offset both read through the stored option.
 */
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Autodesk.CVE.Data.TwelveDExport
{
    public abstract class TwelveDElement : IDisposable
    {
        /// <summary>
        /// Created once and never replaced, so Comments hands out this same list and Clear empties
        /// it in place.
        /// </summary>
        private readonly List<string> _comments = new List<string>();

        internal bool LocalIsSelected;

        internal OptionString LocalStringOption;

        public OptionString StringOption
        {
            get { return LocalStringOption; }
            set { LocalStringOption = value; }
        }

        public bool IsSelected
        {
            get { return LocalIsSelected; }
            set { LocalIsSelected = value; }
        }

        public ListViewItem ListItem { get; set; }

        public bool OutputUpperCase { get; set; }

        public virtual TwelveDElementType ElementType
        {
            get { return TwelveDElementType.Undefined; }
        }

        public virtual String Name
        {
            // Falls back to an empty string when no option has been assigned.
            get { return LocalStringOption == null ? string.Empty : LocalStringOption.Name; }
        }

        public virtual TwelveDFileOffset Offset
        {
            // Reads straight through the option, so StringOption must be set before this is read,
            // unlike Name.
            get { return LocalStringOption.Offset; }
        }

        public virtual Int32 RecordCount
        {
            get { return 0; }
        }

        public virtual bool IsClosed
        {
            get { return false; }
        }

        public virtual Boundary Boundary2D
        {
            get { return null; }
        }

        public List<string> Comments
        {
            get { return _comments; }
        }

        public BreaklineType Breakline { get; set; }

        protected TwelveDElement() { }
        protected TwelveDElement(OptionString option)
        {
            StringOption = option;
        }

        public void Dispose()
        {
            // Passes true to the overridable Dispose, then suppresses finalization for this
            // instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        /// <summary>
        /// Returns false because the base type writes nothing.
        /// </summary>
        public virtual bool Write(StreamWriter writer) { return false; }

        public virtual string GetOutputChunk()
        {
            return string.Empty;
        }

        public string GetFormattedComments()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < _comments.Count; ++i)
            {
                // Each comment becomes one line that starts with "// " and ends with CRLF, so "a"
                // and "b" give "// a\r\n// b\r\n"; an empty list gives an empty string.
                sb.AppendFormat("// {0}\r\n", _comments[i]);
            }

            return sb.ToString();
        }

        public virtual void Clear(bool clearListItems)
        {
            // The list-view item is dropped only on request, but the comments are always emptied.
            if (clearListItems)
            {
                ListItem = null;
            }

            _comments.Clear();
        }

        public virtual Vec3D GetCoordinate(Int32 index)
        {
            // The single-point defaults return the origin, while the array defaults below return
            // null.
            return new Vec3D(0.0, 0.0, 0.0);
        }

        public virtual Vec3D GetAbsCoordinate(Int32 index)
        {
            return new Vec3D(0.0, 0.0, 0.0);
        }

        public virtual Vec3D GetAbsCoordinate(Int32 index, double defaultZ)
        {
            return new Vec3D(0.0, 0.0, 0.0);
        }

        public virtual double[] GetCoordinateArray()
        {
            return null;
        }

        public virtual double[] GetCoordinateArray(double defaultZ)
        {
            return null;
        }

        public virtual double[] GetAbsCoordinateArray()
        {
            return null;
        }

        public virtual double[] GetAbsCoordinateArray(double defaultZ)
        {
            return null;
        }

        public virtual double[] GetAbsCoordinateAsArray(Int32 index, double defaultZ)
        {
            return null;
        }
    }
}
