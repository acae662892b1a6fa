
namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// This type contains the default values to be applied to a vertical geometry instance
    /// with a defined configuration prior to being applied to a stream (via serialization).
    /// </summary>
    public class AlignmentGeoVer
    {
        public virtual AlignmentGeoVerType VerticalType
        {
            get
            {
                return AlignmentGeoVerType.Unknown;
            }
        }
    }
}
