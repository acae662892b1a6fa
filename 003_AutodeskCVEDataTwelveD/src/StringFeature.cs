/*
 * Holds a 12D feature string, which carries a single centre point plus optional radius and
 * interval values. Read scans the element's tokens, routing shared keywords to ReadBaseToken and
 * the centre, radius and interval pairs into locals and properties, then builds Center after the
 * loop ends. Every coordinate accessor returns that one centre whatever index is passed, and
 * Boundary2D is built from it alone. CanBuild always succeeds, so Read's check of the centre
 * values is the element's own validation.
 */
using System;
using System.Text;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;

namespace Autodesk.CVE.Data.TwelveD
{
    public class StringFeature : StringElement
    {
        /// <summary>
        /// Read assigns this only when both the X and Y centre values were parsed.
        /// </summary>
        public Vec3D Center { get; set; }
        /// <summary>
        /// ReadRadius and ReadInterval tell a parsed value apart from the default 0.
        /// </summary>
        public bool ReadRadius { get; set; }
        public double Radius { get; set; }
        public bool ReadInterval { get; set; }
        public double Interval { get; set; }

        /// <summary>Associates the element class with a string element type.</summary>
        public override StringElementType ElementType { get { return StringElementType.Feature; } }
        /// <summary>Specifies whether the element is supported by this library.</summary>
        public override bool IsSupported { get { return true; } }
        /// <summary>
        /// The boundary comes from the centre point only; Radius is not applied.
        /// </summary>
        public override Boundary Boundary2D { get { Boundary boundary = new Boundary(); boundary.Apply(Center); return boundary; } }

        #region Constructor / Destructor
        public StringFeature() : base()
        {
            Initialize();
        }

        public StringFeature(String name, FormatToken start, FormatToken end, double nullValue, BreaklineType breaklineType, String colorName, String styleName)
         :base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            Initialize();
        }

