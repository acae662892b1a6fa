// Stand-in of the CAD host (not the real program): the drawing database — ids and handles, objects, transactions.
// It stores what the plug-in gives it and hands out ids; handles are the ids' numbers, written in hex.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;
using HostException = Autodesk.AutoCAD.Runtime.Exception;
using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }

    public struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    /// <summary>Names an object of the working database by its handle's number.</summary>
    public struct ObjectId : IEquatable<ObjectId>
    {
        private readonly long _value;
        public ObjectId(IntPtr value) { _value = value.ToInt64(); }
        public static ObjectId Null => default;
        public bool IsNull => _value == 0;
        public bool IsErased => !IsNull && HostApplicationServices.WorkingDatabase.Find(this) == null;
        public Handle Handle => new Handle(_value);
        public bool Equals(ObjectId other) => _value == other._value;
        public override bool Equals(object obj) => obj is ObjectId id && Equals(id);
        public override int GetHashCode() => _value.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a._value == b._value;
        public static bool operator !=(ObjectId a, ObjectId b) => a._value != b._value;
        public override string ToString() => "(" + _value + ")";
    }

    public class ObjectIdCollection : IEnumerable<ObjectId>
    {
        private readonly List<ObjectId> _ids = new List<ObjectId>();
        internal ObjectIdCollection(IEnumerable<ObjectId> ids) { _ids.AddRange(ids); }
        public int Count => _ids.Count;
        public ObjectId this[int index] => _ids[index];
        public IEnumerator<ObjectId> GetEnumerator() => _ids.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
    }

    public class DBObject
    {
        private AcadObject _acadObject;
        public ObjectId Id { get; internal set; }
        public ObjectId ObjectId => Id;
        public Handle Handle => Id.Handle;
        internal ObjectId OwnerId { get; set; }
        internal Database Database { get; set; }
        public ObjectId ExtensionDictionary { get; private set; }
        internal bool Erased { get; set; }

        /// <summary>The COM view of this object (one per object).</summary>
        public object AcadObject => _acadObject ??= CreateAcadObject();
        internal virtual AcadObject CreateAcadObject() => new AcadObject(this);

        public void CreateExtensionDictionary()
        {
            if (!ExtensionDictionary.IsNull) return;
            ExtensionDictionary = Database.Add(new DBDictionary(), Id);
        }

        /// <summary>The name and the numbers the listing prints for this object.</summary>
        internal virtual string ListType => GetType().Name;
        internal virtual string ListName => "";
        internal virtual string ListData => "";
    }

    public class Entity : DBObject
    {
        private string _layer = "0";
        public string Layer
        {
            get => _layer;
            set
            {
                var db = Database ?? HostApplicationServices.WorkingDatabase;
                if (!db.Layers.Has(value)) throw new HostException(ErrorStatus.KeyNotFound, "layer " + value);
                _layer = value;
            }
        }

        /// <summary>The points the plug-in gave this entity; their box is its Bounds.</summary>
        internal virtual IEnumerable<Point3d> Points => Enumerable.Empty<Point3d>();
        public Extents3d? Bounds
        {
            get
            {
                var pts = Points.ToList();
                if (pts.Count == 0) return null;
                return new Extents3d(new Point3d(pts.Min(p => p.X), pts.Min(p => p.Y), pts.Min(p => p.Z)),
                                     new Point3d(pts.Max(p => p.X), pts.Max(p => p.Y), pts.Max(p => p.Z)));
            }
        }
    }

    public class HostApplicationServices
    {
        public static HostApplicationServices Current { get; } = new HostApplicationServices();
        public static Database WorkingDatabase { get; internal set; }
        public string MachineRegistryProductRootKey => @"Software\CadHost\R1";
    }

    public class Database
    {
        private readonly Dictionary<long, DBObject> _objects = new Dictionary<long, DBObject>();
        private readonly List<DBObject> _order = new List<DBObject>();
        private long _nextHandle = 1;

        public Database()
        {
            TransactionManager = new TransactionManager(this);
            var blocks = new BlockTable();
            BlockTableId = Add(blocks, ObjectId.Null);
            CurrentSpaceId = blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            blocks.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            LayerTableId = Add(new LayerTable(), ObjectId.Null);
            Layers.Add(new LayerTableRecord { Name = "0" });
            CadHost.NewDrawing.AddCivilContents(this);
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId CurrentSpaceId { get; }
        internal LayerTable Layers => (LayerTable)Find(LayerTableId);
        internal BlockTableRecord ModelSpace => (BlockTableRecord)Find(CurrentSpaceId);

        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            if (_objects.ContainsKey(objHandle.Value)) return new ObjectId(new IntPtr(objHandle.Value));
            throw new HostException(ErrorStatus.UnknownHandle, objHandle.ToString());
        }

        /// <summary>Makes the object database-resident: gives it the next handle and its owner.</summary>
        internal ObjectId Add(DBObject obj, ObjectId owner)
        {
            if (obj.Database != null) return obj.Id;
            obj.Id = new ObjectId(new IntPtr(_nextHandle++));
            obj.Database = this;
            obj.OwnerId = owner;
            _objects.Add(obj.Id.Handle.Value, obj);
            _order.Add(obj);
            return obj.Id;
        }

        internal DBObject Find(ObjectId id, bool includeErased = false) =>
            _objects.TryGetValue(id.Handle.Value, out var obj) && (includeErased || !obj.Erased) ? obj : null;

        internal IEnumerable<T> Objects<T>() where T : DBObject => _order.Where(o => !o.Erased).OfType<T>();
        internal int ObjectCount => _order.Count;

        /// <summary>Erases what was added since the given count (an aborted transaction).</summary>
        internal void EraseAddedSince(int count)
        {
            for (int i = count; i < _order.Count; i++) _order[i].Erased = true;
        }
    }

    public class TransactionManager
    {
        private readonly Database _db;
        internal TransactionManager(Database db) { _db = db; }
        public Transaction StartTransaction() => new Transaction(_db);
    }

    /// <summary>Opens objects; Abort (or Dispose without Commit) erases the objects added while it was open.</summary>
    public class Transaction : IDisposable
    {
        private readonly Database _db;
        private readonly int _start;
        private bool _done;
        internal Transaction(Database db) { _db = db; _start = db.ObjectCount; }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull) throw new HostException(ErrorStatus.NullObjectId);
            return _db.Find(id, openErased) ?? throw new HostException(ErrorStatus.WasErased, id.Handle.ToString());
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (obj.Database == null) throw new HostException(ErrorStatus.InvalidInput, "object is not in the database");
        }

        public void Commit() { _done = true; }
        public void Abort()
        {
            if (_done) return;
            _done = true;
            _db.EraseAddedSince(_start);
        }
        public void Dispose() => Abort();
    }
}
