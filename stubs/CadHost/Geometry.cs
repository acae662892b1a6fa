// Stand-in of the CAD host (not the real program): the host's geometry namespace — points, vectors and the
// comparison tolerance, with the members the plug-in calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    /// <summary>How close two points are when they compare equal.</summary>
    public class Tolerance
    {
        private Tolerance(double equalPoint) { EqualPoint = equalPoint; }
        public static Tolerance Global { get; } = new Tolerance(1e-10);
        public double EqualPoint { get; }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        internal double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(double[] xyz) : this(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0.0) { }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double[] ToArray() => new[] { X, Y, Z };

        /// <summary>Rotates the point by angle (radians, right hand) about the axis through center.</summary>
        public Point3d RotateBy(double angle, Vector3d vector, Point3d centerPoint)
        {
            double len = vector.Length;
            double ux = vector.X / len, uy = vector.Y / len, uz = vector.Z / len;
            double px = X - centerPoint.X, py = Y - centerPoint.Y, pz = Z - centerPoint.Z;
            double c = Math.Cos(angle), s = Math.Sin(angle), dot = ux * px + uy * py + uz * pz;
            // Rodrigues: p cos + (u x p) sin + u (u.p)(1 - cos)
            double rx = px * c + (uy * pz - uz * py) * s + ux * dot * (1 - c);
            double ry = py * c + (uz * px - ux * pz) * s + uy * dot * (1 - c);
            double rz = pz * c + (ux * py - uy * px) * s + uz * dot * (1 - c);
            return new Point3d(centerPoint.X + rx, centerPoint.Y + ry, centerPoint.Z + rz);
        }

        public override string ToString() => FormattableString.Invariant($"({X},{Y},{Z})");
    }

    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }

        public static bool operator ==(Point2d a, Point2d b) =>
            Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)) <= Tolerance.Global.EqualPoint;
        public static bool operator !=(Point2d a, Point2d b) => !(a == b);
        public override bool Equals(object obj) => obj is Point2d p && this == p;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 31);
        public override string ToString() => FormattableString.Invariant($"({X},{Y})");
    }

    public class Point3dCollection : IEnumerable<Point3d>
    {
        private readonly List<Point3d> _points = new List<Point3d>();
        public int Add(Point3d value) { _points.Add(value); return _points.Count - 1; }
        public IEnumerator<Point3d> GetEnumerator() => _points.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LineSegment3d
    {
        public LineSegment3d(Point3d startPoint, Point3d endPoint) { StartPoint = startPoint; EndPoint = endPoint; }
        public Point3d StartPoint { get; }
        public Point3d EndPoint { get; }
    }
}
