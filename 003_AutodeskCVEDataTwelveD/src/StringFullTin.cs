/*
 * Holds a triangulated surface read from a block-structured text format: a list of 3D points,
 * triangles that index into them, and optional per-triangle colours and nulling flags, plus the
 * settings of an INPUT block. Read walks the tokens of the element's data block with the parser's
 * shared tokenizer, hands base-element keywords to the base class and each data block to a private
 * reader that consumes that block up to its closing token before control returns to the keyword
 * loop. Each block reader clears its own list first, so a repeated block replaces earlier data
 * rather than appending. After reading, CanBuild checks that the lists agree in size, and
 * coordinate and text accessors expose the stored points.
 */
namespace Autodesk.CVE.Data.TwelveD
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Ignytion.Math.Core;
    using Ignytion.Math.Geometry2D;

    /// <summary>
    /// Keeps every list empty rather than null from construction until Dispose, so the readers,
    /// CanBuild and AsString can use Count without null checks.
    /// </summary>
    public class StringFullTin : StringElement
    {
        /// <summary>
        /// One triangle as three zero-based positions in Points; ReadTriangles subtracts one from
        /// each value in the file, so a file triple of 1 2 3 is stored as 0, 1, 2.
        /// </summary>
        public struct FaceRecord
        {
            public int IndexA;
            public int IndexB;
            public int IndexC;

            public FaceRecord(int a, int b, int c)
            {
                IndexA = a;
                IndexB = b;
                IndexC = c;
            }
        }

        /// <summary>
        /// Triangles in file order; each entry's position is also the index used by the colour and
        /// nulling lists.
        /// </summary>
        private List<FaceRecord> _faces;
        private List<Vec3D> _points;
        /// <summary>
        /// Raw colour tokens, one per triangle when present; an empty list is accepted by CanBuild,
        /// any other count must equal the number of faces.
        /// </summary>
        private List<string> _colors;
        /// <summary>
        /// One flag per triangle, true only where the file's value was 2; CanBuild requires exactly
        /// one entry per face, even when there are no colours.
        /// </summary>
        private List<bool> _nulling;

        /// <summary>
        /// Names from the MODELS block nested inside INPUT; emptied at the start of both the INPUT
        /// and the MODELS readers.
        /// </summary>
        private List<string> _modelNames;

        /// <summary>
        /// Returns the stored list itself, so changes made through it alter this element's data and
        /// what CanBuild later checks.
        /// </summary>
        public IList<FaceRecord> Faces
        {
            get { return _faces; }
        }

        public IList<Vec3D> Points
        {
            get { return _points; }
        }

        public IList<string> Colors
        {
            get { return _colors; }
        }

        public IList<bool> Nulling
        {
            get { return _nulling; }
        }

        /// <summary>
        /// Set to true only after an INPUT block has been read in full; it is not reset when that
        /// block fails.
        /// </summary>
        public bool UseInputData { get; set; }
        /// <summary>
        /// Each Read flag records that its key appeared in the INPUT block, which a bare boolean
        /// value can't show because an absent key and a false value both leave the value false.
        /// </summary>
        public bool ReadPreserveStrings { get; set; }
        public bool PreserveStrings { get; set; }
        public bool ReadRemoveBubbles { get; set; }
        public bool RemoveBubbles { get; set; }
        public bool ReadWeedTin { get; set; }
        public bool WeedTin { get; set; }
        public bool ReadTriangleData { get; set; }
        public bool TriangleData { get; set; }
        public bool ReadSortTin { get; set; }
        public bool SortTin { get; set; }
        public bool ReadCellMethod { get; set; }
        public bool CellMethod { get; set; }
        public bool ReadViewName { get; set; }
        public string ViewName { get; set; }

        public IList<string> ModelNames
        {
            get { return _modelNames; }
        }

        public override StringElementType ElementType
        {
            get { return StringElementType.FullTin; }
        }

        public override bool IsSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Built again on every access by passing each point, Z included, to Boundary.Apply.
        /// </summary>
        public override Boundary Boundary2D
        {
            get
            {
                // With no points there is nothing to bound, so callers get null instead of an
                // empty boundary and must check for it.
                if (_points.Count == 0) return null;

                var boundary = new Boundary();

                foreach (Vec3D v in _points)
                {
                    boundary.Apply(v);
                }

                return boundary;
            }
        }

        /// <summary>
        /// Initialize must run here and in the other constructor, since every member reads the
        /// lists without a null check.
        /// </summary>
        public StringFullTin()
        {
            Initialize();
        }

        /// <summary>
        /// Everything besides the lists is passed on to the base element; the list fields are
        /// filled only by Read.
        /// </summary>
        public StringFullTin(string name,
                             FormatToken start, FormatToken end,
                             double nullValue,
                             BreaklineType breaklineType,
                             string colorName,
                             string styleName) :
            base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            Initialize();
        }

        /// <summary>
        /// Creates a fresh list for each of the five kinds of data; it is the only place the lists
        /// are created.
        /// </summary>
        private void Initialize()
        {
            _faces = new List<FaceRecord>();
            _points = new List<Vec3D>();
            _colors = new List<string>();
            _nulling = new List<bool>();

            _modelNames = new List<string>();
        }

        /// <summary>
        /// Runs its body once, guarded by Disposed; the lists it clears are set to null, so using
        /// the element after disposal throws NullReferenceException.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    _faces.Clear(); _faces = null;
                    _points.Clear(); _points = null;
                    _nulling.Clear(); _nulling = null;

                    _modelNames.Clear(); _modelNames = null;
                }

                // The base class is disposed on both the managed and the finalizer path, before
                // the flag is set.
                base.Dispose(disposing);

                Disposed = true;
            }
        }

        /// <summary>
        /// Empties all five lists but keeps the same list objects, so unlike Dispose the element
        /// can be read into again.
        /// </summary>
        public override void Cleanup()
        {
            _faces.Clear();
            _points.Clear();

            _modelNames.Clear();
            _nulling.Clear();
            _colors.Clear();

            base.Cleanup();
        }

        /// <summary>
        /// Loops over the tokens between DataStartToken and DataEndToken, dispatching each keyword,
        /// and returns CanBuild's verdict on whatever was collected, so a parse that stops early
        /// can still report success if the lists already agree.
        /// </summary>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            FormatParser parser = reader.Parser;
            FormatTokenizer t = parser.Tokenizer;

            // Tells the shared tokenizer where this element's data lies; the matching Stop at
            // StringParseEnd must run on every exit path, which is why failures jump there instead
            // of returning.
            t.Start(DataStartToken, DataEndToken);

            bool eofEncountered = false;
            FormatToken ft = null;

            while (!eofEncountered)
            {
                // NextWithinDepth keeps the loop at this element's nesting level; the block
                // readers move the same tokenizer forward, so after one returns this call yields
                // the token that follows its block.
                ft = t.NextWithinDepth();

                switch (ft.Kind)
                {
                    case FormatTokenKind.EOF:
                        eofEncountered = true;

                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(ft);
                        }

                        break;

                    case FormatTokenKind.Word:
                        // Keywords are compared upper-cased, so "points", "Points" and "POINTS"
                        // all reach the same reader.
                        string ftrv = ft.RawValue.ToUpperInvariant();

                        switch (ftrv)
                        {
                            // These keywords set properties defined by the base element, so they
                            // are handed to ReadBaseToken together with the upper-cased word.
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
                                ReadBaseToken(ft, parser, ftrv);
                                break;

                            // Neighbour data is not stored; the parser moves past the whole block
                            // so its contents don't reach this loop as unrecognized tokens.
                            case "NEIGHBOURS":
                                parser.HandOffIgnoredBlock();
                                break;

                            // An empty if branch means success needs no further action; only
                            // failure is handled.
                            case "POINTS":
                                if (ReadPoints(reader, ft))
                                {
                                    ;
                                }
                                else
                                {
                                    // A failed block read flags the keyword token itself, with the
                                    // element's start position in the message, so the error points
                                    // at the element rather than at a token inside the block.
                                    ft.IsUnexpected = true;
                                    ft.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    // Leaves the loop at once; any keywords after the failing
                                    // block are not read.
                                    goto StringParseEnd;
                                }
                                break;

                            case "TRIANGLES":
                                if (ReadTriangles(reader, ft))
                                {
                                    ;
                                }
                                else
                                {
                                    ft.IsUnexpected = true;
                                    ft.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto StringParseEnd;
                                }
                                break;
                            case "COLOURS":
                                if (ReadColors(reader, ft))
                                {
                                    ;
                                }
                                else
                                {
                                    ft.IsUnexpected = true;
                                    ft.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto StringParseEnd;
                                }
                                break;

                            case "NULLING":
                                if (ReadNulling(reader, ft))
                                {
                                    ;
                                }
                                else
                                {
                                    ft.IsUnexpected = true;
                                    ft.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto StringParseEnd;
                                }
                                break;

                            // Unlike the other blocks, a successful INPUT read also records that
                            // input settings were present.
                            case "INPUT":
                                if (ReadInput(reader, ft))
                                {
                                    UseInputData = true;
                                }
                                else
                                {
                                    ft.IsUnexpected = true;
                                    ft.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    goto StringParseEnd;
                                }
                                break;

                            // An unknown keyword is stored as a bad token, but the loop goes on,
                            // so one stray word does not stop the rest of the element being read.
                            default:
                                ft.IsUnexpected = true;
                                ft.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                                                  ft.RawValue,
                                                                  DataStartToken.Line,
                                                                  DataStartToken.Column);
                                parser.StoreBadToken(ft);
                                break;
                        }

                        break;

                    // Any token that isn't a word or EOF at this level, such as a bare number, is
                    // also stored as bad and skipped.
                    default:
                        ft.IsUnexpected = true;
                        ft.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"), ft.Kind, ft.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(ft);
                        break;
                }
            }

            // Reached both at EOF and by the goto from a failed block read.
            StringParseEnd:

            t.Stop();

            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Reads a block of numbers into points three at a time and returns false when the block is
        /// missing or ends on EOF or an unexpected token kind.
        /// </summary>
        private bool ReadPoints(FormatReader reader, FormatToken dataToken)
        {
            // Clearing first makes a second POINTS block replace the first rather than add to it.
            if (_points.Count != 0)
            {
                _points.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer t = parser.Tokenizer;

            // Peek leaves the token in place, so when the block is missing nothing is consumed and
            // Read's caller flags the keyword.
            if (t.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;  // this is not what we expected to see
            }

            // The keyword token is retagged as the start of a points block and loses its raw text
            // before it is stored with the parser's tokens.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordPointsBlock;

            // Consumes the block opener that Peek has just confirmed, so the loop starts at the
            // first value.
            FormatToken bs = t.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(bs);
            }

            bool encounteredEof = false;

            // Hold the first two coordinates until the third arrives; they carry over between loop
            // passes.
            double x = 0;
            double y = 0;

            // Counts which coordinate comes next, cycling 0, 1, 2; for the values 1 2 3 4 5 only
            // the point (1, 2, 3) is added, and the trailing 4 and 5 form no point when the block
            // closes.
            int coordinateCount = 0;

            FormatToken ns;

            while (true)
            {
                ns = t.Next();

                switch (ns.Kind)
                {
                    case FormatTokenKind.EOF:
                        encounteredEof = true;
                        ns.IsUnexpected = true;
                        ErrorCondition = ns.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(ns);
                        goto FinishReadPoints;

                    case FormatTokenKind.Number:
                        if (ns.ConvertToNumericalValue())
                        {
                            switch (coordinateCount)
                            {
                                case 0:
                                    x = ns.NumericalValue;
                                    coordinateCount++;
                                    break;

                                case 1:
                                    y = ns.NumericalValue;
                                    coordinateCount++;
                                    break;

                                case 2:
                                    // The point is added on the third number, which is taken as Z.
                                    _points.Add(new Vec3D(x, y, ns.NumericalValue));
                                    coordinateCount = 0;
                                    break;
                            }

                            if (parser.IsStoringTokens)
                            {
                                ns.SpecificKind = FormatTokenKind.Value;
                                parser.Tokens.Add(ns);
                            }
                        }
                        else
                        {
                            // A number token that won't convert stops the points read, records the
                            // error on this element and passes the token to the parser's
                            // unexpected-token handling.
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), ns.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(ns);
                            goto FinishReadPoints;
                        }
                        break;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(ns);
                        }
                        goto FinishReadPoints;

                    // A nested block is passed over with NextDataBlockEnd rather than read as
                    // coordinates.
                    case FormatTokenKind.DataBlockStart:
                        t.NextDataBlockEnd();
                        break;

                    default:
                        // The EOF flag doubles as the failure flag, so an unexpected token kind
                        // makes the method return false just as a real EOF does.
                        encounteredEof = true;
                        ns.IsUnexpected = true;
                        ErrorCondition = ns.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), ns.Kind, ns.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(ns);
                        goto FinishReadPoints;
                }
            }

            FinishReadPoints:

            return !encounteredEof;
        }

        /// <summary>
        /// Same structure as ReadPoints, but groups numbers into triangles of three point indices.
        /// </summary>
        private bool ReadTriangles(FormatReader reader, FormatToken dataToken)
        {
            if (_faces.Count != 0)
            {
                _faces.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer t = parser.Tokenizer;

            if (t.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;  // this is not what we expected to see
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordTrianglesBlock;

            FormatToken bs = t.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(bs);
            }

            bool encounteredEof = false;

            int a = 0;
            int b = 0;

            int indexCount = 0;

            FormatToken ns;

            while (true)
            {
                ns = t.Next();

                switch (ns.Kind)
                {
                    case FormatTokenKind.EOF:
                        encounteredEof = true;
                        ns.IsUnexpected = true;
                        ErrorCondition = ns.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(ns);
                        goto FinishReadTriangles;

                    case FormatTokenKind.Number:
                        if (ns.ConvertToNumericalValue())
                        {
                            switch (indexCount)
                            {
                                case 0:
                                    // Converts from the file's one-based numbering: a value of 5
                                    // becomes index 4; the cast drops any fraction, so 5.9 also
                                    // becomes 4.
                                    a = (int)ns.NumericalValue - 1;
                                    indexCount++;
                                    break;

                                case 1:
                                    b = (int)ns.NumericalValue - 1;
                                    indexCount++;
                                    break;

                                case 2:
                                    // A face is added on the third index; one or two indices left
                                    // over when the block closes form no face.
                                    _faces.Add(new FaceRecord(a, b, (int)ns.NumericalValue - 1));
                                    indexCount = 0;
                                    break;
                            }

                            if (parser.IsStoringTokens)
                            {
                                ns.SpecificKind = FormatTokenKind.Value;
                                parser.Tokens.Add(ns);
                            }
                        }
                        else
                        {
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), ns.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(ns);
                            goto FinishReadTriangles;
                        }
                        break;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(ns);
                        }
                        goto FinishReadTriangles;

                    case FormatTokenKind.DataBlockStart:
                        t.NextDataBlockEnd();
                        break;

                    default:
                        encounteredEof = true;
                        ns.IsUnexpected = true;
                        ErrorCondition = ns.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), ns.Kind, ns.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(ns);
                        goto FinishReadTriangles;
                }
            }

            FinishReadTriangles:

            return !encounteredEof;
        }

        /// <summary>
        /// Collects one raw colour token per entry; the values are stored as text and not
        /// interpreted here.
        /// </summary>
        private bool ReadColors(FormatReader reader, FormatToken dataToken)
        {
            if (_colors.Count != 0)
            {
                _colors.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer t = parser.Tokenizer;

            if (t.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;  // this is not what we expected to see
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordColorsBlock;

            FormatToken bs = t.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(bs);
            }

            bool encounteredEof = false;

            FormatToken ct;

            while (true)
            {
                ct = t.Next();

                switch (ct.Kind)
                {
                    case FormatTokenKind.EOF:
                        encounteredEof = true;
                        ct.IsUnexpected = true;
                        ErrorCondition = ct.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(ct);
                        goto FinishReadColors;

                    // Colours may be written as names, numbers or quoted strings; each is kept by
                    // its raw value.
                    case FormatTokenKind.Word:
                    case FormatTokenKind.Number:
                    case FormatTokenKind.QuotedString:
                        // Only token kinds the token reports as string convertible are kept; any
                        // other stops the read with a corrupt-colour error.
                        if (ct.IsKindStringConvertible)
                        {
                            _colors.Add(ct.RawValue);

                            if (parser.IsStoringTokens)
                            {
                                ct.SpecificKind = FormatTokenKind.Value;
                                parser.Tokens.Add(ct);
                            }
                        }
                        else
                        {
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptColorValueInStringData"), ct.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(ct);
                            goto FinishReadColors;
                        }
                        break;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(ct);
                        }

                        goto FinishReadColors;

                    case FormatTokenKind.DataBlockStart:
                        t.NextDataBlockEnd();
                        break;

                    default:
                        encounteredEof = true;
                        ct.IsUnexpected = true;
                        ErrorCondition = ct.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), ct.Kind, ct.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(ct);
                        goto FinishReadColors;
                }
            }

            FinishReadColors:

            return !encounteredEof;
        }

        /// <summary>
        /// Reads one number per entry into a flag; CanBuild later expects one entry for every face.
        /// </summary>
        private bool ReadNulling(FormatReader reader, FormatToken dataToken)
        {
            if (_nulling.Count != 0)
            {
                _nulling.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer t = parser.Tokenizer;

            if (t.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;  // this is not what we expected to see
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordNullingBlock;

            FormatToken bs = t.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(bs);
            }

            bool encounteredEof = false;

            FormatToken ns;

            while (true)
            {
                ns = t.Next();

                switch (ns.Kind)
                {
                    case FormatTokenKind.EOF:
                        encounteredEof = true;
                        ns.IsUnexpected = true;
                        ErrorCondition = ns.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(ns);
                        goto FinishReadNulling;

                    case FormatTokenKind.Number:
                        if (ns.ConvertToNumericalValue())
                        {
                            // Only an integer part of 2 gives true: 2 and 2.7 map to true, while
                            // 0, 1 and 3 map to false.
                            _nulling.Add((int)ns.NumericalValue == 2);

                            if (parser.IsStoringTokens)
                            {
                                ns.SpecificKind = FormatTokenKind.Value;
                                parser.Tokens.Add(ns);
                            }
                        }
                        else
                        {
                            ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"), ns.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.HandleUnexpectedToken(ns);
                            goto FinishReadNulling;
                        }
                        break;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(ns);
                        }
                        goto FinishReadNulling;

                    case FormatTokenKind.DataBlockStart:
                        t.NextDataBlockEnd();
                        break;

                    default:
                        encounteredEof = true;
                        ns.IsUnexpected = true;
                        ErrorCondition = ns.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), ns.Kind, ns.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(ns);
                        goto FinishReadNulling;
                }
            }

            FinishReadNulling:

            return !encounteredEof;
        }

        /// <summary>
        /// Reads the key/value settings of the INPUT block and, when present, its nested MODELS
        /// block; returns false on EOF, an unexpected token kind or a failed MODELS block.
        /// </summary>
        private bool ReadInput(FormatReader reader, FormatToken dataToken)
        {
            // Model names are cleared here as well as in ReadModels, so an INPUT block without
            // MODELS leaves the list empty.
            if (_modelNames.Count != 0)
            {
                _modelNames.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer t = parser.Tokenizer;

            if (t.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;  // this is not what we expected to see
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordInputBlock;

            FormatToken bs = t.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(bs);
            }

            bool encounteredEof = false;

            FormatToken dt = null;
            FormatToken ns;

            while (true)
            {
                ns = t.Next();

                switch (ns.Kind)
                {
                    case FormatTokenKind.EOF:
                        encounteredEof = true;
                        ns.IsUnexpected = true;
                        ErrorCondition = ns.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(ns);
                        goto FinishReadInput;

                    // A word not listed below falls out of the inner switch and is passed over
                    // without being stored or flagged.
                    case FormatTokenKind.Word:
                        switch (ns.RawValue.ToUpperInvariant())
                        {
                            // Each boolean key is handed to the parser, which yields a token only
                            // when a value was read; the setting and its Read flag change only in
                            // that case.
                            case "PRESERVE_STRINGS":
                                dt = parser.HandOffKeyValPairKeywordComplexBoolean(ns, FormatTokenKind.KeyValPairPreserveStrings);
                                if (dt != null)
                                {
                                    PreserveStrings = dt.BooleanValue;
                                    ReadPreserveStrings = true;
                                }
                                break;
                            case "REMOVE_BUBBLES":
                                dt = parser.HandOffKeyValPairKeywordComplexBoolean(ns, FormatTokenKind.KeyValPairRemoveBubbles);
                                if (dt != null)
                                {
                                    RemoveBubbles = dt.BooleanValue;
                                    ReadRemoveBubbles = true;
                                }
                                break;
                            case "WEED_TIN":
                                dt = parser.HandOffKeyValPairKeywordComplexBoolean(ns, FormatTokenKind.KeyValPairWeedTin);
                                if (dt != null)
                                {
                                    WeedTin = dt.BooleanValue;
                                    ReadWeedTin = true;
                                }
                                break;
                            case "TRIANGLE_DATA":
                                dt = parser.HandOffKeyValPairKeywordComplexBoolean(ns, FormatTokenKind.KeyValPairTriangleData);
                                if (dt != null)
                                {
                                    TriangleData = dt.BooleanValue;
                                    ReadTriangleData = true;
                                }
                                break;
                            case "SORT_TIN":
                                dt = parser.HandOffKeyValPairKeywordComplexBoolean(ns, FormatTokenKind.KeyValPairSortTin);
                                if (dt != null)
                                {
                                    SortTin = dt.BooleanValue;
                                    ReadSortTin = true;
                                }
                                break;
                            case "CELL_METHOD":
                                dt = parser.HandOffKeyValPairKeywordComplexBoolean(ns, FormatTokenKind.KeyValPairCellMethod);
                                if (dt != null)
                                {
                                    CellMethod = dt.BooleanValue;
                                    ReadCellMethod = true;
                                }
                                break;
                            // The view name is taken as the raw value of whatever the parser
                            // accepts as string convertible.
                            case "VIEW_NAME":
                                dt = parser.HandOffKeyValPairKeywordStringConvertible(ns, FormatTokenKind.KeyValPairViewName);
                                if (dt != null)
                                {
                                    ViewName = dt.RawValue;
                                    ReadViewName = true;
                                }
                                break;
                            // MODELS is a nested block read with the same tokenizer, so when it
                            // returns this loop carries on after the block's closing token.
                            case "MODELS":
                                if (ReadModels(reader, ns)) 
                                { 
                                    ;
                                }
                                else
                                {
                                    ns.IsUnexpected = true;
                                    ns.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                                    // Setting the EOF flag makes this method return false, which
                                    // in turn makes Read flag the INPUT keyword and stop.
                                    encounteredEof = true;
                                    goto FinishReadInput;
                                }
                                break;
                        }
                        break;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(ns);
                        }
                        goto FinishReadInput;

                    // A nested block that is not introduced by MODELS is passed over with
                    // NextDataBlockEnd rather than read.
                    case FormatTokenKind.DataBlockStart:
                        t.NextDataBlockEnd();
                        break;

                    default:
                        encounteredEof = true;
                        ns.IsUnexpected = true;
                        ErrorCondition = ns.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), ns.Kind, ns.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(ns);
                        goto FinishReadInput;
                }
            }

            FinishReadInput:

            return !encounteredEof;
        }

        /// <summary>
        /// Collects model names from a block nested in INPUT; the keyword token passed in is the
        /// MODELS word found by ReadInput.
        /// </summary>
        private bool ReadModels(FormatReader reader, FormatToken dataToken)
        {
            if (_modelNames.Count != 0)
            {
                _modelNames.Clear();
            }

            FormatParser parser = reader.Parser;
            FormatTokenizer t = parser.Tokenizer;

            if (t.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;  // this is not what we expected to see
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordModelsBlock;

            FormatToken bs = t.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(bs);
            }

            bool encounteredEof = false;

            FormatToken ft;

            while (true)
            {
                ft = t.Next();

                switch (ft.Kind)
                {
                    case FormatTokenKind.EOF:
                        encounteredEof = true;
                        ft.IsUnexpected = true;
                        ErrorCondition = ft.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                        parser.StoreBadToken(ft);
                        goto FinishReadModels;

                    // Names may be bare words or quoted strings; a number token is not accepted
                    // and falls to the default case, ending the read with false.
                    case FormatTokenKind.Word:
                    case FormatTokenKind.QuotedString:
                        _modelNames.Add(ft.RawValue);

                        if (parser.IsStoringTokens)
                        {
                            ft.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(ft);
                        }
                        break;

                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                        {
                            parser.Tokens.Add(ft);
                        }
                        goto FinishReadModels;

                    case FormatTokenKind.DataBlockStart:
                        t.NextDataBlockEnd();
                        break;

                    default:
                        encounteredEof = true;
                        ft.IsUnexpected = true;
                        ErrorCondition = ft.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), ft.Kind, ft.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.StoreBadToken(ft);
                        goto FinishReadModels;
                }
            }

            FinishReadModels:

            return !encounteredEof;
        }

        /// <summary>
        /// Indexes the point list directly, so an index outside 0 to Points.Count - 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override Vec3D GetCoordinate(int index)
        {
            return _points[index];
        }

        /// <summary>
        /// Flattens the points as x, y, z triples in list order; two points give an array of six
        /// doubles.
        /// </summary>
        public override double[] GetCoordinateArray()
        {
            // Sized at three slots per point, so with no points the result is an empty array, not
            // null.
            double[] array = new double[_points.Count * 3];

            for (int i = 0, j = 0; i < _points.Count; i++)
            {
                array[j] = _points[i].X;
                array[j + 1] = _points[i].Y;
                array[j + 2] = _points[i].Z;
                j += 3;
            }

            return array;
        }

        /// <summary>
        /// Same layout as the overload without a default, but any Z equal to the element's null
        /// value is swapped for defaultZ.
        /// </summary>
        public override double[] GetCoordinateArray(double defaultZ)
        {
            double[] array = new double[_points.Count * 3];

            for (int i = 0, j = 0; i < _points.Count; i++)
            {
                double z = _points[i].Z;
                // The comparison is exact equality, so only a Z stored with exactly NullValue is
                // replaced; with NullValue -999 and defaultZ 0, a point (1, 2, -999) is written as
                // 1, 2, 0.
                z = z == NullValue ? defaultZ : z;

                array[j] = _points[i].X;
                array[j + 1] = _points[i].Y;
                array[j + 2] = z;
                j += 3;
            }

            return array;
        }

        /// <summary>
        /// Checks the lists in a fixed order and stops at the first problem, leaving its message in
        /// ErrorCondition; the target type is not used by these checks.
        /// </summary>
        public override bool CanBuild(BuildTargetType target)
        {
            // At least three points are needed before any triangle can exist.
            if (_points.Count < 3)
            {
                ErrorCondition = Localizer.GetString("ElmErrStringFewerThanThreeRecords");
                return false;
            }

            if (_faces.Count == 0)
            {
                ErrorCondition = Localizer.GetString("ElmErrTinHasNoFaces");
                return false;
            }

            // Colours are optional: zero colours passes, but with 4 faces and 3 colours the check
            // fails.
            if (_colors.Count > 0 && _colors.Count != _faces.Count)
            {
                ErrorCondition = Localizer.GetString("ElmErrTinColorFaceCountMismatch");
                return false;
            }

            // Nulling, unlike colours, must have exactly one entry per face, so 4 faces with no
            // NULLING block fails here even when colours match.
            if (_nulling.Count != _faces.Count)
            {
                ErrorCondition = Localizer.GetString("ElmErrFullTinNullingFaceCountMismatch");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends, after the base element's text, the INPUT settings with their read flags, then
        /// the model names, points and faces, each numbered from zero.
        /// </summary>
        public override string AsString()
        {
            var sb = new StringBuilder();

            sb.Append(base.AsString());

            sb.AppendFormat("UseInputData : {0}\n", UseInputData);
            sb.AppendFormat("PreserveStrings : {0} (read:{1})\n", PreserveStrings, ReadPreserveStrings);
            sb.AppendFormat("RemoveBubbles : {0} (read:{1})\n", RemoveBubbles, ReadRemoveBubbles);
            sb.AppendFormat("WeedTin : {0} (read:{1})\n", WeedTin, ReadWeedTin);
            sb.AppendFormat("TriangleData : {0} (read:{1})\n", TriangleData, ReadTriangleData);
            sb.AppendFormat("SortTin : {0} (read:{1})\n", SortTin, ReadSortTin);
            sb.AppendFormat("CellMethod : {0} (read:{1})\n", CellMethod, ReadCellMethod);
            sb.AppendFormat("ViewName : {0} (read:{1})\n", ViewName, ReadViewName);

            // The models heading is written only when there are names, while the points and faces
            // headings are always written.
            if (_modelNames.Count != 0)
            {
                sb.Append("\nModels:\n");

                for (int i = 0; i < _modelNames.Count; i++)
                {
                    sb.AppendFormat("{0}: {1}\n", i, _modelNames[i]);
                }
            }

            sb.Append("\nPoints:\n");

            for (int i = 0; i < _points.Count; i++)
            {
                Vec3D v = _points[i];
                sb.AppendFormat("{0}: {1}, {2}, {3}\n", i, v.X, v.Y, v.Z);
            }

            sb.Append("\nFaces:\n");

            // Colour and nulling are printed per face only when both lists match the face count; a
            // surface without colours, which CanBuild accepts, is printed with indices only.
            if (_colors.Count == _faces.Count && _nulling.Count == _faces.Count)
            {
                for (int i = 0; i < _faces.Count; i++)
                {
                    FaceRecord f = _faces[i];
                    sb.AppendFormat("{0}: {1}, {2}, {3}, Color:[{4}], Nulling:[{5}]\n", i, f.IndexA, f.IndexB, f.IndexC, _colors[i], _nulling[i].ToString());
                }
            }
            else
            {
                // Prints the zero-based stored indices, not the one-based values read from the
                // file.
                for (int i = 0; i < _faces.Count; i++)
                {
                    FaceRecord f = _faces[i];
                    sb.AppendFormat("{0}: {1}, {2}, {3}\n", i, f.IndexA, f.IndexB, f.IndexC);
                }
            }

            return sb.ToString();
        }
    }
}
