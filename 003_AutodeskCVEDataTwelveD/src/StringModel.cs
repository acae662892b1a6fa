/*
 * Groups the string elements of one model with the model's attributes and its span in the file.
 * After scanning, ValidateScannedData counts invalid, unsupported and unavailable elements and
 * sets Status, IsValid and ErrorCondition. Those counts size the arrays of list items handed to
 * the list view, so validation has to run before list items are requested. SelectedElementCount is
 * recomputed from the element flags on every access. Dispose disposes every element and releases
 * the lists, after which the model cannot be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Autodesk.CVE.Data.TwelveD
{
    [System.Diagnostics.DebuggerDisplay("Element.Count={Elements.Count}, IsValid={IsValid}, Status={Status}", Name = "{Name}")]
    public class StringModel : IDisposable
    {
        // *********************************************************************
        // Private Fields 
        // *********************************************************************
        private List<StringElement> _elements;
        private NamedAttributeContainer _attributeContainer;

        // *********************************************************************
        // Public Properties 
        // *********************************************************************
        public FormatToken DataStartToken { get; set; }
        public FormatToken DataEndToken { get; set; }
        /// <summary>
        /// Exposes the live list; elements added to it count only after the next
        /// ValidateScannedData call.
        /// </summary>
        public List<StringElement> Elements { get { return _elements; } }
        public NamedAttributeContainer AttributeContainer { get { return _attributeContainer; } set { _attributeContainer = value; } }
        public string Name { get; set; }
        public string TimeCreated { get; set; }
        public string TimeUpdated { get; set; }
        public bool IsValid { get; set; }
        public string ErrorCondition { get; private set; }
        /// <summary>
        /// The four counts are written only by ValidateScannedData; for a model with no elements
        /// that method returns before resetting them, so they keep earlier values.
        /// </summary>
        public int InvalidElementCount { get; private set; }
        public int UnsupportedElementCount { get; private set; }
        public int UnavailableElementCount { get; private set; }
        public int ValidSupportedElementCount { get; private set; }
        public StringModelStatus Status { get; private set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// Walks all elements on each call, so callers in a loop should read it once.
        /// </summary>
        public int SelectedElementCount { get { return _elements.Count(elm => elm.IsSelected); } }
        public ListViewItem ListItem { get; set; }

        public StringElement this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1; anything else raises the format exception
                // rather than the list's own exception.
                if (index >= _elements.Count || index < 0)
                    throw new TwelveDFormatException(Localizer.GetString("ExceptionElementDimensionOutOfBounds"), TwelveDFormatExceptionReason.Element);
                return _elements[index];
            }
        }

        // *********************************************************************
        // Constructors 
        // *********************************************************************
        public StringModel()
        {
            Initialize(string.Empty, null, null);
        }

        public StringModel(string name, FormatToken start, FormatToken end)
        {
            Initialize(name, start, end);
        }

        // *********************************************************************
        // Methods 
        // *********************************************************************
        public void Initialize(string name, FormatToken start, FormatToken end)
        {
            _attributeContainer = new NamedAttributeContainer();
            _elements = new List<StringElement>();
            Name = name;
            Status = StringModelStatus.Empty;
            DataStartToken = start;
            DataEndToken = end;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposes each element before clearing the list, then releases the container and list
            // item.
            if (disposing)
            {
                foreach (var element in _elements)
                    element.Dispose();
                _elements.Clear();
                _elements = null;
                _attributeContainer.Clear();
                _attributeContainer = null;
                ListItem = null;
            }
        }

        /// <summary>
        /// true gives only the valid, supported, available elements' items; false gives one item per element
        /// in list order.
        /// </summary>
        public ListViewItem[] GetElementListItems(bool validOnly)
        {
            if (!validOnly)
                return GetElementListItemsAll();
            return GetElementListItems();
        }

        private ListViewItem[] GetElementListItems()
        {
            // The array length comes from the count set by ValidateScannedData, and null is
            // returned when that count is below one.
            if (ValidSupportedElementCount < 1)
                return null;
            var listItemArr = new ListViewItem[ValidSupportedElementCount];
            int i = 0;
            foreach (var elm in _elements)
            {
                if (elm.IsValid && elm.IsSupported && !elm.IsUnavailable)
                {
                    // The entry is whatever ListItem the element holds, which may be null if none
                    // was assigned.
                    listItemArr[i] = elm.ListItem;
                    i++;
                }
            }
            return listItemArr;
        }

        private ListViewItem[] GetElementListItemsAll()
        {
            // Returns null rather than an empty array when the model has no elements.
            if (_elements.Count == 0)
                return null;
            var listItemArr = new ListViewItem[_elements.Count];
            for (int i = 0; i < _elements.Count; i++)
                listItemArr[i] = _elements[i].ListItem;
            return listItemArr;
        }

        public bool ValidateScannedData()
        {
            // An element can fall into several counts at once, for example invalid and also
            // unsupported.
            IsValid = true;
            if (_elements.Count == 0)
            {
                ErrorCondition = Localizer.GetString("ErrModelHasNoElements");
                Status = StringModelStatus.Empty;
                IsValid = false;
                return IsValid;
            }

            InvalidElementCount = 0;
            UnsupportedElementCount = 0;
            UnavailableElementCount = 0;
            ValidSupportedElementCount = 0;

            foreach (var elm in _elements)
            {
                if (!elm.IsValid)
                    InvalidElementCount++;
                if (!elm.IsSupported)
                    UnsupportedElementCount++;
                if (elm.IsUnavailable)
                    UnavailableElementCount++;
                if (elm.IsValid && elm.IsSupported && !elm.IsUnavailable)
                    ValidSupportedElementCount++;
            }
            // Only when no element is invalid, unsupported or unavailable is Status Ok;
            // ErrorCondition is not cleared on this path.
            if (InvalidElementCount == 0 && UnsupportedElementCount == 0 && UnavailableElementCount == 0)
            {
                Status = StringModelStatus.Ok;
                IsValid = true;
                return IsValid;
            }
            // This branch does not return, so when every element is also unsupported or
            // unavailable the later branch sets Status and ErrorCondition instead.
            if (InvalidElementCount == _elements.Count)
            {
                ErrorCondition = Localizer.GetString("ErrModelHasNoValidElements");
                Status = StringModelStatus.AllInvalid;
                IsValid = false;
            }
            if (UnsupportedElementCount == _elements.Count)
            {
                ErrorCondition = Localizer.GetString("ErrModelHasNoSupportedElements");
                Status = StringModelStatus.AllUnsupported;
                IsValid = false;
                return IsValid;
            }
            if (UnavailableElementCount == _elements.Count)
            {
                ErrorCondition = Localizer.GetString("ErrModelHasNoAvailalbeElements");
                Status = StringModelStatus.AllUnavailable;
                IsValid = false;
                return IsValid;
            }
            // Example: 4 elements with 1 invalid and none unsupported or unavailable leave 3 valid,
            // so Status is Mixed and IsValid stays true.
            if (ValidSupportedElementCount > 0)
            {
                Status = StringModelStatus.Mixed;
            }
            // Status changes only in the branches above; in any other case it keeps its previous
            // value.
            return IsValid;
        }
        
        /// <summary>
        /// Clears each element's attributes but leaves the elements and the model's own attributes
        /// in place.
        /// </summary>
        public void Cleanup()
        {
            foreach (var elm in _elements)
                elm.Cleanup();
        }

        /// <summary>
        /// Debug dump; the counts shown are those from the last ValidateScannedData call.
        /// </summary>
        public string AsString()
        {
            var sb = new StringBuilder();
            sb.Append("\n---------- MODEL DUMP ----------\n");
            sb.AppendFormat("Name : {0}\n", Name);
            sb.AppendFormat("Time Created/Updated : {0}/{1}\n", TimeCreated, TimeUpdated);
            if (DataStartToken != null)
                sb.AppendFormat("DataStartToken LCP : {0}, {1}, {2}\n", DataStartToken.Line, DataStartToken.Column, DataStartToken.Position);
            if (DataEndToken != null)
                sb.AppendFormat("DataEndToken   LCP : {0}, {1}, {2}\n", DataEndToken.Line, DataEndToken.Column, DataEndToken.Position);
            sb.AppendFormat("Status : {0}\n", Status);
            sb.AppendFormat("IsSelected : {0}\n", IsSelected);
            sb.AppendFormat("IsValid : {0}\n", IsValid);
            sb.AppendFormat("ErrorCondition : {0}\n\n", ErrorCondition);
            sb.AppendFormat("ElementCount : {0}\n", _elements.Count);
            sb.AppendFormat("SelectedElementCount : {0}\n", SelectedElementCount);
            sb.AppendFormat("InvalidElementCount : {0}\n", InvalidElementCount);
            sb.AppendFormat("UnsupportedElementCount : {0}\n", UnsupportedElementCount);
            sb.AppendFormat("UnavailableElementCount : {0}\n", UnavailableElementCount);
            sb.AppendFormat("ValidSupportedElementCount : {0}\n\n", ValidSupportedElementCount);
            if (!_attributeContainer.IsEmpty)
                sb.Append(_attributeContainer.AsString());
            return sb.ToString();
        }
    }
}
