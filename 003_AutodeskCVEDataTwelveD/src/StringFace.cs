/*
 * Holds one face string from the 12D format: a polygon of three-dimensional vertices plus hatch,
 * fill and edge display settings. Read walks the element's tokens. It passes shared keywords to
 * ReadBaseToken, stores face-specific key/value pairs in the properties and hands the DATA keyword
 * to ReadData, which fills the vertex list from number triples. Once reading stops, CanBuild
 * decides success and accepts only three or four vertices. The coordinate accessors, Boundary2D
 * and AsString all read that same vertex list, which Cleanup empties for reuse and Dispose
 * releases.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>Defines a StringFace element for the 12D file format.</summary>
    public class StringFace : StringElement
    {
        #region Variables
        /// <summary>
        /// Vertices in file order, filled only by ReadData; every coordinate accessor, the
        /// boundary, RecordCount and CanBuild read from this list, so it must be non-null whenever
        /// they run.
        /// </summary>
        private List<Vec3D> mRecords;
        #endregion

        #region Properties
        /// <summary>
        /// HatchMode and the two colour names have no Read flag; as auto-properties they stay null
        /// until their key is parsed.
        /// </summary>
        public String HatchMode { get; set; }
        /// <summary>
        /// Each Read flag is set by Read only when its key/value pair was parsed, because the
        /// paired value alone cannot tell an explicit 0 or false from an absent key.
        /// </summary>
        public bool ReadHatchAngle { get; set; }
        public double HatchAngle { get; set; }
        public bool ReadHatchDistance { get; set; }
        public double HatchDistance { get; set; }
        public bool ReadFillMode { get; set; }
        public bool FillMode { get; set; }
        public bool ReadEdgeMode { get; set; }
        public bool EdgeMode { get; set; }
        public String HatchColorName { get; set; }
        public String EdgeColorName { get; set; }

        /// <summary>
        /// Returns the live list rather than a copy, so edits made through it change what the
        /// accessors and CanBuild see.
        /// </summary>
        public IList<Vec3D> Records { get { return mRecords; } }

        /// <summary>Associates the element class with a string element type.</summary>
        public override StringElementType ElementType { get { return StringElementType.Face; } }
        /// <summary>Specifies whether the element is supported by this library.</summary>
        public override bool IsSupported { get { return true; } }
        /// <summary>Returns the number of vertices or records that compose the feature.</summary>
        public override int RecordCount { get { return mRecords.Count; } }
        /// <summary>
        /// Reported as closed regardless of the vertex data.
        /// </summary>
        public override bool IsClosed { get { return true; } }
        public override Boundary Boundary2D 
        { 
            get 
            {
                // An empty face has no extent, so null is returned instead of an empty Boundary;
                // callers must handle null.
                if(mRecords.Count == 0) { return null; }

                // A fresh boundary is built on every get from all current vertices, so it always
                // reflects the list as it is now.
                Boundary boundary = new Boundary();
                foreach(Vec3D vec in mRecords) { boundary.Apply(vec); }
                return boundary;
            }
        }
        #endregion

        #region Constructor / Destructor
        public StringFace() : base()
        {
            // Both constructors must call Initialize so that mRecords exists before Read or any
            // accessor runs.
            Initialize();
        }

        public StringFace(String name, FormatToken start, FormatToken end, double nullValue, BreaklineType breaklineType, String colorName, String styleName)
         :base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            Initialize();
        }

        private void Initialize() 
        {
            mRecords = new List<Vec3D>();
        }

        /// <summary>
        /// The Disposed flag makes this run once. Only on the managed path is the list cleared and
        /// set to null, after which any member touching mRecords throws NullReferenceException.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    mRecords.Clear();
                    mRecords = null;
                }

                base.Dispose(disposing);
                Disposed = true;
            }
        }
        #endregion

        /// <summary>
        /// Unlike Dispose, this keeps the list object, so the face can be read again after the base
        /// state is reset.
        /// </summary>
        public override void Cleanup()
        {
            mRecords.Clear();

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

            FormatToken lookAheadWord = null;
            FormatToken token = null;
            String upperCaseWord;

            /* This loop continues until we hit an unrecognized word or EOF. */
            while (true)
            {
                /* We can get the next token with the expectation of a word or an end block */
                token = tokenizer.NextWithinDepth();
                /* Process according to the token */
                switch (token.Kind)
                {
                    // An EOF from NextWithinDepth ends reading normally; the token is kept when
                    // the parser records tokens, so the stored stream stays complete.
                    case FormatTokenKind.EOF: if (parser.IsStoringTokens) { parser.Tokens.Add(token); } goto __stop_reading_from_stream;

                    case FormatTokenKind.Word:
                        // Keywords are matched case-insensitively with invariant-culture
                        // upper-casing, so 'hatch_angle' and 'HATCH_ANGLE' are treated alike
                        // regardless of locale.
                        upperCaseWord = token.RawValue.ToUpperInvariant();
                        // Unrecognized words reach the default case, which marks the token with an
                        // error citing the element's start line and column and stores it via
                        // StoreBadToken without stopping the loop; non-word tokens other than EOF
                        // get the same treatment in the outer default.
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
                            // Keywords shared by all string elements are handed to the base class
                            // reader together with the already upper-cased word.
                            case "ATTRIBUTES": ReadBaseToken(token, parser, upperCaseWord); break;

                            /* Specific to this class */
                            case "HATCH_ANGLE":
                                // The hand-off consumes the value; a null result means no usable
                                // value, so the property and its Read flag stay unchanged and the
                                // loop carries on.
                                lookAheadWord = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairHatchAngle);
                                if(lookAheadWord == null) { break; }
                                HatchAngle = lookAheadWord.NumericalValue; ReadHatchAngle = true; break;
                            case "HATCH_DISTANCE":
                                lookAheadWord = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairHatchDistance);
                                if (lookAheadWord == null) { break; }
                                HatchDistance = lookAheadWord.NumericalValue; ReadHatchDistance = true; break;
                            case "FILL_MODE":
                                lookAheadWord = parser.HandOffKeyValPairKeywordBoolean(token, FormatTokenKind.KeyValPairFillMode);
                                if (lookAheadWord == null) { break; }
                                FillMode = lookAheadWord.BooleanValue; ReadFillMode = true; break;
                            case "EDGE_MODE":
                                lookAheadWord = parser.HandOffKeyValPairKeywordBoolean(token, FormatTokenKind.KeyValPairEdgeMode);
                                if (lookAheadWord == null) { break; }
                                EdgeMode = lookAheadWord.BooleanValue; ReadEdgeMode = true; break;
                            case "HATCH_MODE":
                                lookAheadWord = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairHatchMode);
                                if (lookAheadWord == null) { break; }
                                HatchMode = lookAheadWord.RawValue; break;
                            case "HATCH_COLOUR":
                                lookAheadWord = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairHatchColor);
                                if (lookAheadWord == null) { break; }
                                HatchColorName = lookAheadWord.RawValue; break;
                            case "EDGE_COLOUR":
                                lookAheadWord = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairEdgeColor);
                                if (lookAheadWord == null) { break; }
                                EdgeColorName = lookAheadWord.RawValue; break;

                            // A DATA block that fails marks the DATA keyword token with an error
                            // at the element's start position and ends reading at once; the result
                            // then comes from CanBuild on whatever vertices ReadData had added
                            // before failing.
                            case "DATA":
                                if (!ReadData(reader, token)) { token.IsUnexpected = true; token.ErrorCondition = String.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column); goto __stop_reading_from_stream; }
                                break;

                            /* Unexpected, so I need to make sure the token is being stored. */
                            default: token.IsUnexpected = true; token.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), token.RawValue, DataStartToken.Line, DataStartToken.Column); parser.StoreBadToken(token); break;
                        }
                        break;

                    
                    /* Unexpected, I need to make sure the token is being stored. */
                    default: token.IsUnexpected = true; token.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column); parser.StoreBadToken(token); break;
                }
            }
        // Both exits stop the tokenizer, pairing the Start call above, before the vertex count is
        // checked.
        __stop_reading_from_stream:
            tokenizer.Stop();

            // Success depends only on vertex count, so a face with four valid vertices and stray
            // unknown words still returns true.
            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Reads one DATA block into mRecords and returns true only when its closing DataBlockEnd
        /// is reached; EOF, a corrupt number or any other token kind returns false. When the next
        /// token is not a block start, it returns false without consuming anything.
        /// </summary>
        private bool ReadData(FormatReader reader, FormatToken dataToken)
        {
            // Clearing first means a second DATA block in the same element replaces the vertices
            // rather than extending them.
            if (mRecords.Count != 0) { mRecords.Clear(); }

            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            /* If the next token is not a block start, then this is not the token we're looking for... */

            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart) { return false; }

            /* Do some clean up and fancy work with the Data keyword...  This token has already been eaten */
            dataToken.RawValue = null;
            // Only after the block start is confirmed is the already-consumed DATA keyword
            // relabelled, with its raw text dropped. It is then stored ahead of the block-start
            // token, so recorded tokens keep source order.
            dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;
            FormatToken dataBlockStart = tokenizer.Next();
            if (parser.IsStoringTokens) { parser.Tokens.Add(dataToken); parser.Tokens.Add(dataBlockStart); }

            bool done = false;

            // Numbers arrive as a flat stream and are grouped in threes. These locals hold X and Y
            // until the third number, Z, completes a vertex, while the step counts 0, 1, 2.
            double threeDimensionalXCoordinate = 0.0;
            double threeDimensionalYCoordinate = 0.0;
            int threeDimensionalCoordinateStep = 0;
            FormatToken token;

            /* This loop continues through EOF, block ends, or we hit the first non-compliant token. */
            while (true)
            {
                token = tokenizer.Next();
                switch (token.Kind)
                {
                    // EOF inside the block is an error on both the token and the element, since
                    // the block was never closed.
                    case FormatTokenKind.EOF: done = true; token.IsUnexpected = true; ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF"); parser.StoreBadToken(token); goto __get_out;
                    case FormatTokenKind.DataBlockEnd: if (parser.IsStoringTokens) { parser.Tokens.Add(token); } goto __get_out;
                    // A nested block start is passed to NextDataBlockEnd, and the loop then
                    // carries on with the following token.
                    case FormatTokenKind.DataBlockStart: tokenizer.NextDataBlockEnd(); break;
                    case FormatTokenKind.Number:
                        // A number that fails conversion aborts the block via
                        // HandleUnexpectedToken, leaving any vertices added so far in the list.
                        if (!token.ConvertToNumericalValue())
                        {
                            ErrorCondition = String.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(token);
                            done = true;
                            goto __get_out;
                        }
                        switch (threeDimensionalCoordinateStep)
                        {
                            // Example: numbers 1 2 3 4 5 6 give vertices (1,2,3) and (4,5,6); with
                            // a seventh number the step is left at 1 and that X never becomes a
                            // vertex when the block ends.
                            case 0: threeDimensionalXCoordinate = token.NumericalValue; ++threeDimensionalCoordinateStep; break;
                            case 1: threeDimensionalYCoordinate = token.NumericalValue; ++threeDimensionalCoordinateStep; break;
                            case 2:
                                /* Add the vertex */
                                mRecords.Add(new Vec3D(threeDimensionalXCoordinate, threeDimensionalYCoordinate, token.NumericalValue));
                                // Resetting to 0 makes the next number the X of a new vertex.
                                threeDimensionalCoordinateStep = 0;
                                break;
                        }

                        if (parser.IsStoringTokens)
                        {
                            // Stored number tokens are relabelled as plain values; the continue
                            // below fetches the next token directly.
                            token.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token);
                        }
                        continue;

                    /* Anything else is an error for this element */
                    default: done = true; token.IsUnexpected = true; ErrorCondition = token.ErrorCondition = String.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column); parser.StoreBadToken(token); goto __get_out;
                }
            }

        // done is set only on the error paths, so !done is true just for a properly closed block.
        __get_out:
            return !done;
        }

        /// <summary>
        /// Only the list's own bounds check applies: index must be 0 to RecordCount-1, or List
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public override Vec3D GetCoordinate(int index)
        {
            return mRecords[index];
        }

        /// <summary>
        /// Only X and Y are made non-negative; Z keeps its sign and any NullValue marker.
        /// </summary>
        public override Vec3D GetAbsCoordinate(int index)
        {
            return new Vec3D(Math.Abs(mRecords[index].X), Math.Abs(mRecords[index].Y), mRecords[index].Z);
        }

        public override Vec3D GetAbsCoordinate(int index, double defaultZ)
        {
            double z = mRecords[index].Z;
            // Exact equality with NullValue marks a missing height. For example, with NullValue
            // set to -999 and defaultZ 0, record (-5, 2, -999) becomes (5, 2, 0).
            if (z == NullValue) { z = defaultZ; }

            return new Vec3D(Math.Abs(mRecords[index].X), Math.Abs(mRecords[index].Y), z);
        }

        /// <summary>
        /// Flattens the vertices as X,Y,Z triples, so vertex i starts at index 3i; four vertices
        /// give a 12-element array and an empty face gives an empty one.
        /// </summary>
        public override double[] GetCoordinateArray()
        {
            /* Defines the current coordinate set */
            double[] coords = new double[mRecords.Count * 3];

            /* For each vertex in the feature.  Assign the values into the array */
            for(int i = 0, j = 0, count = mRecords.Count; i < count; ++i, j += 3)
            {
                coords[j] = mRecords[i].X;
                coords[j + 1] = mRecords[i].Y;
                coords[j + 2] = mRecords[i].Z;
            }

            return coords;
        }

        public override double[] GetCoordinateArray(double defaultZ)
        {
            /* Defines the current coordinate set */
            double[] coords = new double[mRecords.Count * 3];

            /* For each vertex in the feature.  Assign the values into the array */
            double z;
            for (int i = 0, j = 0, count = mRecords.Count; i < count; ++i, j += 3)
            {
                z = mRecords[i].Z;
                // Same layout as GetCoordinateArray, but heights equal to NullValue are replaced
                // by defaultZ; X and Y keep their signs.
                if (z == NullValue) { z = defaultZ; }

                coords[j] = mRecords[i].X;
                coords[j + 1] = mRecords[i].Y;
                coords[j + 2] = z;
            }

            return coords;
        }

        public override double[] GetAbsCoordinateArray()
        {
            /* Need the number of records that contain coordinates */
            int count = mRecords.Count;
            /* Defines the current coordinate set */
            double[] coords = new double[count * 3];

            /* For each vertex in the feature.  Assign the absolute values into the array */
            for (int i = 0, j = 0; i < count; ++i, j += 3)
            {
                // X and Y are made non-negative while Z is copied as is, NullValue included.
                coords[j] = Math.Abs(mRecords[i].X);
                coords[j + 1] = Math.Abs(mRecords[i].Y);
                coords[j + 2] = mRecords[i].Z;
            }

            return coords;
        }

        public override double[] GetAbsCoordinateArray(double defaultZ)
        {
            /* Need the number of records that contain coordinates */
            int count = mRecords.Count;
            /* Defines the current coordinate set */
            double[] coords = new double[count * 3];

            double z;
            /* For each vertex in the feature.  Assign the absolute values into the array */
            for (int i = 0, j = 0; i < count; ++i, j += 3)
            {
                z = mRecords[i].Z;
                // Combines both rules: absolute X and Y, and defaultZ in place of any NullValue
                // height.
                if (z == NullValue) { z = defaultZ; }

                coords[j] = Math.Abs(mRecords[i].X);
                coords[j + 1] = Math.Abs(mRecords[i].Y);
                coords[j + 2] = z;
            }

            return coords;
        }

        public override double[] GetAbsCoordinateAsArray(int index, double defaultZ)
        {
            /* Defines the current coordinate set */
            double[] output = new double[3];
            // Single-vertex form of GetAbsCoordinateArray(defaultZ), returning a new three-element
            // array on each call.
            double z = mRecords[index].Z;
            if (z == NullValue) { z = defaultZ; }

            output[0] = Math.Abs(mRecords[index].X);
            output[1] = Math.Abs(mRecords[index].Y);
            output[2] = z;

            return output;
        }

        public override bool CanBuild(BuildTargetType target)
        {
            // Only triangles and quadrilaterals build: 3 or 4 vertices pass, while counts such as
            // 0, 2 or 5 set ErrorCondition and fail. The target argument is not consulted.
            if (mRecords.Count < 3 || mRecords.Count > 4) { ErrorCondition = Localizer.GetString("ElmErrStringFewerThanThreeOrMoreThanFourPoints"); return false; }
            return true;
        }

        public override String AsString()
        {
            StringBuilder sb = new StringBuilder();

            // Base element text comes first, then the face settings, then one line per vertex
            // numbered from 0.
            sb.Append(base.AsString());

            // Each Read flag is printed beside its value so that a default 0 or false can be told
            // apart from a parsed one.
            sb.AppendFormat("HatchAngle : {0} (read:{1})\n", HatchAngle, ReadHatchAngle);
            sb.AppendFormat("HatchDistance : {0} (read:{1})\n", HatchDistance, ReadHatchDistance);
            sb.AppendFormat("HatchMode : {0}\n", HatchMode);
            sb.AppendFormat("HatchColorName : {0}\n", HatchColorName);
            sb.AppendFormat("EdgeColorName : {0}\n", EdgeColorName);
            sb.AppendFormat("FillMode : {0} (read:{1})\n", FillMode, ReadFillMode);
            sb.AppendFormat("EdgeMode : {0} (read:{1})\n", EdgeMode, ReadEdgeMode);

            sb.Append("\nRecords:\n");
            Vec3D rec;
            for (int i = 0, count = mRecords.Count; i < count; ++i)
            {
                rec = mRecords[i];
                sb.AppendFormat("{0}: {1}, {2}, {3}\n", i, rec.X, rec.Y, rec.Z);
            }

            return sb.ToString();
        }
    }
}
