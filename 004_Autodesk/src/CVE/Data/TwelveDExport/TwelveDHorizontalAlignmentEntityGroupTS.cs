/*
 * Describes a straight followed by a spiral and writes it out for the .alg file.
 * GetTangentPointOutputChunk writes the straight's start and then the spiral's start, each from
 * its own pair of scalar properties. GetEntityOutputChunk writes the straight chunk from
 * TangentInLength and then the spiral chunk, so each point line belongs to the chunk in the same
 * position. Neither method changes state.
 */
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Holds data related to an entity and writes the output to the .alg file.
    /// </summary>
    public class TwelveDHorizontalAlignmentEntityGroupTS : TwelveDHorizontalAlignmentEntity
    {
        #region Properties

        /// <summary>
        /// This is the backing field for SpiralOutType, stored as given.
        /// </summary>
        private TwelveDHorizontalAlignmentEntitySpiralType _spiralOutType;

        #region Tangent In

        /// <summary>
        /// This is the start of the straight, written as the first point line.
        /// </summary>
        public double TangentInStartEasting { get; set; }

        public double TangentInStartNorthing { get; set; }

        /// <summary>
        /// TangentInLength is the only value passed to writeStraightChunk.
        /// </summary>
        public double TangentInLength { get; set; }

        #endregion

        #region Spiral Out

        /// <summary>
        /// This is the start of the spiral, written as the second point line.
        /// </summary>
        public double SpiralOutStartEasting { get; set; }

        public double SpiralOutStartNorthing { get; set; }

        public double SpiralOutA { get; set; }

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

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override TwelveDHorizontalAlignmentEntityType EntityType => TwelveDHorizontalAlignmentEntityType.TangentSpiralGroup;

        #endregion

        /// <summary>
        /// Gets the tangent point output chunk.
        /// </summary>
        public override string GetTangentPointOutputChunk()
        {
            // Each line is six spaces, easting, space, northing and CRLF. The invariant culture
            // keeps '.' as the decimal separator, so 1000.5 and 2000 give "      1000.5 2000".
            StringBuilder tangentPointChunk = new StringBuilder();

            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", TangentInStartEasting, TangentInStartNorthing);
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", SpiralOutStartEasting, SpiralOutStartNorthing);

            return tangentPointChunk.ToString();
        }

        /// <summary>
        /// Gets the alignment output chunk.
        /// </summary>
        public override string GetEntityOutputChunk()
        {
            StringBuilder entityChunk = new StringBuilder();

            // The straight is written first, matching the order of the point lines.
            entityChunk.Append(writeStraightChunk(TangentInLength));

            // The spiral follows the straight, with 0 as the third argument and the other
            // arguments taken from the SpiralOut properties.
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
