/*
 * Creates an MText entity in model space from a text element. It converts the element's position,
 * height, rotation in degrees and justification, and rewrites escape sequences in the text through
 * SanitizeText. The work runs in one transaction, and after the commit extended data is attached
 * when the import options ask for it. A missing block table, an exception or a failed
 * extended-data step makes the method return false.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.CVE.Data.TwelveD;

namespace Autodesk.Civil.TwelveD;

public partial class ImportForm
{
    private string SanitizeText(string text)
    {
        // The inputs are two-character literal sequences (a backslash then a letter), not control
        // characters. A backslash-n becomes the MText paragraph code \P, a backslash-t becomes a
        // space, and a backslash-quote becomes a plain quote.
        text = text.Replace("\\n", "\\P");
        text = text.Replace("\\t", " ");
        text = text.Replace("\\\"", "\"");
        return text;
    }

    private bool BuildText(StringModel mdl, StringText elm)
    {
        bool failed = false;
        Database db =
            Application.DocumentManager.MdiActiveDocument.Database;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            try
            {
                if (tr.GetObject(db.BlockTableId, OpenMode.ForRead) is BlockTable bt
                    && tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) is BlockTableRecord btr)
                {
                    var mtext = new MText();
                    mtext.Layer = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);
                    mtext.Location = new Point3d(elm.Coordinate.X, elm.Coordinate.Y, elm.Coordinate.Z);
                    mtext.TextHeight = elm.Size;
                    // Converts degrees to radians, so 90 gives π/2 ≈ 1.5708.
                    mtext.Rotation = elm.Angle * (Math.PI / 180);
                    // Any justification not listed falls back to bottom-left.
                    mtext.Attachment = elm.Justification switch
                    {
                        TextJustification.Center => AttachmentPoint.MiddleCenter,
                        TextJustification.BottomLeft => AttachmentPoint.BottomLeft,
                        TextJustification.Right => AttachmentPoint.BottomRight,
                        TextJustification.Middle => AttachmentPoint.BottomCenter,
                        TextJustification.Top => AttachmentPoint.TopCenter,
                        _ => AttachmentPoint.BottomLeft
                    };

                    mtext.Contents = SanitizeText(elm.Text);
                    ObjectId textId = btr.AppendEntity(mtext);
                    tr.AddNewlyCreatedDBObject(mtext, true);
                    tr.Commit();
                    // The ObjectId is kept from AppendEntity because extended data is attached by
                    // id after the transaction has been committed.
                    if (textId != ObjectId.Null && Gio.OptionsImport.AddXRecordData &&
                        AssignExtendedData(textId, mdl, elm, Gio.OptionsImport) == false)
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
