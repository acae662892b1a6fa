// Stand-in of the CAD host (not the real program): the host's colour namespace, holding an index colour.
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByAci = 195 }

    public sealed class Color
    {
        private Color(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex) => new Color(colorMethod, colorIndex);
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public override string ToString() => ColorIndex.ToString();
    }
}
