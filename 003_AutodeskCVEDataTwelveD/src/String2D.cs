using System;
using System.Collections.Generic;
using System.Text;
using Ignytion.Math.Geometry2D;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveD 
{
    /// <summary>
    /// String element with 2D points and a single Z value
    /// </summary>
    /// <seealso cref="Autodesk.CVE.Data.TwelveD.StringElement" />
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public class String2D : StringElement
    {
        #region Members

        private List<Vec2D> _records;

        #endregion

        #region Public Accessors

        /// <summary>
        /// Gets or sets a value indicating whether there were any Z values read.
        /// </summary>
        public bool ReadZ { get; set; }

        /// <summary>
        /// Gets or sets the Z value shared by all records.
        /// </summary>
        public double Z { get; set; }

        /// <summary>
        /// Gets the data records
        /// </summary>
        /// <value>The records.</value>
        public IList<Vec2D> Records
        {
            get
            {
                return _records;
            }
        }

        /// <summary>
        /// Gets the type of the string element.
        /// </summary>
        /// <value>The type of the element.</value>
        public override StringElementType ElementType
        {
            get
            {
                return StringElementType.String2D;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is supported.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has the same start and end points
        /// </summary>
        public override bool IsClosed
        {
            get
            {
                if (_records.Count < 2)
                    return false;

                if (_records[0].X == _records[this.Records.Count - 1].X)
                    if (_records[0].Y == _records[this.Records.Count - 1].Y)
                        return true;

                return false;
            }
        }

        /// <summary>
        /// Gets the number of records in this element
        /// </summary>
        public override int RecordCount
        {
            get
            {
                return _records.Count;
            }
        }

        /// <summary>
        /// Gets the 2D boundary.
        /// </summary>
        /// <value>The 2D boundary or null.</value>
        public override Boundary Boundary2D
        {
            get
            {
                if (_records.Count == 0)
                    return null;

                Boundary ret = new Boundary();

                foreach (Vec2D rec in _records)
                {
                    ret.Apply(rec);
                }

                return ret;
            }
        }

        #endregion

        #region Construction / Cleanup

        /// <summary>
        /// Initializes a new instance of the <see cref="String2D"/> class.
        /// </summary>
        public String2D()
            :
            base()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="String2D"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="start">The start token.</param>
        /// <param name="end">The end token.</param>
        /// <param name="nullValue">The null value.</param>
        /// <param name="breaklineType">Type of the breakline.</param>
        /// <param name="colorName">The string color.</param>
        /// <param name="styleName">The string style.</param>
        public String2D(string name,
            FormatToken start,
            FormatToken end,
            double nullValue,
            BreaklineType breaklineType,
            string colorName,
            string styleName)
            :
            base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            Initialize();
        }

        private void Initialize()
        {
            _records = new List<Vec2D>();
        }

        /// <summary>
        /// Releases the unmanaged resources used by this instance and optionally releases
        /// the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release unmanaged resources only.</param>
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
        /// Clears the records and cleans up the element.
        /// </summary>
        public override void Cleanup()
        {
            _records.Clear();
            base.Cleanup();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// By using the passed in format reader, read an entire Object
        /// starting with the BeginObject token.
        /// </summary>
        /// <param name="reader">The format reader.</param>
        /// <param name="buildTarget">The desired build target</param>
        /// <returns>true or false.</returns>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            // confine ourselves to within our boundaries
            tokenizer.Start(DataStartToken, DataEndToken);

            Z = parser.DefaultZValue;

            FormatToken tok = null;
            FormatToken over = null;

            while (true)
            {
                // next token within our subblock
                tok = tokenizer.NextWithinDepth();

                switch (tok.Kind)
                {
                    case FormatTokenKind.EOF:
                        if (parser.IsStoringTokens)
                            parser.Tokens.Add(tok);
                        goto cleanup;

                    case FormatTokenKind.Word:
                        {
                            string upw = tok.RawValue.ToUpperInvariant();
                            switch (upw)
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
                                    ReadBaseToken(tok, parser, upw);
                                    break;

                                case "Z":
                                    {
                                        over = parser.HandOffKeyValPairKeywordNumber(tok, FormatTokenKind.KeyValPairZ);
                                        if (over != null)
                                        {
                                            Z = over.NumericalValue;
                                            ReadZ = true;
                                        }
                                        // else intentionally dropped token
                                    }
                                    break;

                                case "DATA":
                                    if (!ReadData(reader, tok))
                                    {
                                        tok.IsUnexpected = true;
                                        tok.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                            DataStartToken.Line,
                                            DataStartToken.Column);
                                        goto cleanup;
                                    }
                                    break;

                                default:
                                    tok.IsUnexpected = true;
                                    tok.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                        tok.RawValue,
                                        DataStartToken.Line,
                                        DataStartToken.Column);
                                    parser.StoreBadToken(tok);
                                    break;

                            } // end switch
                        }
                        break;

                    default:
                        tok.IsUnexpected = true;
                        tok.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"),
                            tok.Kind,
                            tok.RawValue,
                            DataStartToken.Line,
                            DataStartToken.Column);
                        parser.StoreBadToken(tok);
                        break;
                } // end switch
            } // end while

        cleanup:
            tokenizer.Stop();

            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Read the DATA section
        /// </summary>
        /// <param name="reader">The format reader</param>
        /// <param name="dataToken">The DATA token</param>
        /// <returns>Success or failure.</returns>
        private bool ReadData(FormatReader reader, FormatToken dataToken)
        {
            if (_records.Count != 0)
                _records.Clear();

            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
                return false;

            // convert the DATA token to a keyword!
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;
            FormatToken startBlockToken = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(startBlockToken);
            }

            bool inError = false;

            int step = 0;
            double x = 0;

            FormatToken tok;

            while (true)
            {
                tok = tokenizer.Next();

                switch (tok.Kind)
                {
                    case FormatTokenKind.EOF:
                    case FormatTokenKind.DataBlockEnd:
                        if (tok.Kind == FormatTokenKind.EOF)
                        {
                            inError = true;
                            tok.IsUnexpected = true;
                            tok.ErrorCondition = ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");

                            parser.StoreBadToken(tok);
                        }
                        else
                        {
                            if (parser.IsStoringTokens)
                                parser.Tokens.Add(tok);
                        }

                        goto cleanup;

                    case FormatTokenKind.DataBlockStart:
                        tokenizer.NextDataBlockEnd();
                        break;

                    case FormatTokenKind.Number:
                        {
                            if (!tok.ConvertToNumericalValue())
                            {
                                inError = true;
                                ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"),
                                    tok.RawValue,
                                    DataStartToken.Line,
                                    DataStartToken.Column);

                                parser.HandleUnexpectedToken(tok);

                                goto cleanup;
                            }

                            switch (step)
                            {
                                case 0: // X
                                    x = tok.NumericalValue;
                                    step++;
                                    break;

                                case 1: // Y
                                    _records.Add(new Vec2D(x, tok.NumericalValue));
                                    step = 0;
                                    break;
                            }

                            // if enabled, ADD the data values, NOT the block/block_end tokens.
                            if (parser.IsStoringTokens)
                            {
                                tok.SpecificKind = FormatTokenKind.Value;
                                parser.Tokens.Add(tok);
                            }
                        }
                        break;

                    default:
                        inError = true;
                        tok.IsUnexpected = true;
                        tok.ErrorCondition = ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), tok.Kind,
                            tok.RawValue,
                            DataStartToken.Line,
                            DataStartToken.Column);

                        parser.StoreBadToken(tok);
                        goto cleanup;

                } // end switch tok.Kind
            } // end while

        cleanup:
            return !inError;
        }

        /// <summary>
        /// Get the specified coordinate as a Vec3D
        /// </summary>
        /// <param name="index">index.</param>
        /// <returns>Coordinate</returns>
        public override Vec3D GetCoordinate(int index)
        {
            return new Vec3D(_records[index].X, _records[index].Y, Z);
        }

        /// <summary>
        /// Get the specified coordinate as a Vec3D with absolute X and Y
        /// </summary>
        /// <param name="index">index.</param>
        /// <returns>Coordinate</returns>
        public override Vec3D GetAbsCoordinate(int index)
        {
            return new Vec3D(Math.Abs(_records[index].X), Math.Abs(_records[index].Y), Z);
        }

        /// <summary>
        /// Get the specified coordinate as a Vec3D with absolute X and Y
        /// </summary>
        /// <param name="index">index.</param>
        /// <param name="defaultZ">The default Z value.</param>
        /// <returns>Coordinate</returns>
        public override Vec3D GetAbsCoordinate(int index, double defaultZ)
        {
            double tz = Z;
            if (tz == NullValue)
                tz = defaultZ;

            return new Vec3D(Math.Abs(_records[index].X), Math.Abs(_records[index].Y), tz);
        }

        /// <summary>
        /// Get all the coordinates as an unrolled double[X*3]
        /// </summary>
        /// <returns>double[X*3]</returns>
        public override double[] GetCoordinateArray()
        {
            int count = _records.Count;
            if (IsClosed)
                count--;

            double[] ret = new double[count * 3];

            int j = 0;
            int d = 0;
            while (j < count)
            {
                ret[d] = _records[j].X;
                ret[d + 1] = _records[j].Y;
                ret[d + 2] = Z;

                j++;
                d += 3;
            }

            return ret;
        }

        /// <summary>
        /// Get all the coordinates as an unrolled double[X*3]
        /// </summary>
        /// <param name="defaultZ">The default z.</param>
        /// <returns>double[X*3]</returns>
        public override double[] GetCoordinateArray(double defaultZ)
        {
            int count = _records.Count;
            if (IsClosed)
                count--;

            double[] ret = new double[count * 3];

            int j = 0;
            int d = 0;
            while (j < count)
            {
                double tz = Z;
                if (tz == NullValue)
                    tz = defaultZ;

                ret[d] = _records[j].X;
                ret[d + 1] = _records[j].Y;
                ret[d + 2] = tz;

                j++;
                d += 3;
            }

            return ret;
        }

        /// <summary>
        /// Get all the coordinates as an unrolled double[X*3]
        /// </summary>
        /// <returns>double[X*3]</returns>
        public override double[] GetAbsCoordinateArray()
        {
            int count = _records.Count;
            if (IsClosed)
                count--;

            double[] ret = new double[count * 3];

            int j = 0;
            int d = 0;
            while (j < count)
            {
                ret[d] = Math.Abs(_records[j].X);
                ret[d + 1] = Math.Abs(_records[j].Y);
                ret[d + 2] = Z;

                j++;
                d += 3;
            }

            return ret;
        }

        /// <summary>
        /// Get all the coordinates as an unrolled double[X*3]
        /// </summary>
        /// <param name="defaultZ">The default z.</param>
        /// <returns>double[X*3]</returns>
        public override double[] GetAbsCoordinateArray(double defaultZ)
        {
            int count = _records.Count;
            if (IsClosed)
                count--;

            double[] ret = new double[count * 3];

            int j = 0;
            int d = 0;
            while (j < count)
            {
                double tz = Z;
                if (tz == NullValue)
                    tz = defaultZ;

                ret[d] = Math.Abs(_records[j].X);
                ret[d + 1] = Math.Abs(_records[j].Y);
                ret[d + 2] = tz;

                j++;
                d += 3;
            }

            return ret;
        }

        /// <summary>
        /// Gets the specified coordinate as an array.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="defaultZ">The default z.</param>
        /// <returns></returns>
        public override double[] GetAbsCoordinateAsArray(int index, double defaultZ)
        {
            double[] ret = new double[3];

            double tz = Z;
            if (tz == NullValue)
                tz = defaultZ;

            ret[0] = Math.Abs(_records[index].X);
            ret[1] = Math.Abs(_records[index].Y);
            ret[2] = tz;

            return ret;
        }

        /// <summary>
        /// Can this element be built in the desired target.
        /// </summary>
        /// <param name="target">The target build type</param>
        /// <returns>true or false</returns>
        public override bool CanBuild(BuildTargetType target)
        {
            if (_records.Count == 0)
            {
                // cannot have a string with no records
                ErrorCondition = Localizer.GetString("ElmErrStringHasNoRecords");
                return false;
            }

            switch (target)
            {
                case BuildTargetType.AutodeskCivil3D:

                    if (Breakline != BreaklineType.Point)
                    {
                        // cannot build a string until it has two xyz values
                        if (_records.Count < 2)
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                            return false;
                        }

                        // cannot build a string with two identical points
                        if (IsClosed && _records.Count == 2)
                        {
                            ErrorCondition = Localizer.GetString("ElmErrStringClosedTwoPoints");
                            return false;
                        }
                    }

                    return true;

                case BuildTargetType.Dynamite:

                    // cannot build a string until it has two xyz values
                    if (_records.Count < 2)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrStringFewerThanTwoRecords");
                        return false;
                    }

                    // cannot build a string with two identical points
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
        /// Represent this object exactly as string
        /// </summary>
        /// <returns>The string</returns>
        public override string AsString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(base.AsString());

            sb.AppendFormat("Z : {0} (read:{1})\n", Z, ReadZ);

            sb.Append("\nRecords:\n");
            for (int i = 0; i < _records.Count; i++)
            {
                Vec2D rec = _records[i];
                sb.AppendFormat("{0}: {1}, {2}\n", i, rec.X, rec.Y);
            }

            return sb.ToString();
        }

        #endregion
    } // end class String2D
} // end namespace Autodesk.CVE.Data.TwelveD
