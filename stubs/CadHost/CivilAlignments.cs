// Stand-in of the CAD host (not the real program): alignments, profiles and profile views. They keep the entities
// the plug-in adds (kind, points, radii, spiral lengths and type) without solving the geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using CadHost;

namespace Autodesk.Civil.DatabaseServices
{
    public enum SpiralParamType { Length }
    public enum CurveParamType { Radius }
    public enum CurveType { Compound }
    public enum VerticalCurveType { Sag, Crest }

    public class Alignment : Entity
    {
        private Alignment() { Entities = new AlignmentEntityCollection(); }
        public string Name { get; private set; }
        public double ReferencePointStation { get; set; }
        public AlignmentEntityCollection Entities { get; }
        internal ObjectId SiteId { get; private set; }
        internal string StyleName { get; private set; }
        internal string LabelSetName { get; private set; }

        /// <summary>Creates an alignment in the named site (siteless when empty); a name in use gets " (n)".</summary>
        public static ObjectId Create(CivilDocument document, string alignmentName, string siteName, string layerName, string styleName, string labelSetName)
        {
            var db = document.Database;
            var site = ObjectId.Null;
            if (!string.IsNullOrEmpty(siteName)) site = (Site.Named(db, siteName) ?? throw new ArgumentException("site not found: " + siteName)).Id;
            var alignment = new Alignment
            {
                Name = Names.Unique(alignmentName, db.Objects<Alignment>().Select(a => a.Name)),
                SiteId = site,
                StyleName = StyleBase.Named(db, StyleKind.AlignmentStyle, styleName).Name,
                LabelSetName = StyleBase.Named(db, StyleKind.AlignmentLabelStyleSet, labelSetName).Name,
            };
            alignment.Layer = layerName;
            return db.ModelSpace.AppendEntity(alignment);
        }

        internal override IEnumerable<Point3d> Points => Entities.All.SelectMany(e => e.Points);
        internal override string ListName => Name;
        internal override string ListData =>
            "site " + (SiteId.IsNull ? "-" : SiteId.Handle.ToString()) + " style " + StyleName + " labels " + LabelSetName +
            " station " + Fmt.N(ReferencePointStation) + string.Concat(Entities.All.Select(e => "; " + e));
        internal override AcadObject CreateAcadObject() => new BELRETEC.Interop.Land.BelretecAlignment(this);
    }

    public class AlignmentEntity
    {
        internal AlignmentEntity(int id, string kind, string data, params Point3d[] points) { EntityId = id; Kind = kind; Data = data; Points = points; }
        public int EntityId { get; }
        internal string Kind { get; }
        internal string Data { get; }
        internal Point3d[] Points { get; }
        public override string ToString() => string.Join(" ", new[] { EntityId.ToString(), Kind, Fmt.Ps(Points), Data }.Where(s => s != ""));
    }

    public class AlignmentLine : AlignmentEntity { internal AlignmentLine(int id, Point3d a, Point3d b) : base(id, "Line", "", a, b) { } }
    public class AlignmentArc : AlignmentEntity { internal AlignmentArc(int id, string kind, string data, params Point3d[] pts) : base(id, kind, data, pts) { } }
    public class AlignmentSpiral : AlignmentEntity { internal AlignmentSpiral(int id, string data, params Point3d[] pts) : base(id, "Spiral", data, pts) { } }
    public class AlignmentSCS : AlignmentEntity { internal AlignmentSCS(int id, string data) : base(id, "SCS", data) { } }

    /// <summary>The entities of an alignment; ids count from 1, and an entity attached to others names them by id
    /// (a fixed entity given previous id 0 starts the alignment).</summary>
    public class AlignmentEntityCollection
    {
        private readonly List<AlignmentEntity> _entities = new List<AlignmentEntity>();
        internal IEnumerable<AlignmentEntity> All => _entities;

        private T Add<T>(T entity) where T : AlignmentEntity { _entities.Add(entity); return entity; }
        private int NextId => _entities.Count + 1;
        private int Existing(int id) => _entities.Any(e => e.EntityId == id) ? id : throw new ArgumentException("no alignment entity " + id);
        private string After(int id) => id == 0 && _entities.Count == 0 ? "first" : "after " + Existing(id);
        private static string Turn(bool isClockwise) => isClockwise ? " clockwise" : " anticlockwise";

        public AlignmentLine AddFixedLine(Point3d startPoint, Point3d endPoint) => Add(new AlignmentLine(NextId, startPoint, endPoint));

