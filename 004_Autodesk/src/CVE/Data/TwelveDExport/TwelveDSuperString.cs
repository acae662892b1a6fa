/*
 * Holds a super string for export: an ordered list of 3D records plus optional segment visibility
 * flags and per-vertex station or description attributes, and writes them as a string super text
 * chunk. Closure is not stored but derived by IsClosed from the first and last records, and when
 * it is true, each coordinate array method and the data_3d block leave out the repeated last
 * record. Breakline decides which attribute list reaches the output: stations for Line,
 * descriptions for Point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;

namespace Autodesk.CVE.Data.TwelveDExport;

public class TwelveDSuperString : TwelveDElement
{
    /// <summary>
    /// Vertex positions in insertion order; RecordCount, the indexer and every coordinate method
    /// read this list.
    /// </summary>
    private readonly List<Vec3D> _records = new();

    /// <summary>
    /// One visibility flag per call to AddSegmentVisibleData, written in groups of 16 per line.
    /// </summary>
    private readonly List<bool> _segmentVisibleData = new();

    /// <summary>
    /// Station values, written only when Breakline is Line.
    /// </summary>
    private readonly List<double> _vertexStationAttributeData = new();

    /// <summary>
    /// Description texts, written only when Breakline is Point.
    /// </summary>
    private readonly List<string> _vertexDescriptionAttributeData = new();

    public override TwelveDElementType ElementType => TwelveDElementType.TwelveDSuperString;

    public override int RecordCount => _records.Count;

    /// <summary>
    /// Closed only for a non-point string of at least two records whose first and last records
    /// match exactly in X, Y and Z; a difference as small as 1e-9 in Z makes it open.
    /// </summary>
    public override bool IsClosed
    {
        get
        {
            if (Breakline == BreaklineType.Point)
            {
                return false;
            }

            if (_records.Count < 2)
            {
                return false;
            }

            if ((_records[0].X == _records[_records.Count - 1].X) && (_records[0].Y == _records[_records.Count - 1].Y) && (_records[0].Z == _records[_records.Count - 1].Z))
            {
                return true;
            }
            return false;
        }
    }

    public override Boundary? Boundary2D
    {
        get
        {
            // An empty string has no extent, so null is returned instead of an empty Boundary.
            if (_records.Count == 0)
            {
                return null;
            }

            var r = new Boundary();
            foreach (Vec3D v in _records)
            {
                r.Apply(v.AbsXAbsYRegularZ);
            }
            return r;
        }
    }

    /// <summary>
    /// Checks the range itself and throws a TwelveDException with a localized message and this
    /// element, whereas GetCoordinate leaves the check to the list.
    /// </summary>
    public Vec3D this[int index] =>
        index >= _records.Count || index < 0
            ? throw new TwelveDException(
                Localizer.GetString("ExceptionRecordIndexOutOfBounds"),
                TwelveDErrorReason.TwelveDElement, this)
            : _records[index];

    public TwelveDSuperString()
    {
    }

    public TwelveDSuperString(OptionString option)
    : base(option)
    {
    }

    public override void Clear(bool clearListItems)
    {
        _records.Clear();
        _segmentVisibleData.Clear();
        _vertexStationAttributeData.Clear();
        _vertexDescriptionAttributeData.Clear();
        base.Clear(clearListItems);
    }

    /// <summary>
    /// Gets a string object's coordinate.
    /// </summary>
    public override Vec3D GetCoordinate(int index)
    {
        return _records[index];
    }

    /// <summary>
    /// A record of (-5, 3, 2) gives (5, 3, 2); Z keeps its sign.
    /// </summary>
    public override Vec3D GetAbsCoordinate(int index)
    {
        return new Vec3D(Math.Abs(_records[index].X), Math.Abs(_records[index].Y),
            _records[index].Z);
    }

    public override Vec3D GetAbsCoordinate(int index, double defaultZ)
    {
        double z = _records[index].Z;
        // Same replacement rule as the coordinate arrays: only -999.0 and -999.9 become defaultZ.
        if ((z == -999.0) || (z == -999.9))
        {
            z = defaultZ;
        }

        return new Vec3D(Math.Abs(_records[index].X), Math.Abs(_records[index].Y), z);
    }

    /// <summary>
    /// Gets the coordinate array; a closing record repeating the first one is left out.
    /// </summary>
    public override double[] GetCoordinateArray()
    {
        int numRecords = _records.Count;
        // Five records forming a ring, with the last equal to the first, give four vertices and an
        // array of twelve doubles.
        if (IsClosed)
        {
            numRecords--;
        }

        var b = new double[numRecords * 3];

        for (int i = 0, c = 0; i < numRecords; i++, c += 3)
        {
            b[c] = _records[i].X;
            b[c + 1] = _records[i].Y;
            b[c + 2] = _records[i].Z;
        }
        return b;
    }

    /// <summary>
    /// Gets the coordinate array.
    /// Assumes that the defaultZ value is a replacement for the -999/-999.9 Z coordinate value.
    /// </summary>
    public override double[] GetCoordinateArray(double defaultZ)
    {
        int numRecords = _records.Count;
        if (IsClosed)
        {
            numRecords--;
        }

        var b = new double[numRecords * 3];

        for (int i = 0, c = 0; i < numRecords; i++, c += 3)
        {
            double h = _records[i].Z;
            if ((h == -999.0) || (h == -999.9))
            {
                h = defaultZ;
            }

            b[c] = _records[i].X;
            b[c + 1] = _records[i].Y;
            b[c + 2] = h;
        }
        return b;
    }

    public override double[] GetAbsCoordinateArray()
    {
        int numRecords = _records.Count;
        if (IsClosed)
        {
            numRecords--;
        }

        var b = new double[numRecords * 3];

        for (int i = 0, c = 0; i < numRecords; i++, c += 3)
        {
            b[c] = Math.Abs(_records[i].X);
            b[c + 1] = Math.Abs(_records[i].Y);
            b[c + 2] = _records[i].Z;
        }
        return b;
    }

    public override double[] GetAbsCoordinateArray(double defaultZ)
    {
        int numRecords = _records.Count;
        if (IsClosed)
        {
            numRecords--;
        }

        var b = new double[numRecords * 3];

        for (int i = 0, c = 0; i < numRecords; i++, c += 3)
        {
            double h = _records[i].Z;
            if ((h == -999.0) || (h == -999.9))
            {
                h = defaultZ;
            }

            b[c] = Math.Abs(_records[i].X);
            b[c + 1] = Math.Abs(_records[i].Y);
            b[c + 2] = h;
        }
        return b;
    }

    /// <summary>
    /// Returns the new count, which is the one-based position of the added record.
    /// </summary>
    public int AddRecord(Vec3D record)
    {
        _records.Add(record);
        return _records.Count;
    }

    public int AddSegmentVisibleData(bool segmentVisibleFlag)
    {
        _segmentVisibleData.Add(segmentVisibleFlag);
        return _segmentVisibleData.Count;
    }

    public int AddVertexAttributeData(double station)
    {
        _vertexStationAttributeData.Add(station);
        return _vertexStationAttributeData.Count;
    }

    public int AddVertexPointDescriptionAttributeData(string dataString)
    {
        _vertexDescriptionAttributeData.Add(dataString);
        return _vertexDescriptionAttributeData.Count;
    }

    /// <summary>
    /// Writes output chunk for the string object to the specified StreamWriter.
    /// </summary>
    /// <param name="writer">StreamWriter to which the string object should be written</param>
    /// <returns>True if successfull</returns>
    public override bool Write(StreamWriter writer)
    {
        writer.Write(GetOutputChunk());

        return true;
    }

    public override string GetOutputChunk()
    {
        var sb = new StringBuilder();
        sb.Append(GetFormattedComments());
        sb.Append("string super {\r\n");
        sb.AppendFormat("  name \"{0}\"\r\n", LocalStringOption.Name);
        if (Breakline == BreaklineType.Point)
        {
            sb.AppendFormat("  breakline {0}\r\n", "point");
        }
        else
        {
            sb.AppendFormat("  breakline {0}\r\n", "line");
        }
        // Writes 1 or 0 from the derived closure, not from any stored flag.
        if (IsClosed)
        {
            sb.AppendFormat("  closed {0}\r\n", "1");
        }
        else
        {
            sb.AppendFormat("  closed {0}\r\n", "0");
        }

        // The closing record is left out of data_3d as well, because the closed line above carries
        // the closure.
        int numRecords = _records.Count;
        if (IsClosed)
        {
            numRecords--;
        }
        sb.Append("  data_3d {\r\n");
        for (int i = 0; i < numRecords; i++)
        {
            // Invariant culture keeps a point as the decimal separator; values use default double
            // formatting, not the F8 used in the drainage string.
            sb.AppendFormat(CultureInfo.InvariantCulture, "    {0} {1} {2}\r\n", _records[i].X, _records[i].Y, _records[i].Z);
        }
        sb.Append("  }\r\n");

        // Counts flags on the current line; at zero a line break and indent start a new line, and
        // the count wraps to zero after 16, so twenty flags give one line of 16 and one of 4, each
        // flag followed by a space.
        int numSegFlags = 0;
        int numSegVisibleData = _segmentVisibleData.Count;
        if (_segmentVisibleData.Count > 0)
        {
            sb.Append("  segment_visible_data {");
            for (int i = 0; i < numSegVisibleData; i++)
            {
                if (numSegFlags == 0)
                {
                    sb.Append("\r\n    ");
                }

                int temp = _segmentVisibleData[i] ? 1 : 0;
                sb.AppendFormat("{0} ", temp);
                numSegFlags++;
                if (numSegFlags == 16)
                {
                    numSegFlags = 0;
                }
            }
            sb.Append("\r\n");
            sb.Append("  }\r\n");
        }


        // Only Line strings write station attributes; stored descriptions are not used in this
        // branch.
        if (Breakline == BreaklineType.Line)
        {
            int numVertData = _vertexStationAttributeData.Count;
            if (_vertexStationAttributeData.Count > 0)
            {
                sb.Append("  vertex_attribute_data {\r\n");
                for (int i = 0; i < numVertData; i++)
                {
                    double temp = _vertexStationAttributeData[i];

                    // Values whose magnitude is below the bound in this condition are rounded to
                    // seven decimals, so 0.00000001234 is written as 0 while 0.05 stays 0.05.
                    if ((_vertexStationAttributeData[i] < 0.10000000149011612) && (_vertexStationAttributeData[i] > -0.10000000149011612))
                    {
                        temp = Math.Round(_vertexStationAttributeData[i], 7);
                    }

                    sb.Append("    attributes {\r\n");
                    sb.AppendFormat(CultureInfo.InvariantCulture, "      real \"chainage\" {0}\r\n", temp);
                    sb.Append("    }\r\n");
                }
                sb.Append("  }\r\n");
            }
        }

        // Only Point strings write description attributes, each placed between double quotes as
        // stored.
        if (Breakline == BreaklineType.Point)
        {
            int numVertData = _vertexDescriptionAttributeData.Count;
            if (_vertexDescriptionAttributeData.Count > 0)
            {
                sb.Append("  vertex_attribute_data {\r\n");
                for (int i = 0; i < numVertData; i++)
                {
                    sb.Append("    attributes {\r\n");
                    sb.AppendFormat("      text \"description\" \"{0}\"\r\n", _vertexDescriptionAttributeData[i]);
                    sb.Append("    }\r\n");
                }
                sb.Append("  }\r\n");
            }
        }

        sb.Append("}\r\n\r\n");

        return sb.ToString();
    }
}
