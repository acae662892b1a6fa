using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil.TwelveD;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

[Collection("host")]
public class ImportTinTests
{
    private static string[] Lines() => CadHost.Listing.Lines(Core.Application.DocumentManager.MdiActiveDocument.Database).ToArray();

    [Fact]
    public void Dump()
    {
        const string tri = "POINTS { 10 0 1  0 10 1  -10 0 1  0 -10 1  10 10 2 } TRIANGLES { 1 2 3  3 4 1  1 5 2  4 1 5 }";
        var before = Lines().Select(l => l.Split('\t')[0]).ToList();
        ImportHelper.Import("Ground", "TIN { NAME Tin " + tri + " }\nFULL_TIN { NAME Full " + tri + " NULLING { 0 0 0 2 } }\n", form => { });
        File.WriteAllLines("/tmp/h78/dumptin.txt", Ui.Messages.Concat(Lines().Where(l => !before.Contains(l.Split('\t')[0]))));
        var dir = Path.Combine(Path.GetTempPath(), "pen" + Guid.NewGuid().ToString("N").Substring(0, 6));
        Directory.CreateDirectory(dir);
        before = Lines().Select(l => l.Split('\t')[0]).ToList();
        ImportHelper.Import("Ground", "TIN { NAME Tin " + tri + " }\nFULL_TIN { NAME Full " + tri + " NULLING { 0 0 0 2 } }\n", form => {
            Ui.Field<RadioButton>(form, "_rbSurfacesFromPointFiles").Checked = true;
            Ui.Field<Label>(form, "_lblPointFilesFolder").Tag = dir;
        });
        File.AppendAllLines("/tmp/h78/dumptin.txt", Ui.Messages.Concat(Lines().Where(l => !before.Contains(l.Split('\t')[0]))));
        foreach (var f in Directory.GetFiles(dir)) File.AppendAllLines("/tmp/h78/dumptin.txt", new[] { f }.Concat(File.ReadAllLines(f)));
        ImportHelper.Import("Ground", "TIN { NAME Tin " + tri + " }\n", form => {
            Ui.Field<RadioButton>(form, "_rbSurfacesFromBreaklines").Checked = true;
            Ui.Field<Label>(form, "_lblPointFilesFolder").Tag = dir;
        });
    }
}
