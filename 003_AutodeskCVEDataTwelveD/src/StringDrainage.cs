/*
 * Parses one drainage string from a tokenized text block into a network model: a polyline of
 * vertex records, plus lists of pit, pipe, property-control and house-connection records. Read
 * walks the tokens between the element's data start and end tokens. It hands the shared keywords
 * to the base class and sends each sub-block keyword to its own reader, which fills a local struct
 * and appends it to the matching list. After the loop, Read checks the list counts against one
 * another, and most of these checks are skipped for the Dynamite build target. The filled lists
 * feed the 2D bounding box, the flat coordinate arrays and a text dump. Cleanup empties the lists
 * for reuse, while Dispose releases them and leaves them null.
 */
using Ignytion.Math;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;
using System;
using System.Collections.Generic;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// Drainage flavour of a string element. All state lives in the five lists and the outfall and
    /// flow-direction values, and Read is the only member here that fills them from a file. The
    /// lists are created in Initialize, so every member except code running after Dispose can
    /// assume they are non-null.
    /// </summary>
    public class StringDrainage : StringElement
    {
        /// <summary>
        /// Polyline vertices in file order. ReadData clears this list before filling it, so a
        /// second DATA block replaces the first rather than appending to it. Read only compares
        /// counts against it: one pit per vertex and one fewer pipe than vertices.
        /// </summary>
        private List<Record> _data;

        /// <summary>
        /// One entry per PIT block, in block order. ReadPit appends an entry only when X, Y, Z,
        /// TYPE and DIAMETER were all read.
        /// </summary>
        private List<PitRecord> _pits;
        /// <summary>
        /// One entry per PIPE block, in block order. ReadPipe appends an entry only when TYPE,
        /// DIAMETER, US_LEVEL and DS_LEVEL were all read.
        /// </summary>
        private List<PipeRecord> _pipes;
        /// <summary>
        /// One entry per PROPERTY_CONTROL block that supplied X, Y and Z. Each entry may carry its
        /// own nested vertex list, read from an inner DATA block.
        /// </summary>
        private List<PropertyControlRecord> _propertyControls;
        /// <summary>
        /// One entry per HOUSE_CONNECTION block that supplied X, Y and Z.
        /// </summary>
        private List<HouseConnectionRecord> _houseConnections;

        /// <summary>
        /// Returns the live list itself, typed as IList, so callers can add or remove vertices
        /// directly. After Dispose it returns null.
        /// </summary>
        public IList<Record> Data { get { return _data; } }

        /// <summary>
        /// Set to true only when an OUTFALL key-value pair was parsed. Until then Outfall keeps its
        /// default of zero, so check this flag before trusting the value.
        /// </summary>
        public bool ReadOutfall { get; set; }
        public double Outfall { get; set; }

        /// <summary>
        /// Set to true only when FLOW_DIRECTION was parsed. FlowDirection holds the parsed number
        /// after it has been cast to int.
        /// </summary>
        public bool ReadFlowDirection { get; set; }
        public int FlowDirection { get; set; }

        /// <summary>
        /// These four properties hand out the internal lists without copying, so edits made through
        /// them change the element. They return null once Dispose has run.
        /// </summary>
        public List<PitRecord> Pits { get { return _pits; } }
        public List<PipeRecord> Pipes { get { return _pipes; } }
        public List<PropertyControlRecord> PropertyControls { get { return _propertyControls; } }
        public List<HouseConnectionRecord> HouseConnections { get { return _houseConnections; } }
        public override StringElementType ElementType { get { return StringElementType.Drainage; } }
        /// <summary>
        /// Always reports support, whatever was or was not read.
        /// </summary>
        public override bool IsSupported { get { return true; } }

        /// <summary>
        /// Extent on the XY plane of every coordinate the element carries. It is built by applying
        /// each point to a fresh Boundary.
        /// </summary>
        public override Boundary Boundary2D
        {
            get
            {
                // An element with no vertices has no extent, even when pits or house connections
                // hold coordinates. Callers must handle null.
                if (_data.Count == 0) { return null; }
                Boundary b = new Boundary();
                // Vertices first, then pit centres. The order does not change the result, since
                // each Apply only widens the box.
                foreach (var d in _data) { b.Apply(d.Coordinate); }
                foreach (var d in _pits) { b.Apply(d.Coordinate); }
                // Only the nested vertex lists of property controls count toward the extent. The
                // control's own X/Y/Z coordinate is not applied here.
                foreach (var propCtrl in _propertyControls) {
                    // Data stays null when the control had no inner DATA block, or when that block
                    // did not start with a block-start token.
                    if (propCtrl.Data == null) { continue; }
                    foreach (var d in propCtrl.Data) { b.Apply(d.Coordinate); }
                }
                // Pipes carry no coordinates, so house connections are the last contributors.
                foreach (var hc in _houseConnections) { b.Apply(hc.Coordinate); }
                return b;
            }
        }

        /// <summary>
        /// Parameterless construction still creates all five lists, so Read and the accessors can
        /// run on a new instance straight away.
        /// </summary>
        public StringDrainage()
        {
            Initialize();
        }

        /// <summary>
        /// Passes the header values through to the base element unchanged, then creates the empty
        /// lists.
        /// </summary>
        public StringDrainage(string name, FormatToken start, FormatToken end, double nullValue,
            BreaklineType breaklineType, string colorName, string styleName)
            : base(name, start, end, nullValue, breaklineType, colorName, styleName)
        {
            Initialize();
        }

        /// <summary>
        /// Shared by both constructors. Every list must exist before Read, Boundary2D or Cleanup
        /// touch them, because none of those members checks for null.
        /// </summary>
        private void Initialize()
        {
            _data = new List<Record>();
            _pits = new List<PitRecord>();
            _pipes = new List<PipeRecord>();
            _propertyControls = new List<PropertyControlRecord>();
            _houseConnections = new List<HouseConnectionRecord>();
        }

        /// <summary>
        /// Standard dispose pattern. Managed state is released only when disposing is true, and the
        /// base class is disposed in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The Disposed flag makes a second call a no-op. Without it, the second pass would
            // reach Clear on the null lists and throw.
            if (!Disposed)
            {
                if (disposing)
                {
                    // Vertex records hold no attribute container, so the list is simply emptied
                    // and dropped.
                    _data.Clear();
                    _data = null;
                    foreach (var d in _pits)
                    {
                        // The records are structs, so foreach yields copies. The attribute
                        // container is a reference, though, so Clear on the copy still empties the
                        // object that the stored record shares.
                        if (d.AttributeContainer != null) { d.AttributeContainer.Clear(); }
                    }
                    foreach (var d in _pipes)
                    {
                        if (d.AttributeContainer != null) { d.AttributeContainer.Clear(); }
                    }
                    foreach (var d in _propertyControls)
                    {
                        if (d.AttributeContainer != null) { d.AttributeContainer.Clear(); }
                    }
                    foreach (var d in _houseConnections)
                    {
                        if (d.AttributeContainer != null) { d.AttributeContainer.Clear(); }
                    }
                    // The containers are emptied first and the lists are dropped afterwards. The
                    // order matters: once a list is null, its records can no longer be reached.
                    _pits.Clear();
                    _pits = null;
                    _pipes.Clear();
                    _pipes = null;
                    _propertyControls.Clear();
                    _propertyControls = null;
                    _houseConnections.Clear();
                    _houseConnections = null;
                }
                // Runs after the lists are gone, so base disposal cannot see drainage records
                // through this object.
                base.Dispose(disposing);
                Disposed = true;
            }
        }

        /// <summary>
        /// Empties every list and every record's attribute container, but keeps the list instances
        /// so the element can be read again. Outfall, FlowDirection and their read flags are left
        /// as they are.
        /// </summary>
        public override void Cleanup()
        {
            _data.Clear();
            // As in Dispose, each container is reached through a struct copy but cleared in place
            // because it is a shared reference.
            foreach (var d in _pits)
            {
                if (d.AttributeContainer != null)
                {
                    d.AttributeContainer.Clear();
                }
            }
            _pits.Clear();
            foreach (var d in _pipes)
            {
                if (d.AttributeContainer != null)
                {
                    d.AttributeContainer.Clear();
                }
            }
            _pipes.Clear();
            foreach (var d in _propertyControls)
            {
                if (d.AttributeContainer != null)
                {
                    d.AttributeContainer.Clear();
                }
            }
            _propertyControls.Clear();
            foreach (var d in _houseConnections)
            {
                if (d.AttributeContainer != null)
                {
                    d.AttributeContainer.Clear();
                }
            }
            _houseConnections.Clear();
            // The base state is cleaned last, after all drainage-specific data is gone.
            base.Cleanup();
        }

        /// <summary>
        /// Parses the element body. It returns false only from the count checks after the token
        /// loop. A failed sub-block ends the loop early, and the checks below then decide the
        /// result from whatever was read up to that point.
        /// </summary>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;

            // Confines the tokenizer to this element's range. The matching Stop runs at the label
            // below on every path out of the loop.
            tokenizer.Start(DataStartToken, DataEndToken);

            // token2 receives the value token handed back by the key-value helpers. It is null
            // when the pair could not be read.
            FormatToken token1 = null, token2 = null;

            // The loop ends only on an EOF-kind token or on the jump taken after a failed
            // sub-block. Unknown words and unexpected tokens are flagged and skipped instead.
            while (true)
            {
                token1 = tokenizer.NextWithinDepth();

                if (token1.Kind == FormatTokenKind.Word)
                {
                    // Keywords match case-insensitively, so "Pit", "pit" and "PIT" all reach the
                    // same case.
                    switch (token1.RawValue.ToUpperInvariant())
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
                            // Header fields shared by every string type go to the base reader,
                            // together with the already upper-cased keyword.
                            ReadBaseToken(token1, parser, token1.RawValue.ToUpperInvariant());
                            break;

                        case "OUTFALL":
                            // The helper consumes the value after the keyword. When it returns
                            // null, Outfall and its flag stay unchanged and the loop moves on.
                            token2 = parser.HandOffKeyValPairKeywordNumber(token1, FormatTokenKind.KeyValPairOutfall);
                            if (token2 != null)
                            {
                                Outfall = token2.NumericalValue;
                                ReadOutfall = true;
                            }
                            break;

                        case "FLOW_DIRECTION":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token1, FormatTokenKind.KeyValPairFlowDirection);
                            if (token2 != null)
                            {
                                // The cast truncates toward zero, so a value of 1.7 becomes 1 and
                                // -1.7 becomes -1.
                                FlowDirection = (int)token2.NumericalValue;
                                ReadFlowDirection = true;
                            }
                            break;

                        case "DATA":
                            // ReadData returns false without consuming anything when no
                            // block-start token follows the keyword. It also returns false when
                            // the block itself is malformed.
                            if (!ReadData(reader, token1))
                            {
                                // The keyword token carries the error. The message gives the
                                // element's start line and column rather than the position of the
                                // keyword, and the remaining tokens of the element are abandoned.
                                token1.IsUnexpected = true;
                                token1.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto ReadDrainageDone;
                            }
                            break;

                        // Each PIT block adds at most one pit. The checks below need exactly one
                        // pit per vertex unless the target is Dynamite.
                        case "PIT":
                            if (!ReadPit(reader, token1))
                            {
                                token1.IsUnexpected = true;
                                token1.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto ReadDrainageDone;
                            }
                            break;

                        // Pipes are counted against the vertices: after the loop, n vertices
                        // require n - 1 pipes unless the target is Dynamite.
                        case "PIPE":
                            if (!ReadPipe(reader, token1))
                            {
                                token1.IsUnexpected = true;
                                token1.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto ReadDrainageDone;
                            }
                            break;

                        case "PROPERTY_CONTROL":
                            if (!ReadPropertyControl(reader, token1))
                            {
                                token1.IsUnexpected = true;
                                token1.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto ReadDrainageDone;
                            }
                            break;

                        // House connections and property controls are not part of any count check.
                        // Any number of them, including none, is accepted.
                        case "HOUSE_CONNECTION":
                            if (!ReadHouseConnection(reader, token1))
                            {
                                token1.IsUnexpected = true;
                                token1.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto ReadDrainageDone;
                            }
                            break;

                        // An unrecognised word is marked and stored as a bad token, but parsing
                        // continues with the next token.
                        default:
                            token1.IsUnexpected = true;
                            token1.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                token1.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(token1);
                            break;
                    }
                }
                else if (token1.Kind == FormatTokenKind.EOF)
                {
                    // The EOF token is kept in the stored stream so the recorded tokens end where
                    // the element did.
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(token1);
                    }
                    break;
                }
                else
                {
                    // Numbers, stray block markers and any other non-word kinds at this level are
                    // flagged and skipped. They do not end parsing.
                    token1.IsUnexpected = true;
                    token1.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"),
                        token1.Kind, token1.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token1);
                }
            }
        // Reached both by normal loop exit and by the jumps above, so the tokenizer is always
        // stopped before validation.
        ReadDrainageDone:
            tokenizer.Stop();

            // For a Dynamite target an element without vertices is allowed. For any other target
            // it is rejected with an error message.
            if ((_data.Count == 0) && (buildTarget != BuildTargetType.Dynamite))
            {
                ErrorCondition = Localizer.GetString("ElmErrStringHasNoRecords");
                return false;
            }

            // Unlike the other checks, this one applies to every build target: a drainage string
            // with no pits is always rejected.
            if (_pits.Count == 0)
            {
                ErrorCondition = Localizer.GetString("ElmErrStringHasNoPits");
                return false;
            }

            if ((_pipes.Count == 0) && (buildTarget != BuildTargetType.Dynamite))
            {
                ErrorCondition = Localizer.GetString("ElmErrStringHasNoPipes");
                return false;
            }

            // Example: 4 vertices with 4 pits passes; 4 vertices with 3 pits fails here unless the
            // target is Dynamite.
            if ((_pits.Count != _data.Count) && (buildTarget != BuildTargetType.Dynamite))
            {
                ErrorCondition = Localizer.GetString("ElmErrStringMismatchPitAndData");
                return false;
            }

            // Example: 4 vertices need exactly 3 pipes. With 1 vertex, 0 pipes would match, but
            // the earlier pipe check already rejects an empty pipe list.
            if (((_data.Count - 1 ) != _pipes.Count) && (buildTarget != BuildTargetType.Dynamite))
            {
                ErrorCondition = Localizer.GetString("ElmErrStringMismatchPipeAndData");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the vertex block that follows a DATA keyword into _data, five numbers per vertex.
        /// The token-storing side effects mirror those of the other block readers.
        /// </summary>
        private bool ReadData(FormatReader reader, FormatToken dataToken)
        {
            // Clearing here makes the last DATA block win when an element has several.
            if (_data.Count != 0) { _data.Clear(); }
            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;

            // Peek leaves the token in place, so when the block is missing the caller sees the
            // same stream position it had before the call.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            // The keyword token is re-labelled as a data-block keyword and its raw text dropped,
            // so a stored token stream can tell it apart from a plain word.
            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordDataBlock;

            // Consumes the block-start token that Peek has just confirmed.
            var token1 = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(token1);
            }

            bool error = false;

            // These values accumulate one vertex at a time. index says which of the five fields
            // the next number fills.
            double x = 0, y = 0, z = 0, r = 0;
            int index = 0;

            FormatToken token2;

            while (true)
            {
                token2 = tokenizer.Next();

                if (token2.Kind == FormatTokenKind.Number)
                {
                    // A number token whose text does not convert stops the block with an error.
                    // Nothing from the partial vertex is kept.
                    if (token2.ConvertToNumericalValue())
                    {
                        switch (index)
                        {
                            // Field order within a vertex is x, y, z, radius, flag. Example: the
                            // numbers 10 20 5 0 followed by a fifth convertible number give
                            // Record((10, 20, 5), 0, flag).
                            case 0:
                                x = token2.NumericalValue;
                                ++index;
                                break;

                            case 1:
                                y = token2.NumericalValue;
                                ++index;
                                break;

                            case 2:
                                z = token2.NumericalValue;
                                ++index;
                                break;

                            case 3:
                                r = token2.NumericalValue;
                                ++index;
                                break;

                            // The fifth number must also convert to a boolean, which becomes the
                            // record's Bulge flag. Only then is the record appended and index
                            // reset to 0 for the next vertex.
                            case 4:
                                if (!token2.ConvertToBooleanValue())
                                {
                                    error = true;
                                    parser.HandleUnexpectedToken(token2,
                                        Localizer.GetString("TokErrBooleanConversionFailure"));
                                    ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                                        token2.Kind, token2.RawValue, DataStartToken.Line, DataStartToken.Column);
                                    parser.StoreBadToken(token2);
                                    // A bad flag abandons the block. Vertices completed before it
                                    // stay in _data, but the method reports failure.
                                    goto ReadDataDone;
                                }
                                else
                                {
                                    _data.Add(new Record(new Vec3D(x, y, z), r, token2.BooleanValue));
                                    index = 0;
                                }
                                break;
                        }

                        // Each numeric token, the flag included, is stored as a plain value when
                        // token storing is on.
                        if (parser.IsStoringTokens)
                        {
                            token2.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token2);
                        }
                    }
                    else
                    {
                        error = true;
                        ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"),
                            token2.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.HandleUnexpectedToken(token2);
                        goto ReadDataDone;
                    }
                }
                else if (token2.Kind == FormatTokenKind.DataBlockEnd)
                {
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(token2);
                    }
                    break;
                }
                else if (token2.Kind == FormatTokenKind.DataBlockStart)
                {
                    // A nested block inside the vertex list is skipped up to its matching end, and
                    // its tokens are neither parsed nor stored.
                    tokenizer.NextDataBlockEnd();
                }
                else if (token2.Kind == FormatTokenKind.EOF)
                {
                    // Running out of tokens inside the block counts as an error. The EOF token is
                    // stored as bad and the message is kept on both the token and the element.
                    error = true;
                    token2.IsUnexpected = true;
                    ErrorCondition = token2.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(token2);
                    break;
                }
                else
                {
                    // Any other token kind, a word for example, ends the block with an error.
                    error = true;
                    token2.IsUnexpected = true;
                    ErrorCondition = token2.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                        token2.Kind, token2.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token2);
                    break;
                }
            }

        // Every failure path sets error before reaching this label, so the result is true only
        // when the block closed normally.
        ReadDataDone:
            return !error;
        }

        /// <summary>Read a Pit Block for an entry.</summary>
        /// <param name="reader">Reader with which to access the file.</param>
        /// <param name="dataToken">The Pit token that has already been parsed.</param>
        /// <returns>True for success, false for failure.</returns>
        private bool ReadPit(FormatReader reader, FormatToken dataToken)
        {
            // The record is a local struct. Each Set call below changes this variable in place,
            // and the final value is copied into _pits on success.
            PitRecord record = new PitRecord();

            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;

            // Like the other block readers, this one backs out without consuming anything when the
            // keyword is not followed by a block start.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordPitDataBlock;

            var token1 = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(token1);
            }

            FormatToken token2 = null;

            bool error = false;

            // These flags track the fields that are required for the pit to be kept. Optional
            // fields such as NAME or HGL only set their own flag inside the record.
            bool readX = false;
            bool readY = false;
            bool readZ = false;
            bool readType = false;
            bool readDiameter = false;

            double x = 0, y = 0, z = 0;

            FormatToken token3;

            while (true)
            {
                token3 = tokenizer.Next();
                if (token3.Kind == FormatTokenKind.Word)
                {
                    switch (token3.RawValue.ToUpperInvariant())
                    {
                        case "ATTRIBUTES":
                            // Attributes are read by the parser. An empty container is not
                            // attached, so AttributeContainer stays null for a pit without
                            // attributes.
                            NamedAttributeContainer container = parser.HandOffNamedAttributes(token3, DataStartToken);
                            if (container != null)
                            {
                                if (!container.IsEmpty) { record.SetAttributeContainer(container); }
                            }
                            break;

                        // The coordinate parts are gathered in locals and combined only after the
                        // loop, once all three are known to be present.
                        case "X":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairX);
                            if (token2 != null)
                            {
                                x = token2.NumericalValue;
                                readX = true;
                            }
                            break;

                        case "Y":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairY);
                            if (token2 != null)
                            {
                                y = token2.NumericalValue;
                                readY = true;
                            }
                            break;

                        case "Z":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairZ);
                            if (token2 != null)
                            {
                                z = token2.NumericalValue;
                                readZ = true;
                            }
                            break;

                        case "NAME":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                                FormatTokenKind.KeyValPairName);
                            if (token2 != null)
                            {
                                record.SetName(token2.RawValue);
                            }
                            break;

                        case "ROAD_NAME":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                                FormatTokenKind.KeyValPairRoadName);
                            if (token2 != null)
                            {
                                record.SetRoadName(token2.RawValue);
                            }
                            break;

                        case "TYPE":
                            // The type name is kept as raw text, and reading it is required. A pit
                            // without TYPE is discarded.
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                               FormatTokenKind.KeyValPairType);
                            if (token2 != null)
                            {
                                record.SetType(token2.RawValue);
                                readType = true;
                            }
                            break;

                        // FLOATING uses the parser's complex boolean helper rather than the number
                        // helper, so its value arrives as a boolean.
                        case "FLOATING":
                            token2 = parser.HandOffKeyValPairKeywordComplexBoolean(token3,
                               FormatTokenKind.KeyValPairFloating);
                            if (token2 != null)
                            {
                                record.SetIsFloating(token2.BooleanValue);
                            }
                            break;

                        case "CHAINAGE":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairChainage);
                            if (token2 != null)
                            {
                                record.SetChainage(token2.NumericalValue);
                            }
                            break;

                        case "ROAD_CHAINAGE":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairRoadChainage);
                            if (token2 != null)
                            {
                                record.SetRoadChainage(token2.NumericalValue);
                            }
                            break;

                        // Reading the diameter is required, unlike IP, RATIO or HGL, which are
                        // stored only when present.
                        case "DIAMETER":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairDiameter);
                            if (token2 != null)
                            {
                                record.SetDiameter(token2.NumericalValue);
                                readDiameter = true;
                            }
                            break;

                        case "IP":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairIp);
                            if (token2 != null)
                            {
                                record.SetIp(token2.NumericalValue);
                            }
                            break;

                        case "RATIO":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairRatio);
                            if (token2 != null)
                            {
                                record.SetRatio(token2.NumericalValue);
                            }
                            break;

                        case "HGL":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairHgl);
                            if (token2 != null)
                            {
                                record.SetHgl(token2.NumericalValue);
                            }
                            break;

                        // An unknown word inside the pit block is flagged but does not end the
                        // block.
                        default:
                            token3.IsUnexpected = true;
                            token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(token3);
                            break;
                    }
                }
                else if (token3.Kind == FormatTokenKind.DataBlockEnd)
                {
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(token3);
                    }
                    break;
                }
                else if (token3.Kind == FormatTokenKind.DataBlockStart)
                {
                    // A nested block inside the pit is skipped as a whole up to its matching end.
                    tokenizer.NextDataBlockEnd();
                }
                else if (token3.Kind == FormatTokenKind.EOF)
                {
                    error = true;
                    token3.IsUnexpected = true;
                    ErrorCondition = token3.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(token3);
                    break;
                }
                else if (token3.Kind == FormatTokenKind.Number)
                {
                    token3.IsUnexpected = true;
                    token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                        token3.Kind, token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token3);
                }
                else
                {
                    error = true;
                    token3.IsUnexpected = true;
                    ErrorCondition = token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                        token3.Kind, token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token3);
                    break;
                }
            }

            // The required-field checks run even after an EOF or an unexpected token. Missing
            // fields reject the pit, and the latest message replaces any earlier one in
            // ErrorCondition.
            if (!(readX && readY && readZ))
            {
                ErrorCondition = Localizer.GetString("ElmErrDrainageHasMissingXyzData");
                return false;
            }

            if (!(readType))
            {
                ErrorCondition = Localizer.GetString("ElmErrDrainagePitHasMissingType");
                return false;
            }

            if (!(readDiameter))
            {
                ErrorCondition = Localizer.GetString("ElmErrDrainagePitHasMissingDiameter");
                return false;
            }

            // The record is appended before the error flag is consulted. A block that ended
            // abnormally but had all required fields still adds its pit, while the call returns
            // false.
            record.SetCoordinate(new Vec3D(x, y, z));
            _pits.Add(record);
            return !error;
        }

        /// <summary>
        /// Reads one PIPE block. Pipes have no coordinates; TYPE, DIAMETER, US_LEVEL and DS_LEVEL
        /// are required and the other keys are optional.
        /// </summary>
        private bool ReadPipe(FormatReader reader, FormatToken dataToken)
        {
            PipeRecord record = new PipeRecord();

            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;

            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordPipeDataBlock;

            var token1 = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(token1);
            }

            FormatToken token2 = null;

            bool error = false;

            // Four required-field flags. Any one of them left false discards the pipe.
            bool readType = false;
            bool readDiameter = false;
            bool readUsLevel = false;
            bool readDsLevel = false;

            FormatToken token3;

            while (true)
            {
                token3 = tokenizer.Next();
                if (token3.Kind == FormatTokenKind.Word)
                {
                    switch (token3.RawValue.ToUpperInvariant())
                    {
                        case "ATTRIBUTES":
                            NamedAttributeContainer container = parser.HandOffNamedAttributes(token3, DataStartToken);
                            if (container != null)
                            {
                                if (!container.IsEmpty) { record.SetAttributeContainer(container); }
                            }
                            break;

                        case "NAME":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                                FormatTokenKind.KeyValPairName);
                            if (token2 != null)
                            {
                                record.SetName(token2.RawValue);
                            }
                            break;

                        case "TYPE":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                               FormatTokenKind.KeyValPairType);
                            if (token2 != null)
                            {
                                record.SetType(token2.RawValue);
                                readType = true;
                            }
                            break;

                        case "DIAMETER":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairDiameter);
                            if (token2 != null)
                            {
                                record.SetDiameter(token2.NumericalValue);
                                readDiameter = true;
                            }
                            break;

                        case "US_LEVEL":
                            // The upstream and downstream levels are both required. The matching
                            // hydraulic grade values are optional.
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairUsLevel);
                            if (token2 != null)
                            {
                                record.SetUsLevel(token2.NumericalValue);
                                readUsLevel = true;
                            }
                            break;

                        case "DS_LEVEL":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairDsLevel);
                            if (token2 != null)
                            {
                                record.SetDsLevel(token2.NumericalValue);
                                readDsLevel = true;
                            }
                            break;

                        case "US_HGL":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairUsHgl);
                            if (token2 != null)
                            {
                                record.SetUsHgl(token2.NumericalValue);
                            }
                            break;

                        case "DS_HGL":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairDsHgl);
                            if (token2 != null)
                            {
                                record.SetDsHgl(token2.NumericalValue);
                            }
                            break;

                        case "FLOW_VELOCITY":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairFlowVelocity);
                            if (token2 != null)
                            {
                                record.SetFlowVelocity(token2.NumericalValue);
                            }
                            break;

                        case "FLOW_VOLUME":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairFlowVolume);
                            if (token2 != null)
                            {
                                record.SetFlowVolume(token2.NumericalValue);
                            }
                            break;

                        default:
                            token3.IsUnexpected = true;
                            token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(token3);
                            break;
                    }
                }
                else if (token3.Kind == FormatTokenKind.DataBlockEnd)
                {
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(token3);
                    }
                    break;
                }
                else if (token3.Kind == FormatTokenKind.DataBlockStart)
                {
                    tokenizer.NextDataBlockEnd();
                }
                else if (token3.Kind == FormatTokenKind.EOF)
                {
                    error = true;
                    token3.IsUnexpected = true;
                    ErrorCondition = token3.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(token3);
                    break;
                }
                else if (token3.Kind == FormatTokenKind.Number)
                {
                    token3.IsUnexpected = true;
                    token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                        token3.Kind, token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token3);
                }
                else
                {
                    error = true;
                    token3.IsUnexpected = true;
                    ErrorCondition = token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                        token3.Kind, token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token3);
                    break;
                }
            }

            // The checks run in this order, so when several fields are missing the message names
            // the first one: type, then diameter, upstream level and downstream level.
            if (!(readType))
            {
                ErrorCondition = Localizer.GetString("ElmErrDrainagePipetHasMissingType");
                return false;
            }

            if (!(readDiameter))
            {
                ErrorCondition = Localizer.GetString("ElmErrDrainagePipeHasMissingDiameter");
                return false;
            }

            if (!(readUsLevel))
            {
                ErrorCondition = Localizer.GetString("ElmErrDrainagePipeHasMissingUsLevel");
                return false;
            }

            if (!(readDsLevel))
            {
                ErrorCondition = Localizer.GetString("ElmErrDrainagePipeHasMissingDsLevel");
                return false;
            }

            // As with pits, the pipe is kept whenever its required fields were read, even when the
            // block ended on an error and the method returns false.
            _pipes.Add(record);
            return !error;
        }

        /// <summary>
        /// Reads one PROPERTY_CONTROL block. It needs X, Y and Z, and it may hold a nested DATA
        /// vertex list that is read by ReadPropertyControlData.
        /// </summary>
        private bool ReadPropertyControl(FormatReader reader, FormatToken dataToken)
        {
            PropertyControlRecord record = new PropertyControlRecord();

            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;

            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordPropertyControlDataBlock;

            var token1 = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(token1);
            }

            FormatToken token2 = null;

            bool error = false;

            bool readX = false;
            bool readY = false;
            bool readZ = false;

            double x = 0, y = 0, z = 0;

            FormatToken token3;

            while (true)
            {
                token3 = tokenizer.Next();

                if (token3.Kind == FormatTokenKind.Word)
                {
                    switch (token3.RawValue.ToUpperInvariant())
                    {
                        case "ATTRIBUTES":
                            NamedAttributeContainer container = parser.HandOffNamedAttributes(token3, DataStartToken);
                            if (container != null)
                            {
                                if (!container.IsEmpty) { record.SetAttributeContainer(container); }
                            }
                            break;

                        case "X":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairX);
                            if (token2 != null)
                            {
                                x = token2.NumericalValue;
                                readX = true;
                            }
                            break;

                        case "Y":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairY);
                            if (token2 != null)
                            {
                                y = token2.NumericalValue;
                                readY = true;
                            }
                            break;

                        case "Z":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairZ);
                            if (token2 != null)
                            {
                                z = token2.NumericalValue;
                                readZ = true;
                            }
                            break;

                        case "NAME":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3, FormatTokenKind.KeyValPairName);
                            if (token2 != null)
                            {
                                record.SetName(token2.RawValue);
                            }
                            break;

                        case "COLOUR":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                                FormatTokenKind.KeyValPairColour);
                            if (token2 != null)
                            {
                                record.SetColor(token2.RawValue);
                            }
                            break;

                        case "CHAINAGE":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairChainage);
                            if (token2 != null)
                            {
                                record.SetChainage(token2.NumericalValue);
                            }
                            break;

                        case "GRADE":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairGrade);
                            if (token2 != null)
                            {
                                record.SetGrade(token2.NumericalValue);
                            }
                            break;

                        case "COVER":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairCover);
                            if (token2 != null)
                            {
                                record.SetCover(token2.NumericalValue);
                            }
                            break;

                        case "BOUNDARY":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairBoundary);
                            if (token2 != null)
                            {
                                record.SetBoundary(token2.NumericalValue);
                            }
                            break;

                        case "DIAMETER":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairDiameter);
                            if (token2 != null)
                            {
                                record.SetDiameter(token2.NumericalValue);
                            }
                            break;

                        case "IP":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairIp);
                            if (token2 != null)
                            {
                                record.SetIp(token2.NumericalValue);
                            }
                            break;

                        case "RATIO":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairRatio);
                            if (token2 != null)
                            {
                                record.SetRatio(token2.NumericalValue);
                            }
                            break;

                        case "START_LEVEL":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairStartLevel);
                            if (token2 != null)
                            {
                                record.SetStartLevel(token2.NumericalValue);
                            }
                            break;

                        // The record is passed by ref because it is a struct. Without ref, SetData
                        // would attach the nested list to a copy, and this local would keep Data
                        // null.
                        case "DATA":
                            if (!ReadPropertyControlData(reader, token3, ref record))
                            {
                                // A failed nested block jumps past the rest of the loop. The
                                // closing tokens of this block are left unread, and the caller
                                // then stops parsing the element.
                                error = true;
                                token3.IsUnexpected = true;
                                token3.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"),
                                    DataStartToken.Line, DataStartToken.Column);
                                goto ReadDone;
                            }
                            break;

                        default:
                            token3.IsUnexpected = true;
                            token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(token3);
                            break;
                    }
                }
                else if (token3.Kind == FormatTokenKind.DataBlockEnd)
                {
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(token3);
                    }
                    break;
                }
                else if (token3.Kind == FormatTokenKind.DataBlockStart)
                {
                    tokenizer.NextDataBlockEnd();
                }
                else if (token3.Kind == FormatTokenKind.EOF)
                {
                    error = true;
                    token3.IsUnexpected = true;
                    ErrorCondition = token3.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(token3);
                    break;
                }
                else
                {
                    error = true;
                    token3.IsUnexpected = true;
                    ErrorCondition = token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                        token3.Kind, token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token3);
                    break;
                }
            }
            // Reached by normal exit and by the jump from a failed DATA block. In both cases the
            // coordinate check below still decides whether the record is kept.
            ReadDone:

            if (!(readX && readY && readZ))
            {
                ErrorCondition = Localizer.GetString("ElmErrDrainagePropertyControlHasMissingXyzData");
                return false;
            }

            // The control is appended whenever X, Y and Z were read, even after an error, and the
            // return value reports that error separately.
            record.SetCoordinate(new Vec3D(x, y, z));
            _propertyControls.Add(record);
            return !error;
        }

        /// <summary>Read the Data Block for a PropertyControlRecord.</summary>
        /// <param name="reader">Reader with which to access the file.</param>
        /// <param name="dataToken">The Data token that has already been parsed.</param>
        /// <param name="record">The PropertyControlRecord being populated</param>
        /// <returns>True for success, false for failure.</returns>
        private bool ReadPropertyControlData(FormatReader reader, FormatToken dataToken,
            ref PropertyControlRecord record)
        {
            // The list is local. It is attached to the record only at the end, so a record whose
            // DATA block never opened keeps Data as null.
            List<Record> list = new();

            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;

            // No block-start token means an immediate false and no SetData call, so record.Data
            // stays as it was.
            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordPropertyControlDataDataBlock;

            var token1 = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(token1);
            }

            bool error = false;

            // Same five-number layout as the top-level vertex list: x, y, z, radius, then a number
            // that must convert to the Bulge flag.
            double x = 0, y = 0, z = 0, r = 0;
            int index = 0;

            FormatToken token2;

            while (true)
            {
                token2 = tokenizer.Next();

                if (token2.Kind == FormatTokenKind.Number)
                {
                    if (token2.ConvertToNumericalValue())
                    {
                        switch (index)
                        {
                            case 0:
                                x = token2.NumericalValue;
                                ++index;
                                break;

                            case 1:
                                y = token2.NumericalValue;
                                ++index;
                                break;

                            case 2:
                                z = token2.NumericalValue;
                                ++index;
                                break;

                            case 3:
                                r = token2.NumericalValue;
                                ++index;
                                break;

                            // Only a complete group of five numbers produces a record. Leftover
                            // numbers at the closing token are dropped without an error.
                            case 4:
                                if (!token2.ConvertToBooleanValue())
                                {
                                    error = true;
                                    parser.HandleUnexpectedToken(token2,
                                        Localizer.GetString("TokErrBooleanConversionFailure"));
                                    ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                                        token2.Kind, token2.RawValue, DataStartToken.Line, DataStartToken.Column);
                                    parser.StoreBadToken(token2);
                                    goto ReadDataDone;
                                }
                                else
                                {
                                    list.Add(new Record(new Vec3D(x, y, z), r, token2.BooleanValue));
                                    index = 0;
                                }

                                break;
                        }

                        if (parser.IsStoringTokens)
                        {
                            token2.SpecificKind = FormatTokenKind.Value;
                            parser.Tokens.Add(token2);
                        }
                    }
                    else
                    {
                        error = true;
                        ErrorCondition = string.Format(Localizer.GetString("TokErrCorruptNumericalValueInStringData"),
                            token2.RawValue, DataStartToken.Line, DataStartToken.Column);
                        parser.HandleUnexpectedToken(token2);
                        goto ReadDataDone;
                    }
                }
                else if (token2.Kind == FormatTokenKind.DataBlockEnd)
                {
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(token2);
                    }
                    break;
                }
                else if (token2.Kind == FormatTokenKind.DataBlockStart)
                {
                    tokenizer.NextDataBlockEnd();
                }
                else if (token2.Kind == FormatTokenKind.EOF)
                {
                    error = true;
                    token2.IsUnexpected = true;
                    ErrorCondition = token2.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(token2);
                    break;
                }
                else
                {
                    error = true;
                    token2.IsUnexpected = true;
                    ErrorCondition = token2.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                        token2.Kind, token2.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token2);
                    break;
                }
            }

        // SetData runs on every path past the block-start check, so a block that failed part-way
        // still attaches the vertices it completed.
        ReadDataDone:
            record.SetData(list);

            return !error;
        }

        /// <summary>
        /// Reads one HOUSE_CONNECTION block. Only X, Y and Z are required; every other key is
        /// optional and only sets its value and read flag.
        /// </summary>
        private bool ReadHouseConnection(FormatReader reader, FormatToken dataToken)
        {
            HouseConnectionRecord record = new HouseConnectionRecord();

            var parser = reader.Parser;
            var tokenizer = parser.Tokenizer;

            if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
            {
                return false;
            }

            dataToken.RawValue = null;
            dataToken.SpecificKind = FormatTokenKind.KeywordHouseConnectionDataBlock;

            var token1 = tokenizer.Next();

            if (parser.IsStoringTokens)
            {
                parser.Tokens.Add(dataToken);
                parser.Tokens.Add(token1);
            }

            FormatToken token2 = null;

            bool error = false;

            bool readX = false;
            bool readY = false;
            bool readZ = false;

            double x = 0, y = 0, z = 0;

            FormatToken token3;

            while (true)
            {
                token3 = tokenizer.Next();

                if (token3.Kind == FormatTokenKind.Word)
                {
                    switch (token3.RawValue.ToUpperInvariant())
                    {
                        case "ATTRIBUTES":
                            NamedAttributeContainer container = parser.HandOffNamedAttributes(token3, DataStartToken);
                            if (container != null)
                            {
                                if (!container.IsEmpty) { record.SetAttributeContainer(container); }
                            }
                            break;

                        case "X":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairX);
                            if (token2 != null)
                            {
                                x = token2.NumericalValue;
                                readX = true;
                            }
                            break;

                        case "Y":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairY);
                            if (token2 != null)
                            {
                                y = token2.NumericalValue;
                                readY = true;
                            }
                            break;

                        case "Z":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairZ);
                            if (token2 != null)
                            {
                                z = token2.NumericalValue;
                                readZ = true;
                            }
                            break;

                        case "NAME":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3, FormatTokenKind.KeyValPairName);
                            if (token2 != null)
                            {
                                record.SetName(token2.RawValue);
                            }
                            break;

                        case "COLOUR":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                                FormatTokenKind.KeyValPairColour);
                            if (token2 != null)
                            {
                                record.SetColor(token2.RawValue);
                            }
                            break;

                        case "TYPE":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                                FormatTokenKind.KeyValPairType);
                            if (token2 != null)
                            {
                                record.SetType(token2.RawValue);
                            }
                            break;

                        case "MATERIAL":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                                FormatTokenKind.KeyValPairMaterial);
                            if (token2 != null)
                            {
                                record.SetMaterial(token2.RawValue);
                            }
                            break;

                        // BUSH is kept as raw text, like TYPE, MATERIAL and COLOUR.
                        case "BUSH":
                            token2 = parser.HandOffKeyValPairKeywordStringConvertible(token3,
                                FormatTokenKind.KeyValPairBush);
                            if (token2 != null)
                            {
                                record.SetBush(token2.RawValue);
                            }
                            break;

                        case "CHAINAGE":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairChainage);
                            if (token2 != null)
                            {
                                record.SetChainage(token2.NumericalValue);
                            }
                            break;

                        case "HCB":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairHcb);
                            if (token2 != null)
                            {
                                // The number is cast to int, which truncates toward zero: 3.9
                                // becomes 3.
                                record.SetHcb((int)token2.NumericalValue);
                            }
                            break;

                        case "GRADE":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairGrade);
                            if (token2 != null)
                            {
                                record.SetGrade(token2.NumericalValue);
                            }
                            break;

                        case "DEPTH":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairDepth);
                            if (token2 != null)
                            {
                                record.SetDepth(token2.NumericalValue);
                            }
                            break;

                        case "DIAMETER":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairDiameter);
                            if (token2 != null)
                            {
                                record.SetDiameter(token2.NumericalValue);
                            }
                            break;

                        case "LENGTH":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairLength);
                            if (token2 != null)
                            {
                                record.SetLength(token2.NumericalValue);
                            }
                            break;

                        case "LEVEL":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairLevel);
                            if (token2 != null)
                            {
                                record.SetLevel(token2.NumericalValue);
                            }
                            break;

                        case "ADOPTED_LEVEL":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3,
                                FormatTokenKind.KeyValPairAdoptedLevel);
                            if (token2 != null)
                            {
                                record.SetAdoptedLevel(token2.NumericalValue);
                            }
                            break;

                        case "IP":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairIp);
                            if (token2 != null)
                            {
                                record.SetIp(token2.NumericalValue);
                            }
                            break;

                        case "RATIO":
                            token2 = parser.HandOffKeyValPairKeywordNumber(token3, FormatTokenKind.KeyValPairRatio);
                            if (token2 != null)
                            {
                                record.SetRatio(token2.NumericalValue);
                            }
                            break;

                        case "SIDE":
                            // SIDE is parsed by a left/right helper into a boolean that is stored
                            // as IsRight.
                            token2 = parser.HandOffKeyValPairKeywordBooleanLeftRight(token3,
                                FormatTokenKind.KeyValPairSide);
                            if (token2 != null)
                            {
                                record.SetIsRight(token2.BooleanValue);
                            }
                            break;

                        default:
                            token3.IsUnexpected = true;
                            token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(token3);
                            break;
                    }
                }
                else if (token3.Kind == FormatTokenKind.DataBlockEnd)
                {
                    if (parser.IsStoringTokens)
                    {
                        parser.Tokens.Add(token3);
                    }
                    break;
                }
                else if (token3.Kind == FormatTokenKind.DataBlockStart)
                {
                    tokenizer.NextDataBlockEnd();
                }
                else if (token3.Kind == FormatTokenKind.EOF)
                {
                    error = true;
                    token3.IsUnexpected = true;
                    ErrorCondition = token3.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(token3);
                    break;
                }
                else
                {
                    error = true;
                    token3.IsUnexpected = true;
                    ErrorCondition = token3.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"),
                        token3.Kind, token3.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token3);
                    break;
                }
            }

            // Missing coordinates reject the connection. The other fields never block it.
            if (!(readX && readY && readZ))
            {
                ErrorCondition = Localizer.GetString("ElmErrDrainageHouseConnectionHasMissingXyzData");
                return false;
            }

            // As in the other readers, the record is kept whenever its coordinates were read, and
            // any error is reported only through the return value.
            record.SetCoordinate(new Vec3D(x, y, z));
            _houseConnections.Add(record);
            return !error;
        }

        /// <summary>
        /// Indexes the vertex list only. An index outside 0 to Count - 1 makes the List indexer
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public override Vec3D GetCoordinate(int index)
        {
            return _data[index].Coordinate;
        }

        /// <summary>
        /// Flattens the vertices into x, y, z triples. Example: two vertices give a 6-element array
        /// laid out as x0, y0, z0, x1, y1, z1.
        /// </summary>
        public override double[] GetCoordinateArray()
        {
            double[] coords = new double[_data.Count * 3];
            // i walks vertices while j walks array slots three at a time, so vertex i always lands
            // at slots 3i to 3i + 2.
            for (int i = 0, j = 0; i < _data.Count; ++i, j += 3)
            {
                coords[j + 0] = _data[i].Coordinate.X;
                coords[j + 1] = _data[i].Coordinate.Y;
                coords[j + 2] = _data[i].Coordinate.Z;
            }
            return coords;
        }

        /// <summary>
        /// Same layout as the overload above, but any z exactly equal to the element's NullValue is
        /// replaced by defaultZ.
        /// </summary>
        public override double[] GetCoordinateArray(double defaultZ)
        {
            double[] coords = new double[_data.Count * 3];
            for (int i = 0, j = 0; i < _data.Count; ++i, j += 3)
            {
                double z = _data[i].Coordinate.Z;
                // The comparison is exact equality. Example: with NullValue -999 and defaultZ 0, a
                // stored z of -999 becomes 0, while -998.9999 is kept as it is.
                if (z == NullValue) { z = defaultZ; }
                coords[j + 0] = _data[i].Coordinate.X;
                coords[j + 1] = _data[i].Coordinate.Y;
                coords[j + 2] = z;
            }
            return coords;
        }

        /// <summary>
        /// Only the AutodeskCivil3D target reports true. Dynamite and every other target report
        /// false.
        /// </summary>
        public override bool CanBuild(BuildTargetType target)
        {
            switch (target)
            {
                case BuildTargetType.AutodeskCivil3D:
                    return true;

                case BuildTargetType.Dynamite:
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds a readable dump for diagnostics: the base text, then the outfall and flow
        /// direction, the vertices, and each record list with its read flags.
        /// </summary>
        public override string AsString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(base.AsString());

            // The read flag is printed next to each value, so a default zero can be told apart
            // from a zero that was actually in the file.
            sb.AppendFormat("\nOutfall : {0} (read:{1})\n", Outfall, ReadOutfall);
            sb.AppendFormat("FlowDirection : {0} (read:{1})\n", FlowDirection, ReadFlowDirection);

            sb.Append("\nRecords:\n");
            for (int i = 0; i < _data.Count; ++i)
            {
                var d = _data[i];

                // Each vertex line reads as index, x, y, z, radius, bulge flag.
                sb.AppendFormat("{0}: {1}, {2}, {3}, {4}, {5}\n", i,
                    d.Coordinate.X, d.Coordinate.Y, d.Coordinate.Z, d.Radius, d.Bulge);
            }

            // Each record section is printed only when its list is non-empty, and records are
            // numbered from 0 in list order.
            if (_pits.Count != 0)
            {
                sb.Append("\n");
                int idx = 0;
                foreach (var pr in _pits)
                {
                    sb.AppendFormat("---------- Pit # {0} ----------\n", idx);
                    sb.AppendFormat("Pit Coordinate : {0}, {1}, {2} (read:{3})\n",
                        pr.Coordinate.X, pr.Coordinate.Y, pr.Coordinate.Z, pr.ReadCoordinate);
                    sb.AppendFormat("Pit Diameter : {0} (read:{1})\n", pr.Diameter, pr.ReadDiameter);
                    sb.AppendFormat("Pit Ip : {0} (read:{1})\n", pr.Ip, pr.ReadIp);
                    sb.AppendFormat("Pit IsFloating : {0} (read:{1})\n", pr.IsFloating, pr.ReadIsFloating);
                    sb.AppendFormat("Pit Name : {0} (read:{1})\n", pr.Name, pr.ReadName);
                    sb.AppendFormat("Pit Chainage : {0} (read:{1})\n", pr.Chainage, pr.ReadChainage);
                    sb.AppendFormat("Pit Hgl : {0} (read:{1})\n", pr.Hgl, pr.ReadHgl);
                    sb.AppendFormat("Pit Ratio : {0} (read:{1})\n", pr.Ratio, pr.ReadRatio);
                    sb.AppendFormat("Pit RoadChainage : {0} (read:{1})\n", pr.RoadChainage, pr.ReadRoadChainage);
                    sb.AppendFormat("Pit RoadName : {0} (read:{1})\n", pr.RoadName, pr.ReadRoadName);
                    sb.AppendFormat("Pit TypeName : {0} (read:{1})\n", pr.TypeName, pr.ReadTypeName);

                    // An attribute container is printed only when present and non-empty.
                    if (pr.AttributeContainer != null)
                    {
                        if (!pr.AttributeContainer.IsEmpty)
                        {
                            sb.Append(pr.AttributeContainer.AsString());
                        }
                    }
                    idx++;
                }
            }

            if (_pipes.Count != 0)
            {
                sb.Append("\n");
                int idx = 0;
                foreach (var pr in _pipes)
                {
                    sb.AppendFormat("---------- Pipe # {0} ----------\n", idx);
                    sb.AppendFormat("Pipe Diameter : {0} (read:{1})\n", pr.Diameter, pr.ReadDiameter);
                    sb.AppendFormat("Pipe DsHgl : {0} (read:{1})\n", pr.DsHgl, pr.ReadDsHgl);
                    sb.AppendFormat("Pipe DsLevel : {0} (read:{1})\n", pr.DsLevel, pr.ReadDsLevel);
                    sb.AppendFormat("Pipe FlowVelocity : {0} (read:{1})\n", pr.FlowVelocity, pr.ReadFlowVelocity);
                    sb.AppendFormat("Pipe FlowVolume : {0} (read:{1})\n", pr.FlowVolume, pr.ReadFlowVolume);
                    sb.AppendFormat("Pipe Name : {0} (read:{1})\n", pr.Name, pr.ReadName);
                    sb.AppendFormat("Pipe TypeName : {0} (read:{1})\n", pr.TypeName, pr.ReadTypeName);
                    sb.AppendFormat("Pipe UsHgl : {0} (read:{1})\n", pr.UsHgl, pr.ReadUsHgl);
                    sb.AppendFormat("Pipe UsLevel : {0} (read:{1})\n", pr.UsLevel, pr.ReadUsLevel);

                    if (pr.AttributeContainer != null)
                    {
                        if (!pr.AttributeContainer.IsEmpty)
                        {
                            sb.Append(pr.AttributeContainer.AsString());
                        }
                    }
                    idx++;
                }
            }

            if (_propertyControls.Count != 0)
            {
                sb.Append("\n");
                int idx = 0;
                foreach (var prcr in _propertyControls)
                {
                    sb.AppendFormat("---------- Property Control # {0} ----------\n", idx);
                    sb.AppendFormat("PropertyControl Coordinate : {0}, {1}, {2} (read:{3})\n",
                        prcr.Coordinate.X, prcr.Coordinate.Y, prcr.Coordinate.Z, prcr.ReadCoordinate);
                    sb.AppendFormat("PropertyControl Boundary : {0} (read:{1})\n", prcr.Boundary, prcr.ReadBoundary);
                    sb.AppendFormat("PropertyControl Chainage : {0} (read:{1})\n", prcr.Chainage, prcr.ReadChainage);
                    sb.AppendFormat("PropertyControl ColorName : {0} (read:{1})\n", prcr.ColorName, prcr.ReadColorName);
                    sb.AppendFormat("PropertyControl Cover : {0} (read:{1})\n", prcr.Cover, prcr.ReadCover);
                    sb.AppendFormat("PropertyControl Diameter : {0} (read:{1})\n", prcr.Diameter, prcr.ReadDiameter);
                    sb.AppendFormat("PropertyControl Grade : {0} (read:{1})\n", prcr.Grade, prcr.ReadGrade);
                    sb.AppendFormat("PropertyControl Ip : {0} (read:{1})\n", prcr.Ip, prcr.ReadIp);
                    sb.AppendFormat("PropertyControl Name : {0} (read:{1})\n", prcr.Name, prcr.ReadName);
                    sb.AppendFormat("PropertyControl Ratio : {0} (read:{1})\n", prcr.Ratio, prcr.ReadRatio);
                    sb.AppendFormat("PropertyControl StartLevel : {0} (read:{1})\n", prcr.StartLevel, prcr.ReadStartLevel);
                    
                    if (prcr.AttributeContainer != null)
                    {
                        if (!prcr.AttributeContainer.IsEmpty)
                        {
                            sb.Append(prcr.AttributeContainer.AsString());
                        }
                    }

                    // Nested vertices are printed only when the control's DATA block was attached,
                    // because Data stays null otherwise.
                    if (prcr.Data != null)
                    {
                        sb.Append("\nPropertyControl Records:\n");
                        for (int i = 0; i < prcr.Data.Count; ++i)
                        {
                            var pcr = prcr.Data[i];

                            sb.AppendFormat("{0}: {1}, {2}, {3}, {4}, {5}\n", i,
                                pcr.Coordinate.X, pcr.Coordinate.Y, pcr.Coordinate.Z, pcr.Radius, pcr.Bulge);
                        }
                    }
                    idx++;
                }
            }

            if (_houseConnections.Count != 0)
            {
                sb.Append("\n");
                int idx = 0;
                foreach (var hcr in _houseConnections)
                {
                    sb.AppendFormat("---------- House Connection # {0} ----------\n", idx);
                    sb.AppendFormat("HouseConnection AdoptedLevel : {0} (read:{1})\n",
                        hcr.AdoptedLevel, hcr.ReadAdoptedLevel);
                    sb.AppendFormat("HouseConnection BushName : {0} (read:{1})\n",
                        hcr.BushName, hcr.ReadBushName);
                    sb.AppendFormat("HouseConnection Chainage : {0} (read:{1})\n",
                        hcr.Chainage, hcr.ReadChainage);
                    sb.AppendFormat("HouseConnection ColorName : {0} (read:{1})\n",
                        hcr.ColorName, hcr.ReadColorName);
                    // The label on this line reads Radius, but the values printed are the
                    // connection's coordinate and its read flag.
                    sb.AppendFormat("HouseConnection Radius : {0}, {1}, {2} (read:{3})\n",
                        hcr.Coordinate.X, hcr.Coordinate.Y, hcr.Coordinate.Z, hcr.ReadCoordinate);
                    sb.AppendFormat("HouseConnection Depth : {0} (read:{1})\n",
                        hcr.Depth, hcr.ReadDepth);
                    sb.AppendFormat("HouseConnection Diameter : {0} (read:{1})\n",
                        hcr.Diameter, hcr.ReadDiameter);
                    sb.AppendFormat("HouseConnection Grade : {0} (read:{1})\n",
                        hcr.Grade, hcr.ReadGrade);
                    sb.AppendFormat("HouseConnection Hcb : {0} (read:{1})\n",
                        hcr.Hcb, hcr.ReadHcb);
                    sb.AppendFormat("HouseConnection Ip : {0} (read:{1})\n",
                        hcr.Ip, hcr.ReadIp);
                    sb.AppendFormat("HouseConnection IsRight : {0} (read:{1})\n",
                        hcr.IsRight, hcr.ReadIsRight);
                    sb.AppendFormat("HouseConnection Length : {0} (read:{1})\n",
                        hcr.Length, hcr.ReadLength);
                    sb.AppendFormat("HouseConnection Level : {0} (read:{1})\n",
                        hcr.Level, hcr.ReadLevel);
                    sb.AppendFormat("HouseConnection MaterialName : {0} (read:{1})\n",
                        hcr.MaterialName, hcr.ReadMaterialName);
                    sb.AppendFormat("HouseConnection Name : {0} (read:{1})\n",
                        hcr.Name, hcr.ReadName);
                    sb.AppendFormat("HouseConnection Ratio : {0} (read:{1})\n",
                        hcr.Ratio, hcr.ReadRatio);
                    sb.AppendFormat("HouseConnection TypeName : {0} (read:{1})\n",
                        hcr.TypeName, hcr.ReadTypeName);
                    if (hcr.AttributeContainer != null)
                    {
                        if (!hcr.AttributeContainer.IsEmpty)
                        {
                            sb.Append(hcr.AttributeContainer.AsString());
                        }
                    }
                    idx++;
                }
            }

            return sb.ToString();
        }

        #region Nested Structs

        /// <summary>
        /// One polyline vertex as read from a data block: the position, a radius and a boolean flag
        /// taken from the fifth number of the group.
        /// </summary>
        public struct Record
        {
            public bool Bulge;
            public Vec3D Coordinate;
            public double Radius;

            public Record(Vec3D coordinate, double radius, bool bulge)
            {
                Coordinate = coordinate;
                Radius = radius;
                Bulge = bulge;
            }
        }

        /// <summary>
        /// One pit as read from a PIT block. Each value is paired with a Read flag that only its
        /// setter turns on, so assigning a public field directly leaves the flag false.
        /// </summary>
        public struct PitRecord
        {
            /// <summary>
            /// Stays null when the block had no attributes or an empty attribute set.
            /// </summary>
            public NamedAttributeContainer AttributeContainer;

            public bool ReadCoordinate;
            public Vec3D Coordinate;

            public bool ReadDiameter;
            public double Diameter;

            public bool ReadIp;
            public double Ip;

            public bool ReadIsFloating;
            public bool IsFloating;

            public bool ReadName;
            public string Name;

            public bool ReadChainage;
            public double Chainage;

            public bool ReadHgl;
            public double Hgl;

            public bool ReadRatio;
            public double Ratio;

            public bool ReadRoadChainage;
            public double RoadChainage;

            public bool ReadRoadName;
            public string RoadName;

            public bool ReadTypeName;
            public string TypeName;

            /// <summary>
            /// Unlike the other setters, this one has no read flag. A null container means no
            /// attributes.
            /// </summary>
            public void SetAttributeContainer(NamedAttributeContainer container)
            {
                AttributeContainer = container;
            }

            /// <summary>
            /// The only way ReadCoordinate becomes true. ReadPit calls it once all of X, Y and Z
            /// have been read.
            /// </summary>
            public void SetCoordinate(Vec3D coordinate)
            {
                Coordinate = coordinate;
                ReadCoordinate = true;
            }

            /// <summary>
            /// The setters change the struct they are called on. Calling one on an element taken
            /// from a list, such as Pits[0].SetName, changes only a temporary copy, so replace the
            /// element instead.
            /// </summary>
            public void SetName(string name)
            {
                Name = name;
                ReadName = true;
            }

            public void SetRoadName(string name)
            {
                RoadName = name;
                ReadRoadName = true;
            }

            public void SetType(string type)
            {
                TypeName = type;
                ReadTypeName = true;
            }

            public void SetIsFloating(bool isFloating)
            {
                IsFloating = isFloating;
                ReadIsFloating = true;
            }

            public void SetChainage(double value)
            {
                Chainage = value;
                ReadChainage = true;
            }

            public void SetHgl(double value)
            {
                Hgl = value;
                ReadHgl = true;
            }

            public void SetRoadChainage(double value)
            {
                RoadChainage = value;
                ReadRoadChainage = true;
            }

            public void SetDiameter(double value)
            {
                Diameter = value;
                ReadDiameter = true;
            }

            public void SetIp(double value)
            {
                Ip = value;
                ReadIp = true;
            }

            public void SetRatio(double value)
            {
                Ratio = value;
                ReadRatio = true;
            }
        }

        /// <summary>
        /// One pipe as read from a PIPE block. It holds levels, hydraulic grades and flow values
        /// but no position. Each value has a Read flag that only its setter sets.
        /// </summary>
        public struct PipeRecord
        {
            public NamedAttributeContainer AttributeContainer;

            public bool ReadDiameter;
            public double Diameter;

            public bool ReadDsHgl;
            public double DsHgl;

            public bool ReadDsLevel;
            public double DsLevel;

            public bool ReadFlowVelocity;
            public double FlowVelocity;

            public bool ReadFlowVolume;
            public double FlowVolume;

            public bool ReadName;
            public string Name;

            public bool ReadTypeName;
            public string TypeName;

            public bool ReadUsHgl;
            public double UsHgl;

            public bool ReadUsLevel;
            public double UsLevel;

            /// <summary>
            /// Stores the reference as given. Clearing it later through any copy of the record
            /// empties the same container.
            /// </summary>
            public void SetAttributeContainer(NamedAttributeContainer container)
            {
                AttributeContainer = container;
            }

            public void SetName(string name)
            {
                Name = name;
                ReadName = true;
            }

            public void SetType(string type)
            {
                TypeName = type;
                ReadTypeName = true;
            }

            public void SetDiameter(double value)
            {
                Diameter = value;
                ReadDiameter = true;
            }

            public void SetUsLevel(double value)
            {
                UsLevel = value;
                ReadUsLevel = true;
            }
            public void SetDsLevel(double value)
            {
                DsLevel = value;
                ReadDsLevel = true;
            }

            public void SetUsHgl(double value)
            {
                UsHgl = value;
                ReadUsHgl = true;
            }

            public void SetDsHgl(double value)
            {
                DsHgl = value;
                ReadDsHgl = true;
            }

            public void SetFlowVelocity(double value)
            {
                FlowVelocity = value;
                ReadFlowVelocity = true;
            }

            public void SetFlowVolume(double value)
            {
                FlowVolume = value;
                ReadFlowVolume = true;
            }
        }

        /// <summary>
        /// One property control as read from a PROPERTY_CONTROL block: its own position and values,
        /// each with a Read flag, plus an optional nested vertex list.
        /// </summary>
        public struct PropertyControlRecord
        {
            public NamedAttributeContainer AttributeContainer;

            /// <summary>
            /// Null until SetData runs. ReadPropertyControlData calls it once the inner DATA block
            /// has opened, even if the block later fails.
            /// </summary>
            public List<Record> Data;

            public bool ReadCoordinate;
            public Vec3D Coordinate;

            public bool ReadBoundary;
            public double Boundary;

            public bool ReadChainage;
            public double Chainage;

            public bool ReadColorName;
            public string ColorName;

            public bool ReadCover;
            public double Cover;

            public bool ReadDiameter;
            public double Diameter;

            public bool ReadGrade;
            public double Grade;

            public bool ReadIp;
            public double Ip;

            public bool ReadName;
            public string Name;

            public bool ReadRatio;
            public double Ratio;

            public bool ReadStartLevel;
            public double StartLevel;

            public void SetAttributeContainer(NamedAttributeContainer container)
            {
                AttributeContainer = container;
            }

            /// <summary>
            /// There is no read flag for this field. Callers test Data for null instead, as
            /// Boundary2D and AsString do.
            /// </summary>
            public void SetData(List<Record> data)
            {
                Data = data;
            }

            /// <summary>
            /// Set by ReadPropertyControl only after X, Y and Z were all read, so a stored control
            /// always has ReadCoordinate true.
            /// </summary>
            public void SetCoordinate(Vec3D coordinate)
            {
                Coordinate = coordinate;
                ReadCoordinate = true;
            }

            public void SetName(string name)
            {
                Name = name;
                ReadName = true;
            }

            public void SetColor(string colorName)
            {
                ColorName = colorName;
                ReadColorName = true;
            }

            public void SetChainage(double value)
            {
                Chainage = value;
                ReadChainage = true;
            }

            public void SetDiameter(double value)
            {
                Diameter = value;
                ReadDiameter = true;
            }

            public void SetIp(double value)
            {
                Ip = value;
                ReadIp = true;
            }

            public void SetRatio(double value)
            {
                Ratio = value;
                ReadRatio = true;
            }

            public void SetGrade(double value)
            {
                Grade = value;
                ReadGrade = true;
            }

            public void SetCover(double value)
            {
                Cover = value;
                ReadCover = true;
            }

            public void SetBoundary(double value)
            {
                Boundary = value;
                ReadBoundary = true;
            }

            public void SetStartLevel(double value)
            {
                StartLevel = value;
                ReadStartLevel = true;
            }
        }

        /// <summary>
        /// One house connection as read from a HOUSE_CONNECTION block. The values are stored as
        /// text, numbers, an int and a side flag, each paired with a Read flag that only its setter
        /// sets.
        /// </summary>
        public struct HouseConnectionRecord
        {
            public NamedAttributeContainer AttributeContainer;

            public bool ReadAdoptedLevel;
            public double AdoptedLevel;

            public bool ReadBushName;
            public string BushName;

            public bool ReadChainage;
            public double Chainage;

            public bool ReadColorName;
            public string ColorName;

            public bool ReadCoordinate;
            public Vec3D Coordinate;

            public bool ReadDepth;
            public double Depth;

            public bool ReadDiameter;
            public double Diameter;

            public bool ReadGrade;
            public double Grade;

            public bool ReadHcb;
            public int Hcb;

            public bool ReadIp;
            public double Ip;

            public bool ReadIsRight;
            public bool IsRight;

            public bool ReadLength;
            public double Length;

            public bool ReadLevel;
            public double Level;

            public bool ReadMaterialName;
            public string MaterialName;

            public bool ReadName;
            public string Name;

            public bool ReadRatio;
            public double Ratio;

            public bool ReadTypeName;
            public string TypeName;

            public void SetAttributeContainer(NamedAttributeContainer container)
            {
                AttributeContainer = container;
            }


            /// <summary>
            /// ReadHouseConnection calls this only when all three coordinates were read, so every
            /// stored connection has ReadCoordinate true.
            /// </summary>
            public void SetCoordinate(Vec3D coordinate)
            {
                Coordinate = coordinate;
                ReadCoordinate = true;
            }

            public void SetName(string name)
            {
                Name = name;
                ReadName = true;
            }

            public void SetType(string type)
            {
                TypeName = type;
                ReadTypeName = true;
            }

            public void SetColor(string colorName)
            {
                ColorName = colorName;
                ReadColorName = true;
            }

            public void SetMaterial(string material)
            {
                MaterialName = material;
                ReadMaterialName = true;
            }

            public void SetBush(string bush)
            {
                BushName = bush;
                ReadBushName = true;
            }

            public void SetChainage(double value)
            {
                Chainage = value;
                ReadChainage = true;
            }

            public void SetDiameter(double value)
            {
                Diameter = value;
                ReadDiameter = true;
            }

            public void SetIp(double value)
            {
                Ip = value;
                ReadIp = true;
            }

            public void SetRatio(double value)
            {
                Ratio = value;
                ReadRatio = true;
            }

            /// <summary>
            /// Receives the value already truncated to int by the reader.
            /// </summary>
            public void SetHcb(int value)
            {
                Hcb = value;
                ReadHcb = true;
            }

            public void SetGrade(double value)
            {
                Grade = value;
                ReadGrade = true;
            }

            public void SetLength(double value)
            {
                Length = value;
                ReadLength = true;
            }

            public void SetDepth(double value)
            {
                Depth = value;
                ReadDepth = true;
            }

            public void SetLevel(double value)
            {
                Level = value;
                ReadLevel = true;
            }

            public void SetAdoptedLevel(double value)
            {
                AdoptedLevel = value;
                ReadAdoptedLevel = true;
            }

            /// <summary>
            /// True stands for the right side, as the parser's left/right helper reports it.
            /// </summary>
            public void SetIsRight(bool isRight)
            {
                IsRight = isRight;
                ReadIsRight = true;
            }
        }

        #endregion Nested Structs
    }
}
