/*
 * Parses and holds one super string element. Read walks the tokens between the element's start and
 * end tokens and sends each keyword to a block reader, which fills one of the private lists or
 * scalar properties; Read then returns CanBuild for the chosen target. Initialize creates the
 * lists, Cleanup empties them and Dispose nulls them, so every other member assumes Initialize has
 * run and Dispose has not. Point consumers go through GetAllPoints, which picks one coordinate
 * source. The visibility helpers then apply vertex and segment flags on top of those points to
 * produce visible points, visible indices and visible runs of segments.
 */
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD;

/// <summary>
/// 12d String with advanced features.
/// </summary>
public class StringSuper : StringElement
{
    #region Structs

    /// <summary>
    /// Represents a record of a 12d string, including its coordinate, radius, and bulge properties.
    /// This structure is used to define a point in a 12d string along with associated geometric properties.
    /// </summary>
    public struct Record
    {
        /// <summary>
        /// The (x,y,z) coordinate of the string record.
        /// </summary>
        public Vec3D Coordinate;

        /// <summary>
        /// The radius of the string record.
        /// </summary>
        public double Radius;

        /// <summary>
        /// The bulge of the string record.
        /// </summary>
        public bool Bulge;

        /// <summary>
        /// Constructor for the Record struct representing a point in a 12d string with its associated geometric properties.
        /// </summary>
        /// <param name="coordinate">The (x, y, z) coordinate of the string record.</param>
        /// <param name="radius">The radius associated with the string record.</param>
        /// <param name="bulge">The bulge associated with the string record.</param>
        public Record(Vec3D coordinate, double radius, bool bulge)
        {
            Coordinate = coordinate;
            Radius = radius;
            Bulge = bulge;
        }
    }

    /// <summary>
    /// Represents a custom property related to culvert construction, containing the width and height values
    /// along with flags indicating whether the respective values have been set.
    /// </summary>
    public struct CulvertProperty
    {
        /// <summary>
        /// ReadCulvertProperty sets ReadWidth and ReadHeight when WIDTH or HEIGHT appears in a
        /// PROPERTIES block. When a key is absent it stores false with a value of 0.0, so a zero
        /// Width or Height only means something when its flag is true.
        /// </summary>
        public bool ReadWidth;
        public bool ReadHeight;
        public double Width;
        public double Height;

        /// <summary>
        /// Constructor for the CulvertProperty struct, used to define a culvert property based on its width and height.
        /// </summary>
        /// <param name="width">The width of the culvert.</param>
        /// <param name="height">The height of the culvert.</param>
        /// <param name="readWidth">Indicates whether the width has been set.</param>
        /// <param name="readHeight">Indicates whether the height has been set.</param>
        public CulvertProperty(double width, double height, bool readWidth, bool readHeight)
        {
            Width = width;
            Height = height;
            ReadWidth = readWidth;
            ReadHeight = readHeight;
        }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Filled by ReadData with one entry per group of five numbers. GetAllPoints uses it only when
    /// both _data3D and _data2D are empty, but Boundary2D and AsString always read it.
    /// </summary>
    private List<Record>? _records;
    /// <summary>
    /// Filled by ReadData3D with one point per x y z triple. It is the first choice in
    /// GetAllPoints: when it has any points, _data2D and _records are ignored there.
    /// </summary>
    private List<Vec3D>? _data3D;
    /// <summary>
    /// Filled by ReadData2D with one point per x y pair. The z comes from the parser's
    /// DefaultZValue at read time. GetAllPoints uses it only when _data3D is empty.
    /// </summary>
    private List<Vec3D>? _data2D;
    /// <summary>
    /// One double per number token in RADIUS_DATA. Nothing here checks that its length matches the
    /// point count, and no point method reads it.
    /// </summary>
    private List<double>? _radiusData;
    /// <summary>
    /// One double per number token in DIAMETER_DATA. Like _radiusData, it is only stored, dumped by
    /// AsString and emptied by Cleanup and Dispose.
    /// </summary>
    private List<double>? _diameterData;
    /// <summary>
    /// Filled through ReadBooleanBlockData, which Read passes this list for the MAJOR_DATA keyword.
    /// A later MAJOR_DATA block replaces the earlier one.
    /// </summary>
    private List<bool>? _majorData;
    /// <summary>
    /// Raw token text from COLOUR_DATA, one entry per word, number or quoted string, kept in file
    /// order without conversion.
    /// </summary>
    private List<string>? _colorData;
    private List<string>? _pointData;
    private List<string>? _vertexTextData;
    private List<string>? _segmentTextData;
    /// <summary>
    /// When not empty, GetPointVisibilityFlags indexes this list by point position. CanBuild
    /// therefore rejects a string whose non-empty list has a different length from AllPoints.
    /// </summary>
    private List<bool>? _vertexVisibleData;
    /// <summary>
    /// When not empty, GetSegmentVisibilityFlags indexes this list by segment. Its expected length
    /// is the point count minus one, which CanBuild checks for both handled targets.
    /// </summary>
    private List<bool>? _segmentVisibleData;
    private List<bool>? _vertexTinableData;
    private List<bool>? _segmentTinableData;
    /// <summary>
    /// Collects straight, arc and spiral elements in the order their sub-blocks appear.
    /// ReadGeometryData does not clear it first, so a second GEOMETRY_DATA block appends to the
    /// first.
    /// </summary>
    private AlignmentGeoHorData? _geometryData;
    /// <summary>
    /// One entry per PROPERTIES sub-block that ends without error. Like _geometryData, it is not
    /// cleared when another CULVERT_DATA block is read.
    /// </summary>
    private List<CulvertProperty>? _culvertData;

    #endregion

    #region Properties

    /// <summary>
    /// Retrieves a list of all points associated with this string, combining 3D, 2D data, and individual records.
    /// The method ensures inclusion of all points created or derived from this string.
    /// </summary>
    /// <returns>A list of all points associated with the string as Vec3D objects.</returns>
    public IList<Vec3D> AllPoints => GetAllPoints();

    /// <summary>
    /// Retrieves a list of points that are visible for the string.
    /// It filters all available points based on their visibility flags.
    /// </summary>
    /// <returns>A list of vertices (points) that are visible for the string.</returns>
    public IList<Vec3D> VisiblePoints => GetVisiblePoints();

    /// <summary>
    /// Retrieves a list of indices representing visible points for the string.
    /// Points are determined to be visible based on their visibility flags.
    /// </summary>
    /// <returns>A list of integers representing the indices of the visible points.</returns>
    public IList<int> VisiblePointsByIndex => GetVisiblePointsByIndex();

    /// <summary>
    /// Retrieves a list of visible segments for the string.
    /// Each segment is represented as a list of vertices (points) that are visible.
    /// </summary>
    /// <returns>A list where each element is a list of vertices representing a visible segment of the string.</returns>
    public IList<IList<Vec3D>> VisibleSegments => GetVisibleSegments();

    /// <summary>
    /// Gets the collection of records associated with the 12d string, where each record contains
    /// geometric and radius data describing specific points within the string.
    /// </summary>
    /// <remarks>
    /// The "Data" property including this collection comes from the data section of the string format, specifically
    /// that contained within the "DATA" block.
    /// </remarks>
    public IList<Record> Records => _records!;

    /// <summary>
    /// Gets the list of 3D coordinate data associated with the 12d string.
    /// The coordinates represent the spatial points defining the geometry of the string.
    /// </summary>
    /// <remarks>
    /// The "Data3D" property including this collection comes from the data section of the string format, specifically
    /// that contained within the "DATA_3D" block.
    /// </remarks>
    public IList<Vec3D> Data3D => _data3D!;

    /// <summary>
    /// Gets the collection of 2D data points associated with the 12d string.
    /// The data points contain geometric information represented in a two-dimensional space.
    /// </summary>
    /// <remarks>
    /// The "Data2D" property including this collection comes from the data section of the string format, specifically
    /// that contained within the "DATA_2D" block.
    /// </remarks>
    public IList<Vec3D> Data2D => _data2D!;

    /// <summary>
    /// Gets the collection of radius data values associated with the 12d string.
    /// Each value represents the radius at a specific point along the string.
    /// </summary>
    /// <remarks>
    /// The "RadiusData" property including this collection comes from the data section of the string format, specifically
    /// that contained within the "RADIUS_DATA" block.
    /// </remarks>
    public IList<double> RadiusData => _radiusData!;

    /// <summary>
    /// Gets the collection of diameter data values associated with the 12d string.
    /// Each value represents the diameter at a specific point along the string.
    /// </summary>
    /// <remarks>
    /// The "DiameterData" property including this collection comes from the data section of the string format, specifically
    /// that contained within the "DIAMETER_DATA" block.
    /// </remarks>
    public IList<double> DiameterData => _diameterData!;

