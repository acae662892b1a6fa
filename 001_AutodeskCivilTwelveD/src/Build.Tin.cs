/*
 * Builds a Civil TIN surface from a TIN element by the same steps as BuildFullTin. It names the
 * surface per SurfaceNaming and creates it on the element's layer. It then fills it either from
 * breaklines produced by GenerateTinSurfaceBreaklines or from a numbered point file. Next it maps
 * the surface's hex handle to an ObjectId to attach extended data, and it rebuilds the surface
 * last. It returns false at the first failing step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.BELRETEC.Interop.Land;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.CVE.Data.TwelveD;
using Ignytion.Math.Core;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.Civil.TwelveD;

public partial class ImportForm
{
    private bool BuildTin(StringModel mdl, StringTin elm)
    {
        string surfaceName = SanitizeC3DObjectName(elm.Name);
        // PrefixModelName wraps the name as "Model [Name]", and PostfixUniqueNumber asks
        // CreateUniqueSurfaceName for a variant. The combined option applies the prefix first, so
        // the uniqueness check sees the prefixed name.
        switch (Gio.OptionsImport.SurfaceNaming)
        {
            case ElementNaming.PrefixModelName:
                surfaceName = $"{mdl.Name} [{surfaceName}]";
                break;

            case ElementNaming.PostfixUniqueNumber:
                surfaceName = CreateUniqueSurfaceName(surfaceName);
                break;

            case ElementNaming.PrefixModelNameAndPostfixUniqueNumber:
                surfaceName = $"{mdl.Name} [{surfaceName}]";
                surfaceName = CreateUniqueSurfaceName(surfaceName);
                break;
        }
        string layer = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);
        var tinCreationData = new BelretecTinCreationData
        {
            Name = surfaceName,
            Description = mdl.Name,
            Style = GetOrCreateSurfaceStyle(Gio.OptionsImport.SurfaceStyleName),
            Layer = layer,
            BaseLayer = layer
        };
        // The surface exists from here on, before any breakline or point is added.
        BelretecTinSurface tinSurface = Gio.BelretecDb.Surfaces.AddTinSurface(tinCreationData);

        switch (Gio.OptionsImport.SurfaceCreation)
        {
            case SurfaceCreationType.Breaklines:
                string statusLabelTxt = _statusLabel.Text;
                // Edges are index pairs into elm.Points.
                IList<int[]> edges = GenerateTinSurfaceBreaklines(elm);
                var breaklineIds = new ObjectId[edges.Count];
                for (var i = 0; i < edges.Count; i++)
                {
                    // Status updates happen every 1000 edges, that is at i = 0, 1000 and 2000 for
                    // 2500 edges. Each update is followed by DoEvents to keep the form responsive.
                    if (i % 1000 == 0)
                    {
                        _statusLabel.Text = string.Format(Localizer.GetString("MSGAddingEdgesFor"), i, edges.Count, elm.Name);
                        System.Windows.Forms.Application.DoEvents();
                    }

                    ObjectId id = CreateEdgeBreakline(mdl, elm, Gio.OptionsImport, elm.Points[edges[i][0]],
                        elm.Points[edges[i][1]], layer);
                    // One failed breakline ends the build before any breakline is added to the
                    // surface.
                    if (id == ObjectId.Null)
                    {
                        return false;
                    }
                    breaklineIds[i] = id;
                }
                bool success = AddBreaklinesToSurface(breaklineIds, tinSurface);
                // The previous status text is restored even when AddBreaklinesToSurface failed.
                _statusLabel.Text = statusLabelTxt;
                _statusStrip.Refresh();
                System.Windows.Forms.Application.DoEvents();
                if (!success)
                {
                    return false;
                }
                break;

            case SurfaceCreationType.PointFiles:
                string docName = Path.GetFileNameWithoutExtension(Path.Combine(Gio.BelretecDoc.Path, Gio.BelretecDoc.Name));
                string fileName = Path.Combine(Gio.OptionsImport.PointFilesPath,
                    ToSafeFileName($"{docName} {mdl.Name}[{elm.Name}].{_currentPenzFileNumber}.txt"));
                _currentPenzFileNumber++;

                if (File.Exists(fileName))
                {
                    // The user is asked before an existing file is overwritten. Answering No fails
                    // the element without setting a reason.
                    if (MessageBox.Show(fileName, Localizer.GetString("ErrFileOverwriteTitle"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }
                try
                {
                    using (TextWriter sw = new StreamWriter(fileName))
                    {
                        for (var i = 0; i < elm.Points.Count; i++)
                        {
                            // Dots replace commas so numbers written in a comma-decimal culture
                            // still read as dot decimals, so "1,5" becomes "1.5".
                            string line = $"{i} {elm.Points[i].X} {elm.Points[i].Y} {elm.Points[i].Z}"
                                .Replace(',', '.');
                            sw.WriteLine(line);
                        }
                    }
                    tinSurface.DefinitionProperties.UseAddPoint = true;
                    tinSurface.PointFiles.Add(fileName, "PENZ (space delimited)", false, false, false);
                }
                catch (System.Exception ex)
                {
                    // Errors from writing the file or adding it to the surface are reported
                    // through the exception message.
                    elm.CannotBuildReason = ex.Message;
                    return false;
                }
                break;
        }
        try
        {
            // The handle string is parsed as base 16, so "1F" gives 31.
            ObjectId surfaceId = Application.DocumentManager.MdiActiveDocument.Database.GetObjectId(false,
                new Handle(Convert.ToInt64(tinSurface.Handle, 16)), 0);

            if (surfaceId != ObjectId.Null && Gio.OptionsImport.AddXRecordData &&
                AssignExtendedData(surfaceId, mdl, elm, Gio.OptionsImport) == false)
            {
                elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                return false;
            }
        }
        catch
        {
            return false;
        }

        // Reached only when filling and extended data have both succeeded.
        tinSurface.Rebuild();

        return true;
    }
}
