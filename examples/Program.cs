// Writes one model with a super string, a TIN, a drainage string and an alignment with its profile
// to a .12da file through TwelveDWriter, then reads the file back with the reader and prints what it finds.
using System;
using System.Text;
using Autodesk.CVE.Data.TwelveD;
using Autodesk.CVE.Data.TwelveDExport;
using Ignytion.Math.Core;

internal static class Program
{
    private static int Main(string[] args)
    {
        string fileName = args.Length > 0 ? args[0] : "out.12da";

        var model = new TwelveDModel("DESIGN");

        var kerb = new TwelveDSuperString(new OptionString("KERB")) { Breakline = Autodesk.CVE.Data.TwelveDExport.BreaklineType.Line };
        kerb.AddRecord(new Vec3D(1000, 2000, 10));
        kerb.AddRecord(new Vec3D(1010, 2000, 10.5));
        kerb.AddRecord(new Vec3D(1020, 2005, 11));
        kerb.AddVertexAttributeData(0);
        kerb.AddVertexAttributeData(10);
        kerb.AddVertexAttributeData(21.18);
        model.AddElement(kerb);

        var tin = new TwelveDTinString(new OptionString("SURFACE"));
        tin.AddPoint(new Vec3D(0, 0, 1));
        tin.AddPoint(new Vec3D(10, 0, 2));
        tin.AddPoint(new Vec3D(10, 10, 3));
        tin.AddPoint(new Vec3D(0, 10, 2));
        tin.AddFace(new TwelveDTinStringFace("", 0, 1, 2));
        tin.AddFace(new TwelveDTinStringFace("", 0, 2, 3));
        model.AddElement(tin);

        var drainage = new TwelveDDrainageString(new OptionString("DR1"));
        drainage.Data.Add(new TwelveDDrainageString.Record(new Vec3D(500, 600, 12.5), 0, false));
        drainage.Data.Add(new TwelveDDrainageString.Record(new Vec3D(540, 630, 12.1), 0, false));
        drainage.Pits.Add(Pit("P1", new Vec3D(500, 600, 12.5)));
        drainage.Pits.Add(Pit("P2", new Vec3D(540, 630, 12.1)));
        var pipe = new TwelveDDrainageString.PipeRecord();
        pipe.SetName("P1-P2");
        pipe.SetDiameter(0.375);
        pipe.SetUsLevel(11.2);
        pipe.SetDsLevel(10.9);
        drainage.Pipes.Add(pipe);
        model.AddElement(drainage);

        var alignment = new TwelveDHorizontalAlignment(new OptionString("CL1")) { Label = "CL1", EndEasting = 1149.92, EndNorthing = 497.92, ChordToArc = 0.01, StationInterval = 10 };
        alignment.AddRecord(new TwelveDHorizontalAlignmentEntityTangent { Easting = new Vec3D(1000, 0, 0), Northing = new Vec3D(500, 0, 0), Length = 100 });
        alignment.AddRecord(new TwelveDHorizontalAlignmentEntitySpiral { StartEasting = 1100, StartNorthing = 500, Length = 50, StartRadius = double.PositiveInfinity, EndRadius = 200, IsClockwise = true, IsLeading = true, Direction = new Vec2D(90, 97.162) });
        var profile = new TwelveDVerticalAlignment { Label = "CL1 FG", Chainage = new Vec2D(0, 150), Elevation = new Vec2D(10, 12) };
        profile.AddRecord(new TwelveDVerticalAlignmentEntityTangent { Station = new Vec2D(0, 50), Elevation = new Vec2D(10, 11) });
        profile.AddRecord(new TwelveDVerticalAlignmentEntityCurveCircular { Station = new Vec2D(50, 100), Elevation = new Vec2D(11, 11.5), Radius = 2000 });
        profile.AddRecord(new TwelveDVerticalAlignmentEntityTangent { Station = new Vec2D(100, 150), Elevation = new Vec2D(11.5, 12) });
        alignment.Profiles.Add(profile);
        model.AddElement(alignment);

        using (var writer = new TwelveDWriter(fileName))
        {
            writer.Data.AddModel(model);
            writer.WriteData();
        }
        Console.WriteLine("Wrote {0}", fileName);

        try
        {
            Console.WriteLine(model[model.ElementCount].Name);
        }
        catch (TwelveDException ex)
        {
            Console.WriteLine("Element {0} of {1}: {2}", model.ElementCount, model.Name, ex.Message);
        }

        var container = new StringModelContainer();
        container.Reader.CreateParser(fileName, true, true, true, true, false, false, false, false, false, 500, -999, 0,
            string.Empty, string.Empty, "Orphans", "Data", false, Encoding.ASCII);
        container.Scan();
        foreach (var mdl in container.Models)
        {
            foreach (var elm in mdl.Elements)
            {
                elm.IsSelected = true;
            }
        }
        container.ReadSelected(BuildTargetType.AutodeskCivil3D);

        foreach (var mdl in container.Models)
        {
            Console.WriteLine("model \"{0}\"", mdl.Name);
            foreach (var elm in mdl.Elements)
            {
                Console.WriteLine("  {0} \"{1}\" read: {2} {3}", elm.ElementType, elm.Name, elm.IsValidRead, elm.ErrorCondition);
                switch (elm)
                {
                    case StringSuper super:
                        Print("data_3d", super.AllPoints.Count, i => super.AllPoints[i]);
                        break;
                    case StringTin t:
                        Print("points", t.Points.Count, i => t.Points[i]);
                        Console.WriteLine("    triangles: {0}", t.Faces.Count);
                        break;
                    case StringDrainage d:
                        Print("data", d.Data.Count, i => d.Data[i].Coordinate);
                        d.Pits.ForEach(p => Console.WriteLine("    pit \"{0}\" {1}", p.Name, p.Coordinate));
                        d.Pipes.ForEach(p => Console.WriteLine("    pipe \"{0}\" diameter {1}", p.Name, p.Diameter));
                        break;
                    case StringSuperAlignment a:
                        Print("horizontal data_2d", a.HorizontalData.Data.Count, i => a.HorizontalData.Data[i]);
                        foreach (var g in a.HorizontalData.Geometry)
                        {
                            Console.WriteLine("    {0}", g.HorizontalType);
                        }
                        Print("vertical data_2d", a.VerticalData.Data.Count, i => a.VerticalData.Data[i]);
                        break;
                }
            }
        }
        return 0;
    }

    private static TwelveDDrainageString.PitRecord Pit(string name, Vec3D coordinate)
    {
        var pit = new TwelveDDrainageString.PitRecord();
        pit.SetName(name);
        pit.SetCoordinate(coordinate);
        pit.SetDiameter(1.05);
        return pit;
    }

    private static void Print<T>(string title, int count, Func<int, T> point)
    {
        Console.WriteLine("    {0}:", title);
        for (int i = 0; i < count; i++)
        {
            Console.WriteLine("      {0}", point(i));
        }
    }
}
