using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Holds data related to an entity and writes the output to the .alg file.
    /// </summary>
    public class TwelveDHorizontalAlignmentEntityGroupST : TwelveDHorizontalAlignmentEntity
    {
        #region Properties

        private TwelveDHorizontalAlignmentEntitySpiralType _spiralInType;

        #region Tangent Out

        public double TangentOutEndEasting { get; set; }

        public double TangentOutEndNorthing { get; set; }

        public double TangentOutLength { get; set; }

        #endregion

        #region Spiral In

        public double SpiralInA { get; set; }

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
        /// Start points of the spiral in and the tangent out
        /// </summary>
        public Vec2D StartEasting { get; set; }

        /// <summary>
        /// Start points of the spiral in and the tangent out
        /// </summary>
        public Vec2D StartNorthing { get; set; }

        #endregion

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override TwelveDHorizontalAlignmentEntityType EntityType => TwelveDHorizontalAlignmentEntityType.SpiralTangentGroup;

        #endregion

        /// <summary>
        /// Gets the tangent point output chunk.
        /// </summary>
        public override string GetTangentPointOutputChunk()
        {
            StringBuilder tangentPointChunk = new StringBuilder();

            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", StartEasting[0], StartNorthing[0]);
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", StartEasting[1], StartNorthing[1]);

            return tangentPointChunk.ToString();
        }

        /// <summary>
        /// Gets the alignment output chunk.
        /// </summary>
        public override string GetEntityOutputChunk()
        {
            StringBuilder entityChunk = new StringBuilder();

            entityChunk.Append(writeSpiralChunk(SpiralInStartRadius,
                                                SpiralInEndRadius,
                                                0,
                                                SpiralInLength,
                                                SpiralInIsClockwise,
                                                SpiralInIsLeading,
                                                SpiralInType,
                                                SpiralInDirection));
            entityChunk.Append(writeStraightChunk(TangentOutLength));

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
