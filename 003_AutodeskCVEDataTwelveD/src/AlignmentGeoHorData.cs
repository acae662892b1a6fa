/*
 * Stores one plan-view alignment as a set of lists (points, geometry pieces, vertex and segment
 * text, colours, radii and major flags), together with a named attribute container and scalar
 * settings that are each paired with a Read flag. The constructor builds every list through
 * Initialize, callers fill them through the list properties, and AsString walks the lists in a
 * fixed order to produce a text dump. Cleanup empties the lists but keeps the object usable.
 * Dispose empties and then drops them, so no other member that touches the lists may be called
 * after Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ignytion.Math.Core;

namespace Autodesk.CVE.Data.TwelveD;

/// <summary>
/// Represents a horizontal alignment geometry data structure used in 12D models.
/// This class contains information about alignment vertices, segments, colors, and various attributes
/// that define alignment characteristics such as breaklines, intervals, weights, and metadata.
/// </summary>
public class AlignmentGeoHorData : IDisposable
{
    /// <summary>
    /// Set once the managed lists have been released, so a second Dispose call skips the clearing,
    /// which would otherwise reach the nulled lists.
    /// </summary>
    private bool _disposed;

    private NamedAttributeContainer _attributeContainer;
    /// <summary>
    /// These collections are created together in Initialize and are only reassigned to null in
    /// Dispose. The IList properties hand out these same lists rather than copies, so items a
    /// caller adds appear directly in AsString and are emptied by Cleanup.
    /// </summary>
    private List<Vec2D> _data;
    private List<AlignmentGeoHor> _geometry;
    private List<string> _vertexTextData;
    private List<string> _segmentTextData;
    private List<string> _colorData;
    private List<double> _radiusData;
    private List<bool> _majorData;

    /// <summary>
    /// Gets or sets the attribute container for this dataset.
    /// </summary>
    public NamedAttributeContainer AttributeContainer { get => _attributeContainer; set => _attributeContainer = value; }

    /// <summary>
    /// Gets the spatial data as a list of 2D vectors.
    /// </summary>
    public IList<Vec2D> Data { get => _data; }

    /// <summary>
    /// Gets the geometry data as a list of horizontal alignment geometries.
    /// </summary>
    public IList<AlignmentGeoHor> Geometry { get => _geometry; }

    /// <summary>
    /// Gets the vertex text data as a list of strings.
    /// </summary>
    public IList<string> VertexTextData { get => _vertexTextData; }

    /// <summary>
    /// Gets the segment text data as a list of strings.
    /// </summary>
    public IList<string> SegmentTextData { get => _segmentTextData; }

    /// <summary>
    /// Gets the color data as a list of strings.
    /// </summary>
    public IList<string> ColorData { get => _colorData; }

    /// <summary>
    /// Gets the list of radius values.
    /// </summary>
    public IList<double> RadiusData { get => _radiusData; }

    /// <summary>
    /// Gets the list of boolean major data flags.
    /// </summary>
    public IList<bool> MajorData { get => _majorData; }

    /// <summary>
    /// Gets or sets the name of the data.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the name of the color.
    /// </summary>
    public string ColorName { get; set; }

    /// <summary>
    /// Gets or sets the name of the style.
    /// </summary>
    public string StyleName { get; set; }

    /// <summary>
    /// Gets or sets the breakline type for this alignment geo hor data.
    /// </summary>
    public BreaklineType Breakline { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the chainage value has been read/set.
    /// </summary>
    public bool ReadChainage { get; set; }

    /// <summary>
    /// Gets or sets the chainage value.
    /// </summary>
    public double Chainage { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the Closed property has been explicitly set or read from data.
    /// </summary>
    public bool ReadClosed { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the geometry is closed.
    /// </summary>
    public bool Closed { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the interval chord arc has been read/set.
    /// </summary>
    public bool ReadIntervalChordArc { get; set; }

    /// <summary>
    /// Gets or sets the interval chord arc value.
    /// </summary>
    public double IntervalChordArc { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the interval distance has been read/set.
    /// </summary>
    public bool ReadIntervalDistance { get; set; }

    /// <summary>
    /// Gets or sets the interval distance value.
    /// </summary>
    public double IntervalDistance { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the weight value has been read/set.
    /// </summary>
    public bool ReadWeight { get; set; }

    /// <summary>
    /// Gets or sets the weight value.
    /// </summary>
    public double Weight { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the diameter should be read from data.
    /// </summary>
    public bool ReadDiameter { get; set; }

    /// <summary>
    /// Gets or sets the diameter value.
    /// </summary>
    public double Diameter { get; set; }

    /// <summary>
    /// Gets or sets the timestamp when the alignment was created.
    /// </summary>
    public string TimeCreated { get; set; }

    /// <summary>
    /// Gets or sets the timestamp when the alignment was last updated.
    /// </summary>
    public string TimeUpdated { get; set; }

    /// <summary>
    /// Gets or sets the unique identifier for this alignment data instance.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Initializes a new instance of the AlignmentGeoHorData class.
    /// Creates a new alignment geometry horizontal data object with default BreaklineType.None.
    /// </summary>
    public AlignmentGeoHorData()
    {
        // Every new instance starts with empty, non-null lists and BreaklineType.None. The scalar
        // properties keep their type defaults, such as 0 for Chainage, false for each Read flag
        // and null for the strings, until a caller sets them.
        Initialize(BreaklineType.None);
    }

    /// <summary>
    /// Initializes the internal data structures for the AlignmentGeoHorData instance.
    /// </summary>
    /// <param name="breaklineType">The breakline type to set for this alignment geo hor data.</param>
    private void Initialize(BreaklineType breaklineType)
    {
        // All eight collections are created here, so AsString, Cleanup and Dispose can use them
        // without null checks for as long as Dispose has not run.
        _attributeContainer = new NamedAttributeContainer();
        _data = new List<Vec2D>();
        _geometry = new List<AlignmentGeoHor>();
        _vertexTextData = new List<string>();
        _segmentTextData = new List<string>();
        _colorData = new List<string>();
        _radiusData = new List<double>();
        _majorData = new List<bool>();
        Breakline = breaklineType;
    }

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="AlignmentGeoHorData"/> and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
    /// </param>
    /// <remarks>
    /// This method follows the dispose pattern and can be called multiple times safely using the _disposed flag.
    /// When disposing is true, it clears all internal collections (_attributeContainer, _data, _geometry, 
    /// _vertexTextData, _segmentTextData, _colorData, _radiusData, and _majorData).
    /// </remarks>
    private void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // When disposing is false, nothing is released and only the flag is set.
            if (disposing)
            {
                // Each collection is emptied before its field is nulled, so a caller still holding
                // a list from one of the properties sees it empty rather than still full.
                _attributeContainer.Clear();
                _attributeContainer = null;

                _data.Clear();
                _data = null;

                _geometry.Clear();
                _geometry = null;

                _vertexTextData.Clear();
                _vertexTextData = null;

                _segmentTextData.Clear();
                _segmentTextData = null;

                _colorData.Clear();
                _colorData = null;

                _radiusData.Clear();
                _radiusData = null;

                _majorData.Clear();
                _majorData = null;
            }

            _disposed = true;
        }
    }

    /// <summary>
    /// Releases all resources used by the <see cref="AlignmentGeoHorData"/>.
    /// </summary>
    public virtual void Dispose()
    {
        // A derived class that overrides this virtual method must call it to have the lists
        // released, because the private overload is not reachable from a subclass.
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Clears all data collections to free memory resources.
    /// </summary>
    public void Cleanup()
    {
        // Unlike Dispose, the lists stay allocated and the scalar properties such as Name,
        // Chainage and the Read flags keep their values, so the object can be refilled. Calling
        // this after Dispose throws a NullReferenceException because the fields are then null.
        _attributeContainer.Clear();
        _data.Clear();
        _geometry.Clear();
        _vertexTextData.Clear();
        _segmentTextData.Clear();
        _colorData.Clear();
        _radiusData.Clear();
        _majorData.Clear();
    }

    /// <summary>
    /// Converts the alignment geo hor data to a formatted string representation.
    /// </summary>
    /// <returns>A formatted string containing all alignment properties, vertex data, geometry information, and metadata.</returns>
    /// <remarks>
    /// This method creates a comprehensive string representation including:
    /// - Basic properties (Name, ColorName, StyleName, Breakline, etc.)
    /// - Numerical data points with X,Y coordinates
    /// - Geometry elements (straight, arc, spiral, curve) with their specific properties
    /// - Associated text data (vertex text, segment text, colors, radius, and major data)
    /// - Named attributes from the attribute container
    /// </remarks>
    public string AsString()
    {
        // Every line ends with a bare '\n' rather than Environment.NewLine, and AppendFormat uses
        // the current culture, so 1234.5 may appear as 1234,5 on a machine whose decimal separator
        // is a comma.
        StringBuilder stringBuilder = new StringBuilder();

        // Write header info
        stringBuilder.AppendFormat("Name : {0}\n", Name);
        stringBuilder.AppendFormat("ColorName : {0}\n", ColorName);
        stringBuilder.AppendFormat("StyleName : {0}\n", StyleName);
        stringBuilder.AppendFormat("LabelStyleName : {0}\n", StyleName);
        stringBuilder.AppendFormat("Breakline : {0}\n", Breakline);
        // Each setting is printed beside its Read flag using the default bool text, so an instance
        // with nothing set shows, for example, 'Chainage : 0 (read:False)'.
        stringBuilder.AppendFormat("Closed : {0} (read:{1})\n", Closed, ReadClosed);
        stringBuilder.AppendFormat("Chainage : {0} (read:{1})\n", Chainage, ReadChainage);
        stringBuilder.AppendFormat("IntervalChordArc : {0} (read:{1})\n", IntervalChordArc, ReadIntervalChordArc);
        stringBuilder.AppendFormat("IntervalDistance : {0} (read:{1})\n", IntervalDistance, ReadIntervalDistance);
        stringBuilder.AppendFormat("Weight : {0} (read:{1})\n", Weight, ReadWeight);
        stringBuilder.AppendFormat("Diameter : {0} (read:{1})\n", Diameter, ReadDiameter);
        stringBuilder.AppendFormat("Time Created/Updated : {0}/{1}\n", TimeCreated, TimeUpdated);
        stringBuilder.AppendFormat("Id : {0}\n", Id);
        // The Data and Geometry headers are always written, even when their lists are empty, while
        // the later sections appear only when they have entries.
        stringBuilder.Append("\nData:\n");

        // Write data
        for (int i = 0; i < _data.Count; i++)
        {
            Vec2D p = _data[i];
            // Each point prints as its index followed by X and Y, so a third point at (3.5, 7)
            // gives '2: 3.5, 7'.
            stringBuilder.AppendFormat("{0}: {1}, {2}\n", i, p.X, p.Y);
        }

        stringBuilder.Append("\nGeometry:\n");

        // Write geometry
        for (int i = 0; i < _geometry.Count; i++)
        {
            AlignmentGeoHor g = _geometry[i];
            // The switch relies on HorizontalType matching the runtime subclass, since the Arc,
            // Spiral and Curve branches cast with as and then read members of the result.
            switch (g.HorizontalType)
            {
                case AlignmentGeoHorType.Unknown:
                    stringBuilder.AppendFormat("{0}: {1}\n", i, g.HorizontalType);
                    break;

                case AlignmentGeoHorType.Straight:
                    stringBuilder.AppendFormat("{0}: {1}\n", i, g.HorizontalType);
                    break;

                case AlignmentGeoHorType.Arc:
                    AlignmentGeoHorArc a = g as AlignmentGeoHorArc;
                    // Each value is followed by its Read flag after a slash, so a radius of 250
                    // that was flagged as read prints as 'R:250/True'.
                    stringBuilder.AppendFormat("{0}: {1} R:{2}/{3} M:{4}/{5}\n", i, g.HorizontalType, a.Radius, a.ReadRadius, a.Major, a.ReadMajor);
                    break;

                case AlignmentGeoHorType.Spiral:
                    AlignmentGeoHorSpiral s = g as AlignmentGeoHorSpiral;
                    stringBuilder.AppendFormat("{0}: {1}\n", i, g.HorizontalType);
                    stringBuilder.AppendFormat("   Leading : {0} (read:{1})\n", s.Leading, s.ReadLeading);
                    stringBuilder.AppendFormat("   SpiralTypeName : {0} (read:{1})\n", s.SpiralTypeName, s.ReadSpiralTypeName);
                    stringBuilder.AppendFormat("   SpiralType : {0}\n", s.SpiralType);
                    // The two numbered lines print the L1, R1, A1 and the L2, R2, A2 values, each
                    // followed by its Read flag.
                    stringBuilder.AppendFormat("   1: L:{0}/{1} R:{2}/{3} A:{4}/{5}\n", s.L1, s.ReadL1, s.R1, s.ReadR1, s.A1, s.ReadA1);
                    stringBuilder.AppendFormat("   2: L:{0}/{1} R:{2}/{3} A:{4}/{5}\n", s.L2, s.ReadL2, s.R2, s.ReadR2, s.A2, s.ReadA2);
                    break;

                case AlignmentGeoHorType.Curve:
                    AlignmentGeoHorCurve c = g as AlignmentGeoHorCurve;
                    stringBuilder.AppendFormat("{0}: {1}\n", i, g.HorizontalType);
                    // Leading is written here as lowercase true or false, unlike the other
                    // booleans in the dump, which use the default True and False text.
                    stringBuilder.AppendFormat("   Leading : {0} (read:{1})\n", c.Leading ? "true" : "false", c.ReadLeading);
                    stringBuilder.AppendFormat("   SpiralTypeName : {0} (read:{1})\n", c.SpiralTypeName, c.ReadSpiralTypeName);
                    stringBuilder.AppendFormat("   SpiralType : {0}\n", c.SpiralType);
                    stringBuilder.AppendFormat("   1: Radius:{0}/{1} Offset:{2}/{3} Start:{4}/{5}\n", c.Radius, c.ReadRadius, c.Offset, c.ReadOffset, c.Start, c.ReadStart);
                    stringBuilder.AppendFormat("   2: Length:{0}/{1} Angle:{2}/{3} End:{4}/{5}\n", c.Length, c.ReadLength, c.Angle, c.ReadAngle, c.End, c.ReadEnd);
                    stringBuilder.AppendFormat("   2: XOrigin:{0}/{1} YOrigin:{2}/{3} MValue:{4}/{5}\n", c.XOrigin, c.ReadXOrigin, c.YOrigin, c.ReadYOrigin, c.MValue, c.ReadMValue);
                    break;

                // Any other HorizontalType value writes nothing, so its index is skipped. With
                // three pieces where the middle one falls here, only the lines starting '0:' and
                // '2:' appear.
                default:
                    break;
            }
        }

        // Each optional list is numbered from 0 on its own, and its count is not compared with the
        // point or geometry counts, so the sections may differ in length.
        if (_vertexTextData.Count > 0)
        {
            stringBuilder.Append("\nVertex Text Data:\n");

            // Write vertex text
            for (int i = 0; i < _vertexTextData.Count; i++)
            {
                stringBuilder.AppendFormat("{0}: {1}\n", i, _vertexTextData[i]);
            }
        }

        if (_segmentTextData.Count > 0)
        {
            stringBuilder.Append("\nSegment Text Data:\n");

            // Write segment text
            for (int i = 0; i < _segmentTextData.Count; i++)
            {
                stringBuilder.AppendFormat("{0}: {1}\n", i, _segmentTextData[i]);
            }
        }

        if (_colorData.Count > 0)
        {
            stringBuilder.Append("\nColor Data:\n");

            // Write colors
            for (int i = 0; i < _colorData.Count; i++)
            {
                stringBuilder.AppendFormat("{0}: {1}\n", i, _colorData[i]);
            }
        }

        if (_radiusData.Count > 0)
        {
            stringBuilder.Append("\nRadius Data:\n");

            // Write radius
            for (int i = 0; i < _radiusData.Count; i++)
            {
                stringBuilder.AppendFormat("{0}: {1}\n", i, _radiusData[i]);
            }
        }

        if (_majorData.Count > 0)
        {
            stringBuilder.Append("\nMajor Data:\n");

            // Write major
            for (int i = 0; i < _majorData.Count; i++)
            {
                stringBuilder.AppendFormat("{0}: {1}\n", i, _majorData[i]);
            }
        }

        // Attributes are appended last and only when the container holds any; the container's own
        // AsString decides their format and line endings.
        if (!_attributeContainer.IsEmpty)
        {
            stringBuilder.Append(_attributeContainer.AsString());
        }

        // The text is built fresh on each call, and nothing in the object is changed by producing
        // it.
        return stringBuilder.ToString();
    }
}
