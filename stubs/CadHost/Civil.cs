// Stand-in of the CAD host (not the real program): the civil add-on's document, its style collections, sites,
// COGO points and TIN surfaces. Surfaces are not computed: a surface keeps what defines it (breaklines, point files).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil.DatabaseServices.Styles;
using CadHost;

namespace Autodesk.Civil
{
    public enum SpiralType { Clothoid, SineHalfWave, JapaneseCubic, Bloss, CubicParabola, Sinusoidal, BiQuadratic }
}

namespace Autodesk.Civil.ApplicationServices
{
    public static class CivilApplication
    {
        public static CivilDocument ActiveDocument => CivilDocument.Of(HostApplicationServices.WorkingDatabase);
    }

    public class CivilDocument
    {
        private static readonly Dictionary<Database, CivilDocument> Documents = new Dictionary<Database, CivilDocument>();
        private CivilDocument(Database db) { Database = db; Styles = new StylesRoot(db); }
        internal static CivilDocument Of(Database db) =>
            Documents.TryGetValue(db, out var doc) ? doc : Documents[db] = new CivilDocument(db);
        internal Database Database { get; }
        public StylesRoot Styles { get; }
    }

    public class StylesRoot
    {
        private readonly Database _db;
        internal StylesRoot(Database db) { _db = db; }
        public StyleCollectionBase PartsListSet => new StyleCollectionBase(_db, StyleKind.PartsList);
        public StyleCollectionBase PipeStyles => new StyleCollectionBase(_db, StyleKind.PipeStyle);
        public StyleCollectionBase StructureStyles => new StyleCollectionBase(_db, StyleKind.StructureStyle);
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    /// <summary>The style collections of a drawing (the civil .NET ones and those read through COM).</summary>
    internal enum StyleKind
    {
        PartsList, PipeStyle, StructureStyle, SurfaceStyle, PointStyle, PointLabelStyle, AlignmentStyle,
        AlignmentLabelStyleSet, ProfileStyle, ProfileLabelStyleSet, ProfileViewStyle, ProfileViewBandStyleSet,
        PipeLabelStyle, StructureLabelStyle
    }

    public class StyleBase : DBObject
    {
        internal StyleBase(StyleKind kind, string name) { Kind = kind; Name = name; }
        internal StyleKind Kind { get; }
        public string Name { get; set; }
        internal override string ListType => Kind.ToString();
        internal override string ListName => Name;
        internal override AcadObject CreateAcadObject() => Kind == StyleKind.SurfaceStyle
            ? new BELRETEC.Interop.Land.BelretecSurfaceStyle(this)
            : new BELRETEC.Interop.Land.BelretecStyle(this);

        /// <summary>Adds a style of this kind; its name is made unique.</summary>
        internal static T Add<T>(Database db, T style) where T : StyleBase
        {
            style.Name = Names.Unique(style.Name, Of(db, style.Kind).Select(s => s.Name));
            db.Add(style, ObjectId.Null);
            return style;
        }
        internal static IEnumerable<StyleBase> Of(Database db, StyleKind kind) => db.Objects<StyleBase>().Where(s => s.Kind == kind);
        internal static StyleBase Named(Database db, StyleKind kind, string name) =>
            Of(db, kind).FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException(kind + " not found: " + name);
    }

    public class StyleCollectionBase
    {
        private readonly List<ObjectId> _ids;
        internal StyleCollectionBase(Database db, StyleKind kind) { _ids = StyleBase.Of(db, kind).Select(s => s.Id).ToList(); }
        public int Count => _ids.Count;
        public ObjectId this[int index] => _ids[index];
    }

    public class PipeStyle : StyleBase { internal PipeStyle(string name) : base(StyleKind.PipeStyle, name) { } }
    public class StructureStyle : StyleBase { internal StructureStyle(string name) : base(StyleKind.StructureStyle, name) { } }

