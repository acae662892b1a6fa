/*
 * Converts a 12d string type keyword into its matching FormatTokenKind, ignoring letter case, and
 * falls back to an unsupported kind for any text it does not recognise.
 */
namespace Autodesk.CVE.Data.TwelveD
{
    public static class FormatTokenKindExtensions
    {
        /// <summary>
        /// Given the text of a format token of kind type StringTypeDefinition... converts it to the short string type enumeration.
        /// </summary>       
        public static FormatTokenKind ConvertToStringTypeTokenKind(this string formatTokenKindText)
        {
            // Upper-casing with the invariant culture lets "arc", "Arc" and "ARC" all reach the
            // ARC case whatever the current culture is; a null receiver throws here before any
            // case is tried.
            switch (formatTokenKindText.ToUpperInvariant())
            {
                // Digit-led keys such as "2D" arrive as a single token because the tokenizer
                // returns a Word when letters follow leading digits.
                case "2D":
                    return FormatTokenKind.StringTypeDefinition2D;
                case "3D":
                    return FormatTokenKind.StringTypeDefinition3D;
                case "4D":
                    return FormatTokenKind.StringTypeDefinition4D;
                case "ALIGNMENT":
                    return FormatTokenKind.StringTypeDefinitionAlignment;
                case "ARC":
                    return FormatTokenKind.StringTypeDefinitionArc;
                case "CIRCLE":
                    return FormatTokenKind.StringTypeDefinitionCircle;
                case "DRAINAGE":
                    return FormatTokenKind.StringTypeDefinitionDrainage;
                case "FACE":
                    return FormatTokenKind.StringTypeDefinitionFace;
                case "FEATURE":
                    return FormatTokenKind.StringTypeDefinitionFeature;
                case "INTERFACE":
                    return FormatTokenKind.StringTypeDefinitionInterface;
                case "PIPE":
                    return FormatTokenKind.StringTypeDefinitionPipe;
                case "PIPELINE":
                    return FormatTokenKind.StringTypeDefinitionPipeline;
                case "PLOT_FRAME":
                    return FormatTokenKind.StringTypeDefinitionPlotFrame;
                case "POLYLINE":
                    return FormatTokenKind.StringTypeDefinitionPolyline;
                case "TEXT":
                    return FormatTokenKind.StringTypeDefinitionText;
                case "SUPER":
                    return FormatTokenKind.StringTypeDefinitionSuper;
                // Each case compares the whole text, so "SUPER_ALIGNMENT" never falls into SUPER
                // and the order of the cases does not matter.
                case "SUPER_ALIGNMENT":
                    return FormatTokenKind.StringTypeDefinitionSuperAlignment;
                // Unrecognised text, such as "SPIRAL", returns this kind rather than throwing, so
                // the caller must check for it.
                default:
                    return FormatTokenKind.StringTypeDefinitionUnsupported;
            }
        }
    }
}
