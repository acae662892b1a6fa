/*
 * Builds export-side models in memory, writes them with TwelveDWriter to a temp file and reads the
 * file back with the import container, so each check compares what was built with what a reader
 * sees. Write can switch the thread culture around the write. Read fails the test if any element
 * does not read validly. Other checks look at the written text itself, the progress percentages,
 * label casing and the index exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.CVE.Data.TwelveD;
using Autodesk.CVE.Data.TwelveDExport;
using Ignytion.Math.Core;
using Xunit;
using ExportBreakline = Autodesk.CVE.Data.TwelveDExport.BreaklineType;

public class WriterTests
{
    /// <summary>
    /// An empty culture name is the invariant culture, and the culture is swapped only around
    /// WriteData and restored in finally. The using declaration disposes the writer as the method
    /// returns, before the caller opens the file.
    /// </summary>
    private static string Write(TwelveDModel model, List<int> progress = null, string culture = "")
    {
        string path = Path.GetTempFileName();
        using var writer = new TwelveDWriter(path);
        writer.Data.AddModel(model);
        // Progress is recorded only when a list is passed in.
        writer.OnWriteProgress += (s, e) => progress?.Add(e.Percentage);
        var thread = System.Threading.Thread.CurrentThread;
        var current = thread.CurrentCulture;
        thread.CurrentCulture = new System.Globalization.CultureInfo(culture);
        try { writer.WriteData(); }
        finally { thread.CurrentCulture = current; }
        return path;
    }

    private static List<StringElement> Read(string path)
    {
        var container = new StringModelContainer();
        container.Reader.CreateParser(path, true, true, true, true, false, false, false, false, false, 500, -999, 0,
            string.Empty, string.Empty, "Orphans", "Data", false, Encoding.ASCII);
        container.Scan();
        // Elements from all models are flattened in model order, so tests index them by position
        // across models.
        var elements = container.Models.SelectMany(m => m.Elements).ToList();
        elements.ForEach(e => e.IsSelected = true);
        container.ReadSelected(BuildTargetType.AutodeskCivil3D);
        // A failed read puts the element's name and its error in the assertion message.
        Assert.All(elements, e => Assert.True(e.IsValidRead, e.Name + ": " + e.ErrorCondition));
        return elements;
    }

    private static TwelveDHorizontalAlignment Alignment(string label, params TwelveDHorizontalAlignmentEntity[] entities)
    {
        // Every test alignment ends at (300,400), which reads back as the alignment's last plan
        // point. Entities are added in the order given.
        var alignment = new TwelveDHorizontalAlignment(new OptionString(label)) { Label = label, EndEasting = 300, EndNorthing = 400 };
        foreach (var entity in entities)
        {
            alignment.AddRecord(entity);
        }
        return alignment;
    }

    [Theory, InlineData(""), InlineData("de-DE")]
    public void WrittenModelIsReadBackWithItsNamesAndCoordinates(string culture)
    {
        var model = new TwelveDModel("DESIGN");
        var kerb = new TwelveDSuperString(new OptionString("KERB")) { Breakline = ExportBreakline.Line };
        kerb.AddRecord(new Vec3D(1000, 2000, 10.5));
        kerb.AddRecord(new Vec3D(1010, 2000.25, 11));
        model.AddElement(kerb);
        var tin = new TwelveDTinString(new OptionString("SURFACE"));
        tin.AddPoint(new Vec3D(0, 0, 1));
        tin.AddPoint(new Vec3D(10, 0, 2));
        tin.AddPoint(new Vec3D(10, 10, 3));
        // Face indices here are zero-based, 0 to 2, and refer to the three points added above.
        tin.AddFace(new TwelveDTinStringFace("", 0, 1, 2));
        model.AddElement(tin);
        var drainage = new TwelveDDrainageString(new OptionString("DR1"));
        drainage.Data.Add(new TwelveDDrainageString.Record(new Vec3D(500, 600, 12.5), 0, false));
        drainage.Data.Add(new TwelveDDrainageString.Record(new Vec3D(540, 630, 12.1), 0, false));
        foreach (var record in drainage.Data)
        {
            var pit = new TwelveDDrainageString.PitRecord();
            // Names come from the count before each add, so there is one pit per record, named P1
            // and P2.
            pit.SetName("P" + (drainage.Pits.Count + 1));
            pit.SetCoordinate(record.Coordinate);
            drainage.Pits.Add(pit);
        }
        var pipe = new TwelveDDrainageString.PipeRecord();
        pipe.SetName("PIPE1");
        drainage.Pipes.Add(pipe);
        model.AddElement(drainage);
        // The test expects this tangent's start to read back as (100,200), the X values of its
        // Easting and Northing vectors, followed by the alignment end (300,400).
        model.AddElement(Alignment("CL1", new TwelveDHorizontalAlignmentEntityTangent { Easting = new Vec3D(100, 0, 0), Northing = new Vec3D(200, 0, 0) }));

        // The de-DE case checks that a comma culture does not alter the written numbers, since
        // values such as 2000.25 and 12.1 must read back exactly.
        var read = Read(Write(model, culture: culture));

        // The alignment was added last but comes back first, because the writer puts alignments
        // ahead of other strings, as the mixed-model test also shows.
        Assert.Equal(new[] { "CL1", "KERB", "SURFACE", "DR1" }, read.Select(e => e.Name));
        Assert.Equal(new[] { new Vec3D(1000, 2000, 10.5), new Vec3D(1010, 2000.25, 11) }, ((StringSuper)read[1]).AllPoints);
        Assert.Equal(tin.Points, ((StringTin)read[2]).Points);
        var readDrainage = (StringDrainage)read[3];
        Assert.Equal(new Vec3D(540, 630, 12.1), readDrainage.Data[1].Coordinate);
        Assert.Equal(new[] { "P1", "P2" }, readDrainage.Pits.Select(p => p.Name));
        Assert.Equal(new[] { "PIPE1" }, readDrainage.Pipes.Select(p => p.Name));
        Assert.Equal(new[] { new Vec2D(100, 200), new Vec2D(300, 400) }, ((StringSuperAlignment)read[0]).HorizontalData.Data);
    }

    [Fact]
    public void EachHorizontalEntityKindIsReadBackAsItsPartsWithTheirLengthsAndRadii()
    {
        // An infinite radius marks a straight end and reads back as 0. In the expected list,
        // clockwise turns keep a positive radius and the others turn negative. The lone spiral's
        // clockwise 100 stays 100, while the SS group's first spiral radius of 200 becomes -200.
        var inf = double.PositiveInfinity;
        var alignment = Alignment("ENTITIES",
            new TwelveDHorizontalAlignmentEntityTangent { Length = 10 },
            new TwelveDHorizontalAlignmentEntitySpiral { Length = 11, StartRadius = inf, EndRadius = 100, IsClockwise = true, IsLeading = true },
            new TwelveDHorizontalAlignmentEntityGroupSS { Spiral1Length = 12, Spiral1StartRadius = inf, Spiral1EndRadius = 200, Spiral1IsLeading = true,
                Spiral2Length = 13, Spiral2StartRadius = 200, Spiral2EndRadius = inf },
            new TwelveDHorizontalAlignmentEntityGroupSSC { Spiral1Length = 14, Spiral1EndRadius = 300, Spiral1IsLeading = true, Spiral2Length = 15, Spiral2StartRadius = 300, Spiral2EndRadius = 150, Spiral2IsLeading = true,
                ArcRadius = 150, ArcIsClockwise = true, ArcIsGreaterThan180 = true },
            new TwelveDHorizontalAlignmentEntityGroupST { SpiralInLength = 16, SpiralInEndRadius = 400, SpiralInIsLeading = true },
            new TwelveDHorizontalAlignmentEntityGroupSTS { SpiralInLength = 17, SpiralInEndRadius = 500, SpiralInIsLeading = true, SpiralOutLength = 18, SpiralOutStartRadius = 500 },
            new TwelveDHorizontalAlignmentEntityGroupTS { SpiralOutLength = 19, SpiralOutStartRadius = 600, SpiralOutIsClockwise = true },
            new TwelveDHorizontalAlignmentEntityGroupSCSCS { Spiral1Length = 20, Spiral1EndRadius = 700, Spiral1IsLeading = true, Arc1Radius = 700, Spiral2Length = 21,
                Spiral2StartRadius = 700, Spiral2EndRadius = 800, Spiral2IsLeading = true, Arc2Radius = 800, Spiral3Length = 22, Spiral3StartRadius = 800 },
            new TwelveDHorizontalAlignmentEntityGroupSCSSCS { Spiral1Length = 23, Spiral1EndRadius = 900, Spiral1IsLeading = true, Arc1Radius = 900, Spiral2Length = 24,
                Spiral2StartRadius = 900, Spiral3Length = 25, Spiral3EndRadius = 950, Spiral3IsLeading = true, Arc2Radius = 950, Spiral4Length = 26, Spiral4StartRadius = 950 });
        var model = new TwelveDModel("M");
        model.AddElement(alignment);

        var data = ((StringSuperAlignment)Read(Write(model))[0]).HorizontalData;

        // Spirals: length, r1, r2, leading. A trailing spiral is written from its end, and its turn changes sign.
        var expected = new[]
        {
            "straight", "spiral 11 0 100 1",
            "spiral 12 0 -200 1", "spiral 13 0 200 0",
            "spiral 14 0 -300 1", "spiral 15 -300 -150 1", "arc 150 1",
            "spiral 16 0 -400 1", "straight",
            "spiral 17 0 -500 1", "straight", "spiral 18 0 500 0",
            "straight", "spiral 19 0 -600 0",
            "spiral 20 0 -700 1", "arc -700 0", "spiral 21 -700 -800 1", "arc -800 0", "spiral 22 0 800 0",
            "spiral 23 0 -900 1", "arc -900 0", "spiral 24 0 900 0", "spiral 25 0 -950 1", "arc -950 0", "spiral 26 0 950 0",
            "straight",
        };
        // Each entity expands into its parts in order. ST adds a straight after its spiral, TS
        // starts with one, and STS has a straight between its spirals. The list ends with one more
        // straight after the last entity, giving 26 parts. A spiral's length is L2 minus L1, for
        // example 11. An arc shows its radius and its greater-than-180 flag, so SSC's clockwise
        // 150 reads as arc 150 1.
        Assert.Equal(expected, data.Geometry.Select(g => g switch
        {
            AlignmentGeoHorArc a => $"arc {a.Radius} {a.Major}",
            AlignmentGeoHorSpiral s => $"spiral {s.L2 - s.L1} {s.R1} {s.R2} {s.Leading}",
            _ => g.HorizontalType.ToString().ToLowerInvariant(),
        }));
        // There is one plan point per part, so 26 points for 26 parts.
        Assert.Equal(data.Geometry.Count, data.Data.Count);
    }

    [Fact]
    public void AlignmentLabelsAreWrittenInUpperCase()
    {
        var model = new TwelveDModel("M");
        model.AddElement(Alignment("Cl 1", new TwelveDHorizontalAlignmentEntityTangent()));

        // Only letters change case, and the space is kept.
        Assert.Equal("CL 1", Read(Write(model))[0].Name);
    }

    [Fact]
    public void MixedModelIsWrittenInTwoPassesAlignmentsFirst()
    {
        // Three kerbs and three alignments are added alternately. The file still holds the model
        // header twice, because one pass writes the alignments and the other writes the remaining
        // strings.
        var model = new TwelveDModel("MIXED");
        for (int i = 1; i <= 3; i++)
        {
            var kerb = new TwelveDSuperString(new OptionString("S" + i));
            kerb.AddRecord(new Vec3D(0, 0, 0));
            kerb.AddRecord(new Vec3D(i, i, i));
            model.AddElement(kerb);
            model.AddElement(Alignment("CL" + i, new TwelveDHorizontalAlignmentEntityTangent()));
        }
        var progress = new List<int>();

        string path = Write(model, progress);

        string text = File.ReadAllText(path);
        // Splitting on the header gives one more piece than there are headers.
        Assert.Equal(2, text.Split(new[] { "model \"MIXED\"" }, StringSplitOptions.None).Length - 1);
        // The brace in "string super {" keeps it from matching super_alignment, so this checks
        // that every alignment comes before the first super string.
        Assert.True(text.LastIndexOf("string super_alignment") < text.IndexOf("string super {"));
        Assert.Equal(new[] { "CL1", "CL2", "CL3", "S1", "S2", "S3" }, Read(path).Select(e => e.Name));
        // Each of the six elements reports progress once, as whole percentages rounded down. For
        // example, 1/6 of 100 is 16.67 and is reported as 16, and 4/6 is 66.67 and is reported as
        // 66.
        Assert.Equal(new[] { 16, 33, 50, 66, 83, 100 }, progress);
    }

    [Fact]
    public void ElementIndexPastTheEndThrowsTheLocalizedMessage()
    {
        var model = new TwelveDModel("M");
        model.AddElement(new TwelveDSuperString(new OptionString("A")));

        // The model holds one element, so index 1 is past the end, and the English message text is
        // checked.
        var ex = Assert.Throws<TwelveDException>(() => model[1]);
        Assert.Equal("The element index is out of bounds.", ex.Message);
    }
}