        private void Initialize() { }

        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                base.Dispose(disposing);
                Disposed = true;
            }
        }
        #endregion

        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// Reads the tokens from the supplied format reader.  The started data token matches the type of the
        /// current element being read.  The end token indicates when the parsing should stop.
        /// </summary>
        /// <param name="reader">An initialized format reader.</param>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            /* Start the tokenizer */
            tokenizer.Start(DataStartToken, DataEndToken);

            double xc, yc, zc;
            xc = yc = zc = 0.0;
            // Z starts at the parser's DefaultZValue, so a missing ZCENTRE leaves that height; X
            // and Y start at 0 but count only once their flags are set.
            zc = parser.DefaultZValue;

            // These flags track whether XCENTRE and YCENTRE were parsed, since 0 is itself a valid
            // coordinate.
            bool xcCoordSet = false;
            bool ycCoordSet = false;

            FormatToken token = null;
            FormatToken lookAheadWord = null;
            String upperCaseWord;

            /* This loop continues until we hit an unrecognized word or EOF. */
            while (true)
            {
                /* We can get the next token with the expectation of a word or an end block */
                token = tokenizer.NextWithinDepth();
                /* Process according to the token */
                switch(token.Kind)
                {
                    // Unlike the face reader, both EOF and a block end stop the loop, and each is
                    // stored first when tokens are being recorded.
                    case FormatTokenKind.EOF: if (parser.IsStoringTokens) { parser.Tokens.Add(token); } goto __stop_reading_from_stream;
                    case FormatTokenKind.DataBlockEnd: if (parser.IsStoringTokens) { parser.Tokens.Add(token); } goto __stop_reading_from_stream;
                    // A nested block start is passed to NextDataBlockEnd, and reading continues.
                    case FormatTokenKind.DataBlockStart: tokenizer.NextDataBlockEnd(); break;
                    case FormatTokenKind.Word:
                        // Keywords are matched case-insensitively with invariant-culture
                        // upper-casing.
                        upperCaseWord = token.RawValue.ToUpperInvariant();
                        switch (upperCaseWord)
                        {
                            /* Base class Tokens */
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
                            // Each handled word uses continue, which restarts the while loop
                            // directly.
                            case "ATTRIBUTES": ReadBaseToken(token, parser, upperCaseWord); continue;
                            
                            /* Specific to this class */
                            case "INTERVAL":
                                // A null hand-off result leaves the value and its Read flag
                                // untouched.
                                lookAheadWord = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairInterval);
                                if(lookAheadWord == null) { continue; }
                                Interval = lookAheadWord.NumericalValue; ReadInterval = true; continue;
                            case "RADIUS":
                                lookAheadWord = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairRadius);
                                if(lookAheadWord == null) { continue; }
                                Radius = lookAheadWord.NumericalValue; ReadRadius = true; continue;
                            // The centre pairs fill only locals, and Center is built after the
                            // loop. The keys may therefore appear in any order, and a repeated key
                            // keeps its last value.
                            case "XCENTRE": lookAheadWord = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairCenterX); if (lookAheadWord == null) { continue; } xc = lookAheadWord.NumericalValue; xcCoordSet = true; continue;
                            case "YCENTRE": lookAheadWord = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairCenterY); if (lookAheadWord == null) { continue; } yc = lookAheadWord.NumericalValue; ycCoordSet = true; continue;
                            case "ZCENTRE": lookAheadWord = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairCenterZ); if (lookAheadWord == null) { continue; } zc = lookAheadWord.NumericalValue; continue;

                            /* Unexpected, I need to make sure the token is being stored. */
                            default: token.IsUnexpected = true; token.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), token.RawValue, DataStartToken.Line, DataStartToken.Column); parser.StoreBadToken(token); continue;
                        }

                    /* Unexpected, I need to make sure the token is being stored. */
                    default: token.IsUnexpected = true; token.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column); parser.StoreBadToken(token); break;
                }
            }
        __stop_reading_from_stream:
            tokenizer.Stop();

            /* Update and validate the coordinate */
            if(!xcCoordSet || !ycCoordSet) { ErrorCondition = Localizer.GetString("ElmErrCircleHasMissingData"); return false; }
            // This is reached only when both X and Y were set. For example, XCENTRE 10 and YCENTRE
            // 20 with no ZCENTRE give (10, 20, DefaultZValue). If either value is missing, Read
            // has already returned false with ErrorCondition set, and Center keeps its previous
            // value.
            Center = new Vec3D(xc, yc, zc);

            return true;
        }

        /// <summary>
        /// The index is ignored, since the feature has a single coordinate.
        /// </summary>
        public override Vec3D GetCoordinate(int index)
        {
            return Center;
        }

        public override Vec3D GetAbsCoordinate(int index)
        {
            // X and Y are made non-negative while Z keeps its sign and any NullValue marker.
            return new Vec3D(Math.Abs(Center.X), Math.Abs(Center.Y), Center.Z);
        }

        public override Vec3D GetAbsCoordinate(int index, double defaultZ)
        {
            double z = Center.Z;
            // A height exactly equal to NullValue is replaced by defaultZ.
            if (z == NullValue) { z = defaultZ; }

            return new Vec3D(Math.Abs(Center.X), Math.Abs(Center.Y), z);
        }

        public override double[] GetCoordinateArray()
        {
            return new double[] { Center.X, Center.Y, Center.Z };
        }

        public override double[] GetCoordinateArray(double defaultZ)
        {
            double z = Center.Z;
            if (z == NullValue) { z = defaultZ; }

            return new double[] {Center.X, Center.Y, z };
        }

        public override double[] GetAbsCoordinateArray()
        {
            return new double[] { Math.Abs(Center.X), Math.Abs(Center.Y), Center.Z };
        }

        public override double[] GetAbsCoordinateArray(double defaultZ)
        {
            double z = Center.Z;
            if (z == NullValue) { z = defaultZ; }

            return new double[] { Math.Abs(Center.X), Math.Abs(Center.Y), z };
        }

        public override double[] GetAbsCoordinateAsArray(int index, double defaultZ)
        {
            // The index is ignored; this delegates to the whole-array form, which already holds
            // just the one point.
            return GetAbsCoordinateArray(defaultZ);
        }

        public override bool CanBuild(BuildTargetType target)
        {
            // Always true, because the required centre values are checked in Read instead.
            return true;
        }

        public override String AsString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(base.AsString());

            // Each Read flag is printed beside its value so a default 0 can be told apart from a
            // parsed one.
            sb.AppendFormat("Radius : {0} (read:{1})\n", Radius, ReadRadius);
            sb.AppendFormat("Interval : {0} (read:{1})\n", Interval, ReadInterval);

            sb.AppendFormat("Center : {0}, {1}, {2}\n", Center.X, Center.Y, Center.Z);

            return sb.ToString();
        }
    }
}
