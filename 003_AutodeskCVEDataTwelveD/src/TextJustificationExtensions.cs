/*
 * Parses a justification keyword into TextJustification, ignoring case, and falls back to Default
 * for unrecognised text.
 */
using System;

namespace Autodesk.CVE.Data.TwelveD
{
    public static class TextJustificationExtensions
    {
        public static TextJustification ConvertToTextJustification(this string justificationTypeText)
        {
            // Upper-casing with the invariant culture lets "centre", "Centre" and "CENTRE" all
            // match. A null argument throws a NullReferenceException at this call.
            switch (justificationTypeText.ToUpperInvariant())
            {
                case "TOP":
                    return TextJustification.Top;

                case "MIDDLE":
                    return TextJustification.Middle;

                case "BOTTOM-LEFT":
                    return TextJustification.BottomLeft;

                // The keyword uses the spelling CENTRE and maps to the enum's Center member.
                case "CENTRE":
                    return TextJustification.Center;

                case "RIGHT":
                    return TextJustification.Right;

                // Any other text, for example "LEFT" or an empty string, returns Default.
                default:
                    return TextJustification.Default;
            }
        }
    }
}
