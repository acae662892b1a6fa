
namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// This type contains the default values to be applied to a horizontal geometry instance
    /// with a defined configuration prior to being applied to a stream (via serialization).
    /// </summary>
    public class AlignmentGeoHor
    {
        public virtual AlignmentGeoHorType HorizontalType
        {
            get
            {
                return AlignmentGeoHorType.Unknown;
            }
        }
    }
}
