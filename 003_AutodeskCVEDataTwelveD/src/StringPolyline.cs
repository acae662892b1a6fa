using System.Collections.Generic;
using System;
using System.Text;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// A Polyline or Closed-Polyline with annotation.
    /// </summary>
    public class StringPolyline : StringElement
    {
        /// <summary>
        /// Records in the Polyline element.
        /// </summary>
        public struct Record
        {
            /// <summary>
            /// 3D position of the start of this record.
            /// </summary>
            public Vec3D Coordinate;

            /// <summary>
            /// Radius of the circle that is being approximated.
            /// </summary>
            public double Radius;

            /// <summary>
            /// Used when specifying a polygonal approximation of a circle or
            /// arc. Circles are drawn as tangents out of each point, whereas
            /// an arc is bent to make the arc pass through all 3 points.
            /// </summary>
            public bool Bulge;

            /// <summary>
            /// Initialize
            /// </summary>
            /// <param name="coordinate"></param>
            /// <param name="radius"></param>
            /// <param name="bulge"></param>
            public Record(Vec3D coordinate, double radius, bool bulge)
            {
                Coordinate = coordinate;
                Radius = radius;
                Bulge = bulge;
            }
        }

        List<Record> _records;

        public IList<Record> Records => _records;
        public bool ReadClosed { get; set; }
        public bool Closed { get; set; }

        /// <summary>
        /// Element type.
        /// </summary>
        public override StringElementType ElementType => StringElementType.Polyline;

        /// <summary>
        /// If the string has all required information, and is supported, true.
        /// If unsupported data, or missing required data, false.
        /// </summary>
        public override bool IsSupported => true;

        /// <summary>
        /// True if closed polyline.
        /// </summary>
        public override bool IsClosed
        {
            get
            {
                if (ReadClosed)
                    return Closed;

                if (_records.Count < 2)
                    return false;

                if (_records[0].Coordinate.X == _records[Records.Count - 1].Coordinate.X
                 && _records[0].Coordinate.Y == _records[Records.Count - 1].Coordinate.Y
                 && _records[0].Coordinate.Z == _records[Records.Count - 1].Coordinate.Z)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Gets number of records.
        /// </summary>
        public override int RecordCount => _records.Count;

        /// <summary>
        /// Gets 2d boundary around string. If there are no records in string,
        /// returns null.
        /// </summary>
        public override Boundary Boundary2D
        {
            get
            {
                if (_records.Count == 0)
                    return null;

                Boundary boundary = new Boundary();

                foreach (Record rec in _records)
                    boundary.Apply(rec.Coordinate);

                return boundary;
            }
        }

        public StringPolyline()
        { Initialize(); }

        /// <summary>
        /// Construct a string preparing it for reading. The passed in tokens
        /// are the first and last tokens of the string. All other information
        /// within the token range gets parsed.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="nullValue"></param>
        /// <param name="breaklineType"></param>
        /// <param name="colorName"></param>
        /// <param name="styleName"></param>
        public StringPolyline(string name, FormatToken start, FormatToken end,
                              double nullValue, BreaklineType breaklineType,
                              string colorName, string styleName)
            : base(name, start, end, nullValue, breaklineType, colorName, styleName)
        { Initialize(); }

        void Initialize()
        {
            _records = new List<Record>();
        }

        private bool LastRepeatsFirst()
        {
            int last = _records.Count - 1;
            return last > 0
                && _records[0].Coordinate.X == _records[last].Coordinate.X
                && _records[0].Coordinate.Y == _records[last].Coordinate.Y
                && _records[0].Coordinate.Z == _records[last].Coordinate.Z;
        }

        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    _records.Clear();
                    _records = null;
                }

                base.Dispose(disposing);
                Disposed = true;
            }
        }

        /// <summary>
        /// If the string or string collection contains data, resources, etc.
        /// wraps some of those things up in a bow. Also called during normal
        /// destruction.
        /// </summary>
        public override void Cleanup()
        {
            _records.Clear();
            base.Cleanup();
        }

        /// <summary>
        /// Forward reading this type of string. Parse beginning with the first
        /// token in the string, and no further. When parse has completed here,
        /// return so that outer parsing process may continue.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="buildTarget"></param>
        /// <returns>True if string information was sufficient to build element.
        /// Otherwise returns false.</returns>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            FormatParser parser = reader.Parser;
            FormatTokenizer tokzr = parser.Tokenizer;
            tokzr.Start(DataStartToken, DataEndToken);

            FormatToken token = null;
            FormatToken keyToken = null;

            for (;;)
            {
                // Grab token
                token = tokzr.NextWithinDepth();

                // Check for validity
                bool badToken = false;

                switch (token.Kind)
                {
                    // Got to the end of the element. There is no terminating token.
                    case FormatTokenKind.EOF:
                        if (parser.IsStoringTokens)
                            parser.Tokens.Add(token);
                        goto BUILD_STRING;

                    // Word is the most common. Switch on value of word.
                    case FormatTokenKind.Word:
                        string keyWord = token.RawValue.ToUpperInvariant();
                        switch (keyWord)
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
                                ReadBaseToken(token, parser, keyWord);
                                break;

                            // Bool type switches
                            case "CLOSED":
                                keyToken = parser.HandOffKeyValPairKeywordComplexBoolean(token, FormatTokenKind.KeyValPairClosed);
                                if (keyToken != null)
                                { Closed = keyToken.BooleanValue; ReadClosed = true; }
                                break;

                            // Data. Note that zero is valid.
                            case "DATA":
                                if (ReadData(reader, token))
                                    break;

                                token.IsUnexpected = true;
                                token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                                       DataStartToken.Line, DataStartToken.Column);
                                goto BUILD_STRING;

                            default:
                                token.IsUnexpected = true;
                                token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                                       token.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(token);
                                break;
                        }
                        break;

                    // Unknown other tokens
                    default:
                        badToken = true;
                        break;
                }

                if (badToken)
                {
                    token.IsUnexpected = true;
                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"),
                                           token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token);
                }
            }

        BUILD_STRING:
            tokzr.Stop();
            return CanBuild(buildTarget);
        }

        private bool ReadData(FormatReader reader, FormatToken dataToken)
        {
            // Cleanup any previous data
            if (_records.Count != 0)
                _records.Clear();

            FormatParser parser = reader.Parser;
            FormatTokenizer tokzr = parser.Tokenizer;

            // Go to the data block
            var token = tokzr.Peek();
            if (token.Kind != FormatTokenKind.DataBlockStart)
                return false;

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;
            token = tokzr.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(token);
            }

            // Get data
            bool encounteredErrors = false;
            double x = 0, y = 0, z = 0, radius = 0;
            int valueType = 0;   // 0=x, 1=y, 2=z, 3=radius, 4=bulge

            // Get the next token
            for (;;)
            {
                token = tokzr.Next();
                switch (token.Kind)
                {
                     case FormatTokenKind.EOF:
                        encounteredErrors = true;
                        token.IsUnexpected = true;
                        token.ErrorCondition = ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(token);
                        goto BREAK_OUT;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                            parser.Tokens.Add(token);
                        goto BREAK_OUT;

                    case FormatTokenKind.DataBlockStart:
                        tokzr.NextDataBlockEnd();
                        break;

                    // Normal data token. Add to data members as numerical or boolean
                    case FormatTokenKind.Number:
                        {
                            if (!token.ConvertToNumericalValue())
                            {
                                encounteredErrors = true;
                                ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"),
                                                 token.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.HandleUnexpectedToken(token);
                                goto BREAK_OUT;
                            }

                            switch (valueType)
                            {
                                case 0: x = token.NumericalValue; ++valueType; break;
                                case 1: y = token.NumericalValue; ++valueType; break;
                                case 2: z = token.NumericalValue; ++valueType; break;
                                case 3: radius = token.NumericalValue; ++valueType; break;
                                case 4:
                                    {
                                        if (!token.ConvertToBooleanValue())
                                        {
                                            encounteredErrors = true;
                                            parser.HandleUnexpectedToken(token, Localizer.GetString("TokErrBooleanConversionFailure"));
                                            ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                                                             token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                                            parser.StoreBadToken(token);
                                            goto BREAK_OUT;
                                        }

                                        var record = new Record(new Vec3D(x, y, z), radius, token.BooleanValue);
                                        _records.Add(record);

                                        valueType = 0;
                                        break;
                                    }
                            }

                            if (parser.IsStoringTokens)
                            {
                                token.SpecificKind = FormatTokenKind.Value;
                                parser.Tokens.Add(token);
                            }
                            break;
                        }

                    default:
                        encounteredErrors = true;
                        token.IsUnexpected = true;
                        token.ErrorCondition = ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                                               token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        goto BREAK_OUT;
                }
            }

        BREAK_OUT:
            return !encounteredErrors;
        }

        /// <summary>
        /// Get coordinate from string at given index. Does not
        /// perform any absolute value conversions.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override Vec3D GetCoordinate(int index)
        {
            return _records[index].Coordinate;
        }

        /// <summary>
        /// Get coordinate from string at given index. Converts
        /// X and Y to absolute value.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override Vec3D GetAbsCoordinate(int index)
        {
            return new Vec3D(Math.Abs(_records[index].Coordinate.X),
                             Math.Abs(_records[index].Coordinate.Y),
                             _records[index].Coordinate.Z);
        }

        /// <summary>
        /// Get coordinate from string at given index. Converts
        /// X and Y to absolute value. In the event the Z value
        /// of the record is null, it is replaced with the given
        /// 'defaultZ' value.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override Vec3D GetAbsCoordinate(int index, double defaultZ)
        {
            double z = _records[index].Coordinate.Z;
            if (z == NullValue)
                z = defaultZ;

            return new Vec3D(Math.Abs(_records[index].Coordinate.X),
                             Math.Abs(_records[index].Coordinate.Y),
                             z);
        }

        /// <summary>
        /// Retrieve coordinates from records as an array of values.
        /// </summary>
        /// <returns></returns>
        public override double[] GetCoordinateArray()
        {
            int count = _records.Count;
            if (IsClosed && LastRepeatsFirst())
                --count;

            double[] coordinates = new double[count * 3];

            for (int i = 0, j = 0; i < count; ++i, j += 3)
            {
                coordinates[j + 0] = _records[i].Coordinate.X;
                coordinates[j + 1] = _records[i].Coordinate.Y;
                coordinates[j + 2] = _records[i].Coordinate.Z;
            }

            return coordinates;
        }

        /// <summary>
        /// Retrieve coordinates from records as an array of values.
        /// </summary>
        /// <returns></returns>
        public override double[] GetCoordinateArray(double defaultZ)
        {
            int count = _records.Count;
            if (IsClosed && LastRepeatsFirst())
                --count;

            double[] coordinates = new double[count * 3];

            for (int i = 0, j = 0; i < count; ++i, j += 3)
            {
                double z = _records[i].Coordinate.Z;
                if (z == NullValue)
                    z = defaultZ;

                coordinates[j + 0] = _records[i].Coordinate.X;
                coordinates[j + 1] = _records[i].Coordinate.Y;
                coordinates[j + 2] = z;
            }

            return coordinates;
        }

        /// <summary>
        /// Retrieve absolute coordinates from records as an array of values.
        /// </summary>
        /// <returns></returns>
        public override double[] GetAbsCoordinateArray()
        {
            int count = _records.Count;
            if (IsClosed && LastRepeatsFirst())
                --count;

            double[] coordinates = new double[count * 3];

            for (int i = 0, j = 0; i < count; ++i, j += 3)
            {
                coordinates[j + 0] = Math.Abs(_records[i].Coordinate.X);
                coordinates[j + 1] = Math.Abs(_records[i].Coordinate.Y);
                coordinates[j + 2] = _records[i].Coordinate.Z;
            }

            return coordinates;
        }

        /// <summary>
        /// Retrieve absolute coordinates from records as an array of values.
        /// </summary>
        /// <returns></returns>
        public override double[] GetAbsCoordinateArray(double defaultZ)
        {
            int count = _records.Count;
            if (IsClosed && LastRepeatsFirst())
                --count;

            double[] coordinates = new double[count * 3];

            for (int i = 0, j = 0; i < count; ++i, j += 3)
            {
                double z = _records[i].Coordinate.Z;
                if (z == NullValue)
                    z = defaultZ;

                coordinates[j + 0] = Math.Abs(_records[i].Coordinate.X);
                coordinates[j + 1] = Math.Abs(_records[i].Coordinate.Y);
                coordinates[j + 2] = z;
            }

            return coordinates;
        }

        /// <summary>
        /// Retrieve absolute coordinates from records as an array of length 3.
        /// </summary>
        /// <returns></returns>
        public override double[] GetAbsCoordinateAsArray(int index, double defaultZ)
        {
            double[] coordinates = new double[3];

            double z = _records[index].Coordinate.Z;
            if (z == NullValue)
                z = defaultZ;

            coordinates[0] = Math.Abs(_records[index].Coordinate.X);
            coordinates[1] = Math.Abs(_records[index].Coordinate.Y);
            coordinates[2] = z;

            return coordinates;
        }

        /// <summary>
        /// If the string has been read and contains sufficient information
        /// to build, return true. Otherwise return false.
        /// </summary>
        /// <returns></returns>
        public override bool CanBuild(BuildTargetType target)
        {
            // Generic rules. Applies to all targets.
            if (_records.Count == 0)
            {
                ErrorCondition = Localizer.GetString("ElmErrStringHasNoRecords");
                return false;
            }

            // Check by target
            switch (target)
            {
                case BuildTargetType.AutodeskCivil3D:
                    if (Breakline != BreaklineType.Point)
                    {
                        if (_records.Count < 2)
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                            return false;
                        }
                        if (IsClosed && _records.Count == 2) // it IS possible to have a closed Polyline/String with TWO points.
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringClosedTwoPoints");
                            return false;
                        }
                    }
                    return true;

                case BuildTargetType.Dynamite:
                    if (_records.Count < 2)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                        return false;
                    }
                    if (IsClosed && _records.Count == 2) // it IS possible to have a closed Polyline/String with TWO points.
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
        /// Get string representation. This version gets as much information
        /// as possible and constructs a string. Useful for debugging purposes.
        /// </summary>
        /// <returns></returns>
        public override string AsString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.AsString());
            sb.AppendFormat("Closed : {0}/{1}\n", Closed, ReadClosed);

            sb.Append("\nRecords:\n");
            for (int i = 0; i < _records.Count; ++i)
            {
                var rec = _records[i];
                sb.AppendFormat("{0}: {1}, {2}, {3}, {4}, {5}\n", i, rec.Coordinate.X, rec.Coordinate.Y,
                                rec.Coordinate.Z, rec.Radius, rec.Bulge);
            }
            return sb.ToString();
        }
    }
}
