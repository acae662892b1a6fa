/*
 * Finds where the line from startPoint along startBearing crosses the line from endPoint along
 * endBearing, and returns x, y and a zero z.
 */
using System;
using Autodesk.CVE.Data.TwelveD;
using Ignytion.Math.Core;

namespace Autodesk.Civil.TwelveD;

public partial class ImportForm
{
    private double[] CalculatePointOfIntersection(double[] startPoint, double[] endPoint,
        double startBearing, double endBearing, double searchLength)
    {
        // Each bearing becomes a (sin, cos) vector, so bearing 0 points along +Y and a quarter
        // turn points along +X.
        var startVec = new double[2] { Math.Sin(startBearing), Math.Cos(startBearing) };
        var startPoint2 = new double[2]
            { startVec[0] * searchLength + startPoint[0], startVec[1] * searchLength + startPoint[1] };

        var endVec = new double[2] { Math.Sin(endBearing), Math.Cos(endBearing) };
        var endPoint2 = new double[2]
            { endVec[0] * searchLength + endPoint[0], endVec[1] * searchLength + endPoint[1] };

        // Intersect line 1 through start and start2 with line 2 through end and end2 (parametric, so north-south lines work)
        double det = (startPoint2[0] - startPoint[0]) * (endPoint2[1] - endPoint[1]) - (startPoint2[1] - startPoint[1]) * (endPoint2[0] - endPoint[0]);
        // t may be negative, which gives a crossing behind startPoint. Parallel bearings or a zero
        // searchLength make det zero, so the coordinates come out infinite or NaN.
        double t = ((endPoint[0] - startPoint[0]) * (endPoint2[1] - endPoint[1]) - (endPoint[1] - startPoint[1]) * (endPoint2[0] - endPoint[0])) / det;

        double x = startPoint[0] + t * (startPoint2[0] - startPoint[0]);
        double y = startPoint[1] + t * (startPoint2[1] - startPoint[1]);

        return [x, y, 0];
    }
}
