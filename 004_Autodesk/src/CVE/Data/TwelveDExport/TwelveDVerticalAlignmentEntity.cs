/*
 * Base type for one vertical geometry record. It keeps a crest or sag curve type and a constraint
 * type, and supplies helpers that format a straight or an arc entry for geometry_data. Subclasses
 * override the two output methods; the base versions return empty strings and add nothing to
 * either pass.
 */
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    public class TwelveDVerticalAlignmentEntity
    {
        public TwelveDVerticalAlignmentEntityCurveType CurveType { get => _curveType; set => _curveType = value; }
        public TwelveDVerticalAlignmentEntityConstraintType ConstraintType { get => _constraintType; set => _constraintType = value; }
        public virtual TwelveDVerticalAlignmentEntityType EntityType { get => TwelveDVerticalAlignmentEntityType.Undefined; }

        /// <summary>
        /// Defaults to Crest, so an arc written without setting CurveType gets a positive radius.
        /// </summary>
        internal TwelveDVerticalAlignmentEntityCurveType _curveType = TwelveDVerticalAlignmentEntityCurveType.Crest;
        internal TwelveDVerticalAlignmentEntityConstraintType _constraintType;

        /// <summary>
        /// Protected, so only subclasses can be created.
        /// </summary>
        protected TwelveDVerticalAlignmentEntity()
        {
        }

        /// <summary>
        /// Writes an empty straight entry at the given indent; the length argument does not appear
        /// in the output.
        /// </summary>
        public string writeTangentChunk(double length, string indentSpace)
        {
            StringBuilder sb = new();
            sb.AppendFormat("{0}    straight {1}\r\n", indentSpace, "{");
            sb.AppendFormat("{0}    {1}\r\n", indentSpace, "}");
            return sb.ToString();
        }

        public string writeArcChunk(double radius, bool isCrestCurve, string indentSpace)
        {
            StringBuilder sb = new();

            double rad = radius;
            // An infinite radius is written as 0.
            if (double.IsInfinity(radius))
            {
                rad = 0.0f;
            }

            string sign = string.Empty;
            // Only a sag curve with a non-zero radius gets a minus sign: radius 500 on a sag
            // writes "radius -500", while an infinite radius writes "radius 0" for either type.
            if (!isCrestCurve && rad != 0.0f)
            {
                sign = "-";
            }

            sb.AppendFormat("{0}    arc {1}\r\n", indentSpace, "{");
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}      radius {1}{2}\r\n", indentSpace, sign, rad);
            sb.AppendFormat("{0}      major {1}\r\n", indentSpace, "0");
            sb.AppendFormat("{0}    {1}\r\n", indentSpace, "}");
            return sb.ToString();
        }

        public virtual string GetTangentPointOutputChunk(string indentSpace)
        {
            return string.Empty;
        }

        public virtual string GetEntityOutputChunk(string indentSpace)
        {
            return string.Empty;
        }

        public virtual void Clear(bool clearListItems)
        {
        }
    }
}
