// Stand-in of the outside Ignytion.Math library (not its source): a growing 2-D box.
using Ignytion.Math.Core;

namespace Ignytion.Math.Geometry2D
{
    public class Boundary
    {
        public double MinX = double.MaxValue, MinY = double.MaxValue, MaxX = double.MinValue, MaxY = double.MinValue;

        public void Apply(Vec2D p) => Apply(p.X, p.Y);

        public void Apply(Vec3D p) => Apply(p.X, p.Y);

        private void Apply(double x, double y)
        {
            if (x < MinX) MinX = x;
            if (x > MaxX) MaxX = x;
            if (y < MinY) MinY = y;
            if (y > MaxY) MaxY = y;
        }
    }
}
