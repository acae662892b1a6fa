// Stand-in of the outside Ignytion.Math library (not its source): a 3-D vector with the members this project calls.
namespace Ignytion.Math.Core
{
    public struct Vec3D
    {
        public double X, Y, Z;

        public Vec3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double this[int index]
        {
            get => index == 0 ? X : index == 1 ? Y : Z;
            set
            {
                if (index == 0) X = value;
                else if (index == 1) Y = value;
                else Z = value;
            }
        }

        public Vec3D AbsXAbsYRegularZ => new Vec3D(System.Math.Abs(X), System.Math.Abs(Y), Z);

        public double GetLength() => System.Math.Sqrt(X * X + Y * Y + Z * Z);

        public override string ToString() => System.FormattableString.Invariant($"{X},{Y},{Z}");
    }
}
