
namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// This type contains the default values to be applied to a horizontal straight geometry instance.
    /// </summary>
    public class AlignmentGeoHorStraight : AlignmentGeoHor
    {
        public override AlignmentGeoHorType HorizontalType
        {
            get
            {
                return AlignmentGeoHorType.Straight;
            }
        }
    }
}
