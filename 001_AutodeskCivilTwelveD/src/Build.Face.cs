/*
 * Turns a three- or four-corner face element from a model into a 3D face in model space, all
 * inside one transaction. The element's coordinates become Point3d corners, and the layer comes
 * from GetOrCreateLayer. After the commit, the new entity's ObjectId goes to AssignExtendedData
 * when the import options ask for XRecord data. Any other record count, a missing block table or
 * an exception aborts the transaction and returns false.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.CVE.Data.TwelveD;

namespace Autodesk.Civil.TwelveD;

public partial class ImportForm
{
    private bool BuildFace(StringModel mdl, StringFace elm)
    {
        bool failed = false;
        Database db =
            Application.DocumentManager.MdiActiveDocument.Database;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            try
            {
                // Model space is opened for write because the new face is appended to it. If
                // either cast fails, the else branch aborts and reports failure.
                if (tr.GetObject(db.BlockTableId, OpenMode.ForRead) is BlockTable bt
                    && tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) is BlockTableRecord btr)
                {
                    Face face = null;
                    if (elm.RecordCount == 3)
                    {
                        var vec0 = elm.GetCoordinate(0);
                        var p0 = new Point3d(vec0.X, vec0.Y, vec0.Z);
                        var vec1 = elm.GetCoordinate(1);
                        var p1 = new Point3d(vec1.X, vec1.Y, vec1.Z);
                        var vec2 = elm.GetCoordinate(2);
                        var p2 = new Point3d(vec2.X, vec2.Y, vec2.Z);
                        // The four true flags make every edge of the face visible.
                        face = new Face(p0, p1, p2, true, true, true, true);
                    }
                    else if (elm.RecordCount == 4)
                    {
                        var vec0 = elm.GetCoordinate(0);
                        var p0 = new Point3d(vec0.X, vec0.Y, vec0.Z);
                        var vec1 = elm.GetCoordinate(1);
                        var p1 = new Point3d(vec1.X, vec1.Y, vec1.Z);
                        var vec2 = elm.GetCoordinate(2);
                        var p2 = new Point3d(vec2.X, vec2.Y, vec2.Z);
                        var vec3 = elm.GetCoordinate(3);
                        var p3 = new Point3d(vec3.X, vec3.Y, vec3.Z);
                        face = new Face(p0, p1, p2, p3, true, true, true, true);
                    }
                    else
                    {
                        // A count other than 3 or 4 is rejected here, before an entity is created,
                        // so nothing is added to the drawing.
                        tr.Abort();
                        return false;
                    }

                    face.Layer = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);
                    ObjectId faceId = btr.AppendEntity(face);
                    tr.AddNewlyCreatedDBObject(face, true);
                    tr.Commit();
                    // Extended data is written only after the commit. A failure there leaves the
                    // face in the drawing, but the method still returns false and sets a reason on
                    // the element.
                    if (faceId != ObjectId.Null && Gio.OptionsImport.AddXRecordData &&
                        AssignExtendedData(faceId, mdl, elm, Gio.OptionsImport) == false)
                    {
                        elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                        failed = true;
                    }
                }
                else
                {
                    tr.Abort();
                    failed = true;
                }
            }
            catch
            {
                tr.Abort();
                failed = true;
            }
        }
        return !failed;
    }
}
