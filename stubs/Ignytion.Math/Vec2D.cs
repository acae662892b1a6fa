// Stand-in of the outside Ignytion.Math library (not its source): a 2-D vector with the members this project calls.
namespace Ignytion.Math.Core
{
    public struct Vec2D
    {
        public double X, Y;

        public Vec2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double this[int index]
        {
            get => index == 0 ? X : Y;
            set
            {
                if (index == 0) X = value;
                else Y = value;
            }
        }

        public static Vec2D operator -(Vec2D a, Vec2D b) => new Vec2D(a.X - b.X, a.Y - b.Y);

        public void Normalize()
        {
            double length = System.Math.Sqrt(X * X + Y * Y);
            if (length > 0)
            {
                X /= length;
                Y /= length;
            }
        }

        public override string ToString() => System.FormattableString.Invariant($"{X},{Y}");
    }
}