    /// <summary>
    /// Gets the collection of major data values that represent an arc's type for the 12d string.
    /// This can be used to analyze or interpret major arc segments within the string structure.
    /// </summary>
    /// <remarks>
    /// The "MajorData" property including this collection comes from the data section of the string format, specifically
    /// that contained within the "MAJOR_DATA" block.
    /// </remarks>
    public IList<bool> MajorData => _majorData!;

    /// <summary>
    /// Gets the collection of color data values that represent color names associated with the 12d string.
    /// </summary>
    /// <remarks>
    /// The "ColorData" property including this collection comes from the data section of the string format, specifically
    /// that contained within the "COLOUR_DATA" block.
    /// </remarks>
    public IList<string> ColorData => _colorData!;

    /// <summary>
    /// Returns the live backing list, not a copy. After Dispose, the null-forgiving operator lets
    /// this and the other list properties return null instead of a list.
    /// </summary>
    public IList<string> PointData => _pointData!;

    public IList<string> VertexTextData => _vertexTextData!;

    public IList<string> SegmentTextData => _segmentTextData!;

    /// <summary>
    /// This is the same list object GetPointVisibilityFlags and CanBuild read. Adding or removing
    /// entries through this property changes visibility results and can make the length check in
    /// CanBuild fail.
    /// </summary>
    public IList<bool> VertexVisibleData => _vertexVisibleData!;

    public IList<bool> SegmentVisibleData => _segmentVisibleData!;

    public IList<bool> VertexTinableData => _vertexTinableData!;

    public IList<bool> SegmentTinableData => _segmentTinableData!;

    /// <summary>
    /// Returns the shared geometry container. Its Geometry list grows each time a STRAIGHT, ARC or
    /// SPIRAL sub-block is read.
    /// </summary>
    public AlignmentGeoHorData GeometryData => _geometryData!;

    public IList<CulvertProperty> CulvertData => _culvertData!;

    /// <summary>
    /// Gets or sets the justification of the 2d string.
    /// </summary>
    public TextJustification Justification { get; set; }

    /// <summary>
    /// Read sets ReadClosed together with Closed only when the CLOSED hand-off returns a token.
    /// IsClosed reads Closed without consulting ReadClosed, so an absent key counts as not closed.
    /// </summary>
    public bool ReadClosed { get; set; }

    public bool Closed { get; set; }

    /// <summary>
    /// Each Read... flag in this group pairs with the value after it. The flag is set only when the
    /// matching key-value hand-off returned a token, so a false flag means the value still holds
    /// its default of zero.
    /// </summary>
    public bool ReadZ { get; set; }

    public double Z { get; set; }

    public bool ReadDiameterValue { get; set; }

    public double DiameterValue { get; set; }

    /// <summary>
    /// Filled by ReadIntervalData from the CHORD_ARC and DISTANCE keys inside an INTERVAL block. A
    /// repeated key overwrites the earlier value.
    /// </summary>
    public bool ReadIntervalChordArc { get; set; }

    public double IntervalChordArc { get; set; }

    public bool ReadIntervalDistance { get; set; }

    public double IntervalDistance { get; set; }

    /// <summary>
    /// Filled by ReadCulvertValue from a CULVERT_VALUE block. These single values are separate from
    /// the per-property entries that CULVERT_DATA adds to CulvertData.
    /// </summary>
    public bool ReadCulvertWidth { get; set; }

    public double CulvertWidth { get; set; }

    public bool ReadCulvertHeight { get; set; }

    public double CulvertHeight { get; set; }

    /// <summary>
    /// Holds the number parsed from VERTEX_VISIBLE_VALUE as a double. GetPointVisibilityFlags reads
    /// only the _vertexVisibleData list and does not use this value.
    /// </summary>
    public bool ReadVertexVisibleValue { get; set; }

    public double VertexVisibleValue { get; set; }

    public bool ReadSegmentVisibleValue { get; set; }

    public double SegmentVisibleValue { get; set; }

    public bool ReadVertexTinableValue { get; set; }

    public double VertexTinableValue { get; set; }

    public bool ReadSegmentTinableValue { get; set; }

    public double SegmentTinableValue { get; set; }

    /// <summary>
    /// Has no Read flag: null means no VERTEX_TEXT_VALUE was accepted. Otherwise it holds the raw
    /// text of the token the hand-off returned.
    /// </summary>
    public string? VertexTextValue { get; set; }

    public string? SegmentTextValue { get; set; }

    /// <summary>
    /// The four symbol properties are filled by ReadSymbolValueData from a SYMBOL_VALUE block. The
    /// two names have no Read flag and stay null when absent.
    /// </summary>
    public string? SymbolStyleName { get; set; }

    public string? SymbolColorName { get; set; }

    public bool ReadSymbolSize { get; set; }

    public double SymbolSize { get; set; }

    public bool ReadSymbolRotation { get; set; }

    public double SymbolRotation { get; set; }

    public bool ReadSymbolOffset { get; set; }

    public double SymbolOffset { get; set; }

    public bool ReadSymbolRaise { get; set; }

    public double SymbolRaise { get; set; }

    /// <inheritdoc />
    public override StringElementType ElementType => StringElementType.Super;

    /// <inheritdoc />
    /// <summary>
    /// Returns True because this string type is always supported.
    /// </summary>
    public override bool IsSupported => true;

    /// <inheritdoc />
    public override bool IsClosed
    {
        // VisibleSegments is recomputed on each access, rebuilding the point list and both flag
        // lists. Two or more separate visible runs mean the drawn line is broken, so the Closed
        // flag is ignored then.
        get
        {
            // With zero or one visible run, the result falls through to Closed. A string whose
            // segments are all hidden can therefore still report closed when CLOSED was read as
            // true.
            if (VisibleSegments.Count > 1)
            {
                //If there is more than 1 segment, we can't consider the string closed.
                return false;
            }
            return Closed;
        }
    }

    /// <inheritdoc />
    public override Boundary? Boundary2D
    {
        // Unlike GetAllPoints, which takes one source, the boundary takes in every coordinate from
        // records, 2D data and 3D data together. A string carrying both DATA and DATA_3D blocks is
        // therefore bounded by both point sets.
        get
        {
            // Null is returned only when all three coordinate lists are empty. A string holding
            // only radius, colour or other non-coordinate data also gets null.
            if (_records!.Count == 0 && _data2D!.Count == 0 && _data3D!.Count == 0)
            {
                return null;
            }

            //Create the boundary and then apply all the points from the string to it.
            //Then return the Boundary.
            var boundary = new Boundary();

            // Boundary.Apply receives the full Vec3D. The 2D points carry the parser's default z,
            // and only the boundary type decides what it keeps from z.
            foreach (var record in _records!)
            {
                boundary.Apply(record.Coordinate);
            }
            foreach (var point in _data2D!)
            {
                boundary.Apply(point);
            }
            foreach (var point in _data3D!)
            {
                boundary.Apply(point);
            }

            return boundary;
        }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Instantiates a <see cref="StringSuper"/> object.
    /// </summary>
    public StringSuper()
    {
        // Without Initialize every list field would stay null, and the null-forgiving accessors
        // and readers would hand out or dereference null.
        Initialize();
    }

    /// <summary>
    /// Instantiates a <see cref="StringSuper"/> object.
    /// </summary>
    /// <param name="name">String name for the 12d string.</param>
    /// <param name="start">First token in the data for the 12d string.</param>
    /// <param name="end">Last token in the data for the 12d string.</param>
    /// <param name="nullValue">Null z value for the 12d string.</param>
    /// <param name="breaklineType">Breakline type for the 12d string.</param>
    /// <param name="colorName">Color name for the 12d string.</param>
    /// <param name="styleName">Style name for the 12d string.</param>
    public StringSuper(string name, FormatToken start, FormatToken end, double nullValue, BreaklineType breaklineType, string colorName, string styleName)
        : base(name, start, end, nullValue, breaklineType, colorName, styleName)
    {
        // The base constructor runs first with the name, token span, null z value, breakline type,
        // colour and style. Initialize then creates the lists this subclass owns.
        Initialize();
    }

    #endregion

    #region Helper methods

    /// <summary>
    /// Creates a fresh empty collection for each list field and a new AlignmentGeoHorData, then
    /// resets Justification to Default. Cleanup empties these same objects instead of recreating
    /// them, so references handed out earlier stay valid after Cleanup.
    /// </summary>
    private void Initialize()
    {
        _records = [];
        _data3D = [];
        _data2D = [];
        _radiusData = [];
        _diameterData = [];
        _majorData = [];
        _colorData = [];
        _pointData = [];
        _vertexTextData = [];
        _segmentTextData = [];
        _vertexVisibleData = [];
        _segmentVisibleData = [];
        _vertexTinableData = [];
        _segmentTinableData = [];
        _geometryData = new();
        _culvertData = [];
        Justification = TextJustification.Default;
    }

    #endregion
    #region IDisposable Members

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        // A second call returns at once. This matters because the block below dereferences each
        // field with ! and then nulls it, so running it twice would dereference null.
        if (Disposed)
        {
            return;
        }

        // When disposing is false, the managed lists are left alone and only the base
        // implementation runs before Disposed is set.
        if (disposing)
        {
            // Each list is cleared before its field is nulled. A caller still holding the list
            // object from a property then sees it empty rather than holding stale points.
            _records!.Clear();
            _records = null;

            _data3D!.Clear();
            _data3D = null;

            _data2D!.Clear();
            _data2D = null;

            _radiusData!.Clear();
            _radiusData = null;

            _diameterData!.Clear();
            _diameterData = null;

            _majorData!.Clear();
            _majorData = null;

            _colorData!.Clear();
            _colorData = null;

            _pointData!.Clear();
            _pointData = null;

            _vertexTextData!.Clear();
            _vertexTextData = null;

            _segmentTextData!.Clear();
            _segmentTextData = null;

            _vertexVisibleData!.Clear();
            _vertexVisibleData = null;

            _segmentVisibleData!.Clear();
            _segmentVisibleData = null;

            _vertexTinableData!.Clear();
            _vertexTinableData = null;

            _segmentTinableData!.Clear();
            _segmentTinableData = null;

            // The geometry container is emptied through its own Cleanup method rather than Clear,
            // matching how the Cleanup override treats it.
            _geometryData!.Cleanup();
            _geometryData = null;

            _culvertData!.Clear();
            _culvertData = null;
        }

        //Call base class implementation for IDispose.
        base.Dispose(disposing);
        // The flag is set after base.Dispose, so the early return at the top of this method guards
        // every later call.
        Disposed = true;
    }

