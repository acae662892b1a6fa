
/*
 * Holds the values for one horizontal curve segment of an alignment. Most values come paired with
 * a boolean property whose name is the value's name with a "Read" prefix. Each of these is an
 * independent auto-property, and nothing in the class ties a flag to its value. The HorizontalType
 * override always returns Curve, so code holding an AlignmentGeoHor reference can tell this
 * subtype apart.
 */
namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// This type contains the default values to be applied to a horizontal curve geometry instance.
    /// </summary>
    public class AlignmentGeoHorCurve : AlignmentGeoHor
    {
        public bool ReadSpiralTypeName { get; set; }

        /// <summary>
        /// SpiralTypeName and SpiralType are set separately, and nothing here keeps the text and
        /// the enum consistent with each other.
        /// </summary>
        public string SpiralTypeName { get; set; }

        public SpiralType SpiralType { get; set; }

        public bool ReadRadius { get; set; }

        public double Radius { get; set; }

        public bool ReadOffset { get; set; }

        public double Offset { get; set; }

        public bool ReadStart { get; set; }

        public double Start { get; set; }

        public bool ReadLength { get; set; }

        public double Length { get; set; }

        public bool ReadAngle { get; set; }

        public double Angle { get; set; }

        public bool ReadEnd { get; set; }

        public double End { get; set; }

        public bool ReadLeading { get; set; }

        /// <summary>
        /// Leading is a bool here, while the spiral class stores its Leading as an int.
        /// </summary>
        public bool Leading { get; set; }

        public bool ReadXOrigin { get; set; }

        public double XOrigin { get; set; }

        public bool ReadYOrigin { get; set; }

        public double YOrigin { get; set; }

        public bool ReadMValue { get; set; }

        public double MValue { get; set; }

        public override AlignmentGeoHorType HorizontalType
        {
            get
            {
                return AlignmentGeoHorType.Curve;
            }
        }
    }
}
