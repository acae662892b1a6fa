/*
 * Turns each imported 12d string element into drawing content and reports whether it was built.
 * Builder reads the element type and, for string-like types, its breakline kind, then hands off to
 * one builder. Linework, arcs and circles are added to model space in their own transactions.
 * Point-style elements become points in the Belretec land database. Each builder can attach
 * extended data afterwards when the import options ask for it. The TIN helpers reduce triangle
 * faces to distinct edges, turn edges into two-vertex 3D polylines, and pass those polylines to a
 * surface as one breakline set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.CVE.Data.TwelveD;
using Ignytion.Math.Core;

namespace Autodesk.Civil.TwelveD
{
    public partial class ImportForm : System.Windows.Forms.Form
    {
        #region Builder Functions
        /// <summary>
        /// Builder defines which function should be used to create the AutoCAD geometry.
        /// </summary>
        private bool Builder(StringModel mdl, StringElement elm)
        {
            // The progress line is formatted with the model name, element name and element type,
            // in that order, as the localized template's three placeholders.
            if (Gio.OptionsImport.ReportProgressOnCommandLine)
            {
                Gio.ActiveEditor.WriteMessage(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        Localizer.GetString("MSGImportCommandline") + "\n",
                        mdl.Name,
                        elm.Name,
                        elm.ElementType
                        )
                    );
            }
            bool ret = false;

            // Every string-like type is handled the same way. A Point breakline builds separate
            // points, and any other breakline builds one 3D polyline. String4D points and Super
            // strings have their own builders because they use type-specific data.
            switch (elm.ElementType)
            {
                case StringElementType.String3D:
                    if (elm.Breakline == BreaklineType.Point)
                        ret = BuildGenericPoints(mdl, elm);
                    else
                        ret = BuildGenericString3D(mdl, elm);
                    break;

                case StringElementType.String2D:
                    if (elm.Breakline == BreaklineType.Point)
                        ret = BuildGenericPoints(mdl, elm);
                    else
                        ret = BuildGenericString3D(mdl, elm);
                    break;

                case StringElementType.String4D:
                    if (elm.Breakline == BreaklineType.Point)
                        ret = Build4DPoints(mdl, elm as String4D);
                    else
                        ret = BuildGenericString3D(mdl, elm);
                    break;

                case StringElementType.Interface:
                    if (elm.Breakline == BreaklineType.Point)
                        ret = BuildGenericPoints(mdl, elm);
                    else
                        ret = BuildGenericString3D(mdl, elm);
                    break;

                case StringElementType.Pipe:
                    if (elm.Breakline == BreaklineType.Point)
                        ret = BuildGenericPoints(mdl, elm);
                    else
                        ret = BuildGenericString3D(mdl, elm);
                    break;

                case StringElementType.Polyline:
                    if (elm.Breakline == BreaklineType.Point)
                        ret = BuildGenericPoints(mdl, elm);
                    else
                        ret = BuildGenericString3D(mdl, elm);
                    break;

                case StringElementType.Super:
                    if (elm.Breakline == BreaklineType.Point)
                        ret = BuildSuperPoints(mdl, elm as StringSuper);
                    else
                        ret = BuildSuperSegments(mdl, elm as StringSuper);
                    break;

                case StringElementType.Arc:
                    ret = BuildArc(mdl, elm as StringArc);
                    break;

                case StringElementType.Circle:
                    ret = BuildCircle(mdl, elm as StringCircle);
                    break;

                case StringElementType.Feature:
                    ret = BuildFeature(mdl, elm as StringFeature);
                    break;

                case StringElementType.Tin:
                    ret = BuildTin(mdl, elm as StringTin);
                    break;

                case StringElementType.Face:
                    ret = BuildFace(mdl, elm as StringFace);
                    break;

                case StringElementType.Text:
                    ret = BuildText(mdl, elm as StringText);
                    break;

                case StringElementType.Alignment:
                    ret = BuildAlignment(mdl, elm as StringAlignment);
                    break;

                case StringElementType.Pipeline:
                    ret = BuildPipeline(mdl, elm as StringPipeline);
                    break;

                case StringElementType.Drainage:
                    ret = BuildPipeNetwork(mdl, elm as StringDrainage);
                    break;

                case StringElementType.SuperAlignment:
                    ret = BuildSuperAlignment(mdl, elm as StringSuperAlignment);
                    break;

                case StringElementType.Plot:
                    ret = BuildPlotFrame(mdl, elm as StringPlot);
                    break;

                case StringElementType.FullTin:
                    ret = BuildFullTin(mdl, elm as StringFullTin);
                    break;


                // Do not build-out unknown elements. There is no additional benefit in doing so, other than offering a way to build the string manually.
                default:
                    break;
            }
            // Cleanup runs after every dispatch, whether the build succeeded or failed, and before
            // the result is returned.
            elm.Cleanup();

            // A reason set by a builder is kept. Only a failure that gave no reason gets the
            // generic message, so every false result leaves the element with some reason text.
            if (ret == false && string.IsNullOrEmpty(elm.CannotBuildReason))
            {
                elm.CannotBuildReason = Localizer.GetString("ErrFailedToBuildReasonUnknown");
            }

            return ret;
        }

        /// <summary>
        /// Builds one SimplePoly 3D polyline from all the element's coordinates. It returns false
        /// if any step throws, or if extended data was requested and could not be attached.
        /// </summary>
        private bool BuildGenericString3D(StringModel mdl, StringElement elm)
        {
            bool failed = false;

            Database acCurDb = Application.DocumentManager.MdiActiveDocument.Database;
            Transaction tr = acCurDb.TransactionManager.StartTransaction();
            try
            {
                BlockTable bt = tr.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;

                // Recall the model space block table record for write
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                // Is it a closed polyline?
                bool isClosed = elm.IsClosed;

                // For a closed element the last record is left out, and the closing segment comes
                // from the isClosed flag instead. For example, 5 records on a closed string give 4
                // vertices plus the segment from vertex 4 back to vertex 1.
                int count = elm.RecordCount;
                if (isClosed)
                {
                    count--;
                }

                var pts = new Point3dCollection();
                for (int i = 0; i < count; i++)
                {
                    Vec3D coordIn = elm.GetCoordinate(i);
                    pts.Add(new Point3d(coordIn.X, coordIn.Y, coordIn.Z));
                }
                var pline3d = new Polyline3d(Poly3dType.SimplePoly, pts, isClosed);
                // The layer is set before the entity is appended, so it is created on the layer
                // GetOrCreateLayer returns.
                pline3d.Layer = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);
                ObjectId acObjId = btr.AppendEntity(pline3d);
                tr.AddNewlyCreatedDBObject(pline3d, true);
                // The commit comes before the extended-data step. If extended data then fails, the
                // polyline stays in the drawing while the method still returns false.
                tr.Commit();

                if (acObjId != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
                {
                    if (!AssignExtendedData(acObjId, mdl, elm, Gio.OptionsImport))
                    {
                        elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                        failed = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Aborting discards anything appended in this transaction that was not yet
                // committed.
                tr.Abort();
                failed = true;
            }
            finally
            {
                tr.Dispose();
            }
            return !failed;
        }

        /// <summary>
        /// Builds a plane arc centred on the element centre, at the centre's Z, from the start and
        /// end points' directions around that centre.
        /// </summary>
        private bool BuildArc(StringModel mdl, StringArc elm)
        {
            bool failed = false;

            Database acCurDb = Application.DocumentManager.MdiActiveDocument.Database;
            Transaction tr = acCurDb.TransactionManager.StartTransaction();
            try
            {
                BlockTable bt = tr.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                // Recall the model space block table record for write
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                var center2d = new Vec2D(elm.Center.X, elm.Center.Y);
                // Only X and Y are used for the angles, so the start and end elevations do not
                // affect the arc.
                Vec2D a = new Vec2D(elm.Start.X, elm.Start.Y) - center2d;
                Vec2D b = new Vec2D(elm.End.X, elm.End.Y) - center2d;
                a.Normalize();
                b.Normalize();
                // Atan2 gives each direction's angle from the positive X axis in radians, in the
                // range minus pi to pi. Normalizing first does not change that angle.
                double start = Math.Atan2(a.Y, a.X);
                double end = Math.Atan2(b.Y, b.X);

                // The element's end angle is passed as the arc's start angle and its start angle
                // as the end angle, and the arc runs counterclockwise between them. For example,
                // start at centre+(1,0) gives 0 and end at centre+(0,1) gives pi/2, so the arc
                // sweeps counterclockwise from pi/2 round to 0, which is three quarters of a
                // circle.
                var arc = new Arc(
                    new Point3d(elm.Center.X, elm.Center.Y, elm.Center.Z),
                    elm.Radius,
                    end,
                    start);

                arc.Layer = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);
                ObjectId acObjId = btr.AppendEntity(arc);
                tr.AddNewlyCreatedDBObject(arc, true);
                tr.Commit();

                if (acObjId != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
                {
                    if (!AssignExtendedData(acObjId, mdl, elm, Gio.OptionsImport))
                    {
                        elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                        failed = true;
                    }
                }
            }
            catch (Exception ex)
            {
                tr.Abort();
                failed = true;
            }
            finally
            {
                tr.Dispose();
            }
            return !failed;
        }

        /// <summary>
        /// Builds a full circle at the element centre and radius. The normal is the Z axis, so the
        /// circle lies flat at the centre's elevation.
        /// </summary>
        private bool BuildCircle(StringModel mdl, StringCircle elm)
        {
            bool failed = false;

            Database acCurDb = Application.DocumentManager.MdiActiveDocument.Database;
            Transaction tr = acCurDb.TransactionManager.StartTransaction();
            try
            {
                BlockTable bt = tr.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                // Recall the model space block table record for write
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                var circle = new Autodesk.AutoCAD.DatabaseServices.Circle(
                    new Point3d(elm.Center.X, elm.Center.Y, elm.Center.Z),
                    new Autodesk.AutoCAD.Geometry.Vector3d(0, 0, 1),
                    elm.Radius);

                circle.Layer = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);
                ObjectId acObjId = btr.AppendEntity(circle);
                tr.AddNewlyCreatedDBObject(circle, true);
                tr.Commit();

                // As with the other entity builders, a failed extended-data attach leaves the
                // committed circle in place but returns false.
                if (acObjId != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
                {
                    if (!AssignExtendedData(acObjId, mdl, elm, Gio.OptionsImport))
                    {
                        elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                        failed = true;
                    }
                }
            }
            catch (Exception ex)
            {
                tr.Abort();
                failed = true;
            }
            finally
            {
                tr.Dispose();
            }
            return !failed;
        }

        /// <summary>
        /// Adds the feature's centre as a single point in the land database, then sets its layer,
        /// description and styles and, if requested, attaches extended data. Any exception returns
        /// false with no reason set, so Builder supplies the generic one.
        /// </summary>
        private bool BuildFeature(StringModel mdl, StringFeature elm)
        {
            try
            {
                // Get the point information together: a feature has one point, its centre
                double[] ptLocationArray = elm.GetCoordinateArray();

                // Get the necessary database objects
                Autodesk.BELRETEC.Interop.Land.BelretecDatabase land = Gio.BelretecDb;
                // This is the offset at which our new points will be inserted
                int offset = land.Points.Count;

                land.Points.Add(ptLocationArray);

                // Figure out our description
                string desc = $"{SanitizeName(mdl.Name)} {SanitizeName(elm.Name)}";

                // Figure out our layer and style
                string layer = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);
                // A style lookup that returns null leaves the point's existing style unchanged
                // rather than failing the build.
                var pointStyle = GetPointStyleByName(Gio.OptionsImport.PointStyle);
                var labelStyle = GetPointLabelStyleByName(Gio.OptionsImport.PointLabelStyle);

                // We only added one point, go with the last one
                land.Points.Find(offset + 1).Layer = layer;
                land.Points.Find(offset + 1).Description = desc;
                land.Points.Find(offset + 1).DescriptionFormat = Gio.OptionsImport.FormatDescription;
                if (pointStyle != null) land.Points.Item(offset).Style = pointStyle;
                if (labelStyle != null) land.Points.Item(offset).LabelStyle = labelStyle;

                // Store the XRecordData where available
                if (Gio.OptionsImport.AddXRecordData)
                {
                    // The point's handle string is parsed as hexadecimal into a drawing Handle to
                    // find the matching ObjectId. If no object is found the ObjectId is Null and
                    // extended data is skipped without failing.
                    var objId = Application.DocumentManager.MdiActiveDocument.Database
                        .GetObjectId(
                        false,
                        new Autodesk.AutoCAD.DatabaseServices.Handle(Convert.ToInt64(land.Points.Find(offset + 1).Handle, 16)),
                        0);
                    // Validate outcome
                    if (objId != ObjectId.Null && !AssignExtendedData(objId, mdl, elm, Gio.OptionsImport))
                    {
                        elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds every record of the element as a point in one batch call. Each new point then gets
        /// the shared layer and styles and a numbered description.
        /// </summary>
        private bool BuildGenericPoints(StringModel mdl, StringElement elm)
        {
            try
            {
                // Get the point information together
                int index = 0;
                // Coordinates are packed as consecutive X,Y,Z triples. For example, 2 records fill
                // a 6-slot array: x0,y0,z0,x1,y1,z1.
                double[] ptLocationArray = new double[elm.RecordCount * 3];
                for (int i = 0; i < elm.RecordCount; i++)
                {
                    var coordIn = elm.GetCoordinate(i);
                    ptLocationArray[index] = coordIn.X;
                    ptLocationArray[index + 1] = coordIn.Y;
                    ptLocationArray[index + 2] = coordIn.Z;
                    index += 3;
                }

                // Get the necessary database objects
                Autodesk.BELRETEC.Interop.Land.BelretecDatabase land = Gio.BelretecDb;
                // This is the offset at which our new points will be inserted
                int offset = land.Points.Count;

                land.Points.AddMultiple(elm.RecordCount, ptLocationArray, out int ptsAdded);

                // The range offset to last covers the points the database actually added, which
                // need not equal RecordCount, so the loops below touch only the new points.
                int last = land.Points.Count;

                // Figure out our description
                string desc = $"{SanitizeName(mdl.Name)} {SanitizeName(elm.Name)}";

                // Figure out our layer and style
                string layer = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);
                var pointStyle = GetPointStyleByName(Gio.OptionsImport.PointStyle);
                var labelStyle = GetPointLabelStyleByName(Gio.OptionsImport.PointLabelStyle);

                // n counts from 1 with i, so the first new point's description ends in " 1", the
                // second in " 2", and so on.
                for (int i = offset, n = 1; i < last; i++, n++)
                {
                    land.Points.Find(i + 1).Layer = layer;
                    land.Points.Find(i + 1).Description = desc + " " + n;
                    land.Points.Find(i + 1).DescriptionFormat = Gio.OptionsImport.FormatDescription;
                    if (pointStyle != null) land.Points.Item(i).Style = pointStyle;
                    if (labelStyle != null) land.Points.Item(i).LabelStyle = labelStyle;
                }


                // Store the XRecordData where available
                if (Gio.OptionsImport.AddXRecordData)
                {
                    // Extended data goes on each new point in turn. The first point whose attach
                    // fails ends the method with false, and points after it get none.
                    for (int i = offset; i < last; i++)
                    {
                        var objId = Application.DocumentManager.MdiActiveDocument.Database
                            .GetObjectId(
                            false,
                            new Autodesk.AutoCAD.DatabaseServices.Handle(Convert.ToInt64(land.Points.Find(i + 1).Handle, 16)),
                            0);

                        // Validate outcome
                        if (objId != ObjectId.Null && !AssignExtendedData(objId, mdl, elm, Gio.OptionsImport))
                        {
                            elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                            return false;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Works like BuildGenericPoints, except that each point's description ends with its
        /// record's sanitized keyword instead of a running number.
        /// </summary>
        private bool Build4DPoints(StringModel mdl, String4D elm)
        {
            try
            {
                // Get the point information together
                int index = 0;
                double[] ptLocationArray = new double[elm.RecordCount * 3];
                for (int i = 0; i < elm.RecordCount; i++)
                {
                    var coordIn = elm.GetCoordinate(i);
                    ptLocationArray[index] = coordIn.X;
                    ptLocationArray[index + 1] = coordIn.Y;
                    ptLocationArray[index + 2] = coordIn.Z;
                    index += 3;
                }

                // Get the necessary database objects
                Autodesk.BELRETEC.Interop.Land.BelretecDatabase land = Gio.BelretecDb;
                // This is the offset at which our new points will be inserted
                int offset = land.Points.Count;

                land.Points.AddMultiple(elm.RecordCount, ptLocationArray, out int ptsAdded);

                int last = land.Points.Count;

                // Figure out our description
                string desc = $"{SanitizeName(mdl.Name)} {SanitizeName(elm.Name)}";


                // Figure out our layer and style
                string layer = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);
                var pointStyle = GetPointStyleByName(Gio.OptionsImport.PointStyle);
                var labelStyle = GetPointLabelStyleByName(Gio.OptionsImport.PointLabelStyle);

                for (int i = offset, n = 1; i < last; i++, n++)
                {
                    land.Points.Find(i + 1).Layer = layer;
                    // Records[n - 1] pairs the n-th added point with the n-th record, which holds
                    // only if the database added the points in record order.
                    land.Points.Find(i + 1).Description = desc + " " + SanitizePointDescription(elm.Records[n - 1].Keyword);
                    land.Points.Find(i + 1).DescriptionFormat = Gio.OptionsImport.FormatDescription;
                    if (pointStyle != null) land.Points.Item(i).Style = pointStyle;
                    if (labelStyle != null) land.Points.Item(i).LabelStyle = labelStyle;
                }

                // Store the XRecordData where available
                if (Gio.OptionsImport.AddXRecordData)
                {
                    for (int i = offset; i < last; i++)
                    {
                        var objId = Application.DocumentManager.MdiActiveDocument.Database
                            .GetObjectId(
                            false,
                            new Autodesk.AutoCAD.DatabaseServices.Handle(Convert.ToInt64(land.Points.Find(i + 1).Handle, 16)),
                            0);
                        // Validate outcome
                        if (objId != ObjectId.Null && !AssignExtendedData(objId, mdl, elm, Gio.OptionsImport))
                        {
                            elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                            return false;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// This function creates a signature assuming the same two points, just reversed in orientation,
        /// will appear identically to one another. (This is true with the 12d export.)
        /// </summary>
        private string CreateBreaklineEdgeSignature(IList<Vec3D> points, int[] edge)
        {
            var sig = new StringBuilder();

            // Figure out how far from 0,0,0 these two points are
            double distA = points[edge[0]].GetLength();
            double distB = points[edge[1]].GetLength();

            // Example: A=(3,4,0) has length 5 and B=(0,0,1) has length 1. For edge [A,B], distB is
            // not greater, so B is written first. For edge [B,A], distB is 5 and distA is 1, so B
            // is again written first, and both give the text of B followed by A.
            if (distB > distA || (distB == distA && string.CompareOrdinal(points[edge[0]].ToString(), points[edge[1]].ToString()) < 0))
            {
                sig.Append(points[edge[0]].ToString());
                sig.Append(points[edge[1]].ToString());
            }
            else
            {
                sig.Append(points[edge[1]].ToString());
                sig.Append(points[edge[0]].ToString());
            }

            return sig.ToString();
        }

        /// <summary>
        /// Turns every triangle into its three edges and keeps only the first copy of each
        /// undirected edge. The result is a list of point-index pairs into elm.Points.
        /// </summary>
        private IList<int[]> GenerateTinSurfaceBreaklines(StringTin elm)
        {
            const int triSides = 3;
            int progressInterval = 10000;
            // Both lists are sized for three edges per face, which is the most they can hold.
            var distinctEdges = new List<int[]>(elm.Faces.Count * triSides);
            var faceEdges = new List<int[]>(elm.Faces.Count * triSides);

            for (int i = 0; i < elm.Faces.Count; i++)
            {
                // Edges go round the triangle A-B, B-C, C-A. An edge shared by two neighbouring
                // triangles therefore appears in both, usually in opposite order, and the
                // signature makes the two copies match.
                faceEdges.Add([elm.Faces[i].IndexA, elm.Faces[i].IndexB]);
                faceEdges.Add([elm.Faces[i].IndexB, elm.Faces[i].IndexC]);
                faceEdges.Add([elm.Faces[i].IndexC, elm.Faces[i].IndexA]);
            }

            faceEdges.TrimExcess();
            var sigs = new Hashtable();

            for (int i = 0; i < faceEdges.Count; i++)
            {

                // If the signature doesn't exist, add it
                // otherwise, throw it out.
                string sig = CreateBreaklineEdgeSignature(elm.Points, faceEdges[i]);
                // Only the signature's presence is used. Two triangles sharing one edge give 6
                // edges and 5 distinct ones.
                if (!sigs.ContainsKey(sig))
                {
                    sigs.Add(sig, i);
                    distinctEdges.Add(faceEdges[i]);
                }

                // The status label is updated on edge 0 and every 10000th edge after it. DoEvents
                // pumps window messages so the label repaints during a long loop.
                if (i % progressInterval == 0)
                {
                    _statusLabel.Text = string.Format(Localizer.GetString("MSGCreatingEdgesFor"), distinctEdges.Count, elm.Name);
                    System.Windows.Forms.Application.DoEvents();
                }
            }

            distinctEdges.TrimExcess();

            sigs.Clear();
            faceEdges.Clear();

            return distinctEdges;
        }
        /// <summary>
        /// Same edge reduction as the plain TIN version, but faces flagged true in Nulling are
        /// skipped. Nulling must hold at least one entry per face.
        /// </summary>
        private IList<int[]> GenerateFullTinSurfaceBreaklines(StringFullTin elm)
        {
            const int triSides = 3;
            int progressInterval = 10000;
            // The number of unflagged faces sizes both lists at three edges each.
            int enabledCount = elm.Nulling.Count(c => !c);
            var distinctEdges = new List<int[]>(enabledCount * triSides);
            var faceEdges = new List<int[]>(enabledCount * triSides);

            for (int i = 0; i < elm.Faces.Count; i++)
            {
                bool enabled = !elm.Nulling[i];

                if (!enabled)
                    continue;

                faceEdges.Add([elm.Faces[i].IndexA, elm.Faces[i].IndexB]);
                faceEdges.Add([elm.Faces[i].IndexB, elm.Faces[i].IndexC]);
                faceEdges.Add([elm.Faces[i].IndexC, elm.Faces[i].IndexA]);
            }

            faceEdges.TrimExcess();
            var sigs = new Hashtable();

            for (int i = 0; i < faceEdges.Count; i++)
            {

                // If the signature doesn't exist, add it
                // otherwise, throw it out.
                string sig = CreateBreaklineEdgeSignature(elm.Points, faceEdges[i]);
                if (!sigs.ContainsKey(sig))
                {
                    sigs.Add(sig, i);
                    distinctEdges.Add(faceEdges[i]);
                }

                // The progress interval counts edges of unflagged faces only, so skipped faces do
                // not move the status update.
                if (i % progressInterval == 0)
                {
                    _statusLabel.Text = string.Format(Localizer.GetString("MSGCreatingEdgesFor"), distinctEdges.Count, elm.Name);
                    System.Windows.Forms.Application.DoEvents();
                }
            }

            distinctEdges.TrimExcess();

            sigs.Clear();
            faceEdges.Clear();

            return distinctEdges;
        }

        /// <summary>
        /// Creates one two-vertex open 3D polyline between the given coordinates in the working
        /// database's current space. It returns the new ObjectId, or Null if anything failed.
        /// </summary>
        private ObjectId CreateEdgeBreakline(StringModel model, StringElement element, ImportOptions options, Vec3D coordA, Vec3D coordB, string layerName)
        {
            var failed = false;

            var id = ObjectId.Null;

            var db = HostApplicationServices.WorkingDatabase;
            var trans = db.TransactionManager.StartTransaction();
            try
            {
                var pts = new Point3dCollection();
                pts.Add(new Point3d(coordA.X, coordA.Y, coordA.Z));
                pts.Add(new Point3d(coordB.X, coordB.Y, coordB.Z));
                var poly = new Polyline3d(Poly3dType.SimplePoly, pts, false);
                poly.Layer = layerName;

                // Unlike the builders above, which always write to model space, this uses the
                // current space of the working database, so the result depends on which space is
                // active.
                var currentSpace = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                id = currentSpace.AppendEntity(poly);
                trans.AddNewlyCreatedDBObject(poly, true);
                trans.Commit();

                // Extended data is attached after the commit. If it fails, Null is returned even
                // though the polyline stays in the drawing, so callers will not pass that polyline
                // on as a breakline.
                if (id != ObjectId.Null && options.AddXRecordData)
                {
                    if (!AssignExtendedData(id, model, element, options))
                    {
                        element.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                        failed = true;
                    }
                }
            }
            catch
            {
                trans.Abort();
                failed = true;
            }
            finally
            {
                trans.Dispose();
            }

            return (!failed) ? id : ObjectId.Null;
        }

        /// <summary>
        /// Collects the COM objects behind the given polyline ids and adds them to the surface as
        /// one standard breakline set. It returns false if any step throws.
        /// </summary>
        private bool AddBreaklinesToSurface(ObjectId[] breaklineIds, Autodesk.BELRETEC.Interop.Land.IBelretecTinSurface surface)
        {
            // The using declaration disposes the transaction when the method exits, on both the
            // success and the failure path.
            using var trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction();

            try
            {
                var pl3ds = new AcadObject[breaklineIds.Length];
                for (int i = 0; i < breaklineIds.Length; i++)
                {
                    // The third argument is false, so each id is opened read-only. An id that
                    // cannot be opened throws, and the whole batch is reported as a failure.
                    var pl3d = trans.GetObject(breaklineIds[i], OpenMode.ForRead, false);
                    pl3ds[i] = (AcadObject)pl3d.AcadObject;
                }
                // All breaklines go in as one set under the fixed description text, along with the
                // numeric value shown.
                surface.Breaklines.AddStandardBreakline(
                    pl3ds,
                    "BreaklineByPoints",
                    0.10000000149011612);
                trans.Commit();
            }
            catch
            {
                trans.Abort();
                return false;
            }

            return true;
        }
        #endregion
    }

    
}
