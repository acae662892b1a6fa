/*
 * Carries the values of an asymmetric parabolic vertical curve. Both output methods return empty
 * strings, so such a record adds no data_2d row and no geometry_data entry to a profile's output.
 */
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    public class TwelveDVerticalAlignmentEntityCurveAsymmetricParabola : TwelveDVerticalAlignmentEntity
    {
        public Vec2D Station { get; set; }
        public Vec2D Elevation { get; set; }
        public Vec2D Grade { get; set; }
        public Vec2D AsymmetricLength { get; set; }
        public double Length { get; set; }
        public double K { get; set; }
        public double HighLowPointElevation { get; set; }
        public double HighLowPointStation { get; set; }

        public override TwelveDVerticalAlignmentEntityType EntityType
        {
            get { return TwelveDVerticalAlignmentEntityType.CurveAsymmetricParabola; }
        }

        public override string GetTangentPointOutputChunk(string indentSpace)
        {
            return string.Empty;
        }

        public override string GetEntityOutputChunk(string indentSpace)
        {
            return string.Empty;
        }

        /// <summary>
        /// Does nothing; the stored values are kept.
        /// </summary>
        public override void Clear(bool clearListItems)
        {
        }
    }
}
