/*
 * Lists the profile entity codes, with NoCode and None as separate values.
 */
namespace Autodesk.CVE.Data.TwelveDExport;

public enum TwelveDProfileEntityType
{
    NoCode,
    None,
    Midpoint,
    Curve,
    Grade,
    FixedGrade,
    CircularCurve,
    QuadX,
}
