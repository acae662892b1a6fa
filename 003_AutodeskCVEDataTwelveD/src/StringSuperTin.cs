/*
 * Holds a string element whose data is a list of tin names. Read limits the shared tokenizer to
 * the element's data range and reads keywords until that range ends. Keywords common to all string
 * elements go to ReadBaseToken. A TINS keyword goes to ReadModels, which fills _tins. The result
 * of Read comes from CanBuild, so the element only counts as readable when at least one name was
 * collected and the target accepts it.
 */
using System.Collections.Generic;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD;

//https://help.12dmodel.com/infoensoft/help_documents/english/html/i_obj_processing_models_obj_section_xml_string_schema.htm
//https://help.12dmodel.com/infoensoft/help_documents/english/html/i_obj_processing_models_obj_section_xml_string_supertin.htm
public class StringSuperTin : StringElement
{
    //https://help.12dmodel.com/infoensoft/help_documents/english/html/i_obj_processing_models_obj_section_xml_string_supertin.htm
    private List<string> _tins;
    /// <summary>
    /// Exposes the live backing list, not a copy; ReadModels appends through this property, and
    /// after Dispose(true) the list is gone.
    /// </summary>
    public IList<string> Tins => _tins;

    public override StringElementType ElementType => StringElementType.SuperTin;
    public override bool IsSupported => false;


    public StringSuperTin() :
        base()
    {
        Initialize();
    }

    public StringSuperTin(string name, FormatToken start, FormatToken end, double nullValue, BreaklineType breaklineType, string colorName, string styleName) :
        base(name, start, end, nullValue, breaklineType, colorName, styleName)
    {
        Initialize();
    }

    /// <summary>
    /// Both constructors call this, so _tins exists before Read, Cleanup, CanBuild or AsString
    /// touch it.
    /// </summary>
    private void Initialize()
    {
        _tins = new List<string>();
    }