    public class PartsList : StyleBase
    {
        internal PartsList(string name) : base(StyleKind.PartsList, name) { }
        public ObjectIdCollection GetPartFamilyIdsByDomain(DomainType domain) =>
            new ObjectIdCollection(Database.Objects<PartFamily>().Where(f => f.OwnerId == Id && f.Domain == domain).Select(f => f.Id));
    }

    public class PartFamily : DBObject
    {
        internal PartFamily(string name, DomainType domain) { Name = name; Domain = domain; }
        public string Name { get; }
        internal DomainType Domain { get; }
        private List<ObjectId> Sizes => Database.Objects<PartSize>().Where(s => s.OwnerId == Id).Select(s => s.Id).ToList();
        public int PartSizeCount => Sizes.Count;
        public ObjectId this[int index] => Sizes[index];
        internal override string ListName => Name;
        internal override string ListData => Domain + " family of parts list " + OwnerId.Handle;
    }

    /// <summary>One size of a part family; a pipe made with it gets its inner diameter.</summary>
    public class PartSize : DBObject
    {
        internal PartSize(string name, double innerDiameterOrWidth) { Name = name; InnerDiameterOrWidth = innerDiameterOrWidth; }
        public string Name { get; }
        public double InnerDiameterOrWidth { get; }
        internal override string ListName => Name;
        internal override string ListData => "size of family " + OwnerId.Handle + " diameter " + Fmt.N(InnerDiameterOrWidth);
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public enum DomainType { Pipe = 1, Structure = 2 }

    /// <summary>A site: alignments made with its name belong to it.</summary>
    internal class Site : DBObject
    {
        internal Site(string name) { Name = name; }
        internal string Name { get; }
        internal override string ListName => Name;
        internal override AcadObject CreateAcadObject() => new BELRETEC.Interop.Land.BelretecSite(this);
        internal static Site Named(Database db, string name) =>
            db.Objects<Site>().FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    internal class CogoPoint : Entity
    {
        internal int PointNumber { get; set; }
        internal Point3d Location { get; set; }
        internal string RawDescription { get; set; } = "";
        internal string DescriptionFormat { get; set; } = "";
        internal string StyleName { get; set; } = "";
        internal string LabelStyleName { get; set; } = "";
        internal override IEnumerable<Point3d> Points => new[] { Location };
        internal override string ListName => PointNumber.ToString();
        internal override string ListData => "at " + Fmt.P(Location) + " description \"" + RawDescription + "\" format \"" + DescriptionFormat +
                                             "\" style " + StyleName + " label style " + LabelStyleName;
        internal override AcadObject CreateAcadObject() => new BELRETEC.Interop.Land.BelretecPoint(this);
    }

    /// <summary>A TIN surface: what defines it, not its triangles.</summary>
    internal class TinSurface : Entity
    {
        internal string Name { get; set; }
        internal string Description { get; set; }
        internal string StyleName { get; set; }
        internal string BaseLayer { get; set; }
        internal bool UseAddPoint { get; set; }
        internal int RebuildCount { get; set; }
        internal List<(string Description, List<ObjectId> Entities, double MidOrdinate)> Breaklines { get; } = new List<(string, List<ObjectId>, double)>();
        internal List<(string File, string Format)> PointFiles { get; } = new List<(string, string)>();
        internal override string ListName => Name;
        internal override string ListData =>
            "description \"" + Description + "\" style " + StyleName + " base layer " + BaseLayer + " rebuilt " + RebuildCount +
            string.Concat(Breaklines.Select(b => "; breakline \"" + b.Description + "\" " + string.Join(" ", b.Entities.Select(e => e.Handle)))) +
            string.Concat(PointFiles.Select(f => "; point file " + f.File + " (" + f.Format + ")"));
        internal override AcadObject CreateAcadObject() => new BELRETEC.Interop.Land.BelretecTinSurface(this);
    }
}
