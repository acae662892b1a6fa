
namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// This type contains the default values to be applied to a horizontal arc geometry instance.
    /// </summary>
    public class AlignmentGeoHorArc : AlignmentGeoHor
    {
        public double Radius { get; set; }

        public bool ReadRadius { get; set; }

        public int Major { get; set; }

        public bool ReadMajor { get; set; }

        public override AlignmentGeoHorType HorizontalType
        {
            get
            {
                return AlignmentGeoHorType.Arc;
            }
        }
    }
}