        public AlignmentArc AddFixedCurve(Point3d startPoint, Point3d endPoint, double radius, bool isClockwise) =>
            Add(new AlignmentArc(NextId, "Arc", "radius " + Fmt.N(radius) + Turn(isClockwise), startPoint, endPoint));

        public AlignmentArc AddFixedCurve(int previousEntityId, Point3d startPoint, Point3d endPoint, double radius, bool isClockwise, bool isGreaterThan180) =>
            Add(new AlignmentArc(NextId, "Arc", After(previousEntityId) + " radius " + Fmt.N(radius) + Turn(isClockwise) + (isGreaterThan180 ? " major" : ""), startPoint, endPoint));

        public AlignmentSpiral AddFixedSpiral(int previousEntityId, Point3d startPoint, Point3d spiralPI, double radiusIn, double radiusOut, double length, bool isClockwise, SpiralType spiralDefinition) =>
            Add(new AlignmentSpiral(NextId, After(previousEntityId) + " radii " + Fmt.N(radiusIn) + " " + Fmt.N(radiusOut) +
                " length " + Fmt.N(length) + Turn(isClockwise) + " " + spiralDefinition, startPoint, spiralPI));

        public AlignmentSCS AddFreeSCS(int previousEntityId, int nextEntityId, double spiral1Param, double spiral2Param, SpiralParamType spiralParamType, double radius, bool isGreaterThan180, SpiralType spiralDefinition) =>
            Add(new AlignmentSCS(NextId, "between " + Existing(previousEntityId) + " " + Existing(nextEntityId) + " spirals " + Fmt.N(spiral1Param) + " " + Fmt.N(spiral2Param) +
                " (" + spiralParamType + ") radius " + Fmt.N(radius) + (isGreaterThan180 ? " major " : " ") + spiralDefinition));

        public AlignmentArc AddFreeCurve(int previousEntityId, int nextEntityId, double parameter, CurveParamType parameterType, bool isGreaterThan180, CurveType curveType) =>
            Add(new AlignmentArc(NextId, "FreeCurve", "between " + Existing(previousEntityId) + " " + Existing(nextEntityId) + " " + parameterType + " " + Fmt.N(parameter) +
                (isGreaterThan180 ? " major " : " ") + curveType));
    }

    public class Profile : Entity
    {
        private Profile() { }
        public string Name { get; private set; }
        internal ObjectId AlignmentId { get; private set; }
        internal string StyleName { get; private set; }
        internal string LabelSetName { get; private set; }
        public ProfileEntityCollection Entities { get; } = new ProfileEntityCollection();

        /// <summary>Creates a layout profile of the named alignment; a name in use gets " (n)".</summary>
        public static ObjectId CreateByLayout(string profileName, CivilDocument document, string alignmentName, string layerName, string styleName, string labelSetName)
        {
            var db = document.Database;
            var alignment = db.Objects<Alignment>().FirstOrDefault(a => string.Equals(a.Name, alignmentName, StringComparison.OrdinalIgnoreCase))
                            ?? throw new ArgumentException("alignment not found: " + alignmentName);
            var profile = new Profile
            {
                Name = Names.Unique(profileName, db.Objects<Profile>().Select(p => p.Name)),
                AlignmentId = alignment.Id,
                StyleName = StyleBase.Named(db, StyleKind.ProfileStyle, styleName).Name,
                LabelSetName = StyleBase.Named(db, StyleKind.ProfileLabelStyleSet, labelSetName).Name,
            };
            profile.Layer = layerName;
            return db.ModelSpace.AppendEntity(profile);
        }

        internal override string ListName => Name;
        internal override string ListData => "alignment " + AlignmentId.Handle + " style " + StyleName + " labels " + LabelSetName + string.Concat(Entities.All.Select(e => "; " + e));
        internal override AcadObject CreateAcadObject() => new BELRETEC.Interop.Land.BelretecProfile(this);
    }

    public class ProfileEntity
    {
        internal ProfileEntity(uint id, string kind, string data, params Point2d[] points) { EntityId = id; Kind = kind; Data = data; Points = points; }
        public uint EntityId { get; }
        internal string Kind { get; }
        internal string Data { get; }
        internal Point2d[] Points { get; }
        public override string ToString() => string.Join(" ", new[] { EntityId.ToString(), Kind, string.Join(" ", Points.Select(p => p.ToString())), Data }.Where(s => s != ""));
    }

    public class ProfileTangent : ProfileEntity { internal ProfileTangent(uint id, Point2d a, Point2d b) : base(id, "Tangent", "", a, b) { } }
    public class ProfileParabolaSymmetric : ProfileEntity { internal ProfileParabolaSymmetric(uint id, string data, params Point2d[] pts) : base(id, "Parabola", data, pts) { } }

