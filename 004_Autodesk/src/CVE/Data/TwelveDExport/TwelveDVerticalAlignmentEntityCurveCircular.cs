/*
 * Represents a circular vertical curve. Its start station and elevation become the data_2d row,
 * and its radius becomes an arc entry in geometry_data through the base arc helper. Crest or sag
 * is taken from the inherited curve type.
 */
using System;
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    public class TwelveDVerticalAlignmentEntityCurveCircular : TwelveDVerticalAlignmentEntity
    {
        public Vec2D Station { get; set; }
        public Vec2D Elevation { get; set; }
        public double Length { get; set; }
        public double Radius { get; set; }
        public double K { get; set; }
        public double M { get; set; }

        public override TwelveDVerticalAlignmentEntityType EntityType
        {
            get { return TwelveDVerticalAlignmentEntityType.CurveCircular; }
        }

        public override string GetTangentPointOutputChunk(string indentSpace)
        {
            StringBuilder sb = new();
            // Round to 7 decimals if near 0.
            double chainageRoundedValue = Station[0];
            // Only the station is rounded, and only within about ±0.1: -0.05000000004 prints as
            // -0.05, while the elevation is printed unrounded.
            if (Station[0] < 0.1f && Station[0] > -0.1f)
            {
                chainageRoundedValue = Math.Round(Station[0], 7);
            }
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}      {1} {2}\r\n", indentSpace, chainageRoundedValue, Elevation[0]);
            return sb.ToString();
        }

        public override string GetEntityOutputChunk(string indentSpace)
        {
            StringBuilder sb = new();
            // A Sag curve type makes the helper write a negative radius; an infinite radius is
            // written as 0.
            sb.Append(writeArcChunk(Radius, _curveType == TwelveDVerticalAlignmentEntityCurveType.Crest, indentSpace));
            return sb.ToString();
        }

        public override void Clear(bool clearListItems)
        {
        }
    }
}
