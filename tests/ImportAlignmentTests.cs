/*
 * Imports small generated alignment, pipeline and super alignment strings through the dialog and
 * checks what the host lists afterwards. Each test builds a model whose names carry a random tag
 * and imports it through ImportHelper with layers taken from variables. It then finds the created
 * objects by type and exact name in the tab-separated listing and compares the "; "-separated
 * parts of their data. All tests share the host collection and one drawing, so the tags keep each
 * test's objects apart from those left by earlier imports. The last test calls the form's
 * intersection routine directly instead of importing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil.TwelveD;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

// Alignments, pipelines and super alignments imported through the dialog: the host's listing of the alignment,
// its layout profile and its profile view.
[Collection("host")]
public class ImportAlignmentTests
{
    /// <summary>
    /// Appends the first eight hex digits of a new GUID (format "N" gives 32 digits without
    /// hyphens), so "Roads" becomes something like "Roads" plus eight hex digits, unique per call.
    /// </summary>
    private static string Tag(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>The listed objects of a type and name: handle and data.</summary>
    private static (string Handle, string Data)[] Listed(string type, string name) =>
        CadHost.Listing.Lines(Core.Application.DocumentManager.MdiActiveDocument.Database).Select(l => l.Split('\t'))
            .Where(f => f[1] == type && f[3] == name).Select(f => (f[0], f[4])).ToArray();

    /// <summary>Imports with layers from the default variables (another import may have saved a layer mask file that is gone).</summary>
    private static void Import(string model, string text, Action<ImportForm> site) => ImportHelper.Import(model, text, form =>
    {
        // This is set before the caller's callback runs, so the callback can still change any
        // option afterwards.
        Ui.Field<RadioButton>(form, "_rbLayersFromVariables").Checked = true;
        site(form);
    });

    /// <summary>
    /// Splits on "; " and drops the first field, which is the header (site, style, station and so
    /// on), leaving one entry per geometry item. A ";" without a following space stays inside its
    /// part.
    /// </summary>
    private static string[] Parts(string data) => data.Split(new[] { "; " }, StringSplitOptions.None).Skip(1).ToArray();

    /// <summary>The view's corner, from "at (x,y,z) ...".</summary>
    private static double[] At(string viewData) =>
        viewData.Substring(4, viewData.IndexOf(')') - 4).Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    /// <summary>
    /// Imports the same alignment twice into one model, with the site named from variables, and
    /// checks both copies against one shared site.
    /// </summary>
    [Fact]
    public void ImportsAnAlignmentWithCurvesAtItsHipsAndVipsOnASiteFromVariablesTwiceUnderUniqueNames()
    {
        string model = Tag("Roads"), road = Tag("Road");
        // HIPDATA triples are x, y and a curve radius, optionally followed by spiral lengths.
        // VIPDATA triples are chainage, height and a curve value. The expected lists below show
        // how each vertex is turned into a curve.
        string text = "STRING alignment { NAME " + road + " CHAINAGE 1000 HIPDATA { 0 0 0  100 0 50 SPIL1 10 SPIL2 15  200 100 30  300 100 0 }" +
                      " VIPDATA { 0 12 0  60 10 40 PARABOLA  120 13 -500 CIRCLE  200 11 0 } }\n";
        // The pattern "*modelname* *stringtype*" expands to the model tag plus " Alignment", which
        // is the site name looked up below.
        void FromVariables(ImportForm form)
        {
            Ui.Field<RadioButton>(form, "_rbSitesFromVariables").Checked = true;
            Ui.Field<ComboBox>(form, "_cbSiteWithVariables").Text = "*modelname* *stringtype*";
        }
        Import(model, text, FromVariables);
        // The second import of the same string name into the same model must not replace the
        // first; it is expected under the suffix " (1)".
        Import(model, text, FromVariables);

        // Single() fails if the second import created another site instead of reusing the one from
        // the first.
        var site = Listed("Site", model + " Alignment").Single();
        foreach (var name in new[] { road, road + " (1)" })
        {
            var alignment = Listed("Alignment", name).Single();
            // "station 1000" comes from CHAINAGE 1000 in the string.
            Assert.StartsWith("site " + site.Handle + " style Standard labels Standard station 1000;", alignment.Data);
            Assert.Equal(new[]
            {
                "1 Line (0,0,0) (100,0,0)", "2 Line (100,0,0) (200,100,0)", "3 Line (200,100,0) (300,100,0)",
                "4 SCS between 1 2 spirals 10 15 (Length) radius 50 Clothoid", "5 FreeCurve between 2 3 Radius 30 Compound",
            }, Parts(alignment.Data));
            // Sag or crest follows the grades. At chainage 60 the grade goes from (10-12)/60 =
            // -0.033 to (13-10)/60 = +0.05, giving a sag. At 120 it goes from +0.05 to (11-13)/80
            // = -0.025, giving a crest listed with radius 500 from the value -500.
            Assert.Equal(new[]
            {
                "1 Tangent (0,12) (60,10)", "2 Tangent (60,10) (120,13)", "3 Tangent (120,13) (200,11)",
                "4 Parabola between 1 2 Sag length 40", "5 Parabola between 2 3 Crest radius 500",
            }, Parts(Listed("Profile", name).Single().Data));
            // The spaces on both sides keep one handle from matching as a prefix or suffix of a
            // longer one.
            Assert.Contains(" alignment " + alignment.Handle + " ", Listed("ProfileView", name).Single().Data);
        }

        // Each import moves its view to the right of everything drawn before; the second so beside the first.
        double[] first = At(Listed("ProfileView", road).Single().Data), second = At(Listed("ProfileView", road + " (1)").Single().Data);
        // The failure message carries both x values, so a misplaced view shows where it went.
        Assert.True(first[0] >= 500 && second[0] >= first[0] + 200 + 200, first[0] + " " + second[0]);
        Assert.DoesNotContain(Ui.Messages, m => m.Contains("with errors"));
    }

    /// <summary>
    /// Imports a pipeline string into a site created beforehand, chosen by name in the dialog.
    /// </summary>
    [Fact]
    public void ImportsAPipelineOntoAnExistingSite()
    {
        string model = Tag("Pipes"), main = Tag("Main"), siteName = Tag("Existing");
        // The site is added before the dialog is built, so selecting it by name in _cbSites has an
        // item to match.
        Ui.Run(() => { Gio.Initialize(); Gio.BelretecDoc.Sites.Add(siteName); });
        Import(model,
            "STRING pipeline { NAME " + main + " DIAMETER 0.3 HIPDATA { 0 -50 0  100 -50 30  150 -100 0 } VIPDATA { 0 8 0  100 7 200 CIRCLE  170.71 6.5 0 } }\n",
            form =>
            {
                Ui.Field<RadioButton>(form, "_rbSitesAssign").Checked = true;
                Ui.Field<ComboBox>(form, "_cbSites").SelectedItem = siteName;
            });

        var alignment = Listed("Alignment", main).Single();
        Assert.StartsWith("site " + Listed("Site", siteName).Single().Handle + " ", alignment.Data);
        // Only the middle HIP has a radius (30), so there is one free curve between the two lines.
        // The end HIPs with radius 0 give no curve.
        Assert.Equal(new[] { "1 Line (0,-50,0) (100,-50,0)", "2 Line (100,-50,0) (150,-100,0)", "3 FreeCurve between 1 2 Radius 30 Compound" },
            Parts(alignment.Data));
        // The grades are (7-8)/100 = -0.01 and then (6.5-7)/70.71 ≈ -0.0071. The grade rises, so
        // the CIRCLE vertex with value 200 becomes a sag parabola of radius 200.
        Assert.Equal(new[] { "1 Tangent (0,8) (100,7)", "2 Tangent (100,7) (170.71,6.5)", "3 Parabola between 1 2 Sag radius 200" },
            Parts(Listed("Profile", main).Single().Data));
        Assert.Single(Listed("ProfileView", main));
    }

    /// <summary>
    /// Imports three super alignments without a site. Two have valid horizontal geometry; one is
    /// flagged VALID_HORIZONTAL 0.
    /// </summary>
    [Fact]
    public void ImportsSuperAlignmentsFromTheirGeometrySitelessAndReportsAnInvalidOne()
    {
        string model = Tag("Ramps"), ramp = Tag("Ramp"), start = Tag("Start"), broken = Tag("Broken");
        // North, a clothoid from straight to radius 100 turning east, an arc, a straight; then the same from the spiral on.
        const string spiral = "SPIRAL { TYPE clothoid L1 0 L2 20 R1 0 R2 100 A1 90 A2 84.270422 LEADING 1 }";
        string text =
            "STRING super_alignment { NAME " + ramp + " VALID_HORIZONTAL 1 HORIZONTAL_DATA {" +
            " DATA_2D { 0 0  0 100  0.666667 119.98  8.060984 148.938493  27.531901 194.991542 }" +
            " GEOMETRY_DATA { STRAIGHT { } " + spiral + " ARC { RADIUS 100 MAJOR 0 } STRAIGHT { } STRAIGHT { } } }" +
            " VERTICAL_DATA { DATA_2D { 0 20  80 22  120 22  200 21 }" +
            " GEOMETRY_DATA { STRAIGHT { } PARABOLA { CHAINAGE 100 HEIGHT 23 } STRAIGHT { } STRAIGHT { } } } }\n" +
            "STRING super_alignment { NAME " + start + " VALID_HORIZONTAL 1 HORIZONTAL_DATA {" +
            " DATA_2D { 0 100  0.666667 119.98  8.060984 148.938493 } GEOMETRY_DATA { " + spiral + " ARC { RADIUS 100 MAJOR 0 } STRAIGHT { } } } }\n" +
            "STRING super_alignment { NAME " + broken + " VALID_HORIZONTAL 0 HORIZONTAL_DATA { DATA_2D { 0 0  10 0 } GEOMETRY_DATA { STRAIGHT { } STRAIGHT { } } } }\n";
        // Siteless import lists the alignment with "site -" instead of a site handle.
        Import(model, text, form => Ui.Field<RadioButton>(form, "_rbSitesSiteless").Checked = true);

        // The spiral's PI is where the north-south straight meets the tangent at its end (0, 113.3356).
        var rampParts = Parts(Listed("Alignment", ramp).Single().Data);
        Assert.StartsWith("site - ", Listed("Alignment", ramp).Single().Data);
        Assert.Equal(4, rampParts.Length);
        Assert.Equal("1 Line (0,0,0) (0,100,0)", rampParts[0]);
        // The regex accepts any further digits of the PI's y value. R1 0 appears as radius
        // Infinity, and the turn from north towards east is reported as clockwise.
        Assert.Matches(@"^2 Spiral \(0,100,0\) \(0,113\.335\d*,0\) after 1 radii Infinity 100 length 20 clockwise Clothoid$", rampParts[1]);
        // The arc runs from the spiral's end point (0.666667,119.98) to the next DATA_2D point.
        Assert.Equal("3 Arc (0.666667,119.98,0) (8.060984,148.938493,0) radius 100 clockwise", rampParts[2]);
        Assert.Equal("4 Line (8.060984,148.938493,0) (27.531901,194.991542,0)", rampParts[3]);
        // This alignment starts with the spiral, so it is listed as "first" instead of "after 1".
        // Its PI still comes out at the same point even though no straight precedes it.
        Assert.Matches(@"^1 Spiral \(0,100,0\) \(0,113\.335\d*,0\) first radii", Parts(Listed("Alignment", start).Single().Data)[0]);

        // The parabola spans 80 to 120 around its PI at chainage 100, height 23. Its start grade
        // is (23-22)/(100-80) = 0.05.
        Assert.Equal(new[] { "1 Tangent (0,20) (80,22)", "2 Parabola (80,22) (120,22) start grade 0.05", "3 Tangent (120,22) (200,21)" },
            Parts(Listed("Profile", ramp).Single().Data));
        Assert.Single(Listed("ProfileView", ramp));

        // No alignment is created for the string with VALID_HORIZONTAL 0, and the summary reports
        // one failure out of the three strings.
        Assert.Empty(Listed("Alignment", broken));
        Assert.Contains(Ui.Messages, m => m.Contains(" 1 of 3"));
    }

    /// <summary>
    /// Calls the form's CalculatePointOfIntersection by name with two points, two angles in radians
    /// and a distance argument, then compares the returned coordinates.
    /// </summary>
    [Fact]
    public void PointOfIntersectionOfTwoTangentsIncludingNorthSouth()
    {
        double[] north = null, slanted = null;
        Ui.Run(() =>
        {
            Gio.Initialize();
            using var form = new ImportForm();
            double Deg(double d) => d * Math.PI / 180;
            // The expected (0,10) shows that an angle of 0 runs along the north-south axis. The
            // first line is x = 0, and 270 degrees through (10,10) is the line y = 10.
            north = (double[])Ui.Call(form, "CalculatePointOfIntersection", new double[] { 0, 0, 0 }, new double[] { 10, 10, 0 }, 0.0, Deg(270), 100000.0);
            // The lines at 45 degrees through (0,0) and 315 degrees through (10,0) are y = x and y
            // = 10 - x, which meet at (5,5).
            slanted = (double[])Ui.Call(form, "CalculatePointOfIntersection", new double[] { 0, 0, 0 }, new double[] { 10, 0, 0 }, Deg(45), Deg(315), 100000.0);
        });
        // Rounding to nine places absorbs the floating-point error of the trigonometry, for
        // example cos(270°) not being exactly zero.
        Assert.Equal(new[] { 0.0, 10, 0 }, north.Select(v => Math.Round(v, 9)));
        Assert.Equal(new[] { 5.0, 5, 0 }, slanted.Select(v => Math.Round(v, 9)));
    }
}