    /// <summary>The entities of a profile (points are station, elevation); ids count from 1.</summary>
    public class ProfileEntityCollection
    {
        private readonly List<ProfileEntity> _entities = new List<ProfileEntity>();
        internal IEnumerable<ProfileEntity> All => _entities;

        private T Add<T>(T entity) where T : ProfileEntity { _entities.Add(entity); return entity; }
        private uint NextId => (uint)_entities.Count + 1;
        private uint Existing(uint id) => _entities.Any(e => e.EntityId == id) ? id : throw new ArgumentException("no profile entity " + id);

        public ProfileTangent AddFixedTangent(Point2d startPoint, Point2d endPoint) => Add(new ProfileTangent(NextId, startPoint, endPoint));

        public ProfileParabolaSymmetric AddFixedSymmetricParabolaByTwoPointsAndRadius(Point2d startPoint, Point2d endPoint, VerticalCurveType curveType, double radius) =>
            Add(new ProfileParabolaSymmetric(NextId, curveType + " radius " + Fmt.N(radius), startPoint, endPoint));

        public ProfileParabolaSymmetric AddFixedSymmetricParabolaByTwoPointsAndStartGrade(Point2d startPoint, Point2d endPoint, double startGrade) =>
            Add(new ProfileParabolaSymmetric(NextId, "start grade " + Fmt.N(startGrade), startPoint, endPoint));

        public ProfileParabolaSymmetric AddFreeSymmetricParabolaByRadius(uint previousEntityId, uint nextEntityId, VerticalCurveType curveType, double radius) =>
            Add(new ProfileParabolaSymmetric(NextId, "between " + Existing(previousEntityId) + " " + Existing(nextEntityId) + " " + curveType + " radius " + Fmt.N(radius)));

        public ProfileParabolaSymmetric AddFreeSymmetricParabolaByLength(uint previousEntityId, uint nextEntityId, VerticalCurveType curveType, double length, bool preferFlat) =>
            Add(new ProfileParabolaSymmetric(NextId, "between " + Existing(previousEntityId) + " " + Existing(nextEntityId) + " " + curveType + " length " + Fmt.N(length) + (preferFlat ? " flat" : "")));
    }

    /// <summary>A profile view: where it stands; its box is as wide and high as its alignment's profiles.</summary>
    public class ProfileView : Entity
    {
        private ProfileView() { }
        internal string Name { get; private set; }
        internal Point3d Location { get; set; }
        internal ObjectId AlignmentId { get; private set; }
        internal string StyleName { get; private set; }
        internal string BandSetName { get; private set; }

        /// <summary>
        /// Only the names of the style and band set are stored, and no bands are made from the band
        /// set, unlike Civil 3D, which builds the view's bands.
        /// </summary>
        public static ObjectId Create(ObjectId alignmentId, Point3d insertPosition, string name, ObjectId bandSetId, ObjectId styleId)
        {
            var db = HostApplicationServices.WorkingDatabase;
            if (!(db.Find(alignmentId) is Alignment)) throw new ArgumentException("not an alignment: " + alignmentId);
            var view = new ProfileView
            {
                Name = Names.Unique(name, db.Objects<ProfileView>().Select(v => v.Name)),
                Location = insertPosition,
                AlignmentId = alignmentId,
                StyleName = (db.Find(styleId) as StyleBase ?? throw new ArgumentException("no profile view style " + styleId)).Name,
                BandSetName = (db.Find(bandSetId) as StyleBase ?? throw new ArgumentException("no band set " + bandSetId)).Name,
            };
            return db.ModelSpace.AppendEntity(view);
        }

        internal override IEnumerable<Point3d> Points
        {
            get
            {
                var pts = Database.Objects<Profile>().Where(p => p.AlignmentId == AlignmentId).SelectMany(p => p.Entities.All).SelectMany(e => e.Points).ToList();
                if (pts.Count == 0) return new[] { Location };
                double width = pts.Max(p => p.X) - pts.Min(p => p.X), height = pts.Max(p => p.Y) - pts.Min(p => p.Y);
                return new[] { Location, new Point3d(Location.X + width, Location.Y + height, Location.Z) };
            }
        }
        internal override string ListName => Name;
        internal override string ListData => "at " + Fmt.P(Location) + " alignment " + AlignmentId.Handle + " style " + StyleName + " bands " + BandSetName;
        internal override AcadObject CreateAcadObject() => new BELRETEC.Interop.Land.BelretecProfileView(this);
    }
}
