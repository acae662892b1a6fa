/*
 * Describes a spiral, arc, spiral, spiral, arc, spiral horizontal alignment group and writes it
 * out as start point lines and element chunks for the .alg file. Each element's start point is
 * held in its own pair of scalar easting/northing properties. GetTangentPointOutputChunk and
 * GetEntityOutputChunk walk the six elements in one order (spiral 1, arc 1, spiral 2, spiral 3,
 * arc 2, spiral 4), so the nth point line belongs to the nth element chunk. Spirals 2 and 3 sit
 * back to back with no arc between them, and both methods have to keep that pairing. The methods
 * only read properties, so they can be called repeatedly and in either order.
 */
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// Holds data related to an entity and writes the output to the .alg file.
    /// </summary>
    public class TwelveDHorizontalAlignmentEntityGroupSCSSCS : TwelveDHorizontalAlignmentEntity
    {
        #region Properties

        /// <summary>
        /// These are the backing fields for the four spiral type properties, stored as given with
        /// no check.
        /// </summary>
        private TwelveDHorizontalAlignmentEntitySpiralType _spiral1Type;

        private TwelveDHorizontalAlignmentEntitySpiralType _spiral2Type;

        private TwelveDHorizontalAlignmentEntitySpiralType _spiral3Type;

        private TwelveDHorizontalAlignmentEntitySpiralType _spiral4Type;

        #region Arc

        /// <summary>
        /// Arc 1 is the second element. Its radius, length and two flags go to writeArcChunk after
        /// spiral 1.
        /// </summary>
        public bool Arc1IsClockwise { get; set; }

        public bool Arc1IsGreaterThan180 { get; set; }

        public double Arc1Radius { get; set; }

        public double Arc1Length { get; set; }

        /// <summary>
        /// This is the start of arc 1, written as the second point line.
        /// </summary>
        public double Arc1StartEasting { get; set; }

        public double Arc1StartNorthing { get; set; }

        #endregion

        #region Spiral Starts

        /// <summary>
        /// These are the start points of the four spirals, one easting/northing pair each. Because
        /// spirals 2 and 3 are adjacent, their two lines come one after the other in the tangent
        /// point output.
        /// </summary>
        public double Spiral1StartEasting { get; set; }

        public double Spiral1StartNorthing { get; set; }

        public double Spiral2StartEasting { get; set; }

        public double Spiral2StartNorthing { get; set; }

        public double Spiral3StartEasting { get; set; }

        public double Spiral3StartNorthing { get; set; }

        public double Spiral4StartEasting { get; set; }

        public double Spiral4StartNorthing { get; set; }

        #endregion

        /// <summary>
        /// Arc 2 is the fifth element and lies between spiral 3 and spiral 4. Its start is the
        /// fifth point line, and its radius, length and flags feed the fifth chunk.
        /// </summary>
        public bool Arc2IsClockwise { get; set; }

        public bool Arc2IsGreaterThan180 { get; set; }

        public double Arc2Radius { get; set; }

        public double Arc2Length { get; set; }

        public double Arc2StartEasting { get; set; }

        public double Arc2StartNorthing { get; set; }

        #region Spiral1

        public double Spiral1A { get; set; }

        /// <summary>
        /// Spiral 1 is the first element. Its length, radii, flags, type and direction go to
        /// writeSpiralChunk unchanged.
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

        public double Spiral2A { get; set; }

        /// <summary>
        /// Spiral 2 is the third element and directly follows arc 1.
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


        #region Spiral3

        public double Spiral3A { get; set; }

        /// <summary>
        /// Spiral 3 is the fourth element and directly follows spiral 2, with no arc between them.
        /// </summary>
        public double Spiral3Length { get; set; }

        public Vec2D Spiral3Direction { get; set; }

        public double Spiral3StartRadius { get; set; }

        public double Spiral3EndRadius { get; set; }

        public bool Spiral3IsClockwise { get; set; }

        public bool Spiral3IsLeading { get; set; }

        public TwelveDHorizontalAlignmentEntitySpiralType Spiral3Type
        {
            get
            {
                return _spiral3Type;
            }

            set
            {
                _spiral3Type = value;
            }
        }

        #endregion

        #region Spiral4

        public double Spiral4A { get; set; }

        /// <summary>
        /// Spiral 4 is the sixth and last element.
        /// </summary>
        public double Spiral4Length { get; set; }

        public Vec2D Spiral4Direction { get; set; }

        public double Spiral4StartRadius { get; set; }

        public double Spiral4EndRadius { get; set; }

        public bool Spiral4IsClockwise { get; set; }

        public bool Spiral4IsLeading { get; set; }

        public TwelveDHorizontalAlignmentEntitySpiralType Spiral4Type
        {
            get
            {
                return _spiral4Type;
            }

            set
            {
                _spiral4Type = value;
            }
        }

        #endregion

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public override TwelveDHorizontalAlignmentEntityType EntityType => TwelveDHorizontalAlignmentEntityType.SpiralCurveSpiralSpiralCurveSpiralGroup;

        #endregion

        /// <summary>
        /// Gets the tangent point output chunk.
        /// </summary>
        public override string GetTangentPointOutputChunk()
        {
            // Each line is six spaces, the easting, a space, the northing and a CRLF. The
            // invariant culture always writes '.' as the decimal separator, so 500.75 and 200 give
            // "      500.75 200".
            StringBuilder tangentPointChunk = new StringBuilder();

            // Points are written in element order, starting with the start of spiral 1.
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", Spiral1StartEasting, Spiral1StartNorthing);
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", Arc1StartEasting, Arc1StartNorthing);
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", Spiral2StartEasting, Spiral2StartNorthing);
            // The start of spiral 3 comes straight after the start of spiral 2. This mirrors the
            // two consecutive writeSpiralChunk calls in GetEntityOutputChunk.
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", Spiral3StartEasting, Spiral3StartNorthing);
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", Arc2StartEasting, Arc2StartNorthing);
            // The start of spiral 4 is the final point line and pairs with the last chunk.
            tangentPointChunk.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "      {0} {1}\r\n", Spiral4StartEasting, Spiral4StartNorthing);

            return tangentPointChunk.ToString();
        }

        /// <summary>
        /// Gets the alignment output chunk.
        /// </summary>
        public override string GetEntityOutputChunk()
        {
            // The six chunks are appended in the same order as the point lines. Moving any of
            // these calls would pair a point line with the wrong element.
            StringBuilder entityChunk = new StringBuilder();

            // Every spiral here passes 0 as the third argument, and the remaining arguments are
            // read directly from the spiral's properties.
            entityChunk.Append(writeSpiralChunk(Spiral1StartRadius,
                                                Spiral1EndRadius,
                                                0,
                                                Spiral1Length,
                                                Spiral1IsClockwise,
                                                Spiral1IsLeading,
                                                Spiral1Type,
                                                Spiral1Direction));

            entityChunk.Append(writeArcChunk(Arc1Radius,
                                             Arc1Length,
                                             Arc1IsClockwise,
                                             Arc1IsGreaterThan180));

            // Spiral 2 follows arc 1.
            entityChunk.Append(writeSpiralChunk(Spiral2StartRadius,
                                                Spiral2EndRadius,
                                                0,
                                                Spiral2Length,
                                                Spiral2IsClockwise,
                                                Spiral2IsLeading,
                                                Spiral2Type,
                                                Spiral2Direction));

            // Spiral 3 is written immediately after spiral 2.
            entityChunk.Append(writeSpiralChunk(Spiral3StartRadius,
                                                Spiral3EndRadius,
                                                0,
                                                Spiral3Length,
                                                Spiral3IsClockwise,
                                                Spiral3IsLeading,
                                                Spiral3Type,
                                                Spiral3Direction));

            // Arc 2 connects spiral 3 to spiral 4.
            entityChunk.Append(writeArcChunk(Arc2Radius,
                                             Arc2Length,
                                             Arc2IsClockwise,
                                             Arc2IsGreaterThan180));

            entityChunk.Append(writeSpiralChunk(Spiral4StartRadius,
                                                Spiral4EndRadius,
                                                0,
                                                Spiral4Length,
                                                Spiral4IsClockwise,
                                                Spiral4IsLeading,
                                                Spiral4Type,
                                                Spiral4Direction));

            // The result is the six chunks joined with no separator.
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
