/*
 * Describes a group of two consecutive spirals, with no arc or straight between them, and writes
 * it out for the .alg file. GetTangentPointOutputChunk writes the two spiral start points from
 * components 0 and 1 of StartEasting and StartNorthing. GetEntityOutputChunk writes the two spiral
 * chunks through the inherited writeSpiralChunk in the same order, so each point line belongs to
 * the chunk in the same position. Neither method changes state.
 */
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Holds data related to an entity and writes the output to the .alg file.
    /// </summary>
    public class TwelveDHorizontalAlignmentEntityGroupSS : TwelveDHorizontalAlignmentEntity
    {
        #region Properties

        /// <summary>
        /// These are the backing fields for the two spiral type properties. Any value assigned is
        /// stored unchanged.
        /// </summary>
        private TwelveDHorizontalAlignmentEntitySpiralType _spiral1Type;

        private TwelveDHorizontalAlignmentEntitySpiralType _spiral2Type;

        #region Spiral1

        /// <summary>
        /// Spiral 1 is the first element. These values are passed to writeSpiralChunk as they are.
        /// </summary>
        public double Spiral1Length { get; set; }

        public Vec2D Spiral1Direction { get; set; }

        public double Spiral1StartRadius { get; set; }

        public double Spiral1EndRadius { get; set; }

        public bool Spiral1IsClockwise { get; set; }

        public bool Spiral1IsLeading { get; set; }

        public TwelveDHorizontalAlignmentEntitySpiralType Spiral1Type
        {
            get
            {
                return _spiral1Type;
            }

            set
            {
                _spiral1Type = value;
            }
        }

        #endregion

        #region Spiral2

        /// <summary>
        /// Spiral 2 is the second element and follows spiral 1 directly.
        /// </summary>
        public double Spiral2Length { get; set; }

        public Vec2D Spiral2Direction { get; set; }

        public double Spiral2StartRadius { get; set; }

        public double Spiral2EndRadius { get; set; }

        public bool Spiral2IsClockwise { get; set; }

        public bool Spiral2IsLeading { get; set; }

        public TwelveDHorizontalAlignmentEntitySpiralType Spiral2Type
        {
            get
            {
                return _spiral2Type;
            }

            set
            {
                _spiral2Type = value;
            }
        }

        #endregion

        #region Start

        /// <summary>
        /// Only components 0 and 1 are read: component 0 is the start of spiral 1 and component 1
        /// is the start of spiral 2.
        /// </summary>
        public Vec2D StartEasting { get; set; }

        public Vec2D StartNorthing { get; set; }

        #endregion

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override TwelveDHorizontalAlignmentEntityType EntityType => TwelveDHorizontalAlignmentEntityType.SpiralSpiralGroup;

        #endregion

        /// <summary>
        /// Gets the tangent point output chunk.
        /// </summary>
        public override string GetTangentPointOutputChunk()
        {
            // Each line is six spaces, the easting, a space, the northing and a CRLF, formatted
            // with the invariant culture. For example, starts (10, 20) and (30.5, 40) produce "
            // 10 20" then "      30.5 40".
            var tangentPointChunk = new StringBuilder();

            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", StartEasting[0], StartNorthing[0]);
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", StartEasting[1], StartNorthing[1]);

            return tangentPointChunk.ToString();
        }

        /// <summary>
        /// Gets the alignment output chunk.
        /// </summary>
        public override string GetEntityOutputChunk()
        {
            // The spiral chunks are appended in the same order as the start point lines.
            var entityChunk = new StringBuilder();

            // Both spirals pass 0 as the third argument.
            entityChunk.Append(writeSpiralChunk(Spiral1StartRadius,
                                                Spiral1EndRadius,
                                                0,
                                                Spiral1Length,
                                                Spiral1IsClockwise,
                                                Spiral1IsLeading,
                                                Spiral1Type,
                                                Spiral1Direction));

            // Spiral 2's chunk follows spiral 1's with nothing in between.
            entityChunk.Append(writeSpiralChunk(Spiral2StartRadius,
                                                Spiral2EndRadius,
                                                0,
                                                Spiral2Length,
                                                Spiral2IsClockwise,
                                                Spiral2IsLeading,
                                                Spiral2Type,
                                                Spiral2Direction));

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