    #endregion

    #region StringElement Members

    /// <inheritdoc />
    public override void Cleanup()
    {
        // Empties every collection but keeps the objects, so the element can be read again. Scalar
        // properties such as Z, Closed, Justification and the Read flags are left unchanged by
        // this override.
        _records!.Clear();
        _data3D!.Clear();
        _data2D!.Clear();
        _radiusData!.Clear();
        _diameterData!.Clear();
        _majorData!.Clear();
        _colorData!.Clear();
        _pointData!.Clear();
        _vertexTextData!.Clear();
        _segmentTextData!.Clear();
        _vertexVisibleData!.Clear();
        _segmentVisibleData!.Clear();
        _vertexTinableData!.Clear();
        _segmentTinableData!.Clear();
        _geometryData!.Cleanup();
        _culvertData!.Clear();

        // The base Cleanup runs last, after this subclass has emptied its own data.
        base.Cleanup();
    }

    /// <inheritdoc />
    public override bool Read(FormatReader reader, BuildTargetType buildTarget)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;
        // Limits the tokenizer to the span between DataStartToken and DataEndToken. The loop can
        // only leave through goto Finished, so the matching Stop is reached on every path.
        tokenizer.Start(DataStartToken, DataEndToken);

        FormatToken? token;
        // nextToken receives the token returned by each key-value hand-off. A null result means
        // the value was not accepted, and the property and its flag are then left as they were.
        FormatToken? nextToken = null;

        for (; ; )
        {
            // The top level uses NextWithinDepth, while the block readers call Next inside their
            // own blocks, so only this loop sees tokens at the element's own depth.
            token = tokenizer.NextWithinDepth();

            switch (token.Kind)
            {
                case FormatTokenKind.EOF:
                    // EOF is the normal end of the string span here, not an error. It is stored
                    // only when the parser is keeping a token list.
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(token);
                    }
                    goto Finished;

                case FormatTokenKind.Word:
                    // The raw text is uppercased with the invariant culture, so keywords match in
                    // any letter case without depending on the current culture.
                    var tokenValue = token.RawValue.ToUpperInvariant();

                    switch (tokenValue)
                    {
                        // These keywords are common to all string elements, and ReadBaseToken
                        // consumes them and their values. Parsing continues whatever ReadBaseToken
                        // does with them.
                        case "NAME":
                        case "MODEL":
                        case "STYLE":
                        case "TIME_CREATED":
                        case "TIME_UPDATED":
                        case "CHAINAGE":
                        case "WEIGHT":
                        case "COLOUR":
                        case "ID":
                        case "FUNCTION_ID":
                        case "BREAKLINE":
                        case "DRAWABLES":
                        case "ATTRIBUTES":
                            //These are handled by the base element.
                            ReadBaseToken(token, parser, tokenValue);
                            continue;

                        // These blocks are passed to HandOffIgnoredBlock so the parse moves past
                        // them. Nothing from them is stored on this element.
                        case "SYMBOL_DATA":
                        case "EXTRUDE":
                        case "VERTEX_UID_DATA":
                        case "VERTEX_ATTRIBUTE_DATA":
                        case "SEGMENT_ANNOTATE_DATA":
                        case "VERTEX_ANNOTATE_VALUE":
                        case "SEGMENT_ATTRIBUTE_DATA":
                        case "SEGMENT_ANNOTATE_VALUE":
                        case "VERTEX_ANNOTATE_DATA":
                            //These data are not currently needed.
                            parser.HandOffIgnoredBlock();
                            continue;

                        case "JUSTIFY":
                            // JUSTIFY is converted straight to a TextJustification by the parser.
                            // The result is assigned whatever it is, with no read flag to show the
                            // key was present.
                            Justification = parser.HandOffKeyValPairKeywordJustify(token);
                            continue;

                        case "CLOSED":
                            // A null hand-off leaves Closed and ReadClosed as they were and
                            // parsing carries on. A malformed CLOSED value therefore does not stop
                            // the read.
                            if ((nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(token, FormatTokenKind.KeyValPairClosed)) is null)
                            {
                                continue;
                            }
                            Closed = nextToken.BooleanValue;
                            ReadClosed = true;
                            continue;

                        // The text keys keep the raw value of the returned token. Later
                        // occurrences overwrite earlier ones because each assignment replaces the
                        // property.
                        case "VERTEX_TEXT_VALUE":
                            if ((nextToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairVertexTextValue)) is null)
                            {
                                continue;
                            }
                            VertexTextValue = nextToken.RawValue;
                            continue;

                        case "SEGMENT_TEXT_VALUE":
                            if ((nextToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairSegmentTextValue)) is null)
                            {
                                continue;
                            }
                            SegmentTextValue = nextToken.RawValue;
                            continue;

                        // Number-valued keys follow one pattern: hand off, skip on null, otherwise
                        // copy NumericalValue and set the matching Read flag.
                        case "Z":
                            if ((nextToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairZ)) is null)
                            {
                                continue;
                            }
                            Z = nextToken.NumericalValue;
                            ReadZ = true;
                            continue;

