// Stand-in of the CAD host (not the real program): pipe networks with their structures and pipes. A part keeps the
// family and size it was made from and the values the plug-in sets; nothing is designed or checked by rules.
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
    public enum ConnectorPositionType { Start, End }

    public class Network : Entity
    {
        private Network() { }
        public string Name { get; private set; }
        public ObjectId PartsListId { get; set; }
        public ObjectId ReferenceAlignmentId { get; set; }
        public ObjectId ReferenceSurfaceId { get; set; }
        public string PipePlanLabelStyleName { get; set; }
        public string StructurePlanLabelStyleName { get; set; }

        /// <summary>Creates a network; a name in use gets " (n)", and the name used is handed back.</summary>
        public static ObjectId Create(CivilDocument document, ref string networkName)
        {
            var db = document.Database;
            var network = new Network { Name = Names.Unique(networkName, db.Objects<Network>().Select(n => n.Name)) };
            networkName = network.Name;
            return db.ModelSpace.AppendEntity(network);
        }

        private IEnumerable<T> Parts<T>() where T : Part => Database.Objects<T>().Where(p => p.NetworkId == Id);
        public ObjectIdCollection GetStructureIds() => new ObjectIdCollection(Parts<Structure>().Select(s => s.Id));
        public ObjectIdCollection GetPipeIds() => new ObjectIdCollection(Parts<Pipe>().Select(p => p.Id));

        /// <summary>
        /// The applyRules argument is ignored, so no parts-list rules adjust the new structure,
        /// unlike Civil 3D, which applies the rules when it is true.
        /// </summary>
        public void AddStructure(ObjectId partFamilyId, ObjectId partSizeId, Point3d location, double rotation, ref ObjectId newStructureId, bool applyRules)
        {
            var structure = new Structure { Position = location, Rotation = rotation };
            newStructureId = AddPart(structure, DomainType.Structure, partFamilyId, partSizeId, "Structure");
        }

        /// <summary>
        /// The applyRules argument is ignored, unlike Civil 3D, which applies the parts-list rules
        /// when it is true. The only value taken from the size is its inner diameter or width.
        /// </summary>
        public void AddLinePipe(ObjectId partFamilyId, ObjectId partSizeId, LineSegment3d line, ref ObjectId newPipeId, bool applyRules)
        {
            var pipe = new Pipe { StartPoint = line.StartPoint, EndPoint = line.EndPoint };
            newPipeId = AddPart(pipe, DomainType.Pipe, partFamilyId, partSizeId, "Pipe");
            pipe.InnerDiameterOrWidth = ((PartSize)Database.Find(partSizeId)).InnerDiameterOrWidth;
        }

        /// <summary>A part's family must be of its domain in this network's parts list, and the size of that family.</summary>
        private ObjectId AddPart(Part part, DomainType domain, ObjectId familyId, ObjectId sizeId, string baseName)
        {
            var family = Database.Find(familyId) as PartFamily;
            if (family == null || family.Domain != domain || family.OwnerId != PartsListId) throw new ArgumentException("part family not in the parts list: " + familyId);
            if (!(Database.Find(sizeId) is PartSize size) || size.OwnerId != familyId) throw new ArgumentException("part size not in the family: " + sizeId);
            part.NetworkId = Id;
            part.PartFamilyId = familyId;
            part.PartSizeId = sizeId;
            part.Name = Names.Next(baseName + " - ", Parts<Part>().Select(p => p.Name));
            part.Layer = Layer;
            return Database.ModelSpace.AppendEntity(part);
        }

        internal override string ListName => Name;
        internal override string ListData => "parts list " + PartsListId.Handle + " pipe labels " + PipePlanLabelStyleName + " structure labels " + StructurePlanLabelStyleName +
                                             " structures " + GetStructureIds().Count + " pipes " + GetPipeIds().Count;
        internal override AcadObject CreateAcadObject() => new BELRETEC.Interop.Pipe.BelretecPipeNetwork(this);
    }

    public abstract class Part : Entity
    {
        public string Name { get; set; }
        public string Description { get; set; } = "";
        internal ObjectId NetworkId { get; set; }
        internal ObjectId PartFamilyId { get; set; }
        internal ObjectId PartSizeId { get; set; }
        public ObjectId StyleId { get; set; }
        internal override string ListName => Name;
        protected string PartData => "network " + NetworkId.Handle + " size " + ((PartSize)Database.Find(PartSizeId))?.Name + " style " +
                                     (StyleId.IsNull ? "-" : ((StyleBase)Database.Find(StyleId))?.Name) + " description \"" + Description + "\"";
    }

    public class Structure : Part
    {
        public Point3d Position { get; set; }
        internal double Rotation { get; set; }
        public double RimElevation { get; set; }
        public double RimToSumpHeight { get; set; }
        public double SumpDepth { get; set; }
        public double SumpElevation { get; set; }
        internal override IEnumerable<Point3d> Points => new[] { Position };
        internal override string ListData => "at " + Fmt.P(Position) + " " + PartData + " rim " + Fmt.N(RimElevation) + " rim to sump " + Fmt.N(RimToSumpHeight) +
                                             " sump depth " + Fmt.N(SumpDepth) + " sump " + Fmt.N(SumpElevation);
    }

    public class Pipe : Part
    {
        internal Point3d StartPoint { get; set; }
        internal Point3d EndPoint { get; set; }
        public ObjectId StartStructureId { get; private set; }
        public ObjectId EndStructureId { get; private set; }
        public double InnerDiameterOrWidth { get; set; }
        public double InvertUp { get; set; }
        public double InvertDown { get; set; }
        public double HydraulicGradeLineUp { get; set; }
        public double HydraulicGradeLineDown { get; set; }
        public double EnergyGradeLineUp { get; set; }
        public double EnergyGradeLineDown { get; set; }

        /// <summary>
        /// The applyRules argument is ignored, unlike Civil 3D, which applies rules on connecting
        /// when it is true.
        /// </summary>
        public void ConnectToStructure(ConnectorPositionType position, ObjectId structureId, bool applyRules)
        {
            if (!(Database.Find(structureId) is Structure s) || s.NetworkId != NetworkId) throw new ArgumentException("not a structure of this network: " + structureId);
            if (position == ConnectorPositionType.Start) StartStructureId = structureId; else EndStructureId = structureId;
        }

        internal override IEnumerable<Point3d> Points => new[] { StartPoint, EndPoint };
        internal override string ListData => "from " + (StartStructureId.IsNull ? "-" : StartStructureId.Handle.ToString()) + " " + Fmt.P(StartPoint) +
                                             " to " + (EndStructureId.IsNull ? "-" : EndStructureId.Handle.ToString()) + " " + Fmt.P(EndPoint) + " " + PartData +
                                             " diameter " + Fmt.N(InnerDiameterOrWidth) + " inverts " + Fmt.N(InvertUp) + " " + Fmt.N(InvertDown) +
                                             " HGL " + Fmt.N(HydraulicGradeLineUp) + " " + Fmt.N(HydraulicGradeLineDown) +
                                             " EGL " + Fmt.N(EnergyGradeLineUp) + " " + Fmt.N(EnergyGradeLineDown);
    }
}
