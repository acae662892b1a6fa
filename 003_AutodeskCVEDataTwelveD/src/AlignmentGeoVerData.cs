/*
 * Collects one vertical alignment's points, geometry segments, per-item text, colour and radius
 * lists, named attributes and scalar settings, and renders them as a line-per-field text dump. The
 * parameterless constructor builds every list through Initialize, so the getters never return null
 * until Dispose runs. Callers fill the exposed lists and properties in place. Cleanup empties them
 * for reuse while keeping the same list objects, whereas Dispose clears and then drops them, after
 * which Cleanup and AsString can no longer be used. AsString walks the lists in a fixed order and
 * uses each geometry entry's VerticalType to choose which extra fields to print.
 */
namespace Autodesk.CVE.Data.TwelveD
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Ignytion.Math.Core;

    /// <summary>
    /// Implements IDisposable without a finalizer, so disposal happens only through an explicit
    /// Dispose call.
    /// </summary>
    public class AlignmentGeoVerData : System.IDisposable
    {
        #region Fields
        /// <summary>
        /// Set once by Dispose(bool) so that a second Dispose call does nothing.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Created in Initialize and cleared by Cleanup; its contents are appended to the dump only
        /// when it is not empty.
        /// </summary>
        private NamedAttributeContainer _attributeContainer;

        /// <summary>
        /// Point list; each entry is dumped as its index followed by its X and Y.
        /// </summary>
        private List<Vec2D> _data = null;

        /// <summary>
        /// Segment list; Arc and Parabola entries must be AlignmentGeoVerArc and
        /// AlignmentGeoVerParabola instances, because AsString casts them according to
        /// VerticalType.
        /// </summary>
        private List<AlignmentGeoVer> _geometry = null;

        private List<string> _vertexTextData = null;

        private List<string> _segmentTextData = null;

        private List<string> _colorData = null;

        private List<double> _radiusData = null;
        #endregion

        /// <summary>
        /// The setter replaces the container created in Initialize; Cleanup, Dispose and AsString
        /// all call into whatever is stored here.
        /// </summary>
        public NamedAttributeContainer AttributeContainer
        {
            get => _attributeContainer;
            set => _attributeContainer = value;
        }

        /// <summary>
        /// These getters expose the backing lists themselves, so callers add items directly; after
        /// Dispose they return null.
        /// </summary>
        public IList<Vec2D> Data => _data;

        public IList<AlignmentGeoVer> Geometry => _geometry;

        public IList<string> VertexTextData => _vertexTextData;

        public IList<string> SegmentTextData => _segmentTextData;

        public IList<string> ColorData => _colorData;

        public IList<double> RadiusData => _radiusData;

        public string Name { get; set; }

        public string ColorName { get; set; }

        public string StyleName { get; set; }

        public BreaklineType Breakline { get; set; }

        /// <summary>
        /// Each Read flag sits next to its value, and AsString prints both together as value
        /// (read:flag).
        /// </summary>
        public bool ReadChainage { get; set; }

        public double Chainage { get; set; }

        public bool ReadClosed { get; set; }

        public bool Closed { get; set; }

        public bool ReadIntervalChordArc { get; set; }

        public double IntervalChordArc { get; set; }

        public bool ReadIntervalDistance { get; set; }

        public double IntervalDistance { get; set; }

        public bool ReadWeight { get; set; }

        public double Weight { get; set; }

        public bool ReadDiameter { get; set; }

        public double Diameter { get; set; }

        public string TimeCreated { get; set; }

        public string TimeUpdated { get; set; }

        public string Id { get; set; }

        #region Constructors

        public AlignmentGeoVerData()
        {
            // Every instance starts with no breakline and empty lists.
            Initialize(BreaklineType.None);
        }
        #endregion

        #region Dispose Methods
        /// <summary>
        /// Allocates fresh, empty containers; in the shown code this is the only place the lists
        /// are created.
        /// </summary>
        private void Initialize(BreaklineType breaklineType)
        {
            _attributeContainer = new NamedAttributeContainer();
            _data = new List<Vec2D>();
            _geometry = new List<AlignmentGeoVer>();
            _vertexTextData = new List<string>();
            _segmentTextData = new List<string>();
            _colorData = new List<string>();
            _radiusData = new List<double>();
            Breakline = breaklineType;
        }

        /// <summary>
        /// Reached only with disposing set to true, since no finalizer is declared; the _disposed
        /// guard stops a repeat call from clearing lists that are already null.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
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
                }
                _disposed = true;
            }
        }

        public virtual void Dispose()
        {
            Dispose(true);
            // Tells the runtime that no finalization is needed for this instance.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empties every collection but keeps the same list objects, so references handed out
        /// earlier stay valid; scalar properties such as Name and Chainage keep their values.
        /// </summary>
        public void Cleanup()
        {
            _attributeContainer.Clear();
            _data.Clear();
            _geometry.Clear();
            _vertexTextData.Clear();
            _segmentTextData.Clear();
            _colorData.Clear();
            _radiusData.Clear();
        }
        #endregion

        #region Other Methods
        public string AsString()
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendFormat("Name : {0}\n", Name);
            builder.AppendFormat("ColorName : {0}\n", ColorName);
            builder.AppendFormat("StyleName : {0}\n", StyleName);
            builder.AppendFormat("LabelStyleName : {0}\n", StyleName);
            builder.AppendFormat("Breakline : {0}\n", Breakline);
            builder.AppendFormat("Closed : {0} (read:{1})\n", Closed, ReadClosed);
            builder.AppendFormat("Chainage : {0} (read:{1})\n", Chainage, ReadChainage);
            builder.AppendFormat("IntervalChordArc : {0} (read:{1})\n", IntervalChordArc, ReadIntervalChordArc);
            builder.AppendFormat("IntervalDistance : {0} (read:{1})\n", IntervalDistance, ReadIntervalDistance);
            builder.AppendFormat("Weight : {0} (read:{1})\n", Weight, ReadWeight);
            builder.AppendFormat("Diameter : {0} (read:{1})\n", Diameter, ReadDiameter);
            builder.AppendFormat("Time Created/Updated : {0}/{1}\n", TimeCreated, TimeUpdated);
            builder.AppendFormat("Id : {0}\n", Id);
            // The Data and Geometry headings are always written, even when those lists are empty;
            // the later sections appear only when they hold items.
            builder.Append("\nData:\n");
          

            for (int i = 0; i < _data.Count; i++)
            {
                Vec2D data = _data[i];
                // For example, two points (10, 5) and (20, 7) print as "0: 10, 5" and "1: 20, 7"
                // on separate lines.
                builder.AppendFormat("{0}: {1}, {2}\n", i, data.X, data.Y);
            }
            builder.Append("\nGeometry:\n");
            for (int i = 0; i < _geometry.Count; i++)
            {
                AlignmentGeoVer geometry = _geometry[i];
                // VerticalType values without a case here add no line, so their indices are
                // missing from the output.
                switch (geometry.VerticalType)
                {
                    case AlignmentGeoVerType.Unknown:
                        builder.AppendFormat("{0}: {1}\n", i, geometry.VerticalType);
                        break;
                    case AlignmentGeoVerType.Straight:
                        builder.AppendFormat("{0}: {1}\n", i, geometry.VerticalType);
                        break;
                    case AlignmentGeoVerType.Arc:
                        // The as cast yields null if the entry is not an AlignmentGeoVerArc; each
                        // value is printed next to its read flag, separated by a slash.
                        AlignmentGeoVerArc verArc = geometry as AlignmentGeoVerArc;
                        builder.AppendFormat("{0}: {1} R:{2}/{3} M:{4}/{5}\n", i, geometry.VerticalType, verArc.Radius, verArc.ReadRadius, verArc.Major, verArc.ReadMajor);
                        break;
                    case AlignmentGeoVerType.Parabola:
                        // Same pattern as the arc case: chainage and height are each followed by
                        // their read flag.
                        AlignmentGeoVerParabola verParab = geometry as AlignmentGeoVerParabola;
                        builder.AppendFormat("{0}: {1} C:{2}/{3} H:{4}/{5}\n", i, geometry.VerticalType, verParab.Chainage, verParab.ReadChainage, verParab.Height, verParab.ReadHeight);
                        break;
                }
            }
            if (_vertexTextData.Count != 0)
            {
                builder.Append("\nVertex Text Data:\n");
                for (int i = 0; i < _vertexTextData.Count; i++)
                {
                    builder.AppendFormat("{0}: {1}\n", i, _vertexTextData[i]);
                }
            }
            if (_segmentTextData.Count != 0)
            {
                builder.Append("\nSegment Text Data:\n");
                for (int i = 0; i < _segmentTextData.Count; i++)
                {
                    builder.AppendFormat("{0}: {1}\n", i, _segmentTextData[i]);
                }
            }
            if (_colorData.Count != 0)
            {
                builder.Append("\nColor Data:\n");
                for (int i = 0; i < _colorData.Count; i++)
                {
                    builder.AppendFormat("{0}: {1}\n", i, _colorData[i]);
                }
            }
            if (_radiusData.Count != 0)
            {
                builder.Append("\nRadius Data:\n");
                for (int i = 0; i < _radiusData.Count; i++)
                {
                    builder.AppendFormat("{0}: {1}\n", i, _radiusData[i]);
                }
            }

            // Attribute text is appended last, with no heading of its own.
            if (!_attributeContainer.IsEmpty)
                builder.Append(_attributeContainer.AsString());

            return builder.ToString();
        }
        #endregion
    }
}
