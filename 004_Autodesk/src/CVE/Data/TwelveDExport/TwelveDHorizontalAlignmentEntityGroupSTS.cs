/*
 * Describes a spiral, straight, spiral horizontal alignment group and writes it out for the .alg
 * file. GetTangentPointOutputChunk writes three start points from components 0, 1 and 2 of
 * StartEasting and StartNorthing. GetEntityOutputChunk writes the spiral-in chunk, a straight
 * chunk built from TangentLength alone, and the spiral-out chunk, in that order. The point lines
 * and chunks correspond position by position. Neither method changes state.
 */
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Holds data related to an entity and writes the output to the .alg file. 
    /// </summary>
    public class TwelveDHorizontalAlignmentEntityGroupSTS : TwelveDHorizontalAlignmentEntity
    {
        #region Properties

        #region Straight In

        /// <summary>
        /// TangentLength is the only input to the straight chunk, the second element.
        /// </summary>
        public double TangentLength { get; set; }

        #endregion

        #region Spiral Out

        /// <summary>
        /// These are the backing fields for SpiralInType and SpiralOutType. Both sit in this
        /// region, and the accessors store any value unchecked.
        /// </summary>
        private TwelveDHorizontalAlignmentEntitySpiralType _spiralInType;

        private TwelveDHorizontalAlignmentEntitySpiralType _spiralOutType;

        public double SpiralOutA { get; set; }

        /// <summary>
        /// The spiral out is the third element. These values go to writeSpiralChunk unchanged.
        /// </summary>
        public double SpiralOutLength { get; set; }

        public Vec2D SpiralOutDirection { get; set; }

        public double SpiralOutStartRadius { get; set; }

        public double SpiralOutEndRadius { get; set; }

        public bool SpiralOutIsClockwise { get; set; }

        public bool SpiralOutIsLeading { get; set; }

        public TwelveDHorizontalAlignmentEntitySpiralType SpiralOutType
        {
            get
            {
                return _spiralOutType;
            }

            set
            {
                _spiralOutType = value;
            }
        }

        #endregion

        #region Spiral In

        public double SpiralInA { get; set; }

        /// <summary>
        /// The spiral in is the first element and is written before the straight.
        /// </summary>
        public double SpiralInLength { get; set; }

        public Vec2D SpiralInDirection { get; set; }

        public double SpiralInStartRadius { get; set; }

        public double SpiralInEndRadius { get; set; }

        public bool SpiralInIsClockwise { get; set; }

        public bool SpiralInIsLeading { get; set; }

        public TwelveDHorizontalAlignmentEntitySpiralType SpiralInType
        {
            get
            {
                return _spiralInType;
            }

            set
            {
                _spiralInType = value;
            }
        }

        #endregion

        #region Start Point(s)

        /// <summary>
        /// Start points of the spiral in, the straight and the spiral out
        /// </summary>
        public Vec3D StartEasting { get; set; }

        /// <summary>
        /// Start points of the spiral in, the straight and the spiral out
        /// </summary>
        public Vec3D StartNorthing { get; set; }

        #endregion

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override TwelveDHorizontalAlignmentEntityType EntityType => TwelveDHorizontalAlignmentEntityType.SpiralTangentSpiralGroup;

        #endregion

        /// <summary>
        /// Gets the tangent point output chunk.
        /// </summary>
        public override string GetTangentPointOutputChunk()
        {
            // Each line is six spaces, easting, space, northing and CRLF, in the invariant
            // culture. For example, 300.25 and 150 produce "      300.25 150".
            StringBuilder tangentPointChunk = new StringBuilder();

            // Components 0, 1 and 2 are the starts of the spiral in, the straight and the spiral
            // out, in the same order as the chunks.
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", StartEasting[0], StartNorthing[0]);
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", StartEasting[1], StartNorthing[1]);
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", StartEasting[2], StartNorthing[2]);

            return tangentPointChunk.ToString();
        }

        /// <summary>
        /// Gets the alignment output chunk.
        /// </summary>
        public override string GetEntityOutputChunk()
        {
            // The chunks are appended as spiral in, straight, spiral out. Reordering them would
            // break the pairing with the point lines.
            StringBuilder entityChunk = new StringBuilder();

            // Both spirals in this group pass 0 as the third argument.
            entityChunk.Append(writeSpiralChunk(SpiralInStartRadius,
                                                SpiralInEndRadius,
                                                0,
                                                SpiralInLength,
                                                SpiralInIsClockwise,
                                                SpiralInIsLeading,
                                                SpiralInType,
                                                SpiralInDirection));

            entityChunk.Append(writeStraightChunk(TangentLength));

            // The spiral out is written last.
            entityChunk.Append(writeSpiralChunk(SpiralOutStartRadius,
                                                SpiralOutEndRadius,
                                                0,
                                                SpiralOutLength,
                                                SpiralOutIsClockwise,
                                                SpiralOutIsLeading,
                                                SpiralOutType,
                                                SpiralOutDirection));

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
