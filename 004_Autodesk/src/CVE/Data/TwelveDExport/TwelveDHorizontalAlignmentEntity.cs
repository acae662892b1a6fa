/*
 * Defines the codes that classify horizontal alignment entities and their constraints, and an
 * abstract base that renders the text blocks for an entity's geometry. Each write method returns a
 * brace-delimited block of CRLF lines, indented six spaces, with its fields indented eight.
 * Derived entities join these blocks into the strings their overrides of the two output methods
 * return. Numbers are written in the invariant culture, and radii pass through signedRadius so
 * that the sign carries the turning direction.
 */
using System;
using System.Text;
using Ignytion.Math.Core;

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
    /// <summary>
    /// None is the first member, so it is the value 0 that an unset field holds, and it is distinct
    /// from Invalid.
    /// </summary>
    None,
    Invalid,
    TwoPoints,
    ThroughPoint,
    Length,
}

public enum TwelveDHorizontalAlignmentEntityType
{
    /// <summary>
    /// Undefined is the value 0 and is what the base EntityType reports.
    /// </summary>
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

/// <summary>
/// Base of the horizontal entities of an alignment. Each entity writes its start points into data_2d
/// and its parts as straight, arc and spiral chunks into geometry_data.
/// </summary>
public abstract class TwelveDHorizontalAlignmentEntity
{
    public virtual TwelveDHorizontalAlignmentEntityType EntityType { get => TwelveDHorizontalAlignmentEntityType.Undefined; }

    protected TwelveDHorizontalAlignmentEntity()
    {
    }

    public string writeStraightChunk(double length)
    {
        StringBuilder sb = new();
        // The brace goes in as a format argument because a literal brace in the format string
        // would have to be escaped.
        sb.AppendFormat("      straight {0}\r\n", "{");
        sb.AppendFormat("      {0}\r\n", "}");
        return sb.ToString();
    }

    /// <summary>
    /// A clockwise arc has a positive radius and an anticlockwise one a negative radius.
    /// </summary>
    public string writeArcChunk(double radius, double length, bool isClockwise, bool isGreaterThan180)
    {
        StringBuilder sb = new();
        sb.AppendFormat("      arc {0}\r\n", "{");
        // Invariant culture keeps a period as the decimal separator whatever the machine's locale.
        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "        radius {0}\r\n", signedRadius(radius, isClockwise));
        sb.AppendFormat("        major {0}\r\n", isGreaterThan180 ? "1" : "0");
        sb.AppendFormat("      {0}\r\n", "}");
        return sb.ToString();
    }

    /// <summary>
    /// A leading spiral is written from its start, a trailing one from its end: then r1/a1 belong to
    /// the end, the bearings turn round and the turn changes sign. direction holds the start and end
    /// bearings in degrees; a radius of 0 or infinity stands for a straight.
    /// </summary>
    public string writeSpiralChunk(double startRadius, double endRadius, double startLength, double length, bool isClockwise, bool isLeading, TwelveDHorizontalAlignmentEntitySpiralType spiralType, Vec2D direction)
    {
        // For a trailing spiral the radii swap, so start 0 and end 300 become r1 300 and r2 0.
        double r1 = isLeading ? startRadius : endRadius;
        double r2 = isLeading ? endRadius : startRadius;
        // For example, a trailing spiral with direction (30, 90) gets a1 = (90+180)%360 = 270 and
        // a2 = (30+180)%360 = 210.
        double a1 = isLeading ? direction[0] : (direction[1] + 180.0) % 360.0;
        double a2 = isLeading ? direction[1] : (direction[0] + 180.0) % 360.0;
        // Leading clockwise and trailing anticlockwise give true, and the other two cases give
        // false.
        bool turnsClockwise = isLeading == isClockwise;

        StringBuilder sb = new();
        sb.AppendFormat("      spiral {0}\r\n", "{");
        // The enum name is lower-cased, so CubicParabola is written as cubicparabola.
        sb.AppendFormat("        type {0}\r\n", spiralType.ToString().ToLowerInvariant());
        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "        l1 {0}\r\n", startLength);
        // l1 and l2 are running lengths, so startLength 10 and length 40 give l1 10 and l2 50.
        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "        l2 {0}\r\n", startLength + length);
        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "        r1 {0}\r\n", signedRadius(r1, turnsClockwise));
        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "        r2 {0}\r\n", signedRadius(r2, turnsClockwise));
        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "        a1 {0}\r\n", a1);
        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "        a2 {0}\r\n", a2);
        sb.AppendFormat("        leading {0}\r\n", isLeading ? "1" : "0");
        sb.AppendFormat("      {0}\r\n", "}");
        return sb.ToString();
    }

    private static double signedRadius(double radius, bool isClockwise)
    {
        // An end with radius 0 or infinity is a straight and is written as 0, with no sign.
        if (double.IsInfinity(radius) || radius == 0.0)
        {
            return 0.0;
        }
        // The input sign is discarded and only isClockwise decides it, so -250 clockwise becomes
        // 250 and 250 anticlockwise becomes -250.
        return isClockwise ? Math.Abs(radius) : -Math.Abs(radius);
    }

    /// <summary>
    /// Returns an empty string, so an entity without an override adds no text to the output.
    /// </summary>
    public virtual string GetTangentPointOutputChunk()
    {
        return string.Empty;
    }

    public virtual string GetEntityOutputChunk()
    {
        return string.Empty;
    }

    public virtual void Clear(bool clearListItems)
    {
    }
}
