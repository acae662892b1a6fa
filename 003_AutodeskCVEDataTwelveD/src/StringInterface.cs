/*
 * Holds an interface string element as an ordered list of 3D points, each paired with a surface
 * mode. Read walks the tokens between DataStartToken and DataEndToken. It passes shared header
 * keywords to ReadBaseToken and hands the DATA block to ReadData, which rebuilds the record list
 * four numbers at a time. CanBuild then decides whether that list suits the build target. The
 * coordinate accessors read the same list, and the array forms drop the repeated closing point
 * when IsClosed holds. Dispose nulls the list, while Cleanup only empties it.
 */
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;
using System;
using System.Collections.Generic;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD
{
    public class StringInterface : StringElement
    {
        /// <summary>
        /// One vertex of the string: a position plus the surface mode read as the fourth number of
        /// its group in the DATA block.
        /// </summary>
        public struct Record
        {
            public SurfaceMode Mode;
            public Vec3D Coordinate;

            public Record(Vec3D coordinate, SurfaceMode mode)
            {
                Coordinate = coordinate;
                Mode = mode;
            }
        }

        #region Private Members

        /// <summary>
        /// Created by Initialize in both constructors and set to null only by Dispose, so every
        /// member that dereferences it with ! relies on the object not having been disposed.
        /// </summary>
        private List<Record>? _records;

        #endregion
        #region Properties

        /// <summary>
        /// Hands out the same list instance the class uses. Records added or removed through it
        /// change what IsClosed, the arrays and CanBuild see.
        /// </summary>
        public IList<Record> Records => _records!;

        public override StringElementType ElementType => StringElementType.Interface;

        public override bool IsSupported => true;

        public override bool IsClosed
        {
            get
            {
                // An empty or single-point string is never closed; without this check a lone point
                // would match itself as first and last.
                if (_records!.Count < 2)
                    return false;

                // Closure needs exact floating-point equality on all three axes of the first and
                // last records, so a first point of (0,0,5) and a last point of (0,0,5.0001) count
                // as open.
                if (_records[0].Coordinate.X == _records[Records.Count - 1].Coordinate.X
                    && _records[0].Coordinate.Y == _records[Records.Count - 1].Coordinate.Y
                    && _records[0].Coordinate.Z == _records[Records.Count - 1].Coordinate.Z)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Counts every record, including a repeated closing point that the array methods leave
        /// out.
        /// </summary>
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

                // Each full 3D coordinate is passed to Apply in turn to grow the extent.
                foreach (var r in _records)
                    b.Apply(r.Coordinate);

                return b;
            }
        }

        #endregion
        #region Constructions

        /// <summary>
        /// Both constructors run Initialize so the list exists before Read or any accessor touches
        /// it.
        /// </summary>
        public StringInterface()
        {
            Initialize();
        }

        public StringInterface(string name, FormatToken? start, FormatToken? end, double nullValue, BreaklineType breaklineType, string colorName, string styleName)
            : base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            Initialize();
        }

        private void Initialize()
        {
            _records = new List<Record>();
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
        /// Empties the records but keeps the list, so unlike Dispose the element can still be read
        /// into or queried afterwards.
        /// </summary>
        public override void Cleanup()
        {
            _records!.Clear();
            base.Cleanup();
        }

        #endregion
        #region Reader Methods

        /// <summary>
        /// Returns CanBuild's verdict, not the parse outcome. A failed DATA block marks its token
        /// and stops the loop, but the return value depends only on the records held at that point
        /// and on the build target.
        /// </summary>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;

            // Confines the tokenizer to this element's span; the matching Stop after the loop
            // closes it again.
            tokenizer.Start(DataStartToken!, DataEndToken!);

            FormatToken? token = null;
            var done = false;

            while (!done)
            {
                // This level reads with NextWithinDepth, while ReadData reads the block contents
                // with Next.
                token = tokenizer.NextWithinDepth();

                switch (token.Kind)
                {
                    case FormatTokenKind.EOF:
                        if (parser.IsStoringTokens) parser.Tokens!.Add(token);
                        done = true;
                        break;

                    case FormatTokenKind.Word:
                        {
                            // Keywords match case-insensitively, so 'data' and 'Data' both reach
                            // the DATA branch.
                            var word = token.RawValue!.ToUpperInvariant();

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
                                    // Header fields shared with other string kinds are parsed by
                                    // the base class.
                                    ReadBaseToken(token, parser, word);
                                    break;

                                case "DATA":
                                    // Only a DATA block that fails to read ends the loop early.
                                    // Unrecognised words and tokens below are stored as bad tokens
                                    // and parsing carries on.
                                    if (!ReadData(reader, token))
                                    {
                                        token.IsUnexpected = true;
                                        token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken!.Line, DataStartToken!.Column);
                                        done = true;
                                    }
                                    break;

                                default:
                                    token.IsUnexpected = true;
                                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), token.RawValue, DataStartToken!.Line, DataStartToken!.Column);
                                    parser.StoreBadToken(token);
                                    break;
                            }
                        }
                        break;

                    default:
                        token.IsUnexpected = true;
                        token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"), token.Kind, token.RawValue, DataStartToken!.Line, DataStartToken!.Column);
                        parser.StoreBadToken(token);
                        break;
                }
            }

            tokenizer.Stop();

            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Replaces the record list with the numbers in the block after the DATA keyword, taken in
        /// groups of four: x, y, z, then surface mode. For 1 2 3 0 4 5 6 1 it adds (1,2,3) with
        /// mode 0 and (4,5,6) with mode 1. Returns false on end of input, on a number that will not
        /// convert, or on any other token kind.
        /// </summary>
        private bool ReadData(FormatReader reader, FormatToken dataToken)
        {
            // Clearing first means a second DATA block replaces the earlier records instead of
            // appending to them.
            if (_records!.Count != 0)
                _records.Clear();

            var result = true;
            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer!;

            // Peek leaves the token in place, so when no block follows nothing is consumed and the
            // caller reports the failure.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
                return false;

            // The DATA word is relabelled as the block keyword before being stored, so stored
            // tokens classify it by role.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;

            var blockStart = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens!.Add(dataToken);
                parser.Tokens.Add(blockStart);
            }

            FormatToken? token;
            // coordinatePart steps 0 to 3 through each group. A trailing partial group, such as
            // two leftover numbers, never reaches the Add and is lost when the block ends.
            var coordinatePart = 0;
            double x = 0;
            double y = 0;
            double z = 0;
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
                        // record, and reading of the outer block continues.
                        tokenizer.NextDataBlockEnd();
                        break;

                    case FormatTokenKind.Number:
                        if (!token.ConvertToNumericalValue())
                        {
                            result = false;
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), token.RawValue, DataStartToken!.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(token, ErrorCondition);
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
                                z = token.NumericalValue;
                                coordinatePart++;
                                break;

                            case 3:
                                // The mode value is truncated to int before conversion, so 2.7
                                // becomes 2.
                                _records.Add(new Record(new Vec3D(x, y, z), ((int)token.NumericalValue).ConvertToSurfaceMode()));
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
        public override Vec3D GetCoordinate(int index) => _records![index].Coordinate;
        /// <summary>
        /// Only X and Y are made non-negative and Z keeps its sign, so (-5,3,-2) gives (5,3,-2).
        /// </summary>
        public override Vec3D GetAbsCoordinate(int index) => new Vec3D(Math.Abs(_records![index].Coordinate.X), Math.Abs(_records![index].Coordinate.Y), _records![index].Coordinate.Z);
        public override Vec3D GetAbsCoordinate(int index, double defaultZ)
        {
            var z = _records![index].Coordinate.Z;

            // A Z exactly equal to the element's NullValue counts as missing and is replaced by
            // defaultZ.
            if (z == NullValue)
                z = defaultZ;

            return new Vec3D(Math.Abs(_records![index].Coordinate.X), Math.Abs(_records![index].Coordinate.Y), z);
        }

        public override double[] GetCoordinateArray()
        {
            var count = _records!.Count;

            // If the string is closed, let's drop the last point
            // in order to preserve vertex count

            if (IsClosed)
                count--;

            // The layout is x0,y0,z0,x1,... For five records whose last equals the first, count
            // becomes 4 and the array holds 12 values.
            var result = new double[count * 3];
            var n = 0;

            for (var i = 0; i < count; i++)
            {
                result[n] = _records[i].Coordinate.X;
                result[n + 1] = _records[i].Coordinate.Y;
                result[n + 2] = _records[i].Coordinate.Z;
                n += 3;
            }

            return result;
        }

        public override double[] GetCoordinateArray(double defaultZ)
        {
            var count = _records!.Count;

            // If the string is closed, let's drop the last point
            // in order to preserve vertex count

            if (IsClosed)
                count--;

            var result = new double[count * 3];
            var n = 0;

            for (var i = 0; i < count; i++)
            {
                var z = _records[i].Coordinate.Z;

                if (z == NullValue)
                    z = defaultZ;

                result[n] = _records[i].Coordinate.X;
                result[n + 1] = _records[i].Coordinate.Y;
                result[n + 2] = z;
                n += 3;
            }

            return result;
        }

        public override double[] GetAbsCoordinateArray()
        {
            var count = _records!.Count;

            // If the string is closed, let's drop the last point
            // in order to preserve vertex count

            if (IsClosed)
                count--;

            var result = new double[count * 3];
            var n = 0;

            for (var i = 0; i < count; i++)
            {
                result[n] = Math.Abs(_records[i].Coordinate.X);
                result[n + 1] = Math.Abs(_records[i].Coordinate.Y);
                result[n + 2] = _records[i].Coordinate.Z;
                n += 3;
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
            var n = 0;

            for (var i = 0; i < count; i++)
            {
                var z = _records[i].Coordinate.Z;

                if (z == NullValue)
                    z = defaultZ;

                result[n] = Math.Abs(_records[i].Coordinate.X);
                result[n + 1] = Math.Abs(_records[i].Coordinate.Y);
                result[n + 2] = z;
                n += 3;
            }

            return result;
        }

        public override double[] GetAbsCoordinateAsArray(int index, double defaultZ)
        {
            var result = new double[3];
            var z = _records![index].Coordinate.Z;

            if (z == NullValue)
                z = defaultZ;

            result[0] = Math.Abs(_records![index].Coordinate.X);
            result[1] = Math.Abs(_records![index].Coordinate.Y);
            result[2] = z;

            return result;
        }

        #endregion
        #region Miscellaneous Methods

        /// <summary>
        /// Checks that the records can form a feature for the target and sets ErrorCondition on
        /// each rejection. An unrecognised target returns false without setting a message.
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
                    // For this target, Point breaklines pass with a single record, while every
                    // other breakline type needs at least two points.
                    if (Breakline != BreaklineType.Point)
                    {
                        if (_records.Count < 2)
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                            return false;
                        }

                        // A closed string of two records is the same point twice and leaves no
                        // segment.
                        if (IsClosed && _records.Count == 2)
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringClosedTwoPoints");
                            return false;
                        }
                    }

                    return true;

                case BuildTargetType.Dynamite:
                    // This target needs two points whatever the breakline type.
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
        /// Appends the base description, then one line per record with its index, X, Y, Z and the
        /// mode in quotes.
        /// </summary>
        public override string AsString()
        {
            var result = new StringBuilder();

            result.Append(base.AsString());

            result.Append("\nRecords:\n");

            for (var i = 0; i < _records!.Count; i++)
            {
                var r = _records[i];
                result.AppendFormat("{0}: {1}, {2}, {3}, '{4}'\n", i, r.Coordinate.X, r.Coordinate.Y, r.Coordinate.Z, r.Mode);
            }

            return result.ToString();
        }

        #endregion
    }
}
