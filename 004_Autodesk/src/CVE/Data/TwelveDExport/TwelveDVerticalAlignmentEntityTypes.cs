/*
 * Lists how vertical alignment entities are constrained, whether a curve is a sag or a crest, and
 * each entity's geometric form.
 */
namespace Autodesk.CVE.Data.TwelveDExport;

public enum TwelveDVerticalAlignmentEntityConstraintType
{
    Invalid,
    Fixed,
    Floating,
    Free,
}

public enum TwelveDVerticalAlignmentEntityCurveType
{
    /// <summary>
    /// Concave
    /// </summary>
    Sag,

    /// <summary>
    /// Convex
    /// </summary>
    Crest,
}

public enum TwelveDVerticalAlignmentEntityType
{
    Undefined,
    Tangent,
    CurveSymmetricParabola,
    CurveAsymmetricParabola,
    CurveCircular,
}
