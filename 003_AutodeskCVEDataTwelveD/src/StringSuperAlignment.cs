/*
 * Parses one super alignment string block from a token stream into a horizontal and a vertical
 * alignment data object, then decides whether the result can be built for a given target. Read
 * walks the block's top-level keywords and stores the scalar settings on this object. It hands
 * HORIZONTAL_DATA and VERTICAL_DATA to two readers, which fill _horizontalData and _verticalData
 * through smaller readers for intervals, point pairs, geometry elements, text, colour, radius and
 * boolean lists. All readers share the parser's tokenizer, so each one must consume exactly its
 * own block before returning. CanBuild then checks the parsed data for consistency, and the
 * coordinate methods expose the horizontal points as 3D values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ignytion.Math;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// A string element whose type is SuperAlignment. It owns one horizontal and one vertical data
    /// object, which Initialize creates and Dispose releases. Most members either fill those
    /// objects during Read or inspect them afterwards. Several keywords appear both at this level
    /// and inside the data blocks, such as CLOSED, NAME and CHAINAGE. Each copy is stored in a
    /// separate place, so the element-level value and the block-level value never overwrite each
    /// other.
    /// </summary>
    public class StringSuperAlignment : StringElement
    {
        /// <summary>
        /// Receives everything parsed from a HORIZONTAL_DATA block: the point pairs, geometry
        /// elements, interval values, text, colour, radius and major lists, and its own scalar
        /// settings. It is also the only source for GetCoordinate and both GetCoordinateArray
        /// overloads, and most of the checks in CanBuild look at it.
        /// </summary>
        private AlignmentGeoHorData _horizontalData;
        /// <summary>
        /// Filled only from a VERTICAL_DATA block and never used for coordinates. It has no major
        /// list. Dispose sets it to null, and that is the state the null test in CanBuild guards
        /// against.
        /// </summary>
        private AlignmentGeoVerData _verticalData;

        #region Properties
        /// <summary>
        /// Returns the field reference itself, so a caller holding it sees what later Read calls
        /// store in it. It returns null once Dispose has run with disposing true.
        /// </summary>
        public AlignmentGeoHorData HorizontalData
        {
            get { return _horizontalData; }
        }

        /// <summary>
        /// Same as HorizontalData, but for the vertical object. It also becomes null after Dispose
        /// with disposing true.
        /// </summary>
        public AlignmentGeoVerData VerticalData
        {
            get { return _verticalData; }
        }

        /// <summary>
        /// Set true only when SPIRAL_TYPE resolves to a type other than Unknown. A later
        /// SPIRAL_TYPE that fails to resolve does not reset it to false.
        /// </summary>
        public bool ReadSpiralTypeName { get; set; }
        /// <summary>
        /// The keyword token's RawValue, recorded whether or not the spiral type was recognised. It
        /// stays null when no SPIRAL_TYPE keyword is read.
        /// </summary>
        public string SpiralTypeName { get; set; }
        /// <summary>
        /// Starts as Unknown in Initialize. Each SPIRAL_TYPE keyword replaces it with whatever the
        /// parser's spiral-type hand-off returns, including Unknown.
        /// </summary>
        public SpiralType SpiralType { get; set; }
        /// <summary>
        /// Each Read flag belongs to the property that follows it. The flag becomes true only when
        /// the parser returned a value token for that keyword. This is the only way to tell an
        /// absent keyword from one whose value was false or zero.
        /// </summary>
        public bool ReadClosed { get; set; }
        /// <summary>
        /// Also reported through IsClosed. It stays false when the top-level CLOSED keyword is
        /// absent or unreadable.
        /// </summary>
        public bool Closed { get; set; }
        /// <summary>
        /// For the one target that CanBuild checks, both this flag and ValidHorizontal must be
        /// true. A missing flag and a false value produce different error messages.
        /// </summary>
        public bool ReadValidHorizontal { get; set; }
        public bool ValidHorizontal { get; set; }
        /// <summary>
        /// ValidVertical, SyncVertical, HorizontalIpsOnly and VerticalIpsOnly, with their flags,
        /// are set by Read and printed by AsString. No other method in this class reads them.
        /// </summary>
        public bool ReadValidVertical { get; set; }
        public bool ValidVertical { get; set; }
        public bool ReadSyncVertical { get; set; }
        public bool SyncVertical { get; set; }
        public bool ReadHorizontalIpsOnly { get; set; }
        public bool HorizontalIpsOnly { get; set; }
        public bool ReadVerticalIpsOnly { get; set; }
        public bool VerticalIpsOnly { get; set; }
        /// <summary>
        /// LabelStyleName and DesignRules have no Read flag. Each stays null when its keyword is
        /// missing or the string hand-off returns null, so null is the only sign the keyword was
        /// not read.
        /// </summary>
        public string LabelStyleName { get; set; }
        public string DesignRules { get; set; }
        /// <summary>
        /// DesignSpeed and StartChainage hold the numeric values of their keywords and keep the
        /// double default of 0 until read. Their flags are the only way to tell a real 0 from a
        /// missing value. CanBuild checks neither of them.
        /// </summary>
        public bool ReadDesignSpeed { get; set; }
        public double DesignSpeed { get; set; }
        public bool ReadStartChainage { get; set; }
        public double StartChainage { get; set; }
        #endregion

        /// <summary>
        /// Always reports SuperAlignment, regardless of what has been parsed.
        /// </summary>
        public override StringElementType ElementType
        {
            get { return StringElementType.SuperAlignment; }
        }

        /// <summary>
        /// Reports support unconditionally. The decision about whether parsed data can actually be
        /// built for a target is made separately, in CanBuild.
        /// </summary>
        public override bool IsSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Mirrors the top-level CLOSED setting only. The CLOSED values read inside HORIZONTAL_DATA
        /// or VERTICAL_DATA are stored on the data objects and have no effect here.
        /// </summary>
        public override bool IsClosed
        {
            get { return Closed; }
        }

        /// <summary>
        /// Even parameterless construction runs Initialize, so both data objects exist before Read,
        /// Cleanup, AsString or the coordinate methods can dereference them.
        /// </summary>
        public StringSuperAlignment()
        {
            Initialize();
        }

        /// <summary>
        /// Passes the name, the start and end tokens, the null value, the breakline type and the
        /// colour and style names to the base constructor. It then runs the same Initialize as the
        /// parameterless constructor.
        /// </summary>
        public StringSuperAlignment(string name, FormatToken start, FormatToken end, double nullValue,
            BreaklineType breaklineType, string colorName, string styleName)
            : base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            Initialize();
        }

        /// <summary>
        /// Every other method dereferences _horizontalData and _verticalData without checking for
        /// null, except the vertical block in CanBuild. That is why both constructors must call
        /// this.
        /// </summary>
        private void Initialize()
        {
            // Unknown is the value CanBuild and AsString see when no SPIRAL_TYPE keyword is ever
            // read.
            SpiralType = SpiralType.Unknown;

            _horizontalData = new AlignmentGeoHorData();
            _verticalData = new AlignmentGeoVerData();
        }


        /// <summary>
        /// The Disposed guard makes any second call do nothing. The data objects are cleaned up and
        /// dropped only when disposing is true. base.Dispose runs on both paths, and it runs before
        /// Disposed is set, so the flag is still false while the base class disposes.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    // Cleanup runs before the reference is dropped. Afterwards HorizontalData
                    // returns null, and the same happens to the vertical object two lines later.
                    _horizontalData.Cleanup();
                    _horizontalData = null;

                    _verticalData.Cleanup();
                    _verticalData = null;
                }

                // Called on both the disposing and the finalizer path, after this class's own
                // objects are released.
                base.Dispose(disposing);

                Disposed = true;
            }
        }

        /// <summary>
        /// Cleans both data objects but keeps the references, unlike Dispose. The element can
        /// therefore be read again without creating new data objects.
        /// </summary>
        public override void Cleanup()
        {
            _horizontalData.Cleanup();
            _verticalData.Cleanup();
        }

        /// <summary>
        /// Parses the tokens between DataStartToken and DataEndToken and returns CanBuild for the
        /// requested target. A false result can therefore mean a nested block failed to read, or
        /// that the data parsed but breaks the target's rules. Unknown words and stray tokens are
        /// marked and skipped, so one bad line does not stop the rest of the element from being
        /// read.
        /// </summary>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            var parser = reader.Parser;
            var tok = parser.Tokenizer;
            // Limits the tokenizer to this element's token range. The matching Stop after the done
            // label runs on every exit from the loop, because every exit is a goto done.
            tok.Start(DataStartToken, DataEndToken);

            // word is reused on each pass. nextToken receives the value token returned by the
            // key/value hand-offs and is null when no value could be read.
            FormatToken word;
            FormatToken nextToken = null;

            while (true)
            {
                // Top-level tokens come from NextWithinDepth. The nested readers instead call Next
                // after consuming their own opening token.
                word = tok.NextWithinDepth();

                switch (word.Kind)
                {
                    // EOF is the normal end of the element's range. When tokens are being stored
                    // it is kept, so the stored stream ends the same way the input does.
                    case FormatTokenKind.EOF:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.Word:
                        // Upper-casing with the invariant culture makes keyword matching
                        // case-insensitive and independent of the current culture. For example,
                        // closed, Closed and CLOSED all reach the same case.
                        string upperWord = word.RawValue.ToUpperInvariant();
                        switch (upperWord)
                        {
                            // These shared keywords are parsed by the base class. The upper-cased
                            // form is passed along with the original token, and the loop then
                            // continues with the next token.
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
                                ReadBaseToken(word, parser, upperWord);
                                continue;
                            // HandOffIgnoredBlock consumes each of these blocks as a whole. Their
                            // inner keywords therefore never reach the default case and are not
                            // reported as unrecognised.
                            case "DESIGN":
                            case "HORIZONTAL_PARTS":
                            case "VERTICAL_PARTS":
                            case "DESIGN_PARAMETERS":
                            case "GEOMETRY_MODIFIERS":
                            case "ADDITIONAL_GEOMETRY":
                                // We don't care about this stuff, so move on...
                                parser.HandOffIgnoredBlock();
                                continue;
                            // Each boolean keyword uses the complex-boolean hand-off with its own
                            // specific token kind. A null result leaves both the property and its
                            // Read flag untouched, and parsing continues either way.
                            case "CLOSED":
                                nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(word,
                                    FormatTokenKind.KeyValPairClosed);
                                // If the keyword repeats, the later value overwrites the earlier
                                // one. This holds for every keyword in this switch.
                                if (null != nextToken)
                                {
                                    Closed = nextToken.BooleanValue;
                                    ReadClosed = true;
                                    continue;
                                }
                                continue;
                            // Same pattern as CLOSED. The result is stored only on this element,
                            // not on the horizontal data object.
                            case "VALID_HORIZONTAL":
                                nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(word,
                                    FormatTokenKind.KeyValPairValidHorizontal);
                                if (null != nextToken)
                                {
                                    ValidHorizontal = nextToken.BooleanValue;
                                    ReadValidHorizontal = true;
                                    continue;
                                }
                                continue;
                            case "VALID_VERTICAL":
                                nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(word,
                                    FormatTokenKind.KeyValPairValidVertical);
                                if (null != nextToken)
                                {
                                    ValidVertical = nextToken.BooleanValue;
                                    ReadValidVertical = true;
                                    continue;
                                }
                                continue;
                            case "SYNC_VERTICAL":
                                nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(word,
                                    FormatTokenKind.KeyValPairSyncVertical);
                                if (null != nextToken)
                                {
                                    SyncVertical = nextToken.BooleanValue;
                                    ReadSyncVertical = true;
                                    continue;
                                }
                                continue;
                            case "HORIZONTAL_IPS_ONLY":
                                nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(word,
                                    FormatTokenKind.KeyValPairHorizontalIpsOnly);
                                if (null != nextToken)
                                {
                                    HorizontalIpsOnly = nextToken.BooleanValue;
                                    ReadHorizontalIpsOnly = true;
                                    continue;
                                }
                                continue;
                            case "VERTICAL_IPS_ONLY":
                                nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(word,
                                    FormatTokenKind.KeyValPairVerticalIpsOnly);
                                if (null != nextToken)
                                {
                                    VerticalIpsOnly = nextToken.BooleanValue;
                                    ReadVerticalIpsOnly = true;
                                    continue;
                                }
                                continue;
                            // Numeric keywords use the number hand-off. For example, DESIGN_SPEED
                            // 80 stores 80 and sets ReadDesignSpeed, while a null token leaves
                            // DesignSpeed at its previous value and the flag unchanged.
                            case "DESIGN_SPEED":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairDesignSpeed);
                                if (null != nextToken)
                                {
                                    DesignSpeed = nextToken.NumericalValue;
                                    ReadDesignSpeed = true;
                                    continue;
                                }
                                continue;
                            // START_CHAINAGE is stored on the element. The CHAINAGE keyword
                            // handled by ReadBaseToken and the CHAINAGE values inside the data
                            // blocks are separate.
                            case "START_CHAINAGE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairStartChainage);
                                if (null != nextToken)
                                {
                                    StartChainage = nextToken.NumericalValue;
                                    ReadStartChainage = true;
                                    continue;
                                }
                                continue;
                            // String values are taken from the value token's RawValue. No flag is
                            // kept, so a failed hand-off simply leaves the previous string, which
                            // is null if nothing was read before.
                            case "DESIGN_RULES":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairDesignRules);
                                if (null != nextToken)
                                {
                                    DesignRules = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            // Same string handling as DESIGN_RULES, stored in LabelStyleName.
                            case "LABEL_STYLE":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairLabelStyle);
                                if (null != nextToken)
                                {
                                    LabelStyleName = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "SPIRAL_TYPE":
                                // We can determine the actual spiral type now
                                SpiralType = parser.HandOffKeyValPairKeywordSpiralType(word);
                                // Only a recognised type sets ReadSpiralTypeName. An unrecognised
                                // one leaves SpiralType as Unknown and the flag at whatever value
                                // it already had.
                                if (SpiralType != SpiralType.Unknown)
                                {
                                    ReadSpiralTypeName = true;
                                }

                                // The name is taken from the keyword token after the hand-off, not
                                // from a separate value token, so it reflects whatever RawValue
                                // the hand-off left on that token.
                                SpiralTypeName = word.RawValue;
                                continue;
                            // If the horizontal reader returns false, the HORIZONTAL_DATA token is
                            // marked with an error that cites the element's start position. The
                            // rest of the element is then abandoned, so later keywords are not
                            // read. The return value still comes from CanBuild.
                            case "HORIZONTAL_DATA":
                                if (ReadHorizontalData(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // The vertical block gets the same handling. Horizontal and vertical
                            // blocks may come in either order, because each reader writes only to
                            // its own data object.
                            case "VERTICAL_DATA":
                                if (ReadVerticalData(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // An unrecognised word is reported with the element's start line and
                            // column rather than its own. It is stored as a bad token and skipped,
                            // so parsing continues with the next token.
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }

                        break;
                    // Any top-level token kind other than EOF or Word, such as a stray number, is
                    // reported and skipped in the same recoverable way.
                    default:
                        word.IsUnexpected = true;
                        word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        continue;
                }
            }

            // Every way out of the loop arrives here, so Start is always paired with Stop before
            // the build check runs.
            done:
            tok.Stop();

            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Reads a HORIZONTAL_DATA block into _horizontalData. Returns false when no block follows
        /// the keyword, when EOF comes before the closing token, or when a token of an unaccepted
        /// kind appears. The nested readers report their own failures by marking the keyword that
        /// started them.
        /// </summary>
        private bool ReadHorizontalData(FormatReader reader, FormatToken dataToken)
        {
            // Cleanup runs before the block is checked, so it happens even when the method then
            // returns false at the peek.
            _horizontalData.Cleanup();

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            // Peeks rather than reads. When the keyword is not followed by a block start, nothing
            // is consumed and the caller marks the keyword itself.
            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            // The keyword's text is cleared and it is given a block-specific kind before being
            // stored. The stored stream then records the block type, followed by the opening token
            // consumed on the next line.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordHorizontalDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            FormatToken nextToken = null;
            // failed is set by an unexpected EOF or by a token kind this loop does not accept, and
            // the method returns its negation.
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    // EOF inside the block means the closing token never arrived. The message goes
                    // to both the token and this element's ErrorCondition, and the token is stored
                    // as bad.
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    // The closing token is the normal exit. It is stored only when token storage
                    // is on, matching the opening token stored above.
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    // A block start with no keyword before it is skipped up to its end, so its
                    // contents are not read as keywords of this block.
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        string upperWord = word.RawValue.ToUpperInvariant();
                        switch (upperWord)
                        {
                            // A null or empty attribute result is discarded, so the container from
                            // an earlier ATTRIBUTES block survives. Only a non-empty container
                            // replaces it.
                            case "ATTRIBUTES":
                                var rc = parser.HandOffNamedAttributes(word, DataStartToken);

                                if (null == rc)
                                {
                                    continue;
                                }
                                if (rc.IsEmpty)
                                {
                                    continue;
                                }

                                _horizontalData.AttributeContainer = rc;
                                continue;
                            case "VERTEX_UID_DATA":
                            case "SYMBOL_VALUE":
                            case "SEGMENT_ANNOTATE_DATA":
                            case "VERTEX_ANNOTATE_DATA":
                                // We don't need this data, so move on....
                                parser.HandOffIgnoredBlock();
                                continue;
                            // The timestamps are kept as the raw text of their value tokens and
                            // are not parsed into dates here.
                            case "TIME_CREATED":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairTimeCreated);
                                if (null != nextToken)
                                {
                                    _horizontalData.TimeCreated = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "TIME_UPDATED":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairTimeUpdated);
                                if (null != nextToken)
                                {
                                    _horizontalData.TimeUpdated = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            // ID, NAME, COLOUR and STYLE all follow the string pattern: the value
                            // is stored only when the hand-off returns a token, and no flag
                            // records that it was read.
                            case "ID":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairId);
                                if (null != nextToken)
                                {
                                    _horizontalData.Id = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "NAME":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairName);
                                if (null != nextToken)
                                {
                                    _horizontalData.Name = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "COLOUR":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairColour);
                                if (null != nextToken)
                                {
                                    _horizontalData.ColorName = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "STYLE":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairStyle);
                                if (null != nextToken)
                                {
                                    _horizontalData.StyleName = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            // The breakline hand-off returns the value directly and there is no
                            // Read flag, so its result is stored as is.
                            case "BREAKLINE":
                                _horizontalData.Breakline = parser.HandOffKeyValPairKeywordBreakline(word);
                                continue;
                            // This CLOSED belongs to the horizontal data object. It is separate
                            // from the element-level Closed that IsClosed reports.
                            case "CLOSED":
                                nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(word,
                                    FormatTokenKind.KeyValPairClosed);
                                if (null != nextToken)
                                {
                                    _horizontalData.Closed = nextToken.BooleanValue;
                                    _horizontalData.ReadClosed = true;
                                    continue;
                                }
                                continue;
                            // CHAINAGE, WEIGHT and DIAMETER_VALUE follow the number pattern: the
                            // value and its Read flag are set together, or neither is.
                            case "CHAINAGE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairChainage);
                                if (null != nextToken)
                                {
                                    _horizontalData.Chainage = nextToken.NumericalValue;
                                    _horizontalData.ReadChainage = true;
                                    continue;
                                }
                                continue;
                            case "WEIGHT":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairWeight);
                                if (null != nextToken)
                                {
                                    _horizontalData.Weight = nextToken.NumericalValue;
                                    _horizontalData.ReadWeight = true;
                                    continue;
                                }
                                continue;
                            case "DIAMETER_VALUE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairDiameterValue);
                                if (null != nextToken)
                                {
                                    _horizontalData.Diameter = nextToken.NumericalValue;
                                    _horizontalData.ReadDiameter = true;
                                    continue;
                                }
                                continue;
                            // INTERVAL opens its own block, read by ReadHorizontalIntervalData. A
                            // false result marks this keyword and leaves this block's loop early.
                            case "INTERVAL":
                                if (ReadHorizontalIntervalData(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // DATA_2D supplies the point pairs that CanBuild counts and that
                            // GetCoordinate and GetCoordinateArray return. The point reader clears
                            // the list first, so a repeated DATA_2D replaces earlier points.
                            case "DATA_2D":
                                if (ReadHorizontalPointData(reader, word, _horizontalData.Data))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // Each STRAIGHT, ARC, SPIRAL or CURVE sub-block adds one element to
                            // the horizontal geometry. When that list is non-empty, CanBuild
                            // requires its count to equal the point count.
                            case "GEOMETRY_DATA":
                                if (ReadHorizontalGeometry(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // Vertex and segment text blocks each fill their own list on the
                            // horizontal data. The reader clears the list before reading into it.
                            case "VERTEX_TEXT_DATA":
                                if (ReadVertexTextData(reader, word, _horizontalData.VertexTextData))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            case "SEGMENT_TEXT_DATA":
                                if (ReadSegmentTextData(reader, word, _horizontalData.SegmentTextData))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // Colour names are collected as raw text, one per token, into the
                            // horizontal colour list.
                            case "COLOUR_DATA":
                                if (ReadColorData(reader, word, _horizontalData.ColorData))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // The radius list, when present, must have one entry per point for
                            // CanBuild to pass.
                            case "RADIUS_DATA":
                                if (ReadRadiusData(reader, word, _horizontalData.RadiusData))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // MAJOR_DATA is read only in the horizontal block. CanBuild compares
                            // its length with both the point list and the radius list.
                            case "MAJOR_DATA":
                                if (ReadBooleanBlockData(reader, word, _horizontalData.MajorData))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // An unrecognised word inside the block is marked, stored as bad and
                            // skipped, and the block read continues.
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }

                        break;
                    // A token of any other kind sets failed and breaks out of the switch. The
                    // break after the switch then ends the loop, leaving the tokenizer just past
                    // that token rather than at the block's end.
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                // Reached only from the outer default case, because every other case ends with
                // continue or goto.
                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Reads a VERTICAL_DATA block into _verticalData, following ReadHorizontalData step for
        /// step. It accepts the same keywords except MAJOR_DATA, which has no case here and is
        /// therefore reported as an unrecognised word and skipped.
        /// </summary>
        private bool ReadVerticalData(FormatReader reader, FormatToken dataToken)
        {
            // As in the horizontal reader, cleanup comes before the block check and runs even when
            // false is returned.
            _verticalData.Cleanup();

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            // Same peek guard: nothing is consumed when the keyword has no block after it.
            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordVerticalDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            FormatToken nextToken = null;
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        string upperWord = word.RawValue.ToUpperInvariant();
                        switch (upperWord)
                        {
                            // Null or empty attribute results are ignored here too, so only a
                            // non-empty container replaces the vertical data's current one.
                            case "ATTRIBUTES":
                                var rc = parser.HandOffNamedAttributes(word, DataStartToken);

                                if (null == rc)
                                {
                                    continue;
                                }
                                if (rc.IsEmpty)
                                {
                                    continue;
                                }

                                _verticalData.AttributeContainer = rc;
                                continue;
                            case "VERTEX_UID_DATA":
                            case "SYMBOL_VALUE":
                            case "SEGMENT_ANNOTATE_DATA":
                            case "VERTEX_ANNOTATE_DATA":
                                // We don't need this data, so move on....
                                parser.HandOffIgnoredBlock();
                                continue;
                            case "TIME_CREATED":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairTimeCreated);
                                if (null != nextToken)
                                {
                                    _verticalData.TimeCreated = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "TIME_UPDATED":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairTimeUpdated);
                                if (null != nextToken)
                                {
                                    _verticalData.TimeUpdated = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "ID":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairId);
                                if (null != nextToken)
                                {
                                    _verticalData.Id = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "NAME":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairName);
                                if (null != nextToken)
                                {
                                    _verticalData.Name = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "COLOUR":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairColour);
                                if (null != nextToken)
                                {
                                    _verticalData.ColorName = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            case "STYLE":
                                nextToken = parser.HandOffKeyValPairKeywordStringConvertible(word,
                                    FormatTokenKind.KeyValPairStyle);
                                if (null != nextToken)
                                {
                                    _verticalData.StyleName = nextToken.RawValue;
                                    continue;
                                }
                                continue;
                            // The breakline value is stored as returned, with no flag, as in the
                            // horizontal reader.
                            case "BREAKLINE":
                                _verticalData.Breakline = parser.HandOffKeyValPairKeywordBreakline(word);
                                continue;
                            // This CLOSED and its flag belong to the vertical data object alone.
                            case "CLOSED":
                                nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(word,
                                    FormatTokenKind.KeyValPairClosed);
                                if (null != nextToken)
                                {
                                    _verticalData.Closed = nextToken.BooleanValue;
                                    _verticalData.ReadClosed = true;
                                    continue;
                                }
                                continue;
                            case "CHAINAGE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairChainage);
                                if (null != nextToken)
                                {
                                    _verticalData.Chainage = nextToken.NumericalValue;
                                    _verticalData.ReadChainage = true;
                                    continue;
                                }
                                continue;
                            case "WEIGHT":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairWeight);
                                if (null != nextToken)
                                {
                                    _verticalData.Weight = nextToken.NumericalValue;
                                    _verticalData.ReadWeight = true;
                                    continue;
                                }
                                continue;
                            case "DIAMETER_VALUE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairDiameterValue);
                                if (null != nextToken)
                                {
                                    _verticalData.Diameter = nextToken.NumericalValue;
                                    _verticalData.ReadDiameter = true;
                                    continue;
                                }
                                continue;
                            // The vertical INTERVAL block fills the vertical interval fields
                            // through its own reader.
                            case "INTERVAL":
                                if (ReadVerticalIntervalData(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // Vertical DATA_2D uses a reader bound to _verticalData.Data instead
                            // of taking the list as a parameter. The pairing of numbers is the
                            // same as for horizontal points.
                            case "DATA_2D":
                                if (ReadVerticalPointData(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // Vertical GEOMETRY_DATA accepts STRAIGHT, ARC and PARABOLA
                            // sub-blocks. Each adds one element to the vertical geometry list.
                            case "GEOMETRY_DATA":
                                if (ReadVerticalGeometry(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            case "VERTEX_TEXT_DATA":
                                if (ReadVertexTextData(reader, word, _verticalData.VertexTextData))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            case "SEGMENT_TEXT_DATA":
                                if (ReadSegmentTextData(reader, word, _verticalData.SegmentTextData))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            case "COLOUR_DATA":
                                if (ReadColorData(reader, word, _verticalData.ColorData))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // When the vertical radius list is non-empty, CanBuild requires one
                            // entry per vertical point.
                            case "RADIUS_DATA":
                                if (ReadRadiusData(reader, word, _verticalData.RadiusData))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // Unrecognised words in the vertical block are marked and skipped.
                            // This includes MAJOR_DATA, which is accepted only in the horizontal
                            // block.
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }

                        break;
                    // Any other token kind ends the vertical block read with failed set, through
                    // the break below.
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Reads an INTERVAL block of CHORD_ARC and DISTANCE numbers into the horizontal data,
        /// tagging the keyword as an interval block. It clears nothing itself, so a value missing
        /// from this block keeps whatever the horizontal data already held.
        /// </summary>
        private bool ReadHorizontalIntervalData(FormatReader reader, FormatToken dataToken)
        {
            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            // Same peek guard as the other block readers. Nothing is consumed when the block is
            // missing, and false is returned.
            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordIntervalDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            FormatToken nextToken = null;
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        // Every case in this inner switch ends with continue, so control never
                        // falls through into the outer default case below.
                        switch (word.RawValue.ToUpperInvariant())
                        {
                            // For example, CHORD_ARC 0.05 sets IntervalChordArc to 0.05 and its
                            // Read flag, while a null hand-off leaves both unchanged.
                            case "CHORD_ARC":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairChordArc);
                                if (null != nextToken)
                                {
                                    _horizontalData.IntervalChordArc = nextToken.NumericalValue;
                                    _horizontalData.ReadIntervalChordArc = true;
                                    continue;
                                }
                                continue;
                            // DISTANCE is stored the same way, in IntervalDistance and its own
                            // flag.
                            case "DISTANCE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairDistance);
                                if (null != nextToken)
                                {
                                    _horizontalData.IntervalDistance = nextToken.NumericalValue;
                                    _horizontalData.ReadIntervalDistance = true;
                                    continue;
                                }
                                continue;
                            // Other words inside an interval block are marked and skipped without
                            // failing the block.
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }
                    // A token of an unaccepted kind ends the interval read with failed set. The
                    // caller then marks the INTERVAL keyword and stops its own loop.
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// The vertical INTERVAL reader. It differs from ReadHorizontalIntervalData only in writing
        /// to _verticalData.
        /// </summary>
        private bool ReadVerticalIntervalData(FormatReader reader, FormatToken dataToken)
        {
            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordIntervalDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            FormatToken nextToken = null;
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        switch (word.RawValue.ToUpperInvariant())
                        {
                            // The vertical chord-arc value and its flag are set together, or
                            // neither is.
                            case "CHORD_ARC":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairChordArc);
                                if (null != nextToken)
                                {
                                    _verticalData.IntervalChordArc = nextToken.NumericalValue;
                                    _verticalData.ReadIntervalChordArc = true;
                                    continue;
                                }
                                continue;
                            case "DISTANCE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairDistance);
                                if (null != nextToken)
                                {
                                    _verticalData.IntervalDistance = nextToken.NumericalValue;
                                    _verticalData.ReadIntervalDistance = true;
                                    continue;
                                }
                                continue;
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Reads a flat run of numbers as x,y pairs into the given list after clearing it. For
        /// example, 10 20 30 40 gives (10,20) and (30,40). With an odd count, as in 10 20 30, the
        /// last number waits in x and is never added, yet the read still succeeds.
        /// </summary>
        private bool ReadHorizontalPointData(FormatReader reader, FormatToken dataToken, IList<Vec2D> collection)
        {
            // The list is cleared before the block check, so a DATA_2D keyword without a block
            // leaves the list empty and returns false.
            if (collection.Count != 0)
            {
                collection.Clear();
            }

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            // The keyword is tagged as a plain data block before it and the opening token are
            // stored.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;
            // x carries the first half of a pair between loop passes. vertexPart is 0 when the
            // next number is an x and 1 when it is a y.
            double x = 0.0;
            int vertexPart = 0;

            while (true)
            {
                FormatToken number = tok.Next();
                switch (number.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        number.IsUnexpected = true;
                        ErrorCondition = number.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(number);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(number);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Number:
                        // A number that fails conversion stops the read with failed set. The
                        // half-built pair is dropped, but pairs added before it stay in the list.
                        if (!number.ConvertToNumericalValue())
                        {
                            failed = true;
                            ErrorCondition = String.Format(
                                Localizer.GetString("TokErrCorruptNumericalValueInStringData"),
                                number.RawValue,
                                DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(number);

                            goto done;
                        }

                        // Alternates between the two halves. The second number completes a point
                        // and resets vertexPart so the next number starts a new pair.
                        switch (vertexPart)
                        {
                            case 0:
                                x = number.NumericalValue;
                                vertexPart++;
                                break;
                            case 1:
                                collection.Add(new Vec2D(x, number.NumericalValue));
                                vertexPart = 0;
                                break;
                        }

                        // When tokens are stored, each accepted number is relabelled as a plain
                        // value, keeping the stored stream in step with the input.
                        if (parser.IsStoringTokens)
                        {
                            number.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(number);
                        }

                        continue;
                    // A word or any other token kind inside a point block fails the read. The loop
                    // then ends through the break after the switch.
                    default:
                        failed = true;
                        number.IsUnexpected = true;
                        ErrorCondition = number.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            number.Kind, number.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(number);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Same pairing as ReadHorizontalPointData, but always writing to _verticalData.Data. For
        /// example, 0 100 50 102 gives (0,100) and (50,102), and an unpaired trailing number is
        /// discarded.
        /// </summary>
        private bool ReadVerticalPointData(FormatReader reader, FormatToken dataToken)
        {
            // Clears earlier vertical points before the block check, so even a DATA_2D keyword
            // with no block empties the list.
            if (_verticalData.Data.Count != 0)
            {
                _verticalData.Data.Clear();
            }

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;
            double x = 0.0;
            int vertexPart = 0;

            while (true)
            {
                FormatToken number = tok.Next();
                switch (number.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        number.IsUnexpected = true;
                        ErrorCondition = number.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(number);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(number);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Number:
                        if (!number.ConvertToNumericalValue())
                        {
                            failed = true;
                            ErrorCondition = String.Format(
                                Localizer.GetString("TokErrCorruptNumericalValueInStringData"),
                                number.RawValue,
                                DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(number);

                            goto done;
                        }

                        // The pairing logic is the same as in the horizontal reader: the first
                        // number of each pair is held, and the second completes the point.
                        switch (vertexPart)
                        {
                            case 0:
                                x = number.NumericalValue;
                                vertexPart++;
                                break;
                            case 1:
                                _verticalData.Data.Add(new Vec2D(x, number.NumericalValue));
                                vertexPart = 0;
                                break;
                        }

                        if (parser.IsStoringTokens)
                        {
                            number.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(number);
                        }

                        continue;
                    default:
                        failed = true;
                        number.IsUnexpected = true;
                        ErrorCondition = number.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            number.Kind, number.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(number);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Dispatches each sub-block inside GEOMETRY_DATA to its element reader. Each element
        /// reader appends its element once it gets past its own peek check, so the geometry list
        /// follows source order. CanBuild later compares that list's length with the point count.
        /// </summary>
        private bool ReadHorizontalGeometry(FormatReader reader, FormatToken dataToken)
        {
            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            // failed covers only this dispatcher's own tokens. A failed element reader marks its
            // keyword and leaves this loop through goto done.
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    // A bare nested block with no keyword is skipped to its end, adding no
                    // element.
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        switch (word.RawValue.ToUpperInvariant())
                        {
                            // STRAIGHT has no settings of its own. Its reader only checks that the
                            // block is empty and appends a straight element.
                            case "STRAIGHT":
                                if (ReadHorizontalGeometryStraight(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // ARC reads RADIUS and MAJOR. CanBuild later requires both to have
                            // been read.
                            case "ARC":
                                if (ReadHorizontalGeometryArc(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // SPIRAL reads seven settings plus a type, all required by CanBuild
                            // apart from the type.
                            case "SPIRAL":
                                if (ReadHorizontalGeometrySpiral(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // CURVE elements are parsed and stored in full, but CanBuild returns
                            // false for any horizontal geometry that contains one.
                            case "CURVE":
                                if (ReadHorizontalGeometryCurve(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // Unrecognised words here are marked and skipped, and no element is
                            // added for them.
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }

                        break;
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// A STRAIGHT block carries no settings. Any token other than the closing token, a nested
        /// block or EOF makes it fail.
        /// </summary>
        private bool ReadHorizontalGeometryStraight(FormatReader reader, FormatToken dataToken)
        {
            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataStraightBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    // Any word or value inside a straight block counts as a token of an unaccepted
                    // kind and fails the read.
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            // A straight element is appended on every path past the peek check, including
            // failures, so a failed block still adds one element to the geometry count.
            done:
            _horizontalData.Geometry.Add(new AlignmentGeoHorStraight());
            return !failed;
        }

        /// <summary>
        /// Fills a new arc element from RADIUS and MAJOR and appends it to the horizontal geometry.
        /// The element is created before the peek, so a missing block returns false without
        /// appending it.
        /// </summary>
        private bool ReadHorizontalGeometryArc(FormatReader reader, FormatToken dataToken)
        {
            var geo = new AlignmentGeoHorArc();

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataArcBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            // nextToken receives each value token from the number hand-off and is null when no
            // value could be read.
            FormatToken nextToken = null;
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        switch (word.RawValue.ToUpperInvariant())
                        {
                            // The radius value and its flag are set together. A null hand-off
                            // leaves both at their defaults, which CanBuild rejects.
                            case "RADIUS":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairRadius);
                                if (null != nextToken)
                                {
                                    geo.Radius = nextToken.NumericalValue;
                                    geo.ReadRadius = true;
                                    continue;
                                }
                                continue;
                            case "MAJOR":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairMajor);
                                if (null != nextToken)
                                {
                                    // The int cast truncates toward zero. For example, 1.9 becomes
                                    // 1 and -0.5 becomes 0.
                                    geo.Major = (int)nextToken.NumericalValue;
                                    geo.ReadMajor = true;
                                    continue;
                                }
                                continue;
                            // Other words in an arc block are marked and skipped without failing
                            // the block.
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            // The arc is appended even when failed is set, so a partly read arc still counts
            // toward the geometry list, with its missing flags left false.
            done:
            _horizontalData.Geometry.Add(geo);
            return !failed;
        }

        /// <summary>
        /// Fills a spiral element from TYPE, L1, L2, R1, R2, A1, A2 and LEADING, then appends it.
        /// CanBuild needs every Read flag among these except the type's.
        /// </summary>
        private bool ReadHorizontalGeometrySpiral(FormatReader reader, FormatToken dataToken)
        {
            // Created before the peek, so when no block follows, nothing is appended and false is
            // returned.
            var geo = new AlignmentGeoHorSpiral();

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataSpiralBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            FormatToken nextToken = null;
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        switch (word.RawValue.ToUpperInvariant())
                        {
                            case "TYPE":
                                // We can determine the actual spiral type now
                                geo.SpiralType = parser.HandOffKeyValPairKeywordSpiralType(word);
                                // As at the element level, an Unknown result leaves the geometry's
                                // type-name flag unset, while the raw name is still recorded on
                                // the next line.
                                if (geo.SpiralType != SpiralType.Unknown)
                                {
                                    geo.ReadSpiralTypeName = true;
                                }

                                geo.SpiralTypeName = word.RawValue;
                                continue;
                            // Each numeric setting stores its value and flag together only when
                            // the hand-off returns a token. A repeated setting overwrites the
                            // earlier one.
                            case "L1":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairL1);
                                if (null != nextToken)
                                {
                                    geo.L1 = nextToken.NumericalValue;
                                    geo.ReadL1 = true;
                                    continue;
                                }
                                continue;
                            case "L2":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairL2);
                                if (null != nextToken)
                                {
                                    geo.L2 = nextToken.NumericalValue;
                                    geo.ReadL2 = true;
                                    continue;
                                }
                                continue;
                            case "R1":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairR1);
                                if (null != nextToken)
                                {
                                    geo.R1 = nextToken.NumericalValue;
                                    geo.ReadR1 = true;
                                    continue;
                                }
                                continue;
                            case "R2":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairR2);
                                if (null != nextToken)
                                {
                                    geo.R2 = nextToken.NumericalValue;
                                    geo.ReadR2 = true;
                                    continue;
                                }
                                continue;
                            case "A1":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairA1);
                                if (null != nextToken)
                                {
                                    geo.A1 = nextToken.NumericalValue;
                                    geo.ReadA1 = true;
                                    continue;
                                }
                                continue;
                            case "A2":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairA2);
                                if (null != nextToken)
                                {
                                    geo.A2 = nextToken.NumericalValue;
                                    geo.ReadA2 = true;
                                    continue;
                                }
                                continue;
                            case "LEADING":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairLeading);
                                if (null != nextToken)
                                {
                                    // LEADING is a number in a spiral block and is truncated by
                                    // the int cast, for example 1.0 becomes 1. The curve reader
                                    // instead parses LEADING as a boolean.
                                    geo.Leading = (int)nextToken.NumericalValue;
                                    geo.ReadLeading = true;
                                    continue;
                                }
                                continue;
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            // The spiral is appended on both the success and failure paths once its block has been
            // opened.
            done:
            _horizontalData.Geometry.Add(geo);
            return !failed;
        }

        /// <summary>
        /// Reads a curve element with a type, a boolean LEADING and several numeric settings, then
        /// appends it. CanBuild returns false for any horizontal geometry that includes a curve,
        /// however complete it is.
        /// </summary>
        private bool ReadHorizontalGeometryCurve(FormatReader reader, FormatToken dataToken)
        {
            // Created before the peek, so it is only appended after the block has been opened.
            var geo = new AlignmentGeoHorCurve();

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataCurveBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            FormatToken nextToken = null;
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        switch (word.RawValue.ToUpperInvariant())
                        {
                            // The spiral-type handling matches the element-level and spiral
                            // readers: the name is always stored, while the flag is set only for a
                            // recognised type.
                            case "TYPE":
                                // We can determine the actual spiral type now
                                geo.SpiralType = parser.HandOffKeyValPairKeywordSpiralType(word);
                                if (geo.SpiralType != SpiralType.Unknown)
                                {
                                    geo.ReadSpiralTypeName = true;
                                }

                                geo.SpiralTypeName = word.RawValue;
                                continue;
                            // Unlike the spiral reader, LEADING here uses the complex-boolean
                            // hand-off and stores a bool.
                            case "LEADING":
                                nextToken = parser.HandOffKeyValPairKeywordComplexBoolean(word,
                                    FormatTokenKind.KeyValPairLeading);
                                if (null != nextToken)
                                {
                                    geo.Leading = nextToken.BooleanValue;
                                    geo.ReadLeading = true;
                                    continue;
                                }
                                continue;
                            // The numeric settings from RADIUS through MVALUE each set a value and
                            // its own flag together, or leave both untouched.
                            case "RADIUS":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairRadius);
                                if (null != nextToken)
                                {
                                    geo.Radius = nextToken.NumericalValue;
                                    geo.ReadRadius = true;
                                    continue;
                                }
                                continue;
                            case "LENGTH":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairLength);
                                if (null != nextToken)
                                {
                                    geo.Length = nextToken.NumericalValue;
                                    geo.ReadLength = true;
                                    continue;
                                }
                                continue;
                            case "OFFSET":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairOffset);
                                if (null != nextToken)
                                {
                                    geo.Offset = nextToken.NumericalValue;
                                    geo.ReadOffset = true;
                                    continue;
                                }
                                continue;
                            case "ANGLE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairAngle);
                                if (null != nextToken)
                                {
                                    geo.Angle = nextToken.NumericalValue;
                                    geo.ReadAngle = true;
                                    continue;
                                }
                                continue;
                            case "START":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairStart);
                                if (null != nextToken)
                                {
                                    geo.Start = nextToken.NumericalValue;
                                    geo.ReadStart = true;
                                    continue;
                                }
                                continue;
                            case "END":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairEnd);
                                if (null != nextToken)
                                {
                                    geo.End = nextToken.NumericalValue;
                                    geo.ReadEnd = true;
                                    continue;
                                }
                                continue;
                            case "XORIGIN":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairXOrigin);
                                if (null != nextToken)
                                {
                                    geo.XOrigin = nextToken.NumericalValue;
                                    geo.ReadXOrigin = true;
                                    continue;
                                }
                                continue;
                            case "YORIGIN":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairYOrigin);
                                if (null != nextToken)
                                {
                                    geo.YOrigin = nextToken.NumericalValue;
                                    geo.ReadYOrigin = true;
                                    continue;
                                }
                                continue;
                            case "MVALUE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairMValue);
                                if (null != nextToken)
                                {
                                    geo.MValue = nextToken.NumericalValue;
                                    geo.ReadMValue = true;
                                    continue;
                                }
                                continue;
                            // Other words in a curve block are marked and skipped without failing
                            // the read.
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            // The curve is appended whether or not the block read cleanly.
            done:
            _horizontalData.Geometry.Add(geo);
            return !failed;
        }

        /// <summary>
        /// Dispatches STRAIGHT, ARC and PARABOLA sub-blocks into the vertical geometry. SPIRAL and
        /// CURVE have no case here and are reported as unrecognised words.
        /// </summary>
        private bool ReadVerticalGeometry(FormatReader reader, FormatToken dataToken)
        {
            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        switch (word.RawValue.ToUpperInvariant())
                        {
                            // The vertical STRAIGHT reader, like the horizontal one, rejects any
                            // content and appends a vertical straight element.
                            case "STRAIGHT":
                                if (ReadVerticalGeometryStraight(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            case "ARC":
                                if (ReadVerticalGeometryArc(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // PARABOLA reads HEIGHT and CHAINAGE, and CanBuild requires both.
                            case "PARABOLA":
                                if (ReadVerticalGeometryParabola(reader, word))
                                {
                                    continue;
                                }

                                word.IsUnexpected = true;
                                word.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto done;
                            // Unrecognised words, including SPIRAL and CURVE in this block, are
                            // marked, stored as bad and skipped.
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }

                        break;
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// The vertical counterpart of ReadHorizontalGeometryStraight. Any token other than the
        /// closing token, a nested block or EOF fails it.
        /// </summary>
        private bool ReadVerticalGeometryStraight(FormatReader reader, FormatToken dataToken)
        {
            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataStraightBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            // A vertical straight element is appended on every path after the block is opened,
            // including failures.
            done:
            _verticalData.Geometry.Add(new AlignmentGeoVerStraight());
            return !failed;
        }

        /// <summary>
        /// Fills a vertical arc from RADIUS and MAJOR, mirroring the horizontal arc reader, and
        /// appends it to the vertical geometry.
        /// </summary>
        private bool ReadVerticalGeometryArc(FormatReader reader, FormatToken dataToken)
        {
            var geo = new AlignmentGeoVerArc();
            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataArcBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            FormatToken nextToken = null;
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        switch (word.RawValue.ToUpperInvariant())
                        {
                            case "RADIUS":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairRadius);
                                if (null != nextToken)
                                {
                                    geo.Radius = nextToken.NumericalValue;
                                    geo.ReadRadius = true;
                                    continue;
                                }
                                continue;
                            case "MAJOR":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairMajor);
                                if (null != nextToken)
                                {
                                    // As in the horizontal arc, MAJOR is truncated toward zero by
                                    // the int cast.
                                    geo.Major = (int)nextToken.NumericalValue;
                                    geo.ReadMajor = true;
                                    continue;
                                }
                                continue;
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            // Appended on both the success and failure paths, with any unread settings left
            // flagged false for CanBuild to catch.
            done:
            _verticalData.Geometry.Add(geo);
            return !failed;
        }

        /// <summary>
        /// Fills a parabola element from HEIGHT and CHAINAGE. For example, HEIGHT 12.5 with
        /// CHAINAGE 340 sets both flags, while a block with only HEIGHT passes parsing but fails
        /// CanBuild.
        /// </summary>
        private bool ReadVerticalGeometryParabola(FormatReader reader, FormatToken dataToken)
        {
            // Created before the peek, so a missing block appends nothing.
            var geo = new AlignmentGeoVerParabola();

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordGeometryDataParabolaBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            FormatToken nextToken = null;
            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                        switch (word.RawValue.ToUpperInvariant())
                        {
                            case "HEIGHT":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairHeight);
                                if (null != nextToken)
                                {
                                    geo.Height = nextToken.NumericalValue;
                                    geo.ReadHeight = true;
                                    continue;
                                }
                                continue;
                            // This CHAINAGE belongs to the parabola element, not to the vertical
                            // data object or the element.
                            case "CHAINAGE":
                                nextToken = parser.HandOffKeyValPairKeywordNumber(word,
                                    FormatTokenKind.KeyValPairChainage);
                                if (null != nextToken)
                                {
                                    geo.Chainage = nextToken.NumericalValue;
                                    geo.ReadChainage = true;
                                    continue;
                                }
                                continue;
                            default:
                                word.IsUnexpected = true;
                                word.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    word.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(word);
                                continue;
                        }
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            // The parabola is appended whether or not its block read cleanly.
            done:
            _verticalData.Geometry.Add(geo);
            return !failed;
        }

        /// <summary>
        /// Clears the given list, then adds the raw text of each word, number or quoted string in
        /// the block, in source order. For example, A B 3 gives three entries: A, B and 3.
        /// </summary>
        private bool ReadVertexTextData(FormatReader reader, FormatToken dataToken, IList<string> collection)
        {
            // Clearing happens before the peek, so a keyword without a block still empties the
            // list.
            if (collection.Count != 0)
            {
                collection.Clear();
            }

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordPointDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;

            while (true)
            {
                FormatToken avalue = tok.Next();
                switch (avalue.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        avalue.IsUnexpected = true;
                        ErrorCondition = avalue.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(avalue);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(avalue);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    // Words, numbers and quoted strings are all accepted. A token whose kind is
                    // not string convertible is handed to HandleUnexpectedToken, and the read
                    // stops.
                    case FormatTokenKind.Word:
                    case FormatTokenKind.Number:
                    case FormatTokenKind.QuotedString:
                        if (!avalue.IsKindStringConvertible)
                        {
                            parser.HandleUnexpectedToken(avalue,
                                Localizer.GetString("TokErrNotStringConvertible"));
                            goto done;
                        }

                        // The raw text is stored with no trimming or conversion.
                        collection.Add(avalue.RawValue);
                        continue;
                    default:
                        failed = true;
                        avalue.IsUnexpected = true;
                        ErrorCondition = avalue.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            avalue.Kind, avalue.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(avalue);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Identical to ReadVertexTextData apart from the list passed in. Both tag their keyword as
        /// a point data block.
        /// </summary>
        private bool ReadSegmentTextData(FormatReader reader, FormatToken dataToken, IList<string> collection)
        {
            if (collection.Count != 0)
            {
                collection.Clear();
            }

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordPointDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;

            while (true)
            {
                FormatToken avalue = tok.Next();
                switch (avalue.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        avalue.IsUnexpected = true;
                        ErrorCondition = avalue.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(avalue);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(avalue);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                    case FormatTokenKind.Number:
                    case FormatTokenKind.QuotedString:
                        if (!avalue.IsKindStringConvertible)
                        {
                            parser.HandleUnexpectedToken(avalue,
                                Localizer.GetString("TokErrNotStringConvertible"));
                            goto done;
                        }

                        collection.Add(avalue.RawValue);
                        continue;
                    default:
                        failed = true;
                        avalue.IsUnexpected = true;
                        ErrorCondition = avalue.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            avalue.Kind, avalue.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(avalue);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Clears the given list, then collects one colour name per word, number or quoted string,
        /// as raw text. The keyword is tagged as a colour data block.
        /// </summary>
        private bool ReadColorData(FormatReader reader, FormatToken dataToken, IList<string> collection)
        {
            if (collection.Count != 0)
            {
                collection.Clear();
            }

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordColorDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;

            while (true)
            {
                // Each token in the block is taken as one colour entry, in source order.
                FormatToken colorName = tok.Next();
                switch (colorName.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        colorName.IsUnexpected = true;
                        ErrorCondition = colorName.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(colorName);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(colorName);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                    case FormatTokenKind.Number:
                    case FormatTokenKind.QuotedString:
                        if (!colorName.IsKindStringConvertible)
                        {
                            parser.HandleUnexpectedToken(colorName,
                                Localizer.GetString("TokErrNotStringConvertible"));
                            goto done;
                        }

                        // Stores the colour name text as it appears, without mapping it to any
                        // colour value.
                        collection.Add(colorName.RawValue);
                        continue;
                    default:
                        failed = true;
                        colorName.IsUnexpected = true;
                        ErrorCondition = colorName.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            colorName.Kind, colorName.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(colorName);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Clears the given list and reads numbers only. For example, 0 150 0 gives three entries.
        /// Any word or quoted value fails the block, and a number that cannot be converted stops it
        /// with failed set.
        /// </summary>
        private bool ReadRadiusData(FormatReader reader, FormatToken dataToken, IList<double> collection)
        {

            if (collection.Count != 0)
            {
                collection.Clear();
            }

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordRadiusDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;

            while (true)
            {
                FormatToken avalue = tok.Next();
                switch (avalue.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        avalue.IsUnexpected = true;
                        ErrorCondition = avalue.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(avalue);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(avalue);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    // Only numeric tokens are accepted. Their converted values, not their raw
                    // text, are added.
                    case FormatTokenKind.Number:
                        if (!avalue.ConvertToNumericalValue())
                        {
                            failed = true;
                            parser.HandleUnexpectedToken(avalue,
                                Localizer.GetString("TokErrNumberConversionFailure"));
                            goto done;
                        }

                        // Values are added in source order, so entry i lines up with point i when
                        // CanBuild compares the counts.
                        collection.Add(avalue.NumericalValue);
                        continue;
                    default:
                        failed = true;
                        avalue.IsUnexpected = true;
                        ErrorCondition = avalue.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            avalue.Kind, avalue.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(avalue);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Turns each token into a boolean by its first character after upper-casing: 0 or F gives
        /// false, and 1 or T gives true. So true, T, 1 and 100 all count as true. A token starting
        /// with any other character, or an empty one, is added with whatever BooleanValue it
        /// already carried.
        /// </summary>
        private bool ReadBooleanBlockData(FormatReader reader, FormatToken dataToken, IList<bool> collection)
        {

            if (collection.Count != 0)
            {
                collection.Clear();
            }

            var parser = reader.Parser;
            var tok = parser.Tokenizer;

            if (tok.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            // The keyword is always tagged as a major data block, since MAJOR_DATA is this
            // reader's only caller.
            dataToken.SpecificKind = FormatTokenKind.KeywordMajorDataBlock;
            FormatToken openToken = tok.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(openToken);
            }

            bool failed = false;

            while (true)
            {
                FormatToken word = tok.Next();
                switch (word.Kind)
                {
                    case FormatTokenKind.EOF:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(word);

                        goto done;
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(word);
                        }

                        goto done;
                    case FormatTokenKind.DataBlockStart:
                        tok.NextDataBlockEnd();
                        continue;
                    case FormatTokenKind.Word:
                    case FormatTokenKind.Number:
                    case FormatTokenKind.QuotedString:
                        if (!word.IsKindStringConvertible)
                        {
                            parser.HandleUnexpectedToken(word,
                                Localizer.GetString("TokErrNotStringConvertible"));
                            goto done;
                        }

                        // FirstOrDefault returns the null character for an empty string, which
                        // matches no case, so BooleanValue is left as it was.
                        switch (word.RawValue.ToUpperInvariant().FirstOrDefault())
                        {
                            case '0':
                            case 'F':
                                word.BooleanValue = false;
                                break;
                            case '1':
                            case 'T':
                                word.BooleanValue = true;
                                break;
                        }

                        // One entry is added per accepted token, so the list length equals the
                        // token count that CanBuild compares.
                        collection.Add(word.BooleanValue);
                        continue;
                    default:
                        failed = true;
                        word.IsUnexpected = true;
                        ErrorCondition = word.ErrorCondition = String.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            word.Kind, word.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(word);
                        break;
                }

                break;
            }

            done:
            return !failed;
        }

        /// <summary>
        /// Builds a 3D point from horizontal point index, with Z fixed at 0.0. No range check is
        /// made here, so index must lie between 0 and the horizontal point count minus one.
        /// </summary>
        public override Vec3D GetCoordinate(int index)
        {
            return new Vec3D(_horizontalData.Data[index].X, _horizontalData.Data[index].Y, 0.0);
        }

        /// <summary>
        /// Flattens the horizontal points into x, y, z triples with z always 0.0. For example,
        /// points (1,2) and (3,4) give 1, 2, 0, 3, 4, 0. An empty point list gives an empty array.
        /// </summary>
        public override double[] GetCoordinateArray()
        {
            // Three slots per point, so n points need an array of 3n doubles.
            var rc = new double[_horizontalData.Data.Count * 3];

            int j = 0;
            int k = 0;
            // k moves by 3 for each point, so point j occupies rc[3j] to rc[3j+2].
            for (; j < _horizontalData.Data.Count; j++)
            {
                rc[k] = _horizontalData.Data[j].X;
                rc[k + 1] = _horizontalData.Data[j].Y;
                rc[k + 2] = 0.0;

                k += 3;
            }

            return rc;
        }

        /// <summary>
        /// Same layout, but every z is defaultZ. For example, with defaultZ 5, points (1,2) and
        /// (3,4) give 1, 2, 5, 3, 4, 5.
        /// </summary>
        public override double[] GetCoordinateArray(double defaultZ)
        {
            var rc = new double[_horizontalData.Data.Count * 3];

            int j = 0;
            int k = 0;
            for (; j < _horizontalData.Data.Count; j++)
            {
                rc[k] = _horizontalData.Data[j].X;
                rc[k + 1] = _horizontalData.Data[j].Y;
                rc[k + 2] = defaultZ;

                k += 3;
            }

            return rc;
        }

        /// <summary>
        /// Checks the parsed data against one build target, stops at the first problem and records
        /// its message in ErrorCondition. Only the first listed target has checks; the second
        /// always returns false, and so does any unlisted target. The order of checks decides which
        /// message a caller sees when the data has several problems.
        /// </summary>
        public override bool CanBuild(BuildTargetType target)
        {
            switch (target)
            {
                // The checks run in this order: the valid-horizontal flag and value, then point
                // count, then list lengths, then horizontal elements, then vertical lengths and
                // elements.
                case BuildTargetType.AutodeskCivil3D:

                    // Cannot build if the horizontal is invalid
                    if (!ReadValidHorizontal)
                    {
                        // A missing VALID_HORIZONTAL keyword gets its own message, distinct from
                        // one that was read as false.
                        ErrorCondition = Localizer.GetString("ElmErrStringHorizontalInvalidMissing");
                        return false;
                    }
                    if (!ValidHorizontal)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringHorizontalInvalid");
                        return false;
                    }

                    // Cannot build if no horizontal data is present
                    if (_horizontalData.Data.Count < 2)
                    {
                        // For example, a single point gives a count of 1 and fails. Two points is
                        // the minimum the build accepts.
                        ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                        return false;
                    }

                    // Each optional list is checked only when non-empty. For example, five points
                    // with no geometry pass, while five points with four geometry elements fail.
                    if (_horizontalData.Geometry.Count > 0 && _horizontalData.Data.Count != _horizontalData.Geometry.Count)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringMismatchHorGeometryRecords");
                        return false;
                    }

                    // The radius list follows the same rule: absent, or exactly one entry per
                    // point.
                    if (_horizontalData.RadiusData.Count > 0 && _horizontalData.Data.Count != _horizontalData.RadiusData.Count)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringMismatchHorGeometryRecords");
                        return false;
                    }

                    // The major list from MAJOR_DATA must also be absent or have exactly one entry
                    // per point.
                    if (_horizontalData.MajorData.Count > 0 && _horizontalData.Data.Count != _horizontalData.MajorData.Count)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringMismatchHorGeometryRecords");
                        return false;
                    }

                    // When both lists are present, their lengths are also compared directly with
                    // each other.
                    if (_horizontalData.RadiusData.Count > 0 && _horizontalData.MajorData.Count > 0 && _horizontalData.RadiusData.Count != _horizontalData.MajorData.Count)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringMismatchHorGeometryRecords");
                        return false;
                    }

                    // Straight elements have no case and always pass. Arcs need MAJOR and RADIUS,
                    // and spirals need all seven numeric settings. Any curve or unknown element
                    // rejects the build.
                    foreach (AlignmentGeoHor h in _horizontalData.Geometry)
                    {
                        switch (h.HorizontalType)
                        {
                            // The as cast relies on HorizontalType matching the element's runtime
                            // class.
                            case AlignmentGeoHorType.Arc:
                                var hArc = h as AlignmentGeoHorArc;
                                if (!hArc.ReadMajor || !hArc.ReadRadius)
                                {
                                    ErrorCondition = Localizer.GetString("ElmErrStringHorGeometryArcMissingData");
                                    return false;
                                }
                                break;
                            case AlignmentGeoHorType.Spiral:
                                var hSpiral = h as AlignmentGeoHorSpiral;
                                if (!hSpiral.ReadA1 || !hSpiral.ReadA2 || !hSpiral.ReadL1 ||
                                    !hSpiral.ReadL2 || !hSpiral.ReadR1 || !hSpiral.ReadR2 || !hSpiral.ReadLeading)
                                {
                                    ErrorCondition = Localizer.GetString("ElmErrStringHorGeometrySpiralMissingData");
                                    return false;
                                }
                                break;
                            case AlignmentGeoHorType.Curve:
                                ErrorCondition = Localizer.GetString("ElmErrStringContainsHorGeometryCurves");
                                return false;
                            case AlignmentGeoHorType.Unknown:
                                ErrorCondition = Localizer.GetString("ElmErrStringContainsUnknownHorGeometryType");
                                return false;
                        }
                    }

                    // The vertical checks run only while _verticalData is not null. Unlike the
                    // horizontal checks, they set no minimum point count, check no major list, and
                    // skip the valid-vertical flag.
                    if (_verticalData != null)
                    {
                        if (_verticalData.Geometry.Count > 0 && _verticalData.Data.Count != _verticalData.Geometry.Count)
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringMismatchVerGeometryRecords");
                            return false;
                        }

                        // The vertical radius list must also be absent or have one entry per
                        // vertical point.
                        if (_verticalData.RadiusData.Count > 0 && _verticalData.Data.Count != _verticalData.RadiusData.Count)
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringMismatchHorGeometryRecords");
                            return false;
                        }

                        // Vertical straights pass unchecked. Arcs need MAJOR and RADIUS, parabolas
                        // need CHAINAGE and HEIGHT, and an unknown element rejects the build.
                        foreach (AlignmentGeoVer v2 in _verticalData.Geometry)
                        {
                            switch (v2.VerticalType)
                            {
                                case AlignmentGeoVerType.Arc:
                                    var vArc = v2 as AlignmentGeoVerArc;
                                    if (!vArc.ReadMajor || !vArc.ReadRadius)
                                    {
                                        ErrorCondition = Localizer.GetString("ElmErrStringVerGeometryArcMissingData");
                                        return false;
                                    }
                                    break;
                                case AlignmentGeoVerType.Parabola:
                                    var vPara = v2 as AlignmentGeoVerParabola;
                                    if (!vPara.ReadChainage || !vPara.ReadHeight)
                                    {
                                        ErrorCondition = Localizer.GetString("ElmErrStringHorGeometryParabolaMissingData");
                                        return false;
                                    }
                                    break;
                                case AlignmentGeoVerType.Unknown:
                                    ErrorCondition = Localizer.GetString("ElmErrStringContainsUnknownVerGeometryType");
                                    return false;
                            }
                        }
                    }

                    // Reached only when every check above has passed. ErrorCondition is not
                    // cleared here, so it may still hold a message from an earlier call or from
                    // Read.
                    return true;
                // The second listed target always reports false and sets no ErrorCondition.
                case BuildTargetType.Dynamite:

                    return false;
            }

            // Any target not handled by the switch also reports false, without setting
            // ErrorCondition.
            return false;
        }

        /// <summary>
        /// Produces a multi-line text dump: first the base element's text, then each setting with
        /// its Read flag in parentheses, then the horizontal and vertical data dumps under their
        /// own headings. For example, a DesignSpeed read as 80 appears as DesignSpeed : 80
        /// (read:True).
        /// </summary>
        public override String AsString()
        {
            var sb = new System.Text.StringBuilder();

            // The base element's text comes first, so these lines follow the shared fields.
            sb.Append(base.AsString());

            sb.AppendFormat("SpiralTypeName : {0} (read:{1})\n", SpiralTypeName, ReadSpiralTypeName);
            sb.AppendFormat("SpiralType : {0}\n", SpiralType);
            sb.AppendFormat("Closed : {0} (read:{1})\n", Closed, ReadClosed);
            sb.AppendFormat("ValidHorizontal : {0} (read:{1})\n", ValidHorizontal, ReadValidHorizontal);
            sb.AppendFormat("ValidVertical : {0} (read:{1})\n", ValidVertical, ReadValidVertical);
            sb.AppendFormat("SyncVertical : {0} (read:{1})\n", SyncVertical, ReadSyncVertical);
            sb.AppendFormat("HorizontalIpsOnly : {0} (read:{1})\n", HorizontalIpsOnly, ReadHorizontalIpsOnly);
            sb.AppendFormat("VerticalIpsOnly : {0} (read:{1})\n", VerticalIpsOnly, ReadVerticalIpsOnly);
            sb.AppendFormat("LabelStyleName : {0}\n", LabelStyleName);
            sb.AppendFormat("DesignRules : {0}\n", DesignRules);
            sb.AppendFormat("DesignSpeed : {0} (read:{1})\n", DesignSpeed, ReadDesignSpeed);
            sb.AppendFormat("StartChainage : {0} (read:{1})\n", StartChainage, ReadStartChainage);
            // Both data dumps are appended unconditionally, so this method depends on the data
            // objects still existing.
            sb.Append("\nHorizontal Data:\n");
            sb.Append(_horizontalData.AsString());
            sb.Append("\nVertical Data:\n");
            sb.Append(_verticalData.AsString());

            return sb.ToString();
        }
    }
}
