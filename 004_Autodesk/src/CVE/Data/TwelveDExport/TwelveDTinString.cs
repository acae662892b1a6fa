/*
 * Holds a triangulated surface for export: a point list and triangles that refer to points by
 * zero-based index, written as a tin text chunk with one-based indices. Breakline edges are kept
 * in their own list and emptied by Clear together with the points and faces.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;

namespace Autodesk.CVE.Data.TwelveDExport;

/// <summary>
/// Links two surface points by their index, with an optional reference text.
/// </summary>
public class TwelveDTinBreaklineEdge
{
    public int IndexA { get; set; }

    public int IndexB { get; set; }

    public string? Reference { get; set; }

    public TwelveDTinBreaklineEdge()
    {
    }

    public TwelveDTinBreaklineEdge(int indexA, int indexB, string reference)
    {
        IndexA = indexA;
        IndexB = indexB;
        Reference = reference;
    }
}

public class TwelveDTinString : TwelveDElement
{
    private readonly List<TwelveDTinBreaklineEdge> _breakLineEdges = new();

    private readonly List<TwelveDTinStringFace> _faces = new();

    private readonly List<Vec3D> _points = new();

    public List<Vec3D> Points => _points;

    public List<TwelveDTinStringFace> Faces => _faces;

    public List<TwelveDTinBreaklineEdge> BreaklineEdges => _breakLineEdges;

    public override TwelveDElementType ElementType => TwelveDElementType.TwelveDTinString;

    /// <summary>
    /// Counts points, not triangles.
    /// </summary>
    public override int RecordCount => _points.Count;

    public override Boundary? Boundary2D
    {
        get
        {
            if (_points.Count == 0)
            {
                return null;
            }

            var r = new Boundary();
            foreach (Vec3D p in _points)
            {
                // Points are applied as they are, without the absolute-value step the super string
                // uses.
                r.Apply(p);
            }
            return r;
        }
    }

    public TwelveDTinString()
    {
    }

    public TwelveDTinString(OptionString option)
    : base(option)
    {
    }

    public override void Clear(bool clearListItems)
    {
        _breakLineEdges.Clear();
        _points.Clear();
        _faces.Clear();
        base.Clear(clearListItems);
    }

    /// <summary>
    /// Gets a string object's coordinate.
    /// </summary>
    public override Vec3D GetCoordinate(int index)
    {
        return _points[index];
    }

    /// <summary>
    /// Returns the new count, so the zero-based index that faces use for this point is the result
    /// minus one.
    /// </summary>
    public int AddPoint(Vec3D p)
    {
        _points.Add(p);
        return _points.Count;
    }

    public int AddFace(TwelveDTinStringFace f)
    {
        _faces.Add(f);
        return _faces.Count;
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
        sb.Append("tin {\r\n");
        sb.AppendFormat("  name \"{0}\"\r\n", LocalStringOption.Name);

        sb.Append("  points {\r\n");
        for (int i = 0; i < _points.Count; i++)
        {
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1} {2}\r\n", _points[i].X, _points[i].Y, _points[i].Z);
        }
        sb.Append("  }\r\n");

        sb.Append("  triangles {\r\n");
        for (int i = 0; i < _faces.Count; i++)
        {
            // Stored indices are zero-based and written one-based, so a face of 0, 1, 2 is written
            // as 1 2 3.
            sb.AppendFormat("    {0} {1} {2}\r\n", _faces[i].IndexA + 1, _faces[i].IndexB + 1, _faces[i].IndexC + 1);
        }
        sb.Append("  }\r\n");

        sb.Append("}\r\n\r\n");

        return sb.ToString();
    }
}
