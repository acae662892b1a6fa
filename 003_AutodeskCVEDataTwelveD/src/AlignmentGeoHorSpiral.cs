
/*
 * Holds the values for a horizontal spiral segment as paired flag and value auto-properties. The
 * values are grouped as L, R and A entries for ends 1 and 2. HorizontalType always reports Spiral.
 */
namespace Autodesk.CVE.Data.TwelveD
{
    /// <summary>
    /// This type contains the default values to be applied to a horizontal spiral geometry instance.
    /// </summary>
    public class AlignmentGeoHorSpiral : AlignmentGeoHor
    {
        public bool ReadSpiralTypeName { get; set; }

        /// <summary>
        /// This name is stored independently of the SpiralType enum below, and the class does not
        /// reconcile the two.
        /// </summary>
        public string SpiralTypeName { get; set; }

        public SpiralType SpiralType { get; set; }

        public bool ReadL1 { get; set; }

        public double L1 { get; set; }

        public bool ReadR1 { get; set; }

        public double R1 { get; set; }

        public bool ReadA1 { get; set; }

        public double A1 { get; set; }

        public bool ReadL2 { get; set; }

        public double L2 { get; set; }

        public bool ReadR2 { get; set; }

        public double R2 { get; set; }

        public bool ReadA2 { get; set; }

        public double A2 { get; set; }

        public bool ReadLeading { get; set; }

        /// <summary>
        /// Unlike the curve class, Leading is an int here, so callers cannot treat both subtypes'
        /// Leading the same way.
        /// </summary>
        public int Leading { get; set; }

        public override AlignmentGeoHorType HorizontalType
        {
            get
            {
                return AlignmentGeoHorType.Spiral;
            }
        }
    }
}
