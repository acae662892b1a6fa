namespace Autodesk.CVE.Data.TwelveDExport;

public enum TwelveDHorizontalAlignmentEntityCurveConstraintType
{
    Invalid,
    ThreePoints,
    CenterRadius,
    CenterPassthroughPoint,
    PassThroughRadius,
    PassThroughHoldEnd,
    PassThroughDirection,
    Radius,
    PassThrough,
    RadiusAndLength,
    BestFit,
}

public enum TwelveDHorizontalAlignmentEntitySpiralConstraintType
{
    Invalid,
    InRadiusSpiralOut,
    LengthRadiusPassPoint,
    LengthRadiusArcLength,
    LengthRadius,
    Length,
    S1AValRadiusS2AVal,
    AValRadiusPassPoint,
    AValRadiusArcLength,
    AValRadius,
    AVal,
    NoParameter,
    StartPointAndDirectionRadiusLength,
    StartPointAndDirectionStartAndEndRadiusLength,
}

public enum TwelveDHorizontalAlignmentEntitySpiralType
{
    Clothoid,
    JapCubic,
    SineHalfWave,
    Bloss,
    CubicParabola,
    Sinusoidal,
    BiQuadratic,
}

public enum TwelveDHorizontalAlignmentEntityTangentConstraintType
{
    None,
    Invalid,
    TwoPoints,
    ThroughPoint,
    Length,
}

public enum TwelveDHorizontalAlignmentEntityType
{
    Undefined,
    Tangent,
    Curve,
    Spiral,
    SpiralCurveSpiralGroup,
    SpiralTangentSpiralGroup,
    SpiralTangentGroup,
    TangentSpiralGroup,
    SpiralCurveGroup,
    CurveSpiralGroup,
    SpiralSpiralCurveGroup,
    CurveSpiralSpiralGroup,
    SpiralCurveSpiralCurveSpiralGroup,
    SpiralCurveSpiralSpiralCurveSpiralGroup,
    SpiralSpiralGroup,
}
