/*
 * Holds one vertical profile, its comment lines and its ordered geometry records, and renders it
 * as a vertical_data block inside the horizontal alignment's output. The horizontal alignment
 * calls GetOutputChunk for each profile, passing whether it is the first one and the shared case,
 * chord-to-arc and interval settings. Every line is prefixed with an indent string. For any
 * profile but the first, that prefix carries a line comment marker, so the whole block is written
 * but commented out. Records supply data_2d rows and geometry entries in two separate passes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveDExport
{
    public class TwelveDVerticalAlignment
    {
        public TwelveDElementType ElementType { get => TwelveDElementType.TwelveDSuperAlignmentStringVertical; }
        public int RecordCount { get => _records.Count; }
        public List<string> Comments => _comments;

        public string Label { get; set; }
        public string ModelName { get; set; }
        /// <summary>
        /// Read by index: Chainage[0] is the block's start chainage, while Chainage[1] with
        /// Elevation[1] forms the closing data_2d row.
        /// </summary>
        public Vec2D Chainage { get; set; }
        public Vec2D Elevation { get; set; }

        private readonly List<string> _comments = new();
        private readonly List<TwelveDVerticalAlignmentEntity> _records = new();


        /// <summary>
        /// Empties only the records; comments, label and the chainage and elevation values remain.
        /// </summary>
        public void Clear()
        {
            _records.Clear();
        }

        /// <summary>
        /// Returns the new count, so the first record added returns 1.
        /// </summary>
        public int AddRecord(TwelveDVerticalAlignmentEntity record)
        {
            _records.Add(record);
            return _records.Count;
        }

        public string GetOutputChunk(bool isFirstProfile, bool outputUpperCase, double chordToArc, double stationInterval)
        {
            StringBuilder sb = new();

            string outputLabel;
            if (outputUpperCase)
                outputLabel = Label.ToUpperInvariant();
            else
                outputLabel = Label.ToLowerInvariant();

            // Round to 7 decimals if near 0.
            double chainageStart = Chainage[0];
            // Each end is rounded separately, so a start of 0.00000003 prints as 0 while an end of
            // 250 is left as is.
            if (Chainage[0] < 0.1f && Chainage[0] > -0.1f)
            {
                chainageStart = Math.Round(Chainage[0], 7);
            }

            // Round to 7 decimals if near 0.
            double chainageEnd = Chainage[1];
            if (Chainage[1] < 0.1f && Chainage[1] > -0.1f)
            {
                chainageEnd = Math.Round(Chainage[1], 7);
            }

            string indentSpace = string.Empty;
            // For a later profile the opening line becomes "  // vertical_data {" and the name
            // line "  //   name …", so each line is a comment.
            if (!isFirstProfile)
                indentSpace = "  // ";
            else
                indentSpace = "  ";

            for (int i = 0; i < _comments.Count; i++)
            {
                // A comment on the first profile reads "  // text"; on later profiles it reads "
                // // // text".
                sb.AppendFormat("{0}// {1}\r\n", indentSpace, _comments[i]);
            }

            sb.AppendFormat("{0}vertical_data {1}\r\n", indentSpace, "{");
            sb.AppendFormat("{0}  name \"{1}\"\r\n", indentSpace, outputLabel);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}  chainage {1}\r\n", indentSpace, chainageStart);
            sb.AppendFormat("{0}  breakline {1}\r\n", indentSpace, "line");
            sb.AppendFormat("{0}  closed {1}\r\n", indentSpace, "0");

            // Blank separator lines carry the prefix too, so a later profile leaves no uncommented
            // line behind.
            sb.AppendFormat("{0}\r\n", indentSpace);

            sb.AppendFormat("{0}  data_2d {1}\r\n", indentSpace, "{");

            for (int i = 0; i < _records.Count; i++)
            {
                sb.Append(_records[i].GetTangentPointOutputChunk(indentSpace));
            }
            // The closing row follows every record's start point and uses the profile's end
            // chainage and end elevation.
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}      {1} {2}\r\n", indentSpace, chainageEnd, Elevation[1]);
            sb.AppendFormat("{0}  {1}\r\n", indentSpace, "}");

            sb.AppendFormat("{0}\r\n", indentSpace);

            sb.AppendFormat("{0}  geometry_data {1}\r\n", indentSpace, "{");
            for (int i = 0; i < _records.Count; i++)
            {
                sb.Append(_records[i].GetEntityOutputChunk(indentSpace));
            }
            // As in the horizontal block, a trailing straight entry closes the geometry list only
            // when records exist.
            if (_records.Count > 0)
            {
                sb.AppendFormat("{0}    straight {1}\r\n", indentSpace, "{");
                sb.AppendFormat("{0}    {1}\r\n", indentSpace, "}");
            }
            sb.AppendFormat("{0}  {1}\r\n", indentSpace, "}");

            sb.AppendFormat("{0}\r\n", indentSpace);

            sb.AppendFormat("{0}  interval {1}\r\n", indentSpace, "{");
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}    chord_arc {1}\r\n", indentSpace, chordToArc);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0}    distance {1}\r\n", indentSpace, stationInterval);

            sb.AppendFormat("{0}  {1}\r\n", indentSpace, "}");
            // Closes vertical_data and leaves a blank line before the next profile or the outer
            // closing brace.
            sb.AppendFormat("{0}{1}\r\n\r\n", indentSpace, "}");

            return sb.ToString();
        }
    }

}
