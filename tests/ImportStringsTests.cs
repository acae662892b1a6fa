/*
 * Imports strings of each kind through the dialog and checks the listing lines that the import
 * adds. Import records every handle listed before the import, runs ImportHelper with layers named
 * "*modelname*" and XRecords on, applies the caller's options last, and returns only the lines
 * with new handles. Those lines are split into handle, type, layer, name and data. Listed joins
 * layer, name and data, so unnamed entities read as the layer followed by two spaces. Import is
 * internal so the TIN tests can reuse it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil.TwelveD;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

// Strings imported through the dialog: what the stand-in host's listing shows for each kind, and the layer modes.
[Collection("host")]
public class ImportStringsTests
{
    private static string Tag(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>Imports the strings with XRecords on, layers named by the model, and returns the listing's new lines
    /// (handle, type, layer, name, data), split.</summary>
    internal static string[][] Import(string model, string strings, Action<ImportForm> options = null)
    {
        var db = Core.Application.DocumentManager.MdiActiveDocument.Database;
        // Tests share one drawing, so comparing handles before and after is what isolates this
        // import's objects from earlier ones.
        var before = new HashSet<string>(CadHost.Listing.Lines(db).Select(l => l.Split('\t')[0]));
        ImportHelper.Import(model, strings, form =>
        {
            Ui.Field<RadioButton>(form, "_rbLayersFromVariables").Checked = true;
            Ui.Field<ComboBox>(form, "_cbLayerWithVariables").Text = "*modelname*";
            Ui.Field<CheckBox>(form, "_cbAddXRecords").Checked = true;
            // The caller's options run after the defaults, so they can replace the layer source,
            // the pattern or the XRecord choice.
            options?.Invoke(form);
        });
        // Field 0 is the handle, and only handles missing from the earlier set are kept.
        return CadHost.Listing.Lines(db).Select(l => l.Split('\t')).Where(f => !before.Contains(f[0])).ToArray();
    }

    /// <summary>
    /// Entities without a name leave field 3 empty, so expectations read layer, two spaces, then
    /// data.
    /// </summary>
    private static string[] Listed(string[][] lines, string type) =>
        lines.Where(f => f[1] == type).Select(f => f[2] + " " + f[3] + " " + f[4]).ToArray();

    /// <summary>
    /// Seven of the eight strings become 3D polylines, while Short with one point fails and is
    /// counted in "with errors: 1 of 8".
    /// </summary>
    [Fact]
    public void LineStringsBecome3dPolylinesAndAStringWithTooFewPointsFails()
    {
        string m = Tag("Lines");
        var lines = Import(m,
            "STRING 3d { NAME Kerb DATA { 0 0 1  10 0 2  10 10 3 } }\n" +
            "STRING 2d { NAME Fence Z 5 DATA { 0 20  10 20  10 30  0 20 } }\n" +
            "STRING 4d { NAME Spots DATA { 0 40 1 A1  10 40 2 B2 } }\n" +
            "STRING polyline { NAME Poly DATA { 0 50 1 0 0  10 50 2 0 0  10 60 3 0 0 } }\n" +
            "STRING interface { NAME Intf DATA { 0 70 1 1  10 70 2 -1 } }\n" +
            "STRING pipe { NAME Main DIAMETER 0.3 DATA { 0 75 1  10 75 2 } }\n" +
            "STRING super { NAME Sup DATA_3D { 0 80 1  10 80 2  10 90 3 } }\n" +
            "STRING 3d { NAME Short DATA { 5 5 5 } }\n");

        // The 2d Fence gets Z 5 on every vertex, and its last point repeats its first. The
        // polyline is therefore listed as closed with three vertices instead of four.
        Assert.Equal(new[]
        {
            "open (0,0,1) (10,0,2) (10,10,3)", "closed (0,20,5) (10,20,5) (10,30,5)", "open (0,40,1) (10,40,2)",
            "open (0,50,1) (10,50,2) (10,60,3)", "open (0,70,1) (10,70,2)", "open (0,75,1) (10,75,2)", "open (0,80,1) (10,80,2) (10,90,3)",
        }.Select(d => m + "  " + d), Listed(lines, "Polyline3d"));
        // Polylines come back in file order, so the first one is Kerb.
        string kerb = lines.First(f => f[1] == "Polyline3d")[0];
        // Kerb's XRecord holds today's date as an invariant short date, the file's path, the
        // model, the string name and its type, in that order.
        Assert.Equal($"of {kerb}; 1:{DateTime.Now.ToString("d", CultureInfo.InvariantCulture)} | 1:{Path.Combine(Path.GetTempPath(), m + ".12da")} | 1:{m} | 1:Kerb | 1:String3D",
            lines.Single(f => f[1] == "Xrecord" && f[4].StartsWith("of " + kerb + ";"))[4]);
        Assert.Contains(Ui.Messages, t => t.Contains("with errors: 1 of 8"));
    }

    /// <summary>
    /// BREAKLINE point turns every vertex into a COGO point, and a feature string gives one point
    /// at its centre: 2+1+2+1+1+2+1 = 10 points.
    /// </summary>
    [Fact]
    public void PointStringsAndFeaturesBecomeNumberedCogoPoints()
    {
        string m = Tag("Points");
        var lines = Import(m,
            "STRING 3d { NAME Kerb BREAKLINE point DATA { 0 0 1  10 0 2 } }\n" +
            "STRING 2d { NAME Fence BREAKLINE point Z 5 DATA { 0 20 } }\n" +
            "STRING 4d { NAME Spots BREAKLINE point DATA { 0 40 1 A1  10 40 2 \"B 2\" } }\n" +
            "STRING polyline { NAME Poly BREAKLINE point DATA { 0 50 1 0 0 } }\n" +
            "STRING interface { NAME Intf BREAKLINE point DATA { 0 70 1 1 } }\n" +
            "STRING super { NAME Sup BREAKLINE point DATA_3D { 0 80 1  10 80 2 } }\n" +
            "STRING feature { NAME Tree XCENTRE 100 YCENTRE 40 ZCENTRE 7 RADIUS 1 }\n",
            form => Ui.Field<TextBox>(form, "_tbFormatDescription").Text = "$1 $2");

        var points = lines.Where(f => f[1] == "CogoPoint").ToArray();
        int first = int.Parse(points[0][3]);
        // Only the run is checked: whatever number the first point takes, the ten points are
        // numbered consecutively.
        Assert.Equal(Enumerable.Range(first, 10).Select(n => n.ToString()), points.Select(f => f[3]));
        // The Replace expands each entry. For example, "(0,0,1) \"Kerb 1" becomes at (0,0,1)
        // description "m Kerb 1" format "$1 $2" style  label style. Points without a label are
        // numbered 1, 2 and so on within their string; 4d labels are used as they are, and "B 2"
        // becomes "B_2".
        Assert.Equal(new[]
        {
            "(0,0,1) \"Kerb 1", "(10,0,2) \"Kerb 2", "(0,20,5) \"Fence 1", "(0,40,1) \"Spots A1", "(10,40,2) \"Spots B_2",
            "(0,50,1) \"Poly 1", "(0,70,1) \"Intf 1", "(0,80,1) \"Sup 1", "(10,80,2) \"Sup 2", "(100,40,7) \"Tree",
        }.Select(d => $"at {d.Replace("\"", "description \"" + m + " ")}\" format \"$1 $2\" style  label style "), points.Select(f => f[4]));
        Assert.All(points, f => Assert.Equal(m, f[2]));
        // Each of the ten points gets its own XRecord.
        Assert.Equal(10, lines.Count(f => f[1] == "Xrecord"));
    }

    /// <summary>
    /// Imports an arc, a circle, a text, a face and a plot frame with the default Z set to 0.
    /// </summary>
    [Fact]
    public void ArcCircleTextFaceAndPlotFrameBecomeTheirEntities()
    {
        string m = Tag("Others");
        var lines = Import(m,
            "STRING arc { NAME Bend XCENTRE 100 YCENTRE 0 ZCENTRE 4 XSTART 105 YSTART 0 XEND 100 YEND 5 RADIUS 5 }\n" +
            "STRING circle { NAME Ring XCENTRE 100 YCENTRE 20 ZCENTRE 2 RADIUS 3 }\n" +
            "STRING text { NAME Label X 100 Y 60 Z 1 TEXT \"Hello world\" WORLDSIZE 2.5 JUSTIFY centre }\n" +
            "STRING face { NAME Slab DATA { 120 0 1  130 0 1  130 10 2  120 10 2 } }\n" +
            "STRING plot_frame { NAME Sheet WIDTH 420 HEIGHT 297 SCALE 500 ROTATION 0 XORIGIN 200 YORIGIN 0" +
            " LEFT_MARGIN 20 RIGHT_MARGIN 10 TOP_MARGIN 10 BOTTOM_MARGIN 10 }\n",
            form => Ui.Field<NumericUpDown>(form, "_nudDefaultZ").Value = 0);

        // Only the start is compared, so the arc's angles are not checked.
        Assert.StartsWith(m + "  centre (100,0,4) radius 5 angles ", Listed(lines, "Arc").Single());
        Assert.Equal(m + "  centre (100,20,2) radius 3", Listed(lines, "Circle").Single());
        // JUSTIFY centre is listed as MiddleCenter.
        Assert.Equal(m + " Hello world at (100,60,1) height 2.5 rotation 0 MiddleCenter", Listed(lines, "MText").Single());
        Assert.Equal(m + "  corners (120,0,1) (130,0,1) (130,10,2) (120,10,2)", Listed(lines, "Face").Single());
        // The sheet is 420 by 297 units at SCALE 500, which gives 210 by 148.5 from origin
        // (200,0). The margins scale the same way: left 20 gives x 210, right 10 gives 405, top 10
        // gives 143.5, and bottom 10 gives 5.
        Assert.Equal(new[] { "closed (200,148.5,0) (410,148.5,0) (410,0,0) (200,0,0)", "closed (210,143.5,0) (405,143.5,0) (405,5,0) (210,5,0)" }
            .Select(d => m + "  " + d), Listed(lines, "Polyline3d"));
        Assert.Contains(Ui.Messages, t => t.Contains("Import complete: 5 elements"));
    }

    /// <summary>
    /// Imports the same two strings three times, taking the layer from an assigned layer, then a
    /// mask table, then a variables pattern.
    /// </summary>
    [Fact]
    public void LayerComesFromTheAssignedLayerTheMaskTableOrTheVariables()
    {
        string m = Tag("Layers"), mask = Path.GetTempFileName();
        // The first line is a comment header. "K*" matches only Kerb and names its layer from the
        // model with colour 3.
        File.WriteAllText(mask, "; mask;layer;colour\nK*;*modelname* kerbs;3\n");
        const string text = "STRING 3d { NAME Kerb DATA { 0 0 0  1 1 1 } }\nSTRING 2d { NAME Fence DATA { 0 0  1 1 } }\n";
        string[] Layers(string[][] lines) => lines.Where(f => f[1] == "Polyline3d").Select(f => f[2]).ToArray();
        try
        {
            // An assigned layer "0" applies to both strings.
            Assert.Equal(new[] { "0", "0" }, Layers(Import(m, text, form =>
            {
                Ui.Field<RadioButton>(form, "_rbLayersAssign").Checked = true;
                Ui.Field<ComboBox>(form, "_cbLayers").Text = "0";
            })));

            var lines = Import(m, text, form =>
            {
                Ui.Field<RadioButton>(form, "_rbLayersFromLabels").Checked = true;
                Ui.Files.Enqueue(mask);
                Ui.Click(form, "_btnLayersLoad_Click");
            });
            // Fence matches no mask, so it stays on layer "0".
            Assert.Equal(new[] { m + " kerbs", "0" }, Layers(lines));
            // Fields from index 3 on are the new layer record's name and data.
            Assert.Equal(m + " kerbs\tcolour 3", lines.Single(f => f[1] == "LayerTableRecord").Skip(3).Aggregate((a, b) => a + "\t" + b));

            lines = Import(m, text, form => Ui.Field<ComboBox>(form, "_cbLayerWithVariables").Text = "*modelname*-*stringtype*-*stringlabel*");
            // The pattern expands per string; for example Kerb becomes the model tag followed by
            // "-String3D-Kerb".
            Assert.Equal(new[] { m + "-String3D-Kerb", m + "-String2D-Fence" }, Layers(lines));
            Assert.All(lines.Where(f => f[1] == "LayerTableRecord"), f => Assert.Equal("colour 7", f[4]));
        }
        finally { File.Delete(mask); }
    }
}
