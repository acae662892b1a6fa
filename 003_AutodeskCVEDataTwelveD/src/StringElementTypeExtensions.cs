/*
 * Converts between StringElementType values and their display names in the current language, in
 * both directions. Both methods go through the same Localizer resource keys: one per element type
 * plus an Undefined key. As a result, a name produced by ToLocalizedName normally converts back to
 * the same enum value. This holds only while the localized strings are all distinct and the
 * lookups return the same text on both calls.
 */
using System.Linq;
using System.Text;

namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// Both members are extension methods, so they can be called as elmType.ToLocalizedName() or
    /// text.StringElementTypeFromLocalizedName().
    /// </summary>
    public static class StringElementTypeExtensions
    {
        /// <summary>
        /// This method provides a wrapper call for localizing element types.
        /// </summary>
        public static string ToLocalizedName(this StringElementType elmType)
        {
            // Each of the 20 named cases returns its own resource lookup. No case falls through to
            // another.
            switch (elmType)
            {
                case StringElementType.String2D:
                    return Localizer.GetString("ElmTypeNameString2D");

                case StringElementType.String3D:
                    return Localizer.GetString("ElmTypeNameString3D");

                case StringElementType.String4D:
                    return Localizer.GetString("ElmTypeNameString4D");

                case StringElementType.Alignment:
                    return Localizer.GetString("ElmTypeNameStringAlignment");

                case StringElementType.Arc:
                    return Localizer.GetString("ElmTypeNameStringArc");

                case StringElementType.Circle:
                    return Localizer.GetString("ElmTypeNameStringCircle");

                case StringElementType.Drainage:
                    return Localizer.GetString("ElmTypeNameStringDrainage");

                case StringElementType.Face:
                    return Localizer.GetString("ElmTypeNameStringFace");

                case StringElementType.Feature:
                    return Localizer.GetString("ElmTypeNameStringFeature");

                case StringElementType.Interface:
                    return Localizer.GetString("ElmTypeNameStringInterface");

                case StringElementType.Pipe:
                    return Localizer.GetString("ElmTypeNameStringPipe");

                case StringElementType.Pipeline:
                    return Localizer.GetString("ElmTypeNameStringPipeline");

                case StringElementType.Polyline:
                    return Localizer.GetString("ElmTypeNameStringPolyline");

                case StringElementType.Text:
                    return Localizer.GetString("ElmTypeNameStringText");

                case StringElementType.Super:
                    return Localizer.GetString("ElmTypeNameStringSuper");

                case StringElementType.SuperAlignment:
                    return Localizer.GetString("ElmTypeNameStringSuperAlignment");

                case StringElementType.Tin:
                    return Localizer.GetString("ElmTypeNameStringTin");

                case StringElementType.SuperTin:
                    return Localizer.GetString("ElmTypeNameStringSuperTin");

                case StringElementType.Plot:
                    return Localizer.GetString("ElmTypeNameStringPlot");

                case StringElementType.FullTin:
                    return Localizer.GetString("ElmTypeNameStringFullTin");

                // Catches StringElementType.Undefined and also any integer cast to the enum that
                // has no case above. All of these display as the Undefined resource string.
                default:
                    return Localizer.GetString("ElmTypeNameStringUndefined");
            }
        }

        /// <summary>
        /// This method provides a wrapper call for determining the element type from a string that
        /// has been localized.
        /// </summary>
        public static StringElementType StringElementTypeFromLocalizedName(this string name)
        {
            // string.Compare(string, string) compares the whole string, case-sensitively, under
            // the current culture, and returns 0 only on a match. The checks run in order and the
            // first match wins, so if two resources localized to the same text, the earlier type
            // would be returned. Each check does a fresh Localizer lookup, so a name matching
            // nothing costs 20 lookups. For a null name, Compare returns non-zero against any
            // non-null resource, so null normally ends at Undefined.
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameString2D")))
            {
                return StringElementType.String2D;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameString3D")))
            {
                return StringElementType.String3D;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameString4D")))
            {
                return StringElementType.String4D;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringAlignment")))
            {
                return StringElementType.Alignment;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringArc")))
            {
                return StringElementType.Arc;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringCircle")))
            {
                return StringElementType.Circle;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringDrainage")))
            {
                return StringElementType.Drainage;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringFace")))
            {
                return StringElementType.Face;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringFeature")))
            {
                return StringElementType.Feature;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringInterface")))
            {
                return StringElementType.Interface;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringPipe")))
            {
                // Because the comparison is whole-string, the Pipeline display name does not match
                // here even though it is checked after Pipe. It reaches its own case below.
                return StringElementType.Pipe;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringPipeline")))
            {
                return StringElementType.Pipeline;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringPolyline")))
            {
                return StringElementType.Polyline;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringText")))
            {
                return StringElementType.Text;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringSuper")))
            {
                return StringElementType.Super;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringSuperAlignment")))
            {
                return StringElementType.SuperAlignment;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringTin")))
            {
                return StringElementType.Tin;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringSuperTin")))
            {
                return StringElementType.SuperTin;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringPlot")))
            {
                return StringElementType.Plot;
            }
            if (0 == string.Compare(name, Localizer.GetString("ElmTypeNameStringFullTin")))
            {
                return StringElementType.FullTin;
            }
            // Reached for any text that matches none of the 20 names, including an empty string.
            // It is also reached for the localized Undefined name, which has no check of its own,
            // so that name still round-trips to Undefined.
            return StringElementType.Undefined;
        }
    }
}