                        case "DIAMETER_VALUE":
                            if ((nextToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairDiameterValue)) is null)
                            {
                                continue;
                            }
                            DiameterValue = nextToken.NumericalValue;
                            ReadDiameterValue = true;
                            continue;

                        case "SEGMENT_TINABLE_VALUE":
                            if ((nextToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairSegmentTinableValue)) is null)
                            {
                                continue;
                            }
                            SegmentTinableValue = nextToken.NumericalValue;
                            ReadSegmentTinableValue = true;
                            continue;

                        case "VERTEX_VISIBLE_VALUE":
                            if ((nextToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairVertexVisibleValue)) is null)
                            {
                                continue;
                            }
                            VertexVisibleValue = nextToken.NumericalValue;
                            ReadVertexVisibleValue = true;
                            continue;

                        case "SEGMENT_VISIBLE_VALUE":
                            if ((nextToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairSegmentVisibleValue)) is null)
                            {
                                continue;
                            }
                            SegmentVisibleValue = nextToken.NumericalValue;
                            ReadSegmentVisibleValue = true;
                            continue;

                        case "VERTEX_TINABLE_VALUE":
                            if ((nextToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairVertexTinableValue)) is null)
                            {
                                continue;
                            }
                            VertexTinableValue = nextToken.NumericalValue;
                            ReadVertexTinableValue = true;
                            continue;

                        case "INTERVAL":
                            // Each block reader returns false when the keyword is not followed by
                            // a block start or when the block hit a fatal token. The keyword token
                            // is then flagged and reading stops, but Read still returns CanBuild,
                            // so data read so far can still pass.
                            if (ReadIntervalData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "CULVERT_VALUE":
                            if (ReadCulvertValue(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        // DATA, DATA_3D and DATA_2D fill the three coordinate sources.
                        // GetAllPoints later uses only one of them, in the order 3D, 2D, then
                        // records.
                        case "DATA":
                            if (ReadData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "DATA_3D":
                            if (ReadData3D(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "DATA_2D":
                            if (ReadData2D(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "RADIUS_DATA":
                            if (ReadRadiusData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "DIAMETER_DATA":
                            if (ReadDiameterData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "MAJOR_DATA":
                            // The four boolean keywords share one reader and differ only in the
                            // list passed in. That list is the one the reader clears and fills.
                            if (ReadBooleanBlockData(reader, token, _majorData!))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "VERTEX_VISIBLE_DATA":
                            if (ReadBooleanBlockData(reader, token, _vertexVisibleData!))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "SEGMENT_VISIBLE_DATA":
                            if (ReadBooleanBlockData(reader, token, _segmentVisibleData!))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "VERTEX_TINABLE_DATA":
                            if (ReadBooleanBlockData(reader, token, _vertexTinableData!))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "SEGMENT_TINABLE_DATA":
                            if (ReadBooleanBlockData(reader, token, _segmentTinableData!))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "COLOUR_DATA":
                            if (ReadColorData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "POINT_DATA":
                            if (ReadPointData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "VERTEX_TEXT_DATA":
                            if (ReadVertexTextData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "SEGMENT_TEXT_DATA":
                            if (ReadSegmentTextData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "GEOMETRY_DATA":
                            if (ReadGeometryData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "CULVERT_DATA":
                            if (ReadCulvertData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "SYMBOL_VALUE":
                            if (ReadSymbolValueData(reader, token))
                            {
                                continue;
                            }
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        // An unknown word is flagged and stored as a bad token but is not fatal,
                        // unlike a failing block reader. The loop moves on to the next token.
                        default:
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(token);
                            continue;
                    }

                // Any non-word token at the top level, such as a stray number, is likewise
                // recorded as bad and skipped without ending the read.
                default:
                    token.IsUnexpected = true;
                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token);
                    continue;
            }
        }

    // The result comes from CanBuild rather than from parse success. A string whose parse stopped
    // early can still report true if the points already read satisfy the target's checks.
    Finished:
        tokenizer.Stop();
        return CanBuild(buildTarget);
    }

    /// <summary>
    /// Reads an INTERVAL block of CHORD_ARC and DISTANCE key-values into IntervalChordArc and
    /// IntervalDistance. Like every block reader here, it only peeks first and returns false
    /// without consuming anything when no block start follows the keyword.
    /// </summary>
    private bool ReadIntervalData(FormatReader reader, FormatToken dataToken)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        // The keyword token is retagged with a block-specific SpecificKind and its RawValue
        // dropped, so a kept token list marks it as the start of this block rather than as a plain
        // word.
        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordIntervalDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        // The keyword and block-start tokens are stored in that order, so the kept token list
        // mirrors the source order.
        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        FormatToken? keyValPairToken = null;
        // haveError becomes true only on EOF or on a token that is neither a word nor a block
        // marker. Unknown words are logged but leave the block successful.
        bool haveError = false;
        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                // Reaching EOF inside a block means the closing token was never found. Both the
                // token and the element's ErrorCondition receive the message, and the block fails.
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                // A nested block start is passed to tokenizer.NextDataBlockEnd without recording
                // anything for it, and the loop continues with the following token.
                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                    var tokenValue = nextToken.RawValue.ToUpperInvariant();

                    switch (tokenValue)
                    {
                        case "CHORD_ARC":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairChordArc)) is null)
                            {
                                continue;
                            }
                            IntervalChordArc = keyValPairToken.NumericalValue;
                            ReadIntervalChordArc = true;
                            continue;

                        case "DISTANCE":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairDistance)) is null)
                            {
                                continue;
                            }
                            IntervalDistance = keyValPairToken.NumericalValue;
                            ReadIntervalDistance = true;
                            continue;

                        default:
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(nextToken);
                            continue;
                    }

                // Numbers, quoted strings and other kinds are fatal inside this block, because it
                // only expects named keys.
                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    // The return value reports only whether a fatal token was met. Values assigned before the
    // error stay on the element.
    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads a CULVERT_VALUE block whose WIDTH and HEIGHT keys set CulvertWidth and CulvertHeight
    /// and their flags. It follows the same peek, retag, store and loop pattern as
    /// ReadIntervalData.
    /// </summary>
    private bool ReadCulvertValue(FormatReader reader, FormatToken dataToken)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordCulvertValueDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        FormatToken? keyValPairToken = null;
        bool haveError = false;
        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                    var tokenValue = nextToken.RawValue.ToUpperInvariant();

                    switch (tokenValue)
                    {
                        case "WIDTH":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairChordArc)) is null)
                            {
                                continue;
                            }
                            CulvertWidth = keyValPairToken.NumericalValue;
                            ReadCulvertWidth = true;
                            continue;

                        case "HEIGHT":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairDistance)) is null)
                            {
                                continue;
                            }
                            CulvertHeight = keyValPairToken.NumericalValue;
                            ReadCulvertHeight = true;
                            continue;

                        default:
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(nextToken);
                            continue;
                    }

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads a SYMBOL_VALUE block. STYLE and COLOUR are taken as strings into SymbolStyleName and
    /// SymbolColorName. SIZE, ROTATION, OFFSET and RAISE are numbers with matching Read flags.
    /// </summary>
    private bool ReadSymbolValueData(FormatReader reader, FormatToken dataToken)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordSymbolValueDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        FormatToken? keyValPairToken = null;
        bool haveError = false;
        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                    var tokenValue = nextToken.RawValue.ToUpperInvariant();

                    switch (tokenValue)
                    {
                        // The STYLE and COLOUR keys inside this block set the symbol's own names.
                        // The element's STYLE and COLOUR keywords are handled by ReadBaseToken at
                        // the top level of Read.
                        case "STYLE":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordStringConvertible(nextToken, FormatTokenKind.KeyValPairDesignRules)) is null)
                            {
                                continue;
                            }
                            SymbolStyleName = keyValPairToken.RawValue;
                            continue;

                        case "COLOUR":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordStringConvertible(nextToken, FormatTokenKind.KeyValPairDesignRules)) is null)
                            {
                                continue;
                            }
                            SymbolColorName = keyValPairToken.RawValue;
                            continue;

                        case "SIZE":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairChordArc)) is null)
                            {
                                continue;
                            }
                            SymbolSize = keyValPairToken.NumericalValue;
                            ReadSymbolSize = true;
                            continue;

                        case "ROTATION":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairChordArc)) is null)
                            {
                                continue;
                            }
                            SymbolRotation = keyValPairToken.NumericalValue;
                            ReadSymbolRotation = true;
                            continue;

                        case "OFFSET":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairChordArc)) is null)
                            {
                                continue;
                            }
                            SymbolOffset = keyValPairToken.NumericalValue;
                            ReadSymbolOffset = true;
                            continue;

                        case "RAISE":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairChordArc)) is null)
                            {
                                continue;
                            }
                            SymbolRaise = keyValPairToken.NumericalValue;
                            ReadSymbolRaise = true;
                            continue;

                        default:
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(nextToken);
                            continue;
                    }

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads DATA as a flat run of numbers grouped in fives: x, y, z, radius and a bulge flag. For
    /// example, the numbers 10 20 5 0 1 add one record at (10, 20, 5) with radius 0, and Bulge
    /// comes from ConvertToBooleanValue on the fifth token.
    /// </summary>
    private bool ReadData(FormatReader reader, FormatToken dataToken)
    {
        // A second DATA block replaces the first. The clearing happens before the block-start
        // check, so even a DATA keyword without a following block empties the earlier records.
        if (_records!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            _records!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        // These locals carry a partly read group across loop passes. Only stage 4 adds a record,
        // so a trailing group of one to four numbers at the block end is dropped.
        bool haveError = false;
        double x = 0.0;
        double y = 0.0;
        double z = 0.0;
        double radius = 0.0;
        // stage is the position inside the current five-number group, 0 through 4. It returns to 0
        // after each record, so the groups tile the whole block.
        int stage = 0;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Number:
                    // A Number token whose text cannot be converted ends the block as an error.
                    // Records added before it stay in _records.
                    if (!nextToken.ConvertToNumericalValue())
                    {
                        haveError = true;
                        ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.HandleUnexpectedToken(nextToken);
                        goto Finished;
                    }
                    switch (stage)
                    {
                        case 0:
                            x = nextToken.NumericalValue;
                            stage++;
                            break;

                        case 1:
                            y = nextToken.NumericalValue;
                            stage++;
                            break;

                        case 2:
                            z = nextToken.NumericalValue;
                            stage++;
                            break;

                        case 3:
                            radius = nextToken.NumericalValue;
                            stage++;
                            break;

                        // At the fifth position the number is read as a boolean instead of a
                        // double. A token that fails that conversion ends the block and discards
                        // the partly built record.
                        case 4:
                            if (!nextToken.ConvertToBooleanValue())
                            {
                                haveError = true;
                                parser.HandleUnexpectedToken(nextToken, Localizer.GetString("TokErrBooleanConversionFailure"));
                                ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(nextToken);
                                goto Finished;
                            }
                            _records!.Add(new(new Vec3D(x, y, z), radius, nextToken.BooleanValue));
                            stage = 0;
                            break;
                    }
                    // Each converted value is retagged as a plain Value and kept after the group
                    // bookkeeping. A kept token list therefore shows the numbers in source order
                    // under the DATA block marker.
                    if (parser.IsStoringTokens)
                    {
                        nextToken.SpecificKind = FormatTokenKind.Value;
                        parser.Tokens.Add(nextToken);
                    }
                    break;

                // Words and quoted strings are fatal inside DATA, since every entry must be
                // numeric.
                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads DATA_3D as x y z triples. For example, the numbers 1 2 3 4 5 6 7 give points (1,2,3)
    /// and (4,5,6), and the lone 7 is dropped because no third value completes it.
    /// </summary>
    private bool ReadData3D(FormatReader reader, FormatToken dataToken)
    {
        // A repeated DATA_3D block replaces the previous points, and this clear also runs when the
        // block start is missing.
        if (_data3D!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            _data3D!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.Keyword3DDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;
        double x = 0.0;
        double y = 0.0;
        int stage = 0;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Number:
                    if (!nextToken.ConvertToNumericalValue())
                    {
                        haveError = true;
                        ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.HandleUnexpectedToken(nextToken);
                        goto Finished;
                    }
                    switch (stage)
                    {
                        case 0:
                            x = nextToken.NumericalValue;
                            stage++;
                            break;

                        case 1:
                            y = nextToken.NumericalValue;
                            stage++;
                            break;

                        case 2:
                            // The third number completes the point directly, so no z local is
                            // needed. stage then returns to 0 for the next triple.
                            _data3D!.Add(new Vec3D(x, y, nextToken.NumericalValue));
                            stage = 0;
                            break;
                    }
                    if (parser.IsStoringTokens)
                    {
                        nextToken.SpecificKind = FormatTokenKind.Value;
                        parser.Tokens.Add(nextToken);
                    }
                    break;

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads DATA_2D as x y pairs. For example, 3 4 8 9 gives (3, 4, DefaultZValue) and (8, 9,
    /// DefaultZValue).
    /// </summary>
    private bool ReadData2D(FormatReader reader, FormatToken dataToken)
    {
        if (_data2D!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            _data2D!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.Keyword2DDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;
        double x = 0.0;
        int stage = 0;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Number:
                    if (!nextToken.ConvertToNumericalValue())
                    {
                        haveError = true;
                        ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.HandleUnexpectedToken(nextToken);
                        goto Finished;
                    }
                    switch (stage)
                    {
                        case 0:
                            x = nextToken.NumericalValue;
                            stage++;
                            break;

                        case 1:
                            // Z comes from the parser's DefaultZValue at read time.
                            // GetCoordinateArray(defaultZ) replaces a point's z only when it
                            // equals NullValue.
                            _data2D!.Add(new Vec3D(x, nextToken.NumericalValue, parser.DefaultZValue));
                            stage = 0;
                            break;
                    }
                    if (parser.IsStoringTokens)
                    {
                        nextToken.SpecificKind = FormatTokenKind.Value;
                        parser.Tokens.Add(nextToken);
                    }
                    break;

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads RADIUS_DATA as one double per number token, with no grouping, so the list length is
    /// simply the count of numbers in the block.
    /// </summary>
    private bool ReadRadiusData(FormatReader reader, FormatToken dataToken)
    {
        if (_radiusData!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            _radiusData!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordRadiusDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Number:
                    if (!nextToken.ConvertToNumericalValue())
                    {
                        parser.HandleUnexpectedToken(nextToken, Localizer.GetString("TokErrNumberConversionFailure"));
                        haveError = true;
                        goto Finished;
                    }
                    // Values are appended in file order. Nothing ties entry i to point i; any such
                    // pairing is left to the consumer.
                    _radiusData!.Add(nextToken.NumericalValue);
                    break;

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads DIAMETER_DATA in the same way as ReadRadiusData: one double per number token in file
    /// order, replacing any earlier block.
    /// </summary>
    private bool ReadDiameterData(FormatReader reader, FormatToken dataToken)
    {
        if (_diameterData!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            _diameterData!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordDiameterDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Number:
                    if (!nextToken.ConvertToNumericalValue())
                    {
                        haveError = true;
                        parser.HandleUnexpectedToken(nextToken, Localizer.GetString("TokErrNumberConversionFailure"));
                        goto Finished;
                    }
                    _diameterData!.Add(nextToken.NumericalValue);
                    break;

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Shared by the MAJOR, vertex and segment visible, and vertex and segment tinable keywords.
    /// The collection argument is the list Read chose, so the clearing and appending act on that
    /// field. Each value is judged by its first character after uppercasing: 0 or F gives false, 1
    /// or T gives true. For example, "true" becomes true and "0" becomes false.
    /// </summary>
    private bool ReadBooleanBlockData(FormatReader reader, FormatToken dataToken, IList<bool> collection)
    {
        if (collection!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            collection!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordMajorDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                case FormatTokenKind.Number:
                case FormatTokenKind.QuotedString:
                    if (!nextToken.IsKindStringConvertible)
                    {
                        parser.HandleUnexpectedToken(nextToken, Localizer.GetString("TokErrNotStringConvertible"));
                        goto Finished;
                    }
                    // Only the first character is inspected, so "False", "f" and "0" all set
                    // false, while "TRUE", "t" and "1" set true.
                    switch (nextToken.RawValue.ToUpperInvariant().FirstOrDefault())
                    {
                        case '0':
                        case 'F':
                            nextToken.BooleanValue = false;
                            break;

                        case '1':
                        case 'T':
                            nextToken.BooleanValue = true;
                            break;
                    }
                    // One flag is appended per value token. For the visibility lists this means
                    // the block must list exactly one entry per point or per segment to pass
                    // CanBuild.
                    collection.Add(nextToken.BooleanValue);
                    break;

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads COLOUR_DATA as raw text. Each word, number or quoted string adds one entry in file
    /// order, and a repeated block replaces the earlier list.
    /// </summary>
    private bool ReadColorData(FormatReader reader, FormatToken dataToken)
    {
        if (_colorData!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            _colorData!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordColorDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                case FormatTokenKind.Number:
                case FormatTokenKind.QuotedString:
                    if (!nextToken.IsKindStringConvertible)
                    {
                        parser.HandleUnexpectedToken(nextToken, Localizer.GetString("TokErrNotStringConvertible"));
                        goto Finished;
                    }
                    // The raw text is kept as is. Numbers are not converted, so a numeric colour
                    // is stored in its source spelling.
                    _colorData!.Add(nextToken.RawValue);
                    break;

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads POINT_DATA into _pointData as raw text, one entry per word, number or quoted string.
    /// It uses the same replace-on-repeat rule as the other list blocks.
    /// </summary>
    private bool ReadPointData(FormatReader reader, FormatToken dataToken)
    {
        if (_pointData!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            _pointData!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordPointDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                case FormatTokenKind.Number:
                case FormatTokenKind.QuotedString:
                    if (!nextToken.IsKindStringConvertible)
                    {
                        parser.HandleUnexpectedToken(nextToken, Localizer.GetString("TokErrNotStringConvertible"));
                        goto Finished;
                    }
                    _pointData!.Add(nextToken.RawValue);
                    break;

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads VERTEX_TEXT_DATA into _vertexTextData, one raw text entry per value token. A second
    /// block replaces the first.
    /// </summary>
    private bool ReadVertexTextData(FormatReader reader, FormatToken dataToken)
    {
        if (_vertexTextData!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            _vertexTextData!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordPointDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                case FormatTokenKind.Number:
                case FormatTokenKind.QuotedString:
                    if (!nextToken.IsKindStringConvertible)
                    {
                        parser.HandleUnexpectedToken(nextToken, Localizer.GetString("TokErrNotStringConvertible"));
                        goto Finished;
                    }
                    _vertexTextData!.Add(nextToken.RawValue);
                    break;

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads SEGMENT_TEXT_DATA into _segmentTextData, one raw text entry per value token. A second
    /// block replaces the first.
    /// </summary>
    private bool ReadSegmentTextData(FormatReader reader, FormatToken dataToken)
    {
        if (_segmentTextData!.Count != 0)
        {
            //Data can occur only once per 12d string or points block element.
            _segmentTextData!.Clear();
        }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordPointDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                case FormatTokenKind.Number:
                case FormatTokenKind.QuotedString:
                    if (!nextToken.IsKindStringConvertible)
                    {
                        parser.HandleUnexpectedToken(nextToken, Localizer.GetString("TokErrNotStringConvertible"));
                        goto Finished;
                    }
                    _segmentTextData!.Add(nextToken.RawValue);
                    break;

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads a container block whose words name STRAIGHT, ARC or SPIRAL sub-blocks. Each sub-block
    /// goes to its own reader, which appends one element to _geometryData.Geometry, so the list
    /// keeps the sub-blocks in file order.
    /// </summary>
    private bool ReadGeometryData(FormatReader reader, FormatToken dataToken)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                    var tokenValue = nextToken.RawValue.ToUpperInvariant();

                    switch (tokenValue)
                    {
                        case "STRAIGHT":
                            // A sub-reader returning false fails the whole container. Geometry
                            // elements appended before that point remain in the list.
                            if (ReadGeometryDataStraight(reader, nextToken))
                            {
                                continue;
                            }
                            haveError = true;
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "ARC":
                            if (ReadGeometryDataArc(reader, nextToken))
                            {
                                continue;
                            }
                            haveError = true;
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        case "SPIRAL":
                            if (ReadGeometryDataSpiral(reader, nextToken))
                            {
                                continue;
                            }
                            haveError = true;
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        // An unknown word inside the container is logged and skipped, and the
                        // following sub-blocks are still read.
                        default:
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(nextToken);
                            continue;
                    }

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// A STRAIGHT sub-block accepts no keys. An empty block is the normal case, and any token other
    /// than the closing token or a nested block start ends it with an error.
    /// </summary>
    private bool ReadGeometryDataStraight(FormatReader reader, FormatToken dataToken)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataStraightBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;
                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    // The straight is appended after the loop whether or not an error occurred. It is not appended
    // when the block start was missing, because that path returns before the loop.
    Finished:
        _geometryData!.Geometry.Add(new AlignmentGeoHorStraight());

        return !haveError;
    }

    private bool ReadGeometryDataArc(FormatReader reader, FormatToken dataToken)
    {
        // The arc is created before the peek, but it is only added at Finished. A missing block
        // start returns false and discards it.
        var arc = new AlignmentGeoHorArc();
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataArcBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        FormatToken? keyValPairToken = null;
        bool haveError = false;
        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                    var tokenValue = nextToken.RawValue.ToUpperInvariant();

                    switch (tokenValue)
                    {
                        case "RADIUS":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairRadius)) is null)
                            {
                                continue;
                            }
                            arc.Radius = keyValPairToken.NumericalValue;
                            arc.ReadRadius = true;
                            continue;

                        case "MAJOR":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairMajor)) is null)
                            {
                                continue;
                            }
                            // MAJOR is read as a number and truncated by the cast, so 1.9 becomes
                            // 1 and -0.5 becomes 0.
                            arc.Major = (int)keyValPairToken.NumericalValue;
                            arc.ReadMajor = true;
                            continue;

                        default:
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(nextToken);
                            continue;
                    }

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    // The arc is appended even when the block ended with an error, holding whatever RADIUS and
    // MAJOR values were read; its Read flags show which ones were.
    Finished:
        _geometryData!.Geometry.Add(arc);

        return !haveError;
    }

    /// <summary>
    /// Reads a SPIRAL sub-block into one AlignmentGeoHorSpiral. Numeric keys L1, L2, R1, R2, A1, A2
    /// and LEADING set paired fields and Read flags, and TYPE sets the spiral type.
    /// </summary>
    private bool ReadGeometryDataSpiral(FormatReader reader, FormatToken dataToken)
    {
        var spiral = new AlignmentGeoHorSpiral();
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataSpiralBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        FormatToken? keyValPairToken = null;
        bool haveError = false;
        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                    var tokenValue = nextToken.RawValue.ToUpperInvariant();

                    switch (tokenValue)
                    {
                        case "TYPE":
                            // ReadSpiralTypeName is set only when the parser recognised the type.
                            // SpiralTypeName is assigned from nextToken's RawValue after the
                            // hand-off in every case, so the text is still available for an
                            // Unknown type.
                            spiral.SpiralType = parser.HandOffKeyValPairKeywordSpiralType(nextToken);
                            if (spiral.SpiralType != SpiralType.Unknown)
                            {
                                spiral.ReadSpiralTypeName = true;
                            }
                            spiral.SpiralTypeName = nextToken.RawValue;
                            continue;

                        case "L1":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairL1)) is null)
                            {
                                continue;
                            }
                            spiral.L1 = keyValPairToken.NumericalValue;
                            spiral.ReadL1 = true;
                            continue;

                        case "L2":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairL2)) is null)
                            {
                                continue;
                            }
                            spiral.L2 = keyValPairToken.NumericalValue;
                            spiral.ReadL2 = true;
                            continue;

                        case "R1":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairR1)) is null)
                            {
                                continue;
                            }
                            spiral.R1 = keyValPairToken.NumericalValue;
                            spiral.ReadR1 = true;
                            continue;

                        case "R2":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairR2)) is null)
                            {
                                continue;
                            }
                            spiral.R2 = keyValPairToken.NumericalValue;
                            spiral.ReadR2 = true;
                            continue;

                        case "A1":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairA1)) is null)
                            {
                                continue;
                            }
                            spiral.A1 = keyValPairToken.NumericalValue;
                            spiral.ReadA1 = true;
                            continue;

                        case "A2":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairA2)) is null)
                            {
                                continue;
                            }
                            spiral.A2 = keyValPairToken.NumericalValue;
                            spiral.ReadA2 = true;
                            continue;

                        case "LEADING":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairLeading)) is null)
                            {
                                continue;
                            }
                            // LEADING is truncated toward zero by the int cast, in the same way as
                            // the arc's MAJOR value.
                            spiral.Leading = (int)keyValPairToken.NumericalValue;
                            spiral.ReadLeading = true;
                            continue;

                        default:
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(nextToken);
                            continue;
                    }

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    // As with arcs, the spiral is appended even when an error ended the block, carrying the fields
    // read up to that point.
    Finished:
        _geometryData!.Geometry.Add(spiral);

        return !haveError;
    }

    /// <summary>
    /// Reads a CULVERT_DATA container whose PROPERTIES sub-blocks each add one CulvertProperty. The
    /// list is not cleared first, so repeated containers append.
    /// </summary>
    private bool ReadCulvertData(FormatReader reader, FormatToken dataToken)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordCulvertDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        bool haveError = false;

        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                    var tokenValue = nextToken.RawValue.ToUpperInvariant();

                    switch (tokenValue)
                    {
                        // A failing PROPERTIES sub-block fails the container. Properties added by
                        // earlier sub-blocks stay in _culvertData.
                        case "PROPERTIES":
                            if (ReadCulvertProperty(reader, nextToken))
                            {
                                continue;
                            }
                            haveError = true;
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto Finished;

                        default:
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(nextToken);
                            continue;
                    }

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:

        return !haveError;
    }

    /// <summary>
    /// Reads one PROPERTIES sub-block into locals and builds a CulvertProperty only at the end. For
    /// example, a block with only WIDTH 1.2 adds (1.2, 0.0, true, false).
    /// </summary>
    private bool ReadCulvertProperty(FormatReader reader, FormatToken dataToken)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        //Discard if the next token is not a data block start.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        {
            return false;
        }

        dataToken.RawValue = null!;
        dataToken.SpecificKind = FormatTokenKind.KeywordPropertiesDataBlock;

        //Consume the data block start token.
        var nextToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(nextToken);
        }

        FormatToken? keyValPairToken = null;
        // Locals rather than fields are used so that a failed block adds nothing. The values are
        // committed only when no error occurred.
        double width = 0.0;
        double height = 0.0;
        bool readWidth = false;
        bool readHeight = false;
        bool haveError = false;
        for (; ; )
        {
            nextToken = tokenizer.Next();

            switch (nextToken.Kind)
            {
                case FormatTokenKind.EOF:
                    //There are no special stop conditions for this run.
                    //It's just an EOF token that indicates the expected end token wasn't found and that the parse should stop.
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(nextToken);
                    goto Finished;

                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(nextToken);
                    }
                    goto Finished;

                case FormatTokenKind.DataBlockStart:
                    tokenizer.NextDataBlockEnd();
                    continue;

                case FormatTokenKind.Word:
                    var tokenValue = nextToken.RawValue.ToUpperInvariant();

                    switch (tokenValue)
                    {
                        case "WIDTH":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairChordArc)) is null)
                            {
                                continue;
                            }
                            width = keyValPairToken.NumericalValue;
                            readWidth = true;
                            continue;

                        case "HEIGHT":
                            if ((keyValPairToken = parser.HandOffKeyValPairKeywordNumber(nextToken, FormatTokenKind.KeyValPairDistance)) is null)
                            {
                                continue;
                            }
                            height = keyValPairToken.NumericalValue;
                            readHeight = true;
                            continue;

                        default:
                            nextToken.IsUnexpected = true;
                            nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(nextToken);
                            continue;
                    }

                default:
                    haveError = true;
                    nextToken.IsUnexpected = true;
                    ErrorCondition = nextToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), nextToken.Kind, nextToken.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(nextToken);
                    goto Finished;
            }
        }

    Finished:
        if (!haveError)
        {
            // Unlike the geometry readers, this reader appends only on success, so a broken
            // PROPERTIES block leaves no partial entry.
            _culvertData!.Add(new CulvertProperty(width, height, readWidth, readHeight));
        }

        return !haveError;
    }

    /// <inheritdoc />
    public override Vec3D GetCoordinate(int index)
    {
        // AllPoints builds a fresh list on every access, so each call copies all points just to
        // return one. An index outside the list makes the List indexer throw
        // ArgumentOutOfRangeException.
        return AllPoints[index];
    }

    /// <inheritdoc />
    public override double[] GetCoordinateArray()
    {
        // Flattens the points into interleaved x, y, z values. For example, two points (1,2,3) and
        // (4,5,6) give [1,2,3,4,5,6], with point i starting at offset 3*i.
        var points = AllPoints;
        var count = points.Count;
        var array = new double[count * 3];
        int i = 0, j = 0;
        for (; i < count; i++)
        {
            array[j++] = points[i].X;
            array[j++] = points[i].Y;
            array[j++] = points[i].Z;
        }
        return array;
    }

    /// <inheritdoc />
    public override double[] GetCoordinateArray(double defaultZ)
    {
        var points = AllPoints;
        var count = points.Count;
        var array = new double[count * 3];
        int i = 0, j = 0;
        for (; i < count; i++)
        {
            var z = points[i].Z;
            // The z value is compared for exact equality with NullValue. If NullValue is -999 and
            // defaultZ is 0, a point with z of -999 is written with 0, while -998.9 passes through
            // unchanged.
            if (z == NullValue)
            {
                z = defaultZ;
            }
            array[j++] = points[i].X;
            array[j++] = points[i].Y;
            array[j++] = z;
        }
        return array;
    }

    /// <summary>
    /// Starts with one true flag per point, so missing vertex visibility data means every point is
    /// visible. When the list is not empty, it is copied index by index and must be at least as
    /// long as the points; CanBuild requires the lengths to be equal.
    /// </summary>
    private IList<bool> GetPointVisibilityFlags(IList<Vec3D> points)
    {
        var count = points.Count;
        var visibleData = new List<bool>(count);
        for (int i = 0; i < count; i++)
        {
            visibleData.Add(true);
        }
        // A non-empty list replaces every default. There is no partial override, and a shorter
        // list is not padded.
        if (_vertexVisibleData!.Count != 0)
        {
            for (int i = 0; i < count; i++)
            {
                visibleData[i] = _vertexVisibleData![i];
            }
        }

        return visibleData;
    }

    /// <summary>
    /// An open polyline of n points has n-1 segments, so 4 points give 3 flags. List capacity
    /// cannot be negative, so this needs at least one point; CanBuild checks for an empty string
    /// before reaching the segment checks.
    /// </summary>
    private IList<bool> GetSegmentVisibilityFlags(IList<Vec3D> points)
    {
        var count = points.Count - 1;
        var visibleData = new List<bool>(count);
        for (int i = 0; i < count; i++)
        {
            visibleData.Add(true);
        }
        if (_segmentVisibleData!.Count != 0)
        {
            for (int i = 0; i < count; i++)
            {
                visibleData[i] = _segmentVisibleData![i];
            }
        }

        return visibleData;
    }

    /// <summary>
    /// Retrieves a list of all points associated with this string, including 3D, 2D, and legacy record geometries.
    /// </summary>
    /// <returns>A list of Vec3D objects representing the points in the string.</returns>
    public IList<Vec3D> GetAllPoints()
    {
        // Returns a new list each time, so callers may change it without touching the fields. It
        // takes the first non-empty source in the order 3D, 2D, then records, with no merging.
        var list = new List<Vec3D>();

        // If both DATA_3D and DATA blocks were read, only the 3D points are returned here, even
        // though Boundary2D and AsString include both.
        if (_data3D!.Count != 0)
        {
            list.AddRange(_data3D);
        }
        else if (_data2D!.Count != 0)
        {
            list.AddRange(_data2D);
        }
        else
        {
            //If there is no data as per the modern formats, there will be data as per the legacy 12d format.
            for (int i = 0; i < _records!.Count; i++)
            {
                list.Add(_records[i].Coordinate);
            }
        }

        return list;
    }

    /// <summary>
    /// Retrieves a list of points that are visible for the string.
    /// It filters all available points based on their visibility flags.
    /// </summary>
    /// <returns>A list of vertices (points) that are visible for the string.</returns>
    public IList<Vec3D> GetVisiblePoints()
    {
        // Keeps each point whose vertex flag is true, in original order. Segment flags play no
        // part here.
        var points = AllPoints;
        var visibilityFlags = GetPointVisibilityFlags(points);
        var list = new List<Vec3D>();

        for (int i = 0; i < points.Count; i++)
        {
            if (visibilityFlags[i])
            {
                list.Add(points[i]);
            }
        }

        return list;
    }


    /// <summary>
    /// Retrieves a list of indices representing visible points for the string.
    /// Points are determined to be visible based on their visibility flags.
    /// </summary>
    /// <returns>A list of integers representing the indices of the visible points.</returns>
    public IList<int> GetVisiblePointsByIndex()
    {
        // Returns positions in AllPoints rather than points. For example, flags true, false, true
        // give [0, 2].
        var points = AllPoints;
        var visibilityFlags = GetPointVisibilityFlags(points);
        var list = new List<int>();

        for (int i = 0; i < points.Count; i++)
        {
            if (visibilityFlags[i])
            {
                list.Add(i);
            }
        }

        return list;
    }


    /// <summary>
    /// Retrieves a list of visible segments for the string.
    /// Each segment is represented as a list of vertices (points) that are visible.
    /// </summary>
    /// <returns>A list where each element is a list of vertices representing a visible segment of the string.</returns>
    public IList<IList<Vec3D>> GetVisibleSegments()
    {
        // Builds runs of consecutive visible segments. A segment survives only if its own flag is
        // true and neither end vertex is hidden, and each run of two or more points becomes one
        // list. For example, 5 points with segment flags true, false, true, true give [p0,p1] and
        // [p2,p3,p4].
        var segments = new List<IList<Vec3D>>();
        var points = AllPoints;
        var vertexFlags = GetPointVisibilityFlags(points);
        var segmentFlags = GetSegmentVisibilityFlags(points);

        // With exactly two points there is one segment. If either end vertex is hidden the result
        // is empty at once, before the masking below.
        if (segmentFlags.Count == 1)
        {
            //There's only one segment and that segment is not visible, therefore there are no visible segments to report so return empty list.
            if (!vertexFlags[0] || !vertexFlags[1])
            {
                return segments;
            }
        }

        //Masking logic.
        int segMaxIndex = segmentFlags.Count - 1;
        // A hidden vertex hides the segment on each side of it. For example, with 5 points and
        // vertex 2 hidden, segments 1 and 2 become false, leaving runs [p0,p1] and [p3,p4]. The
        // bounds checks keep the first and last vertices from reaching past the ends.
        for (int i = 0; i < vertexFlags.Count; i++)
        {
            if (!vertexFlags[i])
            {
                int segIndex1 = i - 1; //segments to the left of vertex
                int segIndex2 = i;     //segments to the right of vertex
                if (segIndex1 >= 0)
                {
                    segmentFlags[segIndex1] = false;
                }
                if (segIndex2 <= segMaxIndex)
                {
                    segmentFlags[segIndex2] = false;
                }
            }
        }

        // The first run starts at points[0], so at least one point is needed. With a single point,
        // the loop below does not run and the one-point list is never added.
        var list = new List<Vec3D>() { points[0] };

        //Iterate and build segments as you go.
        for (var i = 1; i < points.Count; i++)
        {
            // Segment i-1 joins points[i-1] and points[i], so a true flag extends the current run
            // with points[i].
            if (segmentFlags[i - 1])
            {
                //Add the point to the current list.
                list.Add(points[i]);
            }
            else
            {
                //If the current list has more than one element add it to the segments list.
                if (list.Count > 1)
                {
                    // A run holding a single point has no visible segment and is dropped. For
                    // example, two hidden segments in a row leave the point between them in no
                    // run.
                    segments.Add(list);
                }

                //Start a new list.
                list = [points[i]];
            }
        }

        //If there is a valid list in play add it to the list.
        if (list.Count > 1)
        {
            // The run still open when the loop ends is added here when it has a segment. Without
            // this step the last visible stretch would be lost.
            segments.Add(list);
        }

        return segments;
    }

    /// <inheritdoc />
    public override bool CanBuild(BuildTargetType target)
    {
        // The checks run in a fixed order and the first failure sets ErrorCondition and returns
        // false. The common checks cover an empty string, a line with one point and a vertex flag
        // count mismatch; the per-target checks follow.
        var points = AllPoints;
        if (points.Count == 0)
        {
            ErrorCondition = Localizer.GetString("ElmErrStringHasNoRecords");
            return false;
        }
        // A single point is enough for other breakline types, but a Line breakline needs at least
        // two points.
        if (Breakline == BreaklineType.Line && (points.Count == 1))
        {
            ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
            return false;
        }
        // An empty vertex list is allowed because every point then defaults to visible. A
        // non-empty list must match the point count exactly, or GetPointVisibilityFlags could
        // index past its end.
        if (_vertexVisibleData!.Count != 0 && points.Count != _vertexVisibleData.Count)
        {
            ErrorCondition = Localizer.GetString("ElmErrStringHasVertexVisibleDataMismatch");
            return false;
        }

        switch (target)
        {
            case BuildTargetType.AutodeskCivil3D:
                // In the first target case, Point breaklines return true after the common checks,
                // so segment data is neither checked nor computed for them.
                if (Breakline == BreaklineType.Point)
                {
                    //Point strings can skip a few tests.
                    return true;
                }
                //All other strings can only be built if there are visible segments.
                if (_segmentVisibleData!.Count != 0 && (points.Count - 1) != _segmentVisibleData.Count)
                {
                    ErrorCondition = Localizer.GetString("ElmErrStringHasSegmentVisibleDataMismatch");
                    return false;
                }
                // Requiring at least one visible run rejects strings whose segments are all
                // hidden, either by their own flags or by hidden vertices.
                if (VisibleSegments.Count == 0)
                {
                    ErrorCondition = Localizer.GetString("ElmErrStringHasNoVisibleSegments");
                    return false;
                }
                return true;

            case BuildTargetType.Dynamite:
                // The second target case applies the segment checks to every breakline type, Point
                // included, so a one-point Point string fails here with no visible segments.
                if (_segmentVisibleData!.Count != 0 && (points.Count - 1) != _segmentVisibleData.Count)
                {
                    ErrorCondition = Localizer.GetString("ElmErrStringHasSegmentVisibleDataMismatch");
                    return false;
                }
                if (VisibleSegments.Count == 0)
                {
                    ErrorCondition = Localizer.GetString("ElmErrStringHasNoVisibleSegments");
                    return false;
                }
                return true;

            default:
                // Any other target is rejected without setting ErrorCondition, so the caller sees
                // false with whatever message was there before.
                return false;
        }
    }

    /// <inheritdoc />
    public override string AsString()
    {
        // Builds a readable dump: the base element's text, then the scalar properties with their
        // Read flags, then each non-empty list with per-entry indices, and finally the geometry
        // data.
        var strBuilder = new StringBuilder();

        strBuilder.Append(base.AsString());

        //StringSuper members.
        strBuilder.AppendFormat("Z : {0} (read:{1})\n", Z, ReadZ);
        // Each line pairs a value with its Read flag, so a zero value printed with read:False is a
        // default rather than parsed data.
        strBuilder.AppendFormat("Closed : {0} (read:{1})\n", Closed, ReadClosed);
        strBuilder.AppendFormat("DiameterValue : {0} (read:{1})\n", DiameterValue, ReadDiameterValue);
        strBuilder.AppendFormat("SegmentTinableValue : {0} (read:{1})\n", SegmentTinableValue, ReadSegmentTinableValue);
        strBuilder.AppendFormat("IntervalChordArc : {0} (read:{1})\n", IntervalChordArc, ReadIntervalChordArc);
        strBuilder.AppendFormat("IntervalDistance : {0} (read:{1})\n", IntervalDistance, ReadIntervalDistance);
        strBuilder.AppendFormat("CulvertWidth : {0} (read:{1})\n", CulvertWidth, ReadCulvertWidth);
        strBuilder.AppendFormat("CulvertHeight : {0} (read:{1})\n", CulvertHeight, ReadCulvertHeight);
        strBuilder.AppendFormat("VertexTextValue : {0}\n", VertexTextValue);
        strBuilder.AppendFormat("SegmentTextValue : {0}\n", SegmentTextValue);
        strBuilder.AppendFormat("VertexVisibleValue : {0} (read:{1})\n", VertexVisibleValue, ReadVertexVisibleValue);
        strBuilder.AppendFormat("VertexTinableValue : {0} (read:{1})\n", VertexTinableValue, ReadVertexTinableValue);
        strBuilder.AppendFormat("SegmentVisibleValue : {0} (read:{1})\n", SegmentVisibleValue, ReadSegmentVisibleValue);
        strBuilder.AppendFormat("SymbolStyleName : {0}\n", SymbolStyleName);
        strBuilder.AppendFormat("SymbolColorName : {0}\n", SymbolColorName);
        strBuilder.AppendFormat("SymbolSize : {0} (read:{1})\n", SymbolSize, ReadSymbolSize);
        strBuilder.AppendFormat("SymbolRotation : {0} (read:{1})\n", SymbolRotation, ReadSymbolRotation);
        strBuilder.AppendFormat("SymbolOffset : {0} (read:{1})\n", SymbolOffset, ReadSymbolOffset);
        strBuilder.AppendFormat("SymbolRaise : {0} (read:{1})\n", SymbolRaise, ReadSymbolRaise);

        //Data
        if (_records!.Count != 0)
        {
            // The records are printed with all five fields: index, x, y, z, radius and the bulge
            // flag.
            strBuilder.Append("\nData:\n");
            for (int i = 0; i < _records!.Count; i++)
            {
                var rec = _records[i];
                strBuilder.AppendFormat("{0}: {1}, {2}, {3}, {4}, {5}\n", i, rec.Coordinate.X, rec.Coordinate.Y, rec.Coordinate.Z, rec.Radius, rec.Bulge);
            }
        }
        if (_data3D!.Count != 0)
        {
            strBuilder.Append("\nData 3D:\n");
            for (int i = 0; i < _data3D!.Count; i++)
            {
                var point = _data3D[i];
                strBuilder.AppendFormat("{0}: {1}, {2}, {3}\n", i, point.X, point.Y, point.Z);
            }
        }
        if (_data2D!.Count != 0)
        {
            strBuilder.Append("\nData 2D:\n");
            for (int i = 0; i < _data2D!.Count; i++)
            {
                var point = _data2D[i];
                // Only X and Y are printed for 2D points, because their z is the parser's default
                // rather than file data.
                strBuilder.AppendFormat("{0}: {1}, {2}\n", i, point.X, point.Y);
            }
        }

        // Remaining string boilerplate
        if (_radiusData!.Count != 0)
        {
            strBuilder.Append("\nRadius Data:\n");
            for (int i = 0; i < _radiusData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _radiusData![i]);
            }
        }
        if (_diameterData!.Count != 0)
        {
            strBuilder.Append("\nDiameter Data:\n");
            for (int i = 0; i < _diameterData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _diameterData![i]);
            }
        }
        if (_majorData!.Count != 0)
        {
            strBuilder.Append("\nMajor Data:\n");
            for (int i = 0; i < _majorData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _majorData![i]);
            }
        }
        if (_colorData!.Count != 0)
        {
            strBuilder.Append("\nColor Data:\n");
            for (int i = 0; i < _colorData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _colorData![i]);
            }
        }
        if (_pointData!.Count != 0)
        {
            strBuilder.Append("\nPoint Data:\n");
            for (int i = 0; i < _pointData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _pointData![i]);
            }
        }
        if (_vertexTextData!.Count != 0)
        {
            strBuilder.Append("\nVertex Text Data:\n");
            for (int i = 0; i < _vertexTextData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _vertexTextData![i]);
            }
        }
        if (_segmentTextData!.Count != 0)
        {
            strBuilder.Append("\nSegment Text Data:\n");
            for (int i = 0; i < _segmentTextData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _segmentTextData![i]);
            }
        }
        if (_vertexVisibleData!.Count != 0)
        {
            strBuilder.Append("\nVertex Visible Data:\n");
            for (int i = 0; i < _vertexVisibleData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _vertexVisibleData![i]);
            }
        }
        if (_segmentVisibleData!.Count != 0)
        {
            strBuilder.Append("\nSegment Visible Data:\n");
            for (int i = 0; i < _segmentVisibleData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _segmentVisibleData![i]);
            }
        }
        if (_vertexTinableData!.Count != 0)
        {
            strBuilder.Append("\nVertex Tinable Data:\n");
            for (int i = 0; i < _vertexTinableData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _vertexTinableData![i]);
            }
        }
        if (_segmentTinableData!.Count != 0)
        {
            strBuilder.Append("\nSegment Tinable Data:\n");
            for (int i = 0; i < _segmentTinableData!.Count; i++)
            {
                strBuilder.AppendFormat("{0}: {1}\n", i, _segmentTinableData![i]);
            }
        }
        if (_culvertData!.Count != 0)
        {
            strBuilder.Append("\nCulvert Data:\n");
            for (int i = 0; i < _culvertData!.Count; i++)
            {
                // Each culvert entry prints as width/readWidth, height/readHeight, so a line such
                // as 0: 1.2/True, 0/False shows only the width was given.
                strBuilder.AppendFormat("{0}: {1}/{2}, {3}/{4}\n", i, _culvertData[i].Width, _culvertData[i].ReadWidth, _culvertData[i].Height, _culvertData[i].ReadHeight);
            }
        }

        #region AlignmentGeoHorData
        // The geometry section is printed only when at least one straight, arc or spiral was read,
        // and its text comes from the container's own AsString.
        if (_geometryData!.Geometry.Count != 0)
        {
            strBuilder.Append("\nGeometry Data:\n");
            strBuilder.Append(_geometryData!.AsString());
        }

        #endregion

        return strBuilder.ToString();
    }

    #endregion

}
