using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Holds data related to an entity and writes the output to the .alg file.
    /// </summary>
    public class TwelveDHorizontalAlignmentEntityTangent : TwelveDHorizontalAlignmentEntity
    {
        #region Properties

        private TwelveDHorizontalAlignmentEntityTangentConstraintType _tangentConstraintType = TwelveDHorizontalAlignmentEntityTangentConstraintType.Invalid;
        public TwelveDHorizontalAlignmentEntityTangentConstraintType TangentConstraintType
        {
            get
            {
                return _tangentConstraintType;
            }

            set
            {
                _tangentConstraintType = value;
            }
        }

        public Vec3D PassThroughPoint1 { get; set; }

        public Vec3D PassThroughPoint2 { get; set; }

        public Vec3D Easting { get; set; }

        public Vec3D Northing { get; set; }

        public double Length { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override TwelveDHorizontalAlignmentEntityType EntityType => TwelveDHorizontalAlignmentEntityType.Tangent;

        #endregion

        /// <summary>
        /// Gets the tangent point output chunk.
        /// </summary>
        public override string GetTangentPointOutputChunk()
        {
            StringBuilder tangentPointChunk = new StringBuilder();

            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", Easting[0], Northing[0]);

            return tangentPointChunk.ToString();
        }

        /// <summary>
        /// Gets the alignment output chunk.
        /// </summary>
        public override string GetEntityOutputChunk()
        {
            StringBuilder entityChunk = new StringBuilder();

            entityChunk.Append(writeStraightChunk(Length));

            return entityChunk.ToString();
        }

        /// <summary>
        /// Clears and resets the entity.
        /// </summary>
        public override void Clear(bool clearListItems)
        {
        }
    }
}
