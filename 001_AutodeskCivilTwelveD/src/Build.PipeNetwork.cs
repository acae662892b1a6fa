/*
 * Turns one 12d drainage string into Civil 3D pipe network parts. BuildPipeNetwork checks the
 * string with CheckDrainage and the import options, then gets or creates the model's network in a
 * first transaction that commits on its own. A second transaction reuses or adds a structure for
 * each pit, matched by XY, and adds a pipe between each pair of consecutive pits, connected to
 * those structures. Attribute mappings from the dialog grids are applied through
 * FindDrainageAttribute and SetPipeProperty or SetStructureProperty, which read values via
 * AttributeText and AttributeNumber. Extended data is attached only after that commit, and most
 * failures store a localized reason on the string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.CVE.Data.TwelveD;

namespace Autodesk.Civil.TwelveD;

public partial class ImportForm
{
    /// <summary>
    /// Builds a 12d drainage string into the model's pipe network: a structure per pit (shared with the structures
    /// other strings of the model already put at the same XY) and a pipe from each pit to the next.
    /// </summary>
    private bool BuildPipeNetwork(StringModel mdl, StringDrainage elm)
    {
        // CheckDrainage returns a resource key rather than text, so the key is localized here
        // before it is stored.
        string reason = CheckDrainage(elm);
        if (reason != null)
        {
            elm.CannotBuildReason = Localizer.GetString(reason);
            return false;
        }

        ImportOptions options = Gio.OptionsImport;
        // All five part ids must be set, since one null id stops the build before any transaction
        // starts.
        if (options.PartsListId.IsNull || options.PartFamilyPipesId.IsNull || options.PartSizePipesId.IsNull ||
            options.PartFamilyStructuresId.IsNull || options.PartSizeStructuresId.IsNull)
        {
            elm.CannotBuildReason = Localizer.GetString("ErrFailedToCreatePartsList");
            return false;
        }

        // Each row pairs an attribute name with an int property code. When the checkbox is
        // cleared, the empty list makes the attribute loops further down do nothing.
        var pipeAttributes = _cbUsePipeAttribs.Checked ? GetDisplayGridViewRows(_dgPipeAttribs) : new List<KeyValuePair<string, int>>();
        var structureAttributes = _cbUseStructureAttribs.Checked ? GetDisplayGridViewRows(_dgStructureAttribs) : new List<KeyValuePair<string, int>>();

        Database db = Application.DocumentManager.MdiActiveDocument.Database;
        string layer = GetOrCreateLayer(mdl, elm, options);
        string networkName = SanitizeC3DObjectName(mdl.Name);
        ObjectId networkId;

        // The network is committed on its own, so that the handle stored on the model stays valid when this string fails.
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            try
            {
                networkId = GetOrCreatePipeNetworkForThisModel(tr, mdl, ref networkName, layer).ObjectId;
                tr.Commit();
            }
            catch
            {
                // Any exception while getting or creating the network is reported with the parts
                // list message.
                tr.Abort();
                elm.CannotBuildReason = Localizer.GetString("ErrFailedToCreatePartsList");
                return false;
            }
        }

        // Only parts created by this call are collected here, not structures reused from the
        // network, so extended data is added once per new part.
        var newParts = new List<ObjectId>();
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            try
            {
                var network = (Network)tr.GetObject(networkId, OpenMode.ForWrite);

                // Existing names are upper-cased, and every name added later is upper-cased too,
                // so the list stays in one case.
                var structureNames = GetExistingStructureNamesFromPipeNetwork(tr, network).ConvertAll(n => n.ToUpperInvariant());
                var structureLocations = new Dictionary<Point2d, ObjectId>();
                foreach (ObjectId id in network.GetStructureIds())
                {
                    var existing = (Structure)tr.GetObject(id, OpenMode.ForRead);
                    // If two existing structures share an XY, the one read last is kept for that
                    // key.
                    structureLocations[new Point2d(existing.Position.X, existing.Position.Y)] = id;
                }

                // Indexed by pit, so pipe i later joins structureIds[i] to structureIds[i + 1].
                var structureIds = new ObjectId[elm.Pits.Count];
                for (int i = 0; i < elm.Pits.Count; i++)
                {
                    StringDrainage.PitRecord pit = elm.Pits[i];
                    ObjectId structureId = FindStructureByXY(structureLocations, ref pit);
                    // A null id means no structure is known at this pit's XY, so a new one is
                    // added at the pit's 3D coordinate.
                    if (structureId.IsNull)
                    {
                        network.AddStructure(options.PartFamilyStructuresId, options.PartSizeStructuresId,
                            new Point3d(pit.Coordinate.X, pit.Coordinate.Y, pit.Coordinate.Z), 0.0, ref structureId, false);
                        var structure = (Structure)tr.GetObject(structureId, OpenMode.ForWrite);
                        structure.Layer = layer;
                        if (!options.StructureStyleId.IsNull)
                            structure.StyleId = options.StructureStyleId;
                        // A blank pit name keeps the name given on creation, and that name is
                        // still recorded in the list below.
                        if (!string.IsNullOrWhiteSpace(pit.Name))
                            structure.Name = MakeNameUnique(structureNames, SanitizeC3DObjectName(pit.Name));
                        structureNames.Add(structure.Name.ToUpperInvariant());

                        foreach (var map in structureAttributes)
                        {
                            NamedAttribute att = FindDrainageAttribute(pit.AttributeContainer, map.Key);
                            if (att != null)
                                SetStructureProperty(structure, (StructureImportProperties)map.Value, att);
                        }

                        // Registering the new structure lets a later pit of this same string at
                        // the same XY reuse it. For example, a string whose last pit returns to
                        // the first pit's XY closes onto one structure.
                        structureLocations[new Point2d(pit.Coordinate.X, pit.Coordinate.Y)] = structureId;
                        newParts.Add(structureId);
                    }
                    structureIds[i] = structureId;
                }

                var pipeNames = network.GetPipeIds().Select(id => ((Pipe)tr.GetObject(id, OpenMode.ForRead)).Name.ToUpperInvariant()).ToList();
                for (int i = 0; i < elm.Pipes.Count; i++)
                {
                    StringDrainage.PipeRecord twdPipe = elm.Pipes[i];
                    // CheckDrainage guaranteed Pipes.Count == Pits.Count - 1, so i + 1 is always a
                    // valid pit index. Pipe i runs from pit i to pit i + 1.
                    var start = elm.Pits[i].Coordinate;
                    var end = elm.Pits[i + 1].Coordinate;

                    // With sizes of 0.3, 0.45 and 0.6 and a 12d diameter of 0.5, the differences
                    // are 0.2, 0.05 and 0.1, so 0.45 is used.
                    ObjectId sizeId = _cbAllowNearestSize.Checked
                        ? GetNearestPartSize(tr, options.PartFamilyPipesId, twdPipe.Diameter, options.PartSizePipesId)
                        : options.PartSizePipesId;

                    ObjectId pipeId = ObjectId.Null;
                    // The pipe's end heights come from the 12d upstream and downstream levels, not
                    // from the pit coordinates' Z.
                    network.AddLinePipe(options.PartFamilyPipesId, sizeId,
                        new LineSegment3d(new Point3d(start.X, start.Y, twdPipe.UsLevel), new Point3d(end.X, end.Y, twdPipe.DsLevel)),
                        ref pipeId, false);
                    var pipe = (Pipe)tr.GetObject(pipeId, OpenMode.ForWrite);
                    pipe.Layer = layer;
                    if (!options.PipeStyleId.IsNull)
                        pipe.StyleId = options.PipeStyleId;
                    if (!string.IsNullOrWhiteSpace(twdPipe.Name))
                        pipe.Name = MakeNameUnique(pipeNames, SanitizeC3DObjectName(twdPipe.Name));
                    pipeNames.Add(pipe.Name.ToUpperInvariant());

                    // Both ends are connected to the structures recorded for pits i and i + 1.
                    // Inverts are assigned after the connections, and mapped InvertUp or
                    // InvertDown attributes in the loop below can still overwrite them.
                    pipe.ConnectToStructure(ConnectorPositionType.Start, structureIds[i], false);
                    pipe.ConnectToStructure(ConnectorPositionType.End, structureIds[i + 1], false);
                    pipe.InvertUp = twdPipe.UsLevel;
                    pipe.InvertDown = twdPipe.DsLevel;

                    foreach (var map in pipeAttributes)
                    {
                        NamedAttribute att = FindDrainageAttribute(twdPipe.AttributeContainer, map.Key);
                        if (att != null)
                            SetPipeProperty(pipe, (PipeImportProperties)map.Value, att);
                    }
                    newParts.Add(pipeId);
                }

                // All structures and pipes of this string are committed together.
                tr.Commit();
            }
            catch
            {
                // Aborting rolls back every part of this string, but the network from the first
                // transaction stays. No reason is stored on this path.
                tr.Abort();
                return false;
            }
        }

        // Parts are processed one at a time, and the first failure stops the loop. Parts already
        // committed stay in the drawing.
        if (options.AddXRecordData)
        {
            foreach (ObjectId id in newParts)
            {
                if (AssignExtendedData(id, mdl, elm, options) == false)
                {
                    elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>The name of the message for what the drainage string lacks, or null when it can be built.</summary>
    private static string CheckDrainage(StringDrainage elm)
    {
        // Each pit needs its matching data entry.
        if (elm.Pits.Count != elm.Data.Count)
            return "ElmErrStringMismatchPitAndData";
        // At least two pits are needed, and there must be one pipe fewer than pits. For example, 4
        // pits need exactly 3 pipes.
        if (elm.Pits.Count < 2 || elm.Pipes.Count != elm.Pits.Count - 1)
            return "ElmErrStringMismatchPipeAndData";
        // Checks run in order and report only the first missing field found.
        foreach (var pit in elm.Pits)
        {
            if (!pit.ReadTypeName)
                return "ElmErrDrainagePitHasMissingType";
            if (!pit.ReadDiameter)
                return "ElmErrDrainagePitHasMissingDiameter";
        }
        foreach (var pipe in elm.Pipes)
        {
            if (!pipe.ReadTypeName)
                return "ElmErrDrainagePipetHasMissingType";
            if (!pipe.ReadDiameter)
                return "ElmErrDrainagePipeHasMissingDiameter";
            if (!pipe.ReadUsLevel)
                return "ElmErrDrainagePipeHasMissingUsLevel";
            if (!pipe.ReadDsLevel)
                return "ElmErrDrainagePipeHasMissingDsLevel";
        }
        return null;
    }

    /// <summary>The size of the family whose inner diameter is nearest the given one (the chosen size when the family has none).</summary>
    private static ObjectId GetNearestPartSize(Transaction tr, ObjectId partFamilyId, double diameter, ObjectId chosenSizeId)
    {
        var family = (PartFamily)tr.GetObject(partFamilyId, OpenMode.ForRead);
        // Starting from double.MaxValue means the first size that opens as a PartSize always
        // replaces the chosen size. The chosen size is returned only when none opens.
        ObjectId nearest = chosenSizeId;
        double nearestDifference = double.MaxValue;
        for (int i = 0; i < family.PartSizeCount; i++)
        {
            if (!(tr.GetObject(family[i], OpenMode.ForRead) is PartSize size))
                continue;
            double difference = Math.Abs(size.InnerDiameterOrWidth - diameter);
            // The strict comparison keeps the earlier size when two sizes are equally near.
            if (difference < nearestDifference)
            {
                nearestDifference = difference;
                nearest = size.ObjectId;
            }
        }
        return nearest;
    }

    private static NamedAttribute FindDrainageAttribute(NamedAttributeContainer container, string name)
    {
        if (container == null || string.IsNullOrWhiteSpace(name))
            return null;
        // The first attribute whose name matches the trimmed name, ignoring case, is returned.
        return container.Attributes.FirstOrDefault(a => string.Equals(a.Name, name.Trim(), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Attribute kinds not listed here give null.
    /// </summary>
    private static string AttributeText(NamedAttribute att) => att switch
    {
        NamedAttributeText t => t.Value,
        NamedAttributeReal r => r.Value.ToString(CultureInfo.InvariantCulture),
        NamedAttributeInteger n => n.Value.ToString(CultureInfo.InvariantCulture),
        NamedAttributeUid u => u.Value,
        _ => null
    };

    private static bool AttributeNumber(NamedAttribute att, out double value)
    {
        switch (att)
        {
            case NamedAttributeReal r: value = r.Value; return true;
            case NamedAttributeInteger n: value = n.Value; return true;
            // Other kinds are parsed from their text with the invariant culture. A null text makes
            // TryParse fail, so the method returns false.
            default: return double.TryParse(AttributeText(att), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }

    private static void SetPipeProperty(Pipe pipe, PipeImportProperties property, NamedAttribute att)
    {
        // Description takes the text of any attribute kind, with null turned into an empty string.
        if (property == PipeImportProperties.Description)
        {
            pipe.Description = AttributeText(att) ?? "";
            return;
        }
        // A value that is not numeric leaves the pipe unchanged.
        if (!AttributeNumber(att, out double value))
            return;
        switch (property)
        {
            case PipeImportProperties.EnergyGradeLineDown: pipe.EnergyGradeLineDown = value; break;
            case PipeImportProperties.EnergyGradeLineUp: pipe.EnergyGradeLineUp = value; break;
            case PipeImportProperties.HydraulicGradeLineDown: pipe.HydraulicGradeLineDown = value; break;
            case PipeImportProperties.HydraulicGradeLineUp: pipe.HydraulicGradeLineUp = value; break;
            case PipeImportProperties.InnerDiameterOrWidth: pipe.InnerDiameterOrWidth = value; break;
            case PipeImportProperties.InvertDown: pipe.InvertDown = value; break;
            case PipeImportProperties.InvertUp: pipe.InvertUp = value; break;
        }
    }

    private static void SetStructureProperty(Structure structure, StructureImportProperties property, NamedAttribute att)
    {
        // Description takes the text of any attribute kind, and other properties need a numeric
        // value. Property codes not listed below are ignored.
        if (property == StructureImportProperties.Description)
        {
            structure.Description = AttributeText(att) ?? "";
            return;
        }
        if (!AttributeNumber(att, out double value))
            return;
        switch (property)
        {
            case StructureImportProperties.RimElevation: structure.RimElevation = value; break;
            case StructureImportProperties.RimToSumpHeight: structure.RimToSumpHeight = value; break;
            case StructureImportProperties.SumpDepth: structure.SumpDepth = value; break;
            case StructureImportProperties.SumpElevation: structure.SumpElevation = value; break;
        }
    }
}
