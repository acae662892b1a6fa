/*
 * Parses one alignment string element from the survey text format into lists of horizontal
 * intersection points (HIPs) and vertical intersection points (VIPs), then reports the data and
 * its buildability. Read scopes the shared tokenizer to this element's start and end tokens and
 * dispatches each keyword. Header keywords go to the base class, scalar settings go to properties,
 * and HIPDATA and VIPDATA blocks go to ReadHipData and ReadVipData, which fill the record lists
 * row by row. When the parser stores tokens, each consumed token is reclassified and appended in
 * reading order. Coordinate output, the boundary and the text dump all read the HIP and VIP lists
 * after Read has filled them.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// Alignment string element whose geometry lives only in the HIP and VIP lists; all coordinate
    /// output is plan-only, built from the HIP list.
    /// </summary>
    public class StringAlignment : StringElement
    {
        /// <summary>
        /// Record of alignment HIP (Horizontal Intersection Points).
        /// </summary>
        public struct HipRecord
        {
            /// <summary>
            /// Plan position of the HIP, with X taken from the first number of a row and Y from the
            /// second.
            /// </summary>
            public Vec2D Coordinate;

            /// <summary>
            /// Third number of a HIP row.
            /// </summary>
            public double Radius;

            /// <summary>
            /// Value that followed a SPIL1 keyword; meaningful only when UseLeftSpiralLength is
            /// true.
            /// </summary>
            public double LeftSpiralLength;

            /// <summary>
            /// Value that followed a SPIL2 keyword; meaningful only when UseRightSpiralLength is
            /// true.
            /// </summary>
            public double RightSpiralLength;

            /// <summary>
            /// True only when SPIL1 appeared in the row, so an explicit zero length stays
            /// distinguishable from an absent one.
            /// </summary>
            public bool UseLeftSpiralLength;

            /// <summary>
            /// True only when SPIL2 appeared in the row.
            /// </summary>
            public bool UseRightSpiralLength;

            /// <summary>
            /// Builds a HIP with no spirals: both lengths are zero and both flags are false.
            /// </summary>
            public HipRecord(Vec2D coordinate, double radius)
            {
                Coordinate = coordinate;
                Radius = radius;
                LeftSpiralLength = 0.0;
                RightSpiralLength = 0.0;
                UseLeftSpiralLength = false;
                UseRightSpiralLength = false;
            }

            /// <summary>
            /// Builds a HIP with explicit spiral lengths and flags; ReadHipData always uses this
            /// form and passes flags that match which keywords were seen.
            /// </summary>
            public HipRecord(Vec2D coordinate, double radius, 
                double leftLength, bool useLeftLength, double rightLength, bool useRightLength)
            {
                Coordinate = coordinate;
                Radius = radius;
                LeftSpiralLength = leftLength;
                RightSpiralLength = rightLength;
                UseLeftSpiralLength = useLeftLength;
                UseRightSpiralLength = useRightLength;
            }
        }

        /// <summary>
        /// Record of alignment VIP (Vertical Intersection Points).
        /// </summary>
        public struct VipRecord
        {
            /// <summary>
            /// Cumulative distance from start of alignment.
            /// </summary>
            public double Chainage;

            /// <summary>
            /// VIP parabolic length.
            /// </summary>
            public double ParabolicLength;

            /// <summary>
            /// VIP circular radius.
            /// </summary>
            public double Radius;

            /// <summary>
            /// The type of VIP.
            /// </summary>
            public AlignmentVipType VipType;

            /// <summary>
            /// Corresponding elevation at the specific horizontal distance.
            /// </summary>
            public double Z;

            /// <summary>
            /// Builds a parabolic VIP; Radius is zeroed because only ParabolicLength applies to
            /// this type.
            /// </summary>
            public VipRecord(double chainage, double z, double parabolicLength)
            {
                Chainage = chainage;
                Z = z;
                ParabolicLength = parabolicLength;
                Radius = 0.0;
                VipType = AlignmentVipType.Parabola;
            }

            /// <summary>
            /// Builds a VIP whose third value is a radius; ParabolicLength is zeroed, and
            /// ReadVipData calls this only with AlignmentVipType.Circle.
            /// </summary>
            public VipRecord(double chainage, double z, double radius, AlignmentVipType vipType)
            {
                Chainage = chainage;
                Z = z;
                ParabolicLength = 0.0;
                Radius = radius;
                VipType = vipType;
            }
        }

        /// <summary>
        /// Both lists are created in Initialize, emptied by Cleanup and set to null by Dispose, so
        /// members that touch them must not be used after disposal.
        /// </summary>
        private List<HipRecord> _hipData;
        private List<VipRecord> _vipData;

        /// <summary>
        /// Gets the alignment HIP data.
        /// </summary>
        public IList<HipRecord> HipData
        {
            // Returns the live list rather than a copy, so callers that edit it change this
            // element's data directly.
            get
            {
                return _hipData;
            }
        }

        /// <summary>
        /// Gets the alignment VIP data.
        /// </summary>
        public IList<VipRecord> VipData
        {
            get
            {
                return _vipData;
            }
        }

        /// <summary>
        /// Each Read flag is set only when the matching keyword was parsed successfully, letting
        /// callers tell a parsed zero apart from a default.
        /// </summary>
        public bool ReadSpiralTypeName { get; set; }

        public string SpiralTypeName { get; set; }

        public SpiralType SpiralType { get; set; }

        public bool ReadDrawMode { get; set; }

        /// <summary>
        /// Holds the truncated integer part of the parsed number, so 2.7 is stored as 2.
        /// </summary>
        public int DrawMode { get; set; }

        public bool ReadInterval { get; set; }

        public double Interval { get; set; }

        public override StringElementType ElementType
        {
            get
            {
                return StringElementType.Alignment;
            }
        }

        /// <summary>
        /// Alignments always report themselves as supported; whether they can actually be built is
        /// decided separately by CanBuild.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns null when no HIPs exist; otherwise each HIP plan coordinate is passed to Apply
        /// on a fresh boundary.
        /// </summary>
        public override Ignytion.Math.Geometry2D.Boundary Boundary2D
        {
            get
            {
                if (_hipData.Count == 0)
                {
                    return null;
                }

                var boundary = new Ignytion.Math.Geometry2D.Boundary();
                foreach (var hip in _hipData)
                {
                    boundary.Apply(hip.Coordinate);
                }
                return boundary;
            }
        }

        /// <summary>
        /// Default constructor for an alignment string element.
        /// </summary>
        /// <remarks>
        /// The ElementType is fixed to StringElementType.Alignment.
        /// </remarks>
        public StringAlignment()
            : base()
        {
            // Initialize must run before anything touches the lists or the spiral type.
            Initialize();
        }

        public StringAlignment(string name, FormatToken start, FormatToken end, double nullValue, BreaklineType breaklineType, string colorName, string styleName)
            : base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            // Same setup as the default constructor, after the base class stores the name, token
            // range and style values.
            Initialize();
        }

        private void Initialize()
        {
            // Unknown stays in place until a SPIRAL_TYPE keyword supplies a recognised type.
            SpiralType = SpiralType.Unknown;
            _hipData = new List<HipRecord>();
            _vipData = new List<VipRecord>();
        }

        protected override void Dispose(bool disposing)
        {
            // The Disposed guard makes repeated calls no-ops, and the lists are released only on
            // the explicit disposing path.
            if (!Disposed)
            {
                if (disposing)
                {
                    _hipData.Clear();
                    _hipData = null;
                    _vipData.Clear();
                    _vipData = null;
                }
                base.Dispose(disposing);
                Disposed = true;
            }
        }

        /// <summary>
        /// Empties both lists but keeps them allocated, unlike Dispose, so the element stays usable
        /// afterwards.
        /// </summary>
        public override void Cleanup()
        {
            _hipData.Clear();
            _vipData.Clear();
            base.Cleanup();
        }

        /// <summary>
        /// Reads keywords until the scoped tokenizer reports EOF, then returns CanBuild, so a true
        /// result means the data was read and also meets the build target's rules.
        /// </summary>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;
            // Limits tokenizing to this element's own data range, so the EOF seen below marks the
            // end of the element, not of the whole file.
            tokenizer.Start(DataStartToken, DataEndToken);

            FormatToken token;
            FormatToken keyValPairToken;
            while (true)
            {
                token = tokenizer.NextWithinDepth();
                switch (token.Kind)
                {
                    case FormatTokenKind.EOF:
                        // The EOF token is kept in the stored stream so that the stream records
                        // where the element's data ended.
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        goto BREAK_1;

                    case FormatTokenKind.Word:
                        var wordUpper = token.RawValue.ToUpperInvariant();
                        switch (wordUpper)
                        {
                            // Header keywords common to all string elements are delegated to the
                            // base class reader.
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
                                ReadBaseToken(token, parser, wordUpper);
                                break;

                            case "INTERVAL":
                                // Interval and its flag change only when the hand-off returns a
                                // token; otherwise the previous value remains and ReadInterval
                                // stays false.
                                keyValPairToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairInterval);
                                if (keyValPairToken != null)
                                {
                                    Interval = keyValPairToken.NumericalValue;
                                    ReadInterval = true;
                                }
                                break;

                            case "DRAW_MODE":
                                keyValPairToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairDrawMode);
                                if (keyValPairToken != null)
                                {
                                    // The cast truncates toward zero.
                                    DrawMode = (int)keyValPairToken.NumericalValue;
                                    ReadDrawMode = true;
                                }
                                break;

                            case "SPIRAL_TYPE":
                                // ReadSpiralTypeName is set only for a recognised type, while
                                // SpiralTypeName takes the token's raw text in every case.
                                SpiralType = parser.HandOffKeyValPairKeywordSpiralType(token);
                                if (SpiralType != SpiralType.Unknown)
                                {
                                    ReadSpiralTypeName = true;
                                }
                                SpiralTypeName = token.RawValue;
                                break;

                            case "HIPDATA":
                                // A failed block read flags the HIPDATA token and stops reading
                                // the rest of this element; the method still returns CanBuild.
                                if (!ReadHipData(reader, token))
                                {
                                    token.IsUnexpected = true;
                                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto BREAK_1;
                                }
                                break;

                            case "VIPDATA":
                                // Same failure handling as HIPDATA, applied to the VIPDATA block.
                                if (!ReadVipData(reader, token))
                                {
                                    token.IsUnexpected = true;
                                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto BREAK_1;
                                }
                                break;

                            default:
                                // An unrecognised word is recorded as a bad token, and reading
                                // continues with the next token.
                                token.IsUnexpected = true;
                                token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(token);
                                break;
                        }
                        break;

                    default:
                        // Any non-word token at this level is recorded as bad, and reading
                        // continues.
                        token.IsUnexpected = true;
                        token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        break;
                }
            }
            BREAK_1: ;
            // Ends the scope opened by Start above; the two calls must stay paired.
            tokenizer.Stop();
            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Reads a braced block of HIP rows of three numbers, easting, northing and radius, each
        /// optionally followed by SPIL1 and SPIL2 lengths; for example "100 200 50 spil1 20" yields
        /// a HIP at (100, 200) with radius 50, a left length of 20 and no right length. Returns
        /// false when no block start follows the keyword or when the block ends badly.
        /// </summary>
        private bool ReadHipData(FormatReader reader, FormatToken dataToken)
        {
            // Clearing first means a repeated HIPDATA block replaces the earlier rows instead of
            // appending to them.
            if (_hipData.Count != 0)
                _hipData.Clear();

            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;
            var tokenType = tokenizer.Peek().Kind;
            // The block start is only peeked here, so a missing brace leaves the stream untouched
            // for the caller.
            if (tokenType != FormatTokenKind.DataBlockStart)
            {
                return false;
            }
            // The keyword token is reclassified as a block keyword, and its raw text is cleared
            // before it is stored.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordHipDataBlock;
            var dataStartToken = tokenizer.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(dataStartToken);
            }

            FormatToken spil1Token = null;
            FormatToken spil1Val = null;

            FormatToken spil2Token = null;
            FormatToken spil2Val = null;

            // Set on every fatal exit path; the method returns its negation.
            bool killswitch = false;
            double easting = 0.0;
            double northing = 0.0;
            // Position within the current row: 0 expects easting, 1 northing and 2 radius, and it
            // returns to 0 after each complete row.
            int column = 0;
            while (true)
            {
                var token = tokenizer.Next();
                switch (token.Kind)
                {
                    case FormatTokenKind.EOF:
                        killswitch = true;
                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(token);
                        goto BREAK_1;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        goto BREAK_1;

                    case FormatTokenKind.DataBlockStart:
                        // A nested block inside HIP data is skipped up to its matching end rather
                        // than parsed.
                        tokenizer.NextDataBlockEnd();
                        break;

                    case FormatTokenKind.Number:
                        // A number token whose text will not convert stops the block read at once.
                        if (!token.ConvertToNumericalValue())
                        {
                            killswitch = true;
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(token);
                            goto BREAK_1;
                        }

                        switch (column)
                        {
                            case 0:
                                easting = token.NumericalValue;
                                ++column;
                                break;

                            case 1:
                                northing = token.NumericalValue;
                                ++column;
                                break;

                            case 2:
                                var value = token.NumericalValue;
                                FormatToken nextToken;
                                // Spiral keywords are only peeked, so a word that is neither SPIL1
                                // nor SPIL2 stays in the stream and the main loop then rejects it
                                // as an unexpected token.
                                bool readingSpirals = true;
                                do
                                {
                                    nextToken = tokenizer.Peek();
                                    if (nextToken.Kind != FormatTokenKind.Word)
                                    {
                                        break;
                                    }
                                    switch (nextToken.RawValue.ToUpperInvariant())
                                    {
                                        case "SPIL1":
                                            // Consumes the keyword and the token after it, which
                                            // must be a convertible number or the whole block
                                            // fails.
                                            spil1Token = tokenizer.Next();
                                            spil1Val = tokenizer.Next();
                                            if (spil1Val.Kind != FormatTokenKind.Number)
                                            {
                                                killswitch = true;
                                                ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringDataSpil1"), spil1Val.RawValue, DataStartToken.Line, DataStartToken.Column);
                                                parser.HandleUnexpectedToken(spil1Val);
                                                goto BREAK_1;
                                            }
                                            if (!spil1Val.ConvertToNumericalValue())
                                            {
                                                killswitch = true;
                                                ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringDataSpil1"), spil1Val.RawValue, DataStartToken.Line, DataStartToken.Column);
                                                parser.HandleUnexpectedToken(spil1Val);
                                                goto BREAK_1;
                                            }
                                            break;

                                        case "SPIL2":
                                            // Mirrors the SPIL1 handling for the right-hand spiral
                                            // length.
                                            spil2Token = tokenizer.Next();
                                            spil2Val = tokenizer.Next();
                                            if (spil2Val.Kind != FormatTokenKind.Number)
                                            {
                                                killswitch = true;
                                                ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringDataSpil2"), spil2Val.RawValue, DataStartToken.Line, DataStartToken.Column);
                                                parser.HandleUnexpectedToken(spil2Val);
                                                goto BREAK_1;
                                            }
                                            if (!spil2Val.ConvertToNumericalValue())
                                            {
                                                killswitch = true;
                                                ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringDataSpil2"), spil2Val.RawValue, DataStartToken.Line, DataStartToken.Column);
                                                parser.HandleUnexpectedToken(spil2Val);
                                                goto BREAK_1;
                                            }
                                            break;

                                        default:
                                            readingSpirals = false;
                                            break;
                                    }
                                } while (readingSpirals && (spil1Token == null || spil2Token == null));

                                double leftLength = 0.0;
                                double rightLength = 0.0;
                                bool useLeft = false;
                                bool useRight = false;

                                // Spiral use is derived purely from whether the keyword token was
                                // captured for this row.
                                if (spil1Token != null)
                                {
                                    useLeft = true;
                                    leftLength = spil1Val.NumericalValue;
                                    spil1Val.SpecificKind = FormatTokenKind.KeyValPairValue;
                                    spil1Token.SpecificKind = FormatTokenKind.KeyValPairSpil1;
                                    // Raw text is cleared once the token has been classified as a
                                    // SPIL1 key.
                                    spil1Token.RawValue = string.Empty;
                                }
                                if (spil2Token != null)
                                {
                                    useRight = true;
                                    rightLength = spil2Val.NumericalValue;
                                    spil2Val.SpecificKind = FormatTokenKind.KeyValPairValue;
                                    spil2Token.SpecificKind = FormatTokenKind.KeyValPairSpil2;
                                    spil2Token.RawValue = string.Empty;
                                }
                                // A row is stored only when its third number arrives, so a block
                                // that ends after one or two numbers of a row adds nothing for
                                // that partial row.
                                _hipData.Add(new HipRecord(new Vec2D(easting, northing), value, leftLength, useLeft, rightLength, useRight));
                                column = 0;
                                break;
                        }

                        // Stored order is the number, then SPIL1 with its value, then SPIL2 with
                        // its value, which matches the source order for a complete row.
                        if (parser.IsStoringTokens)
                        {
                            token.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token);
                            if (spil1Token != null)
                            {
                                parser.Tokens.Add(spil1Token);
                                parser.Tokens.Add(spil1Val);
                            }
                            if (spil2Token != null)
                            {
                                parser.Tokens.Add(spil2Token);
                                parser.Tokens.Add(spil2Val);
                            }
                        }
                        // Spiral tokens are reset after every number, so only the radius number of
                        // a row is ever followed by spiral tokens in the stored stream.
                        spil1Token = null;
                        spil1Val = null;
                        spil2Token = null;
                        spil2Val = null;
                        break;

                    default:
                        // Any other token kind, such as a stray word, aborts the block and marks
                        // the read as failed.
                        killswitch = true;
                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        goto BREAK_1;
                }
            }
        BREAK_1:
            return !killswitch;
        }

        /// <summary>
        /// Reads a braced block of VIP rows of three numbers, chainage, elevation and a curve
        /// value, optionally followed by PARABOLA or CIRCLE; for example "500 12.5 80 circle"
        /// yields a circular VIP with radius 80, while "500 12.5 80" or "500 12.5 80 parabola"
        /// yields a parabolic VIP with length 80.
        /// </summary>
        private bool ReadVipData(FormatReader reader, FormatToken dataToken)
        {
            // A repeated VIPDATA block replaces the earlier rows.
            if (_vipData.Count != 0)
                _vipData.Clear();

            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;
            var tokenType = tokenizer.Peek().Kind;
            if (tokenType != FormatTokenKind.DataBlockStart)
            {
                return false;
            }
            // The keyword token is reclassified as a VIP block keyword before storage.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordVipDataBlock;
            var dataStartToken = tokenizer.Next();
            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(dataStartToken);
            }

            FormatToken vipTypeToken = null;

            bool killswitch = false;
            double chainage = 0.0;
            double z = 0.0;
            double value = 0.0;
            int column = 0;
            while (true)
            {
                var token = tokenizer.Next();
                switch (token.Kind)
                {
                    case FormatTokenKind.EOF:
                        killswitch = true;
                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(token);
                        goto BREAK_1;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        goto BREAK_1;

                    case FormatTokenKind.DataBlockStart:
                        // Nested blocks are skipped in the same way as in HIP data.
                        tokenizer.NextDataBlockEnd();
                        break;

                    case FormatTokenKind.Number:
                        // Reset for every number, so a type word is stored only after the third
                        // number of the row that it qualifies.
                        vipTypeToken = null;

                        if (!token.ConvertToNumericalValue())
                        {
                            killswitch = true;
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(token);
                            goto BREAK_1;
                        }

                        // Column tracks the position in the row exactly as in ReadHipData, and it
                        // resets to 0 once a record is added.
                        switch (column)
                        {
                            case 0:
                                chainage = token.NumericalValue;
                                ++column;
                                break;

                            case 1:
                                z = token.NumericalValue;
                                ++column;
                                break;

                            case 2:
                                value = token.NumericalValue;
                                var nextToken = tokenizer.Peek();
                                if (nextToken.Kind == FormatTokenKind.Word)
                                {
                                    // The text is uppercased and also compared without case, so
                                    // any casing of PARABOLA matches.
                                    if (string.Compare(nextToken.RawValue.ToUpperInvariant(), "PARABOLA", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                    {
                                        vipTypeToken = tokenizer.Next();
                                        vipTypeToken.SpecificKind = FormatTokenKind.KeyValPairVipTypeParabola;
                                        vipTypeToken.RawValue = string.Empty;
                                        // The parabola word is consumed and the third value
                                        // becomes the parabolic length.
                                        _vipData.Add(new VipRecord(chainage, z, value));
                                        column = 0;
                                    }
                                    else if (string.Compare(nextToken.RawValue.ToUpperInvariant(), "CIRCLE", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                    {
                                        vipTypeToken = tokenizer.Next();
                                        vipTypeToken.SpecificKind = FormatTokenKind.KeyValPairVipTypeCircle;
                                        vipTypeToken.RawValue = string.Empty;
                                        // The circle word is consumed and the third value becomes
                                        // the radius.
                                        _vipData.Add(new VipRecord(chainage, z, value, AlignmentVipType.Circle));
                                        column = 0;
                                    }
                                }
                                else
                                {
                                    // With no type word following, the row defaults to a parabolic
                                    // VIP.
                                    _vipData.Add(new VipRecord(chainage, z, value));
                                    column = 0;
                                }
                                break;
                        }

                        // Stored order is the number and then, when present, its type word.
                        if (parser.IsStoringTokens)
                        {
                            token.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token);
                            if (vipTypeToken != null)
                            {
                                parser.Tokens.Add(vipTypeToken);
                            }
                        }
                        break;

                    default:
                        // Any other token kind aborts the block and marks the read as failed.
                        killswitch = true;
                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        goto BREAK_1;
                }
            }
        BREAK_1:
            return !killswitch;
        }

        /// <summary>
        /// Returns the HIP plan position with Z fixed at 0; an out-of-range index throws from the
        /// List indexer.
        /// </summary>
        public override Vec3D GetCoordinate(int index)
        {
            return new Vec3D(_hipData[index].Coordinate.X, _hipData[index].Coordinate.Y, 0.0);
        }

        /// <summary>
        /// Flattens the HIPs into X, Y, Z triples, so 2 HIPs give 6 entries with every third entry
        /// equal to 0.
        /// </summary>
        public override double[] GetCoordinateArray()
        {
            var result = new double[_hipData.Count * 3];
            int i = 0, j = 0;
            for (; i < _hipData.Count; i++)
            {
                result[j] = _hipData[i].Coordinate.X;
                result[j + 1] = _hipData[i].Coordinate.Y;
                result[j + 2] = 0.0;
                j += 3;
            }
            return result;
        }

        public override double[] GetCoordinateArray(double defaultZ)
        {
            // Uses the same flat X, Y, Z triple layout as the overload above.
            var result = new double[_hipData.Count * 3];
            int i = 0, j = 0;
            for (; i < _hipData.Count; i++)
            {
                result[j] = _hipData[i].Coordinate.X;
                result[j + 1] = _hipData[i].Coordinate.Y;
                result[j + 2] = 0.0;
                j += 3;
            }
            return result;
        }

        /// <summary>
        /// Only the first target case can succeed, and it needs at least two HIPs, setting
        /// ErrorCondition otherwise; every other target returns false without setting an error.
        /// </summary>
        public override bool CanBuild(BuildTargetType target)
        {
            switch (target)
            {
                case BuildTargetType.AutodeskCivil3D:
                    if (_hipData.Count < 2)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                        return false;
                    }
                    return true;
                case BuildTargetType.Dynamite:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Appends the base text, then the spiral, draw mode and interval settings with their read
        /// flags, then one numbered line per HIP and per VIP.
        /// </summary>
        public override string AsString()
        {
            var sb = new StringBuilder();
            sb.Append(base.AsString());
            sb.AppendFormat("SpiralTypeName : {0} (read:{1})\n", SpiralTypeName, ReadSpiralTypeName);
            sb.AppendFormat("SpiralType : {0}\n", SpiralType);
            sb.AppendFormat("DrawMode : {0} (read:{1})\n", DrawMode, ReadDrawMode);
            sb.AppendFormat("Interval : {0} (read:{1})\n", Interval, ReadInterval);
            sb.Append("\nHIP:\n");
            for (int i = 0; i < _hipData.Count; i++)
            {
                var hip = _hipData[i];
                // Spiral lengths are printed only when their flags are set, so a HIP with no
                // spirals shows just the index, X, Y and radius.
                if (hip.UseLeftSpiralLength && hip.UseRightSpiralLength)
                {
                    sb.AppendFormat("{0}: {1}, {2}, {3}, spil1:{4}, spil2:{5}\n", i, hip.Coordinate.X, hip.Coordinate.Y, hip.Radius, hip.LeftSpiralLength, hip.RightSpiralLength);
                }
                else if (hip.UseLeftSpiralLength)
                {
                    sb.AppendFormat("{0}: {1}, {2}, {3}, spil1:{4}\n", i, hip.Coordinate.X, hip.Coordinate.Y, hip.Radius, hip.LeftSpiralLength);
                }
                else if (hip.UseRightSpiralLength)
                {
                    sb.AppendFormat("{0}: {1}, {2}, {3}, spil2:{4}\n", i, hip.Coordinate.X, hip.Coordinate.Y, hip.Radius, hip.RightSpiralLength);
                }
                else
                {
                    sb.AppendFormat("{0}: {1}, {2}, {3}\n", i, hip.Coordinate.X, hip.Coordinate.Y, hip.Radius);
                }
            }
            sb.Append("\nVIP:\n");
            for (int i = 0; i < _vipData.Count; i++)
            {
                var vip = _vipData[i];
                // Circular VIPs print their radius, and all other types print their parabolic
                // length in the same column.
                if (vip.VipType == AlignmentVipType.Circle)
                {
                    sb.AppendFormat("{0}: {1}, {2}, {3}, {4}\n", i, vip.Chainage, vip.Z, vip.Radius, vip.VipType);
                }
                else
                {
                    sb.AppendFormat("{0}: {1}, {2}, {3}, {4}\n", i, vip.Chainage, vip.Z, vip.ParabolicLength, vip.VipType);
                }
            }
            return sb.ToString();
        }
    }
}
