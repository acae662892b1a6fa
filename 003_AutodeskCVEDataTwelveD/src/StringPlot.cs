/*
 * Parses one plot element from a 12D FormatV1 token range and decides whether enough of it was
 * read to build the plot for a given target. Read bounds the tokenizer to the element's data
 * tokens and walks them one at a time. Each recognised keyword goes either to the shared base
 * handler or to a parser hand-off that reads a number, string or boolean value. Unknown words and
 * tokens are flagged and stored but do not stop the walk, which ends only at end-of-file or at the
 * close of the open data block. CanBuild then checks the Read* flags that the walk set, and
 * AsString dumps every field for inspection.
 */
using System;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// A plot stored in a 12D FormatV1 file.
    /// </summary>
    public class StringPlot : StringElement
    {
        public string FileName { get; set; }
        /// <summary>
        /// These text settings are filled only from string-convertible key-value pairs in Read,
        /// using the raw text of the value token, and stay null when their keyword never appears.
        /// </summary>
        public string TitleFile { get; set; }
        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public string PlotFile { get; set; }
        public string PlotterName { get; set; }
        public string SheetCode { get; set; }
        public string Plotter { get; set; }
        public string TextStyle { get; set; }
        /// <summary>
        /// Each Read* flag pairs with the value property after it. The flag turns true only when
        /// the parser hand-off returned a token, so a value that is genuinely zero or false can be
        /// told apart from one that was never in the file; CanBuild tests these flags, not the
        /// values.
        /// </summary>
        public bool ReadBorder { get; set; }
        public bool Border { get; set; }
        public bool ReadViewport { get; set; }
        public bool Viewport { get; set; }
        public bool ReadUserTitleFile { get; set; }
        public bool UserTitleFile { get; set; }
        public bool ReadTextSize { get; set; }
        public double TextSize { get; set; }
        public bool ReadWidth { get; set; }
        public double Width { get; set; }
        public bool ReadHeight { get; set; }
        public double Height { get; set; }
        public bool ReadScale { get; set; }
        public double Scale { get; set; }
        public bool ReadRotation { get; set; }
        public double Rotation { get; set; }
        public bool ReadOriginX { get; set; }
        public double OriginX { get; set; }
        public bool ReadOriginY { get; set; }
        public double OriginY { get; set; }
        public bool ReadLeftMargin { get; set; }
        public double LeftMargin { get; set; }
        public bool ReadRightMargin { get; set; }
        public double RightMargin { get; set; }
        public bool ReadTopMargin { get; set; }
        public double TopMargin { get; set; }
        public bool ReadBottomMargin { get; set; }
        public double BottomMargin { get; set; }

        /// <summary>
        /// Reports the plot kind and always claims support, unlike the build check in CanBuild,
        /// which can still refuse.
        /// </summary>
        public override StringElementType ElementType => StringElementType.Plot;
        public override bool IsSupported => true;

        public StringPlot()
        { Initialize(); }

        /// <summary>
        /// All arguments go unchanged to the base constructor; Read later works only within the
        /// DataStartToken..DataEndToken range.
        /// </summary>
        public StringPlot(string name, FormatToken start, FormatToken end,
                          double nullValue, BreaklineType breaklineType,
                          string colorName, string styleName)
            : base(name, start, end, nullValue, breaklineType, colorName, styleName)
        { Initialize(); }

        /// <summary>
        /// Both constructors call this; it has nothing to set up because every property starts at
        /// its type default.
        /// </summary>
        void Initialize()
        {
        }

        /// <summary>
        /// The Disposed guard makes repeated calls harmless: base disposal runs at most once, and
        /// the plot owns no resources of its own to release.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                base.Dispose(disposing);
                Disposed = true;
            }
        }

        /// <summary>
        /// The plot holds no collections of its own, so cleanup is left entirely to the base.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// Returns the verdict of CanBuild for the target, not whether parsing was error-free. A
        /// file with unrecognised words can still return true if all required numeric values were
        /// read.
        /// </summary>
        public override bool Read(FormatReader reader, BuildTargetType buildTarget)
        {
            FormatParser parser = reader.Parser;
            FormatTokenizer tokzr = parser.Tokenizer;
            // Restricts the tokenizer to this element's range. Every path out of the loop goes
            // through BUILD_STRING, so the matching Stop always runs.
            tokzr.Start(DataStartToken, DataEndToken);

            FormatToken token = null;
            FormatToken keyToken = null;

            // The loop has no condition. It leaves only by the jumps to BUILD_STRING on EOF or
            // DataBlockEnd; bad tokens are recorded and reading continues with the next token.
            for (;;)
            {
                // Grab token
                token = tokzr.NextWithinDepth();

                // Check for validity
                bool badToken = false;

                // NextWithinDepth supplies tokens at the current nesting depth; nested blocks met
                // here are skipped rather than parsed.
                switch (token.Kind)
                {
                    // Got to the end of the element. There is no terminating token.
                    case FormatTokenKind.EOF:
                        // When the parser is recording tokens, the terminating token is added so
                        // the stored stream shows where the element ended.
                        if (parser.IsStoringTokens)
                            parser.Tokens.Add(token);
                        goto BUILD_STRING;

                    // Got to the end of the currently open data block without getting
                    // to the end of the element.
                    case FormatTokenKind.DataBlockEnd:
                        if (parser.IsStoringTokens)
                            parser.Tokens.Add(token);
                        goto BUILD_STRING;

                    // Found a data block. Skip the entire data block.
                    case FormatTokenKind.DataBlockStart:
                        // NextDataBlockEnd consumes everything up to the matching block end, so
                        // nothing inside a nested block is inspected or reported as bad.
                        tokzr.NextDataBlockEnd();        // this is the matching data block end
                        break;

                    // Word is the most common. Switch on value of word.
                    case FormatTokenKind.Word:
                        // Upper-casing makes keyword matching case-insensitive, so "width" and
                        // "Width" both reach the WIDTH case.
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
                                // These keywords are common to all string elements, so the base
                                // class reads them and keeps their values.
                                ReadBaseToken(token, parser, keyWord);
                                break;

                            case "TEXT_SIZE":
                                // The hand-off returns null when no usable number follows the
                                // keyword. The value and its flag are then left as they were, so
                                // an earlier successful read of the same keyword survives. For
                                // "TEXT_SIZE 2.5", TextSize becomes 2.5 and ReadTextSize becomes
                                // true.
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairTextSize);
                                if (keyToken != null)
                                { TextSize = keyToken.NumericalValue; ReadTextSize = true; }
                                break;
                            case "WIDTH":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairWidth);
                                if (keyToken != null)
                                { Width = keyToken.NumericalValue; ReadWidth = true; }
                                break;
                            case "HEIGHT":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairHeight);
                                if (keyToken != null)
                                { Height = keyToken.NumericalValue; ReadHeight = true; }
                                break;
                            case "SCALE":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairScale);
                                if (keyToken != null)
                                { Scale = keyToken.NumericalValue; ReadScale = true; }
                                break;
                            case "ROTATION":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairRotation);
                                if (keyToken != null)
                                { Rotation = keyToken.NumericalValue; ReadRotation = true; }
                                break;
                            // XORIGIN and YORIGIN are the file's keywords for OriginX and OriginY.
                            case "XORIGIN":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairOriginX);
                                if (keyToken != null)
                                { OriginX = keyToken.NumericalValue; ReadOriginX = true; }
                                break;
                            case "YORIGIN":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairOriginY);
                                if (keyToken != null)
                                { OriginY = keyToken.NumericalValue; ReadOriginY = true; }
                                break;
                            case "LEFT_MARGIN":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairLeftMargin);
                                if (keyToken != null)
                                { LeftMargin = keyToken.NumericalValue; ReadLeftMargin = true; }
                                break;
                            case "RIGHT_MARGIN":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairRightMargin);
                                if (keyToken != null)
                                { RightMargin = keyToken.NumericalValue; ReadRightMargin = true; }
                                break;
                            case "TOP_MARGIN":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairTopMargin);
                                if (keyToken != null)
                                { TopMargin = keyToken.NumericalValue; ReadTopMargin = true; }
                                break;
                            case "BOTTOM_MARGIN":
                                keyToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairBottomMargin);
                                if (keyToken != null)
                                { BottomMargin = keyToken.NumericalValue; ReadBottomMargin = true; }
                                break;

                            case "TITLE_FILE":
                                // String hand-offs also return null on failure, leaving the
                                // property unchanged. A repeated keyword that succeeds overwrites
                                // the earlier text.
                                keyToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTitleFile);
                                if (keyToken != null)
                                    TitleFile = keyToken.RawValue;
                                break;
                            case "TITLE_1":
                                keyToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTitle1);
                                if (keyToken != null)
                                    Title1 = keyToken.RawValue;
                                break;
                            case "TITLE_2":
                                keyToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTitle2);
                                if (keyToken != null)
                                    Title2 = keyToken.RawValue;
                                break;
                            case "PLOT_FILE":
                                keyToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairPlotFile);
                                if (keyToken != null)
                                    PlotFile = keyToken.RawValue;
                                break;
                            case "SHEET_CODE":
                                keyToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairSheetCode);
                                if (keyToken != null)
                                    SheetCode = keyToken.RawValue;
                                break;
                            case "PLOTTER":
                                keyToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairPlotter);
                                if (keyToken != null)
                                    Plotter = keyToken.RawValue;
                                break;
                            case "TEXTSTYLE":
                                keyToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTextStyle);
                                if (keyToken != null)
                                    TextStyle = keyToken.RawValue;
                                break;
                            case "PLOTTER_NAME":
                                keyToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairPlotterName);
                                if (keyToken != null)
                                    PlotterName = keyToken.RawValue;
                                break;

                            // Bool type switches
                            case "BORDER":
                                // Boolean keywords follow the same pattern: the parsed
                                // BooleanValue is stored and the matching flag is set only when
                                // the hand-off succeeds.
                                keyToken = parser.HandOffKeyValPairKeywordBoolean(token, FormatTokenKind.KeyValPairBorder);
                                if (keyToken != null)
                                { Border = keyToken.BooleanValue; ReadBorder = true; }
                                break;
                            case "VIEWPORT":
                                keyToken = parser.HandOffKeyValPairKeywordBoolean(token, FormatTokenKind.KeyValPairViewport);
                                if (keyToken != null)
                                { Viewport = keyToken.BooleanValue; ReadViewport = true; }
                                break;
                            // The USE_TITLE_FILE keyword fills the UserTitleFile pair of
                            // properties.
                            case "USE_TITLE_FILE":
                                keyToken = parser.HandOffKeyValPairKeywordBoolean(token, FormatTokenKind.KeyValPairUseTitleFile);
                                if (keyToken != null)
                                { UserTitleFile = keyToken.BooleanValue; ReadUserTitleFile = true; }
                                break;

                            // Unrecognized words
                            default:
                                // An unknown word is marked unexpected, with a localised message
                                // that quotes the word but gives the element's start line and
                                // column, not the word's own position. It is stored with the
                                // parser's bad tokens and the loop goes on.
                                token.IsUnexpected = true;
                                token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"),
                                                       token.RawValue, DataStartToken.Line, DataStartToken.Column);
                                parser.StoreBadToken(token);
                                break;
                        }
                        break;

                    // Unknown other tokens
                    default:
                        // Any other token kind, such as a bare number outside a key-value pair, is
                        // reported after the switch.
                        badToken = true;
                        break;
                }

                if (badToken)
                {
                    token.IsUnexpected = true;
                    // This message also names the token kind, so an unexpected number can be told
                    // apart from an unexpected word.
                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"),
                                           token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token);
                }
            }

        BUILD_STRING:
            tokzr.Stop();
            // Stop releases the range set by Start, and only then is buildability judged from the
            // flags gathered above.
            return CanBuild(buildTarget);
        }

        /// <summary>
        /// Decides whether the read data is enough for the target and, for the Civil 3D case, sets
        /// ErrorCondition when it is not.
        /// </summary>
        public override bool CanBuild(BuildTargetType target)
        {
            switch (target)
            {
                case BuildTargetType.AutodeskCivil3D:
                    // Civil 3D needs all ten geometry values: width, height, rotation, the four
                    // margins, both origin coordinates and scale. TextSize, the text fields and
                    // the booleans are optional. If every one is read except ROTATION, the check
                    // fails with ElmErrPlotHasMissingData.
                    if (!ReadWidth
                     || !ReadHeight
                     || !ReadRotation
                     || !ReadLeftMargin
                     || !ReadRightMargin
                     || !ReadTopMargin
                     || !ReadBottomMargin
                     || !ReadOriginX
                     || !ReadOriginY
                     || !ReadScale)
                    {
                        ErrorCondition = Localizer.GetString("ElmErrPlotHasMissingData");
                        return false;
                    }

                    return true;

                // Plots are never buildable for Dynamite, and no ErrorCondition is set on this
                // path.
                case BuildTargetType.Dynamite:
                    return false;

                // Any other target is refused in the same way, again without setting
                // ErrorCondition.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Appends the base element's text first, then one line per plot field, each ending in
        /// "\n". Unset strings print as empty because a null argument formats as nothing.
        /// </summary>
        public override string AsString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.AsString());

            // FileName is printed alongside the other text fields, although Read has no keyword
            // that assigns it.
            sb.AppendFormat("FileName : {0}\n", FileName);
            sb.AppendFormat("TitleFile : {0}\n", TitleFile);
            sb.AppendFormat("Title1 : {0}\n", Title1);
            sb.AppendFormat("Title2 : {0}\n", Title2);
            sb.AppendFormat("PlotFile : {0}\n", PlotFile);
            sb.AppendFormat("SheetCode : {0}\n", SheetCode);
            sb.AppendFormat("Plotter : {0}\n", Plotter);
            sb.AppendFormat("TextStyle : {0}\n", TextStyle);

            // Flagged values print as "value (read:flag)". A Width line of "0 (read:False)" means
            // the keyword was absent, while "0 (read:True)" means the file really gave zero.
            sb.AppendFormat("Border : {0} (read:{1})\n", Border, ReadBorder);
            sb.AppendFormat("Viewport : {0} (read:{1})\n", Viewport, ReadViewport);
            sb.AppendFormat("UserTitleFile : {0} (read:{1})\n", UserTitleFile, ReadUserTitleFile);
            sb.AppendFormat("TextSize : {0} (read:{1})\n", TextSize, ReadTextSize);
            sb.AppendFormat("Width : {0} (read:{1})\n", Width, ReadWidth);
            sb.AppendFormat("Height : {0} (read:{1})\n", Height, ReadHeight);
            sb.AppendFormat("Scale : {0} (read:{1})\n", Scale, ReadScale);
            sb.AppendFormat("Rotation : {0} (read:{1})\n", Rotation, ReadRotation);
            sb.AppendFormat("OriginX : {0} (read:{1})\n", OriginX, ReadOriginX);
            sb.AppendFormat("OriginY : {0} (read:{1})\n", OriginY, ReadOriginY);
            sb.AppendFormat("LeftMargin : {0} (read:{1})\n", LeftMargin, ReadLeftMargin);
            sb.AppendFormat("RightMargin : {0} (read:{1})\n", RightMargin, ReadRightMargin);
            sb.AppendFormat("TopMargin : {0} (read:{1})\n", TopMargin, ReadTopMargin);
            sb.AppendFormat("BottomMargin : {0} (read:{1})\n", BottomMargin, ReadBottomMargin);
            return sb.ToString();
        }
    }
}
