/*
 * Abstract base for one string element inside a model of the exchange file. It holds the header
 * fields that ReadBaseToken fills from keyword tokens, the validity, support and availability
 * flags that StringModel counts, and a selection flag that only sticks on valid, supported
 * elements. Subclasses supply Read, CanBuild, the coordinate accessors and the shape properties.
 * The base versions report nothing: false, zero, null or the origin. Dispose clears and releases
 * the attribute container and drops the list item, so the element is not usable afterwards.
 */
using System;
using Ignytion.Math.Geometry2D;
using System.Windows.Forms;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveD
{
    public abstract class StringElement : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call, so a later Dispose(true) skips the clearing step.
        /// </summary>
        protected bool Disposed;
        /// <summary>
        /// Created fresh in Initialize, so each element owns its own container; Cleanup and
        /// AsString use it without a null check, so calling them after Dispose throws.
        /// </summary>
        private NamedAttributeContainer _attributeContainer;
        private bool _isSelected;

        /// <summary>
        /// The start and end tokens bound the element's text in the file; AsString prints their
        /// line, column and position, and ReadBaseToken passes the start token when it reads
        /// attributes.
        /// </summary>
        public FormatToken DataStartToken { get; set; }
        public FormatToken DataEndToken { get; set; }
        public StringModel ParentModel { get; set; }
        public NamedAttributeContainer AttributeContainer { get { return _attributeContainer; } set { _attributeContainer = value; } }
        public string Name { get; set; }
        public string ModelName { get; set; }
        public string ColorName { get; set; }
        public string StyleName { get; set; }
        public double NullValue { get; set; }
        public BreaklineType Breakline { get; set; }
        /// <summary>
        /// ReadChainage and ReadWeight tell a parsed 0 apart from a value that never appeared,
        /// because Chainage and Weight default to 0 either way.
        /// </summary>
        public bool ReadChainage { get; set; }
        public double Chainage { get; set; }
        public bool ReadWeight { get; set; }
        public double Weight { get; set; }
        public string TimeCreated { get; set; }
        public string TimeUpdated { get; set; }
        public string Id { get; set; }
        public string FunctionId { get; set; }
        /// <summary>
        /// IsValid reflects the scan stage and feeds the model's counts, while IsValidRead records
        /// the outcome of ReadSelected; Initialize starts both as true.
        /// </summary>
        public bool IsValid { get; set; }
        public bool IsValidRead { get; set; }
        public bool IsUnavailable { get; set; }
        public string ErrorCondition { get; set; }
        public string CannotBuildReason { get; set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            // The stored value is ANDed with IsValid and IsSupported at the time of the set, so
            // setting true on an element with IsValid true but IsSupported false stores false;
            // IsUnavailable is not part of the test, and the stored value is not recomputed if the
            // flags change later.
            set { _isSelected = IsValid && IsSupported && value; }
        }
        public ListViewItem ListItem { get; set; }
        /// <summary>
        /// Base defaults: Undefined type, not supported, open, zero records and no boundary;
        /// because IsSupported is false, a base element can never be selected.
        /// </summary>
        public virtual StringElementType ElementType
        {
            get { return StringElementType.Undefined; }
        }
        public virtual bool IsSupported
        {
            get { return false; }
        }
        public virtual bool IsClosed
        {
            get { return false; }
        }
        public virtual int RecordCount
        {
            get { return 0; }
        }
        public virtual Boundary Boundary2D
        {
            get { return null; }
        }

        protected StringElement() 
        {
            // Empty name, no tokens, a null value of 0 and no breakline.
            Initialize(string.Empty, null, null, 0.0, BreaklineType.None, string.Empty, string.Empty);
        }

        protected StringElement(string name, FormatToken start, FormatToken end, double nullValue, 
            BreaklineType breaklineType, string colorName, string styleName)
        {
            Initialize(name, start, end, nullValue, breaklineType, colorName, styleName);
        }

        /// <summary>
        /// Replaces any existing container without clearing the old one and marks the element
        /// valid; Chainage, Weight, Id and the other header fields are left as they were.
        /// </summary>
        protected void Initialize(string name, FormatToken start, FormatToken end, double nullValue, 
            BreaklineType breaklineType, string colorName, string styleName)
        {
            _attributeContainer = new NamedAttributeContainer();
            IsValidRead = true;
            IsValid = true;
            Name = name;
            DataStartToken = start;
            DataEndToken = end;
            NullValue = nullValue;
            Breakline = breaklineType;
            ColorName = colorName;
            StyleName = styleName;
        }

        protected virtual void Dispose(bool disposing)
        {
            // The guard makes a second call a no-op instead of dereferencing the already-null
            // container.
            if (!Disposed)
            {
                if (disposing)
                {
                    _attributeContainer.Clear();
                    _attributeContainer = null;
                    ListItem = null;
                }
            }
            Disposed = true;
        }

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The base read always fails, so ReadSelected marks such elements with IsValidRead false
        /// and does not count them.
        /// </summary>
        public virtual bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            return false;
        }

        /// <summary>
        /// Handles the header keywords shared by all element kinds, dispatching on the keyword
        /// text; keywords not listed fall through with nothing consumed.
        /// </summary>
        protected void ReadBaseToken(FormatToken token, FormatParser parser, string rawValue)
        {
            FormatToken numToke;
            FormatTokenizer tokenizer = parser.Tokenizer;
            switch (rawValue)
            {
                case "NAME":
                case "MODEL":
                case "TIME_CREATED":
                case "TIME_UPDATED":
                    // These values are skipped by advancing the tokenizer one token, so Name,
                    // ModelName and the time fields keep whatever was set elsewhere.
                    tokenizer.Next();
                    break;
                case "CHAINAGE":
                    numToke = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairChainage);
                    // When the parser returns no token, both the value and its read flag stay
                    // unchanged.
                    if (numToke != null)
                    {
                        Chainage = numToke.NumericalValue;
                        ReadChainage = true;
                    }
                    break;
                case "WEIGHT":
                    numToke = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairWeight);
                    if (numToke != null)
                    {
                        Weight = numToke.NumericalValue;
                        ReadWeight = true;
                    }
                    break;
                case "COLOUR":
                    // Colour, style, id and function id keep the token's raw text rather than a
                    // converted value.
                    numToke = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairColour);
                    if (numToke != null)
                        ColorName = numToke.RawValue;
                    break;
                case "STYLE":
                    numToke = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairStyle);
                    if (numToke != null)
                        StyleName = numToke.RawValue;
                    break;
                case "ID":
                    numToke = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairId);
                    if (numToke != null)
                        Id = numToke.RawValue;
                    break;
                case "FUNCTION_ID":
                    numToke = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairFunctionId);
                    if (numToke != null)
                        FunctionId = numToke.RawValue;
                    break;
                case "BREAKLINE":
                    // Assigned unconditionally, so the parser's result always replaces the
                    // breakline given to the constructor.
                    Breakline = parser.HandOffKeyValPairKeywordBreakline(token);
                    break;
                case "DRAWABLES":
                    // Drawable data is skipped as a block and nothing from it is stored.
                    parser.HandOffIgnoredBlock();
                    break;
                case "ATTRIBUTES":
                    NamedAttributeContainer container = parser.HandOffNamedAttributes(token, DataStartToken);
                    // A null or empty result keeps the current container, so attributes already
                    // held are not overwritten by an empty block.
                    if (container != null && !container.IsEmpty)
                        AttributeContainer = container;
                    break;
                
            }
        }

        /// <summary>
        /// Empties the attributes but keeps the container object, unlike Dispose, so the element
        /// stays usable.
        /// </summary>
        public virtual void Cleanup()
        {
            _attributeContainer.Clear();
        }

        /// <summary>
        /// The base accessors return the origin for single points and null for arrays; callers must
        /// handle the null arrays that element kinds without an override produce.
        /// </summary>
        public virtual Vec3D GetCoordinate(int index)
        {
            return new Vec3D(0, 0, 0);
        }

        public virtual Vec3D GetAbsCoordinate(int index)
        {
            return new Vec3D(0, 0, 0);
        }

        public virtual Vec3D GetAbsCoordinate(int index, double defaultZ)
        {
            return new Vec3D(0, 0, 0);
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

        public virtual double[] GetAbsCoordinateAsArray(int index, double defaultZ)
        {
            return null;
        }

        /// <summary>
        /// No base element can be built for any target; subclasses decide, and set
        /// CannotBuildReason for the caller.
        /// </summary>
        public virtual bool CanBuild(BuildTargetType target)
        {
            return false;
        }

        /// <summary>
        /// Debug dump of every field, followed by the attributes when there are any.
        /// </summary>
        public virtual string AsString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("\n---------- ELEMENT DUMP ----------\n");
            sb.AppendFormat("Name : {0}\n", Name);
            sb.AppendFormat("Type : {0}\n", ElementType);
            sb.AppendFormat("RecordCount : {0}\n", RecordCount);
            sb.AppendFormat("Time Created/Updated : {0}/{1}\n", TimeCreated, TimeUpdated);
            if (ParentModel != null)
                sb.AppendFormat("Parent Model Name : {0}\n", ParentModel.Name);
            if (DataStartToken != null)
                sb.AppendFormat("DataStartToken LCP : {0}, {1}, {2}\n", DataStartToken.Line, DataStartToken.Column, DataStartToken.Position);
            if (DataEndToken != null)
                sb.AppendFormat("DataEndToken   LCP : {0}, {1}, {2}\n", DataEndToken.Line, DataEndToken.Column, DataEndToken.Position);
            sb.AppendFormat("Model (kpv) : {0}\n", ModelName);
            sb.AppendFormat("Color : {0}\n", ColorName);
            sb.AppendFormat("Style : {0}\n", StyleName);
            sb.AppendFormat("Null : {0}\n", NullValue);
            sb.AppendFormat("Breakline : {0}\n", Breakline);
            sb.AppendFormat("Id : {0}\n", Id);
            sb.AppendFormat("FunctionId : {0}\n", FunctionId);
            sb.AppendFormat("Chainage : {0} (read:{1})\n", Chainage, ReadChainage);
            sb.AppendFormat("Weight : {0} (read:{1})\n", Weight, ReadWeight);
            sb.AppendFormat("IsClosed : {0}\n", IsClosed);
            sb.AppendFormat("IsSelected : {0}\n", IsSelected);
            sb.AppendFormat("IsSupported : {0}\n", IsSupported);
            sb.AppendFormat("IsUnavailable : {0}\n", IsUnavailable);
            sb.AppendFormat("IsValid : {0}\n", IsValid);
            sb.AppendFormat("IsValidRead : {0}\n", IsValidRead);
            sb.AppendFormat("ErrorCondition : {0}\n", ErrorCondition);
            sb.AppendFormat("CannotBuildReason : {0}\n\n", CannotBuildReason);
            if (!_attributeContainer.IsEmpty)
                sb.Append(_attributeContainer.AsString());
            return sb.ToString();
        }
    }
}
