
/*
 * Maps an integer code to SurfaceMode: -1 is Cut, 0 is Surface and 1 is Fill.
 */
namespace Autodesk.CVE.Data.TwelveD
{
    public static class SurfaceModeExtensions
    {
        public static SurfaceMode ConvertToSurfaceMode(this int typeCode)
        {
            switch (typeCode)
            {
                case -1:
                    return SurfaceMode.Cut;

                case 0:
                    return SurfaceMode.Surface;

                case 1:
                    return SurfaceMode.Fill;

                // Any other code, such as 2 or -2, yields Undefined rather than throwing an
                // exception.
                default:
                    return SurfaceMode.Undefined;
            }
        }
    }
}
