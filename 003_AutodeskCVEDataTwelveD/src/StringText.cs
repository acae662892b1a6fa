/*
 * Holds a text label string element: one point, the label text, and optional size, style, angle
 * and placement settings. Read limits the tokenizer to the element's data range. It passes shared
 * keywords to ReadBaseToken and parses the text-specific key/value pairs through the parser's
 * hand-off helpers, storing each accepted value. Only when X, Y and non-empty text were all read
 * does it build Coordinate. Coordinate then supplies the boundary, GetCoordinate and the
 * coordinate arrays.
 */
using System.Text;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;

namespace Autodesk.CVE.Data.TwelveD;

//https://help.12dmodel.com/infoensoft/help_documents/english/html/i_obj_processing_models_obj_section_xml_string_schema.htm
//https://help.12dmodel.com/infoensoft/help_documents/english/html/i_obj_processing_models_obj_section_xml_string_text.htm
public class StringText : StringElement
{
    /// <summary>
    /// Assigned only at the end of a successful Read; until then it keeps its default value.
    /// </summary>
    public Vec3D    Coordinate { get; set; }
    public string   Text { get; set; }
    public string   TextColorName { get; set; }

    /// <summary>
    /// Each Read flag records whether its paired value came from the data, since a zero value could
    /// otherwise be either read or defaulted.
    /// </summary>
    public bool     ReadAngle { get; set; }
    public double   Angle { get; set; }

    public bool     ReadOffset { get; set; }
    public double   Offset { get; set; }

    public bool     ReadRaise { get; set; }
    public double   Raise { get; set; }

    /// <summary>
    /// Set together with Size by whichever of WORLDSIZE, PAPERSIZE or SCREENSIZE appears last;
    /// Undefined means none was read.
    /// </summary>
    public SpaceUnitType    UnitType { get; set; }
    public double   Size { get; set; }
    public string   Style { get; set; }

    public bool     ReadSlant { get; set; }
    public double   Slant { get; set; }

    public bool     ReadXFactor { get; set; }
    public double   XFactor { get; set; }

    public TextJustification Justification { get; set; }

    public override StringElementType ElementType => StringElementType.Text;
    public override bool IsSupported => true;

    /// <summary>
    /// Each get builds a new Boundary to which only Coordinate is applied, so the extent comes from
    /// that single point.
    /// </summary>
    public override Boundary Boundary2D
    {
        get
        {
            var bounds = new Boundary();
            bounds.Apply(Coordinate);
            return bounds;
        }
    }

    public StringText() :
        base()
    {
        Initialize();
    }

    public StringText(string name, FormatToken start, FormatToken end, double nullValue, BreaklineType breaklineType, string colorName, string styleName) :
        base(name, start, end, nullValue, breaklineType, colorName, styleName)
    {
        Initialize();
    }

    /// <summary>
    /// Gives UnitType and Justification known starting values for data that has no size or JUSTIFY
    /// keyword.
    /// </summary>
    private void Initialize()
    {
        UnitType = SpaceUnitType.Undefined;
        Justification = TextJustification.Default;
    }

