/*
 * Holds a horizontal alignment's header values, its geometry records and any attached vertical
 * profiles, and renders them as one super_alignment text block. Records are appended through
 * AddRecord and read back through the bounds-checked indexer. GetOutputChunk walks the records
 * twice: first for tangent points in data_2d, then for geometry entries in geometry_data. It then
 * hands each profile the shared chord-to-arc and interval values. Write pushes that block to a
 * stream, and Clear empties both lists before the base class clears its own state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Autodesk.CVE.Data.TwelveDExport
{
    public class TwelveDHorizontalAlignment : TwelveDElement
    {
        /// <summary>
        /// Exposes the live list, so callers add profiles straight into it; GetOutputChunk emits
        /// them in list order.
        /// </summary>
        public List<TwelveDVerticalAlignment> Profiles => _profiles;

        public string Label { get; set; }
        public double StartChainage { get; set; }
        /// <summary>
        /// EndEasting and EndNorthing form the last data_2d row, written after every record's
        /// tangent point so the point list reaches the alignment's end.
        /// </summary>
        public double EndEasting { get; set; }
        public double EndNorthing { get; set; }
        public double ShiftX { get; set; }
        public double ShiftY { get; set; }
        /// <summary>
        /// ChordToArc and StationInterval go into this block's interval section and are passed
        /// unchanged to every profile.
        /// </summary>
        public double ChordToArc { get; set; }
        public double StationInterval { get; set; }
        public bool IsMetric { get; set; }
        private readonly List<TwelveDVerticalAlignment> _profiles = new();
        private readonly List<TwelveDHorizontalAlignmentEntity> _records = new();

        public TwelveDHorizontalAlignment()
        {
        }

        public TwelveDHorizontalAlignment(OptionString option) : base(option)
        {
        }
        public override TwelveDElementType ElementType { get => TwelveDElementType.TwelveDSuperAlignmentStringHorizontal; }
        public override int RecordCount { get => _records.Count; }

        /// <exception cref="TwelveDException"></exception>
        public TwelveDHorizontalAlignmentEntity this[int index]
        {
            get
            {
                // Valid indices run from 0 to RecordCount - 1; anything else, including any index
                // on an empty alignment, raises TwelveDException.
                if (index >= _records.Count || index < 0)
                {
                    throw new TwelveDException(Localizer.GetString("ExceptionRecordIndexOutOfBounds"), TwelveDErrorReason.TwelveDElement, this);
                }
                return _records[index];
            }
        }

        public override void Clear(bool clearListItems)
        {
            _records.Clear();
            _profiles.Clear();
            // Both local lists are emptied before the base class clears its own state.
            base.Clear(clearListItems);
        }

        /// <summary>
        /// Returns the new count, one more than the index of the added record: the first record
        /// returns 1 and is read back as this[0].
        /// </summary>
        public int AddRecord(TwelveDHorizontalAlignmentEntity record)
        {
            _records.Add(record);
            return _records.Count;
        }

        /// <summary>
        /// Always returns true; any exception from the writer propagates to the caller.
        /// </summary>
        public override bool Write(StreamWriter writer)
        {
            writer.Write(GetOutputChunk());
            return true;
        }

        public override string GetOutputChunk()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetFormattedComments());

            // The bound is a float literal widened to double, so the band is only approximately
            // ±0.1; a residue such as 4E-08 rounds to 0 and prints as 0.
            double chainageValue = StartChainage;
            // Round to 7 decimals if near 0.
            if (StartChainage < 0.1f && StartChainage > -0.1f)
            {
                chainageValue = Math.Round(StartChainage, 7);
            }

            string outputLabel;
            // Label must be non-null here, since both branches call a method on it.
            if (OutputUpperCase)
                outputLabel = Label.ToUpperInvariant();
            else
                outputLabel = Label.ToLowerInvariant();

            sb.Append("string super_alignment {\r\n");
            sb.AppendFormat("  name \"{0}\"\r\n", outputLabel);
            sb.AppendFormat(CultureInfo.InvariantCulture, "  chainage {0}\r\n", chainageValue);
            sb.AppendFormat("  breakline {0}\r\n", "line");
            sb.AppendFormat("  closed {0}\r\n", "0");
            sb.AppendFormat("  valid_horizontal {0}\r\n", "true");
            // With no profiles the valid_vertical line is omitted entirely rather than written as
            // false.
            if (_profiles.Count > 0)
                sb.AppendFormat("  valid_vertical {0}\r\n", "true");

            sb.Append("\r\n");

            sb.Append("  horizontal_data {\r\n");
            sb.AppendFormat("    name \"{0}\"\r\n", outputLabel);
            sb.AppendFormat(CultureInfo.InvariantCulture, "    chainage {0}\r\n", chainageValue);
            sb.AppendFormat("    breakline {0}\r\n", "line");
            sb.AppendFormat("    closed {0}\r\n\r\n", "0");

            sb.Append("    data_2d {\r\n");
            // Each record adds its own tangent point row; the end point is appended after the
            // loop.
            for (int i = 0; i < _records.Count; i++)
            {
                sb.Append(_records[i].GetTangentPointOutputChunk());
            }
            sb.AppendFormat(CultureInfo.InvariantCulture, "      {0} {1}\r\n", EndEasting, EndNorthing);
            sb.Append("    }\r\n\r\n");

            sb.Append("    geometry_data {\r\n");
            for (int i = 0; i < _records.Count; i++)
            {
                sb.Append(_records[i].GetEntityOutputChunk());
            }
            // A closing straight entry follows the records; with no records geometry_data stays
            // empty while data_2d still holds the end point.
            if (_records.Count > 0)
            {
                sb.Append("      straight {\r\n");
                sb.Append("      }\r\n");
            }
            sb.Append("    }\r\n\r\n");

            sb.Append("    interval {\r\n");
            sb.AppendFormat(CultureInfo.InvariantCulture, "      chord_arc {0}\r\n", ChordToArc);
            sb.AppendFormat(CultureInfo.InvariantCulture, "      distance {0}\r\n", StationInterval);
            sb.Append("    }\r\n");
            sb.Append("  }\r\n\r\n");

            // Only the first profile is passed true; TwelveDVerticalAlignment prefixes every later
            // profile's lines with a comment marker.
            bool isFirstProfile = true;
            for (int j = 0; j < _profiles.Count; j++)
            {
                sb.Append(_profiles[j].GetOutputChunk(isFirstProfile, OutputUpperCase, ChordToArc, StationInterval));
                isFirstProfile = false;
            }

            // Closes the super_alignment block after the profiles, so every vertical_data block
            // sits inside it.
            sb.Append("}\r\n\r\n");
            return sb.ToString();
        }
    }
}
