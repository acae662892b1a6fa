/*
 * Holds a triangulated surface read from a keyword-based text format: a vertex list, triangles
 * stored as zero-based index triples, optional per-face colour strings, and a group of input
 * options, each paired with a flag that records whether it was present. Read steps the tokenizer
 * through the element's data range. It hands common keywords to the base class and sends the
 * POINTS, TRIANGLES, COLOURS and INPUT blocks to private readers; INPUT's reader in turn reads
 * option pairs and a nested MODELS block. Each block reader clears its target list, requires a
 * block-start token, and consumes tokens up to the block end. When the parser is storing tokens,
 * each reader re-tags the keyword and value tokens and appends them to the parser's list. CanBuild
 * then checks the collected counts, and the coordinate accessors and AsString expose the stored
 * data. Two small extension classes map text to breakline and spiral enum values, with a fallback
 * for anything unrecognised.
 */
using System.Collections.Generic;
using System.Text;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// Defines the string format resulting from a triangulation operation.
    /// </summary>
    public class StringTin : StringElement
    {
        #region Private Fields

        /// <summary>
        /// Triangles in the order read; each holds zero-based positions into _points, already
        /// shifted down from the one-based numbers in the file.
        /// </summary>
        private List<FaceRecord> _faces;
        /// <summary>
        /// Vertices in file order, so a face index of 0 refers to the first point read.
        /// </summary>
        private List<Vec3D> _points;
        /// <summary>
        /// Raw colour text, one entry per face when present; CanBuild rejects a non-empty list
        /// whose length differs from the face count.
        /// </summary>
        private List<string> _colors;
        /// <summary>
        /// Names gathered from a MODELS block nested inside INPUT; they are kept as raw text.
        /// </summary>
        private List<string> _modelNames;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the faces.
        /// </summary>
        public IList<FaceRecord> Faces { get => _faces; }

        /// <summary>
        /// Gets the points.
        /// </summary>
        public IList<Vec3D> Points { get => _points; }

        /// <summary>
        /// Gets the colors.
        /// </summary>
        public IList<string> Colors { get => _colors; }

        /// <summary>
        /// Gets or sets a value indicating whether to use input data tags.
        /// </summary>
        public bool UseInputData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether preserve strings was read.
        /// </summary>
        public bool ReadPreserveStrings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to preserve strings.
        /// </summary>
        public bool PreserveStrings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether bubbles was read.
        /// </summary>
        public bool ReadRemoveBubbles { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to remove bubbles.
        /// </summary>
        public bool RemoveBubbles { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether weed tin was read.
        /// </summary>
        public bool ReadWeedTin { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to weed tin.
        /// </summary>
        public bool WeedTin { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to read triangle data directions.
        /// </summary>
        public bool ReadTriangleData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to output triangle data directions.
        /// </summary>
        public bool TriangleData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether sort tin was read.
        /// </summary>
        public bool ReadSortTin { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to sort tin.
        /// </summary>
        public bool SortTin { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether cell method was read.
        /// </summary>
        public bool ReadCellMethod { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use cell method.
        /// </summary>
        public bool CellMethod { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the view name was read.
        /// </summary>
        public bool ReadViewName { get; set; }

        /// <summary>
        /// Gets or sets the view name.
        /// </summary>
        public string ViewName { get; set; }

        /// <summary>
        /// Gets the model names.
        /// </summary>
        public IList<string> ModelNames { get => _modelNames; }

        #endregion

        #region Public Fields

        /// <summary>
        /// Defines the face record structure.
        /// </summary>
        public struct FaceRecord
        {
            /// <summary>
            /// Zero-based index into Points; ReadTriangles stores the file value minus one, so a
            /// file value of 1 becomes 0.
            /// </summary>
            public int IndexA;
            public int IndexB;
            public int IndexC;

            /// <summary>
            /// Stores the three indices exactly as given, with no check against the size of the
            /// point list.
            /// </summary>
            public FaceRecord(int a, int b, int c)
            {
                IndexA = a;
                IndexB = b;
                IndexC = c;
            }
        }

        #endregion

        #region Public Overriden Properties

        /// <summary>
        /// Gets the element type.
        /// </summary>
        public override StringElementType ElementType => StringElementType.Tin;

        /// <summary>
        /// Gets a value indicating whether the object is supported.
        /// </summary>
        public override bool IsSupported => true;

        /// <summary>
        /// Gets the boundary.
        /// </summary>
        public override Boundary Boundary2D
        {
            // Returns null for an empty point list, so callers must test for null before using the
            // bounds.
            get
            {
                if (_points.Count == 0)
                {
                    return null;
                }

                // The bounds start empty and grow through Apply for each vertex in turn.
                Boundary bounds = new();

                foreach (var point in _points)
                {
                    bounds.Apply(point);
                }

                return bounds;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StringTin"/> class.
        /// </summary>
        public StringTin() : base()
        {
            // The lists must exist before Read or any property is used, because none of the
            // members checks for null.
            Initialize();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="StringTin"/> class.
        /// </summary>
        /// <param name="name">The tin name.</param>
        /// <param name="start">The start token.</param>
        /// <param name="end">The end token.</param>
        /// <param name="nullValue">The null value.</param>
        /// <param name="breaklineType">The breakline type.</param>
        /// <param name="colorName">The color.</param>
        /// <param name="styleName">Name of the style.</param>
        public StringTin(string name, FormatToken start, FormatToken end, double nullValue, BreaklineType breaklineType,string colorName, string styleName) :
            base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            // Uses the same list setup as the parameterless constructor once the base class has
            // taken the header values.
            Initialize();
        }

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // Collection expressions create four empty lists that this instance owns; the public
            // properties expose these same lists rather than copies.
            _faces = [];
            _points = [];
            _colors = [];
            _modelNames = [];
        }

        #endregion

        #region Dispose Overrides

        /// <summary>
        /// Dispose unmanaged and managed resources allocated during the view. 
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The Disposed guard makes a second call do nothing, so the lists are not cleared
            // again after they have been set to null.
            if (!Disposed)
            {
                // Managed lists are released only on the explicit dispose path. After this, any
                // member that touches _faces, _points or _modelNames throws, because those fields
                // are null.
                if (disposing)
                {
                    _faces.Clear();
                    _faces = null;

                    _points.Clear();
                    _points = null;

                    _modelNames.Clear();
                    _modelNames = null;
                }

                // The base class is disposed before this instance marks itself as disposed.
                base.Dispose(disposing);

                Disposed = true;
            }
        }

        #endregion

        #region Public Overriden Methods

        /// <summary>
        /// Cleans up.
        /// </summary>
        public override void Cleanup()
        {
            // Empties all four lists but keeps the list objects, so the instance can be read
            // again. The option values and their read flags are left as they were.
            _faces.Clear();
            _points.Clear();
            _modelNames.Clear();
            _colors.Clear();

            // The base class then resets its own state.
            base.Cleanup();
        }

        /// <summary>
        /// Reads the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="buildTarget">The build target.</param>
        /// <returns>True if element was read successfully; otherwise, false.</returns>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            // The parser and tokenizer are shared with the reader that owns this element, so every
            // block reader below advances the same token position.
            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            // all the element tokens have been identified, we only need to focus on what is allowable inside this element type
            tokenizer.Start(DataStartToken, DataEndToken);

            // Declared outside the loop so that each case works on the token most recently pulled.
            FormatToken token = null;

            // Leaves only through exitLoop. That happens on end of input, or when a block reader
            // reports failure.
            while (true)
            {
                // Each token comes from the range set by Start, so the loop sees only this
                // element's contents.
                token = tokenizer.NextWithinDepth();

                switch (token.Kind)
                {
                    case FormatTokenKind.EOF:
                    {
                        // The end token is stored as well, so a stored token stream keeps its
                        // terminator.
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        goto exitLoop;
                    }

                    case FormatTokenKind.Word:
                    {
                        // Keywords are uppercased with the invariant culture so that matching
                        // ignores case the same way in every locale; for example, "points" matches
                        // POINTS.
                        string upperRawValue = token.RawValue.ToUpperInvariant();

                        switch (upperRawValue)
                        {
                            // These header keywords belong to every string element, so the base
                            // class parses them and updates its own properties.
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
                            {
                                ReadBaseToken(token, parser, upperRawValue);
                                break;
                            }

                            // On failure the error goes on the keyword token, using the element's
                            // start position, and reading of the whole element stops.
                            case "POINTS":
                            {
                                // ReadPoints consumes tokens through the closing block token, so
                                // the next loop pass resumes after the POINTS block.
                                if (ReadPoints(reader, token) == false)
                                {
                                    token.IsUnexpected = true;
                                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto exitLoop;
                                }
                                break;
                            }

                            // Triangles are turned into zero-based FaceRecords as they are read;
                            // no check against the point count is made here.
                            case "TRIANGLES":
                            {
                                if (ReadTriangles(reader, token) == false)
                                {
                                    token.IsUnexpected = true;
                                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto exitLoop;
                                }
                                break;
                            }

                            // A repeated COLOURS block replaces the earlier colour list, because
                            // ReadColors clears it first.
                            case "COLOURS":
                            {
                                if (ReadColors(reader, token) == false)
                                {
                                    token.IsUnexpected = true;
                                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto exitLoop;
                                }
                                break;
                            }

                            // INPUT holds option pairs and an optional MODELS block, all read by
                            // ReadInput.
                            case "INPUT":
                            {
                                if (ReadInput(reader, token) == false)
                                {
                                    token.IsUnexpected = true;
                                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto exitLoop;
                                }

                                // Set only after the INPUT block has been read successfully, so a
                                // failed INPUT block leaves UseInputData unchanged.
                                UseInputData = true;
                                break;
                            }

                            // An unknown word is recorded as a bad token, but reading continues
                            // with the next token.
                            default:
                            {
                                token.IsUnexpected = true;
                                token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(token);
                                break;
                            }
                        }

                        break;
                    }

                    // Any non-word token at this level, such as a number or a stray block marker,
                    // is recorded as unrecognised, and reading continues.
                    default:
                    {
                        token.IsUnexpected = true;
                        token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        break;
                    }
                }
            }

        // Both normal end of input and early exits come here, so Stop always pairs with the
        // earlier Start.
        exitLoop:
            tokenizer.Stop();

            // The result is whatever CanBuild reports on the data collected so far, so a
            // well-formed element with fewer than three points still returns false.
            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Reads the record points data.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="dataToken">The data token.</param>
        /// <returns>True if data was read successfully; otherwise, false.</returns>
        private bool ReadPoints(FormatReader reader, FormatToken dataToken)
        {
            // clear it out
            if (_points.Count != 0)
            {
                // Clearing first makes a repeated POINTS block replace the earlier points rather
                // than add to them.
                _points.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            // Peek does not consume the token, so when no block follows, the method returns false
            // without moving the tokenizer.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            // The keyword token is re-tagged as a points-block marker, and its text is dropped,
            // before it is stored.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordPointsBlock;

            // Consumes the block-start token that Peek confirmed.
            FormatToken startToken = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(startToken);
            }

            // Set on every exit path except a normal block end; the method returns its negation.
            bool badPointListEncountered = false;

            // Running coordinates for the vertex being built; currentVertex counts 0, 1, 2 to
            // choose which one the next number fills.
            double x = 0;
            double y = 0;
            double z = 0;
            int currentVertex = 0;

            while (true)
            {
                FormatToken token = tokenizer.Next();

                switch (token.Kind)
                {
                    // Reaching the end of input inside the block is a failure, and the error is
                    // stored on both the token and the element.
                    case FormatTokenKind.EOF:
                    {
                        badPointListEncountered = true;

                        ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        token.IsUnexpected = true;
                        parser.StoreBadToken(token);
                        goto exitLoop;
                    }

                    // A nested block is skipped whole, and its contents are neither stored nor
                    // counted as coordinates.
                    case FormatTokenKind.DataBlockStart:
                    {
                        tokenizer.NextDataBlockEnd();
                        break; // we only care about hitting the end of this input block
                    }

                    // The closing block token ends the loop normally, so the method returns true
                    // unless a failure was recorded before it.
                    case FormatTokenKind.DataBlockEnd:
                    {
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        goto exitLoop;
                    }

                    // Only number tokens can add coordinate values; any other kind ends the block
                    // through the default case.
                    case FormatTokenKind.Number:
                    {
                        // A number token that will not convert ends the block as a failure, and no
                        // partial vertex is added.
                        if (!token.ConvertToNumericalValue())
                        {
                            badPointListEncountered = true;
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(token); // calls StoreBadToken if required (quits on bad data)
                            goto exitLoop;
                        }

                        // Values fill X, then Y, then Z, and the third value adds the point. For
                        // example, "1 2 3 4 5 6" gives (1,2,3) and (4,5,6). A trailing group of
                        // one or two numbers is never added.
                        switch (currentVertex)
                        {
                            case 0:
                            {
                                x = token.NumericalValue;
                                currentVertex++;
                                break;
                            }
                            case 1:
                            {
                                y = token.NumericalValue;
                                currentVertex++;
                                break;
                            }
                            case 2:
                            {
                                z = token.NumericalValue;
                                // A point is added only when its Z value arrives; the counter then
                                // resets for the next triple.
                                _points.Add(new Vec3D(x, y, z));
                                currentVertex = 0;
                                break;
                            }
                        }

                        // Each accepted number is stored with the generic Value kind, after the
                        // vertex list has been updated.
                        if (parser.IsStoringTokens)
                        {
                            token.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token);
                        }

                        break;
                    }

                    // Any token kind other than a number or a block marker, such as a word, ends
                    // the points block as a failure.
                    default:
                    {
                        badPointListEncountered = true;

                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        goto exitLoop;

                    }
                }
            }

        exitLoop:
            return !badPointListEncountered;
        }

        /// <summary>
        /// Reads the record triangles data.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="dataToken">The data token.</param>
        /// <returns>True if data was read successfully; otherwise, false.</returns>
        private bool ReadTriangles(FormatReader reader, FormatToken dataToken)
        {
            // A repeated TRIANGLES block replaces the earlier faces rather than adding to them.
            if (_faces.Count != 0)
            {
                _faces.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            // Without a following block-start token, the method fails before consuming anything.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            // The keyword is re-tagged as a triangles-block marker for the stored token stream.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordTrianglesBlock;

            FormatToken startToken = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(startToken);
            }

            // Set on every exit path except a normal block end.
            bool badTriangleListEncountered = false;

            // p1 and p2 carry the first two indices across loop passes. p3 is assigned just before
            // use, so it needs no initial value.
            int p1 = 0;
            int p2 = 0;
            int p3;
            int currentVertex = 0;

            while (true)
            {
                FormatToken token = tokenizer.Next();

                switch (token.Kind)
                {
                    // End of input inside the block is a failure, marked on both the token and the
                    // element.
                    case FormatTokenKind.EOF:
                    {
                        badTriangleListEncountered = true;

                        ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        token.IsUnexpected = true;
                        parser.StoreBadToken(token);
                        goto exitLoop;
                    }

                    // A nested block is skipped through its end, and none of its contents become
                    // indices.
                    case FormatTokenKind.DataBlockStart:
                    {
                        tokenizer.NextDataBlockEnd();
                        break; // we only care about hitting the end of this input block
                    }

                    // A normal block end returns true if nothing failed earlier.
                    case FormatTokenKind.DataBlockEnd:
                    {
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        goto exitLoop;
                    }

                    // Index values must be numbers; any other token kind ends the block through
                    // the default case.
                    case FormatTokenKind.Number:
                    {
                        // A number that cannot be converted ends the block as a failure.
                        if (!token.ConvertToNumericalValue())
                        {
                            badTriangleListEncountered = true;
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(token); // calls StoreBadToken if required (quits on bad data)
                            goto exitLoop;
                        }

                        // Every third number completes a face. For example, "1 2 3 2 3 4" gives
                        // faces (0,1,2) and (1,2,3).
                        switch (currentVertex)
                        {
                            case 0:
                            {
                                // File indices start at 1, so one is subtracted. The cast
                                // truncates toward zero before the subtraction, so 2.7 becomes 2
                                // and then 1.
                                p1 = (int)token.NumericalValue - 1;
                                currentVertex++;
                                break;
                            }
                            case 1:
                            {
                                p2 = (int)token.NumericalValue - 1;
                                currentVertex++;
                                break;
                            }
                            case 2:
                            {

                                p3 = (int)token.NumericalValue - 1;
                                // The face is added as soon as its third index arrives; the
                                // indices are not range checked.
                                _faces.Add(new FaceRecord(p1, p2, p3));
                                currentVertex = 0;
                                break;
                            }
                        }

                        // Index tokens are stored as generic values after the face list has been
                        // updated.
                        if (parser.IsStoringTokens)
                        {
                            token.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token);
                        }

                        break;
                    }

                    // Any token kind that cannot be an index ends the block as a failure.
                    default:
                    {
                        badTriangleListEncountered = true;

                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        goto exitLoop;

                    }
                }
            }

        exitLoop:
            return !badTriangleListEncountered;
        }

        /// <summary>
        /// Reads the record colors data.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="dataToken">The data token.</param>
        /// <returns>True if data was read successfully; otherwise, false.</returns>
        private bool ReadColors(FormatReader reader, FormatToken dataToken)
        {
            // Clearing first makes a repeated COLOURS block replace the earlier colours.
            if (_colors.Count != 0)
            {
                _colors.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            // The block-start token must follow the keyword directly; otherwise nothing is
            // consumed and the method returns false.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            // The keyword is re-tagged as a colours-block marker before it is stored.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordColorsBlock;

            FormatToken startToken = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(startToken);
            }

            // Set by the end-of-input and unrecognised-token paths; the method returns its
            // negation.
            bool badColorListEncountered = false;

            while (true)
            {
                FormatToken token = tokenizer.Next();

                switch (token.Kind)
                {
                    // End of input inside the block is a failure, marked on both the token and the
                    // element.
                    case FormatTokenKind.EOF:
                    {
                        badColorListEncountered = true;

                        ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        token.IsUnexpected = true;
                        parser.StoreBadToken(token);
                        goto exitLoop;
                    }

                    // Nested blocks are skipped through their end and add no colours.
                    case FormatTokenKind.DataBlockStart:
                    {
                        tokenizer.NextDataBlockEnd();
                        break; // we only care about hitting the end of this input block
                    }

                    // A normal block end returns true unless a failure was recorded.
                    case FormatTokenKind.DataBlockEnd:
                    {
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        goto exitLoop;
                    }

                    // Words, numbers and quoted strings are all accepted as colour values, so a
                    // colour may be a name or a numeric code.
                    case FormatTokenKind.Word:
                    case FormatTokenKind.Number:
                    case FormatTokenKind.QuotedString:
                    {
                        // Tokens that cannot be turned into a string end the block, and the parser
                        // decides whether to store them.
                        if (token.IsKindStringConvertible == false)
                        {
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptColorValueInStringData"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(token); // calls StoreBadToken if required (quits on bad data)
                            goto exitLoop;
                        }

                        // The raw text is kept as-is. A numeric colour such as 12 stays "12", and
                        // the entries match faces by position.
                        _colors.Add(token.RawValue);

                        // Colour tokens are stored as generic values.
                        if (parser.IsStoringTokens)
                        {
                            token.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token);
                        }

                        break;
                    }

                    // Any other token kind ends the colour block as a failure.
                    default:
                    {
                        badColorListEncountered = true;

                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        goto exitLoop;

                    }
                }
            }

        exitLoop:
            return !badColorListEncountered;
        }

        /// <summary>
        /// Reads the input.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="dataToken">The data token.</param>
        /// <returns>True if data was read successfully; otherwise, false.</returns>
        private bool ReadInput(FormatReader reader, FormatToken dataToken)
        {
            // Clearing here means an INPUT block without MODELS leaves the model list empty.
            if (_modelNames.Count != 0)
            {
                _modelNames.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            // The block-start token must follow INPUT directly; otherwise the method returns false
            // and nothing is consumed.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            // The keyword is re-tagged as an input-block marker for the stored stream.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordInputBlock;

            FormatToken startToken = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(startToken);
            }

            bool badInputListEncountered = false;
            // Holds the token returned by the most recent option hand-off and is reused for each
            // option.
            FormatToken handOffToken = null;

            while (true)
            {
                FormatToken token = tokenizer.Next();

                switch (token.Kind)
                {
                    // End of input inside INPUT is a failure, marked on both the token and the
                    // element.
                    case FormatTokenKind.EOF:
                    {
                        badInputListEncountered = true;

                        ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        token.IsUnexpected = true;
                        parser.StoreBadToken(token);
                        goto exitLoop;
                    }

                    // Nested blocks other than MODELS are skipped through their end.
                    case FormatTokenKind.DataBlockStart:
                    {
                        tokenizer.NextDataBlockEnd();
                        break; // we only care about hitting the end of this input block
                    }

                    // A normal block end returns true unless a failure was recorded.
                    case FormatTokenKind.DataBlockEnd:
                    {
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        goto exitLoop;
                    }

                    case FormatTokenKind.Word:
                    {
                        // Option names are matched without regard to case, using the invariant
                        // culture.
                        string upperRawValue = token.RawValue.ToUpperInvariant();

                        switch (upperRawValue)
                        {
                            // The parser reads the boolean value that goes with the keyword and
                            // returns a token, or null. Only a non-null result sets the value
                            // together with its read flag, so the flag tells an explicit false
                            // apart from an option that was absent.
                            case "PRESERVE_STRINGS":
                            {
                                if ((handOffToken = parser.HandOffKeyValPairKeywordComplexBoolean(token, FormatTokenKind.KeyValPairPreserveStrings)) != null)
                                {
                                    PreserveStrings = handOffToken.BooleanValue;
                                    ReadPreserveStrings = true;
                                }
                                break;
                            }

                            // REMOVE_BUBBLES follows the same pattern: the value is set together
                            // with its read flag.
                            case "REMOVE_BUBBLES":
                            {
                                if ((handOffToken = parser.HandOffKeyValPairKeywordComplexBoolean(token, FormatTokenKind.KeyValPairRemoveBubbles)) != null)
                                {
                                    RemoveBubbles = handOffToken.BooleanValue;
                                    ReadRemoveBubbles = true;
                                }
                                break;
                            }

                            // WEED_TIN follows the same pattern: the value and its read flag
                            // change together.
                            case "WEED_TIN":
                            {
                                if ((handOffToken = parser.HandOffKeyValPairKeywordComplexBoolean(token, FormatTokenKind.KeyValPairWeedTin)) != null)
                                {
                                    WeedTin = handOffToken.BooleanValue;
                                    ReadWeedTin = true;
                                }
                                break;
                            }

                            // TRIANGLE_DATA follows the same pattern: the value and its read flag
                            // change together.
                            case "TRIANGLE_DATA":
                            {
                                if ((handOffToken = parser.HandOffKeyValPairKeywordComplexBoolean(token, FormatTokenKind.KeyValPairTriangleData)) != null)
                                {
                                    TriangleData = handOffToken.BooleanValue;
                                    ReadTriangleData = true;
                                }
                                break;
                            }

                            // SORT_TIN follows the same pattern: the value and its read flag
                            // change together.
                            case "SORT_TIN":
                            {
                                if ((handOffToken = parser.HandOffKeyValPairKeywordComplexBoolean(token, FormatTokenKind.KeyValPairSortTin)) != null)
                                {
                                    SortTin = handOffToken.BooleanValue;
                                    ReadSortTin = true;
                                }
                                break;
                            }

                            // CELL_METHOD follows the same pattern: the value and its read flag
                            // change together.
                            case "CELL_METHOD":
                            {
                                if ((handOffToken = parser.HandOffKeyValPairKeywordComplexBoolean(token, FormatTokenKind.KeyValPairCellMethod)) != null)
                                {
                                    CellMethod = handOffToken.BooleanValue;
                                    ReadCellMethod = true;
                                }
                                break;
                            }

                            // Unlike the boolean options, the view name is read as any
                            // string-convertible value and stored as raw text.
                            case "VIEW_NAME":
                            {
                                if ((handOffToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairViewName)) != null)
                                {
                                    ViewName = handOffToken.RawValue;
                                    ReadViewName = true;
                                }
                                break;
                            }

                            // MODELS opens its own nested block. ReadModels consumes it through
                            // its end, so this loop carries on after it.
                            case "MODELS":
                            {
                                // A failed MODELS block also fails INPUT, and the caller then
                                // stops reading the element.
                                if (ReadModels(reader, token) == false)
                                {
                                    badInputListEncountered = true;
                                    token.IsUnexpected = true;
                                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto exitLoop;
                                }
                                break;
                            }
                        }

                        break;
                    }

                    // Any token kind other than a word or a block marker ends INPUT as a failure.
                    default:
                    {
                        badInputListEncountered = true;

                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        goto exitLoop;

                    }
                }
            }

        exitLoop:
            return !badInputListEncountered;
        }

        /// <summary>
        /// Reads the models.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="dataToken">The data token.</param>
        /// <returns>True if data was read successfully; otherwise, false.</returns>
        private bool ReadModels(FormatReader reader, FormatToken dataToken)
        {
            // Clearing here means a repeated MODELS block replaces the earlier names.
            if (_modelNames.Count != 0)
            {
                _modelNames.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer tokenizer = parser.Tokenizer;

            // Without a following block-start token, the method returns false and ReadInput treats
            // that as a failure.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            // The MODELS keyword is re-tagged as a models-block marker before it is stored.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordModelsBlock;

            FormatToken startToken = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(startToken);
            }

            // Set on every exit path except a normal block end.
            bool badModelListEncountered = false;

            while (true)
            {
                FormatToken token = tokenizer.Next();

                switch (token.Kind)
                {
                    // End of input inside MODELS is a failure, marked on both the token and the
                    // element.
                    case FormatTokenKind.EOF:
                    {
                        badModelListEncountered = true;

                        ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        token.IsUnexpected = true;
                        parser.StoreBadToken(token);
                        goto exitLoop;
                    }

                    // Nested blocks are skipped through their end and add no names.
                    case FormatTokenKind.DataBlockStart:
                    {
                        tokenizer.NextDataBlockEnd();
                        break; // we only care about hitting the end of this input block
                    }

                    // A normal block end returns true unless a failure was recorded.
                    case FormatTokenKind.DataBlockEnd:
                    {
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(token);
                        }
                        goto exitLoop;
                    }

                    // Only words and quoted strings are accepted as names; a bare number falls to
                    // the default case and fails the block.
                    case FormatTokenKind.Word:
                    case FormatTokenKind.QuotedString:
                    {
                        // Names keep their raw token text, in the order read.
                        _modelNames.Add(token.RawValue);

                        if (parser.IsStoringTokens)
                        {
                            token.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token);
                        }

                        break;
                    }

                    // Any other token kind ends MODELS as a failure.
                    default:
                    {
                        badModelListEncountered = true;

                        token.IsUnexpected = true;
                        ErrorCondition = token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(token);
                        goto exitLoop;

                    }
                }
            }

        exitLoop:
            return !badModelListEncountered;
        }

        /// <summary>
        /// Gets the coordinate.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The coordinate.</returns>
        public override Vec3D GetCoordinate(int index)
        {
            // The list indexer throws ArgumentOutOfRangeException for an index outside 0 to
            // Points.Count - 1.
            return _points[index];
        }

        /// <summary>
        /// Gets the coordinate array.
        /// </summary>
        /// <returns>The coordinates.</returns>
        public override double[] GetCoordinateArray()
        {
            // Points are flattened as x, y, z triples, so point i starts at position 3i. Two
            // points give an array of length 6.
            double[] result = new double[_points.Count * 3];

            // j moves forward three places for each point, so the writes never overlap.
            for (int i = 0, j = 0; i < _points.Count; i++)
            {
                result[j + 0] = _points[i].X;
                result[j + 1] = _points[i].Y;
                result[j + 2] = _points[i].Z;
                j += 3;
            }

            return result;
        }

        /// <summary>
        /// Gets the coordinate array.
        /// </summary>
        /// <param name="defaultZ">The default z.</param>
        /// <returns>The coordinates.</returns>
        public override double[] GetCoordinateArray(double defaultZ)
        {
            // The array has the same layout as the parameterless overload; only Z can differ.
            double[] result = new double[_points.Count * 3];

            for (int i = 0, j = 0; i < _points.Count; i++)
            {
                // A Z equal to the element's NullValue is replaced by defaultZ. The comparison is
                // exact, so only an identical value matches; X and Y are always copied unchanged.
                double z = _points[i].Z;
                if (z == NullValue) z = defaultZ;

                result[j + 0] = _points[i].X;
                result[j + 1] = _points[i].Y;
                result[j + 2] = z;
                j += 3;
            }

            return result;
        }

        /// <summary>
        /// Determines whether this instance can build the specified build target.
        /// </summary>
        /// <param name="target">The build target.</param>
        /// <returns>True if it can build; otherwise, false.</returns>
        public override bool CanBuild(BuildTargetType target)
        {
            // At least three points are required. With two points the method returns false and
            // sets the fewer-than-three message.
            if (_points.Count < 3)
            {
                ErrorCondition = Localizer.GetString("ElmErrStringFewerThanThreeRecords");
                return false;
            }

            // The checks run in order and only the first failure sets ErrorCondition. For example,
            // 2 points and 0 faces report the point-count message.
            if (_faces.Count == 0)
            {
                ErrorCondition = Localizer.GetString("ElmErrTinHasNoFaces");
                return false;
            }

            // Colours are optional, but when present there must be one per face. For example, 4
            // faces with 3 colours fail, while 4 faces with 0 colours pass.
            if (_colors.Count != 0 && _colors.Count != _faces.Count)
            {
                ErrorCondition = Localizer.GetString("ElmErrTinColorFaceCountMismatch");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents this instance.
        /// </returns>
        public override string AsString()
        {
            // The base text comes first, followed by the options with their read flags, then
            // models, points and faces, each entry on its own line.
            StringBuilder sb = new();

            sb.Append(base.AsString());

            // Each option is printed with its read flag, so an option that was absent shows as its
            // default value with read:False.
            sb.AppendFormat("UseInputData : {0}\n", UseInputData);
            sb.AppendFormat("PreserveStrings : {0} (read:{1})\n", PreserveStrings, ReadPreserveStrings);
            sb.AppendFormat("RemoveBubbles : {0} (read:{1})\n", RemoveBubbles, ReadRemoveBubbles);
            sb.AppendFormat("WeedTin : {0} (read:{1})\n", WeedTin, ReadWeedTin);
            sb.AppendFormat("TriangleData : {0} (read:{1})\n", TriangleData, ReadTriangleData);
            sb.AppendFormat("SortTin : {0} (read:{1})\n", SortTin, ReadSortTin);
            sb.AppendFormat("CellMethod : {0} (read:{1})\n", CellMethod, ReadCellMethod);
            sb.AppendFormat("ViewName : {0} (read:{1})\n", ViewName, ReadViewName);

            // The models section appears only when at least one name was read.
            if (_modelNames.Count != 0)
            {
                sb.Append("\nModels:\n");

                for (int i = 0; i < _modelNames.Count; i++)
                {
                    sb.AppendFormat("{0}: {1}\n", i, _modelNames[i]);
                }
            }

            // Points are listed with their zero-based list position; AppendFormat uses the current
            // culture to format the numbers.
            sb.Append("\nPoints:\n");

            for (int i = 0; i < _points.Count; i++)
            {
                Vec3D vertex = _points[i];

                sb.AppendFormat("{0}: {1}, {2}, {3}\n", i, vertex.X, vertex.Y, vertex.Z);
            }

            sb.Append("\nFaces:\n");

            // Colours are printed beside faces only when there is exactly one per face; otherwise
            // the faces are listed without colours.
            if (_colors.Count != 0 && _colors.Count == _faces.Count)
            {
                for (int i = 0; i < _faces.Count; i++)
                {
                    var face = _faces[i];

                    // Face indices appear as stored, that is zero-based, one lower than in the
                    // file.
                    sb.AppendFormat("{0}: {1}, {2}, {3}, Color:[{4}]\n", i, face.IndexA, face.IndexB, face.IndexC, _colors[i]);
                }
            }
            else
            {
                for (int i = 0; i < _faces.Count; i++)
                {
                    var face = _faces[i];

                    sb.AppendFormat("{0}: {1}, {2}, {3}\n", i, face.IndexA, face.IndexB, face.IndexC);
                }
            }

            return sb.ToString();
        }

        #endregion
    }

    public static class BreaklineTypeExtensions
    {
        /// <summary>
        /// Matching ignores case, so "line" gives Line. Any other text, including an empty string,
        /// gives None. A null string throws, because ToUpperInvariant is called on it.
        /// </summary>
        public static BreaklineType ConvertToBreaklineType(this string breaklineTypeText)
        {
            switch (breaklineTypeText.ToUpperInvariant())
            {
                case "LINE":
                    return BreaklineType.Line;

                case "POINT":
                    return BreaklineType.Point;

                default:
                    return BreaklineType.None;
            }
        }
    }

    public static class SpiralTypeExtensions
    {
        /// <summary>
        /// Only "CLOTHOID", in any case, maps to Clothoid; every other text gives Unknown, and a
        /// null string throws on the ToUpperInvariant call.
        /// </summary>
        public static SpiralType ConvertToSpiralType(this string spiralTypeText)
        {
            if (spiralTypeText.ToUpperInvariant() == "CLOTHOID")
            {
                return SpiralType.Clothoid;
            }

            return SpiralType.Unknown;
        }
    }
}
