/*
 * Imports TIN and FULL_TIN strings as surfaces built from breaklines or from point files, and
 * checks the surfaces, breaklines and files that result. Import reuses ImportStringsTests.Import,
 * sets surfaces from breaklines with prefix-and-postfix naming, then applies the caller's options,
 * which may switch either choice. Every test imports the same five points and four triangles.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.TwelveD;
using Xunit;

// TIN and FULL_TIN imported through the dialog into the stand-in host's TIN surfaces.
[Collection("host")]
public class ImportTinTests
{
    private static string Tag(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    // Five points, four triangles; the ends of the shared edges 1-2, 1-3 and 1-4 lie equally far from the origin.
    private const string Triangles = "POINTS { 10 0 1  0 10 1  -10 0 1  0 -10 1  10 10 2 } TRIANGLES { 1 2 3  3 4 1  1 5 2  4 1 5 }";
    /// <summary>
    /// The FULL_TIN carries the same triangles plus a NULLING block, and its expected edge list
    /// lacks the one edge that only the fourth triangle has.
    /// </summary>
    private const string Text = "TIN { NAME Tin " + Triangles + " }\nFULL_TIN { NAME Full " + Triangles + " NULLING { 0 0 0 2 } }\n";

    private static string[][] Import(string model, string text, Action<ImportForm> options) =>
        ImportStringsTests.Import(model, text, form =>
        {
            Ui.Field<RadioButton>(form, "_rbSurfacesFromBreaklines").Checked = true;
            Ui.Field<RadioButton>(form, "_rbSurfacesPrefixAndPostfix").Checked = true;
            options(form);
        });

    private static string[][] Surfaces(string[][] lines) => lines.Where(f => f[1] == "TinSurface").ToArray();

    [Fact]
    public void BreaklinesHoldEachDistinctEdgeOfTheTrianglesThatAreNotNulled()
    {
        string m = Tag("Ground");
        // Both strings are imported at once with the surface style "Standard".
        var lines = Import(m, Text, form => Ui.Field<ComboBox>(form, "_cbSurfaceStyle").Text = "Standard");

        var surfaces = Surfaces(lines);
        Assert.Equal(new[] { $"{m} [Tin]_0001", $"{m} [Full]_0001" }, surfaces.Select(f => f[3]));
        // Edges takes the handles after the breakline marker, finds each handle's polyline line
        // and drops the first five characters of its data ("open "), leaving only that polyline's
        // points.
        string Edges(string[] surface) => string.Join(" ", surface[4].Split(new[] { "breakline \"BreaklineByPoints\" " }, 0)[1].Split(' ')
            .Select(h => lines.Single(f => f[0] == h)).Select(f => f[4].Substring(5)));
        const string sevenEdges = "(10,0,1) (0,10,1) (0,10,1) (-10,0,1) (-10,0,1) (10,0,1) (-10,0,1) (0,-10,1) (0,-10,1) (10,0,1) (10,0,1) (10,10,2) (10,10,2) (0,10,1)";
        // The four triangles have 12 edges, but four of them are shared, leaving 8 distinct ones.
        // The TIN keeps all 8: the seven listed plus the edge 5-4 from (10,10,2) to (0,-10,1).
        Assert.Equal(sevenEdges + " (10,10,2) (0,-10,1)", Edges(surfaces[0]));
        Assert.Equal(sevenEdges, Edges(surfaces[1]));
        // Checks the layer field and the data up to its first ';' together as one tuple.
        Assert.All(surfaces, f => Assert.Equal((m, $"description \"{m}\" style Standard base layer {m} rebuilt 1;"), (f[2], f[4].Substring(0, f[4].IndexOf(';') + 1))));
        Assert.All(lines.Where(f => f[1] == "Polyline3d"), f => Assert.Equal(m, f[2]));
    }

    [Fact]
    public void PointFilesHoldEachPointAndAreOverwrittenOnlyWhenConfirmed()
    {
        // The surface style name comes from the localizer, and a fresh tagged folder receives the
        // point files.
        string m = Tag("Ground"), style = Localizer.GetString("CFG12DSurfaceStyleName"), folder = Path.Combine(Path.GetTempPath(), Tag("pen"));
        Directory.CreateDirectory(folder);
        void Options(ImportForm form)
        {
            Ui.Field<RadioButton>(form, "_rbSurfacesFromPointFiles").Checked = true;
            Ui.Field<Label>(form, "_lblPointFilesFolder").Tag = folder;
            Ui.Field<ComboBox>(form, "_cbSurfaceStyle").Text = style;
            Gio.OptionsImport.LayerMatcher.ConfigurationFile = ""; // so the first question is the missing layer table
        }
        var lines = Import(m, "TIN { NAME Tin " + Triangles + " }\n", Options);

        string file = Path.Combine(folder, $"Drawing1 {m}[Tin].0.txt");
        // Each line holds a point number counted from 0, followed by x, y and z.
        Assert.Equal(new[] { "0 10 0 1", "1 0 10 1", "2 -10 0 1", "3 0 -10 1", "4 10 10 2" }, File.ReadAllLines(file));
        Assert.Equal($"description \"{m}\" style {style} base layer {m} rebuilt 1; point file {file} (PENZ (space delimited))", Surfaces(lines).Single()[4]);
        // The style is listed exactly once, so it was not created again.
        Assert.Single(CadHost.Listing.Lines(HostApplicationServices.WorkingDatabase), l => l.Contains("\tSurfaceStyle\t\t" + style + "\t")); // made once, when missing

        // With the file's content replaced, the second import must leave it unchanged.
        File.WriteAllText(file, "kept");
        Import(m, "TIN { NAME Tin " + Triangles + " }\n", Options); // the overwrite question is answered No
        Assert.Contains(file, Ui.Messages);
        Assert.Equal("kept", File.ReadAllText(file));
        // The surface whose point file is refused counts as the one failure.
        Assert.Contains(Ui.Messages, t => t.Contains("with errors: 1 of 1"));

        Import(m, "TIN { NAME \"A/B\" " + Triangles + " }\n", Options); // a name that is no file name
        // The "/" in the string name becomes "_" in the point file's name.
        Assert.Single(Directory.GetFiles(folder), f => f.Contains($"{m}[A_B]."));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void SurfaceNamesArePrefixedByTheModelOrMadeUnique()
    {
        string m = Tag("Ground"), tin = Tag("Tin");
        string Name(string naming) => Surfaces(Import(m, "TIN { NAME " + tin + " " + Triangles + " }\n",
            form => Ui.Field<RadioButton>(form, naming).Checked = true)).Single()[3];
        Assert.Equal($"{m} [{tin}]", Name("_rbSurfacesPrefixModelName"));
        // Unique numbers count per name: a second import of the same TIN gets _0002.
        Assert.Equal($"{tin}_0001", Name("_rbSurfacesPostfixUniqueNumber"));
        Assert.Equal($"{tin}_0002", Name("_rbSurfacesPostfixUniqueNumber"));
        // Prefixed and postfixed, the name is a different one, so its count starts again at _0001.
        Assert.Equal($"{m} [{tin}]_0001", Name("_rbSurfacesPrefixAndPostfix"));
    }
}
