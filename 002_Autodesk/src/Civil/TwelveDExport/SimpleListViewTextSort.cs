/*
 * Sorts the rows of a Windows Forms ListView by the text of one column. SimpleListViewSorter
 * remembers the current column and direction. Each Sort call either flips the direction or starts
 * a new column ascending. It then creates a comparer by reflection from the Type stored for that
 * column, passing the column and direction to its constructor, and installs it as the list's
 * sorter. All comparers share the base Compare, which reads the cell text, handles missing or
 * empty cells itself, and otherwise calls the virtual OnCompare, which subclasses override to
 * compare as dates, integers or doubles.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

using DateTime = System.DateTime;
using SerializableAttribute = System.SerializableAttribute;

namespace Autodesk.Civil.TwelveDExport
{
    [Serializable()]
    public class SimpleListViewTextSort : IComparer
    {
        //------------------------------
        // Constructors.
        //------------------------------

        public SimpleListViewTextSort(int column, bool ascending)
        {
            vColumn = column;
            vAscending = ascending;
        }

        //------------------------------
        // IComparer methods.
        //------------------------------

        public int Compare(object x, object y)
        {
            ListViewItem lhs = x as ListViewItem;
            ListViewItem rhs = y as ListViewItem;

            // Arguments that are not ListViewItems, null included, compare as equal, so such items
            // get no defined order.
            if ((lhs == null) || (rhs == null))
            {
                return 0;
            }

            ListViewItem.ListViewSubItemCollection lhssubitems = lhs.SubItems, 
                rhssubitems = rhs.SubItems;

            // An item with too few subitems counts as an empty cell; for example, column 3 on an
            // item with 2 subitems yields empty text.
            string lhsstring = (lhssubitems.Count > vColumn) ? lhssubitems[vColumn].Text : string.Empty;
            string rhsstring = (rhssubitems.Count > vColumn) ? rhssubitems[vColumn].Text : string.Empty;

            int compare = 0;

            // An empty cell bypasses OnCompare, so the parsing subclasses never receive empty
            // text; CompareTo puts an empty string before any non-empty one.
            if ((lhsstring.Length == 0) || (rhsstring.Length == 0))
            {
                compare = lhsstring.CompareTo(rhsstring);
            }
            else
            {
                compare = OnCompare(lhsstring, rhsstring);
            }

            // Descending order negates the ascending result, which also moves empty cells to the
            // end.
            if (!vAscending)
            {
                compare = -compare;
            }

            return compare;
        }

        //------------------------------
        // Virtual methods.
        //------------------------------

        protected virtual int OnCompare(string lhs, string rhs)
        {
            // Case-sensitive invariant-culture comparison, the default used for plain text
            // columns.
            return string.Compare(lhs, rhs, false, CultureInfo.InvariantCulture);
        }

        //------------------------------
        // Fields.
        //------------------------------

        readonly private int vColumn;
        readonly private bool vAscending;
    }

    [Serializable()]
    public class SimpleListViewTextCaseInsensitiveSort : SimpleListViewTextSort
    {
        public SimpleListViewTextCaseInsensitiveSort(int column, bool ascending)
            : base(column, ascending) { }

        protected override int OnCompare(string lhs, string rhs)
        {
            return string.Compare(lhs, rhs, true, CultureInfo.InvariantCulture);
        }
    }

    [Serializable()]
    public class SimpleListViewDateSort : SimpleListViewTextSort
    {
        public SimpleListViewDateSort(int column, bool ascending)
            : base(column, ascending) { }

        protected override int OnCompare(string lhs, string rhs)
        {
            // Text that is not a recognizable date makes Parse throw, and the exception escapes
            // Compare during the ListView sort.
            DateTime lhsvalue = DateTime.Parse(lhs, CultureInfo.InvariantCulture),
                rhsvalue = DateTime.Parse(rhs, CultureInfo.InvariantCulture);

            return lhsvalue.CompareTo(rhsvalue);
        }
    }

    [Serializable()]
    public class SimpleListViewIntegerSort : SimpleListViewTextSort
    {
        public SimpleListViewIntegerSort(int column, bool ascending)
            : base(column, ascending) { }

        protected override int OnCompare(string lhs, string rhs)
        {
            // Non-integer text such as "1.5", or values outside the Int32 range, make Parse throw.
            int lhsvalue = int.Parse(lhs, CultureInfo.InvariantCulture),
                rhsvalue = int.Parse(rhs, CultureInfo.InvariantCulture);

            return lhsvalue.CompareTo(rhsvalue);
        }
    }

    [Serializable()]
    public class SimpleListViewFloatSort : SimpleListViewTextSort
    {
        public SimpleListViewFloatSort(int column, bool ascending)
            : base(column, ascending) { }

        protected override int OnCompare(string lhs, string rhs)
        {
            double lhsvalue = double.Parse(lhs, CultureInfo.InvariantCulture),
                rhsvalue = double.Parse(rhs, CultureInfo.InvariantCulture);
            // The sign of the difference becomes -1, 0 or 1; if either value is NaN, both tests
            // are false and 0 is returned.
            double value = (lhsvalue - rhsvalue);

            if (value > 0.0)
            {
                return 1;
            }
            else if (value < 0.0)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    [Serializable()]
    public class SimpleListViewSorter
    {
        public SimpleListViewSorter(ListView list, Type[] comparers)
        {
            // A column of -1 matches no real column, so the first Sort on any column starts
            // ascending.
            vColumn = -1;
            vAscending = true;

            vList = list;
            vComparers = comparers;
        }

        public void Sort(int column)
        {
            // The column must index vComparers, which holds one comparer Type per column.
            if ((column < 0) || (column >= vComparers.Length))
            {
                throw new IndexOutOfRangeException();
            }

            // For example, Sort(2), Sort(2), Sort(0) gives column 2 ascending, then column 2
            // descending, then column 0 ascending.
            if (column != vColumn)
            {
                vColumn = column;
                vAscending = true;
            }
            else
            {
                vAscending = !vAscending;
            }

            // Each Type must derive from SimpleListViewTextSort and have a public (int, bool)
            // constructor, or CreateInstance or the cast throws.
            SimpleListViewTextSort comparer =
                (SimpleListViewTextSort)Activator.CreateInstance(vComparers[vColumn],
                    new object[] { vColumn, vAscending });

            // Assigning ListViewItemSorter makes the ListView re-sort its items at once with the
            // new comparer.
            vList.ListViewItemSorter = comparer;
        }

        private int vColumn;
        private bool vAscending;

        private readonly Type[] vComparers;

        /// <summary>
        /// The list reference is not serialized, so a deserialized sorter holds no list.
        /// </summary>
        [NonSerialized()]
        private readonly ListView vList;
    }
}
