/*
 * Holds a pipe string element: an ordered list of 3D points plus a diameter and a justification
 * read from its header. Read walks the tokens within the element's span and sends shared keywords
 * to ReadBaseToken. It handles DIAMETER and JUSTIFY itself and passes the DATA block to ReadData,
 * which rebuilds the point list three numbers at a time. CanBuild checks the list against the
 * build target, and the accessors expose it as single points, flat arrays and a 2D boundary.
 * Dispose nulls the list, while Cleanup only empties it.
 */
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;
using System;
using System.Collections.Generic;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD
{
    public class StringPipe : StringElement
    {
        #region Private Members

        /// <summary>
        /// Created by Initialize in both constructors and nulled only by Dispose, so the !
        /// dereferences in every member rely on the object not having been disposed.
        /// </summary>
        private List<Vec3D>? _records;

        #endregion
        #region Properties

        /// <summary>
        /// Set only when a DIAMETER value is read successfully, so it tells a read diameter of 0
        /// apart from one never given. Nothing in this class resets it.
        /// </summary>
        public bool ReadDiameter { get; set; }
        public double Diameter { get; set; }
        public TextJustification Justification { get; set; }
        /// <summary>
        /// Hands out the same list instance the class uses, so outside edits change what the arrays
        /// and CanBuild see.
        /// </summary>
        public IList<Vec3D> Records => _records!;

        public override StringElementType ElementType => StringElementType.Pipe;

        public override bool IsSupported => true;

        public override int RecordCount => _records!.Count;

        public override Boundary? Boundary2D
        {
            get
            {
                // An empty string has no extent, so callers get null rather than an empty
                // Boundary.
                if (_records!.Count == 0)
                    return null;

                var b = new Boundary();

                foreach (var r in _records)
                    b.Apply(r);

                return b;
            }
        }

        #endregion
        #region Constructions

        /// <summary>
        /// Both constructors run Initialize so the list exists before Read or any accessor touches
        /// it.
        /// </summary>
        public StringPipe()
        {
            Initialize();
        }

        public StringPipe(string name, FormatToken? start, FormatToken? end, double nullValue, BreaklineType breaklineType, string colorName, string styleName)
            : base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            Initialize();
        }

        private void Initialize()
        {
            _records = new List<Vec3D>();
        }

        /// <summary>
        /// Runs its body once, because the Disposed flag turns repeat calls into no-ops. The list
        /// is released only on the disposing path, and base disposal runs before the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    _records!.Clear();
                    _records = null;
                }

                base.Dispose(disposing);

                Disposed = true;
            }
        }

        /// <summary>
        /// Empties the points but keeps the list, so unlike Dispose the element stays usable.
        /// </summary>
        public override void Cleanup()
        {
            _records!.Clear();
            base.Cleanup();
        }

        #endregion
        #region Reader Methods

        /// <summary>
        /// Returns CanBuild's verdict rather than the parse outcome. A failed DATA block is flagged
        /// on its token and ends the loop, but the result depends only on the points held at that
        /// moment.
        /// </summary>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer!;

            tokenizer.Start(DataStartToken!, DataEndToken!);

            FormatToken? token = null;
            // token2 holds each raw token from the tokenizer; token holds the value token returned
            // by the DIAMETER hand-off.
            FormatToken? token2 = null;
            var done = false;

            while (!done)
            {
                token2 = tokenizer.NextWithinDepth();

                switch (token2.Kind)
                {
                    case FormatTokenKind.EOF:
                        if (parser.IsStoringTokens) parser.Tokens!.Add(token2);
                        done = true;
                        break;

                    case FormatTokenKind.Word:
                        {
                            var word = token2.RawValue!.ToUpperInvariant();

                            switch (word)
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
                                    ReadBaseToken(token2, parser, word);
                                    break;

                                case "DIAMETER":
                                    // When the hand-off yields null, Diameter and ReadDiameter
                                    // keep their earlier values.
                                    token = parser.HandOffKeyValPairKeywordNumber(token2, FormatTokenKind.KeyValPairDiameter);
                                    if (token == null)
                                        break;

                                    Diameter = token.NumericalValue;
                                    ReadDiameter = true;
                                    break;

                                case "JUSTIFY":
                                    // Justification takes whatever the hand-off returns, with no
                                    // separate success flag.
                                    Justification = parser.HandOffKeyValPairKeywordJustify(token2);
                                    break;

                                case "DATA":
                                    // Only a failed DATA block stops the loop. Unknown words and
                                    // tokens are stored as bad and reading continues.
                                    if (!ReadData(reader, token2))
                                    {
                                        token2.IsUnexpected = true;
                                        token2.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken!.Line, DataStartToken!.Column);
                                        done = true;
                                    }
                                    break;

                                default:
                                    token2.IsUnexpected = true;
                                    token2.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), token2.RawValue, DataStartToken!.Line, DataStartToken!.Column);
                                    parser.StoreBadToken(token2);
                                    break;
                            }
                        }
                        break;

                    default:
                        token2.IsUnexpected = true;
                        token2.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"), token2.Kind, token2.RawValue, DataStartToken!.Line, DataStartToken!.Column);
                        parser.StoreBadToken(token2);
                        break;
                }
            }

            tokenizer.Stop();

            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Rebuilds the point list from the block after the DATA keyword, three numbers per point.
        /// For 1 2 3 4 5 6 7 it adds (1,2,3) and (4,5,6), and the lone 7 is dropped when the block
        /// ends. Returns false on end of input, on an unconvertible number, or on any other token
        /// kind.
        /// </summary>
        private bool ReadData(FormatReader reader, FormatToken dataToken)
        {
            // Clearing first makes a repeated DATA block replace the earlier points instead of
            // adding to them.
            if (_records!.Count != 0)
                _records.Clear();

            var result = true;
            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer!;

            // Peek consumes nothing, so without a block start the caller sees false and the token
            // stream is untouched.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
                return false;

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;

            var blockStart = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens!.Add(dataToken);
                parser.Tokens.Add(blockStart);
            }

            FormatToken? token;
            // coordinatePart cycles 0, 1, 2; x and y wait here until the third number arrives.
            var coordinatePart = 0;
            double x = 0;
            double y = 0;
            var done = false;

            while (!done)
            {
                token = tokenizer.Next();

                switch (token.Kind)
                {
                    case FormatTokenKind.EOF:
                        result = false;
                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(token);
                        done = true;
                        break;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens) parser.Tokens!.Add(token);
                        done = true;
                        break;

                    case FormatTokenKind.DataBlockStart:       // A weird nested data block. LET IT DIE
                        // Skips the inner block through NextDataBlockEnd. Nothing in it becomes a
                        // point, and reading continues.
                        tokenizer.NextDataBlockEnd();
                        break;

                    case FormatTokenKind.Number:
                        if (!token.ConvertToNumericalValue())
                        {
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), token.RawValue, DataStartToken!.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(token);
                            result = false;
                            done = true;
                            break;
                        }

                        switch (coordinatePart)
                        {
                            case 0:
                                x = token.NumericalValue;
                                coordinatePart++;
                                break;

                            case 1:
                                y = token.NumericalValue;
                                coordinatePart++;
                                break;

                            case 2:
                                // The third number completes a point and resets the counter for
                                // the next triple.
                                _records.Add(new Vec3D(x, y, token.NumericalValue));
                                coordinatePart = 0;
                                break;
                        }

                        if (parser.IsStoringTokens)
                        {
                            token.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens!.Add(token);
                        }

                        break;

                    default:
                        result = false;
                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken!.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        done = true;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// The index is not range-checked here, so the list indexer throws for values outside 0 to
        /// RecordCount-1.
        /// </summary>
        public override Vec3D GetCoordinate(int index) => _records![index];
        /// <summary>
        /// X and Y become non-negative while Z keeps its sign, so (-5,3,-2) gives (5,3,-2).
        /// </summary>
        public override Vec3D GetAbsCoordinate(int index) => new Vec3D(Math.Abs(_records![index].X), Math.Abs(_records![index].Y), _records![index].Z);
        public override Vec3D GetAbsCoordinate(int index, double defaultZ)
        {
            var z = _records![index].Z;

            // A Z exactly equal to NullValue counts as missing and is replaced by defaultZ.
            if (z == NullValue)
                z = defaultZ;

            return new Vec3D(Math.Abs(_records![index].X), Math.Abs(_records![index].Y), z);
        }

        /// <summary>
        /// Emits every record, including any repeated closing point; only the Abs array forms below
        /// drop it.
        /// </summary>
        public override double[] GetCoordinateArray()
        {
            var result = new double[_records!.Count * 3];
            // Here z is the write offset into the flat array, not a coordinate. It advances by
            // three per record, so record i starts at 3i.
            var z = 0;

            for (var i = 0; i < _records.Count; i++)
            {
                result[z] = _records[i].X;
                result[z + 1] = _records[i].Y;
                result[z + 2] = _records[i].Z;
                z += 3;
            }

            return result;
        }

        public override double[] GetCoordinateArray(double defaultZ)
        {
            var result = new double[_records!.Count * 3];
            var z = 0;

            for (var i = 0; i < _records.Count; i++)
            {
                var rz = _records[i].Z;

                if (rz == NullValue)
                    rz = defaultZ;

                result[z] = _records[i].X;
                result[z + 1] = _records[i].Y;
                result[z + 2] = rz;
                z += 3;
            }

            return result;
        }

        /// <summary>
        /// IsClosed is not overridden in this class, so whether the last point is dropped depends
        /// on the base class's definition.
        /// </summary>
        public override double[] GetAbsCoordinateArray()
        {
            var count = _records!.Count;

            // If the string is closed, let's drop the last point
            // in order to preserve vertex count

            if (IsClosed)
                count--;

            var result = new double[count * 3];
            var z = 0;

            for (var i = 0; i < count; i++)
            {
                result[z] = Math.Abs(_records[i].X);
                result[z + 1] = Math.Abs(_records[i].Y);
                result[z + 2] = _records[i].Z;
                z += 3;
            }

            return result;
        }

        public override double[] GetAbsCoordinateArray(double defaultZ)
        {
            var count = _records!.Count;

            // If the string is closed, let's drop the last point
            // in order to preserve vertex count

            if (IsClosed)
                count--;

            var result = new double[count * 3];
            var z = 0;

            for (var i = 0; i < count; i++)
            {
                var rz = _records[i].Z;

                if (rz == NullValue)
                    rz = defaultZ;

                result[z] = Math.Abs(_records[i].X);
                result[z + 1] = Math.Abs(_records[i].Y);
                result[z + 2] = rz;
                z += 3;
            }

            return result;
        }

        public override double[] GetAbsCoordinateAsArray(int index, double defaultZ)
        {
            var result = new double[3];
            var z = _records![index].Z;

            if (z == NullValue)
                z = defaultZ;

            result[0] = Math.Abs(_records![index].X);
            result[1] = Math.Abs(_records![index].Y);
            result[2] = z;

            return result;
        }

        #endregion
        #region Miscellaneous Methods

        /// <summary>
        /// Checks the points against the target and sets ErrorCondition on each rejection. An
        /// unrecognised target returns false with no message.
        /// </summary>
        public override bool CanBuild(BuildTargetType target)
        {
            if (_records!.Count == 0)
            {
                ErrorCondition = Localizer.GetString("ElmErrStringHasNoRecords");
                return false;
            }

            switch (target)
            {
                case BuildTargetType.AutodeskCivil3D:
                    // Point breaklines pass with one record for this target, while other breakline
                    // types need at least two.
                    if (Breakline != BreaklineType.Point)
                    {
                        if (_records!.Count < 2)
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                            return false;
                        }

                        // A closed pair of records is one point repeated and forms no segment.
                        if (IsClosed && _records.Count == 2)
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringClosedTwoPoints");
                            return false;
                        }
                    }

                    return true;

                case BuildTargetType.Dynamite:
                    // This target needs two points regardless of breakline type.
                    if (_records!.Count < 2)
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

                default:
                    return false;
            }
        }

        /// <summary>
        /// Appends the base description, the diameter with its read flag, the justification, then
        /// one index: X, Y, Z line per point.
        /// </summary>
        public override string AsString()
        {
            var result = new StringBuilder();

            result.Append(base.AsString());
            result.AppendFormat("Diameter : {0} (read:{1})\n", Diameter, ReadDiameter);
            result.AppendFormat("Justification : {0}\n", Justification);
            result.Append("\nRecords:\n");

            for (var i = 0; i < _records!.Count; i++)
            {
                var r = _records[i];
                result.AppendFormat("{0}: {1}, {2}, {3}\n", i, r.X, r.Y, r.Z);
            }

            return result.ToString();
        }

        #endregion
    }
}
