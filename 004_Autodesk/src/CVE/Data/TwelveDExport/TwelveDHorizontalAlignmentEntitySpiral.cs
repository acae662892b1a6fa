/*
 * Describes a single spiral and writes it out for the .alg file. GetTangentPointOutputChunk writes
 * one easting/northing line for its start, and GetEntityOutputChunk writes one spiral chunk
 * through the inherited writeSpiralChunk. Both methods only read properties, so they can be called
 * repeatedly and in either order.
 */
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Holds data related to an entity and writes the output to the .alg file.
    /// </summary>
    public class TwelveDHorizontalAlignmentEntitySpiral : TwelveDHorizontalAlignmentEntity
    {
        #region Properties

        /// <summary>
        /// These are the backing fields for SpiralConstraintType and SpiralType. The accessors
        /// store any enum value without a check.
        /// </summary>
        private TwelveDHorizontalAlignmentEntitySpiralConstraintType _spiralConstraintType;

        private TwelveDHorizontalAlignmentEntitySpiralType _spiralType;

        public TwelveDHorizontalAlignmentEntitySpiralConstraintType SpiralConstraintType
        {
            get
            {
                return _spiralConstraintType;
            }

            set
            {
                _spiralConstraintType = value;
            }
        }

        public double A { get; set; }

        /// <summary>
        /// Length, both radii, both flags, SpiralType and Direction are passed unchanged to
        /// writeSpiralChunk.
        /// </summary>
        public double Length { get; set; }

        public Vec2D Direction { get; set; }

        public double StartRadius { get; set; }

        public double EndRadius { get; set; }

        public bool IsClockwise { get; set; }

        public bool IsLeading { get; set; }

        public TwelveDHorizontalAlignmentEntitySpiralType SpiralType
        {
            get
            {
                return _spiralType;
            }

            set
            {
                _spiralType = value;
            }
        }

        /// <summary>
        /// This is the spiral's start point and the only tangent point line this entity writes.
        /// </summary>
        public double StartEasting { get; set; }

        public double StartNorthing { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override TwelveDHorizontalAlignmentEntityType EntityType => TwelveDHorizontalAlignmentEntityType.Spiral;

        #endregion

        /// <summary>
        /// Gets the tangent point output chunk.
        /// </summary>
        public override string GetTangentPointOutputChunk()
        {
            // The line is six spaces, easting, space, northing and CRLF, in the invariant culture.
            // For example, 45.5 and 90 produce "      45.5 90".
            StringBuilder tangentPointChunk = new StringBuilder();

            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", StartEasting, StartNorthing);

            return tangentPointChunk.ToString();
        }

        /// <summary>
        /// Gets the alignment output chunk.
        /// </summary>
        public override string GetEntityOutputChunk()
        {
            StringBuilder entityChunk = new StringBuilder();

            // 0 is passed as the third argument, and every other argument is read directly from
            // this entity's properties.
            entityChunk.Append(writeSpiralChunk(StartRadius,
                                                EndRadius,
                                                0,
                                                Length,
                                                IsClockwise,
                                                IsLeading,
                                                SpiralType,
                                                Direction));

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
