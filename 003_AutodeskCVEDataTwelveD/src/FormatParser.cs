/*
 * Reads a text data exchange file through FormatTokenizer and turns its root-level content into
 * string elements grouped into models. Parse only tokenizes the whole file for progress reporting
 * and optional token capture, while ParseRoot walks the top-level keywords, updating root defaults
 * (null value, colour, style, breakline) and the current model, and creates one element per
 * STRING, TIN, FULL_TIN or SUPER_TIN block. Elements collect in _elements and models in
 * _modelsByName until GetModelHierarchy assigns elements to models, fills in default names and
 * times, optionally drops duplicates and clears both collections. Malformed input is recorded
 * through StoreBadToken, and parsing continues past it.
 */

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD
{
	/// <summary>
	/// A FormatParser scans for and extracts 12D format string data from a text file and into in-memory structures.
	/// The FormatTokenizer provides the scanning and lexical analysis of the grammar for the parser.
	/// The parser has a recursive descent approach and makes use of the FormatTokenizer's limited look-ahead 
	/// and pushback capabilities.
	/// </summary>
	public class FormatParser
	{
		private const double DefaultRootNullValue = 0d;
		/// <summary>
		/// Starting colour for root strings before ParseRoot runs. ParseRoot replaces it with
		/// DefaultColorName at its start, and each root COLOUR keyword replaces it again for every
		/// string created after it.
		/// </summary>
		private const string DefaultRootColorName = "default";
		/// <summary>
		/// Starting style for root strings before ParseRoot runs. ParseRoot replaces it with
		/// DefaultStyleName, and each root STYLE keyword replaces it for the strings that follow.
		/// </summary>
		private const string DefaultRootStyleName = "none";

		/// <summary>
		/// The keyword texts are upper case because every Word token is upper-cased with
		/// ToUpperInvariant before it is matched, so "string", "String" and "STRING" all select the
		/// same case. This class matches only some of them: STRING, MODEL, TIN, FULL_TIN,
		/// SUPER_TIN, NULL, COLOUR, STYLE and BREAKLINE at the root; NAME, MODEL, TIME_CREATED,
		/// TIME_UPDATED, ATTRIBUTES and DRAWABLES inside blocks; and INTEGER, REAL, TEXT, UID and
		/// GROUP inside attribute blocks.
		/// </summary>
		public const string KwString = "STRING";
		public const string KwModel = "MODEL";
		public const string KwName = "NAME";
		public const string KwTin = "TIN";
		public const string KwFullTin = "FULL_TIN";
		public const string KwSuperTin = "SUPER_TIN";
		public const string KwNull = "NULL";
		public const string KwColour = "COLOUR";
		public const string KwStyle = "STYLE";
		public const string KwBreakline = "BREAKLINE";
		public const string KwTimeCreated = "TIME_CREATED";
		public const string KwTimeUpdated = "TIME_UPDATED";
		public const string KwId = "ID";
		public const string KwFunctionId = "FUNCTION_ID";
		public const string KwX = "X";
		public const string KwY = "Y";
		public const string KwZ = "Z";
		public const string KwClosed = "CLOSED";
		public const string KwChainage = "CHAINAGE";
		public const string KwDrawables = "DRAWABLES";
		public const string KwNeighbours = "NEIGHBOURS";
		public const string KwAttributes = "ATTRIBUTES";
		public const string KwGroup = "GROUP";
		public const string KwData = "DATA";
		public const string KwInteger = "INTEGER";
		public const string KwText = "TEXT";
		public const string KwReal = "REAL";
		public const string KwUid = "UID";
		public const string KwWeight = "WEIGHT";
		public const string KwAngle = "ANGLE";
		public const string KwOffset = "OFFSET";
		public const string KwRaise = "RAISE";
		public const string KwTextColor = "TEXT_COLOUR";
		public const string KwTextStyle = "TEXTSTYLE";
		public const string KwSlant = "SLANT";
		public const string KwXFactor = "XFACTOR";
		/// <summary>
		/// X_FACTOR is kept as a separate constant beside XFACTOR, so code that must accept both
		/// spellings needs two case labels.
		/// </summary>
		public const string KwXFactor2 = "X_FACTOR";
		public const string KwJustify = "JUSTIFY";
		public const string KwWorldSize = "WORLDSIZE";
		public const string KwPaperSize = "PAPERSIZE";
		public const string KwScreenSize = "SCREENSIZE";
		public const string KwInterval = "INTERVAL";
		public const string KwRadius = "RADIUS";
		public const string KwCenterX = "XCENTRE";
		public const string KwCenterY = "YCENTRE";
		public const string KwCenterZ = "ZCENTRE";
		public const string KwStartX = "XSTART";
		public const string KwStartY = "YSTART";
		public const string KwStartZ = "ZSTART";
		public const string KwEndX = "XEND";
		public const string KwEndY = "YEND";
		public const string KwEndZ = "ZEND";
		public const string KwHatchMode = "HATCH_MODE";
		public const string KwHatchAngle = "HATCH_ANGLE";
		public const string KwHatchDistance = "HATCH_DISTANCE";
		public const string KwHatchColor = "HATCH_COLOUR";
		public const string KwEdgeColor = "EDGE_COLOUR";
		public const string KwFillMode = "FILL_MODE";
		public const string KwEdgeMode = "EDGE_MODE";
		public const string KwDiameter = "DIAMETER";
		public const string KwTitleFile = "TITLE_FILE";
		public const string KwBorder = "BORDER";
		public const string KwViewport = "VIEWPORT";
		public const string KwUseTitleFile = "USE_TITLE_FILE";
		public const string KwPlotterName = "PLOTTER_NAME";
		public const string KwTitle1 = "TITLE_1";
		public const string KwTitle2 = "TITLE_2";
		public const string KwPlotFile = "PLOT_FILE";
		public const string KwTextSize = "TEXT_SIZE";
		public const string KwSheetCode = "SHEET_CODE";
		public const string KwWidth = "WIDTH";
		public const string KwHeight = "HEIGHT";
		public const string KwScale = "SCALE";
		public const string KwRotation = "ROTATION";
		/// <summary>
		/// KwOriginX and KwXOrigin (declared further down) hold the same text. A single switch
		/// cannot use both as case labels, because C# rejects duplicate constant labels, so code
		/// must pick one of them.
		/// </summary>
		public const string KwOriginX = "XORIGIN";
		public const string KwOriginY = "YORIGIN";
		public const string KwLeftMargin = "LEFT_MARGIN";
		public const string KwRightMargin = "RIGHT_MARGIN";
		public const string KwTopMargin = "TOP_MARGIN";
		public const string KwBottomMargin = "BOTTOM_MARGIN";
		public const string KwPlotter = "PLOTTER";
		public const string KwTins = "TINS";
		public const string KwPoints = "POINTS";
		public const string KwTriangles = "TRIANGLES";
		public const string KwColors = "COLOURS";
		public const string KwNulling = "NULLING";
		public const string KwInput = "INPUT";
		public const string KwModels = "MODELS";
		public const string KwPreserveStrings = "PRESERVE_STRINGS";
		public const string KwRemoveBubbles = "REMOVE_BUBBLES";
		public const string KwWeedTin = "WEED_TIN";
		public const string KwTriangleData = "TRIANGLE_DATA";
		public const string KwSortTin = "SORT_TIN";
		public const string KwCellMethod = "CELL_METHOD";
		public const string KwDrawMode = "DRAW_MODE";
		public const string KwSpiralType = "SPIRAL_TYPE";
		public const string KwHipData = "HIPDATA";
		public const string KwVipData = "VIPDATA";
		public const string KwLeftSpiralLength = "SPIL1";
		public const string KwRightSpiralLength = "SPIL2";
		public const string KwLength = "LENGTH";
		public const string KwOutfall = "OUTFALL";
		public const string KwFlowDirection = "FLOW_DIRECTION";
		public const string KwType = "TYPE";
		public const string KwRoadName = "ROAD_NAME";
		public const string KwRoadChainage = "ROAD_CHAINAGE";
		public const string KwFloating = "FLOATING";
		public const string KwIp = "IP";
		public const string KwRatio = "RATIO";
		public const string KwUsLevel = "US_LEVEL";
		public const string KwDsLevel = "DS_LEVEL";
		public const string KwUsHgl = "US_HGL";
		public const string KwDsHgl = "DS_HGL";
		public const string KwFlowVelocity = "FLOW_VELOCITY";
		public const string KwFlowVolume = "FLOW_VOLUME";
		public const string KwGrade = "GRADE";
		public const string KwCover = "COVER";
		public const string KwBoundary = "BOUNDARY";
		public const string KwHcb = "HCB";
		public const string KwDepth = "DEPTH";
		public const string KwHgl = "HGL";
		public const string KwSide = "SIDE";
		public const string KwMaterial = "MATERIAL";
		public const string KwBush = "BUSH";
		public const string KwLevel = "LEVEL";
		public const string KwStartLevel = "START_LEVEL";
		public const string KwAdoptedLevel = "ADOPTED_LEVEL";
		public const string KwPit = "PIT";
		public const string KwPipe = "PIPE";
		public const string KwPropertyControl = "PROPERTY_CONTROL";
		public const string KwHouseConnection = "HOUSE_CONNECTION";
		public const string KwLabelStyle = "LABEL_STYLE";
		public const string KwValidHorizontal = "VALID_HORIZONTAL";
		public const string KwHorizontalIpsOnly = "HORIZONTAL_IPS_ONLY";
		public const string KwVerticalIpsOnly = "VERTICAL_IPS_ONLY";
		public const string KwDesign = "DESIGN";
		public const string KwValidVertical = "VALID_VERTICAL";
		public const string KwSyncVertical = "SYNC_VERTICAL";
		public const string KwHorizontalData = "HORIZONTAL_DATA";
		public const string KwVerticalData = "VERTICAL_DATA";
		public const string KwHorizontalParts = "HORIZONTAL_PARTS";
		public const string KwVerticalParts = "VERTICAL_PARTS";
		public const string KwDesignParameters = "DESIGN_PARAMETERS";
		public const string KwGeometryModifiers = "GEOMETRY_MODIFIERS";
		public const string KwAdditionalGeometry = "ADDITIONAL_GEOMETRY";
		public const string KwDesignRules = "DESIGN_RULES";
		public const string KwDesignSpeed = "DESIGN_SPEED";
		public const string KwStartChainage = "START_CHAINAGE";
		public const string KwVertexUidData = "VERTEX_UID_DATA";
		public const string KwChordArc = "CHORD_ARC";
		public const string KwDistance = "DISTANCE";
		public const string KwSymbolValue = "SYMBOL_VALUE";
		public const string KwSymbolData = "SYMBOL_DATA";
		public const string KwSegmentTextData = "SEGMENT_TEXT_DATA";
		public const string KwSegmentAnnotateData = "SEGMENT_ANNOTATE_DATA";
		/// <summary>
		/// KwColourData and KwColorData hold the same text "COLOUR_DATA", so only one of them can
		/// appear as a label in a given switch.
		/// </summary>
		public const string KwColourData = "COLOUR_DATA";
		public const string KwData2D = "DATA_2D";
		public const string KwData3D = "DATA_3D";
		public const string KwGeometryData = "GEOMETRY_DATA";
		public const string KwStraight = "STRAIGHT";
		public const string KwArc = "ARC";
		public const string KwSpiral = "SPIRAL";
		public const string KwCurve = "CURVE";
		public const string KwParabola = "PARABOLA";
		public const string KwMajor = "MAJOR";
		public const string KwStart = "START";
		public const string KwEnd = "END";
		public const string KwXOrigin = "XORIGIN";
		public const string KwYOrigin = "YORIGIN";
		public const string KwMValue = "MVALUE";
		public const string KwL1 = "L1";
		public const string KwR1 = "R1";
		public const string KwA1 = "A1";
		public const string KwL2 = "L2";
		public const string KwR2 = "R2";
		public const string KwA2 = "A2";
		public const string KwLeading = "LEADING";
		public const string KwDiameterValue = "DIAMETER_VALUE";
		public const string KwVertexTextData = "VERTEX_TEXT_DATA";
		public const string KwVertexAnnotateData = "VERTEX_ANNOTATE_DATA";
		public const string KwRadiusData = "RADIUS_DATA";
		public const string KwMajorData = "MAJOR_DATA";
		public const string KwColorData = "COLOUR_DATA";
		public const string KwPointData = "POINT_DATA";
		public const string KwSegmentTinableValue = "SEGMENT_TINABLE_VALUE";
		public const string KwViewName = "VIEW_NAME";
		public const string KwSize = "SIZE";
		public const string KwVertexAnnotateValue = "VERTEX_ANNOTATE_VALUE";
		public const string KwVertexAttributeData = "VERTEX_ATTRIBUTE_DATA";
		public const string KwSegmentAttributeData = "SEGMENT_ATTRIBUTE_DATA";
		public const string KwVertexVisibleValue = "VERTEX_VISIBLE_VALUE";
		public const string KwSegmentVisibleValue = "SEGMENT_VISIBLE_VALUE";
		public const string KwVertexTinableValue = "VERTEX_TINABLE_VALUE";
		public const string KwVertexTinableData = "VERTEX_TINABLE_DATA";
		public const string KwSegmentTinableData = "SEGMENT_TINABLE_DATA";
		public const string KwSegmentVisibleData = "SEGMENT_VISIBLE_DATA";
		public const string KwVertexVisibleData = "VERTEX_VISIBLE_DATA";
		public const string KwExtrude = "EXTRUDE";
		public const string KwDiameterData = "DIAMETER_DATA";
		public const string KwCulvertValue = "CULVERT_VALUE";
		public const string KwCulvertData = "CULVERT_DATA";
		public const string KwProperties = "PROPERTIES";
		public const string KwVertexTextValue = "VERTEX_TEXT_VALUE";
		public const string KwSegmentTextValue = "SEGMENT_TEXT_VALUE";
		public const string KwSegmentAnnotateValue = "SEGMENT_ANNOTATE_VALUE";

		/// <summary>
		/// Occurs when there is progress reported while reading a 12D data sets.
		/// </summary>
		public event EventHandler<FormatParserProgressEventArgs> OnProgress;

		/// <summary>
		/// List of scanned tokens in sequential order as they are found and extracted in the parser.
		/// </summary>
		public IList<FormatToken> Tokens => _tokens;

		/// <summary>
		/// List of tokens that generated an unexpected result during the parser processing of an input 12D format file.
		/// When any items are found in this collection the associated parsed file should be considered suspect in data 
		/// error or corrupt.
		/// </summary>
		public IList<FormatToken> BadTokens => _badTokens;

		/// <summary>
		/// Reference to the scanner/tokenizer of the format file.
		/// </summary>
		public FormatTokenizer Tokenizer => _tokenizer;

		/// <summary>
		/// Accesses or sets debugging console output.
		/// </summary>
		public bool EnableDebugOutput { get; set; }

		/// <summary>
		/// Maximum limit of tokens considered "bad tokens" during parsing.
		/// After the maximum limit the parser should stop gathering error info on bad tokens.
		/// </summary>
		public int MaximumBadTokens { get; set; }

		/// <summary>
		/// True when the tokens should be accumulated for subsequent processing
		/// or false when the tokens should be discarded after parsing.
		/// </summary>
		public bool IsStoringTokens { get; set; }

		/// <summary>
		/// True when named/user attributes should be skipped during parsing. Skipped attributes may be more
		/// easily handled loosely in applications specific to handling user attribute information.
		/// </summary>
		public bool IgnoreNamedAttributes { get; set; }

		/// <summary>
		/// True when stray 12D string elements not belonging to particular models may not be preserved,
		/// i.e. when these parsed strings are ignored and not preserved.
		/// </summary>
		public bool IgnoreOrphanElements { get; set; }

		/// <summary>
		/// True when 12D string elements with no names may not be preserved, otherwise false,
		/// i.e. when nameless strings are ignored and not preserved.
		/// </summary>
		public bool IgnoreNamelessElements { get; set; }

		/// <summary>
		/// True when duplicate 12D string elements may be skipped otherwise false,
		/// i.e. when duplicate 12D string elements are to be ignored and not preserved.
		/// </summary>
		public bool IgnoreDuplicateElements { get; set; }

		/// <summary>
		/// Default "nulling" value of string elements. This value
		/// is used when not string element data is ever scanned and no other value is provided.
		/// </summary>
		public double DefaultNullValue { get; set; }

		/// <summary>
		/// Default Z value of string elements. This value is the default
		/// Z value or elevation to be used for 12D elements that do not
		/// have a Z or elevation value.
		/// </summary>
		public double DefaultZValue { get; set; }

		/// <summary>
		/// Name of default 12D string element color. This value is used
		/// when no other value is provided.
		/// </summary>
		public string DefaultColorName { get; set; }

		/// <summary>
		/// Name of the default 12D element style. This value
		/// is used when no other value is provided.
		/// </summary>
		public string DefaultStyleName { get; set; }

		/// <summary>
		/// Name of orphan model to be used when no model is specified and the orphan model isn't
		/// ignored/preserved.
		/// </summary>
		public string DefaultOrphanModelName { get; set; }

		/// <summary>
		/// Name of unnamed 12D elements to be used when no specified name is available and the 
		/// name-less elements ignored/preservedare preserved.
		/// </summary>
		public string DefaultStringName { get; set; }

		/// <summary>
		/// The lexical scanner instance used by the parser.
		/// </summary>
		private readonly FormatTokenizer _tokenizer = new FormatTokenizer();

		/// <summary>
		/// Used in the parse process to track progress by notifying handlers
		/// of parser progress events during the parse process.
		/// </summary>
		private double _progressNext = 1.0f;

		/// <summary>
		/// Used with the _progressNext variable to tracking progress in the parse process.
		/// </summary>
		private double _progressStep = 100.0f;

		/// <summary>
		/// The null value for root strings (see ParseRoot).
		/// </summary>
		private double _currentRootNullValue;

		/// <summary>
		/// The default color name for root strings (see ParseRoot).
		/// </summary>
		private string _currentRootColorName = DefaultRootColorName;

		/// <summary>
		/// The default style name for root strings (see ParseRoot).
		/// </summary>
		private string _currentRootStyleName = DefaultRootStyleName;

		/// <summary>
		/// The default type of line building data for root-level strings.
		/// </summary>
		private BreaklineType _currentRootBreaklineType;

		/// <summary>
		/// Name of the model to be used in cases where orphaned strings are to be preserved.
		/// </summary>
		private string _defaultOrphanModelName = string.Empty;

		/// <summary>
		/// String value to be used in cases where unnamed strings are to be preserved.
		/// </summary>
		private string _defaultStringName = string.Empty;

		/// <summary>
		/// List of 12D string elements found in the root data scan.
		/// </summary>
		private readonly List<StringElement> _elements = new List<StringElement>();

		/// <summary>
		/// Stores model definitions by name. The definitions are generally transitioned
		/// into StringModel instances and pushed into a 12D data set container depending upon other configuration.
		/// </summary>
		private readonly Dictionary<string, StringModel> _modelsByName = new Dictionary<string, StringModel>();

		/// <summary>
		/// Reference to the current model used for assigning string elements as they are processed in root-level scans.
		/// </summary>
		private StringModel _currentModel;

		/// <summary>
		/// Set of all tokens produced in the parse process.
		/// </summary>
		private readonly List<FormatToken> _tokens = new List<FormatToken>();

		/// <summary>
		/// Set of tokens that were erroneously scanned or otherwise not acceptable in the parse process.
		/// The goal of this set is to facilitate debugging and enhance error handling robustness in
		/// processing 12D format string data.
		/// </summary>
		private readonly List<FormatToken> _badTokens = new List<FormatToken>();

		/// <summary>
		/// Constructs a parser on the basis of the input 12D (string) data file name.
		/// </summary>
		/// <param name="fileName">Path of 12D data file to be read.</param>
		/// <param name="useMemory">
		/// True when the parser should attempt to load the entire file into memory
		/// at one time or false to read the file in a stream of smaller chunks.
		/// Stream-oriented reading is much faster for large files.
		/// </param>
		/// <param name="ignoreWhitespace">
		/// True when whitespace should be ignored in the tokenizer's processing.
		/// False when whitespace should be preserved.
		/// </param>
		/// <param name="ignoreEndOfLine">
		/// True when end of line characters should be ignored. False when whitespace should be preserved.
		/// </param>
		/// <param name="ignoreComments">
		/// True when comments according to the 12D definition should be completely ignored by the tokenizer.
		/// False when comments should be preserved.
		/// </param>
		/// <param name="ignoreAttributes">
		/// True when named/user attributes should be skipped during parsing. Skipped attributes may be more
		/// easily handled loosely in applications specific to handling user attribute information.
		/// </param>
		/// <param name="ignoreOrphans">
		/// True when stray 12D string elements not belonging to particular models may not be preserved,
		/// i.e. when these parsed strings are ignored and not preserved.
		/// </param>
		/// <param name="ignoreNameless">
		/// True when 12D string elements with no names may not be preserved, otherwise false,
		/// i.e. when nameless strings are ignored and not preserved.
		/// </param>
		/// <param name="ignoreDuplicates">
		/// True when duplicate 12D string elements may be skipped otherwise false,
		/// i.e. when duplicate 12D string elements are to be ignored and not preserved.
		/// </param>
		/// <param name="storeTokens">
		/// True when the tokens should be accumulated for subsequent processing
		/// or false when the tokens should be discarded after parsing.
		/// </param>
		/// <param name="maxBadTokens">
		/// Maximum limit of tokens considered "bad tokens" during parsing.
		/// After the maximum limit the parser should stop gathering error info on bad tokens.
		/// </param>
		/// <param name="defaultNull">
		/// Default "nulling" value of string elements. This value
		/// is used when not string element data is ever scanned and no other value is provided.
		/// </param>
		/// <param name="defaultZ">
		/// Default Z value of string elements. This value is the default
		/// Z value or elevation to be used for 12D elements that do not
		/// have a Z or elevation value.
		/// </param>
		/// <param name="defaultColor">
		/// Name of default 12D string element color. This value is used
		/// when no other value is provided.
		/// </param>
		/// <param name="defaultStyle">
		/// Name of the default 12D element style. This value
		/// is used when no other value is provided.
		/// </param>
		/// <param name="orphanModelName">
		/// Name of orphan model to be used when no model is specified and the orphan model isn't
		/// ignored/preserved.
		/// </param>
		/// <param name="stringName">
		/// Name of unnamed 12D elements to be used when no specified name is available and the
		/// name-less elements ignored/preservedare preserved.
		/// </param>
		/// <param name="enableDebug">
		/// True when debugging console output should be enabled or false when debugging console output
		/// should be diabled.
		/// </param>
		/// <param name="encoding">
		/// Text encoding to be used when parsing 12D string format file data.
		/// </param>
		public FormatParser(
			string fileName,
			bool useMemory,
			bool ignoreWhitespace,
			bool ignoreEndOfLine,
			bool ignoreComments,
			bool ignoreAttributes,
			bool ignoreOrphans,
			bool ignoreNameless,
			bool ignoreDuplicates,
			bool storeTokens,
			int maxBadTokens,
			double defaultNull,
			double defaultZ,
			string defaultColor,
			string defaultStyle,
			string orphanModelName,
			string stringName,
			bool enableDebug,
			Encoding encoding
		)
		{
			// The constructor only configures the tokenizer and the options. No tokens are read
			// until Parse or ParseRoot is called. To build models, the order is ParseRoot and then
			// GetModelHierarchy.
			Initialize(
				fileName,
				useMemory,
				ignoreWhitespace,
				ignoreEndOfLine,
				ignoreComments,
				ignoreAttributes,
				ignoreOrphans,
				ignoreNameless,
				ignoreDuplicates,
				storeTokens,
				maxBadTokens,
				defaultNull,
				defaultZ,
				defaultColor,
				defaultStyle,
				orphanModelName,
				stringName,
				enableDebug,
				encoding
			);
		}

		/// <summary>
		/// Initializes tokenizer context and parser members to their default values.
		/// </summary>
		/// <param name="fileName">Path of 12D data file to be read.</param>
		/// <param name="useMemory">
		/// True when the parser should attempt to load the entire file into memory
		/// at one time or false to read the file in a stream of smaller chunks.
		/// Stream-oriented reading is much faster for large files.
		/// </param>
		/// <param name="ignoreWhitespace">
		/// True when whitespace should be ignored in the tokenizer's processing.
		/// False when whitespace should be preserved.
		/// </param>
		/// <param name="ignoreEndOfLine">
		/// True when end of line characters should be ignored. False when whitespace should be preserved.
		/// </param>
		/// <param name="ignoreComments">
		/// True when comments according to the 12D definition should be completely ignored by the tokenizer.
		/// False when comments should be preserved.
		/// </param>
		/// <param name="ignoreAttributes">
		/// True when named/user attributes should be skipped during parsing. Skipped attributes may be more
		/// easily handled loosely in applications specific to handling user attribute information.
		/// </param>
		/// <param name="ignoreOrphans">
		/// True when stray 12D string elements not belonging to particular models may not be preserved,
		/// i.e. when these parsed strings are ignored and not preserved.
		/// </param>
		/// <param name="ignoreNameless">
		/// True when 12D string elements with no names may not be preserved, otherwise false,
		/// i.e. when nameless strings are ignored and not preserved.
		/// </param>
		/// <param name="ignoreDuplicates">
		/// True when duplicate 12D string elements may be skipped otherwise false,
		/// i.e. when duplicate 12D string elements are to be ignored and not preserved.
		/// </param>
		/// <param name="storeTokens">
		/// True when the tokens should be accumulated for subsequent processing
		/// or false when the tokens should be discarded after parsing.
		/// </param>
		/// <param name="maxBadTokens">
		/// Maximum limit of tokens considered "bad tokens" during parsing.
		/// After the maximum limit the parser should stop gathering error info on bad tokens.
		/// </param>
		/// <param name="defaultNull">
		/// Default "nulling" value of string elements. This value
		/// is used when not string element data is ever scanned and no other value is provided.
		/// </param>
		/// <param name="defaultZ">
		/// Default Z value of string elements. This value is the default
		/// Z value or elevation to be used for 12D elements that do not
		/// have a Z or elevation value.
		/// </param>
		/// <param name="defaultColor">
		/// Name of default 12D string element color. This value is used
		/// when no other value is provided.
		/// </param>
		/// <param name="defaultStyle">
		/// Name of the default 12D element style. This value
		/// is used when no other value is provided.
		/// </param>
		/// <param name="orphanModelName">
		/// Name of orphan model to be used when no model is specified and the orphan model isn't
		/// ignored/preserved.
		/// </param>
		/// <param name="stringName">
		/// Name of unnamed 12D elements to be used when no specified name is available and the
		/// name-less elements ignored/preservedare preserved.
		/// </param>
		/// <param name="enableDebug">
		/// True when debugging console output should be enabled or false when debugging console output
		/// should be diabled.
		/// </param>
		/// <param name="encoding">
		/// Text encoding to be used when parsing 12D string format file data.
		/// </param>
		private void Initialize(
			string fileName,
			bool useMemory,
			bool ignoreWhitespace,
			bool ignoreEndOfLine,
			bool ignoreComments,
			bool ignoreAttributes,
			bool ignoreOrphans,
			bool ignoreNameless,
			bool ignoreDuplicates,
			bool storeTokens,
			int maxBadTokens,
			double defaultNull,
			double defaultZ,
			string defaultColor,
			string defaultStyle,
			string orphanModelName,
			string stringName,
			bool enableDebug,
			Encoding encoding
		)
		{
			// Reading and lexing options (file, memory versus streaming, whitespace, end of line,
			// comments, encoding) go to the tokenizer. Everything else stays with the parser.
			_tokenizer.Initialize(fileName, useMemory, ignoreWhitespace, ignoreEndOfLine, ignoreComments, encoding);

			// The parser's options are kept in public properties and read only when ParseRoot and
			// GetModelHierarchy run, so a caller may still change them between construction and
			// parsing.
			IgnoreNamedAttributes = ignoreAttributes;
			IgnoreOrphanElements = ignoreOrphans;
			IgnoreNamelessElements = ignoreNameless;
			IgnoreDuplicateElements = ignoreDuplicates;
			IsStoringTokens = storeTokens;
			MaximumBadTokens = maxBadTokens;
			DefaultNullValue = defaultNull;
			DefaultZValue = defaultZ;
			DefaultColorName = defaultColor;
			DefaultStyleName = defaultStyle;
			DefaultOrphanModelName = orphanModelName;
			DefaultStringName = stringName;
			EnableDebugOutput = enableDebug;
		}

		/// <summary>
		/// Scans the whole 12D text file into tokens, storing them when IsStoringTokens is set,
		/// and reports progress to the OnProgress handlers while scanning.
		/// </summary>
		public void Parse()
		{
			// FileInfo.Length throws FileNotFoundException when the file does not exist, so a
			// missing file fails here before any event is raised. An empty file returns silently
			// because the progress step below divides by the length.
			FileInfo fileInfo = new(_tokenizer.FileName);
			if (fileInfo.Length <= 0)
			{
				// Do not raise any progress or completion events, NET APIs do not handle 0 length or 0 range.
				return;
			}

			// Progress is a percentage: _progressStep converts a token position into percent of
			// file length, and _progressNext is the next whole percent to report. For example,
			// with a 2,000-byte file the step is 100 / 2000 = 0.05, so a token at position 30
			// scores 1.5.
			_progressNext = 1.0f;
			_progressStep = 100.0f / fileInfo.Length;

			// The handler list is captured once here and used for both the start and the finish
			// events. The in-loop events read OnProgress again each time, so a handler added
			// during parsing still gets intermediate reports.
			EventHandler<FormatParserProgressEventArgs> eventHandler = OnProgress;
			// An all-zero event marks the start of the scan. The same all-zero arguments are
			// raised again at the end, so handlers can only tell start from finish by the order in
			// which the two arrive.
			eventHandler?.Invoke(this, new FormatParserProgressEventArgs(0, 0, 0, 0));

			// The do-while runs the body once more for the token that ends the loop, so the EOF
			// token is also stored and checked for progress.
			FormatToken token = null;
			_tokenizer.Start();
			do
			{
				// Next returns every token in sequence with no structure handling. Parse is a flat
				// scan that builds no elements or models.
				token = _tokenizer.Next();

				if (IsStoringTokens)
				{
					_tokens.Add(token);
				}

				// At most one percent is reported per token. In the 2,000-byte example,
				// _progressNext starts at 1: the token at position 30 (1.5 > 1) reports 1 and
				// moves the mark to 2, and a token at position 100 (5.0 > 2) then reports only 2.
				// Reports therefore trail the true position when tokens are large.
				if (token.Position * _progressStep > _progressNext)
				{
					OnProgress?.Invoke(
						this,
						new FormatParserProgressEventArgs(token.Line, token.Column, token.Position, (int)_progressNext)
					);
					_progressNext++;
				}
			} while (token.Kind != FormatTokenKind.EOF);

			// Stop is paired with the Start above and runs only after the EOF token has been seen.
			_tokenizer.Stop();

			eventHandler?.Invoke(this, new FormatParserProgressEventArgs(0, 0, 0, 0));
		}

		/// <summary>
		/// Processes a 12D string format data file and its root content: strings, models, TINs and the
		/// root-level null value, colour, style and breakline settings. The string elements found are kept
		/// and later organized into models by GetModelHierarchy.
		/// </summary>
		public void ParseRoot()
		{
			// The same empty-file guard as in Parse. Here it also skips resetting the root
			// defaults and resolving the default names, so those keep whatever values they had
			// before.
			FileInfo fileInfo = new(_tokenizer.FileName);
			if (fileInfo.Length <= 0)
			{
				// Do not raise any progress or completion events, NET APIs do not handle 0 length or 0 range.
				return;
			}

			// Root-specific setup can be processed here. Defaults are pushed into these structures
			// when inline scan results from the root content are not explicitly set and strings are
			// available for processing.
			_currentRootBreaklineType = BreaklineType.None;
			// Strings before the first MODEL of this run have no current model.
			_currentModel = null;
			// Each ParseRoot run restarts the root defaults from the configured properties. Root
			// NULL, COLOUR, STYLE and BREAKLINE keywords found later change them only for the
			// strings that come after those keywords.
			_currentRootNullValue = DefaultNullValue;
			_currentRootColorName = DefaultColorName;
			_currentRootStyleName = DefaultStyleName;

			// A missing orphan model name is filled from the localized resources and written back
			// into the public property, so callers see the name that was actually used.
			if (string.IsNullOrEmpty(DefaultOrphanModelName))
			{
				DefaultOrphanModelName = Localizer.GetString(nameof(DefaultOrphanModelName));
			}

			// GetModelHierarchy uses this copy, not the property, so changing
			// DefaultOrphanModelName after ParseRoot has no effect on where orphans are placed.
			_defaultOrphanModelName = DefaultOrphanModelName;

			if (string.IsNullOrEmpty(DefaultStringName))
			{
				// As with the orphan model name, an empty default element name is replaced with a
				// localized one and written back into the property.
				DefaultStringName = Localizer.GetString("DefaultNamelessElementName");
			}

			// This copy is what GetModelHierarchy gives to elements whose name is empty.
			_defaultStringName = DefaultStringName;

			// ParseRoot starts the mark at 0 instead of 1, so the first token with a positive
			// position raises a 0 percent report. For example, with a 2,000-byte file a token at
			// position 10 scores 0.5 > 0.
			_progressNext = 0;
			_progressStep = 100.0f / fileInfo.Length;

			EventHandler<FormatParserProgressEventArgs> eventHandler = OnProgress;
			eventHandler?.Invoke(this, new FormatParserProgressEventArgs(0, 0, 0, 0));

			_tokenizer.Start();
			bool isDone = false;
			while (!isDone)
			{
				FormatToken token = null;

				// Each root handler below consumes its keyword's value or whole block before
				// returning, so the next token read here should again be a root-level keyword.
				token = _tokenizer.NextWithinDepth();

				if (token.Position * _progressStep > _progressNext)
				{
					OnProgress?.Invoke(this, new FormatParserProgressEventArgs(token.Line, token.Column, token.Position, (int)_progressNext));
					_progressNext++;
				}

				switch (token.Kind)
				{
					// The EOF token is the only way this loop ends. Unknown or malformed root
					// content is recorded and skipped over, one token at a time.
					case FormatTokenKind.EOF:
						{
							// The end of the file terminates the loop; the EOF token is stored but not as a bad token.
							if (IsStoringTokens)
							{
								_tokens.Add(token);
							}
							isDone = true;
							break;
						}
					case FormatTokenKind.Word:
						{
							// Root keywords are matched after upper-casing. Each handler returns
							// false on malformed input, but the result is ignored here and
							// scanning simply continues with the next root token.
							switch (token.RawValue.ToUpperInvariant())
							{
								case KwString:
									{
										HandOffRootKeywordString(token);
										break;
									}
								case KwModel:
									{
										HandOffRootKeywordModel(token);
										break;
									}
								case KwTin:
									{
										HandOffRootKeywordTin(token);
										break;
									}
								case KwFullTin:
									{
										HandOffRootKeywordFullTin(token);
										break;
									}
								case KwSuperTin:
									{
										HandOffRootKeywordSuperTin(token);
										break;
									}
								case KwNull:
									{
										HandOffRootKeywordNull(token);
										break;
									}
								case KwColour:
									{
										HandOffRootKeywordColour(token);
										break;
									}
								case KwStyle:
									{
										HandOffRootKeywordStyle(token);
										break;
									}
								case KwBreakline:
									{
										HandOffRootKeywordBreakline(token);
										break;
									}
								default:
									{
										// An unknown root word is flagged with its text and
										// position and stored as bad. Only that single token is
										// skipped, so a block that follows an unknown keyword is
										// then read token by token as further root input.
										token.IsUnexpected = true;
										token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInRoot"), token.RawValue, token.Line, token.Column);
										StoreBadToken(token);
										break;
									}
							}

							break;
						}
					default:
						{
							// Any non-Word token at the root, such as a number or a stray block
							// delimiter, is recorded with its kind, text and position, and
							// scanning continues.
							token.IsUnexpected = true;
							token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInRoot"), token.Kind, token.RawValue, token.Line, token.Column);
							StoreBadToken(token);
							break;
						}
				}
			}

			// Stop runs only after EOF. The elements and models that were found stay in memory
			// until GetModelHierarchy collects and clears them.
			_tokenizer.Stop();

			// The closing all-zero event goes only to the handlers captured at the start of the
			// call.
			eventHandler?.Invoke(this, new FormatParserProgressEventArgs(0, 0, 0, 0));
		}

		/// <summary>
		/// Adds the token to the list of all tokens and the list of tokens that 
		/// generated an unexpected result during the parser processing according to the FormatParser rules.
		/// Users of the parse results should consider the set of bad tokens
		/// as an indicator that a file may need to be re-parsed with different FormatParser options or that the
		/// file may need to be examined for bad data.
		/// </summary>
		/// <param name="token">Token produced in the parse process.</param>
		public void StoreBadToken(FormatToken token)
		{
			// The cap applies only to the diagnostic list. For example, with MaximumBadTokens at
			// 100 the first 100 bad tokens are kept and later ones are dropped, and with 0 none
			// are kept. Parsing itself never stops because of the count.
			if (_badTokens.Count < MaximumBadTokens)
			{
				_badTokens.Add(token);
			}

			// A bad token is also appended to the full token list, in the order it was found, when
			// tokens are being stored, so a stored stream shows errors in place.
			if (IsStoringTokens)
			{
				_tokens.Add(token);
			}
		}

		/// <summary>
		/// Marks the token as unexpected and stores the token in the tokenizer containers. The tokenizer
		/// pushback operations are undone to the start of the current result to provide an ability to process
		/// parser analysis better in later phases. The token provided is marked as unexpected for inspection by
		/// users of the format parser.
		/// </summary>
		/// <param name="token">Token produced in the parse process.</param>
		/// <returns>False.</returns>
		public bool HandleUnexpectedToken(FormatToken token)
		{
			// UndoNextAll is called before the token is recorded, so the tokenizer's pending
			// pushback state is unwound first; the token is then stored as bad.
			_tokenizer.UndoNextAll();

			token.IsUnexpected = true;

			StoreBadToken(token);

			// Always false, so handlers can end with "return HandleUnexpectedToken(...)" and
			// report failure in one statement.
			return false;
		}

		/// <summary>
		/// Calls HandleUnexpected token and sets the provided error condition in the token.
		/// </summary>
		/// <param name="token">Token produced in the parse process.</param>
		/// <param name="errorCondition">Description of the error condition.</param>
		/// <returns>False.</returns>
		public bool HandleUnexpectedToken(FormatToken token, string errorCondition)
		{
			// The error text is set after the shared handling has run, so it overwrites any
			// ErrorCondition the token already carried.
			HandleUnexpectedToken(token);
			token.ErrorCondition = errorCondition;
			return false;
		}

		/// <summary>
		/// Sets the indicated key/val pair properties in the input tokens and stores these
		/// tokens in the collection of all tokens when tokens are being stored.
		/// This method serves to simplify most calling code that handles key/val pair properties.
		/// </summary>
		/// <param name="keywordToken">A keyword token assumed to have the specific kind as indicated by the kind argument.</param>
		/// <param name="keywordKind">FormatTokenKind to be set as the specific kind of the keyword token.</param>
		/// <param name="valueToken">The value token; its specific kind is set to KeyValPairValue.</param>
		public void HandleAcceptedKeyValPairTokens(FormatToken keywordToken, FormatTokenKind keywordKind, FormatToken valueToken)
		{
			// The keyword text is dropped because the role of the token is now carried by
			// SpecificKind. Anything that reads RawValue from a stored keyword token after this
			// point gets null.
			keywordToken.RawValue = null;
			keywordToken.SpecificKind = keywordKind;

			// Value tokens keep their RawValue, and their Kind is left as scanned. Only
			// SpecificKind marks them as the value half of a pair.
			valueToken.SpecificKind = FormatTokenKind.KeyValPairValue;

			if (IsStoringTokens)
			{
				_tokens.Add(keywordToken);
				_tokens.Add(valueToken);
			}
		}

		/// <summary>
		/// Processes tokens presumed to belong to a key/val pair grouping where keywordToken is the keyword
		/// and the next token must be "string-convertible", usually of kind QuotedString or Word. On success
		/// both tokens are accepted as a key/val pair; otherwise the value token is handled as unexpected.
		/// </summary>
		/// <param name="keywordToken">Key/val pair keyword token.</param>
		/// <param name="kind">Precise kind for the keyword token.</param>
		/// <returns>The valueToken (aka "the value") when the next token matches the FormatToken.IsKindStringConvertible()
		/// call otherwise null.</returns>
		public FormatToken HandOffKeyValPairKeywordStringConvertible(FormatToken keywordToken, FormatTokenKind kind)
		{
			// Peek examines the value without consuming it. On success Next then consumes the same
			// token, so a valid value is removed from the input exactly once. A bad value is only
			// recorded: nothing was consumed, and the enclosing block scan goes on from here.
			FormatToken valueToken = _tokenizer.Peek();
			if (!valueToken.IsKindStringConvertible)
			{
				valueToken.IsUnexpected = true;
				valueToken.ErrorCondition = Localizer.GetString("TokErrNotStringConvertible");
				StoreBadToken(valueToken);
				return null;
			}

			// Consumes the token that was just peeked. The returned token is ignored because it is
			// valueToken.
			_tokenizer.Next();

			HandleAcceptedKeyValPairTokens(keywordToken, kind, valueToken);

			return valueToken;
		}

		/// <summary>
		/// Processes tokens presumed to belong to a key/val pair grouping where keywordToken is the keyword
		/// and the next token must be a Number that converts to a numerical value. On success both tokens are
		/// accepted as a key/val pair; otherwise the value token is handled as unexpected.
		/// </summary>
		/// <param name="keywordToken">Key/val pair keyword token.</param>
		/// <param name="kind">Precise kind for the keyword token.</param>
		/// <returns>The valueToken (aka "the value") when the next token matches the FormatTokenKind.Number
		/// call otherwise null.</returns>
		public FormatToken HandOffKeyValPairKeywordNumber(FormatToken keywordToken, FormatTokenKind kind)
		{
			FormatToken valueToken = _tokenizer.Peek();
			// The check has two stages: the scanner must have classed the token as Number, and the
			// conversion must then succeed. A failure at either stage leaves the token unconsumed
			// and returns null.
			if (valueToken.Kind != FormatTokenKind.Number)
			{
				HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNaN"));
				return null;
			}

			if (!valueToken.ConvertToNumericalValue())
			{
				HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNumberConversionFailure"));
				return null;
			}

			_tokenizer.Next();

			HandleAcceptedKeyValPairTokens(keywordToken, kind, valueToken);

			return valueToken;
		}

		/// <summary>
		/// Processes tokens presumed to belong to a key/val pair grouping where keywordToken is the keyword
		/// and the next token must be a Number that converts to a boolean value. On success both tokens are
		/// accepted as a key/val pair; otherwise the value token is handled as unexpected.
		/// </summary>
		/// <param name="keywordToken">Key/val pair keyword token.</param>
		/// <param name="kind">Precise kind for the keyword token.</param>
		/// <returns>The valueToken (aka "the value") when the next token matches the FormatTokenKind.Number
		/// call otherwise null.</returns>
		public FormatToken HandOffKeyValPairKeywordBoolean(FormatToken keywordToken, FormatTokenKind kind)
		{
			// Same two-stage check as the number helper, but the Number token must convert to a
			// boolean. What counts as true or false is decided inside ConvertToBooleanValue.
			FormatToken valueToken = _tokenizer.Peek();
			if (valueToken.Kind != FormatTokenKind.Number)
			{
				HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNaN"));
				return null;
			}

			if (!valueToken.ConvertToBooleanValue())
			{
				HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrBooleanConversionFailure"));
				return null;
			}

			_tokenizer.Next();

			HandleAcceptedKeyValPairTokens(keywordToken, kind, valueToken);

			return valueToken;
		}

		/// <summary>
		/// Processes tokens presumed to belong to a key/val pair grouping where keywordToken is the keyword
		/// and the next token must be "string-convertible". A value starting with 'F' or '0' sets the boolean
		/// value to false, one starting with 'T' or '1' sets it to true.
		/// </summary>
		/// <param name="keywordToken">Key/val pair keyword token.</param>
		/// <param name="kind">Precise kind for the keyword token.</param>
		/// <returns>The valueToken (aka "the value") when the next token matches the FormatToken.IsKindStringConvertible()
		/// call otherwise null.</returns>
		public FormatToken HandOffKeyValPairKeywordComplexBoolean(FormatToken keywordToken, FormatTokenKind kind)
		{
			FormatToken valueToken = _tokenizer.Peek();
			if (!valueToken.IsKindStringConvertible)
			{
				HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotStringConvertible"));
				return null;
			}

			// Only the first character decides, after upper-casing. "true", "T" and "1" give true,
			// while "False", "f" and "0" give false. Any other first character, for example "YES",
			// or an empty value leaves BooleanValue unchanged, yet the pair is still accepted and consumed.
			switch (valueToken.RawValue.ToUpperInvariant().FirstOrDefault())
			{
				case 'F':
				case '0':
					valueToken.BooleanValue = false;
					break;
				case 'T':
				case '1':
					valueToken.BooleanValue = true;
					break;
			}

			_tokenizer.Next();

			HandleAcceptedKeyValPairTokens(keywordToken, kind, valueToken);

			return valueToken;
		}

		/// <summary>
		/// Processes tokens presumed to belong to a key/val pair grouping where keywordToken is the keyword
		/// and the next token must be "string-convertible". A value starting with 'L' sets the boolean
		/// value to false, one starting with 'R' sets it to true.
		/// </summary>
		/// <param name="keywordToken">Key/val pair keyword token.</param>
		/// <param name="kind">Precise kind for the keyword token.</param>
		/// <returns>The valueToken (aka "the value") when the next token matches the FormatToken.IsKindStringConvertible()
		/// call otherwise null.</returns>
		public FormatToken HandOffKeyValPairKeywordBooleanLeftRight(FormatToken keywordToken, FormatTokenKind kind)
		{
			FormatToken valueToken = _tokenizer.Peek();
			if (!valueToken.IsKindStringConvertible)
			{
				HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotStringConvertible"));
				return null;
			}

			// Only the first character decides: "left" or "L" gives false, and "Right" or "r"
			// gives true. Any other value leaves BooleanValue as it was, and the pair is still
			// accepted.
			switch (valueToken.RawValue.ToUpperInvariant().FirstOrDefault())
			{
				case 'L':
					{
						valueToken.BooleanValue = false;
						break;
					}
				case 'R':
					{
						valueToken.BooleanValue = true;
						break;
					}
			}

			_tokenizer.Next();

			HandleAcceptedKeyValPairTokens(keywordToken, kind, valueToken);

			return valueToken;
		}

		/// <summary>
		/// Processes tokens presumed to belong to a key/val pair grouping. These tokens are a special case because the key/val pair
		/// values are explicitly checked for some predetermined values (as defined in 12D data string format struction). This method
		/// returns a result as defined in the called BreaklineTypeExtensions function.
		/// </summary>
		/// <param name="keywordToken">FormatToken for the presumed keyword token.</param>
		/// <returns>BreaklineType value associated with the value FormatToken that is paired with the bililne keyword token.</returns>
		public BreaklineType HandOffKeyValPairKeywordBreakline(FormatToken keywordToken)
		{
			FormatToken valueToken = _tokenizer.Peek();
			// This check is IsKindStringWord, not the IsKindStringConvertible check used by the
			// string helpers. The error message says a Word or quoted string is expected. On
			// failure BreaklineType.None is returned in place of null.
			if (!valueToken.IsKindStringWord)
			{
				HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotWordOrQuotedString"));
				return BreaklineType.None;
			}

			_tokenizer.Next();

			HandleAcceptedKeyValPairTokens(keywordToken, FormatTokenKind.KeyValPairBreakline, valueToken);

			// The enum value comes from the raw text through BreaklineTypeExtensions, after the
			// tokens have already been accepted. Text that the extension does not recognize is
			// still accepted as a key/value pair.
			return BreaklineTypeExtensions.ConvertToBreaklineType(valueToken.RawValue);
		}

		/// <summary>
		/// Processes tokens presumed to belong to a key/val pair grouping. These tokens are a special case because the key/val pair
		/// values are explicitly checked for some predetermined values (as defined in 12D data string format struction). This method
		/// returns a result as defined in the called TextJustificationExtensions function.
		/// </summary>
		/// <param name="keywordToken">FormatToken for the presumed keyword token.</param>
		/// <returns>TextJustification value associated with the value FormatToken that is paired with the justify keyword token.</returns>
		public TextJustification HandOffKeyValPairKeywordJustify(FormatToken keywordToken)
		{
			FormatToken valueToken = _tokenizer.Peek();
			if (!valueToken.IsKindStringWord)
			{
				HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotWordOrQuotedString"));
				// A malformed justification falls back to TextJustification.Default, so callers
				// get a usable value and the problem is recorded only in BadTokens.
				return TextJustification.Default;
			}

			_tokenizer.Next();

			HandleAcceptedKeyValPairTokens(keywordToken, FormatTokenKind.KeyValPairJustify, valueToken);

			return TextJustificationExtensions.ConvertToTextJustification(valueToken.RawValue);
		}

		/// <summary>
		/// Processes tokens presumed to belong to a key/val pair grouping. These tokens are a special case because the key/val pair
		/// values are explicitly checked for some predetermined values (as defined in 12D data string format struction). This method
		/// returns a result as defined in the called SpiralTypeExtensions function.
		/// </summary>
		/// <param name="keywordToken">FormatToken for the presumed keyword token.</param>
		/// <returns>SpiralType value associated with the value FormatToken that is paired with the spiral type keyword token.</returns>
		public SpiralType HandOffKeyValPairKeywordSpiralType(FormatToken keywordToken)
		{
			FormatToken valueToken = _tokenizer.Peek();
			if (!valueToken.IsKindStringWord)
			{
				HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotWordOrQuotedString"));
				// A malformed spiral type yields SpiralType.Unknown. As with the other enum
				// helpers, a value that is a word but is not recognized still gets accepted and
				// converted.
				return SpiralType.Unknown;
			}

			_tokenizer.Next();

			HandleAcceptedKeyValPairTokens(keywordToken, FormatTokenKind.KeyValPairSpiralType, valueToken);

			return SpiralTypeExtensions.ConvertToSpiralType(valueToken.RawValue);
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the root-level "NULL" keyword and its numerical value,
		/// which becomes the null value of subsequently created root strings.
		/// </summary>
		/// <param name="keywordToken">The "NULL" keyword token.</param>
		/// <returns>True when the value was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordNull(FormatToken keywordToken)
		{
			// Unlike the block helpers, the root value handlers consume the value with Next
			// straight away, inside an UndoStart/UndoEnd span. On failure HandleUnexpectedToken
			// calls UndoNextAll before UndoEnd is reached.
			_tokenizer.UndoStart();

			FormatToken valueToken = _tokenizer.Next();

			if (valueToken.Kind != FormatTokenKind.Number)
			{
				return HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNaN"));
			}

			HandleAcceptedKeyValPairTokens(keywordToken, FormatTokenKind.KeyValPairNull, valueToken);

			_tokenizer.UndoEnd();

			// The pair is accepted before conversion. If the conversion fails, the value token is
			// recorded as bad and _currentRootNullValue keeps its earlier value. For example,
			// "NULL -999" gives every later root string the null value -999.
			valueToken.ConvertToNumericalValue();

			if (valueToken.FailedConversion)
			{
				StoreBadToken(valueToken);
				return false;
			}

			_currentRootNullValue = valueToken.NumericalValue;
			return true;
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the root-level "COLOUR" keyword and its value,
		/// which becomes the color name of subsequently created root strings.
		/// </summary>
		/// <param name="keywordToken">The "COLOUR" keyword token.</param>
		/// <returns>True when the value was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordColour(FormatToken keywordToken)
		{
			_tokenizer.UndoStart();

			FormatToken valueToken = _tokenizer.Next();

			if (!valueToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			HandleAcceptedKeyValPairTokens(keywordToken, FormatTokenKind.KeyValPairColour, valueToken);

			_tokenizer.UndoEnd();

			// Takes effect for every root string created after this keyword, until another COLOUR
			// appears. Strings created earlier keep the colour they were given.
			_currentRootColorName = valueToken.RawValue;
			return true;
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the root-level "STYLE" keyword and its value,
		/// which becomes the style name of subsequently created root strings.
		/// </summary>
		/// <param name="keywordToken">The "STYLE" keyword token.</param>
		/// <returns>True when the value was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordStyle(FormatToken keywordToken)
		{
			_tokenizer.UndoStart();

			FormatToken valueToken = _tokenizer.Next();

			if (!valueToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			HandleAcceptedKeyValPairTokens(keywordToken, FormatTokenKind.KeyValPairStyle, valueToken);

			_tokenizer.UndoEnd();

			// Applies to later root strings only, in the same way as COLOUR.
			_currentRootStyleName = valueToken.RawValue;
			return true;
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the root-level "BREAKLINE" keyword and its value,
		/// which becomes the breakline type of subsequently created root strings.
		/// </summary>
		/// <param name="keywordToken">The "BREAKLINE" keyword token.</param>
		/// <returns>True when the value was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordBreakline(FormatToken keywordToken)
		{
			_tokenizer.UndoStart();

			FormatToken valueToken = _tokenizer.Next();

			// Requires IsKindStringWord, although the error message reused here refers to
			// string-convertible tokens.
			if (!valueToken.IsKindStringWord)
			{
				return HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			HandleAcceptedKeyValPairTokens(keywordToken, FormatTokenKind.KeyValPairBreakline, valueToken);

			_tokenizer.UndoEnd();

			// Becomes the breakline type of every root string created after this keyword.
			// ParseRoot resets it to BreaklineType.None at the start of each run.
			_currentRootBreaklineType = BreaklineTypeExtensions.ConvertToBreaklineType(valueToken.RawValue);

			return true;
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the "MODEL" keyword, followed either by a model name
		/// or by a Data block. The model found or created becomes the current model for subsequent root strings.
		/// </summary>
		/// <param name="keywordToken">The "MODEL" keyword token.</param>
		/// <returns>True when the model was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordModel(FormatToken keywordToken)
		{
			// MODEL has two forms: "MODEL name" switches the current model, and "MODEL { ... }"
			// defines a model with a name, times and attributes. A peek at the next token chooses
			// between them without consuming it.
			FormatToken valueToken = _tokenizer.Peek();

			if (valueToken.Kind == FormatTokenKind.DataBlockStart)
			{
				return HandOffRootKeywordModelBlock(keywordToken);
			}

			_tokenizer.UndoStart();

			valueToken = _tokenizer.Next();

			if (!valueToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			HandleAcceptedKeyValPairTokens(keywordToken, FormatTokenKind.KeywordModel, valueToken);

			_tokenizer.UndoEnd();

			// Names are matched without regard to case, so "MODEL roads" after "MODEL Roads" makes
			// the existing model current again. Either way the model becomes the parent of every
			// root string that follows.
			_currentModel = GetOrCreateModel(valueToken.RawValue, null, null, null, null);
			return true;
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the "MODEL" keyword at the specific token context
		/// with a Data block containing a name, times, attributes and drawables. The model found or created
		/// becomes the current model for subsequent root strings.
		/// </summary>
		/// <param name="modelKeywordToken">The "MODEL" keyword token.</param>
		/// <returns>True when the model was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordModelBlock(FormatToken modelKeywordToken)
		{
			FormatToken token = null;
			FormatToken dataBlockStart = null;
			FormatToken dataBlockEnd = null;
			FormatToken nameToken = null;
			FormatToken createdToken = null;
			FormatToken updatedToken = null;
			NamedAttributeContainer namedAttributes = null;

			// The caller's peek has already shown that this is a DataBlockStart, so it is consumed
			// without checking.
			dataBlockStart = _tokenizer.Next();

			// Remove the keyword from this superstructure of all strings to make room for specific kinds.
			modelKeywordToken.RawValue = null;
			// The keyword token is stored here, before the block is scanned, so in the stored
			// stream it comes before any tokens added while the block is read.
			modelKeywordToken.SpecificKind = FormatTokenKind.KeywordModel;

			if (IsStoringTokens)
			{
				_tokens.Add(modelKeywordToken);
			}

			// currentDepth counts nested blocks inside the model block, so keys are taken only at
			// its top level. The loop ends at the block's own closing token, at EOF, or as soon as
			// NAME, TIME_CREATED and TIME_UPDATED have all been found.
			int currentDepth = 0;
			bool isBlockClosed = false;
			_tokenizer.UndoStart();
			while (!isBlockClosed && (nameToken == null || createdToken == null || updatedToken == null))
			{
				token = _tokenizer.Next();
				switch (token.Kind)
				{
					case FormatTokenKind.Word:
						{
							// Words inside nested blocks are ignored, so a NAME inside a DRAWABLES
							// or other sub-block cannot rename the model.
							if (currentDepth == 0)
							{
								switch (token.RawValue.ToUpperInvariant())
								{
									case KwName:
										{
											// Only the first occurrence of each key counts. A
											// repeated NAME is skipped, and its value token is
											// then read by the loop like any other token, ignored
											// unless it happens to be a keyword itself.
											if (nameToken != null)
											{
												break;
											}

											nameToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairName);
											break;
										}
									case KwTimeCreated:
										{
											if (createdToken != null)
											{
												break;
											}

											createdToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeCreated);
											break;
										}
									case KwTimeUpdated:
										{
											if (updatedToken != null)
											{
												break;
											}

											updatedToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeUpdated);
											break;
										}
									case KwAttributes:
										// Attributes are read only if they appear before the scan
										// stops early. For example, in MODEL { NAME "M"
										// TIME_CREATED "a" TIME_UPDATED "b" ATTRIBUTES {...} } the
										// loop ends after TIME_UPDATED, and the attributes block
										// is then skipped with the rest of the model block.
										namedAttributes = HandOffNamedAttributes(token, dataBlockStart);
										break;
									case KwDrawables:
										// DRAWABLES content is not modelled. Its whole block,
										// nested content included, is skipped so that it does not
										// affect currentDepth.
										HandOffIgnoredBlock();
										break;
								}
							}
							break;
						}
					case FormatTokenKind.DataBlockStart:
						{
							++currentDepth;
							break;
						}
					case FormatTokenKind.DataBlockEnd:
						{
							// A closing token at depth 0 belongs to the model block itself. Deeper
							// ones close nested blocks and only lower the count.
							if (currentDepth == 0)
							{
								isBlockClosed = true;
								break;
							}
							--currentDepth;
							break;
						}
					case FormatTokenKind.EOF:
						{
							isBlockClosed = true;
							break;
						}
				}
			}

			// EOF inside the block marks both the MODEL keyword and the EOF token as bad. No model
			// is created and the current model is unchanged.
			if (token.Kind == FormatTokenKind.EOF)
			{
				_tokenizer.UndoNextAll();
				token.IsUnexpected = true;
				modelKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnexpectedEOFInModel"), token.Line, token.Column, modelKeywordToken.Line, modelKeywordToken.Column);
				StoreBadToken(modelKeywordToken);
				StoreBadToken(token);
				return false;
			}
			else if (token.Kind == FormatTokenKind.DataBlockEnd)
			{
				dataBlockEnd = token;
			}
			else
			{
				// The loop can stop early only right after a key found at depth 0, so currentDepth
				// is 0 here, and this call skips the rest of the block up to its own closing
				// token.
				dataBlockEnd = _tokenizer.NextDataBlockEnd(currentDepth);
				if (dataBlockEnd.Kind == FormatTokenKind.EOF)
				{
					_tokenizer.UndoNextAll();
					modelKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrNotFoundDataEndInModel"), dataBlockEnd.Line, dataBlockEnd.Column, modelKeywordToken.Line, modelKeywordToken.Column);
					StoreBadToken(modelKeywordToken);
					return false;
				}
			}

			// A model block without NAME is rejected after its whole extent has been consumed, so
			// root scanning resumes after the block. The current model stays as it was.
			if (nameToken == null)
			{
				_tokenizer.UndoNextAll();
				modelKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrNotFoundNameInModel"), token.Line, token.Column, modelKeywordToken.Line, modelKeywordToken.Column);
				StoreBadToken(modelKeywordToken);
				return false;
			}

			_tokenizer.UndoEnd();

			// When the model already exists, its earlier block tokens and times are kept, because
			// GetOrCreateModel ignores the new ones.
			_currentModel = GetOrCreateModel(nameToken.RawValue, dataBlockStart, dataBlockEnd, createdToken, updatedToken);
			// Attributes replace the model's container only when the parse succeeded (non-null)
			// and found something (non-empty). This applies to an existing model as well,
			// overwriting the container it already had.
			if (namedAttributes != null && !namedAttributes.IsEmpty)
			{
				_currentModel.AttributeContainer = namedAttributes;
			}

			return true;
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the "STRING" keyword at the specific token context
		/// with a Data block and optional name and model definition. This routine represents the handler
		/// for the string top-level data on a per-instance basis. Any number of these instances can occur in the root of 
		/// a 12D string format file.
		/// </summary>
		/// <param name="stringKeywordToken">The "STRING" keyword token.</param>
		/// <returns>True when the string was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordString(FormatToken stringKeywordToken)
		{
			FormatToken token = null;
			FormatToken dataBlockStart = null;
			FormatToken nameToken = null;
			FormatToken modelNameToken = null;
			FormatToken dataBlockEnd = null;
			FormatToken createdToken = null;
			FormatToken updatedToken = null;

			_tokenizer.UndoStart();

			// The word after STRING is the string type, for example a dimension or line type name,
			// and must be string-convertible before anything else is read.
			FormatToken typeToken = _tokenizer.Next();

			if (!typeToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(typeToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			HandleAcceptedKeyValPairTokens(stringKeywordToken, FormatTokenKind.KeywordString, typeToken);

			// The keyword/value handling above marked the type token as a plain value. Its
			// SpecificKind is now replaced with the string-type kind that the element factory
			// switches on.
			typeToken.SpecificKind = FormatTokenKindExtensions.ConvertToStringTypeTokenKind(typeToken.RawValue);

			// An unsupported type is recorded as bad, but its block is still consumed in full, so
			// the root scan resumes after it and does not read its contents as root keywords. No
			// element is created.
			if (typeToken.SpecificKind == FormatTokenKind.StringTypeDefinitionUnsupported)
			{
				typeToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnsupportedStringTypeFound"), typeToken.Line, typeToken.Column);
				StoreBadToken(typeToken);
				dataBlockStart = _tokenizer.Peek();
				if (dataBlockStart.Kind != FormatTokenKind.DataBlockStart)
				{
					return HandleUnexpectedToken(dataBlockStart, Localizer.GetString("TokErrNotDataBlockStart"));
				}

				_tokenizer.Next();

				// NextDataBlockEnd with no depth argument skips from the opened block to its
				// matching close. Reaching EOF instead is recorded against the STRING keyword.
				dataBlockEnd = _tokenizer.NextDataBlockEnd();
				if (dataBlockEnd.Kind == FormatTokenKind.EOF)
				{
					_tokenizer.UndoNextAll();
					stringKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrNotFoundDataEndInString"), dataBlockEnd.Line, dataBlockEnd.Column, dataBlockStart.Line, dataBlockStart.Column);
					StoreBadToken(stringKeywordToken);
				}

				_tokenizer.UndoEnd();
				return false;
			}

			dataBlockStart = _tokenizer.Next();

			// A supported type must be followed directly by a block. Otherwise the token is
			// handled as unexpected and the string is dropped.
			if (dataBlockStart.Kind != FormatTokenKind.DataBlockStart)
			{
				return HandleUnexpectedToken(dataBlockStart, Localizer.GetString("TokErrNotDataBlockStart"));
			}

			int currentDepth = 0;
			bool isBlockClosed = false;
			// Same depth-tracking scan as for model blocks, but four keys are collected here:
			// NAME, MODEL, TIME_CREATED and TIME_UPDATED. Only the first of each at depth 0
			// counts.
			while (!isBlockClosed && (nameToken == null || updatedToken == null || createdToken == null || modelNameToken == null))
			{
				token = _tokenizer.Next();
				switch (token.Kind)
				{
					case FormatTokenKind.Word:
						{
							if (currentDepth == 0)
							{
								switch (token.RawValue.ToUpperInvariant())
								{
									case KwName:
										{
											if (nameToken != null)
											{
												break;
											}

											nameToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairName);
											break;
										}
									case KwModel:
										{
											if (modelNameToken != null)
											{
												break;
											}

											// An explicit MODEL inside the string block is kept as
											// the element's ModelName. GetModelHierarchy lets it
											// override the model that was current when the string
											// was read.
											modelNameToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairModel);
											break;
										}
									case KwTimeCreated:
										{
											if (createdToken != null)
											{
												break;
											}

											createdToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeCreated);
											break;
										}
									case KwTimeUpdated:
										{
											if (updatedToken != null)
											{
												break;
											}

											updatedToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeUpdated);
											break;
										}
								}
							}
							break;
						}
					case FormatTokenKind.DataBlockStart:
						{
							++currentDepth;
							break;
						}
					case FormatTokenKind.DataBlockEnd:
						{
							if (currentDepth == 0)
							{
								isBlockClosed = true;
								break;
							}
							--currentDepth;
							break;
						}
					case FormatTokenKind.EOF:
						{
							isBlockClosed = true;
							break;
						}
				}
			}

			// EOF before the block closes rejects the string and records both the keyword and the
			// EOF token. No element is created.
			if (token.Kind == FormatTokenKind.EOF)
			{
				_tokenizer.UndoNextAll();
				token.IsUnexpected = true;
				stringKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnexpectedEOFInString"), token.Line, token.Column, stringKeywordToken.Line, stringKeywordToken.Column);
				StoreBadToken(stringKeywordToken);
				StoreBadToken(token);
				return false;
			}
			else if (token.Kind == FormatTokenKind.DataBlockEnd)
			{
				dataBlockEnd = token;
			}
			else
			{
				// The scan stopped after a depth-0 key, so currentDepth is 0 and the rest of this
				// string's block is skipped up to its closing token.
				dataBlockEnd = _tokenizer.NextDataBlockEnd(currentDepth);
				if (dataBlockEnd.Kind == FormatTokenKind.EOF)
				{
					_tokenizer.UndoNextAll();
					stringKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrNotFoundDataEndInString"), dataBlockEnd.Line, dataBlockEnd.Column, stringKeywordToken.Line, stringKeywordToken.Column);
					StoreBadToken(stringKeywordToken);
					return false;
				}
			}

			if (nameToken == null)
			{
				// Any unset name is taken to be an empty string and then possibly reset by the API configuration.
				nameToken = new FormatToken(FormatTokenKind.Word, FormatTokenKind.KeyValPairName, string.Empty, 0, 0, 0);
			}

			_tokenizer.UndoEnd();

			// Both a missing NAME and an empty NAME value count as nameless. When
			// IgnoreNamelessElements is set such strings are dropped here; otherwise they keep the
			// empty name until GetModelHierarchy gives them the default name.
			if (!(IgnoreNamelessElements && string.IsNullOrEmpty(nameToken.RawValue)))
			{
				// The result is not checked. A type kind with no factory case makes
				// CreateStringElement return null without storing anything, and the string is
				// still reported as accepted.
				CreateStringElement(nameToken.RawValue, typeToken, modelNameToken, dataBlockStart, dataBlockEnd, createdToken, updatedToken);
			}

			return true;
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the "TIN" keyword at the specific token context
		/// with a Data block and optional name and time definitions. This routine represents the handler
		/// for the TIN top-level data on a per-instance basis.
		/// </summary>
		/// <param name="tinKeywordToken">The "TIN" keyword token.</param>
		/// <returns>True when the TIN was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordTin(FormatToken tinKeywordToken)
		{
			FormatToken token = null;
			FormatToken dataBlockStart = null;
			FormatToken nameToken = null;
			FormatToken modelNameToken = null;
			FormatToken dataBlockEnd = null;
			FormatToken createdToken = null;
			FormatToken updatedToken = null;

			_tokenizer.UndoStart();

			// TIN blocks have no type word, so the block must follow the keyword directly.
			dataBlockStart = _tokenizer.Next();

			if (dataBlockStart.Kind != FormatTokenKind.DataBlockStart)
			{
				return HandleUnexpectedToken(dataBlockStart, Localizer.GetString("TokErrNotDataBlockStart"));
			}

			// Remove the keyword from this superstructure of all strings to make room for specific kinds.
			tinKeywordToken.RawValue = null;
			// The keyword is marked and stored only after the block start has been checked, so a
			// malformed TIN adds no keyword token to the stream.
			tinKeywordToken.SpecificKind = FormatTokenKind.KeywordTin;

			if (IsStoringTokens)
			{
				_tokens.Add(tinKeywordToken);
			}

			int currentDepth = 0;
			bool isBlockClosed = false;
			// This scan handles NAME and the two time keys only. There is no MODEL case, so the
			// loop runs until the block's own closing token or EOF, and any ATTRIBUTES or other
			// nested content is passed over through depth counting.
			while (!isBlockClosed && (nameToken == null || createdToken == null || updatedToken == null || modelNameToken == null))
			{
				token = _tokenizer.Next();
				switch (token.Kind)
				{
					case FormatTokenKind.Word:
						{
							if (currentDepth == 0)
							{
								switch (token.RawValue.ToUpperInvariant())
								{
									case KwName:
										{
											if (nameToken != null)
											{
												break;
											}

											nameToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairName);
											break;
										}
									case KwTimeCreated:
										{
											if (createdToken != null)
											{
												break;
											}

											createdToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeCreated);
											break;
										}
									case KwTimeUpdated:
										{
											if (updatedToken != null)
											{
												break;
											}

											updatedToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeUpdated);
											break;
										}
								}
							}
							break;
						}
					case FormatTokenKind.DataBlockStart:
						{
							++currentDepth;
							break;
						}
					case FormatTokenKind.DataBlockEnd:
						{
							if (currentDepth == 0)
							{
								isBlockClosed = true;
								break;
							}
							--currentDepth;
							break;
						}
					case FormatTokenKind.EOF:
						{
							isBlockClosed = true;
							break;
						}
				}
			}

			if (token.Kind == FormatTokenKind.EOF)
			{
				_tokenizer.UndoNextAll();
				token.IsUnexpected = true;
				tinKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnexpectedEOFInTin"), token.Line, token.Column, tinKeywordToken.Line, tinKeywordToken.Column);
				StoreBadToken(tinKeywordToken);
				StoreBadToken(token);
				return false;
			}
			else if (token.Kind == FormatTokenKind.DataBlockEnd)
			{
				dataBlockEnd = token;
			}
			else
			{
				dataBlockEnd = _tokenizer.NextDataBlockEnd(currentDepth);
				if (dataBlockEnd.Kind == FormatTokenKind.EOF)
				{
					_tokenizer.UndoNextAll();
					tinKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrNotFoundDataEndInTin"), dataBlockEnd.Line, dataBlockEnd.Column, tinKeywordToken.Line, tinKeywordToken.Column);
					StoreBadToken(tinKeywordToken);
					return false;
				}
			}

			// As for strings, an unnamed TIN gets an empty name that is later replaced by the
			// default name, unless nameless elements are ignored.
			if (nameToken == null)
			{
				// Any unset name is taken to be an empty string and then possibly reset by the API configuration.
				nameToken = new FormatToken(FormatTokenKind.Word, FormatTokenKind.KeyValPairName, string.Empty, 0, 0, 0);
			}

			_tokenizer.UndoEnd();

			if (!(IgnoreNamelessElements && string.IsNullOrEmpty(nameToken.RawValue)))
			{
				// The TIN takes the same root null value, breakline type, colour and style, and
				// the same current model, that a STRING would at this point.
				CreateTinElement(nameToken.RawValue, modelNameToken, dataBlockStart, dataBlockEnd, createdToken, updatedToken);
			}

			return true;
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the "FULL_TIN" keyword at the specific token context
		/// with a Data block and optional name and time definitions. This routine represents the handler
		/// for the full TIN top-level data on a per-instance basis.
		/// </summary>
		/// <param name="fullTinKeywordToken">The "FULL_TIN" keyword token.</param>
		/// <returns>True when the full TIN was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordFullTin(FormatToken fullTinKeywordToken)
		{
			FormatToken token = null;
			FormatToken dataBlockStart = null;
			FormatToken nameToken = null;
			FormatToken modelNameToken = null;
			FormatToken dataBlockEnd = null;
			FormatToken createdToken = null;
			FormatToken updatedToken = null;

			_tokenizer.UndoStart();

			dataBlockStart = _tokenizer.Next();

			if (dataBlockStart.Kind != FormatTokenKind.DataBlockStart)
			{
				return HandleUnexpectedToken(dataBlockStart, Localizer.GetString("TokErrNotDataBlockStart"));
			}

			// Remove the keyword from this superstructure of all strings to make room for specific kinds.
			fullTinKeywordToken.RawValue = null;
			// The keyword is recorded as KeywordFullTin. The rest of the handling follows the TIN
			// handler step for step, including the TIN error messages.
			fullTinKeywordToken.SpecificKind = FormatTokenKind.KeywordFullTin;

			if (IsStoringTokens)
			{
				_tokens.Add(fullTinKeywordToken);
			}

			int currentDepth = 0;
			bool isBlockClosed = false;
			while (!isBlockClosed && (nameToken == null || createdToken == null || updatedToken == null || modelNameToken == null))
			{
				token = _tokenizer.Next();
				switch (token.Kind)
				{
					case FormatTokenKind.Word:
						{
							if (currentDepth == 0)
							{
								switch (token.RawValue.ToUpperInvariant())
								{
									case KwName:
										{
											if (nameToken != null)
											{
												break;
											}

											nameToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairName);
											break;
										}
									case KwTimeCreated:
										{
											if (createdToken != null)
											{
												break;
											}

											createdToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeCreated);
											break;
										}
									case KwTimeUpdated:
										{
											if (updatedToken != null)
											{
												break;
											}

											updatedToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeUpdated);
											break;
										}
								}
							}
							break;
						}
					case FormatTokenKind.DataBlockStart:
						{
							++currentDepth;
							break;
						}
					case FormatTokenKind.DataBlockEnd:
						{
							if (currentDepth == 0)
							{
								isBlockClosed = true;
								break;
							}
							--currentDepth;
							break;
						}
					case FormatTokenKind.EOF:
						{
							isBlockClosed = true;
							break;
						}
				}
			}

			if (token.Kind == FormatTokenKind.EOF)
			{
				_tokenizer.UndoNextAll();
				token.IsUnexpected = true;
				fullTinKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnexpectedEOFInTin"), token.Line, token.Column, fullTinKeywordToken.Line, fullTinKeywordToken.Column);
				StoreBadToken(fullTinKeywordToken);
				StoreBadToken(token);
				return false;
			}
			else if (token.Kind == FormatTokenKind.DataBlockEnd)
			{
				dataBlockEnd = token;
			}
			else
			{
				dataBlockEnd = _tokenizer.NextDataBlockEnd(currentDepth);
				if (dataBlockEnd.Kind == FormatTokenKind.EOF)
				{
					_tokenizer.UndoNextAll();
					fullTinKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrNotFoundDataEndInTin"), dataBlockEnd.Line, dataBlockEnd.Column, fullTinKeywordToken.Line, fullTinKeywordToken.Column);
					StoreBadToken(fullTinKeywordToken);
					return false;
				}
			}

			if (nameToken == null)
			{
				// Any unset name is taken to be an empty string and then possibly reset by the API configuration.
				nameToken = new FormatToken(FormatTokenKind.Word, FormatTokenKind.KeyValPairName, string.Empty, 0, 0, 0);
			}

			_tokenizer.UndoEnd();

			if (!(IgnoreNamelessElements && string.IsNullOrEmpty(nameToken.RawValue)))
			{
				// Creates a StringFullTin with the current root defaults and the current model as
				// its parent.
				CreateFullTinElement(nameToken.RawValue, modelNameToken, dataBlockStart, dataBlockEnd, createdToken, updatedToken);
			}

			return true;
		}

		/// <summary>
		/// Processes a Word kind token presumed to be the "SUPER_TIN" keyword at the specific token context
		/// with a Data block and optional name and time definitions. This routine represents the handler
		/// for the super TIN top-level data on a per-instance basis.
		/// </summary>
		/// <param name="tinKeywordToken">The "SUPER_TIN" keyword token.</param>
		/// <returns>True when the super TIN was accepted, otherwise false.</returns>
		private bool HandOffRootKeywordSuperTin(FormatToken tinKeywordToken)
		{
			FormatToken token = null;
			FormatToken dataBlockStart = null;
			FormatToken nameToken = null;
			FormatToken modelNameToken = null;
			FormatToken dataBlockEnd = null;
			FormatToken createdToken = null;
			FormatToken updatedToken = null;

			_tokenizer.UndoStart();

			// A SUPER_TIN is read exactly like a TIN block. It differs only in its error messages
			// and in creating a StringSuperTin.
			dataBlockStart = _tokenizer.Next();

			if (dataBlockStart.Kind != FormatTokenKind.DataBlockStart)
			{
				return HandleUnexpectedToken(dataBlockStart, Localizer.GetString("TokErrNotDataBlockStart"));
			}

			// Remove the keyword from this superstructure of all strings to make room for specific kinds.
			tinKeywordToken.RawValue = null;
			tinKeywordToken.SpecificKind = FormatTokenKind.KeywordTin;

			if (IsStoringTokens)
			{
				_tokens.Add(tinKeywordToken);
			}

			int currentDepth = 0;
			bool isBlockClosed = false;
			while (!isBlockClosed && (nameToken == null || createdToken == null || updatedToken == null || modelNameToken == null))
			{
				token = _tokenizer.Next();
				switch (token.Kind)
				{
					case FormatTokenKind.Word:
						{
							if (currentDepth == 0)
							{
								switch (token.RawValue.ToUpperInvariant())
								{
									case KwName:
										{
											if (nameToken != null)
											{
												break;
											}

											nameToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairName);
											break;
										}
									case KwTimeCreated:
										{
											if (createdToken != null)
											{
												break;
											}

											createdToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeCreated);
											break;
										}
									case KwTimeUpdated:
										{
											if (updatedToken != null)
											{
												break;
											}

											updatedToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTimeUpdated);
											break;
										}
								}
							}
							break;
						}
					case FormatTokenKind.DataBlockStart:
						{
							++currentDepth;
							break;
						}
					case FormatTokenKind.DataBlockEnd:
						{
							if (currentDepth == 0)
							{
								isBlockClosed = true;
								break;
							}
							--currentDepth;
							break;
						}
					case FormatTokenKind.EOF:
						{
							isBlockClosed = true;
							break;
						}
				}
			}

			if (token.Kind == FormatTokenKind.EOF)
			{
				_tokenizer.UndoNextAll();
				token.IsUnexpected = true;
				tinKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrUnexpectedEOFInSuperTin"), token.Line, token.Column, tinKeywordToken.Line, tinKeywordToken.Column);
				StoreBadToken(tinKeywordToken);
				StoreBadToken(token);
				return false;
			}
			else if (token.Kind == FormatTokenKind.DataBlockEnd)
			{
				dataBlockEnd = token;
			}
			else
			{
				dataBlockEnd = _tokenizer.NextDataBlockEnd(currentDepth);
				if (dataBlockEnd.Kind == FormatTokenKind.EOF)
				{
					_tokenizer.UndoNextAll();
					tinKeywordToken.ErrorCondition = string.Format(Localizer.GetString("TokErrNotFoundDataEndInSuperTin"), dataBlockEnd.Line, dataBlockEnd.Column, tinKeywordToken.Line, tinKeywordToken.Column);
					StoreBadToken(tinKeywordToken);
					return false;
				}
			}

			if (nameToken == null)
			{
				// Any unset name is taken to be an empty string and then possibly reset by the API configuration.
				nameToken = new FormatToken(FormatTokenKind.Word, FormatTokenKind.KeyValPairName, string.Empty, 0, 0, 0);
			}

			_tokenizer.UndoEnd();

			if (!(IgnoreNamelessElements && string.IsNullOrEmpty(nameToken.RawValue)))
			{
				// Creates a StringSuperTin with the current root defaults and model.
				CreateSuperTinElement(nameToken.RawValue, modelNameToken, dataBlockStart, dataBlockEnd, createdToken, updatedToken);
			}

			return true;
		}

		/// <summary>
		/// Handles parsing of 12D format attribute data and returns a corresponding NamedAttributes object.
		/// When the IgnoreNamedAttributes option is set, this is parser will discard named
		/// attribute data.
		/// </summary>
		public NamedAttributeContainer HandOffNamedAttributes(FormatToken keywordToken, FormatToken itemStartToken)
		{
			// An empty container is returned when there is nothing to read or the attributes are
			// ignored, and null only when a parse error occurred. Callers check for both null and
			// IsEmpty.
			NamedAttributeContainer results = new NamedAttributeContainer();

			// When no data block follows there are no attributes to read.
			FormatToken possibleDataBlockStart = _tokenizer.Peek();
			// ATTRIBUTES without a following block is not an error: nothing is consumed and no
			// token is stored.
			if (possibleDataBlockStart.Kind != FormatTokenKind.DataBlockStart)
			{
				return results;
			}

			// If the named attributes should be ignored, simply skip tokens until the end of the block is
			// indicated.
			if (IgnoreNamedAttributes)
			{
				// Ignoring attributes still consumes the whole block, nested groups included, so
				// the caller's depth tracking stays correct.
				_tokenizer.Next();
				_tokenizer.NextDataBlockEnd();
				return results;
			}

			keywordToken.RawValue = null;
			keywordToken.SpecificKind = FormatTokenKind.KeywordAttributes;

			// The block start was peeked above and is consumed here without checking.
			FormatToken dataBlockStart = _tokenizer.Next();

			if (IsStoringTokens)
			{
				_tokens.Add(keywordToken);
				_tokens.Add(dataBlockStart);
			}

			bool isError = false;
			bool isDone = false;
			FormatToken token = null;
			while (!isDone)
			{
				// Each value is read by its own helper. A helper that fails returns false, but
				// that result is ignored here and the loop goes on with the next token.
				token = _tokenizer.Next();
				switch (token.Kind)
				{
					case FormatTokenKind.EOF:
						{
							// EOF inside an attribute block makes the whole container null, so
							// attributes collected before EOF are discarded.
							isError = true;
							token.IsUnexpected = true;
							token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
							StoreBadToken(token);
							isDone = true;
							break;
						}
					case FormatTokenKind.DataBlockEnd:
						{
							// Tokens and _tokens are the same list, so this store works like the
							// others in this class.
							if (IsStoringTokens)
							{
								Tokens.Add(token);
							}

							isDone = true;
							break;
						}
					case FormatTokenKind.Word:
						{
							switch (token.RawValue.ToUpperInvariant())
							{
								case KwInteger:
									{
										HandOffAttributeInteger(token, results);
										break;
									}
								case KwReal:
									{
										HandOffAttributeReal(token, results);
										break;
									}
								case KwText:
									{
										HandOffAttributeText(token, results);
										break;
									}
								case KwUid:
									{
										HandOffAttributeUid(token, results);
										break;
									}
								case KwGroup:
									{
										// A failed group ends the attribute block as an error. The
										// group handler has already consumed or skipped its own
										// tokens.
										if (!HandOffAttributeGroup(token, itemStartToken, results))
										{
											isError = true;
											isDone = true;
										}
										break;
									}
								default:
									{
										// An unknown word is recorded with the position of the
										// enclosing item, not its own, and the scan continues. The
										// values that follow it are then read as further tokens.
										token.IsUnexpected = true;
										token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInAttributes"), token.RawValue, itemStartToken.Line, itemStartToken.Column);
										StoreBadToken(token);
										break;
									}
							}
							break;
						}
					default:
						{
							// Any other token, such as a number where a type word belongs or a
							// nested block start, ends the attribute block as an error and
							// discards the whole container.
							isError = true;
							token.IsUnexpected = true;
							token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInAttributes"), token.Kind, token.RawValue, itemStartToken.Line, itemStartToken.Column);
							StoreBadToken(token);

							// The skip has to land on this attribute block's own end. For example,
							// in ATTRIBUTES { 5 } the Number gives depth 0 and the skip consumes
							// "}", while in ATTRIBUTES { { ... } } the inner "{" gives depth 1, so
							// the inner and then the outer "}" are both consumed.
							int searchForDepth = 0;
							if (token.Kind == FormatTokenKind.DataBlockStart)
							{
								// An unexpected nested data block start means one more data block end must be skipped
								// to reach the end of the attributes block.
								searchForDepth = 1;
							}

							_tokenizer.NextDataBlockEnd(searchForDepth);
							isDone = true;
							break;
						}
				}
			}

			if (isError)
			{
				// Null, not an empty container, tells callers that the attribute data was
				// malformed.
				return null;
			}

			return results;
		}

		/// <summary>
		/// Handles parsing of 12D format attribute group data.
		/// </summary>
		private bool HandOffAttributeGroup(FormatToken keywordToken, FormatToken itemStartToken, NamedAttributeContainer parentContainer)
		{
			NamedAttributeGroup group = new NamedAttributeGroup();

			// A group without a data block is not accepted.
			FormatToken possibleDataBlockStart = _tokenizer.Peek();
			// A GROUP with no block is rejected without consuming anything and without recording a
			// bad token. The caller then treats the whole attribute block as failed.
			if (possibleDataBlockStart.Kind != FormatTokenKind.DataBlockStart)
			{
				return false;
			}

			keywordToken.RawValue = null;
			// The keyword is marked and stored, with its block start, only once the block is known
			// to exist.
			keywordToken.SpecificKind = FormatTokenKind.AttributesGroup;

			FormatToken dataBlockStart = _tokenizer.Next();
			if (IsStoringTokens)
			{
				_tokens.Add(keywordToken);
				_tokens.Add(dataBlockStart);
			}

			FormatToken nameToken = null;
			bool isError = false;
			bool isDone = false;
			while (!isDone)
			{
				FormatToken token = _tokenizer.Next();
				switch (token.Kind)
				{
					case FormatTokenKind.EOF:
						{
							isError = true;
							token.IsUnexpected = true;
							token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
							StoreBadToken(token);
							isDone = true;
							break;
						}
					case FormatTokenKind.DataBlockEnd:
						{
							if (IsStoringTokens)
							{
								Tokens.Add(token);
							}

							isDone = true;
							break;
						}
					case FormatTokenKind.Word:
						{
							switch (token.RawValue.ToUpperInvariant())
							{
								case KwName:
									{
										if (nameToken != null)
										{
											break;
										}

										// Only the first NAME sets the group name. Later ones are
										// skipped, and their values are read as ordinary tokens.
										nameToken = HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.AttributesGroupName);
										break;
									}
								case KwAttributes:
									{
										// Nested ATTRIBUTES recurse into HandOffNamedAttributes,
										// so groups may hold attribute blocks that hold groups, to
										// any depth the input has.
										NamedAttributeContainer newContainer = HandOffNamedAttributes(token, itemStartToken);
										if (newContainer == null)
										{
											break;
										}

										// groups only maintain the state of their attributes when there are attributes - otherwise they are ignored
										if (newContainer.IsEmpty)
										{
											break;
										}

										// When a group contains several ATTRIBUTES blocks, the
										// last non-empty one wins.
										group.AttributeContainer = newContainer;
										break;
									}
								default:
									{
										token.IsUnexpected = true;
										token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInAttributes"), token.RawValue, itemStartToken.Line, itemStartToken.Column);
										StoreBadToken(token);
										break;
									}
							}
							break;
						}
					default:
						{
							// Same error handling as the attribute block: the group is abandoned,
							// and the skip lands on the group's own closing token even if the bad
							// token opened a nested block.
							isError = true;
							token.IsUnexpected = true;
							token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInAttributes"), token.Kind, token.RawValue, itemStartToken.Line, itemStartToken.Column);
							StoreBadToken(token);
							int searchForDepth = 0;
							if (token.Kind == FormatTokenKind.DataBlockStart)
							{
								// An unexpected nested data block start means one more data block end must be skipped
								// to reach the end of the group block.
								searchForDepth = 1;
							}

							_tokenizer.NextDataBlockEnd(searchForDepth);
							isDone = true;
							break;
						}
				}
			}

			if (isError)
			{
				// A failed group is not added to the parent container.
				return false;
			}

			// a group without a name keeps its default constructed name
			if (nameToken != null)
			{
				// The name is set after the whole group has been read, so NAME may appear anywhere
				// inside the group block.
				group.Name = nameToken.RawValue;
			}

			// groups transfer to their parent container
			parentContainer.Groups.Add(group);
			// A successful group is appended to the parent's Groups in file order, even when it
			// holds no attributes.
			return true;
		}

		/// <summary>
		/// Handles parsing of 12D format integer-based attribute data and 
		/// appends the attribute to an NamedAttributes container.
		/// </summary>
		private bool HandOffAttributeInteger(FormatToken keywordToken, NamedAttributeContainer container)
		{
			// The attribute form is INTEGER name value. The name is consumed and checked before
			// the value, so a bad value leaves the already-consumed name behind.
			FormatToken nameToken = _tokenizer.Next();
			if (!nameToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(nameToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			FormatToken valueToken = _tokenizer.Next();
			if (valueToken.Kind != FormatTokenKind.Number)
			{
				return HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNaN"));
			}

			// The tokens are marked and stored before the numeric conversion, so a value that
			// fails conversion appears in the stored stream both as an attribute value and as a
			// bad token.
			keywordToken.RawValue = null;
			keywordToken.SpecificKind = FormatTokenKind.AttributeTypeInteger;
			nameToken.SpecificKind = FormatTokenKind.AttributeName;
			valueToken.SpecificKind = FormatTokenKind.AttributeValue;

			if (IsStoringTokens)
			{
				_tokens.Add(keywordToken);
				_tokens.Add(nameToken);
				_tokens.Add(valueToken);
			}

			// Conversion goes through the token's own numeric parser. FailedConversion is the flag
			// read afterwards to decide whether to keep the attribute.
			valueToken.ConvertToNumericalValue();
			if (valueToken.FailedConversion)
			{
				StoreBadToken(valueToken);
				return false;
			}

			// The value is parsed as a double and then cast to int, which truncates toward zero.
			// For example, 3.7 is stored as 3 and -2.9 as -2.
			container.Attributes.Add(new NamedAttributeInteger(nameToken.RawValue, (int)valueToken.NumericalValue));

			return true;
		}

		/// <summary>
		/// Handles parsing of 12D format floating point-based attribute data and 
		/// appends the attribute to an NamedAttributes container.
		/// </summary>
		private bool HandOffAttributeReal(FormatToken keywordToken, NamedAttributeContainer container)
		{
			FormatToken nameToken = _tokenizer.Next();
			if (!nameToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(nameToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			FormatToken valueToken = _tokenizer.Next();
			if (valueToken.Kind != FormatTokenKind.Number)
			{
				return HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNaN"));
			}

			keywordToken.RawValue = null;
			keywordToken.SpecificKind = FormatTokenKind.AttributeTypeReal;
			nameToken.SpecificKind = FormatTokenKind.AttributeName;
			valueToken.SpecificKind = FormatTokenKind.AttributeValue;

			if (IsStoringTokens)
			{
				_tokens.Add(keywordToken);
				_tokens.Add(nameToken);
				_tokens.Add(valueToken);
			}

			// Same flow as the integer attribute, but the converted double is kept whole, so 3.7
			// stays 3.7.
			valueToken.ConvertToNumericalValue();
			if (valueToken.FailedConversion)
			{
				StoreBadToken(valueToken);
				return false;
			}

			container.Attributes.Add(new NamedAttributeReal(nameToken.RawValue, valueToken.NumericalValue));

			return true;
		}

		/// <summary>
		/// Handles parsing of 12D format text-based attribute data and 
		/// appends the attribute to an NamedAttributes container.
		/// </summary>
		private bool HandOffAttributeText(FormatToken keywordToken, NamedAttributeContainer container)
		{
			FormatToken nameToken = _tokenizer.Next();
			if (!nameToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(nameToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			FormatToken valueToken = _tokenizer.Next();
			if (!valueToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			keywordToken.RawValue = null;
			keywordToken.SpecificKind = FormatTokenKind.AttributeTypeText;
			nameToken.SpecificKind = FormatTokenKind.AttributeName;
			valueToken.SpecificKind = FormatTokenKind.AttributeValue;

			if (IsStoringTokens)
			{
				_tokens.Add(keywordToken);
				_tokens.Add(nameToken);
				_tokens.Add(valueToken);
			}

			// Text attributes keep the value token's raw text. No conversion is done, so nothing
			// here can fail once both tokens pass the kind checks.
			container.Attributes.Add(new NamedAttributeText(nameToken.RawValue, valueToken.RawValue));

			return true;
		}

		/// <summary>
		/// Handles parsing of 12D format UID-based attribute data and 
		/// appends the attribute to an NamedAttributes container as a text attribute,
		/// since strings ultimately and generically represent UID values.
		/// </summary>
		private bool HandOffAttributeUid(FormatToken keywordToken, NamedAttributeContainer container)
		{
			FormatToken nameToken = _tokenizer.Next();
			if (!nameToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(nameToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			FormatToken valueToken = _tokenizer.Next();
			if (!valueToken.IsKindStringConvertible)
			{
				return HandleUnexpectedToken(valueToken, Localizer.GetString("TokErrNotStringConvertible"));
			}

			keywordToken.RawValue = null;
			keywordToken.SpecificKind = FormatTokenKind.AttributeTypeUid;
			nameToken.SpecificKind = FormatTokenKind.AttributeName;
			valueToken.SpecificKind = FormatTokenKind.AttributeValue;

			if (IsStoringTokens)
			{
				_tokens.Add(keywordToken);
				_tokens.Add(nameToken);
				_tokens.Add(valueToken);
			}

			// UID values are stored as text attributes, so readers of the container see them as
			// NamedAttributeText and cannot tell them apart from TEXT.
			container.Attributes.Add(new NamedAttributeText(nameToken.RawValue, valueToken.RawValue));

			return true;
		}

		/// <summary>
		/// Tells the parser this is a data specification block that should be skipped.
		/// This method performs a speculative scan for a data block start followed by a data
		/// block end keyword. Speculative scans allow for variations in the definition of string-based
		/// content to be handled loosely in the general case.
		/// </summary>
		public void HandOffIgnoredBlock()
		{
			// Without a following block nothing is consumed, so the next token is read as ordinary
			// content.
			FormatToken dataBlockStart = _tokenizer.Peek();
			if (dataBlockStart.Kind != FormatTokenKind.DataBlockStart)
			{
				return;
			}

			_tokenizer.Next();
			// Consumes the block start and skips to its matching end, passing over nested blocks.
			_tokenizer.NextDataBlockEnd();
		}

		/// <summary>
		/// Gets an existing model by name or creates a model container and adds this model
		/// to an internal collection of model definitions.
		/// </summary>
		/// <param name="name">Model name.</param>
		/// <param name="start">Data block start token.</param>
		/// <param name="end">Data block end token.</param>
		/// <param name="created">Created value token.</param>
		/// <param name="updated">Updated value token. </param>
		/// <returns>A model instance (either found or newly) created.</returns>
		private StringModel GetOrCreateModel(string name, FormatToken start, FormatToken end, FormatToken created, FormatToken updated)
		{
			// Models are keyed by the upper-cased name, so "Roads" and "ROADS" are the same model.
			// The first spelling seen is kept as the model's Name.
			string upperName = name.ToUpperInvariant();
			if (_modelsByName.ContainsKey(upperName))
			{
				// An existing model is returned as it is. The start, end and time tokens passed in
				// are ignored, so "MODEL Roads" followed by a "MODEL { NAME ROADS TIME_CREATED ...
				// }" block leaves the model without that time.
				return _modelsByName[upperName];
			}

			// Models created from a plain name or during hierarchy building get null block tokens,
			// because there is no block to point to.
			StringModel model = new(name, start, end);
			if (created != null)
			{
				model.TimeCreated = created.RawValue;
			}

			if (updated != null)
			{
				model.TimeUpdated = updated.RawValue;
			}

			_modelsByName.Add(upperName, model);
			return model;
		}

		/// <summary>
		/// Factory method for creating the specific element types. The type token given
		/// specifies the specific 12D format type to create.
		/// </summary>
		/// <param name="name">Any common string name (as opposed to a specific name associated with a child of this string).</param>
		/// <param name="stringType">
		/// FormatToken of kind: 
		/// StringTypeDefinition2D, StringTypeDefinition3D, StringTypeDefinition4D, StringTypeDefinitionAlignment, StringTypeDefinitionArc, 
		/// StringTypeDefinitionCircle, StringTypeDefinitionDrainage, StringTypeDefinitionFace, StringTypeDefinitionFeature, StringTypeDefinitionInterface, 
		/// StringTypeDefinitionPipe, StringTypeDefinitionPipeline, StringTypeDefinitionPlotFrame, StringTypeDefinitionPolyline, StringTypeDefinitionText, 
		/// StringTypeDefinitionSuper, StringTypeDefinitionSuperAlignment, KeywordTin, KeywordFullTin, KeywordSuperTin.
		/// </param>
		/// <param name="model">Model name token; the token should have a string an a type appropriate to QuotedString or Word.</param>
		/// <param name="start">FormatToken of kind DataBlockStart.</param>
		/// <param name="end">FormatToken of kind DataBlockEnd.</param>
		/// <param name="created">FormatToken of string representation of the created time.</param>
		/// <param name="updated">FormatToken of string representation of the updated time.</param>
		/// <returns>A StringElement derivation.</returns>
		private StringElement CreateStringElement(string name, FormatToken stringType, FormatToken model, FormatToken start, FormatToken end, FormatToken created, FormatToken updated)
		{
			StringElement element = null;

			// The type token's text is cleared because its SpecificKind now carries the string
			// type.
			stringType.RawValue = null;
			switch (stringType.SpecificKind)
			{
				case FormatTokenKind.StringTypeDefinition2D:
					// Every element takes the root defaults that are current at creation time. For
					// example, after "NULL -999" and "COLOUR red", each later string gets null
					// value -999 and colour red, while earlier strings keep what they had.
					element = new String2D(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinition3D:
					element = new String3D(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinition4D:
					element = new String4D(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionAlignment:
					element = new StringAlignment(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionArc:
					element = new StringArc(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionCircle:
					element = new StringCircle(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionDrainage:
					element = new StringDrainage(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionFace:
					element = new StringFace(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionFeature:
					element = new StringFeature(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionInterface:
					element = new StringInterface(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionPipe:
					element = new StringPipe(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionPipeline:
					element = new StringPipeline(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionPlotFrame:
					element = new StringPlot(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionPolyline:
					element = new StringPolyline(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionText:
					element = new StringText(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionSuper:
					element = new StringSuper(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.StringTypeDefinitionSuperAlignment:
					element = new StringSuperAlignment(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.KeywordTin:
					element = new StringTin(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.KeywordFullTin:
					element = new StringFullTin(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
				case FormatTokenKind.KeywordSuperTin:
					element = new StringSuperTin(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
					break;
			}

			// A kind with no case here yields null, and nothing is added to _elements.
			if (element == null)
			{
				return null;
			}

			// The parent is the model that was current when the string was read, which may be null
			// if no MODEL came before it. GetModelHierarchy uses this together with ModelName to
			// choose the final model.
			element.ParentModel = _currentModel;
			if (created != null)
			{
				element.TimeCreated = created.RawValue;
			}

			if (updated != null)
			{
				element.TimeUpdated = updated.RawValue;
			}

			if (model != null)
			{
				// The explicit in-block model name is kept separately, leaving ParentModel as set
				// above. GetModelHierarchy resolves any conflict between the two.
				element.ModelName = model.RawValue;
			}

			// Elements are kept in file order, and GetModelHierarchy adds them to models in that
			// order.
			_elements.Add(element);
			return element;
		}

		/// <summary>
		/// Factory method for creating the specific tin element type.
		/// </summary>
		/// <param name="name">Any common string name (as opposed to a specific name associated with a child of this string).</param>
		/// <param name="model">Model name token; the token should have a string an a type appropriate to QuotedString or Word.</param>
		/// <param name="start">FormatToken of kind DataBlockStart.</param>
		/// <param name="end">FormatToken of kind DataBlockEnd.</param>
		/// <param name="created">FormatToken of string representation of the created time.</param>
		/// <param name="updated">FormatToken of string representation of the updated time.</param>
		/// <returns>A StringElement derivation.</returns>
		private StringElement CreateTinElement(string name, FormatToken model, FormatToken start, FormatToken end, FormatToken created, FormatToken updated)
		{
			// A dedicated factory for TIN blocks, which have no type token. The root defaults,
			// parent model and times are applied in the same way as in CreateStringElement.
			StringTin element = new StringTin(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
			element.ParentModel = _currentModel;
			if (created != null)
			{
				element.TimeCreated = created.RawValue;
			}

			if (updated != null)
			{
				element.TimeUpdated = updated.RawValue;
			}

			if (model != null)
			{
				element.ModelName = model.RawValue;
			}

			_elements.Add(element);

			return element;
		}

		/// <summary>
		/// Factory method for creating the specific full tin element type.
		/// </summary>
		/// <param name="name">Any common string name (as opposed to a specific name associated with a child of this string).</param>
		/// <param name="model">Model name token; the token should have a string an a type appropriate to QuotedString or Word.</param>
		/// <param name="start">FormatToken of kind DataBlockStart.</param>
		/// <param name="end">FormatToken of kind DataBlockEnd.</param>
		/// <param name="created">FormatToken of string representation of the created time.</param>
		/// <param name="updated">FormatToken of string representation of the updated time.</param>
		/// <returns>A StringElement derivation.</returns>
		private StringElement CreateFullTinElement(string name, FormatToken model, FormatToken start, FormatToken end, FormatToken created, FormatToken updated)
		{
			// Same as the TIN factory, but it builds a StringFullTin.
			StringFullTin element = new StringFullTin(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
			element.ParentModel = _currentModel;
			if (created != null)
			{
				element.TimeCreated = created.RawValue;
			}

			if (updated != null)
			{
				element.TimeUpdated = updated.RawValue;
			}

			if (model != null)
			{
				element.ModelName = model.RawValue;
			}

			_elements.Add(element);

			return element;
		}

		/// <summary>
		/// Factory method for creating the specific super tin element type.
		/// </summary>
		/// <param name="name">Any common string name (as opposed to a specific name associated with a child of this string).</param>
		/// <param name="model">Model name token; the token should have a string an a type appropriate to QuotedString or Word.</param>
		/// <param name="start">FormatToken of kind DataBlockStart.</param>
		/// <param name="end">FormatToken of kind DataBlockEnd.</param>
		/// <param name="created">FormatToken of string representation of the created time.</param>
		/// <param name="updated">FormatToken of string representation of the updated time.</param>
		/// <returns>A StringElement derivation.</returns>
		private StringElement CreateSuperTinElement(string name, FormatToken model, FormatToken start, FormatToken end, FormatToken created, FormatToken updated)
		{
			// Same as the TIN factory, but it builds a StringSuperTin.
			StringSuperTin element = new StringSuperTin(name, start, end, _currentRootNullValue, _currentRootBreaklineType, _currentRootColorName, _currentRootStyleName);
			element.ParentModel = _currentModel;
			if (created != null)
			{
				element.TimeCreated = created.RawValue;
			}

			if (updated != null)
			{
				element.TimeUpdated = updated.RawValue;
			}

			if (model != null)
			{
				element.ModelName = model.RawValue;
			}

			_elements.Add(element);

			return element;
		}

		/// <summary>
		/// Returns a collection of models (12D format "models") that is 
		/// equivalently named to 12D content. A model is a collection of one or more 12D format
		/// string elements parsed from the root of a 12D string format file.
		/// </summary>
		/// <returns>Collection of models parsed from the root of a 12D string format file.</returns>
		public IList<StringModel> GetModelHierarchy()
		{
			// Each element is added to exactly one model, or to none if it is an orphan and
			// orphans are ignored. An explicit ModelName takes priority, then the model that was
			// current when the element was read, then the default orphan model.
			foreach (StringElement element in _elements)
			{
				// When a ModelName is present, the element goes to the model of that name. It is
				// created if needed, and the element's ParentModel is reset to it when the two
				// differ.
				if (!string.IsNullOrEmpty(element.ModelName))
				{
					string upperName = element.ModelName.ToUpperInvariant();
					if (element.ParentModel != null)
					{
						// The comparison ignores case, so parent "ROADS" with ModelName "Roads"
						// keeps the existing parent. Parent "Survey" with ModelName "Roads" falls
						// through, and the element is moved to the "ROADS" key.
						if (string.Compare(element.ParentModel.Name, element.ModelName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
						{
							element.ParentModel.Elements.Add(element);
						}
						else if (_modelsByName.ContainsKey(upperName))
						{
							StringModel model = _modelsByName[upperName];
							model.Elements.Add(element);
							element.ParentModel = model;
						}
						else
						{
							// A model named only inside string blocks is created here with no
							// block tokens or times. Its times are filled from the file further
							// down.
							StringModel model = GetOrCreateModel(element.ModelName, null, null, null, null);
							model.Elements.Add(element);
							element.ParentModel = model;
						}
					}
					else if (_modelsByName.ContainsKey(upperName))
					{
						StringModel model = _modelsByName[upperName];
						model.Elements.Add(element);
						element.ParentModel = model;
					}
					else
					{
						StringModel model = GetOrCreateModel(element.ModelName, null, null, null, null);
						model.Elements.Add(element);
						element.ParentModel = model;
					}
				}
				else if (element.ParentModel != null)
				{
					// With no ModelName, the element stays with the model that was current when it
					// was read.
					element.ParentModel.Elements.Add(element);
				}
				else if (!IgnoreOrphanElements)
				{
					// An element with neither a model name nor a current model is an orphan.
					// Unless IgnoreOrphanElements is set, it goes to the model named by the
					// default orphan name, which is created the first time it is needed.
					if (_modelsByName.ContainsKey(_defaultOrphanModelName))
					{
						StringModel model = _modelsByName[_defaultOrphanModelName];
						model.Elements.Add(element);
						element.ParentModel = model;
					}
					else
					{
						StringModel model = GetOrCreateModel(_defaultOrphanModelName, null, null, null, null);
						model.Elements.Add(element);
						element.ParentModel = model;
					}
				}
			}

			// Default names are given to all elements, including orphans that were not placed in
			// any model, before the duplicate check. With IgnoreDuplicateElements set, several
			// nameless elements in one model therefore share the default name and collapse to the
			// first one.
			foreach (StringElement element in _elements)
			{
				if (string.IsNullOrEmpty(element.Name))
				{
					element.Name = _defaultStringName;
				}
			}

			// When duplicates are ignored, only the first element of a given name is kept within each model.
			List<StringModel> hierarchy = _modelsByName.Select(model => model.Value).ToList();
			// Duplicates are judged by exact, case-sensitive Name within a single model. The first
			// in file order is kept. For example, elements "A", "B", "A" leave "A", "B". Elements
			// with the same name in different models are all kept.
			if (IgnoreDuplicateElements)
			{
				foreach (StringModel model in hierarchy)
				{
					// Duplicates are gathered first and removed afterwards, because removing from
					// model.Elements while enumerating it would throw.
					List<string> names = new List<string>();
					List<StringElement> redundancies = new List<StringElement>();
					foreach (StringElement element in model.Elements)
					{
						if (names.Contains(element.Name))
						{
							redundancies.Add(element);
						}
						else
						{
							names.Add(element.Name);
						}
					}
					if (redundancies.Count > 0)
					{
						foreach (StringElement element in redundancies)
						{
							model.Elements.Remove(element);
						}
					}
				}
			}

			FileInfo fileInfo = new(_tokenizer.FileName);
			// Models with no recorded times take the file's creation and last-write times,
			// formatted by DateTime.ToString in the current culture, so the text differs between
			// machines with different culture settings.
			string createdDate = fileInfo.CreationTime.ToString();
			string updatedDate = fileInfo.LastWriteTime.ToString();
			foreach (StringModel model in hierarchy)
			{
				if (string.IsNullOrEmpty(model.TimeCreated))
				{
					model.TimeCreated = createdDate;
				}

				if (string.IsNullOrEmpty(model.TimeUpdated))
				{
					model.TimeUpdated = updatedDate;
				}
			}

			foreach (StringModel model in hierarchy)
			{
				// Validation runs only after every element is in place, names are filled and
				// duplicates are removed, so each model sees its final contents.
				model.ValidateScannedData();
			}

			// Both collections are cleared, so a second call returns an empty list until ParseRoot
			// runs again. Models that held no elements, such as one defined by a MODEL block with
			// no strings after it, are still part of the result.
			_modelsByName.Clear();
			_elements.Clear();

			return hierarchy;
		}
	}
}
