
namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// This type contains the default values to be applied to a vertical arc geometry instance.
    /// </summary>
    public class AlignmentGeoVerArc : AlignmentGeoVer
    {
        public double Radius { get; set; }

        public bool ReadRadius { get; set; }

        public int Major { get; set; }

        public bool ReadMajor { get; set; }

        public override AlignmentGeoVerType VerticalType
        {
            get
            {
                return AlignmentGeoVerType.Arc;
            }
        }
    }
}
