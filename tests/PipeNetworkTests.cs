/*
 * Imports drainage strings into pipe networks through the dialog and checks the structures and
 * pipes built. Drainage writes a string's pits and pipes as text. Import writes a model file,
 * resets the form with NewForm, applies options before the file is opened, runs the import and
 * reads back the network named after the model. Parts opens the listed objects read-only in its
 * own transaction. The last test calls BuildPipeNetwork directly on a string built in code.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.TwelveD;
using Autodesk.CVE.Data.TwelveD;
using Ignytion.Math.Core;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;
using Pipe = Autodesk.Civil.DatabaseServices.Pipe;

// Drainage strings imported through the dialog into the stand-in host's pipe networks.
[Collection("host")]
public class PipeNetworkTests
{
    /// <summary>A drainage string through the pits (name x y z [attributes]) with the pipes between them.</summary>
    private static string Drainage(string name, string[] pits, params string[] pipes) =>
        $"STRING drainage {{ NAME {name} DATA {{ " + string.Join("  ", pits.Select(p => string.Join(" ", p.Split(' ').Skip(1).Take(3)) + " 0 0")) + " }\n" +
        string.Join("\n", pits.Select(p => p.Split(new[] { ' ' }, 5)).Select(p =>
            $"PIT {{ NAME {p[0]} X {p[1]} Y {p[2]} Z {p[3]} TYPE MH DIAMETER 1.05 {(p.Length > 4 ? p[4] : "")} }}")) + "\n" +
        string.Join("\n", pipes.Select(p => p.Split(new[] { ' ' }, 5)).Select(p =>
            $"PIPE {{ NAME {p[0]} TYPE RCP DIAMETER {p[1]} US_LEVEL {p[2]} DS_LEVEL {p[3]} {(p.Length > 4 ? p[4] : "")} }}")) + " }\n";

    private static Database Db => Core.Application.DocumentManager.MdiActiveDocument.Database;

    /// <summary>
    /// Gives every import the same starting choices: first parts list, family and size, no
    /// nearest-size matching, and no attribute mappings.
    /// </summary>
    private static ImportForm NewForm()
    {
        Gio.Initialize();
        var form = new ImportForm();
        foreach (var combo in new[] { "_cbPartsList", "_cbPartFamilyPipes", "_cbPartSizePipes", "_cbPartFamilyStructures", "_cbPartSizeStructures" })
            Ui.Field<ComboBox>(form, combo).SelectedIndex = 0;
        Ui.Field<CheckBox>(form, "_cbAllowNearestSize").Checked = false;
        foreach (var use in new[] { "_cbUsePipeAttribs", "_cbUseStructureAttribs" }) Ui.Field<CheckBox>(form, use).Checked = false;
        foreach (var grid in new[] { "_dgPipeAttribs", "_dgStructureAttribs" }) Ui.Field<DataGridView>(form, grid).Rows.Clear();
        return form;
    }

    /// <summary>Imports the strings as a new model through the dialog, after the options are set; returns the model's network.</summary>
    private static Network Import(string strings, Action<ImportForm> options)
    {
        // The model name is also the network's name, which Import looks up after the import.
        string model = "Drain" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var file = Path.Combine(Path.GetTempPath(), model + ".12da");
        File.WriteAllText(file, "NULL -999\nMODEL \"" + model + "\"\n" + strings, Encoding.ASCII);
        Ui.Run(() =>
        {
            var form = NewForm();
            options(form); // before the scan, which reads attributes only when a grid is in use
            Ui.Files.Enqueue(file);
            Ui.Click(form, "_tsbOpen_Click");
            Ui.Click(form, "_miSelectAllModels_Click");
            Ui.Answers.Clear();
            Ui.Messages.Clear();
            Ui.Answers.Enqueue(DialogResult.Yes); // go on without the layer table file
            Ui.Answers.Enqueue(DialogResult.No);  // do not show the log
            Ui.Click(form, "_btnImport_Click");
            form.Dispose();
        });
        // The file is deleted once the import has run; nothing reads it afterwards.
        File.Delete(file);
        using var tr = Db.TransactionManager.StartTransaction();
        // The network is found by the model's name in PipeDoc, and its ObjectID is used as the
        // handle value.
        var id = Db.GetObjectId(false, new Handle(Gio.PipeDoc.PipeNetworks.Item(model).ObjectID), 0);
        return (Network)tr.GetObject(id, OpenMode.ForRead);
    }

    private static T[] Parts<T>(ObjectIdCollection ids) where T : DBObject
    {
        using var tr = Db.TransactionManager.StartTransaction();
        return ids.Select(id => (T)tr.GetObject(id, OpenMode.ForRead)).ToArray();
    }

    /// <summary>
    /// Turns the mapping on and adds one row holding the attribute name and the property's enum
    /// value as an int.
    /// </summary>
    private static void MapAttribute(ImportForm form, string use, string grid, string attribute, int property)
    {
        Ui.Field<CheckBox>(form, use).Checked = true;
        Ui.Field<DataGridView>(form, grid).Rows.Add(attribute, property);
    }

    [Fact]
    public void ImportsDrainageStringsIntoOneNetworkOfTheModel()
    {
        // Strings A and B both have a pit MH2 at (50,0,9.5). B also has its own MH1 at a different
        // place. String C has a pipe without DS_LEVEL.
        string text =
            Drainage("A", new[] { "MH1 0 0 10", "MH2 50 0 9.5", "MH3 100 0 9" },
                "P1 0.3 8 7.5 ATTRIBUTES { REAL inv 8.25 }", "P2 0.3 7.5 7") +
            Drainage("B", new[] { "MH1 50 50 10 ATTRIBUTES { TEXT code \"inlet\" }", "MH5 50 25 9.8", "MH2 50 0 9.5" },
                "P3 0.3 8.6 8.2", "P4 0.3 8.2 7.6") +
            // A pipe without its downstream level: reported, and the other strings still build.
            "STRING drainage { NAME C DATA { 0 90 9 0 0  10 90 9 0 0 } PIT { X 0 Y 90 Z 9 TYPE MH DIAMETER 1 }" +
            " PIT { X 10 Y 90 Z 9 TYPE MH DIAMETER 1 } PIPE { TYPE RCP DIAMETER 0.3 US_LEVEL 8 } }\n";

        var network = Import(text, form =>
        {
            MapAttribute(form, "_cbUsePipeAttribs", "_dgPipeAttribs", "inv", (int)PipeImportProperties.InvertUp);
            MapAttribute(form, "_cbUseStructureAttribs", "_dgStructureAttribs", "code", (int)StructureImportProperties.Description);
        });

        // The shared pit MH2 is one structure; the second pit named MH1 gets a unique name.
        var structures = Parts<Structure>(network.GetStructureIds());
        // Only B's MH1 gets a description: "inlet" from its mapped text attribute code.
        Assert.Equal(new[] { "MH1 (0,0,10) ", "MH2 (50,0,9.5) ", "MH3 (100,0,9) ", "MH1 (1) (50,50,10) inlet", "MH5 (50,25,9.8) " },
            structures.Select(s => s.Name + " " + s.Position + " " + s.Description));
        string NameOf(ObjectId id) => structures.Single(s => s.Id == id).Name;
        // P1's invert up is 8.25 from the mapped attribute inv, not its US_LEVEL of 8. P3 starts
        // at the renamed "MH1 (1)", and P4 ends at the shared MH2.
        Assert.Equal(new[] { "P1 MH1-MH2 8.25 7.5 0.3", "P2 MH2-MH3 7.5 7 0.3", "P3 MH1 (1)-MH5 8.6 8.2 0.3", "P4 MH5-MH2 8.2 7.6 0.3" },
            Parts<Pipe>(network.GetPipeIds()).Select(p => FormattableString.Invariant(
                $"{p.Name} {NameOf(p.StartStructureId)}-{NameOf(p.EndStructureId)} {p.InvertUp} {p.InvertDown} {p.InnerDiameterOrWidth}")));
        // C fails, and the other two strings are still built.
        Assert.Contains(Ui.Messages, m => m.Contains("1 of 3 elements failed"));
    }

    /// <summary>
    /// With size index 2, both pipes take 0.6 when nearest matching is off. When it is on, 0.47
    /// becomes 0.45 and 0.1 becomes 0.3.
    /// </summary>
    [Theory]
    [InlineData(false, "0.6 0.6")]
    [InlineData(true, "0.45 0.3")]
    public void PipesTakeTheChosenSizeOrTheSizeNearestTheirDiameter(bool nearest, string diameters)
    {
        var network = Import(Drainage("A", new[] { "K1 0 0 10", "K2 50 0 9.5", "K3 100 0 9" }, "P1 0.47 8 7.5", "P2 0.1 7.5 7"), form =>
        {
            Ui.Field<ComboBox>(form, "_cbPartSizePipes").SelectedIndex = 2;
            Ui.Field<CheckBox>(form, "_cbAllowNearestSize").Checked = nearest;
        });

        Assert.Equal(diameters, string.Join(" ", Parts<Pipe>(network.GetPipeIds()).Select(p => FormattableString.Invariant($"{p.InnerDiameterOrWidth}"))));
    }

    [Fact]
    public void AttributesAreSetOnlyFromAGridInUseAndTextValuesAreReadAsNumbers()
    {
        var network = Import(Drainage("A", new[] { "K1 0 0 10 ATTRIBUTES { TEXT code \"x\" }", "K2 50 0 9.5" },
            "P1 0.3 8 7.5 ATTRIBUTES { TEXT dn \"7.25\" }"), form =>
        {
            MapAttribute(form, "_cbUsePipeAttribs", "_dgPipeAttribs", "dn", (int)PipeImportProperties.InvertDown);
            // The structure mapping row is added but _cbUseStructureAttribs stays unchecked, so
            // the row must have no effect.
            Ui.Field<DataGridView>(form, "_dgStructureAttribs").Rows.Add("code", (int)StructureImportProperties.Description);
        });

        // The text value "7.25" is parsed as a number and replaces the DS_LEVEL of 7.5.
        Assert.Equal(7.25, Parts<Pipe>(network.GetPipeIds()).Single().InvertDown);
        Assert.All(Parts<Structure>(network.GetStructureIds()), s => Assert.Equal("", s.Description));
    }

    /// <summary>
    /// Builds a drainage string in code, with two pits and one pipe that has only an upstream
    /// level.
    /// </summary>
    [Fact]
    public void ADrainageStringWithoutPipeLevelsIsNotBuiltAndGivesItsReason()
    {
        var elm = new StringDrainage();
        foreach (var x in new[] { 0.0, 50.0 })
        {
            elm.Data.Add(new StringDrainage.Record(new Vec3D(x, 0, 10), 0, false));
            var pit = new StringDrainage.PitRecord();
            pit.SetCoordinate(new Vec3D(x, 0, 10));
            pit.SetType("MH");
            pit.SetDiameter(1);
            elm.Pits.Add(pit);
        }
        var pipe = new StringDrainage.PipeRecord();
        pipe.SetType("RCP");
        pipe.SetDiameter(0.3);
        pipe.SetUsLevel(8);
        elm.Pipes.Add(pipe);

        object built = null;
        Ui.Run(() =>
        {
            var form = NewForm();
            // BuildPipeNetwork is called after Gio.OptionsImport is filled from the new form's
            // options.
            Gio.OptionsImport = (ImportOptions)Ui.Call(form, "GetImportOptions");
            built = Ui.Call(form, "BuildPipeNetwork", new StringModel(), elm);
            form.Dispose();
        });

        // The build returns false, and the string records the missing downstream level as its
        // reason.
        Assert.Equal((false, "Drainage pipe has missing downstream level."), ((bool)built, elm.CannotBuildReason));
    }
}
