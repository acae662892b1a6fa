/*
 * Groups the elements of one named model, remembering where the model starts in a source file and
 * which list view row shows it. AddElement appends every element but indexes only the first
 * element seen for each non-empty name, and IsElementDuplicate consults that index. The two Has
 * properties rescan the element list on each call. Clear cascades into every element before
 * dropping the list, the name index, the name and the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.CVE.Data.TwelveDExport
{
    [Serializable]
    public class TwelveDModel : ITwelveDOption
    {
        public TwelveDFileOffset Offset { get => _offset; }
        public string Name { get; set; }
        public int ElementCount { get => _elements.Count; }
        public int ValidSupportedElementCount { get; private set; }
        public bool IsSelected { get; set; }
        public ListViewItem ListItem { get; set; }

        /// <summary>
        /// Linear scan on each call; an empty model answers false both here and in
        /// HasOtherThanHorizontalAlignments.
        /// </summary>
        public bool HasHorizontalAlignments
        {
            get
            {
                for (int i = 0; i < _elements.Count; i++)
                {
                    if (_elements[i].ElementType == TwelveDElementType.TwelveDSuperAlignmentStringHorizontal)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool HasOtherThanHorizontalAlignments
        {
            get
            {
                for (int i = 0; i < _elements.Count; i++)
                {
                    if (_elements[i].ElementType != TwelveDElementType.TwelveDSuperAlignmentStringHorizontal)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <exception cref="TwelveDException"></exception>
        public TwelveDElement this[int index]
        {
            get
            {
                // Valid indices run from 0 to ElementCount - 1; anything else raises
                // TwelveDException.
                if (index >= _elements.Count || index < 0)
                {
                    throw new TwelveDException(Localizer.GetString("ExceptionElementDimensionOutOfBounds"), TwelveDErrorReason.TwelveDModel, this);
                }
                return _elements[index];
            }
        }

        /// <summary>
        /// Maps a name to the first element added with it; later elements with the same name stay
        /// in _elements but never replace this entry.
        /// </summary>
        private readonly Hashtable _elementNameCache = new();
        private readonly List<TwelveDElement> _elements = new();
        private readonly TwelveDFileOffset _offset = new();

        /// <summary>
        /// Stores where the model begins in the source; the name-only constructor leaves the offset
        /// at its defaults.
        /// </summary>
        public TwelveDModel(string name, long lineNumber, long fileOffset)
        {
            Name = name;
            _offset.LineNumber = lineNumber;
            _offset.FileOffset = fileOffset;
        }

        public TwelveDModel(string name)
        {
            Name = name;
        }

        public int AddElement(TwelveDElement element)
        {
            string elementName = element.Name;
            // The ContainsKey guard is needed because Hashtable.Add throws on an existing key;
            // null or empty names are never indexed.
            if (!string.IsNullOrEmpty(elementName) && !_elementNameCache.ContainsKey(elementName))
            {
                _elementNameCache.Add(elementName, element);
            }
            _elements.Add(element);
            return _elements.Count;
        }

        public bool IsElementDuplicate(string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                return false;
            }

            // A name containing a space is never reported as a duplicate, even if it is in the
            // cache.
            if (elementName.IndexOf(' ') != -1)
            {
                return false;
            }

            if (_elementNameCache.ContainsKey(elementName))
            {
                return true;
            }
            return false;
        }

        public void Clear()
        {
            // Each element is cleared with true before the list is emptied, so records and list
            // items held by elements are released as well.
            for (int i = 0; i < _elements.Count; i++)
            {
                _elements[i].Clear(true);
            }
            _elements.Clear();
            _elementNameCache.Clear();
            Name = string.Empty;
            ListItem = null;
        }
    }
}