    /// <summary>
    /// The element has no resources of its own; the guard only stops the base class from being
    /// disposed twice.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!Disposed)
        {
            base.Dispose(disposing);
            Disposed = true;
        }
    }

    public override void Cleanup()
    {
        base.Cleanup();
    }

    public override bool Read(FormatReader reader, BuildTargetType buildTarget)
    {
        var parser = reader.Parser;
        var tokenizer = parser.Tokenizer;
        tokenizer.Start(DataStartToken, DataEndToken);

        // x and y start at 0 but only count once readX and readY are set; z falls back to the
        // parser's DefaultZValue, so data with only X 10 and Y 20 gives (10, 20, DefaultZValue).
        double x, y;
        x = y = 0;
        double z = parser.DefaultZValue;
        var readX = false;
        var readY = false;

        FormatToken token = default;
        FormatToken hdToken = default;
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

                        case "TEXT":
                            // A null hand-off result means the pair could not be read; the break
                            // leaves the earlier value of the property in place.
                            hdToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairText);
                            if (hdToken == null)
                            { break; }
                            Text = hdToken.RawValue;
                            break;

                        case "TEXT_COLOUR":
                            hdToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTextColor);
                            if (hdToken == null)
                            { break; }
                            TextColorName = hdToken.RawValue;
                            break;

                        case "X":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairX);
                            if (hdToken == null)
                            { break; }
                            x = hdToken.NumericalValue;
                            readX = true;
                            break;

                        case "Y":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairY);
                            if (hdToken == null)
                            { break; }
                            y = hdToken.NumericalValue;
                            readY = true;
                            break;

                        case "Z":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairZ);
                            if (hdToken == null)
                            { break; }
                            z = hdToken.NumericalValue;
                            break;

                        case "ANGLE":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairAngle);
                            if (hdToken == null)
                            { break; }
                            Angle = hdToken.NumericalValue;
                            ReadAngle = true;
                            break;

                        case "OFFSET":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairOffset);
                            if (hdToken == null)
                            { break; }
                            Offset = hdToken.NumericalValue;
                            ReadOffset = true;
                            break;

                        case "RAISE":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairRaise);
                            if (hdToken == null)
                            { break; }
                            Raise = hdToken.NumericalValue;
                            ReadRaise = true;
                            break;

                        case "SLANT":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairSlant);
                            if (hdToken == null)
                            { break; }
                            Slant = hdToken.NumericalValue;
                            ReadSlant = true;
                            break;

                        // Both spellings set the same property.
                        case "X_FACTOR":
                        case "XFACTOR":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairXFactor);
                            if (hdToken == null)
                            { break; }
                            XFactor = hdToken.NumericalValue;
                            ReadXFactor = true;
                            break;

                        // Size keywords overwrite one another; for example, WORLDSIZE 2 then
                        // PAPERSIZE 3 leaves Size 3 with UnitType Paper.
                        case "WORLDSIZE":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairWorldSize);
                            if (hdToken == null)
                            { break; }
                            Size = hdToken.NumericalValue;
                            UnitType = SpaceUnitType.World;
                            break;

                        case "PAPERSIZE":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairPaperSize);
                            if (hdToken == null)
                            { break; }
                            Size = hdToken.NumericalValue;
                            UnitType = SpaceUnitType.Paper;
                            break;

                        case "SCREENSIZE":
                            hdToken = parser.HandOffKeyValPairKeywordNumber(token, FormatTokenKind.KeyValPairScreenSize);
                            if (hdToken == null)
                            { break; }
                            Size = hdToken.NumericalValue;
                            UnitType = SpaceUnitType.Screen;
                            break;

                        case "TEXTSTYLE":
                            hdToken = parser.HandOffKeyValPairKeywordStringConvertible(token, FormatTokenKind.KeyValPairTextStyle);
                            if (hdToken == null)
                            { break; }
                            Style = hdToken.RawValue;
                            break;

                        case "JUSTIFY":
                            // The returned justification is assigned directly, with no null check
                            // and no read flag.
                            Justification = parser.HandOffKeyValPairKeywordJustify(token);
                            break;

                        default:
                            // Unknown words are recorded as bad tokens, and reading goes on, so
                            // one bad keyword does not stop the rest of the label.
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

        // Success depends on the required fields, not on CanBuild; for example, X and TEXT without
        // Y returns false and leaves Coordinate unchanged.
        if (!readX || !readY || string.IsNullOrEmpty(Text))
        {
            ErrorCondition = Localizer.GetString("ElmErrTextHasMissingData");
            return false;
        }

        // The point is only built here, so a failed read never leaves a partly set coordinate.
        Coordinate = new Vec3D(x, y, z);
        return true;
    }
        
    /// <summary>
    /// A text element has a single point, so every index returns that point.
    /// </summary>
    public override Vec3D GetCoordinate(int index)
    { return Coordinate; }

    public	override double[] GetCoordinateArray()
    { return new [] { Coordinate.X, Coordinate.Y, Coordinate.Z }; }

    /// <summary>
    /// A Z equal to NullValue is swapped for the caller's default; for example, with NullValue
    /// -999, Z -999 and defaultZ 0, the result is [X, Y, 0]. The comparison is exact equality.
    /// </summary>
    public	override double[] GetCoordinateArray(double defaultZ)
    {
        var zValue = Coordinate.Z;
        if (zValue == NullValue)
        { zValue = defaultZ; }
        return new[] { Coordinate.X, Coordinate.Y, zValue };
    }

    /// <summary>
    /// Depends only on the target, not on what was read: only Civil 3D returns true.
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

#region Debugging

    /// <summary>
    /// Read flags appear next to their values, so a value that was defaulted can be told apart from
    /// one that was read.
    /// </summary>
    public override string AsString()
    {
        var sb = new StringBuilder();
        sb.Append(base.AsString());
        sb.AppendFormat("Coordinate : {0}, {1}, {2}\n", Coordinate.X, Coordinate.Y, Coordinate.Z);
        sb.AppendFormat("Text : {0}\n", Text);
        sb.AppendFormat("Angle : {0} (read:{1})\n", Angle, ReadAngle);
        sb.AppendFormat("Offset : {0} (read:{1})\n", Offset, ReadOffset);
        sb.AppendFormat("Raise : {0} (read:{1})\n", Raise, ReadRaise);
        sb.AppendFormat("UnitType : {0}\n", UnitType);
        sb.AppendFormat("Size : {0}\n", Size);
        sb.AppendFormat("Style : {0}\n", Style);
        sb.AppendFormat("Slant : {0} (read:{1})\n", Slant, ReadSlant);
        sb.AppendFormat("XFactor : {0} (read:{1})\n", XFactor, ReadXFactor);
        sb.AppendFormat("Justification : {0}\n", Justification);
        return sb.ToString();
    }

#endregion
}
