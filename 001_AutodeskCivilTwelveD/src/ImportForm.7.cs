using System;
using Autodesk.CVE.Data.TwelveD;
using Ignytion.Math.Core;

namespace Autodesk.Civil.TwelveD;

public partial class ImportForm
{
    private double[] CalculatePointOfIntersection(double[] startPoint, double[] endPoint,
        double startBearing, double endBearing, double searchLength)
    {
        var startVec = new double[2] { Math.Sin(startBearing), Math.Cos(startBearing) };
        var startPoint2 = new double[2]
            { startVec[0] * searchLength + startPoint[0], startVec[1] * searchLength + startPoint[1] };

        var endVec = new double[2] { Math.Sin(endBearing), Math.Cos(endBearing) };
        var endPoint2 = new double[2]
            { endVec[0] * searchLength + endPoint[0], endVec[1] * searchLength + endPoint[1] };

        // We calculate line 1 through start and start2
        double startGradient = (startPoint2[1] - startPoint[1]) / (startPoint2[0] - startPoint[0]);

        // Same for line 2
        double endGradient = (endPoint2[1] - endPoint[1]) / (endPoint2[0] - endPoint[0]);

        // Get constants
        double startConstant = startPoint[1] - startGradient * startPoint[0];
        double endConstant = endPoint[1] - endGradient * endPoint[0];

        // Get x:
        double x = -((startConstant - endConstant) / (startGradient - endGradient));

        // Get y now:
        double y = startConstant + startGradient * x;

        return [x, y, 0];
    }
}
