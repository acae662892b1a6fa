/*
 * Writes small sample texts to a temp file, scans them into a model container and reads every
 * string, then checks that each supported string type keeps its names and values. Scan must run
 * before ReadAll, because ReadAll selects elements from the models that the scan listed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.CVE.Data.TwelveD;
using Xunit;

// Writes a small .12da to a temp file and reads it the way the import dialog does.
static class ReaderFile
{
    /// <summary>
    /// Only the three ignore flags vary between callers, and every other parser argument is fixed.
    /// The text is written as ASCII to match the encoding handed to the parser.
    /// </summary>
    public static StringModelContainer Scan(string text, bool ignoreOrphans = false, bool ignoreNameless = false, bool ignoreDuplicates = false)
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, text, Encoding.ASCII);
        var c = new StringModelContainer();
        c.Reader.CreateParser(file, true, true, true, true, false, ignoreOrphans, ignoreNameless, ignoreDuplicates,
            false, 500, -999, 0, "", "", "", "", false, Encoding.ASCII);
        c.Scan();
        return c;
    }

    public static int ReadAll(StringModelContainer c)
    {
        // Every element of every model is marked selected before ReadSelected runs, and the count
        // it returns is passed back to the test.
        foreach (var m in c.Models) foreach (var e in m.Elements) e.IsSelected = true;
        return c.ReadSelected(BuildTargetType.AutodeskCivil3D);
    }
}

public class ReaderJobTests
{
    [Fact]
    public void ReadsTheModelsAndStringsOfAFile()
    {
        var c = ReaderFile.Scan(@"NULL -999
MODEL ""Survey""
STRING 3d { NAME ""Kerb"" COLOUR red DATA { 100.5 200 10.5  110 205 10.7  120 210 10.9 } }
STRING 2d { NAME Fence Z 12.5 DATA { 0 0  10 0  10 10 } }
STRING foo { NAME Odd DATA { 1 2 3 } }
STRING 3d { NAME { } DATA { 7 8 9  10 11 12 } }
STRING super { NAME Edge DATA_3D { 0 0 1  5 0 2  5 5 3 } }
STRING text { NAME Label X 100 Y 200 Z 0 TEXT ""Hello world"" WORLDSIZE 2.5 }
MODEL ""Design""
STRING arc { NAME Bend XCENTRE 0 YCENTRE 0 XSTART 5 YSTART 0 XEND 0 YEND 5 RADIUS 5 }
STRING circle { NAME Ring XCENTRE 5 YCENTRE 6 RADIUS 2 }
STRING alignment { NAME Road HIPDATA { 0 0 0  100 0 50  200 100 0 } VIPDATA { 0 10 0  100 12 50 PARABOLA  200 11 0 } }
TIN { NAME Ground POINTS { 0 0 0  10 0 0  0 10 0 } TRIANGLES { 1 2 3 } }
STRING drainage { NAME Storm DATA { 0 0 10 0 0  50 0 9 0 0 }
  PIT { X 0 Y 0 Z 10 TYPE MH DIAMETER 1.05 } PIT { X 50 Y 0 Z 9 TYPE MH DIAMETER 1.05 }
  PIPE { TYPE RCP DIAMETER 0.3 US_LEVEL 8 DS_LEVEL 7.5 } }
");
        // Ten strings are listed, five per model, and nine count as read. The one with an empty
        // NAME block is listed as Data, and it is the one that fails.
        Assert.Equal(9, ReaderFile.ReadAll(c));
        // Listing order follows the file. The foo string, whose type is unknown, is not listed at
        // all.
        Assert.Equal(new[] { "Survey:Kerb,Fence,Data,Edge,Label", "Design:Bend,Ring,Road,Ground,Storm" },
            c.Models.Select(m => m.Name + ":" + string.Join(",", m.Elements.Select(e => e.Name))));
        // Single throws unless exactly one element across both models has the name, so each name
        // in the sample text must stay unique.
        StringElement E(string name) => c.Models.SelectMany(m => m.Elements).Single(e => e.Name == name);

        Assert.Equal("100.5,200,10.5", E("Kerb").GetCoordinate(0).ToString());
        // Fence is a 2d string with Z 12.5, so its third point (10,10) comes back with that height
        // and ReadZ is set.
        Assert.Equal("10,10,12.5", E("Fence").GetCoordinate(2).ToString());
        Assert.True(((String2D)E("Fence")).ReadZ);
        Assert.Equal("5,5,3", ((StringSuper)E("Edge")).AllPoints[2].ToString());
        var label = (StringText)E("Label");
        Assert.Equal(("100,200,0", "Hello world", 2.5), (label.Coordinate.ToString(), label.Text, label.Size));
        var bend = (StringArc)E("Bend");
        Assert.Equal(("0,5,0", 5.0), (bend.End.ToString(), bend.Radius));
        Assert.Equal("5,6,0", ((StringCircle)E("Ring")).Center.ToString());
        var road = (StringAlignment)E("Road");
        // HIPDATA triples give a plan point and a radius, so the second triple, 100 0 50, reads as
        // point (100,0) with radius 50. The PARABOLA word inside VIPDATA adds no record, so three
        // records remain.
        Assert.Equal(("100,0", 50.0, 3), (road.HipData[1].Coordinate.ToString(), road.HipData[1].Radius, road.VipData.Count));
        var ground = (StringTin)E("Ground");
        // The file's triangle 1 2 3 numbers its points from one, but IndexC reads as 2, a
        // zero-based index.
        Assert.Equal((3, 2), (ground.Points.Count, ground.Faces[0].IndexC));
        var storm = (StringDrainage)E("Storm");
        // The second PIT gives (50,0,9), and the pipe's US_LEVEL 8 becomes UsLevel.
        Assert.Equal(("50,0,9", 8.0), (storm.Pits[1].Coordinate.ToString(), storm.Pipes[0].UsLevel));

        // The unknown type is listed with its message; the malformed string is kept but fails to read.
        Assert.Contains(c.Reader.Parser.BadTokens, t => t.RawValue == "foo" && t.ErrorCondition.Contains("Unsupported string type"));
        Assert.False(E("Data").IsValidRead);
        Assert.False(string.IsNullOrEmpty(E("Data").ErrorCondition));
    }
}
