// Stand-in of the CAD host (not the real program): the tables, dictionaries, Xrecords and drawing entities the
// plug-in creates. Each keeps the numbers it was given, for the listing printed at the end of a run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using CadHost;
using HostException = Autodesk.AutoCAD.Runtime.Exception;
using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>A table of named records (blocks, layers); names compare without case.</summary>
    public abstract class SymbolTable : DBObject
    {
        private readonly Dictionary<string, ObjectId> _records = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        public ObjectId this[string key] => _records.TryGetValue(key, out var id) && !id.IsErased ? id : throw new HostException(ErrorStatus.KeyNotFound, key);
        public bool Has(string key) => key != null && _records.TryGetValue(key, out var id) && !id.IsErased;
        protected ObjectId AddRecord(DBObject record, string name)
        {
            if (Has(name)) throw new HostException(ErrorStatus.DuplicateRecordName, name);
            var id = Database.Add(record, Id);
            _records[name] = id;
            return id;
        }
        internal override string ListData => "records: " + string.Join(", ", _records.Keys);
    }

    public class BlockTable : SymbolTable
    {
        internal ObjectId Add(BlockTableRecord record) => AddRecord(record, record.Name);
    }

    public class BlockTableRecord : DBObject
    {
        public static string ModelSpace => "*Model_Space";
        public static string PaperSpace => "*Paper_Space";
        public string Name { get; set; }
        public ObjectId AppendEntity(Entity entity) => Database.Add(entity, Id);
        internal override string ListName => Name;
    }

    public class LayerTable : SymbolTable
    {
        public ObjectId Add(LayerTableRecord value) => AddRecord(value, value.Name);
    }

    public class LayerTableRecord : DBObject
    {
        public string Name { get; set; }
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        internal override string ListName => Name;
        internal override string ListData => "colour " + Color;
        internal override Interop.Common.AcadObject CreateAcadObject() => new Interop.AcadLayer(this);
    }

    public class DBDictionary : DBObject
    {
        private readonly Dictionary<string, ObjectId> _entries = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        public ObjectId GetAt(string entryName) =>
            _entries.TryGetValue(entryName, out var id) && !id.IsErased ? id : throw new HostException(ErrorStatus.KeyNotFound, entryName);
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            var id = Database.Add(newValue, Id);
            _entries[searchKey] = id;
            return id;
        }
        internal string KeyOf(ObjectId id) => _entries.FirstOrDefault(e => e.Value == id).Key;
        internal override string ListData => "owner " + OwnerId.Handle + "; " + string.Join(", ", _entries.Select(e => e.Key + "=" + e.Value.Handle));
    }

    public enum DxfCode { Text = 1 }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
    }

    public class ResultBuffer : IEnumerable<TypedValue>
    {
        private readonly List<TypedValue> _values;
        public ResultBuffer(params TypedValue[] values) { _values = new List<TypedValue>(values); }
        public IEnumerator<TypedValue> GetEnumerator() => _values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Xrecord : DBObject
    {
        public ResultBuffer Data { get; set; }
        internal override string ListName => (Database.Find(OwnerId) as DBDictionary)?.KeyOf(Id) ?? "";
        internal override string ListData
        {
            get
            {
                var dict = Database.Find(OwnerId);
                var owner = dict == null ? "" : "of " + dict.OwnerId.Handle + "; ";
                return owner + string.Join(" | ", (Data ?? new ResultBuffer()).Select(v => v.TypeCode + ":" + Fmt.V(v.Value)));
            }
        }
    }

    public enum Poly3dType { SimplePoly = 0 }

    public class Polyline3d : Entity
    {
        private readonly List<Point3d> _vertices;
        public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed)
        {
            _vertices = vertices.ToList();
            Closed = closed;
        }
        public bool Closed { get; set; }
        internal override IEnumerable<Point3d> Points => _vertices;
        internal override string ListData => (Closed ? "closed " : "open ") + Fmt.Ps(_vertices);
    }

    public class Arc : Entity
    {
        public Arc(Point3d center, double radius, double startAngle, double endAngle)
        {
            Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle;
        }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        internal override IEnumerable<Point3d> Points => Fmt.Box(Center, Radius);
        internal override string ListData => "centre " + Fmt.P(Center) + " radius " + Fmt.N(Radius) + " angles " + Fmt.N(StartAngle) + " " + Fmt.N(EndAngle);
    }

    public class Circle : Entity
    {
        public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Normal = normal; Radius = radius; }
        public Point3d Center { get; set; }
        public Vector3d Normal { get; set; }
        public double Radius { get; set; }
        internal override IEnumerable<Point3d> Points => Fmt.Box(Center, Radius);
        internal override string ListData => "centre " + Fmt.P(Center) + " radius " + Fmt.N(Radius);
    }

    /// <summary>A 3D face; with three corners the fourth is the third.</summary>
    public class Face : Entity
    {
        private readonly Point3d[] _corners;
        public Face(Point3d pt0, Point3d pt1, Point3d pt2, bool e0, bool e1, bool e2, bool e3)
            : this(pt0, pt1, pt2, pt2, e0, e1, e2, e3) { }
        public Face(Point3d pt0, Point3d pt1, Point3d pt2, Point3d pt3, bool e0, bool e1, bool e2, bool e3)
        {
            _corners = new[] { pt0, pt1, pt2, pt3 };
        }
        internal override IEnumerable<Point3d> Points => _corners;
        internal override string ListData => "corners " + Fmt.Ps(_corners);
    }

    public enum AttachmentPoint { TopLeft = 1, TopCenter = 2, MiddleCenter = 5, BottomLeft = 7, BottomCenter = 8, BottomRight = 9 }

    public class MText : Entity
    {
        public Point3d Location { get; set; }
        public double TextHeight { get; set; }
        public double Rotation { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public string Contents { get; set; } = "";
        internal override IEnumerable<Point3d> Points => new[] { Location };
        internal override string ListName => Contents;
        internal override string ListData => "at " + Fmt.P(Location) + " height " + Fmt.N(TextHeight) + " rotation " + Fmt.N(Rotation) + " " + Attachment;
    }
}