    /// <summary>
    /// The Disposed guard turns repeated calls into no-ops; the list is only emptied and released
    /// on managed disposal, and the base class is disposed before the flag is set.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!Disposed)
        {
            if (disposing)
            {
                _tins.Clear();
                _tins = null;
            }

            base.Dispose(disposing);
            Disposed = true;
        }
    }

    /// <summary>
    /// Empties the names but keeps the list, so the element can be read again, unlike after
    /// Dispose.
    /// </summary>
    public override void Cleanup()
    {
        _tins.Clear();
        base.Cleanup();
    }

    /// <summary>
    /// The loop runs until the bounded tokenizer reports EOF or a TINS block fails; Stop is reached
    /// on both paths before the build check.
    /// </summary>
    public override bool Read(FormatReader reader, BuildTargetType buildTarget)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;
        tokenizer.Start(DataStartToken, DataEndToken);

        FormatToken token;
        while (true)
        {
            token = tokenizer.NextWithinDepth();
            switch (token.Kind)
            {
                case FormatTokenKind.EOF:
                    if (parser.IsStoringTokens)
                    { parser.Tokens.Add(token); }
                    goto ExitLoop;

                case FormatTokenKind.Word:
                    // Keywords match case-insensitively, so "tins", "Tins" and "TINS" all reach
                    // the same case.
                    var rawValue = token.RawValue.ToUpperInvariant();
                    switch (rawValue)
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
                            ReadBaseToken(token, parser, rawValue);
                            break;

                        case "TINS":
                            // A failed TINS block marks the keyword token, reports the element's
                            // start position and abandons the rest of the element instead of
                            // reading on.
                            if (ReadModels(reader, token))
                            {
                                break;
                            }
                            // If we get here, there was a problem reading the tins.
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrFailedToReadStringData"), DataStartToken.Line, DataStartToken.Column);
                            goto ExitLoop;

                        default:
                            // Unknown words are recorded as bad tokens, and reading continues with
                            // the next token.
                            token.IsUnexpected = true;
                            token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedWordInString"), token.RawValue, DataStartToken.Line, DataStartToken.Column);
                            parser.StoreBadToken(token);
                            break;
                    }
                    break;

                default:
                    token.IsUnexpected = true;
                    token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInString"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token);
                    break;
            }
        }
        ExitLoop:
        tokenizer.Stop();

        return CanBuild(buildTarget);
    }

    // models +
    //    { 12d_model: "SURFACE_GYM", };
    // -
    private bool ReadModels(FormatReader reader, FormatToken dataToken)
    {
        // A second TINS block replaces the names from an earlier one instead of adding to them.
        if (_tins.Count != 0)
        { _tins.Clear(); }

        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;

        // Peek does not consume the token, so when no block follows, nothing is taken and the
        // caller flags the TINS keyword.
        if (tokenizer.Peek().Kind != FormatTokenKind.DataBlockStart)
        { return false; }

        // The keyword token is retagged as a models-block token with no raw value before it is
        // stored, so the stored token stream shows it as structure.
        dataToken.RawValue = null;
        dataToken.SpecificKind = FormatTokenKind.KeywordModelsBlock;
        var startOpenToken = tokenizer.Next();

        if (parser.IsStoringTokens)
        {
            parser.Tokens.Add(dataToken);
            parser.Tokens.Add(startOpenToken);
        }

        // Only EOF or an unexpected token sets this; a block that closes with no names still
        // returns true and leaves the empty-list rejection to CanBuild.
        var failedToRead = false;
        FormatToken token;
        while (true)
        {
            token = tokenizer.Next();
            switch (token.Kind)
            {
                case FormatTokenKind.EOF:
                    failedToRead = true;
                    token.IsUnexpected = true;
                    // The same message is set on both the token and the element, so the element's
                    // ErrorCondition explains why Read failed.
                    ErrorCondition = token.ErrorCondition = Localizer.GetString("TokErrUnexpectedEOF");
                    parser.StoreBadToken(token);
                    goto ExitLoop;
                case FormatTokenKind.DataBlockEnd:
                    if (parser.IsStoringTokens)
                    { parser.Tokens.Add(token); }
                    goto ExitLoop;
                case FormatTokenKind.DataBlockStart:
                    // A nested block is skipped as a whole, so none of its contents become tin
                    // names.
                    tokenizer.NextDataBlockEnd();
                    break;
                case FormatTokenKind.Word:
                case FormatTokenKind.QuotedString:
                    // Each bare word or quoted string adds one entry in file order; for example,
                    // tokens A then "B C" give Tins ["A", "B C"].
                    Tins.Add(token.RawValue);

                    if (parser.IsStoringTokens)
                    {
                        token.SpecificKind = FormatTokenKind.Value;
                        parser.Tokens.Add(token);
                    }
                    break;

                default:
                    failedToRead = true;
                    token.IsUnexpected = true;
                    ErrorCondition = token.ErrorCondition = string.Format(Localizer.GetString("TokErrUnrecognizedTokenInStringData"), token.Kind, token.RawValue, DataStartToken.Line, DataStartToken.Column);
                    parser.StoreBadToken(token);
                    goto ExitLoop;
            }
        }
        ExitLoop:

        return !failedToRead;
    }

    /// <summary>
    /// An empty list fails for every target with the no-records error; a non-empty list builds only
    /// for Civil 3D.
    /// </summary>
    public override bool CanBuild(BuildTargetType target)
    {
        if (_tins.Count == 0)
        {
            ErrorCondition = Localizer.GetString("ElmErrStringHasNoRecords");
            return false;
        }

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
    /// After the base text, each name is listed with its zero-based index; for example, names A and
    /// B add "0: A\n1: B\n".
    /// </summary>
    public override string AsString()
    {
        var sb = new StringBuilder();
        sb.Append(base.AsString());
        sb.Append("\nRecords:\n");
        for (var tin = 0; tin < Tins.Count; tin++)
        {
            sb.AppendFormat("{0}: {1}\n", tin, Tins[tin]);
        }
        return sb.ToString();
    }
}
