/*
 * Holds one string element of a keyword-driven text format: an ordered list of records, each a 3D
 * coordinate paired with a keyword, plus text placement attributes such as angle, offset, raise,
 * slant, sizes, style, colour and justification. Read drives the parse by walking tokens between
 * the element's data start and end tokens. It passes shared keys to the base class, fills the text
 * attributes, and hands the DATA keyword to ReadData, which rebuilds the record list. CanBuild
 * then checks that list against the build target, and the coordinate accessors and array copies
 * read the same list, leaving out the repeated last point when IsClosed holds. The list is created
 * by Initialize in both constructors, emptied by Cleanup and set to null by Dispose.
 */
namespace Autodesk.CVE.Data.TwelveD
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using Ignytion.Math.Core;
    using Ignytion.Math.Geometry2D;

    /// <summary>A string of coordinates with keywords and text attributes.</summary>
    public class String4D : StringElement
    {
        #region Fields

        /// <summary>
        /// Records in the order ReadData met them in the data block. Initialize creates the list
        /// empty, Cleanup empties it and Dispose sets it to null, so every member that reads it
        /// expects an undisposed instance.
        /// </summary>
        private List<Record> _records;

        #endregion Fields

        #region Attributes

        /// <summary>Gets or sets ReadAngle.</summary>
        public bool ReadAngle
        {
            // Read sets this to true only when an ANGLE value was parsed, which tells an Angle
            // that was never given (default zero) apart from an explicit zero.
            get;
            set;
        }

        /// <summary>Gets or sets Angle.</summary>
        public double Angle
        {
            get;
            set;
        }

        /// <summary>Gets or sets ReadOffset.</summary>
        public bool ReadOffset
        {
            // True only after Read has parsed an OFFSET value; otherwise Offset keeps its default
            // of zero.
            get;
            set;
        }

        /// <summary>Gets or sets Offset.</summary>
        public double Offset
        {
            get;
            set;
        }

        /// <summary>Gets or sets ReadRaise.</summary>
        public bool ReadRaise
        {
            // True only after Read has parsed a RAISE value; otherwise Raise keeps its default of
            // zero.
            get;
            set;
        }

        /// <summary>Gets or sets Raise.</summary>
        public double Raise
        {
            get;
            set;
        }

        /// <summary>Gets or sets ReadSlant.</summary>
        public bool ReadSlant
        {
            // True only after Read has parsed a SLANT value; otherwise Slant keeps its default of
            // zero.
            get;
            set;
        }

        /// <summary>Gets or sets Slant.</summary>
        public double Slant
        {
            get;
            set;
        }

        /// <summary>Gets or sets ReadXFactor.</summary>
        public bool ReadXFactor
        {
            // True once either spelling, X_FACTOR or XFACTOR, has been parsed with a number.
            get;
            set;
        }

        /// <summary>Gets or sets XFactor.</summary>
        public double XFactor
        {
            get;
            set;
        }

        /// <summary>Gets or sets UnitType.</summary>
        public SpaceUnitType UnitType
        {
            // Initialize sets this to Undefined and Read never assigns it, so it stays Undefined
            // unless a caller sets it.
            get;
            set;
        }

        /// <summary>Gets or sets WorldSize.</summary>
        public double WorldSize
        {
            // Unlike the five values above, the three sizes have no read flag, so zero here can
            // mean either absent or read as zero.
            get;
            set;
        }

        /// <summary>Gets or sets PaperSize.</summary>
        public double PaperSize
        {
            get;
            set;
        }

        /// <summary>Gets or sets ScreenSize.</summary>
        public double ScreenSize
        {
            get;
            set;
        }

        /// <summary>Gets or sets TextStyle.</summary>
        public string TextStyle
        {
            // Filled from the TEXTSTYLE value; stays null when the key is absent or the parser
            // hands back no value.
            get;
            set;
        }

        /// <summary>Gets or sets TextColorName.</summary>
        public string TextColorName
        {
            // Filled from the TEXT_COLOUR value; stays null when the key is absent or the parser
            // hands back no value.
            get;
            set;
        }

        /// <summary>Gets or sets Justification.</summary>
        public TextJustification Justification
        {
            // Starts as Default from Initialize and is replaced by whatever the parser's justify
            // hand-off returns for each JUSTIFY key.
            get;
            set;
        }

        #endregion Attributes

        #region Properties

        /// <summary>Get the list of records.</summary>
        public IList<Record> Records
        {
            get
            {
                // Returns the live list rather than a copy, so adding or removing items through it
                // changes the records that CanBuild and the coordinate copies use; it is null
                // after Dispose.
                return _records;
            }
        }

        /// <summary>Gets the element type.</summary>
        public override StringElementType ElementType
        {
            get
            {
                return StringElementType.String4D;
            }
        }

        /// <summary>Gets whether the element is supported.</summary>
        public override bool IsSupported
        {
            get
            {
                // This element type reports itself as supported unconditionally.
                return true;
            }
        }

        /// <summary>Gets whether the first and last coordinates coincide in plan.</summary>
        public override bool IsClosed
        {
            get
            {
                // With fewer than two records there is no separate first and last point, so an
                // empty list or a single point is never closed.
                if (_records.Count < 2)
                {
                    return false;
                }
                var first = _records[0].Coordinate;
                var last = _records[Records.Count - 1].Coordinate;
                // X and Y are compared exactly and Z is ignored, so (5, 5, 1) followed later by
                // (5, 5, 9) counts as closed, while a last point off by any tiny amount in X or Y
                // does not.
                return first.X == last.X && first.Y == last.Y;
            }
        }

        /// <summary>Gets the number of records.</summary>
        public override int RecordCount
        {
            get
            {
                return _records.Count;
            }
        }

        /// <summary>Gets the 2D boundary of the records.</summary>
        public override Boundary Boundary2D
        {
            get
            {
                // An empty list gives null rather than an empty boundary, so callers must check
                // for null before using the result.
                if (_records.Count == 0)
                {
                    return null;
                }
                var boundary = new Boundary();
                foreach (var record in _records)
                {
                    // Each record's coordinate is applied in turn so the boundary grows to cover
                    // every point.
                    boundary.Apply(record.Coordinate);
                }
                return boundary;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="String4D"/> class.
        /// </summary>
        public String4D()
        {
            // Both constructors run Initialize so the record list exists before any read or query
            // touches it.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="String4D"/> class.
        /// </summary>
        /// <param name="name">The name of the sting.</param>
        /// <param name="start">The start code for the string definition.</param>
        /// <param name="end">The end code for the string definition.</param>
        /// <param name="nullValue">The null value of the coordinates.</param>
        /// <param name="breaklineType">The breakline type of the string.</param>
        /// <param name="colorName">The color name of the string.</param>
        /// <param name="styleName">The style name of the string.</param>
        public String4D(
            string name,
            FormatToken start,
            FormatToken end,
            double nullValue,
            BreaklineType breaklineType,
            string colorName,
            string styleName)
            : base(
                name,
                start,
                end,
                nullValue,
                breaklineType,
                colorName,
                styleName)
        {
            // The base constructor takes the naming, code and style arguments; Initialize then
            // sets the unit type, justification and empty record list here.
            Initialize();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Initialize the fields.
        /// </summary>
        private void Initialize()
        {
            // Only these three are set; the numeric attributes keep their zero defaults and every
            // read flag stays false.
            UnitType = SpaceUnitType.Undefined;
            Justification = TextJustification.Default;
            _records = [];
        }

        /// <summary>Dispose unmanaged resources.</summary>
        protected override void Dispose(bool disposing)
        {
            // The Disposed guard makes a second call do nothing.
            if (!Disposed)
            {
                if (disposing)
                {
                    // The list is cleared and dropped only on explicit disposal, so no member that
                    // touches the records may be called afterwards.
                    _records.Clear();
                    _records = null;
                }
                base.Dispose(disposing);
                // The flag is set on both paths, with or without disposing, once the base class
                // has run its own disposal.
                Disposed = true;
            }
        }

        /// <summary>Remove the data to free memory.</summary>
        public override void Cleanup()
        {
            // Only the records are dropped; the text attributes and read flags stay, so they can
            // still be reported after the coordinate data is freed.
            _records.Clear();
            base.Cleanup();
        }

        /// <summary>
        /// Read the string attributes and its data block.
        /// </summary>
        /// <param name="reader">format reader</param>
        /// <param name="buildTarget">target application</param>
        /// <returns>Returns true on success.</returns>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            // The loop reads one keyword at a time and gets each value back from a parser hand-off
            // method, so inside the loop it only branches on keys.
            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;
            // Reading is scoped by the element's own data start and end tokens; every exit from
            // the loop reaches the Stop call below, which pairs with this one.
            tokenizer.Start(DataStartToken, DataEndToken);
            FormatToken t = null;
            FormatToken t2 = null;
            var done = false;
            while (!done)
            {
                t = tokenizer.NextWithinDepth();
                switch (t.Kind)
                {
                    // EOF within the current depth is the normal end of the element; it is kept
                    // when the parser stores tokens so a token dump shows where the element ended.
                    case FormatTokenKind.EOF:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(t);
                        }
                        done = true;
                        break;

                    case FormatTokenKind.Word:
                        // Upper-casing with the invariant culture makes key matching
                        // case-insensitive and independent of the machine's locale, so 'angle' and
                        // 'Angle' both reach the ANGLE case.
                        var key = t.RawValue.ToUpperInvariant();
                        switch (key)
                        {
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
                                // Keys shared by all string elements go to the base class along
                                // with the already upper-cased key.
                                ReadBaseToken(t, parser, key);
                                break;

                            case "TEXT_COLOUR":
                                // A null result means no usable value followed, so TextColorName
                                // keeps whatever it held before.
                                if ((t2 = parser.HandOffKeyValPairKeywordStringConvertible(t, FormatTokenKind.KeyValPairTextColor)) != null)
                                {
                                    TextColorName = t2.RawValue;
                                }
                                break;

                            case "TEXTSTYLE":
                                // As with the text colour, a missing value leaves TextStyle
                                // unchanged.
                                if ((t2 = parser.HandOffKeyValPairKeywordStringConvertible(t, FormatTokenKind.KeyValPairTextStyle)) != null)
                                {
                                    TextStyle = t2.RawValue;
                                }
                                break;

                            case "ANGLE":
                                // The flag is set only together with the value, so a malformed
                                // ANGLE leaves both Angle and ReadAngle as they were.
                                if ((t2 = parser.HandOffKeyValPairKeywordNumber(t, FormatTokenKind.KeyValPairAngle)) != null)
                                {
                                    Angle = t2.NumericalValue;
                                    ReadAngle = true;
                                }
                                break;

                            case "OFFSET":
                                if ((t2 = parser.HandOffKeyValPairKeywordNumber(t, FormatTokenKind.KeyValPairOffset)) != null)
                                {
                                    Offset = t2.NumericalValue;
                                    ReadOffset = true;
                                }
                                break;

                            case "RAISE":
                                if ((t2 = parser.HandOffKeyValPairKeywordNumber(t, FormatTokenKind.KeyValPairRaise)) != null)
                                {
                                    Raise = t2.NumericalValue;
                                    ReadRaise = true;
                                }
                                break;

                            case "SLANT":
                                if ((t2 = parser.HandOffKeyValPairKeywordNumber(t, FormatTokenKind.KeyValPairSlant)) != null)
                                {
                                    Slant = t2.NumericalValue;
                                    ReadSlant = true;
                                }
                                break;

                            case "X_FACTOR":
                            // Both spellings set the same attribute; if both appear, the one read
                            // later wins.
                            case "XFACTOR":
                                if ((t2 = parser.HandOffKeyValPairKeywordNumber(t, FormatTokenKind.KeyValPairXFactor)) != null)
                                {
                                    XFactor = t2.NumericalValue;
                                    ReadXFactor = true;
                                }
                                break;

                            case "WORLDSIZE":
                                if ((t2 = parser.HandOffKeyValPairKeywordNumber(t, FormatTokenKind.KeyValPairWorldSize)) != null)
                                {
                                    // No read flag is set for the sizes, only the value.
                                    WorldSize = t2.NumericalValue;
                                }
                                break;

                            case "PAPERSIZE":
                                if ((t2 = parser.HandOffKeyValPairKeywordNumber(t, FormatTokenKind.KeyValPairPaperSize)) != null)
                                {
                                    PaperSize = t2.NumericalValue;
                                }
                                break;

                            case "SCREENSIZE":
                                if ((t2 = parser.HandOffKeyValPairKeywordNumber(t, FormatTokenKind.KeyValPairScreenSize)) != null)
                                {
                                    ScreenSize = t2.NumericalValue;
                                }
                                break;

                            case "JUSTIFY":
                                // Assigned without a null check, unlike the other keys, so each
                                // JUSTIFY replaces the previous justification with whatever the
                                // hand-off returns.
                                Justification = parser.HandOffKeyValPairKeywordJustify(t);
                                break;

                            case "DATA":
                                // A failed DATA block flags the DATA token and ends the loop, so
                                // keywords after it are not read; CanBuild still judges whatever
                                // records were added before the failure.
                                if (!ReadData(reader, t))
                                {
                                    t.IsUnexpected = true;
                                    t.ErrorCondition = string.Format(
                                        Localizer.GetString("TokErrFailedToReadStringData"),
                                        DataStartToken.Line,
                                        DataStartToken.Column);
                                    done = true;
                                }
                                break;

                            default:
                                // Unknown words are flagged and stored as bad, but reading
                                // continues, so one stray keyword does not discard the rest of the
                                // element; the position given is the element's data start, not the
                                // word's own.
                                t.IsUnexpected = true;
                                t.ErrorCondition = string.Format(
                                    Localizer.GetString("TokErrUnrecognizedWordInString"),
                                    t.RawValue,
                                    DataStartToken.Line,
                                    DataStartToken.Column);
                                parser.StoreBadToken(t);
                                break;
                        }
                        break;

                    default:
                        // Any token that is not a word, such as a stray number outside a DATA
                        // block, is flagged the same way and reading continues.
                        t.IsUnexpected = true;
                        t.ErrorCondition = string.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInString"),
                            t.Kind,
                            t.RawValue,
                            DataStartToken.Line,
                            DataStartToken.Column);
                        parser.StoreBadToken(t);
                        break;
                }
            }
            // Stop releases the scope opened by Start before the result is decided.
            tokenizer.Stop();
            // Success comes from CanBuild rather than from the parse errors, so an element with
            // flagged tokens still returns true if its records meet the target's rules.
            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Expecting only a data block of "x y z keyword" records.
        /// </summary>
        /// <param name="reader">format reader</param>
        /// <param name="dataToken">token with data keyword</param>
        /// <returns>Returns false when the block is missing or ends unexpectedly.</returns>
        private bool ReadData(FormatReader reader, FormatToken dataToken)
        {
            // Records from an earlier DATA block are discarded, so only the last DATA block in an
            // element survives.
            if (_records.Count != 0)
            {
                _records.Clear();
            }
            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;
            // Peek leaves the token in place, so when no opening bracket follows nothing is
            // consumed and Read reports the failure on the DATA token.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }
            // Make the data token into a data block start, since it is redundant
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;
            // This consumes the opening bracket that Peek just saw.
            var token = tokenizer.Next();
            // The retyped DATA token and the opening bracket are stored in that order, ahead of
            // the values.
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(token);
            }
            // x, y and z hold the numbers of the record being built; hasCoordinate counts how many
            // of them have been seen since the last record, from 0 to 3.
            double x = 0, y = 0, z = 0;
            int hasCoordinate = 0;
            while (true)
            {
                token = tokenizer.Next();
                switch (token.Kind)
                {
                    // Running out of tokens before the block closes is an error, recorded on both
                    // the token and the element; records added so far stay in the list.
                    case FormatTokenKind.EOF:
                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(token);
                        return false;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        return true;

                    // A nested bracketed block is skipped whole, so nothing inside it counts
                    // toward the current triple.
                    case FormatTokenKind.DataBlockStart:
                        // disregard bracketed data
                        tokenizer.NextDataBlockEnd();
                        break;

                    case FormatTokenKind.Number:
                        // A number that fails to convert ends the block with false, keeping the
                        // records already added.
                        if (!token.ConvertToNumericalValue())
                        {
                            ErrorCondition = string.Format(
                                Localizer.GetString("TokErrCorruptNumericalValueInStringData"),
                                token.RawValue,
                                DataStartToken.Line,
                                DataStartToken.Column);
                            parser.HandleUnexpectedToken(token, ErrorCondition);
                            return false;
                        }
                        // Numbers fill x, then y, then z; once three are held, further numbers
                        // match no case and are dropped until a keyword closes the record. For
                        // example, 10 20 30 40 PT gives the record (10, 20, 30) with keyword PT.
                        switch (hasCoordinate)
                        {
                            case 0:
                                x = token.NumericalValue;
                                hasCoordinate++;
                                break;

                            case 1:
                                y = token.NumericalValue;
                                hasCoordinate++;
                                break;

                            case 2:
                                z = token.NumericalValue;
                                hasCoordinate++;
                                break;
                        }
                        // Value tokens are retyped only when the parser is storing tokens.
                        if (parser.IsStoringTokens)
                        {
                            token.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token);
                        }
                        break;

                    case FormatTokenKind.Word:
                    case FormatTokenKind.QuotedString:
                        // A word or quoted string completes a record only after all three numbers,
                        // so 1 2 3 A 4 5 6 B gives two records: A at (1, 2, 3) and B at (4, 5, 6).
                        if (hasCoordinate == 3)
                        {
                            // store this guy
                            _records.Add(new Record(token.RawValue, new Vec3D(x, y, z)));
                            if (parser.IsStoringTokens)
                            {
                                token.SpecificKind = FormatTokenKind.Value;
                                parser.Tokens.Add(token);
                            }
                            // Resetting the count starts the next triple; the old x, y and z
                            // values are always overwritten before another record can be built.
                            hasCoordinate = 0;
                            break;
                        }
                        // A keyword that arrives too early is reported, the partial triple is
                        // thrown away and reading goes on, so 1 2 A 4 5 6 B keeps only B at (4, 5,
                        // 6).
                        ErrorCondition = string.Format(
                               Localizer.GetString("TokErrCorruptStringData"),
                               token.Kind,
                               token.RawValue,
                               DataStartToken.Line,
                               DataStartToken.Column);
                        parser.HandleUnexpectedToken(token, ErrorCondition);
                        x = 0;
                        y = 0;
                        z = 0;
                        hasCoordinate = 0;
                        break;

                    default:
                        // Any other token kind ends the block with false.
                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = string.Format(
                            Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                            token.Kind,
                            token.RawValue,
                            DataStartToken.Line,
                            DataStartToken.Column);
                        parser.StoreBadToken(token);
                        return false;
                }
            }
        }

        /// <summary>Gets the coordinate at the given index.</summary>
        public override Vec3D GetCoordinate(int index)
        {
            // The index must lie between 0 and RecordCount minus 1; other values throw from the
            // list indexer.
            return _records[index].Coordinate;
        }

        /// <summary>Gets the absolute value coordinate at the given index.</summary>
        public override Vec3D GetAbsCoordinate(int index)
        {
            // X and Y are made non-negative while Z is returned as stored, including the NullValue
            // marker; for example (-3, 4, -2) gives (3, 4, -2).
            return new Vec3D(
                System.Math.Abs(_records[index].Coordinate.X),
                System.Math.Abs(_records[index].Coordinate.Y),
                _records[index].Coordinate.Z);
        }

        /// <summary>Gets the absolue value coordinate at the given index.</summary>
        public override Vec3D GetAbsCoordinate(int index, double defaultZ)
        {
            // Same as the overload above, except that a Z equal to NullValue is replaced by
            // defaultZ.
            var z = _records[index].Coordinate.Z;
            // The comparison is exact, so only the marker value itself is swapped, not values
            // close to it.
            if (z == NullValue)
            {
               z = defaultZ;
            }
            return new Vec3D(
                System.Math.Abs(_records[index].Coordinate.X),
                System.Math.Abs(_records[index].Coordinate.Y),
                z);
        }

        /// <summary>
        /// Copy the coordinates into an array.
        /// </summary>
        /// <returns>returns the array of doubles in the order </returns>
        public override double[] GetCoordinateArray()
        {
            // For a closed string the last record repeats the first in plan and is left out; four
            // records whose last matches the first in X and Y give nine doubles, three points.
            var max = _records.Count;
            if (IsClosed)
            {
                max--; // we don't want to duplicate the last coordinate
            }
            // The layout is x, y, z per point, so point i starts at index 3 * i; an empty list
            // gives an empty array.
            var result = new double[max * 3];
            int index1 = 0, index2 = 0;
            for (; index1 < max; index1++)
            {
                result[index2] = _records[index1].Coordinate.X;
                result[index2 + 1] = _records[index1].Coordinate.Y;
                result[index2 + 2] = _records[index1].Coordinate.Z;
                index2 += 3;
            }
            return result;
        }

        /// <summary>
        /// Copy the coordinates into an array.
        /// </summary>
        /// <returns>returns the array of doubles in the order </returns>
        public override double[] GetCoordinateArray(double defaultZ)
        {
            // Same count and layout as the overload above, with NullValue heights replaced by
            // defaultZ.
            var max = _records.Count;
            if (IsClosed)
            {
                max--; // we don't want to duplicate the last coordinate
            }
            var result = new double[max * 3];
            int index1 = 0, index2 = 0;
            double z;
            for (; index1 < max; index1++)
            {
                z = _records[index1].Coordinate.Z;
                if (z == NullValue)
                {
                    z = defaultZ;
                }
                result[index2] = _records[index1].Coordinate.X;
                result[index2 + 1] = _records[index1].Coordinate.Y;
                result[index2 + 2] = z;
                index2 += 3;
            }
            return result;
        }

        /// <summary>
        /// Copy the absolute coordinates into an array.
        /// </summary>
        /// <returns>returns the array of doubles in the order </returns>
        public override double[] GetAbsCoordinateArray()
        {
            // Absolute X and Y with Z as stored, per point, again dropping the closing duplicate.
            var max = _records.Count;
            if (IsClosed)
            {
                max--; // we don't want to duplicate the last coordinate
            }
            var result = new double[max * 3];
            int index1 = 0, index2 = 0;
            for (; index1 < max; index1++)
            {
                result[index2] = System.Math.Abs(_records[index1].Coordinate.X);
                result[index2 + 1] = System.Math.Abs(_records[index1].Coordinate.Y);
                result[index2 + 2] = _records[index1].Coordinate.Z;
                index2 += 3;
            }
            return result;
        }

        /// <summary>
        /// Copy the absolute coordinates into an array.
        /// </summary>
        /// <returns>returns the array of doubles in the order </returns>
        public override double[] GetAbsCoordinateArray(double defaultZ)
        {
            // Combines both rules: absolute X and Y, and defaultZ in place of NullValue heights.
            var max = _records.Count;
            if (IsClosed)
            {
                max--; // we don't want to duplicate the last coordinate
            }
            var result = new double[max * 3];
            int index1 = 0, index2 = 0;
            double z;
            for (; index1 < max; index1++)
            {
                z = _records[index1].Coordinate.Z;
                if (z == NullValue)
                {
                    z = defaultZ;
                }
                result[index2] = System.Math.Abs(_records[index1].Coordinate.X);
                result[index2 + 1] = System.Math.Abs(_records[index1].Coordinate.Y);
                result[index2 + 2] = z;
                index2 += 3;
            }
            return result;
        }

        /// <summary>
        /// Copy the absolute coordinates at the given index into an array.
        /// </summary>
        /// <returns>returns the array of doubles in the order </returns>
        public override double[] GetAbsCoordinateAsArray(int index, double defaultZ)
        {
            // Single-point form of the array above; the index is not adjusted for closed strings,
            // so the last index still returns the repeated point.
            var result = new double[3];
            var z = _records[index].Coordinate.Z;
            if (z == NullValue)
            {
                z = defaultZ;
            }
            result[0] = System.Math.Abs(_records[index].Coordinate.X);
            result[1] = System.Math.Abs(_records[index].Coordinate.Y);
            result[2] = z;
            return result;
        }

        /// <summary>
        /// Check whether the string can be built for the given target.
        /// </summary>
        public override bool CanBuild(BuildTargetType target)
        {
            // An empty list fails for every target and sets ErrorCondition.
            if (_records.Count == 0)
            {
                ErrorCondition = Localizer.GetString("ElmErrStringHasNoRecords");
                return false;
            }
            if (target == BuildTargetType.AutodeskCivil3D)
            {
                // For this target, point breaklines pass with any non-zero count; other breakline
                // types need at least two records that are not a closed pair sharing the same X
                // and Y.
                if (Breakline != BreaklineType.Point)
                {
                    if (_records.Count < 2)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                        return false;
                    }
                    if (IsClosed && _records.Count == 2)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringClosedTwoPoints");
                        return false;
                    }
                }
                return true;
            }
            if (target == BuildTargetType.Dynamite)
            {
                // This target applies the two-record and closed-pair checks whatever the breakline
                // type.
                if (_records.Count < 2)
                {
                    ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                    return false;
                }
                if (IsClosed && _records.Count == 2)
                {
                    ErrorCondition = Localizer.GetString("ElmErrStringClosedTwoPoints");
                    return false;
                }
                return true;
            }
            // Any other target is rejected without setting ErrorCondition.
            return false;
        }

        /// <summary>Get the string as a string.</summary>
        public override string AsString()
        {
            // Appends the base text, then each attribute on its own line with its read flag beside
            // it, then one line per record as index, X, Y, Z and quoted keyword, for example 0: 1,
            // 2, 3, 'A'; numbers follow the current culture's formatting.
            StringBuilder sb = new StringBuilder();
            sb.Append(base.AsString());
            sb.AppendFormat("Angle : {0} (read:{1})\n", Angle, ReadAngle);
            sb.AppendFormat("Offset : {0} (read:{1})\n", Offset, ReadOffset);
            sb.AppendFormat("Raise : {0} (read:{1})\n", Raise, ReadRaise);
            sb.AppendFormat("Slant : {0} (read:{1})\n", Slant, ReadSlant);
            sb.AppendFormat("XFactor : {0} (read:{1})\n", XFactor, ReadXFactor);
            sb.AppendFormat("UnitType : {0}\n", UnitType);
            sb.AppendFormat("WorldSize : {0}\n", WorldSize);
            sb.AppendFormat("PaperSize : {0}\n", PaperSize);
            sb.AppendFormat("ScreenSize : {0}\n", ScreenSize);
            sb.AppendFormat("Style : {0}\n", TextStyle);
            sb.AppendFormat("TextColorName : {0}\n", TextColorName);
            sb.AppendFormat("Justification : {0}\n", Justification);
            sb.Append("\nRecords:\n");
            for (var i = 0; i < _records.Count; i++)
            {
                var record = _records[i];
                sb.AppendFormat("{0}: {1}, {2}, {3}, '{4}'\n",
                    i, record.Coordinate.X, record.Coordinate.Y,
                    record.Coordinate.Z, record.Keyword);
            }
            return sb.ToString();
        }

        #endregion Methods

        #region Nested Types

        /// <summary>Inner struct for points</summary>
        public struct Record
        {
            /// <summary>The keyword of the point.</summary>
            public string Keyword;

            /// <summary>The coordinate of the point.</summary>
            public Vec3D Coordinate;

            /// <summary>
            /// Initializes a new instance of the <see cref="Record"/> struct.
            /// </summary>
            /// <param name="keyword">keyword.</param>
            /// <param name="coordinate">coordinate.</param>
            public Record(string keyword, Vec3D coordinate)
            {
                // Record is a struct, so reading an item from Records returns a copy, and changing
                // that copy's fields does not change the stored record.
                Keyword = keyword;
                Coordinate = coordinate;
            }
        }

        #endregion Nested Types
    }
}
